/*
 * Carries what a handler needs to paint one tree node: the surface, the node, its bounds and its
 * state, all fixed at construction. DrawDefault is the one value a handler may set, and it starts
 * false.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Elvalia.Forms.Skin
{
    public class DrawTreeNodeEventArgs : EventArgs
    {
        /// <summary>
        /// The arguments are stored as given, with no null check.
        /// </summary>
        public DrawTreeNodeEventArgs(Graphics graphics, TreeNode node, Rectangle bounds, TreeNodeStates state)
        {
            this.Graphics = graphics;
            this.Node = node;
            this.Bounds = bounds;
            this.State = state;
        }



        /// <summary>
        /// 自定义绘制
        /// </summary>
        public bool DrawDefault { get; set; }

        /// <summary>
        /// 获取要在其中绘制控件的绘图图面。
        /// </summary>
        public Graphics Graphics { get; }

        /// <summary>
        /// 获取与事件关联的节点。
        /// </summary>
        public TreeNode Node { get; }

        /// <summary>
        /// 获取节点的边界矩形。
        /// </summary>
        public Rectangle Bounds { get; }

        /// <summary>
        /// 获取树节点的状态。
        /// </summary>
        public TreeNodeStates State { get; }

    }
}
