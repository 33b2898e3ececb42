/*
 * Checks this project's TabControl. Headers are laid out from Offset and Interval along the chosen
 * edge, with pages placed beside them. A header click selects through SelectedTabChanging and
 * SelectedTabChanged, hidden pages get no header, and TabPages stays in step with Controls.
 * GetTabPageBounds and DrawItem are read after a show or paint.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using Xunit;

namespace Elvalia.Forms.Skin.Tests
{
    public class TabControlTests
    {
        [Fact]
        public void HeadersAreLaidOutAndAClickSelects()
        {
            // The pages are added between BeginInit and EndInit, and after EndInit the first page
            // is the selected one.
            var tabs = new TabControl { Size = new System.Drawing.Size(300, 200), Offset = 10, Interval = 4 };
            tabs.BeginInit();
            var first = tabs.TabPages.Add("A");
            var second = tabs.TabPages.Add("B");
            var third = tabs.TabPages.Add("C");
            tabs.EndInit();
            Assert.Same(first, tabs.SelectedTab);
            TabPageChangedEventArgs changed = null;
            tabs.SelectedTabChanged += (s, e) => changed = e;
            using (Ui.Show(tabs))
            {
                // Headers here are 60 by 30. The first starts at Offset 10, the second at 10 + 60
                // + 4 = 74 and the third at 138, and pages begin below the 30-high header band.
                Assert.Equal(new Rectangle(74, 0, 60, 30), tabs.GetTabPageBounds(second));
                Assert.Equal(30, third.Top);

                // x 140 lies in the third header (138 to 198). The change event carries the
                // previous and the new page, and only the new page stays visible.
                Ui.Call(tabs, "OnMouseClick", Ui.Left(140, 10));
                Assert.Same(third, tabs.SelectedTab);
                Assert.Same(first, changed.PrevPage);
                Assert.Same(third, changed.Page);
                Assert.True(third.Visible);
                Assert.False(first.Visible);

                // Along the left edge the same layout runs downward: the second header sits at y
                // 74 and is 30 wide, and pages start at x 30.
                tabs.Alignment = TabAlignment.Left;
                Ui.Paint(tabs).Dispose();
                Assert.Equal(new Rectangle(0, 74, 30, 60), tabs.GetTabPageBounds(second));
                Assert.Equal(30, third.Left);

                // Clearing TabPages must also empty Controls.
                tabs.TabPages.Clear();
                Assert.Empty(tabs.TabPages);
                Assert.Empty(tabs.Controls);
            }
        }

        [Fact]
        public void CancelledChangingKeepsTheSelection()
        {
            var tabs = new TabControl();
            var first = tabs.TabPages.Add("A");
            var second = tabs.TabPages.Add("B");
            tabs.SelectedTab = first;
            bool changed = false;
            tabs.SelectedTabChanging += (s, e) => e.Cancel = e.Page == second;
            tabs.SelectedTabChanged += (s, e) => changed = true;
            tabs.SelectedTab = second;
            Assert.Same(first, tabs.SelectedTab);
            Assert.False(changed);
        }

        [Fact]
        public void HiddenTabsAndHiddenHeadersGetNoBounds()
        {
            var tabs = new TabControl { Size = new System.Drawing.Size(300, 200) };
            var first = tabs.TabPages.Add("A");
            var hidden = tabs.TabPages.Add("B");
            tabs.TabPages.Add("C");
            hidden.TabVisible = false;
            // With default spacing the first header spans 0 to 60. The hidden page is skipped, so
            // C starts at 60 and a click at 70 lands on C, not on the hidden page.
            Ui.Paint(tabs).Dispose();
            Assert.Equal(Rectangle.Empty, tabs.GetTabPageBounds(hidden));
            Assert.Equal(60, tabs.GetTabPageBounds(tabs.TabPages[2]).X);
            Ui.Call(tabs, "OnMouseClick", Ui.Left(70, 10));
            Assert.NotSame(hidden, tabs.SelectedTab);

            // Without headers the display area starts at the top edge.
            tabs.ShowTabs = false;
            Assert.Equal(0, tabs.DisplayRectangle.Top);
        }

        [Fact]
        public void ImageListImagesWidenTheHeader()
        {
            var tabs = new TabControl { Size = new System.Drawing.Size(300, 200), ImageList = new ImageList { ImageSize = new Size(16, 16) } };
            tabs.ImageList.Images.Add(new Bitmap(16, 16));
            var page = tabs.TabPages.Add("Some long caption");
            int plain;
            Ui.Paint(tabs).Dispose();
            plain = tabs.GetTabPageBounds(page).Width;
            page.ImageIndex = 0;
            Ui.Paint(tabs).Dispose();
            // Giving the page an image widens its header by the image's 16 pixels plus 6 more.
            Assert.Equal(plain + 16 + 6, tabs.GetTabPageBounds(page).Width);
        }

        [Fact]
        public void PageRemovedFromControlsLeavesTabPagesOnce()
        {
            var tabs = new TabControl();
            var first = tabs.TabPages.Add("First");
            var second = tabs.TabPages.Add("Second");

            // Removing a page through Controls also removes it from TabPages. Remove then reports
            // true once and false when the page is already gone.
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
            // TypeDescriptor must resolve the editor for TabPages to exactly
            // Design.CollectionEditor.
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
            // Index is the page's position in TabPages, so the hidden page 1 leaves a gap and C
            // keeps index 2.
            tabs.DrawItem += (s, e) => indexes.Add(e.Index);
            Ui.Paint(tabs).Dispose();
            Assert.Equal(new[] { 0, 2 }, indexes);
        }
    }
}
