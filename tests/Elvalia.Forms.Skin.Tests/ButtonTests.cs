using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace Elvalia.Forms.Skin.Tests
{
    public class ButtonTests
    {
        class Theme : DefaultTheme, ITheme
        {
            Color ITheme.Primary => Color.Red;
            Color ITheme.Info => Color.Green;
            Color ITheme.Success => Color.Blue;
            Color ITheme.SecondaryText => Color.Yellow;
        }

        [Fact]
        public void ThemeColoursFeedTheControls()
        {
            var saved = Configuration.DefaultTheme;
            Configuration.DefaultTheme = new Theme();
            try
            {
                Assert.Equal(Color.Red, new SkinButton().BackColor);
                Assert.Equal(Color.Red, new ButtonGroupItem().BackColor);
                var toggle = new Switch();
                Assert.Equal(Color.Green, toggle.UnselectedColor);
                Assert.Equal(Color.Blue, toggle.SelectedColor);
                Assert.Equal(Color.Yellow, new CardPanel().BorderColor);
            }
            finally
            {
                Configuration.DefaultTheme = saved;
            }
        }

        static int FirstColumnWith(Bitmap bitmap, Color color)
        {
            for (int x = 0; x < bitmap.Width; x++)
                for (int y = 0; y < bitmap.Height; y++)
                    if (bitmap.GetPixel(x, y).ToArgb() == color.ToArgb()) return x;
            return -1;
        }

        static Color Blend(Color color, int alpha, Color top) => color.Blend(Color.FromArgb(alpha, top));

        [Fact]
        public void ThemedButtonFollowsItsStateAndClickSetsTheFormsResult()
        {
            var button = new SkinButton { ThemeStyle = ThemeStyleEnum.Success, Text = "OK", DialogResult = DialogResult.OK };
            var success = Color.FromArgb(103, 194, 58);
            using (var form = Ui.Show(button))
            {
                Color At() { using (var bitmap = Ui.Paint(button)) return bitmap.GetPixel(4, 11); }
                Assert.Equal(success.ToArgb(), At().ToArgb());
                Ui.Call(button, "OnMouseEnter", System.EventArgs.Empty);
                Assert.Equal(Blend(success, 51, Color.White).ToArgb(), At().ToArgb());
                Ui.Call(button, "OnMouseDown", Ui.Left(4, 11));
                Assert.Equal(Blend(success, 25, Color.Black).ToArgb(), At().ToArgb());
                Ui.Call(button, "OnMouseUp", Ui.Left(4, 11));
                Ui.Call(button, "OnMouseLeave", System.EventArgs.Empty);
                button.NotifyDefault(true);
                Assert.Equal(Blend(success, 51, Color.White).ToArgb(), At().ToArgb());
                button.NotifyDefault(false);
                button.Plain = true;
                Assert.Equal(Blend(Color.White, 25, success).ToArgb(), At().ToArgb());
                button.Enabled = false;
                Assert.Equal(Blend(success, 128, Color.White).ToArgb(), At().ToArgb());

                button.Enabled = true;
                Ui.Call(button, "OnClick", System.EventArgs.Empty);
                Assert.Equal(DialogResult.OK, form.DialogResult);

                bool repainted = false;
                button.Invalidated += (s, e) => repainted = true;
                button.Text = "Go";
                Assert.True(repainted);
            }
        }

        [Fact]
        public void RoundAndCircleShapeTheOutline()
        {
            var button = new SkinButton { Size = new Size(75, 23), Circle = 100 };
            Assert.Equal(11, button.Circle);
            using (var bitmap = Ui.Paint(button))
                Assert.Equal(Color.White.ToArgb(), bitmap.GetPixel(0, 0).ToArgb());
            button.Circle = 0;
            using (var bitmap = Ui.Paint(button))
                Assert.NotEqual(Color.White.ToArgb(), bitmap.GetPixel(0, 0).ToArgb());
            button.Round = true;
            using (var bitmap = Ui.Paint(button))
            {
                Assert.Equal(Color.White.ToArgb(), bitmap.GetPixel(2, 2).ToArgb());
                Assert.Equal(Color.FromArgb(64, 158, 255).ToArgb(), bitmap.GetPixel(37, 2).ToArgb());
            }
        }

        [Fact]
        public void IconOnRightPutsTheIconAfterTheTextButLoadingSpinnerBefore()
        {
            using (var icon = new Bitmap(10, 10))
            {
                using (var g = Graphics.FromImage(icon)) g.Clear(Color.Red);
                var button = new SkinButton { Text = "Text", Image = icon, Size = new Size(120, 30) };
                using (var bitmap = Ui.Paint(button))
                    Assert.True(FirstColumnWith(bitmap, Color.Red) > 60);
                button.IconOnRight = false;
                using (var bitmap = Ui.Paint(button))
                    Assert.InRange(FirstColumnWith(bitmap, Color.Red), 0, 59);
                button.IconOnRight = true;
                button.Loading = true;
                using (var bitmap = Ui.Paint(button))
                    Assert.InRange(FirstColumnWith(bitmap, Color.FromArgb(144, 147, 153)), 0, 59);
            }
        }

        [Fact]
        public void ClickSetsDialogResultBeforeHandlersSoTheyCanChangeIt()
        {
            var form = new Form();
            var button = new SkinButton { DialogResult = DialogResult.OK };
            form.Controls.Add(button);
            button.Click += (s, e) =>
            {
                Assert.Equal(DialogResult.OK, form.DialogResult);
                form.DialogResult = DialogResult.None;
            };
            button.PerformClick();
            Assert.Equal(DialogResult.None, form.DialogResult);
        }

        [Fact]
        public void PerformClickDoesNothingWhileDisabledOrLoading()
        {
            var button = new SkinButton();
            int clicks = 0;
            button.Click += (s, e) => clicks++;
            button.Enabled = false;
            button.PerformClick();
            button.Enabled = true;
            button.Loading = true;
            button.PerformClick();
            Assert.Equal(0, clicks);
            button.Loading = false;
            button.PerformClick();
            Assert.Equal(1, clicks);
        }

        [Fact]
        public void ButtonGroupRaisesTheClickedItemAndSizesToItsButtons()
        {
            var group = new ButtonGroup { Circle = 10, AutoSize = true };
            var first = new ButtonGroupItem { Text = "A" };
            var second = new ButtonGroupItem { Text = "B", Width = 60 };
            group.Buttons.Add(first);
            group.Buttons.Add(second);
            ButtonGroupItem clicked = null;
            group.ItemClicked += (s, e) => clicked = e.Item;
            using (Ui.Show(group))
            {
                Assert.Equal(135, group.Width);
                using (var bitmap = Ui.Paint(group))
                {
                    var primary = Color.FromArgb(64, 158, 255).ToArgb();
                    Assert.NotEqual(primary, bitmap.GetPixel(0, 0).ToArgb());
                    Assert.Equal(primary, bitmap.GetPixel(73, 0).ToArgb());
                    Assert.Equal(primary, bitmap.GetPixel(76, 0).ToArgb());
                    Assert.NotEqual(primary, bitmap.GetPixel(133, 0).ToArgb());
                }
                Ui.Call(group, "OnMouseDown", Ui.Left(100, 10));
                Ui.Call(group, "OnMouseUp", Ui.Left(100, 10));
                Assert.Same(second, clicked);

                first.Enabled = false;
                using (var bitmap = Ui.Paint(group))
                    Assert.Equal(Blend(first.BackColor, 128, Color.White).ToArgb(), bitmap.GetPixel(5, 5).ToArgb());
            }
        }

        [Fact]
        public void ButtonGroupCircleIsClamped()
        {
            var group = new ButtonGroup { Size = new Size(150, 25) };
            group.Circle = 100;
            Assert.Equal(12, group.Circle);
            group.Circle = -5;
            Assert.Equal(0, group.Circle);
        }

        [Fact]
        public void ButtonGroupClicksOnlyAnEnabledButtonPressedAndReleasedOn()
        {
            var group = new ButtonGroup();
            var first = new ButtonGroupItem { Text = "A" };
            var second = new ButtonGroupItem { Text = "B" };
            group.Buttons.Add(first);
            group.Buttons.Add(second);
            int clicks = 0;
            group.ItemClicked += (s, e) => clicks++;
            Ui.Paint(group).Dispose();

            Ui.Call(group, "OnMouseDown", Ui.Left(10, 10));
            Ui.Call(group, "OnMouseUp", Ui.Left(100, 10));
            second.Enabled = false;
            Ui.Call(group, "OnMouseDown", Ui.Left(100, 10));
            Ui.Call(group, "OnMouseUp", Ui.Left(100, 10));
            Assert.Equal(0, clicks);
        }

        [Fact]
        public void SwitchClickTogglesAndPaintsItsColour()
        {
            var toggle = new Switch { SelectedColor = Color.Red, UnselectedColor = Color.Blue };
            using (Ui.Show(toggle))
            {
                using (var bitmap = Ui.Paint(toggle))
                    Assert.Equal(Color.Blue.ToArgb(), bitmap.GetPixel(40, 11).ToArgb());
                Ui.Call(toggle, "OnClick", System.EventArgs.Empty);
                Assert.True(toggle.Checked);
                using (var bitmap = Ui.Paint(toggle))
                {
                    Assert.Equal(Color.Red.ToArgb(), bitmap.GetPixel(5, 11).ToArgb());
                    Assert.Equal(Color.White.ToArgb(), bitmap.GetPixel(40, 11).ToArgb());
                }
            }
        }

        [Fact]
        public void SwitchCircleAndIntervalAreClamped()
        {
            var toggle = new Switch { Size = new Size(48, 23) };
            toggle.Circle = 50;
            Assert.Equal(11, toggle.Circle);
            toggle.Circle = -1;
            Assert.Equal(0, toggle.Circle);
            toggle.Interval = 30;
            Assert.Equal(11, toggle.Interval);
            toggle.Interval = -3;
            Assert.Equal(0, toggle.Interval);
        }

        class StepRadio : Radio
        {
            public readonly System.Collections.Generic.List<int> Dots = new System.Collections.Generic.List<int>();
            protected override void OnPaint(PaintEventArgs e)
            {
                using (var bitmap = new Bitmap(14, 14))
                using (var g = Graphics.FromImage(bitmap))
                {
                    base.OnPaint(new PaintEventArgs(g, e.ClipRectangle));
                    int white = 0;
                    for (int x = 0; x < 14; x++)
                        if (bitmap.GetPixel(x, 7).R > 200 && bitmap.GetPixel(x, 7).B > 200 && bitmap.GetPixel(x, 7).G > 200) white++;
                    Dots.Add(white);
                }
            }
        }

        [Fact]
        public void RadioCentreGrowsInSteps()
        {
            var radio = new StepRadio { Size = new Size(16, 16) };
            using (Ui.Show(radio))
            {
                Ui.Call(radio, "OnMouseClick", Ui.Left(5, 5));
                Ui.Pump();
                Assert.True(System.Linq.Enumerable.Count(System.Linq.Enumerable.Distinct(radio.Dots)) >= 4, string.Join(",", radio.Dots));
                Ui.Call(radio, "OnMouseClick", Ui.Left(5, 5));
                Ui.Pump();
                Assert.Equal(14, radio.Dots[radio.Dots.Count - 1]);
            }
        }
    }
}
