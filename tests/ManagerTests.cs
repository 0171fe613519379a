using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DRAVONOR.PCAutoSave.Util;
using Microsoft.Win32;
using Xunit;

namespace DRAVONOR.Tests
{
    /// <summary>
    /// The Manager's MainForm as its Program builds it, over a fresh data root, with a service peer on loopback.
    /// </summary>
    class Manager : IDisposable
    {
        public readonly Ui Ui = new Ui();
        public readonly string Profile;
        /// <summary>
        /// Directory returned by NewDataRoot; the tests write pairing .dat files and
        /// ImportHistory.dat here and count the .dat files afterwards.
        /// </summary>
        public readonly string Table;
        /// <summary>
        /// Null when the Manager was built with a status of 0 or less, so nothing answers on the
        /// service port.
        /// </summary>
        public readonly ServicePeer Service;
        /// <summary>
        /// Null until Start is called.
        /// </summary>
        public Form Form;

        /// <summary>
        /// A status above 0 starts a ServicePeer that answers STATUS with that number. The config
        /// sets MaxShowHistories=2, which the history test relies on to drop the oldest of three
        /// records. It also sets WebHelpURL, which the help test expects in the launched command.
        /// </summary>
        public Manager(int status)
        {
            Table = TestData.NewDataRoot("DebugLog=1\nWebHelpURL=http://localhost/help/\nMaxShowHistories=2\n", out Profile);
            // The StartsWith guard keeps TestData.Stubs from being prepended again when several
            // Managers are built in one process, so PATH does not grow with every test; entries
            // are joined with ':'.
            if (!Environment.GetEnvironmentVariable("PATH").StartsWith(TestData.Stubs))
            {
                Environment.SetEnvironmentVariable("PATH", TestData.Stubs + ":" + Environment.GetEnvironmentVariable("PATH"));
            }
            Service = (status > 0) ? new ServicePeer(status) : null;
        }

        /// <summary>
        /// Kept apart from the constructor so a test can seed pairings, history or registry state
        /// before MainForm reads them.
        /// </summary>
        public void Start()
        {
            Form = new MainForm();
            Form.Show();
        }

        public NotifyIcon Icon { get { return (NotifyIcon)Ui.Field(Form, "NotifyIcon"); } }

        /// <summary>
        /// PerformClick raises the item's Click handler as a user's click would; item is the name
        /// of the form's field, such as "OpenSaveFolder".
        /// </summary>
        public void Menu(string item)
        {
            ((ToolStripMenuItem)Ui.Field(Form, item)).PerformClick();
        }

        /// <summary>
        /// Waits for the file to exist and returns its whole trimmed text, so a test that expects a
        /// second launch deletes the file first; otherwise the first command would be read again.
        /// </summary>
        public string Opened()
        {
            Ui.Until(() => File.Exists(Profile + "/stand-ins.log"));
            return File.ReadAllText(Profile + "/stand-ins.log").Trim();
        }

        /// <summary>
        /// Each record gets the same MAC and DateTime.Now, so a record appended later in a test is
        /// the newer one in the history.
        /// </summary>
        public void Import(string camera, string folder, uint copied, uint result, string user)
        {
            ManagerService.Program.AppendRecord(Table + "/ImportHistory.dat", camera, new CMacAddress("0A-1B-2C-3D-4E-5F"),
                folder, 5, copied, result, user, DateTime.Now);
        }

        public static T Window<T>() where T : Form
        {
            // SingleOrDefault yields null when no form of type T is open and throws if more than
            // one is.
            return Application.OpenForms.OfType<T>().SingleOrDefault();
        }

        public void Dispose()
        {
            // ToArray takes a snapshot because closing a form removes it from OpenForms, and
            // changing the live collection would break the enumeration.
            foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
            {
                form.Close();
            }
            if (Service != null)
            {
                Service.Dispose();
            }
            Ui.Dispose();
            CLogWriter.Release();
        }
    }

    public class ManagerTests
    {
        [Fact]
        public void StartShowsTheTrayIconWritesThePairsAndReportsTheLoggedOffImport()
        {
            using (Manager manager = new Manager(1))
            {
                // Pairs Cam1 to the current user before start; the registry check at the end
                // expects this pair's folder.
                CCameraPairInfo pair = new CCameraPairInfo(manager.Table);
                pair.SetCameraName("Cam1");
                pair.SetMacAddress(new CMacAddress("0A-1B-2C-3D-4E-5F"));
                pair.SetSaveFolder("/data/manager");
                pair.SetUserName(Environment.UserName);
                Assert.True(pair.Save());
                // A pending record in ImportHistory.dat.last; the test expects MainForm to take it
                // up on start, so the file is gone once the icon shows.
                ManagerService.Program.AppendRecord(manager.Table + "/ImportHistory.dat.last", "Cam1",
                    new CMacAddress("0A-1B-2C-3D-4E-5F"), "/data", 5, 4, 0, Environment.UserName, DateTime.Now);

                manager.Start();

                Ui.Until(() => manager.Icon.Visible);
                Assert.False(File.Exists(manager.Table + "/ImportHistory.dat.last"));
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(@"Software\DRAVONOR\PCAutoSave"))
                {
                    // The Folder value under the current user's key is expected to equal the save
                    // folder paired above, "/data/manager".
                    Assert.Equal("/data/manager", key.GetValue("Folder"));
                }
            }
        }

        [Fact]
        public void PausedServiceIsToldToResume()
        {
            // The peer reports status 3, and the test expects MainForm to answer with a START
            // order.
            using (Manager manager = new Manager(3))
            {
                manager.Start();
                Ui.Until(() => manager.Icon.Visible);
                Ui.Until(() => manager.Service.Got("START"));
            }
        }

        [Fact]
        public void ServiceNotRunningShowsTheErrorAndCloses()
        {
            using (Manager manager = new Manager(0))
            {
                manager.Start();
                // The form may be hidden or disposed once it closes, so either state is accepted,
                // but only together with exactly one message shown.
                Ui.Until(() => manager.Form.IsDisposed || !manager.Form.Visible && manager.Ui.Shown.Count == 1, 60000);
                // The one message shown must equal the text of the form's own lblErrorSvcDeniedMsg
                // label.
                Assert.Equal(((Label)Ui.Field(manager.Form, "lblErrorSvcDeniedMsg")).Text, manager.Ui.Shown.Single());
                Assert.False(manager.Icon.Visible);
            }
        }

        [Fact]
        public void ServiceNotificationIsShownAndBalloonClickOpensHistory()
        {
            using (Manager manager = new Manager(1))
            {
                manager.Start();
                Ui.Until(() => manager.Icon.Visible);
                // While the icon is hidden the balloon waits in the messenger's queue, formatted.
                manager.Icon.Visible = false;
                // The tab-separated fields fill FmtPickupComplete in order: Cam1, 4, 5,
                // /data/cam1; the counts reach the format as strings.
                manager.Service.Writer.WriteLine("NOTIFY 01000005 Cam1\t4\t5\t/data/cam1");
                IList queue = MessengerTests.Queue();
                Ui.Until(() => queue.Count == 1);
                Assert.Equal(string.Format(TestData.Resource("FmtPickupComplete"), "Cam1", "4", "5", "/data/cam1"),
                    queue[0].GetType().GetField("m_message").GetValue(queue[0]));
                manager.Icon.Visible = true;
                Ui.Until(() => queue.Count == 0);

                // The handler is called directly with the icon as sender, since a balloon click
                // cannot be raised from a test.
                Ui.Call(manager.Form, "OnNotifyBalloonClick", manager.Icon, EventArgs.Empty);
                Assert.NotNull(Manager.Window<AutoSaveHistory>());
            }
        }

        [Fact]
        public void OpenSaveFolderOpensTheLastImportsFolderElseMyPictures()
        {
            using (Manager manager = new Manager(1))
            {
                manager.Start();
                Ui.Until(() => manager.Icon.Visible);
                manager.Menu("OpenSaveFolder");
                // With no import history the command is the My Pictures path without "/e,".
                Assert.Equal("EXPLORER.EXE " + Environment.GetFolderPath(Environment.SpecialFolder.MyPictures), manager.Opened());

                // Removed so that Opened waits for the second launch rather than rereading the
                // first.
                File.Delete(manager.Profile + "/stand-ins.log");
                string folder = TestData.NewFolder();
                manager.Import("Cam1", folder, 5, 0, Environment.UserName);
                manager.Menu("OpenSaveFolder");
                // After one import for this user, the command opens that import's folder with
                // "/e,".
                Assert.Equal("EXPLORER.EXE /e, " + folder, manager.Opened());
            }
        }

        [Fact]
        public void HistoryShowsTheLastImportsNewestFirstAndOpensOnlyOwnFolders()
        {
            using (Manager manager = new Manager(1))
            {
                string folder = TestData.NewFolder();
                // Three records against MaxShowHistories=2: only Theirs and Mine, newest first,
                // are expected; Old is dropped.
                manager.Import("Old", folder, 1, 0, Environment.UserName);
                manager.Import("Mine", folder, 2, 1, Environment.UserName);
                manager.Import("Theirs", "/data/theirs", 3, 2, "someone-else");
                manager.Start();
                Ui.Until(() => manager.Icon.Visible);

                manager.Menu("ShowHistory");

                AutoSaveHistory history = Manager.Window<AutoSaveHistory>();
                // The records are the child controls of the window's first control.
                HistoryListControl.AutoSaveRecord[] records = history.Controls[0].Controls.Cast<HistoryListControl.AutoSaveRecord>().ToArray();
                Assert.Equal(new[] { "Theirs", "Mine" }, records.Select(r => r.CameraName));
                // Mine was stored with result 1 and is expected to show as Aborted.
                Assert.Contains("Aborted", ((TextBox)Ui.Field(records[1], "txtSaveStatus")).Text);

                // Theirs belongs to someone-else; clicking it is expected to show the refusal
                // message and launch nothing.
                Ui.Call(records[0], "OnRecordClick", null, EventArgs.Empty);
                Assert.Equal(new[] { TestData.Resource("MsgCannotOpenOtherUsersFolder") }, manager.Ui.Shown);
                Assert.False(File.Exists(manager.Profile + "/stand-ins.log"));
                // Mine belongs to the current user, so its folder opens with "/e,".
                Ui.Call(records[1], "OnRecordClick", null, EventArgs.Empty);
                Assert.Equal("EXPLORER.EXE /e, " + folder, manager.Opened());
            }
        }

        [Fact]
        public void ChangeSettingsShowsOwnCameraStatsAndRemovesAPairingAfterConfirmation()
        {
            using (Manager manager = new Manager(1))
            {
                string folder = TestData.NewFolder();
                // a.jpg holds 5 bytes, and sub/b.jpg, in one subdirectory, holds 3.
                File.WriteAllText(Path.Combine(folder, "a.jpg"), "12345");
                Directory.CreateDirectory(Path.Combine(folder, "sub"));
                File.WriteAllText(Path.Combine(folder, "sub", "b.jpg"), "123");
                foreach (string camera in new[] { "Cam1", "Cam2" })
                {
                    CCameraPairInfo pair = new CCameraPairInfo(manager.Table);
                    pair.SetCameraName(camera);
                    pair.SetMacAddress(new CMacAddress(camera == "Cam1" ? "0A-1B-2C-3D-4E-5F" : "00-11-22-33-44-55"));
                    pair.SetSaveFolder(folder);
                    // Cam2 belongs to another user; selecting it later is expected to disable
                    // changing its folder.
                    pair.SetUserName(camera == "Cam1" ? Environment.UserName : "someone-else");
                    Assert.True(pair.Save());
                }
                manager.Start();
                Ui.Until(() => manager.Icon.Visible);

                manager.Menu("ChangeSetting");

                ChangeAutoSaveSetting setting = Manager.Window<ChangeAutoSaveSetting>();
                ComboBox cameras = (ComboBox)Ui.Field(setting, "cmbCamera");
                TextBox status = (TextBox)Ui.Field(setting, "txtCameraStatus");
                Assert.Equal(new object[] { "Cam1", "Cam2" }, cameras.Items.Cast<object>());
                // The expected arguments are two files, one subdirectory and 5 + 3 = 8.0 bytes
                // with unit "B".
                string expected = string.Format(TestData.Resource("FmtFolderStatus"), folder, 2, 1, 8.0, "B");
                // The status text is filled after the window opens, so the test waits for it.
                Ui.Until(() => status.Text == expected);

                cameras.SelectedIndex = 1;
                Assert.False(((Button)Ui.Field(setting, "btnChangeSaveFolder")).Enabled);
                manager.Ui.Answers.Enqueue(DialogResult.Cancel);
                ((Button)Ui.Field(setting, "btnRemoveCameraSetting")).PerformClick();
                // With Cancel answered, both pairing files remain.
                Assert.Equal(2, Directory.GetFiles(manager.Table, "*.dat").Length);

                ((Button)Ui.Field(setting, "btnRemoveCameraSetting")).PerformClick();
                // With no answer queued, the second click is expected to remove Cam2's pairing and
                // list only Cam1; the remaining name shows the MAC-Name.dat pattern.
                Assert.Equal(new[] { "0A-1B-2C-3D-4E-5F-Cam1.dat" }, Directory.GetFiles(manager.Table, "*.dat").Select(Path.GetFileName));
                Assert.Equal(new object[] { "Cam1" }, cameras.Items.Cast<object>());
            }
        }

        [Fact]
        public void HelpOpensTheHelpAddressAndAboutShowsTheVersion()
        {
            using (Manager manager = new Manager(1))
            {
                manager.Start();
                Ui.Until(() => manager.Icon.Visible);
                manager.Menu("ShowHelp");
                // The launched command carries WebHelpURL from the constructor's config.
                Assert.Equal("browser http://localhost/help/", manager.Opened());

                manager.Menu("AboutApplication");
                Assert.Contains("Version 1.0.0", manager.Ui.Shown.Single());
            }
        }

        [Fact]
        public void TerminateStopsTheServiceOnOKAndStaysOnCancel()
        {
            using (Manager manager = new Manager(1))
            {
                manager.Start();
                Ui.Until(() => manager.Icon.Visible);
                // Cancel on the first request keeps the icon and sends no STOP; the second request
                // has no answer queued and is expected to stop the service and close.
                manager.Ui.Answers.Enqueue(DialogResult.Cancel);
                manager.Menu("ImportTerminate");
                Assert.True(manager.Icon.Visible);
                Assert.False(manager.Service.Got("STOP"));

                manager.Menu("ImportTerminate");
                Ui.Until(() => manager.Service.Got("STOP"));
                Assert.False(manager.Icon.Visible);
                Assert.True(manager.Form.IsDisposed || !manager.Form.Visible);
            }
        }
    }
}
