using System.IO;
using System.Linq;

namespace Miviro.UniConfig.Configs.SXS26
{
    /// <summary>
    /// The SXS26 BIN file is the TXT form of the configuration (TxtParserConfiguration) encrypted
    /// with Shared.AesEncryptionProvider. The cipher has no padding, so the text is filled with
    /// zero bytes up to a whole 16-byte block, as the other devices fill their images with zeros,
    /// and the zeros are dropped again on load.
    /// </summary>
    public class BinParserConfiguration
    {
        /// <summary>
        /// Reads and decrypts the file and loads the text into the singleton. Any exception gives
        /// false. The stream is closed on every path.
        /// </summary>
        public static bool LoadConfigurationFromStream(Stream stream)
        {
            if (stream != null)
            {
                try
                {
                    var buffer = new byte[stream.Length];
                    while (stream.Read(buffer, 0, buffer.Length) > 0) ;
                    var text = Shared.AesEncryptionProvider.DecryptBytes(buffer).TakeWhile(b => b != 0).ToArray();
                    return TxtParserConfiguration.LoadConfiguration(new MemoryStream(text));
                }
                catch { }
                finally
                {
                    stream.Close();
                }
            }
            return false;
        }

        /// <summary>
        /// Writes the encrypted TXT form. The FileStream is left open for the caller. Any exception
        /// gives false.
        /// </summary>
        public static bool SaveConfiguration(FileStream fs)
        {
            try
            {
                var text = new MemoryStream();
                TxtParserConfiguration.SaveConfiguration(text);
                var array = text.ToArray();
                System.Array.Resize(ref array, (array.Length + 15) / 16 * 16);
                foreach (var g in Shared.AesEncryptionProvider.EncryptBytes(array))
                    fs.WriteByte(g);
                return true;
            }
            catch { return false; }
        }
    }
}
