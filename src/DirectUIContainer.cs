/*
 * Hosts child DirectUIControl elements inside its own bounds, painting them and forwarding clicks
 * to them. Resizing re-lays out children that dock or anchor. Painting draws each visible child in
 * collection order through a shifted, clipped Graphics and records where it went. Clicks are then
 * hit-tested against those recorded rectangles, so only children drawn in the last paint can
 * receive them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Elvalia.Forms.Skin
{
    public class DirectUIContainer : DirectUIControl
    {
        /// <summary>
        /// Child bounds in container coordinates from the last paint; cleared at the start of each
        /// paint.
        /// </summary>
        Dictionary<DirectUIControl, Rectangle> collectionRectangle = new Dictionary<DirectUIControl, Rectangle>();
        public DirectUIContainer()
        {
            Controls = new DirectUIControlCollection(this);
        }
        public DirectUIControlCollection Controls { get; }
        public override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            foreach (var control in Controls)
            {
                // Children with no dock and the default Top|Left anchor keep their position, so
                // they are skipped.
                if (control.Dock != DockStyle.None || control.Anchor != (AnchorStyles.Top | AnchorStyles.Left))
                    control.refreshLayout();
            }
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            collectionRectangle.Clear();
            base.OnPaint(e);
            #region Draw Childs
            int top = 0, left = 0;
            float cLeft = 0, cTop = 0;
            float savedTransformX = e.Graphics.Transform.OffsetX;
            float savedTransformY = e.Graphics.Transform.OffsetY;
            foreach (var item in Controls)
            {
                Rectangle rectChild = new Rectangle(item.Location, item.Size);
                // Skips children lying entirely outside (0, 0, Width, Height).
                if (rectChild.Bottom <= top || rectChild.Top >= top + Height || rectChild.Right <= left || rectChild.Left >= left + Width)
                    continue;
                // Translations accumulate, so each step moves only by the offset from the previous
                // drawn child.
                e.Graphics.TranslateTransform(item.Left - cLeft, item.Top - cTop);
                cLeft = item.Left;
                cTop = item.Top;
                collectionRectangle[item] = rectChild;
                // The clip is cut at the container's right and bottom edges: with container width
                // 100, a child at Left 80 and Width 40 gets a clip width of 20.
                rectChild = new Rectangle(0, 0, Math.Min(item.Width, Width - item.Left), Math.Min(item.Height, Height - item.Top));
                e.Graphics.SetClip(rectChild);
                PaintEventArgs arg = new PaintEventArgs(e.Graphics, rectChild);
                item.Draw(arg);
            }
            // Undoes the accumulated shift so the caller's Graphics is left as it was.
            e.Graphics.TranslateTransform(savedTransformX - e.Graphics.Transform.OffsetX, savedTransformY - e.Graphics.Transform.OffsetY);
            #endregion
        }

        public override void OnMouseClick(MouseEventArgs e)
        {
            // Takes the first recorded rectangle containing the point, searching the recorded
            // entries backwards.
            var ctl = collectionRectangle.Reverse().FirstOrDefault(x => x.Value.Contains(e.Location)).Key;
            if (ctl != null)
            {
                // Makes coordinates child-relative: a click at (30, 25) on a child at (20, 20)
                // becomes (10, 5).
                var me = new MouseEventArgs(e.Button, e.Clicks, e.X - ctl.Left, e.Y - ctl.Top, e.Delta);
                ctl.OnMouseClick(me);
                return;
            }
            base.OnMouseClick(e);
        }

        public void CalculatingLayoutInformation()
        {

        }
    }
}
