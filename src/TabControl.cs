/*
 * Implements a tab control that paints its own tab headers in a strip reserved through base
 * Padding, while the pages are ordinary child controls. refreshLayout turns Alignment, ItemSize
 * and ShowTabs into a base Padding that keeps the header strip free. OnPaint walks TabPages,
 * measures each header, records its rectangle in tabBounds, and draws it through the DrawItem
 * event or through drawTabPage. The mouse handlers hit-test against tabBounds, so they reflect the
 * most recent paint. Changing SelectedTab raises a cancelable Changing event, shows the new page,
 * hides the old one and then raises Changed; design-mode clicks use a separate selection instead.
 */
using Elvalia.Forms.Skin.Controls;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Elvalia.Forms.Skin
{
    /// <summary>
    /// 表示一种选项卡式界面，其中每个选项卡控制一个简单的选项卡式控件。
    /// </summary>
    [ToolboxItem(true)]
    [Designer("Elvalia.Forms.Skin.Design.TabControlDesigner")]
    public class TabControl : UserControl, ISupportInitialize
    {
        #region 自定义事件
        /// <summary>
        /// 在 SelectedTab 属性值更改前发生。
        /// </summary>
        [Category("行为")]
        [Description("SelectedTab 属性值更改前发生。")]
        public event EventHandler<TabPageChangingEventArgs> SelectedTabChanging;
        /// <summary>
        /// 在 SelectedTab 属性值更改时发生。
        /// </summary>
        [Category("行为")]
        [Description("SelectedTab 属性值更改时发生。")]
        public event EventHandler<TabPageChangedEventArgs> SelectedTabChanged;
        /// <summary>
        /// 当控件的 OwnerDraw 属性设置为 true 时在该控件中选项卡的外观需要重绘时发生。
        /// </summary>
        public event DrawItemEventHandler DrawItem;
        #endregion
        #region 控件变量
        /// <summary>
        /// The page under the mouse pointer. OnMouseMove sets it and OnMouseLeave clears it;
        /// OnPaint gives that page the HotLight state and its focus image.
        /// </summary>
        private TabPage mouse_tabPage;
        /// <summary>
        /// The page picked by clicking in design mode. When it is non-null, OnPaint draws it as
        /// selected in place of SelectedTab, so the designer can switch pages without raising
        /// selection events.
        /// </summary>
        private TabPage designMode_SelectedTab;
        private ImageList m_ImageList;
        private TabPage m_SelectedTab;
        /// <summary>
        /// An explicitly set header size. default(Size) means unset, and in that case the ItemSize
        /// getter returns a default that depends on the alignment.
        /// </summary>
        private Size itemSize;
        /// <summary>
        /// Header rectangles, rebuilt on every OnPaint. A page that has not been painted yet, or
        /// was skipped, has no entry, so GetTabPageBounds returns an empty rectangle for it and
        /// hit-tests miss it.
        /// </summary>
        private Dictionary<TabPage, Rectangle> tabBounds = new Dictionary<TabPage, Rectangle>();
        /// <summary>
        /// Backs the Padding property that hides the base one; base.Padding itself is kept for
        /// reserving the header strip.
        /// </summary>
        private Point m_padding = new Point(6, 3);
        private bool m_showTabs = true;
        private Color m_BackColor = Color.White;
        private TabAlignment alignment = TabAlignment.Top;
        /// <summary>
        /// Gap in pixels between consecutive headers, added after each header in OnPaint.
        /// </summary>
        private int interval = 0;
        /// <summary>
        /// Distance in pixels from the strip's start to the first header.
        /// </summary>
        private int offset = 0;

        #endregion

        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public TabControl()
        {
            // ResizeRedraw makes the whole control repaint on resize, because the separator line
            // and header positions depend on Width and Height; the double-buffering styles reduce
            // flicker.
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.Opaque, false);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.Font = new Font("微软雅黑", 9);
            // The ShowTabs setter runs refreshLayout. With the default Top alignment and an unset
            // ItemSize, this reserves 30 pixels at the top through base.Padding.
            this.ShowTabs = true;
            base.BackColor = m_BackColor;
            TabPages = new TabPageCollection(this);
            // Removing a TabPage straight from Controls also removes it from TabPages, which keeps
            // the two collections in step.
            ControlRemoved += TabControl_ControlRemoved;
        }
        #endregion

        #region 重写事件
        /// <summary>
        /// 重写OnPaint
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {
            // Carries the state of one header at a time into drawTabPage, which receives it by
            // ref.
            struct_draw draw = new struct_draw();
            draw.owner = this;

            base.OnPaint(e);
            // Cleared before the headers are laid out, so a page that was removed or hidden since
            // the last paint loses its old hit area.
            tabBounds.Clear();
            // x and y are where the next header goes. Each header advances one of them by its size
            // plus Interval.
            int x = 0, y = 0;
            Rectangle rect = new Rectangle();
            TabPage selectedTab = SelectedTab;
            // In design mode the page last clicked in the designer is drawn as selected instead of
            // the runtime selection.
            if (designMode_SelectedTab != null)
                selectedTab = designMode_SelectedTab;
            // The separator line takes the selected page's BorderColor; the fixed color is used
            // only when no page is selected.
            Pen pen = new Pen(Color.FromArgb(238, 238, 238));
            if (selectedTab != null)
                pen.Color = selectedTab.BorderColor;
            ImageList img_list = this.ImageList;
            // Draws the separator along the inner edge of the header strip and sets the start
            // point of the first header, shifted by Offset. For Bottom with Height 200 and the
            // default header height 30, headers start at y = 200 - 30 + 1 = 171. For Top with
            // Offset 10, the first header starts at x = 10.
            switch (alignment)
            {
                case TabAlignment.Bottom:
                    y = Height - base.Padding.Bottom + 1;
                    e.Graphics.DrawLine(pen, base.Padding.Left, Height - base.Padding.Bottom, Width - x, Height - base.Padding.Bottom);
                    x += Offset;
                    rect = new Rectangle(0, y, x, this.ItemSize.Height);
                    break;
                case TabAlignment.Left:
                    e.Graphics.DrawLine(pen, base.Padding.Left - 1, base.Padding.Top - 1, base.Padding.Left - 1, Height - base.Padding.Bottom);
                    y += Offset;
                    rect = new Rectangle(0, 0, ItemSize.Width, y);
                    break;
                case TabAlignment.Right:
                    x = Width - base.Padding.Right + 1;
                    e.Graphics.DrawLine(pen, Width - base.Padding.Right, base.Padding.Top - 1, Width - base.Padding.Right, Height - base.Padding.Bottom);
                    y += Offset;
                    rect = new Rectangle(x, 0, ItemSize.Width, y);
                    break;
                case TabAlignment.Top:
                    e.Graphics.DrawLine(pen, base.Padding.Left, base.Padding.Top - 1, Width - base.Padding.Right, base.Padding.Top - 1);
                    x += Offset;
                    rect = new Rectangle(0, 0, x, ItemSize.Height);
                    break;
            }
            int index = 0;
            foreach (TabPage page in this.TabPages)
            {
                // Hidden pages get no bounds and are not drawn, but they still advance index, so
                // the index passed to DrawItem stays the page's position in the collection. In
                // design mode hidden pages are drawn so they can be selected.
                draw.page = page;
                // Hidden pages get no bounds and are not drawn, but they still advance index, so
                // the index passed to DrawItem stays the page's position in the collection. In
                // design mode hidden pages are drawn so they can be selected.
                if (!page.TabVisible && !this.DesignMode)
                {
                    index++;
                    continue;
                }
                draw.image = page.Image;
                // Image choice: page.Image comes first. Without it, the ImageList is used by
                // ImageIndex and then by ImageKey, and a non-negative index takes precedence over
                // a key.
                if (draw.image == null && img_list != null)
                {
                    if (page.ImageIndex >= 0)
                        draw.image = img_list.Images[page.ImageIndex];
                    else if (!string.IsNullOrEmpty(page.ImageKey))
                        draw.image = img_list.Images[page.ImageKey];

                    // The selected page (SelectedTab) or the hovered page replaces its image with
                    // the focus image, but only when a focus index or key is set.
                    if (Equals(SelectedTab, page) || Equals(mouse_tabPage, page))
                    {
                        if (page.FocusImageIndex >= 0)
                            draw.image = img_list.Images[page.FocusImageIndex];
                        else if (!string.IsNullOrEmpty(page.FocusImageKey))
                            draw.image = img_list.Images[page.FocusImageKey];
                    }
                }
                // Header size comes from the measured text. A horizontal header is Max(textWidth +
                // imageWidth + 6, ItemSize.Width) wide; with 40-pixel text and a 16-pixel image
                // that gives Max(62, 60) = 62. A vertical header uses the text width as its
                // height, because the text runs vertically there.
                Size s = e.Graphics.MeasureString(page.Text, Font).ToSize();
                if (this.Alignment == TabAlignment.Left || alignment == TabAlignment.Right)
                {
                    if (draw.image != null)
                        rect = new Rectangle(x, y, ItemSize.Width, Math.Max(s.Width + draw.image.Height + 6, ItemSize.Height));
                    else
                        rect = new Rectangle(x, y, ItemSize.Width, Math.Max(s.Width, ItemSize.Height));
                }
                else if (this.Alignment == TabAlignment.Bottom || alignment == TabAlignment.Top)
                {
                    if (draw.image != null)
                        rect = new Rectangle(x, y, Math.Max(s.Width + draw.image.Width + 6, ItemSize.Width), ItemSize.Height);
                    else
                        rect = new Rectangle(x, y, Math.Max(s.Width, ItemSize.Width), ItemSize.Height);
                }
                else continue;

                // Recorded so that OnMouseMove, OnMouseClick and GetTabPageBounds can hit-test the
                // header until the next paint.
                tabBounds[page] = rect;

                // Selected and HotLight can both be set at once. Default is added only when the
                // page is enabled.
                draw.itemState = DrawItemState.None;
                if (selectedTab == page)
                    draw.itemState |= DrawItemState.Selected;
                if (mouse_tabPage == page)
                    draw.itemState |= DrawItemState.HotLight;
                if (!page.Enabled)
                    draw.itemState |= DrawItemState.Disabled;
                else
                    draw.itemState |= DrawItemState.Default;
                // When a DrawItem handler is attached, it replaces the built-in drawing entirely
                // and receives the header rectangle and the page's collection index.
                if (this.DrawItem != null)
                    DrawItem(this, new DrawItemEventArgs(e.Graphics, this.Font, rect, index, draw.itemState));
                else
                    drawTabPage(new PaintEventArgs(e.Graphics, rect), ref draw);
                index++;
                // Moves to the next header's position. With Top, Offset 10, Interval 4 and headers
                // 62 and 60 wide, they start at x = 10, 76 and 140.
                if (this.Alignment == TabAlignment.Left || alignment == TabAlignment.Right)
                    y += rect.Height + Interval;
                else if (this.Alignment == TabAlignment.Bottom || alignment == TabAlignment.Top)
                    x += rect.Width + Interval;
            }
            pen.Dispose();
        }

        /// <summary>
        /// 重写OnMouseMove
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            // Takes the first visible page whose bounds from the last paint contain the pointer. A
            // page with an empty rectangle never matches.
            TabPage mouse_tabPage = TabPages.FirstOrDefault(item => item.TabVisible && GetTabPageBounds(item).Contains(e.Location));
            Cursor cursor = mouse_tabPage != null ? Cursors.Hand : Cursors.Default;
            // The cursor is assigned only when it changes.
            if (!Cursor.Equals(cursor))
                Cursor = cursor;
            // Repaints only when the hovered page changes, not on every mouse move inside the same
            // header.
            if (!Equals(this.mouse_tabPage, mouse_tabPage))
            {
                this.mouse_tabPage = mouse_tabPage;
                Invalidate();
            }
        }

        /// <summary>
        /// 重写OnMouseLeave
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            Cursor = Cursors.Default;
            // Clears the hover state so the header loses its HotLight drawing; it repaints only if
            // a page was hovered.
            if (mouse_tabPage != null)
            {
                this.mouse_tabPage = null;
                Invalidate();
            }
        }

        /// <summary>
        /// 重写OnMouseClick
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseClick(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                int i = 0;
                // Design mode keeps the hidden pages, which matches OnPaint drawing them there.
                TabPage[] pages = TabPages.ToArray();
                if (!DesignMode)
                    pages = pages.Where(item => item.TabVisible).ToArray();
                foreach (TabPage page in pages)
                {
                    if (GetTabPageBounds(page).Contains(e.Location))
                    {
                        // i counts the pages tested before the hit and is passed as the child id
                        // in the accessibility focus notification.
                        System.Windows.Forms.Control.ControlAccessibleObject obj = (System.Windows.Forms.Control.ControlAccessibleObject)AccessibilityObject;
                        if (obj != null)
                            obj.NotifyClients(System.Windows.Forms.AccessibleEvents.Focus, i);

                        // At runtime the choice goes through SelectedTab, so the Changing handlers
                        // can cancel it. In design mode the page is only shown, raised and
                        // repainted, and no events fire.
                        if (!DesignMode)
                            SelectedTab = page;
                        else
                        {
                            designMode_SelectedTab = page;
                            page.BringToFront();
                            page.Visible = true;
                            Invalidate();
                        }
                    }
                    else
                        i++;
                }
            }
            base.OnMouseClick(e);
        }
        #endregion

        #region 方法
        /// <summary>
        /// 获取 TabPage 的边界或位置。
        /// </summary>
        /// <param name="tabPage"></param>
        /// <returns></returns>
        public Rectangle GetTabPageBounds(TabPage tabPage)
        {
            // A page with no recorded header gets an empty rectangle, whose Contains is false for
            // every point. A null page makes the Dictionary lookup throw ArgumentNullException.
            if (tabBounds.ContainsKey(tabPage))
                return tabBounds[tabPage];
            return new Rectangle();
        }
        #endregion

        #region ISupportInitialize接口
        /// <summary>
        /// BeginInit
        /// </summary>
        public void BeginInit()
        {

        }

        /// <summary>
        /// EndInit
        /// </summary>
        public void EndInit()
        {
            // Runs after the designer-generated initialization and selects the first page when
            // pages exist but none is selected, so the loaded control shows a page.
            if (TabPages.Count > 0 && SelectedTab == null)
                SelectedTab = TabPages[0];
        }
        #endregion
        private void TabControl_ControlRemoved(object sender, ControlEventArgs e)
        {
            // Pages already removed from TabPages are passed on to Remove again, so this relies on
            // Remove accepting a page that is not present.
            if (e.Control is TabPage)
                TabPages.Remove(e.Control as TabPage);
        }

        #region 属性

        #region ItemSize
        /// <summary>
        /// 获取或设置选项卡的大小。
        /// </summary>
        public Size ItemSize
        {
            get
            {
                // An unset size gives 60×30 for Top and Bottom and 30×60 for Left and Right. The
                // strip thickness is therefore 30 pixels either way.
                if (itemSize == default(Size))
                {
                    switch (alignment)
                    {
                        case TabAlignment.Top:
                        case TabAlignment.Bottom:
                            return new Size(60, 30);
                        case TabAlignment.Left:
                        case TabAlignment.Right:
                            return new Size(30, 60);
                        default:
                            throw new NotImplementedException();
                    }
                }
                return itemSize;
            }
            set
            {
                // Assigning default(Size) returns to the alignment-dependent default.
                // refreshLayout then resizes the reserved strip to the new size.
                itemSize = value;
                refreshLayout();
            }
        }

        /// <summary>
        /// ResetItemSize
        /// </summary>
        protected void ResetItemSize()
        {
            // Follows the designer's Reset convention: it clears the explicit size so the default
            // applies again.
            ItemSize = default(Size);
        }

        /// <summary>
        /// ShouldSerializeItemSize
        /// </summary>
        /// <returns></returns>
        protected bool ShouldSerializeItemSize()
        {
            // The size is written to designer code only when one was set explicitly, so the
            // default still tracks the alignment.
            return itemSize != default(Size);
        }
        #endregion

        /// <summary>
        /// 刷新布局
        /// </summary>
        private void refreshLayout()
        {
            // With tabs hidden, no strip is reserved and the whole area goes to the content.
            if (!ShowTabs)
            {
                base.Padding = new System.Windows.Forms.Padding(0, 0, 0, 0);
                return;
            }
            int p;
            // The strip thickness is ItemSize.Height for Top and Bottom and ItemSize.Width for
            // Left and Right, and it sits on the matching side. For example, Left with the default
            // size gives Padding(30, 0, 0, 0).
            switch (alignment)
            {
                case TabAlignment.Top:
                    p = ItemSize.Height;
                    base.Padding = new System.Windows.Forms.Padding(0, p, 0, 0);
                    break;
                case TabAlignment.Bottom:
                    p = ItemSize.Height;
                    base.Padding = new System.Windows.Forms.Padding(0, 0, 0, p);
                    break;
                case TabAlignment.Left:
                    p = ItemSize.Width;
                    base.Padding = new System.Windows.Forms.Padding(p, 0, 0, 0);
                    break;
                case TabAlignment.Right:
                    p = ItemSize.Width;
                    base.Padding = new System.Windows.Forms.Padding(0, 0, p, 0);
                    break;
            }
            // Refresh repaints at once, so the headers are redrawn against the new padding.
            Refresh();
        }

        /// <summary>
        /// 获取该选项卡控件中选项卡页的集合。
        /// </summary>
        [Description("获取该选项卡控件中选项卡页的集合。")]
        [Category("行为")]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public TabPageCollection TabPages { get; private set; }

        /// <summary>
        /// 获取或设置当前选定的选项卡页。
        /// </summary>
        [Category("行为")]
        [Browsable(true)]
        [DefaultValue(null)]
        [Description("获取或设置当前选定的选项卡页。")]
        public TabPage SelectedTab
        {
            get
            {
                return m_SelectedTab;
            }
            set
            {
                // Assigning the current page does nothing and raises no events.
                if (!Equals(this.m_SelectedTab, value))
                {
                    // The same args object goes to both events, so Changed handlers see the
                    // previous and new pages, and also the Cancel flag.
                    TabPageChangingEventArgs args = new TabPageChangingEventArgs(this.m_SelectedTab, value);
                    if (SelectedTabChanging != null)
                        SelectedTabChanging(this, args);
                    // A Changing handler that sets Cancel leaves the selection, the page
                    // visibility and the display unchanged.
                    if (!args.Cancel)
                    {
                        // The new page is shown and raised only if it belongs to TabPages. A page
                        // outside the collection is still stored as the selection.
                        if (value != null && TabPages.Contains(value))
                        {
                            value.Visible = true;
                            value.BringToFront();
                        }
                        // The previous page is hidden after the new one is shown. Assigning null
                        // therefore hides the current page and leaves none visible.
                        if (this.m_SelectedTab != null)
                            this.m_SelectedTab.Visible = false;
                        this.m_SelectedTab = value;

                        if (SelectedTabChanged != null)
                            SelectedTabChanged(this, args);
                        this.Invalidate();
                    }
                }
            }
        }

        /// <summary>
        /// 获取或设置是否显示选项卡的标题。
        /// </summary>
        [Category("行为")]
        [Description("获取或设置是否显示选项卡的标题。")]
        [DefaultValue(true)]
        public bool ShowTabs
        {
            get { return m_showTabs; }
            // Toggling the headers recomputes the reserved strip.
            set { m_showTabs = value; refreshLayout(); }
        }

        /// <summary>
        /// 获取或设置首个页签显示的偏移。
        /// </summary>
        [Category("外观")]
        [Description("获取或设置首个页签显示的偏移。")]
        [DefaultValue(0)]
        public int Offset
        {
            get { return offset; }
            set
            {
                // Only a repaint is needed, because OnPaint recomputes every header position from
                // Offset.
                if (offset != value)
                {
                    offset = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// 获取或设置页签标头显示之间的间隔。
        /// </summary>
        [Category("外观")]
        [Description("获取或设置页签标头显示之间的间隔。")]
        [DefaultValue(0)]
        public int Interval
        {
            get { return interval; }
            set
            {
                // Like Offset, this changes only the header positions that OnPaint computes, so a
                // repaint is enough.
                if (interval != value)
                {
                    interval = value;
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// 获取或设置选项卡在其中对齐的控件区域（例如，顶部边缘）。
        /// </summary>
        [Category("行为")]
        [Description("获取或设置选项卡在其中对齐的控件区域（例如，顶部边缘）。")]
        [RefreshProperties(RefreshProperties.All)]
        [DefaultValue(TabAlignment.Top)]
        public TabAlignment Alignment
        {
            get { return alignment; }
            // Moves the strip to another side. When ItemSize is unset, its default also swaps
            // orientation, for example 60×30 to 30×60.
            set { alignment = value; refreshLayout(); }
        }

        /// <summary>
        /// 获取该选项卡控件的标签处的间距。
        /// </summary>
        [Category("行为")]
        [Description("获取该选项卡控件的标签处的间距。")]
        [DefaultValue(typeof(Point), "6,3")]
        [Browsable(true)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Always)]
        public new Point Padding
        {
            get { return m_padding; }
            set { m_padding = value; refreshLayout(); }
        }

        /// <summary>
        /// 获取或设置ImageList
        /// </summary>
        [DefaultValue(null)]
        public ImageList ImageList
        {
            get { return m_ImageList; }
            set
            {
                // Passes the list on to every page currently in TabPages, which each then keep
                // their own reference.
                m_ImageList = value;
                foreach (TabPage page in TabPages)
                    page.ImageList = value;
            }
        }

        /// <summary>
        /// 绘图方法
        /// </summary>
        /// <param name="e"></param>
        /// <param name="g"></param>
        private void drawTabPage(PaintEventArgs e, ref struct_draw draw)
        {
            // Header text is centered both ways within its rectangle.
            StringFormat format = new StringFormat();
            format.Alignment = StringAlignment.Center;
            format.LineAlignment = StringAlignment.Center;
            // The gray pen sets the text color for headers that are neither selected nor hovered.
            Pen pen = new Pen(Color.Gray, 2);
            // A selected or hovered header gets a 2-pixel indicator line on the edge facing the
            // content, and its text takes the same highlight color.
            if (draw.itemState.HasFlag(DrawItemState.Selected) || draw.itemState.HasFlag(DrawItemState.HotLight))
            {
                pen.Color = Color.FromArgb(52, 143, 228);
                switch (Alignment)
                {
                    case TabAlignment.Top:
                        // The edge depends on alignment: the bottom for Top, the top for Bottom,
                        // the right for Left and the left for Right.
                        e.Graphics.DrawLine(pen, e.ClipRectangle.X, e.ClipRectangle.Bottom - 1, e.ClipRectangle.Right, e.ClipRectangle.Bottom - 1);
                        break;
                    case TabAlignment.Bottom:
                        e.Graphics.DrawLine(pen, e.ClipRectangle.X, e.ClipRectangle.Y, e.ClipRectangle.Right, e.ClipRectangle.Y);
                        break;
                    case TabAlignment.Left:
                        e.Graphics.DrawLine(pen, e.ClipRectangle.Right - 1, e.ClipRectangle.Y, e.ClipRectangle.Right - 1, e.ClipRectangle.Bottom);
                        break;
                    case TabAlignment.Right:
                        e.Graphics.DrawLine(pen, e.ClipRectangle.X, e.ClipRectangle.Y, e.ClipRectangle.X, e.ClipRectangle.Bottom);
                        break;
                }
            }

            // The brush copies the pen color, so the text color follows the header state.
            SolidBrush brush = new SolidBrush(pen.Color);
            Rectangle rect_img = new Rectangle(), rect_text = e.ClipRectangle;
            // An image with no text is centered in the header.
            if (draw.image != null && string.IsNullOrEmpty(draw.page.Text))
                rect_img = new Rectangle(e.ClipRectangle.X + (e.ClipRectangle.Width - draw.image.Width) / 2, e.ClipRectangle.Y + (e.ClipRectangle.Height - draw.image.Height) / 2, draw.image.Width, draw.image.Height);
            switch (this.Alignment)
            {
                case TabAlignment.Top:
                case TabAlignment.Bottom:
                    // Image and text side by side: the image sits at the left, vertically
                    // centered, and the text fills the rest after a 3-pixel gap. For a 62-pixel
                    // header and a 16-pixel image, the text area starts 19 pixels in and is 43
                    // pixels wide.
                    if (draw.image != null && !string.IsNullOrEmpty(draw.page.Text))
                    {
                        rect_img = new Rectangle(e.ClipRectangle.X, e.ClipRectangle.Y + (e.ClipRectangle.Height - draw.image.Height) / 2, draw.image.Width, draw.image.Height);
                        rect_text = new Rectangle(e.ClipRectangle.X + rect_img.Width + 3, e.ClipRectangle.Y, e.ClipRectangle.Width - (rect_img.Width + 3), e.ClipRectangle.Height);
                    }
                    break;
                case TabAlignment.Left:
                case TabAlignment.Right:
                    // Vertical headers draw the text vertically, with the image 3 pixels from the
                    // top and the text below it.
                    format.FormatFlags = StringFormatFlags.DirectionVertical;
                    if (draw.image != null && !string.IsNullOrEmpty(draw.page.Text))
                    {
                        rect_img = new Rectangle(e.ClipRectangle.X + (e.ClipRectangle.Width - draw.image.Width) / 2, e.ClipRectangle.Y + 3, draw.image.Width, draw.image.Height);
                        rect_text = new Rectangle(e.ClipRectangle.X, e.ClipRectangle.Y + rect_img.Height + 3, e.ClipRectangle.Width, e.ClipRectangle.Height - (rect_img.Height + 3));
                    }
                    break;
            }
            // rect_img stays empty when there is no image, so the empty-rectangle check skips
            // DrawImage.
            if (rect_img != new Rectangle())
                e.Graphics.DrawImage(draw.image, rect_img);
            if (!string.IsNullOrEmpty(draw.page.Text))
                e.Graphics.DrawString(draw.page.Text, this.Font, brush, rect_text, format);
            // The brush, pen and format are all created per call and disposed here.
            brush.Dispose();
            pen.Dispose();
            format.Dispose();
        }

        /// <summary>
        /// 获取或设置应用于控件中文本的字体。
        /// </summary>
        [DefaultValue(typeof(System.Drawing.Font), "微软雅黑, 9pt")]
        public override Font Font { get { return base.Font; } set { base.Font = value; } }

        /// <summary>
        /// 获取由 SimpleTabControl 控件显示的控件的集合。
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new ControlCollection Controls { get { return base.Controls; } }

        /// <summary>
        /// 获取或设置在 SimpleTabControl 处的颜色。
        /// </summary>
        [DefaultValue(typeof(Color), "White")]
        public new Color BackColor { get { return m_BackColor; } set { m_BackColor = value; base.BackColor = value; } }

        /// <summary>
        /// 获取或设置当鼠标指针位于 SimpleTabControl 内时的显示的光标。
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Cursor Cursor { get { return base.Cursor; } set { base.Cursor = value; } }
        #endregion

        /// <summary>
        /// 绘制选项卡时使用的状态
        /// </summary>
        [StructLayout(LayoutKind.Auto)]
        private struct struct_draw
        {
            /// <summary>
            /// Filled by OnPaint for each header in turn; combines Selected, HotLight, Disabled and
            /// Default.
            /// </summary>
            public DrawItemState itemState;
            public TabControl owner;
            /// <summary>
            /// The image already resolved from Image, ImageIndex, ImageKey or the focus variants;
            /// it may be null.
            /// </summary>
            public Image image;
            /// <summary>
            /// The page whose Text drawTabPage draws.
            /// </summary>
            public TabPage page;
        }
    }

    /// <summary>
    /// 为TabControl.SelectedTabChanging事件提供数据。
    /// </summary>
    public class TabPageChangingEventArgs : TabPageChangedEventArgs
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="prevPage"></param>
        /// <param name="page"></param>
        public TabPageChangingEventArgs(TabPage prevPage, TabPage page)
            : base(prevPage, page)
        {
        }

        /// <summary>
        /// 取消操作
        /// </summary>
        public bool Cancel { get; set; }
    }
}
