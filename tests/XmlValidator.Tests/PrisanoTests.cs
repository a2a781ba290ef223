/*
 * Drives one Prisano MainForm through a whole session as a user would. Ui.Modal with Ui.File
 * answers each file dialog, for importing the XML and for picking a schema, and the local validate
 * helper clicks the validate button and reads the result box. The test checks a valid and an
 * invalid document against a schema with no namespace and then against one with a target
 * namespace. It then resets the form and checks that validating with nothing loaded opens exactly
 * one message.
 */
using System.Windows.Forms;
using Prisano.Tools.XmlValidator;
using Xunit;

public class PrisanoTests
{
    /// <summary>
    /// Declares one element n of type xs:int, so '&lt;n&gt;12&lt;/n&gt;' is valid and
    /// '&lt;n&gt;twelve&lt;/n&gt;' fails with an invalid value error; WeldaniaTests reuses it,
    /// which is why it is internal.
    /// </summary>
    internal const string Schema = "<xs:schema xmlns:xs='http://www.w3.org/2001/XMLSchema'><xs:element name='n' type='xs:int'/></xs:schema>";

    [Fact]
    public void P1_P5_ImportSelectValidateAndReset()
    {
        using (var form = new MainForm())
        {
            form.Show();
            Assert.Equal("XML Validator", form.Text);
            var xml = Ui.TempFile("p.xml", "<n>12</n>");
            var xsd = Ui.TempFile("p.xsd", Schema);
            var input = Ui.Get<TextBox>(form, "inputXmlTextBox");
            var result = Ui.Get<TextBox>(form, "resultTextBox");

            Ui.Modal(() => Ui.Get<Button>(form, "importButton").PerformClick(), Ui.File(xml));
            Assert.Equal("<n>12</n>", input.Text);
            Ui.Modal(() => Ui.Get<Button>(form, "selectSchemaButton").PerformClick(), Ui.File(xsd));
            Assert.Equal(xsd, Ui.Get<TextBox>(form, "xmlSchemaFileTextBox").Text);

            // Clicking through PerformClick runs the validation synchronously, so result.Text
            // already holds the outcome when the helper returns.
            System.Func<string, string> validate = text =>
            {
                input.Text = text;
                Ui.Get<Button>(form, "validateButton").PerformClick();
                return result.Text;
            };
            Assert.Equal("Document is valid :o)", validate(input.Text));
            Assert.StartsWith("Document is NOT VALID:", validate("<n>twelve</n>"));
            Assert.Contains("invalid value", result.Text);

            // A schema with a target namespace
            Ui.Modal(() => Ui.Get<Button>(form, "selectSchemaButton").PerformClick(), Ui.File(Ui.TempFile("pn.xsd", Schema.Replace("'>", "' targetNamespace='urn:b'>"))));
            // Replace only touches the schema tag's closing "'>", since the element ends with
            // "'/>"; the document must now put n in urn:b.
            Assert.Equal("Document is valid :o)", validate("<n xmlns='urn:b'>12</n>"));
            Assert.StartsWith("Document is NOT VALID:", validate("<n xmlns='urn:b'>twelve</n>"));
            Assert.Contains("invalid value", result.Text);

            Ui.Get<Button>(form, "resetFormButton").PerformClick();
            Assert.Equal("", input.Text + result.Text + Ui.Get<TextBox>(form, "xmlSchemaFileTextBox").Text);

            // With every field cleared, validate opens a single message box instead of validating;
            // Modal closes it and returns its text.
            var texts = Ui.Modal(() => Ui.Get<Button>(form, "validateButton").PerformClick());
            Assert.Equal(new[] { "You must provide, an XML document and a Schema to proceed with validation" }, texts);
        }
    }
}
