using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace Elvalia.Forms.Skin.Tests
{
    public class TreeViewTests
    {
        class CountingTree : TreeView
        {
            public int Paints;
            protected override void OnPaint(PaintEventArgs e)
            {
                Paints++;
                base.OnPaint(e);
            }
        }

        static bool ColumnHas(Bitmap bitmap, int x, Color color)
        {
            for (int y = 0; y < bitmap.Height; y++)
                if (bitmap.GetPixel(x, y).ToArgb() == color.ToArgb()) return true;
            return false;
        }

        [Fact]
        public void NodeStateFollowsTheTree()
        {
            var tree = new TreeView { Size = new Size(200, 100) };
            var root = tree.Nodes.Add("Root");
            var first = root.Nodes.Add("First");
            var last = root.Nodes.Add("Last");
            Assert.Same(last, root.LastNode);
            Assert.Null(last.LastNode);

            tree.SelectedNode = first;
            Assert.True(first.IsSelected);
            tree.SelectedNode = last;
            Assert.False(first.IsSelected);
            Assert.True(last.IsSelected);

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
                var branch = new TreeNode("Branch", new[] { new TreeNode("Child", new[] { grandchild }) });
                var inserted = new TreeNode("Inserted", new[] { new TreeNode("A", new[] { new TreeNode("B") }) });
                tree.Nodes.Add(branch);
                tree.Nodes.Insert(0, inserted);
                Assert.Equal(2, grandchild.Level);
                Assert.Same(tree, inserted.FirstNode.FirstNode.TreeView);

                var replacement = new TreeNode("Replacement");
                void Repaints(System.Action change)
                {
                    Ui.Pump();
                    tree.Paints = 0;
                    change();
                    Ui.Pump();
                    Assert.True(tree.Paints > 0);
                }
                Repaints(() => tree.Nodes.Insert(0, new TreeNode("X")));
                Repaints(() => tree.Nodes.RemoveAt(0));
                Repaints(() => tree.Nodes[0] = replacement);
                Assert.Null(inserted.TreeView);
                Repaints(() => tree.Nodes.Remove(branch));
                Assert.Null(branch.TreeView);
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
            var point = grandchild.Bounds.Location;
            Assert.Same(grandchild, tree.GetNodeAt(point));
            child.Collapse();
            Ui.Paint(tree).Dispose();
            Assert.Null(tree.GetNodeAt(point));
        }
    }
}
