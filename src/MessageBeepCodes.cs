/*
 * Win32 MessageBeep sound codes; several names share one value and act as aliases.
 */
namespace Miviro.UniConfig {
  internal enum MessageBeepCodes : uint {
    MB_ICONASTERISK = 0x00000040,
    MB_ICONEXCLAMATION = 0x00000030,
    MB_ICONERROR = 0x00000010,
    MB_ICONHAND = 0x00000010,
    MB_ICONINFORMATION = 0x00000040,
    MB_ICONQUESTION = 0x00000020,
    MB_ICONSTOP = 0x00000010,
    MB_ICONWARNING = 0x00000030,
    MB_OK = 0x00000000
  }
}
