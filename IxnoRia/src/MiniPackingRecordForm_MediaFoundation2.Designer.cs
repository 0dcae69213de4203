namespace IxnoRia
{
    partial class MiniPackingRecordForm_MediaFoundation2
    {
        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.radPanel2 = new Telerik.WinControls.UI.RadPanel();
            this.productGridView = new Telerik.WinControls.UI.RadGridView();
            this.radPanel3 = new Telerik.WinControls.UI.RadPanel();
            this.radLabel2 = new Telerik.WinControls.UI.RadLabel();
            this.barcodeTextBox = new Telerik.WinControls.UI.RadTextBox();
            this.radPanel4 = new Telerik.WinControls.UI.RadPanel();
            this.radLabel3 = new Telerik.WinControls.UI.RadLabel();
            this.serialTextBox = new Telerik.WinControls.UI.RadTextBox();
            this.serialCheckedDropDownList = new Telerik.WinControls.UI.RadCheckedDropDownList();
            this.previewPanel = new Telerik.WinControls.UI.RadPanel();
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
            ((System.ComponentModel.ISupportInitialize)(this.radPanel2)).BeginInit();
            this.radPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.productGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radPanel3)).BeginInit();
            this.radPanel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radPanel4)).BeginInit();
            this.radPanel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.previewPanel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radPanel1)).BeginInit();
            this.radPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkOrderToggleSwitch)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radStatusStrip1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // radPanel2
            // 
            this.radPanel2.Controls.Add(this.productGridView);
            this.radPanel2.Controls.Add(this.radPanel3);
            this.radPanel2.Controls.Add(this.radPanel4);
            this.radPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.radPanel2.Location = new System.Drawing.Point(0, 0);
            this.radPanel2.Name = "radPanel2";
            this.radPanel2.Size = new System.Drawing.Size(292, 350);
            this.radPanel2.TabIndex = 0;
            // 
            // productGridView
            // 
            this.productGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.productGridView.Font = new System.Drawing.Font("맑은 고딕", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.productGridView.Location = new System.Drawing.Point(0, 0);
            this.productGridView.MasterTemplate.AutoSizeColumnsMode = Telerik.WinControls.UI.GridViewAutoSizeColumnsMode.Fill;
            this.productGridView.Name = "productGridView";
            this.productGridView.Size = new System.Drawing.Size(292, 244);
            this.productGridView.TabIndex = 0;
            this.productGridView.ViewCellFormatting += new Telerik.WinControls.UI.CellFormattingEventHandler(this.productGridView_ViewCellFormatting);
            // 
            // radPanel3
            // 
            this.radPanel3.Controls.Add(this.radLabel2);
            this.radPanel3.Controls.Add(this.barcodeTextBox);
            this.radPanel3.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.radPanel3.Location = new System.Drawing.Point(0, 244);
            this.radPanel3.Name = "radPanel3";
            this.radPanel3.Size = new System.Drawing.Size(292, 40);
            this.radPanel3.TabIndex = 1;
            // 
            // radLabel2
            // 
            this.radLabel2.Font = new System.Drawing.Font("맑은 고딕", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.radLabel2.Location = new System.Drawing.Point(12, 10);
            this.radLabel2.Name = "radLabel2";
            this.radLabel2.Size = new System.Drawing.Size(70, 19);
            this.radLabel2.TabIndex = 1;
            this.radLabel2.Text = "상품바코드";
            // 
            // barcodeTextBox
            // 
            this.barcodeTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.barcodeTextBox.AutoSize = false;
            this.barcodeTextBox.Font = new System.Drawing.Font("맑은 고딕", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.barcodeTextBox.Location = new System.Drawing.Point(90, 6);
            this.barcodeTextBox.Name = "barcodeTextBox";
            this.barcodeTextBox.Size = new System.Drawing.Size(190, 28);
            this.barcodeTextBox.TabIndex = 0;
            this.barcodeTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.barcodeTextBox_KeyPress);
            // 
            // radPanel4
            // 
            this.radPanel4.Controls.Add(this.radLabel3);
            this.radPanel4.Controls.Add(this.serialTextBox);
            this.radPanel4.Controls.Add(this.serialCheckedDropDownList);
            this.radPanel4.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.radPanel4.Location = new System.Drawing.Point(0, 284);
            this.radPanel4.Name = "radPanel4";
            this.radPanel4.Size = new System.Drawing.Size(292, 66);
            this.radPanel4.TabIndex = 2;
            // 
            // radLabel3
            // 
            this.radLabel3.Font = new System.Drawing.Font("맑은 고딕", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.radLabel3.Location = new System.Drawing.Point(12, 6);
            this.radLabel3.Name = "radLabel3";
            this.radLabel3.Size = new System.Drawing.Size(44, 19);
            this.radLabel3.TabIndex = 2;
            this.radLabel3.Text = "시리얼";
            // 
            // serialTextBox
            // 
            this.serialTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.serialTextBox.AutoSize = false;
            this.serialTextBox.Font = new System.Drawing.Font("맑은 고딕", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.serialTextBox.Location = new System.Drawing.Point(90, 4);
            this.serialTextBox.Name = "serialTextBox";
            this.serialTextBox.Size = new System.Drawing.Size(190, 24);
            this.serialTextBox.TabIndex = 0;
            this.serialTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.serialTextBox_KeyPress);
            // 
            // serialCheckedDropDownList
            // 
            this.serialCheckedDropDownList.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.serialCheckedDropDownList.Font = new System.Drawing.Font("맑은 고딕", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.serialCheckedDropDownList.Location = new System.Drawing.Point(12, 34);
            this.serialCheckedDropDownList.Name = "serialCheckedDropDownList";
            this.serialCheckedDropDownList.Size = new System.Drawing.Size(268, 24);
            this.serialCheckedDropDownList.TabIndex = 1;
            this.serialCheckedDropDownList.ItemCheckedChanged += new Telerik.WinControls.UI.RadCheckedListDataItemEventHandler(this.serialCheckedDropDownList_ItemCheckedChanged);
            // 
            // previewPanel
            // 
            this.previewPanel.BackColor = System.Drawing.Color.LightGray;
            this.previewPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.previewPanel.Location = new System.Drawing.Point(0, 350);
            this.previewPanel.Name = "previewPanel";
            this.previewPanel.Size = new System.Drawing.Size(292, 170);
            this.previewPanel.TabIndex = 1;
            // 
            // radPanel1
            // 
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
            this.radPanel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.radPanel1.Location = new System.Drawing.Point(0, 520);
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
            this.checkOrderToggleSwitch.ReadOnly = true;
            this.checkOrderToggleSwitch.Size = new System.Drawing.Size(57, 20);
            this.checkOrderToggleSwitch.TabIndex = 19;
            this.checkOrderToggleSwitch.ThemeName = "Office2013Light";
            this.checkOrderToggleSwitch.ToggleStateMode = Telerik.WinControls.UI.ToggleStateMode.Click;
            this.checkOrderToggleSwitch.Value = false;
            this.checkOrderToggleSwitch.ValueChanging += new Telerik.WinControls.UI.ValueChangingEventHandler(this.checkOrderToggleSwitch_ValueChanging);
            this.checkOrderToggleSwitch.ValueChanged += new System.EventHandler(this.checkOrderToggleSwitch_ValueChanged);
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
            this.InProcessingLabel.Image = global::IxnoRia.Properties.Resources.image_processing_20x20;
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
            this.trackingNumberTextBox.TabIndex = 0;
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
            this.radStatusStrip1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.radStatusStrip1.Items.AddRange(new Telerik.WinControls.RadItem[] {
            this.statusLabelElement,
            this.commandBarSeparator1,
            this.warningLabelElement,
            this.errorLabelElement,
            this.helpLabelElement});
            this.radStatusStrip1.Location = new System.Drawing.Point(0, 739);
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
            this.helpLabelElement.Image = global::IxnoRia.Properties.Resources.help_16x16_71;
            this.helpLabelElement.Name = "helpLabelElement";
            this.radStatusStrip1.SetSpring(this.helpLabelElement, false);
            this.helpLabelElement.Text = "";
            this.helpLabelElement.TextWrap = true;
            this.helpLabelElement.Click += new System.EventHandler(this.helpLabelElement_Click);
            // 
            // MiniPackingRecordForm_MediaFoundation2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 767);
            this.Controls.Add(this.radPanel2);
            this.Controls.Add(this.previewPanel);
            this.Controls.Add(this.radPanel1);
            this.Controls.Add(this.radStatusStrip1);
            this.Font = new System.Drawing.Font("맑은 고딕", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.Icon = global::IxnoRia.Properties.Resources.camcoder;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MiniPackingRecordForm_MediaFoundation2";
            this.Text = "포장동영상촬영";
            this.TopMost = true;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MiniPackingRecordForm_DirectShow_FormClosing);
            this.Load += new System.EventHandler(this.MiniPackingRecordForm_DirectShow_Load);
            this.Shown += new System.EventHandler(this.MiniPackingRecordForm_DirectShow_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.radPanel2)).EndInit();
            this.radPanel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.productGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radPanel3)).EndInit();
            this.radPanel3.ResumeLayout(false);
            this.radPanel3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radPanel4)).EndInit();
            this.radPanel4.ResumeLayout(false);
            this.radPanel4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.previewPanel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radPanel1)).EndInit();
            this.radPanel1.ResumeLayout(false);
            this.radPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkOrderToggleSwitch)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radStatusStrip1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
