/*
 * Icon choices for a message box; None is the default zero value.
 */
namespace Miviro.UniConfig {
  public enum WPFMessageBoxImage {
    None,
    Error,
    Asterisk,
    Exclamation,
    Hand,
    Information,
    Question,
    Shield,
    Warning
  }
}
