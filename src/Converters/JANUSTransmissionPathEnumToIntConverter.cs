/*
 * Converts between an int code from the bound source and the JANUS transmission path enum: 0, 2
 * and 3 map to Unknown, GPRS and SMS, and ConvertBack reverses this.
 */
using System;
using System.Windows.Data;
using Miviro.UniConfig.Properties;


namespace Miviro.UniConfig.Converters {
    [ValueConversion(typeof(Enums.JANUSTransmissionPathEnum), typeof(byte))]
    public class JANUSTransmissionPathEnumToIntConverter : IValueConverter {

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {

            // Code 1 and any other unlisted number fall to Unknown, which ConvertBack writes as 0,
            // so a source value of 7 becomes 0 after a round trip.
            switch ((int)value) {

                case (byte)0x00: return Enums.JANUSTransmissionPathEnum.Unknown;
                case (byte)0x02: return Enums.JANUSTransmissionPathEnum.GPRS;
                case (byte)0x03: return Enums.JANUSTransmissionPathEnum.SMS;

                default: return Enums.JANUSTransmissionPathEnum.Unknown;
            }

        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {

            switch ((Enums.JANUSTransmissionPathEnum)value) {

                case Enums.JANUSTransmissionPathEnum.Unknown: return (int)0x00;
                case Enums.JANUSTransmissionPathEnum.GPRS: return (int)0x02;
                case Enums.JANUSTransmissionPathEnum.SMS: return (int)0x03;

                default: return (int)0x00;
            }
        }


    }

}
