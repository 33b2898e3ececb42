/*
 * Checks the colour and shape helpers from the Theme namespace: Blend, which lays one colour over
 * another, and two fixed-alpha helpers. It also checks the breadcrumb and rounded-corner path
 * builders on a Rectangle and CutEllipse on an image. Each test disposes the paths and images it
 * creates.
 */
using System;
using System.Drawing;
using System.Linq;
using Elvalia.Forms.Skin.Controls.Theme;
using Xunit;

namespace Elvalia.Forms.Skin.Tests
{
    public class DrawingTests
    {
        [Fact]
        public void OpaqueTopColourHidesTheBase()
        {
            // The argument is the top colour, so opaque black hides white. The expected 192, 85,
            // 85, 85 follows for 50% black over 50% white: alpha is 128 + 128 × 127 / 255 ≈ 192,
            // and each channel is 255 × 128 × 127 / 255 / 192 ≈ 85. Two fully transparent colours
            // must give alpha 0.
            Assert.Equal(Color.Black.ToArgb(), Color.White.Blend(Color.Black).ToArgb());
            Assert.Equal(Color.FromArgb(192, 85, 85, 85).ToArgb(), Color.FromArgb(128, Color.White).Blend(Color.FromArgb(128, Color.Black)).ToArgb());
            Assert.Equal(0, Color.Transparent.Blend(Color.Transparent).A);
            Assert.Equal(Color.FromArgb(51, Color.Red), Color.Red.Get51Transparent());
            Assert.Equal(26, Color.Red.Get30Transparent().A);
        }

        [Fact]
        public void BreadcrumbTipsAndNotchesAreAtMidHeight()
        {
            // With a 20 by 100 rectangle, the start and middle paths reach a tip at x 30, 10 past
            // the right edge. The middle and end paths have a notch at x 10. Both points lie at y
            // 50, half the height.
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
    
        [Fact]
        public void RoundPathRoundsEachCornerOnItsOwn()
        {
            // Only the first of the four radii is non-zero and only the top-left sample at 2,2
            // falls outside, so each radius applies to its own corner.
            using (var path = new Rectangle(0, 0, 100, 50).GetRoundPath(20, 0, 0, 0))
            {
                Assert.False(path.IsVisible(2, 2));
                Assert.True(path.IsVisible(98, 2));
                Assert.True(path.IsVisible(2, 48));
                Assert.True(path.IsVisible(98, 48));
            }
        }

        [Fact]
        public void EmptyRectanglesThrow()
        {
            var empty = new Rectangle(0, 0, 0, 10);
            Assert.Throws<ArgumentException>(() => empty.GetRoundPath(2));
            Assert.Throws<ArgumentException>(() => empty.GetBreadcrumbStartNodePath());
            Assert.Throws<ArgumentException>(() => empty.GetBreadcrumbMiddleNodePath());
            Assert.Throws<ArgumentException>(() => empty.GetBreadcrumbEndNodePath());
        }

        [Fact]
        public void CutEllipseKeepsOnlyTheEllipse()
        {
            using (var image = new Bitmap(20, 20))
            {
                using (var g = Graphics.FromImage(image)) g.Clear(Color.Red);
                // The corner 0,0 lies outside the inscribed ellipse and must come out fully
                // transparent, while the centre keeps the source red.
                using (var cut = (Bitmap)image.CutEllipse())
                {
                    Assert.Equal(0, cut.GetPixel(0, 0).A);
                    Assert.Equal(Color.Red.ToArgb(), cut.GetPixel(10, 10).ToArgb());
                }
            }
        }
    }
}
