using System.Reflection;
using System.IO;
using System.Linq;
using System.Text;
using System;

namespace Miviro.UniConfig
{
    /// <summary>
    /// Resolves the data folder under CommonApplicationData. The result depends on the Radomnet
    /// flag and the system id, and is recomputed when they change.
    /// </summary>
    public static class DataDirectoryPath
    {
        private static string dataDirectoryPath;
        private static string defaultPath;

        // If app is started from Radomnet - true, otherwise false
        private static bool isRadomnetApp = false;

        // Used if app is not started from Radomnet
        private static string nonRadomnetSystemId = "UniConfig";

        /// <summary>
        /// Throws on a null argument because foreach reads the string directly. An empty string
        /// counts as valid.
        /// </summary>
        public static bool IsPathValid(string path)
        {
            char[] unvalidChars = Path.GetInvalidPathChars();
            foreach (char c in path)
                foreach (char u in unvalidChars)
                    if (c == u)
                        return false;
            return true;
        }
  
        public static bool IsFileNameValid(string fileName)
        {
            char[] unvalidChars = Path.GetInvalidFileNameChars();
            foreach (char c in fileName)
                foreach (char u in unvalidChars)
                    if (c == u)
                        return false;
            return true;
        }

        /// <summary>
        /// Drops invalid characters instead of replacing them. For example, "a:b" becomes "ab".
        /// </summary>
        public static string RemoveInvalidFileNameChars(string fileName)
        {
            StringBuilder returnString = new StringBuilder();
            char[] Unvalid = System.IO.Path.GetInvalidFileNameChars();
            foreach (char c in fileName)
            {
                if (!Unvalid.Contains(c))
                    returnString.Append(c);
            }
            return returnString.ToString();

        }

        /// <summary>
        /// Runs once on first use, with the default flag (false) and system id "UniConfig".
        /// </summary>
        static DataDirectoryPath()
        {
            Init();
        }

        // Without isRadomnetApp and nonRadomnetSystemId initialization for use if app is started from Radomnet
        private static void Init()
        {
            string entryAssemblyName;
            // When no entry assembly exists, as under some hosts or test runners, the calling
            // assembly's name is used instead.
            if(Assembly.GetEntryAssembly() != null)
                entryAssemblyName = Assembly.GetEntryAssembly().GetName().Name;
            else
                entryAssemblyName = Assembly.GetCallingAssembly().GetName().Name;

            // GetDataDirectoryProject always ends with a separator, so the assembly name can be
            // appended without adding one.
            defaultPath = GetDataDirectoryProject() + entryAssemblyName;

            // Load the dataDirectory from App.config
            try
            {
                // If the setting is null, Trim throws and the catch falls back to the default
                // path.
                string dataDirectory = Properties.Settings.Default.DataDirectory;

                if (!string.IsNullOrEmpty(dataDirectory.Trim()))
                {
                    if (IsPathValid(dataDirectory))
                    {
                        // A valid configured folder still receives the assembly name as a
                        // subfolder.
                        dataDirectoryPath = Path.Combine(dataDirectory, entryAssemblyName);
                    }
                    else
                    {
                        // invalid path
                        dataDirectoryPath = defaultPath;
                    }
                }
                else
                {
                    dataDirectoryPath = defaultPath;
                }
            }
            catch
            {
                //wasn't started as an app with VisualStudio with setting - run with default path
                dataDirectoryPath = defaultPath;
            }
        }

        public static string GetDataDirectory()
        {
            return dataDirectoryPath;
        }

        public static string GetDataDirectoryProject()
        {
            if (isRadomnetApp)
            {
                // Produces, for example, "C:\ProgramData\MIVIRO\RADOMNET\" on a machine with that
                // common data folder.
                return string.Format(@"{1}{0}{2}{0}{3}{0}",
                    Path.DirectorySeparatorChar,
                    Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                    "MIVIRO",
                    "RADOMNET");

            }
            else
            {
                // Add for miviro dir
                string headPathDir = string.Format(@"{1}{0}{2}{0}",
                    Path.DirectorySeparatorChar,
                    Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                    "MIVIRO");

                // Add non radomnet system id
                string systemIdDir = (!string.IsNullOrEmpty(nonRadomnetSystemId) ? nonRadomnetSystemId + Path.DirectorySeparatorChar : "");

                return headPathDir + systemIdDir;
            }
        }

        /// <summary>
        /// The system id is taken only when the flag is false. Init is rerun either way, so the
        /// data directory follows GetDataDirectoryProject.
        /// </summary>
        public static void Set_isRadomnetApp(bool isRadomnetAppIn = true, string nonRadomnetSystemIdIn = "")
        {
            isRadomnetApp = isRadomnetAppIn;

            if(!isRadomnetApp)
            {
                nonRadomnetSystemId = nonRadomnetSystemIdIn;
            }
            Init();
        }
    }
}
