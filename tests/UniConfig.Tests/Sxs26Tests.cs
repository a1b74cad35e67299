using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Miviro.UniConfig;
using Miviro.UniConfig.Configs.SXS26;
using Miviro.UniConfig.Stubs;
using Xunit;

namespace UniConfig.Tests
{
    /// <summary>
    /// xUnit runs tests of one collection one after another, and every test here changes
    /// SXS26Configuration.Instance and uses ComPort.Instance.
    /// </summary>
    [Collection("serial")]
    public class Sxs26Tests
    {
        /// <summary>
        /// Always the same instance, so whatever one test leaves behind is seen by the next unless
        /// Fresh resets it.
        /// </summary>
        private static SXS26Configuration Config { get { return SXS26Configuration.Instance; } }

        /// <summary>
        /// A null port name suits the file-only tests. The status starts at Unknown, so any status
        /// a job sets is a change from it.
        /// </summary>
        private static SXS26Configuration Fresh(string comm = null)
        {
            Config.Clear();
            // Emptied so that tests which search or count log text see only their own job's
            // output.
            Config.Log = string.Empty;
            Config.Comm = comm;
            Config.CommunicationStatus = CommunicationStatusEnum.Unknown;
            return Config;
        }

        /// <summary>Every device line the configuration would upload, 1..70.</summary>
        private static List<string> Snapshot()
        {
            var lines = new List<string>();
            // Indexes start at 1 and the loop stops at the first index for which
            // GenerateCfgProperty returns false; the upload test expects this to yield 70 lines.
            for (int i = 1; TxtParserConfiguration.GenerateCfgProperty(i, out string line); i++)
                lines.Add(line);
            return lines;
        }

        /// <summary>Non-default values in every part of the configuration, flags off.</summary>
        private static void Edit(SXS26Configuration c)
        {
            // The flags go false here and true in SetFlags, so a test can tell whether a load
            // reset them.
            c.EZS = false; c.CRYPTED = true; c.CENTRAL = false;
            c.SelectedPathMain = 1; c.SelectedPathBackup1 = 2; c.SelectedPathBackup2 = 3; c.SelectedConnection = 1;
            c.PIN = 4321; c.HESLO = "HESLO1"; c.IDCISLO = "AB12"; c.OBJEKT1 = 77;
            c.LANIPNET = "10.0.0.5"; c.LANPORTNET = 2000; c.LANNETMASK = Enums.SubnetMaskEnum.M255_255_255_0;
            c.APN = "internet"; c.PAPPRJM = "user"; c.TEST = 24; c.SMSZALUDRZ = 200; c.NOSENDINFO = false;
            // Every index used is within the counts checked by the reset test: 8 contacts, 5
            // inputs, 2 delays, 2 outputs, 4 objects, 48 zones and 40 codes.
            c.Contacts[0].Name = "602123456"; c.Contacts[0].SelectedSMS = "13"; c.Contacts[2].SendState = true;
            c.Inputs[1].Name = "DVERE"; c.Inputs[1].State = 1; c.Inputs[1].ProgramOutput = 2;
            c.Delay[0].Activate = 5; c.Delay[0].TimeType = 1; c.Delay[0].Log = true;
            c.Outputs[1].Name = "SIRENA"; c.Outputs[1].State = 1;
            c.Objects[1].CID = "9876"; c.Zones[3].Description = "KUCHYN"; c.Codes[0].CID = "1AA1";
        }

        /// <summary>The opposite flags, so a load must clear them.</summary>
        private static void SetFlags(SXS26Configuration c)
        {
            c.EZS = c.CENTRAL = c.NOSENDINFO = true;
            // Index 7 is the last of the eight contacts.
            c.Contacts[7].SendState = true;
        }

        /// <summary>Starts a device job and waits for its end; gives the statuses it went through.</summary>
        private static CommunicationStatusEnum[] Run(Action job)
        {
            // The handler may run on the job's thread while the test thread copies the list at the
            // end, so both sides lock it.
            var statuses = new List<CommunicationStatusEnum>();
            var started = false;
            var done = new ManualResetEventSlim();
            // done is set only on a hide that follows a show, so a hide raised before the job
            // starts is not taken for its end.
            System.ComponentModel.PropertyChangedEventHandler h = (s, e) =>
            {
                if (e.PropertyName == "CommunicationStatus" && Config.CommunicationStatus != CommunicationStatusEnum.Unknown) lock (statuses) statuses.Add(Config.CommunicationStatus);
                if (e.PropertyName == "ProgressBarIsVisible") { if (Config.ProgressBarIsVisible) started = true; else if (started) done.Set(); }
            };
            Config.PropertyChanged += h;
            try
            {
                job();
                // A job that takes longer than 30 seconds fails the test instead of hanging it.
                Assert.True(done.Wait(30000), "the job did not end");
            }
            finally { Config.PropertyChanged -= h; }
            // After a successful or failed job alike, the connection and the port must be closed.
            Assert.False(Config.DeviceConnected);
            Assert.False(ComPort.Instance.IsOpen());
            lock (statuses) return statuses.ToArray();
        }

        [Fact]
        public void NewConfigurationResetsTheDefaultsInPlace()
        {
            var c = Fresh();
            var contact = c.Contacts[0];
            Edit(c);
            SetFlags(c);
            c.Clear();
            Assert.Same(contact, c.Contacts[0]);
            Assert.Equal(new[] { 4, 8, 5, 2, 2, 40, 48 }, new[] { c.Objects.Count, c.Contacts.Count, c.Inputs.Count, c.Outputs.Count, c.Delay.Count, c.Codes.Count, c.Zones.Count });
            Assert.Equal("", contact.Name);
            // Default LANPORTNET is 1501, LANDHCP is SXS26, UDRZ is 12 and GPRSZALUDRZ is 240.
            Assert.Equal("1501 SXS26 12 240", $"{c.LANPORTNET} {c.LANDHCP} {c.UDRZ} {c.GPRSZALUDRZ}");
            Assert.Equal("2222", c.Objects[1].CID);
            // Zone index 3 is described as ZONA 4, so default names count from one.
            Assert.Equal("ZONA 4", c.Zones[3].Description);
            Assert.False(c.Contacts[7].SendState);
        }

        [Theory]
        [InlineData(FileTypes.TXT)]
        [InlineData(FileTypes.BIN)]
        public void SavedFileLoadsBackWithTheSameValues(FileTypes type)
        {
            var c = Fresh();
            Edit(c);
            var expected = Snapshot();
            var path = Path.GetTempFileName();
            try
            {
                // The stream is disposed before the file is read, so everything written is on disk
                // first.
                using (var fs = new FileStream(path, FileMode.Create))
                    Assert.True(c.SaveConfiguration(fs, type));
                if (type == FileTypes.TXT)
                {
                    var text = File.ReadAllLines(path, Encoding.GetEncoding(1250));
                    Assert.Equal("VERZE: SXS26", text[0]);
                    Assert.Contains("LANNETMASK: 8", text);
                }
                c.Clear();
                // Flags are set after Clear, so the load has to both restore the edited values and
                // switch these flags off.
                SetFlags(c);
                Assert.True(c.Load(File.OpenRead(path), type));
                Assert.Equal(expected, Snapshot());
                Assert.False(c.EZS || c.CENTRAL || c.NOSENDINFO || c.Contacts[7].SendState);
                Assert.Equal(Enums.SubnetMaskEnum.M255_255_255_0, c.LANNETMASK);
            }
            finally { File.Delete(path); }
        }

        [Fact]
        public void AFileThatDoesNotParseIsRefused()
        {
            var c = Fresh();
            // In order: a header with no settings, a line without the colon form, arbitrary bytes
            // read as BIN, and a text header read as BIN.
            Assert.False(c.Load(new MemoryStream(Encoding.ASCII.GetBytes("VERZE: SXS26\r\nMODIFIKACE: 71000000\r\n")), FileTypes.TXT));
            Assert.False(c.Load(new MemoryStream(Encoding.ASCII.GetBytes("PIN 1234\r\n")), FileTypes.TXT));
            Assert.False(c.Load(new MemoryStream(new byte[] { 1, 2, 3, 4, 5 }), FileTypes.BIN));
            Assert.False(c.Load(new MemoryStream(Encoding.ASCII.GetBytes("VERZE: SXS26\r\n")), FileTypes.BIN));
        }

        [Fact]
        public void UploadSendsEveryLineThenLeavesConfiguration()
        {
            using (var pty = new PtyPair())
            using (var device = new Sxs26StandIn(pty.PortB))
            {
                var c = Fresh(pty.PortA);
                Edit(c);
                var statuses = Run(c.Upload);
                Assert.Equal(new[] { CommunicationStatusEnum.Success }, statuses);
                var wire = Encoding.ASCII.GetString(device.Raw);
                var expected = Snapshot();
                Assert.Equal(70, expected.Count);
                // The upload ends with a carriage return, then each line prefixed by U and ended
                // by a carriage return, then two escape bytes.
                Assert.EndsWith("\r" + string.Concat(expected.Select(l => "U" + l + "\r")) + "\x1b\x1b", wire);
                Assert.Equal(expected, device.Lines);
                Assert.Equal("8", device["LANNETMASK"]);
            }
        }

        [Fact]
        public void DownloadFillsTheConfigurationFromTheDevice()
        {
            using (var pty = new PtyPair())
            using (var device = new Sxs26StandIn(pty.PortB,
                "VERZE \"SXS26\"", "MODIFIKACE \"80103210\"", "PIN \"1234\"", "LANNETMASK \"7\"",
                "+DIN2=DVERE \"1,PGM2,5,10,M,1\"", "+VYSTUP1=SIRENA \"&1\"", "TEST \"24\"", "CISLO2 \"602111222\"",
                "CIDOBJ \"1234GARAZ\n5678SKLEP\"", "SENDSTAV \"13\"", "SERIAL \"1A2B\""))
            {
                var c = Fresh(pty.PortA);
                SetFlags(c);
                var statuses = Run(c.Download);
                Assert.Equal(new[] { CommunicationStatusEnum.Success }, statuses);
                // The device's SERIAL of 1A2B is read back as SerialNum 6699, the reverse of the
                // form SetSerNum writes.
                Assert.Equal("6699", c.SerialNum);
                Assert.Equal("80103210", ParserExtension.GetModification());
                Assert.False(c.EZS || c.CENTRAL || c.NOSENDINFO || c.Contacts[7].SendState);
                // SENDSTAV 13 sets contacts 0 and 2, while contact 7, which SetFlags turned on, is
                // switched off.
                Assert.True(c.Contacts[0].SendState && c.Contacts[2].SendState);
                Assert.Equal(Enums.SubnetMaskEnum.M255_255_255_128, c.LANNETMASK);
                // The trace runs DIN2 to input 1 with state 1 and PGM2 to ProgramOutput 2, then 5,
                // 10 and M to delay 0 as 5, 10 and time type 1, with the last 1 as Log. VYSTUP1
                // becomes output 0, and CISLO2 becomes contact 0.
                Assert.Equal(new object[] { 1234, 24, "602111222", "DVERE", 1, 2, 5, 10, 1, true, "SIRENA", 1, "5678", "SKLEP" },
                    new object[] { c.PIN, c.TEST, c.Contacts[0].Name, c.Inputs[1].Name, c.Inputs[1].State, c.Inputs[1].ProgramOutput,
                        c.Delay[0].Activate, c.Delay[0].Deactivate, c.Delay[0].TimeType, c.Delay[0].Log, c.Outputs[0].Name, c.Outputs[0].State,
                        c.Objects[1].CID, c.Objects[1].Name });
                // A download ends with J followed by three escape bytes.
                Assert.EndsWith("J\x1b\x1b\x1b", Encoding.ASCII.GetString(device.Raw));
            }
        }

        [Fact]
        public void SerialNumberIsWrittenAndReadBack()
        {
            using (var pty = new PtyPair())
            using (var device = new Sxs26StandIn(pty.PortB, "VERZE \"SXS26\"", "SERIAL \"1\""))
            {
                var c = Fresh(pty.PortA);
                c.SerialNum = "6699";
                Assert.Equal(new[] { CommunicationStatusEnum.Success }, Run(c.SetSerNum));
                Assert.EndsWith("\rUPRODUCT_NUMBER \"1A2B\"\r\x1b\x1b", Encoding.ASCII.GetString(device.Raw));
                Assert.Equal("1A2B", device["SERIAL"]);
                c.SerialNum = null;
                Run(c.Download);
                Assert.Equal("6699", c.SerialNum);
                Run(c.Upload);
                // VERZE and SERIAL were preloaded or written by SetSerNum, so they are left out
                // before comparing with the uploaded lines.
                Assert.Equal(Snapshot(), device.Lines.Where(l => !l.StartsWith("VERZE") && !l.StartsWith("SERIAL")));
            }
        }

        [Fact]
        public void TerminalShowsWhatTheDeviceSends()
        {
            using (var pty = new PtyPair())
            using (var device = new Sxs26StandIn(pty.PortB))
            {
                var c = Fresh(pty.PortA);
                // Turning the terminal on opens the port by itself, with no job and no Run.
                c.IsTerminalActive = true;
                try
                {
                    Assert.True(ComPort.Instance.IsOpen());
                    device.SendText("STAV: ZAPNUTO\r\n");
                    Assert.True(device.WaitFor(() => (c.Log ?? "").Contains("STAV: ZAPNUTO\r\n"), 5000));
                }
                finally { c.IsTerminalActive = false; }
                Assert.True(device.WaitFor(() => !ComPort.Instance.IsOpen(), 2000));
                Assert.Empty(device.Raw);
            }
        }

        [Fact]
        public void NoAnswerFromTheDeviceIsAnError()
        {
            using (var pty = new PtyPair())
            using (var device = new Sxs26StandIn(pty.PortB, "SERIAL \"1\"") { Silent = true })
            {
                var c = Fresh(pty.PortA);
                Assert.Equal(new[] { CommunicationStatusEnum.Error }, Run(c.Download));
                // Split yields one more piece than there are separators, so subtracting one counts
                // the marker exactly five times.
                Assert.Equal(5, c.Log.Split(new[] { "KoNfIgMiviRo\r\n" }, StringSplitOptions.None).Length - 1);
                Assert.DoesNotContain("KONFIGURACE", c.Log);
                // The wait lets late bytes from the failed download arrive before the byte count
                // is taken.
                Thread.Sleep(200);
                var heard = device.Raw.Length;
                c.CommunicationStatus = CommunicationStatusEnum.Unknown;
                Assert.Equal(new[] { CommunicationStatusEnum.Error }, Run(c.Upload));
                // A failed upload sends no U byte, so no configuration line goes out.
                Assert.DoesNotContain((byte)'U', device.Raw.Skip(heard));
                // A serial number that found no device leaves the next upload a whole one.
                c.CommunicationStatus = CommunicationStatusEnum.Unknown;
                Assert.Equal(new[] { CommunicationStatusEnum.Error }, Run(c.SetSerNum));
                device.Silent = false;
                c.CommunicationStatus = CommunicationStatusEnum.Unknown;
                Assert.Equal(new[] { CommunicationStatusEnum.Success }, Run(c.Upload));
                // SERIAL came from the preload, so it is dropped before checking that the upload
                // delivered every line.
                Assert.Equal(Snapshot(), device.Lines.Where(l => !l.StartsWith("SERIAL")));
            }
        }
    }
}
