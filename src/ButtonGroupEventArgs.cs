/*
 * Carries the ButtonGroupItem that ButtonGroup reports through ItemClicked; the item is fixed when
 * the object is constructed.
 */
using System;

namespace Elvalia.Forms.Skin
{
    /// <summary>
    /// 表示在按钮组中单击项目后生成的对象
    /// </summary>
    public class ButtonGroupEventArgs : EventArgs
    {
        public ButtonGroupEventArgs(ButtonGroupItem item)
        {
            Item = item;
        }
        /// <summary>
        /// 当前点击的 ButtonGroupItem
        /// </summary>
        public ButtonGroupItem Item { get; }
    }
}
