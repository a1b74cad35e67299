// Test bed only, not part of the program: a device stand-in for tests, speaking SXS26's plain text
// protocol. Program -> device: "KoNfIgMiviRo" CR wakes it; it answers CR LF "KONFIGURACE SXS26" CR LF
// and is then in configuration mode, where "J" asks for the next line of its memory (answered
// CR LF KEY "value" CR LF, SERIAL last), "U" KEY "value" CR writes a line into its memory
// (PRODUCT_NUMBER writes SERIAL) and ESC leaves the mode. Every answer comes from the memory.
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Miviro.UniConfig.Stubs
{
    public sealed class Sxs26StandIn : DeviceStandIn
    {
        private const string WakeUp = "KoNfIgMiviRo\r";
        private readonly object sync = new object();
        private readonly List<KeyValuePair<string, string>> memory = new List<KeyValuePair<string, string>>();
        private readonly StringBuilder heard = new StringBuilder();
        private StringBuilder writing;
        private bool configuring;
        private int next;

        /// <summary>Starts with the given lines (KEY "value") in its memory.</summary>
        public Sxs26StandIn(string portName, params string[] lines) : base(portName)
        {
            foreach (var line in lines)
                Store(line);
        }

        /// <summary>The memory as KEY "value" lines, in the order a read gives them.</summary>
        public List<string> Lines { get { lock (sync) return Ordered().Select(p => p.Key + " \"" + p.Value + "\"").ToList(); } }

        /// <summary>The value the memory holds for a key, or null.</summary>
        public string this[string key] { get { lock (sync) return memory.Where(p => p.Key == key).Select(p => p.Value).FirstOrDefault(); } }

        private IEnumerable<KeyValuePair<string, string>> Ordered()
        {
            return memory.Where(p => p.Key != "SERIAL").Concat(memory.Where(p => p.Key == "SERIAL"));
        }

        private void Store(string line)
        {
            int space = line.IndexOf(" \"");
            string key = line.Substring(0, space), value = line.Substring(space + 2).TrimEnd('"');
            if (key == "PRODUCT_NUMBER")
                key = "SERIAL";
            memory.RemoveAll(p => p.Key == key);
            memory.Add(new KeyValuePair<string, string>(key, value));
        }

        protected override void Receive(byte[] chunk)
        {
            lock (sync)
            {
                foreach (char c in Encoding.GetEncoding(28591).GetString(chunk))
                {
                    if (writing != null)
                    {
                        if (c != '\r')
                            writing.Append(c);
                        else
                        {
                            Store(writing.ToString());
                            writing = null;
                        }
                        continue;
                    }
                    heard.Append(c);
                    if (heard.Length > WakeUp.Length)
                        heard.Remove(0, heard.Length - WakeUp.Length);
                    if (heard.ToString().EndsWith(WakeUp))
                    {
                        heard.Clear();
                        configuring = true;
                        next = 0;
                        SendText("\r\nKONFIGURACE SXS26\r\n");
                    }
                    else if (configuring && c == 'J')
                    {
                        var line = Ordered().Skip(next++).FirstOrDefault();
                        if (line.Key != null)
                            SendText("\r\n" + line.Key + " \"" + line.Value + "\"\r\n");
                    }
                    else if (configuring && c == 'U')
                        writing = new StringBuilder();
                    else if (c == 27)
                        configuring = false;
                }
            }
        }
    }
}
