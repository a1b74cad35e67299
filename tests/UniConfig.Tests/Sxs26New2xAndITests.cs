using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Miviro.UniConfig;
using Miviro.UniConfig.Stubs;
using Xunit;
using X2 = Miviro.UniConfig.Configs.SXS26new_2x;
using XI = Miviro.UniConfig.Configs.SXS26new_i;

namespace UniConfig.Tests
{
    // Every job of SXS26+ (v. 2.x.x) and SXS26i (v. 2.x.x), run for each device through its own
    // configuration singleton; the serial jobs talk to the 06 18 2A frame stand-in over a pty pair.
    public abstract class Sxs26New2xAndITests
    {
        protected abstract IConfig Config { get; }
        protected abstract byte[] DeviceImage();
        protected abstract void SetSerNum();

        private static readonly string[] Runtime = { "Comm", "Log", "SerialNum", "CommunicationStatus", "IsLocked",
            "IsTerminalActive", "IsReadOnly", "ID", "ComProgress", "ProgressBarIsVisible", "DeviceConnected", "PartSendingList", "SendNumberPage", "DefaultFlashFwCommunicationDelayMS", "BaudRate" };

        private static void Set(object o, string name, object value) => o.GetType().GetProperty(name).SetValue(o, value);

        private static object Item(object o, string list, int i) => ((IList)o.GetType().GetProperty(list).GetValue(o))[i];

        // Values that differ from the defaults in every part of the image: header, LAN, GPRS, SMS, tables.
        // Gives them as the Snapshot lines they make.
        private List<string> Fill()
        {
            var c = Config;
            c.Clear();
            var lines = new List<string>();
            void Put(object o, string prefix, string name, object value)
            {
                Set(o, name, value);
                lines.Add(prefix + name + "=" + value);
            }
            foreach (var p in new Dictionary<string, object> {
                { "PIN", (int?)1234 }, { "HESLO", "tajne" }, { "IDCISLO", "12AB" }, { "EZS", true }, { "CRYPTED", true },
                { "SelectedConnection", 1 }, { "SelectedPathMain", 2 }, { "SelectedPathBackup1", 1 },
                { "LANIPNET", "192.168.1.10" }, { "LANPORTNET", 5000 }, { "LANNETMASK", Enums.SubnetMaskEnum.M255_255_255_252 },
                { "APN", "internet" }, { "CISLO1", "420123456789" }, { "TEST", 24 }, { "NOSENDINFO", true },
                { "LANZALUDRZ", 100 }, { "UDRZ", 30 }, { "PAPPRJM", "jmeno" } })
                Put(c, "", p.Key, p.Value);
            Put(Item(c, "Contacts", 0), "Contacts[0].", "Name", "420777111222");
            Put(Item(c, "Contacts", 0), "Contacts[0].", "SelectedInputsBalanced", "12");
            Put(Item(c, "Contacts", 0), "Contacts[0].", "SelectedInputs", "123456");
            Put(Item(c, "Contacts", 0), "Contacts[0].", "SelectedObjects", "12345678");
            Put(Item(c, "Codes", 39), "Codes[39].", "CID", "1400");
            Put(Item(c, "Codes", 39), "Codes[39].", "Description", "NOVY");
            Put(Item(c, "Contacts", 1), "Contacts[1].", "SelectedSMS", "13");
            Put(Item(c, "Objects", 0), "Objects[0].", "CID", "1234");
            Put(Item(c, "Objects", 0), "Objects[0].", "Name", "GARAZ");
            Put(Item(c, "Outputs", 0), "Outputs[0].", "State", 1);
            Put(Item(c, "Outputs", 1), "Outputs[1].", "State", 2);
            Put(Item(c, "Inputs", 0), "Inputs[0].", "Name", "DVERE");
            Put(Item(c, "Zones", 0), "Zones[0].", "Description", "VSTUP");
            return lines;
        }

        // Every stored setting of the configuration and of its table rows, one "name=value" line each.
        private string Snapshot()
        {
            var sb = new StringBuilder();
            void Add(object o, string prefix)
            {
                foreach (var p in o.GetType().GetProperties().Where(p => p.GetSetMethod() != null && p.GetIndexParameters().Length == 0
                    && !Runtime.Contains(p.Name)).OrderBy(p => p.Name))
                {
                    var v = p.GetValue(o);
                    if (v is IList list)
                        for (int i = 0; i < list.Count; i++)
                            Add(list[i], p.Name + "[" + i + "].");
                    else
                        sb.Append(prefix + p.Name + "=" + v + "\n");
                }
            }
            Add(Config, "");
            return sb.ToString();
        }

        private string Temp(string ext) => Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ext);

        [Fact]
        public void NewConfigurationRestoresTheDefaults()
        {
            Config.Clear();
            var defaults = Snapshot();
            var filled = Fill();
            Assert.Empty(filled.Except(Snapshot().Split('\n')));
            Config.Clear();
            Assert.Equal(defaults, Snapshot());
            Assert.Empty(filled.Intersect(defaults.Split('\n')));
        }

        [Theory]
        [InlineData(FileTypes.BIN)]
        [InlineData(FileTypes.TXT)]
        public void SavedFileLoadsBackWithTheSameValues(FileTypes type)
        {
            Fill();
            if (type == FileTypes.TXT) // the TXT format has no key for it
                Set(Item(Config, "Contacts", 0), "SelectedInputsBalanced", "");
            var expected = Snapshot();
            var file = Temp("." + type);
            using (var fs = new FileStream(file, FileMode.Create))
                Assert.True(Config.SaveConfiguration(fs, type));
            Config.Clear();
            Assert.True(Config.Load(File.OpenRead(file), type));
            Assert.Equal(expected, Snapshot());
            File.Delete(file);
            if (type != FileTypes.TXT) return;
            // A file loaded over edited settings gives the file's flags, not the edits.
            Set(Item(Config, "Contacts", 0), "SendState", true);
            Assert.True(Config.Load(new MemoryStream(Encoding.ASCII.GetBytes("MODIFIKACE: 90000000\r\nPIN: \r\nTEST: 24\r\nSENDSTAV: 2\r\n")), type));
            foreach (var flag in new[] { "EZS", "CRYPTED", "NOSENDINFO", "Contacts[0].SendState" })
                Assert.Contains(flag + "=False\n", Snapshot());
        }

        [Fact]
        public void AnObjectLongerThanItsSlotIsCutToIt()
        {
            Config.Clear();
            Set(Item(Config, "Objects", 0), "CID", "1234");
            Set(Item(Config, "Objects", 0), "Name", "SKLAD A KANCELAR V PATRE");
            Set(Item(Config, "Objects", 1), "CID", "");
            Set(Item(Config, "Objects", 1), "Name", "");
            var file = Temp(".bin");
            using (var fs = new FileStream(file, FileMode.Create))
                Assert.True(Config.SaveConfiguration(fs, FileTypes.BIN));
            Assert.True(Config.Load(File.OpenRead(file), FileTypes.BIN));
            File.Delete(file);
            Assert.Contains("Objects[0].Name=SKLAD A KANCELAR V P\n", Snapshot());
            Assert.Contains("Objects[1].CID=\n", Snapshot());
        }

        [Fact]
        public void FilesThatDoNotParseAreRefused()
        {
            var txt = Temp(".txt");
            File.WriteAllText(txt, "PIN: 1234\r\nXYZ: 1\r\n", Encoding.GetEncoding(1250));
            Config.Log = "";
            Assert.False(Config.Load(File.OpenRead(txt), FileTypes.TXT));
            Assert.Contains("klíč 'XYZ'", Config.Log);
            var bin = Temp(".bin");
            File.WriteAllBytes(bin, new byte[100]);
            Assert.False(Config.Load(File.OpenRead(bin), FileTypes.BIN));
            File.Delete(txt);
            File.Delete(bin);
        }

        // Runs a serial job against the stand-in and waits for its final status.
        private CommunicationStatusEnum Serial(Action<FrameDeviceStandIn> prepare, Action job, FrameDeviceStandIn[] keep = null, Func<bool> until = null, int timeoutMs = 30000)
        {
            using (var pty = new PtyPair())
            using (var device = new FrameDeviceStandIn(pty.PortB))
            {
                var seen = new List<CommunicationStatusEnum>();
                System.ComponentModel.PropertyChangedEventHandler h = (s, e) =>
                {
                    if (e.PropertyName == "CommunicationStatus" && Config.CommunicationStatus != CommunicationStatusEnum.Unknown)
                        lock (seen) seen.Add(Config.CommunicationStatus);
                };
                ((System.ComponentModel.INotifyPropertyChanged)Config).PropertyChanged += h;
                try
                {
                    Config.Comm = pty.PortA;
                    Config.Log = "";
                    Config.CommunicationStatus = CommunicationStatusEnum.Unknown;
                    prepare(device);
                    job();
                    device.WaitFor(() => { lock (seen) return seen.Count > 0; }, timeoutMs);
                    device.WaitFor(until ?? (() => true), timeoutMs);
                    device.WaitFor(() => !Config.DeviceConnected, timeoutMs);
                    if (keep != null) keep[0] = device;
                    lock (seen) return seen.FirstOrDefault();
                }
                finally
                {
                    ((System.ComponentModel.INotifyPropertyChanged)Config).PropertyChanged -= h;
                }
            }
        }

        [Fact]
        public void DownloadReadsTheImageAndTheSerialNumber()
        {
            Fill();
            var expected = Snapshot();
            var image = DeviceImage();
            Config.Clear();
            Config.SerialNum = "";
            Assert.Equal(CommunicationStatusEnum.Success, Serial(d =>
            {
                Array.Copy(image, d.Image, image.Length);
                d.DeviceBlock = Encoding.ASCII.GetBytes("SN12345").Concat(new byte[13]).ToArray();
            }, Config.Download, until: () => Config.SerialNum != ""));
            Assert.Equal(expected, Snapshot());
            Assert.Equal("SN12345", Config.SerialNum);
        }

        [Fact]
        public void UploadWritesTheImageAndItsSum()
        {
            Fill();
            var image = DeviceImage();
            var d = new FrameDeviceStandIn[1];
            Assert.Equal(CommunicationStatusEnum.Success, Serial(_ => { }, Config.Upload, d));
            Assert.Equal(image.Take(2302), d[0].Image.Take(2302));
            Assert.Equal(new[] { image[2303], image[2302] }, d[0].ChecksumPart.Take(2));
        }

        [Fact]
        public void WritingTheSerialNumberSendsItZeroPadded()
        {
            Config.SerialNum = "ABC123";
            var d = new FrameDeviceStandIn[1];
            Assert.Equal(CommunicationStatusEnum.Success, Serial(_ => { }, SetSerNum, d));
            Assert.Equal(Encoding.ASCII.GetBytes("ABC123").Concat(new byte[14]), d[0].DeviceBlock);
        }

        [Theory]
        [InlineData(1003)]
        [InlineData(1028)] // four whole pages and a tail of one byte
        public void FlashSendsTheHeaderAndThePagesAfterTheBootLoaderAnswers(int length)
        {
            var firmware = Enumerable.Range(0, length).Select(i => (byte)(i * 7)).ToArray();
            Config.DefaultFlashFwCommunicationDelayMS = 5;
            var d = new FrameDeviceStandIn[1];
            Assert.Equal(CommunicationStatusEnum.Success, Serial(dev =>
                new System.Threading.Thread(() =>
                {
                    System.Threading.Thread.Sleep(300);
                    dev.StartFlash();
                    dev.WaitFor(() => dev.Flashed.Length >= length + 5);
                    dev.SendText("BOOT OK");
                }).Start(), () => Config.Flash(new MemoryStream(firmware)), d));
            var header = new byte[] { 0x61, 0x61, 0x61, firmware[0], firmware[1], firmware[2], (byte)((length - 3) / 256), 0 };
            Assert.Equal(header.Concat(firmware.Skip(3)), d[0].Flashed);
            Assert.Contains("BOOT OK", Config.Log);
        }

        [Fact]
        public void TerminalShowsWhatTheDeviceWrites()
        {
            using (var pty = new PtyPair())
            using (var device = new FrameDeviceStandIn(pty.PortB))
            {
                Config.Comm = pty.PortA;
                Config.Log = "";
                Config.IsTerminalActive = true;
                device.SendText("hello terminal");
                Assert.True(device.WaitFor(() => Config.Log.Contains("hello terminal")));
                Config.IsTerminalActive = false;
                System.Threading.Thread.Sleep(200);
            }
        }

        [Fact]
        public void AnErrorStatusFromTheDeviceIsAnError()
        {
            Fill();
            // The watchdog goes on resending the refused page and closes the port after the fifth.
            Assert.Equal(CommunicationStatusEnum.Error, Serial(d => d.AckStatus = 2, Config.Upload, until: () => !ComPort.Instance.IsOpen()));
            Assert.Contains("(ErrorPacketSum)", Config.Log);
        }

        [Fact]
        public void NoAnswerFromTheDeviceIsAnError()
        {
            Assert.Equal(CommunicationStatusEnum.Error, Serial(d => d.Silent = true, Config.Download));
            Assert.False(Config.DeviceConnected);
            Assert.Contains("opakování č: 5", Config.Log);
            Config.Comm = "/nonexistent/port";
            Config.Flash(new MemoryStream(new byte[300]));
            Assert.False(Config.DeviceConnected);
        }
    }

    [Collection("serial")]
    public class Sxs26New2xTests : Sxs26New2xAndITests
    {
        protected override IConfig Config => X2.SXS26new_2xConfiguration.Instance;
        protected override byte[] DeviceImage() { X2.BinParserConfiguration.GetArrayConfiguration(true, out var a); return a; }
        protected override void SetSerNum() => X2.SXS26new_2xConfiguration.Instance.SetSerNum();
    }

    [Collection("serial")]
    public class Sxs26NewITests : Sxs26New2xAndITests
    {
        protected override IConfig Config => XI.SXS26new_iConfiguration.Instance;
        protected override byte[] DeviceImage() { XI.BinParserConfiguration.GetArrayConfiguration(true, out var a); return a; }
        protected override void SetSerNum() => XI.SXS26new_iConfiguration.Instance.SetSerNum();
    }
}
