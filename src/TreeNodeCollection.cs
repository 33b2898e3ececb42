/*
 * Holds an ordered list of nodes under an optional owning node and tree, and keeps each member's
 * link back to this collection. Every insertion path ends in Attach, which sets the node's
 * parentCollection and pushes this collection's tree down through any child collections already
 * built. Every removal path clears parentCollection, which is how a node loses its tree. Lookups
 * by key compare Name, and most changes ask the tree to repaint.
 */
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;

namespace Elvalia.Forms.Skin
{
    [Editor("System.Windows.Forms.Design.TreeNodeCollectionEditor, System.Design, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(System.Drawing.Design.UITypeEditor))]
    public class TreeNodeCollection : IList, ICollection, IEnumerable
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly List<TreeNode> collection = new List<TreeNode>();

        /// <summary>
        /// The node whose children these are, or null when no node owns the collection.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal TreeNode parent;
        /// <summary>
        /// The tree this collection belongs to; Attach copies it to child collections, and
        /// TreeNode.TreeView reads it.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal TreeView treeView;

        #region 属性
        /// <summary>
        /// Returns the first node with that Name, or null when none matches.
        /// </summary>
        public virtual TreeNode this[string key]
        {
            get
            {
                return collection.FirstOrDefault(x => x.Name == key);
            }
        }

        public virtual TreeNode this[int index]
        {
            get { return collection[index]; }
            // An index outside the list throws ArgumentOutOfRangeException from the list before
            // anything changes.
            set
            {
                // Null goes through Remove, which drops the first occurrence of the node found at
                // that index.
                if (value == null)//Set to null is remove
                    Remove(this[index]);
                else
                {
                    // The node that is replaced is detached.
                    collection[index].parentCollection = null;
                    collection[index] = value;
                    Attach(value);
                    treeView?.Invalidate();
                }
            }
        }

        /// <summary>
        /// A value that isn't a TreeNode throws InvalidCastException.
        /// </summary>
        object IList.this[int index] { get => this[index]; set => this[index] = (TreeNode)value; }
        public bool IsReadOnly => false;
        [Browsable(false)]
        public int Count => collection.Count;

        bool IList.IsFixedSize => false;

        object ICollection.SyncRoot => ((ICollection)collection).SyncRoot;

        bool ICollection.IsSynchronized => false;
        #endregion

        #region 方法
        /// <summary>
        /// Returns the index of the added node. No duplicate check is made, so the same node can
        /// appear twice. treeView is passed down to every level below the node.
        /// </summary>
        public virtual int Add(TreeNode node)
        {
            collection.Add(node);
            Attach(node);
            treeView?.Invalidate();
            // The new node is last, so its index is Count - 1: adding to a list of three returns
            // 3.
            return Count - 1;
        }

        public virtual TreeNode Add(string text)
        {
            var node = new TreeNode(text);
            this.Add(node);
            return node;
        }

        public virtual TreeNode Add(string key, string text, int imageIndex, int selectedImageIndex)
        {
            // Each keyed overload sets Name to the key, which this[string], ContainsKey,
            // IndexOfKey and Find compare.
            var node = new TreeNode(text, imageIndex, selectedImageIndex) { Name = key };
            this.Add(node);
            return node;
        }

        public virtual TreeNode Add(string key, string text)
        {
            var node = new TreeNode(text) { Name = key };
            this.Add(node);
            return node;
        }

        public virtual TreeNode Add(string key, string text, string imageKey)
        {
            var node = new TreeNode(text) { Name = key, ImageKey = imageKey };
            this.Add(node);
            return node;
        }

        public virtual TreeNode Add(string key, string text, int imageIndex)
        {
            var node = new TreeNode(text) { Name = key, ImageIndex = imageIndex };
            this.Add(node);
            return node;
        }

        public virtual TreeNode Add(string key, string text, string imageKey, string selectedImageKey)
        {
            var node = new TreeNode(text) { Name = key, ImageKey = imageKey, SelectedImageKey = selectedImageKey };
            this.Add(node);
            return node;
        }

        /// <summary>
        /// Throws if nodes is null. Each node is linked to this collection, and every level below
        /// it gets this tree.
        /// </summary>
        public virtual void AddRange(TreeNode[] nodes)
        {
            // All the nodes join the list before any of them is attached, and the tree repaints
            // once for the whole range.
            collection.AddRange(nodes);

            foreach (var node in nodes)
                Attach(node);

            treeView?.Invalidate();
        }

        /// <summary>
        /// Links the node to this collection and hands this tree down to every level below it.
        /// </summary>
        private void Attach(TreeNode node)
        {
            // A node whose child collection hasn't been built is skipped below, since Nodes copies
            // the tree when it creates the collection. With root, child a and grandchild b, where
            // root and a have built collections, attaching root gives both of those collections
            // this tree.
            node.parentCollection = this;
            if (node.nodes != null)
            {
                node.nodes.treeView = treeView;
                foreach (TreeNode child in node.nodes)
                    node.nodes.Attach(child);
            }
        }

        /// <summary>
        /// Detaches every node so that its TreeView becomes null, then repaints.
        /// </summary>
        public virtual void Clear()
        {
            foreach (var node in collection)
            {
                node.parentCollection = null;
            }
            collection.Clear();
            treeView?.Invalidate();
        }

        /// <summary>
        /// 检索TreeNode是否存在于TreeNodeCollection中
        /// </summary>
        public bool Contains(TreeNode node)
        {
            return collection.Contains(node);
        }

        /// <summary>
        /// 检索key指定的项是否存在于TreeNodeCollection中
        /// </summary>
        public virtual bool ContainsKey(string key)
        {
            return collection.Exists(x => x.Name == key);
        }

        /// <summary>
        /// Matches are collected in pre-order: a matching node comes before its matching
        /// descendants, and they come before the next sibling. Without searchAllChildren only this
        /// level is checked, and no match gives an empty array.
        /// </summary>
        public TreeNode[] Find(string key, bool searchAllChildren)
        {
            var nodes = new List<TreeNode>();
            foreach (var node in collection)
            {
                if (node.Name == key) nodes.Add(node);
                if (searchAllChildren) Find(node.Nodes, ref key, ref nodes);
            }
            return nodes.ToArray();
        }

        /// <summary>
        /// Recurses into every level below, and reading node.Nodes creates an empty child
        /// collection on each leaf. The key and the list are passed by reference, so all levels
        /// share one result list.
        /// </summary>
        private static void Find(TreeNodeCollection collection, ref string key, ref List<TreeNode> nodes)
        {
            foreach (TreeNode node in collection)
            {
                if (node.Name == key) nodes.Add(node);
                Find(node.Nodes, ref key, ref nodes);
            }
        }

        /// <summary>
        /// Changing the collection during enumeration makes the list's enumerator throw
        /// InvalidOperationException.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            return collection.GetEnumerator();
        }

        /// <summary>
        /// Gives -1 when the node isn't present; IndexOfKey likewise gives -1 for a missing key.
        /// </summary>
        public int IndexOf(TreeNode node)
        {
            return collection.IndexOf(node);
        }

        public virtual int IndexOfKey(string key)
        {
            return collection.FindIndex(x => x.Name == key);
        }

        public virtual TreeNode Insert(int index, string key, string text, string imageKey)
        {
            var node = new TreeNode(text) { Name = key, ImageKey = imageKey };
            Insert(index, node);
            return node;
        }

        public virtual TreeNode Insert(int index, string key, string text, int imageIndex, int selectedImageIndex)
        {
            var node = new TreeNode(text) { Name = key, ImageIndex = imageIndex, SelectedImageIndex = selectedImageIndex };
            Insert(index, node);
            return node;
        }

        public virtual TreeNode Insert(int index, string key, string text, int imageIndex)
        {
            var node = new TreeNode(text) { Name = key, ImageIndex = imageIndex };
            Insert(index, node);
            return node;
        }

        public virtual TreeNode Insert(int index, string key, string text)
        {
            var node = new TreeNode(text) { Name = key };
            Insert(index, node);
            return node;
        }

        /// <summary>
        /// Like Add, this hands the tree down to every level below the node and repaints.
        /// </summary>
        public virtual void Insert(int index, TreeNode node)
        {
            // index may run from 0 to Count; outside that range the list throws before the node is
            // attached.
            collection.Insert(index, node);
            Attach(node);
            treeView?.Invalidate();
        }

        public virtual TreeNode Insert(int index, string key, string text, string imageKey, string selectedImageKey)
        {
            var node = new TreeNode(text) { Name = key, ImageKey = imageKey, SelectedImageKey = selectedImageKey };
            Insert(index, node);
            return node;
        }

        public virtual TreeNode Insert(int index, string text)
        {
            var node = new TreeNode(text);
            Insert(index, node);
            return node;
        }

        /// <summary>
        /// Does nothing when the node is absent. A removed node is detached, as Clear detaches.
        /// </summary>
        public void Remove(TreeNode node)
        {
            // The repaint happens even when nothing was removed.
            if (collection.Remove(node))
                node.parentCollection = null;
            treeView?.Invalidate();
        }

        public virtual void RemoveAt(int index)
        {
            // The node is detached before removal, and an index out of range throws before
            // anything changes.
            collection[index].parentCollection = null;
            collection.RemoveAt(index);
            treeView?.Invalidate();
        }

        /// <summary>
        /// A missing key yields null from this[key], and Remove then changes nothing.
        /// </summary>
        public virtual void RemoveByKey(string key)
        {
            var node = this[key];
            Remove(node);
        }

        /// <summary>
        /// The IList members here cast to TreeNode, throwing InvalidCastException for other types,
        /// and then call the typed methods, so they attach, detach and repaint in the same way.
        /// </summary>
        int IList.Add(object value) => Add((TreeNode)value);
        bool IList.Contains(object value) => Contains((TreeNode)value);

        void ICollection.CopyTo(System.Array array, int index) => ((ICollection)collection).CopyTo(array, index);

        int IList.IndexOf(object value) => IndexOf((TreeNode)value);

        void IList.Insert(int index, object value) => Insert(index, (TreeNode)value);
        void IList.Remove(object value) => Remove((TreeNode)value);
        #endregion
    }
}
