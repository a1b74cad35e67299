using Miviro.UniConfig.Configs.STX23A_G2;
using System;
using System.Collections.Generic;
using System.Globalization;
using static Miviro.UniConfig.Enums;

namespace Miviro.UniConfig.Configs.STX20E
{
    /// <summary>
    /// Configuration of the STX20E. It speaks the frame protocol of its STX siblings and keeps their
    /// file scheme, so everything but the data is STX23A_G2Configuration's: Download (pages 0, 1,
    /// then the device block 0xFFFF), Upload (pages 0, 1, checksum part), the 256-byte .bin file
    /// (AES), SaveDeviceData, Flash, the terminal and the Log. This class holds the STX20E data and
    /// lays out its own 256-byte image:
    ///   0        bit i: channel i+1 active
    ///   1        bit i: channel i+1 alarm only
    ///   2–21     UTX frequency of channels 1–5 in kHz (ConvertUTXFreqFromString of FreqStr), 4 bytes each, low byte first
    ///   22–41    TX frequency (Freq) of channels 1–5, 4 bytes each, low byte first
    ///   42–46    net number of channels 1–5
    ///   47–51    object number of channels 1–5
    ///   52       what to send
    ///   53       number of accordances (1–7)
    ///   54–61    phone identifiers 1–4 (hex text), 2 bytes each, low byte first
    ///   62       bit i: input i+1 used
    ///   63       bit i: input i+1 state 1
    ///   64       bit i: input i+1 balanced
    ///   65–253   zero
    ///   254–255  sum of bytes 0–253, high byte first (as STX23A_G2)
    /// The device block is STX23A_G2's (type byte 0x40, serial number in bytes 6–11).
    /// </summary>
    public sealed class STX20EConfiguration : STX23A_G2Configuration, IConfig
    {
        private static STX20EConfiguration instance = null;
        private static readonly object instanceLock = new object();
        private byte whatToSend;
        private byte accordancesNum;

        public static new STX20EConfiguration Instance
        {
            get
            {
                if (instance == null)
                {
                    lock (instanceLock)
                    {
                        if (instance == null)
                        {
                            instance = new STX20EConfiguration();
                        }
                    }
                }
                return instance;
            }
        }

        /// <summary>
        /// 5 channels and 8 inputs, the sizes the image indexes; Clear sets their values.
        /// </summary>
        private STX20EConfiguration()
        {
            this.Channels = new ObservableCollectionEx<Channel>();
            for (int i = 1; i < 6; i++)
                this.Channels.Add(new Channel((byte)i, 0, false, 0, 0, false));
            this.Inputs = new ObservableCollectionEx<Inputs>();
            for (int i = 1; i < 9; i++)
                this.Inputs.Add(new Inputs((byte)i, 0, false, true));
            this.TlfId = new ObservableCollectionEx<string> { "", "", "", "" };
            this.Clear();
        }

        public new DeviceTypeEnum DeviceType
        {
            get
            {
                return DeviceTypeEnum.STX20E;
            }
        }

        public new ObservableCollectionEx<Channel> Channels { get; private set; }

        public new ObservableCollectionEx<Inputs> Inputs { get; private set; }

        /// <summary>
        /// The four phone identifiers, each as up to 4 upper-case hex digits.
        /// </summary>
        public ObservableCollectionEx<string> TlfId { get; private set; }

        public byte WhatToSend
        {
            get
            {
                return this.whatToSend;
            }
            set
            {
                if (this.whatToSend != value)
                {
                    this.whatToSend = value;
                    this.OnPropertyChanged("WhatToSend");
                }
            }
        }

        public byte AccordancesNum
        {
            get
            {
                return this.accordancesNum;
            }
            set
            {
                if (this.accordancesNum != value)
                {
                    this.accordancesNum = value;
                    this.OnPropertyChanged("AccordancesNum");
                }
            }
        }

        /// <summary>
        /// New configuration: every channel off at 0, inputs used, unbalanced and at state 0.
        /// </summary>
        public new void Clear()
        {
            foreach (Channel channel in this.Channels)
            {
                channel.IsActive = false;
                channel.AlarmOnly = false;
                channel.Freq = 0;
                channel.FreqStr = ConvertUTXFreqToString(0);
                channel.NetNum = 0;
                channel.ObjNum = 0;
            }
            foreach (Inputs input in this.Inputs)
            {
                input.State = 0;
                input.IsBalanced = false;
                input.IsChecked = true;
            }
            for (int i = 0; i < 4; i++)
                this.TlfId[i] = "0000";
            this.WhatToSend = 0;
            this.AccordancesNum = 1;
        }

        /// <summary>
        /// The standard frequency format is MHz with three decimals ("161.225"); the number is in
        /// kHz (161225). A comma is taken as the decimal point; anything that is not a frequency
        /// gives 0.
        /// </summary>
        public int ConvertUTXFreqFromString(string freq)
        {
            decimal mhz;
            if (freq == null || !decimal.TryParse(freq.Trim().Replace(',', '.'), NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out mhz) || mhz > int.MaxValue / 1000)
                return 0;
            return (int)Math.Round(mhz * 1000);
        }

        public string ConvertUTXFreqToString(int freq)
        {
            return (freq / 1000m).ToString("0.000", CultureInfo.InvariantCulture);
        }

        protected override bool ParseConfigData(List<byte> dev)
        {
            try
            {
                UInt16 sum = 0;
                for (int i = 0; i < 254; i++)
                    sum += dev[i];
                if (sum != (UInt16)((dev[254] << 8) + dev[255]))
                    this.Log += "chyba CRC, zkontrolujte data!\r\n";

                for (int i = 0; i < 5; i++)
                {
                    this.Channels[i].IsActive = (dev[0] & (1 << i)) > 0;
                    this.Channels[i].AlarmOnly = (dev[1] & (1 << i)) > 0;
                    this.Channels[i].FreqStr = ConvertUTXFreqToString(BitConverter.ToInt32(dev.ToArray(), 2 + 4 * i));
                    this.Channels[i].Freq = BitConverter.ToInt32(dev.ToArray(), 22 + 4 * i);
                    this.Channels[i].NetNum = dev[42 + i];
                    this.Channels[i].ObjNum = dev[47 + i];
                }
                this.WhatToSend = dev[52];
                this.AccordancesNum = dev[53];
                for (int i = 0; i < 4; i++)
                    this.TlfId[i] = ((dev[55 + 2 * i] << 8) + dev[54 + 2 * i]).ToString("X4");
                for (int i = 0; i < 8; i++)
                {
                    this.Inputs[i].IsChecked = (dev[62] & (1 << i)) > 0;
                    this.Inputs[i].State = (dev[63] & (1 << i)) > 0 ? 1 : 0;
                    this.Inputs[i].IsBalanced = (dev[64] & (1 << i)) > 0;
                }
                return true;
            }
            catch { return false; }
        }

        protected override List<byte> PrepareCfgData()
        {
            byte[] dev = new byte[256];
            for (int i = 0; i < 5; i++)
            {
                if (this.Channels[i].IsActive)
                    dev[0] |= (byte)(1 << i);
                if (this.Channels[i].AlarmOnly)
                    dev[1] |= (byte)(1 << i);
                BitConverter.GetBytes(ConvertUTXFreqFromString(this.Channels[i].FreqStr)).CopyTo(dev, 2 + 4 * i);
                BitConverter.GetBytes(this.Channels[i].Freq).CopyTo(dev, 22 + 4 * i);
                dev[42 + i] = this.Channels[i].NetNum;
                dev[47 + i] = this.Channels[i].ObjNum;
            }
            dev[52] = this.WhatToSend;
            dev[53] = this.AccordancesNum;
            for (int i = 0; i < 4; i++)
            {
                UInt16 id = 0;
                UInt16.TryParse(this.TlfId[i], NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out id);
                dev[54 + 2 * i] = (byte)id;
                dev[55 + 2 * i] = (byte)(id >> 8);
            }
            for (int i = 0; i < 8; i++)
            {
                if (this.Inputs[i].IsChecked)
                    dev[62] |= (byte)(1 << i);
                if (this.Inputs[i].State == 1)
                    dev[63] |= (byte)(1 << i);
                if (this.Inputs[i].IsBalanced)
                    dev[64] |= (byte)(1 << i);
            }

            UInt16 sum = 0;
            for (int i = 0; i < 254; i++)
                sum += dev[i];
            dev[254] = (byte)(sum >> 8);
            dev[255] = (byte)sum;
            return new List<byte>(dev);
        }
    }
}
