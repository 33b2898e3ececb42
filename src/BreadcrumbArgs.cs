using System;

namespace Elvalia.Forms.Skin
{
    /// <summary>
    /// 表示在拆线隔条中单击项目后生成的对象
    /// </summary>
    public class BreadcrumbArgs : EventArgs
    {
        /// <summary>
        /// The item is stored as given; a null item is not rejected here.
        /// </summary>
        public BreadcrumbArgs(BreadcrumbItem item)
        {
            Item = item;
        }
        /// <summary>
        /// 当前点击的 BreadcrumbItem
        /// </summary>
        public BreadcrumbItem Item { get; }
    }
}
