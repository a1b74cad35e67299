// Test bed only, not part of the program: a stand-in for the devices that speak the "06 18 2A" frame
// protocol (JANUS, SXS26new, SXS26new_2x, SXS26new_i, STX23A_G2, STX23A, STX23A_LAN, STX20E).
// Program -> device: 06 18 2A cnt 65 cmd pLo pHi [data] s cs, with cs = sum of every byte after the
// 06 and s = sum of pLo..data. cmd 03 reads page p (p = FFFF: the device block), 83 writes a 128-byte
// page, 05 writes the checksum part, 17 writes the 20-byte device block.
// Device -> program: 02 00 00 00 00 00 N payload[N] z. A read answers pLo pHi 01 data spare; a write
// answers pLo pHi status spare. The stand-in keeps the memory image that reads come from and writes
// go to; in flash mode it records every byte instead.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Miviro.UniConfig.Stubs
{
    public sealed class FrameDeviceStandIn : DeviceStandIn
    {
        public const int PageSize = 128;
        private readonly object sync = new object();
        private readonly List<byte> pending = new List<byte>();
        private readonly List<byte[]> frames = new List<byte[]>();

        /// <summary>The configuration memory, page p at p * 128.</summary>
        public byte[] Image { get; } = new byte[64 * PageSize];
        /// <summary>The device block that page FFFF reads and writes (serial number, type, version).</summary>
        public byte[] DeviceBlock { get; set; } = new byte[20];
        /// <summary>The last checksum part written (the bytes between the page number and the inner sum).</summary>
        public byte[] ChecksumPart { get; private set; }
        /// <summary>The status byte of every write acknowledgement: 1 OK, 2..6 the device's error codes.</summary>
        public byte AckStatus { get; set; } = 1;

        public FrameDeviceStandIn(string portName) : base(portName) { }

        /// <summary>Every well-formed frame heard, whole.</summary>
        public List<byte[]> Frames { get { lock (sync) return frames.ToList(); } }

        protected override void Receive(byte[] chunk)
        {
            lock (sync)
            {
                pending.AddRange(chunk);
                while (true)
                {
                    int start = IndexOfHeader();
                    if (start < 0)
                    {
                        if (pending.Count > 2)
                            pending.RemoveRange(0, pending.Count - 2);
                        return;
                    }
                    pending.RemoveRange(0, start);
                    if (pending.Count < 6)
                        return;
                    int length = FrameLength(pending[5]);
                    if (length == 0)
                    {
                        pending.RemoveAt(0);
                        continue;
                    }
                    if (pending.Count < length)
                        return;
                    var frame = pending.Take(length).ToArray();
                    pending.RemoveRange(0, length);
                    if (Sum(frame, 1, length - 1) != frame[length - 1] || Sum(frame, 6, length - 2) != frame[length - 2])
                        continue;
                    frames.Add(frame);
                    Answer(frame);
                }
            }
        }

        private int IndexOfHeader()
        {
            for (int i = 0; i + 2 < pending.Count; i++)
                if (pending[i] == 0x06 && pending[i + 1] == 0x18 && pending[i + 2] == 0x2A)
                    return i;
            return -1;
        }

        private static int FrameLength(byte cmd)
        {
            switch (cmd)
            {
                case 0x03: return 10;
                case 0x83: return 10 + PageSize;
                case 0x05: return 12;
                case 0x17: return 30;
                default: return 0;
            }
        }

        private static byte Sum(byte[] data, int from, int to)
        {
            byte s = 0;
            for (int i = from; i < to; i++)
                s += data[i];
            return s;
        }

        private void Answer(byte[] frame)
        {
            int page = frame[6] | (frame[7] << 8);
            var payload = frame.Skip(8).Take(frame.Length - 10).ToArray();
            switch (frame[5])
            {
                case 0x03:
                    var data = page == 0xFFFF ? DeviceBlock : Image.Skip(page * PageSize).Take(PageSize).ToArray();
                    Reply(new[] { frame[6], frame[7], (byte)1 }.Concat(data).Concat(new byte[] { 0 }).ToArray());
                    break;
                case 0x83:
                    Array.Copy(payload, 0, Image, page * PageSize, PageSize);
                    Reply(new[] { frame[6], frame[7], AckStatus, (byte)0 });
                    break;
                case 0x05:
                    ChecksumPart = payload;
                    Reply(new[] { frame[6], frame[7], AckStatus, (byte)0 });
                    break;
                case 0x17:
                    DeviceBlock = payload;
                    Reply(new[] { frame[6], frame[7], AckStatus, (byte)0 });
                    break;
            }
        }

        private void Reply(byte[] payload)
        {
            var reply = new byte[] { 0x02, 0, 0, 0, 0, 0, (byte)payload.Length }.Concat(payload).ToList();
            reply.Add(Sum(reply.ToArray(), 1, reply.Count));
            Send(reply.ToArray());
        }
    }
}
