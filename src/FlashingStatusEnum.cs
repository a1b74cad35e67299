namespace Miviro.UniConfig {
  /// <summary>
  /// Byte codes reported per flashed page; zero is not a defined value.
  /// </summary>
  public enum FlashingStatusEnum : byte {
    PageIsOK = 0x1, //Last communication successfully finished
    ErrorPacketSum = 0x2, //Communication ends with error - wrong communication sum
    ErrorLength = 0x3, // Communication ends with error - communication length too long
    ErrorSavingPage = 0x4,
    ErrorIsNotCorrectFlashMemory = 0x5,
    ErrorFirmwareSum = 0x6,
  }
}
