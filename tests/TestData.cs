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

        /// <summary>A string of the programs' shared DRAVONOR.Properties.Resources.</summary>
        public static string Resource(string name)
        {
            return new System.Resources.ResourceManager("DRAVONOR.Properties.Resources",
                System.Reflection.Assembly.Load("PairingWizard")).GetString(name);
        }
    }
}
