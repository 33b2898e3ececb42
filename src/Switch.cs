/*
 * A toggle switch painted as a rounded track with a white knob that sits left when unchecked and
 * right when checked. A click flips Checked, and each property setter repaints. Circle and
 * Interval are clamped to the current size when set, and a resize can only lower the stored corner
 * radius.
 */
using Elvalia.Forms.Win32API;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;

namespace Elvalia.Forms.Skin
{
    public class Switch : Control, ISkinControl
    {
        int _circle;
        Color _backColor = Configuration.DefaultTheme.Info;
        bool _checked;
        Color _selectedColor = Configuration.DefaultTheme.Success;
        int _interval = 2;

        public Switch()
        {
            this.InitializeComponent();
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.ResizeRedraw, true);
            base.BackColor = Color.Transparent;
        }
        void InitializeComponent()
        {
            this.SuspendLayout();
            Name = "Switch";
            this.Size = new Size(48, 23);
            this.ResumeLayout(false);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            RefreshCircle();
            base.OnSizeChanged(e);
        }

        void RefreshCircle()
        {
            // Resizing only ever lowers the radius, to at most half the smaller side. Radius 20 on
            // a 48 x 23 switch becomes 11, and growing the control back does not restore 20.
            _circle = Math.Min(Math.Min(this.Height, this.Width) / 2, _circle);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            int circle = _circle;
            if (Height <= 0 || !(Width > 0)) return;
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;//使绘图质量最高，即消除锯齿
            e.Graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
            var rectangle = new Rectangle(0, 0, this.Width - 1, this.Height - 1);
            // A disabled switch keeps its colour but blends it with half-transparent white, which
            // pales it.
            Color backcolor = Checked ? SelectedColor : UnselectedColor;
            if (!this.Enabled)
            {
                backcolor = backcolor.Blend(Color.FromArgb(128, Color.White));
            }

            using (var brush = new SolidBrush(backcolor))
            {
                var path = rectangle.GetRoundPath(circle);
                e.Graphics.FillPath(brush, path);
                path.Dispose();
            }
            // The knob is a square of side Height - 2 * Interval. At 48 x 23 with Interval 2 that
            // gives 19, drawn as 18 px at (26, 2) when checked or at (2, 2) when not. At 1 px or
            // less no knob is drawn.
            var sheight = Height - Interval * 2;
            if (sheight <= 1) return;
            using (var brush = new SolidBrush(Color.White))
            {
                Rectangle drawRectangle = default(Rectangle);
                if (Checked) drawRectangle = new Rectangle(Width - Interval - sheight - 1, Height - sheight - Interval, sheight - 1, sheight - 1);
                else drawRectangle = new Rectangle(Interval, Interval, sheight - 1, sheight - 1);
                // The knob's corner radius is capped at half its width, so a large Circle gives a
                // round knob.
                var pieceCircle = Math.Min(drawRectangle.Width / 2, circle);
                var path = drawRectangle.GetRoundPath(pieceCircle);
                e.Graphics.FillPath(brush, path);
                path.Dispose();
            }
        }
        protected override void OnClick(EventArgs e)
        {
            // Each click flips the state; the Checked setter already repaints.
            Checked = !Checked;
            Invalidate();
            base.OnClick(e);
        }

        protected override Size DefaultSize
        {
            get => new Size(48, 23);
        }

        [Category("样式"), Description("获取或设置未选中时背景色")]
        [System.ComponentModel.DefaultValue(typeof(Color), "144, 147, 153")]
        public Color UnselectedColor
        {
            get => _backColor;
            set
            {
                _backColor = value;
                Invalidate();
            }
        }
        [Category("样式"), Description("选中时背景色")]
        [System.ComponentModel.DefaultValue(typeof(Color), "103, 194, 58")]
        public Color SelectedColor
        {
            get => _selectedColor; set
            {
                _selectedColor = value;
                Invalidate();
            }
        }

        [Category("样式"), Description("圆角的程度(不能查过自身高度的一半)")]
        [System.ComponentModel.DefaultValue(0)]
        public int Circle
        {
            get => _circle;
            set
            {
                if (value != _circle)
                {
                    // Negative values become 0, and values above half the smaller side are cut to
                    // it. The equality test runs before clamping, so a value equal to the current
                    // radius skips the repaint.
                    value = Math.Max(value, 0);
                    int maxHeight = Math.Min(Height, Width) / 2;
                    if (value > maxHeight) value = maxHeight;
                    _circle = value;
                    Invalidate();
                }
            }
        }

        [Category("样式"), Description("间隔"), System.ComponentModel.DefaultValue(2)]
        public int Interval
        {
            get => _interval;
            set
            {
                if (value != _interval)
                {
                    value = Math.Max(value, 0);
                    // Interval is limited to half the height, so the knob side Height - 2 *
                    // Interval cannot go negative.
                    _interval = Math.Min(Height / 2, value);

                    Invalidate();
                }
            }
        }
        [Category("样式"), Description("获取或设置一个值，该值指示 System.Windows.Forms.CheckBox 是否处于选中状态。")]
        [System.ComponentModel.DefaultValue(false)]
        public bool Checked
        {
            get => _checked; set
            {
                _checked = value;
                Invalidate();
            }
        }
    }
}
