/*
 * Static helpers for the configuration tool. They convert between strings, hex text and byte
 * arrays, build a simple additive checksum, validate code strings, and filter TextBox input in
 * PreviewTextInput handlers. A nested class encrypts and decrypts byte blocks with AES. The
 * methods keep no shared state except the static cipher settings of that nested class.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Management;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Serialization;

namespace Miviro.UniConfig
{
    public static class Shared
    {
        /// <summary>
        /// Encodes as UTF-8, while ToStringFromArray decodes as ASCII. A round trip through both
        /// keeps only ASCII text, because ASCII decoding turns each byte above 127 into '?'.
        /// </summary>
        public static byte[] StrToByteArray(string str)
        {
            if (String.IsNullOrEmpty(str))
                return new byte[0];

            var encoding = new UTF8Encoding();
            return encoding.GetBytes(str);
        }

        public static string ToStringFromArray(this IEnumerable<byte> array)
        {
            return Encoding.ASCII.GetString(array.ToArray());
        }

        /// <summary>
        /// Only characters below 32 are replaced. Code 127 and all non-ASCII characters pass
        /// through unchanged.
        /// </summary>
        public static string ReplaceNonPrintableCharacters(this string s, string replaceWith = "")
        {
            var builder = new StringBuilder();

            for (int i = 0; i < s.Length; i++)
            {
                var symbol = s[i];

                if (symbol < 32)
                {
                    builder.Append(replaceWith);
                }
                else
                {
                    builder.Append(symbol);
                }
            }

            return builder.ToString();
        }

        /// <summary>
        /// Returns true for any control character and any character above '~', for example an
        /// accented letter such as 'č'.
        /// </summary>
        public static bool IsNonPrintableCharOrCharWithDiacrt(this string s)
        {
            for (int i = 0; i < s.Length; i++)
            {
                var symbol = s[i];
                if (symbol < 32 || symbol > 126)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Parse hex string to byte
        /// </summary>
        /// <param name="text">Hex string to convert</param>
        /// <returns>If the string is empty or has wrong length, method returns 0, otherwise the parsed byte</returns>
        public static byte FromHexStringToByte(this string text)
        {
            // Worked cases: "A" is padded to "0A" and gives 10, "1F" gives 31, and "123" becomes
            // "0123", which has length 4 and gives 0. A non-hex character makes byte.Parse throw
            // FormatException.
            if (text.Length == 0)
            {
                return 0;
            }

            if (text.Length % 2 != 0)
            {
                text = text.Insert(0, "0");
            }

            if (text.Length == 2)
            {
                return byte.Parse(text, System.Globalization.NumberStyles.HexNumber);
            }

            return 0;
        }

        public static byte[] CombineArray(params byte[][] arrays)
        {
            // The total length is summed first so the result is allocated once, and each input is
            // then copied in order at a running offset.
            var rv = new byte[arrays.Sum(a => a.Length)];
            var offset = 0;
            foreach (var array in arrays)
            {
                System.Buffer.BlockCopy(array, 0, rv, offset, array.Length);
                offset += array.Length;
            }

            return rv;
        }

        /// <summary>
        /// Adds bytes from index to maxIndex inclusive and wraps modulo 256. Example: {1, 2, 255}
        /// sums to 258 and returns 2. A maxIndex of 0 or past the end means the last element. If
        /// index is greater than maxIndex, the loop never runs and the result is 0.
        /// </summary>
        public static byte CRCByIndex(byte[] data, int index = 0, int maxIndex = 0)
        {
            byte num = 0;
            if (data != null && data.Length > 0)
            {
                if (maxIndex == 0 || maxIndex >= data.Length)
                {
                    maxIndex = data.Length - 1;
                }

                for (int i = index; i <= maxIndex; i++)
                {
                    num += data[i];
                }
            }

            return num;
        }

        public static byte LoBYTE(ushort input)
        {
            return (byte)(input & byte.MaxValue);
        }

        public static ushort LoUInt16(uint input)
        {
            return (ushort)(input & ushort.MaxValue);
        }

        #region MDT

        /// <summary>
        /// Each byte becomes the char with the same code value. Zero bytes are skipped wherever
        /// they occur, not only at the end.
        /// </summary>
        public static string ConvertToCharFromByteArray(this byte[] data)
        {
            string Result = string.Empty;
            char Value;

            for (int i = 0; i < data.Length; i++)
            {
                Value = Convert.ToChar(data[i]);

                if (Value != 0x00)
                {
                    Result += Value;
                }
            }

            return Result;
        }

        public static string ConvertToDecFromByteArray(this byte[] data, bool isIP = false)
        {
            string Result = string.Empty;

            for (int i = 0; i < data.Length; i++)
            {
                Result += Convert.ToInt32(data[i]).ToString();

                if (isIP == true)
                {
                    if (data.Length == 4 && i < 3)
                    {
                        Result += ".";
                    }
                }
            }

            return Result;
        }

        public static string HexToBinary(this string hexvalue)
        {
            // The result has no leading zeros: "FF" gives "11111111" but "0F" gives "1111".
            return Convert.ToString(Convert.ToInt32(hexvalue, 16), 2);
        }

        public static string ByteToHexString(byte[] b)
        {
            // Produces uppercase hex, while ByteArrayToString below produces lowercase.
            return BitConverter.ToString(b).Replace("-", "");
        }

        public static byte[] HexNumStringToByteArray(this string hex)
        {
            // Expects an even length. With an odd length the final Substring(i, 2) throws
            // ArgumentOutOfRangeException.
            int NumberChars = hex.Length;
            byte[] bytes = new byte[NumberChars / 2];
            for (int i = 0; i < NumberChars; i += 2)
                bytes[i / 2] = Convert.ToByte(hex.Substring(i, 2), 16);
            return bytes;
        }

        public static string ByteArrayToString(byte[] ba)
        {
            StringBuilder hex = new StringBuilder(ba.Length * 2);
            foreach (byte b in ba)
                hex.AppendFormat("{0:x2}", b);
            return hex.ToString();
        }

        public static bool IsValidCode(this string code)
        {
            // The pattern is one negated character class. Any character other than a digit, 'A',
            // '|' or '^' makes the string invalid, and an empty string counts as valid.
            var regex = new System.Text.RegularExpressions.Regex(@"[^0-9|^A]+");
            return !regex.IsMatch(code);
        }

        public static bool IsValidCodeHex(this string code)
        {
            // Same form as IsValidCode with A–F allowed, so lowercase hex letters make the string
            // invalid.
            var regex = new System.Text.RegularExpressions.Regex(@"[^0-9|^A-F]+");
            return !regex.IsMatch(code);
        }

        public static byte[] SubArray(this byte[] buffer, int start, int length)
        {
            var b_buffer = new byte[length];
            System.Array.Copy(buffer, start, b_buffer, 0, length);
            return b_buffer;
        }

        public static bool isExistCharInString(this string str, char ch)
        {
            return ((str.IndexOf(ch)) == -1) ? false : true;
        }

        /// <summary>
        /// Used in preview text input to set max and min allowed value
        /// </summary>
        /// <param name="acceptHex">to allow parsing hex values</param>
        public static void PreviewTextInput(TextBox obj, string regexStr, bool acceptHex, int maxLength, int minValue, int maxValue, TextCompositionEventArgs e)
        {
            int tempInt = 0;
            string inputString;
            string selectedStr;

            // Rejects typing once the caret in the event's source TextBox is at or past maxLength.
            if (((TextBox)e.Source).SelectionStart >= maxLength)
            {
                e.Handled = true;
                return;
            }

            if (e.Text == " ")
                e.Handled = true;

            System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(regexStr);

            // regexStr describes forbidden characters: a match on the typed text rejects it at
            // once.
            if (regex.IsMatch(e.Text))
            {
                e.Handled = true;
                return;
            }

            selectedStr = obj.SelectedText;

            // Builds the text as it would look after the keystroke. With a selection,
            // String.Replace swaps every occurrence of the selected text, not only the selected
            // one.
            if (!String.IsNullOrEmpty(selectedStr))
            {
                inputString = obj.Text.Replace(selectedStr, e.Text);
            }
            else
            {
                inputString = obj.Text.Insert(obj.CaretIndex, e.Text);
            }

            if (inputString.Length > maxLength)
                e.Handled = true;

            if (acceptHex)
            {
                if (int.TryParse(inputString, System.Globalization.NumberStyles.HexNumber, System.Globalization.CultureInfo.CurrentCulture,
                    out tempInt))
                {
                    // The minimum is checked only once the input reaches maxLength, so shorter
                    // values below it are allowed while typing. Example: with min 10, max 99 and
                    // maxLength 2, "1" is accepted and "05" is rejected. Values above the maximum
                    // are rejected at once. Hex text is parsed here, so "FF" counts as 255.
                    e.Handled = ((tempInt < minValue) && (inputString.Length == maxLength)) || (tempInt > maxValue);
                }
                else
                {
                    e.Handled = true;
                }
            }
            else
            {
                if (Int32.TryParse(inputString, out tempInt))
                {
                    e.Handled = ((tempInt < minValue) && (inputString.Length == maxLength)) || (tempInt > maxValue);
                }
                else
                {
                    e.Handled = true;
                }
            }
        }

        #endregion MDT

        /// <summary>
        /// AES in CBC mode with no padding, through a single static RijndaelManaged instance. Key
        /// and block sizes come from the array lengths, so 16 bytes gives 128 bits. Input length
        /// must be a multiple of 16 bytes, otherwise TransformFinalBlock throws
        /// CryptographicException.
        /// </summary>
        public class AesEncryptionProvider
        {
            private static readonly byte[] iv = new byte[16];
            private static readonly byte[] key = Encoding.ASCII.GetBytes("KEY_PLACEHOLDER!");

            private static readonly RijndaelManaged rm = new RijndaelManaged()
            {
                KeySize = key.Length * 8,
                Key = key,
                BlockSize = iv.Length * 8,
                IV = iv,
                Mode = CipherMode.CBC,
                Padding = PaddingMode.None
            };

            public static byte[] EncryptBytes(byte[] data)
            {
                if (data == null)
                {
                    throw new ArgumentNullException("data");
                }

                // A new transform is created for each call, so every call starts from the same IV
                // and carries no chaining state over from an earlier call.
                using (var encryptor = rm.CreateEncryptor())
                {
                    return encryptor.TransformFinalBlock(data, 0, data.Length);
                }
            }

            public static byte[] DecryptBytes(byte[] data)
            {
                if (data == null)
                {
                    throw new ArgumentNullException("data");
                }

                using (var decryptor = rm.CreateDecryptor())
                {
                    return decryptor.TransformFinalBlock(data, 0, data.Length);
                }
            }
        }
    }
}
