/*
 * Builds text fragments of the SXS26 configuration from the shared SXS26Configuration.Instance:
 * option flags and selected paths, the test setting, input and output settings, and the object,
 * zone, code and contact lists. Each static method reads the singleton when called and returns a
 * string without changing it. The list builders join entries with ";" when toFile is true and with
 * a line feed otherwise.
 */
namespace Miviro.UniConfig.Configs.SXS26
{
    public class ParserExtension
    {
        /// <summary>
        /// A single line feed character (code 10), used as the list separator when toFile is false.
        /// </summary>
        private static string lf = (char)10 + "";

        public static string GetModification()
        {
            // The string operand on the left makes each + a concatenation, so the flags are
            // appended as 1 or 0 digits. Backup2 comes before backup1, then main, then connection.
            // For example, EZS and CENTRAL true, CRYPTED false, backups 2 and 1, main 0 and
            // connection 3 give "81012103".
            return "8" + (SXS26Configuration.Instance.EZS ? 1 : 0) + (SXS26Configuration.Instance.CRYPTED ? 1 : 0) + (SXS26Configuration.Instance.CENTRAL ? 1 : 0) + SXS26Configuration.Instance.SelectedPathBackup2.ToString() + SXS26Configuration.Instance.SelectedPathBackup1.ToString() + SXS26Configuration.Instance.SelectedPathMain.ToString() + SXS26Configuration.Instance.SelectedConnection.ToString();
        }

        public static string GetTest()
        {
            var test = string.Empty;
            // When NOSENDINFO is set, "#" is put in front of the TEST value.
            if (SXS26Configuration.Instance.NOSENDINFO)
            {
                test += "#";
            }

            test += SXS26Configuration.Instance.TEST.ToString();

            return test;
        }

        /// <summary>
        /// A ProgramOutput other than 0, 1 or 2 adds nothing after the first comma. For example,
        /// state 1, output 2, delay 5/10, TimeType 1 and Log true give "1,PGM2,5,10,M,1". A
        /// TimeType other than 0 or 1 leaves out the unit and its comma.
        /// </summary>
        public static string GetDin(Inputs input, Delay delay)
        {
            var Din = string.Empty;
            Din += input.State.ToString() + ",";

            if (input.ProgramOutput == 0)
            {
                Din += "0";
            }
            else if (input.ProgramOutput == 1)
            {
                Din += "PGM1";
            }
            else if (input.ProgramOutput == 2)
            {
                Din += "PGM2";
            }

            if (delay != null)
            {
                Din += ",";

                Din += delay.Activate.ToString() + ",";
                Din += delay.Deactivate.ToString() + ",";

                if (delay.TimeType == 0)
                {
                    Din += "S,";
                }

                if (delay.TimeType == 1)
                {
                    Din += "M,";
                }

                if (delay.Log)
                {
                    Din += "1";
                }
                else
                {
                    Din += "0";
                }
            }

            return Din;
        }

        public static string GetOutput(Outputs output)
        {
            var Out = string.Empty;
            // Any State other than 0, 1 or 2 returns an empty string.
            if (output.State == 2)
            {
                Out = "1";
            }
            else if (output.State == 0)
            {
                Out = "#1";
            }
            else if (output.State == 1)
            {
                Out = "&1";
            }

            return Out;
        }

        public static string GetObjects(bool toFile)
        {
            var objects = string.Empty;

            for (int i = 0; i < SXS26Configuration.Instance.Objects.Count; i++)
            {
                objects += SXS26Configuration.Instance.Objects[i].CID + SXS26Configuration.Instance.Objects[i].Name;
                if (i < SXS26Configuration.Instance.Objects.Count - 1)
                {
                    objects += toFile ? ";" : lf;
                }
            }

            return objects;
        }

        public static string GetZones(bool toFile)
        {
            var zones = string.Empty;

            // Zone numbers start at 1 and are padded to two digits below 10. For example, a third
            // zone described as "Hall" gives "03Hall".
            for (int i = 1; i < SXS26Configuration.Instance.Zones.Count + 1; i++)
            {
                if (i < 10)
                {
                    zones += "0" + i.ToString();
                }
                else
                {
                    zones += i.ToString();
                }

                zones += SXS26Configuration.Instance.Zones[i - 1].Description;

                if (i < SXS26Configuration.Instance.Zones.Count)
                {
                    zones += toFile ? ";" : lf;
                }
            }

            return zones;
        }

        public static string GetCodes(bool toFile)
        {
            var codes = string.Empty;

            for (int i = 0; i < SXS26Configuration.Instance.Codes.Count; i++)
            {
                // Entries with an empty CID or description are skipped. The separator check uses
                // the index in the full list, so a written entry gets a separator whenever any
                // entry follows it, whether or not that entry is written.
                if (!string.IsNullOrEmpty(SXS26Configuration.Instance.Codes[i].CID) && !string.IsNullOrEmpty(SXS26Configuration.Instance.Codes[i].Description))
                {
                    codes += SXS26Configuration.Instance.Codes[i].CID + SXS26Configuration.Instance.Codes[i].Description;
                    if (i < SXS26Configuration.Instance.Codes.Count - 1)
                    {
                        codes += toFile ? ";" : lf;
                    }
                }
            }

            return codes;
        }

        public static string GetSendStav()
        {
            var sendStav = string.Empty;

            // Numbers of contacts with SendState set are joined with no separator, so contacts 1
            // and 3 give "13".
            for (int i = 0; i < SXS26Configuration.Instance.Contacts.Count; i++)
            {
                if (SXS26Configuration.Instance.Contacts[i].SendState)
                {
                    sendStav += SXS26Configuration.Instance.Contacts[i].Number.ToString();
                }
            }

            return sendStav;
        }
    }
}
