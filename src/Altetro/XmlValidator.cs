/*
 * Validates a chosen XML file against embedded XSD schemas. When tbName loses focus, the file's
 * root element name is looked up in RjecXML, and the index found selects the type in cbType.
 * Clicking Obradi takes the schema list at that same index in ShemaIXsd, builds an XmlSchemaSet
 * from the resources, and reads the file through a validating reader. Each warning or error raises
 * a modal message and increments the static counter Pogresaka. A summary message follows based on
 * that count.
 */
using System;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Collections.Generic;
namespace Altetro
{   public partial class XmlValidator : Form
    {   string[] VrstaPromjene;
        /// <summary>
        /// Each entry holds "resource name, separator, target namespace" specs parsed by
        /// MakeSchemes. Its position must match the cbType item order and the RjecXML values.
        /// </summary>
        List<string[]> ShemaIXsd;
        /// <summary>
        /// Maps a root element's local name to a type index from 0 to 8. A duplicate key would make
        /// Add throw in the constructor.
        /// </summary>
        Dictionary<string, int> RjecXML;
        /// <summary>
        /// Static so that the static ValidateXml and ValidationEventHandler can count into it;
        /// ProcesBtn_Click resets it before each run.
        /// </summary>
        static int Pogresaka;
        public XmlValidator()
        {   InitializeComponent();
            helpProvider.HelpNamespace = Strings.HelpFileName();
            helpProvider.SetShowHelp(this, true);

            cbType.Items.AddRange(new object[] {
            Strings.IzborBrojGrupe(), Strings.IzborKontrolneListe(), Strings.IzborSPISak(), 
            Strings.IzborSPSRSVR(), Strings.IzborSPSRSVS(), Strings.IzborTZRzad(), 
            Strings.IzborPPGRSPLUPS(), Strings.IzborSPVS(), Strings.IzborUnkonwn()});
            RjecXML = new Dictionary<string, int>();
            RjecXML.Add(Strings.VrstaXMLBrojGrupe(), 0); RjecXML.Add(Strings.VrstaXMLKontrolna(), 1); RjecXML.Add(Strings.VrstaXMLSacajaVrijednosti(), 2);
            RjecXML.Add(Strings.VrstaXMLSigurnosniVentil(), 3); RjecXML.Add(Strings.VrstaXMLSigurnosnaVentilskaSpojnica(), 4);
            RjecXML.Add(Strings.VrstaXMLTlacnaRegulacijska(), 5); RjecXML.Add(Strings.IzborPPGRSPLUPS(), 6);
            RjecXML.Add(Strings.IzborSPVS(), 7); RjecXML.Add(Strings.VrstaXMLNeprepoznata(), 8);

            NapuniSheme();
            // No type is selected until a file is recognised, so Obradi does nothing until then.
            cbType.SelectedIndex = -1;
        }

        private void NapuniSheme()
        {   ShemaIXsd = new List<string[]>();
            string[] str1 = new string[] { Strings.SchemaBrojGrupe() };
            ShemaIXsd.Add(str1);
            string[] str2 = new string[] { Strings.SchemaKListe30(), Strings.KontrolnaLista_ID_30(),
                Strings.KontrolnaLista30XSD_ID(), Strings.KlasFaze(), Strings.KlasProcesa() };
            ShemaIXsd.Add(str2);
            string[] str3 = new string[] { Strings.SchemaSigVentila(),
                Strings.XMLschemeSV(), Strings.Sig_Ventil_ID(), Strings.KlasFaze(), Strings.KlasProcesa() };
            ShemaIXsd.Add(str3);
            string[] str4 = new string[] { Strings.SchemaTlakRegulacijska(),
                Strings.XMLschemeTLOV(), Strings.TLOVXML_ID_1(), Strings.KlasFaze(), Strings.KlasProcesa() };
            ShemaIXsd.Add(str4);
            string[] str5 = new string[] { Strings.SchemaTZRzadno(),
                Strings.XMLschemeTZR(), Strings.TZR_XML_ID_1(), Strings.KlasFaze(), Strings.KlasProcesa() };
            ShemaIXsd.Add(str5);
            string[] str6 = new string[] { Strings.SchemaPPGPlusOgranicivac(),
                Strings.XMLschemePPGReduction(), Strings.PPGReduction_XML_ID_1(), Strings.KlasFaze(), Strings.KlasProcesa()};
            ShemaIXsd.Add(str6);
            string[] str7 = new string[] { Strings.SchemaSpojVoded(),
                Strings.XMLschemeSpojnaVodena(), Strings.SpojnaVodena_XML_ID_1(), Strings.KlasFaze(), Strings.KlasProcesa()};
            ShemaIXsd.Add(str7);
            string[] str8 = new string[] { Strings.Schema_SVS(),
                Strings.XMLschemeSVS(), Strings.SVS_XML_ID_1(), Strings.KlasFaze(), Strings.KlasProcesa()};
            ShemaIXsd.Add(str8);
            string[] str9 = new string[] { Strings.SchemaUnknown() };
            ShemaIXsd.Add(str9);
        }

        private void FindBtn_Click(object sender, System.EventArgs e)
        {   try
            {   FileDialog OpenFileDialog1 = new OpenFileDialog();
                OpenFileDialog1.Filter = Strings.OpenXMLFilter();
                OpenFileDialog1.FilterIndex = 1;
                OpenFileDialog1.DefaultExt = Strings.OpenXMLExtention();
                if (OpenFileDialog1.ShowDialog() == DialogResult.OK)
                    tbName.Text = OpenFileDialog1.FileName;
            }
            catch (Exception excep)
            {   MessageBox.Show(excep.Message, Strings.NaslovGreske(), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            tbName.Focus();
        }

        private void tbname_Leave(object sender, EventArgs e)
        {   // Under Mono a clicked button is the ActiveControl, but not yet Focused, while this runs
            // Leaving the box toward Exit or Find skips the checks, so the form can still close or
            // browse while the name is bad.
            if (ExitBtn.Focused || FindBtn.Focused || ActiveControl == ExitBtn || ActiveControl == FindBtn) return;
            // A missing file shows a message and keeps focus in the box; cbType keeps its previous
            // selection.
            if ( !File.Exists(tbName.Text) )
            { Javi.Poruka(Strings.PorukaFileName1() + tbName.Text + Strings.PorukaFileName2()); tbName.Focus(); return; }
            string RjecXMLstr;
            try
            {   using (XmlReader xr = XmlReader.Create(tbName.Text, new XmlReaderSettings { DtdProcessing = DtdProcessing.Parse, XmlResolver = null }))
                    RjecXMLstr = XDocument.Load(xr).Root.Name.LocalName;
            }
            catch (Exception excep) { Javi.Poruka(excep.Message); tbName.Focus(); return; }
            int ind;
            try
            {   ind = RjecXML[RjecXMLstr];   }
            catch { Javi.Poruka(Strings.IzborTipaDatotekePoruka1() + RjecXMLstr + Strings.IzborTipaDatotekePoruka3()); tbName.Focus(); return; }
            cbType.SelectedIndex = ind;
            // Index 8 is the unrecognised-type entry; it stays selected, and focus moves to Exit.
            if (ind == 8) { Javi.Poruka(Strings.IzborTipaDatotekePoruka5()); ExitBtn.Focus(); }
        }

        private void ProcesBtn_Click(object sender, EventArgs e)
        {   Pogresaka = 0;
            if (cbType.SelectedIndex < 0) return;
            string[] strng = ShemaIXsd[cbType.SelectedIndex];
            // A null result means building the schemas failed and a message has already been
            // shown.
            var xmlscheme = MakeSchemes(strng);
            if (xmlscheme == null) return;
            XmlValidator.ValidateXml(tbName.Text, xmlscheme);
            // The summary uses the count: 0 shows the success text, 1 the singular error text, and
            // any higher count the plural text.
            if (Pogresaka == 0) Javi.Poruka(Strings.OpenXMLfilePorukaDobro() + tbName.Text + Strings.OpenXMLfilePorukaDobro1());
            else if (Pogresaka == 1)
                Javi.Poruka(Strings.XMLStukturaIspravnaNijePoruka1() + Pogresaka.ToString() + Strings.XMLStukturaIspravnaNijePoruka3());
            else Javi.Poruka(Strings.XMLStukturaIspravnaNijePoruka1() + Pogresaka.ToString() + Strings.XMLStukturaIspravnaNijePoruka2());
            ExitBtn.Focus();
        }

        private XmlSchemaSet MakeSchemes( string[] strng)
        {   XmlSchemaSet MojeSheme = new XmlSchemaSet();
            try
            {   foreach (string mySchema in strng)
                {   int indeksMh = mySchema.IndexOf(Strings.PorukaSchem31());
                    string NameRes = mySchema.Substring(0, indeksMh);
                    // The + 1 skips exactly one character, so the separator is expected to be a
                    // single character.
                    string filName = mySchema.Substring(indeksMh + 1);
                    var manager = new ResourceManager(Strings.PorukaSchem33(), Assembly.GetExecutingAssembly());
                    // A missing resource name makes GetString return null, and the StringReader
                    // then throws; the catch handles both cases alike.
                    string myResourceString = manager.GetString(NameRes);
                    // Add parses the schema with this target namespace; an invalid schema throws
                    // and is caught below.
                    MojeSheme.Add(filName, XmlReader.Create(new StringReader(myResourceString)));
                }
                return MojeSheme;
            }
            catch { Javi.Poruka(Strings.PorukaSchem2()); return null; }
        }

        /// <summary>
        /// Returns true whenever reading finishes, even if the handler counted errors. Returns
        /// false only when an exception escapes, such as an unreadable or malformed file, which
        /// counts as one error. ProcesBtn_Click relies on Pogresaka and not on this result.
        /// </summary>
        public static bool ValidateXml( string xmlFilename, XmlSchemaSet xsdShemas)
        {
            try
            {
                XmlReaderSettings settings = new XmlReaderSettings();
                settings.Schemas = xsdShemas;
                settings.ValidationType = ValidationType.Schema;
                // With a handler attached, schema errors are reported through it instead of
                // thrown, so reading goes on and every problem is counted.
                settings.ValidationEventHandler += new ValidationEventHandler(ValidationEventHandler);
                using (XmlReader xreader = XmlReader.Create(xmlFilename, settings))
                {   do {} while (xreader.Read());
                    xreader.Close();
                }
                return true;
            }
            catch (Exception excep) { Pogresaka++; Javi.Poruka(excep.Message); return false; }
        }

        private static void ValidationEventHandler( object sender, ValidationEventArgs e)
        {   Pogresaka++;
            string PorukaGreske = e.Exception.SourceUri.Substring(8) + Strings.ValXMLpoGreskriLinija();
            string PorukaGreske0 = Strings.ValXMLporukaOK();
            // The severity chooses between warning and error wording; both report the line and the
            // position.
            if (e.Severity == XmlSeverityType.Warning)
            {   PorukaGreske0 = PorukaGreske + Strings.ValXMLporukaUpozorenje() + e.Exception.LineNumber.ToString()
                    + Strings.ValXMLporukaUpozorenje2() + e.Exception.LinePosition.ToString();  }
            else if (e.Severity == XmlSeverityType.Error)
                {   PorukaGreske0 = PorukaGreske + Strings.ValXMLporukaGreske() + e.Exception.LineNumber.ToString()
                  + Strings.ValXMLporukaGreske2() + e.Exception.LinePosition.ToString();  }
            // Each event opens its own modal message, so validation pauses until the user
            // dismisses it.
            Javi.Poruka(PorukaGreske0);
        }
        private void ExitBtn_Click(object sender, EventArgs e)
        { Close(); }
}
}
