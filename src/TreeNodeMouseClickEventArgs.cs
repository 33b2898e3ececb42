using System.Windows.Forms;

namespace Elvalia.Forms.Skin
{

    /// <summary>
    /// Click data tied to a node. The wheel delta is always 0.
    /// </summary>
    public class TreeNodeMouseClickEventArgs : MouseEventArgs
    {

        //
        // 摘要:
        //     初始化 TreeNodeMouseClickEventArgs 类的新实例。
        //
        // 参数:
        //   node:
        //     Node
        //
        //   button:
        //     其中一个 System.Windows.Forms.MouseButtons 值。
        //
        //   clicks:
        //     按下并释放按钮的次数。
        //
        //   x:
        //     单击鼠标时光标的 x 坐标（像素）。
        //
        //   y:
        //     单击鼠标时光标的 y 坐标（像素）。
        public TreeNodeMouseClickEventArgs(TreeNode node, MouseButtons button, int clicks, int x, int y) : base(button, clicks, x, y, 0)
        {
            // The node may be null when the click hit no node.
            Node = node;
        }

        //
        // 摘要:
        //     与发生此事件相关联的节点。
        //
        // 返回结果:
        //     与发生此事件相关联的节点；否则为 null。
        public TreeNode Node { get; }

    }
}
