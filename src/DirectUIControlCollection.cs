using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;

namespace Elvalia.Forms.Skin
{
    /// <summary>
    /// List of child elements that sets an element's Parent to the owning container when it is
    /// added through Add.
    /// </summary>
    public class DirectUIControlCollection : IList<DirectUIControl>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly List<DirectUIControl> collection;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly DirectUIContainer owner;

        public DirectUIControlCollection(DirectUIContainer owner)
        {
            this.owner = owner;
            this.collection = new List<DirectUIControl>();
        }
        /// <summary>
        /// The indexer setter and Insert store the element without setting its Parent.
        /// </summary>
        public DirectUIControl this[int index] { get => ((IList<DirectUIControl>)collection)[index]; set => ((IList<DirectUIControl>)collection)[index] = value; }

        public int Count => ((ICollection<DirectUIControl>)collection).Count;

        public bool IsReadOnly => ((ICollection<DirectUIControl>)collection).IsReadOnly;

        public void Add(DirectUIControl item)
        {
            // Parent is set before the element is stored, so a docked element is laid out against
            // the owner while being added.
            item.Parent = owner;
            ((ICollection<DirectUIControl>)collection).Add(item);
        }

        /// <summary>
        /// Removing or clearing detaches each element: its Parent becomes null and it no longer
        /// follows the owner's size.
        /// </summary>
        public void Clear()
        {
            foreach (var item in collection)
                item.Parent = null;
            ((ICollection<DirectUIControl>)collection).Clear();
        }

        public bool Contains(DirectUIControl item)
        {
            return ((ICollection<DirectUIControl>)collection).Contains(item);
        }

        public void CopyTo(DirectUIControl[] array, int arrayIndex)
        {
            ((ICollection<DirectUIControl>)collection).CopyTo(array, arrayIndex);
        }

        public IEnumerator<DirectUIControl> GetEnumerator()
        {
            return ((IEnumerable<DirectUIControl>)collection).GetEnumerator();
        }

        public int IndexOf(DirectUIControl item)
        {
            return ((IList<DirectUIControl>)collection).IndexOf(item);
        }

        public void Insert(int index, DirectUIControl item)
        {
            ((IList<DirectUIControl>)collection).Insert(index, item);
        }

        public bool Remove(DirectUIControl item)
        {
            if (!((ICollection<DirectUIControl>)collection).Remove(item))
                return false;
            item.Parent = null;
            return true;
        }

        public void RemoveAt(int index)
        {
            collection[index].Parent = null;
            ((IList<DirectUIControl>)collection).RemoveAt(index);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return ((IEnumerable)collection).GetEnumerator();
        }
    }
}
