using System;
using System.Text;
using System.IO;
using System.ComponentModel;
using Miviro.UniConfig.Configs.SXS26;
using System.Net;

namespace Miviro.UniConfig.Configs.SXS26
{
    /// <summary>
    /// Holds no state of its own. Every value is read from or written into
    /// SXS26Configuration.Instance, and problems found while reading are appended to its Log string
    /// rather than passed to the caller as exceptions.
    /// </summary>
    public static class TxtParserConfiguration
    {
        /// <summary>
        /// ParsingTxt File
        /// </summary>
        /// <param name="stream"></param>
        /// <returns></returns>
        public static bool LoadConfiguration(System.IO.Stream stream)
        {

            // A null stream returns false at once, with no log entry and nothing closed. For any
            // other stream the finally block below closes it on every path through the try,
            // including when the reader cannot be created or a read throws.
            if (stream != null)
            {
                try
                {
                    // Code page 1250 is used unless the stream starts with a byte order mark,
                    // since the third argument lets the reader detect one and switch to that
                    // encoding. SaveConfiguration writes with the same code page and no mark, so
                    // its files come back through the same decoding. Disposing the reader at the
                    // end of the using block also closes the stream.
                    using (StreamReader sr = new StreamReader(stream, Encoding.GetEncoding(1250), true))
                    {
                        // Peek returns -1 at the end of the stream, so the loop runs until every
                        // line has been read or one line is rejected. Lines are applied to the
                        // singleton as they are read and nothing is rolled back, so a failure
                        // halfway leaves the earlier lines' settings in place.
                        while (sr.Peek() >= 0)
                        {
                            // ParsingString returns false for an empty line as well as for a bad
                            // one, so a blank line anywhere in the stream ends the load with
                            // false. Exceptions raised while handling a single line are caught
                            // inside ParsingString, so the catch here only sees errors from the
                            // reader itself, such as a failed read or an unavailable code page.
                            if (!ParsingString(sr.ReadLine())) return false;
                        }
                        // True only when every line up to the end of the stream was accepted. An
                        // empty stream also returns true, because the loop body never runs.
                        return true;
                    }
                }
                catch (Exception ex)
                {
                    //log
                    SXS26Configuration.Instance.Log += String.Format("Chyba při čtení konfigurace: '{0}'", ex.ToString());
                }
                finally
                {
                    // Close stream.
                    stream.Close();
                }
            }
            // Reached for a null stream and after a caught exception; in the exception case the
            // message is already in Log and the stream has been closed by the finally block.
            return false;
        }

        /// <summary>
        /// Parsing String
        /// </summary>
        /// <param name="line"></param>
        /// <returns></returns>
        private static bool ParsingString(String line)
        {

            // Splits one line into a key and a value and applies them through SetValuesByKey with
            // fromFile set to true, which makes CIDOBJ and CIDZONE split their entries on ';'. Any
            // exception while cutting or applying the line, such as a line without a colon or an
            // index past the end of a list, is logged with its full text and turned into false.
            try
            {
                // A null or empty line skips all the work and falls through to the final return
                // false, without any log entry.
                if (!String.IsNullOrEmpty(line))
                {
                    //replace to see rozpoznatelny separator (nezamery CIDOBJ a CIDZONE
                    line = line.Replace(" \"", ":");
                    // The two replacements accept both line shapes. For PIN "1234" the first one
                    // turns the space and quote into a colon, giving PIN:1234", and this one drops
                    // the remaining quote, giving PIN:1234. For PIN: 1234, as SaveConfiguration
                    // writes it, neither changes anything. Every other double quote in the line is
                    // removed as well, so values must not rely on keeping one.
                    line = line.Replace("\"", "");
                    
                    //hledam separator
                    int separatorIndex = line.IndexOf(':');
                    //key
                    String key = line.Substring(0, separatorIndex).Trim();
                    //values
                    String values = line.Substring(separatorIndex, line.Length - separatorIndex);
                    // IndexOf gives -1 for a line with no colon, and Substring(0, -1) then throws,
                    // which the catch below turns into false. Only the first colon splits, so
                    // later colons stay in the value. The value still begins with that colon, so a
                    // length of one means nothing follows it. For "PIN: 1234" the key is "PIN" and
                    // ": 1234" becomes "1234"; for "PIN:" the value is empty.
                    if (!String.IsNullOrEmpty(values) && values.Length > 1)
                    {
                        // Drops the leading colon and then the spaces around the value, so ":   12
                        // " becomes "12".
                        values = values.Substring(1, values.Length - 1).TrimStart(' ').Trim();
                    }
                    else
                    {
                        // A line that ends at its colon gives an empty value, which many keys
                        // store as 0 or an empty string.
                        values = String.Empty;
                    }


                    // A line that starts with the colon, such as ": 5", gives an empty key and
                    // ends with false at the bottom of the method, without a log entry.
                    if (!String.IsNullOrEmpty(key))
                    {
                        //parsing values
                        bool rslt = SetValuesByKey(key.ToUpper(), values, true);
                        // The key was upper-cased for the lookup, so "pin: 12" reaches the PIN
                        // case, while the value keeps its case. A rejected line is logged here
                        // with the upper-cased key, in addition to the message SetValuesByKey
                        // already added when the key is unknown.
                        if (!rslt)
                        {
                            SXS26Configuration.Instance.Log += String.Format("Chyba při čtení konfigurace: - klíč '{0}'", key.ToUpper());
                        }

                        // True means SetValuesByKey accepted the line, which includes lines it
                        // stored nothing from, such as an address that does not parse.
                        return rslt;
                    }
                }
            }
            catch (Exception ex)
            {
                //log
                SXS26Configuration.Instance.Log += String.Format("Chyba při čtení konfigurace: '{0}'", ex.ToString());
                // Exceptions from the Substring calls above and from list indexers inside
                // SetValuesByKey end here; the whole exception text goes to Log.
                return false;
            }
            // Reached only for a null or empty line or an empty key.
            return false;
        }

        /// <summary>
        /// Parsing one string - StateMonitor
        /// </summary>
        /// <param name="line"></param>
        /// <returns></returns>
        public static bool ParsingData(String line)
        {

            // Cuts a single line supplied by the caller exactly as ParsingString does, but passes
            // fromFile false, so CIDOBJ and CIDZONE split their entries on '\n' instead of ';'.
            // The line may therefore carry newlines inside its value; the final Trim on the value
            // removes only those at its ends. Nothing is read from a stream and nothing is closed,
            // so this method can be called once per setting, in the KEY "value" shape that
            // GenerateCfgProperty builds.
            try
            {
                // A null or empty line returns false without a log entry.
                if (!String.IsNullOrEmpty(line))
                {
                    //replace to see rozpoznatelny separator (nezamery CIDOBJ a CIDZONE
                    line = line.Replace(" \"", ":");
                    // Same conversion as in ParsingString: KEY "value" becomes KEY:value and every
                    // remaining quote is dropped.
                    line = line.Replace("\"", "");

                    //hledam separator
                    int separatorIndex = line.IndexOf(':');
                    //key
                    String key = line.Substring(0, separatorIndex).Trim();
                    //values
                    String values = line.Substring(separatorIndex, line.Length - separatorIndex);
                    // A line with no colon has already thrown in the Substring above and ends in
                    // the catch; a value made of the colon alone becomes empty below.
                    if (!String.IsNullOrEmpty(values) && values.Length > 1)
                    {
                        values = values.Substring(1, values.Length - 1).TrimStart(' ').Trim();
                    }
                    else
                    {
                        values = String.Empty;
                    }


                    // An empty key, as in a line starting with a colon, returns false without
                    // calling SetValuesByKey.
                    if (!String.IsNullOrEmpty(key))
                    {
                        //parsing values
                        bool rslt = SetValuesByKey(key.ToUpper(), values, false);
                        // The log text matches the one the file reader writes, so Log does not
                        // show which reader rejected the line.
                        if (!rslt)
                        {
                            SXS26Configuration.Instance.Log += String.Format("Chyba při čtení konfigurace: - klíč '{0}'", key.ToUpper());
                        }

                        // Carries the result of SetValuesByKey, which is true for lines it
                        // accepted without storing anything.
                        return rslt;
                    }
                }
            }
            catch (Exception ex)
            {
                //log
                SXS26Configuration.Instance.Log += String.Format("Chyba při čtení konfigurace: '{0}'", ex.ToString());
                // The exception text is already in Log; the caller only sees false.
                return false;
            }
            // Reached for an empty line or an empty key.
            return false;
        }

        /// <summary>
        /// SetValuesbyKey
        /// </summary>
        /// <param name="key"></param>
        /// <param name="values"></param>
        /// <returns></returns>
        private static bool SetValuesByKey(string key, string values, bool fromFile)
        {
            // Checks one upper-cased key and its value and stores the value into
            // SXS26Configuration.Instance. It returns false when the value breaks the case's rule,
            // such as a length limit or a number that does not parse, and for an unknown key.
            // Several cases instead accept a value they cannot use and leave the setting as it
            // was, so true does not always mean something was stored. Assignments made before a
            // failure inside one case are not undone.
            bool typeDin = false, typeOutput = false;
            bool rslt = true;
            // Both callers pass a non-empty key, so this test holds for them; an empty key would
            // return true without doing anything.
            if (!String.IsNullOrEmpty(key))
            {
                // Receives the name that follows an input or output key, such as DOOR in
                // "+DIN1=DOOR"; it stays empty for every other key.
                String descName = String.Empty;
                // Receives the plain input or output key, "+DIN1" to "+DIN5", "+VYSTUP1" or
                // "+VYSTUP2", which replaces the full key before the switch.
                String typeValue = String.Empty;
                typeDin = false;
                typeOutput = false;

                //Inputs
                if (key.IndexOf("+DIN1") != -1)
                {
                    // The tests look for the input key anywhere in the key, not only at its start,
                    // and run from DIN1 to DIN5, so the first match wins.
                    typeValue = "+DIN1";
                    typeDin = true;
                }
                else if (key.IndexOf("+DIN2") != -1)
                {
                    typeValue = "+DIN2";
                    typeDin = true;
                }
                else if (key.IndexOf("+DIN3") != -1)
                {
                    typeValue = "+DIN3";
                    typeDin = true;
                }
                else if (key.IndexOf("+DIN4") != -1)
                {
                    typeValue = "+DIN4";
                    typeDin = true;
                }
                else if (key.IndexOf("+DIN5") != -1)
                {
                    typeValue = "+DIN5";
                    typeDin = true;
                }
                else
                {
                    // No input key was found; the key may still be an output or a plain setting.
                    typeDin = false;
                }

                // Outputs  
                if (key.IndexOf("+VYSTUP1", 0, key.Length) != -1)
                {
                    // Output keys are looked for whatever the input tests found. Passing start 0
                    // and the full length gives the same search as the plain IndexOf used for
                    // VYSTUP2.
                    typeValue = "+VYSTUP1";
                    typeOutput = true;
                }
                else if (key.IndexOf("+VYSTUP2") != -1)
                {
                    typeValue = "+VYSTUP2";
                    typeOutput = true;
                }
                else
                {
                    typeOutput = false;
                }

                //get descName
                if (typeDin && key.Length > 5)
                {
                    // The cut skips the five characters of the input key and one more character,
                    // which SaveConfiguration writes as '='. For "+DIN1=DOOR" indexOf is 6 and
                    // descName is "DOOR". A bare "+DIN1" has length 5, skips this block and keeps
                    // an empty name. The name comes out whole only when the input key starts the
                    // key, and it is upper-case because the caller upper-cased the whole key.
                    int indexOf = typeValue.Length + 1;
                    descName = key.Substring(indexOf, key.Length - indexOf).TrimStart(' ').Trim();
                    // From here the switch sees only the plain input key, so every named form of
                    // an input lands in the same case.
                    key = typeValue;
                }

                //get descName
                if (typeOutput && key.Length > 8)
                {
                    // Same cut for outputs: "+VYSTUP2" has eight characters, so for
                    // "+VYSTUP2=SIREN" indexOf is 9 and descName is "SIREN". A bare "+VYSTUP2" has
                    // length 8 and keeps an empty name.
                    int indexOf = typeValue.Length + 1;
                    descName = key.Substring(indexOf, key.Length - indexOf).TrimStart(' ').Trim(); ;
                    // Only the plain output key reaches the switch, with the name kept in
                    // descName.
                    key = typeValue;
                }


                // Each case checks the value and writes it into the singleton. A rule failure
                // returns false directly; reaching break leaves rslt true, and only the default
                // case sets it to false.
                switch (key)
                {
                    // UDRO and POKUSY are accepted and ignored, so lines carrying them do not stop
                    // loading.
                    case "UDRO":
                        break;
                    case "POKUSY":
                        break;
                    // VERZE is only checked: its value must be exactly five characters, and it is
                    // not stored, so reading it never changes the version held in the singleton.
                    case "VERZE":
                        //nothing
                        if (values.Length != 5) return false;
                        break;
                    case "MODIFIKACE":
                        // The value must be exactly eight digits. Position 0 must be 8. Positions
                        // 1 to 3 are the EZS, CRYPTED and CENTRAL flags. Positions 4 to 7, each 0
                        // to 3, go in reverse order: backup path 2, backup path 1, main path,
                        // connection. For example, "81010123" sets EZS and CENTRAL, clears
                        // CRYPTED, and gives backup2 0, backup1 1, main 2 and connection 3.
                        if (values.Length == 8)
                        {
                            #region Modifications

                            // j is the position of the current digit and selects the field it
                            // sets. Fields are set as the loop goes, so "81019123" sets EZS and
                            // CENTRAL and clears CRYPTED before the 9 at position 4 returns false,
                            // leaving those three flags changed.
                            int j = 0;
                            foreach (char ch in values)
                            {
                                int n;
                                // Each character is parsed on its own, so a space, sign or letter
                                // anywhere in the eight characters rejects the line.
                                if (!int.TryParse(ch.ToString(), out n)) return false;
                                switch (j)
                                {
                                    case 0:
                                        // The first digit is a fixed marker: anything other than 8
                                        // rejects the line before any field has changed.
                                        if (n != 8)
                                        {
                                            return false;
                                        }
                                        break;
                                    case 1:
                                        // A 1 sets the flag, any other digit clears it.
                                        SXS26Configuration.Instance.EZS = n == 1;
                                        break;
                                    case 2:
                                        SXS26Configuration.Instance.CRYPTED = n == 1;
                                        break;
                                    case 3:
                                        SXS26Configuration.Instance.CENTRAL = n == 1;
                                        break;
                                    case 4:
                                        // A digit from 4 to 9 rejects the line, with the flags
                                        // from positions 1 to 3 already set.
                                        if(n>=0 && n < 4) SXS26Configuration.Instance.SelectedPathBackup2 = n;
                                        else
                                        {
                                            return false;
                                        }
                                        break;
                                    case 5:
                                        if (n >=0 && n < 4) SXS26Configuration.Instance.SelectedPathBackup1 = n;
                                        else
                                        {
                                            return false;
                                        }
                                        break;
                                    case 6:
                                        if (n >= 0 && n < 4) SXS26Configuration.Instance.SelectedPathMain = n;
                                        else
                                        {
                                            return false;
                                        }
                                        break;
                                    case 7:
                                        if (n >= 0 && n < 4)
                                        {
                                            SXS26Configuration.Instance.SelectedConnection = n;
                                        }
                                        else
                                        {
                                            return false;
                                        }
                                        break;
                                    // Not reached, since the value has exactly eight characters
                                    // and j runs from 0 to 7.
                                    default:
                                        break;
                                }
                                j++;
                            }

                            #endregion

                        }else
                        {
                            // A value of any other length rejects the line without changing any
                            // field.
                            return false;
                        }
                        break;
                    case "HESLO":
                        // The password may be empty or up to ten characters; an empty value clears
                        // it. The caller has already trimmed the value, so the stored text is what
                        // stood between the separator and the end of the line.
                        if (values.Length <= 10)
                        {
                            String str = values.Trim();
                            SXS26Configuration.Instance.HESLO = str;
                        }else
                        {
                            return false;
                        }
                        break;
                    case "SERIAL":
                        {
                            // TryParse leaves ns at 0 when the text is not hexadecimal, so this
                            // key never fails: "1A" stores "26", while "XYZ" or an empty value
                            // stores "0". The serial is kept as a decimal string, which
                            // GenerateCfgProperty case 1000 turns back into hexadecimal.
                            long ns = 0;
                            long.TryParse(values, System.Globalization.NumberStyles.HexNumber, System.Globalization.CultureInfo.InvariantCulture, out ns);
                            SXS26Configuration.Instance.SerialNum = ns.ToString();
                        }
                        break;
                    case "PIN":

                        // The PIN may have up to eight characters, and an empty value stores 0.
                        // int.TryParse accepts a leading sign, so "-5" is stored as -5, and
                        // leading zeros are lost: "0012" is stored as 12 and later written back as
                        // 12.
                        if (values.Length <= 8)
                        {

                            if (values.Length == 0)
                            {
                                SXS26Configuration.Instance.PIN = 0;
                            }
                            else
                            {
                                int n = 0;
                                if (int.TryParse(values, out n))
                                {
                                    SXS26Configuration.Instance.PIN = n;
                                }
                                else
                                {
                                    // Text that is not a whole number, such as "12a", rejects the
                                    // line.
                                    return false;
                                }
                            }

                        }
                        else
                        {
                            // More than eight characters reject the line.
                            return false;
                        }
                        break;
                    case "LANIPNET":
                        // An address that does not parse, including an empty value, leaves
                        // LANIPNET unchanged while the line still counts as accepted. A parsed
                        // address is stored in the text form IPAddress produces rather than
                        // exactly as typed.
                        IPAddress ip = null;
                        IPAddress.TryParse(values, out ip);
                        if (ip != null)
                        {
                            SXS26Configuration.Instance.LANIPNET = ip.ToString();
                        }
                        break;
                    case "LANPORTNET":
                        // Values up to six characters are parsed, and an empty value stores 0.
                        // This case has no else branch for length, so a longer value is accepted
                        // without changing LANPORTNET. No range check is made, so "70000" is
                        // stored as it is.
                        int port = 0;
                        if (values.Length <= 6)
                        {
                            if (values.Length == 0)
                            {
                                SXS26Configuration.Instance.LANPORTNET = 0;
                            }
                            else
                            {
                                if (int.TryParse(values, out port))
                                {
                                    SXS26Configuration.Instance.LANPORTNET = port;
                                }
                                else
                                {
                                    // A value that is not a whole number rejects the line.
                                    return false;
                                }
                            }
                        }
                        break;
                    case "LANDHCP":
                        // Stored as text of up to fifteen characters, without checking its
                        // content; longer text rejects the line.
                        if (values.Length <= 15)
                        {
                            SXS26Configuration.Instance.LANDHCP = values;
                        }
                        else
                        {
                            return false;
                        }
                        break;
                    case "LANIPPCO":
                        // Same rule as LANIPNET: an empty or unparsable address leaves LANIPPCO
                        // unchanged and the line is accepted.
                        IPAddress ip2 = null;
                        IPAddress.TryParse(values, out ip2);
                        if (ip2 != null)
                        {
                            SXS26Configuration.Instance.LANIPPCO = ip2.ToString();
                        }
                        break;
                    case "LANPORTPCO":
                        // Same rule as LANPORTNET for LANPORTPCO: empty stores 0, up to six
                        // characters are parsed, and a longer value changes nothing.
                        int port2 = 0;
                        if (values.Length <= 6)
                        {
                            if (values.Length == 0)
                            {
                                SXS26Configuration.Instance.LANPORTPCO = 0;
                            }
                            else
                            {
                                if (int.TryParse(values, out port2))
                                {
                                    SXS26Configuration.Instance.LANPORTPCO = port2;
                                }
                                else
                                {
                                    return false;
                                }
                            }
                        }
                        break;
                    case "LANUDR":
                        // Up to three characters, so values from -99 to 999 can pass; empty stores
                        // 0 and a longer value is accepted without change.
                        int n2 = 0;
                        if (values.Length <= 3)
                        {
                            if (values.Length == 0)
                            {
                                SXS26Configuration.Instance.LANUDR = 0;
                            }
                            else
                            {
                                if (int.TryParse(values, out n2))
                                {
                                    SXS26Configuration.Instance.LANUDR = n2;
                                }
                                else
                                {
                                    return false;
                                }
                            }
                        }
                        break;
                    case "LANGATE":
                        // Follows the LANIPNET rule: only an address that parses replaces LANGATE.
                        IPAddress ip3 = null;
                        IPAddress.TryParse(values, out ip3);
                        if (ip3 != null)
                        {
                            SXS26Configuration.Instance.LANGATE = ip3.ToString();
                        }
                        break;
                    case "LANWAIT":
                        // Same three-character rule as LANUDR: empty stores 0, text that is not a
                        // number rejects the line, longer text changes nothing.
                        int lanwait = 0;
                        if (values.Length <= 3)
                        {
                            if (values.Length == 0)
                            {
                                SXS26Configuration.Instance.LANWAIT = 0;
                            }
                            else
                            {
                                if (int.TryParse(values, out lanwait))
                                {
                                    SXS26Configuration.Instance.LANWAIT = lanwait;
                                }
                                else
                                {
                                    return false;
                                }
                            }
                        }
                        break;
                    case "LANZALUDRZ":
                        // Same three-character rule as LANUDR for LANZALUDRZ.
                        int lanzaludr = 0;
                        if (values.Length <= 3)
                        {
                            if (values.Length == 0)
                            {
                                SXS26Configuration.Instance.LANZALUDRZ = 0;
                            }
                            else
                            {
                                if (int.TryParse(values, out lanzaludr))
                                {
                                    SXS26Configuration.Instance.LANZALUDRZ = lanzaludr;
                                }
                                else
                                {
                                    return false;
                                }
                            }
                        }
                        break;
                    case "IDCISLO":
                        // Kept as text of up to four characters, with no check that it holds
                        // digits; longer text rejects the line.
                        if (values.Length <= 4)
                        {
                            SXS26Configuration.Instance.IDCISLO = values;
                        }
                        else
                        {
                            return false;
                        }
                        break;
                    case "LANNETMASK":

                        // An empty value selects DefaultByClassIP. One or two characters are
                        // parsed and cast to SubnetMaskEnum without checking that the number is a
                        // defined member, so "99" is stored as (SubnetMaskEnum)99.
                        // SaveConfiguration and GenerateCfgProperty write the number back, so the
                        // value survives a round trip either way. Three or more characters are
                        // accepted without change.
                        int mask = 0;
                        if (values.Length <= 2)
                        {
                            if (values.Length == 0)
                            {
                                SXS26Configuration.Instance.LANNETMASK = Enums.SubnetMaskEnum.DefaultByClassIP;
                            }
                            else
                            {
                                if (int.TryParse(values, out mask))
                                {
                                    SXS26Configuration.Instance.LANNETMASK = (Enums.SubnetMaskEnum)mask;
                                }
                                else
                                {
                                    return false;
                                }
                            }
                        }
                        break;
                    case "LANZTRATA":
                        // Same three-character rule as LANUDR for LANZTRATA.
                        int lanztrata = 0;
                        if (values.Length <= 3)
                        {
                            if (values.Length == 0)
                            {
                                SXS26Configuration.Instance.LANZTRATA = 0;
                            }
                            else
                            {
                                if (int.TryParse(values, out lanztrata))
                                {
                                    SXS26Configuration.Instance.LANZTRATA = lanztrata;
                                }
                                else
                                {
                                    return false;
                                }
                            }
                        }
                        break;
                    case "APN":
                        // Kept as text of up to twenty characters; longer text rejects the line.
                        if (values.Length <= 20)
                        {
                            SXS26Configuration.Instance.APN = values;
                        }
                        else
                        {
                            return false;
                        }
                        break;
                    case "IPADR1":
                        // Follows the LANIPNET rule: only an address that parses replaces IPADR1.
                        IPAddress ip4 = null;
                        IPAddress.TryParse(values, out ip4);
                        if (ip4 != null)
                        {
                            SXS26Configuration.Instance.IPADR1 = ip4.ToString();
                        }
                        break;
                    case "OBJEKT1":
                        // Five characters are allowed here, so values from -9999 to 99999 can
                        // pass; empty stores 0 and longer text changes nothing.
                        int obj = 0;
                        if (values.Length <= 5)
                        {
                            if (values.Length == 0)
                            {
                                SXS26Configuration.Instance.OBJEKT1 = 0;
                            }
                            else
                            {
                                if (int.TryParse(values, out obj))
                                {
                                    SXS26Configuration.Instance.OBJEKT1 = obj;
                                }
                                else
                                {
                                    return false;
                                }
                            }
                        }
                        break;
                    case "UDRZ":
                        // Same three-character rule as LANUDR for UDRZ.
                        int udrz = 0;
                        if (values.Length <= 3)
                        {
                            if (values.Length == 0)
                            {
                                SXS26Configuration.Instance.UDRZ = 0;
                            }
                            else
                            {
                                if (int.TryParse(values, out udrz))
                                {
                                    SXS26Configuration.Instance.UDRZ = udrz;
                                }
                                else
                                {
                                    return false;
                                }
                            }
                        }
                        break;
                    case "GPRSZALUDRZ":
                        // Same three-character rule as LANUDR for GPRSZALUDRZ.
                        int gprszaludrz = 0;
                        if (values.Length <= 3)
                        {
                            if (values.Length == 0)
                            {
                                SXS26Configuration.Instance.GPRSZALUDRZ = 0;
                            }
                            else
                            {
                                if (int.TryParse(values, out gprszaludrz))
                                {
                                    SXS26Configuration.Instance.GPRSZALUDRZ = gprszaludrz;
                                }
                                else
                                {
                                    return false;
                                }
                            }
                        }
                        break;
                    case "CISLO1":
                        // CISLO1 is stored in its own property, while CISLO2 to CISLO9 below go
                        // into the Contacts list. It is kept as text of up to twelve characters.
                        if (values.Length <= 12)
                        {
                            SXS26Configuration.Instance.CISLO1 = values;
                        }
                        else
                        {
                            return false;
                        }
                        break;
                    case "SIT1":
                        // Same three-character rule as LANUDR for SIT1.
                        int sit1 = 0;
                        if (values.Length <= 3)
                        {
                            if (values.Length == 0)
                            {
                                SXS26Configuration.Instance.SIT1 = 0;
                            }
                            else
                            {
                                if (int.TryParse(values, out sit1))
                                {
                                    SXS26Configuration.Instance.SIT1 = sit1;
                                }
                                else
                                {
                                    return false;
                                }
                            }
                        }
                        break;
                    case "ADRESA1":
                        // Same three-character rule as LANUDR for ADRESA1.
                        int adresa1 = 0;
                        if (values.Length <= 3)
                        {
                            if (values.Length == 0)
                            {
                                SXS26Configuration.Instance.ADRESA1 = 0;
                            }
                            else
                            {
                                if (int.TryParse(values, out adresa1))
                                {
                                    SXS26Configuration.Instance.ADRESA1 = adresa1;
                                }
                                else
                                {
                                    return false;
                                }
                            }
                        }
                        break;
                    case "TEST":
                        // TEST allows four characters, counting an optional leading '#'. The
                        // IndexOf test comes first, so values[0] is never read on an empty value.
                        // NOSENDINFO is set on every TEST line that passes the length check, to
                        // true or false, even when the number that follows does not parse.
                        int test = 0;
                        if (values.Length <= 4)
                        {
                            //nesendovat TEST SMS na 96, 97, 32
                            if (values.IndexOf('#') != -1 && values[0] == '#')
                            {
                                // A leading '#' sets NOSENDINFO and is removed before the number
                                // is read. For example, "#24" gives NOSENDINFO true and TEST 24.
                                values = values.Substring(1, values.Length - 1).TrimStart(' ').Trim();
                                SXS26Configuration.Instance.NOSENDINFO = true;
                            }
                            else SXS26Configuration.Instance.NOSENDINFO = false;


                            // A number that does not parse, such as an empty value or a bare "#",
                            // leaves TEST unchanged and the line is still accepted. The '#' takes
                            // one of the four characters, so "#999" is the largest marked value.
                            if (int.TryParse(values, out test))
                            {
                                SXS26Configuration.Instance.TEST = test;
                            }
                        }
                        else
                        {
                            // Five or more characters reject the line before NOSENDINFO is
                            // touched.
                            return false;
                        }
                        break;
                    case "SMSZALUDRZ":
                        // Same three-character rule as LANUDR for SMSZALUDRZ.
                        int smszaludrz = 0;
                        if (values.Length <= 3)
                        {
                            if (values.Length == 0)
                            {
                                SXS26Configuration.Instance.SMSZALUDRZ = 0;
                            }
                            else
                            {
                                if (int.TryParse(values, out smszaludrz))
                                {
                                    SXS26Configuration.Instance.SMSZALUDRZ = smszaludrz;
                                }
                                else
                                {
                                    return false;
                                }
                            }
                        }
                        break;
                    case "+DIN1":
                        // Inputs must hold exactly five entries; otherwise the line is accepted
                        // and nothing changes. The name is written before the value is parsed, so
                        // a value ParserInput rejects still leaves the new name in place. Input 1
                        // gets no delay entry, so ParserInput parses all six positions but stores
                        // only the first two.
                        if (SXS26Configuration.Instance.Inputs != null && SXS26Configuration.Instance.Inputs.Count == 5)
                        {
                            {
                                SXS26Configuration.Instance.Inputs[0].Name = descName;
                                if (!ParserInput(values, SXS26Configuration.Instance.Inputs[0], null)) return false;
                            }
                        }
                        break;
                    case "+DIN2":
                        // Inputs 2 and 3 also need the Delay list with exactly two entries: input
                        // 2 uses Delay[0] and input 3 uses Delay[1]. Without that list both lines
                        // are accepted and change nothing, not even the name.
                        if (SXS26Configuration.Instance.Inputs != null && SXS26Configuration.Instance.Inputs.Count == 5 &&
                            SXS26Configuration.Instance.Delay != null && SXS26Configuration.Instance.Delay.Count == 2)
                        {
                            {
                                SXS26Configuration.Instance.Inputs[1].Name = descName;
                                if (!ParserInput(values, SXS26Configuration.Instance.Inputs[1], SXS26Configuration.Instance.Delay[0])) return false;
                            }
                        }
                        break;
                    // Input 3 pairs with Delay[1], the second of the two delay entries.
                    case "+DIN3":
                        if (SXS26Configuration.Instance.Inputs != null && SXS26Configuration.Instance.Inputs.Count == 5 &&
                            SXS26Configuration.Instance.Delay != null && SXS26Configuration.Instance.Delay.Count == 2)
                        {
                            {
                                SXS26Configuration.Instance.Inputs[2].Name = descName;
                                if (!ParserInput(values, SXS26Configuration.Instance.Inputs[2], SXS26Configuration.Instance.Delay[1])) return false;
                            }
                        }
                        break;
                    case "+DIN4":
                        // Inputs 4 and 5, like input 1, have no delay entry and need only the
                        // five-entry Inputs list.
                        if (SXS26Configuration.Instance.Inputs != null && SXS26Configuration.Instance.Inputs.Count == 5)
                        {
                            {
                                SXS26Configuration.Instance.Inputs[3].Name = descName;
                                if (!ParserInput(values, SXS26Configuration.Instance.Inputs[3], null)) return false;
                            }
                        }
                        break;
                    case "+DIN5":
                        if (SXS26Configuration.Instance.Inputs != null && SXS26Configuration.Instance.Inputs.Count == 5)
                        {
                            {
                                SXS26Configuration.Instance.Inputs[4].Name = descName;
                                if (!ParserInput(values, SXS26Configuration.Instance.Inputs[4], null)) return false;
                            }
                        }
                        break;
                    case "+VYSTUP1":
                        // Outputs must hold exactly two entries, else the line changes nothing. As
                        // with inputs, the name is set before the value is checked, so it stays
                        // even when ParserOutput rejects the value.
                        if (SXS26Configuration.Instance.Outputs != null && SXS26Configuration.Instance.Outputs.Count == 2)
                        {
                            {
                                SXS26Configuration.Instance.Outputs[0].Name = descName;
                                if (!ParserOutput(values, SXS26Configuration.Instance.Outputs[0])) return false;
                            }
                        }
                        break;
                    // The second output follows the same rule with Outputs[1].
                    case "+VYSTUP2":
                        if (SXS26Configuration.Instance.Outputs != null && SXS26Configuration.Instance.Outputs.Count == 2)
                        {
                            {
                                SXS26Configuration.Instance.Outputs[1].Name = descName;
                                if (!ParserOutput(values, SXS26Configuration.Instance.Outputs[1])) return false;
                            }
                        }
                        break;
                    case "PAPPRJM":
                        // Kept as text of up to fifteen characters; longer text rejects the line.
                        if (values.Length <= 15)
                        {
                            SXS26Configuration.Instance.PAPPRJM = values;
                        }
                        else
                        {
                            return false;
                        }
                        break;
                    case "PAPHESL":
                        // Same fifteen-character rule for PAPHESL.
                        if (values.Length <= 15)
                        {
                            SXS26Configuration.Instance.PAPHESL = values;
                        }
                        else
                        {
                            return false;
                        }
                        break;
                    case "CISLO2":
                        // CISLO2 to CISLO9 fill the Name of Contacts[0] to Contacts[7], so the
                        // list index is the digit minus two. SaveConfiguration writes CISLO
                        // followed by Number + 1, so reading and writing agree when
                        // Contacts[k].Number is k + 1. More than twelve characters reject the
                        // line; a missing or resized list accepts it without change.
                        if (values.Length <= 12)
                        {
                            if (SXS26Configuration.Instance.Contacts != null && SXS26Configuration.Instance.Contacts.Count == 8)
                            {
                                SXS26Configuration.Instance.Contacts[0].Name = values;
                            }
                        }
                        else
                        {
                            return false;
                        }
                        break;
                    case "CISLO3":
                        // CISLO3 goes to Contacts[1], under the same twelve-character limit.
                        if (values.Length <= 12)
                        {
                            if (SXS26Configuration.Instance.Contacts != null && SXS26Configuration.Instance.Contacts.Count == 8)
                            {
                                SXS26Configuration.Instance.Contacts[1].Name = values;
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
                            if (SXS26Configuration.Instance.Contacts != null && SXS26Configuration.Instance.Contacts.Count == 8)
                            {
                                SXS26Configuration.Instance.Contacts[2].Name = values;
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
                            if (SXS26Configuration.Instance.Contacts != null && SXS26Configuration.Instance.Contacts.Count == 8)
                            {
                                SXS26Configuration.Instance.Contacts[3].Name = values;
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
                            if (SXS26Configuration.Instance.Contacts != null && SXS26Configuration.Instance.Contacts.Count == 8)
                            {
                                SXS26Configuration.Instance.Contacts[4].Name = values;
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
                            if (SXS26Configuration.Instance.Contacts != null && SXS26Configuration.Instance.Contacts.Count == 8)
                            {
                                SXS26Configuration.Instance.Contacts[5].Name = values;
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
                            if (SXS26Configuration.Instance.Contacts != null && SXS26Configuration.Instance.Contacts.Count == 8)
                            {
                                SXS26Configuration.Instance.Contacts[6].Name = values;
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
                            if (SXS26Configuration.Instance.Contacts != null && SXS26Configuration.Instance.Contacts.Count == 8)
                            {
                                SXS26Configuration.Instance.Contacts[7].Name = values;
                            }
                        }
                        else
                        {
                            return false;
                        }
                        break;
                    case "C1S":
                        if (values.Length <= 3)
                        {
                            if (SXS26Configuration.Instance.Contacts != null && SXS26Configuration.Instance.Contacts.Count == 8)
                            {
                                SXS26Configuration.Instance.Contacts[0].SelectedSMS = values;
                            }
                        }
                        else
                        {
                            return false;
                        }
                        break;
                    case "C1I":
                        // Five characters are allowed for the inputs selection, against three for
                        // SMS and four for objects.
                        if (values.Length <= 5)
                        {
                            if (SXS26Configuration.Instance.Contacts != null && SXS26Configuration.Instance.Contacts.Count == 8)
                            {
                                SXS26Configuration.Instance.Contacts[0].SelectedInputs = values;
                            }
                        }
                        else
                        {
                            return false;
                        }
                        break;
                    case "C1O":
                        // Four characters are allowed for the objects selection.
                        if (values.Length <= 4)
                        {
                            if (SXS26Configuration.Instance.Contacts != null && SXS26Configuration.Instance.Contacts.Count == 8)
                            {
                                SXS26Configuration.Instance.Contacts[0].SelectedObjects = values;
                            }
                        }
                        else
                        {
                            return false;
                        }
                        break;
                    case "C2S":
                        // Contact 2 lines fill Contacts[1], with the same three limits as contact
                        // 1.
                        if (values.Length <= 3)
                        {
                            if (SXS26Configuration.Instance.Contacts != null && SXS26Configuration.Instance.Contacts.Count == 8)
                            {
                                SXS26Configuration.Instance.Contacts[1].SelectedSMS = values;
                            }
                        }
                        else
                        {
                            return false;
                        }
                        break;
                    case "C2I":
                        if (values.Length <= 5)
                        {
                            if (SXS26Configuration.Instance.Contacts != null && SXS26Configuration.Instance.Contacts.Count == 8)
                            {
                                SXS26Configuration.Instance.Contacts[1].SelectedInputs = values;
                            }
                        }
                        else
                        {
                            return false;
                        }
                        break;
                    case "C2O":
                        if (values.Length <= 4)
                        {
                            if (SXS26Configuration.Instance.Contacts != null && SXS26Configuration.Instance.Contacts.Count == 8)
                            {
                                SXS26Configuration.Instance.Contacts[1].SelectedObjects = values;
                            }
                        }
                        else
                        {
                            return false;
                        }
                        break;
                    case "C3S":
                        // Contact 3 lines fill Contacts[2].
                        if (values.Length <= 3)
                        {
                            if (SXS26Configuration.Instance.Contacts != null && SXS26Configuration.Instance.Contacts.Count == 8)
                            {
                                SXS26Configuration.Instance.Contacts[2].SelectedSMS = values;
                            }
                        }
                        else
                        {
                            return false;
                        }
                        break;
                    case "C3I":
                        if (values.Length <= 5)
                        {
                            if (SXS26Configuration.Instance.Contacts != null && SXS26Configuration.Instance.Contacts.Count == 8)
                            {
                                SXS26Configuration.Instance.Contacts[2].SelectedInputs = values;
                            }
                        }
                        else
                        {
                            return false;
                        }
                        break;
                    case "C3O":
                        if (values.Length <= 4)
                        {
                            if (SXS26Configuration.Instance.Contacts != null && SXS26Configuration.Instance.Contacts.Count == 8)
                            {
                                SXS26Configuration.Instance.Contacts[2].SelectedObjects = values;
                            }
                        }
                        else
                        {
                            return false;
                        }
                        break;
                    case "C4S":
                        // Contact 4 lines fill Contacts[3].
                        if (values.Length <= 3)
                        {
                            if (SXS26Configuration.Instance.Contacts != null && SXS26Configuration.Instance.Contacts.Count == 8)
                            {
                                SXS26Configuration.Instance.Contacts[3].SelectedSMS = values;
                            }
                        }
                        else
                        {
                            return false;
                        }
                        break;
                    case "C4I":
                        if (values.Length <= 5)
                        {
                            if (SXS26Configuration.Instance.Contacts != null && SXS26Configuration.Instance.Contacts.Count == 8)
                            {
                                SXS26Configuration.Instance.Contacts[3].SelectedInputs = values;
                            }
                        }
                        else
                        {
                            return false;
                        }
                        break;
                    case "C4O":
                        if (values.Length <= 4)
                        {
                            if (SXS26Configuration.Instance.Contacts != null && SXS26Configuration.Instance.Contacts.Count == 8)
                            {
                                SXS26Configuration.Instance.Contacts[3].SelectedObjects = values;
                            }
                        }
                        else
                        {
                            return false;
                        }
                        break;
                    case "C5S":
                        // Contact 5 lines fill Contacts[4].
                        if (values.Length <= 3)
                        {
                            if (SXS26Configuration.Instance.Contacts != null && SXS26Configuration.Instance.Contacts.Count == 8)
                            {
                                SXS26Configuration.Instance.Contacts[4].SelectedSMS = values;
                            }
                        }
                        else
                        {
                            return false;
                        }
                        break;
                    case "C5I":
                        if (values.Length <= 5)
                        {
                            if (SXS26Configuration.Instance.Contacts != null && SXS26Configuration.Instance.Contacts.Count == 8)
                            {
                                SXS26Configuration.Instance.Contacts[4].SelectedInputs = values;
                            }
                        }
                        else
                        {
                            return false;
                        }
                        break;
                    case "C5O":
                        if (values.Length <= 4)
                        {
                            if (SXS26Configuration.Instance.Contacts != null && SXS26Configuration.Instance.Contacts.Count == 8)
                            {
                                SXS26Configuration.Instance.Contacts[4].SelectedObjects = values;
                            }
                        }
                        else
                        {
                            return false;
                        }
                        break;
                    case "C6S":
                        // Contact 6 lines fill Contacts[5].
                        if (values.Length <= 3)
                        {
                            if (SXS26Configuration.Instance.Contacts != null && SXS26Configuration.Instance.Contacts.Count == 8)
                            {
                                SXS26Configuration.Instance.Contacts[5].SelectedSMS = values;
                            }
                        }
                        else
                        {
                            return false;
                        }
                        break;
                    case "C6I":
                        if (values.Length <= 5)
                        {
                            if (SXS26Configuration.Instance.Contacts != null && SXS26Configuration.Instance.Contacts.Count == 8)
                            {
                                SXS26Configuration.Instance.Contacts[5].SelectedInputs = values;
                            }
                        }
                        else
                        {
                            return false;
                        }
                        break;
                    case "C6O":
                        if (values.Length <= 4)
                        {
                            if (SXS26Configuration.Instance.Contacts != null && SXS26Configuration.Instance.Contacts.Count == 8)
                            {
                                SXS26Configuration.Instance.Contacts[5].SelectedObjects = values;
                            }
                        }
                        else
                        {
                            return false;
                        }
                        break;
                    case "C7S":
                        // Contact 7 lines fill Contacts[6].
                        if (values.Length <= 3)
                        {
                            if (SXS26Configuration.Instance.Contacts != null && SXS26Configuration.Instance.Contacts.Count == 8)
                            {
                                SXS26Configuration.Instance.Contacts[6].SelectedSMS = values;
                            }
                        }
                        else
                        {
                            return false;
                        }
                        break;
                    case "C7I":
                        if (values.Length <= 5)
                        {
                            if (SXS26Configuration.Instance.Contacts != null && SXS26Configuration.Instance.Contacts.Count == 8)
                            {
                                SXS26Configuration.Instance.Contacts[6].SelectedInputs = values;
                            }
                        }
                        else
                        {
                            return false;
                        }
                        break;
                    case "C7O":
                        if (values.Length <= 4)
                        {
                            if (SXS26Configuration.Instance.Contacts != null && SXS26Configuration.Instance.Contacts.Count == 8)
                            {
                                SXS26Configuration.Instance.Contacts[6].SelectedObjects = values;
                            }
                        }
                        else
                        {
                            return false;
                        }
                        break;
                    case "C8S":
                        // Contact 8 lines fill Contacts[7], the last of the eight entries the list
                        // must hold.
                        if (values.Length <= 3)
                        {
                            if (SXS26Configuration.Instance.Contacts != null && SXS26Configuration.Instance.Contacts.Count == 8)
                            {
                                SXS26Configuration.Instance.Contacts[7].SelectedSMS = values;
                            }
                        }
                        else
                        {
                            return false;
                        }
                        break;
                    case "C8I":
                        if (values.Length <= 5)
                        {
                            if (SXS26Configuration.Instance.Contacts != null && SXS26Configuration.Instance.Contacts.Count == 8)
                            {
                                SXS26Configuration.Instance.Contacts[7].SelectedInputs = values;
                            }
                        }
                        else
                        {
                            return false;
                        }
                        break;
                    case "C8O":
                        if (values.Length <= 4)
                        {
                            if (SXS26Configuration.Instance.Contacts != null && SXS26Configuration.Instance.Contacts.Count == 8)
                            {
                                SXS26Configuration.Instance.Contacts[7].SelectedObjects = values;
                            }
                        }
                        else
                        {
                            return false;
                        }
                        break;
                    case "CIDOBJ":
                        // Objects must hold exactly four entries, or the line is accepted without
                        // change. Each part of the value sets the CID and Name of the object at
                        // the same position; entries with no part, and parts that match neither
                        // branch below, keep their old values.
                        if (SXS26Configuration.Instance.Objects != null && SXS26Configuration.Instance.Objects.Count == 4)
                        {
                            if (fromFile)
                            {
                                // The file form separates objects with ';'. Parts are not trimmed
                                // before the cut, so spaces after a ';' count as characters of the
                                // next part.
                                String[] objs = values.Split(';');
                                // Objects holds four entries, and five parts pass here; with a
                                // trailing ';', Split gives an empty fifth part, which the
                                // emptiness check below skips.
                                if (objs.Length <= 5)
                                {
                                    for (int i = 0; i < objs.Length; i++)
                                    {
                                        if (!String.IsNullOrEmpty(objs[i]))
                                        {
                                            // The first four characters are the code and the rest
                                            // is the name, both trimmed. "1234Garage" gives CID
                                            // "1234" and Name "Garage". The cut is by position, so
                                            // a leading space moves it: " 1234Garage" gives CID
                                            // "123" and Name "4Garage".
                                            if (objs[i].Trim().Length < 15 && objs[i].Length > 4)
                                            {
                                                //cid
                                                String strCID = objs[i].Substring(0, 4).TrimStart(' ').Trim();
                                                //name
                                                String strDesc = objs[i].Substring(4, objs[i].Length - 4).TrimStart(' ').Trim();
                                                if (!String.IsNullOrEmpty(strCID) && !String.IsNullOrEmpty(strDesc))
                                                {
                                                    SXS26Configuration.Instance.Objects[i].CID = strCID;
                                                    SXS26Configuration.Instance.Objects[i].Name = strDesc;
                                                }
                                                else
                                                {
                                                    // A part longer than four characters whose code or
                                                    // name is blank rejects the line, for example "1234"
                                                    // followed by four spaces.
                                                    return false;
                                                }
                                            }
                                            else if (objs[i].Length < 5)
                                            {
                                                // Four characters or fewer are stored untrimmed as
                                                // the code and the name is cleared: "12" gives CID
                                                // "12" and an empty Name. A part whose trimmed
                                                // length is 15 or more matches neither branch and
                                                // leaves its entry unchanged.
                                                SXS26Configuration.Instance.Objects[i].CID = objs[i];
                                                SXS26Configuration.Instance.Objects[i].Name = String.Empty;
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    return false;
                                }
                            }
                            else
                            {
                                // From ParsingData the objects are separated by newlines instead;
                                // each part follows the same rules as in the file form.
                                String[] objs = values.Split('\n');
                                if (objs.Length <= 5)
                                {
                                    for (int i = 0; i < objs.Length; i++)
                                    {
                                        if (!String.IsNullOrEmpty(objs[i]))
                                        {
                                            if (objs[i].Trim().Length < 15 && objs[i].Length > 4)
                                            {
                                                //cid
                                                String strCID = objs[i].Substring(0, 4).TrimStart(' ').Trim();
                                                //name
                                                String strDesc = objs[i].Substring(4, objs[i].Length - 4).TrimStart(' ').Trim();
                                                if (!String.IsNullOrEmpty(strCID) && !String.IsNullOrEmpty(strDesc))
                                                {
                                                    SXS26Configuration.Instance.Objects[i].CID = strCID;
                                                    SXS26Configuration.Instance.Objects[i].Name = strDesc;
                                                }
                                                else
                                                {
                                                    return false;
                                                }
                                            }
                                            else if (objs[i].Length < 5)
                                            {
                                                SXS26Configuration.Instance.Objects[i].CID = objs[i];
                                                SXS26Configuration.Instance.Objects[i].Name = String.Empty;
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
                        break;
                    case "CIDZONE":
                        // Zones must hold exactly 48 entries, or the line is accepted without
                        // change. Each part sets the Description of the zone at the same position;
                        // zones past the last part keep their descriptions.
                        if (SXS26Configuration.Instance.Zones != null && SXS26Configuration.Instance.Zones.Count == 48)
                        {
                            if (fromFile)
                            {
                                String[] objs = values.Split(';');
                                // Up to 49 parts pass, so a trailing ';' after 48 zones gives an
                                // empty last part, which the emptiness check skips.
                                if (objs.Length <= 49)
                                {
                                    for (int i = 0; i <= objs.Length - 1; i++)
                                    {
                                        if (!String.IsNullOrEmpty(objs[i]))
                                        {
                                            // Only the text after the first two characters is
                                            // stored; those two characters are not read, and the
                                            // zone is picked by the part's position. "01Hall" sets
                                            // Description "Hall".
                                            if (objs[i].Trim().Length < 13 && objs[i].Length > 2)
                                            {
                                                //name
                                                String strDesc = objs[i].Substring(2, objs[i].Length - 2).TrimStart(' ').Trim();
                                                if (!String.IsNullOrEmpty(strDesc))
                                                {
                                                    SXS26Configuration.Instance.Zones[i].Description = strDesc;
                                                }
                                                else
                                                {
                                                    // A part of three or more characters that is blank
                                                    // after its first two rejects the line: "01 " fails,
                                                    // while "01" alone clears the description.
                                                    return false;
                                                }
                                            }
                                            else
                                            {
                                                // Two characters or fewer, or a trimmed length of 13
                                                // or more, clear the description, whereas CIDOBJ
                                                // leaves an over-long entry unchanged.
                                                SXS26Configuration.Instance.Zones[i].Description = String.Empty;
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    return false;
                                }
                            }
                            else
                            {
                                // From ParsingData the zones are separated by newlines, with the
                                // same rules for each part.
                                String[] objs = values.Split('\n');
                                if (objs.Length <= 49)
                                {
                                    for (int i = 0; i <= objs.Length - 1; i++)
                                    {
                                        if (!String.IsNullOrEmpty(objs[i]))
                                        {
                                            if (objs[i].Trim().Length < 13 && objs[i].Length > 2)
                                            {
                                                //name
                                                String strDesc = objs[i].Substring(2, objs[i].Length - 2).TrimStart(' ').Trim();
                                                if (!String.IsNullOrEmpty(strDesc))
                                                {
                                                    SXS26Configuration.Instance.Zones[i].Description = strDesc;
                                                }
                                                else
                                                {
                                                    return false;
                                                }
                                            }
                                            else
                                            {
                                                SXS26Configuration.Instance.Zones[i].Description = String.Empty;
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
                        break;
                    case "CIDTAB":
                        // Codes is only checked for null, not for its count; the loop below
                        // indexes it from 0 to 39, so it relies on at least forty entries.
                        if (SXS26Configuration.Instance.Codes != null)
                        {
                            // Both newline and ';' separate entries here, so CIDTAB reads the same
                            // way from a file or from a single line, unlike CIDOBJ and CIDZONE.
                            String[] objs = values.Split('\n', ';');
                            // More than forty parts reject the line before any entry changes.
                            if (objs.Length <= 40)
                            {
                                // All forty slots are handled. A slot with a part follows the
                                // CIDOBJ rules, and a slot past the last part is cleared. For
                                // "1234Alarm;5678", slot 0 gets CID "1234" and Description
                                // "Alarm", slot 1 gets CID "5678" and an empty Description, and
                                // slots 2 to 39 are emptied.
                                for (int i = 0; i <= 39; i++)
                                {
                                    if (objs.Length > i)
                                    {
                                        // An empty part, such as one between two separators,
                                        // leaves its slot unchanged rather than clearing it.
                                        if (!String.IsNullOrEmpty(objs[i]))
                                        {
                                            if (objs[i].Trim().Length < 15 && objs[i].Length > 4)
                                            {
                                                //cid
                                                String strCID = objs[i].Substring(0, 4).TrimStart(' ').Trim();
                                                //name
                                                String strDesc = objs[i].Substring(4, objs[i].Length - 4).TrimStart(' ').Trim();
                                                // A part longer than four characters with a blank
                                                // code or description rejects the line, leaving the
                                                // slots before it already changed.
                                                if (!String.IsNullOrEmpty(strCID) && !String.IsNullOrEmpty(strDesc))
                                                {
                                                    SXS26Configuration.Instance.Codes[i].CID = strCID;
                                                    SXS26Configuration.Instance.Codes[i].Description = strDesc;
                                                }
                                                else
                                                {
                                                    return false;
                                                }
                                            }
                                            else if (objs[i].Length < 5)
                                            {
                                                SXS26Configuration.Instance.Codes[i].CID = objs[i];
                                                SXS26Configuration.Instance.Codes[i].Description = String.Empty;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Clearing the slots past the last part makes a shorter
                                        // table replace the whole table.
                                        SXS26Configuration.Instance.Codes[i].CID = String.Empty;
                                        SXS26Configuration.Instance.Codes[i].Description = String.Empty;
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
                        // Up to eight characters, one digit per contact; longer text rejects the
                        // line. A missing or resized Contacts list accepts the line without
                        // change.
                        if (values.Length <= 8)
                        {
                            if (SXS26Configuration.Instance.Contacts != null && SXS26Configuration.Instance.Contacts.Count == 8)
                            {
                                // Every contact is cleared first, so only contacts named in the
                                // value end up selected, and an empty value clears them all.
                                foreach (Contacts contact in SXS26Configuration.Instance.Contacts)
                                    contact.SendState = false;
                                for (int i = 0; i < values.Length; i++)
                                {
                                    char ch = values[i];
                                    int iChar = -1;
                                    // int.TryParse sets iChar to 0 when the character is not a
                                    // digit, so a letter or space ends the scan just as '0' does.
                                    int.TryParse(ch.ToString(), out iChar);
                                    if (iChar <= 8 && iChar > 0)
                                    {
                                        // Digits 1 to 8 pick Contacts[0] to Contacts[7]; a contact
                                        // missing from the value has been cleared above.
                                        SXS26Configuration.Instance.Contacts[iChar - 1].SendState = true;
                                    }
                                    else if (iChar == 0)
                                    {
                                        // A '0' or any non-digit returns true at once and ignores
                                        // the rest: "120" selects only Contacts[0] and
                                        // Contacts[1], while "135" selects Contacts[0],
                                        // Contacts[2] and Contacts[4].
                                        return true;
                                    }
                                    else
                                    {
                                        // Only the digit 9 reaches this branch; the contacts
                                        // selected by earlier characters stay selected.
                                        return false;
                                    }
                                }
                            }
                        }
                        else
                        {
                            return false;
                        }
                        break;
                    // An unknown key is logged here with its name and makes the line fail;
                    // ParsingString then logs the key a second time.
                    default:
                        SXS26Configuration.Instance.Log += String.Format("Nebyl rozpoznán klíč '{0}' v konfiguračním souboru.", key);
                        rslt = false;
                        break;
                }
            }
            return rslt;
        }

        /// <summary>
        /// Save configuration to TXT file
        /// </summary>
        /// <param name="fs"></param>
        /// <returns></returns>
        public static bool SaveConfiguration(System.IO.Stream fs)
        {
            // Written in code page 1250, which writes no byte order mark, so LoadConfiguration
            // falls back to the same code page. Disposing the writer also closes fs. Each line is
            // "KEY: value" so the reader's first-colon split finds the key. LANNETMASK is written
            // as its number.
            using (StreamWriter sw = new StreamWriter(fs, Encoding.GetEncoding(1250)))
            {
                //VERZE
                sw.WriteLine("VERZE" + ": " + SXS26Configuration.Instance.VERZE);
                //MODIFIKACE
                sw.WriteLine("MODIFIKACE" + ": " + ParserExtension.GetModification());
                //PIN
                sw.WriteLine("PIN" + ": " + SXS26Configuration.Instance.PIN);
                //HESLO
                sw.WriteLine("HESLO" + ": " + SXS26Configuration.Instance.HESLO);
                //LANIPNET
                sw.WriteLine("LANIPNET" + ": " + SXS26Configuration.Instance.LANIPNET);
                //LANPORTNET
                sw.WriteLine("LANPORTNET" + ": " + SXS26Configuration.Instance.LANPORTNET);
                //LANDHCP
                sw.WriteLine("LANDHCP" + ": " + SXS26Configuration.Instance.LANDHCP);
                //LANGATE
                sw.WriteLine("LANGATE" + ": " + SXS26Configuration.Instance.LANGATE);
                //LANIPPCO
                sw.WriteLine("LANIPPCO" + ": " + SXS26Configuration.Instance.LANIPPCO);
                //LANPORTPCO
                sw.WriteLine("LANPORTPCO" + ": " + SXS26Configuration.Instance.LANPORTPCO);
                //LANUDR
                sw.WriteLine("LANUDR" + ": " + SXS26Configuration.Instance.LANUDR);
                //LANWAIT
                sw.WriteLine("LANWAIT" + ": " + SXS26Configuration.Instance.LANWAIT);
                //LANZALUDRZ
                sw.WriteLine("LANZALUDRZ" + ": " + SXS26Configuration.Instance.LANZALUDRZ);
                //IDCISLO
                sw.WriteLine("IDCISLO" + ": " + SXS26Configuration.Instance.IDCISLO);
                //LANNETMASK
                sw.WriteLine("LANNETMASK" + ": " + (int)SXS26Configuration.Instance.LANNETMASK);
                //LANZTRATA
                sw.WriteLine("LANZTRATA" + ": " + SXS26Configuration.Instance.LANZTRATA);
                //APN
                sw.WriteLine("APN" + ": " + SXS26Configuration.Instance.APN);
                //IPADR1
                sw.WriteLine("IPADR1" + ": " + SXS26Configuration.Instance.IPADR1);
                //OBJEKT1
                sw.WriteLine("OBJEKT1" + ": " + SXS26Configuration.Instance.OBJEKT1);
                //UDRZ
                sw.WriteLine("UDRZ" + ": " + SXS26Configuration.Instance.UDRZ);
                //GPRSZALUDRZ
                sw.WriteLine("GPRSZALUDRZ" + ": " + SXS26Configuration.Instance.GPRSZALUDRZ);
                //CISLO1
                sw.WriteLine("CISLO1" + ": " + SXS26Configuration.Instance.CISLO1);
                //SIT1
                sw.WriteLine("SIT1" + ": " + SXS26Configuration.Instance.SIT1);
                //ADRESA1
                sw.WriteLine("ADRESA1" + ": " + SXS26Configuration.Instance.ADRESA1);
                //TEST
                sw.WriteLine("TEST" + ": " + ParserExtension.GetTest());
                //SMSZALUDRZ
                sw.WriteLine("SMSZALUDRZ" + ": " + SXS26Configuration.Instance.SMSZALUDRZ);
                //DIN1
                if (SXS26Configuration.Instance.Inputs != null && SXS26Configuration.Instance.Inputs.Count == 5 &&
                                SXS26Configuration.Instance.Delay != null && SXS26Configuration.Instance.Delay.Count == 2)
                {
                    // The five input lines are written only when Inputs has five entries and Delay
                    // has two; otherwise none of them appears, and reading such a file leaves the
                    // inputs as they were.
                    if (!String.IsNullOrEmpty(SXS26Configuration.Instance.Inputs[0].Name))
                    {
                        // A named input is written as "+DIN1=NAME: ..." with the name upper-cased;
                        // the reader skips the '=' when it cuts the name out, so "Door" comes back
                        // as "DOOR". The name must not contain ':', since the reader splits at the
                        // first colon.
                        sw.WriteLine("+DIN1=" + SXS26Configuration.Instance.Inputs[0].Name.ToUpper() + ": " + ParserExtension.GetDin(SXS26Configuration.Instance.Inputs[0], null));
                    }
                    else
                    {
                        // Without a name only the bare key is written, which the reader reads back
                        // with an empty name.
                        sw.WriteLine("+DIN1" + ": " + ParserExtension.GetDin(SXS26Configuration.Instance.Inputs[0], null));
                    }
                    //DIN2
                    if (!String.IsNullOrEmpty(SXS26Configuration.Instance.Inputs[1].Name))
                    {
                        // Inputs 2 and 3 carry Delay[0] and Delay[1], the same pairs the reader
                        // uses.
                        sw.WriteLine("+DIN2=" + SXS26Configuration.Instance.Inputs[1].Name.ToUpper() + ": " + ParserExtension.GetDin(SXS26Configuration.Instance.Inputs[1], SXS26Configuration.Instance.Delay[0]));
                    }
                    else
                    {
                        sw.WriteLine("+DIN2" + ": " + ParserExtension.GetDin(SXS26Configuration.Instance.Inputs[1], SXS26Configuration.Instance.Delay[0]));
                    }
                    //DIN3
                    if (!String.IsNullOrEmpty(SXS26Configuration.Instance.Inputs[2].Name))
                    {
                        sw.WriteLine("+DIN3=" + SXS26Configuration.Instance.Inputs[2].Name.ToUpper() + ": " + ParserExtension.GetDin(SXS26Configuration.Instance.Inputs[2], SXS26Configuration.Instance.Delay[1]));
                    }
                    else
                    {
                        sw.WriteLine("+DIN3" + ": " + ParserExtension.GetDin(SXS26Configuration.Instance.Inputs[2], SXS26Configuration.Instance.Delay[1]));
                    }
                    //DIN4
                    if (!String.IsNullOrEmpty(SXS26Configuration.Instance.Inputs[3].Name))
                    {
                        sw.WriteLine("+DIN4=" + SXS26Configuration.Instance.Inputs[3].Name.ToUpper() + ": " + ParserExtension.GetDin(SXS26Configuration.Instance.Inputs[3], null));
                    }
                    else
                    {
                        sw.WriteLine("+DIN4" + ": " + ParserExtension.GetDin(SXS26Configuration.Instance.Inputs[3], null));
                    }
                    //DIN5
                    if (!String.IsNullOrEmpty(SXS26Configuration.Instance.Inputs[4].Name))
                    {
                        sw.WriteLine("+DIN5=" + SXS26Configuration.Instance.Inputs[4].Name.ToUpper() + ": " + ParserExtension.GetDin(SXS26Configuration.Instance.Inputs[4], null));
                    }
                    else
                    {
                        sw.WriteLine("+DIN5" + ": " + ParserExtension.GetDin(SXS26Configuration.Instance.Inputs[4], null));
                    }

                }
                // Outputs  
                if (SXS26Configuration.Instance.Outputs != null && SXS26Configuration.Instance.Outputs.Count == 2)
                {
                    // Outputs are written only when the list has two entries, in the same named or
                    // bare form as the inputs.
                    if (!String.IsNullOrEmpty(SXS26Configuration.Instance.Outputs[0].Name))
                    {
                        sw.WriteLine("+VYSTUP1=" + SXS26Configuration.Instance.Outputs[0].Name.ToUpper() + ": " + ParserExtension.GetOutput(SXS26Configuration.Instance.Outputs[0]));
                    }
                    else
                    {
                        sw.WriteLine("+VYSTUP1" + ": " + ParserExtension.GetOutput(SXS26Configuration.Instance.Outputs[0]));
                    }
                    if (!String.IsNullOrEmpty(SXS26Configuration.Instance.Outputs[1].Name))
                    {
                        sw.WriteLine("+VYSTUP2=" + SXS26Configuration.Instance.Outputs[1].Name.ToUpper() + ": " + ParserExtension.GetOutput(SXS26Configuration.Instance.Outputs[1]));
                    }
                    else
                    {
                        sw.WriteLine("+VYSTUP2" + ": " + ParserExtension.GetOutput(SXS26Configuration.Instance.Outputs[1]));
                    }
                }
                //PAPPRJM
                sw.WriteLine("PAPPRJM" + ": " + SXS26Configuration.Instance.PAPPRJM);
                //PAPHESL
                sw.WriteLine("PAPHESL" + ": " + SXS26Configuration.Instance.PAPHESL);
                //CISLOX
                if (SXS26Configuration.Instance.Contacts != null && SXS26Configuration.Instance.Contacts.Count == 8)
                {
                    // CISLO lines take their number from each contact's Number plus one, not from
                    // its list position.
                    foreach (Contacts obj in SXS26Configuration.Instance.Contacts)
                    {
                        sw.WriteLine("CISLO" + ((obj.Number + 1).ToString()) + ": " + obj.Name);
                    }
                }
                //CxS
                //CxI
                //CxO
                if (SXS26Configuration.Instance.Contacts != null && SXS26Configuration.Instance.Contacts.Count == 8)
                {
                    foreach (Contacts obj in SXS26Configuration.Instance.Contacts)
                    {
                        sw.WriteLine("C" + (obj.Number).ToString() + "S" + ": " + obj.SelectedSMS);
                        sw.WriteLine("C" + (obj.Number).ToString() + "I" + ": " + obj.SelectedInputs);
                        sw.WriteLine("C" + (obj.Number).ToString() + "O" + ": " + obj.SelectedObjects);
                    }
                }
                //CIDOBJ
                if (SXS26Configuration.Instance.Objects != null && SXS26Configuration.Instance.Objects.Count == 4)
                {
                    // The writer passes true to GetObjects, GetZones and GetCodes, while
                    // GenerateCfgProperty passes false; on reading, LoadConfiguration splits
                    // CIDOBJ and CIDZONE on ';'.
                    sw.WriteLine("CIDOBJ" + ": " + ParserExtension.GetObjects(true));
                }
                //CIDZONE
                if (SXS26Configuration.Instance.Zones != null && SXS26Configuration.Instance.Zones.Count == 48)
                {
                    sw.WriteLine("CIDZONE" + ": " + ParserExtension.GetZones(true));
                }
                //CIDTAB
                if (SXS26Configuration.Instance.Codes != null)
                {
                    // Codes only has to exist, matching the null check on the reading side.
                    sw.WriteLine("CIDTAB" + ": " + ParserExtension.GetCodes(true));
                }
                //SENDSTAV
                if (SXS26Configuration.Instance.Contacts != null && SXS26Configuration.Instance.Contacts.Count == 8)
                {
                    // SENDSTAV is written only with the full eight-entry Contacts list, as the
                    // reader requires.
                    sw.WriteLine("SENDSTAV" + ": " + ParserExtension.GetSendStav());
                }
            }
            // True once the writer has been flushed and disposed. Nothing here catches exceptions,
            // so a failure from a ParserExtension helper or the stream reaches the caller; the
            // using block still disposes the writer and closes the stream.
            return true;
        }

        /// <summary>
        /// Generate CFG property
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public static bool GenerateCfgProperty(int index, out string result)
        {
            // Builds one setting as KEY "value" for a numbered property; the space and quote after
            // the key are what the readers turn back into a colon. result starts empty and stays
            // empty when a case's list check fails, yet the method still returns true for every
            // known index. Values must not contain a double quote, since the readers drop it.
            result = String.Empty;
            // Index 1 is MODIFIKACE, 2 to 25 are single settings, 26 to 30 the inputs, 31 and 32
            // the outputs, 33 and 34 PAPPRJM and PAPHESL, 35 to 42 the CISLO lines, 43 to 66 the
            // contact selections, 67 to 70 CIDOBJ, CIDZONE, CIDTAB and SENDSTAV, and 1000 the
            // product number. VERZE and SERIAL have no index.
            switch (index)
            {
                case 1:
                    {
                        // The eight digits come from ParserExtension, as in SaveConfiguration,
                        // rather than from a single property.
                        result = "MODIFIKACE" + " " + "\"" + ParserExtension.GetModification() + "\"";
                    }
                    break;
                case 2:
                    {
                        // The PIN is written as a number, so a PIN read as "0012" comes back as
                        // "12".
                        result = ("PIN") + " " + "\"" + SXS26Configuration.Instance.PIN + "\"";
                    }
                    break;
                case 3:
                    {
                        result = ("HESLO") + " " + "\"" + SXS26Configuration.Instance.HESLO + "\"";
                    }
                    break;
                case 4:
                    {
                        result = ("LANIPNET") + " " + "\"" + SXS26Configuration.Instance.LANIPNET + "\"";
                    }
                    break;
                case 5:
                    {
                        // The port is written as a plain number; the reader takes it back while
                        // its text fits six characters.
                        result = ("LANPORTNET") + " " + "\"" + SXS26Configuration.Instance.LANPORTNET + "\"";
                    }
                    break;
                case 6:
                    {
                        result = ("LANDHCP") + " " + "\"" + SXS26Configuration.Instance.LANDHCP + "\"";
                    }
                    break;
                case 7:
                    {
                        result = ("LANGATE") + " " + "\"" + SXS26Configuration.Instance.LANGATE + "\"";
                    }
                    break;
                case 8:
                    {
                        result = ("LANIPPCO") + " " + "\"" + SXS26Configuration.Instance.LANIPPCO + "\"";
                    }
                    break;
                case 9:
                    {
                        result = ("LANPORTPCO") + " " + "\"" + SXS26Configuration.Instance.LANPORTPCO + "\"";
                    }
                    break;
                case 10:
                    {
                        result = ("LANUDR") + " " + "\"" + SXS26Configuration.Instance.LANUDR + "\"";
                    }
                    break;
                case 11:
                    {
                        result = ("LANWAIT") + " " + "\"" + SXS26Configuration.Instance.LANWAIT + "\"";
                    }
                    break;
                case 12:
                    {
                        result = ("LANZALUDRZ") + " " + "\"" + SXS26Configuration.Instance.LANZALUDRZ + "\"";
                    }
                    break;
                case 13:
                    {
                        // IDCISLO is written as stored, with no padding to its four-character
                        // limit.
                        result = ("IDCISLO") + " " + "\"" + SXS26Configuration.Instance.IDCISLO + "\"";
                    }
                    break;
                case 14:
                    {
                        // The enum is written as its number, as the reader expects.
                        result = ("LANNETMASK") + " " + "\"" + (int)SXS26Configuration.Instance.LANNETMASK + "\"";
                    }
                    break;
                case 15:
                    {
                        result = ("LANZTRATA") + " " + "\"" + SXS26Configuration.Instance.LANZTRATA + "\"";
                    }
                    break;
                case 16:
                    {
                        result = ("APN") + " " + "\"" + SXS26Configuration.Instance.APN + "\"";
                    }
                    break;
                case 17:
                    {
                        result = ("IPADR1") + " " + "\"" + SXS26Configuration.Instance.IPADR1 + "\"";
                    }
                    break;
                case 18:
                    {
                        result = ("OBJEKT1") + " " + "\"" + SXS26Configuration.Instance.OBJEKT1 + "\"";
                    }
                    break;
                case 19:
                    {
                        result = ("UDRZ") + " " + "\"" + SXS26Configuration.Instance.UDRZ + "\"";
                    }
                    break;
                case 20:
                    {
                        result = ("GPRSZALUDRZ") + " " + "\"" + SXS26Configuration.Instance.GPRSZALUDRZ + "\"";
                    }
                    break;
                case 21:
                    {
                        result = ("CISLO1") + " " + "\"" + SXS26Configuration.Instance.CISLO1 + "\"";
                    }
                    break;
                case 22:
                    {
                        result = ("SIT1") + " " + "\"" + SXS26Configuration.Instance.SIT1 + "\"";
                    }
                    break;
                case 23:
                    {
                        result = ("ADRESA1") + " " + "\"" + SXS26Configuration.Instance.ADRESA1 + "\"";
                    }
                    break;
                case 24:
                    {
                        // TEST comes from ParserExtension rather than from the TEST property
                        // alone, since the reader builds it from two properties, TEST and
                        // NOSENDINFO.
                        result = ("TEST") + " " + "\"" + ParserExtension.GetTest() + "\"";
                    }
                    break;
                case 25:
                    {
                        result = ("SMSZALUDRZ") + " " + "\"" + SXS26Configuration.Instance.SMSZALUDRZ + "\"";
                    }
                    break;
                case 26:
                    {
                        // Cases 26 to 30 check Delay as well as Inputs, as SaveConfiguration does,
                        // even for inputs 1, 4 and 5, which do not use it; if either list is
                        // missing, result stays empty.
                        if (SXS26Configuration.Instance.Inputs != null && SXS26Configuration.Instance.Inputs.Count == 5 &&
                            SXS26Configuration.Instance.Delay != null && SXS26Configuration.Instance.Delay.Count == 2)
                        {

                            if (!String.IsNullOrEmpty(SXS26Configuration.Instance.Inputs[0].Name))
                            {
                                // Named inputs use the "+DIN1=NAME" key form, which the reader
                                // cuts back into the plain key and the name.
                                result = ("+DIN1=" + SXS26Configuration.Instance.Inputs[0].Name.ToUpper()) + " " + "\"" + ParserExtension.GetDin(SXS26Configuration.Instance.Inputs[0], null) + "\"";
                            }
                            else
                            {
                                result = ("+DIN1") + " " + "\"" + ParserExtension.GetDin(SXS26Configuration.Instance.Inputs[0], null) + "\"";
                            }

                        }
                    }
                    break;
                case 27:
                    {
                        if (SXS26Configuration.Instance.Inputs != null && SXS26Configuration.Instance.Inputs.Count == 5 &&
                            SXS26Configuration.Instance.Delay != null && SXS26Configuration.Instance.Delay.Count == 2)
                        {

                            if (!String.IsNullOrEmpty(SXS26Configuration.Instance.Inputs[1].Name))
                            {
                                // Input 2 carries Delay[0], matching the reader's pairing.
                                result = ("+DIN2=" + SXS26Configuration.Instance.Inputs[1].Name.ToUpper()) + " " + "\"" + ParserExtension.GetDin(SXS26Configuration.Instance.Inputs[1], SXS26Configuration.Instance.Delay[0]) + "\"";
                            }
                            else
                            {
                                result = ("+DIN2") + " " + "\"" + ParserExtension.GetDin(SXS26Configuration.Instance.Inputs[1], SXS26Configuration.Instance.Delay[0]) + "\"";
                            }

                        }
                    }
                    break;
                case 28:
                    {
                        if (SXS26Configuration.Instance.Inputs != null && SXS26Configuration.Instance.Inputs.Count == 5 &&
                            SXS26Configuration.Instance.Delay != null && SXS26Configuration.Instance.Delay.Count == 2)
                        {

                            if (!String.IsNullOrEmpty(SXS26Configuration.Instance.Inputs[2].Name))
                            {
                                // Input 3 carries Delay[1].
                                result = ("+DIN3=" + SXS26Configuration.Instance.Inputs[2].Name.ToUpper()) + " " + "\"" + ParserExtension.GetDin(SXS26Configuration.Instance.Inputs[2], SXS26Configuration.Instance.Delay[1]) + "\"";
                            }
                            else
                            {
                                result = ("+DIN3") + " " + "\"" + ParserExtension.GetDin(SXS26Configuration.Instance.Inputs[2], SXS26Configuration.Instance.Delay[1]) + "\"";
                            }

                        }
                    }
                    break;
                case 29:
                    {
                        if (SXS26Configuration.Instance.Inputs != null && SXS26Configuration.Instance.Inputs.Count == 5 &&
                            SXS26Configuration.Instance.Delay != null && SXS26Configuration.Instance.Delay.Count == 2)
                        {

                            if (!String.IsNullOrEmpty(SXS26Configuration.Instance.Inputs[3].Name))
                            {
                                result = ("+DIN4=" + SXS26Configuration.Instance.Inputs[3].Name.ToUpper()) + " " + "\"" + ParserExtension.GetDin(SXS26Configuration.Instance.Inputs[3], null) + "\"";
                            }
                            else
                            {
                                result = ("+DIN4") + " " + "\"" + ParserExtension.GetDin(SXS26Configuration.Instance.Inputs[3], null) + "\"";
                            }

                        }
                    }
                    break;
                case 30:
                    {
                        if (SXS26Configuration.Instance.Inputs != null && SXS26Configuration.Instance.Inputs.Count == 5 &&
                            SXS26Configuration.Instance.Delay != null && SXS26Configuration.Instance.Delay.Count == 2)
                        {

                            if (!String.IsNullOrEmpty(SXS26Configuration.Instance.Inputs[4].Name))
                            {
                                result = ("+DIN5=" + SXS26Configuration.Instance.Inputs[4].Name.ToUpper()) + " " + "\"" + ParserExtension.GetDin(SXS26Configuration.Instance.Inputs[4], null) + "\"";
                            }
                            else
                            {
                                result = ("+DIN5") + " " + "\"" + ParserExtension.GetDin(SXS26Configuration.Instance.Inputs[4], null) + "\"";
                            }

                        }
                    }
                    break;

                case 31:
                    {
                        // Cases 31 and 32 need the two-entry Outputs list, or result stays empty.
                        if (SXS26Configuration.Instance.Outputs != null && SXS26Configuration.Instance.Outputs.Count == 2)
                        {
                            
                            if (!String.IsNullOrEmpty(SXS26Configuration.Instance.Outputs[0].Name))
                            {
                                result = ("+VYSTUP1=" + SXS26Configuration.Instance.Outputs[0].Name.ToUpper()) + " " + "\"" + ParserExtension.GetOutput(SXS26Configuration.Instance.Outputs[0]) + "\"";
                            }
                            else
                            {
                                result = ("+VYSTUP1") + " " + "\"" + ParserExtension.GetOutput(SXS26Configuration.Instance.Outputs[0]) + "\"";
                            }
                        }
                    }
                    break;
                case 32:
                    {
                        if (SXS26Configuration.Instance.Outputs != null && SXS26Configuration.Instance.Outputs.Count == 2)
                        {
                            
                            if (!String.IsNullOrEmpty(SXS26Configuration.Instance.Outputs[1].Name))
                            {
                                result = ("+VYSTUP2=" + SXS26Configuration.Instance.Outputs[1].Name.ToUpper()) + " " + "\"" + ParserExtension.GetOutput(SXS26Configuration.Instance.Outputs[1]) + "\"";
                            }
                            else
                            {
                                result = ("+VYSTUP2") + " " + "\"" + ParserExtension.GetOutput(SXS26Configuration.Instance.Outputs[1]) + "\"";
                            }
                        }
                    }
                    break;
                case 33:
                    {
                        result = ("PAPPRJM") + " " + "\"" + SXS26Configuration.Instance.PAPPRJM + "\"";
                    }
                    break;
                case 34:
                    {
                        result = ("PAPHESL") + " " + "\"" + SXS26Configuration.Instance.PAPHESL + "\"";
                    }
                    break;
                case 35:
                    {
                        // Cases 35 to 42 take Contacts[0] to Contacts[7] in order, while the
                        // number in the key comes from the contact's Number plus one.
                        if (SXS26Configuration.Instance.Contacts != null && SXS26Configuration.Instance.Contacts.Count == 8)
                        {
                            Contacts contact = SXS26Configuration.Instance.Contacts[0];
                            // A null entry leaves result empty while the method still returns
                            // true.
                            if (contact != null)
                            {
                                result = ("CISLO" + ((contact.Number + 1).ToString())) + " " + "\"" + contact.Name + "\"";
                            }

                        }
                    }
                    break;
                case 36:
                    {
                        if (SXS26Configuration.Instance.Contacts != null && SXS26Configuration.Instance.Contacts.Count == 8)
                        {
                            Contacts contact = SXS26Configuration.Instance.Contacts[1];
                            if (contact != null)
                            {
                                result = ("CISLO" + ((contact.Number + 1).ToString())) + " " + "\"" + contact.Name + "\"";
                            }

                        }
                    }
                    break;
                case 37:
                    {
                        if (SXS26Configuration.Instance.Contacts != null && SXS26Configuration.Instance.Contacts.Count == 8)
                        {
                            Contacts contact = SXS26Configuration.Instance.Contacts[2];
                            if (contact != null)
                            {
                                result = ("CISLO" + ((contact.Number + 1).ToString())) + " " + "\"" + contact.Name + "\"";
                            }

                        }
                    }
                    break;
                case 38:
                    {
                        if (SXS26Configuration.Instance.Contacts != null && SXS26Configuration.Instance.Contacts.Count == 8)
                        {
                            Contacts contact = SXS26Configuration.Instance.Contacts[3];
                            if (contact != null)
                            {
                                result = ("CISLO" + ((contact.Number + 1).ToString())) + " " + "\"" + contact.Name + "\"";
                            }

                        }
                    }
                    break;
                case 39:
                    {
                        if (SXS26Configuration.Instance.Contacts != null && SXS26Configuration.Instance.Contacts.Count == 8)
                        {
                            Contacts contact = SXS26Configuration.Instance.Contacts[4];
                            if (contact != null)
                            {
                                result = ("CISLO" + ((contact.Number + 1).ToString())) + " " + "\"" + contact.Name + "\"";
                            }

                        }
                    }
                    break;
                case 40:
                    {
                        if (SXS26Configuration.Instance.Contacts != null && SXS26Configuration.Instance.Contacts.Count == 8)
                        {
                            Contacts contact = SXS26Configuration.Instance.Contacts[5];
                            if (contact != null)
                            {
                                result = ("CISLO" + ((contact.Number + 1).ToString())) + " " + "\"" + contact.Name + "\"";
                            }

                        }
                    }
                    break;
                case 41:
                    {
                        if (SXS26Configuration.Instance.Contacts != null && SXS26Configuration.Instance.Contacts.Count == 8)
                        {
                            Contacts contact = SXS26Configuration.Instance.Contacts[6];
                            if (contact != null)
                            {
                                result = ("CISLO" + ((contact.Number + 1).ToString())) + " " + "\"" + contact.Name + "\"";
                            }

                        }
                    }
                    break;
                case 42:
                    {
                        if (SXS26Configuration.Instance.Contacts != null && SXS26Configuration.Instance.Contacts.Count == 8)
                        {
                            Contacts contact = SXS26Configuration.Instance.Contacts[7];
                            if (contact != null)
                            {
                                result = ("CISLO" + ((contact.Number + 1).ToString())) + " " + "\"" + contact.Name + "\"";
                            }

                        }
                    }
                    break;
                case 43:
                    {
                        {
                            if (SXS26Configuration.Instance.Contacts != null && SXS26Configuration.Instance.Contacts.Count == 8)
                            {
                                //CxS
                                Contacts contact = SXS26Configuration.Instance.Contacts[0];
                                {
                                    result = ("C" + (contact.Number).ToString() + "S") + " " + "\"" + contact.SelectedSMS + "\"";
                                }

                            }
                        }
                    }
                    break;
                case 44:
                    {
                        {
                            if (SXS26Configuration.Instance.Contacts != null && SXS26Configuration.Instance.Contacts.Count == 8)
                            {
                                //CxI
                                Contacts contact = SXS26Configuration.Instance.Contacts[0];
                                {
                                    result = ("C" + (contact.Number).ToString() + "I") + " " + "\"" + contact.SelectedInputs + "\"";
                                }

                            }
                        }
                    }
                    break;
                case 45:
                    {
                        {
                            // Case 45 is the O line of Contacts[0].
                            if (SXS26Configuration.Instance.Contacts != null && SXS26Configuration.Instance.Contacts.Count == 8)
                            {
                                //CxO
                                Contacts contact = SXS26Configuration.Instance.Contacts[0];
                                {
                                    result = ("C" + (contact.Number).ToString() + "O") + " " + "\"" + contact.SelectedObjects + "\"";
                                }

                            }
                        }
                    }
                    break;
                case 46:
                    {
                        {
                            // Case 46 starts the three lines of Contacts[1].
                            if (SXS26Configuration.Instance.Contacts != null && SXS26Configuration.Instance.Contacts.Count == 8)
                            {
                                //CxS
                                Contacts contact = SXS26Configuration.Instance.Contacts[1];
                                {
                                    result = ("C" + (contact.Number).ToString() + "S") + " " + "\"" + contact.SelectedSMS + "\"";
                                }

                            }
                        }
                    }
                    break;
                case 47:
                    {
                        {
                            if (SXS26Configuration.Instance.Contacts != null && SXS26Configuration.Instance.Contacts.Count == 8)
                            {
                                //CxI
                                Contacts contact = SXS26Configuration.Instance.Contacts[1];
                                {
                                    result = ("C" + (contact.Number).ToString() + "I") + " " + "\"" + contact.SelectedInputs + "\"";
                                }

                            }
                        }
                    }
                    break;
                case 48:
                    {
                        {
                            if (SXS26Configuration.Instance.Contacts != null && SXS26Configuration.Instance.Contacts.Count == 8)
                            {
                                //CxO
                                Contacts contact = SXS26Configuration.Instance.Contacts[1];
                                {
                                    result = ("C" + (contact.Number).ToString() + "O") + " " + "\"" + contact.SelectedObjects + "\"";
                                }

                            }
                        }
                    }
                    break;
                case 49:
                    {
                        {
                            if (SXS26Configuration.Instance.Contacts != null && SXS26Configuration.Instance.Contacts.Count == 8)
                            {
                                //CxS
                                Contacts contact = SXS26Configuration.Instance.Contacts[2];
                                {
                                    result = ("C" + (contact.Number).ToString() + "S") + " " + "\"" + contact.SelectedSMS + "\"";
                                }

                            }
                        }
                    }
                    break;
                case 50:
                    {
                        {
                            if (SXS26Configuration.Instance.Contacts != null && SXS26Configuration.Instance.Contacts.Count == 8)
                            {
                                //CxI
                                Contacts contact = SXS26Configuration.Instance.Contacts[2];
                                {
                                    result = ("C" + (contact.Number).ToString() + "I") + " " + "\"" + contact.SelectedInputs + "\"";
                                }

                            }
                        }
                    }
                    break;
                case 51:
                    {
                        {
                            if (SXS26Configuration.Instance.Contacts != null && SXS26Configuration.Instance.Contacts.Count == 8)
                            {
                                //CxO
                                Contacts contact = SXS26Configuration.Instance.Contacts[2];
                                {
                                    result = ("C" + (contact.Number).ToString() + "O") + " " + "\"" + contact.SelectedObjects + "\"";
                                }

                            }
                        }
                    }
                    break;
                case 52:
                    {
                        {
                            // Case 52 starts the three lines of Contacts[3].
                            if (SXS26Configuration.Instance.Contacts != null && SXS26Configuration.Instance.Contacts.Count == 8)
                            {
                                //CxS
                                Contacts contact = SXS26Configuration.Instance.Contacts[3];
                                {
                                    result = ("C" + (contact.Number).ToString() + "S") + " " + "\"" + contact.SelectedSMS + "\"";
                                }

                            }
                        }
                    }
                    break;
                case 53:
                    {
                        {
                            if (SXS26Configuration.Instance.Contacts != null && SXS26Configuration.Instance.Contacts.Count == 8)
                            {
                                //CxI
                                Contacts contact = SXS26Configuration.Instance.Contacts[3];
                                {
                                    result = ("C" + (contact.Number).ToString() + "I") + " " + "\"" + contact.SelectedInputs + "\"";
                                }

                            }
                        }
                    }
                    break;
                case 54:
                    {
                        {
                            if (SXS26Configuration.Instance.Contacts != null && SXS26Configuration.Instance.Contacts.Count == 8)
                            {
                                //CxO
                                Contacts contact = SXS26Configuration.Instance.Contacts[3];
                                {
                                    result = ("C" + (contact.Number).ToString() + "O") + " " + "\"" + contact.SelectedObjects + "\"";
                                }

                            }
                        }
                    }
                    break;
                case 55:
                    {
                        {
                            if (SXS26Configuration.Instance.Contacts != null && SXS26Configuration.Instance.Contacts.Count == 8)
                            {
                                //CxS
                                Contacts contact = SXS26Configuration.Instance.Contacts[4];
                                {
                                    result = ("C" + (contact.Number).ToString() + "S") + " " + "\"" + contact.SelectedSMS + "\"";
                                }

                            }
                        }
                    }
                    break;
                case 56:
                    {
                        {
                            if (SXS26Configuration.Instance.Contacts != null && SXS26Configuration.Instance.Contacts.Count == 8)
                            {
                                //CxI
                                Contacts contact = SXS26Configuration.Instance.Contacts[4];
                                {
                                    result = ("C" + (contact.Number).ToString() + "I") + " " + "\"" + contact.SelectedInputs + "\"";
                                }

                            }
                        }
                    }
                    break;
                case 57:
                    {
                        {
                            if (SXS26Configuration.Instance.Contacts != null && SXS26Configuration.Instance.Contacts.Count == 8)
                            {
                                //CxO
                                Contacts contact = SXS26Configuration.Instance.Contacts[4];
                                {
                                    result = ("C" + (contact.Number).ToString() + "O") + " " + "\"" + contact.SelectedObjects + "\"";
                                }

                            }
                        }
                    }
                    break;
                case 58:
                    {
                        {
                            // Case 58 starts the three lines of Contacts[5].
                            if (SXS26Configuration.Instance.Contacts != null && SXS26Configuration.Instance.Contacts.Count == 8)
                            {
                                //CxS
                                Contacts contact = SXS26Configuration.Instance.Contacts[5];
                                {
                                    result = ("C" + (contact.Number).ToString() + "S") + " " + "\"" + contact.SelectedSMS + "\"";
                                }

                            }
                        }
                    }
                    break;
                case 59:
                    {
                        {
                            if (SXS26Configuration.Instance.Contacts != null && SXS26Configuration.Instance.Contacts.Count == 8)
                            {
                                //CxI
                                Contacts contact = SXS26Configuration.Instance.Contacts[5];
                                {
                                    result = ("C" + (contact.Number).ToString() + "I") + " " + "\"" + contact.SelectedInputs + "\"";
                                }

                            }
                        }
                    }
                    break;
                case 60:
                    {
                        {
                            if (SXS26Configuration.Instance.Contacts != null && SXS26Configuration.Instance.Contacts.Count == 8)
                            {
                                //CxO
                                Contacts contact = SXS26Configuration.Instance.Contacts[5];
                                {
                                    result = ("C" + (contact.Number).ToString() + "O") + " " + "\"" + contact.SelectedObjects + "\"";
                                }

                            }
                        }
                    }
                    break;
                case 61:
                    {
                        {
                            if (SXS26Configuration.Instance.Contacts != null && SXS26Configuration.Instance.Contacts.Count == 8)
                            {
                                //CxS
                                Contacts contact = SXS26Configuration.Instance.Contacts[6];
                                {
                                    result = ("C" + (contact.Number).ToString() + "S") + " " + "\"" + contact.SelectedSMS + "\"";
                                }

                            }
                        }
                    }
                    break;
                case 62:
                    {
                        {
                            if (SXS26Configuration.Instance.Contacts != null && SXS26Configuration.Instance.Contacts.Count == 8)
                            {
                                //CxI
                                Contacts contact = SXS26Configuration.Instance.Contacts[6];
                                {
                                    result = ("C" + (contact.Number).ToString() + "I") + " " + "\"" + contact.SelectedInputs + "\"";
                                }

                            }
                        }
                    }
                    break;
                case 63:
                    {
                        {
                            if (SXS26Configuration.Instance.Contacts != null && SXS26Configuration.Instance.Contacts.Count == 8)
                            {
                                //CxO
                                Contacts contact = SXS26Configuration.Instance.Contacts[6];
                                {
                                    result = ("C" + (contact.Number).ToString() + "O") + " " + "\"" + contact.SelectedObjects + "\"";
                                }

                            }
                        }
                    }
                    break;
                case 64:
                    {
                        {
                            // Case 64 starts the three lines of Contacts[7], the last contact.
                            if (SXS26Configuration.Instance.Contacts != null && SXS26Configuration.Instance.Contacts.Count == 8)
                            {
                                //CxS
                                Contacts contact = SXS26Configuration.Instance.Contacts[7];
                                {
                                    result = ("C" + (contact.Number).ToString() + "S") + " " + "\"" + contact.SelectedSMS + "\"";
                                }

                            }
                        }
                    }
                    break;
                case 65:
                    {
                        {
                            if (SXS26Configuration.Instance.Contacts != null && SXS26Configuration.Instance.Contacts.Count == 8)
                            {
                                //CxI
                                Contacts contact = SXS26Configuration.Instance.Contacts[7];
                                {
                                    result = ("C" + (contact.Number).ToString() + "I") + " " + "\"" + contact.SelectedInputs + "\"";
                                }

                            }
                        }
                    }
                    break;
                case 66:
                    {
                        {
                            if (SXS26Configuration.Instance.Contacts != null && SXS26Configuration.Instance.Contacts.Count == 8)
                            {
                                //CxO
                                Contacts contact = SXS26Configuration.Instance.Contacts[7];
                                {
                                    result = ("C" + (contact.Number).ToString() + "O") + " " + "\"" + contact.SelectedObjects + "\"";
                                }

                            }
                        }
                    }
                    break;
                case 67:
                    {
                        if (SXS26Configuration.Instance.Objects != null && SXS26Configuration.Instance.Objects.Count == 4)
                        {
                            // Cases 67 to 69 pass false to GetObjects, GetZones and GetCodes; on
                            // the single-line reader, CIDOBJ and CIDZONE are split on newlines and
                            // CIDTAB on newlines or ';'.
                            result = ("CIDOBJ") + " " + "\"" + ParserExtension.GetObjects(false) + "\"";
                        }
                    }
                    break;

                case 68:
                    {
                        // CIDZONE is built only with the full 48-entry Zones list, matching the
                        // reader's check.
                        if (SXS26Configuration.Instance.Zones != null && SXS26Configuration.Instance.Zones.Count == 48)
                        {
                            result = ("CIDZONE") + " " + "\"" + ParserExtension.GetZones(false) + "\"";
                        }
                    }
                    break;
                case 69:
                    {
                        // CIDTAB needs only a non-null Codes list.
                        if (SXS26Configuration.Instance.Codes != null)
                        {
                            result = ("CIDTAB") + " " + "\"" + ParserExtension.GetCodes(false) + "\"";
                        }
                    }
                    break;
                case 70:
                    {
                        if (SXS26Configuration.Instance.Contacts != null && SXS26Configuration.Instance.Contacts.Count == 8)
                        {
                            // SENDSTAV needs the eight-entry Contacts list, as the reader does.
                            result = ("SENDSTAV") + " " + "\"" + ParserExtension.GetSendStav() + "\"";
                        }
                    }
                    break;
                case 1000:
                    {
                        // Case 1000 turns the decimal serial stored by the SERIAL key back into
                        // upper-case hexadecimal: "26" gives PRODUCT_NUMBER "1A". A serial that is
                        // not a decimal number or does not fit an int makes ToInt32 throw; the
                        // empty catch leaves result empty and the method still returns true.
                        int num = 0;
                        try
                        {
                            num = System.Convert.ToInt32(SXS26Configuration.Instance.SerialNum, 10);
                            result = ("PRODUCT_NUMBER") + " " + "\"" + num.ToString("X") + "\"";
                        }
                        catch
                        {

                        }
                    }
                    break;
                default:
                    // Any other index, including 0 and 71 to 999, returns false with an empty
                    // result.
                    return false;

            }
            // True for every known index, whether or not result was filled.
            return true;
        }

        /// <summary>
        /// Input Parser
        /// </summary>
        /// <param name="input"></param>
        /// <param name="inputObj"></param>
        /// <param name="delayObj"></param>
        /// <returns></returns>
        private static bool ParserInput(String input, Inputs inputObj, Delay delayObj)
        {
            // Fills six integer slots from the comma-separated value, in the order State,
            // ProgramOutput, Activate, Deactivate, TimeType and Log; slots without a part stay 0.
            // Split always returns at least one part, so an empty value gives one empty part,
            // which fails to parse and returns false.
            int[] list = new int[6];
            String[] values = input.Split(new char[] { ',' });
            if (values != null && values.Length > 0)
            {
                for (int i = 0; i < values.Length; i++)
                {
                    int sx = 0;
                    // Position 1 also takes PGM1 or PGM2 as 1 or 2, and position 4 takes S or M as
                    // 0 or 1. These words must match exactly and in upper case, so " PGM1" with a
                    // space fails, while a number with spaces around it still parses. More than
                    // six parts make list[6] throw, which ParsingString catches and reports as
                    // false.
                    if (i == 1 && values[i] == "PGM1") list[i] = 1;
                    else if (i == 1 && values[i] == "PGM2") list[i] = 2;
                    else if (i == 4 && values[i] == "S") list[i] = 0;
                    else if (i == 4 && values[i] == "M") list[i] = 1;
                    else if (int.TryParse(values[i], out sx)) list[i] = sx;
                    else return false;
                }

                // Nothing is stored until every part has parsed, so a bad part leaves the input
                // and its delay unchanged. "1,PGM2,10,20,M,1" gives State 1, ProgramOutput 2,
                // Activate 10, Deactivate 20, TimeType 1 and Log true.
                if (inputObj != null)
                {
                    inputObj.State = list[0];
                    inputObj.ProgramOutput = list[1];
                }
                if (delayObj != null)
                {
                    // Without a delay entry, as for inputs 1, 4 and 5, positions 2 to 5 are parsed
                    // and must be valid, but they are dropped.
                    delayObj.Activate = list[2];
                    delayObj.Deactivate = list[3];
                    delayObj.TimeType = list[4];
                    // Log is true only for exactly 1; 0, 2 or a missing sixth part give false.
                    delayObj.Log = (list[5] == 1) ? true : false;
                }
                return true;
            }
            // Not reached for a non-null input, since Split always returns at least one part.
            return false;
        }
        /// <summary>
        /// Output Parser
        /// </summary>
        /// <param name="str"></param>
        /// <param name="outputObj"></param>
        /// <returns></returns>
        private static bool ParserOutput(String str, Outputs outputObj)
        {
            // Accepts exactly one of three codes and maps each to a State: "1" gives 2, "#1" gives
            // 0 and "&1" gives 1. Anything else, such as "0", "2" or an empty value, returns false
            // and leaves State unchanged.
            if (str != null && str.Length > 0)
            {
                if (str == "1") outputObj.State = 2;
                else if (str == "#1") outputObj.State = 0;
                else if (str == "&1") outputObj.State = 1;
                else return false;
            }
            else return false;
            // State has been set from one of the three codes.
            return true;
        }

    }
}
