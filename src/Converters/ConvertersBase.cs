using System;
using System.Windows.Media.Imaging;
using System.Windows.Controls;
using System.Linq;
using System.Net;
using System.Windows.Data;
using System.Windows;

namespace Miviro.UniConfig.Converters {
    public class ConverterEnumToBitmapSource : IValueConverter {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            // Null or any value that is not this enum yields null, so the bound image shows
            // nothing.
            if (!(value is WPFMessageBoxImage)) return null;
            System.Drawing.Bitmap loadedImage = null;
            switch ((WPFMessageBoxImage)value) {
                case WPFMessageBoxImage.Error:
                    loadedImage = System.Drawing.SystemIcons.Error.ToBitmap();
                    break;
                case WPFMessageBoxImage.Asterisk:
                    loadedImage = System.Drawing.SystemIcons.Asterisk.ToBitmap();
                    break;
                case WPFMessageBoxImage.Exclamation:
                    loadedImage = System.Drawing.SystemIcons.Exclamation.ToBitmap();
                    break;
                case WPFMessageBoxImage.Hand:
                    loadedImage = System.Drawing.SystemIcons.Hand.ToBitmap();
                    break;
                case WPFMessageBoxImage.Information:
                    loadedImage = System.Drawing.SystemIcons.Information.ToBitmap();
                    break;
                case WPFMessageBoxImage.Question:
                    loadedImage = System.Drawing.SystemIcons.Question.ToBitmap();
                    break;
                case WPFMessageBoxImage.Shield:
                    loadedImage = System.Drawing.SystemIcons.Shield.ToBitmap();
                    break;
                case WPFMessageBoxImage.Warning:
                    loadedImage = System.Drawing.SystemIcons.Warning.ToBitmap();
                    break;
                // Enum values without a matching system icon return null before any GDI handle is
                // created.
                default:
                    return null;
            }
            // GetHbitmap creates a GDI bitmap handle, which is used to build the WPF BitmapSource.
            // The source is frozen, which makes it read-only and usable from other threads, and
            // only then is the handle released through DeleteObject so it is not leaked.
            IntPtr hBitMap = loadedImage.GetHbitmap();
            BitmapSource source = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(hBitMap, IntPtr.Zero, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
            source.Freeze();
            DllImports.DeleteObject(hBitMap);
            return source;
        }

        /// <summary>
        /// The conversion is one-way; binding back from an image throws.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            throw new NotSupportedException();
        }
    }

    [ValueConversion(typeof(IPAddress), typeof(string))]
    public class IPAddressConverter : IValueConverter {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            // Empty text and values that are not IPAddress return null rather than throwing.
            if (value == null || string.IsNullOrEmpty(value.ToString())) return null;
            IPAddress result = value as IPAddress;
            if (result == null) return null;

            return result.ToString();
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            // The direct cast throws for a value that is not a string, while null passes the cast
            // and is treated as blank.
            string ipAddress = (string)value;
            if (string.IsNullOrWhiteSpace(ipAddress)) ipAddress = "0.0.0.0";
            IPAddress result;
            if (IPAddress.TryParse(ipAddress, out result)) return result;
            // Do not delete this code. This code is necessary for proper functionality converter.
            IPAddress.TryParse("0.0.0.0", out result);
            return result;
        }
    }

    public class IPAddressValidator : ValidationRule {
        public override ValidationResult Validate(object value, System.Globalization.CultureInfo cultureInfo) {
            // ToString is called directly, so a null value throws here.
            string ipAddress = value.ToString();
            // Neumi temam nic - nebudu validovat.
            if (string.IsNullOrWhiteSpace(ipAddress)) return ValidationResult.ValidResult;
            // IPAddress.TryParse also accepts shorthand such as "10.1" and IPv6 text, so requiring
            // exactly three dots rejects those forms even though they parse.
            IPAddress result;
            // Pokud adresa obsahuje 3 tecky, a zaroven jde prevest na IpAddress, je validni.
            if (ipAddress.Count(p => p.Equals('.')) == 3 && IPAddress.TryParse(ipAddress, out result)) return ValidationResult.ValidResult;
            // Jinak to neni validni a ja to samozrejme nepripustim.
            return new ValidationResult(false, Properties.Resources.ValueIsntIPAddress);
        }
    }

    public class MACAddressValidator : ValidationRule {
        public override ValidationResult Validate(object value, System.Globalization.CultureInfo cultureInfo) {
            // Exactly two characters are required, so "A" or "0A0" fails with the length message
            // before any character check.
            string macAddress = value.ToString();
            // Kontrola povinne delky.
            if (string.IsNullOrWhiteSpace(macAddress) || macAddress.Length != 2) return new ValidationResult(false, Properties.Resources.NeplatnaDelkaTextu);
            // Kontrola na pritomnost neplatnych znaku.
            System.Text.RegularExpressions.Regex rgx = new System.Text.RegularExpressions.Regex("[^0-9|^A-F]+");
            // The pattern flags any character outside its negated class, so lowercase letters such
            // as "0a" are rejected. Text that passes goes to Shared.FromHexStringToByte and is
            // valid only when the returned byte is even.
            if (rgx.IsMatch(macAddress)) return new ValidationResult(false, Properties.Resources.NeplatnaHodnota);
            // Zadana hodnota je spravna, pokud je suda.
            if (Shared.FromHexStringToByte(value.ToString()) % 2 == 0) return ValidationResult.ValidResult;
            // Jinak ne...
            return new ValidationResult(false, Properties.Resources.NeplatnaHodnota);
        }
    }
}
