using System.Drawing;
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
    }
}
