/*
 * Entry point of the application: starts the main form with the command line arguments, which
 * may name up to three documents to load (xml, xsd and xsl).
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

using XmlValidator.Forms;

namespace XmlValidator
{
    internal static class Program
    {

        /// <summary>
        /// The main entry point for the application
        /// </summary>
        /// <param name="sArgs">files to load</param>
        [STAThread]
        static void Main( string[] sArgs )
        {
            Application.EnableVisualStyles();
            Application.Run( new MainForm( sArgs ) );
        } // Main

        #region Properties

        /// <summary>
        /// Folder of the executable, where the icons, templates and help are found
        /// </summary>
        public static string ExecutablePath
        {
            get
            {
                return Path.GetDirectoryName( new Uri( Assembly.GetExecutingAssembly().CodeBase ).LocalPath );
            }
        }

        /// <summary>
        /// True when the application runs on the Mono framework
        /// </summary>
        public static bool IsMonoFramework
        {
            get
            {
                return ( Type.GetType( "Mono.Runtime" ) != null );
            }
        }

        /// <summary>
        /// Version of the application
        /// </summary>
        public static string Version
        {
            get
            {
                return Assembly.GetExecutingAssembly().GetName().Version.ToString();
            }
        }

        #endregion

    } // Program

} // XmlValidator
