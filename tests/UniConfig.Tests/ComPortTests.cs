/*
 * Tests the ComPort singleton over a PtyPair. The program side opens PortA, and a plain SerialPort
 * on PortB plays the device. The tests check that bytes pass both ways unchanged and that IsOpen
 * follows Open and Close. They also check that ReceivedSerial with no port open returns null while
 * still reporting success.
 */
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Threading;
using Miviro.UniConfig;
using Miviro.UniConfig.Stubs;
using Xunit;

namespace UniConfig.Tests
{
    /// <summary>
    /// xUnit does not run tests of one collection in parallel, and these tests share
    /// ComPort.Instance.
    /// </summary>
    [Collection("serial")]
    public class ComPortTests
    {
        [Fact]
        public void RoundTripOverThePseudoTerminalPair()
        {
            using (var pty = new PtyPair())
            using (var peer = new SerialPort(pty.PortB, 57600))
            {
                peer.Open();
                var log = new List<string>();
                var port = ComPort.Instance;
                port.SetCom(pty.PortA, 57600, Parity.None, 8, StopBits.One, log.Add);
                Assert.True(port.Open());
                Assert.True(port.IsOpen());

                port.SendSerial(new byte[] { 0x41, 0x42, 0x0D });
                var sent = new byte[3];
                int got = 0;
                // Read may return fewer bytes than asked, so the loop adds them up; the timeout
                // makes a lost byte throw instead of hanging.
                peer.ReadTimeout = 2000;
                while (got < 3) got += peer.Read(sent, got, 3 - got);
                Assert.Equal(new byte[] { 0x41, 0x42, 0x0D }, sent);

                peer.Write(new byte[] { 1, 2, 3, 0 }, 0, 4);
                var received = new List<byte>();
                // The bytes may come back in several chunks, so this polls up to 50 times, 20 ms
                // apart, until all four, the zero included, are in.
                for (int i = 0; i < 50 && received.Count < 4; i++)
                {
                    var chunk = port.ReceivedSerial(out bool success);
                    Assert.True(success);
                    received.AddRange(chunk);
                    Thread.Sleep(20);
                }
                Assert.Equal(new byte[] { 1, 2, 3, 0 }, received.ToArray());

                port.Close();
                Assert.False(port.IsOpen());
                Assert.DoesNotContain(log, l => l.Contains("Není spojení"));
            }
        }

        [Fact]
        public void ReceivedSerialWithoutAPortGivesNullAndSuccess()
        {
            // Closing first leaves the singleton without an open port, whatever an earlier test
            // did.
            ComPort.Instance.Close();
            Assert.Null(ComPort.Instance.ReceivedSerial(out bool success));
            Assert.True(success);
        }
    }
}
