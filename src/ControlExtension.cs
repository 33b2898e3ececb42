/*
 * Lets a control move the form that contains it when the control is dragged with the left mouse
 * button. Each extension method builds a DragFormImplementation. Start registers it in a static
 * dictionary keyed by control and hooks the mouse and Disposed events, and Close looks up the
 * registered instance and unhooks its handlers. MouseDown records the press point, MouseMove
 * shifts the form by the cursor's offset from that point, and MouseUp moves the form back to a top
 * of 0 if its top went negative.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Elvalia.Forms.Skin
{
    public static class ControlExtension
    {
        /// <summary>
        /// 开启当前控件对外层窗体的拖动支持
        /// </summary>
        /// <param name="dragControl"></param>
        public static void DragParentForm(this Control dragControl)
        {
            DragFormImplementation impl = new DragFormImplementation(dragControl);
            impl.Start();
        }

        /// <summary>
        /// 关闭当前控件对外层窗体的拖动支持
        /// </summary>
        /// <param name="dragControl"></param>
        public static void CloseDragParentForm(this Control dragControl)
        {
            // This fresh instance only carries the control; Close finds the instance that Start
            // registered.
            DragFormImplementation impl = new DragFormImplementation(dragControl);
            impl.Close();
        }
    }

    /// <summary>
    /// 提供对外层窗体进行鼠标拖动实现
    /// </summary>
    internal class DragFormImplementation
    {
        /// <summary>
        /// Shared across all controls, with at most one entry per control, which is why Start
        /// throws on a second call for the same control.
        /// </summary>
        private static readonly Dictionary<Control, DragFormImplementation> controls = new Dictionary<Control, DragFormImplementation>();
        private readonly Control dragControl;
        private Point dragLocation;

        internal DragFormImplementation(Control dragControl)
        {
            this.dragControl = dragControl;
        }

        internal void Start()
        {
            if (controls.ContainsKey(dragControl)) throw new Exception("不支持重复开启");
            controls.Add(dragControl, this);
            dragControl.MouseDown += new MouseEventHandler(DragControl_MouseDown);
            dragControl.MouseMove += new MouseEventHandler(DragControl_MouseMove);
            dragControl.MouseUp += new MouseEventHandler(DragControl_MouseUp);
            dragControl.Disposed += new System.EventHandler(DragControl_Disposed);
        }

        internal void Close()
        {
            if (!controls.TryGetValue(dragControl, out DragFormImplementation started)) throw new Exception("未开启拖动，无需关闭拖动模式");
            controls.Remove(dragControl);
            // Handlers are built from the registered instance, because a delegate bound to a
            // different instance's method would not match and nothing would be removed.
            dragControl.MouseDown -= new MouseEventHandler(started.DragControl_MouseDown);
            dragControl.MouseMove -= new MouseEventHandler(started.DragControl_MouseMove);
            dragControl.MouseUp -= new MouseEventHandler(started.DragControl_MouseUp);
            dragControl.Disposed -= new System.EventHandler(started.DragControl_Disposed);
        }

        private void DragControl_Disposed(object sender, System.EventArgs e)
        {
            // A disposed control is dropped from the registry, so a later lookup no longer finds
            // it.
            controls.Remove(sender as Control);
        }

        private void DragControl_MouseUp(object sender, MouseEventArgs e)
        {
            Form form = dragControl.FindForm();
            if (form.Top < 0) form.Top = 0;
        }

        private void DragControl_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // The press point is in the control's own coordinates.
                dragLocation = e.Location;
            }
        }

        private void DragControl_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                Form form = dragControl.FindForm();
                // Example: pressed at (10, 5) and now at (14, 3), the form moves 4 right and 2 up;
                // the control moves with the form, so the next event is again measured against the
                // same press point.
                form.Location = new Point(form.Location.X + e.X - dragLocation.X, form.Location.Y + e.Y - dragLocation.Y);
            }
        }
    }
}
