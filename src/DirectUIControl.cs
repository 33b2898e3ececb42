/*
 * Windowless element with its own bounds, colour, dock and anchor, painted with GDI+ into a
 * Graphics supplied by a host. It takes its reference size either from a WinForms Control passed
 * to Bind, whose size and back colour it then follows, or from a DirectUIControl parent, whose
 * SizeChanged it follows while docked. refreshLayout recomputes bounds from that size and keeps
 * the last size seen in parentSize, so anchoring can apply the change between calls.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace Elvalia.Forms.Skin
{
    public class DirectUIControl
    {
        internal Rectangle border;
        DirectUIControl parent;
        /// <summary>
        /// Last reference size seen by refreshLayout; while it is still the default (0, 0),
        /// anchoring has no baseline and does nothing.
        /// </summary>
        Size parentSize;
        internal Control control;
        public int Left { get; set; }
        public int Top { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        public string Name { get; set; }
        public Point Location
        {
            get { return new Point(Left, Top); }
            set { Left = value.X; Top = value.Y; }
        }
        public Size Size
        {
            get { return new Size(Width, Height); }
            set { Width = value.Width; Height = value.Height; }
        }
        public virtual Color BackColor { get; set; } = Control.DefaultBackColor;
        DockStyle dock = DockStyle.None;
        [DefaultValue(typeof(DockStyle), "None")]
        public virtual DockStyle Dock
        {
            get => dock;
            set
            {
                dock = value;
                // When there is no parent yet, the Parent setter subscribes and lays out once a
                // parent is assigned.
                if (Dock != DockStyle.None && Parent != null)
                {
                    parent.SizeChanged += Parent_SizeChanged;
                    refreshLayout();
                }
                else if (Dock == DockStyle.None)
                {
                    // Undocking restores the default anchor, which layout treats as a fixed
                    // position.
                    Anchor = AnchorStyles.Top | AnchorStyles.Left;
                }
            }
        }
        [DefaultValue(AnchorStyles.Top | AnchorStyles.Left)]
        public virtual AnchorStyles Anchor { get; set; } = AnchorStyles.Top | AnchorStyles.Left;
        public event EventHandler SizeChanged;
        public virtual void Bind(Control control)
        {
            this.control = control;
            // Copies the control's current size and colour, then follows later changes to both.
            Size = this.control.Size;
            BackColor = this.control.BackColor;

            this.control.SizeChanged += Control_SizeChanged;
            this.control.BackColorChanged += Control_BackColorChanged;

        }

        private void Control_BackColorChanged(object sender, EventArgs e)
        {
            BackColor = control.BackColor;
        }

        private void Control_SizeChanged(object sender, EventArgs e)
        {
            // Layout runs first, then SizeChanged is raised so docked children see the new size.
            refreshLayout();
            OnSizeChanged(e);
        }

        public virtual void OnSizeChanged(EventArgs e)
        {
            SizeChanged?.Invoke(this, e);
        }

        internal virtual void refreshLayout() //更新布局
        {
            Size pSize;
            // A parent's size wins over a bound control's; with neither, layout is skipped and no
            // baseline is recorded.
            if (parent != null)
                pSize = parent.Size;
            else if (control != null)
                pSize = control.Size;
            else
                return;
            switch (Dock)
            {
                case DockStyle.None:
                    // The first pass only records the baseline.
                    if (parentSize == default(Size))
                        break;
                    if (Anchor == AnchorStyles.None)
                    {
                        // Centred: the element moves by half the change, so growing from 100 to
                        // 140 wide adds 20 to Left.
                        Left += (pSize.Width - parentSize.Width) / 2;
                        Top += (pSize.Height - parentSize.Height) / 2;
                    }
                    else //anchor
                    {
                        // Top|Left alone matches neither branch, so position and size stay fixed.
                        if (Anchor.HasFlag(AnchorStyles.Right))
                        {
                            // Anchoring both sides stretches the element, while anchoring only the
                            // far side moves it. With Left|Right and a parent growing from 100 to
                            // 140, Width grows by 40.
                            if (Anchor.HasFlag(AnchorStyles.Left))
                                Width += (pSize.Width - parentSize.Width);
                            else
                                Left += pSize.Width - parentSize.Width;
                        }
                        if (Anchor.HasFlag(AnchorStyles.Bottom))
                        {
                            if (Anchor.HasFlag(AnchorStyles.Top))
                                Height += pSize.Height - parentSize.Height;
                            else
                                Top += pSize.Height - parentSize.Height;
                        }
                    }
                    break;
                // Docking sets bounds absolutely: the docked side spans the parent and the other
                // dimension keeps its current value.
                case DockStyle.Top:
                    Left = 0;
                    Top = 0;
                    Width = pSize.Width;
                    break;
                case DockStyle.Bottom:
                    Left = 0;
                    Width = pSize.Width;
                    // With a parent height of 200 and a Height of 30, Top becomes 170.
                    Top = pSize.Height - Height;
                    break;
                case DockStyle.Left:
                    Left = 0;
                    Top = 0;
                    Height = pSize.Height;
                    break;
                case DockStyle.Right:
                    Left = pSize.Width - Width;
                    Top = 0;
                    Height = pSize.Height;
                    break;
                case DockStyle.Fill:
                    Left = 0;
                    Top = 0;
                    Width = pSize.Width;
                    Height = pSize.Height;
                    break;
            }
            // Recorded after every case, docked ones included, so a later anchor pass measures
            // from here.
            parentSize = pSize;
        }
        public void Invalidate()
        {
        }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DirectUIControl Parent
        {
            get => parent; set
            {
                // The old parent's size is no longer followed.
                if (parent != null)
                    parent.SizeChanged -= Parent_SizeChanged;
                parent = value;
                // Only docked elements follow the new parent's size; anchored ones rely on the
                // container calling refreshLayout.
                if (Dock != DockStyle.None && value != null)
                {
                    parent.SizeChanged += Parent_SizeChanged;
                    refreshLayout();
                }
            }
        }

        private void Parent_SizeChanged(object sender, EventArgs e)
        {
            refreshLayout();
        }

        /// <summary>
        /// Public so a container can forward clicks; does nothing by default.
        /// </summary>
        public virtual void OnMouseClick(MouseEventArgs e)
        {
        }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected virtual void OnMouseDoubleClick(MouseEventArgs e)
        {
        }
        protected virtual void OnMouseEnter(EventArgs e)
        {
        }
        protected virtual void OnMouseLeave(EventArgs e)
        {
        }
        protected virtual void OnMouseMove(MouseEventArgs e)
        {
        }
        protected virtual void OnMouseDown(MouseEventArgs e)
        {
        }
        protected virtual void OnMouseUp(MouseEventArgs e)
        {
        }
        protected virtual void OnMouseHover(EventArgs e)
        {
        }
        protected virtual void OnMouseWheel(MouseEventArgs e)
        {
        }
        protected virtual void OnPaint(PaintEventArgs e)
        {
            // Fills only the clip rectangle handed in, which a container sets to the visible part
            // of the element.
            using (Brush brush = new SolidBrush(BackColor))
            {
                e.Graphics.FillRectangle(brush, e.ClipRectangle);
                if (Name == "1") Console.WriteLine(e.ClipRectangle);
            }
        }
        /// <summary>
        /// Public entry to the protected OnPaint, used by hosts.
        /// </summary>
        public void Draw(PaintEventArgs e)
        {
            OnPaint(e);
        }
    }
}
