/*
 * Shows controls on a real form, pumps the message loop and calls protected members by reflection,
 * so tests can simulate input and painting. Exceptions from message handlers are caught through
 * Application.ThreadException into a shared static field, and Pump rethrows them.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace Elvalia.Forms.Skin.Tests
{
    /// <summary>
    /// Puts controls on a shown form and drives them through their own protected On... methods.
    /// </summary>
    static class Ui
    {
        static Exception error;

        static Ui()
        {
            // Each new failure overwrites the last, so only the latest one before a Pump is
            // reported.
            Application.ThreadException += (s, e) => error = e.Exception;
        }

        public static Form Show(params Control[] controls)
        {
            var form = new Form { ClientSize = new Size(400, 300), StartPosition = FormStartPosition.Manual };
            form.Controls.AddRange(controls);
            form.Show();
            Pump();
            return form;
        }

        public static void Pump()
        {
            // Five rounds with 10 ms sleeps, about 50 ms, give queued messages time to be handled.
            for (int i = 0; i < 5; i++)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            // The field is cleared before throwing so the next Pump does not report the same
            // failure again.
            var failure = error;
            error = null;
            if (failure != null)
                throw new InvalidOperationException("A message handler threw.", failure);
        }

        /// <summary>
        /// Calls a protected method such as OnMouseDown or ProcessDialogKey on the control.
        /// </summary>
        public static object Call(object control, string method, params object[] args)
        {
            // Searches from the runtime type upward, so the most derived declaration is found
            // first. Only the name, argument count and first argument's type are checked.
            for (var type = control.GetType(); type != null; type = type.BaseType)
            {
                foreach (var m in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == method && m.GetParameters().Length == args.Length && (args.Length == 0 || m.GetParameters()[0].ParameterType.IsInstanceOfType(args[0])))
                        return m.Invoke(control, args);
            }
            throw new MissingMethodException(method);
        }

        /// <summary>
        /// Paints the control through its own OnPaint onto a bitmap of its size.
        /// </summary>
        public static Bitmap Paint(Control control)
        {
            // The caller owns and must dispose the returned bitmap.
            var bitmap = new Bitmap(control.Width, control.Height);
            using (var g = Graphics.FromImage(bitmap))
            {
                g.Clear(Color.White);
                Call(control, "OnPaint", new PaintEventArgs(g, new Rectangle(Point.Empty, control.Size)));
            }
            return bitmap;
        }

        public static MouseEventArgs Left(int x, int y, int clicks = 1) => new MouseEventArgs(MouseButtons.Left, clicks, x, y, 0);

        /// <summary>
        /// Alpha is ignored; (100,100,100) against (108,92,100) passes at the default tolerance of
        /// 8.
        /// </summary>
        public static bool Near(Color expected, Color actual, int tolerance = 8) =>
            System.Math.Abs(expected.R - actual.R) <= tolerance && System.Math.Abs(expected.G - actual.G) <= tolerance && System.Math.Abs(expected.B - actual.B) <= tolerance;
    }
}
