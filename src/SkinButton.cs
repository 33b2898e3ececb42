/*
 * A button control that paints itself from a theme style, its mouse state and a loading flag, and
 * implements IButtonControl so a form can use it as its accept or cancel button. Mouse handlers
 * set the pressed and hovered flags and invalidate. OnPaint reads those flags together with
 * Loading, Enabled, Plain, ThemeStyle and the notify-default flag to pick background, border and
 * text colours, then fills a rounded path and centres the icon and text. BackColor and ForeColor
 * fall back to theme colours while their fields are Color.Empty, and Loading disables the button
 * and animates a spinner icon through ImageAnimator.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Elvalia.Forms.Skin
{
    /// <summary>
    /// 自绘制style样式按钮
    /// <para>为Form.DialogResult提供支持</para>
    /// </summary>
    public class SkinButton : Control, IButtonControl, ISkinControl
    {
        /// <summary>
        /// True while the left button is held down over the button; set in OnMouseDown and cleared
        /// in OnMouseUp.
        /// </summary>
        private bool down_status = false;
        /// <summary>
        /// True while the cursor is over the button; drives the hover colours.
        /// </summary>
        private bool enter_status = false;

        public SkinButton()
        {
            this.InitializeComponent();
            // Transparent background support is what allows the base BackColor to be set to
            // Transparent below; double buffering with all painting in WM_PAINT avoids a separate
            // background erase.
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.Selectable, true);
            // This sets the framework's own colour; the fill that gets drawn comes from the
            // BackColor declared below, which hides this one.
            base.BackColor = Color.Transparent;
        }
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // SkinButton
            // 
            this.Name = "SkinButton";
            this.Size = new System.Drawing.Size(75, 23);
            this.ResumeLayout(false);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            e.Graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
            e.Graphics.CompositingQuality = CompositingQuality.HighQuality;

            // One pixel smaller than the control, so the border path stays inside the drawable
            // area.
            Rectangle rect = new Rectangle(0, 0, this.Width - 1, this.Height - 1);
            Color backColor = this.BackColor;
            Color borderColor = Configuration.DefaultTheme.BorderBase;
            Color foreColor = this.ForeColor;


            // States are checked in order: loading or disabled, then pressed, then hovered or
            // default, then normal, and only the first that applies changes colours. Loading or
            // disabled only lightens the fill with white at alpha 128.
            if (loading || !this.Enabled)
            {
                backColor = ColorExtension.Blend(this.BackColor, Color.FromArgb((int)Math.Floor(256 * 0.5), Color.White));
            }
            else
            {
                if (down_status)
                {
                    backColor = ColorExtension.Blend(this.BackColor, Color.FromArgb((int)Math.Floor(255 * 0.1), Color.Black));
                    // When pressed, the Default style uses a darkened theme primary for both text
                    // and border; the fill is white for Plain and a light primary tint otherwise.
                    if (this.ThemeStyle == ThemeStyleEnum.Default)
                    {
                        borderColor = ColorExtension.Blend(Configuration.DefaultTheme.Primary, Color.FromArgb((int)Math.Floor(255 * 0.1), Color.Black));
                        foreColor = borderColor;
                        if (this.Plain) backColor = Color.White;
                        else backColor = ColorExtension.Blend(Color.White, Color.FromArgb((int)Math.Floor(255 * 0.1), Configuration.DefaultTheme.Primary));
                    }
                    else
                    {
                        // Coloured styles press to a darker fill, with the border matching it.
                        borderColor = backColor;
                    }
                }
                else if (enter_status || notifyDefault)
                {
                    // Hovered, or being the form's default button: the Default style turns the
                    // text primary and changes either only the border (Plain) or the fill and
                    // border to primary tints; coloured styles lighten the fill unless Plain and
                    // make the border match it.
                    if (this.ThemeStyle == ThemeStyleEnum.Default)
                    {
                        foreColor = Configuration.DefaultTheme.Primary;
                        if (this.Plain) borderColor = Configuration.DefaultTheme.Primary;
                        else
                        {
                            backColor = ColorExtension.Blend(Color.White, Color.FromArgb(Convert.ToInt32(255 * 0.1), Configuration.DefaultTheme.Primary));
                            borderColor = ColorExtension.Blend(Color.White, Color.FromArgb((int)Math.Floor(255 * 0.3), Configuration.DefaultTheme.Primary));
                        }
                    }
                    else
                    {
                        if (!this.Plain) backColor = ColorExtension.Blend(this.BackColor, Color.FromArgb((int)Math.Floor(255 * 0.2), Color.White));
                        borderColor = backColor;
                    }
                }
                else
                {
                    // Normal state: Plain coloured styles invert, so the text takes the theme
                    // colour, the border a 40% tint and the fill a 10% tint over white; solid
                    // coloured styles use the fill as the border; the Default style keeps its
                    // BackColor, BorderBase border and ForeColor.
                    if (this.Plain)
                    {
                        if (this.ThemeStyle != ThemeStyleEnum.Default)
                        {
                            foreColor = backColor;
                            borderColor = ColorExtension.Blend(Color.White, Color.FromArgb((int)Math.Floor(255 * 0.4), backColor));
                            backColor = ColorExtension.Blend(Color.White, Color.FromArgb((int)Math.Floor(255 * 0.1), backColor));
                        }
                    }
                    else
                    {
                        if (this.ThemeStyle != ThemeStyleEnum.Default)
                        {
                            borderColor = backColor;
                        }
                    }
                }
            }
            // 背景
            GraphicsPath graphicsPath = null;
            using (SolidBrush backBrush = new SolidBrush(backColor))
            {
                // Round takes precedence over Circle; with neither set, GetRoundPath gets a radius
                // of 0.
                if (Round)
                {
                    graphicsPath = rect.GetRoundPath();
                }
                else if (Circle > 0)
                {
                    graphicsPath = rect.GetRoundPath(Circle);
                }
                else graphicsPath = rect.GetRoundPath(0);
                e.Graphics.FillPath(backBrush, graphicsPath);
            }
            // A transparent border colour skips the outline; the same path serves fill and border
            // and is disposed afterwards.
            if (borderColor != Color.Transparent)
            {
                using (Pen borderPen = new Pen(borderColor))
                {
                    e.Graphics.DrawPath(borderPen, graphicsPath);
                }
            }
            graphicsPath.Dispose();
            // 绘制结果：左侧是图标，右侧是文本，如图标与文本居中显示
            Image icon = this.Image;
            if (loading) icon = loadIcon;
            Size icon_size = new Size();
            Size text_size = new Size();
            // Each icon dimension is capped at the font height, and a larger image is scaled into
            // that box.
            if (icon != null) icon_size = new Size(Math.Min(icon.Width, this.Font.Height), Math.Min(icon.Height, this.Font.Height));
            if (!string.IsNullOrEmpty(this.Text)) text_size = TextRenderer.MeasureText(this.Text, this.Font);
            // Example: a width of 75 gives a rect width of 74; a 16-pixel icon plus the 4-pixel
            // gap plus 30-pixel text make 50, so content starts at (74 - 50) / 2 = 12. The gap is
            // added only when both icon and text are present.
            var horizontal_width = icon_size.Width + ((icon_size != default && text_size != default) ? 4 : 0) + text_size.Width;
            var left = rect.Left + (rect.Width - horizontal_width) / 2;
            // IconOnRight draws the text first, so the icon ends up right of it; the loading spinner
            // always comes before the text.
            if (!IconOnRight || loading)
            {
                DrawIcon();
                DrawText();
            }
            else
            {
                // With IconOnRight true, its default, the text goes at 12 and the icon at 12 + 30
                // + 4 = 46.
                DrawText();
                DrawIcon();
            }
            void DrawText()
            {
                if (!string.IsNullOrEmpty(this.Text))
                {
                    TextRenderer.DrawText(e.Graphics, this.Text, this.Font, new Rectangle(left, rect.Y, this.Width - left, rect.Height), foreColor, Color.Transparent, TextFormatFlags.VerticalCenter);
                    // Moves past the text and the gap, so an icon drawn next sits to its right.
                    left += text_size.Width + 4;
                }
            }
            void DrawIcon()
            {
                if (icon != null)
                {
                    // rect is reused as the icon box once background and border are drawn; the
                    // icon is centred vertically on the whole control height.
                    rect = new Rectangle(left, (Height - icon_size.Height) / 2, icon_size.Width, icon_size.Height);
                    e.Graphics.DrawImage(icon, rect, new Rectangle(0, 0, icon.Width, icon.Height), GraphicsUnit.Pixel);
                    left += icon_size.Width + 4;
                }
            }

        }
        protected override void OnMouseClick(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // A left click gives the button focus, which the Selectable style set in the
                // constructor allows.
                this.Select();
            }
            base.OnMouseClick(e);
        }
        /// <summary>
        /// 引发 MouseEnter 事件。
        /// </summary>
        /// <param name="e">包含事件数据的 System.EventArgs。</param>
        protected override void OnMouseEnter(EventArgs e)
        {
            enter_status = true;
            this.Invalidate();
            base.OnMouseEnter(e);
        }

        /// <summary>
        /// 引发 MouseDown 事件。
        /// </summary>
        /// <param name="e">一个 System.Windows.Forms.MouseEventArgs，其中包含事件数据。</param>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                down_status = true;
                this.Invalidate();
            }
            base.OnMouseDown(e);
        }

        /// <summary>
        /// 引发 MouseLeave 事件。
        /// </summary>
        /// <param name="e">一个 System.EventArgs，它包含事件数据。</param>
        protected override void OnMouseLeave(EventArgs e)
        {
            enter_status = false;
            this.Invalidate();
            base.OnMouseLeave(e);
        }
        /// <summary>
        /// Fires the Click event
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            // The form's DialogResult is set before Click handlers run, so a handler can still
            // change it, as with a Windows Forms Button.
            Form parentForm = this.FindForm();

            if (parentForm != null)
                parentForm.DialogResult = this.DialogResult;

            base.OnClick(e);
        }

        /// <summary>
        /// 引发 MouseUp 事件。
        /// </summary>
        /// <param name="e">一个 System.Windows.Forms.MouseEventArgs，其中包含事件数据。</param>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                down_status = false;
                this.Invalidate();
            }
            base.OnMouseUp(e);
        }
        #region IButtonControl Members

        /// <summary>
        /// Copied to the parent form in OnClick; None by default.
        /// </summary>
        [Category("样式"), Description("获取或设置单击按钮时返回给父窗体的值。"), DefaultValue(typeof(DialogResult), "None")]
        public DialogResult DialogResult { get; set; } = DialogResult.None;

        /// <summary>
        /// The form calls this when the button becomes or stops being its default button; the flag
        /// makes the button paint with its hover look.
        /// </summary>
        public void NotifyDefault(bool value)
        {
            notifyDefault = value;
            this.Invalidate();
        }
        public void PerformClick()
        {
            // Like a mouse click, it does nothing while the button is disabled or loading.
            if (this.Enabled && !loading)
                OnClick(System.EventArgs.Empty);
        }
        #endregion

        #region Fields

        /// <summary>
        /// Color.Empty means no explicit colour, so the getters fall back to theme colours and the
        /// designer does not serialise the value.
        /// </summary>
        private Color _backColor = Color.Empty;
        private Color _foreColor = Color.Empty;

        #endregion

        #region Properties
        protected bool ShouldSerializeBackColor()
        {
            return _backColor != Color.Empty;
        }
        protected void ResetBackColor()
        {
            this._backColor = Color.Empty;
        }
        protected bool ShouldSerializeForeColor()
        {
            return _foreColor != Color.Empty;
        }
        protected void ResetForeColor()
        {
            this._foreColor = Color.Empty;
        }
        /// <summary>
        /// 用户控件的前景色，默认返回Configuration.DefaultTheme.RegularText
        /// </summary>
        public override Color ForeColor
        {
            get
            {
                // An explicit colour wins; otherwise the Default style uses RegularText, the five
                // coloured styles use white, and any other value keeps the control default.
                Color actualColor = Control.DefaultForeColor;
                if (this._foreColor != Color.Empty)
                    actualColor = this._foreColor;
                else
                {
                    switch (this.ThemeStyle)
                    {
                        case ThemeStyleEnum.Default:
                            actualColor = Configuration.DefaultTheme.RegularText;
                            break;
                        case ThemeStyleEnum.Primary:
                        case ThemeStyleEnum.Success:
                        case ThemeStyleEnum.Info:
                        case ThemeStyleEnum.Warning:
                        case ThemeStyleEnum.Danger:
                            actualColor = Color.White;
                            break;
                    }
                }
                return actualColor;
            }
            set => _foreColor = value;
        }
        // 按钮的圆角程度
        private int _circle = 0;
        [Category("样式"), Description("按钮的圆角程度（不能超过控件高度的一半）。"), DefaultValue(0)]
        public int Circle
        {
            get
            {
                return _circle;
            }
            set
            {
                if (_circle != value)
                {
                    // The radius is checked against the height at the time it is set: a height of
                    // 23 caps it at 11.
                    if (value > Height / 2) _circle = Height / 2;
                    else _circle = value;
                    Invalidate();
                }
            }
        }
        private bool round;
        [Category("样式"), Description("是否开启圆角按钮，如果为true则 Circle 属性设置无效"), DefaultValue(false)]
        public bool Round
        {
            get
            {
                return round;
            }
            set
            {
                if (round != value)
                {
                    round = value;
                    Invalidate();
                }
            }
        }
        #region Loading

        /// <summary>
        /// Animated spinner drawn in place of Image while loading.
        /// </summary>
        Image loadIcon = Elvalia.Forms.Skin.Properties.Resources.btn_loding;
        /// <summary>
        /// Kept so StopAnimate receives the same delegate that Animate was given.
        /// </summary>
        EventHandler loadIconFrameChanged;
        /// <summary>
        /// Set through NotifyDefault and painted like hover.
        /// </summary>
        bool notifyDefault;
        private bool loading = false;
        /// <summary>
        /// 是否是加载状态
        /// </summary>
        [Category("样式"), Description("是否加载中状态。"), DefaultValue(false)]
        public bool Loading
        {
            get
            {
                return this.loading;
            }
            set
            {
                // An unchanged value returns early, so the animation starts or stops once per
                // change.
                if (loading == value) return;
                this.loading = value;
                if (value)
                {
                    // Disabling blocks mouse clicks, and painting treats loading like disabled.
                    this.Enabled = false;
                    // A non-animated image is still drawn, just without frame updates.
                    if (ImageAnimator.CanAnimate(loadIcon))
                    {
                        lock (loadIcon)
                        {
                            // The animation callback redraws the button on each frame, until
                            // Loading is cleared.
                            ImageAnimator.Animate(loadIcon, loadIconFrameChanged = (sender, _) =>
                            {
                                ImageAnimator.UpdateFrames(loadIcon);
                                this.Invalidate();
                            });
                        }
                    }
                }
                else
                {
                    ImageAnimator.StopAnimate(loadIcon, loadIconFrameChanged);
                    // Clearing Loading enables the button whatever its state was before loading
                    // started.
                    this.Enabled = true;
                    this.Invalidate();
                }
            }
        }
        #endregion
        #region 重写Control基类属性
        /// <summary>
        /// Declared with new, so it hides rather than overrides Control.BackColor: code holding the
        /// button as a Control reads the base Transparent value, while OnPaint reads this one.
        /// </summary>
        public new Color BackColor
        {
            get
            {
                Color actualColor = _backColor;
                // Empty falls back by theme: white for Default and the matching theme colour for
                // the others.
                if (actualColor == Color.Empty)
                {
                    switch (this.ThemeStyle)
                    {
                        case ThemeStyleEnum.Default:
                            actualColor = Color.White;
                            break;
                        case ThemeStyleEnum.Primary:
                            actualColor = Configuration.DefaultTheme.Primary;
                            break;
                        case ThemeStyleEnum.Success:
                            actualColor = Configuration.DefaultTheme.Success;
                            break;
                        case ThemeStyleEnum.Info:
                            actualColor = Configuration.DefaultTheme.Info;
                            break;
                        case ThemeStyleEnum.Warning:
                            actualColor = Configuration.DefaultTheme.Warning;
                            break;
                        case ThemeStyleEnum.Danger:
                            actualColor = Configuration.DefaultTheme.Danger;
                            break;
                    }
                }
                return actualColor;
            }
            set
            {
                _backColor = value;
                Invalidate();
            }
        }

        // 值
        [Category("样式"), Description("获取或设置与此控件关联的文本。"), DefaultValue("")]
        public override string Text { get => base.Text; set { base.Text = value; Invalidate(); } }
        // 默认大小
        protected override System.Drawing.Size DefaultSize
        {
            get
            {
                // Matches the size set in InitializeComponent.
                return new Size(75, 23);
            }
        }
        #endregion
        #region 按钮样式
        // 要显示的图像
        [Category("样式"), Description("获取或设置按钮的显示图像。"), DefaultValue(null)]
        public Image Image { get; set; }

        // 按钮的配色方案
        private ThemeStyleEnum _themeStyle = ThemeStyleEnum.Primary;
        [Category("样式"), Description("获取或设置组件的主题样式。"), DefaultValue(typeof(ThemeStyleEnum), "Primary")]
        public ThemeStyleEnum ThemeStyle
        {
            get
            {
                return _themeStyle;
            }
            set
            {
                if (_themeStyle != value)
                {
                    _themeStyle = value;
                    Invalidate();
                }
            }
        }
        // 按钮中图标的位置
        private bool _iconOnRight = true;
        [Category("样式"), Description("图标在右边显示,此属性只有在同时显示Text与Icon时有效"), DefaultValue(true)]
        public bool IconOnRight
        {
            get
            {
                return _iconOnRight;
            }
            set
            {
                // Matters only when both an image and text are shown, and is ignored while
                // loading.
                _iconOnRight = value;
                Invalidate();
            }
        }
        // 是否是朴素按钮
        [DefaultValue(false), Category("样式"), Description("获取或设置是否为朴素按钮。")]
        public bool Plain { get; set; }
        #endregion
        #endregion
    }
}
