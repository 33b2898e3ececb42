using System.Collections;
using Xunit;

namespace Elvalia.Forms.Skin.Tests
{
    public class CollectionTests
    {
        [Fact]
        public void ObjectCollectionWithoutOwnerIsUsable()
        {
            var items = new ObjectCollection();
            Assert.Empty(items);
            Assert.Equal(0, items.Add("a"));
            items.Insert(0, "b");
            Assert.Equal("b", items[0]);
            Assert.Equal(1, items.IndexOf("a"));
            Assert.Equal(2, items.Add("c"));
            items.Clear();
            Assert.Empty(items);
        }

        [Fact]
        public void TreeNodeCollectionAddReturnsTheIndex()
        {
            IList nodes = new TreeView().Nodes;
            Assert.Equal(0, nodes.Add(new TreeNode("a")));
            Assert.Equal(1, nodes.Add(new TreeNode("b")));
        }
    
        class PaintCounter : ButtonGroup
        {
            public int Paints;
            protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
            {
                Paints++;
                base.OnPaint(e);
            }
        }

        [Fact]
        public void ItemCollectionsNameIndexAndRepaintTheirOwner()
        {
            var group = new PaintCounter();
            using (Ui.Show(group))
            {
                group.Paints = 0;
                Assert.Equal(0, ((IList)group.Buttons).Add(new ButtonGroupItem()));
                group.Buttons.Add(new ButtonGroupItem { Name = "own" });
                Ui.Pump();
                Assert.True(group.Paints > 0);
                Assert.Equal("ButtonGroupItem1", group.Buttons[0].Name);
                Assert.Equal("own", group.Buttons[1].Name);
            }

            var card = new CardPanel();
            card.Buttons.Add(new CardPanelItem());
            Assert.Equal("CardPanelItem1", card.Buttons[0].Name);

            var crumbs = new BreadcrumbItemCollection(null);
            var first = new BreadcrumbItem();
            var last = new BreadcrumbItem();
            Assert.Equal(0, ((IList)crumbs).Add(first));
            crumbs.Add(last);
            Assert.Equal("BreadcrumbItem2", last.Name);
            Assert.False(crumbs.IsLast(first));
            Assert.True(crumbs.IsLast(last));
        }
    }
}
