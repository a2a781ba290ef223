/*
 * Declares the three pointer states MyButton paints by, two MyButton kinds that load their icon
 * pair under the Proces or Exit prefix, and a ToolTip subclass that only passes its container on.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace Altetro
{
    public enum MouseState { Leave, Enter, Down }

    public class ProcesBtn : MyButton
    {
        public ProcesBtn()
        { FillImageList("Proces"); }
    }

    public class ExitBtn : MyButton
    {
        public ExitBtn()
        { FillImageList("Exit"); }
    }

    public class myToolTip : ToolTip
    {
        public myToolTip(IContainer container) : base(container)
        { }
    }
}
