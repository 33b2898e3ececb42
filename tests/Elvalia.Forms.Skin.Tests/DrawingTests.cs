using System;
using System.Drawing;
using System.Linq;
using Xunit;

namespace Elvalia.Forms.Skin.Tests
{
    public class DrawingTests
    {
        [Fact]
        public void OpaqueTopColourHidesTheBase()
        {
            Assert.Equal(Color.Black.ToArgb(), Color.White.Blend(Color.Black).ToArgb());
        }

        [Fact]
        public void BreadcrumbTipsAndNotchesAreAtMidHeight()
        {
            var tall = new Rectangle(0, 0, 20, 100);
            using (var start = tall.GetBreadcrumbStartNodePath())
            using (var middle = tall.GetBreadcrumbMiddleNodePath())
            using (var end = tall.GetBreadcrumbEndNodePath())
            {
                Assert.Contains(new PointF(30, 50), start.PathPoints);
                Assert.Contains(new PointF(30, 50), middle.PathPoints);
                Assert.Contains(new PointF(10, 50), middle.PathPoints);
                Assert.Contains(new PointF(10, 50), end.PathPoints);
            }
        }
    }
}
