/*
 * Checks this project's TreeView and TreeNode. Presses on a row's expander, check box and text
 * expand, check and select, with their Before and After events in order. Nodes report their place
 * and count and can be found by key, owner drawing uses measured sizes, and BeginUpdate holds
 * painting. Adding, inserting, replacing and removing nodes attach or detach whole subtrees and
 * repaint. Several tests paint before reading bounds, hits or visibility.
 */
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace Elvalia.Forms.Skin.Tests
{
    public class TreeViewTests
    {
        /// <summary>
        /// Counts OnPaint calls, so tests can tell whether a change led to a repaint.
        /// </summary>
        class CountingTree : TreeView
        {
            public int Paints;
            protected override void OnPaint(PaintEventArgs e)
            {
                Paints++;
                base.OnPaint(e);
            }
        }

        /// <summary>
        /// Scans one pixel column top to bottom and reports whether any pixel matches the colour
        /// exactly, alpha included.
        /// </summary>
        static bool ColumnHas(Bitmap bitmap, int x, Color color)
        {
            for (int y = 0; y < bitmap.Height; y++)
                if (bitmap.GetPixel(x, y).ToArgb() == color.ToArgb()) return true;
            return false;
        }

        [Fact]
        public void ClicksExpandCheckAndSelectWithTheirEvents()
        {
            var tree = new TreeView { CheckBoxes = true, Size = new Size(200, 100) };
            var root = tree.Nodes.Add("Root");
            var child = root.Nodes.Add("Child");
            var events = new System.Collections.Generic.List<string>();
            tree.BeforeExpand += (s, e) => events.Add("BeforeExpand " + e.Node.Text);
            tree.AfterExpand += (s, e) => events.Add("AfterExpand " + e.Node.Text);
            // Cancelling every collapse keeps the root open after the second press on its
            // expander, and AfterCollapse never fires.
            tree.BeforeCollapse += (s, e) => e.Cancel = true;
            tree.AfterCollapse += (s, e) => events.Add("AfterCollapse");
            tree.BeforeCheck += (s, e) => events.Add("BeforeCheck " + e.Node.Text);
            tree.AfterCheck += (s, e) => events.Add("AfterCheck " + e.Node.Checked);
            tree.BeforeSelect += (s, e) => events.Add("BeforeSelect " + e.Node.Text);
            tree.AfterSelect += (s, e) => events.Add("AfterSelect " + e.Node.Text);
            tree.NodeMouseClick += (s, e) => events.Add("Click " + e.Node.Text);
            tree.NodeMouseDoubleClick += (s, e) => events.Add("DoubleClick " + e.Node.Text);
            int row = tree.ItemHeight;
            using (Ui.Show(tree))
            {
                // Row 0: the expander at x 11, the check box from 24, the text from 41.
                Ui.Call(tree, "OnMouseDown", Ui.Left(14, row / 2));
                Assert.True(root.IsExpanded);
                Ui.Pump();
                Ui.Call(tree, "OnMouseDown", Ui.Left(14, row / 2));
                Assert.True(root.IsExpanded);
                // Row 1 (level 1): the check box from 43, the text from 60.
                Ui.Call(tree, "OnMouseDown", Ui.Left(48, row + row / 2));
                Ui.Call(tree, "OnMouseDown", Ui.Left(65, row + row / 2));
                Ui.Call(tree, "OnMouseClick", Ui.Left(65, row + row / 2));
                Ui.Call(tree, "OnMouseDoubleClick", Ui.Left(65, row + row / 2, 2));
            }
            // Events must appear in exactly this order, with no entry from the cancelled collapse.
            Assert.Equal(new[] { "BeforeExpand Root", "AfterExpand Root", "BeforeCheck Child", "AfterCheck True", "BeforeSelect Child", "AfterSelect Child", "Click Child", "DoubleClick Child" }, events);
            Assert.Same(child, tree.SelectedNode);
            Assert.True(child.Checked);
        }

        [Fact]
        public void NodesNavigateCountAndFind()
        {
            var tree = new TreeView();
            var a = tree.Nodes.Add("a", "A");
            var b = tree.Nodes.Add("b", "B");
            var deep = a.Nodes.Add("b", "Deep");
            // Counting with true includes deep under a. Find without recursion sees only top-level
            // keys, while the recursive search visits a's children before moving on to b.
            Assert.Equal(3, tree.GetNodeCount(true));
            Assert.Equal(2, tree.GetNodeCount(false));
            Assert.Equal(new[] { b }, tree.Nodes.Find("b", false));
            Assert.Equal(new[] { deep, b }, tree.Nodes.Find("b", true));
            Assert.Same(b, a.NextNode);
            Assert.Same(a, b.PrevNode);
            Assert.Null(a.PrevNode);
            Assert.Equal(1, b.Index);
            Assert.Equal(1, deep.Level);
            Assert.Same(a, deep.Parent);

            // ExpandAll and CollapseAll are checked on a, the one node with children.
            tree.ExpandAll();
            Assert.True(a.IsExpanded);
            tree.CollapseAll();
            Assert.False(a.IsExpanded);
        }

        [Fact]
        public void OwnerDrawGetsMeasuredNodes()
        {
            var tree = new TreeView { DrawMode = TreeViewDrawMode.OwnerDrawAll, Size = new Size(200, 100) };
            tree.Nodes.Add("A");
            tree.Nodes.Add("B");
            // Every node measures 50 by 30, so rows stack at y 0 and 30, and 10,40 falls in the
            // second.
            tree.MeasureNode += (s, e) => e.Size = new Size(50, 30);
            var drawn = new System.Collections.Generic.List<Rectangle>();
            tree.DrawNode += (s, e) => drawn.Add(e.Bounds);
            Ui.Paint(tree).Dispose();
            Assert.Equal(new[] { new Rectangle(0, 0, 50, 30), new Rectangle(0, 30, 50, 30) }, drawn);
            Assert.Same(tree.Nodes[1], tree.GetNodeAt(10, 40));
        }

        [Fact]
        public void NodeStateFollowsTheTree()
        {
            var tree = new TreeView { Size = new Size(200, 100) };
            var root = tree.Nodes.Add("Root");
            var first = root.Nodes.Add("First");
            var last = root.Nodes.Add("Last");
            // LastNode is the last child, and a node with no children has no LastNode.
            Assert.Same(last, root.LastNode);
            Assert.Null(last.LastNode);

            // Selecting another node clears the first node's IsSelected.
            tree.SelectedNode = first;
            Assert.True(first.IsSelected);
            tree.SelectedNode = last;
            Assert.False(first.IsSelected);
            Assert.True(last.IsSelected);

            // Visibility is read after a paint. Expanded, the child shows; collapsed, the root
            // still shows but the child does not.
            root.Expand();
            Ui.Paint(tree).Dispose();
            Assert.True(first.IsVisible);
            root.Collapse();
            Ui.Paint(tree).Dispose();
            Assert.True(root.IsVisible);
            Assert.False(first.IsVisible);
        }

        [Fact]
        public void UpdateHoldsRepaintsUntilEndUpdate()
        {
            var tree = new CountingTree { Size = new Size(200, 100) };
            using (Ui.Show(tree))
            {
                // Paints is reset after the show, so only paints from the changes below count.
                // None may happen before EndUpdate, and exactly one after it.
                tree.Paints = 0;
                tree.BeginUpdate();
                var root = tree.Nodes.Add("Root");
                root.Nodes.Add("Child").Checked = true;
                root.Expand();
                Ui.Pump();
                Assert.Equal(0, tree.Paints);
                tree.EndUpdate();
                Ui.Pump();
                Assert.Equal(1, tree.Paints);
            }
        }

        [Fact]
        public void LinesAreDrawnWithLineColor()
        {
            // Only LineColor is set, and the column must hold red and no black, so no line there
            // is drawn in black.
            var tree = new TreeView { Size = new Size(200, 100), LineColor = Color.Red };
            tree.Nodes.Add("Root").Nodes.Add("Child");
            tree.Nodes.Add("Second");
            tree.ExpandAll();
            using (var bitmap = Ui.Paint(tree))
            {
                // The root nodes' vertical line runs at x 19 + 5 - 9 = 15.
                Assert.True(ColumnHas(bitmap, 15, Color.Red));
                Assert.False(ColumnHas(bitmap, 15, Color.Black));
            }
        }
    
        [Fact]
        public void FullPathJoinsTheTextsFromTheRoot()
        {
            // FullPath joins node texts from the top with PathSeparator, here giving Root/Child.
            var tree = new TreeView { PathSeparator = "/" };
            var child = tree.Nodes.Add("Root").Nodes.Add("Child");
            Assert.Equal("Root/Child", child.FullPath);
        }

        [Fact]
        public void EveryLevelJoinsTheTreeAndEveryChangeRepaints()
        {
            var tree = new CountingTree { Size = new Size(200, 100) };
            using (Ui.Show(tree))
            {
                var grandchild = new TreeNode("Grandchild");
                // Both subtrees are built before joining the tree, so adding or inserting the top
                // node must reach every descendant. grandchild gets level 2, and the deepest
                // inserted node gets the tree.
                var branch = new TreeNode("Branch", new[] { new TreeNode("Child", new[] { grandchild }) });
                var inserted = new TreeNode("Inserted", new[] { new TreeNode("A", new[] { new TreeNode("B") }) });
                tree.Nodes.Add(branch);
                tree.Nodes.Insert(0, inserted);
                Assert.Equal(2, grandchild.Level);
                Assert.Same(tree, inserted.FirstNode.FirstNode.TreeView);

                var replacement = new TreeNode("Replacement");
                // Pumps pending messages before resetting the count, so paints left from earlier
                // steps are not credited to the change.
                void Repaints(System.Action change)
                {
                    Ui.Pump();
                    tree.Paints = 0;
                    change();
                    Ui.Pump();
                    Assert.True(tree.Paints > 0);
                }
                // After the inserts the order is inserted, branch. X goes in at 0 and is removed
                // again, then replacement takes inserted's place at 0 and inserted loses its tree.
                Repaints(() => tree.Nodes.Insert(0, new TreeNode("X")));
                Repaints(() => tree.Nodes.RemoveAt(0));
                Repaints(() => tree.Nodes[0] = replacement);
                Assert.Null(inserted.TreeView);
                Repaints(() => tree.Nodes.Remove(branch));
                Assert.Null(branch.TreeView);
                // Clearing detaches replacement, the last remaining node.
                Repaints(() => tree.Nodes.Clear());
                Assert.Null(replacement.TreeView);
            }
        }

        [Fact]
        public void NodesUnderACollapsedBranchAreNotHit()
        {
            var tree = new TreeView { Size = new Size(200, 100) };
            var child = tree.Nodes.Add("Root").Nodes.Add("Child");
            var grandchild = child.Nodes.Add("Grandchild");
            tree.ExpandAll();
            Ui.Paint(tree).Dispose();
            // The grandchild's bounds are read from the expanded paint. After its parent
            // collapses, nothing is drawn at that point, so GetNodeAt must return null rather than
            // the hidden node.
            var point = grandchild.Bounds.Location;
            Assert.Same(grandchild, tree.GetNodeAt(point));
            child.Collapse();
            Ui.Paint(tree).Dispose();
            Assert.Null(tree.GetNodeAt(point));
        }
    }
}
