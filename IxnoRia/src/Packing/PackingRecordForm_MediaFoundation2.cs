/*
 * Drives one packing-video session per tracking number. searchOrder checks a scanned tracking
 * number and loads the order from a WMS plugin, from the sales_record table, or from nowhere in
 * plain mode. It then inserts or resets a packing_record row, and MediaFoundationNet starts
 * writing SAVE_PATH\<tracking>.mp4. Product barcodes flow through packProduct, which updates
 * product_dt and reports each packed item to the recorder; serial numbers go through
 * AddSerialNumber. finishPacking or cancelPacking stops the recording, updates or deletes the row
 * and file, and clears the order fields, product_dt and the serial list for the next scan. Most
 * database steps branch between SQLite and MySQL on USE_SQLITE_DB, and the camera probe in Load
 * must succeed or Shown closes the form.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Media;
using System.Reflection;
using System.Windows.Forms;

using Newtonsoft.Json;

using Telerik.WinControls;
using Telerik.WinControls.UI;

using MySql.Data.MySqlClient;

using log4net;
using log4net.Repository.Hierarchy;

using IxnoRia.GlobalValues;
using IxnoRia.Common;
using IxnoRia.RayMySQL;

using VideoRecorder;
using IxnoRia.Properties;

namespace IxnoRia.Packing
{
    public partial class PackingRecordForm_MediaFoundation2 : RadForm
    {
        /// <summary>
        /// Logger for this form; the constructor sets its level from GlobalValue.Logging.LOG_LEVEL
        /// before any other step logs.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Set at the start of PackingRecordForm_Shown. Until then
        /// checkOrderToggleSwitch_ValueChanging ignores changes, so InitializeCustomComponent can
        /// switch the toggle on without being blocked.
        /// </summary>
        private bool _form_shown = false;

        /// <summary>
        /// Background sync of finished videos. Its start and finish events toggle the compressor
        /// icon, and IsThreading keeps the form from closing while it works.
        /// </summary>
        private FileSync _fileSync;

        /// <summary>
        /// Rows of the current order, bound to productGridView: 수량 is the quantity still to pack
        /// and 포장 the count already packed. finishPacking and cancelPacking empty it at the end of
        /// each session.
        /// </summary>
        private DataTable product_dt;

        /// <summary>
        /// Product catalogue for the customer, filled by LoadPorductList only when USE_PRODUCT_DB
        /// is on. searchOrder and packProduct read its code, barcode and name columns.
        /// </summary>
        private DataTable product_list_dt;

        #region --> 카메라 초기화 성공 여부
        /// <summary>
        /// Becomes true only when the video device, the audio device and the resolution all match
        /// in PackingRecordForm_Load; the recording actions check it.
        /// </summary>
        private bool camera_success = false;
        private bool camera_success_video = false;
        private bool camera_success_audio = false;
        private bool camera_success_resolution = false;
        #endregion

        #region --> 구매수량 저장
        /// <summary>
        /// Packing records for this customer in the current server month. PackingCount reads it,
        /// StartRecording raises it by one, and it is compared with MAX_PACKING_COUNT for the quota
        /// check and the usage bar.
        /// </summary>
        private int recording_count = 0;
        #endregion

        #region --> 오디오 출력
        /// <summary>
        /// Current sound player. PlayWav stops and disposes it before starting the next one, so
        /// only one notice plays at a time.
        /// </summary>
        private SoundPlayer soundPlayer;
        /// <summary>
        /// Executing assembly, the source of the embedded wav resources read in PlayWav.
        /// </summary>
        private System.Reflection.Assembly assembly;
        #endregion

        /// <summary>
        /// File name of the recording in progress (tracking number plus .mp4). StartRecording sets
        /// it; finishPacking reads it for size, duration, the database row and the sync queue.
        /// </summary>
        private string mp4_file_name = "";

        /// <summary>
        /// Gates the voice notices together with VOICE_NOTIFICATION; nothing in this class changes
        /// it from true.
        /// </summary>
        private bool SPEAKER_ON = true;

        #region WMS 시스템 관련
        /// <summary>
        /// Full path of the plugin DLL, built in InitializeWMS from the startup folder and the WMS
        /// code.
        /// </summary>
        private string wms_dll_file = "";
        /// <summary>
        /// Type reported by the plugin. Shown runs the Edge helper only when it equals WEB, and it
        /// stays empty if the plugin fails to load.
        /// </summary>
        private string wms_run_type = "";
        /// <summary>
        /// Loaded plugin. Execute is called on it by name for CheckEdgeBrowser, OrderList and
        /// Update, and FormClosing unloads it.
        /// </summary>
        private WMSManager? wms_manager = null;
        /// <summary>
        /// Order the plugin returned for the current tracking number. searchOrder sets it and
        /// finishPacking reads it and clears it; finishPacking relies on it being set whenever the
        /// inspection switch was on during the search.
        /// </summary>
        private Orders? wms_orders = null;
        #endregion

        /// <summary>
        /// Records which of the two layouts OnSizeChanged applied on the last maximize press.
        /// </summary>
        private bool FORM_MAXIMIZED = false;

        #region --> 메세지 박스 Timer
        /// <summary>
        /// Timer shared by messageBoxTimeout and its tick handler, so only one timed message box
        /// can count down at a time.
        /// </summary>
        System.Windows.Forms.Timer? messagebox_timer = null;
        /// <summary>
        /// Ticks elapsed for the open timed box; reset to 0 each time messageBoxTimeout starts.
        /// </summary>
        private int messagebox_count = 0;
        /// <summary>
        /// Tick interval in milliseconds, so each count stands for one second.
        /// </summary>
        private int messagebox_internal = 1000;
        /// <summary>
        /// Original caption of the box's first button, saved on the first tick so the countdown
        /// suffix can be rebuilt each second.
        /// </summary>
        private string messagebox_button_text = "";
        #endregion

        /// <summary>
        /// Created only when USE_AUTO_STOP is on. StartRecording starts it, StopRecording stops it,
        /// and its tick asks whether to end a recording that has run too long.
        /// </summary>
        private System.Windows.Forms.Timer? recording_timer = null;
        
        /// <summary>
        /// Recorder wrapper. InitializeCamera creates it during the constructor, Load probes the
        /// devices through it, and FormClosing disposes it once closing is allowed.
        /// </summary>
        VideoRecorder.MediaFoundationNet _mediaFoundationNet = null!;

        /// <summary>
        /// Builds the designer controls first, because every later step configures them. The camera
        /// probe waits for Load, while the monthly count query runs here.
        /// </summary>
        public PackingRecordForm_MediaFoundation2()
        {
            ((Logger)log.Logger).Level = GlobalValue.Logging.LOG_LEVEL;

            //
            // The InitializeComponent() call is required for Windows Forms designer support.
            //
            InitializeComponent();

            // Reads the configuration flags that show the status icons and enable the inspection
            // switch, so the designer controls must already exist.
            InitializeCustomComponent();
            // Binds product_dt to the grid before any order can be searched.
            InitializeGridView();
            InitializeFileSync();
            // Only constructs the recorder; the device and resolution checks happen in
            // PackingRecordForm_Load, which also needs the preview panel's handle.
            InitializeCamera();
            // Fills recording_count and the usage bar from the database before the form is shown.
            PackingCount();
        }

        #region 사용자 정의 초기화
        /// <summary>
        /// Applies runtime styling and the configuration-driven visibility of the status-bar icons.
        /// It runs after InitializeComponent, so it overrides some designer values.
        /// </summary>
        void InitializeCustomComponent()
        {
            //폼 타이틀 바 색상 설정
            this.FormElement.TitleBar.FillPrimitive.GradientStyle = Telerik.WinControls.GradientStyles.Solid;
            this.FormElement.TitleBar.FillPrimitive.BackColor = FormSetting.ChildFormColor;
            this.FormElement.TitleBar.FillPrimitive.NumberOfColors = 1;
            this.FormElement.Border.ForeColor = FormSetting.ChildFormBorderColor;

            // These maximum sizes replace the ones the designer set on the same panels.
            splitPanel2.SizeInfo.MaximumSize = new Size(220, 0);
            splitPanel6.SizeInfo.MaximumSize = new Size(0, 317);

            // Fixed splitters stop the user from dragging the three-pane layout apart.
            radSplitContainer1.Splitters[0].Fixed = true;
            radSplitContainer2.Splitters[0].Fixed = true;
            radSplitContainer3.Splitters[0].Fixed = true;

            radSplitContainer1.SplitterWidth = 4; // 구분선 너비
            radSplitContainer2.SplitterWidth = 4; // 구분선 너비
            radSplitContainer3.SplitterWidth = 4; // 구분선 너비

            //탭 숨김
            (cameraPageView.ViewElement as RadPageViewStripElement)!.StripButtons = StripViewButtons.None;
            (customerPageView.ViewElement as RadPageViewStripElement)!.StripButtons = StripViewButtons.None;
            (productPageView.ViewElement as RadPageViewStripElement)!.StripButtons = StripViewButtons.None;
            (barcodePageView.ViewElement as RadPageViewStripElement)!.StripButtons = StripViewButtons.None;

            //데스크탑 알림 메세지 설정
            radDesktopAlert.AutoClose = false; // 자동 닫기     
            radDesktopAlert.ShowOptionsButton = false; //옵셤버튼 숨김
            radDesktopAlert.ShowPinButton = false; // 핀버튼 숨김

            radDesktopAlert.Popup.AlertElement.CaptionElement.CaptionGrip.Font = new System.Drawing.Font("맑은 고딕", 10f, System.Drawing.FontStyle.Bold);
            radDesktopAlert.Popup.AlertElement.ContentElement.Font = new System.Drawing.Font("맑은 고딕", 11f, System.Drawing.FontStyle.Bold);

            radDesktopAlert.Popup.AlertElement.BackColor = FormSetting.ParentFormColor; // RadDesktopAlert 팝업창 윈도우창 색깔
            radDesktopAlert.Popup.AlertElement.BorderColor = FormSetting.ParentFormBorderColor; 

            // The order-data icon and its separator start collapsed in the designer and appear
            // only when the order database is used.
            if (GlobalValue.Recording.USE_ORDER_DB)
            {
                orderSyncSeparator.Visibility = Telerik.WinControls.ElementVisibility.Visible;
                orderDataLabelElement.Visibility = Telerik.WinControls.ElementVisibility.Visible;
            }

            // The switch stays read-only unless an order source exists. When one does, the switch
            // starts on, which puts searchOrder and packProduct into inspection mode. This happens
            // before Shown, so the ValueChanging handler lets it through.
            if (GlobalValue.Recording.USE_ORDER_DB || (GlobalValue.WMS.USE && GlobalValue.WMS.ENABLE))
            {
                checkOrderToggleSwitch.ReadOnly = false;
                checkOrderToggleSwitch.ToggleStateMode = Telerik.WinControls.UI.ToggleStateMode.Drag;
                checkOrderToggleSwitch.Value = true;
            }

            // The product-data icon shows that the catalogue is loaded for name and barcode
            // lookups.
            if (GlobalValue.Product.USE_PRODUCT_DB)
            {
                productSyncSeparator.Visibility = Telerik.WinControls.ElementVisibility.Visible;
                productDataLabelElement.Visibility = Telerik.WinControls.ElementVisibility.Visible;
            }

            // This icon shows that catalogue names replace order names in the grid.
            if (GlobalValue.Product.USE_PRODUCT_DB && GlobalValue.Product.REPLACE_NAME_WITH_DB)
            {
                nameChangeBarSeparator.Visibility = Telerik.WinControls.ElementVisibility.Visible;
                productNameLabelElement.Visibility = Telerik.WinControls.ElementVisibility.Visible;
            }

            // The sync icon is shown only when finished videos are queued for sync.
            if (GlobalValue.Recording.USE_VIDEO_SYNC)
            {
                videoSyncSeparator.Visibility = Telerik.WinControls.ElementVisibility.Visible;
                videoSyncLabelElement.Visibility = Telerik.WinControls.ElementVisibility.Visible;
            }

            assembly = System.Reflection.Assembly.GetExecutingAssembly();

            // STOP_TIMEOUT is in minutes: a value of 30 gives an interval of 30 × 60 × 1000 =
            // 1,800,000 ms.
            if (GlobalValue.Recording.USE_AUTO_STOP)
            {
                this.recording_timer = new System.Windows.Forms.Timer();
                this.recording_timer.Interval = GlobalValue.Recording.STOP_TIMEOUT * 60 * 1000;
                this.recording_timer.Tick += Recording_timer_Tick;
            }
        }

        /// <summary>
        /// Fires when a recording has run for the full STOP_TIMEOUT. The prompt always uses the
        /// timed box, which closes itself with OK after AUTO_POPUP_CLOSE_TIME seconds, so an
        /// unattended recording is finished.
        /// </summary>
        private void Recording_timer_Tick(object? sender, EventArgs e)
        {

            log.Debug(string.Format("레코딩 타이머 종료 ({0})", recording_timer!.Interval));

            DialogResult result = messageBoxTimeout(string.Format("지정된 최대 레코딩 시간 ({0}분) 되었습니다. 레코딩을 종료하시겠습니까?", GlobalValue.Recording.STOP_TIMEOUT), "오류", MessageBoxButtons.OKCancel, Telerik.WinControls.RadMessageIcon.Error);

            log.Debug(string.Format("DialogResult : {0}", result));

            // Cancel leaves the timer running, so the same prompt comes back after another full
            // interval.
            if (result == DialogResult.Cancel)
            {
                return;
            }

            this.recording_timer!.Stop();

            // The recording may have ended while the prompt was open, so finishPacking runs only
            // if it is still active.
            if (_mediaFoundationNet.IsRecording) {
                finishPacking();                
            }
        }

        /// <summary>
        /// Connects the sync start and finish events to the handlers that show and hide the
        /// compressor icon.
        /// </summary>
        private void InitializeFileSync()
        {
            _fileSync = new FileSync();
            _fileSync.startFileSyncEvent += new FileSync.StartFileSyncEvent(startFileSyncEvent);
            _fileSync.finishFileSyncEvent += new FileSync.FinishFileSyncEvent(finishFileSyncEvent);
        }

        /// <summary>
        /// Shows the compressor icon and its separator while FileSync is working.
        /// </summary>
        private void startFileSyncEvent()
        {
            compressorSeparator.Visibility = Telerik.WinControls.ElementVisibility.Visible;
            compressorLabelElement.Visibility = Telerik.WinControls.ElementVisibility.Visible;
        }

        /// <summary>
        /// Hides the compressor icon again when FileSync reports it has finished.
        /// </summary>
        private void finishFileSyncEvent()
        {
            compressorSeparator.Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
            compressorLabelElement.Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
        }

        private void InitializeCamera()
        {
            _mediaFoundationNet = new MediaFoundationNet();
        }

        /// <summary>
        /// Defines the five product_dt columns and binds them before shaping the grid, because the
        /// grid columns are generated from the DataSource.
        /// </summary>
        private void InitializeGridView()
        {
            #region 상품 리스트 DataTable 초기화
            product_dt = new DataTable();
            product_dt.Columns.Add("상품코드", typeof(string));
            product_dt.Columns.Add("상품바코드", typeof(string));
            product_dt.Columns.Add("상품명", typeof(string));
            product_dt.Columns.Add("수량", typeof(int));
            product_dt.Columns.Add("포장", typeof(int));

            productGridView.DataSource = product_dt;
            #endregion

            #region 상품리스트 그리드 초기화
            // Centres every column, then switches the product name back to left alignment.
            for (int i = 0; i < productGridView.ColumnCount; i++)
            {
                productGridView.Columns[i].TextAlignment = ContentAlignment.MiddleCenter;
            }

            productGridView.Columns["상품명"].TextAlignment = ContentAlignment.MiddleLeft;

            // The product code stays hidden, but it is kept in the row because AddProductList
            // sends it.
            productGridView.Columns["상품코드"].IsVisible = false;
            productGridView.Columns["상품코드"].MinWidth = 60;

            productGridView.Columns["상품바코드"].MinWidth = 130;
            productGridView.Columns["상품바코드"].MaxWidth = 130;

            productGridView.Columns["상품명"].MinWidth = 100;

            productGridView.Columns["수량"].MinWidth = 50;
            productGridView.Columns["수량"].MaxWidth = 50;

            productGridView.Columns["포장"].MinWidth = 50;
            productGridView.Columns["포장"].MaxWidth = 50;

            productGridView.TableElement.TableHeaderHeight = 35; //컬럼 높이 조절
            productGridView.TableElement.RowHeight = 35; // Row 높이 조절
            // Sizes the columns to the cells on screen, within the minimum and maximum widths set
            // above.
            productGridView.BestFitColumns(BestFitColumnMode.DisplayedCells);
            #endregion

            #region 현지화
            // CurrentProvider is static, so this localization applies to every RadGridView in the
            // process, not only this grid.
            Telerik.WinControls.Localization.LocalizationProvider<Telerik.WinControls.UI.Localization.RadGridLocalizationProvider>.CurrentProvider = new GridViewLocalization();
            #endregion

            #region 조건부 서식
            // Compares 수량 with 0 and, with the last argument true, colours the whole row, so a row
            // turns pale green once its remaining quantity reaches zero.
            ConditionalFormattingObject obj = new ConditionalFormattingObject("Pakced", ConditionTypes.Equal, "0", "", true);
            obj.RowBackColor = Color.PaleGreen;
            productGridView.Columns["수량"].ConditionalFormattingObjectList.Add(obj);
            #endregion            
        }

        /// <summary>
        /// Counts this customer's packing records in the current server month and pushes the usage
        /// text and bar into the status strip.
        /// </summary>
        private void PackingCount()
        {
            // Local and SQLite modes have no quota, so the usage widgets are hidden;
            // SetUsedCountSize also returns early in those modes.
            if (GlobalValue.Database.USE_LOCAL_DB || GlobalValue.Database.USE_SQLITE_DB)
            {
                usedCountSeparator.Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
                videoLabelElement.Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
                usedCountProgressBarElement.Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
            }

            // A default MySQL connection supplies the server clock through SELECT NOW() in every
            // mode, including SQLite.
            MySQL conn = new MySQL();

            log.Debug(string.Format("최대 촬영 가능 수 : {0}", GlobalValue.Recording.MAX_PACKING_COUNT));

            string sQueryNow = "SELECT NOW()";
            DateTime serverTime = Convert.ToDateTime(conn.Query(sQueryNow).Rows[0]["NOW()"]);

            log.Debug(string.Format("현재 시간 : {0}", serverTime.ToString("yyyy-MM-dd HH:mm:ss")));

            // Builds the first and last second of the server's month. A 30-day month ends on day
            // 30 at 23:59:59, and DaysInMonth gives 29 for February in a leap year.
            string format_1_day = string.Format("{0}-{1:D2}-01 00:00:00", serverTime.Year, serverTime.Month);
            string format_last_day = string.Format("{0}-{1:D2}-{2} 23:59:59", serverTime.Year, serverTime.Month, DateTime.DaysInMonth(serverTime.Year, serverTime.Month));

            string sQuery = string.Format("SELECT COUNT(seq) FROM packing_record WHERE customer_id = '{0}'", GlobalValue.Customer.ID);
            // SQLite compares through datetime() and MySQL through date_format(); both read the
            // single COUNT(seq) row.
            if (GlobalValue.Database.USE_SQLITE_DB)
            {
                sQuery += string.Format(" AND record_time between datetime('{0}') and datetime('{1}')", format_1_day, format_last_day);

                SQLite sqlite = new SQLite(GlobalValue.Database.SQLITE_CONNTECTION_STRING);
                recording_count = Convert.ToInt32(sqlite.QueryEx(sQuery).Rows[0]["COUNT(seq)"]);
            }
            else
            {
                sQuery += string.Format(" AND record_time between date_format('{0}','%Y-%m-%d %H:%i:%s') and date_format('{1}','%Y-%m-%d  %H:%i:%s')", format_1_day, format_last_day);

                MySQL mysql = new MySQL(GlobalValue.Database.DATA_CONNECTION_STRING);
                recording_count = Convert.ToInt32(mysql.QueryEx(sQuery).Rows[0]["COUNT(seq)"]);
            }

            log.Debug(string.Format("촬영 수 : {0}", recording_count));

            bool file_size_warning = false;
            bool file_size_error = false;

            // Convert.ToInt32 rounds to the nearest integer with ties to even, so 895 of 1000 is
            // 89.5 and becomes 90, which shows the warning. A MAX_PACKING_COUNT of 0 makes the
            // quotient infinite or NaN, and Convert.ToInt32 then throws OverflowException.
            int recordingPercentage = Convert.ToInt32((double)recording_count / (double)GlobalValue.Recording.MAX_PACKING_COUNT * 100); //using the percentage formula

            log.Debug(string.Format("촬영 % : {0}", recordingPercentage));

            // 90 to 99 percent shows the warning icon and 100 or more shows the error icon. The
            // percentage is not capped here as it is in finishPacking, so 12 of 10 shows 120%.
            if (recordingPercentage >= 90 && recordingPercentage < 100)
            {
                file_size_warning = true;
            }
            else if (recordingPercentage >= 100)
            {
                file_size_error = true;
            }

            string usedCountText = string.Format("{0}% 사용중 ({1}/{2})", recordingPercentage, recording_count, GlobalValue.Recording.MAX_PACKING_COUNT);
            SetUsedCountSize(file_size_warning, file_size_error, usedCountText, recordingPercentage);
        }

        /// <summary>
        /// Loads the whole product_list table for the customer; the SQLite branch returns early, so
        /// only one connection is opened.
        /// </summary>
        private void LoadPorductList()
        {
            string sQuery = string.Format("SELECT * FROM product_list WHERE customer_id = '{0}'", GlobalValue.Customer.ID);
            if (GlobalValue.Database.USE_SQLITE_DB)
            {
                SQLite sqlite = new SQLite(GlobalValue.Database.SQLITE_CONNTECTION_STRING);
                product_list_dt = sqlite.QueryEx(sQuery);
                return;
            }

            MySQL mysql = new MySQL(GlobalValue.Database.DATA_CONNECTION_STRING);
            product_list_dt = mysql.QueryEx(sQuery);
        }

        /// <summary>
        /// Loads the plugin from &lt;startup path&gt;\&lt;CODE&gt;.dll, expects the type
        /// &lt;CODE&gt;.WMS inside it, and passes it the WMS customer ID. Returns false if the file
        /// is missing or LoadPlugin fails, and wms_run_type then stays empty.
        /// </summary>
        private bool InitializeWMS()
        {
            wms_dll_file = string.Format(@"{0}\{1}.dll", Application.StartupPath, GlobalValue.WMS.CODE);

            log.Info(string.Format("고객 DLL FILE : {0}", wms_dll_file));

            if (!File.Exists(wms_dll_file))
            {
                log.Error("WMS DLL 파일이 존재하지 않습니다.");
                return false;
            }

            wms_manager = new WMSManager();
            var (result, message) = wms_manager.LoadPlugin(wms_dll_file, GlobalValue.WMS.CODE + ".WMS");
            if (result)
            {
                log.Debug("WMS NAME : " + wms_manager.GetProperty("Name").ToString());
                // The type decides later behaviour: only WEB makes Shown call
                // InitializeEdgeBrowser.
                wms_run_type = wms_manager.GetProperty("Type").ToString()!; //WEB,API,Database
                log.Debug("WMS RUN TYPE : " + wms_run_type);
                wms_manager.SetProperty("CustomerID", GlobalValue.WMS.ID);
                log.Debug("WMS ID : " + wms_manager.GetProperty("CustomerID").ToString());
            }
            else
            {
                log.Error("WMS LogPlugin : " + message);
            }

            return result;
        }

        /// <summary>
        /// Escapes a value for use between single quotes. Null becomes empty; SQLite doubles each
        /// quote, so O'Neil becomes O''Neil; MySQL uses MySqlHelper.EscapeString. The escaping must
        /// match the active database because the two rules differ.
        /// </summary>
        private static string SqlText(string? value)
        {
            if (value == null)
            {
                return "";
            }

            if (GlobalValue.Database.USE_SQLITE_DB)
            {
                return value.Replace("'", "''");
            }

            return MySqlHelper.EscapeString(value);
        }

        /// <summary>
        /// Checks that a tracking number can serve as one file name under SAVE_PATH. It must be
        /// non-empty, must not be . or .., and must contain no character that is invalid in file
        /// names; the path separators are among those, so AB/12 is rejected.
        /// </summary>
        private static bool IsPlainFileName(string? name)
        {
            return !string.IsNullOrEmpty(name)
                && name != "." && name != ".."
                && name.IndexOfAny(Path.GetInvalidFileNameChars()) < 0;
        }

        #endregion

        #region 폼 이벤트
        /// <summary>
        /// Probes the configured devices by exact name, then the resolution string. Only when all
        /// three match does it attach the camera preview to previewPanel; any miss leaves
        /// camera_success false, and Shown then closes the form.
        /// </summary>
        void PackingRecordForm_Load(object sender, EventArgs e)
        {
            #region 카메라 초기화

            // An unknown video device returns before the audio check and before LoadPorductList,
            // so the product catalogue is not loaded.
            int IndexVideo = _mediaFoundationNet.GetCameraList().IndexOf(GlobalValue.Recording.VIDEO);
            if (IndexVideo >= 0)
            {
                log.Debug(string.Format("카메라 초기화 (비디오) : 성공({0})", GlobalValue.Recording.VIDEO));
                camera_success_video = true;
            }
            else
            {
                log.Error(string.Format("카메라 초기화 (비디오) : 오류 ({0})", GlobalValue.Recording.VIDEO));
                return;
            }

            int IndexAudio = _mediaFoundationNet.GetAudioList().IndexOf(GlobalValue.Recording.AUDIO);
            if (IndexAudio >= 0)
            {
                log.Debug(string.Format("카메라 초기화 (오디오) : 성공({0})", GlobalValue.Recording.AUDIO));
                camera_success_audio = true;
            }
            else
            {
                log.Error(string.Format("카메라 초기화 (오디오) : 오류 ({0})", GlobalValue.Recording.AUDIO));
                return;
            }

            // Lists the modes the configured camera offers, as display strings.
            List<string> res = _mediaFoundationNet.GetResolutionList(GlobalValue.Recording.VIDEO);
            // The configured mode must equal one listed string character for character, for
            // example "<TYPE> : 1280 X 720 [30 FPS]" with the configured type; a wrong FPS alone
            // fails the match.
            string selected_res = string.Format("{0} : {1} X {2} [{3} FPS]", GlobalValue.Recording.TYPE, GlobalValue.Recording.WIDTH, GlobalValue.Recording.HEIGHT, GlobalValue.Recording.FPS);

            if (res.IndexOf(selected_res) >= 0)
            {
                log.Debug(string.Format("카메라 초기화 (해상도) : 성공({0})", selected_res));
                cameraLabel.Text = string.Format("MF : {0}", GlobalValue.Recording.VIDEO);
                resolutionLabel.Text = selected_res;
                camera_success_resolution = true;
            }
            else
            {
                log.Error(string.Format("카메라 초기화 (해상도) : 오류({0})", selected_res));
            }

            if(camera_success_audio&&camera_success_resolution&&camera_success_video)
            {
                camera_success = true;
            }

            if (camera_success)
            {
                // Attaching the preview needs the panel's window handle, which exists by Load
                // time.
                _mediaFoundationNet.InitilaizeCarmera(this.previewPanel.Handle, GlobalValue.Recording.VIDEO, selected_res);
            }

            #endregion
            
            //상품 리스트 가져오기
            if (GlobalValue.Product.USE_PRODUCT_DB)
            {
                // Loaded only after a successful device check, so the catalogue is ready before
                // the first search.
                LoadPorductList();
            }

        }

        /// <summary>
        /// Runs the checks that can close the form, in order: camera, sync folder, then the WMS
        /// plugin and the Edge helper. _form_shown is set first so that later toggle changes are
        /// checked.
        /// </summary>
        void PackingRecordForm_Shown(object sender, EventArgs e)
        {
            _form_shown = true;

            if (!camera_success)
            {
                RadMessageBox.Show(string.Format("카메라가 연결되지 않았거나 설정에 문제가 있습니다.\n({0})", GlobalValue.Recording.VIDEO), "카메라 오류", MessageBoxButtons.OK, Telerik.WinControls.RadMessageIcon.Error);
                this.Close();
                return;
            }

            //동영상 싱크 경로 확인하기
            if (GlobalValue.Recording.USE_VIDEO_SYNC && !Directory.Exists(GlobalValue.Recording.SYNC_PATH))
            {
                // The warning icon stays visible while the form closes.
                warningLabelElement.Visibility = Telerik.WinControls.ElementVisibility.Visible;
                warningLabelElement.ToolTipText = "포장 동영상 싱크 설정이 되어 있으나 싱크 폴더에 접속할 수 없습니다.";
                RadMessageBox.Show("포장 동영상 싱크 설정이 되어 있으나 싱크 폴더에 접속할 수 없습니다.\n환경설정 메뉴에서 싱크 폴더를 확인하시기 바랍니다.", "", MessageBoxButtons.OK, Telerik.WinControls.RadMessageIcon.Exclamation);
                this.Close();
                return;
            }

            if (GlobalValue.WMS.USE && GlobalValue.WMS.ENABLE)
            {

                // A failed load leaves wms_run_type empty, so the browser step below is skipped.
                if (!InitializeWMS())
                {
                    RadMessageBox.Show("WMS 시스템과의 연동에 문제가 있습니다. 고객센터로 문의 바랍니다.", "", MessageBoxButtons.OK, Telerik.WinControls.RadMessageIcon.Exclamation);
                    this.Close();
                }

                //Web 연동일 경우 Edge Browser 실행

                if (wms_run_type == "WEB")
                {
                    TaskResult result = InitializeEdgeBrowser();
                    if (!result.Success)
                    {
                        RadMessageBox.Show(result.Message, "", MessageBoxButtons.OK, Telerik.WinControls.RadMessageIcon.Exclamation);
                        this.Close();
                    }
                }
                
            }

            // Leaves the cursor in the tracking-number box, where the first scan is expected.
            trackingNumberTBox.Focus();
        }

        /// <summary>
        /// Handles the maximize button in its own way. The window is set back to Normal and
        /// switches between docked-fill with a fixed border and undocked with a sizable border. The
        /// first press docks the form and sets FORM_MAXIMIZED true; the next press undocks it and
        /// clears the flag. The Normal state set here raises another size change, and that one
        /// reaches the base handler.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            if (this.WindowState == FormWindowState.Maximized)
            {
                this.WindowState = FormWindowState.Normal;

                if (!this.FORM_MAXIMIZED)
                {
                    this.Dock = DockStyle.Fill;
                    this.FormBorderStyle = FormBorderStyle.FixedSingle;
                    this.FORM_MAXIMIZED = true;                    
                }
                else
                {
                    this.Dock = DockStyle.None;
                    this.FormBorderStyle = FormBorderStyle.Sizable;
                    this.FORM_MAXIMIZED = false;
                }
            }
            else
            {
                base.OnSizeChanged(e);
            }
        }
        #endregion

        #region --> 상품 GridView 이벤트
        /// <summary>
        /// Header cells get a light gray background.
        /// </summary>
        void productGridView_ViewCellFormatting(object sender, CellFormattingEventArgs e)
        {
            if (e.CellElement is GridHeaderCellElement)
            {
                e.CellElement.BackColor = Color.LightGray;
            }
        }

        /// <summary>
        /// Clears the current flag on each formatted cell, so the grid shows no current-cell
        /// highlight while packProduct still moves CurrentRow.
        /// </summary>
        void productGridView_CellFormatting(object sender, CellFormattingEventArgs e)
        {
            if (e.CellElement.IsCurrent)
            {
                e.CellElement.IsCurrent = false;
            }
        }

        #endregion

        /// <summary>
        /// Lets other code ask whether a packing video is being recorded.
        /// </summary>
        public bool IsRecording()
        {
            return _mediaFoundationNet.IsRecording;
        }

        /// <summary>
        /// Lets other code ask whether FileSync is still processing files.
        /// </summary>
        public bool IsFileSync()
        {
            return _fileSync.IsThreading;
        }

        #region --> 송장번호 바코드 입력
        void trackingNumberBtn_Click(object sender, EventArgs e)
        {
            searchOrder(trackingNumberTBox.Text);
        }

        void trackingNumberTBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Key code 13 is Enter, which most scanners send after the code.
            if (e.KeyChar == 13)
            {
                searchOrder(trackingNumberTBox.Text);
            }
        }

        /// <summary>
        /// Entry point for scanner input that may arrive off the UI thread. It re-invokes itself on
        /// the UI thread and strips CR and LF. It writes the text box only when idle, so a scan
        /// during recording keeps the current number on screen while searchOrder shows the
        /// already-recording message.
        /// </summary>
        public void InputTrackingNumber(string barcode)
        {
            log.Debug(string.Format("바코드 이벤트 : {0}", barcode));

            if (trackingNumberTBox.InvokeRequired)
            {
                InputTrackingNumberCallBack cb = new InputTrackingNumberCallBack(InputTrackingNumber);
                this.Invoke(cb, new object[] { barcode });
            } else
            {
                string tracking_number = barcode.Replace("\r", "").Replace("\n", "");
                if (!_mediaFoundationNet.IsRecording)
                {
                    trackingNumberTBox.Text = tracking_number;
                }
                searchOrder(tracking_number);
            }
        }

        /// <summary>
        /// Starts a session for one tracking number. It refuses while recording and rejects empty,
        /// command and non-file-name numbers. It then enforces the quota, refuses if a return video
        /// exists, and asks before re-recording an existing packing video. Finally it loads the
        /// order, inserts or resets the packing_record row, and starts recording. Every refusal
        /// returns before the packing_record write.
        /// </summary>
        private void searchOrder(string tracking_number)
        {
            // A scan during recording moves focus to the product barcode box, where input is
            // expected at that point.
            if (this._mediaFoundationNet.IsRecording)
            {
                
                if (GlobalValue.Screen.USE_AUTO_POPUP_CLOSE)
                {
                    messageBoxTimeout("이미 포장 동영상이 촬영중입니다.", "", MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                    
                } else
                {
                    RadMessageBox.Show("이미 포장 동영상이 촬영중입니다.", "", MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                }
                barcodeTBox.Focus();
                return;
            }

            #region 송장 체크
            // The four command codes are rejected here because BarcodeAction handles them during a
            // session; names that fail IsPlainFileName would give a bad video path.
            if (tracking_number == "" ||
                tracking_number == "2016090600001" ||   //전체 포장 완료
                tracking_number == "2016090600002" ||   //전체 취소
                tracking_number == "2016090600005" ||     //포장 완료
                tracking_number == "2016090600006" ||     //포장 취소
                !IsPlainFileName(tracking_number)         //파일명으로 사용할 수 없는 송장번호
                )
            {                
                trackingNumberTBox.Text = "";
                trackingNumberTBox.Focus();
                return;
            }
            #endregion

            log.Debug(string.Format("Tracking Number : {0}", tracking_number));

            bool record_status = false;

            statusText.Image = null;
            statusText.Text = "";

            // The quota applies only in the server MySQL mode: with MAX_PACKING_COUNT 100 and
            // recording_count 100, 100 − 100 = 0 blocks the search.
            if (!GlobalValue.Database.USE_SQLITE_DB && !GlobalValue.Database.USE_LOCAL_DB && GlobalValue.Recording.MAX_PACKING_COUNT - recording_count <= 0)
            {
                RadMessageBox.Show(string.Format("사용 가능한 포장 촬영 횟수를 모두 사용하였습니다. ({0}회)", GlobalValue.Recording.MAX_PACKING_COUNT), "알림", MessageBoxButtons.OK, Telerik.WinControls.RadMessageIcon.Exclamation);
                trackingNumberTBox.Text = "";
                trackingNumberTBox.Focus();
                return;
            }

            #region 반품 상품 비디오 있는지 확인
            // Any 반품 (return) row for this number blocks a new packing video.
            int return_count = 0;
            string sqlReturn = string.Format("SELECT tracking_number FROM packing_record WHERE customer_id = '{0}' AND tracking_number = '{1}' AND type = '반품'", GlobalValue.Customer.ID, SqlText(tracking_number));
            if (GlobalValue.Database.USE_SQLITE_DB)
            {
                SQLite sqlite = new SQLite(GlobalValue.Database.SQLITE_CONNTECTION_STRING);
                return_count = sqlite.QueryEx(sqlReturn).Rows.Count;
            }
            else
            {
                MySQL conn = new MySQL(GlobalValue.Database.DATA_CONNECTION_STRING);
                return_count = conn.QueryEx(sqlReturn).Rows.Count;
            }

            if (return_count > 0)
            {
                if (GlobalValue.Screen.USE_AUTO_POPUP_CLOSE)
                {
                    messageBoxTimeout(string.Format("해당 송장번호 ({0}) 에 대한 반품 동영상이 존재합니다.", tracking_number), "오류", MessageBoxButtons.OK, Telerik.WinControls.RadMessageIcon.Error);
                }
                else
                {
                    RadMessageBox.Show(string.Format("해당 송장번호 ({0}) 에 대한 반품 동영상이 존재합니다.", tracking_number), "오류", MessageBoxButtons.OK, Telerik.WinControls.RadMessageIcon.Error);
                }

                trackingNumberTBox.Text = "";
                trackingNumberTBox.Focus();
                return;
            }
            #endregion

            #region 포장된 카운트 확인
            int packing_count = 0;
            string sqlPacking = string.Format("SELECT tracking_number FROM packing_record WHERE customer_id = '{0}' AND tracking_number = '{1}' AND type = '포장'", GlobalValue.Customer.ID, SqlText(tracking_number));
            if (GlobalValue.Database.USE_SQLITE_DB)
            {
                SQLite sqlite = new SQLite(GlobalValue.Database.SQLITE_CONNTECTION_STRING);
                packing_count = sqlite.QueryEx(sqlPacking).Rows.Count;                
            }
            else
            {
                MySQL conn = new MySQL(GlobalValue.Database.DATA_CONNECTION_STRING);
                packing_count = conn.QueryEx(sqlPacking).Rows.Count;
            }

            // An existing 포장 row means a re-record. Answering No stops here; Yes sets
            // record_status so the existing row is reset instead of a second one being inserted.
            if (packing_count > 0) //존재하면 다시 찍을 건지 물어보기 ..
            {
                if (RadMessageBox.Show("해당 송장번호에 대한 포장 동영상이 존재합니다. 다시 촬영하시겠습니까?", "", MessageBoxButtons.YesNo, RadMessageIcon.Exclamation) == DialogResult.No)
                {
                    statusText.Image = Resources.warning_20x20;
                    statusText.Text = string.Format("해당 송장번호 ({0}) 에 대한 포장 동영상이 존재합니다.", tracking_number);
                    trackingNumberTBox.Text = "";
                    trackingNumberTBox.Focus();
                    return;
                }

                record_status = true;                
            }
            #endregion

            // Values for the new record. Without an order source they stay empty, and trackingNo
            // stays the scanned number.
            string orderNumber = "";
            string customerName = "";
            string customerPhone = "";
            string carrierName = "";
            string trackingNo = tracking_number;

            #region 송장번호로 검색
            // WMS takes precedence over the order database when both are on; both require the
            // inspection switch.
            if (GlobalValue.WMS.USE && GlobalValue.WMS.ENABLE && checkOrderToggleSwitch.Value)
            {
                //송장번호로 WMS 에서 도착카드 가져오기
                string orderJson = OrderList(tracking_number)!;
                // The plugin's reply is JSON read into Orders. Success defaults to true, so a
                // reply without that field counts as a success.
                wms_orders = JsonConvert.DeserializeObject<Orders>(orderJson);

                if (!wms_orders!.Success)
                {
                    if (GlobalValue.Screen.USE_AUTO_POPUP_CLOSE)
                    {
                        messageBoxTimeout(wms_orders.Message ?? "", "오류", MessageBoxButtons.OK, RadMessageIcon.Error);
                    }
                    else
                    {
                        RadMessageBox.Show(wms_orders.Message ?? "", "오류", MessageBoxButtons.OK, RadMessageIcon.Error);
                    }
                    
                    trackingNumberTBox.Text = "";
                    trackingNumberTBox.Focus();
                    wms_orders = null;
                    return;
                }

                // A successful reply with no products counts as an unknown order, and the customer
                // fields are cleared.
                if (wms_orders.Product!.Count == 0)
                {
                    if (GlobalValue.Screen.USE_AUTO_POPUP_CLOSE)
                    {
                        messageBoxTimeout(string.Format("해당 주문이 존재하지 않습니다. (송장번호 : {0})", tracking_number), "오류", MessageBoxButtons.OK, RadMessageIcon.Error);
                    } else
                    {
                        RadMessageBox.Show(string.Format("해당 주문이 존재하지 않습니다. (송장번호 : {0})", tracking_number), "오류", MessageBoxButtons.OK, RadMessageIcon.Error);
                    }
                    
                    trackingNumberTBox.Text = "";
                    customerTBox.Text = "";
                    phone1TBox.Text = "";
                    phone2TBox.Text = "";
                    addressTBox.Text = "";
                    commentTBox.Text = "";
                    trackingNumberTBox.Focus();
                    wms_orders = null;
                    return;
                }

                customerTBox.Text = wms_orders.Customer!.Name;
                orderNumber = wms_orders.OrderNumber;
                customerName = wms_orders.Customer.Name;
                customerPhone = wms_orders.Customer.Phone;
                carrierName = wms_orders.Carrier;
                phone1TBox.Text = wms_orders.Customer.Phone;
                phone2TBox.Text = "";
                addressTBox.Text = wms_orders.Customer.Address;
                commentTBox.Text = wms_orders.Customer.Memo;

                // Rows are appended; this relies on finishPacking or cancelPacking having emptied
                // product_dt after the previous session.
                foreach (var item in wms_orders.Product)
                {
                    log.Debug(string.Format("주문상품 : {0}-{1}({2}) [{3}] {4}개", item.Code, item.Name, item.Option, item.Barcode, item.Quantity));

                    DataRow dr = product_dt.NewRow();
                    dr["상품코드"] = item.Code;
                    dr["상품바코드"] = item.Barcode;
                    dr["상품명"] = item.Name;
                    dr["수량"] = item.Quantity;
                    dr["포장"] = 0;

                    if (GlobalValue.Product.USE_PRODUCT_DB)
                    {
                        // With the catalogue on, the first row with a matching code supplies the
                        // name. Its barcode fills the row only when the order's barcode is empty.
                        DataRow[] matches = product_list_dt.Select(string.Format("code = '{0}'", item.Code));

                        if (matches.Length > 0)
                        {
                            if (item.Barcode == "")
                            {
                                dr["상품바코드"] = matches[0]["barcode"];
                            }
                            dr["상품명"] = matches[0]["name"];
                        }
                    }

                    product_dt.Rows.Add(dr);
                }
                
            }
            else if (GlobalValue.Recording.USE_ORDER_DB && checkOrderToggleSwitch.Value)
            {
                // Columns are aliased to Korean names. The first row supplies the customer and
                // order data, and every row becomes a product line.
                sqlReturn = "SELECT order_number AS `주문번호`,carrier_name AS `택배사`, tracking_number AS '송장번호',product_code AS `상품코드`,product_barcode AS `상품바코드`,product_name AS `상품명`, option_name AS `옵션명`,quantity AS `수량`, customer_name AS `고객명`,customer_phone1 AS `연락처1`,customer_phone2 AS `연락처2`,customer_address AS `배송주소`, delivery_message AS `배송메모`  FROM sales_record";
                sqlReturn += string.Format(" WHERE customer_id='{0}' AND tracking_number = '{1}'", GlobalValue.Customer.ID, SqlText(tracking_number));
                DataTable dt;
                if (GlobalValue.Database.USE_SQLITE_DB)
                {
                    SQLite sqlite = new SQLite(GlobalValue.Database.SQLITE_CONNTECTION_STRING);
                    dt = sqlite.QueryEx(sqlReturn);
                }
                else
                {
                    MySQL conn = new MySQL(GlobalValue.Database.DATA_CONNECTION_STRING);
                    dt = conn.QueryEx(sqlReturn);
                }

                if (dt.Rows.Count > 0)
                {
                    customerTBox.Text = dt.Rows[0]["고객명"].ToString();
                    phone1TBox.Text = dt.Rows[0]["연락처1"].ToString();
                    phone2TBox.Text = dt.Rows[0]["연락처2"].ToString();
                    addressTBox.Text = dt.Rows[0]["배송주소"].ToString();
                    commentTBox.Text = dt.Rows[0]["배송메모"].ToString();

                    orderNumber = dt.Rows[0]["주문번호"].ToString();
                    customerName = dt.Rows[0]["고객명"].ToString();
                    customerPhone = dt.Rows[0]["연락처1"].ToString();
                    carrierName = dt.Rows[0]["택배사"].ToString();
                    // trackingNo comes from the sales_record row, and it is the value the INSERT
                    // stores.
                    trackingNo = dt.Rows[0]["송장번호"].ToString();

                    foreach (DataRow _dr in dt.Rows)
                    {
                        DataRow dr = product_dt.NewRow();
                        dr["상품코드"] = _dr["상품코드"].ToString();
                        dr["상품바코드"] = _dr["상품바코드"].ToString();
                        dr["상품명"] = _dr["상품명"].ToString();
                        dr["수량"] = Convert.ToInt32(_dr["수량"]);
                        dr["포장"] = 0;

                        if (GlobalValue.Product.USE_PRODUCT_DB)
                        {
                            DataRow[] matches = product_list_dt.Select(string.Format("code = '{0}'", _dr["상품코드"].ToString()));

                            if (matches.Length > 0)
                            {
                                if (_dr["상품바코드"].ToString() == "")
                                {
                                    dr["상품바코드"] = matches[0]["barcode"];
                                }
                                dr["상품명"] = matches[0]["name"];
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
                    } else
                    {
                        RadMessageBox.Show(string.Format("해당 주문이 존재하지 않습니다. (송장번호 : {0})", tracking_number), "오류", MessageBoxButtons.OK, RadMessageIcon.Error);
                    }
                    
                    trackingNumberTBox.Text = "";
                    trackingNumberTBox.Focus();
                    return;
                }
            }
            else
            {
                // Plain mode has no order data, so the customer panel is cleared and products are
                // added as they are scanned.
                customerTBox.Text = "";
                phone1TBox.Text = "";
                phone2TBox.Text = "";
                addressTBox.Text = "";
                commentTBox.Text = "";
            }
            #endregion

            #region --> 레코딩 테이블 추가
            // A new number gets an INSERT with type 포장. A confirmed re-record instead empties the
            // file, time and upload columns of the existing rows for this customer and number, so
            // finishPacking can fill them again.
            if (!record_status)
            {
                sqlReturn = string.Format("INSERT INTO packing_record (customer_id,user_id,type,carrier_name,tracking_number,order_number,customer_name,customer_phone) VALUES ('{0}','{1}','{2}','{3}','{4}','{5}','{6}','{7}')", GlobalValue.Customer.ID, GlobalValue.Customer.LOGIN_USER, "포장", SqlText(carrierName), SqlText(trackingNo), SqlText(orderNumber), SqlText(customerName), SqlText(customerPhone));
            }
            else
                sqlReturn = string.Format("UPDATE packing_record SET file_name = '', file_size = 0, file_duration='',short_path = '', path = '', user_url = '',record_time = NULL, upload_time = NULL, upload_result = '' WHERE customer_id = '{0}' AND tracking_number = '{1}'", GlobalValue.Customer.ID, SqlText(tracking_number));

            if (GlobalValue.Database.USE_SQLITE_DB)
            {
                SQLite conn = new SQLite(GlobalValue.Database.SQLITE_CONNTECTION_STRING);
                conn.NonQueryEx(sqlReturn);
            }
            else
            {
                MySQL conn = new MySQL(GlobalValue.Database.DATA_CONNECTION_STRING);
                conn.NonQueryEx(sqlReturn);
            }

            #endregion
                               
            // The alert stays open until CloseDesktopAlert, because AutoClose was turned off.
            ShowDesktopAlert(tracking_number);

            //포장시작 오디오
            if (GlobalValue.Setting.VOICE_NOTIFICATION && SPEAKER_ON)
            {
                PlayWav("IxnoRia.Sound.packing_start.wav");
            }

            // Records only when camera_success is true; Shown closes the form otherwise, so a
            // search normally reaches this point only with a working camera.
            StartRecording(tracking_number); //프로세스 시작                             

            barcodeTBox.Focus();
        }
        #endregion

        #region --> 바코드 텍스트 입력 이벤트
        void barcodeBtn_Click(object sender, EventArgs e)
        {
            packProduct(barcodeTBox.Text);
        }

        void barcodeTBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == 13)
            {
                packProduct(barcodeTBox.Text);
            }
        }

        /// <summary>
        /// Scanner entry for product codes. It marshals to the UI thread and strips CR and LF. It
        /// routes the value to the serial list when the serial box has focus, and to packProduct
        /// otherwise.
        /// </summary>
        public void InputBarcode(string barcode)
        {
            log.Debug(string.Format("바코드이벤트:{0}", barcode));

            if (barcodeTBox.InvokeRequired)
            {
                InputBarcodeCallBack cb = new InputBarcodeCallBack(InputBarcode);
                this.Invoke(cb, new object[] { barcode });
            }
            else
            {
                string input_barcode = barcode.Replace("\r", "").Replace("\n", "");

                if(serialTextBox.ContainsFocus)
                {
                    serialTextBox.Text = input_barcode;
                    AddSerialNumber(input_barcode);
                }
                else
                {
                    barcodeTBox.Text = input_barcode;
                    packProduct(input_barcode);
                }
                
            }
        }
        #endregion

        /// <summary>
        /// Handles one scanned product barcode during a recording. Command codes and a rescan of
        /// the tracking number come first. Otherwise the barcode is matched by suffix against
        /// product_dt and either counted against the order (inspection mode) or added freely (plain
        /// mode). Every accepted scan is also reported to the recorder through AddProductList.
        /// </summary>
        private void packProduct(string barcode)
        {

            // Outside a recording the barcode box is cleared and focus returns to the
            // tracking-number box.
            if (!_mediaFoundationNet.IsRecording)
            {
                barcodeTBox.Clear();
                trackingNumberTBox.Focus();
                return;
            }

            if (barcode == "")
            {
                barcodeTBox.Focus();
                return;
            }

            //특수한 바코드 처리
            if (BarcodeAction(barcode))
            {
                // BarcodeAction has already run the command, so the text is cleared and nothing
                // else happens.
                barcodeTBox.Clear();
                return;
            }

            // Repeats the quota rule from searchOrder for scans made during a session.
            if (!GlobalValue.Database.USE_SQLITE_DB && !GlobalValue.Database.USE_LOCAL_DB && GlobalValue.Recording.MAX_PACKING_COUNT - recording_count <= 0)
            {
                RadMessageBox.Show(string.Format("사용 가능한 촬영 횟수를 모두 사용하였습니다. ({0}회)", GlobalValue.Recording.MAX_PACKING_COUNT), "알림", MessageBoxButtons.OK, Telerik.WinControls.RadMessageIcon.Exclamation);
                return;
            }

            log.Debug(string.Format("상품바코드 : {0}", barcode));

            barcodeTBox.Text = "";

            // Scanning the tracking number again finishes the session, but only when no row still
            // has 수량 above 0.
            if (barcode == trackingNumberTBox.Text) //송장 체크
            {
                if (product_dt.Select("수량 > 0").Length != 0)
                {
                    barcodeTBox.Text = "";                    
                    if (GlobalValue.Screen.USE_AUTO_POPUP_CLOSE)
                    {
                        messageBoxTimeout("아직 포장이 완료되지 않은 주문이 존재 합니다.", "오류", MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                    } else
                    {
                        RadMessageBox.Show("아직 포장이 완료되지 않은 주문이 존재 합니다.", "오류", MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                    }                    
                    barcodeTBox.Focus();
                }
                else
                {
                    finishPacking();
                }
                return;
            }

            // Suffix match: LIKE '%12345' matches both 12345 and 9912345, so a short scan can hit
            // several rows.
            DataRow[] matches = product_dt.Select(string.Format("상품바코드 LIKE '%{0}'", barcode));

            log.Debug(string.Format("해당 상품바코드 상품수 : {0}", matches.Length));

            // Inspection mode is on when an order source (WMS or order database) is active and the
            // switch is set.
            if ((GlobalValue.WMS.ENABLE && GlobalValue.WMS.USE && checkOrderToggleSwitch.Value)
                || (GlobalValue.Recording.USE_ORDER_DB && checkOrderToggleSwitch.Value))
            {                
                if (matches.Length == 0)
                {
                    if (GlobalValue.Screen.USE_AUTO_POPUP_CLOSE)
                    {
                        messageBoxTimeout(string.Format("주문 리스트에 없는 상품입니다. ({0})", barcode), "포장", MessageBoxButtons.OK, Telerik.WinControls.RadMessageIcon.Error);
                    } else
                    {
                        RadMessageBox.Show(string.Format("주문 리스트에 없는 상품입니다. ({0})", barcode), "포장", MessageBoxButtons.OK, Telerik.WinControls.RadMessageIcon.Error);
                    }
                    
                    barcodeTBox.Focus();
                    return;
                }

                // Stays true only if every matched row already has 수량 0; that case is reported as
                // already packed.
                bool pack_ok = true; 

                foreach (DataRow dr in matches)
                {
                    int dr_index = product_dt.Rows.IndexOf(dr);

                    int orderPackCount = Convert.ToInt32(dr["포장"]); //기존포장수량
                    int orderQuantity = Convert.ToInt32(dr["수량"]); //주문수량
                    // Only the first matched row with quantity left changes: a row at 수량 2, 포장 0
                    // becomes 수량 1, 포장 1.
                    if (orderQuantity > 0)
                    {
                        product_dt.Rows[dr_index]["포장"] = orderPackCount + 1;
                        product_dt.Rows[dr_index]["수량"] = orderQuantity - 1;
                        productGridView.CurrentRow = productGridView.Rows[dr_index];
                        pack_ok = false;

                        // The first argument is 0 whenever a product code and name are sent; 2
                        // sends only the barcode, and AddSerialNumber uses 1.
                        _mediaFoundationNet.AddProductList(0, product_dt.Rows[dr_index]["상품코드"].ToString()!, product_dt.Rows[dr_index]["상품명"].ToString()!, 1); // 제품 추가

                        break;
                    }
                }

                if (pack_ok)
                {
                    if (GlobalValue.Screen.USE_AUTO_POPUP_CLOSE)
                    {
                        messageBoxTimeout(string.Format("이미 포장이 완료된 상품입니다. ({0})", barcode), "포장", MessageBoxButtons.OK, Telerik.WinControls.RadMessageIcon.Exclamation);
                    }
                    else
                    {
                        RadMessageBox.Show(string.Format("이미 포장이 완료된 상품입니다. ({0})", barcode), "포장", MessageBoxButtons.OK, Telerik.WinControls.RadMessageIcon.Exclamation);
                    }
                    barcodeTBox.Focus();
                    return;
                }


                // With USE_FINISH_WHEN_CHECK_ALL on, the last needed scan ends the session after a
                // one-second pause that blocks the UI thread.
                if (GlobalValue.Recording.USE_FINISH_WHEN_CHECK_ALL && product_dt.Select("수량 <> 0").Length == 0)
                {
                    System.Threading.Thread.Sleep(1000);
                    finishPacking();
                    return;
                }

            }
            else //주문 리스트를 사용하지 않는 경우           
            {
                // An unmatched barcode becomes a new row with 수량 0 and 포장 1. It is named after the
                // barcode unless the catalogue has a suffix match.
                if (matches.Length == 0)
                {
                    DataRow dr = product_dt.NewRow();

                    dr["상품코드"] = "";
                    dr["상품바코드"] = barcode;
                    dr["상품명"] = barcode;
                    dr["수량"] = 0;
                    dr["포장"] = 1;

                    if (GlobalValue.Product.USE_PRODUCT_DB)
                    {
                        DataRow[] matches_product = product_list_dt.Select(string.Format("barcode LIKE '%{0}'", barcode));

                        if (matches_product.Length > 0)
                        {
                            dr["상품코드"] = matches_product[0]["code"];
                            dr["상품바코드"] = matches_product[0]["barcode"];
                            dr["상품명"] = matches_product[0]["name"];
                        }
                    }

                    product_dt.Rows.Add(dr);

                    productGridView.BestFitColumns(BestFitColumnMode.DisplayedCells);
                    // The new row is last in product_dt, so its grid row is made current.
                    productGridView.CurrentRow = productGridView.Rows[product_dt.Rows.Count - 1];

                    if (dr["상품코드"].ToString() != "")
                    {
                        _mediaFoundationNet.AddProductList(0, dr["상품코드"].ToString()!, dr["상품명"].ToString()!, 1); // 제품 추가
                    }
                    else
                    {
                        _mediaFoundationNet.AddProductList(2, dr["상품바코드"].ToString()!, "", 1); // 제품 추가
                    }                    
                }
                else
                {
                    // A known barcode raises 포장 on the first match only; 수량 stays at 0 in plain
                    // mode.
                    int dr_index = product_dt.Rows.IndexOf(matches[0]);
                    int matchesPackCount = Convert.ToInt32(matches[0]["포장"]); //기존포장수량
                    product_dt.Rows[dr_index]["포장"] = matchesPackCount + 1;
                    productGridView.CurrentRow = productGridView.Rows[dr_index];

                    // Rows with a catalogue code are reported by code and name, others by barcode
                    // alone.
                    if (product_dt.Rows[dr_index]["상품코드"].ToString() != "")
                    {
                        _mediaFoundationNet.AddProductList(0, product_dt.Rows[dr_index]["상품코드"].ToString()!, product_dt.Rows[dr_index]["상품명"].ToString()!, 1); // 제품 추가
                    }
                    else
                    {
                        _mediaFoundationNet.AddProductList(2, product_dt.Rows[dr_index]["상품바코드"].ToString()!, "", 1); // 제품 추가
                    }                    
                }
            }

            barcodeTBox.Focus();
        }

        /// <summary>
        /// Runs the action for one of the four command barcodes and returns true. Any other text
        /// returns false and is treated as a product.
        /// </summary>
        private bool BarcodeAction(string barcode)
        {
            log.Debug(string.Format("BARCODE : {0}", barcode));

            bool result = true;
            switch (barcode)
            {
                case "2016090600001": //전체 포장완료
                    PackAll();
                    break;
                case "2016090600002": //전체 취소
                    UnpackAll();
                    break;
                case "2016090600005": //개별완료
                    finishPacking();
                    break;
                case "2016090600006": //개별 취소
                    cancelPacking();
                    break;
                default:
                    result = false;
                    break;
            }

            return result;
        }

        /// <summary>
        /// Plays an embedded wav by manifest name, such as IxnoRia.Sound.packing_start.wav.
        /// SoundPlayer.Play returns at once, so the previous player is stopped and disposed first.
        /// </summary>
        private void PlayWav(string soundResource)
        {
            log.Debug(string.Format("PlayWav : {0}",soundResource));
            System.IO.Stream soundStream = assembly.GetManifestResourceStream(soundResource);
            if (soundPlayer != null)
            {
                // Stop playing sound, if already playing.
                soundPlayer.Stop();
                soundPlayer.Dispose();
                soundPlayer = null;
            }
            //재생 시작
            soundPlayer = new SoundPlayer(soundStream);
            soundPlayer.Play();
        }

        #region 레코딩 & 포장 완료
        /// <summary>
        /// Starts writing SAVE_PATH\&lt;number&gt;.mp4 when the camera is ready. An older file with
        /// the same name is deleted first.
        /// </summary>
        private void StartRecording(string tracking_number)
        {
            if (camera_success)
            {
                // The number is checked again here because this method builds a file path from it.
                if (!IsPlainFileName(tracking_number))
                {
                    log.Error(string.Format("송장번호를 파일명으로 사용할 수 없습니다. ({0})", tracking_number));
                    return;
                }

                // Raised before recording starts, even on a re-record, so finishPacking's
                // percentage includes this session.
                recording_count++; //카운트 추가

                // mp4_file_name is kept for finishPacking, which reads the size and duration from
                // it.
                mp4_file_name = string.Format("{0}.mp4", tracking_number);
                string full_file_path = string.Format(@"{0}\{1}", GlobalValue.Recording.SAVE_PATH, mp4_file_name);

                FileInfo fi = new FileInfo(full_file_path);
                if (fi.Exists)
                {
                    log.Debug("파일 있음");
                    fi.Delete();
                }


                if (GlobalValue.Recording.USE_AUTO_STOP)
                {
                    log.Debug("레코딩 타이머 시작");

                    // Starts the auto-stop countdown together with the recording; StopRecording
                    // stops it.
                    this.recording_timer!.Start();
                }                

                // The page icon marks an active recording; StopRecording removes it.
                cameraPageViewPage.Image = Resources.recording_33x20;
                _mediaFoundationNet.StartRecording(tracking_number, full_file_path);

            }
        }

        /// <summary>
        /// Abandons the current session: stops recording, deletes this number's 포장 rows and its
        /// video file, and clears the form. With no recording running it only moves focus.
        /// recording_count is not lowered here.
        /// </summary>
        private void cancelPacking()
        {
            if (!camera_success || !_mediaFoundationNet.IsRecording)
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

            statusText.Image = Resources.warning_20x20;
            statusText.Text = string.Format("송장번호 ({0}) 포장이 취소 되었습니다.", trackingNumberTBox.Text);

            //레코드 삭제 (포장)
            string sqlReturn = string.Format("SELECT * FROM packing_record WHERE customer_id='{0}' AND tracking_number = '{1}' AND type = '포장' ORDER BY seq DESC LIMIT 1", GlobalValue.Customer.ID, SqlText(trackingNumberTBox.Text));

            // The latest 포장 row is read only to see whether one exists; the DELETE then removes
            // every 포장 row for this customer and number.
            if (GlobalValue.Database.USE_SQLITE_DB)
            {
                SQLite conn = new SQLite(GlobalValue.Database.SQLITE_CONNTECTION_STRING);
                DataTable dt = conn.QueryEx(sqlReturn);
                if (dt.Rows.Count > 0)
                {
                    sqlReturn = string.Format("DELETE FROM packing_record WHERE customer_id = '{0}' AND tracking_number = '{1}' AND type = '포장'", GlobalValue.Customer.ID, SqlText(trackingNumberTBox.Text));
                    conn.NonQueryEx(sqlReturn);                    
                }                
            }
            else
            {
                MySQL conn = new MySQL(GlobalValue.Database.DATA_CONNECTION_STRING);
                DataTable dt = conn.QueryEx(sqlReturn);
                if (dt.Rows.Count > 0)
                {
                    sqlReturn = string.Format("DELETE FROM packing_record WHERE customer_id = '{0}' AND tracking_number = '{1}' AND type = '포장'", GlobalValue.Customer.ID, SqlText(trackingNumberTBox.Text));
                    conn.NonQueryEx(sqlReturn);                    
                }                
            }

            //동영상파일 삭제 (포장)
            string mp4_file = string.Format(@"{0}\{1}.mp4", GlobalValue.Recording.SAVE_PATH, trackingNumberTBox.Text);
            // The number is checked before a path is built from it, so a number that is not a
            // plain file name deletes nothing.
            if (IsPlainFileName(trackingNumberTBox.Text) && File.Exists(mp4_file))
            {
                File.Delete(mp4_file);
            }

            trackingNumberTBox.Text = "";
            customerTBox.Text = "";
            phone1TBox.Text = "";
            phone2TBox.Text = "";
            addressTBox.Text = "";
            commentTBox.Text = "";

            // Empties the order grid so the next searchOrder starts from no rows.
            product_dt.Rows.Clear();           
            serialTextBox.Text = "";
            serialCheckedDropDownList.Items.Clear();

            trackingNumberTBox.Focus();
        }

        /// <summary>
        /// Stops the auto-stop timer, then the recorder if it is running, and clears the recording
        /// icon. finishPacking and cancelPacking both call it.
        /// </summary>
        private void StopRecording()
        {
            if (GlobalValue.Recording.USE_AUTO_STOP)
            {
                log.Debug("레코딩 타이머 종료");

                this.recording_timer!.Stop();
            }

            if (camera_success && _mediaFoundationNet.IsRecording)
            {                
                _mediaFoundationNet.StopRecording();                
            }

            cameraPageViewPage.Image = null;
        }

        /// <summary>
        /// Completes the session. It stops recording and updates the usage bar, then writes the
        /// file name, time, size, duration, URL and serials into packing_record. When inspection
        /// with WMS is on, it sends the result to the plugin. It queues the file for sync and
        /// clears the form for the next number.
        /// </summary>
        private void finishPacking()
        {
            if (!camera_success || !_mediaFoundationNet.IsRecording)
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

            bool warning_count = false;
            bool error_count = false;

            int MaxPackingCount = Convert.ToInt32(GlobalValue.Recording.MAX_PACKING_COUNT);
            // Values at or above 100 are capped, unlike in PackingCount: 11 of 10 gives 110, which
            // is shown as 100 with the error icon while the text still reads (11/10).
            int recordingPercentage = Convert.ToInt32((double)recording_count / MaxPackingCount * 100); //using the percentage formula

            if (recordingPercentage >= 90 && recordingPercentage < 100)
            {
                warning_count = true;
            }
            else if (recordingPercentage >= 100)
            {
                recordingPercentage = 100;
                error_count = true;
            }

            string usedCountText = string.Format("{0}% 사용중 ({1}/{2})", recordingPercentage, recording_count, MaxPackingCount);
            SetUsedCountSize(warning_count, error_count, usedCountText, recordingPercentage);

            statusText.Image = Resources.approval_20x20;
            statusText.Text = string.Format("송장번호 ({0}) 포장이 완료 되었습니다.", trackingNumberTBox.Text);

            // Size and duration are read after StopRecording; a missing file gives 0 and 00:00:00.
            int media_size = MediaSize(mp4_file_name);
            string media_length = MediaDuration(mp4_file_name);

            string sqlPacking = string.Format("SELECT * FROM packing_record WHERE customer_id='{0}' AND tracking_number = '{1}' AND type = '포장' ORDER BY seq DESC LIMIT 1", GlobalValue.Customer.ID, SqlText(trackingNumberTBox.Text));
            // All serial texts joined with commas, such as A1,B2; the result is empty when none
            // were added.
            string serials = string.Join(",",serialCheckedDropDownList.Items.Cast<RadListDataItem>().Select(i => i.Text));
            log.Debug("SERIAL : " + serials);
            string video_url = "";

            if(GlobalValue.VideoServer.USE)
            {
                // A link built from the tracking number when the video server is on; otherwise an
                // empty URL is stored.
                video_url = GlobalValue.VideoServer.URL + "/video?tracking=" + trackingNumberTBox.Text;

            }

            if (GlobalValue.Database.USE_SQLITE_DB)
            {
                SQLite conn = new SQLite(GlobalValue.Database.SQLITE_CONNTECTION_STRING);
                DataTable dt = conn.QueryEx(sqlPacking);
                // The update needs an existing 포장 row, and it applies to every row for this
                // customer and number.
                if (dt.Rows.Count > 0)
                {
                    int seq = Convert.ToInt32(dt.Rows[0]["seq"]);                    
                    sqlPacking = string.Format("UPDATE packing_record SET file_name = '{0}',record_time = datetime('now','localtime'),file_size = {1},file_duration='{2}',user_url= '{3}',serial = '{4}' WHERE customer_id = '{5}' AND tracking_number = '{6}'", SqlText(mp4_file_name), media_size, SqlText(media_length), 
                        SqlText(video_url),
                        SqlText(serials),
                        GlobalValue.Customer.ID, SqlText(trackingNumberTBox.Text));
                    conn.NonQueryEx(sqlPacking);
                }
            } else
            {
                MySQL conn = new MySQL(GlobalValue.Database.DATA_CONNECTION_STRING);
                DataTable dt = conn.QueryEx(sqlPacking);
                if (dt.Rows.Count > 0)
                {
                    int seq = Convert.ToInt32(dt.Rows[0]["seq"]);
                    sqlPacking = string.Format("UPDATE packing_record SET file_name = '{0}', record_time = NOW(),file_size = {1},file_duration='{2}',user_url= '{3}',serial = '{4}' WHERE customer_id = '{5}' AND tracking_number = '{6}'", SqlText(mp4_file_name), media_size, SqlText(media_length), 
                        SqlText(video_url),
                        SqlText(serials),
                        GlobalValue.Customer.ID, SqlText(trackingNumberTBox.Text));
                    conn.NonQueryEx(sqlPacking);
                }                
            }

            //WMS 에 업데이트 처리  //주문기록이 존재할 경우만 처리
            if (GlobalValue.WMS.USE && GlobalValue.WMS.ENABLE && checkOrderToggleSwitch.Value)
            {
                // The switch cannot change during recording, so this branch matches the search
                // that set wms_orders.
                log.Debug("레코딩 WMS 업데이트");

                Updates updates = new Updates()
                {
                    Type = "포장",
                    Serial = serials,
                    TrackingNumber = trackingNumberTBox.Text,
                    OrderNumber = wms_orders!.OrderNumber,
                    ConfirmNumber = wms_orders.ConfirmNumber,
                    Market = wms_orders.Market,
                    Carrier = wms_orders!.Carrier
                };

                Customer customer = new Customer();
                {
                    customer.Name = wms_orders.Customer!.Name;
                    customer.Address = wms_orders.Customer!.Address;
                    customer.Phone = wms_orders.Customer!.Phone;
                    customer.Memo = wms_orders.Customer!.Memo;
                }

                Video video = new Video();
                {
                    video.RecordingTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    video.File = (string)mp4_file_name!;
                    video.Size = media_size;
                    video.Length = media_length;
                    video.Url = video_url;
                }

                updates.customer = customer;
                updates.video = video;

                // Updates is serialized with property names as declared, so customer and video
                // appear in lower case beside the capitalised fields.
                string jsonPost = JsonConvert.SerializeObject(updates, Formatting.Indented);
                TaskResult result = this.Update(jsonPost);

                if (!result.Success) {                    
                    RadMessageBox.Show(result.Message, "", MessageBoxButtons.OK, Telerik.WinControls.RadMessageIcon.Exclamation);
                }

                // Cleared so the next session starts without an order.
                wms_orders = null;
            }            

            if (GlobalValue.Recording.USE_VIDEO_SYNC)
            {
                // Queued after the database update; FileSync's events then show the compressor
                // icon.
                this._fileSync.Add(mp4_file_name);
            }
            

            #region 초기화
            trackingNumberTBox.Text = "";
            customerTBox.Text = "";
            phone1TBox.Text = "";
            phone2TBox.Text = "";
            addressTBox.Text = "";
            commentTBox.Text = "";

            // Empties the order grid for the next tracking number.
            product_dt.Clear();
            serialTextBox.Text = "";
            serialCheckedDropDownList.Items.Clear();
            #endregion            

            trackingNumberTBox.Focus();
        }

        /// <summary>
        /// Updates the usage bar and the warning and error icons, marshalling to the UI thread when
        /// needed. The callers choose the flags: warning for 90–99%, error for 100% or more.
        /// </summary>
        private void SetUsedCountSize(bool warning, bool error, string text, int usedSizePercent)
        {
            //실시간 저장시 표시 안됨
            if (GlobalValue.Database.USE_LOCAL_DB || GlobalValue.Database.USE_SQLITE_DB) return;

            if (radStatusStrip1.InvokeRequired)
            {
                SetUsedStorageSizeCallBack fn = new SetUsedStorageSizeCallBack(SetUsedCountSize);
                this.Invoke(fn, new object[] { warning, error, text, usedSizePercent });
            }
            else
            {
                // Value1 receives the percentage directly, and the text carries the count, such as
                // 95% 사용중 (95/100).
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

        void cancelButton_Click(object sender, EventArgs e)
        {
            cancelPacking();
        }

        void finishButton_Click(object sender, EventArgs e)
        {
            finishPacking();
        }
        #endregion

        #region --> 전체 포장 & 전체 취소
        /// <summary>
        /// Acts on the current grid row only. A row at 수량 3, 포장 1 becomes 0 and 4, and the recorder
        /// gets one AddProductList call with quantity 3. In plain mode the method only moves focus.
        /// </summary>
        private void PackAll()
        {
            if (!camera_success || !_mediaFoundationNet.IsRecording)
            {
                trackingNumberTBox.Focus();
                return;
            }

            if (product_dt.Rows.Count == 0)
            {
                barcodeTBox.Focus();
                return;
            }

            if ((GlobalValue.WMS.ENABLE && GlobalValue.WMS.USE && checkOrderToggleSwitch.Value) ||
                (GlobalValue.Recording.USE_ORDER_DB && checkOrderToggleSwitch.Value))
            {
                // The grid row is mapped back to its product_dt row through its DataRowView.
                DataRowView drv = (DataRowView)productGridView.CurrentRow.DataBoundItem;
                int dr_index = product_dt.Rows.IndexOf(drv.Row);

                int orderQuantity = Convert.ToInt32(product_dt.Rows[dr_index]["수량"]); //주문수량
                int orderPackCount = Convert.ToInt32(product_dt.Rows[dr_index]["포장"]); //기존포장수량

                product_dt.Rows[dr_index]["수량"] = 0;
                product_dt.Rows[dr_index]["포장"] = orderPackCount + orderQuantity;

                _mediaFoundationNet.AddProductList(0, product_dt.Rows[dr_index]["상품코드"].ToString()!, product_dt.Rows[dr_index]["상품명"].ToString()!, orderQuantity); // 제품 추가                
            }

            barcodeTBox.Focus();
        }

        void packAllButton_Click(object sender, EventArgs e)
        {
            PackAll();
        }

        /// <summary>
        /// Reverses the current grid row. In inspection mode all packed units go back to 수량, so 수량
        /// 0, 포장 4 becomes 4 and 0. In plain mode the recorder is told and the row is removed.
        /// </summary>
        private void UnpackAll()
        {
            if (!camera_success || !_mediaFoundationNet.IsRecording)
            {
                trackingNumberTBox.Focus();
                return;
            }

            if (product_dt.Rows.Count == 0)
            {
                barcodeTBox.Focus();
                return;
            }

            if ((GlobalValue.WMS.ENABLE && GlobalValue.WMS.USE && checkOrderToggleSwitch.Value) ||
                (GlobalValue.Recording.USE_ORDER_DB && checkOrderToggleSwitch.Value))
            {
                DataRowView drv = (DataRowView)productGridView.CurrentRow.DataBoundItem;
                int dr_index = product_dt.Rows.IndexOf(drv.Row);

                int orderPackCount = Convert.ToInt32(product_dt.Rows[dr_index]["포장"]); //기존포장수량
                int orderQuantity = Convert.ToInt32(product_dt.Rows[dr_index]["수량"]); //기존 수량

                product_dt.Rows[dr_index]["수량"] = orderQuantity + orderPackCount;
                product_dt.Rows[dr_index]["포장"] = 0;
                _mediaFoundationNet.RemoveProductList(0, product_dt.Rows[dr_index]["상품코드"].ToString()!, product_dt.Rows[dr_index]["상품명"].ToString()!, 0); // 제품 삭제
            }
            else //제품 목록이 없을 경우
            {
                DataRowView drv = (DataRowView)productGridView.CurrentRow.DataBoundItem;
                int dr_index = product_dt.Rows.IndexOf(drv.Row);
                _mediaFoundationNet.RemoveProductList(0, product_dt.Rows[dr_index]["상품코드"].ToString()!, product_dt.Rows[dr_index]["상품명"].ToString()!, 0); // 제품 삭제
                // Delete marks the row deleted in product_dt, which removes it from the bound
                // grid.
                product_dt.Rows[dr_index].Delete();
            }

            barcodeTBox.Focus();
        }

        void unpackAllButton_Click(object sender, EventArgs e)
        {
            UnpackAll();
        }

        // 버튼의 단축키 (KeyPreview) : 전체 포장 (F7), 전체 취소 (F8), 포장 완료 (F9), 포장 취소 (F10)
        void PackingRecordForm_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.F7: PackAll(); break;
                case Keys.F8: UnpackAll(); break;
                case Keys.F9: finishPacking(); break;
                case Keys.F10: cancelPacking(); break;
                // Other keys return without setting Handled, so they reach the focused control.
                default: return;
            }
            // Marks the function key as used so the focused control does not also act on it.
            e.Handled = true;
        }
        #endregion

        #region 폼 종료
        /// <summary>
        /// Closing goes ahead only when nothing is recording or syncing. If the main window is
        /// closing, the close is cancelled silently; otherwise the user is asked. Answering Yes
        /// finishes the session but still cancels, so a second close is needed.
        /// </summary>
        void PackingRecordForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.MdiFormClosing) //메인폼 종류시
            {
                if (_mediaFoundationNet.IsRecording || _fileSync.IsThreading)
                {
                    log.Debug("MainForm Closing 시도 (촬영중) : 취소");
                    e.Cancel = true;
                    return;
                }
            }

            if (_mediaFoundationNet.IsRecording)
            {
                if (RadMessageBox.Show("현재 동영상 촬영중입니다. 종료하시겠습니까?", "촬영중", MessageBoxButtons.YesNo, Telerik.WinControls.RadMessageIcon.Question) == DialogResult.Yes)
                {
                    finishPacking();
                    e.Cancel = true;
                    return;
                }

                e.Cancel = true;
                return;
            }

            if (_fileSync.IsThreading)
            {
                // The count shown is _fileSync.Count plus one.
                RadMessageBox.Show(string.Format("아직 처리중인 동영상 파일이 {0}개 있습니다. 완료 후, 종료하시기 바랍니다.", _fileSync.Count + 1), "", MessageBoxButtons.OK, Telerik.WinControls.RadMessageIcon.Info);
                e.Cancel = true;
                return;
            }

            // Reached only when the close goes ahead; the recorder is disposed and the WMS plugin
            // unloaded.
            _mediaFoundationNet.Dispose();

            if(wms_manager!=null)
            {
                wms_manager.Unload();

            }
        }
        #endregion

        #region --> 도움말 버튼
        /// <summary>
        /// Opens the help page for this screen with the system's default handler.
        /// </summary>
        void helpButtonElement_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("https://help.example/guide/12");
        }
        #endregion

        #region --> 데스크탑 알림
        /// <summary>
        /// The alert shows the recording icon and the tracking number for the whole session.
        /// </summary>
        private void ShowDesktopAlert(string trackingNumber)
        {
            radDesktopAlert.ContentImage = Resources.recording_33x20;
            radDesktopAlert.ContentText = string.Format("  송장번호 : {0}", trackingNumber);
            radDesktopAlert.Show();

            
        }

        /// <summary>
        /// Hides the session alert when finishPacking or cancelPacking ends the session.
        /// </summary>
        private void CloseDesktopAlert()
        {
            radDesktopAlert.Hide();
        }
        #endregion

        #region --> 시리얼 넘버
        void serialTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter in the serial box adds the typed serial.
            if (e.KeyChar == 13)
            {
                AddSerialNumber(serialTextBox.Text);
            }
        }

        void serialBtn_Click(object sender, EventArgs e)
        {
            AddSerialNumber(serialTextBox.Text);
        }

        /// <summary>
        /// Adds a serial during a recording. A text already in the list is refused; otherwise it is
        /// added checked and reported to the recorder with type 1. Outside a recording the box is
        /// cleared and focus returns to the tracking-number box.
        /// </summary>
        private void AddSerialNumber(string serialNumber)
        {
            if (!_mediaFoundationNet.IsRecording)
            {
                serialTextBox.Clear();
                trackingNumberTBox.Focus();
                return;
            }

            if (serialCheckedDropDownList.Items.IndexOf(serialNumber) >= 0)
            {
                if (GlobalValue.Screen.USE_AUTO_POPUP_CLOSE)
                {
                    messageBoxTimeout(string.Format("이미 등록된 시리얼 번호입니다. ({0})",serialNumber), "포장", MessageBoxButtons.OK, Telerik.WinControls.RadMessageIcon.Exclamation);
                }
                else
                {
                    RadMessageBox.Show(string.Format("이미 등록된 시리얼 번호입니다. ({0})", serialNumber), "포장", MessageBoxButtons.OK, Telerik.WinControls.RadMessageIcon.Exclamation);
                }
                
                serialTextBox.Clear();
                barcodeTBox.Focus();
                return;
            }

            RadCheckedListDataItem item = new RadCheckedListDataItem();
            item.Text = serialNumber;
            item.Checked = true;
            
            serialCheckedDropDownList.Items.Add(item);

            _mediaFoundationNet.AddProductList(1, serialNumber, "", 1); // 제품 추가

            serialTextBox.Clear();
            barcodeTBox.Focus();
        }

        /// <summary>
        /// Removes every serial from the recorder first and then clears the list, because the loop
        /// reads the items.
        /// </summary>
        void deleteSerialButton_Click(object sender, EventArgs e)
        {
            foreach(RadCheckedListDataItem item in this.serialCheckedDropDownList.Items)
            {
                _mediaFoundationNet.RemoveProductList(1, item.Text, "", 1); // 제품 삭제
            }

            this.serialCheckedDropDownList.Items.Clear();
        }

        /// <summary>
        /// Unchecking a serial removes it. The removal runs from a 10 ms timer so the list is not
        /// changed inside its own check-changed event; the recorder is told at once.
        /// </summary>
        void serialCheckedDropDownList_ItemCheckedChanged(object sender, RadCheckedListDataItemEventArgs e)
        {
            if(e.Item.Checked == false)
            {
                System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
                timer.Interval = 10;
                timer.Tick += (s, args) =>
                {
                    this.serialCheckedDropDownList.Items.Remove(e.Item);
                    timer.Stop();
                };
                timer.Start();

                _mediaFoundationNet.RemoveProductList(1, e.Item.Text, "", 1); // 제품 삭제
            }
        }

        /// <summary>
        /// Shows the serial tokens in larger bold text.
        /// </summary>
        void serialCheckedDropDownList_TextBlockFormatting(object sender, TextBlockFormattingEventArgs e)
        {
            if (e.TextBlock is TokenizedTextBlockElement)
            {
                (e.TextBlock as TokenizedTextBlockElement).Font = new Font("맑은 고딕", 14f, FontStyle.Bold);
            }
        }
        #endregion

        #region --> RadMessageBox 에 TimeOut 기능 추가
        /// <summary>
        /// Shows a RadMessageBox that closes itself. A one-second timer started before the blocking
        /// Show updates the first button's caption, and after AUTO_POPUP_CLOSE_TIME ticks it closes
        /// the box with OK. Once Show returns, the timer is stopped and disposed, whether the user
        /// or the timer closed the box.
        /// </summary>
        private DialogResult messageBoxTimeout(string message, string title,
                       MessageBoxButtons messageBoxButtons, RadMessageIcon radMessageIcon)
        {
            messagebox_timer = new System.Windows.Forms.Timer();
            messagebox_count = 0;
            messagebox_timer.Interval = messagebox_internal;
            messagebox_timer.Tick += new EventHandler(messageboxTimer_tick);
            messagebox_timer.Start();
            DialogResult result = RadMessageBox.Show(message, title, messageBoxButtons, radMessageIcon);
            log.Debug("DialogResult : " + result.ToString());
            messagebox_timer.Stop();
            messagebox_timer.Dispose();

            return result;
        }

        /// <summary>
        /// Example with AUTO_POPUP_CLOSE_TIME 5 and a button reading OK: tick 1 saves OK and shows
        /// OK (4), tick 4 shows OK (1), and tick 5 shows OK (0) and closes. The result is OK even
        /// for an OK/Cancel box, which is why an unanswered auto-stop prompt finishes the
        /// recording.
        /// </summary>
        private void messageboxTimer_tick(object? sender, EventArgs e)
        {

            if (messagebox_count == 0)
            {
                // Finds the button by the control name radButton1 inside the shared RadMessageBox
                // instance.
                messagebox_button_text = RadMessageBox.Instance.Controls["radButton1"].Text;
            }
            messagebox_count = messagebox_count + 1;
            RadMessageBox.Instance.Controls["radButton1"].Text = string.Format("{0} ({1})", messagebox_button_text, GlobalValue.Screen.AUTO_POPUP_CLOSE_TIME - messagebox_count);

            if (messagebox_count >= GlobalValue.Screen.AUTO_POPUP_CLOSE_TIME)
            {
                messagebox_timer!.Stop();
                RadMessageBox.Instance.DialogResult = DialogResult.OK;
                RadMessageBox.Instance.Close();
            }
        }
        #endregion

        /// <summary>
        /// Blocks changes to inspection mode during recording, so finishPacking sees the same mode
        /// as searchOrder. Before Shown, or when idle, the change goes through.
        /// </summary>
        private void checkOrderToggleSwitch_ValueChanging(object sender, ValueChangingEventArgs e)
        {
            if (!_form_shown) return;

            if (!_mediaFoundationNet.IsRecording)
            {
                trackingNumberTBox.Focus();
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

        #region --> 동영상 크기 & 동영상 길이
        /// <summary>
        /// Size in kilobytes, rounded up: 1,500 bytes gives 2, and a missing file gives 0.
        /// </summary>
        private int MediaSize(string file)
        {
            int file_size = 0;
            string path = string.Format(@"{0}\{1}", GlobalValue.Recording.SAVE_PATH, file);
            if (File.Exists(path))
            {
                file_size = Convert.ToInt32(Math.Ceiling(new FileInfo(path).Length / 1024.0));
            }

            return file_size;
        }

        /// <summary>
        /// Formats the media duration that the Windows shell reports as HH:MM:SS, or returns
        /// 00:00:00 for a missing file.
        /// </summary>
        private string MediaDuration(string file)
        {
            string file_length = "00:00:00";
            string path = string.Format(@"{0}\{1}", GlobalValue.Recording.SAVE_PATH, file);
            if (File.Exists(path))
            {
                double value;
                // A value that does not parse leaves value at 0, which formats as 00:00:00.
                double.TryParse(Microsoft.WindowsAPICodePack.Shell.ShellFile.FromFilePath(path).Properties.System.Media.Duration.Value.ToString(), out value);
                // Multiplying by 0.0001 and dividing by 1000 gives whole seconds, which
                // iDurationMs holds: 1,250,000,000 becomes 125, split into 0 h, 2 min and 5 s,
                // giving 00:02:05. Hours wrap at 24.
                int iDurationMs = Convert.ToInt32(Math.Truncate(value * 0.0001d / 1000));
                int seconds = iDurationMs % 60;
                int minutes = (iDurationMs / 60) % 60;
                int hours = ((iDurationMs / 60) / 60) % 24;
                file_length = string.Format("{0:D2}:{1:D2}:{2:D2}", hours, minutes, seconds);
            }

            return file_length;
        }
        #endregion

        /// <summary>
        /// The null check covers size changes raised while InitializeComponent runs, before
        /// InitializeCamera creates the recorder. Each later resize passes the new panel size to
        /// the preview.
        /// </summary>
        private void previewPanel_SizeChanged(object sender, EventArgs e)
        {
            if (this._mediaFoundationNet != null)
            {
                this._mediaFoundationNet.UpdatePreviewSize(previewPanel.Width, previewPanel.Height);
            }
        }

        #region --> WMS
        /// <summary>
        /// Asks the plugin whether the Edge browser is available and, when it is not, runs
        /// IxnoRiaEdge.exe from the application folder. At most two checks and two launches happen.
        /// </summary>
        private TaskResult InitializeEdgeBrowser()
        {
            TaskResult _result = new TaskResult();
            int retryCount = 2;
            try
            {
                // Each failed check starts IxnoRiaEdge.exe and blocks until it exits before
                // checking again. The result returned is the last check's result. Any exception
                // turns into a failure carrying its message.
                for (int i = 0; i < retryCount; i++)
                {
                    (var result, var message) = wms_manager!.Execute("CheckEdgeBrowser", null);  

                    _result.Success = result;
                    _result.Message = message;

                    if (_result.Success) break;

                    log.Debug(string.Format("InitializeEdgeBrowser : {0}({1})", _result.Success, _result.Message));

                    System.Diagnostics.Process p = new System.Diagnostics.Process();
                    string AppPath = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
                    log.Debug(AppPath + "\\IxnoRiaEdge.exe");
                    p.StartInfo.FileName = AppPath + "\\IxnoRiaEdge.exe";

                    p.StartInfo.UseShellExecute = true;
                    p.Start();
                    // WaitForExit blocks the UI thread until the helper exits.
                    p.WaitForExit();
                }     
                
            }
            catch(Exception ex)
            {
                _result.Success = false;
                _result.Message = ex.Message;
            }

            log.Debug(string.Format("InitializeEdgeBrowser 결과 : 성공{0}({1})", _result.Success, _result.Message));
            return _result;
        }

        /// <summary>
        /// Returns the plugin's raw OrderList message, which searchOrder parses as Orders JSON; the
        /// boolean result is not used here.
        /// </summary>
        private string? OrderList(string trackingNumber)
        {
            (var result, var message) = wms_manager!.Execute("OrderList", GlobalValue.WMS.ID, trackingNumber); // WMS

            log.Debug(message!);

            return message;
        }
        /// <summary>
        /// Wraps the plugin's Update outcome for finishPacking, which shows the message only when
        /// Success is false.
        /// </summary>
        private TaskResult Update(string updateJson)
        {            
            (var result, var message) = wms_manager!.Execute("Update", updateJson); // WMS

            log.Debug(message!);

            return new TaskResult()
            {
                Success = result,
                Message = message!
            };
        }
        #endregion


        #region --> 반환 클래스
        /// <summary>
        /// Outcome of a plugin step. Success starts true, so InitializeEdgeBrowser sets it only
        /// from actual checks or an exception.
        /// </summary>
        public class TaskResult
        {
            public bool Success { get; set; } = true;
            public string Message { get; set; } = "";
        }
        #endregion

        #region --> WMS 데이터 클래스
        /// <summary>
        /// Payload sent to the plugin's Update after a finished session, holding the order keys,
        /// the serials, the customer and the video details.
        /// </summary>
        public class Updates
        {
            public Customer? customer { get; set; }
            public Video? video { get; set; }
            public string Type { get; set; } = "";
            public string OrderNumber { get; set; } = "";
            public string ConfirmNumber { get; set; } = "";
            public string Market { get; set; } = "";
            public string Carrier { get; set; } = "";
            public string TrackingNumber { get; set; } = "";
            public string Serial { get; set; } = "";
        }

        /// <summary>
        /// Size is in kilobytes from MediaSize, and Length is HH:MM:SS from MediaDuration.
        /// </summary>
        public class Video
        {
            public int Size { get; set; }
            public string RecordingTime { get; set; } = "";
            public string File { get; set; } = "";
            public string Length { get; set; } = "";
            public string Url { get; set; } = "";
        }

        /// <summary>
        /// Shape the plugin's OrderList JSON is read into; searchOrder uses Success, Message,
        /// Customer, Product, OrderNumber and Carrier.
        /// </summary>
        public class Orders
        {
            public Customer? Customer { get; set; }
            public List<Products>? Product { get; set; }
            public bool Success { get; set; } = true;
            public string Message { get; set; } = "";
            public string OrderTime { get; set; } = "";
            public string OrderNumber { get; set; } = "";
            public string ConfirmNumber { get; set; } = "";
            public string Market { get; set; } = "";
            public string Carrier { get; set; } = "";
            public string TrackingNumber { get; set; } = "";
        }

        /// <summary>
        /// Used both when reading orders and when sending updates.
        /// </summary>
        public class Customer
        {
            public string Name { get; set; } = "";
            public string Phone { get; set; } = "";
            public string Address { get; set; } = "";
            public string Memo { get; set; } = "";
        }

        /// <summary>
        /// Quantity fills 수량, Code, Barcode and Name fill the other columns, and Option is only
        /// logged.
        /// </summary>
        public class Products
        {
            public int Quantity { get; set; }
            public string OrderNumber { get; set; } = "";
            public string Code { get; set; } = "";
            public string Number { get; set; } = "";
            public string Barcode { get; set; } = "";
            public string Name { get; set; } = "";
            public string Option { get; set; } = "";
        }
        #endregion

        /// <summary>
        /// Delegates used with Invoke to rerun the input and status methods on the UI thread.
        /// </summary>
        private delegate void InputBarcodeCallBack(string barcode);
        private delegate void InputTrackingNumberCallBack(string barcode);
        private delegate void SetUsedStorageSizeCallBack(bool warning, bool error, string text, int usedSizePercent);
    }
}
