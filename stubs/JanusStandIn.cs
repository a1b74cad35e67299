// Device stand-in for tests, not part of the program: a JANUS 26.2 on side B of a PtyPair.
// Program -> device: 06 18 2A cnt 65 cmd pLo pHi [data] p s, p = sum of pLo..data, s = sum of every
// byte after the 06. cmd 03 reads page p (0..17 of the 2304-byte image, FFFF the serial number),
// 83 writes a 128-byte page, 05 writes page 18: the 16-bit sum of image bytes 0..2301, high byte
// first, 17 writes the 20-byte serial number.
// Device -> program: 02 18 2A cnt 65 cmd L payload[L] s. A read answers pLo pHi 01 data sum; a write
// answers pLo pHi status sum, status 1 OK or 6 when page 18 does not match the image.
// Flash: StartFlash sends the boot loader's 0A 0A 0A; from then on every byte heard is firmware.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Miviro.UniConfig.Stubs
{
    public sealed class JanusStandIn : DeviceStandIn
    {
        private readonly object sync = new object();
        private readonly List<byte> pending = new List<byte>();

        /// <summary>The configuration memory: pages 0..17 of 128 bytes.</summary>
        public byte[] Image { get; } = new byte[18 * 128];
        public byte[] SerialNumber { get; private set; } = new byte[20];
        /// <summary>The sum the last page 18 carried, null before one is heard.</summary>
        public int? Checksum { get; private set; }

        public JanusStandIn(string portName) : base(portName) { }

        public void SetSerialNumber(string text)
        {
            SerialNumber = text.Select(c => (byte)c).Concat(new byte[20]).Take(20).ToArray();
        }

        protected override void Receive(byte[] chunk)
        {
            lock (sync)
            {
                pending.AddRange(chunk);
                while (true)
                {
                    int start = pending.IndexOf(0x06);
                    if (start < 0)
                    {
                        pending.Clear();
                        return;
                    }
                    pending.RemoveRange(0, start);
                    if (pending.Count < 6)
                        return;
                    int length = pending[5] == 0x03 ? 10 : pending[5] == 0x83 ? 138 : pending[5] == 0x05 ? 12 : pending[5] == 0x17 ? 30 : 0;
                    if (length == 0 || pending[1] != 0x18 || pending[2] != 0x2A)
                    {
                        pending.RemoveAt(0);
                        continue;
                    }
                    if (pending.Count < length)
                        return;
                    var frame = pending.Take(length).ToArray();
                    pending.RemoveRange(0, length);
                    if (Sum(frame, 1, length - 1) == frame[length - 1] && Sum(frame, 6, length - 2) == frame[length - 2])
                        Answer(frame);
                }
            }
        }

        private static byte Sum(IEnumerable<byte> data, int from, int to)
        {
            return (byte)data.Skip(from).Take(to - from).Sum(b => b);
        }

        private void Answer(byte[] frame)
        {
            int page = frame[6] | (frame[7] << 8);
            var data = frame.Skip(8).Take(frame.Length - 10).ToArray();
            byte status = 1;
            switch (frame[5])
            {
                case 0x03:
                    var read = page == 0xFFFF ? SerialNumber : Image.Skip(page * 128).Take(128).ToArray();
                    Reply(frame, new[] { frame[6], frame[7], status }.Concat(read).ToArray());
                    return;
                case 0x83:
                    Array.Copy(data, 0, Image, page * 128, 128);
                    break;
                case 0x05:
                    Checksum = (data[0] << 8) | data[1];
                    if (Checksum != Image.Take(2302).Sum(b => b) % 65536)
                        status = 6;
                    break;
                case 0x17:
                    SerialNumber = data;
                    break;
            }
            Reply(frame, new[] { frame[6], frame[7], status });
        }

        private void Reply(byte[] request, byte[] body)
        {
            var payload = body.Concat(new[] { Sum(body, 0, body.Length) }).ToArray();
            var reply = new byte[] { 0x02, request[1], request[2], request[3], request[4], request[5], (byte)payload.Length }
                .Concat(payload).ToList();
            reply.Add(Sum(reply, 1, reply.Count));
            Send(reply.ToArray());
        }
    }
}
