/*
 * Maps a byte path code to STXTransmissionPathEnum and back for WPF bindings: 0 is Unknown, 1 SMR,
 * 2 LAN, 3 GPRS and 4 SMRGPRS.
 */
using System;
using System.Windows.Data;
using Miviro.UniConfig.Properties;


namespace Miviro.UniConfig.Converters {
    [ValueConversion(typeof(Enums.STXTransmissionPathEnum), typeof(byte))]
    public class STXTransmissionPathEnumToByteConverter : IValueConverter {

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {

            // Codes 5 to 255 have no member and read as Unknown; writing the binding back then
            // stores 0, so a stored 9 becomes 0.
            switch ((byte)value) {

                case (byte)0x00: return Enums.STXTransmissionPathEnum.Unknown;
                case (byte)0x01: return Enums.STXTransmissionPathEnum.SMR;
                case (byte)0x02: return Enums.STXTransmissionPathEnum.LAN;
                case (byte)0x03: return Enums.STXTransmissionPathEnum.GPRS;
                case (byte)0x04: return Enums.STXTransmissionPathEnum.SMRGPRS;

                default: return Enums.STXTransmissionPathEnum.Unknown;
            }

        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {

            switch ((Enums.STXTransmissionPathEnum)value) {

                case Enums.STXTransmissionPathEnum.Unknown: return (byte)0x00;
                case Enums.STXTransmissionPathEnum.SMR: return (byte)0x01;
                case Enums.STXTransmissionPathEnum.LAN: return (byte)0x02;
                case Enums.STXTransmissionPathEnum.GPRS: return (byte)0x03;
                case Enums.STXTransmissionPathEnum.SMRGPRS: return (byte)0x04;

                // Unnamed enum values are written as 0, the Unknown code, instead of throwing.
                default: return (byte)0x00;
            }
        }


    }

}
