/*
 * Describes one button of a ButtonGroup: its width, text, optional image and image placement,
 * enabled state, tag and colour. BackColor resolves in two steps: an explicitly set colour wins,
 * and an unset one falls back to a theme colour chosen by ThemeStyle. ShouldSerializeBackColor and
 * ResetBackColor let the designer tell these two cases apart. The item raises no change
 * notifications, so ButtonGroup picks up edits only the next time it paints.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Elvalia.Forms.Skin
{
    /// <summary>
    /// 表示 ButtonGroup 中的按钮组项
    /// </summary>
    public class ButtonGroupItem
    {
        /// <summary>
        /// default(Color) here means no explicit colour, so the theme decides.
        /// </summary>
        private Color _backColor;
        /// <summary>
        /// 获取或设置按钮宽度
        /// </summary>
        [Category("样式")]
        [Description("获取或设置按钮宽度")]
        [DefaultValue(75)]
        public int Width { get; set; } = 75;

        /// <summary>
        /// 获取或设置包含有关控件的数据的对象
        /// </summary>
        [Category("数据")]
        [Description("获取或设置包含有关控件的数据的对象")]
        [DefaultValue(null)]
        public object Tag
        {
            get; set;
        }

        /// <summary>
        /// 获取/设置一个值，该值指示控件是否可以对用户交互作出响应。
        /// </summary>
        [Category("样式")]
        [Description("获取或设置一个值，该值指示控件是否可以对用户交互作出响应。")]
        [Localizable(true)]
        [DefaultValue(true)]
        public bool Enabled { get; set; } = true;

        /// <summary>
        /// 获取/设置控件的名称
        /// </summary>
        [Category("样式")]
        [Description("控件的名称")]
        [DefaultValue(null)]
        public string Name
        {
            get; set;
        }

        /// <summary>
        /// 控件的图片
        /// </summary>
        [Category("外观")]
        [Description("控件的名称")]
        [DefaultValue(null)]
        public Image Image
        {
            get; set;
        }

        /// <summary>
        /// 控件的文本值
        /// </summary>
        [Category("外观")]
        [Description("获取或设置按钮文本")]
        [DefaultValue(null)]
        public string Text
        {
            get; set;
        }

        /// <summary>
        /// 按钮的背景色
        /// </summary>
        [Category("外观")]
        [Description("获取或设置控件的背景色")]
        [DefaultValue(typeof(DefaultTheme), "Primary")]
        public Color BackColor
        {
            get
            {
                Color bc = _backColor;
                // A colour set explicitly, even Color.White, is returned as is. With nothing set
                // and ThemeStyle Success, each read returns Configuration.DefaultTheme.Success at
                // that moment.
                if (bc == default(Color))
                {
                    switch (ThemeStyle)
                    {
                        case ThemeStyleEnum.Default:
                            bc = Color.White;
                            break;
                        case ThemeStyleEnum.Primary:
                            bc = Configuration.DefaultTheme.Primary;
                            break;
                        case ThemeStyleEnum.Success:
                            bc = Configuration.DefaultTheme.Success;
                            break;
                        case ThemeStyleEnum.Info:
                            bc = Configuration.DefaultTheme.Info;
                            break;
                        case ThemeStyleEnum.Warning:
                            bc = Configuration.DefaultTheme.Warning;
                            break;
                        case ThemeStyleEnum.Danger:
                            bc = Configuration.DefaultTheme.Danger;
                            break;
                    }
                }
                return bc;
            }
            set => _backColor = value;
        }

        /// <summary>
        /// 表示组件的样式
        /// </summary>
        private ThemeStyleEnum _themeStyle = ThemeStyleEnum.Primary;

        /// <summary>
        /// 获取或设置组件的主题样式。
        /// </summary>
        [Category("样式")]
        [Description("获取或设置组件的主题样式。")]
        [DefaultValue(typeof(ThemeStyleEnum), "Primary")]
        public ThemeStyleEnum ThemeStyle
        {
            get { return _themeStyle; }
            set
            {
                // Only stores the value; nothing repaints until the owning control next paints.
                if (_themeStyle != value)
                {
                    _themeStyle = value;
                }
            }
        }

        /// <summary>
        /// 图标在右边显示,此属性只有在同时显示Text与Icon时有效
        /// </summary>
        [Category("外观")]
        [Description("图标在右边显示,此属性只有在同时显示Text与Icon时有效")]
        [DefaultValue(typeof(TextImageRelation),"TextBeforeImage")]
        public TextImageRelation TextImageRelation { get; set; } = TextImageRelation.TextBeforeImage;


        /// <summary>
        /// The designer writes BackColor only when it was set explicitly, and reset returns it to
        /// the ThemeStyle fallback.
        /// </summary>
        protected bool ShouldSerializeBackColor() => _backColor != default(Color);
        protected void ResetBackColor()
        {
            _backColor = default(Color);
        }
    }
}
