using System.Windows.Forms;


namespace Elvalia.Forms.Skin {
  /// <summary>
  /// 鼠标状态
  /// </summary>
  public enum FormMouseState {
    /// <summary>
    /// Values are powers of two starting at 1, so 0 means no state.
    /// </summary>
    None = 1,  //正常
    Hover = 2,  //悬停
    Down = 4    //鼠标按下
  }

}
