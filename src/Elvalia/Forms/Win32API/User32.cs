using System;
using System.Runtime.InteropServices;
using Elvalia.Forms.Skin;

namespace Elvalia.Forms.Win32API {
  /// <summary>
  /// user32.dll functions used to draw and scroll in the non-client area.
  /// </summary>
  internal static class User32 {
    [DllImport("user32.dll")]
    public static extern IntPtr GetWindowDC(IntPtr hWnd);

    [DllImport("user32.dll")]
    public static extern int ReleaseDC(int hWnd, int hDC);

    [DllImport("user32.dll")]
    public static extern IntPtr SetCapture(IntPtr hWnd);

    [DllImport("user32.dll")]
    public static extern bool ReleaseCapture();

    [DllImport("user32.dll")]
    public static extern bool GetScrollInfo(IntPtr hWnd, int fnBar, ref Scrollinfo lpsi);

    [DllImport("user32.dll")]
    public static extern int SetScrollInfo(IntPtr hWnd, int fnBar, ref Scrollinfo lpsi, bool fRedraw);

    [DllImport("user32.dll")]
    public static extern IntPtr SendMessage(IntPtr hWnd, uint msg, IntPtr wParam, int lParam);
  }
}
