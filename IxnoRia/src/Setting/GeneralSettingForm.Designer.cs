namespace IxnoRia.Setting
{
    partial class GeneralSettingForm
    {
        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            Telerik.WinControls.UI.RadListDataItem radListDataItem1 = new Telerik.WinControls.UI.RadListDataItem();
            Telerik.WinControls.UI.RadListDataItem radListDataItem2 = new Telerik.WinControls.UI.RadListDataItem();
            Telerik.WinControls.UI.RadListDataItem radListDataItem3 = new Telerik.WinControls.UI.RadListDataItem();
            Telerik.WinControls.UI.RadListDataItem radListDataItem4 = new Telerik.WinControls.UI.RadListDataItem();
            Telerik.WinControls.UI.RadListDataItem radListDataItem5 = new Telerik.WinControls.UI.RadListDataItem();
            Telerik.WinControls.UI.RadListDataItem radListDataItem6 = new Telerik.WinControls.UI.RadListDataItem();
            Telerik.WinControls.UI.RadListDataItem radListDataItem7 = new Telerik.WinControls.UI.RadListDataItem();
            this.generalSettingPageView = new Telerik.WinControls.UI.RadPageView();
            this.generalPageViewPage = new Telerik.WinControls.UI.RadPageViewPage();
            this.radGroupBox14 = new Telerik.WinControls.UI.RadGroupBox();
            this.enableWMSCheckBox = new Telerik.WinControls.UI.RadCheckBox();
            this.wmsCodeTextBox = new Telerik.WinControls.UI.RadTextBox();
            this.useDatabaseCheckBox = new Telerik.WinControls.UI.RadCheckBox();
            this.useFinishWhenCheckAllCheckBox = new Telerik.WinControls.UI.RadCheckBox();
            this.radGroupBox10 = new Telerik.WinControls.UI.RadGroupBox();
            this.useProductDBCBox = new Telerik.WinControls.UI.RadCheckBox();
            this.changeProductNameCBox = new Telerik.WinControls.UI.RadCheckBox();
            this.radGroupBox15 = new Telerik.WinControls.UI.RadGroupBox();
            this.defaultSreenCheckBox = new Telerik.WinControls.UI.RadCheckBox();
            this.recordingFormOpenCheckBox = new Telerik.WinControls.UI.RadCheckBox();
            this.autoCloseCheckBox = new Telerik.WinControls.UI.RadCheckBox();
            this.autoCloseSpinEditor = new Telerik.WinControls.UI.RadSpinEditor();
            this.radLabel5 = new Telerik.WinControls.UI.RadLabel();
            this.radGroupBox1 = new Telerik.WinControls.UI.RadGroupBox();
            this.radLabel1 = new Telerik.WinControls.UI.RadLabel();
            this.orderFileBrowserEditor = new Telerik.WinControls.UI.RadBrowseEditor();
            this.radLabel2 = new Telerik.WinControls.UI.RadLabel();
            this.exportFileBrowseEditor = new Telerik.WinControls.UI.RadBrowseEditor();
            this.radGroupBox5 = new Telerik.WinControls.UI.RadGroupBox();
            this.radLabel41 = new Telerik.WinControls.UI.RadLabel();
            this.saveFolderBrowseEditor = new Telerik.WinControls.UI.RadBrowseEditor();
            this.radLabel55 = new Telerik.WinControls.UI.RadLabel();
            this.playerBrowseEditor = new Telerik.WinControls.UI.RadBrowseEditor();
            this.useVideoSync = new Telerik.WinControls.UI.RadCheckBox();
            this.radLabel42 = new Telerik.WinControls.UI.RadLabel();
            this.syncFolderBrowseEditor = new Telerik.WinControls.UI.RadBrowseEditor();
            this.radGroupBox6 = new Telerik.WinControls.UI.RadGroupBox();
            this.useAutoDelete = new Telerik.WinControls.UI.RadCheckBox();
            this.deleteDaysBeforeSpinEditor = new Telerik.WinControls.UI.RadSpinEditor();
            this.deleteDaysBeforeLabel = new Telerik.WinControls.UI.RadLabel();
            this.backupButton = new Telerik.WinControls.UI.RadButton();
            this.generalSaveBtn = new Telerik.WinControls.UI.RadButton();
            this.general2PageViewPage = new Telerik.WinControls.UI.RadPageViewPage();
            this.radGroupBox16 = new Telerik.WinControls.UI.RadGroupBox();
            this.recordingTimeoutCheckBox = new Telerik.WinControls.UI.RadCheckBox();
            this.recordingTimeoutSpinEditor = new Telerik.WinControls.UI.RadSpinEditor();
            this.radLabel43 = new Telerik.WinControls.UI.RadLabel();
            this.general2SaveButton = new Telerik.WinControls.UI.RadButton();
            this.cameraPageViewPage = new Telerik.WinControls.UI.RadPageViewPage();
            this.radPanel1 = new Telerik.WinControls.UI.RadPanel();
            this.radLabel16 = new Telerik.WinControls.UI.RadLabel();
            this.fastRecordingToggleSwitch = new Telerik.WinControls.UI.RadToggleSwitch();
            this.radLabel36 = new Telerik.WinControls.UI.RadLabel();
            this.radLabel40 = new Telerik.WinControls.UI.RadLabel();
            this.radGroupBox4 = new Telerik.WinControls.UI.RadGroupBox();
            this.cameraLabel = new Telerik.WinControls.UI.RadLabel();
            this.cameraCBox = new Telerik.WinControls.UI.RadDropDownList();
            this.codecLabel = new Telerik.WinControls.UI.RadLabel();
            this.codecCBox = new Telerik.WinControls.UI.RadDropDownList();
            this.codecSettingBtn = new Telerik.WinControls.UI.RadButton();
            this.audioLabel = new Telerik.WinControls.UI.RadLabel();
            this.audioCBox = new Telerik.WinControls.UI.RadDropDownList();
            this.audioSettingBtn = new Telerik.WinControls.UI.RadButton();
            this.resolutionLabel = new Telerik.WinControls.UI.RadLabel();
            this.resolutionDropDownList = new Telerik.WinControls.UI.RadDropDownList();
            this.cameraTestBtn = new Telerik.WinControls.UI.RadButton();
            this.cameraSaveBtn = new Telerik.WinControls.UI.RadButton();
            this.barcodePageViewPage = new Telerik.WinControls.UI.RadPageViewPage();
            this.radGroupBox13 = new Telerik.WinControls.UI.RadGroupBox();
            this.radLabel11 = new Telerik.WinControls.UI.RadLabel();
            this.barcodeScannerModeDropDownList = new Telerik.WinControls.UI.RadDropDownList();
            this.useOneBarcodeScannerCheckBox = new Telerik.WinControls.UI.RadCheckBox();
            this.radLabel12 = new Telerik.WinControls.UI.RadLabel();
            this.handHeldScannerDropDownList = new Telerik.WinControls.UI.RadDropDownList();
            this.radLabel13 = new Telerik.WinControls.UI.RadLabel();
            this.handFreeScannerDropDownList = new Telerik.WinControls.UI.RadDropDownList();
            this.scannerStatusLabel = new Telerik.WinControls.UI.RadLabel();
            this.saveBarcodeScannerButton = new Telerik.WinControls.UI.RadButton();
            this.userInfoPageViewPage = new Telerik.WinControls.UI.RadPageViewPage();
            this.radGroupBox7 = new Telerik.WinControls.UI.RadGroupBox();
            this.radLabel14 = new Telerik.WinControls.UI.RadLabel();
            this.customerIDTBox = new Telerik.WinControls.UI.RadTextBox();
            this.radLabel15 = new Telerik.WinControls.UI.RadLabel();
            this.userIDTBox = new Telerik.WinControls.UI.RadTextBox();
            this.changePasswordBtn = new Telerik.WinControls.UI.RadButton();
            this.radGroupBox9 = new Telerik.WinControls.UI.RadGroupBox();
            this.radLabel29 = new Telerik.WinControls.UI.RadLabel();
            this.userNameTBox = new Telerik.WinControls.UI.RadTextBox();
            this.radLabel30 = new Telerik.WinControls.UI.RadLabel();
            this.userPhoneTBox = new Telerik.WinControls.UI.RadTextBox();
            this.radLabel31 = new Telerik.WinControls.UI.RadLabel();
            this.userCellPhoneTBox = new Telerik.WinControls.UI.RadTextBox();
            this.radLabel32 = new Telerik.WinControls.UI.RadLabel();
            this.userEmailTBox = new Telerik.WinControls.UI.RadTextBox();
            this.radGroupBox8 = new Telerik.WinControls.UI.RadGroupBox();
            this.radLabel17 = new Telerik.WinControls.UI.RadLabel();
            this.businessNumberTBox = new Telerik.WinControls.UI.RadTextBox();
            this.radLabel18 = new Telerik.WinControls.UI.RadLabel();
            this.companyNameTBox = new Telerik.WinControls.UI.RadTextBox();
            this.radLabel19 = new Telerik.WinControls.UI.RadLabel();
            this.chairmanNameTBox = new Telerik.WinControls.UI.RadTextBox();
            this.radLabel20 = new Telerik.WinControls.UI.RadLabel();
            this.zipcodeBTBox = new Telerik.WinControls.UI.RadButtonTextBox();
            this.radLabel21 = new Telerik.WinControls.UI.RadLabel();
            this.addressTBox = new Telerik.WinControls.UI.RadTextBox();
            this.radLabel22 = new Telerik.WinControls.UI.RadLabel();
            this.companyPhoneTBox = new Telerik.WinControls.UI.RadTextBox();
            this.radLabel23 = new Telerik.WinControls.UI.RadLabel();
            this.companyFaxTBox = new Telerik.WinControls.UI.RadTextBox();
            this.radLabel24 = new Telerik.WinControls.UI.RadLabel();
            this.companyBizType1TBox = new Telerik.WinControls.UI.RadTextBox();
            this.radLabel25 = new Telerik.WinControls.UI.RadLabel();
            this.companyBizType2TBox = new Telerik.WinControls.UI.RadTextBox();
            this.radLabel26 = new Telerik.WinControls.UI.RadLabel();
            this.taxAdminNameTBox = new Telerik.WinControls.UI.RadTextBox();
            this.radLabel27 = new Telerik.WinControls.UI.RadLabel();
            this.taxAdminPhoneTBox = new Telerik.WinControls.UI.RadTextBox();
            this.radLabel28 = new Telerik.WinControls.UI.RadLabel();
            this.taxAdminEmailTBox = new Telerik.WinControls.UI.RadTextBox();
            this.zipcodeButtonElement = new Telerik.WinControls.UI.RadButtonElement();
            this.radGroupBox11 = new Telerik.WinControls.UI.RadGroupBox();
            this.radLabel33 = new Telerik.WinControls.UI.RadLabel();
            this.servicePlanTBox = new Telerik.WinControls.UI.RadTextBox();
            this.radLabel34 = new Telerik.WinControls.UI.RadLabel();
            this.expiredDateTBox = new Telerik.WinControls.UI.RadTextBox();
            this.radLabel35 = new Telerik.WinControls.UI.RadLabel();
            this.remainedDayTBox = new Telerik.WinControls.UI.RadTextBox();
            this.radLabel37 = new Telerik.WinControls.UI.RadLabel();
            this.maxProductTBox = new Telerik.WinControls.UI.RadTextBox();
            this.radLabel38 = new Telerik.WinControls.UI.RadLabel();
            this.maxOrderCountTBox = new Telerik.WinControls.UI.RadTextBox();
            this.radLabel39 = new Telerik.WinControls.UI.RadLabel();
            this.usePackingVideoTBox = new Telerik.WinControls.UI.RadTextBox();
            this.radLabel44 = new Telerik.WinControls.UI.RadLabel();
            this.maxUserCountTBox = new Telerik.WinControls.UI.RadTextBox();
            this.radLabel45 = new Telerik.WinControls.UI.RadLabel();
            this.maxPackingCountTBox = new Telerik.WinControls.UI.RadTextBox();
            this.radLabel56 = new Telerik.WinControls.UI.RadLabel();
            this.useVideoServerTextBox = new Telerik.WinControls.UI.RadTextBox();
            this.radLabel57 = new Telerik.WinControls.UI.RadLabel();
            this.videoServerStorageTBox = new Telerik.WinControls.UI.RadTextBox();
            this.saveBtn = new Telerik.WinControls.UI.RadButton();
            this.printerPageViewPage = new Telerik.WinControls.UI.RadPageViewPage();
            this.radGroupBox2 = new Telerik.WinControls.UI.RadGroupBox();
            this.radLabel3 = new Telerik.WinControls.UI.RadLabel();
            this.printerDropDownList = new Telerik.WinControls.UI.RadDropDownList();
            this.radLabel4 = new Telerik.WinControls.UI.RadLabel();
            this.paperDropDownList = new Telerik.WinControls.UI.RadDropDownList();
            this.printerLabel = new Telerik.WinControls.UI.RadLabel();
            this.savePrinterButton = new Telerik.WinControls.UI.RadButton();
            this.additionalUsersPageViewPageViewPage = new Telerik.WinControls.UI.RadPageViewPage();
            this.additionalUsersPageView = new Telerik.WinControls.UI.RadPageView();
            this.additionalUsersPageViewPage = new Telerik.WinControls.UI.RadPageViewPage();
            this.radGroupBox12 = new Telerik.WinControls.UI.RadGroupBox();
            this.radLabel46 = new Telerik.WinControls.UI.RadLabel();
            this.newAdditionalUserButton = new Telerik.WinControls.UI.RadButton();
            this.additionalUserGridView = new Telerik.WinControls.UI.RadGridView();
            this.databasePageViewPage = new Telerik.WinControls.UI.RadPageViewPage();
            this.radGroupBox3 = new Telerik.WinControls.UI.RadGroupBox();
            this.radLabel6 = new Telerik.WinControls.UI.RadLabel();
            this.databaseServerTBox = new Telerik.WinControls.UI.RadTextBox();
            this.radLabel7 = new Telerik.WinControls.UI.RadLabel();
            this.databasePortTBox = new Telerik.WinControls.UI.RadTextBox();
            this.radLabel8 = new Telerik.WinControls.UI.RadLabel();
            this.databaseTBox = new Telerik.WinControls.UI.RadTextBox();
            this.radLabel9 = new Telerik.WinControls.UI.RadLabel();
            this.databaseIdTBox = new Telerik.WinControls.UI.RadTextBox();
            this.radLabel10 = new Telerik.WinControls.UI.RadLabel();
            this.databasePasswordTBox = new Telerik.WinControls.UI.RadTextBox();
            this.databaseTestBtn = new Telerik.WinControls.UI.RadButton();
            this.databaseSaveBtn = new Telerik.WinControls.UI.RadButton();
            this.radStatusStrip1 = new Telerik.WinControls.UI.RadStatusStrip();
            this.statusText = new Telerik.WinControls.UI.RadLabelElement();
            this.additionalUserSeparator = new Telerik.WinControls.UI.CommandBarSeparator();
            this.additionalUserLabelElement = new Telerik.WinControls.UI.RadLabelElement();
            this.commandBarSeparator1 = new Telerik.WinControls.UI.CommandBarSeparator();
            this.helpButtonElement = new Telerik.WinControls.UI.RadButtonElement();
            this.backupSaveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.telerikMetroBlueTheme1 = new Telerik.WinControls.Themes.TelerikMetroBlueTheme();
            this.office2013LightTheme1 = new Telerik.WinControls.Themes.Office2013LightTheme();
            ((System.ComponentModel.ISupportInitialize)(this.generalSettingPageView)).BeginInit();
            this.generalSettingPageView.SuspendLayout();
            this.generalPageViewPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radGroupBox14)).BeginInit();
            this.radGroupBox14.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.enableWMSCheckBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.wmsCodeTextBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.useDatabaseCheckBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.useFinishWhenCheckAllCheckBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radGroupBox10)).BeginInit();
            this.radGroupBox10.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.useProductDBCBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.changeProductNameCBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radGroupBox15)).BeginInit();
            this.radGroupBox15.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.defaultSreenCheckBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.recordingFormOpenCheckBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.autoCloseCheckBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.autoCloseSpinEditor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radGroupBox1)).BeginInit();
            this.radGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.orderFileBrowserEditor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.exportFileBrowseEditor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radGroupBox5)).BeginInit();
            this.radGroupBox5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel41)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.saveFolderBrowseEditor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel55)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.playerBrowseEditor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.useVideoSync)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel42)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.syncFolderBrowseEditor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radGroupBox6)).BeginInit();
            this.radGroupBox6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.useAutoDelete)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.deleteDaysBeforeSpinEditor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.deleteDaysBeforeLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.backupButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.generalSaveBtn)).BeginInit();
            this.general2PageViewPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radGroupBox16)).BeginInit();
            this.radGroupBox16.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.recordingTimeoutCheckBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.recordingTimeoutSpinEditor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel43)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.general2SaveButton)).BeginInit();
            this.cameraPageViewPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radPanel1)).BeginInit();
            this.radPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel16)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fastRecordingToggleSwitch)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel36)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel40)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radGroupBox4)).BeginInit();
            this.radGroupBox4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cameraLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cameraCBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.codecLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.codecCBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.codecSettingBtn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.audioLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.audioCBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.audioSettingBtn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.resolutionLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.resolutionDropDownList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cameraTestBtn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cameraSaveBtn)).BeginInit();
            this.barcodePageViewPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radGroupBox13)).BeginInit();
            this.radGroupBox13.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barcodeScannerModeDropDownList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.useOneBarcodeScannerCheckBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.handHeldScannerDropDownList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel13)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.handFreeScannerDropDownList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.scannerStatusLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.saveBarcodeScannerButton)).BeginInit();
            this.userInfoPageViewPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radGroupBox7)).BeginInit();
            this.radGroupBox7.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel14)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.customerIDTBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel15)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.userIDTBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.changePasswordBtn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radGroupBox9)).BeginInit();
            this.radGroupBox9.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel29)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.userNameTBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel30)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.userPhoneTBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel31)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.userCellPhoneTBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel32)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.userEmailTBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radGroupBox8)).BeginInit();
            this.radGroupBox8.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel17)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.businessNumberTBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel18)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.companyNameTBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel19)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chairmanNameTBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel20)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.zipcodeBTBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel21)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.addressTBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel22)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.companyPhoneTBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel23)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.companyFaxTBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel24)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.companyBizType1TBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel25)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.companyBizType2TBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel26)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.taxAdminNameTBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel27)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.taxAdminPhoneTBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel28)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.taxAdminEmailTBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radGroupBox11)).BeginInit();
            this.radGroupBox11.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel33)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.servicePlanTBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel34)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.expiredDateTBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel35)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.remainedDayTBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel37)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.maxProductTBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel38)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.maxOrderCountTBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel39)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.usePackingVideoTBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel44)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.maxUserCountTBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel45)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.maxPackingCountTBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel56)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.useVideoServerTextBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel57)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.videoServerStorageTBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.saveBtn)).BeginInit();
            this.printerPageViewPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radGroupBox2)).BeginInit();
            this.radGroupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.printerDropDownList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.paperDropDownList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.printerLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.savePrinterButton)).BeginInit();
            this.additionalUsersPageViewPageViewPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.additionalUsersPageView)).BeginInit();
            this.additionalUsersPageView.SuspendLayout();
            this.additionalUsersPageViewPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radGroupBox12)).BeginInit();
            this.radGroupBox12.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel46)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.newAdditionalUserButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.additionalUserGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.additionalUserGridView.MasterTemplate)).BeginInit();
            this.databasePageViewPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radGroupBox3)).BeginInit();
            this.radGroupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.databaseServerTBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.databasePortTBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.databaseTBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.databaseIdTBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.databasePasswordTBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.databaseTestBtn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.databaseSaveBtn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radStatusStrip1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // generalSettingPageView
            // 
            this.generalSettingPageView.Controls.Add(this.generalPageViewPage);
            this.generalSettingPageView.Controls.Add(this.general2PageViewPage);
            this.generalSettingPageView.Controls.Add(this.cameraPageViewPage);
            this.generalSettingPageView.Controls.Add(this.barcodePageViewPage);
            this.generalSettingPageView.Controls.Add(this.userInfoPageViewPage);
            this.generalSettingPageView.Controls.Add(this.printerPageViewPage);
            this.generalSettingPageView.Controls.Add(this.additionalUsersPageViewPageViewPage);
            this.generalSettingPageView.Controls.Add(this.databasePageViewPage);
            this.generalSettingPageView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.generalSettingPageView.Location = new System.Drawing.Point(0, 0);
            this.generalSettingPageView.Name = "generalSettingPageView";
            this.generalSettingPageView.SelectedPage = this.generalPageViewPage;
            this.generalSettingPageView.Size = new System.Drawing.Size(900, 624);
            this.generalSettingPageView.TabIndex = 0;
            this.generalSettingPageView.SelectedPageChanged += new System.EventHandler(this.generalSettingPageView_SelectedPageChanged);
            // 
            // generalPageViewPage
            // 
            this.generalPageViewPage.Controls.Add(this.generalSaveBtn);
            this.generalPageViewPage.Controls.Add(this.backupButton);
            this.generalPageViewPage.Controls.Add(this.radGroupBox6);
            this.generalPageViewPage.Controls.Add(this.radGroupBox5);
            this.generalPageViewPage.Controls.Add(this.radGroupBox1);
            this.generalPageViewPage.Controls.Add(this.radGroupBox15);
            this.generalPageViewPage.Controls.Add(this.radGroupBox10);
            this.generalPageViewPage.Controls.Add(this.radGroupBox14);
            this.generalPageViewPage.Location = new System.Drawing.Point(10, 37);
            this.generalPageViewPage.Name = "generalPageViewPage";
            this.generalPageViewPage.Size = new System.Drawing.Size(879, 575);
            this.generalPageViewPage.Text = "기본 설정";
            // 
            // radGroupBox14
            // 
            this.radGroupBox14.Controls.Add(this.useFinishWhenCheckAllCheckBox);
            this.radGroupBox14.Controls.Add(this.useDatabaseCheckBox);
            this.radGroupBox14.Controls.Add(this.wmsCodeTextBox);
            this.radGroupBox14.Controls.Add(this.enableWMSCheckBox);
            this.radGroupBox14.Location = new System.Drawing.Point(10, 10);
            this.radGroupBox14.Name = "radGroupBox14";
            this.radGroupBox14.Size = new System.Drawing.Size(425, 135);
            this.radGroupBox14.TabIndex = 0;
            this.radGroupBox14.Text = "주문 정보";
            // 
            // enableWMSCheckBox
            // 
            this.enableWMSCheckBox.Location = new System.Drawing.Point(15, 30);
            this.enableWMSCheckBox.Name = "enableWMSCheckBox";
            this.enableWMSCheckBox.Size = new System.Drawing.Size(160, 20);
            this.enableWMSCheckBox.TabIndex = 1;
            this.enableWMSCheckBox.Text = "WMS 연동 사용";
            this.enableWMSCheckBox.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.enableWMSCheckBox_ToggleStateChanged);
            // 
            // wmsCodeTextBox
            // 
            this.wmsCodeTextBox.Location = new System.Drawing.Point(190, 28);
            this.wmsCodeTextBox.Name = "wmsCodeTextBox";
            this.wmsCodeTextBox.ReadOnly = true;
            this.wmsCodeTextBox.Size = new System.Drawing.Size(215, 24);
            this.wmsCodeTextBox.TabIndex = 2;
            // 
            // useDatabaseCheckBox
            // 
            this.useDatabaseCheckBox.Location = new System.Drawing.Point(15, 64);
            this.useDatabaseCheckBox.Name = "useDatabaseCheckBox";
            this.useDatabaseCheckBox.Size = new System.Drawing.Size(390, 20);
            this.useDatabaseCheckBox.TabIndex = 3;
            this.useDatabaseCheckBox.Text = "주문 정보를 데이터베이스에서 가져오기";
            this.useDatabaseCheckBox.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.useDatabaseCheckBox_ToggleStateChanged);
            // 
            // useFinishWhenCheckAllCheckBox
            // 
            this.useFinishWhenCheckAllCheckBox.Location = new System.Drawing.Point(15, 98);
            this.useFinishWhenCheckAllCheckBox.Name = "useFinishWhenCheckAllCheckBox";
            this.useFinishWhenCheckAllCheckBox.Size = new System.Drawing.Size(390, 20);
            this.useFinishWhenCheckAllCheckBox.TabIndex = 4;
            this.useFinishWhenCheckAllCheckBox.Text = "모든 상품을 확인하면 포장을 자동 완료";
            // 
            // radGroupBox10
            // 
            this.radGroupBox10.Controls.Add(this.changeProductNameCBox);
            this.radGroupBox10.Controls.Add(this.useProductDBCBox);
            this.radGroupBox10.Location = new System.Drawing.Point(10, 155);
            this.radGroupBox10.Name = "radGroupBox10";
            this.radGroupBox10.Size = new System.Drawing.Size(425, 100);
            this.radGroupBox10.TabIndex = 5;
            this.radGroupBox10.Text = "상품 정보";
            // 
            // useProductDBCBox
            // 
            this.useProductDBCBox.Location = new System.Drawing.Point(15, 30);
            this.useProductDBCBox.Name = "useProductDBCBox";
            this.useProductDBCBox.Size = new System.Drawing.Size(390, 20);
            this.useProductDBCBox.TabIndex = 6;
            this.useProductDBCBox.Text = "상품 정보를 데이터베이스에서 가져오기";
            this.useProductDBCBox.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.useProductDBCBox_ToggleStateChanged);
            // 
            // changeProductNameCBox
            // 
            this.changeProductNameCBox.Location = new System.Drawing.Point(35, 64);
            this.changeProductNameCBox.Name = "changeProductNameCBox";
            this.changeProductNameCBox.Size = new System.Drawing.Size(370, 20);
            this.changeProductNameCBox.TabIndex = 7;
            this.changeProductNameCBox.Text = "데이터베이스의 상품명으로 바꾸어 표시";
            // 
            // radGroupBox15
            // 
            this.radGroupBox15.Controls.Add(this.radLabel5);
            this.radGroupBox15.Controls.Add(this.autoCloseSpinEditor);
            this.radGroupBox15.Controls.Add(this.autoCloseCheckBox);
            this.radGroupBox15.Controls.Add(this.recordingFormOpenCheckBox);
            this.radGroupBox15.Controls.Add(this.defaultSreenCheckBox);
            this.radGroupBox15.Location = new System.Drawing.Point(10, 265);
            this.radGroupBox15.Name = "radGroupBox15";
            this.radGroupBox15.Size = new System.Drawing.Size(425, 135);
            this.radGroupBox15.TabIndex = 8;
            this.radGroupBox15.Text = "화면";
            // 
            // defaultSreenCheckBox
            // 
            this.defaultSreenCheckBox.Location = new System.Drawing.Point(15, 30);
            this.defaultSreenCheckBox.Name = "defaultSreenCheckBox";
            this.defaultSreenCheckBox.Size = new System.Drawing.Size(390, 20);
            this.defaultSreenCheckBox.TabIndex = 9;
            this.defaultSreenCheckBox.Text = "녹화 화면을 기본 크기로 열기";
            // 
            // recordingFormOpenCheckBox
            // 
            this.recordingFormOpenCheckBox.Location = new System.Drawing.Point(15, 64);
            this.recordingFormOpenCheckBox.Name = "recordingFormOpenCheckBox";
            this.recordingFormOpenCheckBox.Size = new System.Drawing.Size(390, 20);
            this.recordingFormOpenCheckBox.TabIndex = 10;
            this.recordingFormOpenCheckBox.Text = "프로그램 시작시 녹화 화면 열기";
            // 
            // autoCloseCheckBox
            // 
            this.autoCloseCheckBox.Location = new System.Drawing.Point(15, 98);
            this.autoCloseCheckBox.Name = "autoCloseCheckBox";
            this.autoCloseCheckBox.Size = new System.Drawing.Size(170, 20);
            this.autoCloseCheckBox.TabIndex = 11;
            this.autoCloseCheckBox.Text = "알림창 자동 닫기";
            // 
            // autoCloseSpinEditor
            // 
            this.autoCloseSpinEditor.Location = new System.Drawing.Point(190, 96);
            this.autoCloseSpinEditor.Maximum = new decimal(new int[] {
            60,
            0,
            0,
            0});
            this.autoCloseSpinEditor.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.autoCloseSpinEditor.Name = "autoCloseSpinEditor";
            this.autoCloseSpinEditor.Size = new System.Drawing.Size(70, 24);
            this.autoCloseSpinEditor.TabIndex = 12;
            this.autoCloseSpinEditor.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
            // 
            // radLabel5
            // 
            this.radLabel5.Location = new System.Drawing.Point(268, 99);
            this.radLabel5.Name = "radLabel5";
            this.radLabel5.Size = new System.Drawing.Size(120, 18);
            this.radLabel5.TabIndex = 13;
            this.radLabel5.Text = "초 후 닫기";
            // 
            // radGroupBox1
            // 
            this.radGroupBox1.Controls.Add(this.exportFileBrowseEditor);
            this.radGroupBox1.Controls.Add(this.radLabel2);
            this.radGroupBox1.Controls.Add(this.orderFileBrowserEditor);
            this.radGroupBox1.Controls.Add(this.radLabel1);
            this.radGroupBox1.Location = new System.Drawing.Point(445, 10);
            this.radGroupBox1.Name = "radGroupBox1";
            this.radGroupBox1.Size = new System.Drawing.Size(424, 110);
            this.radGroupBox1.TabIndex = 14;
            this.radGroupBox1.Text = "엑셀 파일";
            // 
            // radLabel1
            // 
            this.radLabel1.Location = new System.Drawing.Point(15, 33);
            this.radLabel1.Name = "radLabel1";
            this.radLabel1.Size = new System.Drawing.Size(100, 18);
            this.radLabel1.TabIndex = 15;
            this.radLabel1.Text = "주문 파일 폴더";
            // 
            // orderFileBrowserEditor
            // 
            this.orderFileBrowserEditor.DialogType = Telerik.WinControls.UI.BrowseEditorDialogType.FolderBrowseDialog;
            this.orderFileBrowserEditor.Location = new System.Drawing.Point(120, 30);
            this.orderFileBrowserEditor.Name = "orderFileBrowserEditor";
            this.orderFileBrowserEditor.Size = new System.Drawing.Size(285, 24);
            this.orderFileBrowserEditor.TabIndex = 16;
            // 
            // radLabel2
            // 
            this.radLabel2.Location = new System.Drawing.Point(15, 70);
            this.radLabel2.Name = "radLabel2";
            this.radLabel2.Size = new System.Drawing.Size(100, 18);
            this.radLabel2.TabIndex = 17;
            this.radLabel2.Text = "엑셀 저장 폴더";
            // 
            // exportFileBrowseEditor
            // 
            this.exportFileBrowseEditor.DialogType = Telerik.WinControls.UI.BrowseEditorDialogType.FolderBrowseDialog;
            this.exportFileBrowseEditor.Location = new System.Drawing.Point(120, 67);
            this.exportFileBrowseEditor.Name = "exportFileBrowseEditor";
            this.exportFileBrowseEditor.Size = new System.Drawing.Size(285, 24);
            this.exportFileBrowseEditor.TabIndex = 18;
            // 
            // radGroupBox5
            // 
            this.radGroupBox5.Controls.Add(this.syncFolderBrowseEditor);
            this.radGroupBox5.Controls.Add(this.radLabel42);
            this.radGroupBox5.Controls.Add(this.useVideoSync);
            this.radGroupBox5.Controls.Add(this.playerBrowseEditor);
            this.radGroupBox5.Controls.Add(this.radLabel55);
            this.radGroupBox5.Controls.Add(this.saveFolderBrowseEditor);
            this.radGroupBox5.Controls.Add(this.radLabel41);
            this.radGroupBox5.Location = new System.Drawing.Point(445, 130);
            this.radGroupBox5.Name = "radGroupBox5";
            this.radGroupBox5.Size = new System.Drawing.Size(424, 170);
            this.radGroupBox5.TabIndex = 19;
            this.radGroupBox5.Text = "포장 동영상";
            // 
            // radLabel41
            // 
            this.radLabel41.Location = new System.Drawing.Point(15, 33);
            this.radLabel41.Name = "radLabel41";
            this.radLabel41.Size = new System.Drawing.Size(100, 18);
            this.radLabel41.TabIndex = 20;
            this.radLabel41.Text = "저장 폴더";
            // 
            // saveFolderBrowseEditor
            // 
            this.saveFolderBrowseEditor.DialogType = Telerik.WinControls.UI.BrowseEditorDialogType.FolderBrowseDialog;
            this.saveFolderBrowseEditor.Location = new System.Drawing.Point(120, 30);
            this.saveFolderBrowseEditor.Name = "saveFolderBrowseEditor";
            this.saveFolderBrowseEditor.Size = new System.Drawing.Size(285, 24);
            this.saveFolderBrowseEditor.TabIndex = 21;
            // 
            // radLabel55
            // 
            this.radLabel55.Location = new System.Drawing.Point(15, 67);
            this.radLabel55.Name = "radLabel55";
            this.radLabel55.Size = new System.Drawing.Size(100, 18);
            this.radLabel55.TabIndex = 22;
            this.radLabel55.Text = "동영상 플레이어";
            // 
            // playerBrowseEditor
            // 
            this.playerBrowseEditor.Location = new System.Drawing.Point(120, 64);
            this.playerBrowseEditor.Name = "playerBrowseEditor";
            this.playerBrowseEditor.Size = new System.Drawing.Size(285, 24);
            this.playerBrowseEditor.TabIndex = 23;
            // 
            // useVideoSync
            // 
            this.useVideoSync.Location = new System.Drawing.Point(15, 100);
            this.useVideoSync.Name = "useVideoSync";
            this.useVideoSync.Size = new System.Drawing.Size(300, 20);
            this.useVideoSync.TabIndex = 24;
            this.useVideoSync.Text = "동영상 동기화 사용";
            this.useVideoSync.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.useVideoSync_ToggleStateChanged);
            // 
            // radLabel42
            // 
            this.radLabel42.Location = new System.Drawing.Point(15, 135);
            this.radLabel42.Name = "radLabel42";
            this.radLabel42.Size = new System.Drawing.Size(100, 18);
            this.radLabel42.TabIndex = 25;
            this.radLabel42.Text = "동기화 폴더";
            // 
            // syncFolderBrowseEditor
            // 
            this.syncFolderBrowseEditor.DialogType = Telerik.WinControls.UI.BrowseEditorDialogType.FolderBrowseDialog;
            this.syncFolderBrowseEditor.Location = new System.Drawing.Point(120, 132);
            this.syncFolderBrowseEditor.Name = "syncFolderBrowseEditor";
            this.syncFolderBrowseEditor.Size = new System.Drawing.Size(285, 24);
            this.syncFolderBrowseEditor.TabIndex = 26;
            // 
            // radGroupBox6
            // 
            this.radGroupBox6.Controls.Add(this.deleteDaysBeforeLabel);
            this.radGroupBox6.Controls.Add(this.deleteDaysBeforeSpinEditor);
            this.radGroupBox6.Controls.Add(this.useAutoDelete);
            this.radGroupBox6.Location = new System.Drawing.Point(445, 310);
            this.radGroupBox6.Name = "radGroupBox6";
            this.radGroupBox6.Size = new System.Drawing.Size(424, 90);
            this.radGroupBox6.TabIndex = 27;
            this.radGroupBox6.Text = "동영상 자동 삭제";
            // 
            // useAutoDelete
            // 
            this.useAutoDelete.Location = new System.Drawing.Point(15, 34);
            this.useAutoDelete.Name = "useAutoDelete";
            this.useAutoDelete.Size = new System.Drawing.Size(170, 20);
            this.useAutoDelete.TabIndex = 28;
            this.useAutoDelete.Text = "오래된 동영상 자동 삭제";
            // 
            // deleteDaysBeforeSpinEditor
            // 
            this.deleteDaysBeforeSpinEditor.Location = new System.Drawing.Point(190, 32);
            this.deleteDaysBeforeSpinEditor.Maximum = new decimal(new int[] {
            3650,
            0,
            0,
            0});
            this.deleteDaysBeforeSpinEditor.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.deleteDaysBeforeSpinEditor.Name = "deleteDaysBeforeSpinEditor";
            this.deleteDaysBeforeSpinEditor.Size = new System.Drawing.Size(70, 24);
            this.deleteDaysBeforeSpinEditor.TabIndex = 29;
            this.deleteDaysBeforeSpinEditor.Value = new decimal(new int[] {
            90,
            0,
            0,
            0});
            // 
            // deleteDaysBeforeLabel
            // 
            this.deleteDaysBeforeLabel.Location = new System.Drawing.Point(268, 35);
            this.deleteDaysBeforeLabel.Name = "deleteDaysBeforeLabel";
            this.deleteDaysBeforeLabel.Size = new System.Drawing.Size(120, 18);
            this.deleteDaysBeforeLabel.TabIndex = 30;
            this.deleteDaysBeforeLabel.Text = "일 이전 동영상";
            // 
            // backupButton
            // 
            this.backupButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.backupButton.Image = global::IxnoRia.Properties.Resources.save_18x18;
            this.backupButton.Location = new System.Drawing.Point(10, 533);
            this.backupButton.Name = "backupButton";
            this.backupButton.Size = new System.Drawing.Size(160, 30);
            this.backupButton.TabIndex = 31;
            this.backupButton.Text = "로컬 데이터 백업";
            this.backupButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.backupButton.Visible = false;
            this.backupButton.Click += new System.EventHandler(this.backupButton_Click);
            // 
            // generalSaveBtn
            // 
            this.generalSaveBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.generalSaveBtn.Image = global::IxnoRia.Properties.Resources.save_18x18;
            this.generalSaveBtn.Location = new System.Drawing.Point(749, 533);
            this.generalSaveBtn.Name = "generalSaveBtn";
            this.generalSaveBtn.Size = new System.Drawing.Size(120, 30);
            this.generalSaveBtn.TabIndex = 32;
            this.generalSaveBtn.Text = "저장";
            this.generalSaveBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.generalSaveBtn.Click += new System.EventHandler(this.generalSaveBtn_Click);
            // 
            // general2PageViewPage
            // 
            this.general2PageViewPage.Controls.Add(this.general2SaveButton);
            this.general2PageViewPage.Controls.Add(this.radGroupBox16);
            this.general2PageViewPage.Location = new System.Drawing.Point(10, 37);
            this.general2PageViewPage.Name = "general2PageViewPage";
            this.general2PageViewPage.Size = new System.Drawing.Size(879, 575);
            this.general2PageViewPage.Text = "기본 설정2";
            // 
            // radGroupBox16
            // 
            this.radGroupBox16.Controls.Add(this.radLabel43);
            this.radGroupBox16.Controls.Add(this.recordingTimeoutSpinEditor);
            this.radGroupBox16.Controls.Add(this.recordingTimeoutCheckBox);
            this.radGroupBox16.Location = new System.Drawing.Point(10, 10);
            this.radGroupBox16.Name = "radGroupBox16";
            this.radGroupBox16.Size = new System.Drawing.Size(425, 90);
            this.radGroupBox16.TabIndex = 0;
            this.radGroupBox16.Text = "녹화 시간 제한";
            // 
            // recordingTimeoutCheckBox
            // 
            this.recordingTimeoutCheckBox.Location = new System.Drawing.Point(15, 34);
            this.recordingTimeoutCheckBox.Name = "recordingTimeoutCheckBox";
            this.recordingTimeoutCheckBox.Size = new System.Drawing.Size(170, 20);
            this.recordingTimeoutCheckBox.TabIndex = 1;
            this.recordingTimeoutCheckBox.Text = "최대 녹화 시간 사용";
            this.recordingTimeoutCheckBox.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.recordingTimeoutCheckBox_ToggleStateChanged);
            // 
            // recordingTimeoutSpinEditor
            // 
            this.recordingTimeoutSpinEditor.Location = new System.Drawing.Point(190, 32);
            this.recordingTimeoutSpinEditor.Maximum = new decimal(new int[] {
            1440,
            0,
            0,
            0});
            this.recordingTimeoutSpinEditor.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.recordingTimeoutSpinEditor.Name = "recordingTimeoutSpinEditor";
            this.recordingTimeoutSpinEditor.Size = new System.Drawing.Size(70, 24);
            this.recordingTimeoutSpinEditor.TabIndex = 2;
            this.recordingTimeoutSpinEditor.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            // 
            // radLabel43
            // 
            this.radLabel43.Location = new System.Drawing.Point(268, 35);
            this.radLabel43.Name = "radLabel43";
            this.radLabel43.Size = new System.Drawing.Size(150, 18);
            this.radLabel43.TabIndex = 3;
            this.radLabel43.Text = "분 경과시 종료 확인";
            // 
            // general2SaveButton
            // 
            this.general2SaveButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.general2SaveButton.Image = global::IxnoRia.Properties.Resources.save_18x18;
            this.general2SaveButton.Location = new System.Drawing.Point(749, 533);
            this.general2SaveButton.Name = "general2SaveButton";
            this.general2SaveButton.Size = new System.Drawing.Size(120, 30);
            this.general2SaveButton.TabIndex = 4;
            this.general2SaveButton.Text = "저장";
            this.general2SaveButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.general2SaveButton.Click += new System.EventHandler(this.general2SaveButton_Click);
            // 
            // cameraPageViewPage
            // 
            this.cameraPageViewPage.Controls.Add(this.cameraSaveBtn);
            this.cameraPageViewPage.Controls.Add(this.cameraTestBtn);
            this.cameraPageViewPage.Controls.Add(this.radGroupBox4);
            this.cameraPageViewPage.Controls.Add(this.radPanel1);
            this.cameraPageViewPage.Location = new System.Drawing.Point(10, 37);
            this.cameraPageViewPage.Name = "cameraPageViewPage";
            this.cameraPageViewPage.Size = new System.Drawing.Size(879, 575);
            this.cameraPageViewPage.Text = "카메라";
            // 
            // radPanel1
            // 
            this.radPanel1.Controls.Add(this.radLabel40);
            this.radPanel1.Controls.Add(this.radLabel36);
            this.radPanel1.Controls.Add(this.fastRecordingToggleSwitch);
            this.radPanel1.Controls.Add(this.radLabel16);
            this.radPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.radPanel1.Location = new System.Drawing.Point(10, 10);
            this.radPanel1.Name = "radPanel1";
            this.radPanel1.Size = new System.Drawing.Size(859, 64);
            this.radPanel1.TabIndex = 0;
            // 
            // radLabel16
            // 
            this.radLabel16.Location = new System.Drawing.Point(15, 22);
            this.radLabel16.Name = "radLabel16";
            this.radLabel16.Size = new System.Drawing.Size(80, 18);
            this.radLabel16.TabIndex = 1;
            this.radLabel16.Text = "고속 녹화";
            this.radLabel16.Font = new System.Drawing.Font("맑은 고딕", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            // 
            // fastRecordingToggleSwitch
            // 
            this.fastRecordingToggleSwitch.Location = new System.Drawing.Point(105, 20);
            this.fastRecordingToggleSwitch.Name = "fastRecordingToggleSwitch";
            this.fastRecordingToggleSwitch.Size = new System.Drawing.Size(60, 22);
            this.fastRecordingToggleSwitch.TabIndex = 2;
            this.fastRecordingToggleSwitch.Value = false;
            this.fastRecordingToggleSwitch.ValueChanged += new System.EventHandler(this.fastRecordingToggleSwitch_ValueChanged);
            // 
            // radLabel36
            // 
            this.radLabel36.Location = new System.Drawing.Point(190, 12);
            this.radLabel36.Name = "radLabel36";
            this.radLabel36.Size = new System.Drawing.Size(640, 18);
            this.radLabel36.TabIndex = 3;
            this.radLabel36.Text = "ON : Media Foundation 으로 녹화합니다. (코덱 설정 없음)";
            this.radLabel36.ForeColor = System.Drawing.Color.DimGray;
            // 
            // radLabel40
            // 
            this.radLabel40.Location = new System.Drawing.Point(190, 34);
            this.radLabel40.Name = "radLabel40";
            this.radLabel40.Size = new System.Drawing.Size(640, 18);
            this.radLabel40.TabIndex = 4;
            this.radLabel40.Text = "OFF : DirectShow 로 녹화합니다. ('x264vfw - H.264/MPEG-4 AVC codec' 코덱 필요)";
            this.radLabel40.ForeColor = System.Drawing.Color.DimGray;
            // 
            // radGroupBox4
            // 
            this.radGroupBox4.Controls.Add(this.resolutionDropDownList);
            this.radGroupBox4.Controls.Add(this.resolutionLabel);
            this.radGroupBox4.Controls.Add(this.audioSettingBtn);
            this.radGroupBox4.Controls.Add(this.audioCBox);
            this.radGroupBox4.Controls.Add(this.audioLabel);
            this.radGroupBox4.Controls.Add(this.codecSettingBtn);
            this.radGroupBox4.Controls.Add(this.codecCBox);
            this.radGroupBox4.Controls.Add(this.codecLabel);
            this.radGroupBox4.Controls.Add(this.cameraCBox);
            this.radGroupBox4.Controls.Add(this.cameraLabel);
            this.radGroupBox4.Location = new System.Drawing.Point(10, 84);
            this.radGroupBox4.Name = "radGroupBox4";
            this.radGroupBox4.Size = new System.Drawing.Size(859, 180);
            this.radGroupBox4.TabIndex = 5;
            this.radGroupBox4.Text = "카메라 장치";
            // 
            // cameraLabel
            // 
            this.cameraLabel.Location = new System.Drawing.Point(15, 33);
            this.cameraLabel.Name = "cameraLabel";
            this.cameraLabel.Size = new System.Drawing.Size(80, 18);
            this.cameraLabel.TabIndex = 6;
            this.cameraLabel.Text = "카메라";
            // 
            // cameraCBox
            // 
            this.cameraCBox.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
            radListDataItem4.Text = "";
            this.cameraCBox.Items.Add(radListDataItem4);
            this.cameraCBox.Location = new System.Drawing.Point(105, 30);
            this.cameraCBox.Name = "cameraCBox";
            this.cameraCBox.Size = new System.Drawing.Size(565, 24);
            this.cameraCBox.TabIndex = 7;
            this.cameraCBox.SelectedIndexChanged += new Telerik.WinControls.UI.Data.PositionChangedEventHandler(this.cameraCBox_SelectedIndexChanged);
            // 
            // codecLabel
            // 
            this.codecLabel.Location = new System.Drawing.Point(15, 69);
            this.codecLabel.Name = "codecLabel";
            this.codecLabel.Size = new System.Drawing.Size(80, 18);
            this.codecLabel.TabIndex = 8;
            this.codecLabel.Text = "코덱";
            // 
            // codecCBox
            // 
            this.codecCBox.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
            radListDataItem5.Text = "";
            this.codecCBox.Items.Add(radListDataItem5);
            this.codecCBox.Location = new System.Drawing.Point(105, 66);
            this.codecCBox.Name = "codecCBox";
            this.codecCBox.Size = new System.Drawing.Size(565, 24);
            this.codecCBox.TabIndex = 9;
            this.codecCBox.SelectedIndexChanged += new Telerik.WinControls.UI.Data.PositionChangedEventHandler(this.codecCBox_SelectedIndexChanged);
            // 
            // codecSettingBtn
            // 
            this.codecSettingBtn.Image = global::IxnoRia.Properties.Resources.settings_18x18;
            this.codecSettingBtn.Location = new System.Drawing.Point(690, 63);
            this.codecSettingBtn.Name = "codecSettingBtn";
            this.codecSettingBtn.Size = new System.Drawing.Size(150, 28);
            this.codecSettingBtn.TabIndex = 10;
            this.codecSettingBtn.Text = "코덱 설정";
            this.codecSettingBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.codecSettingBtn.Click += new System.EventHandler(this.codecSettingBtn_Click);
            // 
            // audioLabel
            // 
            this.audioLabel.Location = new System.Drawing.Point(15, 105);
            this.audioLabel.Name = "audioLabel";
            this.audioLabel.Size = new System.Drawing.Size(80, 18);
            this.audioLabel.TabIndex = 11;
            this.audioLabel.Text = "오디오";
            // 
            // audioCBox
            // 
            this.audioCBox.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
            radListDataItem6.Text = "";
            this.audioCBox.Items.Add(radListDataItem6);
            this.audioCBox.Location = new System.Drawing.Point(105, 102);
            this.audioCBox.Name = "audioCBox";
            this.audioCBox.Size = new System.Drawing.Size(565, 24);
            this.audioCBox.TabIndex = 12;
            this.audioCBox.SelectedIndexChanged += new Telerik.WinControls.UI.Data.PositionChangedEventHandler(this.audioCBox_SelectedIndexChanged);
            // 
            // audioSettingBtn
            // 
            this.audioSettingBtn.Image = global::IxnoRia.Properties.Resources.speaker_on_20x20;
            this.audioSettingBtn.Location = new System.Drawing.Point(690, 99);
            this.audioSettingBtn.Name = "audioSettingBtn";
            this.audioSettingBtn.Size = new System.Drawing.Size(150, 28);
            this.audioSettingBtn.TabIndex = 13;
            this.audioSettingBtn.Text = "오디오 설정";
            this.audioSettingBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.audioSettingBtn.Click += new System.EventHandler(this.audioSettingBtn_Click);
            // 
            // resolutionLabel
            // 
            this.resolutionLabel.Location = new System.Drawing.Point(15, 141);
            this.resolutionLabel.Name = "resolutionLabel";
            this.resolutionLabel.Size = new System.Drawing.Size(80, 18);
            this.resolutionLabel.TabIndex = 14;
            this.resolutionLabel.Text = "해상도";
            // 
            // resolutionDropDownList
            // 
            this.resolutionDropDownList.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
            radListDataItem7.Text = "";
            this.resolutionDropDownList.Items.Add(radListDataItem7);
            this.resolutionDropDownList.Location = new System.Drawing.Point(105, 138);
            this.resolutionDropDownList.Name = "resolutionDropDownList";
            this.resolutionDropDownList.Size = new System.Drawing.Size(565, 24);
            this.resolutionDropDownList.TabIndex = 15;
            // 
            // cameraTestBtn
            // 
            this.cameraTestBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cameraTestBtn.Image = global::IxnoRia.Properties.Resources.camera2_18x18;
            this.cameraTestBtn.Location = new System.Drawing.Point(619, 533);
            this.cameraTestBtn.Name = "cameraTestBtn";
            this.cameraTestBtn.Size = new System.Drawing.Size(120, 30);
            this.cameraTestBtn.TabIndex = 16;
            this.cameraTestBtn.Text = "카메라 테스트";
            this.cameraTestBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.cameraTestBtn.Click += new System.EventHandler(this.cameraTestBtn_Click);
            // 
            // cameraSaveBtn
            // 
            this.cameraSaveBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cameraSaveBtn.Image = global::IxnoRia.Properties.Resources.save_18x18;
            this.cameraSaveBtn.Location = new System.Drawing.Point(749, 533);
            this.cameraSaveBtn.Name = "cameraSaveBtn";
            this.cameraSaveBtn.Size = new System.Drawing.Size(120, 30);
            this.cameraSaveBtn.TabIndex = 17;
            this.cameraSaveBtn.Text = "저장";
            this.cameraSaveBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.cameraSaveBtn.Click += new System.EventHandler(this.cameraSaveBtn_Click);
            // 
            // barcodePageViewPage
            // 
            this.barcodePageViewPage.Controls.Add(this.saveBarcodeScannerButton);
            this.barcodePageViewPage.Controls.Add(this.radGroupBox13);
            this.barcodePageViewPage.Location = new System.Drawing.Point(10, 37);
            this.barcodePageViewPage.Name = "barcodePageViewPage";
            this.barcodePageViewPage.Size = new System.Drawing.Size(879, 575);
            this.barcodePageViewPage.Text = "바코드 스캐너";
            // 
            // radGroupBox13
            // 
            this.radGroupBox13.Controls.Add(this.scannerStatusLabel);
            this.radGroupBox13.Controls.Add(this.handFreeScannerDropDownList);
            this.radGroupBox13.Controls.Add(this.radLabel13);
            this.radGroupBox13.Controls.Add(this.handHeldScannerDropDownList);
            this.radGroupBox13.Controls.Add(this.radLabel12);
            this.radGroupBox13.Controls.Add(this.useOneBarcodeScannerCheckBox);
            this.radGroupBox13.Controls.Add(this.barcodeScannerModeDropDownList);
            this.radGroupBox13.Controls.Add(this.radLabel11);
            this.radGroupBox13.Location = new System.Drawing.Point(10, 10);
            this.radGroupBox13.Name = "radGroupBox13";
            this.radGroupBox13.Size = new System.Drawing.Size(859, 190);
            this.radGroupBox13.TabIndex = 0;
            this.radGroupBox13.Text = "바코드 스캐너";
            // 
            // radLabel11
            // 
            this.radLabel11.Location = new System.Drawing.Point(15, 33);
            this.radLabel11.Name = "radLabel11";
            this.radLabel11.Size = new System.Drawing.Size(100, 18);
            this.radLabel11.TabIndex = 1;
            this.radLabel11.Text = "스캐너 모드";
            // 
            // barcodeScannerModeDropDownList
            // 
            this.barcodeScannerModeDropDownList.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
            radListDataItem1.Text = "HID (키보드 입력)";
            radListDataItem2.Text = "SERIAL (COM 포트)";
            radListDataItem3.Text = "SNAPI (Zebra 스캐너)";
            this.barcodeScannerModeDropDownList.Items.Add(radListDataItem1);
            this.barcodeScannerModeDropDownList.Items.Add(radListDataItem2);
            this.barcodeScannerModeDropDownList.Items.Add(radListDataItem3);
            this.barcodeScannerModeDropDownList.Location = new System.Drawing.Point(130, 30);
            this.barcodeScannerModeDropDownList.Name = "barcodeScannerModeDropDownList";
            this.barcodeScannerModeDropDownList.Size = new System.Drawing.Size(300, 24);
            this.barcodeScannerModeDropDownList.TabIndex = 2;
            this.barcodeScannerModeDropDownList.SelectedIndexChanged += new Telerik.WinControls.UI.Data.PositionChangedEventHandler(this.barcodeScannerModeDropDownList_SelectedIndexChanged);
            // 
            // useOneBarcodeScannerCheckBox
            // 
            this.useOneBarcodeScannerCheckBox.Location = new System.Drawing.Point(455, 32);
            this.useOneBarcodeScannerCheckBox.Name = "useOneBarcodeScannerCheckBox";
            this.useOneBarcodeScannerCheckBox.Size = new System.Drawing.Size(380, 20);
            this.useOneBarcodeScannerCheckBox.TabIndex = 3;
            this.useOneBarcodeScannerCheckBox.Text = "바코드 스캐너 1대만 사용 (상품/송장 겸용)";
            this.useOneBarcodeScannerCheckBox.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.useOneBarcodeScannerCheckBox_ToggleStateChanged);
            // 
            // radLabel12
            // 
            this.radLabel12.Location = new System.Drawing.Point(15, 69);
            this.radLabel12.Name = "radLabel12";
            this.radLabel12.Size = new System.Drawing.Size(100, 18);
            this.radLabel12.TabIndex = 4;
            this.radLabel12.Text = "상품용 스캐너";
            // 
            // handHeldScannerDropDownList
            // 
            this.handHeldScannerDropDownList.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
            this.handHeldScannerDropDownList.Location = new System.Drawing.Point(130, 66);
            this.handHeldScannerDropDownList.Name = "handHeldScannerDropDownList";
            this.handHeldScannerDropDownList.Size = new System.Drawing.Size(705, 24);
            this.handHeldScannerDropDownList.TabIndex = 5;
            // 
            // radLabel13
            // 
            this.radLabel13.Location = new System.Drawing.Point(15, 105);
            this.radLabel13.Name = "radLabel13";
            this.radLabel13.Size = new System.Drawing.Size(100, 18);
            this.radLabel13.TabIndex = 6;
            this.radLabel13.Text = "송장용 스캐너";
            // 
            // handFreeScannerDropDownList
            // 
            this.handFreeScannerDropDownList.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
            this.handFreeScannerDropDownList.Location = new System.Drawing.Point(130, 102);
            this.handFreeScannerDropDownList.Name = "handFreeScannerDropDownList";
            this.handFreeScannerDropDownList.Size = new System.Drawing.Size(705, 24);
            this.handFreeScannerDropDownList.TabIndex = 7;
            // 
            // scannerStatusLabel
            // 
            this.scannerStatusLabel.Location = new System.Drawing.Point(15, 142);
            this.scannerStatusLabel.Name = "scannerStatusLabel";
            this.scannerStatusLabel.Size = new System.Drawing.Size(820, 36);
            this.scannerStatusLabel.TabIndex = 8;
            this.scannerStatusLabel.Text = "";
            this.scannerStatusLabel.AutoSize = false;
            this.scannerStatusLabel.ForeColor = System.Drawing.Color.DimGray;
            // 
            // saveBarcodeScannerButton
            // 
            this.saveBarcodeScannerButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.saveBarcodeScannerButton.Image = global::IxnoRia.Properties.Resources.save_18x18;
            this.saveBarcodeScannerButton.Location = new System.Drawing.Point(749, 533);
            this.saveBarcodeScannerButton.Name = "saveBarcodeScannerButton";
            this.saveBarcodeScannerButton.Size = new System.Drawing.Size(120, 30);
            this.saveBarcodeScannerButton.TabIndex = 9;
            this.saveBarcodeScannerButton.Text = "저장";
            this.saveBarcodeScannerButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.saveBarcodeScannerButton.Click += new System.EventHandler(this.saveBarcodeScannerButton_Click);
            // 
            // userInfoPageViewPage
            // 
            this.userInfoPageViewPage.Controls.Add(this.saveBtn);
            this.userInfoPageViewPage.Controls.Add(this.radGroupBox11);
            this.userInfoPageViewPage.Controls.Add(this.radGroupBox8);
            this.userInfoPageViewPage.Controls.Add(this.radGroupBox9);
            this.userInfoPageViewPage.Controls.Add(this.radGroupBox7);
            this.userInfoPageViewPage.Location = new System.Drawing.Point(10, 37);
            this.userInfoPageViewPage.Name = "userInfoPageViewPage";
            this.userInfoPageViewPage.Size = new System.Drawing.Size(879, 575);
            this.userInfoPageViewPage.Text = "사용자 정보";
            // 
            // radGroupBox7
            // 
            this.radGroupBox7.Controls.Add(this.changePasswordBtn);
            this.radGroupBox7.Controls.Add(this.userIDTBox);
            this.radGroupBox7.Controls.Add(this.radLabel15);
            this.radGroupBox7.Controls.Add(this.customerIDTBox);
            this.radGroupBox7.Controls.Add(this.radLabel14);
            this.radGroupBox7.Location = new System.Drawing.Point(10, 10);
            this.radGroupBox7.Name = "radGroupBox7";
            this.radGroupBox7.Size = new System.Drawing.Size(280, 135);
            this.radGroupBox7.TabIndex = 0;
            this.radGroupBox7.Text = "계정";
            // 
            // radLabel14
            // 
            this.radLabel14.Location = new System.Drawing.Point(15, 31);
            this.radLabel14.Name = "radLabel14";
            this.radLabel14.Size = new System.Drawing.Size(85, 18);
            this.radLabel14.TabIndex = 1;
            this.radLabel14.Text = "고객 아이디";
            // 
            // customerIDTBox
            // 
            this.customerIDTBox.Location = new System.Drawing.Point(105, 28);
            this.customerIDTBox.Name = "customerIDTBox";
            this.customerIDTBox.ReadOnly = true;
            this.customerIDTBox.Size = new System.Drawing.Size(160, 24);
            this.customerIDTBox.TabIndex = 2;
            // 
            // radLabel15
            // 
            this.radLabel15.Location = new System.Drawing.Point(15, 65);
            this.radLabel15.Name = "radLabel15";
            this.radLabel15.Size = new System.Drawing.Size(85, 18);
            this.radLabel15.TabIndex = 3;
            this.radLabel15.Text = "사용자 아이디";
            // 
            // userIDTBox
            // 
            this.userIDTBox.Location = new System.Drawing.Point(105, 62);
            this.userIDTBox.Name = "userIDTBox";
            this.userIDTBox.ReadOnly = true;
            this.userIDTBox.Size = new System.Drawing.Size(160, 24);
            this.userIDTBox.TabIndex = 4;
            // 
            // changePasswordBtn
            // 
            this.changePasswordBtn.Image = global::IxnoRia.Properties.Resources.edit_user_18x18;
            this.changePasswordBtn.Location = new System.Drawing.Point(105, 96);
            this.changePasswordBtn.Name = "changePasswordBtn";
            this.changePasswordBtn.Size = new System.Drawing.Size(160, 28);
            this.changePasswordBtn.TabIndex = 5;
            this.changePasswordBtn.Text = "비밀번호 변경";
            this.changePasswordBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.changePasswordBtn.Click += new System.EventHandler(this.changePasswordBtn_Click);
            // 
            // radGroupBox9
            // 
            this.radGroupBox9.Controls.Add(this.userEmailTBox);
            this.radGroupBox9.Controls.Add(this.radLabel32);
            this.radGroupBox9.Controls.Add(this.userCellPhoneTBox);
            this.radGroupBox9.Controls.Add(this.radLabel31);
            this.radGroupBox9.Controls.Add(this.userPhoneTBox);
            this.radGroupBox9.Controls.Add(this.radLabel30);
            this.radGroupBox9.Controls.Add(this.userNameTBox);
            this.radGroupBox9.Controls.Add(this.radLabel29);
            this.radGroupBox9.Location = new System.Drawing.Point(10, 155);
            this.radGroupBox9.Name = "radGroupBox9";
            this.radGroupBox9.Size = new System.Drawing.Size(280, 170);
            this.radGroupBox9.TabIndex = 6;
            this.radGroupBox9.Text = "사용자 정보";
            // 
            // radLabel29
            // 
            this.radLabel29.Location = new System.Drawing.Point(15, 31);
            this.radLabel29.Name = "radLabel29";
            this.radLabel29.Size = new System.Drawing.Size(85, 18);
            this.radLabel29.TabIndex = 7;
            this.radLabel29.Text = "이름";
            // 
            // userNameTBox
            // 
            this.userNameTBox.Location = new System.Drawing.Point(105, 28);
            this.userNameTBox.Name = "userNameTBox";
            this.userNameTBox.Size = new System.Drawing.Size(160, 24);
            this.userNameTBox.TabIndex = 8;
            // 
            // radLabel30
            // 
            this.radLabel30.Location = new System.Drawing.Point(15, 65);
            this.radLabel30.Name = "radLabel30";
            this.radLabel30.Size = new System.Drawing.Size(85, 18);
            this.radLabel30.TabIndex = 9;
            this.radLabel30.Text = "전화(유선)";
            // 
            // userPhoneTBox
            // 
            this.userPhoneTBox.Location = new System.Drawing.Point(105, 62);
            this.userPhoneTBox.Name = "userPhoneTBox";
            this.userPhoneTBox.Size = new System.Drawing.Size(160, 24);
            this.userPhoneTBox.TabIndex = 10;
            // 
            // radLabel31
            // 
            this.radLabel31.Location = new System.Drawing.Point(15, 99);
            this.radLabel31.Name = "radLabel31";
            this.radLabel31.Size = new System.Drawing.Size(85, 18);
            this.radLabel31.TabIndex = 11;
            this.radLabel31.Text = "전화(무선)";
            // 
            // userCellPhoneTBox
            // 
            this.userCellPhoneTBox.Location = new System.Drawing.Point(105, 96);
            this.userCellPhoneTBox.Name = "userCellPhoneTBox";
            this.userCellPhoneTBox.Size = new System.Drawing.Size(160, 24);
            this.userCellPhoneTBox.TabIndex = 12;
            // 
            // radLabel32
            // 
            this.radLabel32.Location = new System.Drawing.Point(15, 133);
            this.radLabel32.Name = "radLabel32";
            this.radLabel32.Size = new System.Drawing.Size(85, 18);
            this.radLabel32.TabIndex = 13;
            this.radLabel32.Text = "이메일";
            // 
            // userEmailTBox
            // 
            this.userEmailTBox.Location = new System.Drawing.Point(105, 130);
            this.userEmailTBox.Name = "userEmailTBox";
            this.userEmailTBox.Size = new System.Drawing.Size(160, 24);
            this.userEmailTBox.TabIndex = 14;
            // 
            // radGroupBox8
            // 
            this.radGroupBox8.Controls.Add(this.taxAdminEmailTBox);
            this.radGroupBox8.Controls.Add(this.radLabel28);
            this.radGroupBox8.Controls.Add(this.taxAdminPhoneTBox);
            this.radGroupBox8.Controls.Add(this.radLabel27);
            this.radGroupBox8.Controls.Add(this.taxAdminNameTBox);
            this.radGroupBox8.Controls.Add(this.radLabel26);
            this.radGroupBox8.Controls.Add(this.companyBizType2TBox);
            this.radGroupBox8.Controls.Add(this.radLabel25);
            this.radGroupBox8.Controls.Add(this.companyBizType1TBox);
            this.radGroupBox8.Controls.Add(this.radLabel24);
            this.radGroupBox8.Controls.Add(this.companyFaxTBox);
            this.radGroupBox8.Controls.Add(this.radLabel23);
            this.radGroupBox8.Controls.Add(this.companyPhoneTBox);
            this.radGroupBox8.Controls.Add(this.radLabel22);
            this.radGroupBox8.Controls.Add(this.addressTBox);
            this.radGroupBox8.Controls.Add(this.radLabel21);
            this.radGroupBox8.Controls.Add(this.zipcodeBTBox);
            this.radGroupBox8.Controls.Add(this.radLabel20);
            this.radGroupBox8.Controls.Add(this.chairmanNameTBox);
            this.radGroupBox8.Controls.Add(this.radLabel19);
            this.radGroupBox8.Controls.Add(this.companyNameTBox);
            this.radGroupBox8.Controls.Add(this.radLabel18);
            this.radGroupBox8.Controls.Add(this.businessNumberTBox);
            this.radGroupBox8.Controls.Add(this.radLabel17);
            this.radGroupBox8.Location = new System.Drawing.Point(300, 10);
            this.radGroupBox8.Name = "radGroupBox8";
            this.radGroupBox8.Size = new System.Drawing.Size(300, 465);
            this.radGroupBox8.TabIndex = 15;
            this.radGroupBox8.Text = "회사 정보";
            // 
            // radLabel17
            // 
            this.radLabel17.Location = new System.Drawing.Point(12, 31);
            this.radLabel17.Name = "radLabel17";
            this.radLabel17.Size = new System.Drawing.Size(100, 18);
            this.radLabel17.TabIndex = 16;
            this.radLabel17.Text = "사업자번호";
            // 
            // businessNumberTBox
            // 
            this.businessNumberTBox.Location = new System.Drawing.Point(115, 28);
            this.businessNumberTBox.Name = "businessNumberTBox";
            this.businessNumberTBox.Size = new System.Drawing.Size(170, 24);
            this.businessNumberTBox.TabIndex = 17;
            // 
            // radLabel18
            // 
            this.radLabel18.Location = new System.Drawing.Point(12, 67);
            this.radLabel18.Name = "radLabel18";
            this.radLabel18.Size = new System.Drawing.Size(100, 18);
            this.radLabel18.TabIndex = 18;
            this.radLabel18.Text = "상호";
            // 
            // companyNameTBox
            // 
            this.companyNameTBox.Location = new System.Drawing.Point(115, 64);
            this.companyNameTBox.Name = "companyNameTBox";
            this.companyNameTBox.Size = new System.Drawing.Size(170, 24);
            this.companyNameTBox.TabIndex = 19;
            // 
            // radLabel19
            // 
            this.radLabel19.Location = new System.Drawing.Point(12, 103);
            this.radLabel19.Name = "radLabel19";
            this.radLabel19.Size = new System.Drawing.Size(100, 18);
            this.radLabel19.TabIndex = 20;
            this.radLabel19.Text = "대표자";
            // 
            // chairmanNameTBox
            // 
            this.chairmanNameTBox.Location = new System.Drawing.Point(115, 100);
            this.chairmanNameTBox.Name = "chairmanNameTBox";
            this.chairmanNameTBox.Size = new System.Drawing.Size(170, 24);
            this.chairmanNameTBox.TabIndex = 21;
            // 
            // radLabel20
            // 
            this.radLabel20.Location = new System.Drawing.Point(12, 139);
            this.radLabel20.Name = "radLabel20";
            this.radLabel20.Size = new System.Drawing.Size(100, 18);
            this.radLabel20.TabIndex = 22;
            this.radLabel20.Text = "우편번호";
            // 
            // zipcodeBTBox
            // 
            this.zipcodeBTBox.Location = new System.Drawing.Point(115, 136);
            this.zipcodeBTBox.Name = "zipcodeBTBox";
            this.zipcodeBTBox.RightButtonItems.AddRange(new Telerik.WinControls.RadItem[] {
            this.zipcodeButtonElement});
            this.zipcodeBTBox.Size = new System.Drawing.Size(170, 24);
            this.zipcodeBTBox.TabIndex = 23;
            // 
            // radLabel21
            // 
            this.radLabel21.Location = new System.Drawing.Point(12, 175);
            this.radLabel21.Name = "radLabel21";
            this.radLabel21.Size = new System.Drawing.Size(100, 18);
            this.radLabel21.TabIndex = 24;
            this.radLabel21.Text = "주소";
            // 
            // addressTBox
            // 
            this.addressTBox.Location = new System.Drawing.Point(115, 172);
            this.addressTBox.Name = "addressTBox";
            this.addressTBox.Size = new System.Drawing.Size(170, 24);
            this.addressTBox.TabIndex = 25;
            // 
            // radLabel22
            // 
            this.radLabel22.Location = new System.Drawing.Point(12, 211);
            this.radLabel22.Name = "radLabel22";
            this.radLabel22.Size = new System.Drawing.Size(100, 18);
            this.radLabel22.TabIndex = 26;
            this.radLabel22.Text = "전화번호";
            // 
            // companyPhoneTBox
            // 
            this.companyPhoneTBox.Location = new System.Drawing.Point(115, 208);
            this.companyPhoneTBox.Name = "companyPhoneTBox";
            this.companyPhoneTBox.Size = new System.Drawing.Size(170, 24);
            this.companyPhoneTBox.TabIndex = 27;
            // 
            // radLabel23
            // 
            this.radLabel23.Location = new System.Drawing.Point(12, 247);
            this.radLabel23.Name = "radLabel23";
            this.radLabel23.Size = new System.Drawing.Size(100, 18);
            this.radLabel23.TabIndex = 28;
            this.radLabel23.Text = "팩스";
            // 
            // companyFaxTBox
            // 
            this.companyFaxTBox.Location = new System.Drawing.Point(115, 244);
            this.companyFaxTBox.Name = "companyFaxTBox";
            this.companyFaxTBox.Size = new System.Drawing.Size(170, 24);
            this.companyFaxTBox.TabIndex = 29;
            // 
            // radLabel24
            // 
            this.radLabel24.Location = new System.Drawing.Point(12, 283);
            this.radLabel24.Name = "radLabel24";
            this.radLabel24.Size = new System.Drawing.Size(100, 18);
            this.radLabel24.TabIndex = 30;
            this.radLabel24.Text = "업태";
            // 
            // companyBizType1TBox
            // 
            this.companyBizType1TBox.Location = new System.Drawing.Point(115, 280);
            this.companyBizType1TBox.Name = "companyBizType1TBox";
            this.companyBizType1TBox.Size = new System.Drawing.Size(170, 24);
            this.companyBizType1TBox.TabIndex = 31;
            // 
            // radLabel25
            // 
            this.radLabel25.Location = new System.Drawing.Point(12, 319);
            this.radLabel25.Name = "radLabel25";
            this.radLabel25.Size = new System.Drawing.Size(100, 18);
            this.radLabel25.TabIndex = 32;
            this.radLabel25.Text = "종목";
            // 
            // companyBizType2TBox
            // 
            this.companyBizType2TBox.Location = new System.Drawing.Point(115, 316);
            this.companyBizType2TBox.Name = "companyBizType2TBox";
            this.companyBizType2TBox.Size = new System.Drawing.Size(170, 24);
            this.companyBizType2TBox.TabIndex = 33;
            // 
            // radLabel26
            // 
            this.radLabel26.Location = new System.Drawing.Point(12, 355);
            this.radLabel26.Name = "radLabel26";
            this.radLabel26.Size = new System.Drawing.Size(100, 18);
            this.radLabel26.TabIndex = 34;
            this.radLabel26.Text = "계산서 담당자";
            // 
            // taxAdminNameTBox
            // 
            this.taxAdminNameTBox.Location = new System.Drawing.Point(115, 352);
            this.taxAdminNameTBox.Name = "taxAdminNameTBox";
            this.taxAdminNameTBox.Size = new System.Drawing.Size(170, 24);
            this.taxAdminNameTBox.TabIndex = 35;
            // 
            // radLabel27
            // 
            this.radLabel27.Location = new System.Drawing.Point(12, 391);
            this.radLabel27.Name = "radLabel27";
            this.radLabel27.Size = new System.Drawing.Size(100, 18);
            this.radLabel27.TabIndex = 36;
            this.radLabel27.Text = "담당자 전화";
            // 
            // taxAdminPhoneTBox
            // 
            this.taxAdminPhoneTBox.Location = new System.Drawing.Point(115, 388);
            this.taxAdminPhoneTBox.Name = "taxAdminPhoneTBox";
            this.taxAdminPhoneTBox.Size = new System.Drawing.Size(170, 24);
            this.taxAdminPhoneTBox.TabIndex = 37;
            // 
            // radLabel28
            // 
            this.radLabel28.Location = new System.Drawing.Point(12, 427);
            this.radLabel28.Name = "radLabel28";
            this.radLabel28.Size = new System.Drawing.Size(100, 18);
            this.radLabel28.TabIndex = 38;
            this.radLabel28.Text = "담당자 이메일";
            // 
            // taxAdminEmailTBox
            // 
            this.taxAdminEmailTBox.Location = new System.Drawing.Point(115, 424);
            this.taxAdminEmailTBox.Name = "taxAdminEmailTBox";
            this.taxAdminEmailTBox.Size = new System.Drawing.Size(170, 24);
            this.taxAdminEmailTBox.TabIndex = 39;
            // 
            // radGroupBox11
            // 
            this.radGroupBox11.Controls.Add(this.videoServerStorageTBox);
            this.radGroupBox11.Controls.Add(this.radLabel57);
            this.radGroupBox11.Controls.Add(this.useVideoServerTextBox);
            this.radGroupBox11.Controls.Add(this.radLabel56);
            this.radGroupBox11.Controls.Add(this.maxPackingCountTBox);
            this.radGroupBox11.Controls.Add(this.radLabel45);
            this.radGroupBox11.Controls.Add(this.maxUserCountTBox);
            this.radGroupBox11.Controls.Add(this.radLabel44);
            this.radGroupBox11.Controls.Add(this.usePackingVideoTBox);
            this.radGroupBox11.Controls.Add(this.radLabel39);
            this.radGroupBox11.Controls.Add(this.maxOrderCountTBox);
            this.radGroupBox11.Controls.Add(this.radLabel38);
            this.radGroupBox11.Controls.Add(this.maxProductTBox);
            this.radGroupBox11.Controls.Add(this.radLabel37);
            this.radGroupBox11.Controls.Add(this.remainedDayTBox);
            this.radGroupBox11.Controls.Add(this.radLabel35);
            this.radGroupBox11.Controls.Add(this.expiredDateTBox);
            this.radGroupBox11.Controls.Add(this.radLabel34);
            this.radGroupBox11.Controls.Add(this.servicePlanTBox);
            this.radGroupBox11.Controls.Add(this.radLabel33);
            this.radGroupBox11.Location = new System.Drawing.Point(610, 10);
            this.radGroupBox11.Name = "radGroupBox11";
            this.radGroupBox11.Size = new System.Drawing.Size(259, 395);
            this.radGroupBox11.TabIndex = 40;
            this.radGroupBox11.Text = "라이센스";
            // 
            // radLabel33
            // 
            this.radLabel33.Location = new System.Drawing.Point(12, 31);
            this.radLabel33.Name = "radLabel33";
            this.radLabel33.Size = new System.Drawing.Size(100, 18);
            this.radLabel33.TabIndex = 41;
            this.radLabel33.Text = "서비스 플랜";
            // 
            // servicePlanTBox
            // 
            this.servicePlanTBox.Location = new System.Drawing.Point(117, 28);
            this.servicePlanTBox.Name = "servicePlanTBox";
            this.servicePlanTBox.ReadOnly = true;
            this.servicePlanTBox.Size = new System.Drawing.Size(127, 24);
            this.servicePlanTBox.TabIndex = 42;
            // 
            // radLabel34
            // 
            this.radLabel34.Location = new System.Drawing.Point(12, 67);
            this.radLabel34.Name = "radLabel34";
            this.radLabel34.Size = new System.Drawing.Size(100, 18);
            this.radLabel34.TabIndex = 43;
            this.radLabel34.Text = "만료일";
            // 
            // expiredDateTBox
            // 
            this.expiredDateTBox.Location = new System.Drawing.Point(117, 64);
            this.expiredDateTBox.Name = "expiredDateTBox";
            this.expiredDateTBox.ReadOnly = true;
            this.expiredDateTBox.Size = new System.Drawing.Size(127, 24);
            this.expiredDateTBox.TabIndex = 44;
            // 
            // radLabel35
            // 
            this.radLabel35.Location = new System.Drawing.Point(12, 103);
            this.radLabel35.Name = "radLabel35";
            this.radLabel35.Size = new System.Drawing.Size(100, 18);
            this.radLabel35.TabIndex = 45;
            this.radLabel35.Text = "남은 기간(일)";
            // 
            // remainedDayTBox
            // 
            this.remainedDayTBox.Location = new System.Drawing.Point(117, 100);
            this.remainedDayTBox.Name = "remainedDayTBox";
            this.remainedDayTBox.ReadOnly = true;
            this.remainedDayTBox.Size = new System.Drawing.Size(127, 24);
            this.remainedDayTBox.TabIndex = 46;
            // 
            // radLabel37
            // 
            this.radLabel37.Location = new System.Drawing.Point(12, 139);
            this.radLabel37.Name = "radLabel37";
            this.radLabel37.Size = new System.Drawing.Size(100, 18);
            this.radLabel37.TabIndex = 47;
            this.radLabel37.Text = "최대 상품 수";
            // 
            // maxProductTBox
            // 
            this.maxProductTBox.Location = new System.Drawing.Point(117, 136);
            this.maxProductTBox.Name = "maxProductTBox";
            this.maxProductTBox.ReadOnly = true;
            this.maxProductTBox.Size = new System.Drawing.Size(127, 24);
            this.maxProductTBox.TabIndex = 48;
            // 
            // radLabel38
            // 
            this.radLabel38.Location = new System.Drawing.Point(12, 175);
            this.radLabel38.Name = "radLabel38";
            this.radLabel38.Size = new System.Drawing.Size(100, 18);
            this.radLabel38.TabIndex = 49;
            this.radLabel38.Text = "최대 주문 수";
            // 
            // maxOrderCountTBox
            // 
            this.maxOrderCountTBox.Location = new System.Drawing.Point(117, 172);
            this.maxOrderCountTBox.Name = "maxOrderCountTBox";
            this.maxOrderCountTBox.ReadOnly = true;
            this.maxOrderCountTBox.Size = new System.Drawing.Size(127, 24);
            this.maxOrderCountTBox.TabIndex = 50;
            // 
            // radLabel39
            // 
            this.radLabel39.Location = new System.Drawing.Point(12, 211);
            this.radLabel39.Name = "radLabel39";
            this.radLabel39.Size = new System.Drawing.Size(100, 18);
            this.radLabel39.TabIndex = 51;
            this.radLabel39.Text = "포장 동영상";
            // 
            // usePackingVideoTBox
            // 
            this.usePackingVideoTBox.Location = new System.Drawing.Point(117, 208);
            this.usePackingVideoTBox.Name = "usePackingVideoTBox";
            this.usePackingVideoTBox.ReadOnly = true;
            this.usePackingVideoTBox.Size = new System.Drawing.Size(127, 24);
            this.usePackingVideoTBox.TabIndex = 52;
            // 
            // radLabel44
            // 
            this.radLabel44.Location = new System.Drawing.Point(12, 247);
            this.radLabel44.Name = "radLabel44";
            this.radLabel44.Size = new System.Drawing.Size(100, 18);
            this.radLabel44.TabIndex = 53;
            this.radLabel44.Text = "최대 사용자 수";
            // 
            // maxUserCountTBox
            // 
            this.maxUserCountTBox.Location = new System.Drawing.Point(117, 244);
            this.maxUserCountTBox.Name = "maxUserCountTBox";
            this.maxUserCountTBox.ReadOnly = true;
            this.maxUserCountTBox.Size = new System.Drawing.Size(127, 24);
            this.maxUserCountTBox.TabIndex = 54;
            // 
            // radLabel45
            // 
            this.radLabel45.Location = new System.Drawing.Point(12, 283);
            this.radLabel45.Name = "radLabel45";
            this.radLabel45.Size = new System.Drawing.Size(100, 18);
            this.radLabel45.TabIndex = 55;
            this.radLabel45.Text = "최대 동영상 수";
            // 
            // maxPackingCountTBox
            // 
            this.maxPackingCountTBox.Location = new System.Drawing.Point(117, 280);
            this.maxPackingCountTBox.Name = "maxPackingCountTBox";
            this.maxPackingCountTBox.ReadOnly = true;
            this.maxPackingCountTBox.Size = new System.Drawing.Size(127, 24);
            this.maxPackingCountTBox.TabIndex = 56;
            // 
            // radLabel56
            // 
            this.radLabel56.Location = new System.Drawing.Point(12, 319);
            this.radLabel56.Name = "radLabel56";
            this.radLabel56.Size = new System.Drawing.Size(100, 18);
            this.radLabel56.TabIndex = 57;
            this.radLabel56.Text = "동영상 서버";
            // 
            // useVideoServerTextBox
            // 
            this.useVideoServerTextBox.Location = new System.Drawing.Point(117, 316);
            this.useVideoServerTextBox.Name = "useVideoServerTextBox";
            this.useVideoServerTextBox.ReadOnly = true;
            this.useVideoServerTextBox.Size = new System.Drawing.Size(127, 24);
            this.useVideoServerTextBox.TabIndex = 58;
            // 
            // radLabel57
            // 
            this.radLabel57.Location = new System.Drawing.Point(12, 355);
            this.radLabel57.Name = "radLabel57";
            this.radLabel57.Size = new System.Drawing.Size(100, 18);
            this.radLabel57.TabIndex = 59;
            this.radLabel57.Text = "서버 저장 용량";
            // 
            // videoServerStorageTBox
            // 
            this.videoServerStorageTBox.Location = new System.Drawing.Point(117, 352);
            this.videoServerStorageTBox.Name = "videoServerStorageTBox";
            this.videoServerStorageTBox.ReadOnly = true;
            this.videoServerStorageTBox.Size = new System.Drawing.Size(127, 24);
            this.videoServerStorageTBox.TabIndex = 60;
            // 
            // saveBtn
            // 
            this.saveBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.saveBtn.Image = global::IxnoRia.Properties.Resources.save_18x18;
            this.saveBtn.Location = new System.Drawing.Point(749, 533);
            this.saveBtn.Name = "saveBtn";
            this.saveBtn.Size = new System.Drawing.Size(120, 30);
            this.saveBtn.TabIndex = 61;
            this.saveBtn.Text = "저장";
            this.saveBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.saveBtn.Click += new System.EventHandler(this.saveBtn_Click);
            // 
            // printerPageViewPage
            // 
            this.printerPageViewPage.Controls.Add(this.savePrinterButton);
            this.printerPageViewPage.Controls.Add(this.radGroupBox2);
            this.printerPageViewPage.Location = new System.Drawing.Point(10, 37);
            this.printerPageViewPage.Name = "printerPageViewPage";
            this.printerPageViewPage.Size = new System.Drawing.Size(879, 575);
            this.printerPageViewPage.Text = "프린터";
            // 
            // radGroupBox2
            // 
            this.radGroupBox2.Controls.Add(this.printerLabel);
            this.radGroupBox2.Controls.Add(this.paperDropDownList);
            this.radGroupBox2.Controls.Add(this.radLabel4);
            this.radGroupBox2.Controls.Add(this.printerDropDownList);
            this.radGroupBox2.Controls.Add(this.radLabel3);
            this.radGroupBox2.Location = new System.Drawing.Point(10, 10);
            this.radGroupBox2.Name = "radGroupBox2";
            this.radGroupBox2.Size = new System.Drawing.Size(859, 150);
            this.radGroupBox2.TabIndex = 0;
            this.radGroupBox2.Text = "바코드 프린터";
            // 
            // radLabel3
            // 
            this.radLabel3.Location = new System.Drawing.Point(15, 33);
            this.radLabel3.Name = "radLabel3";
            this.radLabel3.Size = new System.Drawing.Size(80, 18);
            this.radLabel3.TabIndex = 1;
            this.radLabel3.Text = "프린터";
            // 
            // printerDropDownList
            // 
            this.printerDropDownList.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
            this.printerDropDownList.Location = new System.Drawing.Point(105, 30);
            this.printerDropDownList.Name = "printerDropDownList";
            this.printerDropDownList.Size = new System.Drawing.Size(500, 24);
            this.printerDropDownList.TabIndex = 2;
            // 
            // radLabel4
            // 
            this.radLabel4.Location = new System.Drawing.Point(15, 69);
            this.radLabel4.Name = "radLabel4";
            this.radLabel4.Size = new System.Drawing.Size(80, 18);
            this.radLabel4.TabIndex = 3;
            this.radLabel4.Text = "용지";
            // 
            // paperDropDownList
            // 
            this.paperDropDownList.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
            this.paperDropDownList.Location = new System.Drawing.Point(105, 66);
            this.paperDropDownList.Name = "paperDropDownList";
            this.paperDropDownList.Size = new System.Drawing.Size(500, 24);
            this.paperDropDownList.TabIndex = 4;
            // 
            // printerLabel
            // 
            this.printerLabel.Location = new System.Drawing.Point(15, 110);
            this.printerLabel.Name = "printerLabel";
            this.printerLabel.Size = new System.Drawing.Size(600, 18);
            this.printerLabel.TabIndex = 5;
            this.printerLabel.Text = "※ 바코드 라벨을 출력할 프린터와 용지를 선택합니다.";
            this.printerLabel.ForeColor = System.Drawing.Color.DimGray;
            // 
            // savePrinterButton
            // 
            this.savePrinterButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.savePrinterButton.Image = global::IxnoRia.Properties.Resources.save_18x18;
            this.savePrinterButton.Location = new System.Drawing.Point(749, 533);
            this.savePrinterButton.Name = "savePrinterButton";
            this.savePrinterButton.Size = new System.Drawing.Size(120, 30);
            this.savePrinterButton.TabIndex = 6;
            this.savePrinterButton.Text = "저장";
            this.savePrinterButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.savePrinterButton.Click += new System.EventHandler(this.savePrinterButton_Click);
            // 
            // additionalUsersPageViewPageViewPage
            // 
            this.additionalUsersPageViewPageViewPage.Controls.Add(this.additionalUsersPageView);
            this.additionalUsersPageViewPageViewPage.Location = new System.Drawing.Point(10, 37);
            this.additionalUsersPageViewPageViewPage.Name = "additionalUsersPageViewPageViewPage";
            this.additionalUsersPageViewPageViewPage.Size = new System.Drawing.Size(879, 575);
            this.additionalUsersPageViewPageViewPage.Text = "추가 사용자";
            // 
            // additionalUsersPageView
            // 
            this.additionalUsersPageView.Controls.Add(this.additionalUsersPageViewPage);
            this.additionalUsersPageView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.additionalUsersPageView.Location = new System.Drawing.Point(0, 0);
            this.additionalUsersPageView.Name = "additionalUsersPageView";
            this.additionalUsersPageView.SelectedPage = this.additionalUsersPageViewPage;
            this.additionalUsersPageView.Size = new System.Drawing.Size(879, 575);
            this.additionalUsersPageView.TabIndex = 0;
            // 
            // additionalUsersPageViewPage
            // 
            this.additionalUsersPageViewPage.Controls.Add(this.additionalUserGridView);
            this.additionalUsersPageViewPage.Controls.Add(this.radGroupBox12);
            this.additionalUsersPageViewPage.Location = new System.Drawing.Point(10, 37);
            this.additionalUsersPageViewPage.Name = "additionalUsersPageViewPage";
            this.additionalUsersPageViewPage.Size = new System.Drawing.Size(858, 527);
            this.additionalUsersPageViewPage.Text = "추가 사용자 목록";
            // 
            // radGroupBox12
            // 
            this.radGroupBox12.Controls.Add(this.newAdditionalUserButton);
            this.radGroupBox12.Controls.Add(this.radLabel46);
            this.radGroupBox12.Dock = System.Windows.Forms.DockStyle.Top;
            this.radGroupBox12.Location = new System.Drawing.Point(0, 0);
            this.radGroupBox12.Name = "radGroupBox12";
            this.radGroupBox12.Size = new System.Drawing.Size(858, 60);
            this.radGroupBox12.TabIndex = 0;
            this.radGroupBox12.Text = "추가 사용자";
            // 
            // radLabel46
            // 
            this.radLabel46.Location = new System.Drawing.Point(15, 26);
            this.radLabel46.Name = "radLabel46";
            this.radLabel46.Size = new System.Drawing.Size(640, 18);
            this.radLabel46.TabIndex = 0;
            this.radLabel46.Text = "※ 라이센스의 최대 사용자 수에서 마스터 계정을 뺀 수만큼 추가할 수 있습니다. (더블클릭 : 사용자 수정)";
            this.radLabel46.ForeColor = System.Drawing.Color.DimGray;
            // 
            // newAdditionalUserButton
            // 
            this.newAdditionalUserButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.newAdditionalUserButton.Image = global::IxnoRia.Properties.Resources.users_20x20;
            this.newAdditionalUserButton.Location = new System.Drawing.Point(713, 20);
            this.newAdditionalUserButton.Name = "newAdditionalUserButton";
            this.newAdditionalUserButton.Size = new System.Drawing.Size(130, 30);
            this.newAdditionalUserButton.TabIndex = 1;
            this.newAdditionalUserButton.Text = "사용자 추가";
            this.newAdditionalUserButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.newAdditionalUserButton.Click += new System.EventHandler(this.newAdditionalUserButton_Click);
            // 
            // additionalUserGridView
            // 
            this.additionalUserGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.additionalUserGridView.Location = new System.Drawing.Point(0, 60);
            this.additionalUserGridView.Name = "additionalUserGridView";
            this.additionalUserGridView.Size = new System.Drawing.Size(858, 467);
            this.additionalUserGridView.TabIndex = 1;
            this.additionalUserGridView.ContextMenuOpening += new Telerik.WinControls.UI.ContextMenuOpeningEventHandler(this.additionalUserGridView_ContextMenuOpening);
            this.additionalUserGridView.ViewCellFormatting += new Telerik.WinControls.UI.CellFormattingEventHandler(this.additionalUserGridView_ViewCellFormatting);
            this.additionalUserGridView.DoubleClick += new System.EventHandler(this.additionalUserGridView_DoubleClick);
            // 
            // databasePageViewPage
            // 
            this.databasePageViewPage.Controls.Add(this.databaseSaveBtn);
            this.databasePageViewPage.Controls.Add(this.databaseTestBtn);
            this.databasePageViewPage.Controls.Add(this.radGroupBox3);
            this.databasePageViewPage.Location = new System.Drawing.Point(10, 37);
            this.databasePageViewPage.Name = "databasePageViewPage";
            this.databasePageViewPage.Size = new System.Drawing.Size(879, 575);
            this.databasePageViewPage.Text = "데이터베이스";
            // 
            // radGroupBox3
            // 
            this.radGroupBox3.Controls.Add(this.databasePasswordTBox);
            this.radGroupBox3.Controls.Add(this.radLabel10);
            this.radGroupBox3.Controls.Add(this.databaseIdTBox);
            this.radGroupBox3.Controls.Add(this.radLabel9);
            this.radGroupBox3.Controls.Add(this.databaseTBox);
            this.radGroupBox3.Controls.Add(this.radLabel8);
            this.radGroupBox3.Controls.Add(this.databasePortTBox);
            this.radGroupBox3.Controls.Add(this.radLabel7);
            this.radGroupBox3.Controls.Add(this.databaseServerTBox);
            this.radGroupBox3.Controls.Add(this.radLabel6);
            this.radGroupBox3.Location = new System.Drawing.Point(10, 10);
            this.radGroupBox3.Name = "radGroupBox3";
            this.radGroupBox3.Size = new System.Drawing.Size(425, 205);
            this.radGroupBox3.TabIndex = 0;
            this.radGroupBox3.Text = "데이터베이스 접속 정보";
            // 
            // radLabel6
            // 
            this.radLabel6.Location = new System.Drawing.Point(15, 33);
            this.radLabel6.Name = "radLabel6";
            this.radLabel6.Size = new System.Drawing.Size(95, 18);
            this.radLabel6.TabIndex = 1;
            this.radLabel6.Text = "서버";
            // 
            // databaseServerTBox
            // 
            this.databaseServerTBox.Location = new System.Drawing.Point(120, 30);
            this.databaseServerTBox.Name = "databaseServerTBox";
            this.databaseServerTBox.Size = new System.Drawing.Size(285, 24);
            this.databaseServerTBox.TabIndex = 2;
            // 
            // radLabel7
            // 
            this.radLabel7.Location = new System.Drawing.Point(15, 67);
            this.radLabel7.Name = "radLabel7";
            this.radLabel7.Size = new System.Drawing.Size(95, 18);
            this.radLabel7.TabIndex = 3;
            this.radLabel7.Text = "포트";
            // 
            // databasePortTBox
            // 
            this.databasePortTBox.Location = new System.Drawing.Point(120, 64);
            this.databasePortTBox.Name = "databasePortTBox";
            this.databasePortTBox.Size = new System.Drawing.Size(285, 24);
            this.databasePortTBox.TabIndex = 4;
            // 
            // radLabel8
            // 
            this.radLabel8.Location = new System.Drawing.Point(15, 101);
            this.radLabel8.Name = "radLabel8";
            this.radLabel8.Size = new System.Drawing.Size(95, 18);
            this.radLabel8.TabIndex = 5;
            this.radLabel8.Text = "데이터베이스";
            // 
            // databaseTBox
            // 
            this.databaseTBox.Location = new System.Drawing.Point(120, 98);
            this.databaseTBox.Name = "databaseTBox";
            this.databaseTBox.Size = new System.Drawing.Size(285, 24);
            this.databaseTBox.TabIndex = 6;
            // 
            // radLabel9
            // 
            this.radLabel9.Location = new System.Drawing.Point(15, 135);
            this.radLabel9.Name = "radLabel9";
            this.radLabel9.Size = new System.Drawing.Size(95, 18);
            this.radLabel9.TabIndex = 7;
            this.radLabel9.Text = "아이디";
            // 
            // databaseIdTBox
            // 
            this.databaseIdTBox.Location = new System.Drawing.Point(120, 132);
            this.databaseIdTBox.Name = "databaseIdTBox";
            this.databaseIdTBox.Size = new System.Drawing.Size(285, 24);
            this.databaseIdTBox.TabIndex = 8;
            // 
            // radLabel10
            // 
            this.radLabel10.Location = new System.Drawing.Point(15, 169);
            this.radLabel10.Name = "radLabel10";
            this.radLabel10.Size = new System.Drawing.Size(95, 18);
            this.radLabel10.TabIndex = 9;
            this.radLabel10.Text = "패스워드";
            // 
            // databasePasswordTBox
            // 
            this.databasePasswordTBox.Location = new System.Drawing.Point(120, 166);
            this.databasePasswordTBox.Name = "databasePasswordTBox";
            this.databasePasswordTBox.Size = new System.Drawing.Size(285, 24);
            this.databasePasswordTBox.TabIndex = 10;
            this.databasePasswordTBox.PasswordChar = '●';
            // 
            // databaseTestBtn
            // 
            this.databaseTestBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.databaseTestBtn.Image = global::IxnoRia.Properties.Resources.sql_20x20;
            this.databaseTestBtn.Location = new System.Drawing.Point(619, 533);
            this.databaseTestBtn.Name = "databaseTestBtn";
            this.databaseTestBtn.Size = new System.Drawing.Size(120, 30);
            this.databaseTestBtn.TabIndex = 11;
            this.databaseTestBtn.Text = "접속 테스트";
            this.databaseTestBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.databaseTestBtn.Click += new System.EventHandler(this.databaseTestBtn_Click);
            // 
            // databaseSaveBtn
            // 
            this.databaseSaveBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.databaseSaveBtn.Image = global::IxnoRia.Properties.Resources.save_18x18;
            this.databaseSaveBtn.Location = new System.Drawing.Point(749, 533);
            this.databaseSaveBtn.Name = "databaseSaveBtn";
            this.databaseSaveBtn.Size = new System.Drawing.Size(120, 30);
            this.databaseSaveBtn.TabIndex = 12;
            this.databaseSaveBtn.Text = "저장";
            this.databaseSaveBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.databaseSaveBtn.Click += new System.EventHandler(this.databaseSaveBtn_Click);
            // 
            // radStatusStrip1
            // 
            this.radStatusStrip1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.radStatusStrip1.Items.AddRange(new Telerik.WinControls.RadItem[] {
            this.statusText,
            this.additionalUserSeparator,
            this.additionalUserLabelElement,
            this.commandBarSeparator1,
            this.helpButtonElement});
            this.radStatusStrip1.Location = new System.Drawing.Point(0, 624);
            this.radStatusStrip1.Name = "radStatusStrip1";
            this.radStatusStrip1.Size = new System.Drawing.Size(900, 26);
            this.radStatusStrip1.TabIndex = 1;
            // 
            // statusText
            // 
            this.statusText.Name = "statusText";
            this.radStatusStrip1.SetSpring(this.statusText, true);
            this.statusText.Text = "";
            this.statusText.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.statusText.TextWrap = true;
            // 
            // additionalUserSeparator
            // 
            this.additionalUserSeparator.Name = "additionalUserSeparator";
            this.radStatusStrip1.SetSpring(this.additionalUserSeparator, false);
            this.additionalUserSeparator.Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
            this.additionalUserSeparator.VisibleInOverflowMenu = false;
            // 
            // additionalUserLabelElement
            // 
            this.additionalUserLabelElement.Image = global::IxnoRia.Properties.Resources.users_20x20;
            this.additionalUserLabelElement.Name = "additionalUserLabelElement";
            this.radStatusStrip1.SetSpring(this.additionalUserLabelElement, false);
            this.additionalUserLabelElement.Text = " 추가사용자수: 0/0";
            this.additionalUserLabelElement.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.additionalUserLabelElement.TextWrap = true;
            this.additionalUserLabelElement.Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
            // 
            // commandBarSeparator1
            // 
            this.commandBarSeparator1.Name = "commandBarSeparator1";
            this.radStatusStrip1.SetSpring(this.commandBarSeparator1, false);
            this.commandBarSeparator1.VisibleInOverflowMenu = false;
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
            // zipcodeButtonElement
            // 
            this.zipcodeButtonElement.DisplayStyle = Telerik.WinControls.DisplayStyle.Image;
            this.zipcodeButtonElement.Image = global::IxnoRia.Properties.Resources.search_20x20;
            this.zipcodeButtonElement.Name = "zipcodeButtonElement";
            this.zipcodeButtonElement.ToolTipText = "우편번호 검색";
            this.zipcodeButtonElement.Click += new System.EventHandler(this.zipcodeButtonElement_Click);
            // 
            // GeneralSettingForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(900, 650);
            this.Controls.Add(this.generalSettingPageView);
            this.Controls.Add(this.radStatusStrip1);
            this.Font = new System.Drawing.Font("맑은 고딕", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.Name = "GeneralSettingForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "환경 설정";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.GeneralSettingForm_FormClosing);
            this.Load += new System.EventHandler(this.GeneralSettingForm_Load);
            this.Shown += new System.EventHandler(this.GeneralSettingForm_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.generalSettingPageView)).EndInit();
            this.generalSettingPageView.ResumeLayout(false);
            this.generalPageViewPage.ResumeLayout(false);
            this.generalPageViewPage.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radGroupBox14)).EndInit();
            this.radGroupBox14.ResumeLayout(false);
            this.radGroupBox14.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.enableWMSCheckBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.wmsCodeTextBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.useDatabaseCheckBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.useFinishWhenCheckAllCheckBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radGroupBox10)).EndInit();
            this.radGroupBox10.ResumeLayout(false);
            this.radGroupBox10.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.useProductDBCBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.changeProductNameCBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radGroupBox15)).EndInit();
            this.radGroupBox15.ResumeLayout(false);
            this.radGroupBox15.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.defaultSreenCheckBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.recordingFormOpenCheckBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.autoCloseCheckBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.autoCloseSpinEditor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radGroupBox1)).EndInit();
            this.radGroupBox1.ResumeLayout(false);
            this.radGroupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.orderFileBrowserEditor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.exportFileBrowseEditor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radGroupBox5)).EndInit();
            this.radGroupBox5.ResumeLayout(false);
            this.radGroupBox5.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel41)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.saveFolderBrowseEditor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel55)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.playerBrowseEditor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.useVideoSync)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel42)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.syncFolderBrowseEditor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radGroupBox6)).EndInit();
            this.radGroupBox6.ResumeLayout(false);
            this.radGroupBox6.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.useAutoDelete)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.deleteDaysBeforeSpinEditor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.deleteDaysBeforeLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.backupButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.generalSaveBtn)).EndInit();
            this.general2PageViewPage.ResumeLayout(false);
            this.general2PageViewPage.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radGroupBox16)).EndInit();
            this.radGroupBox16.ResumeLayout(false);
            this.radGroupBox16.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.recordingTimeoutCheckBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.recordingTimeoutSpinEditor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel43)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.general2SaveButton)).EndInit();
            this.cameraPageViewPage.ResumeLayout(false);
            this.cameraPageViewPage.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radPanel1)).EndInit();
            this.radPanel1.ResumeLayout(false);
            this.radPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel16)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fastRecordingToggleSwitch)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel36)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel40)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radGroupBox4)).EndInit();
            this.radGroupBox4.ResumeLayout(false);
            this.radGroupBox4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cameraLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cameraCBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.codecLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.codecCBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.codecSettingBtn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.audioLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.audioCBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.audioSettingBtn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.resolutionLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.resolutionDropDownList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cameraTestBtn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cameraSaveBtn)).EndInit();
            this.barcodePageViewPage.ResumeLayout(false);
            this.barcodePageViewPage.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radGroupBox13)).EndInit();
            this.radGroupBox13.ResumeLayout(false);
            this.radGroupBox13.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barcodeScannerModeDropDownList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.useOneBarcodeScannerCheckBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.handHeldScannerDropDownList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel13)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.handFreeScannerDropDownList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.scannerStatusLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.saveBarcodeScannerButton)).EndInit();
            this.userInfoPageViewPage.ResumeLayout(false);
            this.userInfoPageViewPage.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radGroupBox7)).EndInit();
            this.radGroupBox7.ResumeLayout(false);
            this.radGroupBox7.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel14)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.customerIDTBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel15)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.userIDTBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.changePasswordBtn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radGroupBox9)).EndInit();
            this.radGroupBox9.ResumeLayout(false);
            this.radGroupBox9.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel29)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.userNameTBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel30)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.userPhoneTBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel31)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.userCellPhoneTBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel32)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.userEmailTBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radGroupBox8)).EndInit();
            this.radGroupBox8.ResumeLayout(false);
            this.radGroupBox8.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel17)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.businessNumberTBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel18)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.companyNameTBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel19)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chairmanNameTBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel20)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.zipcodeBTBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel21)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.addressTBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel22)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.companyPhoneTBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel23)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.companyFaxTBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel24)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.companyBizType1TBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel25)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.companyBizType2TBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel26)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.taxAdminNameTBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel27)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.taxAdminPhoneTBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel28)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.taxAdminEmailTBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radGroupBox11)).EndInit();
            this.radGroupBox11.ResumeLayout(false);
            this.radGroupBox11.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel33)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.servicePlanTBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel34)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.expiredDateTBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel35)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.remainedDayTBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel37)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.maxProductTBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel38)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.maxOrderCountTBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel39)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.usePackingVideoTBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel44)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.maxUserCountTBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel45)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.maxPackingCountTBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel56)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.useVideoServerTextBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel57)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.videoServerStorageTBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.saveBtn)).EndInit();
            this.printerPageViewPage.ResumeLayout(false);
            this.printerPageViewPage.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radGroupBox2)).EndInit();
            this.radGroupBox2.ResumeLayout(false);
            this.radGroupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.printerDropDownList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.paperDropDownList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.printerLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.savePrinterButton)).EndInit();
            this.additionalUsersPageViewPageViewPage.ResumeLayout(false);
            this.additionalUsersPageViewPageViewPage.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.additionalUsersPageView)).EndInit();
            this.additionalUsersPageView.ResumeLayout(false);
            this.additionalUsersPageViewPage.ResumeLayout(false);
            this.additionalUsersPageViewPage.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radGroupBox12)).EndInit();
            this.radGroupBox12.ResumeLayout(false);
            this.radGroupBox12.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel46)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.newAdditionalUserButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.additionalUserGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.additionalUserGridView.MasterTemplate)).EndInit();
            this.databasePageViewPage.ResumeLayout(false);
            this.databasePageViewPage.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radGroupBox3)).EndInit();
            this.radGroupBox3.ResumeLayout(false);
            this.radGroupBox3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.databaseServerTBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.databasePortTBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.databaseTBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.databaseIdTBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.databasePasswordTBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.databaseTestBtn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.databaseSaveBtn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radStatusStrip1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
