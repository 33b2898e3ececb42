/*
 * Builds rounded-rectangle outlines with a separate radius for each corner. Corners are added
 * clockwise from the top-left as 90° arcs, each in a square twice its radius, joined by straight
 * edges. If all radii are zero, the result is a plain rectangle, and a zero width or height throws
 * ArgumentException.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;

namespace Elvalia.Forms.Skin
{
    public static class RectangleExtension
    {
        public static GraphicsPath GetRoundPath(this Rectangle rect)
        {
            // Integer division happens before the float conversion: 15×11 gives 5, not 5.5.
            float round = Math.Min(rect.Width, rect.Height) / 2;
            return rect.GetRoundPath(round);
        }
        public static GraphicsPath GetRoundPath(this Rectangle rect, float round) => GetRoundPath(rect, round, round, round, round);
        public static GraphicsPath GetRoundPath(this Rectangle rect, int round) => GetRoundPath(rect, round, round, round, round);
        /// <summary>
        /// Int radii are passed to the float overload unchanged.
        /// </summary>
        public static GraphicsPath GetRoundPath(this Rectangle rect, int leftTop, int rightTop, int leftBottom, int rightBottom) =>
            GetRoundPath(rect, (float)leftTop, rightTop, leftBottom, rightBottom);
        public static GraphicsPath GetRoundPath(this Rectangle rect, float leftTop, float rightTop, float leftBottom, float rightBottom)
        {
            if (rect.Width == 0 || rect.Height == 0)
                throw new ArgumentException();
            var path = new GraphicsPath();
            if (leftTop == 0 && rightTop == 0 && leftBottom == 0 && rightBottom == 0)
            {
                path.AddRectangle(rect);
            }
            else
            {
                if (leftTop > 0)
                    path.AddArc(rect.Left, rect.Top, leftTop * 2, leftTop * 2, 180, 90);
                PointF p1 = new PointF(rect.Left + leftTop * 2, rect.Top);
                PointF p2 = new PointF(rect.Right - rightTop * 2, rect.Top);
                // An edge is added only when the corner boxes leave room between them; for 100×40
                // with radius 20 the top edge runs from X 40 to 60. Consecutive segments of one
                // figure are joined by the path anyway.
                if (p1.X < p2.X)
                    path.AddLine(p1, p2);
                if (rightTop > 0)
                    path.AddArc(rect.Right - rightTop * 2, rect.Top, rightTop * 2, rightTop * 2, -90, 90);
                p1 = new PointF(rect.Right, rect.Top + rightTop * 2);
                p2 = new PointF(rect.Right, rect.Bottom - rightBottom * 2);
                if (p1.Y < p2.Y)
                    path.AddLine(p1, p2);
                if (rightBottom > 0)
                    path.AddArc(rect.Right - rightBottom * 2, rect.Bottom - rightBottom * 2, rightBottom * 2, rightBottom * 2, 0, 90);
                p1 = new PointF(rect.Right - rightBottom * 2, rect.Bottom);
                p2 = new PointF(rect.Left + leftBottom * 2, rect.Bottom);
                if (p1.X > p2.X)
                    path.AddLine(p1, p2);
                if (leftBottom > 0)
                    path.AddArc(rect.Left, rect.Bottom - leftBottom * 2, leftBottom * 2, leftBottom * 2, 90, 90);
                p1 = new PointF(rect.Left, rect.Bottom - leftBottom * 2);
                p2 = new PointF(rect.Left, rect.Top + leftTop);
                if (p1.Y > p2.Y)
                    path.AddLine(p1, p2);
                // Closes the outline back to the first arc.
                path.CloseFigure();
            }
            return path;
        }
    }
}
