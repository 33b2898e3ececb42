/*
 * Draws a horizontal row of buttons. Each button is as wide as its item's Width, and the control
 * raises ItemClicked when the left button is pressed and released over the same enabled item.
 * OnPaint lays the items out left to right, rounds the ends of the row, and records each drawn
 * rectangle in a dictionary. The mouse handlers hit-test against those recorded rectangles, so
 * clicks only register after a paint has happened. The cursor position and the pressed item are
 * kept in fields, and GetFocusColor reads them to shade hover and press states. With AutoSize on,
 * Width follows the sum of the item widths.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Linq;
using System.Windows.Forms;

namespace Elvalia.Forms.Skin
{
    /// <summary>
    /// 表示支持多组按钮的控件
    /// <para>若 ButtonGroup 的 AutoSize 属性设置为 true，则计算每个按钮的宽度之和赋值给 Width </para>
    /// </summary>
    [Designer("Elvalia.Forms.Skin.ButtonGroupDesigner")]
    public class ButtonGroup : Control, ISkinControl
    {
        /// <summary>
        /// Corner radius used when Round is off; the Circle setter keeps it between 0 and half the
        /// smaller side.
        /// </summary>
        private int _circle = 0;
        private bool _autoSize;
        private bool round;

        /// <summary>
        /// Item under the cursor at the last left mouse-down. Every mouse-up clears it, and on
        /// release it is compared with the hit item to decide whether ItemClicked fires.
        /// </summary>
        private ButtonGroupItem clickButton;
        /// <summary>
        /// Rebuilt on every paint from the drawn rectangles, so hit-testing always matches the
        /// layout of the last paint.
        /// </summary>
        private Dictionary<ButtonGroupItem, Rectangle> rectangleDic = new Dictionary<ButtonGroupItem, Rectangle>();
        /// <summary>
        /// Last cursor position over the control; (-1, -1) means the cursor is away, so no item
        /// matches in GetFocusColor.
        /// </summary>
        private Point point = new Point(-1, -1);

        public ButtonGroup()
        {
            InitializeComponent();

            // WinForms only accepts a Transparent BackColor when SupportsTransparentBackColor is
            // set, and the constructor assigns one below. UserPaint and double buffering let
            // OnPaint draw the whole surface without flicker.
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);

            // Created before any paint can run, because OnPaint and RefreshSize iterate it.
            Buttons = new ButtonGroupItemCollection(this);

            base.BackColor = Color.Transparent;
        }

        #region 属性
        protected override Size DefaultSize
        {
            get => new Size(150,25);
        }

        /// <summary>
        /// 是否自动重新计算控件的大小
        /// </summary>
        [Browsable(true)]
        [DefaultValue(false)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override bool AutoSize
        {
            // Every assignment calls RefreshSize, even one that repeats the current value.
            get => _autoSize; set
            {
                _autoSize = value;
                RefreshSize();
            }
        }

        /// <summary>
        /// 是否开启圆角按钮，如果为true则 Circle 属性设置无效
        /// </summary>
        [Category("样式")]
        [Description("是否开启圆角按钮，如果为true则 Circle 属性设置无效")]
        [DefaultValue(false)]
        public bool Round
        {
            get { return round; }
            set

            {

                // Only a real change repaints. While Round is on, OnPaint uses half of each
                // button's shorter side as the radius, and the Circle value is not used.
                if (round != value)
                {
                    round = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// GroupButton 中的项
        /// </summary>
        [Category("数据")]
        [Description("GroupButton 中的项")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ButtonGroupItemCollection Buttons
        {
            get;
        }

        /// <summary>
        /// 在单击 ButtonGroupItem 后发生
        /// </summary>
        [Category("样式")]
        [Description("在单击 ButtonGroupItem 后发生")]
        public event EventHandler<ButtonGroupEventArgs> ItemClicked;


        /// <summary>
        /// 按钮组的圆角程度（不能超过控件高度的一半）
        /// </summary>
        [Category("样式")]
        [Description("按钮组的圆角程度（不能超过控件高度的一半）")]
        [DefaultValue(0)]
        public int Circle
        {
            get { return _circle; }
            set
            {
                if (_circle != value)
                {
                    // The clamp uses the size at the moment of setting; a later resize does not
                    // revisit it. For example, on a 150x25 control, Circle = 40 is stored as
                    // min(25, 150) / 2 = 12, and -5 is stored as 0.
                    value = Math.Max(value, 0);
                    int min = Math.Min(Height, Width) / 2;
                    if (value > min)
                        value = min;

                    _circle = value;
                    Invalidate();
                }
            }
        }
        #endregion

        private void InitializeComponent()
        {
            SuspendLayout();
            // 
            // ButtonGroup
            // 
            Name = "ButtonGroup";
            Size = new Size(150, 25);
            ResumeLayout(false);

        }

        /// <summary>
        /// 如果 AutoSize 为 true 时刷新组件的大小
        /// </summary>
        private void RefreshSize()
        {
            // Three items of width 75 give Width = 225. An empty collection or a zero total leaves
            // Width unchanged.
            if (this.AutoSize && Buttons.Count > 0)
            {
                int w = 0;
                foreach (var item in Buttons)
                    w += item.Width;

                if (w > 0)
                    Width = w;

                Invalidate();

            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Only in the designer, and only when the control does not size itself: a dotted gray
            // border shows the control's bounds.
            if (DesignMode && !AutoSize)
            {
                Rectangle rectangle = new Rectangle(0, 0, Width - 1, Height - 1);
                using (Pen pen = new Pen(Color.Gray))
                {
                    pen.DashStyle = DashStyle.Dot;
                    e.Graphics.DrawRectangle(pen, rectangle);
                }
            }
            // Cleared so that items removed since the last paint can no longer be hit.
            rectangleDic.Clear();
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            e.Graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
            e.Graphics.CompositingQuality = CompositingQuality.HighQuality;

            // Running left edge; each item starts where the previous one ended.
            int x = 0;

            var first = Buttons.FirstOrDefault();
            var last = Buttons.LastOrDefault();
            foreach (var item in Buttons)
            {
                Rectangle rectangle = new Rectangle(x, 0, item.Width, Height - 1);

                var path = default(GraphicsPath);

                // With Round on, a 75x24 rectangle gets radius min(75, 24) / 2 = 12.
                int round = this.round ? (Math.Min(rectangle.Width, rectangle.Height) / 2) : _circle;

                // Middle items get square corners, and a lone item is rounded on all corners. The
                // first and last items pass round and 0 in opposite patterns to the four-value
                // overload and are narrowed by one pixel. That narrowed rectangle is also what
                // gets stored for hit-testing.
                if (item != last && item != first)
                    path = rectangle.GetRoundPath(0);
                else if (Buttons.Count == 1)
                    path = rectangle.GetRoundPath(round);
                else if (first == item)
                {
                    rectangle.Width--;
                    path = rectangle.GetRoundPath(round, 0, round, 0);
                }
                else
                {
                    rectangle.Width--;
                    path = rectangle.GetRoundPath(0, round, 0, round);
                }

                using (var brush = new SolidBrush(GetFocusColor(rectangle, item)))
                {
                    e.Graphics.FillPath(brush, path);
                }
                // The path is not in a using block, so it is released here after filling.
                path.Dispose();

                // Content is positioned from x and the item's full Width, not from the narrowed
                // rectangle.
                DrawTextAndIcon(e.Graphics, item, x);

                x += item.Width;

                rectangleDic[item] = rectangle;
            }
            // Keeps Width equal to the painted total while AutoSize is on, so item width changes
            // take effect at the next paint.
            if (x > 0 && AutoSize)
                Width = x;
        }

        /// <summary>
        /// 获取按下按钮时的颜色
        /// </summary>
        /// <param name="rec"></param>
        /// <param name="button"></param>
        /// <returns></returns>
        private Color GetFocusColor(Rectangle rec, ButtonGroupItem button)
        {
            // The checks run in order, so a disabled item or control never shows hover or press
            // shading. The alpha values come from Convert.ToInt32 rounding to even: 127.5 becomes
            // 128 for disabled, 25.5 becomes 26 for pressed under the cursor, and 51 is used for
            // hover.
            var backColor = button.BackColor;
            if (!button.Enabled || !Enabled)  //禁用为灰白一些
                backColor = ColorExtension.Blend(button.BackColor, Color.FromArgb(Convert.ToInt32(255 * 0.5), Color.White));
            else if (rec.Contains(point) && clickButton == button) //控制不动的情况下,鼠标上下移动会变化
                backColor = ColorExtension.Blend(button.BackColor, Color.FromArgb(Convert.ToInt32(0.1 * 255), Color.Black));
            else if (rec.Contains(point)) //鼠标上下移动会变化
                backColor = ColorExtension.Blend(button.BackColor, Color.FromArgb(Convert.ToInt32(0.2 * 255), Color.White));

            return backColor;
        }

        /// <summary>
        /// 绘制文本和图片
        /// </summary>
        private void DrawTextAndIcon(Graphics graphics, ButtonGroupItem button, int x)
        {
            // Draws into an off-screen bitmap one item wide and the control's height, then copies
            // it to x, so content wider than the item is cut off at its edges.
            int item_x = 0;
            Size text_size = new Size();

            Size icon_size = new Size();
            // The icon is capped at the font height; a 32x32 image with a 17-pixel font draws at
            // 17x17.
            if (button.Image != null)
                icon_size = new Size(Math.Min(button.Image.Width, Font.Height), Math.Min(button.Image.Height, Font.Height));

            if (!string.IsNullOrEmpty(button.Text))
                text_size = TextRenderer.MeasureText(button.Text, Font);


            //居中显示
            item_x = (button.Width - icon_size.Width - text_size.Width) / 2;

            var bmp = new Bitmap(button.Width, Height);

            var gra = Graphics.FromImage(bmp);
            gra.SmoothingMode = SmoothingMode.AntiAlias;
            gra.InterpolationMode = InterpolationMode.HighQualityBicubic;
            gra.CompositingQuality = CompositingQuality.HighQuality;
            gra.TextRenderingHint = TextRenderingHint.AntiAlias;

            // Only ImageBeforeText puts the icon first; every other value draws the text first.
            if (button.TextImageRelation == TextImageRelation.ImageBeforeText)
            {
                IconShow();
                TextShow();
            }
            else
            {
                TextShow();
                IconShow();
            }

            void TextShow()
            {
                //绘制文本
                if (!string.IsNullOrEmpty(button.Text))
                {
                    var textRectangle = new Rectangle(item_x, (Height - text_size.Height) / 2, text_size.Width, text_size.Height);
                    using (var brush = new SolidBrush(this.ForeColor))
                    {
                        StringFormat strFormat = new StringFormat();
                        strFormat.Alignment = StringAlignment.Center;
                        strFormat.LineAlignment = StringAlignment.Center;
                        gra.DrawString(button.Text, Font, brush, textRectangle, strFormat);
                        strFormat.Dispose();
                    }

                    // Advances the cursor so the icon, if drawn next, sits right after the text.
                    item_x += text_size.Width;
                }
            }

            void IconShow()
            {
                //绘制图片
                if (button.Image != null)
                {
                    gra.DrawImage(button.Image, new Rectangle(item_x, (Height - icon_size.Height) / 2, icon_size.Width, icon_size.Height));

                    item_x += icon_size.Width;
                }
            }


            // The bitmap is placed at the item's left edge, full control height.
            graphics.DrawImage(bmp, new Rectangle(x, 0, button.Width, Height));
            gra.Dispose();
            bmp.Dispose();
        }

        #region 事件处理
        protected override void OnMouseMove(MouseEventArgs e)
        {
            // Repaints on every move so GetFocusColor can shade the item under the new position.
            point = e.Location;
            Invalidate();
            base.OnMouseMove(e);
        }
        protected override void OnMouseLeave(EventArgs e)
        {
            // Resets to the off-control marker so no item stays highlighted.
            point.X = -1;
            point.Y = -1;
            Invalidate();
            base.OnMouseLeave(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // A left press on an item returns before base.OnMouseDown, so MouseDown subscribers do
            // not see presses that land on items.
            if (e.Button == MouseButtons.Left)
            {
                foreach (var item in rectangleDic)
                {
                    if (item.Value.Contains(e.Location))
                    {
                        clickButton = item.Key;
                        Invalidate();
                        return;
                    }
                }
            }
            base.OnMouseDown(e);
        }
        protected override void OnMouseUp(MouseEventArgs e)
        {
            // Taken and cleared first, so any release ends the pressed state, whatever the button
            // and wherever it happens.
            var pressed = clickButton;
            clickButton = null;
            if (e.Button == MouseButtons.Left)
            {
                foreach (var item in rectangleDic)
                {
                    if (item.Value.Contains(e.Location))
                    {
                        // The click is raised only for an enabled button that was pressed and is
                        // released on.
                        if (item.Key == pressed && item.Key.Enabled)
                            ItemClicked?.Invoke(this, new ButtonGroupEventArgs(item.Key));
                        Invalidate();
                        return;
                    }
                }
            }
            // Reached only when the release is not a left release over an item; such releases skip
            // the MouseUp event.
            base.OnMouseUp(e);
        }
        #endregion
    }
}
