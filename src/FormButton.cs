/*
 * Holds the settings for one skinned button: images for the normal, hover and pressed states, plus
 * a name, size, visibility and tooltip text. The attributes describe these properties to the
 * designer's property grid.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;

namespace Elvalia.Forms.Skin
{
    public class FormButton
    {
        [Browsable(true)]
        [Description("设置或返回默认显示图像。")]
        [DefaultValue(null)]
        public Image Normal { get; set; }

        [Browsable(true)]
        [Description("设置或返回鼠标移过时显示的图像。")]
        [DefaultValue(null)]
        public Image Hover { get; set; }

        [Browsable(true)]
        [Description("设置或返回鼠标按下后显示的图像。")]
        [DefaultValue(null)]
        public Image Down { get; set; }

        [RefreshProperties(RefreshProperties.All)]
        public string Name { get; set; }

        /// <summary>
        /// The DefaultValue text must match the initializer, 28 by 20, so the designer treats an
        /// untouched size as default.
        /// </summary>
        [DefaultValue(typeof(Size), "28, 20"),]
        public Size Size { get; set; } = new Size(28, 20);

        [DefaultValue(true)]
        public bool Visible { get; set; } = true;

        public string ToolTip { get; set; }
    }
}
