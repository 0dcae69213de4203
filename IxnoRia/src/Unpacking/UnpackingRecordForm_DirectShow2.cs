/*
 * Records a video of a returned shipment and logs the returned items in a packing_record row of
 * type '반품'. Scanning a return tracking number checks the monthly limit and any existing videos,
 * inserts or resets the row, and starts the camera capture. Product barcodes scanned during the
 * recording move units from the 수량 column to the 반품 column of product_dt, and each one is also
 * reported to the capture object. Finishing stops the capture, writes the file name and serial
 * numbers into the row, queues the tracking number on the compressor and clears the form. Orders
 * can be looked up first through a WMS DLL loaded by reflection or through the sales_record table.
 */
using log4net;
using Newtonsoft.Json;
using IxnoRia.Camera;
using IxnoRia.Common;
using IxnoRia.GlobalValues;
using IxnoRia.Properties;
using IxnoRia.TelbeMex;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Media;
using System.Reflection;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.Localization;
using Telerik.WinControls.UI;
using Telerik.WinControls.UI.Localization;

namespace IxnoRia.Unpacking
{
    public partial class UnpackingRecordForm_DirectShow2 : RadForm
    {
        // Log4Net
        private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        // 압축기
        private Compressor compressor;

        // 동영상 생성 보관,
        private PreviewCapture_smarttee2 previewCapture;

        // 상품코드에 따른 상품명을 등록하기 위한 DataTable
        private DataTable product_dt;

        // 상품명 리스트
        private DataTable product_list_dt;

        // 카메라 촬영 가능 여부  
        private bool camera_success = false;

        // 카메라 비디오 설정
        private bool camera_success_video = false;

        // 카메라 오디오 설정
        private bool camera_success_audio = false;

        // 카메라 코덱 설정
        private bool camera_success_codec = false;

        // 카메라 해상도 설정
        private bool camera_success_resolution = false;

        // 촬영
        private string avi_file_name = "";
        /// <summary>
        /// StartRecording sets both file names from the same tracking number. The capture only gets
        /// the .avi path, while finishPacking stores the .mp4 name in the record's file_name
        /// column.
        /// </summary>
        private string mp4_file_name = "";

        // 송장번호 주문 존재 여부
        private bool IS_ORDER_EXIST = false;

        // 이미 촬영한 포장동영상 수
        private int recording_count = 0;

        // 스피커 사용여부
        private bool SPEAKER_ON = true;

        // 소리파일 플레이어
        // https://docs.microsoft.com/ko-kr/dotnet/api/system.media.soundplayer?view=netframework-4.8
        SoundPlayer soundPlayer = null;

        /// <summary>
        /// PlayWav reads the notification sounds as manifest resources of this assembly, so a sound
        /// name only works if it matches an embedded resource name.
        /// </summary>
        Assembly assembly = null;

        // WMS 연동 Dll 관련
        private Assembly wms_assembly = null;
        /// <summary>
        /// InitializeWMS fills this field, wms_object and wms_assembly. searchOrder then calls the
        /// DLL's "Customer" and "Orders" methods by reflection on wms_type and wms_object, so these
        /// must be set before any WMS search runs.
        /// </summary>
        private System.Type wms_type = null;
        private object wms_object = null;
        private string wms_dll_file = "";

        /// <summary>
        /// OnSizeChanged flips this flag each time the window is asked to maximize. It tells
        /// whether the form is currently docked to fill its parent without a border, or back to a
        /// normal sizable window.
        /// </summary>
        private bool FORM_MAXIMIZED = false;

        // MessageBox 자동 닫기
        Timer messagebox_timer;
        /// <summary>
        /// Counts the one-second ticks of the current auto-closing message box. messageBoxTimeout
        /// resets it to zero for every new box.
        /// </summary>
        int messagebox_count = 0;
        /// <summary>
        /// The interval is in milliseconds, so each tick is one second and AUTO_POPUP_CLOSE_TIME is
        /// a number of seconds.
        /// </summary>
        int messagebox_internal = 1000;
        /// <summary>
        /// The button's caption is saved on the first tick. Each later tick then adds the countdown
        /// to the original text instead of adding it onto the previous countdown.
        /// </summary>
        string messagebox_button_text = "";

        // 포장시간 체크
        Timer recording_timer;

        // 화면 구성 요소
        private System.ComponentModel.IContainer components;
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
        private Panel viewPanel;
        private RadTextBox commentTBox;
        private RadTextBox addressTBox;
        private RadTextBox customerTBox;
        private RadTextBox phone1TBox;
        private RadTextBox orderNumberTBox;
        private RadLabel radLabel6;
        private RadLabel radLabel5;
        private RadLabel radLabel4;
        private RadLabel radLabel3;
        private RadLabel radLabel2;
        private RadButton trackingNumberBtn;
        /// <summary>
        /// InputTrackingNumber checks whether this box has focus. A scan made while it has focus
        /// runs an order search. Any other scan is treated as a return tracking number and starts a
        /// recording.
        /// </summary>
        private RadTextBox trackingNumberTBox;
        private RadLabel radLabel1;
        private RadGridView productGridView;
        private Telerik.WinControls.Themes.Office2013LightTheme office2013LightTheme1;
        private CommandBarSeparator compressorSeparator;
        private RadLabelElement compressorLabelElement;
        private RadButton barcodeBtn;
        private RadTextBox barcodeTBox;
        private RadLabel radLabel7;
        private CommandBarSeparator noticeSeparator;
        private RadLabelElement speakerLabelElement;
        private RadLabelElement warningLabelElement;
        private RadLabelElement errorLabelElement;
        private RadLabelElement videoSyncLabelElement;
        private RadLabelElement videoLabelElement;
        /// <summary>
        /// Shows this month's recordings as a percentage of MAX_PACKING_COUNT. PackingCount hides
        /// it when a local or SQLite database is used.
        /// </summary>
        private RadProgressBarElement usedCountProgressBarElement;
        private CommandBarSeparator orderSyncSeparator;
        private CommandBarSeparator commandBarSeparator3;
        private RadButton unpackAllButton;
        private RadButton packAllButton;
        private RadButton finishButton;
        private RadButton cancelButton;
        private RadButtonElement helpButtonElement;
        private RadDesktopAlert radDesktopAlert;
        private RadLabelElement orderDataLabelElement;
        private RadLabelElement productDataLabelElement;
        private RadLabelElement productNameLabelElement;
        /// <summary>
        /// Holds the tracking number of the recording in progress. cancelPacking and finishPacking
        /// read it to find the record row and the .avi file before they clear it. packProduct
        /// compares scans against it, so scanning the same number again ends the recording.
        /// </summary>
        private RadTextBox returnTrackingNumberTextBox;
        private RadLabel radLabel8;
        private RadButton returnTrackingBtn;
        private RadButton deleteSerialButton;
        /// <summary>
        /// Each item is one serial number scanned during the recording. finishPacking joins the
        /// item texts with commas into the record's serial column.
        /// </summary>
        private RadCheckedDropDownList serialCheckedDropDownList;
        private RadButton serialBtn;
        private RadTextBox serialTextBox;
        private RadLabel radLabel9;
        private CommandBarSeparator productSyncSeparator;
        private CommandBarSeparator nameChangeSeparator;
        private CommandBarSeparator videoSyncSeparator;
        private RadLabel resolutionLabel;
        private RadLabel cameraLabel;

        // 여러 Thread 에서 UI 처리
        delegate void SetUsedStorageSizeCallBack(bool warning, bool error, string text, int usedSizePercent);
        /// <summary>
        /// The callback delegates match the signatures of SetUsedCountSize, InputTrackingNumber and
        /// InputBarcode. When one of these methods is called from a thread other than the UI
        /// thread, it passes itself to Invoke and runs again on the UI thread.
        /// </summary>
        delegate void InputTrackingNumberCallBack(string barcode);
        delegate void InputBarcodeCallBack(string barcode);

        /// <summary>
        /// The steps run in a fixed order. Controls must exist before they are styled. product_dt
        /// must exist before any search fills it. camera_success must be known before the Load and
        /// Shown handlers read it. recording_count comes from the database before any limit check
        /// uses it.
        /// </summary>
        public UnpackingRecordForm_DirectShow2()
        {
            ((log4net.Repository.Hierarchy.Logger)((log4net.Core.ILoggerWrapper)log).Logger).Level = GlobalValue.Logging.LOG_LEVEL;
            
            // Must come first, because every following step reads or changes the controls.
            InitializeComponent();
            InitializeCustomComponent();
            InitializeGridView();
            InitializeCompressor();
            // Sets camera_success. PackingRecordForm_Load uses it to decide whether to start the
            // preview, and PackingRecordForm_Shown closes the form when it is false.
            InitializeCamera();
            // Queries the database while the form is being built. The recording_count it loads is
            // the value that SetReturnTrackingNumber and packProduct compare with
            // MAX_PACKING_COUNT.
            PackingCount();
        }

        /// <summary>
        /// 최초 로딩시 초기화
        /// </summary>
        private void InitializeCustomComponent()
        {
            ((RadTitleBarElement)base.FormElement.TitleBar).FillPrimitive.GradientStyle = GradientStyles.Solid;
            ((VisualElement)((RadTitleBarElement)base.FormElement.TitleBar).FillPrimitive).BackColor = FormSetting.ChildFormColor;
            ((RadTitleBarElement)base.FormElement.TitleBar).FillPrimitive.NumberOfColors = 1;
            ((VisualElement)base.FormElement.Border).ForeColor = FormSetting.ChildFormBorderColor;


            // Panel 최대 사이즈 설정
            splitPanel2.SizeInfo.MaximumSize = new Size(220, 0);
            splitPanel6.SizeInfo.MaximumSize = new Size(0, 317);

            // Pane Splitter 비활성화
            radSplitContainer1.Splitters[0].Fixed = true;
            // Fixing the splitters stops the user from dragging them, so the maximum sizes set
            // just above stay in effect.
            radSplitContainer2.Splitters[0].Fixed = true;
            radSplitContainer3.Splitters[0].Fixed = true;

            // Panel Splitter 간격
            radSplitContainer1.SplitterWidth = 4;
            radSplitContainer2.SplitterWidth = 4;
            radSplitContainer3.SplitterWidth = 4;

            // Panel Strip View Button
            ((RadPageViewStripElement)cameraPageView.ViewElement).StripButtons = StripViewButtons.All;
            ((RadPageViewStripElement)customerPageView.ViewElement).StripButtons = StripViewButtons.All;
            ((RadPageViewStripElement)productPageView.ViewElement).StripButtons = StripViewButtons.All;
            ((RadPageViewStripElement)barcodePageView.ViewElement).StripButtons = StripViewButtons.All;

            // Alert 창
            radDesktopAlert.AutoClose = false;
            radDesktopAlert.ShowOptionsButton = false;
            radDesktopAlert.ShowPinButton = false;

            // These fonts and colours style the desktop alert that ShowDesktopAlert pops up for
            // each recording.
            radDesktopAlert.Popup.AlertElement.CaptionElement.CaptionGrip.Font = new Font("맑은 고딕", 10, FontStyle.Bold);
            radDesktopAlert.Popup.AlertElement.ContentElement.Font = new Font("맑은 고딕", 11, FontStyle.Bold);
            radDesktopAlert.Popup.AlertElement.BackColor = FormSetting.ParentFormColor;
            radDesktopAlert.Popup.AlertElement.BorderColor = FormSetting.ParentFormBorderColor;

            // An order can only be looked up when the WMS is both in use and enabled, or when the
            // order database is in use. Otherwise the order search box and button are disabled. A
            // disabled box cannot take focus, so every scan goes down the return tracking path and
            // recordings start with blank customer fields.
            if ((GlobalValue.WMS.USE && GlobalValue.WMS.ENABLE) || GlobalValue.Recording.USE_ORDER_DB)
            {
                orderSyncSeparator.Visibility = ElementVisibility.Visible;
                orderDataLabelElement.Visibility = ElementVisibility.Visible;
            }
            else
            {
                trackingNumberTBox.Enabled = false;
                trackingNumberBtn.Enabled = false;
            }

            if (GlobalValue.Product.USE_PRODUCT_DB)
            {
                productSyncSeparator.Visibility = ElementVisibility.Visible;
                productDataLabelElement.Visibility = ElementVisibility.Visible;
            }

            // The name-change indicator needs both flags, the same pair searchOrder and
            // packProduct check before replacing names from product_list_dt.
            if (GlobalValue.Product.USE_PRODUCT_DB && GlobalValue.Product.REPLACE_NAME_WITH_DB)
            {
                nameChangeSeparator.Visibility = ElementVisibility.Visible;
                productNameLabelElement.Visibility = ElementVisibility.Visible;
            }

            if (GlobalValue.Recording.USE_VIDEO_SYNC)
            {
                videoSyncSeparator.Visibility = ElementVisibility.Visible;
                videoSyncLabelElement.Visibility = ElementVisibility.Visible;
            }
            // 소리파일
            assembly = Assembly.GetExecutingAssembly();

            // The timer only exists when USE_AUTO_STOP is set, and every other use of
            // recording_timer checks the same flag first. STOP_TIMEOUT is in minutes, so 10 gives
            // an interval of 10 × 60 × 1000 = 600000 ms.
            if (GlobalValue.Recording.USE_AUTO_STOP)
            {
                recording_timer = new Timer();
                recording_timer.Interval = GlobalValue.Recording.STOP_TIMEOUT * 60 * 1000;
                recording_timer.Tick += new EventHandler(Recording_timer_Tick);
            }
        }

        /// <summary>
        /// Fires once the recording has lasted the configured number of minutes. If the user picks
        /// Cancel the timer keeps running, so the question comes back after another full interval.
        /// The box closes itself with OK once its countdown ends, so an unattended recording gets
        /// finished.
        /// </summary>
        private void Recording_timer_Tick(object sender, EventArgs e)
        {
            log.Debug(string.Format("레코딩 타이머 종료 ({0})", recording_timer.Interval));
            DialogResult result = messageBoxTimeout(string.Format("지정된 최대 레코딩 시간 ({0}분) 되었습니다. 레코딩을 종료하시겠습니까?", GlobalValue.Recording.STOP_TIMEOUT), "오류", MessageBoxButtons.OKCancel, RadMessageIcon.Error);
            log.Debug(string.Format("DialogResult : {0}", result));
            if (result == DialogResult.Cancel)
            {
                return;
            }

            // Stopping here keeps the timer from firing again while finishPacking runs.
            // StopRecording also stops it when auto stop is on.
            recording_timer.Stop();
            // 녹화 중지
            if (previewCapture.isRecording)
            {
                finishPacking();
            }
        }

        /// <summary>
        /// 포장 동영상을 Server Upload 를 위해 용량 줄이는 작업
        /// </summary>
        private void InitializeCompressor()
        {
            // The compressor shrinks finished videos in the background. Its start and finish
            // events show and hide the status-strip label, so the label is visible only while it
            // has work.
            compressor = new Compressor();
            compressor.startCompressorEvent += new Compressor.StartCompressorEvent(startComressorEvent);
            compressor.finishCompressorEvent += new Compressor.FinishCompressorEvent(finishComressorEvent);
        }

        private void startComressorEvent()
        {
            compressorSeparator.Visibility = ElementVisibility.Visible;
            compressorLabelElement.Visibility = ElementVisibility.Visible;
        }

        private void finishComressorEvent()
        {
            compressorSeparator.Visibility = ElementVisibility.Collapsed;
            compressorLabelElement.Visibility = ElementVisibility.Collapsed;
        }

        /// <summary>
        /// 카메라 초기화
        /// </summary>
        private void InitializeCamera()
        {
            // Four checks must all pass for camera_success: the configured video device, the
            // codec, the audio device and the resolution. Each name has to appear in the list the
            // capture object reports, and only a match is applied to the capture. A failed check
            // only logs an error.
            previewCapture = new PreviewCapture_smarttee2();
            if (previewCapture.getVideoDevices().IndexOf(GlobalValue.Recording.VIDEO) >= 0)
            {
                log.Debug(string.Format("카메라 초기화 (비디오) : 성공({0})", GlobalValue.Recording.VIDEO));
                previewCapture.setVideoDeviceFilter(GlobalValue.Recording.VIDEO);
                camera_success_video = true;
            }
            else
            {
                log.Error(string.Format("카메라 초기화 (비디오) : 오류 ({0})", GlobalValue.Recording.VIDEO));
            }


            if (previewCapture.getVideoCodecs().IndexOf(GlobalValue.Recording.CODEC) >= 0)
            {
                // A codec that is listed is still rejected unless its name starts with "x264vfw".
                if (GlobalValue.Recording.CODEC.StartsWith("x264vfw"))
                {
                    log.Debug(string.Format("카메라 초기화 (코덱) : 성공({0})", GlobalValue.Recording.CODEC));
                    previewCapture.setVideoCodecFilter(GlobalValue.Recording.CODEC);
                    camera_success_codec = true;
                }
                else
                {
                    log.Error(string.Format("카메라 초기화 (코덱이 x264vfw가 아님) : 오류({0})", GlobalValue.Recording.CODEC));
                }

            }
            else
            {
                log.Error(string.Format("카메라 초기화 (코덱) : 오류({0})", GlobalValue.Recording.CODEC));
            }

            if (previewCapture.getAudioDevices().IndexOf(GlobalValue.Recording.AUDIO) >= 0)
            {
                log.Debug(string.Format("카메라 초기화 (오디오) : 성공({0})", GlobalValue.Recording.AUDIO));
                previewCapture.setAudioDeviceFilter(GlobalValue.Recording.AUDIO);
                camera_success_audio = true;
            }
            else
            {
                log.Error(string.Format("카메라 초기화 (오디오) : 오류({0})", GlobalValue.Recording.AUDIO));
            }

            System.Collections.ArrayList arr = previewCapture.getResolution(GlobalValue.Recording.VIDEO);
            // The string is built in the same format as the entries in the device's resolution
            // list. For example, a TYPE of MJPG at 1280 × 720 and 30 fps gives "MJPG : 1280 X 720
            // [30 FPS]". The setting only matches if every part, spacing included, is equal.
            string resolution = string.Format("{0} : {1} X {2} [{3} FPS]", GlobalValue.Recording.TYPE, GlobalValue.Recording.WIDTH, GlobalValue.Recording.HEIGHT, GlobalValue.Recording.FPS);
            if (arr.IndexOf(resolution) >= 0)
            {
                log.Debug(string.Format("카메라 초기화 (해상도) : 성공({0})", resolution));
                previewCapture.SetResultion(GlobalValue.Recording.TYPE, GlobalValue.Recording.WIDTH, GlobalValue.Recording.HEIGHT, GlobalValue.Recording.FPS);
                cameraLabel.Text = string.Format("DS : {0}", GlobalValue.Recording.VIDEO);
                // This label text leaves out the space before FPS. It is only shown on screen and
                // is never compared with the device list.
                resolutionLabel.Text = string.Format("{0} : {1} X {2} [{3}FPS]", GlobalValue.Recording.TYPE, GlobalValue.Recording.WIDTH, GlobalValue.Recording.HEIGHT, GlobalValue.Recording.FPS);
                camera_success_resolution = true;
            }
            else
            {
                log.Error(string.Format("카메라 초기화 (해상도) : 오류({0})", resolution));
            }

            // If any one of the four checks failed, camera_success stays false. The Shown handler
            // then reports a camera error and closes the form.
            if (camera_success_audio && camera_success_codec && camera_success_resolution && camera_success_video)
            {
                camera_success = true;
            }
        }

        // 상품 Grid 
        private void InitializeGridView()
        {
            // product_dt holds one row per product line of the current recording. 수량 is the
            // quantity still expected and 반품 is the quantity returned so far. Each product scan in
            // order mode moves one unit from 수량 to 반품.
            product_dt = new DataTable();
            product_dt.Columns.Add("상품코드", typeof(string));
            product_dt.Columns.Add("상품바코드", typeof(string));
            product_dt.Columns.Add("상품명", typeof(string));
            product_dt.Columns.Add("수량", typeof(int));
            product_dt.Columns.Add("반품", typeof(int));

            productGridView.DataSource = product_dt;

            for (int i = 0; i < productGridView.ColumnCount; i++)
            {
                productGridView.Columns[i].TextAlignment = ContentAlignment.MiddleCenter;
            }

            productGridView.Columns["상품명"].TextAlignment = ContentAlignment.MiddleLeft;
            // The product code is hidden but kept, because packProduct, PackAll and UnpackAll pass
            // it to the capture's product list.
            productGridView.Columns["상품코드"].IsVisible = false;

            productGridView.Columns["상품코드"].MinWidth = 60;

            productGridView.Columns["상품바코드"].MinWidth = 130;
            productGridView.Columns["상품바코드"].MaxWidth = 130;

            productGridView.Columns["상품명"].MinWidth = 100;

            productGridView.Columns["수량"].MinWidth = 50;
            productGridView.Columns["수량"].MaxWidth = 50;

            productGridView.Columns["반품"].MinWidth = 50;
            productGridView.Columns["반품"].MaxWidth = 50;

            productGridView.TableElement.TableHeaderHeight = 35;
            productGridView.TableElement.RowHeight = 35;
            productGridView.BestFitColumns();

            LocalizationProvider<RadGridLocalizationProvider>.CurrentProvider = new GridViewLocalization();

            // 수량 조건부 서식
            ConditionalFormattingObject conditionalFormattingObject = new ConditionalFormattingObject("Pakced", ConditionTypes.Equal, "0", "", true);
            conditionalFormattingObject.RowBackColor = Color.PaleGreen;
            productGridView.Columns["수량"].ConditionalFormattingObjectList.Add(conditionalFormattingObject);
        }

        // SQL 문자열 값 이스케이프
        private static string EscapeSql(string value)
        {
            // A null value is passed back as null. Any other value is escaped for use inside a
            // single-quoted SQL literal.
            if (value == null)
            {
                return null;
            }

            // Backslashes are doubled only when the database is not SQLite, because MySQL reads a
            // backslash as an escape character in string literals and SQLite does not.
            if (!GlobalValue.Database.USE_SQLITE_DB)
            {
                value = value.Replace("\\", "\\\\");
            }

            // Each single quote is doubled. For example, O'Ne\x becomes O''Ne\\x for MySQL and
            // O''Ne\x for SQLite.
            return value.Replace("'", "''");
        }

        // 총 사용 Count 
        private void PackingCount()
        {
            // With a local or SQLite database the usage widgets are hidden. SetUsedCountSize
            // returns early for the same flags, so the calculation further down never reaches the
            // screen in that case.
            if (GlobalValue.Database.USE_LOCAL_DB || GlobalValue.Database.USE_SQLITE_DB)
            {
                noticeSeparator.Visibility = ElementVisibility.Collapsed;
                videoLabelElement.Visibility = ElementVisibility.Collapsed;
                usedCountProgressBarElement.Visibility = ElementVisibility.Collapsed;
            }

            // The current time comes from the MySQL instance made with no arguments, whatever
            // database option is set, so the month boundaries follow that server's clock.
            MySQL mySQL = new MySQL();
            log.Debug(string.Format("최대 촬영 가능 수 : {0}", GlobalValue.Recording.MAX_PACKING_COUNT));

            string query = "SELECT NOW()";
            DateTime serverTime = Convert.ToDateTime(mySQL.Query(query).Rows[0]["NOW()"]);
            log.Debug(string.Format("현재 시간 : {0}", serverTime.ToString("yyyy-MM-dd HH:mm:ss")));

            // The month is not zero-padded. In February of a leap year Y the range is "Y-2-01
            // 00:00:00" to "Y-2-29 23:59:59", with the last day taken from DaysInMonth.
            string startDateString = string.Format("{0}-{1}-01 00:00:00", serverTime.Year, serverTime.Month);
            string endDateString = string.Format("{0}-{1}-{2} 23:59:59", serverTime.Year, serverTime.Month, DateTime.DaysInMonth(serverTime.Year, serverTime.Month));

            query = string.Format("SELECT COUNT(seq) FROM packing_record WHERE customer_id = '{0}'", EscapeSql(GlobalValue.Customer.ID));
            if (GlobalValue.Database.USE_SQLITE_DB)
            {
                query += string.Format(" AND record_time between datetime('{0}') and datetime('{1}')", startDateString, endDateString);
                SQLite mySQL_portak = new SQLite(GlobalValue.Database.SQLITE_CONNTECTION_STRING);
                recording_count = Convert.ToInt32(mySQL_portak.QueryEx(query).Rows[0]["COUNT(seq)"]);
            }
            else
            {
                query += " AND record_time between date_format('" + startDateString + "','%Y-%m-%d %H:%i:%s') and date_format('" + endDateString + "','%Y-%m-%d  %H:%i:%s')";
                MySQL mySQL_packing = new MySQL(GlobalValue.Database.DATA_CONNECTION_STRING);
                recording_count = Convert.ToInt32(mySQL_packing.QueryEx(query).Rows[0]["COUNT(seq)"]);
            }


            log.Debug(string.Format("촬영 수 : {0}", recording_count));


            bool warning = false;
            bool error = false;
            // For example, 450 recordings out of 500 gives 90, which sets the warning, and 500
            // gives 100, which sets the error. Unlike finishPacking, this path does not clamp
            // values above 100. A MAX_PACKING_COUNT of zero makes the quotient infinite or NaN,
            // and Convert.ToInt32 rejects that with an OverflowException.
            int usedSizePercent = Convert.ToInt32((double)recording_count / GlobalValue.Recording.MAX_PACKING_COUNT * 100);
            log.Debug(string.Format("촬영 % : {0}", usedSizePercent));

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

        // 상품마스터 불러오기
        private void LoadPorductList()
        {
            // Loads this customer's whole product master into product_list_dt. searchOrder and
            // packProduct then look products up in memory with DataTable.Select by code or
            // barcode. PackingRecordForm_Load calls it only when USE_PRODUCT_DB is set, and only
            // then is it read.
            string query = string.Format("SELECT * FROM product_list WHERE customer_id = '{0}'", EscapeSql(GlobalValue.Customer.ID));
            if (GlobalValue.Database.USE_SQLITE_DB)
            {
                SQLite mySQL = new SQLite(GlobalValue.Database.SQLITE_CONNTECTION_STRING);
                product_list_dt = mySQL.QueryEx(query);
            }
            else
            {
                MySQL mySQL = new MySQL(GlobalValue.Database.DATA_CONNECTION_STRING);
                product_list_dt = mySQL.QueryEx(query);
            }
        }

        /// <summary>
        /// WMS dll 로딩 
        /// </summary>
        private bool InitializeWMS()
        {

            bool result = false;

            // The DLL is expected next to the executable, named after the WMS code. For example, a
            // CODE of Abc means Abc.dll, and the type searched for below is Abc.WMS.
            wms_dll_file = string.Format(@"{0}\{1}.dll", Application.StartupPath, GlobalValue.WMS.CODE);
            if (!File.Exists(wms_dll_file))
            {
                log.Error("WMS 연동 DLL 파일이 존재하지 않습니다.");
                return result;
            }

            wms_assembly = Assembly.LoadFile(wms_dll_file);
            if (wms_assembly == null)
            {
                log.Error("WMS 연동 DLL 파일 로드 중 오류가 발생하였습니다.");
                return result;
            }

            Module[] modules = wms_assembly.GetModules();

            if (modules.Length == 0)
            {
                log.Error("WMS 연동 DLL 파일내 Module이 0 개 입니다.");
                return result;
            }

            // Only the first module of the assembly is searched for the type.
            wms_type = modules[0].GetType(string.Format("{0}.WMS", GlobalValue.WMS.CODE));
            if (wms_type == null)
            {
                log.Error("WMS 연동 DLL 파일내 Type 이 Null 입니다.");
                return result;
            }

            // Activator.CreateInstance needs a public parameterless constructor on the WMS type.
            // Every method searchOrder calls is invoked on this one instance.
            wms_object = Activator.CreateInstance(wms_type);
            if (wms_object == null)
            {
                log.Error("WMS 연동 DLL 파일의 Instance 생성 중 오류가 발생하였습니다.");
                return result;
            }
            else
            {
                result = true;
            }
            return result;
        }

        private void PackingRecordForm_Load(object sender, EventArgs e)
        {
            // The preview starts only when the camera checks passed. The product master is loaded
            // here, before the first search or scan that needs product_list_dt.
            log.Debug("LOAD EVNET");

            if (camera_success)
            {
                previewCapture.startPreview(viewPanel);
            }

            if (GlobalValue.Product.USE_PRODUCT_DB)
            {
                LoadPorductList();
            }
        }

        private void PackingRecordForm_Shown(object sender, EventArgs e)
        {
            // A camera failure or a failed WMS load closes the form. A missing sync folder only
            // shows a warning, and the form stays usable.
            if (!camera_success)
            {
                RadMessageBox.Show(string.Format("카메라가 연결되지 않았거나 코덱등 설정에 문제가 있습니다.\n({0})", GlobalValue.Recording.VIDEO), "카메라 오류", MessageBoxButtons.OK, RadMessageIcon.Error);
                Close();
                return;
            }

            if (GlobalValue.WMS.USE && GlobalValue.WMS.ENABLE)
            {
                if (InitializeWMS() == false)
                {
                    RadMessageBox.Show("WMS 시스템과의 연동에 문제가 있습니다. 고객센터로 문의 바랍니다.", "", MessageBoxButtons.OK, RadMessageIcon.Info);
                    Close();
                    return;
                }
            }

            if (GlobalValue.Recording.USE_VIDEO_SYNC && !Directory.Exists(GlobalValue.Recording.SYNC_PATH))
            {
                warningLabelElement.Visibility = ElementVisibility.Visible;
                warningLabelElement.ToolTipText = "동영상 싱크 설정이 되어 있으나 싱크 폴더에 접속할 수 없습니다.";
                RadMessageBox.Show("동영상 싱크 설정이 되어 있으나 싱크 폴더에 접속할 수 없습니다.\n환경설정 메뉴에서 싱크 폴더를 확인하시기 바랍니다.", "", MessageBoxButtons.OK, RadMessageIcon.Info);
            }

            // Focus starts on the return tracking box, so the first scan starts a recording.
            returnTrackingNumberTextBox.Focus();
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            // A request to maximize is turned back into Normal and used as a toggle instead. The
            // first request docks the form to fill its parent without a border, and the next one
            // restores a normal sizable window. The base handler runs only for other size changes.
            if (WindowState == FormWindowState.Maximized)
            {
                WindowState = FormWindowState.Normal;

                if (!FORM_MAXIMIZED)
                {
                    Dock = DockStyle.Fill;
                    FormBorderStyle = FormBorderStyle.None;
                    FORM_MAXIMIZED = true;
                }
                else
                {
                    Dock = DockStyle.None;
                    FormBorderStyle = FormBorderStyle.Sizable;
                    FORM_MAXIMIZED = false;
                }
            }
            else
            {
                base.OnSizeChanged(e);
            }
        }
        private void viewPanel_SizeChanged(object sender, EventArgs e)
        {
            // Keeps the video preview sized to the panel it is drawn in.
            previewCapture.UpdateVideo(viewPanel);
        }

        private void productGridView_ViewCellFormatting(object sender, CellFormattingEventArgs e)
        {
            if (e.CellElement is GridHeaderCellElement)
            {
                e.CellElement.BackColor = Color.LightGray;
            }
        }

        private void productGridView_CellFormatting(object sender, CellFormattingEventArgs e)
        {
            // Clearing IsCurrent on each formatted cell hides the current-cell highlight. The
            // grid's CurrentRow is still set, and PackAll and UnpackAll act on it.
            if (e.CellElement.IsCurrent)
            {
                e.CellElement.IsCurrent = false;
            }
        }
        public bool IsRecording()
        {
            return previewCapture.isRecording;
        }

        public bool IsCompressing()
        {
            return compressor.IsThreading;
        }

        private void trackingNumberBtn_Click(object sender, EventArgs e)
        {
            searchOrder(trackingNumberTBox.Text);
        }

        private void trackingNumberTBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)13)
            {
                searchOrder(trackingNumberTBox.Text);
            }
        }

        /// <summary>
        /// 주문 검색
        /// </summary>
        /// <param name="tracking_number"></param>
        private void searchOrder(string tracking_number)
        {
            // Searching is refused during a recording so the product rows of that recording are
            // not replaced.
            if (previewCapture.isRecording)
            {
                if (GlobalValue.Screen.USE_AUTO_POPUP_CLOSE)
                {
                    messageBoxTimeout("이미 포장 동영상이 촬영중입니다.", "", MessageBoxButtons.OK, RadMessageIcon.Info);
                }
                else
                {
                    RadMessageBox.Show("이미 포장 동영상이 촬영중입니다.", "", MessageBoxButtons.OK, RadMessageIcon.Info);
                }
                barcodeTBox.Focus();
                return;
            }

            if (tracking_number == "")
            {
                returnTrackingNumberTextBox.Focus();
                return;
            }

            log.Debug(string.Format("Tracking Number : {0}", tracking_number));

            string query = "";


            // In WMS mode, Customer(tracking number) returns a JSON string, and an empty string
            // means no order. For each order number it lists, Orders(order number) returns a JSON
            // DataSet whose table "Table1" must have Code, Barcode, Name and Quantity columns. All
            // lines from all orders are added to product_dt.
            if (GlobalValue.WMS.USE && GlobalValue.WMS.ENABLE)
            {
                // WMS 사용
                product_dt.Rows.Clear();
                object result_customer = wms_type.GetMethod("Customer").Invoke(wms_object, new object[] { tracking_number });
                log.Debug(string.Format("고객정보:{0}", result_customer.ToString()));

                if (result_customer.ToString() != "")
                {
                    UnpackingRecordForm_DirectShow2.Customer customer = JsonConvert.DeserializeObject<UnpackingRecordForm_DirectShow2.Customer>(result_customer.ToString());

                    // The form shows only the first order number, and deserialization requires the
                    // list to have at least one entry.
                    orderNumberTBox.Text = customer.OrderNumber[0];
                    customerTBox.Text = customer.Name;
                    phone1TBox.Text = customer.Phone;
                    addressTBox.Text = customer.Address;
                    commentTBox.Text = customer.Memo;

                    for (int i = 0; i < customer.OrderNumber.Count; i++)
                    {
                        object result_order = wms_type.GetMethod("Orders").Invoke(wms_object, new object[] { customer.OrderNumber[i] });
                        if (result_order.ToString() != "")
                        {
                            DataSet wms_ds_order = JsonConvert.DeserializeObject<DataSet>(result_order.ToString());
                            DataTable wms_dt_order = wms_ds_order.Tables["Table1"];

                            if (wms_dt_order.Rows.Count > 0)
                            {
                                // An order with at least one line marks the order as found.
                                // Nothing on this path sets the flag back to false; cancelPacking
                                // and finishPacking do that.
                                IS_ORDER_EXIST = true;
                            }

                            foreach (DataRow row in wms_dt_order.Rows)
                            {
                                DataRow dr = product_dt.NewRow();
                                dr["상품코드"] = row["Code"].ToString();
                                dr["상품바코드"] = row["Barcode"].ToString();
                                dr["상품명"] = row["Name"].ToString();
                                dr["수량"] = Convert.ToInt32(row["Quantity"]);
                                dr["반품"] = 0;

                                // 상품명으로 치환하는 옵션
                                if (GlobalValue.Product.USE_PRODUCT_DB)
                                {
                                    DataRow[] drs = product_list_dt.Select(string.Format("code = '{0}'", row["Code"].ToString()));
                                    if (drs.Length > 0)
                                    {
                                        if (row["Barcode"].ToString() == "")
                                        {
                                            dr["상품바코드"] = drs[0]["barcode"];
                                        }
                                        dr["상품명"] = drs[0]["name"];
                                    }
                                }
                                product_dt.Rows.Add(dr);
                            }
                        }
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

                    trackingNumberTBox.Text = "";
                    returnTrackingNumberTextBox.Focus();
                    return;
                }
            }
            else if (GlobalValue.Recording.USE_ORDER_DB)
            {
                // 포장 정보로 조회하는 옵션
                query = "SELECT order_number AS `주문번호`," +
                        "carrier_name AS `택배사`, " +
                        "tracking_number AS '송장번호'," +
                        "product_code AS `상품코드`," +
                        "product_barcode AS `상품바코드`," +
                        "product_name AS `상품명`, " +
                        "option_name AS `옵션명`," +
                        "quantity AS `수량`, " +
                        "customer_name AS `고객명`," +
                        "customer_phone1 AS `연락처1`," +
                        "customer_phone2 AS `연락처2`," +
                        "customer_address AS `배송주소`, " +
                        "delivery_message AS `배송메모` " +
                        " FROM sales_record";


                query += string.Format(" WHERE customer_id='{0}' AND tracking_number = '{1}'", EscapeSql(GlobalValue.Customer.ID), EscapeSql(tracking_number));

                DataTable dt;
                if (GlobalValue.Database.USE_SQLITE_DB)
                {
                    SQLite mySQL = new SQLite(GlobalValue.Database.SQLITE_CONNTECTION_STRING);
                    dt = mySQL.QueryEx(query);
                }
                else
                {
                    MySQL mySQL = new MySQL(GlobalValue.Database.DATA_CONNECTION_STRING);
                    dt = mySQL.QueryEx(query);
                }

                product_dt.Rows.Clear();

                if (dt.Rows.Count > 0)
                {
                    IS_ORDER_EXIST = true;

                    // The customer fields come from the first row. Each row becomes one product
                    // line.
                    orderNumberTBox.Text = dt.Rows[0]["주문번호"].ToString();
                    customerTBox.Text = dt.Rows[0]["고객명"].ToString();
                    phone1TBox.Text = dt.Rows[0]["연락처1"].ToString();
                    addressTBox.Text = dt.Rows[0]["배송주소"].ToString();
                    commentTBox.Text = dt.Rows[0]["배송메모"].ToString();

                    foreach (DataRow row in dt.Rows)
                    {
                        DataRow dr = product_dt.NewRow();
                        dr["상품코드"] = row["상품코드"].ToString();
                        dr["상품바코드"] = row["상품바코드"].ToString();
                        dr["상품명"] = row["상품명"].ToString();
                        dr["수량"] = Convert.ToInt32(row["수량"]);
                        dr["반품"] = 0;
                        // 상품명으로 치환하는 옵션
                        if (GlobalValue.Product.USE_PRODUCT_DB)
                        {
                            DataRow[] drs = product_list_dt.Select(string.Format("code = '{0}'", row["상품코드"].ToString()));
                            if (drs.Length > 0)
                            {
                                if (row["상품바코드"].ToString() == "")
                                {
                                    dr["상품바코드"] = drs[0]["barcode"];
                                }
                                dr["상품명"] = drs[0]["name"];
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

                    trackingNumberTBox.Text = "";
                    returnTrackingNumberTextBox.Focus();
                    return;
                }
            }
            else
            {
                // With no order source nothing is looked up. Clearing the flag and fields makes
                // packProduct add scanned products as new rows instead of checking them against an
                // order.
                IS_ORDER_EXIST = false;

                // 정보 초기화
                orderNumberTBox.Text = "";
                customerTBox.Text = "";
                phone1TBox.Text = "";
                addressTBox.Text = "";
                commentTBox.Text = "";
            }

            returnTrackingNumberTextBox.Focus();
        }

        private void returnTrackingBtn_Click(object sender, EventArgs e)
        {
            SetReturnTrackingNumber(returnTrackingNumberTextBox.Text);
        }
        
        private void returnTrackingNumberTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)13)
            {
                SetReturnTrackingNumber(returnTrackingNumberTextBox.Text);
            }
        }

        /// <summary>
        /// Entry point for scans of tracking numbers, possibly from another thread. Carriage
        /// returns and line feeds are removed first. While the order search box has focus, the scan
        /// runs searchOrder. Otherwise it goes to SetReturnTrackingNumber, which refuses it during
        /// a recording, and in that case the return box keeps the number of the recording in
        /// progress.
        /// </summary>
        public void InputTrackingNumber(string barcode)
        {
            log.Debug(string.Format("바코드 이벤트 : {0}", barcode));
            if (returnTrackingNumberTextBox.InvokeRequired)
            {
                InputTrackingNumberCallBack e = new InputTrackingNumberCallBack(InputTrackingNumber);
                Invoke(e, new object[] { barcode });
            }
            else
            {
                string sbarcode = barcode.Replace("\r", "").Replace("\n", "");
                if (trackingNumberTBox.ContainsFocus)
                {
                    trackingNumberTBox.Text = sbarcode;
                    searchOrder(sbarcode);
                }
                else
                {
                    if (!previewCapture.isRecording)
                    {
                        returnTrackingNumberTextBox.Text = sbarcode;
                    }
                    SetReturnTrackingNumber(sbarcode);
                }
            }
        }

        /// <summary>
        /// 송장번호 이벤트
        /// </summary>
        /// <param name="tracking_number"></param>
        private void SetReturnTrackingNumber(string tracking_number)
        {
            // Starting a recording goes through these guards in order: a recording already
            // running, an empty or command barcode, the monthly limit, an existing packing video,
            // and an existing return video. Only after all of them pass is the record row written
            // and the capture started.
            if (previewCapture.isRecording)
            {
                if (GlobalValue.Screen.USE_AUTO_POPUP_CLOSE)
                {
                    messageBoxTimeout("이미 반품 동영상이 촬영중입니다.", "", MessageBoxButtons.OK, RadMessageIcon.Info);
                }
                else
                {
                    RadMessageBox.Show("이미 반품 동영상이 촬영중입니다.", "", MessageBoxButtons.OK, RadMessageIcon.Info);
                }
                barcodeTBox.Focus();
                return;
            }

            // An empty value and the four command barcodes that BarcodeAction handles are
            // rejected, so a command scan can never become a tracking number.
            if (tracking_number == "" || tracking_number == "2016090600001" || tracking_number == "2016090600002" || tracking_number == "2016090600005" || tracking_number == "2016090600006")
            {
                returnTrackingNumberTextBox.Text = "";
                returnTrackingNumberTextBox.Focus();
                return;
            }

            log.Debug(string.Format("Tracking Number : {0}", tracking_number));

            bool IS_RETAKING = false;

            statusText.Image = null;
            statusText.Text = "";

            // The limit is only enforced with the remote MySQL database. With a MAX_PACKING_COUNT
            // of 500 and a recording_count of 500, the difference is 0 and the recording is
            // refused.
            if (!GlobalValue.Database.USE_SQLITE_DB && !GlobalValue.Database.USE_LOCAL_DB && (GlobalValue.Recording.MAX_PACKING_COUNT - recording_count) <= 0)
            {
                RadMessageBox.Show(string.Format("사용 가능한 포장 촬영 횟수를 모두 사용하였습니다. ({0}회)", GlobalValue.Recording.MAX_PACKING_COUNT), "알림", MessageBoxButtons.OK, RadMessageIcon.Info);
                returnTrackingNumberTextBox.Text = "";
                returnTrackingNumberTextBox.Focus();
                return;
            }

            int count_packing = 0;

            // A packing video ('포장') with the same tracking number blocks a return recording
            // completely.
            string query = string.Format("SELECT tracking_number FROM packing_record WHERE customer_id = '{0}' AND tracking_number = '{1}' AND type = '포장'", EscapeSql(GlobalValue.Customer.ID), EscapeSql(tracking_number));
            if (GlobalValue.Database.USE_SQLITE_DB)
            {
                SQLite mySQL = new SQLite(GlobalValue.Database.SQLITE_CONNTECTION_STRING);
                count_packing = mySQL.QueryEx(query).Rows.Count;
            }
            else
            {
                MySQL mySQL = new MySQL(GlobalValue.Database.DATA_CONNECTION_STRING);
                count_packing = mySQL.QueryEx(query).Rows.Count;
            }

            if (count_packing > 0)
            {
                if (GlobalValue.Screen.USE_AUTO_POPUP_CLOSE)
                {
                    messageBoxTimeout(string.Format("해당 송장번호 ({0}) 에 대한 포장 동영상이 존재합니다.", tracking_number), "오류", MessageBoxButtons.OK, RadMessageIcon.Error);
                }
                else
                {
                    RadMessageBox.Show(string.Format("해당 송장번호 ({0}) 에 대한 포장 동영상이 존재합니다.", tracking_number), "오류", MessageBoxButtons.OK, RadMessageIcon.Error);
                }

                returnTrackingNumberTextBox.Text = "";
                returnTrackingNumberTextBox.Focus();
                return;
            }


            int count_unpacking = 0;

            query = string.Format("SELECT tracking_number FROM packing_record WHERE customer_id = '{0}' AND tracking_number = '{1}' AND type = '반품'", EscapeSql(GlobalValue.Customer.ID), EscapeSql(tracking_number));
            if (GlobalValue.Database.USE_SQLITE_DB)
            {
                SQLite mySQL = new SQLite(GlobalValue.Database.SQLITE_CONNTECTION_STRING);
                count_unpacking = mySQL.QueryEx(query).Rows.Count;
            }
            else
            {
                MySQL mySQL = new MySQL(GlobalValue.Database.DATA_CONNECTION_STRING);
                count_unpacking = mySQL.QueryEx(query).Rows.Count;
            }

            // An existing return video asks whether to record again. No leaves a warning in the
            // status bar and stops. Yes marks this as a retake, which resets the existing row
            // instead of inserting a second one.
            if (count_unpacking > 0)
            {
                if (RadMessageBox.Show("해당 송장번호에 대한 반품 동영상이 존재합니다. 다시 촬영하시겠습니까?", "", MessageBoxButtons.YesNo, RadMessageIcon.Info) == DialogResult.No)
                {
                    statusText.Image = Resources.warning_20x20;
                    statusText.Text = string.Format("해당 송장번호 ({0}) 에 대한 반품 동영상이 존재합니다.", tracking_number);
                    returnTrackingNumberTextBox.Text = "";
                    returnTrackingNumberTextBox.Focus();
                    return;
                }
                else
                {
                    IS_RETAKING = true;
                }
            }

            // The order fields come from whatever searchOrder left in the text boxes and may be
            // empty. The carrier is always written as empty.
            string order_number = orderNumberTBox.Text;
            string customer_name = customerTBox.Text;
            string customer_phone1 = phone1TBox.Text;
            string carrier_name = "";
            string tracking_number_value = tracking_number;

            if (!IS_RETAKING)
            {
                query = string.Format("INSERT INTO packing_record (customer_id,user_id,type,carrier_name,tracking_number,order_number,customer_name,customer_phone) VALUES ('{0}','{1}','{2}','{3}','{4}','{5}','{6}','{7}')", EscapeSql(GlobalValue.Customer.ID), EscapeSql(GlobalValue.Customer.LOGIN_USER), "반품", EscapeSql(carrier_name), EscapeSql(tracking_number_value), EscapeSql(order_number), EscapeSql(customer_name), EscapeSql(customer_phone1));
            }
            else
            {
                // For a retake, the file, time and upload columns are reset. finishPacking later
                // fills in file_name and record_time again.
                query = string.Format("UPDATE packing_record SET file_name = '', file_size = 0, file_duration='',short_path = '', path = '', user_url = '',record_time = NULL, upload_time = NULL, upload_result = '' WHERE customer_id = '{0}' AND tracking_number = '{1}' AND type = '반품'", EscapeSql(GlobalValue.Customer.ID), EscapeSql(tracking_number));
            }

            if (GlobalValue.Database.USE_SQLITE_DB)
            {
                SQLite mySQL = new SQLite(GlobalValue.Database.SQLITE_CONNTECTION_STRING);
                mySQL.NonQueryEx(query);
            }
            else
            {
                MySQL mySQL = new MySQL(GlobalValue.Database.DATA_CONNECTION_STRING);
                mySQL.NonQueryEx(query);
            }

            // The alert and the start sound come before the capture. Focus then moves to the
            // barcode box so the following scans are read as product barcodes.
            ShowDesktopAlert(tracking_number);
            if (GlobalValue.Setting.VOICE_NOTIFICATION && SPEAKER_ON)
            {
                PlayWav("IxnoRia.Sound.unpacking_start.wav");
            }

            StartRecording(tracking_number);
            barcodeTBox.Focus();
        }

        private void barcodeBtn_Click(object sender, EventArgs e)
        {
            packProduct(barcodeTBox.Text);
        }

        private void barcodeTBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)13)
            {
                packProduct(barcodeTBox.Text);
            }
        }

        /// <summary>
        /// Entry point for scans of product or serial barcodes, possibly from another thread.
        /// Carriage returns and line feeds are removed. A scan goes to AddSerialNumber while the
        /// serial box has focus, and to packProduct otherwise.
        /// </summary>
        public void InputBarcode(string barcode)
        {
            log.Debug(string.Format("바코드이벤트:{0}", barcode));
            if (barcodeTBox.InvokeRequired)
            {
                InputBarcodeCallBack e = new InputBarcodeCallBack(InputBarcode);
                Invoke(e, new object[] { barcode });
            }
            else
            {
                string sbarcode = barcode.Replace("\r", "").Replace("\n", "");
                if (serialTextBox.ContainsFocus)
                {
                    serialTextBox.Text = sbarcode;
                    AddSerialNumber(sbarcode);
                }
                else
                {
                    barcodeTBox.Text = sbarcode;
                    packProduct(sbarcode);
                }
            }
        }

        private void packProduct(string barcode)
        {
            // Product scans only count during a recording. Otherwise focus goes back to the return
            // tracking box, ready for the next scan.
            if (!previewCapture.isRecording)
            {
                barcodeTBox.Clear();
                returnTrackingNumberTextBox.Focus();
                return;
            }

            if (barcode == "")
            {
                barcodeTBox.Focus();
                return;
            }

            // Command barcodes are handled before the limit check, so finishing or cancelling
            // still works when the limit has been reached.
            if (BarcodeAction(barcode))
            {
                barcodeTBox.Clear();
                return;
            }

            if (!GlobalValue.Database.USE_SQLITE_DB && !GlobalValue.Database.USE_LOCAL_DB && (GlobalValue.Recording.MAX_PACKING_COUNT - recording_count) <= 0)
            {
                RadMessageBox.Show(string.Format("사용 가능한 촬영 횟수를 모두 사용하였습니다. ({0}회)", GlobalValue.Recording.MAX_PACKING_COUNT), "알림", MessageBoxButtons.OK, RadMessageIcon.Info);
                return;
            }


            log.Debug(string.Format("상품바코드 : {0}", barcode));
            barcodeTBox.Text = "";

            // Scanning the tracking number of the current recording again ends it. If any line
            // still has a 수량 above 0, the user is asked first, and No keeps the recording going.
            if (barcode == returnTrackingNumberTextBox.Text)
            {
                DataRow[] drs = product_dt.Select("수량 > 0");
                if (drs.Length > 0)
                {
                    barcodeTBox.Text = "";
                    if (RadMessageBox.Show("아직 반품이 완료되지 않은 상품이 존재 합니다. 반품 동영상 촬영을 종료하시겠습니까?", "반품동영상", MessageBoxButtons.YesNo, RadMessageIcon.Question) == DialogResult.Yes)
                    {
                        finishPacking();
                        return;
                    }
                    else
                    {
                        barcodeTBox.Focus();
                        return;
                    }
                }
                else
                {
                    finishPacking();
                    return;
                }
            }

            // LIKE '%barcode' matches every row whose barcode ends with the scanned text. A scan
            // of "1234" matches both "1234" and "8801234", so a short scan can match several rows.
            DataRow[] rows = product_dt.Select(string.Format("상품바코드 LIKE '%{0}'", barcode));
            log.Debug(string.Format("해당 상품바코드 상품수 : {0}", rows.Length));

            // In order mode a product must be on the order. The first matching row with 수량 above 0
            // takes the unit. For example, 수량 2 and 반품 0 become 1 and 1, the row is selected, and
            // the product is reported to the capture with kind 0 and a count of 1.
            if (((GlobalValue.WMS.USE && GlobalValue.WMS.ENABLE) || GlobalValue.Recording.USE_ORDER_DB) && IS_ORDER_EXIST)
            {
                if (rows.Length == 0)
                {
                    if (GlobalValue.Screen.USE_AUTO_POPUP_CLOSE)
                    {
                        messageBoxTimeout(string.Format("주문 리스트에 없는 상품입니다. ({0})", barcode), "반품", MessageBoxButtons.OK, RadMessageIcon.Error);
                    }
                    else
                    {
                        RadMessageBox.Show(string.Format("주문 리스트에 없는 상품입니다. ({0})", barcode), "반품", MessageBoxButtons.OK, RadMessageIcon.Error);
                    }
                    barcodeTBox.Focus();
                    return;
                }
                else
                {
                    bool have_to_find = true;
                    foreach (DataRow FindrowItem in rows)
                    {
                        int find_index = product_dt.Rows.IndexOf(FindrowItem);
                        int backup_pack_count = Convert.ToInt32(FindrowItem["반품"]);
                        int order_count = Convert.ToInt32(FindrowItem["수량"]);
                        if (order_count > 0)
                        {
                            product_dt.Rows[find_index]["반품"] = backup_pack_count + 1;
                            product_dt.Rows[find_index]["수량"] = order_count - 1;

                            productGridView.CurrentRow = productGridView.Rows[find_index];
                            have_to_find = false;

                            previewCapture.AddProductList(0, product_dt.Rows[find_index]["상품코드"].ToString(), product_dt.Rows[find_index]["상품명"].ToString(), 1);
                            break;
                        }
                    }

                    // Every matching row already has 수량 0, so the scan is reported as already
                    // returned and nothing changes.
                    if (have_to_find)
                    {
                        if (GlobalValue.Screen.USE_AUTO_POPUP_CLOSE)
                        {
                            messageBoxTimeout(string.Format("이미 반품이 완료된 상품입니다. ({0})", barcode), "반품", MessageBoxButtons.OK, RadMessageIcon.Info);
                        }
                        else
                        {
                            RadMessageBox.Show(string.Format("이미 반품이 완료된 상품입니다. ({0})", barcode), "반품", MessageBoxButtons.OK, RadMessageIcon.Info);
                        }

                        barcodeTBox.Focus();
                        return;
                    }

                    // With USE_FINISH_WHEN_CHECK_ALL set, the recording finishes by itself once
                    // every 수량 is 0. The one-second sleep blocks the UI thread before finishing.
                    if (GlobalValue.Recording.USE_FINISH_WHEN_CHECK_ALL)
                    {
                        DataRow[] c = product_dt.Select("수량 <> 0");
                        if (c.Length == 0)
                        {
                            System.Threading.Thread.Sleep(1000);
                            finishPacking();
                            return;
                        }
                    }
                }
            }
            else
            {
                // Without an order, an unknown barcode becomes a new row with 수량 0 and 반품 1. The
                // product master fills in its code, barcode and name when a barcode there ends
                // with the scan. Products with a code go to the capture as kind 0, and those
                // without a code go as kind 2 with the barcode.
                if (rows.Length == 0)
                {
                    DataRow dr = product_dt.NewRow();
                    dr["상품코드"] = "";
                    dr["상품바코드"] = barcode;
                    dr["상품명"] = barcode;
                    dr["수량"] = 0;
                    dr["반품"] = 1;

                    if (GlobalValue.Product.USE_PRODUCT_DB)
                    {
                        DataRow[] drs_product_list = product_list_dt.Select(string.Format("barcode LIKE '%{0}'", barcode));
                        if (drs_product_list.Length > 0)
                        {
                            dr["상품코드"] = drs_product_list[0]["code"];
                            dr["상품바코드"] = drs_product_list[0]["barcode"];
                            dr["상품명"] = drs_product_list[0]["name"];
                        }
                    }

                    product_dt.Rows.Add(dr);
                    productGridView.BestFitColumns();
                    productGridView.CurrentRow = productGridView.Rows[product_dt.Rows.Count - 1];

                    if (dr["상품코드"].ToString() != "")
                    {
                        previewCapture.AddProductList(0, dr["상품코드"].ToString(), dr["상품명"].ToString(), 1);
                    }
                    else
                    {
                        previewCapture.AddProductList(2, dr["상품바코드"].ToString(), "", 1);
                    }
                }
                else
                {
                    // A barcode already in the list only raises 반품 on the first matching row. In
                    // this mode 수량 is never lowered.
                    int find_index = product_dt.Rows.IndexOf(rows[0]);
                    int before_pack_count = Convert.ToInt32(rows[0]["반품"]);
                    product_dt.Rows[find_index]["반품"] = before_pack_count + 1;

                    productGridView.CurrentRow = productGridView.Rows[find_index];

                    if (product_dt.Rows[find_index]["상품코드"].ToString() != "")
                    {
                        previewCapture.AddProductList(0, product_dt.Rows[find_index]["상품코드"].ToString(), product_dt.Rows[find_index]["상품명"].ToString(), 1);
                    }
                    else
                    {
                        previewCapture.AddProductList(2, product_dt.Rows[find_index]["상품바코드"].ToString(), "", 1);
                    }
                }
            }
            barcodeTBox.Focus();
        }

        private bool BarcodeAction(string barcode)
        {
            log.Debug(string.Format("BARCODE : {0}", barcode));
            // Returns true when the scan is one of the four command barcodes and its action has
            // run. packProduct then just clears the box. Any other text returns false and is
            // handled as a product.
            bool Action = true;
            switch (barcode)
            {
                case "2016090600001": // 전체확인
                    PackAll();
                    break;
                case "2016090600002": // 전체취소(Undo)
                    UnpackAll();
                    break;
                case "2016090600005": // 촬영종료
                    finishPacking();
                    break;
                case "2016090600006": // 반품 취소
                    cancelPacking();
                    break;
                default:
                    Action = false;
                    break;
            }
            return Action;
        }
        private void PlayWav(string soundResource)
        {
            log.Debug(string.Format("PlayWav : {0}", soundResource));
            Stream str = assembly.GetManifestResourceStream(soundResource);
            // The previous player is stopped and disposed first, so only one notification sound
            // plays at a time.
            if (soundPlayer != null)
            {
                soundPlayer.Stop();
                soundPlayer.Dispose();
                soundPlayer = null;
            }

            soundPlayer = new SoundPlayer(str);
            soundPlayer.Play();
        }



        private void StartRecording(string tracking_number)
        {
            // Nothing happens without a working camera. The count is raised as soon as recording
            // starts, and cancelPacking does not lower it.
            if (camera_success)
            {
                recording_count += 1;
                avi_file_name = string.Format("{0}.avi", tracking_number);
                mp4_file_name = string.Format("{0}.mp4", tracking_number);
                // The capture file is SAVE_PATH\tracking number.avi. A tracking number of 123 with
                // SAVE_PATH D:\rec gives D:\rec\123.avi. A file left from an earlier recording
                // with that name is deleted first.
                string target_full_path = string.Format(@"{0}\{1}", GlobalValue.Recording.SAVE_PATH, avi_file_name);
                
                FileInfo target_file_info = new FileInfo(target_full_path);
                if (target_file_info.Exists)
                {
                    log.Debug("파일 있음");
                    target_file_info.Delete();
                }

                if (GlobalValue.Recording.USE_AUTO_STOP)
                {
                    log.Debug("레코딩 타이머 시작");
                    recording_timer.Start();                    
                }

                cameraPageViewPage.Image = Resources.recording_33x20;
                previewCapture.startCapture(tracking_number, target_full_path);
            }
        }

        private void cancelPacking()
        {
            // 카메라 오류가 발생했거나, 촬영 중이 아니면 Action 처리 하지 않음
            if (!camera_success || !previewCapture.isRecording)
            {
                returnTrackingNumberTextBox.Focus();
                return;
            }

            StopRecording();
            CloseDesktopAlert();

            if (GlobalValue.Setting.VOICE_NOTIFICATION && SPEAKER_ON)
            {
                PlayWav("IxnoRia.Sound.unpacking_cancel.wav");
            }

            statusText.Image = Resources.warning_20x20;
            statusText.Text = string.Format("송장번호 ({0}) 반품이 취소 되었습니다.", returnTrackingNumberTextBox.Text);

            // The lookup only checks that a return row exists. The DELETE then removes every
            // return row for this customer and tracking number, which includes a row that a retake
            // had reset.
            string query = string.Format("SELECT * FROM packing_record WHERE customer_id='{0}' AND tracking_number = '{1}' AND type = '반품' ORDER BY seq DESC LIMIT 1", EscapeSql(GlobalValue.Customer.ID), EscapeSql(returnTrackingNumberTextBox.Text));

            if (GlobalValue.Database.USE_SQLITE_DB)
            {
                SQLite mySQL = new SQLite(GlobalValue.Database.SQLITE_CONNTECTION_STRING);
                if (mySQL.QueryEx(query).Rows.Count > 0)
                {
                    query = string.Format("DELETE FROM packing_record WHERE customer_id = '{0}' AND tracking_number = '{1}' AND type = '반품'", EscapeSql(GlobalValue.Customer.ID), EscapeSql(returnTrackingNumberTextBox.Text));
                    mySQL.NonQueryEx(query);
                }
            }
            else
            {
                MySQL mySQL = new MySQL(GlobalValue.Database.DATA_CONNECTION_STRING);
                if (mySQL.QueryEx(query).Rows.Count > 0)
                {
                    query = string.Format("DELETE FROM packing_record WHERE customer_id = '{0}' AND tracking_number = '{1}' AND type = '반품'", EscapeSql(GlobalValue.Customer.ID), EscapeSql(returnTrackingNumberTextBox.Text));
                    mySQL.NonQueryEx(query);
                }
            }

            // The partly recorded .avi is deleted, so StopRecording has to run first to end the
            // capture.
            string target_full_path = string.Format(@"{0}\{1}.avi", GlobalValue.Recording.SAVE_PATH, returnTrackingNumberTextBox.Text);
            if (File.Exists(target_full_path))
            {
                File.Delete(target_full_path);
            }

            // 정보 초기화
            IS_ORDER_EXIST = false;

            returnTrackingNumberTextBox.Text = "";
            trackingNumberTBox.Text = "";
            orderNumberTBox.Text = "";
            customerTBox.Text = "";
            phone1TBox.Text = "";
            addressTBox.Text = "";
            commentTBox.Text = "";
            product_dt.Rows.Clear();

            serialTextBox.Text = "";
            serialCheckedDropDownList.Items.Clear();
            returnTrackingNumberTextBox.Focus();
        }

        private void StopRecording()
        {
            // The auto-stop timer is stopped even when the capture has already ended. The
            // recording icon on the camera page is removed either way.
            if (GlobalValue.Recording.USE_AUTO_STOP)
            {
                log.Debug("레코딩 타이머 종료");
                recording_timer.Stop();
            }

            if (camera_success && previewCapture.isRecording)
            {
                previewCapture.stopCapture();
            }

            cameraPageViewPage.Image = null;
        }

        private void finishPacking()
        {
            // 카메라 오류가 발생했거나, 촬영 중이 아니면 Action 처리 하지 않음
            if (!camera_success || !previewCapture.isRecording)
            {
                returnTrackingNumberTextBox.Focus();
                return;
            }

            StopRecording();

            CloseDesktopAlert();

            if (GlobalValue.Setting.VOICE_NOTIFICATION && SPEAKER_ON)
            {
                PlayWav("IxnoRia.Sound.unpacking_finish.wav");
            }

            bool warning = false;
            bool error = false;
            // Uses the count that StartRecording raised. Values of 100 or more are clamped to 100
            // for the progress bar. For example, 510 recordings out of 500 gives 102, which is
            // shown as 100 with the error label.
            int usedSizePercent = Convert.ToInt32((double)recording_count / GlobalValue.Recording.MAX_PACKING_COUNT * 100);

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


            statusText.Image = Resources.approval_20x20;
            statusText.Text = string.Format("송장번호 ({0}) 반품이 완료 되었습니다.", returnTrackingNumberTextBox.Text);

            string query = string.Format("SELECT * FROM packing_record WHERE customer_id='{0}' AND tracking_number = '{1}' AND type = '반품' ORDER BY seq DESC LIMIT 1", EscapeSql(GlobalValue.Customer.ID), EscapeSql(returnTrackingNumberTextBox.Text));

            // Serial numbers are joined with commas. Two items A1 and B2 give "A1,B2", and an
            // empty list gives an empty string.
            string serial = string.Join(",", serialCheckedDropDownList.Items.Cast<RadListDataItem>().Select(i => i.Text));
            log.Debug(string.Format("SERIAL : {0}", serial));


            if (GlobalValue.Database.USE_SQLITE_DB)
            {
                SQLite mySQL = new SQLite(GlobalValue.Database.SQLITE_CONNTECTION_STRING);
                DataTable dt = mySQL.QueryEx(query);
                if (dt.Rows.Count > 0)
                {
                    int seq = Convert.ToInt32(dt.Rows[0]["seq"]);
                    // The UPDATE is keyed by customer, tracking number and type, not by the seq it
                    // reads, so every matching return row gets the same file name, time and
                    // serials.
                    query = string.Format("UPDATE packing_record SET file_name = '{0}',record_time = datetime('now','localtime'), serial = '{1}' WHERE customer_id = '{2}' AND tracking_number = '{3}' AND type = '반품'", EscapeSql(mp4_file_name), EscapeSql(serial), EscapeSql(GlobalValue.Customer.ID), EscapeSql(returnTrackingNumberTextBox.Text));
                    mySQL.NonQueryEx(query);
                }
            }
            else
            {
                MySQL mySQL = new MySQL(GlobalValue.Database.DATA_CONNECTION_STRING);
                DataTable dt = mySQL.QueryEx(query);
                if (dt.Rows.Count > 0)
                {
                    int seq = Convert.ToInt32(dt.Rows[0]["seq"]);
                    query = string.Format("UPDATE packing_record SET file_name = '{0}',record_time = NOW(),serial = '{1}' WHERE customer_id = '{2}' AND tracking_number = '{3}' AND type = '반품'", EscapeSql(mp4_file_name), EscapeSql(serial), EscapeSql(GlobalValue.Customer.ID), EscapeSql(returnTrackingNumberTextBox.Text));
                    mySQL.NonQueryEx(query);
                }
            }
            // 압축
            compressor.Add(returnTrackingNumberTextBox.Text);

            // 정보 초기화
            IS_ORDER_EXIST = false;

            returnTrackingNumberTextBox.Text = "";
            trackingNumberTBox.Text = "";
            orderNumberTBox.Text = "";
            customerTBox.Text = "";
            phone1TBox.Text = "";
            addressTBox.Text = "";
            commentTBox.Text = "";
            product_dt.Clear();

            serialTextBox.Text = "";
            serialCheckedDropDownList.Items.Clear();
            returnTrackingNumberTextBox.Focus();
        }

        /// <summary>
        /// With a local or SQLite database this does nothing. Otherwise a call from another thread
        /// is passed to the UI thread, and the warning and error labels are shown or collapsed from
        /// the two flags.
        /// </summary>
        private void SetUsedCountSize(bool warning, bool error, string text, int usedSizePercent)
        {
            if (GlobalValue.Database.USE_LOCAL_DB || GlobalValue.Database.USE_SQLITE_DB)
            {
                return;
            }

            if (radStatusStrip1.InvokeRequired)
            {
                SetUsedStorageSizeCallBack e = new SetUsedStorageSizeCallBack(SetUsedCountSize);
                Invoke(e, new object[] { warning, error, text, usedSizePercent });
            }
            else
            {
                usedCountProgressBarElement.Value1 = usedSizePercent;
                usedCountProgressBarElement.Text = text;

                if (warning)
                {
                    warningLabelElement.Visibility = ElementVisibility.Visible;
                    warningLabelElement.ToolTipText = "포장 동영상 저장 공간의 90% 이상 사용중입니다.";
                }
                else
                {
                    warningLabelElement.Visibility = ElementVisibility.Collapsed;
                }

                if (error)
                {
                    errorLabelElement.Visibility = ElementVisibility.Visible;
                    errorLabelElement.ToolTipText = "포장 동영상 저장 공간의 100% 사용하였습니다.";
                }
                else
                {
                    errorLabelElement.Visibility = ElementVisibility.Collapsed;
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
        /// 리스트에 있는 반품 상품
        /// </summary>
        private void PackAll()
        {
            // 카메라 오류가 발생했거나, 촬영 중이 아니면 Action 처리 하지 않음
            if (!camera_success || !previewCapture.isRecording)
            {
                returnTrackingNumberTextBox.Focus();
                return;
            }

            if (product_dt.Rows.Count == 0)
            {
                barcodeTBox.Focus();
                return;
            }

            if (IS_ORDER_EXIST)
            {
                DataRowView CurrentRowView = (DataRowView)(productGridView.CurrentRow.DataBoundItem);
                int current_id = product_dt.Rows.IndexOf(CurrentRowView.Row);
                int before_order_count = Convert.ToInt32(product_dt.Rows[current_id]["수량"]);
                int before_pack_count = Convert.ToInt32(product_dt.Rows[current_id]["반품"]);
                product_dt.Rows[current_id]["수량"] = 0;
                product_dt.Rows[current_id]["반품"] = before_pack_count + before_order_count;

                previewCapture.AddProductList(0, product_dt.Rows[current_id]["상품코드"].ToString(), product_dt.Rows[current_id]["상품명"].ToString(), before_order_count);
            }

            barcodeTBox.Focus();
        }

        private void packAllButton_Click(object sender, EventArgs e)
        {
            PackAll();
        }

        /// <summary>
        /// 리스트에 있는 전체 상품 반품 취소
        /// </summary>
        private void UnpackAll()
        {
            // 카메라 오류가 발생했거나, 촬영 중이 아니면 Action 처리 하지 않음
            if (!camera_success || !previewCapture.isRecording)
            {
                returnTrackingNumberTextBox.Focus();
                return;
            }

            if (product_dt.Rows.Count == 0)
            {
                barcodeTBox.Focus();
                return;
            }

            if (IS_ORDER_EXIST)
            {
                DataRowView CurrentRowView = (DataRowView)(productGridView.CurrentRow.DataBoundItem);
                int current_id = product_dt.Rows.IndexOf(CurrentRowView.Row);
                int before_pack_count = Convert.ToInt32(product_dt.Rows[current_id]["반품"]);
                int before_order_count = Convert.ToInt32(product_dt.Rows[current_id]["수량"]);
                product_dt.Rows[current_id]["수량"] = before_order_count + before_pack_count;
                product_dt.Rows[current_id]["반품"] = 0;

                previewCapture.RemoveProductList(0, product_dt.Rows[current_id]["상품코드"].ToString(), product_dt.Rows[current_id]["상품명"].ToString(), 0);
            }
            else
            {
                DataRowView curRowView = (DataRowView)(productGridView.CurrentRow.DataBoundItem);

                previewCapture.RemoveProductList(0, curRowView["상품코드"].ToString(), curRowView["상품명"].ToString(), 0);
                curRowView.Delete();
            }

            barcodeTBox.Focus();
        }
        private void unpackAllButton_Click(object sender, EventArgs e)
        {
            UnpackAll();
        }

        private void PackingRecordForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // When the parent MDI form is closing, the close is cancelled without a prompt while a
            // recording or compression is running.
            if (e.CloseReason == CloseReason.MdiFormClosing)
            {
                if (previewCapture.isRecording || compressor.IsThreading)
                {
                    log.Debug("MainForm Closing 시도 (촬영중) : 취소");
                    e.Cancel = true;
                    return;
                }
            }

            // 촬영중일 경우, 촬영을 중지하는 메시지 창 호출
            if (previewCapture.isRecording)
            {
                // Closing during a recording asks first. Yes finishes the recording, but the close
                // is still cancelled, so the user has to close the form again.
                if (RadMessageBox.Show("현재 동영상 촬영중입니다. 종료하시겠습니까?", "촬영중", MessageBoxButtons.YesNo, RadMessageIcon.Question) == DialogResult.Yes)
                {
                    finishPacking();
                    e.Cancel = true;
                    return;
                }
                else
                {
                    e.Cancel = true;
                    return;
                }
            }

            // While the compressor is working, the close is refused, and the message reports
            // compressor.Count + 1 files still in progress.
            if (compressor.IsThreading)
            {
                RadMessageBox.Show(string.Format("아직 처리중인 동영상 파일이 {0}개 있습니다. 완료 후, 종료하시기 바랍니다.", compressor.Count + 1), "", MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                e.Cancel = true;
                return;
            }

            // The preview is stopped and the capture object released only once nothing is
            // recording or compressing.
            previewCapture.stopPreview();
            if (previewCapture != null)
            {
                previewCapture.Dispose();
                previewCapture = null;
            }
        }

        private void helpButtonElement_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start(@"https://community.example/help/30");
        }

        private void ShowDesktopAlert(string trackingNumber)
        {
            // The alert shows the tracking number of the recording. With AutoClose turned off, it
            // stays on screen until CloseDesktopAlert hides it at finish or cancel.
            radDesktopAlert.ContentImage = Resources.recording_33x20;
            radDesktopAlert.ContentText = string.Format("  송장번호 : {0}", trackingNumber);
            radDesktopAlert.Show();
        }

        private void CloseDesktopAlert()
        {
            radDesktopAlert.Hide();
        }

        private void serialTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)13)
            {
                AddSerialNumber(serialTextBox.Text);
            }
        }

        private void serialBtn_Click(object sender, EventArgs e)
        {
            AddSerialNumber(serialTextBox.Text);
        }

        private void AddSerialNumber(string serialNumber)
        {
            // Serial numbers are accepted only during a recording.
            if (!previewCapture.isRecording)
            {
                serialTextBox.Clear();
                returnTrackingNumberTextBox.Focus();
                return;
            }

            // When the list's IndexOf finds the serial, it is reported as already registered and
            // not added again.
            if (serialCheckedDropDownList.Items.IndexOf(serialNumber) >= 0)
            {
                if (GlobalValue.Screen.USE_AUTO_POPUP_CLOSE)
                {
                    messageBoxTimeout(string.Format("이미 등록된 시리얼 번호입니다. ({0})", serialNumber), "포장", MessageBoxButtons.OK, RadMessageIcon.Info);
                }
                else
                {
                    RadMessageBox.Show(string.Format("이미 등록된 시리얼 번호입니다. ({0})", serialNumber), "포장", MessageBoxButtons.OK, RadMessageIcon.Info);
                }

                serialTextBox.Clear();
                barcodeTBox.Focus();
                return;
            }

            RadCheckedListDataItem item = new RadCheckedListDataItem();
            item.Text = serialNumber;
            item.Checked = true;
            item.Font = new Font("맑은 고딕", 10, FontStyle.Regular);
            serialCheckedDropDownList.Items.Add(item);

            // Serial numbers go to the capture as kind 1. The same kind is used to remove them
            // when they are unchecked or deleted.
            previewCapture.AddProductList(1, serialNumber, "", 1);

            serialTextBox.Clear();
            barcodeTBox.Focus();
        }

        private void deleteSerialButton_Click(object sender, EventArgs e)
        {
            // Each serial is removed from the capture before the list is cleared, so the capture's
            // list and the drop-down stay in step.
            foreach (var item in serialCheckedDropDownList.Items)
            {
                previewCapture.RemoveProductList(1, item.Text, "", 1);
            }
            serialCheckedDropDownList.Items.Clear();
        }

        private void serialCheckedDropDownList_ItemCheckedChanged(object sender, RadCheckedListDataItemEventArgs e)
        {
            // Drop IDOWN 이벤트를 받은 시간이 짧아서  Timer 로 Delay 적당히
            if (!e.Item.Checked)
            {
                Timer t = new Timer();
                t.Interval = 10;
                t.Tick += (s, args) =>
                {
                    serialCheckedDropDownList.Items.Remove(e.Item);
                    t.Stop();
                };
                t.Start();

                previewCapture.RemoveProductList(1, e.Item.Text, "", 1);
            }
        }

        private void cancelBarcodeView_Click(object sender, EventArgs e)
        {
            cancelPacking();
        }

        private void finishBarcodeView_Click(object sender, EventArgs e)
        {
            finishPacking();
        }

        private void packAllBarcodeView_Click(object sender, EventArgs e)
        {
            PackAll();
        }

        private void unpackAllBarcodeView_Click(object sender, EventArgs e)
        {
            UnpackAll();
        }
        
        // 기존에 자동으로 닫히는 창을 MessageBox 형태로 변경
        // 기존 방식을 Popup 방식으로 변경
        private DialogResult messageBoxTimeout(string message, string title, MessageBoxButtons messageBoxButtons, RadMessageIcon radMessageIcon)
        {
            // A new one-second timer is started before the modal box opens. Its ticks keep
            // arriving while Show blocks, and they update the countdown. When
            // AUTO_POPUP_CLOSE_TIME is 5, the button reads "(4)" down to "(0)", and the box closes
            // with OK after about five seconds.
            messagebox_timer = new Timer();
            messagebox_count = 0;
            messagebox_timer.Interval = messagebox_internal;
            messagebox_timer.Tick += new EventHandler(messageboxTimer_tick);
            messagebox_timer.Start();

            DialogResult result = RadMessageBox.Show(message, title, messageBoxButtons, radMessageIcon);
            log.Debug("messageBoxTimeout-End");

            messagebox_timer.Stop();
            messagebox_timer.Dispose();

            // Returns OK when the countdown closed the box, or the button the user pressed.
            return result;
        }

        private void messageboxTimer_tick(object sender, EventArgs e)
        {
            if (messagebox_count == 0)
            {
                // The button is found by the control name "radButton1" on the shared RadMessageBox
                // instance, so only the box currently shown is affected.
                messagebox_button_text = RadMessageBox.Instance.Controls["radButton1"].Text;
            }

            messagebox_count++;
            RadMessageBox.Instance.Controls["radButton1"].Text = string.Format("{0} ({1})", messagebox_button_text, GlobalValue.Screen.AUTO_POPUP_CLOSE_TIME - messagebox_count);

            if (messagebox_count >= GlobalValue.Screen.AUTO_POPUP_CLOSE_TIME)
            {
                messagebox_timer.Stop();

                // Setting DialogResult before closing makes the Show call inside messageBoxTimeout
                // return OK.
                RadMessageBox.Instance.DialogResult = DialogResult.OK;
                RadMessageBox.Instance.Close();
            }
        }

        private void serialCheckedDropDownList_TextBlockFormatting(object sender, TextBlockFormattingEventArgs e)
        {
            TokenizedTextBlockElement element = e.TextBlock as TokenizedTextBlockElement;
            if (element != null)
            {
                // Serial numbers that appear as tokens in the drop-down's text area get a larger
                // bold font.
                element.Font = new Font("맑은 고딕", 14, FontStyle.Bold);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region "WMS DLL Developer Class"

        /// <summary>
        /// The JSON shape returned by the WMS DLL's Customer method, matched to these properties by
        /// Json.NET. searchOrder reads only OrderNumber, Name, Phone, Address and Memo.
        /// </summary>
        public class Customer
        {
            public List<string> OrderNumber { get; set; }

            public List<string> ConfirmNumber { get; set; }

            public string Name { get; set; }

            public string Phone { get; set; }

            public string Address { get; set; }

            public string Memo { get; set; }

            public string Market { get; set; }

            public string MarketId { get; set; }

            public string Carrier { get; set; }

            public string TrackingNumber { get; set; }

            public Customer()
            {
            }
        }

        #endregion
    }
}
