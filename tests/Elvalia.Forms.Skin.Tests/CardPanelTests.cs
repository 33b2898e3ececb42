using System;
using System.Collections.Generic;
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

        static bool Has(Bitmap shot, Rectangle area, Color color, int tolerance = 40)
        {
            for (int x = area.Left; x < area.Right; x++)
                for (int y = area.Top; y < area.Bottom; y++)
                    if (Ui.Near(color, shot.GetPixel(x, y), tolerance)) return true;
            return false;
        }

        /// <summary>
        /// Hands non-client mouse messages to the panel as Windows would, and records those that
        /// reach the default window procedure.
        /// </summary>
        class Card : CardPanel
        {
            public readonly List<int> Defaulted = new List<int>();

            public void Send(int msg, Point window)
            {
                var screen = Parent.PointToScreen(Location);
                var m = Message.Create(Handle, msg, IntPtr.Zero, (IntPtr)(((screen.Y + window.Y) << 16) | (screen.X + window.X)));
                WndProc(ref m);
            }

            protected override void DefWndProc(ref Message m)
            {
                Defaulted.Add(m.Msg);
                base.DefWndProc(ref m);
            }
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

        [Fact]
        public void TitleClicksHitTheActionsAndOtherClicksGoOn()
        {
            var card = new Card { Text = "Title", Size = new Size(200, 100), BackColor = Color.White, ForeColor = Color.Black };
            card.Buttons.Add(new CardPanelItem { Text = "More" });
            using (Ui.Show(card))
            {
                int band = TextRenderer.MeasureText("Title", card.Font).Height + 5 * 2;
                var more = TextRenderer.MeasureText("More", card.Font);
                card.Send(0x00A1, new Point(195 - more.Width / 2, 5 + more.Height / 2));
                // Windows repaints on UpdateStyles; Mono's UpdateStyles does not.
                card.Invalidate();
                Ui.Pump();
                using (var shot = Shot(card))
                    Assert.True(Has(shot, new Rectangle(120, 1, 78, band - 2), Color.FromArgb(64, 158, 255).Blend(Color.FromArgb(26, Color.Black)), 6));
                Assert.DoesNotContain(0x00A1, card.Defaulted);

                card.Send(0x00A1, new Point(100, 3));
                Assert.Contains(0x00A1, card.Defaulted);
            }
        }

        [Fact]
        public void ResettingBackColorKeepsTheTitle()
        {
            // The designer calls these through the BackColor property's descriptor.
            var card = new CardPanel { Text = "Title" };
            Assert.False((bool)Ui.Call(card, "ShouldSerializeBackColor"));
            card.BackColor = Color.Red;
            Assert.True((bool)Ui.Call(card, "ShouldSerializeBackColor"));
            Ui.Call(card, "ResetBackColor");
            Assert.Equal("Title", card.Text);
            Assert.NotEqual(Color.Red, card.BackColor);
        }
    }
}
