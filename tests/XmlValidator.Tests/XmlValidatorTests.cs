using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using XmlValidator.Common;
using XmlValidator.Controls;
using XmlValidator.Forms;
using Xunit;

public class XmlValidatorTests
{
    static DocumentPanel Panel(MainForm form, int tab) => (DocumentPanel)Ui.Get<TabControl>(form, "m_tabCtrl").TabPages[tab].Controls[0];

    static ToolStripItem Item(MainForm form, string tag) =>
        Ui.All(form).OfType<ToolStrip>().SelectMany(s => s.Items.Cast<ToolStripItem>())
          .SelectMany(i => new[] { i }.Concat((i as ToolStripMenuItem)?.DropDownItems.Cast<ToolStripItem>() ?? new ToolStripItem[0]))
          .First(i => (string)i.Tag == tag);

    static string Messages(MainForm form) =>
        string.Join("\n", Ui.Get<System.CodeDom.Compiler.TempFileCollection>(form, "m_tempFilesCollection").Cast<string>()
            .Where(File.Exists).OrderBy(File.GetLastWriteTimeUtc).Select(File.ReadAllText));

    [Fact]
    public void X1_StartShowsMenuToolbarTabsStatusAndWelcome()
    {
        using (var form = new MainForm(new string[0]))
        {
            form.Show();
            var menus = Ui.All(form).OfType<MenuStrip>().Single().Items.Cast<ToolStripItem>().Select(i => i.Text);
            Assert.Equal(new[] { "&File", "&Edit", "&Documents", "&Tools", "&Help" }, menus);
            Assert.Equal(14, Ui.All(form).OfType<DocumentToolbar>().Single().Items.OfType<ToolStripButton>().Count());
            var tabs = Ui.Get<TabControl>(form, "m_tabCtrl").TabPages.Cast<TabPage>().Select(t => t.Text);
            Assert.Equal(new[] { "Xml document", "Xsd schema", "Xsl stylesheet", "Xsl result", "browser" }, tabs);
            Assert.StartsWith("Ln ", Ui.Get<StatusStrip>(form, "m_statusStrip").Items[0].Text);
            Assert.Contains("Welcome to XmlValidator", Messages(form));
        }
    }

    [Fact]
    public void X2_CommandLineFilesGoToTheirTabsIndented()
    {
        var xml = Ui.TempFile("doc.xml", "<root><a x=\"1\">t</a><b/></root>");
        var xsd = Ui.TempFile("doc.xsd", "<xs:schema xmlns:xs='http://www.w3.org/2001/XMLSchema'/>");
        using (var form = new MainForm(new[] { xml, xsd }))
        {
            form.Show();
            Ui.Call(form, "OnActivated", EventArgs.Empty);
            Assert.Equal("<root>\n    <a x=\"1\">t</a>\n    <b/>\n</root>\n", Panel(form, 0).DocumentContent);
            Assert.Equal(xsd, Panel(form, 1).FileName);
            Assert.Contains("Document successfully loaded", Messages(form));
        }
    }
}
