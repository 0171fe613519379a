namespace DRAVONOR
{
    partial class frmPairingWizard
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.PictureBox picStep1;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmPairingWizard));
            this.picFrame3_2 = new System.Windows.Forms.PictureBox();
            this.pnlStep1 = new System.Windows.Forms.Panel();
            this.htmlView1 = new System.Windows.Forms.WebBrowser();
            this.lblStepCaption1 = new System.Windows.Forms.Label();
            this.lblTitle1 = new System.Windows.Forms.Label();
            this.btnWPSSetting = new System.Windows.Forms.Button();
            this.btnManualSetting = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.pnlStep2 = new System.Windows.Forms.Panel();
            this.lblStepCaption2 = new System.Windows.Forms.Label();
            this.lblStepCaption2_2 = new System.Windows.Forms.Label();
            this.lblTitle2 = new System.Windows.Forms.Label();
            this.btnStepPrev = new System.Windows.Forms.Button();
            this.lblDiscoverCaption = new System.Windows.Forms.Label();
            this.htmlView2 = new System.Windows.Forms.WebBrowser();
            this.lblThisPCName = new System.Windows.Forms.Label();
            this.pnlStep3_1 = new System.Windows.Forms.Panel();
            this.btnOK3_1 = new System.Windows.Forms.Button();
            this.lblAsteriskSaveFolder3_1 = new System.Windows.Forms.Label();
            this.lblMessageDetectCamera3_1 = new System.Windows.Forms.Label();
            this.btnSaveChange3_1 = new System.Windows.Forms.Button();
            this.lblCameraName3_1 = new System.Windows.Forms.Label();
            this.lblDir3_1 = new System.Windows.Forms.Label();
            this.lblDirTitle3_1 = new System.Windows.Forms.Label();
            this.lblCameraTitle3_1 = new System.Windows.Forms.Label();
            this.lblStepCaption3_1 = new System.Windows.Forms.Label();
            this.lblTitle3_1 = new System.Windows.Forms.Label();
            this.picWarnIcon = new System.Windows.Forms.PictureBox();
            this.lblWarnLinkOff = new System.Windows.Forms.Label();
            this.lblRegistered = new System.Windows.Forms.Label();
            this.picWarnIcon2 = new System.Windows.Forms.PictureBox();
            this.lblWarnMsg = new System.Windows.Forms.Label();
            this.pnlStep3_2 = new System.Windows.Forms.Panel();
            this.btnAbortSetting = new System.Windows.Forms.Button();
            this.lblAsteriskSaveFolder3_2 = new System.Windows.Forms.Label();
            this.lblMessageDetectCamera3_2 = new System.Windows.Forms.Label();
            this.btnSaveChange3_2 = new System.Windows.Forms.Button();
            this.lblCameraName3_2 = new System.Windows.Forms.Label();
            this.lblDir3_2 = new System.Windows.Forms.Label();
            this.lblDirTitle3_2 = new System.Windows.Forms.Label();
            this.lblCameraTitle3_2 = new System.Windows.Forms.Label();
            this.btnOK3_2 = new System.Windows.Forms.Button();
            this.lblStepCaption3_2 = new System.Windows.Forms.Label();
            this.lblTitle3_2 = new System.Windows.Forms.Label();
            this.folderBrowser = new System.Windows.Forms.FolderBrowserDialog();
            this.timCameraDetectTimeout = new System.Windows.Forms.Timer(this.components);
            picStep1 = new System.Windows.Forms.PictureBox();
            System.Windows.Forms.PictureBox picStep2 = new System.Windows.Forms.PictureBox();
            System.Windows.Forms.PictureBox picFrame3_1 = new System.Windows.Forms.PictureBox();
            System.Windows.Forms.PictureBox picStep3_2 = new System.Windows.Forms.PictureBox();
            System.Windows.Forms.PictureBox picStep3_1 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(picStep1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(picStep2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(picFrame3_1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(picStep3_2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(picStep3_1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picFrame3_2)).BeginInit();
            this.pnlStep1.SuspendLayout();
            this.pnlStep2.SuspendLayout();
            this.pnlStep3_1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picWarnIcon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picWarnIcon2)).BeginInit();
            this.pnlStep3_2.SuspendLayout();
            this.SuspendLayout();
            // 
            // picStep1
            // 
            resources.ApplyResources(picStep1, "picStep1");
            picStep1.BackColor = System.Drawing.Color.Transparent;
            picStep1.ErrorImage = null;
            picStep1.Image = global::DRAVONOR.Properties.Resources.step_01;
            picStep1.InitialImage = null;
            picStep1.Name = "picStep1";
            picStep1.TabStop = false;
            // 
            // picStep2
            // 
            resources.ApplyResources(picStep2, "picStep2");
            picStep2.BackColor = System.Drawing.Color.Transparent;
            picStep2.ErrorImage = null;
            picStep2.Image = global::DRAVONOR.Properties.Resources.step_02;
            picStep2.InitialImage = null;
            picStep2.Name = "picStep2";
            picStep2.TabStop = false;
            // 
            // picFrame3_1
            // 
            picFrame3_1.BackColor = System.Drawing.Color.Green;
            picFrame3_1.BackgroundImage = global::DRAVONOR.Properties.Resources.back02_300;
            resources.ApplyResources(picFrame3_1, "picFrame3_1");
            picFrame3_1.ErrorImage = null;
            picFrame3_1.InitialImage = null;
            picFrame3_1.Name = "picFrame3_1";
            picFrame3_1.TabStop = false;
            // 
            // picStep3_2
            // 
            resources.ApplyResources(picStep3_2, "picStep3_2");
            picStep3_2.BackColor = System.Drawing.Color.Transparent;
            picStep3_2.ErrorImage = null;
            picStep3_2.Image = global::DRAVONOR.Properties.Resources.step_03;
            picStep3_2.InitialImage = null;
            picStep3_2.Name = "picStep3_2";
            picStep3_2.TabStop = false;
            // 
            // picStep3_1
            // 
            resources.ApplyResources(picStep3_1, "picStep3_1");
            picStep3_1.BackColor = System.Drawing.Color.Transparent;
            picStep3_1.ErrorImage = null;
            picStep3_1.Image = global::DRAVONOR.Properties.Resources.step_03;
            picStep3_1.InitialImage = null;
            picStep3_1.Name = "picStep3_1";
            picStep3_1.TabStop = false;
            // 
            // picFrame3_2
            // 
            this.picFrame3_2.BackColor = System.Drawing.Color.Green;
            this.picFrame3_2.BackgroundImage = global::DRAVONOR.Properties.Resources.back03_300;
            resources.ApplyResources(this.picFrame3_2, "picFrame3_2");
            this.picFrame3_2.ErrorImage = null;
            this.picFrame3_2.InitialImage = null;
            this.picFrame3_2.Name = "picFrame3_2";
            this.picFrame3_2.TabStop = false;
            // 
            // pnlStep1
            // 
            this.pnlStep1.BackColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.pnlStep1, "pnlStep1");
            this.pnlStep1.CausesValidation = false;
            this.pnlStep1.Controls.Add(this.htmlView1);
            this.pnlStep1.Controls.Add(this.lblStepCaption1);
            this.pnlStep1.Controls.Add(this.lblTitle1);
            this.pnlStep1.Controls.Add(this.btnWPSSetting);
            this.pnlStep1.Controls.Add(this.btnManualSetting);
            this.pnlStep1.Controls.Add(this.btnCancel);
            this.pnlStep1.Controls.Add(picStep1);
            this.pnlStep1.Name = "pnlStep1";
            // 
            // htmlView1
            // 
            this.htmlView1.IsWebBrowserContextMenuEnabled = false;
            resources.ApplyResources(this.htmlView1, "htmlView1");
            this.htmlView1.MinimumSize = new System.Drawing.Size(20, 20);
            this.htmlView1.Name = "htmlView1";
            this.htmlView1.WebBrowserShortcutsEnabled = false;
            // 
            // lblStepCaption1
            // 
            this.lblStepCaption1.BackColor = System.Drawing.Color.Transparent;
            this.lblStepCaption1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            resources.ApplyResources(this.lblStepCaption1, "lblStepCaption1");
            this.lblStepCaption1.ForeColor = System.Drawing.Color.White;
            this.lblStepCaption1.Name = "lblStepCaption1";
            this.lblStepCaption1.UseMnemonic = false;
            // 
            // lblTitle1
            // 
            this.lblTitle1.BackColor = System.Drawing.Color.Transparent;
            this.lblTitle1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            resources.ApplyResources(this.lblTitle1, "lblTitle1");
            this.lblTitle1.ForeColor = System.Drawing.Color.White;
            this.lblTitle1.Name = "lblTitle1";
            this.lblTitle1.UseMnemonic = false;
            // 
            // btnWPSSetting
            // 
            this.btnWPSSetting.BackColor = System.Drawing.Color.Transparent;
            this.btnWPSSetting.FlatAppearance.BorderSize = 0;
            this.btnWPSSetting.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnWPSSetting.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.btnWPSSetting, "btnWPSSetting");
            this.btnWPSSetting.ForeColor = System.Drawing.Color.Black;
            this.btnWPSSetting.Name = "btnWPSSetting";
            this.btnWPSSetting.UseVisualStyleBackColor = false;
            this.btnWPSSetting.Click += new System.EventHandler(this.OnWPSSetting);
            this.btnWPSSetting.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnBtnBigMouseDown);
            this.btnWPSSetting.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnBtnBigMouseUp);
            // 
            // btnManualSetting
            // 
            this.btnManualSetting.BackColor = System.Drawing.Color.Transparent;
            this.btnManualSetting.FlatAppearance.BorderSize = 0;
            this.btnManualSetting.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnManualSetting.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.btnManualSetting, "btnManualSetting");
            this.btnManualSetting.ForeColor = System.Drawing.Color.White;
            this.btnManualSetting.Name = "btnManualSetting";
            this.btnManualSetting.UseVisualStyleBackColor = false;
            this.btnManualSetting.Click += new System.EventHandler(this.OnManualSetting);
            this.btnManualSetting.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnBtnSmallMouseDown);
            this.btnManualSetting.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnBtnSmallMouseUp);
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = System.Drawing.Color.Transparent;
            this.btnCancel.FlatAppearance.BorderSize = 0;
            this.btnCancel.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnCancel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.ForeColor = System.Drawing.Color.White;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new System.EventHandler(this.OnWizardCancel);
            this.btnCancel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnBtnSmallMouseDown);
            this.btnCancel.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnBtnSmallMouseUp);
            // 
            // pnlStep2
            // 
            this.pnlStep2.BackColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.pnlStep2, "pnlStep2");
            this.pnlStep2.CausesValidation = false;
            this.pnlStep2.Controls.Add(this.lblStepCaption2);
            this.pnlStep2.Controls.Add(this.lblStepCaption2_2);
            this.pnlStep2.Controls.Add(this.lblTitle2);
            this.pnlStep2.Controls.Add(this.btnStepPrev);
            this.pnlStep2.Controls.Add(this.lblDiscoverCaption);
            this.pnlStep2.Controls.Add(this.htmlView2);
            this.pnlStep2.Controls.Add(this.lblThisPCName);
            this.pnlStep2.Controls.Add(picStep2);
            this.pnlStep2.Name = "pnlStep2";
            // 
            // lblStepCaption2
            // 
            this.lblStepCaption2.BackColor = System.Drawing.Color.Transparent;
            this.lblStepCaption2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            resources.ApplyResources(this.lblStepCaption2, "lblStepCaption2");
            this.lblStepCaption2.ForeColor = System.Drawing.Color.White;
            this.lblStepCaption2.Name = "lblStepCaption2";
            this.lblStepCaption2.UseMnemonic = false;
            // 
            // lblStepCaption2_2
            // 
            this.lblStepCaption2_2.BackColor = System.Drawing.Color.Transparent;
            this.lblStepCaption2_2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            resources.ApplyResources(this.lblStepCaption2_2, "lblStepCaption2_2");
            this.lblStepCaption2_2.ForeColor = System.Drawing.Color.White;
            this.lblStepCaption2_2.Name = "lblStepCaption2_2";
            this.lblStepCaption2_2.UseMnemonic = false;
            // 
            // lblTitle2
            // 
            this.lblTitle2.BackColor = System.Drawing.Color.Transparent;
            this.lblTitle2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            resources.ApplyResources(this.lblTitle2, "lblTitle2");
            this.lblTitle2.ForeColor = System.Drawing.Color.White;
            this.lblTitle2.Name = "lblTitle2";
            this.lblTitle2.UseMnemonic = false;
            // 
            // btnStepPrev
            // 
            this.btnStepPrev.BackColor = System.Drawing.Color.Transparent;
            this.btnStepPrev.FlatAppearance.BorderSize = 0;
            this.btnStepPrev.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnStepPrev.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.btnStepPrev, "btnStepPrev");
            this.btnStepPrev.ForeColor = System.Drawing.Color.White;
            this.btnStepPrev.Name = "btnStepPrev";
            this.btnStepPrev.UseVisualStyleBackColor = false;
            this.btnStepPrev.Click += new System.EventHandler(this.OnGotoStep1);
            this.btnStepPrev.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnBtnSmallMouseDown);
            this.btnStepPrev.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnBtnSmallMouseUp);
            // 
            // lblDiscoverCaption
            // 
            this.lblDiscoverCaption.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.lblDiscoverCaption, "lblDiscoverCaption");
            this.lblDiscoverCaption.ForeColor = System.Drawing.Color.White;
            this.lblDiscoverCaption.Name = "lblDiscoverCaption";
            this.lblDiscoverCaption.UseMnemonic = false;
            // 
            // htmlView2
            // 
            this.htmlView2.IsWebBrowserContextMenuEnabled = false;
            resources.ApplyResources(this.htmlView2, "htmlView2");
            this.htmlView2.MinimumSize = new System.Drawing.Size(20, 20);
            this.htmlView2.Name = "htmlView2";
            this.htmlView2.WebBrowserShortcutsEnabled = false;
            // 
            // lblThisPCName
            // 
            this.lblThisPCName.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.lblThisPCName, "lblThisPCName");
            this.lblThisPCName.ForeColor = System.Drawing.Color.Black;
            this.lblThisPCName.Image = global::DRAVONOR.Properties.Resources.pc_name;
            this.lblThisPCName.Name = "lblThisPCName";
            this.lblThisPCName.UseMnemonic = false;
            // 
            // pnlStep3_1
            // 
            this.pnlStep3_1.BackColor = System.Drawing.Color.FromArgb(243, 244, 245);
            resources.ApplyResources(this.pnlStep3_1, "pnlStep3_1");
            this.pnlStep3_1.CausesValidation = false;
            this.pnlStep3_1.Controls.Add(picStep3_1);
            this.pnlStep3_1.Controls.Add(this.btnOK3_1);
            this.pnlStep3_1.Controls.Add(this.lblAsteriskSaveFolder3_1);
            this.pnlStep3_1.Controls.Add(this.lblMessageDetectCamera3_1);
            this.pnlStep3_1.Controls.Add(this.btnSaveChange3_1);
            this.pnlStep3_1.Controls.Add(this.lblCameraName3_1);
            this.pnlStep3_1.Controls.Add(this.lblDir3_1);
            this.pnlStep3_1.Controls.Add(this.lblDirTitle3_1);
            this.pnlStep3_1.Controls.Add(this.lblCameraTitle3_1);
            this.pnlStep3_1.Controls.Add(this.lblStepCaption3_1);
            this.pnlStep3_1.Controls.Add(this.lblTitle3_1);
            this.pnlStep3_1.Controls.Add(this.picWarnIcon);
            this.pnlStep3_1.Controls.Add(this.lblWarnLinkOff);
            this.pnlStep3_1.Controls.Add(this.lblRegistered);
            this.pnlStep3_1.Controls.Add(picFrame3_1);
            this.pnlStep3_1.Name = "pnlStep3_1";
            // 
            // btnOK3_1
            // 
            this.btnOK3_1.BackColor = System.Drawing.Color.Transparent;
            this.btnOK3_1.FlatAppearance.BorderSize = 0;
            this.btnOK3_1.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnOK3_1.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.btnOK3_1, "btnOK3_1");
            this.btnOK3_1.ForeColor = System.Drawing.Color.Black;
            this.btnOK3_1.Name = "btnOK3_1";
            this.btnOK3_1.UseVisualStyleBackColor = false;
            this.btnOK3_1.Click += new System.EventHandler(this.OnWizardOK);
            this.btnOK3_1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnBtnBigMouseDown);
            this.btnOK3_1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnBtnBigMouseUp);
            // 
            // lblAsteriskSaveFolder3_1
            // 
            this.lblAsteriskSaveFolder3_1.BackColor = System.Drawing.Color.Transparent;
            this.lblAsteriskSaveFolder3_1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            resources.ApplyResources(this.lblAsteriskSaveFolder3_1, "lblAsteriskSaveFolder3_1");
            this.lblAsteriskSaveFolder3_1.ForeColor = System.Drawing.Color.FromArgb(29, 119, 221);
            this.lblAsteriskSaveFolder3_1.Name = "lblAsteriskSaveFolder3_1";
            this.lblAsteriskSaveFolder3_1.UseMnemonic = false;
            // 
            // lblMessageDetectCamera3_1
            // 
            this.lblMessageDetectCamera3_1.BackColor = System.Drawing.Color.Transparent;
            this.lblMessageDetectCamera3_1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            resources.ApplyResources(this.lblMessageDetectCamera3_1, "lblMessageDetectCamera3_1");
            this.lblMessageDetectCamera3_1.ForeColor = System.Drawing.Color.Black;
            this.lblMessageDetectCamera3_1.Name = "lblMessageDetectCamera3_1";
            this.lblMessageDetectCamera3_1.UseMnemonic = false;
            // 
            // btnSaveChange3_1
            // 
            this.btnSaveChange3_1.BackColor = System.Drawing.Color.FromArgb(225, 231, 234);
            this.btnSaveChange3_1.FlatAppearance.BorderSize = 0;
            this.btnSaveChange3_1.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnSaveChange3_1.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.btnSaveChange3_1, "btnSaveChange3_1");
            this.btnSaveChange3_1.ForeColor = System.Drawing.Color.Black;
            this.btnSaveChange3_1.Name = "btnSaveChange3_1";
            this.btnSaveChange3_1.UseVisualStyleBackColor = false;
            this.btnSaveChange3_1.Click += new System.EventHandler(this.OnChangeSaveFolder);
            this.btnSaveChange3_1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnBtnWhiteSmallMouseDown);
            this.btnSaveChange3_1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnBtnWhiteSmallMouseUp);
            // 
            // lblCameraName3_1
            // 
            this.lblCameraName3_1.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.lblCameraName3_1, "lblCameraName3_1");
            this.lblCameraName3_1.ForeColor = System.Drawing.Color.FromArgb(90, 90, 90);
            this.lblCameraName3_1.Name = "lblCameraName3_1";
            // 
            // lblDir3_1
            // 
            this.lblDir3_1.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.lblDir3_1, "lblDir3_1");
            this.lblDir3_1.ForeColor = System.Drawing.Color.FromArgb(90, 90, 90);
            this.lblDir3_1.Name = "lblDir3_1";
            // 
            // lblDirTitle3_1
            // 
            this.lblDirTitle3_1.BackColor = System.Drawing.Color.FromArgb(198, 210, 233);
            resources.ApplyResources(this.lblDirTitle3_1, "lblDirTitle3_1");
            this.lblDirTitle3_1.ForeColor = System.Drawing.Color.Black;
            this.lblDirTitle3_1.Name = "lblDirTitle3_1";
            // 
            // lblCameraTitle3_1
            // 
            this.lblCameraTitle3_1.BackColor = System.Drawing.Color.FromArgb(198, 210, 233);
            resources.ApplyResources(this.lblCameraTitle3_1, "lblCameraTitle3_1");
            this.lblCameraTitle3_1.ForeColor = System.Drawing.Color.Black;
            this.lblCameraTitle3_1.Name = "lblCameraTitle3_1";
            // 
            // lblStepCaption3_1
            // 
            this.lblStepCaption3_1.BackColor = System.Drawing.Color.Transparent;
            this.lblStepCaption3_1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            resources.ApplyResources(this.lblStepCaption3_1, "lblStepCaption3_1");
            this.lblStepCaption3_1.ForeColor = System.Drawing.Color.White;
            this.lblStepCaption3_1.Name = "lblStepCaption3_1";
            this.lblStepCaption3_1.UseMnemonic = false;
            // 
            // lblTitle3_1
            // 
            this.lblTitle3_1.BackColor = System.Drawing.Color.Transparent;
            this.lblTitle3_1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            resources.ApplyResources(this.lblTitle3_1, "lblTitle3_1");
            this.lblTitle3_1.ForeColor = System.Drawing.Color.White;
            this.lblTitle3_1.Name = "lblTitle3_1";
            this.lblTitle3_1.UseMnemonic = false;
            // 
            // picWarnIcon
            // 
            this.picWarnIcon.BackColor = System.Drawing.Color.FromArgb(225, 231, 234);
            resources.ApplyResources(this.picWarnIcon, "picWarnIcon");
            this.picWarnIcon.ErrorImage = null;
            this.picWarnIcon.InitialImage = null;
            this.picWarnIcon.Name = "picWarnIcon";
            this.picWarnIcon.TabStop = false;
            // 
            // lblWarnLinkOff
            // 
            this.lblWarnLinkOff.BackColor = System.Drawing.Color.FromArgb(225, 231, 234);
            resources.ApplyResources(this.lblWarnLinkOff, "lblWarnLinkOff");
            this.lblWarnLinkOff.ForeColor = System.Drawing.Color.Black;
            this.lblWarnLinkOff.Name = "lblWarnLinkOff";
            // 
            // lblRegistered
            // 
            this.lblRegistered.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.lblRegistered, "lblRegistered");
            this.lblRegistered.ForeColor = System.Drawing.Color.FromArgb(162, 71, 11);
            this.lblRegistered.Name = "lblRegistered";
            // 
            // picWarnIcon2
            // 
            this.picWarnIcon2.BackColor = System.Drawing.Color.FromArgb(225, 231, 234);
            resources.ApplyResources(this.picWarnIcon2, "picWarnIcon2");
            this.picWarnIcon2.ErrorImage = null;
            this.picWarnIcon2.InitialImage = null;
            this.picWarnIcon2.Name = "picWarnIcon2";
            this.picWarnIcon2.TabStop = false;
            // 
            // lblWarnMsg
            // 
            this.lblWarnMsg.BackColor = System.Drawing.Color.FromArgb(225, 231, 234);
            resources.ApplyResources(this.lblWarnMsg, "lblWarnMsg");
            this.lblWarnMsg.ForeColor = System.Drawing.Color.Black;
            this.lblWarnMsg.Name = "lblWarnMsg";
            // 
            // pnlStep3_2
            // 
            this.pnlStep3_2.BackColor = System.Drawing.Color.FromArgb(243, 244, 245);
            resources.ApplyResources(this.pnlStep3_2, "pnlStep3_2");
            this.pnlStep3_2.CausesValidation = false;
            this.pnlStep3_2.Controls.Add(this.btnAbortSetting);
            this.pnlStep3_2.Controls.Add(this.lblAsteriskSaveFolder3_2);
            this.pnlStep3_2.Controls.Add(this.lblMessageDetectCamera3_2);
            this.pnlStep3_2.Controls.Add(this.btnSaveChange3_2);
            this.pnlStep3_2.Controls.Add(this.lblCameraName3_2);
            this.pnlStep3_2.Controls.Add(this.lblDir3_2);
            this.pnlStep3_2.Controls.Add(this.lblDirTitle3_2);
            this.pnlStep3_2.Controls.Add(this.lblCameraTitle3_2);
            this.pnlStep3_2.Controls.Add(this.btnOK3_2);
            this.pnlStep3_2.Controls.Add(this.picWarnIcon2);
            this.pnlStep3_2.Controls.Add(this.lblWarnMsg);
            this.pnlStep3_2.Controls.Add(this.picFrame3_2);
            this.pnlStep3_2.Controls.Add(this.lblStepCaption3_2);
            this.pnlStep3_2.Controls.Add(this.lblTitle3_2);
            this.pnlStep3_2.Controls.Add(picStep3_2);
            this.pnlStep3_2.Name = "pnlStep3_2";
            // 
            // btnAbortSetting
            // 
            this.btnAbortSetting.BackColor = System.Drawing.Color.Transparent;
            this.btnAbortSetting.FlatAppearance.BorderSize = 0;
            this.btnAbortSetting.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnAbortSetting.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.btnAbortSetting, "btnAbortSetting");
            this.btnAbortSetting.ForeColor = System.Drawing.Color.White;
            this.btnAbortSetting.Name = "btnAbortSetting";
            this.btnAbortSetting.UseVisualStyleBackColor = false;
            this.btnAbortSetting.Click += new System.EventHandler(this.OnWizardCancel);
            this.btnAbortSetting.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnBtnSmallMouseDown);
            this.btnAbortSetting.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnBtnSmallMouseUp);
            // 
            // lblAsteriskSaveFolder3_2
            // 
            this.lblAsteriskSaveFolder3_2.BackColor = System.Drawing.Color.Transparent;
            this.lblAsteriskSaveFolder3_2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            resources.ApplyResources(this.lblAsteriskSaveFolder3_2, "lblAsteriskSaveFolder3_2");
            this.lblAsteriskSaveFolder3_2.ForeColor = System.Drawing.Color.FromArgb(29, 119, 221);
            this.lblAsteriskSaveFolder3_2.Name = "lblAsteriskSaveFolder3_2";
            this.lblAsteriskSaveFolder3_2.UseMnemonic = false;
            // 
            // lblMessageDetectCamera3_2
            // 
            this.lblMessageDetectCamera3_2.BackColor = System.Drawing.Color.Transparent;
            this.lblMessageDetectCamera3_2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            resources.ApplyResources(this.lblMessageDetectCamera3_2, "lblMessageDetectCamera3_2");
            this.lblMessageDetectCamera3_2.ForeColor = System.Drawing.Color.Black;
            this.lblMessageDetectCamera3_2.Name = "lblMessageDetectCamera3_2";
            this.lblMessageDetectCamera3_2.UseMnemonic = false;
            // 
            // btnSaveChange3_2
            // 
            this.btnSaveChange3_2.BackColor = System.Drawing.Color.FromArgb(225, 231, 234);
            this.btnSaveChange3_2.FlatAppearance.BorderSize = 0;
            this.btnSaveChange3_2.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnSaveChange3_2.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.btnSaveChange3_2, "btnSaveChange3_2");
            this.btnSaveChange3_2.ForeColor = System.Drawing.Color.Black;
            this.btnSaveChange3_2.Name = "btnSaveChange3_2";
            this.btnSaveChange3_2.UseVisualStyleBackColor = false;
            this.btnSaveChange3_2.Click += new System.EventHandler(this.OnChangeSaveFolder);
            this.btnSaveChange3_2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnBtnWhiteSmallMouseDown);
            this.btnSaveChange3_2.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnBtnWhiteSmallMouseUp);
            // 
            // lblCameraName3_2
            // 
            this.lblCameraName3_2.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.lblCameraName3_2, "lblCameraName3_2");
            this.lblCameraName3_2.ForeColor = System.Drawing.Color.FromArgb(90, 90, 90);
            this.lblCameraName3_2.Name = "lblCameraName3_2";
            // 
            // lblDir3_2
            // 
            this.lblDir3_2.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.lblDir3_2, "lblDir3_2");
            this.lblDir3_2.ForeColor = System.Drawing.Color.FromArgb(90, 90, 90);
            this.lblDir3_2.Name = "lblDir3_2";
            // 
            // lblDirTitle3_2
            // 
            this.lblDirTitle3_2.BackColor = System.Drawing.Color.FromArgb(198, 210, 233);
            resources.ApplyResources(this.lblDirTitle3_2, "lblDirTitle3_2");
            this.lblDirTitle3_2.ForeColor = System.Drawing.Color.Black;
            this.lblDirTitle3_2.Name = "lblDirTitle3_2";
            // 
            // lblCameraTitle3_2
            // 
            this.lblCameraTitle3_2.BackColor = System.Drawing.Color.FromArgb(198, 210, 233);
            resources.ApplyResources(this.lblCameraTitle3_2, "lblCameraTitle3_2");
            this.lblCameraTitle3_2.ForeColor = System.Drawing.Color.Black;
            this.lblCameraTitle3_2.Name = "lblCameraTitle3_2";
            // 
            // btnOK3_2
            // 
            this.btnOK3_2.BackColor = System.Drawing.Color.Transparent;
            this.btnOK3_2.FlatAppearance.BorderSize = 0;
            this.btnOK3_2.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnOK3_2.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.btnOK3_2, "btnOK3_2");
            this.btnOK3_2.ForeColor = System.Drawing.Color.Black;
            this.btnOK3_2.Name = "btnOK3_2";
            this.btnOK3_2.UseVisualStyleBackColor = false;
            this.btnOK3_2.Click += new System.EventHandler(this.OnWizardOK);
            this.btnOK3_2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnBtnBigMouseDown);
            this.btnOK3_2.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnBtnBigMouseUp);
            // 
            // lblStepCaption3_2
            // 
            this.lblStepCaption3_2.BackColor = System.Drawing.Color.Transparent;
            this.lblStepCaption3_2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            resources.ApplyResources(this.lblStepCaption3_2, "lblStepCaption3_2");
            this.lblStepCaption3_2.ForeColor = System.Drawing.Color.White;
            this.lblStepCaption3_2.Name = "lblStepCaption3_2";
            this.lblStepCaption3_2.UseMnemonic = false;
            // 
            // lblTitle3_2
            // 
            this.lblTitle3_2.BackColor = System.Drawing.Color.Transparent;
            this.lblTitle3_2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            resources.ApplyResources(this.lblTitle3_2, "lblTitle3_2");
            this.lblTitle3_2.ForeColor = System.Drawing.Color.White;
            this.lblTitle3_2.Name = "lblTitle3_2";
            this.lblTitle3_2.UseMnemonic = false;
            // 
            // timCameraDetectTimeout
            // 
            this.timCameraDetectTimeout.Tick += new System.EventHandler(this.OnCameraDetectTimeout);
            // 
            // frmPairingWizard
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            this.BackColor = System.Drawing.Color.Black;
            this.CausesValidation = false;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.pnlStep3_2);
            this.Controls.Add(this.pnlStep3_1);
            this.Controls.Add(this.pnlStep2);
            this.Controls.Add(this.pnlStep1);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "frmPairingWizard";
            this.ShowIcon = false;
            this.Shown += new System.EventHandler(this.OnShown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnClosing);
            ((System.ComponentModel.ISupportInitialize)(picStep1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(picStep2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(picFrame3_1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(picStep3_2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(picStep3_1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picFrame3_2)).EndInit();
            this.pnlStep1.ResumeLayout(false);
            this.pnlStep2.ResumeLayout(false);
            this.pnlStep3_1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picWarnIcon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picWarnIcon2)).EndInit();
            this.pnlStep3_2.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel pnlStep1;
        private System.Windows.Forms.Panel pnlStep2;
        private System.Windows.Forms.Panel pnlStep3_1;
        private System.Windows.Forms.Panel pnlStep3_2;
        private System.Windows.Forms.Label lblTitle1;
        private System.Windows.Forms.Label lblTitle2;
        private System.Windows.Forms.Label lblTitle3_1;
        private System.Windows.Forms.Label lblTitle3_2;
        private System.Windows.Forms.Label lblStepCaption1;
        private System.Windows.Forms.Label lblStepCaption2;
        private System.Windows.Forms.Label lblStepCaption2_2;
        private System.Windows.Forms.Label lblStepCaption3_1;
        private System.Windows.Forms.Label lblStepCaption3_2;
        private System.Windows.Forms.WebBrowser htmlView1;
        private System.Windows.Forms.WebBrowser htmlView2;
        private System.Windows.Forms.Button btnManualSetting;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnWPSSetting;
        private System.Windows.Forms.Button btnAbortSetting;
        private System.Windows.Forms.Button btnSaveChange3_2;
        private System.Windows.Forms.Button btnOK3_2;
        private System.Windows.Forms.Label lblDiscoverCaption;
        private System.Windows.Forms.Label lblThisPCName;
        private System.Windows.Forms.Button btnStepPrev;
        private System.Windows.Forms.PictureBox picWarnIcon;
        private System.Windows.Forms.PictureBox picWarnIcon2;
        private System.Windows.Forms.Label lblWarnLinkOff;
        private System.Windows.Forms.Label lblWarnMsg;
        private System.Windows.Forms.Label lblRegistered;
        private System.Windows.Forms.Label lblAsteriskSaveFolder3_2;
        private System.Windows.Forms.Label lblMessageDetectCamera3_2;
        private System.Windows.Forms.Label lblCameraName3_2;
        private System.Windows.Forms.Label lblDir3_2;
        private System.Windows.Forms.Label lblDirTitle3_2;
        private System.Windows.Forms.Label lblCameraTitle3_2;
        private System.Windows.Forms.Label lblAsteriskSaveFolder3_1;
        private System.Windows.Forms.Label lblMessageDetectCamera3_1;
        private System.Windows.Forms.Button btnSaveChange3_1;
        private System.Windows.Forms.Label lblCameraName3_1;
        private System.Windows.Forms.Label lblDir3_1;
        private System.Windows.Forms.Label lblDirTitle3_1;
        private System.Windows.Forms.Label lblCameraTitle3_1;
        private System.Windows.Forms.Button btnOK3_1;
        private System.Windows.Forms.FolderBrowserDialog folderBrowser;
        private System.Windows.Forms.Timer timCameraDetectTimeout;
        private System.Windows.Forms.PictureBox picFrame3_2;
    }
}
