namespace IxnoRia.Packing
{
    partial class MiniPackingRecordForm_MediaFoundation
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MiniPackingRecordForm_MediaFoundation));
            this.radPanel1 = new Telerik.WinControls.UI.RadPanel();
            this.customerNameLabel = new Telerik.WinControls.UI.RadLabel();
            this.oderSyncLabel = new Telerik.WinControls.UI.RadLabel();
            this.checkOrderToggleSwitch = new Telerik.WinControls.UI.RadToggleSwitch();
            this.recordingButton = new Telerik.WinControls.UI.RadButton();
            this.resolutionLabel = new Telerik.WinControls.UI.RadLabel();
            this.cameraLabel = new Telerik.WinControls.UI.RadLabel();
            this.recordingLabel = new Telerik.WinControls.UI.RadLabel();
            this.InProcessingLabel = new Telerik.WinControls.UI.RadLabel();
            this.radLabel1 = new Telerik.WinControls.UI.RadLabel();
            this.trackingNumberTextBox = new Telerik.WinControls.UI.RadTextBox();
            this.cancelButton = new Telerik.WinControls.UI.RadButton();
            this.radStatusStrip1 = new Telerik.WinControls.UI.RadStatusStrip();
            this.statusLabelElement = new Telerik.WinControls.UI.RadLabelElement();
            this.commandBarSeparator1 = new Telerik.WinControls.UI.CommandBarSeparator();
            this.warningLabelElement = new Telerik.WinControls.UI.RadLabelElement();
            this.errorLabelElement = new Telerik.WinControls.UI.RadLabelElement();
            this.helpLabelElement = new Telerik.WinControls.UI.RadLabelElement();
            this.office2013LightTheme1 = new Telerik.WinControls.Themes.Office2013LightTheme();
            this.radWebCam = new Telerik.WinControls.UI.RadWebCam();
            ((System.ComponentModel.ISupportInitialize)(this.radPanel1)).BeginInit();
            this.radPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.customerNameLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.oderSyncLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkOrderToggleSwitch)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.recordingButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.resolutionLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cameraLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.recordingLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.InProcessingLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackingNumberTextBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cancelButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radStatusStrip1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radWebCam)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // radPanel1
            // 
            this.radPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.radPanel1.Controls.Add(this.customerNameLabel);
            this.radPanel1.Controls.Add(this.oderSyncLabel);
            this.radPanel1.Controls.Add(this.checkOrderToggleSwitch);
            this.radPanel1.Controls.Add(this.recordingButton);
            this.radPanel1.Controls.Add(this.resolutionLabel);
            this.radPanel1.Controls.Add(this.cameraLabel);
            this.radPanel1.Controls.Add(this.recordingLabel);
            this.radPanel1.Controls.Add(this.InProcessingLabel);
            this.radPanel1.Controls.Add(this.radLabel1);
            this.radPanel1.Controls.Add(this.trackingNumberTextBox);
            this.radPanel1.Controls.Add(this.cancelButton);
            this.radPanel1.Location = new System.Drawing.Point(0, 170);
            this.radPanel1.Name = "radPanel1";
            this.radPanel1.Size = new System.Drawing.Size(292, 219);
            this.radPanel1.TabIndex = 2;
            // 
            // customerNameLabel
            // 
            this.customerNameLabel.Font = new System.Drawing.Font("맑은 고딕", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.customerNameLabel.ForeColor = System.Drawing.Color.Blue;
            this.customerNameLabel.Location = new System.Drawing.Point(15, 62);
            this.customerNameLabel.Name = "customerNameLabel";
            this.customerNameLabel.Size = new System.Drawing.Size(44, 19);
            this.customerNameLabel.TabIndex = 21;
            this.customerNameLabel.Text = "고객명";
            // 
            // oderSyncLabel
            // 
            this.oderSyncLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.oderSyncLabel.Font = new System.Drawing.Font("맑은 고딕", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.oderSyncLabel.ForeColor = System.Drawing.Color.DimGray;
            this.oderSyncLabel.Location = new System.Drawing.Point(161, 66);
            this.oderSyncLabel.Name = "oderSyncLabel";
            this.oderSyncLabel.Size = new System.Drawing.Size(56, 19);
            this.oderSyncLabel.TabIndex = 20;
            this.oderSyncLabel.Text = "주문연동";
            // 
            // checkOrderToggleSwitch
            // 
            this.checkOrderToggleSwitch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.checkOrderToggleSwitch.Font = new System.Drawing.Font("맑은 고딕", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkOrderToggleSwitch.Location = new System.Drawing.Point(220, 65);
            this.checkOrderToggleSwitch.Name = "checkOrderToggleSwitch";
            this.checkOrderToggleSwitch.Size = new System.Drawing.Size(57, 20);
            this.checkOrderToggleSwitch.TabIndex = 19;
            this.checkOrderToggleSwitch.ThemeName = "Office2013Light";
            this.checkOrderToggleSwitch.Value = false;
            this.checkOrderToggleSwitch.ValueChanging += new Telerik.WinControls.UI.ValueChangingEventHandler(this.checkOrderToggleSwitch_ValueChanging);
            // 
            // recordingButton
            // 
            this.recordingButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.recordingButton.BackColor = System.Drawing.Color.RoyalBlue;
            this.recordingButton.Font = new System.Drawing.Font("맑은 고딕", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.recordingButton.ForeColor = System.Drawing.Color.White;
            this.recordingButton.Location = new System.Drawing.Point(12, 118);
            this.recordingButton.Name = "recordingButton";
            this.recordingButton.Size = new System.Drawing.Size(268, 40);
            this.recordingButton.TabIndex = 4;
            this.recordingButton.Text = "촬영시작";
            this.recordingButton.Click += new System.EventHandler(this.recordingButton_Click);
            // 
            // resolutionLabel
            // 
            this.resolutionLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.resolutionLabel.AutoSize = false;
            this.resolutionLabel.Font = new System.Drawing.Font("맑은 고딕", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.resolutionLabel.ForeColor = System.Drawing.Color.Gray;
            this.resolutionLabel.Location = new System.Drawing.Point(15, 97);
            this.resolutionLabel.Name = "resolutionLabel";
            this.resolutionLabel.Size = new System.Drawing.Size(152, 18);
            this.resolutionLabel.TabIndex = 18;
            this.resolutionLabel.Text = "해상도정보";
            // 
            // cameraLabel
            // 
            this.cameraLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cameraLabel.AutoSize = false;
            this.cameraLabel.Font = new System.Drawing.Font("맑은 고딕", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cameraLabel.ForeColor = System.Drawing.Color.Gray;
            this.cameraLabel.Location = new System.Drawing.Point(15, 80);
            this.cameraLabel.Name = "cameraLabel";
            this.cameraLabel.Size = new System.Drawing.Size(149, 18);
            this.cameraLabel.TabIndex = 17;
            this.cameraLabel.Text = "카메라정보";
            // 
            // recordingLabel
            // 
            this.recordingLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.recordingLabel.AutoSize = false;
            this.recordingLabel.Font = new System.Drawing.Font("맑은 고딕", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.recordingLabel.ForeColor = System.Drawing.Color.Red;
            this.recordingLabel.Location = new System.Drawing.Point(128, 7);
            this.recordingLabel.Name = "recordingLabel";
            this.recordingLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.recordingLabel.Size = new System.Drawing.Size(152, 21);
            this.recordingLabel.TabIndex = 7;
            this.recordingLabel.Text = "12345";
            this.recordingLabel.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.recordingLabel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.recordingLabel.Visible = false;
            // 
            // InProcessingLabel
            // 
            this.InProcessingLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.InProcessingLabel.Font = new System.Drawing.Font("맑은 고딕", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.InProcessingLabel.ForeColor = System.Drawing.Color.Red;
            this.InProcessingLabel.Image = ((System.Drawing.Image)(resources.GetObject("InProcessingLabel.Image")));
            this.InProcessingLabel.Location = new System.Drawing.Point(192, 90);
            this.InProcessingLabel.Name = "InProcessingLabel";
            this.InProcessingLabel.Size = new System.Drawing.Size(88, 22);
            this.InProcessingLabel.TabIndex = 6;
            this.InProcessingLabel.Text = "영상처리중";
            this.InProcessingLabel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.InProcessingLabel.Visible = false;
            // 
            // radLabel1
            // 
            this.radLabel1.Font = new System.Drawing.Font("맑은 고딕", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.radLabel1.Location = new System.Drawing.Point(12, 7);
            this.radLabel1.Name = "radLabel1";
            this.radLabel1.Size = new System.Drawing.Size(60, 21);
            this.radLabel1.TabIndex = 5;
            this.radLabel1.Text = "송장번호";
            // 
            // trackingNumberTextBox
            // 
            this.trackingNumberTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.trackingNumberTextBox.AutoSize = false;
            this.trackingNumberTextBox.Font = new System.Drawing.Font("맑은 고딕", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.trackingNumberTextBox.ForeColor = System.Drawing.Color.Blue;
            this.trackingNumberTextBox.Location = new System.Drawing.Point(15, 30);
            this.trackingNumberTextBox.Name = "trackingNumberTextBox";
            this.trackingNumberTextBox.Size = new System.Drawing.Size(265, 28);
            this.trackingNumberTextBox.TabIndex = 4;
            this.trackingNumberTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.trackingNumberTextBox_KeyPress);
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelButton.BackColor = System.Drawing.Color.PaleGoldenrod;
            this.cancelButton.Font = new System.Drawing.Font("맑은 고딕", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cancelButton.ForeColor = System.Drawing.Color.Black;
            this.cancelButton.Location = new System.Drawing.Point(12, 166);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(268, 40);
            this.cancelButton.TabIndex = 3;
            this.cancelButton.Text = "취소";
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // radStatusStrip1
            // 
            this.radStatusStrip1.Items.AddRange(new Telerik.WinControls.RadItem[] {
            this.statusLabelElement,
            this.commandBarSeparator1,
            this.warningLabelElement,
            this.errorLabelElement,
            this.helpLabelElement});
            this.radStatusStrip1.Location = new System.Drawing.Point(0, 389);
            this.radStatusStrip1.Name = "radStatusStrip1";
            this.radStatusStrip1.Size = new System.Drawing.Size(292, 28);
            this.radStatusStrip1.TabIndex = 3;
            // 
            // statusLabelElement
            // 
            this.statusLabelElement.Font = new System.Drawing.Font("맑은 고딕", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.statusLabelElement.Name = "statusLabelElement";
            this.radStatusStrip1.SetSpring(this.statusLabelElement, true);
            this.statusLabelElement.Text = "진행상황";
            this.statusLabelElement.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.statusLabelElement.TextWrap = true;
            // 
            // commandBarSeparator1
            // 
            this.commandBarSeparator1.Name = "commandBarSeparator1";
            this.radStatusStrip1.SetSpring(this.commandBarSeparator1, false);
            this.commandBarSeparator1.VisibleInOverflowMenu = false;
            // 
            // warningLabelElement
            // 
            this.warningLabelElement.Image = global::IxnoRia.Properties.Resources.warning_20x20;
            this.warningLabelElement.Name = "warningLabelElement";
            this.radStatusStrip1.SetSpring(this.warningLabelElement, false);
            this.warningLabelElement.Text = "";
            this.warningLabelElement.TextWrap = true;
            this.warningLabelElement.Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
            // 
            // errorLabelElement
            // 
            this.errorLabelElement.Image = global::IxnoRia.Properties.Resources.error_20x20;
            this.errorLabelElement.Name = "errorLabelElement";
            this.radStatusStrip1.SetSpring(this.errorLabelElement, false);
            this.errorLabelElement.Text = "";
            this.errorLabelElement.TextWrap = true;
            this.errorLabelElement.Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
            // 
            // helpLabelElement
            // 
            this.helpLabelElement.Image = ((System.Drawing.Image)(resources.GetObject("helpLabelElement.Image")));
            this.helpLabelElement.Name = "helpLabelElement";
            this.radStatusStrip1.SetSpring(this.helpLabelElement, false);
            this.helpLabelElement.Text = "";
            this.helpLabelElement.TextWrap = true;
            this.helpLabelElement.Click += new System.EventHandler(this.helpLabelElement_Click);
            // 
            // radWebCam
            // 
            this.radWebCam.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.radWebCam.ForeColor = System.Drawing.Color.LightGray;
            this.radWebCam.Location = new System.Drawing.Point(0, 0);
            this.radWebCam.Name = "radWebCam";
            this.radWebCam.Size = new System.Drawing.Size(292, 167);
            this.radWebCam.TabIndex = 4;
            this.radWebCam.Text = "radWebCam1";
            // 
            // MiniPackingRecordForm_MediaFoundation
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 417);
            this.Controls.Add(this.radWebCam);
            this.Controls.Add(this.radStatusStrip1);
            this.Controls.Add(this.radPanel1);
            this.Font = new System.Drawing.Font("맑은 고딕", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MiniPackingRecordForm_MediaFoundation";
            this.Text = "포장동영상촬영";
            this.TopMost = true;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MiniPackingRecordForm_DirectShow_FormClosing);
            this.Load += new System.EventHandler(this.MiniPackingRecordForm_DirectShow_Load);
            this.Shown += new System.EventHandler(this.MiniPackingRecordForm_DirectShow_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.radPanel1)).EndInit();
            this.radPanel1.ResumeLayout(false);
            this.radPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.customerNameLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.oderSyncLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkOrderToggleSwitch)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.recordingButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.resolutionLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cameraLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.recordingLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.InProcessingLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackingNumberTextBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cancelButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radStatusStrip1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radWebCam)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Telerik.WinControls.UI.RadPanel radPanel1;
        private Telerik.WinControls.UI.RadTextBox trackingNumberTextBox;
        private Telerik.WinControls.UI.RadButton cancelButton;
        private Telerik.WinControls.UI.RadLabel radLabel1;
        private Telerik.WinControls.UI.RadButton recordingButton;
        private Telerik.WinControls.UI.RadLabel InProcessingLabel;
        private Telerik.WinControls.UI.RadLabel recordingLabel;
        private Telerik.WinControls.UI.RadLabel resolutionLabel;
        private Telerik.WinControls.UI.RadLabel cameraLabel;
        private Telerik.WinControls.UI.RadStatusStrip radStatusStrip1;
        private Telerik.WinControls.UI.RadLabelElement statusLabelElement;
        private Telerik.WinControls.UI.RadLabelElement warningLabelElement;
        private Telerik.WinControls.UI.RadLabelElement errorLabelElement;
        private Telerik.WinControls.UI.RadToggleSwitch checkOrderToggleSwitch;
        private Telerik.WinControls.Themes.Office2013LightTheme office2013LightTheme1;
        private Telerik.WinControls.UI.RadLabel oderSyncLabel;
        private Telerik.WinControls.UI.RadLabel customerNameLabel;
        private Telerik.WinControls.UI.RadLabelElement helpLabelElement;
        private Telerik.WinControls.UI.CommandBarSeparator commandBarSeparator1;
        private Telerik.WinControls.UI.RadWebCam radWebCam;
    }
}
