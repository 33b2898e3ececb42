/*
 * Checks the Steps control's layout and colours by sampling painted pixels. Horizontal steps split
 * the width evenly, with a line from each circle to the item's right edge. Vertical steps take
 * their height from MeasureItem and colour each circle by its place relative to Active. An item's
 * Image is drawn where its circle sits.
 */
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using Xunit;

namespace Elvalia.Forms.Skin.Tests
{
    public class StepsTests
    {
        [Fact]
        public void HorizontalLaysItemsAcrossWithTheLineBetweenCircles()
        {
            var steps = new Steps { Size = new Size(300, 120) };
            for (int i = 0; i < 3; i++)
                steps.Items.Add(new StepsItem { Title = "Step", Description = "Text", Status = StepsStatusEnum.Error });
            using (var bitmap = Ui.Paint(steps))
            {
                // Each item is 100 wide; its circle spans x 5 to 29 at y 5 to 29, and the line runs
                // at y 17 from the circle to the item's right edge.
                Assert.Equal(Color.FromArgb(192, 196, 204).ToArgb(), bitmap.GetPixel(60, 17).ToArgb());
                Assert.Equal(Color.FromArgb(192, 196, 204).ToArgb(), bitmap.GetPixel(160, 17).ToArgb());
                Assert.True(Ui.Near(Color.FromArgb(245, 108, 108), bitmap.GetPixel(205, 17), 40));
                Assert.Equal(Color.White.ToArgb(), bitmap.GetPixel(260, 17).ToArgb());
            }
        }
    
        [Fact]
        public void VerticalStepsColourByStatusAndActiveWithHooks()
        {
            // Active is set before any item exists.
            var steps = new Steps { Orientation = Orientation.Vertical, Active = 1, Size = new Size(200, 200) };
            using (var image = new Bitmap(24, 24))
            {
                using (var g = Graphics.FromImage(image)) g.Clear(Color.Red);
                steps.Items.Add(new StepsItem { Title = "One" });
                steps.Items.Add(new StepsItem { Title = "Two" });
                steps.Items.Add(new StepsItem { Title = "Three", Image = image });
                steps.MeasureItem += (s, e) => e.ItemHeight = 60;
                using (var form = Ui.Show(steps))
                using (var bitmap = Ui.Paint(steps))
                {
                    // Each item is 60 high, so the same circle offsets repeat per item. y 17 and
                    // 77 sample the first two circles, x 17 at y 45 samples the line below the
                    // first, and y 137 samples the third item's image.
                    Assert.True(Ui.Near(Color.Black, bitmap.GetPixel(5, 17), 40));
                    Assert.True(Ui.Near(Color.FromArgb(64, 158, 255), bitmap.GetPixel(5, 77), 40));
                    Assert.Equal(Color.FromArgb(192, 196, 204).ToArgb(), bitmap.GetPixel(17, 45).ToArgb());
                    Assert.Equal(Color.Red.ToArgb(), bitmap.GetPixel(17, 137).ToArgb());
                }
                // DrawItem is hooked only after the first paint, so bounds holds just the second
                // paint's items, each 60 high across the full 200 width.
                var bounds = new List<Rectangle>();
                steps.DrawItem += (s, e) => bounds.Add(e.Bounds);
                Ui.Paint(steps).Dispose();
                Assert.Equal(new Rectangle(0, 60, 200, 60), bounds[1]);
            }
        }
    }
}
