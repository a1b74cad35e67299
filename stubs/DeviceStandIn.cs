// Test bed only, not part of the program: the base of the device stand-ins. A device is a host these
// machines lack; a stand-in opens side B of a PtyPair and answers what the program sends on side A.
// It reads on its own thread and hands every chunk of bytes to Receive; what it answers is computed
// there from the request and the stand-in's memory image.
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Text;
using System.Threading;

namespace Miviro.UniConfig.Stubs
{
    public abstract class DeviceStandIn : IDisposable
    {
        private readonly SerialPort port;
        private readonly Thread reader;
        private volatile bool running = true;
        private readonly object rawLock = new object();
        private readonly List<byte> raw = new List<byte>();
        private readonly List<byte> flashed = new List<byte>();
        private volatile bool flashing;

        /// <summary>When true the device hears but never answers.</summary>
        public bool Silent { get; set; }

        protected DeviceStandIn(string portName, int baudRate = 57600)
        {
            port = new SerialPort(portName, baudRate) { ReadTimeout = 50 };
            port.Open();
            reader = new Thread(ReadLoop) { IsBackground = true };
            reader.Start();
        }

        /// <summary>Every byte the device has heard, in order.</summary>
        public byte[] Raw { get { lock (rawLock) return raw.ToArray(); } }

        /// <summary>The firmware bytes heard since StartFlash.</summary>
        public byte[] Flashed { get { lock (rawLock) return flashed.ToArray(); } }

        /// <summary>Announces the boot loader (0A 0A 0A or 0C 0C 0C); from then on every byte heard is firmware.</summary>
        public void StartFlash(byte syncByte = 0x0A)
        {
            flashing = true;
            Send(new[] { syncByte, syncByte, syncByte });
        }

        /// <summary>Waits until the condition holds, at most the given time.</summary>
        public bool WaitFor(Func<bool> condition, int timeoutMs = 10000)
        {
            var end = DateTime.Now.AddMilliseconds(timeoutMs);
            while (!condition())
            {
                if (DateTime.Now > end)
                    return false;
                Thread.Sleep(20);
            }
            return true;
        }

        /// <summary>Sends bytes to the program, as the device's own output.</summary>
        public void Send(byte[] data)
        {
            if (!Silent)
                port.Write(data, 0, data.Length);
        }

        public void SendText(string text)
        {
            Send(Encoding.ASCII.GetBytes(text));
        }

        protected abstract void Receive(byte[] chunk);

        private void ReadLoop()
        {
            var buffer = new byte[4096];
            while (running)
            {
                int n;
                try
                {
                    n = port.Read(buffer, 0, buffer.Length);
                }
                catch (TimeoutException)
                {
                    continue;
                }
                catch (Exception)
                {
                    if (!running)
                        return;
                    Thread.Sleep(20);
                    continue;
                }
                if (n <= 0)
                    continue;
                var chunk = new byte[n];
                Array.Copy(buffer, chunk, n);
                lock (rawLock)
                {
                    raw.AddRange(chunk);
                    if (flashing)
                    {
                        flashed.AddRange(chunk);
                        continue;
                    }
                }
                Receive(chunk);
            }
        }

        public void Dispose()
        {
            running = false;
            reader.Join(1000);
            try { port.Close(); } catch { }
        }
    }
}
