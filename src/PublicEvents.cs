using System.Windows.Forms;

namespace Elvalia.Forms.Skin {
  //TreeNodeMouseHover Event Handle
  /// <summary>
  /// ChxTreeView节点鼠标悬停事件处理程序。
  /// </summary>
  public delegate void TreeNodeMouseHoverEventHandler(object sender, TreeNodeMouseHoverEventArgs e);

  //TreeViewCancel Event Handle
  /// <summary>
  ///  ChxTreeView用户更改默认行为的SelectedNode前引发事件（取消/编辑节点标签）的处理程序。
  /// </summary>
  public delegate void TreeViewCancelEventHandler(object sender, TreeViewCancelEventArgs e);

  //TreeView Event Handle
  /// <summary>
  /// ChxTreeView事件处理程序将被导出后被调用。
  /// </summary>
  public delegate void TreeViewEventHandler(object sender, TreeViewEventArgs e);

  //DrawTreeNode Event Handle
  /// <summary>
  /// ChxTreeView节点绘制事件处理程序（OwnerDrawAll == False的封装）。
  /// </summary>
  public delegate void DrawTreeNodeEventHandler(object sender, DrawTreeNodeEventArgs e);

  //MeasureNode Event Handle
  /// <summary>
  /// ChxTreeView节点的尺寸（OwnerDrawAll == False的封装）。
  /// </summary>
  public delegate void MeasureNodeEventHandler(object sender, MeasureTreeNodeEventArgs e);

  //TreeNodeMouseClick Event Handle
  /// <summary>
  /// ChxTreeView节点单击（右击）（见'MouseButtons'）事件处理程序。
  /// </summary>
  public delegate void TreeNodeMouseClickEventHandler(object sender, TreeNodeMouseClickEventArgs e);


}
