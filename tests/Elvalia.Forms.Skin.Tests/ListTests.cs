using System.Windows.Forms;
using Xunit;

namespace Elvalia.Forms.Skin.Tests
{
    public class ListTests
    {
        [Fact]
        public void ListBoxKeepsOnlyUpAndDown()
        {
            var list = new ListBox();
            list.Items.Add("a");
            list.Items.Add("b");
            Assert.True((bool)Ui.Call(list, "ProcessDialogKey", Keys.Down));
            Assert.Equal(0, list.SelectedIndex);
            Assert.False((bool)Ui.Call(list, "ProcessDialogKey", Keys.Tab));
            Assert.False((bool)Ui.Call(list, "ProcessDialogKey", Keys.Escape));
        }
    }
}
