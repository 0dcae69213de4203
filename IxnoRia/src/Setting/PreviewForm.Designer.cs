namespace IxnoRia.Setting
{
    partial class PreviewForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PreviewForm));
            this.radStatusStrip1 = new Telerik.WinControls.UI.RadStatusStrip();
            this.statusText = new Telerik.WinControls.UI.RadLabelElement();
            this.radPanel1 = new Telerik.WinControls.UI.RadPanel();
            this.cameraLabel = new Telerik.WinControls.UI.RadLabel();
            this.cameraSettingBtn = new Telerik.WinControls.UI.RadButton();
            this.openFolderBtn = new Telerik.WinControls.UI.RadButton();
            this.recordingBtn = new Telerik.WinControls.UI.RadButton();
            this.startPreviewBtn = new Telerik.WinControls.UI.RadButton();
            this.viewPanel = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.radStatusStrip1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radPanel1)).BeginInit();
            this.radPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cameraLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cameraSettingBtn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.openFolderBtn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.recordingBtn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.startPreviewBtn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // radStatusStrip1
            // 
            this.radStatusStrip1.Font = new System.Drawing.Font("맑은 고딕", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.radStatusStrip1.Items.AddRange(new Telerik.WinControls.RadItem[] {
            this.statusText});
            this.radStatusStrip1.Location = new System.Drawing.Point(0, 240);
            this.radStatusStrip1.Name = "radStatusStrip1";
            this.radStatusStrip1.Size = new System.Drawing.Size(543, 27);
            this.radStatusStrip1.TabIndex = 0;
            this.radStatusStrip1.ThemeName = "Fluent";
            // 
            // statusText
            // 
            this.statusText.Font = new System.Drawing.Font("맑은 고딕", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.statusText.Name = "statusText";
            this.radStatusStrip1.SetSpring(this.statusText, true);
            this.statusText.Text = "";
            this.statusText.TextWrap = true;
            // 
            // radPanel1
            // 
            this.radPanel1.Controls.Add(this.cameraLabel);
            this.radPanel1.Controls.Add(this.cameraSettingBtn);
            this.radPanel1.Controls.Add(this.openFolderBtn);
            this.radPanel1.Controls.Add(this.recordingBtn);
            this.radPanel1.Controls.Add(this.startPreviewBtn);
            this.radPanel1.Controls.Add(this.viewPanel);
            this.radPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.radPanel1.Location = new System.Drawing.Point(0, 0);
            this.radPanel1.Name = "radPanel1";
            this.radPanel1.Size = new System.Drawing.Size(543, 240);
            this.radPanel1.TabIndex = 1;
            // 
            // cameraLabel
            // 
            this.cameraLabel.AutoSize = false;
            this.cameraLabel.Font = new System.Drawing.Font("맑은 고딕", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.cameraLabel.ForeColor = System.Drawing.Color.Gray;
            this.cameraLabel.Location = new System.Drawing.Point(11, 223);
            this.cameraLabel.Name = "cameraLabel";
            this.cameraLabel.Size = new System.Drawing.Size(400, 18);
            this.cameraLabel.TabIndex = 13;
            // 
            // cameraSettingBtn
            // 
            this.cameraSettingBtn.Enabled = false;
            this.cameraSettingBtn.Font = new System.Drawing.Font("맑은 고딕", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cameraSettingBtn.Image = global::IxnoRia.Properties.Resources.settings_18x18;
            this.cameraSettingBtn.Location = new System.Drawing.Point(428, 188);
            this.cameraSettingBtn.Name = "cameraSettingBtn";
            this.cameraSettingBtn.Size = new System.Drawing.Size(100, 24);
            this.cameraSettingBtn.TabIndex = 12;
            this.cameraSettingBtn.Text = "카메라 설정";
            this.cameraSettingBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.cameraSettingBtn.Click += new System.EventHandler(this.cameraSettingBtn_Click);
            // 
            // openFolderBtn
            // 
            this.openFolderBtn.Font = new System.Drawing.Font("맑은 고딕", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.openFolderBtn.Image = global::IxnoRia.Properties.Resources.open_folder_18x18;
            this.openFolderBtn.Location = new System.Drawing.Point(428, 135);
            this.openFolderBtn.Name = "openFolderBtn";
            this.openFolderBtn.Size = new System.Drawing.Size(100, 26);
            this.openFolderBtn.TabIndex = 9;
            this.openFolderBtn.Text = "저장 폴더";
            this.openFolderBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.openFolderBtn.ThemeName = "Fluent";
            this.openFolderBtn.Click += new System.EventHandler(this.openFolderBtn_Click);
            ((Telerik.WinControls.UI.RadButtonElement)(this.openFolderBtn.GetChildAt(0))).Image = global::IxnoRia.Properties.Resources.open_folder_18x18;
            ((Telerik.WinControls.UI.RadButtonElement)(this.openFolderBtn.GetChildAt(0))).TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            ((Telerik.WinControls.UI.RadButtonElement)(this.openFolderBtn.GetChildAt(0))).Text = "저장 폴더";
            ((Telerik.WinControls.UI.RadButtonElement)(this.openFolderBtn.GetChildAt(0))).Font = new System.Drawing.Font("맑은 고딕", 8.25F);
            // 
            // recordingBtn
            // 
            this.recordingBtn.Enabled = false;
            this.recordingBtn.Font = new System.Drawing.Font("맑은 고딕", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.recordingBtn.Image = global::IxnoRia.Properties.Resources.record_18x18;
            this.recordingBtn.Location = new System.Drawing.Point(428, 103);
            this.recordingBtn.Name = "recordingBtn";
            this.recordingBtn.Size = new System.Drawing.Size(100, 26);
            this.recordingBtn.TabIndex = 8;
            this.recordingBtn.Text = "녹화 시작";
            this.recordingBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.recordingBtn.ThemeName = "Fluent";
            this.recordingBtn.Click += new System.EventHandler(this.recordingBtn_Click);
            ((Telerik.WinControls.UI.RadButtonElement)(this.recordingBtn.GetChildAt(0))).Image = global::IxnoRia.Properties.Resources.record_18x18;
            ((Telerik.WinControls.UI.RadButtonElement)(this.recordingBtn.GetChildAt(0))).TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            ((Telerik.WinControls.UI.RadButtonElement)(this.recordingBtn.GetChildAt(0))).Text = "녹화 시작";
            ((Telerik.WinControls.UI.RadButtonElement)(this.recordingBtn.GetChildAt(0))).Font = new System.Drawing.Font("맑은 고딕", 8.25F);
            // 
            // startPreviewBtn
            // 
            this.startPreviewBtn.Font = new System.Drawing.Font("맑은 고딕", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.startPreviewBtn.Image = global::IxnoRia.Properties.Resources.camera2_18x18;
            this.startPreviewBtn.Location = new System.Drawing.Point(428, 22);
            this.startPreviewBtn.Name = "startPreviewBtn";
            this.startPreviewBtn.Size = new System.Drawing.Size(100, 26);
            this.startPreviewBtn.TabIndex = 6;
            this.startPreviewBtn.Text = "카메라 ON";
            this.startPreviewBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.startPreviewBtn.ThemeName = "Fluent";
            this.startPreviewBtn.Click += new System.EventHandler(this.startPreviewBtn_Click);
            ((Telerik.WinControls.UI.RadButtonElement)(this.startPreviewBtn.GetChildAt(0))).Image = global::IxnoRia.Properties.Resources.camera2_18x18;
            ((Telerik.WinControls.UI.RadButtonElement)(this.startPreviewBtn.GetChildAt(0))).TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            ((Telerik.WinControls.UI.RadButtonElement)(this.startPreviewBtn.GetChildAt(0))).Text = "카메라 ON";
            ((Telerik.WinControls.UI.RadButtonElement)(this.startPreviewBtn.GetChildAt(0))).Font = new System.Drawing.Font("맑은 고딕", 8.25F);
            // 
            // viewPanel
            // 
            this.viewPanel.BackColor = System.Drawing.Color.LightGray;
            this.viewPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.viewPanel.Location = new System.Drawing.Point(12, 12);
            this.viewPanel.Name = "viewPanel";
            this.viewPanel.Size = new System.Drawing.Size(400, 211);
            this.viewPanel.TabIndex = 5;
            this.viewPanel.SizeChanged += new System.EventHandler(this.viewPanel_SizeChanged);
            // 
            // PreviewForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(543, 267);
            this.Controls.Add(this.radPanel1);
            this.Controls.Add(this.radStatusStrip1);
            this.Font = new System.Drawing.Font("맑은 고딕", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PreviewForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "카메라테스트";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PreviewForm_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.radStatusStrip1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radPanel1)).EndInit();
            this.radPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cameraLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cameraSettingBtn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.openFolderBtn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.recordingBtn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.startPreviewBtn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private Telerik.WinControls.UI.RadStatusStrip radStatusStrip1;
        private Telerik.WinControls.UI.RadLabelElement statusText;
        private Telerik.WinControls.UI.RadPanel radPanel1;
        private Telerik.WinControls.UI.RadButton openFolderBtn;
        private Telerik.WinControls.UI.RadButton recordingBtn;
        private Telerik.WinControls.UI.RadButton startPreviewBtn;
        private System.Windows.Forms.Panel viewPanel;
        private Telerik.WinControls.UI.RadButton cameraSettingBtn;
        private Telerik.WinControls.UI.RadLabel cameraLabel;
    }
}
