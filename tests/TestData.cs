using System;
using System.IO;

namespace DRAVONOR.Tests
{
    /// <summary>
    /// Fresh folders under the test run's temporary directory.
    /// </summary>
    static class TestData
    {
        public static string NewFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "dravonor-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>The stand-ins of stubs/ in the checkout.</summary>
        public static readonly string Stubs = Path.GetFullPath(AppDomain.CurrentDomain.BaseDirectory + "/../../stubs");

        /// <summary>
        /// A fresh profile set as ALLUSERSPROFILE, with the data root's Config (PCAS.config holding the
        /// given lines), Table and Log; returns the profile's Table folder.
        /// </summary>
        public static string NewDataRoot(string config, out string profile)
        {
            profile = NewFolder();
            Environment.SetEnvironmentVariable("ALLUSERSPROFILE", profile);
            string root = profile + "/Application Data/DRAVONOR/PCAutoSave/";
            foreach (string folder in new[] { "Config", "Table", "Log" })
            {
                Directory.CreateDirectory(root + folder);
            }
            File.WriteAllText(root + "Config/PCAS.config", config);
            return root + "Table";
        }

        /// <summary>A string of the programs' shared DRAVONOR.Properties.Resources.</summary>
        public static string Resource(string name)
        {
            return new System.Resources.ResourceManager("DRAVONOR.Properties.Resources",
                System.Reflection.Assembly.Load("PairingWizard")).GetString(name);
        }
    }
}
