/*
 * Extensions giving a color's RGB with a fixed alpha.
 */
using System;
using System.Drawing;

namespace Elvalia.Forms.Skin.Controls.Theme {
  public static class ColorExpand {
    public static Color Get51Transparent(this Color color) {
      return Color.FromArgb(51, color);
    }

    public static Color Get30Transparent(this Color color) {
      // Alpha is 51 * 0.5 = 25.5, which Convert.ToInt32 rounds to even, giving 26.
      return Color.FromArgb(Convert.ToInt32(51 * 0.5), color);
    }
  }
}
