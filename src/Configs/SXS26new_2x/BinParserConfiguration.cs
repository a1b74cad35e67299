/*
 * Converts between the singleton SXS26new_2xConfiguration.Instance and a fixed 2304-byte binary
 * image, in both directions. Loading takes either an encrypted stream, which is read whole and
 * decrypted with Shared.AesEncryptionProvider, or raw device bytes. Either way the bytes go to
 * ParsingByteArray, which slices fixed-width fields at increasing offsets and hands each slice
 * with a text key to Parsing, whose switch stores the decoded value on the singleton. Saving runs
 * the reverse path: GetArrayConfiguration calls one Get writer per field at the same offsets and
 * can append a 16-bit byte sum, then SaveConfiguration encrypts the image into a file. The
 * singleton's lists must already hold their fixed numbers of items, because both directions index
 * into existing entries.
 */
using System;
using System.Text;
using System.Net;
using System.IO;
using System.Collections.Generic;
using static Miviro.UniConfig.Shared;

namespace Miviro.UniConfig.Configs.SXS26new_2x
{
    /// <summary>
    /// All members are static and share state only through SXS26new_2xConfiguration.Instance. A
    /// load overwrites fields of that one object in place, and a save reads whatever it currently
    /// holds. ParsingByteArray and GetArrayConfiguration must keep identical offset sequences:
    /// moving, adding or resizing a field in one without the other shifts every later field. The
    /// current layout ends at byte 2134 of a 2304-byte image whose last two bytes hold the
    /// checksum.
    /// </summary>
    public class BinParserConfiguration
    {
        /// <summary>
        /// Loads the configuration from stream.
        /// </summary>
        /// <param name="stream">The stream.</param>
        /// <returns></returns>
        public static bool LoadConfigurationFromStream(Stream stream)
        {
            // A null stream goes straight to the false return at the end and nothing is closed.
            // For a non-null stream the finally block below closes it whether parsing succeeds,
            // fails or throws, so callers must not reuse the stream afterwards.
            if (stream != null)
            {
                try
                {
                    // The buffer is sized from stream.Length, which needs a seekable stream. A
                    // stream that cannot report its length throws NotSupportedException, and the
                    // empty catch turns that into a false return.
                    byte[] buffer = new byte[stream.Length];
                    while (stream.Read(buffer, 0, buffer.Length) > 0)
                    {
                    }
                    // The stored file is the encrypted form of the image written by
                    // SaveConfiguration, so decryption must come before parsing. An exception from
                    // DecryptBytes ends in the catch. The parser's result is returned directly, so
                    // a field rejected part-way leaves the fields before it already written to the
                    // singleton.
                    return ParsingByteArray(Shared.AesEncryptionProvider.DecryptBytes(buffer));
                    
                }
                catch
                {
                    
                }
                finally
                {
                    // Close runs on every path through the try, including the return of the parse
                    // result, because finally executes before control leaves the method.
                    stream.Close();
                }
            }
            // Reached for a null stream and after any exception swallowed by the catch above.
            return false;
        }

        /// <summary>
        /// Loads the configuration from device.
        /// </summary>
        /// <returns></returns>
        public static bool LoadConfigurationFromDevice(byte[] data)
        {
            // parsovani
            try
            {

                // Device data is parsed as given, with no decryption step, unlike
                // LoadConfigurationFromStream. A null array yields false from ParsingByteArray
                // itself, and an exception from slicing or decoding is swallowed by the catch
                // below.
                return ParsingByteArray(data);
            }
            catch
            {

            }
            // Only reached when ParsingByteArray throws; fields parsed before the exception stay
            // stored on the singleton.
            return false;
        }

        /// <summary>
        /// Saves the configuration.
        /// </summary>
        /// <param name="fs">The fs.</param>
        /// <returns></returns>
        public static bool SaveConfiguration(FileStream fs)
        {
            // generating
            try
            {
                // Filled by GetArrayConfiguration with the 2304-byte image. True is passed for
                // insertSumAtTheEnd, so its last two bytes carry the little-endian byte sum.
                byte[] buffer;

                // A false result means some field writer failed; the partly built array is
                // discarded and nothing is written to the file.
                if (GetArrayConfiguration(true, out buffer))
                {
                    // The checksum is computed on the plain image before encryption, so it sits
                    // inside the ciphertext that LoadConfigurationFromStream later decrypts.
                    byte[] buffer2 = Shared.AesEncryptionProvider.EncryptBytes(buffer);
                    // Bytes go to the file one at a time at the stream's current position. The
                    // method does not seek, flush or close fs, so the caller owns the stream and
                    // its disposal. An IOException part-way through leaves a shorter file and
                    // returns false.
                    foreach (byte x in buffer2)
                        fs.WriteByte(x);

                    // True means the image was built, encrypted and every encrypted byte was
                    // handed to the stream.
                    return true;
                }
                else
                    return false;
            }
            catch
            {
                // Covers failures from encryption and from writing to fs. Errors inside the field
                // writers do not arrive here, because each writer wraps its body in its own
                // try/catch and reports false.
                return false;
            }
        }
        
        /// <summary>
        /// Parsings the byte array.
        /// </summary>
        /// <param name="buffer">The buffer.</param>
        /// <returns></returns>
        private static bool ParsingByteArray(byte[] buffer)
        {
            // offset always holds the start of the field being read. Each call passes offset += n,
            // where n is the width of the previous field; the compound assignment yields the new
            // value, so each slice starts right after the one before. Trace: PIN 0 (8 bytes),
            // DefaultInput 8, IPADR1 9, CISLO1 13, CISLO2 to CISLO9 at 26, 39, 52, 65, 78, 91, 104
            // and 117, ADRESA1 130, SIT1 131, OBJEKT1 132, PGMInputs 134, PGMInputsBalanced 136,
            // output names 138 and 149, input names 160 to 204, balanced names 215 to 248.
            int offset = 0;

            // Trace continued: ContinualInputs 259, ContinualInputsBalanced 260, PGMOutputs 261,
            // APN 262, PAPPRJM 283, PAPHESL 299, UDRZ 315, TEST 316, IDCISLO 317, MODIFIKACE 321,
            // NoSendInfo 330, HESLO 331, USEINTERNALMAC 341, MACADDRESS 342, LANIPNET 348,
            // LANNETMASK 352, LANPORTNET 353, LANDHCP 355, LANGATE 370, LANIPPCO 374, LANPORTPCO
            // 378, one-byte values 380 to 385, the four 8-byte SMS tables at 386, 394, 402 and
            // 410, CIDObjects 418, CIDCodes 610, CIDZones 1170, then SENDSTAV 2130 to TESTTLFLINE
            // 2133. A null buffer returns false before anything is stored.
            if (buffer != null)
            {
                // PIN
                if (!Parsing("PIN", Shared.SubArray(buffer, offset, 8)))
                    return false;

                // DefaultInput
                if (!Parsing("DefaultInput", Shared.SubArray(buffer, offset += 8, 1)))
                    return false;

                // IPADR1
                if (!Parsing("IPADR1", Shared.SubArray(buffer, offset += 1, 4)))
                    return false;

                // CISLO1
                if (!Parsing("CISLO1", Shared.SubArray(buffer, offset += 4, 13)))
                    return false;

                // CONTACTS
                if (SXS26new_2xConfiguration.Instance.Contacts != null && SXS26new_2xConfiguration.Instance.Contacts.Count == 8)
                {
                    // CISLO2
                    if (!Parsing("CISLO2", Shared.SubArray(buffer, offset += 13, 13)))
                        return false;

                    // CISLO3
                    if (!Parsing("CISLO3", Shared.SubArray(buffer, offset += 13, 13)))
                        return false;

                    // CISLO4
                    if (!Parsing("CISLO4", Shared.SubArray(buffer, offset += 13, 13)))
                        return false;

                    // CISLO5
                    if (!Parsing("CISLO5", Shared.SubArray(buffer, offset += 13, 13)))
                        return false;

                    // CISLO6
                    if (!Parsing("CISLO6", Shared.SubArray(buffer, offset += 13, 13)))
                        return false;

                    // CISLO7
                    if (!Parsing("CISLO7", Shared.SubArray(buffer, offset += 13, 13)))
                        return false;

                    // CISLO8
                    if (!Parsing("CISLO8", Shared.SubArray(buffer, offset += 13, 13)))
                        return false;

                    // CISLO9
                    if (!Parsing("CISLO9", Shared.SubArray(buffer, offset += 13, 13)))
                        return false;
                }
                else
                    return false;

                // ADRESA1
                if (!Parsing("ADRESA1", Shared.SubArray(buffer, offset += 13, 1)))
                    return false;

                // SIT1
                if (!Parsing("SIT1", Shared.SubArray(buffer, offset += 1, 1)))
                    return false;

                // OBJEKT1
                if (!Parsing("OBJEKT1", Shared.SubArray(buffer, offset += 1, 2)))
                    return false;

                // PGMInputs
                if (!Parsing("PGMInputs", Shared.SubArray(buffer, offset += 2, 2)))
                    return false;

                // PGMInputsBalanced
                if (!Parsing("PGMInputsBalanced", Shared.SubArray(buffer, offset += 2, 2)))
                    return false;

                // OUTPUTS
                if (SXS26new_2xConfiguration.Instance.Outputs != null && SXS26new_2xConfiguration.Instance.Outputs.Count == 2)
                {
                    // +VYSTUP1
                    if (!Parsing("+VYSTUP1", Shared.SubArray(buffer, offset += 2, 11)))
                        return false;

                    // +VYSTUP2
                    if (!Parsing("+VYSTUP2", Shared.SubArray(buffer, offset += 11, 11)))
                        return false;
                }
                else
                    return false;

                // INPUTS
                if (SXS26new_2xConfiguration.Instance.Inputs != null && SXS26new_2xConfiguration.Instance.Inputs.Count == 6)
                {
                    // +DIN1
                    if (!Parsing("+DIN1", Shared.SubArray(buffer, offset += 11, 11)))
                        return false;

                    // +DIN2
                    if (!Parsing("+DIN2", Shared.SubArray(buffer, offset += 11, 11)))
                        return false;

                    // +DIN3
                    if (!Parsing("+DIN3", Shared.SubArray(buffer, offset += 11, 11)))
                        return false;

                    // +DIN4
                    if (!Parsing("+DIN4", Shared.SubArray(buffer, offset += 11, 11)))
                        return false;

                    // +DIN5
                    if (!Parsing("+DIN5", Shared.SubArray(buffer, offset += 11, 11)))
                        return false;
                }
                else
                    return false;

                // INPUTSBALANCED
                if (SXS26new_2xConfiguration.Instance.InputsBalanced != null && SXS26new_2xConfiguration.Instance.InputsBalanced.Count == 4)
                {
                    // +DIN1B
                    if (!Parsing("+DIN1B", Shared.SubArray(buffer, offset += 11, 11)))
                        return false;

                    // +DIN2B
                    if (!Parsing("+DIN2B", Shared.SubArray(buffer, offset += 11, 11)))
                        return false;

                    // +DIN3B
                    if (!Parsing("+DIN3B", Shared.SubArray(buffer, offset += 11, 11)))
                        return false;

                    // +DIN4B
                    if (!Parsing("+DIN4B", Shared.SubArray(buffer, offset += 11, 11)))
                        return false;
                }
                else
                    return false;

                // ContinualInputs
                if (!Parsing("ContinualInputs", Shared.SubArray(buffer, offset += 11, 1)))
                    return false;

                // ContinualInputsBalanced
                if (!Parsing("ContinualInputsBalanced", Shared.SubArray(buffer, offset += 1, 1)))
                    return false;

                // PGMOutputs
                if (!Parsing("PGMOutputs", Shared.SubArray(buffer, offset += 1, 1)))
                    return false;

                // APN
                if (!Parsing("APN", Shared.SubArray(buffer, offset += 1, 21)))
                    return false;

                // PAPPRJM
                if (!Parsing("PAPPRJM", Shared.SubArray(buffer, offset += 21, 16)))
                    return false;

                // PAPHESL
                if (!Parsing("PAPHESL", Shared.SubArray(buffer, offset += 16, 16)))
                    return false;

                // UDRZ
                if (!Parsing("UDRZ", Shared.SubArray(buffer, offset += 16, 1)))
                    return false;

                // TEST
                if (!Parsing("TEST", Shared.SubArray(buffer, offset += 1, 1)))
                    return false;

                // IDCISLO
                if (!Parsing("IDCISLO", Shared.SubArray(buffer, offset += 1, 4)))
                    return false;

                // MODIFIKACE
                if (!Parsing("MODIFIKACE", Shared.SubArray(buffer, offset += 4, 9)))
                    return false;

                // NoSendInfo
                if (!Parsing("NoSendInfo", Shared.SubArray(buffer, offset += 9, 1)))
                    return false;

                // HESLO
                if (!Parsing("HESLO", Shared.SubArray(buffer, offset += 1, 10)))
                    return false;

                // USEINTERNALMAC
                if (!Parsing("USEINTERNALMAC", Shared.SubArray(buffer, offset += 10, 1)))
                    return false;

                // MACADDRESS
                if (!Parsing("MACADDRESS", Shared.SubArray(buffer, offset += 1, 6)))
                    return false;

                // LANIPNET
                if (!Parsing("LANIPNET", Shared.SubArray(buffer, offset += 6, 4)))
                    return false;

                // LANNETMASK
                if (!Parsing("LANNETMASK", Shared.SubArray(buffer, offset += 4, 1)))
                    return false;

                // LANPORTNET
                if (!Parsing("LANPORTNET", Shared.SubArray(buffer, offset += 1, 2)))
                    return false;

                // LANDHCP
                if (!Parsing("LANDHCP", Shared.SubArray(buffer, offset += 2, 15)))
                    return false;

                // LANGATE
                if (!Parsing("LANGATE", Shared.SubArray(buffer, offset += 15, 4)))
                    return false;

                // LANIPPCO
                if (!Parsing("LANIPPCO", Shared.SubArray(buffer, offset += 4, 4)))
                    return false;

                // LANPORTPCO
                if (!Parsing("LANPORTPCO", Shared.SubArray(buffer, offset += 4, 2)))
                    return false;

                // LANWAIT
                if (!Parsing("LANWAIT", Shared.SubArray(buffer, offset += 2, 1)))
                    return false;

                // LANUDR
                if (!Parsing("LANUDR", Shared.SubArray(buffer, offset += 1, 1)))
                    return false;

                // LANZALUDRZ
                if (!Parsing("LANZALUDRZ", Shared.SubArray(buffer, offset += 1, 1)))
                    return false;

                // GPRSZALUDRZ
                if (!Parsing("GPRSZALUDRZ", Shared.SubArray(buffer, offset += 1, 1)))
                    return false;

                // SMSZALUDRZ
                if (!Parsing("SMSZALUDRZ", Shared.SubArray(buffer, offset += 1, 1)))
                    return false;

                // LANZTRATA
                if (!Parsing("LANZTRATA", Shared.SubArray(buffer, offset += 1, 1)))
                    return false;

                // CONTACTS
                if (SXS26new_2xConfiguration.Instance.Contacts != null && SXS26new_2xConfiguration.Instance.Contacts.Count == 8)
                {
                    // SMSEvents
                    if (!Parsing("SMSEvents", Shared.SubArray(buffer, offset += 1, 8)))
                        return false;

                    // SMSInputs
                    if (!Parsing("SMSInputs", Shared.SubArray(buffer, offset += 8, 8)))
                        return false;

                    // SMSInputsBalanced
                    if (!Parsing("SMSInputsBalanced", Shared.SubArray(buffer, offset += 8, 8)))
                        return false;

                    // SMSObjects
                    if (!Parsing("SMSObjects", Shared.SubArray(buffer, offset += 8, 8)))
                        return false;
                }
                else
                    return false;

                // CIDObjects
                if (!Parsing("CIDObjects", Shared.SubArray(buffer, offset += 8, 192)))
                    return false;

                // CIDCodes
                if (!Parsing("CIDCodes", Shared.SubArray(buffer, offset += 192, 560)))
                    return false;

                // CIDZones
                if (!Parsing("CIDZones", Shared.SubArray(buffer, offset += 560, 960)))
                    return false;

                // SENDSTAV
                if (!Parsing("SENDSTAV", Shared.SubArray(buffer, offset += 960, 1)))
                    return false;

                // EnabledInputsBalanced
                if (!Parsing("EnabledInputsBalanced", Shared.SubArray(buffer, offset += 1, 1)))
                    return false;

                // OutputsManaged
                if (!Parsing("OutputsManaged", Shared.SubArray(buffer, offset += 1, 1)))
                    return false;

                // TESTTLFLINE
                if (!Parsing("TESTTLFLINE", Shared.SubArray(buffer, offset += 1, 1)))
                    return false;
            }
            else
                return false;

            // True means every key up to TESTTLFLINE was accepted. Reading stops at byte 2134, so
            // the rest of a 2304-byte image, including the two checksum bytes, is not examined
            // here. Each failed check returns at once and leaves the fields parsed before it
            // stored on the singleton; nothing is rolled back. The count checks around each group
            // require Contacts, Outputs, Inputs and InputsBalanced to have been prepared with 8,
            // 2, 6 and 4 items before that group's slices are read.
            return true;
        }

        /// <summary>
        /// Creates the config data.
        /// </summary>
        /// <param name="configData"></param>
        /// <returns></returns>
        public static bool GetArrayConfiguration(bool insertSumAtTheEnd, out byte[] array)
        {
            // A new array starts all zero. Any field a writer skips (empty text, zero or negative
            // number, unset flag) therefore stays zero, as do bytes 2134 to 2301 after the last
            // field. The out parameter is assigned first, so callers receive this array even when
            // a writer fails and the method returns false.
            array = new byte[2304];

            // Plays the same role as offset in ParsingByteArray. It points at the start of the
            // field about to be written, is advanced by the previous field's width, and must
            // reproduce the parser's offsets exactly.
            int offcet = 0;

            // PIN
            if (!GetPIN(array, offcet))
                return false;

            // default input
            if (!GetDefaultInput(array, offcet += 8))
                return false;

            // IPADR1
            if (!GetIPADR1(array, offcet += 1))
                return false;

            // Cislo1
            if (!GetCislo1(array, offcet += 4))
                return false;

            // Contacts
            if (!GetContacts(array, offcet += 13, 0))
                return false;
            // The eight contact names take 13 bytes each, at 26, 39 and on up to 117, matching
            // CISLO2 to CISLO9 in the parser; poz selects Contacts[0] to Contacts[7].
            if (!GetContacts(array, offcet += 13, 1))
                return false;
            if (!GetContacts(array, offcet += 13, 2))
                return false;
            if (!GetContacts(array, offcet += 13, 3))
                return false;
            if (!GetContacts(array, offcet += 13, 4))
                return false;
            if (!GetContacts(array, offcet += 13, 5))
                return false;
            if (!GetContacts(array, offcet += 13, 6))
                return false;
            // The last contact slot at 117 ends at 130, where ADRESA1 follows.
            if (!GetContacts(array, offcet += 13, 7))
                return false;

            // ADRESA1
            if (!GetADRESA1(array, offcet += 13))
                return false;

            // SIT1
            if (!GetSIT1(array, offcet += 1))
                return false;

            // OBJEKT1
            if (!GetOBJECT1(array, offcet += 1))
                return false;

            // PGMInputs
            if (!GetPGMInputs(array, offcet += 2))
                return false;

            // PGMInputsBalanced
            if (!GetPGMInputsBalanced(array, offcet += 2))
                return false;

            // Outputs
            if (!GetOutputs(array, offcet += 2, 0))
                return false;
            // Second output name at 149. Each name slot is 11 bytes, and only Outputs[0] and
            // Outputs[1] have slots in this layout.
            if (!GetOutputs(array, offcet += 11, 1))
                return false;

            // Inputs
            if (!GetInputs(array, offcet += 11, 0))
                return false;

            // Five input names are written, at 160, 171, 182, 193 and 204, although the parser
            // requires Inputs to hold six items; Inputs[5] has no name slot.
            if (!GetInputs(array, offcet += 11, 1))
                return false;

            if (!GetInputs(array, offcet += 11, 2))
                return false;

            if (!GetInputs(array, offcet += 11, 3))
                return false;

            if (!GetInputs(array, offcet += 11, 4))
                return false;

            // InputsBalanced
            if (!GetInputsBalanced(array, offcet += 11, 0))
                return false;

            // Balanced input names occupy 215, 226, 237 and 248, 11 bytes each, and are read back
            // under +DIN1B to +DIN4B.
            if (!GetInputsBalanced(array, offcet += 11, 1))
                return false;

            if (!GetInputsBalanced(array, offcet += 11, 2))
                return false;

            // The last balanced name ends at 259, the position of the ContinualInputs bitmap.
            if (!GetInputsBalanced(array, offcet += 11, 3))
                return false;

            // ContinualInputs
            if (!GetContinualInputs(array, offcet += 11))
                return false;

            // ContinualInputsBalanced
            if (!GetContinualInputsBalanced(array, offcet += 1))
                return false;

            // PGMOutputs
            if (!GetPGMOutputs(array, offcet += 1))
                return false;

            // APN
            if (!GetAPN(array, offcet += 1))
                return false;

            // PAPPRJM
            if (!GetPAPPRJM(array, offcet += 21))
                return false;

            // PAPHESL
            if (!GetPAPHESL(array, offcet += 16))
                return false;

            // UDRZ
            if (!GetUDRZ(array, offcet += 16))
                return false;

            // TEST
            if (!GetTEST(array, offcet += 1))
                return false;

            // IDCISLO
            if (!GetIDCISLO(array, offcet += 1))
                return false;

            // Modification
            if (!GetModification(array, offcet += 4))
                return false;

            // NoSendInfo
            if (!GetNoSendInfo(array, offcet += 9))
                return false;

            // HESLO
            if (!GetHESLO(array, offcet += 1))
                return false;

            // UseInternalMAC
            if (!GetUSEINTERNALMAC(array, offcet += 10))
                return false;

            // MACADRESS
            if (!GetMACADDRESS(array, offcet += 1))
                return false;

            // IPNET
            if (!GetIPNET(array, offcet += 6))
                return false;

            // Netmask
            if (!GetNetMask(array, offcet += 4))
                return false;

            // PortNet
            if (!GetPortNet(array, offcet += 1))
                return false;

            // DHCP
            if (!GetDHCP(array, offcet += 2))
                return false;

            // LanGate
            if (!GetLanGate(array, offcet += 15))
                return false;

            // IpPco
            if (!GetIpPCO(array, offcet += 4))
                return false;

            // PortPCO
            if (!GetPortPCO(array, offcet += 4))
                return false;

            // LanWait
            if (!GetLanWait(array, offcet += 2))
                return false;

            // LanUdrz
            if (!GetLanUdrz(array, offcet += 1))
                return false;

            // LanZalUdrz
            if (!GetLanZalUdrz(array, offcet += 1))
                return false;

            // GPRSZalUdrz
            if (!GetGPRSZalUdrz(array, offcet += 1))
                return false;

            // SMSStalUdrz
            if (!GetSMSZalUdrz(array, offcet += 1))
                return false;

            // LanZtrat
            if (!GetLanZtrat(array, offcet += 1))
                return false;

            // SMSEvents
            if (!GetSMSEvents(array, offcet += 1))
                return false;

            // SMSInputs
            if (!GetSMSInputs(array, offcet += 8))
                return false;

            // SMSInputsBalanced
            if (!GetSMSInputsBalanced(array, offcet += 8))
                return false;

            // SMSInputsObjects
            if (!GetSMSObjects(array, offcet += 8))
                return false;

            // CIDObj
            if (!GetCIDObj(array, offcet += 8, 0))
                return false;
            // Eight object records of 24 bytes start at 418 and continue at 442, 466 and on up to
            // 586, together the 192 bytes the parser reads as CIDObjects.
            if (!GetCIDObj(array, offcet += 24, 1))
                return false;
            if (!GetCIDObj(array, offcet += 24, 2))
                return false;
            if (!GetCIDObj(array, offcet += 24, 3))
                return false;
            if (!GetCIDObj(array, offcet += 24, 4))
                return false;
            if (!GetCIDObj(array, offcet += 24, 5))
                return false;
            if (!GetCIDObj(array, offcet += 24, 6))
                return false;
            // Record 7 at 586 ends at 610, where the code table begins.
            if (!GetCIDObj(array, offcet += 24, 7))
                return false;

            // CIDCodes
            if (!GetCIDCodes(array, offcet += 24, 0))
                return false;

            // The first code record was written at 610, advanced by the object width 24. The
            // remaining 39 advance by the code width 14, so record 39 lands at 1156, and the 40
            // records fill 560 bytes up to 1170.
            for (int i = 1; i < 40; i++)
                if (!GetCIDCodes(array, offcet += 14, i))
                    return false;
            // CIDZazony
            bool result = true;

            // Zone records are 20 bytes. Each pass first checks the result of the zone written in
            // the previous pass and returns false if it failed.
            for (int i = 0; i < 48; i++)
            {
                if (!result)
                    return false;

                // The first zone advances by 14, the width of the last code record at 1156,
                // landing at 1170. Later zones advance by 20, so zone 47 sits at 2110 and SENDSTAV
                // follows at 2130.
                if (i == 0)
                    result = GetCIDZones(array, offcet += 14, i);
                else
                    result = GetCIDZones(array, offcet += 20, i);
            }

            // SendSTAV
            if (!GetSendStav(array, offcet += 20))
                return false;

            // EnabledInputsBalanced
            if (!GetContinualInputsEnabled(array, offcet += 1))
                return false;

            // OutputsManaged
            if (!GetOutputsManaged(array, offcet += 1))
                return false;

            // TESTTLLINE
            if (!GetTESTTLFLINE(array, offcet += 1))
                return false;

            // With insertSumAtTheEnd false the last two bytes stay zero; SaveConfiguration passes
            // true.
            if (insertSumAtTheEnd)
            {
                // The sum covers bytes 0 to 2301. As a short, each += wraps in the default
                // unchecked context, so the result is the byte total modulo 65536 as a signed
                // 16-bit pattern. For example, 2302 bytes of 0xFF total 587010, which wraps to
                // 0xF502, a negative short.
                short sum = 0;

                for (int i = 0; i < array.Length - 2; i++)
                    sum += array[i];

                // Low byte first: for a total of 300 (0x012C) this stores 0x2C here and 0x01 in
                // the final byte.
                array[array.Length - 2] = (byte)(sum & 0xff);
                // Shifting a negative short sign-extends, but masking with 0xff keeps just bits 8
                // to 15 of the 16-bit pattern, so 0xF502 still yields 0xF5.
                array[array.Length - 1] = (byte)(sum >> 8 & 0xff);

            }

            return true;
        }

        /// <summary>
        /// Parsings the specified byte array.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="data">The data.</param>
        /// <returns></returns>
        private static bool Parsing(string key, byte[] data)
        {
            // ret turns false only in the default branch; every other rejection returns false
            // directly from its case. The name and SMS cases index the lists without their own
            // count check because ParsingByteArray has already checked the count before passing
            // those keys.
            bool ret = true;

            // Dispatch is by exact, case-sensitive key text, so the labels passed from
            // ParsingByteArray must match these cases character for character; an unknown key
            // falls to default and fails the whole load.
            switch (key)
            {
                // Programovatelne vstupy vystup1
                case "PGMInputs":
                    // Two bytes: set bits in the first byte give ProgramOutput 1, set bits in the
                    // second give ProgramOutput 2.
                    if (data.Length == 2)
                    {
                        if (SXS26new_2xConfiguration.Instance.Inputs != null && SXS26new_2xConfiguration.Instance.Inputs.Count == 6)
                        {
                            string hex = Shared.ByteToHexString(new byte[] { data[0] });
                            string binary = Shared.HexToBinary(hex);

                            string hex2 = Shared.ByteToHexString(new byte[] { data[1] });
                            string binary2 = Shared.HexToBinary(hex2);

                            if (!string.IsNullOrEmpty(binary) && binary.Length > 0)
                            {
                                // Short bit strings are left-padded to five characters. Position i
                                // then maps to Inputs[Count-2-i], that is Inputs[4-i], so the
                                // rightmost, least significant bit belongs to Inputs[0] and
                                // Inputs[5] is never touched. For "00101", Inputs[2] and Inputs[0]
                                // get ProgramOutput 1.
                                if (binary.Length < 5)
                                    binary = binary.PadLeft(5, '0');

                                for (int i = 0; i < binary.Length; i++)
                                {
                                    if (binary[i] == '1')
                                    {
                                        // Only set bits assign a value; a clear bit leaves that
                                        // input's existing ProgramOutput as it was.
                                        SXS26new_2xConfiguration.Instance.Inputs[SXS26new_2xConfiguration.Instance.Inputs.Count - 2 - i].ProgramOutput = 1;
                                    }
                                }
                            }

                            if (!string.IsNullOrEmpty(binary2) && binary2.Length > 0)
                            {
                                if (binary2.Length < 5)
                                    binary2 = binary2.PadLeft(5, '0');

                                for (int i = 0; i < binary2.Length; i++)
                                {
                                    if (binary2[i] == '1')
                                    {
                                        // The second byte is applied after the first, so an input
                                        // whose bit is set in both bytes ends with ProgramOutput
                                        // 2. GetPGMInputs writes the inverse, one bit per
                                        // Inputs[0] to Inputs[4] in each byte.
                                        SXS26new_2xConfiguration.Instance.Inputs[SXS26new_2xConfiguration.Instance.Inputs.Count - 2 - i].ProgramOutput = 2;
                                    }
                                }
                            }
                        }
                        else
                            return false;
                    }
                    else
                        return false;
                    break;
                case "PGMInputsBalanced":
                    if (data.Length == 2)
                    {
                        // Same scheme for the four balanced inputs: bits are padded to four
                        // characters and position i maps to InputsBalanced[3-i], so "0110" marks
                        // InputsBalanced[2] and InputsBalanced[1].
                        if (SXS26new_2xConfiguration.Instance.InputsBalanced != null && SXS26new_2xConfiguration.Instance.InputsBalanced.Count == 4)
                        {
                            string hex = Shared.ByteToHexString(new byte[] { data[0] });
                            string binary = Shared.HexToBinary(hex);

                            string hex2 = Shared.ByteToHexString(new byte[] { data[1] });
                            string binary2 = Shared.HexToBinary(hex2);

                            if (!string.IsNullOrEmpty(binary) && binary.Length > 0)
                            {
                                if (binary.Length < 4)
                                    binary = binary.PadLeft(4, '0');

                                for (int i = 0; i < binary.Length; i++)
                                {
                                    if (binary[i] == '1')
                                    {
                                        // As with PGMInputs, clear bits leave ProgramOutput
                                        // unchanged, and the second byte overrides the first for
                                        // the same input.
                                        SXS26new_2xConfiguration.Instance.InputsBalanced[SXS26new_2xConfiguration.Instance.InputsBalanced.Count - 1 - i].ProgramOutput = 1;
                                    }
                                }
                            }

                            if (!string.IsNullOrEmpty(binary2) && binary2.Length > 0)
                            {
                                if (binary2.Length < 4)
                                    binary2 = binary2.PadLeft(4, '0');

                                for (int i = 0; i < binary2.Length; i++)
                                {
                                    if (binary2[i] == '1')
                                    {
                                        SXS26new_2xConfiguration.Instance.InputsBalanced[SXS26new_2xConfiguration.Instance.InputsBalanced.Count - 1 - i].ProgramOutput = 2;
                                    }
                                }
                            }
                        }
                        else
                            return false;
                    }
                    else
                        return false;
                    break;
                case "ContinualInputs":
                    if (data.Length == 1)
                    {
                        // Unlike the PGM cases, every position scanned is assigned, so both set
                        // and clear bits apply. Position i sets IsContinual on Inputs[4-i]:
                        // "00011" makes Inputs[0] and Inputs[1] continual and clears Inputs[2] to
                        // Inputs[4].
                        if (SXS26new_2xConfiguration.Instance.Inputs != null && SXS26new_2xConfiguration.Instance.Inputs.Count == 6)
                        {
                            string hex = Shared.ByteToHexString(new byte[] { data[0] });
                            string binary = Shared.HexToBinary(hex);

                            if (!string.IsNullOrEmpty(binary) && binary.Length > 0)
                            {
                                if (binary.Length < 5)
                                    binary = binary.PadLeft(5, '0');

                                for (int i = 0; i < binary.Length; i++)
                                {
                                    if (binary[i] == '1')
                                        SXS26new_2xConfiguration.Instance.Inputs[SXS26new_2xConfiguration.Instance.Inputs.Count - 2 - i].IsContinual = true;
                                    else
                                        SXS26new_2xConfiguration.Instance.Inputs[SXS26new_2xConfiguration.Instance.Inputs.Count - 2 - i].IsContinual = false;
                                }
                            }
                        }
                        else
                            return false;
                    }
                    else
                        return false;
                    break;
                case "ContinualInputsBalanced":
                    if (data.Length == 1)
                    {
                        // Four balanced inputs, with position i mapping to InputsBalanced[3-i].
                        // Both true and false are assigned, so the byte replaces the previous
                        // flags for every position scanned.
                        if (SXS26new_2xConfiguration.Instance.InputsBalanced != null && SXS26new_2xConfiguration.Instance.InputsBalanced.Count == 4)
                        {
                            string hex = Shared.ByteToHexString(new byte[] { data[0] });
                            string binary = Shared.HexToBinary(hex);

                            if (!string.IsNullOrEmpty(binary) && binary.Length > 0)
                            {
                                if (binary.Length < 4)
                                    binary = binary.PadLeft(4, '0');

                                for (int i = 0; i < binary.Length; i++)
                                {
                                    if (binary[i] == '1')
                                        SXS26new_2xConfiguration.Instance.InputsBalanced[SXS26new_2xConfiguration.Instance.InputsBalanced.Count - 1 - i].IsContinual = true;
                                    else
                                        SXS26new_2xConfiguration.Instance.InputsBalanced[SXS26new_2xConfiguration.Instance.InputsBalanced.Count - 1 - i].IsContinual = false;
                                }
                            }
                        }
                        else
                            return false;
                    }
                    else
                        return false;
                    break;
                case "EnabledInputsBalanced":
                    if (data.Length == 1)
                    {
                        // IsEnabled uses the same four-bit layout as ContinualInputsBalanced and
                        // is written by GetContinualInputsEnabled; "1001" enables
                        // InputsBalanced[3] and InputsBalanced[0] and disables the other two.
                        if (SXS26new_2xConfiguration.Instance.InputsBalanced != null && SXS26new_2xConfiguration.Instance.InputsBalanced.Count == 4)
                        {
                            string hex = Shared.ByteToHexString(new byte[] { data[0] });
                            string binary = Shared.HexToBinary(hex);

                            if (!string.IsNullOrEmpty(binary) && binary.Length > 0)
                            {
                                if (binary.Length < 4)
                                    binary = binary.PadLeft(4, '0');

                                for (int i = 0; i < binary.Length; i++)
                                {
                                    if (binary[i] == '1')
                                        SXS26new_2xConfiguration.Instance.InputsBalanced[SXS26new_2xConfiguration.Instance.InputsBalanced.Count - 1 - i].IsEnabled = true;
                                    else
                                        SXS26new_2xConfiguration.Instance.InputsBalanced[SXS26new_2xConfiguration.Instance.InputsBalanced.Count - 1 - i].IsEnabled = false;
                                }
                            }
                        }
                        else
                            return false;
                    }
                    else
                        return false;
                    break;
                // Vychozi stav vstupu 1
                case "DefaultInput":
                    if (data.Length == 1)
                    {
                        // vstupy
                        if (SXS26new_2xConfiguration.Instance.Inputs != null && SXS26new_2xConfiguration.Instance.Inputs.Count == 6)
                        {
                            string hex = Shared.ByteToHexString(new byte[] { data[0] });
                            string binary = Shared.HexToBinary(hex);

                            if (!string.IsNullOrEmpty(binary) && binary.Length > 0)
                            {
                                // A value that converts to the single digit "0" is accepted and
                                // changes nothing. Otherwise the bit string must be exactly six
                                // characters, because GetDefaultInput prefixes a 1 marker to the
                                // five state bits, which fixes the digit count at six whatever the
                                // states are.
                                if (binary.Length == 1 && binary == "0")
                                    break;
                                else if (binary.Length != 6)
                                    return false;

                                // j walks from the last character down to index 1, skipping the
                                // marker at index 0, while i counts inputs 0 to 4. For "100101",
                                // Inputs[0] and Inputs[2] get State 1. Clear bits leave State
                                // untouched.
                                int i = 0;
                                for (int j = 5; j > 0; j--)
                                {
                                    if (binary[j] == '1')
                                    {
                                        SXS26new_2xConfiguration.Instance.Inputs[i].State = 1;
                                    }

                                    i++;
                                }
                            }
                            else
                                return false;
                        }
                        else
                            return false;
                    }
                    else
                        return false;
                    break;
                case "PGMOutputs":
                    if (data.Length == 1)
                    {
                        // vystupy
                        if (SXS26new_2xConfiguration.Instance.Outputs != null && SXS26new_2xConfiguration.Instance.Outputs.Count == 2)
                        {
                            string hex = Shared.ByteToHexString(new byte[] { data[0] });
                            string binary = Shared.HexToBinary(hex);

                            if (!string.IsNullOrEmpty(binary) && binary.Length > 0)
                            {
                                // Six bits describe two outputs, padded to six characters. From
                                // the left, positions 0 to 5 mean Outputs[1] state 2, Outputs[0]
                                // state 2, Outputs[1] state 1, Outputs[0] state 1, Outputs[1]
                                // state 0 and Outputs[0] state 0, mirroring the order
                                // GetPGMOutputs builds.
                                if (binary.Length < 6)
                                    binary = binary.PadLeft(6, '0');

                                for (int i = 0; i < binary.Length; i++)
                                {
                                    if (binary[i] == '1')
                                    {
                                        // When several bits for one output are set, the later
                                        // position wins, because each assignment overwrites the
                                        // one before. "000110" sets Outputs[0] to 1 and Outputs[1]
                                        // to 0. Clear bits assign nothing.
                                        if (i == 0)
                                            SXS26new_2xConfiguration.Instance.Outputs[1].State = 2;
                                        else if (i == 1)
                                            SXS26new_2xConfiguration.Instance.Outputs[0].State = 2;
                                        else if (i == 2)
                                            SXS26new_2xConfiguration.Instance.Outputs[1].State = 1;
                                        else if (i == 3)
                                            SXS26new_2xConfiguration.Instance.Outputs[0].State = 1;
                                        else if (i == 4)
                                            SXS26new_2xConfiguration.Instance.Outputs[1].State = 0;
                                        else if (i == 5)
                                            SXS26new_2xConfiguration.Instance.Outputs[0].State = 0;
                                    }
                                }
                            }
                        }
                        else
                            return false;
                    }
                    else
                        return false;
                    break;
                case "SMSEvents":
                    // Eight bytes, one per contact in list order, each a bitmap of SMS event
                    // choices; the contact count was checked by ParsingByteArray before this key
                    // is passed.
                    if (data.Length == 8)
                    {
                        for (int i = 0; i < data.Length; i++)
                        {
                            string hex = Shared.ByteToHexString(new byte[] { data[i] });
                            string binary = Shared.HexToBinary(hex);

                            if (!string.IsNullOrEmpty(binary) && binary.Length > 0)
                            {
                                if (binary.Length < 3)
                                    binary = binary.PadLeft(3, '0');

                                // The bitmap becomes a string of digits. Scanning from the
                                // rightmost character with k starting at 1, each set bit appends
                                // k, so "101" yields "13". GetSMSEvents turns such digit strings
                                // back into the same bits.
                                string selected = string.Empty;
                                int k = 1;
                                for (int j = binary.Length - 1; j >= 0; j--)
                                {
                                    if (binary[j] == '1')
                                        selected += k.ToString();
                                    k++;
                                }
                                // Assigned whenever the bit string is non-empty, so a byte with no
                                // set bits stores an empty selection and replaces the previous
                                // one.
                                SXS26new_2xConfiguration.Instance.Contacts[i].SelectedSMS = selected;
                            }
                        }
                    }
                    else
                        return false;
                    break;
                case "SMSInputs":
                    // Same per-contact digit scheme, padded to at least five bits; "01010" gives
                    // SelectedInputs "24".
                    if (data.Length == 8)
                    {
                        for (int i = 0; i < data.Length; i++)
                        {
                            string hex = Shared.ByteToHexString(new byte[] { data[i] });
                            string binary = Shared.HexToBinary(hex);

                            if (!string.IsNullOrEmpty(binary) && binary.Length > 0)
                            {
                                if (binary.Length < 5)
                                    binary = binary.PadLeft(5, '0');

                                string selected = string.Empty;
                                int k = 1;
                                for (int j = binary.Length - 1; j >= 0; j--)
                                {
                                    if (binary[j] == '1')
                                        selected += k.ToString();
                                    k++;
                                }
                                SXS26new_2xConfiguration.Instance.Contacts[i].SelectedInputs = selected;
                            }
                        }
                    }
                    else
                        return false;
                    break;
                case "SMSInputsBalanced":
                    // Balanced-input selection per contact, padded to at least four bits; "1100"
                    // yields "34".
                    if (data.Length == 8)
                    {
                        for (int i = 0; i < data.Length; i++)
                        {
                            string hex = Shared.ByteToHexString(new byte[] { data[i] });
                            string binary = Shared.HexToBinary(hex);

                            if (!string.IsNullOrEmpty(binary) && binary.Length > 0)
                            {
                                if (binary.Length < 4)
                                    binary = binary.PadLeft(4, '0');

                                string selected = string.Empty;
                                int k = 1;
                                for (int j = binary.Length - 1; j >= 0; j--)
                                {
                                    if (binary[j] == '1')
                                        selected += k.ToString();
                                    k++;
                                }
                                SXS26new_2xConfiguration.Instance.Contacts[i].SelectedInputsBalanced = selected;
                            }
                        }
                    }
                    else
                        return false;
                    break;
                case "SMSObjects":
                    // Object selection per contact, padded to at least four bits. k grows with
                    // every character scanned, so longer bit strings yield higher digits:
                    // "10000001" gives "18", the inverse of GetSMSObjects.
                    if (data.Length == 8)
                    {
                        for (int i = 0; i < data.Length; i++)
                        {
                            string hex = Shared.ByteToHexString(new byte[] { data[i] });
                            string binary = Shared.HexToBinary(hex);

                            if (!string.IsNullOrEmpty(binary) && binary.Length > 0)
                            {
                                if (binary.Length < 4)
                                    binary = binary.PadLeft(4, '0');

                                string selected = string.Empty;
                                int k = 1;
                                for (int j = binary.Length - 1; j >= 0; j--)
                                {
                                    if (binary[j] == '1')
                                        selected += k.ToString();
                                    k++;
                                }
                                SXS26new_2xConfiguration.Instance.Contacts[i].SelectedObjects = selected;
                            }
                        }
                    }
                    else
                        return false;
                    break;
                case "CIDObjects":
                    // 192 bytes hold eight 24-byte object records; the i == 0 branch reads the
                    // same slice as the general i * 24 formula.
                    if (data.Length == 192)
                    {
                        if (SXS26new_2xConfiguration.Instance.Objects != null && SXS26new_2xConfiguration.Instance.Objects.Count == 8)
                        {
                            string str = string.Empty;

                            for (int i = 0; i < 8; i++)
                            {
                                if (i == 0)
                                    str = Shared.ConvertToCharFromByteArray(Shared.SubArray(data, 0, 24));
                                else
                                    str = Shared.ConvertToCharFromByteArray(Shared.SubArray(data, i * 24, 24));

                                if (!string.IsNullOrEmpty(str))
                                {
                                    // An empty decoded record leaves the object unchanged. Text
                                    // longer than four characters is split into a four-character
                                    // CID and the rest as the name, and the CID must pass
                                    // IsValidCodeHex or the whole load fails; "1234Garage" splits
                                    // into "1234" and "Garage". One to four characters become the
                                    // CID alone, with an empty name.
                                    if (str.Length > 4)
                                    {
                                        if (Shared.IsValidCodeHex(str.Substring(0, 4)))
                                        {
                                            SXS26new_2xConfiguration.Instance.Objects[i].CID = str.Substring(0, 4);
                                            SXS26new_2xConfiguration.Instance.Objects[i].Name = str.Substring(4, str.Length - 4);
                                        }
                                        else
                                            return false;
                                    }
                                    else
                                    {
                                        SXS26new_2xConfiguration.Instance.Objects[i].CID = str;
                                        SXS26new_2xConfiguration.Instance.Objects[i].Name = string.Empty;
                                    }
                                }
                            }
                        }
                        else
                            return false;
                    }
                    else
                        return false;
                    break;
                case "CIDCodes":
                    if (data.Length == 560)
                    {
                        if (SXS26new_2xConfiguration.Instance.Codes != null && SXS26new_2xConfiguration.Instance.Codes.Count == 40)
                        {
                            string str = string.Empty;
                            for (int i = 0; i < 40; i++)
                            {
                                if (i == 0)
                                    str = Shared.ConvertToCharFromByteArray(Shared.SubArray(data, 0, 14));
                                else
                                    str = Shared.ConvertToCharFromByteArray(Shared.SubArray(data, i * 14, 14));

                                // Forty 14-byte code records fill 560 bytes, read at i * 14.
                                // Unlike CIDObjects, a prefix that fails IsValidCode only skips
                                // that record and leaves it as it was; the load goes on.
                                if (!string.IsNullOrEmpty(str))
                                {
                                    if (str.Length > 4)
                                    {
                                        if (Shared.IsValidCode(str.Substring(0, 4)))
                                        {
                                            // Split like the object records: "1234Door", if the
                                            // prefix passes, gives CID "1234" and description
                                            // "Door".
                                            SXS26new_2xConfiguration.Instance.Codes[i].CID = str.Substring(0, 4);
                                            SXS26new_2xConfiguration.Instance.Codes[i].Description = str.Substring(4, str.Length - 4);
                                        }
                                    }
                                    else
                                    {
                                        SXS26new_2xConfiguration.Instance.Codes[i].CID = str;
                                        SXS26new_2xConfiguration.Instance.Codes[i].Description = string.Empty;
                                    }
                                }
                            }
                        }
                        else
                            return false;
                    }
                    else
                        return false;
                    break;
                case "CIDZones":
                    if (data.Length == 960)
                    {
                        if (SXS26new_2xConfiguration.Instance.Zones != null && SXS26new_2xConfiguration.Instance.Zones.Count == 48)
                        {
                            string str = string.Empty;
                            for (int i = 0; i < 48; i++)
                            {
                                str = string.Empty;
                                if (i == 0)
                                    str = Shared.ConvertToCharFromByteArray(Shared.SubArray(data, 0, 20));
                                else
                                    str = Shared.ConvertToCharFromByteArray(Shared.SubArray(data, i * 20, 20));

                                // 48 zone records of 20 bytes at i * 20. Descriptions are trimmed
                                // of surrounding white space, and an empty record leaves the
                                // zone's description unchanged.
                                if (!string.IsNullOrEmpty(str))
                                {
                                    SXS26new_2xConfiguration.Instance.Zones[i].Description = str.Trim();
                                }
                            }
                        }
                        else
                            return false;
                    }
                    else
                        return false;
                    break;
                case "MODIFIKACE":
                    // Nine one-character flags. Each byte is decoded to text and parsed as an int;
                    // a byte that does not parse is skipped, while a parsed value is checked by
                    // its position.
                    if (data.Length == 9)
                    {
                        int res = 0;
                        for (int i = 0; i < data.Length; i++)
                        {
                            if (int.TryParse(Shared.ConvertToCharFromByteArray(new byte[] { data[i] }), out res))
                            {
                                switch (i)
                                {
                                    case 0:
                                        // Position 0 must be 9 or the load fails. This break
                                        // leaves only the inner switch, so the loop goes on with
                                        // the next byte.
                                        if (res == 9)
                                            break;
                                        else
                                            return false;
                                    case 1:
                                        // Positions 1 to 3 only ever set their flags to true; a 0
                                        // leaves an earlier true in place.
                                        if (res == 1)
                                            SXS26new_2xConfiguration.Instance.EZS = true;
                                        break;
                                    case 2:
                                        if (res == 1)
                                            SXS26new_2xConfiguration.Instance.CRYPTED = true;
                                        break;
                                    case 3:
                                        if (res == 1)
                                            SXS26new_2xConfiguration.Instance.CENTRAL = true;
                                        break;
                                    case 4:
                                        // Positions 4 to 7 take values 0 to 3 for backup path 2,
                                        // backup path 1, main path and connection, in that order;
                                        // 4 or more fails the load. "910000123" gives EZS true,
                                        // both backups 0, main path 1 and connection 2, and the
                                        // last character falls to default.
                                        if (res >= 0 && res < 4)
                                            SXS26new_2xConfiguration.Instance.SelectedPathBackup2 = res;
                                        else
                                            return false;
                                        break;
                                    case 5:
                                        if (res >= 0 && res < 4)
                                            SXS26new_2xConfiguration.Instance.SelectedPathBackup1 = res;
                                        else
                                            return false;
                                        break;
                                    case 6:
                                        if (res >= 0 && res < 4)
                                            SXS26new_2xConfiguration.Instance.SelectedPathMain = res;
                                        else
                                            return false;
                                        break;
                                    case 7:
                                        if (res >= 0 && res < 4)
                                            SXS26new_2xConfiguration.Instance.SelectedConnection = res;
                                        else
                                            return false;
                                        break;
                                    default:
                                        break;
                                }
                            }
                        }
                    }
                    else
                        return false;
                    break;
                case "HESLO":
                    if (data.Length == 10)
                    {
                        // Ten bytes of text, trimmed before storing.
                        string str = Shared.ConvertToCharFromByteArray(data).Trim();
                        
                        SXS26new_2xConfiguration.Instance.HESLO = str;
                    }
                    else
                        return false;
                    break;
                case "PIN":
                    if (data.Length == 8)
                    {
                        int i = 0;
                        // The eight bytes are decoded as text and parsed as an int. If parsing
                        // fails, PIN keeps its previous value and the case still succeeds. GetPIN
                        // writes the PIN's decimal digits at offset 0, so PIN 1234 fills four
                        // bytes and the other four stay zero.
                        if (int.TryParse(Shared.ConvertToCharFromByteArray(data), out i))
                        {
                            SXS26new_2xConfiguration.Instance.PIN = i;
                        }
                    }
                    else
                        return false;
                    break;
                case "USEINTERNALMAC":
                    // No length check here; the slice passed for this key is one byte, and only
                    // the value 1 counts as true.
                    SXS26new_2xConfiguration.Instance.USEINTERNALMAC = data[0] == 1;
                    break;
                case "MACADDRESS":
                    // The six bytes become one hex string without separators, which GetMACADDRESS
                    // converts back after padding to twelve digits. A null result fails the load.
                    String macHex = Shared.ByteToHexString(data);
                    if (macHex != null)
                    {
                        SXS26new_2xConfiguration.Instance.MACADDRESS = macHex;
                    }
                    else
                        return false;
                    break;
                case "LANIPNET":
                    IPAddress ip = null;
                    // The four bytes are rendered as dotted decimal and checked with
                    // IPAddress.TryParse. On failure ip stays null and the load fails. GetIPNET
                    // writes back one byte per octet.
                    IPAddress.TryParse(Shared.ConvertToDecFromByteArray(data, true), out ip);

                    if (ip != null)
                        SXS26new_2xConfiguration.Instance.LANIPNET = ip.ToString();
                    else
                        return false;
                    break;
                case "LANPORTNET":
                    if (data.Length == 2)
                    {
                        // Little-endian, first byte low: 0x50, 0x1F gives 0x1F50, which is 8016,
                        // and GetPortNet writes it back in the same order.
                        SXS26new_2xConfiguration.Instance.LANPORTNET = (256 * data[1]) + data[0];
                    }
                    else
                        return false;
                    break;
                case "LANDHCP":
                    if (data.Length == 15)
                    {
                        SXS26new_2xConfiguration.Instance.LANDHCP = Shared.ConvertToCharFromByteArray(data);
                    }
                    else
                        return false;
                    break;
                case "LANIPPCO":
                    IPAddress ip2 = null;
                    IPAddress.TryParse(Shared.ConvertToDecFromByteArray(data, true), out ip2);
                    if (ip2 != null)
                        SXS26new_2xConfiguration.Instance.LANIPPCO = ip2.ToString();
                    else
                        return false;
                    break;
                case "LANPORTPCO":
                    if (data.Length == 2)
                    {
                        // Same little-endian pair as LANPORTNET, mirrored by GetPortPCO.
                        SXS26new_2xConfiguration.Instance.LANPORTPCO = (256 * data[1]) + data[0];
                    }
                    else
                        return false;
                    break;
                case "LANUDR":
                    int lu = 0;
                    // Single-byte counters are read as decimal text and parsed as an int, and a
                    // parse failure fails the load. The matching writers store only the low byte
                    // of a positive value, so values above 255 do not survive a save and load.
                    if (data.Length == 1 && int.TryParse(Shared.ConvertToDecFromByteArray(data), out lu))
                    {
                        SXS26new_2xConfiguration.Instance.LANUDR = lu;
                    }
                    else
                        return false;
                    break;
                case "LANGATE":
                    IPAddress ip3 = null;
                    IPAddress.TryParse(Shared.ConvertToDecFromByteArray(data, true), out ip3);
                    if (ip3 != null)
                        SXS26new_2xConfiguration.Instance.LANGATE = ip3.ToString();
                    else
                        return false;
                    break;
                case "LANWAIT":
                    int lw = 0;
                    if (data.Length == 1 && int.TryParse(Shared.ConvertToDecFromByteArray(data), out lw))
                    {
                        SXS26new_2xConfiguration.Instance.LANWAIT = lw;
                    }
                    else
                        return false;
                    break;
                case "LANZALUDRZ":
                    int lz = 0;
                    if (data.Length == 1 && int.TryParse(Shared.ConvertToDecFromByteArray(data), out lz))
                    {
                        SXS26new_2xConfiguration.Instance.LANZALUDRZ = lz;
                    }
                    else
                        return false;
                    break;
                case "IDCISLO":
                    if (data.Length == 4)
                    {
                        SXS26new_2xConfiguration.Instance.IDCISLO = Shared.ConvertToCharFromByteArray(data);
                    }
                    else
                        return false;
                    break;
                case "LANNETMASK":
                    byte mask = 0;
                    // The parsed byte is cast directly to Enums.SubnetMaskEnum; GetNetMask writes
                    // the enum's low byte back.
                    if (data.Length == 1 && byte.TryParse(Shared.ConvertToDecFromByteArray(data), out mask))
                    {
                        SXS26new_2xConfiguration.Instance.LANNETMASK = (Enums.SubnetMaskEnum)mask;
                    }
                    else
                        return false;
                    break;
                case "LANZTRATA":
                    int zt = 0;
                    if (data.Length == 1 && int.TryParse(Shared.ConvertToDecFromByteArray(data), out zt))
                    {
                        SXS26new_2xConfiguration.Instance.LANZTRATA = zt;
                    }
                    else
                        return false;
                    break;
                case "APN":
                    // The slice is the full 21-byte field, and the decoded text is stored with no
                    // Trim call here, unlike HESLO.
                    if (data.Length <= 21)
                    {
                        SXS26new_2xConfiguration.Instance.APN = Shared.ConvertToCharFromByteArray(data);
                    }
                    else
                        return false;
                    break;
                case "IPADR1":
                    IPAddress ip4 = null;
                    IPAddress.TryParse(Shared.ConvertToDecFromByteArray(data, true), out ip4);
                    if (ip4 != null)
                        SXS26new_2xConfiguration.Instance.IPADR1 = ip4.ToString();
                    else
                        return false;
                    break;
                case "OBJEKT1":
                    if (data.Length == 2)
                    {
                        // Two-byte number, little-endian: 0x39, 0x30 gives 0x3039, which is 12345.
                        SXS26new_2xConfiguration.Instance.OBJEKT1 = (256 * data[1]) + data[0];
                    }
                    else
                        return false;
                    break;
                case "UDRZ":
                    int ud = 0;
                    if (data.Length == 1 && int.TryParse(Shared.ConvertToDecFromByteArray(data), out ud))
                    {
                        SXS26new_2xConfiguration.Instance.UDRZ = ud;
                    }
                    else
                        return false;
                    break;
                case "GPRSZALUDRZ":
                    int gz = 0;
                    if (data.Length == 1 && int.TryParse(Shared.ConvertToDecFromByteArray(data), out gz))
                    {
                        SXS26new_2xConfiguration.Instance.GPRSZALUDRZ = gz;
                    }
                    else
                        return false;
                    break;
		// CISLO1 is a single 13-byte text field at offset 13, stored separately from the contact
		// list that CISLO2 to CISLO9 fill.
		case "CISLO1":
                    if (data.Length <= 13)
                    {
                        SXS26new_2xConfiguration.Instance.CISLO1 = Shared.ConvertToCharFromByteArray(data);
                    }
                    else
                        return false;
                    break;
                case "SIT1":
                    int si = 0;
                    if (data.Length == 1 && int.TryParse(Shared.ConvertToDecFromByteArray(data), out si))
                    {
                        SXS26new_2xConfiguration.Instance.SIT1 = si;
                    }
                    else
                        return false;
                    break;
                case "ADRESA1":
                    int ad = 0;
                    if (data.Length == 1 && int.TryParse(Shared.ConvertToDecFromByteArray(data), out ad))
                    {
                        SXS26new_2xConfiguration.Instance.ADRESA1 = ad;
                    }
                    else
                        return false;
                    break;
                case "TEST":
                    int te = 0;
                    if (data.Length == 1)
                    {
                        // Unlike PIN, a TEST byte whose text does not parse fails the load.
                        if (int.TryParse(Shared.ConvertToDecFromByteArray(data), out te))
                        {
                            SXS26new_2xConfiguration.Instance.TEST = te;
                        }
                        else
                            return false;
                    }
                    else
                        return false;
                    break;
                case "NoSendInfo":
                    if (data.Length == 1)
                    {
                        bool no = false;
                        // Only a decoded "1" sets the flag and anything else clears it, so this
                        // case always overwrites the previous setting.
                        if (Shared.ConvertToDecFromByteArray(data) == "1")
                            no = true;

                        SXS26new_2xConfiguration.Instance.NOSENDINFO = no;
                    }
                    else
                        return false;
                    break;
                case "SMSZALUDRZ":
                    int sz = 0;
                    if (data.Length == 1 && int.TryParse(Shared.ConvertToDecFromByteArray(data), out sz))
                    {
                        SXS26new_2xConfiguration.Instance.SMSZALUDRZ = sz;
                    }
                    else
                        return false;
                    break;
                // Nazev vstupu 0
                case "+DIN1":
                    // Input names rely on ParsingByteArray's check that Inputs holds six items.
                    // Each name slice is 11 bytes, and the text is stored with no Trim call here.
                    SXS26new_2xConfiguration.Instance.Inputs[0].Name = Shared.ConvertToCharFromByteArray(data);
                    break;
                // Nazev vstupu 1
                case "+DIN2":
                    SXS26new_2xConfiguration.Instance.Inputs[1].Name = Shared.ConvertToCharFromByteArray(data);
                    break;
                // Nazev vstupu 2
                case "+DIN3":
                    SXS26new_2xConfiguration.Instance.Inputs[2].Name = Shared.ConvertToCharFromByteArray(data);
                    break;
                // Nazev vstupu 3
                case "+DIN4":
                    SXS26new_2xConfiguration.Instance.Inputs[3].Name = Shared.ConvertToCharFromByteArray(data);
                    break;
                // Nazev vstupu 4
                case "+DIN5":
                    SXS26new_2xConfiguration.Instance.Inputs[4].Name = Shared.ConvertToCharFromByteArray(data);
                    break;
                // Nazev vstupu B0
                case "+DIN1B":
                    // Balanced names rely on the four-item check made before these keys are
                    // passed; the slices are 11 bytes each.
                    SXS26new_2xConfiguration.Instance.InputsBalanced[0].Name = Shared.ConvertToCharFromByteArray(data);
                    break;
                // Nazev vstupu B1
                case "+DIN2B":
                    SXS26new_2xConfiguration.Instance.InputsBalanced[1].Name = Shared.ConvertToCharFromByteArray(data);
                    break;
                // Nazev vstupu B2
                case "+DIN3B":
                    SXS26new_2xConfiguration.Instance.InputsBalanced[2].Name = Shared.ConvertToCharFromByteArray(data);
                    break;
                // Nazev vstupu B3
                case "+DIN4B":
                    SXS26new_2xConfiguration.Instance.InputsBalanced[3].Name = Shared.ConvertToCharFromByteArray(data);
                    break;
                // Nazev vystupu 0
                case "+VYSTUP1":
                    // Output names rely on the two-item check made before these keys are passed.
                    SXS26new_2xConfiguration.Instance.Outputs[0].Name = Shared.ConvertToCharFromByteArray(data);
                    break;
                // Nazev vystupu 1
                case "+VYSTUP2":
                    SXS26new_2xConfiguration.Instance.Outputs[1].Name = Shared.ConvertToCharFromByteArray(data);
                    break;
                // PAPPRJM
                case "PAPPRJM":
                    if (data.Length <= 16)
                    {
                        SXS26new_2xConfiguration.Instance.PAPPRJM = Shared.ConvertToCharFromByteArray(data);
                    }
                    else
                        return false;
                    break;
                // PAPHESL
                case "PAPHESL":
                    if (data.Length <= 16)
                    {
                        SXS26new_2xConfiguration.Instance.PAPHESL = Shared.ConvertToCharFromByteArray(data);
                    }
                    else
                        return false;
                    break;
                // Nazev telefonu 0
                case "CISLO2":
                    if (data.Length <= 13)
                    {
                        // Contact names fill Contacts[0] to Contacts[7] from CISLO2 to CISLO9, one
                        // index below the key's number.
                        SXS26new_2xConfiguration.Instance.Contacts[0].Name = Shared.ConvertToCharFromByteArray(data);
                    }
                    else
                        return false;
                    break;
                // Nazev telefonu 1
                case "CISLO3":
                    if (data.Length <= 13)
                    {
                        SXS26new_2xConfiguration.Instance.Contacts[1].Name = Shared.ConvertToCharFromByteArray(data);
                    }
                    else
                        return false;
                    break;
                // Nazev telefonu 2
                case "CISLO4":
                    if (data.Length <= 13)
                    {
                        SXS26new_2xConfiguration.Instance.Contacts[2].Name = Shared.ConvertToCharFromByteArray(data);
                    }
                    else
                        return false;
                    break;
                // Nazev telefonu 3
                case "CISLO5":
                    if (data.Length <= 13)
                    {
                        SXS26new_2xConfiguration.Instance.Contacts[3].Name = Shared.ConvertToCharFromByteArray(data);
                    }
                    else
                        return false;
                    break;
                // Nazev telefonu 4
                case "CISLO6":
                    if (data.Length <= 13)
                    {
                        SXS26new_2xConfiguration.Instance.Contacts[4].Name = Shared.ConvertToCharFromByteArray(data);
                    }
                    else
                        return false;
                    break;
                // Nazev telefonu 5
                case "CISLO7":
                    if (data.Length <= 13)
                    {
                        SXS26new_2xConfiguration.Instance.Contacts[5].Name = Shared.ConvertToCharFromByteArray(data);
                    }
                    else
                        return false;
                    break;
                // Nazev telefonu 6
                case "CISLO8":
                    if (data.Length <= 13)
                    {
                        SXS26new_2xConfiguration.Instance.Contacts[6].Name = Shared.ConvertToCharFromByteArray(data);
                    }
                    else
                        return false;
                    break;
                // Nazev telefonu 7
                case "CISLO9":
                    if (data.Length <= 13)
                    {
                        SXS26new_2xConfiguration.Instance.Contacts[7].Name = Shared.ConvertToCharFromByteArray(data);
                    }
                    else
                        return false;
                    break;
                // SENDSTAV
                case "SENDSTAV":
                    if (data.Length == 1)
                    {
                        if (SXS26new_2xConfiguration.Instance.Contacts != null && SXS26new_2xConfiguration.Instance.Contacts.Count == 8)
                        {
                            string hex = Shared.ByteToHexString(new byte[] { data[0] });
                            string binary = Shared.HexToBinary(hex);

                            if (!string.IsNullOrEmpty(binary) && binary.Length > 0)
                            {
                                // Eight bits, one per contact. Scanning from the rightmost
                                // character, ind runs 0 to 7, so the least significant bit is
                                // Contacts[0]. "00001001" sets SendState on Contacts[0] and
                                // Contacts[3]; clear bits leave SendState unchanged.
                                if (binary.Length < 8)
                                    binary = binary.PadLeft(8, '0');

                                int ind = 0;
                                for (int j = binary.Length - 1; j >= 0; j--)
                                {
                                    if (binary[j] == '1')
                                        SXS26new_2xConfiguration.Instance.Contacts[ind].SendState = true;

                                    ind++;
                                }
                            }
                        }
                        else
                            return false;
                    }
                    else
                        return false;

                    break;
                case "OutputsManaged":
                    // One byte, where 1 means true and any other value false; GetOutputsManaged
                    // writes it back as 1 or 0.
                    SXS26new_2xConfiguration.Instance.OutputsManaged = data[0] == 1;
                    break;
                // TESTTLFLINE
                case "TESTTLFLINE":
                    // Same one-byte flag rule as OutputsManaged, for the last field at 2133.
                    SXS26new_2xConfiguration.Instance.TESTTLFLINE = data[0] == 1;
                    break;
                default:
                    // A key not listed here makes Parsing return false, which ParsingByteArray
                    // treats as a failed load.
                    ret = false;
                    break;
            }

            return ret;
        }

        /// <summary>
        /// Gets the PIN.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns></returns>
        private static bool GetPIN(byte[] buffer, int index)
        {
            try
            {
                byte[] rowBuffer = new byte[8];
                // Writes PIN.ToString() as code page 1250 text starting at index; PIN 42 becomes
                // the two bytes of "42". Every text writer below uses the same code page, and if
                // it is not available at runtime, GetEncoding throws and the catch returns false.
                Encoding.GetEncoding(1250).GetBytes(SXS26new_2xConfiguration.Instance.PIN.ToString()).CopyTo(buffer, index);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Gets the default input.
        /// </summary>
        /// <param name="buffer">The buffer.</param>
        /// <param name="index">The index.</param>
        /// <returns></returns>
        private static bool GetDefaultInput(byte[] buffer, int index)
        {
            try
            {
                StringBuilder sb = new StringBuilder();
                if (SXS26new_2xConfiguration.Instance.Inputs != null && SXS26new_2xConfiguration.Instance.Inputs.Count == 6)
                {
                    Inputs obj;
                    // Only Inputs[0] to Inputs[4] are encoded. Each State is inserted at the
                    // front, so Inputs[0] lands in the rightmost position. A State other than 0 or
                    // 1 inserts other digits, which Convert.ToByte with base 2 rejects by
                    // throwing, ending in the catch.
                    for (int i = 0; i < 5; i++)
                    {
                        obj = (Inputs)SXS26new_2xConfiguration.Instance.Inputs[i];

                        sb.Insert(0, obj.State);
                    }
                    byte var = 0;
                    if (!string.IsNullOrEmpty(sb.ToString()))
                    {
                        // The leading 1 always makes six binary digits, as the DefaultInput parser
                        // requires. With Inputs[0] set and the rest clear, "00001" becomes
                        // "100001", that is 33; all clear gives "100000", 32.
                        sb.Insert(0, "1");
                        var = Convert.ToByte(sb.ToString(), 2);
                    }

                    buffer[index] = var;

                    return true;
                }
                else
                    return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Gets the IPADR1.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns></returns>
        private static bool GetIPADR1(byte[] buffer, int index)
        {
            try
            {
                // Splits the dotted address. If it does not have exactly four parts, nothing is
                // written and the method still returns true, leaving the field zero. A part that
                // is not an integer returns false, and a null address throws into the catch.
                string[] itemIP = SXS26new_2xConfiguration.Instance.IPADR1.Split(new char[] { Convert.ToChar(".") });

                if (itemIP.Length == 4)
                {
                    int src = index;
                    int ix = 0;
                    byte[] bufIP;
                    foreach (string str in itemIP)
                    {
                        if (!int.TryParse(str.ToString(), out ix))
                            return false;

                        bufIP = BitConverter.GetBytes(ix);

                        buffer[src++] = bufIP[0];
                    }
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Gets the cislo1.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns></returns>
        private static bool GetCislo1(byte[] buffer, int index)
        {
            try
            {
                byte[] rowBuffer = new byte[13];

                if (!string.IsNullOrEmpty(SXS26new_2xConfiguration.Instance.CISLO1))
                {
                    // Null or empty leaves the 13-byte field zero. Otherwise non-printable
                    // characters are stripped and the text is encoded in code page 1250, with the
                    // array's existing zeros following shorter text.
                    Encoding.GetEncoding(1250).GetBytes(Shared.ReplaceNonPrintableCharacters(SXS26new_2xConfiguration.Instance.CISLO1, string.Empty)).CopyTo(buffer, index);
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Gets the contacts.
        /// </summary>
        /// <param name="buffer">The buffer.</param>
        /// <param name="index">The index.</param>
        /// <param name="poz">The poz.</param>
        /// <returns></returns>
        private static bool GetContacts(byte[] buffer, int index, int poz)
        {
            try
            {
                byte[] rowBuffer = new byte[13];

                // Contact name poz into its 13-byte slot, with the same stripping and zero padding
                // as CISLO1.
                if (!string.IsNullOrEmpty(SXS26new_2xConfiguration.Instance.Contacts[poz].Name))
                {
                    Encoding.GetEncoding(1250).GetBytes(Shared.ReplaceNonPrintableCharacters(SXS26new_2xConfiguration.Instance.Contacts[poz].Name, string.Empty)).CopyTo(buffer, index);
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Gets the ADRESA1.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns></returns>
        private static bool GetADRESA1(byte[] buffer, int index)
        {
            try
            {
                // Only positive values are written, and only the low byte: 300 is saved as 44.
                // Zero or negative leaves the byte zero.
                if (SXS26new_2xConfiguration.Instance.ADRESA1 > 0)
                {
                    byte[] bufAdresa1 = BitConverter.GetBytes(SXS26new_2xConfiguration.Instance.ADRESA1);

                    buffer[index] = bufAdresa1[0];
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Gets the SIT1.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns></returns>
        private static bool GetSIT1(byte[] buffer, int index)
        {
            try
            {
                if (SXS26new_2xConfiguration.Instance.SIT1 > 0)
                {
                    byte[] bufSIT1 = BitConverter.GetBytes(SXS26new_2xConfiguration.Instance.SIT1);

                    buffer[index] = bufSIT1[0];
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Gets the OBJEC1.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns></returns>
        private static bool GetOBJECT1(byte[] buffer, int index)
        {
            try
            {
                if (SXS26new_2xConfiguration.Instance.OBJEKT1 > 0)
                {
                    byte[] bufOBJEKT1 = new byte[2];
                    bufOBJEKT1 = BitConverter.GetBytes(SXS26new_2xConfiguration.Instance.OBJEKT1);

                    // Two bytes, low byte first, matching the OBJEKT1 parser: 12345 becomes 0x39,
                    // 0x30. Zero or negative leaves both bytes zero.
                    buffer[index] = bufOBJEKT1[0];
                    buffer[index + 1] = bufOBJEKT1[1];
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Gets the PGM inputs.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns></returns>
        private static bool GetPGMInputs(byte[] buffer, int index)
        {
            try
            {
                if (SXS26new_2xConfiguration.Instance.Inputs.Count == 6)
                {
                    StringBuilder sb = new StringBuilder();
                    StringBuilder sb2 = new StringBuilder();
                    // Inputs must hold six items, else false; a null list throws into the catch.
                    // Only Inputs[0] to Inputs[4] are encoded, each inserted at the front so
                    // Inputs[0] becomes the least significant bit.
                    for (int i = 0; i < 5; i++)
                    {
                        Inputs inp = SXS26new_2xConfiguration.Instance.Inputs[i];

                        // The first byte collects ProgramOutput 1 and the second ProgramOutput 2,
                        // so an input sets a bit in at most one byte. With Inputs[0] and Inputs[2]
                        // at 1, the first byte is "00101", 5.
                        if (inp.ProgramOutput == 1)
                            sb.Insert(0, "1");
                        else
                            sb.Insert(0, "0");

                        if (inp.ProgramOutput == 2)
                            sb2.Insert(0, "1");
                        else
                            sb2.Insert(0, "0");
                    }

                    if (!string.IsNullOrEmpty(sb.ToString()))
                    {
                        byte val = Convert.ToByte(sb.ToString(), 2);
                        buffer[index] = val;
                    }
                    if (!string.IsNullOrEmpty(sb2.ToString()))
                    {
                        byte val = Convert.ToByte(sb2.ToString(), 2);
                        buffer[index + 1] = val;
                    }
                    return true;
                }
                else
                    return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Gets the PGM inputs.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns></returns>
        private static bool GetPGMInputsBalanced(byte[] buffer, int index)
        {
            try
            {
                if (SXS26new_2xConfiguration.Instance.InputsBalanced.Count == 4)
                {
                    StringBuilder sb = new StringBuilder();
                    StringBuilder sb2 = new StringBuilder();

                    // All four balanced inputs are encoded in list order, InputsBalanced[0] ending
                    // as the least significant of four bits.
                    foreach (Inputs inp in SXS26new_2xConfiguration.Instance.InputsBalanced)
                    {
                        if (inp.ProgramOutput == 1)
                            sb.Insert(0, "1");
                        else
                            sb.Insert(0, "0");

                        if (inp.ProgramOutput == 2)
                            sb2.Insert(0, "1");
                        else
                            sb2.Insert(0, "0");
                    }

                    if (!string.IsNullOrEmpty(sb.ToString()))
                    {
                        byte val = Convert.ToByte(sb.ToString(), 2);
                        buffer[index] = val;
                    }
                    if (!string.IsNullOrEmpty(sb2.ToString()))
                    {
                        byte val = Convert.ToByte(sb2.ToString(), 2);
                        buffer[index + 1] = val;
                    }
                    return true;
                }
                else
                    return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Gets the Continual inputs.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns></returns>
        private static bool GetContinualInputs(byte[] buffer, int index)
        {
            try
            {
                if (SXS26new_2xConfiguration.Instance.Inputs.Count == 6)
                {
                    StringBuilder sb = new StringBuilder();

                    // Five bits for Inputs[0] to Inputs[4], the inverse of the ContinualInputs
                    // parser: Inputs[0] and Inputs[1] continual give "00011", 3.
                    for (int i = 0; i < 5; i++)
                    {
                        if (SXS26new_2xConfiguration.Instance.Inputs[i].IsContinual)
                            sb.Insert(0, "1");
                        else
                            sb.Insert(0, "0");
                    }

                    if (!string.IsNullOrEmpty(sb.ToString()))
                    {
                        byte val = Convert.ToByte(sb.ToString(), 2);
                        buffer[index] = val;
                    }
                    return true;
                }
                else
                    return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Gets the Continual inputs.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns></returns>
        private static bool GetContinualInputsBalanced(byte[] buffer, int index)
        {
            try
            {
                if (SXS26new_2xConfiguration.Instance.InputsBalanced.Count == 4)
                {
                    StringBuilder sb = new StringBuilder();

                    // Four bits in list order, InputsBalanced[0] least significant, read back
                    // under ContinualInputsBalanced at 260.
                    foreach (Inputs inp in SXS26new_2xConfiguration.Instance.InputsBalanced)
                    {
                        if (inp.IsContinual)
                            sb.Insert(0, "1");
                        else
                            sb.Insert(0, "0");
                    }

                    if (!string.IsNullOrEmpty(sb.ToString()))
                    {
                        byte val = Convert.ToByte(sb.ToString(), 2);
                        buffer[index] = val;
                    }
                    return true;
                }
                else
                    return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Gets the enabled balanced inputs.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns></returns>
        private static bool GetContinualInputsEnabled(byte[] buffer, int index)
        {
            try
            {
                if (SXS26new_2xConfiguration.Instance.InputsBalanced.Count == 4)
                {
                    StringBuilder sb = new StringBuilder();

                    // Encodes IsEnabled, not IsContinual: this byte at 2131 is read back under the
                    // EnabledInputsBalanced key.
                    foreach (Inputs inp in SXS26new_2xConfiguration.Instance.InputsBalanced)
                    {
                        if (inp.IsEnabled)
                            sb.Insert(0, "1");
                        else
                            sb.Insert(0, "0");
                    }

                    if (!string.IsNullOrEmpty(sb.ToString()))
                    {
                        byte val = Convert.ToByte(sb.ToString(), 2);
                        buffer[index] = val;
                    }
                    return true;
                }
                else
                    return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Gets the Outputs.
        /// </summary>
        /// <param name="buffer">The buffer.</param>
        /// <param name="index">The index.</param>
        /// <param name="poz">The poz.</param>
        /// <returns></returns>
        private static bool GetOutputs(byte[] buffer, int index, int poz)
        {
            try
            {
                byte[] rowBuffer = new byte[11];

                // Output name poz into its 11-byte slot; null or empty leaves the slot zero.
                if (!string.IsNullOrEmpty(SXS26new_2xConfiguration.Instance.Outputs[poz].Name))
                {
                    Encoding.GetEncoding(1250).GetBytes(Shared.ReplaceNonPrintableCharacters(SXS26new_2xConfiguration.Instance.Outputs[poz].Name, string.Empty)).CopyTo(buffer, index);
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Gets the Inputs.
        /// </summary>
        /// <param name="buffer">The buffer.</param>
        /// <param name="index">The index.</param>
        /// <param name="poz">The poz.</param>
        /// <returns></returns>
        private static bool GetInputs(byte[] buffer, int index, int poz)
        {
            try
            {
                byte[] rowBuffer = new byte[11];

                // Input name poz into its 11-byte slot, same rules as the output names.
                if (!string.IsNullOrEmpty(SXS26new_2xConfiguration.Instance.Inputs[poz].Name))
                {
                    Encoding.GetEncoding(1250).GetBytes(Shared.ReplaceNonPrintableCharacters(SXS26new_2xConfiguration.Instance.Inputs[poz].Name, string.Empty)).CopyTo(buffer, index);
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Gets the Inputs Balanced.
        /// </summary>
        /// <param name="buffer">The buffer.</param>
        /// <param name="index">The index.</param>
        /// <param name="poz">The poz.</param>
        /// <returns></returns>
        private static bool GetInputsBalanced(byte[] buffer, int index, int poz)
        {
            try
            {
                byte[] rowBuffer = new byte[11];

                // Balanced input name poz into its 11-byte slot, same rules again.
                if (!string.IsNullOrEmpty(SXS26new_2xConfiguration.Instance.InputsBalanced[poz].Name))
                {
                    Encoding.GetEncoding(1250).GetBytes(Shared.ReplaceNonPrintableCharacters(SXS26new_2xConfiguration.Instance.InputsBalanced[poz].Name, string.Empty)).CopyTo(buffer, index);
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Gets the PGM outputs.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns></returns>
        private static bool GetPGMOutputs(byte[] buffer, int index)
        {
            try
            {
                StringBuilder sb = new StringBuilder();
                // Outputs must hold two items. Bits are inserted at the front in the order
                // Outputs[0] state 0, Outputs[1] state 0, then states 1 and 2, so reading from the
                // left the string runs from Outputs[1] state 2 down to Outputs[0] state 0.
                if (SXS26new_2xConfiguration.Instance.Outputs.Count == 2)
                {
                    if (SXS26new_2xConfiguration.Instance.Outputs[0].State == 0)
                        sb.Insert(0, "1");
                    else
                        sb.Insert(0, "0");

                    if (SXS26new_2xConfiguration.Instance.Outputs[1].State == 0)
                        sb.Insert(0, "1");
                    else
                        sb.Insert(0, "0");

                    if (SXS26new_2xConfiguration.Instance.Outputs[0].State == 1)
                        sb.Insert(0, "1");
                    else
                        sb.Insert(0, "0");

                    if (SXS26new_2xConfiguration.Instance.Outputs[1].State == 1)
                        sb.Insert(0, "1");
                    else
                        sb.Insert(0, "0");

                    if (SXS26new_2xConfiguration.Instance.Outputs[0].State == 2)
                        sb.Insert(0, "1");
                    else
                        sb.Insert(0, "0");

                    if (SXS26new_2xConfiguration.Instance.Outputs[1].State == 2)
                        sb.Insert(0, "1");
                    else
                        sb.Insert(0, "0");

                    // With Outputs[0].State 1 and Outputs[1].State 0 the string is "000110", 6. A
                    // State outside 0 to 2 sets no bit for that output.
                    byte val = Convert.ToByte(sb.ToString(), 2);
                    buffer[index] = val;
                    return true;
                }
                else
                    return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Gets the APN.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns></returns>
        private static bool GetAPN(byte[] buffer, int index)
        {
            try
            {
                byte[] rowBuffer = new byte[21];

                // APN text into its 21-byte slot at 262; null or empty leaves it zero.
                if (!string.IsNullOrEmpty(SXS26new_2xConfiguration.Instance.APN))
                {
                    Encoding.GetEncoding(1250).GetBytes(Shared.ReplaceNonPrintableCharacters(SXS26new_2xConfiguration.Instance.APN, string.Empty)).CopyTo(buffer, index);
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Gets the pasword prijmuty.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns></returns>
        private static bool GetPAPPRJM(byte[] buffer, int index)
        {
            try
            {
                byte[] rowBuffer = new byte[16];

                // Text for the 16-byte slot at 283, read back as PAPPRJM.
                if (!string.IsNullOrEmpty(SXS26new_2xConfiguration.Instance.PAPPRJM))
                {
                    Encoding.GetEncoding(1250).GetBytes(Shared.ReplaceNonPrintableCharacters(SXS26new_2xConfiguration.Instance.PAPPRJM, string.Empty)).CopyTo(buffer, index);
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Gets the pasword not allowed.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns></returns>
        private static bool GetPAPHESL(byte[] buffer, int index)
        {
            try
            {
                byte[] rowBuffer = new byte[16];

                // Text for the 16-byte slot at 299, read back as PAPHESL.
                if (!string.IsNullOrEmpty(SXS26new_2xConfiguration.Instance.PAPHESL))
                {
                    Encoding.GetEncoding(1250).GetBytes(Shared.ReplaceNonPrintableCharacters(SXS26new_2xConfiguration.Instance.PAPHESL, string.Empty)).CopyTo(buffer, index);
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Gets the UDRZ.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns></returns>
        private static bool GetUDRZ(byte[] buffer, int index)
        {
            try
            {
                // Low byte only, and only when positive; zero or negative leaves the slot zero.
                if (SXS26new_2xConfiguration.Instance.UDRZ > 0)
                {
                    byte[] bufUDRZ = BitConverter.GetBytes(SXS26new_2xConfiguration.Instance.UDRZ);

                    buffer[index] = bufUDRZ[0];
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Gets the TEST.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns></returns>
        private static bool GetTEST(byte[] buffer, int index)
        {
            try
            {
                // Same positive-only, low-byte rule as UDRZ, for the byte at 316.
                if (SXS26new_2xConfiguration.Instance.TEST > 0)
                {
                    byte[] bufTEST = BitConverter.GetBytes(SXS26new_2xConfiguration.Instance.TEST);

                    buffer[index] = bufTEST[0];
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Gets the ID cislo.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns></returns>
        private static bool GetIDCISLO(byte[] buffer, int index)
        {
            try
            {
                byte[] rowBuffer = new byte[4];

                // Four-byte text at 317; null or empty leaves it zero.
                if (!string.IsNullOrEmpty(SXS26new_2xConfiguration.Instance.IDCISLO))
                {
                    Encoding.GetEncoding(1250).GetBytes(Shared.ReplaceNonPrintableCharacters(SXS26new_2xConfiguration.Instance.IDCISLO, string.Empty)).CopyTo(buffer, index);
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Gets the Modification.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns></returns>
        private static bool GetModification(byte[] buffer, int index)
        {
            try
            {
                byte[] rowBuffer = new byte[9];
                // The nine-character flag string comes from ParserExtension.GetModification. The
                // MODIFIKACE parser expects its first character to read as 9 and positions 4 to 7
                // as digits 0 to 3, or the load fails.
                string str = ParserExtension.GetModification();
                Encoding.GetEncoding(1250).GetBytes(str).CopyTo(buffer, index);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Gets the NoSendInfo.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns></returns>
        private static bool GetNoSendInfo(byte[] buffer, int index)
        {
            try
            {
                // Only true writes 1. False relies on the zero already in the array, which the
                // parser turns into false because only a decoded "1" sets the flag.
                if (SXS26new_2xConfiguration.Instance.NOSENDINFO == true)
                {
                    buffer[index] = 1;
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Gets the HESLO.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns></returns>
        private static bool GetHESLO(byte[] buffer, int index)
        {
            try
            {
                byte[] rowBuffer = new byte[10];

                if (!string.IsNullOrEmpty(SXS26new_2xConfiguration.Instance.HESLO))
                {
                    // Text for the 10-byte slot at 331, trimmed when read back.
                    Encoding.GetEncoding(1250).GetBytes(Shared.ReplaceNonPrintableCharacters(SXS26new_2xConfiguration.Instance.HESLO, string.Empty)).CopyTo(buffer, index);
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Gets the outputs managed.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns></returns>
        private static bool GetOutputsManaged(byte[] buffer, int index)
        {
            try
            {
                // Always written, 1 or 0, at 2132.
                buffer[index] = SXS26new_2xConfiguration.Instance.OutputsManaged ? (byte)1 : (byte)0;
                return true;
            }
            catch
            {
                return false;
            }
        }
        
        /// <summary>
        /// USES the INTERNAL MAC.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns></returns>
        private static bool GetUSEINTERNALMAC(byte[] buffer, int index)
        {
            try
            {
                // Always written, 1 or 0, at 341; the parser treats only 1 as true.
                buffer[index] = SXS26new_2xConfiguration.Instance.USEINTERNALMAC ? (byte)1 : (byte)0;
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// MACs the ADDRESS.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns></returns>
        private static bool GetMACADDRESS(byte[] buffer, int index)
        {
            try
            {
                string str = SXS26new_2xConfiguration.Instance.MACADDRESS;
                // A MAC shorter than twelve hex digits is left-padded with zeros, so "1A2B3C"
                // becomes "0000001A2B3C"; a null MACADDRESS throws into the catch. The converted
                // bytes go to index, the 6-byte slot at 342.
                if (str.Length != 12)
                    str = str.PadLeft(12, '0');

                byte[] rowBuffer;
                rowBuffer = new byte[6];

                Shared.HexNumStringToByteArray(str).CopyTo(buffer, index);

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Gets the IPNET.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns></returns>
        private static bool GetIPNET(byte[] buffer, int index)
        {
            try
            {
                // Same four-part octet encoding as GetIPADR1, for the LAN address at 348.
                string[] itemIP = SXS26new_2xConfiguration.Instance.LANIPNET.Split(new char[] { Convert.ToChar(".") });

                if (itemIP.Length == 4)
                {
                    int src = index;
                    int ix = 0;
                    byte[] bufIP;
                    foreach (string str in itemIP)
                    {
                        if (!int.TryParse(str.ToString(), out ix))
                            return false;

                        bufIP = BitConverter.GetBytes(ix);

                        buffer[src++] = bufIP[0];
                    }
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Gets the netmask lan.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns></returns>
        private static bool GetNetMask(byte[] buffer, int index)
        {
            try
            {
                // The enum is cast to int and its low byte stored; this slot is written even when
                // the value is 0.
                byte[] bufNetmask = BitConverter.GetBytes((int)SXS26new_2xConfiguration.Instance.LANNETMASK);

                buffer[index] = bufNetmask[0];
                
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Gets the port net.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns></returns>
        private static bool GetPortNet(byte[] buffer, int index)
        {
            try
            {
                // Written low byte first, only when positive: 8016 becomes 0x50, 0x1F, which the
                // parser rebuilds as 256 * 0x1F + 0x50.
                if (SXS26new_2xConfiguration.Instance.LANPORTNET > 0)
                {
                    byte[] bufNetPort = new byte[2];
                    bufNetPort = BitConverter.GetBytes(SXS26new_2xConfiguration.Instance.LANPORTNET);

                    buffer[index] = bufNetPort[0];
                    buffer[index + 1] = bufNetPort[1];
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Gets the DHCP.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns></returns>
        private static bool GetDHCP(byte[] buffer, int index)
        {
            try
            {
                byte[] rowBuffer = new byte[15];

                // Text for the 15-byte slot at 355; null or empty leaves it zero.
                if (!string.IsNullOrEmpty(SXS26new_2xConfiguration.Instance.LANDHCP))
                {
                    Encoding.GetEncoding(1250).GetBytes(Shared.ReplaceNonPrintableCharacters(SXS26new_2xConfiguration.Instance.LANDHCP, string.Empty)).CopyTo(buffer, index);
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Gets the lan gate.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns></returns>
        private static bool GetLanGate(byte[] buffer, int index)
        {
            try
            {
                // Same four-part octet encoding, for the gateway at 370.
                string[] itemIP = SXS26new_2xConfiguration.Instance.LANGATE.Split(new char[] { Convert.ToChar(".") });

                if (itemIP.Length == 4)
                {
                    int src = index;
                    int ix = 0;
                    byte[] bufIP;
                    foreach (string str in itemIP)
                    {
                        if (!int.TryParse(str.ToString(), out ix))
                            return false;

                        bufIP = BitConverter.GetBytes(ix);

                        buffer[src++] = bufIP[0];
                    }
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Gets the ip PCO.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns></returns>
        private static bool GetIpPCO(byte[] buffer, int index)
        {
            try
            {
                // Same four-part octet encoding, for the address at 374.
                string[] itemIP = SXS26new_2xConfiguration.Instance.LANIPPCO.Split(new char[] { Convert.ToChar(".") });

                if (itemIP.Length == 4)
                {
                    int src = index;
                    int ix = 0;
                    byte[] bufIP;
                    foreach (string str in itemIP)
                    {
                        if (!int.TryParse(str.ToString(), out ix))
                            return false;

                        bufIP = BitConverter.GetBytes(ix);

                        buffer[src++] = bufIP[0];
                    }
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Gets the port PCO.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns></returns>
        private static bool GetPortPCO(byte[] buffer, int index)
        {
            try
            {
                // Two bytes, low first, only when positive, at 378.
                if (SXS26new_2xConfiguration.Instance.LANPORTPCO > 0)
                {
                    byte[] bufNetPort = new byte[2];
                    bufNetPort = BitConverter.GetBytes(SXS26new_2xConfiguration.Instance.LANPORTPCO);

                    buffer[index] = bufNetPort[0];
                    buffer[index + 1] = bufNetPort[1];
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Gets the lan wait.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns></returns>
        private static bool GetLanWait(byte[] buffer, int index)
        {
            try
            {
                // Low byte only, positive values only, at 380.
                if (SXS26new_2xConfiguration.Instance.LANWAIT > 0)
                {
                    byte[] bufLANWAIT = BitConverter.GetBytes(SXS26new_2xConfiguration.Instance.LANWAIT);
                    buffer[index] = bufLANWAIT[0];
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Gets the lan udrz.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns></returns>
        private static bool GetLanUdrz(byte[] buffer, int index)
        {
            try
            {
                // Low byte only, positive values only, at 381.
                if (SXS26new_2xConfiguration.Instance.LANUDR > 0)
                {
                    byte[] login = BitConverter.GetBytes(SXS26new_2xConfiguration.Instance.LANUDR);
                    buffer[index] = login[0];
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Gets the lan zal udrz.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns></returns>
        private static bool GetLanZalUdrz(byte[] buffer, int index)
        {
            try
            {
                // Low byte only, positive values only, at 382.
                if (SXS26new_2xConfiguration.Instance.LANZALUDRZ > 0)
                {
                    byte[] login = BitConverter.GetBytes(SXS26new_2xConfiguration.Instance.LANZALUDRZ);
                    buffer[index] = login[0];
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Gets the GPRS zal udrz.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns></returns>
        private static bool GetGPRSZalUdrz(byte[] buffer, int index)
        {
            try
            {
                // Low byte only, positive values only, at 383.
                if (SXS26new_2xConfiguration.Instance.GPRSZALUDRZ > 0)
                {
                    byte[] login = BitConverter.GetBytes(SXS26new_2xConfiguration.Instance.GPRSZALUDRZ);
                    buffer[index] = login[0];
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Gets the SMS zal udrz.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns></returns>
        private static bool GetSMSZalUdrz(byte[] buffer, int index)
        {
            try
            {
                // Low byte only, positive values only, at 384.
                if (SXS26new_2xConfiguration.Instance.SMSZALUDRZ > 0)
                {
                    byte[] login = BitConverter.GetBytes(SXS26new_2xConfiguration.Instance.SMSZALUDRZ);
                    buffer[index] = login[0];
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Gets the lan ztrat.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns></returns>
        private static bool GetLanZtrat(byte[] buffer, int index)
        {
            try
            {
                // Low byte only, positive values only, at 385.
                if (SXS26new_2xConfiguration.Instance.LANZTRATA > 0)
                {
                    byte[] login = BitConverter.GetBytes(SXS26new_2xConfiguration.Instance.LANZTRATA);
                    buffer[index] = login[0];
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Gets the SM selected.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns></returns>
        private static bool GetSMSEvents(byte[] buffer, int index)
        {
            try
            {
                if (SXS26new_2xConfiguration.Instance.Contacts.Count == 8)
                {
                    StringBuilder sb;
                    for (int i = 0; i < SXS26new_2xConfiguration.Instance.Contacts.Count; i++)
                    {
                        sb = new StringBuilder();
                        // For each of the eight contacts, SelectedSMS is checked for the digits 1,
                        // 2 and 3, each inserted at the front so digit 1 becomes the least
                        // significant bit: "13" gives "101", 5. A null, empty or four-plus
                        // character selection leaves that contact's byte zero. A list of another
                        // size writes nothing yet returns true.
                        if (!string.IsNullOrEmpty(SXS26new_2xConfiguration.Instance.Contacts[i].SelectedSMS) && SXS26new_2xConfiguration.Instance.Contacts[i].SelectedSMS.Length < 4)
                        {
                            // 1
                            if (Shared.isExistCharInString(SXS26new_2xConfiguration.Instance.Contacts[i].SelectedSMS, '1'))
                                sb.Insert(0, '1');
                            else
                                sb.Insert(0, '0');

                            // 2
                            if (Shared.isExistCharInString(SXS26new_2xConfiguration.Instance.Contacts[i].SelectedSMS, '2'))
                                sb.Insert(0, '1');
                            else
                                sb.Insert(0, '0');

                            // 3
                            if (Shared.isExistCharInString(SXS26new_2xConfiguration.Instance.Contacts[i].SelectedSMS, '3'))
                                sb.Insert(0, '1');
                            else
                                sb.Insert(0, '0');
                        }

                        if (!string.IsNullOrEmpty(sb.ToString()))
                        {
                            byte var = Convert.ToByte(sb.ToString(), 2);
                            buffer[index + i] = var;
                        }
                    }
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Gets the SMS selected.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns></returns>
        private static bool GetSMSInputs(byte[] buffer, int index)
        {
            try
            {
                if (SXS26new_2xConfiguration.Instance.Contacts.Count == 8)
                {
                    StringBuilder sb;
                    for (int i = 0; i < SXS26new_2xConfiguration.Instance.Contacts.Count; i++)
                    {
                        sb = new StringBuilder();
                        // SelectedInputs of up to six characters; digits 1 to 6 map to bits 0 to
                        // 5, so "246" gives "101010", 42.
                        if (!string.IsNullOrEmpty(SXS26new_2xConfiguration.Instance.Contacts[i].SelectedInputs) && SXS26new_2xConfiguration.Instance.Contacts[i].SelectedInputs.Length < 7)
                        {
                            // 1
                            if (Shared.isExistCharInString(SXS26new_2xConfiguration.Instance.Contacts[i].SelectedInputs, '1'))
                                sb.Insert(0, '1');
                            else
                                sb.Insert(0, '0');

                            // 2
                            if (Shared.isExistCharInString(SXS26new_2xConfiguration.Instance.Contacts[i].SelectedInputs, '2'))
                                sb.Insert(0, '1');
                            else
                                sb.Insert(0, '0');

                            // 3
                            if (Shared.isExistCharInString(SXS26new_2xConfiguration.Instance.Contacts[i].SelectedInputs, '3'))
                                sb.Insert(0, '1');
                            else
                                sb.Insert(0, '0');

                            // 4
                            if (Shared.isExistCharInString(SXS26new_2xConfiguration.Instance.Contacts[i].SelectedInputs, '4'))
                                sb.Insert(0, '1');
                            else
                                sb.Insert(0, '0');

                            // 5
                            if (Shared.isExistCharInString(SXS26new_2xConfiguration.Instance.Contacts[i].SelectedInputs, '5'))
                                sb.Insert(0, '1');
                            else
                                sb.Insert(0, '0');

                            // 6
                            if (Shared.isExistCharInString(SXS26new_2xConfiguration.Instance.Contacts[i].SelectedInputs, '6'))
                                sb.Insert(0, '1');
                            else
                                sb.Insert(0, '0');
                        }

                        if (!string.IsNullOrEmpty(sb.ToString()))
                        {
                            byte var = Convert.ToByte(sb.ToString(), 2);
                            buffer[index + i] = var;
                        }
                    }
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Gets the SMS selected.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns></returns>
        private static bool GetSMSInputsBalanced(byte[] buffer, int index)
        {
            try
            {
                if (SXS26new_2xConfiguration.Instance.Contacts.Count == 8)
                {
                    StringBuilder sb;
                    for (int i = 0; i < SXS26new_2xConfiguration.Instance.Contacts.Count; i++)
                    {
                        sb = new StringBuilder();
                        // SelectedInputsBalanced of up to four characters; digits 1 to 4 map to
                        // bits 0 to 3, so "34" gives "1100", 12.
                        if (!string.IsNullOrEmpty(SXS26new_2xConfiguration.Instance.Contacts[i].SelectedInputsBalanced) && SXS26new_2xConfiguration.Instance.Contacts[i].SelectedInputsBalanced.Length < 5)
                        {
                            // 1
                            if (Shared.isExistCharInString(SXS26new_2xConfiguration.Instance.Contacts[i].SelectedInputsBalanced, '1'))
                                sb.Insert(0, '1');
                            else
                                sb.Insert(0, '0');

                            // 2
                            if (Shared.isExistCharInString(SXS26new_2xConfiguration.Instance.Contacts[i].SelectedInputsBalanced, '2'))
                                sb.Insert(0, '1');
                            else
                                sb.Insert(0, '0');

                            // 3
                            if (Shared.isExistCharInString(SXS26new_2xConfiguration.Instance.Contacts[i].SelectedInputsBalanced, '3'))
                                sb.Insert(0, '1');
                            else
                                sb.Insert(0, '0');

                            // 4
                            if (Shared.isExistCharInString(SXS26new_2xConfiguration.Instance.Contacts[i].SelectedInputsBalanced, '4'))
                                sb.Insert(0, '1');
                            else
                                sb.Insert(0, '0');
                        }

                        if (!string.IsNullOrEmpty(sb.ToString()))
                        {
                            byte var = Convert.ToByte(sb.ToString(), 2);
                            buffer[index + i] = var;
                        }
                    }
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Gets the SM selected.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns></returns>
        private static bool GetSMSObjects(byte[] buffer, int index)
        {
            try
            {
                if (SXS26new_2xConfiguration.Instance.Contacts.Count == 8)
                {
                    StringBuilder sb;
                    for (int i = 0; i < SXS26new_2xConfiguration.Instance.Contacts.Count; i++)
                    {
                        sb = new StringBuilder();
                        // SelectedObjects of up to eight characters; digits 1 to 8 map to bits 0
                        // to 7, so "18" gives "10000001", 129, which still fits one byte.
                        if (!string.IsNullOrEmpty(SXS26new_2xConfiguration.Instance.Contacts[i].SelectedObjects) && SXS26new_2xConfiguration.Instance.Contacts[i].SelectedObjects.Length < 9)
                        {
                            // 1
                            if (Shared.isExistCharInString(SXS26new_2xConfiguration.Instance.Contacts[i].SelectedObjects, '1'))
                                sb.Insert(0, '1');
                            else
                                sb.Insert(0, '0');

                            // 2
                            if (Shared.isExistCharInString(SXS26new_2xConfiguration.Instance.Contacts[i].SelectedObjects, '2'))
                                sb.Insert(0, '1');
                            else
                                sb.Insert(0, '0');

                            // 3
                            if (Shared.isExistCharInString(SXS26new_2xConfiguration.Instance.Contacts[i].SelectedObjects, '3'))
                                sb.Insert(0, '1');
                            else
                                sb.Insert(0, '0');

                            // 4
                            if (Shared.isExistCharInString(SXS26new_2xConfiguration.Instance.Contacts[i].SelectedObjects, '4'))
                                sb.Insert(0, '1');
                            else
                                sb.Insert(0, '0');

                            // 5
                            if (Shared.isExistCharInString(SXS26new_2xConfiguration.Instance.Contacts[i].SelectedObjects, '5'))
                                sb.Insert(0, '1');
                            else
                                sb.Insert(0, '0');

                            // 6
                            if (Shared.isExistCharInString(SXS26new_2xConfiguration.Instance.Contacts[i].SelectedObjects, '6'))
                                sb.Insert(0, '1');
                            else
                                sb.Insert(0, '0');

                            // 7
                            if (Shared.isExistCharInString(SXS26new_2xConfiguration.Instance.Contacts[i].SelectedObjects, '7'))
                                sb.Insert(0, '1');
                            else
                                sb.Insert(0, '0');

                            // 8
                            if (Shared.isExistCharInString(SXS26new_2xConfiguration.Instance.Contacts[i].SelectedObjects, '8'))
                                sb.Insert(0, '1');
                            else
                                sb.Insert(0, '0');
                        }

                        if (!string.IsNullOrEmpty(sb.ToString()))
                        {
                            byte var = Convert.ToByte(sb.ToString(), 2);
                            buffer[index + i] = var;
                        }
                    }
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Gets the CID obj.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="poz">The poz.</param>
        /// <returns></returns>
        private static bool GetCIDObj(byte[] buffer, int index, int poz)
        {
            try
            {
                byte[] rowBuffer = new byte[24];

                if (!string.IsNullOrEmpty(SXS26new_2xConfiguration.Instance.Objects[poz].Name) && !string.IsNullOrEmpty(SXS26new_2xConfiguration.Instance.Objects[poz].CID))
                {
                    byte[] objItem = Encoding.GetEncoding(1250).GetBytes(Shared.ReplaceNonPrintableCharacters(SXS26new_2xConfiguration.Instance.Objects[poz].CID, string.Empty) + Shared.ReplaceNonPrintableCharacters(SXS26new_2xConfiguration.Instance.Objects[poz].Name, string.Empty));
                    // Both CID and name must be non-empty, else the 24-byte slot stays zero. They
                    // are joined CID first, matching the parser's four-character split, and
                    // Math.Min cuts the copy to 24 bytes, so a long name is truncated before the
                    // next record.
                    Array.Copy(objItem, 0, buffer, index, Math.Min(objItem.Length, rowBuffer.Length));
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Gets the CID codes.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="poz">The poz.</param>
        /// <returns></returns>
        private static bool GetCIDCodes(byte[] buffer, int index, int poz)
        {
            try
            {
                byte[] rowBuffer = new byte[14];

                // Both CID and description must be non-empty; they are joined CID first, the order
                // in which the CIDCodes parser splits them.
                if (!string.IsNullOrEmpty(SXS26new_2xConfiguration.Instance.Codes[poz].Description) && !string.IsNullOrEmpty(SXS26new_2xConfiguration.Instance.Codes[poz].CID))
                {
                    Encoding.GetEncoding(1250).GetBytes(Shared.ReplaceNonPrintableCharacters(SXS26new_2xConfiguration.Instance.Codes[poz].CID, string.Empty) + Shared.ReplaceNonPrintableCharacters(SXS26new_2xConfiguration.Instance.Codes[poz].Description, string.Empty)).CopyTo(buffer, index);
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Gets the CID zones.
        /// </summary>
        /// <param name="buffer">The buffer.</param>
        /// <param name="index">The index.</param>
        /// <param name="poz">The poz.</param>
        /// <returns></returns>
        private static bool GetCIDZones(byte[] buffer, int index, int poz)
        {
            try
            {
                byte[] rowBuffer = new byte[20];

                // Zone description into its 20-byte slot; null or empty leaves it zero.
                if (!string.IsNullOrEmpty(SXS26new_2xConfiguration.Instance.Zones[poz].Description))
                {
                    Encoding.GetEncoding(1250).GetBytes(Shared.ReplaceNonPrintableCharacters(SXS26new_2xConfiguration.Instance.Zones[poz].Description, string.Empty)).CopyTo(buffer, index);
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Gets the send stav.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns></returns>
        private static bool GetSendStav(byte[] buffer, int index)
        {
            try
            {
                if (SXS26new_2xConfiguration.Instance.Contacts.Count == 8)
                {
                    StringBuilder sb = new StringBuilder();

                    for (int i = 0; i < SXS26new_2xConfiguration.Instance.Contacts.Count; i++)
                    {
                        // Contacts[0] becomes the least significant bit: SendState on contacts 0
                        // and 3 gives "00001001", 9. A list of another size writes nothing and
                        // still returns true.
                        if (SXS26new_2xConfiguration.Instance.Contacts[i].SendState)
                            sb.Insert(0, "1");
                        else
                            sb.Insert(0, "0");
                    }

                    if (!string.IsNullOrEmpty(sb.ToString()))
                    {
                        byte var = Convert.ToByte(sb.ToString(), 2);
                        buffer[index] = var;
                    }
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Gets the testtlfline.
        /// </summary>
        /// <param name="buffer">The buffer.</param>
        /// <param name="index">The index.</param>
        /// <returns></returns>
        private static bool GetTESTTLFLINE(byte[] buffer, int index)
        {
            try
            {
                // 1 or 0 at 2133, the last field of the image before the zero gap and the
                // checksum.
                buffer[index] = SXS26new_2xConfiguration.Instance.TESTTLFLINE ? (byte)1 : (byte)0;
                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
