/*
 * Exercises the XmlValidator main window. Each test builds a MainForm, opens files through the
 * item tagged open with the file dialog answered by Ui.File, and drives menu and toolbar items
 * found by their Tag. Results are read from private fields by reflection: the tab pages'
 * DocumentPanel controls, the rich text box, the status bar and the temp file collection. Shown
 * diffs that collection before and after an action to get what the Messages panel and the browser
 * tab were given. WatcherTests reuses these helpers to check reloading when another program
 * changes or deletes an open file.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using XmlValidator.Common;
using XmlValidator.Controls;
using XmlValidator.Forms;
using Xunit;

public class XmlValidatorTests
{
    /// <summary>
    /// Holds two elements that differ only in case, so the case-sensitive, case-blind and reverse
    /// searches in X5 land on different matches, and the stylesheet in X9 counts only one.
    /// </summary>
    internal const string Xml = "<?xml version=\"1.0\"?><root><Item>a</Item><item>b</item></root>";
    /// <summary>
    /// The indented form the panel is expected to produce from Xml with the default four-space
    /// indent; X12 expects two spaces instead after changing the option.
    /// </summary>
    const string Indented = "<?xml version=\"1.0\"?>\n<root>\n    <Item>a</Item>\n    <item>b</item>\n</root>\n";

    internal static MainForm Show(MainForm form)
    {
        form.Show();
        return form;
    }

    /// <summary>
    /// Each file goes through the open item and a file dialog answered by Ui.File, so every file
    /// needs one Modal round.
    /// </summary>
    static MainForm Start(params string[] files)
    {
        var form = Show(new MainForm(new string[0]));
        foreach (var file in files) Ui.Modal(Item(form, "open").PerformClick, Ui.File(file));
        return form;
    }

    /// <summary>
    /// Tab order, as X1 asserts, is XML document, XSD schema, XSL stylesheet, XSL result, browser;
    /// each page's first control is taken to be its DocumentPanel.
    /// </summary>
    internal static DocumentPanel Panel(MainForm form, int tab) => (DocumentPanel)Tabs(form).TabPages[tab].Controls[0];

    static TabControl Tabs(MainForm form) => Ui.Get<TabControl>(form, "m_tabCtrl");

    static RichTextBox Text(DocumentPanel panel) => Ui.Get<RichTextBox>(panel, "m_txtDocument");

    /// <summary>
    /// Searches every ToolStrip, the menu strip included, plus one level of drop-down items, and
    /// returns the first whose Tag matches. A tag used by both a menu item and a toolbar button
    /// therefore resolves to whichever is met first.
    /// </summary>
    internal static ToolStripItem Item(MainForm form, string tag) =>
        Ui.All(form).OfType<ToolStrip>().SelectMany(s => s.Items.Cast<ToolStripItem>())
          .SelectMany(i => new[] { i }.Concat((i as ToolStripMenuItem)?.DropDownItems.Cast<ToolStripItem>() ?? new ToolStripItem[0]))
          .First(i => (string)i.Tag == tag);

    static string[] MessageFiles(MainForm form) =>
        Ui.Get<System.CodeDom.Compiler.TempFileCollection>(form, "m_tempFilesCollection").Cast<string>().ToArray();

    // What the action writes for the Messages panel and the browser tab
    static string Shown(MainForm form, Action action)
    {
        // Entries already in the collection are excluded, so only what the action adds is read;
        // Where(File.Exists) skips registered paths that have no file on disk.
        var before = MessageFiles(form);
        action();
        return string.Join("\n", MessageFiles(form).Except(before).Where(File.Exists).Select(File.ReadAllText));
    }

    /// <summary>
    /// Fills every field of the find dialog, including an empty replacement by default, and presses
    /// the CustomButton whose Tag is find, replace or replaceall.
    /// </summary>
    static Action<Form> Find(string text, string button, bool caseSensitive = false, bool reverse = false, string replace = "") => dialog =>
    {
        Ui.Get<TextBox>(dialog, "mTextToFind").Text = text;
        Ui.Get<TextBox>(dialog, "mTextToReplace").Text = replace;
        Ui.Get<CheckBox>(dialog, "mChkCaseSensitive").Checked = caseSensitive;
        Ui.Get<CheckBox>(dialog, "mChkReverse").Checked = reverse;
        Ui.All(dialog).OfType<CustomButton>().Single(b => (string)b.Tag == button).PerformClick();
    };

    /// <summary>
    /// Pumps messages for at most 100 rounds of 50 ms, about five seconds, and returns quietly on
    /// timeout, leaving the following assertion to report the failure.
    /// </summary>
    internal static void WaitFor(Func<bool> condition)
    {
        for (var i = 0; i < 100 && !condition(); i++) { Application.DoEvents(); System.Threading.Thread.Sleep(50); }
    }

    [Fact]
    public void X1_StartShowsMenuToolbarTabsStatusAndWelcome()
    {
        using (var form = new MainForm(new string[0]))
        {
            var menus = Ui.All(form).OfType<MenuStrip>().Single().Items.Cast<ToolStripItem>().Select(i => i.Text);
            Assert.Equal(new[] { "&File", "&Edit", "&Documents", "&Tools", "&Help" }, menus);
            Assert.Equal(14, Ui.All(form).OfType<DocumentToolbar>().Single().Items.OfType<ToolStripButton>().Count());
            var tabs = Tabs(form).TabPages.Cast<TabPage>().Select(t => t.Text);
            Assert.Equal(new[] { "Xml document", "Xsd schema", "Xsl stylesheet", "Xsl result", "browser" }, tabs);
            Assert.Equal("Ln 0     Col 0", Ui.Get<StatusStrip>(form, "m_statusStrip").Items[0].Text);
            Assert.Contains("Welcome to XmlValidator", string.Join("", MessageFiles(form).Select(File.ReadAllText)));
        }
    }

    [Fact]
    public void X2_CommandLineFilesGoToTheirTabsIndented()
    {
        var xml = Ui.TempFile("doc.xml", Xml);
        var xsd = Ui.TempFile("doc.xsd", "<xs:schema xmlns:xs='http://www.w3.org/2001/XMLSchema'/>");
        using (var form = Show(new MainForm(new[] { xml, xsd })))
        {
            // OnActivated is invoked directly, and Shown collects the messages it writes; by then
            // the XML is expected to be indented in tab 0 and the schema to have gone to tab 1.
            var shown = Shown(form, () => Ui.Call(form, "OnActivated", EventArgs.Empty));
            Assert.Equal(Indented, Panel(form, 0).DocumentContent);
            Assert.Equal(xsd, Panel(form, 1).FileName);
            Assert.Contains("Document successfully loaded", shown);
        }
    }

    [Fact]
    public void X2_OpenMalformedMovesCaretAndLargeGoesToBrowser()
    {
        using (var form = Start())
        {
            // The a element is never closed, so the parser fails at '</root>' on the third line;
            // X6 expects the same caret for the same kind of document.
            var shown = Shown(form, () => Ui.Modal(Item(form, "open").PerformClick, Ui.File(Ui.TempFile("bad.xml", "<root>\n  <a>\n</root>"))));
            Assert.Contains("Error", shown);
            Assert.Equal(new Point(3, 3), Panel(form, 0).CursorPosition);

            // 70000 characters exceed 64KB (65536 bytes), so the document is expected to be
            // refused in the editor, written out in full for the browser, and tab 4 selected.
            var large = Ui.TempFile("large.xml", "<r>" + new string('x', 70000) + "</r>");
            shown = Shown(form, () => Ui.Modal(Item(form, "open").PerformClick, Ui.File(large)));
            Assert.Contains("cannot load documents larger than 64KB", shown);
            Assert.Contains(new string('x', 70000), shown);
            Assert.Equal(4, Tabs(form).SelectedIndex);
        }
    }

    [Fact]
    public void X3_SaveAndSaveAs()
    {
        var xml = Ui.TempFile("save.xml", Xml);
        using (var form = Start(xml))
        {
            Panel(form, 0).DocumentContent = "<root><c/></root>";
            // WaitFor(() => false) always runs its full wait, pumping messages so that any dialog
            // the save opens is caught; Assert.Empty requires that none appeared.
            Assert.Empty(Ui.Modal(() => { Item(form, "save").PerformClick(); WaitFor(() => false); }));
            // The file on disk gets the indented form of the new content, ending with a newline.
            Assert.Equal("<root>\n    <c/>\n</root>\n", File.ReadAllText(xml));

            var other = Path.Combine(Path.GetDirectoryName(xml), "saved-as.xml");
            // Deleting first keeps an overwrite question from appearing, so the file dialog is the
            // only window Modal has to answer.
            File.Delete(other);
            Ui.Modal(Item(form, "saveas").PerformClick, Ui.File(other));
            Assert.Equal(File.ReadAllText(xml), File.ReadAllText(other));
            Assert.Equal(other, Panel(form, 0).FileName);
        }
    }

    [Fact]
    public void X4_PrintPagesTheWholeDocument()
    {
        using (var form = Start(Ui.TempFile("print.xml", Xml)))
        using (var bitmap = new Bitmap(300, 300))
        using (var graphics = Graphics.FromImage(bitmap))
        {
            var panel = Panel(form, 0);
            var text = string.Concat(Enumerable.Repeat(panel.DocumentContent, 20));
            // Setting the print buffer directly lets OnPrintPage run without a printer; 20 copies
            // of the document fill more than one 260 by 260 page.
            Ui.Set(panel, "m_sTextToPrint", text);
            var pages = 0;
            PrintPageEventArgs page;
            do
            {
                // A fresh PrintPageEventArgs each round, because HasMorePages is read back from
                // it. The cap of 100 stops a page that never finishes from hanging the test, and
                // InRange's upper bound of 99 turns that case into a failure.
                page = new PrintPageEventArgs(graphics, new Rectangle(20, 20, 260, 260), new Rectangle(0, 0, 300, 300), null);
                Ui.Call(panel, "OnPrintPage", panel, page);
                pages++;
            } while (page.HasMorePages && pages < 100);
            Assert.InRange(pages, 2, 99);
            // Through the menu, printing opens one window titled Print, which Modal closes;
            // afterwards the buffer is expected to be empty.
            Assert.Equal(new[] { "Print" }, Ui.Modal(Item(form, "print").PerformClick));
            Assert.Equal("", Ui.Get<string>(panel, "m_sTextToPrint"));
        }
    }

    [Fact]
    public void X5_FindReplaceAndFindNext()
    {
        using (var form = Start(Ui.TempFile("find.xml", Xml)))
        {
            var panel = Panel(form, 0);
            var text = Text(panel);
            // The panel holds the indented text, so '<?xml' is found at index 0 with length 5; the
            // main form must be enabled again once the dialog closes.
            Ui.Modal(Item(form, "find").PerformClick, Find("<?xml", "find"));
            Assert.True(form.Enabled);
            Assert.Equal(0, text.SelectionStart);
            Assert.Equal(5, text.SelectionLength);

            Ui.Modal(Item(form, "find").PerformClick, Find("item", "find", caseSensitive: true));
            // Case-sensitive 'item' skips '<Item>' and matches one past the '<' of '<item>'; F3
            // then finds the next match, two past the start of '</item>'.
            Assert.Equal(Indented.IndexOf("<item>") + 1, text.SelectionStart);
            Ui.Call(panel, "OnTextKeyDown", text, new KeyEventArgs(Keys.F3));
            Assert.Equal(Indented.IndexOf("</item>") + 2, text.SelectionStart);

            // A reverse, case-blind search from the selection in '</item>' goes back to the match
            // inside '<item>'.
            Ui.Modal(Item(form, "find").PerformClick, Find("ITEM", "find", reverse: true));
            Assert.Equal(Indented.IndexOf("<item>") + 1, text.SelectionStart);

            // From the caret on the second element, with a replacement that holds the text found
            text.SelectionStart = Indented.IndexOf("<item>");
            // The replacement 'subitem' contains 'item', yet the result must equal one plain
            // Replace of every 'item', so the inserted text is never matched again.
            Ui.Modal(Item(form, "find").PerformClick, Find("item", "replaceall", caseSensitive: true, replace: "subitem"));
            Assert.Equal(Indented.Replace("item", "subitem"), panel.DocumentContent);

            // Replace wraps to the beginning when nothing follows the caret, and replaces once
            text.SelectionStart = panel.DocumentContent.IndexOf("<subitem>");
            Ui.Modal(Item(form, "find").PerformClick, Find("Item", "replace", caseSensitive: true, replace: "Thing"));
            Assert.Equal(Indented.Replace("item", "subitem").Replace("<Item>", "<Thing>"), panel.DocumentContent);

            // Closed from the title bar: nothing is searched
            text.Select(0, 0);
            // Closing the dialog instead of pressing a button must leave the empty selection at 0
            // even though 'root' was typed in.
            Ui.Modal(Item(form, "find").PerformClick, dialog => { Ui.Get<TextBox>(dialog, "mTextToFind").Text = "root"; dialog.Close(); });
            Assert.Equal(0, text.SelectionStart + text.SelectionLength);
        }
    }

    [Fact]
    public void X6_CheckWellFormedAndMoveCaretToTheError()
    {
        using (var form = Start(Ui.TempFile("check.xml", Xml)))
        {
            // The indented Xml passes the check; the second document has an unclosed a element, so
            // the check reports an error and moves the caret.
            Assert.Contains("Document successfully checked", Shown(form, Item(form, "check").PerformClick));
            Panel(form, 0).DocumentContent = "<root>\n<a>\n</root>";
            Assert.Contains("Error", Shown(form, Item(form, "check").PerformClick));
            Assert.Equal(new Point(3, 3), Panel(form, 0).CursorPosition);
        }
    }

    [Fact]
    public void X7_GenerateXsdFromTheXmlDocument()
    {
        using (var form = Start(Ui.TempFile("gen.xml", Xml)))
        {
            // Generating from the XML document switches to the schema tab and fills it; Validate
            // then runs Xml against that generated schema without errors.
            Item(form, "generatexsd").PerformClick();
            Assert.Equal(1, Tabs(form).SelectedIndex);
            Assert.Contains("<xs:element name=\"root\"", Panel(form, 1).DocumentContent);
            string result;
            Assert.Empty(Validate(form, Xml, out result));
            Assert.Equal("Validation successfully", result);
        }
    }

    /// <summary>
    /// Imports urn:lib through the relative path lib.xsd, so it resolves only when main.xsd sits in
    /// the same folder; root needs one l:n and allows one optional element of any kind with lax
    /// processing.
    /// </summary>
    const string Schema = "<xs:schema xmlns:xs='http://www.w3.org/2001/XMLSchema' xmlns:l='urn:lib'>" +
        "<xs:import namespace='urn:lib' schemaLocation='lib.xsd'/>" +
        "<xs:element name='root'><xs:complexType><xs:sequence><xs:element ref='l:n'/><xs:any processContents='lax' minOccurs='0'/>" +
        "</xs:sequence></xs:complexType></xs:element></xs:schema>";

    /// <summary>
    /// Writes lib.xsd first, then main.xsd into the same temp folder, and returns the path of
    /// main.xsd.
    /// </summary>
    static string MainXsd()
    {
        Ui.TempFile("lib.xsd", "<xs:schema xmlns:xs='http://www.w3.org/2001/XMLSchema' targetNamespace='urn:lib'><xs:element name='n' type='xs:int'/></xs:schema>");
        return Ui.TempFile("main.xsd", Schema);
    }

    /// <summary>
    /// Puts xml into the document tab, runs applyxsd and reads the result dialog before closing it.
    /// Each grid row becomes 'cell 1: cell 2', the severity then the message, as the 'Error: ' and
    /// 'Warning: ' prefixes asserted below show; the result label's text comes back through result.
    /// </summary>
    static string[] Validate(MainForm form, string xml, out string result)
    {
        Panel(form, 0).DocumentContent = xml;
        string[][] rows = null;
        string label = null;
        Ui.Modal(Item(form, "applyxsd").PerformClick, dialog =>
        {
            var grid = Ui.Get<DataGridView>(dialog, "mGrdErrors");
            rows = grid.Rows.Cast<DataGridViewRow>().Select(r => new[] { r.Cells[1].Value.ToString(), r.Cells[2].Value.ToString() }).ToArray();
            label = Ui.Get<Label>(dialog, "mLblResultMessage").Text;
            dialog.Close();
        });
        result = label;
        return rows.Select(r => r[0] + ": " + r[1]).ToArray();
    }

    [Fact]
    public void X8_ValidateAgainstXsdWithImportsFromTheFileFolder()
    {
        using (var form = Start(MainXsd()))
        {
            string result;
            Assert.Empty(Validate(form, "<root><n xmlns='urn:lib'>1</n></root>", out result));
            Assert.Equal("Validation successfully", result);

            // 'x' is no xs:int, which gives one error; other has no declaration and lax processing
            // reports that as a warning, so two rows are expected in that order.
            var rows = Validate(form, "<root><n xmlns='urn:lib'>x</n><other/></root>", out result);
            Assert.StartsWith("Validation failed", result);
            Assert.Equal(2, rows.Length);
            Assert.StartsWith("Error: ", rows[0]);
            Assert.StartsWith("Warning: ", rows[1]);

            // A main schema with a namespace of its own and another prefix, with two imports, one by an absolute path
            var lib2 = Ui.TempFile("lib2.xsd", "<xs:schema xmlns:xs='http://www.w3.org/2001/XMLSchema' targetNamespace='urn:lib2'><xs:element name='m' type='xs:int'/></xs:schema>");
            // The schema declares its own target namespace with the s prefix and imports lib.xsd
            // relatively and lib2.xsd by the absolute path TempFile returned; opening it replaces
            // the schema tab's content.
            Ui.Modal(Item(form, "open").PerformClick, Ui.File(Ui.TempFile("ns.xsd", "<s:schema xmlns:s='http://www.w3.org/2001/XMLSchema' xmlns:l='urn:lib' xmlns:k='urn:lib2' targetNamespace='urn:main'>" +
                "<s:import namespace='urn:lib' schemaLocation='lib.xsd'/><s:import namespace='urn:lib2' schemaLocation='" + lib2 + "'/><s:element name='root'><s:complexType><s:sequence>" +
                "<s:element ref='l:n'/><s:element ref='k:m'/></s:sequence></s:complexType></s:element></s:schema>")));
            Assert.Empty(Validate(form, "<root xmlns='urn:main'><n xmlns='urn:lib'>1</n><m xmlns='urn:lib2'>2</m></root>", out result));
            Assert.Equal("Validation successfully", result);
            // Only m's value is wrong, so exactly one error row is expected.
            Assert.StartsWith("Error: ", Validate(form, "<root xmlns='urn:main'><n xmlns='urn:lib'>1</n><m xmlns='urn:lib2'>x</m></root>", out result).Single());
        }
    }

    /// <summary>
    /// XPath is case-sensitive, so count(//item) over Xml counts only the lowercase element and
    /// yields '&lt;out&gt;1&lt;/out&gt;'.
    /// </summary>
    const string Stylesheet = "<xsl:stylesheet version='1.0' xmlns:xsl='http://www.w3.org/1999/XSL/Transform'>" +
        "<xsl:template match='/'><out><xsl:value-of select='count(//item)'/></out></xsl:template></xsl:stylesheet>";

    [Fact]
    public void X9_ApplyStylesheetAndReportOneThatFailsToLoad()
    {
        // The .xsl file is expected on tab 2 and the transform output on tab 3.
        using (var form = Start(Ui.TempFile("xsl.xml", Xml), Ui.TempFile("ok.xsl", Stylesheet)))
        {
            Item(form, "applyxsl").PerformClick();
            Assert.Equal(3, Tabs(form).SelectedIndex);
            Assert.Contains("<out>1</out>", Panel(form, 3).DocumentContent);

            // An unknown XSLT instruction makes the stylesheet fail to compile; the message must
            // name the instruction instead of the generic no-stylesheet text, and the stylesheet
            // tab must be selected.
            Panel(form, 2).DocumentContent = Stylesheet.Replace("value-of", "no-such-instruction");
            var shown = Shown(form, Item(form, "applyxsl").PerformClick);
            Assert.Contains("no-such-instruction", shown);
            Assert.DoesNotContain("No stylesheet was loaded", shown);
            Assert.Equal(2, Tabs(form).SelectedIndex);
        }
    }

    [Fact]
    public void X10_RefreshChecksAndIndentsAgain()
    {
        using (var form = Start(Ui.TempFile("refresh.xml", Xml)))
        {
            // Writing the rich text box directly bypasses DocumentContent, which indents (as the
            // next lines show), so refresh gets the unindented Xml to check and indent.
            Text(Panel(form, 0)).Text = Xml;
            Assert.Contains("Document successfully checked", Shown(form, Item(form, "refresh").PerformClick));
            Assert.Equal(Indented, Panel(form, 0).DocumentContent);
            // Text beside child elements is kept
            Panel(form, 0).DocumentContent = "<root>text<b/>more</root>";
            // With mixed content, 'text' stays on root's line and 'more' follows '<b/>' on its
            // line; only the child element gets a new, indented line.
            Assert.Equal("<root>text\n    <b/>more\n</root>\n", Panel(form, 0).DocumentContent);
        }
    }

    [Fact]
    public void X11_LoadTheDocumentIntoTheBrowser()
    {
        using (var form = Start(Ui.TempFile("browse.xml", Xml)))
        {
            // The browser is given exactly the indented document, as the only file the action
            // writes.
            Assert.Equal(Indented, Shown(form, Item(form, "browser").PerformClick));
            Assert.Equal(4, Tabs(form).SelectedIndex);
        }
    }

    [Fact]
    public void X12_OptionsTakeEffectOnTheNextLoad()
    {
        // CustomSettings are static, so the finally puts back what the other tests expect: no
        // highlighting, four-space indents, warnings reported.
        try
        {
            using (var form = Start())
            {
                Ui.Modal(Item(form, "configure").PerformClick, dialog =>
                {
                    // The single NumericUpDown sets the indent width; its 2 must appear as
                    // two-space indents on the next load.
                    Ui.All(dialog).OfType<NumericUpDown>().Single().Value = 2;
                    Ui.All(dialog).OfType<CheckBox>().Single(c => c.Text.Contains("warnings")).Checked = false;
                    Ui.All(dialog).OfType<CheckBox>().Single(c => c.Text == "Syntax highlighting").Checked = true;
                    Ui.All(dialog).OfType<CustomButton>().Single(b => (string)b.Tag == "ok").PerformClick();
                });
                // The settings are expected to take effect as soon as OK is pressed in the options
                // dialog.
                Assert.False(CustomSettings.XsdReportValidationWarnings);
                Ui.Modal(Item(form, "open").PerformClick, Ui.File(Ui.TempFile("options.xml", Xml)));
                Assert.Equal(Indented.Replace("    ", "  "), Panel(form, 0).DocumentContent);
                Ui.Modal(Item(form, "open").PerformClick, Ui.File(MainXsd()));
                string result;
                // With warnings off, the lax other element yields no row, unlike the warning row
                // in X8.
                Assert.Empty(Validate(form, "<root><n xmlns='urn:lib'>1</n><other/></root>", out result));
                // Highlighting a comment with no end
                Assert.Contains("Error", Shown(form, () => Ui.Modal(Item(form, "open").PerformClick, Ui.File(Ui.TempFile("comment.xml", "<root>\n<!-- open\n</root>")))));
                // With highlighting on, a comment that never ends must report an error and still
                // leave the panel out of its loading state.
                Assert.False(Panel(form, 0).DocumentLoading);
            }
        }
        finally
        {
            CustomSettings.HighlightSintax = false;
            CustomSettings.IndentationCharsNumber = 4;
            CustomSettings.XsdReportValidationWarnings = true;
        }
    }

    [Fact]
    public void X13_X14_HelpAndAbout()
    {
        using (var form = Start())
        {
            Item(form, "help").PerformClick();
            Assert.Equal(4, Tabs(form).SelectedIndex);
            // Help is shown in the browser tab and is read from a Help.html file expected beside
            // the executable.
            Assert.True(File.Exists(Path.Combine(XmlValidator.Program.ExecutablePath, "Help.html")));

            string about = null;
            Assert.Equal(new[] { "About XmlValidator" }, Ui.Modal(Item(form, "about").PerformClick, dialog =>
            {
                about = string.Join(" ", Ui.All(dialog).Select(c => c.Text));
                dialog.Close();
            }));
            Assert.Contains("Version 1.0.0", about);
        }
    }

    [Fact]
    public void X15_ExitFromMenuOrEscapeButNotWhileLoading()
    {
        using (var form = Start())
        {
            // The loading flag is set by reflection: while it is true, exit must leave the form
            // open; once it is false, the same item closes and disposes the form.
            Ui.Set(form, "mbDocumentLoading", true);
            Item(form, "exit").PerformClick();
            Assert.True(form.Visible);
            Ui.Set(form, "mbDocumentLoading", false);
            Item(form, "exit").PerformClick();
            Assert.True(form.IsDisposed);
        }
        using (var form = Start())
        {
            // Character 27 is Escape; the confirmation is answered Yes by setting its
            // DialogResult, after which the form must be disposed.
            var question = Ui.Modal(() => Ui.Call(form, "OnKeyPress", new KeyPressEventArgs((char)27)), Ui.Press(DialogResult.Yes));
            Assert.Equal(new[] { "Do you want to exit from the application?" }, question);
            Assert.True(form.IsDisposed);
        }
    }

    [Fact]
    public void X16_CutCopyPasteFromTheContextMenu()
    {
        using (var form = Start(Ui.TempFile("clip.xml", Xml)))
        {
            var text = Text(Panel(form, 0));
            var menu = (DocumentContextMenu)text.ContextMenuStrip;
            Func<string, ToolStripItem> item = tag => menu.Items.Cast<ToolStripItem>().Single(i => (string)i.Tag == tag);
            // '<Item>' and '<item>' are six characters each; the copy fills the clipboard first
            // and the cut then replaces it.
            text.Select(Indented.IndexOf("<Item>"), 6);
            item("copy").PerformClick();
            text.Select(Indented.IndexOf("<item>"), 6);
            item("cut").PerformClick();
            // Paste's Enabled state is read only after MenuUpdate has run.
            menu.MenuUpdate();
            Assert.True(item("paste").Enabled);
            text.Select(0, 0);
            // Pasting at index 0 puts '<item>' before the declaration, which shows that the later
            // cut replaced the earlier copy; the cut line is left as '    b</item>'.
            item("paste").PerformClick();
            Assert.StartsWith("<item><?xml", text.Text);
            Assert.Contains("    b</item>", text.Text);
        }
    }

    [Fact]
    public void X17_CaretPositionAndProgressBar()
    {
        using (var form = Start())
        {
            var panel = Panel(form, 0);
            var progressShown = false;
            // The handler ORs in each reading, so seeing the bar once during loading is enough;
            // after loading it must be hidden again.
            panel.OnDocumentProgressLoading += (s, e) => progressShown |= Ui.Get<ToolStripProgressBar>(form, "m_toolStripProgressBar").Visible;
            Ui.Modal(Item(form, "open").PerformClick, Ui.File(Ui.TempFile("caret.xml", Xml)));
            Assert.True(progressShown);
            Assert.False(Ui.Get<ToolStripProgressBar>(form, "m_toolStripProgressBar").Visible);

            // '<Item>' starts after four spaces on the third line, so two characters in is offset
            // 6, shown 1-based as Ln 3 Col 7.
            Text(panel).Select(Indented.IndexOf("<Item>") + 2, 0);
            Assert.Equal("Ln 3     Col 7", Ui.Get<StatusStrip>(form, "m_statusStrip").Items[0].Text);
        }
    }
}

// Runs first (see Ui.cs): later in a test run, after many windows and file dialogs have come and
// gone, Mono's file system watchers at times report nothing at all, not even a new watcher's.
public class WatcherTests
{
    // Another program writes <root><element/></root> into the watched file a second after it was
    // opened or saved; the reload question is answered yes. Returns the first question asked.
    static string Rewrite(MainForm form, string file, string element)
    {
        System.Threading.Thread.Sleep(1000);
        return Ui.Modal(() =>
        {
            // The write happens inside Modal so the timer can answer the reload question while
            // WaitFor pumps messages until the panel shows the new element.
            File.WriteAllText(file, "<root><" + element + "/></root>");
            XmlValidatorTests.WaitFor(() => XmlValidatorTests.Panel(form, 0).DocumentContent.Contains("<" + element + "/>"));
        }, Ui.Press(DialogResult.Yes)).FirstOrDefault();
    }

    const string Question = "The file content was changed. Do you want to reload the document?";

    [Fact]
    public void X18_FileChangedOrDeletedByAnotherProgram()
    {
        var xml = Ui.TempFile("watched/watched.xml", XmlValidatorTests.Xml);
        using (var form = XmlValidatorTests.Show(new MainForm(new[] { xml })))
        {
            // The file passed to the constructor is loaded here, and the rewrite below expects it
            // to be watched from then on.
            Ui.Call(form, "OnActivated", EventArgs.Empty);
            Assert.Equal(Question, Rewrite(form, xml, "changed"));
            Assert.Contains("<changed/>", XmlValidatorTests.Panel(form, 0).DocumentContent);

            // Deleting opens a warning window instead of a question; WaitFor returns once a second
            // form is open, and Modal records that form's text and closes it.
            var warning = Ui.Modal(() =>
            {
                File.Delete(xml);
                XmlValidatorTests.WaitFor(() => Application.OpenForms.Count > 1);
            });
            Assert.Contains("ATTENTION: the file was just deleted outside this application!", warning);

            var other = Ui.TempFile("watched/other.xml", XmlValidatorTests.Xml);
            // Opening other.xml moves the watch to it, so that rewriting it must raise the reload
            // question.
            Ui.Call(form, "OpenFileDocument", other);
            Assert.Equal(Question, Rewrite(form, other, "again"));

            // Saved as another file: that file is watched
            var saved = Path.Combine(Path.GetDirectoryName(other), "saved.xml");
            File.Delete(saved);
            // The toolbar's button: when one write raises two questions, the second is answered while
            // the first is still open, and the File menu's items keep the disabled state of that moment
            var saveAs = Ui.All(form).OfType<DocumentToolbar>().Single().Items.Cast<ToolStripItem>().First(i => (string)i.Tag == "saveas");
            // Saving under a new name must make the watch follow the new file.
            Ui.Modal(saveAs.PerformClick, Ui.File(saved));
            Assert.Equal(Question, Rewrite(form, saved, "saved"));
        }
    }
}
