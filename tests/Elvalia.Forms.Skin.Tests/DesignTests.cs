using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Xunit;

namespace Elvalia.Forms.Skin.Tests
{
    /// <summary>
    /// The designers' host is Visual Studio; here they run on the framework's design surface, which
    /// sites the controls and gives them their names.
    /// </summary>
    public class DesignTests
    {
        static IDesignerHost Host(DesignSurface surface)
        {
            var host = (IDesignerHost)surface.GetService(typeof(IDesignerHost));
            host.CreateComponent(typeof(Form));
            return host;
        }

        [Fact]
        public void VerbAddsSitedPagesAndSelectedHeadersTakeClicks()
        {
            var host = Host(new DesignSurface());
            var tabs = (TabControl)host.CreateComponent(typeof(TabControl));
            tabs.Size = new System.Drawing.Size(300, 200);
            var designer = new Design.TabControlDesigner();
            designer.Initialize(tabs);
            designer.Verbs[0].Invoke();
            designer.Verbs[0].Invoke();
            Assert.Equal(2, tabs.TabPages.Count);
            Assert.NotNull(tabs.TabPages[1].Site);

            Ui.Paint(tabs).Dispose();
            var header = tabs.PointToScreen(new System.Drawing.Point(70, 10));
            Assert.False((bool)Ui.Call(designer, "GetHitTest", header));
            ((ISelectionService)host.GetService(typeof(ISelectionService))).SetSelectedComponents(new[] { tabs });
            Assert.True((bool)Ui.Call(designer, "GetHitTest", header));
        }

        [Fact]
        public void AutoSizedButtonGroupSizesOnlyVertically()
        {
            var host = Host(new DesignSurface());
            var group = (ButtonGroup)host.CreateComponent(typeof(ButtonGroup));
            var designer = new ButtonGroupDesigner();
            designer.Initialize(group);
            Assert.True(designer.SelectionRules.HasFlag(SelectionRules.RightSizeable));
            group.AutoSize = true;
            Assert.Equal(SelectionRules.Moveable | SelectionRules.TopSizeable | SelectionRules.BottomSizeable, designer.SelectionRules);
        }
    }
}
