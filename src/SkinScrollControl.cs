using Elvalia.Forms.Win32API;
using System.Runtime.InteropServices;

namespace Elvalia.Forms.Skin
{
    /// <summary>
    /// The message and rectangle used to rewrite the non-client area in WM_NCCALCSIZE.
    /// </summary>
    internal static class SkinScrollControl
    {
        public const int WM_NCCALCSIZE = (int)WindowMessages.WM_NCCALCSIZE;

        [StructLayout(LayoutKind.Sequential)]
        public struct RECT
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
        }
    }
}
