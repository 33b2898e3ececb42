/*
 * Shows the items of an ObjectCollection as one column of full-width rows inside a scrolling
 * control, with mouse hover, click selection and Up/Down keyboard navigation. OnPaint stacks rows
 * by ItemHeight, or by MeasureItem if handled, draws only rows in view and records their
 * rectangles for the mouse handlers. Row text comes from DrawItem, from the DisplayMember property
 * or from ToString. Keyboard moves go through SetItemVisible so the new selection is scrolled into
 * view.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace Elvalia.Forms.Skin
{
    public class ListBox : ScrollControl
    {
        /// <summary>
        /// Index to client rectangle of each row drawn in the last paint; hit tests for hover and
        /// clicks use only these.
        /// </summary>
        private readonly Dictionary<int, Rectangle> item_rect = new Dictionary<int, Rectangle>();
        private int selectedIndex = -1;
        private int mousemoveIndex = -1;

        /// <summary>
        /// Default row height in pixels, used both for painting and, without MeasureItem, for
        /// SetItemVisible.
        /// </summary>
        [DefaultValue(13)]
        public int ItemHeight { get; set; } = 13;


        public ListBox() : base()
        {
            this.SetStyle(ControlStyles.Selectable, true);
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.SetStyle(ControlStyles.Opaque, false);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.DoubleBuffer, true);

            // Owned by this control, so adding or removing items repaints the list.
            this.Items = new ObjectCollection(this);
        }

        [DefaultValue(null)]
        public string DisplayMember { get; set; }

        [Localizable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public virtual ObjectCollection Items { get; }

        public event DrawItemEventHandler DrawItem;
        public event MeasureItemEventHandler MeasureItem;
        public event EventHandler SelectedIndexChanged;

        [Browsable(false)]
        [DefaultValue(null), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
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
                    // Reference comparison: only the very same object instance is found, otherwise
                    // the setter throws.
                    int index = Items.FindIndex(x => x == value);
                    if (index >= 0)
                        this.SelectedIndex = index;
                    else
                        throw new ArgumentException("当前赋予的值不在集合中。");
                }
            }
        }


        [DefaultValue(-1)]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int SelectedIndex
        {
            get => selectedIndex;
            set
            {
                // Setting the current index again raises no event and causes no repaint.
                if (selectedIndex == value) return;
                selectedIndex = value;
                SelectedIndexChanged?.Invoke(this, EventArgs.Empty);
                this.Invalidate();
            }
        }

        public void SetItemVisible(int index)
        {
            // The row position comes from ItemHeight alone, ignoring MeasureItem and Padding.Top:
            // with ItemHeight 13, row 10 spans 130 to 143.
            var rect = new Rectangle(0, index * this.ItemHeight, this.Width, this.ItemHeight);
            var min_scroll_value = this.VerticalScroll.Value;
            var max_scroll_value = min_scroll_value + this.Height;
            var scroll_value = this.VerticalScroll.Value;
            // With scroll 150, row 10 at 130 sits above the view, so scrolling jumps to 130. With
            // scroll 0 and height 100, its bottom at 143 lies below, so scrolling moves down by
            // 43. A row already in view keeps the current value.
            if (min_scroll_value > rect.Y)
                scroll_value = rect.Y;
            else if (max_scroll_value < rect.Bottom)
                scroll_value += rect.Bottom - max_scroll_value;
            // The computed value is handed to scrollableControlExtension, then the control
            // repaints at the new offset.
            this.scrollableControlExtension.set_vertical_scroll_value(scroll_value);
            this.Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            this.item_rect.Clear();
            base.OnPaint(e);
            // Every row spans the client width minus left and right padding.
            int client_width = this.ClientSize.Width - this.Padding.Right - this.Padding.Left;
            int top = this.Padding.Top;
            int scroll_value = this.VerticalScroll.Value;
            for (int i = 0; i < Items.Count; i++)
            {
                var item = Items[i];
                int height = this.ItemHeight;
                if (MeasureItem != null)
                {
                    // The handler gets ItemHeight as the starting height and may replace it; the
                    // width stays the client width.
                    var size_args = new MeasureItemEventArgs(e.Graphics, i, height);
                    MeasureItem(this, size_args);
                    height = size_args.ItemHeight;
                }
                int max_top = top + height;
                // A row is drawn only if it overlaps the view from scroll_value to scroll_value +
                // Height.
                if (max_top > scroll_value && top < scroll_value + this.Height)
                {
                    Rectangle draw_item_rect = new Rectangle(this.Padding.Left, top - scroll_value, client_width, height);
                    // States start as Default, so a hovered row is Default plus HotLight and a
                    // selected one adds Selected.
                    DrawItemState state = DrawItemState.Default;
                    Color foreground = this.ForeColor;
                    Color background = this.BackColor;
                    if (this.SelectedIndex == i)
                    {
                        state |= DrawItemState.Selected;
                        foreground = Color.White;
                    }
                    if (this.mousemoveIndex == i)
                    {
                        state |= DrawItemState.HotLight;
                    }
                    DrawItemEventArgs args = new DrawItemEventArgs(e.Graphics, this.Font, draw_item_rect, i, state, foreground, background);
                    this.drawItem(args);
                    this.item_rect[i] = draw_item_rect;
                }
                top += height;
            }
            // The total row height plus both paddings becomes the scroll range, so the scroll bar
            // length tracks the item count.
            this.AutoScrollMinSize = new Size(0, top + this.Padding.Bottom);
        }

        private void drawItem(DrawItemEventArgs args)
        {
            if (DrawItem == null)
            {
                object item = Items[args.Index];
                args.DrawBackground();
                string text = item?.ToString();
                // DisplayMember names a public instance property read by reflection; with
                // DisplayMember "Name" the row shows item.Name. A missing property or null value
                // gives empty text.
                if (item != null && !string.IsNullOrEmpty(DisplayMember))
                    text = item.GetType().GetProperty(DisplayMember)?.GetValue(item, null)?.ToString();
                TextRenderer.DrawText(args.Graphics, text, this.Font, args.Bounds, args.ForeColor, Color.Transparent, TextFormatFlags.VerticalCenter);
            }
            else
            {
                DrawItem(this, args);
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            var filter = this.item_rect.ToList();
            // Hover repaints only when the mouse enters a different row or leaves all rows.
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
                this.mousemoveIndex = -1;
                this.Invalidate();
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            // Clears the hover when the mouse leaves so no row stays highlighted.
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
                    // The index is set first, so SelectedIndexChanged fires before ItemClick and
                    // SelectedItem below is the clicked row's item.
                    SelectedIndex = filter.FirstOrDefault(x => x.Value.Contains(e.Location)).Key;
                    ItemClick?.Invoke(this, new ItemEventArgs(SelectedItem));
                }
            }
        }


        /// <summary>
        /// While there are items, Up and Down are consumed here and other keys go on to the base.
        /// Down from -1 selects item 0; Up stops at 0 and Down at the last item.
        /// </summary>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            int count = Items.Count;
            if (count > 0)
            {
                if (keyData == Keys.Down)
                {
                    if (count - 1 > SelectedIndex)
                    {
                        SelectedIndex++;
                        // Each step scrolls the new row into view using the fixed ItemHeight
                        // layout.
                        SetItemVisible(SelectedIndex);
                    }
                    // Returning true even at the last row stops the dialog from treating the arrow
                    // key as focus navigation.
                    return true;
                }
                else if (keyData == Keys.Up)
                {
                    if (SelectedIndex > 0)
                    {
                        SelectedIndex--;
                        SetItemVisible(SelectedIndex);
                    }
                    return true;
                }
            }
            return base.ProcessDialogKey(keyData);
        }



        /// <summary>
        /// Raised after a mouse click has selected a row, with that row's item.
        /// </summary>
        public event EventHandler<ItemEventArgs> ItemClick;
    }
}
