using System.Collections;
using System.Collections.ObjectModel;
using System.Windows.Forms;

namespace Elvalia.Forms.Skin
{
    /// <summary>
    /// List of items drawn by a control; every change repaints the owner.
    /// </summary>
    public class ControlItemCollection<T> : Collection<T>, IList
    {
        private readonly Control owner;

        public ControlItemCollection(Control owner)
        {
            this.owner = owner;
        }

        public new virtual void Add(T item)
        {
            base.Add(item);
        }

        /// <summary>
        /// Goes through Add, so overrides also apply to items added as objects; returns the index.
        /// </summary>
        int IList.Add(object value)
        {
            Add((T)value);
            return Count - 1;
        }

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            owner?.Invalidate();
        }

        protected override void SetItem(int index, T item)
        {
            base.SetItem(index, item);
            owner?.Invalidate();
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            owner?.Invalidate();
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            owner?.Invalidate();
        }
    }
}
