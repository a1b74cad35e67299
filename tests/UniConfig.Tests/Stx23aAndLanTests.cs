/*
 * Drives STX23AConfiguration and STX23A_LANConfiguration, with STX23A_G2Configuration only for
 * comparison, through selection, Clear defaults, BIN save and load, and the serial download,
 * upload, serial-number write, silence, wrong-type, flash and terminal jobs. Join readies a
 * singleton for a serial job by pointing it at port A and resetting its log, status and fields.
 * Statuses is called after Join, so the reset to Unknown never enters the list that Saw later
 * polls. Block builds the 20-byte device block that the device object on port B returns, and the
 * BIN file is the 256-byte image encrypted with Shared.AesEncryptionProvider.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Miviro.UniConfig;
using Miviro.UniConfig.Configs.STX23A;
using Miviro.UniConfig.Configs.STX23A_G2;
using Miviro.UniConfig.Configs.STX23A_LAN;
using Miviro.UniConfig.Stubs;
using Xunit;

namespace UniConfig.Tests
{
    /// <summary>
    /// STX23A and STX23A_LAN through their own Instance against the 06 18 2A frame stand-in. Both derive
    /// from STX23A_G2Configuration; a job whose path is the same inherited code for both is tested once.
    /// </summary>
    [Collection("serial")]
    public class Stx23aAndLanTests
    {
        /// <summary>
        /// Attaches a handler that records each later CommunicationStatus value in a new list. The
        /// list is locked on both sides because the job changes the status while the test thread
        /// polls it through Saw.
        /// </summary>
        private static List<CommunicationStatusEnum> Statuses(STX23A_G2Configuration c)
        {
            var seen = new List<CommunicationStatusEnum>();
            c.PropertyChanged += (s, e) => { if (e.PropertyName == "CommunicationStatus") lock (seen) seen.Add(c.CommunicationStatus); };
            return seen;
        }

        /// <summary>
        /// Returns true once the status has been recorded, or false if that does not happen within
        /// ms milliseconds (10 s unless given).
        /// </summary>
        private static bool Saw(List<CommunicationStatusEnum> seen, CommunicationStatusEnum status, FrameDeviceStandIn dev, int ms = 10000)
        {
            return dev.WaitFor(() => { lock (seen) return seen.Contains(status); }, ms);
        }

        /// <summary>
        /// Points the singleton at port A, shortens the flash step delay to 10 ms, empties the log,
        /// resets the status to Unknown and clears the fields. It returns the same instance typed
        /// as T, so callers can use members that exist only on STX23A or LAN.
        /// </summary>
        private static T Join<T>(T c, PtyPair pty) where T : STX23A_G2Configuration
        {
            c.Comm = pty.PortA;
            c.DefaultFlashFwCommunicationDelayMS = 10;
            c.Log = string.Empty;
            c.CommunicationStatus = CommunicationStatusEnum.Unknown;
            c.Clear();
            return c;
        }

        /// <summary>
        /// Puts 20 in byte 1 and the device type in byte 2, writes the serial from byte 6 and
        /// "V1.00" from byte 12. A six-character serial such as "SN1234" fills bytes 6–11, so the
        /// two texts sit back to back.
        /// </summary>
        private static byte[] Block(byte type, string serial)
        {
            var b = new byte[20];
            b[1] = 20;
            b[2] = type;
            Encoding.ASCII.GetBytes(serial).CopyTo(b, 6);
            Encoding.ASCII.GetBytes("V1.00").CopyTo(b, 12);
            return b;
        }

        [Fact]
        public void SelectingGivesEachDeviceItsOwnInstanceTypeAndLabel()
        {
            IConfig a = STX23AConfiguration.Instance, lan = STX23A_LANConfiguration.Instance, g2 = STX23A_G2Configuration.Instance;
            Assert.Same(a, STX23AConfiguration.Instance);
            Assert.NotSame(a, lan);
            Assert.NotSame(lan, g2);
            Assert.Equal(Enums.DeviceTypeEnum.STX23A, a.DeviceType);
            Assert.Equal(Enums.DeviceTypeEnum.STX23A_LAN, lan.DeviceType);
            Assert.Equal(Enums.DeviceTypeEnum.STX23A_G2, g2.DeviceType);
            // MainWindow restores the device on start by the label it saved for DeviceType.
            Assert.Equal("STX23A (původní - velká SIM)", Enums.DeviceTypeInfo.GetInfo(a.DeviceType));
            Assert.Equal("STX23A GPRS+LAN/RADIO", Enums.DeviceTypeInfo.GetInfo(lan.DeviceType));
            a.Comm = "A1";
            lan.Comm = "L1";
            a.IsLocked = true;
            a.DefaultFlashFwCommunicationDelayMS = 100;
            Assert.Equal("A1", a.Comm);
            Assert.Equal(100, a.DefaultFlashFwCommunicationDelayMS);
            Assert.True(a.FixedBaudRate);
            Assert.Equal("57600", a.BaudRate);
        }

        [Fact]
        public void NewConfigurationRestoresTheDefaults()
        {
            var c = STX23A_LANConfiguration.Instance;
            c.APN = "apn";
            c.Channels[2].Freq = 9;
            c.Inputs[5].IsChecked = false;
            c.SelectedPathMain = 3;
            ((IConfig)c).Clear();
            Assert.Equal(string.Empty, c.APN);
            Assert.Equal(0, c.Channels[2].Freq);
            Assert.True(c.Inputs[5].IsChecked);
            Assert.Equal(0, c.SelectedPathMain);
            // Besides clearing edited values, Clear sets LAN defaults that are not zero or empty:
            // port 1501 and "STX23LAN" in LANDHCP.
            Assert.Equal(1501, c.LANPORTNET);
            Assert.Equal("STX23LAN", c.LANDHCP);
        }

        /// <summary>
        /// Saves to a temporary file, clears, runs clearCheck to prove the clear reached a field
        /// that had been set, then loads the file back. The path is returned so the caller can
        /// inspect the file, and the caller deletes it.
        /// </summary>
        private static string SaveAndLoad(IConfig c, System.Action clearCheck)
        {
            string path = Path.GetTempFileName();
            Assert.True(c.SaveConfiguration(new FileStream(path, FileMode.Create), FileTypes.BIN));
            c.Clear();
            clearCheck();
            Assert.True(c.Load(File.OpenRead(path), FileTypes.BIN));
            return path;
        }

        [Fact]
        public void Stx23aFileHoldsOnlyBytes0To113AndLoadsBack()
        {
            var c = STX23AConfiguration.Instance;
            c.Clear();
            c.APN = "internet.t";
            c.PIN = "1234";
            c.TransmitterAdress = 0x1234;
            c.PhoneNumber[3] = "+420123";
            c.Channels[1].ObjNum = 77;
            c.Channels[1].IsActive = true;
            c.Inputs[30].IsChecked = false;
            c.GPRSBckPeriod = 33;
            string path = SaveAndLoad(c, () => Assert.Equal(string.Empty, c.APN));
            // The file is not the plain image: it decrypts with Shared.AesEncryptionProvider to
            // 256 bytes.
            var image = Shared.AesEncryptionProvider.DecryptBytes(File.ReadAllBytes(path));
            Assert.Equal(256, image.Length);
            // STX23A fills only bytes 0–113, so the 140 bytes from 114 up to the checksum stay
            // zero.
            Assert.True(image.Skip(114).Take(140).All(b => b == 0), "bytes 114-253 are not STX23A's");
            int sum = image.Take(254).Sum(b => b);
            // Bytes 254 and 255 hold the sum of bytes 0–253, high byte first. Comparing against
            // the full int also requires that sum to fit in 16 bits.
            Assert.Equal(sum, (image[254] << 8) + image[255]);
            Assert.Equal("internet.t", c.APN);
            Assert.Equal("1234", c.PIN);
            Assert.Equal(0x1234, c.TransmitterAdress);
            Assert.Equal("+420123", c.PhoneNumber[3]);
            Assert.Equal(77, c.Channels[1].ObjNum);
            Assert.True(c.Channels[1].IsActive);
            Assert.False(c.Inputs[30].IsChecked);
            Assert.Equal(33, c.GPRSBckPeriod);
            File.Delete(path);
        }

        [Fact]
        public void LanFileLoadsBackWithItsLanFieldsAndPaths()
        {
            var c = STX23A_LANConfiguration.Instance;
            c.Clear();
            c.LANIPNET = "192.168.1.20";
            c.LANPORTNET = 2001;
            c.LANGATE = "192.168.1.1";
            c.MACADDRESS = "0A1B2C3D4E5F";
            c.LANZTRATA = 9;
            // SelectedPathMain holds the enum's byte value, which comes back below as 4.
            c.SelectedPathMain = (byte)Enums.STXTransmissionPathEnum.SMRGPRS;
            c.SelectedPathBackup = (byte)Enums.STXTransmissionPathEnum.Unknown;
            c.TimeToCompleteIn9 = 7;
            c.Channels[0].ObjNum = 200;
            File.Delete(SaveAndLoad(c, () => Assert.Equal(0, c.SelectedPathMain)));
            Assert.Equal("192.168.1.20", c.LANIPNET);
            Assert.Equal(2001, c.LANPORTNET);
            Assert.Equal("192.168.1.1", c.LANGATE);
            Assert.Equal("0A1B2C3D4E5F", c.MACADDRESS);
            Assert.Equal(9, c.LANZTRATA);
            Assert.Equal(4, c.SelectedPathMain);
            Assert.Equal(7, c.TimeToCompleteIn9);
            Assert.Equal(200, c.Channels[0].ObjNum);
        }

        [Fact]
        public void FileThatDoesNotParseIsRefused()
        {
            IConfig c = STX23AConfiguration.Instance;
            // A BIN stream one byte short of 256 is refused, and the log gets the length message.
            Assert.False(c.Load(new MemoryStream(new byte[255]), FileTypes.BIN));
            Assert.Contains("Neodpovídá délka dat!", c.Log);
            // 256 zero bytes have a valid length but do not parse as TXT.
            Assert.False(c.Load(new MemoryStream(new byte[256]), FileTypes.TXT));
        }

        [Fact]
        public void LanDownloadReadsPagesAndDeviceBlock()
        {
            using (var pty = new PtyPair())
            using (var dev = new FrameDeviceStandIn(pty.PortB))
            {
                var c = Join(STX23A_LANConfiguration.Instance, pty);
                var seen = Statuses(c);
                // The image the device serves has APN text from byte 39 and TransmitterAdress at
                // 37–38, low byte first (0x34, 0x12 gives 0x1234). Channel 2's frequency is at
                // byte 13 and the LAN IP at 121–124. The LAN port is at 126–127 (0xDD, 0x05 gives
                // 0x05DD = 1501), and the main and backup paths are at 158 and 159.
                Encoding.ASCII.GetBytes("apn.lan").CopyTo(dev.Image, 39);
                dev.Image[37] = 0x34; dev.Image[38] = 0x12;
                dev.Image[13] = 66;
                new byte[] { 10, 0, 0, 7 }.CopyTo(dev.Image, 121);
                dev.Image[126] = 0xDD; dev.Image[127] = 0x05;
                dev.Image[158] = 2; dev.Image[159] = 3;
                // Without a correct sum in bytes 254–255 the log would get a CRC error, which a
                // later assertion rules out.
                int sum = dev.Image.Take(254).Sum(b => b);
                dev.Image[254] = (byte)(sum >> 8); dev.Image[255] = (byte)sum;
                dev.DeviceBlock = Block(0x48, "SN1234");

                ((IConfig)c).Download();
                Assert.True(Saw(seen, CommunicationStatusEnum.Success, dev));
                Assert.Equal("apn.lan", c.APN);
                Assert.Equal(0x1234, c.TransmitterAdress);
                Assert.Equal(66, c.Channels[1].Freq);
                Assert.Equal("10.0.0.7", c.LANIPNET);
                Assert.Equal(1501, c.LANPORTNET);
                Assert.Equal(2, c.SelectedPathMain);
                Assert.Equal(3, c.SelectedPathBackup);
                Assert.Equal("SN1234", c.SerialNum);
                Assert.Equal("V1.00", c.Version);
                Assert.False(c.DeviceConnected);
                Assert.DoesNotContain("chyba CRC", c.Log);
                // Bytes 6 and 7 of each frame the device received form a little-endian page
                // number: pages 0 and 1 of the image, then 0xFFFF for the device block. The
                // download therefore takes exactly three requests.
                Assert.Equal(new[] { 0, 1, 0xFFFF }, dev.Frames.Select(f => f[6] | (f[7] << 8)).ToArray());
            }
        }

        [Fact]
        public void Stx23aUploadWritesItsImageAndTheChecksumPart()
        {
            using (var pty = new PtyPair())
            using (var dev = new FrameDeviceStandIn(pty.PortB))
            {
                var c = Join(STX23AConfiguration.Instance, pty);
                var seen = Statuses(c);
                c.APN = "up.apn";
                c.PhoneNumber[0] = "777888999";
                c.Channels[3].NetNum = 12;
                // LANDHCP is a LAN field. Setting it on STX23A checks that the upload still leaves
                // bytes 114–253 at zero.
                c.LANDHCP = "NOTSTX23A";

                ((IConfig)c).Upload();
                Assert.True(Saw(seen, CommunicationStatusEnum.Success, dev));
                Assert.Contains("Konfigurace úspěšně uložena", c.Log);
                // APN is expected from byte 39 and the first phone number from byte 60, as plain
                // ASCII; channel 4's net number is byte 23.
                Assert.Equal("up.apn", Encoding.ASCII.GetString(dev.Image, 39, 6));
                Assert.Equal("777888999", Encoding.ASCII.GetString(dev.Image, 60, 9));
                Assert.Equal(12, dev.Image[23]);
                Assert.True(dev.Image.Skip(114).Take(140).All(b => b == 0));
                int sum = dev.Image.Take(254).Sum(b => b);
                Assert.Equal(new[] { (byte)(sum >> 8), (byte)sum }, dev.ChecksumPart);
                Assert.Equal(dev.ChecksumPart, dev.Image.Skip(254).Take(2).ToArray());
                Assert.False(c.DeviceConnected);
            }
        }

        [Fact]
        public void BothWriteTheSerialNumber()
        {
            // Both devices go through the same inherited SaveDeviceData path, each with a fresh
            // pty pair and device object that are disposed at the end of its iteration.
            foreach (STX23A_G2Configuration device in new STX23A_G2Configuration[] { STX23AConfiguration.Instance, STX23A_LANConfiguration.Instance })
            using (var pty = new PtyPair())
            using (var dev = new FrameDeviceStandIn(pty.PortB))
            {
                var c = Join(device, pty);
                var seen = Statuses(c);
                c.SerialNum = "654321";
                c.SaveDeviceData();
                Assert.True(Saw(seen, CommunicationStatusEnum.Success, dev));
                Assert.Contains("Přístrojová data byla úspěšně uložena", c.Log);
                Assert.Equal("654321", Encoding.ASCII.GetString(dev.DeviceBlock, 6, 6));
                Assert.Equal(0x40, dev.DeviceBlock[2]);
                // Writing the serial number takes a single frame.
                Assert.Single(dev.Frames);
            }
        }

        [Fact]
        public void NoAnswerEndsInErrorAndReleasesTheDevice()
        {
            using (var pty = new PtyPair())
            using (var dev = new FrameDeviceStandIn(pty.PortB) { Silent = true })
            {
                var c = Join(STX23AConfiguration.Instance, pty);
                var seen = Statuses(c);
                ((IConfig)c).Download();
                // Up to 9 s is allowed for the first try and five retries to run out before Error
                // is set.
                Assert.True(Saw(seen, CommunicationStatusEnum.Error, dev, 9000));
                Assert.Contains("opakování č: 5", c.Log);
                Assert.False(c.DeviceConnected);
                Assert.False(c.ProgressBarIsVisible);
                Thread.Sleep(1200);
            }
        }

        [Fact]
        public void DeviceOfAnotherTypeIsNotTaken()
        {
            using (var pty = new PtyPair())
            using (var dev = new FrameDeviceStandIn(pty.PortB))
            {
                var c = Join(STX23AConfiguration.Instance, pty);
                var seen = Statuses(c);
                c.SerialNum = "old";
                // A block with type 0x41 is not taken by STX23A: the job ends in Error and
                // SerialNum keeps "old".
                dev.DeviceBlock = Block(0x41, "999999");
                c.DownloadDeviceData();
                Assert.True(Saw(seen, CommunicationStatusEnum.Error, dev));
                Assert.Contains("Neodpovídá typ zařízení", c.Log);
                Assert.Equal("old", c.SerialNum);
                Assert.False(c.DeviceConnected);
            }
        }

        [Fact]
        public void FlashSendsHeaderAndFirmwareAfterTheBootLoaderAnswers()
        {
            using (var pty = new PtyPair())
            using (var dev = new FrameDeviceStandIn(pty.PortB))
            {
                var c = Join(STX23A_LANConfiguration.Instance, pty);
                var seen = Statuses(c);
                var file = Enumerable.Range(0, 603).Select(i => (byte)(i * 7)).ToArray();
                ((IConfig)c).Flash(new MemoryStream(file));
                // Flash opens the port before the boot loader speaks. After the port is open and a
                // short pause, StartFlash(0x0C) makes the device announce itself.
                Assert.True(dev.WaitFor(() => ComPort.Instance.IsOpen()));
                Thread.Sleep(300);
                dev.StartFlash(0x0C);
                Assert.True(dev.WaitFor(() => dev.Flashed.Length >= 8 + 600));
                // The header is three 0x61 bytes, the first three file bytes, then 2 and 0,
                // followed by the other 600 bytes. File byte i is i*7 cut to a byte, so index 40
                // holds 280 & 0xFF = 24.
                var expected = new byte[] { 0x61, 0x61, 0x61, file[0], file[1], file[2], 2, 0 }.Concat(file.Skip(3)).ToArray();
                Assert.Equal(expected, dev.Flashed);
                // The device's "BOOT OK" ends the job with Success, and the same text also appears
                // in Log.
                dev.SendText("BOOT OK");
                Assert.True(Saw(seen, CommunicationStatusEnum.Success, dev));
                Assert.Contains("BOOT OK", c.Log);
                Assert.True(dev.WaitFor(() => !c.ProgressBarIsVisible, 25000));
            }
        }

        [Fact]
        public void TerminalShowsTheDeviceTextUntilSwitchedOff()
        {
            using (var pty = new PtyPair())
            using (var dev = new FrameDeviceStandIn(pty.PortB))
            {
                IConfig c = Join(STX23AConfiguration.Instance, pty);
                c.IsTerminalActive = true;
                // The port opens as soon as the terminal is switched on, before any device text
                // arrives.
                Assert.True(ComPort.Instance.IsOpen());
                Thread.Sleep(200);
                dev.SendText("AT+HELLO\r\n");
                Assert.True(dev.WaitFor(() => c.Log.Contains("AT+HELLO")));
                c.IsTerminalActive = false;
                // Switching the terminal off closes the port within 1 s.
                Assert.True(dev.WaitFor(() => !ComPort.Instance.IsOpen(), 1000));
            }
        }
    }
}
