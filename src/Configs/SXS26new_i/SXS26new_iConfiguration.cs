/*
 * Keeps the settings of an SXS26new_i device in one shared bindable object and moves them between
 * files, the user interface and the device over a serial port. Download reads 18 pages of 128
 * bytes and then the serial number, Upload writes those pages plus a checksum page, SetSerNum
 * writes the serial number, and Flash streams a firmware file. Each configuration send starts a
 * receive thread and a resend watchdog, and the reply handler sends the next request, so a
 * transfer advances as a chain of background threads. These share requirementType, SendNumberPage,
 * PartSendingList and globalCounter, and starting another transfer overwrites them.
 */
using static Miviro.UniConfig.Enums;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Controls;
using System.Windows.Input;

namespace Miviro.UniConfig.Configs.SXS26new_i
{
    /// <summary>
    /// Konfigurace SXS26
    /// </summary>
    public sealed class SXS26new_iConfiguration : INotifyPropertyChanged, IConfig
    {
        #region INSTANCE
        /// <summary>
        /// Runs only through Instance. Passing isInitialisation true makes CreateDefaultValues
        /// build the collections and their fixed entries, which every later Clear relies on because
        /// the false branch edits those entries by index.
        /// </summary>
        private SXS26new_iConfiguration()
        {
            this.CreateDefaultValues(isInitialisation: true);
        }
        /// <summary>
        /// Taken only while instance is still null; once the singleton exists, Instance returns
        /// without locking.
        /// </summary>
        private static readonly object instanceLock = new object();
        private static SXS26new_iConfiguration instance = null;
        /// <summary>
        /// Double-checked creation: the outer null test skips the lock once the object exists, and
        /// the inner test stops a second thread that waited on the lock from building another
        /// instance.
        /// </summary>
        public static SXS26new_iConfiguration Instance
        {
            get
            {
                if (instance == null)
                {
                    lock (SXS26new_iConfiguration.instanceLock)
                    {
                        if (instance == null)
                        {
                            instance = new SXS26new_iConfiguration();
                        }
                    }
                }
                return instance;
            }
        }
        #endregion INSTANCE

        #region IConfig
        /// <summary>
        /// Typ zařízení.
        /// </summary>
        public DeviceTypeEnum DeviceType
        {
            // Fixed identity reported through IConfig. FixedBaudRate and BaudRate below likewise
            // ignore any assignment, so every port opened here runs at 57600 baud through
            // int.Parse(BaudRate).
            get { return DeviceTypeEnum.SXS26new_i; }
        }
        /// <summary>
        /// Pevná rychlost komunikace (bez změny).
        /// </summary>
        public bool FixedBaudRate { get { return true; } }
        /// <summary>
        /// Rychlost komunikace.
        /// </summary>
        public string BaudRate { get { return "57600"; } set { } }
        #endregion IConfig

        #region NotificationProperties
        /// <summary>
        /// Port name passed to ComPort.SetCom each time a transfer or the terminal opens the port;
        /// changing it affects only the next SetCom call.
        /// </summary>
        private string comm;
        public string Comm
        {
            get { return this.comm; }
            set
            {
                if (this.comm != value)
                {
                    this.comm = value;
                    this.OnPropertyChanged("Comm");
                }
            }
        }

        /// <summary>
        /// Pause in milliseconds before each firmware packet after the first. CreateDefaultValues
        /// does not touch it, so it stays 0, meaning back-to-back sends, until something assigns
        /// it.
        /// </summary>
        private int defaultFlashFwCommunicationDelayMS;
        /// <summary>
        /// Prodleva mezi odesláním paketu při nahrávání nového firmware
        /// </summary>
        public int DefaultFlashFwCommunicationDelayMS
        {
            get { return this.defaultFlashFwCommunicationDelayMS; }
            set
            {
                if (this.defaultFlashFwCommunicationDelayMS != value)
                {
                    this.defaultFlashFwCommunicationDelayMS = value;
                    this.OnPropertyChanged("DefaultFlashFwCommunicationDelayMS");
                }
            }
        }

        /// <summary>
        /// Text shown to the user. Background threads append with Log += ..., a read followed by a
        /// write, and SendingFwPageMethod replaces the whole text at its start and after
        /// synchronisation. Every change raises PropertyChanged carrying the full string.
        /// </summary>
        private string log;
        public string Log
        {
            get { return this.log; }
            set
            {
                if (this.log != value)
                {
                    this.log = value;
                    this.OnPropertyChanged("Log");
                }
            }
        }

        /// <summary>
        /// Set true when a transfer starts or a reply is accepted, false when it ends or fails, and
        /// also false on every missed confirmation in ResendingPageMethod, so it can flip several
        /// times during retries.
        /// </summary>
        private bool deviceConnected;
        public bool DeviceConnected
        {
            get { return this.deviceConnected; }
            set
            {
                if (this.deviceConnected != value)
                {
                    this.deviceConnected = value;
                    this.OnPropertyChanged("DeviceConnected");
                }
            }
        }

        /// <summary>
        /// Progress value computed differently per flow: 100*page/17 while downloading,
        /// 100*(page+1)/19 while uploading, 20*step during resends, and time-based values while
        /// waiting for the firmware device. Download, Upload and Flash reset it to 0 at their
        /// start.
        /// </summary>
        private double comProgress;
        public double ComProgress
        {
            get { return this.comProgress; }
            set
            {
                if (this.comProgress != value)
                {
                    this.comProgress = value;
                    this.OnPropertyChanged("ComProgress");
                }
            }
        }

        /// <summary>
        /// Turned on by every send path and off when a transfer ends with success or error.
        /// </summary>
        private bool progressBarIsVisible;
        public bool ProgressBarIsVisible
        {
            get { return this.progressBarIsVisible; }
            set
            {
                if (this.progressBarIsVisible != value)
                {
                    this.progressBarIsVisible = value;
                    this.OnPropertyChanged("ProgressBarIsVisible");
                }
            }
        }

        /// <summary>
        /// Written from the device reply in the LoadSerialNum branch and read by SetSerNum, which
        /// copies its bytes into a 20-byte field.
        /// </summary>
        private string serialNum;
        public string SerialNum
        {
            get { return this.serialNum; }
            set
            {
                if (this.serialNum != value)
                {
                    this.serialNum = value;
                    this.OnPropertyChanged("SerialNum");
                }
            }
        }

        /// <summary>
        /// Raised only through OnPropertyChanged, which may run each handler on another thread.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion NotificationProperties

        #region FilesFilter
        /// <summary>
        /// Filtr zobrazující typy konfiguračních souborů.
        /// </summary> 
        public string LoadFileFilter
        {
            // Offers both formats that Load accepts; SaveFileFilter below offers only .bin,
            // although SaveConfiguration also has a TXT branch.
            get { return "Konfigurační soubor (.bin)|*.bin|Konfigurační soubor (.txt)|*.txt"; }
        }
        public string SaveFileFilter
        {
            get { return "Konfigurační soubor (.bin)|*.bin"; }
        }
        #endregion FilesFilter

        #region Status of communication device configuration
        /// <summary>
        /// Holds only the most recently started reset thread; earlier ones keep running
        /// unreferenced until their wait ends.
        /// </summary>
        private Thread resetStatusThread;
        /// <summary>
        /// Start of the current 10-second status window, shared by all reset threads.
        /// </summary>
        private DateTime now;

        private CommunicationStatusEnum communicationStatus;
        /// <summary>
        /// Setting the same value again does nothing, so it neither notifies nor starts another
        /// 10-second reset.
        /// </summary>
        public CommunicationStatusEnum CommunicationStatus
        {
            get { return this.communicationStatus; }
            set
            {
                if (this.communicationStatus != value)
                {
                    this.communicationStatus = value;
                    this.OnPropertyChanged("CommunicationStatus");
                    // Unknown is excluded so the reset thread's own assignment does not start yet
                    // another thread. Any other status gets a background thread that returns the
                    // status to Unknown about 10 seconds later.
                    if (this.communicationStatus != CommunicationStatusEnum.Unknown)
                    {
                        this.resetStatusThread = new Thread(() => this.ResetStatus())
                        {
                            IsBackground = true
                        };
                        this.resetStatusThread.Start();
                    }
                }
            }
        }
        /// <summary>
        /// Polls every 100 ms instead of one long sleep because now is a shared field: a newer
        /// status change rewrites it, and this loop then waits 10 s from that newer time. Example:
        /// Error at t=0 and Success at t=4 both end at t=14, so Success is not cut short by the
        /// thread started for Error.
        /// </summary>
        private void ResetStatus()
        {
            this.now = DateTime.UtcNow;
            while (DateTime.UtcNow - this.now < TimeSpan.FromSeconds(10))
            {
                Thread.Sleep(100);
            }
            // Goes through the property so bound controls see Unknown; when two reset threads
            // finish together the second assignment is a no-op.
            this.CommunicationStatus = CommunicationStatusEnum.Unknown;
        }
        #endregion Status of communication device configuration

        #region CONSTANSTS
        /// <summary>
        /// Two-character parts behind MAC1..MAC6; MACADDRESS has no independent value and is
        /// rebuilt from these six on each read.
        /// </summary>
        private string mac1 = "00";
        private string mac2 = "00";
        private string mac3 = "00";
        private string mac4 = "00";
        private string mac5 = "00";
        private string mac6 = "00";
        #endregion CONSTANSTS

        #region PROPERTIES
        /// <summary>
        /// Plain auto-property with no change notification, unlike the properties around it.
        /// </summary>
        public bool IsLocked { get; set; }

        private bool isTerminalActive;
        /// <summary>
        /// Switching this on opens the port and starts the terminal reader; switching it off only
        /// sets a flag that the reader checks every 50 ms, after which the reader closes the port.
        /// </summary>
        public bool IsTerminalActive
        {
            get { return this.isTerminalActive; }
            set
            {
                if (this.isTerminalActive != value)
                {
                    this.isTerminalActive = value;
                    this.OnPropertyChanged("IsTerminalActive");

                    if (this.isTerminalActive)
                    {
                        this.StartTerminalThread();
                    }
                    else
                    {
                        this.StopTerminalThread();
                    }
                }
            }
        }

        private bool isReadOnly;
        public bool IsReadOnly
        {
            get { return this.isReadOnly; }
            set
            {
                if (this.isReadOnly != value)
                {
                    this.isReadOnly = value;
                    this.OnPropertyChanged("IsReadOnly");
                }
            }
        }

        /// <summary>
        /// Always returns true for this device type.
        /// </summary>
        public bool CanFlash
        {
            get { return true; }
        }
        #endregion PROPERTIES

        #region DOWNLOAD / UPLOAD / LOAD / SAVE
        /// <summary>
        /// Chooses which reply size ReceiveThread accepts and which branch
        /// Instance_MessageFromObjectResponse runs. Download, Upload, SetSerNum and the
        /// serial-number read set it; Flash leaves it unchanged because firmware replies are read
        /// directly by SendingFwPageMethod.
        /// </summary>
        private RequirementTypesEnum requirementType;
        /// <summary>
        /// Each send overwrites these references with a new thread, so they point only at the
        /// latest receiver and sender.
        /// </summary>
        private Thread rxThread;
        private Thread txThread;
        /// <summary>
        /// Vyresetuje položky konfigurace na výchozí hodnoty.
        /// </summary>
        public void Clear()
        {
            // Passes false so the existing collection objects are kept and their entries edited in
            // place; this relies on the constructor having created them.
            this.CreateDefaultValues(false);
        }
        /// <summary>
        /// Načte konfiguraci.
        /// </summary>
        public bool Load(Stream stream, FileTypes fileType)
        {
            // Any file type other than TXT or BIN falls through and returns false without reading
            // the stream.
            var isLoaded = false;
            if (fileType == FileTypes.TXT)
            {
                isLoaded = TxtParserConfiguration.LoadConfiguration(stream);
            }
            else if (fileType == FileTypes.BIN)
            {
                isLoaded = BinParserConfiguration.LoadConfigurationFromStream(stream);
            }
            return isLoaded;
        }
        /// <summary>
        /// Uloží konfiguraci.
        /// </summary>
        public bool SaveConfiguration(FileStream fs, FileTypes fileType)
        {
            // Writes to fs through the matching parser; any other type returns false without
            // writing.
            var isSaved = false;
            if (fileType == FileTypes.TXT)
            {
                isSaved = TxtParserConfiguration.SaveConfiguration(fs);
            }
            else if (fileType == FileTypes.BIN)
            {
                isSaved = BinParserConfiguration.SaveConfiguration(fs);
            }
            return isSaved;
        }

        /// <summary>
        /// Placed in byte 3 of every outgoing frame. It grows by one after each confirmed upload
        /// page and each successful serial-number read or write, wrapping from 255 to 0 as a byte;
        /// download pages do not change it, so retries of one page carry the same value.
        /// </summary>
        private byte globalCounter;

        /// <summary>
        /// Only the Upload chain reads it: EndFlashingConfiguration marks that the checksum part
        /// was the last one sent, so its acknowledgement finishes the transfer.
        /// </summary>
        public StateConfigurationEnum StateConfigurationEnum { get; private set; }
        /// <summary>
        /// For Download and Upload the list index equals the page number, which the reply handler
        /// uses to find the page; for Flash it holds packets in send order, with the header at
        /// index 0.
        /// </summary>
        public List<PartSending> PartSendingList { get; private set; }
        /// <summary>
        /// Page currently awaiting a reply; a reply carrying another page number is not accepted.
        /// 65535 is used for serial-number requests.
        /// </summary>
        public int SendNumberPage { get; set; }

        /// <summary>
        /// Stáhne konfiguraci ze zařízení.
        /// </summary>
        public void Download()
        {
            // Starts the chain by querying page 0. Later pages are requested one by one from the
            // reply handler up to page 17, and the serial number is read afterwards; this method
            // returns as soon as the first query is sent.
            this.requirementType = RequirementTypesEnum.LoadConfiguration;
            this.SendNumberPage = 0;
            this.DeviceConnected = true;
            this.ComProgress = 0;
            // The list gets one entry per requested page, added just before each query, so entry n
            // is page n.
            PartSending objS = new PartSending();
            this.PartSendingList = new List<PartSending>();
            objS.PageNumber = this.SendNumberPage;
            objS.Sended = true;
            this.PartSendingList.Add(objS);
            this.StateConfigurationEnum = StateConfigurationEnum.StartLoadingConfiguration;
            // The query is three bytes: page number low byte, high byte, then a check byte.
            byte[] buffer = this.GetPageNumberAndSumAsArray();
            this.SendPageAndCreateThread(objS, buffer, true);
        }
        /// <summary>
        /// Wraps a payload for a configuration or serial-number write; both go through GetData.
        /// </summary>
        private byte[] GetDataCFG(byte[] buffer, bool lastpage)
        {
            return GetData(buffer, lastpage);
        }
        private byte[] GetData(byte[] buffer, bool lastpage)
        {
            // Builds page low byte, page high byte, payload, check byte. For 128-byte page 3 this
            // is 0x03, 0x00, the 128 data bytes and the check byte, 131 bytes in all, which
            // prepareNoncryptedConfigurationDataToSend frames with 0x83.
            byte[] prefix = GetPrefix(lastpage);
            byte[] all = Shared.CombineArray(prefix, buffer);
            // Pust se do Caclulate crc
            byte check = Shared.CRCByIndex(all, 0, 0);
            // Here the check byte is computed before the array grows, over the page number and
            // payload only, and then appended.
            Array.Resize(ref all, all.Length + 1);
            all[all.Length - 1] = check; // CRC
            return all;
        }
        /// <summary>
        /// Encodes SendNumberPage little-endian, so the page must be set before the frame is built.
        /// Page 17 gives 0x11, 0x00 and the serial-number page 65535 gives 0xFF, 0xFF.
        /// </summary>
        private byte[] GetPrefix(bool lastpage)
        {
            int index = 0;
            byte[] prefix = new byte[2];
            prefix[index++] = Shared.LoBYTE(Shared.LoUInt16((uint)this.SendNumberPage));
            prefix[index++] = (byte)(this.SendNumberPage >> 8);
            return prefix;
        }
        /// <summary>
        /// The third byte is still 0 when Shared.CRCByIndex runs over the buffer, and the result is
        /// then written into that slot. Like GetPrefix it reads SendNumberPage, so callers set the
        /// page first.
        /// </summary>
        private byte[] GetPageNumberAndSumAsArray()
        {
            byte[] buffer = new byte[3] { Shared.LoBYTE(Shared.LoUInt16((uint)this.SendNumberPage)), (byte)(this.SendNumberPage >> 8), 0 };
            byte crc = Shared.CRCByIndex(buffer, 0, 0);
            buffer[buffer.Length - 1] = crc;
            return buffer;
        }
        /// <summary>
        /// Handed to ComPort.SetCom as its log callback; each message gets its own line.
        /// </summary>
        private void LogDlg(string log)
        {
            this.Log = this.Log + log + "\r\n";
        }

        /// <summary>
        /// Builds all 19 parts up front and sends page 0; each acknowledgement then sends the next
        /// page from SendNextConfigurationPage, with the checksum part last.
        /// </summary>
        public void Upload()
        {
            this.requirementType = RequirementTypesEnum.SaveConfiguration;
            this.PartSendingList = new List<PartSending>();
            this.SendNumberPage = 0;
            this.DeviceConnected = true;
            this.ComProgress = 0;
            this.StateConfigurationEnum = StateConfigurationEnum.StartFlashingConfiguration;
            byte[] config;
            // A failed build only writes the log message below and sends nothing.
            if (BinParserConfiguration.GetArrayConfiguration(false, out config))
            {
                // The image must be exactly 18 pages of 128 bytes, 2304 in all; any other length
                // ends the method without sending or logging.
                if (config.Length == 2304)
                {
                    // Sums every byte except the last two into a 16-bit short, which wraps on
                    // overflow because C# arithmetic is unchecked by default. Example: bytes
                    // summing to 300 give 0x012C.
                    short crc = 0;
                    for (var i = 0; i < config.Length - 2; i++)
                    {
                        crc += config[i];
                    }
                    // offset += 128 runs before each SubArray call, so page n starts at byte 128*n
                    // and page 17 covers bytes 2176 to 2303, including the two bytes left out of
                    // the sum.
                    int offset = 0;
                    this.AddPartToList(Shared.SubArray(config, offset, 128), 0);
                    this.AddPartToList(Shared.SubArray(config, offset += 128, 128), 1);
                    this.AddPartToList(Shared.SubArray(config, offset += 128, 128), 2);
                    this.AddPartToList(Shared.SubArray(config, offset += 128, 128), 3);
                    this.AddPartToList(Shared.SubArray(config, offset += 128, 128), 4);
                    this.AddPartToList(Shared.SubArray(config, offset += 128, 128), 5);
                    this.AddPartToList(Shared.SubArray(config, offset += 128, 128), 6);
                    this.AddPartToList(Shared.SubArray(config, offset += 128, 128), 7);
                    this.AddPartToList(Shared.SubArray(config, offset += 128, 128), 8);
                    this.AddPartToList(Shared.SubArray(config, offset += 128, 128), 9);
                    this.AddPartToList(Shared.SubArray(config, offset += 128, 128), 10);
                    this.AddPartToList(Shared.SubArray(config, offset += 128, 128), 11);
                    this.AddPartToList(Shared.SubArray(config, offset += 128, 128), 12);
                    this.AddPartToList(Shared.SubArray(config, offset += 128, 128), 13);
                    this.AddPartToList(Shared.SubArray(config, offset += 128, 128), 14);
                    this.AddPartToList(Shared.SubArray(config, offset += 128, 128), 15);
                    this.AddPartToList(Shared.SubArray(config, offset += 128, 128), 16);
                    this.AddPartToList(Shared.SubArray(config, offset += 128, 128), 17);
                    // Page 18 carries the sum high byte first, so 0x012C becomes 0x01, 0x2C. With
                    // the page number and check byte added by GetData its payload is 5 bytes,
                    // which gets the 0x05 marker.
                    this.AddPartToList(new byte[] { (byte)((crc >> 8) & 0xFF), (byte)(crc & 0xFF) }, 18);
                    // List index 0 is page 0; SendNumberPage must match it so the first
                    // acknowledgement is accepted.
                    PartSending objS = this.PartSendingList[0];
                    if (objS != null)
                    {
                        this.SendNumberPage = objS.PageNumber;
                        this.SendPageCFGAndCreateThread(objS, false);
                    }
                    return;
                }
            }
            else
            {
                this.Log += "Chyba při vytvoření binární konfigurace pro následné uložení do zařízení";
            }
        }

        /// <summary>
        /// Reads the whole stream, splits it into a header packet and 256-byte body packets, and
        /// hands them to a thread that waits for the device to announce readiness before sending.
        /// The stream must hold at least 3 bytes because the first three go into the header.
        /// </summary>
        public void Flash(Stream stream)
        {
            this.PartSendingList = new List<PartSending>();
            this.SendNumberPage = 0;
            this.DeviceConnected = true;
            this.ComProgress = 0;
            this.StateConfigurationEnum = StateConfigurationEnum.StartFlashingFirmware;
            // bufferAll receives the whole file; firmwareChecksum receives everything after its
            // first three bytes.
            byte[] bufferAll = new byte[stream.Length];
            byte[] prefix = new byte[8];
            byte[] firmwareChecksum = new byte[stream.Length - 3];
            this.ReadStream(stream, bufferAll, 0);
            if (bufferAll.Length != 0)
            {
                // Header layout: three 0x61 bytes, the first three file bytes, then the body
                // length in 256-byte units, low byte first.
                prefix[0] = 0x61 /*'a'*/;
                prefix[1] = 0x61 /*'a'*/;
                prefix[2] = 0x61 /*'a'*/;

                prefix[3] = bufferAll[0];
                prefix[4] = bufferAll[1];
                prefix[5] = bufferAll[2];

                // pocet radku zdrojoveho hexadecimalniho souboru
                int pocRadHex = (bufferAll.Length - 3) / 256;

                // Example: a 1003-byte file has a 1000-byte body, and 1000/256 is 3 by integer
                // division, so bytes 6 and 7 are 0x03 and 0x00; a partial last block is not
                // counted.
                prefix[6] = (byte)((pocRadHex) & 0xFF);
                prefix[7] = (byte)((pocRadHex) >> 0x08);

                for (int i = 0; i < firmwareChecksum.Length; i++)
                {
                    firmwareChecksum[i] = bufferAll[(i + 3)];
                }

                int current = 0;
                int j = 0;
                int length = 0x100;
                // Stopping 256 bytes short leaves the final 1 to 256 bytes for the tail step
                // below; with a 512-byte body the loop sends bytes 0-255 and the tail sends bytes
                // 256-511.
                int paketsCount = firmwareChecksum.Length - length;

                // The header becomes packet 0, which SendingFwPageMethod sends only after
                // synchronisation.
                this.AddPartToList(prefix, j++);

                while (current < paketsCount)
                {
                    this.AddPartToList(Shared.SubArray(firmwareChecksum, current, length), j++);
                    current += length;
                }

                paketsCount = firmwareChecksum.Length;

                // The tail is added whenever any bytes remain. For 1000 bytes, full
                // packets start at 0, 256 and 512, and the tail is the last 232 bytes.
                if (current < paketsCount)
                {
                    this.AddPartToList(Shared.SubArray(firmwareChecksum, current, paketsCount - current), j);
                }

                // Opens the port and starts the sending thread; this method returns before
                // anything is sent.
                this.SendPageFwAndCreateThread();
            }
            else
            {
                this.Log += "Chyba při vytvoření binární konfigurace pro následné uložení do zařízení";
            }
        }

        #region Serial Number

        /// <summary>
        /// Queries the pseudo-page 65535 with a three-byte request; the reply handler decodes the
        /// answer into SerialNum. Called after a successful Download.
        /// </summary>
        private void loadSerialNumFromDevice()
        {
            this.DeviceConnected = true;
            this.requirementType = RequirementTypesEnum.LoadSerialNum;
            PartSending objS = new PartSending();
            // 65535 also keeps SendPageAndCreateThread and ResendingPageMethod from writing
            // packet-number lines to the log.
            this.SendNumberPage = 65535;
            objS.PageNumber = this.SendNumberPage;
            objS.Sended = true;
            this.PartSendingList = new List<PartSending>();
            this.PartSendingList.Add(objS);
            byte[] buffer = this.GetPageNumberAndSumAsArray();
            this.SendPageAndCreateThread(objS, buffer, true);
        }

        /// <summary>
        /// Uloží sériové číslo.
        /// </summary>
        public void SetSerNum()
        {
            // The device field is 20 bytes; shorter serial numbers are padded with zeros, and one
            // longer than 20 bytes makes Array.Copy throw.
            byte[] serial = new byte[20];
            byte[] ser = Shared.StrToByteArray(this.SerialNum);
            Array.Copy(ser, 0, serial, 0, ser.Length);
            this.requirementType = RequirementTypesEnum.SaveSerialNum;
            this.PartSendingList = new List<PartSending>();
            PartSending objS = new PartSending();
            // Written as 0xFF, 0xFF by GetPrefix; the acknowledgement must carry the same page
            // number to be accepted.
            this.SendNumberPage = 65535;
            objS.PageNumber = this.SendNumberPage;
            objS.Sended = true;
            objS.Buffer = serial;
            this.PartSendingList = new List<PartSending>();
            this.PartSendingList.Add(objS);
            // Payload is 2 page bytes, 20 serial bytes and a check byte, 23 in all, which
            // prepareNoncryptedConfigurationDataToSend frames with 0x17.
            this.SendPageCFGAndCreateThread(objS, false);
        }
        #endregion Serial Number
        /// <summary>
        /// Fills buffer from offset to its end, rewinding seekable streams first so an earlier read
        /// does not shift the data. Read may return fewer bytes than asked, hence the loop; a
        /// return of 0 before the buffer is full throws EndOfStreamException.
        /// </summary>
        private void ReadStream(Stream stream, byte[] buffer, int offset)
        {
            if (stream.CanSeek)
            {
                stream.Position = 0;
            }
            int count = buffer.Length - offset;
            while (count > 0)
            {
                int read = stream.Read(buffer, offset, count);
                if (read <= 0)
                {
                    throw new EndOfStreamException();
                }
                offset += read;
                count -= read;
            }
        }

        /// <summary>
        /// Unlike the configuration path it checks that the port opened, starts no receive thread
        /// or resend watchdog, and sends nothing itself; SendingFwPageMethod does all sending and
        /// listening.
        /// </summary>
        private void SendPageFwAndCreateThread()
        {
            this.ProgressBarIsVisible = true;
            // 57600 baud, no parity, 8 data bits, one stop bit, the same settings used for
            // configuration transfers and the terminal.
            ComPort.Instance.SetCom(this.Comm, int.Parse(this.BaudRate), Parity.None, 8, StopBits.One, LogDlg);
            ComPort.Instance.Open();
            if (ComPort.Instance.IsOpen())
            {
                this.txThread = new Thread(() => this.SendingFwPageMethod())
                {
                    IsBackground = true
                };
                this.txThread.Start();
            }
            else
            {
                this.Log = this.Log + "Nepodařilo se otevřít port " + this.Comm + "\r\n";
                this.DeviceConnected = false;
            }
        }

        /// <summary>
        /// Marks the part as sent, wraps its Buffer with page number and check byte, then sends.
        /// load false means the marker byte is chosen by payload length.
        /// </summary>
        private void SendPageCFGAndCreateThread(PartSending objS, bool load, bool lastpage = false)
        {
            objS.Sended = true;
            byte[] buffer = this.GetDataCFG(objS.Buffer, lastpage);
            this.SendPageAndCreateThread(objS, buffer, load);
        }

        /// <summary>
        /// Opens the port, sends data once, and starts ResendingPageMethod, which repeats the same
        /// bytes until the reply handler sets objS.Confirmed. load true selects the 0x03 marker
        /// used for read queries.
        /// </summary>
        private void SendPageAndCreateThread(PartSending objS, byte[] data, bool load)
        {
            this.ProgressBarIsVisible = true;
            ComPort.Instance.SetCom(this.Comm, int.Parse(this.BaudRate), Parity.None, 8, StopBits.One, LogDlg);
            ComPort.Instance.Open();
            // SendData starts a receive thread before writing, so a reply to this frame has a
            // listener.
            this.SendData(data, this.globalCounter, load);
            if (objS.PageNumber < 65535)
            {
                this.Log = this.Log + "Odesílání paketu č.: " + objS.PageNumber.ToString() + "\r\n";
            }
            // data and objS are captured, so resends repeat exactly these bytes for exactly this
            // part.
            this.txThread = new Thread(() => this.ResendingPageMethod(data, objS, load))
            {
                IsBackground = true
            };
            this.txThread.Start();
        }

        /// <summary>
        /// Collects bytes for about one second, looks for a complete reply frame and passes its
        /// payload to Instance_MessageFromObjectResponse. A frame that is incomplete or has an
        /// unexpected size is dropped, leaving the resend watchdog to repeat the request.
        /// </summary>
        private void ReceiveThread()
        {
            byte[] data;
            List<byte> buffer = new List<byte>();
            bool endOfMessage = false;
            // Measured from thread start and polled every 50 ms, so the whole wait is about one
            // second however many bytes arrive.
            DateTime timeout = DateTime.UtcNow;
            while (!endOfMessage)
            {
                Thread.Sleep(50);
                data = ComPort.Instance.ReceivedSerial(out _);
                if (data != null && data.Length != 0)
                {
                    buffer.AddRange(data);
                }
                if (buffer.Count > 2)
                {
                    // Discards leading bytes until the 0x02 start byte, so noise or the rest of an
                    // earlier frame does not shift the fields.
                    while (buffer.Count > 0 && buffer[0] != 0x02)
                    {
                        buffer.RemoveAt(0);
                    }
                    // Completion is byte count equal to byte 6 plus 8. Example: a write
                    // acknowledgement with 4 in byte 6 is complete at exactly 12 bytes; a
                    // configuration page with 132 there is complete at 140.
                    if (buffer.Count > 7 && buffer.Count == buffer[6] + 8)
                    {
                        endOfMessage = true;
                    }
                }
                if ((DateTime.UtcNow - timeout).TotalMilliseconds > 1000)
                {
                    break;
                }
            }
            if (endOfMessage)
            {
                // A page reply needs at least 140 bytes; the 132 payload bytes start after the
                // 7-byte header, at index 7.
                if (this.requirementType == RequirementTypesEnum.LoadConfiguration && buffer.Count > 139)
                {
                    byte[] resultByte = new byte[132];
                    for (int i = 0; i < 132; i++)
                    {
                        resultByte[i] = buffer[7 + i];
                    }
                    this.Instance_MessageFromObjectResponse(resultByte);
                }
                else if (this.requirementType == RequirementTypesEnum.SaveConfiguration && buffer.Count == 12)
                {
                    // Write acknowledgements must be exactly 12 bytes, giving 4 payload bytes at
                    // indices 7 to 10.
                    byte[] resultByte = new byte[4];
                    for (int i = 0; i < 4; i++)
                    {
                        resultByte[i] = buffer[7 + i];
                    }
                    this.Instance_MessageFromObjectResponse(resultByte);
                }
                else if (this.requirementType == RequirementTypesEnum.LoadSerialNum && buffer.Count > 31)
                {
                    // A serial-number reply needs at least 32 bytes, giving 24 payload bytes.
                    byte[] resultByte = new byte[24];
                    for (int i = 0; i < 24; i++)
                    {
                        resultByte[i] = buffer[7 + i];
                    }
                    this.Instance_MessageFromObjectResponse(resultByte);
                }
                else if (this.requirementType == RequirementTypesEnum.SaveSerialNum && buffer.Count == 12)
                {
                    byte[] resultByte = new byte[4];
                    for (int i = 0; i < 4; i++)
                    {
                        resultByte[i] = buffer[7 + i];
                    }
                    this.Instance_MessageFromObjectResponse(resultByte);
                }
            }
        }

        /// <summary>
        /// Checks a reply against the request in flight and advances the chain: it marks the part
        /// confirmed, which stops its resend watchdog, and sends the next request. It runs on the
        /// receive thread that parsed the frame, so the next send also starts from there.
        /// </summary>
        private void Instance_MessageFromObjectResponse(byte[] data)
        {
            int pageNumber = -1;
            byte status = 0;
            switch (this.requirementType)
            {
                case RequirementTypesEnum.LoadConfiguration:
                    if (data.Length == 132)
                    {
                        // Page number comes little-endian from the first two payload bytes,
                        // matching GetPrefix, so 0x11, 0x00 gives 17. Byte 2 is the status, and
                        // only 0x01 is accepted.
                        pageNumber = 256 * data[1] + data[0];
                        status = data[2];
                        if (status == 0x01)
                        {
                            // A reply for another page is logged as an error instead of being
                            // used; nothing is confirmed, so the watchdog for the current page
                            // keeps running.
                            if (pageNumber == this.SendNumberPage)
                            {
                                // Index and page number coincide because Download adds one entry
                                // per page in order.
                                PartSending objS = this.PartSendingList[this.SendNumberPage];
                                if (objS != null)
                                {
                                    objS.Confirmed = true;
                                    byte[] bytesForConfiguration = new byte[128];
                                    // Copies the 128 data bytes after page and status; data.Length
                                    // - 4 is 128, which leaves out the last payload byte.
                                    Array.Copy(data, 3, bytesForConfiguration, 0, data.Length - 4);
                                    objS.Buffer = bytesForConfiguration;
                                    // Integer division happens before the result becomes a double:
                                    // page 8 gives 800/17 = 47, page 17 gives 100.
                                    this.ComProgress = 100 * objS.PageNumber / 17;
                                    this.DeviceConnected = true;
                                }
                                // Page 17 is the last of 18; reaching it assembles the image
                                // instead of querying again.
                                this.SendQueryToNextPageConfiguration(isEnd: this.SendNumberPage == 17);
                            }
                            else
                            {
                                this.Log += "Nepodařilo se úspěšně načíst konfiguraci. \r\n";
                                this.CommunicationStatus = CommunicationStatusEnum.Error;
                                this.DeviceConnected = false;
                            }
                        }
                        else
                        {
                            this.Log += "Nepodařilo se úspěšně načíst konfiguraci. (default status) \r\n";
                            this.CommunicationStatus = CommunicationStatusEnum.Error;
                            this.DeviceConnected = false;
                        }
                    }
                    break;
                case RequirementTypesEnum.SaveConfiguration:
                    // Write acknowledgement: page number, status and one more byte that is not
                    // read.
                    if (data.Length == 4)
                    {
                        pageNumber = 256 * data[1] + data[0];
                        status = data[2];
                        switch (status)
                        {
                            case 0x01:
                                // A 0x01 for another page is ignored, leaving the watchdog to
                                // resend the current page.
                                if (pageNumber == this.SendNumberPage)
                                {
                                    PartSending objS = this.PartSendingList[this.SendNumberPage];
                                    if (objS != null)
                                    {
                                        objS.Confirmed = true;
                                        // Counts (page + 1) of 19 parts: page 0 gives 5, page 18
                                        // gives 100.
                                        this.ComProgress = 100 * (objS.PageNumber + 1) / 19;
                                        this.DeviceConnected = true;
                                    }
                                    // Sent from inside this handler, so the next page goes out as
                                    // soon as the previous one is acknowledged.
                                    this.SendNextConfigurationPage();
                                }
                                break;
                            // Each error status logs its own label and sets Error; the part stays
                            // unconfirmed, so ResendingPageMethod keeps resending it until its
                            // retry limit.
                            case 0x06:
                                this.DeviceConnected = false;
                                this.Log += "Nepodařilo se úspěšně uložit konfiguraci. (ErrorFirmwareSum) \r\n";
                                this.CommunicationStatus = CommunicationStatusEnum.Error;
                                break;
                            case 0x05:
                                this.DeviceConnected = false;
                                this.Log += "Nepodařilo se úspěšně uložit konfiguraci. (ErrorIsNotCorrectFlashMemory) \r\n";
                                this.CommunicationStatus = CommunicationStatusEnum.Error;
                                break;
                            case 0x03:
                                this.DeviceConnected = false;
                                this.Log += "Nepodařilo se úspěšně uložit konfiguraci. (ErrorLength) \r\n";
                                this.CommunicationStatus = CommunicationStatusEnum.Error;
                                break;
                            case 0x02:
                                this.DeviceConnected = false;
                                this.Log += "Nepodařilo se úspěšně uložit konfiguraci. (ErrorPacketSum) \r\n";
                                this.CommunicationStatus = CommunicationStatusEnum.Error;
                                break;
                            case 0x04:
                                this.DeviceConnected = false;
                                this.Log += "Nepodařilo se úspěšně uložit konfiguraci. (ErrorSavingPage) \r\n";
                                this.CommunicationStatus = CommunicationStatusEnum.Error;
                                break;
                            default:
                                this.DeviceConnected = false;
                                this.Log += "Nepodařilo se úspěšně uložit konfiguraci. (default status) \r\n";
                                this.CommunicationStatus = CommunicationStatusEnum.Error;
                                break;
                        }

                    }
                    break;
                // Serial-number reply: page 65535, status, 20 serial bytes and a final byte.
                case RequirementTypesEnum.LoadSerialNum:
                    if (data.Length == 24)
                    {
                        pageNumber = 256 * data[1] + data[0];
                        status = data[2];
                        if (status == 0x01)
                        {
                            if (pageNumber == this.SendNumberPage)
                            {
                                byte[] bytesForConfiguration = new byte[20];
                                // data.Length - 4 is 20, filling the whole serial buffer.
                                Array.Copy(data, 3, bytesForConfiguration, 0, data.Length - 4);
                                // TakeWhile keeps bytes above 32 and stops at the first space,
                                // zero or control byte. Example: AB12 followed by zero padding
                                // gives AB12.
                                this.SerialNum = Shared.ToStringFromArray(bytesForConfiguration.TakeWhile(x => x > 32));
                                PartSending objS = this.PartSendingList[0];
                                if (objS != null)
                                {
                                    objS.Confirmed = true;
                                    objS.Buffer = bytesForConfiguration;
                                    this.CommunicationStatus = CommunicationStatusEnum.Success;
                                    // A finished serial-number read or write advances the frame
                                    // counter for the next exchange.
                                    this.globalCounter++;
                                }
                                else
                                {
                                    this.Log += "Nepodařilo se úspěšně načíst seriové číslo. \r\n";
                                    this.CommunicationStatus = CommunicationStatusEnum.Error;
                                }
                                // The serial-number step ends the Download chain, so the progress
                                // bar and connection flag are cleared here.
                                this.ProgressBarIsVisible = false;
                                this.DeviceConnected = false;
                            }
                            else
                            {
                                this.Log += "Nepodařilo se úspěšně načíst seriové číslo. \r\n";
                                this.CommunicationStatus = CommunicationStatusEnum.Error;
                                this.DeviceConnected = false;
                            }
                        }
                        else
                        {
                            this.Log += "Nepodařilo se úspěšně načíst seriové číslo. \r\n";
                            this.CommunicationStatus = CommunicationStatusEnum.Error;
                            this.DeviceConnected = false;
                        }
                    }
                    break;
                // Serial-number write acknowledgement, with the same 4-byte layout and status
                // codes as configuration writes.
                case RequirementTypesEnum.SaveSerialNum:
                    if (data.Length == 4)
                    {
                        pageNumber = 256 * data[1] + data[0];
                        status = data[2];
                        switch (status)
                        {
                            case 0x01:
                                // Only an acknowledgement for page 65535 completes the write.
                                if (pageNumber == this.SendNumberPage)
                                {
                                    PartSending objS = this.PartSendingList[0];
                                    if (objS != null)
                                    {
                                        objS.Confirmed = true;
                                        this.CommunicationStatus = CommunicationStatusEnum.Success;
                                        this.globalCounter++;
                                    }
                                    this.ProgressBarIsVisible = false;
                                    this.DeviceConnected = false;
                                }
                                break;
                            case 0x06:
                                this.DeviceConnected = false;
                                this.Log += "Nepodařilo se úspěšně uložit seriové číslo. (ErrorFirmwareSum)\r\n";
                                this.CommunicationStatus = CommunicationStatusEnum.Error;
                                break;
                            case 0x05:
                                this.DeviceConnected = false;
                                this.Log += "Nepodařilo se úspěšně uložit seriové číslo. (ErrorIsNotCorrectFlashMemory)\r\n";
                                this.CommunicationStatus = CommunicationStatusEnum.Error;
                                break;
                            case 0x03:
                                this.DeviceConnected = false;
                                this.Log += "Nepodařilo se úspěšně uložit seriové číslo. (ErrorLength)\r\n";
                                this.CommunicationStatus = CommunicationStatusEnum.Error;
                                break;
                            case 0x02:
                                this.DeviceConnected = false;
                                this.Log += "Nepodařilo se úspěšně uložit seriové číslo. (ErrorPacketSum)\r\n";
                                this.CommunicationStatus = CommunicationStatusEnum.Error;
                                break;
                            case 0x04:
                                this.DeviceConnected = false;
                                this.Log += "Nepodařilo se úspěšně uložit seriové číslo. (ErrorSavingPage)\r\n";
                                this.CommunicationStatus = CommunicationStatusEnum.Error;
                                break;
                            default:
                                this.DeviceConnected = false;
                                this.Log += "Nepodařilo se úspěšně uložit seriové číslo. (default)\r\n";
                                this.CommunicationStatus = CommunicationStatusEnum.Error;
                                break;
                        }
                    }
                    break;
                // No reply handling for these request types; the method just returns.
                case RequirementTypesEnum.FwVersionQuery:
                case RequirementTypesEnum.NewFW:
                    break;
            }   // switch (this.requirementType)
            return;
        }

        /// <summary>
        /// Decides what follows an acknowledged upload page. Pages 1 to 17 are sent in order, then
        /// the last list entry, the checksum part, is sent with the state switched to
        /// EndFlashingConfiguration, and the acknowledgement of that entry reports success.
        /// </summary>
        private void SendNextConfigurationPage()
        {
            if (this.PartSendingList != null)
            {
                // The counter moves on before the next frame is built, so each acknowledged page
                // changes byte 3 of the following frame.
                this.globalCounter++;
                // Set only when the checksum part was sent, so this acknowledgement is the final
                // one.
                if (this.StateConfigurationEnum == StateConfigurationEnum.EndFlashingConfiguration)
                {
                    // odeslána konfigurace bez chyb
                    this.ProgressBarIsVisible = false;
                    this.DeviceConnected = false;
                    this.CommunicationStatus = CommunicationStatusEnum.Success;
                    this.Log += "Konfigurace úspěšně uložena. \r\n";
                }
                else if (this.SendNumberPage + 1 < this.PartSendingList.Count - 1)
                {
                    // odeslání prvních n paketu konfigurace
                    PartSending objS = this.PartSendingList[this.SendNumberPage + 1];
                    // With 19 parts the branch condition SendNumberPage + 1 < 18 covers pages 1 to
                    // 17. Requiring PageNumber to equal the next page keeps list order and page
                    // counter in step; if they differed nothing would be sent.
                    if (objS != null && this.SendNumberPage + 1 == objS.PageNumber)
                    {
                        this.SendNumberPage = objS.PageNumber;
                        this.SendPageCFGAndCreateThread(objS, false);
                    }
                }
                else
                {
                    // odeslání posledniho paketu konfigurace
                    this.StateConfigurationEnum = StateConfigurationEnum.EndFlashingConfiguration;
                    // Reached after page 17 is acknowledged, since 17 + 1 < 18 is false; the last
                    // entry is the 2-byte checksum part, page 18.
                    PartSending objS = this.PartSendingList[this.PartSendingList.Count - 1];
                    if (objS != null)
                    {
                        // 17 becomes 18, so the checksum acknowledgement, which carries page 18,
                        // matches.
                        this.SendNumberPage++;
                        this.SendPageCFGAndCreateThread(objS, false, lastpage: true);
                    }
                }
            }
        }

        /// <summary>
        /// Either requests the next download page or, after page 17, assembles and parses the
        /// image.
        /// </summary>
        private void SendQueryToNextPageConfiguration(bool isEnd)
        {
            if (isEnd)
            {
                this.StateConfigurationEnum = StateConfigurationEnum.EndLoadingConfiguration;
                bool loaded = false;
                // 18 pages of 128 bytes.
                byte[] all = new byte[2304];
                // All 18 entries must exist; parts with a null Buffer are skipped, which leaves
                // zeros at the end of the image.
                if (this.PartSendingList != null && this.PartSendingList.Count == 18)
                {
                    int count = 0;
                    foreach (var item in this.PartSendingList)
                    {
                        if (item.Buffer != null)
                        {
                            for (int i = 0; i < item.Buffer.Length; i++)
                            {
                                all[(count++)] = item.Buffer[i];
                            }
                        }
                    }
                    // The parser decides whether the assembled image is accepted; only then is the
                    // serial number read.
                    loaded = BinParserConfiguration.LoadConfigurationFromDevice(all);
                }
                if (loaded)
                {
                    this.Log += "Konfigurace byla úspěšně vyčtena. \r\n";
                    this.CommunicationStatus = CommunicationStatusEnum.Success;
                    this.ProgressBarIsVisible = false;
                    this.DeviceConnected = false;
                    // Continues the chain with the serial-number query, which sets DeviceConnected
                    // back to true right after the line above cleared it.
                    this.loadSerialNumFromDevice();
                }
                else
                {
                    this.Log += "Konfigurace nebyla úspěšně vyčtena. \r\n";
                    this.CommunicationStatus = CommunicationStatusEnum.Error;
                    this.ProgressBarIsVisible = false;
                    this.DeviceConnected = false;
                }
            }
            else
            {
                // Pre-increment makes the new entry's page and SendNumberPage equal, and adding it
                // keeps list index equal to page number.
                PartSending objS = new PartSending
                {
                    PageNumber = ++this.SendNumberPage,
                    Sended = true
                };
                this.PartSendingList.Add(objS);
                byte[] buffer = this.GetPageNumberAndSumAsArray();
                this.SendPageAndCreateThread(objS, buffer, true);
            }
        }

        /// <summary>
        /// Runs on its own thread for the whole firmware transfer. Packet 0 is sent only after the
        /// device sends a readiness pattern, the rest follow with a fixed delay and no
        /// acknowledgement, and afterwards the device's output is copied into the log for 20
        /// seconds.
        /// </summary>
        private void SendingFwPageMethod()
        {
            PartSending objS;
            bool deviceIsSynchrinizedState = false;
            int i = 0;
            // Assigning instead of appending clears earlier log text.
            this.Log = "Nahrávání firmware se spustí po stisku tlačítka RESET na vysílači. \r\n";
            if (this.PartSendingList != null && this.PartSendingList.Count > 0)
            {
                for (; i < this.PartSendingList.Count; i++)
                {
                    objS = this.PartSendingList[i];
                    if (objS != null && objS.Buffer != null)
                    {
                        // The wait for the device happens once, before packet 0.
                        if (i == 0)
                        {
                            this.DeviceConnected = false;
                            var step = 1;
                            DateTime timeout = DateTime.UtcNow;
                            // step rises once per second, so the wait lasts about 20 seconds
                            // before giving up.
                            while (!deviceIsSynchrinizedState && step <= 20)
                            {
                                Thread.Sleep(50);
                                byte[] data = ComPort.Instance.ReceivedSerial(out _);
                                if (data != null && data.Length > 2)
                                {
                                    // Ready when the first three bytes of one poll are all 0x0A or
                                    // all 0x0C; bytes split across two polls are not combined.
                                    deviceIsSynchrinizedState = (data[0] == 0x0A && data[1] == 0x0A && data[2] == 0x0A || data[0] == 0x0C && data[1] == 0x0C && data[2] == 0x0C);
                                }
                                if ((DateTime.UtcNow - timeout).TotalMilliseconds > 1000)
                                {
                                    step++;
                                    timeout = DateTime.UtcNow;
                                    // Shows the waiting time, rising by 5 each second.
                                    this.ComProgress = 5 * step;
                                }
                            }
                            if (deviceIsSynchrinizedState)
                            {
                                this.DeviceConnected = true;
                                // The header packet goes out immediately after synchronisation.
                                ComPort.Instance.SendSerial(objS.Buffer);
                                this.ComProgress = 100 * (objS.PageNumber + 1) / this.PartSendingList.Count;
                                objS.Confirmed = true;
                                this.Log = "Vyčkejte, probíhá nahrávání nového firmware. \r\n";
                            }
                        }
                        else
                        {
                            // Without synchronisation the loop stops at packet 1 and nothing else
                            // is sent.
                            if (!deviceIsSynchrinizedState)
                            {
                                break;
                            }
                            // The only pacing between packets; no reply is read while sending.
                            Thread.Sleep(this.DefaultFlashFwCommunicationDelayMS);
                            ComPort.Instance.SendSerial(objS.Buffer);
                            this.ComProgress = 100 * (objS.PageNumber + 1) / this.PartSendingList.Count;
                            objS.Confirmed = true;
                        }
                    }
                }
            }
            // i equals the number of list entries here, because the loop ends early only when
            // synchronisation failed.
            if (deviceIsSynchrinizedState)
            {
                this.Log = this.Log + "Odesláno " + i.ToString() + " paketů \r\n";
                this.Log += "Pro ověření výsledku nahrávání čekám 20s na reset zařízení a výpis jeho interní komunikace. \r\n";
                DateTime timeout = DateTime.UtcNow;
                DateTime fwCheckProgress = timeout;
                int counter = 0;
                this.ComProgress = 0;
                // Listens for 20 seconds regardless of what arrives, with ComProgress rising by 5
                // each second.
                while ((DateTime.UtcNow - timeout).TotalMilliseconds < 20000)
                {
                    Thread.Sleep(50);
                    if ((DateTime.UtcNow - fwCheckProgress).TotalMilliseconds > 1000)
                    {
                        fwCheckProgress = DateTime.UtcNow;
                        counter++;
                        this.ComProgress = (100 * counter) / 20;
                    }
                    byte[] data = ComPort.Instance.ReceivedSerial(out _);
                    if (data != null && data.Length != 0)
                    {
                        this.Log += Shared.ToStringFromArray(data);
                        // Any received text counts as success; silence leaves the status as it
                        // was.
                        this.CommunicationStatus = CommunicationStatusEnum.Success;
                    }
                }
            }
            else
            {
                this.Log += "Neproběhla synchronizace se zařízením, data se nepodařilo odeslat. \r\n";
                this.CommunicationStatus = CommunicationStatusEnum.Error;
            }
            // Both outcomes end by clearing the progress bar and connection flag.
            this.ProgressBarIsVisible = false;
            this.DeviceConnected = false;
        }

        /// <summary>
        /// Watchdog for one sent frame. It checks objS.Confirmed once a second and, while
        /// unconfirmed, resends the same data up to five times. Timeline: sends at 0 s (by the
        /// caller), 1, 2, 3, 4 and 5 s, then at 6 s marks Error and closes the port.
        /// </summary>
        private void ResendingPageMethod(byte[] data, PartSending objS, bool load)
        {
            var step = 1;
            if (data != null && objS != null)
            {
                while (true)
                {
                    System.Threading.Thread.Sleep(1000);
                    if (objS.Confirmed)
                    {
                        break;
                    }
                    // Cleared on every missed confirmation; the reply handler sets it true again
                    // when an acknowledgement arrives.
                    this.DeviceConnected = false;
                    if (step > 5)
                    {
                        this.CommunicationStatus = CommunicationStatusEnum.Error;
                        this.ProgressBarIsVisible = false;
                        this.DeviceConnected = false;
                        this.ComProgress = 0;
                        // Closing the port ends the exchange; the next send opens it again through
                        // SetCom and Open.
                        ComPort.Instance.Close();
                        break;
                    }
                    // Each resend also starts a new receive thread through SendData and uses the
                    // current globalCounter.
                    this.SendData(data, this.globalCounter, load);
                    if (objS.PageNumber < 65535)
                    {
                        this.Log = this.Log + "Odesílání paketu č.: " + objS.PageNumber.ToString() + ", opakování č: " + step.ToString() + "\r\n";
                    }
                    // Progress shows the retry count, 20 per attempt.
                    this.ComProgress = 20 * step;
                    step++;
                }
            }
        }

        #region Sending messages
        /// <summary>
        /// Adds a part with only Buffer and PageNumber set, and returns false without adding when
        /// the list or buffer is null. Upload and Flash ignore the result.
        /// </summary>
        private bool AddPartToList(byte[] buffer, int pageNumber)
        {
            if (this.PartSendingList != null && buffer != null)
            {
                this.PartSendingList.Add(new PartSending { Buffer = buffer, PageNumber = pageNumber });
                return true;
            }
            return false;
        }
        /// <summary>
        /// Starts one receive thread per frame before writing, so every send and every resend gets
        /// its own one-second listener.
        /// </summary>
        private void SendData(byte[] data, byte counter, bool load = false)
        {
            this.rxThread = new Thread(() => this.ReceiveThread())
            {
                IsBackground = true
            };
            this.rxThread.Start();
            byte[] forSend = prepareNoncryptedConfigurationDataToSend(counter, data, load);
            ComPort.Instance.SendSerial(forSend);
        }

        #region Configuration
        /// <summary>
        /// Builds the outgoing frame: 5-byte skeleton, one marker byte, the data and a check byte.
        /// The marker depends on load and on data length.
        /// </summary>
        private byte[] prepareNoncryptedConfigurationDataToSend(byte counter, byte[] data, bool loadConfiguration = false)
        {
            byte[] message = new byte[] { };
            // The checksum part of Upload is the 5-byte write payload that takes this branch.
            var newConfig = data.Length == 5 && !loadConfiguration;
            var @new = newConfig;
            byte[] skeleton = this.CreateSkeleton(counter);
            // Each fixed marker equals the data length of its case: 0x03 for 3-byte read queries,
            // 0x05 for 5 bytes, 0x17 for 23; 0x83, used for every other write length, equals 131,
            // the size of a page frame.
            byte[] prefix = new byte[] { 0x03 };
            if (!loadConfiguration)
            {
                if (!@new)
                {
                    if (data.Length == 23)
                    {
                        prefix = new byte[] { 0x17 };
                    }
                    else
                    {
                        prefix = new byte[] { 0x83 };
                    }
                }
                else
                {
                    prefix = new byte[] { 0x05 };
                }
            }
            // Example for a read query of page 2: 0x06, two skeleton bytes, counter, 0x65, 0x03,
            // then 0x02, 0x00 and the query check byte, and finally the frame check byte, 10 bytes
            // in all.
            message = Shared.CombineArray(skeleton, prefix, data);
            Array.Resize(ref message, message.Length + 1);
            // The array is grown first, so the check is computed while the last slot is still 0,
            // the same pattern as GetPageNumberAndSumAsArray.
            message[message.Length - 1] = Shared.CRCByIndex(message, 1, 0);
            return message;
        }
        /// <summary>
        /// Five fixed-position bytes: 0x06, two bytes from the constant 10776, the frame counter,
        /// and 0x65.
        /// </summary>
        private byte[] CreateSkeleton(byte counter)
        {
            byte type = 0x65;
            // 10776 is 0x2A18, so the third skeleton byte, 10776 >> 8 cut to a byte, is 0x2A.
            UInt32 serialNumber = 10776;
            return new byte[] { 0x06, Shared.LoBYTE(Shared.LoUInt16(serialNumber)), (byte)(serialNumber >> 8), counter, type };
        }
        #endregion Configuration

        #endregion Sending messages
        #endregion DOWNLOAD / UPLOAD / LOAD / SAVE

        #region CONFIG COLLECTIONS
        /// <summary>
        /// Each collection property raises a change only when a different instance is assigned;
        /// edits to items are not announced here.
        /// </summary>
        private ObservableCollectionEx<Contacts> contacts;
        public ObservableCollectionEx<Contacts> Contacts
        {
            get { return this.contacts; }
            set
            {
                if (this.contacts != value)
                {
                    this.contacts = value;
                    this.OnPropertyChanged("Contacts");
                }
            }
        }
        /// <summary>
        /// Adds nothing when the collection has not been created yet; CreateDefaultValues creates
        /// it first on initialisation.
        /// </summary>
        private void AddContact(byte number, string name, bool sendState)
        {
            if (this.Contacts != null)
            {
                this.contacts.Add(new Contacts(number, name, sendState));
            }
        }

        private ObservableCollectionEx<Inputs> inputs;
        public ObservableCollectionEx<Inputs> Inputs
        {
            get { return this.inputs; }
            set
            {
                if (this.inputs != value)
                {
                    this.inputs = value;
                    this.OnPropertyChanged("Inputs");
                }
            }
        }

        /// <summary>
        /// Plain inputs are always created enabled (last argument true), while balanced inputs take
        /// isEnabled from the caller.
        /// </summary>
        private void AddInputs(byte number, string name, int state, int programOutput, bool isContinuous)
        {
            if (this.Inputs != null)
            {
                this.inputs.Add(new Inputs(number, name, state, programOutput, isContinuous, true));
            }
        }

        private ObservableCollectionEx<Inputs> inputsBalanced;
        public ObservableCollectionEx<Inputs> InputsBalanced
        {
            get { return this.inputsBalanced; }
            set
            {
                if (this.inputsBalanced != value)
                {
                    this.inputsBalanced = value;
                    this.OnPropertyChanged("InputsBalanced");
                }
            }
        }
        private void AddInputsBalanced(byte number, string name, int state, int programOutput, bool isContinuous, bool isEnabled)
        {
            if (this.InputsBalanced != null)
            {
                this.inputsBalanced.Add(new Inputs(number, name, state, programOutput, isContinuous, isEnabled));
            }
        }

        private ObservableCollectionEx<Outputs> outputs;
        public ObservableCollectionEx<Outputs> Outputs
        {
            get { return this.outputs; }
            set
            {
                if (this.outputs != value)
                {
                    this.outputs = value;
                    this.OnPropertyChanged("Outputs");
                }
            }
        }
        private void AddOutputs(byte number, string name, int state)
        {
            if (this.Outputs != null)
            {
                this.outputs.Add(new Outputs(number, name, state));
            }
        }

        private ObservableCollectionEx<Objects> objects;
        public ObservableCollectionEx<Objects> Objects
        {
            get { return this.objects; }
            set
            {
                if (this.objects != value)
                {
                    this.objects = value;
                    this.OnPropertyChanged("Objects");
                }
            }
        }
        private void AddObjects(string name, string cid)
        {
            if (this.Objects != null)
            {
                this.objects.Add(new Objects(name, cid));
            }
        }
        private ObservableCollectionEx<Codes> codes;
        public ObservableCollectionEx<Codes> Codes
        {
            get { return this.codes; }
            set
            {
                if (this.codes != value)
                {
                    this.codes = value;
                    this.OnPropertyChanged("Codes");
                }
            }
        }
        private void AddCodes(string cid, string description)
        {
            if (this.Codes != null)
            {
                this.codes.Add(new Codes(cid, description));
            }
        }
        /// <summary>
        /// Replaced by a new collection on every Clear, together with Codes, so bindings receive a
        /// new instance.
        /// </summary>
        private ObservableCollectionEx<Zones> zones;
        public ObservableCollectionEx<Zones> Zones
        {
            get
            {
                return this.zones;
            }
            set
            {
                if (this.zones != value)
                {
                    this.zones = value;
                    this.OnPropertyChanged("Zones");
                }
            }
        }
        private void AddZones(string name, string description)
        {
            if (this.Zones != null)
            {
                this.zones.Add(new Zones(name, description));
            }
        }
        #endregion CONFIG COLLECTIONS

        #region PROPERTIES
        public string VERZE
        {
            get { return DeviceTypeInfo.GetInfo(DeviceTypeEnum.SXS26new_2x); }
        }

        /// <summary>
        /// Nullable int; CreateDefaultValues sets 0, and assigning null raises a change like any
        /// other value.
        /// </summary>
        private int? pin;
        public int? PIN
        {
            get { return this.pin; }
            set
            {
                if (this.pin != value)
                {
                    this.pin = value;
                    this.OnPropertyChanged("PIN");
                }
            }
        }

        private string heslo;
        public string HESLO
        {
            get { return this.heslo; }
            set
            {
                if (this.heslo != value)
                {
                    this.heslo = value;
                    this.OnPropertyChanged("HESLO");
                }
            }
        }

        private string idcislo;
        public string IDCISLO
        {
            get { return this.idcislo; }
            set
            {
                if (this.idcislo != value)
                {
                    this.idcislo = value;
                    this.OnPropertyChanged("IDCISLO");
                }
            }
        }

        private int objekt1;
        /// <summary>
        /// OBJEKT1
        /// </summary>
        public int OBJEKT1
        {
            get { return this.objekt1; }
            set
            {
                if (this.objekt1 != value)
                {
                    this.objekt1 = value;
                    this.OnPropertyChanged("OBJEKT1");
                }
            }
        }

        private bool ezs;
        /// <summary>
        /// Výstup do EZS.
        /// </summary>
        public bool EZS
        {
            get { return this.ezs; }
            set
            {
                if (this.ezs != value)
                {
                    this.ezs = value;
                    this.OnPropertyChanged("EZS");
                }
            }
        }

        private bool central;
        public bool CENTRAL
        {
            get { return this.central; }
            set
            {
                if (this.central != value)
                {
                    this.central = value;
                    this.OnPropertyChanged("CENTRAL");
                }
            }
        }

        private bool crypted;
        public bool CRYPTED
        {
            get { return this.crypted; }
            set
            {
                if (this.crypted != value)
                {
                    this.crypted = value;
                    this.OnPropertyChanged("CRYPTED");
                }
            }
        }

        private bool outputsManaged;
        public bool OutputsManaged
        {
            get { return this.outputsManaged; }
            set
            {
                if (this.outputsManaged != value)
                {
                    this.outputsManaged = value;
                    this.OnPropertyChanged("OutputsManaged");
                }
            }
        }

        private int connection;
        public int SelectedConnection
        {
            get { return this.connection; }
            set
            {
                if (this.connection != value)
                {
                    this.connection = value;
                    this.OnPropertyChanged("SelectedConnection");
                }
            }
        }

        private int selectedPathMain;
        public int SelectedPathMain
        {
            get { return this.selectedPathMain; }
            set
            {
                if (this.selectedPathMain != value)
                {
                    this.selectedPathMain = value;
                    this.OnPropertyChanged("SelectedPathMain");
                }
            }
        }

        private int selectedPathBackup1;
        public int SelectedPathBackup1
        {
            get { return this.selectedPathBackup1; }
            set
            {
                if (this.selectedPathBackup1 != value)
                {
                    this.selectedPathBackup1 = value;
                    this.OnPropertyChanged("SelectedPathBackup1");
                }
            }
        }

        private int selectedPathBackup2;
        public int SelectedPathBackup2
        {
            get { return this.selectedPathBackup2; }
            set
            {
                if (this.selectedPathBackup2 != value)
                {
                    this.selectedPathBackup2 = value;
                    this.OnPropertyChanged("SelectedPathBackup2");
                }
            }
        }

        private string lanipnet;
        /// <summary>
        /// LANIPNET
        /// </summary>
        public string LANIPNET
        {
            get { return this.lanipnet; }
            set
            {
                if (this.lanipnet != value)
                {
                    this.lanipnet = value;
                    this.OnPropertyChanged("LANIPNET");
                }
            }
        }

        private int lanportnet;
        public int LANPORTNET
        {
            get { return this.lanportnet; }
            set
            {
                if (this.lanportnet != value)
                {
                    this.lanportnet = value;
                    this.OnPropertyChanged("LANPORTNET");
                }
            }
        }

        private string landhcp;
        /// <summary>
        /// LANDHCP
        /// </summary>
        public string LANDHCP
        {
            get { return this.landhcp; }
            set
            {
                if (this.landhcp != value)
                {
                    this.landhcp = value;
                    this.OnPropertyChanged("LANDHCP");
                }
            }
        }

        private string langate;
        /// <summary>
        /// LANGATE
        /// </summary>
        public string LANGATE
        {
            get { return this.langate; }
            set
            {
                if (this.langate != value)
                {
                    this.langate = value;
                    this.OnPropertyChanged("LANGATE");
                }
            }
        }

        private string lanippco;
        /// <summary>
        /// LANIPPCO
        /// </summary>
        public string LANIPPCO
        {
            get { return this.lanippco; }
            set
            {
                if (this.lanippco != value)
                {
                    this.lanippco = value;
                    this.OnPropertyChanged("LANIPPCO");
                }
            }
        }

        private int lanportpco;
        /// <summary>
        /// LANPORTPCO
        /// </summary>
        public int LANPORTPCO
        {
            get { return this.lanportpco; }
            set
            {
                if (this.lanportpco != value)
                {
                    this.lanportpco = value;
                    this.OnPropertyChanged("LANPORTPCO");
                }
            }
        }

        private bool useinternalmac;
        /// <summary>
        /// USEINTERNALMAC
        /// </summary>
        public bool USEINTERNALMAC
        {
            get { return this.useinternalmac; }
            set
            {
                if (this.useinternalmac != value)
                {
                    this.useinternalmac = value;
                    this.OnPropertyChanged("USEINTERNALMAC");
                }
            }
        }

        private string macaddress;
        /// <summary>
        /// MACADDRESS
        /// </summary>
        public string MACADDRESS
        {
            // Rebuilt from the six parts on every read and cached in macaddress, so edits through
            // MAC1..MAC6 show up here without a separate notification.
            get
            {
                this.macaddress = this.mac1 + this.mac2 + this.mac3 + this.mac4 + this.mac5 + this.mac6;
                return this.macaddress;
            }
            set
            {
                // Compares against the rebuilt value, so assigning the address already shown does
                // nothing.
                if (this.MACADDRESS != value)
                {
                    this.macaddress = value;
                    // Any value not exactly 12 characters becomes twelve zeros, and a null value
                    // fails at the Length read; characters are not checked for hex here.
                    if (this.macaddress.Length != 12)
                    {
                        this.macaddress = "000000000000";
                    }
                    // Example: A1B2C3D4E5F6 gives A1, B2, C3, D4, E5 and F6.
                    this.mac1 = this.macaddress.Substring(0, 2);
                    this.mac2 = this.macaddress.Substring(2, 2);
                    this.mac3 = this.macaddress.Substring(4, 2);
                    this.mac4 = this.macaddress.Substring(6, 2);
                    this.mac5 = this.macaddress.Substring(8, 2);
                    this.mac6 = this.macaddress.Substring(10, 2);
                    // Notifies the six part properties but not MACADDRESS itself.
                    this.OnPropertyChanged("MAC1");
                    this.OnPropertyChanged("MAC2");
                    this.OnPropertyChanged("MAC3");
                    this.OnPropertyChanged("MAC4");
                    this.OnPropertyChanged("MAC5");
                    this.OnPropertyChanged("MAC6");
                }
            }
        }

        /// <summary>
        /// MAC1
        /// </summary>
        public string MAC1
        {
            // Changing one part does not raise MACADDRESS; its getter picks up the new part on the
            // next read.
            get { return this.mac1; }
            set
            {
                if (this.mac1 != value)
                {
                    this.mac1 = value;
                    this.OnPropertyChanged("MAC1");
                }
            }
        }

        /// <summary>
        /// MAC2
        /// </summary>
        public string MAC2
        {
            get { return this.mac2; }
            set
            {
                if (this.mac2 != value)
                {
                    this.mac2 = value;
                    this.OnPropertyChanged("MAC2");
                }
            }
        }

        /// <summary>
        /// MAC3
        /// </summary>
        public string MAC3
        {
            get { return this.mac3; }
            set
            {
                if (this.mac3 != value)
                {
                    this.mac3 = value;
                    this.OnPropertyChanged("MAC3");
                }
            }
        }

        /// <summary>
        /// MAC4
        /// </summary>
        public string MAC4
        {
            get { return this.mac4; }
            set
            {
                if (this.mac4 != value)
                {
                    this.mac4 = value;
                    this.OnPropertyChanged("MAC4");
                }
            }
        }

        /// <summary>
        /// MAC5
        /// </summary>
        public string MAC5
        {
            get { return this.mac5; }
            set
            {
                if (this.mac5 != value)
                {
                    this.mac5 = value;
                    this.OnPropertyChanged("MAC5");
                }
            }
        }

        /// <summary>
        /// MAC6
        /// </summary>
        public string MAC6
        {
            get { return this.mac6; }
            set
            {
                if (this.mac6 != value)
                {
                    this.mac6 = value;
                    this.OnPropertyChanged("MAC6");
                }
            }
        }

        private int lanudr;
        /// <summary>
        /// LANUDR
        /// </summary>
        public int LANUDR
        {
            get { return this.lanudr; }
            set
            {
                if (this.lanudr != value)
                {
                    this.lanudr = value;
                    this.OnPropertyChanged("LANUDR");
                }
            }
        }

        private int lanwait;
        /// <summary>
        /// LANWAIT
        /// </summary>
        public int LANWAIT
        {
            get { return this.lanwait; }
            set
            {
                if (this.lanwait != value)
                {
                    this.lanwait = value;
                    this.OnPropertyChanged("LANWAIT");
                }
            }
        }

        private int lanzaludrz;
        /// <summary>
        /// LANZALUDRZ
        /// </summary>
        public int LANZALUDRZ
        {
            get { return this.lanzaludrz; }
            set
            {
                if (this.lanzaludrz != value)
                {
                    this.lanzaludrz = value;
                    this.OnPropertyChanged("LANZALUDRZ");
                }
            }
        }

        private int lanztrata;
        public int LANZTRATA
        {
            get { return this.lanztrata; }
            set
            {
                if (this.lanztrata != value)
                {
                    this.lanztrata = value;
                    this.OnPropertyChanged("LANZTRATA");
                }
            }
        }

        private SubnetMaskEnum lannetmask;
        /// <summary>
        /// Maska podsítě.
        /// </summary>
        public SubnetMaskEnum LANNETMASK
        {
            get { return this.lannetmask; }
            set
            {
                if (this.lannetmask != value)
                {
                    this.lannetmask = value;
                    this.OnPropertyChanged("LANNETMASK");
                }
            }
        }

        private string apn;
        /// <summary>
        /// APN
        /// </summary>
        public string APN
        {
            get { return this.apn; }
            set
            {
                if (this.apn != value)
                {
                    this.apn = value;
                    this.OnPropertyChanged("APN");
                }
            }
        }

        private string ipadr1;
        /// <summary>
        /// IPADR1
        /// </summary>
        public string IPADR1
        {
            get { return this.ipadr1; }
            set
            {
                if (this.ipadr1 != value)
                {
                    this.ipadr1 = value;
                    this.OnPropertyChanged("IPADR1");
                }
            }
        }

        private int udrz;
        /// <summary>
        /// UDRZ
        /// </summary>
        public int UDRZ
        {
            get { return this.udrz; }
            set
            {
                if (this.udrz != value)
                {
                    this.udrz = value;
                    this.OnPropertyChanged("UDRZ");
                }
            }
        }

        private int gprszaludrz;
        /// <summary>
        /// GPRSZALUDRZ
        /// </summary>
        public int GPRSZALUDRZ
        {
            get { return this.gprszaludrz; }
            set
            {
                if (this.gprszaludrz != value)
                {
                    this.gprszaludrz = value;
                    this.OnPropertyChanged("GPRSZALUDRZ");
                }
            }
        }

        private string papjm;
        /// <summary>
        /// PAPPRJM
        /// </summary>
        public string PAPPRJM
        {
            get { return this.papjm; }
            set
            {
                if (this.papjm != value)
                {
                    this.papjm = value;
                    this.OnPropertyChanged("PAPPRJM");
                }
            }
        }

        private string paphesl;
        /// <summary>
        /// PAPHESL
        /// </summary>
        public string PAPHESL
        {
            get { return this.paphesl; }
            set
            {
                if (this.paphesl != value)
                {
                    this.paphesl = value;
                    this.OnPropertyChanged("PAPHESL");
                }
            }
        }

        private string cislo1;
        /// <summary>
        /// CISLO1
        /// </summary>
        public string CISLO1
        {
            get { return this.cislo1; }
            set
            {
                if (this.cislo1 != value)
                {
                    this.cislo1 = value;
                    this.OnPropertyChanged("CISLO1");
                }
            }
        }

        private int sit1;
        /// <summary>
        /// SIT1
        /// </summary>
        public int SIT1
        {
            get { return this.sit1; }
            set
            {
                if (this.sit1 != value)
                {
                    this.sit1 = value;
                    this.OnPropertyChanged("SIT1");
                }
            }
        }

        private int adresa1;
        /// <summary>
        /// ADRESA1
        /// </summary>
        public int ADRESA1
        {
            get { return this.adresa1; }
            set
            {
                if (this.adresa1 != value)
                {
                    this.adresa1 = value;
                    this.OnPropertyChanged("ADRESA1");
                }
            }
        }


        private int test;
        /// <summary>
        /// TEST
        /// </summary>
        public int TEST
        {
            get { return this.test; }
            set
            {
                if (this.test != value)
                {
                    this.test = value;
                    this.OnPropertyChanged("TEST");
                }
            }
        }

        private int smszaludrz;
        /// <summary>
        /// SMSZALUDRZ
        /// </summary>
        public int SMSZALUDRZ
        {
            get { return this.smszaludrz; }
            set
            {
                if (this.smszaludrz != value)
                {
                    this.smszaludrz = value;
                    this.OnPropertyChanged("SMSZALUDRZ");
                }
            }
        }

        private bool nosendinfo;
        /// <summary>
        /// NOSENDINFO
        /// </summary>
        public bool NOSENDINFO
        {
            get { return this.nosendinfo; }
            set
            {
                if (this.nosendinfo != value)
                {
                    this.nosendinfo = value;
                    this.OnPropertyChanged("NOSENDINFO");
                }
            }
        }

        private bool testtlfline;
        /// <summary>
        /// TESTTLFLINE
        /// </summary>
        public bool TESTTLFLINE
        {
            get { return this.testtlfline; }
            set
            {
                if (this.testtlfline != value)
                {
                    this.testtlfline = value;
                    this.OnPropertyChanged("TESTTLFLINE");
                }
            }
        }
        #endregion PROPERTIES

        #region OPERATIONS
        /// <summary>
        /// Vyresetuje hodnoty přípravku na implicitní.
        /// </summary>
        public void CreateDefaultValues(bool isInitialisation)
        {
            // Resets every scalar setting. Several are set again by the assignments at the end of
            // the method, such as LANPORTNET, LANDHCP and UDRZ, so those later values are the ones
            // that remain; each setter raises a change only when the value differs.
            this.PIN = 0;
            this.HESLO = string.Empty;
            this.IDCISLO = string.Empty;
            this.OBJEKT1 = 0;
            this.EZS = false;
            this.CENTRAL = false;
            this.CRYPTED = false;
            this.SelectedConnection = 0;
            this.SelectedPathMain = 0;
            this.SelectedPathBackup1 = 0;
            this.SelectedPathBackup2 = 0;
            this.LANIPNET = string.Empty;
            this.LANPORTNET = 0;
            this.USEINTERNALMAC = true;
            // Goes through the MACADDRESS setter, which splits the zeros into the six parts.
            this.MACADDRESS = "000000000000";
            this.LANDHCP = string.Empty;
            this.LANGATE = string.Empty;
            this.LANIPPCO = string.Empty;
            this.LANPORTPCO = 0;
            this.LANUDR = 0;
            this.LANWAIT = 0;
            this.LANZALUDRZ = 0;
            this.LANZTRATA = 0;
            this.LANNETMASK = SubnetMaskEnum.DefaultByClassIP;
            this.APN = string.Empty;
            this.IPADR1 = string.Empty;
            this.UDRZ = 0;
            this.GPRSZALUDRZ = 0;
            this.PAPPRJM = string.Empty;
            this.PAPHESL = string.Empty;
            this.CISLO1 = string.Empty;
            this.SIT1 = 0;
            this.ADRESA1 = 0;
            this.TEST = 0;
            this.SMSZALUDRZ = 0;
            this.NOSENDINFO = false;
            this.OutputsManaged = false;
            this.TESTTLFLINE = false;
            // True builds empty collections and adds their fixed items; false requires that
            // earlier build, because it resets 8 objects, 8 contacts, 6 inputs, 2 outputs and 4
            // balanced inputs by index. Codes and Zones are new empty collections in both cases
            // and are refilled below.
            if (isInitialisation)
            {
                // Kontakty
                this.Contacts = new ObservableCollectionEx<Contacts>();
                // Vstupy
                this.Inputs = new ObservableCollectionEx<Inputs>();
                // Vybalancované vstupy
                this.InputsBalanced = new ObservableCollectionEx<Inputs>();
                // Výstupy
                this.Outputs = new ObservableCollectionEx<Outputs>();
                // Objekty
                this.Objects = new ObservableCollectionEx<Objects>();
                // Kódy
                this.Codes = new ObservableCollectionEx<Codes>();
                // Zóny
                this.Zones = new ObservableCollectionEx<Zones>();

                // Eight objects, each with a four-digit code string; the false branch restores the
                // same pairs.
                this.AddObjects("OBJEKT1", "1111");
                this.AddObjects("OBJEKT2", "2222");
                this.AddObjects("OBJEKT3", "3333");
                this.AddObjects("OBJEKT4", "4444");
                this.AddObjects("OBJEKT5", "5555");
                this.AddObjects("OBJEKT6", "6666");
                this.AddObjects("OBJEKT7", "7777");
                this.AddObjects("OBJEKT8", "8888");

                // Kontakty
                for (int i = 1; i <= 8; i++)
                {
                    this.AddContact((byte)i, string.Empty, false);
                }
                // Vstupy
                for (int i = 1; i <= 5; i++)
                {
                    this.AddInputs((byte)i, string.Empty, 0, 0, false);
                }
                // Input 6 is named SAB, and a reset restores that name after clearing all six.
                this.AddInputs((byte)6, "SAB", 0, 0, false);
                // Vybalancované vstupy
                for (int i = 1; i <= 4; i++)
                {
                    this.AddInputsBalanced((byte)i, string.Empty, 0, 0, false, false);
                }
                //Výstupy
                for (int i = 1; i <= 2; i++)
                {
                    this.AddOutputs((byte)i, string.Empty, 0);
                }
            }
            else
            {
                // Objekty
                this.Objects[0].Name = "OBJEKT1";
                this.Objects[1].Name = "OBJEKT2";
                this.Objects[2].Name = "OBJEKT3";
                this.Objects[3].Name = "OBJEKT4";
                this.Objects[4].Name = "OBJEKT5";
                this.Objects[5].Name = "OBJEKT6";
                this.Objects[6].Name = "OBJEKT7";
                this.Objects[7].Name = "OBJEKT8";
                this.Objects[0].IsChecked = false;
                this.Objects[1].IsChecked = false;
                this.Objects[2].IsChecked = false;
                this.Objects[3].IsChecked = false;
                this.Objects[4].IsChecked = false;
                this.Objects[5].IsChecked = false;
                this.Objects[6].IsChecked = false;
                this.Objects[7].IsChecked = false;
                this.Objects[0].CID = "1111";
                this.Objects[1].CID = "2222";
                this.Objects[2].CID = "3333";
                this.Objects[3].CID = "4444";
                this.Objects[4].CID = "5555";
                this.Objects[5].CID = "6666";
                this.Objects[6].CID = "7777";
                this.Objects[7].CID = "8888";

                // Contacts keep their numbers; names, send state and the four selection strings
                // are cleared.
                for (int i = 0; i < 8; i++)
                {
                    this.Contacts[i].Name = string.Empty;
                    this.Contacts[i].SendState = false;
                    this.Contacts[i].SelectedObjects = this.Contacts[i].SelectedSMS = this.Contacts[i].SelectedInputs = this.Contacts[i].SelectedInputsBalanced = string.Empty;
                }
                for (int i = 0; i < 6; i++)
                {
                    this.Inputs[i].Name = string.Empty;
                    this.Inputs[i].State = 0;
                    this.Inputs[i].ProgramOutput = 0;
                    this.Inputs[i].IsChecked = false;
                    this.Inputs[i].IsContinual = false;
                }
                // Restored after the loop blanked all six names.
                this.Inputs[5].Name = "SAB";

                for (int i = 0; i < 2; i++)
                {
                    this.Outputs[i].Name = string.Empty;
                    this.Outputs[i].State = 0;
                }

                // Balanced inputs keep their names; only state, output, flags and enablement are
                // reset.
                for (int i = 0; i < 4; i++)
                {
                    this.InputsBalanced[i].State = 0;
                    this.InputsBalanced[i].ProgramOutput = 0;
                    this.InputsBalanced[i].IsChecked = false;
                    this.InputsBalanced[i].IsEnabled = false;
                    this.InputsBalanced[i].IsContinual = false;
                }
                // Kódy
                this.Codes = new ObservableCollectionEx<Codes>();
                // Zóny
                this.Zones = new ObservableCollectionEx<Zones>();
            }
            // Kódy
            this.AddCodes("11AA", "NATLAK");
            this.AddCodes("111A", "POZAR");
            this.AddCodes("112A", "TISEN");
            this.AddCodes("113A", "POPLACH");
            this.AddCodes("313A", "OBNOVA");
            this.AddCodes("1133", "POPLACH 24");
            this.AddCodes("1134", "POPLACH");
            this.AddCodes("1135", "POPLACH");
            this.AddCodes("1136", "POPLACH");
            this.AddCodes("1137", "TAMPER");
            this.AddCodes("1138", "PRDPOPLACH");
            this.AddCodes("1144", "SAB ZONY");
            this.AddCodes("3144", "OBNOV ZONY");
            this.AddCodes("16A2", "TEST");
            this.AddCodes("1145", "TAMPER MOD");
            this.AddCodes("1146", "TICHY POPL");
            this.AddCodes("138A", "POR DETEKT");
            this.AddCodes("1383", "TAM DETEKT");
            this.AddCodes("13AA", "PORUCHA");
            this.AddCodes("33AA", "OBNOVA");
            this.AddCodes("13A1", "POR 230V");
            this.AddCodes("33A1", "OBNOV 230V");
            this.AddCodes("13A2", "SLABA BAT");
            this.AddCodes("33A2", "BATERIE OK");
            this.AddCodes("1312", "ZDROJ POR");
            this.AddCodes("3312", "ZDROJ OK");
            this.AddCodes("1321", "SIRENA POR");
            this.AddCodes("3321", "SIRENA OK");
            this.AddCodes("133A", "MODUL POR");
            this.AddCodes("333A", "MODUL OK");
            this.AddCodes("1333", "SBERNICE P");
            this.AddCodes("3333", "SBERNICE O");
            this.AddCodes("138A", "PORUCHA");
            this.AddCodes("1384", "BAT DETEKT");
            this.AddCodes("3384", "DET BAT OK");
            this.AddCodes("14A1", "ODEMKNUTO");
            this.AddCodes("34A1", "ZAMKNUTO");
            this.AddCodes("14A2", "ODEM PODS");
            this.AddCodes("34A2", "ZAMK PODS");
            // A final empty pair follows the 39 named codes, giving 40 entries.
            this.AddCodes(string.Empty, string.Empty);
            // Zóny
            this.AddZones("Zóna 1", "ZONA 1");
            this.AddZones("Zóna 2", "ZONA 2");
            this.AddZones("Zóna 3", "ZONA 3");
            this.AddZones("Zóna 4", "ZONA 4");
            this.AddZones("Zóna 5", "ZONA 5");
            this.AddZones("Zóna 6", "ZONA 6");
            this.AddZones("Zóna 7", "ZONA 7");
            this.AddZones("Zóna 8", "ZONA 8");
            this.AddZones("Zóna 9", "ZONA 9");
            this.AddZones("Zóna 10", "ZONA 10");
            this.AddZones("Zóna 11", "ZONA 11");
            this.AddZones("Zóna 12", "ZONA 12");
            this.AddZones("Zóna 13", "ZONA 13");
            this.AddZones("Zóna 14", "ZONA 14");
            this.AddZones("Zóna 15", "ZONA 15");
            this.AddZones("Zóna 16", "ZONA 16");
            this.AddZones("Zóna 17", "ZONA 17");
            this.AddZones("Zóna 18", "ZONA 18");
            this.AddZones("Zóna 19", "ZONA 19");
            this.AddZones("Zóna 20", "ZONA 20");
            this.AddZones("Zóna 21", "ZONA 21");
            this.AddZones("Zóna 22", "ZONA 22");
            this.AddZones("Zóna 23", "ZONA 23");
            this.AddZones("Zóna 24", "ZONA 24");
            this.AddZones("Zóna 25", "ZONA 25");
            this.AddZones("Zóna 26", "ZONA 26");
            this.AddZones("Zóna 27", "ZONA 27");
            this.AddZones("Zóna 28", "ZONA 28");
            this.AddZones("Zóna 29", "ZONA 29");
            this.AddZones("Zóna 30", "ZONA 30");
            this.AddZones("Zóna 31", "ZONA 31");
            this.AddZones("Zóna 32", "ZONA 32");
            this.AddZones("Zóna 33", "ZONA 33");
            this.AddZones("Zóna 34", "ZONA 34");
            this.AddZones("Zóna 35", "ZONA 35");
            this.AddZones("Zóna 36", "ZONA 36");
            this.AddZones("Zóna 37", "ZONA 37");
            this.AddZones("Zóna 38", "ZONA 38");
            this.AddZones("Zóna 39", "ZONA 39");
            this.AddZones("Zóna 40", "ZONA 40");
            // Eight user entries follow the 40 zones, giving 48 in all.
            this.AddZones("Uživatel 1", "UZIVATEL 1");
            this.AddZones("Uživatel 2", "UZIVATEL 2");
            this.AddZones("Uživatel 3", "UZIVATEL 3");
            this.AddZones("Uživatel 4", "UZIVATEL 4");
            this.AddZones("Uživatel 5", "UZIVATEL 5");
            this.AddZones("Uživatel 6", "UZIVATEL 6");
            this.AddZones("Uživatel 7", "UZIVATEL 7");
            this.AddZones("Uživatel 8", "UZIVATEL 8");
            // Hardcoded values
            this.LANPORTNET = this.LANPORTPCO = 1501;
            // The chained assignment gives all three address fields the same text.
            this.LANIPNET = this.LANIPPCO = this.LANGATE = "0.0.0.0";
            this.LANDHCP = "SXS26i";
            this.MACADDRESS = "000000000000";
            this.USEINTERNALMAC = true;
            // Both LANUDR and LANZTRATA become 4.
            this.LANUDR = this.LANZTRATA = 4;
            this.LANZALUDRZ = 120;
            this.IPADR1 = "0.0.0.0";
            this.UDRZ = 12;
            this.GPRSZALUDRZ = 240;
        }
        /// <summary>
        /// Obsluha kláves.
        /// </summary>
        /// <param name="obj">TextBox</param>
        public void PreviewTextInputNumberLenght(TextBox obj, int length, TextCompositionEventArgs e)
        {
            // caret is following last char
            if (((TextBox)e.Source).SelectionStart >= length)
            {
                // Setting Handled in a PreviewTextInput handler discards the typed text, so
                // nothing more is accepted once the caret reaches length.
                e.Handled = true;
                return;
            }
            // Blocks the text if any character in it is not a digit.
            Regex regex = new Regex("[^0-9]+");
            e.Handled = regex.IsMatch(e.Text);
        }

        public void PreviewTextInputIP(TextCompositionEventArgs e)
        {
            // Handled becomes true, blocking the input, when the text contains a character outside
            // the bracketed set.
            Regex regex = new Regex("[^0-9|^.]+");
            e.Handled = regex.IsMatch(e.Text);
        }

        public void PreviewTextInputMAC(TextCompositionEventArgs e)
        {
            // Same pattern with upper-case hex letters; lower-case a to f are blocked.
            Regex regex = new Regex("[^0-9|^A-F]+");
            e.Handled = regex.IsMatch(e.Text);
        }
        public void PreviewTextInputNonDiacritics(TextBox obj, TextCompositionEventArgs e)
        {
            // Blocks text that Shared.IsNonPrintableCharOrCharWithDiacrt reports.
            e.Handled = Shared.IsNonPrintableCharOrCharWithDiacrt(e.Text);
        }
        /// <summary>
        /// Obsluha kláves.
        /// </summary>
        /// <param name="obj">TextBox</param>
        public void PreviewTextInputLenght(TextBox obj, int length, TextCompositionEventArgs e)
        {
            // caret is following last char
            if (((TextBox)e.Source).SelectionStart >= length)
            {
                // Only limits length; any character is accepted below the limit.
                e.Handled = true;
            }
        }

        /// <summary>
        /// Obsluha kláves.
        /// </summary>
        /// <param name="obj">TextBox</param>
        public void PreviewTextHex(TextBox obj, int length, TextCompositionEventArgs e)
        {
            // caret is following last char
            if (((TextBox)e.Source).SelectionStart >= length)
            {
                e.Handled = true;
                return;
            }

            Regex regex = new Regex("[^0-9|^A-F]+");
            e.Handled = regex.IsMatch(e.Text);
        }

        public void PreviewTextHex_19AF(TextBox obj, int length, TextCompositionEventArgs e)
        {
            // caret is following last char
            if (((TextBox)e.Source).SelectionStart >= length)
            {
                e.Handled = true;
                return;
            }

            // Same as PreviewTextHex except that 0 is not in the set, so it is blocked.
            Regex regex = new Regex("[^1-9|^A-F]+");
            e.Handled = regex.IsMatch(e.Text);
        }
        public void PreviewTextWithA(TextBox obj, int length, TextCompositionEventArgs e)
        {
            // caret is following last char
            if (((TextBox)e.Source).SelectionStart >= length)
            {
                e.Handled = true;
                return;
            }
            // Digits and upper-case A only; B to F are blocked.
            Regex regex = new Regex("[^0-9|^A]+");
            e.Handled = regex.IsMatch(e.Text);
        }
        public void StartTerminalThread()
        {
            // Uses the shared ComPort with the same settings as transfers.
            ComPort.Instance.SetCom(this.Comm, int.Parse(this.BaudRate), Parity.None, 8, StopBits.One, LogDlg);
            ComPort.Instance.Open();
            if (ComPort.Instance.IsOpen())
            {
                // Cleared before the thread starts, otherwise the loop would exit at once.
                receivingFinished = false;
                this.terminalThread = new Thread(() => this.TerminalThread())
                {
                    IsBackground = true
                };
                this.terminalThread.Start();
            }
            else
            {
                this.Log = this.Log + "Nepodařilo se otevřít port " + this.Comm + "\r\n";
            }
        }

        private Thread terminalThread;
        /// <summary>
        /// Starts true so the reader loop is off until StartTerminalThread clears it;
        /// StopTerminalThread and a closed port set it again.
        /// </summary>
        private bool receivingFinished = true;

        public void StopTerminalThread()
        {
            receivingFinished = true;
        }
        private void TerminalThread()
        {
            // Polls every 50 ms and appends received bytes as text to Log.
            while (!receivingFinished)
            {
                Thread.Sleep(50);
                byte[] data;
                data = ComPort.Instance.ReceivedSerial(out bool portIsOpen);
                // A closed port ends the loop after this pass.
                if (!portIsOpen)
                {
                    receivingFinished = true;
                }
                if (data != null && data.Length != 0)
                {
                    this.Log += Shared.ToStringFromArray(data);
                }
            }
            // Always true once the loop has ended, so the port is closed on every exit.
            if (receivingFinished)
            {
                if (ComPort.Instance != null)
                {
                    try
                    {
                        // Errors from closing are ignored.
                        ComPort.Instance.Close();
                    }
                    catch { }
                }
            }
        }

        /// <summary>
        /// Raises PropertyChanged one handler at a time so each can run on its own thread. A
        /// handler whose target is a WPF DispatcherObject owned by another thread is invoked
        /// through that dispatcher at DataBind priority; others run on the calling thread, which
        /// here is often a transfer thread.
        /// </summary>
        private void OnPropertyChanged(string propName)
        {
            if (this.PropertyChanged != null)
            {
                foreach (PropertyChangedEventHandler invoke in this.PropertyChanged.GetInvocationList())
                {
                    var dispatcher = invoke.Target as System.Windows.Threading.DispatcherObject;
                    if (dispatcher != null && !dispatcher.CheckAccess())
                    {
                        // Invoke blocks the background thread until the handler has run on the
                        // owning thread.
                        dispatcher.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.DataBind, invoke, this, new object[] { new PropertyChangedEventArgs(propName) });
                    }
                    else
                    {
                        invoke(this, new PropertyChangedEventArgs(propName));
                    }
                }
            }
        }
        #endregion OPERATIONS
    }
}
