using System;
using System.Drawing;

namespace Elvalia.Forms.Skin
{
    public static class ColorExtension
    {
        /// <summary>
        /// Puts parentColor over baseColor: the base weight shrinks by the top alpha, e.g. both
        /// alpha 128 gives 128 + 64 = 192.
        /// </summary>
        public static Color Blend(this Color baseColor, Color parentColor)
        {
            float fA = parentColor.A;
            // An opaque top colour leaves nothing of the base.
            float bA = baseColor.A - (fA * baseColor.A / 255);
            float am = fA + bA;
            // Nothing shows through when both colours are fully transparent.
            if (am == 0) return baseColor;
            int r = Convert.ToInt32((fA * parentColor.R + bA * baseColor.R) / am);
            int g = Convert.ToInt32((fA * parentColor.G + bA * baseColor.G) / am);
            int b = Convert.ToInt32((fA * parentColor.B + bA * baseColor.B) / am);
            int a = Math.Min(Convert.ToInt32(am), 255);
            return Color.FromArgb(a, r, g, b);
        }
    }
}
