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
    
        [Fact]
        public void DrawItemGetsEachPagesPosition()
        {
            var tabs = new TabControl { Size = new System.Drawing.Size(300, 200) };
            tabs.TabPages.Add("A");
            tabs.TabPages.Add("B").TabVisible = false;
            tabs.TabPages.Add("C");
            var indexes = new System.Collections.Generic.List<int>();
            tabs.DrawItem += (s, e) => indexes.Add(e.Index);
            Ui.Paint(tabs).Dispose();
            Assert.Equal(new[] { 0, 2 }, indexes);
        }
    }
}
