/*
 * Moves the SXS26new_2x settings between text and the shared SXS26new_2xConfiguration.Instance
 * singleton. Loading runs from LoadConfiguration, which reads a stream line by line, through
 * ParsingString, which splits each line at its first colon into an upper-cased key and a trimmed
 * value, to SetValuesByKey, which checks the value against that key's limits and stores it.
 * ParsingData is a second entry point that takes a single line in the quoted KEY "value" form.
 * SaveConfiguration writes the configuration as "KEY: value" lines, and GenerateCfgProperty builds
 * one quoted line per numbered slot. Values are stored as soon as each line is parsed, and errors
 * are appended to the singleton's Log text.
 */
using System.IO;
using System.Text;
using Miviro.UniConfig.Configs.SXS26new_2x;
using System;
using System.Linq;
using System.Net;
using System.Globalization;
using static Miviro.UniConfig.Enums;

namespace Miviro.UniConfig.Configs.SXS26new_2x
{ 
    /// <summary>
    /// Třída pro nahrávámá konfigurace z txt souboru
    /// </summary>
    public static class TxtParserConfiguration
    {
        /// <summary>
        /// Returns true only when the stream is non-null and each line it holds was accepted. Once
        /// the stream is non-null, it is closed on every path, so the caller cannot read it again
        /// after this call.
        /// </summary>
        public static bool LoadConfiguration( Stream stream)
        {
            if (stream != null)
            {
                try
                {
                    // Code page 1250 is the default decoding. The true argument lets a byte order
                    // mark at the start switch the reader to the Unicode encoding it marks.
                    // SaveConfiguration writes with the same code page, so its files load back
                    // with the same characters.
                    using (StreamReader sr = new StreamReader(stream, Encoding.GetEncoding(1250), true))
                    {
                        // Peek returns -1 at the end of the stream, so the loop reads until no
                        // characters remain. The first rejected line ends the load with false, and
                        // the lines after it are never read. Values stored by the lines before it
                        // stay in the singleton, because nothing is rolled back.
                        while (sr.Peek() >= 0)
                        {
                                // ReadLine strips the line break. A line of only spaces is not
                                // empty: it reaches ParsingString, has no colon and is rejected
                                // there with a logged exception.
                                string line = sr.ReadLine();

                            // An empty line also counts as rejected, because ParsingString returns
                            // false for it. So two line breaks in a row anywhere in the file stop
                            // the load. A single line break at the very end produces no extra
                            // line.
                            if (!ParsingString(line)) 
                            {
                                return false;
                            }
                        }

                        // Reached only after every line has been accepted. Returning from inside
                        // the using and try blocks still disposes the reader and runs the finally
                        // block.
                        return true;
                    }
                }
                catch (Exception ex)
                {
                    // Only read or decoding errors end up here, with the exception text appended
                    // to Log, before the method falls through to return false. Exceptions raised
                    // while parsing a line are caught inside ParsingString and never reach this
                    // handler.
                    SXS26new_2xConfiguration.Instance.Log += string.Format("Chyba při čtení konfigurace: '{0}'", ex.ToString());
                }
                finally
                {
                    // Closes the stream even when creating the reader threw before the using block
                    // could take it over. On the normal paths, disposing the reader has already
                    // closed the stream, and closing it again has no further effect.
                    stream.Close();
                }
            }

            // Reached for a null stream and after a logged exception.
            return false;
        }

        /// <summary>
        /// Splits one "KEY: value" line and hands the upper-cased key and trimmed value to
        /// SetValuesByKey. Example: "Pin :  42 " gives key "PIN" and value "42". Returns false for
        /// an empty line, a line without a colon and a line whose key is blank. When SetValuesByKey
        /// rejects the value, the key is also written to Log.
        /// </summary>
        private static bool ParsingString( string line)
        {
            try
            {
                if (!string.IsNullOrEmpty(line))
                {
                    // Only the first colon separates key from value, so later colons stay in the
                    // value. A key that itself contains a colon, such as an input name holding
                    // one, is cut short at that colon. With no colon at all, sep is -1 and the
                    // next Substring throws, which the catch below turns into a logged false.
                    int sep = line.IndexOf(':');
                    string key = line.Substring(0, sep).Trim();
                    // values still starts with the colon itself. A line that ends right after the
                    // colon leaves values as ":" with length 1, which the next test turns into an
                    // empty value.
                    string values = line.Substring(sep, line.Length - sep);

                    // Example: "APN:" leaves ":" and so an empty value, while "APN: x" leaves ":
                    // x", which becomes "x" once the colon is cut off and the rest trimmed.
                    if (!string.IsNullOrEmpty(values) && values.Length > 1)
                    {
                        values = values.Substring(1, values.Length - 1).TrimStart(' ').Trim();// hodnota klíče
                    }
                    else
                    {
                        values = string.Empty;
                    }

                    // jedna hodnota
                    if (!string.IsNullOrEmpty(key))
                    {
                        // Keys are matched in upper case, so "pin" and "PIN" are the same key.
                        // Values keep their case, which matters for the PGM1, S and M words that
                        // ParserInput compares exactly.
                        var res = SetValuesByKey(key.ToUpper(), values);
                        if (!res)
                        {
                            // For an unknown key, this is the second Log entry, after the one
                            // written by SetValuesByKey's default case.
                            SXS26new_2xConfiguration.Instance.Log += string.Format("Chyba při čtení konfigurace: - klíč '{0}'", key.ToUpper());
                        }

                        // The result decides whether LoadConfiguration reads the next line: false
                        // stops it.
                        return res;
                    }
                }
            }
            catch (Exception ex)
            {
                 // Any exception from splitting or storing, for example a line with no colon, is
                 // logged here and rejects the line instead of escaping to LoadConfiguration.
                 SXS26new_2xConfiguration.Instance.Log += string.Format("Chyba při čtení konfigurace: '{0}'", ex.ToString());
                return false;
            }

            // Reached for an empty line or an empty key such as ": 5". Neither case writes to Log.
            return false;
        }

        /// <summary>
        /// Parses one line in the quoted form that GenerateCfgProperty produces, such as PIN
        /// "1234". It first rewrites the line into the colon form, then follows the same steps as
        /// ParsingString. It is public and takes one line at a time, so the caller decides what to
        /// do after a false result. Values already stored are not undone.
        /// </summary>
        public static bool ParsingData(string line)
        {
            try
            {
                if (!string.IsNullOrEmpty(line))
                {
                    // Worked example: PIN "1234" becomes PIN:1234" once the space and quote pair
                    // turns into a colon, then PIN:1234 once the remaining quote is removed. A
                    // value that contains a double quote loses it here. A space followed by a
                    // quote inside the value becomes a second colon, which stays in the value
                    // because only the first colon splits.
                    line = line.Replace(" \"", ":");
                    line = line.Replace("\"", "");

                    // From here on, the split, trimming and key handling repeat ParsingString step
                    // by step. Keep the two in step when changing either one.
                    int sep = line.IndexOf(':');
                    string key = line.Substring(0, sep).Trim();
                    string values = line.Substring(sep, line.Length - sep);

                    if (!string.IsNullOrEmpty(values) && values.Length > 1)
                    {
                        values = values.Substring(1, values.Length - 1).TrimStart(' ').Trim();// hodnota klíče
                    }
                    else
                    {
                        values = string.Empty;
                    }

                    // jedna hodnota
                    if (!string.IsNullOrEmpty(key))
                    {
                        // Upper-cased as in ParsingString, so quoted keys reach the same switch
                        // cases.
                        var res = SetValuesByKey(key.ToUpper(), values);
                        if (!res)
                        {
                            SXS26new_2xConfiguration.Instance.Log += string.Format("Chyba při čtení konfigurace: - klíč '{0}'", key.ToUpper());
                        }

                        return res;
                    }
                }
            }
            catch (Exception ex)
            {
                // A missing colon after the rewrite, or any exception while storing, is logged and
                // rejects the line, as in ParsingString.
                SXS26new_2xConfiguration.Instance.Log += string.Format("Chyba při čtení konfigurace: '{0}'", ex.ToString());
                return false;
            }

            return false;
        }

        /// <summary>
        /// Checks one value for an upper-case key and writes it into
        /// SXS26new_2xConfiguration.Instance. Returns false when a value breaks a hard limit, which
        /// makes the caller stop. Returns true both when the value was stored and when a case skips
        /// it, such as an unparsable IP address or an over-long number. A case that fails partway
        /// keeps what it already stored. Only the default case uses res; every other failure
        /// returns directly.
        /// </summary>
        private static bool SetValuesByKey(string key, string values)
        {
            bool res = true;
            if (!string.IsNullOrEmpty(key))
            {
                // partidayStr carries the name part of a +DIN or +VYSTUP key, meaning the text
                // after the prefix and its separator. prefix becomes the bare key that the switch
                // below matches.
                string partidayStr = string.Empty;
                string prefix = string.Empty;
                bool isDin = false;
                bool isOutput = false;

              
                // hack
                if (key.IndexOf("+DIN1") != -1)
                {
                    // These tests find the marker anywhere in the key, not only at its start. The
                    // first match in the order +DIN1 to +DIN5 wins.
                    prefix = "+DIN1";
                    isDin = true;
                }
                else if (key.IndexOf("+DIN2") != -1)
                {
                    prefix = "+DIN2";
                    isDin = true;
                }
                else if (key.IndexOf("+DIN3") != -1)
                {
                    prefix = "+DIN3";
                    isDin = true;
                }
                else if (key.IndexOf("+DIN4") != -1)
                {
                    prefix = "+DIN4";
                    isDin = true;
                }
                else if (key.IndexOf("+DIN5") != -1)
                {
                    prefix = "+DIN5";
                    isDin = true;
                }
                else
                {
                    isDin = false;
                }

                // Output keys are detected the same way as input keys. A +VYSTUP prefix found here
                // replaces any DIN prefix set above.
                if (key.IndexOf("+VYSTUP1", 0, key.Length) != -1)
                {
                    prefix = "+VYSTUP1";
                    isOutput = true;
                }
                else if (key.IndexOf("+VYSTUP2") != -1)
                {
                    prefix = "+VYSTUP2";
                    isOutput = true;
                }
                else
                {
                    isOutput = false;
                }

                // The name starts one character past the prefix, skipping the '=' that
                // SaveConfiguration writes. Example: "+DIN3=GARAZ" has length 11, so index is 6,
                // partidayStr is "GARAZ" and key is "+DIN3". The name is already upper case
                // because the caller upper-cased the whole key. A bare "+DIN3" has length 5, so it
                // keeps an empty name.
                if (isDin && key.Length > 5)
                {
                    int index = prefix.Length + 1;
                    partidayStr = key.Substring(index, key.Length - index).TrimStart(' ').Trim();
                    key = prefix;
                }

                // Same split for outputs, whose prefix has eight characters. "+VYSTUP2=SIRENA"
                // gives index 9, partidayStr "SIRENA" and key "+VYSTUP2". A bare "+VYSTUP2" of
                // length 8 keeps an empty name.
                if (isOutput && key.Length > 8)
                {
                    int index = prefix.Length + 1;
                    partidayStr = key.Substring(index, key.Length - index).TrimStart(' ').Trim();
                    key = prefix;
                }
                
                // Each case checks the value for its key and stores it. Returning false rejects
                // the whole line. A break with nothing stored accepts the line and leaves the old
                // value in place.
                switch (key)
                {
                    // VERZE and UDRO are accepted and ignored, so the VERZE line that
                    // SaveConfiguration writes loads back without effect.
                    case "VERZE":
                        break;
                    case "UDRO":
                        break;
                    case "MODIFIKACE":
                       // MODIFIKACE must be exactly eight decimal digits, one setting per
                       // position. Worked example: "91100123" passes the leading 9, sets EZS and
                       // CRYPTED, and clears CENTRAL. It then sets SelectedPathBackup2 =
                       // 0, SelectedPathBackup1 = 1, SelectedPathMain = 2 and SelectedConnection =
                       // 3.
                       if(values.Length == 8)
                        {
                            for (int index = 0; index < values.Length; index++)
                            {
                                int v;
                                char ch = values[index];
                                // A character that is not a digit rejects the line. Nothing is
                                // undone on a rejection, so earlier positions stay stored.
                                // Example: "91114000" sets EZS, CRYPTED and CENTRAL from positions
                                // 1 to 3, then fails at position 4, whose digit 4 is out of range.
                                if (int.TryParse(ch.ToString(), out v))
                                {
                                    switch (index)
                                    {
                                        // Position 0 must be 9; any other digit rejects the line
                                        // before anything is stored.
                                        case 0:
                                            if (v != 9)
                                            {
                                                return false;
                                            }
                                            break;
                                        case 1:
                                            // Positions 1 to 3 switch EZS, CRYPTED and CENTRAL on
                                            // for a 1 and off for any other digit.
                                            SXS26new_2xConfiguration.Instance.EZS = v == 1;
                                            break;
                                        case 2: // kodování
                                            SXS26new_2xConfiguration.Instance.CRYPTED = v == 1;
                                            break;
                                        case 3:  // modifikace centrály
                                            SXS26new_2xConfiguration.Instance.CENTRAL = v == 1;
                                            break;
                                        case 4:  // back index GPRS2
                                            // Positions 4 to 7 accept only 0 to 3. A digit from 4
                                            // to 9 rejects the line here and in the three position
                                            // checks below.
                                            if (v >= 0 && v < 4)
                                            {
                                                SXS26new_2xConfiguration.Instance.SelectedPathBackup2 = v;
                                            }
                                            else
                                            {
                                                return false;
                                            }
                                            break;
                                        case 5:  // back index GPRS1
                                            if (v >= 0 && v < 4)
                                            {
                                                SXS26new_2xConfiguration.Instance.SelectedPathBackup1 = v;                                                
                                            }
                                            else
                                            {
                                                return false;
                                            }
                                            break;
                                        case 6: // main index
                                            if (v >= 0 && v < 4)
                                            {
                                                SXS26new_2xConfiguration.Instance.SelectedPathMain = v;
                                            }
                                            else
                                            {
                                                return false;
                                            }
                                            break;
                                        case 7: // selected
                                            if (v >= 0 && v < 4)
                                            {
                                                SXS26new_2xConfiguration.Instance.SelectedConnection = v;
                                            }
                                            else
                                            {
                                                return false;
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
                        // Reached once all eight positions have passed, which accepts the line.
                        break;
                    case "HESLO":
                        // Up to ten characters, and an empty value is allowed. The caller has
                        // already trimmed the value, so leading and trailing spaces can never be
                        // part of the password.
                        if (values.Length <= 10)
                        {
                            string passW = values.Trim();
                            SXS26new_2xConfiguration.Instance.HESLO = passW;
                        }
                        else
                        {
                            return false;
                        }
                        break;
                    case "SERIAL":
                        // The value is read as hexadecimal and stored as its decimal text: "1A2B"
                        // becomes "6699". A value that does not parse, including an empty one,
                        // leaves serialNum at 0, stores "0" and still accepts the line.
                        // SaveConfiguration never writes SERIAL, so it is not written back.
                        long serialNum = 0;
                        long.TryParse(values, NumberStyles.HexNumber,CultureInfo.InvariantCulture, out serialNum);
                        SXS26new_2xConfiguration.Instance.SerialNum = serialNum.ToString();
                        break;
                    // At most eight characters, and the text must be a valid int; an empty value
                    // is stored as 0. The PIN is kept as a number, so
                    // leading zeros do not survive: "0042" loads as 42 and is written back as
                    // "42".
                    case "PIN": // PIN
                        if (values.Length <= 8)
                        {
                            int testInt = 0;

                            // Besides the empty case, int.TryParse also accepts a leading sign, so
                            // "-123" fits the eight characters and is stored as -123.
                            if (values.Length == 0 || int.TryParse(values, out testInt))
                            {
                                SXS26new_2xConfiguration.Instance.PIN = testInt;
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
                    case "LANIPNET":
                        // A value that IPAddress.TryParse rejects, including an empty one, is
                        // skipped: the line is accepted and LANIPNET keeps its old value. A parsed
                        // address is stored in the text form IPAddress.ToString gives, not as it
                        // was typed.
                        IPAddress internetIp = null;
                        IPAddress.TryParse(values,out internetIp);

                        if(internetIp == null)
                        {
                            break;
                        }
                        SXS26new_2xConfiguration.Instance.LANIPNET = internetIp.ToString();
                        break;
                    case "LANPORTNET":
                        int internetPort = 0;

                        // A value longer than six characters is skipped, and the line is still
                        // accepted. A shorter value that does not parse, including an empty one,
                        // rejects the line. No range check follows, so "99999" is stored as 99999.
                        if (values.Length > 6)
                        {
                            break;
                        }

                        if (int.TryParse(values, out internetPort))
                        {
                            SXS26new_2xConfiguration.Instance.LANPORTNET = internetPort;
                        }
                        else
                        {
                            return false;
                        }

                        break;
                    case "LANDHCP":
                        // Stored as text of up to fifteen characters, with no check of what the
                        // characters are.
                        if (values.Length <= 15)
                        {
                            SXS26new_2xConfiguration.Instance.LANDHCP = values;
                        }
                        else
                        {
                            return false;
                        }
                        
                        break;
                    case "LANIPPCO":
                        IPAddress ipPco = null;
                        // Same rule as LANIPNET: an unparsable address is skipped without failing
                        // the line, and a parsed one is stored in normalized text form.
                        IPAddress.TryParse(values, out ipPco);
                        if (ipPco == null)
                        {
                            break;
                        }
                        SXS26new_2xConfiguration.Instance.LANIPPCO = ipPco.ToString();
                        break;
                    case "LANPORTPCO":
                        int port = 0;
                        // Same limits as LANPORTNET: a value over six characters is skipped, and a
                        // shorter one that is not a number rejects the line.
                        if (values.Length > 6)
                        {
                            break;
                        }

                        if (int.TryParse(values, out port))
                        {
                            SXS26new_2xConfiguration.Instance.LANPORTPCO = port;
                        }
                        else
                        {
                            return false;
                        }
                        break;
                    case "LANUDR":
                        int timeUdr = 0;
                        // At most three characters. "1000" is skipped and the line accepted, "abc"
                        // rejects the line, and "-12" passes as -12 because int.TryParse accepts a
                        // sign.
                        if (values.Length > 3)
                        {
                            break;
                        }

                        if (int.TryParse(values, out timeUdr))
                        {
                            SXS26new_2xConfiguration.Instance.LANUDR = timeUdr;
                        }
                        else
                        {
                            return false;
                        }
                        break;
                    case "LANGATE":
                        IPAddress lanGate = null;
                        // Follows the LANIPNET rule: unparsable text is skipped and a parsed
                        // address is stored in normalized text form.
                        IPAddress.TryParse(values, out lanGate);
                        if (lanGate == null)
                        {
                            break;
                        }

                        SXS26new_2xConfiguration.Instance.LANGATE = lanGate.ToString();
                        break;
                    case "LANWAIT":
                        int lanWait = 0;
                        // Three-character limit, as for LANUDR. An empty value is within the limit
                        // but fails int.TryParse, so it rejects the line.
                        if (values.Length > 3)
                        {
                            break;
                        }

                        if (int.TryParse(values, out lanWait))
                        {
                            SXS26new_2xConfiguration.Instance.LANWAIT = lanWait;
                        }
                        else
                        {
                            return false;
                        }
                        break;
                    case "LANZALUDRZ":
                        int lanZalUdrz = 0;
                        // Same three-character rule as LANUDR: too long is skipped, and a shorter
                        // value that is not a number rejects the line.
                        if (values.Length > 3)
                        {
                            break;
                        }

                        if (int.TryParse(values, out lanZalUdrz))
                        {
                            SXS26new_2xConfiguration.Instance.LANZALUDRZ = lanZalUdrz;
                        }
                        else
                        {
                            return false;
                        }
                        break;
                    case "IDCISLO":
                        // Kept as text, so leading zeros survive here, unlike PIN: "0042" stays
                        // "0042". Any characters are accepted, up to four.
                        if (values.Length <= 4)
                        {
                            SXS26new_2xConfiguration.Instance.IDCISLO = values;
                        }
                        else
                        {
                            return false;
                        }
                      
                        break;
                    case "LANNETMASK":
                        int mask = 0;
                        // At most two characters. The number is cast straight to SubnetMaskEnum
                        // without checking that the enum names it, so any value from -9 to 99 is
                        // stored. SaveConfiguration and GenerateCfgProperty write it back as the
                        // same integer.
                        if (values.Length > 2)
                        {
                            break;
                        }

                        if (int.TryParse(values, out mask))
                        {
                            SXS26new_2xConfiguration.Instance.LANNETMASK = (SubnetMaskEnum)mask;
                        }
                        else
                        {
                            return false;
                        }
                        break;
                    case "LANZTRATA":
                        int lanztrata = 0;
                        // Same three-character rule as LANUDR.
                        if (values.Length > 3)
                        {
                            break;
                        }

                        if (int.TryParse(values, out lanztrata))
                        {
                            SXS26new_2xConfiguration.Instance.LANZTRATA = lanztrata;
                        }
                        else
                        {
                            return false;
                        }
                        break;
                    case "APN":
                        // Text of up to twenty characters. Its case is kept, because only the key
                        // is upper-cased.
                        if (values.Length <= 20)
                        {
                            SXS26new_2xConfiguration.Instance.APN = values;
                        }
                        else
                        {
                            return false;
                        }
                        break;
                    case "IPADR1":
                        IPAddress ipadr = null;
                        // Same address rule as LANIPNET: unparsable text leaves IPADR1 unchanged
                        // and accepts the line.
                        IPAddress.TryParse(values, out ipadr);
                        if (ipadr == null)
                        {
                            break;
                        }
                        SXS26new_2xConfiguration.Instance.IPADR1 = ipadr.ToString();
                        break;
                    case "OBJEKT1":
                        int objekt = 0;
                        // Up to five characters: "12345" is stored, "123456" is skipped with the
                        // line accepted, and "12a" rejects the line.
                        if (values.Length > 5)
                        {
                            break;
                        }

                        if (int.TryParse(values, out objekt))
                        {
                            SXS26new_2xConfiguration.Instance.OBJEKT1 = objekt;
                        }
                        else
                        {
                            return false;
                        }
                        break;
                    case "UDRZ":
                        int udrz = 0;
                        // Same three-character rule as LANUDR.
                        if (values.Length > 3)
                        {
                            break;
                        }

                        if (int.TryParse(values, out udrz))
                        {
                            SXS26new_2xConfiguration.Instance.UDRZ = udrz;
                        }
                        else
                        {
                            return false;
                        }
                        break;
                    case "GPRSZALUDRZ":
                        int gprsZalUdrz = 0;
                        // Same three-character rule as LANUDR.
                        if (values.Length > 3)
                        {
                            break;
                        }

                        if (int.TryParse(values, out gprsZalUdrz))
                        {
                            SXS26new_2xConfiguration.Instance.GPRSZALUDRZ = gprsZalUdrz;
                        }
                        else
                        {
                            return false;
                        }
                        break;
                    case "CISLO1":
                        // Twelve characters of text at most. This number is a top-level setting;
                        // unlike CISLO2 to CISLO9, it does not belong to Contacts.
                        if (values.Length <= 12)
                        {
                            SXS26new_2xConfiguration.Instance.CISLO1 = values;
                        }
                        else
                        {
                            return false;
                        }
                        
                        break;
                    case "SIT1":
                        int sit = 0;
                        // Same three-character rule as LANUDR.
                        if (values.Length > 3)
                        {
                            break;
                        }

                        if (int.TryParse(values, out sit))
                        {
                            SXS26new_2xConfiguration.Instance.SIT1 = sit;
                        }
                        else
                        {
                            return false;
                        }
                        break;
                    case "ADRESA1":
                        int adresa1 = 0;
                        // Same three-character rule as LANUDR.
                        if (values.Length > 3)
                        {
                            break;
                        }

                        if (int.TryParse(values, out adresa1))
                        {
                            SXS26new_2xConfiguration.Instance.ADRESA1 = adresa1;
                        }
                        else
                        {
                            return false;
                        }
                        break;
                    case "TEST":
                        int vTest = 0;
                        // Up to four characters, counting an optional leading '#'. "#60" sets
                        // NOSENDINFO and TEST = 60, while "60" clears NOSENDINFO and sets TEST =
                        // 60. A remainder that is not a number leaves TEST unchanged, and the line
                        // still succeeds.
                        if (values.Length <= 4)
                        {
                            // The IndexOf test is false for an empty value, so values[0] is never
                            // read on an empty string. An empty TEST therefore clears NOSENDINFO
                            // and leaves TEST as it was.
                            if ((values.IndexOf('#') != -1) && (values[0] == '#'))
                            {
                                // After the '#' is cut off, the rest is trimmed again, so "# 60"
                                // also gives 60.
                                values = values.Substring(1,values.Length -1).TrimStart(' ').Trim();
                                SXS26new_2xConfiguration.Instance.NOSENDINFO = true;
                            }
                            else SXS26new_2xConfiguration.Instance.NOSENDINFO = false;

                            if (int.TryParse(values, out vTest))
                            {
                                SXS26new_2xConfiguration.Instance.TEST = vTest;
                            }
                        }
                        else
                        {
                            return false;
                        }   
                        break;
                    case "SMSZALUDRZ":
                        // Same three-character rule as LANUDR.
                        int smsZalUdrz = 0;
                        if (values.Length > 3)
                        {
                            break;
                        }

                        if (int.TryParse(values, out smsZalUdrz))
                        {
                            SXS26new_2xConfiguration.Instance.SMSZALUDRZ =smsZalUdrz;
                        }
                        else
                        {
                            return false;
                        }
                        break;
                    case "+DIN1":
                        // Runs only when the singleton holds exactly six inputs; otherwise the
                        // line is accepted and nothing changes. +DIN1 to +DIN5 fill Inputs[0] to
                        // Inputs[4], so Inputs[5] is never loaded from text.
                        if (SXS26new_2xConfiguration.Instance.Inputs != null)
                        {
                            if (SXS26new_2xConfiguration.Instance.Inputs.Count == 6)
                            {
                                // The name is set before ParserInput checks the value, so a
                                // rejected value still leaves the new name in place. partidayStr
                                // is empty for a bare +DIN1 key, so such a line clears any name
                                // stored earlier.
                                SXS26new_2xConfiguration.Instance.Inputs[0].Name = partidayStr;
                                if (!ParserInput(values, SXS26new_2xConfiguration.Instance.Inputs[0]))
                                {
                                    return false;
                                }
                            }
                        }
                        break;
                    case "+DIN2":
                        if (SXS26new_2xConfiguration.Instance.Inputs != null)
                        {
                            if (SXS26new_2xConfiguration.Instance.Inputs.Count == 6)
                            {
                                SXS26new_2xConfiguration.Instance.Inputs[1].Name = partidayStr;
                                if (!ParserInput(values, SXS26new_2xConfiguration.Instance.Inputs[1]))
                                {
                                    return false;
                                }
                            }
                        }
                        break;
                    case "+DIN3":
                        if (SXS26new_2xConfiguration.Instance.Inputs != null)
                        {
                            if (SXS26new_2xConfiguration.Instance.Inputs.Count == 6)
                            {
                                SXS26new_2xConfiguration.Instance.Inputs[2].Name = partidayStr;
                                if (!ParserInput(values, SXS26new_2xConfiguration.Instance.Inputs[2]))
                                {
                                    return false;
                                }
                            }
                        }
                        break;
                    case "+DIN4":
                        if (SXS26new_2xConfiguration.Instance.Inputs != null)
                        {
                            if (SXS26new_2xConfiguration.Instance.Inputs.Count == 6)
                            {
                                SXS26new_2xConfiguration.Instance.Inputs[3].Name = partidayStr;
                                if (!ParserInput(values, SXS26new_2xConfiguration.Instance.Inputs[3]))
                                {
                                    return false;
                                }
                            }
                        }
                        break;
                    case "+DIN5":
                        if (SXS26new_2xConfiguration.Instance.Inputs != null)
                        {
                            if (SXS26new_2xConfiguration.Instance.Inputs.Count == 6)
                            {
                                SXS26new_2xConfiguration.Instance.Inputs[4].Name = partidayStr;
                                if(!ParserInput(values, SXS26new_2xConfiguration.Instance.Inputs[4]))
                                {
                                    return false;
                                }
                            }
                        }
                        break;



                    case "+VYSTUP1":
                        // Requires exactly two outputs; otherwise the line is accepted with no
                        // change. As with inputs, the name is set before ParserOutput runs and
                        // stays even when the value is rejected. A bare key clears the name.
                        if (SXS26new_2xConfiguration.Instance.Outputs != null)
                        {
                            if (SXS26new_2xConfiguration.Instance.Outputs.Count == 2)
                            {
                                SXS26new_2xConfiguration.Instance.Outputs[0].Name = partidayStr;

                                if (!ParserOutput(values, SXS26new_2xConfiguration.Instance.Outputs[0]))
                                {
                                    return false;
                                }
                            }
                        }
                        break;
                    case "+VYSTUP2":
                        if (SXS26new_2xConfiguration.Instance.Outputs != null)
                        {
                            if (SXS26new_2xConfiguration.Instance.Outputs.Count == 2)
                            {
                                SXS26new_2xConfiguration.Instance.Outputs[1].Name = partidayStr;

                                if (!ParserOutput(values, SXS26new_2xConfiguration.Instance.Outputs[1]))
                                {
                                    return false;
                                }
                            }
                        }
                        break;
                    case "PAPPRJM":
                        // Fifteen characters of text at most, with case kept.
                        if (values.Length <= 15)
                        {
                            SXS26new_2xConfiguration.Instance.PAPPRJM = values;
                        }
                        else
                        {
                            return false;
                        }
                        
                        break;
                    case "PAPHESL":
                        // Fifteen characters of text at most, with case kept.
                        if (values.Length <= 15)
                        {
                            SXS26new_2xConfiguration.Instance.PAPHESL = values;
                        }
                        else
                        {
                            return false;
                        }
                        
                        break;
                    case "CISLO2":  // 1
                        // CISLO2 to CISLO9 fill Contacts[0] to Contacts[7], so CISLOn goes to
                        // Contacts[n - 2]. SaveConfiguration writes each contact as CISLO plus
                        // Number + 1, so the round trip only works when Contacts[i].Number equals
                        // i + 1. A value over twelve characters rejects the line even when the
                        // contact list is missing.
                        if (values.Length <= 12)
                        {
                            if (SXS26new_2xConfiguration.Instance.Contacts != null)
                            {
                                if (SXS26new_2xConfiguration.Instance.Contacts.Count == 8)
                                {
                                    SXS26new_2xConfiguration.Instance.Contacts[0].Name = values;
                                }
                            }
                        }
                        else
                        {
                            return false;
                        }
                       
                        break;
                    case "CISLO3":   // 2
                        if (values.Length <= 12)
                        {
                            if (SXS26new_2xConfiguration.Instance.Contacts != null)
                            {
                                if (SXS26new_2xConfiguration.Instance.Contacts.Count == 8)
                                {
                                    SXS26new_2xConfiguration.Instance.Contacts[1].Name = values;
                                }
                            }
                        }
                        else
                        {
                            return false;
                        }
                       
                        break;
                    case "CISLO4":   // 3
                        if (values.Length <= 12)
                        {
                            if (SXS26new_2xConfiguration.Instance.Contacts != null)
                            {
                                if (SXS26new_2xConfiguration.Instance.Contacts.Count == 8)
                                {
                                    SXS26new_2xConfiguration.Instance.Contacts[2].Name = values;
                                }
                            }
                        }
                        else
                        {
                            return false;
                        }
                  
                        break;
                    case "CISLO5":   // 4
                        if (values.Length <= 12)
                        {
                            if (SXS26new_2xConfiguration.Instance.Contacts != null)
                            {
                                if (SXS26new_2xConfiguration.Instance.Contacts.Count == 8)
                                {
                                    SXS26new_2xConfiguration.Instance.Contacts[3].Name = values;
                                }
                            }
                        }
                        else
                        {
                            return false;
                        }
                    
                        break;
                    case "CISLO6":   // 5
                        if (values.Length <= 12)
                        {
                            if (SXS26new_2xConfiguration.Instance.Contacts != null)
                            {
                                if (SXS26new_2xConfiguration.Instance.Contacts.Count == 8)
                                {
                                    SXS26new_2xConfiguration.Instance.Contacts[4].Name = values;
                                }
                            }
                        }
                        else
                        {
                            return false;
                        }
                      
                        break;
                    case "CISLO7":   // 6
                        if (values.Length <= 12)
                        {
                            if (SXS26new_2xConfiguration.Instance.Contacts != null)
                            {
                                if (SXS26new_2xConfiguration.Instance.Contacts.Count == 8)
                                {
                                    SXS26new_2xConfiguration.Instance.Contacts[5].Name = values;
                                }
                            }
                        }
                        else
                        {
                            return false;
                        }
                    
                        break;
                    case "CISLO8":  // 7
                        if (values.Length <= 12)
                        {
                            if (SXS26new_2xConfiguration.Instance.Contacts != null)
                            {
                                if (SXS26new_2xConfiguration.Instance.Contacts.Count == 8)
                                {
                                    SXS26new_2xConfiguration.Instance.Contacts[6].Name = values;
                                }
                            }
                        }
                        else
                        {
                            return false;
                        }
                       
                        break;
                    case "CISLO9": // 8
                        if (values.Length <= 12)
                        {
                            if (SXS26new_2xConfiguration.Instance.Contacts != null)
                            {
                                if (SXS26new_2xConfiguration.Instance.Contacts.Count == 8)
                                {
                                    SXS26new_2xConfiguration.Instance.Contacts[7].Name = values;
                                }
                            }
                        }
                        else
                        {
                            return false;
                        }
                       
                        break;
                    case "C1S":  // sms
                        // The Cn keys address Contacts[n - 1]. C1S, C1I and C1O set the SMS, input
                        // and object selections of Contacts[0], at most three, six and eight
                        // characters. They are stored as given, with no check of which characters
                        // they hold. SaveConfiguration writes them as C plus Number, which matches
                        // only when Contacts[i].Number is i + 1.
                        if (values.Length <= 3)
                        {
                            if (SXS26new_2xConfiguration.Instance.Contacts != null)
                            {
                                if (SXS26new_2xConfiguration.Instance.Contacts.Count == 8)
                                {
                                    SXS26new_2xConfiguration.Instance.Contacts[0].SelectedSMS = values;
                                }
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
                            if (SXS26new_2xConfiguration.Instance.Contacts != null)
                            {
                                if (SXS26new_2xConfiguration.Instance.Contacts.Count == 8)
                                {
                                    SXS26new_2xConfiguration.Instance.Contacts[0].SelectedInputs = values;
                                }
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
                            if (SXS26new_2xConfiguration.Instance.Contacts != null)
                            {
                                if (SXS26new_2xConfiguration.Instance.Contacts.Count == 8)
                                {
                                    SXS26new_2xConfiguration.Instance.Contacts[0].SelectedObjects = values;
                                }
                            }
                        }
                        else
                        {
                            return false;
                        }
                        break;
                    case "C2S":  // sms
                        if (values.Length <= 3)
                        {
                            if (SXS26new_2xConfiguration.Instance.Contacts != null)
                            {
                                if (SXS26new_2xConfiguration.Instance.Contacts.Count == 8)
                                {
                                    SXS26new_2xConfiguration.Instance.Contacts[1].SelectedSMS = values;
                                }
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
                            if (SXS26new_2xConfiguration.Instance.Contacts != null)
                            {
                                if (SXS26new_2xConfiguration.Instance.Contacts.Count == 8)
                                {
                                    SXS26new_2xConfiguration.Instance.Contacts[1].SelectedInputs = values;
                                }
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
                            if (SXS26new_2xConfiguration.Instance.Contacts != null)
                            {
                                if (SXS26new_2xConfiguration.Instance.Contacts.Count == 8)
                                {
                                    SXS26new_2xConfiguration.Instance.Contacts[1].SelectedObjects = values;
                                }
                            }
                        }
                        else
                        {
                            return false;
                        }
                        break;
                    case "C3S":  // sms
                        if (values.Length <= 3)
                        {
                            if (SXS26new_2xConfiguration.Instance.Contacts != null)
                            {
                                if (SXS26new_2xConfiguration.Instance.Contacts.Count == 8)
                                {
                                    SXS26new_2xConfiguration.Instance.Contacts[2].SelectedSMS = values;
                                }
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
                            if (SXS26new_2xConfiguration.Instance.Contacts != null)
                            {
                                if (SXS26new_2xConfiguration.Instance.Contacts.Count == 8)
                                {
                                    SXS26new_2xConfiguration.Instance.Contacts[2].SelectedInputs = values;
                                }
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
                            if (SXS26new_2xConfiguration.Instance.Contacts != null)
                            {
                                if (SXS26new_2xConfiguration.Instance.Contacts.Count == 8)
                                {
                                    SXS26new_2xConfiguration.Instance.Contacts[2].SelectedObjects = values;
                                }
                            }
                        }
                        else
                        {
                            return false;
                        }
                        break;
                    case "C4S":  // sms
                        if (values.Length <= 3)
                        {
                            if (SXS26new_2xConfiguration.Instance.Contacts != null)
                            {
                                if (SXS26new_2xConfiguration.Instance.Contacts.Count == 8)
                                {
                                    SXS26new_2xConfiguration.Instance.Contacts[3].SelectedSMS = values;
                                }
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
                            if (SXS26new_2xConfiguration.Instance.Contacts != null)
                            {
                                if (SXS26new_2xConfiguration.Instance.Contacts.Count == 8)
                                {
                                    SXS26new_2xConfiguration.Instance.Contacts[3].SelectedInputs = values;
                                }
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
                            if (SXS26new_2xConfiguration.Instance.Contacts != null)
                            {
                                if (SXS26new_2xConfiguration.Instance.Contacts.Count == 8)
                                {
                                    SXS26new_2xConfiguration.Instance.Contacts[3].SelectedObjects = values;
                                }
                            }
                        }
                        else
                        {
                            return false;
                        }
                        break;
                    case "C5S":  // sms
                        if (values.Length <= 3)
                        {
                            if (SXS26new_2xConfiguration.Instance.Contacts != null)
                            {
                                if (SXS26new_2xConfiguration.Instance.Contacts.Count == 8)
                                {
                                    SXS26new_2xConfiguration.Instance.Contacts[4].SelectedSMS = values;
                                }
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
                            if (SXS26new_2xConfiguration.Instance.Contacts != null)
                            {
                                if (SXS26new_2xConfiguration.Instance.Contacts.Count == 8)
                                {
                                    SXS26new_2xConfiguration.Instance.Contacts[4].SelectedInputs = values;
                                }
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
                            if (SXS26new_2xConfiguration.Instance.Contacts != null)
                            {
                                if (SXS26new_2xConfiguration.Instance.Contacts.Count == 8)
                                {
                                    SXS26new_2xConfiguration.Instance.Contacts[4].SelectedObjects = values;
                                }
                            }
                        }
                        else
                        {
                            return false;
                        }
                        break;
                    case "C6S":  // sms
                        if (values.Length <= 3)
                        {
                            if (SXS26new_2xConfiguration.Instance.Contacts != null)
                            {
                                if (SXS26new_2xConfiguration.Instance.Contacts.Count == 8)
                                {
                                    SXS26new_2xConfiguration.Instance.Contacts[5].SelectedSMS = values;
                                }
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
                            if (SXS26new_2xConfiguration.Instance.Contacts != null)
                            {
                                if (SXS26new_2xConfiguration.Instance.Contacts.Count == 8)
                                {
                                    SXS26new_2xConfiguration.Instance.Contacts[5].SelectedInputs = values;
                                }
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
                            if (SXS26new_2xConfiguration.Instance.Contacts != null)
                            {
                                if (SXS26new_2xConfiguration.Instance.Contacts.Count == 8)
                                {
                                    SXS26new_2xConfiguration.Instance.Contacts[5].SelectedObjects = values;
                                }
                            }
                        }
                        else
                        {
                            return false;
                        }
                        break;
                    case "C7S":  // sms 
                        if (values.Length <= 3)
                        {
                            if (SXS26new_2xConfiguration.Instance.Contacts != null)
                            {
                                if (SXS26new_2xConfiguration.Instance.Contacts.Count == 8)
                                {
                                    SXS26new_2xConfiguration.Instance.Contacts[6].SelectedSMS = values;
                                }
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
                            if (SXS26new_2xConfiguration.Instance.Contacts != null)
                            {
                                if (SXS26new_2xConfiguration.Instance.Contacts.Count == 8)
                                {
                                    SXS26new_2xConfiguration.Instance.Contacts[6].SelectedInputs = values;
                                }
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
                            if (SXS26new_2xConfiguration.Instance.Contacts != null)
                            {
                                if (SXS26new_2xConfiguration.Instance.Contacts.Count == 8)
                                {
                                    SXS26new_2xConfiguration.Instance.Contacts[6].SelectedObjects = values;
                                }
                            }
                        }
                        else
                        {
                            return false;
                        }
                    
                        break;
                    case "C8S":  // sms
                        if (values.Length <= 3)
                        {
                            if (SXS26new_2xConfiguration.Instance.Contacts != null)
                            {
                                if (SXS26new_2xConfiguration.Instance.Contacts.Count == 8)
                                {
                                    SXS26new_2xConfiguration.Instance.Contacts[7].SelectedSMS = values;
                                }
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
                            if (SXS26new_2xConfiguration.Instance.Contacts != null)
                            {
                                if (SXS26new_2xConfiguration.Instance.Contacts.Count == 8)
                                {
                                    SXS26new_2xConfiguration.Instance.Contacts[7].SelectedInputs = values;
                                }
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
                            if (SXS26new_2xConfiguration.Instance.Contacts != null)
                            {
                                if (SXS26new_2xConfiguration.Instance.Contacts.Count == 8)
                                {
                                    SXS26new_2xConfiguration.Instance.Contacts[7].SelectedObjects = values;
                                }
                            }
                        }
                        else
                        {
                            return false;
                        }
                        break;
                    case "CIDOBJ":
                        {
                            // Needs exactly eight objects; with any other count, the line is
                            // accepted and nothing changes.
                            if (SXS26new_2xConfiguration.Instance.Objects != null)
                            {
                                if (SXS26new_2xConfiguration.Instance.Objects.Count == 8)
                                {
                                    // Piece i of the list goes to Objects[i], so positions are
                                    // fixed. Example: "ABCDName;;EFGHOther" sets Objects[0] and
                                    // Objects[2] and leaves Objects[1] untouched, because empty
                                    // pieces are skipped.
                                    string[] itemsObj = values.Split(';');
                                    // At most nine pieces. Eight entries followed by a trailing
                                    // ';' split into nine pieces, and the last one is empty and skipped.
                                    if (itemsObj.Length <= 9)
                                    {
                                        for (int i = 0; i < itemsObj.Length; i++)
                                        {
                                            if (!string.IsNullOrEmpty(itemsObj[i]))
                                            {
                                                // A piece longer than four characters and under
                                                // fifteen after trimming splits into a
                                                // four-character CID and a name. Example: "ABCDName"
                                                // gives CID "ABCD" and Name "Name". "ABCD " also
                                                // passes this test, but its name is blank after
                                                // trimming, so it rejects the line.
                                                if ((itemsObj[i].Trim().Length < 15) && (itemsObj[i].Length > 4))
                                                {
                                                    string cidObjStr = itemsObj[i].Substring(0, 4).TrimStart(' ').Trim();
                                                    string objNameStr = itemsObj[i].Substring(4, itemsObj[i].Length - 4).TrimStart(' ').Trim();

                                                    if ((!string.IsNullOrEmpty(cidObjStr)) && (!string.IsNullOrEmpty(objNameStr)))
                                                    {
                                                        SXS26new_2xConfiguration.Instance.Objects[i].CID = cidObjStr;
                                                        SXS26new_2xConfiguration.Instance.Objects[i].Name = objNameStr;
                                                    }
                                                    else
                                                    {
                                                        return false;
                                                    }
                                                }
                                                else
                                                {
                                                    // A piece of at most four characters becomes the
                                                    // CID, untrimmed, with an empty name, so "AB" sets
                                                    // CID "AB". A piece of fifteen or more trimmed
                                                    // characters fails both tests and is skipped,
                                                    // leaving that object as it was.
                                                    if (itemsObj[i].Length < 5)
                                                    {
                                                        SXS26new_2xConfiguration.Instance.Objects[i].CID = itemsObj[i];
                                                        SXS26new_2xConfiguration.Instance.Objects[i].Name = string.Empty;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        return false;
                                    }
                                }
                            }
                        }
                        break;
                    case "CIDZONE":
                        {
                            if (SXS26new_2xConfiguration.Instance.Zones != null)
                            {
                                // Needs exactly 48 zones. Up to 49 pieces are allowed, so a ';'
                                // after the 48th entry still passes, leaving an empty last piece
                                // that is skipped.
                                if (SXS26new_2xConfiguration.Instance.Zones.Count == 48)
                                {
                                    string[] itemsZones = values.Split(';');
                                    if (itemsZones.Length <= 49)
                                    {
                                        for (int i = 0; i < itemsZones.Length; i++)
                                        {
                                            if (!string.IsNullOrEmpty(itemsZones[i]))
                                            {
                                                // The first two characters of each piece are
                                                // dropped, and the rest, trimmed, becomes the zone
                                                // description: "xyHall" gives "Hall". The zone's CID
                                                // is never touched. A piece whose text after the
                                                // first two characters is blank, such as "xy ",
                                                // rejects the line.
                                                if ((itemsZones[i].Trim().Length < 23) && (itemsZones[i].Length > 2))
                                                {
                                                    string objNameStr = itemsZones[i].Substring(2, itemsZones[i].Length - 2).TrimStart(' ').Trim();

                                                    if (!string.IsNullOrEmpty(objNameStr))
                                                    {
                                                        SXS26new_2xConfiguration.Instance.Zones[i].Description = objNameStr;
                                                    }
                                                    else
                                                    {
                                                        return false;
                                                    }
                                                }
                                                else
                                                {
                                                    // Unlike CIDOBJ and CIDTAB, a piece that is too
                                                    // short or too long is not skipped. It clears the
                                                    // zone's description instead, so "xy" and a piece of
                                                    // 23 or more trimmed characters both leave
                                                    // Description empty.
                                                    SXS26new_2xConfiguration.Instance.Zones[i].Description = string.Empty;                                                  
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        return false;
                                    }

                                }
                            }
                        }
                        break;
                    case "CIDTAB":
                        {
                            if (SXS26new_2xConfiguration.Instance.Codes != null)
                            {
                                // Needs exactly forty codes; with any other count, the line is
                                // accepted and nothing changes. Positions are fixed as in CIDOBJ:
                                // piece i sets Codes[i], and an empty piece leaves that code
                                // untouched.
                                if (SXS26new_2xConfiguration.Instance.Codes.Count == 40)
                                {
                                    string[] items = values.Split(';');
                                    // At most 40 pieces, and as in CIDZONE an empty piece after a
                                    // trailing ';' behind the fortieth entry.
                                    if (items.Length <= 41)
                                    {
                                        for (int i = 0; i < items.Length; i++)
                                        {
                                            if (!string.IsNullOrEmpty(items[i]))
                                            {
                                                // Example: "ABCDOpen" sets CID "ABCD" and
                                                // Description "Open". "ABCD " has a blank
                                                // description after the CID, so it rejects the line.
                                                // A piece of fifteen or more trimmed characters
                                                // fails this test and, being longer than four, is
                                                // skipped, leaving the code as it was.
                                                if ((items[i].Trim().Length < 15) && (items[i].Length > 4))
                                                {
                                                    string cidStr = items[i].Substring(0, 4).TrimStart(' ').Trim();
                                                    string descriptionStr = items[i].Substring(4, items[i].Length - 4).TrimStart(' ').Trim();

                                                    if ((!string.IsNullOrEmpty(cidStr)) && (!string.IsNullOrEmpty(descriptionStr)))
                                                    {
                                                        SXS26new_2xConfiguration.Instance.Codes[i].CID = cidStr;
                                                        SXS26new_2xConfiguration.Instance.Codes[i].Description = descriptionStr;
                                                    }
                                                    else
                                                    {
                                                        return false;
                                                    }
                                                }
                                                else
                                                {
                                                    // A piece of one to four characters sets the CID as
                                                    // written, spaces included, and clears the
                                                    // description: "AB" gives CID "AB".
                                                    if(items[i].Length < 5)  // xxxx;
                                                    {
                                                        SXS26new_2xConfiguration.Instance.Codes[i].CID = items[i];
                                                        SXS26new_2xConfiguration.Instance.Codes[i].Description = string.Empty;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        return false;
                                    }
                                }
                            }
                        }
                        break;
                    case "SENDSTAV":  // autoodeslani stavu
                        // A value over eight characters rejects the line before any contact is
                        // cleared.
                        if (values.Length <= 8)
                        {
                            if (SXS26new_2xConfiguration.Instance.Contacts != null)
                            {
                                if (SXS26new_2xConfiguration.Instance.Contacts.Count == 8)
                                {
                                    // Each digit 1 to 8 names a contact and sets SendState on
                                    // Contacts[digit - 1]: "135" marks Contacts[0], Contacts[2]
                                    // and Contacts[4]. Contacts not listed are cleared first, so
                                    // an empty value clears them all.
                                    foreach (Contacts contact in SXS26new_2xConfiguration.Instance.Contacts)
                                        contact.SendState = false;
                                    // Digits are read one at a time, so "18" marks Contacts[0] and
                                    // Contacts[7]. A repeated digit simply sets the same contact
                                    // again.
                                    for (int i = 0; i < values.Length; i++)
                                    {
                                        char ch = values[i];
                                        int v = -1;
                                        // int.TryParse leaves v at 0 for a character that is not a
                                        // digit, so a letter ends the loop the same way a 0 does.
                                        // The line is accepted and later digits are ignored: "1x3"
                                        // marks only Contacts[0]. Only the digit 9 reaches the
                                        // rejecting branch.
                                        int.TryParse(ch.ToString(), out v);

                                        if ((v <= 8) && (v > 0))
                                        {
                                            SXS26new_2xConfiguration.Instance.Contacts[(v - 1)].SendState = true;
                                        }
                                        else if (v == 0)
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
                    default:
                        // Any key not listed above, such as +DIN6 or a misspelt key, rejects the
                        // line and so stops LoadConfiguration.
                        SXS26new_2xConfiguration.Instance.Log += string.Format("Nebyl rozpoznán klíč '{0}' v konfiguračním souboru.", key);
                        res = false;
                        break;
                }
            }

            // True unless the default case ran, because every other failure has already returned.
            return res;
        }

        /// <summary>
        /// Uloz konfiguraci do souboru
        /// </summary>
        /// <param name="fs"></param>
        /// <returns></returns>
        public static bool SaveConfiguration(FileStream fs)
        {
            // Writes the configuration as "KEY: value" lines in code page 1250, in this order:
            // VERZE, the single settings, inputs, outputs, the two PAP values, contact numbers,
            // contact selections, the three CID lists and SENDSTAV. SERIAL and UDRO are never
            // written. Each list block is written only when its list exists with the expected
            // count. Disposing the writer also closes fs. Write errors reach the caller as
            // exceptions.
            using (StreamWriter sw = new StreamWriter(fs, Encoding.GetEncoding(1250)))
            {
                // Written but not read back: SetValuesByKey accepts VERZE and ignores it.
                sw.WriteLine(string.Concat("VERZE",  ": ", SXS26new_2xConfiguration.Instance.VERZE));
                // ParserExtension.GetModification supplies this value. Loading accepts only eight
                // digits whose first digit is 9, so any other text written here makes the saved
                // file stop loading at this line.
                sw.WriteLine(string.Concat("MODIFIKACE", ": ", ParserExtension.GetModification()));
                sw.WriteLine(string.Concat("PIN", ": ", SXS26new_2xConfiguration.Instance.PIN));
                // Text settings are written without length checks, but loading rejects HESLO over
                // ten, LANDHCP over fifteen, IDCISLO over four, APN over twenty and CISLO1 over
                // twelve characters. A longer value held in the singleton therefore produces a
                // file that stops loading at that line.
                sw.WriteLine(string.Concat("HESLO",  ": ", SXS26new_2xConfiguration.Instance.HESLO));
                // An empty IP or text setting is written as the key, a colon and a space. Loading
                // turns that into an empty value: the IP keys skip it, and the text keys store an
                // empty string.
                sw.WriteLine(string.Concat("LANIPNET", ": ", SXS26new_2xConfiguration.Instance.LANIPNET));
                // Number settings are written as plain integers. On reading, a number longer than
                // its key's limit is skipped without error, so the setting keeps whatever it held
                // before. The limits are six characters for the ports, five for OBJEKT1, two for
                // LANNETMASK and three for most others.
                sw.WriteLine(string.Concat("LANPORTNET", ": ", SXS26new_2xConfiguration.Instance.LANPORTNET));
                sw.WriteLine(string.Concat("LANDHCP", ": ", SXS26new_2xConfiguration.Instance.LANDHCP));
                sw.WriteLine(string.Concat("LANGATE",  ": ", SXS26new_2xConfiguration.Instance.LANGATE));
                sw.WriteLine(string.Concat("LANIPPCO", ": ", SXS26new_2xConfiguration.Instance.LANIPPCO));
                sw.WriteLine(string.Concat("LANPORTPCO", ": ", SXS26new_2xConfiguration.Instance.LANPORTPCO));
                sw.WriteLine(string.Concat("LANUDR",  ": ", SXS26new_2xConfiguration.Instance.LANUDR));
                sw.WriteLine(string.Concat("LANWAIT",  ": ", SXS26new_2xConfiguration.Instance.LANWAIT));
                sw.WriteLine(string.Concat("LANZALUDRZ",  ": ",SXS26new_2xConfiguration.Instance.LANZALUDRZ));
                sw.WriteLine(string.Concat("IDCISLO", ": ", SXS26new_2xConfiguration.Instance.IDCISLO));
                // The enum is written as its integer, the form that the LANNETMASK case casts
                // back.
                sw.WriteLine(string.Concat("LANNETMASK",  ": ",(int)SXS26new_2xConfiguration.Instance.LANNETMASK));
                sw.WriteLine(string.Concat("LANZTRATA",  ": ", SXS26new_2xConfiguration.Instance.LANZTRATA));
                sw.WriteLine(string.Concat("APN",  ": ", SXS26new_2xConfiguration.Instance.APN));
                sw.WriteLine(string.Concat("IPADR1",  ": ", SXS26new_2xConfiguration.Instance.IPADR1));
                sw.WriteLine(string.Concat("OBJEKT1",  ": ", SXS26new_2xConfiguration.Instance.OBJEKT1));
                sw.WriteLine(string.Concat("UDRZ",  ": ",SXS26new_2xConfiguration.Instance.UDRZ));
                sw.WriteLine(string.Concat("GPRSZALUDRZ",  ": ", SXS26new_2xConfiguration.Instance.GPRSZALUDRZ));
                sw.WriteLine(string.Concat("CISLO1",  ": ", SXS26new_2xConfiguration.Instance.CISLO1));
                sw.WriteLine(string.Concat("SIT1",  ": ", SXS26new_2xConfiguration.Instance.SIT1));
                sw.WriteLine(string.Concat("ADRESA1",  ": ", SXS26new_2xConfiguration.Instance.ADRESA1));
                sw.WriteLine(string.Concat("TEST", ": ", ParserExtension.GetTest()));
                sw.WriteLine(string.Concat("SMSZALUDRZ",  ": ", SXS26new_2xConfiguration.Instance.SMSZALUDRZ));

                // Five lines for six inputs: Inputs[5] has no key, since loading knows only +DIN1
                // to +DIN5.
                if (SXS26new_2xConfiguration.Instance.Inputs != null)
                {
                    if (SXS26new_2xConfiguration.Instance.Inputs.Count == 6)
                    {
                        // A named input is written as "+DIN1=NAME", the separator that
                        // SetValuesByKey skips when it splits the key. The name is upper-cased
                        // here, matching what loading stores from an upper-cased key. A name must
                        // not contain ':', or the reader would split the line at that point.
                        if (!string.IsNullOrEmpty(SXS26new_2xConfiguration.Instance.Inputs[0].Name))
                        {
                            sw.WriteLine(string.Concat("+DIN1=" + SXS26new_2xConfiguration.Instance.Inputs[0].Name.ToUpper(), ": ", ParserExtension.GetDin(SXS26new_2xConfiguration.Instance.Inputs[0])));
                        }
                        else
                        {
                            sw.WriteLine(string.Concat("+DIN1", ": ", ParserExtension.GetDin(SXS26new_2xConfiguration.Instance.Inputs[0])));
                        }

                        if (!string.IsNullOrEmpty(SXS26new_2xConfiguration.Instance.Inputs[1].Name))
                        {
                            sw.WriteLine(string.Concat("+DIN2=" + SXS26new_2xConfiguration.Instance.Inputs[1].Name.ToUpper(), ": ", ParserExtension.GetDin(SXS26new_2xConfiguration.Instance.Inputs[1])));
                        }
                        else
                        {
                            sw.WriteLine(string.Concat("+DIN2", ": ", ParserExtension.GetDin(SXS26new_2xConfiguration.Instance.Inputs[1])));
                        }


                        if (!string.IsNullOrEmpty(SXS26new_2xConfiguration.Instance.Inputs[2].Name))
                        {
                            sw.WriteLine(string.Concat("+DIN3=" + SXS26new_2xConfiguration.Instance.Inputs[2].Name.ToUpper(), ": ", ParserExtension.GetDin(SXS26new_2xConfiguration.Instance.Inputs[2])));
                        }
                        else
                        {
                            sw.WriteLine(string.Concat("+DIN3", ": ", ParserExtension.GetDin(SXS26new_2xConfiguration.Instance.Inputs[2])));
                        }


                        if (!string.IsNullOrEmpty(SXS26new_2xConfiguration.Instance.Inputs[3].Name))
                        {
                            sw.WriteLine(string.Concat("+DIN4=" + SXS26new_2xConfiguration.Instance.Inputs[3].Name.ToUpper(), ": ", ParserExtension.GetDin(SXS26new_2xConfiguration.Instance.Inputs[3])));
                        }
                        else
                        {
                            sw.WriteLine(string.Concat("+DIN4", ": ", ParserExtension.GetDin(SXS26new_2xConfiguration.Instance.Inputs[3])));
                        }


                        if (!string.IsNullOrEmpty(SXS26new_2xConfiguration.Instance.Inputs[4].Name))
                        {
                            sw.WriteLine(string.Concat("+DIN5=" + SXS26new_2xConfiguration.Instance.Inputs[4].Name.ToUpper(), ": ", ParserExtension.GetDin(SXS26new_2xConfiguration.Instance.Inputs[4])));
                        }
                        else
                        {
                            sw.WriteLine(string.Concat("+DIN5", ": ", ParserExtension.GetDin(SXS26new_2xConfiguration.Instance.Inputs[4])));
                        }

                    }
                }

                if (SXS26new_2xConfiguration.Instance.Outputs != null)
                {
                    if (SXS26new_2xConfiguration.Instance.Outputs.Count == 2)
                    {
                        // Outputs follow the same naming rule: "+VYSTUP1=NAME", or a bare
                        // "+VYSTUP1" when there is no name. The value comes from
                        // ParserExtension.GetOutput, and loading accepts only "1", "#1" and "&1"
                        // for it.
                        if (!string.IsNullOrEmpty(SXS26new_2xConfiguration.Instance.Outputs[0].Name))
                        {
                            sw.WriteLine(string.Concat("+VYSTUP1=" + SXS26new_2xConfiguration.Instance.Outputs[0].Name.ToUpper(), ": ", ParserExtension.GetOutput(SXS26new_2xConfiguration.Instance.Outputs[0])));
                        }
                        else
                        {
                            sw.WriteLine(string.Concat("+VYSTUP1", ": ", ParserExtension.GetOutput(SXS26new_2xConfiguration.Instance.Outputs[0])));
                        }


                        if (!string.IsNullOrEmpty(SXS26new_2xConfiguration.Instance.Outputs[1].Name))
                        {
                            sw.WriteLine(string.Concat("+VYSTUP2=" + SXS26new_2xConfiguration.Instance.Outputs[1].Name.ToUpper(), ": ", ParserExtension.GetOutput(SXS26new_2xConfiguration.Instance.Outputs[1])));
                        }
                        else
                        {
                            sw.WriteLine(string.Concat("+VYSTUP2", ": ", ParserExtension.GetOutput(SXS26new_2xConfiguration.Instance.Outputs[1])));
                        }
                    }
                }

                sw.WriteLine(string.Concat("PAPPRJM",  ": ", SXS26new_2xConfiguration.Instance.PAPPRJM));
                sw.WriteLine(string.Concat("PAPHESL", ": ", SXS26new_2xConfiguration.Instance.PAPHESL));


                if (SXS26new_2xConfiguration.Instance.Contacts != null)
                {
                    if (SXS26new_2xConfiguration.Instance.Contacts.Count == 8)
                    {
                        // Written as CISLO plus Number + 1. When Contacts[0].Number is 1, this
                        // gives CISLO2, the key that loading maps back to Contacts[0]. Loading
                        // rejects a name over twelve characters.
                        foreach (var item in SXS26new_2xConfiguration.Instance.Contacts)
                        {
                            sw.WriteLine(string.Concat("CISLO"+ (item.Number + 1).ToString(),  ": ", item.Name));
                        }
                    }
                }

                if (SXS26new_2xConfiguration.Instance.Contacts != null)
                {
                    if (SXS26new_2xConfiguration.Instance.Contacts.Count == 8)
                    {
                        foreach (var item in SXS26new_2xConfiguration.Instance.Contacts)
                        {
                            sw.WriteLine(string.Concat("C" + item.Number.ToString() + "S", ": ", item.SelectedSMS));
                            sw.WriteLine(string.Concat("C" + item.Number.ToString() + "I",  ": ", item.SelectedInputs));
                            sw.WriteLine(string.Concat("C" + item.Number.ToString() + "O",  ": ", item.SelectedObjects));
                        }
                    }
                }


                // Each CID list is written on one line that loading splits at ';'. A list with
                // another count is left out, and loading then keeps the current entries.
                if (SXS26new_2xConfiguration.Instance.Objects != null)
                {
                    if (SXS26new_2xConfiguration.Instance.Objects.Count == 8)
                    {
                        sw.WriteLine(string.Concat("CIDOBJ", ": ", ParserExtension.GetObjects()));
                    }
                }

                if (SXS26new_2xConfiguration.Instance.Zones != null)
                {
                    if (SXS26new_2xConfiguration.Instance.Zones.Count == 48)
                    {
                        sw.WriteLine(string.Concat("CIDZONE", ": ", ParserExtension.GetZones()));
                    }
                }

                if (SXS26new_2xConfiguration.Instance.Codes != null)
                {
                    if (SXS26new_2xConfiguration.Instance.Codes.Count == 40)
                    {
                        sw.WriteLine(string.Concat("CIDTAB", ": ", ParserExtension.GetCodes()));
                    }
                }
                
                if (SXS26new_2xConfiguration.Instance.Contacts != null)
                {
                    if (SXS26new_2xConfiguration.Instance.Contacts.Count == 8)
                    {
                        sw.WriteLine(string.Concat("SENDSTAV", ": ", ParserExtension.GetSendStav()));
                    }
                }
            }

            // Reached after the writer is disposed, which has already closed fs. No path returns
            // false.
            return true;
        }


        /// <summary>
        /// Generovani radku do konfiguracniho souboru dle indexu
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public static bool GenerateCfgProperty(int index, out string result)
        {
            // Builds one line in the quoted form KEY "value" for slot index 1 to 70, the form that
            // ParsingData reads back. Slots follow the SaveConfiguration order without VERZE. An
            // index outside 1 to 70 returns false with an empty result. A list slot whose list is
            // missing or has a different count returns true with an empty result, so callers
            // should check the string as well.
            result = string.Empty;
            switch (index)
            {
                case 1:
                    result = string.Concat("MODIFIKACE" + " \"" + ParserExtension.GetModification() + "\"");
                    break;
                case 2:
                    // Example: with PIN 1234, this gives PIN "1234". ParsingData turns that into
                    // PIN:1234 and stores 1234 again.
                    result = string.Concat("PIN" + " \"" + SXS26new_2xConfiguration.Instance.PIN + "\"");
                    break;
                case 3:
                    // An empty text setting gives HESLO "", which ParsingData reads back as an
                    // empty value and stores as an empty password.
                    result = string.Concat("HESLO" + " \"" + SXS26new_2xConfiguration.Instance.HESLO + "\"");
                    break;
                case 4:
                    result = string.Concat("LANIPNET" + " \"" + SXS26new_2xConfiguration.Instance.LANIPNET + "\"");
                    break;
                case 5:
                    result = string.Concat("LANPORTNET"+ " \"" + SXS26new_2xConfiguration.Instance.LANPORTNET + "\"");
                    break;
                case 6:
                    result = string.Concat("LANDHCP" + " \"" + SXS26new_2xConfiguration.Instance.LANDHCP + "\"");
                    break;
                case 7:
                    result = string.Concat("LANGATE"+ " \"" + SXS26new_2xConfiguration.Instance.LANGATE + "\"");
                    break;
                case 8:
                    result = string.Concat("LANIPPCO" + " \"" + SXS26new_2xConfiguration.Instance.LANIPPCO + "\"");
                    break;
                case 9:
                    result = string.Concat("LANPORTPCO"+ " \"" + SXS26new_2xConfiguration.Instance.LANPORTPCO + "\"");
                    break;
                case 10:
                    result = string.Concat("LANUDR"+ " \"" + SXS26new_2xConfiguration.Instance.LANUDR + "\"");
                    break;
                case 11:
                    result = string.Concat("LANWAIT" + " \"" + SXS26new_2xConfiguration.Instance.LANWAIT + "\"");
                    break;
                case 12:
                    result = string.Concat("LANZALUDRZ"+ " \"" + SXS26new_2xConfiguration.Instance.LANZALUDRZ + "\"");
                    break;
                case 13:
                    result = string.Concat("IDCISLO" + " \"" + SXS26new_2xConfiguration.Instance.IDCISLO + "\"");
                    break;
                case 14:
                    // The enum goes out as its integer, the form that the LANNETMASK case casts
                    // back.
                    result = string.Concat("LANNETMASK"+ " \"" + (int)SXS26new_2xConfiguration.Instance.LANNETMASK + "\"");
                    break;
                case 15:
                    result = string.Concat("LANZTRATA"+ " \"" + SXS26new_2xConfiguration.Instance.LANZTRATA + "\"");
                    break;
                case 16:
                    result = string.Concat("APN"+ " \"" + SXS26new_2xConfiguration.Instance.APN + "\"");
                    break;
                case 17:
                    result = string.Concat("IPADR1"+ " \"" + SXS26new_2xConfiguration.Instance.IPADR1 + "\"");
                    break;
                case 18:
                    result = string.Concat("OBJEKT1" + " \"" + SXS26new_2xConfiguration.Instance.OBJEKT1 + "\"");
                    break;
                case 19:
                    result = string.Concat("UDRZ"+ " \"" + SXS26new_2xConfiguration.Instance.UDRZ + "\"");
                    break;
                case 20:
                    result = string.Concat("GPRSZALUDRZ" + " \"" + SXS26new_2xConfiguration.Instance.GPRSZALUDRZ + "\"");
                    break;
                case 21:
                    result = string.Concat("CISLO1" + " \"" + SXS26new_2xConfiguration.Instance.CISLO1 + "\"");
                    break;
                case 22:
                    result = string.Concat("SIT1" + " \"" + SXS26new_2xConfiguration.Instance.SIT1 + "\"");
                    break;
                case 23:
                    result = string.Concat("ADRESA1"+ " \"" + SXS26new_2xConfiguration.Instance.ADRESA1 + "\"");
                    break;
                case 24:
                    result = string.Concat("TEST" + " \"" + ParserExtension.GetTest() + "\"");
                    break;
                case 25:
                    result = string.Concat("SMSZALUDRZ" + " \"" + SXS26new_2xConfiguration.Instance.SMSZALUDRZ + "\"");
                    break;

                case 26:
                    if (SXS26new_2xConfiguration.Instance.Inputs != null)
                    {
                        if (SXS26new_2xConfiguration.Instance.Inputs.Count == 6)
                        {
                            // A named input becomes +DIN1=NAME "value". ParsingData replaces only
                            // the space directly before the quote, so a space inside the name
                            // stays in the key and survives as part of the name, as in "MY ROOM".
                            if (!string.IsNullOrEmpty(SXS26new_2xConfiguration.Instance.Inputs[0].Name))
                            {
                                result = string.Concat("+DIN1=" + SXS26new_2xConfiguration.Instance.Inputs[0].Name.ToUpper() + " \"" + ParserExtension.GetDin(SXS26new_2xConfiguration.Instance.Inputs[0]) + "\"");
                            }
                            else
                            {
                                result = string.Concat("+DIN1" + " \"" + ParserExtension.GetDin(SXS26new_2xConfiguration.Instance.Inputs[0]) + "\"");
                            }
                        }
                    }
                    break;
                case 27:
                    if (SXS26new_2xConfiguration.Instance.Inputs != null)
                    {
                        if (SXS26new_2xConfiguration.Instance.Inputs.Count == 6)
                        {
                            if (!string.IsNullOrEmpty(SXS26new_2xConfiguration.Instance.Inputs[1].Name))
                            {
                                result = string.Concat("+DIN2=" + SXS26new_2xConfiguration.Instance.Inputs[1].Name.ToUpper() + " \"" + ParserExtension.GetDin(SXS26new_2xConfiguration.Instance.Inputs[1]) + "\"");
                            }
                            else
                            {
                                result = string.Concat("+DIN2" + " \"" + ParserExtension.GetDin(SXS26new_2xConfiguration.Instance.Inputs[1]) + "\"");
                            }
                        }
                    }
                    break;
                case 28:
                    if (SXS26new_2xConfiguration.Instance.Inputs != null)
                    {
                        if (SXS26new_2xConfiguration.Instance.Inputs.Count == 6)
                        {
                            if (!string.IsNullOrEmpty(SXS26new_2xConfiguration.Instance.Inputs[2].Name))
                            {
                                result = string.Concat("+DIN3=" + SXS26new_2xConfiguration.Instance.Inputs[2].Name.ToUpper() + " \"" + ParserExtension.GetDin(SXS26new_2xConfiguration.Instance.Inputs[2]) + "\"");
                            }
                            else
                            {
                                result = string.Concat("+DIN3" + " \"" + ParserExtension.GetDin(SXS26new_2xConfiguration.Instance.Inputs[2]) + "\"");
                            }
                        }
                    }
                    break;
                case 29:
                    if (SXS26new_2xConfiguration.Instance.Inputs != null)
                    {
                        if (SXS26new_2xConfiguration.Instance.Inputs.Count == 6)
                        {
                            if (!string.IsNullOrEmpty(SXS26new_2xConfiguration.Instance.Inputs[3].Name))
                            {
                                result = string.Concat("+DIN4=" + SXS26new_2xConfiguration.Instance.Inputs[3].Name.ToUpper() + " \"" + ParserExtension.GetDin(SXS26new_2xConfiguration.Instance.Inputs[3]) + "\"");
                            }
                            else
                            {
                                result = string.Concat("+DIN4" + " \"" + ParserExtension.GetDin(SXS26new_2xConfiguration.Instance.Inputs[3]) + "\"");
                            }
                        }
                    }
                    break;
                case 30:
                    if (SXS26new_2xConfiguration.Instance.Inputs != null)
                    {
                        if (SXS26new_2xConfiguration.Instance.Inputs.Count == 6)
                        {
                            if (!string.IsNullOrEmpty(SXS26new_2xConfiguration.Instance.Inputs[4].Name))
                            {
                                result = string.Concat("+DIN5=" + SXS26new_2xConfiguration.Instance.Inputs[4].Name.ToUpper() + " \"" + ParserExtension.GetDin(SXS26new_2xConfiguration.Instance.Inputs[4]) + "\"");
                            }
                            else
                            {
                                result = string.Concat("+DIN5" + " \"" + ParserExtension.GetDin(SXS26new_2xConfiguration.Instance.Inputs[4]) + "\"");
                            }
                        }
                    }
                    break;
                case 31:
                    if (SXS26new_2xConfiguration.Instance.Outputs != null)
                    {
                        if (SXS26new_2xConfiguration.Instance.Outputs.Count == 2)
                        {
                            if (!string.IsNullOrEmpty(SXS26new_2xConfiguration.Instance.Outputs[0].Name))
                            {
                                result = string.Concat("+VYSTUP1=" + SXS26new_2xConfiguration.Instance.Outputs[0].Name.ToUpper() + " \"" + ParserExtension.GetOutput(SXS26new_2xConfiguration.Instance.Outputs[0]) + "\"");
                            }
                            else
                            {
                                result = string.Concat("+VYSTUP1" + " \"" + ParserExtension.GetOutput(SXS26new_2xConfiguration.Instance.Outputs[0]) + "\"");
                            }
                        }
                    }
                    break;
                case 32:
                    if (SXS26new_2xConfiguration.Instance.Outputs != null)
                    {
                        if (SXS26new_2xConfiguration.Instance.Outputs.Count == 2)
                        {
                            if (!string.IsNullOrEmpty(SXS26new_2xConfiguration.Instance.Outputs[1].Name))
                            {
                                result = string.Concat("+VYSTUP2=" + SXS26new_2xConfiguration.Instance.Outputs[1].Name.ToUpper() + " \"" + ParserExtension.GetOutput(SXS26new_2xConfiguration.Instance.Outputs[1]) + "\"");
                            }
                            else
                            {
                                result = string.Concat("+VYSTUP2"+ " \"" + ParserExtension.GetOutput(SXS26new_2xConfiguration.Instance.Outputs[1]) + "\"");
                            }
                        }
                    }
                    break;
                case 33:
                    result = string.Concat("PAPPRJM" + " \"" + SXS26new_2xConfiguration.Instance.PAPPRJM + "\"");
                    break;
                case 34:
                    result = string.Concat("PAPHESL" + " \"" +  SXS26new_2xConfiguration.Instance.PAPHESL + "\"");
                    break;
                case 35:
                    if (SXS26new_2xConfiguration.Instance.Contacts != null)
                    {
                        if (SXS26new_2xConfiguration.Instance.Contacts.Count == 8)
                        {
                            // Slots 35 to 42 map to Contacts[index - 35]. The key uses Number + 1,
                            // as SaveConfiguration does, so slot 35 gives CISLO2 when
                            // Contacts[0].Number is 1.
                            Contacts val = SXS26new_2xConfiguration.Instance.Contacts[0];
                            if (val != null)
                            {
                                result = string.Concat("CISLO"+  (val.Number + 1).ToString() +" \"" + val.Name + "\"");
                            }
                        }
                    }
                    break;
                case 36:
                    if (SXS26new_2xConfiguration.Instance.Contacts != null)
                    {
                        if (SXS26new_2xConfiguration.Instance.Contacts.Count == 8)
                        {
                            Contacts val = SXS26new_2xConfiguration.Instance.Contacts[1];
                            if (val != null)
                            {
                                result = string.Concat("CISLO"+ (val.Number + 1).ToString() + " \"" + val.Name + "\"");
                            }
                        }
                    }
                    break;
                case 37:
                    if (SXS26new_2xConfiguration.Instance.Contacts != null)
                    {
                        if (SXS26new_2xConfiguration.Instance.Contacts.Count == 8)
                        {
                            Contacts val = SXS26new_2xConfiguration.Instance.Contacts[2];
                            if (val != null)
                            {
                                result = string.Concat("CISLO" + (val.Number + 1).ToString() + " \"" + val.Name + "\"");
                            }
                        }
                    }
                    break;
                case 38:
                    if (SXS26new_2xConfiguration.Instance.Contacts != null)
                    {
                        if (SXS26new_2xConfiguration.Instance.Contacts.Count == 8)
                        {
                            Contacts val = SXS26new_2xConfiguration.Instance.Contacts[3];
                            if (val != null)
                            {
                                result = string.Concat("CISLO" + (val.Number + 1).ToString() + " \"" + val.Name + "\"");
                            }
                        }
                    }
                    break;
                case 39:
                    if (SXS26new_2xConfiguration.Instance.Contacts != null)
                    {
                        if (SXS26new_2xConfiguration.Instance.Contacts.Count == 8)
                        {
                            Contacts val = SXS26new_2xConfiguration.Instance.Contacts[4];
                            if (val != null)
                            {
                                result = string.Concat("CISLO" + (val.Number + 1).ToString() + " \"" + val.Name + "\"");
                            }
                        }
                    }
                    break;
                case 40:
                    if (SXS26new_2xConfiguration.Instance.Contacts != null)
                    {
                        if (SXS26new_2xConfiguration.Instance.Contacts.Count == 8)
                        {
                            Contacts val = SXS26new_2xConfiguration.Instance.Contacts[5];
                            if (val != null)
                            {
                                result = string.Concat("CISLO" + (val.Number + 1).ToString() + " \"" + val.Name + "\"");
                            }
                        }
                    }
                    break;
                case 41:
                    if (SXS26new_2xConfiguration.Instance.Contacts != null)
                    {
                        if (SXS26new_2xConfiguration.Instance.Contacts.Count == 8)
                        {
                            Contacts val = SXS26new_2xConfiguration.Instance.Contacts[6];
                            if (val != null)
                            {
                                result = string.Concat("CISLO" + (val.Number + 1).ToString() + " \"" + val.Name + "\"");
                            }
                        }
                    }
                    break;
                case 42:
                    if (SXS26new_2xConfiguration.Instance.Contacts != null)
                    {
                        if (SXS26new_2xConfiguration.Instance.Contacts.Count == 8)
                        {
                            Contacts val = SXS26new_2xConfiguration.Instance.Contacts[7];
                            if (val != null)
                            {
                                result = string.Concat("CISLO" + (val.Number + 1).ToString() + " \"" + val.Name + "\"");
                            }
                        }
                    }
                    break;
                case 43:
                    if (SXS26new_2xConfiguration.Instance.Contacts != null)
                    {
                        if (SXS26new_2xConfiguration.Instance.Contacts.Count == 8)
                        {
                            Contacts val = SXS26new_2xConfiguration.Instance.Contacts[0];
                            result = string.Concat("C" + val.Number.ToString() + "S" + " \"" + val.SelectedSMS + "\"");
                        }
                    }
                    break;
                case 44:
                    if (SXS26new_2xConfiguration.Instance.Contacts != null)
                    {
                        if (SXS26new_2xConfiguration.Instance.Contacts.Count == 8)
                        {
                            Contacts val = SXS26new_2xConfiguration.Instance.Contacts[0];
                            result = string.Concat("C" + val.Number.ToString() + "I" + " \"" + val.SelectedInputs + "\"");
                        }
                    }
                    break;
                case 45:
                    if (SXS26new_2xConfiguration.Instance.Contacts != null)
                    {
                        if (SXS26new_2xConfiguration.Instance.Contacts.Count == 8)
                        {
                            Contacts val = SXS26new_2xConfiguration.Instance.Contacts[0];
                            result = string.Concat("C" + val.Number.ToString() + "O" + " \"" + val.SelectedObjects + "\"");
                        }
                    }
                    break;
                case 46:
                    if (SXS26new_2xConfiguration.Instance.Contacts != null)
                    {
                        if (SXS26new_2xConfiguration.Instance.Contacts.Count == 8)
                        {
                            Contacts val = SXS26new_2xConfiguration.Instance.Contacts[1];
                            result = string.Concat("C" + val.Number.ToString() + "S" + " \"" + val.SelectedSMS + "\"");
                        }
                    }
                    break;
                case 47:
                    if (SXS26new_2xConfiguration.Instance.Contacts != null)
                    {
                        if (SXS26new_2xConfiguration.Instance.Contacts.Count == 8)
                        {
                            Contacts val = SXS26new_2xConfiguration.Instance.Contacts[1];
                            result = string.Concat("C" + val.Number.ToString() + "I" + " \"" + val.SelectedInputs + "\"");
                        }
                    }
                    break;
                case 48:
                    if (SXS26new_2xConfiguration.Instance.Contacts != null)
                    {
                        if (SXS26new_2xConfiguration.Instance.Contacts.Count == 8)
                        {
                            Contacts val = SXS26new_2xConfiguration.Instance.Contacts[1];
                            result = string.Concat("C" + val.Number.ToString() + "O" + " \"" + val.SelectedObjects + "\"");
                        }
                    }
                    break;
                case 49:
                    if (SXS26new_2xConfiguration.Instance.Contacts != null)
                    {
                        if (SXS26new_2xConfiguration.Instance.Contacts.Count == 8)
                        {
                            Contacts val = SXS26new_2xConfiguration.Instance.Contacts[2];
                            result = string.Concat("C" + val.Number.ToString() + "S" + " \"" + val.SelectedSMS + "\"");
                        }
                    }
                    break;
                case 50:
                    if (SXS26new_2xConfiguration.Instance.Contacts != null)
                    {
                        if (SXS26new_2xConfiguration.Instance.Contacts.Count == 8)
                        {
                            Contacts val = SXS26new_2xConfiguration.Instance.Contacts[2];
                            result = string.Concat("C" + val.Number.ToString() + "I" + " \"" + val.SelectedInputs + "\"");
                        }
                    }
                    break;
                case 51:
                    if (SXS26new_2xConfiguration.Instance.Contacts != null)
                    {
                        if (SXS26new_2xConfiguration.Instance.Contacts.Count == 8)
                        {
                            Contacts val = SXS26new_2xConfiguration.Instance.Contacts[2];
                            result = string.Concat("C" + val.Number.ToString() + "O" + " \"" + val.SelectedObjects + "\"");
                        }
                    }
                    break;
                case 52:
                    if (SXS26new_2xConfiguration.Instance.Contacts != null)
                    {
                        if (SXS26new_2xConfiguration.Instance.Contacts.Count == 8)
                        {
                            Contacts val = SXS26new_2xConfiguration.Instance.Contacts[3];
                            result = string.Concat("C" + val.Number.ToString() + "S" + " \"" + val.SelectedSMS + "\"");
                        }
                    }
                    break;
                case 53:
                    if (SXS26new_2xConfiguration.Instance.Contacts != null)
                    {
                        if (SXS26new_2xConfiguration.Instance.Contacts.Count == 8)
                        {
                            Contacts val = SXS26new_2xConfiguration.Instance.Contacts[3];
                            result = string.Concat("C" + val.Number.ToString() + "I" + " \"" + val.SelectedInputs + "\"");
                        }
                    }
                    break;
                case 54:
                    if (SXS26new_2xConfiguration.Instance.Contacts != null)
                    {
                        if (SXS26new_2xConfiguration.Instance.Contacts.Count == 8)
                        {
                            Contacts val = SXS26new_2xConfiguration.Instance.Contacts[3];
                            result = string.Concat("C" + val.Number.ToString() + "O" + " \"" + val.SelectedObjects + "\"");
                        }
                    }
                    break;
                case 55:
                    if (SXS26new_2xConfiguration.Instance.Contacts != null)
                    {
                        if (SXS26new_2xConfiguration.Instance.Contacts.Count == 8)
                        {
                            Contacts val = SXS26new_2xConfiguration.Instance.Contacts[4];
                            result = string.Concat("C" + val.Number.ToString() + "S" +" \"" + val.SelectedSMS + "\"");
                        }
                    }
                    break;
                case 56:
                    if (SXS26new_2xConfiguration.Instance.Contacts != null)
                    {
                        if (SXS26new_2xConfiguration.Instance.Contacts.Count == 8)
                        {
                            Contacts val = SXS26new_2xConfiguration.Instance.Contacts[4];
                            result = string.Concat("C" + val.Number.ToString() + "I" +" \"" + val.SelectedInputs + "\"");
                        }
                    }
                    break;
                case 57:
                    if (SXS26new_2xConfiguration.Instance.Contacts != null)
                    {
                        if (SXS26new_2xConfiguration.Instance.Contacts.Count == 8)
                        {
                            Contacts val = SXS26new_2xConfiguration.Instance.Contacts[4];
                            result = string.Concat("C" + val.Number.ToString() + "O"+" \"" + val.SelectedObjects + "\"");
                        }
                    }
                    break;
                case 58:
                    if (SXS26new_2xConfiguration.Instance.Contacts != null)
                    {
                        if (SXS26new_2xConfiguration.Instance.Contacts.Count == 8)
                        {
                            Contacts val = SXS26new_2xConfiguration.Instance.Contacts[5];
                            result = string.Concat("C" + val.Number.ToString() + "S"+" \"" + val.SelectedSMS + "\"");
                        }
                    }
                    break;
                case 59:
                    if (SXS26new_2xConfiguration.Instance.Contacts != null)
                    {
                        if (SXS26new_2xConfiguration.Instance.Contacts.Count == 8)
                        {
                            Contacts val = SXS26new_2xConfiguration.Instance.Contacts[5];
                            result = string.Concat("C" + val.Number.ToString() + "I" +" \"" + val.SelectedInputs + "\"");
                        }
                    }
                    break;
                case 60:
                    if (SXS26new_2xConfiguration.Instance.Contacts != null)
                    {
                        if (SXS26new_2xConfiguration.Instance.Contacts.Count == 8)
                        {
                            Contacts val = SXS26new_2xConfiguration.Instance.Contacts[5];
                            result = string.Concat("C" + val.Number.ToString() + "O" +" \"" + val.SelectedObjects + "\"");
                        }
                    }
                    break;
                case 61:
                    if (SXS26new_2xConfiguration.Instance.Contacts != null)
                    {
                        if (SXS26new_2xConfiguration.Instance.Contacts.Count == 8)
                        {
                            Contacts val = SXS26new_2xConfiguration.Instance.Contacts[6];
                            result = string.Concat("C" + val.Number.ToString() + "S"+" \"" + val.SelectedSMS + "\"");
                        }
                    }
                    break;
                case 62:
                    if (SXS26new_2xConfiguration.Instance.Contacts != null)
                    {
                        if (SXS26new_2xConfiguration.Instance.Contacts.Count == 8)
                        {
                            Contacts val = SXS26new_2xConfiguration.Instance.Contacts[6];
                            result = string.Concat("C" + val.Number.ToString() + "I" + " \"" + val.SelectedInputs + "\"");
                        }
                    }
                    break;
                case 63:
                    if (SXS26new_2xConfiguration.Instance.Contacts != null)
                    {
                        if (SXS26new_2xConfiguration.Instance.Contacts.Count == 8)
                        {
                            Contacts val = SXS26new_2xConfiguration.Instance.Contacts[6];
                            result = string.Concat("C" + val.Number.ToString() + "O" + " \"" + val.SelectedObjects + "\"");
                        }
                    }
                    break;
                case 64:
                    if (SXS26new_2xConfiguration.Instance.Contacts != null)
                    {
                        if (SXS26new_2xConfiguration.Instance.Contacts.Count == 8)
                        {
                            Contacts val = SXS26new_2xConfiguration.Instance.Contacts[7];
                            result = string.Concat("C" + val.Number.ToString() + "S" + " \"" + val.SelectedSMS + "\"");
                        }
                    }
                    break;
                case 65:
                    if (SXS26new_2xConfiguration.Instance.Contacts != null)
                    {
                        if (SXS26new_2xConfiguration.Instance.Contacts.Count == 8)
                        {
                            Contacts val = SXS26new_2xConfiguration.Instance.Contacts[7];
                            result = string.Concat("C" + val.Number.ToString() + "I"+" \"" + val.SelectedInputs + "\"");
                        }
                    }
                    break;
                case 66:
                    if (SXS26new_2xConfiguration.Instance.Contacts != null)
                    {
                        if (SXS26new_2xConfiguration.Instance.Contacts.Count == 8)
                        {
                            Contacts val = SXS26new_2xConfiguration.Instance.Contacts[7];
                            result = string.Concat("C" + val.Number.ToString() + "O"+" \"" + val.SelectedObjects + "\"");
                        }
                    }
                    break;
                case 67:
                    {
                        if (SXS26new_2xConfiguration.Instance.Objects != null)
                        {
                            if (SXS26new_2xConfiguration.Instance.Objects.Count == 8)
                            {
                                // Slots 67 to 69 carry the whole CID lists, each on one line, with
                                // the same values that SaveConfiguration writes.
                                result = string.Concat("CIDOBJ"+" \"" + ParserExtension.GetObjects() + "\"");
                            }
                        }
                    }
                    break;
                case 68:
                    {
                        if (SXS26new_2xConfiguration.Instance.Zones != null)
                        {
                            if (SXS26new_2xConfiguration.Instance.Zones.Count == 48)
                            {
                                result = string.Concat("CIDZONE"+" \"" + ParserExtension.GetZones() + "\"");
                            }
                        }
                    }
                    break;
                case 69:
                    {
                        if (SXS26new_2xConfiguration.Instance.Codes != null)
                        {
                            if (SXS26new_2xConfiguration.Instance.Codes.Count == 40)
                            {
                                result = string.Concat("CIDTAB"+" \"" + ParserExtension.GetCodes() + "\"");
                            }
                        }
                    }
                    break;
                case 70:
                    if (SXS26new_2xConfiguration.Instance.Contacts != null)
                    {
                        if (SXS26new_2xConfiguration.Instance.Contacts.Count == 8)
                        {
                            result = string.Concat("SENDSTAV"+" \"" + ParserExtension.GetSendStav() + "\"");
                        }
                    }
                    break;
                default:
                    // Slot 0, where SaveConfiguration writes VERZE, and every number above 70 land
                    // here.
                    return false;
            }

            // Reached for every slot from 1 to 70, even when a missing list left result empty.
            return true;
        }



        /// <summary>
        /// Analyza vstupu
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        private static bool ParserInput( string input, Inputs inputObj)
        {
            // Decodes the comma-separated value of a +DIN key into inputObj. Every piece must be a
            // whole number, except that position 1 may be PGM1 or PGM2 and position 4 may be S or
            // M. Example: "1,PGM2,0,5,M" gives 1, 2, 0, 5, 1, so State becomes 1 and ProgramOutput
            // 2. Only positions 0 and 1 are stored, but a bad piece anywhere rejects the line.
            int itemInput;
            // Slots that a short value never reaches stay 0: "3" alone gives State 3 and
            // ProgramOutput 0.
            int[] resArray = new int[6];
            // An empty value splits into one empty piece, which fails int.TryParse, so a +DIN line
            // needs a value.
            string[] items = input.Split(',');

            if (items != null)
            {
                if (items.Length > 0)
                {
                    for (int i = 0; i < items.Length; i++)
                    {
                        // The words are tested before int.TryParse, so PGM1 and PGM2 count only at
                        // position 1, as 1 and 2. The match is exact: "pgm1" fails, and so does
                        // PGM1 at any other position.
                        if(( i == 1) && (items[i] == "PGM1"))
                        {
                            resArray[i] = 1;
                        }
                        else if ((i == 1) && (items[i] == "PGM2"))
                        {
                            resArray[i] = 2;
                        }
                        else if((i == 4) && (items[i] == "S"))
                        {
                            resArray[i] = 0;
                        }
                        else if ((i == 4) && (items[i] == "M"))
                        {
                            resArray[i] = 1;
                        }
                        else if (int.TryParse(items[i], out itemInput))
                        {
                            resArray[i] = itemInput;
                        }
                        else
                        {
                            return false;
                        }
                    }

                    // Written only after every piece has parsed, so a rejected value leaves State
                    // and ProgramOutput unchanged. A null inputObj only checks the value.
                    if (inputObj != null)
                    {
                        inputObj.State = resArray[0];
                        inputObj.ProgramOutput = resArray[1];
                    }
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

        /// <summary>
        /// Analyza vystupu
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        private static bool ParserOutput(string str, Outputs outputObj)
        {
            // Maps the exact value of a +VYSTUP key to outputObj.State: "1" gives 2, "#1" gives 0
            // and "&1" gives 1. Any other text, an empty value included, rejects the line and
            // leaves State as it was.
            if ((str != null) && (str.Length > 0))
            {
                if(str == "1")
                {
                    outputObj.State = 2;
                }
                else if(str == "#1")
                {
                    outputObj.State = 0;
                }
                else if(str == "&1")
                {
                    outputObj.State = 1;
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
