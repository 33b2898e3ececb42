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
    }
}
