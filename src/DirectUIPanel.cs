/*
 * WinForms control hosting a DirectUIContainer that fills it: the container is bound to this
 * control, follows its size and colour, and receives its clicks and paints.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace Elvalia.Forms.Skin
{
    public class DirectUIPanel : UserControl
    {
        readonly DirectUIContainer directUIContainer;
        public DirectUIPanel()
        {
            directUIContainer = new DirectUIContainer();
            // There is no parent, so Fill takes effect through the bound control's size changes.
            directUIContainer.Dock = DockStyle.Fill;
            directUIContainer.Bind(this);
            // Set after Bind, so it overrides the colour that Bind copied.
            directUIContainer.BackColor = Color.Red;
            DirectUIControl dr = new DirectUIControl { Name = "1", BackColor = Color.Green, Location = new Point(20, 20), Size = new Size(40,40) };
            // Anchored left and right, this child stretches as the panel widens.
            dr.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            directUIContainer.Controls.Add(dr);

        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            directUIContainer.OnMouseClick(e);
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            directUIContainer.Draw(e);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            Console.WriteLine(DateTime.Now);
        }
    }
}
