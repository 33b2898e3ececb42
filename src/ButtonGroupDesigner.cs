/*
 * Restricts designer resizing: while the control's AutoSize is on, only moving and height changes
 * from the top or bottom are offered, because width follows the buttons. Otherwise the default
 * rules apply.
 */
using System.ComponentModel.Design;
using System.Windows.Forms.Design;

namespace Elvalia.Forms.Skin
{
    /// <summary>
    /// 按钮组控件设计器,控制按钮组控件时的样式设计
    /// </summary>
    public class ButtonGroupDesigner : ControlDesigner
    {
        public override SelectionRules SelectionRules
        {
            get
            {
                SelectionRules result = base.SelectionRules;
                if (this.Control.AutoSize)
                    result = (SelectionRules.Moveable
                                | SelectionRules.TopSizeable
                                | SelectionRules.BottomSizeable);

                return result;
            }
        }
    }
}
