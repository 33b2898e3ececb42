/*
 * Checks the lightweight element layer in which a DirectUIContainer bound to a Panel takes the
 * panel's size and lays out docked elements. The container draws its elements onto a Graphics with
 * each element's paint clipped to the container. It routes a container-level click to the topmost
 * element under the point, in that element's own coordinates. Element records what it receives, so
 * the tests can read clicks and clip rectangles back after the container has called them.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Elvalia.Forms.Skin.Tests
{
    public class DirectUITests
    {
        /// <summary>
        /// Records each click location and the clip rectangle of the last paint, then hands the
        /// paint on to the base class.
        /// </summary>
        class Element : DirectUIControl
        {
            public readonly List<Point> Clicks = new List<Point>();
            public Rectangle Clip;
            public override void OnMouseClick(MouseEventArgs e) => Clicks.Add(e.Location);
            protected override void OnPaint(PaintEventArgs e) { Clip = e.ClipRectangle; base.OnPaint(e); }
        }

        [Fact]
        public void ElementsFollowTheBoundControlPaintClippedAndTakeClicks()
        {
            var panel = new Panel { Size = new Size(100, 100) };
            var container = new DirectUIContainer { Dock = DockStyle.Fill };
            container.Bind(panel);
            // Both docked elements start at 5,7, and the expected bounds after the resize show
            // that docking replaces their Location.
            var docked = new Element { Location = new Point(5, 7), Size = new Size(20, 20), Dock = DockStyle.Right };
            var bottom = new Element { Location = new Point(5, 7), Size = new Size(20, 10), Dock = DockStyle.Bottom };
            var below = new Element { BackColor = Color.Blue, Location = new Point(10, 10), Size = new Size(40, 40) };
            var above = new Element { Location = new Point(30, 30), Size = new Size(40, 40) };
            var edge = new Element { Location = new Point(80, 70), Size = new Size(40, 40) };
            container.Controls.Add(docked);
            container.Controls.Add(bottom);
            container.Controls.Add(below);
            container.Controls.Add(above);
            container.Controls.Add(edge);

            // After the resize each docked element is sized against the whole 200 by 150 area.
            // docked becomes x 200 - 20 = 180 at full height 150, and bottom becomes y 150 - 10 =
            // 140 at full width 200, so neither shrinks to leave room for the other.
            panel.Size = new Size(200, 150);
            Assert.Equal(new Size(200, 150), container.Size);
            Assert.Equal(new Rectangle(180, 0, 20, 150), new Rectangle(docked.Location, docked.Size));
            Assert.Equal(new Rectangle(0, 140, 200, 10), new Rectangle(bottom.Location, bottom.Size));

            // Back at 100 by 100, pixel 15,15 is covered only by below (10 to 50), since above
            // starts at 30 and the docked strips sit at the right and bottom edges.
            panel.Size = new Size(100, 100);
            using (var bitmap = new Bitmap(100, 100))
            {
                using (var g = Graphics.FromImage(bitmap))
                    container.Draw(new PaintEventArgs(g, new Rectangle(0, 0, 100, 100)));
                Assert.Equal(Color.Blue.ToArgb(), bitmap.GetPixel(15, 15).ToArgb());
            }
            // edge spans 80 to 120 by 70 to 110 in a 100 by 100 container, so only 20 by 30 of it
            // shows, given in its own coordinates from 0,0.
            Assert.Equal(new Rectangle(0, 0, 20, 30), edge.Clip);

            // 35,35 lies inside both below and above; above, added later, takes the click at 35 -
            // 30 = 5 in its own coordinates, and below gets nothing.
            container.OnMouseClick(Ui.Left(35, 35));
            Assert.Equal(new[] { new Point(5, 5) }, above.Clicks);
            Assert.Empty(below.Clicks);
        }

        [Fact]
        public void AClickOnAPlainElementOpensNoWindow()
        {
            var panel = new Panel { Size = new Size(100, 100) };
            var container = new DirectUIContainer { Dock = DockStyle.Fill };
            container.Bind(panel);
            container.Controls.Add(new DirectUIControl { Size = new Size(40, 40) });
            using (var bitmap = new Bitmap(100, 100))
            using (var g = Graphics.FromImage(bitmap))
                container.Draw(new PaintEventArgs(g, new Rectangle(0, 0, 100, 100)));
            // A modal window would hold the click until the timer closes it.
            bool opened = false;
            // Tick runs only while a message loop pumps. A modal window would run one and be
            // closed on the first tick, setting opened, while a click that opens nothing returns
            // and disposes the timer before it can fire.
            using (var timer = new Timer { Interval = 500 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (var form in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList()) { opened = true; form.Close(); }
                };
                timer.Start();
                container.OnMouseClick(Ui.Left(10, 10));
            }
            Assert.False(opened);
        }
    }
}
