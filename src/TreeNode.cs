/*
 * Models a tree node that holds display data and a child collection, and that learns its tree
 * through the collection holding it. TreeView, Parent and Index are all read from
 * parentCollection, so a node that isn't in any collection has no tree. Navigation such as
 * NextNode, PrevNode, Level and FullPath walks these links on every read. Expanding, collapsing
 * and checking only change flags and ask the tree to repaint; the node draws nothing itself.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace Elvalia.Forms.Skin
{
    public class TreeNode
    {

        /// <summary>
        /// The child collection, created on the first read of Nodes and null until then.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal TreeNodeCollection nodes;
        /// <summary>
        /// Set by the expand, collapse and toggle methods and read through IsExpanded.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal bool isExpanded;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal bool isVisible;
        /// <summary>
        /// Exposed read-only through Bounds; nothing in this class sets it.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal Rectangle bounds;
        /// <summary>
        /// The collection that holds this node, set when a collection attaches the node and cleared
        /// when it detaches it; null means the node is detached.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal TreeNodeCollection parentCollection;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        bool @checked;

        public TreeNode() { }

        public TreeNode(string text)
        {
            Text = text;
        }

        /// <summary>
        /// The children are added while this node has no tree, so they take whatever tree this node
        /// joins later; a null array throws.
        /// </summary>
        public TreeNode(string text, TreeNode[] children)
        {
            Text = text;
            Nodes.AddRange(children);
        }

        public TreeNode(string text, int imageIndex, int selectedImageIndex)
        {
            Text = text;
            ImageIndex = imageIndex;
            SelectedImageIndex = selectedImageIndex;
        }

        public TreeNode(string text, int imageIndex, int selectedImageIndex, TreeNode[] children)
        {
            Text = text;
            ImageIndex = imageIndex;
            SelectedImageIndex = selectedImageIndex;
            // Unlike the two-argument overload, this one accepts a null array and adds no
            // children.
            if (children != null)
                Nodes.AddRange(children);
        }

        #region 属性
        /// <summary>
        /// Gives -1 when the node has no tree, even if it sits in a collection; otherwise its
        /// position in the holding collection, found by a linear search.
        /// </summary>
        [Category("行为"), Description("树节点在树节点集合中的位置。")]
        public int Index => TreeView == null ? -1 : parentCollection.IndexOf(this);

        [Browsable(false)]
        public bool IsExpanded => isExpanded;

        /// <summary>
        /// True only when the node is the tree's selected node, so a detached node is never
        /// selected.
        /// </summary>
        [Browsable(false)]
        public bool IsSelected => TreeView != null && TreeView.SelectedNode == this;

        [Browsable(false)]
        public bool IsVisible => isVisible;

        /// <summary>
        /// Reading Nodes here creates the child collection if it doesn't exist yet.
        /// </summary>
        [Browsable(false)]
        public TreeNode LastNode => Nodes.Count > 0 ? Nodes[Nodes.Count - 1] : null;

        /// <summary>
        /// Counts the ancestors above this node: a node whose Parent is null gets 0, and its
        /// grandchild gets 2; a node without a tree gets -1.
        /// </summary>
        [Browsable(false)]
        public int Level
        {
            get
            {
                if (TreeView == null) return -1;
                int level = 0;
                var node = this;
                // The loop starts at this node and adds one for each existing parent before moving
                // up: with node, parent p and p's parent r, it counts p and then r.
                do
                {
                    if (node.Parent != null)
                        ++level;
                    node = node.Parent;
                } while (node != null);

                return level;
            }
        }

        /// <summary>
        /// Scans the holding collection for this node and returns the node after it, or null for
        /// the last or a detached node; if the node appears twice, its first occurrence decides.
        /// </summary>
        [Browsable(false)]
        public TreeNode NextNode
        {
            get
            {
                if (parentCollection == null) return null;
                bool start = false;
                TreeNode result = null;
                foreach (TreeNode node in parentCollection)
                {
                    if (start) { result = node; break; }
                    if (node == this) start = true;
                }
                return result;
            }
        }

        [DefaultValue(null), Localizable(true), Category("外观"), Description("树节点的前景色。")]
        public Font NodeFont { get; set; }

        /// <summary>
        /// Returns the node just before this one, or null for the first or a detached node; because
        /// the scan runs to the end, the last occurrence decides when the node appears twice.
        /// </summary>
        [Browsable(false)]
        public TreeNode PrevNode
        {
            get
            {
                if (parentCollection == null) return null;
                TreeNode pre = null;
                TreeNode result = null;
                foreach (TreeNode node in parentCollection)
                {
                    if (node == this) result = pre;
                    pre = node;
                }
                return result;
            }
        }

        /// <summary>
        /// Null when the node is detached or when its collection has no owning node.
        /// </summary>
        [Browsable(false)]
        public TreeNode Parent => parentCollection?.parent;

        [DefaultValue(""), Editor("System.Windows.Forms.Design.ImageIndexEditor, System.Design, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(System.Drawing.Design.UITypeEditor)), Localizable(true), RefreshProperties(RefreshProperties.Repaint), RelatedImageList("TreeView.ImageList"), TypeConverter(typeof(TreeViewImageKeyConverter)), Category("行为"), Description("标识当节点未被选中时在该节点上显示的图像。")]
        public string ImageKey { get; set; }

        [DefaultValue(-1), Editor("System.Windows.Forms.Design.ImageIndexEditor, System.Design, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(System.Drawing.Design.UITypeEditor)), Localizable(true), RefreshProperties(RefreshProperties.Repaint), RelatedImageList("TreeView.ImageList"), TypeConverter(typeof(TreeViewImageIndexConverter)), Category("行为"), Description("图像列表值中的项，表示当树节点处于选中状态时要显示的图像。")]
        public int SelectedImageIndex { get; set; }

        [DefaultValue(""), Editor("System.Windows.Forms.Design.ImageIndexEditor, System.Design, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(System.Drawing.Design.UITypeEditor)), Localizable(true), RefreshProperties(RefreshProperties.Repaint), RelatedImageList("TreeView.ImageList"), TypeConverter(typeof(TreeViewImageKeyConverter)), Category("行为"), Description("ImageList值中的键，表示当树节点处于选定状态时要显示的图像。")]
        public string SelectedImageKey { get; set; }

        [DefaultValue(""), Editor("System.Windows.Forms.Design.ImageIndexEditor, System.Design, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(System.Drawing.Design.UITypeEditor)), Localizable(true), RefreshProperties(RefreshProperties.Repaint), RelatedImageList("TreeView.StateImageList"), TypeConverter(typeof(ImageKeyConverter)), Category("行为"), Description("标识在节点上以指示其当前状态的图像。")]
        public string StateImageKey { get; set; }

        [DefaultValue(-1), Editor("System.Windows.Forms.Design.ImageIndexEditor, System.Design, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(System.Drawing.Design.UITypeEditor)), Localizable(true), RefreshProperties(RefreshProperties.Repaint), RelatedImageList("TreeView.StateImageList"), Category("行为"), Description("在TreeVview上的CheckBox设置为 false 时显示的StatelmageList中的索引。")]
        public int StateImageIndex { get; set; }

        [Bindable(true), DefaultValue(null), Localizable(false), Category("数据"), Description("与对象关联的用户定义数据。"), TypeConverter(typeof(StringConverter))]
        public object Tag { get; set; }

        [Localizable(true), Category("外观"), Description("树节点的标签中显示的文字。")]
        public string Text { get; set; }

        [DefaultValue(""), Localizable(false), Category("外观"), Description("当鼠标悬停在节点上时显示的ToolTip文本。")]
        public string ToolTipText { get; set; }
        [Browsable(false)]
        [ListBindable(false)]
        public TreeNodeCollection Nodes
        {
            get
            {
                // The child collection is created on first access and takes the tree known at that
                // moment; adding this node to a tree later hands the tree down to every level.
                if (nodes == null)
                {
                    nodes = new TreeNodeCollection();
                    nodes.parent = this;
                    nodes.treeView = TreeView;
                }
                return nodes;
            }
        }

        [DefaultValue(-1), Editor("System.Windows.Forms.Design.ImageIndexEditor, System.Design, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(System.Drawing.Design.UITypeEditor)), Localizable(true), RefreshProperties(RefreshProperties.Repaint), RelatedImageList("TreeView.ImageList"), TypeConverter(typeof(TreeViewImageIndexConverter)), Category("行为"), Description("当树节点处于未选中状态时显示的图像的 ImageList 索引值。")]
        public int ImageIndex { get; set; }

        [Category("外观"), Description("树节点的前景色。")]
        public Color ForeColor { get; set; }

        [Browsable(false)]
        public string FullPath
        {
            get
            {
                // The path is the Text of each node from the root down, joined by the separator:
                // with separator "\", root "a" and child "b", the path is "a\b". A detached node
                // gives an empty string.
                if (TreeView == null) return string.Empty;
                var value = new StringBuilder();
                var node = this;
                do
                {
                    // Walking upward, each node's text is put in front with the separator before
                    // it, except for the node with no parent, so the top node's text leads with no
                    // separator.
                    value.Insert(0, node.Parent == null ? node.Text : TreeView.PathSeparator + node.Text);
                    node = node.Parent;
                } while (node != null);
                return value.ToString();
            }
        }

        [Category("外观"), Description("树节点的背景色。")]
        public Color BackColor { get; set; }

        [Browsable(false)]
        public Rectangle Bounds => bounds;

        /// <summary>
        /// Setting the value always repaints the tree, even when the value doesn't change.
        /// </summary>
        [DefaultValue(false), Category("行为"), Description("指示树节点是否处于选中状态。")]
        public bool Checked
        {
            get => @checked;
            set
            {
                @checked = value;
                TreeView?.Invalidate();
            }
        }
        /// <summary>
        /// Read from the holding collection, so it changes as soon as the node is attached or
        /// detached.
        /// </summary>
        [Browsable(false)]
        public TreeView TreeView => parentCollection?.treeView;


        [DefaultValue(null), Category("行为"), Description("当用户右击该控件时显示的快捷菜单。")]
        public virtual ContextMenuStrip ContextMenuStrip { get; set; }

        /// <summary>
        /// Reading Nodes creates an empty child collection on a leaf.
        /// </summary>
        [Browsable(false)]
        public TreeNode FirstNode => Nodes.Count > 0 ? Nodes[0] : null;

        [Category("外观"), Description("对象的名称。")]
        public string Name { get; set; }

        [DefaultValue(null), Category("行为"), Description("当用户右击该控件时显示的快捷菜单。")]
        public virtual ContextMenu ContextMenu { get; set; }
        #endregion


        #region 方法
        /// <summary>
        /// With ignoreChildren false, every descendant is collapsed too; with true, only this node
        /// is. The tree repaints either way.
        /// </summary>
        public void Collapse(bool ignoreChildren)
        {
            isExpanded = false;

            if (!ignoreChildren)
            {
                Collapse(Nodes);
            }
            TreeView?.Invalidate();
        }

        public void Collapse()
        {
            isExpanded = false;
            TreeView?.Invalidate();
        }

        /// <summary>
        /// Only this node is expanded; its children keep their own flags.
        /// </summary>
        public void Expand()
        {
            isExpanded = true;

            TreeView?.Invalidate();
        }

        /// <summary>
        /// Sets this node and every descendant to expanded, then repaints once.
        /// </summary>
        public void ExpandAll()
        {
            isExpanded = true;

            ExpandAll(Nodes);

            TreeView?.Invalidate();
        }

        /// <summary>
        /// Throws NullReferenceException when the node is detached, since parentCollection is then
        /// null.
        /// </summary>
        public void Remove()
        {
            parentCollection.Remove(this);
        }

        /// <summary>
        /// Flips only this node's flag; its children keep theirs.
        /// </summary>
        public void Toggle()
        {
            isExpanded = !isExpanded;
            TreeView?.Invalidate();
        }


        /// <summary>
        /// Sets the flag on every node below, recursively, and doesn't repaint, so callers must.
        /// Reading node.Nodes creates an empty child collection on each leaf it reaches.
        /// </summary>
        internal static void Collapse(TreeNodeCollection nodeCollection)
        {
            foreach (TreeNode node in nodeCollection)
            {
                node.isExpanded = false;
                if (node.Nodes.Count > 0)
                    Collapse(node.Nodes);
            }
        }

        /// <summary>
        /// The same walk as Collapse, setting each flag to true.
        /// </summary>
        internal static void ExpandAll(TreeNodeCollection nodeCollection)
        {
            foreach (TreeNode node in nodeCollection)
            {
                node.isExpanded = true;
                if (node.Nodes.Count > 0)
                    ExpandAll(node.Nodes);
            }
        }
        #endregion
    }
}
