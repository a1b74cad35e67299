/*
 * WPF validation rule for integers from 6 to 255: "5" or "abc" fails (unparsable text becomes 0),
 * while "6" passes.
 */
using System.Windows.Controls;

namespace Miviro.UniConfig.Converters {
    public class TextBox6To255Validator : ValidationRule {
        public override ValidationResult Validate(object value, System.Globalization.CultureInfo cultureInfo) {
            int.TryParse((string)value, out int a);
            if (a > 5 && a < 256) return ValidationResult.ValidResult;
            else return new ValidationResult(false, $"Hodnota není v rozsahu 6-255");
        }
    }
}
