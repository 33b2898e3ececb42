/*
 * Enumerates three button text styles, Default, TextAndIcon and Icon, numbered zero to two.
 */
namespace Elvalia.Forms.Skin {
  public enum ButtonTextStyleEnum {
    Default = 0,
    TextAndIcon = 1,
    Icon = 2
  }
}
