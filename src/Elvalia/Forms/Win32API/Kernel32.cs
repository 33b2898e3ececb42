using System;
using System.Runtime.InteropServices;

namespace Elvalia.Forms.Win32API {
  /// <summary>
  /// kernel32.dll functions.
  /// </summary>
  internal static class Kernel32 {
    [DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
    public static extern IntPtr LoadLibrary(string lpFileName);
  }
}
