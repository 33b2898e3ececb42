using System;

namespace Elvalia.Forms.Skin
{

    /// <summary>
    /// Carries the node under the pointer.
    /// </summary>
    public class TreeNodeMouseHoverEventArgs : EventArgs
    {
        /// <summary>
        /// 初始化 TreeNodeMouseHoverEventArgs 类的新实例
        /// </summary>
        public TreeNodeMouseHoverEventArgs(TreeNode node)
        {
            Node = node;
        }


        /// <summary>
        /// 与发生此事件相关联的节点。
        /// </summary>
        public TreeNode Node { get; }
    }
}
