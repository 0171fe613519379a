/*
 * Shows one modeless window that lists the camera pairings loaded from a directory, lets the
 * current Windows user change a pairing's save folder or remove a pairing, and reports how much
 * that folder holds. ShowSetting keeps the open instance in a static field, and FormClosed clears
 * it. Selecting a pairing owned by Environment.UserName starts a worker thread. The worker walks
 * the save folder recursively and passes running totals back to the status box through Invoke.
 * Choosing another pairing, closing the window or starting a new walk aborts the previous worker.
 * After each removal or folder change, the whole pair list is written to the registry again.
 */
using System;
using System.Security.Cryptography;
using System.Windows.Forms;
using System.IO;
using System.Threading;

using DRAVONOR.PCAutoSave.Util;
using DRAVONOR.Properties;

namespace DRAVONOR
{
    public partial class ChangeAutoSaveSetting : Form
    {
        /// <summary>
        /// Binary unit thresholds, each 1024 times the one before. SIZE_TB is 2^40, which still
        /// fits in a long.
        /// </summary>
        static long SIZE_KB = 1024,
                    SIZE_MB = SIZE_KB * SIZE_KB,
                    SIZE_GB = SIZE_KB * SIZE_KB * SIZE_KB,
                    SIZE_TB = SIZE_KB * SIZE_KB * SIZE_KB * SIZE_KB;

        /// <summary>
        /// The open window, or null when none is open. FormClosed resets it to null.
        /// </summary>
        static ChangeAutoSaveSetting m_SettingWnd = null;

        private CMainConfig m_mainConfig;
        /// <summary>
        /// The combo box items are added in this list's order, so cmbCamera.SelectedIndex is used
        /// directly as an index into GetList().
        /// </summary>
        private CCameraPairInfoList m_PairList;

        /// <summary>
        /// The arguments are used only when a new window is created. If a window is already open,
        /// it is just brought forward and keeps its original config and directory.
        /// </summary>
        public static void ShowSetting(CMainConfig mainCfg, string filedir)
        {
            if (m_SettingWnd == null)
            {
                m_SettingWnd = new ChangeAutoSaveSetting(mainCfg, filedir);
                m_SettingWnd.Show();
            }
            else
            {
                m_SettingWnd.Activate();
                // Win7対応 アクティベートに加えて、最前面ウィンドウにすることで Win7でもウィンドウ認識できるように。
                m_SettingWnd.TopMost = true;
                // TopMost is switched straight back off so the window rises once but does not stay
                // above other windows.
                m_SettingWnd.TopMost = false;
            }
        }

        private string m_FileDir = "";
        public ChangeAutoSaveSetting(CMainConfig mainCfg, string filedir)
        {
            m_mainConfig = mainCfg;
            m_FileDir = filedir;
            // The pair list must exist before LoadSettings runs, because LoadSettings calls its
            // Load.
            m_PairList = new CCameraPairInfoList(100000u, m_FileDir);
            InitializeComponent();
            // The handle is made before the pairings are loaded, so that the status thread the
            // first selection starts hands its results to this thread through Invoke.
            CreateHandle();
            // フォームサイズの変更
            Width = 512;
            Height = 384;
            // ペア設定読み込み
            if (LoadSettings()==0)// fail    
            {
                // LoadSettings returns 0 when loading fails and also when it succeeds with no
                // pairings, so both cases leave every control disabled.
                cmbCamera.Enabled = false;
                btnRemoveCameraSetting.Enabled = false;
                btnChangeSaveFolder.Enabled = false;
            }
        }

        private void OnCameraSelectChange(object sender, EventArgs e)
        {
            txtCameraStatus.Text = "";
            // Folder change and statistics are offered only for pairings whose stored user name
            // equals the current Windows user; any other pairing, or no selection, takes this
            // branch.
            if ((cmbCamera.SelectedIndex==-1) || (m_PairList.GetList()[cmbCamera.SelectedIndex].GetUserName() != Environment.UserName))
            {
                // Remove Camera が可能であればその他を無効にし、ステータス読み込みスレッドを止める
                if (m_CameraStatsLoadThread != null)        // スレッドが居たら 止めて 破棄
                {
                    if (m_CameraStatsLoadThread.IsAlive)
                    {
                        // スレッドが止まるまで ステータス表示エリアを空文字列繰り返して待つ
                        m_CameraStatsLoadThread.Abort();
                        // The UI thread keeps pumping messages with DoEvents while the aborted
                        // worker finishes, so an Invoke the worker is blocked in can still run.
                        // The text is cleared on every pass because such an Invoke can write a
                        // status line.
                        while (m_CameraStatsLoadThread.IsAlive)
                        {
                            txtCameraStatus.Text = "";
                            System.Windows.Forms.Application.DoEvents();
                        }
                    }
                    m_CameraStatsLoadThread = null;
                }
                btnChangeSaveFolder.Enabled = false;
                // A pairing owned by another user can still be removed; only an empty selection
                // disables removal.
                btnRemoveCameraSetting.Enabled = (cmbCamera.SelectedIndex == -1) ? false : true;
                txtCameraStatus.Enabled = false;
                txtCameraStatus.Text = "";

            }
            else
            {
                // カメラ設定を選択している場合は 他の操作を可能にして ステータス読み込みスレッドを起動を要求する
                btnChangeSaveFolder.Enabled = true;
                btnRemoveCameraSetting.Enabled = true;
                txtCameraStatus.Enabled = true;
                KickLoadCameraStats(m_PairList.GetList()[cmbCamera.SelectedIndex]);
            }
        }

        private void OnDeleteCameraSetting(object sender, EventArgs e)
        {
            // Guards the list lookup below against an empty selection or an empty list.
            if (cmbCamera.SelectedIndex == -1 || m_PairList.GetList().Count == 0)
                return;

            DialogResult dlgRes;
            CCameraPairInfo info = m_PairList.GetList()[cmbCamera.SelectedIndex];

            string msg = lblRemoveDlgDescription.Text;
            // Appends the camera name on its own tab-indented line under the confirmation text.
            msg += "\r\n\t" + info.GetCameraName();

            CLogWriter.DebugPrint(
                    "[Delete] Pairing -->\"{0}\", \"{1}\""
                , info.GetCameraName()
                , info.GetMacAddress().ToHexString()
            );

            dlgRes = MessageBox.Show(
                  msg
                , lblRemoveDlgCaption.Text
                , MessageBoxButtons.OKCancel
                , MessageBoxIcon.Question
                , MessageBoxDefaultButton.Button2
            );

            if (dlgRes == DialogResult.OK)
            {
                // The pairing is identified by its camera name together with its MAC address as a
                // hex string. Only a failure is shown to the user; success is only logged.
                bool b = m_PairList.Unlink(info.GetCameraName(), info.GetMacAddress().ToHexString());
                // 結果を表示
                if (!b)
                {
                    MessageBox.Show(
                              b ? lblRemoveSuccessDlgDescription.Text : lblRemoveFailDlgDescription.Text
                            , lblRemoveDlgCaption.Text
                            , MessageBoxButtons.OK
                            , b ? MessageBoxIcon.Information: MessageBoxIcon.Warning
                    );
                }
                CLogWriter.DebugPrint(
                        "\t---> [OK] : {0}"
                        , b ? "Success" : "Fail"
                );

                // ペア設定一覧, ComboBox の更新
                if (LoadSettings() == 0)// fail    
                {
                    // Reloading refills the combo box. With pairings left, it selects index 0,
                    // which fires OnCameraSelectChange for the new first entry; with none left or
                    // a failed load, everything is disabled here.
                    cmbCamera.Enabled = false;
                    btnRemoveCameraSetting.Enabled = false;
                    btnChangeSaveFolder.Enabled = false;
                    txtCameraStatus.Enabled = false;
                    txtCameraStatus.Text = "";
                }
                // Runs whether or not the unlink succeeded, so the registry mirrors whatever the
                // list holds after the reload.
                updateRegistry();	// ChangeAutoSaveSettingで参照するのはMainConfigじゃないので自分で更新
            }
            else
            {
                CLogWriter.DebugPrint("\t---> [Cancel]");
            }
        }

        /// <summary>
        /// Compares the path's root, such as "Z:\", with each drive's name, ignoring case. It
        /// returns true only when the matching drive is a network drive. A root that matches no
        /// drive, as with a UNC path, returns false, so callers also check for a leading "\\"
        /// themselves.
        /// </summary>
        private bool isNetworkFolder(string path)
        {
            bool bResult = false;

            string rootpath = Path.GetPathRoot(path);
            DriveInfo[] arrDrive = DriveInfo.GetDrives();
            foreach (DriveInfo aDriveInfo in arrDrive)
            {
                if (String.Compare(aDriveInfo.Name, rootpath, true) == 0)
                {
                    if (aDriveInfo.DriveType != DriveType.Network)
                        break;

                    bResult = true;
					break;
                }
            }
            return bResult;
        }

        /// <summary>
        /// Writes the whole in-memory pair list through Program.RegUpdatePairListForFFApp and
        /// returns that call's result.
        /// </summary>
        private bool updateRegistry()
        {
            // reg
            return Program.RegUpdatePairListForFFApp(m_PairList);   // Update AutoSaveManagerRegistryInfo
        }

        private void OnClickChangeFolder(object sender, EventArgs e)
        {
            if (cmbCamera.SelectedIndex == -1 || m_PairList.GetList().Count == 0)
                return;

            CLogWriter.DebugPrint("[Change Save folder]");

            CCameraPairInfo info = m_PairList.GetList()[cmbCamera.SelectedIndex];
            // The browser opens at the pairing's current folder.
            folderBrowserDlg.SelectedPath = info.GetSaveFolder();
            if (folderBrowserDlg.ShowDialog() == DialogResult.OK)
            {
                string newSaveFolder = folderBrowserDlg.SelectedPath;

                CLogWriter.DebugPrint(
                        "\t---> [OK] \"{0}\""
                        , newSaveFolder
                );

                // Network Path Check 
                if (newSaveFolder.StartsWith(@"\\") || isNetworkFolder(newSaveFolder) )
                {
                    MessageBox.Show(lblInvalidFolderMsg.Text, Resources.TitleBarString,
                        MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    CLogWriter.DebugPrint(lblInvalidFolderMsg.Text);
                    return;
                }

                if (!CFilePermission.HaveWriteAccess(newSaveFolder)) // Permission Access Check
                {
                    MessageBox.Show(lblLockedFolderMsg.Text, Resources.TitleBarString,
                        MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    CLogWriter.DebugPrint(lblLockedFolderMsg.Text);
                    return;
                }

                // The folder is set and saved only after both checks pass. The registry update and
                // the statistics refresh below run even if Save returns false.
                info.SetSaveFolder(newSaveFolder);
                bool b = info.Save();

                CLogWriter.DebugPrint(
                        "New Folder is \"{0}\" : {1}"
                        , newSaveFolder
                        , b?"Success":"Fail"
                );

                updateRegistry();	// ChangeAutoSaveSettingで参照するのはMainConfigじゃないので自分で更新

                // Recounts the statistics for the new folder, replacing any walk still running on
                // the old one.
                KickLoadCameraStats(info); // ステータス読み込みスレッドを起動を要求する

            }
            else
            {
                CLogWriter.DebugPrint("\t---> [Cancel]");
            }
        }

        /// <summary>
        /// btnClose is also the form's CancelButton, so Escape ends up here too. The worker is
        /// aborted but not waited for.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            if (m_CameraStatsLoadThread != null)        // スレッドが居ればキャンセルして破棄
            {
                if (m_CameraStatsLoadThread.IsAlive)
                {
                    m_CameraStatsLoadThread.Abort();
                }
                m_CameraStatsLoadThread = null;
            }
            Close();
        }

        /// <summary>
        /// ペアリング情報の読み込みとUI初期設定
        /// </summary>
        private ulong LoadSettings()
        {
            // A failed load returns 0 before the combo box is touched, so it keeps its earlier
            // items.
            if (! m_PairList.Load())
                return 0;
            int count = m_PairList.GetList().Count;

            // コンボボックスの更新
            cmbCamera.Items.Clear();
            foreach (CCameraPairInfo info in m_PairList.GetList())
            {
                cmbCamera.Items.Add(info.GetCameraName());
            }

            // 読み込んだ情報数によって、コンボボックスの選択項目を設定
            if (count > 0)
            {
                // Setting the index fires OnCameraSelectChange. For example, with three pairings,
                // three names are added, the first is selected and 3 is returned.
                cmbCamera.SelectedIndex = 0;
                // ペアリング情報読み込みで、コンボボックスで選択される項目が変わる時には OnCameraSelectChange() を implicit に呼び出して、
                // 初期データを読み込むスレッドを起動するよう要求する。
            }
            else
            {
                cmbCamera.SelectedIndex = -1;
            }

            return (ulong)count;
        }

        /// <summary>
        /// The current statistics worker, or null. It is started, aborted and cleared only from
        /// UI-thread handlers.
        /// </summary>
        private Thread m_CameraStatsLoadThread = null;

        /// <summary>
        /// ステータス読み込みスレッドをキックする。
        /// 前に起動していたステータス読み込みスレッドがあれば キャンセルして 破棄。
        /// </summary>
        private void KickLoadCameraStats(CCameraPairInfo info)
        {
            CLogWriter.DebugPrint("[Kick Status loading thread]");
            if (m_CameraStatsLoadThread != null)        // スレッドが居たら 止めて 破棄
            {
                if (m_CameraStatsLoadThread.IsAlive)
                {
                    m_CameraStatsLoadThread.Abort();
                }
                m_CameraStatsLoadThread = null;
            }

            m_CameraStatsLoadThread = new Thread(fnCameraStatsLoadProc);
            m_CameraStatsLoadThread.Start(info);
        }

        /// <summary>
        /// Delegate types that let the worker call ShowStatsText and ToggleStatsWaitCursor on the
        /// UI thread through Invoke.
        /// </summary>
        private delegate void dlgShowStatsText(CCameraPairInfo info, DirStats ds);
        private delegate void dlgToggleStatsWaitCursor();

        /// <summary>
        /// Runs on the worker thread. It turns the wait cursor on, walks the save folder, shows the
        /// final totals, and turns the cursor off in finally. Because the cursor method flips the
        /// state rather than setting it, the on and off calls must stay paired. A
        /// ThreadAbortException is rethrown by the runtime after its catch block, and other
        /// exceptions are only logged.
        /// </summary>
        private void fnCameraStatsLoadProc(object obj)
        {
            CCameraPairInfo info = (CCameraPairInfo)obj;

            // 待機カーソルをオンオフするメソッドを定義する。
            dlgToggleStatsWaitCursor wcProc = new dlgToggleStatsWaitCursor(ToggleStatsWaitCursor);
            // 待機カーソルオン
            if (InvokeRequired)
            {
                this.Invoke(wcProc);
            }
            else
            {
                ToggleStatsWaitCursor();
            }
            try{
                CLogWriter.DebugPrint(
                        "[Begin loading thread] path=\"{0}\""
                        , info.GetSaveFolder()
                );
                // 結果通知表示用のメソッドを定義する。
                dlgShowStatsText dispProc = new dlgShowStatsText(ShowStatsText);
                // A folder that does not exist is handled inside GetDirStats, where the listing
                // errors are swallowed and the totals stay as passed in.
                DirectoryInfo savedir = new DirectoryInfo(info.GetSaveFolder());
                DirStats ds = new DirStats();
                // 再帰的に調べる。ds には総和が入る。dispProc には 親に到るまでの累積値を通知する。
                ds = GetDirStats(dispProc, info, savedir, ds);
                // ステータスを表示する
                if (InvokeRequired)
                {
                    this.Invoke(dispProc, info, ds);
                }
                else
                {
                    ShowStatsText(info, ds);
                }
                CLogWriter.DebugPrint("[End loading thread]");
            }
            catch (ThreadAbortException)
            {   // nop if force detach thread
                CLogWriter.DebugPrint("[Abort loading thread]");
            }
            catch(Exception e)
            {   // error
                CLogWriter.DebugPrint("[Exception occurred loading thread\n{0}]" ,e.Message);
            }
            // 待機カーソルオフ
            finally
            {
                if (InvokeRequired)
                {
                    this.Invoke(wcProc);
                }
                else
                {
                    ToggleStatsWaitCursor();
                }
            }
        }

        /// <summary>
        /// info.SaveFolderに保存されているファイルの総量を求め、総数(ファイル数とディレクトリ数)と物理的サイズ(Byte)の和を返す。
        /// <para>※認可されていないディレクトリ等があれば、ファイル数からその分を除いて返すので、実際の個数より少なくなる可能性がある。</para>
        /// </summary>
        /// <param name="dispProc">親に到るディレクトリの途中経過を通知するデリゲート</param>
        /// <param name="info">通知する時の 引数</param>
        /// <param name="di"></param>
        /// <param name="parentStats"></param>
        /// <returns></returns>
        private DirStats GetDirStats(dlgShowStatsText dispProc, CCameraPairInfo info, DirectoryInfo di, DirStats parentStats)
        {

            DirStats ds = new DirStats();
            ds.DiskSize = parentStats.DiskSize;
            ds.NumOfFiles = parentStats.NumOfFiles;
            ds.NumOfSubdirs = parentStats.NumOfSubdirs;

            try
            {   // ファイル数を数える
                foreach (FileInfo file in di.GetFiles())
                {
                    ++ds.NumOfFiles;
                    ds.DiskSize += file.Length;
                    // Every file updates the status box, so the display counts up while the walk
                    // runs.
                    if (InvokeRequired)
                    {
                        this.Invoke(dispProc, info, ds);
                    }
                    else
                    {
                        ShowStatsText(info, ds);
                    }
                }
            }
            catch (Exception)
            {
            }

            try
            {   // ディレクトリを数える
                foreach (DirectoryInfo dir in di.GetDirectories())
                {
                    ++ds.NumOfSubdirs;
                    // 子を再帰的に調べる
                    DirStats dsChild = GetDirStats(dispProc, info, dir, ds);
                    // 値を親へ渡す
                    ds.DiskSize = dsChild.DiskSize;
                    ds.NumOfFiles = dsChild.NumOfFiles;
                    ds.NumOfSubdirs = dsChild.NumOfSubdirs;
                    // dsChild holds the running totals up to this point, not this subdirectory's
                    // own size.
                    CLogWriter.DebugPrint(
                            "\t\tchecking=\"{0}\"\n\t\t\t\tSize({1})\tDirs({2})\tFiles({3})"
                        , dir.FullName
                        , dsChild.DiskSize
                        , dsChild.NumOfSubdirs
                        , dsChild.NumOfFiles
                    );
                    if (InvokeRequired)
                    {
                        this.Invoke(dispProc, info, ds);
                    }
                    else
                    {
                        ShowStatsText(info, ds);
                    }
                }
            }
            catch (Exception)
            {
            }

            return ds;
        }

        /// <summary>
        /// info の情報とステータス情報 ds をまとめて 表示用の文字列に変換して表示する
        /// </summary>
        private void ShowStatsText(CCameraPairInfo info, DirStats ds)
        {
            // ファイルの総量計算して 読みやすい単位にして文字列にする
            string strDiskUnit = "";
            double szDisk = 0;
            if (ds.DiskSize < SIZE_KB)
            {
                strDiskUnit = "B";
                szDisk = ds.DiskSize;
            }
            else if (ds.DiskSize < SIZE_MB)
            {
                strDiskUnit = "KB";
                szDisk = ds.DiskSize / (double)SIZE_KB;
            }
            else if (ds.DiskSize < SIZE_GB)
            {
                strDiskUnit = "MB";
                szDisk = ds.DiskSize / (double)SIZE_MB;
            }
            else if (ds.DiskSize < SIZE_TB)
            {
                strDiskUnit = "GB";
                szDisk = ds.DiskSize / (double)SIZE_GB;
            }
            else
            {
                strDiskUnit = "TB";
                szDisk = ds.DiskSize / (double)SIZE_TB;
            }

            // ステータスフォーマットに当て嵌める文字列
            string status = string.Format(Resources.FmtFolderStatus, info.GetSaveFolder(), ds.NumOfFiles, ds.NumOfSubdirs, szDisk, strDiskUnit);
            txtCameraStatus.Text = status;
        }

        /// <summary>
        /// Flips the wait cursor instead of setting it, so one call turns it on and the next turns
        /// it off.
        /// </summary>
        private void ToggleStatsWaitCursor()
        {
            txtCameraStatus.UseWaitCursor = !txtCameraStatus.UseWaitCursor;
        }

        private void ChangeAutoSaveSetting_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Clearing the instance lets the next ShowSetting create a new window.
            m_SettingWnd = null;
            // Closed by the title bar too, the status thread stops with the window.
            if (m_CameraStatsLoadThread != null && m_CameraStatsLoadThread.IsAlive)
            {
                m_CameraStatsLoadThread.Abort();
            }
        }

    }
}
