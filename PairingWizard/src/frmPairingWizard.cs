/*
 * Runs a wizard that pairs a camera with this PC. Step1 offers WPS or manual setup, and both lead
 * to the Step2 page, where ChangeViewByStep starts discovery in the CFFWBController and arms a
 * detect timeout. A REGISTER callback from CDSCCallback, possibly on another thread, is marshalled
 * to the UI thread. It picks Step3_1 if the camera is already in the pairing table and Step3_2 if
 * not. On Step3 the user can change the save folder. OK then acknowledges the registration, saves
 * the pair, rewrites the per-user folder list in the registry and opens the configured web page.
 * CurrentStep, m_bPairingDenied, m_bMacAddressNull and folderBrowser.Tag carry state between the
 * callbacks, the timer and the button handlers.
 */
using System;
using System.IO;
using System.Drawing;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using DRAVONOR.PCAutoSave;
using DRAVONOR.PCAutoSave.Util;
using Microsoft.Win32;
using System.Diagnostics;

namespace DRAVONOR
{
    public partial class frmPairingWizard : Form
    {
        /// <summary>
        /// Wizard pages. Step2_1 and Step2_2 share pnlStep2 and differ only in the caption shown
        /// and the manual anchor. Step3_1 is for a camera already in the pairing table, Step3_2 for
        /// a new one.
        /// </summary>
        private enum StepMode
        {
            Step1,
            Step2_1,
            Step2_2,
            Step3_1,
            Step3_2
        }

        /// <summary>
        /// Full path of the culture-specific manual, filled by BuildInstHtmlPath in the
        /// constructor. The views only navigate to it when the file exists, so a missing manual
        /// leaves the browser panes blank.
        /// </summary>
        private string m_InstHtml = "";

        /// <summary>
        /// Subfolder names that are appended to PROGRAM_DATA_ROOT, which already ends in a
        /// backslash.
        /// </summary>
        private const string PROGRAM_CONFIG_DIR = @"Config";
        private const string PROGRAM_TABLE_DIR = @"Table";
        private const string PROGRAM_LOG_DIR = @"Log";
        private const string PROGRAM_HTML_DIR = @"Manual";

        private const string HTML_NAME_JA = @"ja_Manual.html";
        private const string HTML_NAME_EN = @"en_Manual.html";
        private const string HTML_NAME_FR = @"fr_Manual.html";
        private const string HTML_NAME_DE = @"de_Manual.html";
        private const string HTML_NAME_ES = @"es_Manual.html";
        private const string HTML_NAME_KO = @"ko_Manual.html";
        private const string HTML_NAME_ZH = @"zh_Manual.html";
        private const string HTML_NAME_IT = @"it_Manual.html";
        private const string HTML_NAME_PT = @"pt_Manual.html";
        private const string HTML_NAME_RU = @"ru_Manual.html";

        /// <summary>
        /// Fragment anchors appended to m_InstHtml so the embedded browser scrolls to the section
        /// for the current step. HTML_TAG_COMPLETE appears only in the log text of a failed browser
        /// launch.
        /// </summary>
        private const string HTML_TAG_STEP1 = @"#step1";
        private const string HTML_TAG_STEP2_1 = @"#step2_wps";
        private const string HTML_TAG_STEP2_2 = @"#step2_manual";
        private const string HTML_TAG_COMPLETE = @"";

        /// <summary>
        /// Target client-area size that OnShown enforces after the form is first shown.
        /// </summary>
        private const int CLIENT_RECT_W = 800;
        private const int CLIENT_RECT_H = 570;

        /// <summary>
        /// HKCU subkey and value name that updateRegistry writes the current user's save folders
        /// into.
        /// </summary>
        private const string regKey_PCAutoSave = @"Software\DRAVONOR\PCAutoSave";
        private const string regVal_Folder = @"Folder";

        private CMainConfig mainConfig;
        private CPCInfoConfig pcInfoConfig;

        /// <summary>
        /// Shared with the controller. Its m_CameraRegistInfo holds the data of the camera that
        /// last registered: OnRecvRegister reads it, and OnWizardOK writes the chosen save folder
        /// back into it.
        /// </summary>
        private CDSCCallback m_DSCCallback = new CDSCCallback();
        /// <summary>
        /// Starts as Step1, the enum default, before OnShown runs. IsWaitRegister reads it from the
        /// controller's side, and ChangeViewByStep updates it on every page change.
        /// </summary>
        private StepMode CurrentStep;

        private CFFWBController controlFFWB;

        private string PROGRAM_DATA_ROOT;

        /// <summary>
        /// Set on entering Step3 when the camera belongs to another user or the pairing table is
        /// full. OnWizardOK then cancels the registration instead of acknowledging and saving it.
        /// </summary>
        private bool m_bPairingDenied = false;
        /// <summary>
        /// Set by CheckMacAddress after an empty MAC. The next PairingDisconnect consumes it and
        /// returns to Step1 without showing the disconnect dialog.
        /// </summary>
        private bool m_bMacAddressNull = false;

        public string ThisHostName
        {
            get { return m_ThisHostName; }
            set { m_ThisHostName = value; }
        }
        public string CameraName
        {
            get { return m_CameraName; }
            set { m_CameraName = value; }
        }
        public string CameraMacAddress
        {
            get { return m_CameraMacAddress; }
            set { m_CameraMacAddress = value; }
        }
        /// <summary>
        /// The setter also writes both folder labels, so it must run on the UI thread.
        /// OnRecvRegister wraps it in Invoke for that reason.
        /// </summary>
        public string SaveFolder
        {
            get { return m_SaveFolder; }
            set { m_SaveFolder = value; lblDir3_1.Text = m_SaveFolder; lblDir3_2.Text = m_SaveFolder; }
        }
        private string m_ThisHostName;
        private string m_CameraName;
        private string m_CameraMacAddress;
        private string m_SaveFolder;

        /// <summary>
        /// Windows erase-background message. WndProc drops it so the double-buffered paint is not
        /// preceded by a background fill.
        /// </summary>
        private int WM_ERASEBKGND = 0x0014;

        /// <summary>
        /// Delegate types for Invoke calls made from OnRecvRegister and OnDisconnect when they run
        /// off the UI thread.
        /// </summary>
        private delegate void delgChangeViewByStep(StepMode step);
        private delegate bool delgCheckMacAddress();
        /// <summary>
        /// Returns false when the registering camera sent an empty MAC. In that case it cancels the
        /// pending registration, tells the user and sets m_bMacAddressNull, so PairingDisconnect
        /// goes straight back to Step1.
        /// </summary>
        private bool CheckMacAddress()
        {
            if (m_DSCCallback.m_CameraRegistInfo.m_MacAddress.Length == 0)
            {
                // Discardskip
                controlFFWB.ResRegisterCancel();

                // The hex suffix tells this message apart from the timer's identical warning,
                // which carries 0x00000002.
                MessageBox.Show(Properties.Resources.WarnCameraDetectTimedout + "(0x00000003)", Properties.Resources.TitleBarString, MessageBoxButtons.OK, MessageBoxIcon.Information);
                m_bMacAddressNull = true;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Lets the table lookup run on the UI thread. Its return value comes back from Invoke as
        /// object and is cast back to CCameraPairInfo.
        /// </summary>
        private delegate CCameraPairInfo delgIsRegisteredCamera(CCameraRegistInfo registInfo);
        /// <summary>
        /// Called by the controller when a camera registers, possibly from a worker thread. The
        /// timeout timer is stopped first so it cannot fire while the reply is decided. Both
        /// branches do the same work; on a foreign thread the MAC check, the database lookup, the
        /// save folder shown on the labels and the view change are marshalled with Invoke.
        /// </summary>
        private void OnRecvRegister()
        {
            CLogWriter.DebugPrint("Receive \"REGISTER\"");
            timCameraDetectTimeout.Enabled = false;
            // These setters touch no controls, so they are assigned directly on the calling thread
            // before any marshalling.
            CameraName = m_DSCCallback.m_CameraRegistInfo.m_Name;
            CameraMacAddress = m_DSCCallback.m_CameraRegistInfo.m_MacAddress;

            if (this.InvokeRequired)
            {
                delgCheckMacAddress checkfunc = new delgCheckMacAddress(CheckMacAddress);

                // Invoke returns the delegate's result boxed as object. A false result means the
                // registration was already cancelled, so nothing else happens.
                if (false == (bool)Invoke(checkfunc))
                {
                    // Mac address NG is return
                    return;
                }

                delgIsRegisteredCamera isregfunc = new delgIsRegisteredCamera(IsRegisteredCamera);
                CCameraPairInfo registeredCamera = (CCameraPairInfo)Invoke(isregfunc, m_DSCCallback.m_CameraRegistInfo);

                StepMode nextstep;
                if (registeredCamera != null)
                {
                    nextstep = StepMode.Step3_1;
                    // The lambda captures registeredCamera and runs synchronously on the UI
                    // thread, so the label update finishes before the view changes.
                    Invoke((MethodInvoker)delegate { SaveFolder = registeredCamera.GetSaveFolder(); });
                }
                else
                {
                    // Not found in database
                    nextstep = StepMode.Step3_2;

                    // A camera that is not in the table defaults to the current user's Pictures
                    // folder. The user can change it on Step3_2.
                    Invoke((MethodInvoker)delegate { SaveFolder = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures); });
                }

                delgChangeViewByStep changefunc = new delgChangeViewByStep(ChangeViewByStep);
                Invoke(changefunc, nextstep);
            }
            else
            {
                if (false == CheckMacAddress())
                {
                    // Mac address NG is return
                    return;
                }

                // Same sequence as the marshalled branch, called directly because this thread
                // already owns the form.
                CCameraPairInfo registeredCamera = IsRegisteredCamera(m_DSCCallback.m_CameraRegistInfo);
                StepMode nextstep;
                if (registeredCamera != null)
                {
                    nextstep = StepMode.Step3_1;
                    SaveFolder = registeredCamera.GetSaveFolder();
                }
                else
                {
                    // Not found in database
                    nextstep = StepMode.Step3_2;

                    SaveFolder = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
                }
                ChangeViewByStep(nextstep);
            }
        }

        /// <summary>
        /// Only logs. The error code is not used and the page does not change.
        /// </summary>
        private void OnRecvError(int code)
        {
            CLogWriter.Print(LOGLEVEL.ERROR, "Receive \"ERROR\"");
        }

        private delegate void delgPairingDisconnect(int reason);
        /// <summary>
        /// Hands the disconnect to PairingDisconnect on the UI thread. Any exception, including one
        /// from Invoke once the form's handle is gone during closing, is swallowed.
        /// </summary>
        private void OnDisconnect(int code)
        {
            CLogWriter.DebugPrint("Receive \"DISCONNECT\"");
            try
            {
                delgPairingDisconnect Disconnect = new delgPairingDisconnect(PairingDisconnect);
                if (this.InvokeRequired)
                {
                    Invoke(Disconnect, code);
                }
                else
                {
                    PairingDisconnect(code);
                }
            }catch(System.Exception){}
        }

        /// <summary>
        /// Called through m_DSCCallback.IsWaitRegister. It is true only while a Step2 page is
        /// shown, which is the only time discovery runs.
        /// </summary>
        private bool IsWaitRegister()
        {
            bool bWaitRegister = false;

            if (CurrentStep == StepMode.Step2_1 ||
                CurrentStep == StepMode.Step2_2)
            {
                bWaitRegister = true;
            }
            return bWaitRegister;
        }


        /// <summary>
        /// Swallowing WM_ERASEBKGND works with OptimizedDoubleBuffer and AllPaintingInWmPaint, set
        /// in the constructor, so panel switches do not flash the background.
        /// </summary>
        protected override void WndProc(ref Message msg)
        {
            if (msg.Msg == WM_ERASEBKGND)
            {
                return;
            }
            base.WndProc(ref msg);
        }


        /// <summary>
        /// The order matters. The data root comes first because the configs, manual path and log
        /// all depend on it. Configs load before logging because they choose the log level. The
        /// timer and callbacks are set up after InitializeComponent. The controller is created
        /// last, once every callback it may call is wired.
        /// </summary>
        public frmPairingWizard()
        {
            //system dir
            PROGRAM_DATA_ROOT = Environment.GetEnvironmentVariable("ALLUSERSPROFILE");
            // Example: ALLUSERSPROFILE "C:\ProgramData" passes the check and the root becomes
            // "C:\ProgramData\DRAVONOR\PCAutoSave\". A value without ":\ProgramData" gets
            // "\Application Data" inserted before the product folders.
            if (PROGRAM_DATA_ROOT.Contains(":\\ProgramData") == false)
            {
                // Windows XP
                PROGRAM_DATA_ROOT += "\\Application Data";
            }
            PROGRAM_DATA_ROOT += "\\DRAVONOR\\PCAutoSave\\";

            mainConfig = new CMainConfig(PROGRAM_DATA_ROOT + PROGRAM_CONFIG_DIR);
            mainConfig.Load();

            pcInfoConfig = new CPCInfoConfig(PROGRAM_DATA_ROOT + PROGRAM_CONFIG_DIR);
            pcInfoConfig.Load();

            //start log
            BuildInstHtmlPath();
            // Debug mode logs everything. Otherwise only LOGLEVEL.ERROR entries are written.
            CLogWriter.Initialize(PROGRAM_DATA_ROOT + PROGRAM_LOG_DIR, mainConfig.IsDebugLogMode() ? LOGLEVEL.DEBUG : LOGLEVEL.ERROR);
            CLogWriter.Start();

            CLogWriter.DebugPrint("***** Pairing Wizard *****");
            CLogWriter.DebugPrint("==== Configuration ====");
            CLogWriter.DebugPrint("CameraDetectTimeout={0}", mainConfig.CameraDetectTimeout());
            CLogWriter.DebugPrint("CameraDisconnectTimeout={0}", mainConfig.CameraDisconnectTimeout());
            CLogWriter.DebugPrint("CameraPort={0}", mainConfig.CameraPort());
            CLogWriter.DebugPrint("ImportPCPort={0}", mainConfig.ImportPCPort());
            CLogWriter.DebugPrint("LogonPopupShowTime={0}", mainConfig.LogonPopupShowTime());
            CLogWriter.DebugPrint("MaxPairingData={0}", mainConfig.MaxPairingData());
            CLogWriter.DebugPrint("MaxSaveHistories={0}", mainConfig.MaxSaveHistories());
            CLogWriter.DebugPrint("MaxShowHistories={0}", mainConfig.MaxShowHistories());
            CLogWriter.DebugPrint("PairingPCPort={0}", mainConfig.PairingPCPort());
            CLogWriter.DebugPrint("StartPopupShowTime={0}", mainConfig.StartPopupShowTime());
            CLogWriter.DebugPrint("WebHelpURL={0}", mainConfig.WebHelpURL());
            CLogWriter.DebugPrint("Locale={0}", mainConfig.LocaleName());
            CLogWriter.DebugPrint("WebURL={0}", mainConfig.WebURL());
            CLogWriter.DebugPrint("SendArpRetry={0}", mainConfig.SendArpRetry());
            CLogWriter.DebugPrint("SendArpWait={0}", mainConfig.SendArpWait());
            CLogWriter.DebugPrint("==== PC Name ====");
            CLogWriter.DebugPrint("PC Name={0}", pcInfoConfig.PCName());

            CLogWriter.DebugPrint("");
            CLogWriter.DebugPrint("Culture={0}", Thread.CurrentThread.CurrentUICulture.ToString());

            InitializeComponent();

            Icon = Properties.Resources.TaskTrayIcon;

            m_ThisHostName = pcInfoConfig.PCName();
            // Appends to the designer text, so the label reads its resource prefix followed by the
            // PC name from the PC info config.
            lblThisPCName.Text += m_ThisHostName;

            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);

            // The config value is in seconds and Interval is in milliseconds, so 60 becomes 60000.
            // The timer stays off until a Step2 page enables it.
            timCameraDetectTimeout.Interval = (int)mainConfig.CameraDetectTimeout() * 1000;
            m_DSCCallback.m_CameraRegistInfo = new CCameraRegistInfo();
            m_DSCCallback.OnRecvRegister = new CDSCCallback.DSCEvent(OnRecvRegister);
            m_DSCCallback.OnRecvError = new CDSCCallback.DSCErrEvent(OnRecvError);
            m_DSCCallback.OnDisconnect = new CDSCCallback.DSCErrEvent(OnDisconnect);
            m_DSCCallback.IsWaitRegister = new CDSCCallback.DSCEventBool(IsWaitRegister);

            // An empty directory is passed when debug logging is off.
            String logDir = mainConfig.IsDebugLogMode() ? PROGRAM_DATA_ROOT + PROGRAM_LOG_DIR : "" ;
            controlFFWB = CFFWBController.CreateObject(
                m_DSCCallback,
                m_ThisHostName,
                logDir,
                mainConfig.CameraDisconnectTimeout(),
                mainConfig.SendArpRetry(),
                mainConfig.SendArpWait());
        }

        /// <summary>
        /// Matches the exact UI culture LCID against the listed values, each of which selects the
        /// manual named in its branch. A culture not listed, including another regional variant of
        /// a listed language, falls to the else branch and gets the English manual.
        /// </summary>
        private void BuildInstHtmlPath()
        {
            int iCurrentCulture = Thread.CurrentThread.CurrentUICulture.LCID;

            if (iCurrentCulture == 0x0411)
            {
                m_InstHtml = PROGRAM_DATA_ROOT + PROGRAM_HTML_DIR + @"\" + HTML_NAME_JA;
            }
            else if (iCurrentCulture == 0x0409)
            {
                m_InstHtml = PROGRAM_DATA_ROOT + PROGRAM_HTML_DIR + @"\" + HTML_NAME_EN;
            }
            else if (iCurrentCulture == 0x040C)
            {
                m_InstHtml = PROGRAM_DATA_ROOT + PROGRAM_HTML_DIR + @"\" + HTML_NAME_FR;
            }
            else if (iCurrentCulture == 0x0407)
            {
                m_InstHtml = PROGRAM_DATA_ROOT + PROGRAM_HTML_DIR + @"\" + HTML_NAME_DE;
            }
            else if (iCurrentCulture == 0x0C0A)
            {
                m_InstHtml = PROGRAM_DATA_ROOT + PROGRAM_HTML_DIR + @"\" + HTML_NAME_ES;
            }
            else if (iCurrentCulture == 0x0410)
            {
                m_InstHtml = PROGRAM_DATA_ROOT + PROGRAM_HTML_DIR + @"\" + HTML_NAME_IT;
            }
            else if (iCurrentCulture == 0x0412)
            {
                m_InstHtml = PROGRAM_DATA_ROOT + PROGRAM_HTML_DIR + @"\" + HTML_NAME_KO;
            }
            else if (iCurrentCulture == 0x0416)
            {
                m_InstHtml = PROGRAM_DATA_ROOT + PROGRAM_HTML_DIR + @"\" + HTML_NAME_PT;
            }
            else if (iCurrentCulture == 0x0419)
            {
                m_InstHtml = PROGRAM_DATA_ROOT + PROGRAM_HTML_DIR + @"\" + HTML_NAME_RU;
            }
            else if (iCurrentCulture == 0x0804)
            {
                m_InstHtml = PROGRAM_DATA_ROOT + PROGRAM_HTML_DIR + @"\" + HTML_NAME_ZH;
            }
            else
            {
                m_InstHtml = PROGRAM_DATA_ROOT + PROGRAM_HTML_DIR + @"\" + HTML_NAME_EN;
            }
        }

        /// <summary>
        /// Sizing runs in two passes. The first estimates the outer size from the caption and 3D
        /// border metrics. The second measures the actual ClientSize and adds the difference.
        /// Example: if ClientSize.Width comes out 796, Width grows by 4 to reach 800.
        /// </summary>
        private void OnShown(object sender, EventArgs e)
        {
            // Adjust Form size to Client size=800x570
            this.Width = CLIENT_RECT_W + SystemInformation.Border3DSize.Width * 2;
            this.Height = CLIENT_RECT_H + SystemInformation.CaptionHeight + SystemInformation.Border3DSize.Height * 2;
            Invalidate();
            if (this.ClientSize.Width != CLIENT_RECT_W)
            {
                this.Width = this.Width + (CLIENT_RECT_W - this.ClientSize.Width);
            }
            if (this.ClientSize.Height != CLIENT_RECT_H)
            {
                this.Height = this.Height + (CLIENT_RECT_H - this.ClientSize.Height);
            }
            Invalidate();

            this.Text = Properties.Resources.TitleBarString;

            // create warning icon
            Bitmap img = new Bitmap(picWarnIcon.Width, picWarnIcon.Height);
            // The system warning icon is drawn once into a bitmap sized to picWarnIcon and used by
            // both warning picture boxes. picWarnIcon2 is assumed to have the same size.
            Graphics g = Graphics.FromImage(img);
            g.DrawIcon(SystemIcons.Warning, picWarnIcon.ClientRectangle);
            g.Dispose();
            picWarnIcon.BackgroundImage = img;
            picWarnIcon2.BackgroundImage = img;

            // CurrentStep is already Step1 here, so ChangeViewByStep does not call StopDiscover on
            // this first page change.
            ChangeViewByStep(StepMode.Step1);
        }

        /// <summary>
        /// Runs on every close path (Cancel, OK, disconnect dialog or the title bar) and releases
        /// the controller.
        /// </summary>
        private void OnClosing(object sender, FormClosingEventArgs e)
        {
            CLogWriter.DebugPrint("[Closing]");
            controlFFWB.Release();
        }

        /// <summary>
        /// Single place that switches pages. The form is disabled with a wait cursor while it
        /// works. It shows exactly one panel, turns the detect timer and discovery on or off, and
        /// on Step3 decides whether pairing is allowed.
        /// </summary>
        private void ChangeViewByStep(StepMode step)
        {
            // 表示切り替え中はウエイトカーソルを表示して、
            // コントロールは操作できないように無効にする
            Cursor oldcur = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            this.Enabled = false;

            if (step == StepMode.Step1)
            {
                // Discovery is stopped only when going from Step2 back to Step1. Moving from Step2
                // to Step3 leaves it running until OK or Cancel stops it.
                if (CurrentStep == StepMode.Step2_1 ||
                    CurrentStep == StepMode.Step2_2)
                {
                    controlFFWB.StopDiscover();
                    CLogWriter.DebugPrint("[Stop UDP]");
                }
            }

            // Assigned before the switch and the Step3 checks, because the table-full test below
            // compares CurrentStep with Step3_2.
            CurrentStep = step;
            switch (step)
            {
                case StepMode.Step1:
                    CLogWriter.DebugPrint("[Show] Step1");
                    timCameraDetectTimeout.Enabled = false;
                    pnlStep1.Visible = true;
                    pnlStep2.Hide();
                    pnlStep3_1.Hide();
                    pnlStep3_2.Hide();

                    if (File.Exists(m_InstHtml))
                    {
                        htmlView1.Navigate(m_InstHtml + HTML_TAG_STEP1);
                    }
                    break;

                case StepMode.Step2_1:
                    CLogWriter.DebugPrint("[Show] Step2 Auto");
                    timCameraDetectTimeout.Enabled = true;
                    lblStepCaption2.Visible = true;
                    lblStepCaption2_2.Hide();
                    pnlStep2.Visible = true;
                    pnlStep1.Hide();
                    pnlStep3_1.Hide();
                    pnlStep3_2.Hide();

                    if (File.Exists(m_InstHtml))
                    {
                        htmlView2.Navigate(m_InstHtml + HTML_TAG_STEP2_1);
                    }
                    break;

                case StepMode.Step2_2:
                    CLogWriter.DebugPrint("[Show] Step2 Manual");
                    timCameraDetectTimeout.Enabled = true;
                    lblStepCaption2_2.Visible = true;
                    lblStepCaption2.Hide();
                    pnlStep2.Visible = true;
                    pnlStep1.Hide();
                    pnlStep3_1.Hide();
                    pnlStep3_2.Hide();

                    if (File.Exists(m_InstHtml))
                    {
                        htmlView2.Navigate(m_InstHtml + HTML_TAG_STEP2_2);
                    }
                    break;

                case StepMode.Step3_1:
                    CLogWriter.DebugPrint("[Show] Step3 Registered Camera");
                    timCameraDetectTimeout.Enabled = false;
                    lblCameraName3_1.Text = m_CameraName;
                    pnlStep3_1.Visible = true;
                    pnlStep1.Hide();
                    pnlStep2.Hide();
                    pnlStep3_2.Hide();
                    break;

                case StepMode.Step3_2:
                    CLogWriter.DebugPrint("[Show] Step3 New Camera");
                    timCameraDetectTimeout.Enabled = false;
                    lblCameraName3_2.Text = m_CameraName;
                    pnlStep3_2.Visible = true;
                    pnlStep1.Hide();
                    pnlStep2.Hide();
                    pnlStep3_1.Hide();
                    break;

                default:
                    break;
            }


            // Discovery starts only after the Step2 panel is visible and the timer is armed, so
            // the timeout covers the whole wait for a REGISTER.
            if (step == StepMode.Step2_1 || step == StepMode.Step2_2)
            {
                CLogWriter.DebugPrint("[Start UDP]");
                controlFFWB.StartDiscover();
            }
            else
            {
                if (step == StepMode.Step3_1 || step == StepMode.Step3_2)
                {
                    // Cleared on every entry to Step3 so a denial from an earlier camera does not
                    // carry over.
                    m_bPairingDenied = false;

                    // 既存のカメラ情報を取得して、現在のOSのユーザ名と違う
                    // 場合はOKボタンを無効とする
                    bool otherOwned = IsOtherOwnedCamera();
                    
                    // OKボタンの制御
                    btnSaveChange3_1.Enabled = !otherOwned;
                    // Only the change-folder buttons are disabled. The OK buttons stay active, and
                    // OnWizardOK consults m_bPairingDenied instead.
                    btnSaveChange3_2.Enabled = !otherOwned;

                    CLogWriter.DebugPrint("   {0} is {1}mine.", m_CameraName, otherOwned ? "not " : "");
                    // 警告文等
                    lblWarnLinkOff.Text = Properties.Resources.WarnInheritless;
                    // Resets the Step3_2 frame and warning to their normal state before the checks
                    // below may switch them on.
                    picFrame3_2.BackgroundImage = DRAVONOR.Properties.Resources.back03_300;
                    picWarnIcon2.Visible = false;
                    lblWarnMsg.Visible = false;

                    if (otherOwned)
                    {
                        lblWarnLinkOff.Text = Properties.Resources.WarnOtherUserSetting;

                        CLogWriter.DebugPrint(lblWarnLinkOff.Text);

                        m_bPairingDenied = true;
                    }

                    // データベース読み込み
                    CCameraPairInfoList pairList = new CCameraPairInfoList(100000, PROGRAM_DATA_ROOT + PROGRAM_TABLE_DIR);
                    pairList.Load();
                    if ((pairList.GetList().Count >= mainConfig.MaxPairingData()) && (CurrentStep == StepMode.Step3_2))
                    {
                        lblWarnMsg.Text = Properties.Resources.WarnNoMoreCamera;
                        picFrame3_2.BackgroundImage = DRAVONOR.Properties.Resources.back03_2_300; //Activate The Warning Frame (Red one)
                        picWarnIcon2.Visible = true;
                        lblWarnMsg.Visible = true;


                        // OKボタンの制御
                        btnSaveChange3_1.Enabled = false;
                        btnSaveChange3_2.Enabled = false;

                        CLogWriter.DebugPrint(lblWarnMsg.Text);

                        m_bPairingDenied = true;
                    }
                }
            }

            Cursor.Current = oldcur;
            this.Enabled = true;
        }

        // 小さいボタンの状態を作る
        private void OnBtnSmallMouseDown(object sender, MouseEventArgs e)
        {
            // Each Mouse handler pair swaps in the pressed image on MouseDown and restores the
            // normal one on MouseUp. The sender is cast to Button because the designer wires these
            // handlers only to buttons.
            Button evbtn = (Button)sender;
            evbtn.Image = Properties.Resources.Button_small_off02;
        }

        private void OnBtnSmallMouseUp(object sender, MouseEventArgs e)
        {
            Button evbtn = (Button)sender;
            evbtn.Image = Properties.Resources.Button_small02;
        }

        // 白いボタン用 状態を作る
        private void OnBtnWhiteSmallMouseDown(object sender, MouseEventArgs e)
        {
            Button evbtn = (Button)sender;
            evbtn.Image = Properties.Resources.Button_savechange_off02;
        }

        private void OnBtnWhiteSmallMouseUp(object sender, MouseEventArgs e)
        {
            Button evbtn = (Button)sender;
            evbtn.Image = Properties.Resources.Button_savechange02;
        }

        // 大きいボタンの状態を作る
        private void OnBtnBigMouseDown(object sender, MouseEventArgs e)
        {
            Button evbtn = (Button)sender;
            evbtn.Image = Properties.Resources.Button_big_off02;
        }

        private void OnBtnBigMouseUp(object sender, MouseEventArgs e)
        {
            Button evbtn = (Button)sender;
            evbtn.Image = Properties.Resources.Button_big02;
        }


        // Cancel
        private void OnWizardCancel(object sender, EventArgs e)
        {
            CLogWriter.DebugPrint("[Wizard Canceled]");

            Cursor oldcur = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            this.Enabled = false;

            // The error and disconnect callbacks are detached first, so a disconnect caused by
            // cancelling does not open the disconnect dialog on a closing form.
            m_DSCCallback.OnRecvError = null;
            m_DSCCallback.OnDisconnect = null;
            controlFFWB.ResRegisterCancel();
            controlFFWB.StopDiscover();

            this.Hide();
            // Mono ignores Close on a disabled form, so the form is enabled again first.
            this.Enabled = true;
            this.Close();

            Cursor.Current = oldcur;
        }

        private void OnWizardOK(object sender, EventArgs e)
        {
            CLogWriter.DebugPrint("[Wizard OK]");

            Cursor oldcur = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            this.Enabled = false;

            // As in Cancel, callbacks are detached before the controller is told anything, so the
            // answer sent to the camera cannot trigger PairingDisconnect.
            m_DSCCallback.OnRecvError = null;
            m_DSCCallback.OnDisconnect = null;

            if (m_bPairingDenied == false)
            {
                // The chosen folder is stored in the registration info before the acknowledgement
                // is sent and before discovery stops.
                m_DSCCallback.m_CameraRegistInfo.m_SaveFolder = m_SaveFolder;
                controlFFWB.ResRegisterAck();
                controlFFWB.StopDiscover();

                // save
                CCameraPairInfo pair = new CCameraPairInfo(PROGRAM_DATA_ROOT + PROGRAM_TABLE_DIR);
                pair.SetCameraName(m_CameraName);
                pair.SetSaveFolder(m_SaveFolder);
                pair.SetUserName(Environment.UserName);
                pair.SetMacAddress(new CMacAddress(m_CameraMacAddress));
                // A failed save only shows and logs an error. The registry update and browser
                // launch below still run.
                if (pair.Save() == false)
                {
                    MessageBox.Show("Pairing Failed.", Properties.Resources.TitleBarString, MessageBoxButtons.OK, MessageBoxIcon.Error);

                    CLogWriter.Print(LOGLEVEL.ERROR, "Pairing failed.");
                }
                // The table is reloaded after the save so updateRegistry sees the pair just
                // written.
                CCameraPairInfoList pairList = new CCameraPairInfoList(100000, PROGRAM_DATA_ROOT + PROGRAM_TABLE_DIR);
                pairList.Load();
                updateRegistry(pairList);

                // Default Browser Invoke
                try
                {
                    // Uses the browser executable found in the registry with the config URL as
                    // argument. An empty path makes Process.Start throw, which lands in the catch
                    // and is logged.
                    using (Process myProc = new Process())
                    {
                        myProc.StartInfo.FileName = GetDefaultBrowserPath();
                        myProc.StartInfo.Arguments = mainConfig.WebURL();
                        myProc.Start();
                    }
                }
                catch (Exception e2)
                {
                    CLogWriter.Print(LOGLEVEL.ERROR, "URL \"{0}\" open failed.\r\n{1}", m_InstHtml + HTML_TAG_COMPLETE, e2.Message);
                }
            }
            else
            {
                // Discardskip
                controlFFWB.ResRegisterCancel();
                controlFFWB.StopDiscover();
            }
            this.Hide();
            // Mono ignores Close on a disabled form, so the form is enabled again first.
            this.Enabled = true;
            this.Close();

            Cursor.Current = oldcur;
        }

        // goto Step1
        private void OnGotoStep1(object sender, EventArgs e)
        {
            ChangeViewByStep(StepMode.Step1);
        }

        // goto Step2-2 (Manual)
        private void OnManualSetting(object sender, EventArgs e)
        {
            ChangeViewByStep(StepMode.Step2_2);
        }

        // goto Step2-1 (WPS)
        private void OnWPSSetting(object sender, EventArgs e)
        {
            ChangeViewByStep(StepMode.Step2_1);
        }

        /// <summary>
        /// Compares the path root with each drive name, ignoring case, and stops at the first
        /// matching drive. Example: "Z:\Photos" has root "Z:\", which is true only if drive Z: is a
        /// network drive. A UNC root such as "\\srv\share" matches no drive, so the caller tests
        /// for the leading backslashes separately.
        /// </summary>
        private bool isNetworkFolder(string path)
        {
            bool ret = false;

            string pathRoot = Path.GetPathRoot(path);

            foreach (DriveInfo drive in DriveInfo.GetDrives())
            {
                if (String.Compare(drive.Name, pathRoot, true) == 0)
                {
                    if (DriveType.Network == drive.DriveType)
                    {
                        ret = true;
                        break;
                    }
                    break;
                }
            }
            return ret;
        }

        // update usersave_folder
        private bool updateRegistry(CCameraPairInfoList pairList)
        {
            // Joins the save folders of every pair owned by the current user with semicolons.
            // Example: pairs with "C:\A" and "D:\B" give "C:\A;D:\B", and no pairs give an empty
            // string. The user name is compared exactly, with case. Any exception is swallowed and
            // reported only through the return value.
            bool updated = false;
            RegistryKey regKey = null;
            try
            {
                StringBuilder regBuff = new StringBuilder();
                foreach (CCameraPairInfo pair in pairList.GetList())
                {
                    if (pair.GetUserName() == Environment.UserName)
                    {
                        if (regBuff.Length > 0)
                        {
                            regBuff.Append(";");
                        }
                        regBuff.Append(pair.GetSaveFolder());
                    }
                }

                // write to registory
                regKey = Registry.CurrentUser.CreateSubKey(regKey_PCAutoSave);
                // CreateSubKey opens the key, creating it first if needed, and the whole value is
                // replaced on each call.
                regKey.SetValue(regVal_Folder, regBuff.ToString());

                updated = true;
            }
            catch (Exception)
            {
            }
            finally
            {
                if (regKey != null)
                {
                    regKey.Close();
                }
            }

            return updated;
        }

        private void OnChangeSaveFolder(object sender, EventArgs e)
        {
            CLogWriter.DebugPrint("[Change Save folder]");
            folderBrowser.SelectedPath = SaveFolder;
            // -1 marks the folder dialog as open. A disconnect that arrives while it is open
            // stores its reason here instead of opening a second modal dialog.
            folderBrowser.Tag = -1;

            try
            {
                // ShowDialog runs a modal message loop, so a marshalled OnDisconnect can execute
                // during this call and reach PairingDisconnect.
                if (folderBrowser.ShowDialog(this) == DialogResult.OK)
                {
                    // Network locations are rejected, both UNC paths and mapped network drives,
                    // and a folder without write access is rejected after that. SaveFolder changes
                    // only when both checks pass, and cancelling the dialog leaves it unchanged.
                    if (folderBrowser.SelectedPath.StartsWith(@"\\") ||
                        isNetworkFolder(folderBrowser.SelectedPath))
                    {
                        string strErrMessage = Properties.Resources.WarnSelectLocalFoler;
                        MessageBox.Show(strErrMessage, Properties.Resources.TitleBarString, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        CLogWriter.DebugPrint(strErrMessage);
                    }
                    else
                    {
                        if (false == CFilePermission.HaveWriteAccess(folderBrowser.SelectedPath))
                        {
                            string strErrMessage = Properties.Resources.WarnSelectFolderWritable;
                            MessageBox.Show(strErrMessage, Properties.Resources.TitleBarString, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            CLogWriter.DebugPrint(strErrMessage);
                        }
                        else
                        {
                            SaveFolder = folderBrowser.SelectedPath;

                            CLogWriter.DebugPrint("New Folder is \"{0}\"", SaveFolder);
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                // A value other than -1 is a deferred disconnect reason. Tag is cleared before
                // PairingDisconnect is called, so that call shows the dialog instead of deferring
                // again.
                if ((int)folderBrowser.Tag != -1)
                {
                    int reason = (int)folderBrowser.Tag;
                    folderBrowser.Tag = null;

                    PairingDisconnect(reason);
                }
                else
                {
                    folderBrowser.Tag = null;
                }
            }
        }
        /// <summary>
        /// Converts the MAC to dash form, e.g. "01:23:45:67:89:ab" becomes "01-23-45-67-89-ab", and
        /// looks the camera up by name and MAC. It returns null if the table cannot be loaded or
        /// has no match.
        /// </summary>
        private CCameraPairInfo IsRegisteredCamera(CCameraRegistInfo registInfo)
        {
            String macaddress = registInfo.m_MacAddress.Replace(':', '-');

            CCameraPairInfoList pairList = new CCameraPairInfoList(mainConfig.MaxPairingData(), PROGRAM_DATA_ROOT + PROGRAM_TABLE_DIR);
            if (pairList.Load())
            {
                return pairList.Find(registInfo.m_Name, macaddress);
            }
            return null;
        }

        private void PairingDisconnect(int reason)
        {
            // A disconnect that follows an empty-MAC registration returns to Step1 silently,
            // because CheckMacAddress already told the user.
            if(m_bMacAddressNull)
            {
                m_bMacAddressNull = false;

                ChangeViewByStep(StepMode.Step1);
                return;
            }

            // A non-null Tag means the folder dialog is open. Only the reason is recorded here,
            // and OnChangeSaveFolder replays it after the dialog closes.
            if (folderBrowser.Tag != null)
            {
                folderBrowser.Tag = reason;
                CLogWriter.DebugPrint("Folder browser is still open.");
                return;
            }
            DisconnectMsg frm = new DisconnectMsg(reason);
            DialogResult ret = frm.ShowDialog(this);
            // Retry restarts the wizard at Step1. Abort and every other result close the form.
            switch (ret)
            {
                case DialogResult.Retry:
                    ChangeViewByStep(StepMode.Step1);
                    break;
                case DialogResult.Abort:
                    Close();
                    break;
                default:
                    Close();
                    break;
            }
        }

        // called when camera detect time out
        private void OnCameraDetectTimeout(object sender, EventArgs e)
        {
            // Discovery and the timer are both stopped before the modal message box, so the timer
            // cannot tick again while the message is shown. The timer ticks on the UI thread, so
            // no Invoke is needed.
            controlFFWB.StopDiscover();

            timCameraDetectTimeout.Enabled = false;
            MessageBox.Show(Properties.Resources.WarnCameraDetectTimedout + "(0x00000002)", Properties.Resources.TitleBarString, MessageBoxButtons.OK, MessageBoxIcon.Information);
            CLogWriter.DebugPrint(Properties.Resources.WarnCameraDetectTimedout);

            ChangeViewByStep(StepMode.Step1);
        }

        /// <summary>
        /// True only when a stored record for this name and MAC exists and its user name differs
        /// from the current user, ignoring case. A camera with no record counts as the current
        /// user's. An empty MAC is replaced by the literal below before CMacAddress is built.
        /// </summary>
        private bool IsOtherOwnedCamera()
        {
            string macaddress = m_CameraMacAddress;
            if (String.IsNullOrEmpty(macaddress) == true)
            {
                macaddress = "00-00-00-00-00-00";
            }
            CCameraPairInfo pair = new CCameraPairInfo(PROGRAM_DATA_ROOT + PROGRAM_TABLE_DIR);
            pair.SetCameraName(m_CameraName);
            pair.SetMacAddress(new CMacAddress(macaddress));
            // データベースからカメラ情報を読み込む
            if ((pair.Load() == true) &&
                (pair.GetUserName().Equals(Environment.UserName, StringComparison.CurrentCultureIgnoreCase) == false))
            {
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Reads the default value of HKCR\http\shell\open\command and keeps only the executable.
        /// Example: "\"C:\B\b.exe\" -- \"%1\"" gives C:\B\b.exe, and "C:\b.exe %1" gives C:\b.exe.
        /// An unquoted path containing spaces is cut at the first space. A missing key, a blank
        /// value or an unclosed quote returns "".
        /// </summary>
        private string GetDefaultBrowserPath()
        {
            string browserPath = "";

            // The using statement has no braces of its own, so the if statement below is its body
            // and the key is disposed after it, including on the early returns.
            using (RegistryKey keySubKey = Registry.ClassesRoot.OpenSubKey(@"http\shell\open\command"))
            if (keySubKey != null)
            {
                string strDefaultBrowserPath = (string)keySubKey.GetValue(String.Empty);
                if (strDefaultBrowserPath == null)
                {
                    return browserPath;
                }
                strDefaultBrowserPath = strDefaultBrowserPath.Trim();
                if (strDefaultBrowserPath.Length == 0)
                {
                    return browserPath;
                }

                if (strDefaultBrowserPath[0] == '\"')
                {
                    int nSecondQt = strDefaultBrowserPath.IndexOf('\"', 1);
                    if (nSecondQt != (-1))
                    {
                        browserPath = (strDefaultBrowserPath.Substring(1, (nSecondQt - 1)));
                    }
                }
                else
                {
                    int nCharPos = strDefaultBrowserPath.IndexOf(' ');
                    if (nCharPos != (-1))
                    {
                        browserPath = (strDefaultBrowserPath.Substring(0, nCharPos));
                    }
                    else
                    {
                        browserPath = strDefaultBrowserPath;
                    }
                }
            }

            return browserPath;
        }
    }
}
