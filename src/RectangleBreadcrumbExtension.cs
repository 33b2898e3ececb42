/*
 * Builds closed outlines for breadcrumb segments. A start node is the rectangle plus an arrow tip
 * past its right edge, a middle node adds a matching notch cut into its left edge, and an end node
 * has the notch but a flat right edge. The default depth of tip and notch is half the shorter
 * side, and a zero width or height throws ArgumentException. Because tip and notch share one
 * depth, a node of equal height placed at the previous node's Right fills its arrow exactly.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Elvalia.Forms.Skin
{
    public static class RectangleBreadcrumbExtension
    {
        public static GraphicsPath GetBreadcrumbStartNodePath(this Rectangle rect) =>
            GetBreadcrumbStartNodePath(rect, Math.Min(rect.Height, rect.Width) / 2);
        public static GraphicsPath GetBreadcrumbStartNodePath(this Rectangle rect, int indent)
        {
            var path = new GraphicsPath();
            if (rect.Width == 0 || rect.Height == 0)
                throw new ArgumentException();
            // The outline is traced clockwise from the top-left corner.
            var p1 = rect.Location;
            var p2 = new Point(rect.Right, rect.Y);
            path.AddLine(p1, p2);
            p1 = p2;
            // The tip sits at mid-height.
            p2 = new Point(p2.X + indent, p2.Y + rect.Height / 2);
            // For 100×40 at the origin the tip lands at (120, 20), so the path's bounds are wider
            // than the rectangle.
            path.AddLine(p1, p2);
            p1 = p2;
            p2 = new Point(rect.Right, rect.Bottom);
            path.AddLine(p1, p2);
            p1 = p2;
            p2 = new Point(rect.X, rect.Bottom);
            path.AddLine(p1, p2);
            p1 = p2;
            p2 = new Point(rect.X, rect.Y);
            path.AddLine(p1, p2);
            // Closes the figure so it fills and outlines as one shape.
            path.CloseFigure();
            return path;
        }
        public static GraphicsPath GetBreadcrumbMiddleNodePath(this Rectangle rect) =>
            GetBreadcrumbMiddleNodePath(rect, Math.Min(rect.Height, rect.Width) / 2);
        public static GraphicsPath GetBreadcrumbMiddleNodePath(this Rectangle rect, int indent)
        {
            var path = new GraphicsPath();
            if (rect.Width == 0 || rect.Height == 0)
                throw new ArgumentException();
            var p1 = rect.Location;
            var p2 = new Point(rect.Right, rect.Y);
            path.AddLine(p1, p2);
            p1 = p2;
            p2 = new Point(p2.X + indent, p2.Y + rect.Height / 2);
            path.AddLine(p1, p2);
            p1 = p2;
            p2 = new Point(rect.Right, rect.Bottom);
            path.AddLine(p1, p2);
            p1 = p2;
            p2 = new Point(rect.X, rect.Bottom);
            path.AddLine(p1, p2);
            p1 = p2;
            // The notch point lies inside the rectangle, at (20, 20) in the same example.
            p2 = new Point(rect.X + indent, rect.Y + rect.Height / 2);
            path.AddLine(p1, p2);
            p1 = p2;
            p2 = new Point(rect.X, rect.Y);
            path.AddLine(p1, p2);
            path.CloseFigure();
            return path;
        }
        public static GraphicsPath GetBreadcrumbEndNodePath(this Rectangle rect) =>
            GetBreadcrumbEndNodePath(rect, Math.Min(rect.Height, rect.Width) / 2);
        public static GraphicsPath GetBreadcrumbEndNodePath(this Rectangle rect, int indent)
        {
            var path = new GraphicsPath();
            if (rect.Width == 0 || rect.Height == 0)
                throw new ArgumentException();
            var p1 = rect.Location;
            var p2 = new Point(rect.Right, rect.Y);
            path.AddLine(p1, p2);
            p1 = p2;
            // There is no tip, so the right edge is straight.
            p2 = new Point(rect.Right, rect.Bottom);
            path.AddLine(p1, p2);
            p1 = p2;
            p2 = new Point(rect.X, rect.Bottom);
            path.AddLine(p1, p2);
            p1 = p2;
            p2 = new Point(rect.X + indent, rect.Y + rect.Height / 2);
            path.AddLine(p1, p2);
            p1 = p2;
            p2 = new Point(rect.X, rect.Y);
            path.AddLine(p1, p2);
            path.CloseFigure();
            return path;
        }
    }
}
