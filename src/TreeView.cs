/*
 * Implements a self-painted, scrollable tree control. OnPaint flattens the expanded nodes into
 * stacked rows and raises MeasureNode for each row. It draws only the rows that overlap the
 * visible window, and as it draws it rebuilds three hit-rectangle lists: plus/minus buttons, check
 * boxes and node text. The mouse handlers hit-test those lists to raise cancelable Before events
 * and their After events for expand, collapse, check and select, and to track the hovered node, so
 * a click resolves against the layout of the last paint. BeginUpdate and EndUpdate suppress
 * repaints through the class's own Invalidate. Two small event-argument classes carry the node and
 * the action.
 */
using Elvalia.Forms.Skin.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;

namespace Elvalia.Forms.Skin
{
    /// <summary>
    /// Rows are laid out top to bottom in display order, shifted up by the vertical scroll value.
    /// OnPaint sets AutoScrollMinSize from the total row height, so the scroll range follows the
    /// expanded content.
    /// </summary>
    public class TreeView : ScrollControl
    {
        /// <summary>
        /// Created on first access by the Nodes getter, which also gives the collection its
        /// back-reference to this control.
        /// </summary>
        private TreeNodeCollection nodes;

        /// <summary>
        /// Backing field only; assigning through SelectedNode also requests a repaint.
        /// </summary>
        private TreeNode selectedNode;

        /// <summary>
        /// While true, the class's Invalidate ignores repaint requests. There is no nesting count,
        /// so one EndUpdate re-enables painting after any number of BeginUpdate calls.
        /// </summary>
        bool beginUpdate = false;
        /// <summary>
        /// -1 means no explicit height, so ItemHeight falls back to Font.Height. ResetItemHeight
        /// restores this, and ShouldSerializeItemHeight tests for it.
        /// </summary>
        int itemHeight = -1;
        /// <summary>
        /// Hit areas of the plus/minus images, cleared and refilled on every paint, and only for
        /// rows actually drawn. Rectangles are in client coordinates because the row top already
        /// includes the scroll offset.
        /// </summary>
        List<KeyValuePair<TreeNode, Rectangle>> expanded_RectangleCollection = new List<KeyValuePair<TreeNode, Rectangle>>();
        /// <summary>
        /// Hit areas of check box images, filled in the same pass; OnMouseDown consults this list
        /// only when no expander rectangle matched.
        /// </summary>
        List<KeyValuePair<TreeNode, Rectangle>> check_RectangleCollection = new List<KeyValuePair<TreeNode, Rectangle>>();
        /// <summary>
        /// Text-area rectangle of every drawn row, used for selection, click, double-click, hover
        /// and mouse-move lookups. FirstOrDefault returns the first match in drawing order.
        /// </summary>
        List<KeyValuePair<TreeNode, Rectangle>> treeNode_RectangleCollection = new List<KeyValuePair<TreeNode, Rectangle>>();

        /// <summary>
        /// Normal draws lines, buttons, check boxes and text itself. OwnerDrawText draws the same
        /// head but raises DrawNode for the text. OwnerDrawAll skips the head entirely and raises
        /// DrawNode for a rectangle starting at x 0.
        /// </summary>
        [DefaultValue(TreeViewDrawMode.Normal), Category("行为"), Description("控制系统或用户是否绘制节点。")]
        public TreeViewDrawMode DrawMode { get; set; } = TreeViewDrawMode.Normal;
        [DefaultValue(typeof(Color), "Black"), Category("行为"), Description("获取或设置连接的节点的线条的颜色。")]
        public Color LineColor { get; set; } = Color.Black;
        /// <summary>
        /// Horizontal offset per node level; the head area of a node at Level 2 with the default 19
        /// starts at x 38.
        /// </summary>
        [Localizable(true), DefaultValue(19), Category("行为"), Description("获取或设置每个子树节点级别的缩进距离。")]
        public int Indent { get; set; } = 19;
        [DefaultValue(true), Category("行为"), Description("当控件没有焦点时从选定节点移除突出显示。")]
        public bool HideSelection { get; set; } = true;
        [DefaultValue(true), Category("行为"), Description("指示是否在根节点之间显示连线。")]
        public bool ShowRootLines { get; set; } = true;
        [DefaultValue("\\"), Category("行为"), Description("用于由节点的FullPath属性返回的路径的字符串分隔符。")]
        public string PathSeparator { get; set; } = "\\";
        [DefaultValue(true), Category("行为"), Description("指示是否在父节点旁边显示加/减按钮。")]
        public bool ShowPlusMinus { get; set; } = true;
        [DefaultValue(true), Category("行为"), Description("指示是否在同级节点之间以及父节点和子节点之间显示连线。")]
        public bool ShowLines { get; set; } = true;

        /// <summary>
        /// UserPaint with the double-buffer flags makes OnPaint do all drawing off-screen.
        /// ResizeRedraw repaints the whole control when it is resized, and Selectable lets it take
        /// focus.
        /// </summary>
        public TreeView()
        {
            SetStyle(ControlStyles.Selectable, true);
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.Opaque, false);

            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.DoubleBuffer, true);

            // Matches the DefaultValue on the BackColor override, so the designer does not
            // serialize white.
            BackColor = Color.White;
        }

        /// <summary>Raises the <see cref="E:System.Windows.Forms.Control.Paint" /> event.</summary>
        /// <param name="e">A <see cref="T:System.Windows.Forms.PaintEventArgs" /> that contains the event data.</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            // Position in the full list of expanded nodes, counted even for rows outside the
            // window; drawNode treats index 0 specially when drawing connector lines.
            int index = 0;
            // Running y of the current row in content space (before scrolling); after the loop it
            // equals the total content height.
            int rowTop = 0;
            // top is where the first row lands after scrolling; scrollValue is the scroll offset
            // itself. A row spanning [rowTop, rowBottom) is drawn only if it overlaps [scrollValue,
            // scrollValue + Height). With ItemHeight 20, a scroll value of 50 and Height 100, the
            // third row spans 40–60, so it is drawn at y = -10.
            int top = -VerticalScroll.Value;
            int scrollValue = VerticalScroll.Value;//修正修改树节点展开状态滚动条跳到第一个
            // Emptying the hit lists first means rows scrolled out of view or hidden by a collapse
            // cannot be hit by the next mouse event.
            check_RectangleCollection.Clear();
            treeNode_RectangleCollection.Clear();
            expanded_RectangleCollection.Clear();

            // Resets bounds and visibility on every node, collapsed descendants included, so only
            // the rows drawn in this pass report themselves as visible.
            List<TreeNode> allNodes = nodeCollectionFlat(Nodes);
            allNodes.ForEach(delegate (TreeNode node)
            {
                node.bounds = new Rectangle();
                node.isVisible = false;
            });

            //得到全部可见节点并绘制
            TreeNode[] allExpandedNodes = expandNodes(Nodes);
            // Nodes arrive in display order: each node is followed by its subtree only when it is
            // expanded.
            foreach (TreeNode node in allExpandedNodes)
            {
                // The default size is the measured text width and ItemHeight; args.Size is read
                // only after MeasureNode is raised, so the row height used below is whatever it
                // holds then.
                MeasureTreeNodeEventArgs args = new MeasureTreeNodeEventArgs(node, new Size(TextRenderer.MeasureText(node.Text, Font).Width, ItemHeight), TreeNodeStates.Default);
                OnMeasureNode(args);
                int rowBottom = rowTop + args.Size.Height;
                if (rowBottom > scrollValue && rowTop < scrollValue + Height)
                    drawNode(e, args, top + rowTop, index);
                index++;
                rowTop += args.Size.Height;
            }
            // Width 0 contributes no horizontal range. Five rows of height 20 give a minimum
            // height of 101, one pixel more than the content.
            AutoScrollMinSize = new Size(0, rowTop + 1);
        }

        /// <summary>
        /// Draws one row at client y top and records its hit rectangles. The head rectangle spans x
        /// from Indent*Level to Indent*(Level+1)+5; with ShowPlusMinus its right edge becomes
        /// headLeft. Example: Indent 19, Level 1 gives a head of 19..43, so text starts at 43, or
        /// at 60 when check boxes add their 17-pixel column.
        /// </summary>
        private protected void drawNode(PaintEventArgs e, MeasureTreeNodeEventArgs args, int top, int index)
        {
            int headLeft = 0;//指示是否绘制连接和+- 如果为零则将跳过绘制
            TreeNode node = args.Node;
            Rectangle boundsOfWork;//绘制范围

            switch (DrawMode)
            {
                case TreeViewDrawMode.Normal:
                    boundsOfWork = new Rectangle(Indent * node.Level, top, Indent + 5, args.Size.Height);
                    break;

                case TreeViewDrawMode.OwnerDrawText:
                    boundsOfWork = new Rectangle(Indent * node.Level, top, Indent + 5, args.Size.Height);//注意绘制实例中boundsOfWork的值
                    break;

                case TreeViewDrawMode.OwnerDrawAll:
                    boundsOfWork = new Rectangle(0, top, Width, args.Size.Height);
                    break;

                default:
                    // Any DrawMode value outside the three handled cases throws.
                    throw new NotImplementedException();
            }

            Rectangle bounds = boundsOfWork;
            //正常与仅描述文本;开启连接节点时完整绘制
            if (DrawMode == TreeViewDrawMode.Normal || DrawMode == TreeViewDrawMode.OwnerDrawText)
            {
                //正常绘制路径和按钮
                if (ShowPlusMinus)
                    headLeft = bounds.Right;
                //指示是否在同级节点之间以及父节点和子节点之间显示连线。
                if (ShowLines)
                {
                    // Equals Indent*(Level+1)-4, the same column formula used for ancestor lines
                    // below, so a parent's vertical line and its children's continuation lines
                    // coincide: with Indent 19 a root's line is at x 15, and so is the
                    // continuation drawn in its children's rows.
                    int left = bounds.Right - 9;

                    using (Pen pen = new Pen(LineColor))
                    {
                        pen.DashStyle = DashStyle.Dot;
                        // The row at list position 0 starts its vertical line at mid-height. A
                        // node with no next sibling stops at mid-height, forming an elbow. Every
                        // other row draws full height.
                        if (index == 0)
                            e.Graphics.DrawLine(pen, left, bounds.Top + bounds.Height / 2, left, bounds.Bottom);
                        else if (node.NextNode == null)
                            e.Graphics.DrawLine(pen, left, bounds.Top, left, bounds.Top + bounds.Height / 2);
                        else
                            e.Graphics.DrawLine(pen, left, bounds.Top, left, bounds.Bottom);

                        // Horizontal stub from just right of the vertical line to the head's right
                        // edge, at the row's vertical centre.
                        e.Graphics.DrawLine(pen, left + 2, bounds.Top + bounds.Height / 2, bounds.Right, bounds.Top + bounds.Height / 2);
                        TreeNode parent = node.Parent;

                        // Walks up Level ancestors. For each ancestor that still has a later
                        // sibling, it draws a full-height vertical line in that ancestor's column,
                        // so the ancestor's line continues past this descendant row.
                        for (int i = node.Level; i > 0; i--)
                        {
                            if (parent.NextNode != null)
                                e.Graphics.DrawLine(pen, (parent.Level + 1) * Indent - 4, bounds.Top, (parent.Level + 1) * Indent - 4, bounds.Bottom);

                            parent = parent.Parent;
                        }
                    }
                }
                //绘制按钮
                if (ShowPlusMinus && node.Nodes.Count > 0)
                {
                    // Only nodes with children get a button, and its rectangle is recorded so
                    // OnMouseDown can toggle the node when the image itself is clicked.
                    Image image;
                    if (node.IsExpanded)
                        image = Resources.treeNode_expanded_True;
                    else
                        image = Resources.treeNode_expanded_False;
                    //两张图片的尺寸不一样.png
                    Rectangle rectangle = new Rectangle(bounds.Right - 9 - 4, bounds.Y + (bounds.Height - image.Height) / 2, image.Width, image.Height);
                    e.Graphics.DrawImage(image, rectangle);
                    image.Dispose();
                    expanded_RectangleCollection.Add(new KeyValuePair<TreeNode, Rectangle>(node, rectangle));
                }

                // The check box column is 17 pixels wide starting at headLeft, and headLeft moves
                // past it so the text follows. The recorded hit rectangle is the image's own size,
                // not the whole column.
                if (CheckBoxes)
                {
                    Rectangle rectangle = new Rectangle(headLeft, top, 17, args.Size.Height);
                    headLeft = rectangle.Right;
                    Image image;

                    // The highlighted image variant is used while the mouse is over this node's
                    // text or check box, as tracked by OnMouseMove.
                    if (node == MouseMoveNode)
                    {
                        if (node.Checked)
                            image = Resources.Checked_True_highlight;
                        else
                            image = Resources.Checked_False_hightlight;
                    }
                    else
                    {
                        if (node.Checked)
                            image = Resources.Checked_True_normal;
                        else
                            image = Resources.Checked_False_normal;
                    }

                    Rectangle rectangle2 = new Rectangle(rectangle.X, rectangle.Y + (rectangle.Height - image.Height) / 2, image.Width, image.Height);
                    e.Graphics.DrawImage(image, rectangle2);
                    image.Dispose();
                    check_RectangleCollection.Add(new KeyValuePair<TreeNode, Rectangle>(node, rectangle2));
                }
            }

            // Both branches place the text rectangle at headLeft with the measured width;
            // owner-draw modes hand it to DrawNode instead of drawing directly.
            if (DrawMode == TreeViewDrawMode.Normal)
            {
                bounds = new Rectangle(headLeft, top, args.Size.Width, args.Size.Height);
                drawText(bounds, node, ref e);
            }
            else
            {
                bounds = new Rectangle(headLeft, top, args.Size.Width, args.Size.Height);
                TreeNodeStates treeNodeStates = TreeNodeStates.Default;

                // Only one state flag is set, with precedence Selected, then Checked, then Hot; a
                // selected and checked node reports only Selected.
                if (SelectedNode == node)
                    treeNodeStates = TreeNodeStates.Selected;
                else if (node.Checked)
                    treeNodeStates = TreeNodeStates.Checked;
                else if (MouseMoveNode == node)
                    treeNodeStates = TreeNodeStates.Hot;

                DrawTreeNodeEventArgs drawArgs = new DrawTreeNodeEventArgs(e.Graphics, node, bounds, treeNodeStates);
                OnDrawNode(drawArgs);

                // A DrawNode handler that sets DrawDefault gets the built-in text drawing on top
                // of whatever it drew.
                if (drawArgs.DrawDefault)
                    drawText(bounds, node, ref e);
            }
            // Only the text rectangle is stored, so clicks on indentation or connector lines
            // select nothing.
            node.bounds = bounds;
            node.isVisible = true;
            treeNode_RectangleCollection.Add(new KeyValuePair<TreeNode, Rectangle>(node, bounds));
        }

        /// <summary>
        /// Left presses only, resolved in priority order: expander image, then check box, then
        /// text, so one press performs at most one action. Each action raises a Before event first,
        /// and a handler that sets Cancel stops both the change and the After event.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button == MouseButtons.Left)
            {
                TreeNode treeNode = expanded_RectangleCollection.FirstOrDefault(x => x.Value.Contains(e.Location)).Key;
                if (treeNode != null)
                {
                    if (treeNode.IsExpanded)
                    {
                        TreeViewCancelEventArgs tv = new TreeViewCancelEventArgs(treeNode, false, TreeViewAction.ByMouse);
                        OnBeforeCollapse(tv);
                        if (!tv.Cancel)
                        {
                            treeNode.Collapse();
                            OnAfterCollapse(new TreeViewEventArgs(treeNode));
                        }
                    }
                    else
                    {
                        TreeViewCancelEventArgs tv = new TreeViewCancelEventArgs(treeNode, false, TreeViewAction.ByMouse);
                        OnBeforeExpand(tv);
                        if (!tv.Cancel)
                        {
                            treeNode.Expand();
                            OnAfterExpand(new TreeViewEventArgs(treeNode));
                        }
                    }
                }
                else
                {
                    treeNode = check_RectangleCollection.FirstOrDefault(x => x.Value.Contains(e.Location)).Key;
                    if (treeNode != null)
                    {
                        TreeViewCancelEventArgs tv = new TreeViewCancelEventArgs(treeNode, false, TreeViewAction.ByMouse);
                        OnBeforeCheck(tv);
                        if (!tv.Cancel)
                        {
                            // A check box click flips the Checked value.
                            treeNode.Checked = !treeNode.Checked;
                            OnAfterCheck(new TreeViewEventArgs(treeNode));
                        }
                    }
                    else
                    {
                        treeNode = treeNode_RectangleCollection.FirstOrDefault(x => x.Value.Contains(e.Location)).Key;
                        if (treeNode != null)
                        {
                            TreeViewCancelEventArgs tv = new TreeViewCancelEventArgs(treeNode, false, TreeViewAction.ByMouse);
                            OnBeforeSelect(tv);
                            if (!tv.Cancel)
                            {
                                // Assigning through the property also repaints, so the highlight
                                // moves immediately.
                                this.SelectedNode = treeNode;
                                OnAfterSelect(new TreeViewEventArgs(treeNode));
                            }
                        }
                    }
                }
            }
        }

        /// <summary>Raises the <see cref="E:System.Windows.Forms.Control.MouseClick" /> event.</summary>
        /// <param name="e">An <see cref="T:System.EventArgs" /> that contains the event data.</param>
        /// <filterpriority>2</filterpriority>
        protected override void OnMouseClick(MouseEventArgs e)
        {
            // Raised for any mouse button, but only when the pointer is over a node's recorded
            // text rectangle.
            base.OnMouseClick(e);
            TreeNode node = treeNode_RectangleCollection.FirstOrDefault(x => x.Value.Contains(e.Location)).Key;
            if (node != null)
                OnNodeMouseClick(new TreeNodeMouseClickEventArgs(node, e.Button, e.Clicks, e.X, e.Y));
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);

            TreeNode node = treeNode_RectangleCollection.FirstOrDefault(x => x.Value.Contains(e.Location)).Key;
            if (node != null)
                OnNodeMouseDoubleClick(new TreeNodeMouseClickEventArgs(node, e.Button, e.Clicks, e.X, e.Y));
        }

        protected override void OnMouseHover(EventArgs e)
        {
            base.OnMouseHover(e);
            // Hover event arguments carry no position, so the current cursor position is read and
            // converted to client coordinates before the lookup.
            Point location = PointToClient(Control.MousePosition);
            TreeNode node = treeNode_RectangleCollection.FirstOrDefault(x => x.Value.Contains(location)).Key;
            if (node != null)
                OnNodeMouseHover(new TreeNodeMouseHoverEventArgs(node));
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            // Text rectangles are checked before check box rectangles, so hovering either part of
            // a row makes that row the hot node.
            TreeNode node = treeNode_RectangleCollection.FirstOrDefault(x => x.Value.Contains(e.Location)).Key;
            if (node == null)
                node = check_RectangleCollection.FirstOrDefault(x => x.Value.Contains(e.Location)).Key;

            // Repaints only when the hot node changes, not on every mouse move.
            if (node != MouseMoveNode)
            {
                if (node != null)
                    MouseMoveNode = node;
                else if (MouseMoveNode != null)
                    MouseMoveNode = null;

                this.Invalidate();
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            // Clearing the hot node on leave removes underline and check box highlight from the
            // last hovered row.
            MouseMoveNode = null;
            this.Invalidate();//刷新节点样式
        }

        #region Events
        /// <summary>
        /// 树视图节点被选中或取消选中时发生。
        /// </summary>
        [Category("行为"), Description("当将要选中或取消选树节点上的复选框时发生。")]
        public event TreeViewCancelEventHandler BeforeCheck;
        [Category("行为"), Description("当已选中或取消选中树节点上的复选框时发生。")]
        public event TreeViewEventHandler AfterCheck;
        /// <summary>
        /// 在将要折叠节点时发生。
        /// </summary>
        [Category("行为"), Description("在将要折叠节点时发生。")]
        public event TreeViewCancelEventHandler BeforeCollapse;
        /// <summary>
        /// 在折叠树节点后发生。
        /// </summary>
        [Category("行为"), Description("在折叠树节点后发生。")]
        public event TreeViewEventHandler AfterCollapse;
        [Category("行为"), Description("在将要展开节点时发生。")]
        public event TreeViewCancelEventHandler BeforeExpand;
        /// <summary>
        /// 在节点展开后发生。
        /// </summary>
        [Category("行为"), Description("在节点展开后发生。")]
        public event TreeViewEventHandler AfterExpand;
        [Category("行为"), Description("当需要绘制节点时,在所有者描述模式下发生。")]
        public event DrawTreeNodeEventHandler DrawNode;
        /// <summary>
        /// 当需要策略节点矩形大小时,在所有者描述模式下发生。
        /// </summary>
        [Category("行为"), Description("当需要策略节点矩形大小时,在所有者描述模式下发生。")]
        public event MeasureNodeEventHandler MeasureNode;
        /// <summary>
        /// 当鼠标悬停在TreeNode上时发生。
        /// </summary>
        [Category("操作"), Description("当鼠标悬停在TreeNode上时发生。")]
        public event TreeNodeMouseHoverEventHandler NodeMouseHover;
        [Category("行为"), Description("在将要更改选定内容时发生。")]
        public event TreeViewCancelEventHandler BeforeSelect;
        [Category("行为"), Description("在更改选定内容后发生。")]
        public event TreeViewEventHandler AfterSelect;
        [Category("行为"), Description("用鼠标单击节点时发生。")]
        public event TreeNodeMouseClickEventHandler NodeMouseClick;
        [Category("行为"), Description("鼠标击节点时发生。")]
        public event TreeNodeMouseClickEventHandler NodeMouseDoubleClick;
        #endregion

        /// <summary>Begins updating</summary>
        public void BeginUpdate()
        {
            // Pair with EndUpdate; between the two calls, changes that go through this class's
            // Invalidate do not repaint.
            beginUpdate = true;
        }

        /// <summary>Collapses All Nodes</summary>
        public void CollapseAll()
        {
            // Collapse(false) is called on root nodes only.
            foreach (TreeNode node in Nodes)
            {
                node.Collapse(false);
            }
        }

        /// <summary>Ends the update.</summary>
        public void EndUpdate()
        {
            // Clears the flag before invalidating, otherwise the guarded Invalidate would ignore
            // this very call.
            beginUpdate = false;
            Invalidate();
        }

        /// <summary>
        /// Repaints the tree, unless an update begun by BeginUpdate is still open.
        /// </summary>
        public new void Invalidate()
        {
            if (!beginUpdate)
                base.Invalidate();
        }

        /// <summary>Expands All.</summary>
        public void ExpandAll()
        {
            // ExpandAll is called on each root node.
            foreach (TreeNode node in Nodes)
            {
                node.ExpandAll();
            }
        }

        /// <summary>
        /// Searches each node's Bounds depth-first across the whole tree, collapsed subtrees
        /// included, and returns the first node whose rectangle contains the point, or null.
        /// </summary>
        public TreeNode GetNodeAt(Point pt)
        {
            return GetNodeAt(Nodes, ref pt);
        }

        /// <summary>Gets the node at specified x- and y coordinates.</summary>
        /// <param name="x">The x.</param>
        /// <param name="y">The y.</param>
        /// <returns>The Node</returns>
        public TreeNode GetNodeAt(int x, int y)
        {
            return GetNodeAt(new Point(x, y));
        }

        /// <summary>Gets the number of elements actually contained in the TreeNodeCollection.</summary>
        /// <param name="includeSubTrees">
        /// <b>true</b> if count should reflect the total number of tree nodes, including all of the child nodes; otherwise the number
        /// of nodes at the root level (child nodes of this TreeView). The default is <b>true</b>.
        /// </param>
        /// <returns>The number of elements</returns>
        public int GetNodeCount(bool includeSubTrees)
        {
            // With subtrees, e.g. two roots where one has three children, the result is 5; without
            // them, 2.
            return includeSubTrees ? GetNodeCount(Nodes) : Nodes.Count;
        }

        /// <summary>
        /// Each On* method raises its event only when handlers are attached; subclasses can
        /// override these to act before or instead of the handlers.
        /// </summary>
        protected virtual void OnAfterCheck(TreeViewEventArgs e)
        {
            AfterCheck?.Invoke(this, e);
        }

        protected virtual void OnAfterExpand(TreeViewEventArgs e)
        {
            AfterExpand?.Invoke(this, e);
        }

        protected virtual void OnAfterSelect(TreeViewEventArgs e)
        {
            AfterSelect?.Invoke(this, e);
        }

        protected virtual void OnBeforeCheck(TreeViewCancelEventArgs e)
        {
            BeforeCheck?.Invoke(this, e);
        }

        protected internal virtual void OnAfterCollapse(TreeViewEventArgs e)
        {
            AfterCollapse?.Invoke(this, e);
        }

        /// <summary>
        /// Protected internal, so other code in this assembly can raise collapse events as well as
        /// subclasses.
        /// </summary>
        protected internal virtual void OnBeforeCollapse(TreeViewCancelEventArgs e)
        {
            BeforeCollapse?.Invoke(this, e);
        }

        protected virtual void OnBeforeExpand(TreeViewCancelEventArgs e)
        {
            BeforeExpand?.Invoke(this, e);
        }

        protected virtual void OnBeforeSelect(TreeViewCancelEventArgs e)
        {
            BeforeSelect?.Invoke(this, e);
        }

        protected virtual void OnDrawNode(DrawTreeNodeEventArgs e)
        {
            DrawNode?.Invoke(this, e);
        }

        /// <summary>Raises the <see cref="MeasureNode"/> event.</summary>
        /// <param name="e">The e.</param>
        protected virtual void OnMeasureNode(MeasureTreeNodeEventArgs e)
        {
            MeasureNode?.Invoke(this, e);
        }

        protected virtual void OnNodeMouseClick(TreeNodeMouseClickEventArgs e)
        {
            NodeMouseClick?.Invoke(this, e);
        }

        protected virtual void OnNodeMouseDoubleClick(TreeNodeMouseClickEventArgs e)
        {
            NodeMouseDoubleClick?.Invoke(this, e);
        }

        protected virtual void OnNodeMouseHover(TreeNodeMouseHoverEventArgs e)
        {
            NodeMouseHover?.Invoke(this, e);
        }

        /// <summary>
        /// Overridden without calling the base method, so the Invalidated event is not raised for
        /// this control.
        /// </summary>
        protected override void OnInvalidated(InvalidateEventArgs e)
        {
        }

        /// <summary>Resets the height of the item.</summary>
        public void ResetItemHeight()
        {
            // Restores the fallback to the font's height from the next paint onward.
            itemHeight = -1;
        }

        /// <summary>Determines whether [should serialize item height].</summary>
        /// <returns><c>true</c> if [should serialize item height]; otherwise, <c>false</c>.</returns>
        public bool ShouldSerializeItemHeight()
        {
            // Designer naming convention: together with ResetItemHeight this lets the property
            // grid reset the value and omit it from generated code when unset.
            return itemHeight != -1;
        }

        // Control属性
        /// <summary>
        /// 背景色
        /// </summary>
        [DefaultValue(typeof(Color), "White")]
        public override Color BackColor { get => base.BackColor; set => base.BackColor = value; }

        [Category("外观"), Description("获取或设置树视图控件中每个树节点的高度。")]
        public int ItemHeight
        {
            get
            {
                // With a font height of 17 and no explicit value, every row defaults to 17 pixels.
                return itemHeight == -1 ? Font.Height : itemHeight;
            }
            set
            {
                itemHeight = value;
            }
        }

        /// <summary>
        /// Node under the mouse, read when drawing the highlighted check box, the underlined text
        /// and the Hot state; setting it does not repaint by itself.
        /// </summary>
        [Browsable(false)]
        public TreeNode MouseMoveNode { get; set; }

        /// <summary>
        /// Gets the nodes.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content), Localizable(true), MergableProperty(false), Category("行为"), Description("TreeView 控件的根节点。")]
        public TreeNodeCollection Nodes
        {
            // Lazily created on first access, so the collection is never null for callers.
            get
            {
                if (nodes == null)
                {
                    nodes = new TreeNodeCollection();
                    nodes.treeView = this;
                }
                return nodes;
            }
        }

        /// <summary>
        /// Changing this property does not request a repaint.
        /// </summary>
        [DefaultValue(false)]
        [Category("行为"), Description("指示当鼠标移到节点上时,节点是否提供反馈。")]
        public bool HotTracking { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether check boxes are displayed next to the nodes.
        /// </summary>
        /// <value><c>true</c> if check boxes are displayed; otherwise, <c>false</c>.</value>
        [DefaultValue(false)]
        [Category("外观"), Description("是否在节点旁显示复选框。")]
        public bool CheckBoxes { get; set; }

        /// <summary>Gets or sets the selected node.</summary>
        /// <value>The selected node.</value>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Category("外观")]
        public TreeNode SelectedNode
        {
            get => selectedNode;
            set
            {
                // Accepts null to clear the selection; the repaint is skipped while an update is
                // open.
                selectedNode = value;
                Invalidate();
            }
        }

        #region Internal Methods
        /// <summary>Expands the nodes.</summary>
        /// <param name="nodeCollection">The node collection.</param>
        /// <returns>Array of expanded nodes</returns>
        internal static TreeNode[] expandNodes(TreeNodeCollection nodeCollection)
        {
            // Pre-order walk: each node is added before its children, and children are included
            // only under expanded nodes, matching the row order used by OnPaint.
            List<TreeNode> list = new List<TreeNode>();

            foreach (TreeNode node in nodeCollection)
            {
                list.Add(node);

                if (node.IsExpanded && node.Nodes.Count > 0)
                    list.AddRange(expandNodes(node.Nodes));
            }

            return list.ToArray();
        }

        /// <summary>Flats the node collection.</summary>
        /// <param name="nodeCollection">The node collection.</param>
        /// <returns>List of nodes</returns>
        internal static List<TreeNode> nodeCollectionFlat(TreeNodeCollection nodeCollection)
        {
            // Unlike expandNodes, includes every descendant regardless of expanded state, so
            // OnPaint can reset all nodes.
            List<TreeNode> list = new List<TreeNode>();

            foreach (TreeNode node in nodeCollection)
            {
                list.Add(node);

                if (node.Nodes.Count > 0)
                    list.AddRange(nodeCollectionFlat(node.Nodes));
            }

            return list;
        }
        #endregion

        #region Private
        void drawText(Rectangle bounds, TreeNode node, ref PaintEventArgs e)
        {
            Font font;
            Color colorText;
            Color colorBack;//背景色

            // Selected text is white on the system highlight colour; all other text is black on a
            // transparent background.
            if (SelectedNode == node)
            {
                colorText = Color.White;
                colorBack = SystemColors.Highlight;
            }
            else
            {
                colorText = Color.Black;
                colorBack = Color.Transparent;
            }

            if (node.NodeFont == null)
                font = Font;
            else
                font = node.NodeFont;

            // A new underlined font is created only for the hovered node, and only that derived
            // font is disposed after drawing; the node's font and the control's Font are left
            // alone.
            if (MouseMoveNode == node)
                font = new Font(font, font.Style | FontStyle.Underline);

            // Text is left-aligned and centred vertically inside the row's text rectangle.
            TextRenderer.DrawText(e.Graphics, node.Text, font, bounds, colorText, colorBack, TextFormatFlags.VerticalCenter);
            if (MouseMoveNode == node)
                font.Dispose();
        }

        /// <summary>
        /// A parent is tested before its children, so when rectangles overlap the shallower node
        /// wins.
        /// </summary>
        static TreeNode GetNodeAt(TreeNodeCollection nodeCollection, ref Point pt)
        {
            foreach (TreeNode node in nodeCollection)
            {
                if (node.Bounds.Contains(pt))
                    return node;
                if (node.Nodes.Count > 0)
                {
                    TreeNode child = GetNodeAt(node.Nodes, ref pt);
                    if (child != null)
                        return child;
                }
            }
            return null;
        }

        /// <summary>Gets the node count.</summary>
        /// <param name="nodeCollection">The node collection.</param>
        /// <returns>Number of nodes.</returns>
        internal static int GetNodeCount(TreeNodeCollection nodeCollection)
        {
            // Counts every node once: a root with two children, one of which has three children,
            // gives 1 + 2 + 3 = 6.
            int nodeCount = 0;

            foreach (TreeNode node in nodeCollection)
            {
                nodeCount++;
                if (node.Nodes.Count > 0)
                    nodeCount += GetNodeCount(node.Nodes); //Recursive call
            }

            return nodeCount;
        }
        #endregion
    }

    /// <summary>
    /// Handlers stop the pending change by setting Cancel to true; OnMouseDown always creates these
    /// with Cancel false and a ByMouse action.
    /// </summary>
    public class TreeViewCancelEventArgs : CancelEventArgs
    {
        public TreeViewCancelEventArgs(TreeNode node, bool cancel, TreeViewAction action) : base(cancel)
        {
            Node = node;
            Action = action;
        }

        /// <summary>
        /// The node the pending action applies to.
        /// </summary>
        public TreeNode Node { get; }
        public TreeViewAction Action { get; }
    }

    /// <summary>
    /// Carries the node after a completed check, expand, collapse or select.
    /// </summary>
    public class TreeViewEventArgs : EventArgs
    {
        /// <summary>
        /// Leaves Action at its default value; OnMouseDown uses only this constructor.
        /// </summary>
        public TreeViewEventArgs(TreeNode node)
        {
            Node = node;
        }

        public TreeViewEventArgs(TreeNode node, TreeViewAction action)
        {
            Node = node;
            Action = action;
        }

        public TreeNode Node { get; }
        public TreeViewAction Action { get; }
    }
}
