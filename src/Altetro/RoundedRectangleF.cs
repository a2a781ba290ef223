/*
 * Builds a closed GraphicsPath for a rectangle with rounded corners. It adds a quarter-circle arc
 * at each corner, going clockwise from the top-left, and GraphicsPath joins consecutive arcs with
 * straight edges. Callers use Path to draw, fill or clip.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Altetro
{
    public class RoundedRectangleF
    {
        private GraphicsPath _path;
        private float x;
        private float y;
        private float width;
        private float height;
        private float dia;
        public RoundedRectangleF(float width, float height, float radius, float x = 0, float y = 0)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
            // Each corner arc is drawn inside a square whose side is the diameter.
            this.dia = 2 * radius;
            _path = new GraphicsPath();
            RectangleF topLeftArc = new RectangleF(x, y, this.dia, this.dia);
            // The right and bottom arcs are pulled in one unit. For width 100 and radius 10, the
            // top-right square spans 79 to 99, so the outline stays inside the width.
            RectangleF topRightArc = new RectangleF((x + width - this.dia)-1, y, this.dia, this.dia);
            RectangleF bottomLeftArc = new RectangleF(x, (y + height - this.dia)-1, this.dia, this.dia);
            RectangleF bottomRightArc = new RectangleF((x + width - this.dia)-1, (y + height - this.dia)-1, this.dia, this.dia);
            _path.AddArc(topLeftArc, 180, 90);
            _path.AddArc(topRightArc, 270, 90);
            _path.AddArc(bottomRightArc, 0, 90);
            _path.AddArc(bottomLeftArc, 90, 90);
            // Closing the figure adds the final left edge, from the bottom-left arc back to the
            // top-left arc.
            _path.CloseAllFigures();
        }
        public GraphicsPath Path { get { return _path; } }
    }
}
