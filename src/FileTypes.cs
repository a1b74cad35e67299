/*
 * Lists the file formats that configuration loading and saving accept.
 */
namespace Miviro.UniConfig {
  public enum FileTypes {
    TXT, BIN, CFG
  }
}
