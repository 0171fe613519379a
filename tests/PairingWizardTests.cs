using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using DRAVONOR.PCAutoSave;
using DRAVONOR.PCAutoSave.Util;
using Microsoft.Win32;
using Xunit;

namespace DRAVONOR.Tests
{
    /// <summary>
    /// The PairingWizard as its Program builds it, over a fresh data root, with a camera on loopback.
    /// </summary>
    class Wizard : IDisposable
    {
        public readonly Ui Ui = new Ui();
        public readonly string Profile;
        public readonly string Table;
        public readonly Form Form;
        /// <summary>
        /// Bound to loopback port 0, so the system picks a free port; the wizard's answers come
        /// back to this socket, where CameraAnswer reads them.
        /// </summary>
        readonly UdpClient m_Camera = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0));

        /// <summary>
        /// The config is appended after DebugLog and WebURL; tests pass CameraDetectTimeout or
        /// MaxPairingData here.
        /// </summary>
        public Wizard(string config = "")
        {
            Table = TestData.NewDataRoot("DebugLog=1\nWebURL=http://localhost/pcautosave/\n" + config, out Profile);
            // The file holds no PCName value; the first test reads it back and expects a non-empty
            // name after start.
            File.WriteAllText(Profile + "/Application Data/DRAVONOR/PCAutoSave/Config/PCInfo.config", "PCName=\n");
            // As start.sh does, the browser stand-in is the http handler where Mono's registry has none
            // (or names one of an earlier checkout that is gone).
            using (RegistryKey handler = Registry.ClassesRoot.CreateSubKey(@"http\shell\open\command"))
            {
                string browser = (string)handler.GetValue("");
                // Split('"')[1] is the path between the first pair of quotes.
                if (browser == null || !File.Exists(browser.Split('"')[1]))
                {
                    handler.SetValue("", "\"" + TestData.Stubs + "/xdg-open" + "\" %1");
                }
            }
            // Waits for Step1 so that every test begins on the first step.
            Form = (Form)Activator.CreateInstance(Assembly.Load("PairingWizard").GetType("DRAVONOR.frmPairingWizard"));
            Form.Show();
            Ui.Until(() => Step == "Step1");
        }

        /// <summary>
        /// Reads CurrentStep as text, such as "Step2_1" or "Step3_2".
        /// </summary>
        public string Step { get { return Ui.Field(Form, "CurrentStep").ToString(); } }

        public void Click(string button)
        {
            Ui.Control<Button>(Form, button).PerformClick();
        }

        public string Text(string control)
        {
            return Ui.Control<Control>(Form, control).Text;
        }

        public void Camera(string message)
        {
            byte[] data = Encoding.UTF8.GetBytes(message);
            // Sent from m_Camera, so the wizard sees this socket's port as the sender.
            m_Camera.Send(data, data.Length, new IPEndPoint(IPAddress.Loopback, CFFWBController.PORT));
        }

        public string CameraAnswer()
        {
            // Waits for a datagram; each Receive takes one datagram, so each call consumes one
            // answer.
            Ui.Until(() => m_Camera.Available > 0);
            IPEndPoint from = null;
            return Encoding.UTF8.GetString(m_Camera.Receive(ref from));
        }

        /// <summary>WPS, then a camera registers: returns at Step3.</summary>
        public void Register(string mac, string name)
        {
            // The tests below expect Step3_1 for a camera already paired and Step3_2 for a new
            // one.
            Click("btnWPSSetting");
            Assert.Equal("Step2_1", Step);
            Camera("REGISTER " + mac + " " + name);
            Ui.Until(() => Step.StartsWith("Step3"));
        }

        public void Pair(string mac, string name, string folder, string user)
        {
            // The file is named MAC-Name.dat and holds the folder, then the user, as
            // NewCameraIsPairedOnOK reads it back.
            CCameraPairInfo pair = new CCameraPairInfo(Table);
            pair.SetCameraName(name);
            pair.SetMacAddress(new CMacAddress(mac));
            pair.SetSaveFolder(folder);
            pair.SetUserName(user);
            Assert.True(pair.Save());
        }

        public void Dispose()
        {
            // OK, Cancel or Abort may already have disposed the form.
            if (!Form.IsDisposed)
            {
                Form.Close();
                Form.Dispose();
            }
            Ui.Dispose();
            m_Camera.Close();
            CLogWriter.Release();
        }
    }

    public class PairingWizardTests
    {
        [Fact]
        public void StartsAtStep1WithThePCNameDerivedAndSaved()
        {
            using (Wizard wizard = new Wizard())
            {
                string saved = File.ReadAllText(wizard.Profile + "/Application Data/DRAVONOR/PCAutoSave/Config/PCInfo.config");
                string name = saved.Trim().Substring("PCName=".Length);
                Assert.NotEmpty(name);
                Assert.EndsWith(name, wizard.Text("lblThisPCName"));
                Assert.True(Ui.Control<Panel>(wizard.Form, "pnlStep1").Visible);
                // Exactly one log file is expected after start.
                Assert.Single(Directory.GetFiles(wizard.Profile + "/Application Data/DRAVONOR/PCAutoSave/Log"));
            }
        }

        [Fact]
        public void DiscoveryTimesOutBackToStep1AndBackButtonReturns()
        {
            using (Wizard wizard = new Wizard("CameraDetectTimeout=1\n"))
            {
                // With CameraDetectTimeout=1, manual discovery is expected to time out, show a
                // message ending in code 0x00000002 and return to Step1.
                wizard.Click("btnManualSetting");
                Assert.Equal("Step2_2", wizard.Step);
                Ui.Until(() => wizard.Ui.Shown.Count == 1);
                Assert.EndsWith("(0x00000002)", wizard.Ui.Shown[0]);
                Ui.Until(() => wizard.Step == "Step1");

                wizard.Click("btnWPSSetting");
                wizard.Click("btnStepPrev");
                Assert.Equal("Step1", wizard.Step);
                // After going back to Step1, a REGISTER is expected to be ignored: the detect
                // timer stays off and the step stays Step1.
                wizard.Camera("REGISTER 0A-1B-2C-3D-4E-5F Cam1");
                Ui.Until(() => false == ((Timer)Ui.Field(wizard.Form, "timCameraDetectTimeout")).Enabled, 500);
                Assert.Equal("Step1", wizard.Step);
            }
        }

        [Fact]
        public void NewCameraIsPairedOnOK()
        {
            using (Wizard wizard = new Wizard())
            {
                // The MAC arrives with colons, but the file name below uses dashes:
                // 0A-1B-2C-3D-4E-5F-My Cam.dat.
                wizard.Register("0A:1B:2C:3D:4E:5F", "My Cam");
                Assert.Equal("Step3_2", wizard.Step);
                string pictures = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
                Assert.Equal(pictures, wizard.Text("lblDir3_2"));

                wizard.Click("btnOK3_2");

                // OK answers the camera with ACK and the chosen folder, which is My Pictures by
                // default.
                Assert.Equal("ACK " + pictures, wizard.CameraAnswer());
                Assert.True(wizard.Form.IsDisposed || !wizard.Form.Visible);
                string[] pair = File.ReadAllLines(Path.Combine(wizard.Table, "0A-1B-2C-3D-4E-5F-My Cam.dat"));
                Assert.Equal(new[] { pictures, Environment.UserName }, pair);
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(@"Software\DRAVONOR\PCAutoSave"))
                {
                    Assert.Equal(pictures, key.GetValue("Folder"));
                }
                Ui.Until(() => File.Exists(wizard.Profile + "/stand-ins.log"));
                // After pairing, the WebURL from the config is launched.
                Assert.Equal("browser http://localhost/pcautosave/", File.ReadAllText(wizard.Profile + "/stand-ins.log").Trim());
            }
        }

        [Fact]
        public void KnownCameraShowsItsStoredFolder()
        {
            using (Wizard wizard = new Wizard())
            {
                wizard.Pair("0A-1B-2C-3D-4E-5F", "Cam1", "/data/cam1", Environment.UserName);
                wizard.Register("0A-1B-2C-3D-4E-5F", "Cam1");
                Assert.Equal("Step3_1", wizard.Step);
                Assert.Equal("/data/cam1", wizard.Text("lblDir3_1"));
                // The current user owns this pairing, so changing its folder stays enabled.
                Assert.True(Ui.Control<Button>(wizard.Form, "btnSaveChange3_1").Enabled);
            }
        }

        [Fact]
        public void AnotherUsersCameraIsRefusedOnOK()
        {
            using (Wizard wizard = new Wizard())
            {
                wizard.Pair("0A-1B-2C-3D-4E-5F", "Cam1", "/data/cam1", "someone-else");
                wizard.Register("0A-1B-2C-3D-4E-5F", "Cam1");
                Assert.Equal(TestData.Resource("WarnOtherUserSetting"), wizard.Text("lblWarnLinkOff"));
                // Another user owns the camera, so the warning is shown and changing the folder is
                // disabled.
                Assert.False(Ui.Control<Button>(wizard.Form, "btnSaveChange3_1").Enabled);

                wizard.Click("btnOK3_1");

                Assert.Equal("CANCEL", wizard.CameraAnswer());
                // The second line of the pairing file, its user, still names the other user after
                // the refusal.
                Assert.Equal("someone-else", File.ReadAllLines(Path.Combine(wizard.Table, "0A-1B-2C-3D-4E-5F-Cam1.dat"))[1]);
            }
        }

        [Fact]
        public void NewCameraBeyondThePairingLimitIsRefused()
        {
            using (Wizard wizard = new Wizard("MaxPairingData=1\n"))
            {
                // With MaxPairingData=1, this one pairing fills the limit, so the new camera below
                // is warned and refused.
                wizard.Pair("00-00-00-00-00-01", "Old", "/data/old", Environment.UserName);
                wizard.Register("0A-1B-2C-3D-4E-5F", "Cam1");
                Assert.Equal("Step3_2", wizard.Step);
                Assert.True(Ui.Control<Label>(wizard.Form, "lblWarnMsg").Visible);
                Assert.Equal(TestData.Resource("WarnNoMoreCamera"), wizard.Text("lblWarnMsg"));

                wizard.Click("btnOK3_2");

                Assert.Equal("CANCEL", wizard.CameraAnswer());
                Assert.Single(Directory.GetFiles(wizard.Table, "*.dat"));
            }
        }

        [Fact]
        public void EmptyMacAddressIsRefusedBackToStep1()
        {
            using (Wizard wizard = new Wizard())
            {
                wizard.Click("btnWPSSetting");
                // Two spaces leave the MAC field empty; the wizard is expected to answer CANCEL
                // and return to Step1 with code 0x00000003.
                wizard.Camera("REGISTER  Cam1");
                Assert.Equal("CANCEL", wizard.CameraAnswer());
                Ui.Until(() => wizard.Step == "Step1");
                Assert.Equal(new[] { TestData.Resource("WarnCameraDetectTimedout") + "(0x00000003)" }, wizard.Ui.Shown);
            }
        }

        [Fact]
        public void ChangedFolderIsShownUnlessUnwritable()
        {
            using (Wizard wizard = new Wizard())
            {
                wizard.Register("0A-1B-2C-3D-4E-5F", "Cam1");
                PropertyInfo saveFolder = wizard.Form.GetType().GetProperty("SaveFolder");

                string writable = TestData.NewFolder();
                // SaveFolder is set by reflection so that no folder dialog is needed before the
                // change button is pressed.
                saveFolder.SetValue(wizard.Form, writable);
                wizard.Click("btnSaveChange3_2");
                Assert.Equal(writable, wizard.Text("lblDir3_2"));

                // /proc is expected to be refused as unwritable, with the warning as the last
                // message shown.
                saveFolder.SetValue(wizard.Form, "/proc");
                wizard.Click("btnSaveChange3_2");
                Assert.Equal(TestData.Resource("WarnSelectFolderWritable"), wizard.Ui.Shown.Last());
            }
        }

        [Fact]
        public void CancelAndAbortCancelTheRegistrationAndClose()
        {
            foreach (string button in new[] { "btnCancel", "btnAbortSetting" })
            {
                using (Wizard wizard = new Wizard())
                {
                    // btnCancel is pressed on Step1 with no camera registered, so only the abort
                    // case waits for a CANCEL answer.
                    if (button == "btnAbortSetting")
                    {
                        wizard.Register("0A-1B-2C-3D-4E-5F", "Cam1");
                    }
                    wizard.Click(button);
                    if (button == "btnAbortSetting")
                    {
                        Assert.Equal("CANCEL", wizard.CameraAnswer());
                    }
                    Assert.True(wizard.Form.IsDisposed || !wizard.Form.Visible);
                    Assert.Empty(wizard.Ui.Shown);
                    // Neither path may leave any file in Table.
                    Assert.Empty(Directory.GetFiles(wizard.Table));
                }
            }
        }

        [Fact]
        public void DisconnectRetryGoesToStep1AndCloseEndsTheWizard()
        {
            using (Wizard wizard = new Wizard())
            {
                wizard.Register("0A-1B-2C-3D-4E-5F", "Cam1");
                // Retry is expected to show the disconnect message with code 0x00000005 and return
                // to Step1; Abort after the second disconnect closes the wizard.
                wizard.Ui.Answers.Enqueue(DialogResult.Retry);
                wizard.Camera("DISCONNECT 5");
                Ui.Until(() => wizard.Step == "Step1");
                Assert.Equal("The camera has been disconnected. (0x00000005)", wizard.Ui.Shown.Single());

                wizard.Register("0A-1B-2C-3D-4E-5F", "Cam1");
                wizard.Ui.Answers.Enqueue(DialogResult.Abort);
                wizard.Camera("DISCONNECT 6");
                Ui.Until(() => wizard.Form.IsDisposed || !wizard.Form.Visible);
            }
        }
    }
}
