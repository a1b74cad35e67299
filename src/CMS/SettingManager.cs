using System.IO;
using System.Xml.Serialization;

namespace Miviro.UniConfig.CMS
{
    /// <summary>
    /// Keeps settings of type T in an XML file in the application's data directory. A missing or
    /// unreadable file gives new T().
    /// </summary>
    public class SettingManager<T> where T : new()
    {
        private readonly string filePath;

        public T Setting { get; private set; }

        public SettingManager(string fileName)
        {
            filePath = Path.Combine(DataDirectoryPath.GetDataDirectory(), fileName);
            try
            {
                using (var stream = File.OpenRead(filePath))
                {
                    Setting = (T)new XmlSerializer(typeof(T)).Deserialize(stream);
                }
            }
            catch
            {
                Setting = new T();
            }
        }

        /// <summary>
        /// Stores the given settings and writes them to the file.
        /// </summary>
        public void Actualize(T setting)
        {
            Setting = setting;
            Directory.CreateDirectory(Path.GetDirectoryName(filePath));
            using (var stream = File.Create(filePath))
            {
                new XmlSerializer(typeof(T)).Serialize(stream, setting);
            }
        }
    }
}
