using System.Runtime.InteropServices;

namespace Elvalia.Forms.Skin
{
    /// <summary>
    /// The message and rectangle used to rewrite the non-client area in WM_NCCALCSIZE.
    /// </summary>
    internal static class SkinScrollControl
    {
        public const int WM_NCCALCSIZE = 0x0083;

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
