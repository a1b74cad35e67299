/*
 * Gathers the application's shared constants in one class: port and name defaults, text field
 * length limits, default maintenance intervals, string keys for configuration items and the file
 * header, and keys of XML data sources. Almost all values are strings, numbers included; only the
 * length limits and MaxCfgIndex are integers.
 */
using System;

namespace Miviro.UniConfig
{
    public class Constants
    {
        public const String SERIAL = "SERIAL";

        /// <summary>
        /// Integer limits per kind of text field, from 4 (TelInf) to 12 (PhoneNumber).
        /// </summary>
        public class ValidateTextBoxLenght
        {
            public const Int32 InputOrOutputName = 10;
            public const Int32 PhoneNumber = 12;
            public const Int32 PIN = 8;
            public const Int32 TelInf = 4;
            public const Int32 TransNumber = 5;
            public const Int32 Psw = 10;
        }
        public const string slc = "SELECT";
        /// <summary>
        /// The port number is kept as the string "1501", not as an integer.
        /// </summary>
        public const String PortPCO = "1501";

        public const String NameSXS26InDHCP = "SXS26";

        // Maintenance interval between messages for reset timer of actual and backup data transmission path
        public const String MaintenanceIntervalMessagesActualCommunicationLAN = "4";
        /// <summary>
        /// All defaults here are strings. The LAN, GPRS and SMS pairs give the actual value, then
        /// the backup value: 4 and 120 for LAN, 12 and 240 for GPRS, 0 and 0 for SMS.
        /// DelayingStartOfCommunication and DelayLostConnection sit between them with 0 and 4.
        /// </summary>
        public const String DelayingStartOfCommunication = "0";
        public const String MaintenanceIntervalMessagesBackupCommunicationLAN = "120";
        public const String DelayLostConnection = "4";
        public const String MaintenanceIntervalMessagesActualCommunicationGPRS = "12";
        public const String MaintenanceIntervalMessagesBackupCommunicationGPRS = "240";
        public const String MaintenanceIntervalMessagesActualCommunicationSMS = "0";
        public const String MaintenanceIntervalMessagesBackupCommunicationSMS = "0";
        public const string snPse = "W62DXNJV";  


        // - hlavička souboru
        public const string VERZE = "VERZE";
        /// <summary>
        /// Each of these keys has its own name as its value, for example HESLO is "HESLO", except
        /// snLBo.
        /// </summary>
        public const string MODIFIKACE = "MODIFIKACE";
        public const string HESLO = "HESLO";
        public const string PIN = "PIN";
        public const string MACADDRESS = "MACADDRESS";
        public const string USEINTERNALMAC = "USEINTERNALMAC";
        public const string LANIPNET = "LANIPNET";
        public const string LANPORTNET = "LANPORTNET";
        public const string LANDHCP = "LANDHCP";
        public const string LANIPPCO = "LANIPPCO";
        public const string snLBo = "W77323Y2";
        public const string LANPORTPCO = "LANPORTPCO";
        public const string LANUDR = "LANUDR";
        public const string LANGATE = "LANGATE";
        public const string LANWAIT = "LANWAIT";
        public const string LANZALUDRZ = "LANZALUDRZ";
        public const string IDCISLO = "IDCISLO";
        public const string LANNETMASK = "LANNETMASK";


        /// <summary>
        /// The LAN, GPRS and SMS item keys continue in the same form, with the value equal to the
        /// name.
        /// </summary>
        public const string LANZTRATA = "LANZTRATA";
        public const string APN = "APN";
        public const string IPADR1 = "IPADR1";
        public const string OBJEKT1 = "OBJEKT1";
        public const string UDRZ = "UDRZ";
        public const string UDRO = "UDRO";
        public const string GPRSZALUDRZ = "GPRSZALUDRZ";

        public const string CISLO1 = "CISLO1";
        public const string SIT1 = "SIT1";
        public const string ADRESA1 = "ADRESA1";
        public const string TEST = "TEST";
              
        public const string SMSZALUDRZ = "SMSZALUDRZ";

        // Input Trigger Level
        public const string snPse2 = "0026_B728_2B22_4005.";
        /// <summary>
        /// There are five +DIN keys for trigger level but only four +DINnB keys for direction, so
        /// input 5 has no direction key. These keys, like the output ones, begin with "+", unlike
        /// the other keys.
        /// </summary>
        public const string DIN1 = "+DIN1";
        public const string DIN2 = "+DIN2";
        public const string DIN3 = "+DIN3";
        public const string DIN4 = "+DIN4";
        public const string DIN5 = "+DIN5";
        // Input Direction
        public const string DIN1B = "+DIN1B";
        public const string DIN2B = "+DIN2B";
        public const string DIN3B = "+DIN3B";
        public const string DIN4B = "+DIN4B";
        // Output Polarity
        public const string VYSTUP1 = "+VYSTUP1";
        public const string VYSTUP2 = "+VYSTUP2";

        public const string PAPPRJM = "PAPPRJM";
        public const string PAPHESL = "PAPHESL";

        /// <summary>
        /// CISLO1 above and CISLO2 to CISLO9 here give nine numbered keys.
        /// </summary>
        public const string CISLO2 = "CISLO2";
        public const string CISLO3 = "CISLO3";
        public const string CISLO4 = "CISLO4";
        public const string CISLO5 = "CISLO5";
        public const string CISLO6 = "CISLO6";
        public const string CISLO7 = "CISLO7";
        public const string CISLO8 = "CISLO8";
        public const string CISLO9 = "CISLO9";

        public const string C1S = "C1S";
        public const string C1I = "C1I";
        public const string C1O = "C1O";


        public const string C2S = "C2S";
        public const string C2I = "C2I";
        public const string C2O = "C2O";


        public const string C3S = "C3S";
        public const string C3I = "C3I";
        public const string C3O = "C3O";


        public const string C4S = "C4S";
        public const string C4I = "C4I";
        public const string C4O = "C4O";


        public const string C5S = "C5S";
        public const string C5I = "C5I";
        public const string C5O = "C5O";


        public const string C6S = "C6S";
        public const string C6I = "C6I";
        public const string C6O = "C6O";


        public const string C7S = "C7S";
        public const string C7I = "C7I";
        public const string C7O = "C7O";


        public const string C8S = "C8S";
        public const string C8I = "C8I";
        public const string C8O = "C8O";



        public const string snKoJ = "SBY58WVA";
        public const string snPap = "W61S7PHL";
        public const string snPap2 = "YKC3Q32956 3";


        public const string CIDOBJ = "CIDOBJ";
        public const string CIDZONE = "CIDZONE";
        public const string CIDTAB = "CIDTAB";
        public const string SENDSTAV = "SENDSTAV";                
        /// <summary>
        /// Unlike its neighbours, the constant name differs from its value: Attempts holds
        /// "POKUSY".
        /// </summary>
        public const string Attempts = "POKUSY";

        public const string snMja = "S4Y03787";        
        

        public const string fr = "FROM";
        // value of hash xml datasource 
        public const string PGMInputs = "PGMInputs";
        public const string PGMInputsBalanced = "PGMInputsBalanced";
        public const string ContinualInputs = "ContinualInputs";
        public const string ContinualInputsBalanced = "ContinualInputsBalanced";
        public const string DefaultInput = "DefaultInput";
        public const string PGMOutputs = "PGMOutputs";
        public const string SMSEvents = "SMSEvents";
        public const string SMSInputs = "SMSInputs";
        public const string SMSInputsBalanced = "SMSInputsBalanced";
        public const string SMSObjects = "SMSObjects";
        public const string CIDObjects = "CIDObjects";
        public const string CIDCodes = "CIDCodes";
        public const string CIDZones = "CIDZones";

        public const String snVSo = "W772YQJ4";
        public const String snVSo2 = "Z9A5XPW0";
        public const String NoSendInfo = "NoSendInfo";

        public const string Media = "PhysicalMedia";
        public const string DelayInput2 = "DelayInput2";
        public const string DelayInput3 = "DelayInput3";
        public const string snMja2 = "WD-WCAD16390770";
        public const string Win32 = "Win32_";

        /// <summary>
        /// STX23A LAN
        /// </summary>
        public const string EnabledInputsBalanced = "EnabledInputsBalanced";        
        // KAM - key managed output 
        public const string OutputsManaged = "OutputsManaged";
        public const string TESTTLFLINE = "TESTTLFLINE";
        /// <summary>
        /// SERIALNUM's value is "PRODUCT_NUMBER", not its own name.
        /// </summary>
        public const string SERIALNUM = "PRODUCT_NUMBER";

        // Maximální počet konfigurací
        public const int MaxCfgIndex = 1000;
    }
}
