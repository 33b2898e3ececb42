/*
 * Shows the items of an ObjectCollection as rows of cells that wrap at the client width inside a
 * scrolling control. It tracks one selected index and one hovered index. OnPaint lays out every
 * item, sized by MeasureItem if handled or else by ItemSize, draws only the cells that overlap the
 * view, and records their rectangles in item_rect. The mouse handlers hit-test against those
 * rectangles, so clicks and hover only work on cells drawn in the latest paint. Selection and
 * hover changes invalidate the control so the next paint shows the new state.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Elvalia.Forms.Skin
{
    public class LayoutView : ScrollControl
    {
        /// <summary>
        /// Maps each item index to its client-area rectangle from the last paint; cells outside the
        /// view are absent, so they cannot be hit.
        /// </summary>
        private readonly Dictionary<int, Rectangle> item_rect = new Dictionary<int, Rectangle>();
        /// <summary>
        /// -1 means no item is selected.
        /// </summary>
        private int selectedIndex = -1;
        /// <summary>
        /// Index of the cell under the mouse, or -1; that cell is drawn with the HotLight state.
        /// </summary>
        private int mousemoveIndex = -1;

        [DefaultValue(0)]
        public int RowSpacing { get; set; } = 0;

        [DefaultValue(0)]
        public int ColumnSpacing { get; set; } = 0;

        [DefaultValue(typeof(Size), "40,20")]
        public Size ItemSize { get; set; } = new Size(40, 20);

        public LayoutView() : base()
        {
            this.SetStyle(ControlStyles.Selectable, true);
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.SetStyle(ControlStyles.Opaque, false);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.DoubleBuffer, true);

            // The collection gets this control as its owner, so adding or removing items
            // invalidates it and causes a repaint.
            this.Items = new ObjectCollection(this);
        }




        [Localizable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public virtual ObjectCollection Items { get; }

        public event DrawItemEventHandler DrawItem;
        public event MeasureItemEventHandler MeasureItem;
        public event EventHandler SelectedIndexChanged;

        public event EventHandler<ItemEventArgs> ItemClick;

        public event EventHandler<ItemEventArgs> ItemDoubleClick;


        [Browsable(false)]
        [DefaultValue(null)]
        public object SelectedItem
        {
            get
            {
                if (Items.Count > 0 && selectedIndex >= 0)
                    return Items[selectedIndex];
                else
                    return null;
            }
            set
            {
                if (value == null)
                    this.SelectedIndex = -1;
                else
                {
                    // The object == comparison matches by reference, so an equal but distinct
                    // object is not found and leads to the exception below.
                    int index = Items.FindIndex(x => x == value);
                    if (index >= 0)
                        this.SelectedIndex = index;
                    else
                        throw new ArgumentException("当前赋予的值不在集合中。");
                }
            }
        }


        [DefaultValue(-1)]
        public int SelectedIndex
        {
            get => selectedIndex;
            set
            {
                // Setting the same index again raises no event and causes no repaint.
                if (selectedIndex == value) return;
                selectedIndex = value;
                SelectedIndexChanged?.Invoke(this, EventArgs.Empty);
                this.Invalidate();
            }
        }






        protected override void OnPaint(PaintEventArgs e)
        {
            // Cleared first so rectangles from an earlier paint, possibly at another scroll
            // position, are never hit-tested.
            this.item_rect.Clear();
            base.OnPaint(e);
            int top = this.Padding.Top;
            int left = this.Padding.Left;
            // Layout runs in content coordinates; subtracting this scroll value below turns them
            // into client coordinates.
            int scroll_value = this.VerticalScroll.Value;
            int client_width = this.ClientSize.Width - this.Padding.Left - this.Padding.Right;
            int row_item_count = 0;
            int row_height = 0;
            for (int i = 0; i < Items.Count; i++)
            {
                var item = Items[i];
                Size draw_item_size = this.ItemSize;
                if (MeasureItem != null)
                {
                    // The handler starts from ItemSize and may change the width, the height or
                    // both.
                    var size_args = new MeasureItemEventArgs(e.Graphics, i);
                    size_args.ItemWidth = draw_item_size.Width;
                    size_args.ItemHeight = draw_item_size.Height;
                    MeasureItem(this, size_args);
                    draw_item_size = new Size(size_args.ItemWidth, size_args.ItemHeight);
                }

                // With zero padding and spacing, a width of 100 and 40-wide items, cells go at
                // left 0 and 40; the third, at 80, would end at 120, past 100, so it starts a new
                // row. The first cell of a row never wraps, so a cell wider than the client still
                // gets a row of its own.
                if (row_item_count > 0 && left + draw_item_size.Width > client_width)
                {
                    row_item_count = 0;
                    // The next row starts below the tallest cell of this row, plus RowSpacing.
                    top += row_height + RowSpacing;
                    left = this.Padding.Left;
                    row_height = 0;
                }

                row_item_count++;
                row_height = Math.Max(row_height, draw_item_size.Height);
                int max_top = top + row_height;
                // A cell is drawn only if its row band overlaps the view from scroll_value to
                // scroll_value + Height; with scroll 100 and height 200, a band from 80 to 120 is
                // drawn and one ending exactly at 100 is not.
                if (max_top > scroll_value && top < scroll_value + this.Height)
                {
                    Rectangle draw_item_rect = new Rectangle(left, top - scroll_value, draw_item_size.Width, draw_item_size.Height);
                    DrawItemState state = DrawItemState.None;
                    Color foreground = this.ForeColor;
                    Color background = this.BackColor;
                    // The selected cell gets white text; DrawBackground fills a Selected cell with
                    // the system highlight color.
                    if (this.SelectedIndex == i)
                    {
                        state |= DrawItemState.Selected;
                        foreground = Color.White;
                    }
                    if (this.mousemoveIndex == i)
                        state |= DrawItemState.HotLight;
                    else
                        state |= DrawItemState.Default;
                    DrawItemEventArgs args = new DrawItemEventArgs(e.Graphics, this.Font, draw_item_rect, i, state, foreground, background);
                    if (DrawItem == null)
                    {
                        // Without a DrawItem handler, the cell gets its background and then
                        // item.ToString(), centred vertically; a null item draws no text.
                        args.DrawBackground();
                        string text = item?.ToString();
                        TextRenderer.DrawText(e.Graphics, text, this.Font, draw_item_rect, foreground, Color.Transparent, TextFormatFlags.VerticalCenter);
                    }
                    else
                    {
                        DrawItem(this, args);
                    }
                    // Only drawn cells are stored, in client coordinates, the same space as
                    // MouseEventArgs.Location.
                    this.item_rect[i] = draw_item_rect;
                }
                // The column advances whether or not the cell was drawn, so the layout is the same
                // at every scroll position.
                left += draw_item_size.Width + ColumnSpacing;
            }
            // The content height is the last row's bottom plus one pixel and the bottom padding;
            // AutoScrollMinSize sets the vertical scroll range from it, and width 0 asks for no
            // horizontal range.
            top += row_height + 1 + this.Padding.Bottom;
            this.AutoScrollMinSize = new Size(0, top);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            var filter = this.item_rect.ToList();
            // Hover changes, and repaints, only when the mouse reaches a cell other than the
            // current hot one.
            if (filter.Exists(x => x.Value.Contains(e.Location)))
            {
                var item = this.item_rect.First(x => x.Value.Contains(e.Location));
                if (item.Key != this.mousemoveIndex)
                {
                    this.mousemoveIndex = item.Key;
                    this.Invalidate();
                }
            }
            else if (this.mousemoveIndex != -1)
            {
                // Moving into space between or after cells clears the hover once, so further
                // movement there does not repaint.
                this.mousemoveIndex = -1;
                this.Invalidate();
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            // Leaving the control clears any hover so no cell stays highlighted.
            if (this.mousemoveIndex != -1)
            {
                this.mousemoveIndex = -1;
                this.Invalidate();
            }
        }


        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            if (Items.Count > 0)
            {
                var filter = this.item_rect.ToList();
                if (filter.Exists(x => x.Value.Contains(e.Location)))
                {
                    // The selection is set before ItemClick, so SelectedIndexChanged fires first
                    // and handlers see the new SelectedItem; a click outside all drawn cells
                    // leaves the selection as it is.
                    SelectedIndex = filter.FirstOrDefault(x => x.Value.Contains(e.Location)).Key;
                    ItemEventArgs args = new ItemEventArgs(Items[selectedIndex]);
                    ItemClick?.Invoke(this, args);
                }
            }
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            if (Items.Count > 0)
            {
                var filter = this.item_rect.ToList();
                if (filter.Exists(x => x.Value.Contains(e.Location)))
                {
                    // Same hit test as a single click, but raises ItemDoubleClick with the item
                    // under the mouse.
                    SelectedIndex = filter.FirstOrDefault(x => x.Value.Contains(e.Location)).Key;
                    ItemEventArgs args = new ItemEventArgs(Items[selectedIndex]);
                    ItemDoubleClick?.Invoke(this, args);
                }
            }
        }

        protected override void OnScroll(ScrollEventArgs se)
        {
            base.OnScroll(se);
            // Scrolling moves every cell and changes which ones are visible, so the whole control
            // must repaint.
            this.Invalidate();
        }
    }
}
