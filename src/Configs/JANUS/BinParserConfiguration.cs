/*
 * Converts the JANUS settings kept in the shared JANUSConfiguration.Instance object to and from
 * one fixed-layout binary image. Loading decrypts stream bytes with AesEncryptionProvider, or
 * takes device bytes as given, and hands them to ParsingByteArray. That method walks a running
 * offset, cuts a fixed-width slice per field and passes it with a text key to Parsing, whose
 * switch stores the decoded value in the singleton. Saving mirrors the layout:
 * GetArrayConfiguration fills a zeroed 2304-byte array through one Get helper per field and can
 * append a 16-bit byte sum, then SaveConfiguration encrypts and writes it. The singleton's lists
 * must already exist with the counts the code checks.
 */
using System;
using System.IO;
using System.Text;
using static Miviro.UniConfig.Shared;
using StringExtentions = Miviro.UniConfig.Shared;
using System.Net;
using static Miviro.UniConfig.Enums;

namespace Miviro.UniConfig.Configs.JANUS
{
    /// <summary>
    /// Holds only static methods and no fields of its own; every value read or written lives in
    /// JANUSConfiguration.Instance. Loading overwrites the shared settings field by field, so a
    /// load that fails partway leaves the fields handled before the failure already changed. The
    /// offsets in ParsingByteArray and GetArrayConfiguration must stay identical. A field added,
    /// removed or resized in one method has to change at the same position in the other, or every
    /// later field shifts.
    /// </summary>
    public class BinParserConfiguration
    {
        #region LoadConfiguration
        /// <summary>
        /// Nacti konfiguraci JANUS ze streamu
        /// </summary>
        /// <param name="stream"></param>
        /// <returns></returns>
        public static bool LoadConfigurationFromStream(Stream stream)
        {
            // A null stream returns false at once; it is neither read nor closed in that case.
            if (stream != null)
            {
                // Any exception from reading, decrypting or parsing is swallowed by the empty
                // catch, and the method then falls through to the final return false.
                try
                {
                    // The buffer is sized from stream.Length, so the stream must report a length;
                    // one that cannot throws, which ends in the catch and false. The loop that
                    // follows keeps calling Read until it returns 0, the end of the stream.
                    byte[] buffer = new byte[stream.Length];
                    while (stream.Read(buffer, 0, buffer.Length) > 0) ;
                    // The stored image is encrypted, so it is decrypted first and the plain bytes
                    // go to ParsingByteArray. A false from parsing (wrong slice length, missing
                    // list, rejected field) becomes this method's result, while an exception in
                    // either step lands in the catch.
                    return ParsingByteArray(AesEncryptionProvider.DecryptBytes(buffer));                                        
                }
                catch
                {
                }
                finally
                {
                    // Runs on every path past the null check, success included. This method
                    // therefore takes ownership of the stream, and the caller cannot read from it
                    // afterwards.
                    stream.Close();
                }
            }

            // Reached for a null stream and after a swallowed exception.
            return false;
        }

        /// <summary>
        /// Nacti konfiguraci z DATAPACK(prijata konfigurace z ustredny)
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static bool LoadConfigurationFromDevice(byte[] data)
        {
            // Bytes passed here are parsed exactly as given, with no decryption step, unlike
            // LoadConfigurationFromStream; the layout and field rules are those of
            // ParsingByteArray.
            try
            {
                // Returns ParsingByteArray's result directly; a null array yields false there.
                return ParsingByteArray(data);
            }
            catch
            {
                
            }
            // Reached only when parsing threw, for example on an out-of-range list index in one of
            // the field cases.
            return false;
        }
        #endregion

        #region SaveConfiguration
        /// <summary>
        /// Uloz konfiguraci do pameti 
        /// </summary>
        /// <param name="fs"></param>
        /// <returns></returns>
        public static bool SaveConfiguration(FileStream fs)
        {
            // Any exception while building, encrypting or writing is caught and reported as false;
            // bytes already written to fs before that point stay in the stream.
            try
            {
                byte[] buffer;
                // Passing true makes GetArrayConfiguration store the 16-bit sum in the last two
                // bytes before encryption, so the saved image carries the checksum. A false from
                // any field helper aborts the save before anything is written.
                if (GetArrayConfiguration(true, out buffer))
                {                    
                    // The whole 2304-byte plain image, checksum included, is encrypted in a single
                    // call; the length of encbuffer is whatever the provider returns.
                    byte[] encbuffer = AesEncryptionProvider.EncryptBytes(buffer);
                    // Writes the encrypted bytes one at a time at the stream's current position.
                    // The method never flushes, seeks or closes fs, so positioning and disposal
                    // stay with the caller.
                    foreach (byte bteData in encbuffer)
                    {
                        fs.WriteByte(bteData);
                    }
                    // Every field helper succeeded and every encrypted byte was handed to fs.
                    return true;                
                }
                else
                {
                    // A field helper returned false, so nothing reached the stream.
                    return false;
                }
            }
            catch
            {                
                // Covers exceptions from EncryptBytes and WriteByte as well as anything escaping
                // the build.
                return false;
            }
        }
        #endregion

        #region Spolecne metody

        /// <summary>
        /// Prevod byteArray na hodnoty
        /// </summary>
        /// <param name="buffer"></param>
        /// <returns></returns>
        private static bool ParsingByteArray(byte[] buffer)
        {
            // Byte offset of the field being parsed. Each current += n inside a call runs before
            // the slice is cut and adds the width n of the previous field, not of the current one.
            // DefaultInput, for example, is cut at 0 + 8 = 8 because PIN before it is 8 bytes
            // wide.
            int current = 0;
            // A null buffer returns false at the end without touching the configuration.
            if (buffer != null)
            {
                //POZOR !!!! nastaveni velikostnich rozmeru se provadi v jednotlivych funkcich !!!
                //z pameti ustredny PIN
                if (!Parsing("PIN", buffer.SubArray(current, 8)))
                {
                    // PIN is bytes 0 to 7. Every failed step returns at once, so fields parsed
                    // before the failure keep their new values and later fields keep their old
                    // ones.
                    return false;
                }
                //Vstupy ktere jsou standardne obsazeny
                if (!Parsing("DefaultInput", buffer.SubArray(current += 8, 1)))
                {
                    // DefaultInput is the single byte at offset 8, carrying the default-state bits
                    // of the first five inputs.
                    return false;
                }
                //IPADR1 - POZOR 16 BIT !!!!
                if (!Parsing("IPADR1", buffer.SubArray(current += 1, 4)))
                {
                    // IPADR1 is the four bytes 9 to 12, one per address part.
                    return false;
                }
                //tel cislo URCENE pro servis GPRS server
                if (!Parsing("CISLO1", buffer.SubArray(current += 4, 13)))
                {
                    // CISLO1 is 13 bytes of text at offsets 13 to 25.
                    return false;
                }
                // The eight 13-byte slots that follow go to Contacts[0] to Contacts[7] by index,
                // so the list must already hold exactly eight entries. A null list or any other
                // count fails the whole load before they are read.
                if (JANUSConfiguration.Instance.Contacts != null && JANUSConfiguration.Instance.Contacts.Count == 8)
                {
                    //BYTE1
                    if (!Parsing("CISLO2", buffer.SubArray(current += 13, 13)))
                    {
                        // CISLO2 at offset 26 fills Contacts[0]; each later key starts 13 bytes
                        // further on, at 39, 52, 65, 78, 91, 104 and 117.
                        return false;
                    }
                    //BYTE2
                    if (!Parsing("CISLO3", buffer.SubArray(current += 13, 13)))
                    {
                        return false;
                    }
                    //BYTE3
                    if (!Parsing("CISLO4", buffer.SubArray(current += 13, 13)))
                    {
                        return false;
                    }
                    //BYTE4
                    if (!Parsing("CISLO5", buffer.SubArray(current += 13, 13)))
                    {
                        return false;
                    }
                    //BYTE6
                    if (!Parsing("CISLO6", buffer.SubArray(current += 13, 13)))
                    {
                        return false;
                    }
                    //BYTE6
                    if (!Parsing("CISLO7", buffer.SubArray(current += 13, 13)))
                    {
                        return false;
                    }
                    //BYTE7
                    if (!Parsing("CISLO8", buffer.SubArray(current += 13, 13)))
                    {
                        return false;
                    }
                    //BYTE8
                    if (!Parsing("CISLO9", buffer.SubArray(current += 13, 13)))
                    {
                        // CISLO9 is the last contact slot, offsets 117 to 129.
                        return false;
                    }
                }
                else
                {
                    // Contacts missing or not holding eight entries.
                    return false;
                }

                //ADRESA1 - POZOR 16 BIT
                if (!Parsing("ADRESA1", buffer.SubArray(current += 13, 1)))
                {
                    // ADRESA1 is the single byte at 130, right after the last contact slot (117 +
                    // 13).
                    return false;
                }
                //SIT1 - POZOR 16 BIT
                if (!Parsing("SIT1", buffer.SubArray(current += 1, 1)))
                {
                    // SIT1 is the byte at 131.
                    return false;
                }
                //OBJEKT1 - POZOR 16 BIT
                if (!Parsing("OBJEKT1", buffer.SubArray(current += 1, 2)))
                {
                    // OBJEKT1 is two bytes at 132 and 133, low byte first.
                    return false;
                }
                //PGM vstupy                
                if (!Parsing("PGMInputs", buffer.SubArray(current += 2, 2)))
                {
                    // PGMInputs is two bytes at 134 and 135, one bit mask per program output
                    // number.
                    return false;
                }
                //PGM vstupu balanced
                if (!Parsing("PGMInputsBalanced", buffer.SubArray(current += 2, 2)))
                {
                    // PGMInputsBalanced is two bytes at 136 and 137.
                    return false;
                }
                // Two 11-byte output names follow at 138 and 149 and are written to Outputs[0] and
                // Outputs[1], so the list must hold exactly two items.
                if (JANUSConfiguration.Instance.Outputs != null && JANUSConfiguration.Instance.Outputs.Count == 2)
                {
                    //VLASTNI VYSTUPY
                    if (!Parsing("+VYSTUP1", buffer.SubArray(current += 2, 11)))
                    {
                        return false;
                    }                    
                    //VLASTNI VYSTUPY
                    if (!Parsing("+VYSTUP2", buffer.SubArray(current += 11, 11)))
                    {
                        return false;
                    }
                }
                else
                {
                    // Outputs missing or not holding two entries.
                    return false;
                }

                //VLASTNI VSTUPY
                if (JANUSConfiguration.Instance.Inputs != null && JANUSConfiguration.Instance.Inputs.Count == 6)
                {                    
                    // The input-name block starts at 160 (149 + 11). Five 11-byte names at 160,
                    // 171, 182, 193 and 204 go to Inputs[0] to Inputs[4]. The list must hold six
                    // entries even though only five names are stored.
                    if (!Parsing("+DIN1", buffer.SubArray(current += 11, 11)))
                    {
                        return false;
                    }
                    //VLASTNI VSTUPY
                    if (!Parsing("+DIN2", buffer.SubArray(current += 11, 11)))
                    {
                        return false;
                    }
                    //VLASTNI VSTUPY
                    if (!Parsing("+DIN3", buffer.SubArray(current += 11, 11)))
                    {
                        return false;
                    }
                    //VLASTNI VSTUPY
                    if (!Parsing("+DIN4", buffer.SubArray(current += 11, 11)))
                    {
                        return false;
                    }
                    //VLASTNI VSTUPY
                    if (!Parsing("+DIN5", buffer.SubArray(current += 11, 11)))
                    {
                        return false;
                    }
                }
                else
                {
                    // Inputs missing or not holding six entries.
                    return false;
                }

                //VLASTNI VSTUPY - obousmerne
                if (JANUSConfiguration.Instance.InputsBalanced != null && JANUSConfiguration.Instance.InputsBalanced.Count == 4)
                {
                    //VLASTNI VSTUPY
                    if (!Parsing("+DIN1B", buffer.SubArray(current += 11, 11)))
                    {
                        // Four 11-byte balanced-input names sit at 215, 226, 237 and 248 for
                        // InputsBalanced[0] to [3]; the enclosing check demands exactly four
                        // entries.
                        return false;
                    }
                    //VLASTNI VSTUPY
                    if (!Parsing("+DIN2B", buffer.SubArray(current += 11, 11)))
                    {
                        return false;
                    }
                    //VLASTNI VSTUPY
                    if (!Parsing("+DIN3B", buffer.SubArray(current += 11, 11)))
                    {
                        return false;
                    }
                    //VLASTNI VSTUPY
                    if (!Parsing("+DIN4B", buffer.SubArray(current += 11, 11)))
                    {
                        return false;
                    }
                }
                else
                {
                    // InputsBalanced missing or not holding four entries.
                    return false;
                }

                //Vstup ktere nechceme mit ve stavu 'Klid' jen na chvilku! - TRVALÁ VÝSTRAHA !! 
                if (!Parsing("ContinualInputs", buffer.SubArray(current += 11, 1)))
                {
                    // ContinualInputs is the byte at 259 (248 + 11).
                    return false;
                }
                //Vstup ktere nechceme mit ve stavu 'Klid' jen na chvilku - TRVALÁ VÝSTRAHA - OBOUSMĚRNÉ !!
                if (!Parsing("ContinualInputsBalanced", buffer.SubArray(current += 1, 1)))
                {
                    // ContinualInputsBalanced is the byte at 260.
                    return false;
                }
                //PGM+                
                if (!Parsing("PGMOutputs", buffer.SubArray(current += 1, 1)))
                {
                    // PGMOutputs is the byte at 261, six state bits for the two outputs.
                    return false;
                }

                //GPRS APN - POZOR 164 BIT !!
                if (!Parsing("APN", buffer.SubArray(current += 1, 21)))
                {
                    // APN is 21 bytes of text at 262 to 282.
                    return false;
                }
                //GPRS HESLO/JMENO - POZOR 164 BIT !!
                if (!Parsing("PAPPRJM", buffer.SubArray(current += 21, 16)))
                {
                    // PAPPRJM is 16 bytes at 283 to 298.
                    return false;
                }       
                //GPRS JMENO/HESLO - POZOR 164 BIT !!
                if (!Parsing("PAPHESL", buffer.SubArray(current += 16, 16)))
                {
                    // PAPHESL is 16 bytes at 299 to 314.
                    return false;
                }              
               
                //GPRS - POZOR 164 BIT !! - PROBLEMATICKE U FIRMWARU 3.22
                //UDRZ - udrz stavu klid, vystraha, porucha z pameti ustredny - TED 0 - VYPOCET SE V JANUSLAN (v) !!! +50 s za ethernet, + 50s za sms
                if (!Parsing("UDRZ", buffer.SubArray(current += 16, 1)))
                {
                    // UDRZ is the byte at 315, read as a plain decimal number.
                    return false;
                }
                //TEST - interval testovani - TED 0 - VYPOCET SE V JANUSLAN (h)
                if (!Parsing("TEST", buffer.SubArray(current += 1, 1)))
                {
                    // TEST is the byte at 316.
                    return false;
                }

                //CID - id cislo
                if (!Parsing("IDCISLO", buffer.SubArray(current += 1, 4)))
                {
                    // IDCISLO is 4 bytes of text at 317 to 320.
                    return false;
                } 
                //modifikace ?? - 6 POLOZEK !!
                if (!Parsing("MODIFIKACE", buffer.SubArray(current += 4, 9)))
                {
                    // MODIFIKACE is 9 bytes at 321 to 329, one digit character per position;
                    // Parsing rejects the load when the first one is a digit other than 9.
                    return false;
                } 
                //GPRS - ZAKAZANI OD ODESILANI INFORMACI
                if (!Parsing("NoSendInfo", buffer.SubArray(current += 9, 1)))
                {
                    // NoSendInfo is the byte at 330.
                    return false;
                }
                //HESLO - heslo (3 znaky + \0) - POZOR 164 BIT !! - PLATI V DALSICH BYTech ????? KONTROLA !
                if (!Parsing("HESLO", buffer.SubArray(current += 1, 10)))
                {
                    // HESLO is 10 bytes at 331 to 340, stored trimmed.
                    return false;
                }
                //Pouzit vestavenou MAC
                if (!Parsing("USEINTERNALMAC", buffer.SubArray(current += 10, 1)))
                {
                    // USEINTERNALMAC is the byte at 341; only the value 1 counts as true.
                    return false;
                }
                //MAC ADDRESS
                if (!Parsing("MACADDRESS", buffer.SubArray(current += 1, 6)))
                {
                    // MACADDRESS is 6 bytes at 342 to 347.
                    return false;
                }
                //LANIPNET - POZOR 16 BIT !!!
                if (!Parsing("LANIPNET", buffer.SubArray(current += 6, 4)))
                {
                    // LANIPNET is 4 bytes at 348 to 351.
                    return false;
                }
                //LANNETMASK - DROP DOWN !
                if (!Parsing("LANNETMASK", buffer.SubArray(current += 4, 1)))
                {
                    // LANNETMASK is the byte at 352, cast straight to SubnetMaskEnum.
                    return false;
                }
                //LANPORTNET - POZOR 16 BIT !!!
                if (!Parsing("LANPORTNET", buffer.SubArray(current += 1, 2)))
                {
                    // LANPORTNET is two bytes at 353 and 354, low byte first.
                    return false;
                }                
                //LANDHCP - HEX SIRKA !
                if (!Parsing("LANDHCP", buffer.SubArray(current += 2, 15)))
                {
                    // LANDHCP is 15 bytes of text at 355 to 369.
                    return false;
                }

                //GATE - POZUSTRANIT, PUVODNI DEFAULT 192.168.1.1 0XC0A80101 MAX.255.255.255.0                
                if (!Parsing("LANGATE", buffer.SubArray(current += 15, 4)))
                {
                    // LANGATE is 4 bytes at 370 to 373.
                    return false;
                }
                //CISLO PCO CENTRALY               
                if (!Parsing("LANIPPCO", buffer.SubArray(current += 4, 4)))
                {
                    // LANIPPCO is 4 bytes at 374 to 377.
                    return false;
                }
                //PORT PCO CENTRALY               
                if (!Parsing("LANPORTPCO", buffer.SubArray(current += 4, 2)))
                {
                    // LANPORTPCO is two bytes at 378 and 379, low byte first.
                    return false;
                }
                //LANWAIT TÍM, KDY UTR. LAN POČKÁME NA ODPOVĚĎ
                if (!Parsing("LANWAIT", buffer.SubArray(current += 2, 1)))
                {
                    // LANWAIT is the byte at 380; the next five keys are one byte each at 381 to
                    // 385.
                    return false;
                }
                //LANUDR PRO CASOVANI PAKETU S INFORMACEMI
                if (!Parsing("LANUDR", buffer.SubArray(current += 1, 1)))
                {
                    // LANUDR is the byte at 381.
                    return false;
                }
                //LANZALUDRZ, ODSTRANENO, NAHRAZ LAN UDRZ
                if (!Parsing("LANZALUDRZ", buffer.SubArray(current += 1, 1)))
                {
                    // LANZALUDRZ is the byte at 382.
                    return false;
                }
                //GPRS, ODSTRANENO, NAHRAZ LAN UDRZ
                if (!Parsing("GPRSZALUDRZ", buffer.SubArray(current += 1, 1)))
                {
                    // GPRSZALUDRZ is the byte at 383.
                    return false;
                }
                //SMS, ODSTRANENO, NAHRAZ LAN UDRZ
                if (!Parsing("SMSZALUDRZ", buffer.SubArray(current += 1, 1)))
                {
                    // SMSZALUDRZ is the byte at 384.
                    return false;
                }
                //LANZTRATA
                if (!Parsing("LANZTRATA", buffer.SubArray(current += 1, 1)))
                {
                    // LANZTRATA is the byte at 385.
                    return false;
                }

                //SMSS MASKA SMS HLASENI
                if (JANUSConfiguration.Instance.Contacts != null && JANUSConfiguration.Instance.Contacts.Count == 8)
                {
                    //SMSEvents
                    if (!Parsing("SMSEvents", buffer.SubArray(current += 1, 8)))
                    {
                        // SMSEvents is 8 bytes at 386 to 393, one per contact. The Contacts count
                        // is checked again here because Parsing indexes Contacts[0] to [7] for
                        // these four masks without checking the list itself.
                        return false;
                    }
                    //SMSInputs
                    if (!Parsing("SMSInputs", buffer.SubArray(current += 8, 8)))
                    {
                        // SMSInputs is 8 bytes at 394 to 401.
                        return false;
                    }
                    //SMSInputsBalanced
                    if (!Parsing("SMSInputsBalanced", buffer.SubArray(current += 8, 8)))
                    {
                        // SMSInputsBalanced is 8 bytes at 402 to 409.
                        return false;
                    }
                    //SMSObjects
                    if (!Parsing("SMSObjects", buffer.SubArray(current += 8, 8)))
                    {
                        // SMSObjects is 8 bytes at 410 to 417.
                        return false;
                    }
                }
                else
                {
                    // Contacts no longer holds eight entries.
                    return false;
                }                

                //CID OBJECT - + 36 bajtu               
                if (!Parsing("CIDObjects", buffer.SubArray(current += 8, 192)))
                {
                    // CIDObjects is 192 bytes at 418 to 609: eight 24-byte records.
                    return false;
                }
                //CID CODES - + 56 bajtu
                if (!Parsing("CIDCodes", buffer.SubArray(current += 192, 560)))
                {
                    // CIDCodes is 560 bytes at 610 to 1169: forty 14-byte records.
                    return false;
                } 
                //CID ZONE - ROZMEZI 20 x 2Byte
                if (!Parsing("CIDZones", buffer.SubArray(current += 560, 960)))
                {
                    // CIDZones is 960 bytes at 1170 to 2129: forty-eight 20-byte records.
                    return false;
                } 
                //CID (CID STAVOVE KODY) SENDING STATE - BYTE 8 PLATNOST CID KODU
                if (!Parsing("SENDSTAV", buffer.SubArray(current += 960, 1)))
                {
                    // SENDSTAV is the byte at 2130, one bit per contact.
                    return false;
                }

                //vstupy obsazene?? - kvuli migraci na firmware 3.22ts z 3.17LD (defaultni je min. 5 vstupu)
                if (!Parsing("EnabledInputsBalanced", buffer.SubArray(current += 1, 1)))
                {
                    // EnabledInputsBalanced is the byte at 2131.
                    return false;
                }

                //mam zapsany i obsluhu vystupu? - VM
                if (!Parsing("OutputsManaged", buffer.SubArray(current += 1, 1)))
                {
                    // OutputsManaged is the byte at 2132, so the parsed layout ends at offset
                    // 2133. Bytes from there to the end of a 2304-byte image, including the two
                    // checksum bytes GetArrayConfiguration can add, are not read.
                    return false;
                }
            }
            else
            {
                // Null buffer.
                return false;
            }
            // Every field parsed; the singleton now holds the loaded configuration.
            return true;
        }

        /// <summary>
        /// Ziskani array hodnot konfigurace
        /// </summary>
        /// <param name="array"></param>
        /// <returns></returns>
        public static bool GetArrayConfiguration(bool insertSumAtTheEnd, out Byte[] array)
        {
            //Pouziti standardni velikosti
            array = new byte[2304];
            // The image is a fresh 2304-byte array, so every byte starts at zero, and helpers with
            // nothing to write (empty text, zero numbers, false flags) leave zeros. array is
            // assigned before the first return, so the caller always receives an array, only
            // partly filled when false comes back. current follows the same rule as in
            // ParsingByteArray: each += adds the width of the field just written.
            int current = 0;

            //pin
            if (!GetPIN(array, current))
            {
                // PIN goes to bytes 0 to 7 as decimal text; a false from any helper stops the
                // build immediately.
                return false;
            }
            //Nastaveni default vstupu a enablování vstupu RB1, RB2
            if (!GetDefaultInput(array, current += 8))
            {
                // Byte 8: default states of Inputs[0] to [4] behind a fixed leading bit, as built
                // by GetDefaultInput.
                return false;
            }
            //server1 
            if (!GetIPADR1(array, current += 1))
            {
                // Bytes 9 to 12: the IPADR1 parts.
                return false;
            }
            //cislo servisu
            if (!GetCislo1(array, current += 4))
            {
                // Bytes 13 to 25: CISLO1 text.
                return false;
            }
            //Cislo uzivatelu
            if (!GetContacts(array, current += 13, 0))
            {
                // Contacts[poz].Name goes to 26 + 13 * poz, so the eight calls cover bytes 26 to
                // 129.
                return false;
            }
            //Cislo uzivatelu
            if (!GetContacts(array, current += 13, 1))
            {
                return false;
            }
            //Cislo uzivatelu
            if (!GetContacts(array, current += 13, 2))
            {
                return false;
            }
            //Cislo uzivatelu
            if (!GetContacts(array, current += 13, 3))
            {
                return false;
            }
            //Cislo uzivatelu
            if (!GetContacts(array, current += 13, 4))
            {
                return false;
            }
            //Cislo uzivatelu
            if (!GetContacts(array, current += 13, 5))
            {
                return false;
            }
            //Cislo uzivatelu
            if (!GetContacts(array, current += 13, 6))
            {
                return false;
            }
            //Cislo uzivatelu
            if (!GetContacts(array, current += 13, 7))
            {
                // Contacts[7] ends at 129; ADRESA1 follows at 130.
                return false;
            }
            //Adresa 
            if (!GetADRESA1(array, current += 13))
            {
                // Byte 130.
                return false;
            }
            //Sit
            if (!GetSIT1(array, current += 1))
            {
                // Byte 131.
                return false;
            }
            //Object
            if (!GetOBJECT1(array, current += 1))
            {
                // Bytes 132 and 133.
                return false;
            } 
            //PGM
            if (!GetPGMInputs(array, current += 2))
            {
                // Bytes 134 and 135: the input masks for ProgramOutput 1 in the first byte and
                // ProgramOutput 2 in the second.
                return false;
            }
            //PGM ovouismerny
            if (!GetPGMInputsBalanced(array, current += 2))
            {
                // Bytes 136 and 137, same scheme for the four balanced inputs.
                return false;
            }
            //Vlastni vstupy
            if (!GetOutputs(array, current += 2, 0))
            {
                // Output names at 138 and 149, 11 bytes each.
                return false;
            }
            //Vlastni vstupy
            if (!GetOutputs(array, current += 11, 1))
            {
                return false;
            }
            //Vlastni vstupy
            if (!GetInputs(array, current += 11, 0))
            {
                // Input names at 160, 171, 182, 193 and 204 for Inputs[0] to Inputs[4]; Inputs[5]
                // has no name slot.
                return false;
            }
            //Vlastni vstupy
            if (!GetInputs(array, current += 11, 1))
            {
                return false;
            }
            //Vlastni vstupy
            if (!GetInputs(array, current += 11, 2))
            {
                return false;
            }
            //Vlastni vstupy
            if (!GetInputs(array, current += 11, 3))
            {
                return false;
            }
            //Vlastni vstupy
            if (!GetInputs(array, current += 11, 4))
            {
                return false;
            }
            //Vlastni vstupy - obousměrne
            if (!GetInputsBalanced(array, current += 11, 0))
            {
                // Balanced-input names at 215, 226, 237 and 248.
                return false;
            }
            //Vlastni vstupy - obousměrne
            if (!GetInputsBalanced(array, current += 11, 1))
            {
                return false;
            }
            //Vlastni vstupy - obousměrne
            if (!GetInputsBalanced(array, current += 11, 2))
            {
                return false;
            }
            //Vlastni vstupy - obousměrne
            if (!GetInputsBalanced(array, current += 11, 3))
            {
                return false;
            }
            //Vstup ktere nechceme mit ve stavu 'Klid' jen na chvilku.
            if (!GetContinualInputs(array, current += 11))
            {
                // Byte 259.
                return false;
            }
            //Vstup ktere nechceme mit ve stavu 'Klid' jen na chvilku - OBOUSMĚRNÉ !!
            if (!GetContinualInputsBalanced(array, current += 1))
            {
                // Byte 260.
                return false;
            }
            //PGM
            if (!GetPGMOutputs(array, current += 1))
            {
                // Byte 261: six state bits for the two outputs.
                return false;
            }
            //GPRS APN
            if (!GetAPN(array, current += 1))
            {
                // Bytes 262 to 282.
                return false;
            }
            //GPRS JMENO
            if (!GetPAPPRJM(array, current += 21))
            {
                // Bytes 283 to 298.
                return false;
            }
            //GPRS HESLO
            if (!GetPAPHESL(array, current += 16))
            {
                // Bytes 299 to 314.
                return false;
            }
            //GPRS
            //UDRZ - udrz stavu klid, vystraha, porucha
            if (!GetUDRZ(array, current += 16))
            {
                // Byte 315.
                return false;
            }
            //TEST
            if (!GetTEST(array, current += 1))
            {
                // Byte 316.
                return false;
            }
            //CID - id cislo
            if (!GetIDCISLO(array, current += 1))
            {
                // Bytes 317 to 320.
                return false;
            }
            //modifikace ??
            if (!GetModification(array, current += 4))
            {
                // Bytes 321 to 329, text supplied by ParserExtension.GetModification.
                return false;
            }
            //GPRS - ZAKAZANI OD ODESILANI INFORMACI
            if (!GetNoSendInfo(array, current += 9))
            {
                // Byte 330.
                return false;
            }
            //HESLO
            if (!GetHESLO(array, current += 1))
            {
                // Bytes 331 to 340.
                return false;
            }
            //bit Používat vestavenou MAC
            if (!GetUSEINTERNALMAC(array, current += 10))
            {
                // Byte 341.
                return false;
            }
            //Address MAC
            if (!GetMACADDRESS(array, current += 1))
            {
                // Bytes 342 to 347.
                return false;
            }
            //LANIPNET
            if (!GetIPNET(array, current += 6))
            {
                // Bytes 348 to 351.
                return false;
            }
            //LANNETMASK
            if (!GetNetMask(array, current += 4))
            {
                // Byte 352.
                return false;
            }
            //LANPORTNET
            if (!GetPortNet(array, current += 1))
            {
                // Bytes 353 and 354.
                return false;
            }
            //LANDHCP - HEX SIRKA !
            if (!GetDHCP(array, current += 2))
            {
                // Bytes 355 to 369.
                return false;
            }
            //LAN BRANA  - POZUSTRANIT, PUVODNI DEFAULT 192.168.1.1 0XC0A80101 MAX.255.255.255.0            
            if (!GetLanGate(array, current += 15))
            {
                // Bytes 370 to 373.
                return false;
            }
            //CISLO PCO CENTRALY
            if (!GetIpPCO(array, current += 4))
            {
                // Bytes 374 to 377.
                return false;
            }
            //PORT CISLO PCO CENTRALY
            if (!GetPortPCO(array, current += 4))
            {
                // Bytes 378 and 379.
                return false;
            }
            // LAN TIMEOUT ZJIŠŤOVACÍ PROCES (NÁVRŠNÍK)
            if (!GetLanWait(array, current += 2))
            {
                // Byte 380; the next five single bytes run to 385.
                return false;
            }
            //LAN UDRZ - interval opakování LAN provoz stavu KLID, VYSTRAHA, PORUCHA
            if (!GetLanUdrz(array, current += 1))
            {
                return false;
            }
            //LANZALUDRZ - interval opakování LAN provoz Alivebit            
            if (!GetLanZalUdrz(array, current += 1))
            {
                return false;
            }            
            //GPRS-ODSTRANENO A NAHRAZ LAN ZALUDR
            if (!GetGPRSZalUdrz(array, current += 1))
            {
                return false;
            }
            //SMS-ODSTRANENO A NAHRAZ LAN ZALUDR
            if (!GetSMSZalUdrz(array, current += 1))
            {
                return false;
            }
            //LANZTRATA
            if (!GetLanZtrat(array, current += 1))
            {
                return false;
            }
            //SMS masky            
            if (!GetSMSEvents(array, current += 1))
            {
                // Bytes 386 to 393, one mask byte per contact; the next three masks follow every 8
                // bytes at 394, 402 and 410.
                return false;
            }
            if (!GetSMSInputs(array, current += 8))
            {
                return false;
            }
            if (!GetSMSInputsBalanced(array, current += 8))
            {
                return false;
            }
            if (!GetSMSObjects(array, current += 8))
            {
                return false;
            }


            //CID OBJECT
            if (!GetCIDObj(array, current += 8, 0))
            {
                // CID object records start at 418 (410 + 8). Record poz sits at 418 + 24 * poz, so
                // the eight records fill 418 to 609.
                return false;
            }
            if (!GetCIDObj(array, current += 24, 1))
            {
                return false;
            }
            if (!GetCIDObj(array, current += 24, 2))
            {
                return false;
            }
            if (!GetCIDObj(array, current += 24, 3))
            {
                return false;
            }
            if (!GetCIDObj(array, current += 24, 4))
            {
                return false;
            }
            if (!GetCIDObj(array, current += 24, 5))
            {
                return false;
            }
            if (!GetCIDObj(array, current += 24, 6))
            {
                return false;
            }
            if (!GetCIDObj(array, current += 24, 7))
            {
                return false;
            }
            //CID CODES            
            if (!GetCIDCodes(array, current += 24, 0))
            {
                // CID code records start at 610 (586 + 24) and are 14 bytes each.
                return false;
            }
            // Codes 1 to 39 follow at 624, 638 and onward up to 610 + 39 * 14 = 1156, so the code
            // block fills 610 to 1169.
            for (int i = 1; i < 40; i++)
            {
                if (!GetCIDCodes(array, current += 14, i))
                {
                    return false;
                }
            }

            //CID ZONES
            bool resultZones = true;
            // Zone records start at 1170 (1156 + 14) and are 20 bytes each; the last of the 48
            // sits at 1170 + 47 * 20 = 2110.
            for (int i=0; i < 48; i++)
            {
                // Each zone call's result is checked at the top of the next pass rather than right
                // after the call.
                if (!resultZones)
                {
                    return false;
                }

                // The first zone's step is 14 because current still points at the last CID code,
                // which is 14 bytes wide; every later step is 20, the zone width.
                if (i==0)
                {
                    resultZones = GetCIDZones(array, current += 14, i);
                }
                else
                {
                    resultZones = GetCIDZones(array, current += 20, i);
                }
            }

            //CID SEND STAV
            if (!GetSendStav(array, current += 20))
            {
                // Byte 2130 (2110 + 20).
                return false;
            }

            //vstupy obsazene?? - kvuli migraci na firmware 3.22ts z 3.17LD (defaultni je min. 5 vstupu)
            if (!GetContinualInputsEnabled(array, current += 1))
            {
                // Byte 2131: the balanced inputs' IsEnabled bits, read back under the
                // EnabledInputsBalanced key.
                return false;
            }

            //mam zapsany i obsluhu vystupu? - VM
            if (!GetOutputsManaged(array, current += 1))
            {
                // Byte 2132; the layout ends at 2133 and the bytes after it stay zero.
                return false;
            }

            // Vkladam na pozici poslednich 2 bajtu souctovy bajt - vypocet souctu
            if (insertSumAtTheEnd)
            {
                // Sum of bytes 0 to 2301 kept in a 16-bit short. Under the default unchecked
                // arithmetic each += wraps, so the result is the byte sum modulo 65536 in two's
                // complement.
                short suma = 0;
                for (int i = 0; i < array.Length - 2; i++)
                {
                    suma += array[i];
                }
                // Stored low byte first: the low byte at 2302 and the high byte at 2303. A byte
                // sum of 0x1234 (4660) stores 0x34 then 0x12. For a wrapped negative short the
                // shift keeps the sign, but masking with 0xff still yields the two's-complement
                // bytes.
                array[array.Length - 2] = (byte)(suma & 0xff);
                array[array.Length - 1] = (byte)((suma >> 8) & 0xff);
            }
            
            // When insertSumAtTheEnd is false the last two bytes stay zero.
            return true;
        }

        /// <summary>
        /// Parsovani daneho klice
        /// </summary>
        /// <param name="key"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        private static bool Parsing(string key, byte[] data)
        {
            // Stays true unless the key matches no case. Every recognised case instead returns
            // false directly when a length or list check fails, and otherwise breaks to the final
            // return.
            bool result = true;

            // Key strings must match the ones ParsingByteArray passes exactly; an unknown or
            // misspelled key falls to default and fails the whole load.
            switch (key)
            {                
                // Two bytes: the first marks inputs assigned to program output 1, the second those
                // assigned to output 2. Each byte goes through ByteToHexString and HexToBinary,
                // and the '1' characters of the resulting string are tested.
                case "PGMInputs":
                    {
                        if (data.Length == 2)
                        {
                            // Six inputs are required because the index below is computed from
                            // Count.
                            if (JANUSConfiguration.Instance.Inputs != null &&
                                JANUSConfiguration.Instance.Inputs.Count == 6)
                            {
                                string outputOne = StringExtentions.ByteToHexString(new byte[] { data[0] }).HexToBinary();
                                string outputTwo = StringExtentions.ByteToHexString(new byte[] { data[1] }).HexToBinary();

                                // Skipped when the conversion gives an empty string, leaving every
                                // ProgramOutput untouched.
                                if (!string.IsNullOrEmpty(outputOne) && outputOne.Length > 0)
                                {
                                    //korekce formatu
                                    if (outputOne.Length < 5)
                                    {
                                        // Padding to five digits keeps the digit-to-input mapping
                                        // fixed: a string such as "101" becomes "00101", so digit
                                        // position, not string length, decides the input.
                                        outputOne = outputOne.PadLeft(5, '0');
                                    }


                                    for (int i = 0; i < outputOne.Length; i++)
                                    {
                                        if (outputOne[i] == '1')
                                        {
                                            // With Count 6 the index is 4 - i, so the leftmost
                                            // digit (i = 0) maps to Inputs[4] and the rightmost of
                                            // five to Inputs[0]. For "00101", i = 2 sets Inputs[2]
                                            // and i = 4 sets Inputs[0]. Digits of 0 leave
                                            // ProgramOutput as it was rather than clearing it.
                                            // This mirrors GetPGMInputs, which puts Inputs[0] in
                                            // the lowest bit.
                                            JANUSConfiguration.Instance.Inputs[(JANUSConfiguration.Instance.Inputs.Count - 2) - i].ProgramOutput = 1;
                                        }
                                    }
                                }


                                if (!string.IsNullOrEmpty(outputTwo) && outputTwo.Length > 0)
                                {
                                    //korekce formatu
                                    if (outputTwo.Length < 5)
                                    {
                                        outputTwo = outputTwo.PadLeft(5, '0');
                                    }


                                    for (int i = 0; i < outputTwo.Length; i++)
                                    {
                                        if (outputTwo[i] == '1')
                                        {
                                            // The second byte runs after the first, so an input
                                            // flagged in both bytes ends with ProgramOutput 2.
                                            JANUSConfiguration.Instance.Inputs[(JANUSConfiguration.Instance.Inputs.Count - 2) - i].ProgramOutput = 2;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Inputs missing or not holding six entries.
                                return false; 
                            }
                        }
                        else
                        {
                            // The slice was not two bytes long.
                            return false;
                        }
                    }
                    break;
                // Same scheme as PGMInputs for the four balanced inputs, with four-digit padding.
                case "PGMInputsBalanced":
                    {
                        if (data.Length == 2)
                        {
                            if (JANUSConfiguration.Instance.InputsBalanced != null &&
                                JANUSConfiguration.Instance.InputsBalanced.Count == 4)
                            {
                                string outputOne = StringExtentions.ByteToHexString(new byte[] { data[0] }).HexToBinary();
                                string outputTwo = StringExtentions.ByteToHexString(new byte[] { data[1] }).HexToBinary();

                                if (!string.IsNullOrEmpty(outputOne) && outputOne.Length > 0)
                                {
                                    //korekce formatu
                                    if (outputOne.Length < 4)
                                    {
                                        outputOne = outputOne.PadLeft(4, '0');
                                    }

                                    for (int i = 0; i < outputOne.Length; i++)
                                    {
                                        if (outputOne[i] == '1')
                                        {
                                            // Index 3 - i: for "0011", i = 2 sets
                                            // InputsBalanced[1] and i = 3 sets InputsBalanced[0];
                                            // the leftmost digit maps to InputsBalanced[3].
                                            JANUSConfiguration.Instance.InputsBalanced[(JANUSConfiguration.Instance.InputsBalanced.Count - 1) - i].ProgramOutput = 1;
                                        }
                                    }
                                }


                                if (!string.IsNullOrEmpty(outputTwo) && outputTwo.Length > 0)
                                {
                                    //korekce formatu
                                    if (outputTwo.Length < 4)
                                    {
                                        outputTwo = outputTwo.PadLeft(4, '0');
                                    }

                                    for (int i = 0; i < outputTwo.Length; i++)
                                    {
                                        if (outputTwo[i] == '1')
                                        {
                                            // Applied after the first byte, so output 2 wins for
                                            // inputs flagged in both.
                                            JANUSConfiguration.Instance.InputsBalanced[(JANUSConfiguration.Instance.InputsBalanced.Count - 1) - i].ProgramOutput = 2;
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
                            return false;
                        }
                    }
                    break;
                // One byte of IsContinual bits for Inputs[0] to [4], with the same digit mapping
                // as PGMInputs (the leftmost of five digits is Inputs[4]).
                case "ContinualInputs":
                    {
                        if (data.Length == 1)
                        {
                            if (JANUSConfiguration.Instance.Inputs != null &&
                                JANUSConfiguration.Instance.Inputs.Count == 6)
                            {
                                string outputOne = StringExtentions.ByteToHexString(new byte[] { data[0] }).HexToBinary();

                                if (!string.IsNullOrEmpty(outputOne) && outputOne.Length > 0)
                                {
                                    //korekce formatu
                                    if (outputOne.Length < 5)
                                    {
                                        outputOne = outputOne.PadLeft(5, '0');
                                    }

                                    for (int i = 0; i < outputOne.Length; i++)
                                    {
                                        if (outputOne[i] == '1')
                                        {
                                            // Unlike the PGM masks, every digit position both sets
                                            // and clears the flag, so after a five-digit string
                                            // all five inputs reflect the byte exactly.
                                            JANUSConfiguration.Instance.Inputs[(JANUSConfiguration.Instance.Inputs.Count - 2) - i].IsContinual = true;
                                        }
                                        else
                                        {
                                            JANUSConfiguration.Instance.Inputs[(JANUSConfiguration.Instance.Inputs.Count - 2) - i].IsContinual = false;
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
                            return false;
                        }
                    }
                    break;
                // Balanced counterpart: four digits, the leftmost for InputsBalanced[3], each
                // digit setting or clearing IsContinual.
                case "ContinualInputsBalanced":
                    {
                        if (data.Length == 1)
                        {
                            if (JANUSConfiguration.Instance.InputsBalanced != null &&
                                JANUSConfiguration.Instance.InputsBalanced.Count == 4)
                            {
                                string outputOne = StringExtentions.ByteToHexString(new byte[] { data[0] }).HexToBinary();

                                if (!string.IsNullOrEmpty(outputOne) && outputOne.Length > 0)
                                {
                                    //korekce formatu
                                    if (outputOne.Length < 4)
                                    {
                                        outputOne = outputOne.PadLeft(4, '0');
                                    }

                                    for (int i = 0; i < outputOne.Length; i++)
                                    {
                                        if (outputOne[i] == '1')
                                        {
                                            JANUSConfiguration.Instance.InputsBalanced[(JANUSConfiguration.Instance.InputsBalanced.Count - 1) - i].IsContinual = true;
                                        }
                                        else
                                        {
                                            JANUSConfiguration.Instance.InputsBalanced[(JANUSConfiguration.Instance.InputsBalanced.Count - 1) - i].IsContinual = false;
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
                            return false;
                        }
                    }
                    break;
                // Same four-digit mapping, setting or clearing IsEnabled on each balanced input;
                // GetContinualInputsEnabled writes this byte.
                case "EnabledInputsBalanced":
                    {
                        if (data.Length == 1)
                        {
                            if (JANUSConfiguration.Instance.InputsBalanced != null &&
                                JANUSConfiguration.Instance.InputsBalanced.Count == 4)
                            {
                                string outputOne = StringExtentions.ByteToHexString(new byte[] { data[0] }).HexToBinary();

                                if (!string.IsNullOrEmpty(outputOne) && outputOne.Length > 0)
                                {
                                    //korekce formatu
                                    if (outputOne.Length < 4)
                                    {
                                        outputOne = outputOne.PadLeft(4, '0');
                                    }

                                    for (int i = 0; i < outputOne.Length; i++)
                                    {
                                        if (outputOne[i] == '1')
                                        {
                                            JANUSConfiguration.Instance.InputsBalanced[(JANUSConfiguration.Instance.InputsBalanced.Count - 1) - i].IsEnabled = true;
                                        }
                                        else
                                        {
                                            JANUSConfiguration.Instance.InputsBalanced[(JANUSConfiguration.Instance.InputsBalanced.Count - 1) - i].IsEnabled = false;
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
                            return false;
                        }
                    }
                    break;
                // One byte carrying default states for Inputs[0] to [4]. GetDefaultInput writes
                // five state digits behind a fixed leading 1, so a valid non-zero byte yields
                // exactly six binary digits.
                case "DefaultInput":
                    {
                        if (data.Length == 1)
                        {
                            if (JANUSConfiguration.Instance.Inputs != null &&
                                JANUSConfiguration.Instance.Inputs.Count == 6)
                            {
                                string defaultInput = StringExtentions.ByteToHexString(new byte[] { data[0] }).HexToBinary();

                                if (!string.IsNullOrEmpty(defaultInput) && defaultInput.Length > 0)
                                {
                                    //korekce formatu
                                    if (defaultInput.Length == 1 && defaultInput == "0")
                                    {
                                        // A byte whose binary string is just "0" means no
                                        // defaults; the case returns early and leaves every State
                                        // as it was.
                                        return true;
                                    }
                                    else if (defaultInput.Length != 6)
                                    {
                                        //cokoliv jineho nez 6 = chyba
                                        return false;
                                    }

                                    // dIndex walks Inputs[0] upward while i walks the string from
                                    // its last digit down to index 1; digit 0, the fixed leading
                                    // bit, is never read. Example: "100101" sets State 1 on
                                    // Inputs[0] (digit 5) and Inputs[2] (digit 3).
                                    int dIndex = 0;
                                    for (int i = 5; i > 0; i--)
                                    {
                                        if (defaultInput[i] == '1')
                                        {
                                            //nastav default
                                            JANUSConfiguration.Instance.Inputs[dIndex].State = 1;
                                        }
                                        // Digits of 0 do not reset State, so defaults already set
                                        // survive.
                                        dIndex++;
                                    }
                                }
                                else
                                {
                                    // The conversion gave an empty string.
                                    return false;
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
                    }
                    break;
                // One byte of six bits, two per state value, for the two outputs. From the left
                // the digits mean Outputs[1] state 2, Outputs[0] state 2, Outputs[1] state 1,
                // Outputs[0] state 1, Outputs[1] state 0 and Outputs[0] state 0, matching the
                // insertion order of GetPGMOutputs.
                case "PGMOutputs":
                    {
                        if (data.Length == 1)
                        {
                            if (JANUSConfiguration.Instance.Outputs != null &&
                                JANUSConfiguration.Instance.Outputs.Count == 2)
                            {
                                string pgmOutput = StringExtentions.ByteToHexString(
                                                    new byte[] { data[0] }).HexToBinary();

                                if (!string.IsNullOrEmpty(pgmOutput) &&
                                    pgmOutput.Length > 0)
                                {
                                    //korekce formatu
                                    if (pgmOutput.Length < 6)
                                    {
                                        // Padding to six digits keeps this position mapping;
                                        // "100100", for example, sets Outputs[1].State to 2 (i =
                                        // 0) and Outputs[0].State to 1 (i = 3).
                                        pgmOutput = pgmOutput.PadLeft(6, '0');
                                    }

                                    // Digits are applied left to right, so if several bits name
                                    // the same output the rightmost one decides its State; digits
                                    // of 0 leave State unchanged.
                                    for (int i = 0; i < pgmOutput.Length; i++)
                                    {
                                        if (pgmOutput[i] == '1')
                                        {
                                            if (i == 0)
                                            {
                                                JANUSConfiguration.Instance.Outputs[1].State = 2;
                                            }
                                            else if (i == 1)
                                            {
                                                JANUSConfiguration.Instance.Outputs[0].State = 2;
                                            }
                                            else if (i == 2)
                                            {
                                                JANUSConfiguration.Instance.Outputs[1].State = 1;
                                            }
                                            else if (i == 3)
                                            {
                                                JANUSConfiguration.Instance.Outputs[0].State = 1;
                                            }
                                            else if (i == 4)
                                            {
                                                JANUSConfiguration.Instance.Outputs[1].State = 0;
                                            }
                                            else if (i == 5)
                                            {
                                                JANUSConfiguration.Instance.Outputs[0].State = 0;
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
                        else
                        {
                            return false;
                        }
                    }
                    break;
                // Eight bytes, one per contact, each turned into a string listing the set bit
                // positions counted from the right. A byte whose digits are "101" gives "1" for
                // the rightmost digit (j = 2, 3 - 2) and "3" for the leftmost (3 - 0), so
                // SelectedSMS becomes "13".
                case "SMSEvents":
                    {
                        if (data.Length == 8)
                        {
                            for (int i = 0; i < data.Length; i++)
                            {
                                string smsItem = StringExtentions.ByteToHexString(new byte[] { data[i] }).HexToBinary();

                                if (!string.IsNullOrEmpty(smsItem) &&
                                    smsItem.Length > 0)
                                {
                                    //korekce formatu
                                    if (smsItem.Length < 3)
                                    {
                                        smsItem = smsItem.PadLeft(3, '0');
                                    }

                                    string resultSMS = string.Empty;

                                    // Walks from the rightmost digit leftwards so the positions
                                    // come out in ascending order.
                                    for (int j = smsItem.Length - 1; j >= 0; j--)
                                    {
                                        if (smsItem[j] == '1')
                                        {
                                            resultSMS += ((smsItem.Length) - j).ToString();
                                        }
                                    }

                                    // Assigned even when no bit is set, which stores an empty
                                    // string; Contacts must hold eight entries, which
                                    // ParsingByteArray checks before this key.
                                    JANUSConfiguration.Instance.Contacts[i].SelectedSMS = resultSMS;
                                }
                            }
                        }
                        else
                        {
                            return false;
                        }
                    }
                    break;
                // Same position-list decoding for the inputs mask, padded to five digits; a
                // six-digit string yields 6 for its leftmost set digit, the position GetSMSInputs
                // writes for input 6.
                case "SMSInputs":
                    {
                        if (data.Length == 8)
                        {

                            for (int i = 0; i < data.Length; i++)
                            {
                                string smsItem = StringExtentions.ByteToHexString(new byte[] { data[i] }).HexToBinary();

                                if (!string.IsNullOrEmpty(smsItem) &&
                                    smsItem.Length > 0)
                                {
                                    //korekce formatu
                                    if (smsItem.Length < 5)
                                    {
                                        smsItem = smsItem.PadLeft(5, '0');
                                    }

                                    string resultSMS = string.Empty;

                                    for (int j = smsItem.Length - 1; j >= 0; j--)
                                    {
                                        if (smsItem[j] == '1')
                                        {
                                            resultSMS += ((smsItem.Length) - j).ToString();
                                        }
                                    }

                                    // Example: "10010" gives "25" (j = 3 yields 5 - 3 = 2, j = 0
                                    // yields 5).
                                    JANUSConfiguration.Instance.Contacts[i].SelectedInputs = resultSMS;
                                }
                            }
                        }
                        else
                        {
                            return false;
                        }
                    }
                    break;
                // Same decoding for the balanced-input mask, stored in SelectedInputsBalanced;
                // GetSMSInputsBalanced writes positions 1 to 4.
                case "SMSInputsBalanced":
                    {
                        if (data.Length == 8)
                        {

                            for (int i = 0; i < data.Length; i++)
                            {
                                string smsItem = StringExtentions.ByteToHexString(new byte[] { data[i] }).HexToBinary();

                                if (!string.IsNullOrEmpty(smsItem) &&
                                    smsItem.Length > 0)
                                {
                                    //korekce formatu
                                    if (smsItem.Length < 4)
                                    {
                                        smsItem = smsItem.PadLeft(4, '0');
                                    }

                                    string resultSMS = string.Empty;

                                    for (int j = smsItem.Length - 1; j >= 0; j--)
                                    {
                                        if (smsItem[j] == '1')
                                        {
                                            resultSMS += ((smsItem.Length) - j).ToString();
                                        }
                                    }

                                    JANUSConfiguration.Instance.Contacts[i].SelectedInputsBalanced = resultSMS;
                                }
                            }
                        }
                        else
                        {
                            return false;
                        }
                    }
                    break;
                // Same decoding for the object mask in SelectedObjects; GetSMSObjects writes
                // positions 1 to 8, so a full byte can list up to eight digits.
                case "SMSObjects":
                    {
                        if (data.Length == 8)
                        {

                            for (int i = 0; i < data.Length; i++)
                            {
                                string smsItem = StringExtentions.ByteToHexString(new byte[] { data[i] }).HexToBinary();

                                if (!string.IsNullOrEmpty(smsItem) &&
                                    smsItem.Length > 0)
                                {
                                    //korekce formatu
                                    if (smsItem.Length < 4)
                                    {
                                        smsItem = smsItem.PadLeft(4, '0');
                                    }

                                    string resultSMS = string.Empty;

                                    for (int j = smsItem.Length - 1; j >= 0; j--)
                                    {
                                        if (smsItem[j] == '1')
                                        {
                                            resultSMS += ((smsItem.Length) - j).ToString();
                                        }
                                    }

                                    JANUSConfiguration.Instance.Contacts[i].SelectedObjects = resultSMS;
                                }
                            }
                        }
                        else
                        {
                            return false;
                        }
                    }
                    break;
                // 192 bytes holding eight 24-byte records for Objects[0] to [7]. Each record is
                // text whose first four characters are the CID and the rest the name, the order
                // GetCIDObj writes them in.
                case "CIDObjects":
                {
                    if (data.Length == 192)
                    {
                        if (JANUSConfiguration.Instance.Objects != null && JANUSConfiguration.Instance.Objects.Count == 8)
                        {
                            string item;

                            for (int i = 0; i < 8; i++)
                            {
                                if (i == 0)
                                {
                                    item = data.SubArray(0, 24).ConvertToCharFromByteArray();
                                }
                                else
                                {
                                    // Record i starts at i * 24: record 3 covers bytes 72 to 95 of
                                    // the block.
                                    item = data.SubArray(i * 24, 24).ConvertToCharFromByteArray();
                                }

                                    
                                // An empty record leaves that object's CID and Name as they were.
                                if (!string.IsNullOrEmpty(item))
                                {
                                    if (item.Length > 4)
                                    {
                                        // A record longer than four characters must start with a
                                        // code that IsValidCodeHex accepts; otherwise the whole
                                        // load fails.
                                        if (item.Substring(0, 4).IsValidCodeHex())
                                        {
                                            //CID - prvni 4 hodnoty                                            
                                            JANUSConfiguration.Instance.Objects[i].CID = item.Substring(0, 4);
                                            //NAME klece do konce
                                            JANUSConfiguration.Instance.Objects[i].Name = item.Substring(4, item.Length - 4);
                                        }
                                        else
                                        {
                                            return false;
                                        }
                                    }
                                    else
                                    {
                                        // Records of four characters or fewer are taken as a bare
                                        // CID with an empty name.
                                        JANUSConfiguration.Instance.Objects[i].CID = item;
                                        JANUSConfiguration.Instance.Objects[i].Name = string.Empty;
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
                        return false;
                    }
                }
                    break;
                // 560 bytes holding forty 14-byte records for Codes[0] to [39], four CID
                // characters followed by the description.
                case "CIDCodes":
                {
                    if (data.Length == 560)
                    {
                        if (JANUSConfiguration.Instance.Codes != null && JANUSConfiguration.Instance.Codes.Count == 40)
                        {
                            string item;

                            for (int i = 0; i < 40; i++)
                            {
                                if (i == 0)
                                {
                                    item = data.SubArray(0, 14).ConvertToCharFromByteArray();
                                }
                                else
                                {
                                    // Record i starts at i * 14; record 39 covers bytes 546 to
                                    // 559.
                                    item = data.SubArray(i * 14, 14).ConvertToCharFromByteArray();
                                }

                                    
                                if (!string.IsNullOrEmpty(item))
                                {
                                    if (item.Length > 4)
                                    {
                                        // Unlike the object records, a code whose first four
                                        // characters fail IsValidCode is skipped silently and the
                                        // entry keeps its old values while the load continues.
                                        if (item.Substring(0, 4).IsValidCode())
                                        {
                                            //CID - prvni 4 hodnoty
                                            JANUSConfiguration.Instance.Codes[i].CID =
                                                item.Substring(0, 4);
                                            //NAME klece do konce
                                            JANUSConfiguration.Instance.Codes[i].Description =
                                                item.Substring(4, item.Length - 4);
                                        }
                                    }
                                    else
                                    {
                                        // Four characters or fewer: bare CID, empty description.
                                        JANUSConfiguration.Instance.Codes[i].CID =
                                                item;
                                        JANUSConfiguration.Instance.Codes[i].Description = string.Empty;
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
                        return false;
                    }
                }
                    break;
                // 960 bytes holding forty-eight 20-byte zone descriptions for Zones[0] to [47];
                // record i starts at i * 20.
                case "CIDZones":
                {
                    if (data.Length == 960)
                    {
                        if (JANUSConfiguration.Instance.Zones != null && JANUSConfiguration.Instance.Zones.Count == 48)
                        {
                            string item = string.Empty ;

                            for (int i = 0; i < 48; i++)
                            {
                                if (i == 0)
                                {
                                    item = data.SubArray(0, 20).ConvertToCharFromByteArray();
                                }
                                else
                                {
                                    item = data.SubArray(i * 20, 20).ConvertToCharFromByteArray();
                                }
                                
                                if (!string.IsNullOrEmpty(item))
                                {
                                    // Stored trimmed; an empty record leaves the description
                                    // unchanged.
                                    JANUSConfiguration.Instance.Zones[i].Description = item.Trim();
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
                        return false;
                    }
                }
                    break;
                // Nine single-character digits. Position 0 must read 9. Positions 1 to 3 can only
                // switch EZS, CRYPTED and CENTRAL on; any other digit leaves them as they were.
                // Positions 4 to 7 must be 0 to 3 and choose the two backup paths, the main path
                // and the connection. Position 8 has no case.
                case "MODIFIKACE":
                {
                    if (data.Length == 9)
                    {
                        int t;
                        for (int i = 0; i < data.Length; i++)
                        {
                            // A character that int.TryParse rejects skips its position's check and
                            // assignment. Example: the digits 9,1,0,0,2,1,1,3,0 set EZS,
                            // SelectedPathBackup2 = 2, SelectedPathBackup1 = 1, SelectedPathMain =
                            // 1 and SelectedConnection = 3.
                            if (int.TryParse(new byte[] {data[i]}.ConvertToCharFromByteArray(), out t))
                            {
                                switch (i)
                                {
                                    //0-2
                                    case 0:
                                    {
                                        // Any digit other than 9 at position 0 rejects the whole
                                        // load.
                                        if (t != 9)
                                        {
                                            //chyba neni EZS
                                            return false;
                                        }
                                    }
                                    break;
                                    //0-1
                                    case 1:
                                    {
                                        if (t == 1)
                                        {
                                            JANUSConfiguration.Instance.EZS = true;
                                        }
                                    }
                                    break;
                                    //0-1
                                    case 2:
                                    {
                                        if (t == 1)
                                        {
                                            JANUSConfiguration.Instance.CRYPTED = true;
                                        }
                                    }
                                    break;
                                    //0-1
                                    case 3:
                                    {
                                        if (t == 1)
                                        {
                                            JANUSConfiguration.Instance.CENTRAL = true;
                                        }
                                    }
                                    break;
                                    //1-3
                                    case 4:
                                    {
                                        // Accepts 0 through 3; any other digit rejects the load.
                                        if (t >= 0 && t < 4)
                                        {
                                            JANUSConfiguration.Instance.SelectedPathBackup2 = t;
                                        }
                                        else
                                        {
                                            return false;
                                        }
                                    }
                                    break;
                                    //1-3
                                    case 5:
                                    {
                                        if (t >= 0 && t < 4)
                                        {
                                            JANUSConfiguration.Instance.SelectedPathBackup1 = t;
                                        }
                                        else
                                        {
                                            return false;
                                        }
                                    }
                                    break;
                                    //1-3
                                    case 6:
                                    {
                                        if (t >= 0 && t < 4)
                                        {
                                            JANUSConfiguration.Instance.SelectedPathMain = t;
                                        }
                                        else
                                        {
                                            return false;
                                        }
                                    }
                                    break;
                                    //1-3
                                    case 7:
                                    {
                                        if (t >= 0 && t < 4)
                                        {
                                            JANUSConfiguration.Instance.SelectedConnection = t;
                                        }
                                        else
                                        {
                                            return false;
                                        }
                                    }
                                    break;
                                  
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
                // Ten bytes of text, trimmed before storing.
                case "HESLO":
                {
                    if (data.Length == 10)
                    {
                        string heslo = data.ConvertToCharFromByteArray().Trim();
                        JANUSConfiguration.Instance.HESLO = heslo;
                    }
                    else
                    {
                        return false;
                    }
                }
                break;
                // Eight bytes of decimal text.
                case "PIN":
                {
                    if (data.Length == 8)
                    {
                        int pin = 0;
                        // Text that does not parse as an int leaves PIN unchanged, yet the key
                        // still succeeds.
                        if (int.TryParse(data.ConvertToCharFromByteArray(), out pin))
                        {
                            JANUSConfiguration.Instance.PIN = pin;
                        }                        
                    }
                    else
                    {
                        return false;
                    }
                }
                break;
                // No length check, so data[0] must exist; 1 gives true, every other value false.
                case "USEINTERNALMAC":
                {
                    JANUSConfiguration.Instance.USEINTERNALMAC = data[0] == (byte)0x01;                        
                }
                break;
                // The six bytes become a hex string through ByteToHexString; GetMACADDRESS pads
                // that string to twelve characters before converting it back.
                case "MACADDRESS":
                {
                    var macAddress = StringExtentions.ByteToHexString(data);

                    if (macAddress != null)
                    {
                        
                        JANUSConfiguration.Instance.MACADDRESS = macAddress;
                    }
                    else
                    {
                        return false;
                    }
                }
                break;
                // ConvertToDecFromByteArray(true) builds the text that IPAddress.TryParse reads;
                // when parsing fails ip stays null and the key fails.
                case "LANIPNET":
                {
                    IPAddress ip = null;
                    IPAddress.TryParse(data.ConvertToDecFromByteArray(true), out ip);
                    
                    if (ip != null)
                    {                        
                        JANUSConfiguration.Instance.LANIPNET = ip.ToString();
                    }
                    else
                    {
                        return false;
                    }
                }
                break;
                case "LANPORTNET":
                {
                    if (data.Length == 2)
                    {
                        // Low byte first: the bytes 0x90, 0x1F give 256 * 31 + 144 = 8080.
                        JANUSConfiguration.Instance.LANPORTNET = (256 * data[1] + data[0]);
                    }
                    else
                    {
                        return false;
                    }
                }
                break;
                // Fifteen bytes of text stored as converted.
                case "LANDHCP":
                {
                    if (data.Length == 15)
                    {
                        JANUSConfiguration.Instance.LANDHCP = data.ConvertToCharFromByteArray();
                    }
                    else
                    {
                        return false;
                    }
                }
                break;
                // Same address decoding as LANIPNET.
                case "LANIPPCO":
                {
                    IPAddress ip = null;
                    IPAddress.TryParse(data.ConvertToDecFromByteArray(true), out ip);

                    if (ip != null)
                    {
                        JANUSConfiguration.Instance.LANIPPCO = ip.ToString();
                    }
                    else
                    {
                        return false;
                    }
                }
                break;
                case "LANPORTPCO":
                {
                    if (data.Length == 2)
                    {
                        // Low byte first, the order GetPortPCO writes.
                        JANUSConfiguration.Instance.LANPORTPCO = (256 * data[1] + data[0]);
                    }
                    else
                    {
                        return false;
                    }
                }
                break;
                // A single byte read as a decimal number through ConvertToDecFromByteArray(false);
                // a value that int.TryParse rejects fails the key. The other one-byte number keys
                // below follow this rule.
                case "LANUDR":
                {
                    int lanUDR;
                    if (data.Length == 1 && int.TryParse(data.ConvertToDecFromByteArray(false), out lanUDR))
                    {
                        JANUSConfiguration.Instance.LANUDR = lanUDR;
                    }
                    else
                    {
                        return false;
                    }
                }
                break;
                // Same address decoding as LANIPNET.
                case "LANGATE":
                {
                    IPAddress ip = null;
                    IPAddress.TryParse(data.ConvertToDecFromByteArray(true), out ip);

                    if (ip != null)
                    {
                        JANUSConfiguration.Instance.LANGATE = ip.ToString();
                    }
                    else
                    {
                        return false;
                    }
                }
                break;
                case "LANWAIT":
                {
                    int lanWAIT;
                    if (data.Length == 1 && int.TryParse(data.ConvertToDecFromByteArray(false), out lanWAIT))
                    {
                        JANUSConfiguration.Instance.LANWAIT = lanWAIT;
                    }
                    else
                    {
                        return false;
                    }
                }
                break;                
                case "LANZALUDRZ":
                {
                    int lanZALUDRZ;
                    if (data.Length == 1 && int.TryParse(data.ConvertToDecFromByteArray(false), out lanZALUDRZ))
                    {
                        JANUSConfiguration.Instance.LANZALUDRZ = lanZALUDRZ;
                    }
                    else
                    {
                        return false;
                    }
                }
                break;
                // Four bytes of text.
                case "IDCISLO":
                {
                    if (data.Length == 4)
                    {
                        JANUSConfiguration.Instance.IDCISLO = data.ConvertToCharFromByteArray();
                    }
                    else
                    {
                        return false;
                    }
                }
                break;
                case "LANNETMASK":
                {
                    int netMask;
                    if (data.Length == 1 && int.TryParse(data.ConvertToDecFromByteArray(false), out netMask))
                    {
                        // The cast has no range check, so any parsed number becomes a
                        // SubnetMaskEnum value, whether or not the enum names it.
                        JANUSConfiguration.Instance.LANNETMASK = (SubnetMaskEnum)netMask;
                    }
                    else
                    {
                        return false;
                    }
                }
                break;
                case "LANZTRATA":
                {
                    int lanZTRATA;
                    if (data.Length == 1 && int.TryParse(data.ConvertToDecFromByteArray(false), out lanZTRATA))
                    {
                        JANUSConfiguration.Instance.LANZTRATA = lanZTRATA;
                    }
                    else
                    {
                        return false;
                    }
                }
                break;
                // Up to 21 bytes of text; ParsingByteArray asks for a 21-byte slice.
                case "APN":
                {
                    if (data.Length <= 21)
                    {
                        JANUSConfiguration.Instance.APN = data.ConvertToCharFromByteArray();
                    }
                    else
                    {
                        return false;
                    }
                }
                break;
                // Same address decoding as LANIPNET.
                case "IPADR1":
                {
                    IPAddress ip = null;
                    IPAddress.TryParse(data.ConvertToDecFromByteArray(true), out ip);

                    if (ip != null)
                    {
                        JANUSConfiguration.Instance.IPADR1 = ip.ToString();
                    }
                    else
                    {
                        return false;
                    }
                }
                break;
                case "OBJEKT1":
                {
                    if (data.Length == 2)
                    {
                        // Two bytes, low byte first: 0x10, 0x27 give 256 * 39 + 16 = 10000.
                        JANUSConfiguration.Instance.OBJEKT1 = (256 * data[1] + data[0]);
                    }
                    else
                    {
                        return false;
                    }
                }
                break;
                // Same one-byte decimal rule as LANUDR.
                case "UDRZ":
                {
                    int udrz;
                    if (data.Length == 1 && int.TryParse(data.ConvertToDecFromByteArray(false), out udrz))
                    {
                        JANUSConfiguration.Instance.UDRZ = udrz;
                    }
                    else
                    {
                        return false;
                    }
                }
                break;
                case "GPRSZALUDRZ":
                {
                    int gprsZALUDRZ;
                    if (data.Length == 1 && int.TryParse(data.ConvertToDecFromByteArray(false), out gprsZALUDRZ))
                    {
                        JANUSConfiguration.Instance.GPRSZALUDRZ = gprsZALUDRZ;
                    }
                    else
                    {
                        return false;
                    }
                }
                break;
                // Up to 13 bytes of text.
                case "CISLO1":
                {
                    if (data.Length <= 13)
                    {
                        JANUSConfiguration.Instance.CISLO1 = data.ConvertToCharFromByteArray();
                    }
                    else
                    {
                        return false;
                    }
                }
                break;
                case "SIT1":
                {
                    int sit;
                    if (data.Length == 1 && int.TryParse(data.ConvertToDecFromByteArray(false), out sit))
                    {
                        JANUSConfiguration.Instance.SIT1 = sit;
                    }
                    else
                    {
                        return false;
                    }
                }
                break;
                case "ADRESA1":
                {
                    int adres;
                    if (data.Length == 1 && int.TryParse(data.ConvertToDecFromByteArray(false), out adres))
                    {
                        JANUSConfiguration.Instance.ADRESA1 = adres;
                    }
                    else
                    {
                        return false;
                    }
                }
                break;
                // Same one-byte rule, with the length check and the number check split into two
                // branches.
                case "TEST":
                {
                    int test;
                    if (data.Length == 1)
                    {
                        if (int.TryParse(data.ConvertToDecFromByteArray(false), out test))
                        {
                            JANUSConfiguration.Instance.TEST = test;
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
                }
                break;
                case "NoSendInfo":
                {
                    if (data.Length == 1)
                    {
                        bool t = false;
                        // Only the decimal text "1" counts as true; any other byte stores false.
                        if (data.ConvertToDecFromByteArray(false) == "1")
                        {
                            t = true;
                        }

                        JANUSConfiguration.Instance.NOSENDINFO = t;
                    }
                    else
                    {
                        return false;
                    }
                }
                break;
                case "SMSZALUDRZ":
                {
                    int smsZALUDRZ;
                    if (data.Length == 1 && int.TryParse(data.ConvertToDecFromByteArray(false), out smsZALUDRZ))
                    {
                        JANUSConfiguration.Instance.SMSZALUDRZ = smsZALUDRZ;
                    }
                    else
                    {
                        return false;
                    }
                }
                break;
                // Names for Inputs[0] to [4], and below for InputsBalanced[0] to [3] and
                // Outputs[0] to [1], are stored without a length check; ParsingByteArray checked
                // the list counts before these keys.
                case "+DIN1":
                {
                    JANUSConfiguration.Instance.Inputs[0].Name = data.ConvertToCharFromByteArray();
                }
                break;
                case "+DIN2":
                {
                    JANUSConfiguration.Instance.Inputs[1].Name = data.ConvertToCharFromByteArray();
                }
                break;
                case "+DIN3":
                {
                    JANUSConfiguration.Instance.Inputs[2].Name = data.ConvertToCharFromByteArray();
                }
                break;
                case "+DIN4":
                {
                    JANUSConfiguration.Instance.Inputs[3].Name = data.ConvertToCharFromByteArray();
                }
                break;
                case "+DIN5":
                {
                    JANUSConfiguration.Instance.Inputs[4].Name = data.ConvertToCharFromByteArray();
                }
                break;
                case "+DIN1B":
                {
                    JANUSConfiguration.Instance.InputsBalanced[0].Name = data.ConvertToCharFromByteArray();
                }
                break;
                case "+DIN2B":
                {
                    JANUSConfiguration.Instance.InputsBalanced[1].Name = data.ConvertToCharFromByteArray();
                }
                break;
                case "+DIN3B":
                {
                    JANUSConfiguration.Instance.InputsBalanced[2].Name = data.ConvertToCharFromByteArray();
                }
                break;
                case "+DIN4B":
                {
                    JANUSConfiguration.Instance.InputsBalanced[3].Name = data.ConvertToCharFromByteArray();
                }
                break;
                case "+VYSTUP1":
                {
                    JANUSConfiguration.Instance.Outputs[0].Name = data.ConvertToCharFromByteArray();
                }
                break;
                case "+VYSTUP2":
                {
                    JANUSConfiguration.Instance.Outputs[1].Name = data.ConvertToCharFromByteArray();
                }
                    break;
                case "PAPPRJM":
                {
                    if (data.Length <= 16)
                    {
                        JANUSConfiguration.Instance.PAPPRJM = data.ConvertToCharFromByteArray();
                    }
                    else
                    {
                        return false;
                    }
                }
                break;
                case "PAPHESL":
                {
                    if (data.Length <= 16)
                    {
                        JANUSConfiguration.Instance.PAPHESL = data.ConvertToCharFromByteArray();
                    }
                    else
                    {
                        return false;
                    }
                }
                break;
                // CISLO2 to CISLO9 fill Contacts[0] to [7] in order, so each key's number is two
                // above the index it writes.
                case "CISLO2":
                {
                    if (data.Length <= 13)
                    {
                        JANUSConfiguration.Instance.Contacts[0].Name = data.ConvertToCharFromByteArray();
                    }
                    else
                    {
                        return false;
                    }
                }
                break;
                case "CISLO3":
                {
                    if (data.Length <= 13)
                    {
                        JANUSConfiguration.Instance.Contacts[1].Name = data.ConvertToCharFromByteArray();
                    }
                    else
                    {
                        return false;
                    }
                }
                break;
                case "CISLO4":
                {
                    if (data.Length <= 13)
                    {
                        JANUSConfiguration.Instance.Contacts[2].Name = data.ConvertToCharFromByteArray();
                    }
                    else
                    {
                        return false;
                    }
                }
                break;
                case "CISLO5":
                {
                    if (data.Length <= 13)
                    {
                        JANUSConfiguration.Instance.Contacts[3].Name = data.ConvertToCharFromByteArray();
                    }
                    else
                    {
                        return false;
                    }
                }
                break;
                case "CISLO6":
                {
                    if (data.Length <= 13)
                    {
                        JANUSConfiguration.Instance.Contacts[4].Name = data.ConvertToCharFromByteArray();
                    }
                    else
                    {
                        return false;
                    }
                }
                break;
                case "CISLO7":
                {
                    if (data.Length <= 13)
                    {
                        JANUSConfiguration.Instance.Contacts[5].Name = data.ConvertToCharFromByteArray();
                    }
                    else
                    {
                        return false;
                    }
                }
                break;
                case "CISLO8":
                {
                    if (data.Length <= 13)
                    {
                        JANUSConfiguration.Instance.Contacts[6].Name = data.ConvertToCharFromByteArray();
                    }
                    else
                    {
                        return false;
                    }
                }
                break;
                case "CISLO9":
                {
                    if (data.Length <= 13)
                    {
                        JANUSConfiguration.Instance.Contacts[7].Name = data.ConvertToCharFromByteArray();
                    }
                    else
                    {
                        return false;
                    }
                }
                break;
                // One byte, one bit per contact: after padding to eight digits, the rightmost
                // digit maps to Contacts[0] and the leftmost to Contacts[7].
                case "SENDSTAV":
                {
                    if (data.Length == 1 &&
                        JANUSConfiguration.Instance.Contacts != null && JANUSConfiguration.Instance.Contacts.Count == 8)
                    {
                        string contact = StringExtentions.ByteToHexString(new byte[] { data[0] }).HexToBinary();

                        if (!string.IsNullOrEmpty(contact) &&
                            contact.Length > 0)
                        {
                            //korekce formatu
                            if (contact.Length < 8)
                            {
                                contact = contact.PadLeft(8, '0');
                            }

                            int counter = 0;
                            // Example: "00001001" sets SendState on Contacts[0] (last digit) and
                            // Contacts[3]; digits of 0 leave SendState as it was, so bits are only
                            // switched on here.
                            for (int i = contact.Length-1; i >= 0; i--)
                            {                                
                                if (contact[i] == '1')
                                {
                                    JANUSConfiguration.Instance.Contacts[counter].SendState = true;
                                }

                                counter++;
                            }
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                break;
                // No length check, so data[0] must exist; only 1 means true.
                case "OutputsManaged":
                    {
                        //OutputsManaged vstup nemusi vzdy existovat - kvuli zpetne kompatibilite                        
                        JANUSConfiguration.Instance.OutputsManaged = data[0] == (byte)0x01;
                        
                    }
                    break;
                // Unrecognised key.
                default:
                    result = false;
                    break;
            }

            return result;
        }
        
        
        /// <summary>
        /// Writes PIN as decimal text in code page 1250 at index, from the start of the 8-byte
        /// field; the rest stays zero. PIN 1234, for example, writes the four bytes of "1234" to 0
        /// to 3. The 8-byte array allocated first is replaced by the encoded bytes, so the copied
        /// length is the digit count, not 8.
        /// </summary>
        private static bool GetPIN(byte[] buffer, int index)
        {
            try
            {
                byte[] pinBuf = new byte[8];
                pinBuf = System.Text.Encoding.GetEncoding(1250).GetBytes(JANUSConfiguration.Instance.PIN.ToString());
                pinBuf.CopyTo(buffer, index);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Builds byte 8 from the States of Inputs[0] to [4]. Each State is inserted as text at the
        /// front, so Inputs[0] ends as the rightmost digit. Only Inputs[0] at State 1 gives
        /// "00001", prefixed below to "100001" = 33. A State of 2 puts a '2' in the string,
        /// Convert.ToByte throws and the helper returns false.
        /// </summary>
        private static bool GetDefaultInput(byte[] buffer, int index)
        {
            try
            {
                StringBuilder sb = new StringBuilder();
                if (JANUSConfiguration.Instance.Inputs != null && JANUSConfiguration.Instance.Inputs.Count == 6)
                {
                    for (int i = 0; i < 5; i++)
                    {
                        Inputs input = JANUSConfiguration.Instance.Inputs[i];
                        

                        sb.Insert(0, input.State);
                    }

                    byte byteToconvert = (byte)0x0;

                    if (!string.IsNullOrEmpty(sb.ToString()))
                    {
                        //default je, RB1 a RB2 jsou enabled od 3.21                        
                        sb.Insert(0, "1");
                        // The fixed leading 1 makes the string six digits long, the length the
                        // DefaultInput case in Parsing requires.
                        byteToconvert = Convert.ToByte(sb.ToString(),2);
                    }

                    buffer[index] = byteToconvert;
                    return true;
                }

                // Inputs missing or not holding six entries.
                return false;
            }
            catch
            {
                return false;
            }
        }

        private static bool GetIPADR1(byte[] buffer, int index)
        {
            try
            {
                string[] ipPole = JANUSConfiguration.Instance.IPADR1.Split(new []{'.'});

                if (ipPole.Length == 4)
                {
                    int counter = index;
                    int num = 0;
                    byte[] initBuffer;
                    foreach (var t in ipPole)
                    {
                        if (!int.TryParse(t, out num))
                        {
                            return false;
                        }
                        
                        // BitConverter uses machine byte order; on little-endian machines element
                        // 0 is the low byte, so a part of 300 would store 44.
                        initBuffer = BitConverter.GetBytes(num);
                        buffer[counter++] = initBuffer[0];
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
        /// Writes CISLO1 as code page 1250 text, one byte per character, after
        /// ReplaceNonPrintableCharacters with an empty replacement. The 13-byte array is replaced
        /// by the encoded bytes, and CopyTo writes all of them from index, so the text must fit in
        /// the 13-byte field.
        /// </summary>
        private static bool GetCislo1(byte[] buffer, int index)
        {
            try
            {
                //max 13 znaki
                byte[] CISLOBuf = new byte[13];
                if (!String.IsNullOrEmpty(JANUSConfiguration.Instance.CISLO1))
                {
                    CISLOBuf = System.Text.Encoding.GetEncoding(1250).GetBytes(JANUSConfiguration.Instance.CISLO1.ReplaceNonPrintableCharacters(""));
                    CISLOBuf.CopyTo(buffer, index);
                }
                return true;
            }
            catch
            {
                return false;
            }
        }
        
        /// <summary>
        /// Writes Contacts[poz].Name the same way into its 13-byte slot; an empty name leaves the
        /// slot zero, and a poz outside the list makes the indexer throw so the helper returns
        /// false.
        /// </summary>
        private static bool GetContacts(byte[] buffer, int index, int poz)
        {
            try
            {
                //max 12 znaky
                byte[] CISLOBuf = new byte[13];
                if (!String.IsNullOrEmpty(JANUSConfiguration.Instance.Contacts[poz].Name))
                {
                    CISLOBuf = System.Text.Encoding.GetEncoding(1250).GetBytes(JANUSConfiguration.Instance.Contacts[poz].Name.ReplaceNonPrintableCharacters(""));
                    CISLOBuf.CopyTo(buffer, index);
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Writes the low byte of ADRESA1 only when it is positive; zero or negative leaves byte
        /// 130 at zero.
        /// </summary>
        private static bool GetADRESA1(byte[] buffer, int index)
        {
            try
            {
                if (JANUSConfiguration.Instance.ADRESA1 > 0)
                {
                    byte[] ADRESA1 = BitConverter.GetBytes(JANUSConfiguration.Instance.ADRESA1);
                    //14 bit
                    buffer[index] = ADRESA1[0];
                }
                return true;
            }
            catch
            {                
                return false;
            }
        }


        /// <summary>
        /// Same positive-only, low-byte rule for SIT1 at byte 131.
        /// </summary>
        private static bool GetSIT1(byte[] buffer, int index)
        {
            try
            {
                if (JANUSConfiguration.Instance.SIT1 > 0)
                {
                    byte[] SIT1 = BitConverter.GetBytes(JANUSConfiguration.Instance.SIT1);
                    buffer[index] = SIT1[0];
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Writes the two low bytes of OBJEKT1, low byte first on little-endian machines, matching
        /// the 256 * high + low read in Parsing; values above 65535 lose their upper bytes.
        /// </summary>
        private static bool GetOBJECT1(byte[] buffer, int index)
        {
            try
            {
                if (JANUSConfiguration.Instance.OBJEKT1 > 0)
                {
                    byte[] OBJEKT1;
                    OBJEKT1 = BitConverter.GetBytes(JANUSConfiguration.Instance.OBJEKT1);
                    buffer[index] = OBJEKT1[0];
                    buffer[index + 1] = OBJEKT1[1];
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Builds two five-digit masks over Inputs[0] to [4]: the first has a 1 where ProgramOutput
        /// is 1, the second where it is 2. Inserting at the front puts Inputs[0] in the lowest bit,
        /// so ProgramOutput 1 on Inputs[0] and Inputs[2] gives "00101" = 5 for byte 134. A null
        /// Inputs list throws at Count and ends as false.
        /// </summary>
        private static bool GetPGMInputs(byte[] buffer, int index)
        {
            try
            {
                if (JANUSConfiguration.Instance.Inputs.Count == 6)
                {
                    StringBuilder sb = new StringBuilder();
                    StringBuilder sbTwo = new StringBuilder();

                    for (int i = 0; i < 5; i++)
                    {
                        Inputs input = JANUSConfiguration.Instance.Inputs[i];

                        if (input.ProgramOutput == 1)
                        {
                            sb.Insert(0, "1");
                        }
                        else
                        {
                            sb.Insert(0, "0");
                        }

                        if (input.ProgramOutput == 2)
                        {
                            sbTwo.Insert(0, "1");
                        }
                        else
                        {
                            sbTwo.Insert(0, "0");
                        }
                    }

                    if (!string.IsNullOrEmpty(sb.ToString()))
                    {
                        byte[] PGMInputs1;
                        //prevedeni zpet na byty (memory config format)
                        byte t = Convert.ToByte(sb.ToString(), 2);
                        PGMInputs1 = new[] { t };
                        buffer[index] = PGMInputs1[0];
                    }

                    if (!string.IsNullOrEmpty(sbTwo.ToString()))
                    {
                        byte[] PGMInputs2;
                        //prevedeni zpet na byty (memory config format)
                        byte t = Convert.ToByte(sbTwo.ToString(), 2);
                        PGMInputs2 = new[] { t };
                        buffer[index + 1] = PGMInputs2[0];
                    }

                    return true;
                }

                return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Four-digit version over every InputsBalanced entry in list order, InputsBalanced[0] in
        /// the lowest bit, for bytes 136 and 137.
        /// </summary>
        private static bool GetPGMInputsBalanced(byte[] buffer, int index)
        {
            try
            {
                if (JANUSConfiguration.Instance.InputsBalanced.Count == 4)
                {
                    StringBuilder sb = new StringBuilder();
                    StringBuilder sbTwo = new StringBuilder();

                    foreach (Inputs input in JANUSConfiguration.Instance.InputsBalanced)
                    {
                        if (input.ProgramOutput == 1)
                        {
                            sb.Insert(0, "1");
                        }
                        else
                        {
                            sb.Insert(0, "0");
                        }

                        if (input.ProgramOutput == 2)
                        {
                            sbTwo.Insert(0, "1");
                        }
                        else
                        {
                            sbTwo.Insert(0, "0");
                        }
                    }

                    if (!string.IsNullOrEmpty(sb.ToString()))
                    {
                        byte[] PGMInputs1;
                        //prevedeni zpet na byty (memory config format)
                        byte t = Convert.ToByte(sb.ToString(), 2);
                        PGMInputs1 = new[] { t };
                        buffer[index] = PGMInputs1[0];
                    }

                    if (!string.IsNullOrEmpty(sbTwo.ToString()))
                    {
                        byte[] PGMInputs2;
                        //prevedeni zpet na byty (memory config format)
                        byte t = Convert.ToByte(sbTwo.ToString(), 2);
                        PGMInputs2 = new[] { t };
                        buffer[index + 1] = PGMInputs2[0];
                    }

                    return true;
                }

                return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// One byte of IsContinual flags for Inputs[0] to [4], Inputs[0] lowest: continual
        /// Inputs[1] and Inputs[4] give "10010" = 18.
        /// </summary>
        private static bool GetContinualInputs(byte[] buffer, int index)
        {
            try
            {
                if (JANUSConfiguration.Instance.Inputs.Count == 6)
                {
                    StringBuilder sb = new StringBuilder();
                    for (int i = 0; i < 5; i++)
                    {
                        if (JANUSConfiguration.Instance.Inputs[i].IsContinual)
                        {
                            sb.Insert(0, "1");
                        }
                        else
                        {
                            sb.Insert(0, "0");
                        }
                    }

                    if (!string.IsNullOrEmpty(sb.ToString()))
                    {
                        byte[] continualInput;
                        //prevedeni zpet na byty (memory config format)
                        byte t = Convert.ToByte(sb.ToString(), 2);
                        continualInput = new[] { t };
                        buffer[index] = continualInput[0];
                    }

                    return true;
                }
                return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// IsContinual flags of the four balanced inputs, first entry in the lowest bit.
        /// </summary>
        private static bool GetContinualInputsBalanced(byte[] buffer, int index)
        {
            try
            {
                if (JANUSConfiguration.Instance.InputsBalanced.Count == 4)
                {
                    StringBuilder sb = new StringBuilder();

                    foreach (Inputs input in JANUSConfiguration.Instance.InputsBalanced)
                    {
                        if (input.IsContinual)
                        {
                            sb.Insert(0, "1");
                        }
                        else
                        {
                            sb.Insert(0, "0");
                        }
                    }

                    if (!string.IsNullOrEmpty(sb.ToString()))
                    {
                        byte[] continualInput;
                        //prevedeni zpet na byty (memory config format)
                        byte t = Convert.ToByte(sb.ToString(), 2);
                        continualInput = new[] { t };
                        buffer[index] = continualInput[0];
                    }

                    return true;
                }
                return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// IsEnabled flags of the four balanced inputs for byte 2131, first entry in the lowest
        /// bit; Parsing reads them back under the EnabledInputsBalanced key.
        /// </summary>
        private static bool GetContinualInputsEnabled(byte[] buffer, int index)
        {
            try
            {
                if (JANUSConfiguration.Instance.InputsBalanced.Count == 4)
                {
                    StringBuilder sb = new StringBuilder();

                    foreach (Inputs input in JANUSConfiguration.Instance.InputsBalanced)
                    {
                        if (input.IsEnabled)
                        {
                            sb.Insert(0, "1");
                        }
                        else
                        {
                            sb.Insert(0, "0");
                        }
                    }

                    if (!string.IsNullOrEmpty(sb.ToString()))
                    {
                        byte[] enabledInputs;
                        //prevedeni zpet na byty (memory config format)
                        byte t = Convert.ToByte(sb.ToString(), 2);
                        enabledInputs = new[] { t };
                        buffer[index] = enabledInputs[0];
                    }

                    return true;
                }
                return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Writes Outputs[poz].Name into its 11-byte slot as code page 1250 text; an empty name
        /// leaves zeros.
        /// </summary>
        private static bool GetOutputs(byte[] buffer, int index, int poz)
        {
            try
            {
                byte[] outBuf = new byte[11];
                if (!String.IsNullOrEmpty(JANUSConfiguration.Instance.Outputs[poz].Name))
                {
                    outBuf = System.Text.Encoding.GetEncoding(1250).GetBytes(JANUSConfiguration.Instance.Outputs[poz].Name.ReplaceNonPrintableCharacters(""));
                    outBuf.CopyTo(buffer, index);
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Same for Inputs[poz].Name.
        /// </summary>
        private static bool GetInputs(byte[] buffer, int index, int poz)
        {
            try
            {
                byte[] inBuf = new byte[11];
                if (!String.IsNullOrEmpty(JANUSConfiguration.Instance.Inputs[poz].Name))
                {
                    inBuf = System.Text.Encoding.GetEncoding(1250).GetBytes(JANUSConfiguration.Instance.Inputs[poz].Name.ReplaceNonPrintableCharacters(""));
                    inBuf.CopyTo(buffer, index);
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Same for InputsBalanced[poz].Name.
        /// </summary>
        private static bool GetInputsBalanced(byte[] buffer, int index, int poz)
        {
            try
            {
                byte[] inBuf = new byte[11];
                if (!String.IsNullOrEmpty(JANUSConfiguration.Instance.InputsBalanced[poz].Name))
                {
                    inBuf = System.Text.Encoding.GetEncoding(1250).GetBytes(JANUSConfiguration.Instance.InputsBalanced[poz].Name.ReplaceNonPrintableCharacters(""));
                    inBuf.CopyTo(buffer, index);
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Inserts six digits at the front in this order: state 0 of Outputs[0], state 0 of
        /// Outputs[1], state 1 of [0], state 1 of [1], state 2 of [0], state 2 of [1]; the last one
        /// inserted ends leftmost. Outputs[0].State 1 with Outputs[1].State 2 gives "100100" = 36.
        /// A State outside 0 to 2 contributes no bit.
        /// </summary>
        private static bool GetPGMOutputs(byte[] buffer, int index)
        {
            try
            {
                StringBuilder sb = new StringBuilder();
                // Requires exactly two outputs; a null list throws and ends as false.
                if (JANUSConfiguration.Instance.Outputs.Count == 2)
                {
                    if (JANUSConfiguration.Instance.Outputs[0].State == 0)
                    {
                        sb.Insert(0, "1");
                    }
                    else
                    {
                        sb.Insert(0, "0");
                    }

                    if (JANUSConfiguration.Instance.Outputs[1].State == 0)
                    {
                        sb.Insert(0, "1");
                    }
                    else
                    {
                        sb.Insert(0, "0");
                    }

                    if (JANUSConfiguration.Instance.Outputs[0].State == 1)
                    {
                        sb.Insert(0, "1");
                    }
                    else
                    {
                        sb.Insert(0, "0");
                    }

                    if (JANUSConfiguration.Instance.Outputs[1].State == 1)
                    {
                        sb.Insert(0, "1");
                    }
                    else
                    {
                        sb.Insert(0, "0");
                    }

                    if (JANUSConfiguration.Instance.Outputs[0].State == 2)
                    {
                        sb.Insert(0, "1");
                    }
                    else
                    {
                        sb.Insert(0, "0");
                    }

                    if (JANUSConfiguration.Instance.Outputs[1].State == 2)
                    {
                        sb.Insert(0, "1");
                    }
                    else
                    {
                        sb.Insert(0, "0");
                    }

                    byte[] PGMOutputs;
                    //prevedeni zpet na byty (memory config format)
                    byte t = Convert.ToByte(sb.ToString(), 2);
                    PGMOutputs = new[] { t };
                    buffer[index] = PGMOutputs[0];
                    return true;
                }

                return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Writes APN text into the 21-byte field at 262.
        /// </summary>
        private static bool GetAPN(byte[] buffer, int index)
        {
            try
            {
                //max 20 znaky
                byte[] APNBuf = new byte[21];
                if (!String.IsNullOrEmpty(JANUSConfiguration.Instance.APN))
                {
                    APNBuf = System.Text.Encoding.GetEncoding(1250).GetBytes(JANUSConfiguration.Instance.APN.ReplaceNonPrintableCharacters(""));
                    APNBuf.CopyTo(buffer, index);
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// PAPPRJM text into 16 bytes at 283.
        /// </summary>
        private static bool GetPAPPRJM(byte[] buffer, int index)
        {
            try
            {
                byte[] PAPPRJMBuf = new byte[16];
                if (!String.IsNullOrEmpty(JANUSConfiguration.Instance.PAPPRJM))
                {
                    PAPPRJMBuf = System.Text.Encoding.GetEncoding(1250).GetBytes(JANUSConfiguration.Instance.PAPPRJM.ReplaceNonPrintableCharacters(""));
                    PAPPRJMBuf.CopyTo(buffer, index);
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// PAPHESL text into 16 bytes at 299.
        /// </summary>
        private static bool GetPAPHESL(byte[] buffer, int index)
        {
            try
            {
                byte[] PAPHESLBuf = new byte[16];
                if (!String.IsNullOrEmpty(JANUSConfiguration.Instance.PAPHESL))
                {
                    PAPHESLBuf = System.Text.Encoding.GetEncoding(1250).GetBytes(JANUSConfiguration.Instance.PAPHESL.ReplaceNonPrintableCharacters(""));
                    PAPHESLBuf.CopyTo(buffer, index);
                }
                return true;
            }
            catch
            {
                return false;
            }
        }
        
        /// <summary>
        /// Writes UDRZ's low byte only when it is positive; zero leaves the byte at zero, which
        /// reads back as 0 anyway.
        /// </summary>
        private static bool GetUDRZ(byte[] buffer, int index)
        {
            try
            {
                if (JANUSConfiguration.Instance.UDRZ > 0)
                {
                    byte[] UDRZ = new byte[1];
                    UDRZ = BitConverter.GetBytes(JANUSConfiguration.Instance.UDRZ);
                    buffer[index] = UDRZ[0];
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Same rule for TEST at byte 316.
        /// </summary>
        private static bool GetTEST(byte[] buffer, int index)
        {
            try
            {
                if (JANUSConfiguration.Instance.TEST > 0)
                {
                    byte[] TEST = new byte[1];
                    TEST = BitConverter.GetBytes(JANUSConfiguration.Instance.TEST);
                    buffer[index] = TEST[0];
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// IDCISLO text into 4 bytes at 317.
        /// </summary>
        private static bool GetIDCISLO(byte[] buffer, int index)
        {
            try
            {
                byte[] idCisloBuf = new byte[4];
                if (!String.IsNullOrEmpty(JANUSConfiguration.Instance.IDCISLO))
                {
                    idCisloBuf = System.Text.Encoding.GetEncoding(1250).GetBytes(JANUSConfiguration.Instance.IDCISLO.ReplaceNonPrintableCharacters(""));
                    idCisloBuf.CopyTo(buffer, index);
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Encodes the text from ParserExtension.GetModification in code page 1250 and copies every
        /// byte; the MODIFIKACE case in Parsing expects the digit 9 first.
        /// </summary>
        private static bool GetModification(byte[] buffer, int index)
        {
            try
            {
                byte[] modBuf = new byte[9];
                string modString = ParserExtension.GetModification();

                modBuf = System.Text.Encoding.GetEncoding(1250).GetBytes(modString);
                modBuf.CopyTo(buffer, index);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Writes 1 only when NOSENDINFO is set; otherwise byte 330 keeps its zero, which Parsing
        /// reads back as false.
        /// </summary>
        private static bool GetNoSendInfo(byte[] buffer, int index)
        {
            try
            {
                if (JANUSConfiguration.Instance.NOSENDINFO)
                {
                    buffer[index] = (byte) 0x1;
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// HESLO text into 10 bytes at 331.
        /// </summary>
        private static bool GetHESLO(byte[] buffer, int index)
        {
            try
            {
                //max 10 znaky
                byte[] hesloBuf = new byte[10];
                if (!String.IsNullOrEmpty(JANUSConfiguration.Instance.HESLO))
                {
                    hesloBuf = System.Text.Encoding.GetEncoding(1250).GetBytes(JANUSConfiguration.Instance.HESLO.ReplaceNonPrintableCharacters(""));
                    hesloBuf.CopyTo(buffer, index);
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Always writes 0 or 1, the values the OutputsManaged case compares against.
        /// </summary>
        private static bool GetOutputsManaged(byte[] buffer, int index)
        {
            try
            {
                buffer[index] = JANUSConfiguration.Instance.OutputsManaged ? (byte) 0x1 : (byte) 0x0;
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Always writes 0 or 1, the values the USEINTERNALMAC case compares against.
        /// </summary>
        private static bool GetUSEINTERNALMAC(byte[] buffer, int index)
        {
            try
            {
                buffer[index] = JANUSConfiguration.Instance.USEINTERNALMAC ? (byte) 0x1 : (byte) 0x0;
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Pads MACADDRESS on the left with '0' to twelve characters and converts it with
        /// HexNumStringToByteArray; "A1B2C3" becomes "000000A1B2C3". A string already twelve or
        /// more characters long is kept as is, and a null address throws and ends as false.
        /// </summary>
        private static bool GetMACADDRESS(byte[] buffer, int index)
        {
            try
            {
                string macAddress = JANUSConfiguration.Instance.MACADDRESS;

                if (macAddress.Length != 12)
                {
                    macAddress = macAddress.PadLeft(12, '0');
                }

                var macByte = new byte[6];
                macByte = macAddress.HexNumStringToByteArray();

                macByte.CopyTo(buffer, index);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Same part-by-part writing as GetIPADR1, for LANIPNET at 348 to 351.
        /// </summary>
        private static bool GetIPNET(byte[] buffer, int index)
        {
            try
            {
                string[] ipPole = JANUSConfiguration.Instance.LANIPNET.Split(new[] { '.' });
               

                if (ipPole.Length == 4 )
                {                    
                   
                    int counter = index;
                    int num = 0;
                    byte[] initBuffer;
                    foreach (var t in ipPole)
                    {
                        if (!int.TryParse(t, out num))
                        {
                            return false;
                        }

                        initBuffer = BitConverter.GetBytes(num);
                        buffer[counter++] = initBuffer[0];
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
        /// Writes the enum's numeric value as one byte with no positive check, so 0 is written like
        /// any other value.
        /// </summary>
        private static bool GetNetMask(byte[] buffer, int index)
        {
            try
            {
                byte[] netmask = BitConverter.GetBytes((int)JANUSConfiguration.Instance.LANNETMASK);                   
                buffer[index] = netmask[0];
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Writes the port, low byte first, only when it is positive.
        /// </summary>
        private static bool GetPortNet(byte[] buffer, int index)
        {
            try
            {
                if (JANUSConfiguration.Instance.LANPORTNET > 0)
                {
                    byte[] portNet = new byte[2];
                    portNet = BitConverter.GetBytes(JANUSConfiguration.Instance.LANPORTNET);
                    buffer[index] = portNet[0];
                    buffer[index + 1] = portNet[1];
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// LANDHCP text into 15 bytes at 355.
        /// </summary>
        private static bool GetDHCP(byte[] buffer, int index)
        {
            try
            {
                byte[] dhcpBuf = new byte[15];
                if (!String.IsNullOrEmpty(JANUSConfiguration.Instance.LANDHCP))
                {
                    dhcpBuf = System.Text.Encoding.GetEncoding(1250).GetBytes(JANUSConfiguration.Instance.LANDHCP.ReplaceNonPrintableCharacters(""));
                    dhcpBuf.CopyTo(buffer, index);
                }                
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// LANGATE parts at 370 to 373.
        /// </summary>
        private static bool GetLanGate(byte[] buffer, int index)
        {
            try
            {
                string[] ipPole = JANUSConfiguration.Instance.LANGATE.Split(new[] { '.' });

                if (ipPole.Length == 4)
                {                    
                    int counter = index;
                    int num = 0;
                    byte[] initBuffer;
                    foreach (var t in ipPole)
                    {
                        if (!int.TryParse(t, out num))
                        {
                            return false;
                        }

                        initBuffer = BitConverter.GetBytes(num);
                        buffer[counter++] = initBuffer[0];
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
        /// LANIPPCO parts at 374 to 377.
        /// </summary>
        private static bool GetIpPCO(byte[] buffer, int index)
        {            
            try
            {
                string[] ipPole = JANUSConfiguration.Instance.LANIPPCO.Split(new[] { '.' });


                if (ipPole.Length == 4)
                {
                    int counter = index;
                    int num = 0;
                    byte[] initBuffer;
                    foreach (var t in ipPole)
                    {
                        if (!int.TryParse(t, out num))
                        {
                            return false;
                        }

                        initBuffer = BitConverter.GetBytes(num);
                        buffer[counter++] = initBuffer[0];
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
        /// LANPORTPCO, low byte first at 378 and 379.
        /// </summary>
        private static bool GetPortPCO(byte[] buffer, int index)
        {
            try
            {
                if (JANUSConfiguration.Instance.LANPORTPCO > 0)
                {
                    byte[] portPco = new byte[2];
                    portPco = BitConverter.GetBytes(JANUSConfiguration.Instance.LANPORTPCO);
                    buffer[index] = portPco[0];
                    buffer[index + 1] = portPco[1];
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// LANWAIT low byte at 380, written only when positive.
        /// </summary>
        private static bool GetLanWait(byte[] buffer, int index)
        {
            try
            {
                if (JANUSConfiguration.Instance.LANWAIT > 0)
                {
                    byte[] lanWAIT = BitConverter.GetBytes(JANUSConfiguration.Instance.LANWAIT);
                    buffer[index] = lanWAIT[0];
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// LANUDR low byte at 381, written only when positive.
        /// </summary>
        private static bool GetLanUdrz(byte[] buffer, int index)
        {
            try
            {
                if (JANUSConfiguration.Instance.LANUDR > 0)
                {
                    byte[] lanUDRZ = BitConverter.GetBytes(JANUSConfiguration.Instance.LANUDR);
                    buffer[index] = lanUDRZ[0];
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// LANZALUDRZ low byte at 382, written only when positive.
        /// </summary>
        private static bool GetLanZalUdrz(byte[] buffer, int index)
        {
            try
            {
                if (JANUSConfiguration.Instance.LANZALUDRZ > 0)
                {
                    byte[] lanZALUDRZ = BitConverter.GetBytes(JANUSConfiguration.Instance.LANZALUDRZ);
                    buffer[index] = lanZALUDRZ[0];
                }
                return true;
            }
            catch
            {
                return false;
            }
        }        

        /// <summary>
        /// GPRSZALUDRZ low byte at 383, written only when positive.
        /// </summary>
        private static bool GetGPRSZalUdrz(byte[] buffer, int index)
        {
            try
            {
                if (JANUSConfiguration.Instance.GPRSZALUDRZ > 0)
                {
                    byte[] gprsZALUDRZ = BitConverter.GetBytes(JANUSConfiguration.Instance.GPRSZALUDRZ);
                    buffer[index] = gprsZALUDRZ[0];
                }
                return true;
            }
            catch
            {
                return false;
            }
        }        

        /// <summary>
        /// SMSZALUDRZ low byte at 384, written only when positive.
        /// </summary>
        private static bool GetSMSZalUdrz(byte[] buffer, int index)
        {
            try
            {
                if (JANUSConfiguration.Instance.SMSZALUDRZ > 0)
                {
                    byte[] SMSZALUDRZ = BitConverter.GetBytes(JANUSConfiguration.Instance.SMSZALUDRZ);
                    buffer[index] = SMSZALUDRZ[0];
                }
                return true;
            }
            catch
            {
                return false;
            }
        }        

        /// <summary>
        /// LANZTRATA low byte at 385, written only when positive.
        /// </summary>
        private static bool GetLanZtrat(byte[] buffer, int index)
        {
            try
            {
                if (JANUSConfiguration.Instance.LANZTRATA > 0)
                {
                    byte[] lanZTRATA = BitConverter.GetBytes(JANUSConfiguration.Instance.LANZTRATA);
                    buffer[index] = lanZTRATA[0];
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// For each of the eight contacts, turns SelectedSMS into a three-bit byte: digit '1' sets
        /// the lowest bit, '2' the next and '3' the highest, so "13" gives "101" = 5, which Parsing
        /// turns back into "13". Empty strings or strings of four or more characters write nothing.
        /// When Contacts does not hold eight entries the four SMS helpers write nothing and still
        /// return true.
        /// </summary>
        private static bool GetSMSEvents(byte[] buffer, int index)
        {
            try
            {
                if (JANUSConfiguration.Instance.Contacts.Count == 8)
                {
                    for (int i = 0; i < JANUSConfiguration.Instance.Contacts.Count; i++)
                    {
                        StringBuilder sb = new StringBuilder();
                        if (!string.IsNullOrEmpty(JANUSConfiguration.Instance.Contacts[i].SelectedSMS) &&
                            JANUSConfiguration.Instance.Contacts[i].SelectedSMS.Length < 4)
                        {   
                            if (JANUSConfiguration.Instance.Contacts[i].SelectedSMS.isExistCharInString('1'))
                            {
                                sb.Insert(0, '1');
                            }
                            else
                            {
                                sb.Insert(0, '0');
                            }

                            if (JANUSConfiguration.Instance.Contacts[i].SelectedSMS.isExistCharInString('2'))
                            {
                                sb.Insert(0, '1');
                            }
                            else
                            {
                                sb.Insert(0, '0');
                            }

                            if (JANUSConfiguration.Instance.Contacts[i].SelectedSMS.isExistCharInString('3'))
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
                            // The byte for contact i goes to index + i.
                            byte opGetState = Convert.ToByte(sb.ToString(), 2);                            
                            buffer[index + i] = opGetState;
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
        /// Six-bit version over digits '1' to '6' of SelectedInputs; strings of seven or more
        /// characters are skipped. "25" gives "010010" = 18.
        /// </summary>
        private static bool GetSMSInputs(byte[] buffer, int index)
        {
            try
            {
                if (JANUSConfiguration.Instance.Contacts.Count == 8)
                {
                    for (int i = 0; i < JANUSConfiguration.Instance.Contacts.Count; i++)
                    {
                        StringBuilder sb = new StringBuilder();
                        if (!string.IsNullOrEmpty(JANUSConfiguration.Instance.Contacts[i].SelectedInputs) &&
                            JANUSConfiguration.Instance.Contacts[i].SelectedInputs.Length < 7)
                        {                            
                            if (JANUSConfiguration.Instance.Contacts[i].SelectedInputs.isExistCharInString('1'))
                            {
                                sb.Insert(0, '1');
                            }
                            else
                            {
                                sb.Insert(0, '0');
                            }

                            if (JANUSConfiguration.Instance.Contacts[i].SelectedInputs.isExistCharInString('2'))
                            {
                                sb.Insert(0, '1');
                            }
                            else
                            {
                                sb.Insert(0, '0');
                            }

                            if (JANUSConfiguration.Instance.Contacts[i].SelectedInputs.isExistCharInString('3'))
                            {
                                sb.Insert(0, '1');
                            }
                            else
                            {
                                sb.Insert(0, '0');
                            }

                            if (JANUSConfiguration.Instance.Contacts[i].SelectedInputs.isExistCharInString('4'))
                            {
                                sb.Insert(0, '1');
                            }
                            else
                            {
                                sb.Insert(0, '0');
                            }

                            if (JANUSConfiguration.Instance.Contacts[i].SelectedInputs.isExistCharInString('5'))
                            {
                                sb.Insert(0, '1');
                            }
                            else
                            {
                                sb.Insert(0, '0');
                            }

                            if (JANUSConfiguration.Instance.Contacts[i].SelectedInputs.isExistCharInString('6'))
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
                            byte opGetState = Convert.ToByte(sb.ToString(), 2);
                            buffer[index + i] = opGetState;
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
        /// Four-bit version over '1' to '4' of SelectedInputsBalanced; strings of five or more
        /// characters are skipped.
        /// </summary>
        private static bool GetSMSInputsBalanced(byte[] buffer, int index)
        {
            try
            {
                if (JANUSConfiguration.Instance.Contacts.Count == 8)
                {
                    for (int i = 0; i < JANUSConfiguration.Instance.Contacts.Count; i++)
                    {
                        StringBuilder sb = new StringBuilder();
                        if (!string.IsNullOrEmpty(JANUSConfiguration.Instance.Contacts[i].SelectedInputsBalanced) &&
                            JANUSConfiguration.Instance.Contacts[i].SelectedInputsBalanced.Length < 5)
                        {
                            if (JANUSConfiguration.Instance.Contacts[i].SelectedInputsBalanced.isExistCharInString('1'))
                            {
                                sb.Insert(0, '1');
                            }
                            else
                            {
                                sb.Insert(0, '0');
                            }

                            if (JANUSConfiguration.Instance.Contacts[i].SelectedInputsBalanced.isExistCharInString('2'))
                            {
                                sb.Insert(0, '1');
                            }
                            else
                            {
                                sb.Insert(0, '0');
                            }

                            if (JANUSConfiguration.Instance.Contacts[i].SelectedInputsBalanced.isExistCharInString('3'))
                            {
                                sb.Insert(0, '1');
                            }
                            else
                            {
                                sb.Insert(0, '0');
                            }

                            if (JANUSConfiguration.Instance.Contacts[i].SelectedInputsBalanced.isExistCharInString('4'))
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
                            byte opGetState = Convert.ToByte(sb.ToString(), 2);
                            buffer[index + i] = opGetState;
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
        /// Eight-bit version over '1' to '8' of SelectedObjects; strings of nine or more characters
        /// are skipped. All eight digits give 255, the largest byte Convert.ToByte accepts.
        /// </summary>
        private static bool GetSMSObjects(byte[] buffer, int index)
        {
            try
            {
                if (JANUSConfiguration.Instance.Contacts.Count == 8)
                {
                    for (int i = 0; i < JANUSConfiguration.Instance.Contacts.Count; i++)
                    {
                        StringBuilder sb = new StringBuilder();
                        if (!string.IsNullOrEmpty(JANUSConfiguration.Instance.Contacts[i].SelectedObjects) &&
                            JANUSConfiguration.Instance.Contacts[i].SelectedObjects.Length < 9)
                        {
                            if (JANUSConfiguration.Instance.Contacts[i].SelectedObjects.isExistCharInString('1'))
                            {
                                sb.Insert(0, '1');
                            }
                            else
                            {
                                sb.Insert(0, '0');
                            }

                            if (JANUSConfiguration.Instance.Contacts[i].SelectedObjects.isExistCharInString('2'))
                            {
                                sb.Insert(0, '1');
                            }
                            else
                            {
                                sb.Insert(0, '0');
                            }

                            if (JANUSConfiguration.Instance.Contacts[i].SelectedObjects.isExistCharInString('3'))
                            {
                                sb.Insert(0, '1');
                            }
                            else
                            {
                                sb.Insert(0, '0');
                            }

                            if (JANUSConfiguration.Instance.Contacts[i].SelectedObjects.isExistCharInString('4'))
                            {
                                sb.Insert(0, '1');
                            }
                            else
                            {
                                sb.Insert(0, '0');
                            }

                            if (JANUSConfiguration.Instance.Contacts[i].SelectedObjects.isExistCharInString('5'))
                            {
                                sb.Insert(0, '1');
                            }
                            else
                            {
                                sb.Insert(0, '0');
                            }

                            if (JANUSConfiguration.Instance.Contacts[i].SelectedObjects.isExistCharInString('6'))
                            {
                                sb.Insert(0, '1');
                            }
                            else
                            {
                                sb.Insert(0, '0');
                            }

                            if (JANUSConfiguration.Instance.Contacts[i].SelectedObjects.isExistCharInString('7'))
                            {
                                sb.Insert(0, '1');
                            }
                            else
                            {
                                sb.Insert(0, '0');
                            }

                            if (JANUSConfiguration.Instance.Contacts[i].SelectedObjects.isExistCharInString('8'))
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
                            byte opGetState = Convert.ToByte(sb.ToString(), 2);
                            buffer[index + i] = opGetState;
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
        /// Writes CID followed by Name as one code page 1250 string into the 24-byte record,
        /// copying at most 24 bytes so a long name is cut off. Both parts must be non-empty;
        /// otherwise the record stays zero.
        /// </summary>
        private static bool GetCIDObj(byte[] buffer, int index, int poz)
        {
            try
            {
                //max 24 bajtu
                byte[] objBuf = new byte[24];

                if (!string.IsNullOrEmpty(JANUSConfiguration.Instance.Objects[poz].Name) &&
                    !string.IsNullOrEmpty(JANUSConfiguration.Instance.Objects[poz].CID))
                {
                    objBuf = System.Text.Encoding.GetEncoding(1250).GetBytes(JANUSConfiguration.Instance.Objects[poz].CID.ReplaceNonPrintableCharacters("") + JANUSConfiguration.Instance.Objects[poz].Name.ReplaceNonPrintableCharacters(""));
                    Array.Copy(objBuf, 0, buffer, index, Math.Min(objBuf.Length, 24));
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Writes CID followed by Description into the 14-byte record; both must be non-empty or
        /// the record stays zero. Unlike GetCIDObj the copy is not capped, so the combined text
        /// must fit in 14 bytes.
        /// </summary>
        private static bool GetCIDCodes(byte[] buffer, int index, int poz)
        {
            try
            {
                //max 14 bajtu
                byte[] objBuf = new byte[14];

                if (!string.IsNullOrEmpty(JANUSConfiguration.Instance.Codes[poz].Description) &&
                    !string.IsNullOrEmpty(JANUSConfiguration.Instance.Codes[poz].CID))
                {
                    objBuf =
                        System.Text.Encoding.GetEncoding(1250).GetBytes(
                            JANUSConfiguration.Instance.Codes[poz].CID.ReplaceNonPrintableCharacters("") +
                            JANUSConfiguration.Instance.Codes[poz].Description.ReplaceNonPrintableCharacters(""));
                    objBuf.CopyTo(buffer, index);
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Writes the zone description into its 20-byte record; an empty description leaves zeros.
        /// </summary>
        private static bool GetCIDZones(byte[] buffer, int index, int poz)
        {
            try
            {
                //max 20 bajtu
                byte[] objBuf = new byte[20];

                if (!string.IsNullOrEmpty(JANUSConfiguration.Instance.Zones[poz].Description))
                {
                    objBuf = System.Text.Encoding.GetEncoding(1250).GetBytes(JANUSConfiguration.Instance.Zones[poz].Description.ReplaceNonPrintableCharacters(""));
                    objBuf.CopyTo(buffer, index);
                }

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Builds byte 2130 from SendState with Contacts[0] in the lowest bit: Contacts[0] and
        /// Contacts[3] set give "00001001" = 9. When Contacts does not hold eight entries nothing
        /// is written, yet the helper still returns true.
        /// </summary>
        private static bool GetSendStav(byte[] buffer, int index)
        {
            try
            {
                //8 bajt platnost hlaseni CID STAVOVE UDALOSTI
                if (JANUSConfiguration.Instance.Contacts.Count == 8)
                {
                    StringBuilder sb = new StringBuilder();
                    for (int i = 0; i < JANUSConfiguration.Instance.Contacts.Count; i++)
                    {
                        if (JANUSConfiguration.Instance.Contacts[i].SendState)
                        {
                            sb.Insert(0, "1");
                        }
                        else
                        {
                            sb.Insert(0, "0");
                        }
                    }

                    if (!string.IsNullOrEmpty(sb.ToString()))
                    {
                        byte sendState = Convert.ToByte(sb.ToString(), 2);
                        buffer[index] = sendState;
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
    }
}
