/*
 * Static helpers that read the configuration singleton, or a given input or output, and render
 * pieces of the device configuration text. Each method builds one string by concatenation and
 * returns it. Empty collections or unset flags produce an empty string or a shorter result, never
 * null from the helpers themselves.
 */
namespace Miviro.UniConfig.Configs.SXS26new_2x
{
    public class ParserExtension
    {
        /// <summary>
        /// Starts with a fixed "9", then EZS, CRYPTED and CENTRAL as single 0 or 1 digits, then the
        /// second backup, first backup and main path and the connection, in that order. With EZS
        /// on, CRYPTED off and CENTRAL on, the prefix is "9101" before the path values.
        /// </summary>
        public static string GetModification()
        {
            string ConfigurationString = "9";

            ConfigurationString += SXS26new_2xConfiguration.Instance.EZS ? "1" : "0";
            ConfigurationString += SXS26new_2xConfiguration.Instance.CRYPTED ? "1" : "0";
            ConfigurationString += SXS26new_2xConfiguration.Instance.CENTRAL ? "1" : "0";
            ConfigurationString += SXS26new_2xConfiguration.Instance.SelectedPathBackup2;
            ConfigurationString += SXS26new_2xConfiguration.Instance.SelectedPathBackup1;
            ConfigurationString += SXS26new_2xConfiguration.Instance.SelectedPathMain;
            ConfigurationString += SXS26new_2xConfiguration.Instance.SelectedConnection;            

            return ConfigurationString;
        }

        public static string GetTest()
        {
            string testConfString = string.Empty;

            // NOSENDINFO is marked by a leading "#" before the TEST value.
            if(SXS26new_2xConfiguration.Instance.NOSENDINFO)
            {
                testConfString += "#";
            }

            testConfString += SXS26new_2xConfiguration.Instance.TEST;

            return testConfString;
        }

        /// <summary>
        /// Produces the state, a comma, then the program-output mapping: 0 gives "0", 1 gives
        /// "PGM1", 2 gives "PGM2". State 3 with output 1 yields "3,PGM1". Any other output value
        /// leaves just "3," with nothing after the comma.
        /// </summary>
        public static string GetDin(Inputs input)
        {
            string inputState = string.Empty;

            inputState += input.State.ToString() + ",";

            if(input.ProgramOutput == 0)
            {
                inputState += "0";
            }
            else if(input.ProgramOutput == 1)
            {
                inputState += "PGM1";
            }
            else if (input.ProgramOutput == 2)
            {
                inputState += "PGM2";
            }

            return inputState;
        }

        /// <summary>
        /// Maps SMS to "1", Programmable to "#1" and Pulse to "&amp;1"; any other state returns an
        /// empty string.
        /// </summary>
        public static string GetOutput(Outputs output)
        {
            string outputState = string.Empty;

            if (output.State == (int)Enums.OutputStateEnum.SMS)
            {
                outputState = "1";
            }
            else if (output.State == (int)Enums.OutputStateEnum.Programmable)
            {
                outputState = "#1";
            }
            else if (output.State == (int)Enums.OutputStateEnum.Pulse)
            {
                outputState = "&1";
            }

            return outputState;
        }

        public static string GetObjects()
        {
            string objConfString = string.Empty;

            for (int i = 0; i < SXS26new_2xConfiguration.Instance.Objects.Count; i++)
            {
                // CID and name are joined with no separator, and each entry ends in ";".
                objConfString += SXS26new_2xConfiguration.Instance.Objects[i].CID + SXS26new_2xConfiguration.Instance.Objects[i].Name + ";";
            }          

            return objConfString;
        }

        public static string GetZones()
        {
            string zonesConfString = string.Empty;

            // The loop runs 1-based so the number written is the zone position, padded to two
            // digits below 10. The third zone with description "Door" gives "03Door;". Positions
            // from 100 on come out with three digits.
            for (int i = 1; i < SXS26new_2xConfiguration.Instance.Zones.Count + 1; i++)
            {
                if (i < 10)
                {
                    zonesConfString += "0" + i;
                }
                else 
                {
                    zonesConfString += i;
                }

                zonesConfString += SXS26new_2xConfiguration.Instance.Zones[i-1].Description + ";";
            }            

            return zonesConfString;
        }

        public static string GetCodes()
        {
            string codesConfString = string.Empty;

            for (int i = 0; i < SXS26new_2xConfiguration.Instance.Codes.Count; i++)
            {
                // Codes missing either a CID or a description are skipped entirely, so half-filled
                // rows never reach the output.
                if (!string.IsNullOrEmpty(SXS26new_2xConfiguration.Instance.Codes[i].CID)
                    && !string.IsNullOrEmpty(SXS26new_2xConfiguration.Instance.Codes[i].Description))
                {
                    codesConfString += SXS26new_2xConfiguration.Instance.Codes[i].CID + SXS26new_2xConfiguration.Instance.Codes[i].Description + ";";
                }
            }      

            return codesConfString;
        }

        public static string GetSendStav()
        {
            string sendStavString = string.Empty;

            for (int i = 0; i < SXS26new_2xConfiguration.Instance.Contacts.Count; i++)
            {
                if(SXS26new_2xConfiguration.Instance.Contacts[i].SendState)
                {
                    // Numbers of contacts flagged SendState are appended back to back, with no
                    // separator between them.
                    sendStavString += SXS26new_2xConfiguration.Instance.Contacts[i].Number;
                }
            }

            return sendStavString;
        }
    }
}
