/*
 * Draws a rounded, gradient-filled button that also works as a dialog button through
 * IButtonControl. Mouse and focus events set MyStatus to Leave, Enter or Down and call Invalidate.
 * OnPaint then picks the fill from that state and draws the border, the icon at ImageIndex and the
 * centered text. Mouse down and up switch ImageIndex between 1 and 0, so the image list must hold
 * two images, which subclasses add through FillImageList. A click sets the owning form's
 * DialogResult before Click is raised.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Reflection;
using System.Resources;

namespace Altetro
{
    /// <summary>
    /// The constructor sets the default palette and size, and the ButtonColor and ButtonSize
    /// numbers can switch them; outside the rounded path the background stays transparent.
    /// </summary>
    [Description("Text")]
    public class MyButton : Control, IButtonControl
    {
        #region IButtonControl
            public DialogResult DialogResult
            {
                get { return _DialogResult; }
                // A value outside the DialogResult enum is ignored and the previous result is
                // kept; the default is None.
                set { if (Enum.IsDefined(typeof(DialogResult), value)) _DialogResult = value; }
            }
            public void NotifyDefault(bool value) { if (_IsDefault != value) _IsDefault = value; }
            /// <summary>
            /// Raises the click only when the control can be selected, so a disabled or hidden
            /// button ignores it; OnClick then sets the form's DialogResult just as a mouse click
            /// does.
            /// </summary>
            public void PerformClick() { if (CanSelect) OnClick(EventArgs.Empty); }
        #endregion
        /// <summary>
        /// Holds the icon pair, scaled to 18 by 18: index 0 is the image whose name ends in _1 and
        /// index 1 the one ending in _0, in the order FillImageList adds them.
        /// </summary>
        protected ImageList ButtonImg = new ImageList() {ImageSize = new Size(18, 18)};
        protected int ImageIndex;

        public override Color ForeColor
        {
            get { return base.ForeColor; }
            // Repaints at once because OnPaint brushes the text with this color.
            set { base.ForeColor = value; Invalidate(); }
        }

        private bool _Border = true;
        private int _BorderWidth = 2;
        private MouseState MyStatus;
        private int _Radius = 7;
        private RoundedRectangleF path;
        private Color _TborderColor;
        private Color _BgColor;
        private Color _BgColorE;
        private Color _BgColorD;
        private DialogResult _DialogResult;
        private bool _IsDefault = true;
        private Rectangle _ImageAlign = new Rectangle(6, 6, 18, 18);
        private int _ButtonColor;
        private int _ButtonSize;

        public MyButton()
        {
            Size = new Size(120, 30);
            _ImageAlign = new Rectangle(6, 6, 18, 18);
            Font = new Font("Arial", 12, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            _TborderColor = Color.FromArgb(107, 189, 189);
            _BgColor = Color.FromArgb(100, 200, 255);
            _BgColorE = Color.FromArgb(220, 250, 255);
            _BgColorD = Color.FromArgb(160, 225, 255);
            path = new RoundedRectangleF(this.Width, this.Height, _Radius);
            // The transparent style must be set before BackColor is made Transparent below, since
            // Control refuses a transparent back color without it.
            SetStyle(ControlStyles.UserPaint |
                     ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor |
                     ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            BackColor = Color.Transparent;
            ForeColor = Color.Black;
            MyStatus = MouseState.Leave;
        }

        public int ButtonColor
        {
            get { return _ButtonColor; }
            set
            {
                _ButtonColor = value;
                // Only the value 1 switches to the alternate palette; any other value keeps the
                // current colors, so setting 0 after 1 leaves the alternate ones in place.
                if (_ButtonColor == 1)
                {
                    _TborderColor = Color.FromArgb(255, 200, 100);
                    _BgColor = Color.FromArgb(255, 235, 0);
                    _BgColorE = Color.FromArgb(255, 250, 205);
                    _BgColorD = Color.FromArgb(255, 232, 102);
                }
                Invalidate();
            }
        }

        public int ButtonSize
        {
            get { return _ButtonSize; }
            set
            {
                _ButtonSize = value;
                // Value 1 shrinks the button to 100 by 25, lowers the radius from 7 to 6 and moves
                // the icon from (6,6) to (4,4); other values change only the stored number.
                if (_ButtonSize == 1)
                {
                    _Radius = 6;
                    Size = new Size(100, 25);
                    _ImageAlign = new Rectangle(4, 4, 18, 18);
                }
                Invalidate();
            }
        }

        protected void FillImageList( string Name)
        {
            // The _1 image is added first and becomes index 0, the picture at rest; the _0 image
            // at index 1 is shown while a mouse button is down.
            ButtonImg.Images.Add(Udf.GetImageFromResx(Name + "_32_32_1.png"));
            ButtonImg.Images.Add(Udf.GetImageFromResx(Name + "_32_32_0.png"));
        }

        protected override void OnPaint(PaintEventArgs e)
        {

            e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
            // The path is rebuilt on every paint so it follows the current size and radius, for
            // instance after ButtonSize changes both.
            path = new RoundedRectangleF(this.Width, this.Height, _Radius);
            e.Graphics.FillRectangle(Brushes.Transparent, ClientRectangle);
            Rectangle ctrl = new Rectangle(0, 0, Width, Height);
            if (this.Enabled)
            {
                // Each state fills with its own top color fading downwards (90 degrees) to white.
                // With the default palette Leave is the lightest, Enter the strongest and Down in
                // between.
                if (MyStatus == MouseState.Leave)
                {
                    using (LinearGradientBrush brush = new LinearGradientBrush(ctrl, _BgColorE, Color.White, 90))
                        e.Graphics.FillPath(brush, path.Path);
                }
                else if (MyStatus == MouseState.Enter)
                {
                    using (LinearGradientBrush brush = new LinearGradientBrush(ctrl, _BgColor, Color.White, 90))
                        e.Graphics.FillPath(brush, path.Path);
                }
                else if (MyStatus == MouseState.Down)
                {
                    using (LinearGradientBrush brush = new LinearGradientBrush(ctrl, _BgColorD, Color.White, 90))
                        e.Graphics.FillPath(brush, path.Path);
                }
                // An enabled button gets a border only when _Border is set, and the path built for
                // the border is disposed after drawing.
                if (_Border)
                {
                    using (Pen pen = new Pen(_TborderColor, _BorderWidth))
                    using (GraphicsPath gp = new RoundedRectangleF(this.Width, this.Height, this._Radius).Path)
                        e.Graphics.DrawPath(pen, gp);
                }
            }
            else
            {
                // A disabled button always gets the grey fill and the border, whatever _Border
                // says.
                Color col = Color.FromArgb(210,210,210 );
                using (LinearGradientBrush brush = new LinearGradientBrush(ctrl, col, Color.White, 90))
                {
                    e.Graphics.FillPath(brush, path.Path);
                    using (Pen pen = new Pen(_TborderColor, _BorderWidth))
                        e.Graphics.DrawPath(pen, path.Path);
                }
            }
            // ImageIndex must be a valid index into ButtonImg, so the image list has to be filled
            // before the first paint.
            e.Graphics.DrawImage(ButtonImg.Images[ImageIndex],_ImageAlign);

            StringFormat sf = new StringFormat();
            sf.LineAlignment = StringAlignment.Center;
            sf.Alignment = StringAlignment.Center;
            using (StringFormat format = sf)
            using (Brush brush = new SolidBrush(ForeColor))
            {
                // The text rectangle keeps the full width but starts 10 pixels to the right, which
                // shifts the centered text by 10 pixels: on a 120 wide button its center falls at
                // 70 instead of 60.
                Rectangle r = new Rectangle(ClientRectangle.X + 10, ClientRectangle.Y, 
                    ClientRectangle.Width, ClientRectangle.Height);
                e.Graphics.DrawString(Text, Font, brush, r, format);
            }
            // Called last so that Paint handlers draw on top of the button.
            base.OnPaint(e);
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
                return;
            base.OnMouseClick(e);
        }

        protected override void OnClick(EventArgs e)
        {
            // Only mouse clicks take focus here; clicks from the space key or PerformClick arrive
            // with other event args and skip this step.
            if (e is MouseEventArgs)
            {
                if (((MouseEventArgs)e).Button == MouseButtons.Right)
                    return;
                base.Focus();
            }
            // The form's DialogResult is set before Click is raised, and a modal form closes as
            // soon as it gets a value other than None.
            Form form = this.FindForm();
            if (form != null)
                form.DialogResult = _DialogResult;
            base.OnClick(e);
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            Invalidate();
            base.OnEnabledChanged(e);
        }

        protected override void OnResize(EventArgs e)
        {
            this.Invalidate();
            base.OnResize(e);
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            MyStatus = MouseState.Enter;
            base.OnMouseEnter(e);
            Invalidate();
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            // Space clicks the button; KeyPressEventArgs is not MouseEventArgs, so OnClick does
            // not take focus.
            if (e.KeyChar == ' ')
                OnClick(e);
            base.OnKeyPress(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            // A focused button keeps its hover look when the mouse leaves, and in that case the
            // MouseLeave event is not raised.
            if (Focused) return;
            MyStatus = MouseState.Leave;
            base.OnMouseLeave(e);
            Invalidate();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            Capture = false;
            MyStatus = MouseState.Down;
            base.OnMouseDown(e);
            ImageIndex = 1;
            Invalidate();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            // A release after Down returns to the hover look, while a button already in Leave
            // stays in Leave.
            if (this.MyStatus != MouseState.Leave)
                this.MyStatus = MouseState.Enter;
            base.OnMouseUp(e);
            ImageIndex = 0;
            Invalidate();
        }

        protected override void OnEnter(EventArgs e)
        {
            // Gaining focus shows the hover fill and OnLeave resets it, wherever the mouse is.
            if (MyStatus != MouseState.Enter)
                MyStatus = MouseState.Enter;
            base.OnEnter(e);
            Invalidate();
        }

        protected override void OnLeave(EventArgs e)
        {
            if (MyStatus != MouseState.Leave)
                MyStatus = MouseState.Leave;
            base.OnLeave(e);
            Invalidate();
        }
    }
}
