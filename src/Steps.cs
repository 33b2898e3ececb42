/*
 * Paints a list of steps. Each step is a numbered circle or a round image, a title, a wrapped
 * description and a line joining it to the next step. OnPaint asks OnMeasureItem for each item's
 * size, places the items one after another shifted by the vertical scroll value, and passes each
 * rectangle to OnDrawItem. In vertical layout it also sets AutoScrollMinSize to the summed height
 * so the inherited custom scrollbar can appear. MeasureItem handlers can change the computed size,
 * and a DrawItem handler replaces the default drawing entirely.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;

namespace Elvalia.Forms.Skin
{
    /// <summary>
    /// Step list control. Vertical stacks the items top to bottom; horizontal lays them out left to
    /// right, each an equal share of the width, with the title and description under the circle.
    /// </summary>
    public class Steps : ScrollControl
    {

        [Category("行为"), Description("获取或设置一个值，该值指示 System.Windows.Forms.SplitContainer 面板处于水平方向还是垂直方向。")]
        [DefaultValue(typeof(Orientation), "Horizontal")]
        public System.Windows.Forms.Orientation Orientation { get; set; } = Orientation.Horizontal;

        /// <summary>
        /// Index of the current step. Only items whose Status is Default are coloured by comparing
        /// their index with it.
        /// </summary>
        [DefaultValue(0), Category("行为"), Description("获取或设置当前激活步骤。")]
        public int Active { get; set; } = 0;

        [DefaultValue(1), Category("行为"), Description("获取或设置当前步骤的状态。")]
        public StepsStatusEnum ProcessStatus { get; set; } = StepsStatusEnum.Process;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public List<StepsItem> Items { get; } = new List<StepsItem>();

        [DefaultValue(2), Category("行为"), Description("获取或设置结束步骤的状态。")]
        public StepsStatusEnum FinishStatus { get; set; } = StepsStatusEnum.Finish;

        public Steps()
        {
            // Double-buffered user painting. ResizeRedraw matters because item widths are derived
            // from the control width.
            this.SetStyle(ControlStyles.Selectable, true);
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.SetStyle(ControlStyles.Opaque, false);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.DoubleBuffer, true);
            BackColor = Color.White;

        }

        [DefaultValue(typeof(Color), "White")]
        public override Color BackColor
        {
            get => base.BackColor;
            set => base.BackColor = value;
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            switch (Orientation)
            {
                case Orientation.Horizontal:
                    int left = 0;
                    for (int i = 0; i < Items.Count; i++)
                    {
                        MeasureItemEventArgs arg = OnMeasureItem(e.Graphics, i);
                        // Horizontal items advance by their measured width, but the scroll offset
                        // still shifts them vertically.
                        Rectangle rectangle = new Rectangle(Padding.Left + left, Padding.Top - VerticalScroll.Value, arg.ItemWidth, arg.ItemHeight);
                        OnDrawItem(new DrawItemEventArgs(e.Graphics, Font, rectangle, i, DrawItemState.Default));
                        left += arg.ItemWidth;
                    }
                    break;
                case Orientation.Vertical:
                    int height = 0;
                    for (int i = 0; i < Items.Count; i++)
                    {
                        StepsItem item = Items[i];
                        MeasureItemEventArgs arg = OnMeasureItem(e.Graphics, i);
                        Rectangle rectangle = new Rectangle(Padding.Left, Padding.Top + height - VerticalScroll.Value, arg.ItemWidth, arg.ItemHeight);
                        OnDrawItem(new DrawItemEventArgs(e.Graphics, Font, rectangle, i, DrawItemState.Default));
                        height += arg.ItemHeight;
                    }
                    // The content height is known only after measuring with a Graphics, so it is
                    // set during paint. For example, three 95 px items with Padding.Bottom 0 give
                    // a minimum height of 285.
                    AutoScrollMinSize = new Size(0, height + Padding.Bottom);
                    break;
            }
            base.OnPaint(e);
        }
        public event MeasureItemEventHandler MeasureItem;
        /// <summary>
        /// Default height is the 24 px status circle plus the wrapped description height plus six 5
        /// px gaps, and the 24 px title line under the circle when horizontal; handlers may override
        /// the result.
        /// </summary>
        protected virtual MeasureItemEventArgs OnMeasureItem(Graphics graphics, int index)
        {
            MeasureItemEventArgs e = new MeasureItemEventArgs(graphics, index);
            int spacing = 5;
            StepsItem item = Items[index];
            // Width 300, no padding and three horizontal items give 100 px each, so the
            // description wraps within 90 px. If it measures 17 px high, the item is 24 + 17 + 30
            // + 24 = 95 px.
            int width = Width - Padding.Horizontal;
            // Only loops over Items call this, so Items.Count is at least 1 and the division is
            // defined.
            if (Orientation == Orientation.Horizontal) width /= Items.Count;
            SizeF size;
            // The measuring font is the one used later to draw the description, so the measured
            // height fits the drawn text.
            using (var font = new Font("微软雅黑", 9f))
                size = graphics.MeasureString(item.Description, font, width - (spacing * 2));

            e.ItemHeight = 24 + (int)size.Height + (spacing * 6);
            if (Orientation == Orientation.Horizontal) e.ItemHeight += 24;
            e.ItemWidth = width;
            if (MeasureItem != null) MeasureItem(this, e);
            return e;
        }
        public event DrawItemEventHandler DrawItem;
        protected void OnDrawItem(DrawItemEventArgs e)
        {
            // A DrawItem subscriber receives only the rectangle and index and must draw everything
            // for each item.
            if (DrawItem != null) DrawItem(this, e);
            else
            {
                int spacing = 5;
                Color color = Color.Gray;
                StepsItem item = Items[e.Index];
                switch (item.Status)
                {
                    case StepsStatusEnum.Default:
                        // Default status takes its colour from position: earlier steps black, the
                        // active step blue, later steps silver. For example, Active 1 paints items
                        // 0, 1 and 2 black, blue and silver.
                        if (Active > e.Index)
                            color = Color.Black;
                        else if (Active == e.Index)
                            color = Color.FromArgb(64, 158, 255);
                        else if (Active < e.Index)
                            color = Color.Silver;
                        break;
                    // Every other status fixes the colour regardless of Active.
                    case StepsStatusEnum.Wait: color = Color.Gray; break;
                    case StepsStatusEnum.Process: color = Color.Black; break;
                    case StepsStatusEnum.Finish: color = Color.FromArgb(64, 158, 255); break;
                    case StepsStatusEnum.Error: color = Color.FromArgb(245, 108, 108); break;
                    case StepsStatusEnum.Success: color = Color.FromArgb(103, 194, 58); break;
                }
                Size statussize = new Size(24, 24);
                Pen pen = new Pen(color, 2);
                Rectangle statusrectangle = new Rectangle(e.Bounds.X + spacing, e.Bounds.Y + spacing, statussize.Width, statussize.Height);

                e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;//使绘图质量最高，即消除锯齿
                e.Graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                if (item.Image != null)
                {


                    // The item image is cut to an ellipse and scaled into the 24 px circle;
                    // without an image the circle is outlined and shows the 1-based step number.
                    using (var image = item.Image.CutEllipse())
                        e.Graphics.DrawImage(image, statusrectangle, new Rectangle(0, 0, image.Width, image.Height), GraphicsUnit.Pixel);
                }
                else
                {
                    e.Graphics.DrawEllipse(pen, statusrectangle);
                    using (var font = new Font("微软雅黑", 9f))
                        TextRenderer.DrawText(e.Graphics, (e.Index + 1).ToString(), font, statusrectangle, color, Color.Transparent, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.NoPadding);
                }
                bool horizontal = Orientation == Orientation.Horizontal;
                // The connecting line is drawn after every item but the last: across to the next
                // circle when horizontal, down to the next one when vertical.
                if (Items.Count - 1 > e.Index)//绘制连线
                {
                    e.Graphics.SmoothingMode = SmoothingMode.Default;
                    // The vertical line runs down the circle's centre from 2 px below it to the
                    // item's bottom. The horizontal line runs at the circle's mid-height from 2 px
                    // right of it to the item's right edge.
                    Rectangle lineRectangle = new Rectangle(statusrectangle.X, statusrectangle.Bottom + 2, statusrectangle.Width, e.Bounds.Height - statusrectangle.Height - 2);
                    // The line is drawn in a fixed grey on the same 2 px pen, whatever the step's
                    // colour.
                    pen.Color = Color.FromArgb(192, 196, 204);
                    int middle = statusrectangle.Y + statusrectangle.Height / 2;
                    if (horizontal) e.Graphics.DrawLine(pen, statusrectangle.Right + 2, middle, e.Bounds.Right, middle);
                    else e.Graphics.DrawLine(pen, lineRectangle.X + lineRectangle.Width / 2, lineRectangle.Top, lineRectangle.X + lineRectangle.Width / 2, lineRectangle.Bottom);
                }

                //绘制标题
                Rectangle titleRectangle = new Rectangle(statusrectangle.Right + spacing, e.Bounds.Y + spacing, e.Bounds.Width - statusrectangle.Width - spacing * 2 - 1, statussize.Height);
                // Horizontal items put the title under the circle, where the line does not run.
                if (horizontal) titleRectangle = new Rectangle(e.Bounds.X + spacing, statusrectangle.Bottom + spacing, e.Bounds.Width - spacing * 2, statussize.Height);

                // In vertical layout the title sits to the right of the circle on the circle's
                // row. The title is drawn at 12 pt, against 9 pt for the description.
                using (var font = new Font("微软雅黑", 12))
                    TextRenderer.DrawText(e.Graphics, item.Title, font, titleRectangle, color, Color.Transparent, TextFormatFlags.VerticalCenter | TextFormatFlags.NoPadding);
                //绘制描述文本
                Rectangle contentRectangle = new Rectangle(statusrectangle.Right + spacing, statusrectangle.Bottom + spacing, e.Bounds.Width - statusrectangle.Width - spacing * 2 - 1, e.Bounds.Height - statussize.Height - spacing);
                if (horizontal) contentRectangle = new Rectangle(titleRectangle.X, titleRectangle.Bottom + spacing, titleRectangle.Width, e.Bounds.Bottom - titleRectangle.Bottom - spacing);
                using (var brush = new SolidBrush(color))
                using (var strformat = new StringFormat())
                using (var font = new Font("微软雅黑", 9f))
                {
                    // NoClip lets a description taller than its rectangle still be drawn in full
                    // instead of being cut.
                    strformat.FormatFlags = StringFormatFlags.NoClip;
                    e.Graphics.DrawString(item.Description, font, brush, contentRectangle, strformat);
                }
                // The pen serves both the circle and the line, so it is disposed only after both
                // are drawn.
                pen.Dispose();
            }

        }
    }
}
