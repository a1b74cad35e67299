using Miviro.UniConfig.Configs.STX23A_G2;
using static Miviro.UniConfig.Enums;

namespace Miviro.UniConfig.Configs.STX23A_LAN
{
    /// <summary>
    /// Configuration of the STX23A GPRS+LAN/RADIO. It speaks the STX23A_G2 frame protocol and uses
    /// G2's 256-byte image; its transmission paths (bytes 158–159) hold STXTransmissionPathEnum
    /// values 0–4.
    /// </summary>
    public class STX23A_LANConfiguration : STX23A_G2Configuration, IConfig
    {
        private static STX23A_LANConfiguration instance = null;
        private static readonly object instanceLock = new object();

        public static new STX23A_LANConfiguration Instance
        {
            get
            {
                if (instance == null)
                {
                    lock (instanceLock)
                    {
                        if (instance == null)
                        {
                            instance = new STX23A_LANConfiguration();
                        }
                    }
                }
                return instance;
            }
        }

        private STX23A_LANConfiguration()
        {
        }

        public new DeviceTypeEnum DeviceType
        {
            get
            {
                return DeviceTypeEnum.STX23A_LAN;
            }
        }
    }
}
