/*
 * Converts between a line-based key and value text and the settings held in the shared
 * SXS26new_iConfiguration.Instance. LoadConfiguration reads a stream line by line through
 * ParsingString. ParsingData takes one line in the quoted form that GenerateCfgProperty builds.
 * Both split at the first ':' and pass the upper-cased key and the trimmed value to
 * SetValuesByKey, which checks each value, writes the instance, and hands input and output
 * definitions to ParserInput and ParserOutput. SaveConfiguration writes the instance back as "KEY:
 * value" lines, and each line is applied as it is read, so values set before a rejected line stay
 * in the instance.
 */
using System;
using System.IO;
using System.Globalization;
using System.Text;
using System.Net;
using static Miviro.UniConfig.Enums;

namespace Miviro.UniConfig.Configs.SXS26new_i
{
    /// <summary>
    /// Keeps no state of its own: each method reads or writes SXS26new_iConfiguration.Instance,
    /// which must exist before any call. The list keys act only when Inputs, Outputs, Contacts,
    /// Objects, Zones and Codes hold exactly 6, 2, 8, 8, 48 and 40 entries. With a null list or any
    /// other size, loading applies nothing for those keys and saving leaves their lines out.
    /// </summary>
    public static class TxtParserConfiguration
    {
        /// <summary>
        /// Returns true only when every line of the stream is accepted. The first rejected line
        /// ends the read with false, and the settings applied by the lines before it are not
        /// undone. A null stream returns false at once and writes nothing to Log. For any non-null
        /// stream, the stream is closed before the method returns, whatever the outcome, so a
        /// caller cannot read from it afterwards.
        /// </summary>
        public static bool LoadConfiguration(Stream stream)
        {
            if (stream != null)
            {
                try
                {
                    // Code page 1250 is the default, but the true argument lets a byte order mark
                    // at the start of the stream switch the reader to the Unicode encoding it
                    // marks. SaveConfiguration writes no such mark, so its files are read as 1250.
                    using (StreamReader sr = new StreamReader(stream, Encoding.GetEncoding(1250), true))
                    {
                        // Peek returns -1 only at the end of the stream, so the loop also reads a
                        // last line that has no line break after it.
                        while (sr.Peek() >= 0)
                        {
                            // ParsingString also returns false for an empty line, so a blank line,
                            // such as one left by two line breaks in a row, ends the load with
                            // false. A single line break after the last line does not do this,
                            // because Peek already reports the end of the stream.
                            if (!ParsingString(sr.ReadLine()))
                            {
                                return false;
                            }
                        }
                        return true;
                    }
                }
                catch (Exception ex)
                {
                    // Only failures of the reader itself arrive here, such as an encoding or I/O
                    // error, because ParsingString catches every exception raised while a line is
                    // parsed. The message and the full exception text are appended to Log, and the
                    // method then falls through to return false.
                    SXS26new_iConfiguration.Instance.Log += string.Format("Chyba při čtení konfigurace: '{0}'", ex.ToString());
                }
                finally
                {
                    // This runs after the return statements inside the try as well, so the stream
                    // is closed on success, on a rejected line and after an exception. Disposing
                    // the reader has already closed it, and a Stream may be closed more than once.
                    stream.Close();
                }
            }
            // Reached for a null stream and after a logged exception, never after a successful
            // read.
            return false;
        }

        /// <summary>
        /// Splits one line at its first ':' into a key and a value and forwards them to
        /// SetValuesByKey. Because only the first ':' splits, a value may itself contain ':'. The
        /// key is trimmed and upper-cased, so "pin : 42" matches PIN, while the value keeps its
        /// case. The method returns false for a null or empty line, for a blank key and for any
        /// value that SetValuesByKey rejects.
        /// </summary>
        static bool ParsingString(string line)
        {
            try
            {
                if (!string.IsNullOrEmpty(line))
                {
                    // With no ':' in the line, IndexOf gives -1 and the Substring call below
                    // throws. The catch turns that into a logged false, so every line handed to
                    // this method needs a ':'.
                    int index = line.IndexOf(':');
                    string key = line.Substring(0, index).Trim();
                    // values still begins with the ':' itself. Example: "HESLO: abc" gives index
                    // 5, key "HESLO" and values ": abc".
                    string values = line.Substring(index, line.Length - index);

                    // A bare ":" has length 1 and yields an empty value. Anything longer loses the
                    // leading ':' and its surrounding white space, so ": abc" becomes "abc".
                    if (!string.IsNullOrEmpty(values) && values.Length > 1)
                    {
                        values = values.Substring(1, values.Length - 1).TrimStart(' ').Trim();
                    }
                    else
                    {
                        values = string.Empty;
                    }
                    // A line such as ": 5" leaves an empty key and falls through to return false
                    // without adding anything to Log.
                    if (!string.IsNullOrEmpty(key))
                    {
                        // The upper-cased key is also where the names of the +DIN and +VYSTUP
                        // entries come from, so those names are stored in capitals.
                        bool ok = SetValuesByKey(key.ToUpper(), values);
                        if (!ok)
                        {
                            // This entry comes on top of any message that SetValuesByKey appended
                            // itself, so an unknown key produces two messages in Log. Nothing is
                            // placed between appended messages.
                            SXS26new_iConfiguration.Instance.Log += string.Format("Chyba při čtení konfigurace: - klíč '{0}'", key.ToUpper());
                        }
                        return ok;
                    }
                }
            }
            catch (Exception ex)
            {
                // Catches exceptions from the split, such as a missing ':', and from
                // SetValuesByKey and its helpers, so the caller sees a plain false.
                SXS26new_iConfiguration.Instance.Log += string.Format("Chyba při čtení konfigurace: '{0}'", ex.ToString());
                return false;
            }

            return false;
        }

        /// <summary>
        /// Applies a single line in the quoted form KEY "value" that GenerateCfgProperty builds,
        /// using the same splitting and checks as ParsingString. Example: PIN "1234" becomes
        /// PIN:1234" after the first Replace and PIN:1234 after the second, giving key PIN and
        /// value 1234. A line already in the "KEY: value" form contains no quotes, passes both
        /// Replace calls unchanged and is accepted as well.
        /// </summary>
        public static bool ParsingData(string line)
        {
            try
            {
                if (!string.IsNullOrEmpty(line))
                {
                    // Every space followed by a quote becomes ':', not just the first one. The
                    // split below still uses only the first ':', so a later replacement stays
                    // inside the value.
                    line = line.Replace(" \"", ":");
                    // Removes every remaining quote, including any inside the value, so a value
                    // applied through this method can never contain a quote.
                    line = line.Replace("\"", "");
                    // From here the steps match ParsingString: a missing ':' throws into the
                    // catch, and a blank key returns false without a log entry.
                    int index = line.IndexOf(':');
                    string key = line.Substring(0, index).Trim();
                    string values = line.Substring(index, line.Length - index);

                    if (!string.IsNullOrEmpty(values) && values.Length > 1)
                    {
                        values = values.Substring(1, values.Length - 1).TrimStart(' ').Trim();
                    }
                    else
                    {
                        values = string.Empty;
                    }
                    if (!string.IsNullOrEmpty(key))
                    {
                        bool ok = SetValuesByKey(key.ToUpper(), values);
                        if (!ok)
                        {
                            SXS26new_iConfiguration.Instance.Log += string.Format("Chyba při čtení konfigurace: - klíč '{0}'", key.ToUpper());
                        }
                        return ok;
                    }
                }
            }
            catch (Exception ex)
            {
                SXS26new_iConfiguration.Instance.Log += string.Format("Chyba při čtení konfigurace: '{0}'", ex.ToString());
                return false;
            }

            return false;
        }

        /// <summary>
        /// Applies one upper-cased key and its value to SXS26new_iConfiguration.Instance. Input and
        /// output keys may carry a name after their marker, which is split off into dataValue
        /// first. The method returns true when the value is applied or the key is accepted and
        /// ignored, and false when a check fails or the key is unknown. Most rejections happen
        /// before anything is written, but MODIFIKACE, the +DIN and +VYSTUP keys, SENDSTAV and the
        /// three CID lists can change part of the state before returning false.
        /// </summary>
        static bool SetValuesByKey(string key, string values)
        {
            bool ret = true;
            if (!string.IsNullOrEmpty(key))
            {
                string dataValue = string.Empty;
                string dinKey = string.Empty;
                bool isDinKey = false;
                bool isOutputKey = false;

                // The markers may stand anywhere in the key and are tested in order, so the first
                // of +DIN1 to +DIN5 that is found wins. Example: "+DIN3=PIR" sets dinKey to
                // "+DIN3" and isDinKey to true.
                if (key.IndexOf("+DIN1") != -1)
                {
                    dinKey = "+DIN1";
                    isDinKey = true;
                }
                else
                    if (key.IndexOf("+DIN2") != -1)
                    {
                        dinKey = "+DIN2";
                        isDinKey = true;
                    }
                    else
                        if (key.IndexOf("+DIN3") != -1)
                        {
                            dinKey = "+DIN3";
                            isDinKey = true;
                        }
                        else
                            if (key.IndexOf("+DIN4") != -1)
                            {
                                dinKey = "+DIN4";
                                isDinKey = true;
                            }
                            else
                                if (key.IndexOf("+DIN5") != -1)
                                {
                                    dinKey = "+DIN5";
                                    isDinKey = true;
                                }
                                else
                                    isDinKey = false;

                // Output markers are tested separately from the input markers, and a match stores
                // the output marker in the same dinKey variable.
                if (key.IndexOf("+VYSTUP1", 0, key.Length) != -1)
                {
                    dinKey = "+VYSTUP1";
                    isOutputKey = true;
                }
                else
                    if (key.IndexOf("+VYSTUP2") != -1)
                    {
                        dinKey = "+VYSTUP2";
                        isOutputKey = true;
                    }
                    else
                        isOutputKey = false;

                // The name is taken from one character past the marker, which skips the '='
                // written by SaveConfiguration whatever that character actually is. Example:
                // "+DIN2=DOOR" has length 10, which is more than 5, so nLen is 6, dataValue
                // becomes "DOOR" and key becomes "+DIN2". A bare "+DIN2" has length 5 and keeps an
                // empty dataValue, so the input's name is cleared later.
                if (isDinKey)
                {
                    if (key.Length > 5)
                    {
                        int nLen = dinKey.Length + 1;
                        dataValue = key.Substring(nLen, key.Length - nLen).TrimStart(' ').Trim();
                        key = dinKey;
                    }
                }

                // "+VYSTUP1" is eight characters long, so the name starts at index 9:
                // "+VYSTUP1=SIREN" gives dataValue "SIREN". A bare "+VYSTUP1" keeps an empty
                // dataValue and clears the output's name.
                if (isOutputKey)
                {
                    if (key.Length > 8)
                    {
                        int nLen = dinKey.Length + 1;
                        dataValue = key.Substring(nLen, key.Length - nLen).TrimStart(' ').Trim();
                        key = dinKey;
                    }
                }

                // The match is exact. Fixed keys such as PIN must make up the whole key, so "PIN2"
                // falls to default. Only the +DIN and +VYSTUP forms tolerate extra text, because
                // they were reduced to their markers above.
                switch (key)
                {
                    // VERZE and UDRO are accepted and ignored, so the VERZE line that
                    // SaveConfiguration writes reloads without error and without changing
                    // anything.
                    case "VERZE":
                    case "UDRO":
                        break;
                    case "MODIFIKACE":
                        // The value must be exactly eight characters, each a single decimal digit.
                        // A wrong length or a non-digit rejects the line. Worked example:
                        // "91103210" passes the leading 9, switches on EZS and CRYPTED, switches
                        // off CENTRAL, and then stores 3 in SelectedPathBackup2, 2 in
                        // SelectedPathBackup1, 1 in SelectedPathMain and 0 in SelectedConnection.
                        if (values.Length == 8)
                        {
                            int number;
                            // Digits are applied as they are read, so a failure at a later
                            // position leaves the earlier positions already written to the
                            // instance.
                            for (int i = 0; i < values.Length; i++)
                            {
                                // Each character is parsed on its own, so a sign or a space at any
                                // position fails the parse and rejects the line.
                                if (int.TryParse(values[i].ToString(), out number))
                                {
                                    switch (i)
                                    {
                                        // Position 0 is a fixed marker. Any digit other than 9
                                        // rejects the whole line before any setting is touched.
                                        case 0:
                                            if (number != 9)
                                            {
                                                return false;
                                            }
                                            break;
                                        case 1:
                                            // Positions 1 to 3 switch EZS, CRYPTED and CENTRAL on
                                            // for a 1 and off for a 0 or any other digit.
                                            SXS26new_iConfiguration.Instance.EZS = number == 1;
                                            break;
                                        case 2:
                                            SXS26new_iConfiguration.Instance.CRYPTED = number == 1;
                                            break;
                                        case 3:
                                            SXS26new_iConfiguration.Instance.CENTRAL = number == 1;
                                            break;
                                        case 4:
                                            // Positions 4 to 7 accept only 0 to 3. With
                                            // "91105210", EZS and CRYPTED are switched on and
                                            // CENTRAL off before position 4 meets the 5 and the
                                            // line fails. Those three flags keep their new values.
                                            if (number < 0 || number >= 4)
                                            {
                                                return false;
                                            }
                                            else
                                            {
                                                SXS26new_iConfiguration.Instance.SelectedPathBackup2 = number;
                                            }
                                            break;
                                        case 5:
                                            if (number < 0 || number >= 4)
                                            {
                                                return false;
                                            }
                                            else
                                            {
                                                SXS26new_iConfiguration.Instance.SelectedPathBackup1 = number;
                                            }
                                            break;
                                        case 6:
                                            if (number < 0 || number >= 4)
                                            {
                                                return false;
                                            }
                                            else
                                            {
                                                SXS26new_iConfiguration.Instance.SelectedPathMain = number;
                                            }
                                            break;
                                        case 7:
                                            if (number < 0 || number >= 4)
                                            {
                                                return false;
                                            }
                                            else
                                            {
                                                SXS26new_iConfiguration.Instance.SelectedConnection = number;
                                            }
                                            break;
                                    }
                                }
                                else
                                {
                                    return false;
                                }
                            }
                        }
                        else
                        {
                            return false;
                        }
                        break;
                    // Up to ten characters are accepted, including none, so "HESLO:" clears the
                    // password. The value is already trimmed by the caller, so the Trim below
                    // leaves it as it is.
                    case "HESLO":
                        if (values.Length <= 10)
                        {
                            string password = values.Trim();
                            SXS26new_iConfiguration.Instance.HESLO = password;
                        }
                        else
                        {
                            return false;
                        }
                        break;
                    // This key is read but not written: neither SaveConfiguration nor
                    // GenerateCfgProperty produces a SERIAL line. The line is never rejected.
                    case "SERIAL":
                        long serialLong = 0;
                        // A failed TryParse sets serialLong to 0. An empty value, a value with
                        // characters that are not hex digits, or one with a "0x" prefix, which
                        // HexNumber does not allow, therefore stores "0".
                        long.TryParse(values, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out serialLong);
                        // The serial number is kept as decimal text: "1A" becomes "26", and "FF"
                        // becomes "255".
                        SXS26new_iConfiguration.Instance.SerialNum = serialLong.ToString();
                        break;
                    case "PIN":
                        // The PIN is stored as a number, so leading zeros do not survive: "0042"
                        // loads as 42 and is saved back as "42". A leading sign is accepted, and
                        // an empty value is stored as 0.
                        if (values.Length <= 8)
                        {
                            // Starting at 0 matters here. For an empty value the || short circuit
                            // skips TryParse, and this initial 0 is what gets stored. Any other
                            // value must parse, so "12a" rejects the line.
                            int pin = 0;

                            if (values.Length == 0 || int.TryParse(values, out pin))
                            {
                                SXS26new_iConfiguration.Instance.PIN = pin;
                            }
                            else
                            {
                                return false;
                            }
                        }
                        else
                        {
                            return false;
                        }
                        break;
                    // An address that does not parse, an empty value included, leaves LANIPNET as
                    // it was and still accepts the line. What is stored is the text that IPAddress
                    // produces, not the raw value.
                    case "LANIPNET":
                        IPAddress ipNet = null;
                        IPAddress.TryParse(values, out ipNet);
                        if (ipNet != null)
                        {
                            SXS26new_iConfiguration.Instance.LANIPNET = ipNet.ToString();
                        }
                        break;
                    // This is the pattern for the integer keys below. A value within the length
                    // limit must parse as an int, or the line fails, so an empty value fails too.
                    // A value over the limit is passed over, and the line is accepted with the old
                    // setting kept. Here the limit is six characters: "8080" is stored, "" rejects
                    // the line and "1234567" is ignored.
                    case "LANPORTNET":
                        int port = 0;
                        if (values.Length <= 6)
                        {
                            if (int.TryParse(values, out port))
                            {
                                SXS26new_iConfiguration.Instance.LANPORTNET = port;
                            }
                            else
                            {
                                return false;
                            }
                        }
                        break;
                    // Stored as text of at most 15 characters, with no check of its form. Unlike
                    // the integer keys, a longer value rejects the line.
                    case "LANDHCP":
                        if (values.Length <= 15)
                        {
                            SXS26new_iConfiguration.Instance.LANDHCP = values;
                        }
                        else
                        {
                            return false;
                        }
                        break;
                    // Handled like LANIPNET: an address that does not parse is ignored, and the
                    // line is accepted.
                    case "LANIPPCO":
                        IPAddress ipPco = null;
                        IPAddress.TryParse(values, out ipPco);
                        if (ipPco != null)
                        {
                            SXS26new_iConfiguration.Instance.LANIPPCO = ipPco.ToString();
                        }
                        break;
                    // Same rule as LANPORTNET, with the same six-character limit.
                    case "LANPORTPCO":
                        int port2 = 0;
                        if (values.Length <= 6)
                        {
                            if (int.TryParse(values, out port2))
                            {
                                SXS26new_iConfiguration.Instance.LANPORTPCO = port2;
                            }
                            else
                            {
                                return false;
                            }
                        }
                        break;
                    // With three characters at most, values from -99 to 999 can be stored. A
                    // fourth character makes the line be passed over rather than rejected, so
                    // "1000" leaves LANUDR unchanged and still returns true.
                    case "LANUDR":
                        int udrLAN = 0;
                        if (values.Length <= 3)
                        {
                            if (int.TryParse(values, out udrLAN))
                            {
                                SXS26new_iConfiguration.Instance.LANUDR = udrLAN;
                            }
                            else
                            {
                                return false;
                            }
                        }
                        break;
                    // Handled like LANIPNET: an address that does not parse leaves LANGATE
                    // unchanged, and the line is accepted.
                    case "LANGATE":
                        IPAddress ipGate = null;
                        IPAddress.TryParse(values, out ipGate);
                        if (ipGate != null)
                        {
                            SXS26new_iConfiguration.Instance.LANGATE = ipGate.ToString();
                        }
                        break;
                    // Three-character integer with the same skip-or-reject rule as LANUDR.
                    case "LANWAIT":
                        int lanWait = 0;
                        if (values.Length <= 3)
                        {
                            if (int.TryParse(values, out lanWait))
                            {
                                SXS26new_iConfiguration.Instance.LANWAIT = lanWait;
                            }
                            else
                            {
                                return false;
                            }
                        }
                        break;
                    // Three-character integer with the same skip-or-reject rule as LANUDR.
                    case "LANZALUDRZ":
                        int lanZal = 0;
                        if (values.Length <= 3)
                        {
                            if (int.TryParse(values, out lanZal))
                            {
                                SXS26new_iConfiguration.Instance.LANZALUDRZ = lanZal;
                            }
                            else
                            {
                                return false;
                            }
                        }
                        break;
                    // Kept as text of up to four characters, so leading zeros survive here, unlike
                    // with PIN: "0042" stays "0042".
                    case "IDCISLO":
                        if (values.Length <= 4)
                        {
                            SXS26new_iConfiguration.Instance.IDCISLO = values;
                        }
                        else
                        {
                            return false;
                        }
                        break;
                    // With at most two characters, the numbers that reach the cast lie between -9
                    // and 99.
                    case "LANNETMASK":
                        int lanMask = 0;
                        if (values.Length <= 2)
                        {
                            if (int.TryParse(values, out lanMask))
                            {
                                // The cast does not check that the number names a SubnetMaskEnum
                                // member. SaveConfiguration writes the value back through an (int)
                                // cast, so the same number returns unchanged.
                                SXS26new_iConfiguration.Instance.LANNETMASK = (SubnetMaskEnum)lanMask;
                            }
                            else
                            {
                                return false;
                            }
                        }
                        break;
                    // Three-character integer with the same skip-or-reject rule as LANUDR.
                    case "LANZTRATA":
                        int lanZtr = 0;
                        if (values.Length <= 3)
                        {
                            if (int.TryParse(values, out lanZtr))
                            {
                                SXS26new_iConfiguration.Instance.LANZTRATA = lanZtr;
                            }
                            else
                            {
                                return false;
                            }
                        }
                        break;
                    // Text of up to 20 characters. A longer value rejects the line instead of
                    // being passed over.
                    case "APN":
                        if (values.Length <= 20)
                        {
                            SXS26new_iConfiguration.Instance.APN = values;
                        }
                        else
                        {
                            return false;
                        }
                        break;
                    // An address that does not parse leaves IPADR1 unchanged, and the line is
                    // accepted.
                    case "IPADR1":
                        IPAddress ip1 = null;
                        IPAddress.TryParse(values, out ip1);
                        if (ip1 != null)
                        {
                            SXS26new_iConfiguration.Instance.IPADR1 = ip1.ToString();
                        }
                        break;
                    // Five characters at most: "12345" is stored, while "123456" is passed over
                    // and the line is still accepted.
                    case "OBJEKT1":
                        int objekt = 0;
                        if (values.Length <= 5)
                        {
                            if (int.TryParse(values, out objekt))
                            {
                                SXS26new_iConfiguration.Instance.OBJEKT1 = objekt;
                            }
                            else
                            {
                                return false;
                            }
                        }
                        break;
                    // Three-character integer with the same skip-or-reject rule as LANUDR.
                    case "UDRZ":
                        int udrValue = 0;
                        if (values.Length <= 3)
                        {
                            if (int.TryParse(values, out udrValue))
                            {
                                SXS26new_iConfiguration.Instance.UDRZ = udrValue;
                            }
                            else
                            {
                                return false;
                            }
                        }
                        break;
                    // Three-character integer with the same skip-or-reject rule as LANUDR.
                    case "GPRSZALUDRZ":
                        int gprsZal = 0;
                        if (values.Length <= 3)
                        {
                            if (int.TryParse(values, out gprsZal))
                            {
                                SXS26new_iConfiguration.Instance.GPRSZALUDRZ = gprsZal;
                            }
                            else
                            {
                                return false;
                            }
                        }
                        break;
                    // CISLO1 is a field of its own. The keys from CISLO2 to CISLO9 go into the
                    // Contacts list instead.
                    case "CISLO1":
                        if (values.Length <= 12)
                        {
                            SXS26new_iConfiguration.Instance.CISLO1 = values;
                        }
                        else
                        {
                            return false;
                        }
                        break;
                    // Three-character integer with the same skip-or-reject rule as LANUDR.
                    case "SIT1":
                        int sit1 = 0;
                        if (values.Length <= 3)
                        {
                            if (int.TryParse(values, out sit1))
                            {
                                SXS26new_iConfiguration.Instance.SIT1 = sit1;
                            }
                            else
                            {
                                return false;
                            }
                        }
                        break;
                    // Three-character integer with the same skip-or-reject rule as LANUDR.
                    case "ADRESA1":
                        int adresa1 = 0;
                        if (values.Length <= 3)
                        {
                            if (int.TryParse(values, out adresa1))
                            {
                                SXS26new_iConfiguration.Instance.ADRESA1 = adresa1;
                            }
                            else
                            {
                                return false;
                            }
                        }
                        break;
                    case "TEST":
                        int cfgTest = 0;
                        if (values.Length <= 4)
                        {
                            // A leading '#' is stripped and sets NOSENDINFO. A value without it
                            // clears NOSENDINFO, so the flag follows the file. The
                            // four-character limit includes the '#': "#120" passes with TEST 120,
                            // while "#1200" fails. A '#' anywhere else, or any other non-number,
                            // leaves TEST unchanged and the line is still accepted.
                            SXS26new_iConfiguration.Instance.NOSENDINFO = false;
                            if (values.IndexOf('#') != -1)
                            {
                                if (values[0] == '#')
                                {
                                    values = values.Substring(1, values.Length - 1).TrimStart(' ').Trim();
                                    SXS26new_iConfiguration.Instance.NOSENDINFO = true; //není povoleno odesílat
                                }
                            }

                            // NOSENDINFO has already been set before this parse. "#x" therefore
                            // sets NOSENDINFO and leaves TEST as it was, and a bare "#" does the
                            // same, because stripping the '#' leaves an empty value.
                            if (int.TryParse(values, out cfgTest))
                            {
                                SXS26new_iConfiguration.Instance.TEST = cfgTest;
                            }
                        }
                        else
                        {
                            return false;
                        }
                        break;
                    // Three-character integer with the same skip-or-reject rule as LANUDR.
                    case "SMSZALUDRZ":
                        int smsZalValue = 0;
                        if (values.Length <= 3)
                        {
                            if (int.TryParse(values, out smsZalValue))
                            {
                                SXS26new_iConfiguration.Instance.SMSZALUDRZ = smsZalValue;
                            }
                            else
                            {
                                return false;
                            }
                        }
                        break;
                    // The five +DIN keys use Inputs[0] to Inputs[4]. When Inputs is null or does
                    // not hold exactly six entries, the line is accepted without change. The name
                    // from the key is written before ParserInput runs, so a value that fails to
                    // parse still leaves the new name in place.
                    case "+DIN1":
                        if (SXS26new_iConfiguration.Instance.Inputs != null && SXS26new_iConfiguration.Instance.Inputs.Count == 6)
                        {
                            SXS26new_iConfiguration.Instance.Inputs[0].Name = dataValue;
                            // Example: "+DIN1=GATE: 1,PGM2" stores the name "GATE", and
                            // ParserInput then sets State to 1 and ProgramOutput to 2 on
                            // Inputs[0].
                            if (!ParserInput(values, SXS26new_iConfiguration.Instance.Inputs[0]))
                            {
                                return false;
                            }
                        }
                        break;
                    // Same handling as +DIN1, for Inputs[1].
                    case "+DIN2":
                        if (SXS26new_iConfiguration.Instance.Inputs != null && SXS26new_iConfiguration.Instance.Inputs.Count == 6)
                        {
                            SXS26new_iConfiguration.Instance.Inputs[1].Name = dataValue;
                            if (!ParserInput(values, SXS26new_iConfiguration.Instance.Inputs[1]))
                            {
                                return false;
                            }
                        }
                        break;
                    case "+DIN3":
                        if (SXS26new_iConfiguration.Instance.Inputs != null && SXS26new_iConfiguration.Instance.Inputs.Count == 6)
                        {
                            SXS26new_iConfiguration.Instance.Inputs[2].Name = dataValue;
                            if (!ParserInput(values, SXS26new_iConfiguration.Instance.Inputs[2]))
                            {
                                return false;
                            }
                        }
                        break;
                    case "+DIN4":
                        if (SXS26new_iConfiguration.Instance.Inputs != null && SXS26new_iConfiguration.Instance.Inputs.Count == 6)
                        {
                            SXS26new_iConfiguration.Instance.Inputs[3].Name = dataValue;
                            if (!ParserInput(values, SXS26new_iConfiguration.Instance.Inputs[3]))
                            {
                                return false;
                            }
                        }
                        break;
                    // Same handling as +DIN1, for Inputs[4]. Inputs[5] has no key and is never
                    // changed by a load.
                    case "+DIN5":
                        if (SXS26new_iConfiguration.Instance.Inputs != null && SXS26new_iConfiguration.Instance.Inputs.Count == 6)
                        {
                            SXS26new_iConfiguration.Instance.Inputs[4].Name = dataValue;
                            if (!ParserInput(values, SXS26new_iConfiguration.Instance.Inputs[4]))
                            {
                                return false;
                            }
                        }
                        break;
                    // Outputs must hold exactly two entries. As with the inputs, the name is
                    // stored before the value is checked, so "+VYSTUP1=SIREN: 2" renames
                    // Outputs[0] and then fails, because ParserOutput does not accept "2".
                    case "+VYSTUP1":
                        if (SXS26new_iConfiguration.Instance.Outputs != null && SXS26new_iConfiguration.Instance.Outputs.Count == 2)
                        {
                            SXS26new_iConfiguration.Instance.Outputs[0].Name = dataValue;
                            if (!ParserOutput(values, SXS26new_iConfiguration.Instance.Outputs[0]))
                            {
                                return false;
                            }
                        }
                        break;
                    case "+VYSTUP2":
                        if (SXS26new_iConfiguration.Instance.Outputs != null && SXS26new_iConfiguration.Instance.Outputs.Count == 2)
                        {
                            SXS26new_iConfiguration.Instance.Outputs[1].Name = dataValue;
                            if (!ParserOutput(values, SXS26new_iConfiguration.Instance.Outputs[1]))
                            {
                                return false;
                            }
                        }
                        break;
                    // Text of up to 15 characters. A longer value rejects the line.
                    case "PAPPRJM":
                        if (values.Length <= 15)
                        {
                            SXS26new_iConfiguration.Instance.PAPPRJM = values;
                        }
                        else
                        {
                            return false;
                        }
                        break;
                    // Text of up to 15 characters, with the same rejection rule as PAPPRJM.
                    case "PAPHESL":
                        if (values.Length <= 15)
                        {
                            SXS26new_iConfiguration.Instance.PAPHESL = values;
                        }
                        else
                        {
                            return false;
                        }
                        break;
                    // Loading maps CISLOn to Contacts[n - 2] and CnS, CnI and CnO to Contacts[n -
                    // 1]. SaveConfiguration writes CISLO(Number + 1) and C(Number)S from each
                    // contact's Number. A saved file therefore reloads into the same slots only
                    // while Contacts[i].Number equals i + 1, so that Contacts[0] with Number 1
                    // writes CISLO2 and C1S.
                    case "CISLO2":
                        if (values.Length <= 12)
                        {
                            // The length is tested before the list, so a long value rejects the
                            // line even when Contacts is missing. A value of valid length is
                            // dropped, and the line accepted, when Contacts does not hold exactly
                            // eight entries.
                            if (SXS26new_iConfiguration.Instance.Contacts != null && SXS26new_iConfiguration.Instance.Contacts.Count == 8)
                            {
                                SXS26new_iConfiguration.Instance.Contacts[0].Name = values;
                            }
                        }
                        else
                        {
                            return false;
                        }
                        break;
                    case "CISLO3":
                        if (values.Length <= 12)
                        {
                            if (SXS26new_iConfiguration.Instance.Contacts != null && SXS26new_iConfiguration.Instance.Contacts.Count == 8)
                            {
                                SXS26new_iConfiguration.Instance.Contacts[1].Name = values;
                            }
                        }
                        else
                        {
                            return false;
                        }
                        break;
                    case "CISLO4":
                        if (values.Length <= 12)
                        {
                            if (SXS26new_iConfiguration.Instance.Contacts != null && SXS26new_iConfiguration.Instance.Contacts.Count == 8)
                            {
                                SXS26new_iConfiguration.Instance.Contacts[2].Name = values;
                            }
                        }
                        else
                        {
                            return false;
                        }
                        break;
                    case "CISLO5":
                        if (values.Length <= 12)
                        {
                            if (SXS26new_iConfiguration.Instance.Contacts != null && SXS26new_iConfiguration.Instance.Contacts.Count == 8)
                            {
                                SXS26new_iConfiguration.Instance.Contacts[3].Name = values;
                            }
                        }
                        else
                        {
                            return false;
                        }
                        break;
                    case "CISLO6":
                        if (values.Length <= 12)
                        {
                            if (SXS26new_iConfiguration.Instance.Contacts != null && SXS26new_iConfiguration.Instance.Contacts.Count == 8)
                            {
                                SXS26new_iConfiguration.Instance.Contacts[4].Name = values;
                            }
                        }
                        else
                        {
                            return false;
                        }
                        break;
                    case "CISLO7":
                        if (values.Length <= 12)
                        {
                            if (SXS26new_iConfiguration.Instance.Contacts != null && SXS26new_iConfiguration.Instance.Contacts.Count == 8)
                            {
                                SXS26new_iConfiguration.Instance.Contacts[5].Name = values;
                            }
                        }
                        else
                        {
                            return false;
                        }
                        break;
                    case "CISLO8":
                        if (values.Length <= 12)
                        {
                            if (SXS26new_iConfiguration.Instance.Contacts != null && SXS26new_iConfiguration.Instance.Contacts.Count == 8)
                            {
                                SXS26new_iConfiguration.Instance.Contacts[6].Name = values;
                            }
                        }
                        else
                        {
                            return false;
                        }
                        break;
                    case "CISLO9":
                        if (values.Length <= 12)
                        {
                            if (SXS26new_iConfiguration.Instance.Contacts != null && SXS26new_iConfiguration.Instance.Contacts.Count == 8)
                            {
                                SXS26new_iConfiguration.Instance.Contacts[7].Name = values;
                            }
                        }
                        else
                        {
                            return false;
                        }
                        break;
                    // CnS, CnI and CnO fill Contacts[n - 1], with limits of 3, 6 and 8 characters.
                    // The text is stored as given, and its characters are not checked.
                    case "C1S":
                        // The length limit applies even when Contacts is missing, so a
                        // four-character value rejects the line in every case.
                        if (values.Length <= 3)
                        {
                            if (SXS26new_iConfiguration.Instance.Contacts != null && SXS26new_iConfiguration.Instance.Contacts.Count == 8)
                            {
                                SXS26new_iConfiguration.Instance.Contacts[0].SelectedSMS = values;
                            }
                        }
                        else
                        {
                            return false;
                        }
                        break;
                    case "C1I":
                        if (values.Length <= 6)
                        {
                            if (SXS26new_iConfiguration.Instance.Contacts != null && SXS26new_iConfiguration.Instance.Contacts.Count == 8)
                            {
                                SXS26new_iConfiguration.Instance.Contacts[0].SelectedInputs = values;
                            }
                        }
                        else
                        {
                            return false;
                        }
                        break;
                    case "C1O":
                        if (values.Length <= 8)
                        {
                            if (SXS26new_iConfiguration.Instance.Contacts != null && SXS26new_iConfiguration.Instance.Contacts.Count == 8)
                            {
                                SXS26new_iConfiguration.Instance.Contacts[0].SelectedObjects = values;
                            }
                        }
                        else
                        {
                            return false;
                        }
                        break;
                    // Same handling as the C1 keys, for Contacts[1].
                    case "C2S":
                        if (values.Length <= 3)
                        {
                            if (SXS26new_iConfiguration.Instance.Contacts != null && SXS26new_iConfiguration.Instance.Contacts.Count == 8)
                            {
                                SXS26new_iConfiguration.Instance.Contacts[1].SelectedSMS = values;
                            }
                        }
                        else
                        {
                            return false;
                        }
                        break;
                    case "C2I":
                        if (values.Length <= 6)
                        {
                            if (SXS26new_iConfiguration.Instance.Contacts != null && SXS26new_iConfiguration.Instance.Contacts.Count == 8)
                            {
                                SXS26new_iConfiguration.Instance.Contacts[1].SelectedInputs = values;
                            }
                        }
                        else
                        {
                            return false;
                        }
                        break;
                    case "C2O":
                        if (values.Length <= 8)
                        {
                            if (SXS26new_iConfiguration.Instance.Contacts != null && SXS26new_iConfiguration.Instance.Contacts.Count == 8)
                            {
                                SXS26new_iConfiguration.Instance.Contacts[1].SelectedObjects = values;
                            }
                        }
                        else
                        {
                            return false;
                        }
                        break;
                    case "C3S":
                        if (values.Length <= 3)
                        {
                            if (SXS26new_iConfiguration.Instance.Contacts != null && SXS26new_iConfiguration.Instance.Contacts.Count == 8)
                            {
                                SXS26new_iConfiguration.Instance.Contacts[2].SelectedSMS = values;
                            }
                        }
                        else
                        {
                            return false;
                        }
                        break;
                    case "C3I":
                        if (values.Length <= 6)
                        {
                            if (SXS26new_iConfiguration.Instance.Contacts != null && SXS26new_iConfiguration.Instance.Contacts.Count == 8)
                            {
                                SXS26new_iConfiguration.Instance.Contacts[2].SelectedInputs = values;
                            }
                        }
                        else
                        {
                            return false;
                        }
                        break;
                    case "C3O":
                        if (values.Length <= 8)
                        {
                            if (SXS26new_iConfiguration.Instance.Contacts != null && SXS26new_iConfiguration.Instance.Contacts.Count == 8)
                            {
                                SXS26new_iConfiguration.Instance.Contacts[2].SelectedObjects = values;
                            }
                        }
                        else
                        {
                            return false;
                        }
                        break;
                    case "C4S":
                        if (values.Length <= 3)
                        {
                            if (SXS26new_iConfiguration.Instance.Contacts != null && SXS26new_iConfiguration.Instance.Contacts.Count == 8)
                            {
                                SXS26new_iConfiguration.Instance.Contacts[3].SelectedSMS = values;
                            }
                        }
                        else
                        {
                            return false;
                        }
                        break;
                    case "C4I":
                        if (values.Length <= 6)
                        {
                            if (SXS26new_iConfiguration.Instance.Contacts != null && SXS26new_iConfiguration.Instance.Contacts.Count == 8)
                            {
                                SXS26new_iConfiguration.Instance.Contacts[3].SelectedInputs = values;
                            }
                        }
                        else
                        {
                            return false;
                        }
                        break;
                    case "C4O":
                        if (values.Length <= 8)
                        {
                            if (SXS26new_iConfiguration.Instance.Contacts != null && SXS26new_iConfiguration.Instance.Contacts.Count == 8)
                            {
                                SXS26new_iConfiguration.Instance.Contacts[3].SelectedObjects = values;
                            }
                        }
                        else
                        {
                            return false;
                        }
                        break;
                    case "C5S":
                        if (values.Length <= 3)
                        {
                            if (SXS26new_iConfiguration.Instance.Contacts != null && SXS26new_iConfiguration.Instance.Contacts.Count == 8)
                            {
                                SXS26new_iConfiguration.Instance.Contacts[4].SelectedSMS = values;
                            }
                        }
                        else
                        {
                            return false;
                        }
                        break;
                    case "C5I":
                        if (values.Length <= 6)
                        {
                            if (SXS26new_iConfiguration.Instance.Contacts != null && SXS26new_iConfiguration.Instance.Contacts.Count == 8)
                            {
                                SXS26new_iConfiguration.Instance.Contacts[4].SelectedInputs = values;
                            }
                        }
                        else
                        {
                            return false;
                        }
                        break;
                    case "C5O":
                        if (values.Length <= 8)
                        {
                            if (SXS26new_iConfiguration.Instance.Contacts != null && SXS26new_iConfiguration.Instance.Contacts.Count == 8)
                            {
                                SXS26new_iConfiguration.Instance.Contacts[4].SelectedObjects = values;
                            }
                        }
                        else
                        {
                            return false;
                        }
                        break;
                    case "C6S":
                        if (values.Length <= 3)
                        {
                            if (SXS26new_iConfiguration.Instance.Contacts != null && SXS26new_iConfiguration.Instance.Contacts.Count == 8)
                            {
                                SXS26new_iConfiguration.Instance.Contacts[5].SelectedSMS = values;
                            }
                        }
                        else
                        {
                            return false;
                        }
                        break;
                    case "C6I":
                        if (values.Length <= 6)
                        {
                            if (SXS26new_iConfiguration.Instance.Contacts != null && SXS26new_iConfiguration.Instance.Contacts.Count == 8)
                            {
                                SXS26new_iConfiguration.Instance.Contacts[5].SelectedInputs = values;
                            }
                        }
                        else
                        {
                            return false;
                        }
                        break;
                    case "C6O":
                        if (values.Length <= 8)
                        {
                            if (SXS26new_iConfiguration.Instance.Contacts != null && SXS26new_iConfiguration.Instance.Contacts.Count == 8)
                            {
                                SXS26new_iConfiguration.Instance.Contacts[5].SelectedObjects = values;
                            }
                        }
                        else
                        {
                            return false;
                        }
                        break;
                    case "C7S":
                        if (values.Length <= 3)
                        {
                            if (SXS26new_iConfiguration.Instance.Contacts != null && SXS26new_iConfiguration.Instance.Contacts.Count == 8)
                            {
                                SXS26new_iConfiguration.Instance.Contacts[6].SelectedSMS = values;
                            }
                        }
                        else
                        {
                            return false;
                        }
                        break;
                    case "C7I":
                        if (values.Length <= 6)
                        {
                            if (SXS26new_iConfiguration.Instance.Contacts != null && SXS26new_iConfiguration.Instance.Contacts.Count == 8)
                            {
                                SXS26new_iConfiguration.Instance.Contacts[6].SelectedInputs = values;
                            }
                        }
                        else
                        {
                            return false;
                        }
                        break;
                    case "C7O":
                        if (values.Length <= 8)
                        {
                            if (SXS26new_iConfiguration.Instance.Contacts != null && SXS26new_iConfiguration.Instance.Contacts.Count == 8)
                            {
                                SXS26new_iConfiguration.Instance.Contacts[6].SelectedObjects = values;
                            }
                        }
                        else
                        {
                            return false;
                        }
                        break;
                    case "C8S":
                        if (values.Length <= 3)
                        {
                            if (SXS26new_iConfiguration.Instance.Contacts != null && SXS26new_iConfiguration.Instance.Contacts.Count == 8)
                            {
                                SXS26new_iConfiguration.Instance.Contacts[7].SelectedSMS = values;
                            }
                        }
                        else
                        {
                            return false;
                        }
                        break;
                    case "C8I":
                        if (values.Length <= 6)
                        {
                            if (SXS26new_iConfiguration.Instance.Contacts != null && SXS26new_iConfiguration.Instance.Contacts.Count == 8)
                            {
                                SXS26new_iConfiguration.Instance.Contacts[7].SelectedInputs = values;
                            }
                        }
                        else
                        {
                            return false;
                        }
                        break;
                    case "C8O":
                        if (values.Length <= 8)
                        {
                            if (SXS26new_iConfiguration.Instance.Contacts != null && SXS26new_iConfiguration.Instance.Contacts.Count == 8)
                            {
                                SXS26new_iConfiguration.Instance.Contacts[7].SelectedObjects = values;
                            }
                        }
                        else
                        {
                            return false;
                        }
                        break;
                    // Reads a ';'-separated list in which part j fills Objects[j]. Each entry
                    // holds a CID in its first four characters, followed by a name. Entries are
                    // applied in order, so a bad entry rejects the line after the earlier ones
                    // have been stored. Empty parts leave their objects unchanged instead of
                    // clearing them.
                    case "CIDOBJ":
                        // When Objects is null or does not hold exactly eight entries, the whole
                        // value is ignored and the line is accepted.
                        if (SXS26new_iConfiguration.Instance.Objects != null && SXS26new_iConfiguration.Instance.Objects.Count == 8)
                        {
                            string[] objectArr = values.Split(';');
                            // Eight entries followed by a trailing ';' split into nine parts, the
                            // last one empty.
                            if (objectArr.Length <= 9)
                            {
                                for (int j = 0; j < objectArr.Length; j++)
                                {
                                    if (!string.IsNullOrEmpty(objectArr[j]))
                                    {
                                        // Three cases by length. An entry of five or more
                                        // characters, under 15 once trimmed, is split into CID and
                                        // name, and both must be non-empty: "1234GARAGE" gives CID
                                        // "1234" and name "GARAGE", while "1234 " fails because
                                        // its name trims to nothing. An entry of four characters
                                        // or fewer becomes the CID as written, spaces included,
                                        // with an empty name. An entry of 15 or more trimmed
                                        // characters matches neither branch and is passed over.
                                        if (objectArr[j].Trim().Length < 15 && objectArr[j].Length > 4)
                                        {
                                            string cid = objectArr[j].Substring(0, 4).TrimStart(' ').Trim();
                                            string name = objectArr[j].Substring(4, objectArr[j].Length - 4).TrimStart(' ').Trim();
                                            if (!string.IsNullOrEmpty(cid) && !string.IsNullOrEmpty(name))
                                            {
                                                SXS26new_iConfiguration.Instance.Objects[j].CID = cid;
                                                SXS26new_iConfiguration.Instance.Objects[j].Name = name;
                                            }
                                            else
                                            {
                                                return false;
                                            }
                                        }
                                        else if (objectArr[j].Length < 5)
                                        {
                                            SXS26new_iConfiguration.Instance.Objects[j].CID = objectArr[j];
                                            SXS26new_iConfiguration.Instance.Objects[j].Name = string.Empty;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                return false;
                            }
                        }
                        break;
                    // Zones must hold exactly 48 entries, and the list may have at most 49 parts,
                    // the last one empty after a trailing ';'. The first two characters of each
                    // entry are dropped, and the rest becomes the description of Zones[j]. Empty
                    // parts leave their zones unchanged.
                    case "CIDZONE":
                        if (SXS26new_iConfiguration.Instance.Zones != null && SXS26new_iConfiguration.Instance.Zones.Count == 48)
                        {
                            string[] zoneArr = values.Split(';');
                            if (zoneArr.Length <= 49)
                            {
                                for (int j = 0; j < zoneArr.Length; j++)
                                {
                                    if (!string.IsNullOrEmpty(zoneArr[j]))
                                    {
                                        // Unlike in CIDOBJ, entries that do not fit are cleared
                                        // instead of passed over. "01KITCHEN" stores "KITCHEN".
                                        // "01" has only two characters and clears the description,
                                        // and an entry of 23 or more trimmed characters clears it
                                        // as well. "01   " is long enough but leaves nothing after
                                        // trimming, which rejects the line after the earlier zones
                                        // have been written.
                                        if (zoneArr[j].Trim().Length < 23 && zoneArr[j].Length > 2)
                                        {
                                            string desc = zoneArr[j].Substring(2, zoneArr[j].Length - 2).TrimStart(' ').Trim();
                                            if (!string.IsNullOrEmpty(desc))
                                            {
                                                SXS26new_iConfiguration.Instance.Zones[j].Description = desc;
                                            }
                                            else
                                            {
                                                return false;
                                            }
                                        }
                                        else
                                        {
                                            SXS26new_iConfiguration.Instance.Zones[j].Description = string.Empty;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                return false;
                            }
                        }
                        break;
                    case "CIDTAB":
                        // Entries follow the same rules as CIDOBJ, over exactly 40 codes and at
                        // most 41 parts, the last one empty after a trailing ';'. The part after
                        // the 4-character CID goes to Description.
                        if (SXS26new_iConfiguration.Instance.Codes != null && SXS26new_iConfiguration.Instance.Codes.Count == 40)
                        {
                            // Part j goes to Codes[j], so positions in the list are fixed.
                            // Skipping an entry needs an empty part between two ';', not a missing
                            // one.
                            string[] codeArr = values.Split(';');
                            if (codeArr.Length <= 41)
                            {
                                for (int j = 0; j < codeArr.Length; j++)
                                {
                                    if (!string.IsNullOrEmpty(codeArr[j]))
                                    {
                                        if (codeArr[j].Trim().Length < 15 && codeArr[j].Length > 4)
                                        {
                                            string cid = codeArr[j].Substring(0, 4).TrimStart(' ').Trim();
                                            string name = codeArr[j].Substring(4, codeArr[j].Length - 4).TrimStart(' ').Trim();
                                            if (!string.IsNullOrEmpty(cid) && !string.IsNullOrEmpty(name))
                                            {
                                                SXS26new_iConfiguration.Instance.Codes[j].CID = cid;
                                                SXS26new_iConfiguration.Instance.Codes[j].Description = name;
                                            }
                                            else
                                            {
                                                return false;
                                            }
                                        }
                                        else if (codeArr[j].Length < 5)
                                        {
                                            SXS26new_iConfiguration.Instance.Codes[j].CID = codeArr[j];
                                            SXS26new_iConfiguration.Instance.Codes[j].Description = string.Empty;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                return false;
                            }
                        }
                        break;
                    case "SENDSTAV":
                        // One character for each of the eight contacts. A longer value rejects the
                        // line before any mark is cleared.
                        if (values.Length <= 8)
                        {
                            if (SXS26new_iConfiguration.Instance.Contacts != null && SXS26new_iConfiguration.Instance.Contacts.Count == 8)
                            {
                                // Each digit from 1 to 8 sets SendState on Contacts[digit - 1].
                                // Every contact is cleared first, so one whose digit is missing
                                // ends unmarked. Duplicate digits do no harm. For example, "25"
                                // marks Contacts[1] and Contacts[4]. An empty value clears them
                                // all.
                                foreach (Contacts contact in SXS26new_iConfiguration.Instance.Contacts)
                                    contact.SendState = false;
                                for (int j = 0; j < values.Length; j++)
                                {
                                    char c = values[j];
                                    int index = -1;
                                    // A failed parse sets index to 0, not -1, so a non-digit such
                                    // as 'x' takes the same path as a '0'.
                                    int.TryParse(c.ToString(), out index);
                                    if (index <= 8 && index > 0)
                                    {
                                        SXS26new_iConfiguration.Instance.Contacts[index - 1].SendState = true;
                                    }
                                    else
                                    {
                                        // A '0' stops the scan and accepts the line with the marks
                                        // made so far: "30" marks Contacts[2] only. Since 1 to 8
                                        // are used and every other character counts as 0, only the
                                        // digit 9 rejects, and the clearing above has already
                                        // happened by then.
                                        if (index == 0) //vypnuto
                                        {
                                            return true;
                                        }
                                        else
                                        {
                                            return false;
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            return false;
                        }
                        break;
                    // The message here and the caller's key message both go to Log, and ret set to
                    // false makes the caller reject the line.
                    default:
                        SXS26new_iConfiguration.Instance.Log += string.Format("Nebyl rozpoznán klíč '{0}' v konfiguračním souboru.", key);
                        ret = false;
                        break;
                }
            }
            // ret stays true for every recognized key whose case ends in break. Each rejection
            // inside the switch returns false directly instead of setting ret.
            return ret;
        }

        /// <summary>
        /// Writes the shared settings as "KEY: value" lines in code page 1250, in a fixed order
        /// that LoadConfiguration can read back line by line. The list sections are written only
        /// when their lists have the sizes the loader checks for. Disposing the writer flushes and
        /// closes fs, so the stream is unusable afterwards. Nothing is caught here: a write failure
        /// throws to the caller, and otherwise the method returns true.
        /// </summary>
        public static bool SaveConfiguration(FileStream fs)
        {
            // Code page 1250 has no byte order mark, so the file starts directly with the VERZE
            // line, and a reload reads it with the loader's default encoding.
            using (StreamWriter fileWriter = new StreamWriter(fs, Encoding.GetEncoding(1250)))
            {
                // The loader accepts and ignores VERZE, so this line does not change anything on
                // reload.
                fileWriter.WriteLine("VERZE" + ": " + SXS26new_iConfiguration.Instance.VERZE);
                // The loader accepts this line only as eight digits starting with 9, with digits
                // from 0 to 3 in the last four positions.
                fileWriter.WriteLine("MODIFIKACE" + ": " + ParserExtension.GetModification());
                fileWriter.WriteLine("PIN" + ": " + SXS26new_iConfiguration.Instance.PIN);
                fileWriter.WriteLine("HESLO" + ": " + SXS26new_iConfiguration.Instance.HESLO);
                fileWriter.WriteLine("LANIPNET" + ": " + SXS26new_iConfiguration.Instance.LANIPNET);
                fileWriter.WriteLine("LANPORTNET" + ": " + SXS26new_iConfiguration.Instance.LANPORTNET);
                fileWriter.WriteLine("LANDHCP" + ": " + SXS26new_iConfiguration.Instance.LANDHCP);
                fileWriter.WriteLine("LANGATE" + ": " + SXS26new_iConfiguration.Instance.LANGATE);
                fileWriter.WriteLine("LANIPPCO" + ": " + SXS26new_iConfiguration.Instance.LANIPPCO);
                fileWriter.WriteLine("LANPORTPCO" + ": " + SXS26new_iConfiguration.Instance.LANPORTPCO);
                fileWriter.WriteLine("LANUDR" + ": " + SXS26new_iConfiguration.Instance.LANUDR);
                fileWriter.WriteLine("LANWAIT" + ": " + SXS26new_iConfiguration.Instance.LANWAIT);
                fileWriter.WriteLine("LANZALUDRZ" + ": " + SXS26new_iConfiguration.Instance.LANZALUDRZ);
                fileWriter.WriteLine("IDCISLO" + ": " + SXS26new_iConfiguration.Instance.IDCISLO);
                // The enum is written as its integer value, which is what the loader parses and
                // casts back.
                fileWriter.WriteLine("LANNETMASK" + ": " + (int)SXS26new_iConfiguration.Instance.LANNETMASK);
                fileWriter.WriteLine("LANZTRATA" + ": " + SXS26new_iConfiguration.Instance.LANZTRATA);
                fileWriter.WriteLine("APN" + ": " + SXS26new_iConfiguration.Instance.APN);
                fileWriter.WriteLine("IPADR1" + ": " + SXS26new_iConfiguration.Instance.IPADR1);
                fileWriter.WriteLine("OBJEKT1" + ": " + SXS26new_iConfiguration.Instance.OBJEKT1);
                fileWriter.WriteLine("UDRZ" + ": " + SXS26new_iConfiguration.Instance.UDRZ);
                fileWriter.WriteLine("GPRSZALUDRZ" + ": " + SXS26new_iConfiguration.Instance.GPRSZALUDRZ);
                fileWriter.WriteLine("CISLO1" + ": " + SXS26new_iConfiguration.Instance.CISLO1);
                fileWriter.WriteLine("SIT1" + ": " + SXS26new_iConfiguration.Instance.SIT1);
                fileWriter.WriteLine("ADRESA1" + ": " + SXS26new_iConfiguration.Instance.ADRESA1);
                // The loader expects at most four characters here, with an optional leading '#'
                // that sets NOSENDINFO.
                fileWriter.WriteLine("TEST" + ": " + ParserExtension.GetTest());
                fileWriter.WriteLine("SMSZALUDRZ" + ": " + SXS26new_iConfiguration.Instance.SMSZALUDRZ);
                // Only Inputs[0] to Inputs[4] get lines, so Inputs[5] is never saved.
                if (SXS26new_iConfiguration.Instance.Inputs != null && SXS26new_iConfiguration.Instance.Inputs.Count == 6)
                {
                    if (!string.IsNullOrEmpty(SXS26new_iConfiguration.Instance.Inputs[0].Name))
                    {
                        // The name is upper-cased and joined to the marker with '=', and the
                        // loader takes the name from index 6 of the key. A null or empty name
                        // writes the bare marker instead, which reloads as an empty name.
                        fileWriter.WriteLine("+DIN1=" + SXS26new_iConfiguration.Instance.Inputs[0].Name.ToUpper() + ": " + ParserExtension.GetDin(SXS26new_iConfiguration.Instance.Inputs[0]));
                    }
                    else
                    {
                        fileWriter.WriteLine("+DIN1" + ": " + ParserExtension.GetDin(SXS26new_iConfiguration.Instance.Inputs[0]));
                    }

                    if (!string.IsNullOrEmpty(SXS26new_iConfiguration.Instance.Inputs[1].Name))
                    {
                        fileWriter.WriteLine("+DIN2=" + SXS26new_iConfiguration.Instance.Inputs[1].Name.ToUpper() + ": " + ParserExtension.GetDin(SXS26new_iConfiguration.Instance.Inputs[1]));
                    }
                    else
                    {
                        fileWriter.WriteLine("+DIN2" + ": " + ParserExtension.GetDin(SXS26new_iConfiguration.Instance.Inputs[1]));
                    }

                    if (!string.IsNullOrEmpty(SXS26new_iConfiguration.Instance.Inputs[2].Name))
                    {
                        fileWriter.WriteLine("+DIN3=" + SXS26new_iConfiguration.Instance.Inputs[2].Name.ToUpper() + ": " + ParserExtension.GetDin(SXS26new_iConfiguration.Instance.Inputs[2]));
                    }
                    else
                    {
                        fileWriter.WriteLine("+DIN3" + ": " + ParserExtension.GetDin(SXS26new_iConfiguration.Instance.Inputs[2]));
                    }

                    if (!string.IsNullOrEmpty(SXS26new_iConfiguration.Instance.Inputs[3].Name))
                    {
                        fileWriter.WriteLine("+DIN4=" + SXS26new_iConfiguration.Instance.Inputs[3].Name.ToUpper() + ": " + ParserExtension.GetDin(SXS26new_iConfiguration.Instance.Inputs[3]));
                    }
                    else
                    {
                        fileWriter.WriteLine("+DIN4" + ": " + ParserExtension.GetDin(SXS26new_iConfiguration.Instance.Inputs[3]));
                    }

                    if (!string.IsNullOrEmpty(SXS26new_iConfiguration.Instance.Inputs[4].Name))
                    {
                        fileWriter.WriteLine("+DIN5=" + SXS26new_iConfiguration.Instance.Inputs[4].Name.ToUpper() + ": " + ParserExtension.GetDin(SXS26new_iConfiguration.Instance.Inputs[4]));
                    }
                    else
                    {
                        fileWriter.WriteLine("+DIN5" + ": " + ParserExtension.GetDin(SXS26new_iConfiguration.Instance.Inputs[4]));
                    }
                }

                if (SXS26new_iConfiguration.Instance.Outputs != null && SXS26new_iConfiguration.Instance.Outputs.Count == 2)
                {
                    if (!string.IsNullOrEmpty(SXS26new_iConfiguration.Instance.Outputs[0].Name))
                    {
                        // The same pattern as the inputs. Here the loader takes the name from
                        // index 9, just past "+VYSTUP1=".
                        fileWriter.WriteLine("+VYSTUP1=" + SXS26new_iConfiguration.Instance.Outputs[0].Name.ToUpper() + ": " + ParserExtension.GetOutput(SXS26new_iConfiguration.Instance.Outputs[0]));
                    }
                    else
                    {
                        fileWriter.WriteLine("+VYSTUP1" + ": " + ParserExtension.GetOutput(SXS26new_iConfiguration.Instance.Outputs[0]));
                    }

                    if (!string.IsNullOrEmpty(SXS26new_iConfiguration.Instance.Outputs[1].Name))
                    {
                        fileWriter.WriteLine("+VYSTUP2=" + SXS26new_iConfiguration.Instance.Outputs[1].Name.ToUpper() + ": " + ParserExtension.GetOutput(SXS26new_iConfiguration.Instance.Outputs[1]));
                    }
                    else
                    {
                        fileWriter.WriteLine("+VYSTUP2" + ": " + ParserExtension.GetOutput(SXS26new_iConfiguration.Instance.Outputs[1]));
                    }
                }
                // Written as stored. The loader rejects either line if its value is longer than 15
                // characters.
                fileWriter.WriteLine("PAPPRJM" + ": " + SXS26new_iConfiguration.Instance.PAPPRJM);
                fileWriter.WriteLine("PAPHESL" + ": " + SXS26new_iConfiguration.Instance.PAPHESL);
                if (SXS26new_iConfiguration.Instance.Contacts != null && SXS26new_iConfiguration.Instance.Contacts.Count == 8)
                {
                    // The CISLO number comes from each contact's Number plus one, not from its
                    // position in the list. With Number equal to position plus one, Contacts[0]
                    // writes CISLO2, which the loader maps back to Contacts[0].
                    foreach (Contacts item in SXS26new_iConfiguration.Instance.Contacts)
                    {
                        fileWriter.WriteLine("CISLO" + (item.Number + 1) + ": " + item.Name);
                    }
                }
                if (SXS26new_iConfiguration.Instance.Contacts != null && SXS26new_iConfiguration.Instance.Contacts.Count == 8)
                {
                    // These lines use Number as it is: Contacts[0] with Number 1 writes C1S, C1I
                    // and C1O. The three lines are grouped by contact, not by letter.
                    foreach (Contacts item in SXS26new_iConfiguration.Instance.Contacts)
                    {
                        fileWriter.WriteLine("C" + item.Number + "S" + ": " + item.SelectedSMS);
                        fileWriter.WriteLine("C" + item.Number + "I" + ": " + item.SelectedInputs);
                        fileWriter.WriteLine("C" + item.Number + "O" + ": " + item.SelectedObjects);
                    }
                }
                // A missing or wrongly sized list leaves its line out of the file, so a reload
                // keeps whatever that list held before.
                if (SXS26new_iConfiguration.Instance.Objects != null && SXS26new_iConfiguration.Instance.Objects.Count == 8)
                {
                    fileWriter.WriteLine("CIDOBJ" + ": " + ParserExtension.GetObjects());
                }
                if (SXS26new_iConfiguration.Instance.Zones != null && SXS26new_iConfiguration.Instance.Zones.Count == 48)
                {
                    fileWriter.WriteLine("CIDZONE" + ": " + ParserExtension.GetZones());
                }
                if (SXS26new_iConfiguration.Instance.Codes != null && SXS26new_iConfiguration.Instance.Codes.Count == 40)
                {
                    fileWriter.WriteLine("CIDTAB" + ": " + ParserExtension.GetCodes());
                }
                if (SXS26new_iConfiguration.Instance.Contacts != null && SXS26new_iConfiguration.Instance.Contacts.Count == 8)
                {
                    // On reload the loader clears every mark and sets one for each digit from 1 to
                    // 8, so the whole send state is replaced.
                    fileWriter.WriteLine("SENDSTAV" + ": " + ParserExtension.GetSendStav());
                }
            }

            // Reached only when every write succeeded, because failures throw instead of returning
            // false.
            return true;
        }

        /// <summary>
        /// Builds the line for one setting in the quoted form KEY "value", which ParsingData reads
        /// back. Indexes 1 to 70 follow the order of SaveConfiguration without VERZE, and any other
        /// index returns false with an empty result. When a list section's list is missing or has
        /// the wrong size, the result stays empty while the method still returns true.
        /// </summary>
        public static bool GenerateCfgProperty(int index, out string result)
        {
            result = string.Empty;
            // The cases run from 1 to 70 without gaps, so stepping the index upward from 1 reaches
            // every line before the first false.
            switch (index)
            {
                case 1:
                    // The value inside the quotes is the same text that SaveConfiguration writes
                    // after "MODIFIKACE: ".
                    result = "MODIFIKACE" + " \"" + ParserExtension.GetModification() + "\"";
                    break;
                case 2:
                    // Example: with PIN 42, result is PIN "42". ParsingData turns the space and
                    // quote into ':' and drops the last quote, which gives PIN:42.
                    result = "PIN" + " \"" + SXS26new_iConfiguration.Instance.PIN + "\"";
                    break;
                case 3:
                    result = "HESLO" + " \"" + SXS26new_iConfiguration.Instance.HESLO + "\"";
                    break;
                case 4:
                    result = "LANIPNET" + " \"" + SXS26new_iConfiguration.Instance.LANIPNET + "\"";
                    break;
                case 5:
                    result = "LANPORTNET" + " \"" + SXS26new_iConfiguration.Instance.LANPORTNET + "\"";
                    break;
                case 6:
                    result = "LANDHCP" + " \"" + SXS26new_iConfiguration.Instance.LANDHCP + "\"";
                    break;
                case 7:
                    result = "LANGATE" + " \"" + SXS26new_iConfiguration.Instance.LANGATE + "\"";
                    break;
                case 8:
                    result = "LANIPPCO" + " \"" + SXS26new_iConfiguration.Instance.LANIPPCO + "\"";
                    break;
                case 9:
                    result = "LANPORTPCO" + " \"" + SXS26new_iConfiguration.Instance.LANPORTPCO + "\"";
                    break;
                case 10:
                    result = "LANUDR" + " \"" + SXS26new_iConfiguration.Instance.LANUDR + "\"";
                    break;
                case 11:
                    result = "LANWAIT" + " \"" + SXS26new_iConfiguration.Instance.LANWAIT + "\"";
                    break;
                case 12:
                    result = "LANZALUDRZ" + " \"" + SXS26new_iConfiguration.Instance.LANZALUDRZ + "\"";
                    break;
                case 13:
                    result = "IDCISLO" + " \"" + SXS26new_iConfiguration.Instance.IDCISLO + "\"";
                    break;
                case 14:
                    // Written in integer form, matching the loader's parse and cast.
                    result = "LANNETMASK" + " \"" + (int)SXS26new_iConfiguration.Instance.LANNETMASK + "\"";
                    break;
                case 15:
                    result = "LANZTRATA" + " \"" + SXS26new_iConfiguration.Instance.LANZTRATA + "\"";
                    break;
                case 16:
                    result = "APN" + " \"" + SXS26new_iConfiguration.Instance.APN + "\"";
                    break;
                case 17:
                    result = "IPADR1" + " \"" + SXS26new_iConfiguration.Instance.IPADR1 + "\"";
                    break;
                case 18:
                    result = "OBJEKT1" + " \"" + SXS26new_iConfiguration.Instance.OBJEKT1 + "\"";
                    break;
                case 19:
                    result = "UDRZ" + " \"" + SXS26new_iConfiguration.Instance.UDRZ + "\"";
                    break;
                case 20:
                    result = "GPRSZALUDRZ" + " \"" + SXS26new_iConfiguration.Instance.GPRSZALUDRZ + "\"";
                    break;
                case 21:
                    result = "CISLO1" + " \"" + SXS26new_iConfiguration.Instance.CISLO1 + "\"";
                    break;
                case 22:
                    result = "SIT1" + " \"" + SXS26new_iConfiguration.Instance.SIT1 + "\"";
                    break;
                case 23:
                    result = "ADRESA1" + " \"" + SXS26new_iConfiguration.Instance.ADRESA1 + "\"";
                    break;
                case 24:
                    // The same text from ParserExtension.GetTest that SaveConfiguration writes, so
                    // a leading '#' reaches ParsingData inside the quotes.
                    result = "TEST" + " \"" + ParserExtension.GetTest() + "\"";
                    break;
                case 25:
                    result = "SMSZALUDRZ" + " \"" + SXS26new_iConfiguration.Instance.SMSZALUDRZ + "\"";
                    break;
                case 26:
                    // Indexes 26 to 30 give Inputs[0] to Inputs[4]. When Inputs is null or not six
                    // entries long, these indexes give an empty result.
                    if (SXS26new_iConfiguration.Instance.Inputs != null && SXS26new_iConfiguration.Instance.Inputs.Count == 6)
                    {
                        if (!string.IsNullOrEmpty(SXS26new_iConfiguration.Instance.Inputs[0].Name))
                        {
                            // Example: an input named "Front gate" gives a line that starts
                            // +DIN1=FRONT GATE followed by the quoted value. ParsingData splits at
                            // the space before the first quote, so the name keeps its inner space
                            // and the key becomes "+DIN1=FRONT GATE".
                            result = "+DIN1=" + SXS26new_iConfiguration.Instance.Inputs[0].Name.ToUpper() + " \"" + ParserExtension.GetDin(SXS26new_iConfiguration.Instance.Inputs[0]) + "\"";
                        }
                        else
                        {
                            result = "+DIN1" + " \"" + ParserExtension.GetDin(SXS26new_iConfiguration.Instance.Inputs[0]) + "\"";
                        }
                    }
                    break;
                case 27:
                    if (SXS26new_iConfiguration.Instance.Inputs != null && SXS26new_iConfiguration.Instance.Inputs.Count == 6)
                    {
                        if (!string.IsNullOrEmpty(SXS26new_iConfiguration.Instance.Inputs[1].Name))
                        {
                            result = "+DIN2=" + SXS26new_iConfiguration.Instance.Inputs[1].Name.ToUpper() + " \"" + ParserExtension.GetDin(SXS26new_iConfiguration.Instance.Inputs[1]) + "\"";
                        }
                        else
                        {
                            result = "+DIN2" + " \"" + ParserExtension.GetDin(SXS26new_iConfiguration.Instance.Inputs[1]) + "\"";
                        }
                    }
                    break;
                case 28:
                    if (SXS26new_iConfiguration.Instance.Inputs != null && SXS26new_iConfiguration.Instance.Inputs.Count == 6)
                    {
                        if (!string.IsNullOrEmpty(SXS26new_iConfiguration.Instance.Inputs[2].Name))
                        {
                            result = "+DIN3=" + SXS26new_iConfiguration.Instance.Inputs[2].Name.ToUpper() + " \"" + ParserExtension.GetDin(SXS26new_iConfiguration.Instance.Inputs[2]) + "\"";
                        }
                        else
                        {
                            result = "+DIN3" + " \"" + ParserExtension.GetDin(SXS26new_iConfiguration.Instance.Inputs[2]) + "\"";
                        }
                    }
                    break;
                case 29:
                    if (SXS26new_iConfiguration.Instance.Inputs != null && SXS26new_iConfiguration.Instance.Inputs.Count == 6)
                    {
                        if (!string.IsNullOrEmpty(SXS26new_iConfiguration.Instance.Inputs[3].Name))
                        {
                            result = "+DIN4=" + SXS26new_iConfiguration.Instance.Inputs[3].Name.ToUpper() + " \"" + ParserExtension.GetDin(SXS26new_iConfiguration.Instance.Inputs[3]) + "\"";
                        }
                        else
                        {
                            result = "+DIN4" + " \"" + ParserExtension.GetDin(SXS26new_iConfiguration.Instance.Inputs[3]) + "\"";
                        }
                    }
                    break;
                case 30:
                    if (SXS26new_iConfiguration.Instance.Inputs != null && SXS26new_iConfiguration.Instance.Inputs.Count == 6)
                    {
                        if (!string.IsNullOrEmpty(SXS26new_iConfiguration.Instance.Inputs[4].Name))
                        {
                            result = "+DIN5=" + SXS26new_iConfiguration.Instance.Inputs[4].Name.ToUpper() + " \"" + ParserExtension.GetDin(SXS26new_iConfiguration.Instance.Inputs[4]) + "\"";
                        }
                        else
                        {
                            result = "+DIN5" + " \"" + ParserExtension.GetDin(SXS26new_iConfiguration.Instance.Inputs[4]) + "\"";
                        }
                    }
                    break;
                case 31:
                    // Indexes 31 and 32 give Outputs[0] and Outputs[1], in the same name format as
                    // the inputs.
                    if (SXS26new_iConfiguration.Instance.Outputs != null && SXS26new_iConfiguration.Instance.Outputs.Count == 2)
                    {
                        if (!string.IsNullOrEmpty(SXS26new_iConfiguration.Instance.Outputs[0].Name))
                        {
                            result = "+VYSTUP1=" + SXS26new_iConfiguration.Instance.Outputs[0].Name.ToUpper() + " \"" + ParserExtension.GetOutput(SXS26new_iConfiguration.Instance.Outputs[0]) + "\"";
                        }
                        else
                        {
                            result = "+VYSTUP1" + " \"" + ParserExtension.GetOutput(SXS26new_iConfiguration.Instance.Outputs[0]) + "\"";
                        }
                    }
                    break;
                case 32:
                    if (SXS26new_iConfiguration.Instance.Outputs != null && SXS26new_iConfiguration.Instance.Outputs.Count == 2)
                    {
                        if (!string.IsNullOrEmpty(SXS26new_iConfiguration.Instance.Outputs[1].Name))
                        {
                            result = "+VYSTUP2=" + SXS26new_iConfiguration.Instance.Outputs[1].Name.ToUpper() + " \"" + ParserExtension.GetOutput(SXS26new_iConfiguration.Instance.Outputs[1]) + "\"";
                        }
                        else
                        {
                            result = "+VYSTUP2" + " \"" + ParserExtension.GetOutput(SXS26new_iConfiguration.Instance.Outputs[1]) + "\"";
                        }
                    }
                    break;
                case 33:
                    result = "PAPPRJM" + " \"" + SXS26new_iConfiguration.Instance.PAPPRJM + "\"";
                    break;
                case 34:
                    result = "PAPHESL" + " \"" + SXS26new_iConfiguration.Instance.PAPHESL + "\"";
                    break;
                case 35:
                    // Indexes 35 to 42 give the CISLO lines of Contacts[0] to Contacts[7],
                    // numbered from each contact's Number plus one, as in SaveConfiguration.
                    if (SXS26new_iConfiguration.Instance.Contacts != null && SXS26new_iConfiguration.Instance.Contacts.Count == 8)
                    {
                        Contacts contact = SXS26new_iConfiguration.Instance.Contacts[0];
                        if (contact != null)
                        {
                            result = "CISLO" + (contact.Number + 1) + " \"" + contact.Name + "\"";
                        }
                    }
                    break;
                case 36:
                    if (SXS26new_iConfiguration.Instance.Contacts != null && SXS26new_iConfiguration.Instance.Contacts.Count == 8)
                    {
                        Contacts contact = SXS26new_iConfiguration.Instance.Contacts[1];
                        if (contact != null)
                        {
                            result = "CISLO" + (contact.Number + 1) + " \"" + contact.Name + "\"";
                        }
                    }
                    break;
                case 37:
                    if (SXS26new_iConfiguration.Instance.Contacts != null && SXS26new_iConfiguration.Instance.Contacts.Count == 8)
                    {
                        Contacts contact = SXS26new_iConfiguration.Instance.Contacts[2];
                        if (contact != null)
                        {
                            result = "CISLO" + (contact.Number + 1) + " \"" + contact.Name + "\"";
                        }
                    }
                    break;
                case 38:
                    if (SXS26new_iConfiguration.Instance.Contacts != null && SXS26new_iConfiguration.Instance.Contacts.Count == 8)
                    {
                        Contacts contact = SXS26new_iConfiguration.Instance.Contacts[3];
                        if (contact != null)
                        {
                            result = "CISLO" + (contact.Number + 1) + " \"" + contact.Name + "\"";
                        }
                    }
                    break;
                case 39:
                    if (SXS26new_iConfiguration.Instance.Contacts != null && SXS26new_iConfiguration.Instance.Contacts.Count == 8)
                    {
                        Contacts contact = SXS26new_iConfiguration.Instance.Contacts[4];
                        if (contact != null)
                        {
                            result = "CISLO" + (contact.Number + 1) + " \"" + contact.Name + "\"";
                        }
                    }
                    break;
                case 40:
                    if (SXS26new_iConfiguration.Instance.Contacts != null && SXS26new_iConfiguration.Instance.Contacts.Count == 8)
                    {
                        Contacts contact = SXS26new_iConfiguration.Instance.Contacts[5];
                        if (contact != null)
                        {
                            result = "CISLO" + (contact.Number + 1) + " \"" + contact.Name + "\"";
                        }
                    }
                    break;
                case 41:
                    if (SXS26new_iConfiguration.Instance.Contacts != null && SXS26new_iConfiguration.Instance.Contacts.Count == 8)
                    {
                        Contacts contact = SXS26new_iConfiguration.Instance.Contacts[6];
                        if (contact != null)
                        {
                            result = "CISLO" + (contact.Number + 1) + " \"" + contact.Name + "\"";
                        }
                    }
                    break;
                case 42:
                    if (SXS26new_iConfiguration.Instance.Contacts != null && SXS26new_iConfiguration.Instance.Contacts.Count == 8)
                    {
                        Contacts contact = SXS26new_iConfiguration.Instance.Contacts[7];
                        if (contact != null)
                        {
                            result = "CISLO" + (contact.Number + 1) + " \"" + contact.Name + "\"";
                        }
                    }
                    break;
                case 43:
                    if (SXS26new_iConfiguration.Instance.Contacts != null && SXS26new_iConfiguration.Instance.Contacts.Count == 8)
                    {
                        Contacts contact = SXS26new_iConfiguration.Instance.Contacts[0];
                        result = "C" + contact.Number + "S" + " \"" + contact.SelectedSMS + "\"";
                    }
                    break;
                case 44:
                    if (SXS26new_iConfiguration.Instance.Contacts != null && SXS26new_iConfiguration.Instance.Contacts.Count == 8)
                    {
                        Contacts contact = SXS26new_iConfiguration.Instance.Contacts[0];
                        result = "C" + contact.Number + "I" + " \"" + contact.SelectedInputs + "\"";
                    }
                    break;
                case 45:
                    if (SXS26new_iConfiguration.Instance.Contacts != null && SXS26new_iConfiguration.Instance.Contacts.Count == 8)
                    {
                        Contacts contact = SXS26new_iConfiguration.Instance.Contacts[0];
                        result = "C" + contact.Number + "O" + " \"" + contact.SelectedObjects + "\"";
                    }
                    break;
                case 46:
                    if (SXS26new_iConfiguration.Instance.Contacts != null && SXS26new_iConfiguration.Instance.Contacts.Count == 8)
                    {
                        Contacts contact = SXS26new_iConfiguration.Instance.Contacts[1];
                        result = "C" + contact.Number + "S" + " \"" + contact.SelectedSMS + "\"";
                    }
                    break;
                case 47:
                    if (SXS26new_iConfiguration.Instance.Contacts != null && SXS26new_iConfiguration.Instance.Contacts.Count == 8)
                    {
                        Contacts contact = SXS26new_iConfiguration.Instance.Contacts[1];
                        result = "C" + contact.Number + "I" + " \"" + contact.SelectedInputs + "\"";
                    }
                    break;
                case 48:
                    if (SXS26new_iConfiguration.Instance.Contacts != null && SXS26new_iConfiguration.Instance.Contacts.Count == 8)
                    {
                        Contacts contact = SXS26new_iConfiguration.Instance.Contacts[1];
                        result = "C" + contact.Number + "O" + " \"" + contact.SelectedObjects + "\"";
                    }
                    break;
                case 49:
                    if (SXS26new_iConfiguration.Instance.Contacts != null && SXS26new_iConfiguration.Instance.Contacts.Count == 8)
                    {
                        Contacts contact = SXS26new_iConfiguration.Instance.Contacts[2];
                        result = "C" + contact.Number + "S" + " \"" + contact.SelectedSMS + "\"";
                    }
                    break;
                case 50:
                    if (SXS26new_iConfiguration.Instance.Contacts != null && SXS26new_iConfiguration.Instance.Contacts.Count == 8)
                    {
                        Contacts contact = SXS26new_iConfiguration.Instance.Contacts[2];
                        result = "C" + contact.Number + "I" + " \"" + contact.SelectedInputs + "\"";
                    }
                    break;
                case 51:
                    if (SXS26new_iConfiguration.Instance.Contacts != null && SXS26new_iConfiguration.Instance.Contacts.Count == 8)
                    {
                        Contacts contact = SXS26new_iConfiguration.Instance.Contacts[2];
                        result = "C" + contact.Number + "O" + " \"" + contact.SelectedObjects + "\"";
                    }
                    break;
                case 52:
                    if (SXS26new_iConfiguration.Instance.Contacts != null && SXS26new_iConfiguration.Instance.Contacts.Count == 8)
                    {
                        Contacts contact = SXS26new_iConfiguration.Instance.Contacts[3];
                        result = "C" + contact.Number + "S" + " \"" + contact.SelectedSMS + "\"";
                    }
                    break;
                case 53:
                    if (SXS26new_iConfiguration.Instance.Contacts != null && SXS26new_iConfiguration.Instance.Contacts.Count == 8)
                    {
                        Contacts contact = SXS26new_iConfiguration.Instance.Contacts[3];
                        result = "C" + contact.Number + "I" + " \"" + contact.SelectedInputs + "\"";
                    }
                    break;
                case 54:
                    if (SXS26new_iConfiguration.Instance.Contacts != null && SXS26new_iConfiguration.Instance.Contacts.Count == 8)
                    {
                        Contacts contact = SXS26new_iConfiguration.Instance.Contacts[3];
                        result = "C" + contact.Number + "O" + " \"" + contact.SelectedObjects + "\"";
                    }
                    break;
                case 55:
                    if (SXS26new_iConfiguration.Instance.Contacts != null && SXS26new_iConfiguration.Instance.Contacts.Count == 8)
                    {
                        Contacts contact = SXS26new_iConfiguration.Instance.Contacts[4];
                        result = "C" + contact.Number + "S" + " \"" + contact.SelectedSMS + "\"";
                    }
                    break;
                case 56:
                    if (SXS26new_iConfiguration.Instance.Contacts != null && SXS26new_iConfiguration.Instance.Contacts.Count == 8)
                    {
                        Contacts contact = SXS26new_iConfiguration.Instance.Contacts[4];
                        result = "C" + contact.Number + "I" + " \"" + contact.SelectedInputs + "\"";
                    }
                    break;
                case 57:
                    if (SXS26new_iConfiguration.Instance.Contacts != null && SXS26new_iConfiguration.Instance.Contacts.Count == 8)
                    {
                        Contacts contact = SXS26new_iConfiguration.Instance.Contacts[4];
                        result = "C" + contact.Number + "O" + " \"" + contact.SelectedObjects + "\"";
                    }
                    break;
                case 58:
                    if (SXS26new_iConfiguration.Instance.Contacts != null && SXS26new_iConfiguration.Instance.Contacts.Count == 8)
                    {
                        Contacts contact = SXS26new_iConfiguration.Instance.Contacts[5];
                        result = "C" + contact.Number + "S" + " \"" + contact.SelectedSMS + "\"";
                    }
                    break;
                case 59:
                    if (SXS26new_iConfiguration.Instance.Contacts != null && SXS26new_iConfiguration.Instance.Contacts.Count == 8)
                    {
                        Contacts contact = SXS26new_iConfiguration.Instance.Contacts[5];
                        result = "C" + contact.Number + "I" + " \"" + contact.SelectedInputs + "\"";
                    }
                    break;
                case 60:
                    if (SXS26new_iConfiguration.Instance.Contacts != null && SXS26new_iConfiguration.Instance.Contacts.Count == 8)
                    {
                        Contacts contact = SXS26new_iConfiguration.Instance.Contacts[5];
                        result = "C" + contact.Number + "O" + " \"" + contact.SelectedObjects + "\"";
                    }
                    break;
                case 61:
                    if (SXS26new_iConfiguration.Instance.Contacts != null && SXS26new_iConfiguration.Instance.Contacts.Count == 8)
                    {
                        Contacts contact = SXS26new_iConfiguration.Instance.Contacts[6];
                        result = "C" + contact.Number + "S" + " \"" + contact.SelectedSMS + "\"";
                    }
                    break;
                case 62:
                    if (SXS26new_iConfiguration.Instance.Contacts != null && SXS26new_iConfiguration.Instance.Contacts.Count == 8)
                    {
                        Contacts contact = SXS26new_iConfiguration.Instance.Contacts[6];
                        result = "C" + contact.Number + "I" + " \"" + contact.SelectedInputs + "\"";
                    }
                    break;
                case 63:
                    if (SXS26new_iConfiguration.Instance.Contacts != null && SXS26new_iConfiguration.Instance.Contacts.Count == 8)
                    {
                        Contacts contact = SXS26new_iConfiguration.Instance.Contacts[6];
                        result = "C" + contact.Number + "O" + " \"" + contact.SelectedObjects + "\"";
                    }
                    break;
                case 64:
                    if (SXS26new_iConfiguration.Instance.Contacts != null && SXS26new_iConfiguration.Instance.Contacts.Count == 8)
                    {
                        Contacts contact = SXS26new_iConfiguration.Instance.Contacts[7];
                        result = "C" + contact.Number + "S" + " \"" + contact.SelectedSMS + "\"";
                    }
                    break;
                case 65:
                    if (SXS26new_iConfiguration.Instance.Contacts != null && SXS26new_iConfiguration.Instance.Contacts.Count == 8)
                    {
                        Contacts contact = SXS26new_iConfiguration.Instance.Contacts[7];
                        result = "C" + contact.Number + "I" + " \"" + contact.SelectedInputs + "\"";
                    }
                    break;
                case 66:
                    if (SXS26new_iConfiguration.Instance.Contacts != null && SXS26new_iConfiguration.Instance.Contacts.Count == 8)
                    {
                        Contacts contact = SXS26new_iConfiguration.Instance.Contacts[7];
                        result = "C" + contact.Number + "O" + " \"" + contact.SelectedObjects + "\"";
                    }
                    break;
                // Indexes 67 to 70 give the list lines, under the same size conditions that
                // SaveConfiguration uses.
                case 67:
                    if (SXS26new_iConfiguration.Instance.Objects != null && SXS26new_iConfiguration.Instance.Objects.Count == 8)
                    {
                        result = "CIDOBJ" + " \"" + ParserExtension.GetObjects() + "\"";
                    }
                    break;
                case 68:
                    if (SXS26new_iConfiguration.Instance.Zones != null && SXS26new_iConfiguration.Instance.Zones.Count == 48)
                    {
                        result = "CIDZONE" + " \"" + ParserExtension.GetZones() + "\"";
                    }
                    break;
                case 69:
                    if (SXS26new_iConfiguration.Instance.Codes != null && SXS26new_iConfiguration.Instance.Codes.Count == 40)
                    {
                        result = "CIDTAB" + " \"" + ParserExtension.GetCodes() + "\"";
                    }
                    break;
                case 70:
                    if (SXS26new_iConfiguration.Instance.Contacts != null && SXS26new_iConfiguration.Instance.Contacts.Count == 8)
                    {
                        result = "SENDSTAV" + " \"" + ParserExtension.GetSendStav() + "\"";
                    }
                    break;

                // Index 0, negative numbers and numbers above 70 end here, with result still
                // empty.
                default:
                    return false;
            }

            // Also reached for valid indexes whose list was missing, so a true result can come
            // with an empty string.
            return true;
        }

        /// <summary>
        /// Reads a comma-separated input definition. Each part must parse as an integer, except
        /// that position 1 may also be PGM1 or PGM2, stored as 1 and 2, and position 4 may be S or
        /// M, stored as 0 and 1. Only positions 0 and 1 reach the input, as State and
        /// ProgramOutput, and missing positions count as 0. Example: "1,PGM2,0,5,M" sets State 1
        /// and ProgramOutput 2, while "3" sets State 3 and ProgramOutput 0.
        /// </summary>
        static bool ParserInput(string input, Inputs inputObj)
        {
            int[] inputItms = new int[6];
            // An empty value still splits into one empty part, which fails TryParse and rejects
            // the line. Parts are not trimmed: in "1, PGM2" the second part is " PGM2", which
            // misses the word match and fails the parse, while "1, 2" passes because int.TryParse
            // allows white space around a number.
            string[] splitValues = input.Split(',');
            if (splitValues != null && splitValues.Length > 0)
            {
                int itm = 0;
                for (int i = 0; i < splitValues.Length; i++)
                {
                    // The word matches are exact and case-sensitive, and each applies only at its
                    // own position, so "pgm1" or a "PGM1" at position 0 rejects the line.
                    if (i == 1 && splitValues[i] == "PGM1")
                    {
                        inputItms[i] = 1;
                    }
                    else if (i == 1 && splitValues[i] == "PGM2")
                    {
                        inputItms[i] = 2;
                    }
                    else if (i == 4 && splitValues[i] == "S")
                    {
                        inputItms[i] = 0;
                    }
                    else if (i == 4 && splitValues[i] == "M")
                    {
                        inputItms[i] = 1;
                    }
                    else
                    {
                        if (int.TryParse(splitValues[i], out itm))
                        {
                            inputItms[i] = itm;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
                // With a null inputObj the parts are still checked, nothing is stored, and the
                // method returns true.
                if (inputObj != null)
                {
                    inputObj.State = inputItms[0];
                    inputObj.ProgramOutput = inputItms[1];
                }
            }
            else
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Maps exactly three texts to an output's State: "1" gives 2, "#1" gives 0 and "&amp;1"
        /// gives 1. Anything else, including an empty value, returns false without changing State.
        /// The match is exact, so "2" and "# 1" both fail.
        /// </summary>
        static bool ParserOutput(string str, Outputs outputObj)
        {
            if (str != null && str.Length > 0)
            {
                if (str == "1")
                {
                    outputObj.State = 2;//střídání
                }
                else if (str == "#1")
                {
                    outputObj.State = 0;//impuls
                }
                else if (str == "&1")
                {
                    outputObj.State = 1;//polohový
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
            return true;
        }
    }
}
