/*
 * Answers a message box can return; None is the default zero value.
 */
namespace Miviro.UniConfig {
  public enum WPFMessageBoxResult {
    None,
    Yes,
    No,
    Ok,
    Cancel,
    YesToAll,
    NoToAll,
  }
}
