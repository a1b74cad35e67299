/*
 * Tests STX20EConfiguration through its Instance singleton, which every test shares, so each test
 * sets or clears the fields it checks. File jobs run on memory streams or a temporary file. Serial
 * jobs (download, upload, serial-number write, retries on silence, terminal, flash) go through
 * WithDevice, which points the configuration at port A of a PtyPair while a FrameDeviceStandIn
 * answers on port B. SetSample and AssertSample are a matched pair: AssertSample expects exactly
 * the values SetSample sets, except that the frequency text comes back with a dot instead of a
 * comma.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Miviro.UniConfig;
using Miviro.UniConfig.Configs.STX20E;
using Miviro.UniConfig.Configs.STX23A_G2;
using Miviro.UniConfig.Stubs;
using Xunit;

namespace UniConfig.Tests
{
    /// <summary>
    /// Tests in the xUnit "serial" collection run one after another, so these tests never drive
    /// ComPort.Instance and the configuration singletons at the same time as the other classes in
    /// that collection.
    /// </summary>
    [Collection("serial")]
    public class Stx20eTests
    {
        /// <summary>
        /// Each read returns the same singleton, so a value set in one test is still there in the
        /// next unless Clear or the test overwrites it.
        /// </summary>
        private static STX20EConfiguration Cfg => STX20EConfiguration.Instance;

        // Runs a job against the frame stand-in; statuses are captured as they are set.
        private static void WithDevice(Action<FrameDeviceStandIn, List<CommunicationStatusEnum>> job)
        {
            // The pty pair and device are disposed only after the finally block has unsubscribed
            // the handler and closed ComPort.Instance. The next test therefore starts with the
            // port closed and no handler from this test left on the singleton.
            using (var pty = new PtyPair())
            using (var device = new FrameDeviceStandIn(pty.PortB))
            {
                var statuses = new List<CommunicationStatusEnum>();
                System.ComponentModel.PropertyChangedEventHandler h = (s, e) =>
                {
                    // The value is read at the moment of each change. The list is locked because
                    // the retry test polls it under the same lock while the job is still setting
                    // statuses.
                    if (e.PropertyName == "CommunicationStatus") lock (statuses) statuses.Add(Cfg.CommunicationStatus);
                };
                Cfg.Comm = pty.PortA;
                Cfg.Log = "";
                // The status is reset before the handler is attached, so this Unknown is not
                // captured and the list holds only the job's own statuses.
                Cfg.CommunicationStatus = CommunicationStatusEnum.Unknown;
                Cfg.PropertyChanged += h;
                try { job(device, statuses); }
                finally { Cfg.PropertyChanged -= h; ComPort.Instance.Close(); }
            }
        }

        private static void SetSample()
        {
            Cfg.Channels[0].IsActive = true;
            // A comma is accepted as the decimal mark; AssertSample expects the text back as
            // "161.225".
            Cfg.Channels[0].FreqStr = "161,225";
            Cfg.Channels[4].Freq = 70000;
            Cfg.Channels[1].ObjNum = 77;
            Cfg.Channels[2].NetNum = 9;
            Cfg.AccordancesNum = 5;
            Cfg.WhatToSend = 3;
            Cfg.TlfId[3] = "BEEF";
            Cfg.Inputs[7].IsBalanced = true;
            Cfg.Inputs[1].State = 1;
        }

        private static void AssertSample()
        {
            Assert.True(Cfg.Channels[0].IsActive);
            Assert.Equal("161.225", Cfg.Channels[0].FreqStr);
            Assert.Equal(70000, Cfg.Channels[4].Freq);
            Assert.Equal(77, Cfg.Channels[1].ObjNum);
            Assert.Equal(9, Cfg.Channels[2].NetNum);
            Assert.Equal(5, Cfg.AccordancesNum);
            Assert.Equal(3, Cfg.WhatToSend);
            Assert.Equal("BEEF", Cfg.TlfId[3]);
            Assert.True(Cfg.Inputs[7].IsBalanced);
            Assert.Equal(1, Cfg.Inputs[1].State);
        }

        [Fact]
        public void SelectingGivesTheSTX20EConfigurationAndItsLabel()
        {
            IConfig config = Cfg;
            Assert.Same(Cfg, STX20EConfiguration.Instance);
            Assert.NotSame(STX23A_G2Configuration.Instance, config);
            Assert.Equal(Enums.DeviceTypeEnum.STX20E, config.DeviceType);
            Assert.Equal("STX20E", Enums.GetDeviceTypeCollection()[config.DeviceType]);
        }

        [Fact]
        public void NewConfigurationThroughIConfigResetsTheSTX20EData()
        {
            // SetSample first moves fields off their defaults, so each assertion below can only
            // pass if the Clear call made through IConfig reset that field; note that
            // AccordancesNum resets to 1 while WhatToSend resets to 0.
            SetSample();
            ((IConfig)Cfg).Clear();
            Assert.All(Cfg.Channels, c => Assert.False(c.IsActive || c.Freq != 0 || c.ObjNum != 0 || c.NetNum != 0 || c.FreqStr != "0.000"));
            Assert.All(Cfg.Inputs, i => Assert.True(i.IsChecked && !i.IsBalanced && i.State == 0));
            Assert.Equal(new[] { "0000", "0000", "0000", "0000" }, Cfg.TlfId);
            Assert.Equal(1, Cfg.AccordancesNum);
            Assert.Equal(0, Cfg.WhatToSend);
        }

        [Fact]
        public void UTXFrequencyConvertsBothWaysAndAMalformedEntryGivesZero()
        {
            // The text is read as a number with three decimals times 1000: "161.225" gives 161225,
            // surrounding spaces are dropped, and a comma counts as the point. The reverse
            // direction prints three decimals, so 433925 gives "433.925".
            Assert.Equal(161225, Cfg.ConvertUTXFreqFromString("161.225"));
            Assert.Equal(161225, Cfg.ConvertUTXFreqFromString(" 161,225 "));
            Assert.Equal("433.925", Cfg.ConvertUTXFreqToString(433925));
            Assert.Equal(868300, Cfg.ConvertUTXFreqFromString(Cfg.ConvertUTXFreqToString(868300)));
            // Letters, empty text, a minus sign, two points and null each yield 0 rather than an
            // exception.
            foreach (var bad in new[] { "abc", "", "-161.225", "1.2.3", null })
                Assert.Equal(0, Cfg.ConvertUTXFreqFromString(bad));
            // "16x" does not parse, so the 0 it yields prints as "0.000".
            Assert.Equal("0.000", Cfg.ConvertUTXFreqToString(Cfg.ConvertUTXFreqFromString("16x")));
        }

        [Fact]
        public void SavedFileLoadsBackWithTheSameValues()
        {
            IConfig config = Cfg;
            config.Clear();
            SetSample();
            var path = Path.GetTempFileName();
            try
            {
                using (var fs = File.Create(path))
                    Assert.True(config.SaveConfiguration(fs, FileTypes.BIN));
                // The BIN file is exactly the 256-byte image that the download and upload tests
                // exchange with the device.
                Assert.Equal(256, new FileInfo(path).Length);
                // Clearing between save and load means AssertSample can only pass on values that
                // came back from the file.
                config.Clear();
                Assert.True(config.Load(File.OpenRead(path), FileTypes.BIN));
                AssertSample();
            }
            finally { File.Delete(path); }
        }

        [Fact]
        public void AFileThatDoesNotParseIsRefused()
        {
            IConfig config = Cfg;
            // One byte short of 256 is refused as BIN, and a single key=value line is refused as
            // TXT.
            Assert.False(config.Load(new MemoryStream(new byte[255]), FileTypes.BIN));
            Assert.False(config.Load(new MemoryStream(Encoding.ASCII.GetBytes("ch1=161.225")), FileTypes.TXT));
        }

        [Fact]
        public void DownloadReadsTheImageAndTheDeviceBlock()
        {
            WithDevice((device, statuses) =>
            {
                var img = device.Image;
                img[0] = 0x04;                                                  // channel 3 active
                BitConverter.GetBytes(446150).CopyTo(img, 2 + 4 * 2);           // channel 3 UTX 446.150
                BitConverter.GetBytes(1234).CopyTo(img, 22);                    // channel 1 TX
                img[47 + 4] = 200;                                              // channel 5 object number
                // Byte 53 holds AccordancesNum; the assertion below expects 7.
                img[53] = 7;
                img[56] = 0xCD; img[57] = 0xAB;                                 // phone id 2
                img[64] = 0x01;                                                 // input 1 balanced
                // The image is read without a CRC error only if bytes 254 and 255 hold the sum of
                // bytes 0–253, high byte first. For example, a sum of 0x0123 is stored as 0x01,
                // 0x23.
                int sum = img.Take(254).Sum(b => b);
                img[254] = (byte)(sum >> 8); img[255] = (byte)sum;
                var block = new byte[20];
                // The device block has 20 in byte 1 and type 0x40 in byte 2. SerialNum is expected
                // to be the six characters "123456" starting at byte 6, with the version text
                // after them.
                block[1] = 20; block[2] = 0x40;
                Encoding.ASCII.GetBytes("123456V1.00 ").CopyTo(block, 6);
                device.DeviceBlock = block;
                // SerialNum and the fields are emptied first, so the wait below can only succeed
                // once the download has filled them in.
                Cfg.SerialNum = "";
                Cfg.Clear();

                Cfg.Download();
                // Download returns before the exchange is over. The test waits until the serial
                // number has arrived and DeviceConnected has dropped back to false, which marks
                // the end of the job.
                Assert.True(device.WaitFor(() => Cfg.SerialNum == "123456" && !Cfg.DeviceConnected));
                Assert.True(Cfg.Channels[2].IsActive);
                Assert.Equal("446.150", Cfg.Channels[2].FreqStr);
                Assert.Equal(1234, Cfg.Channels[0].Freq);
                Assert.Equal(200, Cfg.Channels[4].ObjNum);
                Assert.Equal(7, Cfg.AccordancesNum);
                Assert.Equal("ABCD", Cfg.TlfId[1]);
                Assert.True(Cfg.Inputs[0].IsBalanced);
                // Byte 62 was left at 0, so input 1 comes back unchecked. The upload test shows
                // byte 62 holds the checked flags, byte 63 the states and byte 64 the balanced
                // flags, one bit per input.
                Assert.False(Cfg.Inputs[0].IsChecked);
                Assert.Contains("Konfigurace byla úspěšně vyčtena", Cfg.Log);
                Assert.DoesNotContain("chyba CRC", Cfg.Log);
                Assert.Contains(CommunicationStatusEnum.Success, statuses);
            });
        }

        [Fact]
        public void UploadWritesTheImageFromTheEditedFields()
        {
            WithDevice((device, statuses) =>
            {
                Cfg.Clear();
                SetSample();
                Cfg.Upload();
                Assert.True(device.WaitFor(() => Cfg.Log.Contains("Konfigurace úspěšně uložena")));
                var img = device.Image;
                // Expected layout: byte 0 has one active bit per channel (channel 1 is 0x01);
                // channel i's UTX frequency is at 2+4i and its Freq at 22+4i, both as
                // little-endian int32; net numbers start at 42 and object numbers at 47; byte 52
                // is WhatToSend and byte 53 is AccordancesNum; phone id i is at 54+2i, low byte
                // first, so "BEEF" lands as 0xEF, 0xBE at bytes 60 and 61.
                Assert.Equal(0x01, img[0]);
                Assert.Equal(161225, BitConverter.ToInt32(img, 2));
                Assert.Equal(70000, BitConverter.ToInt32(img, 22 + 16));
                Assert.Equal(new byte[] { 9, 77 }, new[] { img[44], img[48] });
                Assert.Equal(new byte[] { 3, 5, 0xEF, 0xBE }, new[] { img[52], img[53], img[60], img[61] });
                // 0xFF means all eight inputs are checked after Clear; 0x02 means only input 2 has
                // state 1; 0x80 means only input 8 is balanced.
                Assert.Equal(new byte[] { 0xFF, 0x02, 0x80 }, new[] { img[62], img[63], img[64] });
                int sum = img.Take(254).Sum(b => b);
                // The two checksum bytes the device received separately must equal both the
                // recomputed sum of bytes 0–253 and the last two bytes of the stored image.
                Assert.Equal(new[] { (byte)(sum >> 8), (byte)sum }, device.ChecksumPart);
                Assert.Equal(device.ChecksumPart, new[] { img[254], img[255] });
                Assert.Contains(CommunicationStatusEnum.Success, statuses);
                Assert.False(Cfg.DeviceConnected);
            });
        }

        [Fact]
        public void SerialNumberIsWrittenToTheDeviceBlock()
        {
            WithDevice((device, statuses) =>
            {
                Cfg.SerialNum = "654321";
                Cfg.SaveDeviceData();
                Assert.True(device.WaitFor(() => Cfg.Log.Contains("Přístrojová data byla úspěšně uložena")));
                // Writing the serial number leaves 0x40 in the type byte of the block and puts the
                // six characters at bytes 6–11.
                Assert.Equal(0x40, device.DeviceBlock[2]);
                Assert.Equal("654321", Encoding.ASCII.GetString(device.DeviceBlock, 6, 6));
                Assert.Contains(CommunicationStatusEnum.Success, statuses);
            });
        }

        [Fact]
        public void NoAnswerFromTheDeviceEndsInError()
        {
            WithDevice((device, statuses) =>
            {
                device.Silent = true;
                Cfg.Download();
                // A silent device makes the job retry, and 9000 ms allows for every attempt. The
                // six frames counted below are the first request plus the five retries the log
                // names.
                Assert.True(device.WaitFor(() => { lock (statuses) return statuses.Contains(CommunicationStatusEnum.Error); }, 9000));
                Assert.Contains("opakování č: 5", Cfg.Log);
                Assert.False(Cfg.DeviceConnected);
                Assert.Equal(6, device.Frames.Count);
            });
        }

        [Fact]
        public void TerminalCopiesTheDeviceOutputToTheLog()
        {
            WithDevice((device, statuses) =>
            {
                // Switching the terminal on opens the port and copies text the device sends into
                // Log. Switching it off closes the port, which the second wait checks within 2 s.
                Cfg.IsTerminalActive = true;
                device.SendText("STX20E READY\r\n");
                Assert.True(device.WaitFor(() => Cfg.Log.Contains("STX20E READY")));
                Cfg.IsTerminalActive = false;
                Assert.True(device.WaitFor(() => !ComPort.Instance.IsOpen(), 2000));
            });
        }

        [Fact]
        public void FlashSendsTheHeaderAndTheFirmwareAfterTheBootLoaderAnnouncesItself()
        {
            WithDevice((device, statuses) =>
            {
                var file = new byte[603];
                // A fixed seed gives the same 603 bytes on every run.
                new Random(20).NextBytes(file);
                Cfg.DefaultFlashFwCommunicationDelayMS = 10;
                Cfg.Flash(new MemoryStream(file));
                // Flash is started first, so the job is already waiting when StartFlash makes the
                // device announce its boot loader and the header and firmware can go out.
                device.StartFlash();
                Assert.True(device.WaitFor(() => device.Flashed.Length == 608));
                // The device receives three 0x61 bytes, the first three file bytes, then 2 and 0,
                // then the remaining 600 bytes: 3+3+2+600 = 608. The 2 equals 600 / 256 rounded
                // down.
                Assert.Equal(new byte[] { 0x61, 0x61, 0x61, file[0], file[1], file[2], 2, 0 }.Concat(file.Skip(3)), device.Flashed);
                // The device's "boot" line ends the flash job; the test then waits up to 25 s for
                // DeviceConnected and the progress bar to clear.
                device.SendText("boot\r\n");
                Assert.True(device.WaitFor(() => !Cfg.DeviceConnected && !Cfg.ProgressBarIsVisible, 25000));
                Assert.Contains(CommunicationStatusEnum.Success, statuses);
            });
        }
    }
}
