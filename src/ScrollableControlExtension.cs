/*
 * Replaces a ScrollableControl's native vertical scrollbar with a painted rounded thumb.
 * BeforeWndProc runs ahead of the control's own handling: it shrinks the client area to make room,
 * answers hit tests over the strip, and turns clicks and drags into scroll positions written
 * through the Win32 scroll API. AfterWndProc repaints the thumb after paint, scroll, wheel and
 * leave messages. Each paint recomputes the thumb and strip rectangles that the next hit test and
 * click read, so input handling works from the last drawn layout. The host must call both methods
 * from its WndProc, in that order.
 */
using Elvalia.Forms.Win32API;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Elvalia.Forms.Skin
{
    public class ScrollableControlExtension
    {
        public ScrollableControlExtension(ScrollableControl control)
        {
            Control = control;
            SetScrollSize(6);
        }


        internal ScrollableControl Control { get; }
        /// <summary>
        /// 滚动条所在控件的区域
        /// </summary>
        protected internal Rectangle ClipRectangle
        {
            get
            {
                if (Control is Form form)
                {
                    return form.ClientRectangle;
                }
                else
                {
                    return new Rectangle(0, 0, Control.Width, Control.Height);
                }
            }
        }

        public BorderStyle BorderStyle { get; set; } = BorderStyle.None;
        public Color BorderColor { get; set; } = Color.FromArgb(220, 220, 220);
        /// <summary>
        /// 滚动条默认颜色
        /// </summary>
        public Brush DefaultBrush { get; set; } = new SolidBrush(Color.FromArgb(205, 205, 205));
        /// <summary>
        /// 滚动条高亮时颜色
        /// </summary>
        public Brush HoverBrush { get; set; } = new SolidBrush(Color.FromArgb(166, 166, 166));
        private readonly bool VirtualScroll = false;//是否使用虚拟滚动条
        /// <summary>
        /// Thumb rectangle in control coordinates, rebuilt on every paint of the scrollbar; the
        /// Rectangle-suffixed fields below hold the whole strip.
        /// </summary>
        Rectangle vertical_scroll_rect = new Rectangle();
        Rectangle horizontal_scroll_rect = new Rectangle();
        /// <summary>
        /// True when the pointer was over the thumb at the last paint. Hit tests and nonclient
        /// moves compare it with the current pointer position to decide when the hover colour has
        /// to change.
        /// </summary>
        private bool vertical_scroll_focus = false;
        private bool horizontal_scroll_focus = false;

        //当前处于鼠标按下状态
        private protected bool drag_vertical_scroll = false;
        private protected bool drag_horizontal_scroll = false;
        Rectangle vertical_scroll_Rectangle = new Rectangle();
        Rectangle horizontal_scroll_Rectangle = new Rectangle();
        /// <summary>
        /// Scroll value and pointer position taken at the button press. Each move scrolls by the
        /// pointer's distance from this start rather than from the previous move, so rounding does
        /// not build up.
        /// </summary>
        int drag_scroll_value; //拖动时滚动条位置
        Point drag_scroll_location;//拖动时鼠标位置
        /// <summary>
        /// Width of the strip reserved at the right edge and width of the thumb. The constructor
        /// sets the thumb to 6; the strip stays 11 until SetScrollBorder is called.
        /// </summary>
        protected Size scrollBorderSize = new Size(11, 11);
        protected Size scrollSize = new Size(6, 6);
        public void SetScrollBorder(int width)
        {
            scrollBorderSize = new Size(width, width);
        }
        public void SetScrollSize(int width)
        {
            scrollSize = new Size(width, width);
        }


        #region  Events
        /// <summary>
        /// 在控件处理消息之前调用
        /// </summary>
        /// <param name="m"></param>
        /// <param name="arguments"></param>
        /// <returns>true 则执行base.wndProc,进行下一步相应消息</returns>
        public bool BeforeWndProc(ref Message m, out object arguments)
        {
            arguments = null;
            bool isBase = true;
            // The pointer is read from the cursor position rather than from the message
            // parameters, so every case below works in client coordinates.
            var mousePoint = Control.PointToClient(System.Windows.Forms.Control.MousePosition);//鼠标位置
            switch (m.Msg)
            {
                #region 获取光标位置
                case (int)WindowMessages.WM_NCHITTEST:
                    // When the thumb is drawn hovered but the pointer has left it, the thumb is
                    // redrawn in its default colour and the default hit test is skipped.
                    if (vertical_scroll_focus && !vertical_scroll_rect.Contains(mousePoint))
                    {
                        InvalidateScroll(m);
                        isBase = false;
                    }
                    else if (horizontal_scroll_focus && !horizontal_scroll_rect.Contains(mousePoint))
                    {
                        InvalidateScroll(m);
                        isBase = false;
                    }
                    else if (vertical_scroll_Rectangle.Contains(mousePoint))
                    {
                        // Over the strip the hit test answers 19 instead of the default result, so
                        // presses there come back as the nonclient button messages handled below.
                        m.Result = new IntPtr(19);
                        isBase = false;
                    }
                    else if (horizontal_scroll_Rectangle.Contains(mousePoint))
                    {
                        m.Result = new IntPtr(19);
                        isBase = false;
                    }
                    break;
                #endregion


                case (int)WindowMessages.WM_NCCALCSIZE://取消默认滚动条
                    if (Control is Form)
                    {
                        break;
                    }
                    // The proposed client rectangle loses the strip width at the right when
                    // vertical scrolling is visible, and at the bottom when horizontal scrolling
                    // is, leaving room for the painted bar. Forms keep the default calculation.
                    SkinScrollControl.RECT rect = (SkinScrollControl.RECT)Marshal.PtrToStructure(m.LParam, typeof(SkinScrollControl.RECT));
                    int intToLeft = 0;
                    int intToTop = 0;
                    int intToRight = 0;
                    int intToBottom = 0;
                    if (Control.VerticalScroll.Visible) intToRight += scrollBorderSize.Width;
                    if (Control.HorizontalScroll.Visible) intToBottom += scrollBorderSize.Height;
                    rect.Left += intToLeft;
                    rect.Top += intToTop;
                    rect.Right -= intToRight;
                    rect.Bottom -= intToBottom;
                    Marshal.StructureToPtr(rect, m.LParam, true);
                    m.Result = new IntPtr(1);
                    isBase = false;
                    break;
                #region 拖动滚动条
                case (int)WindowMessages.WM_MOUSEMOVE:
                    if (drag_vertical_scroll)//垂直拖动
                    {
                        // valueStep is screen pixels per scroll unit. Height 202 and Maximum 399
                        // give 200 / 400 = 0.5, so dragging 20 px down from the start adds 40 to
                        // the starting value, which the setter then clamps.
                        var valueStep = (decimal)(Control.Height - 2) / (Control.VerticalScroll.Maximum + 1);//滚动条状态改变时屏幕纵向移动距离
                        var value = drag_scroll_value + (int)((mousePoint.Y - drag_scroll_location.Y) / valueStep);
                        set_vertical_scroll_value(value);
                        isBase = false;
                    }
                    break;
                #endregion

                #region 获取值
                case (int)WindowMessages.WM_MOUSEWHEEL:
                    // The value from before the wheel scroll is kept for AfterWndProc, which casts
                    // it back to int. This is the only message that sets arguments.
                    arguments = Control.VerticalScroll.Value;
                    break;
                #endregion

                #region 调整光标
                //移入滚动条
                case (int)WindowMessages.WM_NCMOUSEMOVE:
                    // The thumb is redrawn only when the pointer crosses its edge in either
                    // direction; otherwise the message is swallowed.
                    if (vertical_scroll_focus && !vertical_scroll_rect.Contains(mousePoint))
                        InvalidateScroll(m);
                    else if (!vertical_scroll_focus && vertical_scroll_rect.Contains(mousePoint))
                        InvalidateScroll(m);
                    else isBase = false;
                    break;
                #endregion

                #region 按下滚动条
                case (int)WindowMessages.WM_NCLBUTTONDOWN:
                    if (vertical_scroll_rect.Contains(mousePoint))//拖动Scroll
                    {
                        // Capturing the mouse keeps move messages coming to this window while the
                        // thumb is dragged outside it.
                        User32.SetCapture(m.HWnd);//防止丢失消息
                        drag_vertical_scroll = true;
                        drag_scroll_value = Control.VerticalScroll.Value;//记录当前开始拖动时滚动条位置
                        drag_scroll_location = mousePoint;//记录当前开始拖动时鼠标位置
                    }
                    else if (vertical_scroll_Rectangle.Contains(mousePoint))
                    {
                        //点击滚动条其他区域 按页滚动
                        if (mousePoint.Y > vertical_scroll_rect.Bottom)//点击Scroll下方
                            set_vertical_scroll_value(Control.VerticalScroll.Value + Control.Height);
                        else if (mousePoint.Y < vertical_scroll_rect.Top)//点击Scroll上方
                            set_vertical_scroll_value(Control.VerticalScroll.Value - Control.Height);
                    }
                    else
                        isBase = false;
                    break;
                #endregion

                #region  释放滚动条
                case (int)WindowMessages.WM_NCLBUTTONUP:
                    // Releasing the button ends the drag and releases the capture taken on the
                    // press.
                    drag_vertical_scroll = false;
                    User32.ReleaseCapture();//释放鼠标防丢失
                    break;
                #endregion

                #region  失去鼠标捕获
                case (int)WindowMessages.WM_CAPTURECHANGED:
                    // Losing capture also ends the drag, and the thumb is redrawn so it loses the
                    // hover colour unless the pointer is still over it.
                    drag_vertical_scroll = false;
                    InvalidateScroll(m);
                    break;
                #endregion
            }
            return isBase;
        }
        /// <summary>
        /// 在控件处理消息之后调用
        /// </summary>
        /// <param name="m"></param>
        /// <param name="arguments">BeforeWndProc 输出的参数</param>
        public void AfterWndProc(Message m, object arguments)
        {
            // Each case repaints the thumb after the default handling, since painting, scrolling,
            // the wheel and leave events can overdraw the strip or change the hover state.
            switch (m.Msg)
            {
                case (int)WindowMessages.WM_NCMOUSELEAVE:
                    InvalidateScroll(m);
                    break;
                case (int)WindowMessages.WM_VSCROLL://滚动条改变状态
                    InvalidateScroll(m);
                    break;
                case (int)WindowMessages.WM_MOUSEWHEEL://滚动
                    var value = (int)arguments;
                    InvalidateScroll(m);
                    break;
                case (int)WindowMessages.WM_PAINT://绘制完成
                    {
                        InvalidateScroll(m);
                        break;
                    }
                case (int)WindowMessages.WM_NCPAINT:
                    InvalidateScroll(m);
                    break;
                case (int)WindowMessages.WM_MOUSELEAVE:
                    InvalidateScroll(m);
                    break;

            }
        }
        #endregion

        //设置滚动条位置
        protected internal void set_vertical_scroll_value(int value)
        {
            // The value is clamped to 0 .. max(0, Maximum + 3 - Height); Maximum 399 and Height
            // 202 allow at most 200. Nothing is sent when the value is unchanged.
            value = Math.Max(0, value);
            value = Math.Min(value, Math.Max(0, Control.VerticalScroll.Maximum + 3 - Control.Height));

            if (Control.VerticalScroll.Value != value)
            {
                var si = GetScrollInfo();
                SetControlScrollLocation(si, value);
            }
        }

        /// <summary>
        /// Reads every field of the vertical scroll info, so writing it back changes only the
        /// position.
        /// </summary>
        private Scrollinfo GetScrollInfo()
        {
            Scrollinfo si = new Scrollinfo();
            si.cbSize = (uint)Marshal.SizeOf(si);
            si.fMask = 31; //SIF_ALL
            User32.GetScrollInfo(Control.Handle, 1, ref si); //SB_VERT
            return si;
        }

        private void SetControlScrollLocation(Scrollinfo scrollInfo, int pos)
        {
            scrollInfo.nPos = pos;
            User32.SetScrollInfo(Control.Handle, 1, ref scrollInfo, true); //SB_VERT
            // The notification packs the scroll code in the low word and the new position in the
            // high word, so the control scrolls its content as if the thumb had been tracked. For
            // example, position 40 gives 0x00280005.
            int wParam = 0x05 | (scrollInfo.nPos << 16);
            IntPtr wp = new IntPtr(wParam);
            //5 = SB_THUMBTRACK
            User32.SendMessage(Control.Handle, (uint)WindowMessages.WM_VSCROLL, wp, 0);
        }
        private void InvalidateScroll(Message m)
        {
            InvalidateScroll(m.HWnd);
        }
        private void InvalidateScroll(IntPtr hwnd)
        {
            // A zero-sized control has nothing to draw, and the strip bitmap built later needs a
            // non-zero height.
            if (Control.Width == 0 || Control.Height == 0) return;

            if (!VirtualScroll)
            {
                // The window DC is used rather than a client DC because the strip lies in the
                // nonclient area carved out by WM_NCCALCSIZE. The DC is released once drawing is
                // done.
                var hdc = User32.GetWindowDC(hwnd);
                using (Graphics graphics = Graphics.FromHdc(hdc))
                {
                    InvalidateScroll(graphics);
                    User32.ReleaseDC(hwnd.ToInt32(), hdc.ToInt32());
                }

            }
            else
            {
                // Otherwise only the right strip is invalidated and left to the control's own
                // painting.
                Control.Invalidate(new Rectangle(Control.Width - scrollBorderSize.Width, 0, scrollBorderSize.Width, Control.Height));

            }
        }

        private void InvalidateScroll(Graphics graphics)
        {
            bool bAutoScroll = Control.VerticalScroll.Visible;
            // With vertical scrolling hidden nothing is drawn, and the hit rectangles keep their
            // previous values.
            if (!bAutoScroll) return;
            //计算滚动条尺寸
            var valueStep = (decimal)(Control.Height - 2) / (Control.VerticalScroll.Maximum + 1);//滚动条状态改变时屏幕纵向移动距离
            // Thumb length is visible height times pixels per unit, minus one, and never less than
            // the thumb width. With the numbers above, ceil(200 * 0.5) - 1 = 99 px. Its top is
            // Value * 0.5 + 1, so value 100 puts it at y 51.
            var scrollTrackHeight = Convert.ToInt32(Math.Ceiling((decimal)(Control.Height - 2) * valueStep)) - 1;//滚动条在此值范围内拖动显示屏会变化
            scrollTrackHeight = Math.Max(scrollSize.Width, scrollTrackHeight);
            //控件纵向滚动条可能会超出控件显示范围
            using (var img = new Bitmap(scrollBorderSize.Width, Control.Height))
            using (var imgGraphics = Graphics.FromImage(img))
            {
                //计算滚动条位置
                int scrollTrackLocationY = (int)((decimal)Control.VerticalScroll.Value * valueStep) + 1;
                // x centres the thumb in the strip: (11 - 6) / 2 = 2.
                int x = (img.Width - scrollSize.Width) / 2;
                Rectangle scrollRectangle = new Rectangle(x, scrollTrackLocationY, scrollSize.Width, scrollTrackHeight);
                //绘制
                using (GraphicsPath scroll_path = scrollRectangle.GetRoundPath())
                {
                    // Both hit rectangles are stored at the control's right edge, where the image
                    // is drawn, for BeforeWndProc to test against.
                    vertical_scroll_Rectangle = new Rectangle(Control.Width - img.Width, 0, img.Width, Control.Height);
                    vertical_scroll_rect = new Rectangle(Control.Width - img.Width + x, scrollTrackLocationY, scrollSize.Width, scrollTrackHeight);
                    //确定颜色
                    var brush = DefaultBrush;
                    Point mousePoint = Control.PointToClient(System.Windows.Forms.Control.MousePosition);
                    // The hover colour is used while the pointer is over the thumb, or while a
                    // drag is in progress even if the pointer has moved off the thumb.
                    if (vertical_scroll_rect.Contains(mousePoint) || drag_vertical_scroll)
                        brush = HoverBrush;
                    vertical_scroll_focus = vertical_scroll_rect.Contains(mousePoint);
                    if (!VirtualScroll)
                    {
                        // The background is painted first so the previous thumb position is
                        // covered before the new thumb is drawn.
                        OnPaintScrollBackgroundImage(new PaintEventArgs(imgGraphics, new Rectangle(0, 0, img.Width, img.Height)));
                    }

                    imgGraphics.SmoothingMode = SmoothingMode.HighQuality;
                    imgGraphics.FillPath(brush, scroll_path);
                    using (var pen = new Pen(brush))
                    {
                        imgGraphics.DrawPath(pen, scroll_path);
                        Rectangle cliprect = ClipRectangle;
                        // The strip is composed off screen and copied to the window in a single
                        // DrawImage at the right edge.
                        graphics.DrawImage(img, Control.Width - img.Width, cliprect.Top);
                    }
                }
            }
        }
        /// <summary>
        /// 绘制滚动条背景
        /// </summary>
        public event EventHandler<PaintEventArgs> PaintScrollBackgroundImage;
        protected void OnPaintScrollBackgroundImage(PaintEventArgs e)
        {
            // A subscriber takes over background painting completely. Otherwise the strip is
            // filled with the control's BackColor, with Transparent replaced by the system control
            // colour so the fill still covers the old thumb.
            if (PaintScrollBackgroundImage != null)
            {
                PaintScrollBackgroundImage(this, e);
            }
            else
            {
                //擦除背景
                var color = Control.BackColor;
                if (color == Color.Transparent) color = SystemColors.Control;
                using (var brush = new SolidBrush(color))
                {
                    e.Graphics.FillRectangle(brush, e.ClipRectangle);
                }
            }
        }


    }
}
