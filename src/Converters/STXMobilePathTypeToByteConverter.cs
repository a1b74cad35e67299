/*
 * Converts a byte priority code to the STX mobile path priority enum and back for WPF bindings.
 * Codes 0 to 4 map, in order, to off, only_2G, only_4G, _2G_4Gbck and _4G_2Gbck.
 */
using System;
using System.Windows.Data;
using Miviro.UniConfig.Properties;


namespace Miviro.UniConfig.Converters {
    [ValueConversion(typeof(Enums.STXMobileTxPathPriorityEnum), typeof(byte))]
    public class STXMobilePathTypeToByteConverter : IValueConverter {

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {

            // The source must hold a boxed byte, because unboxing a boxed int to byte throws; any
            // byte above 4 reads as off.
            switch ((byte)value) {

                case (byte)0x00: return Enums.STXMobileTxPathPriorityEnum.off;
                case (byte)0x01: return Enums.STXMobileTxPathPriorityEnum.only_2G;
                case (byte)0x02: return Enums.STXMobileTxPathPriorityEnum.only_4G;
                case (byte)0x03: return Enums.STXMobileTxPathPriorityEnum._2G_4Gbck;
                case (byte)0x04: return Enums.STXMobileTxPathPriorityEnum._4G_2Gbck;

                default: return Enums.STXMobileTxPathPriorityEnum.off;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {

            switch ((Enums.STXMobileTxPathPriorityEnum)value) {

                case Enums.STXMobileTxPathPriorityEnum.off: return (byte)0x00;
                case Enums.STXMobileTxPathPriorityEnum.only_2G: return (byte)0x01;
                case Enums.STXMobileTxPathPriorityEnum.only_4G: return (byte)0x02;
                case Enums.STXMobileTxPathPriorityEnum._2G_4Gbck: return (byte)0x03;
                case Enums.STXMobileTxPathPriorityEnum._4G_2Gbck: return (byte)0x04;
                
                // Enum values outside the five named members, such as an integer cast to the enum,
                // are written back as 0, the same code as off.
                default: return (byte)0x00;
            }
        }
    }
}
