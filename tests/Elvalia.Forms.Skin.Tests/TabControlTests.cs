using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using Xunit;

namespace Elvalia.Forms.Skin.Tests
{
    public class TabControlTests
    {
        [Fact]
        public void PageRemovedFromControlsLeavesTabPagesOnce()
        {
            var tabs = new TabControl();
            var first = tabs.TabPages.Add("First");
            var second = tabs.TabPages.Add("Second");

            tabs.Controls.Remove(first);
            Assert.Equal(new[] { second }, tabs.TabPages);

            Assert.True(tabs.TabPages.Remove(second));
            Assert.False(tabs.TabPages.Remove(second));
            Assert.Empty(tabs.TabPages);
            Assert.Empty(tabs.Controls);
        }

        [Fact]
        public void TabPagesAreEditedWithTheProjectsCollectionEditor()
        {
            var tabs = new TabControl();
            Assert.IsType<Design.CollectionEditor>(TypeDescriptor.GetEditor(tabs.TabPages, typeof(UITypeEditor)));
        }
    }
}
