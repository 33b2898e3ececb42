/*
 * A panel that draws its own border, a title band and a row of clickable text actions in the
 * non-client area of its window. WndProc shrinks the client area to make room for the band, then
 * paints band, border and actions onto the window DC after the default paint, recording each
 * action's rectangle in window coordinates. Mouse handlers convert screen points with
 * PointToWindow and test them against those rectangles to set the pressed item, which
 * GetFocusColor reads on the next paint. Property setters call UpdateStyles after a change.
 */
using Elvalia.Forms.Win32API;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Elvalia.Forms.Skin
{
    /// <summary>
    ///卡片容器类
    /// </summary>
    public class CardPanel : Panel
    {
        private Color _borderColor = Configuration.DefaultTheme.SecondaryText;
        /// <summary>
        /// Font is held in this field rather than in the base control, and the Font override reads
        /// and writes only this field.
        /// </summary>
        private Font _font = new Font("微软雅黑", 9F, FontStyle.Regular);
        private string _text;
        private int _titleMargin = 5;
        private bool _hideTitle;
        public CardPanel()
        {
            // Buttons is built once here and belongs to this panel; the property has no setter.
            Buttons = new CardPanelCollection(this);
        }

        /// <summary>
        /// Rebuilt on every WM_PAINT, it maps each action to the rectangle it was last drawn in, in
        /// window coordinates, so hit tests use the layout of the last paint. Keys are item
        /// instances, so adding the same instance twice leaves one entry.
        /// </summary>
        private Dictionary<CardPanelItem, Rectangle> rectangleDic = new Dictionary<CardPanelItem, Rectangle>();
        /// <summary>
        /// (-1,-1) can never fall inside an action rectangle, whose top is TitleMargin and never
        /// negative, so no action shows the hover colour before the first mouse event.
        /// </summary>
        private Point point = new Point(-1, -1); // 鼠标当前位置
        /// <summary>
        /// Action under the last left press, or null when none; GetFocusColor compares it by
        /// reference.
        /// </summary>
        private CardPanelItem clickItem;

        #region 重写wndproc。完成标题栏的绘制
        protected override void WndProc(ref Message m)
        {
            // With the title hidden, every message takes the default path, so no band, border or
            // actions are drawn and the client area keeps its normal size.
            if (_hideTitle)
            {
                base.WndProc(ref m);
                return;
            }
            // Measured once per message; WM_NCCALCSIZE and WM_PAINT must use the same height so
            // the painted band matches the space reserved for it.
            var size = TextRenderer.MeasureText(Text, this.Font);
            switch (m.Msg)
            {
                case (int)WindowMessages.WM_NCCALCSIZE:
                    {
                        // The band is carved out only when the panel has no border style of its
                        // own; otherwise Windows computes the client area as usual.
                        if (BorderStyle == BorderStyle.None)
                        {

                            // LParam points to a structure whose first member is the proposed
                            // window rectangle, so reading a RECT from it yields that rectangle.
                            SkinScrollControl.RECT rect = (SkinScrollControl.RECT)Marshal.PtrToStructure(m.LParam, typeof(SkinScrollControl.RECT));
                            rect.Left += 1;
                            rect.Right -= 1;
                            rect.Bottom -= 1;
                            // Example: text height 17 and TitleMargin 5 move the client top down
                            // by 17 + 10 + 1 = 28 pixels, one past the separator drawn at y = 27
                            // in WM_PAINT.
                            rect.Top += size.Height + TitleMargin * 2 + 1;
                            // Writing the adjusted rectangle back into the buffer Windows passed
                            // is how the new client area is reported.
                            Marshal.StructureToPtr(rect, m.LParam, true);
                            m.Result = new IntPtr(1);
                        }
                        else base.WndProc(ref m);
                        return;
                    }
                case (int)WindowMessages.WM_NCLBUTTONDOWN:
                    {
                        // LParam holds screen coordinates, so the point is converted to window
                        // coordinates, those of the stored rectangles, and kept for the pressed
                        // colour.
                        point = PointToWindow(new Point((int)m.LParam));
                        // The rectangles come from the last paint; a hit records the pressed
                        // action, and the message is not passed on.
                        foreach (KeyValuePair<CardPanelItem, Rectangle> item in rectangleDic)
                        {
                            if (item.Value.Contains(point))
                            {
                                clickItem = item.Key;
                                this.UpdateStyles();
                                return;
                            }
                        }
                        // Non-client clicks outside an action, on a border or scroll bar, go on to
                        // the default handling.
                        break;
                    }
                case (int)WindowMessages.WM_PAINT:
                    {
                        // Default painting runs first, so the client area is drawn before the
                        // non-client decorations are laid over it through the window DC.
                        base.WndProc(ref m);
                        // The window DC covers the whole window, including the non-client band,
                        // unlike the client-area Graphics of OnPaint.
                        var hDC = User32.GetWindowDC(m.HWnd);
                        if (hDC.ToInt32() == 0) return;
                        var g = Graphics.FromHdc(hDC);
                        g.SmoothingMode = SmoothingMode.AntiAlias;
                        using (SolidBrush backBrush = new SolidBrush(this.BackColor))
                        {
                            // Only the title band is filled, so the client area just painted stays.
                            g.FillRectangle(backBrush, new Rectangle(0, 0, this.Width, TitleMargin * 2 + size.Height));
                        }
                        // The title starts 10 pixels from the left edge and TitleMargin from the
                        // top.
                        Rectangle rect = new Rectangle(10, TitleMargin, size.Width, size.Height);
                        TextRenderer.DrawText(g, Text, Font, rect, this.ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
                        using (Pen pen = new Pen(this.BorderColor))
                        {
                            // 边框
                            g.DrawRectangle(pen, 0, 0, this.Width - 1, this.Height - 1);
                            // 横线
                            int lineY = TitleMargin * 2 + size.Height;
                            g.DrawLine(pen, 0, lineY, this.Width, lineY);
                        }
                        // 添加容器里面的按钮绘制。
                        rectangleDic.Clear();
                        // Actions are laid out right to left. Example: with Width 200 and
                        // TitleMargin 5, a first action 40 wide goes from x 155 to 195 and the
                        // next one ends at 150, so the first item in Buttons is the rightmost.
                        int offX = this.Width - TitleMargin;
                        foreach (CardPanelItem item in Buttons)
                        {
                            var size2 = TextRenderer.MeasureText(item.Text, this.Font);
                            Rectangle recColorItem = new Rectangle(offX - size2.Width, TitleMargin, size2.Width, size2.Height);
                            var aColor = GetFocusColor(recColorItem, item);
                            TextRenderer.DrawText(g, item.Text, Font, recColorItem, aColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
                            offX -= size2.Width + TitleMargin;
                            rectangleDic[item] = recColorItem;
                        }
                        m.Result = IntPtr.Zero;
                        // GetWindowDC needs a matching ReleaseDC, which runs after the Graphics
                        // built on that DC is disposed.
                        g.Dispose();
                        User32.ReleaseDC(m.HWnd.ToInt32(), hDC.ToInt32());
                        return;
                    }
                case (int)WindowMessages.WM_NCMOUSEMOVE:
                    // Non-client mouse moves are consumed without default processing, so the hover
                    // point changes only through OnMouseMove.
                    return;
            }
            base.WndProc(ref m);
        }
        #endregion
        #region 鼠标事件捕获
        protected override void OnMouseMove(MouseEventArgs e)
        {
            // Kept in window coordinates, the space of the stored action rectangles, for hover
            // colouring.
            point = PointToWindow(PointToScreen(e.Location));
            base.OnMouseMove(e);
        }
        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // Same hit test as WM_NCLBUTTONDOWN, for presses that arrive as client mouse
                // messages; a hit skips base.OnMouseDown, so no MouseDown event is raised for it.
                Point windowPoint = PointToWindow(PointToScreen(e.Location));
                foreach (KeyValuePair<CardPanelItem, Rectangle> item in rectangleDic)
                {
                    if (item.Value.Contains(windowPoint))
                    {
                        clickItem = item.Key;
                        this.UpdateStyles();
                        return;
                    }
                }
            }
            base.OnMouseDown(e);
        }
        protected override void OnMouseUp(MouseEventArgs e)
        {
            // The pressed action is cleared on any button release, before the hit test, so later
            // paints show it as hovered rather than pressed.
            clickItem = null;
            if (e.Button == MouseButtons.Left)
            {
                Point windowPoint = PointToWindow(PointToScreen(e.Location));
                foreach (KeyValuePair<CardPanelItem, Rectangle> item in rectangleDic)
                {
                    // A release over an action ends here without calling base.OnMouseUp, so no
                    // MouseUp event is raised for it.
                    if (item.Value.Contains(windowPoint))
                    {
                        this.UpdateStyles();
                        return;
                    }
                }
            }
            base.OnMouseUp(e);
        }
        /// <summary>
        /// Converts a screen point to window coordinates, whose origin is the top-left corner of
        /// the whole panel, title band included: the space the actions are drawn and stored in.
        /// </summary>
        private Point PointToWindow(Point screen)
        {
            // Location is relative to the parent's client area, so the parent converts it to
            // screen coordinates; this needs Parent to be set.
            Point origin = Parent.PointToScreen(Location);
            return new Point(screen.X - origin.X, screen.Y - origin.Y);
        }
        private Color GetFocusColor(Rectangle rec, CardPanelItem item)
        {
            Color textColor = Configuration.DefaultTheme.Primary;
            // A disabled panel draws every action in its ForeColor blended with white at about
            // half opacity, ignoring hover and press.
            if (!this.Enabled) textColor = ColorExtension.Blend(this.ForeColor, Color.FromArgb(Convert.ToInt32(255 * 0.5), Color.White));
            else
            {
                // Pressed is darkened with black and hover is lightened with white, both keyed to
                // the last mouse position, in window coordinates.
                if (rec.Contains(point) && clickItem == item)
                    textColor = ColorExtension.Blend(textColor, Color.FromArgb(Convert.ToInt32(255 * 0.1), Color.Black));
                else if (rec.Contains(point))
                    textColor = ColorExtension.Blend(textColor, Color.FromArgb(Convert.ToInt32(255 * 0.2), Color.White));
            }
            return textColor;
        }
        #endregion

        #region 属性
        protected bool ShouldSerializeBackColor()
        {
            // Designer convention: BackColor is written to designer code only when it differs from
            // the control default.
            return BackColor != DefaultBackColor;
        }
        protected void ResetBackColor()
        {
            base.ResetBackColor();
        }

        /// <summary>
        /// 标题栏距容器的上下距离
        /// </summary>
        [Category("样式"), Description("获取或设置SkinCard的标题外边距")]
        [DefaultValue(5)]
        public int TitleMargin
        {
            get => _titleMargin;
            set
            {
                // Negative margins are clamped, so -3 becomes 0; an unchanged value skips
                // UpdateStyles.
                value = Math.Max(value, 0);
                if (_titleMargin != value)
                {
                    _titleMargin = value;
                    this.UpdateStyles();
                }
            }
        }

        /// <summary>
        /// 标题栏文本
        /// </summary>
        [Category("样式"), Description("与控件关联的文本")]
        [DefaultValue(null), Browsable(true), EditorBrowsable(EditorBrowsableState.Always)]
        public override string Text
        {
            get => _text;
            set
            {
                // Stored in this panel's own field, which the painting code reads; the setter
                // calls UpdateStyles even when the value is unchanged.
                _text = value;
                this.UpdateStyles();
            }
        }

        /// <summary>
        ///隐藏标题栏
        /// </summary>
        [Category("样式"), Description("获取或设置 隐藏标题")]
        [DefaultValue(false)]
        public bool HideTitle
        {
            get => _hideTitle;
            set
            {
                // Toggling this changes which WndProc path runs, and with it whether WM_NCCALCSIZE
                // reserves the band.
                _hideTitle = value;
                this.UpdateStyles();
            }
        }

        /// <summary>
        ///边框颜色
        /// </summary>
        [Category("样式"), Description("获取或设置SkinCard的边框颜色")]
        [DefaultValue(typeof(Color), "48, 49, 51")]
        public Color BorderColor
        {
            get => _borderColor;
            set
            {
                _borderColor = value;
                this.UpdateStyles();
            }
        }

        /// <summary>
        ///Font
        /// </summary>
        public override Font Font
        {
            get => _font;
            set
            {
                // Also used to measure the title and every action, so a change alters the band
                // height and the action widths.
                _font = value;
                this.UpdateStyles();
            }
        }
        #endregion

        #region Buttons集合
        /// <summary>
        /// 按钮集合，用于显示标题栏后面的操作按钮
        /// </summary>
        [Category("数据"), Description("SkinCard 中的操作按钮"), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public CardPanelCollection Buttons { get; }
        #endregion
    }
}
