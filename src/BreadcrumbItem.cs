/*
 * Holds the data for one breadcrumb entry: a free-form Tag, a Name, the displayed Text and an
 * AllowClick flag. Every member is an auto-property with no logic, and the attributes only set its
 * designer category and default value.
 */
using System.ComponentModel;

namespace Elvalia.Forms.Skin
{
    /// <summary>
    /// 表示在标尺栏中中的项
    /// </summary>
    public class BreadcrumbItem
    {
        /// <summary>
        /// 获取或设置包含有关控件的数据的对象
        /// </summary>
        [Category("数据")]
        [DefaultValue(null)]
        public object Tag
        {
            get; set;
        }

        /// <summary>
        /// 获取/设置控件的名称
        /// </summary>
        [Category("外观")]
        [DefaultValue(null)]
        public string Name
        {
            get; set;
        }

        /// <summary>
        /// 控件的文本值
        /// </summary>
        [Category("外观")]
        [DefaultValue(null)]
        public string Text
        {
            get; set;
        }


        /// <summary>
        /// 是否允许点击
        /// </summary>
        [Category("外观")]
        [Description("是否允许点击")]
        [DefaultValue(false)]
        public bool AllowClick
        {
            get; set;
        }
    }
}
