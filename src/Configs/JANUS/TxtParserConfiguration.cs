/*
 * Reads and writes the JANUS device configuration as text lines, and keeps every value in the
 * shared JANUSConfiguration.Instance. LoadConfiguration passes each line of a code page 1250
 * stream to ParsingString, which splits it at the first ':' into an upper-cased key and a trimmed
 * value. SetValuesByKey then checks the value and writes the matching property, using ParserInput
 * and ParserOutput for input and output lines. ParsingData handles the quoted KEY "value" form
 * that GenerateCfgProperty builds one property at a time by index, and SaveConfiguration writes
 * the whole set back in the colon form. A rejected line returns false, often after appending a
 * message to Instance.Log, and values already applied stay applied.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Miviro.UniConfig.Configs.JANUS;

namespace Miviro.UniConfig.Configs.JANUS
{
    /// <summary>
    /// parser pro radku v textove konfiguraci JANUSu
    /// </summary>
    public static class TxtParserConfiguration
    {
        /// <summary>
        /// Returns true only when every line of the stream is accepted. Reading stops at the first
        /// line that ParsingString rejects, and properties set by the earlier lines stay in
        /// JANUSConfiguration.Instance, because nothing is rolled back. The method takes ownership
        /// of the stream and closes it on every path once it is non-null, so the caller must not
        /// reuse the stream afterwards.
        /// </summary>
        public static bool LoadConfiguration(Stream stream)
        {
            // A null stream returns false at once, with no log entry and nothing to close.
            if (stream != null)
            {
                try
                {
                    // when this encoding specified in the StreamReader, Encoding for the StreamReader 
                    //is clamped to the encoding specified here just before a Peek call. 
                    //So the behavior will be consistent on all CultureSettings 
                    //but will be different from the default behavior where the Culture identified by Thread.CurrentThread 
                    //will have an optional effect on the stream encoding that’s used.
                    Encoding fileEncoding = Encoding.GetEncoding(1250);

                    // zapouzdření proudu ke čtení textu definovaným způsobem kódování znaků,
                    // rozpoznáváním kódování bytů v proudu v souboru
                    using (StreamReader sr = new StreamReader(stream, fileEncoding, true))
                    {
                        // Peek returns -1 only at the end of the data, so a final line break does
                        // not produce an extra empty line. An empty line in the middle of the
                        // file, however, reaches ParsingString, which returns false for it, and
                        // that ends the whole load with false. Files written by SaveConfiguration
                        // contain no empty lines.
                        while (sr.Peek() >= 0)
                        {
                            // The first rejected line returns false straight away. The finally
                            // block still closes the stream before the method returns.
                            if (!ParsingString(sr.ReadLine()))
                            {
                                return false;
                            }
                        }
                        // Reached only after every line has been accepted, including the case of a
                        // stream with no lines at all.
                        return true;
                    }
                }
                catch (Exception e)
                {
                    // Any exception during reading is turned into a log entry, and control then
                    // falls through to the return false below. Log entries are added by string
                    // concatenation with no separator between them, so messages from several
                    // failures run together in one string.
                    JANUSConfiguration.Instance.Log += string.Format("Chyba při čtení konfigurace: '{0}'", e.ToString());
                }
                finally
                {
                    // Disposing the reader in the using block already closes the stream. This
                    // Close still matters when the reader was never created, for example when
                    // getting the encoding throws. The finally block also runs on both return
                    // paths inside the try.
                    stream.Close();
                }
            }
            // Reached for a null stream and after the catch block has logged an exception.
            return false;
        }

        /// <summary>
        /// parsing one line - konfigurace
        /// </summary>
        /// <param name="line"></param>
        /// <returns></returns>
        private static bool ParsingString(string line)
        {
            // Parses one line of the form KEY: value. The text before the first ':' is trimmed and
            // upper-cased to form the key. The text after the ':' is trimmed to form the value,
            // and its case is kept. For example, "pin : 0123" becomes key "PIN" and value "0123".
            // The result comes from SetValuesByKey. A line with no ':' makes IndexOf return -1, so
            // Substring throws, and the catch logs the exception and returns false. An empty line,
            // or an empty key as in ": 5", returns false without any log entry.
            try
            {
                // A null or empty line skips all parsing and reaches the final return false.
                if (!string.IsNullOrEmpty(line))
                {
                    //nalezení rozdělovacího znaku
                    int indexRozdelovac = line.IndexOf(':');

                    //odřezání pro klíč, hodnotu
                    string key = line.Substring(0, indexRozdelovac).Trim();
                    // The value still starts with the ':' at this point. For example,
                    // "APN:internet" gives ":internet".
                    string values = line.Substring(indexRozdelovac, line.Length - indexRozdelovac);

                    // A length of 1 means the line ends right after the ':', as in "PIN:". That
                    // case, and the other short cases, give an empty value, which each key then
                    // accepts or rejects by its own rule.
                    if (!string.IsNullOrEmpty(values) && values.Length > 1)
                    {
                        values = values.Substring(1, values.Length - 1).TrimStart(new char[] { ' ' }).Trim();
                    }
                    else
                    {
                        values = string.Empty;
                    }

                    //uložení do kolekce
                    if (!string.IsNullOrEmpty(key))
                    {
                        //kontrola uložení do hodnot konfigurace
                        var ret = SetValuesByKey(key.ToUpper(), values);

                        // For an unknown key the default case of SetValuesByKey has already logged
                        // a message, so this adds a second entry for the same line.
                        if (!ret)
                        {
                            JANUSConfiguration.Instance.Log += string.Format("Chyba při čtení konfigurace: - klíč '{0}'", key.ToUpper());
                        }

                        // Passes on the decision of SetValuesByKey, and LoadConfiguration stops at
                        // the first false.
                        return ret;
                    }
                }
            }
            catch (Exception e)
            {
                // Catches the exceptions raised inside parsing. These include the Substring call
                // for a line without ':', and an index past the end of a list in the CIDOBJ,
                // CIDZONE or +DIN handling. Any of them rejects the line.
                JANUSConfiguration.Instance.Log += string.Format("Chyba při čtení konfigurace: '{0}'", e.ToString());
                return false;
            }

            // Reached for a null or empty line and for an empty key.
            return false;
        }

        /// <summary>
        /// Parses one line in the quoted form KEY "value" that GenerateCfgProperty produces, by
        /// first rewriting it into the colon form and then following the same steps as
        /// ParsingString. For example, PIN "0123" becomes PIN:0123", then PIN:0123, which gives key
        /// "PIN" and value "0123". The return value and the log messages match ParsingString. A
        /// line that contains neither ':' nor a space followed by a quote has no separator, so
        /// Substring throws and the catch returns false.
        /// </summary>
        public static bool ParsingData(string line)
        {
            try
            {
                if (!string.IsNullOrEmpty(line))
                {
                    // Every space followed by a quote becomes ':', not just the first one. A value
                    // that itself contains a space followed by a quote therefore gains an extra
                    // ':' inside the value. Named inputs work as well: +DIN1=DOOR "1,PGM1,0,0,S,0"
                    // becomes +DIN1=DOOR:1,PGM1,0,0,S,0".
                    line = line.Replace(" \"", ":");
                    // Removes every quote, including any inside the value, so values sent in this
                    // form cannot contain '"'. An empty quoted value such as HESLO "" becomes
                    // "HESLO:", which gives an empty value and clears the password.
                    line = line.Replace("\"", "");

                    //nalezení rozdělovacího znaku
                    int indexRozdelovac = line.IndexOf(':');

                    //odřezání pro klíč, hodnotu
                    string key = line.Substring(0, indexRozdelovac).Trim();
                    // From here on the split and trim steps are the same as in ParsingString. The
                    // value keeps its leading ':' until it is stripped below.
                    string values = line.Substring(indexRozdelovac, line.Length - indexRozdelovac);

                    if (!string.IsNullOrEmpty(values) && values.Length > 1)
                    {
                        values = values.Substring(1, values.Length - 1).TrimStart(new char[] { ' ' }).Trim();
                    }
                    else
                    {
                        values = string.Empty;
                    }

                    //uložení do kolekce
                    if (!string.IsNullOrEmpty(key))
                    {
                        //kontrola uložení do hodnot konfigurace
                        var ret = SetValuesByKey(key.ToUpper(), values);

                        // An unknown key ends up with two log entries, one from the default case
                        // of SetValuesByKey and one from this line.
                        if (!ret)
                        {
                            JANUSConfiguration.Instance.Log += string.Format("Chyba při čtení konfigurace: - klíč '{0}'", key.ToUpper());
                        }

                        return ret;
                    }
                }
            }
            catch (Exception e)
            {
                // The same catch as in ParsingString. A missing separator or an out-of-range list
                // index is logged and rejects the line.
                JANUSConfiguration.Instance.Log += string.Format("Chyba při čtení konfigurace: '{0}'", e.ToString());
                return false;
            }

            // Reached for a null or empty line and for an empty key.
            return false;
        }

        /// <summary>
        /// parsing values by key (konfigurace JANUSu)
        /// </summary>
        /// <param name="key"></param>
        /// <param name="values"></param>
        /// <returns></returns>
        private static bool SetValuesByKey(string key, string values)
        {
            // Stays true unless the default case runs. Every other rejection leaves the method
            // early with return false, so reaching the end means the key was known and its value
            // accepted. The key arrives upper-cased and the value arrives trimmed. An empty key
            // skips everything and returns true, although both callers filter it out before
            // calling.
            bool ret = true;

            if (!string.IsNullOrEmpty(key))
            {
                // Holds the name that follows '=' in +DIN and +VYSTUP keys. It stays empty for
                // every other key.
                string uk = string.Empty;
                string description = string.Empty;
                Boolean SetDin = false;
                Boolean SetVyst = false;

                //CIDOBJ;0
                //CIDZONE;1..48
                //CIDTAB;1..40

                //vstupy
                if (key.IndexOf("+DIN1") != -1)
                {
                    // IndexOf finds the text anywhere in the key, and the checks run from +DIN1 to
                    // +DIN5, so the first match decides. For example, "+DIN3=GARAGE" matches only
                    // at +DIN3 and sets description to "+DIN3".
                    description = "+DIN1";
                    SetDin = true;
                }
                else if (key.IndexOf("+DIN2") != -1)
                {
                    description = "+DIN2";
                    SetDin = true;
                }
                else if (key.IndexOf("+DIN3") != -1)
                {
                    description = "+DIN3";
                    SetDin = true;
                }
                else if (key.IndexOf("+DIN4") != -1)
                {
                    description = "+DIN4";
                    SetDin = true;
                }
                else if (key.IndexOf("+DIN5") != -1)
                {
                    description = "+DIN5";
                    SetDin = true;
                }
                else
                    SetDin = false;

                //zvyvody
                if (key.IndexOf("+VYSTUP1", 0, key.Length) != -1)
                {
                    // IndexOf with start 0 and count key.Length searches the whole key, the same
                    // as the plain IndexOf used for +VYSTUP2. A match overwrites description for
                    // the name split below.
                    description = "+VYSTUP1";
                    SetVyst = true;
                }
                else if (key.IndexOf("+VYSTUP2") != -1)
                {
                    description = "+VYSTUP2";
                    SetVyst = true;
                }
                else
                    SetVyst = false;

                //aktualizace klice
                if (SetDin && key.Length > 5)
                {
                    // Skips the prefix plus one more character, which is the '=' in the form
                    // written by SaveConfiguration. For "+DIN2=GATE" (length 10, more than 5),
                    // chars is 6, so uk becomes "GATE" and the key becomes "+DIN2". A plain
                    // "+DIN2" has length 5 and is not cut, so uk stays empty and the input's name
                    // is cleared. Any character in the sixth position is dropped, so "+DIN2 GATE"
                    // also yields "GATE".
                    int chars = description.Length + 1;
                    //odecteni od stringu hodnotu s klicem
                    uk = key.Substring(chars, key.Length - chars).TrimStart(new char[] { ' ' }).Trim();
                    //odebrani hodnoty
                    key = description;
                }
                // A +VYSTUP prefix is 8 characters long, so only longer keys carry a name. For
                // "+VYSTUP1=PUMP", chars is 9, uk becomes "PUMP" and the key becomes "+VYSTUP1".
                if (SetVyst && key.Length > 8)
                {
                    int chars = description.Length + 1;
                    //odecteni od stringu hodnotu s klicem
                    uk = key.Substring(chars, key.Length - chars).TrimStart(new char[] { ' ' }).Trim();
                    //odebrani hodnoty
                    key = description;
                }

                // Case labels are exact matches on the upper-cased key. Any key without a label
                // reaches default and rejects the line.
                switch (key)
                {
                    #region KONEKTIVITA

                    // SaveConfiguration writes VERZE, but loading accepts the line and stores
                    // nothing from it.
                    case "VERZE":
                        {
                            break;
                        }

                    case "MODIFIKACE":
                        {
                            // The value must be exactly eight digits, read left to right. A bad
                            // digit returns false after the earlier positions have already been
                            // applied. Example "80003210": 8 inputs; EZS, CRYPTED and CENTRAL
                            // off; backup path 2 = 3; backup path 1 = 2; main path = 1;
                            // connection = 0.
                            if (values.Length == 8)
                            {
                                for (int index = 0; index < values.Length; index++)
                                {
                                    char c = values[index];
                                    int i;

                                    // Each position is parsed on its own as one character. A
                                    // character that is not a digit, such as 'x' or '-', rejects
                                    // the whole line, and positions already read stay applied.
                                    if (int.TryParse(c.ToString(), out i))
                                    {
                                        switch (index)
                                        {
                                            //SC1.0 - 1 znak: počet vstupů
                                            case 0:
                                                {
                                                    // The first digit must be 8, or 9 as the saver
                                                    // writes it; any other digit rejects the whole line.
                                                    if (i != 8 && i != 9)
                                                        return false;

                                                    // The first position is only checked. No property is
                                                    // stored from it.
                                                    break;
                                                }

                                            //SC1.1 - 1 znak: EZS
                                            case 1:
                                                {
                                                    // Only the digit 1 turns this flag on. Any other digit
                                                    // turns it off. The same holds for CRYPTED and
                                                    // CENTRAL.
                                                    JANUSConfiguration.Instance.EZS = i == 1;
                                                    break;
                                                }

                                            //SC1.2 - 1 znak: KRYPTOVÁNÍ
                                            case 2:
                                                {
                                                    JANUSConfiguration.Instance.CRYPTED = i == 1;
                                                    break;
                                                }

                                            //SC1.3 - 1 znak: LITE-CENTRAL
                                            case 3:
                                                {
                                                    JANUSConfiguration.Instance.CENTRAL = i == 1;
                                                    break;
                                                }

                                            //SC1.4 - 1 znak: TYP ZÁLOŽNÍ PŘENOSOVÉ CESTY 2
                                            case 4:
                                                {
                                                    // Positions 4 to 7 accept only the digits 0 to 3. A
                                                    // higher digit returns false. For example,
                                                    // "80004..." has already set EZS, CRYPTED and
                                                    // CENTRAL off before it fails at position 4.
                                                    if (i >= 0 && i < 4)
                                                        JANUSConfiguration.Instance.SelectedPathBackup2 = i;
                                                    else
                                                        return false;
                                                    break;
                                                }

                                            //1 znak: TYP ZÁLOŽNÍ PŘENOSOVÉ CESTY 1
                                            case 5:
                                                {
                                                    if (i >= 0 && i < 4)
                                                        JANUSConfiguration.Instance.SelectedPathBackup1 = i;
                                                    else
                                                        return false;
                                                    break;
                                                }

                                            //1 znak: TYP HLAVNÍ PŘENOSOVÉ CESTY
                                            case 6:
                                                {
                                                    if (i >= 0 && i < 4)
                                                        JANUSConfiguration.Instance.SelectedPathMain = i;
                                                    else
                                                        return false;
                                                    break;
                                                }

                                            //1 znak: TYP SPOJENÍ
                                            case 7:
                                                {
                                                    if (i >= 0 && i < 4)
                                                        JANUSConfiguration.Instance.SelectedConnection = i;
                                                    else
                                                        return false;
                                                    break;
                                                }
                                        }
                                    }
                                    else
                                        return false;
                                }
                            }
                            else
                                return false;

                            break;
                        }
                    #endregion

                    // UDRO is accepted and stores nothing. SaveConfiguration does not write it.
                    case "UDRO":
                        {
                            break;
                        }
                    case "HESLO":
                        {
                            // Up to ten characters, with no check on content. An empty value, for
                            // example from "HESLO:", stores an empty password.
                            if (values.Length <= 10)
                            {
                                string str = values.Trim();
                                JANUSConfiguration.Instance.HESLO = str;
                            }
                            else
                                return false;

                            break;
                        }
                    case "SERIAL":
                        {
                            //S01234 
                            //UL1010-2012-07-03-00-22-45
                            //500024817
                            long result = 0;
                            // The value is read as hexadecimal and stored as decimal text. For
                            // example, "1F" is stored as "31". If parsing fails, including for
                            // more than 16 hex digits, result stays 0 and "0" is stored. The line
                            // is never rejected. SaveConfiguration and GenerateCfgProperty do not
                            // write SERIAL.
                            long.TryParse(values, System.Globalization.NumberStyles.HexNumber, System.Globalization.CultureInfo.InvariantCulture, out result);
                            JANUSConfiguration.Instance.SerialNum = result.ToString();

                            break;
                        }
                    case "PIN":
                        {
                            if (values.Length <= 8)
                            {
                                int pIN = 0;
                                // PIN is stored as an int, so leading zeros are lost: "0123" is
                                // kept as 123 and written back as "123". The eight-character limit
                                // is checked first. An empty value, as an empty PIN box saves, is
                                // stored as 0.
                                if (values.Length == 0 || int.TryParse(values, out pIN))
                                {
                                    JANUSConfiguration.Instance.PIN = pIN;
                                }
                                else
                                    return false;
                            }
                            else
                                return false;

                            break;
                        }
                    case "LANIPNET":
                        {
                            //IP Adresa     :    10.    0.    0..     1..
                            System.Net.IPAddress ip = null;
                            // If parsing fails, ip stays null and the previous LANIPNET is kept,
                            // but the line is still accepted. On success the address is stored as
                            // IPAddress.ToString gives it back, not as the raw text.
                            System.Net.IPAddress.TryParse(values, out ip);

                            if (ip != null)
                                JANUSConfiguration.Instance.LANIPNET = ip.ToString();

                            break;
                        }
                    case "LANPORTNET":
                        {

                            int lANPORTNET = 0;
                            // A value longer than six characters is skipped without storing, and
                            // the line is still accepted. A shorter value must parse as an int, so
                            // an empty value or "80a" rejects the line. There is no range check,
                            // so "-1" or "999999" is stored as given.
                            if (values.Length <= 6)
                            {
                                if (int.TryParse(values, out lANPORTNET))
                                {
                                    JANUSConfiguration.Instance.LANPORTNET = lANPORTNET;
                                }
                                else
                                    return false;
                            }
                            break;
                        }
                    case "LANDHCP":
                        {
                            //0;10.0.0.1
                            if (values.Length <= 15)
                            {
                                // Stored as raw text of up to 15 characters. Its content is not
                                // checked here.
                                JANUSConfiguration.Instance.LANDHCP = values;
                            }
                            else
                                return false;

                            break;
                        }
                    case "LANIPPCO":
                        {
                            System.Net.IPAddress ip = null;
                            // Parsed the same way as LANIPNET. An address that cannot be parsed
                            // leaves the old value and still returns true.
                            System.Net.IPAddress.TryParse(values, out ip);

                            if (ip != null)
                                JANUSConfiguration.Instance.LANIPPCO = ip.ToString();

                            break;
                        }
                    case "LANPORTPCO":
                        {
                            int lANPORTPCO = 0;
                            // Follows the LANPORTNET rules: more than six characters is ignored
                            // and accepted, and a shorter value must be an int.
                            if (values.Length <= 6)
                            {
                                if (int.TryParse(values, out lANPORTPCO))
                                {
                                    JANUSConfiguration.Instance.LANPORTPCO = lANPORTPCO;
                                }
                                else
                                    return false;
                            }
                            break;
                        }
                    case "LANUDR":
                        {
                            int lANUDR = 0;

                            // Up to three characters must parse as an int, so the range is "-99"
                            // to "999". A longer value is ignored and the line still succeeds.
                            // LANWAIT, LANZALUDRZ, LANZTRATA, UDRZ, GPRSZALUDRZ, SIT1, ADRESA1 and
                            // SMSZALUDRZ follow the same pattern.
                            if (values.Length <= 3)
                            {
                                if (int.TryParse(values, out lANUDR))
                                {
                                    JANUSConfiguration.Instance.LANUDR = lANUDR;
                                }
                                else
                                    return false;
                            }

                            break;
                        }
                    case "LANGATE":
                        {
                            System.Net.IPAddress gate = null;
                            // An invalid gateway leaves the previous LANGATE in place and does not
                            // reject the line.
                            System.Net.IPAddress.TryParse(values, out gate);

                            if (gate != null)
                                JANUSConfiguration.Instance.LANGATE = gate.ToString();

                            break;
                        }
                    case "LANWAIT":
                        {
                            int lANWAIT = 0;

                            if (values.Length <= 3)
                            {
                                if (int.TryParse(values, out lANWAIT))
                                {
                                    JANUSConfiguration.Instance.LANWAIT = lANWAIT;
                                }
                                else
                                    return false;
                            }

                            break;
                        }
                    case "LANZALUDRZ":
                        {
                            int lANZALUDRZ = 0;

                            if (values.Length <= 3)
                            {
                                if (int.TryParse(values, out lANZALUDRZ))
                                {
                                    JANUSConfiguration.Instance.LANZALUDRZ = lANZALUDRZ;
                                }
                                else
                                    return false;
                            }

                            break;
                        }
                    case "IDCISLO":
                        {
                            //1234  
                            if (values.Length <= 4)
                            {
                                // Stored as text of up to four characters, so "12AB" is accepted
                                // as well as "1234". A longer value rejects the line.
                                JANUSConfiguration.Instance.IDCISLO = values;
                            }
                            else
                                return false;

                            break;
                        }
                    case "LANNETMASK":
                        {
                            int lANNECMASK;
                            // Any int of one or two characters is cast to SubnetMaskEnum,
                            // including numbers with no named member such as "99" or "-1".
                            // SaveConfiguration and GenerateCfgProperty write the value back as
                            // the same int.
                            if (values.Length <= 2)
                            {
                                if (int.TryParse(values, out lANNECMASK))
                                {
                                    JANUSConfiguration.Instance.LANNETMASK = (Enums.SubnetMaskEnum)lANNECMASK;
                                }
                                else
                                    return false;
                            }

                            break;
                        }
                    case "LANZTRATA":
                        {
                            int lANZTRATA;
                            if (values.Length <= 3)
                            {
                                if (int.TryParse(values, out lANZTRATA))
                                {
                                    JANUSConfiguration.Instance.LANZTRATA = lANZTRATA;
                                }
                                else
                                    return false;
                            }
                            break;
                        }
                    case "APN":
                        {
                            //internet.t-mobile.cz , internet           
                            if (values.Length <= 20)
                            {
                                // Up to 20 characters of raw text. A longer value rejects the
                                // line.
                                JANUSConfiguration.Instance.APN = values;
                            }
                            else
                                return false;

                            break;
                        }
                    case "IPADR1":
                        {
                            //203.0.113.10 //203.0.113.11
                            System.Net.IPAddress ip = null;
                            // An invalid address keeps the previous IPADR1, and the line is still
                            // accepted.
                            System.Net.IPAddress.TryParse(values, out ip);

                            if (ip != null)
                                JANUSConfiguration.Instance.IPADR1 = ip.ToString();

                            break;
                        }
                    case "OBJEKT1":
                        {
                            int oBJ1 = 0;

                            // Five characters allow values up to "99999". A longer value is
                            // ignored without rejecting the line.
                            if (values.Length <= 5)
                            {
                                if (int.TryParse(values, out oBJ1))
                                {
                                    JANUSConfiguration.Instance.OBJEKT1 = oBJ1;
                                }
                                else
                                    return false;
                            }

                            break;
                        }
                    case "UDRZ":
                        {
                            int udrz = 0;

                            if (values.Length <= 3)
                            {
                                if (int.TryParse(values, out udrz))
                                {
                                    JANUSConfiguration.Instance.UDRZ = udrz;
                                }
                                else
                                    return false;
                            }

                            break;
                        }
                    case "GPRSZALUDRZ":
                        {
                            int gPRSZALUDRZ = 0;

                            if (values.Length <= 3)
                            {
                                if (int.TryParse(values, out gPRSZALUDRZ))
                                {
                                    JANUSConfiguration.Instance.GPRSZALUDRZ = gPRSZALUDRZ;
                                }
                                else
                                    return false;
                            }

                            break;
                        }
                    case "CISLO1":
                        {
                            // CISLO1 is its own property. CISLO2 to CISLO9 fill the Contacts list
                            // instead. Up to 12 characters are stored as text.
                            if (values.Length <= 12)
                            {
                                JANUSConfiguration.Instance.CISLO1 = values;
                            }
                            else
                                return false;

                            break;
                        }
                    case "SIT1":
                        {
                            int sIT1 = 0;

                            if (values.Length <= 3)
                            {
                                if (int.TryParse(values, out sIT1))
                                {
                                    JANUSConfiguration.Instance.SIT1 = sIT1;
                                }
                                else
                                    return false;
                            }

                            break;
                        }
                    case "ADRESA1":
                        {
                            int aDRESA1 = 0;

                            if (values.Length <= 3)
                            {
                                if (int.TryParse(values, out aDRESA1))
                                {
                                    JANUSConfiguration.Instance.ADRESA1 = aDRESA1;
                                }
                                else
                                    return false;
                            }

                            break;
                        }
                    case "TEST":
                        {
                            int tEST = 0;
                            // The four-character limit counts the optional '#', so "#123" is
                            // allowed and gives TEST 123.
                            if (values.Length <= 4)
                            {
                                // The IndexOf test comes first and fails on an empty value, so
                                // values[0] is never read on an empty string.
                                if (values.IndexOf('#') != -1 && values[0] == '#')
                                {
                                    values = values.Substring(1, values.Length - 1).TrimStart(new char[] { ' ' }).Trim();
                                    JANUSConfiguration.Instance.NOSENDINFO = true;
                                }
                                else JANUSConfiguration.Instance.NOSENDINFO = false;

                                // A value that does not parse leaves TEST unchanged and still
                                // accepts the line. "#" alone sets NOSENDINFO and keeps the old
                                // TEST. NOSENDINFO is written on every accepted line, so a value
                                // without '#' clears it.
                                if (int.TryParse(values, out tEST))
                                {
                                    JANUSConfiguration.Instance.TEST = tEST;
                                }
                            }
                            else
                                return false;

                            break;
                        }
                    case "SMSZALUDRZ":
                        {
                            int sMSZALUDRZ = 0;
                            if (values.Length <= 3)
                            {
                                if (int.TryParse(values, out sMSZALUDRZ))
                                {
                                    JANUSConfiguration.Instance.SMSZALUDRZ = sMSZALUDRZ;
                                }
                                else
                                    return false;
                            }

                            break;
                        }

                    //vstup
                    case "+DIN1":
                        {
                            // The list must hold exactly six entries even though only five +DIN
                            // keys exist. With any other count, or a null list, the line is
                            // ignored and accepted. The name is assigned before ParserInput runs,
                            // so it stays set even when the values are then rejected.
                            if (JANUSConfiguration.Instance.Inputs != null && JANUSConfiguration.Instance.Inputs.Count == 6)
                            {
                                JANUSConfiguration.Instance.Inputs[0].Name = uk; // ke vstupu přiřazen jméno
                                if (!ParserInput(values, JANUSConfiguration.Instance.Inputs[0]))
                                {
                                    return false;
                                }
                            }
                            break;
                        }
                    case "+DIN2":
                        {
                            if (JANUSConfiguration.Instance.Inputs != null && JANUSConfiguration.Instance.Inputs.Count == 6)
                            {
                                JANUSConfiguration.Instance.Inputs[1].Name = uk; // ke vstupu přiřazen jméno
                                if (!ParserInput(values, JANUSConfiguration.Instance.Inputs[1]))
                                {
                                    return false;
                                }
                            }
                            break;
                        }
                    case "+DIN3":
                        {
                            if (JANUSConfiguration.Instance.Inputs != null && JANUSConfiguration.Instance.Inputs.Count == 6)
                            {
                                JANUSConfiguration.Instance.Inputs[2].Name = uk; // ke vstupu přiřazen jméno
                                if (!ParserInput(values, JANUSConfiguration.Instance.Inputs[2]))
                                {
                                    return false;
                                }
                            }
                            break;
                        }
                    case "+DIN4":
                        {
                            if (JANUSConfiguration.Instance.Inputs != null && JANUSConfiguration.Instance.Inputs.Count == 6)
                            {
                                JANUSConfiguration.Instance.Inputs[3].Name = uk; // ke vstupu přiřazen jméno
                                if (!ParserInput(values, JANUSConfiguration.Instance.Inputs[3]))
                                {
                                    return false;
                                }
                            }
                            break;
                        }
                    case "+DIN5":
                        {
                            if (JANUSConfiguration.Instance.Inputs != null && JANUSConfiguration.Instance.Inputs.Count == 6)
                            {
                                JANUSConfiguration.Instance.Inputs[4].Name = uk; // ke vstupu přiřazen jméno
                                if (!ParserInput(values, JANUSConfiguration.Instance.Inputs[4]))
                                {
                                    return false;
                                }
                            }
                            break;
                        }

                    //vystup - uloha - Janus jich ma 2
                    case "+VYSTUP1":
                        {
                            // Requires exactly two outputs. Otherwise the line is ignored and
                            // accepted. As with inputs, the name is set before ParserOutput checks
                            // the value.
                            if (JANUSConfiguration.Instance.Outputs != null && JANUSConfiguration.Instance.Outputs.Count == 2)
                            {
                                JANUSConfiguration.Instance.Outputs[0].Name = uk; // k vystupu přiřazen jméno
                                if (!ParserOutput(values, JANUSConfiguration.Instance.Outputs[0]))
                                {
                                    return false;
                                }
                            }
                            break;
                        }
                    case "+VYSTUP2":
                        {
                            if (JANUSConfiguration.Instance.Outputs != null && JANUSConfiguration.Instance.Outputs.Count == 2)
                            {
                                JANUSConfiguration.Instance.Outputs[1].Name = uk; // k vystupu přiřazen jméno
                                if (!ParserOutput(values, JANUSConfiguration.Instance.Outputs[1]))
                                {
                                    return false;
                                }
                            }
                            break;
                        }

                    case "PAPPRJM":
                        {
                            // Up to 15 characters of raw text. PAPHESL below uses the same limit.
                            if (values.Length <= 15)
                            {
                                JANUSConfiguration.Instance.PAPPRJM = values;
                            }
                            else
                                return false;

                            break;
                        }
                    case "PAPHESL":
                        {
                            if (values.Length <= 15)
                            {
                                JANUSConfiguration.Instance.PAPHESL = values;
                            }
                            else
                                return false;

                            break;
                        }
                    //kontakty - uzivatele
                    case "CISLO2":
                        {
                            // CISLO2 to CISLO9 map by key to Contacts[0] to Contacts[7] and fill
                            // the contact's Name. SaveConfiguration writes "CISLO" + (Number + 1),
                            // so a save and reload round trip needs Contacts[k].Number to equal k
                            // + 1. The length is checked first, so an over-long value rejects the
                            // line even when the list is missing.
                            if (values.Length <= 12)
                            {
                                if (JANUSConfiguration.Instance.Contacts != null && JANUSConfiguration.Instance.Contacts.Count == 8)
                                {
                                    JANUSConfiguration.Instance.Contacts[0].Name = values;
                                }
                            }
                            else
                                return false;
                            break;
                        }
                    case "CISLO3":
                        {
                            if (values.Length <= 12)
                            {
                                if (JANUSConfiguration.Instance.Contacts != null && JANUSConfiguration.Instance.Contacts.Count == 8)
                                {
                                    JANUSConfiguration.Instance.Contacts[1].Name = values;
                                }
                            }
                            else
                                return false;
                            break;
                        }
                    case "CISLO4":
                        {
                            if (values.Length <= 12)
                            {
                                if (JANUSConfiguration.Instance.Contacts != null && JANUSConfiguration.Instance.Contacts.Count == 8)
                                {
                                    JANUSConfiguration.Instance.Contacts[2].Name = values;
                                }
                            }
                            else
                                return false;
                            break;
                        }
                    case "CISLO5":
                        {
                            if (values.Length <= 12)
                            {
                                if (JANUSConfiguration.Instance.Contacts != null && JANUSConfiguration.Instance.Contacts.Count == 8)
                                {
                                    JANUSConfiguration.Instance.Contacts[3].Name = values;
                                }
                            }
                            else
                                return false;
                            break;
                        }
                    case "CISLO6":
                        {
                            if (values.Length <= 12)
                            {
                                if (JANUSConfiguration.Instance.Contacts != null && JANUSConfiguration.Instance.Contacts.Count == 8)
                                {
                                    JANUSConfiguration.Instance.Contacts[4].Name = values;
                                }
                            }
                            else
                                return false;
                            break;
                        }
                    case "CISLO7":
                        {
                            if (values.Length <= 12)
                            {
                                if (JANUSConfiguration.Instance.Contacts != null && JANUSConfiguration.Instance.Contacts.Count == 8)
                                {
                                    JANUSConfiguration.Instance.Contacts[5].Name = values;
                                }
                            }
                            else
                                return false;
                            break;
                        }
                    case "CISLO8":
                        {
                            if (values.Length <= 12)
                            {
                                if (JANUSConfiguration.Instance.Contacts != null && JANUSConfiguration.Instance.Contacts.Count == 8)
                                {
                                    JANUSConfiguration.Instance.Contacts[6].Name = values;
                                }
                            }
                            else
                                return false;
                            break;
                        }
                    case "CISLO9":
                        {
                            if (values.Length <= 12)
                            {
                                if (JANUSConfiguration.Instance.Contacts != null && JANUSConfiguration.Instance.Contacts.Count == 8)
                                {
                                    JANUSConfiguration.Instance.Contacts[7].Name = values;
                                }
                            }
                            else
                                return false;

                            break;
                        }
                    case "C1S":
                        {
                            // C1S, C1I and C1O are stored as raw text with limits of 3, 6 and 8
                            // characters. Their content is not checked here. The same applies to
                            // C2 through C8.
                            if (values.Length <= 3)
                            {
                                // C1 to C8 map to Contacts[0] to Contacts[7]. SaveConfiguration
                                // and GenerateCfgProperty write "C" + Number, so these keys also
                                // round-trip only while Contacts[k].Number equals k + 1.
                                if (JANUSConfiguration.Instance.Contacts != null && JANUSConfiguration.Instance.Contacts.Count == 8)
                                {
                                    JANUSConfiguration.Instance.Contacts[0].SelectedSMS = values;
                                }
                            }
                            else
                                return false;
                            break;
                        }
                    case "C1I":
                        {
                            if (values.Length <= 6)
                            {
                                if (JANUSConfiguration.Instance.Contacts != null && JANUSConfiguration.Instance.Contacts.Count == 8)
                                {
                                    JANUSConfiguration.Instance.Contacts[0].SelectedInputs = values;
                                }
                            }
                            else
                                return false;
                            break;
                        }
                    case "C1O":

                        {
                            if (values.Length <= 8)
                            {
                                if (JANUSConfiguration.Instance.Contacts != null && JANUSConfiguration.Instance.Contacts.Count == 8)
                                {
                                    JANUSConfiguration.Instance.Contacts[0].SelectedObjects = values;
                                }
                            }
                            else
                                return false;
                            break;
                        }
                    case "C2S":
                        {
                            if (values.Length <= 3)
                            {
                                if (JANUSConfiguration.Instance.Contacts != null && JANUSConfiguration.Instance.Contacts.Count == 8)
                                {
                                    JANUSConfiguration.Instance.Contacts[1].SelectedSMS = values;
                                }
                            }
                            else
                                return false;

                            break;
                        }
                    case "C2I":
                        {
                            if (values.Length <= 6)
                            {
                                if (JANUSConfiguration.Instance.Contacts != null && JANUSConfiguration.Instance.Contacts.Count == 8)
                                {
                                    JANUSConfiguration.Instance.Contacts[1].SelectedInputs = values;
                                }
                            }
                            else
                                return false;

                            break;
                        }
                    case "C2O":
                        {
                            if (values.Length <= 8)
                            {
                                if (JANUSConfiguration.Instance.Contacts != null && JANUSConfiguration.Instance.Contacts.Count == 8)
                                {
                                    JANUSConfiguration.Instance.Contacts[1].SelectedObjects = values;
                                }
                            }
                            else
                                return false;
                            break;
                        }
                    case "C3S":
                        {
                            if (values.Length <= 3)
                            {
                                if (JANUSConfiguration.Instance.Contacts != null && JANUSConfiguration.Instance.Contacts.Count == 8)
                                {
                                    JANUSConfiguration.Instance.Contacts[2].SelectedSMS = values;
                                }
                            }
                            else
                                return false;
                            break;
                        }
                    case "C3I":
                        {
                            if (values.Length <= 6)
                            {
                                if (JANUSConfiguration.Instance.Contacts != null && JANUSConfiguration.Instance.Contacts.Count == 8)
                                {
                                    JANUSConfiguration.Instance.Contacts[2].SelectedInputs = values;
                                }
                            }
                            else
                                return false;
                            break;
                        }
                    case "C3O":
                        {
                            if (values.Length <= 8)
                            {
                                if (JANUSConfiguration.Instance.Contacts != null && JANUSConfiguration.Instance.Contacts.Count == 8)
                                {
                                    JANUSConfiguration.Instance.Contacts[2].SelectedObjects = values;
                                }
                            }
                            else
                                return false;
                            break;
                        }
                    case "C4S":
                        {
                            if (values.Length <= 3)
                            {
                                if (JANUSConfiguration.Instance.Contacts != null && JANUSConfiguration.Instance.Contacts.Count == 8)
                                {
                                    JANUSConfiguration.Instance.Contacts[3].SelectedSMS = values;
                                }
                            }
                            else
                                return false;
                            break;
                        }
                    case "C4I":
                        {
                            if (values.Length <= 6)
                            {
                                if (JANUSConfiguration.Instance.Contacts != null && JANUSConfiguration.Instance.Contacts.Count == 8)
                                {
                                    JANUSConfiguration.Instance.Contacts[3].SelectedInputs = values;
                                }
                            }
                            else
                                return false;
                            break;
                        }
                    case "C4O":
                        {
                            if (values.Length <= 8)
                            {
                                if (JANUSConfiguration.Instance.Contacts != null && JANUSConfiguration.Instance.Contacts.Count == 8)
                                {
                                    JANUSConfiguration.Instance.Contacts[3].SelectedObjects = values;
                                }
                            }
                            else
                                return false;
                            break;
                        }
                    case "C5S":
                        {
                            if (values.Length <= 3)
                            {
                                if (JANUSConfiguration.Instance.Contacts != null && JANUSConfiguration.Instance.Contacts.Count == 8)
                                {
                                    JANUSConfiguration.Instance.Contacts[4].SelectedSMS = values;
                                }
                            }
                            else
                                return false;
                            break;
                        }
                    case "C5I":
                        {
                            if (values.Length <= 6)
                            {
                                if (JANUSConfiguration.Instance.Contacts != null && JANUSConfiguration.Instance.Contacts.Count == 8)
                                {
                                    JANUSConfiguration.Instance.Contacts[4].SelectedInputs = values;
                                }
                            }
                            else
                                return false;
                            break;
                        }
                    case "C5O":
                        {
                            if (values.Length <= 8)
                            {
                                if (JANUSConfiguration.Instance.Contacts != null && JANUSConfiguration.Instance.Contacts.Count == 8)
                                {
                                    JANUSConfiguration.Instance.Contacts[4].SelectedObjects = values;
                                }
                            }
                            else
                                return false;
                            break;
                        }
                    case "C6S":
                        {
                            if (values.Length <= 3)
                            {
                                if (JANUSConfiguration.Instance.Contacts != null && JANUSConfiguration.Instance.Contacts.Count == 8)
                                {
                                    JANUSConfiguration.Instance.Contacts[5].SelectedSMS = values;
                                }
                            }
                            else
                                return false;
                            break;
                        }
                    case "C6I":
                        {
                            if (values.Length <= 6)
                            {
                                if (JANUSConfiguration.Instance.Contacts != null && JANUSConfiguration.Instance.Contacts.Count == 8)
                                {
                                    JANUSConfiguration.Instance.Contacts[5].SelectedInputs = values;
                                }
                            }
                            else
                                return false;
                            break;
                        }
                    case "C6O":
                        {
                            if (values.Length <= 8)
                            {
                                if (JANUSConfiguration.Instance.Contacts != null && JANUSConfiguration.Instance.Contacts.Count == 8)
                                {
                                    JANUSConfiguration.Instance.Contacts[5].SelectedObjects = values;
                                }
                            }
                            else
                                return false;
                            break;
                        }
                    case "C7S":
                        {
                            if (values.Length <= 3)
                            {
                                if (JANUSConfiguration.Instance.Contacts != null && JANUSConfiguration.Instance.Contacts.Count == 8)
                                {
                                    JANUSConfiguration.Instance.Contacts[6].SelectedSMS = values;
                                }
                            }
                            else
                                return false;
                            break;
                        }
                    case "C7I":
                        {
                            if (values.Length <= 6)
                            {
                                if (JANUSConfiguration.Instance.Contacts != null && JANUSConfiguration.Instance.Contacts.Count == 8)
                                {
                                    JANUSConfiguration.Instance.Contacts[6].SelectedInputs = values;
                                }
                            }
                            else
                                return false;
                            break;
                        }
                    case "C7O":
                        {
                            if (values.Length <= 8)
                            {
                                if (JANUSConfiguration.Instance.Contacts != null && JANUSConfiguration.Instance.Contacts.Count == 8)
                                {
                                    JANUSConfiguration.Instance.Contacts[6].SelectedObjects = values;
                                }
                            }
                            else
                                return false;
                            break;
                        }
                    case "C8S":
                        {
                            if (values.Length <= 3)
                            {
                                if (JANUSConfiguration.Instance.Contacts != null && JANUSConfiguration.Instance.Contacts.Count == 8)
                                {
                                    JANUSConfiguration.Instance.Contacts[7].SelectedSMS = values;
                                }
                            }
                            else
                                return false;
                            break;
                        }
                    case "C8I":
                        {
                            if (values.Length <= 6)
                            {
                                if (JANUSConfiguration.Instance.Contacts != null && JANUSConfiguration.Instance.Contacts.Count == 8)
                                {
                                    JANUSConfiguration.Instance.Contacts[7].SelectedInputs = values;
                                }
                            }
                            else
                                return false;
                            break;
                        }
                    case "C8O":
                        {
                            if (values.Length <= 8)
                            {
                                if (JANUSConfiguration.Instance.Contacts != null && JANUSConfiguration.Instance.Contacts.Count == 8)
                                {
                                    JANUSConfiguration.Instance.Contacts[7].SelectedObjects = values;
                                }
                            }
                            else
                                return false;

                            break;
                        }

                    //objekty
                    case "CIDOBJ":
                        {
                            //+CIDOBJ: 1000;3899
                            //0 (celý objekt) - 8 (strážnice)

                            if (JANUSConfiguration.Instance.Objects != null && JANUSConfiguration.Instance.Objects.Count == 8)
                            {
                                // Up to eight ';'-separated parts map by position to
                                // Objects[0..7]; a ninth part may only be the empty one after the
                                // trailing ';', and more parts reject the line. Empty parts leave
                                // their objects unchanged, and so does a shorter list for the
                                // objects past its end. Names cannot contain ';'.
                                var objText = values.Split(new char[] { ';' });
                                if (objText.Length <= 9)
                                {
                                    for (int i = 0; i < objText.Length; i++)
                                    {
                                        if (!string.IsNullOrEmpty(objText[i]))
                                        {
                                            // A part longer than four characters whose trimmed
                                            // length is under 15 is split after the fourth
                                            // character. "1000 Shop" gives CID "1000" and Name
                                            // "Shop". A part whose trimmed length is 15 or more
                                            // matches neither branch, so its object is left
                                            // unchanged and the line is still accepted.
                                            if (objText[i].Trim().Length < 15 && objText[i].Length > 4)
                                            {
                                                string firstPart;
                                                string secondPart;
                                                firstPart = objText[i].Substring(0, 4).TrimStart(new char[] { ' ' }).Trim();
                                                secondPart = objText[i].Substring(4, objText[i].Length - 4).TrimStart(new char[] { ' ' }).Trim();

                                                // If either half is blank, the whole line is
                                                // rejected. "1000 " (five characters, with a
                                                // trailing space) has an empty second half and
                                                // fails, and objects filled from earlier parts keep
                                                // their new values.
                                                if (!string.IsNullOrEmpty(firstPart) && !string.IsNullOrEmpty(secondPart))
                                                {
                                                    JANUSConfiguration.Instance.Objects[i].CID = firstPart;
                                                    JANUSConfiguration.Instance.Objects[i].Name = secondPart;
                                                }
                                                else
                                                {
                                                    return false;
                                                }
                                            }
                                            else if (objText[i].Length < 5)
                                            {
                                                // A part of one to four characters becomes the CID
                                                // as given, with no trimming, and the name is
                                                // cleared. "12" sets CID "12" and Name "".
                                                JANUSConfiguration.Instance.Objects[i].CID = objText[i];
                                                JANUSConfiguration.Instance.Objects[i].Name = string.Empty;
                                            }
                                        }
                                    }
                                }
                                else
                                    return false;
                            }

                            break;
                        }

                    //zony
                    case "CIDZONE":
                        {
                            //E101 Z WC 1.P
                            //E102 Z BYT C.102
                            if (JANUSConfiguration.Instance.Zones != null && JANUSConfiguration.Instance.Zones.Count == 48)
                            {
                                // Up to 48 parts fill Zones[0..47] by position. A 49th part is
                                // allowed only if it is empty. If it has text, Zones[48] is out of
                                // range, and the exception rejects the line through the catch in
                                // the caller.
                                var zoneText = values.Split(new char[] { ';' });
                                if (zoneText.Length <= 49)
                                {
                                    for (int i = 0; i < zoneText.Length; i++)
                                    {
                                        if (!string.IsNullOrEmpty(zoneText[i]))
                                        {
                                            // The first two characters of each part are dropped,
                                            // and the rest becomes the description. "A1 Hall"
                                            // gives "Hall". Unlike CIDOBJ, a part of one or two
                                            // characters, or with a trimmed length of 23 or more,
                                            // clears the description instead of being ignored.
                                            if (zoneText[i].Trim().Length < 23 && zoneText[i].Length > 2)
                                            {
                                                string lastPart;
                                                lastPart = zoneText[i].Substring(2, zoneText[i].Length - 2).TrimStart(new char[] { ' ' }).Trim();

                                                if (!string.IsNullOrEmpty(lastPart))
                                                {
                                                    JANUSConfiguration.Instance.Zones[i].Description = lastPart;
                                                }
                                                else
                                                {
                                                    // A part longer than two characters but blank after
                                                    // the first two, such as "A1  ", rejects the line.
                                                    // Zones filled from earlier parts are kept.
                                                    return false;
                                                }
                                            }
                                            else
                                                JANUSConfiguration.Instance.Zones[i].Description = string.Empty;
                                        }
                                    }
                                }
                                else
                                    return false;
                            }
                            break;
                        }

                    //codes tab
                    //SC4.11 Popis tabulky kodu
                    case "CIDTAB":
                        {
                            //0120 Aktivace HA;0121 Deaktivace HA
                            //1110 Autotest
                            //3150 Odpojeni pamět. spínače
                            if (JANUSConfiguration.Instance.Codes != null && JANUSConfiguration.Instance.Codes.Count == 40)
                            {
                                var tabText = values.Split(new char[] { ';' });
                                // Up to 40 parts fill Codes[0..39] by position; a 41st part may
                                // only be the empty one after the trailing ';', and more parts
                                // reject the line. Empty parts leave their entries unchanged.
                                if (tabText.Length <= 41)
                                {
                                    for (int i = 0; i < tabText.Length; i++)
                                    {
                                        if (!string.IsNullOrEmpty(tabText[i]))
                                        {
                                            // Uses the same split as CIDOBJ, with Description in
                                            // place of Name. "0120 Arm" gives CID "0120" and
                                            // Description "Arm". A part whose trimmed length is 15
                                            // or more is ignored, and a blank second half rejects
                                            // the line.
                                            if (tabText[i].Trim().Length < 15 && tabText[i].Length > 4)
                                            {
                                                string firstPart;
                                                string secondPart;
                                                firstPart = tabText[i].Substring(0, 4).TrimStart(new char[] { ' ' }).Trim();
                                                secondPart = tabText[i].Substring(4, tabText[i].Length - 4).TrimStart(new char[] { ' ' }).Trim();

                                                if (!string.IsNullOrEmpty(firstPart) && !string.IsNullOrEmpty(secondPart))
                                                {
                                                    JANUSConfiguration.Instance.Codes[i].CID = firstPart;
                                                    JANUSConfiguration.Instance.Codes[i].Description = secondPart;
                                                }
                                                else
                                                {
                                                    return false;
                                                }
                                            }
                                            else if (tabText[i].Length < 5)
                                            {
                                                // A part of one to four characters is kept whole as
                                                // the CID, and the description is cleared.
                                                JANUSConfiguration.Instance.Codes[i].CID = tabText[i];
                                                JANUSConfiguration.Instance.Codes[i].Description = string.Empty;
                                            }
                                        }
                                    }
                                }
                                else
                                    return false;
                            }

                            break;
                        }

                    //SC4.13 Pošli stav systému
                    case "SENDSTAV":
                        {
                            //"3457"
                            if (values.Length <= 8)
                            {
                                // Without exactly eight contacts nothing is cleared or set, and
                                // the line is accepted as long as it is within the length limit.
                                if (JANUSConfiguration.Instance.Contacts != null && JANUSConfiguration.Instance.Contacts.Count == 8)
                                {
                                    foreach (Contacts contact in JANUSConfiguration.Instance.Contacts)
                                        contact.SendState = false;
                                    for (int i = 0; i < values.Length; i++)
                                    {
                                        char c = values[i];
                                        int n = -1;
                                        // TryParse writes 0 into n when it fails, so a character
                                        // that is not a digit acts like 0 and ends the line as
                                        // accepted. For "3a5", Contacts[2] is marked, then 'a'
                                        // stops the loop, and the 5 is never read.
                                        int.TryParse(c.ToString(), out n);

                                        // Each digit 1..8 sets SendState on Contacts[digit - 1].
                                        // "3457" marks Contacts[2], Contacts[3], Contacts[4] and
                                        // Contacts[6]; the others have been cleared above. A 0 ends
                                        // the line at once as accepted and ignores any digits
                                        // after it. A 9 rejects the line. An empty value runs no
                                        // iterations and is accepted.
                                        if (n <= 8 && n > 0)
                                            JANUSConfiguration.Instance.Contacts[n - 1].SendState = true;
                                        else if (n == 0)
                                        {
                                            //nikomu neposilej
                                            return true;
                                        }
                                        else
                                            return false;
                                    }
                                }
                            }
                            else
                                return false;
                            break;
                        }

                    default:
                        {
                            // The message holds the upper-cased key. ParsingString or ParsingData
                            // then adds its own entry for the same key.
                            JANUSConfiguration.Instance.Log += string.Format("Nebyl rozpoznán klíč '{0}' v konfiguračním souboru.", key);
                            ret = false;
                            break;
                        }
                }
            }

            // True for every known key that was not rejected, false only after the default case.
            return ret;
        }

        /// <summary>
        /// ulozeni uziv.konfigurace do souboru
        /// </summary>
        /// <param name="fs"></param>
        /// <returns></returns>
        public static bool SaveConfiguration(FileStream fs)
        {
            // Writes the full configuration as "KEY: value" lines in code page 1250, the encoding
            // LoadConfiguration falls back to when there is no byte order mark. Disposing the
            // writer at the end of the using block flushes it and closes fs. There is no catch, so
            // write errors reach the caller, and the method otherwise returns true. Input and
            // output names must not contain ':', because on reload the first ':' ends the key.
            using (StreamWriter writer = new StreamWriter(fs, System.Text.Encoding.GetEncoding(1250)))
            {
                #region KONEKTIVITA

                // Written for reference only. Loading accepts VERZE and ignores it.
                writer.WriteLine("VERZE" + ": " + JANUSConfiguration.Instance.VERZE);
                // The loader accepts MODIFIKACE only as exactly eight digits, so the text from
                // GetModification must keep that shape to load again.
                writer.WriteLine("MODIFIKACE" + ": " + ParserExtension.GetModification());
                writer.WriteLine("PIN" + ": " + JANUSConfiguration.Instance.PIN);
                writer.WriteLine("HESLO" + ": " + JANUSConfiguration.Instance.HESLO);
                writer.WriteLine("LANIPNET" + ": " + JANUSConfiguration.Instance.LANIPNET);
                writer.WriteLine("LANPORTNET" + ": " + JANUSConfiguration.Instance.LANPORTNET);
                writer.WriteLine("LANDHCP" + ": " + JANUSConfiguration.Instance.LANDHCP);
                writer.WriteLine("LANGATE" + ": " + JANUSConfiguration.Instance.LANGATE);
                writer.WriteLine("LANIPPCO" + ": " + JANUSConfiguration.Instance.LANIPPCO);
                writer.WriteLine("LANPORTPCO" + ": " + JANUSConfiguration.Instance.LANPORTPCO);
                writer.WriteLine("LANUDR" + ": " + JANUSConfiguration.Instance.LANUDR);
                writer.WriteLine("LANWAIT" + ": " + JANUSConfiguration.Instance.LANWAIT);
                writer.WriteLine("LANZALUDRZ" + ": " + JANUSConfiguration.Instance.LANZALUDRZ);
                writer.WriteLine("IDCISLO" + ": " + JANUSConfiguration.Instance.IDCISLO);
                // The enum is written as its int value, the same number the loader casts back.
                writer.WriteLine("LANNETMASK" + ": " + (int)JANUSConfiguration.Instance.LANNETMASK);
                writer.WriteLine("LANZTRATA" + ": " + JANUSConfiguration.Instance.LANZTRATA);
                writer.WriteLine("APN" + ": " + JANUSConfiguration.Instance.APN);
                writer.WriteLine("IPADR1" + ": " + JANUSConfiguration.Instance.IPADR1);
                writer.WriteLine("OBJEKT1" + ": " + JANUSConfiguration.Instance.OBJEKT1);
                writer.WriteLine("UDRZ" + ": " + JANUSConfiguration.Instance.UDRZ);
                writer.WriteLine("GPRSZALUDRZ" + ": " + JANUSConfiguration.Instance.GPRSZALUDRZ);
                writer.WriteLine("CISLO1" + ": " + JANUSConfiguration.Instance.CISLO1);
                writer.WriteLine("SIT1" + ": " + JANUSConfiguration.Instance.SIT1);
                writer.WriteLine("ADRESA1" + ": " + JANUSConfiguration.Instance.ADRESA1);
                // The loader reads this as an optional '#' followed by a number, in at most four
                // characters.
                writer.WriteLine("TEST" + ": " + ParserExtension.GetTest());

                writer.WriteLine("SMSZALUDRZ" + ": " + JANUSConfiguration.Instance.SMSZALUDRZ);

                #endregion

                #region konfigurace - vstupy a vystupy

                // Inputs are written only when the list holds exactly six entries, and only the
                // first five are written, as +DIN1 to +DIN5.
                if (JANUSConfiguration.Instance.Inputs != null && JANUSConfiguration.Instance.Inputs.Count == 6)
                {
                    if (!string.IsNullOrEmpty(JANUSConfiguration.Instance.Inputs[0].Name))
                    {
                        // Produces, for example, "+DIN1=DOOR: ...". On reload SetValuesByKey takes
                        // "DOOR" from after the '=' and ParserInput reads the part after the ':'.
                        // The name is saved in upper case, and the loader upper-cases the key
                        // anyway.
                        writer.WriteLine("+DIN1=" + JANUSConfiguration.Instance.Inputs[0].Name.ToUpper() + ": " + ParserExtension.GetDin(JANUSConfiguration.Instance.Inputs[0]));
                    }
                    else
                    {
                        writer.WriteLine("+DIN1" + ": " + ParserExtension.GetDin(JANUSConfiguration.Instance.Inputs[0]));
                    }

                    if (!string.IsNullOrEmpty(JANUSConfiguration.Instance.Inputs[1].Name))
                    {
                        writer.WriteLine("+DIN2=" + JANUSConfiguration.Instance.Inputs[1].Name.ToUpper() + ": " + ParserExtension.GetDin(JANUSConfiguration.Instance.Inputs[1]));
                    }
                    else
                    {
                        writer.WriteLine("+DIN2" + ": " + ParserExtension.GetDin(JANUSConfiguration.Instance.Inputs[1]));
                    }

                    if (!string.IsNullOrEmpty(JANUSConfiguration.Instance.Inputs[2].Name))
                    {
                        writer.WriteLine("+DIN3=" + JANUSConfiguration.Instance.Inputs[2].Name.ToUpper() + ": " + ParserExtension.GetDin(JANUSConfiguration.Instance.Inputs[2]));
                    }
                    else
                    {
                        writer.WriteLine("+DIN3" + ": " + ParserExtension.GetDin(JANUSConfiguration.Instance.Inputs[2]));
                    }

                    if (!string.IsNullOrEmpty(JANUSConfiguration.Instance.Inputs[3].Name))
                    {
                        writer.WriteLine("+DIN4=" + JANUSConfiguration.Instance.Inputs[3].Name.ToUpper() + ": " + ParserExtension.GetDin(JANUSConfiguration.Instance.Inputs[3]));
                    }
                    else
                    {
                        writer.WriteLine("+DIN4" + ": " + ParserExtension.GetDin(JANUSConfiguration.Instance.Inputs[3]));
                    }

                    if (!string.IsNullOrEmpty(JANUSConfiguration.Instance.Inputs[4].Name))
                    {
                        writer.WriteLine("+DIN5=" + JANUSConfiguration.Instance.Inputs[4].Name.ToUpper() + ": " + ParserExtension.GetDin(JANUSConfiguration.Instance.Inputs[4]));
                    }
                    else
                    {
                        writer.WriteLine("+DIN5" + ": " + ParserExtension.GetDin(JANUSConfiguration.Instance.Inputs[4]));
                    }
                }

                // The two output lines are written only when Outputs holds exactly two entries,
                // with names in the same form as the inputs.
                if (JANUSConfiguration.Instance.Outputs != null && JANUSConfiguration.Instance.Outputs.Count == 2)
                {
                    if (!string.IsNullOrEmpty(JANUSConfiguration.Instance.Outputs[0].Name))
                    {
                        writer.WriteLine("+VYSTUP1=" + JANUSConfiguration.Instance.Outputs[0].Name.ToUpper() + ": " + ParserExtension.GetOutput(JANUSConfiguration.Instance.Outputs[0]));
                    }
                    else
                    {
                        writer.WriteLine("+VYSTUP1" + ": " + ParserExtension.GetOutput(JANUSConfiguration.Instance.Outputs[0]));
                    }

                    if (!string.IsNullOrEmpty(JANUSConfiguration.Instance.Outputs[1].Name))
                    {
                        writer.WriteLine("+VYSTUP2=" + JANUSConfiguration.Instance.Outputs[1].Name.ToUpper() + ": " + ParserExtension.GetOutput(JANUSConfiguration.Instance.Outputs[1]));
                    }
                    else
                    {
                        writer.WriteLine("+VYSTUP2" + ": " + ParserExtension.GetOutput(JANUSConfiguration.Instance.Outputs[1]));
                    }
                }

                #endregion

                #region uziv

                writer.WriteLine("PAPPRJM" + ": " + JANUSConfiguration.Instance.PAPPRJM);
                writer.WriteLine("PAPHESL" + ": " + JANUSConfiguration.Instance.PAPHESL);

                if (JANUSConfiguration.Instance.Contacts != null && JANUSConfiguration.Instance.Contacts.Count == 8)
                {
                    foreach (var contact in JANUSConfiguration.Instance.Contacts)
                    {
                        // With Number 1 to 8 this writes CISLO2 to CISLO9. The loader maps those
                        // back by key to Contacts[0] to Contacts[7], not by Number.
                        writer.WriteLine("CISLO" + (contact.Number + 1).ToString() + ": " + contact.Name);
                    }
                }

                if (JANUSConfiguration.Instance.Contacts != null && JANUSConfiguration.Instance.Contacts.Count == 8)
                {
                    foreach (var contact in JANUSConfiguration.Instance.Contacts)
                    {
                        // Writes three lines per contact, such as C1S, C1I and C1O, using Number
                        // directly. The loader maps Cn back to Contacts[n - 1].
                        writer.WriteLine("C" + contact.Number.ToString() + "S" + ": " + contact.SelectedSMS);
                        writer.WriteLine("C" + contact.Number.ToString() + "I" + ": " + contact.SelectedInputs);
                        writer.WriteLine("C" + contact.Number.ToString() + "O" + ": " + contact.SelectedObjects);
                    }
                }

                #endregion

                #region kody

                //+CIDOBJ:1000;3899;0;0;0;0;0;0
                if (JANUSConfiguration.Instance.Objects != null && JANUSConfiguration.Instance.Objects.Count == 8)
                {
                    // The loader splits this value on ';' into at most eight object parts of CID
                    // plus name.
                    writer.WriteLine("CIDOBJ" + ": " + ParserExtension.GetObjects());
                }

                //zones
                if (JANUSConfiguration.Instance.Zones != null && JANUSConfiguration.Instance.Zones.Count == 48)
                {
                    // On reload the first two characters of each ';'-separated zone part are
                    // dropped before the description is stored.
                    writer.WriteLine("CIDZONE" + ": " + ParserExtension.GetZones());
                }

                //codes tab
                if (JANUSConfiguration.Instance.Codes != null && JANUSConfiguration.Instance.Codes.Count == 40)
                {
                    writer.WriteLine("CIDTAB" + ": " + ParserExtension.GetCodes());
                }

                //stav
                if (JANUSConfiguration.Instance.Contacts != null && JANUSConfiguration.Instance.Contacts.Count == 8)
                {
                    // The loader reads this as digits 1 to 8 that mark contacts for SendState.
                    writer.WriteLine("SENDSTAV" + ": " + ParserExtension.GetSendStav());
                }

                #endregion
            }
            // Returned whenever no exception was thrown. Lists with the wrong count are skipped
            // without any sign of it.
            return true;
        }

        public static bool GenerateCfgProperty(int index, out string result)
        {
            // Stays empty when a case finds its list missing or of the wrong size. The method
            // still returns true in that case.
            result = string.Empty;

            switch (index)
            {
                case 1:
                    {
                        // The value sits between quotes after a single space. ParsingData turns
                        // that space and quote into ':' and removes the closing quote.
                        result = "MODIFIKACE" + " \"" + ParserExtension.GetModification() + "\"";
                        break;
                    }

                case 2:
                    {
                        // The PIN is written as an int, so any leading zeros from the original
                        // text are gone.
                        result = "PIN" + " \"" + JANUSConfiguration.Instance.PIN + "\"";
                        break;
                    }

                case 3:
                    {
                        result = "HESLO" + " \"" + JANUSConfiguration.Instance.HESLO + "\"";
                        break;
                    }

                case 4:
                    {
                        result = "LANIPNET" + " \"" + JANUSConfiguration.Instance.LANIPNET + "\"";
                        break;
                    }

                case 5:
                    {
                        result = "LANPORTNET" + " \"" + JANUSConfiguration.Instance.LANPORTNET + "\"";
                        break;
                    }

                case 6:
                    {
                        result = "LANDHCP" + " \"" + JANUSConfiguration.Instance.LANDHCP + "\"";
                        break;
                    }

                case 7:
                    {
                        result = "LANGATE" + " \"" + JANUSConfiguration.Instance.LANGATE + "\"";
                        break;
                    }

                case 8:
                    {
                        result = "LANIPPCO" + " \"" + JANUSConfiguration.Instance.LANIPPCO + "\"";
                        break;
                    }

                case 9:
                    {
                        result = "LANPORTPCO" + " \"" + JANUSConfiguration.Instance.LANPORTPCO + "\"";
                        break;
                    }

                case 10:
                    {
                        result = "LANUDR" + " \"" + JANUSConfiguration.Instance.LANUDR + "\"";
                        break;
                    }

                case 11:
                    {
                        result = "LANWAIT" + " \"" + JANUSConfiguration.Instance.LANWAIT + "\"";
                        break;
                    }

                case 12:
                    {
                        result = "LANZALUDRZ" + " \"" + JANUSConfiguration.Instance.LANZALUDRZ + "\"";
                        break;
                    }

                case 13:
                    {
                        result = "IDCISLO" + " \"" + JANUSConfiguration.Instance.IDCISLO + "\"";
                        break;
                    }

                case 14:
                    {
                        // The subnet mask enum is sent as its int value, matching the cast in the
                        // loader.
                        result = "LANNETMASK" + " \"" + (int)JANUSConfiguration.Instance.LANNETMASK + "\"";
                        break;
                    }

                case 15:
                    {
                        result = "LANZTRATA" + " \"" + JANUSConfiguration.Instance.LANZTRATA + "\"";
                        break;
                    }

                case 16:
                    {
                        result = "APN" + " \"" + JANUSConfiguration.Instance.APN + "\"";
                        break;
                    }

                case 17:
                    {
                        result = "IPADR1" + " \"" + JANUSConfiguration.Instance.IPADR1 + "\"";
                        break;
                    }

                case 18:
                    {
                        result = "OBJEKT1" + " \"" + JANUSConfiguration.Instance.OBJEKT1 + "\"";
                        break;
                    }

                case 19:
                    {
                        result = "UDRZ" + " \"" + JANUSConfiguration.Instance.UDRZ + "\"";
                        break;
                    }

                case 20:
                    {
                        result = "GPRSZALUDRZ" + " \"" + JANUSConfiguration.Instance.GPRSZALUDRZ + "\"";
                        break;
                    }

                case 21:
                    {
                        result = "CISLO1" + " \"" + JANUSConfiguration.Instance.CISLO1 + "\"";
                        break;
                    }

                case 22:
                    {
                        result = "SIT1" + " \"" + JANUSConfiguration.Instance.SIT1 + "\"";
                        break;
                    }

                case 23:
                    {
                        result = "ADRESA1" + " \"" + JANUSConfiguration.Instance.ADRESA1 + "\"";
                        break;
                    }

                case 24:
                    {
                        // GetTest supplies the TEST text, which the loader expects to be at most
                        // four characters, with an optional leading '#'.
                        result = "TEST" + " \"" + ParserExtension.GetTest() + "\"";
                        break;
                    }

                case 25:
                    {
                        result = "SMSZALUDRZ" + " \"" + JANUSConfiguration.Instance.SMSZALUDRZ + "\"";
                        break;
                    }

                case 26:
                    {
                        if (JANUSConfiguration.Instance.Inputs != null && JANUSConfiguration.Instance.Inputs.Count == 6)
                        {
                            if (!string.IsNullOrEmpty(JANUSConfiguration.Instance.Inputs[0].Name))
                            {
                                // Same naming rule as SaveConfiguration: "+DIN1=NAME" when a name
                                // is set, otherwise plain "+DIN1".
                                result = "+DIN1=" + JANUSConfiguration.Instance.Inputs[0].Name.ToUpper() + " \"" + ParserExtension.GetDin(JANUSConfiguration.Instance.Inputs[0]) + "\"";
                            }
                            else
                            {
                                result = "+DIN1" + " \"" + ParserExtension.GetDin(JANUSConfiguration.Instance.Inputs[0]) + "\"";
                            }
                        }
                        break;
                    }
                case 27:
                    {
                        if (JANUSConfiguration.Instance.Inputs != null && JANUSConfiguration.Instance.Inputs.Count == 6)
                        {
                            if (!string.IsNullOrEmpty(JANUSConfiguration.Instance.Inputs[1].Name))
                            {
                                result = "+DIN2=" + JANUSConfiguration.Instance.Inputs[1].Name.ToUpper() + " \"" + ParserExtension.GetDin(JANUSConfiguration.Instance.Inputs[1]) + "\"";
                            }
                            else
                            {
                                result = "+DIN2" + " \"" + ParserExtension.GetDin(JANUSConfiguration.Instance.Inputs[1]) + "\"";
                            }
                        }
                        break;
                    }
                case 28:
                    {
                        if (JANUSConfiguration.Instance.Inputs != null && JANUSConfiguration.Instance.Inputs.Count == 6)
                        {
                            if (!string.IsNullOrEmpty(JANUSConfiguration.Instance.Inputs[2].Name))
                            {
                                result = "+DIN3=" + JANUSConfiguration.Instance.Inputs[2].Name.ToUpper() + " \"" + ParserExtension.GetDin(JANUSConfiguration.Instance.Inputs[2]) + "\"";
                            }
                            else
                            {
                                result = "+DIN3" + " \"" + ParserExtension.GetDin(JANUSConfiguration.Instance.Inputs[2]) + "\"";
                            }
                        }
                        break;
                    }
                case 29:
                    {
                        if (JANUSConfiguration.Instance.Inputs != null && JANUSConfiguration.Instance.Inputs.Count == 6)
                        {
                            if (!string.IsNullOrEmpty(JANUSConfiguration.Instance.Inputs[3].Name))
                            {
                                result = "+DIN4=" + JANUSConfiguration.Instance.Inputs[3].Name.ToUpper() + " \"" + ParserExtension.GetDin(JANUSConfiguration.Instance.Inputs[3]) + "\"";
                            }
                            else
                            {
                                result = "+DIN4" + " \"" + ParserExtension.GetDin(JANUSConfiguration.Instance.Inputs[3]) + "\"";
                            }
                        }
                        break;
                    }
                case 30:
                    {
                        if (JANUSConfiguration.Instance.Inputs != null && JANUSConfiguration.Instance.Inputs.Count == 6)
                        {
                            if (!string.IsNullOrEmpty(JANUSConfiguration.Instance.Inputs[4].Name))
                            {
                                result = "+DIN5=" + JANUSConfiguration.Instance.Inputs[4].Name.ToUpper() + " \"" + ParserExtension.GetDin(JANUSConfiguration.Instance.Inputs[4]) + "\"";
                            }
                            else
                            {
                                result = "+DIN5" + " \"" + ParserExtension.GetDin(JANUSConfiguration.Instance.Inputs[4]) + "\"";
                            }
                        }
                        break;
                    }
                case 31:
                    {
                        if (JANUSConfiguration.Instance.Outputs != null && JANUSConfiguration.Instance.Outputs.Count == 2)
                        {
                            if (!string.IsNullOrEmpty(JANUSConfiguration.Instance.Outputs[0].Name))
                            {
                                // Output lines follow the same naming rule. ParserOutput accepts
                                // only "1", "#1" or "&1" as the value on reload.
                                result = "+VYSTUP1=" + JANUSConfiguration.Instance.Outputs[0].Name.ToUpper() + " \"" + ParserExtension.GetOutput(JANUSConfiguration.Instance.Outputs[0]) + "\"";
                            }
                            else
                            {
                                result = "+VYSTUP1" + " \"" + ParserExtension.GetOutput(JANUSConfiguration.Instance.Outputs[0]) + "\"";
                            }
                        }
                        break;
                    }
                case 32:
                    {
                        if (JANUSConfiguration.Instance.Outputs != null && JANUSConfiguration.Instance.Outputs.Count == 2)
                        {
                            if (!string.IsNullOrEmpty(JANUSConfiguration.Instance.Outputs[1].Name))
                            {
                                result = "+VYSTUP2=" + JANUSConfiguration.Instance.Outputs[1].Name.ToUpper() + " \"" + ParserExtension.GetOutput(JANUSConfiguration.Instance.Outputs[1]) + "\"";
                            }
                            else
                            {
                                result = "+VYSTUP2" + " \"" + ParserExtension.GetOutput(JANUSConfiguration.Instance.Outputs[1]) + "\"";
                            }
                        }
                        break;
                    }
                case 33:
                    {
                        result = "PAPPRJM" + " \"" + JANUSConfiguration.Instance.PAPPRJM + "\"";
                        break;
                    }
                case 34:
                    {
                        result = "PAPHESL" + " \"" + JANUSConfiguration.Instance.PAPHESL + "\"";
                        break;
                    }
                case 35:
                    {
                        if (JANUSConfiguration.Instance.Contacts != null && JANUSConfiguration.Instance.Contacts.Count == 8)
                        {
                            var con = JANUSConfiguration.Instance.Contacts[0];
                            if (con != null)
                            {
                                // The key number is Number + 1, so Contacts[0] with Number 1 gives
                                // CISLO2.
                                result = "CISLO" + (con.Number + 1).ToString() + " \"" + con.Name + "\"";
                            }
                        }
                        break;
                    }
                case 36:
                    {
                        if (JANUSConfiguration.Instance.Contacts != null && JANUSConfiguration.Instance.Contacts.Count == 8)
                        {
                            var con = JANUSConfiguration.Instance.Contacts[1];
                            if (con != null)
                            {
                                result = "CISLO" + (con.Number + 1).ToString() + " \"" + con.Name + "\"";
                            }
                        }
                        break;
                    }
                case 37:
                    {
                        if (JANUSConfiguration.Instance.Contacts != null && JANUSConfiguration.Instance.Contacts.Count == 8)
                        {
                            var con = JANUSConfiguration.Instance.Contacts[2];
                            if (con != null)
                            {
                                result = "CISLO" + (con.Number + 1).ToString() + " \"" + con.Name + "\"";
                            }
                        }
                        break;
                    }
                case 38:
                    {
                        if (JANUSConfiguration.Instance.Contacts != null && JANUSConfiguration.Instance.Contacts.Count == 8)
                        {
                            var con = JANUSConfiguration.Instance.Contacts[3];
                            if (con != null)
                            {
                                result = "CISLO" + (con.Number + 1).ToString() + " \"" + con.Name + "\"";
                            }
                        }
                        break;
                    }
                case 39:
                    {
                        if (JANUSConfiguration.Instance.Contacts != null && JANUSConfiguration.Instance.Contacts.Count == 8)
                        {
                            var con = JANUSConfiguration.Instance.Contacts[4];
                            if (con != null)
                            {
                                result = "CISLO" + (con.Number + 1).ToString() + " \"" + con.Name + "\"";
                            }
                        }
                        break;
                    }
                case 40:
                    {
                        if (JANUSConfiguration.Instance.Contacts != null && JANUSConfiguration.Instance.Contacts.Count == 8)
                        {
                            var con = JANUSConfiguration.Instance.Contacts[5];
                            if (con != null)
                            {
                                result = "CISLO" + (con.Number + 1).ToString() + " \"" + con.Name + "\"";
                            }
                        }
                        break;
                    }

                case 41:
                    {
                        if (JANUSConfiguration.Instance.Contacts != null && JANUSConfiguration.Instance.Contacts.Count == 8)
                        {
                            var con = JANUSConfiguration.Instance.Contacts[6];
                            if (con != null)
                            {
                                result = "CISLO" + (con.Number + 1).ToString() + " \"" + con.Name + "\"";
                            }
                        }
                        break;
                    }

                case 42:
                    {
                        if (JANUSConfiguration.Instance.Contacts != null && JANUSConfiguration.Instance.Contacts.Count == 8)
                        {
                            var con = JANUSConfiguration.Instance.Contacts[7];
                            if (con != null)
                            {
                                result = "CISLO" + (con.Number + 1).ToString() + " \"" + con.Name + "\"";
                            }
                        }
                        break;
                    }

                case 43:
                    {
                        if (JANUSConfiguration.Instance.Contacts != null && JANUSConfiguration.Instance.Contacts.Count == 8)
                        {
                            var con = JANUSConfiguration.Instance.Contacts[0];
                            // These cases use Number directly, so Contacts[0] with Number 1 gives
                            // C1S, C1I and C1O for indices 43 to 45.
                            result = "C" + con.Number.ToString() + "S" + " \"" + con.SelectedSMS + "\"";
                        }
                        break;
                    }

                case 44:
                    {
                        if (JANUSConfiguration.Instance.Contacts != null && JANUSConfiguration.Instance.Contacts.Count == 8)
                        {
                            var con = JANUSConfiguration.Instance.Contacts[0];
                            result = "C" + con.Number.ToString() + "I" + " \"" + con.SelectedInputs + "\"";
                        }
                        break;
                    }

                case 45:
                    {
                        if (JANUSConfiguration.Instance.Contacts != null && JANUSConfiguration.Instance.Contacts.Count == 8)
                        {
                            var con = JANUSConfiguration.Instance.Contacts[0];
                            result = "C" + con.Number.ToString() + "O" + " \"" + con.SelectedObjects + "\"";
                        }
                        break;
                    }

                case 46:
                    {
                        if (JANUSConfiguration.Instance.Contacts != null && JANUSConfiguration.Instance.Contacts.Count == 8)
                        {
                            var con = JANUSConfiguration.Instance.Contacts[1];
                            result = "C" + con.Number.ToString() + "S" + " \"" + con.SelectedSMS + "\"";
                        }
                        break;
                    }

                case 47:
                    {
                        if (JANUSConfiguration.Instance.Contacts != null && JANUSConfiguration.Instance.Contacts.Count == 8)
                        {
                            var con = JANUSConfiguration.Instance.Contacts[1];
                            result = "C" + con.Number.ToString() + "I" + " \"" + con.SelectedInputs + "\"";
                        }
                        break;
                    }

                case 48:
                    {
                        if (JANUSConfiguration.Instance.Contacts != null && JANUSConfiguration.Instance.Contacts.Count == 8)
                        {
                            var con = JANUSConfiguration.Instance.Contacts[1];
                            result = "C" + con.Number.ToString() + "O" + " \"" + con.SelectedObjects + "\"";
                        }
                        break;
                    }

                case 49:
                    {
                        if (JANUSConfiguration.Instance.Contacts != null && JANUSConfiguration.Instance.Contacts.Count == 8)
                        {
                            var con = JANUSConfiguration.Instance.Contacts[2];
                            result = "C" + con.Number.ToString() + "S" + " \"" + con.SelectedSMS + "\"";
                        }
                        break;
                    }

                case 50:
                    {
                        if (JANUSConfiguration.Instance.Contacts != null && JANUSConfiguration.Instance.Contacts.Count == 8)
                        {
                            var con = JANUSConfiguration.Instance.Contacts[2];
                            result = "C" + con.Number.ToString() + "I" + " \"" + con.SelectedInputs + "\"";
                        }
                        break;
                    }

                case 51:
                    {
                        if (JANUSConfiguration.Instance.Contacts != null && JANUSConfiguration.Instance.Contacts.Count == 8)
                        {
                            var con = JANUSConfiguration.Instance.Contacts[2];
                            result = "C" + con.Number.ToString() + "O" + " \"" + con.SelectedObjects + "\"";
                        }
                        break;
                    }

                case 52:
                    {
                        if (JANUSConfiguration.Instance.Contacts != null && JANUSConfiguration.Instance.Contacts.Count == 8)
                        {
                            var con = JANUSConfiguration.Instance.Contacts[3];
                            result = "C" + con.Number.ToString() + "S" + " \"" + con.SelectedSMS + "\"";
                        }
                        break;
                    }

                case 53:
                    {
                        if (JANUSConfiguration.Instance.Contacts != null && JANUSConfiguration.Instance.Contacts.Count == 8)
                        {
                            var con = JANUSConfiguration.Instance.Contacts[3];
                            result = "C" + con.Number.ToString() + "I" + " \"" + con.SelectedInputs + "\"";
                        }
                        break;
                    }

                case 54:
                    {
                        if (JANUSConfiguration.Instance.Contacts != null && JANUSConfiguration.Instance.Contacts.Count == 8)
                        {
                            var con = JANUSConfiguration.Instance.Contacts[3];
                            result = "C" + con.Number.ToString() + "O" + " \"" + con.SelectedObjects + "\"";
                        }
                        break;
                    }

                case 55:
                    {
                        if (JANUSConfiguration.Instance.Contacts != null && JANUSConfiguration.Instance.Contacts.Count == 8)
                        {
                            var con = JANUSConfiguration.Instance.Contacts[4];
                            result = "C" + con.Number.ToString() + "S" + " \"" + con.SelectedSMS + "\"";
                        }
                        break;
                    }

                case 56:
                    {
                        if (JANUSConfiguration.Instance.Contacts != null && JANUSConfiguration.Instance.Contacts.Count == 8)
                        {
                            var con = JANUSConfiguration.Instance.Contacts[4];
                            result = "C" + con.Number.ToString() + "I" + " \"" + con.SelectedInputs + "\"";
                        }
                        break;
                    }

                case 57:
                    {
                        if (JANUSConfiguration.Instance.Contacts != null && JANUSConfiguration.Instance.Contacts.Count == 8)
                        {
                            var con = JANUSConfiguration.Instance.Contacts[4];
                            result = "C" + con.Number.ToString() + "O" + " \"" + con.SelectedObjects + "\"";
                        }
                        break;
                    }

                case 58:
                    {
                        if (JANUSConfiguration.Instance.Contacts != null && JANUSConfiguration.Instance.Contacts.Count == 8)
                        {
                            var con = JANUSConfiguration.Instance.Contacts[5];
                            result = "C" + con.Number.ToString() + "S" + " \"" + con.SelectedSMS + "\"";
                        }
                        break;
                    }

                case 59:
                    {
                        if (JANUSConfiguration.Instance.Contacts != null && JANUSConfiguration.Instance.Contacts.Count == 8)
                        {
                            var con = JANUSConfiguration.Instance.Contacts[5];
                            result = "C" + con.Number.ToString() + "I" + " \"" + con.SelectedInputs + "\"";
                        }
                        break;
                    }

                case 60:
                    {
                        if (JANUSConfiguration.Instance.Contacts != null && JANUSConfiguration.Instance.Contacts.Count == 8)
                        {
                            var con = JANUSConfiguration.Instance.Contacts[5];
                            result = "C" + con.Number.ToString() + "O" + " \"" + con.SelectedObjects + "\"";
                        }
                        break;
                    }

                case 61:
                    {
                        if (JANUSConfiguration.Instance.Contacts != null && JANUSConfiguration.Instance.Contacts.Count == 8)
                        {
                            var con = JANUSConfiguration.Instance.Contacts[6];
                            result = "C" + con.Number.ToString() + "S" + " \"" + con.SelectedSMS + "\"";
                        }
                        break;
                    }

                case 62:
                    {
                        if (JANUSConfiguration.Instance.Contacts != null && JANUSConfiguration.Instance.Contacts.Count == 8)
                        {
                            var con = JANUSConfiguration.Instance.Contacts[6];
                            result = "C" + con.Number.ToString() + "I" + " \"" + con.SelectedInputs + "\"";
                        }
                        break;
                    }

                case 63:
                    {
                        if (JANUSConfiguration.Instance.Contacts != null && JANUSConfiguration.Instance.Contacts.Count == 8)
                        {
                            var con = JANUSConfiguration.Instance.Contacts[6];
                            result = "C" + con.Number.ToString() + "O" + " \"" + con.SelectedObjects + "\"";
                        }
                        break;
                    }

                case 64:
                    {
                        if (JANUSConfiguration.Instance.Contacts != null && JANUSConfiguration.Instance.Contacts.Count == 8)
                        {
                            var con = JANUSConfiguration.Instance.Contacts[7];
                            result = "C" + con.Number.ToString() + "S" + " \"" + con.SelectedSMS + "\"";
                        }
                        break;
                    }

                case 65:
                    {
                        if (JANUSConfiguration.Instance.Contacts != null && JANUSConfiguration.Instance.Contacts.Count == 8)
                        {
                            var con = JANUSConfiguration.Instance.Contacts[7];
                            result = "C" + con.Number.ToString() + "I" + " \"" + con.SelectedInputs + "\"";
                        }
                        break;
                    }

                case 66:
                    {
                        if (JANUSConfiguration.Instance.Contacts != null && JANUSConfiguration.Instance.Contacts.Count == 8)
                        {
                            var con = JANUSConfiguration.Instance.Contacts[7];
                            result = "C" + con.Number.ToString() + "O" + " \"" + con.SelectedObjects + "\"";
                        }
                        break;
                    }
                case 67:
                    {
                        if (JANUSConfiguration.Instance.Objects != null && JANUSConfiguration.Instance.Objects.Count == 8)
                        {
                            // Indices 67 to 70 each send a whole list in one line. The loader
                            // checks the number of ';'-separated parts, up to 8 objects, 48 zones
                            // and 40 codes.
                            result = "CIDOBJ" + " \"" + ParserExtension.GetObjects() + "\"";
                        }
                        break;
                    }

                case 68:
                    {
                        if (JANUSConfiguration.Instance.Zones != null && JANUSConfiguration.Instance.Zones.Count == 48)
                        {
                            result = "CIDZONE" + " \"" + ParserExtension.GetZones() + "\"";
                        }
                        break;
                    }

                case 69:
                    {
                        if (JANUSConfiguration.Instance.Codes != null && JANUSConfiguration.Instance.Codes.Count == 40)
                        {
                            result = "CIDTAB" + " \"" + ParserExtension.GetCodes() + "\"";
                        }
                        break;
                    }

                case 70:
                    {
                        if (JANUSConfiguration.Instance.Contacts != null && JANUSConfiguration.Instance.Contacts.Count == 8)
                        {
                            result = "SENDSTAV" + " \"" + ParserExtension.GetSendStav() + "\"";
                        }
                        break;
                    }
                default:
                    // An index outside 1 to 70 returns false and leaves result empty.
                    return false;
            }

            // True for every index from 1 to 70, even when result was left empty because a list
            // check failed.
            return true;
        }

        /// <summary>
        /// Parsing vsup.vstupu.
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        private static bool ParserInput(string input, Inputs inputObj)
        {
            // Parses the comma-separated value of a +DIN line. Only the first two fields are
            // stored: field 0 goes to State and field 1 goes to ProgramOutput. The other fields
            // are only checked. For example, "1,PGM2,0,0,M,5" gives State 1 and ProgramOutput 2,
            // while "1" alone gives State 1 and ProgramOutput 0 from the zeroed array. The array
            // has six slots, so a seventh numeric field throws IndexOutOfRangeException, which the
            // caller's catch turns into false.
            int[] myIntArray = new int[6];
            // An empty input gives a single empty field, and that field fails TryParse below and
            // rejects the line.
            string[] myArray = input.Split(new char[] { ',' });
            if (myArray != null && myArray.Length > 0)
            {
                for (int i = 0; i < myArray.Length; i++)
                {
                    //propojeni vstupu s programem
                    if (i == 1 && myArray[i] == "PGM1")
                    {
                        // The words PGM1 and PGM2 are recognised only in field 1, and only in
                        // exactly this upper case. Values keep their case, so "pgm1" reaches
                        // TryParse and rejects the line.
                        myIntArray[i] = 1;
                        continue;
                    }
                    else if (i == 1 && myArray[i] == "PGM2")
                    {
                        myIntArray[i] = 2;
                        continue;
                    }

                    // S and M are recognised only in field 4, and map to 0 and 1. An S in any
                    // other field is not a number and rejects the line.
                    if (i == 4 && myArray[i] == "S")
                    {
                        myIntArray[i] = 0;
                        continue;
                    }
                    if (i == 4 && myArray[i] == "M")
                    {
                        myIntArray[i] = 1;
                        continue;
                    }

                    int result;
                    // Every other field must parse as an int. An empty field, as in "1,,0",
                    // returns false, leaving the input's name already set by the caller.
                    if (int.TryParse(myArray[i], out result))
                    {
                        myIntArray[i] = result;
                    }
                    else
                    {
                        return false;
                    }

                }

                // With a null object the fields are still checked and true is returned, but
                // nothing is stored.
                if (inputObj != null)
                {
                    inputObj.State = myIntArray[0];
                    inputObj.ProgramOutput = myIntArray[1];
                }

                return true;
            }
            return false;
        }

        /// <summary>
        /// parsing vystupu
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        private static bool ParserOutput(string str, Outputs outputObj)
        {
            // Maps the exact text of a +VYSTUP value to State: "1" gives 2, "#1" gives 0 and "&1"
            // gives 1. Any other text, including an empty value or "2", returns false and leaves
            // State unchanged. The caller has already trimmed the value, so surrounding spaces do
            // not matter.
            if (str != null && str.Length > 0)
            {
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
