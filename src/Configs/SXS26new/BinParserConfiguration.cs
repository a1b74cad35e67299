/*
 * Converts a device configuration between the shared SXS26new configuration instance and a
 * fixed-offset byte image. Loading decrypts a file stream or takes raw device bytes.
 * ParsingByteArray then walks the image field by field and hands each slice to Parsing, which
 * writes the decoded value into SXS26newConfiguration.Instance. Saving runs the reverse path:
 * GetArrayConfiguration calls one Get helper per field at the same offsets and appends a 16-bit
 * byte sum, and SaveConfiguration encrypts the result. The collections on the instance must
 * already exist with their expected counts, because both directions index into them and neither
 * creates them.
 */
using System;
using System.IO;
using System.Windows;
using static Miviro.UniConfig.Shared;
using System.Text;
using System.Net;
using static Miviro.UniConfig.Enums;

namespace Miviro.UniConfig.Configs.SXS26new
{
    using Shared = Miviro.UniConfig;
    /// <summary>
    /// Holds no state of its own. Every load overwrites fields on the shared instance, and every
    /// save reads whatever that instance holds at the time. The read offsets in ParsingByteArray
    /// and the write offsets in GetArrayConfiguration are kept separately, so they must stay
    /// identical for a saved image to load again.
    /// </summary>
    public class BinParserConfiguration
    {
        #region Public Static Method
        /// <summary>
        /// Reads an encrypted configuration file, decrypts it with AesEncryptionProvider and parses
        /// the plain bytes into the shared instance. Returns false for a null stream, a stream
        /// longer than 2048 bytes, a parse failure or any exception, which is swallowed by the
        /// empty catch. A non-null stream is closed before the method returns, so the caller must
        /// not use it afterwards.
        /// </summary>
        public static bool LoadConfigurationFromStream(Stream stream)
        {
            if (stream != null)
            {
                try
                {
                    bool retVal = true;
                    // Length is read before any data, so the stream must support Length. A stream
                    // that does not throws here, and the method returns false through the empty
                    // catch. Streams over 2048 bytes are rejected without being read.
                    if (stream.Length <= 2048)
                    {
                        // The buffer is sized from Length so that the whole file goes to
                        // decryption as one block.
                        var buffer = new byte[stream.Length];
                        while (stream.Read(buffer, 0, buffer.Length) > 0) ;
                        // Decryption happens before parsing, so ParsingByteArray sees the plain
                        // image. If DecryptBytes throws, the catch turns that into false. The
                        // decrypted image must reach at least byte 1517, the end of the last field
                        // the parser reads.
                        retVal = ParsingByteArray(AesEncryptionProvider.DecryptBytes(buffer));
                        return retVal;
                    }
                    return false;
                }
                catch { }
                finally
                {
                    // The finally block runs after the return inside try and after a swallowed
                    // exception alike. Once a non-null stream is passed in, closing it is this
                    // method's job.
                    stream.Close();
                }
            }
            return false;
        }

        /// <summary>
        /// Parses bytes already read from the device. Unlike the file path, nothing is decrypted
        /// here, so data must be the plain image in the same layout. Any exception from parsing,
        /// such as an index outside a collection, is swallowed and reported as false.
        /// </summary>
        public static bool LoadConfigurationFromDevice(byte[] data)
        {
            try
            {
                return ParsingByteArray(data);
            }
            catch { }
            return false;
        }

        /// <summary>
        /// Builds the image with its checksum, encrypts it and writes the encrypted bytes to fs one
        /// at a time. fs is neither flushed nor closed here, so the caller keeps ownership of it.
        /// If an exception occurs while writing, the method returns false, and fs may already hold
        /// part of the output.
        /// </summary>
        public static bool SaveConfiguration(FileStream fs)
        {
            try
            {
                byte[] array;
                // Passing true makes GetArrayConfiguration fill the last two bytes of the
                // 1792-byte array with the 16-bit sum before encryption. The sum therefore covers
                // the plain image, not the encrypted bytes.
                if (GetArrayConfiguration(true, out array))
                {
                    // WriteByte is called once per encrypted byte. The number of bytes written is
                    // whatever EncryptBytes returns.
                    foreach (var g in AesEncryptionProvider.EncryptBytes(array))
                        fs.WriteByte(g);
                    return true;
                }
                return false;
            }
            catch { return false; }

        }
        #endregion
        #region Parsing
        /// <summary>
        /// Walks the plain image in a fixed order, slicing each field with SubArray at a running
        /// offset and passing it to Parsing under a key. The first field that fails stops the walk
        /// with false. Fields parsed before that point have already been written into the shared
        /// instance and are not rolled back. A null buffer returns false. Group guards check the
        /// counts: Contacts 8, Outputs 2, Inputs 6 and InputsBalanced 4. The layout ends at byte
        /// 1517.
        /// </summary>
        private static bool ParsingByteArray(byte[] buffer)
        {
            // curr is the start of the field being sliced, and each call advances it inside the
            // argument. For example, PIN starts at 0 with 8 bytes, so DefaultInput starts at 0 + 8
            // = 8. IPADR1 then starts at 8 + 1 = 9 and CISLO1 at 9 + 4 = 13.
            int curr = 0;
            if (buffer != null)
            {
                if (!Parsing("PIN", Shared.Shared.SubArray(buffer, curr, 8)))
                    return false;
                // The assignment inside the argument updates curr before SubArray runs. The number
                // added in each call is therefore the width of the preceding field, not of the
                // field being read.
                if (!Parsing("DefaultInput", Shared.Shared.SubArray(buffer, curr = curr + 8, 1)))
                    return false;
                if (!Parsing("IPADR1", Shared.Shared.SubArray(buffer, curr = curr + 1, 4)))
                    return false;
                if (!Parsing("CISLO1", Shared.Shared.SubArray(buffer, curr = curr + 4, 13)))
                    return false;

                #region Contacts
                // The eight contact names sit in 13-byte slots from offset 26 to 129. The Parsing
                // cases for these keys index Contacts[0] to Contacts[7] directly, so the count is
                // checked here instead. CISLO1 is a separate field and not one of the eight.
                if (SXS26newConfiguration.Instance.Contacts != null && SXS26newConfiguration.Instance.Contacts.Count == 8)
                {
                    if (!Parsing("CISLO2", Shared.Shared.SubArray(buffer, curr = curr + 13, 13)))
                        return false;
                    if (!Parsing("CISLO3", Shared.Shared.SubArray(buffer, curr = curr + 13, 13)))
                        return false;
                    if (!Parsing("CISLO4", Shared.Shared.SubArray(buffer, curr = curr + 13, 13)))
                        return false;
                    if (!Parsing("CISLO5", Shared.Shared.SubArray(buffer, curr = curr + 13, 13)))
                        return false;
                    if (!Parsing("CISLO6", Shared.Shared.SubArray(buffer, curr = curr + 13, 13)))
                        return false;
                    if (!Parsing("CISLO7", Shared.Shared.SubArray(buffer, curr = curr + 13, 13)))
                        return false;
                    if (!Parsing("CISLO8", Shared.Shared.SubArray(buffer, curr = curr + 13, 13)))
                        return false;
                    if (!Parsing("CISLO9", Shared.Shared.SubArray(buffer, curr = curr + 13, 13)))
                        return false;
                }
                else
                    return false;
                #endregion

                // After the last contact slot the offset is 117 + 13 = 130. ADRESA1 and SIT1 take
                // one byte each and OBJEKT1 two, which places PGMInputs at 134 and
                // PGMInputsBalanced at 136.
                if (!Parsing("ADRESA1", Shared.Shared.SubArray(buffer, curr = curr + 13, 1)))
                    return false;
                if (!Parsing("SIT1", Shared.Shared.SubArray(buffer, curr = curr + 1, 1)))
                    return false;
                if (!Parsing("OBJEKT1", Shared.Shared.SubArray(buffer, curr = curr + 1, 2)))
                    return false;
                if (!Parsing("PGMInputs", Shared.Shared.SubArray(buffer, curr = curr + 2, 2)))
                    return false;
                if (!Parsing("PGMInputsBalanced", Shared.Shared.SubArray(buffer, curr = curr + 2, 2)))
                    return false;

                #region OUTPUTS
                // The two output names occupy 11-byte slots at 138 and 149.
                if (SXS26newConfiguration.Instance.Outputs != null && SXS26newConfiguration.Instance.Outputs.Count == 2)
                {
                    if (!Parsing("+VYSTUP1", Shared.Shared.SubArray(buffer, curr = curr + 2, 11)))
                        return false;
                    if (!Parsing("+VYSTUP2", Shared.Shared.SubArray(buffer, curr = curr + 11, 11)))
                        return false;
                }
                else
                    return false;
                #endregion

                #region INPUTS
                // Inputs must hold six entries, but only five names are stored, at 160, 171, 182,
                // 193 and 204. The sixth entry has no slot in this image.
                if (SXS26newConfiguration.Instance.Inputs != null && SXS26newConfiguration.Instance.Inputs.Count == 6)
                {
                    if (!Parsing("+DIN1", Shared.Shared.SubArray(buffer, curr = curr + 11, 11)))
                        return false;
                    if (!Parsing("+DIN2", Shared.Shared.SubArray(buffer, curr = curr + 11, 11)))
                        return false;
                    if (!Parsing("+DIN3", Shared.Shared.SubArray(buffer, curr = curr + 11, 11)))
                        return false;
                    if (!Parsing("+DIN4", Shared.Shared.SubArray(buffer, curr = curr + 11, 11)))
                        return false;
                    if (!Parsing("+DIN5", Shared.Shared.SubArray(buffer, curr = curr + 11, 11)))
                        return false;
                }
                else
                    return false;
                #endregion

                #region INPUTSBALANCED
                // Four balanced input names follow at 215, 226, 237 and 248, so the next field
                // begins at 259.
                if (SXS26newConfiguration.Instance.InputsBalanced != null && SXS26newConfiguration.Instance.InputsBalanced.Count == 4)
                {
                    if (!Parsing("+DIN1B", Shared.Shared.SubArray(buffer, curr = curr + 11, 11)))
                        return false;
                    if (!Parsing("+DIN2B", Shared.Shared.SubArray(buffer, curr = curr + 11, 11)))
                        return false;
                    if (!Parsing("+DIN3B", Shared.Shared.SubArray(buffer, curr = curr + 11, 11)))
                        return false;
                    if (!Parsing("+DIN4B", Shared.Shared.SubArray(buffer, curr = curr + 11, 11)))
                        return false;
                }
                else
                    return false;
                #endregion

                #region CONTINUALINPUT
                // Three one-byte bit fields sit at 259, 260 and 261. Parsing decodes each into
                // per-input or per-output settings.
                if (!Parsing("ContinualInputs", Shared.Shared.SubArray(buffer, curr = curr + 11, 1)))
                    return false;
                if (!Parsing("ContinualInputsBalanced", Shared.Shared.SubArray(buffer, curr = curr + 1, 1)))
                    return false;
                if (!Parsing("PGMOutputs", Shared.Shared.SubArray(buffer, curr = curr + 1, 1)))
                    return false;
                #endregion

                // The text block starts at 262. APN takes 21 bytes, then PAPPRJM and PAPHESL take
                // 16 each, ending at 315.
                if (!Parsing("APN", Shared.Shared.SubArray(buffer, curr = curr + 1, 21)))
                    return false;
                if (!Parsing("PAPPRJM", Shared.Shared.SubArray(buffer, curr = curr + 21, 16)))
                    return false;
                if (!Parsing("PAPHESL", Shared.Shared.SubArray(buffer, curr = curr + 16, 16)))
                    return false;
                if (!Parsing("UDRZ", Shared.Shared.SubArray(buffer, curr = curr + 16, 1)))
                    return false;
                if (!Parsing("TEST", Shared.Shared.SubArray(buffer, curr = curr + 1, 1)))
                    return false;
                if (!Parsing("IDCISLO", Shared.Shared.SubArray(buffer, curr = curr + 1, 4)))
                    return false;
                // MODIFIKACE occupies 321 to 329. Parsing reads only its first eight bytes, and it
                // can reject the whole image if the first digit or one of the range-checked digits
                // is out of bounds.
                if (!Parsing("MODIFIKACE", Shared.Shared.SubArray(buffer, curr = curr + 4, 9)))
                    return false;
                if (!Parsing("NoSendInfo", Shared.Shared.SubArray(buffer, curr = curr + 9, 1)))
                    return false;
                if (!Parsing("HESLO", Shared.Shared.SubArray(buffer, curr = curr + 1, 10)))
                    return false;
                if (!Parsing("USEINTERNALMAC", Shared.Shared.SubArray(buffer, curr = curr + 10, 1)))
                    return false;
                // The LAN block starts with a raw 6-byte MAC at 342. It is followed by a 4-byte
                // address at 348, a one-byte mask value at 352 and a two-byte port at 353.
                if (!Parsing("MACADDRESS", Shared.Shared.SubArray(buffer, curr = curr + 1, 6)))
                    return false;
                if (!Parsing("LANIPNET", Shared.Shared.SubArray(buffer, curr = curr + 6, 4)))
                    return false;
                if (!Parsing("LANNETMASK", Shared.Shared.SubArray(buffer, curr = curr + 4, 1)))
                    return false;
                if (!Parsing("LANPORTNET", Shared.Shared.SubArray(buffer, curr = curr + 1, 2)))
                    return false;
                // LANDHCP is a 15-byte text slot at 355, so the gateway address lands at 370.
                if (!Parsing("LANDHCP", Shared.Shared.SubArray(buffer, curr = curr + 2, 15)))
                    return false;
                if (!Parsing("LANGATE", Shared.Shared.SubArray(buffer, curr = curr + 15, 4)))
                    return false;
                if (!Parsing("LANIPPCO", Shared.Shared.SubArray(buffer, curr = curr + 4, 4)))
                    return false;
                if (!Parsing("LANPORTPCO", Shared.Shared.SubArray(buffer, curr = curr + 4, 2)))
                    return false;
                if (!Parsing("LANWAIT", Shared.Shared.SubArray(buffer, curr = curr + 2, 1)))
                    return false;
                if (!Parsing("LANUDR", Shared.Shared.SubArray(buffer, curr = curr + 1, 1)))
                    return false;
                if (!Parsing("LANZALUDRZ", Shared.Shared.SubArray(buffer, curr = curr + 1, 1)))
                    return false;
                if (!Parsing("GPRSZALUDRZ", Shared.Shared.SubArray(buffer, curr = curr + 1, 1)))
                    return false;
                if (!Parsing("SMSZALUDRZ", Shared.Shared.SubArray(buffer, curr = curr + 1, 1)))
                    return false;
                if (!Parsing("LANZTRATA", Shared.Shared.SubArray(buffer, curr = curr + 1, 1)))
                    return false;
                // The four SMS bitmaps each hold one byte per contact, eight bytes apiece, from
                // 386 to 417. The Parsing cases for them index Contacts by byte position without
                // checking the count, so the guard is repeated here.
                if (SXS26newConfiguration.Instance.Contacts != null && SXS26newConfiguration.Instance.Contacts.Count == 8)
                {
                    if (!Parsing("SMSEvents", Shared.Shared.SubArray(buffer, curr = curr + 1, 8)))
                        return false;
                    if (!Parsing("SMSInputs", Shared.Shared.SubArray(buffer, curr = curr + 8, 8)))
                        return false;
                    if (!Parsing("SMSInputsBalanced", Shared.Shared.SubArray(buffer, curr = curr + 8, 8)))
                        return false;
                    if (!Parsing("SMSObjects", Shared.Shared.SubArray(buffer, curr = curr + 8, 8)))
                        return false;
                }
                else
                    return false;
                // The CID tables are the largest part of the image. They hold 4 objects of 14
                // bytes at 418, 40 codes of 14 bytes (560) at 474, and 48 zones of 10 bytes (480)
                // at 1034.
                if (!Parsing("CIDObjects", Shared.Shared.SubArray(buffer, curr = curr + 8, 56)))
                    return false;
                if (!Parsing("CIDCodes", Shared.Shared.SubArray(buffer, curr = curr + 56, 560)))
                    return false;
                if (!Parsing("CIDZones", Shared.Shared.SubArray(buffer, curr = curr + 560, 480)))
                    return false;
                // 1034 + 480 = 1514 is the start of the per-contact send flags. The balanced-input
                // enable bits follow at 1515.
                if (!Parsing("SENDSTAV", Shared.Shared.SubArray(buffer, curr = curr + 480, 1)))
                    return false;
                if (!Parsing("EnabledInputsBalanced", Shared.Shared.SubArray(buffer, curr = curr + 1, 1)))
                    return false;

                // OutputsManaged is the last field read, at 1516. The parser ignores all bytes
                // from 1517 onwards, including the two checksum bytes written by
                // GetArrayConfiguration.
                if (!Parsing("OutputsManaged", Shared.Shared.SubArray(buffer, curr = curr + 1, 1)))
                    return false;
            }
            else
            {
                return false;
            }
            return true;
        }
        
        /// <summary>
        /// Builds the 1792-byte plain image from the shared instance by calling one Get helper per
        /// field. Each helper writes its slot and returns false on a failed check or exception. The
        /// offsets advance exactly as in ParsingByteArray, so any change to a field width must be
        /// made in both places. The first helper that returns false aborts the build and leaves
        /// array partly filled; the out parameter is assigned even then.
        /// </summary>
        public static bool GetArrayConfiguration(bool insertSumAtTheEnd, out byte[] array)
        {
            // The new array starts as all zeros. Any Get helper that skips writing, for example
            // for an empty string or a zero number, leaves its slot zero. Bytes 1517 to 1789 are
            // not written by any helper.
            array = new byte[1792];
            int curr;
            curr = 0;

            // PIN goes at offset 0. Each following call adds the width of the preceding field,
            // mirroring the parser's increments.
            if (!GetPIN(array, curr))
                return false;
            if (!GetDefaultInput(array, curr = curr + 8))
                return false;
            if (!GetIPADR1(array, curr = curr + 1))
                return false;
            if (!GetCislo1(array, curr = curr + 4))
                return false;

            #region Contacts
            // The eight contact names are written to 13-byte slots at 26 through 117. They go in
            // the same order in which CISLO2 to CISLO9 are read.
            if (!GetContacts(array, curr = curr + 13, 0))
                return false;
            if (!GetContacts(array, curr = curr + 13, 1))
                return false;
            if (!GetContacts(array, curr = curr + 13, 2))
                return false;
            if (!GetContacts(array, curr = curr + 13, 3))
                return false;
            if (!GetContacts(array, curr = curr + 13, 4))
                return false;
            if (!GetContacts(array, curr = curr + 13, 5))
                return false;
            if (!GetContacts(array, curr = curr + 13, 6))
                return false;
            if (!GetContacts(array, curr = curr + 13, 7))
                return false;
            #endregion

            if (!GetADRESA1(array, curr = curr + 13))
                return false;
            if (!GetSIT1(array, curr = curr + 1))
                return false;
            if (!GetOBJECT1(array, curr = curr + 1))
                return false;
            if (!GetPGMInputs(array, curr = curr + 2))
                return false;
            if (!GetPGMInputsBalanced(array, curr = curr + 2))
                return false;

            #region OUTPUTS
            // Output names go to 138 and 149. Input names go to 160 through 204, and balanced
            // input names to 215 through 248, matching the parser's slots.
            if (!GetOutputs(array, curr = curr + 2, 0))
                return false;
            if (!GetOutputs(array, curr = curr + 11, 1))
                return false;
            #endregion

            #region INPUTS
            if (!GetInputs(array, curr = curr + 11, 0))
                return false;
            if (!GetInputs(array, curr = curr + 11, 1))
                return false;
            if (!GetInputs(array, curr = curr + 11, 2))
                return false;
            if (!GetInputs(array, curr = curr + 11, 3))
                return false;
            if (!GetInputs(array, curr = curr + 11, 4))
                return false;
            #endregion

            #region INPUTSBALANCED
            if (!GetInputsBalanced(array, curr = curr + 11, 0))
                return false;
            if (!GetInputsBalanced(array, curr = curr + 11, 1))
                return false;
            if (!GetInputsBalanced(array, curr = curr + 11, 2))
                return false;
            if (!GetInputsBalanced(array, curr = curr + 11, 3))
                return false;
            #endregion

            // ContinualInputs at 259 is reached by adding 11, the width of the last balanced input
            // name.
            if (!GetContinualInputs(array, curr = curr + 11))
                return false;
            if (!GetContinualInputsBalanced(array, curr = curr + 1))
                return false;
            if (!GetPGMOutputs(array, curr = curr + 1))
                return false;
            if (!GetAPN(array, curr = curr + 1))
                return false;
            if (!GetPAPPRJM(array, curr = curr + 21))
                return false;
            if (!GetPAPHESL(array, curr = curr + 16))
                return false;
            if (!GetUDRZ(array, curr = curr + 16))
                return false;
            if (!GetTEST(array, curr = curr + 1))
                return false;
            if (!GetIDCISLO(array, curr = curr + 1))
                return false;
            // GetModification writes at 321. NoSendInfo follows nine bytes later at 330, the full
            // width of the MODIFIKACE slot.
            if (!GetModification(array, curr = curr + 4))
                return false;
            if (!GetNoSendInfo(array, curr = curr + 9))
                return false;
            if (!GetHESLO(array, curr = curr + 1))
                return false;
            if (!GetUSEINTERNALMAC(array, curr = curr + 10))
                return false;
            if (!GetMACADDRESS(array, curr = curr + 1))
                return false;
            if (!GetIPNET(array, curr = curr + 6))
                return false;
            if (!GetNetMask(array, curr = curr + 4))
                return false;
            if (!GetPortNet(array, curr = curr + 1))
                return false;
            if (!GetDHCP(array, curr = curr + 2))
                return false;
            if (!GetLanGate(array, curr = curr + 15))
                return false;
            if (!GetIpPCO(array, curr = curr + 4))
                return false;
            if (!GetPortPCO(array, curr = curr + 4))
                return false;
            if (!GetLanWait(array, curr = curr + 2))
                return false;
            if (!GetLanUdrz(array, curr = curr + 1))
                return false;
            if (!GetLanZalUdrz(array, curr = curr + 1))
                return false;
            if (!GetGPRSZalUdrz(array, curr = curr + 1))
                return false;
            if (!GetSMSZalUdrz(array, curr = curr + 1))
                return false;
            if (!GetLanZtrat(array, curr = curr + 1))
                return false;
            // The four SMS bitmap groups are written at 386, 394, 402 and 410, one byte per
            // contact.
            if (!GetSMSEvents(array, curr = curr + 1))
                return false;
            if (!GetSMSInputs(array, curr = curr + 8))
                return false;
            if (!GetSMSInputsBalanced(array, curr = curr + 8))
                return false;
            if (!GetSMSObjects(array, curr = curr + 8))
                return false;
            // Object slots are written at 418, 432, 446 and 460, each 14 bytes after the one
            // before.
            if (!GetCIDObj(array, curr = curr + 8, 0))
                return false;
            if (!GetCIDObj(array, curr = curr + 14, 1))
                return false;
            if (!GetCIDObj(array, curr = curr + 14, 2))
                return false;
            if (!GetCIDObj(array, curr = curr + 14, 3))
                return false;
            // The first code slot is 14 bytes after the last object slot, so code i lands at 474 +
            // 14 × i. The last code lands at 1020.
            for (int i = 0; i < 40; i++)
            {
                if (!GetCIDCodes(array, curr = curr + 14, i))
                    return false;
            }
            // start carries the result of one zone write into the next iteration, where a false
            // value stops the build.
            bool start = true;
            for (int i = 0; i < 48; i++)
            {
                if (!start)
                    return false;
                // The first zone comes after the last 14-byte code slot, at 1020 + 14 = 1034.
                // Later zones are 10 bytes apart, so zone 47 is at 1504.
                if (i == 0)
                    start = GetCIDZones(array, curr = curr + 14, i);
                else
                    start = GetCIDZones(array, curr = curr + 10, i);
            }
            // 1504 + 10 = 1514 matches the parser's SENDSTAV offset. The enable bits follow at
            // 1515 and OutputsManaged at 1516.
            if (!GetSendStav(array, curr = curr + 10))
                return false;
            if (!GetContinualInputsEnabled(array, curr = curr + 1))
                return false;
            if (!GetOutputsManaged(array, curr = curr + 1))
                return false;
            // The sum is computed over the plain image, before SaveConfiguration encrypts it.
            if (insertSumAtTheEnd)
            {
                // xsum adds each byte from 0 to 1789 as a non-negative value. The cast back to
                // Int16 keeps only the low 16 bits, so in the default unchecked context the total
                // wraps around.
                Int16 xsum = 0;
                for (int i = 0; i < array.Length - 2; i++)
                {
                    xsum = (Int16)(xsum + (short)array[i]);
                }
                // The sum is stored little-endian, with the low byte at 1790 and the high byte at
                // 1791. For a byte total of 300 (0x012C), 1790 gets 44 and 1791 gets 1. The mask
                // after the shift removes the sign bits that a negative Int16 carries into the
                // shifted int.
                array[array.Length - 2] = (byte)(xsum & 255);
                array[array.Length - 1] = (byte)(xsum >> 8 & 255);
            }
            return true;
        }
        /// <summary>
        /// Decodes one field slice into SXS26newConfiguration.Instance, chosen by key. Returns
        /// false for an unknown key, a slice of the wrong length, or a value that fails its check.
        /// Some cases return at once and others set retVal and break, which gives the caller the
        /// same result. Cases that index collections without their own guard rely on
        /// ParsingByteArray having checked the counts. Several bit cases only set values for set
        /// bits, so cleared bits keep whatever the instance held before the load.
        /// </summary>
        private static bool Parsing(string key, byte[] data)
        {
            bool retVal = true;
            switch (key)
            {
                // Two bytes of per-input bits. A set bit in the first byte assigns ProgramOutput
                // 1, and a set bit in the second byte assigns ProgramOutput 2. Only the first five
                // inputs are covered, matching GetPGMInputs.
                case "PGMInputs":
                    if (data.Length == 2)
                    {
                        if (SXS26newConfiguration.Instance.Inputs != null && SXS26newConfiguration.Instance.Inputs.Count == 6)
                        {
                            string part1 = Shared.Shared.HexToBinary(Shared.Shared.ByteToHexString(new byte[] { data[0] }));
                            string part2 = Shared.Shared.HexToBinary(Shared.Shared.ByteToHexString(new byte[] { data[1] }));
                            // The text from HexToBinary is left-padded to five digits. The
                            // leftmost digit then maps to Inputs[4] and the rightmost to
                            // Inputs[0], through index Count - 2 - i = 4 - i. For example, text
                            // 101 becomes 00101, which sets ProgramOutput 1 on Inputs[2] and
                            // Inputs[0]. A set digit further left than the fifth from the right
                            // would give a negative index and an exception.
                            if (!string.IsNullOrEmpty(part1) && part1.Length > 0)
                            {
                                if (part1.Length < 5)
                                    part1 = part1.PadLeft(5, '0');
                                for (int i = 0; i < part1.Length; i++)
                                {
                                    if (part1[i] == '1')
                                    {
                                        SXS26newConfiguration.Instance.Inputs[SXS26newConfiguration.Instance.Inputs.Count - 2 - (i)].ProgramOutput = 1;
                                    }
                                }
                            }
                            // The second byte is applied after the first, so an input whose bit is
                            // set in both bytes ends with ProgramOutput 2. Inputs with neither bit
                            // set are not reset.
                            if (!string.IsNullOrEmpty(part2) && part2.Length > 0)
                            {
                                if (part2.Length < 5)
                                    part2 = part2.PadLeft(5, '0');

                                for (int i = 0; i < part2.Length; i++)
                                {
                                    if (part2[i] == '1')
                                    {
                                        SXS26newConfiguration.Instance.Inputs[SXS26newConfiguration.Instance.Inputs.Count - 2 - (i)].ProgramOutput = 2;
                                    }
                                }
                            }
                        }
                        else
                            retVal = false;
                    }
                    else
                        retVal = false;
                    break;
                // Uses the same two-byte scheme for the four balanced inputs. The text is padded
                // to four digits and indexed by Count - 1 - i = 3 - i, so the rightmost digit maps
                // to InputsBalanced[0]. For example, text 1001 sets entries 3 and 0.
                case "PGMInputsBalanced":
                    if (data.Length == 2)
                    {
                        if (SXS26newConfiguration.Instance.InputsBalanced != null && SXS26newConfiguration.Instance.InputsBalanced.Count == 4)
                        {
                            string part1 = Shared.Shared.HexToBinary(Shared.Shared.ByteToHexString(new byte[] { data[0] }));
                            string part2 = Shared.Shared.HexToBinary(Shared.Shared.ByteToHexString(new byte[] { data[1] }));
                            if (!string.IsNullOrEmpty(part1) && part1.Length > 0)
                            {
                                if (part1.Length < 4)
                                    part1 = part1.PadLeft(4, '0');
                                for (int i = 0; i < part1.Length; i++)
                                {
                                    if (part1[i] == '1')
                                    {
                                        SXS26newConfiguration.Instance.InputsBalanced[SXS26newConfiguration.Instance.InputsBalanced.Count - 1 - (i)].ProgramOutput = 1;
                                    }
                                }
                            }
                            if (!string.IsNullOrEmpty(part2) && part2.Length > 0)
                            {
                                if (part2.Length < 4)
                                    part2 = part2.PadLeft(4, '0');

                                for (int i = 0; i < part2.Length; i++)
                                {
                                    if (part2[i] == '1')
                                    {
                                        SXS26newConfiguration.Instance.InputsBalanced[SXS26newConfiguration.Instance.InputsBalanced.Count - 1 - (i)].ProgramOutput = 2;
                                    }
                                }
                            }
                        }
                        else
                            retVal = false;
                    }
                    else
                        retVal = false;
                    break;
                // One byte holds a continual flag per input, with the rightmost digit for
                // Inputs[0]. Unlike the PGM cases, every digit assigns either true or false, so
                // after padding all five flags are overwritten.
                case "ContinualInputs":
                    if (data.Length == 1)
                    {
                        if (SXS26newConfiguration.Instance.Inputs != null && SXS26newConfiguration.Instance.Inputs.Count == 6)
                        {
                            string part = Shared.Shared.HexToBinary(Shared.Shared.ByteToHexString(new byte[] { data[0] }));
                            if (!string.IsNullOrEmpty(part) && part.Length > 0)
                            {
                                if (part.Length < 5)
                                    part = part.PadLeft(5, '0');
                                for (int i = 0; i < part.Length; i++)
                                {
                                    if (part[i] == '1')
                                    {
                                        SXS26newConfiguration.Instance.Inputs[SXS26newConfiguration.Instance.Inputs.Count - 2 - (i)].IsContinual = true;
                                    }
                                    else
                                        SXS26newConfiguration.Instance.Inputs[SXS26newConfiguration.Instance.Inputs.Count - 2 - (i)].IsContinual = false;
                                }
                            }
                        }
                        else
                            retVal = false;
                    }
                    else
                        retVal = false;
                    break;
                // Balanced counterpart of ContinualInputs: four digits, indexed 3 - i, each
                // writing true or false to IsContinual.
                case "ContinualInputsBalanced":
                    if (data.Length == 1)
                    {
                        if (SXS26newConfiguration.Instance.InputsBalanced != null && SXS26newConfiguration.Instance.InputsBalanced.Count == 4)
                        {
                            string part = Shared.Shared.HexToBinary(Shared.Shared.ByteToHexString(new byte[] { data[0] }));
                            if (!string.IsNullOrEmpty(part) && part.Length > 0)
                            {
                                if (part.Length < 4)
                                    part = part.PadLeft(4, '0');
                                for (int i = 0; i < part.Length; i++)
                                {
                                    if (part[i] == '1')
                                    {
                                        SXS26newConfiguration.Instance.InputsBalanced[SXS26newConfiguration.Instance.InputsBalanced.Count - 1 - (i)].IsContinual = true;
                                    }
                                    else
                                        SXS26newConfiguration.Instance.InputsBalanced[SXS26newConfiguration.Instance.InputsBalanced.Count - 1 - (i)].IsContinual = false;
                                }
                            }
                        }
                        else
                            retVal = false;
                    }
                    else
                        retVal = false;
                    break;
                // Same layout as ContinualInputsBalanced, but it writes IsEnabled. Its byte sits
                // at 1515, apart from the other balanced-input bits.
                case "EnabledInputsBalanced":
                    if (data.Length == 1)
                    {
                        if (SXS26newConfiguration.Instance.InputsBalanced != null && SXS26newConfiguration.Instance.InputsBalanced.Count == 4)
                        {
                            string part = Shared.Shared.HexToBinary(Shared.Shared.ByteToHexString(new byte[] { data[0] }));
                            if (!string.IsNullOrEmpty(part) && part.Length > 0)
                            {
                                if (part.Length < 4)
                                    part = part.PadLeft(4, '0');
                                for (int i = 0; i < part.Length; i++)
                                {
                                    if (part[i] == '1')
                                    {
                                        SXS26newConfiguration.Instance.InputsBalanced[SXS26newConfiguration.Instance.InputsBalanced.Count - 1 - (i)].IsEnabled = true;
                                    }
                                    else
                                        SXS26newConfiguration.Instance.InputsBalanced[SXS26newConfiguration.Instance.InputsBalanced.Count - 1 - (i)].IsEnabled = false;
                                }
                            }
                        }
                        else
                            retVal = false;
                    }
                    else
                        retVal = false;
                    break;
                // The default-input byte carries a leading marker bit plus one bit per input. A
                // zero byte, whose binary text is 0, leaves the states untouched and succeeds. Any
                // other value must give exactly six binary digits, or the field fails.
                // GetDefaultInput prepends the marker 1 so that its output has that form.
                case "DefaultInput":
                    if (data.Length == 1)
                    {
                        if (SXS26newConfiguration.Instance.Inputs != null && SXS26newConfiguration.Instance.Inputs.Count == 6)
                        {
                            string part = Shared.Shared.HexToBinary(Shared.Shared.ByteToHexString(new byte[] { data[0] }));
                            if (!string.IsNullOrEmpty(part) && part.Length > 0)
                            {
                                // The break leaves the switch with retVal still true, so a zero
                                // byte is accepted without changing any input.
                                if (part.Length == 1 && part == "0")
                                    break;
                                else if (part.Length != 6)
                                    return false;
                                int curr = 0;
                                // The loop stops before index 0, which skips the marker digit, and
                                // walks from the rightmost digit. Digit 5 maps to Inputs[0] and
                                // digit 1 to Inputs[4]. For 100001 (33), only Inputs[0].State
                                // becomes 1. Zero bits do not reset a State.
                                for (int i = part.Length - 1; i > 0; i--)
                                {
                                    if (part[i] == '1')
                                        SXS26newConfiguration.Instance.Inputs[curr].State = 1;
                                    curr = curr + 1;
                                }
                            }
                            else
                                retVal = false;
                        }
                        else
                            retVal = false;
                    }
                    else
                        retVal = false;
                    break;
                // One byte encodes a state of 0, 1 or 2 for each of the two outputs as six one-hot
                // bits, as built by GetPGMOutputs. After padding to six digits, each digit
                // position maps to a fixed output and state.
                case "PGMOutputs":
                    if (data.Length == 1)
                    {
                        if (SXS26newConfiguration.Instance.Outputs != null && SXS26newConfiguration.Instance.Outputs.Count == 2)
                        {
                            string part = Shared.Shared.HexToBinary(Shared.Shared.ByteToHexString(new byte[] { data[0] }));
                            if (!string.IsNullOrEmpty(part) && part.Length > 0)
                            {
                                if (part.Length < 6)
                                    part = part.PadLeft(6, '0');
                                for (int i = 0; i < part.Length; i++)
                                {
                                    if (part[i] == '1')
                                    {
                                        // The mapping runs from the high bit down. Digits 0 and 1
                                        // mean state 2 for outputs 1 and 0, digits 2 and 3 mean
                                        // state 1, and digits 4 and 5 mean state 0. For example,
                                        // 100100 (36) sets Outputs[1].State = 2 and
                                        // Outputs[0].State = 1. If more than one bit is set for
                                        // the same output, the later digit wins, which is the
                                        // lower state.
                                        if (i == 0)
                                            SXS26newConfiguration.Instance.Outputs[1].State = 2;
                                        else if (i == 1)
                                            SXS26newConfiguration.Instance.Outputs[0].State = 2;
                                        else if (i == 2)
                                            SXS26newConfiguration.Instance.Outputs[1].State = 1;
                                        else if (i == 3)
                                            SXS26newConfiguration.Instance.Outputs[0].State = 1;
                                        else if (i == 4)
                                            SXS26newConfiguration.Instance.Outputs[1].State = 0;
                                        else if (i == 5)
                                            SXS26newConfiguration.Instance.Outputs[0].State = 0;
                                    }
                                }
                            }
                        }
                        else
                            retVal = false;
                    }
                    else
                        retVal = false;
                    break;
                // Eight bytes, one per contact. Each byte becomes a string of the 1-based
                // positions of its set bits, counted from the rightmost digit, and is stored in
                // SelectedSMS. For example, byte 5 gives text 101, which produces 13. A byte whose
                // binary text has no 1 yields an empty selection.
                case "SMSEvents":
                    if (data.Length == 8)
                    {
                        for (int i = 0; i < data.Length; i++)
                        {
                            string currByte = Shared.Shared.HexToBinary(Shared.Shared.ByteToHexString(new byte[] { data[i] }));
                            if (!string.IsNullOrEmpty(currByte) && currByte.Length > 0)
                            {
                                if (currByte.Length < 3)
                                    currByte = currByte.PadLeft(3, '0');
                                string currData = string.Empty;
                                int curr = 1;
                                // curr counts bit positions from 1 while j moves leftwards, so the
                                // rightmost digit is position 1. Padding adds only leading zeros
                                // and does not change which positions are reported.
                                for (int j = currByte.Length - 1; j >= 0; j--)
                                {
                                    if (currByte[j] == '1')
                                    {
                                        currData += curr;
                                    }
                                    curr = curr + 1;
                                }
                                SXS26newConfiguration.Instance.Contacts[i].SelectedSMS = currData;
                            }
                        }
                    }
                    else
                        retVal = false;
                    break;
                // Same encoding as SMSEvents, padded to five digits, while GetSMSInputs writes up
                // to six bits for positions 1 to 6. For example, byte 18 has text 10010 and gives
                // 25.
                case "SMSInputs":
                    if (data.Length == 8)
                    {
                        for (int i = 0; i < data.Length; i++)
                        {
                            string currByte = Shared.Shared.HexToBinary(Shared.Shared.ByteToHexString(new byte[] { data[i] }));
                            if (!string.IsNullOrEmpty(currByte) && currByte.Length > 0)
                            {
                                if (currByte.Length < 5)
                                    currByte = currByte.PadLeft(5, '0');
                                string currData = string.Empty;
                                int curr = 1;
                                for (int j = currByte.Length - 1; j >= 0; j--)
                                {
                                    if (currByte[j] == '1')
                                    {
                                        currData += curr;
                                    }
                                    curr = curr + 1;
                                }
                                SXS26newConfiguration.Instance.Contacts[i].SelectedInputs = currData;
                            }
                        }
                    }
                    else
                        retVal = false;
                    break;
                // Four-digit variant for the balanced inputs, reporting positions 1 to 4 into
                // SelectedInputsBalanced.
                case "SMSInputsBalanced":
                    if (data.Length == 8)
                    {
                        for (int i = 0; i < data.Length; i++)
                        {
                            string currByte = Shared.Shared.HexToBinary(Shared.Shared.ByteToHexString(new byte[] { data[i] }));
                            if (!string.IsNullOrEmpty(currByte) && currByte.Length > 0)
                            {
                                if (currByte.Length < 4)
                                    currByte = currByte.PadLeft(4, '0');
                                string currData = string.Empty;
                                int curr = 1;
                                for (int j = currByte.Length - 1; j >= 0; j--)
                                {
                                    if (currByte[j] == '1')
                                    {
                                        currData += curr;
                                    }
                                    curr = curr + 1;
                                }
                                SXS26newConfiguration.Instance.Contacts[i].SelectedInputsBalanced = currData;
                            }
                        }
                    }
                    else
                        retVal = false;
                    break;
                // Four-digit variant for the contact's object selection, reporting positions 1 to
                // 4 into SelectedObjects.
                case "SMSObjects":
                    if (data.Length == 8)
                    {
                        for (int i = 0; i < data.Length; i++)
                        {
                            string currByte = Shared.Shared.HexToBinary(Shared.Shared.ByteToHexString(new byte[] { data[i] }));
                            if (!string.IsNullOrEmpty(currByte) && currByte.Length > 0)
                            {
                                if (currByte.Length < 4)
                                    currByte = currByte.PadLeft(4, '0');
                                string currData = string.Empty;
                                int curr = 1;
                                for (int j = currByte.Length - 1; j >= 0; j--)
                                {
                                    if (currByte[j] == '1')
                                    {
                                        currData += curr;
                                    }
                                    curr = curr + 1;
                                }
                                SXS26newConfiguration.Instance.Contacts[i].SelectedObjects = currData;
                            }
                        }
                    }
                    else
                        retVal = false;
                    break;
                // Four 14-byte object slots, each read as text. Text longer than four characters
                // is split into a four-character CID and the rest as Name, but only if the CID
                // passes IsValidCodeHex; otherwise the whole image is rejected. Text of four
                // characters or fewer becomes the CID with an empty Name. An empty slot leaves the
                // object unchanged.
                case "CIDObjects":
                    if (data.Length == 56)
                    {
                        if (SXS26newConfiguration.Instance.Objects != null && SXS26newConfiguration.Instance.Objects.Count == 4)
                        {
                            string part = string.Empty;
                            for (int i = 0; i < 4; i++)
                            {
                                // Slot i spans bytes 14 × i to 14 × i + 13 of the 56-byte slice,
                                // and both branches read that range.
                                if (i == 0)
                                    part = Shared.Shared.ConvertToCharFromByteArray(Shared.Shared.SubArray(data, 0, 14));
                                else
                                    part = Shared.Shared.ConvertToCharFromByteArray(Shared.Shared.SubArray(data, i * 14, 14));
                                if (!string.IsNullOrEmpty(part))
                                {
                                    if (part.Length > 4)
                                    {
                                        if (Shared.Shared.IsValidCodeHex(part.Substring(0, 4)))
                                        {
                                            SXS26newConfiguration.Instance.Objects[i].CID = part.Substring(0, 4);
                                            SXS26newConfiguration.Instance.Objects[i].Name = part.Substring(4, part.Length - 4);
                                        }
                                        else
                                            return false;
                                    }
                                    else
                                    {
                                        SXS26newConfiguration.Instance.Objects[i].CID = part;
                                        SXS26newConfiguration.Instance.Objects[i].Name = string.Empty;
                                    }
                                }
                            }
                        }
                        else
                            retVal = false;
                    }
                    else
                        retVal = false;
                    break;
                // Forty 14-byte slots, split like the object slots but checked with IsValidCode
                // instead of IsValidCodeHex. A slot whose first four characters fail the check is
                // skipped and keeps its previous CID and Description, without failing the load.
                case "CIDCodes":
                    if (data.Length == 560)
                    {
                        if (SXS26newConfiguration.Instance.Codes != null && SXS26newConfiguration.Instance.Codes.Count == 40)
                        {
                            string part = string.Empty;
                            for (int i = 0; i < 40; i++)
                            {
                                if (i == 0)
                                    part = Shared.Shared.ConvertToCharFromByteArray(Shared.Shared.SubArray(data, 0, 14));
                                else
                                    part = Shared.Shared.ConvertToCharFromByteArray(Shared.Shared.SubArray(data, i * 14, 14));
                                if (!string.IsNullOrEmpty(part))
                                {
                                    if (part.Length > 4)
                                    {
                                        if (Shared.Shared.IsValidCode(part.Substring(0, 4)))
                                        {
                                            SXS26newConfiguration.Instance.Codes[i].CID = part.Substring(0, 4);
                                            SXS26newConfiguration.Instance.Codes[i].Description = part.Substring(4, part.Length - 4);
                                        }
                                    }
                                    else
                                    {
                                        SXS26newConfiguration.Instance.Codes[i].CID = part;
                                        SXS26newConfiguration.Instance.Codes[i].Description = string.Empty;
                                    }
                                }
                            }
                        }
                        else
                            retVal = false;
                    }
                    else
                        retVal = false;
                    break;
                // Forty-eight 10-byte slots. Each non-empty text is trimmed and stored as the zone
                // Description, and empty slots leave the zone unchanged.
                case "CIDZones":
                    if (data.Length == 480)
                    {
                        if (SXS26newConfiguration.Instance.Zones != null && SXS26newConfiguration.Instance.Zones.Count == 48)
                        {
                            string part = string.Empty;
                            for (int i = 0; i < 48; i++)
                            {
                                part = string.Empty;
                                if (i == 0)
                                    part = Shared.Shared.ConvertToCharFromByteArray(Shared.Shared.SubArray(data, 0, 10));
                                else
                                    part = Shared.Shared.ConvertToCharFromByteArray(Shared.Shared.SubArray(data, i * 10, 10));
                                if (!string.IsNullOrEmpty(part))
                                {
                                    SXS26newConfiguration.Instance.Zones[i].Description = part.Trim();
                                }
                            }
                        }
                        else
                            retVal = false;
                    }
                    else
                        retVal = false;
                    break;
                // Nine bytes of digit characters, of which only the first eight are examined. Each
                // byte is converted to a one-character string and parsed as an int, and a byte
                // that is not a digit is skipped without failing. Digit 0 must be 9. Digits 1 to 3
                // switch EZS, CRYPTED and CENTRAL on when they are 1, but never switch them off.
                case "MODIFIKACE":
                    if (data.Length == 9)
                    {
                        int valueInt;
                        for (int i = 0; i < data.Length - 1; i++)
                            if (int.TryParse(Shared.Shared.ConvertToCharFromByteArray(new byte[] { data[i] }), out valueInt))
                                switch (i)
                                {
                                    case 0:
                                        if (valueInt != 9)
                                            return false;
                                        break;
                                    case 1:
                                        if (valueInt == 1)
                                            SXS26newConfiguration.Instance.EZS = true;
                                        break;
                                    case 2:
                                        if (valueInt == 1)
                                            SXS26newConfiguration.Instance.CRYPTED = true;
                                        break;
                                    case 3:
                                        if (valueInt == 1)
                                            SXS26newConfiguration.Instance.CENTRAL = true;
                                        break;
                                    case 4:
                                        // Byte 4 feeds SelectedPathBackup2, byte 5
                                        // SelectedPathBackup1, byte 6 SelectedPathMain and byte 7
                                        // SelectedConnection. A digit of 4 or more in any of them
                                        // rejects the whole image.
                                        if (valueInt >= 0 && valueInt < 4)
                                            SXS26newConfiguration.Instance.SelectedPathBackup2 = valueInt;
                                        else
                                            return false;
                                        break;
                                    case 5:
                                        if (valueInt >= 0 && valueInt < 4)
                                            SXS26newConfiguration.Instance.SelectedPathBackup1 = valueInt;
                                        else
                                            return false;
                                        break;
                                    case 6:
                                        if (valueInt >= 0 && valueInt < 4)
                                            SXS26newConfiguration.Instance.SelectedPathMain = valueInt;
                                        else
                                            return false;
                                        break;
                                    case 7:
                                        if (valueInt >= 0 && valueInt < 4)
                                            SXS26newConfiguration.Instance.SelectedConnection = valueInt;
                                        else
                                            return false;
                                        break;
                                }
                    }
                    else
                        retVal = false;
                    break;
                // Ten bytes of text, with surrounding whitespace trimmed.
                case "HESLO":
                    if (data.Length == 10)
                    {
                        string value = Shared.Shared.ConvertToCharFromByteArray(data).Trim();
                        SXS26newConfiguration.Instance.HESLO = value;
                    }
                    else
                        return false;
                    break;
                // Eight bytes of digit text. If the text does not parse as an int, PIN keeps its
                // previous value and the field still succeeds.
                case "PIN":
                    if (data.Length == 8)
                    {
                        int value = 0;
                        if (int.TryParse(Shared.Shared.ConvertToCharFromByteArray(data), out value))
                            SXS26newConfiguration.Instance.PIN = value;
                    }
                    else
                        return false;
                    break;
                case "USEINTERNALMAC":
                    // Only a byte value of exactly 1 means true; any other value gives false.
                    SXS26newConfiguration.Instance.USEINTERNALMAC = data[0] == 1 ? true : false;
                    break;
                case "MACADDRESS":
                    // The six raw bytes are stored as hex text. GetMACADDRESS converts that text
                    // back, padding it to 12 hex digits first.
                    string s = Shared.Shared.ByteToHexString(data);
                    if (s != null)
                        SXS26newConfiguration.Instance.MACADDRESS = s;
                    else
                        return false;
                    break;
                case "LANIPNET":
                    IPAddress localIpNet = null;
                    // The four bytes are turned into text by ConvertToDecFromByteArray and parsed
                    // by IPAddress.TryParse. If parsing fails, the out value stays null and the
                    // field fails. Otherwise the address's ToString text is stored. LANIPPCO,
                    // LANGATE and IPADR1 use the same pattern.
                    IPAddress.TryParse(Shared.Shared.ConvertToDecFromByteArray(data, true), out localIpNet);
                    if (localIpNet != null)
                        SXS26newConfiguration.Instance.LANIPNET = localIpNet.ToString();
                    else
                        return false;
                    break;
                case "LANPORTNET":
                    // Ports are little-endian, with the second byte as the high byte. For example,
                    // bytes 0x90 and 0x1F give 256 × 31 + 144 = 8080, which is what GetPortNet
                    // writes for 8080.
                    if (data.Length == 2)
                        SXS26newConfiguration.Instance.LANPORTNET = 256 * data[1] + data[0];
                    else
                        return false;
                    break;
                case "LANDHCP":
                    if (data.Length == 15)
                    {
                        SXS26newConfiguration.Instance.LANDHCP = Shared.Shared.ConvertToCharFromByteArray(data);
                    }
                    else
                        return false;
                    break;
                case "LANIPPCO":
                    IPAddress currIPPCO = null;
                    IPAddress.TryParse(Shared.Shared.ConvertToDecFromByteArray(data, true), out currIPPCO);
                    if (currIPPCO != null)
                        SXS26newConfiguration.Instance.LANIPPCO = currIPPCO.ToString();
                    else
                        return false;
                    break;
                case "LANPORTPCO":
                    if (data.Length == 2)
                        SXS26newConfiguration.Instance.LANPORTPCO = 256 * data[1] + data[0];
                    else
                        return false;
                    break;
                case "LANUDR":
                    // Single-byte numbers are read as decimal text through
                    // ConvertToDecFromByteArray and parsed back to int, so a one-byte slice yields
                    // 0 to 255. LANWAIT, LANZALUDRZ, LANZTRATA, UDRZ, GPRSZALUDRZ, SIT1, ADRESA1,
                    // TEST and SMSZALUDRZ follow the same pattern.
                    int valueLanUdrzInt = 0;
                    if (data.Length == 1 && int.TryParse(Shared.Shared.ConvertToDecFromByteArray(data, false), out valueLanUdrzInt))
                        SXS26newConfiguration.Instance.LANUDR = valueLanUdrzInt;
                    else
                        return false;
                    break;
                case "LANGATE":
                    IPAddress valueGateIP = null;
                    IPAddress.TryParse(Shared.Shared.ConvertToDecFromByteArray(data, true), out valueGateIP);
                    if (valueGateIP != null)
                        SXS26newConfiguration.Instance.LANGATE = valueGateIP.ToString();
                    else
                        return false;
                    break;
                case "LANWAIT":
                    int valueLanWaitInt = 0;
                    if (data.Length == 1 && int.TryParse(Shared.Shared.ConvertToDecFromByteArray(data, false), out valueLanWaitInt))
                        SXS26newConfiguration.Instance.LANWAIT = valueLanWaitInt;
                    else
                        return false;
                    break;
                case "LANZALUDRZ":
                    int valueLanZalUdrzInt = 0;
                    if (data.Length == 1 && int.TryParse(Shared.Shared.ConvertToDecFromByteArray(data, false), out valueLanZalUdrzInt))
                        SXS26newConfiguration.Instance.LANZALUDRZ = valueLanZalUdrzInt;
                    else
                        return false;
                    break;
                case "IDCISLO":
                    if (data.Length == 4)
                    {
                        string value = Shared.Shared.ConvertToCharFromByteArray(data);
                        SXS26newConfiguration.Instance.IDCISLO = value;
                    }
                    else
                        return false;
                    break;
                // The byte value is cast to SubnetMaskEnum. GetNetMask writes the enum's integer
                // value back the same way.
                case "LANNETMASK":
                    int netMaskValue = 0;
                    if (data.Length == 1 && int.TryParse(Shared.Shared.ConvertToDecFromByteArray(data, false), out netMaskValue))
                        SXS26newConfiguration.Instance.LANNETMASK = (SubnetMaskEnum)netMaskValue;
                    else
                        return false;
                    break;
                case "LANZTRATA":
                    int ztrataValue = 0;
                    if (data.Length == 1 && int.TryParse(Shared.Shared.ConvertToDecFromByteArray(data, false), out ztrataValue))
                        SXS26newConfiguration.Instance.LANZTRATA = ztrataValue;
                    else
                        return false;
                    break;
                // APN, CISLO1, PAPPRJM and PAPHESL accept any slice up to their slot width and
                // store the converted text without trimming.
                case "APN":
                    if (data.Length <= 21)
                    {
                        string value = Shared.Shared.ConvertToCharFromByteArray(data);
                        SXS26newConfiguration.Instance.APN = value;
                    }
                    else
                        return false;
                    break;
                case "IPADR1":
                    IPAddress localIP = null;
                    IPAddress.TryParse(Shared.Shared.ConvertToDecFromByteArray(data, true), out localIP);
                    if (localIP != null)
                        SXS26newConfiguration.Instance.IPADR1 = localIP.ToString();
                    else
                        return false;
                    break;
                // Little-endian like the ports, so bytes 232 and 3 give 1000.
                case "OBJEKT1":
                    if (data.Length == 2)
                        SXS26newConfiguration.Instance.OBJEKT1 = 256 * data[1] + data[0];
                    else
                        return false;
                    break;
                case "UDRZ":
                    int udrzValue = 0;
                    if (data.Length == 1 && int.TryParse(Shared.Shared.ConvertToDecFromByteArray(data, false), out udrzValue))
                        SXS26newConfiguration.Instance.UDRZ = udrzValue;
                    else
                        return false;
                    break;
                case "GPRSZALUDRZ":
                    int gprsValue = 0;
                    if (data.Length == 1 && int.TryParse(Shared.Shared.ConvertToDecFromByteArray(data, false), out gprsValue))
                        SXS26newConfiguration.Instance.GPRSZALUDRZ = gprsValue;
                    else
                        return false;
                    break;
                case "CISLO1":
                    if (data.Length <= 13)
                    {
                        string value = Shared.Shared.ConvertToCharFromByteArray(data);
                        SXS26newConfiguration.Instance.CISLO1 = value;
                    }
                    else
                        return false;
                    break;
                case "SIT1":
                    int valueIntSit = 0;
                    if (data.Length == 1 && int.TryParse(Shared.Shared.ConvertToDecFromByteArray(data, false), out valueIntSit))
                        SXS26newConfiguration.Instance.SIT1 = valueIntSit;
                    else
                        return false;
                    break;
                case "ADRESA1":
                    int valueIntAdr = 0;
                    if (data.Length == 1 && int.TryParse(Shared.Shared.ConvertToDecFromByteArray(data, false), out valueIntAdr))
                        SXS26newConfiguration.Instance.ADRESA1 = valueIntAdr;
                    else
                        return false;
                    break;
                case "TEST":
                    int valueIntT = 0;
                    if (data.Length == 1)
                    {
                        if (int.TryParse(Shared.Shared.ConvertToDecFromByteArray(data, false), out valueIntT))
                            SXS26newConfiguration.Instance.TEST = valueIntT;
                        else
                            return false;
                    }
                    else
                        return false;
                    break;
                case "NoSendInfo":
                    if (data.Length == 1)
                    {
                        bool val = false;
                        // The byte is compared as decimal text, so only a value of 1 sets
                        // NOSENDINFO. Unlike the bit cases, the flag is assigned in both outcomes.
                        if (Shared.Shared.ConvertToDecFromByteArray(data, false) == "1")
                            val = true;
                        SXS26newConfiguration.Instance.NOSENDINFO = val;
                    }
                    else
                        return false;
                    break;
                case "SMSZALUDRZ":
                    int valueIntZalUdrz = 0;
                    if (data.Length == 1 && int.TryParse(Shared.Shared.ConvertToDecFromByteArray(data, false), out valueIntZalUdrz))
                        SXS26newConfiguration.Instance.SMSZALUDRZ = valueIntZalUdrz;
                    else
                        return false;
                    break;
                // The name cases index the collections directly and check neither length nor
                // count, so ParsingByteArray's guards must run first. +DIN1 to +DIN5 map to
                // Inputs[0] to Inputs[4], +DIN1B to +DIN4B to InputsBalanced[0] to [3], and
                // +VYSTUP1 and +VYSTUP2 to Outputs[0] and [1].
                case "+DIN1":
                    SXS26newConfiguration.Instance.Inputs[0].Name = Shared.Shared.ConvertToCharFromByteArray(data);
                    break;
                case "+DIN2":
                    SXS26newConfiguration.Instance.Inputs[1].Name = Shared.Shared.ConvertToCharFromByteArray(data);
                    break;
                case "+DIN3":
                    SXS26newConfiguration.Instance.Inputs[2].Name = Shared.Shared.ConvertToCharFromByteArray(data); ;
                    break;
                case "+DIN4":
                    SXS26newConfiguration.Instance.Inputs[3].Name = Shared.Shared.ConvertToCharFromByteArray(data);
                    break;
                case "+DIN5":
                    SXS26newConfiguration.Instance.Inputs[4].Name = Shared.Shared.ConvertToCharFromByteArray(data); ;
                    break;
                case "+DIN1B":
                    SXS26newConfiguration.Instance.InputsBalanced[0].Name = Shared.Shared.ConvertToCharFromByteArray(data);
                    break;
                case "+DIN2B":
                    SXS26newConfiguration.Instance.InputsBalanced[1].Name = Shared.Shared.ConvertToCharFromByteArray(data);
                    break;
                case "+DIN3B":
                    SXS26newConfiguration.Instance.InputsBalanced[2].Name = Shared.Shared.ConvertToCharFromByteArray(data); ;
                    break;
                case "+DIN4B":
                    SXS26newConfiguration.Instance.InputsBalanced[3].Name = Shared.Shared.ConvertToCharFromByteArray(data);
                    break;
                case "+VYSTUP1":
                    SXS26newConfiguration.Instance.Outputs[0].Name = Shared.Shared.ConvertToCharFromByteArray(data); ;
                    break;
                case "+VYSTUP2":
                    SXS26newConfiguration.Instance.Outputs[1].Name = Shared.Shared.ConvertToCharFromByteArray(data);
                    break;
                case "PAPPRJM":
                    if (data.Length <= 16)
                    {
                        string value = Shared.Shared.ConvertToCharFromByteArray(data);
                        SXS26newConfiguration.Instance.PAPPRJM = value;
                    }
                    else
                        return false;
                    break;
                case "PAPHESL":
                    if (data.Length <= 16)
                    {
                        string value = Shared.Shared.ConvertToCharFromByteArray(data);
                        SXS26newConfiguration.Instance.PAPHESL = value;
                    }
                    else
                        return false;
                    break;
                // CISLO2 to CISLO9 fill the names of Contacts[0] to Contacts[7]; the number in
                // each key is two more than the contact index.
                case "CISLO2":
                    if (data.Length <= 13)
                    {
                        SXS26newConfiguration.Instance.Contacts[0].Name = Shared.Shared.ConvertToCharFromByteArray(data);
                    }
                    else
                        return false;
                    break;
                case "CISLO3":
                    if (data.Length <= 13)
                    {
                        SXS26newConfiguration.Instance.Contacts[1].Name = Shared.Shared.ConvertToCharFromByteArray(data);
                    }
                    else
                        return false;
                    break;
                case "CISLO4":
                    if (data.Length <= 13)
                    {
                        SXS26newConfiguration.Instance.Contacts[2].Name = Shared.Shared.ConvertToCharFromByteArray(data);
                    }
                    else
                        return false;
                    break;
                case "CISLO5":
                    if (data.Length <= 13)
                    {
                        SXS26newConfiguration.Instance.Contacts[3].Name = Shared.Shared.ConvertToCharFromByteArray(data);
                    }
                    else
                        return false;
                    break;
                case "CISLO6":
                    if (data.Length <= 13)
                    {
                        SXS26newConfiguration.Instance.Contacts[4].Name = Shared.Shared.ConvertToCharFromByteArray(data);
                    }
                    else
                        return false;
                    break;
                case "CISLO7":
                    if (data.Length <= 13)
                    {
                        SXS26newConfiguration.Instance.Contacts[5].Name = Shared.Shared.ConvertToCharFromByteArray(data);
                    }
                    else
                        return false;
                    break;
                case "CISLO8":
                    if (data.Length <= 13)
                    {
                        SXS26newConfiguration.Instance.Contacts[6].Name = Shared.Shared.ConvertToCharFromByteArray(data);
                    }
                    else
                        return false;
                    break;
                case "CISLO9":
                    if (data.Length <= 13)
                    {
                        SXS26newConfiguration.Instance.Contacts[7].Name = Shared.Shared.ConvertToCharFromByteArray(data);
                    }
                    else
                        return false;
                    break;
                // One bit per contact, with the rightmost bit for Contacts[0]. Set bits switch
                // SendState on, and cleared bits leave it as it was. For example, text 00000101
                // (5) turns on contacts 0 and 2.
                case "SENDSTAV":
                    if (data.Length == 1)
                    {
                        if (SXS26newConfiguration.Instance.Contacts != null && SXS26newConfiguration.Instance.Contacts.Count == 8)
                        {
                            string part1 = Shared.Shared.HexToBinary(Shared.Shared.ByteToHexString(new byte[] { data[0] }));
                            if (!string.IsNullOrEmpty(part1) && part1.Length > 0)
                            {
                                if (part1.Length < 8)
                                    part1 = part1.PadLeft(8, '0');
                                int curr = 0;
                                // Padding to eight digits keeps curr within 0 to 7 as long as the
                                // text has no more than eight digits.
                                for (int i = part1.Length - 1; i >= 0; i--)
                                {
                                    if (part1[i] == '1')
                                        SXS26newConfiguration.Instance.Contacts[curr].SendState = true;
                                    curr = curr + 1;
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
                    SXS26newConfiguration.Instance.OutputsManaged = data[0] == 1 ? true : false;
                    break;
                // An unknown key fails, so a misspelt key in ParsingByteArray stops the load at
                // that field.
                default:
                    retVal = false;
                    break;
            }
            return retVal;
        }
        #endregion
        #region Helper
        #region To array
        /// <summary>
        /// Writes the PIN as its decimal text in code page 1250 at offset 0. The text is copied
        /// without padding, so a PIN shorter than eight digits leaves the rest of the slot zero.
        /// </summary>
        private static bool GetPIN(byte[] buffer, int index)
        {
            try
            {
                var output = new byte[8];
                Encoding.GetEncoding(1250).GetBytes(SXS26newConfiguration.Instance.PIN.ToString()).CopyTo(buffer, index);
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Builds the default-input byte from the State of Inputs[0] to Inputs[4] and adds a
        /// leading 1 as a marker. For example, with only Inputs[0] in state 1 the bits are 00001,
        /// then 100001, which is 33. A State that prints as a digit other than 0 or 1 makes
        /// Convert.ToByte throw, and the method returns false.
        /// </summary>
        private static bool GetDefaultInput(byte[] buffer, int index)
        {
            try
            {
                var sb = new StringBuilder();
                if (SXS26newConfiguration.Instance.Inputs != null && SXS26newConfiguration.Instance.Inputs.Count == 6)
                {
                    for (int i = 0; i < 5; i++)
                    {
                        var clr = SXS26newConfiguration.Instance.Inputs[i];
                        // Inserting each State at the front puts Inputs[0] at the right end and
                        // Inputs[4] at the left.
                        sb.Insert(0, clr.State);
                    }
                    byte d = 0;
                    if (!string.IsNullOrEmpty(sb.ToString()))
                    {
                        // Because of the marker, all five states at 0 give 100000 (32) rather than
                        // 0. Parsing handles a plain 0 as a separate case.
                        sb.Insert(0, "1");
                        d = Convert.ToByte(sb.ToString(), 2);
                    }
                    buffer[index] = d;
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
        /// Splits the dotted IPADR1 text and writes the four parts as bytes at offset 9. If the
        /// text does not split into exactly four parts, nothing is written and the method still
        /// returns true, leaving the slot zero. A non-numeric part returns false. A null IPADR1
        /// throws and also returns false.
        /// </summary>
        private static bool GetIPADR1(byte[] buffer, int index)
        {
            try
            {
                string[] ipValues = SXS26newConfiguration.Instance.IPADR1.Split('.');
                if (ipValues.Length == 4)
                {
                    int currIndex = index;
                    int value = 0;
                    foreach (var ipValue in ipValues)
                    {
                        if (!int.TryParse(ipValue.ToString(), out value))
                            return false;
                        byte[] valArray = BitConverter.GetBytes(value);
                        // Only the first byte of the int is stored. On a little-endian machine
                        // that is the low byte, so 300 would be stored as 44 without an error.
                        buffer[currIndex++] = valArray[0];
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
        /// Non-printable characters are removed before the text is encoded in code page 1250 and
        /// copied at offset 13. The 13-byte slot width is not checked here, so the text is assumed
        /// to fit. An empty or null CISLO1 leaves the slot zero.
        /// </summary>
        private static bool GetCislo1(byte[] buffer, int index)
        {
            try
            {
                var output = new byte[13];
                if (!string.IsNullOrEmpty(SXS26newConfiguration.Instance.CISLO1))
                    Encoding.GetEncoding(1250).GetBytes(Shared.Shared.ReplaceNonPrintableCharacters(SXS26newConfiguration.Instance.CISLO1, "")).CopyTo(buffer, index);
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Writes Contacts[poz].Name into its 13-byte slot with the same cleaning and encoding as
        /// GetCislo1. A poz outside the list throws, and the method returns false.
        /// </summary>
        private static bool GetContacts(byte[] buffer, int index, int poz)
        {
            try
            {
                var output = new byte[13];
                if (!string.IsNullOrEmpty(SXS26newConfiguration.Instance.Contacts[poz].Name))
                    Encoding.GetEncoding(1250).GetBytes(Shared.Shared.ReplaceNonPrintableCharacters(SXS26newConfiguration.Instance.Contacts[poz].Name, "")).CopyTo(buffer, index);
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Writes the low byte of ADRESA1 only when it is positive. Zero or negative values leave
        /// the slot zero, which the parser reads back as 0. GetSIT1 below works the same way for
        /// SIT1.
        /// </summary>
        private static bool GetADRESA1(byte[] buffer, int index)
        {
            try
            {
                if (SXS26newConfiguration.Instance.ADRESA1 > 0)
                {
                    byte[] b = BitConverter.GetBytes(SXS26newConfiguration.Instance.ADRESA1);
                    buffer[index] = b[0];
                }
                return true;
            }
            catch
            {
                return false;
            }
        }
        private static bool GetSIT1(byte[] buffer, int index)
        {
            try
            {
                if (SXS26newConfiguration.Instance.SIT1 > 0)
                {
                    byte[] b = BitConverter.GetBytes(SXS26newConfiguration.Instance.SIT1);
                    buffer[index] = b[0];
                }
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Writes OBJEKT1 as two little-endian bytes at 132 when it is positive, matching the
        /// parser's 256 × high + low. For example, 1000 gives bytes 232 and 3.
        /// </summary>
        private static bool GetOBJECT1(byte[] buffer, int index)
        {
            try
            {
                if (SXS26newConfiguration.Instance.OBJEKT1 > 0)
                {
                    byte[] b = new byte[2];
                    b = BitConverter.GetBytes(SXS26newConfiguration.Instance.OBJEKT1);
                    buffer[index] = b[0];
                    buffer[index + 1] = b[1];
                }
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Builds the two PGM bytes from Inputs[0] to Inputs[4]. The first byte gets a 1 for each
        /// input with ProgramOutput 1, and the second for ProgramOutput 2. Inserting at the front
        /// puts Inputs[0] in the lowest bit, which is the order Parsing expects. For example,
        /// Inputs[0] with 1 and Inputs[3] with 2 give 00001 (1) and 01000 (8). A null Inputs
        /// throws, and the method returns false.
        /// </summary>
        private static bool GetPGMInputs(byte[] buffer, int index)
        {
            try
            {
                if (SXS26newConfiguration.Instance.Inputs.Count == 6)
                {
                    var sb = new StringBuilder();
                    var sb2 = new StringBuilder();
                    // Only indices 0 to 4 are read, although six inputs are required.
                    for (int i = 0; i < 5; i++)
                    {
                        var clr = SXS26newConfiguration.Instance.Inputs[i];
                        if (clr.ProgramOutput == 1)
                            sb.Insert(0, "1");
                        else
                            sb.Insert(0, "0");
                        if (clr.ProgramOutput == 2)
                            sb2.Insert(0, "1");
                        else
                            sb2.Insert(0, "0");
                    }
                    if (!string.IsNullOrEmpty(sb.ToString()))
                    {
                        byte b = Convert.ToByte(sb.ToString(), 2);
                        buffer[index] = b;
                    }
                    if (!string.IsNullOrEmpty(sb2.ToString()))
                    {
                        byte b = Convert.ToByte(sb2.ToString(), 2);
                        buffer[index + 1] = b;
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
        /// Balanced counterpart of GetPGMInputs using all four InputsBalanced entries in list
        /// order, so entry 0 lands in the lowest bit of each byte.
        /// </summary>
        private static bool GetPGMInputsBalanced(byte[] buffer, int index)
        {
            try
            {
                if (SXS26newConfiguration.Instance.InputsBalanced.Count == 4)
                {
                    var sb = new StringBuilder();
                    var sb2 = new StringBuilder();
                    foreach (var clr in SXS26newConfiguration.Instance.InputsBalanced)
                    {
                        if (clr.ProgramOutput == 1)
                            sb.Insert(0, "1");
                        else
                            sb.Insert(0, "0");
                        if (clr.ProgramOutput == 2)
                            sb2.Insert(0, "1");
                        else
                            sb2.Insert(0, "0");
                    }
                    if (!string.IsNullOrEmpty(sb.ToString()))
                    {
                        byte b = Convert.ToByte(sb.ToString(), 2);
                        buffer[index] = b;
                    }
                    if (!string.IsNullOrEmpty(sb2.ToString()))
                    {
                        byte b = Convert.ToByte(sb2.ToString(), 2);
                        buffer[index + 1] = b;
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
        /// One IsContinual bit per input, with Inputs[0] in the lowest bit, written at 259. Five
        /// bits give values up to 31.
        /// </summary>
        private static bool GetContinualInputs(byte[] buffer, int index)
        {
            try
            {
                if (SXS26newConfiguration.Instance.Inputs.Count == 6)
                {
                    var sb = new StringBuilder();
                    for (int i = 0; i < 5; i++)
                    {
                        var clr = SXS26newConfiguration.Instance.Inputs[i];
                        if (clr.IsContinual)
                            sb.Insert(0, "1");
                        else
                            sb.Insert(0, "0");
                    }
                    if (!string.IsNullOrEmpty(sb.ToString()))
                    {
                        byte b = Convert.ToByte(sb.ToString(), 2);
                        buffer[index] = b;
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
        /// Four IsContinual bits for the balanced inputs, with entry 0 lowest, written at 260.
        /// </summary>
        private static bool GetContinualInputsBalanced(byte[] buffer, int index)
        {
            try
            {
                if (SXS26newConfiguration.Instance.InputsBalanced.Count == 4)
                {
                    var sb = new StringBuilder();
                    foreach (var clr in SXS26newConfiguration.Instance.InputsBalanced)
                    {
                        if (clr.IsContinual)
                            sb.Insert(0, "1");
                        else
                            sb.Insert(0, "0");
                    }
                    if (!string.IsNullOrEmpty(sb.ToString()))
                    {
                        byte b = Convert.ToByte(sb.ToString(), 2);
                        buffer[index] = b;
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
        /// Four IsEnabled bits for the balanced inputs, written at 1515 and read back by the
        /// EnabledInputsBalanced case.
        /// </summary>
        private static bool GetContinualInputsEnabled(byte[] buffer, int index)
        {
            try
            {
                if (SXS26newConfiguration.Instance.InputsBalanced.Count == 4)
                {
                    var sb = new StringBuilder();
                    foreach (var clr in SXS26newConfiguration.Instance.InputsBalanced)
                    {
                        if (clr.IsEnabled)
                            sb.Insert(0, "1");
                        else
                            sb.Insert(0, "0");
                    }
                    if (!string.IsNullOrEmpty(sb.ToString()))
                    {
                        byte b = Convert.ToByte(sb.ToString(), 2);
                        buffer[index] = b;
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
        /// Writes Outputs[poz].Name into its 11-byte slot; an empty name leaves the slot zero.
        /// GetInputs and GetInputsBalanced below do the same for their lists.
        /// </summary>
        private static bool GetOutputs(byte[] buffer, int index, int poz)
        {
            try
            {
                var output = new byte[11];
                if (!string.IsNullOrEmpty(SXS26newConfiguration.Instance.Outputs[poz].Name))
                    Encoding.GetEncoding(1250).GetBytes(Shared.Shared.ReplaceNonPrintableCharacters(SXS26newConfiguration.Instance.Outputs[poz].Name, "")).CopyTo(buffer, index);
                return true;
            }
            catch
            {
                return false;
            }
        }
        private static bool GetInputs(byte[] buffer, int index, int poz)
        {
            try
            {
                var output = new byte[11];
                if (!string.IsNullOrEmpty(SXS26newConfiguration.Instance.Inputs[poz].Name))
                    Encoding.GetEncoding(1250).GetBytes(Shared.Shared.ReplaceNonPrintableCharacters(SXS26newConfiguration.Instance.Inputs[poz].Name, "")).CopyTo(buffer, index);
                return true;
            }
            catch
            {
                return false;
            }
        }
        private static bool GetInputsBalanced(byte[] buffer, int index, int poz)
        {
            try
            {
                var output = new byte[11];
                if (!string.IsNullOrEmpty(SXS26newConfiguration.Instance.InputsBalanced[poz].Name))
                    Encoding.GetEncoding(1250).GetBytes(Shared.Shared.ReplaceNonPrintableCharacters(SXS26newConfiguration.Instance.InputsBalanced[poz].Name, "")).CopyTo(buffer, index);
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Encodes each output's State as one-hot bits. The first pair of inserted bits marks state
        /// 0, the next pair state 1 and the last pair state 2, with Outputs[0] below Outputs[1] in
        /// each pair. An output whose State is outside 0 to 2 sets none of its bits, and Parsing
        /// then leaves that output's State unchanged on load.
        /// </summary>
        private static bool GetPGMOutputs(byte[] buffer, int index)
        {
            try
            {
                var sb = new StringBuilder();
                if (SXS26newConfiguration.Instance.Outputs.Count == 2)
                {
                    if (SXS26newConfiguration.Instance.Outputs[0].State == 0)
                        sb.Insert(0, "1");
                    else
                        sb.Insert(0, "0");
                    if (SXS26newConfiguration.Instance.Outputs[1].State == 0)
                        sb.Insert(0, "1");
                    else
                        sb.Insert(0, "0");
                    if (SXS26newConfiguration.Instance.Outputs[0].State == 1)
                        sb.Insert(0, "1");
                    else
                        sb.Insert(0, "0");
                    if (SXS26newConfiguration.Instance.Outputs[1].State == 1)
                        sb.Insert(0, "1");
                    else
                        sb.Insert(0, "0");
                    if (SXS26newConfiguration.Instance.Outputs[0].State == 2)
                        sb.Insert(0, "1");
                    else
                        sb.Insert(0, "0");
                    if (SXS26newConfiguration.Instance.Outputs[1].State == 2)
                        sb.Insert(0, "1");
                    else
                        sb.Insert(0, "0");
                    // Six bits give values up to 63. For example, Outputs[0] in state 1 and
                    // Outputs[1] in state 2 produce 100100, which is 36.
                    byte b = Convert.ToByte(sb.ToString(), 2);
                    buffer[index] = b;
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
        /// Writes APN at 262 into a 21-byte slot with the same cleaning and code page 1250 encoding
        /// as the other text fields. GetPAPPRJM and GetPAPHESL below fill the 16-byte slots at 283
        /// and 299 the same way.
        /// </summary>
        private static bool GetAPN(byte[] buffer, int index)
        {
            try
            {
                var output = new byte[21];
                if (!string.IsNullOrEmpty(SXS26newConfiguration.Instance.APN))
                    Encoding.GetEncoding(1250).GetBytes(Shared.Shared.ReplaceNonPrintableCharacters(SXS26newConfiguration.Instance.APN, "")).CopyTo(buffer, index);
                return true;
            }
            catch
            {
                return false;
            }
        }
        private static bool GetPAPPRJM(byte[] buffer, int index)
        {
            try
            {
                var output = new byte[16];
                if (!string.IsNullOrEmpty(SXS26newConfiguration.Instance.PAPPRJM))
                    Encoding.GetEncoding(1250).GetBytes(Shared.Shared.ReplaceNonPrintableCharacters(SXS26newConfiguration.Instance.PAPPRJM, "")).CopyTo(buffer, index);
                return true;
            }
            catch
            {
                return false;
            }
        }
        private static bool GetPAPHESL(byte[] buffer, int index)
        {
            try
            {
                var output = new byte[16];
                if (!string.IsNullOrEmpty(SXS26newConfiguration.Instance.PAPHESL))
                    Encoding.GetEncoding(1250).GetBytes(Shared.Shared.ReplaceNonPrintableCharacters(SXS26newConfiguration.Instance.PAPHESL, "")).CopyTo(buffer, index);
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Writes the low byte of UDRZ at 315, only when it is positive. GetTEST and the LAN and
        /// SMS timing helpers further down follow the same pattern at their own offsets.
        /// </summary>
        private static bool GetUDRZ(byte[] buffer, int index)
        {
            try
            {
                if (SXS26newConfiguration.Instance.UDRZ > 0)
                {
                    byte[] b = BitConverter.GetBytes(SXS26newConfiguration.Instance.UDRZ);
                    buffer[index] = b[0];
                }
                return true;
            }
            catch
            {
                return false;
            }
        }
        private static bool GetTEST(byte[] buffer, int index)
        {
            try
            {
                if (SXS26newConfiguration.Instance.TEST > 0)
                {
                    byte[] b = BitConverter.GetBytes(SXS26newConfiguration.Instance.TEST);
                    buffer[index] = b[0];
                }
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Writes IDCISLO at 317 into a 4-byte slot.
        /// </summary>
        private static bool GetIDCISLO(byte[] buffer, int index)
        {
            try
            {
                var output = new byte[4];
                if (!string.IsNullOrEmpty(SXS26newConfiguration.Instance.IDCISLO))
                    Encoding.GetEncoding(1250).GetBytes(Shared.Shared.ReplaceNonPrintableCharacters(SXS26newConfiguration.Instance.IDCISLO, "")).CopyTo(buffer, index);
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Copies the text from ParserExtension.GetModification at 321. For the saved image to load
        /// again, that text must fit the 9-byte slot, begin with the digit 9 and carry path digits
        /// of 0 to 3 where Parsing checks them.
        /// </summary>
        private static bool GetModification(byte[] buffer, int index)
        {
            try
            {
                var output = new byte[9];
                string stringValue = ParserExtension.GetModification();
                Encoding.GetEncoding(1250).GetBytes(stringValue).CopyTo(buffer, index);
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Writes 1 at 330 when NOSENDINFO is set; otherwise the slot stays zero.
        /// </summary>
        private static bool GetNoSendInfo(byte[] buffer, int index)
        {
            try
            {
                if (SXS26newConfiguration.Instance.NOSENDINFO)
                    buffer[index] = 1;
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Writes HESLO at 331 into a 10-byte slot. Parsing trims whitespace when reading it back.
        /// </summary>
        private static bool GetHESLO(byte[] buffer, int index)
        {
            try
            {
                var output = new byte[10];
                if (!string.IsNullOrEmpty(SXS26newConfiguration.Instance.HESLO))
                    Encoding.GetEncoding(1250).GetBytes(Shared.Shared.ReplaceNonPrintableCharacters(SXS26newConfiguration.Instance.HESLO, "")).CopyTo(buffer, index);
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Writes 1 or 0 at 1516; the parser treats only 1 as true.
        /// </summary>
        private static bool GetOutputsManaged(byte[] buffer, int index)
        {
            try
            {
                buffer[index] = SXS26newConfiguration.Instance.OutputsManaged ? (byte)1 : (byte)0;
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Writes 1 or 0 at 341, which the USEINTERNALMAC case reads back.
        /// </summary>
        private static bool GetUSEINTERNALMAC(byte[] buffer, int index)
        {
            try
            {
                buffer[index] = SXS26newConfiguration.Instance.USEINTERNALMAC ? (byte)1 : (byte)0;
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Converts the MACADDRESS hex text into six raw bytes at 342. Shorter text is padded with
        /// leading zeros to 12 hex digits. A null value throws, and the method returns false.
        /// </summary>
        private static bool GetMACADDRESS(byte[] buffer, int index)
        {
            try
            {
                string data = SXS26newConfiguration.Instance.MACADDRESS;
                if (data.Length != 12)
                    data = data.PadLeft(12, '0');
                var mac = new byte[6];
                Shared.Shared.HexNumStringToByteArray(data).CopyTo(buffer, index);
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Same dotted-address conversion as GetIPADR1, for LANIPNET at 348.
        /// </summary>
        private static bool GetIPNET(byte[] buffer, int index)
        {
            try
            {
                string[] ipValues = SXS26newConfiguration.Instance.LANIPNET.Split('.');
                if (ipValues.Length == 4)
                {
                    int currIndex = index;
                    int value = 0;
                    foreach (var ipValue in ipValues)
                    {
                        if (!int.TryParse(ipValue.ToString(), out value))
                            return false;
                        byte[] valArray = BitConverter.GetBytes(value);
                        buffer[currIndex++] = valArray[0];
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
        /// Writes the low byte of the mask enum's integer value at 352 without a positivity check,
        /// so a mask value of 0 is written as 0.
        /// </summary>
        private static bool GetNetMask(byte[] buffer, int index)
        {
            try
            {
                byte[] valArray = BitConverter.GetBytes((int)SXS26newConfiguration.Instance.LANNETMASK);
                buffer[index] = valArray[0];
                return true;
            }
            catch
            {

                return false;
            }
        }
        /// <summary>
        /// Writes two little-endian bytes at 353 when the port is positive. For example, 8080 is
        /// 0x1F90, which gives bytes 144 and 31.
        /// </summary>
        private static bool GetPortNet(byte[] buffer, int index)
        {
            try
            {
                if (SXS26newConfiguration.Instance.LANPORTNET > 0)
                {
                    byte[] b = new byte[2];
                    b = BitConverter.GetBytes(SXS26newConfiguration.Instance.LANPORTNET);
                    buffer[index] = b[0];
                    buffer[index + 1] = b[1];
                }
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Writes LANDHCP at 355 into a 15-byte slot.
        /// </summary>
        private static bool GetDHCP(byte[] buffer, int index)
        {
            try
            {
                var output = new byte[15];
                if (!string.IsNullOrEmpty(SXS26newConfiguration.Instance.LANDHCP))
                    Encoding.GetEncoding(1250).GetBytes(Shared.Shared.ReplaceNonPrintableCharacters(SXS26newConfiguration.Instance.LANDHCP, "")).CopyTo(buffer, index);
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Same dotted-address conversion for LANGATE at 370.
        /// </summary>
        private static bool GetLanGate(byte[] buffer, int index)
        {
            try
            {
                string[] ipValues = SXS26newConfiguration.Instance.LANGATE.Split('.');
                if (ipValues.Length == 4)
                {
                    int currIndex = index;
                    int value = 0;
                    foreach (var ipValue in ipValues)
                    {
                        if (!int.TryParse(ipValue.ToString(), out value))
                            return false;
                        byte[] valArray = BitConverter.GetBytes(value);
                        buffer[currIndex++] = valArray[0];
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
        /// Same dotted-address conversion for LANIPPCO at 374.
        /// </summary>
        private static bool GetIpPCO(byte[] buffer, int index)
        {
            try
            {
                string[] ipValues = SXS26newConfiguration.Instance.LANIPPCO.Split('.');
                if (ipValues.Length == 4)
                {
                    int currIndex = index;
                    int value = 0;
                    foreach (var ipValue in ipValues)
                    {
                        if (!int.TryParse(ipValue.ToString(), out value))
                            return false;
                        byte[] valArray = BitConverter.GetBytes(value);
                        buffer[currIndex++] = valArray[0];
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
        /// Writes two little-endian bytes at 378 when the port is positive, read back by
        /// LANPORTPCO.
        /// </summary>
        private static bool GetPortPCO(byte[] buffer, int index)
        {
            try
            {
                if (SXS26newConfiguration.Instance.LANPORTPCO > 0)
                {
                    byte[] b = new byte[2];
                    b = BitConverter.GetBytes(SXS26newConfiguration.Instance.LANPORTPCO);
                    buffer[index] = b[0];
                    buffer[index + 1] = b[1];
                }
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Writes a single positive byte at 380; LANUDR, LANZALUDRZ, GPRSZALUDRZ, SMSZALUDRZ and
        /// LANZTRATA follow at 381 to 385.
        /// </summary>
        private static bool GetLanWait(byte[] buffer, int index)
        {
            try
            {
                if (SXS26newConfiguration.Instance.LANWAIT > 0)
                {
                    byte[] b = BitConverter.GetBytes(SXS26newConfiguration.Instance.LANWAIT);
                    buffer[index] = b[0];
                }
                return true;
            }
            catch
            {
                return false;
            }
        }
        private static bool GetLanUdrz(byte[] buffer, int index)
        {
            try
            {
                if (SXS26newConfiguration.Instance.LANUDR > 0)
                {
                    byte[] b = BitConverter.GetBytes(SXS26newConfiguration.Instance.LANUDR);
                    buffer[index] = b[0];
                }
                return true;
            }
            catch
            {
                return false;
            }
        }
        private static bool GetLanZalUdrz(byte[] buffer, int index)
        {
            try
            {
                if (SXS26newConfiguration.Instance.LANZALUDRZ > 0)
                {
                    byte[] b = BitConverter.GetBytes(SXS26newConfiguration.Instance.LANZALUDRZ);
                    buffer[index] = b[0];
                }
                return true;
            }
            catch
            {
                return false;
            }
        }
        private static bool GetGPRSZalUdrz(byte[] buffer, int index)
        {
            try
            {
                if (SXS26newConfiguration.Instance.GPRSZALUDRZ > 0)
                {
                    byte[] b = BitConverter.GetBytes(SXS26newConfiguration.Instance.GPRSZALUDRZ);
                    buffer[index] = b[0];
                }
                return true;
            }
            catch
            {
                return false;
            }
        }
        private static bool GetSMSZalUdrz(byte[] buffer, int index)
        {
            try
            {
                if (SXS26newConfiguration.Instance.SMSZALUDRZ > 0)
                {
                    byte[] b = BitConverter.GetBytes(SXS26newConfiguration.Instance.SMSZALUDRZ);
                    buffer[index] = b[0];
                }
                return true;
            }
            catch
            {
                return false;
            }
        }
        private static bool GetLanZtrat(byte[] buffer, int index)
        {
            try
            {
                if (SXS26newConfiguration.Instance.LANZTRATA > 0)
                {
                    byte[] b = BitConverter.GetBytes(SXS26newConfiguration.Instance.LANZTRATA);
                    buffer[index] = b[0];
                }
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// For each contact, turns SelectedSMS into a three-bit byte: bit 0 for a 1 in the text,
        /// bit 1 for a 2 and bit 2 for a 3. Text that is empty or four or more characters long
        /// leaves sb empty, so that contact's byte stays zero. For example, 13 gives 101, which is
        /// 5, and Parsing turns 5 back into 13. If Contacts does not hold eight entries, nothing is
        /// written and the method still returns true.
        /// </summary>
        private static bool GetSMSEvents(byte[] buffer, int index)
        {
            try
            {
                if (SXS26newConfiguration.Instance.Contacts.Count == 8)
                {
                    for (int i = 0; i < SXS26newConfiguration.Instance.Contacts.Count; i++)
                    {
                        var sb =
                            new StringBuilder();

                        // The length test caps the text at three characters before any digit is
                        // looked up. Characters other than 1 to 3 add no bit.
                        if (!string.IsNullOrEmpty(SXS26newConfiguration.Instance.Contacts[i].SelectedSMS) &&
                            SXS26newConfiguration.Instance.Contacts[i].SelectedSMS.Length < 4)
                        {
                            if (Shared.Shared.isExistCharInString(SXS26newConfiguration.Instance.Contacts[i].SelectedSMS,
                                '1'))
                            {
                                sb.Insert(0, '1');
                            }
                            else
                            {
                                sb.Insert(0, '0');
                            }
                            if (Shared.Shared.isExistCharInString(SXS26newConfiguration.Instance.Contacts[i].SelectedSMS,
                                '2'))
                            {
                                sb.Insert(0, '1');
                            }
                            else
                            {
                                sb.Insert(0, '0');
                            }
                            if (Shared.Shared.isExistCharInString(SXS26newConfiguration.Instance.Contacts[i].SelectedSMS,
                                '3'))
                            {
                                sb.Insert(0, '1');
                            }
                            else
                            {
                                sb.Insert(0, '0');
                            }
                        }
                        if (!string.IsNullOrEmpty(sb.ToString()))
                        {
                            byte b = Convert.ToByte(sb.ToString(), 2);
                            buffer[index + i] = b;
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
        /// Same scheme as GetSMSEvents for SelectedInputs, with six bits for the digits 1 to 6 and
        /// a limit of six characters. For example, 25 gives 010010, which is 18.
        /// </summary>
        private static bool GetSMSInputs(byte[] buffer, int index)
        {
            try
            {
                if (SXS26newConfiguration.Instance.Contacts.Count == 8)
                {
                    for (int i = 0; i < SXS26newConfiguration.Instance.Contacts.Count; i++)
                    {
                        var sb =
                            new StringBuilder();

                        if (!string.IsNullOrEmpty(SXS26newConfiguration.Instance.Contacts[i].SelectedInputs) &&
                            SXS26newConfiguration.Instance.Contacts[i].SelectedInputs.Length < 7)
                        {
                            if (Shared.Shared.isExistCharInString(
                                SXS26newConfiguration.Instance.Contacts[i].SelectedInputs, '1'))
                                sb.Insert(0, '1');
                            else
                                sb.Insert(0, '0');
                            if (Shared.Shared.isExistCharInString(
                                SXS26newConfiguration.Instance.Contacts[i].SelectedInputs, '2'))
                                sb.Insert(0, '1');
                            else
                                sb.Insert(0, '0');
                            if (Shared.Shared.isExistCharInString(
                                SXS26newConfiguration.Instance.Contacts[i].SelectedInputs, '3'))
                                sb.Insert(0, '1');
                            else
                                sb.Insert(0, '0');
                            if (Shared.Shared.isExistCharInString(
                                SXS26newConfiguration.Instance.Contacts[i].SelectedInputs, '4'))
                                sb.Insert(0, '1');
                            else
                                sb.Insert(0, '0');
                            if (Shared.Shared.isExistCharInString(
                                SXS26newConfiguration.Instance.Contacts[i].SelectedInputs, '5'))
                                sb.Insert(0, '1');
                            else
                                sb.Insert(0, '0');
                            if (Shared.Shared.isExistCharInString(
                                SXS26newConfiguration.Instance.Contacts[i].SelectedInputs, '6'))
                                sb.Insert(0, '1');
                            else
                                sb.Insert(0, '0');
                        }
                        if (!string.IsNullOrEmpty(sb.ToString()))
                        {
                            byte b = Convert.ToByte(sb.ToString(), 2);
                            buffer[index + i] = b;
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
        /// Four bits for the digits 1 to 4 of SelectedInputsBalanced, with text of at most four
        /// characters.
        /// </summary>
        private static bool GetSMSInputsBalanced(byte[] buffer, int index)
        {
            try
            {
                if (SXS26newConfiguration.Instance.Contacts.Count == 8)
                {
                    for (int i = 0; i < SXS26newConfiguration.Instance.Contacts.Count; i++)
                    {
                        var sb =
                            new StringBuilder();

                        if (!string.IsNullOrEmpty(SXS26newConfiguration.Instance.Contacts[i].SelectedInputsBalanced) &&
                            SXS26newConfiguration.Instance.Contacts[i].SelectedInputsBalanced.Length < 5)
                        {
                            if (Shared.Shared.isExistCharInString(
                                SXS26newConfiguration.Instance.Contacts[i].SelectedInputsBalanced, '1'))
                                sb.Insert(0, '1');
                            else
                                sb.Insert(0, '0');
                            if (Shared.Shared.isExistCharInString(
                                SXS26newConfiguration.Instance.Contacts[i].SelectedInputsBalanced, '2'))
                                sb.Insert(0, '1');
                            else
                                sb.Insert(0, '0');
                            if (Shared.Shared.isExistCharInString(
                                SXS26newConfiguration.Instance.Contacts[i].SelectedInputsBalanced, '3'))
                                sb.Insert(0, '1');
                            else
                                sb.Insert(0, '0');
                            if (Shared.Shared.isExistCharInString(
                                SXS26newConfiguration.Instance.Contacts[i].SelectedInputsBalanced, '4'))
                                sb.Insert(0, '1');
                            else
                                sb.Insert(0, '0');
                        }
                        if (!string.IsNullOrEmpty(sb.ToString()))
                        {
                            byte b = Convert.ToByte(sb.ToString(), 2);
                            buffer[index + i] = b;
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
        /// Four bits for the digits 1 to 4 of SelectedObjects, with text of at most four
        /// characters.
        /// </summary>
        private static bool GetSMSObjects(byte[] buffer, int index)
        {
            try
            {
                if (SXS26newConfiguration.Instance.Contacts.Count == 8)
                {
                    for (int i = 0; i < SXS26newConfiguration.Instance.Contacts.Count; i++)
                    {
                        var sb =
                            new StringBuilder();

                        if (!string.IsNullOrEmpty(SXS26newConfiguration.Instance.Contacts[i].SelectedObjects) &&
                            SXS26newConfiguration.Instance.Contacts[i].SelectedObjects.Length < 5)
                        {
                            if (Shared.Shared.isExistCharInString(
                                SXS26newConfiguration.Instance.Contacts[i].SelectedObjects, '1'))
                                sb.Insert(0, '1');
                            else
                                sb.Insert(0, '0');
                            if (Shared.Shared.isExistCharInString(
                                SXS26newConfiguration.Instance.Contacts[i].SelectedObjects, '2'))
                                sb.Insert(0, '1');
                            else
                                sb.Insert(0, '0');
                            if (Shared.Shared.isExistCharInString(
                                SXS26newConfiguration.Instance.Contacts[i].SelectedObjects, '3'))
                                sb.Insert(0, '1');
                            else
                                sb.Insert(0, '0');
                            if (Shared.Shared.isExistCharInString(
                                SXS26newConfiguration.Instance.Contacts[i].SelectedObjects, '4'))
                                sb.Insert(0, '1');
                            else
                                sb.Insert(0, '0');
                        }
                        if (!string.IsNullOrEmpty(sb.ToString()))
                        {
                            byte b = Convert.ToByte(sb.ToString(), 2);
                            buffer[index + i] = b;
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
        /// Writes the CID followed by the Name into the 14-byte slot at 418 + 14 × poz, only when
        /// both are non-empty. Array.Copy takes at most 14 bytes, so longer text is cut off at the
        /// slot end. On load, Parsing splits the first four characters back off as the CID, so a
        /// four-character CID keeps the split aligned.
        /// </summary>
        private static bool GetCIDObj(byte[] buffer, int index, int poz)
        {
            try
            {
                var output = new byte[14];
                if (!string.IsNullOrEmpty(SXS26newConfiguration.Instance.Objects[poz].Name) && !string.IsNullOrEmpty(SXS26newConfiguration.Instance.Objects[poz].CID))
                {
                    byte[] objItem = Encoding.GetEncoding(1250).GetBytes(Shared.Shared.ReplaceNonPrintableCharacters(SXS26newConfiguration.Instance.Objects[poz].CID, "") + Shared.Shared.ReplaceNonPrintableCharacters(SXS26newConfiguration.Instance.Objects[poz].Name, ""));
                    Array.Copy(objItem, 0, buffer, index, Math.Min(objItem.Length, output.Length));
                }
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Writes the CID followed by the Description for code poz when both are non-empty. Unlike
        /// GetCIDObj, the copy is not limited to 14 bytes, so the combined text is assumed to fit
        /// the slot.
        /// </summary>
        private static bool GetCIDCodes(byte[] buffer, int index, int poz)
        {
            try
            {
                var output = new byte[14];
                if (!string.IsNullOrEmpty(SXS26newConfiguration.Instance.Codes[poz].Description) && !string.IsNullOrEmpty(SXS26newConfiguration.Instance.Codes[poz].CID))
                    Encoding.GetEncoding(1250).GetBytes(Shared.Shared.ReplaceNonPrintableCharacters(SXS26newConfiguration.Instance.Codes[poz].CID, "") + Shared.Shared.ReplaceNonPrintableCharacters(SXS26newConfiguration.Instance.Codes[poz].Description, "")).CopyTo(buffer, index);
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Writes zone poz's Description into its 10-byte slot; an empty description leaves the
        /// slot zero.
        /// </summary>
        private static bool GetCIDZones(byte[] buffer, int index, int poz)
        {
            try
            {
                var output = new byte[10];
                if (!string.IsNullOrEmpty(SXS26newConfiguration.Instance.Zones[poz].Description))
                    Encoding.GetEncoding(1250).GetBytes(Shared.Shared.ReplaceNonPrintableCharacters(SXS26newConfiguration.Instance.Zones[poz].Description, "")).CopyTo(buffer, index);
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Packs each contact's SendState into one bit at 1514, with Contacts[0] lowest. For
        /// example, contacts 0 and 2 switched on give 00000101, which is 5. The method returns true
        /// even when Contacts does not hold eight entries, and the byte then stays zero.
        /// </summary>
        private static bool GetSendStav(byte[] buffer, int index)
        {
            try
            {
                if (SXS26newConfiguration.Instance.Contacts.Count == 8)
                {
                    var sb = new StringBuilder();
                    for (int i = 0; i < SXS26newConfiguration.Instance.Contacts.Count; i++)
                    {
                        if (SXS26newConfiguration.Instance.Contacts[i].SendState == true)
                            sb.Insert(0, "1");
                        else
                            sb.Insert(0, "0");
                    }
                    if (!string.IsNullOrEmpty(sb.ToString()))
                    {
                        byte b = Convert.ToByte(sb.ToString(), 2);
                        buffer[index] = b;
                    }
                }
                return true;
            }
            catch
            {
                return false;
            }
        }
        #endregion
        #endregion Methods
    }
}
