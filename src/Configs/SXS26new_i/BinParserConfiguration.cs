/*
 * Converts the device configuration held in the SXS26new_iConfiguration.Instance singleton to and
 * from a fixed binary image of 2304 bytes, with AES encryption around it when it goes through a
 * stream or file. Loading walks a running offset through the image and hands each slice, with a
 * text key, to Parsing, whose switch decodes the bytes and writes them into the singleton. Saving
 * runs a matching chain of Get* writers that fill a zeroed array at the same offsets, then may add
 * a 16-bit checksum in the last two bytes. Both directions depend on the singleton's lists already
 * existing with fixed sizes, such as eight contacts, two outputs, six inputs and four balanced
 * inputs. The public load and save methods report success as a bool and turn exceptions into
 * false, and loading is not atomic: a failure part way leaves earlier fields already written into
 * the singleton.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using static Miviro.UniConfig.Shared;
using Miviro.UniConfig.Configs;

namespace Miviro.UniConfig.Configs.SXS26new_i
{
	/// <summary>
	/// Trieda pre vytvorenie konfiguracneho suboru
	/// </summary>
	public class BinParserConfiguration
	{
		/// <summary>
		/// funkcia nacita konfiguraciu z input stream
		/// </summary>
		/// <param name="stream">stream obsahujuci konfiguraciu</param>
		/// <returns></returns>
		public static bool LoadConfigurationFromStream(Stream stream)
		{
			// A null stream skips straight to returning false, and nothing is closed in that case.
			if(stream != null)
			{
				try
				{
					// The buffer is sized from stream.Length, so the stream must report its
					// length; a stream that throws here ends in the empty catch and the method
					// returns false.
					byte[] buffer = new byte[stream.Length];
					while (stream.Read(buffer, 0, buffer.Length) > 0) { }

					// The stream holds the encrypted image, so it is decrypted with the shared AES
					// provider before the fixed-offset parse; LoadConfigurationFromDevice, by
					// contrast, parses its bytes exactly as given.
					return BinParserConfiguration.ParsingByteArray(Miviro.UniConfig.Shared.
                        AesEncryptionProvider.DecryptBytes(buffer));
				}
				catch
				{ }
				finally
				{
					// Runs whether parsing succeeds, fails or throws, so a non-null stream is
					// closed on every path and the caller cannot reuse it afterwards.
					stream.Close();
				}
			}

			// Reached for a null stream or after an exception was swallowed by the empty catch
			// above.
			return false;
		}

		/// <summary>
		/// funkcia nacita konfiguraciu z buffera
		/// </summary>
		/// <param name="data">buffer obsahujuci konfiguraciu</param>
		/// <returns></returns>
		public static bool LoadConfigurationFromDevice(byte[] data)
		{
			try
			{
				// The device bytes are parsed as plain data with no decryption step; any exception
				// from parsing, such as an index outside one of the singleton's lists, becomes
				// false.
				return ParsingByteArray(data);
			}
			catch
			{ }

			return false;
		}

		/// <summary>
		/// funkcia zapise konfiguraciu do prislusneho FileStream-u
		/// </summary>
		/// <param name="fs"></param>
		/// <returns></returns>
		public static bool SaveConfiguration(FileStream fs)
		{
			try
			{
				
				byte[] buffer;

				// The image is built with its checksum requested, so the two last bytes are filled
				// before the whole 2304-byte array is encrypted.
				if(GetArrayConfiguration(true, out buffer))
				{
					byte[] encData = Miviro.UniConfig.Shared.AesEncryptionProvider.EncryptBytes(buffer);
					// Bytes go to the file one at a time; the method neither flushes nor closes
					// fs, which stays owned by the caller.
					foreach (byte c in encData)
					{
						fs.WriteByte(c);
					}

					return true;
				}
				
			}
			catch
			{}

			// Returned when building the image fails or when encryption or writing throws.
			return false;
		}

		/// <summary>
		/// Decodes a plain image field by field: each call passes Shared.SubArray the current
		/// offset and the field's length, and the next offset is the previous one plus the previous
		/// field's length. The first false result stops the walk, but fields decoded before it
		/// remain in the singleton. Order and sizes must match GetArrayConfiguration exactly; for
		/// example CISLO1 sits at 13 because PIN (8), DefaultInput (1) and IPADR1 (4) come before
		/// it.
		/// </summary>
		private static bool ParsingByteArray(byte[] buffer)
		{
			int lastIndex = 0;

			// A null buffer returns false without touching the singleton.
			if (buffer != null)
			{
				// PIN starts at offset 0, so lastIndex is first advanced in the second call; every
				// later call adds the length of the field just read inside its own SubArray
				// argument.
				if (!BinParserConfiguration.Parsing("PIN", Shared.SubArray(buffer, lastIndex, 8)))
				{return false;}
				if (!BinParserConfiguration.Parsing("DefaultInput", Shared.SubArray(buffer, lastIndex = lastIndex + 8, 1)))
				{ return false; }
				if (!BinParserConfiguration.Parsing("IPADR1", Shared.SubArray(buffer, lastIndex = lastIndex + 1, 4)))
				{ return false; }
				if (!BinParserConfiguration.Parsing("CISLO1", Shared.SubArray(buffer, lastIndex = lastIndex + 4, 13)))
				{ return false; }

				// The eight 13-byte contact slots are read only when exactly eight contacts exist,
				// because Parsing writes CISLO2..CISLO9 into Contacts[0]..Contacts[7] without
				// checking; any other count rejects the image.
				if(SXS26new_iConfiguration.Instance.Contacts != null && SXS26new_iConfiguration.Instance.Contacts.Count == 8)
				{
					if (!BinParserConfiguration.Parsing("CISLO2", Shared.SubArray(buffer, lastIndex = lastIndex + 13, 13)))
					{ return false; }
					if (!BinParserConfiguration.Parsing("CISLO3", Shared.SubArray(buffer, lastIndex = lastIndex + 13, 13)))
					{ return false; }
					if (!BinParserConfiguration.Parsing("CISLO4", Shared.SubArray(buffer, lastIndex = lastIndex + 13, 13)))
					{ return false; }
					if (!BinParserConfiguration.Parsing("CISLO5", Shared.SubArray(buffer, lastIndex = lastIndex + 13, 13)))
					{ return false; }
					if (!BinParserConfiguration.Parsing("CISLO6", Shared.SubArray(buffer, lastIndex = lastIndex + 13, 13)))
					{ return false; }
					if (!BinParserConfiguration.Parsing("CISLO7", Shared.SubArray(buffer, lastIndex = lastIndex + 13, 13)))
					{ return false; }
					if (!BinParserConfiguration.Parsing("CISLO8", Shared.SubArray(buffer, lastIndex = lastIndex + 13, 13)))
					{ return false; }
					if (!BinParserConfiguration.Parsing("CISLO9", Shared.SubArray(buffer, lastIndex = lastIndex + 13, 13)))
					{ return false; }
				}
				else
				{ return false; }


				// The 13 added here is the length of CISLO9, the last contact slot at 117, so
				// ADRESA1 starts at 130, followed by SIT1 at 131.
				if (!BinParserConfiguration.Parsing("ADRESA1", Shared.SubArray(buffer, lastIndex = lastIndex + 13, 1)))
				{ return false; }
				if (!BinParserConfiguration.Parsing("SIT1", Shared.SubArray(buffer, lastIndex = lastIndex + 1, 1)))
				{ return false; }
				// OBJEKT1 takes two bytes at 132, low byte first, decoded in Parsing as 256 * high
				// + low.
				if (!BinParserConfiguration.Parsing("OBJEKT1", Shared.SubArray(buffer, lastIndex = lastIndex + 1, 2)))
				{ return false; }
				if (!BinParserConfiguration.Parsing("PGMInputs", Shared.SubArray(buffer, lastIndex = lastIndex + 2, 2)))
				{return false;}
				if (!BinParserConfiguration.Parsing("PGMInputsBalanced", Shared.SubArray(buffer, lastIndex = lastIndex + 2, 2)))
				{return false;}

				// Output names need exactly two outputs, matching the fixed indexes 0 and 1 that
				// the +VYSTUP cases write to; the two names occupy 138..159.
				if(SXS26new_iConfiguration.Instance.Outputs != null && SXS26new_iConfiguration.Instance.Outputs.Count == 2)
				{
					if (!BinParserConfiguration.Parsing("+VYSTUP1", Shared.SubArray(buffer, lastIndex = lastIndex + 2, 11)))
					{ return false; }
					if (!BinParserConfiguration.Parsing("+VYSTUP2", Shared.SubArray(buffer, lastIndex = lastIndex + 11, 11)))
					{ return false; }
				}
				else
				{return false;}

				// Inputs must number six although only five names, +DIN1..+DIN5 at indexes 0..4,
				// are stored; the PGM, continual and default-input bit maps rely on the same count
				// of six.
				if (SXS26new_iConfiguration.Instance.Inputs != null && SXS26new_iConfiguration.Instance.Inputs.Count == 6)
				{
					if (!BinParserConfiguration.Parsing("+DIN1", Shared.SubArray(buffer, lastIndex = lastIndex + 11, 11)))
					{ return false; }
					if (!BinParserConfiguration.Parsing("+DIN2", Shared.SubArray(buffer, lastIndex = lastIndex + 11, 11)))
					{ return false; }
					if (!BinParserConfiguration.Parsing("+DIN3", Shared.SubArray(buffer, lastIndex = lastIndex + 11, 11)))
					{ return false; }
					if (!BinParserConfiguration.Parsing("+DIN4", Shared.SubArray(buffer, lastIndex = lastIndex + 11, 11)))
					{ return false; }
					if (!BinParserConfiguration.Parsing("+DIN5", Shared.SubArray(buffer, lastIndex = lastIndex + 11, 11)))
					{ return false; }
				}
				else
				{return false;}

				// Four balanced inputs are required for the four 11-byte names +DIN1B..+DIN4B,
				// which occupy 215..258.
				if (SXS26new_iConfiguration.Instance.InputsBalanced != null && SXS26new_iConfiguration.Instance.InputsBalanced.Count == 4)
				{
					if (!BinParserConfiguration.Parsing("+DIN1B", Shared.SubArray(buffer, lastIndex = lastIndex + 11, 11)))
					{ return false; }
					if (!BinParserConfiguration.Parsing("+DIN2B", Shared.SubArray(buffer, lastIndex = lastIndex + 11, 11)))
					{ return false; }
					if (!BinParserConfiguration.Parsing("+DIN3B", Shared.SubArray(buffer, lastIndex = lastIndex + 11, 11)))
					{ return false; }
					if (!BinParserConfiguration.Parsing("+DIN4B", Shared.SubArray(buffer, lastIndex = lastIndex + 11, 11)))
					{ return false; }
				}
				else
				{return false;}

				// The 11 added here is the length of +DIN4B, so ContinualInputs is at 259,
				// ContinualInputsBalanced at 260 and PGMOutputs at 261.
				if (!BinParserConfiguration.Parsing("ContinualInputs", Shared.SubArray(buffer, lastIndex = lastIndex + 11, 1)))
				{ return false; }
				if (!BinParserConfiguration.Parsing("ContinualInputsBalanced", Shared.SubArray(buffer, lastIndex = lastIndex + 1, 1)))
				{ return false; }
				if (!BinParserConfiguration.Parsing("PGMOutputs", Shared.SubArray(buffer, lastIndex = lastIndex + 1, 1)))
				{ return false; }
				// APN starts at 262 and takes 21 bytes; the two 16-byte PAP text fields follow at
				// 283 and 299.
				if (!BinParserConfiguration.Parsing("APN", Shared.SubArray(buffer, lastIndex = lastIndex + 1, 21)))
				{ return false; }
				if (!BinParserConfiguration.Parsing("PAPPRJM", Shared.SubArray(buffer, lastIndex = lastIndex + 21, 16)))
				{ return false; }
				if (!BinParserConfiguration.Parsing("PAPHESL", Shared.SubArray(buffer, lastIndex = lastIndex + 16, 16)))
				{ return false; }
				if (!BinParserConfiguration.Parsing("UDRZ", Shared.SubArray(buffer, lastIndex = lastIndex + 16, 1)))
				{ return false; }
				if (!BinParserConfiguration.Parsing("TEST", Shared.SubArray(buffer, lastIndex = lastIndex + 1, 1)))
				{ return false; }
				if (!BinParserConfiguration.Parsing("IDCISLO", Shared.SubArray(buffer, lastIndex = lastIndex + 1, 4)))
				{ return false; }
				// MODIFIKACE is the 9-byte field at 321; its first character must be the digit 9
				// or Parsing rejects the whole image.
				if (!BinParserConfiguration.Parsing("MODIFIKACE", Shared.SubArray(buffer, lastIndex = lastIndex + 4, 9)))
				{ return false; }
				if (!BinParserConfiguration.Parsing("NoSendInfo", Shared.SubArray(buffer, lastIndex = lastIndex + 9, 1)))
				{ return false; }
				if (!BinParserConfiguration.Parsing("HESLO", Shared.SubArray(buffer, lastIndex = lastIndex + 1, 10)))
				{ return false; }
				if (!BinParserConfiguration.Parsing("USEINTERNALMAC", Shared.SubArray(buffer, lastIndex = lastIndex + 10, 1)))
				{ return false; }
				if (!BinParserConfiguration.Parsing("MACADDRESS", Shared.SubArray(buffer, lastIndex = lastIndex + 1, 6)))
				{ return false; }
				// The network block starts here at 348: address (4), netmask (1), port (2), DHCP
				// text (15), gateway (4), PC address (4) and PC port (2), then six one-byte values
				// ending with LANZTRATA at 385.
				if (!BinParserConfiguration.Parsing("LANIPNET", Shared.SubArray(buffer, lastIndex = lastIndex + 6, 4)))
				{ return false; }
				if (!BinParserConfiguration.Parsing("LANNETMASK", Shared.SubArray(buffer, lastIndex = lastIndex + 4, 1)))
				{ return false; }
				if (!BinParserConfiguration.Parsing("LANPORTNET", Shared.SubArray(buffer, lastIndex = lastIndex + 1, 2)))
				{ return false; }
				if (!BinParserConfiguration.Parsing("LANDHCP", Shared.SubArray(buffer, lastIndex = lastIndex + 2, 15)))
				{ return false; }
				if (!BinParserConfiguration.Parsing("LANGATE", Shared.SubArray(buffer, lastIndex = lastIndex + 15, 4)))
				{ return false; }
				if (!BinParserConfiguration.Parsing("LANIPPCO", Shared.SubArray(buffer, lastIndex = lastIndex + 4, 4)))
				{ return false; }
				if (!BinParserConfiguration.Parsing("LANPORTPCO", Shared.SubArray(buffer, lastIndex = lastIndex + 4, 2)))
				{ return false; }
				if (!BinParserConfiguration.Parsing("LANWAIT", Shared.SubArray(buffer, lastIndex = lastIndex + 2, 1)))
				{ return false; }
				if (!BinParserConfiguration.Parsing("LANUDR", Shared.SubArray(buffer, lastIndex = lastIndex + 1, 1)))
				{ return false; }
				if (!BinParserConfiguration.Parsing("LANZALUDRZ", Shared.SubArray(buffer, lastIndex = lastIndex + 1, 1)))
				{ return false; }
				if (!BinParserConfiguration.Parsing("GPRSZALUDRZ", Shared.SubArray(buffer, lastIndex = lastIndex + 1, 1)))
				{ return false; }
				if (!BinParserConfiguration.Parsing("SMSZALUDRZ", Shared.SubArray(buffer, lastIndex = lastIndex + 1, 1)))
				{ return false; }
				if (!BinParserConfiguration.Parsing("LANZTRATA", Shared.SubArray(buffer, lastIndex = lastIndex + 1, 1)))
				{ return false; }
				
				// Contacts are checked again because each of the four 8-byte SMS tables holds one
				// byte per contact, and Parsing indexes Contacts[0..7] for them without its own
				// count check.
				if(SXS26new_iConfiguration.Instance.Contacts != null && SXS26new_iConfiguration.Instance.Contacts.Count == 8)
				{
					if (!BinParserConfiguration.Parsing("SMSEvents", Shared.SubArray(buffer, lastIndex = lastIndex + 1, 8)))
					{ return false; }
					if (!BinParserConfiguration.Parsing("SMSInputs", Shared.SubArray(buffer, lastIndex = lastIndex + 8, 8)))
					{ return false; }
					if (!BinParserConfiguration.Parsing("SMSInputsBalanced", Shared.SubArray(buffer, lastIndex = lastIndex + 8, 8)))
					{ return false; }
					if (!BinParserConfiguration.Parsing("SMSObjects", Shared.SubArray(buffer, lastIndex = lastIndex + 8, 8)))
					{ return false; }
				}
				else
				{ return false; }

				//New
				if (!BinParserConfiguration.Parsing("CIDObjects", Shared.SubArray(buffer, lastIndex = lastIndex + 8, 192)))
				{ return false; }

				//New
				if (!BinParserConfiguration.Parsing("CIDCodes", Shared.SubArray(buffer, lastIndex = lastIndex + 192, 560)))
				{ return false; }

				//New
				if (!BinParserConfiguration.Parsing("CIDZones", Shared.SubArray(buffer, lastIndex = lastIndex + 560, 960)))
				{ return false; }

				//New
				if (!BinParserConfiguration.Parsing("SENDSTAV", Shared.SubArray(buffer, lastIndex = lastIndex + 960, 1)))
				{ return false; }

				// The CID blocks before this field fill 418..2129 (8 objects of 24 bytes, 40 codes
				// of 14, 48 zones of 20), and SENDSTAV is at 2130, so this byte sits at 2131.
				if (!BinParserConfiguration.Parsing("EnabledInputsBalanced", Shared.SubArray(buffer, lastIndex = lastIndex + 1, 1)))
				{return false;}

				//V3.0.0
				if (!BinParserConfiguration.Parsing("OutputsManaged", Shared.SubArray(buffer, lastIndex = lastIndex + 1, 1)))
				{ return false; }
				// TESTTLFLINE at 2133 is the last field read, so bytes from 2134 up to the end of
				// the buffer are not looked at by this parser.
				if (!BinParserConfiguration.Parsing("TESTTLFLINE", Shared.SubArray(buffer, lastIndex = lastIndex + 1, 1)))
					{ return false; }
				
			}
			else
			{
				return false;
			}
			// Reached only after every field above returned true from Parsing.
			return true;
		}

		/// <summary>
		/// Builds the plain image from the singleton by calling one Get* writer per field at a
		/// running index that grows by the length of the field written before it, in the same order
		/// and sizes ParsingByteArray reads. The array is freshly zeroed, so a field a writer
		/// skips, such as empty text or a non-positive number, stays as zero bytes, and shorter
		/// texts end in zeros. Most writers' false results stop the method at once and leave array
		/// partly filled.
		/// </summary>
		public static bool GetArrayConfiguration(bool insertSumAtTheEnd, out byte[] array)
		{
			// 2304 bytes hold the 2134 bytes of fields plus unused zeros; when a checksum is
			// requested it occupies indexes 2302 and 2303.
			array = new byte[2304];

			// index is advanced inside each call's argument by the size of the previous field,
			// giving 0 for PIN, 8 for DefaultInput, 9 for IPADR1 and 13 for CISLO1.
			int index = 0;
			// PIN (8)
			if (!GetPIN(array, index))
			{
				return false;
			}
			// Default input (1)
			if (!GetDefaultInput(array, index = index + 8))
			{
				return false;
			}

			// IP adress (4)
			if (!GetIPADR1(array, index = index + 1))
			{
				return false;
			}

			// phone number (13)
			if (!GetCislo1(array, index = index + 4))
			{
				return false;
			}

			// phone numbers (8x13)
			if (!GetContacts(array, index = index + 13, 0/*CISLO2*/))
			{
				return false;
			}
			if (!GetContacts(array, index = index + 13, 1/*CISLO3*/))
			{
				return false;
			}
			if (!GetContacts(array, index = index + 13, 2/*CISLO4*/))
			{
				return false;
			}
			if (!GetContacts(array, index = index + 13, 3/*CISLO5*/))
			{
				return false;
			}
			if (!GetContacts(array, index = index + 13, 4/*CISLO6*/))
			{
				return false;
			}
			if (!GetContacts(array, index = index + 13, 5/*CISLO7*/))
			{
				return false;
			}
			if (!GetContacts(array, index = index + 13, 6/*CISLO8*/))
			{
				return false;
			}
			if (!GetContacts(array, index = index + 13, 7/*CISLO9*/))
			{
				return false;
			}

			// ADRESA1 (1)
			if (!GetADRESA1(array, index = index + 13))
			{
				return false;
			}
			// SIT1 (1)
			if (!GetSIT1(array, index = index + 1))
			{
				return false;
			}
			// OBJEKT1 (2)
			if (!GetOBJECT1(array, index = index + 1))
			{
				return false;
			}

			// PGMInputs (2)
			if (!GetPGMInputs(array, index = index + 2))
			{
				return false;
			}
			// PGMInputsBalanced (2)
			if (!GetPGMInputsBalanced(array, index = index + 2))
			{
				return false;
			}

			// +Vystup1 (11)
			if (!GetOutputs(array, index = index + 2, 0))
			{
				return false;
			}
			// +Vystup2 (11)
			if (!GetOutputs(array, index = index + 11, 1))
			{
				return false;
			}

			// +Din1 (11)
			if (!GetInputs(array, index = index + 11, 0))
			{
				return false;
			}
			// +Din2 (11)
			if (!GetInputs(array, index = index + 11, 1))
			{
				return false;
			}
			// +Din3 (11)
			if (!GetInputs(array, index = index + 11, 2))
			{
				return false;
			}
			// +Din4 (11)
			if (!GetInputs(array, index = index + 11, 3))
			{
				return false;
			}
			// +Din5 (11)
			if (!GetInputs(array, index = index + 11, 4))
			{
				return false;
			}

			// +Din1B (11)
			if (!GetInputsBalanced(array, index = index + 11, 0))
			{
				return false;
			}
			// +Din2B (11)
			if (!GetInputsBalanced(array, index = index + 11, 1))
			{
				return false;
			}
			// +Din3B (11)
			if (!GetInputsBalanced(array, index = index + 11, 2))
			{
				return false;
			}
			// +Din4B (11)
			if (!GetInputsBalanced(array, index = index + 11, 3))
			{
				return false;
			}

			// ContinualInputs (1)
			if (!GetContinualInputs(array, index = index + 11))
			{
				return false;
			}
			// ContinualInputsBalanced (1)
			if (!GetContinualInputsBalanced(array, index = index + 1))
			{
				return false;
			}

			// PGMOutputs (1)
			if (!GetPGMOutputs(array, index = index + 1))
			{
				return false;
			}
			// APN (21)
			if (!GetAPN(array, index = index + 1))
			{
				return false;
			}
			// PAPPRJM (16)
			if (!GetPAPPRJM(array, index = index + 21))
			{
				return false;
			}
			// PAPHESL (16)
			if (!GetPAPHESL(array, index = index + 16))
			{
				return false;
			}
			// UDRZ (1)
			if (!GetUDRZ(array, index = index + 16))
			{
				return false;
			}
			// TEST (1)
			if (!GetTEST(array, index = index + 1))
			{
				return false;
			}

			// IDCISLO (4)
			if (!GetIDCISLO(array, index = index + 1))
			{
				return false;
			}
			// MODIFIKACE (9)
			if (!GetModification(array, index = index + 4))
			{
				return false;
			}

			//New
			// NOSENDINFO (1)
			if (!GetNoSendInfo(array, index = index + 9))
			{
				return false;
			}

			// HESLO (10)
			if (!GetHESLO(array, index = index + 1))
			{
				return false;
			}

			// USEINTERNALMAC (1)
			if (!GetUSEINTERNALMAC(array, index = index + 10))
			{
				return false;
			}

			// MACADDRESS (6)
			if (!GetMACADDRESS(array, index = index + 1))
			{
				return false;
			}

			// LANIPNET (4)
			if (!GetIPNET(array, index = index + 6))
			{
				return false;
			}

			// LANNETMASK (1)
			if (!GetNetMask(array, index = index + 4))
			{
				return false;
			}

			// LANPORTNET (2)
			if (!GetPortNet(array, index = index + 1))
			{
				return false;
			}

			// LANDHCP (15)
			if (!GetDHCP(array, index = index + 2))
			{
				return false;
			}

			// LANGATE (4)
			if (!GetLanGate(array, index = index + 15))
			{
				return false;
			}

			// LANIPPCO (4)
			if (!GetIpPCO(array, index = index + 4))
			{
				return false;
			}

			// LANPORTPCO (2)
			if (!GetPortPCO(array, index = index + 4))
			{
				return false;
			}

			// LANWAIT (1)
			if (!GetLanWait(array, index = index + 2))
			{
				return false;
			}

			// LANUDR (1)
			if (!GetLanUdrz(array, index = index + 1))
			{
				return false;
			}

			// LANZALUDRZ (1)
			if (!GetLanZalUdrz(array, index = index + 1))
			{
				return false;
			}

			// GPRSZALUDRZ (1)
			if (!GetGPRSZalUdrz(array, index = index + 1))
			{
				return false;
			}

			// SMTZALUDRZ (1)
			if (!GetSMSZalUdrz(array, index = index + 1))
			{
				return false;
			}

			// LANZTRATA (1)
			if (!GetLanZtrat(array, index = index + 1))
			{
				return false;
			}

			// SMSEvents (8)
			if (!GetSMSEvents(array, index = index + 1))
			{
				// SMSEvents starts at 386; the four SMS tables that begin here each hold eight
				// bytes, one per contact.
				return false;
			}

			// SMSInputs (8)
			if (!GetSMSInputs(array, index = index + 8))
			{
				return false;
			}

			// SMSInputsBalanced (8)
			if (!GetSMSInputsBalanced(array, index = index + 8))
			{
				return false;
			}

			// SMSObjects (8)
			if (!GetSMSObjects(array, index = index + 8))
			{
				return false;
			}

			//New
			// CIDOBJ (8x24=192)
			if (!GetCIDObj(array, index = index + 8, 0))
			{
				return false;
			}
			if (!GetCIDObj(array, index = index + 24, 1))
			{
				return false;
			}
			if (!GetCIDObj(array, index = index + 24, 2))
			{
				return false;
			}
			if (!GetCIDObj(array, index = index + 24, 3))
			{
				return false;
			}

			if (!GetCIDObj(array, index = index + 24, 4))
			{
				return false;
			}
			if (!GetCIDObj(array, index = index + 24, 5))
			{
				return false;
			}
			if (!GetCIDObj(array, index = index + 24, 6))
			{
				return false;
			}
			if (!GetCIDObj(array, index = index + 24, 7))
			{
				return false;
			}

			//New
			// CIDCODE (40x14=560)
			if (!GetCIDCodes(array, index = index + 24, 0))
			{
				return false;
			}

			// Slot 0 is written before the loop because it is the only code slot preceded by a
			// 24-byte object slot; the loop adds 14 for slots 1..39, ending with slot 39 at 1156.
			for (int i = 1; i < 40; i++)
			{
				if (!GetCIDCodes(array, index = index + 14, i))
				{
					return false;
				}
			}

			//New
			//CIDZONES (48*20=960)
			bool resultOfGetCidZones = true;
			// Zone slot 0 is offset by 14, the size of the last code slot, and later slots by 20,
			// giving 1170 for zone 0 and 2110 for zone 47.
			for (int i = 0; i < 48; i++)
			{
				// Each zone write's result is checked at the top of the following pass, before the
				// next zone is written.
				if(!resultOfGetCidZones)
				{ return false; }

				if (i == 0)
				{
					resultOfGetCidZones = GetCIDZones(array, index = index + 14, i);
				}
				else
				{
					resultOfGetCidZones = GetCIDZones(array, index = index + 20, i);
				}
			}

			//New
			//SENDSTAV (1)
			if (!GetSendStav(array, index = index + 20))
			{
				return false;
			}

			if (!GetContinualInputsEnabled(array, index = index + 1))
			{
				return false;
			}

			//V3.0.0
			if (!GetOutputsManaged(array, index = index + 1))
			{
				return false;
			}
			if (!GetTESTTLFLINE(array, index = index + 1))
			{
				return false;
			}

			// Without the flag the last two bytes stay zero; SaveConfiguration passes true.
			if (insertSumAtTheEnd)
			{
				//SUM (2)
				Int16 sum = 0;
				// The sum covers the first 2302 bytes, unused zeros included, and is kept in an
				// Int16, so in the default unchecked context it wraps modulo 65536; bytes
				// totalling 1000 (0x03E8) give 0xE8 at 2302 and 0x03 at 2303.
				for (int i = 0; i < (array.Length - 2); i++)
				{
					sum = (Int16)(sum + array[i]);
				}
				// Low byte first, then high; masking after the shift keeps just the second byte
				// even when the Int16 has become negative.
				array[array.Length - 2] = (byte)(sum & 0xFF);//low
				array[array.Length - 1] = (byte)((sum >> 8) & 0xFF);//high
			}

			return true;
		}

		/// <summary>
		/// Decodes one field: the key selects a case that checks the slice length and, where
		/// needed, the size of the list it writes into, then stores the decoded value in
		/// SXS26new_iConfiguration.Instance. A false result rejects the whole image in
		/// ParsingByteArray. Several cases write without a length check and rely on
		/// ParsingByteArray passing the right slice.
		/// </summary>
		private static bool Parsing(string key, byte[] data)
		{
			bool result = true;

			switch (key)
			{
				// Two bytes: the first flags inputs assigned to programmable output 1, the second
				// those assigned to output 2, one bit per input.
				case "PGMInputs":
					if (data.Length == 2)
					{
						if (SXS26new_iConfiguration.Instance.Inputs != null && SXS26new_iConfiguration.Instance.Inputs.Count == 6)
						{
							// Each byte becomes a text of '0' and '1' characters by way of its hex
							// text, and is padded on the left to five characters when shorter.
							string strInput01 = Shared.HexToBinary(Shared.ByteToHexString(new byte[] { data[0] }));
							string strInput02 = Shared.HexToBinary(Shared.ByteToHexString(new byte[] { data[1] }));

							

							if (!string.IsNullOrEmpty(strInput01) && strInput01.Length > 0)
							{
								if (strInput01.Length < 5)
									strInput01 = strInput01.PadLeft(5, '0');
								// Character i maps to Inputs[Count - 2 - i], i.e. Inputs[4 - i],
								// so the rightmost character belongs to Inputs[0]; for "00101"
								// Inputs[0] and Inputs[2] get ProgramOutput 1.
								for (int i = 0; i < strInput01.Length; i++)
								{
									if (strInput01[i] == '1')
									{
										SXS26new_iConfiguration.Instance.Inputs[(SXS26new_iConfiguration.Instance.Inputs.Count - 2) - i].ProgramOutput = 1;
									}
								}
							}

							// The second byte is applied after the first, so an input flagged in
							// both ends with ProgramOutput 2; a '0' bit in either byte leaves the
							// existing value unchanged.
							if (!string.IsNullOrEmpty(strInput02) && strInput02.Length > 0)
							{
								if (strInput02.Length < 5)
									strInput02 = strInput02.PadLeft(5, '0');
								for (int i = 0; i < strInput02.Length; i++)
								{
									if (strInput02[i] == '1')
									{
										SXS26new_iConfiguration.Instance.Inputs[(SXS26new_iConfiguration.Instance.Inputs.Count - 2) - i].ProgramOutput = 2;
									}
								}
							}
							
						}
						else
						{ return false; }
					}
					else
					{ return false; }

					break;
				// Same scheme for the four balanced inputs, padded to four characters and mapped
				// with Count - 1 - i, so the rightmost character is InputsBalanced[0].
				case "PGMInputsBalanced":
					if (data.Length == 2)
					{
						if (SXS26new_iConfiguration.Instance.InputsBalanced != null && SXS26new_iConfiguration.Instance.InputsBalanced.Count == 4)
						{
							string strInput01 = Shared.HexToBinary(Shared.ByteToHexString(new byte[] { data[0] }));
							string strInput02 = Shared.HexToBinary(Shared.ByteToHexString(new byte[] { data[1] }));

							

							if (!string.IsNullOrEmpty(strInput01) && strInput01.Length > 0)
							{
								if (strInput01.Length < 4)
									strInput01 = strInput01.PadLeft(4, '0');
								for (int i = 0; i < strInput01.Length; i++)
								{
									if (strInput01[i] == '1')
									{
										// For "1001", i = 0 sets InputsBalanced[3] and i = 3 sets
										// InputsBalanced[0].
										SXS26new_iConfiguration.Instance.InputsBalanced[(SXS26new_iConfiguration.Instance.InputsBalanced.Count - 1) - i].ProgramOutput = 1;
									}
								}
							}

							if (!string.IsNullOrEmpty(strInput02) && strInput02.Length > 0)
							{
								if (strInput02.Length < 4)
									strInput02 = strInput02.PadLeft(4, '0');
								for (int i = 0; i < strInput02.Length; i++)
								{
									if (strInput02[i] == '1')
									{
										SXS26new_iConfiguration.Instance.InputsBalanced[(SXS26new_iConfiguration.Instance.InputsBalanced.Count - 1) - i].ProgramOutput = 2;
									}
								}
							}
						}
						else
						{ return false; }
					}
					else
					{ return false; }

					break;
				// One byte with one bit per input; unlike the PGM cases, every character decides
				// IsContinual both ways, so a '0' clears it.
				case "ContinualInputs":
					if (data.Length == 1)
					{
						if (SXS26new_iConfiguration.Instance.Inputs != null && SXS26new_iConfiguration.Instance.Inputs.Count == 6)
						{
							string str = Shared.HexToBinary(Shared.ByteToHexString(new byte[] { data[0] }));


							if (!string.IsNullOrEmpty(str) && str.Length > 0)
							{
								if (str.Length < 5)
									str = str.PadLeft(5, '0');
								for (int i = 0; i < str.Length; i++)
								{
									if (str[i] == '1')
									{
										// Index 4 - i again puts the rightmost character on
										// Inputs[0], matching GetContinualInputs, which makes
										// Inputs[0] bit 0.
										SXS26new_iConfiguration.Instance.Inputs[(SXS26new_iConfiguration.Instance.Inputs.Count - 2) - i].IsContinual = true;
									}
									else
									{
										SXS26new_iConfiguration.Instance.Inputs[(SXS26new_iConfiguration.Instance.Inputs.Count - 2) - i].IsContinual = false;
									}
								}
							}
						}
						else
						{ return false; }
					}
					else
					{ return false; }

					break;
				// Balanced form of the continual flags, four characters, rightmost character on
				// InputsBalanced[0]; '0' clears the flag.
				case "ContinualInputsBalanced":
					if (data.Length == 1)
					{
						if (SXS26new_iConfiguration.Instance.InputsBalanced != null && SXS26new_iConfiguration.Instance.InputsBalanced.Count == 4)
						{
							string strInput = Shared.HexToBinary(Shared.ByteToHexString(new byte[] { data[0] }));

							if (!string.IsNullOrEmpty(strInput) && strInput.Length > 0)
							{
								if (strInput.Length < 4)
									strInput = strInput.PadLeft(4, '0');
								for (int i = 0; i < strInput.Length; i++)
								{
									if (strInput[i] == '1')
									{
										SXS26new_iConfiguration.Instance.InputsBalanced[(SXS26new_iConfiguration.Instance.InputsBalanced.Count - 1) - i].IsContinual = true;
									}
									else
									{
										SXS26new_iConfiguration.Instance.InputsBalanced[(SXS26new_iConfiguration.Instance.InputsBalanced.Count - 1) - i].IsContinual = false;
									}
								}
							}
						}
						else
						{ return false; }
					}
					else
					{ return false; }

					break;
				// Same four-bit layout as ContinualInputsBalanced but for IsEnabled;
				// GetContinualInputsEnabled writes this byte.
				case "EnabledInputsBalanced":
					if (data.Length == 1)
					{
						if(SXS26new_iConfiguration.Instance.InputsBalanced != null && SXS26new_iConfiguration.Instance.InputsBalanced.Count == 4)
						{
							string strInput = Shared.HexToBinary(Shared.ByteToHexString(new byte[] { data[0] }));

							if (!string.IsNullOrEmpty(strInput) && strInput.Length > 0)
							{
								if (strInput.Length < 4)
									strInput = strInput.PadLeft(4, '0');
								for (int i = 0; i < strInput.Length; i++)
								{
									if (strInput[i] == '1')
									{
										SXS26new_iConfiguration.Instance.InputsBalanced[(SXS26new_iConfiguration.Instance.InputsBalanced.Count - 1) - i].IsEnabled = true;
									}
									else
									{
										SXS26new_iConfiguration.Instance.InputsBalanced[(SXS26new_iConfiguration.Instance.InputsBalanced.Count - 1) - i].IsEnabled = false;
									}
								}
							}
						}
						else
						{ return false; }
					}
					else
					{ return false; }

					break;
				// The byte carries a leading marker bit, added by GetDefaultInput, above five
				// state bits; the text "0" means no states were stored, and any length other than
				// 1 or 6 rejects the image.
				case "DefaultInput":
					if (data.Length == 1)
					{
						if (SXS26new_iConfiguration.Instance.Inputs != null && SXS26new_iConfiguration.Instance.Inputs.Count == 6)
						{
							string strDefInput = Shared.HexToBinary(Shared.ByteToHexString(new byte[] { data[0] }));

							if (!string.IsNullOrEmpty(strDefInput) && strDefInput.Length > 0)
							{
								if (strDefInput.Length == 1 && strDefInput == "0")
								{ /* Nemajme nic vnutornej kontroly */ }
								else if (strDefInput.Length == 6)
								{
									int index = 0;
									// Characters 5 down to 1 go to Inputs[0]..Inputs[4], skipping
									// the marker at character 0; for byte 0x21, read as "100001",
									// only Inputs[0].State becomes 1.
									for (int i = 5; i > 0; i--)
									{
										if (strDefInput[i] == '1')
										{
											// Only '1' bits assign a State; '0' bits leave the
											// input's current State as it was.
											SXS26new_iConfiguration.Instance.Inputs[index].State = 1;
											
										}

										index++;
									}
								}
								else
								{
									return false;
								}
							}
							else
							{ return false; }
						}
						else
						{ return false; }
					}
					else
					{ return false; }

				break;
				// Six flags, two per state value, padded to six characters; read left to right
				// they set Outputs[1] to 2, Outputs[0] to 2, Outputs[1] to 1, Outputs[0] to 1,
				// Outputs[1] to 0 and Outputs[0] to 0, the reverse of the insertion order in
				// GetPGMOutputs.
				case "PGMOutputs":
				if (data.Length == 1)
				{
					if (SXS26new_iConfiguration.Instance.Outputs != null && SXS26new_iConfiguration.Instance.Outputs.Count == 2)
					{
						string str = Shared.HexToBinary(Shared.ByteToHexString(new byte[] { data[0] }));

						if (!string.IsNullOrEmpty(str) && str.Length > 0)
						{
							if (str.Length < 6)
								str = str.PadLeft(6, '0');
							for (int i = 0; i < str.Length; i++)
							{
								// For "100100" (0x24), character 0 sets Outputs[1].State = 2 and
								// character 3 sets Outputs[0].State = 1; if two flags for one
								// output are set, the later character wins.
								if (str[i] == '1')
								{
									if (i == 0)
										SXS26new_iConfiguration.Instance.Outputs[1].State = 2;
									else if (i == 1)
										SXS26new_iConfiguration.Instance.Outputs[0].State = 2;
									else if (i == 2)
										SXS26new_iConfiguration.Instance.Outputs[1].State = 1;
									else if (i == 3)
										SXS26new_iConfiguration.Instance.Outputs[0].State = 1;
									else if (i == 4)
										SXS26new_iConfiguration.Instance.Outputs[1].State = 0;
									else if (i == 5)
										SXS26new_iConfiguration.Instance.Outputs[0].State = 0;
								}
							}
						}
					}
					else
					{ return false; }
				}
				else
				{ return false; }

				break;
				// Eight bytes, one per contact; the list size is not checked here because
				// ParsingByteArray has already required eight contacts.
				case "SMSEvents":
					if (data.Length == 8)
					{
						for (int i = 0; i < data.Length; i++)
						{
							string str = Shared.HexToBinary(Shared.ByteToHexString(new byte[] { data[i] }));

							if (!string.IsNullOrEmpty(str) && str.Length > 0)
							{
								if (str.Length < 3)
									str = str.PadLeft(3, '0');
								string str2 = string.Empty;
								int y = 1;
								// The bit text is read from its rightmost character with y
								// counting from 1, and each '1' appends y, so "101" becomes "13"
								// in SelectedSMS.
								for (int x = str.Length - 1; x >= 0; x--)
								{
									if (str[x] == '1')
									{
										str2 = str2 + y.ToString();
									}

									y++;
								}

								SXS26new_iConfiguration.Instance.Contacts[i].SelectedSMS = str2;

							}
						}
					}
					else
					{ return false; }

					break;
				// Same digit-list decoding as SMSEvents, stored in SelectedInputs; GetSMSInputs
				// turns digits 1..6 back into bits 0..5.
				case "SMSInputs":
					if (data.Length == 8)
					{
						for (int i = 0; i < data.Length; i++)
						{
							string str = Shared.HexToBinary(Shared.ByteToHexString(new byte[] { data[i] }));

							if (!string.IsNullOrEmpty(str) && str.Length > 0)
							{
								if (str.Length < 5)
									str = str.PadLeft(5, '0');
								string str2 = string.Empty;
								int y = 1;
								for (int x = str.Length - 1; x >= 0; x--)
								{
									if (str[x] == '1')
									{
										str2 = str2 + y.ToString();
									}

									y++;
								}

								SXS26new_iConfiguration.Instance.Contacts[i].SelectedInputs = str2;

							}
						}
					}
					else
					{ return false; }

					break;
				// Same digit-list decoding, stored in SelectedInputsBalanced; GetSMSInputsBalanced
				// uses digits 1..4.
				case "SMSInputsBalanced":
					if (data.Length == 8)
					{
						for (int i = 0; i < data.Length; i++)
						{
							string str = Shared.HexToBinary(Shared.ByteToHexString(new byte[] { data[i] }));

							if (!string.IsNullOrEmpty(str) && str.Length > 0)
							{
								if (str.Length < 4)
									str = str.PadLeft(4, '0');
								string str2 = string.Empty;
								int y = 1;
								for (int x = str.Length - 1; x >= 0; x--)
								{
									if (str[x] == '1')
									{
										str2 = str2 + y.ToString();
									}

									y++;
								}

								SXS26new_iConfiguration.Instance.Contacts[i].SelectedInputsBalanced = str2;
							}
						}
					}
					else
					{ return false; }

					break;
				// Same digit-list decoding into SelectedObjects; when the bit text is eight
				// characters long, its leftmost '1' yields digit 8, as y keeps counting past the
				// padding width.
				case "SMSObjects":
					if (data.Length == 8)
					{
						for (int i = 0; i < data.Length; i++)
						{
							string str = Shared.HexToBinary(Shared.ByteToHexString(new byte[] { data[i] }));

							if (!string.IsNullOrEmpty(str) && str.Length > 0)
							{
								if (str.Length < 4)
									str = str.PadLeft(4, '0');
								string str2 = string.Empty;
								int y = 1;
								for (int x = str.Length - 1; x >= 0; x--)
								{
									if (str[x] == '1')
									{
										str2 = str2 + y.ToString();
									}

									y++;
								}

								SXS26new_iConfiguration.Instance.Contacts[i].SelectedObjects = str2;
							}
						}
					}
					else
					{ return false; }

					break;

				// 192 bytes as eight 24-byte slots decoded to text; text longer than four
				// characters splits into a 4-character CID, which must pass Shared.IsValidCodeHex
				// or the image is rejected, and a Name from the rest.
				case "CIDObjects":
					if (data.Length == 192 && SXS26new_iConfiguration.Instance.Objects != null && SXS26new_iConfiguration.Instance.Objects.Count == 8)
					{
						string str = string.Empty;

						for (int i = 0; i < 8; i++)
						{
							// Slot 0 and the general offset i * 24 give the same start; slot 3,
							// for example, covers bytes 72..95.
							if (i == 0)
							{
								str = Shared.ConvertToCharFromByteArray(Shared.SubArray(data, 0, 24));
							}
							else
							{
								str = Shared.ConvertToCharFromByteArray(Shared.SubArray(data, i * 24, 24));
							}

							// Empty text leaves that object untouched, and text of four characters
							// or fewer becomes the CID with an empty Name.
							if (!string.IsNullOrEmpty(str))
							{
								if (str.Length > 4)
								{
									if (Shared.IsValidCodeHex(str.Substring(0, 4)))
									{
										SXS26new_iConfiguration.Instance.Objects[i].CID = str.Substring(0, 4);

										SXS26new_iConfiguration.Instance.Objects[i].Name = str.Substring(4, str.Length - 4);
									}
									else
									{
										return false;
									}
								}
								else
								{
									SXS26new_iConfiguration.Instance.Objects[i].CID = str;
									SXS26new_iConfiguration.Instance.Objects[i].Name = string.Empty;
								}
							}
						}
					}
					else
					{ return false; }

					break;

				// Forty 14-byte slots split like the objects, but a first four characters failing
				// Shared.IsValidCode leave that code entry unchanged instead of rejecting the
				// image.
				case "CIDCodes":
					if (data.Length == 560 && SXS26new_iConfiguration.Instance.Codes != null && SXS26new_iConfiguration.Instance.Codes.Count==40)
					{
						string str = string.Empty;

						for (int i = 0; i < 40; i++)
						{
							if (i == 0)
							{
								str = Shared.ConvertToCharFromByteArray(Shared.SubArray(data, 0, 14));
							}
							else
							{
								// Slot 10, for example, covers bytes 140..153.
								str = Shared.ConvertToCharFromByteArray(Shared.SubArray(data, i * 14, 14));
							}

							if (!string.IsNullOrEmpty(str))
							{
								if (str.Length > 4)
								{
									if(Shared.IsValidCode(str.Substring(0, 4)))
									{
										SXS26new_iConfiguration.Instance.Codes[i].CID = str.Substring(0, 4);

										SXS26new_iConfiguration.Instance.Codes[i].Description = str.Substring(4, str.Length - 4);
									}
								}
								else
								{
									SXS26new_iConfiguration.Instance.Codes[i].CID = str;
									SXS26new_iConfiguration.Instance.Codes[i].Description = string.Empty;
								}
							}
						}
					}
					else
					{ return false; }

					break;
				// 48 slots of 20 bytes holding only a description, trimmed of surrounding
				// whitespace; empty text leaves the zone unchanged.
				case "CIDZones":
					if (data.Length == 960 && SXS26new_iConfiguration.Instance.Zones != null && SXS26new_iConfiguration.Instance.Zones.Count == 48)
					{
						for (int i = 0; i < 48; i++)
						{
							string str = string.Empty;
							if (i == 0)
							{
								str = Shared.ConvertToCharFromByteArray(Shared.SubArray(data, 0, 20));
							}
							else
							{
								str = Shared.ConvertToCharFromByteArray(Shared.SubArray(data, i * 20, 20));
							}

							if (!string.IsNullOrEmpty(str))
							{
								SXS26new_iConfiguration.Instance.Zones[i].Description = str.Trim();
							}
						}
					}
					else
					{ return false; }

					break;
		
				// Only the first eight of the nine bytes are read; each is turned into text and
				// parsed as one digit, and bytes that do not parse as a number are skipped.
				case "MODIFIKACE":
					if (data.Length == 9)
					{
						for (int i = 0; i < (data.Length - 1); i++)
						{
							int zn;
							if (int.TryParse(Shared.ConvertToCharFromByteArray(new byte[] { data[i] }), out zn))
							{
								switch (i)
								{
									case 0: //Verzia konfiguracie
										// Any first digit other than 9 rejects the whole image.
										if (zn != 9)
										{ return false; }

										break;
									// Digits 1 to 3 switch EZS, CRYPTED and CENTRAL on when they
									// are 1; no value here switches them off.
									case 1: //EZS
										if (zn == 1)
											SXS26new_iConfiguration.Instance.EZS = true;

										break;
									case 2: //Security
										if (zn == 1)
											SXS26new_iConfiguration.Instance.CRYPTED = true;

										break;
									case 3: //CentralMonitoring
										if (zn == 1)
											SXS26new_iConfiguration.Instance.CENTRAL = true;

										break;
									// Digits 4 to 7 select the two backup paths, the main path and
									// the connection, and each must be 0..3 or the image is
									// rejected.
									case 4: //SelectedPathBackup2

										if (zn >= 0 && zn < 4)
										{
											SXS26new_iConfiguration.Instance.SelectedPathBackup2 = zn;
										}
										else
										{ return false; }
										
										break;
									case 5: //SelectedPathBackup1

										if (zn >= 0 && zn < 4)
										{
											SXS26new_iConfiguration.Instance.SelectedPathBackup1 = zn;
										}
										else
										{ return false; }

										break;
									case 6: //SelectedPathMain

										if (zn >= 0 && zn < 4)
										{
											SXS26new_iConfiguration.Instance.SelectedPathMain = zn;
										}
										else
										{ return false; }

										break;
									case 7: //SelectedConnection

										if (zn >= 0 && zn < 4)
										{
											SXS26new_iConfiguration.Instance.SelectedConnection = zn;
										}
										else
										{ return false; }

										break;

								}
							}
						}

					}
					else
					{ return false; }

					break;
				// Ten bytes of text, trimmed before being stored in HESLO.
				case "HESLO":
					if (data.Length == 10)
					{
						string str = Shared.ConvertToCharFromByteArray(data).Trim();

						SXS26new_iConfiguration.Instance.HESLO = str;

					}
					else
					{ return false; }

					break;

				// Eight bytes of text parsed as an Int32; text that does not parse leaves PIN
				// unchanged and the field still succeeds.
				case "PIN":
					if (data.Length == 8)
					{
						Int32 number = 0;
						if (Int32.TryParse(Shared.ConvertToCharFromByteArray(data), out number)) SXS26new_iConfiguration.Instance.PIN = number;
					}
					else
					{ return false; }
					break;

				// No length check: only the first byte is read, and exactly 1 means true.
				case "USEINTERNALMAC":
					SXS26new_iConfiguration.Instance.USEINTERNALMAC = data[0] == 1 ? true : false;
					break;
				// The six bytes are stored as hex text from Shared.ByteToHexString; GetMACADDRESS
				// turns that text back into bytes.
				case "MACADDRESS":
					string str1 = Shared.ByteToHexString(data);
					if (str1 != null)
					{
						SXS26new_iConfiguration.Instance.MACADDRESS = str1;
					}
					else
					{ return false; }
					break;

				// Four bytes are rendered as address text by Shared.ConvertToDecFromByteArray with
				// its flag set; the field is rejected unless IPAddress.TryParse accepts it, and
				// the stored text is IPAddress's own formatting.
				case "LANIPNET":
					IPAddress ip = null;
					IPAddress.TryParse(Shared.ConvertToDecFromByteArray(data, true), out ip);

					if (ip != null)
					{
						SXS26new_iConfiguration.Instance.LANIPNET = ip.ToString();
					}
					else
					{ return false; }

					break;
				// Little-endian port: bytes 0x90, 0x1F give 256 * 0x1F + 0x90 = 8080.
				case "LANPORTNET":
					if (data.Length == 2)
					{
						SXS26new_iConfiguration.Instance.LANPORTNET = (256 * data[1]) + data[0];
					}
					else
					{ return false; }
					break;
				// Fifteen bytes of text stored as decoded, without trimming.
				case "LANDHCP":
					if (data.Length == 15)
					{
						SXS26new_iConfiguration.Instance.LANDHCP = Shared.ConvertToCharFromByteArray(data);
					}
					else
					{ return false; }

					break;


				// The PC address follows the same rule as LANIPNET.
				case "LANIPPCO":
					IPAddress ipPCO = null;
					IPAddress.TryParse(Shared.ConvertToDecFromByteArray(data, true), out ipPCO);

					if (ipPCO != null)
					{
						SXS26new_iConfiguration.Instance.LANIPPCO = ipPCO.ToString();
					}
					else
					{ return false; }

					break;
				case "LANPORTPCO":
					if (data.Length == 2)
					{
						SXS26new_iConfiguration.Instance.LANPORTPCO = (256 * data[1]) + data[0];
					}
					else
					{ return false; }
					break;

				// One-byte numbers like this are rendered as decimal text by
				// Shared.ConvertToDecFromByteArray with its flag cleared and parsed back to int;
				// text that does not parse rejects the image.
				case "LANUDR":
					int udrLAN = 0;
					if (data.Length == 1)
					{
						if (int.TryParse(Shared.ConvertToDecFromByteArray(data, false), out udrLAN))
						{
							SXS26new_iConfiguration.Instance.LANUDR = udrLAN;
						}
						else
						{ return false; }
					}
					else
					{ return false; }
					break;
				// The gateway follows the same rule as LANIPNET.
				case "LANGATE":
					IPAddress ipGATE = null;
					IPAddress.TryParse(Shared.ConvertToDecFromByteArray(data, true), out ipGATE);

					if (ipGATE != null)
					{
						SXS26new_iConfiguration.Instance.LANGATE = ipGATE.ToString();
					}
					else
					{ return false; }

					break;
				case "LANWAIT":
					
					int lanWAIT = 0;
					if (data.Length == 1)
					{
						if (int.TryParse(Shared.ConvertToDecFromByteArray(data, false), out lanWAIT))
						{
							SXS26new_iConfiguration.Instance.LANWAIT = lanWAIT;
						}
						else
						{ return false; }
					}
					else
					{ return false; }
					break;
				case "LANZALUDRZ":

					int lanZAlUDRZ = 0;
					if (data.Length == 1)
					{
						if (int.TryParse(Shared.ConvertToDecFromByteArray(data, false), out lanZAlUDRZ))
						{
							SXS26new_iConfiguration.Instance.LANZALUDRZ = lanZAlUDRZ;
						}
						else
						{ return false; }
					}
					else
					{ return false; }
					break;
				case "IDCISLO":
					if (data.Length == 4)
					{
						SXS26new_iConfiguration.Instance.IDCISLO = Shared.ConvertToCharFromByteArray(data);
					}
					else
					{ return false; }

					break;
				// The byte's value is cast straight to Enums.SubnetMaskEnum, and GetNetMask writes
				// the enum's integer value back.
				case "LANNETMASK":
					int maskItem = 0;
					if (data.Length == 1)
					{
						if (int.TryParse(Shared.ConvertToDecFromByteArray(data, false), out maskItem))
						{
							SXS26new_iConfiguration.Instance.LANNETMASK = (Enums.SubnetMaskEnum)maskItem;
						}
						else
						{ return false; }
					}
					else
					{ return false; }
					break;
				case "LANZTRATA":
					int ztrataItem = 0;
					if (data.Length == 1)
					{
						if (int.TryParse(Shared.ConvertToDecFromByteArray(data, false), out ztrataItem))
						{
							SXS26new_iConfiguration.Instance.LANZTRATA = ztrataItem;
						}
						else
						{ return false; }
					}
					else
					{ return false; }
					break;

				// Accepts a slice of at most 21 bytes and stores its text as APN.
				case "APN":
					if (data.Length <= 21)
					{
						SXS26new_iConfiguration.Instance.APN = Shared.ConvertToCharFromByteArray(data);
					}
					else
					{ return false; }

					break;
				case "IPADR1":
					IPAddress ipPri = null;
					IPAddress.TryParse(Shared.ConvertToDecFromByteArray(data, true), out ipPri);

					if (ipPri != null)
					{
						SXS26new_iConfiguration.Instance.IPADR1 = ipPri.ToString();
					}
					else
					{ return false; }

					break;


				// Little-endian, as for the ports: bytes 0x34, 0x12 give 256 * 0x12 + 0x34 = 4660.
				case "OBJEKT1":
					if (data.Length == 2)
					{
						SXS26new_iConfiguration.Instance.OBJEKT1 = (256 * data[1]) + data[0];
					}
					else
					{ return false; }
					break;
				case "UDRZ":

					int udrPRI = 0;
					if (data.Length == 1)
					{
						if (int.TryParse(Shared.ConvertToDecFromByteArray(data, false), out udrPRI))
						{
							SXS26new_iConfiguration.Instance.UDRZ = udrPRI;
						}
						else
						{ return false; }
					}
					else
					{ return false; }

					break;
				case "GPRSZALUDRZ":

					int gprsZAlUDRZ = 0;
					if (data.Length == 1)
					{
						if (int.TryParse(Shared.ConvertToDecFromByteArray(data, false), out gprsZAlUDRZ))
						{
							SXS26new_iConfiguration.Instance.GPRSZALUDRZ = gprsZAlUDRZ;
						}
						else
						{ return false; }
					}
					else
					{ return false; }
					break;
				// Up to 13 bytes of text stored as the first phone number.
				case "CISLO1":
					if (data.Length <= 13)
					{
						SXS26new_iConfiguration.Instance.CISLO1 = Shared.ConvertToCharFromByteArray(data);
					}
					else
					{ return false; }

					break;
				case "SIT1":

					int sit1 = 0;
					if (data.Length == 1)
					{
						if (int.TryParse(Shared.ConvertToDecFromByteArray(data, false), out sit1))
						{
							SXS26new_iConfiguration.Instance.SIT1 = sit1;
						}
						else
						{ return false; }
					}
					else
					{ return false; }

					break;
				case "ADRESA1":

					int adresa1 = 0;
					if (data.Length == 1)
					{
						if (int.TryParse(Shared.ConvertToDecFromByteArray(data, false), out adresa1))
						{
							SXS26new_iConfiguration.Instance.ADRESA1 = adresa1;
						}
						else
						{ return false; }
					}
					else
					{ return false; }

					break;

				case "TEST":
					int test = 0;
					if (data.Length == 1)
					{
						if (int.TryParse(Shared.ConvertToDecFromByteArray(data, false), out test))
						{
							SXS26new_iConfiguration.Instance.TEST = test;
						}
						else
						{ return false; }
					}
					else
					{ return false; }
					break;

				// True only when the byte's decimal text is exactly "1"; every other value stores
				// false.
				case "NoSendInfo":
					if (data.Length == 1)
					{
						bool noSendInfo = false;
						if (Shared.ConvertToDecFromByteArray(data, false) == "1")
						{
							noSendInfo = true;
						}

						SXS26new_iConfiguration.Instance.NOSENDINFO = noSendInfo;

					}
					else
					{ return false; }

					break;

				case "SMSZALUDRZ":

					int smsZAlUDRZ = 0;
					if (data.Length == 1)
					{
						if (int.TryParse(Shared.ConvertToDecFromByteArray(data, false), out smsZAlUDRZ))
						{
							SXS26new_iConfiguration.Instance.SMSZALUDRZ = smsZAlUDRZ;
						}
						else
						{ return false; }
					}
					else
					{ return false; }

					break;
				// Names of inputs and outputs have no length check and rely on ParsingByteArray
				// having confirmed the list sizes first.
				case "+DIN1":
					SXS26new_iConfiguration.Instance.Inputs[0].Name = Shared.ConvertToCharFromByteArray(data);
					break;
				case "+DIN2":
					SXS26new_iConfiguration.Instance.Inputs[1].Name = Shared.ConvertToCharFromByteArray(data);
					break;
				case "+DIN3":
					SXS26new_iConfiguration.Instance.Inputs[2].Name = Shared.ConvertToCharFromByteArray(data);
					break;
				case "+DIN4":
					SXS26new_iConfiguration.Instance.Inputs[3].Name = Shared.ConvertToCharFromByteArray(data);
					break;
				case "+DIN5":
					SXS26new_iConfiguration.Instance.Inputs[4].Name = Shared.ConvertToCharFromByteArray(data);
					break;
				case "+DIN1B":
					SXS26new_iConfiguration.Instance.InputsBalanced[0].Name = Shared.ConvertToCharFromByteArray(data);
					break;
				case "+DIN2B":
					SXS26new_iConfiguration.Instance.InputsBalanced[1].Name = Shared.ConvertToCharFromByteArray(data);
					break;
				case "+DIN3B":
					SXS26new_iConfiguration.Instance.InputsBalanced[2].Name = Shared.ConvertToCharFromByteArray(data);
					break;
				case "+DIN4B":
					SXS26new_iConfiguration.Instance.InputsBalanced[3].Name = Shared.ConvertToCharFromByteArray(data);
					break;
				case "+VYSTUP1":
					SXS26new_iConfiguration.Instance.Outputs[0].Name = Shared.ConvertToCharFromByteArray(data);
					break;
				case "+VYSTUP2":
					SXS26new_iConfiguration.Instance.Outputs[1].Name = Shared.ConvertToCharFromByteArray(data);

					break;
				case "PAPPRJM":
					if (data.Length <= 16)
					{
						SXS26new_iConfiguration.Instance.PAPPRJM = Shared.ConvertToCharFromByteArray(data);
					}
					else
					{ return false; }

					break;
				case "PAPHESL":
					if (data.Length <= 16)
					{
						SXS26new_iConfiguration.Instance.PAPHESL = Shared.ConvertToCharFromByteArray(data);
					}
					else
					{ return false; }

					break;
				// The eight slots CISLO2..CISLO9 store their text in
				// Contacts[0]..Contacts[7].Name.
				case "CISLO2":
					if (data.Length <= 13)
					{
						SXS26new_iConfiguration.Instance.Contacts[0].Name = Shared.ConvertToCharFromByteArray(data);
					}
					else
					{ return false; }

					break;
				case "CISLO3":
					if (data.Length <= 13)
					{
						SXS26new_iConfiguration.Instance.Contacts[1].Name = Shared.ConvertToCharFromByteArray(data);
					}
					else
					{ return false; }

					break;
				case "CISLO4":
					if (data.Length <= 13)
					{
						SXS26new_iConfiguration.Instance.Contacts[2].Name = Shared.ConvertToCharFromByteArray(data);
					}
					else
					{ return false; }

					break;
				case "CISLO5":
					if (data.Length <= 13)
					{
						SXS26new_iConfiguration.Instance.Contacts[3].Name = Shared.ConvertToCharFromByteArray(data);
					}
					else
					{ return false; }

					break;
				case "CISLO6":
					if (data.Length <= 13)
					{
						SXS26new_iConfiguration.Instance.Contacts[4].Name = Shared.ConvertToCharFromByteArray(data);
					}
					else
					{ return false; }

					break;
				case "CISLO7":
					if (data.Length <= 13)
					{
						SXS26new_iConfiguration.Instance.Contacts[5].Name = Shared.ConvertToCharFromByteArray(data);
					}
					else
					{ return false; }

					break;
				case "CISLO8":
					if (data.Length <= 13)
					{
						SXS26new_iConfiguration.Instance.Contacts[6].Name = Shared.ConvertToCharFromByteArray(data);
					}
					else
					{ return false; }

					break;
				case "CISLO9":
					if (data.Length <= 13)
					{
						SXS26new_iConfiguration.Instance.Contacts[7].Name = Shared.ConvertToCharFromByteArray(data);
					}
					else
					{ return false; }

					break;

				// One bit per contact, padded to eight characters and read from the right, so the
				// lowest bit belongs to Contacts[0]; "00000101" sets SendState on Contacts[0] and
				// Contacts[2], and '0' bits leave SendState as it was.
				case "SENDSTAV":
					if (data.Length == 1 && SXS26new_iConfiguration.Instance.Contacts != null && SXS26new_iConfiguration.Instance.Contacts.Count == 8)
					{
						string str = Shared.HexToBinary(Shared.ByteToHexString(new byte[] { data[0] }));

						if (!string.IsNullOrEmpty(str) && str.Length > 0)
						{
							if (str.Length < 8)
								str = str.PadLeft(8, '0');
							for (int i = 0, j = str.Length - 1; j >= 0; i++, j--)
							{
								if (str[j] == '1')
								{
									SXS26new_iConfiguration.Instance.Contacts[i].SendState = true;
								}
							}
						}
					}
					else
					{ return false; }

					break;

				//V3.0.0
				case "OutputsManaged":
					// Only the first byte is read, and exactly 1 means true.
					SXS26new_iConfiguration.Instance.OutputsManaged = data[0] == 1 ? true : false;
					break;

				case "TESTTLFLINE":
					SXS26new_iConfiguration.Instance.TESTTLFLINE = data[0] == 1 ? true : false;
					break;

				// An unrecognised key fails the field, so a key spelled differently from its case
				// in ParsingByteArray would reject every image.
				default:
					result = false;
					break;
			}

			return result;
		}

		

		/// <summary>
		/// Writes PIN as decimal text in code page 1250, one byte per digit; PIN 1234 gives the
		/// bytes of "1234" followed by the four zeros already in the 8-byte slot.
		/// </summary>
		private static bool GetPIN(byte[] buffer, int index)
		{
			try
			{
				byte[] array = new byte[8];

				byte[] bufferPIN = System.Text.Encoding.GetEncoding(1250).GetBytes(SXS26new_iConfiguration.Instance.PIN.ToString());

				bufferPIN.CopyTo(buffer, index);


				return true;
			}
			catch
			{

			}

			return false;
		}

		/// <summary>
		/// The States of Inputs[0..4] are inserted at the front in turn, so Inputs[4] ends leftmost
		/// and Inputs[0] rightmost, and the text is then read as a binary number.
		/// </summary>
		private static bool GetDefaultInput(byte[] buffer, int index)
		{
			try
			{
				StringBuilder strInputOut = new StringBuilder();

				if(SXS26new_iConfiguration.Instance.Inputs != null && SXS26new_iConfiguration.Instance.Inputs.Count == 6)
				{
					for (int i = 0; i < 5; i++)
					{
						Inputs input = SXS26new_iConfiguration.Instance.Inputs[i];
						strInputOut.Insert(0, input.State);
					}

					byte b = 0;
					if (!string.IsNullOrEmpty(strInputOut.ToString()))
					{
						// The prepended "1" is the marker bit the parser skips; with only
						// Inputs[0].State = 1 the text is "100001", byte 0x21.
						strInputOut.Insert(0, "1");
						b = Convert.ToByte(strInputOut.ToString(), 2);
					}

					buffer[index] = b;

					return true;
				}

			}
			catch
			{

			}

			return false;
		}

		private static bool GetIPADR1(byte[] buffer, int index)
		{
			try
			{
				
				string[] tmp = SXS26new_iConfiguration.Instance.IPADR1.Split('.');
				if (tmp.Length == 4)
				{
					byte[] itemBytes;
					int index2 = index;
					int ipPart = 0;
					foreach (string item in tmp)
					{
						if (!int.TryParse(item.ToString(), out ipPart))
						{ return false; }

						itemBytes = BitConverter.GetBytes(ipPart);
						buffer[index2++] = itemBytes[0];
					}
				}
				return true;
			}
			catch
			{

			}

			return false;
		}

		/// <summary>
		/// CISLO1 is filtered by Shared.ReplaceNonPrintableCharacters and encoded in code page 1250
		/// before being copied into its 13-byte slot; an empty number writes nothing.
		/// </summary>
		private static bool GetCislo1(byte[] buffer, int index)
		{
			try
			{
				byte[] arr = new byte[13];

				if (!string.IsNullOrEmpty(SXS26new_iConfiguration.Instance.CISLO1))
				{
					
					byte[] bufferPhoneNumber1 = System.Text.Encoding.GetEncoding(1250).GetBytes(Shared.ReplaceNonPrintableCharacters(SXS26new_iConfiguration.Instance.CISLO1, ""));
					
					bufferPhoneNumber1.CopyTo(buffer, index);
				}

				return true;
			}
			catch
			{

			}

			return false;
		}

		/// <summary>
		/// Same encoding as GetCislo1 for Contacts[poz].Name; the calls pass poz 0..7 for the slots
		/// read back as CISLO2..CISLO9.
		/// </summary>
		private static bool GetContacts(byte[] buffer, int index, int poz)
		{
			try
			{
				byte[] arr = new byte[13];

				if (!string.IsNullOrEmpty(SXS26new_iConfiguration.Instance.Contacts[poz].Name))
				{

					byte[] bufferPhoneNumber2 = System.Text.Encoding.GetEncoding(1250).GetBytes(Shared.ReplaceNonPrintableCharacters(SXS26new_iConfiguration.Instance.Contacts[poz].Name, ""));

					bufferPhoneNumber2.CopyTo(buffer, index);
				}

				return true;
			}
			catch
			{

			}

			return false;
		}

		/// <summary>
		/// Writes ADRESA1's lowest byte only when it is positive; zero or a negative value leaves
		/// the byte at 0.
		/// </summary>
		private static bool GetADRESA1(byte[] buffer, int index)
		{
			try
			{
				if (SXS26new_iConfiguration.Instance.ADRESA1 > 0)
				{
					byte[] adresaFullPri = BitConverter.GetBytes(SXS26new_iConfiguration.Instance.ADRESA1);
					buffer[index] = adresaFullPri[0];
				}

				return true;
			}
			catch
			{

			}

			return false;
		}

		/// <summary>
		/// Same positive-only, lowest-byte rule as GetADRESA1, for SIT1.
		/// </summary>
		private static bool GetSIT1(byte[] buffer, int index)
		{
			try
			{
				if (SXS26new_iConfiguration.Instance.SIT1 > 0)
				{
					byte[] sitFullpri = BitConverter.GetBytes(SXS26new_iConfiguration.Instance.SIT1);
					buffer[index] = sitFullpri[0];
				}

				return true;
			}
			catch
			{

			}

			return false;
		}

		/// <summary>
		/// Writes OBJEKT1's two lowest bytes, low first, matching the 256 * high + low decoding;
		/// 4660 gives 0x34, 0x12.
		/// </summary>
		private static bool GetOBJECT1(byte[] buffer, int index)
		{
			try
			{
				if (SXS26new_iConfiguration.Instance.OBJEKT1 > 0)
				{
					byte[] itmMaskArray = new byte[2];
					itmMaskArray = BitConverter.GetBytes(SXS26new_iConfiguration.Instance.OBJEKT1);

					buffer[index] = itmMaskArray[0];
					buffer[index + 1] = itmMaskArray[1];
				}
				return true;
			}
			catch
			{

			}

			return false;
		}

		/// <summary>
		/// Builds two masks over Inputs[0..4], one for ProgramOutput 1 and one for 2; each bit is
		/// inserted at the front, so Inputs[0] is the lowest bit, and Inputs[0] and Inputs[2] on
		/// output 1 give "00101", byte 0x05.
		/// </summary>
		private static bool GetPGMInputs(byte[] buffer, int index)
		{
			try
			{
				
				if (SXS26new_iConfiguration.Instance.Inputs.Count == 6)
				{
					StringBuilder strInputOut = new StringBuilder();
					StringBuilder strInputOut2 = new StringBuilder();

					for (int i = 0; i < 5; i++)
					{

						Inputs input = SXS26new_iConfiguration.Instance.Inputs[i];



						if (input.ProgramOutput == 1)
							strInputOut.Insert(0, "1");
						else
							strInputOut.Insert(0, "0");


						if (input.ProgramOutput == 2)
							strInputOut2.Insert(0, "1");
						else
							strInputOut2.Insert(0, "0");

					}


					if (!string.IsNullOrEmpty(strInputOut.ToString()))
					{
						byte bb = Convert.ToByte(strInputOut.ToString(), 2);
						buffer[index] = bb;
					}

					if (!string.IsNullOrEmpty(strInputOut2.ToString()))
					{
						byte bb = Convert.ToByte(strInputOut2.ToString(), 2);
						buffer[index + 1] = bb;
					}
					return true;
				}
			}
			catch
			{

			}

			return false;
		}

		/// <summary>
		/// Same two masks for the four balanced inputs, taken in list order, so InputsBalanced[0]
		/// is bit 0.
		/// </summary>
		private static bool GetPGMInputsBalanced(byte[] buffer, int index)
		{
			try
			{
				
				if (SXS26new_iConfiguration.Instance.InputsBalanced.Count == 4)
				{
					StringBuilder strInputOut = new StringBuilder();
					StringBuilder strInputOut2 = new StringBuilder();

					foreach (Inputs input in SXS26new_iConfiguration.Instance.InputsBalanced)
					{
						if (input.ProgramOutput == 1)
						{ strInputOut.Insert(0, "1"); }
						else
						{ strInputOut.Insert(0, "0"); }

						if (input.ProgramOutput == 2)
						{ strInputOut2.Insert(0, "1"); }
						else
						{ strInputOut2.Insert(0, "0"); }
					}

					if (!string.IsNullOrEmpty(strInputOut.ToString()))
					{ 
						byte bb = Convert.ToByte(strInputOut.ToString(), 2);
						buffer[index] = bb;
					}

					if (!string.IsNullOrEmpty(strInputOut2.ToString()))
					{
						byte bb = Convert.ToByte(strInputOut2.ToString(), 2);
						buffer[index + 1] = bb;
					}
					return true;
				}
			}
			catch
			{

			}

			return false;
		}

		/// <summary>
		/// One IsContinual bit per input over Inputs[0..4], Inputs[0] as the lowest bit.
		/// </summary>
		private static bool GetContinualInputs(byte[] buffer, int index)
		{
			try
			{

				if (SXS26new_iConfiguration.Instance.Inputs.Count == 6)
				{
					StringBuilder strInputOut = new StringBuilder();

					for (int i = 0; i < 5; i++)
					{

						Inputs input = SXS26new_iConfiguration.Instance.Inputs[i];


						if (input.IsContinual)
						{
							strInputOut.Insert(0, "1");
						}
						else
						{
							strInputOut.Insert(0, "0");
						}



					}


					if (!string.IsNullOrEmpty(strInputOut.ToString()))
					{
						byte bb = Convert.ToByte(strInputOut.ToString(), 2);
						buffer[index] = bb;
					}
					return true;
				}
			}
			catch
			{

			}

			return false;
		}

		/// <summary>
		/// One IsContinual bit per balanced input in list order, InputsBalanced[0] as bit 0.
		/// </summary>
		private static bool GetContinualInputsBalanced(byte[] buffer, int index)
		{
			try
			{

				if (SXS26new_iConfiguration.Instance.InputsBalanced.Count == 4)
				{
					StringBuilder strInputOut = new StringBuilder();

					foreach (Inputs input in SXS26new_iConfiguration.Instance.InputsBalanced)
					{
						if (input.IsContinual)
						{
							strInputOut.Insert(0, "1");
						}
						else
						{
							strInputOut.Insert(0, "0");
						}
					}

					if (!string.IsNullOrEmpty(strInputOut.ToString()))
					{
						byte bb = Convert.ToByte(strInputOut.ToString(), 2);
						buffer[index] = bb;
					}
					return true;
				}
			}
			catch
			{

			}

			return false;
		}

		/// <summary>
		/// Writes the IsEnabled flags of the four balanced inputs, InputsBalanced[0] as bit 0; the
		/// parser reads this byte under the key EnabledInputsBalanced.
		/// </summary>
		private static bool GetContinualInputsEnabled(byte[] buffer, int index)
		{
			try
			{

				if (SXS26new_iConfiguration.Instance.InputsBalanced.Count == 4)
				{
					StringBuilder strInputOut = new StringBuilder();

					foreach (Inputs input in SXS26new_iConfiguration.Instance.InputsBalanced)
					{
						if (input.IsEnabled)
						{
							strInputOut.Insert(0, "1");
						}
						else
						{
							strInputOut.Insert(0, "0");
						}
					}

					if (!string.IsNullOrEmpty(strInputOut.ToString()))
					{
						byte bb = Convert.ToByte(strInputOut.ToString(), 2);
						buffer[index] = bb;
					}
					return true;
				}
			}
			catch
			{

			}

			return false;
		}

		/// <summary>
		/// Output name, filtered and encoded in code page 1250, copied into its 11-byte slot; an
		/// empty name leaves zeros.
		/// </summary>
		private static bool GetOutputs(byte[] buffer, int index, int poz)
		{
			try
			{
				byte[] arrPri = new byte[11];

				if (!string.IsNullOrEmpty(SXS26new_iConfiguration.Instance.Outputs[poz].Name))
				{
					byte[] vystup = System.Text.Encoding.GetEncoding(1250).GetBytes(Shared.ReplaceNonPrintableCharacters(SXS26new_iConfiguration.Instance.Outputs[poz].Name, ""));
					
					vystup.CopyTo(buffer, index);
				}
				return true;
			}
			catch
			{

			}

			return false;
		}

		/// <summary>
		/// Input name for Inputs[poz], written the same way into an 11-byte slot.
		/// </summary>
		private static bool GetInputs(byte[] buffer, int index, int poz)
		{
			try
			{
				byte[] arrPri = new byte[11];

				if (!string.IsNullOrEmpty(SXS26new_iConfiguration.Instance.Inputs[poz].Name))
				{
					byte[] input = System.Text.Encoding.GetEncoding(1250).GetBytes(Shared.ReplaceNonPrintableCharacters(SXS26new_iConfiguration.Instance.Inputs[poz].Name, ""));
					
					input.CopyTo(buffer, index);
				}
				return true;
			}
			catch
			{

			}

			return false;
		}

		/// <summary>
		/// Balanced input name for InputsBalanced[poz], written the same way into an 11-byte slot.
		/// </summary>
		private static bool GetInputsBalanced(byte[] buffer, int index, int poz)
		{
			try
			{
				byte[] arrPri = new byte[11];

				if (!string.IsNullOrEmpty(SXS26new_iConfiguration.Instance.InputsBalanced[poz].Name))
				{
					byte[] input = System.Text.Encoding.GetEncoding(1250).GetBytes(Shared.ReplaceNonPrintableCharacters(SXS26new_iConfiguration.Instance.InputsBalanced[poz].Name, ""));
					
					input.CopyTo(buffer, index);
				}
				return true;
			}
			catch
			{

			}

			return false;
		}

		/// <summary>
		/// Six comparisons, each inserted at the front, give bits 0..5 = Outputs[0] in state 0,
		/// Outputs[1] in 0, Outputs[0] in 1, Outputs[1] in 1, Outputs[0] in 2, Outputs[1] in 2;
		/// Outputs[0].State 1 with Outputs[1].State 2 gives "100100", 0x24.
		/// </summary>
		private static bool GetPGMOutputs(byte[] buffer, int index)
		{
			try
			{
				StringBuilder strOutputOut = new StringBuilder();

				if (SXS26new_iConfiguration.Instance.Outputs.Count == 2)
				{
					if (SXS26new_iConfiguration.Instance.Outputs[0].State == 0)
						strOutputOut.Insert(0, "1");
					else
						strOutputOut.Insert(0, "0");

					if (SXS26new_iConfiguration.Instance.Outputs[1].State == 0)
						strOutputOut.Insert(0, "1");
					else
						strOutputOut.Insert(0, "0");

					if (SXS26new_iConfiguration.Instance.Outputs[0].State == 1)
						strOutputOut.Insert(0, "1");
					else
						strOutputOut.Insert(0, "0");

					if (SXS26new_iConfiguration.Instance.Outputs[1].State == 1)
						strOutputOut.Insert(0, "1");
					else
						strOutputOut.Insert(0, "0");

					if (SXS26new_iConfiguration.Instance.Outputs[0].State == 2)
						strOutputOut.Insert(0, "1");
					else
						strOutputOut.Insert(0, "0");

					if (SXS26new_iConfiguration.Instance.Outputs[1].State == 2)
						strOutputOut.Insert(0, "1");
					else
						strOutputOut.Insert(0, "0");

					// The text has six binary characters, so Convert.ToByte always gets a value up
					// to 63; a State outside 0..2 sets no bit for that output.
					byte bb = Convert.ToByte(strOutputOut.ToString(), 2);
					buffer[index] = bb;

					return true;
				}
			}
			catch
			{

			}

			return false;
		}

		/// <summary>
		/// APN text, filtered and encoded in code page 1250, for the 21-byte slot.
		/// </summary>
		private static bool GetAPN(byte[] buffer, int index)
		{
			try
			{
				byte[] arrGPRS = new byte[21];

				if (!string.IsNullOrEmpty(SXS26new_iConfiguration.Instance.APN))
				{
					byte[] apn = System.Text.Encoding.GetEncoding(1250).GetBytes(Shared.ReplaceNonPrintableCharacters(SXS26new_iConfiguration.Instance.APN, ""));
					
					apn.CopyTo(buffer, index);
				}

				return true;
			}
			catch
			{

			}

			return false;
		}

		/// <summary>
		/// PAPPRJM text for its 16-byte slot, encoded like the other text fields.
		/// </summary>
		private static bool GetPAPPRJM(byte[] buffer, int index)
		{
			try
			{
				byte[] papprjm = new byte[16];

				if (!string.IsNullOrEmpty(SXS26new_iConfiguration.Instance.PAPPRJM))
				{
					byte[] apn = System.Text.Encoding.GetEncoding(1250).GetBytes(Shared.ReplaceNonPrintableCharacters(SXS26new_iConfiguration.Instance.PAPPRJM, ""));
					
					apn.CopyTo(buffer, index);
				}

				return true;
			}
			catch
			{

			}

			return false;
		}

		/// <summary>
		/// PAPHESL text for its 16-byte slot, encoded like the other text fields.
		/// </summary>
		private static bool GetPAPHESL(byte[] buffer, int index)
		{
			try
			{
				byte[] paphesl = new byte[16];

				if (!string.IsNullOrEmpty(SXS26new_iConfiguration.Instance.PAPHESL))
				{
					byte[] apn = System.Text.Encoding.GetEncoding(1250).GetBytes(Shared.ReplaceNonPrintableCharacters(SXS26new_iConfiguration.Instance.PAPHESL, ""));
					
					apn.CopyTo(buffer, index);
				}

				return true;
			}
			catch
			{

			}

			return false;
		}

		/// <summary>
		/// Lowest byte of UDRZ, written only when positive.
		/// </summary>
		private static bool GetUDRZ(byte[] buffer, int index)
		{
			try
			{
				if (SXS26new_iConfiguration.Instance.UDRZ > 0)
				{
					byte[] itmMask = BitConverter.GetBytes(SXS26new_iConfiguration.Instance.UDRZ);
					buffer[index] = itmMask[0];
				}

				return true;
			}
			catch
			{

			}

			return false;
		}

		/// <summary>
		/// Lowest byte of TEST, written only when positive.
		/// </summary>
		private static bool GetTEST(byte[] buffer, int index)
		{
			try
			{
				if (SXS26new_iConfiguration.Instance.TEST > 0)
				{
					byte[] testitm = BitConverter.GetBytes(SXS26new_iConfiguration.Instance.TEST);
					buffer[index] = testitm[0];
				}

				return true;
			}
			catch
			{

			}

			return false;
		}

		/// <summary>
		/// IDCISLO text for its 4-byte slot; empty text leaves zeros.
		/// </summary>
		private static bool GetIDCISLO(byte[] buffer, int index)
		{
			try
			{
				byte[] arrIDCISLO = new byte[4];


				if (!string.IsNullOrEmpty(SXS26new_iConfiguration.Instance.IDCISLO))
				{
					byte[] idCisloItm = System.Text.Encoding.GetEncoding(1250).GetBytes(Shared.ReplaceNonPrintableCharacters(SXS26new_iConfiguration.Instance.IDCISLO, ""));
					
					idCisloItm.CopyTo(buffer, index);
				}
				return true;
			}
			catch
			{

			}

			return false;
		}

		/// <summary>
		/// The 9-byte field comes from ParserExtension.GetModification, encoded in code page 1250;
		/// on load its first character must be 9 and characters 1..7 are read back into the
		/// singleton.
		/// </summary>
		private static bool GetModification(byte[] buffer, int index)
		{
			try
			{
				byte[] arrMODIFIKACE = new byte[9];

				string str = ParserExtension.GetModification();

				byte[] modifikaciaItm = System.Text.Encoding.GetEncoding(1250).GetBytes(str);
				
				modifikaciaItm.CopyTo(buffer, index);

				return true;
			}
			catch
			{

			}

			return false;
		}

		/// <summary>
		/// Writes 1 only when NOSENDINFO is set; otherwise the zero already in the array stands for
		/// false.
		/// </summary>
		private static bool GetNoSendInfo(byte[] buffer, int index)
		{
			try
			{
				if (SXS26new_iConfiguration.Instance.NOSENDINFO)
				{
					buffer[index] = 1;
				}

				return true;
			}
			catch
			{

			}

			return false;
		}

		/// <summary>
		/// HESLO text for its 10-byte slot; empty text leaves zeros.
		/// </summary>
		private static bool GetHESLO(byte[] buffer, int index)
		{
			try
			{
				byte[] arrHESLO = new byte[10];


				if (!string.IsNullOrEmpty(SXS26new_iConfiguration.Instance.HESLO))
				{
					byte[] heslo = System.Text.Encoding.GetEncoding(1250).GetBytes(Shared.ReplaceNonPrintableCharacters(SXS26new_iConfiguration.Instance.HESLO, ""));
					
					heslo.CopyTo(buffer, index);
				}
				return true;
			}
			catch
			{

			}

			return false;
		}

		//V3.0.0
		private static bool GetOutputsManaged(byte[] buffer, int index)
		{
			try
			{
				// One byte, 1 for true and 0 for false, matching the parser's test for exactly 1.
				buffer[index] = SXS26new_iConfiguration.Instance.OutputsManaged ? (byte)0x01 : (byte)0x00;

				return true;
			}
			catch
			{ }

			return false;
		}

		private static bool GetUSEINTERNALMAC(byte[] buffer, int index)
		{
			try
			{
				// One byte, 1 for true and 0 for false, matching the parser's test for exactly 1.
				buffer[index] = SXS26new_iConfiguration.Instance.USEINTERNALMAC ? (byte)0x01 : (byte)0x00;

				return true;
			}
			catch
			{ }

			return false;
		}

		private static bool GetMACADDRESS(byte[] buffer, int index)
		{
			try
			{
				// A null MACADDRESS throws on the length check, and the catch returns false.
				string tmpMAC = SXS26new_iConfiguration.Instance.MACADDRESS;
				if (tmpMAC.Length != 12)
				{
					// Shorter hex text is padded on the left to twelve characters, so "1A2B3C"
					// becomes "0000001A2B3C" and fills the six bytes as 00 00 00 1A 2B 3C.
					tmpMAC = tmpMAC.PadLeft(12, '0');
				}

				byte[] arrMAC = new byte[6];

				
				Shared.HexNumStringToByteArray(tmpMAC).CopyTo(buffer, index);

				return true;
			}
			catch
			{ }

			return false;
		}

		/// <summary>
		/// Same dotted-address encoding as GetIPADR1, for LANIPNET.
		/// </summary>
		private static bool GetIPNET(byte[] buffer, int index)
		{
			try
			{
				string[] tmpIP = SXS26new_iConfiguration.Instance.LANIPNET.Split('.');
				if (tmpIP.Length == 4)
				{
					byte[] ipbytes;
					int index2 = index;
					int ipPart = 0;
					foreach (string ip in tmpIP)
					{
						if (!int.TryParse(ip.ToString(), out ipPart))
						{ return false; }

						ipbytes = BitConverter.GetBytes(ipPart);
						buffer[index2++] = ipbytes[0];
					}
				}
				return true;
			}
			catch
			{ }

			return false;
		}

		/// <summary>
		/// Writes the lowest byte of the netmask enum's integer value.
		/// </summary>
		private static bool GetNetMask(byte[] buffer, int index)
		{
			try
			{
				byte[] mask = BitConverter.GetBytes((int)SXS26new_iConfiguration.Instance.LANNETMASK);
				buffer[index] = mask[0];

				return true;
			}
			catch
			{ }

			return false;
		}

		/// <summary>
		/// Same two-byte, low-first rule as GetOBJECT1, written only when positive; 8080 gives
		/// 0x90, 0x1F.
		/// </summary>
		private static bool GetPortNet(byte[] buffer, int index)
		{
			try
			{
				if (SXS26new_iConfiguration.Instance.LANPORTNET > 0)
				{
					byte[] portNetArray = new byte[2];
					portNetArray = BitConverter.GetBytes(SXS26new_iConfiguration.Instance.LANPORTNET);

					buffer[index] = portNetArray[0];
					buffer[index + 1] = portNetArray[1];
				}

				return true;
			}
			catch
			{ }

			return false;
		}

		/// <summary>
		/// DHCP text for its 15-byte slot; empty text leaves zeros.
		/// </summary>
		private static bool GetDHCP(byte[] buffer, int index)
		{
			try
			{
				byte[] arrDHCP = new byte[15];

				if (!string.IsNullOrEmpty(SXS26new_iConfiguration.Instance.LANDHCP))
				{
					byte[] byteDHCP = System.Text.Encoding.GetEncoding(1250).GetBytes(Shared.ReplaceNonPrintableCharacters(SXS26new_iConfiguration.Instance.LANDHCP, ""));
					
					byteDHCP.CopyTo(buffer, index);
				}

				return true;
			}
			catch
			{ }

			return false;
		}

		/// <summary>
		/// Same dotted-address encoding as GetIPADR1, for the gateway.
		/// </summary>
		private static bool GetLanGate(byte[] buffer, int index)
		{
			try
			{
				string[] tmpGate = SXS26new_iConfiguration.Instance.LANGATE.Split('.');
				if (tmpGate.Length == 4)
				{
					byte[] lanGatebytes;
					int index2 = index;
					int ipPart = 0;
					foreach (string ip in tmpGate)
					{
						if (!int.TryParse(ip.ToString(), out ipPart))
						{ return false; }

						lanGatebytes = BitConverter.GetBytes(ipPart);
						buffer[index2++] = lanGatebytes[0];
					}
				}
				return true;
			}
			catch
			{ }

			return false;
		}

		/// <summary>
		/// Same dotted-address encoding as GetIPADR1, for the PC address.
		/// </summary>
		private static bool GetIpPCO(byte[] buffer, int index)
		{
			try
			{
				string[] tmpIP = SXS26new_iConfiguration.Instance.LANIPPCO.Split('.');
				if (tmpIP.Length == 4)
				{
					byte[] ipbytes;
					int index2 = index;
					int ipPart = 0;
					foreach (string ip in tmpIP)
					{
						if (!int.TryParse(ip.ToString(), out ipPart))
						{ return false; }

						ipbytes = BitConverter.GetBytes(ipPart);
						buffer[index2++] = ipbytes[0];
					}
				}
				return true;
			}
			catch
			{ }

			return false;
		}

		/// <summary>
		/// PC port in two bytes, low first, written only when positive.
		/// </summary>
		private static bool GetPortPCO(byte[] buffer, int index)
		{
			try
			{
				if (SXS26new_iConfiguration.Instance.LANPORTPCO > 0)
				{
					byte[] portPCOArray = new byte[2];
					portPCOArray = BitConverter.GetBytes(SXS26new_iConfiguration.Instance.LANPORTPCO);

					buffer[index] = portPCOArray[0];
					buffer[index + 1] = portPCOArray[1];
				}

				return true;
			}
			catch
			{ }

			return false;
		}

		private static bool GetLanWait(byte[] buffer, int index)
		{
			try
			{
				// Lowest byte of LANWAIT, written only when positive, like the other one-byte
				// numbers below.
				if (SXS26new_iConfiguration.Instance.LANWAIT > 0)
				{
					
					byte[] lanUDRZ = BitConverter.GetBytes(SXS26new_iConfiguration.Instance.LANWAIT);
					buffer[index] = lanUDRZ[0];
				}

				return true;
			}
			catch
			{ }

			return false;
		}

		private static bool GetLanUdrz(byte[] buffer, int index)
		{
			try
			{
				// Lowest byte of LANUDR, written only when positive.
				if (SXS26new_iConfiguration.Instance.LANUDR > 0)
				{
					byte[] lanUDRZ = BitConverter.GetBytes(SXS26new_iConfiguration.Instance.LANUDR);
					buffer[index] = lanUDRZ[0];
				}

				return true;
			}
			catch
			{ }

			return false;
		}

		private static bool GetLanZalUdrz(byte[] buffer, int index)
		{
			try
			{
				// Lowest byte of LANZALUDRZ, written only when positive.
				if (SXS26new_iConfiguration.Instance.LANZALUDRZ > 0)
				{
					byte[] lanZALUDRZ = BitConverter.GetBytes(SXS26new_iConfiguration.Instance.LANZALUDRZ);
					buffer[index] = lanZALUDRZ[0];
				}

				return true;
			}
			catch
			{ }

			return false;
		}

		private static bool GetGPRSZalUdrz(byte[] buffer, int index)
		{
			try
			{
				// Lowest byte of GPRSZALUDRZ, written only when positive.
				if (SXS26new_iConfiguration.Instance.GPRSZALUDRZ > 0)
				{
					byte[] gprsZALUDRZ = BitConverter.GetBytes(SXS26new_iConfiguration.Instance.GPRSZALUDRZ);
					buffer[index] = gprsZALUDRZ[0];
				}

				return true;
			}
			catch
			{ }

			return false;
		}

		private static bool GetSMSZalUdrz(byte[] buffer, int index)
		{
			try
			{
				// Lowest byte of SMSZALUDRZ, written only when positive.
				if (SXS26new_iConfiguration.Instance.SMSZALUDRZ > 0)
				{
					byte[] smsZALUDRZ = BitConverter.GetBytes(SXS26new_iConfiguration.Instance.SMSZALUDRZ);
					buffer[index] = smsZALUDRZ[0];
				}

				return true;
			}
			catch
			{ }

			return false;
		}

		private static bool GetLanZtrat(byte[] buffer, int index)
		{
			try
			{
				// Lowest byte of LANZTRATA, written only when positive.
				if (SXS26new_iConfiguration.Instance.LANZTRATA > 0)
				{
					byte[] lanZtratItm = BitConverter.GetBytes(SXS26new_iConfiguration.Instance.LANZTRATA);
					buffer[index] = lanZtratItm[0];
				}

				return true;
			}
			catch
			{ }

			return false;
		}

		/// <summary>
		/// For each contact, the digits '1', '2', '3' found in SelectedSMS become bits 0, 1, 2 of
		/// the byte at index + i; "13" gives "101", byte 5. Empty text, or text of four or more
		/// characters, writes nothing, and a contact count other than eight writes nothing while
		/// still returning true.
		/// </summary>
		private static bool GetSMSEvents(byte[] buffer, int index)
		{
			try
			{
				if (SXS26new_iConfiguration.Instance.Contacts.Count == 8)
				{
					StringBuilder strSMSEventsOut;

					for (int i = 0; i < SXS26new_iConfiguration.Instance.Contacts.Count; i++)
					{
						strSMSEventsOut = new StringBuilder();

						if (!string.IsNullOrEmpty(SXS26new_iConfiguration.Instance.Contacts[i].SelectedSMS) && SXS26new_iConfiguration.Instance.Contacts[i].SelectedSMS.Length < 4)
						{
							if (Shared.isExistCharInString(SXS26new_iConfiguration.Instance.Contacts[i].SelectedSMS, '1'))
							{ strSMSEventsOut.Insert(0, '1'); }
							else
							{ strSMSEventsOut.Insert(0, '0'); }

							if (Shared.isExistCharInString(SXS26new_iConfiguration.Instance.Contacts[i].SelectedSMS, '2'))
							{ strSMSEventsOut.Insert(0, '1'); }
							else
							{ strSMSEventsOut.Insert(0, '0'); }

							if (Shared.isExistCharInString(SXS26new_iConfiguration.Instance.Contacts[i].SelectedSMS, '3'))
							{ strSMSEventsOut.Insert(0, '1'); }
							else
							{ strSMSEventsOut.Insert(0, '0'); }
						}

						if (!string.IsNullOrEmpty(strSMSEventsOut.ToString()))
						{
							byte b = Convert.ToByte(strSMSEventsOut.ToString(), 2);
							buffer[index + i] = b;
						}
					}
				}

				return true;
			}
			catch
			{ }

			return false;
		}

		/// <summary>
		/// Digits '1'..'6' in SelectedInputs become bits 0..5 of each contact's byte; text of seven
		/// or more characters writes nothing for that contact.
		/// </summary>
		private static bool GetSMSInputs(byte[] buffer, int index)
		{
			try
			{
				if (SXS26new_iConfiguration.Instance.Contacts.Count == 8)
				{
					StringBuilder strSMSInputsOut;

					for (int i = 0; i < SXS26new_iConfiguration.Instance.Contacts.Count; i++)
					{
						strSMSInputsOut = new StringBuilder();
						

						if (!string.IsNullOrEmpty(SXS26new_iConfiguration.Instance.Contacts[i].SelectedInputs) && SXS26new_iConfiguration.Instance.Contacts[i].SelectedInputs.Length < 7)
						{
							if (Shared.isExistCharInString(SXS26new_iConfiguration.Instance.Contacts[i].SelectedInputs, '1'))
							{ strSMSInputsOut.Insert(0, '1'); }
							else
							{ strSMSInputsOut.Insert(0, '0'); }

							if (Shared.isExistCharInString(SXS26new_iConfiguration.Instance.Contacts[i].SelectedInputs, '2'))
							{ strSMSInputsOut.Insert(0, '1'); }
							else
							{ strSMSInputsOut.Insert(0, '0'); }

							if (Shared.isExistCharInString(SXS26new_iConfiguration.Instance.Contacts[i].SelectedInputs, '3'))
							{ strSMSInputsOut.Insert(0, '1'); }
							else
							{ strSMSInputsOut.Insert(0, '0'); }

							if (Shared.isExistCharInString(SXS26new_iConfiguration.Instance.Contacts[i].SelectedInputs, '4'))
							{ strSMSInputsOut.Insert(0, '1'); }
							else
							{ strSMSInputsOut.Insert(0, '0'); }

							if (Shared.isExistCharInString(SXS26new_iConfiguration.Instance.Contacts[i].SelectedInputs, '5'))
							{ strSMSInputsOut.Insert(0, '1'); }
							else
							{ strSMSInputsOut.Insert(0, '0'); }

							if (Shared.isExistCharInString(SXS26new_iConfiguration.Instance.Contacts[i].SelectedInputs, '6'))
							{ strSMSInputsOut.Insert(0, '1'); }
							else
							{ strSMSInputsOut.Insert(0, '0'); }
						}

						if (!string.IsNullOrEmpty(strSMSInputsOut.ToString()))
						{
							byte b = Convert.ToByte(strSMSInputsOut.ToString(), 2);
							buffer[index + i] = b;
						}
					}
				}

				return true;
			}
			catch
			{ }

			return false;
		}

		/// <summary>
		/// Digits '1'..'4' in SelectedInputsBalanced become bits 0..3; text of five or more
		/// characters writes nothing for that contact.
		/// </summary>
		private static bool GetSMSInputsBalanced(byte[] buffer, int index)
		{
			try
			{
				if (SXS26new_iConfiguration.Instance.Contacts.Count == 8)
				{
					StringBuilder strSMSInputsOut;

					for (int i = 0; i < SXS26new_iConfiguration.Instance.Contacts.Count; i++)
					{
						strSMSInputsOut = new StringBuilder();


						if (!string.IsNullOrEmpty(SXS26new_iConfiguration.Instance.Contacts[i].SelectedInputsBalanced) && SXS26new_iConfiguration.Instance.Contacts[i].SelectedInputsBalanced.Length < 5)
						{
							if (Shared.isExistCharInString(SXS26new_iConfiguration.Instance.Contacts[i].SelectedInputsBalanced, '1'))
							{ strSMSInputsOut.Insert(0, '1'); }
							else
							{ strSMSInputsOut.Insert(0, '0'); }

							if (Shared.isExistCharInString(SXS26new_iConfiguration.Instance.Contacts[i].SelectedInputsBalanced, '2'))
							{ strSMSInputsOut.Insert(0, '1'); }
							else
							{ strSMSInputsOut.Insert(0, '0'); }

							if (Shared.isExistCharInString(SXS26new_iConfiguration.Instance.Contacts[i].SelectedInputsBalanced, '3'))
							{ strSMSInputsOut.Insert(0, '1'); }
							else
							{ strSMSInputsOut.Insert(0, '0'); }

							if (Shared.isExistCharInString(SXS26new_iConfiguration.Instance.Contacts[i].SelectedInputsBalanced, '4'))
							{ strSMSInputsOut.Insert(0, '1'); }
							else
							{ strSMSInputsOut.Insert(0, '0'); }
						}

						if (!string.IsNullOrEmpty(strSMSInputsOut.ToString()))
						{
							byte b = Convert.ToByte(strSMSInputsOut.ToString(), 2);
							buffer[index + i] = b;
						}
					}
				}

				return true;
			}
			catch
			{ }

			return false;
		}

		/// <summary>
		/// Digits '1'..'8' in SelectedObjects become bits 0..7; "28" gives bits 1 and 7, byte 0x82,
		/// and text of nine or more characters writes nothing.
		/// </summary>
		private static bool GetSMSObjects(byte[] buffer, int index)
		{
			try
			{
				if (SXS26new_iConfiguration.Instance.Contacts.Count == 8)
				{
					StringBuilder strSMSInputsOut;

					for (int i = 0; i < SXS26new_iConfiguration.Instance.Contacts.Count; i++)
					{
						strSMSInputsOut = new StringBuilder();


						if (!string.IsNullOrEmpty(SXS26new_iConfiguration.Instance.Contacts[i].SelectedObjects) && SXS26new_iConfiguration.Instance.Contacts[i].SelectedObjects.Length < 9)
						{
							if (Shared.isExistCharInString(SXS26new_iConfiguration.Instance.Contacts[i].SelectedObjects, '1'))
							{ strSMSInputsOut.Insert(0, '1'); }
							else
							{ strSMSInputsOut.Insert(0, '0'); }

							if (Shared.isExistCharInString(SXS26new_iConfiguration.Instance.Contacts[i].SelectedObjects, '2'))
							{ strSMSInputsOut.Insert(0, '1'); }
							else
							{ strSMSInputsOut.Insert(0, '0'); }

							if (Shared.isExistCharInString(SXS26new_iConfiguration.Instance.Contacts[i].SelectedObjects, '3'))
							{ strSMSInputsOut.Insert(0, '1'); }
							else
							{ strSMSInputsOut.Insert(0, '0'); }

							if (Shared.isExistCharInString(SXS26new_iConfiguration.Instance.Contacts[i].SelectedObjects, '4'))
							{ strSMSInputsOut.Insert(0, '1'); }
							else
							{ strSMSInputsOut.Insert(0, '0'); }

							if (Shared.isExistCharInString(SXS26new_iConfiguration.Instance.Contacts[i].SelectedObjects, '5'))
							{ strSMSInputsOut.Insert(0, '1'); }
							else
							{ strSMSInputsOut.Insert(0, '0'); }

							if (Shared.isExistCharInString(SXS26new_iConfiguration.Instance.Contacts[i].SelectedObjects, '6'))
							{ strSMSInputsOut.Insert(0, '1'); }
							else
							{ strSMSInputsOut.Insert(0, '0'); }

							if (Shared.isExistCharInString(SXS26new_iConfiguration.Instance.Contacts[i].SelectedObjects, '7'))
							{ strSMSInputsOut.Insert(0, '1'); }
							else
							{ strSMSInputsOut.Insert(0, '0'); }

							if (Shared.isExistCharInString(SXS26new_iConfiguration.Instance.Contacts[i].SelectedObjects, '8'))
							{ strSMSInputsOut.Insert(0, '1'); }
							else
							{ strSMSInputsOut.Insert(0, '0'); }
						}

						if (!string.IsNullOrEmpty(strSMSInputsOut.ToString()))
						{
							byte b = Convert.ToByte(strSMSInputsOut.ToString(), 2);
							buffer[index + i] = b;
						}
					}
				}

				return true;
			}
			catch
			{ }

			return false;
		}

		//New
		private static bool GetCIDObj(byte[] buffer, int index, int poz)
		{
			try
			{
				byte[] cidObjItm = new byte[24];

				// Both CID and Name must be non-empty or the slot stays zero; the two are
				// filtered, joined CID first and encoded in code page 1250.
				if (!string.IsNullOrEmpty(SXS26new_iConfiguration.Instance.Objects[poz].Name) && !string.IsNullOrEmpty(SXS26new_iConfiguration.Instance.Objects[poz].CID))
				{
					byte[] objItem = System.Text.Encoding.GetEncoding(1250).GetBytes(Shared.ReplaceNonPrintableCharacters(SXS26new_iConfiguration.Instance.Objects[poz].CID, "")
						+ Shared.ReplaceNonPrintableCharacters(SXS26new_iConfiguration.Instance.Objects[poz].Name, ""));
					
					// The copy is cut at 24 bytes, so CID "1234" with a 25-character name gives 29
					// bytes of which only the first 24 reach the slot.
					Array.Copy(objItem, 0, buffer, index, Math.Min(objItem.Length, cidObjItm.Length));
				}

				return true;
			}
			catch
			{ }

			return false;
		}

		//New
		private static bool GetCIDCodes(byte[] buffer, int index, int poz)
		{
			try
			{
				byte[] cidCodeItm = new byte[14];

				// CID and Description must both be non-empty; they are joined CID first and
				// encoded for the 14-byte code slot.
				if (!string.IsNullOrEmpty(SXS26new_iConfiguration.Instance.Codes[poz].Description) && !string.IsNullOrEmpty(SXS26new_iConfiguration.Instance.Codes[poz].CID))
				{
					byte[] codeItm = System.Text.Encoding.GetEncoding(1250).GetBytes(Shared.ReplaceNonPrintableCharacters(SXS26new_iConfiguration.Instance.Codes[poz].CID, "") 
						+ Shared.ReplaceNonPrintableCharacters(SXS26new_iConfiguration.Instance.Codes[poz].Description, ""));
					
					codeItm.CopyTo(buffer, index);
				}

				return true;
			}
			catch
			{ }

			return false;
		}

		//New
		private static bool GetCIDZones(byte[] buffer, int index, int poz)
		{
			try
			{
				byte[] cidZoneItm = new byte[20];

				// The zone's description is filtered and encoded for its 20-byte slot; an empty
				// description leaves zeros.
				if (!string.IsNullOrEmpty(SXS26new_iConfiguration.Instance.Zones[poz].Description))
				{
					
					byte[] zoneitm = System.Text.Encoding.GetEncoding(1250).GetBytes(Shared.ReplaceNonPrintableCharacters(SXS26new_iConfiguration.Instance.Zones[poz].Description, ""));
					
					zoneitm.CopyTo(buffer, index);
				}

				return true;
			}
			catch
			{ }

			return false;
		}

		//New
		private static bool GetSendStav(byte[] buffer, int index)
		{
			try
			{
				// One SendState bit per contact, each inserted at the front so Contacts[0] is the
				// lowest bit; Contacts[0] and Contacts[2] give "00000101", byte 5. A count other
				// than eight writes nothing and still returns true.
				if (SXS26new_iConfiguration.Instance.Contacts.Count == 8)
				{
					StringBuilder strOutputOut = new StringBuilder();
					for (int i = 0; i < SXS26new_iConfiguration.Instance.Contacts.Count; i++)
					{
						if (SXS26new_iConfiguration.Instance.Contacts[i].SendState)
						{ strOutputOut.Insert(0, "1"); }
						else
						{ strOutputOut.Insert(0, "0"); }

					}

					if (!string.IsNullOrEmpty(strOutputOut.ToString()))
					{
						byte b = Convert.ToByte(strOutputOut.ToString(), 2);
						buffer[index] = b;
					}
				}

				return true;
			}
			catch
			{ }

			return false;
		}

		//V3.0.0
		private static bool GetTESTTLFLINE(byte[] buffer, int index)
		{
			try
			{
				// One byte, 1 for true and 0 for false, matching the parser's test for exactly 1.
				buffer[index] = SXS26new_iConfiguration.Instance.TESTTLFLINE ? (byte)0x01 : (byte)0x00;

				return true;
			}
			catch
			{ }

			return false;
		}
	}
}
