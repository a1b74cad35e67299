/*
 * Button combinations a message box can offer, including yes-all and no-all.
 */
namespace Miviro.UniConfig {
  public enum WPFMessageBoxButtons {
    None,
    YesNo,
    YesNoCancel,
    OKCancel,
    OK,
    Cancel,
    YesNoYesAllNoAllCancel
  }
}
