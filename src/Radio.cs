/*
 * Owner-drawn toggle that paints a 14-pixel circle, blue when checked and white otherwise. A click
 * flips the state and paints the plain state at once. When checking, it then animates a white
 * centre dot growing from 1 to 6 pixels through queued UI-thread steps.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Elvalia.Forms.Skin
{
    public class Radio : UserControl
    {
        private int progress;
        private bool check;
        public Radio()
        {
            // Double buffering and user painting avoid flicker; ResizeRedraw repaints on resize.
            this.SetStyle(ControlStyles.Selectable, true);
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.SetStyle(ControlStyles.Opaque, false);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.DoubleBuffer, true);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            var rect = new RectangleF(0, 0, 14, 14);
            var backColor = Color.White;
            if (check) backColor = Color.FromArgb(66, 158, 251);
            using (var brush = new SolidBrush(backColor))
            {
                e.Graphics.FillEllipse(brush, rect);
                if (check && progress > 0)
                {
                    // Centres the dot: a progress of 4 gives X = (14 − 4) / 2 = 5.
                    rect = new RectangleF(rect.X + (rect.Width - progress) / 2, rect.Y + (rect.Height - progress) / 2, progress, progress);
                    e.Graphics.FillEllipse(Brushes.White, rect);
                }
            }
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            check = !check;
            progress = 0;
            Invalidate();
            // Flushes the pending repaint so the plain state shows before the steps run.
            Application.DoEvents();
            if (check)
            {
                // Queues six steps, each setting its own size and painting it at once.
                for (int i = 1; i < 7; i++)
                {
                    // Each lambda needs its own copy, because the for variable is shared across
                    // iterations.
                    int step = i;
                    Action act = new Action(() => {
                        progress = step;
                        Refresh();
                        Application.DoEvents();
                        System.Threading.Thread.Sleep(15);
                    });
                    // Runs later on the UI thread, in posting order, after this handler returns;
                    // each step sleeps 15 ms.
                    BeginInvoke(act);
                }
            }
        }
    }
}
