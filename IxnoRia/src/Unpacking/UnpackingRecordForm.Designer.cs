namespace IxnoRia.Unpacking
{
    partial class UnpackingRecordForm
    {
        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.office2013LightTheme1 = new Telerik.WinControls.Themes.Office2013LightTheme();
            this.radStatusStrip1 = new Telerik.WinControls.UI.RadStatusStrip();
            this.compressorSeparator = new Telerik.WinControls.UI.CommandBarSeparator();
            this.compressorLabelElement = new Telerik.WinControls.UI.RadLabelElement();
            this.commandBarSeparator3 = new Telerik.WinControls.UI.CommandBarSeparator();
            this.speakerLabelElement = new Telerik.WinControls.UI.RadLabelElement();
            this.warningLabelElement = new Telerik.WinControls.UI.RadLabelElement();
            this.errorLabelElement = new Telerik.WinControls.UI.RadLabelElement();
            this.videoSyncSeparator = new Telerik.WinControls.UI.CommandBarSeparator();
            this.videoSyncLabelElement = new Telerik.WinControls.UI.RadLabelElement();
            this.noticeSeparator = new Telerik.WinControls.UI.CommandBarSeparator();
            this.videoLabelElement = new Telerik.WinControls.UI.RadLabelElement();
            this.usedCountProgressBarElement = new Telerik.WinControls.UI.RadProgressBarElement();
            this.orderSyncSeparator = new Telerik.WinControls.UI.CommandBarSeparator();
            this.orderDataLabelElement = new Telerik.WinControls.UI.RadLabelElement();
            this.productSyncSeparator = new Telerik.WinControls.UI.CommandBarSeparator();
            this.productDataLabelElement = new Telerik.WinControls.UI.RadLabelElement();
            this.nameChangeSeparator = new Telerik.WinControls.UI.CommandBarSeparator();
            this.productNameLabelElement = new Telerik.WinControls.UI.RadLabelElement();
            this.statusText = new Telerik.WinControls.UI.RadLabelElement();
            this.helpButtonElement = new Telerik.WinControls.UI.RadButtonElement();
            this.radSplitContainer3 = new Telerik.WinControls.UI.RadSplitContainer();
            this.splitPanel5 = new Telerik.WinControls.UI.SplitPanel();
            this.cameraPageView = new Telerik.WinControls.UI.RadPageView();
            this.cameraPageViewPage = new Telerik.WinControls.UI.RadPageViewPage();
            this.finishBarcodeView = new Telerik.WinControls.UI.Barcode.RadBarcodeView();
            this.cancelBarcodeView = new Telerik.WinControls.UI.Barcode.RadBarcodeView();
            this.packAllBarcodeView = new Telerik.WinControls.UI.Barcode.RadBarcodeView();
            this.unpackAllBarcodeView = new Telerik.WinControls.UI.Barcode.RadBarcodeView();
            this.viewPanel = new System.Windows.Forms.Panel();
            this.splitPanel6 = new Telerik.WinControls.UI.SplitPanel();
            this.radSplitContainer1 = new Telerik.WinControls.UI.RadSplitContainer();
            this.splitPanel2 = new Telerik.WinControls.UI.SplitPanel();
            this.customerPageView = new Telerik.WinControls.UI.RadPageView();
            this.customerPageViewPage = new Telerik.WinControls.UI.RadPageViewPage();
            this.radLabel2 = new Telerik.WinControls.UI.RadLabel();
            this.orderNumberTBox = new Telerik.WinControls.UI.RadTextBox();
            this.radLabel3 = new Telerik.WinControls.UI.RadLabel();
            this.customerTBox = new Telerik.WinControls.UI.RadTextBox();
            this.radLabel4 = new Telerik.WinControls.UI.RadLabel();
            this.phone1TBox = new Telerik.WinControls.UI.RadTextBox();
            this.radLabel5 = new Telerik.WinControls.UI.RadLabel();
            this.addressTBox = new Telerik.WinControls.UI.RadTextBox();
            this.radLabel6 = new Telerik.WinControls.UI.RadLabel();
            this.commentTBox = new Telerik.WinControls.UI.RadTextBox();
            this.splitPanel1 = new Telerik.WinControls.UI.SplitPanel();
            this.radSplitContainer2 = new Telerik.WinControls.UI.RadSplitContainer();
            this.splitPanel3 = new Telerik.WinControls.UI.SplitPanel();
            this.productPageView = new Telerik.WinControls.UI.RadPageView();
            this.productPageViewPage = new Telerik.WinControls.UI.RadPageViewPage();
            this.radLabel1 = new Telerik.WinControls.UI.RadLabel();
            this.trackingNumberTBox = new Telerik.WinControls.UI.RadTextBox();
            this.trackingNumberBtn = new Telerik.WinControls.UI.RadButton();
            this.radLabel8 = new Telerik.WinControls.UI.RadLabel();
            this.returnTrackingNumberTextBox = new Telerik.WinControls.UI.RadTextBox();
            this.returnTrackingBtn = new Telerik.WinControls.UI.RadButton();
            this.packAllButton = new Telerik.WinControls.UI.RadButton();
            this.unpackAllButton = new Telerik.WinControls.UI.RadButton();
            this.productGridView = new Telerik.WinControls.UI.RadGridView();
            this.splitPanel4 = new Telerik.WinControls.UI.SplitPanel();
            this.barcodePageView = new Telerik.WinControls.UI.RadPageView();
            this.barcodePageViewPage = new Telerik.WinControls.UI.RadPageViewPage();
            this.radLabel7 = new Telerik.WinControls.UI.RadLabel();
            this.barcodeTBox = new Telerik.WinControls.UI.RadTextBox();
            this.barcodeBtn = new Telerik.WinControls.UI.RadButton();
            this.radLabel9 = new Telerik.WinControls.UI.RadLabel();
            this.serialTextBox = new Telerik.WinControls.UI.RadTextBox();
            this.serialBtn = new Telerik.WinControls.UI.RadButton();
            this.deleteSerialButton = new Telerik.WinControls.UI.RadButton();
            this.serialCheckedDropDownList = new Telerik.WinControls.UI.RadCheckedDropDownList();
            this.finishButton = new Telerik.WinControls.UI.RadButton();
            this.cancelButton = new Telerik.WinControls.UI.RadButton();
            this.radDesktopAlert = new Telerik.WinControls.UI.RadDesktopAlert();
            this.SuspendLayout();
            // 
            // radStatusStrip1
            // 
            this.radStatusStrip1.Items.AddRange(new Telerik.WinControls.RadItem[] {
            this.compressorSeparator,
            this.compressorLabelElement,
            this.commandBarSeparator3,
            this.speakerLabelElement,
            this.warningLabelElement,
            this.errorLabelElement,
            this.videoSyncSeparator,
            this.videoSyncLabelElement,
            this.noticeSeparator,
            this.videoLabelElement,
            this.usedCountProgressBarElement,
            this.orderSyncSeparator,
            this.orderDataLabelElement,
            this.productSyncSeparator,
            this.productDataLabelElement,
            this.nameChangeSeparator,
            this.productNameLabelElement,
            this.statusText,
            this.helpButtonElement});
            this.radStatusStrip1.Name = "radStatusStrip1";
            this.radStatusStrip1.Size = new System.Drawing.Size(1298, 26);
            this.radStatusStrip1.TabIndex = 1;
            this.radStatusStrip1.SetSpring(this.statusText, true);
            // 
            // compressorSeparator
            // 
            this.compressorSeparator.Name = "compressorSeparator";
            this.compressorSeparator.Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
            // 
            // compressorLabelElement
            // 
            this.compressorLabelElement.DisplayStyle = Telerik.WinControls.DisplayStyle.Image;
            this.compressorLabelElement.Image = global::IxnoRia.Properties.Resources.attachment_16x16_41;
            this.compressorLabelElement.Name = "compressorLabelElement";
            this.compressorLabelElement.ToolTipText = "파일 압축중";
            this.compressorLabelElement.Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
            // 
            // commandBarSeparator3
            // 
            this.commandBarSeparator3.Name = "commandBarSeparator3";
            // 
            // speakerLabelElement
            // 
            this.speakerLabelElement.DisplayStyle = Telerik.WinControls.DisplayStyle.Image;
            this.speakerLabelElement.Image = global::IxnoRia.Properties.Resources.notification_sound_16x16;
            this.speakerLabelElement.Name = "speakerLabelElement";
            this.speakerLabelElement.ToolTipText = "반품 시작/완료/취소";
            // 
            // warningLabelElement
            // 
            this.warningLabelElement.DisplayStyle = Telerik.WinControls.DisplayStyle.Image;
            this.warningLabelElement.Image = global::IxnoRia.Properties.Resources.error_warning_sloid_16x_14;
            this.warningLabelElement.Name = "warningLabelElement";
            this.warningLabelElement.Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
            // 
            // errorLabelElement
            // 
            this.errorLabelElement.DisplayStyle = Telerik.WinControls.DisplayStyle.Image;
            this.errorLabelElement.Image = global::IxnoRia.Properties.Resources.warning_solid_16x_131;
            this.errorLabelElement.Name = "errorLabelElement";
            this.errorLabelElement.Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
            // 
            // videoSyncSeparator
            // 
            this.videoSyncSeparator.Name = "videoSyncSeparator";
            this.videoSyncSeparator.Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
            // 
            // videoSyncLabelElement
            // 
            this.videoSyncLabelElement.DisplayStyle = Telerik.WinControls.DisplayStyle.Image;
            this.videoSyncLabelElement.Image = global::IxnoRia.Properties.Resources.cloud_upload_16x16_12;
            this.videoSyncLabelElement.Name = "videoSyncLabelElement";
            this.videoSyncLabelElement.ToolTipText = "동영상 싱크 설정";
            this.videoSyncLabelElement.Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
            // 
            // noticeSeparator
            // 
            this.noticeSeparator.Name = "noticeSeparator";
            // 
            // videoLabelElement
            // 
            this.videoLabelElement.DisplayStyle = Telerik.WinControls.DisplayStyle.Image;
            this.videoLabelElement.Image = global::IxnoRia.Properties.Resources.tv_16x16_71;
            this.videoLabelElement.Name = "videoLabelElement";
            this.videoLabelElement.ToolTipText = "반품 동영상 사용현황";
            // 
            // usedCountProgressBarElement
            // 
            this.usedCountProgressBarElement.MinSize = new System.Drawing.Size(100, 16);
            this.usedCountProgressBarElement.Name = "usedCountProgressBarElement";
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
            this.orderDataLabelElement.Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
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
            this.productDataLabelElement.Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
            // 
            // nameChangeSeparator
            // 
            this.nameChangeSeparator.Name = "nameChangeSeparator";
            this.nameChangeSeparator.Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
            // 
            // productNameLabelElement
            // 
            this.productNameLabelElement.DisplayStyle = Telerik.WinControls.DisplayStyle.Image;
            this.productNameLabelElement.Image = global::IxnoRia.Properties.Resources.note_16x16_12;
            this.productNameLabelElement.Name = "productNameLabelElement";
            this.productNameLabelElement.ToolTipText = "상품명 변경 사용중";
            this.productNameLabelElement.Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
            // 
            // statusText
            // 
            this.statusText.Name = "statusText";
            // 
            // helpButtonElement
            // 
            this.helpButtonElement.DisplayStyle = Telerik.WinControls.DisplayStyle.Image;
            this.helpButtonElement.Image = global::IxnoRia.Properties.Resources.help_16x16_71;
            this.helpButtonElement.Name = "helpButtonElement";
            this.helpButtonElement.ToolTipText = "도움말";
            this.helpButtonElement.Click += new System.EventHandler(this.helpButtonElement_Click);
            // 
            // radSplitContainer3
            // 
            this.radSplitContainer3.Controls.Add(this.splitPanel5);
            this.radSplitContainer3.Controls.Add(this.splitPanel6);
            this.radSplitContainer3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.radSplitContainer3.Name = "radSplitContainer3";
            this.radSplitContainer3.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.radSplitContainer3.Size = new System.Drawing.Size(1298, 772);
            // 
            // splitPanel5
            // 
            this.splitPanel5.Controls.Add(this.cameraPageView);
            this.splitPanel5.Name = "splitPanel5";
            this.splitPanel5.Size = new System.Drawing.Size(1298, 451);
            // 
            // cameraPageView
            // 
            this.cameraPageView.Controls.Add(this.cameraPageViewPage);
            this.cameraPageView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cameraPageView.Name = "cameraPageView";
            this.cameraPageView.SelectedPage = this.cameraPageViewPage;
            this.cameraPageView.Size = new System.Drawing.Size(1298, 451);
            // 
            // cameraPageViewPage
            // 
            this.cameraPageViewPage.Controls.Add(this.finishBarcodeView);
            this.cameraPageViewPage.Controls.Add(this.cancelBarcodeView);
            this.cameraPageViewPage.Controls.Add(this.packAllBarcodeView);
            this.cameraPageViewPage.Controls.Add(this.unpackAllBarcodeView);
            this.cameraPageViewPage.Controls.Add(this.viewPanel);
            this.cameraPageViewPage.Name = "cameraPageViewPage";
            this.cameraPageViewPage.Size = new System.Drawing.Size(1291, 424);
            this.cameraPageViewPage.Text = "반품 동영상";
            // 
            // finishBarcodeView
            // 
            this.finishBarcodeView.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.finishBarcodeView.Location = new System.Drawing.Point(1122, 8);
            this.finishBarcodeView.Name = "finishBarcodeView";
            this.finishBarcodeView.Size = new System.Drawing.Size(160, 60);
            this.finishBarcodeView.TabIndex = 3;
            this.finishBarcodeView.Value = "2016090600005";
            this.finishBarcodeView.Click += new System.EventHandler(this.finishBarcodeView_Click);
            // 
            // cancelBarcodeView
            // 
            this.cancelBarcodeView.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelBarcodeView.Location = new System.Drawing.Point(1122, 76);
            this.cancelBarcodeView.Name = "cancelBarcodeView";
            this.cancelBarcodeView.Size = new System.Drawing.Size(160, 60);
            this.cancelBarcodeView.TabIndex = 4;
            this.cancelBarcodeView.Value = "2016090600006";
            this.cancelBarcodeView.Click += new System.EventHandler(this.cancelBarcodeView_Click);
            // 
            // packAllBarcodeView
            // 
            this.packAllBarcodeView.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.packAllBarcodeView.Location = new System.Drawing.Point(1122, 144);
            this.packAllBarcodeView.Name = "packAllBarcodeView";
            this.packAllBarcodeView.Size = new System.Drawing.Size(160, 60);
            this.packAllBarcodeView.TabIndex = 5;
            this.packAllBarcodeView.Value = "2016090600001";
            this.packAllBarcodeView.Click += new System.EventHandler(this.packAllBarcodeView_Click);
            // 
            // unpackAllBarcodeView
            // 
            this.unpackAllBarcodeView.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.unpackAllBarcodeView.Location = new System.Drawing.Point(1122, 212);
            this.unpackAllBarcodeView.Name = "unpackAllBarcodeView";
            this.unpackAllBarcodeView.Size = new System.Drawing.Size(160, 60);
            this.unpackAllBarcodeView.TabIndex = 6;
            this.unpackAllBarcodeView.Value = "2016090600002";
            this.unpackAllBarcodeView.Click += new System.EventHandler(this.unpackAllBarcodeView_Click);
            // 
            // viewPanel
            // 
            this.viewPanel.BackColor = System.Drawing.Color.Black;
            this.viewPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.viewPanel.Name = "viewPanel";
            this.viewPanel.SizeChanged += new System.EventHandler(this.viewPanel_SizeChanged);
            // 
            // splitPanel6
            // 
            this.splitPanel6.Controls.Add(this.radSplitContainer1);
            this.splitPanel6.Name = "splitPanel6";
            this.splitPanel6.Size = new System.Drawing.Size(1298, 317);
            this.splitPanel6.SizeInfo.SizeMode = Telerik.WinControls.UI.Docking.SplitPanelSizeMode.Absolute;
            this.splitPanel6.TabIndex = 1;
            // 
            // radSplitContainer1
            // 
            this.radSplitContainer1.Controls.Add(this.splitPanel2);
            this.radSplitContainer1.Controls.Add(this.splitPanel1);
            this.radSplitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.radSplitContainer1.Name = "radSplitContainer1";
            this.radSplitContainer1.Size = new System.Drawing.Size(1298, 317);
            // 
            // splitPanel2
            // 
            this.splitPanel2.Controls.Add(this.customerPageView);
            this.splitPanel2.Name = "splitPanel2";
            this.splitPanel2.Size = new System.Drawing.Size(220, 317);
            this.splitPanel2.SizeInfo.SizeMode = Telerik.WinControls.UI.Docking.SplitPanelSizeMode.Absolute;
            // 
            // customerPageView
            // 
            this.customerPageView.Controls.Add(this.customerPageViewPage);
            this.customerPageView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.customerPageView.Name = "customerPageView";
            this.customerPageView.SelectedPage = this.customerPageViewPage;
            this.customerPageView.Size = new System.Drawing.Size(220, 317);
            // 
            // customerPageViewPage
            // 
            this.customerPageViewPage.Controls.Add(this.radLabel2);
            this.customerPageViewPage.Controls.Add(this.orderNumberTBox);
            this.customerPageViewPage.Controls.Add(this.radLabel3);
            this.customerPageViewPage.Controls.Add(this.customerTBox);
            this.customerPageViewPage.Controls.Add(this.radLabel4);
            this.customerPageViewPage.Controls.Add(this.phone1TBox);
            this.customerPageViewPage.Controls.Add(this.radLabel5);
            this.customerPageViewPage.Controls.Add(this.addressTBox);
            this.customerPageViewPage.Controls.Add(this.radLabel6);
            this.customerPageViewPage.Controls.Add(this.commentTBox);
            this.customerPageViewPage.Name = "customerPageViewPage";
            this.customerPageViewPage.Size = new System.Drawing.Size(213, 290);
            this.customerPageViewPage.Text = "주문 정보";
            // 
            // radLabel2
            // 
            this.radLabel2.Location = new System.Drawing.Point(7, 12);
            this.radLabel2.Name = "radLabel2";
            this.radLabel2.Text = "주문번호";
            // 
            // orderNumberTBox
            // 
            this.orderNumberTBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.orderNumberTBox.Location = new System.Drawing.Point(62, 10);
            this.orderNumberTBox.Name = "orderNumberTBox";
            this.orderNumberTBox.ReadOnly = true;
            this.orderNumberTBox.Size = new System.Drawing.Size(140, 20);
            this.orderNumberTBox.TabIndex = 1;
            this.orderNumberTBox.TabStop = false;
            // 
            // radLabel3
            // 
            this.radLabel3.Location = new System.Drawing.Point(7, 40);
            this.radLabel3.Name = "radLabel3";
            this.radLabel3.TabIndex = 2;
            this.radLabel3.Text = "이름";
            // 
            // customerTBox
            // 
            this.customerTBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.customerTBox.Location = new System.Drawing.Point(62, 38);
            this.customerTBox.Name = "customerTBox";
            this.customerTBox.ReadOnly = true;
            this.customerTBox.Size = new System.Drawing.Size(140, 20);
            this.customerTBox.TabIndex = 3;
            this.customerTBox.TabStop = false;
            // 
            // radLabel4
            // 
            this.radLabel4.Location = new System.Drawing.Point(7, 68);
            this.radLabel4.Name = "radLabel4";
            this.radLabel4.TabIndex = 4;
            this.radLabel4.Text = "연락처";
            // 
            // phone1TBox
            // 
            this.phone1TBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.phone1TBox.Location = new System.Drawing.Point(62, 66);
            this.phone1TBox.Name = "phone1TBox";
            this.phone1TBox.ReadOnly = true;
            this.phone1TBox.Size = new System.Drawing.Size(140, 20);
            this.phone1TBox.TabIndex = 5;
            this.phone1TBox.TabStop = false;
            // 
            // radLabel5
            // 
            this.radLabel5.Location = new System.Drawing.Point(7, 96);
            this.radLabel5.Name = "radLabel5";
            this.radLabel5.TabIndex = 6;
            this.radLabel5.Text = "주소";
            // 
            // addressTBox
            // 
            this.addressTBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.addressTBox.Location = new System.Drawing.Point(7, 117);
            this.addressTBox.Multiline = true;
            this.addressTBox.Name = "addressTBox";
            this.addressTBox.ReadOnly = true;
            this.addressTBox.Size = new System.Drawing.Size(195, 56);
            this.addressTBox.TabIndex = 7;
            this.addressTBox.TabStop = false;
            // 
            // radLabel6
            // 
            this.radLabel6.Location = new System.Drawing.Point(7, 180);
            this.radLabel6.Name = "radLabel6";
            this.radLabel6.TabIndex = 8;
            this.radLabel6.Text = "배송메모";
            // 
            // commentTBox
            // 
            this.commentTBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.commentTBox.Location = new System.Drawing.Point(7, 201);
            this.commentTBox.Multiline = true;
            this.commentTBox.Name = "commentTBox";
            this.commentTBox.ReadOnly = true;
            this.commentTBox.Size = new System.Drawing.Size(195, 80);
            this.commentTBox.TabIndex = 9;
            this.commentTBox.TabStop = false;
            // 
            // splitPanel1
            // 
            this.splitPanel1.Controls.Add(this.radSplitContainer2);
            this.splitPanel1.Name = "splitPanel1";
            this.splitPanel1.Size = new System.Drawing.Size(1074, 317);
            this.splitPanel1.TabIndex = 1;
            // 
            // radSplitContainer2
            // 
            this.radSplitContainer2.Controls.Add(this.splitPanel3);
            this.radSplitContainer2.Controls.Add(this.splitPanel4);
            this.radSplitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.radSplitContainer2.Name = "radSplitContainer2";
            this.radSplitContainer2.Size = new System.Drawing.Size(1074, 317);
            // 
            // splitPanel3
            // 
            this.splitPanel3.Controls.Add(this.productPageView);
            this.splitPanel3.Name = "splitPanel3";
            this.splitPanel3.Size = new System.Drawing.Size(640, 317);
            // 
            // productPageView
            // 
            this.productPageView.Controls.Add(this.productPageViewPage);
            this.productPageView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.productPageView.Name = "productPageView";
            this.productPageView.SelectedPage = this.productPageViewPage;
            this.productPageView.Size = new System.Drawing.Size(640, 317);
            // 
            // productPageViewPage
            // 
            this.productPageViewPage.Controls.Add(this.radLabel1);
            this.productPageViewPage.Controls.Add(this.trackingNumberTBox);
            this.productPageViewPage.Controls.Add(this.trackingNumberBtn);
            this.productPageViewPage.Controls.Add(this.radLabel8);
            this.productPageViewPage.Controls.Add(this.returnTrackingNumberTextBox);
            this.productPageViewPage.Controls.Add(this.returnTrackingBtn);
            this.productPageViewPage.Controls.Add(this.packAllButton);
            this.productPageViewPage.Controls.Add(this.unpackAllButton);
            this.productPageViewPage.Controls.Add(this.productGridView);
            this.productPageViewPage.Name = "productPageViewPage";
            this.productPageViewPage.Size = new System.Drawing.Size(633, 290);
            this.productPageViewPage.Text = "반품 상품";
            // 
            // radLabel1
            // 
            this.radLabel1.Location = new System.Drawing.Point(7, 12);
            this.radLabel1.Name = "radLabel1";
            this.radLabel1.Text = "원 송장번호";
            // 
            // trackingNumberTBox
            // 
            this.trackingNumberTBox.Location = new System.Drawing.Point(92, 10);
            this.trackingNumberTBox.Name = "trackingNumberTBox";
            this.trackingNumberTBox.Size = new System.Drawing.Size(150, 20);
            this.trackingNumberTBox.TabIndex = 1;
            this.trackingNumberTBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.trackingNumberTBox_KeyPress);
            // 
            // trackingNumberBtn
            // 
            this.trackingNumberBtn.Location = new System.Drawing.Point(248, 8);
            this.trackingNumberBtn.Name = "trackingNumberBtn";
            this.trackingNumberBtn.Size = new System.Drawing.Size(90, 24);
            this.trackingNumberBtn.TabIndex = 2;
            this.trackingNumberBtn.Text = "주문 검색";
            this.trackingNumberBtn.Click += new System.EventHandler(this.trackingNumberBtn_Click);
            // 
            // radLabel8
            // 
            this.radLabel8.Location = new System.Drawing.Point(7, 42);
            this.radLabel8.Name = "radLabel8";
            this.radLabel8.TabIndex = 3;
            this.radLabel8.Text = "반품 송장번호";
            // 
            // returnTrackingNumberTextBox
            // 
            this.returnTrackingNumberTextBox.Location = new System.Drawing.Point(92, 40);
            this.returnTrackingNumberTextBox.Name = "returnTrackingNumberTextBox";
            this.returnTrackingNumberTextBox.Size = new System.Drawing.Size(150, 20);
            this.returnTrackingNumberTextBox.TabIndex = 4;
            this.returnTrackingNumberTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.returnTrackingNumberTextBox_KeyPress);
            // 
            // returnTrackingBtn
            // 
            this.returnTrackingBtn.Location = new System.Drawing.Point(248, 38);
            this.returnTrackingBtn.Name = "returnTrackingBtn";
            this.returnTrackingBtn.Size = new System.Drawing.Size(90, 24);
            this.returnTrackingBtn.TabIndex = 5;
            this.returnTrackingBtn.Text = "확인";
            this.returnTrackingBtn.Click += new System.EventHandler(this.returnTrackingBtn_Click);
            // 
            // packAllButton
            // 
            this.packAllButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.packAllButton.Location = new System.Drawing.Point(412, 8);
            this.packAllButton.Name = "packAllButton";
            this.packAllButton.Size = new System.Drawing.Size(104, 24);
            this.packAllButton.TabIndex = 6;
            this.packAllButton.Text = "전체 반품";
            this.packAllButton.Click += new System.EventHandler(this.packAllButton_Click);
            // 
            // unpackAllButton
            // 
            this.unpackAllButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.unpackAllButton.Location = new System.Drawing.Point(522, 8);
            this.unpackAllButton.Name = "unpackAllButton";
            this.unpackAllButton.Size = new System.Drawing.Size(104, 24);
            this.unpackAllButton.TabIndex = 7;
            this.unpackAllButton.Text = "전체 취소";
            this.unpackAllButton.Click += new System.EventHandler(this.unpackAllButton_Click);
            // 
            // productGridView
            // 
            this.productGridView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.productGridView.Location = new System.Drawing.Point(7, 70);
            this.productGridView.Name = "productGridView";
            this.productGridView.Size = new System.Drawing.Size(619, 210);
            this.productGridView.TabIndex = 8;
            this.productGridView.CellFormatting += new Telerik.WinControls.UI.CellFormattingEventHandler(this.productGridView_CellFormatting);
            this.productGridView.ViewCellFormatting += new Telerik.WinControls.UI.CellFormattingEventHandler(this.productGridView_ViewCellFormatting);
            // 
            // splitPanel4
            // 
            this.splitPanel4.Controls.Add(this.barcodePageView);
            this.splitPanel4.Name = "splitPanel4";
            this.splitPanel4.Size = new System.Drawing.Size(430, 317);
            this.splitPanel4.SizeInfo.SizeMode = Telerik.WinControls.UI.Docking.SplitPanelSizeMode.Absolute;
            this.splitPanel4.TabIndex = 1;
            // 
            // barcodePageView
            // 
            this.barcodePageView.Controls.Add(this.barcodePageViewPage);
            this.barcodePageView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.barcodePageView.Name = "barcodePageView";
            this.barcodePageView.SelectedPage = this.barcodePageViewPage;
            this.barcodePageView.Size = new System.Drawing.Size(430, 317);
            // 
            // barcodePageViewPage
            // 
            this.barcodePageViewPage.Controls.Add(this.radLabel7);
            this.barcodePageViewPage.Controls.Add(this.barcodeTBox);
            this.barcodePageViewPage.Controls.Add(this.barcodeBtn);
            this.barcodePageViewPage.Controls.Add(this.radLabel9);
            this.barcodePageViewPage.Controls.Add(this.serialTextBox);
            this.barcodePageViewPage.Controls.Add(this.serialBtn);
            this.barcodePageViewPage.Controls.Add(this.deleteSerialButton);
            this.barcodePageViewPage.Controls.Add(this.serialCheckedDropDownList);
            this.barcodePageViewPage.Controls.Add(this.finishButton);
            this.barcodePageViewPage.Controls.Add(this.cancelButton);
            this.barcodePageViewPage.Name = "barcodePageViewPage";
            this.barcodePageViewPage.Size = new System.Drawing.Size(423, 290);
            this.barcodePageViewPage.Text = "바코드";
            // 
            // radLabel7
            // 
            this.radLabel7.Location = new System.Drawing.Point(8, 12);
            this.radLabel7.Name = "radLabel7";
            this.radLabel7.Text = "상품 바코드";
            // 
            // barcodeTBox
            // 
            this.barcodeTBox.Location = new System.Drawing.Point(90, 10);
            this.barcodeTBox.Name = "barcodeTBox";
            this.barcodeTBox.Size = new System.Drawing.Size(200, 20);
            this.barcodeTBox.TabIndex = 1;
            this.barcodeTBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.barcodeTBox_KeyPress);
            // 
            // barcodeBtn
            // 
            this.barcodeBtn.Location = new System.Drawing.Point(296, 8);
            this.barcodeBtn.Name = "barcodeBtn";
            this.barcodeBtn.Size = new System.Drawing.Size(60, 24);
            this.barcodeBtn.TabIndex = 2;
            this.barcodeBtn.Text = "확인";
            this.barcodeBtn.Click += new System.EventHandler(this.barcodeBtn_Click);
            // 
            // radLabel9
            // 
            this.radLabel9.Location = new System.Drawing.Point(8, 42);
            this.radLabel9.Name = "radLabel9";
            this.radLabel9.TabIndex = 3;
            this.radLabel9.Text = "시리얼";
            // 
            // serialTextBox
            // 
            this.serialTextBox.Location = new System.Drawing.Point(90, 40);
            this.serialTextBox.Name = "serialTextBox";
            this.serialTextBox.Size = new System.Drawing.Size(200, 20);
            this.serialTextBox.TabIndex = 4;
            this.serialTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.serialTextBox_KeyPress);
            // 
            // serialBtn
            // 
            this.serialBtn.Location = new System.Drawing.Point(296, 38);
            this.serialBtn.Name = "serialBtn";
            this.serialBtn.Size = new System.Drawing.Size(60, 24);
            this.serialBtn.TabIndex = 5;
            this.serialBtn.Text = "추가";
            this.serialBtn.Click += new System.EventHandler(this.serialBtn_Click);
            // 
            // deleteSerialButton
            // 
            this.deleteSerialButton.Location = new System.Drawing.Point(360, 38);
            this.deleteSerialButton.Name = "deleteSerialButton";
            this.deleteSerialButton.Size = new System.Drawing.Size(55, 24);
            this.deleteSerialButton.TabIndex = 6;
            this.deleteSerialButton.Text = "삭제";
            this.deleteSerialButton.Click += new System.EventHandler(this.deleteSerialButton_Click);
            // 
            // serialCheckedDropDownList
            // 
            this.serialCheckedDropDownList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.serialCheckedDropDownList.Location = new System.Drawing.Point(8, 70);
            this.serialCheckedDropDownList.Name = "serialCheckedDropDownList";
            this.serialCheckedDropDownList.Size = new System.Drawing.Size(407, 150);
            this.serialCheckedDropDownList.TabIndex = 7;
            this.serialCheckedDropDownList.ItemCheckedChanged += new Telerik.WinControls.UI.RadCheckedListDataItemEventHandler(this.serialCheckedDropDownList_ItemCheckedChanged);
            // 
            // finishButton
            // 
            this.finishButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.finishButton.Location = new System.Drawing.Point(8, 228);
            this.finishButton.Name = "finishButton";
            this.finishButton.Size = new System.Drawing.Size(200, 50);
            this.finishButton.TabIndex = 8;
            this.finishButton.Text = "반품 완료";
            this.finishButton.Click += new System.EventHandler(this.finishButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cancelButton.Location = new System.Drawing.Point(214, 228);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(200, 50);
            this.cancelButton.TabIndex = 9;
            this.cancelButton.Text = "반품 취소";
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // UnpackingRecordForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(1298, 798);
            this.Controls.Add(this.radSplitContainer3);
            this.Controls.Add(this.radStatusStrip1);
            this.Icon = global::IxnoRia.Properties.Resources.camcoder;
            this.Name = "UnpackingRecordForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "반품 동영상 촬영";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PackingRecordForm_FormClosing);
            this.Load += new System.EventHandler(this.PackingRecordForm_Load);
            this.Shown += new System.EventHandler(this.PackingRecordForm_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
