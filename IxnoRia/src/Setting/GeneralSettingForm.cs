/*
 * Settings window that copies application, account, camera, barcode-scanner and printer options
 * from GlobalValue and the database into tabbed pages, and writes each page back from its own save
 * button. The constructor builds controls and copies global values into them, Load fills the
 * second general page, the scanner lists and the camera lists, and Shown starts a BackgroundWorker
 * that loads company, user and additional-user data and then sets isFormShown. Saves update
 * GlobalValue, the XML config file and, for account and service data, MySQL tables. The
 * isFormShown and _indexChangedEventAllowed flags keep list rebuilding done by the code from
 * firing the user-change handlers, and FormClosing releases the scanner and capture objects.
 */
using IxnoRia.Camera;
using IxnoRia.Common;
using IxnoRia.DirectShowNetLib;
using IxnoRia.GlobalValues;
using IxnoRia.TelbeMex;
using IxnoRia.ZebraBarcode;
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Management;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;
using Telerik.WinControls;
using Telerik.WinControls.Enumerations;
using Telerik.WinControls.UI;
using Telerik.WinControls.UI.Data;
using VideoRecorder;

namespace IxnoRia.Setting
{
    public partial class GeneralSettingForm : RadForm
    {
        /// <summary>
        /// One logger for this form's type. InitializeCustomComponent casts it to the log4net
        /// hierarchy Logger to set its level to GlobalValue.Logging.LOG_LEVEL, so the Debug lines
        /// below appear only when that level allows them.
        /// </summary>
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// DirectShow-side helper used while fast recording is off. It lists video, codec and audio
        /// devices and resolutions, takes the chosen device, codec and audio as filters, and opens
        /// their option dialogs. It is created in InitializeCustomComponent and disposed and nulled
        /// in FormClosing.
        /// </summary>
        Camera.PreviewCapture_smarttee previewCapture;
        /// <summary>
        /// Backing table for the additional-user grid. InitializeGridView gives it an empty table
        /// with the grid's column names. Each LoadAdditionalUsers call replaces it with the query
        /// result, with passwords decrypted in place. The user-limit checks read its row count.
        /// </summary>
        DataTable additional_user_dt;
        /// <summary>
        /// Built in code, not by the designer. loadBackgroundWorker_Start adds it to the selected
        /// page and centres it, RunWorkerCompleted removes it again, and the database buttons only
        /// toggle its visibility.
        /// </summary>
        private RadWaitingBar radWaitingBar;
        /// <summary>
        /// Decrypts the stored passwords of additional users before they reach the grid and the
        /// edit dialog.
        /// </summary>
        private EncryptDecrypt encryptDecrypt;
        /// <summary>
        /// Created on first use in loadBackgroundWorker_Start and reused after that, so its DoWork
        /// and RunWorkerCompleted handlers are attached only once.
        /// </summary>
        private BackgroundWorker loadBackgroundWorker;

        //폼 초기 실행여부
        bool isFormShown = false;

        //버튼 클릭 가능 여부
        private bool _indexChangedEventAllowed = false;


        /// <summary>
        /// Media Foundation helper used while fast recording is on, for the camera, audio and
        /// resolution lists; FormClosing disposes it.
        /// </summary>
        private VideoRecorder.MediaFoundationNet _mediaFoundationNet = null;

        /// <summary>
        /// Scanner object for the SNAPI scanner mode, created when scanners are listed in that
        /// mode. A mode switch to SNAPI closes it and builds a new one, and FormClosing closes it.
        /// </summary>
        private Barcode barcode_scanner;

        /// <summary>
        /// Designer container that the Dispose override disposes when it is not null.
        /// </summary>
        private IContainer components = null;
        private RadPageView generalSettingPageView;
        private RadPageViewPage generalPageViewPage;
        private RadPageViewPage additionalUsersPageViewPageViewPage;
        private RadGroupBox radGroupBox10;
        private RadCheckBox useProductDBCBox;
        private RadCheckBox changeProductNameCBox;
        private RadGroupBox radGroupBox1;
        private RadBrowseEditor orderFileBrowserEditor;
        private RadLabel radLabel1;
        private RadPageViewPage userInfoPageViewPage;
        private RadButton saveBtn;
        private RadGroupBox radGroupBox11;
        private RadTextBox videoServerStorageTBox;
        private RadLabel radLabel57;
        private RadTextBox useVideoServerTextBox;
        private RadLabel radLabel56;
        private RadTextBox maxPackingCountTBox;
        private RadLabel radLabel45;
        private RadTextBox maxUserCountTBox;
        private RadLabel radLabel44;
        private RadTextBox usePackingVideoTBox;
        private RadLabel radLabel39;
        private RadTextBox maxOrderCountTBox;
        private RadTextBox maxProductTBox;
        private RadTextBox remainedDayTBox;
        private RadTextBox expiredDateTBox;
        private RadTextBox servicePlanTBox;
        private RadLabel radLabel38;
        private RadLabel radLabel37;
        private RadLabel radLabel35;
        private RadLabel radLabel34;
        private RadLabel radLabel33;
        private RadGroupBox radGroupBox9;
        private RadTextBox userNameTBox;
        private RadTextBox userPhoneTBox;
        private RadTextBox userCellPhoneTBox;
        private RadTextBox userEmailTBox;
        private RadLabel radLabel32;
        private RadLabel radLabel31;
        private RadLabel radLabel30;
        private RadLabel radLabel29;
        private RadGroupBox radGroupBox8;
        private RadTextBox taxAdminNameTBox;
        private RadTextBox taxAdminPhoneTBox;
        private RadTextBox taxAdminEmailTBox;
        private RadTextBox companyBizType1TBox;
        private RadTextBox companyBizType2TBox;
        private RadTextBox companyPhoneTBox;
        private RadTextBox companyFaxTBox;
        private RadTextBox addressTBox;
        private RadButtonTextBox zipcodeBTBox;
        private RadButtonElement zipcodeButtonElement;
        private RadTextBox chairmanNameTBox;
        private RadTextBox companyNameTBox;
        private RadTextBox businessNumberTBox;
        private RadLabel radLabel28;
        private RadLabel radLabel27;
        private RadLabel radLabel26;
        private RadLabel radLabel25;
        private RadLabel radLabel24;
        private RadLabel radLabel23;
        private RadLabel radLabel22;
        private RadLabel radLabel21;
        private RadLabel radLabel20;
        private RadLabel radLabel19;
        private RadLabel radLabel18;
        private RadLabel radLabel17;
        private RadGroupBox radGroupBox7;
        private RadButton changePasswordBtn;
        private RadLabel radLabel15;
        private RadTextBox userIDTBox;
        private RadTextBox customerIDTBox;
        private RadLabel radLabel14;
        private Telerik.WinControls.Themes.TelerikMetroBlueTheme telerikMetroBlueTheme1;
        private RadStatusStrip radStatusStrip1;
        private RadLabelElement statusText;
        private RadButton generalSaveBtn;
        private RadPageView additionalUsersPageView;
        private RadPageViewPage additionalUsersPageViewPage;
        private RadGroupBox radGroupBox12;
        private RadLabel radLabel46;
        private RadButton newAdditionalUserButton;
        private RadPageViewPage databasePageViewPage;
        private RadButton databaseTestBtn;
        private RadButton databaseSaveBtn;
        private RadGroupBox radGroupBox3;
        private RadTextBox databasePasswordTBox;
        private RadTextBox databaseIdTBox;
        private RadLabel radLabel10;
        private RadLabel radLabel9;
        private RadTextBox databaseTBox;
        private RadLabel radLabel8;
        private RadTextBox databasePortTBox;
        private RadLabel radLabel7;
        private RadLabel radLabel6;
        private RadTextBox databaseServerTBox;
        private RadGridView additionalUserGridView;
        private Telerik.WinControls.Themes.Office2013LightTheme office2013LightTheme1;
        private RadPageViewPage cameraPageViewPage;
        private RadGroupBox radGroupBox4;
        private RadDropDownList resolutionDropDownList;
        private RadLabel resolutionLabel;
        private RadButton audioSettingBtn;
        private RadButton codecSettingBtn;
        private RadDropDownList audioCBox;
        private RadDropDownList codecCBox;
        private RadDropDownList cameraCBox;
        private RadLabel audioLabel;
        private RadLabel codecLabel;
        private RadLabel cameraLabel;
        private RadButton cameraTestBtn;
        private RadButton cameraSaveBtn;
        private RadGroupBox radGroupBox5;
        private RadCheckBox useVideoSync;
        private RadBrowseEditor syncFolderBrowseEditor;
        private RadLabel radLabel42;
        private RadLabel radLabel55;
        private RadBrowseEditor playerBrowseEditor;
        private RadLabel radLabel41;
        private RadBrowseEditor saveFolderBrowseEditor;
        private RadPageViewPage barcodePageViewPage;
        private RadGroupBox radGroupBox13;
        private RadDropDownList handFreeScannerDropDownList;
        private RadDropDownList handHeldScannerDropDownList;
        private RadLabel radLabel11;
        private RadLabel radLabel12;
        private RadLabel radLabel13;
        private RadGroupBox radGroupBox6;
        private RadLabel deleteDaysBeforeLabel;
        private RadSpinEditor deleteDaysBeforeSpinEditor;
        private RadCheckBox useAutoDelete;
        private RadCheckBox useDatabaseCheckBox;
        private RadLabel radLabel2;
        private RadBrowseEditor exportFileBrowseEditor;
        private RadButton saveBarcodeScannerButton;
        private RadButtonElement helpButtonElement;
        private RadPageViewPage printerPageViewPage;
        private RadGroupBox radGroupBox2;
        private RadDropDownList paperDropDownList;
        private RadDropDownList printerDropDownList;
        private RadLabel radLabel3;
        private RadLabel radLabel4;
        private RadLabel printerLabel;
        private RadButton savePrinterButton;
        private RadCheckBox enableWMSCheckBox;
        private RadTextBox wmsCodeTextBox;
        private RadGroupBox radGroupBox14;
        private RadCheckBox defaultSreenCheckBox;
        private RadCheckBox recordingFormOpenCheckBox;
        private RadGroupBox radGroupBox15;
        private CommandBarSeparator commandBarSeparator1;
        private CommandBarSeparator additionalUserSeparator;
        private RadLabelElement additionalUserLabelElement;
        private RadCheckBox useFinishWhenCheckAllCheckBox;
        private RadSpinEditor autoCloseSpinEditor;
        private RadCheckBox autoCloseCheckBox;
        private RadLabel radLabel5;
        private RadToggleSwitch fastRecordingToggleSwitch;
        private RadPanel radPanel1;
        private RadLabel radLabel16;
        private RadLabel radLabel36;
        private RadLabel radLabel40;
        private RadDropDownList barcodeScannerModeDropDownList;
        private RadCheckBox useOneBarcodeScannerCheckBox;
        private RadLabel scannerStatusLabel;
        private RadPageViewPage general2PageViewPage;
        private RadGroupBox radGroupBox16;
        private RadButton general2SaveButton;
        private RadLabel radLabel43;
        private RadSpinEditor recordingTimeoutSpinEditor;
        private RadCheckBox recordingTimeoutCheckBox;
        private RadButton backupButton;
        private SaveFileDialog backupSaveFileDialog;

        /// <summary>
        /// The call order matters. InitializeCustomComponent creates the capture, decryption and
        /// Media Foundation objects and hides pages. AddPrinterList fills the printer and paper
        /// lists so that SetGlobalValue can find the saved printer in them or append a warning
        /// entry. InitializeGridView then gives the grid an empty table with its columns.
        /// </summary>
        public GeneralSettingForm()
        {
            InitializeComponent();
            InitializeCustomComponent();
            AddPrinterList();
            SetGlobalValue();
            InitializeGridView();
        }
        /// <summary>
        /// Collapses the database page when the local database is not in use;
        /// InitializeCustomComponent applies the same check itself.
        /// </summary>
        private void CheckUseLocalDatabase()
        {
            if (GlobalValue.Database.USE_LOCAL_DB == false)
            {
                databasePageViewPage.Item.Visibility = ElementVisibility.Collapsed;
            }
        }
        //컴포넌트 초기화
        private void InitializeCustomComponent()
        {
            ((log4net.Repository.Hierarchy.Logger)log.Logger).Level = GlobalValue.Logging.LOG_LEVEL;

            //타이틀바의 배경을 단색으로 변경
            this.FormElement.TitleBar.FillPrimitive.GradientStyle = GradientStyles.Solid;
            // With the Solid style and NumberOfColors set to 1, the title bar fill uses only this
            // BackColor taken from FormSetting.
            this.FormElement.TitleBar.FillPrimitive.BackColor = FormSetting.ChildFormColor;
            this.FormElement.TitleBar.FillPrimitive.NumberOfColors = 1;
            this.FormElement.Border.ForeColor = FormSetting.ChildFormBorderColor;

            // The waiting bar starts hidden and has no parent yet. loadBackgroundWorker_Start adds
            // it to the selected page and positions it.
            radWaitingBar = new RadWaitingBar();
            radWaitingBar.WaitingStyle = WaitingBarStyles.Dash;
            radWaitingBar.WaitingDirection = ProgressOrientation.Left;
            radWaitingBar.Size = new System.Drawing.Size(200, 30);
            radWaitingBar.ShowText = true;
            radWaitingBar.Visible = false;

            ((RadPageViewStripElement)this.generalSettingPageView.ViewElement).StripButtons = Telerik.WinControls.UI.StripViewButtons.All;

            // The additional-user page is shown only to the master account, and only when the
            // licence allows more than one user. With MAX_USER_COUNT 1 there would be zero
            // additional slots.
            if (GlobalValue.Customer.MAX_USER_COUNT <= 1 || GlobalValue.Customer.MASTER_ID == false)
            {
                additionalUsersPageViewPageViewPage.Item.Visibility = ElementVisibility.Collapsed;
            }
            // The backup button appears only when the SQLite flag is off. backupButton_Click still
            // checks that the local data file exists before copying.
            if (GlobalValue.Database.USE_SQLITE_DB == false)
            {
                backupButton.Visible = true;
            }
            // Without a local database the connection page is collapsed, so its test and save
            // buttons cannot be reached.
            if (GlobalValue.Database.USE_LOCAL_DB == false)
            {
                databasePageViewPage.Item.Visibility = ElementVisibility.Collapsed;
            }
            // These three objects must exist before Load runs. LoadCameraSettings enumerates
            // devices through previewCapture or _mediaFoundationNet, and LoadAdditionalUsers
            // decrypts through encryptDecrypt.
            encryptDecrypt = new EncryptDecrypt();
            previewCapture = new Camera.PreviewCapture_smarttee();
            _mediaFoundationNet = new VideoRecorder.MediaFoundationNet();
        }
        //전역변수로 설정된 환경값 기본 설정에 추가
        private void SetGlobalValue()
        {
            //라이센스
            this.servicePlanTBox.Text = GlobalValue.Customer.SERVICE_PLAN;
            this.expiredDateTBox.Text = GlobalValue.Customer.EXPIRED_DATE;
            // The n0 format groups thousands and shows no decimals, using the current culture, so
            // 12345 is shown as 12,345 under an English-style culture.
            this.remainedDayTBox.Text = String.Format("{0:n0}", GlobalValue.Customer.REMAINED_DAYS);
            this.maxUserCountTBox.Text = String.Format("{0:n0}", GlobalValue.Customer.MAX_USER_COUNT);
            this.maxProductTBox.Text = String.Format("{0:n0}", GlobalValue.Product.MAX_PRODUCT_COUNT);
            this.maxOrderCountTBox.Text = String.Format("{0:n0}", GlobalValue.Database.MAX_ORDER_COUNT);
            this.maxPackingCountTBox.Text = String.Format("{0:n0}", GlobalValue.Recording.MAX_PACKING_COUNT);
            // The two licence flags are shown as text: the first literal when the feature is on,
            // the second when it is off.
            if (GlobalValue.Recording.USE)
            {
                this.usePackingVideoTBox.Text = "사용";
            }
            else
            {
                this.usePackingVideoTBox.Text = "미사용";
            }
            if (GlobalValue.Recording.USE_VIDEO_SERVER)
            {
                this.useVideoServerTextBox.Text = "사용";
            }
            else
            {
                this.useVideoServerTextBox.Text = "미사용";
            }

            // The custom #,### format prints nothing for zero, so a storage size of 0 leaves the
            // box empty, while 1048576 becomes 1,048,576.
            this.videoServerStorageTBox.Text = string.Format("{0:#,###}", GlobalValue.Recording.MAX_STORAGE_SIZE);

            //디비 가동 여부
            if (GlobalValue.WMS.USE)
            {
                // The WMS checkbox can be used only when the WMS feature is available, but its
                // checked state is still loaded from the saved setting either way.
                // useDatabaseCheckBox_ToggleStateChanged re-enables it later only under the same
                // condition.
                enableWMSCheckBox.Enabled = true;
            }
            else
            {
                enableWMSCheckBox.Enabled = false;
            }
            //WMS 사용여부 설정
            this.enableWMSCheckBox.Checked = GlobalValue.WMS.ENABLE;
            this.wmsCodeTextBox.Text = GlobalValue.WMS.CODE;

            //디비에서 포장대 정보 가져오기 여부~ 
            useDatabaseCheckBox.Checked = GlobalValue.Recording.USE_ORDER_DB;
            // The order-database and finish-when-all-checked flags loaded here are written back to
            // user_service and the globals by generalSaveBtn_Click.
            useFinishWhenCheckAllCheckBox.Checked = GlobalValue.Recording.USE_FINISH_WHEN_CHECK_ALL;

            //디비에서 상품 정보 가져오기 여부~ 
            useProductDBCBox.Checked = GlobalValue.Product.USE_PRODUCT_DB;
            //디비에서 상품 정보가 있을 경우 대체~ 
            changeProductNameCBox.Checked = GlobalValue.Product.REPLACE_NAME_WITH_DB;

            //DB 연결정보
            databaseServerTBox.Text = GlobalValue.Database.DATA_HOST;
            databasePortTBox.Text = GlobalValue.Database.DATA_PORT;
            databaseTBox.Text = GlobalValue.Database.DATA_NAME;
            databaseIdTBox.Text = GlobalValue.Database.DATA_ID;
            // The connection parts are copied into the database page so that the test and save
            // buttons can build a connection string from them. The password is placed in its box
            // as plain text.
            databasePasswordTBox.Text = GlobalValue.Database.DATA_PASSWORD;

            //오더 파일 폴더
            orderFileBrowserEditor.Value = GlobalValue.Path.ORDER_FILE;
            exportFileBrowseEditor.Value = GlobalValue.Path.SAVE_FILE;
            log.Debug(string.Format("오더 파일 패스 : {0}", orderFileBrowserEditor.Value));

            //비디오 -> 전역 저장된 값으로 보여주기
            int videoIndex = cameraCBox.Items.IndexOf(GlobalValue.Recording.VIDEO);
            // IndexOf matches the saved device name against the list items, and a missing name
            // selects the first entry. LoadCameraSettings, run from Load, clears and refills these
            // lists and selects again by the same saved names.
            if (videoIndex >= 0)
                cameraCBox.SelectedIndex = videoIndex;
            else
                cameraCBox.SelectedIndex = 0;

            int codecIndex = codecCBox.Items.IndexOf(GlobalValue.Recording.CODEC);
            if (codecIndex >= 0)
                codecCBox.SelectedIndex = codecIndex;
            else
                codecCBox.SelectedIndex = 0;

            int audioIndex = audioCBox.Items.IndexOf(GlobalValue.Recording.AUDIO);
            if (audioIndex >= 0)
                audioCBox.SelectedIndex = audioIndex;
            else
                audioCBox.SelectedIndex = 0;

            //고속 녹화
            fastRecordingToggleSwitch.Value = GlobalValue.Recording.USE_FAST_RECORDING;

            //자동 삭제
            this.useAutoDelete.Checked = GlobalValue.Recording.USE_AUTO_DELETE;
            this.deleteDaysBeforeSpinEditor.Value = GlobalValue.Recording.DELETE_DAYS_BEFORE;

            //저장 폴더
            saveFolderBrowseEditor.Value = GlobalValue.Recording.SAVE_PATH;
            //플레이어
            playerBrowseEditor.Value = GlobalValue.Recording.PLAYER;

            //비디오 해상도 -> 전역 저장된 값으로 보여주기
            string resolution = string.Format("{0} X {1} [{2} FPS]", GlobalValue.Recording.WIDTH, GlobalValue.Recording.HEIGHT, GlobalValue.Recording.FPS);

            // The saved size is matched against the list as text. For example, width 1280, height
            // 720 and 30 FPS give 1280 X 720 [30 FPS]. When no item equals that text, the first
            // entry is selected.
            int resolutionIndex = resolutionDropDownList.Items.IndexOf(resolution);
            if (resolutionIndex >= 0)
                resolutionDropDownList.SelectedIndex = resolutionIndex;
            else
                resolutionDropDownList.SelectedIndex = 0;

            //싱크 동영상
            useVideoSync.Checked = GlobalValue.Recording.USE_VIDEO_SYNC;

            //싱크 폴더
            syncFolderBrowseEditor.Value = GlobalValue.Recording.SYNC_PATH;

            // The sync folder can be edited only while video sync is on;
            // useVideoSync_ToggleStateChanged keeps this in step afterwards.
            if (useVideoSync.Checked)
            {
                syncFolderBrowseEditor.Enabled = true;
            }
            else
            {
                syncFolderBrowseEditor.Enabled = false;
            }


            //프린터
            int barcodePrinterIndex = printerDropDownList.Items.IndexOf(GlobalValue.Printer.BARCODE);
            // A saved printer that is installed is selected directly. Otherwise an extra entry
            // with a warning icon is appended and selected. That entry holds the saved name, or
            // the placeholder text when no printer was saved, so the user can see the choice is
            // not among the installed printers.
            if (barcodePrinterIndex >= 0)
            {
                printerDropDownList.SelectedIndex = barcodePrinterIndex;
            }
            else
            {
                RadListDataItem item = new RadListDataItem();
                if (GlobalValue.Printer.BARCODE == "")
                {
                    item.Text = "미지정";
                }
                else
                {
                    item.Text = GlobalValue.Printer.BARCODE;
                }
                item.Image = Properties.Resources.warning_16x16;
                item.TextImageRelation = TextImageRelation.ImageBeforeText;
                printerDropDownList.Items.Add(item);
                printerDropDownList.SelectedIndex = printerDropDownList.Items.Count - 1;
            }

            // Paper works like the printer: a saved value missing from
            // GlobalValue.Printer.PAPER_LIST is appended with a warning icon and selected.
            int paperIndex = paperDropDownList.Items.IndexOf(GlobalValue.Printer.PAPER);
            if (paperIndex >= 0)
            {
                paperDropDownList.SelectedIndex = paperIndex;
            }
            else
            {
                RadListDataItem item = new RadListDataItem();
                if (GlobalValue.Printer.PAPER == "")
                {
                    item.Text = "미지정";
                }
                else
                {
                    item.Text = GlobalValue.Printer.PAPER;
                }
                item.Image = Properties.Resources.warning_16x16;
                item.ImageAlignment = ContentAlignment.MiddleLeft;
                paperDropDownList.Items.Add(item);
                paperDropDownList.SelectedIndex = paperDropDownList.Items.Count - 1;
            }

            // Screen options come straight from GlobalValue.Screen; generalSaveBtn_Click writes
            // them back to both the XML file and the globals.
            defaultSreenCheckBox.Checked = GlobalValue.Screen.DEFAULT_SIZE_ENABLE;
            recordingFormOpenCheckBox.Checked = GlobalValue.Screen.RECORDING_FORM_OPEN;
            autoCloseCheckBox.Checked = GlobalValue.Screen.USE_AUTO_POPUP_CLOSE;
            autoCloseSpinEditor.Value = GlobalValue.Screen.AUTO_POPUP_CLOSE_TIME;
        }
        /// <summary>
        /// Applied to the text-box and grid values placed inside quoted literals in the delete and
        /// save queries. A null value becomes an empty string first, so it yields an empty literal.
        /// MySqlHelper.EscapeString escapes quote and backslash characters.
        /// </summary>
        private static string EscapeSqlValue(string value)
        {
            return global::MySql.Data.MySqlClient.MySqlHelper.EscapeString(value ?? "");
        }
        /// <summary>
        /// Reads the customer's user_company row and copies its columns into the company boxes,
        /// using only the first row. When no row exists, the method logs and returns before the
        /// read-only step, so the boxes stay empty and editable.
        /// </summary>
        private void LoadCompanyInfo()
        {
            MySQL _mysql = new MySQL();
            //회사정보 가져오기
            string query = string.Format("SELECT * FROM user_company WHERE customer_id = '{0}'", GlobalValue.Customer.ID);
            DataTable company_dt = _mysql.Query(query);
            //데이터 없으면 패스
            if (company_dt.Rows.Count == 0)
            {
                log.Debug(string.Format("회사 정보가 없습니다. : {0}", GlobalValue.Customer.ID));
                return;
            }

            //회사정보 설정
            businessNumberTBox.Text = company_dt.Rows[0]["biz_number"].ToString();
            companyNameTBox.Text = company_dt.Rows[0]["name"].ToString();
            chairmanNameTBox.Text = company_dt.Rows[0]["owner"].ToString();
            zipcodeBTBox.Text = company_dt.Rows[0]["zipcode"].ToString();
            addressTBox.Text = company_dt.Rows[0]["address"].ToString();
            companyPhoneTBox.Text = company_dt.Rows[0]["phone"].ToString();
            companyFaxTBox.Text = company_dt.Rows[0]["fax"].ToString();
            companyBizType1TBox.Text = company_dt.Rows[0]["biz_type"].ToString();
            companyBizType2TBox.Text = company_dt.Rows[0]["biz_type2"].ToString();
            taxAdminNameTBox.Text = company_dt.Rows[0]["tax_admin_name"].ToString();
            taxAdminPhoneTBox.Text = company_dt.Rows[0]["tax_admin_phone"].ToString();
            taxAdminEmailTBox.Text = company_dt.Rows[0]["tax_admin_email"].ToString();

            //마스터 계정이 아닐 경우 일부 정보 수정 불가
            if (!GlobalValue.Customer.MASTER_ID)
            {
                // Accounts that are not the master can see the company data but cannot change it:
                // the zipcode search button is hidden, and each company box is made read-only and
                // grey. saveBtn_Click still sends these boxes in its update, so their unchanged
                // values are written back.
                zipcodeButtonElement.Visibility = ElementVisibility.Hidden;

                //회사 정보는 입력 불가
                businessNumberTBox.ReadOnly = true;
                companyNameTBox.ReadOnly = true;
                chairmanNameTBox.ReadOnly = true;
                zipcodeBTBox.ReadOnly = true;
                addressTBox.ReadOnly = true;
                companyPhoneTBox.ReadOnly = true;
                companyFaxTBox.ReadOnly = true;
                companyBizType1TBox.ReadOnly = true;
                companyBizType2TBox.ReadOnly = true;
                taxAdminNameTBox.ReadOnly = true;
                taxAdminPhoneTBox.ReadOnly = true;
                taxAdminEmailTBox.ReadOnly = true;

                businessNumberTBox.BackColor = System.Drawing.Color.WhiteSmoke;
                companyNameTBox.BackColor = System.Drawing.Color.WhiteSmoke;
                chairmanNameTBox.BackColor = System.Drawing.Color.WhiteSmoke;
                zipcodeBTBox.BackColor = System.Drawing.Color.WhiteSmoke;
                addressTBox.BackColor = System.Drawing.Color.WhiteSmoke;
                companyPhoneTBox.BackColor = System.Drawing.Color.WhiteSmoke;
                companyFaxTBox.BackColor = System.Drawing.Color.WhiteSmoke;
                companyBizType1TBox.BackColor = System.Drawing.Color.WhiteSmoke;
                companyBizType2TBox.BackColor = System.Drawing.Color.WhiteSmoke;
                taxAdminNameTBox.BackColor = System.Drawing.Color.WhiteSmoke;
                taxAdminPhoneTBox.BackColor = System.Drawing.Color.WhiteSmoke;
                taxAdminEmailTBox.BackColor = System.Drawing.Color.WhiteSmoke;
            }
        }
        /// <summary>
        /// Fills the personal contact boxes from the user_data row that matches the customer and
        /// the logged-in user. saveBtn_Click writes the same four editable columns back with the
        /// same key.
        /// </summary>
        private void LoadUserInfo()
        {
            MySQL _mysql = new MySQL();
            //사용자 정보 추가
            string query = string.Format("SELECT * FROM user_data WHERE customer_id = '{0}' AND user_id = '{1}'", GlobalValue.Customer.ID, GlobalValue.Customer.LOGIN_USER);
            DataTable user_dt = _mysql.Query(query);

            //데이터 없으면 패스
            if (user_dt.Rows.Count == 0)
            {
                log.Debug(string.Format("사용자 정보가 없습니다. : {0},{1}", GlobalValue.Customer.ID, GlobalValue.Customer.LOGIN_USER));
                return;
            }

            customerIDTBox.Text = user_dt.Rows[0]["customer_id"].ToString();
            userIDTBox.Text = user_dt.Rows[0]["user_id"].ToString();
            userNameTBox.Text = user_dt.Rows[0]["user_name"].ToString();
            userPhoneTBox.Text = user_dt.Rows[0]["user_phone_desk"].ToString();
            userCellPhoneTBox.Text = user_dt.Rows[0]["user_phone_cell"].ToString();
            userEmailTBox.Text = user_dt.Rows[0]["user_email"].ToString();
        }
        /// <summary>
        /// Reloads the non-master users of this customer, joined with their contact data, into a
        /// new table. Its column aliases match the grid column names used by InitializeGridView and
        /// the edit handlers. It runs again after each add, edit and delete, and also updates the
        /// counter label and the add button.
        /// </summary>
        private void LoadAdditionalUsers()
        {
            MySQL _mysql = new MySQL();
            //사용자 정보 추가
            string query = string.Format("SELECT A.seq AS `SEQ`,A.id AS `아이디`,A.password AS `패스워드`,B.user_name AS `사용자명`,B.user_phone_desk AS `전화번호(유선)`,B.user_phone_cell AS `전화번호(무선)`,B.user_email AS `이메일` FROM users AS A LEFT JOIN user_data AS B ON (B.customer_id = A.customer_id AND B.user_id = A.id) WHERE A.customer_id = '{0}' AND A.master = false ORDER BY A.seq", GlobalValue.Customer.ID);
            additional_user_dt = _mysql.Query(query);

            if (additional_user_dt.Rows.Count > 0)
            {
                // Passwords are stored encrypted. Each non-empty value is decrypted and written
                // back into the same cell, so the grid and the edit dialog get plain text; empty
                // passwords are left as they are.
                foreach (DataRow dr in additional_user_dt.Rows)
                {
                    string password = "";
                    if (dr["패스워드"].ToString().Length > 0)
                    {
                        password = encryptDecrypt.DecryptString(dr["패스워드"].ToString());
                        dr["패스워드"] = password;
                    }
                }
            }

            additionalUserGridView.DataSource = additional_user_dt;

            // The counter divides the number of additional users by MAX_USER_COUNT - 1, because
            // the query leaves out the master row. With MAX_USER_COUNT 5 and three rows, the label
            // reads 3/4.
            additionalUserLabelElement.Text = string.Format(" 추가사용자수: {0}/{1}", additional_user_dt.Rows.Count, GlobalValue.Customer.MAX_USER_COUNT - 1);

            // Adding is blocked once the additional users reach the cap. With MAX_USER_COUNT 5,
            // the button is disabled at four rows and enabled again after a delete brings the
            // count to three.
            if (additional_user_dt.Rows.Count >= GlobalValue.Customer.MAX_USER_COUNT - 1)
            {
                newAdditionalUserButton.Enabled = false;
            }
            else
            {
                newAdditionalUserButton.Enabled = true;
            }
        }
        //추가사용자 그리드 초기화
        private void InitializeGridView()
        {
            // The table gets the same column names as the aliases in LoadAdditionalUsers, so the
            // grid has its columns before any data arrives and the settings below can be applied
            // to them.
            additional_user_dt = new DataTable();

            //datatable column 정의
            additional_user_dt.Columns.Add("SEQ", typeof(int));
            additional_user_dt.Columns.Add("아이디", typeof(string));
            additional_user_dt.Columns.Add("패스워드", typeof(string));
            additional_user_dt.Columns.Add("사용자명", typeof(string));
            additional_user_dt.Columns.Add("전화번호(유선)", typeof(string));
            additional_user_dt.Columns.Add("전화번호(무선)", typeof(string));
            additional_user_dt.Columns.Add("이메일", typeof(string));


            additionalUserGridView.DataSource = additional_user_dt;

            // Every column is centred and made read-only. Column 0 is SEQ, which is then made
            // writable and hidden. The localization provider assigned at the end is a static
            // property, so it applies to every RadGridView in the process.
            for (int colCnt = 0; colCnt < additionalUserGridView.ColumnCount; colCnt++)
            {
                this.additionalUserGridView.Columns[colCnt].TextAlignment = ContentAlignment.MiddleCenter;
                this.additionalUserGridView.Columns[colCnt].ReadOnly = true;
            }

            //선택컬럼만 예외적으로 읽기 가능
            this.additionalUserGridView.Columns[0].ReadOnly = false;

            //순번 숨기기
            this.additionalUserGridView.Columns["SEQ"].IsVisible = false;

            //그리드뷰 객체에, default 셋팅으로 컬럼폭을 지정 해줌
            this.additionalUserGridView.BestFitColumns(Telerik.WinControls.UI.BestFitColumnMode.AllCells);

            //그리드뷰 루쿡업 문구 설정
            Telerik.WinControls.Localization.LocalizationProvider<Telerik.WinControls.UI.Localization.RadGridLocalizationProvider>.CurrentProvider = new GridViewLocalization();
        }
        /// <summary>
        /// Adjusts the grid's context menu. Outside data cells, the column-chooser, hide-column and
        /// conditional-format entries are collapsed, matched by their displayed text. On a data
        /// cell, the copy entry gets an icon, and edit and delete entries are appended after a
        /// separator; new item objects with their own click handlers are created on each opening.
        /// </summary>
        private void additionalUserGridView_ContextMenuOpening(object sender, ContextMenuOpeningEventArgs e)
        {
            if (!(e.ContextMenuProvider is GridDataCellElement))
            {
                // Matching is by the text the menu displays, so these literals must equal the
                // strings the grid's localization provider returns.
                for (int i = 0; i < e.ContextMenu.Items.Count; i++)
                {
                    // Check if it's one of the menu items allowing column filtering
                    if (e.ContextMenu.Items[i].Text == "컬럼 선택" || e.ContextMenu.Items[i].Text == "컬럼 숨기기")
                    {
                        // Hide it
                        e.ContextMenu.Items[i].Visibility = ElementVisibility.Collapsed;
                    }
                    if (e.ContextMenu.Items[i].Text == "포멧 조건")
                    {
                        // Hide it
                        e.ContextMenu.Items[i].Visibility = ElementVisibility.Collapsed;
                        e.ContextMenu.Items[i + 1].Visibility = ElementVisibility.Collapsed;
                    }
                }
            }
            else
            {
                // 메뉴 아이템 추가 
                for (int i = 0; i < e.ContextMenu.Items.Count; i++)
                {
                    // Only the first copy entry is given the icon; the loop stops once it finds
                    // it.
                    if (e.ContextMenu.Items[i].Text == "복사")
                    {
                        RadMenuItem copyItem = (RadMenuItem)e.ContextMenu.Items[i];
                        copyItem.Image = Properties.Resources.copy_18x18;
                        copyItem.ImageAlignment = ContentAlignment.MiddleCenter;
                        break;
                    }
                }

                // The edit and delete handlers read additionalUserGridView.CurrentRow to pick the
                // user, not the cell the menu was opened from.
                RadMenuItem selectEditContextMenuItem = new RadMenuItem();
                selectEditContextMenuItem.Text = "사용자 수정";
                selectEditContextMenuItem.Image = Properties.Resources.edit_user_18x18;
                selectEditContextMenuItem.Click += new EventHandler(selectEditContextMenuItem_Click);

                RadMenuItem deleteUserContextMenuItem = new RadMenuItem();
                deleteUserContextMenuItem.Text = "사용자 삭제";
                deleteUserContextMenuItem.Image = Properties.Resources.remove_user_18x18;
                deleteUserContextMenuItem.Click += new EventHandler(deleteUserContextMenuItem_Click);

                e.ContextMenu.Items.Add(new RadMenuSeparatorItem());
                e.ContextMenu.Items.Add(selectEditContextMenuItem);
                e.ContextMenu.Items.Add(deleteUserContextMenuItem);
            }
        }
        /// <summary>
        /// Copies the current row into an AdditionalUserInfo and opens the edit dialog modally.
        /// When the dialog closes, the list is reloaded and the same row index is made current
        /// again. The password passed on is the decrypted text that LoadAdditionalUsers put into
        /// the table.
        /// </summary>
        private void selectEditContextMenuItem_Click(object sender, EventArgs e)
        {
            AdditionalUserForm.AdditionalUserInfo item = new AdditionalUserForm.AdditionalUserInfo();
            int rowIndex = additionalUserGridView.CurrentRow.Index;

            item.id = additionalUserGridView.Rows[rowIndex].Cells["아이디"].Value.ToString();
            item.password = additionalUserGridView.Rows[rowIndex].Cells["패스워드"].Value.ToString();
            item.name = additionalUserGridView.Rows[rowIndex].Cells["사용자명"].Value.ToString();
            item.phone1 = additionalUserGridView.Rows[rowIndex].Cells["전화번호(유선)"].Value.ToString();
            item.phone2 = additionalUserGridView.Rows[rowIndex].Cells["전화번호(무선)"].Value.ToString();
            item.email = additionalUserGridView.Rows[rowIndex].Cells["이메일"].Value.ToString();

            AdditionalUserForm editForm = new AdditionalUserForm(item);
            editForm.ShowDialog();

            // After the reload the selection is restored by row position, not by user ID.
            LoadAdditionalUsers();
            additionalUserGridView.Rows[rowIndex].IsCurrent = true;
        }

        /// <summary>
        /// Asks for confirmation, then removes the user from users and its contact row from
        /// user_data. These are two separate statements, both limited to the current customer. The
        /// grid is then reloaded and the selection moves to the row above.
        /// </summary>
        private void deleteUserContextMenuItem_Click(object sender, EventArgs e)
        {
            int rowIndex = additionalUserGridView.CurrentRow.Index;
            string id = additionalUserGridView.CurrentRow.Cells["아이디"].Value.ToString();


            DialogResult userConfirm = RadMessageBox.Show(String.Format("사용자 ({0})를 삭제 하시겠습니까?", id), "사용자 삭제", MessageBoxButtons.YesNo, RadMessageIcon.Question);

            // Any answer other than No carries on; the dialog offers only Yes and No.
            if (userConfirm == DialogResult.No) return;


            MySQL _mysql = new MySQL();
            //2.1 사용자 삭제 - users
            string query = string.Format("DELETE FROM users WHERE customer_id = '{0}' AND id = '{1}'", GlobalValue.Customer.ID, EscapeSqlValue(id));
            _mysql.NonQuery(query);
            //2.2 사용자 삭제 - user_data
            query = string.Format("DELETE FROM user_data  WHERE customer_id = '{0}' AND  user_id = '{1}'", GlobalValue.Customer.ID, EscapeSqlValue(id));
            _mysql.NonQuery(query);


            string logMessage = String.Format("사용자 ({0})가 삭제 되었습니다.", id);
            statusText.Text = logMessage;


            // After the reload, the row above the deleted one becomes current. Deleting index 3
            // selects index 2, while deleting index 0 selects the new first row; an empty grid
            // selects nothing.
            LoadAdditionalUsers();
            if (additionalUserGridView.Rows.Count > 0)
            {
                if (rowIndex == 0)
                {
                    additionalUserGridView.Rows[0].IsCurrent = true;
                }
                else
                {
                    additionalUserGridView.Rows[rowIndex - 1].IsCurrent = true;
                }
            }

            if (additional_user_dt.Rows.Count >= GlobalValue.Customer.MAX_USER_COUNT - 1)
            {
                newAdditionalUserButton.Enabled = false;
            }
            else
            {
                newAdditionalUserButton.Enabled = true;
            }
        }
        /// <summary>
        /// Header cells get a light grey background; other cells keep the theme colours.
        /// </summary>
        private void additionalUserGridView_ViewCellFormatting(object sender, CellFormattingEventArgs e)
        {
            if (e.CellElement is GridHeaderCellElement)
            {
                e.CellElement.BackColor = System.Drawing.Color.LightGray;
            }
        }
        /// <summary>
        /// Same as the edit menu item, opening the dialog for the current row. A double click with
        /// no current row, such as on an empty grid, does nothing.
        /// </summary>
        private void additionalUserGridView_DoubleClick(object sender, EventArgs e)
        {
            if (additionalUserGridView.CurrentRow == null)
                return;
            AdditionalUserForm.AdditionalUserInfo item = new AdditionalUserForm.AdditionalUserInfo();
            int rowIndex = additionalUserGridView.CurrentRow.Index;

            item.id = additionalUserGridView.Rows[rowIndex].Cells["아이디"].Value.ToString();
            item.password = additionalUserGridView.Rows[rowIndex].Cells["패스워드"].Value.ToString();
            item.name = additionalUserGridView.Rows[rowIndex].Cells["사용자명"].Value.ToString();
            item.phone1 = additionalUserGridView.Rows[rowIndex].Cells["전화번호(유선)"].Value.ToString();
            item.phone2 = additionalUserGridView.Rows[rowIndex].Cells["전화번호(무선)"].Value.ToString();
            item.email = additionalUserGridView.Rows[rowIndex].Cells["이메일"].Value.ToString();

            AdditionalUserForm editForm = new AdditionalUserForm(item);
            editForm.ShowDialog();

            LoadAdditionalUsers();
            additionalUserGridView.Rows[rowIndex].IsCurrent = true;
        }
        /// <summary>
        /// Opens the add dialog modally, then reloads the list. A user counts as added only when
        /// the row count grew; in that case the last row becomes current, the cap is applied and
        /// the status text is set. A dialog that adds nobody leaves the status unchanged.
        /// </summary>
        private void newAdditionalUserButton_Click(object sender, EventArgs e)
        {
            int rowCount = additionalUserGridView.Rows.Count;
            AdditionalUserForm newForm = new AdditionalUserForm();
            newForm.ShowDialog();
            LoadAdditionalUsers();
            // Comparing row counts before and after the dialog is how its outcome is detected
            // here; the dialog's DialogResult is not read.
            if (additionalUserGridView.Rows.Count > rowCount)
            {
                int rowIndex = additionalUserGridView.Rows.Count - 1;
                additionalUserGridView.Rows[rowIndex].IsCurrent = true;
                if (additional_user_dt.Rows.Count >= GlobalValue.Customer.MAX_USER_COUNT - 1)
                {
                    newAdditionalUserButton.Enabled = false;
                }
                else
                {
                    newAdditionalUserButton.Enabled = true;
                }
                statusText.Text = "사용자가 추가되었습니다.";
            }
        }
        #region 바코드 스캐너 설정
        /// <summary>
        /// Ignored until Shown has set isFormShown, so the checkbox changes made while Load fills
        /// the scanner page do not rerun the hand-free list logic.
        /// </summary>
        private void useOneBarcodeScannerCheckBox_ToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            if (isFormShown)
            {
                UseOneBacodeScannerStateChangedEvent(useOneBarcodeScannerCheckBox.Checked);
            }
        }
        #endregion


        #region 카메라 설정 화면
        //비디오 장치가 인식되지 않아 추가함
        private void AddCameraOption()
        {
            // Logs, then fills the camera lists through AddVideoDevices.
            log.Debug("카메라 값 초기화");
            AddVideoDevices();
        }
        /// <summary>
        /// Rebuilds both scanner lists from the saved mode. Mode 0 disables everything, mode 1
        /// lists COM1 to COM19, and mode 2 lists the rows of scanner_list_dt by model and serial.
        /// The saved scanners are then selected by their text.
        /// </summary>
        public void SetScannerList(DataTable scanner_list_dt)
        {
            log.Debug("바코드 스케너 리스트 작성");

            handFreeScannerDropDownList.Items.Clear();
            handHeldScannerDropDownList.Items.Clear();

            // The placeholder item at index 0 means no scanner is chosen, and the save checks
            // treat index 0 as unset.
            RadListDataItem item = new RadListDataItem();
            item.Text = "미지정";
            handFreeScannerDropDownList.Items.Add(item);

            RadListDataItem item2 = new RadListDataItem();
            item2.Text = "미지정";
            handHeldScannerDropDownList.Items.Add(item2);

            // The saved mode number is used directly as the list index, so the mode list must keep
            // its items in mode order 0, 1, 2.
            barcodeScannerModeDropDownList.SelectedIndex = GlobalValue.BarcodeScanner.BACODE_SCANNER_MODE;
            if (GlobalValue.BarcodeScanner.BACODE_SCANNER_MODE == 0)
            {
                useOneBarcodeScannerCheckBox.Checked = GlobalValue.BarcodeScanner.USE_ONE_SCANNER;
                useOneBarcodeScannerCheckBox.Enabled = false;
                handFreeScannerDropDownList.Enabled = false;
                handFreeScannerDropDownList.SelectedIndex = 0;
                handHeldScannerDropDownList.Enabled = false;
                handHeldScannerDropDownList.SelectedIndex = 0;
                return;
            }
            else if (GlobalValue.BarcodeScanner.BACODE_SCANNER_MODE == 1)
            {
                useOneBarcodeScannerCheckBox.Checked = GlobalValue.BarcodeScanner.USE_ONE_SCANNER;
                // i runs from 1 to 19, giving the names COM1 through COM19.
                for (int i = 1; i < 20; i++)
                {
                    handFreeScannerDropDownList.Items.Add(string.Format("COM{0}", i));
                    handHeldScannerDropDownList.Items.Add(string.Format("COM{0}", i));
                }
                // 상품용 초기 설정
                int handHeldIndex = handHeldScannerDropDownList.Items.IndexOf(GlobalValue.BarcodeScanner.HAND_HELD_SCANNER);

                // Index 0 is the placeholder, so only an index above 0 counts as a found scanner;
                // both -1 and 0 select the placeholder.
                if (handHeldIndex > 0)
                    handHeldScannerDropDownList.SelectedIndex = handHeldIndex;
                else
                    handHeldScannerDropDownList.SelectedIndex = 0;

                // 송장용 초기 설정
                if (GlobalValue.BarcodeScanner.USE_ONE_SCANNER == true)
                {
                    // When one scanner does both jobs, the hand-free list is locked on the
                    // placeholder, and the save stores an empty hand-free name.
                    handFreeScannerDropDownList.Enabled = false;
                    handFreeScannerDropDownList.SelectedIndex = 0;
                }
                else
                {
                    int handFreeIndex = handFreeScannerDropDownList.Items.IndexOf(GlobalValue.BarcodeScanner.HAND_FREE_SCANNER);

                    if (handFreeIndex > 0)
                        handFreeScannerDropDownList.SelectedIndex = handFreeIndex;
                    else
                        handFreeScannerDropDownList.SelectedIndex = 0;
                }
            }
            else if (GlobalValue.BarcodeScanner.BACODE_SCANNER_MODE == 2)
            {
                useOneBarcodeScannerCheckBox.Checked = GlobalValue.BarcodeScanner.USE_ONE_SCANNER;
                // Each row's model and serial form the item text, which is the text the saved
                // scanner names are compared against.
                foreach (DataRow dr in scanner_list_dt.Rows)
                {
                    RadListDataItem row = new RadListDataItem();
                    row.Text = string.Format("ZEBRA / {0} / {1}", dr["model"].ToString(), dr["serial"].ToString());
                    handFreeScannerDropDownList.Items.Add(row);

                    RadListDataItem row2 = new RadListDataItem();
                    row2.Text = string.Format("ZEBRA / {0} / {1}", dr["model"].ToString(), dr["serial"].ToString());
                    handHeldScannerDropDownList.Items.Add(row2);
                }

                // 상품용 초기 설정
                int handHeldIndex = handHeldScannerDropDownList.Items.IndexOf(GlobalValue.BarcodeScanner.HAND_HELD_SCANNER);

                if (handHeldIndex > 0)
                    handHeldScannerDropDownList.SelectedIndex = handHeldIndex;
                else
                    handHeldScannerDropDownList.SelectedIndex = 0;

                // 송장용 초기 설정
                if (GlobalValue.BarcodeScanner.USE_ONE_SCANNER == true)
                {
                    handFreeScannerDropDownList.Enabled = false;
                    handFreeScannerDropDownList.SelectedIndex = 0;
                }
                else
                {
                    int handFreeIndex = handFreeScannerDropDownList.Items.IndexOf(GlobalValue.BarcodeScanner.HAND_FREE_SCANNER);

                    if (handFreeIndex > 0)
                        handFreeScannerDropDownList.SelectedIndex = handFreeIndex;
                    else
                        handFreeScannerDropDownList.SelectedIndex = 0;
                }
            }

            // This last step replaces the hand-held choice made above: with hand-held use off the
            // placeholder is selected, otherwise the saved name is looked up again. Mode 0 does
            // not get here, because it returns early.
            if (GlobalValue.BarcodeScanner.HAND_HELD_USE == false)
            {
                handHeldScannerDropDownList.SelectedIndex = 0;
            }
            else
            {
                handHeldScannerDropDownList.SelectedIndex = handHeldScannerDropDownList.Items.IndexOf(GlobalValue.BarcodeScanner.HAND_HELD_SCANNER);
            }
        }
        /// <summary>
        /// The lists are rebuilt for the new mode only after Shown, so the index set by
        /// LoadBacodeScannerSettings during Load is ignored. e.Position is the new index, which is
        /// also the mode number.
        /// </summary>
        private void barcodeScannerModeDropDownList_SelectedIndexChanged(object sender, PositionChangedEventArgs e)
        {
            if (isFormShown)
            {
                BarcodeScannerModeChangedEvent(e.Position);
            }
        }
        #endregion

        //프린터 목록
        public void AddPrinterList()
        {
            // Lists each printer from PrinterSettings.InstalledPrinters, then each paper name from
            // GlobalValue.Printer.PAPER_LIST. SetGlobalValue relies on these lists being filled
            // first.
            foreach (string printer in System.Drawing.Printing.PrinterSettings.InstalledPrinters)
            {
                RadListDataItem item = new RadListDataItem();
                // Each item gets its own regular 9 point Font object in the same face.
                item.Font = new Font("맑은 고딕", 9f, FontStyle.Regular);
                item.Text = printer;
                printerDropDownList.Items.Add(item);
            }

            foreach (string paper in GlobalValue.Printer.PAPER_LIST)
            {
                RadListDataItem item = new RadListDataItem();
                item.Font = new Font("맑은 고딕", 9f, FontStyle.Regular);
                item.Text = paper;
                paperDropDownList.Items.Add(item);
            }
        }

        #region 기본설정 정보 이벤트
        /// <summary>
        /// Switching tabs clears the status text and icon, so a message from one page's save does
        /// not stay on another. The additional-user counter in the status strip is visible only on
        /// the additional-user page.
        /// </summary>
        private void generalSettingPageView_SelectedPageChanged(object sender, EventArgs e)
        {
            statusText.Image = null;
            statusText.Text = "";

            if (generalSettingPageView.SelectedPage == additionalUsersPageViewPageViewPage)
            {
                additionalUserSeparator.Visibility = ElementVisibility.Visible;
                additionalUserLabelElement.Visibility = ElementVisibility.Visible;
            }
            else
            {
                additionalUserSeparator.Visibility = ElementVisibility.Collapsed;
                additionalUserLabelElement.Visibility = ElementVisibility.Collapsed;
            }
        }
        /// <summary>
        /// The replace-name option depends on the product database, so turning the product database
        /// off also disables and unchecks it.
        /// </summary>
        private void useProductDBCBox_ToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            if (args.ToggleState == ToggleState.On)
            {
                changeProductNameCBox.Enabled = true;
            }
            else
            {
                changeProductNameCBox.Enabled = false;
                changeProductNameCBox.Checked = false;
            }
        }
        /// <summary>
        /// Shows the waiting bar on the current page and starts the background load. A call made
        /// while the worker is still busy shows a message instead of starting again.
        /// </summary>
        private void loadBackgroundWorker_Start()
        {
            if (loadBackgroundWorker == null)
            {
                loadBackgroundWorker = new BackgroundWorker();
                loadBackgroundWorker.WorkerReportsProgress = true;
                loadBackgroundWorker.WorkerSupportsCancellation = true;
                loadBackgroundWorker.DoWork += new DoWorkEventHandler(loadBackgroundWorker_DoWork);
                loadBackgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(loadBackgroundWorker_RunWorkerCompleted);
            }

            if (loadBackgroundWorker.IsBusy != true)
            {
                // The bar is centred using the general page's size, even though it is added to the
                // selected page. For a 600 by 400 page and the 200 by 30 bar, left is 300 - 100 =
                // 200 and top is 200 - 15 = 185.
                int middleLeft = Convert.ToInt32(Math.Round((generalPageViewPage.Width / 2.0), 0)) - Convert.ToInt32(Math.Round((radWaitingBar.Width / 2.0), 0));
                int middleTop = Convert.ToInt32(Math.Round((generalPageViewPage.Height / 2.0), 0)) - Convert.ToInt32(Math.Round((radWaitingBar.Height / 2.0), 0));

                //탭페이지에 추가해야 wait우가 보임
                generalSettingPageView.SelectedPage.Controls.Add(radWaitingBar);
                // BringToFront keeps the bar above the page's own controls.
                radWaitingBar.BringToFront();
                radWaitingBar.Location = new System.Drawing.Point(middleLeft, middleTop);

                radWaitingBar.Visible = true;
                radWaitingBar.StartWaiting();
                loadBackgroundWorker.RunWorkerAsync();
            }
            else
            {
                RadMessageBox.Show("이미 실행중입니다.\n잠시후, 다시 시도하십시오", "", MessageBoxButtons.OK, RadMessageIcon.Exclamation);
            }
        }
        // 백그라운드 워커 시작 이벤트
        private void loadBackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // This runs on the worker thread, so the bar text is set through SetWaitingBarText,
            // which marshals to the UI thread.
            SetWaitingBarText("환경설정 로드중");
            // The three loads run inside Invoke on the UI thread, because they write form
            // controls; the worker thread waits until they return before completing.
            this.Invoke((MethodInvoker)delegate
            {
                LoadCompanyInfo();
                LoadUserInfo();
                LoadAdditionalUsers();
            });
        }
        // 백그라운드 워커 종료 이벤트
        private void loadBackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // 취소시
            if (e.Cancelled)
            {
                // Both branches stop, reset, hide and remove the bar from the selected page; the
                // cancelled branch also writes a status message.
                statusText.Text = "포장동영상 조회가 취소되었습니다.";
                radWaitingBar.StopWaiting();
                radWaitingBar.ResetWaiting();
                radWaitingBar.Visible = false;
                generalSettingPageView.SelectedPage.Controls.Remove(radWaitingBar);
            }
            // 작업 완료시
            else
            {
                radWaitingBar.StopWaiting();
                radWaitingBar.ResetWaiting();
                radWaitingBar.Visible = false;
                generalSettingPageView.SelectedPage.Controls.Remove(radWaitingBar);
            }
        }
        // 로딩바 텍스트
        delegate void SetWaitingBarTextCallBack(string text);
        /// <summary>
        /// Can be called from the worker or the UI thread. When InvokeRequired is true, it calls
        /// itself again through Invoke on the bar's owning thread, and that second pass sets the
        /// text directly.
        /// </summary>
        private void SetWaitingBarText(string text)
        {
            if (this.radWaitingBar.InvokeRequired)
            {
                SetWaitingBarTextCallBack d = new SetWaitingBarTextCallBack(SetWaitingBarText);
                this.Invoke(d, new object[] { text });
            }
            else
            {
                this.radWaitingBar.Text = text;
            }
        }
        /// <summary>
        /// The background load starts first and isFormShown is set afterwards. The scanner handlers
        /// therefore react to user changes only once the form is on screen, after Load has filled
        /// the lists.
        /// </summary>
        private void GeneralSettingForm_Shown(object sender, EventArgs e)
        {
            //Load Process
            loadBackgroundWorker_Start();
            isFormShown = true;
        }

        //기본정보 항목
        private void generalSaveBtn_Click(object sender, EventArgs e)
        {
            // Saves the general page to three stores in order: service flags to user_service over
            // the service connection, then folders, sync, auto-delete and screen options to the
            // XML file, then the matching GlobalValue fields. An exception at any step skips the
            // rest and shows its message in the status strip.
            try
            {
                // string.Format writes the booleans as True or False, which MySQL accepts as
                // boolean literals; the customer ID comes from the globals.
                string updateService_query = string.Format("UPDATE user_service SET wms_enable = {0}, use_order_db = {1}, use_finish_when_check_all = {2}, use_product_db = {3}, replace_name_with_db = {4} WHERE customer_id = '{5}'", enableWMSCheckBox.Checked, useDatabaseCheckBox.Checked, useFinishWhenCheckAllCheckBox.Checked, useProductDBCBox.Checked, changeProductNameCBox.Checked, GlobalValue.Customer.ID);
                MySQL _mysql_service = new MySQL(GlobalValue.Database.SERVICE_CONNECTION_STRING);
                _mysql_service.NonQueryEx(updateService_query);

                // The file is loaded, edited and saved as a whole. Each SelectNodes(...)[0]
                // expects its section and child element to exist; a missing one throws into the
                // catch before the file is saved.
                XmlDocument doc = new XmlDocument();
                doc.Load(GlobalValue.Path.CONFIG_FILE);
                XmlNodeList nodeList = doc.SelectNodes("CONFIG/EXCEL");
                // The EXCEL section holds the order and export folders. RECORDING below holds the
                // recording folder, player, sync and auto-delete settings, and SCREEN holds the
                // window options.
                nodeList[0].SelectSingleNode("ORDER_FOLDER").InnerText = orderFileBrowserEditor.Value;
                nodeList[0].SelectSingleNode("SAVE_FOLDER").InnerText = exportFileBrowseEditor.Value;

                XmlNodeList nodeList2 = doc.SelectNodes("CONFIG/RECORDING");
                nodeList2[0].SelectSingleNode("SAVE_FOLDER").InnerText = saveFolderBrowseEditor.Value;
                nodeList2[0].SelectSingleNode("PLAYER").InnerText = playerBrowseEditor.Value;
                nodeList2[0].SelectSingleNode("SYNC_FOLDER").InnerText = syncFolderBrowseEditor.Value;
                nodeList2[0].SelectSingleNode("VIDEO_SYNC").InnerText = useVideoSync.Checked.ToString();

                nodeList2[0].SelectSingleNode("AUTO_DELETE").InnerText = useAutoDelete.Checked.ToString();
                nodeList2[0].SelectSingleNode("DELETE_DAYS_BEFORE").InnerText = deleteDaysBeforeSpinEditor.Value.ToString();

                XmlNodeList nodeList3 = doc.SelectNodes("CONFIG/SCREEN");
                nodeList3[0].SelectSingleNode("DEFAULT_SIZE").InnerText = defaultSreenCheckBox.Checked.ToString();
                nodeList3[0].SelectSingleNode("RECORDING_FORM_OPEN").InnerText = recordingFormOpenCheckBox.Checked.ToString();
                nodeList3[0].SelectSingleNode("AUTO_POPUP_CLOSE").InnerText = autoCloseCheckBox.Checked.ToString();
                nodeList3[0].SelectSingleNode("AUTO_POPUP_CLOSE_TIME").InnerText = autoCloseSpinEditor.Value.ToString();

                doc.Save(GlobalValue.Path.CONFIG_FILE);

                // The globals change only after doc.Save returns, so a failed file write leaves
                // them at their old values, although the user_service update has already run by
                // then.
                GlobalValue.Path.ORDER_FILE = orderFileBrowserEditor.Value;
                GlobalValue.Path.SAVE_FILE = exportFileBrowseEditor.Value;

                GlobalValue.Recording.SAVE_PATH = saveFolderBrowseEditor.Value;
                GlobalValue.Recording.PLAYER = playerBrowseEditor.Value;
                GlobalValue.Recording.SYNC_PATH = syncFolderBrowseEditor.Value;
                GlobalValue.Recording.USE_VIDEO_SYNC = useVideoSync.Checked;

                GlobalValue.WMS.ENABLE = enableWMSCheckBox.Checked;
                GlobalValue.Recording.USE_ORDER_DB = useDatabaseCheckBox.Checked;
                GlobalValue.Recording.USE_FINISH_WHEN_CHECK_ALL = useFinishWhenCheckAllCheckBox.Checked;
                GlobalValue.Product.USE_PRODUCT_DB = useProductDBCBox.Checked;
                GlobalValue.Product.REPLACE_NAME_WITH_DB = changeProductNameCBox.Checked;
                GlobalValue.Recording.USE_AUTO_DELETE = useAutoDelete.Checked;
                // Spin editor values are decimals. Convert.ToInt32 rounds to the nearest integer,
                // with halves going to the even number, so 2.5 becomes 2 and 3.5 becomes 4.
                GlobalValue.Recording.DELETE_DAYS_BEFORE = Convert.ToInt32(deleteDaysBeforeSpinEditor.Value);
                GlobalValue.Screen.DEFAULT_SIZE_ENABLE = defaultSreenCheckBox.Checked;
                GlobalValue.Screen.RECORDING_FORM_OPEN = recordingFormOpenCheckBox.Checked;
                GlobalValue.Screen.USE_AUTO_POPUP_CLOSE = autoCloseCheckBox.Checked;
                GlobalValue.Screen.AUTO_POPUP_CLOSE_TIME = Convert.ToInt32(autoCloseSpinEditor.Value);

                statusText.Image = Properties.Resources.ok_20x20;
                statusText.Text = "기본 설정이 저장되었습니다.";
            }
            catch (Exception ex)
            {
                statusText.Image = Properties.Resources.error_20x20;
                statusText.Text = string.Format("기본 설정 저장중 오류가 발생하였습니다. ({0})", ex.Message);
            }
        }
        //바코드 스캐너 설정 저장
        private void saveBarcodeScannerButton_Click(object sender, EventArgs e)
        {
            // Validation, saving and the reader restart all happen in saveBarcodeScannerSetting.
            saveBarcodeScannerSetting();
        }

        //디비 설정 저장
        private void databaseSaveBtn_Click(object sender, EventArgs e)
        {
            //디비 저장 누를때 테스트 하기 전에는 저장되지 않게~
            string db_connection_tempString = GlobalValue.Database.DATA_CONNECTION_STRING;

            radWaitingBar.Visible = true;
            radWaitingBar.StartWaiting();

            // The global connection string is replaced before the MySQL object is created and the
            // probe query runs. The previous value held in db_connection_tempString is put back
            // only if the probe fails; on success the new string stays in effect.
            GlobalValue.Database.DATA_CONNECTION_STRING = string.Format("Server={0};Port={1};Database={2};Uid={3};Pwd={4};CharSet=utf8mb4;Convert Zero Datetime=True", this.databaseServerTBox.Text,
                                                                        this.databasePortTBox.Text, this.databaseTBox.Text, this.databaseIdTBox.Text, this.databasePasswordTBox.Text);

            MySQL my = new MySQL();
            DataTable dt = my.Query(@"SELECT CONNECTION_ID();");

            radWaitingBar.StopWaiting();
            radWaitingBar.Visible = false;

            // A probe that returns at least one row counts as a working connection. Only then are
            // the individual parts copied into the globals and written to user_service.
            if (dt.Rows.Count > 0)
            {
                GlobalValue.Database.DATA_HOST = this.databaseServerTBox.Text;
                GlobalValue.Database.DATA_PORT = this.databasePortTBox.Text;
                GlobalValue.Database.DATA_NAME = this.databaseTBox.Text;
                GlobalValue.Database.DATA_ID = this.databaseIdTBox.Text;
                GlobalValue.Database.DATA_PASSWORD = this.databasePasswordTBox.Text;
                // The login reads the data database from user_service, so it is kept there.
                using (MySqlConnection connection = new MySqlConnection(GlobalValue.Database.SERVICE_CONNECTION_STRING))
                using (MySqlCommand command = new MySqlCommand("UPDATE user_service SET db_server = @db_server, db_port = @db_port, `database` = @database, db_id = @db_id, db_password = @db_password WHERE customer_id = @customer_id", connection))
                {
                    // These values are passed as command parameters, so they need no escaping. The
                    // command opens its own connection to the service database, and the using
                    // blocks dispose both objects.
                    command.Parameters.AddWithValue("@db_server", GlobalValue.Database.DATA_HOST);
                    command.Parameters.AddWithValue("@db_port", GlobalValue.Database.DATA_PORT);
                    command.Parameters.AddWithValue("@database", GlobalValue.Database.DATA_NAME);
                    command.Parameters.AddWithValue("@db_id", GlobalValue.Database.DATA_ID);
                    command.Parameters.AddWithValue("@db_password", GlobalValue.Database.DATA_PASSWORD);
                    command.Parameters.AddWithValue("@customer_id", GlobalValue.Customer.ID);
                    connection.Open();
                    command.ExecuteNonQuery();
                }
                statusText.Image = Properties.Resources.ok_20x20;
                statusText.Text = "데이터베이스 설정이 저장되었습니다.";
            }
            else
            {
                // On failure the previous connection string is restored, so the rest of the
                // program keeps the old database. The failure is shown in both the status strip
                // and a message box.
                GlobalValue.Database.DATA_CONNECTION_STRING = db_connection_tempString;
                statusText.Image = Properties.Resources.error_20x20;
                statusText.Text = "데이터베이스 저장에 실패하였습니다. 데이터베이스 접속에 오류가 발생하고 있습니다.";
                RadMessageBox.Show("데이터베이스 저장에 실패하였습니다. 데이터베이스 접속에 오류가 발생하고 있습니다.", "저장", MessageBoxButtons.OK, RadMessageIcon.Exclamation);
            }
        }
        /// <summary>
        /// Saves the company contact fields and the user's own contact fields with two updates.
        /// Business number, company name and owner are not part of the company update, so those
        /// boxes are not saved here even for the master account.
        /// </summary>
        private void saveBtn_Click(object sender, EventArgs e)
        {
            try
            {
                MySQL _mysql = new MySQL();

                // Every typed value goes through EscapeSqlValue before being placed in quotes; the
                // customer ID comes from the globals.
                string query = string.Format("UPDATE user_company SET zipcode = '{0}', address = '{1}', phone = '{2}', fax = '{3}', biz_type = '{4}', biz_type2 = '{5}', tax_admin_name = '{6}',tax_admin_phone = '{7}',tax_admin_email = '{8}' WHERE customer_id = '{9}'", EscapeSqlValue(zipcodeBTBox.Text), EscapeSqlValue(addressTBox.Text), EscapeSqlValue(companyPhoneTBox.Text), EscapeSqlValue(companyFaxTBox.Text), EscapeSqlValue(companyBizType1TBox.Text), EscapeSqlValue(companyBizType2TBox.Text), EscapeSqlValue(taxAdminNameTBox.Text), EscapeSqlValue(taxAdminPhoneTBox.Text), EscapeSqlValue(taxAdminEmailTBox.Text), GlobalValue.Customer.ID);
                _mysql.NonQuery(query);

                // Only the logged-in user's row is changed, using the same key LoadUserInfo read
                // with.
                query = string.Format("UPDATE user_data SET user_name = '{0}', user_phone_desk = '{1}', user_phone_cell = '{2}', user_email = '{3}' WHERE customer_id = '{4}' AND user_id = '{5}'", EscapeSqlValue(userNameTBox.Text), EscapeSqlValue(userPhoneTBox.Text), EscapeSqlValue(userCellPhoneTBox.Text), EscapeSqlValue(userEmailTBox.Text), GlobalValue.Customer.ID, GlobalValue.Customer.LOGIN_USER);
                _mysql.NonQuery(query);

                statusText.Image = Properties.Resources.ok_20x20;
                statusText.Text = "사용자정보가 저장되었습니다.";
            }
            catch (Exception ex)
            {

                statusText.Image = Properties.Resources.error_20x20;
                statusText.Text = string.Format("사용자정보 저장중 오류가 발생하였습니다. ({0})", ex.Message);
            }
        }

        //디비 연결 테스트
        private void databaseTestBtn_Click(object sender, EventArgs e)
        {
            //디비 테스트 버튼 눌러도 저장되지 않게~
            string db_connection_tempString = GlobalValue.Database.DATA_CONNECTION_STRING;

            radWaitingBar.Visible = true;
            radWaitingBar.StartWaiting();

            // Same string layout as databaseSaveBtn_Click. The previous value is held in
            // db_connection_tempString and put back after the test.
            GlobalValue.Database.DATA_CONNECTION_STRING = string.Format("Server={0};Port={1};Database={2};Uid={3};Pwd={4};CharSet=utf8mb4;Convert Zero Datetime=True", this.databaseServerTBox.Text, this.databasePortTBox.Text, this.databaseTBox.Text, this.databaseIdTBox.Text, this.databasePasswordTBox.Text);

            // The probe result is taken and the previous connection string restored before the
            // result is judged, so a test that returns normally leaves the active connection
            // unchanged.
            MySQL my = new MySQL();
            DataTable dt = my.Query(@"SELECT CONNECTION_ID();");
            GlobalValue.Database.DATA_CONNECTION_STRING = db_connection_tempString;

            radWaitingBar.StopWaiting();
            radWaitingBar.Visible = false;

            // Success means the connection query returned at least one row.
            if (dt.Rows.Count > 0)
            {
                statusText.Image = Properties.Resources.ok_20x20;
                statusText.Text = "데이터베이스 접속 테스트에 성공하였습니다.";
            }
            else
            {
                //연결 실패시 dt.Rows.Count = 0;
                statusText.Image = Properties.Resources.error_20x20;
                statusText.Text = "데이터베이스 접속 테스트에 실패하였습니다.";
                RadMessageBox.Show("데이터베이스 접속 테스트 실패하였습니다.", "접속테스트", MessageBoxButtons.OK, RadMessageIcon.Exclamation);
            }
        }

        //비밀번호 변경
        private void changePasswordBtn_Click(object sender, EventArgs e)
        {
            // The password change happens entirely in its own modal dialog, and nothing on this
            // form is refreshed afterwards.
            ChangePasswordForm changePasswordForm = new ChangePasswordForm();
            changePasswordForm.ShowDialog();
        }

        //우편번호 검색 클릭시
        private void zipcodeButtonElement_Click(object sender, EventArgs e)
        {
            Console.WriteLine("써치 아이콘 클릭");
            // The search dialog reports the chosen zipcode and address through its
            // setAddressEvent, and updateZipcodeAddress writes them into the two boxes.
            SearchZipcodeForm zipcodeForm = new SearchZipcodeForm();
            zipcodeForm.setAddressEvent += new SearchZipcodeForm.SetAddressEvent(updateZipcodeAddress);
            zipcodeForm.URL("http://postcode.map.daum.net/search?origin=http%3A%2F%2Fpostcode.map.daum.net&indaum=off&banner=on&mode=transmit&vt=popup&am=on&ani=off&sd=on&plrg=&plrgt=1.5&hmb=off&heb=off&asea=off&smh=off&zo=off&us=on&msi=10&ahs=off&whas=500&sm=on&a51=off&zn=Y&fullpath=%2Fguide");
            // After an OK result, the address gets a trailing space and the caret moves to its
            // end, ready for the rest of the address to be typed.
            if (zipcodeForm.ShowDialog() == DialogResult.OK)
            {
                addressTBox.Focus();
                addressTBox.Text = addressTBox.Text + " ";
                addressTBox.Select(addressTBox.Text.Length, 0);

            }
        }
        /// <summary>
        /// Handler for the zipcode dialog's event. It overwrites both boxes, replacing any address
        /// typed before the search.
        /// </summary>
        private void updateZipcodeAddress(string zipcode, string address)
        {
            zipcodeBTBox.Text = zipcode;
            addressTBox.Text = address;
        }

        private void helpButtonElement_Click(object sender, EventArgs e)
        {
            // 현재 페이지 확인후 웹페이지 가이드 화면으로 연결 
            string webURLAddress = "https://help.example/articles/4";

            // The help article is chosen by the selected page's designer Name. A page whose name
            // is not listed, such as the database page, keeps the general page's default article.
            switch (generalSettingPageView.SelectedPage.Name)
            {
                case "generalPageViewPage":
                    webURLAddress = "https://help.example/articles/4";
                    break;
                case "general2PageViewPage":
                    webURLAddress = "https://help.example/articles/80";
                    break;
                case "cameraPageViewPage":
                    webURLAddress = "https://help.example/articles/5";
                    break;
                case "barcodePageViewPage":
                    webURLAddress = "https://help.example/articles/6";
                    break;
                case "userInfoPageViewPage":
                    webURLAddress = "https://help.example/articles/7";
                    break;
                case "printerPageViewPage":
                    webURLAddress = "https://help.example/articles/46";
                    break;
                case "additionalUsersPageViewPageViewPage":
                    webURLAddress = "https://help.example/articles/55";
                    break;
            }

            // Process.Start passes the address to the shell to open.
            Process.Start(webURLAddress);
        }

        /// <summary>
        /// Same rule as in SetGlobalValue: the sync folder can be edited only while video sync is
        /// on. Its value is kept when the option is turned off and is still saved.
        /// </summary>
        private void useVideoSync_ToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            if (args.ToggleState == ToggleState.On)
            {
                syncFolderBrowseEditor.Enabled = true;
            }
            else
            {
                syncFolderBrowseEditor.Enabled = false;
            }
        }

        //프린터 설정 저장
        private void savePrinterButton_Click(object sender, EventArgs e)
        {
            try
            {
                // The displayed texts are read by index. Selecting a placeholder entry does not
                // overwrite the stored choice, so saving with a placeholder selected keeps the
                // previous printer or paper.
                string barcodePrinterItem = printerDropDownList.Items[printerDropDownList.SelectedIndex].Text;
                string paperItem = paperDropDownList.Items[paperDropDownList.SelectedIndex].Text;

                if (barcodePrinterItem != "미지정")
                {
                    GlobalValue.Printer.BARCODE = barcodePrinterItem;
                }
                if (paperItem != "미지정")
                {
                    GlobalValue.Printer.PAPER = paperItem;
                }

                // The XML is written from the globals rather than from the lists, so it receives
                // the previous values when a placeholder was selected.
                XmlDocument doc = new XmlDocument();
                doc.Load(GlobalValue.Path.CONFIG_FILE);
                XmlNodeList nodeList = doc.SelectNodes("CONFIG/PRINTER");
                nodeList[0].SelectSingleNode("BARCODE").InnerText = GlobalValue.Printer.BARCODE;
                nodeList[0].SelectSingleNode("PAPER").InnerText = GlobalValue.Printer.PAPER;

                doc.Save(GlobalValue.Path.CONFIG_FILE);

                statusText.Image = Properties.Resources.ok_20x20;
                statusText.Text = "프린터 설정이 저장되었습니다.";
            }
            catch (Exception ex)
            {
                statusText.Image = Properties.Resources.error_20x20;
                statusText.Text = string.Format("프린터 설정 저장중 오류가 발생하였습니다. ({0})", ex.Message);
            }
        }

        //포장대 정보 DB 활성화
        private void enableWMSCheckBox_ToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            // WMS linkage and the order-database option cannot both be on: turning WMS on clears
            // and locks the order-database box, and turning it off unlocks it.
            if (args.ToggleState == ToggleState.On)
            {
                //DB에서 가져오기 비활성화
                useDatabaseCheckBox.Enabled = false;
                useDatabaseCheckBox.Checked = false;
            }
            else
            {
                useDatabaseCheckBox.Enabled = true;
            }
        }

        //포장대 정보 DB
        private void useDatabaseCheckBox_ToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            // In the other direction, turning on the order database clears and locks WMS only when
            // the WMS feature is available. Turning it off re-enables WMS only then, so an
            // unavailable WMS box stays disabled as SetGlobalValue left it.
            if (args.ToggleState == ToggleState.On)
            {
                //WMS 연동 비활성화
                if (GlobalValue.WMS.USE)//wms 연동 활성화 상태이면 비활성화해준다.
                {
                    enableWMSCheckBox.Enabled = false;
                    enableWMSCheckBox.Checked = false;
                }
            }
            else
            {
                //WMS 연동 활성화
                if (GlobalValue.WMS.USE)
                {
                    enableWMSCheckBox.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Load runs after the constructor and before Shown. It fills the second general page, the
        /// scanner page for the saved mode, and the camera lists for the saved recording engine.
        /// </summary>
        private void GeneralSettingForm_Load(object sender, EventArgs e)
        {
            LoadGeneral2Settings();
            LoadBacodeScannerSettings(GlobalValue.BarcodeScanner.BACODE_SCANNER_MODE);
            LoadCameraSettings(GlobalValue.Recording.USE_FAST_RECORDING);

        }
        /// <summary>
        /// Switching the recording engine rebuilds the camera, codec, audio and resolution lists
        /// for the other engine and selects the saved values again.
        /// </summary>
        private void fastRecordingToggleSwitch_ValueChanged(object sender, EventArgs e)
        {
            LoadCameraSettings(fastRecordingToggleSwitch.Value);
        }

        /// <summary>
        /// Releases the device objects when the window closes. Each is nulled after release, so a
        /// later pass through here skips it.
        /// </summary>
        private void GeneralSettingForm_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            if (barcode_scanner != null)
            {
                barcode_scanner.closeScanner();
                barcode_scanner = null;
            }

            if (_mediaFoundationNet != null)
            {
                _mediaFoundationNet.Dispose();
                _mediaFoundationNet = null;
            }

            if (previewCapture != null)
            {
                previewCapture.Dispose();
                previewCapture = null;
            }
        }

        private void backupButton_Click(object sender, EventArgs e)
        {
            // The local data file is %APPDATA%\IxnoRia\{customer ID}.dat; for ID "abc" that
            // is ...\IxnoRia\abc.dat.
            string dbName = string.Format("{0}.dat", GlobalValue.Customer.ID);
            string userPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            string fullDbPath = string.Format(@"{0}\IxnoRia", userPath);
            string realPath = string.Format(@"{0}\{1}", fullDbPath, dbName);

            // Without the local data file there is nothing to copy, so the user is told and the
            // save dialog is not opened.
            if (File.Exists(realPath) == false)
            {
                RadMessageBox.Show("로컬 데이터가 생성되지 않아 백업을 할 수 없습니다.", "데이터 백업", MessageBoxButtons.OK, RadMessageIcon.Info);
                return;
            }

            // The dialog opens in the export folder with a .dat filter. The suggested name is a
            // fixed prefix, the customer ID and a yyyyMMddHHmmss timestamp, so for ID abc it is
            // the prefix, _abc_ and 14 digits.
            backupSaveFileDialog.InitialDirectory = GlobalValue.Path.SAVE_FILE;
            backupSaveFileDialog.Filter = "데이터 파일 (*.dat)|*.dat";
            backupSaveFileDialog.DefaultExt = "dat";
            backupSaveFileDialog.AddExtension = true;
            backupSaveFileDialog.FileName = "패킹모니터_" + GlobalValue.Customer.ID + "_" + DateTime.Now.ToString("yyyyMMddHHmmss");

            if (backupSaveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                try
                {
                    // An existing target file is overwritten. A copied file keeps the source's
                    // last-write time, so it is reset to now to mark when the backup was made.
                    File.Copy(realPath, backupSaveFileDialog.FileName, true);
                    File.SetLastWriteTime(backupSaveFileDialog.FileName, DateTime.Now);

                    RadMessageBox.Show("저장이 완료되었습니다.", "데이터 백업", MessageBoxButtons.OK, RadMessageIcon.None);
                }
                catch (Exception ex)
                {
                    RadMessageBox.Show(ex.Message, "데이터 백업", MessageBoxButtons.OK, RadMessageIcon.Error);
                }
            }
        }

        /// <summary>
        /// Designer dispose pattern: the components container is disposed only on an explicit
        /// dispose, then the base form disposes itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Loads the auto-stop flag and timeout. The timeout editor is enabled only while auto-stop
        /// is on, and recordingTimeoutCheckBox_ToggleStateChanged keeps it that way afterwards.
        /// </summary>
        public void LoadGeneral2Settings()
        {
            recordingTimeoutCheckBox.Checked = GlobalValue.Recording.USE_AUTO_STOP;
            recordingTimeoutSpinEditor.Value = GlobalValue.Recording.STOP_TIMEOUT;

            if (GlobalValue.Recording.USE_AUTO_STOP == true)
            {
                recordingTimeoutSpinEditor.Enabled = true;
            }
            else
            {
                recordingTimeoutSpinEditor.Enabled = false;
            }
        }

        private void general2SaveButton_Click(object sender, EventArgs e)
        {
            try
            {
                // Only the auto-stop and timeout elements of the RECORDING section change; every
                // other setting in the file is saved back as loaded. The globals follow only after
                // the file is saved.
                XmlDocument doc = new XmlDocument();
                doc.Load(GlobalValue.Path.CONFIG_FILE);

                XmlNodeList nodeList2 = doc.SelectNodes("CONFIG/RECORDING");
                nodeList2[0].SelectSingleNode("AUTO_STOP").InnerText = recordingTimeoutCheckBox.Checked.ToString();
                nodeList2[0].SelectSingleNode("STOP_TIMEOUT").InnerText = recordingTimeoutSpinEditor.Value.ToString();

                doc.Save(GlobalValue.Path.CONFIG_FILE);

                GlobalValue.Recording.USE_AUTO_STOP = recordingTimeoutCheckBox.Checked;
                GlobalValue.Recording.STOP_TIMEOUT = Convert.ToInt32(recordingTimeoutSpinEditor.Value);

                statusText.Image = Properties.Resources.ok_20x20;
                statusText.Text = "기본설정2가 저장되었습니다.";
            }
            catch (Exception ex)
            {
                statusText.Image = Properties.Resources.error_20x20;
                statusText.Text = string.Format("기본설정2 저장중 오류가 발생하였습니다. ({0})", ex.Message);
            }
        }

        private void recordingTimeoutCheckBox_ToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            this.recordingTimeoutCheckBox.ToggleState = args.ToggleState;

            // Timeout editing follows the checkbox; the value is still saved while the editor is
            // disabled.
            if (args.ToggleState == ToggleState.On)
            {
                recordingTimeoutSpinEditor.Enabled = true;
            }
            else
            {
                recordingTimeoutSpinEditor.Enabled = false;
            }
        }
        /// <summary>
        /// 바코드 스캐너 설정 화면 로드
        /// </summary>
        /// <param name="scannerMode"></param>
        private void LoadBacodeScannerSettings(int scannerMode)
        {
            // Fills the scanner page from the saved mode in GlobalValue and sets the mode list's
            // index from the same value, so the lists match the mode shown.
            log.Debug("바코드 스케너 리스트 작성");

            // Both lists are cleared and start again with the placeholder at index 0, which the
            // selection and save checks treat as no scanner.
            handFreeScannerDropDownList.Items.Clear();
            handHeldScannerDropDownList.Items.Clear();
            scannerStatusLabel.Text = "";

            RadListDataItem item = new RadListDataItem();
            item.Text = "미지정";
            handFreeScannerDropDownList.Items.Add(item);

            RadListDataItem item2 = new RadListDataItem();
            item2.Text = "미지정";
            handHeldScannerDropDownList.Items.Add(item2);

            // This runs during Load, before isFormShown is set, so
            // barcodeScannerModeDropDownList_SelectedIndexChanged ignores it and the lists are not
            // rebuilt a second time.
            barcodeScannerModeDropDownList.SelectedIndex = GlobalValue.BarcodeScanner.BACODE_SCANNER_MODE;
            if (GlobalValue.BarcodeScanner.BACODE_SCANNER_MODE == 0)
            {
                useOneBarcodeScannerCheckBox.Checked = GlobalValue.BarcodeScanner.USE_ONE_SCANNER;
                useOneBarcodeScannerCheckBox.Enabled = false;
                handFreeScannerDropDownList.Enabled = false;
                handFreeScannerDropDownList.SelectedIndex = 0;
                handHeldScannerDropDownList.Enabled = false;
                handHeldScannerDropDownList.SelectedIndex = 0;
                scannerStatusLabel.Text = "※ 키보도 입력과 동일하게 동작합니다.";
            }
            else if (GlobalValue.BarcodeScanner.BACODE_SCANNER_MODE == 1)
            {
                useOneBarcodeScannerCheckBox.Checked = GlobalValue.BarcodeScanner.USE_ONE_SCANNER;
                useOneBarcodeScannerCheckBox.Enabled = true;

                // Serial devices are found through WMI by asking for Plug and Play entities whose
                // name contains (COM. The first part of the name in parentheses is the port: a
                // device named Serial Device (COM3) gives COM3, and its list entry is the port, a
                // hyphen and the device ID.
                using (var searcher = new ManagementObjectSearcher("SELECT * FROM Win32_PnPEntity WHERE Name LIKE '%(COM%'"))
                {
                    foreach (ManagementBaseObject device in searcher.Get())
                    {
                        string name = device["Name"].ToString();
                        string deviceID = device["DeviceID"].ToString();
                        // COM 포트 정보 추출    
                        Match match = Regex.Match(name, @"\((.*?)\)");
                        // Names with nothing in parentheses are skipped. Because each entry
                        // includes the device ID, a saved scanner is found again only when both
                        // its port and its device ID are unchanged.
                        if (match.Success)
                        {
                            string comPort = match.Groups[1].Value;
                            log.Debug(comPort + "-" + deviceID);
                            handFreeScannerDropDownList.Items.Add(comPort + "-" + deviceID);
                            handHeldScannerDropDownList.Items.Add(comPort + "-" + deviceID);
                        }
                    }
                }
                // 상품용 초기 설정
                int handHeldIndex = handHeldScannerDropDownList.Items.IndexOf(GlobalValue.BarcodeScanner.HAND_HELD_SCANNER);

                // Index 0 is the placeholder, so only a match above 0 selects the saved scanner;
                // otherwise the placeholder is shown.
                if (handHeldIndex > 0)
                    handHeldScannerDropDownList.SelectedIndex = handHeldIndex;
                else
                    handHeldScannerDropDownList.SelectedIndex = 0;
                handHeldScannerDropDownList.Enabled = true;
                // 송장용 초기 설정
                if (GlobalValue.BarcodeScanner.USE_ONE_SCANNER == true)
                {
                    handFreeScannerDropDownList.Enabled = false;
                    handFreeScannerDropDownList.SelectedIndex = 0;
                }
                else
                {
                    int handFreeIndex = handFreeScannerDropDownList.Items.IndexOf(GlobalValue.BarcodeScanner.HAND_FREE_SCANNER);

                    if (handFreeIndex > 0)
                        handFreeScannerDropDownList.SelectedIndex = handFreeIndex;
                    else
                        handFreeScannerDropDownList.SelectedIndex = 0;
                    handFreeScannerDropDownList.Enabled = true;
                }
                scannerStatusLabel.Text = "※ 바코드 스캐너를 SERIAL 모드로 변경하고 할당된 COM를 선택합니다.";
            }
            else if (GlobalValue.BarcodeScanner.BACODE_SCANNER_MODE == 2)
            {
                useOneBarcodeScannerCheckBox.Checked = GlobalValue.BarcodeScanner.USE_ONE_SCANNER;
                useOneBarcodeScannerCheckBox.Enabled = true;
                //플래그 해제 상태일 때
                if (checkSNAPI() == false)
                {
                    // When the scanner driver's registry key is missing, the page stops here with
                    // only the placeholders in both lists and a message in the status label.
                    scannerStatusLabel.Text = "Zebra 바코드 스케너가 SNAPI 모드로 사용 설정이 되어있으나 드라이버가 설치되지 않았습니다.";
                    return;
                }
                // An existing scanner object is reused here, whereas
                // BarcodeScannerModeChangedEvent builds a new one. performGetScanner is called
                // once when the object is created, and GetScannerList supplies the rows listed
                // below.
                if (barcode_scanner == null)
                {
                    barcode_scanner = new Barcode();
                    barcode_scanner.performGetScanner();
                }
                // Each scanner becomes one item in each list with the same text built from the
                // model and serial columns, so the two lists line up index by index.
                foreach (DataRow dr in barcode_scanner.GetScannerList().Rows)
                {
                    RadListDataItem row = new RadListDataItem();
                    row.Text = string.Format("ZEBRA / {0} / {1}", dr["model"].ToString(), dr["serial"].ToString());
                    handFreeScannerDropDownList.Items.Add(row);

                    RadListDataItem row2 = new RadListDataItem();
                    row2.Text = string.Format("ZEBRA / {0} / {1}", dr["model"].ToString(), dr["serial"].ToString());
                    handHeldScannerDropDownList.Items.Add(row2);
                }


                // 상품용 초기 설정
                int handHeldIndex = handHeldScannerDropDownList.Items.IndexOf(GlobalValue.BarcodeScanner.HAND_HELD_SCANNER);

                if (handHeldIndex > 0)
                    handHeldScannerDropDownList.SelectedIndex = handHeldIndex;
                else
                    handHeldScannerDropDownList.SelectedIndex = 0;
                handHeldScannerDropDownList.Enabled = true;
                // 송장용 초기 설정
                if (GlobalValue.BarcodeScanner.USE_ONE_SCANNER == true)
                {
                    handFreeScannerDropDownList.Enabled = false;
                    handFreeScannerDropDownList.SelectedIndex = 0;
                }
                else
                {
                    int handFreeIndex = handFreeScannerDropDownList.Items.IndexOf(GlobalValue.BarcodeScanner.HAND_FREE_SCANNER);

                    if (handFreeIndex > 0)
                        handFreeScannerDropDownList.SelectedIndex = handFreeIndex;
                    else
                        handFreeScannerDropDownList.SelectedIndex = 0;
                    handFreeScannerDropDownList.Enabled = true;
                }
                scannerStatusLabel.Text = "※ 바코드 스캐너를 SNAPI 모드로 변경하고 리스트에서 스캐너를 선택합니다.";
            }
        }
        /// <summary>
        /// 바코드 스캐너 모드 변경 이벤트
        /// </summary>
        /// <param name="scannerMode"></param>
        private void BarcodeScannerModeChangedEvent(int scannerMode)
        {
            // Runs when the user picks another mode after the form is shown. It rebuilds the lists
            // like LoadBacodeScannerSettings, but takes the one-scanner state from the checkbox
            // instead of the saved setting. In mode 2 it also recreates the scanner object so the
            // list is enumerated again.
            log.Debug(string.Format("바코드 스케너 다시 리스트 작성 ({0})", scannerMode));
            handFreeScannerDropDownList.Items.Clear();
            handHeldScannerDropDownList.Items.Clear();
            scannerStatusLabel.Text = "";

            RadListDataItem item = new RadListDataItem();
            item.Text = "미지정";
            handFreeScannerDropDownList.Items.Add(item);

            RadListDataItem item2 = new RadListDataItem();
            item2.Text = "미지정";
            handHeldScannerDropDownList.Items.Add(item2);

            // Keyboard mode resets the one-scanner box to the saved value and locks both lists on
            // the placeholder; no device is chosen on this page in this mode.
            if (scannerMode == 0)
            {
                //스캐너 모드 KeyBoard Mode
                useOneBarcodeScannerCheckBox.Checked = GlobalValue.BarcodeScanner.USE_ONE_SCANNER;
                useOneBarcodeScannerCheckBox.Enabled = false;
                handFreeScannerDropDownList.Enabled = false;
                handFreeScannerDropDownList.SelectedIndex = 0;
                handHeldScannerDropDownList.Enabled = false;
                handHeldScannerDropDownList.SelectedIndex = 0;
                scannerStatusLabel.Text = "※ 키보도 입력과 동일하게 동작합니다.";
            }
            else if (scannerMode == 1)
            {
                //스캐너 모드 SERIAL
                useOneBarcodeScannerCheckBox.Enabled = true;

                // Same WMI enumeration and port-plus-device-ID entries as in
                // LoadBacodeScannerSettings.
                using (var searcher = new ManagementObjectSearcher("SELECT * FROM Win32_PnPEntity WHERE Name LIKE '%(COM%'"))
                {
                    foreach (ManagementBaseObject device in searcher.Get())
                    {
                        string name = device["Name"].ToString();
                        string deviceID = device["DeviceID"].ToString();
                        // COM 포트 정보 추출    
                        Match match = Regex.Match(name, @"\((.*?)\)");
                        if (match.Success)
                        {
                            string comPort = match.Groups[1].Value;
                            log.Debug(comPort + "-" + deviceID);
                            handFreeScannerDropDownList.Items.Add(comPort + "-" + deviceID);
                            handHeldScannerDropDownList.Items.Add(comPort + "-" + deviceID);
                        }
                    }
                }
                // 상품용 초기 설정
                int handHeldIndex = handHeldScannerDropDownList.Items.IndexOf(GlobalValue.BarcodeScanner.HAND_HELD_SCANNER);

                if (handHeldIndex > 0)
                    handHeldScannerDropDownList.SelectedIndex = handHeldIndex;
                else
                    handHeldScannerDropDownList.SelectedIndex = 0;
                handHeldScannerDropDownList.Enabled = true;
                // 송장용 초기 설정
                if (this.useOneBarcodeScannerCheckBox.Checked == true)
                {
                    handFreeScannerDropDownList.Enabled = false;
                    handFreeScannerDropDownList.SelectedIndex = 0;
                }
                else
                {
                    int handFreeIndex = handFreeScannerDropDownList.Items.IndexOf(GlobalValue.BarcodeScanner.HAND_FREE_SCANNER);

                    if (handFreeIndex > 0)
                        handFreeScannerDropDownList.SelectedIndex = handFreeIndex;
                    else
                        handFreeScannerDropDownList.SelectedIndex = 0;
                    handFreeScannerDropDownList.Enabled = true;
                }
                scannerStatusLabel.Text = "※ 바코드 스캐너를 SERIAL 모드로 변경하고 할당된 COM를 선택합니다.";
            }
            else if (scannerMode == 2)
            {
                //스캐너 모드 SNAPI
                useOneBarcodeScannerCheckBox.Enabled = true;

                // Without the driver key, the lists stay at the placeholder and the existing
                // scanner object is left as it is.
                if (checkSNAPI() == false)
                {
                    scannerStatusLabel.Text = "Zebra 바코드 스케너가 SNAPI 모드로 사용 설정이 되어있으나 드라이버가 설치되지 않았습니다.";
                    return;
                }

                scannerStatusLabel.Text = "";

                // The previous scanner object is closed before a new one is created and
                // enumerated, so the list shows the scanners present at this moment.
                if (barcode_scanner != null)
                {
                    barcode_scanner.closeScanner();
                    barcode_scanner = null;
                }

                barcode_scanner = new Barcode();
                barcode_scanner.performGetScanner();

                foreach (DataRow dr in barcode_scanner.GetScannerList().Rows)
                {
                    RadListDataItem row = new RadListDataItem();
                    row.Text = string.Format("ZEBRA / {0} / {1}", dr["model"].ToString(), dr["serial"].ToString());
                    handFreeScannerDropDownList.Items.Add(row);

                    RadListDataItem row2 = new RadListDataItem();
                    row2.Text = string.Format("ZEBRA / {0} / {1}", dr["model"].ToString(), dr["serial"].ToString());
                    handHeldScannerDropDownList.Items.Add(row2);
                }

                // 상품용 초기 설정
                int handHeldIndex = handHeldScannerDropDownList.Items.IndexOf(GlobalValue.BarcodeScanner.HAND_HELD_SCANNER);

                if (handHeldIndex > 0)
                    handHeldScannerDropDownList.SelectedIndex = handHeldIndex;
                else
                    handHeldScannerDropDownList.SelectedIndex = 0;
                handHeldScannerDropDownList.Enabled = true;
                // 송장용 초기 설정
                if (this.useOneBarcodeScannerCheckBox.Checked == true)
                {
                    handFreeScannerDropDownList.Enabled = false;
                    handFreeScannerDropDownList.SelectedIndex = 0;
                }
                else
                {
                    int handFreeIndex = handFreeScannerDropDownList.Items.IndexOf(GlobalValue.BarcodeScanner.HAND_FREE_SCANNER);

                    if (handFreeIndex > 0)
                        handFreeScannerDropDownList.SelectedIndex = handFreeIndex;
                    else
                        handFreeScannerDropDownList.SelectedIndex = 0;
                    handFreeScannerDropDownList.Enabled = true;
                }
                scannerStatusLabel.Text = "※ 바코드 스캐너를 SNAPI 모드로 변경하고 리스트에서 스캐너를 선택합니다.";
            }
        }
        /// <summary>
        /// 바코드 스캐너 1대용 사용 변경 이벤트
        /// </summary>
        /// <param name="isChecked"></param>
        private void UseOneBacodeScannerStateChangedEvent(bool isChecked)
        {
            // Checking the box locks the hand-free list on the placeholder. Unchecking it restores
            // the saved hand-free scanner if it is still listed, or the placeholder otherwise, and
            // unlocks the list.
            if (isChecked)
            {
                handFreeScannerDropDownList.Enabled = false;
                handFreeScannerDropDownList.SelectedIndex = 0;
            }
            else
            {
                int handFreeIndex = handFreeScannerDropDownList.Items.IndexOf(GlobalValue.BarcodeScanner.HAND_FREE_SCANNER);

                if (handFreeIndex > 0)
                    handFreeScannerDropDownList.SelectedIndex = handFreeIndex;
                else
                    handFreeScannerDropDownList.SelectedIndex = 0;

                handFreeScannerDropDownList.Enabled = true;
            }
        }
        /// <summary>
        /// Zebra Snapi 모드 사용시 자이브러리 설치 확인 메서드
        /// </summary>
        /// <returns></returns>
        private bool checkSNAPI()
        {
            // Returns true only when the scanner driver's registry key exists under HKLM SOFTWARE;
            // nothing inside the key is read.
            bool rtnFlag = false;
            // The registry view is matched to the operating system, so on 64-bit Windows a 32-bit
            // process reads the 64-bit hive instead of being redirected to WOW6432Node.
            if (Environment.Is64BitOperatingSystem)
            {
                using (Microsoft.Win32.RegistryKey localKey = Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.LocalMachine, Microsoft.Win32.RegistryView.Registry64))
                using (Microsoft.Win32.RegistryKey testKey = localKey.OpenSubKey(@"SOFTWARE\Zebra\Zebra Scanners\CoreScanner", false))
                {
                    if (testKey != null)
                    {
                        rtnFlag = true;
                    }
                }
            }
            else
            {
                using (Microsoft.Win32.RegistryKey localKey = Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.LocalMachine, Microsoft.Win32.RegistryView.Registry32))
                using (Microsoft.Win32.RegistryKey testKey = localKey.OpenSubKey(@"SOFTWARE\Zebra\Zebra Scanners\CoreScanner", false))
                {
                    if (testKey != null)
                    {
                        rtnFlag = true;
                    }
                }
            }
            return rtnFlag;
        }
        /// <summary>
        /// Checks the scanner page, stores the mode, one-scanner flag and device names in
        /// GlobalValue and the XML file, then has the MDI parent main form stop and start the right
        /// reader. A failed check returns and skips the restart too. A save exception is shown in
        /// the status strip, and the restart below still runs with the mode the globals hold.
        /// </summary>
        private void saveBarcodeScannerSetting()
        {
            try
            {
                // 바코드 스캐너 설정 유효성 검사
                if (barcodeScannerModeDropDownList.SelectedIndex == 1 || barcodeScannerModeDropDownList.SelectedIndex == 2)
                {
                    // 상품용 바코드 스캐너 미설정
                    if (handHeldScannerDropDownList.SelectedIndex == 0)
                    {
                        RadMessageBox.Show("상품용 바코드 스캐너가 설정되지 않았습니다.", "바코드 스캐너 설정", MessageBoxButtons.OK, RadMessageIcon.Error);
                        return;
                    }
                    // In serial and SNAPI modes a hand-held scanner is required. Without the
                    // one-scanner option, a hand-free scanner is also required and must differ
                    // from the hand-held one. Both lists are built in the same order, so equal
                    // indexes mean the same device; both at index 2, for example, is refused.
                    if (this.useOneBarcodeScannerCheckBox.Checked == false)
                    {
                        // 송장용 바코드 스캐너 미설정
                        if (handFreeScannerDropDownList.SelectedIndex == 0)
                        {
                            RadMessageBox.Show("송장용 바코드 스캐너가 설정되지 않았습니다.", "바코드 스캐너 설정", MessageBoxButtons.OK, RadMessageIcon.Error);
                            return;
                        }
                        // 상품용, 송장용 겹침
                        if (handHeldScannerDropDownList.SelectedIndex == handFreeScannerDropDownList.SelectedIndex)
                        {
                            RadMessageBox.Show("상품용, 송장용 바코드 스캐너가 동일하게 설정되었습니다.", "바코드 스캐너 설정", MessageBoxButtons.OK, RadMessageIcon.Error);
                            return;
                        }
                    }
                }

                // The mode is stored as the list index itself, so the list must keep its items in
                // order: 0 keyboard, 1 serial, 2 SNAPI.
                GlobalValue.BarcodeScanner.BACODE_SCANNER_MODE = barcodeScannerModeDropDownList.SelectedIndex;
                GlobalValue.BarcodeScanner.USE_ONE_SCANNER = useOneBarcodeScannerCheckBox.Checked;
                // Names are saved as the displayed text, which is what the load methods look up
                // with IndexOf. With the one-scanner option, the hand-free name is stored empty.
                GlobalValue.BarcodeScanner.HAND_HELD_SCANNER = handHeldScannerDropDownList.Text;

                if (useOneBarcodeScannerCheckBox.Checked)
                {
                    GlobalValue.BarcodeScanner.HAND_FREE_SCANNER = "";
                }
                else
                {
                    GlobalValue.BarcodeScanner.HAND_FREE_SCANNER = handFreeScannerDropDownList.Text;
                }

                XmlDocument doc = new XmlDocument();
                doc.Load(GlobalValue.Path.CONFIG_FILE);
                XmlNodeList nodeList = doc.SelectNodes("CONFIG/BARCODE_SCANNER");
                nodeList[0].SelectSingleNode("BARCODE_SCANNER_MODE").InnerText = GlobalValue.BarcodeScanner.BACODE_SCANNER_MODE.ToString();
                nodeList[0].SelectSingleNode("USE_ONE_BARCODE_SCANNER").InnerText = GlobalValue.BarcodeScanner.USE_ONE_SCANNER.ToString();
                // HAND_HELD_USE and HAND_FREE_USE are written back from the globals unchanged;
                // this page does not edit them.
                nodeList[0].SelectSingleNode("HAND_HELD_USE").InnerText = GlobalValue.BarcodeScanner.HAND_HELD_USE.ToString();
                nodeList[0].SelectSingleNode("HAND_HELD_SCANNER").InnerText = GlobalValue.BarcodeScanner.HAND_HELD_SCANNER;
                nodeList[0].SelectSingleNode("HAND_FREE_USE").InnerText = GlobalValue.BarcodeScanner.HAND_FREE_USE.ToString();
                nodeList[0].SelectSingleNode("HAND_FREE_SCANNER").InnerText = GlobalValue.BarcodeScanner.HAND_FREE_SCANNER;

                doc.Save(GlobalValue.Path.CONFIG_FILE);

                statusText.Image = Properties.Resources.ok_20x20;
                statusText.Text = "바코드스캐너 설정이 저장되었습니다.";
            }
            catch (Exception ex)
            {
                statusText.Image = Properties.Resources.error_20x20;
                statusText.Text = string.Format("바코드스캐너 설정 저장중 오류가 발생하였습니다. ({0})", ex.Message);
            }

            // Keyboard mode uses neither reader, so both are disposed and the label shows HID. The
            // cast yields null when this form is not an MDI child of MainForm, and then no reader
            // is touched.
            if (GlobalValue.BarcodeScanner.BACODE_SCANNER_MODE == 0)
            {
                //Dispose 방식으로 형변환 비활성화
                MainForm _main = this.MdiParent as MainForm;
                if (_main != null)
                {
                    _main.DisposeZebraBarcodeReader();
                    _main.DisposeZebraSerialBarcodeReader();
                    _main.setBarcodeScannerLabelElement("HID");
                }
            }
            else if (GlobalValue.BarcodeScanner.BACODE_SCANNER_MODE == 1)
            {
                // Serial mode first disposes the SNAPI reader, sets the label to SERIAL or SERIAL2
                // depending on whether one scanner is used, and then starts the serial reader.
                // SNAPI mode below does the same with the other reader.
                MainForm _main = this.MdiParent as MainForm;
                if (_main != null)
                {
                    _main.DisposeZebraBarcodeReader();
                    if (GlobalValue.BarcodeScanner.USE_ONE_SCANNER == true)
                    {
                        _main.setBarcodeScannerLabelElement("SERIAL");
                    }
                    else
                    {
                        _main.setBarcodeScannerLabelElement("SERIAL2");
                    }

                    _main.ZebraSerialBarcodeReader();
                }
            }
            else if (GlobalValue.BarcodeScanner.BACODE_SCANNER_MODE == 2)
            {
                MainForm _main = this.MdiParent as MainForm;
                if (_main != null)
                {
                    _main.DisposeZebraSerialBarcodeReader();
                    if (GlobalValue.BarcodeScanner.USE_ONE_SCANNER == true)
                    {
                        _main.setBarcodeScannerLabelElement("SNAPI");
                    }
                    else
                    {
                        _main.setBarcodeScannerLabelElement("SNAPI2");
                    }
                    _main.ZebraBarcodeReader();
                }
            }
        }
        /// <summary>
        /// 카메라 설정 화면 로드
        /// </summary>
        /// <param name="isFastRecording"></param>
        private void LoadCameraSettings(bool isFastRecording)
        {
            // While the lists are cleared and refilled, this flag makes the camera, codec and
            // audio change handlers return at once. The selections made along the way therefore
            // neither push filters into previewCapture nor rebuild resolutions. It is set back to
            // true at the end.
            _indexChangedEventAllowed = false;

            cameraCBox.Items.Clear();
            codecCBox.Items.Clear();
            audioCBox.Items.Clear();
            resolutionDropDownList.Items.Clear();

            if (isFastRecording == true)
            {
                // Each list starts with an empty entry at index 0 meaning not chosen. Saved values
                // are selected only when found above index 0, and the save and test buttons reject
                // index 0.
                cameraCBox.Items.Add("");

                foreach (string device in _mediaFoundationNet.GetCameraList())
                {
                    cameraCBox.Items.Add(device);
                }
                int videoIndex = cameraCBox.Items.IndexOf(GlobalValue.Recording.VIDEO);

                if (videoIndex > 0)
                    cameraCBox.SelectedIndex = videoIndex;
                else
                    cameraCBox.SelectedIndex = 0;

                // Fast recording has no codec choice: the codec list holds only the empty entry
                // and stays disabled, and cameraSaveBtn_Click saves an empty codec.
                codecCBox.Items.Add("");
                codecCBox.SelectedIndex = 0;
                codecCBox.Enabled = false;

                audioCBox.Items.Add("");
                foreach (string device in _mediaFoundationNet.GetAudioList())
                {
                    audioCBox.Items.Add(device);
                }

                int audioIndex = audioCBox.Items.IndexOf(GlobalValue.Recording.AUDIO);

                if (audioIndex > 0)
                    audioCBox.SelectedIndex = audioIndex;
                else
                    audioCBox.SelectedIndex = 0;

                // The resolutions follow the selected camera; false means the saved resolution is
                // selected again instead of being reset.
                LoadVideoResolution(isFastRecording, false);
                codecSettingBtn.Enabled = false;
                audioSettingBtn.Enabled = false;
            }
            else
            {
                // The DirectShow path lists devices through previewCapture. Each saved camera,
                // codec or audio device that is found is also applied as a filter right away, so
                // previewCapture is set up before any change handler runs.
                cameraCBox.Items.Add("");

                foreach (string device in previewCapture.getVideoDevices())
                {
                    log.Debug(string.Format("VIDEO : {0}", device));
                    cameraCBox.Items.Add(device);
                }
                int videoIndex = cameraCBox.Items.IndexOf(GlobalValue.Recording.VIDEO);

                if (videoIndex > 0)
                {
                    cameraCBox.SelectedIndex = videoIndex;

                    previewCapture.setVideoDeviceFilter(GlobalValue.Recording.VIDEO);
                }
                else
                    cameraCBox.SelectedIndex = 0;

                codecCBox.Items.Add("");
                foreach (string device in previewCapture.getVideoCodecs())
                {
                    log.Debug(string.Format("CODEC : {0}", device));
                    codecCBox.Items.Add(device);
                }
                codecCBox.Enabled = true;

                int codecIndex = codecCBox.Items.IndexOf(GlobalValue.Recording.CODEC);
                if (codecIndex > 0)
                {
                    codecCBox.SelectedIndex = codecIndex;
                    previewCapture.setVideoCodecFilter(GlobalValue.Recording.CODEC);
                }
                else
                    codecCBox.SelectedIndex = 0;

                audioCBox.Items.Add("");
                foreach (string device in previewCapture.getAudioDevices())
                {
                    log.Debug(string.Format("AUDIO : {0}", device));
                    audioCBox.Items.Add(device);
                }

                int audioIndex = audioCBox.Items.IndexOf(GlobalValue.Recording.AUDIO);

                if (audioIndex > 0)
                {
                    audioCBox.SelectedIndex = audioIndex;
                    previewCapture.setAudioDeviceFilter(GlobalValue.Recording.AUDIO);
                }
                else
                    audioCBox.SelectedIndex = 0;

                // The codec and audio option buttons work only with the DirectShow helper, so they
                // are enabled on this path and disabled on the fast path.
                LoadVideoResolution(isFastRecording, false);
                codecSettingBtn.Enabled = true;
                audioSettingBtn.Enabled = true;
            }

            _indexChangedEventAllowed = true;
        }
        /// <summary>
        /// 비디오 디바이스 변경 이벤트
        /// </summary>
        /// <param name="isFastRecording"></param>
        private void VideoDeviceChangedEvent(bool isFastRecording)
        {
            // Returns while LoadCameraSettings is filling the lists. Otherwise, a new camera
            // resets the codec in fast mode or sets the DirectShow device filter, then the
            // resolutions are reloaded with the selection reset.
            if (_indexChangedEventAllowed == false)
                return;

            string video = cameraCBox.SelectedItem.Text;
            log.Debug(string.Format("VideoDeviceChangedEvent : {0}", video));

            if (isFastRecording == true)
            {
                // Setting the codec index here can raise CodecChangedEvent, which does nothing in
                // fast mode.
                codecCBox.SelectedIndex = 0;
                codecCBox.Enabled = false;
            }
            else
            {
                codecCBox.Enabled = true;
                previewCapture.setVideoDeviceFilter(video);
            }

            // true makes LoadVideoResolution leave the empty entry selected in DirectShow mode, so
            // the user picks a resolution for the new camera; in fast mode the saved resolution is
            // still looked up.
            LoadVideoResolution(isFastRecording, true);
        }
        /// <summary>
        /// 코덱 변경 이벤트
        /// </summary>
        /// <param name="isFastRecording"></param>
        private void CodecChangedEvent(bool isFastRecording)
        {
            // Only the DirectShow helper takes a codec; in fast mode the change is only logged.
            if (_indexChangedEventAllowed == false)
                return;

            string codec = codecCBox.SelectedItem.Text;
            log.Debug(string.Format("CodecChangedEvent : {0}", codec));

            if (isFastRecording == false)
            {
                previewCapture.setVideoCodecFilter(codec);
            }
        }
        /// <summary>
        /// 오디오 변경 ㅣ벤트
        /// </summary>
        /// <param name="isFastRecording"></param>
        private void AudioChangedEvent(bool isFastRecording)
        {
            // Mirrors CodecChangedEvent for the audio device.
            if (_indexChangedEventAllowed == false)
                return;

            string audio = audioCBox.SelectedItem.Text;
            log.Debug(string.Format("AudioChangedEvent : {0}", audio));

            if (isFastRecording == false)
            {
                previewCapture.setAudioDeviceFilter(audio);
            }
        }

        private void codecSettingBtn_Click(object sender, EventArgs e)
        {
            // The codec option dialog opens only in DirectShow mode with a codec selected; fast
            // mode or the empty entry makes the click do nothing.
            if (this.fastRecordingToggleSwitch.Value == false && this.codecCBox.SelectedItem.ToString() != "")
            {
                previewCapture.ShowCodecOption();
            }
        }

        private void audioSettingBtn_Click(object sender, EventArgs e)
        {
            if (this.fastRecordingToggleSwitch.Value == false && this.audioCBox.SelectedItem.ToString() != "")
            {
                previewCapture.ShowAudioOption();
            }
        }

        /// <summary>
        /// The three list handlers pass the switch's current value, so the fast or DirectShow
        /// branch follows the switch rather than the saved setting.
        /// </summary>
        private void cameraCBox_SelectedIndexChanged(object sender, PositionChangedEventArgs e)
        {
            VideoDeviceChangedEvent(this.fastRecordingToggleSwitch.Value);
        }

        private void codecCBox_SelectedIndexChanged(object sender, PositionChangedEventArgs e)
        {
            CodecChangedEvent(this.fastRecordingToggleSwitch.Value);
        }

        private void audioCBox_SelectedIndexChanged(object sender, PositionChangedEventArgs e)
        {
            AudioChangedEvent(this.fastRecordingToggleSwitch.Value);
        }

        /// <summary>
        /// Adds to the camera lists for the saved recording engine without clearing them first. The
        /// fast branch adds only cameras, with no empty entry. The DirectShow branch adds an empty
        /// entry and the previewCapture devices to each list, and adds resolutions only when the
        /// camera's SelectedText is not empty.
        /// </summary>
        private void AddVideoDevices()
        {
            if (GlobalValue.Recording.USE_FAST_RECORDING == true)
            {
                foreach (string device in _mediaFoundationNet.GetCameraList())
                {
                    cameraCBox.Items.Add(device);
                }
            }
            else
            {
                cameraCBox.Items.Add("");

                foreach (string device in previewCapture.getVideoDevices())
                {
                    log.Debug(string.Format("VIDEO : {0}", device));
                    cameraCBox.Items.Add(device);
                }

                codecCBox.Items.Add("");

                foreach (string device in previewCapture.getVideoCodecs())
                {
                    log.Debug(string.Format("CODEC : {0}", device));
                    codecCBox.Items.Add(device);
                }

                audioCBox.Items.Add("");

                foreach (string device in previewCapture.getAudioDevices())
                {
                    log.Debug(string.Format("AUDIO : {0}", device));
                    audioCBox.Items.Add(device);
                }

                resolutionDropDownList.Items.Add("");
                if (cameraCBox.SelectedText != "")
                {
                    log.Debug(string.Format("비디오 : {0}", cameraCBox.SelectedText));
                    foreach (string device in previewCapture.getResolution(cameraCBox.SelectedText))
                    {
                        log.Debug(string.Format("RESOLUTION(DirectShow) : {0}", device));
                        resolutionDropDownList.Items.Add(device);
                    }
                }
            }

        }
        /// <summary>
        /// 비디오 해상도 설정
        /// </summary>
        /// <param name="isFastRecording"></param>
        /// <param name="isVideoDeviceChanged"></param>
        private void LoadVideoResolution(bool isFastRecording, bool isVideoDeviceChanged)
        {
            // Rebuilds the resolution list for the selected camera. The empty entry is added first
            // and selected; when no camera is chosen, that is all the list holds.
            log.Debug(string.Format("isFastRecording:{0}, isVideoDeviceChanged:{1}", isFastRecording, isVideoDeviceChanged));
            resolutionDropDownList.Items.Clear();

            resolutionDropDownList.Items.Add("");
            resolutionDropDownList.SelectedIndex = 0;
            if (cameraCBox.SelectedItem.ToString() != "")
            {
                if (isFastRecording == true)
                {
                    List<string> resolution = _mediaFoundationNet.GetResolutionList(cameraCBox.SelectedItem.ToString());

                    // The saved type, size and rate are formatted as list text; type MJPG, 1280,
                    // 720 and 30 give MJPG : 1280 X 720 [30 FPS]. That item is selected only if
                    // one equals this text at an index above 0.
                    string item = string.Format("{0} : {1} X {2} [{3} FPS]", GlobalValue.Recording.TYPE, GlobalValue.Recording.WIDTH, GlobalValue.Recording.HEIGHT, GlobalValue.Recording.FPS);

                    foreach (string device in resolution)
                    {
                        resolutionDropDownList.Items.Add(device);
                    }
                    int selectedIndex = resolutionDropDownList.Items.IndexOf(item);

                    if (selectedIndex > 0)
                        resolutionDropDownList.SelectedIndex = selectedIndex;
                    else
                        resolutionDropDownList.SelectedIndex = 0;
                    return;
                }
                else
                {
                    // The device filter is set again before the resolutions are requested, so
                    // previewCapture has the selected camera applied while getResolution runs.
                    previewCapture.setVideoDeviceFilter(cameraCBox.SelectedItem.ToString());
                    foreach (string device in previewCapture.getResolution(cameraCBox.SelectedItem.ToString()))
                    {
                        log.Debug(string.Format("RESOLUTION(DirectShow) : {0}", device));
                        resolutionDropDownList.Items.Add(device);
                    }
                    // After a camera change the empty entry stays selected, so the save and test
                    // buttons refuse until a resolution is picked. On a plain reload, the saved
                    // resolution is looked up instead.
                    if (isVideoDeviceChanged == true)
                    {
                        resolutionDropDownList.SelectedIndex = 0;
                        return;
                    }
                    else
                    {
                        string item = string.Format("{0} : {1} X {2} [{3} FPS]", GlobalValue.Recording.TYPE, GlobalValue.Recording.WIDTH, GlobalValue.Recording.HEIGHT, GlobalValue.Recording.FPS);
                        int selectedIndex = resolutionDropDownList.Items.IndexOf(item);

                        if (selectedIndex > 0)
                            resolutionDropDownList.SelectedIndex = selectedIndex;
                        else
                            resolutionDropDownList.SelectedIndex = 0;
                        return;
                    }
                }
            }
        }
        /// <summary>
        /// 카메라 설정 테스트 버튼 클릭 이벤트
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cameraTestBtn_Click(object sender, EventArgs e)
        {
            // Checks the selections for the active engine, then parses the resolution text and
            // opens the matching preview form modally with the chosen camera, codec, audio and
            // save folder.
            if (this.fastRecordingToggleSwitch.Value)
            {
                // Fast mode does not check the codec, because its list holds only the empty entry.
                if (cameraCBox.SelectedIndex == 0 || audioCBox.SelectedIndex == 0 || resolutionDropDownList.SelectedIndex == 0)
                {
                    RadMessageBox.Show("카메라,오디오 또는 해상도 설정이 되지 않았습니다.", "카메라 테스트", MessageBoxButtons.OK, RadMessageIcon.Error);
                    return;
                }
                PreviewForm_MediaFoundation2 form = new PreviewForm_MediaFoundation2();

                PreviewForm_MediaFoundation2.CameraSetting item = new PreviewForm_MediaFoundation2.CameraSetting();
                item.camera = cameraCBox.SelectedItem.ToString();
                item.codec = codecCBox.SelectedItem.ToString();
                item.audio = audioCBox.SelectedItem.ToString();
                item.saveFolder = saveFolderBrowseEditor.Value;

                // The resolution text is parsed by removing spaces and the FPS] suffix, then
                // splitting on colon, X and [. MJPG : 1280 X 720 [30 FPS] becomes
                // MJPG:1280X720[30, which splits into MJPG, 1280, 720 and 30.
                string[] resolutionItem = resolutionDropDownList.SelectedItem.ToString().Replace(" ", "").Replace("FPS]", "").Split(new Char[] { ':', 'X', '[' });

                // Only an exact four-part result fills the resolution fields; text of any other
                // shape leaves them unassigned.
                if (resolutionItem.Length == 4)
                {
                    item.type = resolutionItem[0];
                    item.resolutionWidth = Convert.ToInt32(resolutionItem[1]);
                    item.resolutionHeight = Convert.ToInt32(resolutionItem[2]);
                    item.resolutionFPS = Convert.ToInt32(resolutionItem[3]);
                }

                form.SetCamera(item);
                form.ShowDialog();
            }
            else
            {
                if (cameraCBox.SelectedIndex == 0 || codecCBox.SelectedIndex == 0 || audioCBox.SelectedIndex == 0 || resolutionDropDownList.SelectedIndex == 0)
                {
                    RadMessageBox.Show("카메라,오디오,코덱 또는 해상도 설정이 되지 않았습니다.", "카메라 테스트", MessageBoxButtons.OK, RadMessageIcon.Error);
                    return;
                }
                // In DirectShow mode the codec name must start with x264vfw; any other codec stops
                // the test with a message asking for that codec.
                if (this.codecCBox.Text.StartsWith("x264vfw") == false)
                {
                    RadMessageBox.Show("코덱을 'x264vfw - H.264/MPEG-4 AVC codec' 으로 설정하고 코덱설정을 완료해 주세요.", "카메라 테스트", MessageBoxButtons.OK, RadMessageIcon.Error);
                    return;
                }

                PreviewForm_DirectShow form = new PreviewForm_DirectShow();

                // The preview form gets the parent-form title-bar colours from FormSetting, not
                // the child colours this form uses.
                form.FormElement.TitleBar.FillPrimitive.GradientStyle = GradientStyles.Solid;
                form.FormElement.TitleBar.FillPrimitive.BackColor = FormSetting.ParentFormColor;
                form.FormElement.TitleBar.FillPrimitive.NumberOfColors = 1;
                form.FormElement.Border.ForeColor = FormSetting.ParentFormBorderColor;

                PreviewForm_DirectShow.CameraSetting item = new PreviewForm_DirectShow.CameraSetting();
                item.camera = cameraCBox.SelectedItem.ToString();
                item.codec = codecCBox.SelectedItem.ToString();
                item.audio = audioCBox.SelectedItem.ToString();
                item.saveFolder = saveFolderBrowseEditor.Value;

                string[] resolutionItem = resolutionDropDownList.SelectedItem.ToString().Replace(" ", "").Replace("FPS]", "").Split(new Char[] { ':', 'X', '[' });

                if (resolutionItem.Length == 4)
                {
                    item.type = resolutionItem[0];
                    item.resolutionWidth = Convert.ToInt32(resolutionItem[1]);
                    item.resolutionHeight = Convert.ToInt32(resolutionItem[2]);
                    item.resolutionFPS = Convert.ToInt32(resolutionItem[3]);
                }
                form.SetCamera(item);
                form.ShowDialog();
            }
        }
        /// <summary>
        /// 카메라 설정 저장 버튼 클릭 이벤트
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cameraSaveBtn_Click(object sender, EventArgs e)
        {
            // Runs the same checks as the test button, then writes the camera choice and the
            // parsed resolution to GlobalValue and to the RECORDING section of the XML file.
            try
            {
                if (this.fastRecordingToggleSwitch.Value)
                {
                    if (cameraCBox.SelectedIndex == 0 || audioCBox.SelectedIndex == 0 || resolutionDropDownList.SelectedIndex == 0)
                    {
                        RadMessageBox.Show("설정되지 않은 항목이 있습니다.", "카메라설정", MessageBoxButtons.OK, RadMessageIcon.Error);
                        return;
                    }
                }
                else
                {
                    if (cameraCBox.SelectedIndex == 0 || codecCBox.SelectedIndex == 0 || audioCBox.SelectedIndex == 0 || resolutionDropDownList.SelectedIndex == 0)
                    {
                        RadMessageBox.Show("설정되지 않은 항목이 있습니다.", "카메라설정", MessageBoxButtons.OK, RadMessageIcon.Error);
                        return;
                    }

                    if (this.codecCBox.Text.StartsWith("x264vfw") == false)
                    {
                        RadMessageBox.Show("코덱을 'x264vfw - H.264/MPEG-4 AVC codec' 으로 설정하고 코덱설정을 완료해 주세요.", "카메라설정", MessageBoxButtons.OK, RadMessageIcon.Error);
                        return;
                    }
                }

                // In fast mode the codec saved is the empty entry, the only item its list holds.
                GlobalValue.Recording.VIDEO = cameraCBox.SelectedItem.ToString();
                GlobalValue.Recording.CODEC = codecCBox.SelectedItem.ToString();
                GlobalValue.Recording.AUDIO = audioCBox.SelectedItem.ToString();

                log.Debug(string.Format("저장 Resolution : {0}", resolutionDropDownList.SelectedItem.ToString()));

                // Same parse as in cameraTestBtn_Click, so MJPG : 1280 X 720 [30 FPS] stores type
                // MJPG, width 1280, height 720 and 30 FPS.
                string[] resolutionItem = resolutionDropDownList.SelectedItem.ToString().Replace(" ", "").Replace("FPS]", "").Split(new Char[] { ':', 'X', '[' });

                if (resolutionItem.Length == 4)
                {
                    GlobalValue.Recording.TYPE = resolutionItem[0];
                    GlobalValue.Recording.WIDTH = Convert.ToInt32(resolutionItem[1]);
                    GlobalValue.Recording.HEIGHT = Convert.ToInt32(resolutionItem[2]);
                    GlobalValue.Recording.FPS = Convert.ToInt32(resolutionItem[3]);
                }
                else
                {
                    // Text of any other shape clears the type and stores zero for width, height
                    // and rate, and those zeros are also written to the file.
                    GlobalValue.Recording.TYPE = "";
                    GlobalValue.Recording.WIDTH = 0;
                    GlobalValue.Recording.HEIGHT = 0;
                    GlobalValue.Recording.FPS = 0;
                }

                // The engine flag is stored together with the devices, so the next Load calls
                // LoadCameraSettings with the same engine these lists were built for.
                GlobalValue.Recording.USE_FAST_RECORDING = this.fastRecordingToggleSwitch.Value;


                XmlDocument doc = new XmlDocument();
                doc.Load(GlobalValue.Path.CONFIG_FILE);

                XmlNodeList nodeList2 = doc.SelectNodes("CONFIG/RECORDING");
                // The XML gets the selected texts directly, matching the globals set above. The
                // globals are assigned before the file is written, so they keep the new values
                // even when the file save throws.
                nodeList2[0].SelectSingleNode("VIDEO").InnerText = cameraCBox.SelectedItem.ToString();
                nodeList2[0].SelectSingleNode("CODEC").InnerText = codecCBox.SelectedItem.ToString();
                nodeList2[0].SelectSingleNode("AUDIO").InnerText = audioCBox.SelectedItem.ToString();


                nodeList2[0].SelectSingleNode("TYPE").InnerText = GlobalValue.Recording.TYPE;
                nodeList2[0].SelectSingleNode("WIDTH").InnerText = GlobalValue.Recording.WIDTH.ToString();
                nodeList2[0].SelectSingleNode("HEIGHT").InnerText = GlobalValue.Recording.HEIGHT.ToString();
                nodeList2[0].SelectSingleNode("FPS").InnerText = GlobalValue.Recording.FPS.ToString();


                nodeList2[0].SelectSingleNode("FAST_RECORDING").InnerText = GlobalValue.Recording.USE_FAST_RECORDING.ToString();

                doc.Save(GlobalValue.Path.CONFIG_FILE);

                statusText.Image = Properties.Resources.ok_20x20;
                statusText.Text = "카메라 설정이 저장되었습니다.";
            }
            catch (Exception ex)
            {
                statusText.Image = Properties.Resources.error_20x20;
                statusText.Text = string.Format("카메라 설정에 오류가 발생하였습니다. ({0})", ex.Message);
            }
        }
        #endregion
    }
}
