using static Miviro.UniConfig.Enums;

namespace Miviro.UniConfig.Configs.SXS26new
{
    public class ParserExtension
    {
        /// <summary>
        /// Получение строки для записи основного блока
        /// Getting a string to record the main block
        /// </summary>
        /// <returns></returns>
        public static string GetModification()
        {
            // Positional string: a fixed leading 9, three 0/1 flags (EZS, CRYPTED, CENTRAL), then
            // the paths in reverse order, Backup2 before Main, then the connection. Reordering
            // shifts every later position.
            string modification = "9"
                + (SXS26newConfiguration.Instance.EZS ? "1" : "0")
                + (SXS26newConfiguration.Instance.CRYPTED ? "1" : "0")
                + (SXS26newConfiguration.Instance.CENTRAL ? "1" : "0")
                + SXS26newConfiguration.Instance.SelectedPathBackup2.ToString()
                + SXS26newConfiguration.Instance.SelectedPathBackup1.ToString()
                + SXS26newConfiguration.Instance.SelectedPathMain.ToString()
                + SXS26newConfiguration.Instance.SelectedConnection.ToString();

            return modification;
        }

        /// <summary>
        /// Получение строки для записи тестового разрешения
        /// Getting a string of recorded test permission
        /// </summary>
        public static string GetTest()
        {
            string Test = string.Empty;
            // The # prefix is added only for NOSENDINFO; if TEST renders as 24 the result is
            // "#24", otherwise "24".
            if (SXS26newConfiguration.Instance.NOSENDINFO)
            {
                Test += "#";
            }

            Test += SXS26newConfiguration.Instance.TEST.ToString();

            return Test;
        }

        /// <summary>
        /// Получение строки для записи шлейфа
        /// Getting a string to write a loop
        /// </summary>
        public static string GetDin(Inputs input)
        {
            string din = string.Empty;

            // State, a comma, then the output: 0, PGM1 or PGM2. State 1 with ProgramOutput 2 gives
            // "1,PGM2"; any other ProgramOutput leaves only "1,".
            din += input.State.ToString() + ",";
            if (input.ProgramOutput == 0)
            {
                din += "0";
            }
            else if (input.ProgramOutput == 1)
            {
                din += "PGM1";
            }
            else if (input.ProgramOutput == 2)
            {
                din += "PGM2";
            }

            return din;
        }

        /// <summary>
        /// Получение строки для записи выхода
        /// Getting a string to write output
        /// </summary>
        public static string GetOutput(Outputs output)
        {
            string str = string.Empty;

            // State 2 maps to "1", 0 to "#1", 1 to "&1"; any other state yields an empty string.
            if (output.State == 2)
            {
                str = "1";
            }
            else if (output.State == 0)
            {
                str = "#1";
            }
            else if (output.State == 1)
            {
                str = "&1";
            }

            return str;
        }

        /// <summary>
        /// Получение строки для записи объектов
        /// Getting a string to post objects
        /// </summary>
        public static string GetObjects()
        {
            string names = string.Empty;

            for (int i = 0; i < SXS26newConfiguration.Instance.Objects.Count; i++)
            {
                // CID and Name are joined with no separator and each entry ends with ";", so "01"
                // and "Shop" give "01Shop;". An empty list gives "".
                names += SXS26newConfiguration.Instance.Objects[i].CID + SXS26newConfiguration.Instance.Objects[i].Name + ";";
            }

            return names;
        }

        /// <summary>
        /// Получение строки для записи зон
        /// Getting a string to write zone
        /// </summary>
        public static string GetZones()
        {
            string descr = string.Empty;

            // Zones are numbered from 1 by list position, padded to two digits below 10 (01…09,
            // then 10, 11). Only Description is written, not Name.
            for (int i = 1; i < SXS26newConfiguration.Instance.Zones.Count + 1; i++)
            {
                if (i < 10)
                {
                    descr += "0" + i.ToString();
                }
                else
                {
                    descr += i.ToString();
                }

                descr += SXS26newConfiguration.Instance.Zones[i - 1].Description + ";";
            }

            return descr;
        }

        /// <summary>
        /// Получение строки для записи кодов
        /// Getting a string to write codes
        /// </summary>
        public static string GetCodes()
        {
            string codes = string.Empty;

            for (int i = 0; i < SXS26newConfiguration.Instance.Codes.Count; i++)
            {
                // Entries with an empty CID or Description are dropped, so the output may list
                // fewer codes than the collection holds.
                if (!string.IsNullOrEmpty(SXS26newConfiguration.Instance.Codes[i].CID) && !string.IsNullOrEmpty(SXS26newConfiguration.Instance.Codes[i].Description))
                {
                    codes += SXS26newConfiguration.Instance.Codes[i].CID + SXS26newConfiguration.Instance.Codes[i].Description + ";";
                }
            }

            return codes;
        }

        /// <summary>
        /// Получение списка тел. номеров которым будут отсылаться смс
        /// Getting a list of the phone. numbers that will be sent sms
        /// </summary>
        public static string GetSendStav()
        {
            string sendState = string.Empty;
            for (int i = 0; i < SXS26newConfiguration.Instance.Contacts.Count; i++)
            {
                // Numbers of enabled contacts are concatenated with no separator, so contacts 1
                // and 3 give "13".
                if (SXS26newConfiguration.Instance.Contacts[i].SendState)
                {
                    sendState += SXS26newConfiguration.Instance.Contacts[i].Number.ToString();
                }
            }
            return sendState;
        }
    }
}
