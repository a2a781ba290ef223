/*
 * Drives the Altetro window in xUnit tests. The tests open the form, send mouse button messages to
 * its buttons, type file names into the name box and move focus away, then compare the returned
 * message lists with texts built from the Strings parts. Generated documents have a chosen root
 * element in the matching urn:xmlvalidator namespace and any number of Vrijednost children.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Altetro;
using Xunit;
using Window = Altetro.XmlValidator;

public class AltetroTests
{
    /// <summary>
    /// Listed in the order of the type box: test A3 expects root i to select index i, with index 8
    /// used for an unrecognised type.
    /// </summary>
    static readonly string[] Roots = { "BrojGrupe", "KontrolnaLista", "SacajaVrijednosti", "SigurnosniVentil",
        "SigurnosnaVentilskaSpojnica", "TlacnaRegulacijska", "PPGRSPLUPS", "SPVS" };

    /// <summary>
    /// For example, root KontrolnaLista with value 1 gives a KontrolnaLista element in namespace
    /// urn:xmlvalidator:KontrolnaLista that holds one Vrijednost element with text 1, in a file
    /// named KontrolnaLista.xml.
    /// </summary>
    static string Document(string root, params string[] values) => Ui.TempFile(root + ".xml",
        "<" + root + " xmlns='urn:xmlvalidator:" + root + "'>" + string.Concat(values.Select(v => "<Vrijednost>" + v + "</Vrijednost>")) + "</" + root + ">");

    static Window Start()
    {
        var form = new Window();
        form.Show();
        return form;
    }

    /// <summary>
    /// The default click uses the left button, since 0x0201 is WM_LBUTTONDOWN.
    /// </summary>
    static System.Collections.Generic.List<string> Click(Window form, string button, params Action<Form>[] answers) => Click(form, button, 0x0201, answers);

    // A mouse click (down: WM_LBUTTONDOWN or WM_RBUTTONDOWN, then its up) as the button gets it,
    // while the empty name box (focused at start) has the focus
    static System.Collections.Generic.List<string> Click(Window form, string button, int down, params Action<Form>[] answers) => Ui.Modal(() =>
    {
        var control = Ui.Get<Control>(form, button);
        Assert.True(Ui.Get<TextBox>(form, "tbName").Focused);
        // down + 1 is the matching button-up message. The key-state argument is MK_LBUTTON or
        // MK_RBUTTON only on the down message, and 0x50005 packs the point x = 5, y = 5 into its
        // low and high words.
        foreach (var message in new[] { down, down + 1 })
            Ui.Call(control, "WndProc", Message.Create(control.Handle, message, (IntPtr)(message == 0x0201 ? 1 : message == 0x0204 ? 2 : 0), (IntPtr)0x50005));
    }, answers);

    static System.Collections.Generic.List<string> Leave(Window form, string file)
    {
        Ui.Get<TextBox>(form, "tbName").Text = file;
        Ui.Get<TextBox>(form, "tbName").Focus();
        // Moving focus to the type box makes the name box lose focus, and that is what starts the
        // type check.
        return Ui.Modal(() => Ui.Get<ComboBox>(form, "cbType").Focus());
    }

    [Fact]
    public void A1_A5_StartShowsTheWindowAndExitCloses()
    {
        var form = Start();
        Assert.Equal("Provjera ispravnosti strukture XML dokumenta", Ui.Get<Label>(form, "lbName2").Text);
        Assert.Equal(9, Ui.Get<ComboBox>(form, "cbType").Items.Count);
        Assert.Equal("Obradi", Ui.Get<ProcesBtn>(form, "ProcesBtn").Text);
        Assert.NotNull(Ui.Get<FindBtn>(form, "FindBtn").BackgroundImage);
        // A right click must leave the window open; only the left click that follows disposes it.
        Assert.Empty(Click(form, "ExitBtn", 0x0204));
        Assert.False(form.IsDisposed);
        Assert.Empty(Click(form, "ExitBtn"));
        Assert.True(form.IsDisposed);
    }

    [Fact]
    public void A2_FindChoosesAFileIntoTheNameBox()
    {
        using (var form = Start())
        {
            var file = Document("BrojGrupe");
            Assert.Equal(new[] { "Open" }, Click(form, "FindBtn", Ui.File(file)));
            Assert.Equal(file, Ui.Get<TextBox>(form, "tbName").Text);
        }
    }

    [Fact]
    public void A3_LeavingTheNameBoxSelectsTheTypeOrSaysWhy()
    {
        using (var form = Start())
        {
            var type = Ui.Get<ComboBox>(form, "cbType");
            for (var i = 0; i < Roots.Length; i++)
            {
                Assert.Empty(Leave(form, Document(Roots[i])));
                Assert.Equal(i, type.SelectedIndex);
            }
            // An empty name yields PorukaFileName1, an empty name and PorukaFileName2.
            Assert.Equal(new[] { "Datoteka '' ne postoji." }, Leave(form, ""));
            Assert.Equal(new[] { "Korijenski element 'Drugi' ne pripada nijednom poznatom tipu XML dokumenta." }, Leave(form, Document("Drugi")));
            Assert.Equal(new[] { Strings.IzborTipaDatotekePoruka5() }, Leave(form, Document("Neprepoznata")));
            // An unrecognised root moves the selection to index 8. A malformed file afterwards
            // leaves it there and passes its parser message through.
            Assert.Equal(8, type.SelectedIndex);
            Assert.EndsWith("Line 1, position 12.", Leave(form, Ui.TempFile("Pokvarena.xml", "<BrojGrupe>")).Single());
            Assert.Equal(8, type.SelectedIndex);
        }
    }

    [Fact]
    public void A4_ObradiValidatesAgainstTheTypeSchemas()
    {
        using (var form = Start())
        {
            Func<string[], System.Collections.Generic.List<string>> obradi = values =>
            {
                Leave(form, Document("KontrolnaLista", values));
                return Ui.Modal(Ui.Get<ProcesBtn>(form, "ProcesBtn").PerformClick);
            };
            var file = Document("KontrolnaLista", "1");
            Assert.Equal(new[] { "Struktura XML datoteke '" + file + "' je ispravna." }, obradi(new[] { "1" }));
            // A single error gives the singular ending (greška). Two errors give the plural
            // (grešaka) and three messages: one per error plus the summary.
            Assert.Equal("Struktura XML datoteke nije ispravna, broj grešaka: 1 (greška).", obradi(new[] { "x" }).Last());
            var messages = obradi(new[] { "1", "x", "y" });
            Assert.Equal(3, messages.Count);
            Assert.EndsWith("KontrolnaLista.xml - greška u retku 1, pozicija 98", messages[0]);
            Assert.Equal("Struktura XML datoteke nije ispravna, broj grešaka: 2 (grešaka).", messages[2]);

            // The checked file is rewritten without leaving the name box, which shows that
            // ProcesBtn validates the file on disk when clicked, using the type already selected;
            // the parse failure counts as one error.
            File.WriteAllText(file, "<KontrolnaLista xmlns='urn:xmlvalidator:KontrolnaLista'><Vrijednost>1</KontrolnaLista>");
            messages = Ui.Modal(Ui.Get<ProcesBtn>(form, "ProcesBtn").PerformClick);
            Assert.Equal(2, messages.Count);
            Assert.Contains("Line 1", messages[0]);
            Assert.Equal("Struktura XML datoteke nije ispravna, broj grešaka: 1 (greška).", messages[1]);
        }
    }

    [Fact]
    public void A6_JaviShowsEachKindAndSellAsksYesOrNo()
    {
        // Each of kinds 0 to 2 must show an icon, and Enter on the message form closes it.
        for (var kind = 0; kind < 3; kind++)
        {
            System.Drawing.Image icon = null;
            Ui.Modal(() => Javi.Poruka(kind, "poruka"), f => { icon = Ui.Get<PictureBox>(f, "slikaPoruke").Image; Ui.Call(f, "OnKeyDown", new KeyEventArgs(Keys.Enter)); });
            Assert.NotNull(icon);
        }
        var answer = DialogResult.None;
        Ui.Modal(() => answer = Javi.Sell("Nastaviti?"), f =>
        {
            Assert.True(Ui.Get<Button>(f, "btnNe").Visible);
            Ui.Get<Button>(f, "btnDa").PerformClick();
        });
        Assert.Equal(DialogResult.Yes, answer);
        // Clicking the message label closes the form with Cancel, not Yes.
        Ui.Modal(() => answer = Javi.Poruka("klik"), f => Ui.Call(Ui.Get<Label>(f, "lbPoruka"), "OnClick", EventArgs.Empty));
        Assert.Equal(DialogResult.Cancel, answer);
    }

    [Fact]
    public void A7_F1HelpNamesTheHelpFileBesideTheExe()
    {
        using (var form = Start())
        {
            var help = Ui.Get<HelpProvider>(form, "helpProvider");
            // The help file is checked by its content, so the file at HelpNamespace must exist and
            // contain the window title.
            Assert.True(help.GetShowHelp(form));
            Assert.Contains("Provjera ispravnosti strukture XML dokumenta", File.ReadAllText(help.HelpNamespace));
        }
    }
}
