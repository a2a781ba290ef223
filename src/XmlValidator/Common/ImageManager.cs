/*
 * Builds paths to size-specific icon folders under the executable's directory and loads images
 * from them. For example, e22x22 gives the "icons\22x22" folder under Program.ExecutablePath.
 */
using System.IO;
using System.Drawing;

namespace XmlValidator.Common
{
    /// <summary>
    /// Icon format
    /// </summary>
    public enum IconFormat
    {
        e16x16,
        e22x22,
        e32x32
    } // IconFormat


    internal static class ImageManager
    {

        /// <summary>
        /// Gets the path for icon
        /// </summary>
        /// <param name="eIconFormat"></param>
        /// <returns></returns>
        public static string GetImagesPath( IconFormat eIconFormat )
        {
            string lsImagesPath = System.IO.Path.Combine( Program.ExecutablePath, "icons" );

            // A value outside the three defined formats matches no case, so the plain icons folder
            // is returned.
            switch ( eIconFormat )
            {
                case IconFormat.e16x16:
                    lsImagesPath = System.IO.Path.Combine( lsImagesPath, "16x16" );
                    break;

                case IconFormat.e22x22:
                    lsImagesPath = System.IO.Path.Combine( lsImagesPath, "22x22" );
                    break;

                case IconFormat.e32x32:
                    lsImagesPath = System.IO.Path.Combine( lsImagesPath, "32x32" );
                    break;
            }            

            return lsImagesPath;
        }


        /// <summary>
        /// Gets the image icon from its path/filename
        /// </summary>
        /// <param name="eIconFormat"></param>
        /// <param name="sFileName"></param>
        /// <returns></returns>
        public static System.Drawing.Image GetImageIcon( IconFormat eIconFormat, string sFileName )
        {
            // Image.FromFile throws if the file is missing or is not a valid image, and it keeps
            // the file locked while the returned image exists.
            return System.Drawing.Image.FromFile( System.IO.Path.Combine( GetImagesPath( eIconFormat ), sFileName ) );            
        } // GetImageIcon

    } // ImageManager

} // Common
