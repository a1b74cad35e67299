/*
 * WPF validation rule that accepts text parsing as an integer from 2 to 255; text that fails to
 * parse leaves 0 and so fails.
 */
using System.Windows.Controls;

namespace Miviro.UniConfig.Converters {
    public class TextBox2To255Validator : ValidationRule {
        public override ValidationResult Validate(object value, System.Globalization.CultureInfo cultureInfo) {
            int.TryParse((string)value, out int a);
            if (a > 1 && a < 256) return ValidationResult.ValidResult;
            else return new ValidationResult(false, $"Hodnota není v rozsahu 2-255");
        }
    }
}
