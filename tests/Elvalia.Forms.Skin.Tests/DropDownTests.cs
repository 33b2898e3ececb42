/*
 * Checks DropDownControlHost, which shows a content control as a drop-down under an anchor.
 * ShowDropDown raises Opening then Opened once each, sizes the content to the anchor's width and
 * places it just below the anchor, and CloseDropDown hides it again. Cancelling Opening stops the
 * show, so Opened does not fire.
 */
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace Elvalia.Forms.Skin.Tests
{
    public class DropDownTests
    {
        [Fact]
        public void ShowsUnderTheAnchorAtItsWidthAndCloses()
        {
            var content = new Label { Text = "content" };
            var host = new DropDownControlHost(content);
            var anchor = new Button { Width = 120, Location = new Point(10, 10) };
            using (Ui.Show(anchor))
            {
                int opening = 0, opened = 0;
                host.Opening += (s, e) => opening++;
                host.Opened += (s, e) => opened++;
                host.ShowDropDown(anchor);
                Ui.Pump();
                Assert.Equal(1, opening);
                Assert.Equal(1, opened);
                Assert.True(content.Visible);
                Assert.Equal(120, content.Width);
                // The content's top on screen must be 0 to 2 pixels below the anchor's bottom
                // edge.
                Assert.InRange(content.PointToScreen(Point.Empty).Y - anchor.PointToScreen(new Point(0, anchor.Height)).Y, 0, 2);

                host.CloseDropDown();
                Ui.Pump();
                Assert.False(content.Visible);
            }
        }

        [Fact]
        public void CancelledOpeningKeepsItClosed()
        {
            var content = new Label { Text = "content" };
            var host = new DropDownControlHost(content);
            var anchor = new Button { Width = 120 };
            using (Ui.Show(anchor))
            {
                int opened = 0;
                host.Opened += (s, e) => opened++;
                host.Opening += (s, e) => e.Cancel = true;
                host.ShowDropDown(anchor);
                Ui.Pump();
                Assert.Equal(0, opened);
                Assert.False(content.Visible);
            }
        }
    }
}
