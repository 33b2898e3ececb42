/*
 * Supplies a fixed color palette through ITheme. Each property builds its color from red, green
 * and blue components on every read, so nothing is stored and any property can be read at any
 * time. The five status colors, three text shades, the placeholder tint, four border shades and
 * the black and white backgrounds are all opaque; Background alone is transparent.
 */
using System.Drawing;

namespace Elvalia.Forms.Skin
{

    public class DefaultTheme : ITheme
    {
        #region ITheme 成员

        public Color Primary => Color.FromArgb(64, 158, 255);

        public Color Success => Color.FromArgb(103, 194, 58);

        public Color Warning => Color.FromArgb(230, 162, 60);

        public Color Danger => Color.FromArgb(245, 108, 108);

        public Color Info => Color.FromArgb(144, 147, 153);

        public Color PrimaryText => Color.FromArgb(48, 49, 51);

        public Color RegularText => Color.FromArgb(96, 98, 102);

        public Color SecondaryText => Color.FromArgb(144, 147, 153);

        public Color Placeholder => Color.FromArgb(192, 196, 204);

        public Color BorderBase => Color.FromArgb(220, 223, 230);

        public Color BorderLight => Color.FromArgb(228, 231, 237);

        public Color BorderLighter => Color.FromArgb(228, 231, 237);

        public Color BorderExtralight => Color.FromArgb(235, 238, 245);

        public Color BackgroundB => Color.FromArgb(0, 0, 0);

        public Color BackgroundW => Color.FromArgb(255, 255, 255);

        public Color Background => Color.Transparent;

        #endregion
    }
}
