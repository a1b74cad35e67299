/*
 * Holds one device type's settings as a single shared, bindable object and moves them between
 * files, the device and the UI. Setters raise PropertyChanged through a dispatcher-aware helper,
 * because many of them are called from background threads. Files go through the TXT and BIN parser
 * classes. Device traffic goes through ComPort.Instance: Download, Upload, Flash, SetSerNum and
 * the serial-number query fill PartSendingList and send a first page, then ReceiveThread and
 * Instance_MessageFromObjectResponse advance SendNumberPage one confirmed page at a time.
 * requirementType, SendNumberPage, PartSendingList and globalCounter are shared by every exchange,
 * so starting a second exchange overwrites the first one's state.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using Miviro.UniConfig.Configs;
using static Miviro.UniConfig.Enums;

namespace Miviro.UniConfig.Configs.SXS26new
{
    /// <summary>
    /// Every property setter compares the old and new value and raises PropertyChanged only on a
    /// real change, so assigning an equal value is silent. Public members reached through Instance
    /// are bound by the UI and filled by the parser classes, while the private methods below run
    /// the serial protocol on background threads.
    /// </summary>
    public sealed class SXS26newConfiguration : INotifyPropertyChanged, IConfig
    {
        /// <summary>
        /// Marked volatile so the unlocked first check in Instance never sees a half-built object
        /// published by another thread.
        /// </summary>
        private static volatile SXS26newConfiguration instance = null;

        /// <summary>
        /// Guards the second check in Instance, so two threads racing on first access still create
        /// only one configuration.
        /// </summary>
        private static readonly object instanceLock = new object();

        /// <summary>
        /// Port name handed to ComPort.Instance.SetCom each time a session opens a connection.
        /// </summary>
        private string comm;

        /// <summary>
        /// Pause in milliseconds that SendingFwPageMethod waits before each firmware packet after
        /// the first.
        /// </summary>
        private int defaultFlashFwCommunicationDelayMS;

        private string log;

        private bool deviceConnected;

        private double comProgress;

        /// <summary>
        /// Starts true so the terminal loop counts as stopped until StartTerminalThread clears it,
        /// and TerminalThread runs only while it stays false.
        /// </summary>
        private bool receivingFinished = true;

        private bool progressBarIsVisible;

        private string serialNum;

        // Thread pro pozdržení resetu barevného indikátoru stavu komunikace
        private Thread resetStatusThread;

        /// <summary>
        /// Start time shared by all running ResetStatus threads; a newer status change overwrites
        /// it, so every waiting reset thread then counts its 10 s from the latest change.
        /// </summary>
        private DateTime now;

        private CommunicationStatusEnum communicationStatus;

        private bool isTerminalActive;

        private bool isReadOnly;

        /// <summary>
        /// Chooses how ReceiveThread cuts the payload out of a reply and which branch of
        /// Instance_MessageFromObjectResponse handles it; set by each entry method before its first
        /// send.
        /// </summary>
        private RequirementTypesEnum requirementType;

        // Thread pro odeslání paketu
        private Thread rxThread;

        /// <summary>
        /// Holds the newest sending thread: either the firmware sender or a resend watcher for the
        /// current page. Each new page replaces the reference without stopping the older thread,
        /// which ends on its own once its page is confirmed or its retries run out.
        /// </summary>
        private Thread txThread;

        // Čísla datových paketů
        private byte globalCounter = 0;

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

        /// <summary>
        /// Cache only: the MACADDRESS getter rebuilds it from the six two-character parts on every
        /// read.
        /// </summary>
        private string macaddress;

        private int lanudr;

        private int lanwait;

        private int lanzaludrz;

        private int lanztrata;

        private Enums.SubnetMaskEnum lannetmask;

        private string apn;

        private string ipadr1;

        private int udrz;

        private int gprszaludrz;

        /// <summary>
        /// The six parts start as "00" so MACADDRESS reads twelve zeros before any value has been
        /// assigned.
        /// </summary>
        private string mac1 = "00";

        private string mac2 = "00";

        private string mac3 = "00";

        private string mac4 = "00";

        private string mac5 = "00";

        private string mac6 = "00";

        private string papjm;

        private string paphesl;

        private string cislo1;

        private int sit1;

        private int adresa1;

        private int test;

        private int smszaludrz;

        private bool nosendinfo;

        private Thread terminalThread;

        /// <summary>
        /// Builds the collections and default values on first access; at this point no handler is
        /// attached, so the notifications raised here reach nobody.
        /// </summary>
        private SXS26newConfiguration()
        {
            this.CreateDefaultValues(true);
        }

        /// <summary>
        /// Jediná instance konfigurace.
        /// </summary>
        public static SXS26newConfiguration Instance
        {
            get
            {
                // Double-checked locking: the outer test skips the lock once the instance exists,
                // and the inner test stops a second construction by a thread that was waiting on
                // the lock.
                if (instance == null)
                {
                    lock (instanceLock)
                    {
                        if (instance == null)
                        {
                            instance = new SXS26newConfiguration();
                        }
                    }
                }

                return instance;
            }
        }

        ///<inheritdoc/>
        public Enums.DeviceTypeEnum DeviceType
        {
            get
            {
                return Enums.DeviceTypeEnum.SXS26new;
            }
        }

        ///<inheritdoc/>
        public bool FixedBaudRate
        {
            get
            {
                return true;
            }
        }

        ///<inheritdoc/>
        public string BaudRate
        {
            // Fixed value; the session methods pass it through int.Parse into ComPort.SetCom, so
            // it has to stay a plain decimal number.
            get
            {
                // Rychlost je pevna 57600 definovaná v rozhraní
                return "57600";
            }

            // Assignments are ignored, so bindings can write here without changing the fixed rate.
            set
            {
                // nemá význam nastavovat fixní hodnotu
            }
        }

        ///<inheritdoc/>
        public string Comm
        {
            get => this.comm;

            set
            {
                if (this.comm != value)
                {
                    this.comm = value;
                    this.OnPropertyChanged("Comm");
                }
            }
        }

        /// <inheritdoc/>
        public int DefaultFlashFwCommunicationDelayMS
        {
            get => this.defaultFlashFwCommunicationDelayMS;

            set
            {
                if (this.defaultFlashFwCommunicationDelayMS != value)
                {
                    this.defaultFlashFwCommunicationDelayMS = value;
                    this.OnPropertyChanged("DefaultFlashFwCommunicationDelayMS");
                }
            }
        }

        ///<inheritdoc/>
        public string Log
        {
            get => this.log;

            set
            {
                if (this.log != value)
                {
                    this.log = value;
                    this.OnPropertyChanged("Log");
                }
            }
        }

        ///<inheritdoc/>
        public bool DeviceConnected
        {
            get => this.deviceConnected;

            set
            {
                if (this.deviceConnected != value)
                {
                    this.deviceConnected = value;
                    this.OnPropertyChanged("DeviceConnected");
                }
            }
        }

        ///<inheritdoc/>
        public double ComProgress
        {
            get => this.comProgress;

            set
            {
                if (this.comProgress != value)
                {
                    this.comProgress = value;
                    this.OnPropertyChanged("ComProgress");
                }
            }
        }

        ///<inheritdoc/>
        public bool ProgressBarIsVisible
        {
            get => this.progressBarIsVisible;

            set
            {
                if (this.progressBarIsVisible != value)
                {
                    this.progressBarIsVisible = value;
                    this.OnPropertyChanged("ProgressBarIsVisible");
                }
            }
        }

        ///<inheritdoc/>
        public string SerialNum
        {
            get => this.serialNum;

            set
            {
                if (this.serialNum != value)
                {
                    this.serialNum = value;
                    this.OnPropertyChanged("SerialNum");
                }
            }
        }

        ///<inheritdoc/>
        public string LoadFileFilter
        {
            // Offers both .bin and .txt for loading, matching the two branches of Load.
            get => "Konfigurační soubor (.bin)|*.bin|Konfigurační soubor (.txt)|*.txt";
        }

        ///<inheritdoc/>
        public string SaveFileFilter
        {
            // Offers only .bin, although SaveConfiguration also has a TXT branch.
            get => "Konfigurační soubor (.bin)|*.bin";
        }

        ///<inheritdoc/>
        public CommunicationStatusEnum CommunicationStatus
        {
            get => this.communicationStatus;

            // Any change to a status other than Unknown starts a background thread that reverts it
            // to Unknown 10 s later. Setting Unknown starts no thread, so the revert performed by
            // ResetStatus does not chain into another reset.
            set
            {
                if (this.communicationStatus != value)
                {
                    this.communicationStatus = value;
                    this.OnPropertyChanged("CommunicationStatus");

                    if (this.communicationStatus != CommunicationStatusEnum.Unknown)
                    {
                        this.resetStatusThread = new Thread(() => this.ResetStatus())
                        {
                            IsBackground = true,
                        };

                        this.resetStatusThread.Start();
                    }
                }
            }
        }

        // Reset barevného indikátoru stavu komunikace po 10s
        private void ResetStatus()
        {
            // Polls every 100 ms instead of one long sleep so that a later status change, which
            // rewrites this.now, pushes the deadline back for this thread too.
            this.now = DateTime.UtcNow;

            while (DateTime.UtcNow - this.now < TimeSpan.FromSeconds(10))
            {
                Thread.Sleep(100);
            }

            // Goes through the property setter, so the UI is notified and, because the new value
            // is Unknown, no further reset thread is started.
            this.CommunicationStatus = CommunicationStatusEnum.Unknown;
        }

        ///<inheritdoc/>
        public bool IsLocked { get; set; }

        ///<inheritdoc/>
        public bool IsTerminalActive
        {
            get => this.isTerminalActive;

            // Turning the flag on opens the port and starts the terminal reader; turning it off
            // only sets the stop flag, and the reader closes the port on its next 50 ms poll.
            set
            {
                if (this.isTerminalActive != value)
                {
                    this.isTerminalActive = value;
                    this.OnPropertyChanged("IsTerminalActive");

                    if (this.isTerminalActive == true)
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

        ///<inheritdoc/>
        public bool IsReadOnly
        {
            get => this.isReadOnly;

            set
            {
                if (this.isReadOnly != value)
                {
                    this.isReadOnly = value;
                    this.OnPropertyChanged("IsReadOnly");
                }
            }
        }

        ///<inheritdoc/>
        public bool CanFlash
        {
            get => true;
        }

        ///<inheritdoc/>
        public void Clear()
        {
            // Passes false so the existing collection objects are kept and their items reset in
            // place, while Codes and Zones are rebuilt; this relies on the constructor having
            // created them.
            this.CreateDefaultValues(false);
        }

        /// <inheritdoc/>
        public bool Load(Stream stream, FileTypes fileType)
        {
            // Any file type other than TXT or BIN returns false without touching the stream.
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

        ///<inheritdoc/>
        public bool SaveConfiguration(FileStream fs, FileTypes fileType)
        {
            // Returns false for any other file type; the chosen parser decides what is written to
            // the stream.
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
        /// Nahrej konfiguraci ze zařízení.
        /// </summary>
        public void Download()
        {
            // Starts the read as a chain of page requests: page 0 is requested here, and each
            // confirmed reply asks for the next page until page 13, so a full read covers 14
            // pages.
            this.requirementType = RequirementTypesEnum.LoadConfiguration;
            this.SendNumberPage = 0;
            this.DeviceConnected = true;
            this.ComProgress = 0;

            PartSending objS = new PartSending();
            this.PartSendingList = new List<PartSending>();
            objS.PageNumber = this.SendNumberPage;
            objS.Sended = true;
            this.PartSendingList.Add(objS);
            // The list entry is added before sending so that when the reply comes,
            // PartSendingList[SendNumberPage] finds it: for a read, the list index equals the page
            // number.
            this.StateConfigurationEnum = StateConfigurationEnum.StartLoadingConfiguration;

            // A read request carries no data, only the page number low byte, high byte, and a
            // checksum byte; for page 0 that is 0x00, 0x00, sum.
            byte[] buffer = this.GetPageNumberAndSumAsArray();
            this.SendPageAndCreateThread(objS, buffer, true);
        }

        /// <summary>
        /// Ulož konfiguraci do zařízení.
        /// </summary>
        public void Upload()
        {
            // Sends the whole configuration as 14 data pages of 128 bytes plus a 15th page holding
            // a two-byte sum, one page at a time, each next page sent only after the device
            // confirms the previous one.
            this.requirementType = RequirementTypesEnum.SaveConfiguration;
            this.PartSendingList = new List<PartSending>();
            this.SendNumberPage = 0;
            this.DeviceConnected = true;
            this.ComProgress = 0;
            this.StateConfigurationEnum = StateConfigurationEnum.StartFlashingConfiguration;
            byte[] buffer;

            if (BinParserConfiguration.GetArrayConfiguration(false, out buffer))
            {
                // 1792 is 14 × 128. Any other length leaves the method without sending or logging,
                // and DeviceConnected stays true.
                if (buffer.Length == 1792)
                {
                    // Sums every byte except the last two into a 16-bit value; the additions wrap
                    // around in a short, and only the low 16 bits are sent. Example: 1790 bytes
                    // all equal to 1 give 1790 = 0x06FE.
                    short res = 0;

                    for (int i = 0; i < buffer.Length - 2; i++)
                    {
                        res += buffer[i];
                    }

                    // startIndex is advanced by 128 inside each call's argument, so pages 0 to 13
                    // take offsets 0, 128, … 1664 in order.
                    int startIndex = 0;
                    this.AddPartToList(Shared.SubArray(buffer, startIndex, 128), 0);
                    this.AddPartToList(Shared.SubArray(buffer, startIndex += 128, 128), 1);
                    this.AddPartToList(Shared.SubArray(buffer, startIndex += 128, 128), 2);
                    this.AddPartToList(Shared.SubArray(buffer, startIndex += 128, 128), 3);
                    this.AddPartToList(Shared.SubArray(buffer, startIndex += 128, 128), 4);
                    this.AddPartToList(Shared.SubArray(buffer, startIndex += 128, 128), 5);
                    this.AddPartToList(Shared.SubArray(buffer, startIndex += 128, 128), 6);
                    this.AddPartToList(Shared.SubArray(buffer, startIndex += 128, 128), 7);
                    this.AddPartToList(Shared.SubArray(buffer, startIndex += 128, 128), 8);
                    this.AddPartToList(Shared.SubArray(buffer, startIndex += 128, 128), 9);
                    this.AddPartToList(Shared.SubArray(buffer, startIndex += 128, 128), 10);
                    this.AddPartToList(Shared.SubArray(buffer, startIndex += 128, 128), 11);
                    this.AddPartToList(Shared.SubArray(buffer, startIndex += 128, 128), 12);
                    this.AddPartToList(Shared.SubArray(buffer, startIndex += 128, 128), 13);

                    // The sum goes out high byte first, so 0x06FE becomes 0x06, 0xFE as page 14.
                    this.AddPartToList(new byte[] { (byte)((res >> 8) & 0xFF), (byte)(res & 0xFF) }, 14);

                    // Only page 0 is sent here; SendNextConfigurationPage sends the rest as
                    // confirmations arrive.
                    PartSending sendedPart = this.PartSendingList[0];
                    if (sendedPart != null)
                    {
                        this.SendNumberPage = sendedPart.PageNumber;
                        this.SendPageCFGAndCreateThread(sendedPart, false);
                    }
                }
            }
            else
            {
                // The log text has no trailing newline, unlike most other messages.
                this.Log += "Chyba při vytvoření binární konfigurace pro následné uložení do zařízení";
                this.DeviceConnected = false;
            }
        }

        /// <summary>
        /// Nahraj firmware do zařízení.
        /// </summary>
        /// <param name="stream">Stream nahrávaného firmware.</param>
        public void Flash(Stream stream)
        {
            // Splits the firmware file into a prefix packet and 256-byte data packets, then hands
            // the list to a background thread that waits for the device handshake before sending.
            this.PartSendingList = new List<PartSending>();
            this.SendNumberPage = 0;
            this.DeviceConnected = true;
            this.ComProgress = 0;
            this.StateConfigurationEnum = StateConfigurationEnum.StartFlashingFirmware;

            // The first three bytes of the file form a header that goes into the prefix packet;
            // dataBuffer holds the remaining bytes.
            byte[] buffer = new byte[stream.Length];
            byte[] prefixBuffer = new byte[8];
            byte[] dataBuffer = new byte[stream.Length - 3];

            // Fills buffer from position 0, or throws EndOfStreamException if the stream ends
            // before buffer.Length bytes.
            this.ReadStream(stream, buffer, 0);

            if (buffer.Length > 0)
            {
                // Prefix layout: three 'a' bytes, the three header bytes from the file, then the
                // full-chunk count as low byte and high byte.
                prefixBuffer[0] = (byte)'a';
                prefixBuffer[1] = (byte)'a';
                prefixBuffer[2] = (byte)'a';
                prefixBuffer[3] = buffer[0];
                prefixBuffer[4] = buffer[1];
                prefixBuffer[5] = buffer[2];

                // Integer division counts only full 256-byte chunks. Example: a 1030-byte file has
                // 1027 data bytes, so count is 4 even though a 3-byte tail packet is also sent.
                int count = (buffer.Length - 3) / 256;
                prefixBuffer[6] = (byte)(count & 0xFF);
                prefixBuffer[7] = (byte)((uint)count >> 8);

                for (int i = 0; i < dataBuffer.Length; i++)
                {
                    dataBuffer[i] = buffer[i + 3];
                }

                int counter = 0;
                int packCounter = 0;
                int sizeLoad = 256;
                // The loop stops one chunk early, so the last chunk always goes through the tail
                // branch. Example: 1024 data bytes give loop chunks at 0, 256 and 512, then a
                // 256-byte tail at 768; 1027 bytes give four loop chunks and a 3-byte tail.
                int fileSize = dataBuffer.Length - sizeLoad;

                // The prefix becomes page 0, so data chunks are numbered from 1.
                this.AddPartToList(prefixBuffer, packCounter++);

                // Rozsekání dat na jednotlivé pakety a vložení do seznamu
                while (counter < fileSize)
                {
                    this.AddPartToList(Shared.SubArray(dataBuffer, counter, sizeLoad), packCounter++);
                    counter += sizeLoad;
                }

                fileSize = dataBuffer.Length;

                // The tail part is added whenever any data remains.
                if (counter < fileSize)
                {
                    // packCounter isn't raised again because the tail is the last packet.
                    this.AddPartToList(Shared.SubArray(dataBuffer, counter, fileSize - counter), packCounter);
                }

                // Opens the port and starts SendingFwPageMethod on a background thread; this
                // method returns at once.
                this.SendPageFwAndCreateThread();
            }
            else
            {
                // The same text as the upload failure message is used here, also without a
                // newline.
                this.Log += "Chyba při vytvoření binární konfigurace pro následné uložení do zařízení";
            }
        }

        ///<inheritdoc/>
        private void loadSerialNumFromDevice()
        {
            // Dotaz na seriové číslo
            this.DeviceConnected = true;
            // Page number 0xFFFF marks a serial-number exchange. It is also the value
            // SendPageAndCreateThread and ResendingPageMethod check to leave the page out of the
            // log.
            this.requirementType = RequirementTypesEnum.LoadSerialNum;
            PartSending objS = new PartSending();
            this.SendNumberPage = 0xFFFF;
            objS.PageNumber = this.SendNumberPage;
            objS.Sended = true;
            this.PartSendingList = new List<PartSending>();
            this.PartSendingList.Add(objS);

            // The request frame is 0xFF, 0xFF and a checksum, handled in the LoadSerialNum branch
            // of ReceiveThread.
            byte[] buffer = this.GetPageNumberAndSumAsArray();
            this.SendPageAndCreateThread(objS, buffer, true);
        }

        /// <summary>
        /// Nastaví seriové číslo zařízení.
        /// </summary>
        public void SetSerNum()
        {
            // The serial number is padded with zero bytes or cut to 20 bytes, so the device always
            // receives a 20-byte field.
            byte[] buffer = new byte[20];
            byte[] tmp = Shared.StrToByteArray(this.SerialNum);
            Array.Copy(tmp, 0, buffer, 0, Math.Min(tmp.Length, buffer.Length));

            this.requirementType = RequirementTypesEnum.SaveSerialNum;
            this.PartSendingList = new List<PartSending>();
            PartSending objS = new PartSending();
            this.SendNumberPage = 0xFFFF;
            objS.PageNumber = this.SendNumberPage;
            objS.Sended = true;
            objS.Buffer = buffer;
            this.PartSendingList = new List<PartSending>();
            this.PartSendingList.Add(objS);

            // After the two-byte page prefix and checksum the payload is 23 bytes long, which
            // selects the 0x17 type byte in prepareNoncryptedConfigurationDataToSend.
            this.SendPageCFGAndCreateThread(objS, false);
        }

        ///<inheritdoc/>
        private void ReadStream(Stream stream, byte[] buffer, int offset)
        {
            // Non-seekable streams are read from wherever they currently are.
            if (stream.CanSeek)
            {
                stream.Position = 0;
            }

            int toRead = buffer.Length - offset;

            while (toRead > 0)
            {
                // Read may return fewer bytes than asked for, so the loop keeps reading until the
                // remaining count reaches zero.
                int num = stream.Read(buffer, offset, toRead);

                if (num <= 0)
                {
                    // A zero return means end of stream before buffer was full; throwing stops
                    // Flash before it builds any packets.
                    throw new EndOfStreamException();
                }

                offset += num;
                toRead -= num;
            }
        }

        /// <summary>
        /// Phase marker; SendNextConfigurationPage checks EndFlashingConfiguration to treat the
        /// next confirmation as the end of an upload.
        /// </summary>
        public Enums.StateConfigurationEnum StateConfigurationEnum { get; private set; }

        /// <summary>
        /// Packets of the current exchange indexed by page number. A read grows it by one entry per
        /// request, an upload builds all 15 entries up front, and a firmware flash builds the
        /// prefix plus data chunks.
        /// </summary>
        public List<PartSending> PartSendingList { get; private set; }

        /// <summary>
        /// Number of the page currently awaiting confirmation; replies whose page number differs
        /// are treated as failures or ignored, depending on the request type.
        /// </summary>
        public int SendNumberPage { get; set; }

        private byte[] GetDataCFG(byte[] buffer, bool lastpage)
        {
            return this.GetData(buffer, lastpage);
        }

        /// <summary>
        /// Builds page number (two bytes) + page data + one checksum byte. Example: a 128-byte page
        /// gives 131 bytes and the 2-byte sum page gives 5 bytes; these lengths later pick the
        /// frame type byte.
        /// </summary>
        private byte[] GetData(byte[] buffer, bool lastpage)
        {
            byte[] prefix = this.GetPrefix(lastpage);
            byte[] data = Shared.CombineArray(new[] { prefix, buffer });

            // The checksum covers the prefix and the data, and is appended after them.
            byte sum = Shared.CRCByIndex(data, 0, 0);
            Array.Resize(ref data, data.Length + 1);
            data[data.Length - 1] = sum;

            return data;
        }

        /// <summary>
        /// Page number in little-endian order: page 13 becomes 0x0D, 0x00 and 0xFFFF becomes 0xFF,
        /// 0xFF.
        /// </summary>
        private byte[] GetPrefix(bool lastpage)
        {
            int offset = 0;
            byte[] prefix = new byte[2];

            prefix[offset++] = Shared.LoBYTE(Shared.LoUInt16((uint)this.SendNumberPage));
            prefix[offset++] = (byte)((uint)this.SendNumberPage >> 8);

            return prefix;
        }

        /// <summary>
        /// Builds the read request for the current page: two page bytes and a checksum.
        /// </summary>
        private byte[] GetPageNumberAndSumAsArray()
        {
            byte[] result = new byte[3];

            result[0] = Shared.LoBYTE(Shared.LoUInt16((uint)this.SendNumberPage));
            result[1] = (byte)((uint)this.SendNumberPage >> 8);

            // The sum is computed while result[2] is still zero, then stored there.
            byte sum = Shared.CRCByIndex(result, 0, 0);
            result[2] = sum;

            return result;
        }

        /// <summary>
        /// Passed to ComPort.SetCom as its logging callback; each message becomes a separate log
        /// line.
        /// </summary>
        private void LogDlg(string log)
        {
            this.Log += log + Environment.NewLine;
        }

        /// <summary>
        /// Used only for firmware; unlike SendPageAndCreateThread it checks that the port opened
        /// and starts no receive or resend threads, because SendingFwPageMethod reads the port
        /// itself.
        /// </summary>
        private void SendPageFwAndCreateThread()
        {
            this.ProgressBarIsVisible = true;
            ComPort.Instance.SetCom(this.Comm, int.Parse(this.BaudRate), System.IO.Ports.Parity.None, 8, System.IO.Ports.StopBits.One, this.LogDlg);
            ComPort.Instance.Open();

            if (ComPort.Instance.IsOpen())
            {
                this.txThread = new Thread(() => this.SendingFwPageMethod())
                {
                    IsBackground = true,
                };

                this.txThread.Start();
            }
            else
            {
                this.Log += "Nepodařilo se otevřít port " + this.Comm + Environment.NewLine;
                // Clearing DeviceConnected here ends the session state without a sending thread.
                this.DeviceConnected = false;
            }
        }

        private void SendPageCFGAndCreateThread(PartSending objS, bool load, bool lastpage = false)
        {
            // Marks the page as sent before framing; confirmation is tracked separately through
            // Confirmed.
            objS.Sended = true;

            byte[] buffer = this.GetDataCFG(objS.Buffer, lastpage);

            // Posílání dat
            this.SendPageAndCreateThread(objS, buffer, load);
        }

        /// <summary>
        /// Posílání konfigurace do zařízení .
        /// </summary>
        /// <param name="objS">Stránka konfigurace.</param>
        /// <param name="data">Data.</param>
        /// <param name="load">Zda se jedná o nahrávání čí vyčítání konfigurace.</param>
        private void SendPageAndCreateThread(PartSending objS, byte[] data, bool load)
        {
            // Opens the port for every page, sends the frame right away through SendData (which
            // also starts a receive thread), and then starts a watcher that resends the same frame
            // until the page is confirmed.
            this.ProgressBarIsVisible = true;
            ComPort.Instance.SetCom(this.Comm, int.Parse(this.BaudRate), System.IO.Ports.Parity.None, 8, System.IO.Ports.StopBits.One, this.LogDlg);
            ComPort.Instance.Open();
            this.SendData(data, this.globalCounter, load);

            // Serial-number exchanges use page 0xFFFF and are kept out of the log.
            if (objS.PageNumber < 0xFFFF)
            {
                this.Log += "Odesílání paketu č.: " + objS.PageNumber + Environment.NewLine;
            }

            // Threa pro opakované odeslání dat
            this.txThread = new Thread(() => this.ResendingPageMethod(data, objS, load))
            {
                IsBackground = true,
            };

            this.txThread.Start();
        }

        /// <summary>
        /// Příjem dat ze zařízení.
        /// </summary>
        private void ReceiveThread()
        {
            // Collects reply bytes for at most about one second and, once a full frame is there,
            // passes its payload on; if no full frame arrives it ends silently, and
            // ResendingPageMethod notices the missing confirmation.
            byte[] receiveBuffer;
            List<byte> allBuffer = new List<byte>();
            bool readMessage = false;
            // The timeout is measured from thread start; SendData starts this thread just before
            // sending so an early reply still falls inside the window.
            DateTime startTime = DateTime.UtcNow;

            while (!readMessage)
            {
                // Čtění probíhá co 50 ms
                Thread.Sleep(50);

                // Načtení dat z bufferu převodníku
                bool errorFlag;
                // The out flag is not used in this loop; only the returned bytes are.
                receiveBuffer = ComPort.Instance.ReceivedSerial(out errorFlag);

                // Část zprávy je v poli
                if (receiveBuffer != null)
                {
                    if (receiveBuffer.Length != 0)
                    {
                        // Kompletace celé odpovědi
                        allBuffer.AddRange(receiveBuffer);
                    }
                }

                // Waits for more than two bytes, then drops leading bytes until the buffer starts
                // with 0x02, which marks the start of a reply frame.
                if (allBuffer.Count > 2)
                {
                    // Najdi začátek odpovědi
                    while ((allBuffer.Count > 0) && (allBuffer[0] != 0x02))
                    {
                        allBuffer.RemoveAt(0);
                    }

                    // Délku odpovědi udává 7. byte, po jejím dosažení je vše přijato
                    if (allBuffer.Count > 7)
                    {
                        // Byte 6 is the payload length, and a frame is 7 header bytes + payload +
                        // 1 trailing byte. Example: length 132 gives 140 bytes. The count must
                        // match exactly, so a frame followed by extra bytes never matches and the
                        // loop runs to the timeout.
                        if (allBuffer.Count == allBuffer[6] + 8)
                        {
                            readMessage = true;
                        }
                    }
                }

                // Pokud se data nepřijmou do 1000 ms, příjem se ukončí
                if ((DateTime.UtcNow - startTime).TotalMilliseconds > 1000)
                {
                    // Leaves with readMessage still false, so nothing is dispatched.
                    break;
                }
            }

            // Odpověď je kompletní
            if (readMessage)
            {
                if (this.requirementType == RequirementTypesEnum.LoadConfiguration)
                {
                    // A config page reply has a 132-byte payload: page number (2), status (1), 128
                    // data bytes and one trailing byte, copied from index 7 onward.
                    if (allBuffer.Count > 139)
                    {
                        byte[] arrayForFlashJSAppCur = new byte[132];

                        for (int i = 0; i < 132; i++)
                        {
                            arrayForFlashJSAppCur[i] = allBuffer[7 + i];
                        }

                        this.Instance_MessageFromObjectResponse(arrayForFlashJSAppCur);
                    }
                }
                else if (this.requirementType == RequirementTypesEnum.SaveConfiguration)
                {
                    // A write confirmation is 12 bytes in total, with a 4-byte payload: page
                    // number, status and one more byte.
                    if (allBuffer.Count == 12)
                    {
                        byte[] arrayForFlashJSAppCur = new byte[4];

                        for (int i = 0; i < 4; i++)
                        {
                            arrayForFlashJSAppCur[i] = allBuffer[7 + i];
                        }

                        this.Instance_MessageFromObjectResponse(arrayForFlashJSAppCur);
                    }
                }
                else if (this.requirementType == RequirementTypesEnum.LoadSerialNum)
                {
                    // A serial-number reply has a 24-byte payload: page number (2), status (1), 20
                    // serial bytes and one trailing byte.
                    if (allBuffer.Count > 31)
                    {
                        byte[] arrayForSerialNum = new byte[24];

                        for (int i = 0; i < 24; i++)
                        {
                            arrayForSerialNum[i] = allBuffer[7 + i];
                        }

                        this.Instance_MessageFromObjectResponse(arrayForSerialNum);
                    }
                }
                else if (this.requirementType == RequirementTypesEnum.SaveSerialNum)
                {
                    if (allBuffer.Count == 12)
                    {
                        byte[] arrayForFlashJSAppCur = new byte[4];

                        for (int i = 0; i < 4; i++)
                        {
                            arrayForFlashJSAppCur[i] = allBuffer[7 + i];
                        }

                        this.Instance_MessageFromObjectResponse(arrayForFlashJSAppCur);
                    }
                }
            }
        }

        /// <summary>
        /// Checks that the payload length, status and page number fit the current request, stores
        /// the data, and triggers the next step of the exchange. Any failure logs a message, sets
        /// Error and clears DeviceConnected, which stops the chain; the resend watcher keeps
        /// checking its page after that.
        /// </summary>
        private void Instance_MessageFromObjectResponse(byte[] data)
        {
            int packetNumber = -1;
            byte requestStatus = 0;

            switch (this.requirementType)
            {
                case RequirementTypesEnum.LoadConfiguration:
                    if (data.Length == 132)
                    {
                        // Page number arrives low byte first, the same order GetPrefix uses.
                        packetNumber = (data[1] * 256) + data[0];
                        requestStatus = data[2];

                        // Status 1 nám indikuje úspěšné načtení stránky
                        if (requestStatus == 1)
                        {
                            // A reply for a page other than the one just requested is treated as a
                            // failed read.
                            if (packetNumber == this.SendNumberPage)
                            {
                                // Zápis přijatých dat do seznamu
                                PartSending page = this.PartSendingList[this.SendNumberPage];

                                // For a read, the list index equals the page number because
                                // SendQueryToNextPageConfiguration appends one entry per requested
                                // page, in order.
                                if (page != null)
                                {
                                    page.Confirmed = true;

                                    byte[] dataPage = new byte[128];
                                    // Copies the 128 data bytes at offset 3, leaving out the
                                    // trailing byte.
                                    Array.Copy(data, 3, dataPage, 0, data.Length - 4);
                                    page.Buffer = dataPage;
                                    // Integer progress over pages 0 to 13: page 0 gives 0, page 6
                                    // gives 46 and page 13 gives 100.
                                    this.ComProgress = 100 * page.PageNumber / 13;
                                    this.DeviceConnected = true;
                                }

                                // Page 13 is the last, so a complete read is 14 pages, which
                                // matches the count SendQueryToNextPageConfiguration checks before
                                // parsing.
                                this.SendQueryToNextPageConfiguration(this.SendNumberPage == 13);
                            }
                            else
                            {
                                this.Log += "Nepodařilo se úspěšně načíst konfiguraci. " + Environment.NewLine;
                                this.CommunicationStatus = CommunicationStatusEnum.Error;
                                this.DeviceConnected = false;
                            }
                        }
                        else
                        {
                            this.Log += "Nepodařilo se úspěšně načíst konfiguraci. (default status) " + Environment.NewLine;
                            this.CommunicationStatus = CommunicationStatusEnum.Error;
                            this.DeviceConnected = false;
                        }
                    }

                    break;

                // Write confirmations are only acted on when the payload is exactly 4 bytes; any
                // other length is ignored.
                case RequirementTypesEnum.SaveConfiguration:
                    if (data.Length == 4)
                    {
                        packetNumber = (data[1] * 256) + data[0];
                        requestStatus = data[2];

                        switch (requestStatus)
                        {
                            // Packet received ok
                            case 1:
                                // A status-1 reply for another page is dropped without a log
                                // entry, leaving the resend watcher of the current page to retry.
                                if (packetNumber == this.SendNumberPage)
                                {
                                    PartSending page = this.PartSendingList[this.SendNumberPage];

                                    if (page != null)
                                    {
                                        page.Confirmed = true;
                                        // Upload progress over 15 pages: page 0 gives 6 and page
                                        // 14 gives 100.
                                        this.ComProgress = 100 * (page.PageNumber + 1) / 15;
                                        this.DeviceConnected = true;
                                    }

                                    // Confirmation drives the upload forward; nothing else sends
                                    // the next page.
                                    this.SendNextConfigurationPage();
                                }

                                break;
                            // ErrorFirmwareSum
                            case 6:
                                // Each error status clears DeviceConnected and sets Error, and the
                                // log names the status; no further page is sent.
                                this.DeviceConnected = false;
                                this.Log += "Nepodařilo se úspěšně uložit konfiguraci. (ErrorFirmwareSum) " + Environment.NewLine;
                                this.CommunicationStatus = CommunicationStatusEnum.Error;

                                break;
                            // ErrorIsNotCorrectFlashMemory
                            case 5:
                                this.DeviceConnected = false;
                                this.Log += "Nepodařilo se úspěšně uložit konfiguraci. (ErrorIsNotCorrectFlashMemory) " + Environment.NewLine;
                                this.CommunicationStatus = CommunicationStatusEnum.Error;

                                break;
                            // ErrorLength
                            case 3:
                                this.DeviceConnected = false;
                                this.Log += "Nepodařilo se úspěšně uložit konfiguraci. (ErrorLength) " + Environment.NewLine;
                                this.CommunicationStatus = CommunicationStatusEnum.Error;

                                break;
                            // ErrorPacketSum
                            case 2:
                                this.DeviceConnected = false;
                                this.Log += "Nepodařilo se úspěšně uložit konfiguraci. (ErrorPacketSum) " + Environment.NewLine;
                                this.CommunicationStatus = CommunicationStatusEnum.Error;

                                break;
                            // ErrorSavingPage
                            case 4:
                                this.DeviceConnected = false;
                                this.Log += "Nepodařilo se úspěšně uložit konfiguraci. (ErrorSavingPage) " + Environment.NewLine;
                                this.CommunicationStatus = CommunicationStatusEnum.Error;

                                break;
                            default:
                                this.DeviceConnected = false;
                                this.Log += "Nepodařilo se úspěšně uložit konfiguraci. (default status) " + Environment.NewLine;
                                this.CommunicationStatus = CommunicationStatusEnum.Error;

                                break;
                        }
                    }

                    break;

                case RequirementTypesEnum.LoadSerialNum:
                    // Only a 24-byte payload is handled; anything else is ignored and left to the
                    // resend watcher.
                    if (data.Length == 24)
                    {
                        packetNumber = (data[1] * 256) + data[0];
                        requestStatus = data[2];

                        // Status 1 nám indikuje úspěšné načtení stránky
                        if (requestStatus == 1)
                        {
                            if (packetNumber == this.SendNumberPage)
                            {
                                // Zápis přijatých dat do seznamu
                                byte[] dataPage = new byte[20];
                                // Copies the 20 serial bytes, leaving out the trailing byte.
                                Array.Copy(data, 3, dataPage, 0, data.Length - 4);
                                // Keeps bytes up to the first one of value 32 or less, so zero
                                // padding, spaces and control bytes end the serial number.
                                // Example: "AB12" followed by zeros reads as "AB12".
                                this.SerialNum = Shared.ToStringFromArray(dataPage.TakeWhile(x => x > 32).ToArray());

                                PartSending page = this.PartSendingList[0];

                                if (page != null)
                                {
                                    page.Confirmed = true;
                                    page.Buffer = dataPage;
                                    this.CommunicationStatus = CommunicationStatusEnum.Success;
                                    // Raised only after a confirmed serial-number exchange, so the
                                    // next frame carries a new counter.
                                    this.globalCounter++;
                                }
                                else
                                {
                                    this.Log += "Nepodařilo se úspěšně načíst seriové číslo. " + Environment.NewLine;
                                    this.CommunicationStatus = CommunicationStatusEnum.Error;
                                }

                                // The serial-number reply closes the session, which after a
                                // download also ends that whole sequence.
                                this.ProgressBarIsVisible = false;
                                this.DeviceConnected = false;
                            }
                            else
                            {
                                this.Log += "Nepodařilo se úspěšně načíst seriové číslo. " + Environment.NewLine;
                                this.CommunicationStatus = CommunicationStatusEnum.Error;
                                this.DeviceConnected = false;
                            }
                        }
                        else
                        {
                            this.Log += "Nepodařilo se úspěšně načíst seriové číslo. " + Environment.NewLine;
                            this.CommunicationStatus = CommunicationStatusEnum.Error;
                            this.DeviceConnected = false;
                        }
                    }

                    break;

                case RequirementTypesEnum.SaveSerialNum:
                    // The write confirmation is parsed the same way as for configuration pages;
                    // status 1 for the current page ends the session with Success.
                    if (data.Length == 4)
                    {
                        packetNumber = (data[1] * 256) + data[0];
                        requestStatus = data[2];

                        switch (requestStatus)
                        {
                            // Packet received ok
                            case 1:
                                if (packetNumber == this.SendNumberPage)
                                {
                                    PartSending page = this.PartSendingList[0];

                                    if (page != null)
                                    {
                                        page.Confirmed = true;
                                        this.CommunicationStatus = CommunicationStatusEnum.Success;
                                        this.globalCounter++;
                                    }

                                    this.ProgressBarIsVisible = false;
                                    this.DeviceConnected = false;
                                }

                                break;
                            // ErrorFirmwareSum
                            case 6:
                                this.DeviceConnected = false;
                                this.Log += "Nepodařilo se úspěšně uložit seriové číslo. (ErrorFirmwareSum)" + Environment.NewLine;
                                this.CommunicationStatus = CommunicationStatusEnum.Error;

                                break;
                            // ErrorIsNotCorrectFlashMemory
                            case 5:
                                this.DeviceConnected = false;
                                this.Log += "Nepodařilo se úspěšně uložit seriové číslo. (ErrorIsNotCorrectFlashMemory)" + Environment.NewLine;
                                this.CommunicationStatus = CommunicationStatusEnum.Error;

                                break;
                            // ErrorLength
                            case 3:
                                this.DeviceConnected = false;
                                this.Log += "Nepodařilo se úspěšně uložit seriové číslo. (ErrorLength)" + Environment.NewLine;
                                this.CommunicationStatus = CommunicationStatusEnum.Error;

                                break;
                            // ErrorPacketSum
                            case 2:
                                this.DeviceConnected = false;
                                this.Log += "Nepodařilo se úspěšně uložit seriové číslo. (ErrorPacketSum)" + Environment.NewLine;
                                this.CommunicationStatus = CommunicationStatusEnum.Error;

                                break;
                            // ErrorSavingPage
                            case 4:
                                this.DeviceConnected = false;
                                this.Log += "Nepodařilo se úspěšně uložit seriové číslo. (ErrorSavingPage)" + Environment.NewLine;
                                this.CommunicationStatus = CommunicationStatusEnum.Error;

                                break;
                            default:
                                this.DeviceConnected = false;
                                this.Log += "Nepodařilo se úspěšně uložit seriové číslo. (default)" + Environment.NewLine;
                                this.CommunicationStatus = CommunicationStatusEnum.Error;

                                break;
                        }
                    }

                    break;
            }
        }

        private void SendNextConfigurationPage()
        {
            // The counter is raised before the next frame is built, so each confirmed upload page
            // sends its successor with a new counter value.
            if (this.PartSendingList != null)
            {
                this.globalCounter++;

                // The state is set when the sum page is sent, so the confirmation seen here is the
                // sum page's and ends the upload.
                if (this.StateConfigurationEnum == StateConfigurationEnum.EndFlashingConfiguration)
                {
                    this.ProgressBarIsVisible = false;
                    this.DeviceConnected = false;
                    this.CommunicationStatus = CommunicationStatusEnum.Success;
                    this.Log += "Konfigurace úspěšně uložena. " + Environment.NewLine;
                }
                else
                {
                    // With 15 entries, data pages 1 to 13 go through this branch: after page 12 is
                    // confirmed 13 < 14 sends page 13, and after page 13 the test fails and the
                    // sum page follows.
                    if (this.SendNumberPage + 1 < this.PartSendingList.Count - 1)
                    {
                        PartSending sendedPart = this.PartSendingList[this.SendNumberPage + 1];

                        // The next entry's own number must match the expected page; otherwise
                        // nothing is sent and the chain stops without a log entry.
                        if (sendedPart != null && this.SendNumberPage + 1 == sendedPart.PageNumber)
                        {
                            this.SendNumberPage = sendedPart.PageNumber;
                            this.SendPageCFGAndCreateThread(sendedPart, false);
                        }
                    }
                    else
                    {
                        this.StateConfigurationEnum = StateConfigurationEnum.EndFlashingConfiguration;

                        // The last list entry is the two-byte sum page; SendNumberPage becomes 14
                        // so its confirmation passes the page-number check.
                        PartSending sendedPart = this.PartSendingList[this.PartSendingList.Count - 1];

                        if (sendedPart != null)
                        {
                            this.SendNumberPage++;
                            this.SendPageCFGAndCreateThread(sendedPart, false, true);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Posílání dotazů na nahrání konfigurace v jednotlivých paketech.
        /// </summary>
        /// <param name="isEnd">Zda byl poslední paket pro načtení konfigurace.</param>
        private void SendQueryToNextPageConfiguration(bool isEnd)
        {
            // Called after each confirmed read page; isEnd is true once page 13 has arrived.
            if (isEnd)
            {
                this.StateConfigurationEnum = StateConfigurationEnum.EndLoadingConfiguration;

                // Prvně je každá položka parsována a teprve hodnoty jsou nastaveny třídám
                bool result = false;

                // 14 × 128 = 1792 bytes, the same image size Upload requires.
                byte[] arrayForParsingJSAppCur = new byte[14 * 128];

                if (this.PartSendingList != null)
                {
                    // The image is only parsed when exactly 14 pages were collected; otherwise
                    // result stays false and the read is reported as failed.
                    if (this.PartSendingList.Count == 14)
                    {
                        int butFBIndex = 0;

                        foreach (PartSending page in this.PartSendingList)
                        {
                            // A page without data is skipped and later pages shift forward,
                            // leaving zeros at the end of the array.
                            if (page.Buffer != null)
                            {
                                for (int i = 0; i < page.Buffer.Length; i++)
                                {
                                    arrayForParsingJSAppCur[butFBIndex++] = page.Buffer[i];
                                }
                            }
                        }

                        // Načtení konfigurace z binárního pole stanic
                        result = BinParserConfiguration.LoadConfigurationFromDevice(arrayForParsingJSAppCur);
                    }
                }

                if (result == true)
                {
                    this.Log += "Konfigurace byla úspěšně vyčtena. " + Environment.NewLine;
                    this.CommunicationStatus = CommunicationStatusEnum.Success;
                    this.ProgressBarIsVisible = false;
                    this.DeviceConnected = false;
                    // A successful read chains into the serial-number query, which sets
                    // DeviceConnected again and shows progress until that reply arrives.
                    this.loadSerialNumFromDevice();
                }
                else
                {
                    this.Log += "Konfigurace nebyla úspěšně vyčtena. " + Environment.NewLine;
                    this.CommunicationStatus = CommunicationStatusEnum.Error;
                    this.ProgressBarIsVisible = false;
                    this.DeviceConnected = false;
                }
            }
            else
            {
                // Dotaz na další stránku
                PartSending objS = new PartSending();
                // The page number is raised before the entry is built, so the new list index
                // matches its page number.
                this.SendNumberPage++;
                objS.PageNumber = this.SendNumberPage;
                objS.Sended = true;
                this.PartSendingList.Add(objS);

                byte[] buffer = this.GetPageNumberAndSumAsArray();
                this.SendPageAndCreateThread(objS, buffer, true);
            }
        }

        /// <summary>
        /// Funkce pro odeselání firmware
        /// </summary>
        private void SendingFwPageMethod()
        {
            // Runs on its own thread: waits for the device handshake, sends the prefix, streams
            // the rest of the packets without waiting for acknowledgements, then listens for 20 s
            // for device output to judge the result.
            PartSending objS;
            bool millAck = false;
            int count = 0;
            // Uses = rather than +=, so the log is cleared and starts with the prompt to press the
            // device's reset button.
            this.Log = "Nahrávání firmware se spustí po stisku tlačítka RESET na vysílači. " + Environment.NewLine;

            // Pošli všechny bufery, pokud je odesílána odpověď nedojde k aktualizaci odeslaných paketů a jednoduše projdou dál
            if (this.PartSendingList != null)
            {
                if (this.PartSendingList.Count > 0)
                {
                    for (; count < this.PartSendingList.Count; count++)
                    {
                        objS = this.PartSendingList[count];

                        if (objS != null)
                        {
                            if (objS.Buffer != null)
                            {
                                // V prvním cyklu dochází k synchronizaci vysílače a čekání na RESET
                                if (count == 0)
                                {
                                    // i counts seconds from 1; the wait ends when the handshake
                                    // arrives or after about 20 s, when i passes 20.
                                    this.DeviceConnected = false;
                                    int i = 1;
                                    DateTime lastTime = DateTime.UtcNow;

                                    // Čekáme, než vysílač pošle 0x0A0A0A nebo 0x0C0C0C, každou vteřinu se posune ukazatel průběhu
                                    while (!millAck && i <= 20)
                                    {
                                        System.Threading.Thread.Sleep(50);

                                        // Načtení dat z bufferu převodníku
                                        bool errorFlag;
                                        byte[] receiveBuffer = ComPort.Instance.ReceivedSerial(out errorFlag);

                                        // The handshake is accepted only when a received chunk
                                        // starts with three 0x0A bytes or three 0x0C bytes; the
                                        // same bytes split across two reads are not recognised.
                                        if ((receiveBuffer != null) && (receiveBuffer.Length > 2))
                                        {
                                            if (((receiveBuffer[0] == 0x0A)
                                                && (receiveBuffer[1] == 0x0A)
                                                && (receiveBuffer[2] == 0x0A))
                                                || ((receiveBuffer[0] == 0x0C)
                                                && (receiveBuffer[1] == 0x0C)
                                                && (receiveBuffer[2] == 0x0C)))
                                            {
                                                // Vysílač potvrdil synchronizaci
                                                millAck = true;
                                            }
                                        }

                                        // Progress rises by 5 per elapsed second so the user sees
                                        // the wait for the reset.
                                        if ((DateTime.UtcNow - lastTime).TotalMilliseconds > 1000)
                                        {
                                            i++;
                                            lastTime = DateTime.UtcNow;
                                            this.ComProgress = 5 * i;
                                        }
                                    }

                                    // Pokud vše proběhlo, jak má, odešleme data
                                    if (millAck)
                                    {
                                        // The prefix is sent right after the handshake; percent is
                                        // (page + 1) × 100 / packet count. Example: 6 packets give
                                        // 16 for page 0 and 100 for page 5.
                                        this.DeviceConnected = true;
                                        ComPort.Instance.SendSerial(objS.Buffer);
                                        this.ComProgress = (((uint)objS.PageNumber + 1) * 100) / (uint)this.PartSendingList.Count;
                                        objS.Confirmed = true;
                                        this.Log = "Vyčkejte, probíhá nahrávání nového firmware. " + Environment.NewLine;
                                    }
                                }
                                else
                                {
                                    // jestliže jsme se nesetkali s odesláním handshake
                                    if (!millAck)
                                    {
                                        // Without a handshake no data packet is sent, and count
                                        // stops at 1.
                                        break;
                                    }

                                    // The delay between packets is the only pacing, since no
                                    // acknowledgement is read while streaming.
                                    System.Threading.Thread.Sleep(this.DefaultFlashFwCommunicationDelayMS);
                                    ComPort.Instance.SendSerial(objS.Buffer);
                                    this.ComProgress = (((uint)objS.PageNumber + 1) * 100) / (uint)this.PartSendingList.Count;
                                    objS.Confirmed = true;
                                }
                            }
                        }
                    }
                }
            }

            // After streaming, any text the device prints within 20 s is appended to the log and
            // sets Success; if it prints nothing, the status is left as it was.
            if (millAck)
            {
                this.Log += "Odesláno " + count + " paketů " + Environment.NewLine;
                this.Log += "Pro ověření výsledku nahrávání čekám 20s na reset zařízení a výpis jeho interní komunikace. " +
                    Environment.NewLine;

                DateTime start = DateTime.UtcNow;
                DateTime lastTime = start;
                int i = 0;
                this.ComProgress = 0;

                // Čekáme 20s na výpis zařízení, každou vteřinu se posune ukazatel průběhu
                while ((DateTime.UtcNow - start).TotalMilliseconds < 20000)
                {
                    System.Threading.Thread.Sleep(50);

                    // Progress restarts from 0 and rises by 5 each second across the 20 s window.
                    if ((DateTime.UtcNow - lastTime).TotalMilliseconds > 1000)
                    {
                        lastTime = DateTime.UtcNow;
                        i++;
                        this.ComProgress = 100 * i / 20;
                    }

                    // Načtení dat z bufferu převodníku
                    bool errorFlag;
                    byte[] receiveBuffer = ComPort.Instance.ReceivedSerial(out errorFlag);

                    if (receiveBuffer != null)
                    {
                        if (receiveBuffer.Length != 0)
                        {
                            // Nyní jsme v módu, kdy nám firmware byl spuštěn
                            this.Log += Shared.ToStringFromArray(receiveBuffer);
                            this.CommunicationStatus = CommunicationStatusEnum.Success;
                        }
                    }
                }
            }
            else
            {
                // Reached when the handshake never came within the wait.
                this.Log += "Neproběhla synchronizace se zařízením, data se nepodařilo odeslat. " + Environment.NewLine;
                this.CommunicationStatus = CommunicationStatusEnum.Error;
            }

            // Both flags are cleared on every path; the port is left open.
            this.ProgressBarIsVisible = false;
            this.DeviceConnected = false;
        }

        /// <summary>
        /// Metoda pro opakování posílání ve vlákně txThread, pokud nedojde k přijmutí odpovědi.
        /// </summary>
        /// <param name="data">data odesílaného paketu.</param>
        /// <param name="objS">Aktuálně odesílaný paket.</param>
        /// <param name="load">Rozlišení zda se nahrává nebo načítá konfigurace.</param>
        private void ResendingPageMethod(byte[] data, PartSending objS, bool load)
        {
            // m counts retries. The page is checked once a second: confirmed means done; otherwise
            // the frame is resent with the current globalCounter, up to 5 times, and on the sixth
            // check (about 6 s after sending) the exchange fails and the port closes.
            int m = 1;

            if (data != null)
            {
                if (objS != null)
                {
                    // The loop has no other exit, so the thread runs until the page is confirmed
                    // or the retries are used up, even if the exchange failed in the meantime.
                    while (true)
                    {
                        // Jestliže je vše O.K. opusťte metodu
                        System.Threading.Thread.Sleep(1000);

                        if (objS.Confirmed)
                        {
                            return;
                        }

                        // Do vlákna dojdeme pouze, pokud se neprovede začátek nebo konec funkce (nedojde později k chybě v čekání)
                        this.DeviceConnected = false;

                        // After five resends the page counts as lost; progress is reset and the
                        // port is closed.
                        if (m > 5)
                        {
                            // Aktuální stránka nebyla odeslána
                            this.CommunicationStatus = CommunicationStatusEnum.Error;
                            this.ProgressBarIsVisible = false;
                            this.DeviceConnected = false;
                            this.ComProgress = 0;
                            ComPort.Instance.Close();
                            return;
                        }

                        // Jestliže je vše NOK posílejte další pokusy o odeslání
                        this.SendData(data, this.globalCounter, load);

                        if (objS.PageNumber < 0xFFFF)
                        {
                            this.Log = this.Log + "Odesílání paketu č.: " + objS.PageNumber.ToString() + ", opakování č: " + m.ToString() + Environment.NewLine;
                        }

                        // Shows retry progress: 20, 40 … 100 for retries 1 to 5.
                        this.ComProgress = 20 * m;
                        m++;
                    }
                }
            }
        }

        /// <summary>
        /// Přidání dalšího paketu do seznamu paketů.
        /// </summary>
        /// <param name="buffer">Posílané data.</param>
        /// <param name="pageNumber">Číslo paketu.</param>
        /// <returns>Zda bylo uspěšnné přidání paketu.</returns>
        private bool AddPartToList(byte[] buffer, int pageNumber)
        {
            // Returns false without adding anything when there is no list or no data.
            if (this.PartSendingList != null && buffer != null)
            {
                this.PartSendingList.Add(new PartSending() { Buffer = buffer, PageNumber = pageNumber });
                return true;
            }
            else
            {
                return false;
            }
        }

        // Odeslání požadavku do zařízení a spuštění příjmu odpovědi
        private void SendData(byte[] data, byte counter, bool load)
        {
            // The receive thread is started before the frame goes out so that a quick reply lands
            // in its one-second window. Each send, including each resend, starts its own receive
            // thread.
            this.rxThread = new Thread(() => this.ReceiveThread())
            {
                IsBackground = true,
            };

            this.rxThread.Start();

            // Sestavení paketu k odeslání
            byte[] sendData = this.prepareNoncryptedConfigurationDataToSend(counter, data, load);
            ComPort.Instance.SendSerial(sendData);
        }

        /// <summary>
        /// Frame = five-byte header, one type byte, the payload, then a checksum over everything
        /// except the leading 0x06.
        /// </summary>
        private byte[] prepareNoncryptedConfigurationDataToSend(byte counter, byte[] data, bool loadConfiguration = false)
        {
            byte[] sendData = new byte[0];
            // Only write payloads are sorted by length: 5 bytes (the framed two-byte sum page) get
            // 0x05, 23 bytes (the framed 20-byte serial number) get 0x17, and any other length,
            // such as a 131-byte config page, gets 0x83.
            bool isSerialNumber = !loadConfiguration && data.Length == 5;
            byte[] skeleton = this.CreateSkeleton(counter);
            // Reads keep 0x03 whatever the payload length. Example: a page query gives 5 + 1 + 3 +
            // 1 = 10 bytes.
            byte[] dataType = new byte[] { 0x03 };   // předvol načtení konfigurace

            if (!loadConfiguration)
            {
                if (!isSerialNumber)
                {
                    if (data.Length == 23)
                    {
                        dataType = new byte[] { 0x17 }; // Uložení IMEI
                    }
                    else
                    {
                        dataType = new byte[] { 0x83 }; // Uložení konfigurace
                    }
                }
                else
                {
                    dataType = new byte[] { 0x05 };    // Uložení seriového čísla
                }
            }

            sendData = Shared.CombineArray(new[] { skeleton, dataType, data });
            Array.Resize(ref sendData, sendData.Length + 1);
            // The sum starts at index 1, so it covers the header after 0x06, the type byte and the
            // payload.
            sendData[sendData.Length - 1] = Shared.CRCByIndex(sendData, 1, 0); // +CRC

            return sendData;
        }

        /// <summary>
        /// Header layout: 0x06, node address low and high byte, counter, then info type 0x65.
        /// </summary>
        private byte[] CreateSkeleton(byte counter)
        {
            byte infoType = 0x65;
            // Fixed address; it goes out as 0x18, 0x2A.
            uint nodeId = 0x2A18; // pevná adresa zařízení

            // Hlavička: 0x06 + adresa (LO, HI) + counter + typ dat
            return new byte[] { 0x6, Shared.LoBYTE(Shared.LoUInt16(nodeId)), (byte)(nodeId >> 8), counter, infoType };
        }
        /// <summary>
        /// Kolekce nastavených kontaktů
        /// </summary>
        public ObservableCollectionEx<Contacts> Contacts
        {
            // Replacing the collection raises a notification only when a different instance is
            // assigned; changes inside the collection are left to the collection itself.
            get => this.contacts;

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
        /// Přidá kontakt do kolekce kontaktů
        /// </summary>
        /// <param name="number">Číslo kontaktu.</param>
        /// <param name="name">Jméno kontaktu.</param>
        /// <param name="sendState">Možnost neodesílat stav.</param>
        private void AddContact(byte number, string name, bool sendState)
        {
            // The null check reads the property but adds through the field; both refer to the same
            // collection.
            if (this.Contacts != null)
            {
                this.contacts.Add(new Contacts(number, name, sendState));
            }
        }

        /// <summary>
        /// Kolekce nastavených vstupů
        /// </summary>
        public ObservableCollectionEx<Inputs> Inputs
        {
            get => this.inputs;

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
        /// Přidá vstup do kolekce vstupů
        /// </summary>
        /// <param name="number">Číslo vstupu.</param>
        /// <param name="name">Název vstupu.</param>
        /// <param name="state">Stav vstupu.</param>
        /// <param name="programOutput">Výstup programu vstupu.</param>
        /// <param name="isContinuous">Zda je vtup spojitý.</param>
        private void AddInputs(byte number, string name, int state, int programOutput, bool isContinuous)
        {
            if (this.Inputs != null)
            {
                // Every plain input is created with its last constructor argument set to true,
                // unlike balanced inputs, which get the caller's value.
                this.inputs.Add(new Inputs(number, name, state, programOutput, isContinuous, true));
            }
        }

        /// <summary>
        /// Kolekce nastavených vstupů v duálním režimu
        /// </summary>
        public ObservableCollectionEx<Inputs> InputsBalanced
        {
            get => this.inputsBalanced;

            set
            {
                if (this.inputsBalanced != value)
                {
                    this.inputsBalanced = value;
                    this.OnPropertyChanged("InputsBalanced");
                }
            }
        }

        /// <summary>
        /// Přidá vstup do kolekce vstupů v duálním režimu
        /// </summary>
        /// <param name="number">Číslo vstupu.</param>
        /// <param name="name">Název vstupu.</param>
        /// <param name="state">Stav vstupu.</param>
        /// <param name="programOutput">Výstup programu vstupu.</param>
        /// <param name="isContinuous">Zda je vtup spojitý.</param>
        /// <param name="isEnabled">Zda je vstup k dispozici.</param>
        private void AddInputsBalanced(byte number, string name, int state, int programOutput, bool isContinuous, bool isEnabled)
        {
            if (this.InputsBalanced != null)
            {
                this.inputsBalanced.Add(new Inputs(number, name, state, programOutput, isContinuous, isEnabled));
            }
        }

        /// <summary>
        /// Kolekce nastavených výstupů
        /// </summary>
        public ObservableCollectionEx<Outputs> Outputs
        {
            get => this.outputs;

            set
            {
                if (this.outputs != value)
                {
                    this.outputs = value;
                    this.OnPropertyChanged("Outputs");
                }
            }
        }

        /// <summary>
        /// Přidá výstup do kolekce výstupů
        /// </summary>
        /// <param name="number">Číslo výstupu.</param>
        /// <param name="name">Název výstupu.</param>
        /// <param name="state">Stav výstupu.</param>
        private void AddOutputs(byte number, string name, int state)
        {
            if (this.Outputs != null)
            {
                this.outputs.Add(new Outputs(number, name, state));
            }
        }

        /// <summary>
        /// Kolekce nastavených objektů
        /// </summary>
        public ObservableCollectionEx<Objects> Objects
        {
            get => this.objects;

            set
            {
                if (this.objects != value)
                {
                    this.objects = value;
                    this.OnPropertyChanged("Objects");
                }
            }
        }

        /// <summary>
        /// Přidá objekt do kolekce objektů
        /// </summary>
        /// <param name="name">Název objektu.</param>
        /// <param name="cid">Kód CID objektu</param>
        private void AddObjects(string name, string cid)
        {
            if (this.Objects != null)
            {
                this.objects.Add(new Objects(name, cid));
            }
        }

        /// <summary>
        /// Kolekce nastavených kódů CID
        /// </summary>
        public ObservableCollectionEx<Codes> Codes
        {
            get => this.codes;

            set
            {
                if (this.codes != value)
                {
                    this.codes = value;
                    this.OnPropertyChanged("Codes");
                }
            }
        }

        /// <summary>
        /// Přidá kód CID do kolekce kódů CID
        /// </summary>
        /// <param name="cid">Kód CID.</param>
        /// <param name="description">Popis kódu CID.</param>
        private void AddCodes(string cid, string description)
        {
            if (this.Codes != null)
            {
                this.codes.Add(new Codes(cid, description));
            }
        }

        /// <summary>
        /// Kolekce nastavených zón
        /// </summary>
        public ObservableCollectionEx<Zones> Zones
        {
            get => this.zones;

            set
            {
                if (this.zones != value)
                {
                    this.zones = value;
                    this.OnPropertyChanged("Zones");
                }
            }
        }

        /// <summary>
        /// Přidá název a popis zóny do kolekce zón
        /// </summary>
        /// <param name="name">Název zóny.</param>
        /// <param name="description">Popis zóny.</param>
        private void AddZones(string name, string description)
        {
            if (this.Zones != null)
            {
                this.zones.Add(new Zones(name, description));
            }
        }

        /// <summary>
        /// Verze zařízení
        /// </summary>
        public string VERZE
        {
            get => "SXS26new";
        }

        /// <summary>
        /// PIN kód pro zařízení
        /// </summary>
        public int? PIN
        {
            get => this.pin;

            set
            {
                if (this.pin != value)
                {
                    this.pin = value;
                    this.OnPropertyChanged("PIN");
                }
            }
        }

        /// <summary>
        /// Hesla uživatele pro zařízení
        /// </summary>
        public string HESLO
        {
            get => this.heslo;

            set
            {
                if (this.heslo != value)
                {
                    this.heslo = value;
                    this.OnPropertyChanged("HESLO");
                }
            }
        }

        /// <summary>
        /// Identifikační číslo objektu pro zařízení
        /// </summary>
        public string IDCISLO
        {
            get => this.idcislo;

            set
            {
                if (this.idcislo != value)
                {
                    this.idcislo = value;
                    this.OnPropertyChanged("IDCISLO");
                }
            }
        }

        /// <summary>
        /// Objekt, pro jaký objekt má byt zařízení nastaveno
        /// </summary>
        public int OBJEKT1
        {
            get => this.objekt1;

            set
            {
                if (this.objekt1 != value)
                {
                    this.objekt1 = value;
                    this.OnPropertyChanged("OBJEKT1");
                }
            }
        }

        /// <summary>
        /// Zda má defaultně být nastaven ezs režip nebo PCO
        /// </summary>
        public bool EZS
        {
            get => this.ezs;

            set
            {
                if (this.ezs != value)
                {
                    this.ezs = value;
                    this.OnPropertyChanged("EZS");
                }
            }
        }

        /// <summary>
        /// Nastavení SelectALL centrál a objektů
        /// </summary>
        public bool CENTRAL
        {
            get => this.central;

            set
            {
                if (this.central != value)
                {
                    this.central = value;
                    this.OnPropertyChanged("CENTRAL");
                }
            }
        }

        /// <summary>
        /// Zda je povolena šifrovaná komunikace
        /// </summary>
        public bool CRYPTED
        {
            get => this.crypted;

            set
            {
                if (this.crypted != value)
                {
                    this.crypted = value;
                    this.OnPropertyChanged("CRYPTED");
                }
            }
        }

        /// <summary>
        /// Informace o tom, že ovládání výstupů je spravováno systémem
        /// </summary>
        public bool OutputsManaged
        {
            get => this.outputsManaged;

            set
            {
                if (this.outputsManaged != value)
                {
                    this.outputsManaged = value;
                    this.OnPropertyChanged("OutputsManaged");
                }
            }
        }

        /// <summary>
        /// Výběr připojení
        /// </summary>
        public int SelectedConnection
        {
            get => this.connection;

            set
            {
                if (this.connection != value)
                {
                    this.connection = value;
                    this.OnPropertyChanged("SelectedConnection");
                }
            }
        }

        /// <summary>
        /// Hlavní cesta
        /// </summary>
        public int SelectedPathMain
        {
            get => this.selectedPathMain;

            set
            {
                if (this.selectedPathMain != value)
                {
                    this.selectedPathMain = value;
                    this.OnPropertyChanged("SelectedPathMain");
                }
            }
        }

        /// <summary>
        /// Záložní 1 cesta
        /// </summary>
        public int SelectedPathBackup1
        {
            get => this.selectedPathBackup1;

            set
            {
                if (this.selectedPathBackup1 != value)
                {
                    this.selectedPathBackup1 = value;
                    this.OnPropertyChanged("SelectedPathBackup1");
                }
            }
        }

        /// <summary>
        /// Záložní 2 cesta
        /// </summary>
        public int SelectedPathBackup2
        {
            get => this.selectedPathBackup2;

            set
            {
                if (this.selectedPathBackup2 != value)
                {
                    this.selectedPathBackup2 = value;
                    this.OnPropertyChanged("SelectedPathBackup2");
                }
            }
        }

        /// <summary>
        /// IP tunelu PCO
        /// </summary>
        public string LANIPNET
        {
            get => this.lanipnet;

            set
            {
                if (this.lanipnet != value)
                {
                    this.lanipnet = value;
                    this.OnPropertyChanged("LANIPNET");
                }
            }
        }

        /// <summary>
        /// Port tunelu PCO
        /// </summary>
        public int LANPORTNET
        {
            get => this.lanportnet;

            set
            {
                if (this.lanportnet != value)
                {
                    this.lanportnet = value;
                    this.OnPropertyChanged("LANPORTNET");
                }
            }
        }

        /// <summary>
        /// IP adresa tunelu
        /// </summary>
        public string LANDHCP
        {
            get => this.landhcp;

            set
            {
                if (this.landhcp != value)
                {
                    this.landhcp = value;
                    this.OnPropertyChanged("LANDHCP");
                }
            }
        }

        /// <summary>
        /// IP Brány
        /// </summary>
        public string LANGATE
        {
            get => this.langate;

            set
            {
                if (this.langate != value)
                {
                    this.langate = value;
                    this.OnPropertyChanged("LANGATE");
                }
            }
        }

        /// <summary>
        /// IP adresa PCO
        /// </summary>
        public string LANIPPCO
        {
            get => this.lanippco;

            set
            {
                if (this.lanippco != value)
                {
                    this.lanippco = value;
                    this.OnPropertyChanged("LANIPPCO");
                }
            }
        }

        /// <summary>
        /// Port PCO
        /// </summary>
        public int LANPORTPCO
        {
            get => this.lanportpco;

            set
            {
                if (this.lanportpco != value)
                {
                    this.lanportpco = value;
                    this.OnPropertyChanged("LANPORTPCO");
                }
            }
        }

        /// <summary>
        /// Zda je povolena vnitřní MAC adresa
        /// </summary>
        public bool USEINTERNALMAC
        {
            get => this.useinternalmac;

            set
            {
                if (this.useinternalmac != value)
                {
                    this.useinternalmac = value;
                    this.OnPropertyChanged("USEINTERNALMAC");
                }
            }
        }

        /// <summary>
        /// MAC adresa jednotky
        /// </summary>
        public string MACADDRESS
        {
            // Rebuilt from the six parts on each read, so edits through MAC1 to MAC6 show up here.
            get
            {
                this.macaddress = mac1 + mac2 + mac3 + mac4 + mac5 + mac6;
                return this.macaddress;
            }

            set
            {
                // Compared with the rebuilt value, so assigning the address the parts already form
                // does nothing.
                if (this.MACADDRESS != value)
                {
                    this.macaddress = value;

                    // Any value that isn't exactly 12 characters is replaced by twelve zeros
                    // rather than rejected.
                    if (this.macaddress.Length != 12)
                    {
                        this.macaddress = "000000000000";
                    }

                    // Splits into two-character parts: "A1B2C3D4E5F6" gives "A1", "B2", "C3",
                    // "D4", "E5", "F6".
                    mac1 = this.macaddress.Substring(0, 2);
                    mac2 = this.macaddress.Substring(2, 2);
                    mac3 = this.macaddress.Substring(4, 2);
                    mac4 = this.macaddress.Substring(6, 2);
                    mac5 = this.macaddress.Substring(8, 2);
                    mac6 = this.macaddress.Substring(10, 2);

                    // Only the six part properties are announced; bindings on MACADDRESS itself
                    // receive no notification from this setter.
                    this.OnPropertyChanged("MAC1");
                    this.OnPropertyChanged("MAC2");
                    this.OnPropertyChanged("MAC3");
                    this.OnPropertyChanged("MAC4");
                    this.OnPropertyChanged("MAC5");
                    this.OnPropertyChanged("MAC6");
                }
            }
        }

        public string MAC1
        {
            get => this.mac1;

            set
            {
                if (this.mac1 != value)
                {
                    this.mac1 = value;
                    this.OnPropertyChanged("MAC1");
                }
            }
        }

        public string MAC2
        {
            get => this.mac2;

            set
            {
                if (this.mac2 != value)
                {
                    this.mac2 = value;
                    this.OnPropertyChanged("MAC2");
                }
            }
        }

        public string MAC3
        {
            get => this.mac3;

            set
            {
                if (this.mac3 != value)
                {
                    this.mac3 = value;
                    this.OnPropertyChanged("MAC3");
                }
            }
        }

        public string MAC4
        {
            get => this.mac4;

            set
            {
                if (this.mac4 != value)
                {
                    this.mac4 = value;
                    this.OnPropertyChanged("MAC4");
                }
            }
        }

        public string MAC5
        {
            get => this.mac5;

            set
            {
                if (this.mac5 != value)
                {
                    this.mac5 = value;
                    this.OnPropertyChanged("MAC5");
                }
            }
        }

        public string MAC6
        {
            get => this.mac6;

            set
            {
                if (this.mac6 != value)
                {
                    this.mac6 = value;
                    this.OnPropertyChanged("MAC6");
                }
            }
        }

        /// <summary>
        /// Perioda odesílání informace v minutách
        /// </summary>
        public int LANUDR
        {
            get => this.lanudr;

            set
            {
                if (this.lanudr != value)
                {
                    this.lanudr = value;
                    this.OnPropertyChanged("LANUDR");
                }
            }
        }

        /// <summary>
        /// LAN Čekání na odpověď v sec
        /// </summary>
        public int LANWAIT
        {
            get => this.lanwait;

            set
            {
                if (this.lanwait != value)
                {
                    this.lanwait = value;
                    this.OnPropertyChanged("LANWAIT");
                }
            }
        }

        /// <summary>
        /// LAN zpoždění alarmu D'IOT
        /// </summary>
        public int LANZALUDRZ
        {
            get => this.lanzaludrz;

            set
            {
                if (this.lanzaludrz != value)
                {
                    this.lanzaludrz = value;
                    this.OnPropertyChanged("LANZALUDRZ");
                }
            }
        }

        /// <summary>
        /// LAN D'IOT Ztráta signálu v hodinách
        /// </summary>
        public int LANZTRATA
        {
            get => this.lanztrata;

            set
            {
                if (this.lanztrata != value)
                {
                    this.lanztrata = value;
                    this.OnPropertyChanged("LANZTRATA");
                }
            }
        }

        /// <summary>
        /// LAN Maska sítě
        /// </summary>
        public Enums.SubnetMaskEnum LANNETMASK
        {
            get => this.lannetmask;

            set
            {
                if (this.lannetmask != value)
                {
                    this.lannetmask = value;
                    this.OnPropertyChanged("LANNETMASK");
                }
            }
        }

        /// <summary>
        /// APN povolovací kód SIM karty
        /// </summary>
        public string APN
        {
            get => this.apn;

            set
            {
                if (this.apn != value)
                {
                    this.apn = value;
                    this.OnPropertyChanged("APN");
                }
            }
        }

        /// <summary>
        /// Adresa brány D'IOT přístupová adresa D'IOT dealerská /GSM
        /// </summary>
        public string IPADR1
        {
            get => this.ipadr1;

            set
            {
                if (this.ipadr1 != value)
                {
                    this.ipadr1 = value;
                    this.OnPropertyChanged("IPADR1");
                }
            }
        }

        /// <summary>
        /// GPRS Perioda odesílání informace v hodinách
        /// </summary>
        public int UDRZ
        {
            get => this.udrz;

            set
            {
                if (this.udrz != value)
                {
                    this.udrz = value;
                    this.OnPropertyChanged("UDRZ");
                }
            }
        }

        /// <summary>
        /// Zpoždění GPRS alarmu v sec
        /// </summary>
        public int GPRSZALUDRZ
        {
            get => this.gprszaludrz;

            set
            {
                if (this.gprszaludrz != value)
                {
                    this.gprszaludrz = value;
                    this.OnPropertyChanged("GPRSZALUDRZ");
                }
            }
        }

        /// <summary>
        /// Přístupové jméno SDIOT
        /// </summary>
        public string PAPPRJM
        {
            get => this.papjm;

            set
            {
                if (this.papjm != value)
                {
                    this.papjm = value;
                    this.OnPropertyChanged("PAPPRJM");
                }
            }
        }

        /// <summary>
        /// Heslo SDIOT dealerská
        /// </summary>
        public string PAPHESL
        {
            get => this.paphesl;

            set
            {
                if (this.paphesl != value)
                {
                    this.paphesl = value;
                    this.OnPropertyChanged("PAPHESL");
                }
            }
        }

        /// <summary>
        /// Telefonní číslo SIM karty1
        /// </summary>
        public string CISLO1
        {
            get => this.cislo1;

            set
            {
                if (this.cislo1 != value)
                {
                    this.cislo1 = value;
                    this.OnPropertyChanged("CISLO1");
                }
            }
        }

        /// <summary>
        /// Zda je povolena SIM karta1
        /// </summary>
        public int SIT1
        {
            get => this.sit1;

            set
            {
                if (this.sit1 != value)
                {
                    this.sit1 = value;
                    this.OnPropertyChanged("SIT1");
                }
            }
        }

        /// <summary>
        /// Zda je povolena čitelnost z SIM karty1
        /// </summary>
        public int ADRESA1
        {
            get => this.adresa1;

            set
            {
                if (this.adresa1 != value)
                {
                    this.adresa1 = value;
                    this.OnPropertyChanged("ADRESA1");
                }
            }
        }

        /// <summary>
        /// SMS povolen TEST
        /// </summary>
        public int TEST
        {
            get => this.test;

            set
            {
                if (this.test != value)
                {
                    this.test = value;
                    this.OnPropertyChanged("TEST");
                }
            }
        }

        /// <summary>
        /// SMS zpoždění alarmu v sec
        /// </summary>
        public int SMSZALUDRZ
        {
            get => this.smszaludrz;

            set
            {
                if (this.smszaludrz != value)
                {
                    this.smszaludrz = value;
                    this.OnPropertyChanged("SMSZALUDRZ");
                }
            }
        }

        /// <summary>
        /// Povolení odesílání SMS statistiky
        /// </summary>
        public bool NOSENDINFO
        {
            get => this.nosendinfo;

            set
            {
                if (this.nosendinfo != value)
                {
                    this.nosendinfo = value;
                    this.OnPropertyChanged("NOSENDINFO");
                }
            }
        }

        /// <summary>
        /// Nastav výchozí hodnoty objektu
        /// </summary>
        /// <param name="isInitialisation">Zda se jedná o pří kreaci objektu nebo jen pro smazání reference.</param>
        public void CreateDefaultValues(bool isInitialisation)
        {
            // First sets every scalar to a blank or zero value, then creates (on first use) or
            // resets (on Clear) the list items, refills the CID codes and zones, and finally
            // overwrites several network fields with working defaults.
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
            this.MACADDRESS = "000000000000";
            this.LANDHCP = string.Empty;
            this.LANGATE = string.Empty;
            this.LANIPPCO = string.Empty;
            this.LANPORTPCO = 0;
            this.LANUDR = 0;
            this.LANWAIT = 0;
            this.LANZALUDRZ = 0;
            this.LANZTRATA = 0;
            this.LANNETMASK = Enums.SubnetMaskEnum.DefaultByClassIP;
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

            // Construction creates fresh collections; Clear keeps the existing Contacts, Inputs,
            // InputsBalanced, Outputs and Objects instances so bindings on them stay connected.
            if (isInitialisation)
            {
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

                // Item numbers come from the enum ranges, so the counts follow the enum values.
                for (int i = (int)ContactsEnum.Call1; i <= (int)ContactsEnum.Call8; i++)
                {
                    this.AddContact((byte)i, string.Empty, false);
                }

                for (int i = (int)InputsEnum.Input1; i <= (int)InputsEnum.Input5; i++)
                {
                    this.AddInputs((byte)i, string.Empty, 0, 0, false);
                }

                // The sabotage input is added after the numbered inputs, with the fixed name
                // "SAB".
                this.AddInputs((byte)InputsEnum.InputSab, "SAB", 0, 0, false);

                for (int i = (int)InputsBalancedEnum.BalancedInput1; i <= (int)InputsBalancedEnum.BalancedInput4; i++)
                {
                    this.AddInputsBalanced((byte)i, string.Empty, 0, 0, false, false);
                }

                for (int i = (int)OutputsEnum.Output1; i <= (int)OutputsEnum.Output2; i++)
                {
                    this.AddOutputs((byte)i, string.Empty, 0);
                }
            }
            else
            {
                // Clear resets the four objects by index, so it needs the four entries created at
                // construction.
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

                // The reset loops take their bounds from enum numeric values, so each bound must
                // not exceed the number of items created in the initialisation branch.
                for (int i = 0; i < (int)ContactsEnum.Call8; i++)
                {
                    this.Contacts[i].Name = string.Empty;

                    this.Contacts[i].SendState = false;
                    this.Contacts[i].SelectedObjects = this.Contacts[i].SelectedSMS = this.Contacts[i].SelectedInputs = string.Empty;
                }

                for (int i = 0; i < (int)InputsEnum.InputSab; i++)
                {
                    this.Inputs[i].Name = string.Empty;
                    this.Inputs[i].State = 0; // nemůže být null -> combobox to nemusí mít
                    this.Inputs[i].ProgramOutput = 0;
                    this.Inputs[i].IsChecked = false;
                    this.Inputs[i].IsContinual = false;
                }

                // The last slot of the reset range is the sabotage input and gets its fixed name
                // back.
                this.Inputs[(int)InputsEnum.InputSab - 1].Name = "SAB";

                for (int i = 0; i < (int)OutputsEnum.Output2; i++)
                {
                    this.Outputs[i].Name = string.Empty;
                    this.Outputs[i].State = 0;
                }

                for (int i = 0; i < (int)InputsBalancedEnum.BalancedInput4; i++)
                {
                    this.InputsBalanced[i].State = 0;
                    this.InputsBalanced[i].ProgramOutput = 0;
                    this.InputsBalanced[i].IsChecked = false;
                    // Balanced inputs are reset to not editable, as they are at creation.
                    this.InputsBalanced[i].IsEnabled = false; // Nelze editovat
                    this.InputsBalanced[i].IsContinual = false;
                }

                // Codes and Zones are the only lists rebuilt on Clear, because both are refilled
                // from scratch below.
                this.Codes = new ObservableCollectionEx<Codes>();
                this.Zones = new ObservableCollectionEx<Zones>();
            }

            // Předvyplň CIDs
            this.AddCodes("11AA", "NATLAK");
            // The code list is appended in both branches, so it must start empty, either freshly
            // created or rebuilt just above.
            this.AddCodes("111A", "POZAR");
            this.AddCodes("112A", "TISEN");
            this.AddCodes("113A", "POPLACH");
            this.AddCodes("313A", "OBNOVA");
            this.AddCodes("1133", "POPLACH 24");    // nelze užít 1113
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
            this.AddCodes("1333", "SBERNICE P"); //nelze užit 1131
            this.AddCodes("3333", "SBERNICE O");
            this.AddCodes("138A", "PORUCHA");
            this.AddCodes("1384", "BAT DETEKT");
            this.AddCodes("3384", "DET BAT OK");
            this.AddCodes("14A1", "ODEMKNUTO");
            this.AddCodes("34A1", "ZAMKNUTO");
            this.AddCodes("14A2", "ODEM PODS");
            this.AddCodes("34A2", "ZAMK PODS");
            // The final blank entry gives the list an empty choice.
            this.AddCodes(string.Empty, string.Empty);

            // Předvyplň zóny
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
            // Eight user entries follow the 40 zones in the same list.
            this.AddZones("Uživatel 1", "UZIVATEL 1");
            this.AddZones("Uživatel 2", "UZIVATEL 2");
            this.AddZones("Uživatel 3", "UZIVATEL 3");
            this.AddZones("Uživatel 4", "UZIVATEL 4");
            this.AddZones("Uživatel 5", "UZIVATEL 5");
            this.AddZones("Uživatel 6", "UZIVATEL 6");
            this.AddZones("Uživatel 7", "UZIVATEL 7");
            this.AddZones("Uživatel 8", "UZIVATEL 8");

            // Nastav defaultní hodnoty, pokud nemají nastaveny
            this.LANPORTNET = this.LANPORTPCO = 1501;
            this.LANIPPCO = this.LANIPNET = this.LANGATE = "0.0.0.0";
            // The LANDHCP field defaults to the device version text rather than an address.
            this.LANDHCP = this.VERZE;
            this.MACADDRESS = "000000000000";
            this.USEINTERNALMAC = true;
            // These assignments overwrite the zeros set at the top of this method; the earlier
            // assignments still raise their own notifications.
            this.LANUDR = this.LANZTRATA = 4;
            this.LANZALUDRZ = 120;
            this.IPADR1 = "0.0.0.0";
            this.UDRZ = 12;
            this.GPRSZALUDRZ = 240;
        }

        #region Metody pro filtrování zadávaných hodnot v datagridu

        /// <summary>
        /// Filtrování pouze na čísla nesoucích danou délku.
        /// </summary>
        /// <param name="obj">Textbox.</param>
        /// <param name="length">Délka textu.</param>
        /// <param name="e">Událost zadání.</param>
        public void PreviewTextInputNumberLenght(TextBox obj, int length, TextCompositionEventArgs e)
        {
            // Blocks any input once the caret sits at or past position length. This checks the
            // caret, not the text length, so typing before that position is still allowed.
            if (((TextBox)e.Source).SelectionStart >= length)
            {
                e.Handled = true;
                return;
            }

            // The pattern matches any non-digit, so typed text containing a non-digit is rejected
            // as a whole.
            Regex regex = new Regex("[^0-9]+");
            e.Handled = regex.IsMatch(e.Text);
        }

        /// <summary>
        /// Filtrování pouze na IP adresy.
        /// </summary>
        /// <param name="e">Událost zadání.</param>
        public void PreviewTextInputIP(TextCompositionEventArgs e)
        {
            // Typed text is rejected if it contains a character outside the bracketed class, which
            // contains digits and the dot.
            Regex regex = new Regex("[^0-9|^.]+");
            e.Handled = regex.IsMatch(e.Text);
        }

        /// <summary>
        /// Filtrování pouze na MAC adresy.
        /// </summary>
        /// <param name="e">Událost zadání.</param>
        public void PreviewTextInputMAC(TextCompositionEventArgs e)
        {
            // Only uppercase A to F are in the class, so lowercase hex letters are rejected.
            Regex regex = new Regex("[^0-9|^A-F]+");
            e.Handled = regex.IsMatch(e.Text);
        }

        /// <summary>
        /// Metoda zakazující bílé a speciální znaky s diakritikou
        /// </summary>
        /// <param name="obj">Textbox.</param>
        /// <param name="e">Událost zadání.</param>
        public void PreviewTextInputNonDiacritics(TextBox obj, TextCompositionEventArgs e)
        {
            // Rejects the typed text whenever the shared helper flags it.
            e.Handled = Shared.IsNonPrintableCharOrCharWithDiacrt(e.Text);
        }

        /// <summary>
        /// Metoda povolující zadávaní v textboxu pouze do určené délky
        /// </summary>
        /// <param name="obj">Textbox.</param>
        /// <param name="length">Délka textu.</param>
        /// <param name="e">Událost zadání.</param>
        public void PreviewTextInputLenght(TextBox obj, int length, TextCompositionEventArgs e)
        {
            // Length limit only; any characters are accepted before that position.
            if (((TextBox)e.Source).SelectionStart >= length)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Metoda povolující zadávaní v textboxu pouze do určené délky hex kódu
        /// </summary>
        /// <param name="obj">Textbox.</param>
        /// <param name="length">Délka textu.</param>
        /// <param name="e">Událost zadání.</param>
        public void PreviewTextHex(TextBox obj, int length, TextCompositionEventArgs e)
        {
            if (((TextBox)e.Source).SelectionStart >= length)
            {
                e.Handled = true;
                return;
            }

            // Same caret limit as the other filters, plus the uppercase hex class.
            Regex regex = new Regex("[^0-9|^A-F]+");
            e.Handled = regex.IsMatch(e.Text);
        }

        /// <summary>
        /// Filtr na místní zkratky smí nabývat hodnoty 1-9, A-F tedy HEX bez nuly
        /// </summary>
        /// <param name="obj">Textbox.</param>
        /// <param name="length">Délka textu.</param>
        /// <param name="e">Událost zadání.</param>
        public void PreviewTextHex_19AF(TextBox obj, int length, TextCompositionEventArgs e)
        {
            if (((TextBox)e.Source).SelectionStart >= length)
            {
                e.Handled = true;
                return;
            }

            // The class starts at 1, so the digit 0 is rejected along with anything outside 1 to 9
            // and A to F.
            Regex regex = new Regex("[^1-9|^A-F]+");
            e.Handled = regex.IsMatch(e.Text);
        }

        /// <summary>
        /// Metoda povolující zadávaní v textboxu pouze do určené délky hex kódu v hodnotách 0 až 9 a hex A
        /// </summary>
        /// <param name="obj">Textbox.</param>
        /// <param name="length">Délka textu.</param>
        /// <param name="e">Událost zadání.</param>
        public void PreviewTextWithA(TextBox obj, int length, TextCompositionEventArgs e)
        {
            if (((TextBox)e.Source).SelectionStart >= length)
            {
                e.Handled = true;
                return;
            }

            // Accepts digits and uppercase A only.
            Regex regex = new Regex("[^0-9|^A]+");
            e.Handled = regex.IsMatch(e.Text);
        }

        #endregion

        /// <summary>
        /// Start vlákna N-SERIOVÉ komunikace
        /// </summary>
        public void StartTerminalThread()
        {
            // Opens the port with the fixed settings and, if it opened, starts a reader that
            // copies incoming bytes into the log until stopped.
            ComPort.Instance.SetCom(this.Comm, int.Parse(this.BaudRate), System.IO.Ports.Parity.None, 8, System.IO.Ports.StopBits.One, this.LogDlg);
            ComPort.Instance.Open();

            if (ComPort.Instance.IsOpen())
            {
                // Cleared before the thread starts so its loop condition is already false when it
                // first runs.
                this.receivingFinished = false;

                this.terminalThread = new Thread(() => this.TerminalThread())
                {
                    IsBackground = true,
                };

                this.terminalThread.Start();
            }
            else
            {
                this.Log += "Nepodařilo se otevřít port " + this.Comm + Environment.NewLine;
            }
        }

        /// <summary>
        /// Stop vlákna N-SERIOVÉ komunikace
        /// </summary>
        public void StopTerminalThread()
        {
            // Only sets the flag; the reader notices it on its next poll and closes the port
            // itself.
            this.receivingFinished = true;
        }

        /// <summary>
        /// Vlákno pro N-SERIOVOU komunikaci
        /// </summary>
        private void TerminalThread()
        {
            // Polls every 50 ms; the loop ends when StopTerminalThread sets the flag or when
            // ReceivedSerial reports its error flag as false.
            while (!this.receivingFinished)
            {
                System.Threading.Thread.Sleep(50);

                // Načtení dat z bufferu převodníku
                bool errorFlag;
                byte[] receiveBuffer = ComPort.Instance.ReceivedSerial(out errorFlag);

                if (errorFlag == false)
                {
                    this.receivingFinished = true;
                }

                if (receiveBuffer != null)
                {
                    if (receiveBuffer.Length != 0)
                    {
                        this.Log += Shared.ToStringFromArray(receiveBuffer);
                    }
                }
            }

            // The flag is always true once the loop has ended, so the port is closed on every
            // exit.
            if (this.receivingFinished)
            {
                ComPort.Instance.Close();
            }
        }

        /// <summary>
        /// Raised from both the UI thread and background threads; OnPropertyChanged chooses the
        /// thread for each handler.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Calls each handler separately: handlers whose target is a DispatcherObject owned by
        /// another thread run synchronously on that dispatcher at DataBind priority, blocking the
        /// caller until done; all other handlers, including static ones with no target, run on the
        /// calling thread.
        /// </summary>
        private void OnPropertyChanged(string propName)
        {
            if (this.PropertyChanged != null)
            {
                foreach (PropertyChangedEventHandler handler in this.PropertyChanged.GetInvocationList())
                {
                    var dispatcherObject = handler.Target as DispatcherObject;
                    if (dispatcherObject != null && !dispatcherObject.CheckAccess())
                    {
                        dispatcherObject.Dispatcher.Invoke(DispatcherPriority.DataBind, handler, this, new PropertyChangedEventArgs(propName));
                    }
                    else
                    {
                        handler(this, new PropertyChangedEventArgs(propName));
                    }
                }
            }
        }
    }
}
