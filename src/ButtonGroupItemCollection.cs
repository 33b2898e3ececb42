/*
 * Keeps a ButtonGroup's items for their owning control and names each unnamed item on Add from its
 * position.
 */
using System.Windows.Forms;

namespace Elvalia.Forms.Skin
{
    /// <summary>
    /// 表示 ButtonGroupItem 项的集合
    /// </summary>
    public class ButtonGroupItemCollection : ControlItemCollection<ButtonGroupItem>
    {
        public ButtonGroupItemCollection(Control control)
            : base(control)
        {
        }

        public override void Add(ButtonGroupItem item)
        {
            // Count is read before the base Add, so the first unnamed item becomes
            // ButtonGroupItem1.
            if (string.IsNullOrEmpty(item.Name))
                item.Name = "ButtonGroupItem" + (Count + 1);
            base.Add(item);
        }
    }
}
