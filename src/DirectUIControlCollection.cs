/*
 * Wraps a List of DirectUIControl as an IList and keeps element Parent links in step with
 * membership for Add, Remove, RemoveAt and Clear. Setting Parent to the owner lets docked elements
 * subscribe to the owner's size and lay out at once; setting it to null unsubscribes them.
 * Enumeration follows list order, which the owner uses as drawing order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;

namespace Elvalia.Forms.Skin
{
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
        public DirectUIControl this[int index] { get => collection[index]; set => collection[index] = value; }

        public int Count => collection.Count;

        /// <summary>
        /// A List is never read-only, so this is false.
        /// </summary>
        public bool IsReadOnly => ((ICollection<DirectUIControl>)collection).IsReadOnly;

        public void Add(DirectUIControl item)
        {
            // Parent is set before insertion, so a docked element is sized against the owner
            // before it can be enumerated.
            item.Parent = owner;
            collection.Add(item);
        }

        /// <summary>
        /// Removing or clearing detaches each element: its Parent becomes null and it no longer
        /// follows the owner's size.
        /// </summary>
        public void Clear()
        {
            foreach (var item in collection)
                item.Parent = null;
            collection.Clear();
        }

        public bool Contains(DirectUIControl item)
        {
            return collection.Contains(item);
        }

        public void CopyTo(DirectUIControl[] array, int arrayIndex)
        {
            collection.CopyTo(array, arrayIndex);
        }

        public IEnumerator<DirectUIControl> GetEnumerator()
        {
            return collection.GetEnumerator();
        }

        public int IndexOf(DirectUIControl item)
        {
            return collection.IndexOf(item);
        }

        public void Insert(int index, DirectUIControl item)
        {
            collection.Insert(index, item);
        }

        public bool Remove(DirectUIControl item)
        {
            // An element not in the list keeps its Parent.
            if (!collection.Remove(item))
                return false;
            item.Parent = null;
            return true;
        }

        public void RemoveAt(int index)
        {
            // An out-of-range index throws from the list indexer before anything is changed.
            collection[index].Parent = null;
            collection.RemoveAt(index);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return collection.GetEnumerator();
        }
    }
}
