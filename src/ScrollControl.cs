/*
 * A UserControl base whose scrollbars are custom drawn. Every window message goes first to a
 * ScrollableControlExtension, which may handle it alone, and then goes to it again after the
 * default handling. The border colour and scroll sizes set here are passed on to that same
 * extension.
 */
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Elvalia.Forms.Skin
{
    public class ScrollControl : UserControl
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        protected internal ScrollableControlExtension scrollableControlExtension;
        Color borderColor = Color.Gainsboro;
        public ScrollControl()
        {
            scrollableControlExtension = new ScrollableControlExtension(this);
            scrollableControlExtension.BorderColor = borderColor;
        }

        [DefaultValue(typeof(Color), "Gainsboro")]
        public Color BorderColor
        {
            get => borderColor;
            set
            {
                borderColor = value;
                scrollableControlExtension.BorderColor = value;
            }
        }
        /// <summary>
        /// The reserved strip is kept five pixels wider than the thumb. For example, width 6 gives
        /// an 11 px strip with a 6 px thumb, the same as the extension's starting sizes.
        /// </summary>
        public void SetScrollSize(int width)
        {
            scrollableControlExtension.SetScrollBorder(width + 5);
            scrollableControlExtension.SetScrollSize(width);
        }
        protected override void WndProc(ref Message m)
        {
            // base.WndProc runs only when the extension did not take the message. AfterWndProc
            // runs in both cases, with whatever the first call put in arguments.
            if (scrollableControlExtension.BeforeWndProc(ref m, out var arguments))
                base.WndProc(ref m);
            scrollableControlExtension.AfterWndProc(m, arguments);
        }
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            // Scrolling moves the drawn content, so the whole control is repainted.
            this.Invalidate();
        }
        protected override void OnScroll(ScrollEventArgs se)
        {
            base.OnScroll(se);
            this.Invalidate();
        }
        protected bool ShouldSerializeBorderColor() { return borderColor != Color.Gainsboro; }
        protected void ResetBorderColor() { BorderColor = Color.Gainsboro; }
    }
}
