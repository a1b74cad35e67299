/*
 * Holds the option sets of a device configuration program. Each enum is paired with a nested
 * static Info class whose GetInfo switch turns a member into its display text, taken from a
 * literal or from the Resources class. Most enums also have a builder that walks Enum.GetValues,
 * calls GetInfo for each value and returns a Dictionary from member to label, ready for key/value
 * binding. Several enums share member names but number them differently, so raw integers only
 * carry over where the values match. The baud-rate list is the only stored data, and
 * GetPriorBaudRate reads it by position.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel.Design.Serialization;
using Miviro.UniConfig.Properties;

namespace Miviro.UniConfig
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Reflection;
    using System.Linq;

    using Miviro.UniConfig.Properties;

    /// <summary>
    /// Every option type is a nested member of this one static class, so outside code names them as
    /// Enums.DeviceTypeEnum, Enums.ZonesTypesEnum and so on. Apart from SupportedBaudRates, nothing
    /// here keeps state between calls, and no method has to run before another.
    /// </summary>
    [Obfuscation(Feature = "apply to member * when method: virtualization", Exclude = false)]
    public static class Enums
    {
        #region DeviceTypeEnum

        /// <summary>
        /// Values run without gaps from 0 to 9, with unknown at 0. An uninitialised field of this
        /// type therefore reads as unknown. Any new member needs a case in DeviceTypeInfo.GetInfo,
        /// or GetDeviceTypeCollection throws.
        /// </summary>
        public enum DeviceTypeEnum
        {
            unknown = 0,
            STX20E = 1,
            STX23A = 2,
            STX23A_LAN = 3,
            STX23A_G2 = 4,
            SXS26 = 5,
            SXS26new_i = 6,
            SXS26new = 7,
            SXS26new_2x = 8,
            JANUS = 9
        }

        public static class DeviceTypeInfo
        {
            /// <summary>
            /// The switch is the only source of device labels. Cases are matched by value, so their
            /// order here does not matter.
            /// </summary>
            public static string GetInfo(DeviceTypeEnum deviceTypeEnum)
            {
                switch (deviceTypeEnum)
                {
                    case DeviceTypeEnum.unknown:
                        // unknown gets an empty string, not text, so the collection built from it
                        // holds a blank label for 0.
                        return "";
                    case DeviceTypeEnum.SXS26:
                        return "SXS26 (v. 1.x.x)";
                    case DeviceTypeEnum.SXS26new:
                        return "SXS26+ (v. 1.x.x)";
                    case DeviceTypeEnum.SXS26new_2x:
                        return "SXS26+ (v. 2.x.x)";
                    case DeviceTypeEnum.SXS26new_i:
                        return "SXS26i (v. 2.x.x)";
                    case DeviceTypeEnum.STX23A:
                        return "STX23A (původní - velká SIM)";
                    case DeviceTypeEnum.STX23A_LAN:
                        return "STX23A GPRS+LAN/RADIO";
                    case DeviceTypeEnum.STX20E:
                        return "STX20E";
                    case DeviceTypeEnum.JANUS:
                        return "JANUS 26.2";
                    case DeviceTypeEnum.STX23A_G2:
                        return "STX23A Gen2";
                    default:
                        // Reached only by a value with no named member, such as
                        // (DeviceTypeEnum)10. For such a value ToString returns the digits, so the
                        // exception message is "10".
                        throw new NotImplementedException(deviceTypeEnum.ToString());
                }
            }
        }

        /// <summary>
        /// DataObjectMethod(Select) marks the method as a select source for design-time data tools.
        /// It does not change what the method does at run time.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Select)]
        public static Dictionary<DeviceTypeEnum, string> GetDeviceTypeCollection()
        {
            var result = new Dictionary<DeviceTypeEnum, string>();
            // Enum.GetValues returns the members sorted by numeric value, not in declaration
            // order, so the loop adds keys from 0 to 9.
            foreach (DeviceTypeEnum deviceTypeEnum in (DeviceTypeEnum[])Enum.GetValues(typeof(DeviceTypeEnum)))
            {
                // Dictionary.Add throws on a duplicate key. That cannot happen here, because every
                // member has its own value. A new member without a GetInfo case makes GetInfo
                // throw on the first call.
                result.Add(deviceTypeEnum, DeviceTypeInfo.GetInfo(deviceTypeEnum));
            }
            return result;
        }
        #endregion DeviceTypeEnum

        #region ZonesTypesEnum
        /// <summary>
        /// Entries are in ascending order, and GetPriorBaudRate depends on that order. They are
        /// strings, so lookups need the exact text: "9600" is found, but "9600 " or "09600" is not.
        /// readonly fixes only the field reference; the list contents can still change.
        /// </summary>
        public static readonly List<string> SupportedBaudRates = new List<string> { "1200", "2400", "4800", "9600", "19200", "38400", "57600", "115200" };

        /// <summary>
        /// Member values do not follow zone count. The Enum.GetValues order is ZonesOnly, Zones127,
        /// Zones1023, Zones511, Zones255, Zones63, Zones32, Zones15, and the collection is filled
        /// in that order.
        /// </summary>
        public enum ZonesTypesEnum
        {
            ZonesOnly = 0,
            Zones127 = 1,
            Zones1023 = 2,
            Zones511 = 3,
            Zones255 = 4,
            Zones63 = 5,
            Zones32 = 6,
            Zones15 = 7
        }

        public static class ZonesTypesEnumInfo
        {
            /// <summary>
            /// In every split label, (first number + 1) × (second number + 1) equals 4096. For
            /// example, 127 / 31 gives 128 × 32, and 15 / 255 gives 16 × 256. The ZonesOnly label
            /// shows 4095, which is 4096 − 1.
            /// </summary>
            public static string GetInfo(ZonesTypesEnum type)
            {
                switch (type)
                {
                    case ZonesTypesEnum.ZonesOnly:
                        return "Pouze zóny (4095)";
                    case ZonesTypesEnum.Zones127:
                        return "127 zón / 31 prvků";
                    case ZonesTypesEnum.Zones1023:
                        return "1023 zón / 3 prvky";
                    case ZonesTypesEnum.Zones511:
                        return "511 zón / 7 prvků";
                    case ZonesTypesEnum.Zones255:
                        return "255 zón / 15 prvků";
                    case ZonesTypesEnum.Zones63:
                        return "63 zón / 63 prvků";
                    case ZonesTypesEnum.Zones32:
                        // Labels come only from this switch, so Zones32 is shown with this text,
                        // whose first number is 31.
                        return "31 zón / 127 prvků";
                    case ZonesTypesEnum.Zones15:
                        return "15 zón / 255 prvků";
                    default:
                        // Reached only by a value outside 0 to 7. The message carries the value's
                        // ToString text.
                        throw new NotImplementedException(type.ToString());
                }
            }
        }

        /// <summary>
        /// Returns eight entries keyed 0 to 7, in the numeric order given by Enum.GetValues.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Select)]
        public static Dictionary<ZonesTypesEnum, string> GetZonesTypesCollection()
        {
            var result = new Dictionary<ZonesTypesEnum, string>();
            foreach (ZonesTypesEnum type in (ZonesTypesEnum[])Enum.GetValues(typeof(ZonesTypesEnum)))
            {
                result.Add(type, ZonesTypesEnumInfo.GetInfo(type));
            }
            return result;
        }
        #endregion ZonesTypesEnum

        /// <summary>
        /// Steps one place back through SupportedBaudRates and wraps around at the start. For
        /// example, "9600" is at index 3 and yields index 2, "4800". "1200" is at index 0 and wraps
        /// to "115200".
        /// </summary>
        public static string GetPriorBaudRate(string baudRate)
        {
            // IndexOf uses default string equality, which is exact and ordinal. It returns -1 when
            // the text is absent, and also when baudRate is null.
            var i = SupportedBaudRates.IndexOf(baudRate);
            // The first entry has no predecessor, so index 0 is treated on its own and sent to the
            // last entry.
            if (i == 0)
            {
                // Count − 1 is 7 for the eight listed rates, which gives "115200". The code reads
                // the live count, so adding or removing entries moves the wrap target with it.
                return SupportedBaudRates[SupportedBaudRates.Count - 1];
            }
            // For any found index above 0 this is the previous rate. If the rate was not found, i
            // is -1, the index becomes -2, and the List indexer throws
            // ArgumentOutOfRangeException.
            return SupportedBaudRates[i - 1];
        }


        #region ConnectionEnum

        /// <summary>
        /// Three connection kinds numbered 0 to 2. ConnectionEnumNew repeats these numbers and adds
        /// one more.
        /// </summary>
        public enum ConnectionEnum
        {
            Inputs = 0,
            CID = 1,
            Tel42 = 2
        }

        public static class ConnectionEnumInfo
        {
            /// <summary>
            /// Labels come from the Resources class, not from literals. Inputs, CID and Tel42 use
            /// the same entries as in ConnectionEnumInfoNew, so editing one resource changes both
            /// lists.
            /// </summary>
            public static string GetInfo(ConnectionEnum type)
            {
                switch (type)
                {
                    case ConnectionEnum.Inputs:
                        return Resources.Inputs;
                    case ConnectionEnum.CID:
                        return Resources.CID;
                    case ConnectionEnum.Tel42:
                        return Resources.Tel42;
                    default:
                        throw new NotImplementedException(type.ToString());
                }
            }
        }

        /// <summary>
        /// Returns three entries keyed 0 to 2 in value order. It throws if ConnectionEnum gains a
        /// member without a case in ConnectionEnumInfo.GetInfo.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Select)]
        public static Dictionary<ConnectionEnum, string> GetConnectionTypesCollection()
        {
            var result = new Dictionary<ConnectionEnum, string>();
            foreach (ConnectionEnum type in (ConnectionEnum[])Enum.GetValues(typeof(ConnectionEnum)))
            {
                result.Add(type, ConnectionEnumInfo.GetInfo(type));
            }
            return result;
        }



        /// <summary>
        /// Keeps Inputs = 0, CID = 1 and Tel42 = 2 from ConnectionEnum, so an int stored from
        /// either enum names the same kind for 0 to 2. Serial = 3 exists only here. Cast to
        /// ConnectionEnum it has no name, and ConnectionEnumInfo.GetInfo throws on it.
        /// </summary>
        public enum ConnectionEnumNew
        {
            Inputs = 0,
            CID = 1,
            Tel42 = 2,
            Serial = 3
        }

        public static class ConnectionEnumInfoNew
        {
            /// <summary>
            /// Same mapping as ConnectionEnumInfo, plus Serial, which uses its own resource entry.
            /// </summary>
            public static string GetInfo(ConnectionEnumNew type)
            {
                switch (type)
                {
                    case ConnectionEnumNew.Inputs:
                        return Resources.Inputs;
                    case ConnectionEnumNew.CID:
                        return Resources.CID;
                    case ConnectionEnumNew.Tel42:
                        return Resources.Tel42;
                    case ConnectionEnumNew.Serial:
                        return Resources.Serial;
                    default:
                        throw new NotImplementedException(type.ToString());
                }
            }
        }

        /// <summary>
        /// Returns four entries keyed 0 to 3. The last one is Serial.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Select)]
        public static Dictionary<ConnectionEnumNew, string> GetConnectionTypesCollectionNew()
        {
            var result = new Dictionary<ConnectionEnumNew, string>();
            foreach (ConnectionEnumNew type in (ConnectionEnumNew[])Enum.GetValues(typeof(ConnectionEnumNew)))
            {
                result.Add(type, ConnectionEnumInfoNew.GetInfo(type));
            }
            return result;
        }



        #endregion

        #region InputTypeEnum

        /// <summary>
        /// Two input kinds, 0 and 1. Pot is 0, so a default-initialised value reads as Pot.
        /// </summary>
        public enum InputTypeEnum
        {
            Pot = 0,
            NonPot = 1
        }

        public static class InputTypeInfo
        {
            /// <summary>
            /// Both labels are Czech literals, so they do not change with Resources.
            /// </summary>
            public static string GetInfo(InputTypeEnum type)
            {
                switch (type)
                {
                    case InputTypeEnum.Pot:
                        return "Potenciálové";
                    case InputTypeEnum.NonPot:
                        return "Bezpotenciálové";
                    default:
                        throw new NotImplementedException(type.ToString());
                }
            }
        }

        /// <summary>
        /// Returns two entries, Pot first, because Enum.GetValues sorts by value.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Select)]
        public static Dictionary<InputTypeEnum, string> GetInputTypesCollection()
        {
            var result = new Dictionary<InputTypeEnum, string>();
            foreach (InputTypeEnum type in (InputTypeEnum[])Enum.GetValues(typeof(InputTypeEnum)))
            {
                result.Add(type, InputTypeInfo.GetInfo(type));
            }
            return result;
        }

        #endregion

        #region TlfFormatEnum

        /// <summary>
        /// The leading underscore is there because a C# identifier cannot start with a digit.
        /// ToString returns "_42", so display text must come from GetInfo.
        /// </summary>
        public enum TlfFormatEnum
        {
            _42 = 0,
            _43 = 1
        }

        public static class TlfFormatEnumInfo
        {
            /// <summary>
            /// Turns the underscored names into slash forms: _42 becomes "4/2" and _43 becomes
            /// "4/3".
            /// </summary>
            public static string GetInfo(TlfFormatEnum type)
            {
                switch (type)
                {
                    case TlfFormatEnum._42:
                        return "4/2";
                    case TlfFormatEnum._43:
                        return "4/3";
                    default:
                        throw new NotImplementedException(type.ToString());
                }
            }
        }

        /// <summary>
        /// Returns two entries keyed 0 and 1, in that order.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Select)]
        public static Dictionary<TlfFormatEnum, string> GetTlfFormatTypesCollection()
        {
            var result = new Dictionary<TlfFormatEnum, string>();
            foreach (TlfFormatEnum type in (TlfFormatEnum[])Enum.GetValues(typeof(TlfFormatEnum)))
            {
                result.Add(type, TlfFormatEnumInfo.GetInfo(type));
            }
            return result;
        }

        #endregion

        #region HandshakeEnum

        /// <summary>
        /// auto is 0, so a default-initialised value means automatic. The other two names start
        /// with an underscore because identifiers cannot start with a digit.
        /// </summary>
        public enum HandshakeEnum
        {
            auto = 0,
            _1400 = 1,
            _2300 = 2
        }

        public static class HandshakeEnumInfo
        {
            /// <summary>
            /// The numeric members get a " Hz" suffix. auto gets a Czech word literal.
            /// </summary>
            public static string GetInfo(HandshakeEnum type)
            {
                switch (type)
                {
                    case HandshakeEnum.auto:
                        return "automaticky";
                    case HandshakeEnum._1400:
                        return "1400 Hz";
                    case HandshakeEnum._2300:
                        return "2300 Hz";
                    default:
                        throw new NotImplementedException(type.ToString());
                }
            }
        }

        /// <summary>
        /// Returns three entries keyed 0 to 2, with auto first.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Select)]
        public static Dictionary<HandshakeEnum, string> GetHandshakeTypesCollection()
        {
            var result = new Dictionary<HandshakeEnum, string>();
            foreach (HandshakeEnum type in (HandshakeEnum[])Enum.GetValues(typeof(HandshakeEnum)))
            {
                result.Add(type, HandshakeEnumInfo.GetInfo(type));
            }
            return result;
        }

        #endregion

        #region TransmissionPathEnum

        /// <summary>
        /// General transmission paths: Unknown = 0, LAN = 1, GPRS = 2, SMS = 3. The JANUS and STX
        /// enums below reuse some of these names with different numbers.
        /// </summary>
        public enum TransmissionPathEnum
        {
            Unknown = 0,
            LAN = 1,
            GPRS = 2,
            SMS = 3
        }

        public static class TransmissionPathEnumInfo
        {
            /// <summary>
            /// Each label is a Resources entry. Resources.Unknown, LAN, GPRS and SMS are also used
            /// by the JANUS, STX, G2 and output-state lookups, so editing one entry changes every
            /// list that uses it.
            /// </summary>
            public static string GetInfo(TransmissionPathEnum type)
            {
                switch (type)
                {
                    case TransmissionPathEnum.Unknown:
                        return Resources.Unknown;
                    case TransmissionPathEnum.LAN:
                        return Resources.LAN;
                    case TransmissionPathEnum.GPRS:
                        return Resources.GPRS;
                    case TransmissionPathEnum.SMS:
                        return Resources.SMS;
                    default:
                        throw new NotImplementedException(type.ToString());
                }
            }
        }

        /// <summary>
        /// Returns four entries keyed 0 to 3 in value order.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Select)]
        public static Dictionary<TransmissionPathEnum, string> GetTransmissionPathTypesCollection()
        {
            var result = new Dictionary<TransmissionPathEnum, string>();
            foreach (TransmissionPathEnum type in (TransmissionPathEnum[])Enum.GetValues(typeof(TransmissionPathEnum)))
            {
                result.Add(type, TransmissionPathEnumInfo.GetInfo(type));
            }
            return result;
        }


        //JANUS
        public enum JANUSTransmissionPathEnum
        {
            /// <summary>
            /// Value 1 is skipped, while GPRS = 2 and SMS = 3 stay as in TransmissionPathEnum. An
            /// int therefore means the same path in both for 0, 2 and 3.
            /// (JANUSTransmissionPathEnum)1 has no name, and GetInfo throws on it.
            /// </summary>
            Unknown = 0,
            GPRS = 2,
            SMS = 3
        }

        public static class JANUSTransmissionPathEnumInfo
        {
            /// <summary>
            /// Handles only the three named values. There is no LAN case, to match the enum.
            /// </summary>
            public static string GetInfo(JANUSTransmissionPathEnum type)
            {
                switch (type)
                {
                    case JANUSTransmissionPathEnum.Unknown:
                        return Resources.Unknown;
                    case JANUSTransmissionPathEnum.GPRS:
                        return Resources.GPRS;
                    case JANUSTransmissionPathEnum.SMS:
                        return Resources.SMS;
                    default:
                        throw new NotImplementedException(type.ToString());
                }
            }
        }

        /// <summary>
        /// Returns three entries keyed 0, 2 and 3. Key 1 is absent because Enum.GetValues yields
        /// named values only.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Select)]
        public static Dictionary<JANUSTransmissionPathEnum, string> GetJANUSTransmissionPathTypesCollection()
        {
            var result = new Dictionary<JANUSTransmissionPathEnum, string>();
            foreach (JANUSTransmissionPathEnum type in (JANUSTransmissionPathEnum[])Enum.GetValues(typeof(JANUSTransmissionPathEnum)))
            {
                result.Add(type, JANUSTransmissionPathEnumInfo.GetInfo(type));
            }
            return result;
        }

        //STX
        public enum STXTransmissionPathEnum
        {
            /// <summary>
            /// Numbering differs from TransmissionPathEnum: here LAN is 2 and GPRS is 3, where
            /// there LAN is 1 and GPRS is 2. A raw 2 means LAN in this enum and GPRS in that one,
            /// so values cannot be cast across.
            /// </summary>
            Unknown = 0,
            SMR = 1,
            LAN = 2,
            GPRS = 3,
            SMRGPRS = 4
        }

        public static class STXTransmissionPathEnumInfo
        {
            /// <summary>
            /// Four members take their label from Resources. SMRGPRS takes a fixed literal, so it
            /// does not follow resource edits.
            /// </summary>
            public static string GetInfo(STXTransmissionPathEnum type)
            {
                switch (type)
                {
                    case STXTransmissionPathEnum.Unknown:
                        return Resources.Unknown;
                    case STXTransmissionPathEnum.SMR:
                        return Resources.SMR;
                    case STXTransmissionPathEnum.LAN:
                        return Resources.LAN;
                    case STXTransmissionPathEnum.GPRS:
                        return Resources.GPRS;
                    case STXTransmissionPathEnum.SMRGPRS:
                        return "Rádio + GPRS";
                    default:
                        throw new NotImplementedException(type.ToString());
                }
            }
        }

        /// <summary>
        /// Lists all five paths, keyed 0 to 4, with no filtering.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Select)]
        public static Dictionary<STXTransmissionPathEnum, string> GetSTXTransmissionPathTypesCollectionMain()
        {
            var result = new Dictionary<STXTransmissionPathEnum, string>();
            foreach (STXTransmissionPathEnum type in (STXTransmissionPathEnum[])Enum.GetValues(typeof(STXTransmissionPathEnum)))
            {
                result.Add(type, STXTransmissionPathEnumInfo.GetInfo(type));
            }
            return result;
        }

        /// <summary>
        /// Builds the same list as GetSTXTransmissionPathTypesCollectionMain but leaves out SMR and
        /// SMRGPRS. The result has three entries: Unknown (0), LAN (2) and GPRS (3).
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Select)]
        public static Dictionary<STXTransmissionPathEnum, string> GetSTXTransmissionPathTypesCollectionBck()
        {
            var result = new Dictionary<STXTransmissionPathEnum, string>();
            foreach (STXTransmissionPathEnum type in (STXTransmissionPathEnum[])Enum.GetValues(typeof(STXTransmissionPathEnum)))
            {
                // Both comparisons must fail for a value to be added. A new member is included by
                // default unless it is named here.
                if (type != STXTransmissionPathEnum.SMR && type != STXTransmissionPathEnum.SMRGPRS)
                {
                    result.Add(type, STXTransmissionPathEnumInfo.GetInfo(type));
                }
            }
            return result;
        }

        /// <summary>
        /// Numbering differs from STXTransmissionPathEnum: LAN is 3 here and 2 there, and 2 here is
        /// Mobile. Stored ints must be read with the matching enum.
        /// </summary>
        public enum STXTransmissionPathEnumG2
        {
            Unknown = 0,
            SMR = 1,
            Mobile = 2,
            LAN = 3
        }

        public static class STXTransmissionPathEnumG2Info
        {
            /// <summary>
            /// Unknown gets a Czech literal here rather than Resources.Unknown, so its text differs
            /// from the Unknown label in the other path lists. Mobile also uses a literal.
            /// </summary>
            public static string GetInfo(STXTransmissionPathEnumG2 type)
            {
                switch (type)
                {
                    case STXTransmissionPathEnumG2.Unknown:
                        return "Vypnuto";
                    case STXTransmissionPathEnumG2.SMR:
                        return Resources.SMR;
                    case STXTransmissionPathEnumG2.Mobile:
                        return "Mobilní";
                    case STXTransmissionPathEnumG2.LAN:
                        return Resources.LAN;
                    default:
                        throw new NotImplementedException(type.ToString());
                }
            }
        }

        /// <summary>
        /// Returns all four G2 paths keyed 0 to 3.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Select)]
        public static Dictionary<STXTransmissionPathEnumG2, string> GetSTXTransmissionPathTypesCollectionG2Main()
        {
            var result = new Dictionary<STXTransmissionPathEnumG2, string>();
            foreach (STXTransmissionPathEnumG2 type in (STXTransmissionPathEnumG2[])Enum.GetValues(typeof(STXTransmissionPathEnumG2)))
            {
                result.Add(type, STXTransmissionPathEnumG2Info.GetInfo(type));
            }
            return result;
        }

        /// <summary>
        /// Leaves out SMR only. The result is Unknown (0), Mobile (2) and LAN (3).
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Select)]
        public static Dictionary<STXTransmissionPathEnumG2, string> GetSTXTransmissionPathTypesCollectionG2Bck()
        {
            var result = new Dictionary<STXTransmissionPathEnumG2, string>();
            foreach (STXTransmissionPathEnumG2 type in (STXTransmissionPathEnumG2[])Enum.GetValues(typeof(STXTransmissionPathEnumG2)))
            {
                // Only this single value is filtered out. Every other current or future member
                // passes through to GetInfo.
                if (type != STXTransmissionPathEnumG2.SMR)
                {
                    result.Add(type, STXTransmissionPathEnumG2Info.GetInfo(type));
                }
            }
            return result;
        }

        /// <summary>
        /// Values 0 to 4. off is 0, so a default-initialised value is off. The last two names start
        /// with an underscore because identifiers cannot start with a digit.
        /// </summary>
        public enum STXMobileTxPathPriorityEnum
        {
            off = 0,
            only_2G = 1,
            only_4G = 2,
            _2G_4Gbck = 3,
            _4G_2Gbck = 4
        }

        public static class STXMobileTxPathPriorityEnumInfo
        {
            /// <summary>
            /// All five labels are Czech literals. off uses the same literal as the G2 Unknown path
            /// label.
            /// </summary>
            public static string GetInfo(STXMobileTxPathPriorityEnum type)
            {
                switch (type)
                {
                    case STXMobileTxPathPriorityEnum.off:
                        return "Vypnuto";
                    case STXMobileTxPathPriorityEnum.only_2G:
                        return "Pouze 2G";
                    case STXMobileTxPathPriorityEnum.only_4G:
                        return "Pouze 4G";
                    case STXMobileTxPathPriorityEnum._2G_4Gbck:
                        return "2G a 4G záložní";
                    case STXMobileTxPathPriorityEnum._4G_2Gbck:
                        return "4G a 2G záložní";
                    default:
                        throw new NotImplementedException(type.ToString());
                }
            }
        }

        /// <summary>
        /// Returns five entries keyed 0 to 4, with off first.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Select)]
        public static Dictionary<STXMobileTxPathPriorityEnum, string> GetSTXMobileTxPathPriorityCollection()
        {
            var result = new Dictionary<STXMobileTxPathPriorityEnum, string>();
            foreach (STXMobileTxPathPriorityEnum type in (STXMobileTxPathPriorityEnum[])Enum.GetValues(typeof(STXMobileTxPathPriorityEnum)))
            {
                result.Add(type, STXMobileTxPathPriorityEnumInfo.GetInfo(type));
            }
            return result;
        }

        #endregion

        #region ProgramOutputsEnum

        /// <summary>
        /// Unknown is 0, so a default-initialised value is Unknown. PGM1 and PGM2 are 1 and 2.
        /// </summary>
        public enum ProgramOutputsEnum
        {
            Unknown = 0,
            PGM1 = 1,
            PGM2 = 2
        }

        public static class ProgramOutputsEnumInfo
        {
            /// <summary>
            /// Unknown uses Resources.UnknownOutput, a separate entry from the Resources.Unknown
            /// used by the path lists, so the two texts can differ.
            /// </summary>
            public static string GetInfo(ProgramOutputsEnum type)
            {
                switch (type)
                {
                    case ProgramOutputsEnum.Unknown:
                        return Resources.UnknownOutput;
                    case ProgramOutputsEnum.PGM1:
                        return Resources.PGM1;
                    case ProgramOutputsEnum.PGM2:
                        return Resources.PGM2;
                    default:
                        throw new NotImplementedException(type.ToString());
                }
            }
        }

        /// <summary>
        /// Returns three entries keyed 0 to 2.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Select)]
        public static Dictionary<ProgramOutputsEnum, string> GetProgramOutputsTypesCollection()
        {
            var result = new Dictionary<ProgramOutputsEnum, string>();
            foreach (ProgramOutputsEnum type in (ProgramOutputsEnum[])Enum.GetValues(typeof(ProgramOutputsEnum)))
            {
                result.Add(type, ProgramOutputsEnumInfo.GetInfo(type));
            }
            return result;
        }

        #endregion

        #region OutputStateEnum

        /// <summary>
        /// Programmable is 0, so a default-initialised value is Programmable.
        /// </summary>
        public enum OutputStateEnum
        {
            Programmable = 0,
            Pulse = 1,
            SMS = 2
        }

        public static class OutputStateEnumInfo
        {
            /// <summary>
            /// Resources.SMS is the same entry that labels the SMS transmission path, so both lists
            /// always show the same word.
            /// </summary>
            public static string GetInfo(OutputStateEnum type)
            {
                switch (type)
                {
                    case OutputStateEnum.Programmable:
                        return Resources.Programmable;
                    case OutputStateEnum.Pulse:
                        return Resources.Pulse;
                    case OutputStateEnum.SMS:
                        return Resources.SMS;
                    default:
                        throw new NotImplementedException(type.ToString());
                }
            }
        }

        /// <summary>
        /// Returns three entries keyed 0 to 2.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Select)]
        public static Dictionary<OutputStateEnum, string> GetOutputStateTypesCollection()
        {
            var result = new Dictionary<OutputStateEnum, string>();
            foreach (OutputStateEnum type in (OutputStateEnum[])Enum.GetValues(typeof(OutputStateEnum)))
            {
                result.Add(type, OutputStateEnumInfo.GetInfo(type));
            }
            return result;
        }

        #endregion

        #region DelayTimeEnum

        /// <summary>
        /// Two time units, 0 and 1. Seconds is the default value.
        /// </summary>
        public enum DelayTimeEnum
        {
            Seconds = 0,
            Minutes = 1
        }

        public static class DelayTimeEnumInfo
        {
            /// <summary>
            /// Both labels come from Resources.
            /// </summary>
            public static string GetInfo(DelayTimeEnum type)
            {
                switch (type)
                {
                    case DelayTimeEnum.Seconds:
                        return Resources.Seconds;
                    case DelayTimeEnum.Minutes:
                        return Resources.Minutes;
                    default:
                        throw new NotImplementedException(type.ToString());
                }
            }
        }

        /// <summary>
        /// Returns two entries, Seconds first.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Select)]
        public static Dictionary<DelayTimeEnum, string> GetDelayTimeTypesCollection()
        {
            var result = new Dictionary<DelayTimeEnum, string>();
            foreach (DelayTimeEnum type in (DelayTimeEnum[])Enum.GetValues(typeof(DelayTimeEnum)))
            {
                result.Add(type, DelayTimeEnumInfo.GetInfo(type));
            }
            return result;
        }

        #endregion

        #region StateEnum

        /// <summary>
        /// Log1 is declared before Log0, but the values are explicit. Declaration order therefore
        /// has no effect, and Log0 stays 0.
        /// </summary>
        public enum StateEnum
        {
            Log1 = 1, Log0 = 0
        }

        public static class StateEnumInfo
        {
            /// <summary>
            /// Turns each state into the text of its numeric value, "0" or "1".
            /// </summary>
            public static string GetInfo(StateEnum type)
            {
                switch (type)
                {
                    case StateEnum.Log0:
                        return "0";
                    case StateEnum.Log1:
                        return "1";
                    default:
                        throw new NotImplementedException(type.ToString());
                }
            }
        }

        [DataObjectMethod(DataObjectMethodType.Select)]
        public static Dictionary<StateEnum, string> GetStateEnumTypesCollection()
        {
            var result = new Dictionary<StateEnum, string>();
            // Enum.GetValues sorts by value, so Log0 is added before Log1 even though it is
            // declared second.
            foreach (StateEnum type in (StateEnum[])Enum.GetValues(typeof(StateEnum)))
            {
                result.Add(type, StateEnumInfo.GetInfo(type));
            }
            return result;
        }

        #endregion

        #region FreqEnum
        /// <summary>
        /// unknown is 0, and f1 to f4 are 1 to 4. A default-initialised value is unknown.
        /// </summary>
        public enum FreqEnum
        {
            unknown = 0,
            f1 = 1,
            f2 = 2,
            f3 = 3,
            f4 = 4
        }

        public static class FreqEnumInfo
        {
            /// <summary>
            /// unknown gets a Czech literal. f1 to f4 return the text of their own number.
            /// </summary>
            public static string GetInfo(FreqEnum type)
            {
                switch (type)
                {
                    case FreqEnum.unknown:
                        return "nenastaveno";
                    case FreqEnum.f1:
                        return "1";
                    case FreqEnum.f2:
                        return "2";
                    case FreqEnum.f3:
                        return "3";
                    case FreqEnum.f4:
                        return "4";
                    default:
                        throw new NotImplementedException(type.ToString());
                }
            }
        }

        /// <summary>
        /// Returns five entries keyed 0 to 4, with the unset entry first.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Select)]
        public static Dictionary<FreqEnum, string> GetFreqEnumTypesCollection()
        {
            var result = new Dictionary<FreqEnum, string>();
            foreach (FreqEnum type in (FreqEnum[])Enum.GetValues(typeof(FreqEnum)))
            {
                result.Add(type, FreqEnumInfo.GetInfo(type));
            }
            return result;
        }

        /// <summary>
        /// Passive is 0, so a default-initialised value is Passive.
        /// </summary>
        public enum PhaseLockEnum
        {
            Passive = 0,
            Active = 1
        }

        public static class PhaseLockEnumInfo
        {
            /// <summary>
            /// Both labels are Czech literals.
            /// </summary>
            public static string GetInfo(PhaseLockEnum type)
            {
                switch (type)
                {
                    case PhaseLockEnum.Passive:
                        return "Pasivní";
                    case PhaseLockEnum.Active:
                        return "Aktivní";
                    default:
                        throw new NotImplementedException(type.ToString());
                }
            }
        }

        /// <summary>
        /// Returns two entries, Passive first.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Select)]
        public static Dictionary<PhaseLockEnum, string> GetPhaseLockEnumTypesCollection()
        {
            var result = new Dictionary<PhaseLockEnum, string>();
            foreach (PhaseLockEnum type in (PhaseLockEnum[])Enum.GetValues(typeof(PhaseLockEnum)))
            {
                result.Add(type, PhaseLockEnumInfo.GetInfo(type));
            }
            return result;
        }

        #endregion

        #region CIDMessage
        /// <summary>
        /// Three message kinds numbered 0 to 2.
        /// </summary>
        public enum CIDMessageEnum
        {
            ActivationInput = 0,
            DeaktivationInput = 1,
            CIDMessages = 2
        }

        public static class CIDMessageEnumInfo
        {
            /// <summary>
            /// All three labels come from Resources. Any other value throws.
            /// </summary>
            public static string GetInfo(CIDMessageEnum type)
            {
                switch (type)
                {
                    case CIDMessageEnum.ActivationInput:
                        return Resources.ActivationInput;
                    case CIDMessageEnum.DeaktivationInput:
                        return Resources.DeaktivationInput;
                    case CIDMessageEnum.CIDMessages:
                        return Resources.CIDMessages;
                    default:
                        throw new NotImplementedException(type.ToString());
                }
            }
        }
        #endregion

        #region RadioCommType
        /// <summary>
        /// FIRE is 0, so a default-initialised value is FIRE. EXTERN and INTERN are 1 and 2.
        /// </summary>
        public enum RadioCommTypeEnum
        {
            FIRE = 0,
            EXTERN = 1,
            INTERN = 2
        }

        public static class RadioCommTypeEnumInfo
        {
            /// <summary>
            /// Each label is a Czech literal with a time in parentheses. The time exists only in
            /// the text; no code here reads it.
            /// </summary>
            public static string GetInfo(RadioCommTypeEnum type)
            {
                switch (type)
                {
                    case RadioCommTypeEnum.FIRE:
                        return "Hasiči (3 min)";
                    case RadioCommTypeEnum.EXTERN:
                        return "Vnější (5 min.)";
                    case RadioCommTypeEnum.INTERN:
                        return "Vnitřní (17 min.)";
                    default:
                        throw new NotImplementedException(type.ToString());
                }
            }
        }
        #endregion
        #region GSMCommType
        /// <summary>
        /// NONE is 0. The two GPRS members are 2 and 3, with the backup one first.
        /// </summary>
        public enum GSMCommTypeEnum
        {
            NONE = 0,
            SMS = 1,
            GPRS_BCK = 2,
            GPRS_PRIM = 3
        }

        public static class GSMCommTypeEnumInfo
        {
            /// <summary>
            /// All four labels are Czech literals.
            /// </summary>
            public static string GetInfo(GSMCommTypeEnum type)
            {
                switch (type)
                {
                    case GSMCommTypeEnum.NONE:
                        return "Žádná";
                    case GSMCommTypeEnum.SMS:
                        return "Pouze SMS";
                    case GSMCommTypeEnum.GPRS_BCK:
                        return "GPRS záložní";
                    case GSMCommTypeEnum.GPRS_PRIM:
                        return "GPRS primární";
                    default:
                        throw new NotImplementedException(type.ToString());
                }
            }
        }
        #endregion
        #region SerCommType
        /// <summary>
        /// Values run without gaps from 0 to 35. SerCommTypeEnumNew and SerCommTypeEnumGen2 repeat
        /// these same 36 values and add 36 to 44.
        /// </summary>
        public enum SerCommTypeEnum
        {
            SER_KOM_NONE = 0,
            SER_KOM_TEST = 1,
            SER_KOM_ATIS = 2,
            SER_KOM_ESSER = 3,
            SER_KOM_FLEX_ES = 4,
            SER_KOM_BOSCH_FPA5000 = 5,
            SER_KOM_BOSCH_BZ500 = 6,
            SER_KOM_BOSCH_UEZ2000 = 7,
            SER_KOM_MHU110_111_I = 8,
            SER_KOM_MHU110_111_II = 9,
            SER_KOM_IFS7002 = 10,
            SER_KOM_SINTESO = 11,
            SER_KOM_DSC = 12,
            SER_KOM_MHU109 = 13,
            SER_KOM_SCHRACK_C = 14,
            SER_KOM_SCHRACK_OLD = 15,
            SER_KOM_ZETTLER_EXPERT = 16,
            SER_KOM_MCU211 = 17,
            SER_KOM_APOLLOF1 = 18,
            SER_KOM_EBL512 = 19,
            SER_KOM_DF6000 = 20,
            SER_KOM_ZETTLER = 21,
            SER_KOM_SECURITON = 22,
            SER_KOM_BC216 = 23,
            SER_KOM_MAXIMA = 24,
            SER_KOM_QUIDO = 25,
            SER_KOM_ZETTLER_EXP_OLD = 26,
            SER_KOM_NOTIFIER = 27,
            SER_KOM_FC501 = 28,
            SER_KOM_MHU116 = 29,
            SER_KOM_PROTEC = 30,
            SER_KOM_BC600 = 31,
            SER_KOM_MORLEY = 32,
            SER_KOM_X500PROTEC = 33,
            SER_KOM_ZET_EXP_6 = 34,
            SER_KOM_ESSER_NoL = 35
        }

        public static class SerCommTypeEnumInfo
        {
            /// <summary>
            /// Plain labels with no number prefix, unlike the New and Gen2 lookups. Any value above
            /// 35, for example one cast from SerCommTypeEnumNew, reaches default and throws.
            /// </summary>
            public static string GetInfo(SerCommTypeEnum type)
            {
                switch (type)
                {
                    // NONE is the only member with a Czech description instead of a protocol or
                    // panel name.
                    case SerCommTypeEnum.SER_KOM_NONE:
                        return "žádná sériová komunikace";
                    case SerCommTypeEnum.SER_KOM_TEST:
                        return "test sériového rozhraní";
                    case SerCommTypeEnum.SER_KOM_ATIS:
                        return "univerzální ATIS protokol";
                    case SerCommTypeEnum.SER_KOM_ESSER:
                        return "ESSER 800x";
                    case SerCommTypeEnum.SER_KOM_FLEX_ES:
                        return "ESSER Flex ES";
                    case SerCommTypeEnum.SER_KOM_BOSCH_FPA5000:
                        return "BOSCH FPA5000/1200";
                    case SerCommTypeEnum.SER_KOM_BOSCH_BZ500:
                        return "BOSCH BZ500";
                    case SerCommTypeEnum.SER_KOM_BOSCH_UEZ2000:
                        return "BOSCH UEZ2000";
                    case SerCommTypeEnum.SER_KOM_MHU110_111_I:
                        return "Lites MHU110/111  RS232";
                    case SerCommTypeEnum.SER_KOM_MHU110_111_II:
                        return "Lites MHU110/111  RS485";
                    case SerCommTypeEnum.SER_KOM_IFS7002:
                        return "UniPos IFS7002";
                    case SerCommTypeEnum.SER_KOM_SINTESO:
                        return "Siemens SINTESO";
                    case SerCommTypeEnum.SER_KOM_DSC:
                        return "DSC - AFD2000";
                    case SerCommTypeEnum.SER_KOM_MHU109:
                        return "Lites MHU109";
                    case SerCommTypeEnum.SER_KOM_SCHRACK_C:
                        return "Schrack Integral C 9600bps ZZK-X";
                    case SerCommTypeEnum.SER_KOM_SCHRACK_OLD:
                        return "Schrack Integral C 1200bps ZZK-P";
                    case SerCommTypeEnum.SER_KOM_ZETTLER_EXPERT:
                        return "Zettler Expert (Tyco)";
                    case SerCommTypeEnum.SER_KOM_MCU211:
                        return "MCU211 (Securiton)";
                    case SerCommTypeEnum.SER_KOM_APOLLOF1:
                        return "Apollo F1, F2";
                    case SerCommTypeEnum.SER_KOM_EBL512:
                        return "Panasonic EBL-512";
                    case SerCommTypeEnum.SER_KOM_DF6000:
                        return "Menvier DF6000";
                    case SerCommTypeEnum.SER_KOM_ZETTLER:
                        return "Zettler Loop500";
                    case SerCommTypeEnum.SER_KOM_SECURITON:
                        return "Securiton - protokol Schrack ISP";
                    case SerCommTypeEnum.SER_KOM_BC216:
                        return "Labor Strauss BC-216";
                    case SerCommTypeEnum.SER_KOM_MAXIMA:
                        return "Schrack BMZ Maxima";
                    case SerCommTypeEnum.SER_KOM_QUIDO:
                        return "Papouch Quido";
                    case SerCommTypeEnum.SER_KOM_ZETTLER_EXP_OLD:
                        return "Zettler Expert protokol < R4";
                    case SerCommTypeEnum.SER_KOM_NOTIFIER:
                        return "Notifier ID50,60,2000,3000";
                    case SerCommTypeEnum.SER_KOM_FC501:
                        return "DSC FireClass FC501";
                    case SerCommTypeEnum.SER_KOM_MHU116:
                        return "Lites MHU116";
                    case SerCommTypeEnum.SER_KOM_PROTEC:
                        return "Protec X400";
                    case SerCommTypeEnum.SER_KOM_BC600:
                        return "Labor Strauss BC600";
                    case SerCommTypeEnum.SER_KOM_MORLEY:
                        return "Morley";
                    case SerCommTypeEnum.SER_KOM_X500PROTEC:
                        return "Protec X500";
                    case SerCommTypeEnum.SER_KOM_ZET_EXP_6:
                        return "Zettler MX Speak6";
                    case SerCommTypeEnum.SER_KOM_ESSER_NoL:
                        return "ESSER 800x NoL";
                    default:
                        throw new NotImplementedException(type.ToString());
                }
            }
        }

        /// <summary>
        /// Returns four entries keyed 0 to 3, with NONE first.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Select)]
        public static Dictionary<GSMCommTypeEnum, string> GetGSMCommTypesCollection()
        {
            var result = new Dictionary<GSMCommTypeEnum, string>();
            foreach (GSMCommTypeEnum type in (GSMCommTypeEnum[])Enum.GetValues(typeof(GSMCommTypeEnum)))
            {
                result.Add(type, GSMCommTypeEnumInfo.GetInfo(type));
            }
            return result;
        }

        /// <summary>
        /// AntennaTypeEnum is declared further down in the class. C# allows a reference ahead of
        /// the declaration inside a type. The result has two entries, EXTERN (0) then INTERN (1).
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Select)]
        public static Dictionary<AntennaTypeEnum, string> GetAntennaTypesCollection()
        {
            var result = new Dictionary<AntennaTypeEnum, string>();
            foreach (AntennaTypeEnum type in (AntennaTypeEnum[])Enum.GetValues(typeof(AntennaTypeEnum)))
            {
                result.Add(type, AntennaTypeEnumInfo.GetInfo(type));
            }
            return result;
        }

        /// <summary>
        /// Returns three entries keyed 0 to 2, with FIRE first.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Select)]
        public static Dictionary<RadioCommTypeEnum, string> GetRadioCommTypesCollection()
        {
            var result = new Dictionary<RadioCommTypeEnum, string>();
            foreach (RadioCommTypeEnum type in (RadioCommTypeEnum[])Enum.GetValues(typeof(RadioCommTypeEnum)))
            {
                result.Add(type, RadioCommTypeEnumInfo.GetInfo(type));
            }
            return result;
        }

        /// <summary>
        /// Returns 36 entries keyed 0 to 35. It throws if SerCommTypeEnum gains a member without a
        /// case.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Select)]
        public static Dictionary<SerCommTypeEnum, string> GetSerCommTypesCollection()
        {
            var result = new Dictionary<SerCommTypeEnum, string>();
            foreach (SerCommTypeEnum type in (SerCommTypeEnum[])Enum.GetValues(typeof(SerCommTypeEnum)))
            {
                result.Add(type, SerCommTypeEnumInfo.GetInfo(type));
            }
            return result;
        }
        #endregion

        /// <summary>
        /// Only the first member has an explicit value. The rest take 1 to 7 in declaration order,
        /// so Start members are even and End members are odd: StartLoadingConfiguration is 4 and
        /// EndLoadingConfiguration is 5. Inserting a member in the middle renumbers every member
        /// after it.
        /// </summary>
        public enum StateConfigurationEnum
        {
            StartFlashingFirmware = 0,
            EndFlashingFirmware,
            StartFlashingConfiguration,
            EndFlashingConfiguration,
            StartLoadingConfiguration,
            EndLoadingConfiguration,
            StartLoadingVersionFw,
            EndLoadingVersionFw
        }

        /// <summary>
        /// Numbering starts at 1, so default(FlashingStatusEnum) is 0, which has no name; its
        /// ToString text is "0". PageIsOK is the only name that does not start with Error.
        /// </summary>
        public enum FlashingStatusEnum
        {
            PageIsOK = 1,
            ErrorPacketSum = 2,
            ErrorLenght = 3,
            ErrorSavingPage = 4,
            ErrorIsNotCorrectFlashMemory = 5,
            ErrorFirmwareSum = 6
        }
        #region SerCommTypeEnumNoL

        /// <summary>
        /// Members 0 to 35 match SerCommTypeEnum by name and value, and 36 to 44 are added. The
        /// trailing comma after the last member is allowed by C#.
        /// </summary>
        public enum SerCommTypeEnumNew
        {
            SER_KOM_NONE = 0,
            SER_KOM_TEST = 1,
            SER_KOM_ATIS = 2,
            SER_KOM_ESSER = 3,
            SER_KOM_FLEX_ES = 4,
            SER_KOM_BOSCH_FPA5000 = 5,
            SER_KOM_BOSCH_BZ500 = 6,
            SER_KOM_BOSCH_UEZ2000 = 7,
            SER_KOM_MHU110_111_I = 8,
            SER_KOM_MHU110_111_II = 9,
            SER_KOM_IFS7002 = 10,
            SER_KOM_SINTESO = 11,
            SER_KOM_DSC = 12,
            SER_KOM_MHU109 = 13,
            SER_KOM_SCHRACK_C = 14,
            SER_KOM_SCHRACK_OLD = 15,
            SER_KOM_ZETTLER_EXPERT = 16,
            SER_KOM_MCU211 = 17,
            SER_KOM_APOLLOF1 = 18,
            SER_KOM_EBL512 = 19,
            SER_KOM_DF6000 = 20,
            SER_KOM_ZETTLER = 21,
            SER_KOM_SECURITON = 22,
            SER_KOM_BC216 = 23,
            SER_KOM_MAXIMA = 24,
            SER_KOM_QUIDO = 25,
            SER_KOM_ZETTLER_EXP_OLD = 26,
            SER_KOM_NOTIFIER = 27,
            SER_KOM_FC501 = 28,
            SER_KOM_MHU116 = 29,
            SER_KOM_PROTEC = 30,
            SER_KOM_BC600 = 31,
            SER_KOM_MORLEY = 32,
            SER_KOM_X500PROTEC = 33,
            SER_KOM_ZET_EXP_6 = 34,
            SER_KOM_ESSER_NoL = 35,
            SER_KOM_SIEMENS_FC330A = 36,
            SER_KOM_ESSER_lic = 37,
            SER_KOM_ESSER_NoL_lic = 38,
            SER_KOM_BOSCH_multiaddress = 39,
            SER_KOM_C_TEC_CAST = 40,
            SER_KOM_SYNCRO_AS = 41,
            SER_KOM_ESSER_IQ8 = 42,
            SER_KOM_ESSER_IQ8_NoL = 43,
            SER_KOM_POLON_6000 = 44,
        }

        public static class SerCommTypeEnumInfoNew
        {
            /// <summary>
            /// Every label except NONE starts with the member's numeric value and a colon. For
            /// example, SER_KOM_ESSER = 3 gives "3: …". The prefix is typed by hand, so renumbering
            /// a member also means editing its label.
            /// </summary>
            public static string GetInfo(SerCommTypeEnumNew type)
            {
                switch (type)
                {
                    // NONE has no number prefix, so the label for 0 reads differently from the
                    // rest.
                    case SerCommTypeEnumNew.SER_KOM_NONE:
                        return "žádná sériová komunikace";
                    case SerCommTypeEnumNew.SER_KOM_TEST:
                        return "1: test sériového rozhraní";
                    case SerCommTypeEnumNew.SER_KOM_ATIS:
                        return "2: univerzální ATIS protokol";
                    case SerCommTypeEnumNew.SER_KOM_ESSER:
                        return "3: ESSER 800x";
                    case SerCommTypeEnumNew.SER_KOM_FLEX_ES:
                        return "4: ESSER Flex ES";
                    case SerCommTypeEnumNew.SER_KOM_BOSCH_FPA5000:
                        return "5: BOSCH FPA5000/1200";
                    case SerCommTypeEnumNew.SER_KOM_BOSCH_BZ500:
                        return "6: BOSCH BZ500";
                    case SerCommTypeEnumNew.SER_KOM_BOSCH_UEZ2000:
                        return "7: BOSCH UEZ2000";
                    case SerCommTypeEnumNew.SER_KOM_MHU110_111_I:
                        return "8: Lites MHU110/111  RS232";
                    case SerCommTypeEnumNew.SER_KOM_MHU110_111_II:
                        return "9: Lites MHU110/111  RS485";
                    case SerCommTypeEnumNew.SER_KOM_IFS7002:
                        return "10: UniPos IFS7002";
                    case SerCommTypeEnumNew.SER_KOM_SINTESO:
                        return "11: Siemens SINTESO";
                    case SerCommTypeEnumNew.SER_KOM_DSC:
                        return "12: DSC - AFD2000";
                    case SerCommTypeEnumNew.SER_KOM_MHU109:
                        return "13: Lites MHU109";
                    case SerCommTypeEnumNew.SER_KOM_SCHRACK_C:
                        return "14: Schrack Integral C 9600bps ZZK-X";
                    case SerCommTypeEnumNew.SER_KOM_SCHRACK_OLD:
                        return "15: Schrack Integral C 1200bps ZZK-P";
                    case SerCommTypeEnumNew.SER_KOM_ZETTLER_EXPERT:
                        return "16: Zettler Expert (Tyco)";
                    case SerCommTypeEnumNew.SER_KOM_MCU211:
                        return "17: MCU211 (Securiton)";
                    case SerCommTypeEnumNew.SER_KOM_APOLLOF1:
                        return "18: Apollo F1, F2";
                    case SerCommTypeEnumNew.SER_KOM_EBL512:
                        return "19: Panasonic EBL-512";
                    case SerCommTypeEnumNew.SER_KOM_DF6000:
                        return "20: Menvier DF6000";
                    case SerCommTypeEnumNew.SER_KOM_ZETTLER:
                        return "21: Zettler Loop500";
                    case SerCommTypeEnumNew.SER_KOM_SECURITON:
                        return "22: Securiton - protokol Schrack ISP";
                    case SerCommTypeEnumNew.SER_KOM_BC216:
                        return "23: Labor Strauss BC-216";
                    case SerCommTypeEnumNew.SER_KOM_MAXIMA:
                        return "24: Schrack BMZ Maxima";
                    case SerCommTypeEnumNew.SER_KOM_QUIDO:
                        return "25: Papouch Quido";
                    case SerCommTypeEnumNew.SER_KOM_ZETTLER_EXP_OLD:
                        return "26: Zettler Expert protokol < R4";
                    case SerCommTypeEnumNew.SER_KOM_NOTIFIER:
                        return "27: Notifier ID50,60,2000,3000";
                    case SerCommTypeEnumNew.SER_KOM_FC501:
                        return "28: DSC FireClass FC501";
                    case SerCommTypeEnumNew.SER_KOM_MHU116:
                        return "29: Lites MHU116";
                    case SerCommTypeEnumNew.SER_KOM_PROTEC:
                        return "30: Protec X400";
                    case SerCommTypeEnumNew.SER_KOM_BC600:
                        return "31: Labor Strauss BC600";
                    case SerCommTypeEnumNew.SER_KOM_MORLEY:
                        return "32: Morley";
                    case SerCommTypeEnumNew.SER_KOM_X500PROTEC:
                        return "33: Protec X500";
                    case SerCommTypeEnumNew.SER_KOM_ZET_EXP_6:
                        return "34: Zettler MX Speak6";
                    case SerCommTypeEnumNew.SER_KOM_ESSER_NoL:
                        return "35: ESSER 800x NoL";

                    // Cases from 36 onward exist only in the New and Gen2 lookups. Passing such a
                    // value, cast, to SerCommTypeEnumInfo.GetInfo throws.
                    case SerCommTypeEnumNew.SER_KOM_SIEMENS_FC330A:
                        return "36: Siemens FC330A (lic.)";
                    case SerCommTypeEnumNew.SER_KOM_ESSER_lic:
                        return "37: ESSER 800x (lic.)";
                    case SerCommTypeEnumNew.SER_KOM_ESSER_NoL_lic:
                        return "38: ESSER 800x NoL (lic.)";
                    case SerCommTypeEnumNew.SER_KOM_BOSCH_multiaddress:
                        return "39: BOSCH - více adres (lic.)";
                    case SerCommTypeEnumNew.SER_KOM_C_TEC_CAST:
                        return "40: C-TEC CAST";
                    case SerCommTypeEnumNew.SER_KOM_SYNCRO_AS:
                        return "41: Syncro AS (lic.)";
                    case SerCommTypeEnumNew.SER_KOM_ESSER_IQ8:
                        return "42: ESSER IQ8";
                    case SerCommTypeEnumNew.SER_KOM_ESSER_IQ8_NoL:
                        return "43: ESSER IQ8 NoL";
                    case SerCommTypeEnumNew.SER_KOM_POLON_6000:
                        return "44: POLON 6000";




                    default:
                        throw new NotImplementedException(type.ToString());
                }
            }
        }


        /// <summary>
        /// Returns 45 entries keyed 0 to 44.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Select)]
        public static Dictionary<SerCommTypeEnumNew, string> GetSerCommTypesCollectionNew()
        {
            var result = new Dictionary<SerCommTypeEnumNew, string>();
            foreach (SerCommTypeEnumNew type in (SerCommTypeEnumNew[])Enum.GetValues(typeof(SerCommTypeEnumNew)))
            {
                result.Add(type, SerCommTypeEnumInfoNew.GetInfo(type));
            }
            return result;
        }

        #endregion

        #region SerCommTypeEnumGen2

        /// <summary>
        /// Same names and values as SerCommTypeEnumNew, but a separate type. Converting between the
        /// two needs an int cast, which keeps the meaning because every value matches.
        /// </summary>
        public enum SerCommTypeEnumGen2
        {
            SER_KOM_NONE = 0,
            SER_KOM_TEST = 1,
            SER_KOM_ATIS = 2,
            SER_KOM_ESSER = 3,
            SER_KOM_FLEX_ES = 4,
            SER_KOM_BOSCH_FPA5000 = 5,
            SER_KOM_BOSCH_BZ500 = 6,
            SER_KOM_BOSCH_UEZ2000 = 7,
            SER_KOM_MHU110_111_I = 8,
            SER_KOM_MHU110_111_II = 9,
            SER_KOM_IFS7002 = 10,
            SER_KOM_SINTESO = 11,
            SER_KOM_DSC = 12,
            SER_KOM_MHU109 = 13,
            SER_KOM_SCHRACK_C = 14,
            SER_KOM_SCHRACK_OLD = 15,
            SER_KOM_ZETTLER_EXPERT = 16,
            SER_KOM_MCU211 = 17,
            SER_KOM_APOLLOF1 = 18,
            SER_KOM_EBL512 = 19,
            SER_KOM_DF6000 = 20,
            SER_KOM_ZETTLER = 21,
            SER_KOM_SECURITON = 22,
            SER_KOM_BC216 = 23,
            SER_KOM_MAXIMA = 24,
            SER_KOM_QUIDO = 25,
            SER_KOM_ZETTLER_EXP_OLD = 26,
            SER_KOM_NOTIFIER = 27,
            SER_KOM_FC501 = 28,
            SER_KOM_MHU116 = 29,
            SER_KOM_PROTEC = 30,
            SER_KOM_BC600 = 31,
            SER_KOM_MORLEY = 32,
            SER_KOM_X500PROTEC = 33,
            SER_KOM_ZET_EXP_6 = 34,
            SER_KOM_ESSER_NoL = 35,
            SER_KOM_SIEMENS_FC330A = 36,
            SER_KOM_ESSER_lic = 37,
            SER_KOM_ESSER_NoL_lic = 38,
            SER_KOM_BOSCH_multiaddress = 39,
            SER_KOM_C_TEC_CAST = 40,
            SER_KOM_SYNCRO_AS = 41,
            SER_KOM_ESSER_IQ8 = 42,
            SER_KOM_ESSER_IQ8_NoL = 43,
            SER_KOM_POLON_6000 = 44,
        }

        public static class SerCommTypeEnumInfoGen2
        {
            /// <summary>
            /// Has the same labels as SerCommTypeEnumInfoNew, case for case. A label change has to
            /// be made in both switches.
            /// </summary>
            public static string GetInfo(SerCommTypeEnumGen2 type)
            {
                switch (type)
                {
                    case SerCommTypeEnumGen2.SER_KOM_NONE:
                        return "žádná sériová komunikace";
                    case SerCommTypeEnumGen2.SER_KOM_TEST:
                        return "1: test sériového rozhraní";
                    case SerCommTypeEnumGen2.SER_KOM_ATIS:
                        return "2: univerzální ATIS protokol";
                    case SerCommTypeEnumGen2.SER_KOM_ESSER:
                        return "3: ESSER 800x";
                    case SerCommTypeEnumGen2.SER_KOM_FLEX_ES:
                        return "4: ESSER Flex ES";
                    case SerCommTypeEnumGen2.SER_KOM_BOSCH_FPA5000:
                        return "5: BOSCH FPA5000/1200";
                    case SerCommTypeEnumGen2.SER_KOM_BOSCH_BZ500:
                        return "6: BOSCH BZ500";
                    case SerCommTypeEnumGen2.SER_KOM_BOSCH_UEZ2000:
                        return "7: BOSCH UEZ2000";
                    case SerCommTypeEnumGen2.SER_KOM_MHU110_111_I:
                        return "8: Lites MHU110/111  RS232";
                    case SerCommTypeEnumGen2.SER_KOM_MHU110_111_II:
                        return "9: Lites MHU110/111  RS485";
                    case SerCommTypeEnumGen2.SER_KOM_IFS7002:
                        return "10: UniPos IFS7002";
                    case SerCommTypeEnumGen2.SER_KOM_SINTESO:
                        return "11: Siemens SINTESO";
                    case SerCommTypeEnumGen2.SER_KOM_DSC:
                        return "12: DSC - AFD2000";
                    case SerCommTypeEnumGen2.SER_KOM_MHU109:
                        return "13: Lites MHU109";
                    case SerCommTypeEnumGen2.SER_KOM_SCHRACK_C:
                        return "14: Schrack Integral C 9600bps ZZK-X";
                    case SerCommTypeEnumGen2.SER_KOM_SCHRACK_OLD:
                        return "15: Schrack Integral C 1200bps ZZK-P";
                    case SerCommTypeEnumGen2.SER_KOM_ZETTLER_EXPERT:
                        return "16: Zettler Expert (Tyco)";
                    case SerCommTypeEnumGen2.SER_KOM_MCU211:
                        return "17: MCU211 (Securiton)";
                    case SerCommTypeEnumGen2.SER_KOM_APOLLOF1:
                        return "18: Apollo F1, F2";
                    case SerCommTypeEnumGen2.SER_KOM_EBL512:
                        return "19: Panasonic EBL-512";
                    case SerCommTypeEnumGen2.SER_KOM_DF6000:
                        return "20: Menvier DF6000";
                    case SerCommTypeEnumGen2.SER_KOM_ZETTLER:
                        return "21: Zettler Loop500";
                    case SerCommTypeEnumGen2.SER_KOM_SECURITON:
                        return "22: Securiton - protokol Schrack ISP";
                    case SerCommTypeEnumGen2.SER_KOM_BC216:
                        return "23: Labor Strauss BC-216";
                    case SerCommTypeEnumGen2.SER_KOM_MAXIMA:
                        return "24: Schrack BMZ Maxima";
                    case SerCommTypeEnumGen2.SER_KOM_QUIDO:
                        return "25: Papouch Quido";
                    case SerCommTypeEnumGen2.SER_KOM_ZETTLER_EXP_OLD:
                        return "26: Zettler Expert protokol < R4";
                    case SerCommTypeEnumGen2.SER_KOM_NOTIFIER:
                        return "27: Notifier ID50,60,2000,3000";
                    case SerCommTypeEnumGen2.SER_KOM_FC501:
                        return "28: DSC FireClass FC501";
                    case SerCommTypeEnumGen2.SER_KOM_MHU116:
                        return "29: Lites MHU116";
                    case SerCommTypeEnumGen2.SER_KOM_PROTEC:
                        return "30: Protec X400";
                    case SerCommTypeEnumGen2.SER_KOM_BC600:
                        return "31: Labor Strauss BC600";
                    case SerCommTypeEnumGen2.SER_KOM_MORLEY:
                        return "32: Morley";
                    case SerCommTypeEnumGen2.SER_KOM_X500PROTEC:
                        return "33: Protec X500";
                    case SerCommTypeEnumGen2.SER_KOM_ZET_EXP_6:
                        return "34: Zettler MX Speak6";
                    case SerCommTypeEnumGen2.SER_KOM_ESSER_NoL:
                        return "35: ESSER 800x NoL";

                    case SerCommTypeEnumGen2.SER_KOM_SIEMENS_FC330A:
                        return "36: Siemens FC330A (lic.)";
                    case SerCommTypeEnumGen2.SER_KOM_ESSER_lic:
                        return "37: ESSER 800x (lic.)";
                    case SerCommTypeEnumGen2.SER_KOM_ESSER_NoL_lic:
                        return "38: ESSER 800x NoL (lic.)";
                    case SerCommTypeEnumGen2.SER_KOM_BOSCH_multiaddress:
                        return "39: BOSCH - více adres (lic.)";
                    case SerCommTypeEnumGen2.SER_KOM_C_TEC_CAST:
                        return "40: C-TEC CAST";
                    case SerCommTypeEnumGen2.SER_KOM_SYNCRO_AS:
                        return "41: Syncro AS (lic.)";
                    case SerCommTypeEnumGen2.SER_KOM_ESSER_IQ8:
                        return "42: ESSER IQ8";
                    case SerCommTypeEnumGen2.SER_KOM_ESSER_IQ8_NoL:
                        return "43: ESSER IQ8 NoL";
                    case SerCommTypeEnumGen2.SER_KOM_POLON_6000:
                        return "44: POLON 6000";



                    default:
                        throw new NotImplementedException(type.ToString());
                }
            }
        }

        /// <summary>
        /// Returns 45 entries keyed 0 to 44, identical in text to GetSerCommTypesCollectionNew.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Select)]
        public static Dictionary<SerCommTypeEnumGen2, string> GetSerCommTypesCollectionGen2()
        {
            var result = new Dictionary<SerCommTypeEnumGen2, string>();
            foreach (SerCommTypeEnumGen2 type in (SerCommTypeEnumGen2[])Enum.GetValues(typeof(SerCommTypeEnumGen2)))
            {
                result.Add(type, SerCommTypeEnumInfoGen2.GetInfo(type));
            }
            return result;
        }

        public enum SubnetMaskEnum
        {
            /// <summary>
            /// The Description texts match the GetInfo labels but are separate copies. GetInfo
            /// never reads the attribute, so a changed mask text has to be edited in both places.
            /// </summary>
            [Description("Výchozí dle třídy IP")]
            DefaultByClassIP = 0,
            [Description("255.255.255.252")]
            M255_255_255_252 = 2,
            [Description("255.255.255.248")]
            M255_255_255_248 = 3,
            [Description("255.255.255.240")]
            M255_255_255_240 = 4,
            [Description("255.255.255.224")]
            M255_255_255_224 = 5,
            [Description("255.255.255.192")]
            M255_255_255_192 = 6,
            [Description("255.255.255.128")]
            M255_255_255_128 = 7,
            [Description("255.255.255.0")]
            M255_255_255_0 = 8,
            [Description("255.255.254.0")]
            M255_255_254_0 = 9,
            [Description("255.255.252.0")]
            M255_255_252_0 = 10,
            [Description("255.255.248.0")]
            M255_255_248_0 = 11,
            [Description("255.255.240.0")]
            M255_255_240_0 = 12,
            [Description("255.255.224.0")]
            M255_255_224_0 = 13,
            [Description("255.255.192.0")]
            M255_255_192_0 = 14,
            [Description("255.255.128.0")]
            M255_255_128_0 = 15,
            [Description("255.255.0.0")]
            M255_255_0_0 = 16,
            [Description("255.254.0.0")]
            M255_254_0_0 = 17,
            [Description("255.252.0.0")]
            M255_252_0_0 = 18,
            [Description("255.248.0.0")]
            M255_248_0_0 = 19,
            [Description("255.240.0.0")]
            M255_240_0_0 = 20,
            [Description("255.224.0.0")]
            M255_224_0_0 = 21,
            [Description("255.192.0.0")]
            M255_192_0_0 = 22,
            [Description("255.128.0.0")]
            M255_128_0_0 = 23,
            [Description("255.0.0.0")]
            M255_0_0_0 = 24
        }

        public static class SubnetMaskEnumInfo
        {
            /// <summary>
            /// Returns the dotted mask as literal text. DefaultByClassIP returns the same Czech
            /// phrase as its Description.
            /// </summary>
            public static string GetInfo(SubnetMaskEnum type)
            {
                switch (type)
                {
                    case SubnetMaskEnum.DefaultByClassIP:
                        return "Výchozí dle třídy IP";
                    case SubnetMaskEnum.M255_255_255_252:
                        return "255.255.255.252";
                    case SubnetMaskEnum.M255_255_255_248:
                        return "255.255.255.248";
                    case SubnetMaskEnum.M255_255_255_240:
                        return "255.255.255.240";
                    case SubnetMaskEnum.M255_255_255_224:
                        return "255.255.255.224";
                    case SubnetMaskEnum.M255_255_255_192:
                        return "255.255.255.192";
                    case SubnetMaskEnum.M255_255_255_128:
                        return "255.255.255.128";
                    case SubnetMaskEnum.M255_255_255_0:
                        return "255.255.255.0";
                    case SubnetMaskEnum.M255_255_254_0:
                        return "255.255.254.0";
                    case SubnetMaskEnum.M255_255_252_0:
                        return "255.255.252.0";
                    case SubnetMaskEnum.M255_255_248_0:
                        return "255.255.248.0";
                    case SubnetMaskEnum.M255_255_240_0:
                        return "255.255.240.0";
                    case SubnetMaskEnum.M255_255_224_0:
                        return "255.255.224.0";
                    case SubnetMaskEnum.M255_255_192_0:
                        return "255.255.192.0";
                    case SubnetMaskEnum.M255_255_128_0:
                        return "255.255.128.0";
                    case SubnetMaskEnum.M255_255_0_0:
                        return "255.255.0.0";
                    case SubnetMaskEnum.M255_254_0_0:
                        return "255.254.0.0";
                    case SubnetMaskEnum.M255_252_0_0:
                        return "255.252.0.0";
                    case SubnetMaskEnum.M255_248_0_0:
                        return "255.248.0.0";
                    case SubnetMaskEnum.M255_240_0_0:
                        return "255.240.0.0";
                    case SubnetMaskEnum.M255_224_0_0:
                        return "255.224.0.0";
                    case SubnetMaskEnum.M255_192_0_0:
                        return "255.192.0.0";
                    case SubnetMaskEnum.M255_128_0_0:
                        return "255.128.0.0";
                    case SubnetMaskEnum.M255_0_0_0:
                        return "255.0.0.0";
                    default:
                        throw new NotImplementedException(type.ToString());
                }
            }
        }

        [DataObjectMethod(DataObjectMethodType.Select)]
        public static Dictionary<SubnetMaskEnum, string> GetSubnetMaskEnum()
        {
            var result = new Dictionary<SubnetMaskEnum, string>();
            foreach (SubnetMaskEnum type in (SubnetMaskEnum[])Enum.GetValues(typeof(SubnetMaskEnum)))
            {
                result.Add(type, SubnetMaskEnumInfo.GetInfo(type));
            }
            return result;
        }


        #endregion


        #region AntennaType
        /// <summary>
        /// EXTERN is 0, so a default-initialised value is EXTERN.
        /// </summary>
        public enum AntennaTypeEnum
        {
            EXTERN = 0,
            INTERN = 1
        }

        public static class AntennaTypeEnumInfo
        {
            /// <summary>
            /// Both labels are Czech literals. Any value other than 0 or 1 throws.
            /// </summary>
            public static string GetInfo(AntennaTypeEnum type)
            {
                switch (type)
                {
                    case AntennaTypeEnum.EXTERN:
                        return "Vnější";
                    case AntennaTypeEnum.INTERN:
                        return "Vnitřní";
                    default:
                        throw new NotImplementedException(type.ToString());
                }
            }
        }
        #endregion




    }
}
