/*
 * Runs the hidden main window of the tray manager. The constructor finds the shared data folder
 * under ALLUSERSPROFILE, loads the configuration and the pairing table, builds the tray UI and the
 * messenger that talks to the resident service, and starts logging. OnShown then asks the service
 * for its state. If the service is not running it shows an error and closes; otherwise it shows
 * the tray icon and a one-time balloon for the last import finished while logged off. Each tray
 * menu handler clears the menu's Tag and opens a folder, window, helper program or URL.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;

using DRAVONOR.PCAutoSave;
using DRAVONOR.PCAutoSave.Util;
using DRAVONOR.PCAutoSave.Communicator;



namespace DRAVONOR
{
    /// <summary>
    /// Managerメインウインドウフォーム
    ///   表示しないウインドウ
    /// </summary>
    public partial class MainForm : System.Windows.Forms.Form
    {
        // 関連ディレクトリ
        private string PROGRAM_DATA_ROOT;
        /// <summary>
        /// Directory names have no separators, so they are appended straight after the root's
        /// trailing backslash; the file names below carry their own leading backslash to join onto
        /// them.
        /// </summary>
        private string PROGRAM_CONFIG_DIR = "Config";
        private string PROGRAM_TABLE_DIR = "Table";
        private string PROGRAM_LOG_DIR = "Log";
        private string PROGRAM_HISTORY_FILE = @"\ImportHistory.dat";
        /// <summary>
        /// Written separately from the main history; ShowResultStillLoggedOff reads its single
        /// record once and deletes the file.
        /// </summary>
        private string PROGRAM_HISTORY_LAST_FILE = @"\ImportHistory.dat.last";

        // 実行コンフィグ
        private CMainConfig m_mainConfig;

        // サービス間メッセージングクラス
        private CManagerMessanger m_MngMessanger;


        // ウインドウ最小化検出用
        private const int WM_SYSCOMMAND = 0x0112;
        /// <summary>
        /// WndProc compares this with WParam for exact equality, so only a plain minimize command
        /// is caught.
        /// </summary>
        private IntPtr SC_MINIMIZE = (IntPtr)0xF020;


        /// <summary>
        /// MainForm 初期化
        ///   ウインドウフォーム
        /// </summary>
        public MainForm()
        {
            // Only if the path lacks ":\ProgramData" is "\Application Data" appended, giving the
            // per-machine data folder either way.
            PROGRAM_DATA_ROOT = Environment.GetEnvironmentVariable("ALLUSERSPROFILE");
            if ( !PROGRAM_DATA_ROOT.Contains(@":\ProgramData") )
            {
                PROGRAM_DATA_ROOT += @"\Application Data";
            }
            // The trailing backslash lets the subfolder names be appended directly, e.g.
            // C:\ProgramData becomes C:\ProgramData\DRAVONOR\PCAutoSave\Table\ImportHistory.dat.
            PROGRAM_DATA_ROOT += @"\DRAVONOR\PCAutoSave\";


            // 設定ファイル
            this.m_mainConfig = new CMainConfig( PROGRAM_DATA_ROOT + PROGRAM_CONFIG_DIR );
            // Loaded before anything else because the popup time, log level and help URL used
            // below all come from this object.
            this.m_mainConfig.Load();


            // スプラッシュウインドウを表示して、画面描画見るから設定を続ける
            SplashWindow sw = new SplashWindow();
            // Shown before the pairing table is loaded so the user sees something while the slower
            // setup runs.
            sw.Show();


            // ペアリング管理テーブル
            CCameraPairInfoList pairList = new CCameraPairInfoList(100000, PROGRAM_DATA_ROOT + PROGRAM_TABLE_DIR);
            // The pairing table is loaded only to be handed on to the registry in the next call;
            // the form does not keep it.
            pairList.Load();


            // “常駐サービス(ManagerService.exe)が使用するペアリングテーブル”へ保存
            Program.RegUpdatePairListForFFApp(pairList);


            // メインフォーム
            InitializeComponent();


            // マネージャメッセンジャー
            this.m_MngMessanger = new CManagerMessanger(NotifyIcon, (int)m_mainConfig.StartPopupShowTime(), BuildPopupFormats());

            // 溜まったメッセージを処理する
            System.Windows.Forms.Application.DoEvents();


            // LOG出力開始
            CLogWriter.Initialize(PROGRAM_DATA_ROOT + PROGRAM_LOG_DIR,
                m_mainConfig.IsDebugLogMode() ? LOGLEVEL.INFORMATION : LOGLEVEL.WARNING);
            // Logging is configured here, after the messenger exists; the log level is INFORMATION
            // in debug-log mode and WARNING otherwise, and the lines below dump every
            // configuration value.
            CLogWriter.Start();
            CLogWriter.DebugPrint("***** PC AutoSave Manager *****");
            CLogWriter.DebugPrint("==== Configuration ====");
            CLogWriter.DebugPrint("CameraDetectTimeout={0}", m_mainConfig.CameraDetectTimeout());
            CLogWriter.DebugPrint("CameraDisconnectTimeout={0}", m_mainConfig.CameraDisconnectTimeout());
            CLogWriter.DebugPrint("CameraPort={0}", m_mainConfig.CameraPort());
            CLogWriter.DebugPrint("ImportPCPort={0}", m_mainConfig.ImportPCPort());
            CLogWriter.DebugPrint("LogonPopupShowTime={0}", m_mainConfig.LogonPopupShowTime());
            CLogWriter.DebugPrint("MaxPairingData={0}", m_mainConfig.MaxPairingData());
            CLogWriter.DebugPrint("MaxSaveHistories={0}", m_mainConfig.MaxSaveHistories());
            CLogWriter.DebugPrint("MaxShowHistories={0}", m_mainConfig.MaxShowHistories());
            CLogWriter.DebugPrint("PairingPCPort={0}", m_mainConfig.PairingPCPort());
            CLogWriter.DebugPrint("StartPopupShowTime={0}", m_mainConfig.StartPopupShowTime());
            CLogWriter.DebugPrint("WebHelpURL={0}", m_mainConfig.WebHelpURL());
            CLogWriter.DebugPrint("Locale={0}", m_mainConfig.LocaleName());
            CLogWriter.DebugPrint("SendArpRetry={0}", m_mainConfig.SendArpRetry());
            CLogWriter.DebugPrint("SendArpWait={0}", m_mainConfig.SendArpWait());
            CLogWriter.DebugPrint("");
        }


        /****************************************
         *
         * 最小化禁止
         *   メッセージ横取りWndProc
         *
         ***************************************/
        protected override void WndProc(ref Message msg)
        {
            // 最小化はウインドウを隠してシステムに渡さない
            if ( msg.Msg == WM_SYSCOMMAND && msg.WParam == SC_MINIMIZE )
            {
                // The window is hidden instead of minimized, so it never becomes a taskbar button;
                // every other message goes on to the base class.
                this.Hide();
                return;
            }


            base.WndProc(ref msg);
        }




        /****************************************
         *
         * タスクバー非表示
         *   CreateParamsオーバーライド
         *
         ***************************************/
        protected override CreateParams CreateParams
        {
            get
            {
                // Applied when the window handle is created, so the style holds for the window's
                // whole lifetime.
                CreateParams cParams = base.CreateParams;


                // タスクバー非表示 (WS_EX_TOOLWINDOW)
                cParams.ExStyle |= 0x80;                // WS_EX_TOOLWINDOW


                // A tool window is also left out of the Alt+Tab list.
                return cParams;
            }
        }






        /************************
         *
         * OnClosing
         *   終了時にトレイアイコンを消す
         *   終了の確認は[Terminate]メニューで行う
         *
         ************************/
        private void OnClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            // Hiding the icon first removes it from the tray at once, instead of leaving it there
            // until the mouse passes over it.
            this.NotifyIcon.Visible = false;

        }


        /************************
         *
         * (コンテキスト) Terminateメニュー
         *
         * [OK]　…　実終了
         * [Cancel]あるいは[×]　…　なにもしない
         *
         ************************/
        private void OnMenuTerminate(object sender, System.EventArgs e)
        {
            TrayContextMenu.Tag = null;

            // The question comes from a designer label, so it follows the resource language.
            CLogWriter.DebugPrint(this.lblQuitMsg.Text);            // [終了しますか？]

            // Button2 (Cancel) is the default, so pressing Enter does not quit by accident.
            DialogResult res = MessageBox.Show(this.lblQuitMsg.Text,
                DRAVONOR.Properties.Resources.TitleBarString,
                MessageBoxButtons.OKCancel,
                MessageBoxIcon.Question,
                MessageBoxDefaultButton.Button2);

            if ( res == DialogResult.OK )
            {
                CLogWriter.DebugPrint( "-->[OK]" );
                TrayContextMenu.Tag = null;

                // サービスに終了指示
                this.m_MngMessanger.OrderServiceStop();

                // The service is told to stop before Close, which raises FormClosing and hides the
                // tray icon in OnClosing.
                Close();
            }
            else
            {
                // On Cancel or the dialog's close box, the service and the tray icon stay as they
                // are.
                CLogWriter.DebugPrint( "-->[Cancel]" );

            }
        }


        /************************
         *
         * NoteyfyIconクリック(任意ボタン)、マウスを離したとき
         *   コンテキストメニュー表示
         * 
         ************************/
        private void OnNotifyIconClick( object sender, MouseEventArgs e )
        {
            CLogWriter.DebugPrint( "[Show Context menu]" );
            // The private method below shows whatever menu is attached to the icon, so the menu is
            // attached only for this call and detached again afterwards.
            this.NotifyIcon.ContextMenuStrip = this.TrayContextMenu;

            // --- NotifyIconのShowContextMenuメソッドを実行する
            MethodInfo mi = typeof( NotifyIcon ).GetMethod( "ShowContextMenu",
                BindingFlags.Instance | BindingFlags.NonPublic );
            // The non-public NotifyIcon.ShowContextMenu places the menu as a right-click would,
            // for any mouse button. Where the framework lacks it (Mono), GetMethod returns null
            // and the menu is opened at the cursor instead.
            if ( mi != null )
            {
                mi.Invoke( this.NotifyIcon, null );
            }
            else
            {
                this.TrayContextMenu.Show( Control.MousePosition );
            }

            this.NotifyIcon.ContextMenuStrip = null;
        }


        /************************
         *
         * (メニュー)バージョン表示
         *
         ************************/
        private void OnMenuAbout(object sender, System.EventArgs e)
        {
            CLogWriter.DebugPrint( "[Show About]" );

            TrayContextMenu.Tag = null;

            // バージョンダイアログの表示
            About.ShowAbout();

        }


        /************************
         *
         * (メニュー)直前の自動転送の[Save]フォルダを開く
         *
         ************************/
        private void OnMenuOpenSaveFolder( object sender, System.EventArgs e )
        {
            CLogWriter.DebugPrint( "[Show Last Save folder]" );

            TrayContextMenu.Tag = null;


            //履歴を開く
            CImportHistory saveHistories = new CImportHistory(
                PROGRAM_DATA_ROOT + PROGRAM_TABLE_DIR + PROGRAM_HISTORY_FILE,
                1 );
            // Index 0 of the loaded list is used as the latest import.
            saveHistories.RewindLoad( 1 );


            // 直近履歴を取得
            string saveFolder = "";
            // Falls back to My Pictures when there is no history or when the latest import belongs
            // to another Windows user. For example, a record made under user "A" while "B" is
            // logged on opens B's My Pictures.
            if ( saveHistories.GetList().Count == 0 || 
                saveHistories.GetList()[0].GetUserName() != System.Environment.UserName )
            {
                // 履歴ない場合はユーザのマイピクチャ
                saveFolder = System.Environment.GetFolderPath(
                    System.Environment.SpecialFolder.MyPictures );
            }
            else if ( saveHistories.GetList().Count >= 1 )
            {
                // あれば直近のフォルダ
                saveFolder = saveHistories.GetList()[0].GetSavePath();
            }


            //フォルダを開く
            OpenFolderWithExplorer( saveFolder );
        }


        /************************
         *
         * (メニュー)通知履歴
         *
         ************************/
        private void OnMenuShowHistory(object sender, System.EventArgs e)
        {
            CLogWriter.DebugPrint( "[Show History]" );

            TrayContextMenu.Tag = null;


            //「通知履歴」ウインドウを開く
            AutoSaveHistory.ShowHistory( this.m_mainConfig,
                PROGRAM_DATA_ROOT + PROGRAM_TABLE_DIR + PROGRAM_HISTORY_FILE );


        }




        /************************
         *
         * (メニュー)かんたんバックアップ設定
         *
         ************************/
        private void OnMenuShowEasyBackupSetting(object sender, System.EventArgs e)
        {
            CLogWriter.DebugPrint( "[Execute Pairing Wizard]" );

            TrayContextMenu.Tag = null;

            // 起動
            System.Diagnostics.Process p = new System.Diagnostics.Process();
            // The wizard must sit next to this executable; the process is started and not waited
            // for.
            p.StartInfo.FileName = System.Windows.Forms.Application.StartupPath + @"\PairingWizard.exe";
            p.StartInfo.Arguments = @"";
            p.Start();
        }




        /************************
         *
         * (メニュー)設定変更
         *
         ************************/
        private void OnMenuChangeSetting(object sender, System.EventArgs e)
        {
            CLogWriter.DebugPrint( "[Show Setting Change window]" );

            TrayContextMenu.Tag = null;

            // 設定変更ウインドウの表示
            ChangeAutoSaveSetting.ShowSetting( this.m_mainConfig,
                PROGRAM_DATA_ROOT + PROGRAM_TABLE_DIR );

        }


        /************************
         *
         * 通知バルーンクリック時のイベント処理
         *
         *   [1]通知履歴の表示
         *
         ************************/
        private void OnNotifyBalloonClick(object sender, System.EventArgs e)
        {
            CLogWriter.DebugPrint( "[Balloon Clicked]" );

            // [1] 通知履歴の表示
            OnMenuShowHistory( sender, e );

        }





        /************************
         *
         * 保存場所フォルダを開く
         *   args フォルダ位置
         *
         ************************/
        private void OpenFolderWithExplorer( string path )
        {
            // The path is checked first: if the folder no longer exists, Explorer is given the
            // bare My Pictures path instead.
            CLogWriter.DebugPrint( "[Show folder with explirer]" );

            // フォルダ
            // 無ければユーザのマイピクチャ
            string args = System.Environment.GetFolderPath(
                System.Environment.SpecialFolder.MyPictures );

            if ( System.IO.Directory.Exists( path ) )
            {
                // "/e," opens Explorer with its folder tree pane. For example, an existing
                // "D:\Photos" gives the argument "/e, D:\Photos".
                args = string.Format( "/e, {0}", path );
            }

            CLogWriter.DebugPrint( "--->\"{0}\"", args );

            // エクスプローラ起動
            System.Diagnostics.Process.Start( "EXPLORER.EXE", args );
        }


        /************************
         *
         * (メニュー)ヘルプ
         *
         * 設定ファイルのURLを開く
         *
         ************************/
        private void OnMenuShowHelp(object sender, System.EventArgs e)
        {
            try
            {
                CLogWriter.DebugPrint( "[Show Help] URL=\"{0}\"", m_mainConfig.WebHelpURL() );
                // Starting a URL as a process hands it to the default browser; if that throws, the
                // catch below tries again.
                System.Diagnostics.Process.Start( m_mainConfig.WebHelpURL() );
            }
            catch ( Exception )
            {
                // Mono no longer hands a URL to the desktop's xdg-open itself, so it is asked directly.
                try
                {
                    // A second failure is swallowed, so a help click never raises an exception;
                    // nothing is shown to the user.
                    System.Diagnostics.Process.Start( "xdg-open", m_mainConfig.WebHelpURL() );
                }
                catch ( Exception )
                {
                }
            }
        }



        /******************************************
         *
         * OnShown
         *   起動直後
         *   常駐サービスの状態判定
         *
         *   [1]一時停止中なら再開を指示する
         *   [2]起動していない場合はエラーを表示して終了する
         *   [3]ログオフ中の取込結果を表示する
         *
         ******************************************/
        private void OnShown( object sender, System.EventArgs e )
        {
            this.Visible = false;
            // Both the form and the tray icon stay hidden until the service state is known, so a
            // failed start never shows the icon.
            this.NotifyIcon.Visible = false;

            bool isOverall = false;
            // The return codes map to the states in the log lines: 1 ready, 2 importing, 3 paused;
            // any other value counts as not running.
            switch ( this.m_MngMessanger.QueryServiceStatus() )
            {
            case 1:
                CLogWriter.DebugPrint( "[Check Service Status] --> Ready" );
                isOverall = true;
                break;
            case 2:
                CLogWriter.DebugPrint( "[Check Service Status] --> Now importing" );
                isOverall = true;
                break;
            case 3:
                CLogWriter.DebugPrint( "[Check Service Status] --> Pause" );
                // A paused service is told to resume, and the manager then starts normally.
                this.m_MngMessanger.OrderServiceStart();
                isOverall = true;
                break;
            default:
                CLogWriter.DebugPrint( "[Check Service Status] --> Not Running" );
                isOverall = false;
                break;
            }


            //エラー終了
            if ( isOverall == false )
            {
                MessageBox.Show( this.lblErrorSvcDeniedMsg.Text,
                        DRAVONOR.Properties.Resources.TitleBarString, 
                        MessageBoxButtons.OK, 
                        MessageBoxIcon.Error );
                // Close raises FormClosing, so OnClosing runs even though the icon was never
                // shown.
                Close();
                return;
            }


            //トレイにタスクを表示
            this.NotifyIcon.Visible = true;


            //取込結果を表示する
            ShowResultStillLoggedOff();
        }


        /**************************************
         *
         * ログオフ時に行われた最後の結果を表示する
         * 「*.last」の内容を一行だけ読み、削除する
         * 完了(成功)時の通知メッセージをトレイから表示
         *
         **************************************/
        private void ShowResultStillLoggedOff()
        {
            string filePath = PROGRAM_DATA_ROOT + PROGRAM_TABLE_DIR + PROGRAM_HISTORY_LAST_FILE;


            //last履歴を開く
            CImportHistory lastList = new CImportHistory( filePath, 1 );
            // Exactly one record is expected; an empty or missing file leaves nothing to report.
            lastList.RewindLoad( 1 );


            // 履歴ない場合は中止
            if ( lastList.GetList().Count != 1 )
            {
                return;
            }

            // 削除
            try
            {
                // The file is deleted before the result is checked, so any record, successful or
                // not, is reported at most once. A failed delete is ignored, and the same record
                // would then be read on the next start.
                System.IO.File.Delete( filePath );
            }
            catch ( Exception )
            {
            }


            // 直近履歴を取得
            CImportRecord lastRecord = lastList.GetList()[0];


            // 完了以外は通知しない
            if ( lastRecord.GetResult() != (int)ImportResult.Finished )
            {
                return;
            }


            //完了(成功)時の通知メッセージ
            string fmt = "";
            if ( lastRecord.GetResult() == (int)ImportResult.Finished )
            {
                fmt = this.lblLastSaveMsg_Complete.Text;
            }
            else
            {
                fmt = this.lblLastSaveMsg_Abort.Text;
            }
            // The label text holds a literal backslash-r-backslash-n sequence, which is turned
            // into a real line break for the balloon.
            fmt = fmt.Replace( "\\r\\n", "\n" );
            // Placeholders are {0} camera name, {1} completion time, {2} files copied and {3}
            // target files. For example, "{2}/{3}" with 5 copied of 8 gives "5/8".
            string str = string.Format( fmt,
                lastRecord.GetCameraName(),
                ToPopupDateString( lastRecord.GetCompleteDate() ),
                lastRecord.GetNumOfCopied(),
                lastRecord.GetNumOfTarget() );


            // メッセージポップアップ
            NotifyIcon.ShowBalloonTip(
                (int)m_mainConfig.LogonPopupShowTime() * 1000,
                DRAVONOR.Properties.Resources.TitleBarString,
                str,
                ToolTipIcon.Info );

            CLogWriter.DebugPrint( str );
        }



        /************************
         *
         * OnTrayContextMenuClosed
         *   コンテキストメニューが閉じられたら
         *   Tagを初期化
         *
         ************************/
        private void OnTrayContextMenuClosed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            this.TrayContextMenu.Tag = null;
        }




        /**************************************
         *
         * ポップアップメッセージ整形文字列を取得する
         *
         **************************************/
        Dictionary<UInt32, string> BuildPopupFormats()
        {
            // Maps message codes from the service to balloon format strings for the messenger;
            // codes mapped to "" have no text. Keys must stay unique, because Dictionary.Add
            // throws on a duplicate key.
            Dictionary<UInt32, string> fmt = new Dictionary<UInt32, string>();

            fmt.Add( 0x01000000, "" );
            fmt.Add( 0x01000001, "" );
            fmt.Add( 0x01000002, "" );
            fmt.Add( 0x01000003, DRAVONOR.Properties.Resources.FmtPickupBegin );                // [Pick up Begin]
            fmt.Add( 0x01000004, DRAVONOR.Properties.Resources.FmtPickingUp );                  // [Picking up]
            fmt.Add( 0x01000005, DRAVONOR.Properties.Resources.FmtPickupComplete );              // [Picking up Complete]
            fmt.Add( 0xE1000006, DRAVONOR.Properties.Resources.FmtTargetSearchError );        // [取込対象ファイル検索エラー]
            fmt.Add( 0x01000007, DRAVONOR.Properties.Resources.FmtFileSending );                // [Sending file]
            fmt.Add( 0x01000008, DRAVONOR.Properties.Resources.FmtFileSendComplete );          // [File send complete]
            fmt.Add( 0x01000009, DRAVONOR.Properties.Resources.FmtFileSendCanceled );           // [File send cancelled]
            fmt.Add( 0xE100000A, DRAVONOR.Properties.Resources.FmtFileSendError );                // [File send error]
            fmt.Add( 0xE0000001, DRAVONOR.Properties.Resources.FmtGenericSendError );         // [Generic send error]
            fmt.Add( 0x01100000, "" );

            return fmt;
        }



        /************************
         *
         * ポップアップメッセージ時刻を整形
         *
         ************************/
        System.String ToPopupDateString( System.DateTime tm )
        {
            // The format is picked by the application's culture ID. The EN and FR resources are
            // composite formats taking {0} year, {1} month, {2} day, {3} hour and {4} minute. The
            // JP and KO resources are DateTime custom format strings.
            switch ( System.Windows.Forms.Application.CurrentCulture.LCID )
            {
            case 1031:                 // ドイツ語
            case 1032:                 // ギリシャ語
            case 1037:                 // ヘブライ語
            case 1038:                 // ハンガリー語
            case 1039:                 // アイスランド語
                // These cultures share the EN layout. Any ID not listed, such as 1049, also falls
                // through to EN in the default case.
                return string.Format( Properties.Resources.DateFormat_EN, tm.Year, tm.Month, tm.Day, tm.Hour, tm.Minute );

            case 1033:                 // 英語 - 米国
                return string.Format( Properties.Resources.DateFormat_EN, tm.Year, tm.Month, tm.Day, tm.Hour, tm.Minute );

            case 1036:                 // フランス語
                // For example, LCID 1036 uses DateFormat_FR with the same five arguments as EN, so
                // only the resource's order and separators differ.
                return string.Format( Properties.Resources.DateFormat_FR, tm.Year, tm.Month, tm.Day, tm.Hour, tm.Minute );

            case 1040:         // イタリア語
                return string.Format( Properties.Resources.DateFormat_FR, tm.Year, tm.Month, tm.Day, tm.Hour, tm.Minute );

            case 1041:         // 日本語
                return tm.ToString( Properties.Resources.DateFormat_JP );

            case 1042:         // 韓国語
                return tm.ToString( Properties.Resources.DateFormat_KO );

            case 1046:         // ポルトガル語(ブラジル)
                return string.Format( Properties.Resources.DateFormat_EN, tm.Year, tm.Month, tm.Day, tm.Hour, tm.Minute );

            case 3082:         // スペイン語
                return string.Format( Properties.Resources.DateFormat_FR, tm.Year, tm.Month, tm.Day, tm.Hour, tm.Minute );

            case 2052:         // 中国語(簡体字)
            case 1049:         // ロシア語
            default:
                return string.Format( Properties.Resources.DateFormat_EN, tm.Year, tm.Month, tm.Day, tm.Hour, tm.Minute );
            }
        }




    }
}
