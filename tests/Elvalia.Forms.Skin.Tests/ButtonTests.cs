using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace Elvalia.Forms.Skin.Tests
{
    public class ButtonTests
    {
        static int FirstColumnWith(Bitmap bitmap, Color color)
        {
            for (int x = 0; x < bitmap.Width; x++)
                for (int y = 0; y < bitmap.Height; y++)
                    if (bitmap.GetPixel(x, y).ToArgb() == color.ToArgb()) return x;
            return -1;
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
            }
        }
    }
}
