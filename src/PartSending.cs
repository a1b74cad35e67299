/*
 * Holds one numbered page of bytes with flags for sent and confirmed.
 */
using System;

namespace Miviro.UniConfig
{
    public class PartSending
    {
        public Byte[] Buffer { get; set; }
        public Int32 PageNumber { get; set; }
        public Boolean Sended { get; set; }
        public Boolean Confirmed { get; set; }
    }
}
