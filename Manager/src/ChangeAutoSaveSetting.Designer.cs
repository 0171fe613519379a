namespace DRAVONOR
{
    partial class ChangeAutoSaveSetting
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChangeAutoSaveSetting));
            this.panel1 = new System.Windows.Forms.Panel();
            this.txtCameraStatus = new System.Windows.Forms.TextBox();
            this.btnChangeSaveFolder = new System.Windows.Forms.Button();
            this.btnRemoveCameraSetting = new System.Windows.Forms.Button();
            this.cmbCamera = new System.Windows.Forms.ComboBox();
            this.lblCameraCaption = new System.Windows.Forms.Label();
            this.btnClose = new System.Windows.Forms.Button();
            this.folderBrowserDlg = new System.Windows.Forms.FolderBrowserDialog();
            this.lblRemoveDlgCaption = new System.Windows.Forms.Label();
            this.lblRemoveDlgDescription = new System.Windows.Forms.Label();
            this.lblRemoveSuccessDlgDescription = new System.Windows.Forms.Label();
            this.lblRemoveFailDlgDescription = new System.Windows.Forms.Label();
            this.lblInvalidFolderMsg = new System.Windows.Forms.Label();
            this.lblLockedFolderMsg = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Controls.Add(this.txtCameraStatus);
            this.panel1.Controls.Add(this.btnChangeSaveFolder);
            this.panel1.Controls.Add(this.btnRemoveCameraSetting);
            this.panel1.Controls.Add(this.cmbCamera);
            this.panel1.Controls.Add(this.lblCameraCaption);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // txtCameraStatus
            // 
            resources.ApplyResources(this.txtCameraStatus, "txtCameraStatus");
            this.txtCameraStatus.Name = "txtCameraStatus";
            this.txtCameraStatus.ReadOnly = true;
            // 
            // btnChangeSaveFolder
            // 
            resources.ApplyResources(this.btnChangeSaveFolder, "btnChangeSaveFolder");
            this.btnChangeSaveFolder.Name = "btnChangeSaveFolder";
            this.btnChangeSaveFolder.UseVisualStyleBackColor = true;
            this.btnChangeSaveFolder.Click += new System.EventHandler(this.OnClickChangeFolder);
            // 
            // btnRemoveCameraSetting
            // 
            resources.ApplyResources(this.btnRemoveCameraSetting, "btnRemoveCameraSetting");
            this.btnRemoveCameraSetting.Name = "btnRemoveCameraSetting";
            this.btnRemoveCameraSetting.UseVisualStyleBackColor = true;
            this.btnRemoveCameraSetting.Click += new System.EventHandler(this.OnDeleteCameraSetting);
            // 
            // cmbCamera
            // 
            this.cmbCamera.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cmbCamera, "cmbCamera");
            this.cmbCamera.Name = "cmbCamera";
            this.cmbCamera.SelectedIndexChanged += new System.EventHandler(this.OnCameraSelectChange);
            // 
            // lblCameraCaption
            // 
            resources.ApplyResources(this.lblCameraCaption, "lblCameraCaption");
            this.lblCameraCaption.Name = "lblCameraCaption";
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.Name = "btnClose";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // folderBrowserDlg
            // 
            resources.ApplyResources(this.folderBrowserDlg, "folderBrowserDlg");
            // 
            // lblRemoveDlgCaption
            // 
            resources.ApplyResources(this.lblRemoveDlgCaption, "lblRemoveDlgCaption");
            this.lblRemoveDlgCaption.Name = "lblRemoveDlgCaption";
            // 
            // lblRemoveDlgDescription
            // 
            resources.ApplyResources(this.lblRemoveDlgDescription, "lblRemoveDlgDescription");
            this.lblRemoveDlgDescription.Name = "lblRemoveDlgDescription";
            // 
            // lblRemoveSuccessDlgDescription
            // 
            resources.ApplyResources(this.lblRemoveSuccessDlgDescription, "lblRemoveSuccessDlgDescription");
            this.lblRemoveSuccessDlgDescription.Name = "lblRemoveSuccessDlgDescription";
            // 
            // lblRemoveFailDlgDescription
            // 
            resources.ApplyResources(this.lblRemoveFailDlgDescription, "lblRemoveFailDlgDescription");
            this.lblRemoveFailDlgDescription.Name = "lblRemoveFailDlgDescription";
            // 
            // lblInvalidFolderMsg
            // 
            resources.ApplyResources(this.lblInvalidFolderMsg, "lblInvalidFolderMsg");
            this.lblInvalidFolderMsg.Name = "lblInvalidFolderMsg";
            // 
            // lblLockedFolderMsg
            // 
            resources.ApplyResources(this.lblLockedFolderMsg, "lblLockedFolderMsg");
            this.lblLockedFolderMsg.Name = "lblLockedFolderMsg";
            // 
            // ChangeAutoSaveSetting
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.btnClose;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.lblLockedFolderMsg);
            this.Controls.Add(this.lblInvalidFolderMsg);
            this.Controls.Add(this.lblRemoveFailDlgDescription);
            this.Controls.Add(this.lblRemoveSuccessDlgDescription);
            this.Controls.Add(this.lblRemoveDlgDescription);
            this.Controls.Add(this.lblRemoveDlgCaption);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ChangeAutoSaveSetting";
            this.ShowIcon = false;
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ChangeAutoSaveSetting_FormClosed);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TextBox txtCameraStatus;
        private System.Windows.Forms.Button btnChangeSaveFolder;
        private System.Windows.Forms.Button btnRemoveCameraSetting;
        private System.Windows.Forms.ComboBox cmbCamera;
        private System.Windows.Forms.Label lblCameraCaption;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDlg;
        private System.Windows.Forms.Label lblRemoveDlgCaption;
        private System.Windows.Forms.Label lblRemoveDlgDescription;
        private System.Windows.Forms.Label lblRemoveSuccessDlgDescription;
        private System.Windows.Forms.Label lblRemoveFailDlgDescription;
        private System.Windows.Forms.Label lblInvalidFolderMsg;
        private System.Windows.Forms.Label lblLockedFolderMsg;
    }
}
