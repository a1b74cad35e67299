/*
 * Converts the device settings held in SXS26newConfiguration.Instance to and from two text forms:
 * file lines written as KEY: value, and property lines written as KEY "value". LoadConfiguration
 * passes each line of a stream to ParsingString, while ParsingData takes one property line per
 * call. Both split the line at its first colon and pass the upper-cased key and its value to
 * SetValuesByKey. That method checks length or format, stores the value, and hands input and
 * output lines to ParserInput and ParserOutput. SaveConfiguration and GenerateCfgProperty go the
 * other way, reading the same shared instance and using ParserExtension for the composite values.
 * Failures are appended to the instance's Log text and reported as false, and nothing is rolled
 * back, so fields set before a failing line or digit keep their new values.
 */
using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using System.Windows;
using static Miviro.UniConfig.Enums;

namespace Miviro.UniConfig.Configs.SXS26new
{
    /// <summary>
    /// Holds no state of its own: every method reads or writes the single
    /// SXS26newConfiguration.Instance. Loading a file over an existing configuration therefore
    /// replaces only the fields its lines name and leaves every other field as it was.
    /// </summary>
    public static class TxtParserConfiguration
    {
        /// <summary>
        /// Metoda nacte konfiguraci ze streamu a zaparsuje ji po radcich.
        /// </summary>
        /// <returns></returns>
        public static bool LoadConfiguration(Stream stream)
        {
            // A null stream returns false at once, without logging anything and without touching
            // the configuration.
            if (stream != null)
            {
                try
                {
                    // The reader decodes Windows code page 1250 unless a byte order mark at the
                    // start of the stream names another encoding, because the third argument turns
                    // on byte order mark detection. SaveConfiguration writes the same code page,
                    // so characters in names and descriptions read back as they were written.
                    using (StreamReader sr = new StreamReader(stream, Encoding.GetEncoding(1250), true))
                    {
                        // Peek returns -1 at the end of the stream. An empty stream therefore
                        // skips the loop and returns true with nothing changed.
                        while (sr.Peek() >= 0)
                        {
                            // The first line that fails stops the load: the remaining lines are
                            // never read and the method returns false, while lines before it have
                            // already been stored. A blank line also counts as a failure, because
                            // ParsingString returns false for an empty string. A file with an
                            // empty line in the middle therefore loads only up to that line.
                            if (ParsingString(sr.ReadLine()) == false) //zaparsovani stringu
                                return false;
                        }
                        return true;
                    }
                }
                catch (Exception ex)
                {
                    // Any exception thrown while reading or decoding is appended to Log with its
                    // full text, and control falls through to the final return false. Exceptions
                    // from a single line are caught inside ParsingString and never reach this
                    // handler.
                    SXS26newConfiguration.Instance.Log += string.Format("Chyba při čtení konfigurace: '{0}'", ex.ToString());
                }
                finally
                {
                    // The stream is closed on every path, success and failure alike, so the caller
                    // cannot read or rewind it again after loading.
                    stream.Close();
                }
            }

            // Reached only for a null stream or after an exception has been logged.
            return false;
        }

        /// <summary>
        /// Metoda zaparsuje textovej radek z config souboru
        /// </summary>
        /// <param name="line"></param>
        /// <returns></returns>
        private static bool ParsingString(string line)
        {
            // chyba - false
            try
            {
                // Null or empty lines skip to the final return false, so LoadConfiguration treats
                // them as a failed line.
                if (string.IsNullOrEmpty(line) == false)
                {
                    // Only the first colon splits the line, so any later colons stay in the value:
                    // "APN: a:b" gives key APN and value "a:b". With no colon, IndexOf returns -1
                    // and Substring throws ArgumentOutOfRangeException. The catch below logs that
                    // exception and returns false.
                    int count = line.IndexOf(':');
                    string key = line.Substring(0, count).Trim();
                    // At this point values still starts with the colon itself, so "PIN: 1234"
                    // gives ": 1234".
                    string values = line.Substring(count, line.Length - count);
                    // A value that is only the colon, with length 1, becomes empty. Otherwise the
                    // colon is dropped and the rest trimmed, so ": 1234" becomes "1234". Only the
                    // key is upper-cased later, and the value keeps its case. That matters for the
                    // PGM1, PGM2, S and M tokens in input lines, which must already be in
                    // capitals.
                    if (string.IsNullOrEmpty(values) == false && values.Length > 1)
                    {
                        values = values.Substring(1, values.Length - 1).TrimStart(' ').Trim();
                    }
                    else values = string.Empty;

                    // A line that starts with a colon has an empty key and falls through to return
                    // false without any log entry.
                    if (string.IsNullOrEmpty(key) == false)
                    {
                        // Upper-casing makes keys case-insensitive, so "pin: 5" and "PIN: 5" reach
                        // the same case. Input and output names carried inside the key are
                        // upper-cased with it, so they are stored in capitals.
                        bool parsingResult = SetValuesByKey(key.ToUpper(), values);
                        if (parsingResult == false)
                        {
                            // Adds a log entry naming the key. An unrecognised key has already
                            // been logged by the default case of SetValuesByKey, so it appears
                            // twice in Log.
                            SXS26newConfiguration.Instance.Log += string.Format("Chyba při čtení konfigurace: - klíč '{0}'", key.ToUpper());
                        }
                        return parsingResult;
                    }
                }
            }
            catch (Exception e)
            {
                SXS26newConfiguration.Instance.Log += string.Format("Chyba při čtení konfigurace: '{0}'", e.ToString());
                return false;
            }
            // Reached for null or empty lines and for keys that trim to nothing.
            return false;
        }

        /// <summary>
        /// Metoda zaparsuje textovej radek objektu,zony,kodu
        /// </summary>
        /// <param name="line"></param>
        /// <returns></returns>
        public static bool ParsingData(string line)
        {
            // chyba - false
            try
            {
                if (string.IsNullOrEmpty(line) == false)
                {
                    // Turns the property form made by GenerateCfgProperty back into the file form
                    // before the same split that ParsingString uses. For PIN "1234", the space and
                    // quote become a colon, giving PIN:1234", and the closing quote is then
                    // removed, leaving PIN:1234. Every quote is removed, so a value cannot carry a
                    // literal quote. A value containing a space followed by a quote gains an extra
                    // colon, as in APN "a "b" turning into APN:a:b, and that colon stays in the
                    // value.
                    line = line.Replace(" \"", ":");
                    line = line.Replace("\"", "");

                    // From here the steps match ParsingString: the first colon separates key from
                    // value, a missing colon throws into the catch below, and a value that is only
                    // the colon becomes empty. A named input line such as +DIN1=GATE "1,0" has
                    // become +DIN1=GATE:1,0 and splits into key +DIN1=GATE and value 1,0.
                    int count = line.IndexOf(':');
                    string key = line.Substring(0, count).Trim();
                    string values = line.Substring(count, line.Length - count);
                    if (string.IsNullOrEmpty(values) == false && values.Length > 1)
                    {
                        values = values.Substring(1, values.Length - 1).TrimStart(' ').Trim();
                    }
                    else values = string.Empty;

                    if (string.IsNullOrEmpty(key) == false)
                    {
                        // The method handles a single line per call and is public, so the caller
                        // decides whether to go on after a false result; nothing here stops later
                        // lines.
                        bool parsingResult = SetValuesByKey(key.ToUpper(), values);
                        if (parsingResult == false)
                        {
                            SXS26newConfiguration.Instance.Log += string.Format("Chyba při čtení konfigurace: - klíč '{0}'", key.ToUpper());
                        }
                        return parsingResult;
                    }
                }
            }
            catch (Exception e)
            {
                SXS26newConfiguration.Instance.Log += string.Format("Chyba při čtení konfigurace: '{0}'", e.ToString());
                return false;
            }
            // Empty input returns false without logging, as in ParsingString.
            return false;
        }

        /// <summary>
        /// Metoda rozhodne podle klíče co s daty udelat
        /// </summary>
        /// <param name="key"></param>
        /// <param name="values"></param>
        /// <returns></returns>
        private static bool SetValuesByKey(string key, string values)
        {
            // Stays true for every recognised key. Cases reject bad values by returning false
            // directly, and only the default case sets this to false.
            bool result = true; // vše ok

            // An empty key skips all checks and returns true, although both callers already filter
            // out empty keys.
            if (string.IsNullOrEmpty(key) == false)
            {
                string name = string.Empty;
                string nameKey = string.Empty;
                bool isDin = false;
                bool isVystup = false;

                // Finds an input tag anywhere in the upper-cased key, so "+DIN1=GATE" matches
                // +DIN1. The tags are tested from +DIN1 to +DIN5, and the first one found wins.
                if (key.IndexOf("+DIN1") != -1)
                {
                    nameKey = "+DIN1";
                    isDin = true;
                }
                else if (key.IndexOf("+DIN2") != -1)
                {
                    nameKey = "+DIN2";
                    isDin = true;
                }
                else if (key.IndexOf("+DIN3") != -1)
                {
                    nameKey = "+DIN3";
                    isDin = true;
                }
                else if (key.IndexOf("+DIN4") != -1)
                {
                    nameKey = "+DIN4";
                    isDin = true;
                }
                else if (key.IndexOf("+DIN5") != -1)
                {
                    nameKey = "+DIN5";
                    isDin = true;
                }
                else
                {
                    isDin = false;
                }

                // Output tags are checked independently of input tags. For a key containing
                // neither, both flags stay false and the key reaches the switch unchanged.
                if (key.IndexOf("+VYSTUP1", 0, key.Length) != -1)
                {
                    nameKey = "+VYSTUP1";
                    isVystup = true;
                }
                else if (key.IndexOf("+VYSTUP2") != -1)
                {
                    nameKey = "+VYSTUP2";
                    isVystup = true;
                }
                else
                {
                    isVystup = false;
                }

                // Strips the input tag and the character after it from the key, leaving the name.
                // The extra 1 skips the '=' that SaveConfiguration and GenerateCfgProperty put
                // between tag and name. "+DIN1=GATE" gives offset 6, name "GATE" and key "+DIN1".
                // A bare "+DIN1" has length 5, fails the length test and keeps an empty name, so
                // the input case below clears any stored name.
                if (isDin && key.Length > 5)
                {
                    int length = nameKey.Length + 1;
                    name = key.Substring(length, key.Length - length).TrimStart(' ').Trim();
                    key = nameKey;
                }

                // The same stripping for outputs uses the eight-character tags: "+VYSTUP2=PUMP"
                // gives offset 9, name "PUMP" and key "+VYSTUP2".
                if (isVystup && key.Length > 8)
                {
                    int length = nameKey.Length + 1;
                    name = key.Substring(length, key.Length - length).TrimStart(' ').Trim();
                    key = nameKey;
                }


                // Keys are matched exactly after the tag stripping above. Extra text after any
                // other key, as in "PINX", therefore falls to the default case and fails the line.
                switch (key)
                {
                    // VERZE and UDRO are accepted and ignored. SaveConfiguration writes a VERZE
                    // line, and this case lets such a file load again without an unknown-key
                    // failure.
                    case "VERZE":
                        break;
                    case "UDRO":
                        break;
                    case "MODIFIKACE":
                        {
                            // MODIFIKACE must be exactly eight digits. Position 0 must be 8 or 9 and
                            // positions 1–3 are flags. Positions 4–7 are each 0–3 and fill the
                            // paths in reverse order. Example: "81102103" sets EZS and CRYPTED,
                            // SelectedPathBackup2 = 2, SelectedPathBackup1 = 1, SelectedPathMain =
                            // 0 and SelectedConnection = 3.
                            if (values.Length == 8)
                            {
                                // Digits are applied one at a time, so a failure partway leaves
                                // the earlier ones stored. "81109000" sets EZS and CRYPTED, clears
                                // CENTRAL, and then fails on the 9 at position 4. A character that
                                // is not a digit fails TryParse and returns false in the same way.
                                for (int i = 0; i < values.Length; i++)
                                {
                                    char c = values[i];
                                    int ic;
                                    if (int.TryParse(c.ToString(), out ic))
                                    {
                                        switch (i)
                                        {
                                            case 0: // ekonomicky limit 8 (ekonomicky rezim s centralou), 9 as this device writes it
                                                if (ic != 8 && ic != 9)
                                                    return false;
                                                break;

                                            case 1: // EZS 1
                                                {
                                                    // Only a 1 turns the flag on; any other digit turns
                                                    // it off. The same holds for CRYPTED and CENTRAL.
                                                    SXS26newConfiguration.Instance.EZS = ic == 1;
                                                }
                                                break;

                                            case 2: // crypted 1
                                                {
                                                    SXS26newConfiguration.Instance.CRYPTED = ic == 1;
                                                }
                                                break;

                                            case 3: // IP centrale 1
                                                {
                                                    SXS26newConfiguration.Instance.CENTRAL = ic == 1;
                                                }
                                                break;

                                            case 4:
                                                {
                                                    if (ic >= 0 && ic < 4)
                                                    {
                                                        SXS26newConfiguration.Instance.SelectedPathBackup2 = ic;
                                                    }
                                                    else
                                                        return false;
                                                }
                                                break;

                                            case 5:
                                                {
                                                    if (ic >= 0 && ic < 4)
                                                    {
                                                        SXS26newConfiguration.Instance.SelectedPathBackup1 = ic;
                                                    }
                                                    else
                                                        return false;
                                                }
                                                break;

                                            case 6:
                                                {
                                                    if (ic >= 0 && ic < 4)
                                                    {
                                                        SXS26newConfiguration.Instance.SelectedPathMain = ic;
                                                    }
                                                    else
                                                        return false;
                                                }
                                                break;

                                            case 7:
                                                {
                                                    if (ic >= 0 && ic < 4)
                                                    {
                                                        SXS26newConfiguration.Instance.SelectedConnection = ic;
                                                    }
                                                    else
                                                        return false;
                                                }
                                                break;
                                        }
                                    }
                                    else
                                        return false;
                                }
                            }
                            else
                                return false;
                        }
                        break;

                    case "HESLO":
                        // HESLO allows up to ten characters, an empty value included. The caller
                        // has already trimmed values, so this Trim changes nothing further.
                        if (values.Length <= 10)
                        {
                            string value = values.Trim();
                            SXS26newConfiguration.Instance.HESLO = value;
                        }
                        else return false;
                        break;

                    case "SERIAL":
                        {
                            // SERIAL is read as hexadecimal and stored as its decimal text, so
                            // "1F" becomes "31". HexNumber accepts no "0x" prefix. An unparsable
                            // value is not rejected, because TryParse leaves 0, so SerialNum
                            // becomes "0" and the line still succeeds. No SERIAL line is ever
                            // written back by SaveConfiguration or GenerateCfgProperty.
                            Int64 value = 0;
                            Int64.TryParse(values, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out value);
                            SXS26newConfiguration.Instance.SerialNum = value.ToString();
                        }
                        break;

                    case "PIN":
                        // A PIN of up to eight characters is stored as an int. An empty value is
                        // accepted as 0 because the length test short-circuits before TryParse.
                        // Leading zeros are lost, so "0042" is stored as 42 and saved back as 42.
                        if (values.Length <= 8)
                        {
                            int value = 0;
                            if (values.Length == 0 || int.TryParse(values, out value))
                            {
                                SXS26newConfiguration.Instance.PIN = value;
                            }
                            else return false;
                        }
                        else return false;
                        break;

                    case "LANIPNET":
                        {
                            // An address that fails to parse leaves the stored value unchanged,
                            // and the line still counts as a success. A parsed address is stored
                            // in the text form IPAddress.ToString produces, so the saved text can
                            // differ from what was read. LANIPPCO, LANGATE and IPADR1 behave the
                            // same way.
                            IPAddress address = null;
                            IPAddress.TryParse(values, out address);
                            if (address != null)
                            {
                                SXS26newConfiguration.Instance.LANIPNET = address.ToString();
                            }
                        }
                        break;

                    case "LANPORTNET":
                        {
                            int value = 0;
                            // Values longer than six characters are skipped without changing the
                            // port and without failing, because this length test has no else
                            // branch. An empty or non-numeric value within the limit fails the
                            // line. No port range is checked, so 999999 is stored as read.
                            // LANPORTPCO, LANUDR, LANWAIT, LANZALUDRZ, LANZTRATA, OBJEKT1, UDRZ,
                            // GPRSZALUDRZ, SIT1, ADRESA1 and SMSZALUDRZ follow this pattern with
                            // their own length limits.
                            if (values.Length <= 6)
                            {
                                if (int.TryParse(values, out value))
                                {
                                    SXS26newConfiguration.Instance.LANPORTNET = value;
                                }
                                else return false;
                            }
                        }
                        break;

                    case "LANDHCP":
                        // LANDHCP is kept as text of at most fifteen characters and, unlike
                        // LANIPNET, is not parsed as an address.
                        if (values.Length <= 15)
                        {
                            SXS26newConfiguration.Instance.LANDHCP = values;
                        }
                        else return false;
                        break;
                    case "LANIPPCO":
                        {
                            IPAddress address = null;
                            IPAddress.TryParse(values, out address);
                            if (address != null)
                            {
                                SXS26newConfiguration.Instance.LANIPPCO = address.ToString();
                            }
                        }
                        break;

                    case "LANPORTPCO":
                        {
                            int value = 0;
                            if (values.Length <= 6)
                            {
                                if (int.TryParse(values, out value))
                                {
                                    SXS26newConfiguration.Instance.LANPORTPCO = value;
                                }
                                else return false;
                            }
                        }
                        break;

                    case "LANUDR":
                        {
                            int value = 0;
                            // The three-character limit bounds accepted values to the range -99
                            // through 999. Longer values are skipped silently, and an empty value
                            // fails.
                            if (values.Length <= 3)
                            {
                                if (int.TryParse(values, out value))
                                {
                                    SXS26newConfiguration.Instance.LANUDR = value;
                                }
                                else return false;
                            }
                        }
                        break;

                    case "LANGATE":
                        {
                            IPAddress address = null;
                            IPAddress.TryParse(values, out address);
                            if (address != null)
                            {
                                SXS26newConfiguration.Instance.LANGATE = address.ToString();
                            }
                        }
                        break;

                    case "LANWAIT":
                        {
                            int value = 0;
                            if (values.Length <= 3)
                            {
                                if (int.TryParse(values, out value))
                                {
                                    SXS26newConfiguration.Instance.LANWAIT = value;
                                }
                                else return false;
                            }
                        }
                        break;

                    case "LANZALUDRZ":
                        {
                            int value = 0;
                            if (values.Length <= 3)
                            {
                                if (int.TryParse(values, out value))
                                {
                                    SXS26newConfiguration.Instance.LANZALUDRZ = value;
                                }
                                else return false;
                            }
                        }
                        break;

                    case "IDCISLO":
                        {
                            // IDCISLO is text, not a number: up to four characters kept as read,
                            // so leading zeros survive here, unlike in PIN.
                            if (values.Length <= 4)
                            {
                                SXS26newConfiguration.Instance.IDCISLO = values;
                            }
                            else
                                return false;
                        }
                        break;

                    case "LANNETMASK":
                        {
                            int value = 0;
                            // A one- or two-character integer is cast straight to SubnetMaskEnum,
                            // so any value from -9 to 99 is stored whether or not the enum defines
                            // a member for it. Saving writes the same integer back through the
                            // (int) cast.
                            if (values.Length <= 2)
                            {
                                if (int.TryParse(values, out value))
                                {
                                    SXS26newConfiguration.Instance.LANNETMASK = (SubnetMaskEnum)value;
                                }
                                else return false;
                            }
                        }
                        break;

                    case "LANZTRATA":
                        {
                            int value = 0;
                            if (values.Length <= 3)
                            {
                                if (int.TryParse(values, out value))
                                {
                                    SXS26newConfiguration.Instance.LANZTRATA = value;
                                }
                                else return false;
                            }
                        }
                        break;

                    case "APN":
                        // APN accepts up to twenty characters of text, an empty value included.
                        if (values.Length <= 20)
                        {
                            SXS26newConfiguration.Instance.APN = values;
                        }
                        else return false;
                        break;


                    case "IPADR1":
                        {
                            IPAddress address = null;
                            IPAddress.TryParse(values, out address);
                            if (address != null)
                            {
                                SXS26newConfiguration.Instance.IPADR1 = address.ToString();
                            }
                        }
                        break;

                    case "OBJEKT1":
                        {
                            int value = 0;
                            // Five characters allow values from -9999 to 99999. Longer values are
                            // skipped without failing.
                            if (values.Length <= 5)
                            {
                                if (int.TryParse(values, out value))
                                {
                                    SXS26newConfiguration.Instance.OBJEKT1 = value;
                                }
                                else return false;
                            }
                        }
                        break;

                    case "UDRZ":
                        {
                            int value = 0;
                            if (values.Length <= 3)
                            {
                                if (int.TryParse(values, out value))
                                {
                                    SXS26newConfiguration.Instance.UDRZ = value;
                                }
                                else return false;
                            }
                        }
                        break;

                    case "GPRSZALUDRZ":
                        {
                            int value = 0;
                            if (values.Length <= 3)
                            {
                                if (int.TryParse(values, out value))
                                {
                                    SXS26newConfiguration.Instance.GPRSZALUDRZ = value;
                                }
                                else return false;
                            }
                        }
                        break;

                    // CISLO1 is a setting of its own. The contact list is filled from CISLO2
                    // onward.
                    case "CISLO1":
                        {
                            if (values.Length <= 12)
                            {
                                SXS26newConfiguration.Instance.CISLO1 = values;
                            }
                            else
                                return false;
                        }
                        break;

                    case "SIT1":
                        {
                            int value = 0;
                            if (values.Length <= 3)
                            {
                                if (int.TryParse(values, out value))
                                {
                                    SXS26newConfiguration.Instance.SIT1 = value;
                                }
                                else return false;
                            }
                        }
                        break;

                    case "ADRESA1":
                        {
                            int value = 0;
                            if (values.Length <= 3)
                            {
                                if (int.TryParse(values, out value))
                                {
                                    SXS26newConfiguration.Instance.ADRESA1 = value;
                                }
                                else return false;
                            }
                        }
                        break;

                    case "TEST":
                        {
                            int value = 0;

                            // TEST allows four characters in total, the optional leading '#'
                            // included, so "#123" is the longest marked value.
                            if (values.Length <= 4)
                            {
                                // The IndexOf test comes first so that values[0] is never read on
                                // an empty string. A leading '#' sets NOSENDINFO and is removed
                                // before the number is parsed: "#30" gives NOSENDINFO true and
                                // TEST 30, while "30" clears NOSENDINFO. A '#' anywhere else
                                // leaves NOSENDINFO false, and the parse below then fails.
                                if (values.IndexOf('#') != -1 && values[0] == '#')
                                {
                                    values = values.Substring(1, values.Length - 1).TrimStart(' ').Trim();
                                    SXS26newConfiguration.Instance.NOSENDINFO = true;
                                }
                                else SXS26newConfiguration.Instance.NOSENDINFO = false;
                                // A value that is not a number leaves TEST as it was and still
                                // succeeds, although NOSENDINFO has already been updated. An empty
                                // value clears NOSENDINFO and keeps TEST.
                                if (int.TryParse(values, out value))
                                {
                                    SXS26newConfiguration.Instance.TEST = value;
                                }
                            }
                            else return false;
                        }
                        break;

                    case "SMSZALUDRZ":
                        {
                            int value = 0;
                            if (values.Length <= 3)
                            {
                                if (int.TryParse(values, out value))
                                {
                                    SXS26newConfiguration.Instance.SMSZALUDRZ = value;
                                }
                                else return false;
                            }
                        }
                        break;


                    case "+DIN1":
                        // Input lines apply only when the list holds exactly six items; otherwise
                        // the line is ignored and still succeeds. Only items 0 to 4 are reachable,
                        // through +DIN1 to +DIN5.
                        if (SXS26newConfiguration.Instance.Inputs != null && SXS26newConfiguration.Instance.Inputs.Count == 6)
                        {
                            // The name is stored before the value is parsed, so a line whose value
                            // fails still renames the input. Because the name comes from the
                            // upper-cased key, it is stored in capitals.
                            SXS26newConfiguration.Instance.Inputs[0].Name = name;
                            if (ParserInput(values, SXS26newConfiguration.Instance.Inputs[0]) == false)
                                return false;
                        }
                        break;

                    case "+DIN2":
                        if (SXS26newConfiguration.Instance.Inputs != null && SXS26newConfiguration.Instance.Inputs.Count == 6)
                        {
                            SXS26newConfiguration.Instance.Inputs[1].Name = name;
                            if (ParserInput(values, SXS26newConfiguration.Instance.Inputs[1]) == false)
                                return false;
                        }
                        break;

                    case "+DIN3":
                        if (SXS26newConfiguration.Instance.Inputs != null && SXS26newConfiguration.Instance.Inputs.Count == 6)
                        {
                            SXS26newConfiguration.Instance.Inputs[2].Name = name;
                            if (ParserInput(values, SXS26newConfiguration.Instance.Inputs[2]) == false)
                                return false;
                        }
                        break;

                    case "+DIN4":
                        if (SXS26newConfiguration.Instance.Inputs != null && SXS26newConfiguration.Instance.Inputs.Count == 6)
                        {
                            SXS26newConfiguration.Instance.Inputs[3].Name = name;
                            if (ParserInput(values, SXS26newConfiguration.Instance.Inputs[3]) == false)
                                return false;
                        }
                        break;

                    case "+DIN5":
                        if (SXS26newConfiguration.Instance.Inputs != null && SXS26newConfiguration.Instance.Inputs.Count == 6)
                        {
                            SXS26newConfiguration.Instance.Inputs[4].Name = name;
                            if (ParserInput(values, SXS26newConfiguration.Instance.Inputs[4]) == false)
                                return false;
                        }
                        break;

                    case "+VYSTUP1":
                        // Outputs need exactly two items, filled from +VYSTUP1 and +VYSTUP2. As
                        // with inputs, the name is stored before ParserOutput checks the value.
                        if (SXS26newConfiguration.Instance.Outputs != null && SXS26newConfiguration.Instance.Outputs.Count == 2)
                        {
                            SXS26newConfiguration.Instance.Outputs[0].Name = name;
                            if (ParserOutput(values, SXS26newConfiguration.Instance.Outputs[0]) == false)
                                return false;
                        }
                        break;

                    case "+VYSTUP2":
                        if (SXS26newConfiguration.Instance.Outputs != null && SXS26newConfiguration.Instance.Outputs.Count == 2)
                        {
                            SXS26newConfiguration.Instance.Outputs[1].Name = name;
                            if (ParserOutput(values, SXS26newConfiguration.Instance.Outputs[1]) == false)
                                return false;
                        }
                        break;

                    // PAPPRJM and PAPHESL are plain text limited to fifteen characters each.
                    case "PAPPRJM":
                        if (values.Length <= 15)
                        {
                            SXS26newConfiguration.Instance.PAPPRJM = values;
                        }
                        else return false;
                        break;

                    case "PAPHESL":
                        if (values.Length <= 15)
                        {
                            SXS26newConfiguration.Instance.PAPHESL = values;
                        }
                        else return false;
                        break;

                    case "CISLO2":
                        // CISLO2 to CISLO9 fill the names of Contacts[0] to Contacts[7]. The
                        // length limit is checked even when the contact list is missing or the
                        // wrong size. In that case a valid value is dropped and the line still
                        // succeeds.
                        if (values.Length <= 12)
                        {
                            if (SXS26newConfiguration.Instance.Contacts != null && SXS26newConfiguration.Instance.Contacts.Count == 8)
                            {
                                SXS26newConfiguration.Instance.Contacts[0].Name = values;
                            }
                        }
                        else return false;
                        break;

                    case "CISLO3":
                        if (values.Length <= 12)
                        {
                            if (SXS26newConfiguration.Instance.Contacts != null && SXS26newConfiguration.Instance.Contacts.Count == 8)
                            {
                                SXS26newConfiguration.Instance.Contacts[1].Name = values;
                            }
                        }
                        else return false;
                        break;

                    case "CISLO4":
                        if (values.Length <= 12)
                        {
                            if (SXS26newConfiguration.Instance.Contacts != null && SXS26newConfiguration.Instance.Contacts.Count == 8)
                            {
                                SXS26newConfiguration.Instance.Contacts[2].Name = values;
                            }
                        }
                        else return false;
                        break;

                    case "CISLO5":
                        if (values.Length <= 12)
                        {
                            if (SXS26newConfiguration.Instance.Contacts != null && SXS26newConfiguration.Instance.Contacts.Count == 8)
                            {
                                SXS26newConfiguration.Instance.Contacts[3].Name = values;
                            }
                        }
                        else return false;
                        break;

                    case "CISLO6":
                        if (values.Length <= 12)
                        {
                            if (SXS26newConfiguration.Instance.Contacts != null && SXS26newConfiguration.Instance.Contacts.Count == 8)
                            {
                                SXS26newConfiguration.Instance.Contacts[4].Name = values;
                            }
                        }
                        else return false;
                        break;

                    case "CISLO7":
                        if (values.Length <= 12)
                        {
                            if (SXS26newConfiguration.Instance.Contacts != null && SXS26newConfiguration.Instance.Contacts.Count == 8)
                            {
                                SXS26newConfiguration.Instance.Contacts[5].Name = values;
                            }
                        }
                        else return false;
                        break;

                    case "CISLO8":
                        if (values.Length <= 12)
                        {
                            if (SXS26newConfiguration.Instance.Contacts != null && SXS26newConfiguration.Instance.Contacts.Count == 8)
                            {
                                SXS26newConfiguration.Instance.Contacts[6].Name = values;
                            }
                        }
                        else return false;
                        break;

                    case "CISLO9":
                        if (values.Length <= 12)
                        {
                            if (SXS26newConfiguration.Instance.Contacts != null && SXS26newConfiguration.Instance.Contacts.Count == 8)
                            {
                                SXS26newConfiguration.Instance.Contacts[7].Name = values;
                            }
                        }
                        else return false;
                        break;


                    // C1S to C8S store SelectedSMS for Contacts[0] to Contacts[7] as text of up to
                    // three characters. The digit in the key is the contact's position plus one,
                    // one less than in the CISLO keys for the same contact.
                    case "C1S":
                        if (values.Length <= 3)
                        {
                            if (SXS26newConfiguration.Instance.Contacts != null && SXS26newConfiguration.Instance.Contacts.Count == 8)
                            {
                                SXS26newConfiguration.Instance.Contacts[0].SelectedSMS = values;
                            }
                        }
                        else return false;
                        break;

                    // SelectedInputs takes text of up to six characters, and SelectedObjects below
                    // takes up to four. The characters themselves are stored as read.
                    case "C1I":
                        if (values.Length <= 6)
                        {
                            if (SXS26newConfiguration.Instance.Contacts != null && SXS26newConfiguration.Instance.Contacts.Count == 8)
                            {
                                SXS26newConfiguration.Instance.Contacts[0].SelectedInputs = values;
                            }
                        }
                        else return false;
                        break;

                    case "C1O":
                        if (values.Length <= 4)
                        {
                            if (SXS26newConfiguration.Instance.Contacts != null && SXS26newConfiguration.Instance.Contacts.Count == 8)
                            {
                                SXS26newConfiguration.Instance.Contacts[0].SelectedObjects = values;
                            }
                        }
                        else return false;
                        break;

                    case "C2S":
                        if (values.Length <= 3)
                        {
                            if (SXS26newConfiguration.Instance.Contacts != null && SXS26newConfiguration.Instance.Contacts.Count == 8)
                            {
                                SXS26newConfiguration.Instance.Contacts[1].SelectedSMS = values;
                            }
                        }
                        else return false;
                        break;

                    case "C2I":
                        if (values.Length <= 6)
                        {
                            if (SXS26newConfiguration.Instance.Contacts != null && SXS26newConfiguration.Instance.Contacts.Count == 8)
                            {
                                SXS26newConfiguration.Instance.Contacts[1].SelectedInputs = values;
                            }
                        }
                        else return false;
                        break;

                    case "C2O":
                        if (values.Length <= 4)
                        {
                            if (SXS26newConfiguration.Instance.Contacts != null && SXS26newConfiguration.Instance.Contacts.Count == 8)
                            {
                                SXS26newConfiguration.Instance.Contacts[1].SelectedObjects = values;
                            }
                        }
                        else return false;
                        break;

                    case "C3S":
                        if (values.Length <= 3)
                        {
                            if (SXS26newConfiguration.Instance.Contacts != null && SXS26newConfiguration.Instance.Contacts.Count == 8)
                            {
                                SXS26newConfiguration.Instance.Contacts[2].SelectedSMS = values;
                            }
                        }
                        else return false;
                        break;

                    case "C3I":
                        if (values.Length <= 6)
                        {
                            if (SXS26newConfiguration.Instance.Contacts != null && SXS26newConfiguration.Instance.Contacts.Count == 8)
                            {
                                SXS26newConfiguration.Instance.Contacts[2].SelectedInputs = values;
                            }
                        }
                        else return false;
                        break;

                    case "C3O":
                        if (values.Length <= 4)
                        {
                            if (SXS26newConfiguration.Instance.Contacts != null && SXS26newConfiguration.Instance.Contacts.Count == 8)
                            {
                                SXS26newConfiguration.Instance.Contacts[2].SelectedObjects = values;
                            }
                        }
                        else return false;
                        break;

                    case "C4S":
                        if (values.Length <= 3)
                        {
                            if (SXS26newConfiguration.Instance.Contacts != null && SXS26newConfiguration.Instance.Contacts.Count == 8)
                            {
                                SXS26newConfiguration.Instance.Contacts[3].SelectedSMS = values;
                            }
                        }
                        else return false;
                        break;

                    case "C4I":
                        if (values.Length <= 6)
                        {
                            if (SXS26newConfiguration.Instance.Contacts != null && SXS26newConfiguration.Instance.Contacts.Count == 8)
                            {
                                SXS26newConfiguration.Instance.Contacts[3].SelectedInputs = values;
                            }
                        }
                        else return false;
                        break;

                    case "C4O":
                        if (values.Length <= 4)
                        {
                            if (SXS26newConfiguration.Instance.Contacts != null && SXS26newConfiguration.Instance.Contacts.Count == 8)
                            {
                                SXS26newConfiguration.Instance.Contacts[3].SelectedObjects = values;
                            }
                        }
                        else return false;
                        break;

                    case "C5S":
                        if (values.Length <= 3)
                        {
                            if (SXS26newConfiguration.Instance.Contacts != null && SXS26newConfiguration.Instance.Contacts.Count == 8)
                            {
                                SXS26newConfiguration.Instance.Contacts[4].SelectedSMS = values;
                            }
                        }
                        else return false;
                        break;

                    case "C5I":
                        if (values.Length <= 6)
                        {
                            if (SXS26newConfiguration.Instance.Contacts != null && SXS26newConfiguration.Instance.Contacts.Count == 8)
                            {
                                SXS26newConfiguration.Instance.Contacts[4].SelectedInputs = values;
                            }
                        }
                        else return false;
                        break;

                    case "C5O":
                        if (values.Length <= 4)
                        {
                            if (SXS26newConfiguration.Instance.Contacts != null && SXS26newConfiguration.Instance.Contacts.Count == 8)
                            {
                                SXS26newConfiguration.Instance.Contacts[4].SelectedObjects = values;
                            }
                        }
                        else return false;
                        break;

                    case "C6S":
                        if (values.Length <= 3)
                        {
                            if (SXS26newConfiguration.Instance.Contacts != null && SXS26newConfiguration.Instance.Contacts.Count == 8)
                            {
                                SXS26newConfiguration.Instance.Contacts[5].SelectedSMS = values;
                            }
                        }
                        else return false;
                        break;

                    case "C6I":
                        if (values.Length <= 6)
                        {
                            if (SXS26newConfiguration.Instance.Contacts != null && SXS26newConfiguration.Instance.Contacts.Count == 8)
                            {
                                SXS26newConfiguration.Instance.Contacts[5].SelectedInputs = values;
                            }
                        }
                        else return false;
                        break;

                    case "C6O":
                        if (values.Length <= 4)
                        {
                            if (SXS26newConfiguration.Instance.Contacts != null && SXS26newConfiguration.Instance.Contacts.Count == 8)
                            {
                                SXS26newConfiguration.Instance.Contacts[5].SelectedObjects = values;
                            }
                        }
                        else return false;
                        break;

                    case "C7S":
                        if (values.Length <= 3)
                        {
                            if (SXS26newConfiguration.Instance.Contacts != null && SXS26newConfiguration.Instance.Contacts.Count == 8)
                            {
                                SXS26newConfiguration.Instance.Contacts[6].SelectedSMS = values;
                            }
                        }
                        else return false;
                        break;

                    case "C7I":
                        if (values.Length <= 6)
                        {
                            if (SXS26newConfiguration.Instance.Contacts != null && SXS26newConfiguration.Instance.Contacts.Count == 8)
                            {
                                SXS26newConfiguration.Instance.Contacts[6].SelectedInputs = values;
                            }
                        }
                        else return false;
                        break;

                    case "C7O":
                        if (values.Length <= 4)
                        {
                            if (SXS26newConfiguration.Instance.Contacts != null && SXS26newConfiguration.Instance.Contacts.Count == 8)
                            {
                                SXS26newConfiguration.Instance.Contacts[6].SelectedObjects = values;
                            }
                        }
                        else return false;
                        break;

                    case "C8S":
                        if (values.Length <= 3)
                        {
                            if (SXS26newConfiguration.Instance.Contacts != null && SXS26newConfiguration.Instance.Contacts.Count == 8)
                            {
                                SXS26newConfiguration.Instance.Contacts[7].SelectedSMS = values;
                            }
                        }
                        else return false;
                        break;

                    case "C8I":
                        if (values.Length <= 6)
                        {
                            if (SXS26newConfiguration.Instance.Contacts != null && SXS26newConfiguration.Instance.Contacts.Count == 8)
                            {
                                SXS26newConfiguration.Instance.Contacts[7].SelectedInputs = values;
                            }
                        }
                        else return false;
                        break;

                    case "C8O":
                        if (values.Length <= 4)
                        {
                            if (SXS26newConfiguration.Instance.Contacts != null && SXS26newConfiguration.Instance.Contacts.Count == 8)
                            {
                                SXS26newConfiguration.Instance.Contacts[7].SelectedObjects = values;
                            }
                        }
                        else return false;
                        break;

                    case "CIDOBJ":
                        {
                            // Object entries apply only when exactly four objects exist; otherwise
                            // the line is accepted without effect.
                            if (SXS26newConfiguration.Instance.Objects != null && SXS26newConfiguration.Instance.Objects.Count == 4)
                            {
                                string[] split = values.Split(new char[] { ';' });
                                if (split.Length <= 5)
                                {
                                    // Part i of the split fills Objects[i]. An empty part, as
                                    // between ";;", leaves that object unchanged.
                                    for (int i = 0; i < split.Length; i++)
                                    {
                                        if (string.IsNullOrEmpty(split[i]) == false)
                                        {
                                            // Each entry is a four-character CID followed by a
                                            // description. With more than four characters and a
                                            // trimmed length under fifteen, "1234Garage" gives CID
                                            // "1234" and name "Garage". Both halves must be
                                            // non-empty after trimming, so "1234 " fails the whole
                                            // line. An entry of one to four characters becomes the
                                            // CID with an empty name. An entry of fifteen or more
                                            // trimmed characters matches neither branch and leaves
                                            // the object unchanged.
                                            if (split[i].Trim().Length < 15 && split[i].Length > 4)
                                            {
                                                string cid = split[i].Substring(0, 4).TrimStart(' ').Trim();
                                                string description = split[i].Substring(4, split[i].Length - 4).TrimStart(' ').Trim();
                                                if (string.IsNullOrEmpty(cid) == false && string.IsNullOrEmpty(description) == false)
                                                {
                                                    SXS26newConfiguration.Instance.Objects[i].CID = cid;
                                                    SXS26newConfiguration.Instance.Objects[i].Name = description;
                                                }
                                                else
                                                    return false;
                                            }
                                            else if (split[i].Length < 5)
                                            {
                                                // The short entry is stored as written, spaces
                                                // included, so " 12" keeps its leading space as part
                                                // of the CID.
                                                SXS26newConfiguration.Instance.Objects[i].CID = split[i];
                                                SXS26newConfiguration.Instance.Objects[i].Name = string.Empty;
                                            }
                                        }
                                    }
                                }
                                else
                                    return false;
                            }
                        }
                        break;

                    case "CIDZONE":
                        {
                            // Zone entries need exactly 48 zones and accept at most 49 parts. Part
                            // i fills Zones[i].Description, and empty parts leave their zone
                            // unchanged.
                            if (SXS26newConfiguration.Instance.Zones != null && SXS26newConfiguration.Instance.Zones.Count == 48)
                            {
                                string[] split = values.Split(new char[] { ';' });
                                if (split.Length <= 49)
                                {
                                    for (int i = 0; i < split.Length; i++)
                                    {
                                        if (string.IsNullOrEmpty(split[i]) == false)
                                        {
                                            // The first two characters of each entry are skipped,
                                            // and only the remainder is stored, so "01Hall" stores
                                            // "Hall". A remainder that trims to nothing, as in "01
                                            // ", fails the line. Entries of one or two characters,
                                            // or of thirteen or more after trimming, clear the
                                            // description instead. CIDOBJ and CIDTAB, by contrast,
                                            // leave an overlong entry unchanged.
                                            if (split[i].Trim().Length < 13 && split[i].Length > 2)
                                            {
                                                string description = split[i].Substring(2, split[i].Length - 2).TrimStart(' ').Trim();
                                                if (string.IsNullOrEmpty(description) == false)
                                                {
                                                    SXS26newConfiguration.Instance.Zones[i].Description = description;
                                                }
                                                else
                                                    return false;
                                            }
                                            else
                                            {
                                                SXS26newConfiguration.Instance.Zones[i].Description = string.Empty;
                                            }
                                        }
                                    }
                                }
                                else
                                    return false;
                            }
                        }
                        break;

                    case "CIDTAB":
                        {
                            // Codes follow the CIDOBJ rules with forty slots. A four-character CID
                            // followed by a description fills Codes[i].CID and
                            // Codes[i].Description, one to four characters become a bare CID, and
                            // entries of fifteen or more trimmed characters are left unchanged.
                            if (SXS26newConfiguration.Instance.Codes != null && SXS26newConfiguration.Instance.Codes.Count == 40)
                            {
                                string[] split = values.Split(new char[] { ';' });
                                // As in CIDOBJ and CIDZONE, one extra part is allowed, so forty
                                // entries followed by a trailing ';' pass.
                                if (split.Length <= 41)
                                {
                                    for (int i = 0; i < split.Length; i++)
                                    {
                                        if (string.IsNullOrEmpty(split[i]) == false)
                                        {
                                            if (split[i].Trim().Length < 15 && split[i].Length > 4)
                                            {
                                                string cid = split[i].Substring(0, 4).TrimStart(' ').Trim();
                                                string description = split[i].Substring(4, split[i].Length - 4).TrimStart(' ').Trim();
                                                if (string.IsNullOrEmpty(cid) == false && string.IsNullOrEmpty(description) == false)
                                                {
                                                    SXS26newConfiguration.Instance.Codes[i].CID = cid;
                                                    SXS26newConfiguration.Instance.Codes[i].Description = description;
                                                }
                                                else
                                                    return false;
                                            }
                                            else if (split[i].Length < 5)
                                            {
                                                SXS26newConfiguration.Instance.Codes[i].CID = split[i];
                                                SXS26newConfiguration.Instance.Codes[i].Description = string.Empty;
                                            }
                                        }
                                    }
                                }
                                else
                                    return false;
                            }
                        }
                        break;

                    case "SENDSTAV":
                        {
                            // Eight characters at most, one per contact; a longer value fails
                            // before anything is cleared. An empty value passes the loop
                            // untouched, so it simply clears every flag and succeeds.
                            if (values.Length <= 8)
                            {
                                if (SXS26newConfiguration.Instance.Contacts != null && SXS26newConfiguration.Instance.Contacts.Count == 8)
                                {
                                    // Clearing happens before any character is checked, so even a
                                    // line that fails on its first character, such as "9", leaves
                                    // every contact unflagged.
                                    foreach (Contacts contact in SXS26newConfiguration.Instance.Contacts)
                                        contact.SendState = false;
                                    for (int i = 0; i < values.Length; i++)
                                    {
                                        char c = values[i];
                                        int ic = -1;
                                        // When the character is not a digit, TryParse sets ic to 0
                                        // rather than leaving -1, so it ends the loop like a
                                        // literal 0. "12x5" flags Contacts[0] and Contacts[1],
                                        // stops at 'x' and returns true without flagging
                                        // Contacts[4]. A 9 returns false.
                                        int.TryParse(c.ToString(), out ic);
                                        // A digit d from 1 to 8 selects Contacts[d - 1]. A contact
                                        // missing from the string has been cleared above. Example:
                                        // "135" flags Contacts[0], Contacts[2] and Contacts[4].
                                        if (ic <= 8 && ic > 0)
                                        {
                                            // Repeated digits are harmless: "11" sets the flag of
                                            // Contacts[0] twice.
                                            SXS26newConfiguration.Instance.Contacts[ic - 1].SendState = true;
                                        }
                                        else if (ic == 0)
                                            return true;
                                        else
                                            return false;
                                    }
                                }
                            }
                            else
                                return false;
                        }
                        break;

                    default:
                        // An unknown key is logged here by name and the line fails. ParsingString
                        // and ParsingData then log the same key again.
                        SXS26newConfiguration.Instance.Log += string.Format("Nebyl rozpoznán klíč '{0}' v konfiguračním souboru.", key);
                        result = false;
                        break;
                }
            }

            // True for every recognised key whose case did not return false itself, including keys
            // whose value was silently skipped.
            return result;
        }

        /// <summary>
        /// Metoda slouzi k ulozeni konfigurace z promennych, do textoveho souboru
        /// </summary>
        /// <param name="fs"></param>
        /// <returns></returns>
        public static bool SaveConfiguration(FileStream fs)
        {
            // Writes with code page 1250 to match LoadConfiguration. Disposing the writer at the
            // end of the using block flushes the text and closes the FileStream, so the caller
            // cannot write to it afterwards. No exception is caught here, so a failing write
            // reaches the caller instead of returning false.
            using (StreamWriter sw = new StreamWriter(fs, Encoding.GetEncoding(1250)))
            {
                // Each line uses the "KEY: value" form that ParsingString splits at its first
                // colon. The order is fixed here, but the reader accepts lines in any order. VERZE
                // is written although the reader ignores it, and SERIAL and UDRO are read but
                // never written.
                sw.WriteLine("VERZE" + ": " + SXS26newConfiguration.Instance.VERZE);
                // The reader accepts this only as exactly eight digits starting with 8 or 9.
                sw.WriteLine("MODIFIKACE" + ": " + Configs.SXS26new.ParserExtension.GetModification());

                // PIN is written as a plain int, so a PIN read as "0042" comes back as 42. HESLO
                // and the other text values are written unchanged and load again only while they
                // stay within the reader's length limits.
                sw.WriteLine("PIN" + ": " + SXS26newConfiguration.Instance.PIN);
                sw.WriteLine("HESLO" + ": " + SXS26newConfiguration.Instance.HESLO);

                sw.WriteLine("LANIPNET" + ": " + SXS26newConfiguration.Instance.LANIPNET);
                sw.WriteLine("LANPORTNET" + ": " + SXS26newConfiguration.Instance.LANPORTNET);

                sw.WriteLine("LANDHCP" + ": " + SXS26newConfiguration.Instance.LANDHCP);
                sw.WriteLine("LANGATE" + ": " + SXS26newConfiguration.Instance.LANGATE);

                sw.WriteLine("LANIPPCO" + ": " + SXS26newConfiguration.Instance.LANIPPCO);
                sw.WriteLine("LANPORTPCO" + ": " + SXS26newConfiguration.Instance.LANPORTPCO);

                sw.WriteLine("LANUDR" + ": " + SXS26newConfiguration.Instance.LANUDR);
                sw.WriteLine("LANWAIT" + ": " + SXS26newConfiguration.Instance.LANWAIT);
                sw.WriteLine("LANZALUDRZ" + ": " + SXS26newConfiguration.Instance.LANZALUDRZ);

                sw.WriteLine("IDCISLO" + ": " + SXS26newConfiguration.Instance.IDCISLO);
                // The enum is written as its integer, the form the LANNETMASK case reads.
                sw.WriteLine("LANNETMASK" + ": " + (int)SXS26newConfiguration.Instance.LANNETMASK);
                sw.WriteLine("LANZTRATA" + ": " + SXS26newConfiguration.Instance.LANZTRATA);

                sw.WriteLine("APN" + ": " + SXS26newConfiguration.Instance.APN);
                sw.WriteLine("IPADR1" + ": " + SXS26newConfiguration.Instance.IPADR1);
                sw.WriteLine("OBJEKT1" + ": " + SXS26newConfiguration.Instance.OBJEKT1);
                sw.WriteLine("UDRZ" + ": " + SXS26newConfiguration.Instance.UDRZ);
                sw.WriteLine("GPRSZALUDRZ" + ": " + SXS26newConfiguration.Instance.GPRSZALUDRZ);

                sw.WriteLine("CISLO1" + ": " + SXS26newConfiguration.Instance.CISLO1);
                sw.WriteLine("SIT1" + ": " + SXS26newConfiguration.Instance.SIT1);
                sw.WriteLine("ADRESA1" + ": " + SXS26newConfiguration.Instance.ADRESA1);

                // GetTest supplies the TEST value. The reader takes at most four characters, with
                // an optional leading '#' that sets NOSENDINFO.
                sw.WriteLine("TEST" + ": " + Configs.SXS26new.ParserExtension.GetTest());

                sw.WriteLine("SMSZALUDRZ" + ": " + SXS26newConfiguration.Instance.SMSZALUDRZ);

                // Inputs are written only when there are exactly six, and only the first five,
                // matching the five +DIN keys the reader knows. Because the size check matches the
                // one in SetValuesByKey, a list of any other size is neither written nor read.
                if (SXS26newConfiguration.Instance.Inputs != null && SXS26newConfiguration.Instance.Inputs.Count == 6)
                {
                    // A named input is written as "+DIN1=NAME: value". The reader finds the tag,
                    // skips the '=' and takes the rest of the key as the name. Writing the name in
                    // capitals matches what the reader stores, since it upper-cases the whole key.
                    // Without a name the line is "+DIN1: value", which clears the name when read
                    // back.
                    if (string.IsNullOrEmpty(SXS26newConfiguration.Instance.Inputs[0].Name) == false)
                        sw.WriteLine("+DIN1=" + SXS26newConfiguration.Instance.Inputs[0].Name.ToUpper() +
                                     ": " +
                                     Configs.SXS26new.ParserExtension.GetDin(SXS26newConfiguration.Instance.Inputs[0]));
                    else
                        sw.WriteLine("+DIN1" + ": " + Configs.SXS26new.ParserExtension.GetDin(SXS26newConfiguration.Instance.Inputs[0]));

                    if (string.IsNullOrEmpty(SXS26newConfiguration.Instance.Inputs[1].Name) == false)
                        sw.WriteLine("+DIN2=" + SXS26newConfiguration.Instance.Inputs[1].Name.ToUpper() +
                                     ": " +
                                     Configs.SXS26new.ParserExtension.GetDin(SXS26newConfiguration.Instance.Inputs[1]));
                    else
                        sw.WriteLine("+DIN2" + ": " + Configs.SXS26new.ParserExtension.GetDin(SXS26newConfiguration.Instance.Inputs[1]));

                    if (string.IsNullOrEmpty(SXS26newConfiguration.Instance.Inputs[2].Name) == false)
                        sw.WriteLine("+DIN3=" + SXS26newConfiguration.Instance.Inputs[2].Name.ToUpper() +
                                     ": " +
                                     Configs.SXS26new.ParserExtension.GetDin(SXS26newConfiguration.Instance.Inputs[2]));
                    else
                        sw.WriteLine("+DIN3" + ": " + Configs.SXS26new.ParserExtension.GetDin(SXS26newConfiguration.Instance.Inputs[2]));

                    if (string.IsNullOrEmpty(SXS26newConfiguration.Instance.Inputs[3].Name) == false)
                        sw.WriteLine("+DIN4=" + SXS26newConfiguration.Instance.Inputs[3].Name.ToUpper() +
                                     ": " +
                                     Configs.SXS26new.ParserExtension.GetDin(SXS26newConfiguration.Instance.Inputs[3]));
                    else
                        sw.WriteLine("+DIN4" + ": " + Configs.SXS26new.ParserExtension.GetDin(SXS26newConfiguration.Instance.Inputs[3]));

                    if (string.IsNullOrEmpty(SXS26newConfiguration.Instance.Inputs[4].Name) == false)
                        sw.WriteLine("+DIN5=" + SXS26newConfiguration.Instance.Inputs[4].Name.ToUpper() +
                                     ": " +
                                     Configs.SXS26new.ParserExtension.GetDin(SXS26newConfiguration.Instance.Inputs[4]));
                    else
                        sw.WriteLine("+DIN5" + ": " + Configs.SXS26new.ParserExtension.GetDin(SXS26newConfiguration.Instance.Inputs[4]));
                }

                // Outputs follow the same pattern with +VYSTUP1 and +VYSTUP2 and need exactly two
                // items.
                if (SXS26newConfiguration.Instance.Outputs != null && SXS26newConfiguration.Instance.Outputs.Count == 2)
                {
                    if (string.IsNullOrEmpty(SXS26newConfiguration.Instance.Outputs[0].Name) == false)
                        sw.WriteLine("+VYSTUP1=" + SXS26newConfiguration.Instance.Outputs[0].Name.ToUpper() +
                                     ": " +
                                     Configs.SXS26new.ParserExtension.GetOutput(SXS26newConfiguration.Instance.Outputs[0]));
                    else
                        sw.WriteLine("+VYSTUP1" + ": " + Configs.SXS26new.ParserExtension.GetOutput(SXS26newConfiguration.Instance.Outputs[0]));

                    if (string.IsNullOrEmpty(SXS26newConfiguration.Instance.Outputs[1].Name) == false)
                        sw.WriteLine("+VYSTUP2=" + SXS26newConfiguration.Instance.Outputs[1].Name.ToUpper() +
                                     ": " +
                                     Configs.SXS26new.ParserExtension.GetOutput(SXS26newConfiguration.Instance.Outputs[1]));
                    else
                        sw.WriteLine("+VYSTUP2" + ": " + Configs.SXS26new.ParserExtension.GetOutput(SXS26newConfiguration.Instance.Outputs[1]));
                }

                sw.WriteLine("PAPPRJM" + ": " + SXS26newConfiguration.Instance.PAPPRJM);
                sw.WriteLine("PAPHESL" + ": " + SXS26newConfiguration.Instance.PAPHESL);

                if (SXS26newConfiguration.Instance.Contacts != null && SXS26newConfiguration.Instance.Contacts.Count == 8)
                {
                    foreach (Contacts item in SXS26newConfiguration.Instance.Contacts)
                    {
                        // Key numbers come from each contact's Number, not from its position. The
                        // reader maps CISLO2 and C1S to Contacts[0], CISLO3 and C2S to
                        // Contacts[1], and so on. A file therefore returns to the same slots only
                        // when Contacts[k].Number is k + 1. For Contacts[0] with Number 1, this
                        // writes CISLO2 and, in the loop below, C1S.
                        sw.WriteLine("CISLO" + ((item.Number) + 1) + ": " + (item.Name));
                    }
                }

                if (SXS26newConfiguration.Instance.Contacts != null && SXS26newConfiguration.Instance.Contacts.Count == 8)
                {
                    foreach (Contacts item in SXS26newConfiguration.Instance.Contacts)
                    {
                        sw.WriteLine("C" + (item.Number) + "S" + ": " + (item.SelectedSMS));
                        sw.WriteLine("C" + (item.Number) + "I" + ": " + (item.SelectedInputs));
                        sw.WriteLine("C" + (item.Number) + "O" + ": " + (item.SelectedObjects));
                    }
                }

                // The CID tables come from ParserExtension. Each is written only when its
                // collection has the exact size SetValuesByKey checks for: 4 objects, 48 zones and
                // 40 codes.
                if (SXS26newConfiguration.Instance.Objects != null && SXS26newConfiguration.Instance.Objects.Count == 4)
                {
                    sw.WriteLine("CIDOBJ" + ": " + Configs.SXS26new.ParserExtension.GetObjects());
                }

                if (SXS26newConfiguration.Instance.Zones != null && SXS26newConfiguration.Instance.Zones.Count == 48)
                {
                    sw.WriteLine("CIDZONE" + ": " + Configs.SXS26new.ParserExtension.GetZones());
                }

                if (SXS26newConfiguration.Instance.Codes != null && SXS26newConfiguration.Instance.Codes.Count == 40)
                {
                    sw.WriteLine("CIDTAB" + ": " + Configs.SXS26new.ParserExtension.GetCodes());
                }

                // GetSendStav supplies the flag string. The reader accepts at most eight
                // characters and stops at the first 0 or non-digit.
                if (SXS26newConfiguration.Instance.Contacts != null && SXS26newConfiguration.Instance.Contacts.Count == 8)
                {
                    sw.WriteLine("SENDSTAV" + ": " + Configs.SXS26new.ParserExtension.GetSendStav());
                }
            }
            // Returns true whenever no exception escapes. Missing or wrongly sized lists only
            // leave their lines out.
            return true;
        }

        /// <summary>
        /// Metoda slouzi k vygenerovani configuracni property do parseru
        /// </summary>
        /// <returns></returns>
        public static bool GenerateCfgProperty(int index, out string result)
        {
            // result starts empty so that every path assigns it. For cases whose list check fails,
            // it stays empty while the method still returns true.
            result = string.Empty;
            switch (index)
            {
                // Every case builds the key, a space and the value in double quotes. ParsingData
                // turns the space and quote into the colon it splits on and removes the remaining
                // quotes.
                case 1: // model
                    result = "MODIFIKACE" + " " + "\"" + Configs.SXS26new.ParserExtension.GetModification() + "\"";
                    return true;

                case 2:
                    // For a PIN of 1234 the result is PIN "1234", which ParsingData reads back as
                    // key PIN and value 1234.
                    result = "PIN" + " " + "\"" + SXS26newConfiguration.Instance.PIN + "\"";
                    return true;

                case 3:
                    result = "HESLO" + " " + "\"" + SXS26newConfiguration.Instance.HESLO + "\"";
                    return true;

                case 4:
                    result = "LANIPNET" + " " + "\"" + SXS26newConfiguration.Instance.LANIPNET + "\"";
                    return true;

                case 5:
                    result = "LANPORTNET" + " " + "\"" + SXS26newConfiguration.Instance.LANPORTNET + "\"";
                    return true;

                case 6:
                    result = "LANDHCP" + " " + "\"" + SXS26newConfiguration.Instance.LANDHCP + "\"";
                    return true;

                case 7:
                    result = "LANGATE" + " " + "\"" + SXS26newConfiguration.Instance.LANGATE + "\"";
                    return true;

                case 8:
                    result = "LANIPPCO" + " " + "\"" + SXS26newConfiguration.Instance.LANIPPCO + "\"";
                    return true;

                case 9:
                    result = "LANPORTPCO" + " " + "\"" + SXS26newConfiguration.Instance.LANPORTPCO + "\"";
                    return true;

                case 10:
                    result = "LANUDR" + " " + "\"" + SXS26newConfiguration.Instance.LANUDR + "\"";
                    return true;

                case 11:
                    result = "LANWAIT" + " " + "\"" + SXS26newConfiguration.Instance.LANWAIT + "\"";
                    return true;

                case 12:
                    result = "LANZALUDRZ" + " " + "\"" + SXS26newConfiguration.Instance.LANZALUDRZ + "\"";
                    return true;

                case 13:
                    result = "IDCISLO" + " " + "\"" + SXS26newConfiguration.Instance.IDCISLO + "\"";
                    return true;

                case 14:
                    result = "LANNETMASK" + " " + "\"" + (int)SXS26newConfiguration.Instance.LANNETMASK + "\"";
                    return true;

                case 15:
                    result = "LANZTRATA" + " " + "\"" + SXS26newConfiguration.Instance.LANZTRATA + "\"";
                    return true;

                case 16:
                    result = "APN" + " " + "\"" + SXS26newConfiguration.Instance.APN + "\"";
                    return true;

                case 17:
                    result = "IPADR1" + " " + "\"" + SXS26newConfiguration.Instance.IPADR1 + "\"";
                    return true;

                case 18:
                    result = "OBJEKT1" + " " + "\"" + SXS26newConfiguration.Instance.OBJEKT1 + "\"";
                    return true;

                case 19:
                    result = "UDRZ" + " " + "\"" + SXS26newConfiguration.Instance.UDRZ + "\"";
                    return true;

                case 20:
                    result = "GPRSZALUDRZ" + " " + "\"" + SXS26newConfiguration.Instance.GPRSZALUDRZ + "\"";
                    return true;

                case 21:
                    result = "CISLO1" + " " + "\"" + SXS26newConfiguration.Instance.CISLO1 + "\"";
                    return true;

                case 22:
                    result = "SIT1" + " " + "\"" + SXS26newConfiguration.Instance.SIT1 + "\"";
                    return true;

                case 23:
                    result = "ADRESA1" + " " + "\"" + SXS26newConfiguration.Instance.ADRESA1 + "\"";
                    return true;

                case 24:
                    result = "TEST" + " " + "\"" + Configs.SXS26new.ParserExtension.GetTest() + "\"";
                    return true;

                case 25:
                    result = "SMSZALUDRZ" + " " + "\"" + SXS26newConfiguration.Instance.SMSZALUDRZ + "\"";
                    return true;

                // A named input gives +DIN1=GATE "value", and an unnamed one gives +DIN1 "value".
                // The '=' before the name is the character the reader's tag stripping skips. With
                // anything other than six inputs, the result stays empty and true is still
                // returned.
                case 26:
                    if (SXS26newConfiguration.Instance.Inputs != null && SXS26newConfiguration.Instance.Inputs.Count == 6)
                    {
                        if (string.IsNullOrEmpty(SXS26newConfiguration.Instance.Inputs[0].Name) == false)
                            result = "+DIN1=" + SXS26newConfiguration.Instance.Inputs[0].Name.ToUpper() +
                                    " " + "\"" +
                                    Configs.SXS26new.ParserExtension.GetDin(SXS26newConfiguration.Instance.Inputs[0]) + "\"";
                        else
                            result = "+DIN1" + " " + "\"" + Configs.SXS26new.ParserExtension.GetDin(SXS26newConfiguration.Instance.Inputs[0]) + "\"";
                    }
                    return true;

                case 27:
                    if (SXS26newConfiguration.Instance.Inputs != null && SXS26newConfiguration.Instance.Inputs.Count == 6)
                    {
                        if (string.IsNullOrEmpty(SXS26newConfiguration.Instance.Inputs[1].Name) == false)
                            result = "+DIN2=" + SXS26newConfiguration.Instance.Inputs[1].Name.ToUpper() +
                                    " " + "\"" +
                                    Configs.SXS26new.ParserExtension.GetDin(SXS26newConfiguration.Instance.Inputs[1]) + "\"";
                        else
                            result = "+DIN2" + " " + "\"" + Configs.SXS26new.ParserExtension.GetDin(SXS26newConfiguration.Instance.Inputs[1]) + "\"";
                    }
                    return true;

                case 28:
                    if (SXS26newConfiguration.Instance.Inputs != null && SXS26newConfiguration.Instance.Inputs.Count == 6)
                    {
                        if (string.IsNullOrEmpty(SXS26newConfiguration.Instance.Inputs[2].Name) == false)
                            result = "+DIN3=" + SXS26newConfiguration.Instance.Inputs[2].Name.ToUpper() +
                                    " " + "\"" +
                                    Configs.SXS26new.ParserExtension.GetDin(SXS26newConfiguration.Instance.Inputs[2]) + "\"";
                        else
                            result = "+DIN3" + " " + "\"" + Configs.SXS26new.ParserExtension.GetDin(SXS26newConfiguration.Instance.Inputs[2]) + "\"";
                    }
                    return true;

                case 29:
                    if (SXS26newConfiguration.Instance.Inputs != null && SXS26newConfiguration.Instance.Inputs.Count == 6)
                    {
                        if (string.IsNullOrEmpty(SXS26newConfiguration.Instance.Inputs[3].Name) == false)
                            result = "+DIN4=" + SXS26newConfiguration.Instance.Inputs[3].Name.ToUpper() +
                                    " " + "\"" +
                                    Configs.SXS26new.ParserExtension.GetDin(SXS26newConfiguration.Instance.Inputs[3]) + "\"";
                        else
                            result = "+DIN4" + " " + "\"" + Configs.SXS26new.ParserExtension.GetDin(SXS26newConfiguration.Instance.Inputs[3]) + "\"";
                    }
                    return true;

                case 30:
                    if (SXS26newConfiguration.Instance.Inputs != null && SXS26newConfiguration.Instance.Inputs.Count == 6)
                    {
                        if (string.IsNullOrEmpty(SXS26newConfiguration.Instance.Inputs[4].Name) == false)
                            result = "+DIN5=" + SXS26newConfiguration.Instance.Inputs[4].Name.ToUpper() +
                                    " " + "\"" +
                                    Configs.SXS26new.ParserExtension.GetDin(SXS26newConfiguration.Instance.Inputs[4]) + "\"";
                        else
                            result = "+DIN5" + " " + "\"" + Configs.SXS26new.ParserExtension.GetDin(SXS26newConfiguration.Instance.Inputs[4]) + "\"";
                    }
                    return true;

                case 31:
                    if (SXS26newConfiguration.Instance.Outputs != null && SXS26newConfiguration.Instance.Outputs.Count == 2)
                    {
                        if (string.IsNullOrEmpty(SXS26newConfiguration.Instance.Outputs[0].Name) == false)
                            result = "+VYSTUP1=" + SXS26newConfiguration.Instance.Outputs[0].Name.ToUpper() +
                                    " " + "\"" +
                                    Configs.SXS26new.ParserExtension.GetOutput(SXS26newConfiguration.Instance.Outputs[0]) + "\"";
                        else
                            result = "+VYSTUP1" + " " + "\"" + Configs.SXS26new.ParserExtension.GetOutput(SXS26newConfiguration.Instance.Outputs[0]) + "\"";
                    }
                    return true;

                case 32:
                    if (SXS26newConfiguration.Instance.Outputs != null && SXS26newConfiguration.Instance.Outputs.Count == 2)
                    {
                        if (string.IsNullOrEmpty(SXS26newConfiguration.Instance.Outputs[1].Name) == false)
                            result = "+VYSTUP2=" + SXS26newConfiguration.Instance.Outputs[1].Name.ToUpper() +
                                    " " + "\"" +
                                    Configs.SXS26new.ParserExtension.GetOutput(SXS26newConfiguration.Instance.Outputs[1]) + "\"";
                        else
                            result = "+VYSTUP2" + " " + "\"" + Configs.SXS26new.ParserExtension.GetOutput(SXS26newConfiguration.Instance.Outputs[1]) + "\"";
                    }
                    return true;

                case 33:
                    result = "PAPPRJM" + " " + "\"" + SXS26newConfiguration.Instance.PAPPRJM + "\"";
                    return true;

                case 34:
                    result = "PAPHESL" + " " + "\"" + SXS26newConfiguration.Instance.PAPHESL + "\"";
                    return true;

                // Builds the CISLO line from the contact's Number plus one, the same as
                // SaveConfiguration. A null entry returns true with an empty result. Cases 35 to
                // 42 do this for Contacts[0] to Contacts[7].
                case 35:
                    if (SXS26newConfiguration.Instance.Contacts != null && SXS26newConfiguration.Instance.Contacts.Count == 8)
                    {
                        Contacts item = SXS26newConfiguration.Instance.Contacts[0];
                        if (item == null)
                            return true;
                        result = "CISLO" + ((item.Number) + 1) + " " + "\"" + (item.Name) + "\"";
                    }
                    return true;

                case 36:
                    if (SXS26newConfiguration.Instance.Contacts != null && SXS26newConfiguration.Instance.Contacts.Count == 8)
                    {
                        Contacts item = SXS26newConfiguration.Instance.Contacts[1];
                        if (item == null)
                            return true;
                        result = "CISLO" + ((item.Number) + 1) + " " + "\"" + (item.Name) + "\"";
                    }
                    return true;

                case 37:
                    if (SXS26newConfiguration.Instance.Contacts != null && SXS26newConfiguration.Instance.Contacts.Count == 8)
                    {
                        Contacts item = SXS26newConfiguration.Instance.Contacts[2];
                        if (item == null)
                            return true;
                        result = "CISLO" + ((item.Number) + 1) + " " + "\"" + (item.Name) + "\"";
                    }
                    return true;

                case 38:
                    if (SXS26newConfiguration.Instance.Contacts != null && SXS26newConfiguration.Instance.Contacts.Count == 8)
                    {
                        Contacts item = SXS26newConfiguration.Instance.Contacts[3];
                        if (item == null)
                            return true;
                        result = "CISLO" + ((item.Number) + 1) + " " + "\"" + (item.Name) + "\"";
                    }
                    return true;

                case 39:
                    if (SXS26newConfiguration.Instance.Contacts != null && SXS26newConfiguration.Instance.Contacts.Count == 8)
                    {
                        Contacts item = SXS26newConfiguration.Instance.Contacts[4];
                        if (item == null)
                            return true;
                        result = "CISLO" + ((item.Number) + 1) + " " + "\"" + (item.Name) + "\"";
                    }
                    return true;

                case 40:
                    if (SXS26newConfiguration.Instance.Contacts != null && SXS26newConfiguration.Instance.Contacts.Count == 8)
                    {
                        Contacts item = SXS26newConfiguration.Instance.Contacts[5];
                        if (item == null)
                            return true;
                        result = "CISLO" + ((item.Number) + 1) + " " + "\"" + (item.Name) + "\"";
                    }
                    return true;

                case 41:
                    if (SXS26newConfiguration.Instance.Contacts != null && SXS26newConfiguration.Instance.Contacts.Count == 8)
                    {
                        Contacts item = SXS26newConfiguration.Instance.Contacts[6];
                        if (item == null)
                            return true;
                        result = "CISLO" + ((item.Number) + 1) + " " + "\"" + (item.Name) + "\"";
                    }
                    return true;

                case 42:
                    if (SXS26newConfiguration.Instance.Contacts != null && SXS26newConfiguration.Instance.Contacts.Count == 8)
                    {
                        Contacts item = SXS26newConfiguration.Instance.Contacts[7];
                        if (item == null)
                            return true;
                        result = "CISLO" + ((item.Number) + 1) + " " + "\"" + (item.Name) + "\"";
                    }
                    return true;

                case 43:
                    if (SXS26newConfiguration.Instance.Contacts != null && SXS26newConfiguration.Instance.Contacts.Count == 8)
                    {
                        Contacts item = SXS26newConfiguration.Instance.Contacts[0];
                        result = "C" + (item.Number) + "S" + " " + "\"" + (item.SelectedSMS) + "\"";
                    }
                    return true;

                case 44:
                    if (SXS26newConfiguration.Instance.Contacts != null && SXS26newConfiguration.Instance.Contacts.Count == 8)
                    {
                        Contacts item = SXS26newConfiguration.Instance.Contacts[0];
                        result = "C" + (item.Number) + "I" + " " + "\"" + (item.SelectedInputs) + "\"";
                    }
                    return true;

                case 45:
                    if (SXS26newConfiguration.Instance.Contacts != null && SXS26newConfiguration.Instance.Contacts.Count == 8)
                    {
                        Contacts item = SXS26newConfiguration.Instance.Contacts[0];
                        result = "C" + (item.Number) + "O" + " " + "\"" + (item.SelectedObjects) + "\"";
                    }
                    return true;

                case 46:
                    if (SXS26newConfiguration.Instance.Contacts != null && SXS26newConfiguration.Instance.Contacts.Count == 8)
                    {
                        Contacts item = SXS26newConfiguration.Instance.Contacts[1];
                        result = "C" + (item.Number) + "S" + " " + "\"" + (item.SelectedSMS) + "\"";
                    }
                    return true;

                case 47:
                    if (SXS26newConfiguration.Instance.Contacts != null && SXS26newConfiguration.Instance.Contacts.Count == 8)
                    {
                        Contacts item = SXS26newConfiguration.Instance.Contacts[1];
                        result = "C" + (item.Number) + "I" + " " + "\"" + (item.SelectedInputs) + "\"";
                    }
                    return true;

                case 48:
                    if (SXS26newConfiguration.Instance.Contacts != null && SXS26newConfiguration.Instance.Contacts.Count == 8)
                    {
                        Contacts item = SXS26newConfiguration.Instance.Contacts[1];
                        result = "C" + (item.Number) + "O" + " " + "\"" + (item.SelectedObjects) + "\"";
                    }
                    return true;

                case 49:
                    if (SXS26newConfiguration.Instance.Contacts != null && SXS26newConfiguration.Instance.Contacts.Count == 8)
                    {
                        Contacts item = SXS26newConfiguration.Instance.Contacts[2];
                        result = "C" + (item.Number) + "S" + " " + "\"" + (item.SelectedSMS) + "\"";
                    }
                    return true;

                case 50:
                    if (SXS26newConfiguration.Instance.Contacts != null && SXS26newConfiguration.Instance.Contacts.Count == 8)
                    {
                        Contacts item = SXS26newConfiguration.Instance.Contacts[2];
                        result = "C" + (item.Number) + "I" + " " + "\"" + (item.SelectedInputs) + "\"";
                    }
                    return true;

                case 51:
                    if (SXS26newConfiguration.Instance.Contacts != null && SXS26newConfiguration.Instance.Contacts.Count == 8)
                    {
                        Contacts item = SXS26newConfiguration.Instance.Contacts[2];
                        result = "C" + (item.Number) + "O" + " " + "\"" + (item.SelectedObjects) + "\"";
                    }
                    return true;

                case 52:
                    if (SXS26newConfiguration.Instance.Contacts != null && SXS26newConfiguration.Instance.Contacts.Count == 8)
                    {
                        Contacts item = SXS26newConfiguration.Instance.Contacts[3];
                        result = "C" + (item.Number) + "S" + " " + "\"" + (item.SelectedSMS) + "\"";
                    }
                    return true;

                case 53:
                    if (SXS26newConfiguration.Instance.Contacts != null && SXS26newConfiguration.Instance.Contacts.Count == 8)
                    {
                        Contacts item = SXS26newConfiguration.Instance.Contacts[3];
                        result = "C" + (item.Number) + "I" + " " + "\"" + (item.SelectedInputs) + "\"";
                    }
                    return true;

                case 54:
                    if (SXS26newConfiguration.Instance.Contacts != null && SXS26newConfiguration.Instance.Contacts.Count == 8)
                    {
                        Contacts item = SXS26newConfiguration.Instance.Contacts[3];
                        result = "C" + (item.Number) + "O" + " " + "\"" + (item.SelectedObjects) + "\"";
                    }
                    return true;

                case 55:
                    if (SXS26newConfiguration.Instance.Contacts != null && SXS26newConfiguration.Instance.Contacts.Count == 8)
                    {
                        Contacts item = SXS26newConfiguration.Instance.Contacts[4];
                        result = "C" + (item.Number) + "S" + " " + "\"" + (item.SelectedSMS) + "\"";
                    }
                    return true;

                case 56:
                    if (SXS26newConfiguration.Instance.Contacts != null && SXS26newConfiguration.Instance.Contacts.Count == 8)
                    {
                        Contacts item = SXS26newConfiguration.Instance.Contacts[4];
                        result = "C" + (item.Number) + "I" + " " + "\"" + (item.SelectedInputs) + "\"";
                    }
                    return true;

                case 57:
                    if (SXS26newConfiguration.Instance.Contacts != null && SXS26newConfiguration.Instance.Contacts.Count == 8)
                    {
                        Contacts item = SXS26newConfiguration.Instance.Contacts[4];
                        result = "C" + (item.Number) + "O" + " " + "\"" + (item.SelectedObjects) + "\"";
                    }
                    return true;

                case 58:
                    if (SXS26newConfiguration.Instance.Contacts != null && SXS26newConfiguration.Instance.Contacts.Count == 8)
                    {
                        Contacts item = SXS26newConfiguration.Instance.Contacts[5];
                        result = "C" + (item.Number) + "S" + " " + "\"" + (item.SelectedSMS) + "\"";
                    }
                    return true;

                case 59:
                    if (SXS26newConfiguration.Instance.Contacts != null && SXS26newConfiguration.Instance.Contacts.Count == 8)
                    {
                        Contacts item = SXS26newConfiguration.Instance.Contacts[5];
                        result = "C" + (item.Number) + "I" + " " + "\"" + (item.SelectedInputs) + "\"";
                    }
                    return true;

                case 60:
                    if (SXS26newConfiguration.Instance.Contacts != null && SXS26newConfiguration.Instance.Contacts.Count == 8)
                    {
                        Contacts item = SXS26newConfiguration.Instance.Contacts[5];
                        result = "C" + (item.Number) + "O" + " " + "\"" + (item.SelectedObjects) + "\"";
                    }
                    return true;

                case 61:
                    if (SXS26newConfiguration.Instance.Contacts != null && SXS26newConfiguration.Instance.Contacts.Count == 8)
                    {
                        Contacts item = SXS26newConfiguration.Instance.Contacts[6];
                        result = "C" + (item.Number) + "S" + " " + "\"" + (item.SelectedSMS) + "\"";
                    }
                    return true;

                case 62:
                    if (SXS26newConfiguration.Instance.Contacts != null && SXS26newConfiguration.Instance.Contacts.Count == 8)
                    {
                        Contacts item = SXS26newConfiguration.Instance.Contacts[6];
                        result = "C" + (item.Number) + "I" + " " + "\"" + (item.SelectedInputs) + "\"";
                    }
                    return true;

                case 63:
                    if (SXS26newConfiguration.Instance.Contacts != null && SXS26newConfiguration.Instance.Contacts.Count == 8)
                    {
                        Contacts item = SXS26newConfiguration.Instance.Contacts[6];
                        result = "C" + (item.Number) + "O" + " " + "\"" + (item.SelectedObjects) + "\"";
                    }
                    return true;

                case 64:
                    if (SXS26newConfiguration.Instance.Contacts != null && SXS26newConfiguration.Instance.Contacts.Count == 8)
                    {
                        Contacts item = SXS26newConfiguration.Instance.Contacts[7];
                        result = "C" + (item.Number) + "S" + " " + "\"" + (item.SelectedSMS) + "\"";
                    }
                    return true;

                case 65:
                    if (SXS26newConfiguration.Instance.Contacts != null && SXS26newConfiguration.Instance.Contacts.Count == 8)
                    {
                        Contacts item = SXS26newConfiguration.Instance.Contacts[7];
                        result = "C" + (item.Number) + "I" + " " + "\"" + (item.SelectedInputs) + "\"";
                    }
                    return true;

                case 66:
                    if (SXS26newConfiguration.Instance.Contacts != null && SXS26newConfiguration.Instance.Contacts.Count == 8)
                    {
                        Contacts item = SXS26newConfiguration.Instance.Contacts[7];
                        result = "C" + (item.Number) + "O" + " " + "\"" + (item.SelectedObjects) + "\"";
                    }
                    return true;

                // The CID tables and SENDSTAV use the same size checks as SaveConfiguration and
                // SetValuesByKey, so a wrongly sized list yields an empty result with true.
                case 67:
                    if (SXS26newConfiguration.Instance.Objects != null && SXS26newConfiguration.Instance.Objects.Count == 4)
                    {
                        result = "CIDOBJ" + " " + "\"" + Configs.SXS26new.ParserExtension.GetObjects() + "\"";
                    }
                    return true;

                case 68:
                    if (SXS26newConfiguration.Instance.Zones != null && SXS26newConfiguration.Instance.Zones.Count == 48)
                    {
                        result = "CIDZONE" + " " + "\"" + Configs.SXS26new.ParserExtension.GetZones() + "\"";
                    }
                    return true;

                case 69:
                    if (SXS26newConfiguration.Instance.Codes != null && SXS26newConfiguration.Instance.Codes.Count == 40)
                    {
                        result = "CIDTAB" + " " + "\"" + Configs.SXS26new.ParserExtension.GetCodes() + "\"";
                    }
                    return true;

                case 70:
                    if (SXS26newConfiguration.Instance.Contacts != null && SXS26newConfiguration.Instance.Contacts.Count == 8)
                    {
                        result = "SENDSTAV" + " " + "\"" + Configs.SXS26new.ParserExtension.GetSendStav() + "\"";
                    }
                    return true;
                // Any index outside 1 to 70 ends here, and only these indexes return false, so a
                // false result marks the end of the range.
                default:
                    break;
            }
            return false;
        }

        /// <summary>
        /// Metoda zaparsuje pole inputu
        /// </summary>
        /// <param name="input"></param>
        /// <param name="inputObj"></param>
        /// <returns></returns>
        private static bool ParserInput(string input, Inputs inputObj)
        {
            // Six slots hold the comma-separated fields. Only the first two are copied to the
            // input below; the rest are checked for format and then discarded.
            int[] values = new int[6];
            // Split always returns at least one part, so an empty value gives one empty part,
            // which fails TryParse and returns false.
            string[] split = input.Split(new char[] { ',' });

            if (split != null && split.Length > 0)
            {
                int num;
                // More than six fields would index past the six-slot array. The
                // IndexOutOfRangeException that follows is caught by ParsingString or ParsingData,
                // logged, and turned into false.
                for (int i = 0; i < split.Length; i++)
                {
                    // Field 1 also accepts the tokens PGM1 and PGM2 for 1 and 2, and field 4
                    // accepts S for 0 and M for 1. The match is exact and case-sensitive, and the
                    // callers never upper-case the value, so "pgm1" falls through to TryParse and
                    // fails. A space after the comma also defeats a token, as in "1, PGM2".
                    if (i == 1 && split[i] == "PGM1")
                    {
                        values[i] = 1;
                        continue;
                    }
                    else if (i == 1 && split[i] == "PGM2")
                    {
                        values[i] = 2;
                        continue;
                    }
                    else if (i == 4 && split[i] == "S")
                    {
                        values[i] = 0;
                        continue;
                    }
                    else if (i == 4 && split[i] == "M")
                    {
                        values[i] = 1;
                        continue;
                    }
                    else
                    {
                        // Every other field must be an integer. TryParse accepts a space before a
                        // number, so "1, 2" still works. "1,PGM2,0,5,M" fills the slots with 1, 2,
                        // 0, 5 and 1, and the sixth stays 0.
                        if (int.TryParse(split[i], out num))
                        {
                            values[i] = num;
                            continue;
                        }
                        else return false;
                    }
                }

                // With the example above, State becomes 1 and ProgramOutput 2. A null target still
                // returns true once the fields have passed.
                if (inputObj != null)
                {
                    inputObj.State = values[0];
                    inputObj.ProgramOutput = values[1];
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Metoda zaparsuje hodnotu pro vystupy(outputs)
        /// </summary>
        /// <param name="str"></param>
        /// <param name="outputObj"></param>
        /// <returns></returns>
        private static bool ParserOutput(string str, Outputs outputObj)
        {
            // An empty value fails, so a bare +VYSTUP line keeps its new name but reports failure.
            if (str != null && str.Length > 0)
            {
                // Only three exact strings are accepted: "1" sets State 2, "#1" sets State 0 and
                // "&1" sets State 1. Anything else, such as "0" or "#2", returns false and leaves
                // State unchanged.
                if (str == "1")
                {
                    outputObj.State = 2;
                }
                else if (str == "#1")
                {
                    outputObj.State = 0;
                }
                else if (str == "&1")
                {
                    outputObj.State = 1;
                }
                else return false;
            }
            else return false;
            return true;
        }
    }
}
