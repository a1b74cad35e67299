using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Miviro.UniConfig;
using Miviro.UniConfig.Configs.JANUS;
using Miviro.UniConfig.Stubs;
using Xunit;

namespace UniConfig.Tests
{
    /// <summary>
    /// Shares the "serial" xUnit collection with the other device test classes, so none of them
    /// runs in parallel with another while they share singletons and ComPort.Instance.
    /// </summary>
    [Collection("serial")]
    public class JanusTests
    {
        /// <summary>
        /// Every access returns the same instance, so anything a test sets stays for the next test
        /// unless Fresh or Clear resets it.
        /// </summary>
        private static JANUSConfiguration Config => JANUSConfiguration.Instance;

        // The configuration as the device holds it: the 2304-byte image without the file's sum.
        private static byte[] Image()
        {
            // Asserting the return value makes a failed image build fail here, rather than letting
            // a test compare whatever the out array holds.
            Assert.True(BinParserConfiguration.GetArrayConfiguration(false, out byte[] image));
            return image;
        }

        // Sets one value off its default in each part the files and the device carry, as the tabs do.
        private static void Edit()
        {
            var c = Config;
            c.PIN = 4321; c.HESLO = "TAJNE"; c.IDCISLO = "1234"; c.OBJEKT1 = 77;
            c.EZS = true; c.CRYPTED = true; c.SelectedPathMain = 2; c.SelectedPathBackup1 = 1;
            c.LANIPNET = "192.168.1.10"; c.LANPORTNET = 1600; c.LANGATE = "192.168.1.1";
            c.LANNETMASK = Enums.SubnetMaskEnum.M255_255_255_0; c.LANZALUDRZ = 90; c.SelectedPathBackup2 = 3;
            c.LANDHCP = "JANUS1"; c.LANIPPCO = "10.1.1.1"; c.LANPORTPCO = 1700; c.LANUDR = 5; c.LANWAIT = 2; c.LANZTRATA = 6;
            c.APN = "internet"; c.IPADR1 = "10.0.0.1"; c.UDRZ = 30; c.GPRSZALUDRZ = 200;
            c.PAPPRJM = "user"; c.PAPHESL = "heslo";
            c.CISLO1 = "420123456789"; c.SIT1 = 2; c.ADRESA1 = 5; c.SMSZALUDRZ = 100; c.NOSENDINFO = true; c.TEST = 3;
            // SendState is set here so the TXT test can show that loading a file turns it off
            // again.
            c.Contacts[0].Name = "420777111222"; c.Contacts[0].SendState = true; c.Contacts[0].SelectedSMS = "12";
            c.Contacts[2].SelectedInputs = "123456"; c.Contacts[2].SelectedObjects = "12345678";
            c.Inputs[0].Name = "DVERE"; c.Inputs[0].State = 1; c.Inputs[0].ProgramOutput = 2;
            c.Outputs[1].Name = "SIRENA"; c.Outputs[1].State = 2;
            c.Objects[1].CID = "2000"; c.Objects[1].Name = "SKLAD";
            // Codes[39] is the last of the 40 code rows, so the edit also reaches the end of the
            // code table.
            c.Zones[2].Description = "KUCHYN"; c.Codes[1].CID = "1234"; c.Codes[39].CID = "1400"; c.Codes[39].Description = "NOVY";
        }

        /// <summary>
        /// Resets the shared singleton. Log assertions then see only this test's text, and status
        /// recording starts from Unknown.
        /// </summary>
        private static void Fresh()
        {
            Config.IsTerminalActive = false;
            Config.Clear();
            Config.Log = "";
            Config.CommunicationStatus = CommunicationStatusEnum.Unknown; // as MainWindow does before each job
        }

        // Runs a job against the stand-in on a fresh pseudo-terminal pair, recording every status set.
        private static void WithDevice(Action<FrameDeviceStandIn, List<CommunicationStatusEnum>> job)
        {
            Fresh();
            var statuses = new List<CommunicationStatusEnum>();
            // Only CommunicationStatus changes are recorded. The lock is there because the status
            // can be set from the thread that runs the serial job while the test thread reads the
            // list.
            System.ComponentModel.PropertyChangedEventHandler h = (s, e) =>
            {
                if (e.PropertyName == "CommunicationStatus")
                    lock (statuses) statuses.Add(Config.CommunicationStatus);
            };
            using (var pty = new PtyPair())
            using (var device = new FrameDeviceStandIn(pty.PortB))
            {
                Config.Comm = pty.PortA;
                // The handler is subscribed after Fresh, so the reset to Unknown is not recorded.
                // That is why the upload test can expect the list to be exactly "Success".
                Config.PropertyChanged += h;
                // The finally block unsubscribes and closes the port even if an assertion throws,
                // so the next test can open it again.
                try { job(device, statuses); }
                finally { Config.PropertyChanged -= h; ComPort.Instance.Close(); }
            }
        }

        /// <summary>
        /// Clearing between save and load proves that the values seen afterwards came from the
        /// file. The file's raw bytes are returned so callers can inspect its text.
        /// </summary>
        private static byte[] SaveAndReload(FileTypes type)
        {
            var path = Path.GetTempFileName();
            try
            {
                using (var fs = new FileStream(path, FileMode.Create))
                    Assert.True(Config.SaveConfiguration(fs, type));
                Config.Clear();
                // Config.Log is passed as the assertion message, so a refused load shows the
                // parser's explanation.
                Assert.True(Config.Load(File.OpenRead(path), type), Config.Log);
                return File.ReadAllBytes(path);
            }
            finally { File.Delete(path); }
        }

        private static bool LoadText(string text)
        {
            // Encodes with the Windows-1250 code page, the same page the TXT test uses to decode
            // saved files.
            return Config.Load(new MemoryStream(Encoding.GetEncoding(1250).GetBytes(text)), FileTypes.TXT);
        }

        [Fact]
        public void NewConfigurationRestoresTheDefaults()
        {
            Fresh();
            // The defaults are captured right after Fresh. Clear must then rebuild exactly this
            // image after Edit and a change to Codes[0].
            var defaults = Image();
            Edit();
            Config.Codes[0].CID = "9999";
            Config.Clear();
            Assert.Equal(defaults, Image());
            Assert.Equal(0, Config.PIN);
            Assert.Equal("1111", Config.Objects[0].CID);
            Assert.Equal("ZONA 1", Config.Zones[0].Description);
            // After Clear the table sizes come back as 40 codes and 48 zones.
            Assert.Equal(40, Config.Codes.Count);
            Assert.Equal(48, Config.Zones.Count);
        }

        [Fact]
        public void BinSaveLoadsBackAndABrokenFileDoesNot()
        {
            Fresh();
            Edit();
            var edited = Image();
            // The edited image must survive a BIN save, Clear and load, byte for byte.
            var file = SaveAndReload(FileTypes.BIN);
            Assert.Equal(edited, Image());

            // Half of a valid BIN file must be refused. Load's false result is the only check.
            Assert.False(Config.Load(new MemoryStream(file.Take(file.Length / 2).ToArray()), FileTypes.BIN));
        }

        [Fact]
        public void TxtSaveLoadsBackAndTheFieldFormLoads()
        {
            Fresh();
            Edit();
            var edited = Image();
            var text = Encoding.GetEncoding(1250).GetString(SaveAndReload(FileTypes.TXT));
            Assert.Equal(edited, Image());
            // The saved text starts its data with a version line for this device.
            Assert.Contains("VERZE: JANUS 26.2", text);
            // The subnet mask is written as the number 8 rather than in dotted form.
            Assert.Contains("LANNETMASK: 8", text);
            // Generates the single TXT line for property 14 and parses it back over a changed
            // mask. Getting M255_255_255_0 back shows that this line round-trips the mask on its
            // own.
            Assert.True(TxtParserConfiguration.GenerateCfgProperty(14, out string mask));
            Config.LANNETMASK = Enums.SubnetMaskEnum.DefaultByClassIP;
            Assert.True(TxtParserConfiguration.ParsingData(mask));
            Assert.Equal(Enums.SubnetMaskEnum.M255_255_255_0, Config.LANNETMASK);

            // A file loaded over edited settings gives the file's flags, not the edits.
            Assert.True(LoadText("MODIFIKACE: 90003210\r\nPIN: \r\nTEST: 3\r\nSENDSTAV: 3\r\n"), Config.Log);
            // An empty PIN value loads as 0.
            Assert.Equal(0, Config.PIN);
            // All four flags were set by Edit, and all must be false after the load, because only
            // the file's content counts.
            Assert.False(Config.EZS || Config.CRYPTED || Config.NOSENDINFO || Config.Contacts[0].SendState);

            Config.Clear();
            // This file carries a path setting, a PGM output on an input line, two objects
            // separated by ';' and a multi-digit SENDSTAV.
            Assert.True(LoadText("MODIFIKACE: 80003210\r\nPIN: 1234\r\n+DIN1=DVERE: 1,PGM2\r\nCIDOBJ: 1000SKLAD;2000\r\nSENDSTAV: 13\r\n"), Config.Log);
            Assert.Equal(1234, Config.PIN);
            Assert.Equal(1, Config.SelectedPathMain);
            Assert.Equal(3, Config.SelectedPathBackup2);
            Assert.Equal("DVERE", Config.Inputs[0].Name);
            Assert.Equal(2, Config.Inputs[0].ProgramOutput);
            Assert.Equal("SKLAD", Config.Objects[0].Name);
            Assert.Equal("2000", Config.Objects[1].CID);
            // As the assertions show, SENDSTAV 13 turns on send state for the first and third
            // contacts.
            Assert.True(Config.Contacts[0].SendState && Config.Contacts[2].SendState);

            // A line with no key fails the whole load.
            Assert.False(LoadText("PIN: 1234\r\nthis line has no key\r\n"));
            // This MODIFIKACE value is refused, so the load returns false.
            Assert.False(LoadText("MODIFIKACE: 70000000\r\n"));
        }

        [Fact]
        public void DownloadReadsTheEighteenPagesThenTheSerialNumber()
        {
            WithDevice((device, statuses) =>
            {
                Edit();
                var edited = Image();
                Array.Copy(edited, device.Image, edited.Length);
                // The device block is 20 bytes: the 8-byte serial number followed by 12 zero
                // bytes.
                device.DeviceBlock = Encoding.ASCII.GetBytes("SN123456").Concat(new byte[12]).ToArray();
                // Clearing first means the Image comparison after the download can only pass if
                // the pages were actually read.
                Config.Clear();

                Config.Download();
                // The serial number is read after the pages, so waiting for it waits for the whole
                // job.
                Assert.True(device.WaitFor(() => Config.SerialNum == "SN123456"), Config.Log);
                Assert.Equal(edited, Image());
                Assert.Contains("Konfigurace byla úspěšně vyčtena.", Config.Log);
                // Pages are counted from 0, so packet 17 in the log is the eighteenth and last
                // page.
                Assert.Contains("Odesílání paketu č.: 17", Config.Log);
                // The device is released once the job ends.
                Assert.True(device.WaitFor(() => !Config.DeviceConnected));
                Assert.DoesNotContain(CommunicationStatusEnum.Error, statuses);
                Assert.Contains(CommunicationStatusEnum.Success, statuses);
            });
        }

        [Fact]
        public void UploadWritesTheEighteenPagesAndTheChecksumPage()
        {
            WithDevice((device, statuses) =>
            {
                Edit();
                // MAC3 and the balanced input names are carried only in the image, not in the
                // files Edit is checked against.
                Config.MAC3 = "AB"; Config.InputsBalanced[0].Name = "VYV1"; // the LAN and inputs tabs only the image carries
                Config.Upload();
                Assert.True(device.WaitFor(() => Config.Log.Contains("Konfigurace úspěšně uložena.")), Config.Log);
                // The device memory must match the image, and every byte past the image must still
                // be zero.
                Assert.Equal(Image(), device.Image.Take(Image().Length));
                Assert.All(device.Image.Skip(Image().Length), b => Assert.Equal(0, b));
                // The MAC3 text "AB" is stored as the single byte 0xAB at offset 344.
                Assert.Equal(0xAB, device.Image[344]);
                // Balanced input names lie in the 44 bytes starting at offset 215.
                Assert.Contains("VYV1", Encoding.ASCII.GetString(device.Image, 215, 44));
                // The checksum is the sum of the first 2302 bytes modulo 65536, stored high byte
                // first. For example, a sum of 0x12345 becomes 0x23, 0x45.
                Assert.Equal(device.Image.Take(2302).Sum(b => b) % 65536, (device.ChecksumPart[0] << 8) | device.ChecksumPart[1]);
                Assert.Equal(100, Config.ComProgress);
                Assert.False(Config.DeviceConnected);
                // The status changes only once, to Success, during the upload.
                Assert.Equal("Success", string.Join(",", statuses));
            });
        }

        [Fact]
        public void SetSerNumWritesTheSerialNumber()
        {
            WithDevice((device, statuses) =>
            {
                Config.SerialNum = "ABC987";
                Config.SetSerNum();
                Assert.True(device.WaitFor(() => statuses.Contains(CommunicationStatusEnum.Success)), Config.Log);
                // The 6-character serial number goes into the 20-byte block followed by 14 zero
                // bytes.
                Assert.Equal(Encoding.ASCII.GetBytes("ABC987").Concat(new byte[14]), device.DeviceBlock);
                Assert.False(Config.DeviceConnected);
            });
        }

        [Fact]
        public void FlashSendsTheHeaderAndEveryFirmwareByteThenShowsTheDevice()
        {
            WithDevice((device, statuses) =>
            {
                // 3 header bytes and one page and one byte of payload: the 1-byte tail must go too.
                var firmware = Enumerable.Range(0, 3 + 257).Select(i => (byte)(i * 7)).ToArray();
                // A short delay between blocks keeps the test quick.
                Config.DefaultFlashFwCommunicationDelayMS = 20;
                Config.Flash(new MemoryStream(firmware));
                device.StartFlash();
                // Expected stream: "aaa", the first three firmware bytes, then the payload length
                // integer-divided by 256 (257 / 256 = 1) and a 0, then the whole 257-byte payload
                // including its 1-byte tail.
                var expected = Encoding.ASCII.GetBytes("aaa").Concat(firmware.Take(3)).Concat(new byte[] { 1, 0 })
                    .Concat(firmware.Skip(3)).ToArray();
                Assert.True(device.WaitFor(() => device.Flashed.Length >= expected.Length), Config.Log);
                Assert.Equal(expected, device.Flashed);

                device.SendText("BOOT OK\r\n");
                Assert.True(device.WaitFor(() => Config.Log.Contains("BOOT OK")), Config.Log);
                Assert.Contains(CommunicationStatusEnum.Success, statuses);
                // The program listens 20 s for the device before it lets the port go.
                Assert.True(device.WaitFor(() => !Config.ProgressBarIsVisible, 25000));
                Assert.False(Config.DeviceConnected);
            });
        }

        [Fact]
        public void TerminalShowsTheDeviceTextAndOffClosesThePort()
        {
            WithDevice((device, statuses) =>
            {
                Config.IsTerminalActive = true;
                // Switching the terminal on opens the port straight away.
                Assert.True(ComPort.Instance.IsOpen());
                device.SendText("ALARM ZONA 3\r\n");
                Assert.True(device.WaitFor(() => Config.Log.Contains("ALARM ZONA 3")), Config.Log);
                Config.IsTerminalActive = false;
                // Switching the terminal off must close the port again.
                Assert.True(device.WaitFor(() => !ComPort.Instance.IsOpen()));
            });
        }

        [Fact]
        public void ADeviceThatNeverAnswersEndsInErrorAndReleasesTheDevice()
        {
            WithDevice((device, statuses) =>
            {
                device.Silent = true;
                Config.Download();
                // Allows up to 12 s. The log must show page 0 being resent five times before the
                // job gives up.
                Assert.True(device.WaitFor(() => statuses.Contains(CommunicationStatusEnum.Error), 12000), Config.Log);
                Assert.Contains("Odesílání paketu č.: 0, opakování č: 5", Config.Log);
                Assert.False(Config.DeviceConnected);
                Assert.False(ComPort.Instance.IsOpen());
            });
            // This step runs outside WithDevice, on a port that cannot be opened. Flash must leave
            // DeviceConnected false.
            Config.Comm = "/nonexistent/port";
            Config.Flash(new MemoryStream(new byte[300]));
            Assert.False(Config.DeviceConnected);
        }
    }
}
