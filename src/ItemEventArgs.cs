/*
 * Passes one item, of any type, to item click handlers.
 */
using System;

namespace Elvalia.Forms.Skin
{
    public class ItemEventArgs : EventArgs
    {
        public ItemEventArgs(object item)
        {
            this.Item = item;
        }

        public object Item { get; }
    }
}
