/*
 * Builds text fragments from the JANUSConfiguration singleton, reading Instance afresh in each
 * method and keeping no state of its own. The objects, zones and codes methods end every entry
 * with ";" and return an empty string for an empty list.
 */
using Miviro.UniConfig.Configs.JANUS;

namespace Miviro.UniConfig.Configs.JANUS {
    public class ParserExtension {


        /// <summary>
        /// The order is fixed: "9", then the EZS, CRYPTED and CENTRAL flags as "1" or "0", then
        /// backup 2, backup 1, the main path and the connection as their ToString text. For
        /// example, with EZS and CENTRAL set and CRYPTED clear, the text starts "9101".
        /// </summary>
        public static string GetModification() {
            return "9" +
                (JANUSConfiguration.Instance.EZS ? "1" : "0") +
                (JANUSConfiguration.Instance.CRYPTED ? "1" : "0") +
                (JANUSConfiguration.Instance.CENTRAL ? "1" : "0") +
                JANUSConfiguration.Instance.SelectedPathBackup2.ToString() +
                JANUSConfiguration.Instance.SelectedPathBackup1.ToString() +
                JANUSConfiguration.Instance.SelectedPathMain.ToString() +
                JANUSConfiguration.Instance.SelectedConnection.ToString();
        }

        public static string GetTest() {
            string test = string.Empty;
            // A "#" prefix marks NOSENDINFO. For example, when TEST's text is "5", the result is
            // "#5".
            if (JANUSConfiguration.Instance.NOSENDINFO)
                test += "#";
            test += (JANUSConfiguration.Instance.TEST).ToString();
            return test;
        }

        /// <summary>
        /// Produces the state text, a comma, then "0", "PGM1" or "PGM2" for program output 0, 1 or
        /// 2. Any other output value leaves just the state and the comma.
        /// </summary>
        public static string GetDin(Configs.JANUS.Inputs input) {

            string textDin = string.Empty;
            textDin += input.State.ToString() + ",";
            if (input.ProgramOutput == 0)
                textDin += "0";
            else if (input.ProgramOutput == 1)
                textDin += "PGM1";
            else if (input.ProgramOutput == 2)
                textDin += "PGM2";

            return textDin;

        }

        /// <summary>
        /// Maps state 2 to "1", 0 to "#1" and 1 to "&amp;1". Any other state yields an empty
        /// string.
        /// </summary>
        public static string GetOutput(Configs.JANUS.Outputs output) {

            string textOutput = string.Empty;
            if (output.State == 2)
                textOutput = "1";
            else if (output.State == 0)
                textOutput = "#1";
            else if (output.State == 1)
                textOutput = "&1";

            return textOutput;
        }

        public static string GetObjects() {
            string textObjects = string.Empty;
            for (int i = 0; i < JANUSConfiguration.Instance.Objects.Count; i++) {
                textObjects += JANUSConfiguration.Instance.Objects[i].CID + JANUSConfiguration.Instance.Objects[i].Name +";";
            }
            return textObjects;
        }

        public static string GetZones() {
            string textZones = string.Empty;
            // Numbers zones from 1 by list position, padded to two digits below 10, so three zones
            // give "01…;02…;03…;". A zone's Name is not written.
            for (int i = 1; i < JANUSConfiguration.Instance.Zones.Count+1; i++) {
                if (i < 10)
                    textZones += "0" + i.ToString();
                else
                    textZones += i.ToString();
                textZones += JANUSConfiguration.Instance.Zones[i - 1].Description + ";";
            }
            return textZones;
        }

        public static string GetCodes() {
            string textCodes = string.Empty;

            for (int i = 0; i < JANUSConfiguration.Instance.Codes.Count; i++) {
                // Entries with an empty CID or an empty description are skipped.
                if (!string.IsNullOrEmpty(JANUSConfiguration.Instance.Codes[i].CID) && !(string.IsNullOrEmpty(JANUSConfiguration.Instance.Codes[i].Description)))
                    textCodes += JANUSConfiguration.Instance.Codes[i].CID + JANUSConfiguration.Instance.Codes[i].Description + ";";
            }
            return textCodes;
        }

        public static string GetSendStav() {
            string sendStav=string.Empty;

            for (int i = 0; i < JANUSConfiguration.Instance.Contacts.Count; i++) {

                // Numbers are joined with no separator; for example, contacts 1 and 3 selected
                // give "13".
                if (JANUSConfiguration.Instance.Contacts[i].SendState)
                    sendStav += JANUSConfiguration.Instance.Contacts[i].Number.ToString();
            }

            return sendStav;
        }
    }
}
