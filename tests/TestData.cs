using System;
using System.IO;
using DRAVONOR.PCAutoSave;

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

        /// <summary>Appends one finished import to a history file, as the service does.</summary>
        public static unsafe void AppendRecord(string file, string camera, uint copied, DateTime stop)
        {
            tagIMPORT_RECORD rec = new tagIMPORT_RECORD();
            for (int i = 0; i < camera.Length; i++) rec.szCameraName[i] = camera[i];
            rec.dwCopiedFiles = copied;
            rec.abMacAddress[0] = 0x0A; rec.abMacAddress[1] = 0x1B; rec.abMacAddress[2] = 0x2C;
            rec.abMacAddress[3] = 0x3D; rec.abMacAddress[4] = 0x4E; rec.abMacAddress[5] = (byte)copied;
            rec.StartTime = rec.StopTime = new tagSYSTEMTIME { wYear = (ushort)stop.Year, wMonth = (ushort)stop.Month,
                wDay = (ushort)stop.Day, wHour = (ushort)stop.Hour, wMinute = (ushort)stop.Minute };
            byte[] data = new byte[sizeof(tagIMPORT_RECORD)];
            fixed (byte* p = data) { *(tagIMPORT_RECORD*)p = rec; }
            using (FileStream stream = new FileStream(file, FileMode.Append)) { stream.Write(data, 0, data.Length); }
        }
    }
}
