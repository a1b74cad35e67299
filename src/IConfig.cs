/*
 * Defines what every device configuration exposes: communication settings, log and serial number
 * text, status and progress values, file dialog filters, and operations to load or save
 * configuration files, transfer to or from the device, and flash firmware from a stream.
 */
using System.IO;

namespace Miviro.UniConfig {
  public interface IConfig {
    Enums.DeviceTypeEnum DeviceType { get; }
    bool FixedBaudRate { get; }
    string BaudRate { get; set; }
    string Comm { get; set; }
    int DefaultFlashFwCommunicationDelayMS { get; set; }
    string Log { get; set; }
    string SerialNum { get; set; }
    bool DeviceConnected { get; }
    bool ProgressBarIsVisible { get; }
    double ComProgress { get; }
    string LoadFileFilter { get; }
    string SaveFileFilter { get; }
    CommunicationStatusEnum CommunicationStatus { get; set; }
    bool IsLocked { get; set; }
    bool IsTerminalActive { get; set; }
    bool IsReadOnly { get; set; }
    bool CanFlash { get; }

    void Clear ();
    bool Load ( Stream stream, FileTypes fileType );
    bool SaveConfiguration ( FileStream fs, FileTypes fileType );
    void Upload ();
    void Download ();
    void Flash ( Stream stream );
  }
  /// <summary>
  /// Callback that receives one piece of text to log.
  /// </summary>
  public delegate void Logging_Delegate(string textToLog);
}
