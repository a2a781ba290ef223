/*
 * Drives the Weldania form, whose controls are located by type, position and caption rather than
 * by field name. One test starts the program through its static Main with an XML path and a schema
 * path, records the text boxes of the window that opens, and presses its Beenden button. The other
 * clears the static xmlFile and xsdFile fields and clicks the buttons in turn: choose XML, choose
 * schema, validate. Ui.Modal captures each message box's text.
 */
using System.Linq;
using System.Windows.Forms;
using Weldania;
using Xunit;

public class WeldaniaTests
{
    [Fact]
    public void W1_W4_StartedWithBothFilesShowsThemAndEnds()
    {
        var xml = Ui.TempFile("w.xml", "<n>1</n>");
        var xsd = Ui.TempFile("w.xsd", PrisanoTests.Schema);
        string[] boxes = null;
        // Main is static and blocks while its window is open, so it runs inside Modal; casting to
        // object passes the string array as Main's one argument instead of letting params spread
        // it into two.
        var texts = Ui.Modal(() => Ui.Call(typeof(MainForm), "Main", (object)new[] { xml, xsd }), form =>
        {
            boxes = Ui.All(form).OfType<TextBox>().Select(t => t.Text).ToArray();
            Ui.All(form).OfType<Button>().Single(b => b.Text == "Beenden").PerformClick();
        });
        Assert.Equal(new[] { "XML Validator" }, texts);
        Assert.Equal(new[] { xml, xsd }, boxes);
    }

    [Fact]
    public void W2_W3_ChosenFilesAreValidated()
    {
        // The paths are static fields, so they are cleared first; the first validate click then
        // reports the missing XML file.
        Ui.Set(typeof(MainForm), "xmlFile", "");
        Ui.Set(typeof(MainForm), "xsdFile", "");
        using (var form = new MainForm())
        {
            form.Show();
            // Index 0 picks the XML file, 1 the schema and 2 validates, in the order Ui.All walks
            // the form's controls.
            var buttons = Ui.All(form).OfType<Button>().ToArray();
            Assert.Equal(new[] { "Bitte eine XML-Datei auswählen" }, Ui.Modal(buttons[2].PerformClick));

            var bad = Ui.TempFile("bad.xml", "<n>x</n>");
            Ui.Modal(buttons[0].PerformClick, Ui.File(bad));
            Assert.Equal(new[] { "Bitte eine XML-Schema-Datei auswählen" }, Ui.Modal(buttons[2].PerformClick));
            var xsd = Ui.TempFile("w.xsd", PrisanoTests.Schema);
            Ui.Modal(buttons[1].PerformClick, Ui.File(xsd));
            Assert.Equal(new[] { bad, xsd }, Ui.All(form).OfType<TextBox>().Select(t => t.Text));

            // The invalid file gives exactly one message, which names the file and carries the
            // schema error text.
            var error = Ui.Modal(buttons[2].PerformClick).Single();
            Assert.StartsWith("Fehler im XML-File " + bad + "!", error);
            Assert.Contains("invalid value", error);

            var good = Ui.TempFile("good.xml", "<n>5</n>");
            Ui.Modal(buttons[0].PerformClick, Ui.File(good));
            Assert.Equal("Die XML-Datei " + good + " ist fehlerfrei!", Ui.Modal(buttons[2].PerformClick).Single());
        }
    }
}
