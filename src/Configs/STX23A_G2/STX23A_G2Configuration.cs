/*
 * Keeps the settings of an STX23A_G2 device as a WPF-bindable singleton. It converts them to and
 * from a 256-byte image, which is stored in files through Shared.AesEncryptionProvider. It moves
 * that image, a 20-byte serial/version block and firmware over a serial port through
 * ComPort.Instance. Each device exchange is a chain of callbacks: a public entry point sets
 * requirementType, PartSendingList and SendNumberPage and sends one page, and every send starts a
 * receiver thread plus a resend watchdog. The receiver passes a framed reply to
 * Instance_MessageFromObjectResponse, which confirms the page and starts the next send. A
 * configuration read ends by reading the device data, while Flash streams firmware pages after a
 * sync pattern without waiting for replies, and OnPropertyChanged carries change notices from
 * these background threads to each subscriber's dispatcher.
 */
using static Miviro.UniConfig.Enums;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace Miviro.UniConfig.Configs.STX23A_G2
{
    /// <summary>
    /// One shared object holds both the values bound to the UI and the state of the running device
    /// exchange (PartSendingList, SendNumberPage, requirementType, StateConfigurationEnum,
    /// globalCounter). Two overlapping exchanges would therefore read and write the same fields
    /// from their background threads.
    /// </summary>
    public class STX23A_G2Configuration : INotifyPropertyChanged, IConfig
    {
        /// <summary>
        /// Creates the instance lazily with double-checked locking. The outer null test skips the
        /// lock once the object exists. The inner test stops two threads that both passed the outer
        /// test from each building an instance. The constructor is protected, so outside subclasses
        /// this getter is the way to obtain the object.
        /// </summary>
        public static STX23A_G2Configuration Instance
        {
            get
            {
                if (instance == null)
                {
                    lock (instanceLock)
                    {
                        if (instance == null)
                        {
                            instance = new STX23A_G2Configuration();
                        }
                    }
                }
                return instance;
            }
        }

        /// <summary>
        /// Raised only through OnPropertyChanged, which calls each subscriber on its own dispatcher
        /// thread when needed; exchange threads set bound properties, so raising it any other way
        /// would skip that step.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Created on first use of Instance and never replaced afterwards.
        /// </summary>
        private static STX23A_G2Configuration instance = null;
        /// <summary>
        /// Lock object for the creation step in Instance only; no other member of the class takes
        /// it.
        /// </summary>
        private static readonly object instanceLock = new object();

        private bool newSMRVersionManual;
        private string comm;
        private int defaultFlashFwCommunicationDelayMS;
        private string log;
        private bool deviceConnected;
        private double comProgress;
        private bool progressBarIsVisible;
        private string serialNum;
        /// <summary>
        /// Holds only the newest reset thread; threads started by earlier status changes keep
        /// running until they finish on their own.
        /// </summary>
        private Thread resetStatusThread;
        /// <summary>
        /// Start of the ten-second wait in ResetStatus; every reset thread reads this one field on
        /// each pass, so a newer status change moves the deadline for all of them.
        /// </summary>
        private DateTime now;
        private CommunicationStatusEnum communicationStatus;
        private bool isTerminalActive;
        private bool isReadOnly;
        /// <summary>
        /// Selects which reply length ReceiveThread accepts and which branch of
        /// Instance_MessageFromObjectResponse handles it. Download, Upload, DownloadDeviceData and
        /// SaveDeviceData set it at their start, and it keeps that value after the exchange ends.
        /// </summary>
        private RequirementTypesEnum requirementType = RequirementTypesEnum.LoadConfiguration;
        /// <summary>
        /// Each SendData call overwrites this with a new receiver, so it refers only to the latest
        /// one; older receivers keep running until their one-second window ends.
        /// </summary>
        private Thread rxThread;
        /// <summary>
        /// Resend watchdog or firmware sender of the current exchange; overwritten on each new page
        /// without stopping the previous thread.
        /// </summary>
        private Thread txThread;
        /// <summary>
        /// Copied into byte 3 of every outgoing frame by CreateSkeleton. It is advanced after each
        /// acknowledged configuration page and after a serial-number read, and as a byte it wraps
        /// from 255 to 0.
        /// </summary>
        private byte globalCounter = 0;
        private string version;
        private byte typeOfSerialCom;
        private byte zonesType;
        private bool rotateZones;
        private bool forceSendingPriorityMsg;
        /// <summary>
        /// UI index 0 to 2 that PrepareCfgData maps to 1, 2 or 4 in image byte 2 and
        /// ParseConfigData maps back.
        /// </summary>
        private byte radioTlgPeriod;
        private byte timeToCompleteIn5;
        private byte timeToCompleteIn9;
        private byte extraTimeForZDP;

        /// <summary>
        /// Fills the collections and all defaults before the object is shared, so Clear and every
        /// parser can index Inputs, Channels and PhoneNumber directly.
        /// </summary>
        protected STX23A_G2Configuration()
        {
            CreateDefaultValues(true);
        }

        #region IConfig members
        public bool NewSMRVersionManual
        {
            get
            {
                return this.newSMRVersionManual;
            }
            set
            {
                if (this.newSMRVersionManual != value)
                {
                    this.newSMRVersionManual = value;
                    this.OnPropertyChanged("NewSMRVersionManual");
                }
            }
        }

        public DeviceTypeEnum DeviceType
        {
            get
            {
                return DeviceTypeEnum.STX23A_G2;
            }
        }

        public bool FixedBaudRate
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Always reports 57600, and the setter discards what it gets; SendPageAndCreateThread,
        /// SendPageFwAndCreateThread and StartTerminalThread parse this string when they configure
        /// the port.
        /// </summary>
        public string BaudRate
        {
            get
            {
                return "57600";
            }
            set
            {

            }
        }

        public string Comm
        {
            get
            {
                return this.comm;
            }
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
        /// Pause before each firmware page after the header in SendingFwPageMethod. Nothing in this
        /// class assigns it, so it stays 0 unless set from outside.
        /// </summary>
        public int DefaultFlashFwCommunicationDelayMS
        {
            get
            {
                return this.defaultFlashFwCommunicationDelayMS;
            }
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
        /// Each += append replaces the whole string and raises a change. SendingFwPageMethod
        /// assigns with = in two places, which clears everything logged before.
        /// </summary>
        public string Log
        {
            get
            {
                return this.log;
            }
            set
            {
                if (this.log != value)
                {
                    this.log = value;
                    this.OnPropertyChanged("Log");
                }
            }
        }

        public bool DeviceConnected
        {
            get
            {
                return this.deviceConnected;
            }
            set
            {
                if (this.deviceConnected != value)
                {
                    this.deviceConnected = value;
                    this.OnPropertyChanged("DeviceConnected");
                }
            }
        }

        public double ComProgress
        {
            get
            {
                return this.comProgress;
            }
            set
            {
                if (this.comProgress != value)
                {
                    this.comProgress = value;
                    this.OnPropertyChanged("ComProgress");
                }
            }
        }

        public bool ProgressBarIsVisible
        {
            get
            {
                return this.progressBarIsVisible;
            }
            set
            {
                if (this.progressBarIsVisible != value)
                {
                    this.progressBarIsVisible = value;
                    this.OnPropertyChanged("ProgressBarIsVisible");
                }
            }
        }

        public string SerialNum
        {
            get
            {
                return this.serialNum;
            }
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
        /// Load and save use the same filter; Load and SaveConfiguration act only on FileTypes.BIN
        /// and return false for anything else.
        /// </summary>
        public string LoadFileFilter
        {
            get
            {
                return "Konfigurační soubor (.bin)|*.bin";
            }
        }


        public string SaveFileFilter
        {
            get
            {
                return "Konfigurační soubor (.bin)|*.bin";
            }
        }

        /// <summary>
        /// Every change, including those made on exchange threads, raises a notice. A change to any
        /// value other than Unknown also schedules a return to Unknown ten seconds later.
        /// </summary>
        public CommunicationStatusEnum CommunicationStatus
        {
            get
            {
                return this.communicationStatus;
            }
            set
            {
                if (this.communicationStatus != value)
                {
                    this.communicationStatus = value;
                    this.OnPropertyChanged("CommunicationStatus");

                    // Setting Unknown does not start a thread, which keeps ResetStatus from
                    // scheduling itself again when it sets Unknown.
                    if (this.communicationStatus != CommunicationStatusEnum.Unknown)
                    {
                        resetStatusThread = new Thread(() => ResetStatus());
                        resetStatusThread.IsBackground = true;
                        resetStatusThread.Start();
                    }
                }
            }
        }

        /// <summary>
        /// Polls every 100 ms until ten seconds have passed since now, then sets Unknown. Example:
        /// Success at t=0 and Error at t=4 both start threads, and the second overwrites now. Both
        /// then wait until t=14: the first sets Unknown and raises a change, and the second finds
        /// the value already Unknown and raises nothing.
        /// </summary>
        private void ResetStatus()
        {
            this.now = DateTime.UtcNow;

            while (DateTime.UtcNow - now < TimeSpan.FromSeconds(10))
            {
                Thread.Sleep(100);
            }

            this.CommunicationStatus = CommunicationStatusEnum.Unknown;
        }

        public bool IsLocked
        {
            get;
            set;
        }

        /// <summary>
        /// Turning the terminal on opens the port and starts TerminalThread. Turning it off only
        /// sets a flag, and the thread closes the port when it sees it.
        /// </summary>
        public bool IsTerminalActive
        {
            get
            {
                return this.isTerminalActive;
            }
            set
            {
                if (this.isTerminalActive != value)
                {
                    this.isTerminalActive = value;
                    this.OnPropertyChanged("IsTerminalActive");

                    if (isTerminalActive)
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

        public bool IsReadOnly
        {
            get
            {
                return this.isReadOnly;
            }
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
        /// Resets values in place, keeping the existing Inputs, Channels and PhoneNumber
        /// collections so bindings stay attached; SerialNum, Comm, Log and the exchange state are
        /// left as they are.
        /// </summary>
        public void Clear()
        {
            CreateDefaultValues(false);
        }

        /// <summary>
        /// For BIN, LoadConfigurationFromStream also closes the stream whatever the outcome. CFG
        /// and any other type return false without reading the stream.
        /// </summary>
        public bool Load(Stream stream, FileTypes fileType)
        {
            bool isLoadingSuccessful = false;
            switch (fileType)
            {
                case FileTypes.CFG:                    
                    break;
                case FileTypes.BIN:
                    isLoadingSuccessful = LoadConfigurationFromStream(stream);
                    break;
                default:
                    break;
            }
            return isLoadingSuccessful;
        }

        /// <summary>
        /// For BIN, the single-argument overload writes the encrypted image and closes fs. Other
        /// types leave fs untouched and report false.
        /// </summary>
        public bool SaveConfiguration(FileStream fs, FileTypes fileType)
        {
            bool isSavingSuccessful = false;
            switch (fileType)
            {
                case FileTypes.CFG:
                    break;
                case FileTypes.BIN:
                    isSavingSuccessful = SaveConfiguration(fs);
                    break;
                default:
                    break;
            }
            return isSavingSuccessful;
        }

        public bool CanFlash
        {
            get
            {
                return true;
            }
        }      
        #endregion

        #region Load, save, flash
        /// <summary>
        /// Starts a configuration read. A 3-byte request for page 0 goes out in a 10-byte frame: 5
        /// skeleton bytes, command 0x03, the 3 request bytes and one checksum byte. The reply for
        /// page 0 leads to a request for page 1. That reply leads to assembly and parsing of the
        /// 256-byte image, and then to DownloadDeviceData.
        /// </summary>
        public void Download()
        {
            requirementType = RequirementTypesEnum.LoadConfiguration;

            this.SendNumberPage = 0;
            this.DeviceConnected = true;
            this.ComProgress = 0;

            // The entry goes in at index 0 for page 0; SendQueryToNextPageConfiguration later adds
            // page 1 at index 1, and the reply handler relies on index equal to page number.
            PartSending objS = new PartSending();
            this.PartSendingList = new List<PartSending>();

            objS.PageNumber = this.SendNumberPage;
            objS.Sended = true;
            this.PartSendingList.Add(objS);
            this.StateConfigurationEnum = StateConfigurationEnum.StartLoadingConfiguration;
            // The request carries only the page number and its checksum; the 128 bytes of the page
            // come back in the reply.
            byte[] data = GetPageNumberAndSumAsArray();

            this.SendPageAndCreateThread(objS, data, true);
        }

        /// <summary>
        /// Starts a configuration write in three pages: image bytes 0 to 127, bytes 128 to 255, and
        /// a two-byte checksum. Only page 0 is sent here; each acknowledgement sends the next page
        /// through SendNextConfigurationPage.
        /// </summary>
        public void Upload()
        {
            requirementType = RequirementTypesEnum.SaveConfiguration;

            this.PartSendingList = new List<PartSending>();
            this.SendNumberPage = 0;
            this.DeviceConnected = true;
            this.ComProgress = 0;
            this.StateConfigurationEnum = StateConfigurationEnum.StartFlashingConfiguration;

            // PrepareCfgData always returns 256 entries, because it fills 256 zeros and afterwards
            // only assigns by index, even when its body throws.
            byte[] dataArray = PrepareCfgData().ToArray();
            if (dataArray.Length == 256)
            {
                // The short wraps past 32767, but shifting and masking still give the same two
                // bytes as an unsigned sum. Example: a sum of 40000 is stored as -25536, and (Sum
                // >> 8) & 0xFF gives 0x9C and Sum & 0xFF gives 0x40, which is 0x9C40, or 40000.
                // These match the bytes PrepareCfgData already wrote at 254 and 255.
                short Sum = 0;
                for (int i = 0; i < (dataArray.Length - 2); i++)
                    Sum += dataArray[i];

                // Page numbers 0, 1 and 2 match list indexes, which SendNextConfigurationPage and
                // the reply handler both use. The checksum page goes high byte first.
                this.AddPartToList(Shared.SubArray(dataArray, 0, 128), 0);
                this.AddPartToList(Shared.SubArray(dataArray, 128, 128), 1);
                this.AddPartToList(new byte[] { (byte)((Sum >> 8) & 0xFF), (byte)(Sum & 0xFF) }, 2);

                // SendNumberPage must equal the page in flight, because the reply handler ignores
                // acknowledgements that carry any other page number.
                PartSending objS = this.PartSendingList[0];
                if (objS != null)
                {
                    this.SendNumberPage = objS.PageNumber;

                    this.SendPageCFGAndCreateThread(objS, false);
                }
            }
            else
            {
                this.Log += "Chyba při vytvoření binární konfigurace pro následné uložení do zařízení";
                return;
            }
        }

        /// <summary>
        /// Builds a header part and the firmware content parts from the whole stream, then hands
        /// them to SendPageFwAndCreateThread. The sending thread waits for the device to signal
        /// readiness before it writes anything.
        /// </summary>
        public void Flash(Stream stream)
        {
            this.PartSendingList = new List<PartSending>();
            this.SendNumberPage = 0;
            this.DeviceConnected = true;
            this.ComProgress = 0;
            this.StateConfigurationEnum = StateConfigurationEnum.StartFlashingFirmware;

            // The whole file is held in memory; contentFW holds every byte after the first three,
            // which go into the header instead.
            byte[] dataArray = new byte[stream.Length];
            byte[] headerFW = new byte[8];
            byte[] contentFW = new byte[stream.Length - 3];

            ReadStream(stream, dataArray, 0);

            if (dataArray.Length > 0)
            {
                //byte 0 – A
                //byte 1 – A
                //byte 2 – A
                //byte 3 – H
                //byte 4 – L
                //byte 5 – A nevyužito
                //byte 6 – Počet bloků velikost 256 (0x100) low byte
                //byte 7 – Počet bloků velikost 256 (0x100) high byte

                headerFW[0] = 0x61;
                // Header bytes 0 to 2 are the fixed 0x61 values; bytes 3 to 5 copy the first three
                // bytes of the file unchanged.
                headerFW[1] = 0x61;
                headerFW[2] = 0x61;
                headerFW[3] = dataArray[0];
                headerFW[4] = dataArray[1];
                headerFW[5] = dataArray[2];

                // Integer division by 256 over the content length, stored little-endian in header
                // bytes 6 and 7. Example: a 1027-byte file has 1024 content bytes, giving 4, so
                // byte 6 = 0x04 and byte 7 = 0x00.
                int pageCnt = (int)((dataArray.Length - 3) / 256);
                headerFW[6] = (byte)((pageCnt >> 0) & 0xFF);
                headerFW[7] = (byte)((pageCnt >> 8) & 0xFF);

                for (int i = 0; i < contentFW.Length; i++)
                {
                    contentFW[i] = dataArray[i + 3];
                }

                // The header becomes part 0. Whole 256-byte chunks are cut while start is below
                // length minus 256, and whatever remains becomes the last part. Example: with 1024
                // content bytes, sum is 768, chunks start at 0, 256 and 512 (parts 1 to 3), and
                // 768..1023 becomes part 4. With 1100 bytes, four full chunks are followed by a
                // 76-byte part 5.
                int start = 0;
                int pageNum = 0;
                int len = 256;
                int sum = contentFW.Length - len;

                AddPartToList(headerFW, pageNum++);
                while (start < sum)
                {
                    AddPartToList(Shared.SubArray(contentFW, start, len), pageNum++);
                    start += len;
                }
                sum = contentFW.Length;
                if (start < sum)
                {
                    AddPartToList(Shared.SubArray(contentFW, start, sum - start), pageNum);
                }

                // Only sets up the port and the sending thread; this method returns before any
                // byte reaches the device.
                this.SendPageFwAndCreateThread();
            }
            else
            {
                this.Log += "Chyba při vytvoření binární konfigurace pro následné uložení do zařízení";
                return;
            }
        }

        /// <summary>
        /// Set at the start of each exchange. SendNextConfigurationPage switches it to
        /// EndFlashingConfiguration before sending the checksum page, and reads it on the next
        /// acknowledgement to detect the end of an upload.
        /// </summary>
        public Enums.StateConfigurationEnum StateConfigurationEnum
        {
            get;
            private set;
        }

        /// <summary>
        /// Replaced at the start of each exchange. For configuration pages the index equals the
        /// page number. Device-data exchanges put their only relevant entry at index 0 with page
        /// 0xFFFF, and firmware parts are numbered from 0 for the header.
        /// </summary>
        public List<PartSending> PartSendingList
        {
            get;
            private set;
        }

        /// <summary>
        /// Page the next acknowledgement must carry. GetPrefix and GetPageNumberAndSumAsArray
        /// encode it, and replies for any other page are ignored or treated as errors.
        /// </summary>
        public int SendNumberPage
        {
            get;
            set;
        }

        /// <summary>
        /// Returns the 5-byte start of every outgoing frame: 0x06, the two bytes of 0x2a18 low byte
        /// first, the packet counter, and 0x65. prepareNoncryptedConfigurationDataToSend appends
        /// the command byte, data and checksum.
        /// </summary>
        private byte[] CreateSkeleton(byte counter)
        {
            byte clearBufferForApp = 0x65;
            uint strid = 0x2a18;
            byte[] array = new byte[]
            {
                (byte)0x06,
                Shared.LoBYTE(Shared.LoUInt16(strid)),
                (byte)(strid >> 8),
                counter,
                (byte)clearBufferForApp
            };
            return array;
        }

        /// <summary>
        /// vrátí pole obsahující stránku s počítadlem paketu
        /// </summary>
        /// <param name="buffer"></param>
        /// <param name="lastpage"></param>
        /// <returns></returns>
        private byte[] GetDataCFG(byte[] buffer, bool lastpage)
        {
            byte[] data = GetData(buffer, lastpage);
            return data;
        }

        /// <summary>
        /// The page prefix and the buffer are joined, and one checksum byte from Shared.CRCByIndex
        /// over the joined bytes is appended, so the result is the buffer length plus 3.
        /// </summary>
        private byte[] GetData(byte[] buffer, bool lastpage)
        {
            byte[] data = GetPrefix(lastpage);
            byte[] newdata = Shared.CombineArray(new byte[][] { data, buffer });
            byte crc = Shared.CRCByIndex(newdata);
            Array.Resize(ref newdata, newdata.Length + 1);
            newdata[newdata.Length - 1] = crc;

            return newdata;
        }

        /// <summary>
        /// Vrátí první dva byty paketu s číslem stránky
        /// </summary>
        /// <param name="lastpage"></param>
        /// <returns></returns>
        private byte[] GetPrefix(bool lastpage)
        {
            int buffPos = 0;

            byte[] data = new byte[2];

            data[buffPos++] = Shared.LoBYTE(Shared.LoUInt16((UInt16)SendNumberPage));
            data[buffPos++] = (byte)(SendNumberPage >> 8);

            return data;
        }

        /// <summary>
        /// The third slot is still zero when the checksum is computed, so the checksum covers both
        /// page bytes plus that zero before it replaces the zero. Example: page 0 gives 00 00 and
        /// then the checksum.
        /// </summary>
        private byte[] GetPageNumberAndSumAsArray()
        {
            byte[] data = new byte[] {
                Shared.LoBYTE(Shared.LoUInt16((UInt16)SendNumberPage)),
                (byte)(SendNumberPage >> 8),
                0x00
            };
            byte crc = Shared.CRCByIndex(data);
            data[2] = crc;

            return data;
        }

        /// <summary>
        /// Calls SetCom and Open for every page, sends once at once, then starts the watchdog that
        /// resends the same bytes. Pages numbered 0xFFFF, used for device data, are sent without a
        /// log line.
        /// </summary>
        private void SendPageAndCreateThread(PartSending objS, byte[] data, bool load)
        {
            this.ProgressBarIsVisible = true;
            ComPort.Instance.SetCom(Comm, int.Parse(BaudRate), System.IO.Ports.Parity.None, 8, System.IO.Ports.StopBits.One, LogDlg);
            ComPort.Instance.Open();

            SendData(data, this.globalCounter, load);
            if (objS.PageNumber < 0xFFFF)
            {
                this.Log += "Odesílání paketu č.: " + objS.PageNumber.ToString() + "\r\n";
            }

            txThread = new Thread(() => ResendingPageMethod(data, objS, load));
            txThread.IsBackground = true;
            txThread.Start();
        }

        /// <summary>
        /// The receiver is started before the write so that a fast reply is collected. Each call,
        /// including every resend, starts its own receiver with its own one-second window.
        /// </summary>
        private void SendData(byte[] data, byte counter, bool load)
        {
            rxThread = new Thread(() => ReceiveThread());
            rxThread.IsBackground = true;
            rxThread.Start();
            byte[] array = prepareNoncryptedConfigurationDataToSend(counter, data, load);
            ComPort.Instance.SendSerial(array);
        }

        /// <summary>
        /// Timeline: the check comes every second. If the page is still unconfirmed,
        /// DeviceConnected drops and the page is resent, with attempts 1 to 5 setting progress to
        /// 20, 40 up to 100. At the sixth second attempt is 6, so the loop ends with an error and
        /// the port is closed, after six transmissions in all.
        /// </summary>
        private void ResendingPageMethod(byte[] data, PartSending objS, bool load)
        {
            int attempt = 1;
            if (data != null && objS != null)
            {
                while (true)
                {
                    Thread.Sleep(1000);

                    // Confirmed is set by the reply handler on the receiver thread; this poll is
                    // the only link between the two threads, so a confirmation ends this watchdog
                    // within one second.
                    if (objS.Confirmed)
                        return;

                    // A confirmed reply sets DeviceConnected back to true in
                    // Instance_MessageFromObjectResponse, so this value flickers between attempts
                    // while the device is silent.
                    this.DeviceConnected = false;

                    if (attempt > 5)
                        break;

                    this.SendData(data, this.globalCounter, load);
                    if (objS.PageNumber < 0xFFFF)
                    {
                        this.Log += "Odesílání paketu č.: " + objS.PageNumber.ToString() + ", opakování č: " + attempt.ToString() + "\r\n";
                    }
                    this.ComProgress = 20 * attempt;

                    attempt++;
                }

                // After giving up, the port is closed. PartSendingList and SendNumberPage keep
                // their values until the next exchange replaces them.
                this.CommunicationStatus = CommunicationStatusEnum.Error;
                this.ProgressBarIsVisible = false;
                this.DeviceConnected = false;
                this.ComProgress = 0;
                ComPort.Instance.Close();
            }
        }

        /// <summary>
        /// Frame = skeleton(5) + command(1) + data + checksum(1), so it is data.Length + 7 bytes
        /// long. A load request always gets 0x03. Otherwise a 5-byte payload gets 0x05, 23 bytes
        /// get 0x17 and anything else gets 0x83. For each caller here the command byte equals
        /// data.Length: 3, 5, 23 or 131.
        /// </summary>
        private byte[] prepareNoncryptedConfigurationDataToSend(byte counter, byte[] data, bool loadConfiguration = false)
        {
            byte[] new_data = new byte[0];
            // True only for a non-load send whose data is not the 5-byte checksum page, that is, a
            // 128-byte configuration page or the 20-byte device-data block.
            bool isLoadConfig = ((!loadConfiguration) && (data.Length != 5));
            byte[] skltn = CreateSkeleton(counter);

            byte[] command = new byte[] { 0x03 };

            if (!loadConfiguration)
            {
                if (isLoadConfig)
                {
                    if (data.Length == 23)
                        command = new byte[] { 0x17 };
                    else
                        command = new byte[] { 0x83 };
                }
                else
                    command = new byte[] { 0x05 };
            }

            new_data = Shared.CombineArray(new byte[][] { skltn, command, data });

            Array.Resize(ref new_data, new_data.Length + 1);
            new_data[new_data.Length - 1] = Shared.CRCByIndex(new_data, 1);
            // add crc - skip STX(02)
            return new_data;
        }

        /// <summary>
        /// Collects serial input every 50 ms into one buffer until a whole frame is present or
        /// about one second has passed, then passes the payload for the current requirementType to
        /// Instance_MessageFromObjectResponse. A timeout or an unexpected length ends the thread
        /// without notice, and the watchdog handles the retry.
        /// </summary>
        private void ReceiveThread()
        {
            byte[] data;
            List<byte> bufferedData = new List<byte>();
            bool done = false;
            DateTime endTiming = DateTime.UtcNow;

            while (!done)
            {
                Thread.Sleep(50);

                bool useableData;
                data = ComPort.Instance.ReceivedSerial(out useableData);
                if (data != null && data.Length > 0)
                {
                    bufferedData.AddRange(data);
                }

                if (bufferedData.Count > 2)
                {
                    // Bytes before the first 0x02 are dropped so that index 6 lines up with the
                    // length byte of the frame.
                    while (bufferedData.Count > 0 && bufferedData[0] != 2)
                    {
                        bufferedData.RemoveAt(0);
                    }

                    // Byte 6 is the payload length, the payload starts at index 7, and one byte
                    // follows it, so a complete frame is byte 6 + 8 bytes long. Example: a 4-byte
                    // payload is complete at exactly 12 bytes. A buffer that grows past that
                    // length never matches and waits for the timeout.
                    if (bufferedData.Count > 7 && bufferedData.Count == (bufferedData[6] + 8))
                    {
                        done = true;
                    }
                }

                // endTiming is never moved forward, so the whole reply must arrive within about
                // one second of the send.
                if ((DateTime.UtcNow - endTiming).TotalMilliseconds > 1000)
                {
                    break;
                }
            }

            if (done)
            {
                // More than 139 bytes means byte 6 is at least 132; only the first 132 payload
                // bytes are passed on, which is the length the LoadConfiguration branch of the
                // handler requires.
                if (requirementType == RequirementTypesEnum.LoadConfiguration && bufferedData.Count > 139)
                {
                    byte[] answerCfgData = new byte[132];
                    for (int j = 0; j < 132; j++)
                        answerCfgData[j] = bufferedData[7 + j];
                    Instance_MessageFromObjectResponse(answerCfgData);
                    return;
                }

                // Upload replies must be exactly 12 bytes, a 4-byte payload of page low, page
                // high, status and one trailing byte.
                if (requirementType == RequirementTypesEnum.SaveConfiguration && bufferedData.Count == 12)
                {
                    byte[] answerCfgData = new byte[4];
                    for (int j = 0; j < 4; j++)
                        answerCfgData[j] = bufferedData[7 + j];
                    Instance_MessageFromObjectResponse(answerCfgData);
                    return;
                }

                // Device-data replies need more than 31 bytes; the first 24 payload bytes are
                // page, status, the 20-byte block and one trailing byte.
                if (requirementType == RequirementTypesEnum.LoadSerialNum && bufferedData.Count > 31)
                {
                    byte[] answerSerialNum = new byte[24];
                    for (int j = 0; j < 24; j++)
                        answerSerialNum[j] = bufferedData[7 + j];
                    Instance_MessageFromObjectResponse(answerSerialNum);
                    return;
                }

                // Device-data write replies have the same 12-byte shape as configuration write
                // replies; only requirementType tells them apart.
                if (requirementType == RequirementTypesEnum.SaveSerialNum && bufferedData.Count == 12)
                {
                    byte[] answerSerialNum = new byte[4];
                    for (int j = 0; j < 4; j++)
                        answerSerialNum[j] = bufferedData[7 + j];
                    Instance_MessageFromObjectResponse(answerSerialNum);
                    return;
                }

            }
        }

        /// <summary>
        /// Odešle paket s dalším číslem z PartSending listu. Zkontroluje taky, jestli odeslaný paket != posledním paketem z PartSending listu.
        /// </summary>
        private void SendNextConfigurationPage()
        {
            // With the three upload entries, the ack for page 0 sends page 1. The ack for page 1
            // marks the end and sends the checksum entry as page 2. The ack for page 2 finds
            // EndFlashingConfiguration and reports success. The counter advances before each step,
            // so every page after an ack carries a new counter value.
            if (PartSendingList != null)
            {
                globalCounter++;

                // Checked first so that the acknowledgement of the checksum page finishes the
                // exchange instead of picking another page.
                if (this.StateConfigurationEnum == StateConfigurationEnum.EndFlashingConfiguration)
                {
                    this.ProgressBarIsVisible = false;
                    this.DeviceConnected = false;
                    this.CommunicationStatus = CommunicationStatusEnum.Success;
                    this.Log += "Konfigurace úspěšně uložena. \r\n";
                    return;
                }

                // With three entries, Count - 1 is 2, so only page 0 passes and sends page 1; the
                // page-number check guards against a list whose index and page number differ.
                if (SendNumberPage + 1 < (PartSendingList.Count - 1)) //-- last element is CRC
                {
                    PartSending objS = this.PartSendingList[SendNumberPage + 1];
                    if (objS != null)
                    {
                        if (SendNumberPage + 1 == objS.PageNumber)
                        {
                            this.SendNumberPage = objS.PageNumber;
                            SendPageCFGAndCreateThread(objS, false);
                        }
                    }
                }
                else
                {
                    this.StateConfigurationEnum = StateConfigurationEnum.EndFlashingConfiguration;

                    // The checksum entry is last. SendNumberPage is raised to its page number, 2,
                    // so that the reply handler can match the acknowledgement and index this
                    // entry.
                    PartSending objS = this.PartSendingList[PartSendingList.Count - 1];
                    if (objS != null)
                    {
                        this.SendNumberPage++;

                        SendPageCFGAndCreateThread(objS, false, true);
                    }
                }
            }
        }

        /// <summary>
        /// When isEnd is false, this requests the next page after the one just received. When it is
        /// true, the two stored 128-byte buffers are joined in list order into the 256-byte image
        /// and parsed.
        /// </summary>
        private void SendQueryToNextPageConfiguration(bool isEnd)
        {
            if (isEnd)
            {
                this.StateConfigurationEnum = StateConfigurationEnum.EndLoadingConfiguration;

                bool isOk = false;
                // Exactly two entries, pages 0 and 1, are required; otherwise isOk stays false and
                // the failure message is logged without any parsing.
                if (this.PartSendingList != null && PartSendingList.Count == 2)
                {
                    byte[] completeData = new byte[256];
                    int numberOfByte = 0;

                    foreach (PartSending objS in this.PartSendingList)
                    {
                        if (objS.Buffer != null)
                        {
                            for (int j = 0; j < objS.Buffer.Length; j++)
                                completeData[numberOfByte++] = objS.Buffer[j];
                        }
                    }

                    isOk = this.LoadConfigurationFromDevice(completeData);
                }

                if (isOk)
                {
                    this.Log += "Konfigurace byla úspěšně vyčtena. \r\n";
                }
                else
                {
                    this.Log += "Konfigurace nebyla úspěšně vyčtena. \r\n";
                }

                // Device data is read next whether parsing succeeded or not; that exchange resets
                // PartSendingList and requirementType.
                if(requirementType == RequirementTypesEnum.LoadConfiguration)
                    this.DownloadDeviceData();

            }
            else
            {
                // Adding before numbering keeps the new entry at the index equal to its page
                // number (1), which the reply handler uses to find it.
                PartSending objS = new PartSending(); 
                this.PartSendingList.Add(objS); // pro počítadlo, uživatelská příjemka
                objS.PageNumber = ++SendNumberPage;
                objS.Sended = true;

                byte[] data = GetPageNumberAndSumAsArray();
                SendPageAndCreateThread(objS, data, true);
            }
        }

        /// <summary>
        /// Metoda pro rozsekání dat a uložení do objSList
        /// </summary>
        /// <param name="buffer">Data na rozsekání</param>
        /// <returns>True pokud je operace úspěšná</returns>
        private bool AddPartToList(byte[] buffer, int pageNumber)
        {
            if (this.PartSendingList != null && buffer != null)
            {
                PartSending obj = new PartSending(); // pro firmware
                obj.Buffer = buffer;
                obj.PageNumber = pageNumber;

                PartSendingList.Add(obj);
                return true;
            }
            return false;
        }

        ///This method creates command in format 
        /// |STX|u16Addr|u8Counter|u8CRC|u8Status|
        /// for every signle packet
        /// sends it and create a thread waitting for answer and control the resending by timer.
        private void SendPageCFGAndCreateThread(PartSending objS, bool load, bool lastpage = false)
        {
            objS.Sended = true;
            byte[] data = GetDataCFG(objS.Buffer, lastpage);
            SendPageAndCreateThread(objS, data, load);
        }

        /// <summary>
        /// Reads the 20-byte device block using the special page number 0xFFFF. The request is FF
        /// FF plus its checksum, and the reply must carry the same page number. Pages with this
        /// number send no log lines.
        /// </summary>
        public void DownloadDeviceData()
        {
            requirementType = RequirementTypesEnum.LoadSerialNum;
            this.SendNumberPage = 0xFFFF;
            this.DeviceConnected = true;
            this.ComProgress = 0;

            PartSending objS = new PartSending();
            this.PartSendingList = new List<PartSending>();

            objS.PageNumber = this.SendNumberPage;
            objS.Sended = true;
            this.PartSendingList.Add(objS);
            this.StateConfigurationEnum = StateConfigurationEnum.StartLoadingConfiguration;
            byte[] data = GetPageNumberAndSumAsArray();

            this.SendPageAndCreateThread(objS, data, true);
        }

        /// <summary>
        /// Runs on a receiver thread. Its input is page low, page high, status, then payload and
        /// one final byte. Input whose length does not match the requirementType branch is dropped
        /// without any log entry, and the watchdog then resends.
        /// </summary>
        private void Instance_MessageFromObjectResponse(byte[] data)
        {
            int castedNumberPage = -1;
            byte statusCommand = 0;

            switch (requirementType)
            {
                case RequirementTypesEnum.LoadConfiguration:

                    if (data.Length == 132)
                    {
                        // Example: data[0] = 0x01 and data[1] = 0x00 give page 1.
                        castedNumberPage = 256 * data[1] + data[0];
                        statusCommand = (byte)(data[2]);

                        if (statusCommand == 0x01) // ack
                        {
                            if (castedNumberPage == this.SendNumberPage)
                            {
                                // Indexing by SendNumberPage works because Download and
                                // SendQueryToNextPageConfiguration add one entry per page in page
                                // order.
                                PartSending partSend = this.PartSendingList[this.SendNumberPage];
                                if (partSend != null)
                                {
                                    partSend.Confirmed = true;

                                    byte[] buffer = new byte[128];
                                    // Copies 132 - 4 = 128 bytes starting at offset 3, which skips
                                    // the page and status bytes at the front and the single byte
                                    // at the end.
                                    Array.Copy(data, 3, buffer, 0, data.Length - 4);
                                    partSend.Buffer = buffer;

                                    // Integer arithmetic over two pages: page 0 gives 50 and page
                                    // 1 gives 100.
                                    this.ComProgress = 100 * (partSend.PageNumber + 1) / 2;
                                    this.DeviceConnected = true;
                                }

                                // The ack for page 0 requests page 1; the ack for page 1 passes
                                // true and completes the read.
                                SendQueryToNextPageConfiguration(this.SendNumberPage == 1);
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
                    if (data.Length == 4)
                    {
                        castedNumberPage = 256 * data[1] + data[0];
                        statusCommand = (byte)(data[2]);

                        switch (statusCommand)
                        {
                            case 0x01: // ack
                                // An ack for another page is ignored without an error; the
                                // watchdog keeps resending until the expected page is acknowledged
                                // or it gives up.
                                if (castedNumberPage == this.SendNumberPage)
                                {
                                    PartSending partSend = this.PartSendingList[this.SendNumberPage];
                                    if (partSend != null)
                                    {
                                        partSend.Confirmed = true;

                                        this.ComProgress = 100 * (partSend.PageNumber + 1) / 2;
                                        this.DeviceConnected = true;
                                    }
                                    SendNextConfigurationPage();
                                }
                                break;

                            // Each non-ack status ends the upload by logging its named cause and
                            // setting Error. No further page is sent, and the watchdog stops at
                            // its next check once Confirmed is set... except that Confirmed is not
                            // set here, so it resends until its own limit.
                            case 0x06: // ErrorFirmwareSum
                                this.DeviceConnected = false;
                                this.Log += "Nepodařilo se úspěšně uložit konfiguraci. (ErrorFirmwareSum) \r\n";
                                this.CommunicationStatus = CommunicationStatusEnum.Error;
                                break;

                            case 0x05: // ErrorIsNotCorrectFlashMemory
                                this.DeviceConnected = false;
                                this.Log += "Nepodařilo se úspěšně uložit konfiguraci. (ErrorIsNotCorrectFlashMemory) \r\n";
                                this.CommunicationStatus = CommunicationStatusEnum.Error;
                                break;

                            case 0x03: // ErrorLength:
                                this.DeviceConnected = false;
                                this.Log += "Nepodařilo se úspěšně uložit konfiguraci. (ErrorLength) \r\n";
                                this.CommunicationStatus = CommunicationStatusEnum.Error;
                                break;

                            case 0x02: // ErrorPacketSum
                                this.DeviceConnected = false;
                                this.Log += "Nepodařilo se úspěšně uložit konfiguraci. (ErrorPacketSum) \r\n";
                                this.CommunicationStatus = CommunicationStatusEnum.Error;
                                break;

                            case 0x04: // ErrorSavingPage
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

                case RequirementTypesEnum.LoadSerialNum:

                    if (data.Length == 24)
                    {
                        castedNumberPage = 256 * data[1] + data[0];
                        statusCommand = (byte)(data[2]);

                        if (statusCommand == 0x01) // ack
                        {
                            // page 0xFFFF (65535) is expected here, so data[0] and data[1] must
                            // both be 0xFF.
                            if (castedNumberPage == this.SendNumberPage)
                            {
                                byte[] buffer = new byte[20];
                                // Copies 24 - 4 = 20 bytes starting at offset 3, the same block
                                // layout that PrepareDeviceData builds.
                                Array.Copy(data, 3, buffer, 0, data.Length - 4);

                                // Parsed before the entry is confirmed, but Confirmed is set
                                // whatever the result, so the watchdog stops even when the device
                                // type is rejected.
                                bool isParsingOk = this.ParseDeviceData(buffer);

                                PartSending partSend = this.PartSendingList[0];
                                if (partSend != null)
                                {
                                    partSend.Confirmed = true;
                                    partSend.Buffer = buffer;

                                    if (isParsingOk)
                                    {
                                        this.Log += "Přístrojová data byla úspěšně vyčtena. \r\n";
                                        this.CommunicationStatus = CommunicationStatusEnum.Success;
                                        this.ProgressBarIsVisible = false;
                                        this.DeviceConnected = false;
                                    }
                                    else
                                    {
                                        this.Log += "Přístrojová data nebyla úspěšně vyčtena. \r\n";
                                        this.CommunicationStatus = CommunicationStatusEnum.Error;
                                        this.ProgressBarIsVisible = false;
                                        this.DeviceConnected = false;
                                    }
                                    // Advanced only when entry 0 exists, so the next exchange uses
                                    // a new counter value.
                                    globalCounter++;
                                }
                                else
                                {
                                    this.Log += "Nepodařilo se úspěšně načíst seriové číslo. \r\n";
                                    this.CommunicationStatus = CommunicationStatusEnum.Error;
                                }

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

                case RequirementTypesEnum.SaveSerialNum:

                    if (data.Length == 4)
                    {
                        castedNumberPage = 256 * data[1] + data[0];
                        statusCommand = (byte)(data[2]);

                        switch (statusCommand)
                        {
                            case 0x01: // ack
                                if (castedNumberPage == this.SendNumberPage)
                                {
                                    // Entry 0 is the 20-byte block sent by SaveDeviceData; its
                                    // acknowledgement alone completes the exchange.
                                    PartSending partSend = this.PartSendingList[0];
                                    if (partSend != null)
                                    {
                                        partSend.Confirmed = true;
                                        this.CommunicationStatus = CommunicationStatusEnum.Success;
                                        this.Log += "Přístrojová data byla úspěšně uložena. \r\n";
                                        this.ProgressBarIsVisible = false;
                                        this.DeviceConnected = false;
                                    }

                                    this.ProgressBarIsVisible = false;
                                    this.DeviceConnected = false;
                                }
                                break;

                            case 0x06: // ErrorFirmwareSum
                                this.DeviceConnected = false;
                                this.Log += "Nepodařilo se úspěšně uložit seriové číslo. (ErrorFirmwareSum)\r\n";
                                this.CommunicationStatus = CommunicationStatusEnum.Error;
                                break;

                            case 0x05: // ErrorIsNotCorrectFlashMemory
                                this.DeviceConnected = false;
                                this.Log += "Nepodařilo se úspěšně uložit seriové číslo. (ErrorIsNotCorrectFlashMemory)\r\n";
                                this.CommunicationStatus = CommunicationStatusEnum.Error;
                                break;

                            case 0x03: // ErrorLength:
                                this.DeviceConnected = false;
                                this.Log += "Nepodařilo se úspěšně uložit seriové číslo. (ErrorLength)\r\n";
                                this.CommunicationStatus = CommunicationStatusEnum.Error;
                                break;

                            case 0x02: // ErrorPacketSum
                                this.DeviceConnected = false;
                                this.Log += "Nepodařilo se úspěšně uložit seriové číslo. (ErrorPacketSum)\r\n";
                                this.CommunicationStatus = CommunicationStatusEnum.Error;
                                break;

                            case 0x04: // ErrorSavingPage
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
            }
        }
        #endregion

        #region Flash software methods
        /// <summary>
        /// Rewinds seekable streams first, then reads until buffer is filled from offset, because a
        /// single Read may return fewer bytes. A stream that ends early throws
        /// EndOfStreamException.
        /// </summary>
        private void ReadStream(System.IO.Stream stream, byte[] buffer, int offset)
        {
            if (stream.CanSeek)
                stream.Position = 0;

            int left = buffer.Length - offset;
            while (left > 0)
            {
                int niValue = stream.Read(buffer, offset, left);

                if (niValue <= 0)
                    throw new System.IO.EndOfStreamException();

                offset += niValue;
                left -= niValue;
            }
        }

        /// <summary>
        /// Odešle první paket a vytvoří celý tok vláken pro synchronisační proceduru s hw jednotkou.
        /// </summary>
        private void SendPageFwAndCreateThread()
        {
            // Opens the port on the calling thread; only when IsOpen reports success does it start
            // the sending thread, so a port failure ends Flash with a log line and no thread.
            this.ProgressBarIsVisible = true;

            ComPort.Instance.SetCom(Comm, int.Parse(BaudRate), System.IO.Ports.Parity.None, 8, System.IO.Ports.StopBits.One, LogDlg);
            ComPort.Instance.Open();

            if (ComPort.Instance.IsOpen())
            {
                txThread = new Thread(() => SendingFwPageMethod());
                txThread.IsBackground = true;
                txThread.Start();
            }
            else
            {
                this.Log += "Nepodařilo se otevřít port " + Comm + "\r\n";
                this.DeviceConnected = false;
            }
        }

        /// <summary>
        /// Pas pro odeslání dat jednotce a synchronizace.
        /// </summary>
        private void SendingFwPageMethod()
        {
            // Part 0 is sent only after the device shows readiness. The other parts follow one by
            // one with no reply check between them. Afterwards, 20 seconds of device output go to
            // the log as the result check.
            PartSending objS;
            bool isOk = false;
            int i = 0;

            // Assigning instead of appending clears earlier log text so that the user sees only
            // the prompt.
            this.Log = "Nahrávání firmware se spustí po stisku tlačítka RESET na vysílači. \r\n";

            // ok now we wait untill the CSTX23-G2 is powered on
            if (this.PartSendingList != null)
            {
                if (this.PartSendingList.Count > 0)
                {
                    for (; i < this.PartSendingList.Count; i++)
                    {
                        objS = this.PartSendingList[i];
                        if (objS != null)
                        {
                            if (objS.Buffer != null)
                            {
                                if (i == 0)
                                {
                                    this.DeviceConnected = false;

                                    int attempt = 1;
                                    DateTime endTiming = DateTime.UtcNow;

                                    // Up to 20 windows of about one second each, polled every 50
                                    // ms. attempt increases once per elapsed second, so if no
                                    // pattern appears the loop ends after about 20 seconds.
                                    while (!isOk && attempt <= 20) // 20sec limited
                                    {
                                        Thread.Sleep(50);

                                        byte[] data;
                                        bool useableData;
                                        data = ComPort.Instance.ReceivedSerial(out useableData);
                                        if (data != null && data.Length > 2)
                                        {
                                            // Readiness means a received chunk starts with three
                                            // 0x0A bytes or three 0x0C bytes; the pattern has to
                                            // sit at the start of one ReceivedSerial result.
                                            if ((data[0] == 0x0A && data[1] == 0x0A && data[2] == 0x0A) ||
                                                (data[0] == 0x0C && data[1] == 0x0C && data[2] == 0x0C))
                                            {
                                                isOk = true;
                                            }
                                        }

                                        if ((DateTime.UtcNow - endTiming).TotalMilliseconds > 1000)
                                        {
                                            attempt++;
                                            endTiming = DateTime.UtcNow;
                                            // Progress rises by 5 for each second of waiting,
                                            // giving the user feedback during the reset wait.
                                            this.ComProgress = 5 * attempt;
                                        }
                                    }

                                    if (isOk)
                                    {
                                        this.DeviceConnected = true;
                                        // ok, jednotka je pripravena a muzeme zacit s pripravenym protokolem
                                        ComPort.Instance.SendSerial(objS.Buffer);
                                        // Progress uses the part's page number against the total
                                        // part count. Example: with 5 parts, the header gives 100
                                        // * 1 / 5 = 20.
                                        this.ComProgress = 100 * (objS.PageNumber + 1) / this.PartSendingList.Count;
                                        objS.Confirmed = true;

                                        this.Log = "Vyčkejte, probíhá nahrávání nového firmware. \r\n";
                                    }
                                }
                                else
                                {
                                    // Without sync no content part is sent; the loop stops at i =
                                    // 1 and the error branch below runs.
                                    if (!isOk)
                                        break;

                                    // The only pacing between firmware parts; at the default of 0
                                    // the parts go out back to back.
                                    Thread.Sleep(this.DefaultFlashFwCommunicationDelayMS);
                                    // nyni muzeme posilat pakety
                                    ComPort.Instance.SendSerial(objS.Buffer);
                                    this.ComProgress = 100 * (objS.PageNumber + 1) / this.PartSendingList.Count;
                                    // Confirmed is set as soon as the write returns; nothing in
                                    // this path reads a reply per part.
                                    objS.Confirmed = true;
                                }
                            }
                        }
                    }
                }
            }

            if (isOk)
            {
                // After a complete run, i equals the number of parts, header included. Example: 5
                // for a 1027-byte file.
                this.Log += "Odesláno " + i.ToString() + " paketů \r\n";
                this.Log += "Pro ověření výsledku nahrávání čekám 20s na reset zařízení a výpis jeho interní komunikace. \r\n";

                DateTime time1 = DateTime.UtcNow;
                DateTime time2 = time1;
                int counter = 0;

                this.ComProgress = 0;

                // wait 20s for print internal comminication
                while ((DateTime.UtcNow - time1).TotalMilliseconds < 20000)
                {
                    Thread.Sleep(50);

                    // Progress steps 5 per second across the 20-second window: 100 * counter / 20.
                    if ((DateTime.UtcNow - time2).TotalMilliseconds > 1000)
                    {
                        time2 = DateTime.UtcNow;
                        counter++;
                        this.ComProgress = 100 * counter / 20;
                    }

                    byte[] data;
                    bool useableData;
                    data = ComPort.Instance.ReceivedSerial(out useableData);
                    if (data != null)
                    {
                        if (data.Length > 0)
                        {
                            this.Log += Shared.ToStringFromArray(data);
                            // Success is set only when the device sends something in the window; a
                            // silent device leaves CommunicationStatus unchanged while the
                            // progress bar is hidden.
                            this.CommunicationStatus = CommunicationStatusEnum.Success;
                        }
                    }
                }
            }
            else
            {
                this.Log += "Neproběhla synchronizace se zařízením, data se nepodařilo odeslat. \r\n";
                this.CommunicationStatus = CommunicationStatusEnum.Error;
            }

            this.ProgressBarIsVisible = false;
            this.DeviceConnected = false;
        }
        #endregion

        #region Serial Number
        /// <summary>
        /// Writes the 20-byte device block as page 0xFFFF. GetData adds 2 page bytes and a checksum
        /// to make 23 bytes, so the frame gets command 0x17. An ack carrying page 0xFFFF ends the
        /// exchange.
        /// </summary>
        public void SaveDeviceData()
        {
            requirementType = RequirementTypesEnum.SaveSerialNum;

            this.PartSendingList = new List<PartSending>();
            this.SendNumberPage = 0;
            this.DeviceConnected = true;
            this.ComProgress = 0;
            this.StateConfigurationEnum = StateConfigurationEnum.StartFlashingConfiguration;

            byte[] dataArray = PrepareDeviceData().ToArray();
            // PrepareDeviceData always returns 20 entries because it fills 20 zeros and only
            // assigns by index, so this length check does not fail.
            if (dataArray.Length == 20)
            {
                short Sum = 0; // without STX and Sum
                for (int i = 0; i < (dataArray.Length - 2); i++)
                    Sum += dataArray[i];

                // SendNumberPage is set from this entry's number, 0xFFFF, and the SaveSerialNum
                // branch of the reply handler compares against that.
                this.AddPartToList(dataArray, 0xFFFF);
                this.AddPartToList(new byte[] { (byte)((Sum >> 8) & 0xFF), (byte)(Sum & 0xFF) }, 2);

                PartSending objS = this.PartSendingList[0];
                if (objS != null)
                {
                    this.SendNumberPage = objS.PageNumber;

                    this.SendPageCFGAndCreateThread(objS, false);
                }
            }
            else
            {
                this.Log += "Chyba při vytvoření binární konfigurace pro následné uložení do zařízení";
                return;
            }
        }
        #endregion

        #region Load Config
        /// <summary>
        /// Any exception while parsing, including one from an image shorter than 256 bytes, is
        /// turned into false.
        /// </summary>
        public bool LoadConfigurationFromDevice(byte[] data)
        {
            try
            {
                return ParseConfigData(data.ToList());
            }
            catch { }
            return false;
        }

        /// <summary>
        /// Accepts only a stream of exactly 256 bytes. The bytes are decrypted through
        /// Shared.AesEncryptionProvider.DecryptBytes and the result is parsed. The stream is closed
        /// on every path once it is non-null, so the caller cannot reuse it.
        /// </summary>
        public bool LoadConfigurationFromStream(System.IO.Stream stream)
        {
            if (stream != null)
            {
                try
                {

                    bool result = true;
                    if (stream.Length == 256)
                    {
                        byte[] data = new byte[stream.Length];
                        while (stream.Read(data, 0, data.Length) > 0) { }

                        byte[] decryptedData = Shared.AesEncryptionProvider.DecryptBytes(data);
                        result = ParseConfigData(decryptedData.ToList());
                        return result;
                    }
                    else
                    {
                        // LogDlg adds a line break, unlike the direct Log appends elsewhere.
                        LogDlg("Neodpovídá délka dat!");
                        result = false;
                        return result;
                    }
                }
                catch
                {
                }
                finally
                {
                    stream.Close();
                }
            }
            return false;
        }
        #endregion

        #region Save Config
        /// <summary>
        /// Encrypts the current 256-byte image and writes it to fs byte by byte. Disposing the
        /// StreamWriter at the end of the using block also closes fs, so the caller's stream is
        /// closed afterwards. Any exception returns false and may leave a partly written file.
        /// </summary>
        public bool SaveConfiguration(System.IO.FileStream fs)
        {
            try
            {
                byte[] data = Shared.AesEncryptionProvider.EncryptBytes(PrepareCfgData().ToArray());

                using (System.IO.StreamWriter sw = new System.IO.StreamWriter(fs))
                {
                    foreach (var by in data)
                        fs.WriteByte(by);
                }

                return true;
            }
            catch { }
            return false;
        }
        #endregion

        #region Log dialog
        /// <summary>
        /// Also passed to ComPort.Instance.SetCom, so port messages land in the same log with a
        /// line break each.
        /// </summary>
        private void LogDlg(string log)
        {
            Log += log + "\r\n";
        }
        #endregion

        #region Parser methods
        /// <summary>
        /// Reads the 256-byte image into properties: byte 0 serial type, 1 packed flags, 2 radio
        /// period, 3 to 10 input masks, 11 to 24 channels, 25 to 32 PIN, 33 to 36 IP, 37 to 38
        /// address, 39 to 59 APN, 60 to 111 four phone numbers, then the GPRS, MAC, LAN and option
        /// fields up to byte 166, with the checksum at 254 and 255. PrepareCfgData writes the same
        /// layout.
        /// </summary>
        protected virtual bool ParseConfigData(List<byte> dev)
        {
            try
            {
                // Sums every byte except the last two into a UInt16, which wraps at 65536, and
                // compares with bytes 254 and 255 read high byte first.
                UInt16 sum = 0; // without STX and Sum light byte
                for (int i = 0; i < (dev.Count - 2); i++)
                    sum += dev[i];

                UInt16 parsedSum = (UInt16)((dev[254] << 8) + dev[255]);

                // A mismatch only adds a log line; parsing goes on and the method still returns
                // true, so a damaged image is loaded anyway.
                if (parsedSum != sum)
                    LogDlg("chyba CRC, zkontrolujte data!");

                this.TypeOfSerialCom = dev[0];
                // Byte 1: bit 0 is ForceSendingPriorityMsg, bits 1 to 6 are ZonesType, bit 7 is
                // RotateZones. Example: 0x07 gives true, 3 and false.
                this.ForceSendingPriorityMsg = ((dev[1] & 0x01) > 0);
                this.ZonesType = (byte)((dev[1] >> 1) & 0x3F);
                this.RotateZones = ((dev[1] & 0x80) > 0);

                byte rtp = dev[2];
                // Inverse of the mapping in PrepareCfgData: 2 gives 1, 4 gives 2, and any other
                // value, including the 1 written for index 0, gives 0.
                switch (rtp)
                {
                    case 2: this.RadioTlgPeriod = 1; break;
                    case 4: this.RadioTlgPeriod = 2; break;
                    default: this.RadioTlgPeriod = 0; break;
                }

                // Bit i of bytes 3, 4, 5 and 6 sets IsChecked of inputs at indexes 24+i, 16+i, 8+i
                // and i. Bytes 7 to 10 set State the same way. Index 0 is the input that
                // CreateDefaultValues numbered 1.
                for (int i = 0; i < 8; i++)
                {
                    if ((dev[3] & (1 << i)) > 0)
                        this.Inputs[24 + i].IsChecked = true;
                    else
                        this.Inputs[24 + i].IsChecked = false;

                    if ((dev[4] & (1 << i)) > 0)
                        this.Inputs[16 + i].IsChecked = true;
                    else
                        this.Inputs[16 + i].IsChecked = false;

                    if ((dev[5] & (1 << i)) > 0)
                        this.Inputs[8 + i].IsChecked = true;
                    else
                        this.Inputs[8 + i].IsChecked = false;

                    if ((dev[6] & (1 << i)) > 0)
                        this.Inputs[0 + i].IsChecked = true;
                    else
                        this.Inputs[0 + i].IsChecked = false;

                    if ((dev[7] & (1 << i)) > 0)
                        this.Inputs[24 + i].State = 1;
                    else
                        this.Inputs[24 + i].State = 0;

                    if ((dev[8] & (1 << i)) > 0)
                        this.Inputs[16 + i].State = 1;
                    else
                        this.Inputs[16 + i].State = 0;

                    if ((dev[9] & (1 << i)) > 0)
                        this.Inputs[8 + i].State = 1;
                    else
                        this.Inputs[8 + i].State = 0;

                    if ((dev[10] & (1 << i)) > 0)
                        this.Inputs[0 + i].State = 1;
                    else
                        this.Inputs[0 + i].State = 0;

                }

                // Byte 11 bits 0 to 3 are the active flags and byte 24 bits 0 to 3 the AlarmOnly
                // flags. Each channel's Freq, ObjNum and NetNum come from bytes 12+i, 16+i and
                // 20+i.
                for (int i = 0; i < 4; i++)
                {
                    if ((dev[11] & (1 << i)) > 0)
                        this.Channels[i].IsActive = true;
                    else
                        this.Channels[i].IsActive = false;

                    this.Channels[i].Freq = dev[12 + i];

                    this.Channels[i].ObjNum = dev[16 + i];

                    this.Channels[i].NetNum = dev[20 + i];

                    if ((dev[24] & (1 << i)) > 0)
                        this.Channels[i].AlarmOnly = true;
                    else
                        this.Channels[i].AlarmOnly = false;
                }


                // Eight bytes from offset 25, turned into text and stripped of non-printable
                // characters by Shared helpers.
                string communication_PIN = Shared.ReplaceNonPrintableCharacters(Shared.ToStringFromArray(dev.Skip(25).Take(8)), string.Empty);
                this.PIN = communication_PIN;

                IPAddress ip = null;
                // IP is preset so that a failed TryParse, which leaves ip null, shows 0.0.0.0. The
                // LAN addresses below have no preset and keep their previous value on failure.
                this.IP = "0.0.0.0";


                IPAddress.TryParse(Shared.ConvertToDecFromByteArray(dev.Skip(33).Take(4).ToArray(), true), out ip);
                if (ip != null)
                {
                    this.IP = ip.ToString();
                }
                // Little-endian: byte 37 is the low byte. Example: 0x34 at 37 and 0x12 at 38 give
                // 0x1234.
                this.TransmitterAdress = (UInt16)((dev[38] << 8) + dev[37]);

                // Text field widths: APN 21 bytes from 39, then four phone numbers of 13 bytes
                // each from 60, 73, 86 and 99.
                string communication_APN = Shared.ReplaceNonPrintableCharacters(Shared.ToStringFromArray(dev.Skip(39).Take(21)), string.Empty);
                this.APN = communication_APN;

                string pn1 = Shared.ReplaceNonPrintableCharacters(Shared.ToStringFromArray(dev.Skip(60).Take(13)), string.Empty);
                this.PhoneNumber[0] = pn1;
                string pn2 = Shared.ReplaceNonPrintableCharacters(Shared.ToStringFromArray(dev.Skip(73).Take(13)), string.Empty);
                this.PhoneNumber[1] = pn2;
                string pn3 = Shared.ReplaceNonPrintableCharacters(Shared.ToStringFromArray(dev.Skip(86).Take(13)), string.Empty);
                this.PhoneNumber[2] = pn3;
                string pn4 = Shared.ReplaceNonPrintableCharacters(Shared.ToStringFromArray(dev.Skip(99).Take(13)), string.Empty);
                this.PhoneNumber[3] = pn4;


                this.GPRSTestTlgPeriod = dev[112];
                this.GPRSBckPeriod = dev[113];

                this.USEINTERNALMAC = dev[114] == 0x01;

                // The six MAC bytes become hex text through Shared.ByteToHexString, and the
                // MACADDRESS setter splits that text into MAC1 to MAC6.
                string mac = Shared.ByteToHexString(dev.Skip(115).Take(6).ToArray());
                if (mac != null)
                {
                    this.MACADDRESS = mac;
                }

                IPAddress lanIP = null;
                IPAddress.TryParse(Shared.ConvertToDecFromByteArray(dev.Skip(121).Take(4).ToArray(), true), out lanIP);

                if (lanIP != null)
                {
                    this.LANIPNET = lanIP.ToString();
                }

                // The byte is cast straight to the enum without a range check, so a value with no
                // named member still gets stored.
                this.LANNETMASK = (SubnetMaskEnum)dev[125];

                // Ports are little-endian: 256 * high byte at 127 + low byte at 126. Example: 0xDD
                // at 126 and 0x05 at 127 give 1501.
                this.LANPORTNET = (256 * dev[127]) + dev[126];
                this.LANDHCP = Shared.ConvertToCharFromByteArray(dev.Skip(128).Take(15).ToArray());

                IPAddress lanGate = null;
                IPAddress.TryParse(Shared.ConvertToDecFromByteArray(dev.Skip(143).Take(4).ToArray(), true), out lanGate);
                if (lanGate != null)
                {
                    this.LANGATE = lanGate.ToString();
                }

                IPAddress lanIPPCO = null;
                IPAddress.TryParse(Shared.ConvertToDecFromByteArray(dev.Skip(147).Take(4).ToArray(), true), out lanIPPCO);
                if (lanIPPCO != null)
                {
                    this.LANIPPCO = lanIPPCO.ToString();
                }

                this.LANPORTPCO = (256 * dev[152]) + dev[151];

                this.LANWAIT = dev[153];
                this.LANUDR = dev[154];
                this.LANZALUDRZ = dev[155];
                this.LANZTRATA = dev[156];

                this.OutputsManaged = (byte)dev[157] == 1;

                this.SelectedPathMain = dev[158];
                this.SelectedPathBackup = dev[159];

                this.DisableSendingExtInfo = ((byte)dev[160] != 0);

                this.TimeToCompleteIn5 = dev[161];
                this.TimeToCompleteIn9 = dev[162];

                this.SendSMRCounter = ((byte)dev[163] == 1);

                // Byte 164 is skipped; PrepareCfgData always writes zero there.
                this.ExtraTimeForZDP = dev[165];
                this.SelectedMobileType = dev[166];
                return true;
            }
            catch { return false; }

        }

        /// <summary>
        /// Checks the device type at byte 2 (0x40 or 0x48) with byte 3 zero, then reads the serial
        /// number from bytes 6 to 11 and the version from bytes 12 to 17. Any other type is logged
        /// without a line break and returns false.
        /// </summary>
        private bool ParseDeviceData(byte[] dev)
        {
            try
            {
                if ((dev[2] == 0x40 | dev[2] == 0x48) && dev[3] == 0)
                {
                    this.SerialNum = Shared.ReplaceNonPrintableCharacters(Shared.ToStringFromArray(dev.Skip(6).Take(6)), string.Empty);
                    this.Version = Shared.ReplaceNonPrintableCharacters(Shared.ToStringFromArray(dev.Skip(12).Take(6)), string.Empty);
                    return true;
                }

                this.Log += "Neodpovídá typ zařízení";
                return false;
            }
            catch { return false; }

        }
        #endregion

        #region Prepares to save
        /// <summary>
        /// Builds the 20-byte block sent by SaveDeviceData: byte 1 holds the length 20, byte 2
        /// holds type 0x40, which ParseDeviceData accepts, and the serial number goes to bytes 6 to
        /// 11. Bytes 12 to 17 stay zero, and the checksum of bytes 0 to 17 is stored high byte
        /// first in 18 and 19.
        /// </summary>
        private List<byte> PrepareDeviceData()
        {
            List<byte> dev = new List<byte>(20);
            for (byte i = 0; i < 20; i++)
            {
                dev.Add(0);
            }
            try
            {
                dev[0] = (byte)(0);
                dev[1] = (byte)(20);
                dev[2] = (byte)0x40;
                dev[3] = (byte)(0);
                //Serial num and version
                byte[] ser_ver = new byte[6];

                if (!string.IsNullOrEmpty(this.SerialNum))
                {
                    // A serial number longer than six ASCII bytes is cut to six; a shorter one
                    // leaves the remaining bytes zero.
                    ser_ver = Encoding.ASCII.GetBytes(Shared.ReplaceNonPrintableCharacters(this.SerialNum, string.Empty));
                    for (int i = 0; i < 6; i++)
                    {
                        if (i >= ser_ver.Length)
                            break;
                        dev[i + 6] = ser_ver[i];
                    }
                }

                // UInt16 sum over the first 18 bytes; the same value is recomputed as a short in
                // SaveDeviceData, giving the same two bytes.
                UInt16 Sum = 0;
                for (int i = 0; i < (dev.Count - 2); i++)
                    Sum += dev[i];

                dev[18] = (byte)((Sum >> 8) & 0xFF);
                dev[19] = (byte)((Sum >> 0) & 0xFF);

                return dev;
            }
            catch
            {
                return dev;
            }

        }

        /// <summary>
        /// Inverse of ParseConfigData: starts from 256 zero bytes, packs every property into its
        /// offset, then stores the UInt16 sum of bytes 0 to 253 in 254 (high) and 255 (low). If
        /// anything throws, the list comes back with the bytes written so far and without the
        /// checksum.
        /// </summary>
        protected virtual List<byte> PrepareCfgData()
        {
            List<byte> dev = new List<byte>(256);
            for (int i = 0; i < 256; i++)
            {
                dev.Add(0);
            }
            try
            {

                dev[00] = this.TypeOfSerialCom;

                byte cat = (byte)(this.ForceSendingPriorityMsg ? 1 : 0);
                // ZonesType shifted into bits 1 to 6; values 0 to 63 round-trip, and higher bits
                // would spill into bit 7 beside RotateZones.
                cat |= (byte)(this.ZonesType << 1);
                cat |= (byte)(this.RotateZones ? 0x80 : 0);

                dev[01] = cat;

                byte rtp = this.RadioTlgPeriod;
                // Round trip with ParseConfigData: index 0 is written as 1 and read back as 0, 1
                // as 2 and back to 1, 2 as 4 and back to 2.
                switch (rtp)
                {
                    case 1: dev[02] = (byte)(2); break;
                    case 2: dev[02] = (byte)(4); break;
                    default: dev[02] = (byte)(1); break;
                }
                for (int i = 0; i < 8; i++)
                {
                    if (this.Inputs[24 + i].IsChecked)
                        dev[03] |= (byte)(1 << i);
                    if (this.Inputs[16 + i].IsChecked)
                        dev[04] |= (byte)(1 << i);
                    if (this.Inputs[8 + i].IsChecked)
                        dev[05] |= (byte)(1 << i);
                    if (this.Inputs[0 + i].IsChecked)
                        dev[06] |= (byte)(1 << i);
                    if (this.Inputs[24 + i].State == 1)
                        dev[07] |= (byte)(1 << i);
                    if (this.Inputs[16 + i].State == 1)
                        dev[08] |= (byte)(1 << i);
                    if (this.Inputs[8 + i].State == 1)
                        dev[09] |= (byte)(1 << i);
                    if (this.Inputs[0 + i].State == 1)
                        dev[10] |= (byte)(1 << i);
                }

                //turn on number in Status by suitable mask
                for (int i = 0; i < 4; i++)
                {
                    if (Channels[i].IsActive)
                        dev[11] |= (byte)(1 << i);
                    dev[12 + i] = this.Channels[i].Freq;
                    dev[16 + i] = this.Channels[i].ObjNum;
                    dev[20 + i] = this.Channels[i].NetNum;
                    if (this.Channels[i].AlarmOnly)
                        dev[24] |= (byte)(1 << i);
                }



                byte[] communication_PIN = new byte[8];

                if (!string.IsNullOrEmpty(this.PIN))
                {
                    communication_PIN = Encoding.ASCII.GetBytes(Shared.ReplaceNonPrintableCharacters(this.PIN, string.Empty));
                    for (int i = 0; i < 8; i++)
                    {
                        if (i >= communication_PIN.Length)
                            break;
                        dev[i + 25] = communication_PIN[i];
                    }
                }

                if (!string.IsNullOrEmpty(this.IP))
                {

                    if (this.IP.Contains('.'))
                    {
                        string[] lan_ip = this.IP.Split('.');
                        if (lan_ip.Length == 4)
                        {
                            int ipPos = 33;
                            int temp = 0;
                            foreach (var part in lan_ip)
                            {
                                if (int.TryParse(part.ToString(), out temp))
                                {
                                    byte[] bytes = BitConverter.GetBytes(temp);
                                    dev[ipPos++] = bytes[0];
                                }
                            }
                        }
                    }
                }

                // Low byte at 37 and high byte at 38, matching the little-endian read in
                // ParseConfigData.
                dev[37] = (byte)this.TransmitterAdress;
                dev[38] = (byte)(this.TransmitterAdress >> 8);

                //apn
                if (!string.IsNullOrEmpty(this.APN))
                {
                    // communication_PIN is reused as scratch space for each text field. Text
                    // longer than the field width is cut, and a full field is written without any
                    // terminator.
                    communication_PIN = Encoding.ASCII.GetBytes(Shared.ReplaceNonPrintableCharacters(this.APN, string.Empty));
                    for (int i = 0; i < 21; i++)
                    {
                        if (i >= communication_PIN.Length)
                            break;
                        dev[i + 39] = communication_PIN[i];
                    }
                }

                //phonenumbers
                if (!string.IsNullOrEmpty(this.PhoneNumber[0]))
                {
                    communication_PIN = Encoding.ASCII.GetBytes(Shared.ReplaceNonPrintableCharacters(this.PhoneNumber[0], string.Empty));
                    for (int i = 0; i < 13; i++)
                    {
                        if (i >= communication_PIN.Length)
                            break;
                        dev[i + 60] = communication_PIN[i];
                    }
                }
                if (!string.IsNullOrEmpty(this.PhoneNumber[1]))
                {
                    communication_PIN = Encoding.ASCII.GetBytes(Shared.ReplaceNonPrintableCharacters(this.PhoneNumber[1], string.Empty));
                    for (int i = 0; i < 13; i++)
                    {
                        if (i >= communication_PIN.Length)
                            break;
                        dev[i + 73] = communication_PIN[i];
                    }
                }
                if (!string.IsNullOrEmpty(this.PhoneNumber[2]))
                {
                    communication_PIN = Encoding.ASCII.GetBytes(Shared.ReplaceNonPrintableCharacters(this.PhoneNumber[2], string.Empty));
                    for (int i = 0; i < 13; i++)
                    {
                        if (i >= communication_PIN.Length)
                            break;
                        dev[i + 86] = communication_PIN[i];
                    }
                }
                if (!string.IsNullOrEmpty(this.PhoneNumber[3]))
                {
                    communication_PIN = Encoding.ASCII.GetBytes(Shared.ReplaceNonPrintableCharacters(this.PhoneNumber[3], string.Empty));
                    for (int i = 0; i < 13; i++)
                    {
                        if (i >= communication_PIN.Length)
                            break;
                        dev[i + 99] = communication_PIN[i];
                    }
                }
                dev[112] = this.GPRSTestTlgPeriod;
                dev[113] = this.GPRSBckPeriod;

                if (this.USEINTERNALMAC)
                {
                    dev[114] = (byte)1;
                }
                else
                    dev[114] = (byte)0;
                // Shorter or longer text is padded on the left with zeros before hex conversion.
                // Example: ABC becomes 000000000ABC. Only the first six converted bytes are
                // copied.
                string mac = this.MACADDRESS;
                if (mac.Length != 12)
                    mac = mac.PadLeft(12, '0');
                communication_PIN = new byte[6];
                communication_PIN = Shared.HexNumStringToByteArray(mac);
                for (int i = 0; i < 6; i++)
                {
                    if (i >= communication_PIN.Length)
                        break;
                    dev[i + 115] = communication_PIN[i];
                }

                if (!string.IsNullOrEmpty(this.LANIPNET))
                {
                    // LAN addresses use IPstringToArray, which writes 0 for any part that is not a
                    // valid byte and keeps four positions.
                    communication_PIN = IPstringToArray(Shared.ReplaceNonPrintableCharacters(this.LANIPNET, string.Empty));
                    for (int i = 0; i < 4; i++)
                    {
                        if (i >= communication_PIN.Length)
                            break;
                        dev[i + 121] = communication_PIN[i];
                    }
                }

                // Enum value to int and then to byte; ParseConfigData casts the byte back.
                dev[125] = (byte)(int)this.LANNETMASK;
                dev[126] = (byte)this.LANPORTNET;
                dev[127] = (byte)(this.LANPORTNET >> 8);
                if (!string.IsNullOrEmpty(this.LANDHCP))
                {
                    communication_PIN = Encoding.ASCII.GetBytes(Shared.ReplaceNonPrintableCharacters(this.LANDHCP, string.Empty));
                    for (int i = 0; i < 15; i++)
                    {
                        if (i >= communication_PIN.Length)
                            break;
                        dev[i + 128] = communication_PIN[i];
                    }
                }
                if (!string.IsNullOrEmpty(this.LANGATE))
                {
                    communication_PIN = IPstringToArray(Shared.ReplaceNonPrintableCharacters(this.LANGATE, string.Empty));
                    for (int i = 0; i < 4; i++)
                    {
                        if (i >= communication_PIN.Length)
                            break;
                        dev[i + 143] = communication_PIN[i];
                    }
                }
                if (!string.IsNullOrEmpty(this.LANIPPCO))
                {
                    communication_PIN = IPstringToArray(Shared.ReplaceNonPrintableCharacters(this.LANIPPCO, string.Empty));
                    for (int i = 0; i < 4; i++)
                    {
                        if (i >= communication_PIN.Length)
                            break;
                        dev[i + 147] = communication_PIN[i];
                    }
                }
                dev[151] = (byte)this.LANPORTPCO;
                dev[152] = (byte)(this.LANPORTPCO >> 8);

                dev[153] = this.LANWAIT;
                dev[154] = this.LANUDR;
                dev[155] = this.LANZALUDRZ;
                dev[156] = this.LANZTRATA;

                if (this.OutputsManaged)
                {
                    dev[157] = (byte)1;
                }
                else
                    dev[157] = (byte)0;
                dev[158] = this.SelectedPathMain;
                dev[159] = this.SelectedPathBackup;

                if (this.DisableSendingExtInfo)
                {
                    dev[160] = (byte)1;
                }
                else
                    dev[160] = (byte)0;

                dev[161] = this.TimeToCompleteIn5;
                dev[162] = this.TimeToCompleteIn9;

                if (this.SendSMRCounter)
                {
                    dev[163] = (byte)1;
                }
                else
                    dev[163] = (byte)0;
                // Byte 164 is always written as zero and never read by ParseConfigData.
                dev[164] = (byte)0;
                dev[165] = this.ExtraTimeForZDP;
                dev[166] = this.SelectedMobileType;

                // Covers bytes 0 to 253 only, so the checksum never includes itself. The same
                // comparison runs in ParseConfigData.
                UInt16 Sum = 0; // without STX and Sum light byte
                for (int i = 0; i < (dev.Count - 2); i++)
                    Sum += dev[i];

                dev[254] = (byte)((Sum >> 8) & 0xFF);
                dev[255] = (byte)((Sum >> 0) & 0xFF);
            }
            catch { }
            return dev;
        }
        #endregion

        #region Input and parsing metod for settings
        private byte[] IPstringToArray(string ipstr)
        {
            byte[] result = new byte[]
                {
                    0,
                    0,
                    0,
                    0
                };
            try
            {
                string[] s = ipstr.Split('.');
                if (s.Length == 4)
                {
                    byte temp = 0;
                    for (byte i = 0; i < 4; i++)
                    {
                        if (byte.TryParse(s[i], out temp))
                        {
                            result[i] = temp;
                        }
                        else
                            result[i] = 0;
                    }
                }
                return result;
            }
            catch { return result; }
        }

        /// <summary>
        /// Filled only from ParseDeviceData and cleared by CreateDefaultValues; PrepareDeviceData
        /// leaves its bytes zero.
        /// </summary>
        public string Version
        {
            get
            {
                return this.version;
            }
            set
            {
                if (this.version != value)
                {
                    this.version = value;
                    OnPropertyChanged("Version");
                }
            }
        }

        /// <summary>
        /// Stored unchanged in image byte 0 and read back from the same byte.
        /// </summary>
        public byte TypeOfSerialCom
        {
            get
            {
                return this.typeOfSerialCom;
            }
            set
            {
                if (this.typeOfSerialCom != value)
                {
                    this.typeOfSerialCom = value;
                    OnPropertyChanged("TypeOfSerialCom");
                }
            }
        }

        /// <summary>
        /// 0 - 8 aktivnich zon od cisla 24
        /// 1 - 8 aktivnich zon od cisla 16
        /// 2 - 8 aktivnich zon od cisla 8
        /// 3 - 8 aktivnich zon od cisla 0
        /// </summary>
        public byte ZonesType
        {
            get
            {
                return this.zonesType;
            }
            set
            {
                if (this.zonesType != value)
                {
                    this.zonesType = value;
                    OnPropertyChanged("ZonesType");
                }
            }
        }

        /// <summary>
        /// Packed into bit 7 of image byte 1 together with ForceSendingPriorityMsg and ZonesType.
        /// </summary>
        public bool RotateZones
        {
            get
            {
                return this.rotateZones;
            }
            set
            {
                if (this.rotateZones != value)
                {
                    this.rotateZones = value;
                    OnPropertyChanged("RotateZones");
                }
            }
        }    

        public bool ForceSendingPriorityMsg
        {
            get
            {
                return this.forceSendingPriorityMsg;
            }
            set
            {
                if (this.forceSendingPriorityMsg != value)
                {
                    this.forceSendingPriorityMsg = value;
                    OnPropertyChanged("ForceSendingPriorityMsg");                    
                }
            }
        }

        /// <summary>
        /// 0 - 60s
        /// 1 - 120s
        /// 2 - 240s
        /// </summary>
        public byte RadioTlgPeriod
        {
            get
            {
                return this.radioTlgPeriod;
            }
            set
            {
                if (this.radioTlgPeriod != value)
                {
                    this.radioTlgPeriod = value;
                    this.OnPropertyChanged("RadioTlgPeriod");
                }
            }
        }

        /// <summary>
        /// Image byte 161; TimeToCompleteIn9 is byte 162, and both default to 0.
        /// </summary>
        public byte TimeToCompleteIn5
        {
            get
            {
                return this.timeToCompleteIn5;
            }
            set
            {
                if (this.timeToCompleteIn5 != value)
                {
                    this.timeToCompleteIn5 = value;
                    this.OnPropertyChanged("TimeToCompleteIn5");
                }
            }
        }

        public byte TimeToCompleteIn9
        {
            get
            {
                return this.timeToCompleteIn9;
            }
            set
            {
                if (this.timeToCompleteIn9 != value)
                {
                    this.timeToCompleteIn9 = value;
                    this.OnPropertyChanged("TimeToCompleteIn9");
                }
            }
        }

        /// <summary>
        /// Image byte 165, after the reserved byte 164.
        /// </summary>
        public byte ExtraTimeForZDP
        {
            get
            {
                return this.extraTimeForZDP;
            }
            set
            {
                if (this.extraTimeForZDP != value)
                {
                    this.extraTimeForZDP = value;
                    this.OnPropertyChanged("ExtraTimeForZDP");
                }
            }
        }

        /// <summary>
        /// Holds 32 inputs. The setter raises a change without comparing values, and the parser and
        /// builder index 0 to 31 directly.
        /// </summary>
        private ObservableCollectionEx<Inputs> inputs;
        public ObservableCollectionEx<Inputs> Inputs
        {
            get
            {
                return this.inputs;
            }
            set
            {
                this.inputs = value;
                this.OnPropertyChanged("Inputs");
            }
        }

        /// <summary>
        /// Creates the collection on first use, so CreateDefaultValues can call it right after
        /// assigning a new collection or with none present.
        /// </summary>
        private void AddInputs(byte number, int state, bool isChecked)
        {
            if (this.Inputs == null)
                this.Inputs = new ObservableCollectionEx<Inputs>();
            this.inputs.Add(new Inputs(number, state, isChecked));
        }

        /// <summary>
        /// Holds four channels, indexed 0 to 3 by both ParseConfigData and PrepareCfgData.
        /// </summary>
        private ObservableCollectionEx<Channel> channels;
        public ObservableCollectionEx<Channel> Channels
        {
            get
            {
                return this.channels;
            }
            set
            {
                this.channels = value;
                this.OnPropertyChanged("Channels");
            }
        }

        /// <summary>
        /// Same lazy creation as AddInputs, with the values passed in the order number, freq,
        /// isActive, netNum, objNum and alarmOnly.
        /// </summary>
        private void AddChannels(byte number, byte freq, bool isActive, byte netNum, byte objNum, bool alarmOnly)
        {
            if (Channels == null)
                Channels = new ObservableCollectionEx<Channel>();
            this.channels.Add(new Channel(number, freq, isActive, netNum, objNum, alarmOnly));
        }

        private string pin = string.Empty;
        /// <summary>
        /// The setter raises a change on every assignment, even with the same text; the value is
        /// written to image bytes 25 to 32.
        /// </summary>
        public string PIN
        {
            get
            {
                return pin;
            }
            set
            {
                this.pin = value;
                this.OnPropertyChanged("PIN");
            }
        }
        private string ip = "0.0.0.0";
        public string IP
        {
            get
            {
                return this.ip;
            }
            set
            {
                this.ip = value;
                this.OnPropertyChanged("IP");
            }
        }

        private ushort transmitterAdress;
        /// <summary>
        /// Uint16
        /// 0 - 65535
        /// </summary>
        public ushort TransmitterAdress
        {
            get
            {
                return this.transmitterAdress;
            }
            set
            {
                if (this.transmitterAdress != value)
                {
                    this.transmitterAdress = value;
                    this.OnPropertyChanged("TransmitterAdress");
                }
            }
        }

        private string apn = string.Empty;
        public string APN
        {
            get
            {
                return this.apn;
            }
            set
            {
                this.apn = value;
                this.OnPropertyChanged("APN");
            }
        }

        private ObservableCollectionEx<string> phoneNumber;
        /// <summary>
        /// Four entries created by CreateDefaultValues; entries 0 to 3 map to image offsets 60, 73,
        /// 86 and 99, 13 bytes each.
        /// </summary>
        public ObservableCollectionEx<string> PhoneNumber
        {
            get
            {
                return this.phoneNumber;
            }
            set
            {
                this.phoneNumber = value;
                this.OnPropertyChanged("PhoneNumber");
            }
        }
        /// <summary>
        /// 0 - bez prenosu, 60 ... 0
        /// </summary>
        private byte gPRSTestTlgPeriod;
        /// <summary>
        /// Raw value of image byte 112, 4 after CreateDefaultValues.
        /// </summary>
        public byte GPRSTestTlgPeriod
        {
            get
            {
                return this.gPRSTestTlgPeriod;
            }
            set
            {
                if (this.gPRSTestTlgPeriod != value)
                {
                    this.gPRSTestTlgPeriod = value;
                    this.OnPropertyChanged("GPRSTestTlgPeriod");
                }
            }
        }

        /// <summary>
        /// 1 - primární komunikační cesta, 30 ... 10 min
        /// 2 - sekundární komunikační cesta,60 ... 10min
        /// </summary>
        private byte gPRSBckPeriod;
        /// <summary>
        /// Raw value of image byte 113, 20 after CreateDefaultValues.
        /// </summary>
        public byte GPRSBckPeriod
        {
            get
            {
                return this.gPRSBckPeriod;
            }
            set
            {
                if (this.gPRSBckPeriod != value)
                {
                    this.gPRSBckPeriod = value;
                    this.OnPropertyChanged("GPRSBckPeriod");
                }
            }
        }

        private bool sendSMRCounter;
        /// <summary>
        /// Written as 1 or 0 to image byte 163; only the value 1 reads back as true.
        /// </summary>
        public bool SendSMRCounter
        {
            get
            {
                return this.sendSMRCounter;
            }
            set
            {
                if (this.sendSMRCounter != value)
                {
                    this.sendSMRCounter = value;
                    this.OnPropertyChanged("SendSMRCounter");
                }
            }
        }

        private string lanipnet;
        /// <summary>
        /// Written with IPstringToArray to image bytes 121 to 124; a failed parse when reading
        /// leaves the previous value.
        /// </summary>
        public string LANIPNET
        {
            get
            {
                return this.lanipnet;
            }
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
        /// <summary>
        /// Only the low 16 bits are written to bytes 126 and 127, so values above 65535 lose their
        /// high bits.
        /// </summary>
        public int LANPORTNET
        {
            get
            {
                return this.lanportnet;
            }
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
        /// Up to 15 ASCII bytes at image offset 128; longer text is cut.
        /// </summary>
        public string LANDHCP
        {
            get
            {
                return this.landhcp;
            }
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
        public string LANGATE
        {
            get
            {
                return this.langate;
            }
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
        public string LANIPPCO
        {
            get
            {
                return this.lanippco;
            }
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
        public int LANPORTPCO
        {
            get
            {
                return this.lanportpco;
            }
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
        /// Image byte 114: 1 when true, 0 when false, and only 0x01 reads back as true.
        /// </summary>
        public bool USEINTERNALMAC
        {
            get
            {
                return this.useinternalmac;
            }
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
        /// Stored as six two-character parts. The getter rebuilds the full text from them, and the
        /// setter splits new text into them.
        /// </summary>
        public string MACADDRESS
        {
            get
            {
                // Rebuilt on every read, so edits made through MAC1 to MAC6 appear here and the
                // backing field is overwritten each time.
                this.macaddress = this.mac1 + this.mac2 + this.mac3 + this.mac4 + this.mac5 + this.mac6;
                return this.macaddress;
            }
            set
            {
                // Compared against the rebuilt text, so assigning the current value does nothing.
                if (this.MACADDRESS != value)
                {
                    this.macaddress = value;

                    // Any text that is not exactly 12 characters becomes all zeros. Example: 1A2B
                    // clears the address.
                    if (this.macaddress.Length != 12)
                    {
                        this.macaddress = "000000000000";
                    }
                    this.mac1 = this.macaddress.Substring(0, 2);
                    this.mac2 = this.macaddress.Substring(2, 2);
                    this.mac3 = this.macaddress.Substring(4, 2);
                    this.mac4 = this.macaddress.Substring(6, 2);
                    this.mac5 = this.macaddress.Substring(8, 2);
                    this.mac6 = this.macaddress.Substring(10, 2);

                    // Notices go out for the six parts, which are what the UI binds to; no notice
                    // is raised for MACADDRESS itself.
                    this.OnPropertyChanged("MAC1");
                    this.OnPropertyChanged("MAC2");
                    this.OnPropertyChanged("MAC3");
                    this.OnPropertyChanged("MAC4");
                    this.OnPropertyChanged("MAC5");
                    this.OnPropertyChanged("MAC6");
                }
            }
        }

        private string mac1 = "00";
        /// <summary>
        /// Each part is expected to hold two hex characters; a part of another length changes the
        /// length of MACADDRESS, which PrepareCfgData then pads.
        /// </summary>
        public string MAC1
        {
            get
            {
                return this.mac1;
            }
            set
            {
                if (this.mac1 != value)
                {
                    this.mac1 = value;
                    this.OnPropertyChanged("MAC1");
                }
            }
        }

        private string mac2 = "00";
        public string MAC2
        {
            get
            {
                return this.mac2;
            }
            set
            {
                if (this.mac2 != value)
                {
                    this.mac2 = value;
                    this.OnPropertyChanged("MAC2");
                }
            }
        }

        private string mac3 = "00";
        public string MAC3
        {
            get
            {
                return this.mac3;
            }
            set
            {
                if (this.mac3 != value)
                {
                    this.mac3 = value;
                    this.OnPropertyChanged("MAC3");
                }
            }
        }

        private string mac4 = "00";
        public string MAC4
        {
            get
            {
                return this.mac4;
            }
            set
            {
                if (this.mac4 != value)
                {
                    this.mac4 = value;
                    this.OnPropertyChanged("MAC4");
                }
            }
        }

        private string mac5 = "00";
        public string MAC5
        {
            get
            {
                return this.mac5;
            }
            set
            {
                if (this.mac5 != value)
                {
                    this.mac5 = value;
                    this.OnPropertyChanged("MAC5");
                }
            }
        }

        private string mac6 = "00";
        public string MAC6
        {
            get
            {
                return this.mac6;
            }
            set
            {
                if (this.mac6 != value)
                {
                    this.mac6 = value;
                    this.OnPropertyChanged("MAC6");
                }
            }
        }

        private byte lanudr;
        /// <summary>
        /// Image byte 154. The Ethernet block of CreateDefaultValues sets it to 4, overriding the 0
        /// assigned earlier there.
        /// </summary>
        public byte LANUDR
        {
            get
            {
                return this.lanudr;
            }
            set
            {
                if (this.lanudr != value)
                {
                    this.lanudr = value;
                    this.OnPropertyChanged("LANUDR");
                }
            }
        }

        private byte lanwait;
        public byte LANWAIT
        {
            get
            {
                return this.lanwait;
            }
            set
            {
                if (this.lanwait != value)
                {
                    this.lanwait = value;
                    this.OnPropertyChanged("LANWAIT");
                }
            }
        }

        private byte lanzaludrz;
        /// <summary>
        /// Image byte 155, 120 after CreateDefaultValues.
        /// </summary>
        public byte LANZALUDRZ
        {
            get
            {
                return this.lanzaludrz;
            }
            set
            {
                if (this.lanzaludrz != value)
                {
                    this.lanzaludrz = value;
                    this.OnPropertyChanged("LANZALUDRZ");
                }
            }
        }

        private byte lanztrata;
        public byte LANZTRATA
        {
            get
            {
                return this.lanztrata;
            }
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
        /// Image byte 125, DefaultByClassIP after CreateDefaultValues.
        /// </summary>
        public SubnetMaskEnum LANNETMASK
        {
            get
            {
                return this.lannetmask;
            }
            set
            {
                if (this.lannetmask != value)
                {
                    this.lannetmask = value;
                    this.OnPropertyChanged("LANNETMASK");
                }
            }
        }

        private bool outputsManaged;
        /// <summary>
        /// Image byte 157; only the value 1 reads back as true.
        /// </summary>
        public bool OutputsManaged
        {
            get
            {
                return this.outputsManaged;
            }
            set
            {
                if (this.outputsManaged != value)
                {
                    this.outputsManaged = value;
                    this.OnPropertyChanged("OutputsManaged");
                }
            }
        }

        private bool disableSendingExtInfo;
        /// <summary>
        /// Image byte 160; unlike the other flags, any nonzero byte reads back as true.
        /// </summary>
        public bool DisableSendingExtInfo // Must be Input
        {
            get
            {
                return this.disableSendingExtInfo;
            }
            set
            {
                if (this.disableSendingExtInfo != value)
                {
                    this.disableSendingExtInfo = value;
                    this.OnPropertyChanged("DisableSendingExtInfo");
                }
            }
        }

        private byte selectedPathMain;
        /// <summary>
        /// Image byte 158; SelectedPathBackup is byte 159, and both default to 0.
        /// </summary>
        public byte SelectedPathMain
        {
            get
            {
                return this.selectedPathMain;
            }
            set
            {
                if (this.selectedPathMain != value)
                {
                    this.selectedPathMain = value;
                    this.OnPropertyChanged("SelectedPathMain");
                }
            }
        }

        private byte selectedPathBackup;
        public byte SelectedPathBackup
        {
            get
            {
                return this.selectedPathBackup;
            }
            set
            {
                if (this.selectedPathBackup != value)
                {
                    this.selectedPathBackup = value;
                    this.OnPropertyChanged("SelectedPathBackup");
                }
            }
        }

        private byte selectedMobileType;
        /// <summary>
        /// Image byte 166, 0x04 after CreateDefaultValues.
        /// </summary>
        public byte SelectedMobileType
        {
            get
            {
                return selectedMobileType;
            }
            set
            {
                if (this.selectedMobileType != value)
                {
                    this.selectedMobileType = value;
                    this.OnPropertyChanged("SelectedMobileType");
                }
            }
        }
        #endregion

        #region Configuration
        /// <summary>
        /// Metoda pro vytvoření defaultních hodnot 
        /// </summary>
        /// <param name="isInitialisation">Defaultní vhodnoty sa vytvoří pri true poprvé</param>
        public void CreateDefaultValues(bool isInitialisation)
        {
            // Passing true builds the collections: 32 inputs, 4 channels and 4 phone numbers.
            // Passing false resets the items already there, so it requires an earlier call with
            // true, which the constructor makes.
            if (isInitialisation)
            {
                this.Inputs = new ObservableCollectionEx<Inputs>();
                // Inputs are numbered 1 to 32 but stored at indexes 0 to 31, the indexes the image
                // code uses.
                for (int i = 1; i < 33; i++)
                    this.AddInputs((byte)i, 0, true);

                this.Channels = new ObservableCollectionEx<Channel>();
                for (int i = 1; i < 5; i++)
                    this.AddChannels((byte)i, 0, false, 0, 0, false);

                this.PhoneNumber = new ObservableCollectionEx<string>();
                this.PhoneNumber.Add(string.Empty);
                this.PhoneNumber.Add(string.Empty);
                this.PhoneNumber.Add(string.Empty);
                this.PhoneNumber.Add(string.Empty);
            }
            else
            {
                for (int i = 0; i < 32; i++)
                {
                    Inputs[i].State = 0;
                    Inputs[i].IsChecked = true;
                }
                for (int i = 0; i < 4; i++)
                {
                    Channels[i].Freq = 0;
                    Channels[i].IsActive = false;
                    Channels[i].NetNum = 0;
                    Channels[i].ObjNum = 0;
                    Channels[i].AlarmOnly = false;
                }
                PhoneNumber[0] = string.Empty;
                PhoneNumber[1] = string.Empty;
                PhoneNumber[2] = string.Empty;
                PhoneNumber[3] = string.Empty;
            }
            // Scalar defaults are applied in both modes. Version is cleared, but SerialNum is not.
            this.Version = string.Empty;
            this.TypeOfSerialCom = 0;
            this.ZonesType = 0;
            this.RotateZones = false;
            this.ForceSendingPriorityMsg = true;
            // Index 1 is written to image byte 2 as 2.
            this.RadioTlgPeriod = 1;
            this.PIN = string.Empty;
            this.IP = "0.0.0.0";
            this.TransmitterAdress = 0;
            this.APN = string.Empty;
            this.GPRSTestTlgPeriod = 4;
            this.GPRSBckPeriod = 20;
            this.SendSMRCounter = false;
            this.LANIPNET = string.Empty;
            this.LANPORTNET = 0;
            this.USEINTERNALMAC = true;
            this.MACADDRESS = "000000000000";
            this.LANDHCP = string.Empty;
            this.LANGATE = string.Empty;
            this.LANIPPCO = string.Empty;
            this.LANPORTPCO = 0;
            this.LANUDR = 0x00;
            this.LANWAIT = 0x00;
            this.LANZALUDRZ = 0x00;
            this.LANZTRATA = 0x00;
            this.LANNETMASK = SubnetMaskEnum.DefaultByClassIP;
            this.OutputsManaged = false;
            this.SelectedPathMain = 0;
            this.SelectedPathBackup = 0;
            this.SelectedMobileType = 0x04;
            this.DisableSendingExtInfo = false;
            this.TimeToCompleteIn5 = 0;
            this.TimeToCompleteIn9 = 0;
            this.ExtraTimeForZDP = 0;

            //Ethernet
            this.LANPORTNET = this.LANPORTPCO = 1501;

            this.LANIPPCO = this.LANIPNET = "0.0.0.0";

            this.LANGATE = "0.0.0.0";

            this.LANDHCP = "STX23LAN";

            // Has no effect by now, because the rebuilt MACADDRESS is already twelve zeros.
            this.MACADDRESS = "000000000000";

            this.USEINTERNALMAC = true;

            LANZTRATA = LANUDR = (byte)4;

            LANZALUDRZ = (byte)120;
        }
        #endregion

        #region Keyboard Input methods
        /// <summary>
        /// Blocks typing once the caret is at or beyond length, and otherwise blocks any text
        /// containing a non-digit. The check uses the caret position, not the text length.
        /// </summary>
        public void PreviewTextInputNumberLenght(int length, TextCompositionEventArgs e)
        {
            if (((TextBox)e.Source).SelectionStart >= length)
            {
                e.Handled = true;
            }
            else
            {
                Regex regex = new Regex("[^0-9]+");
                e.Handled = regex.IsMatch(e.Text);
            }
        }

        /// <summary>
        /// The form the STX23A and STX23A_LAN views call; the box is the event's source.
        /// </summary>
        public void PreviewTextInputNumberLenght(TextBox obj, int length, TextCompositionEventArgs e)
        {
            // Forwards to the overload above, so both forms block the same input.
            PreviewTextInputNumberLenght(length, e);
        }

        /// <summary>
        /// Builds the text as it would look after the keystroke and blocks it unless it parses as
        /// an int from 0 to val. Without a selection the new text is appended at the end; with one,
        /// string.Replace puts e.Text in place of the selected text. Example: val 255, text 25,
        /// typing 6 gives 256, which is blocked.
        /// </summary>
        public void PreviewTextInputNumberVal(TextBox obj, int val, TextCompositionEventArgs e)
        {
            Regex regex = new Regex("[^0-9]+");
            bool set_handle_to_true = false;

            if (regex.IsMatch(e.Text))
            {
                e.Handled = true;
            }
            else
            {
                int resultValue = 0;
                string selectedTextByUser = obj.SelectedText;
                string completeAfterText = obj.Text + e.Text;

                if (!string.IsNullOrEmpty(selectedTextByUser))
                    completeAfterText = obj.Text.Replace(selectedTextByUser, e.Text);

                if (int.TryParse(completeAfterText, out resultValue))
                {
                    if (resultValue < 0 || resultValue > val)
                        set_handle_to_true = true;
                }
                else
                    set_handle_to_true = true;

                e.Handled = set_handle_to_true;
            }
        }

        public void PreviewTextInputIP(TextCompositionEventArgs e)
        {
            // Input passes when every character is in the bracketed class, which includes the
            // digits and the dot.
            Regex regex = new Regex("[^0-9|^.]+");
            e.Handled = regex.IsMatch(e.Text);
        }

        public void PreviewTextInputNonDiacritics(TextBox obj, TextCompositionEventArgs e)
        {
            // Blocking is decided entirely by Shared.IsNonPrintableCharOrCharWithDiacrt on the
            // typed text.
            e.Handled = Shared.IsNonPrintableCharOrCharWithDiacrt(e.Text);
        }

        public void PreviewTextInputLenght(TextBox obj, int length, TextCompositionEventArgs e)
        {
            // Limits only the caret position; any characters are allowed before it.
            if (((TextBox)e.Source).SelectionStart >= length)
            {
                e.Handled = true;
            }
        }

        public void PreviewTextHex(TextBox obj, int length, TextCompositionEventArgs e)
        {
            if (((TextBox)e.Source).SelectionStart >= length)
            {
                e.Handled = true;
            }
            else
            {
                // Only uppercase A to F pass among letters, so lowercase hex digits are blocked.
                Regex regex = new Regex("[^0-9|^A-F]+");
                e.Handled = regex.IsMatch(e.Text);
            }
        }

        public void PreviewTextHex_19AF(TextBox obj, int length, TextCompositionEventArgs e)
        {
            if (((TextBox)e.Source).SelectionStart >= length)
            {
                e.Handled = true;
            }
            else
            {
                // Same as PreviewTextHex, except the digit 0 is left out of the class.
                Regex regex = new Regex("[^1-9|^A-F]+");
                e.Handled = regex.IsMatch(e.Text);
            }
        }

        public void PreviewTextWithA(TextBox obj, int length, TextCompositionEventArgs e)
        {
            if (((TextBox)e.Source).SelectionStart >= length)
            {
                e.Handled = true;
            }
            else
            {
                // Digits and uppercase A pass; other letters are blocked.
                Regex regex = new Regex("[^0-9|^A]+");
                e.Handled = regex.IsMatch(e.Text);
            }
        }
        #endregion

        #region Terminal
        /// <summary>
        /// Set for each terminal start; StopTerminalThread ends it through receivingFinished
        /// instead of through this reference.
        /// </summary>
        private Thread terminalThread;
        /// <summary>
        /// Metoda pro vytvoření vlákna pro terminál.
        /// </summary>
        public void StartTerminalThread()
        {
            // The port is opened with the same fixed settings as the exchanges, so the terminal
            // and an exchange share ComPort.Instance.
            ComPort.Instance.SetCom(Comm, int.Parse(BaudRate), System.IO.Ports.Parity.None, 8, System.IO.Ports.StopBits.One, LogDlg);
            ComPort.Instance.Open();

            if (ComPort.Instance.IsOpen())
            {
                // Cleared before the thread starts so that its loop runs at least once.
                this.receivingFinished = false;

                terminalThread = new Thread(() => TerminalThread());
                terminalThread.IsBackground = true;
                terminalThread.Start();
            }
            else
            {
                this.LogDlg("Nepodařilo se otevřít port " + Comm);
            }
        }

        /// <summary>
        /// Metoda pro nastavení flagu pro ukončení vlákna terminálu
        /// </summary>
        public void StopTerminalThread()
        {
            // The thread sees the flag within about 50 ms and then closes the port itself.
            this.receivingFinished = true;
        }

        /// <summary>
        /// Starts true, so TerminalThread exits at once unless StartTerminalThread cleared it.
        /// </summary>
        private bool receivingFinished = true;
        /// <summary>
        /// Logs each chunk received every 50 ms as text until stopped or until ComPort reports
        /// unusable data, then closes the port and ignores any error from doing so.
        /// </summary>
        private void TerminalThread()
        {
            while (!receivingFinished)
            {
                Thread.Sleep(50);

                byte[] data;
                bool useableData;
                data = ComPort.Instance.ReceivedSerial(out useableData);
                // Ends the loop after this pass; data read in the same pass is still logged.
                if (useableData == false)
                {
                    this.receivingFinished = true;
                }

                if (data != null && data.Length > 0)
                {

                    LogDlg(Shared.ToStringFromArray(data));
                }
            }

            // Always true once the loop ends, so the port is closed on every exit path.
            if (receivingFinished)
            {
                try
                {
                    ComPort.Instance.Close();
                }
                catch { }
            }
        }
        #endregion

        #region Events
        /// <summary>
        /// Raises the event for each handler separately. A handler whose target is a
        /// DispatcherObject owned by another thread is called on that dispatcher at DataBind
        /// priority, and any other handler is called directly. This lets exchange threads set bound
        /// properties.
        /// </summary>
        protected void OnPropertyChanged(string propName)
        {
            if (this.PropertyChanged != null)
            {
                foreach (PropertyChangedEventHandler propertyChanged in this.PropertyChanged.GetInvocationList())
                {
                    DispatcherObject dispatcherObject = propertyChanged.Target as DispatcherObject;
                    if ((dispatcherObject != null) && (!dispatcherObject.CheckAccess()))
                    {
                        // Dispatcher.Invoke waits until the UI thread has run the handler, so the
                        // exchange thread is held up until then.
                        dispatcherObject.Dispatcher.Invoke(DispatcherPriority.DataBind, propertyChanged, this, new object[] { new PropertyChangedEventArgs(propName) });
                    }
                    else
                    {
                        propertyChanged(this, new PropertyChangedEventArgs(propName));
                    }
                }
            }
        }
        #endregion
    }
}
