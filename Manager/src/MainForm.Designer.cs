using System;
using System.Windows.Forms;

namespace DRAVONOR
{
    partial class MainForm
    {
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose( bool disposing )
        {
            if ( disposing && (components != null) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.NotifyIcon = new System.Windows.Forms.NotifyIcon(this.components);
            this.TrayContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.OpenSaveFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.ShowHistory = new System.Windows.Forms.ToolStripMenuItem();
            this.BackupSetting = new System.Windows.Forms.ToolStripMenuItem();
            this.ChangeSetting = new System.Windows.Forms.ToolStripMenuItem();
            this.ShowHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.AboutApplication = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.ImportTerminate = new System.Windows.Forms.ToolStripMenuItem();
            this.lblErrorSvcDeniedMsg = new System.Windows.Forms.Label();
            this.lblLastSaveMsg_Complete = new System.Windows.Forms.Label();
            this.lblLastSaveMsg_Abort = new System.Windows.Forms.Label();
            this.lblQuitMsg = new System.Windows.Forms.Label();
            this.TrayContextMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // NotifyIcon
            // 
            resources.ApplyResources(this.NotifyIcon, "NotifyIcon");
            this.NotifyIcon.BalloonTipClicked += new System.EventHandler(this.OnNotifyBalloonClick);
            this.NotifyIcon.DoubleClick += new System.EventHandler(this.OnMenuOpenSaveFolder);
            this.NotifyIcon.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnNotifyIconClick);
            // 
            // TrayContextMenu
            // 
            this.TrayContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.OpenSaveFolder,
            this.ShowHistory,
            this.BackupSetting,
            this.ChangeSetting,
            this.ShowHelp,
            this.toolStripSeparator2,
            this.AboutApplication,
            this.toolStripSeparator1,
            this.ImportTerminate});
            this.TrayContextMenu.Name = "TrayContextMenu";
            this.TrayContextMenu.ShowItemToolTips = false;
            resources.ApplyResources(this.TrayContextMenu, "TrayContextMenu");
            this.TrayContextMenu.Closed += new System.Windows.Forms.ToolStripDropDownClosedEventHandler(this.OnTrayContextMenuClosed);
            // 
            // OpenSaveFolder
            // 
            this.OpenSaveFolder.Image = global::DRAVONOR.Properties.Resources.OpenSaveFolder;
            resources.ApplyResources(this.OpenSaveFolder, "OpenSaveFolder");
            this.OpenSaveFolder.Name = "OpenSaveFolder";
            this.OpenSaveFolder.Click += new System.EventHandler(this.OnMenuOpenSaveFolder);
            // 
            // ShowHistory
            // 
            this.ShowHistory.Image = global::DRAVONOR.Properties.Resources.History;
            this.ShowHistory.Name = "ShowHistory";
            resources.ApplyResources(this.ShowHistory, "ShowHistory");
            this.ShowHistory.Click += new System.EventHandler(this.OnMenuShowHistory);
            // 
            // BackupSetting
            // 
            this.BackupSetting.Image = global::DRAVONOR.Properties.Resources.EasySetting;
            this.BackupSetting.Name = "BackupSetting";
            resources.ApplyResources(this.BackupSetting, "BackupSetting");
            this.BackupSetting.Click += new System.EventHandler(this.OnMenuShowEasyBackupSetting);
            // 
            // ChangeSetting
            // 
            this.ChangeSetting.Image = global::DRAVONOR.Properties.Resources.ChangeSetting;
            this.ChangeSetting.Name = "ChangeSetting";
            resources.ApplyResources(this.ChangeSetting, "ChangeSetting");
            this.ChangeSetting.Click += new System.EventHandler(this.OnMenuChangeSetting);
            // 
            // ShowHelp
            // 
            this.ShowHelp.Image = global::DRAVONOR.Properties.Resources.Help;
            this.ShowHelp.Name = "ShowHelp";
            resources.ApplyResources(this.ShowHelp, "ShowHelp");
            this.ShowHelp.Click += new System.EventHandler(this.OnMenuShowHelp);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // AboutApplication
            // 
            resources.ApplyResources(this.AboutApplication, "AboutApplication");
            this.AboutApplication.Name = "AboutApplication";
            this.AboutApplication.Click += new System.EventHandler(this.OnMenuAbout);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // ImportTerminate
            // 
            resources.ApplyResources(this.ImportTerminate, "ImportTerminate");
            this.ImportTerminate.Name = "ImportTerminate";
            this.ImportTerminate.Click += new System.EventHandler(this.OnMenuTerminate);
            // 
            // lblErrorSvcDeniedMsg
            // 
            resources.ApplyResources(this.lblErrorSvcDeniedMsg, "lblErrorSvcDeniedMsg");
            this.lblErrorSvcDeniedMsg.Name = "lblErrorSvcDeniedMsg";
            // 
            // lblLastSaveMsg_Complete
            // 
            resources.ApplyResources(this.lblLastSaveMsg_Complete, "lblLastSaveMsg_Complete");
            this.lblLastSaveMsg_Complete.Name = "lblLastSaveMsg_Complete";
            // 
            // lblLastSaveMsg_Abort
            // 
            resources.ApplyResources(this.lblLastSaveMsg_Abort, "lblLastSaveMsg_Abort");
            this.lblLastSaveMsg_Abort.Name = "lblLastSaveMsg_Abort";
            // 
            // lblQuitMsg
            // 
            resources.ApplyResources(this.lblQuitMsg, "lblQuitMsg");
            this.lblQuitMsg.Name = "lblQuitMsg";
            // 
            // MainForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ControlBox = false;
            this.Controls.Add(this.lblQuitMsg);
            this.Controls.Add(this.lblLastSaveMsg_Abort);
            this.Controls.Add(this.lblErrorSvcDeniedMsg);
            this.Controls.Add(this.lblLastSaveMsg_Complete);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MainForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.WindowState = System.Windows.Forms.FormWindowState.Minimized;
            this.Shown += new System.EventHandler(this.OnShown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnClosing);
            this.TrayContextMenu.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
        //トレイアイコン
        private NotifyIcon NotifyIcon;
        //トレイアイコンから表示されるメニュー
        private ContextMenuStrip TrayContextMenu;
        //「撮影した**を保存したフォルダを開く」メニュー
        private ToolStripMenuItem OpenSaveFolder;
        //「通知履歴」メニュー
        private ToolStripMenuItem ShowHistory;
        //「かんたんバックアップ設定」メニュー
        private ToolStripMenuItem BackupSetting;
        //「設定の変更」メニュー
        private ToolStripMenuItem ChangeSetting;
        //「取り込みの終了」メニュー
        private ToolStripMenuItem ImportTerminate;
        //「サービスについて」メニュー
        private ToolStripMenuItem AboutApplication;
        //セパレータ
        private ToolStripSeparator toolStripSeparator2;
        //セパレータ
        private ToolStripSeparator toolStripSeparator1;
        //「ヘルプを表示」メニュー
        private ToolStripMenuItem ShowHelp;
        //取込みサービスが起動していない場合に表示するエラーメッセージ
        private Label lblErrorSvcDeniedMsg;
        //前回の保存完了時に表示する通知メッセージ
        private Label lblLastSaveMsg_Complete;
        //前回の保存中断時の通知メッセージ
        private Label lblLastSaveMsg_Abort;
        //終了メニュー選択時に表示する終了確認メッセージ
        private Label lblQuitMsg;
    }
}
