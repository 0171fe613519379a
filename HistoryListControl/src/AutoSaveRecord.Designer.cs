namespace HistoryListControl
{
    partial class AutoSaveRecord
    {
        /// <summary>
        /// 必要なデザイナ変数です。
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region コンポーネント デザイナで生成されたコード Component Designer generated code

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AutoSaveRecord));
            this.txtSaveStatus = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // txtSaveStatus
            // 
            this.txtSaveStatus.AccessibleDescription = null;
            this.txtSaveStatus.AccessibleName = null;
            resources.ApplyResources(this.txtSaveStatus, "txtSaveStatus");
            this.txtSaveStatus.BackColor = System.Drawing.Color.White;
            this.txtSaveStatus.BackgroundImage = null;
            this.txtSaveStatus.HideSelection = false;
            this.txtSaveStatus.Name = "txtSaveStatus";
            this.txtSaveStatus.ReadOnly = true;
            this.txtSaveStatus.ShortcutsEnabled = false;
            this.txtSaveStatus.Click += new System.EventHandler(this.OnRecordClick);
            this.txtSaveStatus.Leave += new System.EventHandler(this.OnLeaveFocus);
            this.txtSaveStatus.Enter += new System.EventHandler(this.OnEnterFocus);
            // 
            // AutoSaveRecord
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.Controls.Add(this.txtSaveStatus);
            this.Font = null;
            this.Name = "AutoSaveRecord";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion コンポーネント デザイナで生成されたコード Component Designer generated code

        private System.Windows.Forms.TextBox txtSaveStatus;
    }
}
