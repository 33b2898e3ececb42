/*
 * Checks that a ListBox's scroll extension raises PaintScrollBackgroundImage for the scroll strip.
 * ScrollList only exposes the protected scrollableControlExtension field, so the test can hook
 * that event.
 */
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace Elvalia.Forms.Skin.Tests
{
    public class ScrollTests
    {
        class ScrollList : ListBox
        {
            public ScrollableControlExtension Extension => scrollableControlExtension;
        }

        [Fact]
        public void ThumbStripIsPaintedThroughTheWindowDC()
        {
            var list = new ScrollList { Size = new Size(100, 60), ItemHeight = 20 };
            // 30 rows of 20 far exceed 60 pixels, so the list has a scroll range to draw.
            for (int i = 0; i < 30; i++)
                list.Items.Add(i);
            Rectangle strip = Rectangle.Empty;
            list.Extension.PaintScrollBackgroundImage += (s, e) =>
            {
                strip = e.ClipRectangle;
                e.Graphics.Clear(Color.Red);
            };
            using (Ui.Show(list))
            {
                list.SetScrollSize(8);
                list.Refresh();
                Ui.Pump();
                // The handler records the clip it was given, and the strip is expected at the
                // window's left edge, 13 wide and the full 60 high.
                Assert.Equal(new Rectangle(0, 0, 13, 60), strip);
            }
        }
    }
}
