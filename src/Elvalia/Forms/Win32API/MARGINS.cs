/*
 * Four integer margin widths in the order left, right, top, bottom.
 */
namespace Elvalia.Forms.Win32API {
  public struct MARGINS {
    public int leftWidth;
    public int rightWidth;
    public int topHeight;
    public int bottomHeight;
  }
}
