/*
 * Holds the editable settings of a JANUS device as a single shared object that raises change
 * notifications for data binding, and runs every serial exchange with the device through
 * ComPort.Instance at a fixed 57600 baud. Reading the configuration queries 18 pages of 128 bytes
 * one at a time, writing sends those 18 pages plus a two-byte sum page, firmware flashing streams
 * a header page and then 256-byte pages after a synchronization handshake, and serial-number read
 * and write use page 0xFFFF. Each request is framed by prepareNoncryptedConfigurationDataToSend
 * and sent by SendData, which also starts a ReceiveThread that collects one reply and passes its
 * payload to Instance_MessageFromObjectResponse, and that method then triggers the next page.
 * Alongside it, a ResendingPageMethod thread repeats an unconfirmed request once per second.
 * SendNumberPage, PartSendingList, requirementType and globalCounter link these threads, and
 * starting a new operation replaces them.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Collections.Generic;
using System.IO.Ports;
using System.Threading;
using System.Windows.Input;
using System.Windows.Controls;
using System.Text.RegularExpressions;
using System.Windows.Threading;

using Miviro.UniConfig.Configs;
using Miviro.UniConfig;

namespace Miviro.UniConfig.Configs.JANUS
{
	/// <summary>
	/// The constructor is private and the class sealed, so Instance is the only source of an
	/// object, and every view bound to it shares one set of values.
	/// </summary>
	public sealed class JANUSConfiguration : INotifyPropertyChanged, IConfig
	{
		/// <summary>
		/// Guards the first creation in Instance, so two threads asking at the same time still get
		/// one object.
		/// </summary>
		private static readonly Object instanceLock = new Object();
		private static JANUSConfiguration instance = null;

		/// <summary>
		/// Each of the six MAC parts starts as "00", so MACADDRESS, which joins them, starts as
		/// twelve zeros.
		/// </summary>
		private string mac1 = "00";
		private string mac2 = "00";
		private string mac3 = "00";
		private string mac4 = "00";
		private string mac5 = "00";
		private string mac6 = "00";
		private string comm;
		/// <summary>
		/// Pause in milliseconds before each firmware page after the header; while it is 0,
		/// Thread.Sleep(0) only yields the thread.
		/// </summary>
		private int defaultFlashFwCommunicationDelayMS;
		private string log;
		private bool deviceConnected;
		private double comProgress;
		private bool progressBarIsVisible;
		private string serialNum;
		private Thread resetStatusThread;
		/// <summary>
		/// Start of the 10-second window in ResetStatus; it is one field shared by every
		/// ResetStatus thread.
		/// </summary>
		private DateTime now;
		private CommunicationStatusEnum communicationStatus;
		private bool isTerminalActive;
		private bool isReadOnly;
		/// <summary>
		/// Set at the start of each device operation; ReceiveThread and
		/// Instance_MessageFromObjectResponse branch on it to decide the expected reply length and
		/// what to do with it.
		/// </summary>
		private RequirementTypesEnum requirementType;
		/// <summary>
		/// True means no terminal loop is running; StartTerminalThread clears it and
		/// StopTerminalThread or a closed port sets it again.
		/// </summary>
		private bool receivingFinished = true;
		private Thread rxThread;
		private Thread txThread;
		private Thread terminalThread;
		/// <summary>
		/// Goes into each frame's skeleton as the counter byte; it is raised after confirmed
		/// configuration pages and serial-number operations, and as a byte it wraps from 255 to 0.
		/// </summary>
		private byte globalCounter;
		private ObservableCollectionEx<Contacts> contacts;
		private ObservableCollectionEx<Inputs> inputs;
		private ObservableCollectionEx<Inputs> inputsBalanced;
		private ObservableCollectionEx<Outputs> outputs;
		private ObservableCollectionEx<Objects> objects;
		private ObservableCollectionEx<Codes> codes;
		private ObservableCollectionEx<Zones> zones;
		private int? pin = default(int?);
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

		public event PropertyChangedEventHandler PropertyChanged;

		#region Constructor
		private JANUSConfiguration()
		{
			// CreateDefaultValues(true) creates and fills the collections; Clear later calls it
			// with false, which only resets entries that this first call created.
			CreateDefaultValues(true);
		}
		#endregion

		#region Properties
		public static JANUSConfiguration Instance
		{
			get
			{
				// The outer test skips the lock once the object exists; the inner test stops two
				// threads that both saw null from each building one.
				if (instance == null)
				{
					lock (instanceLock)
					{
						if (instance == null)
						{
							instance = new JANUSConfiguration();
						}
					}
				}
				return instance;
			}
		}
		public Enums.DeviceTypeEnum DeviceType
		{
			get { return Enums.DeviceTypeEnum.JANUS; }
		}
		public bool FixedBaudRate
		{
			get { return true; }
		}

		/// <summary>
		/// The value is fixed and the setter ignores input; int.Parse(BaudRate) is what opens the
		/// port at 57600 in every send path.
		/// </summary>
		public string BaudRate
		{
			get { return "57600"; }
			set { }
		}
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
		/// <summary>
		/// Default value for fw flashing, if necessary it will be set via this variable - unit is millisecond
		/// </summary>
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
		public string LoadFileFilter
		{
			get
			{
				// Each description|pattern pair is one dialog entry, so loading offers both .bin
				// and .txt while SaveFileFilter offers only .bin.
				return "Konfigurační soubor (.bin)|*.bin" + "|" + "Konfigurační soubor (.txt)|*.txt";
			}
		}
		public string SaveFileFilter
		{
			get
			{
				return "Konfigurační soubor (.bin)|*.bin";
			}
		}
		public CommunicationStatusEnum CommunicationStatus
		{
			get { return communicationStatus; }
			set
			{
				if (communicationStatus != value)
				{
					communicationStatus = value;
					OnPropertyChanged("CommunicationStatus");
					//Status will be set to Unknown after 10s
					if (communicationStatus != CommunicationStatusEnum.Unknown)
					{
						resetStatusThread = new Thread(() => ResetStatus()) { IsBackground = true };
						resetStatusThread.Start();
					}
				}
			}
		}
		/// <summary>
		/// Polls every 100 ms instead of sleeping once. Because now is shared, a later status
		/// change moves the window start for threads that are still waiting too, so the status
		/// returns to Unknown about 10 s after the latest change; the assignment goes through the
		/// property and raises its notification.
		/// </summary>
		private void ResetStatus()
		{
			now = DateTime.UtcNow;
			while ((DateTime.UtcNow - now) < TimeSpan.FromSeconds(10))
			{
				Thread.Sleep(100);
			}
			CommunicationStatus = CommunicationStatusEnum.Unknown;
		}
		public bool IsLocked { get; set; }
		public bool IsTerminalActive
		{
			get { return isTerminalActive; }
			set
			{
				if (isTerminalActive != value)
				{
					isTerminalActive = value;
					OnPropertyChanged("IsTerminalActive");

					// Turning the terminal on opens the port and starts the reading loop; turning
					// it off only sets a flag, and the loop closes the port itself within about 50
					// ms.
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
					OnPropertyChanged("IsReadOnly");
				}
			}
		}
		public bool CanFlash
		{
			get { return true; }
		}
		#endregion

		#region Public methods
		public void Clear()
		{
			CreateDefaultValues(false);
		}
		/// <summary>
		/// Chooses the parser by file type; any other type reads nothing and returns false.
		/// </summary>
		public bool Load(Stream stream, FileTypes fileType)
		{
			bool isLoaded = false;
			switch (fileType)
			{
				case FileTypes.TXT:
					isLoaded = TxtParserConfiguration.LoadConfiguration(stream);
					break;
				case FileTypes.BIN:
					isLoaded = BinParserConfiguration.LoadConfigurationFromStream(stream);
					break;
				default:
					break;
			}
			return isLoaded;
		}
		/// <summary>
		/// Same dispatch as Load; an unsupported type writes nothing and returns false.
		/// </summary>
		public bool SaveConfiguration(FileStream fs, FileTypes fileType)
		{
			bool isSaved = false;
			switch (fileType)
			{
				case FileTypes.TXT:
					isSaved = TxtParserConfiguration.SaveConfiguration(fs);
					break;
				case FileTypes.BIN:
					isSaved = BinParserConfiguration.SaveConfiguration(fs);
					break;
				default:
					break;
			}
			return isSaved;
		}
		/// <summary>
		/// Starts a configuration read. The page-0 entry is added before sending so the reply
		/// handler can find it at PartSendingList[0]; each later page appends one entry, keeping
		/// the list index equal to the page number. The request is the 3-byte page-and-checksum
		/// array sent with load true, which gives code byte 0x03.
		/// </summary>
		public void Download()
		{
			requirementType = RequirementTypesEnum.LoadConfiguration;
			SendNumberPage = 0;
			DeviceConnected = true;
			ComProgress = 0;
			PartSending objS = new PartSending();
			PartSendingList = new List<PartSending>();
			objS.PageNumber = SendNumberPage;
			objS.Sended = true;

			PartSendingList.Add(objS);
			StateConfigurationEnum = Enums.StateConfigurationEnum.StartLoadingConfiguration;
			byte[] buff = GetPageNumberAndSumAsArray();
			SendPageAndCreateThread(objS, buff, true);
		}
		public void Upload()
		{
			requirementType = RequirementTypesEnum.SaveConfiguration;
			PartSendingList = new List<PartSending>();

			SendNumberPage = 0;
			DeviceConnected = true;
			ComProgress = 0;
			StateConfigurationEnum = Enums.StateConfigurationEnum.StartFlashingConfiguration;

			byte[] konfArray;
			// Only a 2304-byte image goes on; a failed conversion logs an error, while a
			// successful image of any other length leaves the list empty and sends nothing.
			if (BinParserConfiguration.GetArrayConfiguration(false, out konfArray))
			{
				if (konfArray.Length == 2304)
				{
					// The sum is a ushort over bytes 0 to 2301, so it wraps modulo 65536; if all
					// 2302 bytes were 0xFF the sum is 587010 mod 65536 = 62722 = 0xF502.
					ushort sum = 0;
					for (int i = 0; i < konfArray.Length - 2; i++)
					{
						sum += konfArray[i];
					}

					int offset;
					offset = 0;
					// Eighteen slices of 128 bytes cover all 2304 bytes as pages 0 to 17, so the
					// last page also carries the two final image bytes that the sum skipped.
					AddPartToList(Shared.SubArray(konfArray, offset, 128), SendNumberPage++);
					AddPartToList(Shared.SubArray(konfArray, offset += 128, 128), SendNumberPage++);
					AddPartToList(Shared.SubArray(konfArray, offset += 128, 128), SendNumberPage++);
					AddPartToList(Shared.SubArray(konfArray, offset += 128, 128), SendNumberPage++);
					AddPartToList(Shared.SubArray(konfArray, offset += 128, 128), SendNumberPage++);
					AddPartToList(Shared.SubArray(konfArray, offset += 128, 128), SendNumberPage++);
					AddPartToList(Shared.SubArray(konfArray, offset += 128, 128), SendNumberPage++);
					AddPartToList(Shared.SubArray(konfArray, offset += 128, 128), SendNumberPage++);
					AddPartToList(Shared.SubArray(konfArray, offset += 128, 128), SendNumberPage++);
					AddPartToList(Shared.SubArray(konfArray, offset += 128, 128), SendNumberPage++);
					AddPartToList(Shared.SubArray(konfArray, offset += 128, 128), SendNumberPage++);
					AddPartToList(Shared.SubArray(konfArray, offset += 128, 128), SendNumberPage++);
					AddPartToList(Shared.SubArray(konfArray, offset += 128, 128), SendNumberPage++);
					AddPartToList(Shared.SubArray(konfArray, offset += 128, 128), SendNumberPage++);
					AddPartToList(Shared.SubArray(konfArray, offset += 128, 128), SendNumberPage++);
					AddPartToList(Shared.SubArray(konfArray, offset += 128, 128), SendNumberPage++);
					AddPartToList(Shared.SubArray(konfArray, offset += 128, 128), SendNumberPage++);
					AddPartToList(Shared.SubArray(konfArray, offset += 128, 128), SendNumberPage++);

					// The sum page holds the high byte first, e.g. 0xF5 then 0x02, and becomes
					// page 18, leaving 19 entries in the list.
					AddPartToList(new byte[] { (byte)((sum >> 8) & 0xFF), (byte)(sum & 0xFF) }, SendNumberPage++);

					// SendNumberPage was advanced to 19 while the list was built, so it is set
					// back to the first page before sending; later pages go out only as
					// confirmations arrive in SendNextConfigurationPage.
					PartSending objS = PartSendingList[0];

					if (objS != null)
					{
						SendNumberPage = objS.PageNumber;
						SendPageCFGAndCreateThread(objS, false);
					}
				}
			}
			else
			{
				Log += "Chyba při vytvoření binární konfigurace pro následné uložení do zařízení";
			}
		}
		public void Flash(Stream stream)
		{
			PartSendingList = new List<PartSending>();

			SendNumberPage = 0;
			DeviceConnected = true;
			ComProgress = 0;
			StateConfigurationEnum = Enums.StateConfigurationEnum.StartFlashingFirmware;

			// The whole stream is read into firmware; binFile is everything after the first three
			// bytes, which move into the header instead.
			byte[] firmware = new byte[stream.Length];
			byte[] headerBinFile = new byte[8];
			byte[] binFile = new byte[stream.Length - 3];

			ReadStream(stream, firmware, 0);
			if (firmware.Length != 0)
			{
				//Add header as first page
				headerBinFile[0] = (byte)'a';
				headerBinFile[1] = (byte)'a';
				headerBinFile[2] = (byte)'a';
				headerBinFile[3] = firmware[0];
				headerBinFile[4] = firmware[1];
				headerBinFile[5] = firmware[2];
				// Integer division counts only whole 256-byte pages: a 1000-byte file leaves 997
				// bytes and gives 3.
				int pagesbin = (firmware.Length - 3) / 256;
				headerBinFile[6] = (byte)(pagesbin & 0xFF);
				headerBinFile[7] = (byte)((pagesbin >> 8) & 0xFF);

				//Copy all bin file without main header
				for (int i = 0; i < binFile.Length; i++)
				{
					binFile[i] = firmware[i + 3];
				}

				int counter = 0;
				int pages = 0;
				int pageSize = 256;

				// Stopping a full page before the end leaves the remainder to the tail step. For
				// 997 bytes the loop adds pages 1 to 3 at offsets 0, 256 and 512, stops at 768,
				// and the tail step then adds page 4 with 229 bytes, five parts in all.
				int lastPageLength = binFile.Length - pageSize;
				AddPartToList(headerBinFile, pages++);

				while (counter < lastPageLength)
				{
					AddPartToList(Shared.SubArray(binFile, counter, pageSize), pages++);
					counter += pageSize;
				}
				lastPageLength = binFile.Length;
				// The tail is added whenever bytes remain, a single byte included.
				if (counter < lastPageLength)
				{
					// pages was already advanced past the last full page, so the tail takes that
					// number without another increment.
					AddPartToList(Shared.SubArray(binFile, counter, lastPageLength - counter), pages);
				}

				// Pages are not confirmed one by one here; SendingFwPageMethod streams them after
				// its handshake.
				SendPageFwAndCreateThread();
			}
			else
			{
				Log += "Chyba při vytvoření binární konfigurace pro následné uložení do zařízení";
			}
		}

		/// <summary>
		/// Runs after a successful configuration read. Page number 0xFFFF marks the serial-number
		/// request, and it is sent as a 3-byte query with load true.
		/// </summary>
		private void loadSerialNumFromDevice()
		{
			DeviceConnected = true;
			requirementType = RequirementTypesEnum.LoadSerialNum;
			PartSending objS = new PartSending();
			SendNumberPage = 0xFFFF;
			objS.PageNumber = SendNumberPage;
			objS.Sended = true;
			PartSendingList = new List<PartSending>();

			PartSendingList.Add(objS);
			byte[] buff = GetPageNumberAndSumAsArray();
			SendPageAndCreateThread(objS, buff, true);
		}

		public void SetSerNum()
		{
			// The serial number is zero-padded to 20 bytes; one that converts to more than 20
			// bytes makes Array.Copy throw ArgumentException.
			byte[] data = new byte[20];

			byte[] SerialNumAsbytes = Shared.StrToByteArray(SerialNum);

			Array.Copy(SerialNumAsbytes, 0, data, 0, SerialNumAsbytes.Length);

			requirementType = RequirementTypesEnum.SaveSerialNum;
			PartSendingList = new List<PartSending>();

			PartSending objS = new PartSending();
			SendNumberPage = 0xFFFF;
			objS.PageNumber = SendNumberPage;
			objS.Sended = true;

			objS.Buffer = data;
			// This list replaces the one created above; its only entry is objS, which the reply
			// handler reads as PartSendingList[0]. With a 2-byte prefix and a checksum the payload
			// is 23 bytes, which selects code 0x17.
			PartSendingList = new List<PartSending>();
			PartSendingList.Add(objS);
			SendPageCFGAndCreateThread(objS, false);
		}
		/// <summary>
		/// Rewinds a seekable stream first and loops because Read may return fewer bytes than
		/// asked; if the stream ends before the buffer is full it throws EndOfStreamException, and
		/// a non-seekable stream is read from its current position.
		/// </summary>
		private void ReadStream(Stream stream, byte[] buffer, int offset)
		{
			if (stream.CanSeek)
			{
				stream.Position = 0;
			}
			int bytesToRead = buffer.Length - offset;

			while (bytesToRead > 0)
			{
				int read = stream.Read(buffer, offset, bytesToRead);
				if (read <= 0)
				{
					throw new EndOfStreamException();
				}
				offset += read;
				bytesToRead -= read;
			}
		}
		#endregion

		#region Variables
		/// <summary>
		/// Tracks the phase of the running operation; SendNextConfigurationPage relies on
		/// EndFlashingConfiguration to know the confirmed page was the final sum page.
		/// </summary>
		public Enums.StateConfigurationEnum StateConfigurationEnum { get; private set; }
		/// <summary>
		/// During configuration operations the index of each entry equals its page number, which
		/// the reply handler uses to find the page it is confirming.
		/// </summary>
		public List<PartSending> PartSendingList { get; private set; }
		/// <summary>
		/// The page currently awaited; GetPrefix and GetPageNumberAndSumAsArray write it into
		/// outgoing data, and replies are accepted only when they echo it.
		/// </summary>
		public int SendNumberPage { get; set; }
		#endregion

		#region Private methods
		private byte[] GetDataCFG(byte[] buffer, bool lastpage)
		{
			return GetData(buffer, lastpage);
		}

		/// <summary>
		/// Builds the body of a page frame as a 2-byte page prefix, the page data and one checksum
		/// byte from Shared.CRCByIndex over the first two; a 128-byte configuration page gives 131
		/// bytes.
		/// </summary>
		private byte[] GetData(byte[] buffer, bool lastpage)
		{
			byte[] prefix = GetPrefix(lastpage);
			byte[] packetToSent = Shared.CombineArray(new byte[][] { prefix, buffer });
			byte sum = Shared.CRCByIndex(packetToSent, 0, 0);

			Array.Resize(ref packetToSent, packetToSent.Length + 1);
			packetToSent[packetToSent.Length - 1] = sum;

			return packetToSent;
		}

		/// <summary>
		/// The second byte is bits 8 to 15 of the page number, matching how replies are decoded as
		/// data[0] + 256 * data[1].
		/// </summary>
		private byte[] GetPrefix(bool lastpage)
		{
			int i = 0;
			byte[] data = new byte[2];
			data[i++] = Shared.LoBYTE(Shared.LoUInt16((uint)SendNumberPage));
			data[i++] = (byte)((SendNumberPage >> 8) & 0xFF);
			return data;
		}

		/// <summary>
		/// The third byte is still zero when the checksum is computed over the array, and the
		/// checksum then takes its place; for page 0xFFFF the second byte is 0xFF.
		/// </summary>
		private byte[] GetPageNumberAndSumAsArray()
		{
			byte[] data = new byte[] {
				Shared.LoBYTE(Shared.LoUInt16((uint)SendNumberPage)),
				(byte)((SendNumberPage >> 8) & 0xFF),
				0x00};
			byte sum = Shared.CRCByIndex(data, 0, 0);
			data[2] = sum;
			return data;
		}

		/// <summary>
		/// Passed to ComPort as its logging delegate, so port messages land in Log, each ending
		/// with CRLF.
		/// </summary>
		private void LogDlg(string log)
		{
			Log += log + "\r\n";
		}

		/// <summary>
		/// Unlike the configuration path, this checks that the port opened; if it did not, it logs
		/// the port name and clears DeviceConnected without starting the sender.
		/// </summary>
		private void SendPageFwAndCreateThread()
		{
			ProgressBarIsVisible = true;
			ComPort.Instance.SetCom(Comm, int.Parse(BaudRate), Parity.None, 8, StopBits.One, new Logging_Delegate(LogDlg));
			ComPort.Instance.Open();

			if (ComPort.Instance.IsOpen())
			{
				txThread = new Thread(()=> SendingFwPageMethod()) { IsBackground = true };
				txThread.Start();
			}
			else
			{
				Log += "Nepodařilo se otevřít port " + Comm + "\r\n";
				DeviceConnected = false;
			}
		}
		/// <summary>
		/// Method sends assigned page to device and create thread with communication settings
		/// </summary>
		/// <param name="objS">Object with page and information about sended state</param>
		/// <param name="load">if false Save configuration otherwise Load configuration</param>
		/// <param name="lastpage"></param>
		private void SendPageCFGAndCreateThread(PartSending objS, bool load, bool lastpage = false)
		{
			objS.Sended = true;
			byte[] data = GetDataCFG(objS.Buffer, lastpage);
			SendPageAndCreateThread(objS, data, load);
		}

		/// <summary>
		/// Method sends assigned data to device and create thread with communication settings
		/// </summary>
		/// <param name="objS">Object with page and information about sended state</param>
		/// <param name="data">Data send to the device</param>
		/// <param name="load">if false Save configuration otherwise Load configuration</param>
		private void SendPageAndCreateThread(PartSending objS, byte[] data, bool load)
		{
			ProgressBarIsVisible = true;
			ComPort.Instance.SetCom(Comm, int.Parse(BaudRate), Parity.None, 8, StopBits.One, new Logging_Delegate(LogDlg));
			ComPort.Instance.Open();
			SendData(data, globalCounter, load);

			// Page 0xFFFF belongs to serial-number requests and is left out of the per-page log.
			if (objS.PageNumber < 0xFFFF)
			{
				Log += "Odesílání paketu č.: " + objS.PageNumber + "\r\n";
			}
			txThread = new Thread(() => ResendingPageMethod(data, objS, load)) { IsBackground = true };
			txThread.Start();
		}

		/// <summary>
		/// Collects one reply per thread, and SendData starts one thread per frame sent. It polls
		/// every 50 ms, drops bytes until the buffer starts with 0x02, and treats the frame as
		/// complete when the byte count equals byte 6 plus 8; after 1 s it gives up and any partial
		/// data is dropped.
		/// </summary>
		private void ReceiveThread()
		{
			byte[] message;
			List<byte> bufferSerial = new List<byte>();
			bool lastPageReceived = false;

			DateTime start = DateTime.UtcNow;
			while (!lastPageReceived)
			{
				//jinak v rušném prostředí nestíhá odpovídat na příchozí data
				Thread.Sleep(50);

				bool serialOpen;
				message = ComPort.Instance.ReceivedSerial(out serialOpen);
				if (message != null)
					if (message.Length != 0)
						bufferSerial.AddRange(message);

				if (bufferSerial.Count > 2)
				{
					while (bufferSerial.Count > 0 && bufferSerial[0] != 0x02)
					{
						bufferSerial.RemoveAt(0);
					}

					// At least 8 bytes must be present before byte 6 can be read as the length.
					if (bufferSerial.Count > 7) //7 is default length of packet
					{
						// A configuration page reply has 132 in byte 6 and so is complete at 140
						// bytes; a save acknowledgement has 4 and is complete at 12.
						if (bufferSerial.Count == bufferSerial[6] + 8)
						{
							lastPageReceived = true;
						}
					}
				}

				//Breaking if over 1s 
				if ((DateTime.UtcNow - start).TotalMilliseconds > 1000)
				{
					break;
				}
			}

			if (lastPageReceived)
			{
				if (requirementType == RequirementTypesEnum.LoadConfiguration)
				{
					// The 132-byte payload starts at index 7, so 139 bytes are needed before
					// copying.
					if (bufferSerial.Count > 139)
					{
						byte[] dataSended = new byte[132];
						for (int i = 0; i < 132; i++)
						{
							dataSended[i] = bufferSerial[7 + i];
						}
						Instance_MessageFromObjectResponse(dataSended);
					}
				}
				else if (requirementType == RequirementTypesEnum.SaveConfiguration)
				{
					// A save acknowledgement must be exactly 12 bytes, 4 payload bytes plus the 8
					// counted outside byte 6.
					if (bufferSerial.Count == 12)
					{
						byte[] dataSended = new byte[4];
						for (int i = 0; i < 4; i++)
						{
							dataSended[i] = bufferSerial[7 + i];
						}
						Instance_MessageFromObjectResponse(dataSended);
					}
				}
				else if (requirementType == RequirementTypesEnum.LoadSerialNum)
				{
					//31 is length of Response
					if (bufferSerial.Count > 31)
					{
						byte[] dataSended = new byte[24];
						for (int i = 0; i < 24; i++)
						{
							dataSended[i] = bufferSerial[7 + i];
						}
						Instance_MessageFromObjectResponse(dataSended);
					}
				}
				else if (requirementType == RequirementTypesEnum.SaveSerialNum)
				{
					if (bufferSerial.Count ==12)
					{
						byte[] dataSended = new byte[4];
						for (int i = 0; i < 4; i++)
						{
							dataSended[i] = bufferSerial[7 + i];
						}
						Instance_MessageFromObjectResponse(dataSended);
					}
				}
			}
		}

		/// <summary>
		/// Payload layout: the page number as data[0] + 256 * data[1], a status in data[2] where 1
		/// means OK, then the page data. A payload of the wrong length is ignored, which leaves the
		/// resend thread to repeat the request; a page mismatch or non-OK status ends the operation
		/// with Error, except on save paths where OK with another page number does nothing.
		/// </summary>
		private void Instance_MessageFromObjectResponse(byte[] data)
		{
			int numBlok = -1;
			byte statusMessage = 0;

			switch (requirementType)
			{
				case RequirementTypesEnum.LoadConfiguration:
					if (data.Length == 132)
					{
						numBlok = 256 * data[1] + data[0];
						statusMessage = data[2];
						if (statusMessage == 1)//OK
						{
							if (numBlok == SendNumberPage)
							{
								// Download and SendQueryToNextPageConfiguration add one entry per
								// page in order, so the page number is also the list index.
								PartSending objSended = (PartSending)PartSendingList[SendNumberPage];
								if (objSended != null)
								{
									objSended.Confirmed = true;
									byte[] dataBytes = new byte[128];
									// Copies 128 bytes (132 - 4) from index 3, leaving out the
									// page number, the status and the last byte.
									Array.Copy(data, 3, dataBytes, 0, data.Length - 4);
									objSended.Buffer = dataBytes;
									// Integer progress over pages 0 to 17: page 8 gives 800 / 17 =
									// 47 and page 17 gives 100.
									ComProgress = (100 * objSended.PageNumber) / 17;
									DeviceConnected = true;
								}
								// Page 17 is the last of the 18 pages, so confirming it assembles
								// the image instead of querying further.
								SendQueryToNextPageConfiguration(SendNumberPage == 17);
							}
							else
							{
								Log += "Nepodařilo se úspěšně načíst konfiguraci. \r\n";
								CommunicationStatus = CommunicationStatusEnum.Error;
								DeviceConnected = false;
							}
						}
						else
						{
							Log += "Nepodařilo se úspěšně načíst konfiguraci. (default status) \r\n";
							CommunicationStatus = CommunicationStatusEnum.Error;
							DeviceConnected = false;
						}
					}
					break;
				case RequirementTypesEnum.SaveConfiguration:
					if (data.Length == 4)
					{
						numBlok = 256 * data[1] + data[0];
						statusMessage = data[2];
						// Only status 1 moves on to the next page; each status from 2 to 6, named
						// by its comment, and any other value ends the upload with Error and a
						// matching log line.
						switch (statusMessage)
						{
							case 1://OK
								if (numBlok == SendNumberPage)
								{
									PartSending objSended = (PartSending)PartSendingList[SendNumberPage];
									if (objSended != null)
									{
										objSended.Confirmed = true;
										// Progress over 19 pages: page 0 gives 100 / 19 = 5 and
										// the sum page 18 gives 100.
										ComProgress = (100 * (objSended.PageNumber + 1)) / 19;
										DeviceConnected = true;
									}
									SendNextConfigurationPage();
								}
								break;
							case 6: //ErrorFirmwareSum
								DeviceConnected = false;
								Log += "Nepodařilo se úspěšně uložit konfiguraci. (ErrorFirmwareSum) \r\n";
								CommunicationStatus = CommunicationStatusEnum.Error;
								break;
							case 5: //ErrorIsNotCorrectFlashMemory
								DeviceConnected = false;
								Log += "Nepodařilo se úspěšně uložit konfiguraci. (ErrorIsNotCorrectFlashMemory) \r\n";
								CommunicationStatus = CommunicationStatusEnum.Error;
								break;
							case 3: //ErrorLength
								DeviceConnected = false;
								Log += "Nepodařilo se úspěšně uložit konfiguraci. (ErrorLength) \r\n";
								CommunicationStatus = CommunicationStatusEnum.Error;
								break;
							case 2: //ErrorPacketSum
								DeviceConnected = false;
								Log += "Nepodařilo se úspěšně uložit konfiguraci. (ErrorPacketSum) \r\n";
								CommunicationStatus = CommunicationStatusEnum.Error;
								break;
							case 4: //ErrorSavingPage
								DeviceConnected = false;
								Log += "Nepodařilo se úspěšně uložit konfiguraci. (ErrorSavingPage) \r\n";
								CommunicationStatus = CommunicationStatusEnum.Error;
								break;
							default:
								DeviceConnected = false;
								Log += "Nepodařilo se úspěšně uložit konfiguraci. (default status) \r\n";
								CommunicationStatus = CommunicationStatusEnum.Error;
								break;
						}
					}
					break;
				case RequirementTypesEnum.LoadSerialNum:
					if (data.Length == 24)
					{
						numBlok = 256 * data[1] + data[0];
						statusMessage = data[2];
						if (statusMessage == 1)//OK
						{
							if (numBlok == SendNumberPage)
							{
								byte[] dataSerial = new byte[20];
								Array.Copy(data, 3, dataSerial, 0, data.Length - 4);
								// TakeWhile stops at the first byte of 32 or less, so "AB12"
								// followed by zero padding becomes "AB12"; a space inside the
								// number also cuts it there.
								SerialNum = Shared.ToStringFromArray(dataSerial.TakeWhile(x => x > 32));
								// The serial-number list holds only its request entry, so index 0
								// is used instead of the page number 0xFFFF.
								PartSending objSended = (PartSending)PartSendingList[0];
								if (objSended != null)
								{
									objSended.Confirmed = true;
									objSended.Buffer = dataSerial;
									CommunicationStatus = CommunicationStatusEnum.Success;
									// The counter advances only when the request entry exists, so
									// the next frame carries a new counter byte.
									globalCounter++;
								}
								else
								{
									Log += "Nepodařilo se úspěšně načíst seriové číslo. \r\n";
									CommunicationStatus = CommunicationStatusEnum.Error;
								}
								// A serial-number read is a single exchange, so the progress bar
								// and the connected flag end here.
								ProgressBarIsVisible = false;
								DeviceConnected = false;
							}
							else
							{
								Log += "Nepodařilo se úspěšně načíst seriové číslo. \r\n";
								CommunicationStatus = CommunicationStatusEnum.Error;
								DeviceConnected = false;
							}
						}
						else
						{
							Log += "Nepodařilo se úspěšně načíst seriové číslo. \r\n";
							CommunicationStatus = CommunicationStatusEnum.Error;
							DeviceConnected = false;
						}
					}
					break;
				case RequirementTypesEnum.SaveSerialNum:
					if (data.Length == 4)
					{
						numBlok = 256 * data[1] + data[0];
						statusMessage = data[2];
						switch (statusMessage)
						{
							case 1://OK
								if (numBlok == SendNumberPage)
								{
									// As in the read branch, the only entry is at index 0.
									PartSending objSended = (PartSending)PartSendingList[0];
									if (objSended != null)
									{
										objSended.Confirmed = true;
										CommunicationStatus = CommunicationStatusEnum.Success;
										globalCounter++;
									}
									ProgressBarIsVisible = false;
									DeviceConnected = false;
								}
								break;
							case 6: //ErrorFirmwareSum
								DeviceConnected = false;
								Log += "Nepodařilo se úspěšně uložit seriové číslo. (ErrorFirmwareSum)\r\n";
								CommunicationStatus = CommunicationStatusEnum.Error;
								break;
							case 5: //ErrorIsNotCorrectFlashMemory
								DeviceConnected = false;
								Log += "Nepodařilo se úspěšně uložit seriové číslo. (ErrorIsNotCorrectFlashMemory)\r\n";
								CommunicationStatus = CommunicationStatusEnum.Error;
								break;
							case 3: //ErrorLength
								DeviceConnected = false;
								Log += "Nepodařilo se úspěšně uložit seriové číslo. (ErrorLength)\r\n";
								CommunicationStatus = CommunicationStatusEnum.Error;
								break;
							case 2: //ErrorPacketSum
								DeviceConnected = false;
								Log += "Nepodařilo se úspěšně uložit seriové číslo. (ErrorPacketSum)\r\n";
								CommunicationStatus = CommunicationStatusEnum.Error;
								break;
							case 4: //ErrorSavingPage
								DeviceConnected = false;
								Log += "Nepodařilo se úspěšně uložit seriové číslo. (ErrorSavingPage)\r\n";
								CommunicationStatus = CommunicationStatusEnum.Error;
								break;
							default:
								DeviceConnected = false;
								Log += "Nepodařilo se úspěšně uložit seriové číslo. (default)\r\n";
								CommunicationStatus = CommunicationStatusEnum.Error;
								break;
						}
					}
					break;
				case RequirementTypesEnum.FwVersionQuery:
					break;
				case RequirementTypesEnum.NewFW:
					break;
			}
		}
		/// <summary>
		/// With 19 entries, Count - 1 is 18: after pages 0 to 16 are confirmed the next data page
		/// is sent; after page 17 the else branch marks the end and sends the sum page as page 18
		/// with lastpage true; when page 18 is confirmed this method runs again and the End state
		/// reports success.
		/// </summary>
		private void SendNextConfigurationPage()
		{
			if (PartSendingList != null)
			{
				// Advanced before the next frame is built, so each page goes out with a new
				// counter byte.
				globalCounter++;
				if (StateConfigurationEnum == Enums.StateConfigurationEnum.EndFlashingConfiguration)
				{
					ProgressBarIsVisible = false;
					DeviceConnected = false;
					CommunicationStatus = CommunicationStatusEnum.Success;
					Log += "Konfigurace úspěšně uložena. \r\n";
				}
				else if (SendNumberPage + 1 < PartSendingList.Count - 1)
				{
					PartSending objSend = (PartSending)PartSendingList[SendNumberPage + 1];
					// Sends only if the entry at the next index carries the expected page number.
					if (objSend != null && SendNumberPage + 1 == objSend.PageNumber)
					{
						SendNumberPage = objSend.PageNumber;
						SendPageCFGAndCreateThread(objSend, false);
					}
				}
				else
				{
					StateConfigurationEnum = Enums.StateConfigurationEnum.EndFlashingConfiguration;
					PartSending objSend = (PartSending)PartSendingList[PartSendingList.Count - 1];
					if (objSend != null)
					{
						SendNumberPage += 1;
						SendPageCFGAndCreateThread(objSend, false, true);
					}
				}
			}
		}
		/// <summary>
		/// isEnd comes from the caller having confirmed page 17.
		/// </summary>
		private void SendQueryToNextPageConfiguration(bool isEnd)
		{
			if (isEnd)
			{
				StateConfigurationEnum = Enums.StateConfigurationEnum.EndLoadingConfiguration;
				bool correctlyLoad = false;
				byte[] konfBytes = new byte[2304];
				// Exactly 18 entries of 128 bytes fill the 2304-byte image in list order, that is
				// in page order.
				if (PartSendingList != null && PartSendingList.Count == 18)
				{
					int index = 0;
					foreach (PartSending part in PartSendingList)
					{
						if (part.Buffer != null)
						{
							for (int i = 0; i < part.Buffer.Length; i++)
							{
								konfBytes[index++] = part.Buffer[i];
							}
						}
					}
					//Parsing
					correctlyLoad = BinParserConfiguration.LoadConfigurationFromDevice(konfBytes);
				}
				if (correctlyLoad)
				{
					Log += "Konfigurace byla úspěšně vyčtena. \r\n";
					CommunicationStatus = CommunicationStatusEnum.Success;
					ProgressBarIsVisible = false;
					DeviceConnected = false;
					// On success a serial-number read starts at once, which sets DeviceConnected
					// and the progress bar back on.
					loadSerialNumFromDevice();
				}
				else
				{
					Log += "Konfigurace nebyla úspěšně vyčtena. \r\n";
					CommunicationStatus = CommunicationStatusEnum.Error;
					ProgressBarIsVisible = false;
					DeviceConnected = false;
				}
			}
			else
			{
				PartSending objS = new PartSending();
				// The pre-increment asks for the next page, and appending keeps the list index
				// equal to that page number.
				objS.PageNumber = ++SendNumberPage;
				objS.Sended = true;
				PartSendingList.Add(objS);
				byte[] buff = GetPageNumberAndSumAsArray();
				SendPageAndCreateThread(objS, buff, true);
			}
		}
		/// <summary>
		/// Runs on its own thread and waits for no per-page replies. The header page goes out only
		/// after a synchronization reply; the remaining pages follow with a fixed pause, and then
		/// the device output is watched for 20 s.
		/// </summary>
		private void SendingFwPageMethod()
		{
			bool isPreparedToFlashProcess = false;
			int numberOfPages = 0;
			// Assigning instead of appending replaces earlier log text with the instruction
			// message.
			Log = "Nahrávání firmware se spustí po stisku tlačítka RESET na vysílači. \r\n";
			//Firstly sended prefix page
			if (PartSendingList != null && PartSendingList.Count > 0)
			{
				for (; numberOfPages < PartSendingList.Count; numberOfPages++)
				{
					PartSending objS = (PartSending)PartSendingList[numberOfPages];
					if (objS != null && objS.Buffer != null)
					{
						if (numberOfPages == 0)
						{
							DeviceConnected = false;
							int counterRetry = 1;
							//Until synchronization response received or after 20s total timeout
							DateTime start = DateTime.UtcNow;
							// Polls every 50 ms; counterRetry rises once per elapsed second, so
							// the wait lasts about 20 s unless a chunk starts with three bytes of
							// 10 or three of 12, and progress rises by 5 per second meanwhile.
							while (!isPreparedToFlashProcess && counterRetry <= 20)
							{
								//jinak v rušném prostředí nestíhá odpovídat na příchozí data
								Thread.Sleep(50);
								bool serialOpen;
								byte[] response = ComPort.Instance.ReceivedSerial(out serialOpen);
								if (response != null && response.Length > 2)
								{
									// Only the first three bytes of each received chunk are
									// checked.
									if ((response[0] == 10 && response[1] == 10 && response[2] == 10)
										|| (response[0] == 12 && response[1] == 12 && response[2] == 12))
									{
										isPreparedToFlashProcess = true;
									}
								}

								//Every 1s progress is updated
								if (((DateTime.UtcNow - start).TotalMilliseconds) > 1000)
								{
									counterRetry++;
									start = DateTime.UtcNow;
									ComProgress = 5 * counterRetry;
								}
							}
							//Sendng first page with prefix aaa and 3 pages size ad sum
							if (isPreparedToFlashProcess)
							{
								DeviceConnected = true;
								ComPort.Instance.SendSerial(objS.Buffer);
								// With five parts in the list, sending the header gives (100 * 1)
								// / 5 = 20.
								ComProgress = (100 * (objS.PageNumber + 1)) / PartSendingList.Count;
								objS.Confirmed = true;
								Log = "Vyčkejte, probíhá nahrávání nového firmware. \r\n";
							}
						}
						else
						{
							//Synchronization is mandatory
							if (!isPreparedToFlashProcess)
							{
								break;
							}
							// Each page waits the configured delay and is sent without waiting for
							// a reply.
							Thread.Sleep(DefaultFlashFwCommunicationDelayMS);
							ComPort.Instance.SendSerial(objS.Buffer);
							ComProgress = (100 * (objS.PageNumber + 1)) / PartSendingList.Count;
							objS.Confirmed = true;
						}
					}
				}
			}
			// After sending, the device output is logged as text for 20 s with progress rising 5
			// per second; any received bytes set Success, and if nothing arrives the status is
			// left as it was.
			if (isPreparedToFlashProcess)
			{
				Log += "Odesláno " + numberOfPages + " paketů \r\n";
				Log += "Pro ověření výsledku nahrávání čekám 20s na reset zařízení a výpis jeho interní komunikace. \r\n";
				DateTime start = DateTime.UtcNow;
				DateTime startProgres = start;
				int counterRetry = 0;
				ComProgress = 0;
				//Breaking after 20s
				while ((DateTime.UtcNow - start).TotalMilliseconds < 20000)
				{
					//jinak v rušném prostředí nestíhá odpovídat na příchozí data
					Thread.Sleep(50);
					//Every 1s progress is updated
					if (((DateTime.UtcNow - startProgres).TotalMilliseconds) > 1000)
					{
						startProgres = DateTime.UtcNow;
						counterRetry++;
						ComProgress = (100 * counterRetry) / 20;
					}
					bool serialOpen;
					byte[] response = ComPort.Instance.ReceivedSerial(out serialOpen);
					if (response != null && response.Length != 0)
					{
						Log += Shared.ToStringFromArray(response);
						CommunicationStatus = CommunicationStatusEnum.Success;
					}
				}
			}
			else
			{
				Log += "Neproběhla synchronizace se zařízením, data se nepodařilo odeslat. \r\n";
				CommunicationStatus = CommunicationStatusEnum.Error;
			}
			ProgressBarIsVisible = false;
			DeviceConnected = false;
		}
		/// <summary>
		/// Checks confirmation once per second and resends while it is missing. Tracing it: seconds
		/// 1 to 5 each resend with counterRetry 1 to 5 and progress 20 to 100; at second 6
		/// counterRetry is 6, so the status becomes Error, progress is reset and the port is
		/// closed.
		/// </summary>
		private void ResendingPageMethod(byte[] data, PartSending objS, bool load)
		{
			int counterRetry = 1;
			if (data != null && objS != null)
			{
				while (true)
				{
					//Waiting for a response 1s
					Thread.Sleep(1000);
					//Case accepted, end cycle
					if (objS.Confirmed)
					{
						break;
					}
					//Case timeout 5s by reset page, exit from cycle
					DeviceConnected = false;
					if (counterRetry > 5)
					{
						CommunicationStatus = CommunicationStatusEnum.Error;
						ProgressBarIsVisible = false;
						DeviceConnected = false;
						ComProgress = 0;
						ComPort.Instance.Close();
						break;
					}
					//Resend data
					SendData(data, globalCounter, load);
					if (objS.PageNumber < 0xFFFF)
					{
						Log += "Odesílání paketu č.: " + objS.PageNumber + ", opakování č: " + counterRetry + "\r\n";
					}
					ComProgress = 20 * counterRetry;
					counterRetry++;
				}
			}
		}
		/// <summary>
		/// Adds nothing and returns false when the list or the buffer is null; new entries start
		/// with Sended and Confirmed unset.
		/// </summary>
		private bool AddPartToList(byte[] buffer, int pageNumber)
		{
			if (PartSendingList != null && buffer != null)
			{
				PartSendingList.Add(new PartSending() { Buffer = buffer, PageNumber = pageNumber });
				return true;
			}
			return false;
		}
		/// <summary>
		/// Method sends data to device thru ComPort (serial)
		/// </summary>
		/// <param name="data">Assigned data for send, prepare it via GetData method</param>
		private void SendData(byte[] data, byte counter, bool load)
		{
			rxThread = new Thread(() => ReceiveThread()) { IsBackground = true };
			rxThread.Start();

			byte[] newData = prepareNoncryptedConfigurationDataToSend(counter, data, load);
			ComPort.Instance.SendSerial(newData);
		}
		/// <summary>
		/// Frame layout: 5-byte skeleton, one code byte, the data, and a trailing checksum. Reads
		/// use code 0x03. For writes, 5 bytes of data give 0x05, 23 give 0x17 and any other length
		/// 0x83. Traced through this class, the code byte equals the data length each time: 3 for a
		/// query, 5 for the sum page, 23 for a serial number and 131 for a configuration page.
		/// </summary>
		private byte[] prepareNoncryptedConfigurationDataToSend(byte counter, byte[] data, bool loadConfiguration = false)
		{
			byte[] ret = new byte[0];
			byte[] skeleton;
			byte[] code = new byte[] { 0x03 };
			bool isFwAnalyze = data.Length == 5 ? true : false;

			skeleton = CreateSkeleton(counter);

			if (!loadConfiguration)
			{
				if (!isFwAnalyze)
					if (data.Length == 23)
						code = new byte[] { 0x17 };
					else
						code = new byte[] { 0x83 };
				else
					code = new byte[] { 0x05 };
			}
			ret = Shared.CombineArray(new byte[][] { skeleton, code, data });

			Array.Resize(ref ret, ret.Length + 1);
			// The checksum comes from Shared.CRCByIndex with index 1, unlike the 0 used in
			// GetData, and is appended as the last byte.
			ret[ret.Length - 1] = Shared.CRCByIndex(ret, 1, 0);

			return ret;
		}
		/// <summary>
		/// Five bytes: 0x06, the two bytes of 0x2A18 with the second being 0x2A, the counter, and
		/// 0x65.
		/// </summary>
		private byte[] CreateSkeleton(byte counter)
		{
			byte type = 0x65;
			uint adr = 0x2A18;
			return new byte[] {
				0x06,
				Shared.LoBYTE(Shared.LoUInt16((uint)adr)),
				(byte)((adr >> 8) & 0xFF),
				counter,
				type
			};

		}
		#endregion

		#region CfgMembers

		#region Contacts
		public ObservableCollectionEx<Contacts> Contacts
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
					OnPropertyChanged("Contacts");
				}
			}
		}

		/// <summary>
		/// Does nothing when the collection is null; the getter and the field refer to the same
		/// collection, so the null check covers the Add.
		/// </summary>
		private void AddContact(byte number, string name, bool sendState)
		{
			if (Contacts != null)
			{
				contacts.Add(new Contacts(number, name, sendState));
			}
		}
		#endregion
		#region Inputs
		public ObservableCollectionEx<Inputs> Inputs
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
					OnPropertyChanged("Inputs");
				}
			}
		}
		private void AddInputs(byte number, string name, int state, int programOutput, bool isContinuous)
		{
			if (Inputs != null)
			{
				// Regular inputs always pass true in the last constructor position, where
				// AddInputsBalanced passes its isEnabled argument.
				inputs.Add(new Inputs(number, name, state, programOutput, isContinuous, true));
			}
		}
		public ObservableCollectionEx<Inputs> InputsBalanced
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
					OnPropertyChanged("InputsBalanced");
				}
			}
		}
		private void AddInputsBalanced(byte number, string name, int state, int programOutput, bool isContinuous, bool isEnabled)
		{
			if (InputsBalanced != null)
			{
				inputsBalanced.Add(new Inputs(number, name, state, programOutput, isContinuous, isEnabled));
			}
		}
		#endregion
		#region Outputs
		public ObservableCollectionEx<Outputs> Outputs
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
					OnPropertyChanged("Outputs");
				}
			}
		}
		private void AddOutputs(byte number, string name, int state)
		{
			if (Outputs != null)
			{
				outputs.Add(new Outputs(number, name, state));
			}
		}
		#endregion
		#region Objects
		public ObservableCollectionEx<Objects> Objects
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
					OnPropertyChanged("Objects");
				}
			}
		}
		private void AddObjects(string name, string cid, bool isChecked = false)
		{
			if (Objects != null)
			{
				objects.Add(new Objects(name, cid, isChecked));
			}
		}
		#endregion
		#region Codes
		public ObservableCollectionEx<Codes> Codes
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
					OnPropertyChanged("Codes");
				}
			}
		}
		private void AddCodes(string cid, string description)
		{
			if (Codes != null)
			{
				codes.Add(new Codes(cid, description));
			}
		}
		#endregion
		#region Zones
		public ObservableCollectionEx<Zones> Zones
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
					OnPropertyChanged("Zones");
				}
			}
		}
		private void AddZones(string name, string description)
		{
			if (Zones != null)
			{
				zones.Add(new Zones(name, description));
			}
		}
		#endregion

		public string VERZE
		{
			get
			{
				// Read-only and never stored; each read asks Enums.DeviceTypeInfo for the JANUS
				// text.
				return Enums.DeviceTypeInfo.GetInfo(Enums.DeviceTypeEnum.JANUS);
			}
		}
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
					OnPropertyChanged("PIN");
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
					OnPropertyChanged("HESLO");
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
					OnPropertyChanged("IDCISLO");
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
					OnPropertyChanged("OBJEKT1");
				}
			}
		}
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
					OnPropertyChanged("EZS");
				}
			}
		}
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
					OnPropertyChanged("CENTRAL");
				}
			}
		}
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
					OnPropertyChanged("CRYPTED");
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
					OnPropertyChanged("OutputsManaged");
				}
			}
		}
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
					OnPropertyChanged("SelectedConnection");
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
					OnPropertyChanged("SelectedPathMain");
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
					OnPropertyChanged("SelectedPathBackup1");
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
					OnPropertyChanged("SelectedPathBackup2");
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
					OnPropertyChanged("LANIPNET");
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
					OnPropertyChanged("LANPORTNET");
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
					OnPropertyChanged("LANDHCP");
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
					OnPropertyChanged("LANGATE");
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
					OnPropertyChanged("LANIPPCO");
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
					OnPropertyChanged("LANPORTPCO");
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
					OnPropertyChanged("USEINTERNALMAC");
				}
			}
		}
		public string MACADDRESS
		{
			get
			{
				// Rebuilt from the six parts on every read, so edits made through MAC1 to MAC6
				// show up here.
				macaddress = mac1 + mac2 + mac3 + mac4 + mac5 + mac6;
				return macaddress;
			}
			set
			{
				// Compares with the joined value from the getter, so setting the current address
				// raises nothing.
				if (MACADDRESS != value)
				{
					macaddress = value;
					// Any length other than 12 becomes twelve zeros, e.g. "ABC" gives
					// "000000000000"; the characters are not checked here.
					if (macaddress.Length != 12)
					{
						macaddress = "000000000000";
					}
					mac1 = macaddress.Substring(0, 2);
					mac2 = macaddress.Substring(2, 2);
					mac3 = macaddress.Substring(4, 2);
					mac4 = macaddress.Substring(6, 2);
					mac5 = macaddress.Substring(8, 2);
					mac6 = macaddress.Substring(10, 2);
					// Notifies the six parts but not MACADDRESS itself.
					OnPropertyChanged("MAC1");
					OnPropertyChanged("MAC2");
					OnPropertyChanged("MAC3");
					OnPropertyChanged("MAC4");
					OnPropertyChanged("MAC5");
					OnPropertyChanged("MAC6");
				}
			}
		}
		public string MAC1
		{
			get
			{
				return mac1;
			}
			set
			{
				if (mac1 != value)
				{
					mac1 = value;
					OnPropertyChanged("MAC1");
				}
			}
		}
		public string MAC2
		{
			get
			{
				return mac2;
			}
			set
			{
				if (mac2 != value)
				{
					mac2 = value;
					OnPropertyChanged("MAC2");
				}
			}
		}
		public string MAC3
		{
			get
			{
				return mac3;
			}
			set
			{
				if (mac3 != value)
				{
					mac3 = value;
					OnPropertyChanged("MAC3");
				}
			}
		}
		public string MAC4
		{
			get
			{
				return mac4;
			}
			set
			{
				if (mac4 != value)
				{
					mac4 = value;
					OnPropertyChanged("MAC4");
				}
			}
		}
		public string MAC5
		{
			get
			{
				return mac5;
			}
			set
			{
				if (mac5 != value)
				{
					mac5 = value;
					OnPropertyChanged("MAC5");
				}
			}
		}
		public string MAC6
		{
			get
			{
				return mac6;
			}
			set
			{
				if (mac6 != value)
				{
					mac6 = value;
					OnPropertyChanged("MAC6");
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
					OnPropertyChanged("LANUDR");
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
					OnPropertyChanged("LANWAIT");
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
					OnPropertyChanged("LANZALUDRZ");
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
					OnPropertyChanged("LANZTRATA");
				}
			}
		}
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
					OnPropertyChanged("APN");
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
					OnPropertyChanged("IPADR1");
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
					OnPropertyChanged("UDRZ");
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
					OnPropertyChanged("GPRSZALUDRZ");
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
					OnPropertyChanged("PAPPRJM");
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
					OnPropertyChanged("PAPHESL");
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
					OnPropertyChanged("CISLO1");
				}
			}
		}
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
					OnPropertyChanged("SIT1");
				}
			}
		}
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
					OnPropertyChanged("ADRESA1");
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
					OnPropertyChanged("TEST");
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
					OnPropertyChanged("SMSZALUDRZ");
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
					OnPropertyChanged("NOSENDINFO");
				}
			}
		}
		#endregion
		#region Other methods
		/// <summary>
		/// With isInitialisation true it creates every collection and adds the fixed rows; with
		/// false it resets those rows in place and replaces only Codes and Zones. Both paths set
		/// the scalar values first and then the shared LAN and GPRS values at the end.
		/// </summary>
		public void CreateDefaultValues(bool isInitialisation)
		{
			PIN = 0;
			HESLO = String.Empty;
			IDCISLO = String.Empty;
			OBJEKT1 = 0;
			EZS = false;
			CENTRAL = false;
			CRYPTED = false;
			SelectedConnection = 0;
			SelectedPathMain = 0;
			SelectedPathBackup1 = 0;
			SelectedPathBackup2 = 0;
			LANIPNET = String.Empty;
			LANPORTNET = 0;
			USEINTERNALMAC = true;
			MACADDRESS = "000000000000";
			LANDHCP = String.Empty;
			LANGATE = String.Empty;
			LANIPPCO = String.Empty;
			LANPORTPCO = 0;
			LANUDR = 0;
			LANWAIT = 0;
			LANZALUDRZ = 0;
			LANZTRATA = 0;
			LANNETMASK = Enums.SubnetMaskEnum.DefaultByClassIP;
			APN = String.Empty;
			IPADR1 = String.Empty;
			UDRZ = 0;
			GPRSZALUDRZ = 0;
			PAPPRJM = String.Empty;
			PAPHESL = String.Empty;
			CISLO1 = String.Empty;
			SIT1 = 0;
			ADRESA1 = 0;
			TEST = 0;
			SMSZALUDRZ = 0;
			NOSENDINFO = false;
			OutputsManaged = false;

			// The false branch indexes 8 objects, 8 contacts, 6 inputs, 2 outputs and 4 balanced
			// inputs, which exist only after a call with true, as the constructor makes.
			if(isInitialisation)
			{
				Contacts = new ObservableCollectionEx<Contacts>();
				Inputs = new ObservableCollectionEx<Inputs>();
				InputsBalanced = new ObservableCollectionEx<Inputs>();
				Outputs = new ObservableCollectionEx<Outputs>();
				Objects = new ObservableCollectionEx<Objects>();
				Codes = new ObservableCollectionEx<Codes>();
				Zones = new ObservableCollectionEx<Zones>();
				AddObjects("JMENO1", "1111", true);
				AddObjects("JMENO2", "2222");
				AddObjects("JMENO3", "3333");
				AddObjects("JMENO4", "4444");
				AddObjects("JMENO5", "5555");
				AddObjects("JMENO6", "6666");
				AddObjects("JMENO7", "7777");
				AddObjects("JMENO8", "8888");
				for (byte i = 1; i < 9; i++)
				{
					AddContact(i, String.Empty, false);
					// Contacts are numbered from 1 and the collection from 0, hence i - 1.
					Contacts[i - 1].SelectedSMS = "3";
					Contacts[i - 1].SelectedObjects = "1";
				}
				for (byte i = 1; i < 6; i++)
				{
					AddInputs(i, String.Empty, 0, 0, false);
				}
				AddInputs(6, "SAB", 0, 0, false);
				for (byte i = 1; i < 5; i++)
				{
					AddInputsBalanced(i, String.Empty, 0, 0, false, false);
				}
				for (byte i = 1; i < 3; i++)
				{
					AddOutputs(i, String.Empty, 0);
				}
			}
			else
			{
				Objects[0].Name = "JMENO1";
				Objects[1].Name = "JMENO2";
				Objects[2].Name = "JMENO3";
				Objects[3].Name = "JMENO4";
				Objects[4].Name = "JMENO5";
				Objects[5].Name = "JMENO6";
				Objects[6].Name = "JMENO7";
				Objects[7].Name = "JMENO8";
				Objects[0].IsChecked = true;
				Objects[1].IsChecked = false;
				Objects[2].IsChecked = false;
				Objects[3].IsChecked = false;
				Objects[4].IsChecked = false;
				Objects[5].IsChecked = false;
				Objects[6].IsChecked = false;
				Objects[7].IsChecked = false;
				Objects[0].CID = "1111";
				Objects[1].CID = "2222";
				Objects[2].CID = "3333";
				Objects[3].CID = "4444";
				Objects[4].CID = "5555";
				Objects[5].CID = "6666";
				Objects[6].CID = "7777";
				Objects[7].CID = "8888";
				for (int i = 0; i < 8; i++)
				{
					Contacts[i].Name = String.Empty;
					Contacts[i].SendState = false;
					Contacts[i].SelectedInputs = String.Empty;
					Contacts[i].SelectedSMS = "3";
					Contacts[i].SelectedObjects = "1";
				}
				for (int i = 0; i < 6; i++)
				{
					Inputs[i].Name = String.Empty;
					Inputs[i].State = 0;
					Inputs[i].ProgramOutput = 0;
					Inputs[i].IsChecked = false;
					Inputs[i].IsContinual = false;
				}
				// The reset loop blanks every input name, so the sixth input gets "SAB" back
				// afterwards.
				Inputs[5].Name = "SAB";
				for (int i = 0; i < 2; i++)
				{
					Outputs[i].Name = String.Empty;
					Outputs[i].State = 0;
				}
				for (int i = 0; i < 4; i++)
				{
					InputsBalanced[i].State = 0;
					InputsBalanced[i].ProgramOutput = 0;
					InputsBalanced[i].IsChecked = false;
					InputsBalanced[i].IsEnabled = false;
					InputsBalanced[i].IsContinual = false;
				}
				// Codes and Zones get new empty collections instead of being cleared, so the
				// setter raises PropertyChanged and bound views pick up the new collections before
				// they are refilled below.
				Codes = new ObservableCollectionEx<Codes>();
				Zones = new ObservableCollectionEx<Zones>();
			}

			//Values for JANUS
			AddCodes("11AA", "NATLAK");
			// The code table ends with 40 entries, the last an empty pair.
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

			// 48 entries: 40 zones followed by 8 users.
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

			//Common values
			LANPORTNET = LANPORTPCO = 1501;
			LANGATE = LANIPPCO = LANIPNET = "0.0.0.0";
			LANDHCP = "SXS26i";
			// The address is already twelve zeros at this point, so the setter raises no
			// notifications.
			MACADDRESS = "000000000000";
			USEINTERNALMAC = true;
			LANUDR = LANZTRATA = 4;
			LANZALUDRZ = 120;
			IPADR1 = "0.0.0.0";
			UDRZ = 12;
			GPRSZALUDRZ = 240;
		}

		/// <summary>
		/// Rejects input once the caret of e.Source is at or past length, whatever the text; with
		/// length 4 and the caret at 4 any key is refused. The caret is read from e.Source, not
		/// from obj.
		/// </summary>
		public void PreviewTextInputNumberLenght(TextBox obj, int length, TextCompositionEventArgs e)
		{
			if (((TextBox)e.Source).SelectionStart >= length)
			{
				e.Handled = true;
			}
			else
			{
				// Otherwise any text holding a character other than 0 to 9 is rejected.
				Regex regex = new Regex("[^0-9]+");
				e.Handled = regex.IsMatch(e.Text);
			}
		}
		public void PreviewTextInputIP(TextCompositionEventArgs e)
		{
			// The class lists digits, '|', '^' and '.', so text with any other character, letters
			// included, is rejected.
			Regex regex = new Regex("[^0-9|^.]+");
			e.Handled = regex.IsMatch(e.Text);
		}
		public void PreviewTextInputMAC(TextCompositionEventArgs e)
		{
			// Upper-case A to F, digits, '|' and '^' pass; lower-case hex letters are rejected.
			Regex regex = new Regex("[^0-9|^A-F]+");
			e.Handled = regex.IsMatch(e.Text);
		}
		public void PreviewTextInputNonDiacritics(TextBox obj, TextCompositionEventArgs e)
		{
			// The decision is left entirely to Shared.IsNonPrintableCharOrCharWithDiacrt.
			e.Handled = Shared.IsNonPrintableCharOrCharWithDiacrt(e.Text);
		}
		public void PreviewTextInputLenght(TextBox obj, int length, TextCompositionEventArgs e)
		{
			// Limits only the caret position; the characters themselves are not checked.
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
				// Same character rule as PreviewTextInputMAC, with the caret limit added.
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
				// The class starts at 1, so the digit 0 is rejected here.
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
				// Only digits, an upper-case A, '|' and '^' pass.
				Regex regex = new Regex("[^0-9|^A]+");
				e.Handled = regex.IsMatch(e.Text);
			}
		}

		/// <summary>
		/// Opens the port at the fixed baud rate and starts the reading loop only if it opened;
		/// otherwise it logs the port name and leaves receivingFinished true.
		/// </summary>
		public void StartTerminalThread()
		{
			ComPort.Instance.SetCom(Comm, int.Parse(BaudRate), Parity.None, 8, StopBits.One, new Logging_Delegate(LogDlg));
			ComPort.Instance.Open();

			if (ComPort.Instance.IsOpen())
			{
				receivingFinished = false;
				terminalThread = new Thread(() => TerminalThread()) { IsBackground = true };
				terminalThread.Start();
			}
			else
			{
				Log += "Nepodařilo se otevřít port " + Comm + "\r\n";
			}
		}

		public void StopTerminalThread()
		{
			receivingFinished = true;
		}

		/// <summary>
		/// Appends whatever arrives to Log every 50 ms until the flag is set or ComPort reports the
		/// port closed, then closes the port.
		/// </summary>
		private void TerminalThread()
		{
			byte[] message;

			while (!receivingFinished)
			{
				//jinak v rušném prostředí nestíhá odpovídat na příchozí data
				Thread.Sleep(50);

				bool serialOpen;
				message = ComPort.Instance.ReceivedSerial(out serialOpen);
				if (!serialOpen)
					receivingFinished = true;

				if (message != null)
					if (message.Length != 0)
						Log += Shared.ToStringFromArray(message);
			}

			if (receivingFinished && (ComPort.Instance != null))
            {
                // Exceptions from Close are swallowed, so the background thread ends without an
                // error.
                try
                {
                    ComPort.Instance.Close();
                }
                catch
                { 
                }
            }		
        }

        /// <summary>
        /// Properties are set from background threads, so each handler whose target is a
        /// DispatcherObject without access runs through its Dispatcher at DataBind priority. Invoke
        /// blocks the calling thread until that handler has run, while other handlers are called
        /// directly on the calling thread.
        /// </summary>
        private void OnPropertyChanged(string propName)
		{
			if (PropertyChanged != null)
			{
				foreach (PropertyChangedEventHandler eh in PropertyChanged.GetInvocationList())
				{
					DispatcherObject dispo = eh.Target as DispatcherObject;
					if (dispo != null && !dispo.CheckAccess())
					{
						dispo.Dispatcher.Invoke(DispatcherPriority.DataBind, eh, this, new PropertyChangedEventArgs(propName));
					}
					else
					{
						eh(this, new PropertyChangedEventArgs(propName));
					}
				}
			}
		}
		#endregion
	}
}
