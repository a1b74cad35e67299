// Test bed only, not part of the program: a serial line made of a pseudo-terminal pair. socat links
// two pseudo-terminals; the program's ComPort opens PortA, a device stand-in opens PortB.
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace Miviro.UniConfig.Stubs
{
    public sealed class PtyPair : IDisposable
    {
        private readonly Process socat;
        private readonly string dir;

        public string PortA { get; }
        public string PortB { get; }

        public PtyPair()
        {
            dir = Path.Combine(Path.GetTempPath(), "uniconfig-pty-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            PortA = Path.Combine(dir, "A");
            PortB = Path.Combine(dir, "B");
            socat = Process.Start(new ProcessStartInfo("socat",
                $"pty,raw,echo=0,link={PortA} pty,raw,echo=0,link={PortB}") { UseShellExecute = false });
            for (int i = 0; i < 100 && !(File.Exists(PortA) && File.Exists(PortB)); i++)
                Thread.Sleep(50);
            if (!File.Exists(PortA) || !File.Exists(PortB))
                throw new InvalidOperationException("socat did not create the pseudo-terminal pair");
        }

        public void Dispose()
        {
            try { if (!socat.HasExited) socat.Kill(); socat.WaitForExit(2000); } catch { }
            try { Directory.Delete(dir, true); } catch { }
        }
    }
}
