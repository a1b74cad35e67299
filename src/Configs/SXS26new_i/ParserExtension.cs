/*
 * Builds the text fragments for the device from the shared SXS26new_iConfiguration instance. These
 * are a modification code, a test string, input and output settings, semicolon-terminated lists of
 * objects, zones and codes, and a concatenation of contact numbers. Every method is static and
 * reads the singleton at call time, so each result reflects the configuration as it stands when
 * called.
 */
namespace Miviro.UniConfig.Configs.SXS26new_i
{
    using System.Windows;

    public class ParserExtension
    {
        public static string GetModification()
        {
            // Starts with a literal 9, then one 1/0 digit each for EZS, CRYPTED and CENTRAL.
            // Backup 2, backup 1, the main path and the connection follow, appended as text. With
            // EZS true, CRYPTED false and CENTRAL true, the string starts 9101.
            return "9" + (SXS26new_iConfiguration.Instance.EZS ? "1" : "0")
                   + (SXS26new_iConfiguration.Instance.CRYPTED ? "1" : "0")
                   + (SXS26new_iConfiguration.Instance.CENTRAL ? "1" : "0")
                   + SXS26new_iConfiguration.Instance.SelectedPathBackup2
                   + SXS26new_iConfiguration.Instance.SelectedPathBackup1
                   + SXS26new_iConfiguration.Instance.SelectedPathMain
                   + SXS26new_iConfiguration.Instance.SelectedConnection;
        }

        public static string GetTest()
        {
            string test = string.Empty;
            // When NOSENDINFO is set the TEST value gets a leading #, so a TEST of 24 becomes #24.
            if (SXS26new_iConfiguration.Instance.NOSENDINFO)
            {
                test += "#";
            }

            test += SXS26new_iConfiguration.Instance.TEST;
            return test;
        }

        public static string GetDin(Inputs input)
        {
            string din = string.Empty;
            din += input.State + ",";

            // The state is followed by a comma, then 0, PGM1 or PGM2. Any other ProgramOutput
            // value leaves only the state and the comma, for example 1,.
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

        public static string GetOutput(Outputs output)
        {
            string enable = string.Empty;
            // State 2 maps to 1, 0 to #1 and 1 to &1; any other state returns an empty string.
            if (output.State == 2)
            {
                enable = "1";
            }
            else if (output.State == 0)
            {
                enable = "#1";
            }
            else if (output.State == 1)
            {
                enable = "&1";
            }

            return enable;
        }

        public static string GetObjects()
        {
            string objects = string.Empty;
            for (int i = 0; i < SXS26new_iConfiguration.Instance.Objects.Count; i++)
            {
                // Each entry is the CID immediately followed by the name with no separator, and
                // each entry ends with a semicolon.
                objects += SXS26new_iConfiguration.Instance.Objects[i].CID
                       + SXS26new_iConfiguration.Instance.Objects[i].Name + ";";
            }

            return objects;
        }

        public static string GetZones()
        {
            string zones = string.Empty;

            for (int i = 1; i < SXS26new_iConfiguration.Instance.Zones.Count + 1; i++)
            {
                // Zone numbers are 1-based and padded to two digits, so a third zone described
                // Hall yields 03Hall;.
                if (i < 10)
                {
                    zones += "0" + i;
                }
                else
                {
                    zones += i;
                }

                zones += SXS26new_iConfiguration.Instance.Zones[i - 1].Description + ";";
            }

            return zones;
        }

        public static string GetCodes()
        {
            string codes = string.Empty;

            for (int i = 0; i < SXS26new_iConfiguration.Instance.Codes.Count; i++)
            {
                // Codes whose CID or description is null or empty are skipped entirely.
                if (!string.IsNullOrEmpty(SXS26new_iConfiguration.Instance.Codes[i].CID)
                    && !string.IsNullOrEmpty(SXS26new_iConfiguration.Instance.Codes[i].Description))
                {
                    codes += SXS26new_iConfiguration.Instance.Codes[i].CID
                             + SXS26new_iConfiguration.Instance.Codes[i].Description + ";";
                }
            }

            return codes;
        }

        public static string GetSendStav()
        {
            string contacts = string.Empty;

            for (int i = 0; i < SXS26new_iConfiguration.Instance.Contacts.Count; i++)
            {
                // Numbers of contacts with SendState set are joined with no separator; with none
                // selected the result is empty.
                if (SXS26new_iConfiguration.Instance.Contacts[i].SendState)
                {
                    contacts += SXS26new_iConfiguration.Instance.Contacts[i].Number;
                }
            }

            return contacts;
        }
    }
}
