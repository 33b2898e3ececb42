/*
 * Shows a given control inside a tool strip drop-down anchored to another control. The drop-down
 * is created lazily on first use and forwards its Opening and Opened events with this host as
 * sender. The first ShowDropDown wraps the hosted control in a ToolStripControlHost, and later
 * calls reuse it, only resizing it to the anchor's width. AutoClose is off, so the drop-down stays
 * open until code closes it, such as through CloseDropDown.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace Elvalia.Forms.Skin
{
    public class DropDownControlHost
    {
        private ToolStripControlHost ToolStripControlHost { get; set; }
        private readonly Control control;
        private ToolStripDropDown m_toolStripDropDown;

        /// <summary>
        /// control is the content shown in the drop-down, distinct from the anchor control passed
        /// to ShowDropDown.
        /// </summary>
        public DropDownControlHost(Control control)
        {
            this.control = control;
        }

        [Category("CatAction")]
        [Description("ToolStripDropDownOpenedDescr")]
        public event System.EventHandler Opened;

        [Category("CatAction")]
        [Description("ToolStripDropDownOpeningDescr")]
        public event System.ComponentModel.CancelEventHandler Opening;

        private ToolStripDropDown ToolStripDropDown 
        {
            get {
                if (m_toolStripDropDown == null)
                {
                    m_toolStripDropDown = new ToolStripDropDown();
                    m_toolStripDropDown.DropShadowEnabled = false;
                    m_toolStripDropDown.Padding = new Padding(1, 0, 1, 0);
                    m_toolStripDropDown.AutoClose = false;
                    m_toolStripDropDown.Opening += (sender, e) => Opening?.Invoke(this, e);
                    m_toolStripDropDown.Opened += (sender, e) => Opened?.Invoke(this, e);
                }
                return m_toolStripDropDown;
            }
        }
        public void ShowDropDown(Control control)
        {
            // The default position is the anchor's bottom-left corner, so the drop-down opens just
            // below it.
            ShowDropDown(control, new Point(0, control.Height));
        }
        public void ShowDropDown(Control control, Point position)
        {
            // Items are added only while the drop-down is empty, so the hosted control is wrapped
            // once.
            if (ToolStripDropDown.Items.Count == 0)
            {
                if (this.control != null && !ToolStripDropDown.IsDisposed)
                {
                    ToolStripDropDown.Dock = DockStyle.Fill;
                    ToolStripControlHost = new ToolStripControlHost(this.control);
                    ToolStripControlHost.AutoSize = false;
                    ToolStripDropDown.Items.Add(ToolStripControlHost);
                    ToolStripDropDown.Tag = this;
                }
            }
            if (this.control != null)
            {
                // The width follows the anchor on every show.
                ToolStripControlHost.Width = control.Width;
                m_toolStripDropDown.Show(control, position);
            }
        }
        public void CloseDropDown()
        {
            if (ToolStripDropDown != null)
            {
                ToolStripDropDown.Close();
            }
        }


    }
}
