/*
 * Mirrors the native SCROLLINFO structure; sequential layout keeps the fields in declared order
 * for marshaling.
 */
using System.Windows.Forms;

using System.Runtime.InteropServices;
using System.Security.Permissions;

namespace Elvalia.Forms.Skin {
  //给滚动条使用的结构体
  [StructLayout(LayoutKind.Sequential)]
  struct Scrollinfo {
    public uint cbSize;
    public uint fMask;
    public int nMin;
    public int nMax;
    public uint nPage;
    public int nPos;
    public int nTrackPos;
  }
}
