/*
 * Holds the title-bar actions of a card panel and gives each unnamed item a name when it is added.
 */
using System.Windows.Forms;

namespace Elvalia.Forms.Skin
{

    /// <summary>
    /// 自绘制组件选项卡项集合
    /// </summary>
    public class CardPanelCollection : ControlItemCollection<CardPanelItem>
    {
        /// <summary>
        /// 卡片的操作组件项集合
        /// </summary>
        /// <param name="control"></param>
        public CardPanelCollection(Control control) : base(control)
        {

        }

        public override void Add(CardPanelItem item)
        {
            // The name comes from the count before adding: with two items present, an unnamed
            // third becomes CardPanelItem3.
            if (string.IsNullOrEmpty(item.Name)) item.Name = "CardPanelItem" + (this.Count + 1);
            base.Add(item);
        }
    }
}
