/*
 * Byte-to-enum converter for STXTransmissionPathEnumG2, whose numbering differs from the other STX
 * path converter. Here 2 is Mobile and 3 is LAN, while 0 and 1 still mean Unknown and SMR.
 */
using System;
using System.Windows.Data;
using Miviro.UniConfig.Properties;

namespace Miviro.UniConfig.Converters {
    [ValueConversion(typeof(Enums.STXTransmissionPathEnumG2), typeof(byte))]
    public class STXTransmissionPathEnumToByteConverterG2 : IValueConverter {

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {

            // Bytes 4 and above, including the code 4 that means SMRGPRS in the other path enum,
            // fall to Unknown and are written back as 0.
            switch ((byte)value) {

                case (byte)0x00: return Enums.STXTransmissionPathEnumG2.Unknown;
                case (byte)0x01: return Enums.STXTransmissionPathEnumG2.SMR;
                case (byte)0x02: return Enums.STXTransmissionPathEnumG2.Mobile;
                case (byte)0x03: return Enums.STXTransmissionPathEnumG2.LAN;

                default: return Enums.STXTransmissionPathEnumG2.Unknown;
            }

        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {

            switch ((Enums.STXTransmissionPathEnumG2)value) {

                case Enums.STXTransmissionPathEnumG2.Unknown: return (byte)0x00;
                case Enums.STXTransmissionPathEnumG2.SMR: return (byte)0x01;
                case Enums.STXTransmissionPathEnumG2.Mobile: return (byte)0x02;
                case Enums.STXTransmissionPathEnumG2.LAN: return (byte)0x03;

                default: return (byte)0x00;
            }
        }
    }

}
