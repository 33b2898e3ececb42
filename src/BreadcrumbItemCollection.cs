/*
 * Keeps the breadcrumb entries of an owning control. Add gives any unnamed entry a generated name,
 * and IsLast tells whether an entry sits in the final position.
 */
using System.Windows.Forms;

namespace Elvalia.Forms.Skin
{
    /// <summary>
    /// 表示 BreadcrumbItem 项的集合
    /// </summary>
    public class BreadcrumbItemCollection : ControlItemCollection<BreadcrumbItem>
    {
        public BreadcrumbItemCollection(Control control)
            : base(control)
        {
        }
        public override void Add(BreadcrumbItem item)
        {
            // The name is built before the base Add, so Count is still the old size. For example,
            // an unnamed entry added third becomes BreadcrumbItem3.
            if (string.IsNullOrEmpty(item.Name))
                item.Name = "BreadcrumbItem" + (Count + 1);
            base.Add(item);
        }

        /// <summary>
        /// 是否是最后一个
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public bool IsLast(BreadcrumbItem item)
        {
            var index = IndexOf(item);
            // With three entries, only the one at index 2 is last.
            return index == Count - 1;
        }
    }
}
