/*
 * Step statuses, with power-of-two values from Wait onward and Default as zero.
 */
namespace Elvalia.Forms.Skin {
  public enum StepsStatusEnum {
    Default = 0,
    Wait = 1,
    Process = 2,
    Finish = 4,
    Error = 8,
    Success = 16
  }
}
