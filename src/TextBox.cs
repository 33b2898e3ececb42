/*
 * A text box that tries to run as a rich edit window with a transparent extended style and that,
 * when it has no border, keeps a one-pixel frame outside its client area.
 */
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Elvalia.Forms.Win32API;

namespace Elvalia.Forms.Skin
{
    [ToolboxItem(false)]
    internal class TextBox : System.Windows.Forms.TextBox
    {
        protected override CreateParams CreateParams
        {
            get
            {
                const int WS_EX_TRANSPARENT = 0x20;

                CreateParams cp = base.CreateParams;
                // msftedit.dll is loaded each time the create parameters are read; if loading
                // fails, the class and styles from the base stay as they are.
                if (Kernel32.LoadLibrary("msftedit.dll") != System.IntPtr.Zero)
                {
                    cp.ExStyle |= WS_EX_TRANSPARENT;
                    cp.ClassName = "RICHEDIT50W";
                }
                return cp;
            }
        }

        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {
                case SkinScrollControl.WM_NCCALCSIZE:
                    if (BorderStyle == BorderStyle.None)
                    {
                        // The first rectangle at LParam shrinks by one pixel per side, so a 100 by
                        // 20 window gets a 98 by 18 client area; base handling is skipped in this
                        // case.
                        SkinScrollControl.RECT rect = (SkinScrollControl.RECT)Marshal.PtrToStructure(m.LParam, typeof(SkinScrollControl.RECT));
                        rect.Left++;
                        rect.Top++;
                        rect.Right--;
                        rect.Bottom--;
                        Marshal.StructureToPtr(rect, m.LParam, true);
                        m.Result = new System.IntPtr(1);
                    }
                    else
                        base.WndProc(ref m);
                    break;

                default:
                    base.WndProc(ref m);
                    break;
            }
        }
    }
}
