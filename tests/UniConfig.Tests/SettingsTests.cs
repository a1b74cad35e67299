/*
 * Checks that local settings written by one SettingManager are read back by the next one, that a
 * broken settings file falls back to defaults, how the data directory is chosen, and that every
 * device label maps back to its device. Each test instance uses its own GUID-based system id, and
 * Dispose deletes that project directory, so tests never see each other's settings files.
 */
using System;
using System.IO;
using System.Linq;
using Miviro.UniConfig;
using Miviro.UniConfig.CMS;
using Xunit;

namespace UniConfig.Tests
{
    public class SettingsTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so every test gets a fresh GUID and its own
        /// directory.
        /// </summary>
        private readonly string systemId = "UniConfigTests-" + Guid.NewGuid().ToString("N");

        public SettingsTests()
        {
            DataDirectoryPath.Set_isRadomnetApp(false, systemId);
        }

        public void Dispose()
        {
            // Errors are swallowed because a test may never have created the directory.
            try { Directory.Delete(DataDirectoryPath.GetDataDirectoryProject(), true); } catch { }
        }

        [Fact]
        public void ClosingSavesPortDeviceAndDelayAndTheNextStartReadsThem()
        {
            var first = new SettingManager<LocalSettings>("Settings.xml");
            Assert.Null(first.Setting.DefaultDevice);
            Assert.Null(first.Setting.DefaultComPort);
            Assert.Equal(0, first.Setting.DefaultFlashFwCommunicationDelayMS);

            first.Setting.DefaultComPort = "COM7";
            first.Setting.DefaultDevice = Enums.DeviceTypeInfo.GetInfo(Enums.DeviceTypeEnum.STX23A_G2);
            first.Setting.DefaultFlashFwCommunicationDelayMS = 250;
            // Actualize writes the settings to Settings.xml. A second manager created from the
            // same file name must read them back.
            first.Actualize(first.Setting);

            var next = new SettingManager<LocalSettings>("Settings.xml");
            Assert.Equal("COM7", next.Setting.DefaultComPort);
            // The stored device is its label, so the enum value comes back as "STX23A Gen2".
            Assert.Equal("STX23A Gen2", next.Setting.DefaultDevice);
            Assert.Equal(250, next.Setting.DefaultFlashFwCommunicationDelayMS);
        }

        [Fact]
        public void ABrokenSettingsFileGivesDefaults()
        {
            var dir = DataDirectoryPath.GetDataDirectory();
            Directory.CreateDirectory(dir);
            // A truncated XML file must not throw. The manager falls back to default settings,
            // with a null port.
            File.WriteAllText(Path.Combine(dir, "Settings.xml"), "<LocalSettings><DefaultComPort>COM");
            var setting = new SettingManager<LocalSettings>("Settings.xml");
            Assert.Null(setting.Setting.DefaultComPort);
        }

        [Fact]
        public void ARadomnetStartMovesTheDataDirectory()
        {
            try
            {
                DataDirectoryPath.Set_isRadomnetApp();
                // Under the Radomnet choice, the data directory lies inside the project directory.
                // The finally block restores the test's own system id.
                Assert.StartsWith(DataDirectoryPath.GetDataDirectoryProject(), DataDirectoryPath.GetDataDirectory());
            }
            finally { DataDirectoryPath.Set_isRadomnetApp(false, systemId); }
        }

        [Fact]
        public void EveryDeviceLabelMapsBackToItsDevice()
        {
            var collection = Enums.GetDeviceTypeCollection();
            foreach (Enums.DeviceTypeEnum device in Enum.GetValues(typeof(Enums.DeviceTypeEnum)))
            {
                var label = Enums.DeviceTypeInfo.GetInfo(device);
                // Single fails if a label appears twice or not at all, so each label must map to
                // exactly one device.
                Assert.Equal(device, collection.Single(item => item.Value.Equals(label)).Key);
            }
        }
    }
}
