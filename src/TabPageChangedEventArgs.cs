using System;

namespace Elvalia.Forms.Skin
{
    /// <summary>
    /// 为TabControl.SelectedTabChanged事件提供数据。
    /// </summary>
    public class TabPageChangedEventArgs : EventArgs
    {
        public TabPageChangedEventArgs(TabPage prevPage, TabPage page)
        {
            PrevPage = prevPage;
            Page = page;
        }

        /// <summary>
        /// 之前选定的选项卡页
        /// </summary>
        public TabPage PrevPage { get; }

        /// <summary>
        /// 新选定的选项卡页
        /// </summary>
        public TabPage Page { get; }
    }
}
