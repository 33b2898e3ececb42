using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace Elvalia.Forms.Skin.Tests
{
    public class CardPanelTests
    {
        static Bitmap Shot(Control control)
        {
            var shot = new Bitmap(control.Width, control.Height);
            using (var g = Graphics.FromImage(shot))
                g.CopyFromScreen(control.Parent.PointToScreen(control.Location), Point.Empty, control.Size);
            return shot;
        }

        static bool Has(Bitmap shot, Rectangle area, Color color)
        {
            for (int x = area.Left; x < area.Right; x++)
                for (int y = area.Top; y < area.Bottom; y++)
                    if (Ui.Near(color, shot.GetPixel(x, y), 40)) return true;
            return false;
        }

        [Fact]
        public void TitleAndActionsAreDrawnInTheNonClientBand()
        {
            var card = new CardPanel { Text = "Title", Size = new Size(200, 100), BorderColor = Color.Red, BackColor = Color.White, ForeColor = Color.Black };
            card.Buttons.Add(new CardPanelItem { Text = "More" });
            using (Ui.Show(card))
            {
                int band = TextRenderer.MeasureText("Title", card.Font).Height + 5 * 2 + 1;
                Assert.Equal(new Size(198, 100 - band - 1), card.ClientSize);
                using (var shot = Shot(card))
                {
                    Assert.Equal(Color.Red.ToArgb(), shot.GetPixel(0, 60).ToArgb());
                    Assert.Equal(Color.Red.ToArgb(), shot.GetPixel(100, band - 1).ToArgb());
                    Assert.True(Has(shot, new Rectangle(10, 1, 60, band - 2), Color.Black));
                    Assert.True(Has(shot, new Rectangle(120, 1, 78, band - 2), Color.FromArgb(64, 158, 255)));
                }

                card.TitleMargin = 10;
                Ui.Pump();
                Assert.Equal(100 - band - 10 - 1, card.ClientSize.Height);
                card.HideTitle = true;
                Ui.Pump();
                Assert.Equal(new Size(200, 100), card.ClientSize);
            }
        }
    }
}
