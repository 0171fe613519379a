/*
 * Checks the shared library against real files in fresh folders. It covers config defaults and
 * parsing, locale fallback, deriving and saving the PC name, pairing files from save through find
 * and unlink, the write-access probe, and reading import history newest first from records written
 * by the service's AppendRecord.
 */
using System;
using System.IO;
using DRAVONOR.PCAutoSave;
using DRAVONOR.PCAutoSave.Util;
using Xunit;

namespace DRAVONOR.Tests
{
    public class ConfigTests
    {
        [Fact]
        public void MissingFileKeepsDefaultsAndFailsToLoad()
        {
            CMainConfig config = new CMainConfig(TestData.NewFolder());

            Assert.False(config.Load());
            // These are the defaults that remain when Load fails because no config file exists.
            Assert.Equal(300u, config.CameraDetectTimeout());
            Assert.Equal(10u, config.MaxPairingData());
            Assert.Equal("en-US", config.LocaleName());
            Assert.False(config.IsDebugLogMode());
        }

        [Fact]
        public void FileValuesOverrideDefaultsAndLocaleCodeFollowsName()
        {
            string folder = TestData.NewFolder();
            // The lines cover several parsing cases. Spaces around "=" are accepted. The URL keeps
            // its own "=" and "?", so the value is taken after the first "=". LocaleCode=1041 is
            // overridden, because the asserts expect the code derived from the name.
            File.WriteAllLines(Path.Combine(folder, "PCAS.config"), new[] {
                "DebugLog=1", "CameraDetectTimeout = 5", "MaxPairingData=2", "LocaleName=fr-FR",
                "LocaleCode=1041", "WebURL=http://localhost/x?a=b", "SendArpRetry=-1" });
            CMainConfig config = new CMainConfig(folder);

            Assert.True(config.Load());
            Assert.True(config.IsDebugLogMode());
            Assert.Equal(5u, config.CameraDetectTimeout());
            Assert.Equal(2u, config.MaxPairingData());
            // 1036 is the code that goes with fr-FR, not the 1041 written in the file.
            Assert.Equal(1036u, config.LocaleCode());
            Assert.Equal("http://localhost/x?a=b", config.WebURL());
            // Neither key is in the file, so these are defaults: 180 for the disconnect timeout
            // and 51542 for the pairing port, the same number as the camera link's PORT.
            Assert.Equal(180u, config.CameraDisconnectTimeout());
            Assert.Equal((ushort)51542, config.PairingPCPort());
        }

        [Fact]
        public void UnlistedLocaleFallsBackToEnglish()
        {
            string folder = TestData.NewFolder();
            // A lowercase "fr-fr" counts as unlisted, so name matching is case-sensitive and both
            // name and code fall back to English.
            File.WriteAllText(Path.Combine(folder, "PCAS.config"), "LocaleName=fr-fr\n");
            CMainConfig config = new CMainConfig(folder);

            Assert.True(config.Load());
            Assert.Equal("en-US", config.LocaleName());
            Assert.Equal(1033u, config.LocaleCode());
        }

        [Fact]
        public void EmptyPCNameIsDerivedOnceAndSaved()
        {
            string folder = TestData.NewFolder();
            File.WriteAllText(Path.Combine(folder, "PCInfo.config"), "PCName=\n");
            CPCInfoConfig first = new CPCInfoConfig(folder);
            Assert.True(first.Load());
            Assert.False(string.IsNullOrEmpty(first.PCName()));

            // The derived name in the saved file is replaced with "StoredName". The second load
            // returning it proves the name was written to the file and is not derived again.
            File.WriteAllText(Path.Combine(folder, "PCInfo.config"), File.ReadAllText(Path.Combine(folder, "PCInfo.config")).Replace(first.PCName(), "StoredName"));
            CPCInfoConfig second = new CPCInfoConfig(folder);
            Assert.True(second.Load());
            Assert.Equal("StoredName", second.PCName());
        }
    }

    public class PairingTableTests
    {
        static CCameraPairInfo NewPair(string folder, string camera, string mac, string saveFolder, string user)
        {
            CCameraPairInfo pair = new CCameraPairInfo(folder);
            pair.SetCameraName(camera);
            pair.SetMacAddress(new CMacAddress(mac));
            pair.SetSaveFolder(saveFolder);
            pair.SetUserName(user);
            return pair;
        }

        [Fact]
        public void SavedPairsAreLoadedFoundAndUnlinked()
        {
            string folder = TestData.NewFolder();
            // The MAC is given with colons, but the file-name check below expects dashes and
            // uppercase hex, so the MAC text is normalised when the file name is built.
            Assert.True(NewPair(folder, "Cam1", "0A:1B:2C:3D:4E:5F", "/data/Photos One", "alice").Save());
            Assert.True(NewPair(folder, "Cam-2", "00-11-22-33-44-55", "/data/two", "bob").Save());
            // A non-pair file in the same folder must not be loaded; the count of 2 proves it is
            // skipped.
            File.WriteAllText(Path.Combine(folder, "ImportHistory.dat"), "not a pair");
            Assert.True(File.Exists(Path.Combine(folder, "0A-1B-2C-3D-4E-5F-Cam1.dat")));

            CCameraPairInfoList list = new CCameraPairInfoList(10, folder);
            Assert.True(list.Load());
            Assert.Equal(2, list.GetList().Count);
            CCameraPairInfo found = list.Find("Cam-2", "00-11-22-33-44-55");
            Assert.Equal("/data/two", found.GetSaveFolder());
            Assert.Equal("bob", found.GetUserName());
            // A MAC that differs only in its last digit finds no pair and gives null.
            Assert.Null(list.Find("Cam-2", "00-11-22-33-44-56"));
            CMacAddress copy = new CMacAddress(found.GetMacAddress());
            copy.op_Assign("66-77-88-99-AA-BB");
            // Assigning to the copy leaves the stored pair's MAC unchanged, so the copy
            // constructor made an independent value.
            Assert.True(found.GetMacAddress().op_Equality(new CMacAddress("00-11-22-33-44-55")));

            // Unlink removes the pair from the list and deletes its file; reloading confirms that
            // only one pair remains.
            Assert.True(list.Unlink("Cam1", "0A-1B-2C-3D-4E-5F"));
            Assert.Single(list.GetList());
            Assert.False(File.Exists(Path.Combine(folder, "0A-1B-2C-3D-4E-5F-Cam1.dat")));
            Assert.True(list.Load());
            Assert.Single(list.GetList());

            // The new pair can be found after Save and Load, which shows that Save wrote its file
            // into the list's folder.
            Assert.True(list.CreateNew("Cam3", "66-77-88-99-AA-BB", "/data/three", "carol").Save());
            Assert.True(list.Load());
            Assert.Equal("carol", list.Find("Cam3", "66-77-88-99-AA-BB").GetUserName());
        }

        [Fact]
        public void PairWithoutFileDoesNotLoad()
        {
            CCameraPairInfo pair = NewPair(TestData.NewFolder(), "Cam1", "0A-1B-2C-3D-4E-5F", "", "");
            Assert.False(pair.Load());
        }

        [Fact]
        public void WriteAccessIsCheckedByCreatingAFile()
        {
            string folder = TestData.NewFolder();
            Assert.True(CFilePermission.HaveWriteAccess(folder));
            // No file is left behind, because the probe file is deleted when it is closed.
            Assert.Empty(Directory.GetFiles(folder));
            Assert.False(CFilePermission.HaveWriteAccess("/proc"));
            // A read-only system folder and a folder that does not exist both give false.
            Assert.False(CFilePermission.HaveWriteAccess(Path.Combine(folder, "missing")));
        }
    }

    public class ImportHistoryTests
    {
        [Fact]
        public void RewindLoadReturnsTheLastRecordsNewestFirst()
        {
            string file = Path.Combine(TestData.NewFolder(), "ImportHistory.dat");
            for (uint i = 1; i <= 3; i++)
            {
                // Three records are written in order, with copied count i and completion times on
                // successive days at 10:30, so newest first means Cam3, Cam2, Cam1.
                ManagerService.Program.AppendRecord(file, "Cam" + i, new CMacAddress("0A-1B-2C-3D-4E-0" + i), "/data", 5, i, 0,
                    "alice", new DateTime(2026, 1, (int)i, 10, 30, 0));
            }

            CImportHistory history = new CImportHistory(file, 2);
            Assert.True(history.RewindLoad(2));

            Assert.Equal(2, history.GetList().Count);
            CImportRecord newest = history.GetList()[0];
            Assert.Equal("Cam3", newest.GetCameraName());
            Assert.Equal(3u, newest.GetNumOfCopied());
            Assert.Equal(new DateTime(2026, 1, 3, 10, 30, 0), newest.GetCompleteDate());
            // The raw MAC bytes come back as dashed, uppercase hex.
            Assert.Equal("0A-1B-2C-3D-4E-03", newest.GetMacAddress().ToHexString());
            Assert.Equal("Cam2", history.GetList()[1].GetCameraName());

            // The same object, built with a limit of 2, loads all three records here, so the
            // constructor's number does not cap later loads.
            Assert.True(history.RewindLoad(10));
            Assert.Equal(3, history.GetList().Count);
        }

        [Fact]
        public void MissingHistoryGivesAnEmptyList()
        {
            CImportHistory history = new CImportHistory(Path.Combine(TestData.NewFolder(), "none.dat"), 1);
            // A missing file gives an empty list; RewindLoad's return value is not checked here.
            history.RewindLoad(1);
            Assert.Empty(history.GetList());
        }
    }
}
