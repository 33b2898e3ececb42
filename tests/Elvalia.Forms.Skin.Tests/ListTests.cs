/*
 * Checks this project's ListBox and LayoutView. Rows and tiles are laid out from MeasureItem or
 * ItemSize, and a click selects the item under the pointer and then raises ItemClick.
 * ProcessDialogKey handles only Up and Down, and SelectedItem accepts only items in Items. Bounds
 * are read back through DrawItem handlers attached before a paint.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace Elvalia.Forms.Skin.Tests
{
    public class ListTests
    {
        class Fruit
        {
            public string Name { get; set; }
        }

        [Fact]
        public void ListBoxDrawsRowsAndClickSelectsThenRaisesItemClick()
        {
            // MeasureItem sets every row to 20 pixels, so row n spans y 20n to 20n + 20.
            var list = new ListBox { Size = new Size(120, 60), DisplayMember = "Name" };
            var apple = new Fruit { Name = "Apple" };
            var pear = new Fruit { Name = "Pear" };
            list.Items.Add(apple);
            list.Items.Add(pear);
            list.MeasureItem += (s, e) => e.ItemHeight = 20;
            var events = new List<string>();
            list.SelectedIndexChanged += (s, e) => events.Add("changed " + list.SelectedIndex);
            list.ItemClick += (s, e) => events.Add("click " + ((Fruit)e.Item).Name);
            using (Ui.Show(list))
            {
                // y 25 lies in row 1 (20 to 40), so Pear is selected first and ItemClick follows,
                // in that order.
                Ui.Call(list, "OnMouseClick", Ui.Left(10, 25));
                Assert.Equal(new[] { "changed 1", "click Pear" }, events);
                Assert.Same(pear, list.SelectedItem);

                // Up from index 1 moves to 0 and reports the key as handled.
                Assert.True((bool)Ui.Call(list, "ProcessDialogKey", Keys.Up));
                Assert.Equal(0, list.SelectedIndex);
                // Moving below the view scrolls through Get/SetScrollInfo and WM_VSCROLL.
                for (int i = 0; i < 4; i++)
                    list.Items.Add(new Fruit { Name = "More" });
                // With six rows of 20 in a 60-high list only three fit, so five presses of Down
                // from 0 reach index 5, the last item, below the first view.
                Ui.Pump();
                for (int i = 0; i < 5; i++)
                    Ui.Call(list, "ProcessDialogKey", Keys.Down);
                Assert.Equal(5, list.SelectedIndex);
                // Selecting 0 again must bring the view back to the top, since the next paint is
                // expected to draw row 1 at y 20 across the full client width.
                list.SelectedIndex = 0;

                var bounds = new List<Rectangle>();
                list.DrawItem += (s, e) => bounds.Add(e.Bounds);
                Ui.Paint(list).Dispose();
                Assert.Equal(new Rectangle(0, 20, list.ClientSize.Width, 20), bounds[1]);
            }
        }

        [Fact]
        public void ListBoxKeepsOnlyUpAndDown()
        {
            var list = new ListBox();
            list.Items.Add("a");
            list.Items.Add("b");
            // With nothing selected, Down selects index 0, and Up at 0 stays there, yet both count
            // as handled. Tab and Escape return false and are left to the caller.
            Assert.True((bool)Ui.Call(list, "ProcessDialogKey", Keys.Down));
            Assert.Equal(0, list.SelectedIndex);
            Assert.True((bool)Ui.Call(list, "ProcessDialogKey", Keys.Up));
            Assert.Equal(0, list.SelectedIndex);
            Assert.False((bool)Ui.Call(list, "ProcessDialogKey", Keys.Tab));
            Assert.False((bool)Ui.Call(list, "ProcessDialogKey", Keys.Escape));
        }

        [Fact]
        public void ListBoxRejectsASelectedItemNotInItems()
        {
            var list = new ListBox();
            list.Items.Add("a");
            // Assigning an item that is not in Items must throw exactly ArgumentException rather
            // than being ignored.
            Assert.Throws<System.ArgumentException>(() => list.SelectedItem = "b");
        }

        [Fact]
        public void LayoutViewWrapsTilesAndClicksSelect()
        {
            // Tiles are 40 wide with 5 between, so columns start at 0 and 45. A third tile would
            // end at 130, past 100, so T2 wraps to y 20 + 5 = 25.
            var view = new LayoutView { Size = new Size(100, 80), ItemSize = new Size(40, 20), ColumnSpacing = 5, RowSpacing = 5 };
            for (int i = 0; i < 3; i++)
                view.Items.Add("T" + i);
            var bounds = new List<Rectangle>();
            view.DrawItem += (s, e) => bounds.Add(e.Bounds);
            object clicked = null, doubleClicked = null;
            view.ItemClick += (s, e) => clicked = e.Item;
            view.ItemDoubleClick += (s, e) => doubleClicked = e.Item;
            using (Ui.Show(view))
            {
                bounds.Clear();
                Ui.Paint(view).Dispose();
                Assert.Equal(new[] { new Rectangle(0, 0, 40, 20), new Rectangle(45, 0, 40, 20), new Rectangle(0, 25, 40, 20) }, bounds);

                // 5,30 falls in T2's tile (0,25 to 40,45), and 50,5 falls in T1's tile (45,0 to
                // 85,20).
                Ui.Call(view, "OnMouseClick", Ui.Left(5, 30));
                Assert.Equal("T2", clicked);
                Assert.Equal(2, view.SelectedIndex);
                Ui.Call(view, "OnMouseDoubleClick", Ui.Left(50, 5, 2));
                Assert.Equal("T1", doubleClicked);
            }
        }

        [Fact]
        public void LayoutViewWrapsWithinTheClientAreaBesideTheScrollBar()
        {
            var view = new LayoutView { Size = new Size(110, 60), ItemSize = new Size(48, 20) };
            for (int i = 0; i < 10; i++)
                view.Items.Add("T" + i);
            var bounds = new List<Rectangle>();
            view.DrawItem += (s, e) => bounds.Add(e.Bounds);
            using (Ui.Show(view))
            {
                // Ten 48 by 20 tiles need more than 60 pixels of height, so a vertical scroll bar
                // takes part of the width. Every tile must end within the narrower client area,
                // which the range check keeps between one tile width and 95.
                view.Width = 100;
                Ui.Pump();
                bounds.Clear();
                Ui.Paint(view).Dispose();
                Assert.InRange(view.ClientSize.Width, 48, 95);
                Assert.All(bounds, b => Assert.InRange(b.Right, 0, view.ClientSize.Width));
            }
        }

        [Fact]
        public void LayoutViewMeasureItemSetsTheTileSize()
        {
            var view = new LayoutView { Size = new Size(100, 80) };
            view.Items.Add("wide");
            view.Items.Add("next");
            // The first tile is 90 wide, so the 40-wide second one cannot fit beside it in 100 and
            // wraps to y 20; the height stays at 20.
            view.MeasureItem += (s, e) => e.ItemWidth = e.Index == 0 ? 90 : 40;
            var bounds = new List<Rectangle>();
            view.DrawItem += (s, e) => bounds.Add(e.Bounds);
            Ui.Paint(view).Dispose();
            Assert.Equal(new Rectangle(0, 20, 40, 20), bounds[1]);
        }
    }
}
