/*
 * Checks the extension pair that lets a control drag the form it sits on. Between DragParentForm
 * and CloseDragParentForm, a press and a move on the control shift the form by the pointer's
 * offset, and the two calls must alternate.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace Elvalia.Forms.Skin.Tests
{
    public class DragTests
    {
        [Fact]
        public void DraggingTheControlMovesItsForm()
        {
            var handle = new Panel { Size = new Size(50, 20) };
            using (var form = Ui.Show(handle))
            {
                form.Location = new Point(50, 50);
                handle.DragParentForm();
                // Pressing at 10,5 and moving to 14,8 is an offset of 4,3, so the form moves from
                // 50,50 to 54,53; after closing, a further move leaves it there.
                Ui.Call(handle, "OnMouseDown", Ui.Left(10, 5));
                Ui.Call(handle, "OnMouseMove", Ui.Left(14, 8));
                Assert.Equal(new Point(54, 53), form.Location);
                handle.CloseDragParentForm();
                Ui.Call(handle, "OnMouseMove", Ui.Left(20, 8));
                Assert.Equal(new Point(54, 53), form.Location);
            }
        }

        [Fact]
        public void StartingTwiceOrClosingUnstartedThrows()
        {
            var handle = new Panel();
            // Assert.Throws matches the exact type, so both misuses must throw System.Exception
            // itself, not a subclass.
            Assert.Throws<Exception>(() => handle.CloseDragParentForm());
            handle.DragParentForm();
            Assert.Throws<Exception>(() => handle.DragParentForm());
            handle.CloseDragParentForm();
        }
    }
}
