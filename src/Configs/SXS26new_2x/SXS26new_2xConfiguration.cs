/*
 * Holds the one shared configuration model for a single device type, binds it to a WPF editor, and
 * runs all serial traffic with that device. Bindable properties raise PropertyChanged, which is
 * sent to the UI dispatcher when needed, while background threads move the data. Download asks for
 * pages 0–17 one by one, joins them into 2304 bytes for BinParserConfiguration, then reads the
 * serial number. Upload cuts a 2304-byte image into eighteen 128-byte pages plus a 2-byte sum
 * page, and sends each page after the previous one is confirmed. Flash sends 256-byte firmware
 * pages after a handshake. SendData, ReceiveThread, Instance_MessageFromObjectResponse and
 * ResendingPageMethod pass the work along through shared fields such as SendNumberPage,
 * PartSendingList, requirementType and globalCounter, and each new transfer overwrites them.
 */
using System;
using System.Linq;

namespace Miviro.UniConfig.Configs.SXS26new_2x
{
    /// <summary>
    /// Built only through Instance. The constructor fills the defaults and creates the row
    /// collections, which later calls to CreateDefaultValues(false) index into by position.
    /// </summary>
    public sealed class SXS26new_2xConfiguration : System.ComponentModel.INotifyPropertyChanged, IConfig
    {
        /// <summary>
        /// Created on first use by Instance under instanceLock and never replaced, so Clear and
        /// every transfer work on this same object.
        /// </summary>
        private static SXS26new_2xConfiguration instance;
        private static readonly object instanceLock = new object();

        /// <summary>
        /// Port name handed to ComPort.Instance.SetCom at the start of every transfer and every
        /// terminal session.
        /// </summary>
        private string comm;
        /// <summary>
        /// Pause in milliseconds before each firmware part after the header in SendingFwPageMethod.
        /// It stays at the int default of 0 unless something sets it, and then parts go out back to
        /// back.
        /// </summary>
        private int defaultFlashFwCommunicationDelayMS;
        /// <summary>
        /// The whole log text. Worker threads append to it with +=, and each append raises
        /// PropertyChanged, which OnPropertyChanged may marshal to the UI thread.
        /// </summary>
        private string log;
        private bool deviceConnected;
        private double comProgress;
        private bool progressBarIsVisible;
        private string serialNum;
        /// <summary>
        /// Holds only the most recent reset thread. Earlier reset threads keep running until their
        /// own wait ends.
        /// </summary>
        private System.Threading.Thread resetStatusThread;
        /// <summary>
        /// Start time of the latest status change. Every ResetStatus thread reads this field on
        /// each poll.
        /// </summary>
        private System.DateTime now;
        private CommunicationStatusEnum communicationStatus;
        private bool isTerminalActive;
        private bool isReadOnly;
        /// <summary>
        /// Chooses which reply length ReceiveThread accepts and which branch
        /// Instance_MessageFromObjectResponse runs. Download, Upload, loadSerialNumFromDevice and
        /// SetSerNum set it before sending. Flash does not set it.
        /// </summary>
        private RequirementTypesEnum requirementType;
        /// <summary>
        /// Reference to the latest receive thread started by SendData. The threads are background
        /// threads and are not joined here.
        /// </summary>
        private System.Threading.Thread rxThread;
        /// <summary>
        /// Reference to the latest sending or resending thread. It is overwritten on each send.
        /// </summary>
        private System.Threading.Thread txThread;
        /// <summary>
        /// Goes out as the fourth byte of every frame head. It rises after each confirmed upload
        /// page and after each completed serial exchange, and as a byte it wraps from 255 back to
        /// 0.
        /// </summary>
        private byte globalCounter;
        /// <summary>
        /// The seven row collections are created once at initialisation. Only Codes and Zones are
        /// replaced later, by CreateDefaultValues(false).
        /// </summary>
        private ObservableCollectionEx<Contacts> contacts;
        private ObservableCollectionEx<Inputs> inputs;
        private ObservableCollectionEx<Inputs> inputsBalanced;
        private ObservableCollectionEx<Outputs> outputs;
        private ObservableCollectionEx<Objects> objects;
        private ObservableCollectionEx<Codes> codes;
        private ObservableCollectionEx<Zones> zones;
        private int? pin;
        private string heslo;
        private string idcislo;
        private int objekt1;
        private bool ezs;
        private bool central;
        private bool crypted;
        private bool outputsManaged;
        private int connection;
        private int selectedPathMain;
        private int selectedPathBackup1;
        private int selectedPathBackup2;
        private string lanipnet;
        private int lanportnet;
        private string landhcp;
        private string langate;
        private string lanippco;
        private int lanportpco;
        private bool useinternalmac;
        private string macaddress;
        /// <summary>
        /// The six two-character parts of the MAC address start at "00", so MACADDRESS reads as
        /// twelve zeros before anything is assigned.
        /// </summary>
        private string mac1 = "00";
        private string mac2 = "00";
        private string mac3 = "00";
        private string mac4 = "00";
        private string mac5 = "00";
        private string mac6 = "00";
        private int lanudr;
        private int lanwait;
        private int lanzaludrz;
        private int lanztrata;
        private Enums.SubnetMaskEnum lannetmask;
        private string apn;
        private string ipadr1;
        private int udrz;
        private int gprszaludrz;
        private string papjm;
        private string paphesl;
        private string cislo1;
        private int sit1;
        private int adresa1;
        private int test;
        private int smszaludrz;
        private bool nosendinfo;
        private bool testtlfline;
        private System.Threading.Thread terminalThread;
        /// <summary>
        /// Stop flag for TerminalThread. It starts true, StartTerminalThread clears it, and
        /// StopTerminalThread or a closed port sets it again.
        /// </summary>
        private bool receivingFinished = true;

        /// <summary>
        /// Double-checked locking. The outer test skips the lock once the object exists; the inner
        /// test makes sure that, of two threads that both saw null, only one builds the object.
        /// </summary>
        public static SXS26new_2xConfiguration Instance
        {
            get
            {
                if (instance == null)
                {
                    lock (instanceLock)
                    {
                        if (instance == null)
                        {
                            instance = new SXS26new_2xConfiguration();
                        }
                    }
                }

                return instance;
            }
        }

        /// <summary>
        /// Private, so Instance is the only way to get the object. Passing true creates the table
        /// collections and their fixed rows.
        /// </summary>
        private SXS26new_2xConfiguration()
        {
            CreateDefaultValues(true);
        }

        public Miviro.UniConfig.Enums.DeviceTypeEnum DeviceType { get { return Miviro.UniConfig.Enums.DeviceTypeEnum.SXS26new_2x; } }

        public bool FixedBaudRate { get { return true; } }

        /// <summary>
        /// The value is always "57600" and the setter throws away whatever it is given. The text is
        /// parsed with Int32.Parse each time the port is set up, so it must stay a plain number.
        /// </summary>
        public string BaudRate
        {
            get
            {
                return 57600.ToString();
            }

            set { }
        }

        /// <summary>
        /// The setter raises PropertyChanged only when the value really changes. Every bindable
        /// setter below follows this pattern, so assigning the same value twice gives one
        /// notification.
        /// </summary>
        public string Comm
        {
            get
            {
                return comm;
            }

            set
            {
                if (comm != value)
                {
                    comm = value;
                    OnPropertyChanged(nameof(Comm));
                }
            }
        }

        /// <summary>
        /// Read only by SendingFwPageMethod, before each part after the header. A change during a
        /// flash affects the pages that are still to be sent.
        /// </summary>
        public int DefaultFlashFwCommunicationDelayMS
        {
            get
            {
                return defaultFlashFwCommunicationDelayMS;
            }

            set
            {
                if (defaultFlashFwCommunicationDelayMS != value)
                {
                    defaultFlashFwCommunicationDelayMS = value;
                    OnPropertyChanged(nameof(DefaultFlashFwCommunicationDelayMS));
                }
            }
        }

        /// <summary>
        /// Set from the UI thread and from worker threads alike. Two threads appending at the same
        /// moment each read, join and store the whole string.
        /// </summary>
        public string Log
        {
            get
            {
                return log;
            }
            set
            {
                if (log != value)
                {
                    log = value;
                    OnPropertyChanged(nameof(Log));
                }
            }
        }

        /// <summary>
        /// Set true at the start of each transfer. It goes false on failure, on completion, and
        /// while ResendingPageMethod waits for a missing confirmation; a later confirmation sets it
        /// back.
        /// </summary>
        public bool DeviceConnected
        {
            get
            {
                return deviceConnected;
            }
            set
            {
                if (deviceConnected != value)
                {
                    deviceConnected = value;
                    OnPropertyChanged(nameof(DeviceConnected));
                }
            }
        }

        /// <summary>
        /// A percentage whose formula depends on the transfer: page × 100 / 17 on download, (page +
        /// 1) × 100 / 19 on upload, (page + 1) × 100 / part count on flash, and retry and waiting
        /// gauges in between.
        /// </summary>
        public double ComProgress
        {
            get
            {
                return comProgress;
            }
            set
            {
                if (comProgress != value)
                {
                    comProgress = value;
                    OnPropertyChanged(nameof(ComProgress));
                }
            }
        }

        /// <summary>
        /// Shown when a send path starts and hidden by whichever step ends the transfer, on success
        /// or on error.
        /// </summary>
        public bool ProgressBarIsVisible
        {
            get
            {
                return progressBarIsVisible;
            }
            set
            {
                if (progressBarIsVisible != value)
                {
                    progressBarIsVisible = value;
                    OnPropertyChanged(nameof(ProgressBarIsVisible));
                }
            }
        }

        /// <summary>
        /// Filled from the device reply in the serial-number branch of the response handler.
        /// SetSerNum sends it back to the device.
        /// </summary>
        public string SerialNum
        {
            get
            {
                return serialNum;
            }
            set
            {
                if (serialNum != value)
                {
                    serialNum = value;
                    OnPropertyChanged(nameof(SerialNum));
                }
            }
        }

        /// <summary>
        /// The open dialog offers .bin and .txt, the two FileTypes that Load handles.
        /// SaveFileFilter offers only .bin.
        /// </summary>
        public string LoadFileFilter
        {
            get
            {
                return "Konfigurační soubor (.bin)|*.bin|Konfigurační soubor (.txt)|*.txt";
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
        /// Any change to a value other than Unknown starts a ResetStatus thread. That thread sets
        /// the status back to Unknown after 10 s, so Success and Error are shown only briefly.
        /// </summary>
        public CommunicationStatusEnum CommunicationStatus
        {
            get
            {
                return communicationStatus;
            }

            set
            {
                // Setting the value it already holds neither notifies nor starts a reset thread.
                // Repeating Error during retries therefore does not restart the timer.
                if (communicationStatus != value)
                {
                    communicationStatus = value;
                    OnPropertyChanged(nameof(CommunicationStatus));

                    //reset status after time period
                    if (communicationStatus != CommunicationStatusEnum.Unknown)
                    {
                        // Setting Unknown starts no thread. This is what stops ResetStatus from
                        // starting itself again when it sets Unknown.
                        resetStatusThread = new System.Threading.Thread(() => ResetStatus()) { IsBackground = true };
                        resetStatusThread.Start();
                    }
                }
            }
        }

        /// <summary>
        /// Polls every 100 ms until 10 s have passed since the shared now field, then sets the
        /// status to Unknown. Because now is read again on each poll, a newer status change also
        /// extends the wait of threads that are already waiting. When they all finish, only the
        /// first Unknown assignment has any effect.
        /// </summary>
        private void ResetStatus()
        {
            now = System.DateTime.UtcNow;
            while (System.DateTime.UtcNow - now < System.TimeSpan.FromSeconds(10))
            {
                System.Threading.Thread.Sleep(100);
            }

            CommunicationStatus = CommunicationStatusEnum.Unknown;
        }

        public bool IsLocked { get; set; }

        /// <summary>
        /// Setting true opens the port and starts TerminalThread. Setting false only raises the
        /// stop flag; TerminalThread closes the port once it sees the flag.
        /// </summary>
        public bool IsTerminalActive
        {
            get
            {
                return isTerminalActive;
            }

            set
            {
                if (isTerminalActive != value)
                {
                    isTerminalActive = value;
                    OnPropertyChanged(nameof(IsTerminalActive));

                    // The equality guard above means a repeated true does not start a second
                    // terminal thread.
                    if (isTerminalActive)
                    {
                        StartTerminalThread();
                    }
                    else
                    {
                        StopTerminalThread();
                    }
                }
            }
        }

        public bool IsReadOnly
        {
            get
            {
                return isReadOnly;
            }

            set
            {
                if (isReadOnly != value)
                {
                    isReadOnly = value;
                    OnPropertyChanged(nameof(IsReadOnly));
                }
            }
        }

        public bool CanFlash
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Resets values in place. The rows created at construction are kept and overwritten, while
        /// Codes and Zones get new collections.
        /// </summary>
        public void Clear()
        {
            CreateDefaultValues(false);
        }

        /// <summary>
        /// Hands the stream to the text or binary parser according to fileType. Any other FileTypes
        /// value returns false without reading the stream.
        /// </summary>
        public bool Load(System.IO.Stream stream, FileTypes fileType)
        {
            var isConfigLoaded = false;

            if (fileType == FileTypes.TXT)
            {
                isConfigLoaded = Configs.SXS26new_2x.TxtParserConfiguration.LoadConfiguration(stream);
            }
            else if (fileType == FileTypes.BIN)
            {
                isConfigLoaded = Configs.SXS26new_2x.BinParserConfiguration.LoadConfigurationFromStream(stream);
            }

            return isConfigLoaded;
        }

        /// <summary>
        /// Same dispatch as Load. Any file type other than TXT and BIN returns false and writes
        /// nothing.
        /// </summary>
        public bool SaveConfiguration(System.IO.FileStream fs, FileTypes fileType)
        {
            var isConfigSaved = false;

            if (fileType == FileTypes.TXT)
            {
                isConfigSaved = Configs.SXS26new_2x.TxtParserConfiguration.SaveConfiguration(fs);
            }
            else if (fileType == FileTypes.BIN)
            {
                isConfigSaved = Configs.SXS26new_2x.BinParserConfiguration.SaveConfiguration(fs);
            }

            return isConfigSaved;
        }

        /// <summary>
        /// Subscribers are usually WPF bindings, which is why OnPropertyChanged checks each
        /// handler's thread.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Calls each subscriber on its own instead of invoking the multicast delegate once, so
        /// each handler can run on the thread its target belongs to. Dispatcher.Invoke is
        /// synchronous, so a worker thread that sets a property waits here until the UI thread has
        /// run that handler.
        /// </summary>
        private void OnPropertyChanged(string propName)
        {
            // The delegate is copied to a local, so a subscriber leaving between the null test and
            // GetInvocationList cannot make this code read a null delegate.
            var propertyChanged = PropertyChanged;

            if (propertyChanged != null)
            {
                foreach (System.ComponentModel.PropertyChangedEventHandler handler in propertyChanged.GetInvocationList())
                {
                    // Handlers whose target is not a DispatcherObject, such as static methods or
                    // plain objects, are always called directly on the current thread.
                    var dispatcherObject = handler.Target as System.Windows.Threading.DispatcherObject;
                    if (dispatcherObject != null && !dispatcherObject.CheckAccess())
                    {
                        // WPF bindings subscribe to events from the GUI 
                        // thread, and will fail if we raise the event on a 
                        // different thread. This call marshals it back to 
                        // the GUI thread.
                        dispatcherObject.Dispatcher.Invoke(
                            System.Windows.Threading.DispatcherPriority.DataBind,
                            handler, this, new System.ComponentModel.PropertyChangedEventArgs(propName));
                    }
                    else
                    {
                        // In a single-threaded application, or if the 
                        // handler has thread affinity, we just raise 
                        // the event normally.
                        handler(this, new System.ComponentModel.PropertyChangedEventArgs(propName));
                    }
                }
            }
        }

        #region Download configuration

        //downloading configuration
        public void Download()
        {
            // This must be set before sending, so that ReceiveThread accepts a reply of at least
            // 140 bytes and the response handler takes the load branch.
            requirementType = RequirementTypesEnum.LoadConfiguration;

            // Page 0 starts the chain. Each confirmed page makes SendQueryToNextPageConfiguration
            // ask for the next one, up to page 17.
            SendNumberPage = 0;
            DeviceConnected = true;
            ComProgress = 0;

            // Page 0's entry goes in first, so the list index equals the page number. The response
            // handler relies on this when it reads PartSendingList[SendNumberPage].
            var partSending = new PartSending();
            PartSendingList = new System.Collections.Generic.List<PartSending>();
            partSending.PageNumber = SendNumberPage;
            partSending.Sended = true;

            PartSendingList.Add(partSending);
            StateConfigurationEnum = Miviro.UniConfig.Enums.StateConfigurationEnum.StartLoadingConfiguration;
            // The request is three bytes: the two page bytes and a check byte, built from
            // SendNumberPage as it is now.
            var data = GetPageNumberAndSumAsArray();

            // load=true makes the frame carry command byte 0x03 whatever the body length.
            SendPageAndCreateThread(partSending, data, true);
        }

        /// <summary>
        /// Phase of the current transfer. SendNextConfigurationPage checks for
        /// EndFlashingConfiguration to tell that the confirmation it just handled was for the final
        /// sum page.
        /// </summary>
        public Miviro.UniConfig.Enums.StateConfigurationEnum StateConfigurationEnum { get; private set; }

        /// <summary>
        /// One entry per page of the current transfer. Each Download, Upload, Flash and serial call
        /// replaces the whole list.
        /// </summary>
        public System.Collections.Generic.List<Miviro.UniConfig.PartSending> PartSendingList { get; private set; }

        #endregion // Download configuration

        #region Upload configuration

        //uploading configuration
        public void Upload()
        {
            // Read by ReceiveThread, which then accepts only 12-byte acknowledgements.
            requirementType = RequirementTypesEnum.SaveConfiguration;
            PartSendingList = new System.Collections.Generic.List<Miviro.UniConfig.PartSending>();

            SendNumberPage = 0;
            DeviceConnected = true;
            ComProgress = 0;
            StateConfigurationEnum = Miviro.UniConfig.Enums.StateConfigurationEnum.StartFlashingConfiguration;
            byte[] configBinaries;

            // A false result from GetArrayConfiguration logs a message and stops. A successful
            // image of any length other than 2304 bytes sends nothing and logs nothing.
            if (BinParserConfiguration.GetArrayConfiguration(false, out configBinaries))
            {
                if (configBinaries.Length == 2304)
                {
                    // The sum of bytes 0 to 2301 is kept in a 16-bit short, so additions wrap
                    // silently in the default unchecked context. For example, a running 32767 plus
                    // 1 becomes -32768, and the bit pattern is what gets sent.
                    short checkSum = 0;

                    for (int i = 0; i < configBinaries.Length - 2; i++)
                    {
                        checkSum += configBinaries[i];
                    }

                    // Eighteen 128-byte slices at offsets 0, 128, … 2176 cover the full 2304
                    // bytes. The offset += 128 inside each call runs before the slice is taken, so
                    // page 1 starts at byte 128.
                    int offset = 0;
                    AddPartToList(Miviro.UniConfig.Shared.SubArray(configBinaries, offset, 128), 0);
                    AddPartToList(Miviro.UniConfig.Shared.SubArray(configBinaries, offset += 128, 128), 1);
                    AddPartToList(Miviro.UniConfig.Shared.SubArray(configBinaries, offset += 128, 128), 2);
                    AddPartToList(Miviro.UniConfig.Shared.SubArray(configBinaries, offset += 128, 128), 3);
                    AddPartToList(Miviro.UniConfig.Shared.SubArray(configBinaries, offset += 128, 128), 4);
                    AddPartToList(Miviro.UniConfig.Shared.SubArray(configBinaries, offset += 128, 128), 5);
                    AddPartToList(Miviro.UniConfig.Shared.SubArray(configBinaries, offset += 128, 128), 6);
                    AddPartToList(Miviro.UniConfig.Shared.SubArray(configBinaries, offset += 128, 128), 7);
                    AddPartToList(Miviro.UniConfig.Shared.SubArray(configBinaries, offset += 128, 128), 8);
                    AddPartToList(Miviro.UniConfig.Shared.SubArray(configBinaries, offset += 128, 128), 9);
                    AddPartToList(Miviro.UniConfig.Shared.SubArray(configBinaries, offset += 128, 128), 10);
                    AddPartToList(Miviro.UniConfig.Shared.SubArray(configBinaries, offset += 128, 128), 11);
                    AddPartToList(Miviro.UniConfig.Shared.SubArray(configBinaries, offset += 128, 128), 12);
                    AddPartToList(Miviro.UniConfig.Shared.SubArray(configBinaries, offset += 128, 128), 13);
                    AddPartToList(Miviro.UniConfig.Shared.SubArray(configBinaries, offset += 128, 128), 14);
                    AddPartToList(Miviro.UniConfig.Shared.SubArray(configBinaries, offset += 128, 128), 15);
                    AddPartToList(Miviro.UniConfig.Shared.SubArray(configBinaries, offset += 128, 128), 16);
                    AddPartToList(Miviro.UniConfig.Shared.SubArray(configBinaries, offset += 128, 128), 17);
                    // Part 18 carries only the sum, high byte first: 0x1234 goes out as 0x12,
                    // 0x34. Its 5-byte body later makes prepareNoncryptedConfigurationDataToSend
                    // choose command byte 0x05.
                    AddPartToList(new byte[] { (byte)((checkSum >> 8) & 0xff), (byte)(checkSum & 0xff) }, 18);

                    // Only page 0 is sent here. SendNextConfigurationPage sends each following
                    // part once the previous one is confirmed.
                    var part = PartSendingList[0];
                    if (part != null)
                    {
                        SendNumberPage = part.PageNumber;
                        SendPageCFGAndCreateThread(part, false);
                    }
                }
            }
            else
            {
                this.Log += "Chyba při vytvoření binární konfigurace pro následné uložení do zařízení";
                return;
            }
        }

        #endregion // Upload configuration

        #region Firmware and serial number

        //flashing new firmware
        public void Flash(System.IO.Stream stream)
        {
            // Firmware parts go out directly through ComPort rather than SendData. No
            // ReceiveThread or resend thread takes part, and requirementType keeps whatever value
            // the previous transfer set.
            PartSendingList = new System.Collections.Generic.List<PartSending>();

            SendNumberPage = 0;
            DeviceConnected = true;
            ComProgress = 0;
            StateConfigurationEnum = Miviro.UniConfig.Enums.StateConfigurationEnum.StartFlashingFirmware;

            // The whole stream is read into memory. The firmware array leaves out the first three
            // bytes, so a stream shorter than three bytes gives it a negative size.
            byte[] fileBinaries = new byte[stream.Length];
            byte[] header = new byte[8];
            byte[] firmware = new byte[stream.Length - 3];
            ReadStream(stream, fileBinaries, 0);

            if (fileBinaries.Length != 0)
            {
                // Header layout: three 0x61 bytes, the first three bytes of the file, then the
                // page count with its low byte first.
                header[0] = 0x61;
                header[1] = 0x61;
                header[2] = 0x61;
                header[3] = fileBinaries[0];
                header[4] = fileBinaries[1];
                header[5] = fileBinaries[2];

                // Whole 256-byte pages, rounded down. A 1027-byte file gives 1024 firmware bytes
                // and a count of 4; a 1028-byte file gives 1025 bytes and still 4.
                int pageCount = (fileBinaries.Length - 3) / 256;
                header[6] = (byte)(pageCount & 0xff);
                header[7] = (byte)(pageCount >> 8);

                for (int i = 0; i < firmware.Length; i++)
                {
                    firmware[i] = fileBinaries[i + 3];
                }

                int offset = 0;
                int pageNumber = 0;
                int pageSize = 256;
                // Full pages are taken while offset is below Length − 256. For an exact multiple,
                // the last full page is therefore added by the tail step: 1024 bytes give three
                // pages here and then a 256-byte tail.
                int limit = firmware.Length - pageSize;

                // The header becomes part 0, and firmware pages are numbered from 1 upward.
                AddPartToList(header, pageNumber++);

                while (offset < limit)
                {
                    AddPartToList(Miviro.UniConfig.Shared.SubArray(firmware, offset, pageSize), pageNumber++);
                    offset += pageSize;
                }

                limit = firmware.Length;
                // The tail is added whenever at least one byte is left. Example: 1025 bytes
                // give four full pages and a 1-byte tail, and that tail is added.
                if (offset < limit)
                {
                    AddPartToList(Miviro.UniConfig.Shared.SubArray(firmware, offset, limit - offset), pageNumber);
                }

                // Parts are only queued here. The thread started next sends them after the
                // handshake.
                SendPageFwAndCreateThread();
            }
            else
            {
                this.Log += "Chyba při vytvoření binární konfigurace pro následné uložení do zařízení";
            }
        }

        /// <summary>
        /// Runs after a successful download. It asks for page 65535, which the request encodes as
        /// 0xFF, 0xFF and a check byte, and the reply fills SerialNum.
        /// </summary>
        private void loadSerialNumFromDevice()
        {
            DeviceConnected = true;
            requirementType = RequirementTypesEnum.LoadSerialNum;

            var partSending = new PartSending();
            // 65535 makes both send paths skip their per-packet log line, and the handler compares
            // the reply's page with it.
            SendNumberPage = 65535;
            partSending.PageNumber = SendNumberPage;
            partSending.Sended = true;

            PartSendingList = new System.Collections.Generic.List<PartSending>();
            PartSendingList.Add(partSending);
            var data = GetPageNumberAndSumAsArray();

            SendPageAndCreateThread(partSending, data, true);
        }

        /// <summary>
        /// Copies SerialNum into a zero-filled 20-byte buffer and sends it as page 65535. The
        /// 23-byte body picks command byte 0x17. Text that converts to more than 20 bytes makes
        /// Array.Copy throw before anything is sent.
        /// </summary>
        public void SetSerNum()
        {
            byte[] buffer = new byte[20];
            byte[] serial = Miviro.UniConfig.Shared.StrToByteArray(SerialNum);
            System.Array.Copy(serial, 0, buffer, 0, serial.Length);

            requirementType = RequirementTypesEnum.SaveSerialNum;

            var partSending = new PartSending();
            SendNumberPage = 65535;
            partSending.PageNumber = SendNumberPage;
            partSending.Sended = true;
            partSending.Buffer = buffer;

            PartSendingList = new System.Collections.Generic.List<PartSending>();
            PartSendingList.Add(partSending);

            // load=false: the device answers with a 12-byte acknowledgement, which the
            // SaveSerialNum branch handles.
            SendPageCFGAndCreateThread(partSending, false, false);
        }

        /// <summary>
        /// Rewinds seekable streams; a stream that cannot seek is read from where it stands. The
        /// loop is needed because Stream.Read may return fewer bytes than asked for, and a return
        /// of 0 before the buffer is full throws EndOfStreamException.
        /// </summary>
        private void ReadStream(System.IO.Stream stream, byte[] buffer, int offset)
        {
            if (stream.CanSeek)
            {
                stream.Position = 0;
            }

            int remaining = buffer.Length - offset;
            while (remaining > 0)
            {
                int read = stream.Read(buffer, offset, remaining);
                if (read <= 0)
                {
                    throw new System.IO.EndOfStreamException();
                }

                offset += read;
                remaining -= read;
            }
        }

        #endregion // Firmware and serial number

        #region Device communication

        /// <summary>
        /// Page of the request in flight. Response handlers accept a reply only when its page
        /// equals this value, and 65535 marks serial-number exchanges.
        /// </summary>
        public int SendNumberPage { get; set; }

        /// <summary>
        /// Same bytes as GetData. All page sends reach GetData through here.
        /// </summary>
        private byte[] GetDataCFG(byte[] buffer, bool lastpage)
        {
            return GetData(buffer, lastpage);
        }

        /// <summary>
        /// Builds a page body: two page bytes, the page content, and one check byte from
        /// Shared.CRCByIndex over both. A 128-byte page becomes 131 bytes, the 2-byte sum part 5
        /// bytes and the 20-byte serial 23 bytes.
        /// </summary>
        private byte[] GetData(byte[] buffer, bool lastpage)
        {
            int cnt = 0;
            byte[] prefix = GetPrefix(lastpage);
            byte[] sending = Miviro.UniConfig.Shared.CombineArray(prefix, buffer);
            byte checksum = Miviro.UniConfig.Shared.CRCByIndex(sending, cnt, 0);

            System.Array.Resize(ref sending, sending.Length + 1);
            sending[sending.Length - 1] = checksum;

            return sending;
        }

        /// <summary>
        /// Page number as two bytes. The second byte is bits 8–15, so page 18 gives 0x00 there and
        /// page 65535 gives 0xFF, matching the 256 * data[1] + data[0] decoding of replies.
        /// </summary>
        private byte[] GetPrefix(bool lastpage)
        {
            int cnt = 0;
            byte[] prefix = new byte[2];
            prefix[cnt++] = Miviro.UniConfig.Shared.LoBYTE(Miviro.UniConfig.Shared.LoUInt16((uint)this.SendNumberPage));
            prefix[cnt++] = ((byte)(this.SendNumberPage >>> 8));

            return prefix;
        }

        /// <summary>
        /// Read request. The check byte is computed while the last slot still holds 0, and then
        /// written into that slot.
        /// </summary>
        private byte[] GetPageNumberAndSumAsArray()
        {
            byte[] prefix = new byte[]
            {
                Miviro.UniConfig.Shared.LoBYTE(Miviro.UniConfig.Shared.LoUInt16((uint)this.SendNumberPage)),
                ((byte)(this.SendNumberPage >>> 8)),
                0
            };

            byte ck = Miviro.UniConfig.Shared.CRCByIndex(prefix, 0, 0);
            prefix[prefix.Length - 1] = ck;

            return prefix;
        }

        /// <summary>
        /// Given to SetCom as its log callback. Each message becomes its own line ending in CRLF.
        /// </summary>
        private void LogDlg(string log)
        {
            Log = Log + log + "\r\n";
        }

        /// <summary>
        /// The send thread starts only if the port reports open. Otherwise the failure is logged
        /// and the queued parts stay unsent.
        /// </summary>
        private void SendPageFwAndCreateThread()
        {
            ProgressBarIsVisible = true;

            // nastavení sériového portu
            ComPort.Instance.SetCom(Comm, System.Int32.Parse(BaudRate), System.IO.Ports.Parity.None, 8, System.IO.Ports.StopBits.One, LogDlg);

            // otevření sériového portu
            ComPort.Instance.Open();
            if (ComPort.Instance.IsOpen())
            {
                //start thread here
                txThread = new System.Threading.Thread(() => SendingFwPageMethod()) { IsBackground = true };
                txThread.Start();
            }
            else
            {
                this.Log += "Nepodařilo se otevřít port " + Comm + "\r\n";
                this.DeviceConnected = false;
            }
        }

        /// <summary>
        /// Sends command and create thread
        /// </summary>
        private void SendPageCFGAndCreateThread(PartSending objS, bool load, bool lastpage = false)
        {
            objS.Sended = true;
            byte[] data = GetDataCFG(objS.Buffer, lastpage);

            SendPageAndCreateThread(objS, data, load);
        }

        /// <summary>
        /// Sends once straight away and leaves any repetition to ResendingPageMethod on a new
        /// thread, which also closes the port after the final failure. The port is set up and
        /// opened again on every call.
        /// </summary>
        private void SendPageAndCreateThread(PartSending objS, byte[] data, bool load)
        {
            ProgressBarIsVisible = true;

            // nastavení sériového portu
            ComPort.Instance.SetCom(Comm, System.Int32.Parse(BaudRate), System.IO.Ports.Parity.None, 8, System.IO.Ports.StopBits.One, LogDlg);

            // otevření sériového portu
            ComPort.Instance.Open();
            // globalCounter is read at this moment. A resend made after it has risen carries the
            // newer value.
            SendData(data, globalCounter, load);

            // Serial-number exchanges use page 65535 and are not listed in the log.
            if (objS.PageNumber < 65535) //not 65535 because there will be a lot of logs with this number
            {
                this.Log += "Odesílání paketu č.: " + objS.PageNumber + "\r\n";
            }

            //start thread here
            txThread = new System.Threading.Thread(() => ResendingPageMethod(data, objS, load)) { IsBackground = true };
            txThread.Start();
        }

        /// <summary>
        /// Polls the port every 50 ms for about one second and gathers bytes into rxBuffer. A frame
        /// starts at the first 0x02 byte, with anything earlier dropped, and is complete when the
        /// buffer holds exactly byte 6 + 8 bytes. That is a 7-byte head, byte 6 payload bytes and
        /// one final byte. A timeout, or more bytes than that total, ends the wait with nothing
        /// passed on.
        /// </summary>
        private void ReceiveThread()
        {
            byte[] arRx;
            var rxBuffer = new System.Collections.Generic.List<byte>();
            var messageOK = false;
            var now = System.DateTime.UtcNow;

            while (!messageOK)
            {
                System.Threading.Thread.Sleep(50);

                bool loop = false;
                arRx = ComPort.Instance.ReceivedSerial(out loop);

                if (arRx != null && arRx.Length > 0)
                {
                    rxBuffer.AddRange(arRx);
                }

                // Scanning starts only once more than two bytes are held.
                if (rxBuffer.Count > 2)
                {
                    //try to find starting sequence
                    while (rxBuffer.Count > 0 && rxBuffer[0] != 0x2)
                    {
                        rxBuffer.RemoveAt(0);
                    }

                    // Byte 6 must exist before the expected length can be worked out from it.
                    if (rxBuffer.Count > 7)
                    {
                        if (rxBuffer.Count == (rxBuffer[6] + 8))
                        {
                            messageOK = true;
                            break;
                        }
                    }
                }

                // The one-second limit counts from the start of this thread, not from the last
                // byte received.
                if ((System.DateTime.UtcNow - now).TotalMilliseconds > 1000)
                {
                    break;
                }
            }

            // Each branch checks the total length expected for the current request and copies the
            // payload from index 7. A complete frame of any other length is dropped, and the
            // resend thread then repeats the request.
            if (messageOK)
            {
                //receiving loaded configuration
                if (requirementType == RequirementTypesEnum.LoadConfiguration && rxBuffer.Count > 139)
                {
                    // A load reply has 132 payload bytes, 140 in all: page low, page high, status,
                    // 128 configuration bytes and one more byte.
                    byte[] dataOut = new byte[132];
                    for (int i = 0; i < 132; i++)
                    {
                        dataOut[i] = rxBuffer[7 + i];
                    }
                    Instance_MessageFromObjectResponse(dataOut);
                }
                //receiving saving configuration response
                else if (requirementType == RequirementTypesEnum.SaveConfiguration && rxBuffer.Count == 12)
                {
                    // Save acknowledgements are exactly 12 bytes, so byte 6 is 4: page low, page
                    // high, status and one more byte.
                    byte[] dataOut = new byte[4];
                    for (int i = 0; i < 4; i++)
                    {
                        dataOut[i] = rxBuffer[7 + i];
                    }
                    Instance_MessageFromObjectResponse(dataOut);
                }
                //receiving serial num
                else if (requirementType == RequirementTypesEnum.LoadSerialNum && rxBuffer.Count > 31)
                {
                    // A serial reply has 24 payload bytes: two page bytes, status, 20 serial bytes
                    // and one more byte.
                    byte[] dataOut = new byte[24];
                    for (int i = 0; i < 24; i++)
                    {
                        dataOut[i] = rxBuffer[7 + i];
                    }
                    Instance_MessageFromObjectResponse(dataOut);
                }
                //saving serial num
                else if (requirementType == RequirementTypesEnum.SaveSerialNum && rxBuffer.Count == 12)
                {
                    // Same 4-byte acknowledgement layout as a configuration page.
                    byte[] dataOut = new byte[4];
                    for (int i = 0; i < 4; i++)
                    {
                        dataOut[i] = rxBuffer[7 + i];
                    }
                    Instance_MessageFromObjectResponse(dataOut);
                }
            }
        }

        /// <summary>
        /// Runs on the receive thread. It checks status 0x01 and that the reply's page equals
        /// SendNumberPage, then marks the PartSending confirmed, which stops ResendingPageMethod at
        /// its next check. After that it starts the next step of the current transfer.
        /// </summary>
        void Instance_MessageFromObjectResponse(byte[] data)
        {
            int page = -1;
            byte responseStatus = 0;

            switch (requirementType)
            {
                case RequirementTypesEnum.LoadConfiguration:
                    if (data.Length == 132)
                    {
                        // Pages are little-endian: the bytes 0x11, 0x00 give 17.
                        page = 256 * data[1] + data[0];
                        responseStatus = data[2];

                        if (responseStatus == 0x01)
                        {
                            if (page == SendNumberPage)
                            {
                                // ziskat paket
                                var partSending = PartSendingList[SendNumberPage];
                                if (partSending != null)
                                {
                                    // potvrzeni
                                    partSending.Confirmed = true;

                                    byte[] partMessage = new byte[128];
                                    // data.Length − 4 = 128 bytes from index 3, so the final
                                    // payload byte is not copied.
                                    Array.Copy(data, 3, partMessage, 0, data.Length - 4);
                                    partSending.Buffer = partMessage;
                                    // Integer percentage of 17: page 8 gives 800 / 17 = 47, and
                                    // page 17 gives 100.
                                    this.ComProgress = 100 * (partSending.PageNumber) / 17;
                                    this.DeviceConnected = true;
                                }

                                // pokracovat ve vyctu dalsi stranky
                                SendQueryToNextPageConfiguration(SendNumberPage == 17);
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
                        page = 256 * data[1] + data[0];
                        responseStatus = data[2];

                        if (responseStatus == 0x01)
                        {
                            // A status-0x01 reply for another page is ignored without a log entry.
                            // ResendingPageMethod then sends the unconfirmed part again.
                            if (page == SendNumberPage)
                            {
                                // ziskat paket
                                var partSending = PartSendingList[SendNumberPage];
                                if (partSending != null)
                                {
                                    // potvrzeni
                                    partSending.Confirmed = true;
                                    // Percentage of 19 parts: page 0 gives 5, page 17 gives 94 and
                                    // the sum part 18 gives 100.
                                    this.ComProgress = 100 * (partSending.PageNumber + 1) / 19;
                                    this.DeviceConnected = true;
                                }

                                // pokracovat ve vyctu dalsi stranky
                                SendNextConfigurationPage();
                            }
                        }
                        else
                        {
                            // Any status other than 0x01 ends the upload. The part is never
                            // confirmed, so the resend thread keeps retrying until its own limit.
                            this.DeviceConnected = false;

                            // Status codes 2 to 6 each get a named log entry; every other value
                            // gets the default one.
                            switch (responseStatus)
                            {
                                case 6:
                                    this.Log += "Nepodařilo se úspěšně uložit konfiguraci. (ErrorFirmwareSum) \r\n";
                                    this.CommunicationStatus = CommunicationStatusEnum.Error;
                                    break;
                                case 5:
                                    this.Log += "Nepodařilo se úspěšně uložit konfiguraci. (ErrorIsNotCorrectFlashMemory) \r\n";
                                    this.CommunicationStatus = CommunicationStatusEnum.Error;
                                    break;
                                case 3:
                                    this.Log += "Nepodařilo se úspěšně uložit konfiguraci. (ErrorLength) \r\n";
                                    this.CommunicationStatus = CommunicationStatusEnum.Error;
                                    break;
                                case 2:
                                    this.Log += "Nepodařilo se úspěšně uložit konfiguraci. (ErrorPacketSum) \r\n";
                                    this.CommunicationStatus = CommunicationStatusEnum.Error;
                                    break;
                                case 4:
                                    this.Log += "Nepodařilo se úspěšně uložit konfiguraci. (ErrorSavingPage) \r\n";
                                    this.CommunicationStatus = CommunicationStatusEnum.Error;
                                    break;
                                default:
                                    this.Log += "Nepodařilo se úspěšně uložit konfiguraci. (default status) \r\n";
                                    this.CommunicationStatus = CommunicationStatusEnum.Error;
                                    break;
                            }
                        }
                    }
                    break;
                case RequirementTypesEnum.LoadSerialNum:
                    if (data.Length == 24)
                    {
                        page = 256 * data[1] + data[0];
                        responseStatus = data[2];

                        if (responseStatus == 0x01)
                        {
                            // A serial reply for another page is logged as a failure instead of
                            // being ignored, unlike the save branches.
                            if (page == SendNumberPage)
                            {
                                byte[] message = new byte[20];
                                // 20 bytes from index 3 (24 − 4), the full serial field.
                                Array.Copy(data, 3, message, 0, data.Length - 4);
                                //save only readable characters
                                SerialNum = Miviro.UniConfig.Shared.ToStringFromArray(message.TakeWhile(x => x > 0x20).ToArray());
                                var part = PartSendingList[0];

                                if (part != null)
                                {
                                    // potvrzeni a ulozeni bufferu
                                    part.Confirmed = true;
                                    part.Buffer = message;
                                    this.CommunicationStatus = CommunicationStatusEnum.Success;
                                    // The counter moves on only after a serial reply has been
                                    // accepted.
                                    this.globalCounter++;
                                }
                                else
                                {
                                    this.Log += "Nepodařilo se úspěšně načíst seriové číslo. \r\n";
                                    this.CommunicationStatus = CommunicationStatusEnum.Error;
                                }

                                // The serial read ends the download chain, so the progress bar is
                                // hidden here.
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
                        page = 256 * data[1] + data[0];
                        responseStatus = data[2];
                        // The status byte decides the outcome; the page is checked only in the
                        // 0x01 case.
                        switch (responseStatus)
                        {
                            case 0x01:
                                // A 0x01 reply for another page changes nothing, and the resend
                                // thread repeats the request.
                                if (page == SendNumberPage)
                                {
                                    var partSending = PartSendingList[0];

                                    if (partSending != null)
                                    {
                                        // confirm sending if page number equals to the current
                                        partSending.Confirmed = true;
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
                // These request types have no action in this handler.
                case RequirementTypesEnum.FwVersionQuery:
                    break;
                case RequirementTypesEnum.NewFW:
                    break;
            }
        }

        /// <summary>
        /// Called after each confirmed upload part. It either finishes the upload or sends the next
        /// part.
        /// </summary>
        private void SendNextConfigurationPage()
        {
            if (this.PartSendingList != null)
            {
                // Rises on every confirmed upload part, the last one included, before the next
                // frame is built.
                this.globalCounter++;

                // Reached after the sum part 18 is confirmed: the upload is complete and nothing
                // more is sent.
                if (this.StateConfigurationEnum == Miviro.UniConfig.Enums.StateConfigurationEnum.EndFlashingConfiguration)
                {
                    this.ProgressBarIsVisible = false;
                    this.DeviceConnected = false;
                    this.CommunicationStatus = CommunicationStatusEnum.Success;
                    this.Log += "Konfigurace úspěšně uložena. \r\n";
                    return;
                }

                // With 19 parts this test reads next < 18, so pages 1–17 are sent here in turn.
                // After page 17 the else branch sends part 18.
                if (SendNumberPage + 1 < PartSendingList.Count - 1)
                {
                    var nextpage = PartSendingList[SendNumberPage + 1];
                    if (nextpage != null)
                    {
                        // Checks that list position and page number agree before SendNumberPage
                        // moves on.
                        if (SendNumberPage + 1 == nextpage.PageNumber)
                        {
                            SendNumberPage = nextpage.PageNumber;
                            SendPageCFGAndCreateThread(nextpage, false, false);
                        }
                    }
                }
                else
                {
                    // The state changes before sending, so the confirmation of this last part is
                    // recognised by the check above.
                    StateConfigurationEnum = Miviro.UniConfig.Enums.StateConfigurationEnum.EndFlashingConfiguration;
                    var part = PartSendingList[PartSendingList.Count - 1];
                    if (part != null)
                    {
                        // SendNumberPage goes from 17 to 18 to match the sum part's PageNumber,
                        // which the reply is compared with.
                        SendNumberPage++;
                        SendPageCFGAndCreateThread(part, false, true);
                    }
                }
            }
        }

        /// <summary>
        /// isEnd is true once page 17 has been stored. Before that, each call asks for one more
        /// page.
        /// </summary>
        private void SendQueryToNextPageConfiguration(bool isEnd)
        {
            // I am asking for next page
            if (isEnd)
            {
                // request sent for last configuraion page => switch state to end of loading
                StateConfigurationEnum = Miviro.UniConfig.Enums.StateConfigurationEnum.EndLoadingConfiguration;

                bool result = false;
                byte[] dataLoad = new byte[2304];

                // The 18 page buffers are joined in list order into the 2304-byte image. Any list
                // size other than 18 leaves result false.
                if (PartSendingList != null && PartSendingList.Count == 18)
                {
                    int counter = 0;
                    foreach (var part in PartSendingList)
                    {
                        if (part.Buffer != null)
                        {
                            for (int i = 0; i < part.Buffer.Length; i++)
                            {
                                dataLoad[counter++] = part.Buffer[i];
                            }
                        }
                    }


                    // The binary parser gets the assembled image, and its return value decides
                    // success or failure.
                    result = BinParserConfiguration.LoadConfigurationFromDevice(dataLoad);
                }

                if (result)
                {
                    this.Log += "Konfigurace byla úspěšně vyčtena. \r\n";
                    this.CommunicationStatus = CommunicationStatusEnum.Success;
                    this.ProgressBarIsVisible = false;
                    this.DeviceConnected = false;

                    // The serial read starts only after a successful download. It uses page 65535
                    // and a fresh PartSendingList.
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
                //Create new partsending and send page request
                var getNextConfigPart = new PartSending();
                // Pre-increment, so the new entry and SendNumberPage both hold the next page
                // number and list index keeps equal to page.
                getNextConfigPart.PageNumber = ++SendNumberPage;
                getNextConfigPart.Sended = true;

                this.PartSendingList.Add(getNextConfigPart);
                var data = GetPageNumberAndSumAsArray(); // create request for next page

                SendPageAndCreateThread(getNextConfigPart, data, true);
            }
        }

        /// <summary>
        /// Runs on its own thread with the port already open. The header, part 0, goes out only
        /// after a synchronisation reply. Each later part is sent after
        /// DefaultFlashFwCommunicationDelayMS with no per-page reply, and is marked confirmed right
        /// away.
        /// </summary>
        private void SendingFwPageMethod()
        {
            bool initPending = false;
            int count = 0;
            PartSending objToSend;
            // Assignment, not append: the log is cleared when flashing starts.
            this.Log = "Nahrávání firmware se spustí po stisku tlačítka RESET na vysílači. \r\n";

            if (PartSendingList != null)
            {
                if (PartSendingList.Count > 0)
                {
                    //check pending state before writing fw
                    for (count = 0; count < PartSendingList.Count; count++)
                    {
                        objToSend = PartSendingList[count];

                        if (objToSend != null)
                        {
                            if (objToSend.Buffer != null)
                            {
                                // Only part 0 waits for the device; all other parts depend on that
                                // one handshake.
                                if (count == 0)
                                {
                                    this.DeviceConnected = false;
                                    int loopC = 1;
                                    var now = System.DateTime.UtcNow;

                                    //loop until pending has recorded or time elapsed
                                    while (!initPending && loopC <= 20)
                                    {
                                        System.Threading.Thread.Sleep(50);

                                        bool loop = false;
                                        var arRx = ComPort.Instance.ReceivedSerial(out loop);
                                        // A sync is three equal bytes, 0x0A or 0x0C, at the start
                                        // of one received chunk. The same bytes split across two
                                        // reads are not recognised.
                                        if (arRx != null && arRx.Length > 2)
                                        {
                                            if ((arRx[0] == 0x0A) && (arRx[1] == 0x0A) && (arRx[2] == 0x0A))
                                            {
                                                initPending = true;
                                            }
                                            else if ((arRx[0] == 0x0C) && (arRx[1] == 0x0C) && (arRx[2] == 0x0C))
                                            {
                                                initPending = true;
                                            }
                                        }

                                        if ((System.DateTime.UtcNow - now).TotalMilliseconds > 1000)
                                        {
                                            loopC++;
                                            now = System.DateTime.UtcNow;
                                            ComProgress = 5 * loopC;
                                        }
                                    }

                                    if (initPending == true)
                                    {
                                        this.DeviceConnected = true;
                                        ComPort.Instance.SendSerial(objToSend.Buffer);
                                        // Header progress: with 10 parts, part 0 gives 10 %.
                                        ComProgress = 100 * (objToSend.PageNumber + 1) / PartSendingList.Count;
                                        objToSend.Confirmed = true;
                                        this.Log = "Vyčkejte, probíhá nahrávání nového firmware. \r\n";
                                    }
                                }
                                else
                                {
                                    // Without a sync the loop stops at part 1, so count stays at 1
                                    // and no parts are sent.
                                    if (initPending)
                                    {
                                        System.Threading.Thread.Sleep(DefaultFlashFwCommunicationDelayMS);
                                        ComPort.Instance.SendSerial(objToSend.Buffer);
                                        ComProgress = 100 * (objToSend.PageNumber + 1) / PartSendingList.Count;
                                        objToSend.Confirmed = true;
                                    }
                                    else
                                    {
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            if (initPending)
            {
                // After a full run count equals the number of parts, header included.
                this.Log = this.Log + "Odesláno " + count + " paketů \r\n";
                this.Log += "Pro ověření výsledku nahrávání čekám 20s na reset zařízení a výpis jeho interní komunikace. \r\n";
                DateTime now = System.DateTime.UtcNow;
                DateTime nowComProgress = now;
                int progressLoader = 0;
                ComProgress = 0;

                // Listens for 20 s to the device's own output. Any received chunk is appended to
                // the log and sets the status to Success; silence leaves the status unchanged.
                while ((System.DateTime.UtcNow - now).TotalMilliseconds < 20000)
                {
                    System.Threading.Thread.Sleep(50);

                    if ((System.DateTime.UtcNow - nowComProgress).TotalMilliseconds > 1000)
                    {
                        nowComProgress = System.DateTime.UtcNow;
                        progressLoader++;
                        // One step per second, so 20 s reach 100.
                        ComProgress = 100 * progressLoader / 20;
                    }

                    bool loop = false;
                    var arRx = ComPort.Instance.ReceivedSerial(out loop);
                    if (arRx != null && arRx.Length > 0)
                    {
                        this.Log += Miviro.UniConfig.Shared.ToStringFromArray(arRx);
                        this.CommunicationStatus = CommunicationStatusEnum.Success;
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

        /// <summary>
        /// Checks once a second whether the part has been confirmed and returns quietly if it has.
        /// Otherwise it sends the same frame again, up to five times, each resend starting a new
        /// ReceiveThread with the current globalCounter. At the sixth unconfirmed check, about 6 s
        /// after the first send, it reports Error, resets progress and closes the port.
        /// </summary>
        private void ResendingPageMethod(byte[] data, PartSending objS, bool load)
        {
            int loopC = 1;

            if (data != null && objS != null)
            {
                while (true)
                {
                    System.Threading.Thread.Sleep(1000);
                    // Confirmed is set by the response handler on the receive thread; this loop
                    // only reads it.
                    if (objS.Confirmed != false)
                    {
                        return;
                    }

                    // Drops while an answer is overdue; the response handler sets it back on a
                    // later confirmation.
                    this.DeviceConnected = false;

                    if (loopC > 5)
                    {
                        this.CommunicationStatus = CommunicationStatusEnum.Error;
                        this.ProgressBarIsVisible = false;
                        this.DeviceConnected = false;
                        this.ComProgress = 0;

                        break;
                    }

                    SendData(data, globalCounter, load);

                    if (objS.PageNumber < 65535) //not 65535 because there will be a lot of logs with this number
                    {
                        this.Log += "Odesílání paketu č.: " + objS.PageNumber + ", opakování č: " + loopC + "\r\n";
                    }

                    // Progress becomes a retry gauge: 20, 40, … 100 for retries 1 to 5.
                    ComProgress = 20 * loopC; // because maximum is 5 loops, 20 is for filling progress bar to 100%
                    loopC++;
                }

                //close port
                ComPort.Instance.Close();
            }
        }

        /// <summary>
        /// Returns false and adds nothing when the list or the buffer is null. Callers here do not
        /// check the result.
        /// </summary>
        private bool AddPartToList(byte[] buffer, int pageNumber)
        {
            if (this.PartSendingList != null && buffer != null)
            {
                var partSending = new PartSending();

                partSending.Buffer = buffer;
                partSending.PageNumber = pageNumber;

                PartSendingList.Add(partSending);
                return true;
            }
            return false;
        }

        /// <summary>
        /// The receiver starts before writing, so a fast reply is not missed. Every call starts a
        /// new receive thread.
        /// </summary>
        private void SendData(byte[] data, byte counter, bool load)
        {
            //create receiving thread first
            rxThread = new System.Threading.Thread(() => ReceiveThread()) { IsBackground = true };
            rxThread.Start();

            var dataToSend = prepareNoncryptedConfigurationDataToSend(counter, data, load);
            ComPort.Instance.SendSerial(dataToSend);
        }

        /// <summary>
        /// Frame layout: the 5-byte head from CreateSkeleton, one command byte, the body, and a
        /// check byte computed from index 1, which leaves the leading 0x06 outside the check. A
        /// 3-byte read request therefore becomes 5 + 1 + 3 + 1 = 10 bytes.
        /// </summary>
        private byte[] prepareNoncryptedConfigurationDataToSend(byte counter, byte[] data, bool loadConfiguration = false)
        {
            byte[] prepareData = new byte[0];
            // Body length picks the command: with loadConfiguration true it is always 0x03.
            // Otherwise 5 bytes give 0x05 (upload sum part), 23 give 0x17 (serial), and any other
            // length gives 0x83 (a 131-byte page).
            var isQueryFromDevice = (data.Length == 5) && !loadConfiguration ? true : false;
            var combineArrays = new byte[][]
            {
                CreateSkeleton(counter),
                new byte[] { 0x03 },
                data
            };
            if (!loadConfiguration)
            {
                if (!isQueryFromDevice)
                {
                    if (data.Length == 23)
                    {
                        //this is response from device (page request)
                        combineArrays[1] = new byte[] { 0x17 };
                    }
                    else
                    {
                        //this is request to device
                        combineArrays[1] = new byte[] { 0x83 };
                    }
                }
                else
                {
                    combineArrays[1] = new byte[] { 0x05 };
                }
            }

            prepareData = Miviro.UniConfig.Shared.CombineArray(combineArrays);
            //checksum must be last byte - append checksum
            System.Array.Resize(ref prepareData, prepareData.Length + 1);
            // The check byte is computed over the frame with its last slot still 0, then written
            // into that slot.
            prepareData[prepareData.Length - 1] = Miviro.UniConfig.Shared.CRCByIndex(prepareData, 1, 0);

            return prepareData;
        }

        /// <summary>
        /// Fixed frame head: 0x06, the constant serial as two bytes, the caller's counter, and the
        /// key byte.
        /// </summary>
        private byte[] CreateSkeleton(byte counter)
        {
            byte key = 0x65; //NON-crypted
            UInt32 serial = 10776;

            var skeleton = new byte[]
            {
                0x06,
                Miviro.UniConfig.Shared.LoBYTE(Miviro.UniConfig.Shared.LoUInt16(serial)),
                (byte)(serial >> 0x08),
                counter,
                key
            };
            return skeleton;
        }

        #endregion // Device communication

        #region CONTACTS

        /// <summary>
        /// The setter raises PropertyChanged only when a different collection instance is assigned.
        /// </summary>
        public ObservableCollectionEx<Configs.SXS26new_2x.Contacts> Contacts
        {
            get
            {
                return contacts;
            }
            set
            {
                if (contacts != value)
                {
                    contacts = value;
                    OnPropertyChanged(nameof(Contacts));
                }
            }
        }

        /// <summary>
        /// Adds through the field after checking the property, and does nothing while the
        /// collection is not yet created.
        /// </summary>
        private void AddContact(byte number, string name, bool sendState)
        {
            if (this.Contacts != null)
            {
                this.contacts.Add(new Configs.SXS26new_2x.Contacts(number, name, sendState));
            }
        }

        #endregion // CONTACTS

        #region INPUTS

        public ObservableCollectionEx<Configs.SXS26new_2x.Inputs> Inputs
        {
            get
            {
                return inputs;
            }
            set
            {
                if (inputs != value)
                {
                    inputs = value;
                    OnPropertyChanged(nameof(Inputs));
                }
            }
        }

        /// <summary>
        /// Ordinary inputs are always created with the last constructor argument set to true, while
        /// balanced inputs take it from isEnabled.
        /// </summary>
        private void AddInputs(byte number, string name, int state, int programOutput, bool isContinuous)
        {
            if (this.Inputs != null)
            {
                this.inputs.Add(new Configs.SXS26new_2x.Inputs(number, name, state, programOutput, isContinuous, true));
            }
        }

        public ObservableCollectionEx<Configs.SXS26new_2x.Inputs> InputsBalanced
        {
            get
            {
                return inputsBalanced;
            }
            set
            {
                if (inputsBalanced != value)
                {
                    inputsBalanced = value;
                    OnPropertyChanged(nameof(InputsBalanced));
                }
            }
        }

        /// <summary>
        /// The same row type as Inputs, kept in a separate collection.
        /// </summary>
        private void AddInputsBalanced(byte number, string name, int state, int programOutput, bool isContinuous, bool isEnabled)
        {
            if (this.InputsBalanced != null)
            {
                this.inputsBalanced.Add(new Configs.SXS26new_2x.Inputs(number, name, state, programOutput, isContinuous, isEnabled));
            }
        }

        #endregion // INPUTS

        #region OUTPUTS

        public ObservableCollectionEx<Configs.SXS26new_2x.Outputs> Outputs
        {
            get
            {
                return outputs;
            }
            set
            {
                if (outputs != value)
                {
                    outputs = value;
                    OnPropertyChanged(nameof(Outputs));
                }
            }
        }

        private void AddOutputs(byte number, string name, int state)
        {
            if (this.Outputs != null)
            {
                this.outputs.Add(new Configs.SXS26new_2x.Outputs(number, name, state));
            }
        }

        #endregion // OUTPUTS 

        #region SECTION 4
        #region OBJECTS

        public ObservableCollectionEx<Configs.SXS26new_2x.Objects> Objects
        {
            get
            {
                return objects;
            }
            set
            {
                if (objects != value)
                {
                    objects = value;
                    OnPropertyChanged(nameof(Objects));
                }
            }
        }

        /// <summary>
        /// Objects rows get a name and a code string, here "OBJEKT1" with "1111" and so on.
        /// </summary>
        private void AddObjects(string name, string cid)
        {
            if (this.Objects != null)
            {
                this.objects.Add(new Configs.SXS26new_2x.Objects(name, cid));
            }
        }

        #endregion // OBJECTS

        #region CODES

        public ObservableCollectionEx<Configs.SXS26new_2x.Codes> Codes
        {
            get
            {
                return codes;
            }
            set
            {
                if (codes != value)
                {
                    codes = value;
                    OnPropertyChanged(nameof(Codes));
                }
            }
        }

        /// <summary>
        /// Codes rows are added in call order; a code may appear in more than one row.
        /// </summary>
        private void AddCodes(string cid, string description)
        {
            if (this.Codes != null)
            {
                this.codes.Add(new Configs.SXS26new_2x.Codes(cid, description));
            }
        }

        #endregion // CODES

        #region ZONES

        public ObservableCollectionEx<Configs.SXS26new_2x.Zones> Zones
        {
            get
            {
                return zones;
            }
            set
            {
                if (zones != value)
                {
                    zones = value;
                    OnPropertyChanged(nameof(Zones));
                }
            }
        }

        private void AddZones(string name, string description)
        {
            if (this.Zones != null)
            {
                this.zones.Add(new Configs.SXS26new_2x.Zones(name, description));
            }
        }

        #endregion // ZONES
        #endregion // SECTION 4



        #region CONFIGURATION ITEMS
        #region BASIC OBJECTS

        public string VERZE
        {
            get
            {
                return Enums.DeviceTypeInfo.GetInfo(Enums.DeviceTypeEnum.SXS26new_2x);
            }
        }

        /// <summary>
        /// Nullable, so null is a valid stored value; the defaults set it to 0.
        /// </summary>
        public int? PIN
        {
            get
            {
                return pin;
            }
            set
            {
                if (pin != value)
                {
                    pin = value;
                    OnPropertyChanged(nameof(PIN));
                }
            }
        }

        public string HESLO
        {
            get
            {
                return heslo;
            }
            set
            {
                if (heslo != value)
                {
                    heslo = value;
                    OnPropertyChanged(nameof(HESLO));
                }
            }
        }

        public string IDCISLO
        {
            get
            {
                return idcislo;
            }
            set
            {
                if (idcislo != value)
                {
                    idcislo = value;
                    OnPropertyChanged(nameof(IDCISLO));
                }
            }
        }

        public int OBJEKT1
        {
            get
            {
                return objekt1;
            }
            set
            {
                if (objekt1 != value)
                {
                    objekt1 = value;
                    OnPropertyChanged(nameof(OBJEKT1));
                }
            }
        }

        /// <summary>
        /// false - EZS, true - Tisen
        /// </summary>
        public bool EZS
        {
            get
            {
                return ezs;
            }
            set
            {
                if (ezs != value)
                {
                    ezs = value;
                    OnPropertyChanged(nameof(EZS));
                }
            }
        }

        /// <summary>
        /// false - P.Centrala, true - Micronix
        /// </summary>
        public bool CENTRAL
        {
            get
            {
                return central;
            }
            set
            {
                if (central != value)
                {
                    central = value;
                    OnPropertyChanged(nameof(CENTRAL));
                }
            }
        }

        /// <summary>
        /// false - Nešifrovaný, true - Šifrovaný
        /// </summary>
        public bool CRYPTED
        {
            get
            {
                return crypted;
            }
            set
            {
                if (crypted != value)
                {
                    crypted = value;
                    OnPropertyChanged(nameof(CRYPTED));
                }
            }
        }

        public bool OutputsManaged
        {
            get
            {
                return outputsManaged;
            }
            set
            {
                if (outputsManaged != value)
                {
                    outputsManaged = value;
                    OnPropertyChanged(nameof(OutputsManaged));
                }
            }
        }

        /// <summary>
        /// 0x00 = NET
        /// 0x01 = GPRS
        /// 0x02 = GPRS+LAN
        /// </summary>
        public int SelectedConnection
        {
            get
            {
                return connection;
            }
            set
            {
                if (connection != value)
                {
                    connection = value;
                    OnPropertyChanged(nameof(SelectedConnection));
                }
            }
        }

        public int SelectedPathMain
        {
            get
            {
                return selectedPathMain;
            }
            set
            {
                if (selectedPathMain != value)
                {
                    selectedPathMain = value;
                    OnPropertyChanged(nameof(SelectedPathMain));
                }
            }
        }

        public int SelectedPathBackup1
        {
            get
            {
                return selectedPathBackup1;
            }
            set
            {
                if (selectedPathBackup1 != value)
                {
                    selectedPathBackup1 = value;
                    OnPropertyChanged(nameof(SelectedPathBackup1));
                }
            }
        }

        public int SelectedPathBackup2
        {
            get
            {
                return selectedPathBackup2;
            }
            set
            {
                if (selectedPathBackup2 != value)
                {
                    selectedPathBackup2 = value;
                    OnPropertyChanged(nameof(SelectedPathBackup2));
                }
            }
        }

        public string LANIPNET
        {
            get
            {
                return lanipnet;
            }
            set
            {
                if (lanipnet != value)
                {
                    lanipnet = value;
                    OnPropertyChanged(nameof(LANIPNET));
                }
            }
        }

        public int LANPORTNET
        {
            get
            {
                return lanportnet;
            }
            set
            {
                if (lanportnet != value)
                {
                    lanportnet = value;
                    OnPropertyChanged(nameof(LANPORTNET));
                }
            }
        }

        public string LANDHCP
        {
            get
            {
                return landhcp;
            }
            set
            {
                if (landhcp != value)
                {
                    landhcp = value;
                    OnPropertyChanged(nameof(LANDHCP));
                }
            }
        }

        public string LANGATE
        {
            get
            {
                return langate;
            }
            set
            {
                if (langate != value)
                {
                    langate = value;
                    OnPropertyChanged(nameof(LANGATE));
                }
            }
        }

        public string LANIPPCO
        {
            get
            {
                return lanippco;
            }
            set
            {
                if (lanippco != value)
                {
                    lanippco = value;
                    OnPropertyChanged(nameof(LANIPPCO));
                }
            }
        }

        public int LANPORTPCO
        {
            get
            {
                return lanportpco;
            }
            set
            {
                if (lanportpco != value)
                {
                    lanportpco = value;
                    OnPropertyChanged(nameof(LANPORTPCO));
                }
            }
        }

        public bool USEINTERNALMAC
        {
            get
            {
                return useinternalmac;
            }
            set
            {
                if (useinternalmac != value)
                {
                    useinternalmac = value;
                    OnPropertyChanged(nameof(USEINTERNALMAC));
                }
            }
        }

        /// <summary>
        /// The getter rebuilds the string from the six parts on every read, so edits made through
        /// MAC1–MAC6 appear here.
        /// </summary>
        public string MACADDRESS
        {
            get
            {
                macaddress = this.mac1 + this.mac2 + this.mac3 + this.mac4 + this.mac5 + this.mac6;
                return this.macaddress;
            }
            set
            {
                // Compares against the rebuilt value. A value of any length other than 12 is
                // replaced by twelve zeros before splitting: "A1B2C3D4E5F6" gives "A1", "B2", …
                // "F6", while "ABC" gives six "00".
                if (MACADDRESS != value)
                {
                    macaddress = value;
                    if (this.macaddress.Length != 12)
                    {
                        this.macaddress = "000000000000"; // 12 zero
                    }

                    this.mac1 = this.macaddress.Substring(0, 2);
                    this.mac2 = this.macaddress.Substring(2, 2);
                    this.mac3 = this.macaddress.Substring(4, 2);
                    this.mac4 = this.macaddress.Substring(6, 2);
                    this.mac5 = this.macaddress.Substring(8, 2);
                    this.mac6 = this.macaddress.Substring(10, 2);

                    // Only the six parts raise PropertyChanged; there is no event for MACADDRESS
                    // itself.
                    OnPropertyChanged(nameof(MAC1));
                    OnPropertyChanged(nameof(MAC2));
                    OnPropertyChanged(nameof(MAC3));
                    OnPropertyChanged(nameof(MAC4));
                    OnPropertyChanged(nameof(MAC5));
                    OnPropertyChanged(nameof(MAC6));
                }
            }
        }

        /// <summary>
        /// Writing one part leaves the others as they are; MACADDRESS joins all six again on its
        /// next read.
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
                    OnPropertyChanged(nameof(MAC1));
                }
            }
        }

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
                    OnPropertyChanged(nameof(MAC2));
                }
            }
        }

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
                    OnPropertyChanged(nameof(MAC3));
                }
            }
        }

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
                    OnPropertyChanged(nameof(MAC4));
                }
            }
        }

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
                    OnPropertyChanged(nameof(MAC5));
                }
            }
        }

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
                    OnPropertyChanged(nameof(MAC6));
                }
            }
        }

        public int LANUDR
        {
            get
            {
                return lanudr;
            }
            set
            {
                if (lanudr != value)
                {
                    lanudr = value;
                    OnPropertyChanged(nameof(LANUDR));
                }
            }
        }

        public int LANWAIT
        {
            get
            {
                return lanwait;
            }
            set
            {
                if (lanwait != value)
                {
                    lanwait = value;
                    OnPropertyChanged(nameof(LANWAIT));
                }
            }
        }

        public int LANZALUDRZ
        {
            get
            {
                return lanzaludrz;
            }
            set
            {
                if (lanzaludrz != value)
                {
                    lanzaludrz = value;
                    OnPropertyChanged(nameof(LANZALUDRZ));
                }
            }
        }

        public int LANZTRATA
        {
            get
            {
                return lanztrata;
            }
            set
            {
                if (lanztrata != value)
                {
                    lanztrata = value;
                    OnPropertyChanged(nameof(LANZTRATA));
                }
            }
        }

        /// <summary>
        /// Enums.SubnetMaskEnum.DefaultByClassIP = 0-defaultni podle tridy IP adresy
        /// </summary>
        public Enums.SubnetMaskEnum LANNETMASK
        {
            get
            {
                return lannetmask;
            }
            set
            {
                if (lannetmask != value)
                {
                    lannetmask = value;
                    OnPropertyChanged(nameof(LANNETMASK));
                }
            }
        }

        public string APN
        {
            get
            {
                return apn;
            }
            set
            {
                if (apn != value)
                {
                    apn = value;
                    OnPropertyChanged(nameof(APN));
                }
            }
        }

        public string IPADR1
        {
            get
            {
                return ipadr1;
            }
            set
            {
                if (ipadr1 != value)
                {
                    ipadr1 = value;
                    OnPropertyChanged(nameof(IPADR1));
                }
            }
        }

        public int UDRZ
        {
            get
            {
                return udrz;
            }
            set
            {
                if (udrz != value)
                {
                    udrz = value;
                    OnPropertyChanged(nameof(UDRZ));
                }
            }
        }

        public int GPRSZALUDRZ
        {
            get
            {
                return gprszaludrz;
            }
            set
            {
                if (gprszaludrz != value)
                {
                    gprszaludrz = value;
                    OnPropertyChanged(nameof(GPRSZALUDRZ));
                }
            }
        }

        public string PAPPRJM
        {
            get
            {
                return papjm;
            }
            set
            {
                if (papjm != value)
                {
                    papjm = value;
                    OnPropertyChanged(nameof(PAPPRJM));
                }
            }
        }

        public string PAPHESL
        {
            get
            {
                return paphesl;
            }
            set
            {
                if (paphesl != value)
                {
                    paphesl = value;
                    OnPropertyChanged(nameof(PAPHESL));
                }
            }
        }

        public string CISLO1
        {
            get
            {
                return cislo1;
            }
            set
            {
                if (cislo1 != value)
                {
                    cislo1 = value;
                    OnPropertyChanged(nameof(CISLO1));
                }
            }
        }

        /// <summary>
        /// 0-SMS, 1-GPRS
        /// </summary>
        public int SIT1
        {
            get
            {
                return sit1;
            }
            set
            {
                if (sit1 != value)
                {
                    sit1 = value;
                    OnPropertyChanged(nameof(SIT1));
                }
            }
        }

        /// <summary>
        /// 0-cislo, 1-IP
        /// </summary>
        public int ADRESA1
        {
            get
            {
                return adresa1;
            }
            set
            {
                if (adresa1 != value)
                {
                    adresa1 = value;
                    OnPropertyChanged(nameof(ADRESA1));
                }
            }
        }

        public int TEST
        {
            get
            {
                return test;
            }
            set
            {
                if (test != value)
                {
                    test = value;
                    OnPropertyChanged(nameof(TEST));
                }
            }
        }

        public int SMSZALUDRZ
        {
            get
            {
                return smszaludrz;
            }
            set
            {
                if (smszaludrz != value)
                {
                    smszaludrz = value;
                    OnPropertyChanged(nameof(SMSZALUDRZ));
                }
            }
        }

        public bool NOSENDINFO
        {
            get
            {
                return nosendinfo;
            }
            set
            {
                if (nosendinfo != value)
                {
                    nosendinfo = value;
                    OnPropertyChanged(nameof(NOSENDINFO));
                }
            }
        }

        public bool TESTTLFLINE
        {
            get
            {
                return testtlfline;
            }
            set
            {
                if (testtlfline != value)
                {
                    testtlfline = value;
                    OnPropertyChanged(nameof(TESTTLFLINE));
                }
            }
        }

        #endregion

        /// <summary>
        /// Works in two modes. True builds the row collections and their fixed rows; false
        /// overwrites those rows in place by index, so the counts made at initialisation must still
        /// exist (8 objects, 8 contacts, 6 inputs, 4 balanced inputs, 2 outputs). Both modes
        /// rebuild Codes and Zones and finish by overriding several network values.
        /// </summary>
        public void CreateDefaultValues(bool isInitialisation)
        {
            //BASIC
            this.PIN = 0;
            // LAN and GPRS values set in this first block are overridden at the end of the method,
            // so the final block decides those defaults.
            this.HESLO = string.Empty; //30 characters
            this.IDCISLO = string.Empty; //4 characters
            this.OBJEKT1 = 0; // 0-8 (3bit)
            this.EZS = false; // false - EZS, true - Tisen
            this.CENTRAL = false; // false - P.Centrala, true - Micronix
            this.CRYPTED = false; // false - Nešifrovaný, true - Šifrovaný (3bit)
            this.SelectedConnection = 0; // 0 - NET, 1 - GPRS, 2 - GPRS+LAN (2bit)

            //06
            this.SelectedPathMain = 0; //ukazatel
            this.SelectedPathBackup1 = 0; //ukazatel
            this.SelectedPathBackup2 = 0; //ukazatel
            this.LANIPNET = string.Empty;
            this.LANPORTNET = 0;
            this.USEINTERNALMAC = true; // true - Internal MAC address, false - MAC address from configuration (4bit)
            // Goes through the MACADDRESS setter, which splits the twelve characters into
            // MAC1–MAC6.
            this.MACADDRESS = "000000000000"; // 6 Bytes
            this.LANDHCP = string.Empty; // 6 znaku
            this.LANGATE = string.Empty;
            this.LANIPPCO = string.Empty;
            this.LANPORTPCO = 0;
            this.LANUDR = 0; // zahlceni - 1-15
            this.LANWAIT = 0; // cekani
            this.LANZALUDRZ = 0; // zaludrz
            this.LANZTRATA = 0; // ztrata
            this.LANNETMASK = Enums.SubnetMaskEnum.DefaultByClassIP; // 0-defaultni podle tridy IP adresy

            //09
            this.APN = string.Empty; // nazev pripojovaciho bodu operatora
            this.IPADR1 = string.Empty;
            this.UDRZ = 0; // cykly udrzby
            this.GPRSZALUDRZ = 0; // zaludrz na GPRS
            this.PAPPRJM = string.Empty;
            this.PAPHESL = string.Empty;

            //0C
            this.CISLO1 = string.Empty; //20 characters
            this.SIT1 = 0; //0-SMS, 1-GPRS
            this.ADRESA1 = 0; //0-cislo, 1-IP
            this.TEST = 0;
            this.SMSZALUDRZ = 0;
            this.NOSENDINFO = false; //false - send netplus info, true - not send netplus info
            this.OutputsManaged = false;
            this.TESTTLFLINE = false;

            // The constructor is the only caller that passes true; Clear passes false.
            if (isInitialisation) //first initialisation - after application startup (just once)
            {
                //SECTION 4: TABLES
                this.Contacts = new ObservableCollectionEx<Contacts>();
                this.Inputs = new ObservableCollectionEx<Inputs>();
                this.InputsBalanced = new ObservableCollectionEx<Inputs>();
                this.Outputs = new ObservableCollectionEx<Outputs>();
                this.Objects = new ObservableCollectionEx<Objects>();
                this.Codes = new ObservableCollectionEx<Codes>();
                this.Zones = new ObservableCollectionEx<Zones>();

                this.AddObjects("OBJEKT1", "1111");
                this.AddObjects("OBJEKT2", "2222");
                this.AddObjects("OBJEKT3", "3333");
                this.AddObjects("OBJEKT4", "4444");
                this.AddObjects("OBJEKT5", "5555");
                this.AddObjects("OBJEKT6", "6666");
                this.AddObjects("OBJEKT7", "7777");
                this.AddObjects("OBJEKT8", "8888");

                // Eight contacts numbered 1 to 8, with empty names and sending off.
                for (int i = 1; i < 9; i++)
                {
                    this.AddContact((byte)i, string.Empty, false); //8x
                }

                // Inputs 1 to 5 first, then input 6 named SAB, six rows in all.
                for (int i = 1; i < 6; i++)
                {
                    this.AddInputs((byte)i, string.Empty, 0, 0, false); //5x - f=0x66, t=067 (4bit 9.ou pozici)
                }

                this.AddInputs(6, "SAB", 0, 0, false); //1x - f=0x66, t=067 (5bit 9.ou pozici)

                // Four balanced inputs, all created disabled.
                for (int i = 1; i < 5; i++)
                {
                    this.AddInputsBalanced((byte)i, string.Empty, 0, 0, false, false); // 4x - f=067, t=067 (6bit 11.ou pozici)
                }

                // Two outputs numbered 1 and 2.
                for (int i = 1; i < 3; i++)
                {
                    this.AddOutputs((byte)i, string.Empty, 0); // 2x - f=0x55, t=0x56
                }
            }
            else
            {
                //clear values
                this.Objects[0].Name = "OBJEKT1";
                this.Objects[1].Name = "OBJEKT2";
                this.Objects[2].Name = "OBJEKT3";
                this.Objects[3].Name = "OBJEKT4";
                this.Objects[4].Name = "OBJEKT5";
                this.Objects[5].Name = "OBJEKT6";
                this.Objects[6].Name = "OBJEKT7";
                this.Objects[7].Name = "OBJEKT8";

                // The reset branch restores the same names and codes the initialisation branch
                // gives, and unchecks every object.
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

                // Contacts keep their numbers; names, send flags and all four selection strings
                // are cleared.
                for (int i = 0; i < 8; i++)
                {
                    this.Contacts[i].Name = string.Empty;
                    this.Contacts[i].SendState = false;
                    this.Contacts[i].SelectedObjects = this.Contacts[i].SelectedInputs = this.Contacts[i].SelectedSMS = this.Contacts[i].SelectedInputsBalanced = string.Empty;
                }

                for (int i = 0; i < 6; i++)
                {
                    this.Inputs[i].Name = string.Empty;
                    this.Inputs[i].State = 0;
                    this.Inputs[i].ProgramOutput = 0;
                    this.Inputs[i].IsChecked = false;
                    this.Inputs[i].IsContinual = false;
                }
                // The loop above clears all six names, so the SAB name of the last input is put
                // back here.
                this.Inputs[5].Name = "SAB";

                for (int i = 0; i < 2; i++)
                {
                    this.Outputs[i].Name = string.Empty;
                    this.Outputs[i].State = 0;
                }

                // Balanced inputs keep their names in this branch; only state, output, flags and
                // enablement are reset.
                for (int i = 0; i < 4; i++)
                {
                    this.InputsBalanced[i].State = 0;
                    this.InputsBalanced[i].ProgramOutput = 0;
                    this.InputsBalanced[i].IsChecked = false;
                    this.InputsBalanced[i].IsEnabled = false;
                    this.InputsBalanced[i].IsContinual = false;
                }

                // Codes and Zones are replaced rather than emptied, which raises PropertyChanged
                // for both. The shared block below then fills the new collections.
                this.Codes = new ObservableCollectionEx<Configs.SXS26new_2x.Codes>();
                this.Zones = new ObservableCollectionEx<Configs.SXS26new_2x.Zones>();
            }

            #region SECTION 4, ITEMS
            // Both modes fill 40 code rows in fixed order, the last of them empty, followed by 48
            // zone rows.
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
            this.AddCodes(string.Empty, string.Empty);

            //Zones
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
            // Eight user rows follow the forty zone rows, 48 rows in all.
            this.AddZones("Uživatel 1", "UZIVATEL 1");
            this.AddZones("Uživatel 2", "UZIVATEL 2");
            this.AddZones("Uživatel 3", "UZIVATEL 3");
            this.AddZones("Uživatel 4", "UZIVATEL 4");
            this.AddZones("Uživatel 5", "UZIVATEL 5");
            this.AddZones("Uživatel 6", "UZIVATEL 6");
            this.AddZones("Uživatel 7", "UZIVATEL 7");
            this.AddZones("Uživatel 8", "UZIVATEL 8");
            #endregion // SECTION 4, ITEMS

            this.LANPORTNET = this.LANPORTPCO = 1501;
            this.LANIPPCO = this.LANIPNET = this.LANGATE = "0.0.0.0";
            this.LANDHCP = "SXS26+";
            this.MACADDRESS = "000000000000";
            this.USEINTERNALMAC = true;
            this.LANUDR = this.LANZTRATA = 0x04;
            this.LANZALUDRZ = 0x78;
            this.IPADR1 = "0.0.0.0";
            this.UDRZ = 0x0C;
            this.GPRSZALUDRZ = 0xF0;
        }

        #region Validation Methods

        /// <summary>
        /// Blocks typing once the caret is at or past length, then rejects text that contains
        /// anything outside 0–9. The limit is on caret position, not on text length: with length 4,
        /// typing at position 2 of a box that already holds 4 characters is still allowed.
        /// </summary>
        public void PreviewTextInputNumberLenght(System.Windows.Controls.TextBox obj, int length, System.Windows.Input.TextCompositionEventArgs e)
        {
            if (((System.Windows.Controls.TextBox)e.Source).SelectionStart >= length)
            {
                e.Handled = true;
                return;
            }

            System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex("[^0-9]+");
            e.Handled = regex.IsMatch(e.Text);
        }

        /// <summary>
        /// Regex.IsMatch finds a forbidden run anywhere in the typed text, so input of several
        /// characters is rejected as a whole if any one falls outside the class.
        /// </summary>
        public void PreviewTextInputIP(System.Windows.Input.TextCompositionEventArgs e)
        {
            System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex("[^0-9|^.]+");
            e.Handled = regex.IsMatch(e.Text);
        }

        /// <summary>
        /// Only uppercase A–F pass along with the digits; lowercase hex letters are rejected.
        /// </summary>
        public void PreviewTextInputMAC(System.Windows.Input.TextCompositionEventArgs e)
        {
            System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex("[^0-9|^A-F]+");
            e.Handled = regex.IsMatch(e.Text);
        }

        /// <summary>
        /// The input is handled, and so blocked, when Shared.IsNonPrintableCharOrCharWithDiacrt
        /// returns true for the typed text.
        /// </summary>
        public void PreviewTextInputNonDiacritics(System.Windows.Controls.TextBox obj, System.Windows.Input.TextCompositionEventArgs e)
        {
            e.Handled = Miviro.UniConfig.Shared.IsNonPrintableCharOrCharWithDiacrt(e.Text);
        }

        /// <summary>
        /// Length limit only, by caret position; any character is accepted below it.
        /// </summary>
        public void PreviewTextInputLenght(System.Windows.Controls.TextBox obj, int length, System.Windows.Input.TextCompositionEventArgs e)
        {
            if (((System.Windows.Controls.TextBox)e.Source).SelectionStart >= length)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Combines the caret limit with the uppercase hex class used for MAC input.
        /// </summary>
        public void PreviewTextHex(System.Windows.Controls.TextBox obj, int length, System.Windows.Input.TextCompositionEventArgs e)
        {
            if (((System.Windows.Controls.TextBox)e.Source).SelectionStart >= length)
            {
                e.Handled = true;
                return;
            }

            System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex("[^0-9|^A-F]+");
            e.Handled = regex.IsMatch(e.Text);
        }

        /// <summary>
        /// Zero is left out: only 1–9 and uppercase A–F are accepted, below the caret limit.
        /// </summary>
        public void PreviewTextHex_19AF(System.Windows.Controls.TextBox obj, int length, System.Windows.Input.TextCompositionEventArgs e)
        {
            if (((System.Windows.Controls.TextBox)e.Source).SelectionStart >= length)
            {
                e.Handled = true;
                return;
            }
            
            System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex("[^1-9|^A-F]+");
            e.Handled = regex.IsMatch(e.Text);
        }

        /// <summary>
        /// Accepts digits and an uppercase A only, below the caret limit.
        /// </summary>
        public void PreviewTextWithA(System.Windows.Controls.TextBox obj, int length, System.Windows.Input.TextCompositionEventArgs e)
        {
            if (((System.Windows.Controls.TextBox)e.Source).SelectionStart >= length)
            {
                e.Handled = true;
                return;
            }

            System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex("[^0-9|^A]+");
            e.Handled = regex.IsMatch(e.Text);
        }
        #endregion // Validation Methods



        #endregion // CONFIGURATION ITEMS
        #region TERMINAL
        /// <summary>
        /// Opens the port itself, and the receive loop starts only if the port reports open.
        /// Otherwise the failure is logged and IsTerminalActive stays true.
        /// </summary>
        public void StartTerminalThread()
        {
            // nastavení sériového portu
            ComPort.Instance.SetCom(Comm, System.Int32.Parse(BaudRate), System.IO.Ports.Parity.None, 8, System.IO.Ports.StopBits.One, LogDlg);

            // otevření sériového portu
            ComPort.Instance.Open();

            if (ComPort.Instance.IsOpen())
            {
                receivingFinished = false;
                //start thread here
                terminalThread = new System.Threading.Thread(() => TerminalThread()) { IsBackground = true };
                terminalThread.Start();
            }
            else
            {
                this.Log += "Nepodařilo se otevřít port " + Comm + "\r\n";
            }
        }

        /// <summary>
        /// Only sets the flag. The loop sees it within about 50 ms and closes the port on its way
        /// out.
        /// </summary>
        public void StopTerminalThread()
        {
            receivingFinished = true;
        }

        /// <summary>
        /// Appends everything received to Log as text until it is stopped, or until ReceivedSerial
        /// reports false through its out argument.
        /// </summary>
        private void TerminalThread()
        {
            //receive all the time while terminal thread is alive
            while (!receivingFinished == true)
            {
                System.Threading.Thread.Sleep(50);

                bool isPortOpen = false;
                var arRx = ComPort.Instance.ReceivedSerial(out isPortOpen);

                // A closed port ends the loop just as StopTerminalThread does; data from this last
                // read is still logged.
                if (isPortOpen == false)
                {
                    receivingFinished = true;
                }

                if (arRx != null && arRx.Length > 0)
                {
                    this.Log += Miviro.UniConfig.Shared.ToStringFromArray(arRx);
                }
            }

            //close port after receiving
            if (receivingFinished && ComPort.Instance != null)
            {
                // Errors while closing are swallowed, so the terminal thread always ends quietly.
                try
                {
                    ComPort.Instance.Close();
                }
                catch
                {
                }
            }
        }
        #endregion // TERMINAL
    }
}
