using Miviro.UniConfig.Configs.STX23A_G2;
using System;
using System.Collections.Generic;
using static Miviro.UniConfig.Enums;

namespace Miviro.UniConfig.Configs.STX23A
{
    /// <summary>
    /// Configuration of the original STX23A (large SIM). It speaks the STX23A_G2 frame protocol
    /// and uses G2's 256-byte image, of which it has only the fields at bytes 0–113 (serial type,
    /// inputs, channels, PIN, IP, transmitter address, APN, phone numbers, GPRS periods); bytes
    /// 114–253 are written as zero, 254–255 hold the sum as in G2.
    /// </summary>
    public class STX23AConfiguration : STX23A_G2Configuration, IConfig
    {
        private static STX23AConfiguration instance = null;
        private static readonly object instanceLock = new object();

        public static new STX23AConfiguration Instance
        {
            get
            {
                if (instance == null)
                {
                    lock (instanceLock)
                    {
                        if (instance == null)
                        {
                            instance = new STX23AConfiguration();
                        }
                    }
                }
                return instance;
            }
        }

        private STX23AConfiguration()
        {
        }

        public new DeviceTypeEnum DeviceType
        {
            get
            {
                return DeviceTypeEnum.STX23A;
            }
        }

        protected override List<byte> PrepareCfgData()
        {
            List<byte> dev = base.PrepareCfgData();
            UInt16 Sum = 0;
            for (int i = 0; i < (dev.Count - 2); i++)
            {
                if (i > 113)
                    dev[i] = 0;
                Sum += dev[i];
            }
            dev[254] = (byte)((Sum >> 8) & 0xFF);
            dev[255] = (byte)((Sum >> 0) & 0xFF);
            return dev;
        }
    }
}
