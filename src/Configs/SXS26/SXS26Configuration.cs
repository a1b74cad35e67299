/*
 * Holds the editable configuration of one device model as a lazily created singleton whose
 * properties raise change notifications for data binding, and moves that configuration between the
 * device, text or binary files and the UI. Download and Upload each run on a background thread
 * that sets up the shared ComPort and sends a handshake until a line starting with the
 * configuration prompt arrives. Download then reads parameter lines into the properties through
 * TxtParserConfiguration, and Upload writes generated parameter lines out, while both update
 * ComProgress, Log and CommunicationStatus. Because worker threads set bound properties,
 * OnPropertyChanged forwards each notification to a subscriber's dispatcher when that is needed.
 * CreateDefaultValues must first run with true, as the constructor does, before Clear can reset
 * the fixed-size collections in place.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.IO.Ports;
using System.IO;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Text.RegularExpressions;
using System.Windows.Input;


namespace Miviro.UniConfig.Configs.SXS26
{
    /// <summary>
    /// Single shared instance exposing scalar settings and observable collections. The transfer
    /// threads, the terminal thread and UI input handlers all read and write this one object.
    /// </summary>
    public sealed class SXS26Configuration : INotifyPropertyChanged, IConfig
    {
        /// <summary>
        /// Created on first access to Instance. The null check runs once outside the lock and again
        /// inside it, so two threads racing on first access still build only one object.
        /// </summary>
        private static SXS26Configuration instance = null;
        private static readonly object instanceLock = new object();
        public static SXS26Configuration Instance
        {
            get
            {
                if (instance == null)
                {
                    lock (instanceLock)
                    {
                        if (instance == null) instance = new SXS26Configuration();
                    }
                }
                return instance;
            }
        }

        /// <summary>
        /// Private so Instance is the only way to get an object. It builds the collections and
        /// fills them with defaults, which Clear later relies on.
        /// </summary>
        private SXS26Configuration()
        {
            CreateDefaultValues(true);
        }
        public Enums.DeviceTypeEnum DeviceType { get { return Enums.DeviceTypeEnum.SXS26; } }
        /// <summary>
        /// The baud rate is fixed, so the BaudRate setter below discards any value. Every port
        /// setup parses the string to 57600.
        /// </summary>
        public bool FixedBaudRate { get { return true; } }
        public string BaudRate { get { return "57600"; } set {  } }


        /// <summary>
        /// Name of the serial port. It is passed unchanged to ComPort.SetCom by Download, Upload
        /// and the terminal.
        /// </summary>
        private string comm;
        public string Comm
        {
            get { return comm; }
            set
            {
                if (comm != value)
                {
                    comm = value;
                    OnPropertyChanged("Comm");
                }
            }
        }

        private int defaultFlashFwCommunicationDelayMS;
        public int DefaultFlashFwCommunicationDelayMS
        {
            get { return defaultFlashFwCommunicationDelayMS; }
            set
            {
                if (defaultFlashFwCommunicationDelayMS != value)
                {
                    defaultFlashFwCommunicationDelayMS = value;
                    OnPropertyChanged("DefaultFlashFwCommunicationDelayMS");
                }
            }
        }

        private string log;
        public string Log
        {
            get { return log; }
            set
            {
                if (log != value)
                {
                    log = value;
                    OnPropertyChanged("Log");
                }
            }
        }

        private bool deviceConnected;
        public bool DeviceConnected
        {
            get { return deviceConnected; }
            set
            {
                if (deviceConnected != value)
                {
                    deviceConnected = value;
                    OnPropertyChanged("DeviceConnected");
                }
            }
        }

        /// <summary>
        /// Progress value from 0 upward, set by the transfer threads either from counted parameters
        /// or from 20 per failed attempt.
        /// </summary>
        private double comProgress;
        public double ComProgress
        {
            get { return comProgress; }
            set
            {
                if (comProgress != value)
                {
                    comProgress = value;
                    OnPropertyChanged("ComProgress");
                }
            }
        }

        /// <summary>
        /// Raised for the duration of each Download or Upload thread and cleared again in their
        /// final cleanup.
        /// </summary>
        private bool progressBarIsVisible = false;
        public bool ProgressBarIsVisible
        {
            get { return progressBarIsVisible; }
            set
            {
                if (progressBarIsVisible != value)
                {
                    progressBarIsVisible = value;
                    OnPropertyChanged("ProgressBarIsVisible");
                }
            }
        }

        private string serialNum;
        public string SerialNum
        {
            get { return serialNum; }
            set
            {
                if (serialNum != value)
                {
                    serialNum = value;
                    OnPropertyChanged("SerialNum");
                }
            }
        }

        /// <summary>
        /// File dialog filter in description|pattern pairs: one entry for .txt and one for .bin,
        /// which match the two FileTypes handled by Load.
        /// </summary>
        public string LoadFileFilter { get { return "Konfigurační soubor (.txt)|*.txt|Konfigurační soubor (.bin)|*.bin"; } }

        public string SaveFileFilter { get { return "Konfigurační soubor (.txt)|*.txt|Konfigurační soubor (.bin)|*.bin"; } }

        /// <summary>
        /// Holds only the most recently started reset thread. Earlier reset threads keep running
        /// unreferenced until their wait ends.
        /// </summary>
        private Thread resetStatusThread;
        /// <summary>
        /// Start of the current 10 s reset window. Every reset thread rewrites and then reads this
        /// one field.
        /// </summary>
        private DateTime now;
        private CommunicationStatusEnum communicationStatus;
        /// <summary>
        /// Every change to a value other than Unknown starts a new background thread that sets the
        /// status back to Unknown after about 10 seconds.
        /// </summary>
        public CommunicationStatusEnum CommunicationStatus
        {
            get { return communicationStatus; }
            set
            {
                if (communicationStatus != value)
                {
                    communicationStatus = value;
                    OnPropertyChanged("CommunicationStatus");

                    // Setting Unknown does not start a thread, so the reset done by ResetStatus
                    // does not schedule another reset.
                    if (communicationStatus != CommunicationStatusEnum.Unknown)
                    {
                        resetStatusThread = new Thread(new ThreadStart(() => ResetStatus())) { IsBackground = true };
                        resetStatusThread.Start();
                    }
                }
            }
        }
        /// <summary>
        /// Polls every 100 ms instead of sleeping 10 s in one call, so a later status change that
        /// rewrites the shared start time also extends this wait.
        /// </summary>
        private void ResetStatus()
        {
            // Example: Error is set at t=0 and Success at t=4. The second thread moves the shared
            // start to t=4, so both threads leave their loops near t=14. The first sets Unknown;
            // for the second the setter sees no change and does nothing.
            now = DateTime.UtcNow;
            while (DateTime.UtcNow - now < TimeSpan.FromSeconds(10))
            {
                Thread.Sleep(100);
            }
            // Runs on the reset thread. OnPropertyChanged moves the notification to a subscriber's
            // dispatcher when the subscriber needs it.
            this.CommunicationStatus = CommunicationStatusEnum.Unknown;
        }

        public bool IsLocked { get; set; }

        private bool isTerminalActive;
        /// <summary>
        /// Switching this on opens the port and starts the terminal reader. Switching it off only
        /// signals that reader to stop. Setting the same value again does nothing.
        /// </summary>
        public bool IsTerminalActive
        {
            get { return isTerminalActive; }
            set
            {
                if (isTerminalActive != value)
                {
                    isTerminalActive = value;
                    OnPropertyChanged("IsTerminalActive");
                    if (isTerminalActive)
                        StartTerminalThread();
                    else
                        StopTerminalThread();
                }
            }
        }

        private bool isReadOnly;
        public bool IsReadOnly
        {
            get { return isReadOnly; }
            set
            {
                if (isReadOnly != value)
                {
                    isReadOnly = value;
                    OnPropertyChanged("IsReadOnly"); 
                }
            }
        }

        public bool CanFlash { get { return true; } }

        /// <summary>
        /// Resets every scalar to its default and edits the existing collection items in place, so
        /// controls bound to those collections keep their references. Codes and Zones are the
        /// exception: they are rebuilt.
        /// </summary>
        public void Clear()
        {
            CreateDefaultValues(false);
        }

        /// <summary>
        /// Chooses the parser by file type. Any other FileTypes value returns false without reading
        /// the stream.
        /// </summary>
        public bool Load(Stream stream, FileTypes fileType)
        {
            bool result = false;
            if (fileType == FileTypes.TXT)
            {
                result = TxtParserConfiguration.LoadConfiguration(stream);
            }
            else if (fileType == FileTypes.BIN)
            {
                result = BinParserConfiguration.LoadConfigurationFromStream(stream);
            }
            return result;
        }

        /// <summary>
        /// Same dispatch as Load. The stream is handed to the parser, which does the writing. An
        /// unknown type returns false.
        /// </summary>
        public bool SaveConfiguration(FileStream fs, FileTypes fileType)
        {
            bool result = false;
            if (fileType == FileTypes.TXT)
            {
                result = TxtParserConfiguration.SaveConfiguration(fs);
            }
            else if (fileType == FileTypes.BIN)
            {
                result = BinParserConfiguration.SaveConfiguration(fs);
            }
            return result;
        }

        /// <summary>
        /// Returns at once. The result arrives later through DeviceConnected, ComProgress, Log and
        /// CommunicationStatus, which the worker thread sets.
        /// </summary>
        public void Download()
        {
            new Thread(new ThreadStart(DownloadThread)) { IsBackground = true }.Start();
        }

        /// <summary>
        /// Also asynchronous. SetSerNum reuses this path after setting setSerNum, so UploadThread
        /// decides which parameters to send.
        /// </summary>
        public void Upload()
        {
            new Thread(new ThreadStart(UploadThread)) { IsBackground = true }.Start();
        }

        public void Flash(Stream stream)
        {
        }

        /// <summary>
        /// Passed to ComPort.SetCom as its log callback. Each message becomes one Log line ending
        /// in CRLF.
        /// </summary>
        private void LogDlg(string log)
        {
            Log += log + "\r\n";
        }

        /// <summary>
        /// Zero means a normal upload. A positive value is the first parameter index for the next
        /// upload. UploadThread reads it and sets it back to zero.
        /// </summary>
        private int setSerNum = 0;
        /// <summary>
        /// The upload runs on its own thread after this returns, so the value 1000 must already be
        /// stored when that thread reaches its second stage.
        /// </summary>
        public void SetSerNum()
        {
            setSerNum = 1000;
            Upload();
        }

        /// <summary>
        /// Reads the configuration from the device one line at a time. The outer loop makes passes.
        /// Each pass waits up to 1 s for a complete CRLF-terminated line and handles at most one
        /// accepted line before its buffer is thrown away. The transfer ends when a SERIAL line is
        /// parsed or after five passes that time out.
        /// </summary>
        private void DownloadThread()
        {
            // Used only as the denominator for ComProgress. It does not limit how many lines are
            // accepted.
            int paramsCount = 69;
            int received = 0;
            int attempt = 0;

            DeviceConnected = false;
            bool success = false;

            List<byte> data = new List<byte>();
            List<byte> line = new List<byte>();

            // Writes the backing field directly, so no Log change notification is raised here.
            // Later appends then start from an empty string.
            if (log == null)
                log = string.Empty;
            // 57600 baud, no parity, 8 data bits, one stop bit. ComPort messages are routed into
            // Log through LogDlg.
            ComPort.Instance.SetCom(Comm, int.Parse(BaudRate), Parity.None, 8, StopBits.One, LogDlg);
            ProgressBarIsVisible = true;
            ComPort.Instance.Open();
            // attempt grows only when a pass times out, not when a line is accepted. A long
            // configuration can therefore take many passes, while five silent seconds end the
            // transfer.
            while (!success && attempt < 5)
            {
                // The handshake and CR are sent only until the prompt line has been seen. After
                // that, passes just wait for the next parameter line.
                if (!DeviceConnected)
                {
                    ComPort.Instance.SendSerial(Shared.StrToByteArray("KoNfIgMiviRo"));
                    Log += "KoNfIgMiviRo\r\n";
                    Thread.Sleep(50);
                    ComPort.Instance.SendSerial(ComPort.CR);
                }

                bool additionalBreak = false;
                // Local variable that only times this pass. It is unrelated to the field of the
                // same name used by ResetStatus.
                var now = DateTime.UtcNow;
                // A fresh buffer on each pass. Any bytes received after the handled line but
                // before the next pass are dropped with the old buffer.
                data = new List<byte>();
                while (!additionalBreak)
                {
                    Thread.Sleep(50);
                    bool isOpen;
                    // Returns whatever bytes arrived since the last poll, or null or empty when
                    // there were none. The open flag is not checked here.
                    byte[] temp = ComPort.Instance.ReceivedSerial(out isOpen);
                    if (temp != null && temp.Length > 0)
                        data.AddRange(temp);

                    var count = data.Count;
                    // The buffer counts as a line only when it holds at least three bytes and ends
                    // with CR LF, so a bare CRLF is never handled as a line.
                    if (count > 2 && data[count - 2] == 13 && data[count - 1] == 10)//CRLF
                    {
                        // Drops leading bytes until the first byte is a CR or a space. For example
                        // "ab cd\r\n" becomes " cd\r\n". If no such byte exists, the buffer
                        // empties and nothing is handled.
                        while (data.Count > 0 && (data[0] != 13 && data[0] != 32))
                            data.RemoveAt(0);

                        if (data.Count > 0)
                        {
                            // Converts the whole trimmed buffer, trailing CRLF included, so the
                            // log line below keeps the device's own line ending before another
                            // CRLF is added.
                            string line_str = Shared.ToStringFromArray(data);
                            if (!string.IsNullOrEmpty(line_str))
                            {
                                Log = log + line_str + "\r\n";

                                // Removes the CRLF and any leading spaces, so the prefix tests
                                // below see the parameter name first.
                                line_str = line_str.Replace("\r\n", "").TrimStart(' ');
                                // The prompt line marks the device as connected and resets
                                // progress. It also ends the pass, so the reply after the pass is
                                // sent.
                                if (line_str.StartsWith("KONFIGURACE", StringComparison.InvariantCultureIgnoreCase))
                                {
                                    DeviceConnected = true;
                                    ComProgress = 0;
                                    additionalBreak = true;
                                }
                                else if (DeviceConnected)
                                {
                                    // ParsingData applies the line to this object's properties. A
                                    // false result is treated as an unknown parameter.
                                    if (TxtParserConfiguration.ParsingData(line_str))
                                    {
                                        additionalBreak = true;
                                        received++;
                                        // Integer division before the value is stored in the
                                        // double. For example, 35 received lines give 3500 / 69 =
                                        // 50, and 69 lines give exactly 100.
                                        ComProgress = (100 * received) / paramsCount;
                                        // The SERIAL line is taken as the last one. It is checked
                                        // only after ParsingData has accepted it, so a rejected
                                        // SERIAL line does not finish the transfer.
                                        if (line_str.StartsWith("SERIAL", StringComparison.InvariantCultureIgnoreCase))
                                        {
                                            success = true;
                                            // Sends the same single-character reply that follows
                                            // every other accepted line, then three ESC bytes,
                                            // before the loop ends and the port is closed.
                                            ComPort.Instance.SendSerial(Shared.StrToByteArray("J"));
                                            ComPort.Instance.SendSerial(ComPort.ESC);
                                            ComPort.Instance.SendSerial(ComPort.ESC);
                                            ComPort.Instance.SendSerial(ComPort.ESC);
                                            CommunicationStatus = CommunicationStatusEnum.Success;
                                        }
                                    }
                                    else
                                    {
                                        // Logs the rejected text and sets Error, but the loop goes
                                        // on. A later accepted SERIAL line can still change the
                                        // status to Success.
                                        Log = log + "Nastala chyba při načítání konfigurace - neznámý parametr: " + line_str + "\r\n";
                                        additionalBreak = true;
                                        CommunicationStatus = CommunicationStatusEnum.Error;
                                    }
                                }
                            }
                        }
                    }

                    // Measured from the start of this pass. For example, the third timeout sets
                    // ComProgress to 60, and the fifth sets it to 100 and ends the outer loop.
                    if ((DateTime.UtcNow - now).TotalMilliseconds > 1000)
                    {
                        attempt++;
                        ComProgress = 20 * attempt;
                        break;
                    }
                }

                // Sent after every pass that ends connected without success, whether a line was
                // accepted, a line was rejected or the 1 s window ran out.
                if (DeviceConnected && !success)
                {
                    ComPort.Instance.SendSerial(Shared.StrToByteArray("J"));
                    Log += "J\r\n";
                }
            }
            // Reached when no SERIAL line was parsed within the allowed timeouts.
            if (!success)
            {
                CommunicationStatus = CommunicationStatusEnum.Error;
            }

            // Runs on both outcomes, so the port is released and the progress bar is hidden even
            // after an error.
            ComPort.Instance.Close();
            DeviceConnected = false;
            ProgressBarIsVisible = false;
        }

        /// <summary>
        /// Two stages. First the handshake is repeated until the prompt line arrives or five 1 s
        /// windows pass. Then every generated parameter line is written without waiting for any
        /// reply, and two ESC bytes finish the write.
        /// </summary>
        private void UploadThread()
        {
            int paramsCount = 69;
            int attempt = 0;

            DeviceConnected = false;

            List<byte> data = new List<byte>();
            List<byte> line = new List<byte>();
            // Progress starts from zero here, and a later prompt line resets it to zero again.
            ComProgress = 0;
            if (log == null)
                log = string.Empty;
            ComPort.Instance.SetCom(Comm, int.Parse(BaudRate), Parity.None, 8, StopBits.One, LogDlg);
            ProgressBarIsVisible = true;

            #region First stage - connect device
            // The handshake is sent on every pass, because this loop runs only while the device is
            // not connected.
            while (!DeviceConnected && attempt < 5)
            {
                ComPort.Instance.SendSerial(Shared.StrToByteArray("KoNfIgMiviRo"));
                // In serial-number mode the handshake and the received lines are not logged, so
                // Log shows only the outcome.
                if (setSerNum == 0)
                {
                    Log += "KoNfIgMiviRo\r\n";
                }
                Thread.Sleep(50);
                ComPort.Instance.SendSerial(ComPort.CR);

                bool additionalBreak = false;
                var now = DateTime.UtcNow;
                data = new List<byte>();
                // Uses the same line framing as DownloadThread: wait for a CRLF ending, then drop
                // bytes before the first CR or space.
                while (!additionalBreak)
                {
                    Thread.Sleep(50);
                    bool isOpen;
                    byte[] temp = ComPort.Instance.ReceivedSerial(out isOpen);
                    if (temp != null && temp.Length > 0)
                        data.AddRange(temp);

                    var count = data.Count;
                    if (count > 2 && data[count - 2] == 13 && data[count - 1] == 10)//CRLF
                    {
                        while (data.Count > 0 && (data[0] != 13 && data[0] != 32))
                            data.RemoveAt(0);

                        if (data.Count > 0)
                        {
                            // Keeps only bytes above 31, which removes CR, LF and other control
                            // bytes. No Replace is needed before the prefix test.
                            string line_str = Shared.ToStringFromArray(data.Where(x => x > 31));
                            if (!string.IsNullOrEmpty(line_str))
                            {
                                if (setSerNum == 0)
                                {
                                    Log = log + line_str + "\r\n";
                                }

                                line_str = line_str.TrimStart(' ');
                                if (line_str.StartsWith("KONFIGURACE", StringComparison.InvariantCultureIgnoreCase))
                                {
                                    DeviceConnected = true;
                                    ComProgress = 0;
                                    additionalBreak = true;
                                }
                            }
                        }
                    }

                    // After five timeouts DeviceConnected is still false, and the error branch
                    // below runs instead of the write stage.
                    if ((DateTime.UtcNow - now).TotalMilliseconds > 1000)
                    {
                        attempt++;
                        ComProgress = 20 * attempt;
                        break;
                    }
                }
            }
            #endregion

            #region Second stage - write properties to device
            if (DeviceConnected)
            {
                // 'ser' is the index of the parameter passed to GenerateCfgProperty. A normal
                // upload starts at 1. SetSerNum makes it start at 1000, so the generator is asked
                // for the serial-number entries instead of the full list. 'setSerNum' is reset at
                // once, so the next upload is a normal one again.
                int ser = 1;
                if (setSerNum > 0)
                {
                    ser = setSerNum;
                    setSerNum = 0;
                }
                // Runs until GenerateCfgProperty returns false. The text returned by that last
                // call is still sent if it is not empty.
                bool hasNextParameter = true;
                while (hasNextParameter)
                {
                    // Sets a 50 ms gap before each generated line.
                    Thread.Sleep(50);

                    string line_str;
                    // Passes the current index and then increments it. The first call receives 1,
                    // and ser becomes 2.
                    hasNextParameter = TxtParserConfiguration.GenerateCfgProperty(ser++, out line_str);
                    // An empty result sends nothing and leaves progress unchanged, but the loop
                    // goes on to the next index.
                    if (!string.IsNullOrEmpty(line_str))
                    {
                        // Each outgoing parameter line starts with U and ends with a single CR.
                        line_str = "U" + line_str;
                        ComPort.Instance.SendSerial(Shared.StrToByteArray(line_str));
                        ComPort.Instance.SendSerial(ComPort.CR);

                        // ser has already been incremented here. In serial-number mode it is at
                        // least 1001, so those lines are not logged, while a normal upload logs
                        // every line it sends.
                        if (ser < 1000)
                            Log = log + line_str + "\r\n";

                        // Uses the incremented index and integer division. For example, after the
                        // call for index 34, ser is 35 and progress is 3500 / 69 = 50.
                        ComProgress = (100 * ser) / paramsCount;
                    }
                }

                // Two ESC bytes 50 ms apart end the write. Success is set without any confirmation
                // read back from the device.
                ComPort.Instance.SendSerial(ComPort.ESC);
                Thread.Sleep(50);
                ComPort.Instance.SendSerial(ComPort.ESC);
                CommunicationStatus = CommunicationStatusEnum.Success;
            }
            #endregion

            #region Error - device not connected
            else
            {
                // Clears the serial-number request so that a failed attempt does not change the
                // next normal upload.
                setSerNum = 0;
                CommunicationStatus = CommunicationStatusEnum.Error;
            }
            #endregion

            // Common cleanup for both branches, so the port is released and the progress bar is
            // hidden on failure too.
            ComPort.Instance.Close();
            DeviceConnected = false;
            ProgressBarIsVisible = false;
        }

        /// <summary>
        /// The setter swaps the whole collection and notifies bindings. Clear does this only for
        /// Codes and Zones. The other collections keep their instance and have their items edited.
        /// </summary>
        private ObservableCollectionEx<Contacts> contacts;
        public ObservableCollectionEx<Contacts> Contacts
        {
            get { return contacts; }
            set
            {
                if (contacts != value)
                {
                    contacts = value;
                    this.OnPropertyChanged("Contacts");
                }
            }
        }

        /// <summary>
        /// Adds nothing while the collection is null, which is the case before
        /// CreateDefaultValues(true) has created it.
        /// </summary>
        private void AddContact(byte number, string name, bool sendState = false)
        {
            if (this.Contacts != null)
            {
                this.contacts.Add(new Contacts(number, name, sendState));
            }
        }

        private ObservableCollectionEx<Inputs> inputs;
        public ObservableCollectionEx<Inputs> Inputs
        {
            get { return inputs; }
            set
            {
                if (inputs != value)
                {
                    inputs = value;
                    this.OnPropertyChanged("Inputs");
                }
            }
        }

        /// <summary>
        /// Builds the item from number, name, state and programOutput.
        /// </summary>
        private void AddInputs(byte number, string name, int state = 0, int programOutput = 0, bool isContinuous = false)
        {
            if (this.Inputs != null)
            {
                this.inputs.Add(new Inputs(number, name, state, programOutput));
            }
        }

        private ObservableCollectionEx<Outputs> outputs;
        public ObservableCollectionEx<Outputs> Outputs
        {
            get { return outputs; }
            set
            {
                if (outputs != value)
                {
                    outputs = value;
                    this.OnPropertyChanged("Outputs");
                }
            }
        }

        private void AddOutputs(byte number, string name, int state = 0)
        {
            if (this.Outputs != null)
            {
                this.outputs.Add(new Outputs(number, name, state));
            }
        }

        private ObservableCollectionEx<Delay> delay;
        public ObservableCollectionEx<Delay> Delay
        {
            get { return delay; }
            set
            {
                if (delay != value)
                {
                    delay = value;
                    this.OnPropertyChanged("Delay");
                }
            }
        }

        /// <summary>
        /// The log argument belongs to the new Delay item. It is not the Log property of this
        /// class.
        /// </summary>
        private void AddDelay(byte number, int act, int deac, int timeType, bool log)
        {
            if (this.Delay != null)
            {
                this.delay.Add(new Delay(number, act, deac, timeType, log));
            }
        }

        private ObservableCollectionEx<Objects> objects;
        public ObservableCollectionEx<Objects> Objects
        {
            get { return objects; }
            set
            {
                if (objects != value)
                {
                    objects = value;
                    this.OnPropertyChanged("Objects");
                }
            }
        }

        /// <summary>
        /// Used only for the four default objects, each given a name and a four-character CID.
        /// </summary>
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
            get { return codes; }
            set
            {
                if (codes != value)
                {
                    codes = value;
                    this.OnPropertyChanged("Codes");
                }
            }
        }

        /// <summary>
        /// Appends one code row. No check for repeated codes is made.
        /// </summary>
        private void AddCodes(string cid, string description)
        {
            if (this.Codes != null)
            {
                this.codes.Add(new Codes(cid, description));
            }
        }

        private ObservableCollectionEx<Zones> zones;
        public ObservableCollectionEx<Zones> Zones
        {
            get { return zones; }
            set
            {
                if (zones != value)
                {
                    zones = value;
                    this.OnPropertyChanged("Zones");
                }
            }
        }

        /// <summary>
        /// Appends one zone row, a display name with a matching description.
        /// </summary>
        private void AddZones(string name, string description)
        {
            if (this.Zones != null)
            {
                this.zones.Add(new Zones(name, description));
            }
        }


        /// <summary>
        /// Fixed identifier returned for this device type.
        /// </summary>
        public string VERZE { get { return "SXS26"; } }

        private int pin;
        public int PIN
        {
            get { return pin; }
            set
            {
                if (pin != value)
                {
                    pin = value;
                    OnPropertyChanged("PIN");
                }
            }
        }

        private string heslo;
        public string HESLO
        {
            get { return heslo; }
            set
            {
                if (heslo != value)
                {
                    heslo = value;
                    OnPropertyChanged("HESLO");
                }
            }
        }

        private string idcislo;
        public string IDCISLO
        {
            get { return idcislo; }
            set
            {
                if (idcislo != value)
                {
                    idcislo = value;
                    OnPropertyChanged("IDCISLO");
                }
            }
        }

        private int objekt1;
        public int OBJEKT1
        {
            get { return objekt1; }
            set
            {
                if (objekt1 != value)
                {
                    objekt1 = value;
                    OnPropertyChanged("OBJEKT1");
                }
            }
        }

        private bool ezs;
        public bool EZS
        {
            get { return ezs; }
            set
            {
                if (ezs != value)
                {
                    ezs = value;
                    OnPropertyChanged("EZS");
                }
            }
        }

        private bool central;
        public bool CENTRAL
        {
            get { return central; }
            set
            {
                if (central != value)
                {
                    central = value;
                    OnPropertyChanged("CENTRAL");
                }
            }
        }

        private bool crypted;
        public bool CRYPTED
        {
            get { return crypted; }
            set
            {
                if (crypted != value)
                {
                    crypted = value;
                    OnPropertyChanged("CRYPTED");
                }
            }
        }

        private int connection;
        public int SelectedConnection
        {
            get { return connection; }
            set
            {
                if (connection != value)
                {
                    connection = value;
                    OnPropertyChanged("SelectedConnection");
                }
            }
        }

        private int selectedPathMain;
        public int SelectedPathMain
        {
            get { return selectedPathMain; }
            set
            {
                if (selectedPathMain != value)
                {
                    selectedPathMain = value;
                    OnPropertyChanged("SelectedPathMain");
                }
            }
        }

        private int selectedPathBackup1;
        public int SelectedPathBackup1
        {
            get { return selectedPathBackup1; }
            set
            {
                if (selectedPathBackup1 != value)
                {
                    selectedPathBackup1 = value;
                    OnPropertyChanged("SelectedPathBackup1");
                }
            }
        }

        private int selectedPathBackup2;
        public int SelectedPathBackup2
        {
            get { return selectedPathBackup2; }
            set
            {
                if (selectedPathBackup2 != value)
                {
                    selectedPathBackup2 = value;
                    OnPropertyChanged("SelectedPathBackup2");
                }
            }
        }

        private string lanipnet;
        public string LANIPNET
        {
            get { return lanipnet; }
            set
            {
                if (lanipnet != value)
                {
                    lanipnet = value;
                    OnPropertyChanged("LANIPNET");
                }
            }
        }

        private int lanportnet;
        public int LANPORTNET
        {
            get { return lanportnet; }
            set
            {
                if (lanportnet != value)
                {
                    lanportnet = value;
                    OnPropertyChanged("LANPORTNET");
                }
            }
        }

        private string landhcp;
        public string LANDHCP
        {
            get { return landhcp; }
            set
            {
                if (landhcp != value)
                {
                    landhcp = value;
                    OnPropertyChanged("LANDHCP");
                }
            }
        }

        private string langate;
        public string LANGATE
        {
            get { return langate; }
            set
            {
                if (langate != value)
                {
                    langate = value;
                    OnPropertyChanged("LANGATE");
                }
            }
        }

        private string lanippco;
        public string LANIPPCO
        {
            get { return lanippco; }
            set
            {
                if (lanippco != value)
                {
                    lanippco = value;
                    OnPropertyChanged("LANIPPCO");
                }
            }
        }

        private int lanportpco;
        public int LANPORTPCO
        {
            get { return lanportpco; }
            set
            {
                if (lanportpco != value)
                {
                    lanportpco = value;
                    OnPropertyChanged("LANPORTPCO");
                }
            }
        }

        private int lanudr;
        public int LANUDR
        {
            get { return lanudr; }
            set
            {
                if (lanudr != value)
                {
                    lanudr = value;
                    OnPropertyChanged("LANUDR");
                }
            }
        }

        private int lanwait;
        public int LANWAIT
        {
            get { return lanwait; }
            set
            {
                if (lanwait != value)
                {
                    lanwait = value;
                    OnPropertyChanged("LANWAIT");
                }
            }
        }

        private int lanzaludrz;
        public int LANZALUDRZ
        {
            get { return lanzaludrz; }
            set
            {
                if (lanzaludrz != value)
                {
                    lanzaludrz = value;
                    OnPropertyChanged("LANZALUDRZ");
                }
            }
        }

        private int lanztrata;
        public int LANZTRATA
        {
            get { return lanztrata; }
            set
            {
                if (lanztrata != value)
                {
                    lanztrata = value;
                    OnPropertyChanged("LANZTRATA");
                }
            }
        }

        /// <summary>
        /// Defaults to DefaultByClassIP in CreateDefaultValues.
        /// </summary>
        private Enums.SubnetMaskEnum lannetmask;
        public Enums.SubnetMaskEnum LANNETMASK
        {
            get { return lannetmask; }
            set
            {
                if (lannetmask != value)
                {
                    lannetmask = value;
                    OnPropertyChanged("LANNETMASK");
                }
            }
        }

        private string apn;
        public string APN
        {
            get { return apn; }
            set
            {
                if (apn != value)
                {
                    apn = value;
                    OnPropertyChanged("APN");
                }
            }
        }

        private string ipadr1;
        public string IPADR1
        {
            get { return ipadr1; }
            set
            {
                if (ipadr1 != value)
                {
                    ipadr1 = value;
                    OnPropertyChanged("IPADR1");
                }
            }
        }

        private int udrz;
        public int UDRZ
        {
            get { return udrz; }
            set
            {
                if (udrz != value)
                {
                    udrz = value;
                    OnPropertyChanged("UDRZ");
                }
            }
        }

        private int gprszaludrz;
        public int GPRSZALUDRZ
        {
            get { return gprszaludrz; }
            set
            {
                if (gprszaludrz != value)
                {
                    gprszaludrz = value;
                    OnPropertyChanged("GPRSZALUDRZ");
                }
            }
        }

        private string papjm;
        public string PAPPRJM
        {
            get { return papjm; }
            set
            {
                if (papjm != value)
                {
                    papjm = value;
                    OnPropertyChanged("PAPPRJM");
                }
            }
        }

        private string paphesl;
        public string PAPHESL
        {
            get { return paphesl; }
            set
            {
                if (paphesl != value)
                {
                    paphesl = value;
                    OnPropertyChanged("PAPHESL");
                }
            }
        }

        private string cislo1;
        public string CISLO1
        {
            get { return cislo1; }
            set
            {
                if (cislo1 != value)
                {
                    cislo1 = value;
                    OnPropertyChanged("CISLO1");
                }
            }
        }

        private int sit1;
        public int SIT1
        {
            get { return sit1; }
            set
            {
                if (sit1 != value)
                {
                    sit1 = value;
                    OnPropertyChanged("SIT1");
                }
            }
        }

        private int adresa1;
        public int ADRESA1
        {
            get { return adresa1; }
            set
            {
                if (adresa1 != value)
                {
                    adresa1 = value;
                    OnPropertyChanged("ADRESA1");
                }
            }
        }

        private int test;
        public int TEST
        {
            get { return test; }
            set
            {
                if (test != value)
                {
                    test = value;
                    OnPropertyChanged("TEST");
                }
            }
        }

        private int smszaludrz;
        public int SMSZALUDRZ
        {
            get { return smszaludrz; }
            set
            {
                if (smszaludrz != value)
                {
                    smszaludrz = value;
                    OnPropertyChanged("SMSZALUDRZ");
                }
            }
        }

        private bool nosendinfo;
        public bool NOSENDINFO
        {
            get { return nosendinfo; }
            set
            {
                if (nosendinfo != value)
                {
                    nosendinfo = value;
                    OnPropertyChanged("NOSENDINFO");
                }
            }
        }

        /// <summary>
        /// Resets scalars, then either builds the collections (true) or resets the existing items
        /// by index (false), then rebuilds the code and zone tables. It ends by overwriting some of
        /// the scalars reset at the start.
        /// </summary>
        public void CreateDefaultValues(bool isInitialisation)
        {
            // Each setter raises a notification only when the value changes. A property that is
            // already at its default stays silent here.
            PIN = 0;
            HESLO = "";
            IDCISLO = "";
            OBJEKT1 = 0;
            EZS = false;
            CENTRAL = false;
            CRYPTED = false;
            SelectedConnection = 0;
            SelectedPathMain = 0;
            SelectedPathBackup1 = 0;
            SelectedPathBackup2 = 0;
            LANIPNET = "";
            LANPORTNET = 0;
            LANDHCP = "";
            LANGATE = "";
            LANIPPCO = "";
            LANPORTPCO = 0;
            LANUDR = 0;
            LANWAIT = 0;
            LANZALUDRZ = 0;
            LANZTRATA = 0;
            LANNETMASK = Enums.SubnetMaskEnum.DefaultByClassIP;
            APN = "";
            IPADR1 = "";
            UDRZ = 0;
            GPRSZALUDRZ = 0;
            PAPPRJM = "";
            PAPHESL = "";
            CISLO1 = "";
            SIT1 = 0;
            ADRESA1 = 0;
            TEST = 0;
            SMSZALUDRZ = 0;
            NOSENDINFO = false;


            // The true branch replaces all seven collections. Controls bound to the old ones see
            // the change through the setters' notifications.
            if (isInitialisation)
            {
                this.Contacts = new ObservableCollectionEx<Contacts>();
                this.Inputs = new ObservableCollectionEx<Inputs>();
                this.Outputs = new ObservableCollectionEx<Outputs>();
                this.Delay = new ObservableCollectionEx<Delay>();
                this.Objects = new ObservableCollectionEx<Objects>();
                this.Codes = new ObservableCollectionEx<Codes>();
                this.Zones = new ObservableCollectionEx<Zones>();

                AddObjects("OBJEKT1", "1111");
                AddObjects("OBJEKT2", "2222");
                AddObjects("OBJEKT3", "3333");
                AddObjects("OBJEKT4", "4444");

                // Loop bounds create 8 contacts numbered 1 to 8, 5 inputs numbered 1 to 5, and 2
                // outputs and 2 delays numbered 1 and 2.
                for (int i = 1; i < 9; i++)
                {
                    AddContact((byte)i, "");
                }
                for (int i = 1; i < 6; i++)
                {
                    AddInputs((byte)i, "");
                }
                for (int i = 1; i < 3; i++)
                {
                    AddOutputs((byte)i, "");
                }
                for (int i = 1; i < 3; i++)
                {
                    AddDelay((byte)i, 0, 0, 0, false);
                }
            }
            else
            {
                // The reset branch indexes 4 objects, 8 contacts, 5 inputs, 2 outputs and 2
                // delays. It depends on the counts the true branch created, so those sizes must
                // change together.
                this.Objects[0].Name = "OBJEKT1";
                this.Objects[1].Name = "OBJEKT2";
                this.Objects[2].Name = "OBJEKT3";
                this.Objects[3].Name = "OBJEKT4";

                this.Objects[0].IsChecked = false;
                this.Objects[1].IsChecked = false;
                this.Objects[2].IsChecked = false;
                this.Objects[3].IsChecked = false;

                this.Objects[0].CID = "1111";
                this.Objects[1].CID = "2222";
                this.Objects[2].CID = "3333";
                this.Objects[3].CID = "4444";


                for (int i = 0; i < 8; i++)
                {
                    this.Contacts[i].Name = "";
                    this.Contacts[i].SendState = false;
                    // The assignment chains right to left, so SelectedSMS, SelectedInputs and
                    // SelectedObjects all become empty.
                    this.Contacts[i].SelectedObjects = this.Contacts[i].SelectedInputs = this.Contacts[i].SelectedSMS = "";
                }
                for (int i = 0; i < 5; i++)
                {
                    this.Inputs[i].Name = "";
                    this.Inputs[i].State = 0;
                    this.Inputs[i].ProgramOutput = 0;
                    this.Inputs[i].IsChecked = false;
                }
                for (int i = 0; i < 2; i++)
                {
                    this.Outputs[i].Name = "";
                    this.Outputs[i].State = 0;
                }
                for(int i = 0; i < 2; i++)
                {
                    // Chained assignment: TimeType, Deactivate and Activate all become 0.
                    this.Delay[i].Activate = this.Delay[i].Deactivate = this.Delay[i].TimeType = 0;
                    this.Delay[i].Log = false;
                }
                // New Codes and Zones collections are needed because both are refilled below.
                // Without them, each Clear would append another full copy to the existing rows.
                this.Codes = new ObservableCollectionEx<Codes>();
                this.Zones = new ObservableCollectionEx<Zones>();
            }

            // Rows are added in this order, and the list keeps that order. The final AddCodes call
            // adds a row with empty code and empty description.
            AddCodes("11AA", "NATLAK");
            AddCodes("111A", "POZAR");
            AddCodes("112A", "TISEN");
            AddCodes("113A", "POPLACH");
            AddCodes("313A", "OBNOVA");
            AddCodes("1133", "POPLACH 24");
            AddCodes("1134", "POPLACH");
            AddCodes("1135", "POPLACH");
            AddCodes("1136", "POPLACH");
            AddCodes("1137", "TAMPER");
            AddCodes("1138", "PRDPOPLACH");
            AddCodes("1144", "SAB ZONY");
            AddCodes("3144", "OBNOV ZONY");
            AddCodes("16A2", "TEST");
            AddCodes("1145", "TAMPER MOD");
            AddCodes("1146", "TICHY POPL");
            AddCodes("138A", "POR DETEKT");
            AddCodes("1383", "TAM DETEKT");
            AddCodes("13AA", "PORUCHA");
            AddCodes("33AA", "OBNOVA");
            AddCodes("13A1", "POR 230V");
            AddCodes("33A1", "OBNOV 230V");
            AddCodes("13A2", "SLABA BAT");
            AddCodes("33A2", "BATERIE OK");
            AddCodes("1312", "ZDROJ POR");
            AddCodes("3312", "ZDROJ OK");
            AddCodes("1321", "SIRENA POR");
            AddCodes("3321", "SIRENA OK");
            AddCodes("133A", "MODUL POR");
            AddCodes("333A", "MODUL OK");
            AddCodes("1333", "SBERNICE P");
            AddCodes("3333", "SBERNICE O");
            AddCodes("138A", "PORUCHA");
            AddCodes("1384", "BAT DETEKT");
            AddCodes("3384", "DET BAT OK");
            AddCodes("14A1", "ODEMKNUTO");
            AddCodes("34A1", "ZAMKNUTO");
            AddCodes("14A2", "ODEM PODS");
            AddCodes("34A2", "ZAMK PODS");
            AddCodes("", "");

            // Adds 40 zone rows and then 8 user rows, 48 in total, in that order.
            AddZones("Zóna 1", "ZONA 1");
            AddZones("Zóna 2", "ZONA 2");
            AddZones("Zóna 3", "ZONA 3");
            AddZones("Zóna 4", "ZONA 4");
            AddZones("Zóna 5", "ZONA 5");
            AddZones("Zóna 6", "ZONA 6");
            AddZones("Zóna 7", "ZONA 7");
            AddZones("Zóna 8", "ZONA 8");
            AddZones("Zóna 9", "ZONA 9");
            AddZones("Zóna 10", "ZONA 10");
            AddZones("Zóna 11", "ZONA 11");
            AddZones("Zóna 12", "ZONA 12");
            AddZones("Zóna 13", "ZONA 13");
            AddZones("Zóna 14", "ZONA 14");
            AddZones("Zóna 15", "ZONA 15");
            AddZones("Zóna 16", "ZONA 16");
            AddZones("Zóna 17", "ZONA 17");
            AddZones("Zóna 18", "ZONA 18");
            AddZones("Zóna 19", "ZONA 19");
            AddZones("Zóna 20", "ZONA 20");
            AddZones("Zóna 21", "ZONA 21");
            AddZones("Zóna 22", "ZONA 22");
            AddZones("Zóna 23", "ZONA 23");
            AddZones("Zóna 24", "ZONA 24");
            AddZones("Zóna 25", "ZONA 25");
            AddZones("Zóna 26", "ZONA 26");
            AddZones("Zóna 27", "ZONA 27");
            AddZones("Zóna 28", "ZONA 28");
            AddZones("Zóna 29", "ZONA 29");
            AddZones("Zóna 30", "ZONA 30");
            AddZones("Zóna 31", "ZONA 31");
            AddZones("Zóna 32", "ZONA 32");
            AddZones("Zóna 33", "ZONA 33");
            AddZones("Zóna 34", "ZONA 34");
            AddZones("Zóna 35", "ZONA 35");
            AddZones("Zóna 36", "ZONA 36");
            AddZones("Zóna 37", "ZONA 37");
            AddZones("Zóna 38", "ZONA 38");
            AddZones("Zóna 39", "ZONA 39");
            AddZones("Zóna 40", "ZONA 40");
            AddZones("Uživatel 1", "UZIVATEL 1");
            AddZones("Uživatel 2", "UZIVATEL 2");
            AddZones("Uživatel 3", "UZIVATEL 3");
            AddZones("Uživatel 4", "UZIVATEL 4");
            AddZones("Uživatel 5", "UZIVATEL 5");
            AddZones("Uživatel 6", "UZIVATEL 6");
            AddZones("Uživatel 7", "UZIVATEL 7");
            AddZones("Uživatel 8", "UZIVATEL 8");

            // These assignments run after the resets above, so the visible defaults are 1501 for
            // both ports, 4 for LANZTRATA and LANUDR, 120, 12 and 240. Each of these properties
            // therefore notifies twice in one call.
            LANPORTPCO = LANPORTNET = 1501;
            // Assignment runs right to left, so LANIPNET, LANIPPCO and LANGATE are all set to
            // 0.0.0.0.
            LANGATE = LANIPPCO = LANIPNET = "0.0.0.0";
            LANDHCP = "SXS26";
            LANZTRATA = LANUDR = 4;
            LANZALUDRZ = 120;
            IPADR1 = "0.0.0.0";
            UDRZ = 12;
            GPRSZALUDRZ = 240;
        }

        #region pro zadavani IP adres, diakritiky a cisel s max delkou       
        /// <summary>
        /// Refuses the typed text once the caret is at or past length, and otherwise refuses any
        /// text containing a non-digit. For example, with length 4 and the caret at 4, the key is
        /// rejected. Setting e.Handled stops WPF from inserting the text.
        /// </summary>
        public void PreviewTextInputNumberLenght(TextBox obj, int length, TextCompositionEventArgs e)
        {
            // Tests the caret position, not the current text length, and reads it from e.Source,
            // not from obj.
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

        public void PreviewTextInputIP(TextCompositionEventArgs e)
        {
            // Marks the input handled when the typed text contains any character outside this
            // class.
            Regex regex = new Regex("[^0-9|^.]+");
            e.Handled = regex.IsMatch(e.Text);
        }

        /// <summary>
        /// Refusal is decided entirely by Shared.IsNonPrintableCharOrCharWithDiacrt on the typed
        /// text.
        /// </summary>
        public void PreviewTextInputNonDiacritics(TextBox obj, TextCompositionEventArgs e)
        {
            e.Handled = Shared.IsNonPrintableCharOrCharWithDiacrt(e.Text);
        }

        /// <summary>
        /// Limits only the caret position and accepts any character below the limit.
        /// </summary>
        public void PreviewTextInputLenght(TextBox obj, int length, TextCompositionEventArgs e)
        {
            if (((TextBox)e.Source).SelectionStart >= length)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Same caret limit as the number handler. Below it, only characters inside the class pass:
        /// digits and uppercase A to F. For example, "B" is accepted and "b" is rejected.
        /// </summary>
        public void PreviewTextHex(TextBox obj, int length, TextCompositionEventArgs e)
        {
            if (((TextBox)e.Source).SelectionStart >= length)
            {
                e.Handled = true;
            }
            else
            {
                Regex regex = new Regex("[^0-9|^A-F]+");
                e.Handled = regex.IsMatch(e.Text);
            }
        }

        /// <summary>
        /// Runs the same caret limit and the same character class as PreviewTextHex.
        /// </summary>
        public void PreviewTextHex_19AF(TextBox obj, int length, TextCompositionEventArgs e)
        {
            if (((TextBox)e.Source).SelectionStart >= length)
            {
                e.Handled = true;
            }
            else
            {
                Regex regex = new Regex("[^0-9|^A-F]+");
                e.Handled = regex.IsMatch(e.Text);
            }
        }
        /// <summary>
        /// Below the caret limit, accepts digits and uppercase A only.
        /// </summary>
        public void PreviewTextWithA(TextBox obj, int length, TextCompositionEventArgs e)
        {
            if (((TextBox)e.Source).SelectionStart >= length)
            {
                e.Handled = true;
            }
            else
            {
                Regex regex = new Regex("[^0-9|^A]+");
                e.Handled = regex.IsMatch(e.Text);
            }
        }
        #endregion
        #region terminal
        /// <summary>
        /// Opens the port with the same settings as the transfers. The reader thread starts only if
        /// ComPort then reports the port as open. Otherwise the failure is logged with the port
        /// name.
        /// </summary>
        public void StartTerminalThread()
        {
            ComPort.Instance.SetCom(Comm, int.Parse(BaudRate), Parity.None, 8, StopBits.One, LogDlg);
            ComPort.Instance.Open();

            if (ComPort.Instance.IsOpen())
            {
                // Cleared before the thread starts, so the thread's loop condition is already
                // false when it first checks.
                receivingFinished = false;
                terminalThread = new Thread(new ThreadStart(() => TerminalThread())) { IsBackground = true };
                terminalThread.Start();
            }
            else
            {
                Log += "Nepodařilo se otevřít port " + Comm + "\r\n";
            }
        }
        
        /// <summary>
        /// Only sets the flag. The reader sees it at its next 50 ms poll, leaves its loop and
        /// closes the port itself.
        /// </summary>
        public void StopTerminalThread()
        {
            receivingFinished = true;
        }

        /// <summary>
        /// Starts as true, so the reader loop does not run unless StartTerminalThread has cleared
        /// the flag.
        /// </summary>
        private bool receivingFinished = true;
        private Thread terminalThread;

        /// <summary>
        /// Polls the port every 50 ms and appends the received text to Log until it is stopped or
        /// the port reports closed. It then closes the port.
        /// </summary>
        private void TerminalThread()
        {
            while (!receivingFinished)
            {
                Thread.Sleep(50);
                byte[] data;
                bool isOpen;
                data = ComPort.Instance.ReceivedSerial(out isOpen);
                // A port reported as closed ends the loop after this iteration, and any data from
                // this poll is still logged below.
                if (!isOpen)
                    receivingFinished = true;

                if (data != null && data.Length > 0)
                {
                    // Raw text is appended with no added line break, unlike LogDlg, so the
                    // device's own line endings shape the terminal view.
                    Log += Shared.ToStringFromArray(data);
                }                
            }

            if (receivingFinished)
            {
                // Errors from Close are discarded, so a port that is already gone does not end the
                // thread with an exception.
                try
                {
                    ComPort.Instance.Close();
                }
                catch
                {
                }
            }
        }
        #endregion






        #region INotifyPropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Called from UI code and from the transfer, reset and terminal threads, so it has to
        /// reach subscribers on their own threads.
        /// </summary>
        private void OnPropertyChanged(string propName)
        {
            if (this.PropertyChanged != null)
                foreach (PropertyChangedEventHandler handler in PropertyChanged.GetInvocationList())
                {
                    // Handles each subscriber on its own. When the handler's target is a
                    // DispatcherObject and the current thread lacks access to it, the call goes
                    // through Dispatcher.Invoke at DataBind priority and blocks the worker until
                    // it finishes. All other handlers run directly on the calling thread.
                    var dependencyObject = handler.Target as DispatcherObject;
                    if (dependencyObject != null && !dependencyObject.CheckAccess())
                        dependencyObject.Dispatcher.Invoke(DispatcherPriority.DataBind, handler, this, new PropertyChangedEventArgs(propName));
                    else
                        handler(this, new PropertyChangedEventArgs(propName));
                }
        }
        #endregion
    }
}
