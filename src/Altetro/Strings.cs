/*
 * Supplies the user-visible texts, message fragments, file names and schema entries as static
 * methods that return constant strings. Messages are assembled from the numbered parts, as the
 * tests show: PorukaFileName1, the file name and PorukaFileName2 give "Datoteka 'a.xml' ne
 * postoji." Each schema entry pairs a resource name and a target namespace, separated by the same
 * vertical bar that PorukaSchem31 returns.
 */
using System;
using System.IO;

namespace Altetro
{
    // The texts of the window and its messages, and the schemas of each document type
    public static class Strings
    {
        /// <summary>
        /// Resolves Pomoc.html in the application base directory rather than the current working
        /// directory, so the help file is found wherever the program is started from.
        /// </summary>
        public static string HelpFileName() { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Pomoc.html"); }
        public static string IzborBrojGrupe() { return "Broj grupe"; }
        public static string IzborKontrolneListe() { return "Kontrolna lista"; }
        public static string IzborSPISak() { return "Spisak vrijednosti (SPI)"; }
        public static string IzborSPSRSVR() { return "Sigurnosni ventil (SPSR SVR)"; }
        public static string IzborSPSRSVS() { return "Sigurnosna ventilska spojnica (SPSR SVS)"; }
        public static string IzborTZRzad() { return "Tlačna regulacijska (TZR)"; }
        public static string IzborPPGRSPLUPS() { return "PPGRSPLUPS"; }
        public static string IzborSPVS() { return "SPVS"; }
        public static string IzborUnkonwn() { return "Neprepoznat tip"; }
        /// <summary>
        /// These values equal the root element names that the tests write into their documents, for
        /// example BrojGrupe for the first type.
        /// </summary>
        public static string VrstaXMLBrojGrupe() { return "BrojGrupe"; }
        public static string VrstaXMLKontrolna() { return "KontrolnaLista"; }
        public static string VrstaXMLSacajaVrijednosti() { return "SacajaVrijednosti"; }
        public static string VrstaXMLSigurnosniVentil() { return "SigurnosniVentil"; }
        public static string VrstaXMLSigurnosnaVentilskaSpojnica() { return "SigurnosnaVentilskaSpojnica"; }
        public static string VrstaXMLTlacnaRegulacijska() { return "TlacnaRegulacijska"; }
        /// <summary>
        /// Neprepoznata is also used as a root name: a document with that root gets
        /// IzborTipaDatotekePoruka5, not the unknown-element message, as test A3 expects.
        /// </summary>
        public static string VrstaXMLNeprepoznata() { return "Neprepoznata"; }
        public static string NaslovGreske() { return "Greška"; }
        /// <summary>
        /// PorukaFileName1 and PorukaFileName2 wrap the file name; with an empty name they give
        /// "Datoteka '' ne postoji."
        /// </summary>
        public static string PorukaFileName1() { return "Datoteka '"; }
        public static string PorukaFileName2() { return "' ne postoji."; }
        /// <summary>
        /// Parts 1 and 3 wrap an unknown root name. With Drugi the message reads "Korijenski
        /// element 'Drugi' ne pripada nijednom poznatom tipu XML dokumenta."
        /// </summary>
        public static string IzborTipaDatotekePoruka1() { return "Korijenski element '"; }
        public static string IzborTipaDatotekePoruka3() { return "' ne pripada nijednom poznatom tipu XML dokumenta."; }
        public static string IzborTipaDatotekePoruka5() { return "Tip XML dokumenta nije prepoznat, datoteku nije moguće provjeriti."; }
        public static string OpenXMLFilter() { return "XML datoteke (*.xml)|*.xml|Sve datoteke (*.*)|*.*"; }
        public static string OpenXMLExtention() { return "xml"; }
        /// <summary>
        /// Wraps the path of the checked file in the success message.
        /// </summary>
        public static string OpenXMLfilePorukaDobro() { return "Struktura XML datoteke '"; }
        public static string OpenXMLfilePorukaDobro1() { return "' je ispravna."; }
        /// <summary>
        /// The error count goes between part 1 and either part 2 or part 3. The tests expect part 3
        /// after a count of 1 and part 2 after a count of 2, giving "broj grešaka: 2 (grešaka)."
        /// </summary>
        public static string XMLStukturaIspravnaNijePoruka1() { return "Struktura XML datoteke nije ispravna, broj grešaka: "; }
        public static string XMLStukturaIspravnaNijePoruka2() { return " (grešaka)."; }
        public static string XMLStukturaIspravnaNijePoruka3() { return " (greška)."; }
        public static string PorukaSchem2() { return "Sheme odabranog tipa datoteke nije moguće učitati."; }
        /// <summary>
        /// The same vertical bar that separates the two halves of each Schema entry below.
        /// </summary>
        public static string PorukaSchem31() { return "|"; }
        public static string PorukaSchem33() { return "Altetro.Sheme"; }
        public static string Poruka_i() { return "Info_32_32.png"; }
        public static string Poruka_u() { return "Upozorenje_32_32.png"; }
        public static string Poruka_k() { return "Greska_32_32.png"; }
        public static string Poruka_q() { return "Pitanje_32_32.png"; }
        /// <summary>
        /// A per-error line joins the file name, this separator and the Greske parts, as in
        /// "KontrolnaLista.xml - greška u retku 1, pozicija 98".
        /// </summary>
        public static string ValXMLpoGreskriLinija() { return " - "; }
        public static string ValXMLporukaOK() { return "Nema grešaka."; }
        /// <summary>
        /// Warnings follow the same layout with the Upozorenje parts.
        /// </summary>
        public static string ValXMLporukaUpozorenje() { return "upozorenje u retku "; }
        public static string ValXMLporukaUpozorenje2() { return ", pozicija "; }
        public static string ValXMLporukaGreske() { return "greška u retku "; }
        public static string ValXMLporukaGreske2() { return ", pozicija "; }

        // Schemas: "<resource name>|<target namespace>", the resources in Sheme.resx
        public static string SchemaBrojGrupe() { return "SchemaBrojGrupe|urn:xmlvalidator:BrojGrupe"; }
        public static string SchemaKListe30() { return "SchemaKListe30|urn:xmlvalidator:KontrolnaLista"; }
        public static string SchemaSigVentila() { return "SchemaSigVentila|urn:xmlvalidator:SacajaVrijednosti"; }
        public static string SchemaTlakRegulacijska() { return "SchemaTlakRegulacijska|urn:xmlvalidator:SigurnosniVentil"; }
        public static string SchemaTZRzadno() { return "SchemaTZRzadno|urn:xmlvalidator:SigurnosnaVentilskaSpojnica"; }
        public static string SchemaPPGPlusOgranicivac() { return "SchemaPPGPlusOgranicivac|urn:xmlvalidator:TlacnaRegulacijska"; }
        public static string SchemaSpojVoded() { return "SchemaSpojVoded|urn:xmlvalidator:PPGRSPLUPS"; }
        public static string Schema_SVS() { return "Schema_SVS|urn:xmlvalidator:SPVS"; }
        public static string SchemaUnknown() { return "SchemaUnknown|urn:xmlvalidator:Neprepoznata"; }
        /// <summary>
        /// From here on, each entry uses the same word for the resource name and the namespace
        /// suffix.
        /// </summary>
        public static string KontrolnaLista_ID_30() { return "KontrolnaLista_ID_30|urn:xmlvalidator:KontrolnaLista_ID_30"; }
        public static string KontrolnaLista30XSD_ID() { return "KontrolnaLista30XSD_ID|urn:xmlvalidator:KontrolnaLista30XSD_ID"; }
        public static string XMLschemeSV() { return "XMLschemeSV|urn:xmlvalidator:XMLschemeSV"; }
        public static string Sig_Ventil_ID() { return "Sig_Ventil_ID|urn:xmlvalidator:Sig_Ventil_ID"; }
        public static string XMLschemeTLOV() { return "XMLschemeTLOV|urn:xmlvalidator:XMLschemeTLOV"; }
        public static string TLOVXML_ID_1() { return "TLOVXML_ID_1|urn:xmlvalidator:TLOVXML_ID_1"; }
        public static string XMLschemeTZR() { return "XMLschemeTZR|urn:xmlvalidator:XMLschemeTZR"; }
        public static string TZR_XML_ID_1() { return "TZR_XML_ID_1|urn:xmlvalidator:TZR_XML_ID_1"; }
        public static string XMLschemePPGReduction() { return "XMLschemePPGReduction|urn:xmlvalidator:XMLschemePPGReduction"; }
        public static string PPGReduction_XML_ID_1() { return "PPGReduction_XML_ID_1|urn:xmlvalidator:PPGReduction_XML_ID_1"; }
        public static string XMLschemeSpojnaVodena() { return "XMLschemeSpojnaVodena|urn:xmlvalidator:XMLschemeSpojnaVodena"; }
        public static string SpojnaVodena_XML_ID_1() { return "SpojnaVodena_XML_ID_1|urn:xmlvalidator:SpojnaVodena_XML_ID_1"; }
        public static string XMLschemeSVS() { return "XMLschemeSVS|urn:xmlvalidator:XMLschemeSVS"; }
        public static string SVS_XML_ID_1() { return "SVS_XML_ID_1|urn:xmlvalidator:SVS_XML_ID_1"; }
        public static string KlasFaze() { return "KlasFaze|urn:xmlvalidator:KlasFaze"; }
        public static string KlasProcesa() { return "KlasProcesa|urn:xmlvalidator:KlasProcesa"; }
    }
}
