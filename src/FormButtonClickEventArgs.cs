/*
 * Carries a FormButton and a rectangle, both fixed at construction, to click handlers.
 */
using System;
using System.Drawing;

namespace Elvalia.Forms.Skin
{
    public class FormButtonClickEventArgs : EventArgs
    {
        public FormButtonClickEventArgs(FormButton item, Rectangle clientRectangle)
        {
            this.Item = item;
            this.ClientRectangle = clientRectangle;
        }

        public FormButton Item { get; }

        public Rectangle ClientRectangle { get; }
    }
}
