using System.Drawing;
using System.Resources;

namespace Altetro
{
    public static class Udf
    {
        static readonly ResourceManager Slike = new ResourceManager(typeof(XmlValidator));

        // An image of XmlValidator.resx by its resource name
        public static Image GetImageFromResx(string name)
        { return (Image)Slike.GetObject(name); }
    }
}
