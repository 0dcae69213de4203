namespace IxnoRia.Packing
{
    partial class PackingRecordForm_MediaFoundation2
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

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
            this.previewPanel = new Telerik.WinControls.UI.RadPanel();
            this.cameraPageView = new Telerik.WinControls.UI.RadPageView();
            this.cameraPageViewPage = new Telerik.WinControls.UI.RadPageViewPage();
            this.cameraLabel = new Telerik.WinControls.UI.RadLabel();
            this.resolutionLabel = new Telerik.WinControls.UI.RadLabel();
            this.radSplitContainer2 = new Telerik.WinControls.UI.RadSplitContainer();
            this.splitPanel3 = new Telerik.WinControls.UI.SplitPanel();
            this.customerPageView = new Telerik.WinControls.UI.RadPageView();
            this.customerPageViewPage = new Telerik.WinControls.UI.RadPageViewPage();
            this.commentTBox = new Telerik.WinControls.UI.RadTextBox();
            this.addressTBox = new Telerik.WinControls.UI.RadTextBox();
            this.phone1TBox = new Telerik.WinControls.UI.RadTextBox();
            this.phone2TBox = new Telerik.WinControls.UI.RadTextBox();
            this.customerTBox = new Telerik.WinControls.UI.RadTextBox();
            this.radLabel6 = new Telerik.WinControls.UI.RadLabel();
            this.radLabel5 = new Telerik.WinControls.UI.RadLabel();
            this.radLabel4 = new Telerik.WinControls.UI.RadLabel();
            this.radLabel3 = new Telerik.WinControls.UI.RadLabel();
            this.radLabel2 = new Telerik.WinControls.UI.RadLabel();
            this.splitPanel4 = new Telerik.WinControls.UI.SplitPanel();
            this.productPageView = new Telerik.WinControls.UI.RadPageView();
            this.productPageViewPage = new Telerik.WinControls.UI.RadPageViewPage();
            this.checkOrderToggleSwitch = new Telerik.WinControls.UI.RadToggleSwitch();
            this.radLabel9 = new Telerik.WinControls.UI.RadLabel();
            this.trackingNumberBtn = new Telerik.WinControls.UI.RadButton();
            this.trackingNumberTBox = new Telerik.WinControls.UI.RadTextBox();
            this.radLabel1 = new Telerik.WinControls.UI.RadLabel();
            this.productGridView = new Telerik.WinControls.UI.RadGridView();
            this.unpackAllButton = new Telerik.WinControls.UI.RadButton();
            this.packAllButton = new Telerik.WinControls.UI.RadButton();
            this.splitPanel2 = new Telerik.WinControls.UI.SplitPanel();
            this.barcodePageView = new Telerik.WinControls.UI.RadPageView();
            this.barcodePageViewPage = new Telerik.WinControls.UI.RadPageViewPage();
            this.radSplitContainer3 = new Telerik.WinControls.UI.RadSplitContainer();
            this.splitPanel5 = new Telerik.WinControls.UI.SplitPanel();
            this.radLabel7 = new Telerik.WinControls.UI.RadLabel();
            this.serialCheckedDropDownList = new Telerik.WinControls.UI.RadCheckedDropDownList();
            this.serialBtn = new Telerik.WinControls.UI.RadButton();
            this.serialTextBox = new Telerik.WinControls.UI.RadTextBox();
            this.radLabel8 = new Telerik.WinControls.UI.RadLabel();
            this.deleteSerialButton = new Telerik.WinControls.UI.RadButton();
            this.barcodeBtn = new Telerik.WinControls.UI.RadButton();
            this.barcodeTBox = new Telerik.WinControls.UI.RadTextBox();
            this.splitPanel6 = new Telerik.WinControls.UI.SplitPanel();
            this.commandBarStripElement1 = new Telerik.WinControls.UI.CommandBarStripElement();
            this.commandBarRowElement1 = new Telerik.WinControls.UI.CommandBarRowElement();
            this.commandBarStripElement2 = new Telerik.WinControls.UI.CommandBarStripElement();
            this.finishButton = new Telerik.WinControls.UI.RadButton();
            this.cancelButton = new Telerik.WinControls.UI.RadButton();
            this.radDesktopAlert = new Telerik.WinControls.UI.RadDesktopAlert();
            this.object_70210fcb_185a_4330_8c0b_c9dd01879251 = new Telerik.WinControls.RootRadElement();
            ((System.ComponentModel.ISupportInitialize)(this.radStatusStrip1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radSplitContainer1)).BeginInit();
            this.radSplitContainer1.SuspendLayout();
            this.splitPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radPanel1)).BeginInit();
            this.radPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.previewPanel)).BeginInit();
            this.previewPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cameraPageView)).BeginInit();
            this.cameraPageView.SuspendLayout();
            this.cameraPageViewPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cameraLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.resolutionLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radSplitContainer2)).BeginInit();
            this.radSplitContainer2.SuspendLayout();
            this.splitPanel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.customerPageView)).BeginInit();
            this.customerPageView.SuspendLayout();
            this.customerPageViewPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.commentTBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.addressTBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.phone1TBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.phone2TBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.customerTBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel2)).BeginInit();
            this.splitPanel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.productPageView)).BeginInit();
            this.productPageView.SuspendLayout();
            this.productPageViewPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkOrderToggleSwitch.Switch)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkOrderToggleSwitch)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackingNumberBtn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackingNumberTBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.productGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.productGridView.MasterTemplate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.unpackAllButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.packAllButton)).BeginInit();
            this.splitPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.barcodePageView)).BeginInit();
            this.barcodePageView.SuspendLayout();
            this.barcodePageViewPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radSplitContainer3)).BeginInit();
            this.radSplitContainer3.SuspendLayout();
            this.splitPanel5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.serialBtn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.serialTextBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.deleteSerialButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barcodeBtn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barcodeTBox)).BeginInit();
            this.splitPanel6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.finishButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cancelButton)).BeginInit();
            this.SuspendLayout();
            // 
            // radStatusStrip1
            // 
            this.radStatusStrip1.Items.AddRange(new Telerik.WinControls.RadItem[] { this.compressorSeparator, this.compressorLabelElement, this.usedCountSeparator, this.speakerLabelElement, this.warningLabelElement, this.errorLabelElement, this.videoSyncLabelElement, this.videoLabelElement, this.usedCountProgressBarElement, this.orderSyncSeparator, this.orderDataLabelElement, this.productSyncSeparator, this.productDataLabelElement, this.nameChangeBarSeparator, this.productNameLabelElement, this.videoSyncSeparator, this.statusText, this.noticeSeparator, this.helpButtonElement });
            this.radStatusStrip1.Location = new System.Drawing.Point(1, 772);
            this.radStatusStrip1.Name = "radStatusStrip1";
            // 
            // 
            // 
            this.radStatusStrip1.RootElement.AngleTransform = 0F;
            this.radStatusStrip1.RootElement.MaxSize = new System.Drawing.Size(0, 25);
            this.radStatusStrip1.RootElement.MinSize = new System.Drawing.Size(0, 25);
            this.radStatusStrip1.Size = new System.Drawing.Size(1296, 25);
            this.radStatusStrip1.SizingMode = Telerik.WinControls.UI.RadStatusBarSizingMode.SizeGrip;
            this.radStatusStrip1.TabIndex = 1;
            this.radStatusStrip1.Text = "radStatusStrip1";
            // 
            // compressorSeparator
            // 
            this.compressorSeparator.DisplayStyle = Telerik.WinControls.DisplayStyle.Image;
            this.compressorSeparator.Name = "compressorSeparator";
            this.radStatusStrip1.SetSpring(this.compressorSeparator, false);
            // 
            // compressorLabelElement
            // 
            this.compressorLabelElement.DisplayStyle = Telerik.WinControls.DisplayStyle.Image;
            this.compressorLabelElement.Image = global::IxnoRia.Properties.Resources.attachment_16x16_41;
            this.compressorLabelElement.Name = "compressorLabelElement";
            this.radStatusStrip1.SetSpring(this.compressorLabelElement, false);
            this.compressorLabelElement.ToolTipText = "파일 압축중";
            // 
            // usedCountSeparator
            // 
            this.usedCountSeparator.DisplayStyle = Telerik.WinControls.DisplayStyle.Image;
            this.usedCountSeparator.Name = "usedCountSeparator";
            this.radStatusStrip1.SetSpring(this.usedCountSeparator, false);
            // 
            // speakerLabelElement
            // 
            this.speakerLabelElement.DisplayStyle = Telerik.WinControls.DisplayStyle.Image;
            this.speakerLabelElement.Image = global::IxnoRia.Properties.Resources.notification_sound_16x16;
            this.speakerLabelElement.Name = "speakerLabelElement";
            this.radStatusStrip1.SetSpring(this.speakerLabelElement, false);
            this.speakerLabelElement.ToolTipText = "포장 시작/완료/취소";
            // 
            // warningLabelElement
            // 
            this.warningLabelElement.DisplayStyle = Telerik.WinControls.DisplayStyle.Image;
            this.warningLabelElement.Image = global::IxnoRia.Properties.Resources.error_warning_sloid_16x_14;
            this.warningLabelElement.Name = "warningLabelElement";
            this.radStatusStrip1.SetSpring(this.warningLabelElement, false);
            // 
            // errorLabelElement
            // 
            this.errorLabelElement.DisplayStyle = Telerik.WinControls.DisplayStyle.Image;
            this.errorLabelElement.Image = global::IxnoRia.Properties.Resources.warning_solid_16x_131;
            this.errorLabelElement.Name = "errorLabelElement";
            this.radStatusStrip1.SetSpring(this.errorLabelElement, false);
            this.errorLabelElement.ToolTipText = "포장 동영상 저장 공간의 100% 사용하였습니다.";
            // 
            // videoSyncLabelElement
            // 
            this.videoSyncLabelElement.DisplayStyle = Telerik.WinControls.DisplayStyle.Image;
            this.videoSyncLabelElement.Image = global::IxnoRia.Properties.Resources.cloud_upload_16x16_12;
            this.videoSyncLabelElement.Name = "videoSyncLabelElement";
            this.radStatusStrip1.SetSpring(this.videoSyncLabelElement, false);
            this.videoSyncLabelElement.ToolTipText = "동영상 싱크 설정";
            // 
            // videoLabelElement
            // 
            this.videoLabelElement.DisplayStyle = Telerik.WinControls.DisplayStyle.Image;
            this.videoLabelElement.Image = global::IxnoRia.Properties.Resources.tv_16x16_71;
            this.videoLabelElement.Name = "videoLabelElement";
            this.radStatusStrip1.SetSpring(this.videoLabelElement, false);
            this.videoLabelElement.ToolTipText = "포장 동영상 사용현황";
            // 
            // usedCountProgressBarElement
            // 
            this.usedCountProgressBarElement.MaximumSize = new System.Drawing.Size(100, 16);
            this.usedCountProgressBarElement.MinSize = new System.Drawing.Size(100, 16);
            this.usedCountProgressBarElement.Name = "usedCountProgressBarElement";
            this.radStatusStrip1.SetSpring(this.usedCountProgressBarElement, false);
            this.usedCountProgressBarElement.Text = "0% 사용중 (0/10)";
            this.usedCountProgressBarElement.TextWrap = true;
            this.usedCountProgressBarElement.Value1 = 20;
            // 
            // orderSyncSeparator
            // 
            this.orderSyncSeparator.DisplayStyle = Telerik.WinControls.DisplayStyle.Image;
            this.orderSyncSeparator.Name = "orderSyncSeparator";
            this.radStatusStrip1.SetSpring(this.orderSyncSeparator, false);
            this.orderSyncSeparator.Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
            // 
            // orderDataLabelElement
            // 
            this.orderDataLabelElement.DisplayStyle = Telerik.WinControls.DisplayStyle.Image;
            this.orderDataLabelElement.Image = global::IxnoRia.Properties.Resources.database_view_16;
            this.orderDataLabelElement.Name = "orderDataLabelElement";
            this.radStatusStrip1.SetSpring(this.orderDataLabelElement, false);
            this.orderDataLabelElement.ToolTipText = "주문데이터 사용중";
            // 
            // productSyncSeparator
            // 
            this.productSyncSeparator.DisplayStyle = Telerik.WinControls.DisplayStyle.Image;
            this.productSyncSeparator.Name = "productSyncSeparator";
            this.radStatusStrip1.SetSpring(this.productSyncSeparator, false);
            this.productSyncSeparator.Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
            // 
            // productDataLabelElement
            // 
            this.productDataLabelElement.DisplayStyle = Telerik.WinControls.DisplayStyle.Image;
            this.productDataLabelElement.Image = global::IxnoRia.Properties.Resources.note_add_16x161;
            this.productDataLabelElement.Name = "productDataLabelElement";
            this.radStatusStrip1.SetSpring(this.productDataLabelElement, false);
            this.productDataLabelElement.ToolTipText = "상품데이터 사용중";
            // 
            // nameChangeBarSeparator
            // 
            this.nameChangeBarSeparator.DisplayStyle = Telerik.WinControls.DisplayStyle.Image;
            this.nameChangeBarSeparator.Name = "nameChangeBarSeparator";
            this.radStatusStrip1.SetSpring(this.nameChangeBarSeparator, false);
            this.nameChangeBarSeparator.Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
            // 
            // productNameLabelElement
            // 
            this.productNameLabelElement.DisplayStyle = Telerik.WinControls.DisplayStyle.Image;
            this.productNameLabelElement.Image = global::IxnoRia.Properties.Resources.note_16x16_12;
            this.productNameLabelElement.Name = "productNameLabelElement";
            this.radStatusStrip1.SetSpring(this.productNameLabelElement, false);
            this.productNameLabelElement.ToolTipText = "상품명 변경 사용중";
            // 
            // videoSyncSeparator
            // 
            this.videoSyncSeparator.DisplayStyle = Telerik.WinControls.DisplayStyle.Image;
            this.videoSyncSeparator.Name = "videoSyncSeparator";
            this.radStatusStrip1.SetSpring(this.videoSyncSeparator, false);
            this.videoSyncSeparator.Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
            // 
            // statusText
            // 
            this.statusText.MaxSize = new System.Drawing.Size(1030, 16);
            this.statusText.MinSize = new System.Drawing.Size(1030, 16);
            this.statusText.Name = "statusText";
            this.radStatusStrip1.SetSpring(this.statusText, true);
            this.statusText.Text = "";
            // 
            // noticeSeparator
            // 
            this.noticeSeparator.DisplayStyle = Telerik.WinControls.DisplayStyle.Image;
            this.noticeSeparator.Name = "noticeSeparator";
            this.radStatusStrip1.SetSpring(this.noticeSeparator, false);
            // 
            // helpButtonElement
            // 
            this.helpButtonElement.DisplayStyle = Telerik.WinControls.DisplayStyle.Image;
            this.helpButtonElement.Image = global::IxnoRia.Properties.Resources.help_16x16_71;
            this.helpButtonElement.Name = "helpButtonElement";
            this.radStatusStrip1.SetSpring(this.helpButtonElement, false);
            this.helpButtonElement.ToolTipText = "도움말";
            this.helpButtonElement.Click += new System.EventHandler(this.helpButtonElement_Click);
            // 
            // radSplitContainer1
            // 
            this.radSplitContainer1.Controls.Add(this.splitPanel1);
            this.radSplitContainer1.Controls.Add(this.splitPanel2);
            this.radSplitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.radSplitContainer1.Location = new System.Drawing.Point(0, 0);
            this.radSplitContainer1.Name = "radSplitContainer1";
            this.radSplitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // 
            // 
            this.radSplitContainer1.RootElement.BorderHighlightThickness = 1;
            this.radSplitContainer1.Size = new System.Drawing.Size(1296, 772);
            this.radSplitContainer1.TabIndex = 3;
            this.radSplitContainer1.TabStop = false;
            this.radSplitContainer1.Text = "radSplitContainer1";
            // 
            // splitPanel1
            // 
            this.splitPanel1.Controls.Add(this.radPanel1);
            this.splitPanel1.Location = new System.Drawing.Point(0, 0);
            this.splitPanel1.Name = "splitPanel1";
            // 
            // 
            // 
            this.splitPanel1.RootElement.BorderHighlightThickness = 1;
            this.splitPanel1.Size = new System.Drawing.Size(1296, 446);
            this.splitPanel1.SizeInfo.SizeMode = Telerik.WinControls.UI.Docking.SplitPanelSizeMode.Fill;
            this.splitPanel1.TabIndex = 0;
            this.splitPanel1.TabStop = false;
            this.splitPanel1.Text = "splitPanel1";
            // 
            // radPanel1
            // 
            this.radPanel1.Controls.Add(this.cameraPageView);
            this.radPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.radPanel1.Location = new System.Drawing.Point(0, 0);
            this.radPanel1.Name = "radPanel1";
            this.radPanel1.Size = new System.Drawing.Size(1296, 446);
            this.radPanel1.TabIndex = 0;
            ((Telerik.WinControls.Primitives.FillPrimitive)(this.radPanel1.GetChildAt(0).GetChildAt(0))).BackColor = System.Drawing.SystemColors.Control;
            ((Telerik.WinControls.Primitives.FillPrimitive)(this.radPanel1.GetChildAt(0).GetChildAt(0))).Alignment = System.Drawing.ContentAlignment.BottomCenter;
            // 
            // previewPanel
            // 
            this.previewPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.previewPanel.Location = new System.Drawing.Point(0, 0);
            this.previewPanel.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.previewPanel.Name = "previewPanel";
            // 
            // 
            // 
            this.previewPanel.RootElement.AngleTransform = 0F;
            this.previewPanel.RootElement.BorderHighlightThickness = 1;
            this.previewPanel.Size = new System.Drawing.Size(1296, 446);
            this.previewPanel.TabIndex = 1;
            this.previewPanel.Text = "radPanel1";
            this.previewPanel.SizeChanged += new System.EventHandler(this.previewPanel_SizeChanged);
            // 
            // cameraPageView
            // 
            this.cameraPageView.Controls.Add(this.cameraPageViewPage);
            //
            // cameraPageView
            // 
            this.cameraPageView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cameraPageView.Location = new System.Drawing.Point(0, 0);
            this.cameraPageView.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.cameraPageView.Name = "cameraPageView";
            this.cameraPageView.SelectedPage = this.cameraPageViewPage;
            // 
            // 
            // 
            this.cameraPageView.RootElement.AngleTransform = 0F;
            this.cameraPageView.RootElement.BorderHighlightThickness = 1;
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
            this.cameraPageViewPage.Margin = new System.Windows.Forms.Padding(4);
            this.cameraPageViewPage.MinimumSize = new System.Drawing.Size(0, 0);
            this.cameraPageViewPage.Name = "cameraPageViewPage";
            this.cameraPageViewPage.Size = new System.Drawing.Size(1269, 427);
            // 
            // 
            // 
            this.cameraPageViewPage.RootElement.AngleTransform = 0F;
            this.cameraPageViewPage.RootElement.MaxSize = new System.Drawing.Size(0, 0);
            this.cameraPageViewPage.RootElement.MinSize = new System.Drawing.Size(0, 0);
            // 
            // cameraLabel
            // 
            this.cameraLabel.Location = new System.Drawing.Point(8, 11);
            this.cameraLabel.Name = "cameraLabel";
            // 
            // 
            // 
            this.cameraLabel.RootElement.BorderHighlightThickness = 1;
            this.cameraLabel.RootElement.StringAlignment = System.Drawing.StringAlignment.Near;
            this.cameraLabel.Size = new System.Drawing.Size(62, 19);
            this.cameraLabel.TabIndex = 8;
            this.cameraLabel.Text = "MF : {0}";
            // 
            // resolutionLabel
            // 
            this.resolutionLabel.Location = new System.Drawing.Point(8, 36);
            this.resolutionLabel.Name = "resolutionLabel";
            // 
            // 
            // 
            this.resolutionLabel.RootElement.BorderHighlightThickness = 1;
            this.resolutionLabel.RootElement.StringAlignment = System.Drawing.StringAlignment.Near;
            this.resolutionLabel.Size = new System.Drawing.Size(62, 19);
            this.resolutionLabel.TabIndex = 5;
            this.resolutionLabel.Text = "1280X720 HD";
            // 
            // radSplitContainer2
            // 
            this.radSplitContainer2.Controls.Add(this.splitPanel3);
            this.radSplitContainer2.Controls.Add(this.splitPanel4);
            this.radSplitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.radSplitContainer2.Location = new System.Drawing.Point(0, 0);
            this.radSplitContainer2.Name = "radSplitContainer2";
            // 
            // 
            // 
            this.radSplitContainer2.RootElement.BorderHighlightThickness = 1;
            this.radSplitContainer2.Size = new System.Drawing.Size(1296, 322);
            this.radSplitContainer2.TabIndex = 0;
            this.radSplitContainer2.TabStop = false;
            this.radSplitContainer2.Text = "radSplitContainer2";
            // 
            // splitPanel3
            // 
            this.splitPanel3.Controls.Add(this.customerPageView);
            this.splitPanel3.Location = new System.Drawing.Point(0, 0);
            this.splitPanel3.Name = "splitPanel3";
            // 
            // 
            // 
            this.splitPanel3.RootElement.BorderHighlightThickness = 1;
            this.splitPanel3.Size = new System.Drawing.Size(220, 322);
            this.splitPanel3.SizeInfo.MaximumSize = new System.Drawing.Size(220, 0);
            this.splitPanel3.SizeInfo.SizeMode = Telerik.WinControls.UI.Docking.SplitPanelSizeMode.Absolute;
            this.splitPanel3.SizeInfo.SplitterCorrection = new System.Drawing.Size(-234, 0);
            this.splitPanel3.TabIndex = 0;
            this.splitPanel3.TabStop = false;
            // 
            // customerPageView
            // 
            this.customerPageView.Controls.Add(this.customerPageViewPage);
            this.customerPageView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.customerPageView.Location = new System.Drawing.Point(0, 0);
            this.customerPageView.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.customerPageView.Name = "customerPageView";
            this.customerPageView.SelectedPage = this.customerPageViewPage;
            // 
            // 
            // 
            this.customerPageView.RootElement.AngleTransform = 0F;
            this.customerPageView.RootElement.BorderHighlightThickness = 1;
            this.customerPageView.Size = new System.Drawing.Size(220, 322);
            this.customerPageView.TabIndex = 1;
            // 
            // customerPageViewPage
            // 
            this.customerPageViewPage.Controls.Add(this.commentTBox);
            this.customerPageViewPage.Controls.Add(this.addressTBox);
            this.customerPageViewPage.Controls.Add(this.phone1TBox);
            this.customerPageViewPage.Controls.Add(this.phone2TBox);
            this.customerPageViewPage.Controls.Add(this.customerTBox);
            this.customerPageViewPage.Controls.Add(this.radLabel6);
            this.customerPageViewPage.Controls.Add(this.radLabel5);
            this.customerPageViewPage.Controls.Add(this.radLabel4);
            this.customerPageViewPage.Controls.Add(this.radLabel3);
            this.customerPageViewPage.Controls.Add(this.radLabel2);
            this.customerPageViewPage.ItemSize = new System.Drawing.SizeF(0F, 0F);
            this.customerPageViewPage.Margin = new System.Windows.Forms.Padding(4);
            this.customerPageViewPage.MinimumSize = new System.Drawing.Size(0, 0);
            this.customerPageViewPage.Name = "customerPageViewPage";
            this.customerPageViewPage.Size = new System.Drawing.Size(193, 303);
            // 
            // 
            // 
            this.customerPageViewPage.RootElement.AngleTransform = 0F;
            this.customerPageViewPage.RootElement.MaxSize = new System.Drawing.Size(0, 0);
            this.customerPageViewPage.RootElement.MinSize = new System.Drawing.Size(0, 0);
            // 
            // commentTBox
            // 
            this.commentTBox.Location = new System.Drawing.Point(8, 218);
            this.commentTBox.Margin = new System.Windows.Forms.Padding(4);
            this.commentTBox.Multiline = true;
            this.commentTBox.Name = "commentTBox";
            this.commentTBox.ReadOnly = true;
            this.commentTBox.ShowScrollBars = true;
            this.commentTBox.Size = new System.Drawing.Size(174, 58);
            this.commentTBox.TabIndex = 16;
            this.commentTBox.TabStop = false;
            // 
            // addressTBox
            // 
            this.addressTBox.Location = new System.Drawing.Point(8, 152);
            this.addressTBox.Margin = new System.Windows.Forms.Padding(4);
            this.addressTBox.Multiline = true;
            this.addressTBox.Name = "addressTBox";
            this.addressTBox.ReadOnly = true;
            this.addressTBox.ShowScrollBars = true;
            this.addressTBox.Size = new System.Drawing.Size(174, 40);
            this.addressTBox.TabIndex = 15;
            this.addressTBox.TabStop = false;
            // 
            // phone1TBox
            // 
            this.phone1TBox.Location = new System.Drawing.Point(50, 103);
            this.phone1TBox.Margin = new System.Windows.Forms.Padding(4);
            this.phone1TBox.Name = "phone1TBox";
            this.phone1TBox.NullText = "";
            this.phone1TBox.ReadOnly = true;
            this.phone1TBox.Size = new System.Drawing.Size(132, 20);
            this.phone1TBox.TabIndex = 14;
            this.phone1TBox.TabStop = false;
            // 
            // phone2TBox
            // 
            this.phone2TBox.Location = new System.Drawing.Point(50, 75);
            this.phone2TBox.Margin = new System.Windows.Forms.Padding(4);
            this.phone2TBox.Name = "phone2TBox";
            this.phone2TBox.NullText = "";
            this.phone2TBox.ReadOnly = true;
            this.phone2TBox.Size = new System.Drawing.Size(132, 20);
            this.phone2TBox.TabIndex = 13;
            this.phone2TBox.TabStop = false;
            // 
            // customerTBox
            // 
            this.customerTBox.Enabled = false;
            this.customerTBox.Location = new System.Drawing.Point(50, 47);
            this.customerTBox.Margin = new System.Windows.Forms.Padding(4);
            this.customerTBox.Name = "customerTBox";
            this.customerTBox.ReadOnly = true;
            this.customerTBox.Size = new System.Drawing.Size(132, 20);
            this.customerTBox.TabIndex = 9;
            this.customerTBox.TabStop = false;
            // 
            // radLabel6
            // 
            this.radLabel6.Location = new System.Drawing.Point(7, 197);
            this.radLabel6.Name = "radLabel6";
            // 
            // 
            // 
            this.radLabel6.RootElement.FlipText = true;
            this.radLabel6.Size = new System.Drawing.Size(31, 19);
            this.radLabel6.TabIndex = 12;
            this.radLabel6.Text = "배송메모";
            // 
            // radLabel5
            // 
            this.radLabel5.Location = new System.Drawing.Point(7, 131);
            this.radLabel5.Name = "radLabel5";
            // 
            // 
            // 
            this.radLabel5.RootElement.FlipText = true;
            this.radLabel5.Size = new System.Drawing.Size(26, 19);
            this.radLabel5.TabIndex = 11;
            this.radLabel5.Text = "주소";
            // 
            // radLabel4
            // 
            this.radLabel4.Location = new System.Drawing.Point(7, 103);
            this.radLabel4.Name = "radLabel4";
            // 
            // 
            // 
            this.radLabel4.RootElement.FlipText = true;
            this.radLabel4.Size = new System.Drawing.Size(36, 19);
            this.radLabel4.TabIndex = 10;
            this.radLabel4.Text = "연락처";
            // 
            // radLabel3
            // 
            this.radLabel3.Location = new System.Drawing.Point(7, 75);
            this.radLabel3.Name = "radLabel3";
            // 
            // 
            // 
            this.radLabel3.RootElement.FlipText = true;
            this.radLabel3.Size = new System.Drawing.Size(36, 19);
            this.radLabel3.TabIndex = 9;
            this.radLabel3.Text = "연락처";
            // 
            // radLabel2
            // 
            this.radLabel2.Location = new System.Drawing.Point(7, 47);
            this.radLabel2.Name = "radLabel2";
            // 
            // 
            // 
            this.radLabel2.RootElement.FlipText = true;
            this.radLabel2.Size = new System.Drawing.Size(20, 19);
            this.radLabel2.TabIndex = 8;
            this.radLabel2.Text = "이름";
            // 
            // splitPanel4
            // 
            this.splitPanel4.Controls.Add(this.productPageView);
            this.splitPanel4.Location = new System.Drawing.Point(224, 0);
            this.splitPanel4.Name = "splitPanel4";
            // 
            // 
            // 
            this.splitPanel4.RootElement.BorderHighlightThickness = 1;
            this.splitPanel4.Size = new System.Drawing.Size(1072, 322);
            this.splitPanel4.SizeInfo.MaximumSize = new System.Drawing.Size(0, 317);
            this.splitPanel4.SizeInfo.SizeMode = Telerik.WinControls.UI.Docking.SplitPanelSizeMode.Fill;
            this.splitPanel4.SizeInfo.SplitterCorrection = new System.Drawing.Size(220, 0);
            this.splitPanel4.TabIndex = 1;
            this.splitPanel4.TabStop = false;
            // 
            // productPageView
            // 
            this.productPageView.Controls.Add(this.productPageViewPage);
            this.productPageView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.productPageView.Location = new System.Drawing.Point(0, 0);
            this.productPageView.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.productPageView.Name = "productPageView";
            this.productPageView.SelectedPage = this.productPageViewPage;
            // 
            // 
            // 
            this.productPageView.RootElement.AngleTransform = 0F;
            this.productPageView.RootElement.BorderHighlightThickness = 1;
            this.productPageView.Size = new System.Drawing.Size(1072, 322);
            this.productPageView.TabIndex = 1;
            // 
            // productPageViewPage
            // 
            this.productPageViewPage.Controls.Add(this.checkOrderToggleSwitch);
            this.productPageViewPage.Controls.Add(this.radLabel9);
            this.productPageViewPage.Controls.Add(this.trackingNumberBtn);
            this.productPageViewPage.Controls.Add(this.trackingNumberTBox);
            this.productPageViewPage.Controls.Add(this.radLabel1);
            this.productPageViewPage.Controls.Add(this.productGridView);
            this.productPageViewPage.Controls.Add(this.unpackAllButton);
            this.productPageViewPage.Controls.Add(this.packAllButton);
            this.productPageViewPage.ItemSize = new System.Drawing.SizeF(23F, 19F);
            this.productPageViewPage.Margin = new System.Windows.Forms.Padding(4);
            this.productPageViewPage.MinimumSize = new System.Drawing.Size(0, 0);
            this.productPageViewPage.Name = "productPageViewPage";
            this.productPageViewPage.Size = new System.Drawing.Size(422, 284);
            // 
            // 
            // 
            this.productPageViewPage.RootElement.AngleTransform = 0F;
            this.productPageViewPage.RootElement.MaxSize = new System.Drawing.Size(0, 0);
            this.productPageViewPage.RootElement.MinSize = new System.Drawing.Size(0, 0);
            // 
            // checkOrderToggleSwitch
            // 
            this.checkOrderToggleSwitch.Location = new System.Drawing.Point(120, 47);
            this.checkOrderToggleSwitch.Name = "checkOrderToggleSwitch";
            // 
            // 
            // 
            this.checkOrderToggleSwitch.Switch.AngleTransform = 0F;
            this.checkOrderToggleSwitch.Switch.Location = new System.Drawing.Point(2, 2);
            this.checkOrderToggleSwitch.Size = new System.Drawing.Size(95, 18);
            this.checkOrderToggleSwitch.TabIndex = 12;
            this.checkOrderToggleSwitch.ValueChanging += new Telerik.WinControls.UI.ValueChangingEventHandler(this.checkOrderToggleSwitch_ValueChanging);
            // 
            // radLabel9
            // 
            this.radLabel9.Location = new System.Drawing.Point(7, 48);
            this.radLabel9.Name = "radLabel9";
            // 
            // 
            // 
            this.radLabel9.RootElement.StringAlignment = System.Drawing.StringAlignment.Near;
            this.radLabel9.Size = new System.Drawing.Size(109, 19);
            this.radLabel9.TabIndex = 11;
            this.radLabel9.Text = "검수모드(주문기준)";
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
            // trackingNumberTBox
            // 
            this.trackingNumberTBox.Location = new System.Drawing.Point(61, 15);
            this.trackingNumberTBox.Name = "trackingNumberTBox";
            this.trackingNumberTBox.Size = new System.Drawing.Size(184, 20);
            this.trackingNumberTBox.TabIndex = 9;
            this.trackingNumberTBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.trackingNumberTBox_KeyPress);
            // 
            // radLabel1
            // 
            this.radLabel1.BackColor = System.Drawing.Color.Transparent;
            this.radLabel1.BorderOffsetSize = new System.Drawing.SizeF(8F, 5F);
            this.radLabel1.Location = new System.Drawing.Point(7, 16);
            this.radLabel1.Name = "radLabel1";
            // 
            // 
            // 
            this.radLabel1.RootElement.Alignment = System.Drawing.ContentAlignment.TopLeft;
            this.radLabel1.RootElement.BorderHighlightThickness = 1;
            this.radLabel1.RootElement.ForeColor = System.Drawing.SystemColors.ControlText;
            this.radLabel1.RootElement.StringAlignment = System.Drawing.StringAlignment.Near;
            this.radLabel1.Size = new System.Drawing.Size(49, 19);
            this.radLabel1.TabIndex = 8;
            this.radLabel1.Text = "송장번호:";
            // 
            // productGridView
            // 
            this.productGridView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.productGridView.Location = new System.Drawing.Point(7, 77);
            this.productGridView.Name = "productGridView";
            this.productGridView.Size = new System.Drawing.Size(408, 200);
            this.productGridView.TabIndex = 0;
            this.productGridView.CellFormatting += new Telerik.WinControls.UI.CellFormattingEventHandler(this.productGridView_CellFormatting);
            this.productGridView.ViewCellFormatting += new Telerik.WinControls.UI.CellFormattingEventHandler(this.productGridView_ViewCellFormatting);
            // 
            // unpackAllButton
            // 
            this.unpackAllButton.Location = new System.Drawing.Point(320, 45);
            this.unpackAllButton.Name = "unpackAllButton";
            this.unpackAllButton.Size = new System.Drawing.Size(95, 24);
            this.unpackAllButton.TabIndex = 2;
            this.unpackAllButton.Text = "전체 취소 (F8)";
            this.unpackAllButton.Click += new System.EventHandler(this.unpackAllButton_Click);
            // 
            // packAllButton
            // 
            this.packAllButton.Location = new System.Drawing.Point(221, 45);
            this.packAllButton.Name = "packAllButton";
            this.packAllButton.Size = new System.Drawing.Size(95, 24);
            this.packAllButton.TabIndex = 1;
            this.packAllButton.Text = "전체 포장 (F7)";
            this.packAllButton.Click += new System.EventHandler(this.packAllButton_Click);
            // 
            // splitPanel2
            // 
            this.splitPanel2.Controls.Add(this.barcodePageView);
            this.splitPanel2.Location = new System.Drawing.Point(0, 450);
            this.splitPanel2.Name = "splitPanel2";
            // 
            // 
            // 
            this.splitPanel2.RootElement.BorderHighlightThickness = 1;
            this.splitPanel2.Size = new System.Drawing.Size(1296, 322);
            this.splitPanel2.SizeInfo.MaximumSize = new System.Drawing.Size(0, 317);
            this.splitPanel2.SizeInfo.MinimumSize = new System.Drawing.Size(0, 0);
            this.splitPanel2.SizeInfo.SizeMode = Telerik.WinControls.UI.Docking.SplitPanelSizeMode.Absolute;
            this.splitPanel2.SizeInfo.SplitterCorrection = new System.Drawing.Size(0, -327);
            this.splitPanel2.TabIndex = 1;
            this.splitPanel2.TabStop = false;
            // 
            // barcodePageView
            // 
            this.barcodePageView.Controls.Add(this.barcodePageViewPage);
            this.barcodePageView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.barcodePageView.Location = new System.Drawing.Point(0, 0);
            this.barcodePageView.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.barcodePageView.Name = "barcodePageView";
            this.barcodePageView.SelectedPage = this.barcodePageViewPage;
            // 
            // 
            // 
            this.barcodePageView.RootElement.AngleTransform = 0F;
            this.barcodePageView.RootElement.BorderHighlightThickness = 1;
            this.barcodePageView.Size = new System.Drawing.Size(1296, 322);
            this.barcodePageView.TabIndex = 1;
            // 
            // barcodePageViewPage
            // 
            this.barcodePageViewPage.Controls.Add(this.radSplitContainer3);
            this.barcodePageViewPage.ItemSize = new System.Drawing.SizeF(0F, 0F);
            this.barcodePageViewPage.Margin = new System.Windows.Forms.Padding(4);
            this.barcodePageViewPage.MinimumSize = new System.Drawing.Size(0, 0);
            this.barcodePageViewPage.Name = "barcodePageViewPage";
            this.barcodePageViewPage.Size = new System.Drawing.Size(1269, 303);
            // 
            // 
            // 
            this.barcodePageViewPage.RootElement.AngleTransform = 0F;
            this.barcodePageViewPage.RootElement.MaxSize = new System.Drawing.Size(0, 0);
            this.barcodePageViewPage.RootElement.MinSize = new System.Drawing.Size(0, 0);
            // 
            // radSplitContainer3
            // 
            this.radSplitContainer3.Controls.Add(this.splitPanel5);
            this.radSplitContainer3.Controls.Add(this.splitPanel6);
            this.radSplitContainer3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.radSplitContainer3.Location = new System.Drawing.Point(0, 0);
            this.radSplitContainer3.Name = "radSplitContainer3";
            // 
            // 
            // 
            this.radSplitContainer3.RootElement.BorderHighlightThickness = 1;
            this.radSplitContainer3.Size = new System.Drawing.Size(1269, 303);
            this.radSplitContainer3.TabIndex = 0;
            this.radSplitContainer3.TabStop = false;
            this.radSplitContainer3.Text = "radSplitContainer3";
            // 
            // splitPanel5
            // 
            this.splitPanel5.AllowDrop = true;
            this.splitPanel5.Controls.Add(this.radLabel7);
            this.splitPanel5.Controls.Add(this.serialCheckedDropDownList);
            this.splitPanel5.Controls.Add(this.serialBtn);
            this.splitPanel5.Controls.Add(this.serialTextBox);
            this.splitPanel5.Controls.Add(this.radLabel8);
            this.splitPanel5.Controls.Add(this.deleteSerialButton);
            this.splitPanel5.Controls.Add(this.barcodeBtn);
            this.splitPanel5.Controls.Add(this.barcodeTBox);
            this.splitPanel5.Location = new System.Drawing.Point(0, 0);
            this.splitPanel5.Name = "splitPanel5";
            // 
            // 
            // 
            this.splitPanel5.RootElement.BorderHighlightThickness = 1;
            this.splitPanel5.Size = new System.Drawing.Size(592, 303);
            this.splitPanel5.SizeInfo.AutoSizeScale = new System.Drawing.SizeF(0.5F, 1F);
            this.splitPanel5.SizeInfo.SizeMode = Telerik.WinControls.UI.Docking.SplitPanelSizeMode.Absolute;
            this.splitPanel5.SizeInfo.SplitterCorrection = new System.Drawing.Size(640, 0);
            this.splitPanel5.TabIndex = 0;
            this.splitPanel5.TabStop = false;
            // 
            // radLabel7
            // 
            this.radLabel7.BackColor = System.Drawing.Color.Transparent;
            this.radLabel7.Location = new System.Drawing.Point(8, 16);
            this.radLabel7.Name = "radLabel7";
            // 
            // 
            // 
            this.radLabel7.RootElement.BorderHighlightThickness = 1;
            this.radLabel7.RootElement.ForeColor = System.Drawing.SystemColors.ControlText;
            this.radLabel7.RootElement.StringAlignment = System.Drawing.StringAlignment.Near;
            this.radLabel7.Size = new System.Drawing.Size(87, 19);
            this.radLabel7.TabIndex = 16;
            this.radLabel7.Text = "팝업 바코드 :";
            // 
            // serialCheckedDropDownList
            // 
            this.serialCheckedDropDownList.Location = new System.Drawing.Point(8, 80);
            this.serialCheckedDropDownList.Name = "serialCheckedDropDownList";
            this.serialCheckedDropDownList.Size = new System.Drawing.Size(576, 215);
            this.serialCheckedDropDownList.TabIndex = 15;
            this.serialCheckedDropDownList.ItemCheckedChanged += new Telerik.WinControls.UI.RadCheckedListDataItemEventHandler(this.serialCheckedDropDownList_ItemCheckedChanged);
            this.serialCheckedDropDownList.TextBlockFormatting += new Telerik.WinControls.UI.TextBlockFormattingEventHandler(this.serialCheckedDropDownList_TextBlockFormatting);
            // 
            // serialBtn
            // 
            this.serialBtn.Location = new System.Drawing.Point(262, 46);
            this.serialBtn.Name = "serialBtn";
            this.serialBtn.Size = new System.Drawing.Size(125, 24);
            this.serialBtn.TabIndex = 1;
            this.serialBtn.Text = "추가";
            this.serialBtn.Click += new System.EventHandler(this.serialBtn_Click);
            // 
            // serialTextBox
            // 
            this.serialTextBox.Location = new System.Drawing.Point(66, 47);
            this.serialTextBox.Name = "serialTextBox";
            this.serialTextBox.Size = new System.Drawing.Size(190, 20);
            this.serialTextBox.TabIndex = 14;
            this.serialTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.serialTextBox_KeyPress);
            // 
            // radLabel8
            // 
            this.radLabel8.BackColor = System.Drawing.Color.Transparent;
            this.radLabel8.Location = new System.Drawing.Point(8, 48);
            this.radLabel8.Name = "radLabel8";
            // 
            // 
            // 
            this.radLabel8.RootElement.BorderHighlightThickness = 1;
            this.radLabel8.RootElement.ForeColor = System.Drawing.SystemColors.ControlText;
            this.radLabel8.RootElement.StringAlignment = System.Drawing.StringAlignment.Near;
            this.radLabel8.Size = new System.Drawing.Size(57, 19);
            this.radLabel8.TabIndex = 12;
            this.radLabel8.Text = "시리얼:";
            // 
            // deleteSerialButton
            // 
            this.deleteSerialButton.Location = new System.Drawing.Point(521, 46);
            this.deleteSerialButton.Name = "deleteSerialButton";
            this.deleteSerialButton.Size = new System.Drawing.Size(61, 24);
            this.deleteSerialButton.TabIndex = 2;
            this.deleteSerialButton.Text = "삭제";
            this.deleteSerialButton.Click += new System.EventHandler(this.deleteSerialButton_Click);
            // 
            // barcodeBtn
            // 
            this.barcodeBtn.Location = new System.Drawing.Point(261, 12);
            this.barcodeBtn.Name = "barcodeBtn";
            this.barcodeBtn.Size = new System.Drawing.Size(125, 24);
            this.barcodeBtn.TabIndex = 1;
            this.barcodeBtn.Text = "확인";
            this.barcodeBtn.Click += new System.EventHandler(this.barcodeBtn_Click);
            // 
            // barcodeTBox
            // 
            this.barcodeTBox.Location = new System.Drawing.Point(100, 15);
            this.barcodeTBox.Name = "barcodeTBox";
            this.barcodeTBox.Size = new System.Drawing.Size(156, 20);
            this.barcodeTBox.TabIndex = 0;
            this.barcodeTBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.barcodeTBox_KeyPress);
            // 
            // splitPanel6
            // 
            this.splitPanel6.AllowDrop = true;
            this.splitPanel6.Controls.Add(this.radSplitContainer2);
            this.splitPanel6.Location = new System.Drawing.Point(644, 0);
            this.splitPanel6.Name = "splitPanel6";
            // 
            // 
            // 
            this.splitPanel6.RootElement.BorderHighlightThickness = 1;
            this.splitPanel6.Size = new System.Drawing.Size(625, 303);
            this.splitPanel6.SizeInfo.SizeMode = Telerik.WinControls.UI.Docking.SplitPanelSizeMode.Fill;
            this.splitPanel6.SizeInfo.SplitterCorrection = new System.Drawing.Size(644, 0);
            this.splitPanel6.TabIndex = 1;
            this.splitPanel6.TabStop = false;
            // 
            // commandBarStripElement1
            // 
            this.commandBarStripElement1.DisplayName = null;
            this.commandBarStripElement1.EnableCustomizing = false;
            this.commandBarStripElement1.Name = "commandBarStripElement1";
            // 
            // commandBarRowElement1
            // 
            this.commandBarRowElement1.DisplayName = null;
            this.commandBarRowElement1.MinSize = new System.Drawing.Size(25, 25);
            this.commandBarRowElement1.Name = "commandBarRowElement1";
            this.commandBarRowElement1.Strips.AddRange(new Telerik.WinControls.UI.CommandBarStripElement[] { this.commandBarStripElement1, this.commandBarStripElement2 });
            this.commandBarRowElement1.UseDefaultDisplayName = true;
            // 
            // commandBarStripElement2
            // 
            this.commandBarStripElement2.DisplayName = null;
            this.commandBarStripElement2.Name = "commandBarStripElement2";
            // 
            // finishButton
            // 
            this.finishButton.BackColor = System.Drawing.Color.Transparent;
            this.finishButton.Location = new System.Drawing.Point(112, 61);
            this.finishButton.Name = "finishButton";
            this.finishButton.Size = new System.Drawing.Size(100, 22);
            this.finishButton.TabIndex = 1;
            this.finishButton.Tag = "";
            this.finishButton.Text = "포장 완료 (F9)";
            this.finishButton.Click += new System.EventHandler(this.finishButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.BackColor = System.Drawing.Color.Transparent;
            this.cancelButton.Location = new System.Drawing.Point(8, 61);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(100, 22);
            this.cancelButton.TabIndex = 1;
            this.cancelButton.Tag = "";
            this.cancelButton.Text = "포장 취소 (F10)";
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // radDesktopAlert
            // 
            this.radDesktopAlert.Popup.AlertElement.AngleTransform = 0F;
            this.radDesktopAlert.Popup.AlertElement.BorderKnobColor = System.Drawing.Color.Transparent;
            this.radDesktopAlert.Popup.AlertElement.BorderWidth = 0F;
            this.radDesktopAlert.Popup.AlertElement.ContentElement.Font = new System.Drawing.Font("맑은 고딕", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
            this.radDesktopAlert.Popup.AlertElement.ContentElement.HorizontalAlignment = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // PackingRecordForm_MediaFoundation2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.ClientSize = new System.Drawing.Size(1298, 798);
            this.Controls.Add(this.radSplitContainer1);
            this.Controls.Add(this.radStatusStrip1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.Icon = global::IxnoRia.Properties.Resources.camcoder;
            this.KeyPreview = true;
            this.Name = "PackingRecordForm_MediaFoundation2";
            // 
            // 
            // 
            this.RootElement.ApplyShapeToControl = true;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "포장 동영상 촬영";
            this.TopMost = true;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PackingRecordForm_FormClosing);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.PackingRecordForm_KeyDown);
            this.Load += new System.EventHandler(this.PackingRecordForm_Load);
            this.Shown += new System.EventHandler(this.PackingRecordForm_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.radStatusStrip1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radSplitContainer1)).EndInit();
            this.radSplitContainer1.ResumeLayout(false);
            this.splitPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.radPanel1)).EndInit();
            this.radPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.previewPanel)).EndInit();
            this.previewPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cameraPageView)).EndInit();
            this.cameraPageView.ResumeLayout(false);
            this.cameraPageViewPage.ResumeLayout(false);
            this.cameraPageViewPage.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cameraLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.resolutionLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radSplitContainer2)).EndInit();
            this.radSplitContainer2.ResumeLayout(false);
            this.splitPanel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.customerPageView)).EndInit();
            this.customerPageView.ResumeLayout(false);
            this.customerPageViewPage.ResumeLayout(false);
            this.customerPageViewPage.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.commentTBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.addressTBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.phone1TBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.phone2TBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.customerTBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel2)).EndInit();
            this.splitPanel4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.productPageView)).EndInit();
            this.productPageView.ResumeLayout(false);
            this.productPageViewPage.ResumeLayout(false);
            this.productPageViewPage.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkOrderToggleSwitch.Switch)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkOrderToggleSwitch)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackingNumberBtn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackingNumberTBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.productGridView.MasterTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.productGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.unpackAllButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.packAllButton)).EndInit();
            this.splitPanel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.barcodePageView)).EndInit();
            this.barcodePageView.ResumeLayout(false);
            this.barcodePageViewPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.radSplitContainer3)).EndInit();
            this.radSplitContainer3.ResumeLayout(false);
            this.splitPanel5.ResumeLayout(false);
            this.splitPanel5.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.serialBtn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.serialTextBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.deleteSerialButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barcodeBtn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barcodeTBox)).EndInit();
            this.splitPanel6.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.finishButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cancelButton)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
        private Telerik.WinControls.UI.RadStatusStrip radStatusStrip1;
        private Telerik.WinControls.UI.RadLabelElement statusText;
        private Telerik.WinControls.UI.RadSplitContainer radSplitContainer1;
        private Telerik.WinControls.UI.SplitPanel splitPanel1;
        private Telerik.WinControls.UI.RadSplitContainer radSplitContainer2;
        private Telerik.WinControls.UI.SplitPanel splitPanel3;
        private Telerik.WinControls.UI.SplitPanel splitPanel4;
        private Telerik.WinControls.UI.SplitPanel splitPanel2;
        private Telerik.WinControls.UI.RadSplitContainer radSplitContainer3;
        private Telerik.WinControls.UI.SplitPanel splitPanel5;
        private Telerik.WinControls.UI.SplitPanel splitPanel6;
        private Telerik.WinControls.UI.RadPageView cameraPageView;
        private Telerik.WinControls.UI.RadPageView customerPageView;
        private Telerik.WinControls.UI.RadPageView productPageView;
        private Telerik.WinControls.UI.RadPageView barcodePageView;
        private Telerik.WinControls.UI.RadPageViewPage cameraPageViewPage;
        private Telerik.WinControls.UI.RadPageViewPage customerPageViewPage;
        private Telerik.WinControls.UI.RadPageViewPage productPageViewPage;
        private Telerik.WinControls.UI.RadPageViewPage barcodePageViewPage;
        private Telerik.WinControls.UI.RadTextBox commentTBox;
        private Telerik.WinControls.UI.RadTextBox addressTBox;
        private Telerik.WinControls.UI.RadTextBox phone1TBox;
        private Telerik.WinControls.UI.RadTextBox phone2TBox;
        private Telerik.WinControls.UI.RadTextBox customerTBox;
        private Telerik.WinControls.UI.RadLabel radLabel6;
        private Telerik.WinControls.UI.RadLabel radLabel5;
        private Telerik.WinControls.UI.RadLabel radLabel4;
        private Telerik.WinControls.UI.RadLabel radLabel3;
        private Telerik.WinControls.UI.RadLabel radLabel2;
        private Telerik.WinControls.UI.RadButton trackingNumberBtn;
        private Telerik.WinControls.UI.RadTextBox trackingNumberTBox;
        private Telerik.WinControls.UI.RadLabel radLabel1;
        private Telerik.WinControls.UI.RadGridView productGridView;
        private Telerik.WinControls.Themes.Office2013LightTheme office2013LightTheme1;
        private Telerik.WinControls.UI.CommandBarSeparator compressorSeparator;
        private Telerik.WinControls.UI.RadLabelElement compressorLabelElement;
        private Telerik.WinControls.UI.RadButton barcodeBtn;
        private Telerik.WinControls.UI.RadTextBox barcodeTBox;
        private Telerik.WinControls.UI.RadLabel radLabel7;
        private Telerik.WinControls.UI.CommandBarSeparator usedCountSeparator;
        private Telerik.WinControls.UI.RadLabelElement speakerLabelElement;
        private Telerik.WinControls.UI.RadLabelElement warningLabelElement;
        private Telerik.WinControls.UI.RadLabelElement errorLabelElement;
        private Telerik.WinControls.UI.RadLabelElement videoSyncLabelElement;
        private Telerik.WinControls.UI.RadLabelElement videoLabelElement;
        private Telerik.WinControls.UI.RadProgressBarElement usedCountProgressBarElement;
        private Telerik.WinControls.UI.CommandBarSeparator orderSyncSeparator;
        private Telerik.WinControls.UI.CommandBarSeparator noticeSeparator;
        private Telerik.WinControls.UI.RadButton unpackAllButton;
        private Telerik.WinControls.UI.RadButton packAllButton;
        private Telerik.WinControls.UI.RadButton finishButton;
        private Telerik.WinControls.UI.RadButton cancelButton;
        private Telerik.WinControls.UI.RadButtonElement helpButtonElement;
        private Telerik.WinControls.UI.RadDesktopAlert radDesktopAlert;
        private Telerik.WinControls.UI.RadLabelElement orderDataLabelElement;
        private Telerik.WinControls.UI.RadLabelElement productDataLabelElement;
        private Telerik.WinControls.UI.RadLabelElement productNameLabelElement;
        private Telerik.WinControls.UI.RadButton deleteSerialButton;
        private Telerik.WinControls.UI.RadCheckedDropDownList serialCheckedDropDownList;
        private Telerik.WinControls.UI.RadButton serialBtn;
        private Telerik.WinControls.UI.RadTextBox serialTextBox;
        private Telerik.WinControls.UI.RadLabel radLabel8;
        private Telerik.WinControls.UI.CommandBarSeparator productSyncSeparator;
        private Telerik.WinControls.UI.CommandBarSeparator nameChangeBarSeparator;
        private Telerik.WinControls.UI.CommandBarSeparator videoSyncSeparator;
        private Telerik.WinControls.UI.RadLabel radLabel9;
        private Telerik.WinControls.UI.RadToggleSwitch checkOrderToggleSwitch;
        private Telerik.WinControls.UI.RadPanel radPanel1;
        private Telerik.WinControls.UI.RadLabel cameraLabel;
        private Telerik.WinControls.RootRadElement object_70210fcb_185a_4330_8c0b_c9dd01879251;
        private Telerik.WinControls.UI.RadLabel resolutionLabel;
        private Telerik.WinControls.UI.RadPanel previewPanel;
        private Telerik.WinControls.UI.CommandBarStripElement commandBarStripElement1;
        private Telerik.WinControls.UI.CommandBarRowElement commandBarRowElement1;
        private Telerik.WinControls.UI.CommandBarStripElement commandBarStripElement2;
    }
}
