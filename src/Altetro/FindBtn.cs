/*
 * A 31×28 button whose background is the find image loaded from the resources.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Altetro
{
    public class FindBtn : Button
    {
        public FindBtn()
        {
            this.Size = new Size(31, 28);
            this.BackgroundImage = Udf.GetImageFromResx("Find_32_32");
        }
    }
}
