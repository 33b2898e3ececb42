using System.Drawing;

namespace Elvalia.Forms.Skin {
  /// <summary>
  /// 表示 Label 控件上文本和图像的相对位置
  /// </summary>
  public enum TextImageRelation {
    /// <summary>
    /// Starts at 1, so a default 0 value matches no named member.
    /// </summary>
    TextBeforeImage = 1,
    ImageBeforeText = 2,
  }


  /// <summary>
  /// 控件主题
  /// </summary>
  public enum ThemeStyleEnum {
    /// <summary>
    /// The number is the order of the theme; the comment names its colour.
    /// </summary>
    Default = 0, //默认
    Primary = 1,  //主题蓝
    Success = 2, //成功绿
    Info = 3,  //信息灰
    Warning = 4, //警告黄
    Danger = 5   //危险红
  }

  /// <summary>
  /// 主题接口
  /// </summary>
  public interface ITheme {
    /// <summary>
    /// 主题色
    /// </summary>
    Color Primary { get; }

    /// <summary>
    /// 成功色
    /// </summary>
    Color Success { get; }

    /// <summary>
    /// 警告色
    /// </summary>
    Color Warning { get; }

    /// <summary>
    /// 危险色
    /// </summary>
    Color Danger { get; }

    /// <summary>
    /// 信息色
    /// </summary>
    Color Info { get; }

    /// <summary>
    /// 基本文字色
    /// </summary>
    Color PrimaryText { get; }

    /// <summary>
    /// 常规文字色
    /// </summary>
    Color RegularText { get; }

    /// <summary>
    /// 次级文字色
    /// </summary>
    Color SecondaryText { get; }

    /// <summary>
    /// 占位文字色
    /// </summary>
    Color Placeholder { get; }

    /// <summary>
    /// 基本边框色
    /// </summary>
    Color BorderBase { get; }

    /// <summary>
    /// 较浅边框色
    /// </summary>
    Color BorderLight { get; }

    /// <summary>
    /// 更浅边框色
    /// </summary>
    Color BorderLighter { get; }

    /// <summary>
    /// 超浅边框色
    /// </summary>
    Color BorderExtralight { get; }

    /// <summary>
    /// 基本背景色
    /// </summary>
    Color BackgroundB { get; }

    /// <summary>
    /// 基本反色
    /// </summary>
    Color BackgroundW { get; }

    /// <summary>
    /// 基本灰色
    /// </summary>
    Color Background { get; }


  }
}
