namespace IxnoRia.Packing
{
    partial class PackingRecordForm_MediaFoundation3
    {
        #region Windows Form Designer generated code
        /// <summary>
        /// This method is required for Windows Forms designer support.
        /// Do not change the method contents inside the source code editor. The Forms designer might
        /// not be able to load this method if it was changed manually.
        /// </summary>
        private void InitializeComponent()
        {
            this.office2013LightTheme1 = new Telerik.WinControls.Themes.Office2013LightTheme();
            this.radStatusStrip1 = new Telerik.WinControls.UI.RadStatusStrip();
            this.compressorSeparator = new Telerik.WinControls.UI.CommandBarSeparator();
            this.compressorLabelElement = new Telerik.WinControls.UI.RadLabelElement();
            this.usedCountSeparator = new Telerik.WinControls.UI.CommandBarSeparator();
            this.speakerLabelElement = new Telerik.WinControls.UI.RadLabelElement();
            this.warningLabelElement = new Telerik.WinControls.UI.RadLabelElement();
            this.errorLabelElement = new Telerik.WinControls.UI.RadLabelElement();
            this.videoSyncLabelElement = new Telerik.WinControls.UI.RadLabelElement();
            this.videoLabelElement = new Telerik.WinControls.UI.RadLabelElement();
            this.usedCountProgressBarElement = new Telerik.WinControls.UI.RadProgressBarElement();
            this.orderSyncSeparator = new Telerik.WinControls.UI.CommandBarSeparator();
            this.orderDataLabelElement = new Telerik.WinControls.UI.RadLabelElement();
            this.productSyncSeparator = new Telerik.WinControls.UI.CommandBarSeparator();
            this.productDataLabelElement = new Telerik.WinControls.UI.RadLabelElement();
            this.nameChangeBarSeparator = new Telerik.WinControls.UI.CommandBarSeparator();
            this.productNameLabelElement = new Telerik.WinControls.UI.RadLabelElement();
            this.videoSyncSeparator = new Telerik.WinControls.UI.CommandBarSeparator();
            this.statusText = new Telerik.WinControls.UI.RadLabelElement();
            this.noticeSeparator = new Telerik.WinControls.UI.CommandBarSeparator();
            this.helpButtonElement = new Telerik.WinControls.UI.RadButtonElement();
            this.radSplitContainer1 = new Telerik.WinControls.UI.RadSplitContainer();
            this.splitPanel1 = new Telerik.WinControls.UI.SplitPanel();
            this.radPanel1 = new Telerik.WinControls.UI.RadPanel();
            this.cameraPageView = new Telerik.WinControls.UI.RadPageView();
            this.cameraPageViewPage = new Telerik.WinControls.UI.RadPageViewPage();
            this.cameraLabel = new Telerik.WinControls.UI.RadLabel();
            this.resolutionLabel = new Telerik.WinControls.UI.RadLabel();
            this.cancelButton = new Telerik.WinControls.UI.RadButton();
            this.finishButton = new Telerik.WinControls.UI.RadButton();
            this.previewPanel = new Telerik.WinControls.UI.RadPanel();
            this.splitPanel2 = new Telerik.WinControls.UI.SplitPanel();
            this.barcodePageView = new Telerik.WinControls.UI.RadPageView();
            this.barcodePageViewPage = new Telerik.WinControls.UI.RadPageViewPage();
            this.radSplitContainer3 = new Telerik.WinControls.UI.RadSplitContainer();
            this.splitPanel5 = new Telerik.WinControls.UI.SplitPanel();
            this.radLabel7 = new Telerik.WinControls.UI.RadLabel();
            this.barcodeTBox = new Telerik.WinControls.UI.RadTextBox();
            this.barcodeBtn = new Telerik.WinControls.UI.RadButton();
            this.radLabel8 = new Telerik.WinControls.UI.RadLabel();
            this.serialTextBox = new Telerik.WinControls.UI.RadTextBox();
            this.serialBtn = new Telerik.WinControls.UI.RadButton();
            this.deleteSerialButton = new Telerik.WinControls.UI.RadButton();
            this.serialCheckedDropDownList = new Telerik.WinControls.UI.RadCheckedDropDownList();
            this.splitPanel6 = new Telerik.WinControls.UI.SplitPanel();
            this.radSplitContainer2 = new Telerik.WinControls.UI.RadSplitContainer();
            this.splitPanel3 = new Telerik.WinControls.UI.SplitPanel();
            this.customerPageView = new Telerik.WinControls.UI.RadPageView();
            this.customerPageViewPage = new Telerik.WinControls.UI.RadPageViewPage();
            this.radLabel2 = new Telerik.WinControls.UI.RadLabel();
            this.customerTBox = new Telerik.WinControls.UI.RadTextBox();
            this.radLabel3 = new Telerik.WinControls.UI.RadLabel();
            this.phone2TBox = new Telerik.WinControls.UI.RadTextBox();
            this.radLabel4 = new Telerik.WinControls.UI.RadLabel();
            this.phone1TBox = new Telerik.WinControls.UI.RadTextBox();
            this.radLabel5 = new Telerik.WinControls.UI.RadLabel();
            this.addressTBox = new Telerik.WinControls.UI.RadTextBox();
            this.radLabel6 = new Telerik.WinControls.UI.RadLabel();
            this.commentTBox = new Telerik.WinControls.UI.RadTextBox();
            this.splitPanel4 = new Telerik.WinControls.UI.SplitPanel();
            this.productPageView = new Telerik.WinControls.UI.RadPageView();
            this.productPageViewPage = new Telerik.WinControls.UI.RadPageViewPage();
            this.radLabel1 = new Telerik.WinControls.UI.RadLabel();
            this.trackingNumberTBox = new Telerik.WinControls.UI.RadTextBox();
            this.trackingNumberBtn = new Telerik.WinControls.UI.RadButton();
            this.radLabel9 = new Telerik.WinControls.UI.RadLabel();
            this.checkOrderToggleSwitch = new Telerik.WinControls.UI.RadToggleSwitch();
            this.packAllButton = new Telerik.WinControls.UI.RadButton();
            this.unpackAllButton = new Telerik.WinControls.UI.RadButton();
            this.productGridView = new Telerik.WinControls.UI.RadGridView();
            this.radDesktopAlert = new Telerik.WinControls.UI.RadDesktopAlert();
            this.SuspendLayout();
            // 
            // radStatusStrip1
            // 
            this.radStatusStrip1.Items.AddRange(new Telerik.WinControls.RadItem[] { this.compressorSeparator, this.compressorLabelElement, this.usedCountSeparator, this.speakerLabelElement, this.warningLabelElement, this.errorLabelElement, this.videoSyncLabelElement, this.videoLabelElement, this.usedCountProgressBarElement, this.orderSyncSeparator, this.orderDataLabelElement, this.productSyncSeparator, this.productDataLabelElement, this.nameChangeBarSeparator, this.productNameLabelElement, this.videoSyncSeparator, this.statusText, this.noticeSeparator, this.helpButtonElement });
            this.radStatusStrip1.Location = new System.Drawing.Point(1, 772);
            this.radStatusStrip1.Name = "radStatusStrip1";
            this.radStatusStrip1.Size = new System.Drawing.Size(1296, 25);
            this.radStatusStrip1.TabIndex = 1;
            // 
            // compressorSeparator
            // 
            this.compressorSeparator.Name = "compressorSeparator";
            // 
            // compressorLabelElement
            // 
            this.compressorLabelElement.DisplayStyle = Telerik.WinControls.DisplayStyle.Image;
            this.compressorLabelElement.Image = global::IxnoRia.Properties.Resources.attachment_16x16_41;
            this.compressorLabelElement.Name = "compressorLabelElement";
            this.compressorLabelElement.ToolTipText = "파일 압축중";
            // 
            // usedCountSeparator
            // 
            this.usedCountSeparator.Name = "usedCountSeparator";
            // 
            // speakerLabelElement
            // 
            this.speakerLabelElement.DisplayStyle = Telerik.WinControls.DisplayStyle.Image;
            this.speakerLabelElement.Image = global::IxnoRia.Properties.Resources.notification_sound_16x16;
            this.speakerLabelElement.Name = "speakerLabelElement";
            this.speakerLabelElement.ToolTipText = "포장 시작/완료/취소";
            // 
            // warningLabelElement
            // 
            this.warningLabelElement.DisplayStyle = Telerik.WinControls.DisplayStyle.Image;
            this.warningLabelElement.Image = global::IxnoRia.Properties.Resources.error_warning_sloid_16x_14;
            this.warningLabelElement.Name = "warningLabelElement";
            // 
            // errorLabelElement
            // 
            this.errorLabelElement.DisplayStyle = Telerik.WinControls.DisplayStyle.Image;
            this.errorLabelElement.Image = global::IxnoRia.Properties.Resources.warning_solid_16x_131;
            this.errorLabelElement.Name = "errorLabelElement";
            this.errorLabelElement.ToolTipText = "포장 동영상 저장 공간의 100% 사용하였습니다.";
            // 
            // videoSyncLabelElement
            // 
            this.videoSyncLabelElement.DisplayStyle = Telerik.WinControls.DisplayStyle.Image;
            this.videoSyncLabelElement.Image = global::IxnoRia.Properties.Resources.cloud_upload_16x16_12;
            this.videoSyncLabelElement.Name = "videoSyncLabelElement";
            this.videoSyncLabelElement.ToolTipText = "동영상 싱크 설정";
            // 
            // videoLabelElement
            // 
            this.videoLabelElement.DisplayStyle = Telerik.WinControls.DisplayStyle.Image;
            this.videoLabelElement.Image = global::IxnoRia.Properties.Resources.tv_16x16_71;
            this.videoLabelElement.Name = "videoLabelElement";
            this.videoLabelElement.ToolTipText = "포장 동영상 사용현황";
            // 
            // usedCountProgressBarElement
            // 
            this.usedCountProgressBarElement.MaximumSize = new System.Drawing.Size(100, 16);
            this.usedCountProgressBarElement.MinSize = new System.Drawing.Size(100, 16);
            this.usedCountProgressBarElement.Name = "usedCountProgressBarElement";
            this.usedCountProgressBarElement.Text = "0% 사용중 (0/10)";
            // 
            // orderSyncSeparator
            // 
            this.orderSyncSeparator.Name = "orderSyncSeparator";
            this.orderSyncSeparator.Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
            // 
            // orderDataLabelElement
            // 
            this.orderDataLabelElement.DisplayStyle = Telerik.WinControls.DisplayStyle.Image;
            this.orderDataLabelElement.Image = global::IxnoRia.Properties.Resources.database_view_16;
            this.orderDataLabelElement.Name = "orderDataLabelElement";
            this.orderDataLabelElement.ToolTipText = "주문데이터 사용중";
            // 
            // productSyncSeparator
            // 
            this.productSyncSeparator.Name = "productSyncSeparator";
            this.productSyncSeparator.Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
            // 
            // productDataLabelElement
            // 
            this.productDataLabelElement.DisplayStyle = Telerik.WinControls.DisplayStyle.Image;
            this.productDataLabelElement.Image = global::IxnoRia.Properties.Resources.note_add_16x161;
            this.productDataLabelElement.Name = "productDataLabelElement";
            this.productDataLabelElement.ToolTipText = "상품데이터 사용중";
            // 
            // nameChangeBarSeparator
            // 
            this.nameChangeBarSeparator.Name = "nameChangeBarSeparator";
            this.nameChangeBarSeparator.Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
            // 
            // productNameLabelElement
            // 
            this.productNameLabelElement.DisplayStyle = Telerik.WinControls.DisplayStyle.Image;
            this.productNameLabelElement.Image = global::IxnoRia.Properties.Resources.note_16x16_12;
            this.productNameLabelElement.Name = "productNameLabelElement";
            this.productNameLabelElement.ToolTipText = "상품명 변경 사용중";
            // 
            // videoSyncSeparator
            // 
            this.videoSyncSeparator.Name = "videoSyncSeparator";
            this.videoSyncSeparator.Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
            // 
            // statusText
            // 
            this.statusText.MaxSize = new System.Drawing.Size(1030, 16);
            this.statusText.MinSize = new System.Drawing.Size(1030, 16);
            this.statusText.Name = "statusText";
            this.radStatusStrip1.SetSpring(this.statusText, true);
            // 
            // noticeSeparator
            // 
            this.noticeSeparator.Name = "noticeSeparator";
            // 
            // helpButtonElement
            // 
            this.helpButtonElement.DisplayStyle = Telerik.WinControls.DisplayStyle.Image;
            this.helpButtonElement.Image = global::IxnoRia.Properties.Resources.help_16x16_71;
            this.helpButtonElement.Name = "helpButtonElement";
            this.helpButtonElement.ToolTipText = "도움말";
            this.helpButtonElement.Click += new System.EventHandler(this.helpButtonElement_Click);
            // 
            // radSplitContainer1
            // 
            this.radSplitContainer1.Controls.Add(this.splitPanel1);
            this.radSplitContainer1.Controls.Add(this.splitPanel2);
            this.radSplitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.radSplitContainer1.Name = "radSplitContainer1";
            this.radSplitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.radSplitContainer1.Size = new System.Drawing.Size(1296, 772);
            this.radSplitContainer1.TabIndex = 3;
            // 
            // splitPanel1
            // 
            this.splitPanel1.Controls.Add(this.radPanel1);
            this.splitPanel1.Location = new System.Drawing.Point(0, 0);
            this.splitPanel1.Name = "splitPanel1";
            this.splitPanel1.Size = new System.Drawing.Size(1296, 446);
            this.splitPanel1.SizeInfo.SizeMode = Telerik.WinControls.UI.Docking.SplitPanelSizeMode.Fill;
            this.splitPanel1.TabIndex = 0;
            // 
            // radPanel1
            // 
            this.radPanel1.Controls.Add(this.cameraPageView);
            this.radPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.radPanel1.Name = "radPanel1";
            this.radPanel1.Size = new System.Drawing.Size(1296, 446);
            this.radPanel1.TabIndex = 0;
            // 
            // cameraPageView
            // 
            this.cameraPageView.Controls.Add(this.cameraPageViewPage);
            this.cameraPageView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cameraPageView.Name = "cameraPageView";
            this.cameraPageView.SelectedPage = this.cameraPageViewPage;
            this.cameraPageView.Size = new System.Drawing.Size(1296, 446);
            this.cameraPageView.TabIndex = 1;
            // 
            // cameraPageViewPage
            // 
            this.cameraPageViewPage.Controls.Add(this.cameraLabel);
            this.cameraPageViewPage.Controls.Add(this.resolutionLabel);
            this.cameraPageViewPage.Controls.Add(this.cancelButton);
            this.cameraPageViewPage.Controls.Add(this.finishButton);
            this.cameraPageViewPage.Controls.Add(this.previewPanel);
            this.cameraPageViewPage.ItemSize = new System.Drawing.SizeF(0F, 0F);
            this.cameraPageViewPage.Name = "cameraPageViewPage";
            this.cameraPageViewPage.Size = new System.Drawing.Size(1269, 427);
            // 
            // cameraLabel
            // 
            this.cameraLabel.Location = new System.Drawing.Point(8, 11);
            this.cameraLabel.Name = "cameraLabel";
            this.cameraLabel.Size = new System.Drawing.Size(62, 19);
            this.cameraLabel.TabIndex = 8;
            this.cameraLabel.Text = "MF : {0}";
            // 
            // resolutionLabel
            // 
            this.resolutionLabel.Location = new System.Drawing.Point(8, 36);
            this.resolutionLabel.Name = "resolutionLabel";
            this.resolutionLabel.Size = new System.Drawing.Size(62, 19);
            this.resolutionLabel.TabIndex = 5;
            this.resolutionLabel.Text = "1280X720 HD";
            // 
            // cancelButton
            // 
            this.cancelButton.Location = new System.Drawing.Point(104, 2);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(100, 22);
            this.cancelButton.TabIndex = 1;
            this.cancelButton.Text = "포장 취소 (F10)";
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // finishButton
            // 
            this.finishButton.Location = new System.Drawing.Point(208, 2);
            this.finishButton.Name = "finishButton";
            this.finishButton.Size = new System.Drawing.Size(100, 22);
            this.finishButton.TabIndex = 2;
            this.finishButton.Text = "포장 완료 (F9)";
            this.finishButton.Click += new System.EventHandler(this.finishButton_Click);
            // 
            // previewPanel
            // 
            this.previewPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.previewPanel.Name = "previewPanel";
            this.previewPanel.Size = new System.Drawing.Size(1269, 427);
            this.previewPanel.TabIndex = 0;
            this.previewPanel.SizeChanged += new System.EventHandler(this.previewPanel_SizeChanged);
            // 
            // splitPanel2
            // 
            this.splitPanel2.Controls.Add(this.barcodePageView);
            this.splitPanel2.Location = new System.Drawing.Point(0, 450);
            this.splitPanel2.Name = "splitPanel2";
            this.splitPanel2.Size = new System.Drawing.Size(1296, 322);
            this.splitPanel2.SizeInfo.MaximumSize = new System.Drawing.Size(0, 317);
            this.splitPanel2.SizeInfo.SizeMode = Telerik.WinControls.UI.Docking.SplitPanelSizeMode.Absolute;
            this.splitPanel2.TabIndex = 1;
            // 
            // barcodePageView
            // 
            this.barcodePageView.Controls.Add(this.barcodePageViewPage);
            this.barcodePageView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.barcodePageView.Name = "barcodePageView";
            this.barcodePageView.SelectedPage = this.barcodePageViewPage;
            this.barcodePageView.Size = new System.Drawing.Size(1296, 322);
            this.barcodePageView.TabIndex = 1;
            // 
            // barcodePageViewPage
            // 
            this.barcodePageViewPage.Controls.Add(this.radSplitContainer3);
            this.barcodePageViewPage.ItemSize = new System.Drawing.SizeF(0F, 0F);
            this.barcodePageViewPage.Name = "barcodePageViewPage";
            this.barcodePageViewPage.Size = new System.Drawing.Size(1269, 303);
            // 
            // radSplitContainer3
            // 
            this.radSplitContainer3.Controls.Add(this.splitPanel5);
            this.radSplitContainer3.Controls.Add(this.splitPanel6);
            this.radSplitContainer3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.radSplitContainer3.Name = "radSplitContainer3";
            this.radSplitContainer3.Size = new System.Drawing.Size(1269, 303);
            this.radSplitContainer3.TabIndex = 0;
            // 
            // splitPanel5
            // 
            this.splitPanel5.Controls.Add(this.radLabel7);
            this.splitPanel5.Controls.Add(this.barcodeTBox);
            this.splitPanel5.Controls.Add(this.barcodeBtn);
            this.splitPanel5.Controls.Add(this.radLabel8);
            this.splitPanel5.Controls.Add(this.serialTextBox);
            this.splitPanel5.Controls.Add(this.serialBtn);
            this.splitPanel5.Controls.Add(this.deleteSerialButton);
            this.splitPanel5.Controls.Add(this.serialCheckedDropDownList);
            this.splitPanel5.Location = new System.Drawing.Point(0, 0);
            this.splitPanel5.Name = "splitPanel5";
            this.splitPanel5.Size = new System.Drawing.Size(592, 303);
            this.splitPanel5.SizeInfo.SizeMode = Telerik.WinControls.UI.Docking.SplitPanelSizeMode.Absolute;
            this.splitPanel5.TabIndex = 0;
            // 
            // radLabel7
            // 
            this.radLabel7.Location = new System.Drawing.Point(8, 16);
            this.radLabel7.Name = "radLabel7";
            this.radLabel7.Size = new System.Drawing.Size(87, 19);
            this.radLabel7.TabIndex = 16;
            this.radLabel7.Text = "팝업 바코드 :";
            // 
            // barcodeTBox
            // 
            this.barcodeTBox.Location = new System.Drawing.Point(100, 15);
            this.barcodeTBox.Name = "barcodeTBox";
            this.barcodeTBox.Size = new System.Drawing.Size(156, 20);
            this.barcodeTBox.TabIndex = 0;
            this.barcodeTBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.barcodeTBox_KeyPress);
            // 
            // barcodeBtn
            // 
            this.barcodeBtn.Location = new System.Drawing.Point(262, 13);
            this.barcodeBtn.Name = "barcodeBtn";
            this.barcodeBtn.Size = new System.Drawing.Size(125, 24);
            this.barcodeBtn.TabIndex = 1;
            this.barcodeBtn.Text = "확인";
            this.barcodeBtn.Click += new System.EventHandler(this.barcodeBtn_Click);
            // 
            // radLabel8
            // 
            this.radLabel8.Location = new System.Drawing.Point(8, 48);
            this.radLabel8.Name = "radLabel8";
            this.radLabel8.Size = new System.Drawing.Size(57, 19);
            this.radLabel8.TabIndex = 12;
            this.radLabel8.Text = "시리얼:";
            // 
            // serialTextBox
            // 
            this.serialTextBox.Location = new System.Drawing.Point(100, 47);
            this.serialTextBox.Name = "serialTextBox";
            this.serialTextBox.Size = new System.Drawing.Size(156, 20);
            this.serialTextBox.TabIndex = 14;
            this.serialTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.serialTextBox_KeyPress);
            // 
            // serialBtn
            // 
            this.serialBtn.Location = new System.Drawing.Point(262, 45);
            this.serialBtn.Name = "serialBtn";
            this.serialBtn.Size = new System.Drawing.Size(125, 24);
            this.serialBtn.TabIndex = 15;
            this.serialBtn.Text = "추가";
            this.serialBtn.Click += new System.EventHandler(this.serialBtn_Click);
            // 
            // deleteSerialButton
            // 
            this.deleteSerialButton.Location = new System.Drawing.Point(521, 45);
            this.deleteSerialButton.Name = "deleteSerialButton";
            this.deleteSerialButton.Size = new System.Drawing.Size(61, 24);
            this.deleteSerialButton.TabIndex = 17;
            this.deleteSerialButton.Text = "삭제";
            this.deleteSerialButton.Click += new System.EventHandler(this.deleteSerialButton_Click);
            // 
            // serialCheckedDropDownList
            // 
            this.serialCheckedDropDownList.Location = new System.Drawing.Point(8, 80);
            this.serialCheckedDropDownList.Name = "serialCheckedDropDownList";
            this.serialCheckedDropDownList.Size = new System.Drawing.Size(576, 215);
            this.serialCheckedDropDownList.TabIndex = 18;
            this.serialCheckedDropDownList.ItemCheckedChanged += new Telerik.WinControls.UI.RadCheckedListDataItemEventHandler(this.serialCheckedDropDownList_ItemCheckedChanged);
            this.serialCheckedDropDownList.TextBlockFormatting += new Telerik.WinControls.UI.TextBlockFormattingEventHandler(this.serialCheckedDropDownList_TextBlockFormatting);
            // 
            // splitPanel6
            // 
            this.splitPanel6.Controls.Add(this.radSplitContainer2);
            this.splitPanel6.Location = new System.Drawing.Point(596, 0);
            this.splitPanel6.Name = "splitPanel6";
            this.splitPanel6.Size = new System.Drawing.Size(673, 303);
            this.splitPanel6.SizeInfo.SizeMode = Telerik.WinControls.UI.Docking.SplitPanelSizeMode.Fill;
            this.splitPanel6.TabIndex = 1;
            // 
            // radSplitContainer2
            // 
            this.radSplitContainer2.Controls.Add(this.splitPanel3);
            this.radSplitContainer2.Controls.Add(this.splitPanel4);
            this.radSplitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.radSplitContainer2.Name = "radSplitContainer2";
            this.radSplitContainer2.Size = new System.Drawing.Size(673, 303);
            this.radSplitContainer2.TabIndex = 0;
            // 
            // splitPanel3
            // 
            this.splitPanel3.Controls.Add(this.customerPageView);
            this.splitPanel3.Location = new System.Drawing.Point(0, 0);
            this.splitPanel3.Name = "splitPanel3";
            this.splitPanel3.Size = new System.Drawing.Size(220, 303);
            this.splitPanel3.SizeInfo.MaximumSize = new System.Drawing.Size(220, 0);
            this.splitPanel3.SizeInfo.SizeMode = Telerik.WinControls.UI.Docking.SplitPanelSizeMode.Absolute;
            this.splitPanel3.TabIndex = 0;
            // 
            // customerPageView
            // 
            this.customerPageView.Controls.Add(this.customerPageViewPage);
            this.customerPageView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.customerPageView.Name = "customerPageView";
            this.customerPageView.SelectedPage = this.customerPageViewPage;
            this.customerPageView.Size = new System.Drawing.Size(220, 303);
            this.customerPageView.TabIndex = 1;
            // 
            // customerPageViewPage
            // 
            this.customerPageViewPage.Controls.Add(this.radLabel2);
            this.customerPageViewPage.Controls.Add(this.customerTBox);
            this.customerPageViewPage.Controls.Add(this.radLabel3);
            this.customerPageViewPage.Controls.Add(this.phone2TBox);
            this.customerPageViewPage.Controls.Add(this.radLabel4);
            this.customerPageViewPage.Controls.Add(this.phone1TBox);
            this.customerPageViewPage.Controls.Add(this.radLabel5);
            this.customerPageViewPage.Controls.Add(this.addressTBox);
            this.customerPageViewPage.Controls.Add(this.radLabel6);
            this.customerPageViewPage.Controls.Add(this.commentTBox);
            this.customerPageViewPage.ItemSize = new System.Drawing.SizeF(0F, 0F);
            this.customerPageViewPage.Name = "customerPageViewPage";
            this.customerPageViewPage.Size = new System.Drawing.Size(193, 284);
            // 
            // radLabel2
            // 
            this.radLabel2.Location = new System.Drawing.Point(7, 19);
            this.radLabel2.Name = "radLabel2";
            this.radLabel2.Size = new System.Drawing.Size(36, 19);
            this.radLabel2.TabIndex = 8;
            this.radLabel2.Text = "이름";
            // 
            // customerTBox
            // 
            this.customerTBox.Location = new System.Drawing.Point(50, 19);
            this.customerTBox.Name = "customerTBox";
            this.customerTBox.ReadOnly = true;
            this.customerTBox.Size = new System.Drawing.Size(132, 20);
            this.customerTBox.TabIndex = 9;
            this.customerTBox.TabStop = false;
            // 
            // radLabel3
            // 
            this.radLabel3.Location = new System.Drawing.Point(7, 47);
            this.radLabel3.Name = "radLabel3";
            this.radLabel3.Size = new System.Drawing.Size(36, 19);
            this.radLabel3.TabIndex = 10;
            this.radLabel3.Text = "연락처";
            // 
            // phone2TBox
            // 
            this.phone2TBox.Location = new System.Drawing.Point(50, 47);
            this.phone2TBox.Name = "phone2TBox";
            this.phone2TBox.ReadOnly = true;
            this.phone2TBox.Size = new System.Drawing.Size(132, 20);
            this.phone2TBox.TabIndex = 11;
            this.phone2TBox.TabStop = false;
            // 
            // radLabel4
            // 
            this.radLabel4.Location = new System.Drawing.Point(7, 75);
            this.radLabel4.Name = "radLabel4";
            this.radLabel4.Size = new System.Drawing.Size(36, 19);
            this.radLabel4.TabIndex = 12;
            this.radLabel4.Text = "연락처";
            // 
            // phone1TBox
            // 
            this.phone1TBox.Location = new System.Drawing.Point(50, 75);
            this.phone1TBox.Name = "phone1TBox";
            this.phone1TBox.ReadOnly = true;
            this.phone1TBox.Size = new System.Drawing.Size(132, 20);
            this.phone1TBox.TabIndex = 13;
            this.phone1TBox.TabStop = false;
            // 
            // radLabel5
            // 
            this.radLabel5.Location = new System.Drawing.Point(7, 103);
            this.radLabel5.Name = "radLabel5";
            this.radLabel5.Size = new System.Drawing.Size(36, 19);
            this.radLabel5.TabIndex = 14;
            this.radLabel5.Text = "주소";
            // 
            // addressTBox
            // 
            this.addressTBox.Location = new System.Drawing.Point(8, 124);
            this.addressTBox.Multiline = true;
            this.addressTBox.Name = "addressTBox";
            this.addressTBox.ReadOnly = true;
            this.addressTBox.Size = new System.Drawing.Size(174, 52);
            this.addressTBox.TabIndex = 15;
            this.addressTBox.TabStop = false;
            // 
            // radLabel6
            // 
            this.radLabel6.Location = new System.Drawing.Point(7, 181);
            this.radLabel6.Name = "radLabel6";
            this.radLabel6.Size = new System.Drawing.Size(55, 19);
            this.radLabel6.TabIndex = 16;
            this.radLabel6.Text = "배송메모";
            // 
            // commentTBox
            // 
            this.commentTBox.Location = new System.Drawing.Point(8, 202);
            this.commentTBox.Multiline = true;
            this.commentTBox.Name = "commentTBox";
            this.commentTBox.ReadOnly = true;
            this.commentTBox.Size = new System.Drawing.Size(174, 74);
            this.commentTBox.TabIndex = 17;
            this.commentTBox.TabStop = false;
            // 
            // splitPanel4
            // 
            this.splitPanel4.Controls.Add(this.productPageView);
            this.splitPanel4.Location = new System.Drawing.Point(224, 0);
            this.splitPanel4.Name = "splitPanel4";
            this.splitPanel4.Size = new System.Drawing.Size(449, 303);
            this.splitPanel4.SizeInfo.SizeMode = Telerik.WinControls.UI.Docking.SplitPanelSizeMode.Fill;
            this.splitPanel4.TabIndex = 1;
            // 
            // productPageView
            // 
            this.productPageView.Controls.Add(this.productPageViewPage);
            this.productPageView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.productPageView.Name = "productPageView";
            this.productPageView.SelectedPage = this.productPageViewPage;
            this.productPageView.Size = new System.Drawing.Size(449, 303);
            this.productPageView.TabIndex = 1;
            // 
            // productPageViewPage
            // 
            this.productPageViewPage.Controls.Add(this.radLabel1);
            this.productPageViewPage.Controls.Add(this.trackingNumberTBox);
            this.productPageViewPage.Controls.Add(this.trackingNumberBtn);
            this.productPageViewPage.Controls.Add(this.radLabel9);
            this.productPageViewPage.Controls.Add(this.checkOrderToggleSwitch);
            this.productPageViewPage.Controls.Add(this.packAllButton);
            this.productPageViewPage.Controls.Add(this.unpackAllButton);
            this.productPageViewPage.Controls.Add(this.productGridView);
            this.productPageViewPage.ItemSize = new System.Drawing.SizeF(0F, 0F);
            this.productPageViewPage.Name = "productPageViewPage";
            this.productPageViewPage.Size = new System.Drawing.Size(422, 284);
            // 
            // radLabel1
            // 
            this.radLabel1.Location = new System.Drawing.Point(7, 16);
            this.radLabel1.Name = "radLabel1";
            this.radLabel1.Size = new System.Drawing.Size(49, 19);
            this.radLabel1.TabIndex = 8;
            this.radLabel1.Text = "송장번호:";
            // 
            // trackingNumberTBox
            // 
            this.trackingNumberTBox.Location = new System.Drawing.Point(61, 15);
            this.trackingNumberTBox.Name = "trackingNumberTBox";
            this.trackingNumberTBox.Size = new System.Drawing.Size(184, 20);
            this.trackingNumberTBox.TabIndex = 9;
            this.trackingNumberTBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.trackingNumberTBox_KeyPress);
            // 
            // trackingNumberBtn
            // 
            this.trackingNumberBtn.Location = new System.Drawing.Point(253, 13);
            this.trackingNumberBtn.Name = "trackingNumberBtn";
            this.trackingNumberBtn.Size = new System.Drawing.Size(101, 24);
            this.trackingNumberBtn.TabIndex = 10;
            this.trackingNumberBtn.Text = "송장번호 검색";
            this.trackingNumberBtn.Click += new System.EventHandler(this.trackingNumberBtn_Click);
            // 
            // radLabel9
            // 
            this.radLabel9.Location = new System.Drawing.Point(361, 16);
            this.radLabel9.Name = "radLabel9";
            this.radLabel9.Size = new System.Drawing.Size(109, 19);
            this.radLabel9.TabIndex = 11;
            this.radLabel9.Text = "검수모드(주문기준)";
            // 
            // checkOrderToggleSwitch
            // 
            this.checkOrderToggleSwitch.Location = new System.Drawing.Point(477, 15);
            this.checkOrderToggleSwitch.Name = "checkOrderToggleSwitch";
            this.checkOrderToggleSwitch.Size = new System.Drawing.Size(95, 18);
            this.checkOrderToggleSwitch.TabIndex = 12;
            this.checkOrderToggleSwitch.ValueChanging += new Telerik.WinControls.UI.ValueChangingEventHandler(this.checkOrderToggleSwitch_ValueChanging);
            // 
            // packAllButton
            // 
            this.packAllButton.Location = new System.Drawing.Point(821, 13);
            this.packAllButton.Name = "packAllButton";
            this.packAllButton.Size = new System.Drawing.Size(104, 24);
            this.packAllButton.TabIndex = 13;
            this.packAllButton.Text = "전체 포장 (F7)";
            this.packAllButton.Click += new System.EventHandler(this.packAllButton_Click);
            // 
            // unpackAllButton
            // 
            this.unpackAllButton.Location = new System.Drawing.Point(931, 13);
            this.unpackAllButton.Name = "unpackAllButton";
            this.unpackAllButton.Size = new System.Drawing.Size(104, 24);
            this.unpackAllButton.TabIndex = 14;
            this.unpackAllButton.Text = "전체 취소 (F8)";
            this.unpackAllButton.Click += new System.EventHandler(this.unpackAllButton_Click);
            // 
            // productGridView
            // 
            this.productGridView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.productGridView.Location = new System.Drawing.Point(7, 45);
            this.productGridView.Name = "productGridView";
            this.productGridView.Size = new System.Drawing.Size(408, 232);
            this.productGridView.TabIndex = 0;
            this.productGridView.CellFormatting += new Telerik.WinControls.UI.CellFormattingEventHandler(this.productGridView_CellFormatting);
            this.productGridView.ViewCellFormatting += new Telerik.WinControls.UI.CellFormattingEventHandler(this.productGridView_ViewCellFormatting);
            // 
            // PackingRecordForm_MediaFoundation3
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.ClientSize = new System.Drawing.Size(1298, 798);
            this.Controls.Add(this.radSplitContainer1);
            this.Controls.Add(this.radStatusStrip1);
            this.Icon = global::IxnoRia.Properties.Resources.camcoder;
            this.KeyPreview = true;
            this.Name = "PackingRecordForm_MediaFoundation3";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "포장 동영상 촬영";
            this.TopMost = true;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PackingRecordForm_FormClosing);
            this.Load += new System.EventHandler(this.PackingRecordForm_Load);
            this.Shown += new System.EventHandler(this.PackingRecordForm_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
