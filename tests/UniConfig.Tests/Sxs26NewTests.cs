using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Miviro.UniConfig;
using Miviro.UniConfig.Configs.SXS26new;
using Miviro.UniConfig.Stubs;
using Xunit;

namespace UniConfig.Tests
{
    /// <summary>
    /// The xUnit "serial" collection stops these tests from running in parallel with others in that
    /// collection; they all share one configuration instance and open ports.
    /// </summary>
    [Collection("serial")]
    public class Sxs26NewTests : IDisposable
    {
        /// <summary>
        /// Instance is shared, so values left by one test would carry into the next without the
        /// reset in the constructor.
        /// </summary>
        private readonly SXS26newConfiguration c = SXS26newConfiguration.Instance;
        /// <summary>
        /// Status changes can arrive from the communication side, so both the handler and Saw lock
        /// this list.
        /// </summary>
        private readonly List<CommunicationStatusEnum> statuses = new List<CommunicationStatusEnum>();
        private PtyPair pty;
        private FrameDeviceStandIn device;

        public Sxs26NewTests()
        {
            // xUnit builds a new test object per test, so this reset runs before every test. Log
            // and SerialNum are emptied so that log checks and the serial-number wait only see
            // what the current test produced.
            c.Clear();
            c.Log = string.Empty;
            c.SerialNum = string.Empty;
            c.PropertyChanged += OnChanged;
        }

        public void Dispose()
        {
            // Without unsubscribing, a finished test's handler would keep recording status changes
            // made on the shared instance by later tests.
            c.PropertyChanged -= OnChanged;
            device?.Dispose();
            pty?.Dispose();
        }

        private void OnChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "CommunicationStatus")
                lock (statuses) statuses.Add(c.CommunicationStatus);
        }

        private bool Saw(CommunicationStatusEnum status)
        {
            lock (statuses) return statuses.Contains(status);
        }

        private FrameDeviceStandIn Connect()
        {
            pty = new PtyPair();
            device = new FrameDeviceStandIn(pty.PortB);
            c.Comm = pty.PortA;
            return device;
        }

        // Values in the members the tabs bind (SXS26new, LAN, GPRS, SMS, I/O, CID and SMS text tabs).
        private void SetValues()
        {
            c.PIN = 1234; c.HESLO = "TAJNE"; c.OBJEKT1 = 4321; c.IDCISLO = "1A2B";
            c.EZS = true; c.SelectedPathMain = 1; c.SelectedPathBackup1 = 2; c.SelectedConnection = 3;
            c.Contacts[0].Name = "602123456"; c.Contacts[7].Name = "777000111"; c.Contacts[0].SelectedSMS = "13"; c.Contacts[1].SelectedInputs = "123456";
            c.LANIPNET = "192.168.1.10"; c.LANPORTNET = 1502; c.LANDHCP = "STANICE"; c.LANGATE = "192.168.1.1";
            c.MACADDRESS = "A1B2C3D4E5F6"; c.LANUDR = 5; c.LANWAIT = 2; c.LANZALUDRZ = 100; c.LANZTRATA = 6;
            c.LANNETMASK = Enums.SubnetMaskEnum.M255_255_255_248;
            c.APN = "internet"; c.IPADR1 = "10.0.0.2"; c.UDRZ = 20; c.GPRSZALUDRZ = 200; c.PAPPRJM = "jmeno";
            c.CISLO1 = "603999888"; c.SIT1 = 3; c.ADRESA1 = 7; c.TEST = 24; c.SMSZALUDRZ = 30; c.NOSENDINFO = true;
            c.Inputs[0].Name = "GARAZ"; c.Inputs[0].State = 1; c.Outputs[1].Name = "SIRENA"; c.Outputs[1].State = 2;
            c.InputsBalanced[2].Name = "DVERE";
            c.Objects[0].CID = "5678"; c.Codes[1].Description = "OHEN"; c.Zones[2].Description = "KUCHYNE";
            c.Codes[39].CID = "1400"; c.Codes[39].Description = "NOVY";
        }

        // The text file has no MAC address and no balanced inputs.
        private void AssertValues(bool text = false)
        {
            Assert.Equal(1234, c.PIN); Assert.Equal("TAJNE", c.HESLO); Assert.Equal(4321, c.OBJEKT1); Assert.Equal("1A2B", c.IDCISLO);
            Assert.True(c.EZS); Assert.Equal(1, c.SelectedPathMain); Assert.Equal(2, c.SelectedPathBackup1); Assert.Equal(3, c.SelectedConnection);
            Assert.Equal("602123456", c.Contacts[0].Name); Assert.Equal("777000111", c.Contacts[7].Name); Assert.Equal("13", c.Contacts[0].SelectedSMS);
            Assert.Equal("192.168.1.10", c.LANIPNET); Assert.Equal(1502, c.LANPORTNET); Assert.Equal("STANICE", c.LANDHCP); Assert.Equal("192.168.1.1", c.LANGATE);
            // After a text round trip the MAC address comes back as twelve zeros.
            Assert.Equal(text ? "000000000000" : "A1B2C3D4E5F6", c.MACADDRESS); Assert.Equal(5, c.LANUDR); Assert.Equal(2, c.LANWAIT); Assert.Equal(100, c.LANZALUDRZ); Assert.Equal(6, c.LANZTRATA);
            Assert.Equal(Enums.SubnetMaskEnum.M255_255_255_248, c.LANNETMASK);
            Assert.Equal("internet", c.APN); Assert.Equal("10.0.0.2", c.IPADR1); Assert.Equal(20, c.UDRZ); Assert.Equal(200, c.GPRSZALUDRZ); Assert.Equal("jmeno", c.PAPPRJM);
            Assert.Equal("603999888", c.CISLO1); Assert.Equal(3, c.SIT1); Assert.Equal(7, c.ADRESA1); Assert.Equal(24, c.TEST); Assert.Equal(30, c.SMSZALUDRZ); Assert.True(c.NOSENDINFO);
            Assert.Equal("GARAZ", c.Inputs[0].Name); Assert.Equal(1, c.Inputs[0].State); Assert.Equal("SIRENA", c.Outputs[1].Name); Assert.Equal(2, c.Outputs[1].State);
            if (!text) Assert.Equal("DVERE", c.InputsBalanced[2].Name);
            Assert.Equal("5678", c.Objects[0].CID); Assert.Equal("OHEN", c.Codes[1].Description); Assert.Equal("KUCHYNE", c.Zones[2].Description);
        }

        private static byte[] Image()
        {
            // The result is asserted so that a failed build stops the test here rather than
            // comparing against an empty image.
            Assert.True(BinParserConfiguration.GetArrayConfiguration(false, out byte[] image));
            return image;
        }

        [Fact]
        public void NewConfigurationRestoresTheDefaultsAndKeepsTheCounts()
        {
            SetValues();
            c.Clear();
            Assert.Equal(string.Empty, c.HESLO);
            Assert.False(c.EZS);
            Assert.Equal(string.Empty, c.Contacts[0].Name);
            Assert.Equal("ZONA 3", c.Zones[2].Description);
            // Clear keeps the list sizes at 8 contacts, 6 inputs, 4 balanced inputs, 2 outputs, 4
            // objects, 40 codes and 48 zones. The default zone names are numbered from one, so
            // index 2 reads "ZONA 3".
            Assert.Equal(new[] { 8, 6, 4, 2, 4, 40, 48 }, new[] { c.Contacts.Count, c.Inputs.Count, c.InputsBalanced.Count,
                c.Outputs.Count, c.Objects.Count, c.Codes.Count, c.Zones.Count });
            Assert.Equal("SAB", c.Inputs[5].Name);
        }

        [Theory]
        [InlineData(FileTypes.TXT)]
        [InlineData(FileTypes.BIN)]
        public void SavedFileLoadsBackWithTheSameValues(FileTypes type)
        {
            SetValues();
            // The temporary file is deleted in the finally block, even when an assertion fails.
            string path = Path.GetTempFileName();
            try
            {
                using (var fs = new FileStream(path, FileMode.Create))
                    Assert.True(c.SaveConfiguration(fs, type));
                c.Clear();
                using (var fs = File.OpenRead(path))
                    Assert.True(c.Load(fs, type));
                AssertValues(type == FileTypes.TXT);
                // The second part applies only to the text format.
                if (type != FileTypes.TXT) return;
                // A file loaded over edited settings gives the file's flags, not the edits.
                c.Contacts[0].SendState = true;
                // This file sets only PIN, TEST and SENDSTAV beside the marker. EZS and
                // NOSENDINFO, true from SetValues, and SendState, set by hand, must all come out
                // false.
                Assert.True(c.Load(new MemoryStream(Encoding.ASCII.GetBytes("MODIFIKACE: 90000000\r\nPIN: \r\nTEST: 24\r\nSENDSTAV: 2\r\n")), type));
                Assert.False(c.EZS || c.NOSENDINFO || c.Contacts[0].SendState);
            }
            finally { File.Delete(path); }
        }

        [Fact]
        public void FilesThatDoNotParseAreRefused()
        {
            // An SXS26 text file (marker 8) still loads; any other marker does not.
            var legacy = Encoding.ASCII.GetBytes("MODIFIKACE: 81000120\r\nHESLO: STARE\r\n");
            // The legacy file sets only the password, yet SelectedPathMain reads 2 after loading
            // it.
            Assert.True(c.Load(new MemoryStream(legacy), FileTypes.TXT));
            Assert.Equal("STARE", c.HESLO);
            Assert.Equal(2, c.SelectedPathMain);
            // Marker 7 is refused.
            Assert.False(c.Load(new MemoryStream(Encoding.ASCII.GetBytes("MODIFIKACE: 71000000\r\n")), FileTypes.TXT));
            // 1792 zero bytes, the size of a full image, are refused as a binary file.
            Assert.False(c.Load(new MemoryStream(new byte[1792]), FileTypes.BIN));
        }

        [Fact]
        public void UploadWritesTheFourteenPagesAndTheChecksumPart()
        {
            var dev = Connect();
            SetValues();
            var image = Image();
            c.Upload();
            Assert.True(dev.WaitFor(() => c.Log.Contains("Konfigurace úspěšně uložena")), c.Log);
            // 1792 bytes make 14 pages of 128 bytes. Only that prefix of the device memory is
            // compared.
            Assert.Equal(image, dev.Image.Take(1792).ToArray());
            // Byte 5 of each frame is the command: 0x83 for each of the 14 page writes, then 0x05
            // for the checksum part.
            Assert.Equal(Enumerable.Repeat((byte)0x83, 14).Concat(new byte[] { 0x05 }), dev.Frames.Select(f => f[5]));
            // The checksum is the plain byte sum of the first 1790 bytes, sent high byte first. A
            // sum of 0x1234 gives 0x12, 0x34.
            int sum = image.Take(1790).Sum(b => b);
            // The checksum frame carries 14 in byte 6, one past the last page index of 13.
            Assert.Equal(14, dev.Frames.Last()[6]);
            Assert.Equal(new[] { (byte)(sum >> 8), (byte)sum }, dev.ChecksumPart);
            Assert.True(Saw(CommunicationStatusEnum.Success));
            Assert.False(c.DeviceConnected);
        }

        [Fact]
        public void DownloadReadsTheFourteenPagesThenTheSerialNumber()
        {
            var dev = Connect();
            SetValues();
            // The device holds the image built from SetValues. Clear then wipes the local values,
            // so only a working download can make AssertValues pass.
            Image().CopyTo(dev.Image, 0);
            Encoding.ASCII.GetBytes("123456").CopyTo(dev.DeviceBlock, 0);
            c.Clear();
            c.Download();
            Assert.True(dev.WaitFor(() => c.SerialNum == "123456"), c.Log);
            Assert.Contains("Konfigurace byla úspěšně vyčtena", c.Log);
            // Bytes 6 and 7 of each request form a little-endian page number: 0 to 13 for the
            // pages, then 0xFFFF for the serial-number read.
            Assert.Equal(Enumerable.Range(0, 14).Concat(new[] { 0xFFFF }), dev.Frames.Select(f => f[6] | (f[7] << 8)));
            AssertValues();
        }

        [Fact]
        public void SerialNumberIsWrittenAsTheDeviceBlock()
        {
            var dev = Connect();
            c.SerialNum = "987654";
            c.SetSerNum();
            Assert.True(dev.WaitFor(() => Saw(CommunicationStatusEnum.Success)), c.Log);
            Assert.Equal(0x17, dev.Frames.Single()[5]);
            // The device block is 20 bytes: the six ASCII digits followed by 14 zero bytes.
            Assert.Equal(Encoding.ASCII.GetBytes("987654").Concat(new byte[14]), dev.DeviceBlock);
        }

        [Fact]
        public void TerminalShowsWhatTheDeviceSends()
        {
            var dev = Connect();
            c.IsTerminalActive = true;
            dev.SendText("GSM OK\r\n");
            Assert.True(dev.WaitFor(() => c.Log.Contains("GSM OK")), c.Log);
            c.IsTerminalActive = false;
            System.Threading.Thread.Sleep(200);
        }

        [Theory]
        [InlineData(1003)]
        [InlineData(1028)] // four whole blocks and a tail of one byte
        public void FlashSendsThePrefixAndTheFirmwareAfterTheSync(int length)
        {
            var dev = Connect();
            // Multiplying by 7 and truncating to a byte gives a varied pattern, so misplaced bytes
            // show up in the comparison.
            var firmware = Enumerable.Range(0, length).Select(i => (byte)(i * 7)).ToArray();
            // A 5 ms delay keeps the test short.
            c.DefaultFlashFwCommunicationDelayMS = 5;
            c.Flash(new MemoryStream(firmware));
            dev.StartFlash();
            // The first three firmware bytes follow "aaa", then (length - 3) / 256 and a zero,
            // then the rest. For 1003 this is 1000 / 256 = 3; for 1028 it is 1025 / 256 = 4,
            // leaving one byte over.
            var expected = Encoding.ASCII.GetBytes("aaa").Concat(firmware.Take(3)).Concat(new byte[] { (byte)((length - 3) / 256), 0 }).Concat(firmware.Skip(3)).ToArray();
            // The wait ends once all length + 5 bytes have arrived.
            Assert.True(dev.WaitFor(() => dev.Flashed.Length >= expected.Length), c.Log);
            Assert.Equal(expected, dev.Flashed);
            dev.SendText("FW 2.0 start\r\n");
            Assert.True(dev.WaitFor(() => c.Log.Contains("FW 2.0 start")), c.Log);
            // The program listens 20 s after the firmware; let it finish before the next test opens a port.
            Assert.True(dev.WaitFor(() => !c.DeviceConnected, 25000));
        }

        [Fact]
        public void NoAnswerEndsInErrorAndReleasesTheDevice()
        {
            var dev = Connect();
            // A silent device never answers, so the first page request is never acknowledged.
            dev.Silent = true;
            c.Download();
            Assert.True(dev.WaitFor(() => Saw(CommunicationStatusEnum.Error), 10000), c.Log);
            // The log must show page 0 at repeat 5 before the Error status. The 10 s wait leaves
            // room for these repeats.
            Assert.Contains("Odesílání paketu č.: 0, opakování č: 5", c.Log);
            Assert.False(c.DeviceConnected);
        }

        [Fact]
        public void UploadAndFlashReleaseTheDeviceWhenTheyCannotStart()
        {
            // With input 0 in state 2, Upload logs that the binary configuration cannot be built
            // and leaves no device connected.
            c.Inputs[0].State = 2;
            c.Upload();
            Assert.Contains("Chyba při vytvoření binární konfigurace", c.Log);
            Assert.False(c.DeviceConnected);
            // No Connect is called here; the port path does not exist, so Flash cannot open it.
            c.Comm = "/nonexistent/port";
            c.Flash(new MemoryStream(new byte[300]));
            Assert.Contains("Nepodařilo se otevřít port /nonexistent/port", c.Log);
            Assert.False(c.DeviceConnected);
        }
    }
}
