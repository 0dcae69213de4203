/*
 * Runs a packing-station window that records one video per shipment. Scanning a tracking number
 * looks up the order, writes a packing_record row and starts a Media Foundation recording into
 * SAVE_PATH, named after that number. Scanning product barcodes, serial numbers or the tracking
 * number again then tallies items and closes the video. Order lines come from a WMS plugin DLL or
 * from the sales_record table; when neither is active, or the check-order switch is off, lines are
 * built up freely from whatever barcodes are scanned. State moves between methods through fields:
 * product_dt holds each line's remaining and packed counts, mp4_file_name and wms_orders carry
 * data from searchOrder to finishPacking, and recording_count feeds the monthly usage bar. The
 * constructor, Load and Shown must run first, and searchOrder must start a recording before the
 * packing, serial and finish/cancel actions do anything beyond refocusing a text box.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Media;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using IxnoRia.Common;
using IxnoRia.GlobalValues;
using log4net;
using Microsoft.WindowsAPICodePack.Shell;
using Newtonsoft.Json;
using IxnoRia.TelbeMex;
using Telerik.WinControls;
using Telerik.WinControls.UI.Localization;
using Telerik.WinControls.UI;
using IxnoRia.Properties;
using VideoRecorder;

namespace IxnoRia.Packing
{
    public partial class PackingRecordForm_MediaFoundation3 : RadForm
    {
        /// <summary>
        /// Static logger shared by every instance of this form; each constructor call resets its
        /// level from GlobalValue.Logging.LOG_LEVEL.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Set at the top of the Shown handler. checkOrderToggleSwitch_ValueChanging returns early
        /// while it is false, so the switch value assigned during InitializeCustomComponent is
        /// never rejected.
        /// </summary>
        private bool _form_shown = false;
        /// <summary>
        /// Created in InitializeFileSync. Its start and finish events toggle the compressor label,
        /// finishPacking queues finished video names into it, and FormClosing refuses to close
        /// while its IsThreading is true.
        /// </summary>
        private FileSync _fileSync = null;

        // 포장 파일명 저장
        private string mp4_file_name = "";

        // 상품정보 Datatable
        DataTable product_dt = null;

        // 상품정보 Datatable - DB
        DataTable product_list_dt = null;

        // 카메라 정상연결 여부
        bool camera_success = false;
        /// <summary>
        /// Set by PackingRecordForm_Load when the configured video device, audio device and
        /// resolution string are each found; camera_success is raised only when all three are true.
        /// </summary>
        bool camera_success_video = false;
        bool camera_success_audio = false;
        bool camera_success_resolution = false;

        // 스피커 키기
        bool SPEAKER_ON = true;

        // 촬영 횟수
        int recording_count = 0;

        // 효과음
        SoundPlayer soundPlayer = null;
        /// <summary>
        /// Set in InitializeCustomComponent and used by PlayWav to open the embedded wav resources.
        /// </summary>
        Assembly assembly = null;

        // WMS
        string wms_dll_file = "";
        /// <summary>
        /// Stays null until InitializeWMS runs; FormClosing unloads it only when it was created.
        /// </summary>
        WMSManager wms_manager = null;
        /// <summary>
        /// Read from the plugin's "Type" property after loading; the value "WEB" makes the Shown
        /// handler run InitializeEdgeBrowser.
        /// </summary>
        string wms_run_type = "";

        /// <summary>
        /// Flipped by OnSizeChanged on every maximize request; true means the form is currently
        /// docked to fill its parent with a fixed border.
        /// </summary>
        private bool FORM_MAXIMIZED = false;

        // 메신지박스 타이머
        private System.Windows.Forms.Timer messagebox_timer = null;
        /// <summary>
        /// Countdown tick length in milliseconds. messagebox_count counts ticks of the dialog
        /// currently open, and messagebox_button_text keeps the caption captured on the first tick
        /// so the countdown suffix is rebuilt from it instead of piling up.
        /// </summary>
        private int messagebox_internal = 1000;
        private int messagebox_count = 0;
        private string messagebox_button_text = "";

        // 녹화 타이머
        private System.Windows.Forms.Timer recording_timer = null;

        // Media Foundation
        private MediaFoundationNet _mediaFoundationNet = null;

        // WMS 주문내용
        private Orders wms_orders = null;

        /// <summary>
        /// Designer container, disposed in Dispose; the controls declared below are created and
        /// laid out by InitializeComponent.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private RadStatusStrip radStatusStrip1;
        private RadLabelElement statusText;
        private RadSplitContainer radSplitContainer1;
        private SplitPanel splitPanel1;
        private RadSplitContainer radSplitContainer2;
        private SplitPanel splitPanel3;
        private SplitPanel splitPanel4;
        private SplitPanel splitPanel2;
        private RadSplitContainer radSplitContainer3;
        private SplitPanel splitPanel5;
        private SplitPanel splitPanel6;
        private RadPageView cameraPageView;
        private RadPageView customerPageView;
        private RadPageView productPageView;
        private RadPageView barcodePageView;
        private RadPageViewPage cameraPageViewPage;
        private RadPageViewPage customerPageViewPage;
        private RadPageViewPage productPageViewPage;
        private RadPageViewPage barcodePageViewPage;
        private RadTextBox commentTBox;
        private RadTextBox addressTBox;
        private RadTextBox phone1TBox;
        private RadTextBox phone2TBox;
        private RadTextBox customerTBox;
        private RadLabel radLabel6;
        private RadLabel radLabel5;
        private RadLabel radLabel4;
        private RadLabel radLabel3;
        private RadLabel radLabel2;
        private RadButton trackingNumberBtn;
        private RadTextBox trackingNumberTBox;
        private RadLabel radLabel1;
        private RadGridView productGridView;
        private Telerik.WinControls.Themes.Office2013LightTheme office2013LightTheme1;
        private CommandBarSeparator compressorSeparator;
        private RadLabelElement compressorLabelElement;
        private RadButton barcodeBtn;
        private RadTextBox barcodeTBox;
        private RadLabel radLabel7;
        private CommandBarSeparator usedCountSeparator;
        private RadLabelElement speakerLabelElement;
        private RadLabelElement warningLabelElement;
        private RadLabelElement errorLabelElement;
        private RadLabelElement videoSyncLabelElement;
        private RadLabelElement videoLabelElement;
        private RadProgressBarElement usedCountProgressBarElement;
        private CommandBarSeparator orderSyncSeparator;
        private CommandBarSeparator noticeSeparator;
        private RadButton unpackAllButton;
        private RadButton packAllButton;
        private RadButton finishButton;
        private RadButton cancelButton;
        private RadButtonElement helpButtonElement;
        private RadDesktopAlert radDesktopAlert;
        private RadLabelElement orderDataLabelElement;
        private RadLabelElement productDataLabelElement;
        private RadLabelElement productNameLabelElement;
        private RadButton deleteSerialButton;
        private RadCheckedDropDownList serialCheckedDropDownList;
        private RadButton serialBtn;
        private RadTextBox serialTextBox;
        private RadLabel radLabel8;
        private CommandBarSeparator productSyncSeparator;
        private CommandBarSeparator nameChangeBarSeparator;
        private CommandBarSeparator videoSyncSeparator;
        private RadLabel radLabel9;
        private RadToggleSwitch checkOrderToggleSwitch;
        private RadPanel radPanel1;
        private RadLabel cameraLabel;
        private RootRadElement object_70210fcb_185a_4330_8c0b_c9dd01879251;
        private RadLabel resolutionLabel;
        private RadPanel previewPanel;

        /// <summary>
        /// Order matters here: controls must exist before the custom styling and grid binding touch
        /// them, the media object is created here but devices are only matched in Load, and
        /// PackingCount runs its database queries before the form is ever shown.
        /// </summary>
        public PackingRecordForm_MediaFoundation3()
        {
            ((log4net.Repository.Hierarchy.Logger)log.Logger).Level = IxnoRia.GlobalValues.GlobalValue.Logging.LOG_LEVEL;

            InitializeComponent();
            InitializeCustomComponent();
            InitializeGridView();

            InitializeFileSync();
            InitializeCamera();

            PackingCount();
        }

        /// <summary>
        /// Only the designer container is released here; the media object and the WMS plugin are
        /// released in FormClosing.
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
        /// Applies colours, fixed layout and alert styling, shows optional status-strip items
        /// according to the global settings, and creates the auto-stop timer when that feature is
        /// enabled.
        /// </summary>
        void InitializeCustomComponent()
        {
            this.FormElement.TitleBar.FillPrimitive.GradientStyle = Telerik.WinControls.GradientStyles.Solid;
            this.FormElement.TitleBar.FillPrimitive.BackColor = FormSetting.ChildFormColor;
            this.FormElement.TitleBar.FillPrimitive.NumberOfColors = 1;

            this.FormElement.Border.ForeColor = FormSetting.ChildFormBorderColor;

            // splitPanel2 is capped at 220 pixels wide and splitPanel6 at 317 pixels tall.
            splitPanel2.SizeInfo.MaximumSize = new System.Drawing.Size(220, 0);
            splitPanel6.SizeInfo.MaximumSize = new System.Drawing.Size(0, 317);

            // Fixed splitters keep the user from dragging the split lines; the width of 4 only
            // sets how thick they are drawn.
            radSplitContainer1.Splitters[0].Fixed = true;
            radSplitContainer2.Splitters[0].Fixed = true;
            radSplitContainer3.Splitters[0].Fixed = true;

            radSplitContainer1.SplitterWidth = 4;
            radSplitContainer2.SplitterWidth = 4;
            radSplitContainer3.SplitterWidth = 4;

            ((RadPageViewStripElement)this.cameraPageView.ViewElement).StripButtons = StripViewButtons.All;
            ((RadPageViewStripElement)this.customerPageView.ViewElement).StripButtons = StripViewButtons.All;
            ((RadPageViewStripElement)this.productPageView.ViewElement).StripButtons = StripViewButtons.All;
            ((RadPageViewStripElement)this.barcodePageView.ViewElement).StripButtons = StripViewButtons.All;

            // Desktop Alert
            radDesktopAlert.AutoClose = false;
            // With AutoClose turned off just above, the recording alert stays on screen until
            // CloseDesktopAlert is called from finishPacking or cancelPacking; the options and pin
            // buttons are hidden.
            radDesktopAlert.ShowOptionsButton = false;
            radDesktopAlert.ShowPinButton = false;
            radDesktopAlert.Popup.AlertElement.CaptionElement.CaptionGrip.Font = new System.Drawing.Font("맑은 고딕", 10f, System.Drawing.FontStyle.Bold);
            radDesktopAlert.Popup.AlertElement.ContentElement.Font = new System.Drawing.Font("맑은 고딕", 11f, System.Drawing.FontStyle.Bold);
            radDesktopAlert.Popup.AlertElement.BackColor = FormSetting.ParentFormColor;
            radDesktopAlert.Popup.AlertElement.BorderColor = FormSetting.ParentFormBorderColor;

            // The order-sync status item appears only when the sales_record order table is in use.
            if (GlobalValue.Recording.USE_ORDER_DB)
            {
                orderSyncSeparator.Visibility = ElementVisibility.Visible;
                orderDataLabelElement.Visibility = ElementVisibility.Visible;
            }

            // The check-order switch is made draggable and turned on only when some order source
            // exists. Every order-mode branch later tests the source flags as well, so the switch
            // alone never enables order checking.
            if (GlobalValue.Recording.USE_ORDER_DB || (GlobalValue.WMS.USE && GlobalValue.WMS.ENABLE))
            {
                checkOrderToggleSwitch.ReadOnly = false;
                checkOrderToggleSwitch.ToggleStateMode = ToggleStateMode.Drag;
                checkOrderToggleSwitch.Value = true;
            }

            // Product-DB status appears when product_list lookups are active; the name-change item
            // additionally needs REPLACE_NAME_WITH_DB.
            if (GlobalValue.Product.USE_PRODUCT_DB)
            {
                productSyncSeparator.Visibility = ElementVisibility.Visible;
                productDataLabelElement.Visibility = ElementVisibility.Visible;
            }

            if (GlobalValue.Product.USE_PRODUCT_DB && GlobalValue.Product.REPLACE_NAME_WITH_DB)
            {
                nameChangeBarSeparator.Visibility = ElementVisibility.Visible;
                productNameLabelElement.Visibility = ElementVisibility.Visible;
            }

            if (GlobalValue.Recording.USE_VIDEO_SYNC)
            {
                videoSyncLabelElement.Visibility = ElementVisibility.Visible;
                videoSyncLabelElement.Visibility = ElementVisibility.Visible;
            }

            // The executing assembly holds the sound resources PlayWav opens by manifest name.
            assembly = System.Reflection.Assembly.GetExecutingAssembly();

            // The timer exists only when USE_AUTO_STOP is set, and StartRecording and
            // StopRecording test the same flag before touching it, so the flag has to keep its
            // value while the form is open.
            if (GlobalValue.Recording.USE_AUTO_STOP)
            {
                recording_timer = new System.Windows.Forms.Timer();
                // Interval in milliseconds is STOP_TIMEOUT minutes × 60 × 1000; for example 10
                // gives 600,000 ms. Timer.Interval rejects values below 1, so STOP_TIMEOUT must be
                // at least 1 when auto-stop is on.
                recording_timer.Interval = (GlobalValue.Recording.STOP_TIMEOUT * 60 * 1000); 
                recording_timer.Tick += Recording_timer_Tick;
            }
        }

        /// <summary>
        /// Fires when the maximum recording time has passed. It always uses the countdown dialog,
        /// which returns OK when it runs out, so an unattended station ends the video. Answering
        /// Cancel returns without stopping the timer, so the same prompt comes back after another
        /// full interval.
        /// </summary>
        private void Recording_timer_Tick(object sender, EventArgs e)
        {
            log.Debug(string.Format("레코딩 타이머 종료 ({0})", recording_timer.Interval));

            DialogResult dialogResult = messageBoxTimeout(string.Format("지정된 최대 레코딩 시간 ({0}분) 되었습니다. 레코딩을 종료하시겠습니까?",GlobalValue.Recording.STOP_TIMEOUT), "오류", MessageBoxButtons.OKCancel, RadMessageIcon.Error);

            log.Debug(string.Format("DialogResult : {0}", dialogResult));

            if (dialogResult == DialogResult.Cancel) return;

            recording_timer.Stop();

            // finishPacking also checks the camera and recording state; this check only skips the
            // call when the recording already ended by another path.
            if (_mediaFoundationNet.IsRecording)
            {
                finishPacking();
            }
        }

        // 파일 송신 초기화
        void InitializeFileSync()
        {
            // The two handlers only show and hide the compressor separator and label while a sync
            // run is active; finishPacking feeds the queue.
            _fileSync = new IxnoRia.Common.FileSync();
            _fileSync.startFileSyncEvent += new FileSync.StartFileSyncEvent(startFileSyncEvent);
            _fileSync.finishFileSyncEvent += new FileSync.FinishFileSyncEvent(finishFileSyncEvent);
        }

        // 파일 송신 시작
        void startFileSyncEvent()
        {
            compressorSeparator.Visibility = ElementVisibility.Visible;
            compressorLabelElement.Visibility = ElementVisibility.Visible;
        }

        // 파일 송신 완료
        void finishFileSyncEvent()
        {
            compressorSeparator.Visibility = ElementVisibility.Collapsed;
            compressorLabelElement.Visibility = ElementVisibility.Collapsed;
        }

        // 카메라 초기화
        void InitializeCamera()
        {
            // Only constructs the wrapper; device matching and preview setup wait until Load, when
            // previewPanel has a window handle to pass.
            _mediaFoundationNet = new MediaFoundationNet();            
        }

        /// <summary>
        /// product_dt is the grid's data source, so every count change made in code shows at once.
        /// In order mode 수량 holds the quantity still to pack and 포장 the quantity packed so far; in
        /// free mode 수량 stays 0 and 포장 counts scans.
        /// </summary>
        void InitializeGridView()
        {
            product_dt = new DataTable();
            product_dt.Columns.Add("상품코드", typeof(string));
            product_dt.Columns.Add("상품바코드", typeof(string));
            product_dt.Columns.Add("상품명", typeof(string));
            product_dt.Columns.Add("수량", typeof(int));
            product_dt.Columns.Add("포장", typeof(int));

            productGridView.DataSource = product_dt;

            // Every column is centred first, and then the name column alone is overridden to left
            // alignment.
            for (int i = 0; i < productGridView.ColumnCount ; i++)
            {
                productGridView.Columns[i].TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            }

            productGridView.Columns["상품명"].TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;

            // The code column is hidden but still read by PackAll, UnpackAll and the
            // AddProductList/RemoveProductList calls.
            productGridView.Columns["상품코드"].IsVisible = false;
            productGridView.Columns["상품코드"].MinWidth = 60;

            productGridView.Columns["상품바코드"].MinWidth = 130;
            productGridView.Columns["상품바코드"].MaxWidth = 130;

            productGridView.Columns["상품명"].MinWidth = 100;

            productGridView.Columns["수량"].MinWidth = 50;
            productGridView.Columns["수량"].MaxWidth = 50;

            productGridView.Columns["포장"].MinWidth = 50;
            productGridView.Columns["포장"].MaxWidth = 50;

            // Header and row heights of 35 pixels are set before BestFitColumns sizes the widths
            // within the min/max limits above.
            productGridView.TableElement.TableHeaderHeight = 35;
            productGridView.TableElement.RowHeight = 35;

            productGridView.BestFitColumns(Telerik.WinControls.UI.BestFitColumnMode.DisplayedCells);

            // Replaces the grid localization provider for the whole process, not just this grid.
            Telerik.WinControls.Localization.LocalizationProvider<RadGridLocalizationProvider>.CurrentProvider = new GridViewLocalization();

            // Rows whose 수량 equals 0 are painted pale green. In order mode that marks a fully
            // packed line; in free mode every added row has 수량 0, so all of them turn green.
            var condition = new ConditionalFormattingObject("Pakced", ConditionTypes.Equal, "0", "", true);
            condition.RowBackColor = System.Drawing.Color.PaleGreen;
            productGridView.Columns["수량"].ConditionalFormattingObjectList.Add(condition);
        }

        /// <summary>
        /// Counts this customer's packing_record rows for the current month, turns the count into a
        /// usage percentage and pushes it to the status bar. With the local or SQLite database the
        /// usage items are hidden and SetUsedCountSize returns early, but the count is still
        /// computed and later used for the quota checks.
        /// </summary>
        void PackingCount()
        {          
            if (GlobalValue.Database.USE_LOCAL_DB || GlobalValue.Database.USE_SQLITE_DB)
            {
                usedCountSeparator.Visibility = ElementVisibility.Collapsed;
                videoLabelElement.Visibility = ElementVisibility.Collapsed;
                usedCountProgressBarElement.Visibility = ElementVisibility.Collapsed;
            }

            // This connection uses the parameterless MySQL constructor and supplies the server's
            // clock for the month window, even when SQLite holds the records.
            MySQL mysql = new MySQL();

            log.Debug(string.Format("최대 촬영 가능 수 : {0}", GlobalValue.Recording.MAX_PACKING_COUNT));

            // 서버 시간 조회
            string query = "SELECT NOW()";
            // The month window runs from day 01 at 00:00:00 to the last day at 23:59:59;
            // DaysInMonth supplies 28, 29, 30 or 31, so a 30-day month ends on day 30.
            DateTime nowTime = Convert.ToDateTime(mysql.Query(query).Rows[0]["NOW()"]);

            log.Debug(string.Format("현재 시간 : {0}", nowTime.ToString("yyyy-MM-dd HH:mm:ss")));

            // 이번달 시작일
            string from_date = string.Format("{0}-{1:D2}-01 00:00:00", nowTime.Year, nowTime.Month);
            // 이번달 종료일
            string to_date = string.Format("{0}-{1:D2}-{2} 23:59:59", nowTime.Year, nowTime.Month, DateTime.DaysInMonth(nowTime.Year, nowTime.Month));

            // 고객사 Packing 기록
            query = string.Format("SELECT COUNT(seq) FROM packing_record WHERE customer_id = '{0}'", EscapeSql(GlobalValue.Customer.ID));

            // Both branches filter on the same from/to strings; SQLite wraps them in datetime()
            // and MySQL in date_format().
            if (GlobalValue.Database.USE_SQLITE_DB)
            {
                query += string.Format(" AND record_time between datetime('{0}') and datetime('{1}')", from_date, to_date);
                SQLite sqlite = new SQLite(GlobalValue.Database.SQLITE_CONNTECTION_STRING);
                recording_count = Convert.ToInt32(sqlite.QueryEx(query).Rows[0]["COUNT(seq)"]);
            }
            else
            {
                query += string.Format(" AND record_time between date_format('{0}','%Y-%m-%d %H:%i:%s') and date_format('{1}','%Y-%m-%d  %H:%i:%s')", from_date, to_date);
                MySQL my = new MySQL(GlobalValue.Database.DATA_CONNECTION_STRING);
                recording_count = Convert.ToInt32(my.QueryEx(query).Rows[0]["COUNT(seq)"]);
            }

            log.Debug(string.Format("촬영 수 : {0}", recording_count));

            bool warning = false;
            bool error = false;

            // Example: 47 of 50 gives 0.94 × 100 = 94, a warning; 50 of 50 gives 100, an error.
            // Values above 100 are shown uncapped here, unlike finishPacking. MAX_PACKING_COUNT
            // must be positive: with 0 the division yields Infinity or NaN and Convert.ToInt32
            // throws an OverflowException.
            int usedSizePercent = Convert.ToInt32(((double)recording_count / GlobalValue.Recording.MAX_PACKING_COUNT) * 100);

            log.Debug(string.Format("촬영 % : {0}", usedSizePercent));

            // 90 to 99 percent raises the warning label and 100 or more raises the error label;
            // below 90 both are hidden by SetUsedCountSize.
            if (usedSizePercent >= 90 && usedSizePercent < 100)
            {
                warning = true;
            }
            else if (usedSizePercent >= 100)
            {
                error = true;
            }

            string text = string.Format("{0}% 사용중 ({1}/{2})", usedSizePercent, recording_count, GlobalValue.Recording.MAX_PACKING_COUNT);

            SetUsedCountSize(warning, error, text, usedSizePercent);
        }


        // 상품목록 조회
        void LoadPorductList()
        {
            // Loads the customer's whole product_list into product_list_dt. searchOrder looks rows
            // up by code and packProduct by barcode suffix, so this has to run (it does in Load
            // when USE_PRODUCT_DB is set) before scanning starts.
            string query = string.Format("SELECT * FROM product_list WHERE customer_id = '{0}'", EscapeSql(GlobalValue.Customer.ID));

            if(GlobalValue.Database.USE_SQLITE_DB)
            {
                SQLite sqlite = new SQLite(GlobalValue.Database.SQLITE_CONNTECTION_STRING);
                product_list_dt = sqlite.QueryEx(query);
            }
            else
            {
                MySQL my = new MySQL(GlobalValue.Database.DATA_CONNECTION_STRING);
                product_list_dt = my.QueryEx(query);
            }
        }

        /// <summary>
        /// Builds the plugin path from the startup folder and WMS.CODE, so a code of X gives
        /// "&lt;startup&gt;\X.dll" with the type name "X.WMS". A missing file returns false before
        /// any load is tried; after a successful load it reads Name and Type and pushes WMS.ID in
        /// as CustomerID. The return value is the loader's own success flag.
        /// </summary>
        bool InitializeWMS()
        {
            wms_dll_file = string.Format("{0}\\{1}.dll", Application.StartupPath, GlobalValue.WMS.CODE);

            log.Info(string.Format("고객 DLL FILE : {0}", wms_dll_file));

            if (!File.Exists(wms_dll_file))
            {
                log.Error("WMS DLL 파일이 존재하지 않습니다."); 
                return false;
            }

            wms_manager = new WMSManager();
            ValueTuple<bool, string> result = wms_manager.LoadPlugin(wms_dll_file, string.Format("{0}.WMS", GlobalValue.WMS.CODE));
            bool LOAD_SUCCESS = result.Item1;
            string LOAD_MESSAGE = result.Item2;

            if (LOAD_SUCCESS)
            {
                log.Debug("WMS NAME : " + wms_manager.GetProperty("Name").ToString());
                wms_run_type = wms_manager.GetProperty("Type").ToString();
                log.Debug("WMS RUN TYPE : " + wms_run_type);
                wms_manager.SetProperty("CustomerID", GlobalValue.WMS.ID);
                log.Debug("WMS ID : " + wms_manager.GetProperty("CustomerID").ToString());
            }
            else
            {
                log.Error("WMS LogPlugin : "+ LOAD_MESSAGE);
            }

            return LOAD_SUCCESS;
        }

        /// <summary>
        /// Each device and the resolution are matched by exact string against the lists the media
        /// object reports. A missing video or audio device returns at once, leaving camera_success
        /// false and skipping the product-list load; a missing resolution is only logged and falls
        /// through. The preview is attached to previewPanel only when all three matched.
        /// </summary>
        private void PackingRecordForm_Load(object sender, EventArgs e)
        {
            List<string> cameraList = _mediaFoundationNet.GetCameraList();

            int cameraIndex = cameraList.IndexOf(GlobalValue.Recording.VIDEO);

            if (cameraIndex >= 0)
            {
                log.Debug(string.Format("카메라 초기화 (비디오) : 성공({0})", GlobalValue.Recording.VIDEO));
                camera_success_video = true;
            }
            else
            {
                log.Error(string.Format("카메라 초기화 (비디오) : 오류 ({0})", GlobalValue.Recording.VIDEO));
                return;
            }

            List<string> audioList = _mediaFoundationNet.GetAudioList();

            int audioIndex = audioList.IndexOf(GlobalValue.Recording.AUDIO);

            if (audioIndex >= 0)
            {
                log.Debug(string.Format("카메라 초기화 (오디오) : 성공({0})", GlobalValue.Recording.AUDIO));
                camera_success_audio = true;
            }
            else
            {
                log.Error(string.Format("카메라 초기화 (오디오) : 오류 ({0})", GlobalValue.Recording.AUDIO));
                return;
            }

            List<string> resolutionList = _mediaFoundationNet.GetResolutionList(GlobalValue.Recording.VIDEO);

            // With WIDTH 1280, HEIGHT 720 and FPS 30 the lookup string reads "<TYPE> : 1280 X 720
            // [30 FPS]", and it has to equal an entry from GetResolutionList character for
            // character.
            string resolution = string.Format("{0} : {1} X {2} [{3} FPS]", GlobalValue.Recording.TYPE, GlobalValue.Recording.WIDTH, GlobalValue.Recording.HEIGHT, GlobalValue.Recording.FPS);

            int resolutionIndex = resolutionList.IndexOf(resolution);

            if (resolutionIndex >= 0)
            {
                log.Debug(string.Format("카메라 초기화 (해상도) : 성공({0})", resolution));
                this.cameraLabel.Text = string.Format("MF : {0}", GlobalValue.Recording.VIDEO);
                this.resolutionLabel.Text = resolution;
                camera_success_resolution = true;
            }
            else
            {
                log.Error(string.Format("카메라 초기화 (해상도) : 오류({0})",resolution));
            }

            if (camera_success_audio && camera_success_resolution && camera_success_video)
            {
                camera_success = true;
            }

            if(camera_success)
            {
                _mediaFoundationNet.InitilaizeCarmera(previewPanel.Handle, GlobalValue.Recording.VIDEO, resolution);
            }

            // 연동 상품 DB 목록 조회
            if (GlobalValue.Product.USE_PRODUCT_DB)
            {
                LoadPorductList();
            }
        }

        /// <summary>
        /// Runs after Load and checks each precondition in turn: a working camera, a reachable sync
        /// folder when syncing is on, a loadable WMS plugin and, for WEB plugins, a ready browser.
        /// Each failed check shows its message and calls Close.
        /// </summary>
        private void PackingRecordForm_Shown(object sender, EventArgs e)
        {
            _form_shown = true;
            
            if (!camera_success)
            {
                RadMessageBox.Show(string.Format("카메라가 연결되지 않았거나 설정에 문제가 있습니다.\n({0})", GlobalValue.Recording.VIDEO), "카메라 오류", MessageBoxButtons.OK, RadMessageIcon.Error);
                this.Close();
            }

            // The folder is checked only when USE_VIDEO_SYNC is on; the warning label set here can
            // later be hidden again by SetUsedCountSize when it is called with warning false.
            if (GlobalValue.Recording.USE_VIDEO_SYNC && !Directory.Exists(GlobalValue.Recording.SYNC_PATH))
            {
                warningLabelElement.Visibility = Telerik.WinControls.ElementVisibility.Visible;
                warningLabelElement.ToolTipText = "포장 동영상 싱크 설정이 되어 있으나 싱크 폴더에 접속할 수 없습니다.";

                RadMessageBox.Show("포장 동영상 싱크 설정이 되어 있으나 싱크 폴더에 접속할 수 없습니다.\n환경설정 메뉴에서 싱크 폴더를 확인하시기 바랍니다.", "", MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                this.Close();
            }

            if(GlobalValue.WMS.USE && GlobalValue.WMS.ENABLE)
            {
                if (!InitializeWMS())
                {
                    RadMessageBox.Show("WMS 시스템과의 연동에 문제가 있습니다. 고객센터로 문의 바랍니다.", "", MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                    this.Close();
                }

                // Plugins reporting the "WEB" run type need the browser check; its retry and
                // helper-program launch happen inside InitializeEdgeBrowser.
                if (wms_run_type == "WEB")
                {
                    TaskResult result = InitializeEdgeBrowser();
                    
                    if (!result.Success)
                    {
                        RadMessageBox.Show(result.Message, "", MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                        this.Close();
                    }
                }
            }

            // Focus starts in the tracking-number box so the first scan becomes a search.
            trackingNumberTBox.Focus();
        }

        /// <summary>
        /// Maximizing is intercepted: the state is put back to Normal at once and the form toggles
        /// between docked-fill with a fixed border and floating with a sizable border, skipping
        /// base.OnSizeChanged for that change. The first maximize docks it, the second undocks it,
        /// so the window is never left Maximized.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            if (this.WindowState == FormWindowState.Maximized)
            {
                this.WindowState = FormWindowState.Normal;
                if(FORM_MAXIMIZED == false)
                {
                    this.Dock = DockStyle.Fill;
                    this.FormBorderStyle = FormBorderStyle.FixedSingle;
                    FORM_MAXIMIZED = true;
                }
                else
                {
                    this.Dock = DockStyle.None;
                    this.FormBorderStyle = FormBorderStyle.Sizable;
                    FORM_MAXIMIZED = false;
                }
                return;
            }

            base.OnSizeChanged(e);
        }

        /// <summary>
        /// Paints header cells light gray; data cells keep the theme colours.
        /// </summary>
        private void productGridView_ViewCellFormatting(object sender, CellFormattingEventArgs e)
        {
            if (e.CellElement is GridHeaderCellElement)
            {
                e.CellElement.BackColor = System.Drawing.Color.LightGray;
            }
        }

        /// <summary>
        /// Removes the current-cell look from each formatted cell, while CurrentRow itself is still
        /// set by packProduct and read by PackAll and UnpackAll.
        /// </summary>
        private void productGridView_CellFormatting(object sender, CellFormattingEventArgs e)
        {
            if (e.CellElement.IsCurrent)
            {
                e.CellElement.IsCurrent = false;
            }
        }

        /// <summary>
        /// Exposes the media object's recording state to code outside this form.
        /// </summary>
        public bool IsRecording()
        {
            return _mediaFoundationNet.IsRecording;
        }

        /// <summary>
        /// Exposes whether the file-sync worker is still running.
        /// </summary>
        public bool IsFileSync()
        {
            return _fileSync.IsThreading;
        }

        private void trackingNumberBtn_Click(object sender, EventArgs e)
        {
            searchOrder(trackingNumberTBox.Text);
        }

        /// <summary>
        /// Enter (0x0D) searches the same way the button does.
        /// </summary>
        private void trackingNumberTBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == 0x0D)
            {
                searchOrder(trackingNumberTBox.Text);
            }
        }

        /// <summary>
        /// Delegate used to re-enter InputTrackingNumber on the UI thread.
        /// </summary>
        delegate void InputTrackingNumberCallBack(string barcode);

        /// <summary>
        /// Entry point for scanner events that may arrive off the UI thread; it re-invokes itself
        /// through Invoke, which blocks until the UI thread has handled it. CR and LF are stripped,
        /// and the box is written only while idle, because cancelPacking and finishPacking read the
        /// active number back from it. searchOrder then refuses the scan when a recording is
        /// running.
        /// </summary>
        public void InputTrackingNumber(string barcode)
        {
            log.Debug(string.Format("바코드 이벤트 : {0}", barcode));

            if (this.trackingNumberTBox.InvokeRequired)
            {
                InputTrackingNumberCallBack callback = new InputTrackingNumberCallBack(InputTrackingNumber);
                this.Invoke(callback, new object[] { barcode });
            }
            else
            {
                string tracking_number = barcode.Replace("\r", "").Replace("\n", "");

                if (!_mediaFoundationNet.IsRecording)
                {
                    this.trackingNumberTBox.Text = tracking_number;
                }

                searchOrder(tracking_number);
            }            
        }

        // 송장번호 체크 & 주문 검색
        private void searchOrder(string tracking_number)
        {
            // Only one recording at a time; a tracking scan during recording is refused and focus
            // goes back to the product barcode box.
            if (_mediaFoundationNet.IsRecording)
            {
                // USE_AUTO_POPUP_CLOSE picks the self-closing countdown dialog over a plain one;
                // the same choice recurs for most messages below.
                if (GlobalValue.Screen.USE_AUTO_POPUP_CLOSE)
                {
                    messageBoxTimeout("이미 포장 동영상이 촬영중입니다.", "", MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                }
                else
                {
                    RadMessageBox.Show("이미 포장 동영상이 촬영중입니다.", "", MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                }
                
                barcodeTBox.Focus();
                return;
            }

            // Empty input and the four control barcodes handled by BarcodeAction never start a
            // recording; this list and the switch in BarcodeAction have to stay in step.
            if (tracking_number == "" || tracking_number == "2016090600001" || tracking_number == "2016090600002" || tracking_number == "2016090600005" || tracking_number == "2016090600006")
            {
                this.trackingNumberTBox.Text = "";
                trackingNumberTBox.Focus();
                return;
            }

            log.Debug(string.Format("Tracking Number : {0}", tracking_number));

            // 동영상 파일 존재 여부
            bool FILE_EXIST = false;

            // Clears the previous order's status message before any new outcome is written.
            statusText.Image = null;
            statusText.Text = "";

            // 저장공간 충분한지 체크
            if (!GlobalValue.Database.USE_SQLITE_DB && !GlobalValue.Database.USE_LOCAL_DB && (GlobalValue.Recording.MAX_PACKING_COUNT - recording_count <= 0))
            {
                // The quota applies only to the remote database: with MAX 100 and a count of 100,
                // 100 − 100 = 0 is ≤ 0, so the scan is refused.
                RadMessageBox.Show(string.Format("사용 가능한 포장 촬영 횟수를 모두 사용하였습니다. ({0}회)", GlobalValue.Recording.MAX_PACKING_COUNT), "알림", MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                this.trackingNumberTBox.Text = "";
                trackingNumberTBox.Focus();
                return;
            }

            // 반품중복여부 체크
            int count = 0;
            // An existing return record ('반품') for the same number blocks packing outright.
            string query = string.Format("SELECT tracking_number FROM packing_record WHERE customer_id = '{0}' AND tracking_number = '{1}' AND type = '반품'", EscapeSql(GlobalValue.Customer.ID), EscapeSql(tracking_number));

            if (GlobalValue.Database.USE_SQLITE_DB)
            {
                SQLite sqlite = new SQLite(GlobalValue.Database.SQLITE_CONNTECTION_STRING);
                count = sqlite.QueryEx(query).Rows.Count;
            }
            else
            {
                MySQL my = new MySQL(GlobalValue.Database.DATA_CONNECTION_STRING);
                count = my.QueryEx(query).Rows.Count;
            }

            if (count > 0)
            {
                if (GlobalValue.Screen.USE_AUTO_POPUP_CLOSE)
                {
                    messageBoxTimeout(string.Format("해당 송장번호 ({0}) 에 대한 반품 동영상이 존재합니다.", tracking_number), "오류", MessageBoxButtons.OK, RadMessageIcon.Error);
                }
                else
                {
                    RadMessageBox.Show(string.Format("해당 송장번호 ({0}) 에 대한 반품 동영상이 존재합니다.", tracking_number), "오류", MessageBoxButtons.OK, RadMessageIcon.Error);
                }               
                this.trackingNumberTBox.Text = "";
                trackingNumberTBox.Focus();
                return;
            }

            // 포장중복여부 체크
            count = 0;
            // An existing packing record ('포장') asks whether to record again. Yes sets FILE_EXIST
            // so the row is reset with UPDATE further down instead of a second INSERT; No leaves a
            // status warning and stops.
            query = string.Format("SELECT tracking_number FROM packing_record WHERE customer_id = '{0}' AND tracking_number = '{1}' AND type = '포장'", EscapeSql(GlobalValue.Customer.ID), EscapeSql(tracking_number));

            if (GlobalValue.Database.USE_SQLITE_DB)
            {
                SQLite sqlite = new SQLite(GlobalValue.Database.SQLITE_CONNTECTION_STRING);
                count = sqlite.QueryEx(query).Rows.Count;
            }
            else
            {
                MySQL my = new MySQL(GlobalValue.Database.DATA_CONNECTION_STRING);
                count = my.QueryEx(query).Rows.Count;
            }

            if (count > 0)
            {
                DialogResult result = RadMessageBox.Show("해당 송장번호에 대한 포장 동영상이 존재합니다. 다시 촬영하시겠습니까?", "", MessageBoxButtons.YesNo, RadMessageIcon.Exclamation);

                if (result == DialogResult.No)
                {
                    statusText.Image = global::IxnoRia.Properties.Resources.warning_20x20;
                    statusText.Text = string.Format("해당 송장번호 ({0}) 에 대한 포장 동영상이 존재합니다.",tracking_number);
                    this.trackingNumberTBox.Text = "";
                    trackingNumberTBox.Focus();

                    return;
                }

                FILE_EXIST = true;
            }

            // These locals feed the INSERT below and stay empty when no order source is used.
            string order_number = "";
            string name = "";
            string phone1 = "";
            string carrier_name = "";
            // Starts as the scanned number; the order-table path replaces it with the stored 송장번호
            // value, and only the INSERT uses it, while later queries use the scanned or text-box
            // value.
            string tracking_number_r = tracking_number;

            // WMS 연동
            if(GlobalValue.WMS.USE && GlobalValue.WMS.ENABLE && checkOrderToggleSwitch.Value)
            { 
                // The plugin's JSON is deserialized into Orders. Success false shows the plugin's
                // message; an empty product list is reported as an unknown order and clears the
                // customer fields. On success wms_orders is kept for finishPacking, which builds
                // the WMS update from it.
                string jsonResult = OrderList(tracking_number);

                wms_orders = JsonConvert.DeserializeObject<Orders>(jsonResult);

                if (!wms_orders.Success)
                {
                    if (GlobalValue.Screen.USE_AUTO_POPUP_CLOSE)
                    {
                        messageBoxTimeout(wms_orders.Message??"", "오류", MessageBoxButtons.OK, RadMessageIcon.Error);
                    }
                    else
                    {
                        RadMessageBox.Show(wms_orders.Message??"", "오류", MessageBoxButtons.OK, RadMessageIcon.Error);
                    }

                    this.trackingNumberTBox.Text = "";
                    trackingNumberTBox.Focus();
                    wms_orders = null;
                    return;
                }
                else if(wms_orders.Product.Count == 0)
                {
                    if (GlobalValue.Screen.USE_AUTO_POPUP_CLOSE)
                    {
                        messageBoxTimeout(string.Format("해당 주문이 존재하지 않습니다. (송장번호 : {0})",tracking_number), "오류", MessageBoxButtons.OK, RadMessageIcon.Error);
                    }
                    else
                    {
                        RadMessageBox.Show(string.Format("해당 주문이 존재하지 않습니다. (송장번호 : {0})", tracking_number), "오류", MessageBoxButtons.OK, RadMessageIcon.Error);
                    }                    

                    this.trackingNumberTBox.Text = "";
                    this.customerTBox.Text = "";
                    this.phone1TBox.Text = "";
                    this.phone2TBox.Text = "";
                    this.addressTBox.Text = "";
                    this.commentTBox.Text = "";
                    trackingNumberTBox.Focus();
                    wms_orders = null;
                    return;
                }

                // Customer fields come from the plugin; the second phone box is cleared because
                // the order carries one phone.
                this.customerTBox.Text = wms_orders.Customer.Name;
                order_number = wms_orders.OrderNumber;
                name = wms_orders.Customer.Name;
                phone1 = wms_orders.Customer.Phone;
                carrier_name = wms_orders.Carrier;
                this.phone1TBox.Text = wms_orders.Customer.Phone;
                this.phone2TBox.Text = "";
                this.addressTBox.Text = wms_orders.Customer.Address;
                this.commentTBox.Text = wms_orders.Customer.Memo;

                // Rows are appended to product_dt, which relies on finishPacking or cancelPacking
                // having emptied it after the previous order.
                foreach (var wmsProduct in wms_orders.Product)
                {
                    log.Debug(string.Format("주문상품 : {0}-{1}({2}) [{3}] {4}개",wmsProduct.Code,wmsProduct.Name,wmsProduct.Option,wmsProduct.Barcode,wmsProduct.Quantity));

                    // Each line starts with 수량 set to the ordered quantity and 포장 at 0;
                    // packProduct and PackAll move counts from one to the other.
                    DataRow dr = product_dt.NewRow();
                    dr["상품코드"] = wmsProduct.Code;
                    dr["상품바코드"] = wmsProduct.Barcode;
                    dr["상품명"] = wmsProduct.Name;
                    dr["수량"] = wmsProduct.Quantity;
                    dr["포장"] = 0;


                    // With the product database on, a row matched by code always takes the
                    // database name, but takes the database barcode only when the plugin's barcode
                    // is empty.
                    if(GlobalValue.Product.USE_PRODUCT_DB)
                    {
                        DataRow[] findRows = product_list_dt.Select(string.Format("code = '{0}'", wmsProduct.Code));
                        if (findRows.Length > 0)
                        {
                            if(wmsProduct.Barcode == "")
                            {
                                dr["상품바코드"] = findRows[0]["barcode"];
                            }

                            dr["상품명"] = findRows[0]["name"];
                        }
                    }
                                        
                    product_dt.Rows.Add(dr);
                }
            }
            else if (GlobalValue.Recording.USE_ORDER_DB && checkOrderToggleSwitch.Value)
            {
                // The column aliases are the names read back below; several sales_record rows with
                // the same tracking number become several lines, and the header fields come from
                // the first row.
                query = "SELECT order_number AS `주문번호`,carrier_name AS `택배사`, tracking_number AS '송장번호',product_code AS `상품코드`,product_barcode AS `상품바코드`,product_name AS `상품명`, option_name AS `옵션명`,quantity AS `수량`, customer_name AS `고객명`,customer_phone1 AS `연락처1`,customer_phone2 AS `연락처2`,customer_address AS `배송주소`, delivery_message AS `배송메모`  FROM sales_record";

                query += string.Format(" WHERE customer_id='{0}' AND tracking_number = '{1}'", EscapeSql(GlobalValue.Customer.ID), EscapeSql(tracking_number));

                DataTable dt = null;

                if(GlobalValue.Database.USE_SQLITE_DB)
                {
                    SQLite sqlite = new SQLite(GlobalValue.Database.SQLITE_CONNTECTION_STRING);
                    dt = sqlite.QueryEx(query);
                    
                }
                else
                {
                    MySQL my = new MySQL(GlobalValue.Database.DATA_CONNECTION_STRING);
                    dt = my.QueryEx(query);
                }

                // No matching row is reported as an unknown order and the scan stops without
                // writing any packing record.
                if (dt.Rows.Count > 0)
                {
                    this.customerTBox.Text = dt.Rows[0]["고객명"].ToString();
                    this.phone1TBox.Text = dt.Rows[0]["연락처1"].ToString();
                    this.phone2TBox.Text = dt.Rows[0]["연락처2"].ToString();
                    this.addressTBox.Text = dt.Rows[0]["배송주소"].ToString();
                    this.commentTBox.Text = dt.Rows[0]["배송메모"].ToString();

                    order_number = dt.Rows[0]["주문번호"].ToString();
                    name = dt.Rows[0]["고객명"].ToString();
                    phone1 = dt.Rows[0]["연락처1"].ToString();
                    carrier_name = dt.Rows[0]["택배사"].ToString();
                    tracking_number_r = dt.Rows[0]["송장번호"].ToString();

                    foreach (DataRow row in dt.Rows)
                    {
                        DataRow dr = product_dt.NewRow();
                        dr["상품코드"] = row["상품코드"].ToString();
                        dr["상품바코드"] = row["상품바코드"].ToString();
                        dr["상품명"] = row["상품명"].ToString();
                        dr["수량"] = Convert.ToInt32(row["수량"]);
                        dr["포장"] = 0;

                        // Same product-database rule as the WMS path: the name is always replaced,
                        // the barcode only when the order row's barcode is empty.
                        if (GlobalValue.Product.USE_PRODUCT_DB)
                        {
                            DataRow[] findRows = product_list_dt.Select(string.Format("code = '{0}'", row["상품코드"].ToString()));
                            if (findRows.Length > 0)
                            {
                                if(row["상품바코드"].ToString() == "")
                                {
                                    dr["상품바코드"] = findRows[0]["barcode"];
                                }
                                
                                dr["상품명"] = findRows[0]["name"];
                            }
                        }

                        product_dt.Rows.Add(dr);                        
                    }
                }
                else
                {
                    if (GlobalValue.Screen.USE_AUTO_POPUP_CLOSE)
                    {
                        messageBoxTimeout(string.Format("해당 주문이 존재하지 않습니다. (송장번호 : {0})", tracking_number), "오류", MessageBoxButtons.OK, RadMessageIcon.Error);
                    }
                    else
                    {
                        RadMessageBox.Show(string.Format("해당 주문이 존재하지 않습니다. (송장번호 : {0})", tracking_number), "오류", MessageBoxButtons.OK, RadMessageIcon.Error);
                    }
                    
                    this.trackingNumberTBox.Text = "";
                    trackingNumberTBox.Focus();
                    return;
                }
            }
            else
            {
                // No order source, or the switch is off: customer fields are cleared, the grid
                // starts empty and packProduct adds lines as they are scanned.
                this.customerTBox.Text = "";
                this.phone1TBox.Text = "";
                this.phone2TBox.Text = "";
                this.addressTBox.Text = "";
                this.commentTBox.Text = "";
            }

            // A new number inserts a '포장' row with the order fields. A re-record instead resets
            // the file fields, record time and upload fields of the rows matching this customer
            // and number, so finishPacking can fill them again.
            if (!FILE_EXIST)
            {
                query = string.Format("INSERT INTO packing_record (customer_id,user_id,type,carrier_name,tracking_number,order_number,customer_name,customer_phone) VALUES ('{0}','{1}','{2}','{3}','{4}','{5}','{6}','{7}')", EscapeSql(GlobalValue.Customer.ID), EscapeSql(GlobalValue.Customer.LOGIN_USER), "포장", EscapeSql(carrier_name), EscapeSql(tracking_number_r), EscapeSql(order_number), EscapeSql(name), EscapeSql(phone1));
            }
            else
            {
                query = string.Format("UPDATE packing_record SET file_name = '', file_size = 0, file_duration='',short_path = '', path = '', user_url = '',record_time = NULL, upload_time = NULL, upload_result = '' WHERE customer_id = '{0}' AND tracking_number = '{1}'", EscapeSql(GlobalValue.Customer.ID), EscapeSql(tracking_number));
            }

            if(GlobalValue.Database.USE_SQLITE_DB)
            {
                SQLite sqlite = new SQLite(GlobalValue.Database.SQLITE_CONNTECTION_STRING);
                sqlite.NonQueryEx(query);
            }
            else
            {
                MySQL my = new MySQL(GlobalValue.Database.DATA_CONNECTION_STRING);
                my.NonQueryEx(query);
            }

            // The alert stays until finish or cancel, the start cue plays when sound is enabled,
            // and the recording starts last; focus moves to the product barcode box for item
            // scans.
            ShowDesktopAlert(tracking_number);

            if (GlobalValue.Setting.VOICE_NOTIFICATION && SPEAKER_ON)
            {
                PlayWav("IxnoRia.Sound.packing_start.wav");
            }

            StartRecording(tracking_number);
            barcodeTBox.Focus();
        }

        private void barcodeBtn_Click(object sender, EventArgs e)
        {
            packProduct(this.barcodeTBox.Text);
        }

        private void barcodeTBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == 0x0D)
            {
                packProduct(this.barcodeTBox.Text);
            }
        }

        delegate void InputBarcodeCallBack(string barcode);
        public void InputBarcode(string barcode)
        {
            log.Debug(string.Format("바코드이벤트:{0}", barcode));

            if (this.barcodeTBox.InvokeRequired)
            {
                InputBarcodeCallBack callback = new InputBarcodeCallBack(InputBarcode);
                this.Invoke(callback, new object[] { barcode });
            }
            else
            {
                string serial_number = barcode.Replace("\r", "").Replace("\n", "");

                if(serialTextBox.ContainsFocus)
                {
                    this.serialTextBox.Text = serial_number;
                    AddSerialNumber(serial_number);
                }
                else
                {   
                    this.barcodeTBox.Text = serial_number;
                    packProduct(serial_number);
                }
            }                        
        }

        /// <summary>
        /// Handles one product scan. Outside a recording the scan is dropped; control barcodes run
        /// their action; the tracking number itself ends the order; anything else is counted
        /// against the order lines or added as a free line.
        /// </summary>
        private void packProduct(string barcode)
        {
            // Without an active recording the scan is discarded and focus returns to the tracking
            // box.
            if(!_mediaFoundationNet.IsRecording)
            {
                this.barcodeTBox.Clear();
                trackingNumberTBox.Focus();
                return; 
            }

            if (barcode == "")
            {
                barcodeTBox.Focus();
                return;
            }

            // Control barcodes are checked first, so they are never counted as products.
            if (BarcodeAction(barcode))
            {
                this.barcodeTBox.Clear();
                return; 
            }

            // Same monthly quota rule as in searchOrder, applied again for every scan.
            if (!GlobalValue.Database.USE_SQLITE_DB && !GlobalValue.Database.USE_LOCAL_DB && (GlobalValue.Recording.MAX_PACKING_COUNT - recording_count <= 0))
            {
                RadMessageBox.Show(string.Format("사용 가능한 촬영 횟수를 모두 사용하였습니다. ({0}회)",GlobalValue.Recording.MAX_PACKING_COUNT), "알림", MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                return;
            }

            log.Debug(string.Format("상품바코드 : {0}", barcode));

            barcodeTBox.Text = "";

            // Scanning the tracking number again finishes the order, but only when no line still
            // has 수량 > 0. In free mode every line has 수량 0, so this always finishes.
            if (barcode == trackingNumberTBox.Text)
            {
                if (product_dt.Select(string.Format("수량 > 0")).Length > 0)
                {
                    barcodeTBox.Text = "";

                    if(GlobalValue.Screen.USE_AUTO_POPUP_CLOSE)
                    {
                        messageBoxTimeout("아직 포장이 완료되지 않은 주문이 존재 합니다.", "오류", MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                    }
                    else
                    {
                        RadMessageBox.Show("아직 포장이 완료되지 않은 주문이 존재 합니다.", "오류", MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                    }
                    barcodeTBox.Focus();
                    return;
                }

                finishPacking();
                return;
            }

            // Suffix match: a scan of "123" matches stored barcodes "123" and "ABC123", so several
            // lines can match.
            DataRow[] foundRows = product_dt.Select(string.Format("상품바코드 LIKE '%{0}'", barcode));

            log.Debug(string.Format("해당 상품바코드 상품수 : {0}", foundRows.Length));

            // WAM 연동 OR 주문목록 사용시
            if ((GlobalValue.WMS.ENABLE && GlobalValue.WMS.USE && checkOrderToggleSwitch.Value)
                || (GlobalValue.Recording.USE_ORDER_DB && checkOrderToggleSwitch.Value))
            {
                // In order mode a barcode not on any order line is rejected.
                if (foundRows.Length == 0)
                {
                    if (GlobalValue.Screen.USE_AUTO_POPUP_CLOSE)
                    {
                        messageBoxTimeout(string.Format("주문 리스트에 없는 상품입니다. ({0})",barcode) , "포장", MessageBoxButtons.OK, RadMessageIcon.Error);
                    }
                    else
                    {
                        RadMessageBox.Show(string.Format("주문 리스트에 없는 상품입니다. ({0})",barcode), "포장", MessageBoxButtons.OK, RadMessageIcon.Error);
                    }
                    
                    barcodeTBox.Focus();
                    return;
                }


                // Trace for one line with 수량 2 and 포장 0: the first scan gives 1/1, the second 0/2,
                // and a third finds no matching line with 수량 > 0, so isNotPacked stays true and
                // "already packed" is shown. Only the first line with stock left takes each scan.
                bool isNotPacked = true;

                foreach (DataRow row in foundRows)
                {
                    int row_index = product_dt.Rows.IndexOf(row);
                    int pakcked = Convert.ToInt32(row["포장"]);
                    int quantity = Convert.ToInt32(row["수량"]);

                    if (quantity > 0)
                    {
                        product_dt.Rows[row_index]["포장"] = pakcked + 1;
                        product_dt.Rows[row_index]["수량"] = quantity - 1;
                        // Making the row current also chooses the line PackAll and UnpackAll act
                        // on.
                        productGridView.CurrentRow = productGridView.Rows[row_index];
                        isNotPacked = false;
                        _mediaFoundationNet.AddProductList(0, product_dt.Rows[row_index]["상품코드"].ToString(), product_dt.Rows[row_index]["상품명"].ToString(),1);
                        break;
                    }
                }

                if (isNotPacked)
                {
                    if (GlobalValue.Screen.USE_AUTO_POPUP_CLOSE)
                    {
                        messageBoxTimeout(string.Format("이미 포장이 완료된 상품입니다. ({0})",barcode), "포장", MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                    }
                    else
                    {
                        RadMessageBox.Show(string.Format("이미 포장이 완료된 상품입니다. ({0})", barcode), "포장", MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                    }
                    
                    barcodeTBox.Focus();
                    return;
                }

                // When USE_FINISH_WHEN_CHECK_ALL is set and every 수량 is 0, the UI thread pauses
                // one second and then the order is finished automatically.
                if (GlobalValue.Recording.USE_FINISH_WHEN_CHECK_ALL && product_dt.Select("수량 <> 0").Length == 0)
                {
                    Thread.Sleep(1000);
                    finishPacking();
                    return;
                }
            }
            else
            {
                // Free mode: an unseen barcode becomes a new line with 수량 0 and 포장 1, using the
                // barcode as its name unless the product database supplies better data.
                if (foundRows.Length == 0)
                {
                    DataRow dr = product_dt.NewRow();
                    dr["상품코드"] = "";
                    dr["상품바코드"] = barcode;
                    dr["상품명"] = barcode;
                    dr["수량"] = 0;
                    dr["포장"] = 1;

                    if(GlobalValue.Product.USE_PRODUCT_DB)
                    {
                        // Looked up by barcode suffix; the first match supplies code, full barcode
                        // and name.
                        DataRow[] findRows = product_list_dt.Select(string.Format("barcode LIKE '%{0}'", barcode));

                        if (findRows.Length > 0)
                        {
                            dr["상품코드"] = findRows[0]["code"];
                            dr["상품바코드"] = findRows[0]["barcode"]; ;
                            dr["상품명"] = findRows[0]["name"];
                        }
                    }

                    product_dt.Rows.Add(dr);
                    productGridView.BestFitColumns(Telerik.WinControls.UI.BestFitColumnMode.DisplayedCells);
                    productGridView.CurrentRow = productGridView.Rows[product_dt.Rows.Count - 1];

                    // Lines with a product code are reported as kind 0 with code and name; lines
                    // without one as kind 2 with the barcode and an empty name.
                    if(dr["상품코드"].ToString() != "")
                    {
                        _mediaFoundationNet.AddProductList(0, dr["상품코드"].ToString(), dr["상품명"].ToString(), 1);
                    }
                    else
                    {
                        _mediaFoundationNet.AddProductList(2, dr["상품바코드"].ToString(), "", 1);
                    }

                }
                else
                {
                    // A barcode already in the grid only increments 포장 on the first matching line.
                    int row_index = product_dt.Rows.IndexOf(foundRows[0]);
                    int pakcked = Convert.ToInt32(foundRows[0]["포장"]);

                    product_dt.Rows[row_index]["포장"] = pakcked + 1;
                    productGridView.CurrentRow = productGridView.Rows[row_index];

                    if (product_dt.Rows[row_index]["상품코드"].ToString() != "")
                    {
                        _mediaFoundationNet.AddProductList(0, product_dt.Rows[row_index]["상품코드"].ToString(), product_dt.Rows[row_index]["상품명"].ToString(), 1);
                    }
                    else
                    {
                        _mediaFoundationNet.AddProductList(2, product_dt.Rows[row_index]["상품바코드"].ToString(), "", 1);
                    }
                }
            }

            barcodeTBox.Focus();
        }

        /// <summary>
        /// Maps the four control barcodes: ...001 runs PackAll, ...002 UnpackAll, ...005
        /// finishPacking and ...006 cancelPacking. It returns true when the scan was one of them,
        /// so the caller stops processing it.
        /// </summary>
        bool BarcodeAction(string barcode)
        {
            log.Debug(string.Format("BARCODE : {0}", barcode));

            bool result = true;
            switch (barcode)
            {
                case "2016090600001":
                    PackAll();
                    break;
                case "2016090600002":
                    UnpackAll();
                    break;
                case "2016090600005":
                    finishPacking();
                    break;
                case "2016090600006":
                    cancelPacking();
                    break;
                default:
                    result = false;
                    break;
            }

            return result;
        }

        /// <summary>
        /// Opens the embedded wav by manifest resource name. Any previous player is stopped and
        /// disposed first, so a new cue cuts off the old one; SoundPlayer.Play returns at once and
        /// plays in the background.
        /// </summary>
        private void PlayWav(string soundResource)
        {
            log.Debug(string.Format("PlayWav : {0}", soundResource));
            var stream = assembly.GetManifestResourceStream(soundResource);

            if (soundPlayer != null)
            {
                soundPlayer.Stop();
                soundPlayer.Dispose();
                soundPlayer = null;
            }

            soundPlayer = new SoundPlayer(stream);
            soundPlayer.Play();
        }

        /// <summary>
        /// Does nothing unless camera_success. recording_count goes up when a recording starts, and
        /// cancelPacking does not lower it, so the usage figure in finishPacking includes cancelled
        /// videos.
        /// </summary>
        void StartRecording(string tracking_number)
        {
            if (camera_success)
            {
                recording_count++;

                // The file is named after the tracking number, and an existing file of that name
                // is deleted first so a re-record starts from an empty file.
                mp4_file_name = string.Format("{0}.mp4", tracking_number);

                string outputpath = string.Format("{0}\\{1}", GlobalValue.Recording.SAVE_PATH, mp4_file_name);

                FileInfo fileInfo = new FileInfo(outputpath);

                if (fileInfo.Exists)
                {
                    log.Debug("파일 있음");
                    fileInfo.Delete();
                }

                // Starts the auto-stop countdown from zero for this recording.
                if (GlobalValue.Recording.USE_AUTO_STOP)
                {
                    log.Debug("레코딩 타이머 시작");
                    recording_timer.Start();
                }

                // The recording icon on the camera tab is cleared again in StopRecording.
                this.cameraPageViewPage.Image = global::IxnoRia.Properties.Resources.recording_33x20;

                _mediaFoundationNet.StartRecording(tracking_number, outputpath);
            }
        }
                
        /// <summary>
        /// Aborts the active order: stops recording, hides the alert, plays the cancel cue, deletes
        /// the packing rows and the video file, then clears the form. It depends on
        /// trackingNumberTBox still holding the active number.
        /// </summary>
        void cancelPacking()
        {
            if (!camera_success)
            {
                trackingNumberTBox.Focus();
                return;
            }

            if (!_mediaFoundationNet.IsRecording)
            {
                trackingNumberTBox.Focus();
                return;
            }

            StopRecording();

            CloseDesktopAlert();

            if (GlobalValue.Setting.VOICE_NOTIFICATION && SPEAKER_ON)
            {
                PlayWav("IxnoRia.Sound.packing_cancel.wav");
            }

            statusText.Image = global::IxnoRia.Properties.Resources.warning_20x20;
            statusText.Text = string.Format("송장번호 ({0}) 포장이 취소 되었습니다.",this.trackingNumberTBox.Text);

            // A SELECT first confirms a '포장' row exists; the DELETE then removes every '포장' row
            // for this customer and number.
            string query = string.Format("SELECT * FROM packing_record WHERE customer_id='{0}' AND tracking_number = '{1}' AND type = '포장' ORDER BY seq DESC LIMIT 1", EscapeSql(GlobalValue.Customer.ID), EscapeSql(this.trackingNumberTBox.Text));

            if(GlobalValue.Database.USE_SQLITE_DB)
            {
                SQLite sqlite = new SQLite(GlobalValue.Database.SQLITE_CONNTECTION_STRING);
                if (sqlite.QueryEx(query).Rows.Count > 0)
                {
                    query = string.Format("DELETE FROM packing_record WHERE customer_id = '{0}' AND tracking_number = '{1}' AND type = '포장'", EscapeSql(GlobalValue.Customer.ID), EscapeSql(this.trackingNumberTBox.Text));
                    sqlite.NonQueryEx(query);
                }
            }
            else
            {
                MySQL my = new MySQL(GlobalValue.Database.DATA_CONNECTION_STRING);
                if (my.QueryEx(query).Rows.Count > 0)
                {
                    query = string.Format("DELETE FROM packing_record WHERE customer_id = '{0}' AND tracking_number = '{1}' AND type = '포장'", EscapeSql(GlobalValue.Customer.ID), EscapeSql(this.trackingNumberTBox.Text));
                    my.NonQueryEx(query);
                }
            }

            // The path is rebuilt the same way StartRecording named it, from SAVE_PATH and the
            // number in the text box.
            string path = string.Format("{0}\\{1}.mp4", GlobalValue.Recording.SAVE_PATH, this.trackingNumberTBox.Text);

            if (File.Exists(path))
            {
                File.Delete(path);
            }

            this.trackingNumberTBox.Text = "";
            this.customerTBox.Text = "";
            this.phone1TBox.Text = "";
            this.phone2TBox.Text = "";
            this.addressTBox.Text = "";
            this.commentTBox.Text = "";
            // Grid lines and serials are cleared so the next order starts empty.
            product_dt.Rows.Clear();

            this.serialTextBox.Text = "";
            this.serialCheckedDropDownList.Items.Clear();

            trackingNumberTBox.Focus();
        }

        /// <summary>
        /// Shared by finishPacking and cancelPacking: stops the auto-stop timer, stops the media
        /// recording when one is running, and clears the tab's recording icon.
        /// </summary>
        void StopRecording()
        {
            if (GlobalValue.Recording.USE_AUTO_STOP)
            {
                log.Debug("레코딩 타이머 종료");
                recording_timer.Stop();
            }


            if (camera_success && _mediaFoundationNet.IsRecording)
            {
                _mediaFoundationNet.StopRecording();
            }

            this.cameraPageViewPage.Image = null;
        }

        /// <summary>
        /// Closes out the active order. It stops recording, updates the usage bar, writes the file
        /// name, size, duration, URL and serials into packing_record, sends the WMS update when
        /// that mode is on, queues the file for sync and resets the form.
        /// </summary>
        void finishPacking()
        {
            if (!camera_success)
            {
                trackingNumberTBox.Focus();
                return;
            }

            if (!_mediaFoundationNet.IsRecording)
            {
                trackingNumberTBox.Focus();
                return;
            }

            StopRecording();

            CloseDesktopAlert();

            if (GlobalValue.Setting.VOICE_NOTIFICATION && SPEAKER_ON)
            {
                PlayWav("IxnoRia.Sound.packing_finish.wav");
            }

            bool warning = false;
            bool error = false;

            // Same percentage as PackingCount, but capped at 100 here: 55 of 50 gives 110, shown
            // as 100 with the error label, while the text still reads 55/50.
            int usedSizePercent = Convert.ToInt32(((double)recording_count / GlobalValue.Recording.MAX_PACKING_COUNT) * 100);

            if (usedSizePercent >= 90 && usedSizePercent < 100)
            {
                warning = true;
            }
            else if (usedSizePercent >= 100)
            {
                usedSizePercent = 100;
                error = true;
            }

            string text = string.Format("{0}% 사용중 ({1}/{2})", usedSizePercent, recording_count, GlobalValue.Recording.MAX_PACKING_COUNT);

            SetUsedCountSize(warning, error, text, usedSizePercent);

            statusText.Image = global::IxnoRia.Properties.Resources.approval_20x20;
            statusText.Text = string.Format("송장번호 ({0}) 포장이 완료 되었습니다.",this.trackingNumberTBox.Text);

            // Size and duration are read from the file only after StopRecording has ended the
            // recording.
            int mp4_file_size = MediaSize(mp4_file_name);
            string mp4_file_duration = MediaDuration(mp4_file_name);

            string query = string.Format("SELECT * FROM packing_record WHERE customer_id='{0}' AND tracking_number = '{1}' AND type = '포장' ORDER BY seq DESC LIMIT 1", EscapeSql(GlobalValue.Customer.ID), EscapeSql(this.trackingNumberTBox.Text));
            // Joins the text of every dropdown item with commas, for example "A1,B2", or an empty
            // string when no serials were scanned.
            string serial = string.Join(",", serialCheckedDropDownList.Items.Cast<RadListDataItem>().Select(i => i.Text));

            log.Debug("SERIAL : " + serial);

            string video = "";

            // The viewer URL is VideoServer.URL + "/video?tracking=" + the number, and stays empty
            // when no video server is configured.
            if (GlobalValue.VideoServer.USE)
            {
                video = GlobalValue.VideoServer.URL + "/video?tracking=" + this.trackingNumberTBox.Text;
            }

            // Fields are updated only when a '포장' row exists; SQLite stamps local time with
            // datetime('now','localtime') and MySQL uses NOW().
            if (GlobalValue.Database.USE_SQLITE_DB)
            {
                SQLite sqlite = new SQLite(GlobalValue.Database.SQLITE_CONNTECTION_STRING);
                DataTable dt = sqlite.QueryEx(query);
                if (dt.Rows.Count > 0)
                {
                    int seq = Convert.ToInt32(dt.Rows[0]["seq"]);
                    query = string.Format("UPDATE packing_record SET file_name = '{0}',record_time = datetime('now','localtime'),file_size = {1},file_duration='{2}',user_url= '{3}',serial = '{4}' WHERE customer_id = '{5}' AND tracking_number = '{6}'", EscapeSql(mp4_file_name), mp4_file_size, EscapeSql(mp4_file_duration), EscapeSql(video), EscapeSql(serial), EscapeSql(GlobalValue.Customer.ID), EscapeSql(this.trackingNumberTBox.Text));
                    sqlite.NonQueryEx(query);
                }
            }
            else
            {
                MySQL my = new MySQL(GlobalValue.Database.DATA_CONNECTION_STRING);
                DataTable dt = my.QueryEx(query);
                if (dt.Rows.Count > 0)
                {
                    int seq = Convert.ToInt32(dt.Rows[0]["seq"]);
                    query = string.Format("UPDATE packing_record SET file_name = '{0}', record_time = NOW(),file_size = {1},file_duration='{2}',user_url= '{3}',serial = '{4}' WHERE customer_id = '{5}' AND tracking_number = '{6}'", EscapeSql(mp4_file_name), mp4_file_size, EscapeSql(mp4_file_duration), EscapeSql(video), EscapeSql(serial), EscapeSql(GlobalValue.Customer.ID), EscapeSql(this.trackingNumberTBox.Text));
                    my.NonQueryEx(query);
                }
            }

            // WMS 처리
            if(GlobalValue.WMS.USE && GlobalValue.WMS.ENABLE && checkOrderToggleSwitch.Value)
            {
                // Builds the update from wms_orders, set by searchOrder while the switch was on;
                // the switch cannot change during a recording because ValueChanging cancels it. A
                // failed update is shown but finishing goes on, and wms_orders is cleared
                // afterwards.
                log.Debug("레코딩 WMS 업데이트");

                Updates updates = new Updates()
                {
                    Type = "포장",
                    Serial = serial,
                    TrackingNumber = this.trackingNumberTBox.Text,
                    OrderNumber = wms_orders.OrderNumber,
                    ConfirmNumber =  wms_orders.ConfirmNumber,
                    Market = wms_orders.Market,
                    Carrier = wms_orders.Carrier
                };

                Customer customer = new Customer();
                customer.Name = wms_orders.Customer.Name;
                customer.Address = wms_orders.Customer.Address;
                customer.Phone = wms_orders.Customer.Phone;
                customer.Memo = wms_orders.Customer.Memo;

                Video video_ = new Video();
                // RecordingTime is the client clock at finish, formatted as yyyy-MM-dd HH:mm:ss.
                video_.RecordingTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                video_.File = mp4_file_name;
                video_.Size = mp4_file_size;
                video_.Length = mp4_file_duration;
                video_.Url = video;

                updates.customer = customer;
                updates.video = video_;

                // Newtonsoft writes the property names as declared, so the nested objects appear
                // as "customer" and "video".
                string jsonResult =  JsonConvert.SerializeObject(updates,Formatting.Indented);
                
                TaskResult result = Update(jsonResult);

                if (!result.Success)
                {
                    RadMessageBox.Show(result.Message, "", MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                }

                wms_orders = null;
            }

            // 파일 전송
            if (GlobalValue.Recording.USE_VIDEO_SYNC)
            {
                // Only the file name is queued; the sync worker's start and finish events drive
                // the compressor label.
                _fileSync.Add(mp4_file_name);
            }

            this.trackingNumberTBox.Text = "";
            this.customerTBox.Text = "";
            this.phone1TBox.Text = "";
            this.phone2TBox.Text = "";
            this.addressTBox.Text = "";
            this.commentTBox.Text = "";
            // Clearing product_dt also empties the bound grid, ready for the next order's rows.
            product_dt.Clear();

            this.serialTextBox.Text = "";
            this.serialCheckedDropDownList.Items.Clear();


            trackingNumberTBox.Focus();
        }

        /// <summary>
        /// Delegate used to re-enter SetUsedCountSize on the UI thread.
        /// </summary>
        delegate void SetUsedStorageSizeCallBack(bool warning, bool error, string text, int usedSizePercent);
        /// <summary>
        /// Does nothing for the local or SQLite database; otherwise marshals to the UI thread with
        /// Invoke and sets the bar value, its text and both labels. Passing false hides a label,
        /// which also hides a sync-folder warning set earlier on warningLabelElement.
        /// </summary>
        void SetUsedCountSize(bool warning, bool error, string text, int usedSizePercent)
        {
            if (GlobalValue.Database.USE_LOCAL_DB || GlobalValue.Database.USE_SQLITE_DB)
            {
                return;
            }

            if (this.radStatusStrip1.InvokeRequired)
            {
                SetUsedStorageSizeCallBack callback = new SetUsedStorageSizeCallBack(SetUsedCountSize);
                this.Invoke(callback, new Object[] { warning, error, text, usedSizePercent });
            }
            else
            {
                usedCountProgressBarElement.Value1 = usedSizePercent;
                usedCountProgressBarElement.Text = text;

                if (warning)
                {
                    warningLabelElement.Visibility = Telerik.WinControls.ElementVisibility.Visible;
                    warningLabelElement.ToolTipText = "포장 동영상 저장 공간의 90% 이상 사용중입니다.";
                }
                else
                {
                    warningLabelElement.Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
                }

                if (error)
                {
                    errorLabelElement.Visibility = Telerik.WinControls.ElementVisibility.Visible;
                    errorLabelElement.ToolTipText = "포장 동영상 저장 공간의 100% 사용하였습니다.";
                }
                else
                {
                    errorLabelElement.Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
                }
            }
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            cancelPacking();
        }

        private void finishButton_Click(object sender, EventArgs e)
        {
            finishPacking();
        }

        /// <summary>
        /// Works only in order mode and moves all remaining 수량 of the grid's current row into 포장:
        /// 수량 3 and 포장 1 become 0 and 4, and AddProductList receives 3. In free mode it only
        /// refocuses. It relies on the grid having a current row.
        /// </summary>
        void PackAll()
        {
            if (!camera_success)
            {
                trackingNumberTBox.Focus();
                return;
            }

            if (!_mediaFoundationNet.IsRecording)
            {
                trackingNumberTBox.Focus();
                return;
            }

            if (product_dt.Rows.Count == 0)
            {
                barcodeTBox.Focus();
                return;
            }

            // The current row is mapped back to its product_dt index through the bound
            // DataRowView.
            if ((GlobalValue.WMS.USE && GlobalValue.WMS.ENABLE && checkOrderToggleSwitch.Value) || (GlobalValue.Recording.USE_ORDER_DB && checkOrderToggleSwitch.Value))
            {
                DataRowView row = (DataRowView)this.productGridView.CurrentRow.DataBoundItem;
                int current_row_index = product_dt.Rows.IndexOf(row.Row);

                int quantity = Convert.ToInt32(product_dt.Rows[current_row_index]["수량"]);
                int packed = Convert.ToInt32(product_dt.Rows[current_row_index]["포장"]);

                product_dt.Rows[current_row_index]["수량"] = 0;
                product_dt.Rows[current_row_index]["포장"] = packed + quantity;

                _mediaFoundationNet.AddProductList(0, product_dt.Rows[current_row_index]["상품코드"].ToString(), product_dt.Rows[current_row_index]["상품명"].ToString(), quantity);
            }

            barcodeTBox.Focus();
        }

        private void packAllButton_Click(object sender, EventArgs e)
        {
            PackAll();
        }

        /// <summary>
        /// Reverses PackAll in order mode: 수량 0 and 포장 4 become 4 and 0, and RemoveProductList is
        /// called with quantity 0. In free mode the current line is removed from the media list and
        /// from the grid.
        /// </summary>
        void UnpackAll()
        {
            if (!camera_success)
            {
                trackingNumberTBox.Focus();
                return;
            }

            if (!_mediaFoundationNet.IsRecording)
            {
                trackingNumberTBox.Focus();
                return;
            }

            if (product_dt.Rows.Count == 0)
            {
                barcodeTBox.Focus();
                return;
            }

            if ((GlobalValue.WMS.USE && GlobalValue.WMS.ENABLE && checkOrderToggleSwitch.Value) || (GlobalValue.Recording.USE_ORDER_DB && checkOrderToggleSwitch.Value))
            {
                DataRowView row = (DataRowView)this.productGridView.CurrentRow.DataBoundItem;
                int current_row_index = product_dt.Rows.IndexOf(row.Row);

                int quantity = Convert.ToInt32(product_dt.Rows[current_row_index]["수량"]);
                int packed = Convert.ToInt32(product_dt.Rows[current_row_index]["포장"]);

                product_dt.Rows[current_row_index]["수량"] = quantity + packed;
                product_dt.Rows[current_row_index]["포장"] = 0;

                _mediaFoundationNet.RemoveProductList(0, product_dt.Rows[current_row_index]["상품코드"].ToString(), product_dt.Rows[current_row_index]["상품명"].ToString(), 0);
            }
            else
            {
                DataRowView row = (DataRowView)this.productGridView.CurrentRow.DataBoundItem;
                int current_row_index = product_dt.Rows.IndexOf(row.Row);
                _mediaFoundationNet.RemoveProductList(0, product_dt.Rows[current_row_index]["상품코드"].ToString(), product_dt.Rows[current_row_index]["상품명"].ToString(), 0);
                // Delete on a row that was added and never accepted removes it from the table at
                // once.
                product_dt.Rows[current_row_index].Delete();
            }

            barcodeTBox.Focus();
        }

        private void unpackAllButton_Click(object sender, EventArgs e)
        {
            UnpackAll();
        }

        /// <summary>
        /// Guards closing while work is pending and releases the media object and plugin only when
        /// the close goes ahead.
        /// </summary>
        private void PackingRecordForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // When the MDI parent is closing, the close is cancelled silently while recording or
            // syncing.
            if(e.CloseReason == CloseReason.MdiFormClosing)
            {
                if(_mediaFoundationNet.IsRecording || _fileSync.IsThreading)
                {
                    log.Debug("MainForm Closing 시도 (촬영중) : 취소");
                    e.Cancel = true;
                    return;
                }
            }

            // A user close during recording asks first. Yes finishes the video but still cancels
            // this close, so a second close is needed; No just cancels.
            if (_mediaFoundationNet.IsRecording)
            {
                DialogResult result = RadMessageBox.Show("현재 동영상 촬영중입니다. 종료하시겠습니까?", "촬영중", MessageBoxButtons.YesNo, RadMessageIcon.Question);

                if(result == DialogResult.Yes)
                {
                    finishPacking();
                    e.Cancel = true;
                }  
                else
                {
                    e.Cancel = true;
                }
                return;
            }

            // An active sync run blocks closing until it finishes.
            if (_fileSync.IsThreading)
            {
                RadMessageBox.Show($"아직 처리중인 동영상 파일이 {_fileSync.Count+1}개 있습니다. 완료 후, 종료하시기 바랍니다.", "", MessageBoxButtons.OK, RadMessageIcon.Info);
                e.Cancel = true;
                return;
            }

            // Reached only when nothing is recording or syncing.
            _mediaFoundationNet.Dispose();

            if(wms_manager != null)
            {
                wms_manager.Unload();
            }            
        }

        /// <summary>
        /// Opens the help page with the shell's default handler.
        /// </summary>
        private void helpButtonElement_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("https://support.example/help/12");
        }

        /// <summary>
        /// Shows the recording alert with the tracking number; it stays open because AutoClose is
        /// off.
        /// </summary>
        private void ShowDesktopAlert(string trackingNumber)
        {
            radDesktopAlert.ContentImage = global::IxnoRia.Properties.Resources.recording_33x20;
            radDesktopAlert.ContentText = string.Format("  송장번호 : {0}", trackingNumber);
            radDesktopAlert.Show();
        }

        private void CloseDesktopAlert()
        {
            radDesktopAlert.Hide();
        }

        /// <summary>
        /// Enter adds the typed serial, same as the button.
        /// </summary>
        private void serialTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            if(e.KeyChar == '\r')
            {
                AddSerialNumber(this.serialTextBox.Text);
            }
        }

        private void serialBtn_Click(object sender, EventArgs e)
        {
            AddSerialNumber(this.serialTextBox.Text);
        }

        /// <summary>
        /// Serials are accepted only during a recording. A serial already in the dropdown is
        /// refused; a new one is added as a checked item and reported as kind 1 with quantity 1.
        /// </summary>
        private void AddSerialNumber(string serialNumber)
        {
            if (!_mediaFoundationNet.IsRecording)
            {
                this.serialTextBox.Clear();
                trackingNumberTBox.Focus();
                return;
            }

            if (this.serialCheckedDropDownList.Items.IndexOf(serialNumber) >= 0)
            {
                if (GlobalValue.Screen.USE_AUTO_POPUP_CLOSE)
                {
                    messageBoxTimeout(string.Format("이미 등록된 시리얼 번호입니다. ({0})",serialNumber),"포장", MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                }
                else
                {
                    RadMessageBox.Show(string.Format("이미 등록된 시리얼 번호입니다. ({0})", serialNumber), "포장", MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                }
               

                this.serialTextBox.Clear();
                barcodeTBox.Focus();
                return;
            }

            RadCheckedListDataItem dataItem = new RadCheckedListDataItem();
            dataItem.Text = serialNumber;
            dataItem.Checked = true;
            this.serialCheckedDropDownList.Items.Add(dataItem);

            _mediaFoundationNet.AddProductList(1, serialNumber, "", 1);

            this.serialTextBox.Clear();
            barcodeTBox.Focus();
        }


        /// <summary>
        /// Every serial is removed from the media list before the dropdown is emptied.
        /// </summary>
        private void deleteSerialButton_Click(object sender, EventArgs e)
        {
            foreach (RadCheckedListDataItem dataItem in this.serialCheckedDropDownList.Items)
            {
                _mediaFoundationNet.RemoveProductList(1, dataItem.Text, "", 1);
            }
            this.serialCheckedDropDownList.Items.Clear();
        }

        /// <summary>
        /// Unchecking a serial removes it from the media list at once. Removing the item from the
        /// dropdown is deferred to a one-shot 10 ms timer, so it happens after this check-changed
        /// event has returned; the tick stops its own timer.
        /// </summary>
        private void serialCheckedDropDownList_ItemCheckedChanged(object sender, RadCheckedListDataItemEventArgs e)
        {
            if(e.Item.Checked == false)
            {
                System.Windows.Forms.Timer itemCloseTimer = new System.Windows.Forms.Timer();
                itemCloseTimer.Interval = 10;
                itemCloseTimer.Tick += new EventHandler((object s , System.EventArgs args) => 
                {
                    this.serialCheckedDropDownList.Items.Remove(e.Item);
                    itemCloseTimer.Stop();
                });
                itemCloseTimer.Start();

                // 체크해제일 경우
                _mediaFoundationNet.RemoveProductList(1, e.Item.Text, "", 1);
            }
        }

        /// <summary>
        /// Shows serial tokens in the dropdown in 14-point bold.
        /// </summary>
        private void serialCheckedDropDownList_TextBlockFormatting(object sender, TextBlockFormattingEventArgs e)
        {
            TokenizedTextBlockElement tokenizedTextBlockElement = e.TextBlock as TokenizedTextBlockElement;
            if (tokenizedTextBlockElement != null)
            {
                tokenizedTextBlockElement.Font = new System.Drawing.Font("맑은 고딕", 14f, System.Drawing.FontStyle.Bold);
            }
        }

        /// <summary>
        /// Shows a RadMessageBox that closes itself after AUTO_POPUP_CLOSE_TIME ticks. The Windows
        /// Forms timer keeps ticking on the UI thread while the modal dialog runs; a new timer is
        /// created per call and stopped and disposed once the dialog returns. A timed-out dialog
        /// returns OK.
        /// </summary>
        private DialogResult messageBoxTimeout(string message, string title, MessageBoxButtons messageBoxButtons, RadMessageIcon radMessageIcon)
        {
            messagebox_timer = new System.Windows.Forms.Timer();
            messagebox_count = 0;
            messagebox_timer.Interval = messagebox_internal;
            messagebox_timer.Tick += new System.EventHandler(messageboxTimer_tick);
            messagebox_timer.Start();

            DialogResult dialogResult = RadMessageBox.Show(message, title, messageBoxButtons, radMessageIcon);

            log.Debug("DialogResult : " + dialogResult.ToString());

            messagebox_timer.Stop();
            messagebox_timer.Dispose();

            return dialogResult;
        }

        /// <summary>
        /// The first tick saves the button caption; every tick rewrites it with the seconds left
        /// and closes the dialog with OK when the count reaches the limit.
        /// </summary>
        private void messageboxTimer_tick(object sender, EventArgs e)
        {
            if (messagebox_count == 0)
            {
                messagebox_button_text = RadMessageBox.Instance.Controls["radButton1"].Text;
            }

            messagebox_count++;

            // With AUTO_POPUP_CLOSE_TIME 5 and caption "OK", ticks 1 to 4 show "OK (4)" down to
            // "OK (1)", and tick 5 shows "OK (0)" and then closes.
            RadMessageBox.Instance.Controls["radButton1"].Text = string.Format("{0} ({1})", messagebox_button_text,(GlobalValue.Screen.AUTO_POPUP_CLOSE_TIME - messagebox_count));

            

            if (messagebox_count >= GlobalValue.Screen.AUTO_POPUP_CLOSE_TIME)
            {
                messagebox_timer.Stop();
                RadMessageBox.Instance.DialogResult = DialogResult.OK;                
                RadMessageBox.Instance.Close();
            }
        }

        /// <summary>
        /// Changes pass freely before the form is shown and whenever nothing is recording; during a
        /// recording the change is cancelled, because the packing logic and finishPacking read the
        /// switch while the order is active.
        /// </summary>
        private void checkOrderToggleSwitch_ValueChanging(object sender, Telerik.WinControls.UI.ValueChangingEventArgs e)
        {
            if (_form_shown == false)
            {
                return;
            }

            if(!_mediaFoundationNet.IsRecording)
            {
                this.trackingNumberTBox.Focus();

                return;
            }

            if (GlobalValue.Screen.USE_AUTO_POPUP_CLOSE)
            {
                messageBoxTimeout("동영상 촬영중에는 검수모드 설정을 변경할 수 없습니다.", "오류", MessageBoxButtons.OK, RadMessageIcon.Error);
            }
            else
            {
                RadMessageBox.Show("동영상 촬영중에는 검수모드 설정을 변경할 수 없습니다.", "오류", MessageBoxButtons.OK, RadMessageIcon.Error);
            }
            

            barcodeTBox.Focus();

            e.Cancel = true;
        }

        /* MEDIA INFO */
        private int MediaSize(string file)
        {
            // Size in kilobytes rounded up: 1,500 bytes gives 1.46, so 2; a missing or empty file
            // gives 0.
            int file_size = 0;

            string file_path = string.Format("{0}\\{1}", GlobalValue.Recording.SAVE_PATH, file);

            if (File.Exists(file_path))
            {
                file_size = Convert.ToInt32(Math.Ceiling((new FileInfo(file_path).Length / 1024.0)));
            }

            return file_size;
        }

        private string MediaDuration(string file)
        {
            // A missing file keeps the default "00:00:00".
            string file_duration = "00:00:00";

            string file_path = string.Format("{0}\\{1}", GlobalValue.Recording.SAVE_PATH, file);

            if (File.Exists(file_path))
            {
                var shellFile = ShellFile.FromFilePath(file_path);

                double result;
                // When Duration holds no value, ToString on the empty nullable gives "", TryParse
                // leaves result at 0 and the duration comes out as "00:00:00".
                double.TryParse(shellFile.Properties.System.Media.Duration.Value.ToString(), out result);

                // Whole seconds: units × 0.0001 gives milliseconds, and dividing by 1000 gives
                // seconds. Example: 754,000,000 units → 75,400 ms → 75 s → "00:01:15".
                int totalSeconds = Convert.ToInt32(Math.Truncate((result * 0.0001) / 1000));

                int seconds = totalSeconds % 60;
                int minutesDisplay = (totalSeconds / 60) % 60;
                // Hours wrap at 24, so 90,000 seconds (25 hours) is shown as "01:00:00".
                int hoursDisplay = ((totalSeconds / 60) / 60) % 24;
                file_duration = string.Format("{0:D2}:{1:D2}:{2:D2}", hoursDisplay, minutesDisplay, seconds);
            }

            return file_duration;
        }

        /// <summary>
        /// The null check matters because the panel can be resized during InitializeComponent,
        /// before InitializeCamera has created the media object.
        /// </summary>
        private void previewPanel_SizeChanged(object sender, EventArgs e)
        {
            if(_mediaFoundationNet != null)
            {
                _mediaFoundationNet.UpdatePreviewSize(previewPanel.Width,previewPanel.Height);
            } 
        }

        /// <summary>
        /// Doubles single quotes for both databases, and for MySQL also doubles backslashes: O'Neil
        /// becomes O''Neil, and a\b becomes a\\b under MySQL only. A null value becomes an empty
        /// string.
        /// </summary>
        private static string EscapeSql(object value)
        {
            string text = Convert.ToString(value) ?? "";

            if (!GlobalValue.Database.USE_SQLITE_DB)
            {
                text = text.Replace("\\", "\\\\");
            }

            return text.Replace("'", "''");
        }

        /// <summary>
        /// Up to two checks through the plugin's CheckEdgeBrowser command. After each failed check
        /// it runs IxnoRiaEdge.exe from the assembly's folder and waits for it to exit. Trace:
        /// check 1 fails, the helper runs, check 2 succeeds, and the loop breaks with Success true.
        /// Two failures run the helper twice and return the last failure message; an exception
        /// returns Success false with its message.
        /// </summary>
        private TaskResult InitializeEdgeBrowser()
        {
            TaskResult result = new TaskResult();

            int retry_count = 2;

            try
            {
                for (int i = 0; i < retry_count ; i++)
                {
                    ValueTuple<bool, string> exec_result = wms_manager.Execute("CheckEdgeBrowser", null);

                    result.Success = exec_result.Item1;
                    result.Message = exec_result.Item2;

                    if (result.Success)
                    {
                        break;
                    }

                    log.Debug(String.Format("InitializeEdgeBrowser : {0}({1})",result.Success,result.Message));

                    var executableLocation = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

                    log.Debug(executableLocation + "\\IxnoRiaEdge.exe");

                    var process = new System.Diagnostics.Process
                    {
                        StartInfo =
                        {
                            FileName = executableLocation + "\\IxnoRiaEdge.exe",
                            UseShellExecute = true,
                        }
                    };

                    process.Start();
                    process.WaitForExit();
                }
            }
            catch (Exception ex)
            {
                result.Success = false;
                result.Message = ex.Message;
            }

            log.Debug(String.Format("InitializeEdgeBrowser 결과 : 성공{0}({1})", result.Success, result.Message));
            return result;

        }

        /// <summary>
        /// Only the returned text is used; the plugin's success flag is ignored here, and the
        /// Success field inside the JSON decides the outcome in searchOrder.
        /// </summary>
        private string OrderList(string trackingNumber)
        {
            string jsonResult = wms_manager.Execute("OrderList",GlobalValue.WMS.ID,trackingNumber).Item2;

            log.Debug(jsonResult);

            return jsonResult;
        }

        /// <summary>
        /// Wraps the plugin's Update result tuple in a TaskResult and logs the message.
        /// </summary>
        private TaskResult Update(string updateJson)
        {
            ValueTuple<bool, string> result = wms_manager.Execute("Update", updateJson);
            bool success = result.Item1;
            string message = result.Item2; 
            log.Debug(message);
            
            return new TaskResult()
            {
                Success = success,
                Message = message,
            };
        }

        /// <summary>
        /// Success defaults to true, so a result whose fields are never set reads as success.
        /// </summary>
        public class TaskResult
        {
            public bool Success { get; set; } = true;
            public string Message { get; set; } = "";
        }

        /// <summary>
        /// Payload serialized in finishPacking for the plugin's Update command; customer and video
        /// stay null unless assigned.
        /// </summary>
        public class Updates
        {
            public string Type { get; set; } = "";
            public string OrderNumber { get; set; } = "";
            public string ConfirmNumber { get; set; } = "";
            public string Market { get; set; } = "";
            public string Carrier { get; set; } = "";
            public string TrackingNumber { get; set; } = "";
            public string Serial { get; set; } = "";
            public Customer customer { get; set; } = null;
            public Video video { get; set; } = null;
        }

        /// <summary>
        /// Video details sent with the update; Size is in kilobytes from MediaSize and Length is
        /// the "HH:mm:ss" text from MediaDuration.
        /// </summary>
        public class Video
        {
            public string RecordingTime { get; set; } = "";
            public string File { get; set; } = ""; 
            public int Size { get; set; } = 0;
            public string Length { get; set; } = "";
            public string Url { get; set; } = "";
        }

        /// <summary>
        /// Deserialized from the plugin's OrderList JSON; Customer and Product stay null unless the
        /// JSON supplies them.
        /// </summary>
        public class Orders
        {
            public bool Success { get; set; } = true;
            public string Message { get; set; } = "";
            public string OrderTime { get; set; } = "";
            public string OrderNumber { get; set; } = "";
            public string ConfirmNumber { get; set; } = "";
            public string Market { get; set; } = "";
            public string Carrier { get; set; } = "";
            public string TrackingNumber { get; set; } = "";
            public Customer Customer { get; set; } = null;
            public List<Products> Product { get; set; } = null;
        }

        /// <summary>
        /// Used both when reading orders and when sending updates, so field names have to match
        /// both JSON shapes.
        /// </summary>
        public class Customer
        {
            public string Name { get; set; } = "";
            public string Phone { get; set; } = "";
            public string Address { get; set; } = "";
            public string Memo { get; set; } = "";

        }

        /// <summary>
        /// One order line; Code, Barcode, Name and Quantity fill the grid, and Option is only
        /// logged.
        /// </summary>
        public class Products
        {
            public string OrderNumber { get; set; } = "";
            public string Code { get; set; } = "";
            public string Number { get; set; } = "";
            public string Barcode { get; set; } = "";
            public string Name { get; set; } = "";
            public string Option { get; set; } = "";
            public int Quantity { get; set; } = 0;
        }
    }
}
