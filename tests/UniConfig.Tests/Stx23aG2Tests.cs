using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Miviro.UniConfig;
using Miviro.UniConfig.Configs.STX23A_G2;
using Miviro.UniConfig.Stubs;
using Xunit;
using static Miviro.UniConfig.Enums;

namespace UniConfig.Tests
{
    [Collection("serial")]
    public class Stx23aG2Tests
    {
        private static STX23A_G2Configuration Cfg => STX23A_G2Configuration.Instance;

        /// <summary>The configuration joined to a frame stand-in on a fresh pty pair; records every status but Unknown.</summary>
        private sealed class Bed : IDisposable
        {
            public readonly PtyPair Pty = new PtyPair();
            public readonly FrameDeviceStandIn Dev;
            /// <summary>
            /// Statuses is written from the job's thread, so every read and write takes a lock on
            /// it.
            /// </summary>
            public readonly List<CommunicationStatusEnum> Statuses = new List<CommunicationStatusEnum>();
            private readonly PropertyChangedEventHandler handler;

            public Bed()
            {
                Dev = new FrameDeviceStandIn(Pty.PortB) { DeviceBlock = Block(0x40, "123456", "G2V107") };
                Cfg.Comm = Pty.PortA;
                Cfg.Log = "";
                Cfg.CommunicationStatus = CommunicationStatusEnum.Unknown; // as selecting the device does
                handler = (s, e) =>
                {
                    var status = Cfg.CommunicationStatus;
                    // Unknown is skipped, so the list holds only outcomes such as Success and
                    // Error.
                    if (e.PropertyName == "CommunicationStatus" && status != CommunicationStatusEnum.Unknown)
                        lock (Statuses) Statuses.Add(status);
                };
                Cfg.PropertyChanged += handler;
            }

            /// <summary>
            /// Polls until the status has been recorded. The 10 s default can be overridden for
            /// longer jobs.
            /// </summary>
            public bool Saw(CommunicationStatusEnum status, int ms = 10000) =>
                Dev.WaitFor(() => { lock (Statuses) return Statuses.Contains(status); }, ms);

            public void Dispose()
            {
                Cfg.PropertyChanged -= handler;
                ComPort.Instance.Close();
                Dev.Dispose();
                Pty.Dispose();
            }
        }

        /// <summary>
        /// Builds a 20-byte device block: byte 1 is 20, byte 2 the type, and the serial number
        /// followed by the version in ASCII from offset 6. "123456G2V107" fills bytes 6 to 17, and
        /// bytes 18 and 19 stay zero.
        /// </summary>
        private static byte[] Block(byte type, string serial, string version)
        {
            var b = new byte[20];
            b[1] = 20;
            b[2] = type;
            Encoding.ASCII.GetBytes(serial + version).CopyTo(b, 6);
            return b;
        }

        private static void SetValues()
        {
            // Clearing first means every value not set here is a default.
            Cfg.Clear();
            Cfg.APN = "internet.t";
            Cfg.PIN = "1234";
            // The image test shows this value stored low byte first, as 0x34, 0x12 at offset 37.
            Cfg.TransmitterAdress = 0x1234;
            Cfg.PhoneNumber[1] = "420123456789";
            Cfg.Channels[2].Freq = 7;
            Cfg.Channels[2].ObjNum = 200;
            Cfg.Inputs[5].IsChecked = false;
            Cfg.Inputs[30].State = 1;
            Cfg.LANIPNET = "192.168.1.20";
            // MAC3 is the third octet, so MACADDRESS reads "0000AB000000".
            Cfg.MAC3 = "AB";
            Cfg.LANNETMASK = SubnetMaskEnum.M255_255_255_252;
            Cfg.LANUDR = 9;
            Cfg.IP = "10.0.0.7";
            Cfg.GPRSBckPeriod = 30;
            Cfg.LANPORTNET = 40000;
            Cfg.LANDHCP = "G2TEST";
            Cfg.LANGATE = "192.168.1.1";
            Cfg.LANIPPCO = "192.168.1.2";
            Cfg.LANPORTPCO = 1502;
            Cfg.LANZTRATA = 6;
            Cfg.SelectedPathMain = 3;
            Cfg.SelectedPathBackup = 2;
        }

        private static void AssertValues()
        {
            Assert.Equal("internet.t", Cfg.APN);
            Assert.Equal("1234", Cfg.PIN);
            Assert.Equal(0x1234, Cfg.TransmitterAdress);
            Assert.Equal("420123456789", Cfg.PhoneNumber[1]);
            Assert.Equal(7, Cfg.Channels[2].Freq);
            Assert.Equal(200, Cfg.Channels[2].ObjNum);
            Assert.False(Cfg.Inputs[5].IsChecked);
            Assert.Equal(1, Cfg.Inputs[30].State);
            Assert.Equal("192.168.1.20", Cfg.LANIPNET);
            Assert.Equal("0000AB000000", Cfg.MACADDRESS);
            Assert.Equal(SubnetMaskEnum.M255_255_255_252, Cfg.LANNETMASK);
            Assert.Equal(9, Cfg.LANUDR);
            Assert.Equal("10.0.0.7", Cfg.IP);
            Assert.Equal(30, Cfg.GPRSBckPeriod);
            Assert.Equal(40000, Cfg.LANPORTNET);
            Assert.Equal("G2TEST", Cfg.LANDHCP);
            Assert.Equal("192.168.1.1", Cfg.LANGATE);
            Assert.Equal("192.168.1.2", Cfg.LANIPPCO);
            Assert.Equal(1502, Cfg.LANPORTPCO);
            Assert.Equal(6, Cfg.LANZTRATA);
            Assert.Equal(3, Cfg.SelectedPathMain);
            Assert.Equal(2, Cfg.SelectedPathBackup);
        }

        /// <summary>The image the configuration stands for, as its BIN file holds it encrypted.</summary>
        private static byte[] Image()
        {
            var path = Path.GetTempFileName();
            Assert.True(Cfg.SaveConfiguration(new FileStream(path, FileMode.Create), FileTypes.BIN));
            var file = File.ReadAllBytes(path);
            File.Delete(path);
            // The BIN file is exactly 256 bytes. Decrypting it gives the plain image that the
            // layout checks read.
            Assert.Equal(256, file.Length);
            return Shared.AesEncryptionProvider.DecryptBytes(file);
        }

        [Fact]
        public void NewConfigurationRestoresTheDefaults()
        {
            SetValues();
            Cfg.Clear();
            Assert.Equal("000000000000", Cfg.MACADDRESS);
            Assert.Equal(32, Cfg.Inputs.Count);
            Assert.Equal(4, Cfg.Channels.Count);
            // After Clear every input is checked again and in state 0.
            Assert.All(Cfg.Inputs, i => Assert.True(i.IsChecked && i.State == 0));
            Assert.Equal(new[] { "", "", "", "" }, Cfg.PhoneNumber);
            Assert.Equal("", Cfg.APN);
            Assert.Equal(1501, Cfg.LANPORTNET);
            Assert.Equal("STX23LAN", Cfg.LANDHCP);
            Assert.Equal(4, Cfg.SelectedMobileType);
            Assert.Equal(0, Cfg.SelectedPathMain);
        }

        [Fact]
        public void BinFileLoadsBackWithTheSameValues()
        {
            SetValues();
            var image = Image();
            // The transmitter address is at 37 and 38 in little-endian order. The 10-byte APN
            // follows at 39, and "internet.t" fills it exactly.
            Assert.Equal(new byte[] { 0x34, 0x12 }, image.Skip(37).Take(2));
            Assert.Equal("internet.t", Encoding.ASCII.GetString(image, 39, 10));
            // The main and backup path choices sit at offsets 158 and 159.
            Assert.Equal(new byte[] { 3, 2 }, image.Skip(158).Take(2));
            int sum = image.Take(254).Sum(b => b);
            // The last two bytes hold the sum of the first 254 bytes, high byte first. A sum of
            // 0x0A3B gives 0x0A, 0x3B.
            Assert.Equal(new[] { (byte)(sum >> 8), (byte)sum }, image.Skip(254));

            var path = Path.GetTempFileName();
            // The image is encrypted again so Load receives a file in its saved form.
            File.WriteAllBytes(path, Shared.AesEncryptionProvider.EncryptBytes(image));
            Cfg.Clear();
            Assert.True(Cfg.Load(File.OpenRead(path), FileTypes.BIN));
            File.Delete(path);
            AssertValues();
        }

        [Fact]
        public void AFileThatDoesNotParseGivesFalse()
        {
            Cfg.Log = "";
            // A 255-byte BIN file fails the length check and logs the length message.
            Assert.False(Cfg.Load(new MemoryStream(new byte[255]), FileTypes.BIN));
            Assert.Contains("Neodpovídá délka dat!", Cfg.Log);
            // This configuration refuses TXT in both directions: loading and saving both return
            // false.
            Assert.False(Cfg.Load(new MemoryStream(new byte[256]), FileTypes.TXT));
            var path = Path.GetTempFileName();
            Assert.False(Cfg.SaveConfiguration(new FileStream(path, FileMode.Create), FileTypes.TXT));
            File.Delete(path);
        }

        [Fact]
        public void DownloadReadsPagesZeroOneThenTheDeviceBlock()
        {
            using (var bed = new Bed())
            {
                SetValues();
                Image().CopyTo(bed.Dev.Image, 0);
                Cfg.Clear();
                Cfg.Download();
                Assert.True(bed.Saw(CommunicationStatusEnum.Success));
                AssertValues();
                Assert.Equal("123456", Cfg.SerialNum);
                Assert.Equal("G2V107", Cfg.Version);
                // Each frame with command byte 3 is turned into its little-endian page number from
                // bytes 6 and 7, and any other frame into -1. The expected 0, 1, 0xFFFF means
                // exactly three reads: two pages and then the device block.
                Assert.Equal(new[] { 0, 1, 0xFFFF }, bed.Dev.Frames.Select(f => f[5] == 3 ? f[6] | f[7] << 8 : -1));
                Assert.Contains("Konfigurace byla úspěšně vyčtena.", Cfg.Log);
                Assert.Contains("Přístrojová data byla úspěšně vyčtena.", Cfg.Log);
            }
        }

        [Fact]
        public void DownloadFromADeviceOfAnotherTypeEndsInError()
        {
            using (var bed = new Bed())
            {
                // Type 0x41 does not match this device, so the download must end in Error.
                bed.Dev.DeviceBlock = Block(0x41, "123456", "G2V107");
                Cfg.Download();
                Assert.True(bed.Saw(CommunicationStatusEnum.Error));
                // The pause gives any later Success time to be recorded before its absence is
                // asserted.
                Thread.Sleep(300);
                Assert.DoesNotContain(CommunicationStatusEnum.Success, bed.Statuses);
                Assert.Contains("Neodpovídá typ zařízení", Cfg.Log);
                Assert.False(Cfg.DeviceConnected);
            }
        }

        [Fact]
        public void UploadWritesPagesZeroOneThenTheChecksumPart()
        {
            using (var bed = new Bed())
            {
                SetValues();
                var image = Image();
                Cfg.Upload();
                Assert.True(bed.Saw(CommunicationStatusEnum.Success));
                Assert.Equal(image, bed.Dev.Image.Take(256));
                // The checksum part sent to the device equals the image's last two bytes.
                Assert.Equal(image.Skip(254), bed.Dev.ChecksumPart);
                // Exactly three frames in this order: two with command 0x83, then one with 0x05.
                Assert.Equal(new byte[] { 0x83, 0x83, 0x05 }, bed.Dev.Frames.Select(f => f[5]));
                Assert.Contains("Konfigurace úspěšně uložena.", Cfg.Log);
            }
        }

        [Fact]
        public void NoAnswerFromTheDeviceEndsInError()
        {
            using (var bed = new Bed())
            {
                bed.Dev.Silent = true;
                Cfg.Download();
                Assert.True(bed.Saw(CommunicationStatusEnum.Error, 9000));
                // The log shows the fifth resend before the job gives up.
                Assert.Contains("opakování č: 5", Cfg.Log);
                Assert.False(Cfg.DeviceConnected);
            }
            // This step runs after Bed is disposed, on a port that cannot be opened. Flash must
            // leave DeviceConnected false.
            Cfg.Comm = "/nonexistent/port";
            Cfg.Flash(new MemoryStream(new byte[300]));
            Assert.False(Cfg.DeviceConnected);
        }

        [Fact]
        public void SaveDeviceDataWritesTheSerialNumberBlock()
        {
            using (var bed = new Bed())
            {
                Cfg.SerialNum = "654321";
                Cfg.SaveDeviceData();
                Assert.True(bed.Saw(CommunicationStatusEnum.Success));
                var block = bed.Dev.DeviceBlock;
                // SaveDeviceData writes the same layout that Block builds: length 20, type 0x40,
                // and the serial number at offset 6.
                Assert.Equal(new byte[] { 0, 20, 0x40, 0 }, block.Take(4));
                Assert.Equal("654321", Encoding.ASCII.GetString(block, 6, 6));
                int sum = block.Take(18).Sum(b => b);
                // The block's last two bytes are the sum of its first 18 bytes, high byte first.
                Assert.Equal(new[] { (byte)(sum >> 8), (byte)sum }, block.Skip(18));
                Assert.Contains("Přístrojová data byla úspěšně uložena.", Cfg.Log);
            }
        }

        [Fact]
        public void TerminalShowsTheDeviceOutputUntilSwitchedOff()
        {
            using (var bed = new Bed())
            {
                Cfg.IsTerminalActive = true;
                Thread.Sleep(300);
                bed.Dev.SendText("AT+HELLO");
                Assert.True(bed.Dev.WaitFor(() => Cfg.Log.Contains("AT+HELLO"), 3000));
                Cfg.IsTerminalActive = false;
                Assert.True(bed.Dev.WaitFor(() => !ComPort.Instance.IsOpen(), 1000));
            }
        }

        [Fact]
        public void FlashSendsTheHeaderAndEveryFirmwareByte()
        {
            using (var bed = new Bed())
            {
                // 1025 firmware bytes: four whole blocks and a tail of one byte.
                var file = Enumerable.Range(0, 1028).Select(i => (byte)(i * 7)).ToArray();
                Cfg.DefaultFlashFwCommunicationDelayMS = 10;
                Cfg.Flash(new MemoryStream(file));
                Thread.Sleep(1000);
                bed.Dev.StartFlash();
                Assert.True(bed.Dev.WaitFor(() => bed.Dev.Flashed.Length >= 8 + 1025, 5000));
                // The header is "aaa", the first three file bytes, then 1025 / 256 = 4 and a 0.
                var header = new byte[] { 0x61, 0x61, 0x61, file[0], file[1], file[2], 4, 0 };
                Assert.Equal(header.Concat(file.Skip(3)), bed.Dev.Flashed);
                bed.Dev.SendText("BOOT OK");
                Assert.True(bed.Saw(CommunicationStatusEnum.Success, 3000));
                // Waits past the listening period until the program hides its progress bar.
                Assert.True(bed.Dev.WaitFor(() => !Cfg.ProgressBarIsVisible, 25000));
                Assert.Contains("BOOT OK", Cfg.Log);
            }
        }
    }
}
