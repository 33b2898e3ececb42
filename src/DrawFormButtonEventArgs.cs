/*
 * Bundles a Graphics surface, a clip rectangle and a FormButton as event data; all three are set
 * once by the constructor and cannot change afterward.
 */
using System;
using System.Drawing;

namespace Elvalia.Forms.Skin {
    public class DrawFormButtonEventArgs : EventArgs
    {
        /// <summary>
        /// Internal, so only code in this assembly can create instances; outside handlers can only
        /// read them.
        /// </summary>
        internal DrawFormButtonEventArgs(
            Graphics graphics,
            Rectangle clipRect,
            FormButton item)
        {
            Graphics = graphics;
            ClipRectangle = clipRect;
            Item = item;
        }

        public Graphics Graphics { get; }

        public Rectangle ClipRectangle { get; }

        public FormButton Item { get; }
    }
}
