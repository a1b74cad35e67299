namespace Miviro.UniConfig {
  /// <summary>
  /// Byte-sized status of the most recent device exchange.
  /// </summary>
  public enum CommunicationStatusEnum : byte {
    Unknown, //Unknown or in progress
    Success, //Last communication successfully finished
    Error //Last communication unsuccessfully finished
  }
}
