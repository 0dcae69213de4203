namespace IxnoRia.Setting
{
    partial class PreviewForm_MediaFoundation2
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PreviewForm_MediaFoundation2));
            this.radStatusStrip1 = new Telerik.WinControls.UI.RadStatusStrip();
            this.statusText = new Telerik.WinControls.UI.RadLabelElement();
            this.radPanel1 = new Telerik.WinControls.UI.RadPanel();
            this.viewPanel = new System.Windows.Forms.Panel();
            this.cameraLabel = new Telerik.WinControls.UI.RadLabel();
            this.cameraSettingBtn = new Telerik.WinControls.UI.RadButton();
            this.openFolderBtn = new Telerik.WinControls.UI.RadButton();
            this.recordingBtn = new Telerik.WinControls.UI.RadButton();
            this.fpsLabelElement = new Telerik.WinControls.UI.RadLabelElement();
            this.commandBarSeparator1 = new Telerik.WinControls.UI.CommandBarSeparator();
            ((System.ComponentModel.ISupportInitialize)(this.radStatusStrip1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radPanel1)).BeginInit();
            this.radPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cameraLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cameraSettingBtn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.openFolderBtn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.recordingBtn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // radStatusStrip1
            // 
            this.radStatusStrip1.Font = new System.Drawing.Font("맑은 고딕", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.radStatusStrip1.Items.AddRange(new Telerik.WinControls.RadItem[] {
            this.statusText,
            this.commandBarSeparator1,
            this.fpsLabelElement});
            this.radStatusStrip1.Location = new System.Drawing.Point(0, 240);
            this.radStatusStrip1.Name = "radStatusStrip1";
            this.radStatusStrip1.Size = new System.Drawing.Size(552, 27);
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
            this.radPanel1.Controls.Add(this.viewPanel);
            this.radPanel1.Controls.Add(this.cameraLabel);
            this.radPanel1.Controls.Add(this.cameraSettingBtn);
            this.radPanel1.Controls.Add(this.openFolderBtn);
            this.radPanel1.Controls.Add(this.recordingBtn);
            this.radPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.radPanel1.Location = new System.Drawing.Point(0, 0);
            this.radPanel1.Name = "radPanel1";
            this.radPanel1.Size = new System.Drawing.Size(552, 240);
            this.radPanel1.TabIndex = 1;
            // 
            // viewPanel
            // 
            this.viewPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.viewPanel.BackColor = System.Drawing.Color.LightGray;
            this.viewPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.viewPanel.Location = new System.Drawing.Point(12, 12);
            this.viewPanel.Name = "viewPanel";
            this.viewPanel.Size = new System.Drawing.Size(400, 211);
            this.viewPanel.TabIndex = 6;
            this.viewPanel.SizeChanged += new System.EventHandler(this.viewPanel_SizeChanged);
            // 
            // cameraLabel
            // 
            this.cameraLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cameraLabel.AutoSize = false;
            this.cameraLabel.Font = new System.Drawing.Font("맑은 고딕", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.cameraLabel.ForeColor = System.Drawing.Color.Gray;
            this.cameraLabel.Location = new System.Drawing.Point(12, 222);
            this.cameraLabel.Name = "cameraLabel";
            this.cameraLabel.Size = new System.Drawing.Size(400, 18);
            this.cameraLabel.TabIndex = 12;
            // 
            // cameraSettingBtn
            // 
            this.cameraSettingBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cameraSettingBtn.Enabled = false;
            this.cameraSettingBtn.Font = new System.Drawing.Font("맑은 고딕", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cameraSettingBtn.Image = global::IxnoRia.Properties.Resources.settings_18x18;
            this.cameraSettingBtn.Location = new System.Drawing.Point(430, 188);
            this.cameraSettingBtn.Name = "cameraSettingBtn";
            this.cameraSettingBtn.Size = new System.Drawing.Size(110, 26);
            this.cameraSettingBtn.TabIndex = 11;
            this.cameraSettingBtn.Text = "카메라 설정";
            this.cameraSettingBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.cameraSettingBtn.Click += new System.EventHandler(this.cameraSettingBtn_Click);
            // 
            // openFolderBtn
            // 
            this.openFolderBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.openFolderBtn.Font = new System.Drawing.Font("맑은 고딕", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.openFolderBtn.Image = global::IxnoRia.Properties.Resources.open_folder_18x18;
            this.openFolderBtn.Location = new System.Drawing.Point(430, 55);
            this.openFolderBtn.Name = "openFolderBtn";
            this.openFolderBtn.Size = new System.Drawing.Size(110, 26);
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
            this.recordingBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.recordingBtn.Font = new System.Drawing.Font("맑은 고딕", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.recordingBtn.Image = global::IxnoRia.Properties.Resources.record_18x18;
            this.recordingBtn.Location = new System.Drawing.Point(430, 23);
            this.recordingBtn.Name = "recordingBtn";
            this.recordingBtn.Size = new System.Drawing.Size(110, 26);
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
            // fpsLabelElement
            // 
            this.fpsLabelElement.Name = "fpsLabelElement";
            this.radStatusStrip1.SetSpring(this.fpsLabelElement, false);
            this.fpsLabelElement.Text = " 0 FPS";
            this.fpsLabelElement.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.fpsLabelElement.TextWrap = true;
            // 
            // commandBarSeparator1
            // 
            this.commandBarSeparator1.Name = "commandBarSeparator1";
            this.radStatusStrip1.SetSpring(this.commandBarSeparator1, false);
            this.commandBarSeparator1.Text = "";
            this.commandBarSeparator1.VisibleInOverflowMenu = false;
            // 
            // PreviewForm_MediaFoundation2
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(552, 267);
            this.Controls.Add(this.radPanel1);
            this.Controls.Add(this.radStatusStrip1);
            this.Font = new System.Drawing.Font("맑은 고딕", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "PreviewForm_MediaFoundation2";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "카메라테스트";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PreviewForm_FormClosing);
            this.Load += new System.EventHandler(this.PreviewForm2_Load);
            this.Shown += new System.EventHandler(this.PreviewForm_MediaFoundation2_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.radStatusStrip1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radPanel1)).EndInit();
            this.radPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cameraLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cameraSettingBtn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.openFolderBtn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.recordingBtn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private Telerik.WinControls.UI.RadStatusStrip radStatusStrip1;
        private Telerik.WinControls.UI.RadLabelElement statusText;
        private Telerik.WinControls.UI.RadPanel radPanel1;
        private Telerik.WinControls.UI.RadButton openFolderBtn;
        private Telerik.WinControls.UI.RadButton recordingBtn;
        private Telerik.WinControls.UI.RadButton cameraSettingBtn;
        private Telerik.WinControls.UI.RadLabel cameraLabel;
        private System.Windows.Forms.Panel viewPanel;
        private Telerik.WinControls.UI.RadLabelElement fpsLabelElement;
        private Telerik.WinControls.UI.CommandBarSeparator commandBarSeparator1;
    }
}
