using Xunit;

namespace Elvalia.Forms.Skin.Tests
{
    public class CollectionTests
    {
        [Fact]
        public void ObjectCollectionWithoutOwnerIsUsable()
        {
            var items = new ObjectCollection();
            Assert.Equal(0, items.Count);
            items.Add("a");
            items.Insert(0, "b");
            Assert.Equal("b", items[0]);
            Assert.Equal(1, items.IndexOf("a"));
            items.Clear();
            Assert.Equal(0, items.Count);
        }
    }
}
