using System.Drawing;
using System.Windows.Forms;

namespace Elvalia.Forms.Skin
{
    /// <summary>
    /// Size is the only member that can be set. A handler writes the measured size back here for
    /// the caller to read.
    /// </summary>
    public class MeasureTreeNodeEventArgs
    {
        //
        // 摘要:
        //     初始化 <see cref="MeasureTreeNodeEventArgs"/> 类的新实例。
        //
        // 参数:
        //   node:
        //     与事件关联的节点。
        //
        //   size:
        //     图面上要绘制的区域。
        //
        //   state:
        //     树节点的状态。
        public MeasureTreeNodeEventArgs(TreeNode node, Size size, TreeNodeStates state)
        {
            Node = node;
            Size = size;
            State = state;
        }

        /// <summary>
        /// 获取与事件关联的节点。
        /// </summary>
        public TreeNode Node { get; }

        /// <summary>
        /// 获取或设置节点的尺寸。
        /// </summary>
        public Size Size { get; set; }

        /// <summary>
        /// 获取树节点的状态。
        /// </summary>
        public TreeNodeStates State { get; }

    }
}
