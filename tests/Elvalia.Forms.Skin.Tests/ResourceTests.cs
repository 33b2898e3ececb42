/*
 * Checks that a loading SkinButton is disabled and samples the colours an expanded checkbox
 * TreeView paints at its expander and at a checked child's box. The tree is painted straight onto
 * a bitmap of its own size. The assembly attribute makes all test classes run one at a time, so
 * one test's forms, timers and pumped messages do not mix with another's.
 */
using System.Drawing;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Elvalia.Forms.Skin.Tests
{
    public class ResourceTests
    {
        class PaintedTree : TreeView
        {
            /// <summary>
            /// Exposes the protected OnPaint so the tree can be drawn on any Graphics, clipped to
            /// its client area, without being shown.
            /// </summary>
            public void PaintOn(Graphics g) => OnPaint(new PaintEventArgs(g, ClientRectangle));
        }

        [Fact]
        public void ButtonAndCheckedTreeLoadTheirImages()
        {
            using (var button = new SkinButton { Text = "OK" })
            using (var bitmap = new Bitmap(200, 100))
            using (var g = Graphics.FromImage(bitmap))
            using (var tree = new PaintedTree { CheckBoxes = true, Size = bitmap.Size })
            {
                // Setting Loading must turn Enabled off.
                button.Loading = true;
                Assert.False(button.Enabled);
                var root = tree.Nodes.Add("Root");
                root.Nodes.Add("Child").Checked = true;
                root.Expand();
                tree.PaintOn(g);
                // The expander sits at 19 + 5 - 9 - 4 = 11 on the root row; the child's check box
                // at 43 on the second row.
                Assert.Equal(Color.FromArgb(96, 98, 102).ToArgb(), bitmap.GetPixel(12, tree.ItemHeight / 2).ToArgb());
                Assert.Equal(Color.FromArgb(64, 158, 255).ToArgb(), bitmap.GetPixel(45, tree.ItemHeight * 3 / 2).ToArgb());
            }
        }
    }
}
