/*
 * Keeps a list of arbitrary objects for LayoutView and ListBox and asks the owning control to
 * repaint after each add, insert, remove or clear. Storage and lookups go to an inner
 * List<object>. Without an owner, the same calls just skip the repaint.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;

namespace Elvalia.Forms.Skin
{
    /// <summary>
    /// Names the Windows Forms string collection editor, so the designer edits the items as lines
    /// of text.
    /// </summary>
    [Editor("System.Windows.Forms.Design.ListControlStringCollectionEditor, System.Design", typeof(System.Drawing.Design.UITypeEditor))]
    public class ObjectCollection : IList
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly List<object> collection;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly Control owner;

        public ObjectCollection(Control owner)
        {
            this.owner = owner;
            this.collection = new List<object>();
        }

        public ObjectCollection() : this(null)
        {
        }

        public object this[int index]
        {
            get => this.collection[index];
            // Replacing an item through the indexer does not invalidate the owner.
            set => this.collection[index] = value;
        }

        public int Count => this.collection.Count;



        /// <summary>
        /// These explicit interface members report whatever the inner List&lt;object&gt; reports.
        /// </summary>
        bool IList.IsReadOnly => ((IList)this.collection).IsReadOnly;



        bool IList.IsFixedSize => ((IList)this.collection).IsFixedSize;

        object ICollection.SyncRoot => ((ICollection)this.collection).SyncRoot;

        bool ICollection.IsSynchronized => ((ICollection)this.collection).IsSynchronized;

        public int Add(object item)
        {
            collection.Add(item);
            owner?.Invalidate();
            // Returns the index of the added item, as IList.Add does.
            return collection.Count - 1;
        }

        public void AddRange(IEnumerable<object> collection)
        {
            this.collection.AddRange(collection);
            owner?.Invalidate();
        }

        public void AddRange(IEnumerable collection)
        {
            // OfType<object> drops null elements, so nulls in a non-generic source are not added.
            this.AddRange(collection.OfType<object>());
        }

        public void Clear()
        {
            this.collection.Clear();
            this.owner?.Invalidate();
        }

        public bool Contains(object item)
        {
            // Contains and IndexOf compare with Equals, unlike the reference comparison the
            // controls pass to FindIndex.
            return collection.Contains(item);
        }

        public void CopyTo(Array array, int index)
        {
            ((ICollection)this.collection).CopyTo(array, index);
        }

        public IEnumerator<object> GetEnumerator()
        {
            return this.collection.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        public int IndexOf(object item)
        {
            return collection.IndexOf(item);
        }

        public void Insert(int index, object item)
        {
            this.collection.Insert(index, item);
            owner?.Invalidate();
        }

        public void Remove(object item)
        {
            // Removing an item that is not present changes nothing but still invalidates the
            // owner.
            collection.Remove(item);
            owner?.Invalidate();
        }

        public void RemoveAt(int index)
        {
            this.collection.RemoveAt(index);
            owner?.Invalidate();
        }

        public int FindIndex(Predicate<object> match)
        {
            // Returns -1 when nothing matches, which the SelectedItem setters check before
            // changing the selection.
            return this.collection.FindIndex(match);
        }

        public override string ToString()
        {
            // Fixed text shown for the collection in the property grid, whatever it contains.
            return "(集合)";
        }
    }
}
