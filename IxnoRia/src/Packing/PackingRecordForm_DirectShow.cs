/*
 * Runs a packing station that records one camera video with audio per scanned tracking number
 * while the operator scans the products going into the box. A tracking number enters through
 * searchOrder. It checks the recording quota and any existing 반품 or 포장 rows, loads the order lines
 * from a WMS plugin or the sales_record table into product_dt, inserts or resets a packing_record
 * row and starts the capture. Product scans then go through packProduct, which moves counts from
 * the 수량 column (still to pack) to the 포장 column (packed), and each change is pushed to the video
 * overlay. finishPacking or cancelPacking stops the capture, then either stamps the database row
 * and hands the tracking number to the compressor, or deletes the row and the AVI file. The state
 * these paths share is previewCapture.isRecording, product_dt, recording_count, wms_orders and the
 * tracking number text box, whose text is read again at finish and cancel.
 */
using Newtonsoft.Json;
using IxnoRia.Camera;
using IxnoRia.Common;
using IxnoRia.DataBase;
using IxnoRia.GlobalValues;
using IxnoRia.Properties;
using IxnoRia.RayMySQL;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Media;
using System.Reflection;
using System.Runtime.Remoting.Contexts;
using System.Threading;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.Localization;
using Telerik.WinControls.UI;
using Telerik.WinControls.UI.Localization;

namespace IxnoRia.Packing {
    public partial class PackingRecordForm_DirectShow : RadForm {

        /// <summary>
        /// One logger for the class; the constructor sets its level from
        /// GlobalValue.Logging.LOG_LEVEL, so the level applies to every instance of this form.
        /// </summary>
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Control barcodes. When a scan in the product box equals one of these, BarcodeAction runs
        /// the matching action instead of treating it as a product. searchOrder discards them when
        /// they arrive as a tracking number.
        /// </summary>
        private const string _BARCODE_PACK_ALL_ = "2016090600001";
        private const string _BARCODE_UNPACK_ALL_ = "2016090600002";
        private const string _BARCODE_FINISH_ = "2016090600005";
        private const string _BARCODE_CANCEL_ = "2016090600006";

        /// <summary>
        /// Receives the tracking number of each finished recording. Its start and finish events
        /// toggle a status label, and its IsThreading flag blocks the form from closing.
        /// </summary>
        private Compressor compressor = null;
        private PreviewCapture_smarttee previewCapture = null;
        private DataTable product_dt = null;
        private DataTable product_list_dt = null;
        /// <summary>
        /// Becomes true only when all four device, codec and resolution checks in InitializeCamera
        /// pass. Load, Shown and every recording action test it before touching the capture.
        /// </summary>
        private bool camera_success = false;
        private bool camera_success_video = false;
        private bool camera_success_audio = false;
        private bool camera_success_codec = false;
        private bool camera_success_resolution = false;
        /// <summary>
        /// Both names are rebuilt from the tracking number in StartRecording. The capture writes
        /// the .avi file, while finishPacking stores the .mp4 name in packing_record and in the WMS
        /// update.
        /// </summary>
        private string avi_file_name = "";
        private string mp4_file_name = "";
        /// <summary>
        /// Number of this month's packing_record rows for the customer. PackingCount loads it,
        /// StartRecording adds one per recording, and it is compared with MAX_PACKING_COUNT for the
        /// quota checks and the usage bar.
        /// </summary>
        private int recording_count = 0;
        /// <summary>
        /// Sounds play only when this and GlobalValue.Setting.VOICE_NOTIFICATION are both true.
        /// </summary>
        private bool SPEAKER_ON = true;
        /// <summary>
        /// Holds the last player so that PlayWav can stop and dispose it before starting the next
        /// sound.
        /// </summary>
        private SoundPlayer soundPlayer = null;
        /// <summary>
        /// Set in InitializeCustomComponent; PlayWav reads the embedded .wav resources from it.
        /// </summary>
        private Assembly assembly = null;
        /// <summary>
        /// The plugin wrapper is created by InitializeWMS. wms_run_type holds the plugin's "Type"
        /// property, and the value "WEB" makes Shown run InitializeEdgeBrowser.
        /// </summary>
        private WMSManager wms_manager = null;
        private string wms_dll_file = "";
        private string wms_run_type = "";
        /// <summary>
        /// Flips on each maximize request in OnSizeChanged, switching the form between docked-fill
        /// and normal sizing.
        /// </summary>
        private bool FORM_MAXIMIZED = false;

        /// <summary>
        /// messageBoxTimeout and messageboxTimer_tick share these fields. The count holds the
        /// elapsed ticks, the interval is 1000 ms per tick, and the button text keeps the original
        /// caption so the countdown can be appended to it.
        /// </summary>
        private System.Windows.Forms.Timer messagebox_timer = null;
        private int messagebox_count = 0;
        private int messagebox_internal = 1000;
        private string messagebox_button_text = "";

        /// <summary>
        /// Created only when USE_AUTO_STOP is set. Every Start and Stop call in this class is
        /// guarded by the same flag.
        /// </summary>
        private System.Windows.Forms.Timer recording_timer = null;

        /// <summary>
        /// The order that searchOrder deserializes from the plugin. It is kept through the
        /// recording so finishPacking can copy its order and customer fields into the WMS update,
        /// and then it is set back to null.
        /// </summary>
        private Orders wms_orders = null;

        private System.ComponentModel.IContainer components = null;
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
        private System.Windows.Forms.Panel viewPanel;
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
        private Telerik.WinControls.UI.RadLabel resolutionLabel;
        private Telerik.WinControls.UI.RadLabel cameraLabel;

        /// <summary>
        /// Result of a plugin call or the browser check: a success flag plus the plugin's message
        /// text, which is shown to the user on failure.
        /// </summary>
        public class TaskResult {
            public bool Success { get; set; } = true;
            public string Message { get; set; } = "";
        }

        /// <summary>
        /// Shape of the JSON that the plugin's OrderList returns, read by
        /// JsonConvert.DeserializeObject in searchOrder. Success false makes searchOrder show
        /// Message and stop. An empty Product list is treated as "order not found".
        /// </summary>
        public class Orders {
            public bool Success { get; set; } = true;
            public string Message { get; set; } = "";
            public string OrderTime { get; set; } = "";
            public string OrderNumber { get; set; } = "";
            public string ConfirmNumber { get; set; } = "";
            public string Market { get; set; } = "";
            public string Carrier { get; set; } = "";
            public string TrackingNumber { get; set; } = "";
            // 고객정보
            public Customer Customer { get; set; }
            // 상품정보
            public List<Products> Product { get; set; }
        }

        /// <summary>
        /// Customer data as the WMS JSON carries it. searchOrder copies it into the text boxes, and
        /// finishPacking copies it into the update.
        /// </summary>
        public class Customer {
            public string Name { get; set; } = "";
            public string Phone { get; set; } = "";
            public string Address { get; set; } = "";
            public string Memo { get; set; } = "";
        }
        /// <summary>
        /// Report sent to the plugin's Update call after a finished recording, serialized with
        /// indented formatting. The lower-case customer and video property names become the JSON
        /// keys exactly as written.
        /// </summary>
        public class Updates {
            public string Type {get;set;} = "";
            public string OrderNumber { get; set; } = "";
            public string ConfirmNumber { get; set; } = "";
            public string Market { get; set; } = "";
            public string Carrier { get; set; } = "";
            public string TrackingNumber { get; set; } = "";
            public string Serial { get; set; } = "";
            public Customer customer { get; set; }
            public Video video { get; set; }
        }
        /// <summary>
        /// finishPacking fills only RecordingTime, File and Url. Size and Length keep their
        /// defaults of 0 and "" in the serialized update.
        /// </summary>
        public class Video {
            public int Size { get; set; } = 0;
            public string RecordingTime { get; set; } = "";
            public string File { get; set; } = "";
            public string Length { get; set; } = "";
            public string Url { get; set; } = "";
        }
        /// <summary>
        /// One order line from the WMS JSON. Quantity becomes the 수량 value (still to pack) of a new
        /// product_dt row, and 포장 starts at 0.
        /// </summary>
        public class Products {
            public string OrderNumber { get; set; } = "";
            public string Code { get; set; } = "";
            public string Number { get; set; } = "";
            public string Barcode { get; set; } = "";
            public string Name { get; set; } = "";
            public string Option { get; set; } = "";
            public int Quantity { get; set; } = 0;
        }

        /// <summary>
        /// The order of these calls matters. InitializeGridView creates product_dt before any scan
        /// can reach it, InitializeCamera sets camera_success before the Load and Shown handlers
        /// read it, and PackingCount fills recording_count for the quota checks.
        /// </summary>
        public PackingRecordForm_DirectShow() {
            // The cast to the hierarchy Logger exposes a settable Level, which ILog does not
            // offer.
            log4net.Repository.Hierarchy.Logger logger = (log4net.Repository.Hierarchy.Logger)log.Logger;
            logger.Level = GlobalValue.Logging.LOG_LEVEL;

            InitializeComponent();
            InitializeCustomComponent();
            InitializeGridView();
            InitializeCompressor();
            InitializeCamera();
            PackingCount();
        }

        private void InitializeCustomComponent() {
            this.FormElement.TitleBar.FillPrimitive.GradientStyle = Telerik.WinControls.GradientStyles.Solid;
            ((VisualElement)this.FormElement.TitleBar.FillPrimitive).BackColor = FormSetting.ChildFormColor;
            this.FormElement.TitleBar.FillPrimitive.NumberOfColors = 1;
            ((VisualElement)this.FormElement.Border).ForeColor = FormSetting.ChildFormBorderColor;

            // Caps the right-hand panel at 220 px wide and the lower split panel at 317 px high.
            // Together with the fixed splitters below, the operator cannot resize these areas.
            splitPanel2.SizeInfo.MaximumSize = new Size(220, 0);
            splitPanel6.SizeInfo.MaximumSize = new Size(0, 317);

            radSplitContainer1.Splitters[0].Fixed = true;
            radSplitContainer2.Splitters[0].Fixed = true;
            radSplitContainer3.Splitters[0].Fixed = true;

            radSplitContainer1.SplitterWidth = 4;
            radSplitContainer2.SplitterWidth = 4;
            radSplitContainer3.SplitterWidth = 4;

            (this.cameraPageView.ViewElement as RadPageViewStripElement).StripButtons = StripViewButtons.None;
            (this.customerPageView.ViewElement as RadPageViewStripElement).StripButtons = StripViewButtons.None;
            (this.productPageView.ViewElement as RadPageViewStripElement).StripButtons = StripViewButtons.None;
            (this.barcodePageView.ViewElement as RadPageViewStripElement).StripButtons = StripViewButtons.None;

            // 데스크탑 메세지
            radDesktopAlert.AutoClose = false;
            // With AutoClose set to false just above, the recording alert stays on screen until
            // CloseDesktopAlert hides it at finish or cancel.
            radDesktopAlert.ShowOptionsButton = false;
            radDesktopAlert.ShowPinButton = false;
            radDesktopAlert.Popup.AlertElement.CaptionElement.CaptionGrip.Font = new System.Drawing.Font("맑은 고딕", 10F, FontStyle.Bold);
            radDesktopAlert.Popup.AlertElement.ContentElement.Font = new System.Drawing.Font("맑은 고딕", 11F, FontStyle.Bold);
            radDesktopAlert.Popup.AlertElement.SetValue(VisualElement.BackColorProperty, FormSetting.ParentFormColor);
            radDesktopAlert.Popup.AlertElement.BorderColor = FormSetting.ParentFormBorderColor;

            // 주문 싱크
            if (GlobalValue.Recording.USE_ORDER_DB) {
                this.orderSyncSeparator.Visibility = Telerik.WinControls.ElementVisibility.Visible;
                this.orderDataLabelElement.Visibility = Telerik.WinControls.ElementVisibility.Visible;
            }
            // The order-check switch becomes draggable and starts on only when some order source
            // exists. Otherwise it keeps its designer settings. Its Value later decides whether
            // searchOrder loads an order and whether packProduct checks scans against it.
            if (GlobalValue.Recording.USE_ORDER_DB || (GlobalValue.WMS.USE && GlobalValue.WMS.ENABLE)) {
                this.checkOrderToggleSwitch.ReadOnly = false;
                this.checkOrderToggleSwitch.ToggleStateMode = ToggleStateMode.Drag;
                this.checkOrderToggleSwitch.Value = true;
            }
            // 상품 DB 연동
            if (GlobalValue.Product.USE_PRODUCT_DB) {
                this.productSyncSeparator.Visibility = Telerik.WinControls.ElementVisibility.Visible;
                this.productDataLabelElement.Visibility = Telerik.WinControls.ElementVisibility.Visible;
            }
            // 상품명 변경
            if (GlobalValue.Product.USE_PRODUCT_DB && GlobalValue.Product.REPLACE_NAME_WITH_DB) {
                this.nameChangeBarSeparator.Visibility = Telerik.WinControls.ElementVisibility.Visible;
                this.productNameLabelElement.Visibility = Telerik.WinControls.ElementVisibility.Visible;
            }
            // 포장동영상 싱크
            if (GlobalValue.Recording.USE_VIDEO_SYNC) {
                this.videoSyncLabelElement.Visibility = Telerik.WinControls.ElementVisibility.Visible;
                this.videoSyncLabelElement.Visibility = Telerik.WinControls.ElementVisibility.Visible;
            }

            // Kept for PlayWav, which reads sounds as manifest resources of this executing
            // assembly.
            assembly = Assembly.GetExecutingAssembly();

            // 레코딩 타이머
            if (GlobalValue.Recording.USE_AUTO_STOP) {
                // Created here but started only in StartRecording. STOP_TIMEOUT is in minutes, so
                // a value of 30 gives 30 * 60 * 1000 = 1,800,000 ms.
                recording_timer = new System.Windows.Forms.Timer();
                recording_timer.Interval = GlobalValue.Recording.STOP_TIMEOUT * 60 * 1000;  // 분 --> 밀리초
                recording_timer.Tick += Recording_timer_Tick;
            }
        }

        /// <summary>
        /// Fires when a recording reaches the configured maximum time. messageBoxTimeout is used
        /// here whatever USE_AUTO_POPUP_CLOSE says, so an unattended popup closes itself with OK
        /// and the packing is finished. Cancel returns with the timer still running, so the same
        /// question comes back after another full interval.
        /// </summary>
        private void Recording_timer_Tick(object sender, EventArgs e) {
            log.Debug(string.Format("레코딩 타이머 종료 ({0})", recording_timer.Interval));

            DialogResult rs = messageBoxTimeout(string.Format("지정된 최대 레코딩 시간 ({0}분) 되었습니다. 레코딩을 종료하시겠습니까?", GlobalValue.Recording.STOP_TIMEOUT),
                                                            "오류", MessageBoxButtons.OKCancel, RadMessageIcon.Error);
            log.Debug(string.Format("DialogResult : {0}", rs));
            if (rs == DialogResult.Cancel) {
                return;
            }
            // The timer is stopped before finishing so it cannot tick again. finishPacking also
            // calls StopRecording, which stops it a second time.
            recording_timer.Stop();
            if (previewCapture.isRecording) {
                finishPacking();
            }
        }

        /// <summary>
        /// The compressor works separately from the form. Its start and finish events only show and
        /// hide the compressing indicator in the status strip.
        /// </summary>
        private void InitializeCompressor() {
            compressor = new Compressor();
            compressor.startCompressorEvent += Compressor_startCompressorEvent;
            compressor.finishCompressorEvent += Compressor_finishCompressorEvent;
        }

        private void Compressor_startCompressorEvent() {
            this.compressorSeparator.Visibility = Telerik.WinControls.ElementVisibility.Visible;
            this.compressorLabelElement.Visibility = Telerik.WinControls.ElementVisibility.Visible;
        }

        private void Compressor_finishCompressorEvent() {
            this.compressorSeparator.Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
            this.compressorLabelElement.Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
        }
         
        /// <summary>
        /// Each device, codec and resolution setting must appear exactly, by IndexOf, in the list
        /// the capture object reports, and only then is it applied. A failed check only logs, so
        /// the remaining checks still run and camera_success collects the outcome at the end.
        /// </summary>
        private void InitializeCamera() {
            previewCapture = new PreviewCapture_smarttee();

            // 비디오 디바이스
            if (previewCapture.getVideoDevices().IndexOf(GlobalValue.Recording.VIDEO) >= 0) {
                log.Debug(string.Format("카메라 초기화 (비디오) : 성공({0})",GlobalValue.Recording.VIDEO));
                previewCapture.setVideoDeviceFilter(GlobalValue.Recording.VIDEO);
                camera_success_video = true;
            } else {
                log.Error(string.Format("카메라 초기화 (비디오) : 오류 ({0})",GlobalValue.Recording.VIDEO));
            }

            // 비디오 코덱
            if (previewCapture.getVideoCodecs().IndexOf(GlobalValue.Recording.CODEC) >= 0) {
                // A codec that is installed is still rejected unless its name starts with
                // "x264vfw".
                if (GlobalValue.Recording.CODEC.StartsWith("x264vfw")) {
                    log.Debug(string.Format("카메라 초기화 (코덱) : 성공({0})",GlobalValue.Recording.CODEC));
                    previewCapture.setVideoCodecFilter(GlobalValue.Recording.CODEC);
                    camera_success_codec = true;
                } else {
                    log.Error(string.Format("카메라 초기화 (코덱이 x264vfw가 아님) : 오류({0})",GlobalValue.Recording.CODEC));
                }
            } else {
                log.Error(string.Format("카메라 초기화 (코덱) : 오류({0})",GlobalValue.Recording.CODEC));
            }

            // 오디오 디바이스
            if (previewCapture.getAudioDevices().IndexOf(GlobalValue.Recording.AUDIO) >= 0) {
                log.Debug(string.Format("카메라 초기화 (오디오) : 성공({0})",GlobalValue.Recording.AUDIO));
                previewCapture.setAudioDeviceFilter(GlobalValue.Recording.AUDIO);
                camera_success_audio = true;
            } else {
                log.Error(string.Format("카메라 초기화 (오디오) : 오류({0})",GlobalValue.Recording.AUDIO));
            }

            // 해상도
            ArrayList list = previewCapture.getResolution(GlobalValue.Recording.VIDEO);
            // The key is built in the same format the resolution list uses. With WIDTH 1280,
            // HEIGHT 720 and FPS 30 it reads "<TYPE> : 1280 X 720 [30 FPS]", and it must match a
            // list entry character for character. The on-screen label below drops the space before
            // FPS; it is display only.
            string resolution = string.Format("{0} : {1} X {2} [{3} FPS]", GlobalValue.Recording.TYPE, GlobalValue.Recording.WIDTH, GlobalValue.Recording.HEIGHT, GlobalValue.Recording.FPS);
            if (list.IndexOf(resolution) >= 0) {
                log.Debug(string.Format("카메라 초기화 (해상도) : 성공({0})", resolution));
                previewCapture.SetResultion(GlobalValue.Recording.TYPE, GlobalValue.Recording.WIDTH, GlobalValue.Recording.HEIGHT, GlobalValue.Recording.FPS);
                this.cameraLabel.Text = string.Format("DS : {0}",GlobalValue.Recording.VIDEO);
                this.resolutionLabel.Text = string.Format("{0} : {1} X {2} [{3}FPS]", GlobalValue.Recording.TYPE, GlobalValue.Recording.WIDTH, GlobalValue.Recording.HEIGHT, GlobalValue.Recording.FPS);
                camera_success_resolution = true;
            } else {
                log.Error(string.Format("카메라 초기화 (해상도) : 오류({0})", resolution));
            }

            // Recording needs all four checks. If any one fails, Shown reports a camera error and
            // closes the form.
            if (camera_success_audio && camera_success_codec && camera_success_resolution && camera_success_video) {
                camera_success = true;
            }
        }

        /// <summary>
        /// product_dt is bound to the grid and drives every packing step. 수량 counts units still to
        /// pack and 포장 counts units already packed, so a scan moves one unit from the first column
        /// to the second. 상품코드 is hidden but still used for product DB lookups.
        /// </summary>
        private void InitializeGridView() {
            product_dt = new DataTable();
            product_dt.Columns.Add("상품코드", typeof(string));
            product_dt.Columns.Add("상품바코드", typeof(string));
            product_dt.Columns.Add("상품명", typeof(string));
            product_dt.Columns.Add("수량", typeof(int));
            product_dt.Columns.Add("포장", typeof(int));
            productGridView.DataSource = product_dt;

            for (int i = 0; i < productGridView.ColumnCount; i++) {
                productGridView.Columns[i].TextAlignment = ContentAlignment.MiddleCenter;
            }

            // After centring every column, the name column alone is set back to left alignment.
            productGridView.Columns["상품명"].TextAlignment = ContentAlignment.MiddleLeft;
            productGridView.Columns["상품코드"].IsVisible = false;
            productGridView.Columns["상품코드"].MinWidth = 60;
            productGridView.Columns["상품바코드"].MinWidth = 130;
            productGridView.Columns["상품바코드"].MaxWidth = 130;
            productGridView.Columns["상품명"].MinWidth = 100;
            productGridView.Columns["수량"].MinWidth = 50;
            productGridView.Columns["수량"].MaxWidth = 50;
            productGridView.Columns["포장"].MinWidth = 50;
            productGridView.Columns["포장"].MaxWidth = 50;

            productGridView.TableElement.TableHeaderHeight = 35;
            productGridView.TableElement.RowHeight = 35;
            // Sizes the columns to the empty table. packProduct calls this again whenever
            // free-mode scanning adds a row.
            productGridView.BestFitColumns(BestFitColumnMode.AllCells);

            // 그리드 뷰 한글 변환
            LocalizationProvider<RadGridLocalizationProvider>.CurrentProvider = new Common.GridViewLocalization();

            // 포장 상품수 == 주문 상품수
            ConditionalFormattingObject obj2 = new ConditionalFormattingObject("Pakced", ConditionTypes.Equal, "0", "", true);
            obj2.RowBackColor = Color.PaleGreen;
            productGridView.Columns["수량"].ConditionalFormattingObjectList.Add(obj2);
        }

        /// <summary>
        /// Counts this month's recordings for the quota bar. The month runs from day 01 00:00:00 to
        /// the last day at 23:59:59; for a 30-day month that is day 30 23:59:59. With a local or
        /// SQLite database the count is still loaded, but the bar is hidden and SetUsedCountSize
        /// does nothing.
        /// </summary>
        private void PackingCount() {
            // SQLite or LOCAL_DB는 Free Space 표시 하지 않음
            if (GlobalValue.Database.USE_LOCAL_DB || GlobalValue.Database.USE_SQLITE_DB) {
                this.usedCountSeparator.Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
                this.videoLabelElement.Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
                this.usedCountProgressBarElement.Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
            }
            MySQL mysql = new MySQL();
            log.Debug(string.Format("최대 촬영 가능 수 : {0}", GlobalValue.Recording.MAX_PACKING_COUNT));

            // 사용이력 용량 체크
            string local_query = "SELECT NOW()";
            // The current time comes from the default MySQL connection, whichever data database is
            // configured, so the month window follows the server clock and not the PC clock.
            DateTime now = Convert.ToDateTime(mysql.Query(local_query).Rows[0]["NOW()"]);
            log.Debug(string.Format("현재 시간 : {0}", now.ToString("yyyy-MM-dd HH:mm:ss")));
            string searchStartTime = string.Format("{0}-{1:D2}-01 00:00:00", now.Year, now.Month);
            string searchEndTime = string.Format("{0}-{1:D2}-{2} 23:59:59", now.Year, now.Month, DateTime.DaysInMonth(now.Year, now.Month));

            local_query = string.Format("SELECT COUNT(seq) FROM packing_record WHERE customer_id = '{0}'", EscapeSql(GlobalValue.Customer.ID));

            if (GlobalValue.Database.USE_SQLITE_DB) {
                // SQLite compares through datetime(), while the MySQL branch below uses
                // date_format with the same window strings.
                local_query += string.Format(" AND record_time between datetime('{0}') and datetime('{1}')", searchStartTime, searchEndTime);
                SQLite sqlite = new SQLite(GlobalValue.Database.SQLITE_CONNTECTION_STRING);
                this.recording_count = Convert.ToInt32(sqlite.QueryEx(local_query).Rows[0]["COUNT(seq)"]);
            } else {
                local_query += string.Format(" AND record_time between date_format('{0}','%Y-%m-%d %H:%i:%s') and date_format('{1}','%Y-%m-%d  %H:%i:%s')", searchStartTime, searchEndTime);
                MySQL mysql2 = new MySQL(GlobalValue.Database.DATA_CONNECTION_STRING);
                this.recording_count = Convert.ToInt32(mysql2.QueryEx(local_query).Rows[0]["COUNT(seq)"]);
            }
            log.Debug(string.Format("촬영 수 : {0}", recording_count));

            bool warning = false;
            bool error = false;
            // Percent of the monthly quota, rounded by Convert.ToInt32 to the nearest integer with
            // ties to even. For example, 450 of 500 gives 90, which sets warning, and 500 of 500
            // gives 100, which sets error. Unlike finishPacking, this value is not capped at 100.
            int usedSizePercent = Convert.ToInt32(((double) this.recording_count / (double) GlobalValue.Recording.MAX_PACKING_COUNT) * 100);
            log.Debug(string.Format("촬영 % : {0}",usedSizePercent));
            if (usedSizePercent >= 90 && usedSizePercent < 100) {
                warning = true;
            } else if (usedSizePercent >= 100) {
                error = true;
            }
            string text = string.Format("{0}% 사용중 ({1}/{2})", usedSizePercent, recording_count, GlobalValue.Recording.MAX_PACKING_COUNT);

            SetUsedCountSize(warning, error, text, usedSizePercent);
        }

        /// <summary>
        /// Caches the customer's whole product_list table in product_list_dt. searchOrder looks
        /// rows up by code to fill missing barcodes and replace names, and free-mode packProduct
        /// looks them up by barcode suffix. It is loaded once, on form Load, and only when
        /// USE_PRODUCT_DB is set.
        /// </summary>
        private void LoadPorductList() {
            // 상품 리스트
            string local_query = string.Format("SELECT * FROM product_list WHERE customer_id = '{0}'", EscapeSql(GlobalValue.Customer.ID));
            if (GlobalValue.Database.USE_SQLITE_DB) {
                SQLite sqlite = new SQLite(GlobalValue.Database.SQLITE_CONNTECTION_STRING);
                product_list_dt = sqlite.QueryEx(local_query);
            } else {
                MySQL mysql = new MySQL(GlobalValue.Database.DATA_CONNECTION_STRING);
                product_list_dt = mysql.QueryEx(local_query);
            }
        }

        /// <summary>
        /// Loads the customer's plugin from "&lt;StartupPath&gt;\&lt;CODE&gt;.dll" and instantiates
        /// the type "&lt;CODE&gt;.WMS" inside it. It reads the plugin's Name and Type and then
        /// pushes the WMS ID into its CustomerID property. It returns false when the file is
        /// missing or LoadPlugin fails, and the load message goes to the log.
        /// </summary>
        private bool InitializeWMS() {
            // 고객사 DLL 파일이 있는지
            wms_dll_file = string.Format(@"{0}\{1}.dll", Application.StartupPath, GlobalValue.WMS.CODE);
            log.Info(string.Format("고객 DLL FILE : {0}",wms_dll_file));
            if (!File.Exists(wms_dll_file)) {
                log.Error("WMS DLL 파일이 존재하지 않습니다.");
                return false;
            }

            // DLL 로드
            wms_manager = new WMSManager();
            (bool success, string message)=wms_manager.LoadPlugin(wms_dll_file, string.Format(@"{0}.WMS", GlobalValue.WMS.CODE));
            if (success) {
                log.Debug("WMS NAME : " + wms_manager.GetProperty("Name").ToString());

                wms_run_type = wms_manager.GetProperty("Type").ToString();
                log.Debug("WMS RUN TYPE : "+ wms_run_type);

                wms_manager.SetProperty("CustomerID", GlobalValue.WMS.ID);
                
                log.Debug("WMS ID : " + wms_manager.GetProperty("CustomerID").ToString());
            } else {
                log.Error("WMS LogPlugin : "+message);
            }

            return success;
        }

        /// <summary>
        /// The preview needs a successful camera setup. The product list must be loaded before any
        /// order is searched, because searchOrder and packProduct read product_list_dt when
        /// USE_PRODUCT_DB is set.
        /// </summary>
        private void PackingRecordForm_Load(object sender, EventArgs e) {
            if (camera_success) {
                previewCapture.startPreview(viewPanel);
            }

            // 상품 리스트 로딩
            if (GlobalValue.Product.USE_PRODUCT_DB) {
                LoadPorductList();
            }
        }

        /// <summary>
        /// Runs after the form is visible, so that failures can be reported in a message box before
        /// the form closes. In order, it checks the camera, then the video sync folder, then the
        /// WMS plugin, and for a "WEB" plugin it checks the browser helper. After that, focus goes
        /// to the tracking number box.
        /// </summary>
        private void PackingRecordForm_Shown(object sender, EventArgs e) {
            if (!camera_success) {
                RadMessageBox.Show(string.Format("카메라가 연결되지 않았거나 코덱등 설정에 문제가 있습니다.\n({0})",GlobalValue.Recording.VIDEO),
                                            "카메라 오류", MessageBoxButtons.OK, RadMessageIcon.Error);
                Close();
                return;
            }

            // 동영상 동기화
            if (GlobalValue.Recording.USE_VIDEO_SYNC && !Directory.Exists(GlobalValue.Recording.SYNC_PATH)) {
                this.warningLabelElement.Visibility = Telerik.WinControls.ElementVisibility.Visible;
                this.warningLabelElement.ToolTipText = "포장 동영상 싱크 설정이 되어 있으나 싱크 폴더에 접속할 수 없습니다.";
                RadMessageBox.Show("포장 동영상 싱크 설정이 되어 있으나 싱크 폴더에 접속할 수 없습니다.\n환경설정 메뉴에서 싱크 폴더를 확인하시기 바랍니다.",
                                            "", MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                Close();
                return;
            }

            // The plugin is loaded only when WMS is both in use and enabled, which matches the
            // condition searchOrder and finishPacking use to call it.
            if (GlobalValue.WMS.USE && GlobalValue.WMS.ENABLE) {
                if(!InitializeWMS()) {
                    RadMessageBox.Show("WMS 시스템과의 연동에 문제가 있습니다. 고객센터로 문의 바랍니다.", "", MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                    Close();
                }

                // WEB 연동판 (edge browser initialize)
                if(wms_run_type == "WEB") {
                    TaskResult result = InitializeEdgeBrowser();
                    if (!result.Success) {
                        RadMessageBox.Show(result.Message, "", MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                        Close();
                    }
                }
            }

            this.trackingNumberTBox.Focus();
        }

        /// <summary>
        /// Intercepts the maximize button. The window is put back to Normal, and each press
        /// alternates between docking to fill the parent with a fixed border and undocking with a
        /// sizable border. Because base.OnSizeChanged is skipped on that path, the usual
        /// SizeChanged handling does not run for it.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e) {
            if(this.WindowState == FormWindowState.Maximized) {
                this.WindowState = FormWindowState.Normal;

                if (!FORM_MAXIMIZED) {
                    this.Dock = DockStyle.Fill;
                    FormBorderStyle = FormBorderStyle.FixedSingle;
                    FORM_MAXIMIZED = true;
                } else {
                    this.Dock = DockStyle.None;
                    FormBorderStyle = FormBorderStyle.Sizable;
                    FORM_MAXIMIZED = false;
                }
            } else {
                base.OnSizeChanged(e);
            }
        }

        /// <summary>
        /// Keeps the video preview the same size as its host panel.
        /// </summary>
        private void viewPanel_SizeChanged(object sender, EventArgs e) {
            previewCapture.UpdateVideo(viewPanel);
        }

        private void productGridView_ViewCellFormatting(object sender, CellFormattingEventArgs e) {
            if(e.CellElement is GridHeaderCellElement) {
                e.CellElement.BackColor = Color.LightGray;
            }
        }

        private void productGridView_CellFormatting(object sender, CellFormattingEventArgs e) {
            // Clears the current-cell highlight on each formatting pass, so the row chosen with
            // CurrentRow is not drawn as a focused cell.
            if (e.CellElement.IsCurrent) {
                e.CellElement.IsCurrent = false;
            }
        }

        /// <summary>
        /// Lets the owning window ask whether a recording or a compression is in progress.
        /// </summary>
        public bool IsRecording() {
            return previewCapture.isRecording;
        }

        public bool IsCompressing() {
            return compressor.IsThreading;
        }

        private void trackingNumberBtn_Click(object sender, EventArgs e) {
            searchOrder(this.trackingNumberTBox.Text);
        }

        private void trackingNumberTBox_KeyPress(object sender, KeyPressEventArgs e) {
            // Enter in the text box submits the tracking number, which is how keyboard-wedge
            // scanners end a scan.
            if (e.KeyChar == Convert.ToChar(Keys.Return)) {
                searchOrder(this.trackingNumberTBox.Text);
            }
        }

        /// <summary>
        /// Entry point for scanner events that may arrive on another thread. Invoke marshals the
        /// call to the UI thread and waits for it. CR and LF are stripped from the scan. While
        /// recording, the text box is left alone so that finish and cancel still read the active
        /// number, and searchOrder then rejects the new scan.
        /// </summary>
        private delegate void InputTrackingNumberCallBack(string barcode);
        public void InputTrackingNumber(string barcode) {
            log.Debug(string.Format("바코드 이벤트 : {0}", barcode));
            if (trackingNumberTBox.InvokeRequired) {
                InputTrackingNumberCallBack callback = new InputTrackingNumberCallBack(InputTrackingNumber);
                Invoke(callback, new object[] { barcode });
            } else {
                string trackingNumber = barcode.Replace("\r", "").Replace("\n", "");
                if (!previewCapture.isRecording) {
                    this.trackingNumberTBox.Text = trackingNumber;
                }
                searchOrder(trackingNumber);
            }
        }

        /// <summary>
        /// Starts a new packing for a tracking number. It rejects the number while a recording is
        /// running, for blank or control barcodes, when the quota is used up, or when a 반품 video
        /// exists. It asks before re-recording an existing 포장 video. It then fills the customer and
        /// product data from the WMS plugin, from sales_record, or from nothing in free mode. It
        /// writes the packing_record row, plays the start sound and starts the capture.
        /// </summary>
        private void searchOrder(string tracking_number) {
            if (previewCapture.isRecording) {
                if (GlobalValue.Screen.USE_AUTO_POPUP_CLOSE) {
                    messageBoxTimeout("이미 포장 동영상이 촬영중입니다.",
                                        "", MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                } else {
                    RadMessageBox.Show("이미 포장 동영상이 촬영중입니다.",
                                        "", MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                }
                this.barcodeTBox.Focus();
                return;
            }
            // Empty input and the four control barcodes are dropped silently and the box is
            // cleared for the next scan.
            if (tracking_number == "" || tracking_number == _BARCODE_CANCEL_ || tracking_number == _BARCODE_FINISH_
                                      || tracking_number == _BARCODE_PACK_ALL_ || tracking_number == _BARCODE_UNPACK_ALL_) {
                this.trackingNumberTBox.Text = "";
                this.trackingNumberTBox.Focus();
                return;
            }
            log.Debug(string.Format("Tracking Number : {0}", tracking_number));
            bool deleteOldRecording = false;
            this.statusText.Image = null;
            this.statusText.Text = "";

            // The quota applies only to the server database. With MAX_PACKING_COUNT 500 and
            // recording_count 500, 500 - 500 = 0 and the recording is refused.
            if (!GlobalValue.Database.USE_SQLITE_DB && !GlobalValue.Database.USE_LOCAL_DB) {
                if (GlobalValue.Recording.MAX_PACKING_COUNT - recording_count <= 0) {
                    RadMessageBox.Show(string.Format("사용 가능한 포장 촬영 횟수를 모두 사용하였습니다. ({0}회)", GlobalValue.Recording.MAX_PACKING_COUNT),
                                               "알림", MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                    this.trackingNumberTBox.Text = "";
                    this.trackingNumberTBox.Focus();
                    return;
                }
            }
            
            // Any 반품 row for this customer and tracking number blocks a new packing video.
            int cnt = 0;
            // 반품
            string query = string.Format("SELECT tracking_number FROM packing_record WHERE customer_id = '{0}' AND tracking_number = '{1}' AND type = '반품'"
                                                                                        , EscapeSql(GlobalValue.Customer.ID), EscapeSql(tracking_number));
            if (GlobalValue.Database.USE_SQLITE_DB) {
                SQLite sqlite = new SQLite(GlobalValue.Database.SQLITE_CONNTECTION_STRING);
                cnt = sqlite.QueryEx(query).Rows.Count;
            } else {
                MySQL mysql = new MySQL(GlobalValue.Database.DATA_CONNECTION_STRING);
                cnt = mysql.QueryEx(query).Rows.Count;
            }
            if (cnt > 0) {
                if (GlobalValue.Screen.USE_AUTO_POPUP_CLOSE) {
                    messageBoxTimeout(string.Format("해당 송장번호 ({0}) 에 대한 반품 동영상이 존재합니다.", tracking_number),
                                               "오류", MessageBoxButtons.OK, RadMessageIcon.Error);
                } else {
                    RadMessageBox.Show(string.Format("해당 송장번호 ({0}) 에 대한 반품 동영상이 존재합니다.", tracking_number),
                                               "오류", MessageBoxButtons.OK, RadMessageIcon.Error);
                }
                
                this.trackingNumberTBox.Text = "";
                this.trackingNumberTBox.Focus();
                return;
            }

            // 포장
            int cnt2 = 0;
            // An existing 포장 row leads to a Yes/No prompt. No leaves a warning in the status bar.
            // Yes sets deleteOldRecording, so the existing row is reset further down instead of a
            // new one being inserted.
            string query2 = string.Format("SELECT tracking_number FROM packing_record WHERE customer_id = '{0}' AND tracking_number = '{1}' AND type = '포장'"
                            , EscapeSql(GlobalValue.Customer.ID), EscapeSql(tracking_number));
            if (GlobalValue.Database.USE_SQLITE_DB) {
                SQLite sqlite = new SQLite(GlobalValue.Database.SQLITE_CONNTECTION_STRING);
                cnt2 = sqlite.QueryEx(query2).Rows.Count;
            } else {
                MySQL mysql = new MySQL(GlobalValue.Database.DATA_CONNECTION_STRING);
                cnt2 = mysql.QueryEx(query2).Rows.Count;
            }
            if (cnt2 > 0) {
                if (RadMessageBox.Show("해당 송장번호에 대한 포장 동영상이 존재합니다. 다시 촬영하시겠습니까?",
                                            "", MessageBoxButtons.YesNo, RadMessageIcon.Exclamation) == DialogResult.No) {
                    this.statusText.Image = Resources.warning_20x20;
                    this.statusText.Text = string.Format("해당 송장번호 ({0}) 에 대한 포장 동영상이 존재합니다.", tracking_number);
                    this.trackingNumberTBox.Text = "";
                    this.trackingNumberTBox.Focus();
                    return;
                }
                deleteOldRecording = true;
            }

            string order_number = "";
            string customer_name = "";
            string customer_phone = "";
            string carrier = "";
            // The number written to the database stays as scanned unless a sales_record row
            // supplies its own 송장번호.
            string trackinNo = tracking_number;
            // WMS mode. The plugin returns JSON, and a Success of false shows the plugin's own
            // message and leaves without recording. wms_orders is kept on success so finishPacking
            // can report it.
            if (GlobalValue.WMS.USE && GlobalValue.WMS.ENABLE && this.checkOrderToggleSwitch.Value) {
                string json = this.OrderList(tracking_number);
                wms_orders = JsonConvert.DeserializeObject<Orders>(json);
                
                if (!wms_orders.Success) {
                    if (GlobalValue.Screen.USE_AUTO_POPUP_CLOSE) {
                        messageBoxTimeout(wms_orders.Message ?? "", "오류", MessageBoxButtons.OK, RadMessageIcon.Error);
                    } else {
                        RadMessageBox.Show(wms_orders.Message ?? "", "오류", MessageBoxButtons.OK, RadMessageIcon.Error);
                    }
                    this.trackingNumberTBox.Text = "";
                    this.trackingNumberTBox.Focus();
                    wms_orders = null;
                    return;
                }
                
                // A successful reply with no product lines counts as an unknown order. The
                // customer fields are also cleared so no earlier data stays visible.
                if (wms_orders.Product.Count == 0) {
                    if (GlobalValue.Screen.USE_AUTO_POPUP_CLOSE) {
                        messageBoxTimeout(string.Format("해당 주문이 존재하지 않습니다. (송장번호 : {0})", tracking_number),
                                                    "오류", MessageBoxButtons.OK, RadMessageIcon.Error);
                    } else {
                        RadMessageBox.Show(string.Format("해당 주문이 존재하지 않습니다. (송장번호 : {0})", tracking_number),
                                                    "오류", MessageBoxButtons.OK, RadMessageIcon.Error);
                    }
                    this.trackingNumberTBox.Text = "";
                    this.customerTBox.Text = "";
                    this.phone1TBox.Text = "";
                    this.phone2TBox.Text = "";
                    this.addressTBox.Text = "";
                    this.commentTBox.Text = "";
                    this.trackingNumberTBox.Focus();
                    wms_orders = null;
                    return;
                }
                this.customerTBox.Text = wms_orders.Customer.Name;
                order_number = wms_orders.OrderNumber;
                customer_name = wms_orders.Customer.Name;
                customer_phone = wms_orders.Customer.Phone;
                carrier = wms_orders.Carrier;
                this.phone1TBox.Text = wms_orders.Customer.Phone;
                this.phone2TBox.Text = "";
                this.addressTBox.Text = wms_orders.Customer.Address;
                this.commentTBox.Text = wms_orders.Customer.Memo;

                // Each order line becomes a row with 포장 0. With the product DB, a row found by
                // code replaces the name, and it fills in the barcode only when the order left it
                // empty. product_dt is not cleared here; finish and cancel empty it.
                foreach(Products product in wms_orders.Product) {
                    log.Debug(string.Format("주문상품 : {0}-{1}({2}) [{3}] {4}개", product.Code, product.Name, product.Option, product.Barcode, product.Quantity));

                    DataRow oRow = product_dt.NewRow();
                    oRow["상품코드"] = product.Code;
                    oRow["상품바코드"] = product.Barcode;
                    oRow["상품명"] = product.Name;
                    oRow["수량"] = product.Quantity;
                    oRow["포장"] = 0;
                    //오른쪽 상품 DB 연동
                    if (GlobalValue.Product.USE_PRODUCT_DB) {
                        DataRow[] rows = product_list_dt.Select(string.Format("code = '{0}'", product.Code));
                        if (rows.Length > 0) {
                            // 주문서에 상품 바코드가 없는경우 바코드 db에서 읽어옴.
                            if (product.Barcode == "") {
                                oRow["상품바코드"] = rows[0]["barcode"];
                            }
                            oRow["상품명"] = rows[0]["name"];
                        }
                    }
                    product_dt.Rows.Add(oRow);
                }
            } else if (GlobalValue.Recording.USE_ORDER_DB && this.checkOrderToggleSwitch.Value) {
                // 방판||대량주문/배송 주문서 검색
                query = string.Format("SELECT order_number AS `주문번호`,carrier_name AS `택배사`, tracking_number AS '송장번호'," +
                                    "product_code AS `상품코드`,product_barcode AS `상품바코드`,product_name AS `상품명`, option_name AS `옵션명`,quantity AS `수량`," +
                                    "customer_name AS `고객명`,customer_phone1 AS `연락처1`,customer_phone2 AS `연락처2`,customer_address AS `배송주소`, delivery_message AS `배송메모`" +
                                    " FROM sales_record");
                // Order DB mode. Every sales_record row for the tracking number is one product
                // line, and the Korean aliases become the column names read below. The customer
                // fields come from the first row only.
                query += string.Format(" WHERE customer_id='{0}' AND tracking_number = '{1}'", EscapeSql(GlobalValue.Customer.ID), EscapeSql(tracking_number));
                DataTable dt = null;
                if (GlobalValue.Database.USE_SQLITE_DB) {
                    SQLite sqlite = new SQLite(GlobalValue.Database.SQLITE_CONNTECTION_STRING);
                    dt = sqlite.QueryEx(query);
                } else {
                    MySQL mysql = new MySQL(GlobalValue.Database.DATA_CONNECTION_STRING);
                    dt = mysql.QueryEx(query);
                }

                if (dt.Rows.Count > 0) {
                    this.customerTBox.Text = dt.Rows[0]["고객명"].ToString();
                    this.phone1TBox.Text = dt.Rows[0]["연락처1"].ToString();
                    this.phone2TBox.Text = dt.Rows[0]["연락처2"].ToString();
                    this.addressTBox.Text = dt.Rows[0]["배송주소"].ToString();
                    this.commentTBox.Text = dt.Rows[0]["배송메모"].ToString();

                    order_number = dt.Rows[0]["주문번호"].ToString();
                    customer_name = dt.Rows[0]["고객명"].ToString();
                    customer_phone = dt.Rows[0]["연락처1"].ToString();
                    carrier = dt.Rows[0]["택배사"].ToString();
                    trackinNo = dt.Rows[0]["송장번호"].ToString();

                    foreach (DataRow row in dt.Rows) {
                        DataRow oRow = product_dt.NewRow();
                        oRow["상품코드"] = row["상품코드"].ToString();
                        oRow["상품바코드"] = row["상품바코드"].ToString();
                        oRow["상품명"] = row["상품명"].ToString();
                        oRow["수량"] = Convert.ToInt32(row["수량"]);
                        oRow["포장"] = 0;
                        //오른쪽 상품 DB 연동
                        if (GlobalValue.Product.USE_PRODUCT_DB) {
                            DataRow[] rows = product_list_dt.Select(string.Format("code = '{0}'", row["상품코드"].ToString()));
                            if (rows.Length > 0) {
                                // 주문서에 상품 바코드가 없는경우 바코드 db에서 읽어옴.
                                if (row["상품바코드"].ToString() == "") {
                                    oRow["상품바코드"] = rows[0]["barcode"];
                                }
                                oRow["상품명"] = rows[0]["name"];
                            }
                        }
                        product_dt.Rows.Add(oRow);
                    }

                } else {
                    if (GlobalValue.Screen.USE_AUTO_POPUP_CLOSE) {
                        messageBoxTimeout(string.Format("해당 주문이 존재하지 않습니다. (송장번호 : {0})", tracking_number),
                                                    "오류", MessageBoxButtons.OK, RadMessageIcon.Error);
                    } else {
                        RadMessageBox.Show(string.Format("해당 주문이 존재하지 않습니다. (송장번호 : {0})", tracking_number),
                                                    "오류", MessageBoxButtons.OK, RadMessageIcon.Error);
                    }
                    this.trackingNumberTBox.Text = "";
                    this.trackingNumberTBox.Focus();
                    return;
                }
            } else {
                // Free mode, with no order check. Customer fields are cleared and product_dt stays
                // empty; packProduct adds a row for each new barcode that is scanned.
                this.customerTBox.Text = "";
                this.phone1TBox.Text = "";
                this.phone2TBox.Text = "";
                this.addressTBox.Text = "";
                this.commentTBox.Text = "";
            }

            // A new packing inserts a 포장 row without file data, and finishPacking fills it in
            // later. A re-recording blanks the file, time, URL and upload columns of the existing
            // row for this tracking number.
            if (!deleteOldRecording) {
                query = string.Format("INSERT INTO packing_record (customer_id,user_id,type,carrier_name,tracking_number,order_number,customer_name,customer_phone) VALUES ('{0}','{1}','{2}','{3}','{4}','{5}','{6}','{7}')",
                       EscapeSql(GlobalValue.Customer.ID), EscapeSql(GlobalValue.Customer.LOGIN_USER), "포장", EscapeSql(carrier), EscapeSql(trackinNo), EscapeSql(order_number), EscapeSql(customer_name), EscapeSql(customer_phone));
            } else {
                query = string.Format("UPDATE packing_record SET file_name = '', file_size = 0, file_duration='',short_path = '', path = '', user_url = '',record_time = NULL, upload_time = NULL, upload_result = '' WHERE customer_id = '{0}' AND tracking_number = '{1}'", 
                    EscapeSql(GlobalValue.Customer.ID), EscapeSql(tracking_number));
            }
            
            if (GlobalValue.Database.USE_SQLITE_DB) {
                SQLite sqlite = new SQLite(GlobalValue.Database.SQLITE_CONNTECTION_STRING);
                sqlite.NonQueryEx(query);
            } else {
                MySQL mysql = new MySQL(GlobalValue.Database.DATA_CONNECTION_STRING);
                mysql.NonQueryEx(query);
            }

            // The desktop alert stays up for the whole recording. Focus moves to the product box,
            // so the following scans are treated as products.
            ShowDesktopAlert(tracking_number);
            if (GlobalValue.Setting.VOICE_NOTIFICATION && SPEAKER_ON) {
                PlayWav("IxnoRia.Sound.packing_start.wav");
            }
            StartRecording(tracking_number);
            this.barcodeTBox.Focus();
        }

        private void barcodeBtn_Click(object sender, EventArgs e) {
            packProduct(this.barcodeTBox.Text);
        }

        private void barcodeTBox_KeyPress(object sender, KeyPressEventArgs e) {
            if (e.KeyChar == Convert.ToChar(Keys.Return)) {
                packProduct(this.barcodeTBox.Text);
            }
        }

        private delegate void InputBarcodeCallBack(string barcode);
        /// <summary>
        /// Cross-thread scanner entry for product barcodes, marshalled the same way as
        /// InputTrackingNumber. If the serial box has focus, the scan is taken as a serial number
        /// and does not go to packing.
        /// </summary>
        public void InputBarcode(string barcode) {
            log.Debug(string.Format("바코드이벤트:{0}", barcode));
            if (barcodeTBox.InvokeRequired) {
                InputBarcodeCallBack callback = new InputBarcodeCallBack(InputBarcode);
                Invoke(callback, new object[] { barcode });
            } else {
                string product_barcode = barcode.Replace("\r", "").Replace("\n", "");
                if (this.serialTextBox.ContainsFocus) {
                    this.serialTextBox.Text = product_barcode;
                    AddSerialNumber(product_barcode);
                } else {
                    this.barcodeTBox.Text = product_barcode;
                    packProduct(product_barcode);
                }
            }
        }

        /// <summary>
        /// Handles one product scan during a recording. Control barcodes run their action, and
        /// scanning the tracking number again finishes the packing once nothing is left to pack. In
        /// order-check mode, one unit of the first matching line with units left moves from 수량 to
        /// 포장. In free mode, the scan adds a row or increments 포장. Every accepted change is pushed
        /// to the video overlay.
        /// </summary>
        private void packProduct(string barcode) {

            if (!previewCapture.isRecording) {
                this.barcodeTBox.Clear();
                this.trackingNumberTBox.Focus();
                return;
            }

            if(barcode == "") {
                this.barcodeTBox.Focus();
                return;
            }

            // Control barcodes are handled before the quota check, so finish and cancel keep
            // working when the quota is used up.
            if (BarcodeAction(barcode)) {
                this.barcodeTBox.Clear();
                return;
            }

            if (!GlobalValue.Database.USE_SQLITE_DB && !GlobalValue.Database.USE_LOCAL_DB) {
                if (GlobalValue.Recording.MAX_PACKING_COUNT - recording_count <= 0) {
                    RadMessageBox.Show(string.Format("사용 가능한 촬영 횟수를 모두 사용하였습니다. ({0}회)", GlobalValue.Recording.MAX_PACKING_COUNT),
                                               "알림", MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                    return;
                }
            }

            log.Debug(string.Format("상품바코드 : {0}", barcode));
            this.barcodeTBox.Text = "";

            // 포장완료
            if (barcode == this.trackingNumberTBox.Text) {
                if (product_dt.Select("수량 > 0").Length > 0) {
                    this.barcodeTBox.Text = "";

                    if (GlobalValue.Screen.USE_AUTO_POPUP_CLOSE) {
                        messageBoxTimeout("아직 포장이 완료되지 않은 주문이 존재 합니다.",
                                                    "오류", MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                    } else {
                        RadMessageBox.Show("아직 포장이 완료되지 않은 주문이 존재 합니다.",
                                                    "오류", MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                    }
                    this.barcodeTBox.Focus();
                } else {
                    finishPacking();
                }
                return;
            }

            // 포장 or 취소
            DataRow[] checkRows = product_dt.Select(string.Format("상품바코드 LIKE '%{0}'", barcode));
            log.Debug(string.Format("해당 상품바코드 상품수 : {0}", checkRows.Length));

            // Order-check mode. The scan must match an order line. Among the matching rows, the
            // first one with units left gets one unit moved: 수량 2 and 포장 0 become 1 and 1. If
            // every match already has 수량 0, the scan is reported as already packed.
            if ((GlobalValue.WMS.ENABLE && GlobalValue.WMS.USE && this.checkOrderToggleSwitch.Value) || (GlobalValue.Recording.USE_ORDER_DB && this.checkOrderToggleSwitch.Value)) {
                if (checkRows.Length == 0) {
                    if (GlobalValue.Screen.USE_AUTO_POPUP_CLOSE) {
                        messageBoxTimeout(string.Format("주문 리스트에 없는 상품입니다. ({0})", barcode),
                                                    "포장", MessageBoxButtons.OK, RadMessageIcon.Error);
                    } else {
                        RadMessageBox.Show(string.Format("주문 리스트에 없는 상품입니다. ({0})", barcode),
                                                   "포장", MessageBoxButtons.OK, RadMessageIcon.Error);
                    }
                    this.barcodeTBox.Focus();
                    return;
                } else {
                    // 포장 or 포장취소
                    bool isComplate = true;
                    foreach (DataRow row in checkRows) {
                        int idx = product_dt.Rows.IndexOf(row);
                        int p1 = Convert.ToInt32(row["포장"]);
                        int p2 = Convert.ToInt32(row["수량"]);

                        if (p2 > 0) {
                            product_dt.Rows[idx]["포장"] = p1 + 1;
                            product_dt.Rows[idx]["수량"] = p2 - 1;
                            this.productGridView.CurrentRow = productGridView.Rows[idx];

                            isComplate = false;
                            break;
                        }
                    }
                    if (isComplate) {
                        if (GlobalValue.Screen.USE_AUTO_POPUP_CLOSE) {
                            messageBoxTimeout(string.Format("이미 포장이 완료된 상품입니다. ({0})", barcode),
                                                    "포장", MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                        } else {
                            RadMessageBox.Show(string.Format("이미 포장이 완료된 상품입니다. ({0})", barcode),
                                                   "포장", MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                        }
                        this.barcodeTBox.Focus();
                        return;
                    } else {
                        // With USE_FINISH_WHEN_CHECK_ALL, the last unit finishes the packing. The
                        // overlay is updated first, and Thread.Sleep holds the UI thread for one
                        // second before finishPacking stops the capture.
                        if (GlobalValue.Recording.USE_FINISH_WHEN_CHECK_ALL) {
                            if (product_dt.Select("수량 <> 0").Length == 0) {
                                this.DisplayProductOnScreen();
                                Thread.Sleep(1000);
                                finishPacking();
                                return;
                            }
                        }
                    }
                }
            } else {
                // DB 없이 포장
                if (checkRows.Length == 0) {
                    // Free mode. An unknown barcode becomes a row with 수량 0 and 포장 1, named after
                    // the barcode itself unless the product DB has a row ending with that barcode.
                    // A barcode already present only increments 포장 on the first matching row.
                    DataRow oRow = product_dt.NewRow();
                    oRow["상품코드"] = "";
                    oRow["상품바코드"] = barcode;
                    oRow["상품명"] = barcode;
                    oRow["수량"] = 0;
                    oRow["포장"] = 1;
                    if (GlobalValue.Product.USE_PRODUCT_DB) {
                        DataRow[] rows = product_list_dt.Select(string.Format("barcode LIKE '%{0}'", barcode));
                        if (rows.Length > 0) {
                            oRow["상품코드"] = rows[0]["code"];
                            oRow["상품바코드"] = rows[0]["barcode"];
                            oRow["상품명"] = rows[0]["name"];
                        }
                    }
                    product_dt.Rows.Add(oRow);
                    // reset BestFit
                    this.productGridView.BestFitColumns(BestFitColumnMode.AllCells);
                    this.productGridView.CurrentRow = productGridView.Rows[product_dt.Rows.Count - 1];
                } else {
                    int idx = product_dt.Rows.IndexOf(checkRows[0]);
                    int p = Convert.ToInt32(checkRows[0]["포장"]);
                    product_dt.Rows[idx]["포장"] = p + 1;
                    this.productGridView.CurrentRow = productGridView.Rows[idx];
                }
            }

            // Sends the packed lines and the serial numbers to the capture object as an overlay
            // list.
            DisplayProductOnScreen();

            this.barcodeTBox.Focus();
        }

        /// <summary>
        /// Returns true when the barcode was one of the four control codes and its action has run.
        /// False means the caller should treat it as a product.
        /// </summary>
        private bool BarcodeAction(string barcode) {
            log.Debug(string.Format("BARCODE : {0}",barcode));
            bool rs = true;
            switch (barcode) {
                case _BARCODE_PACK_ALL_:
                    PackAll();
                    break;
                case _BARCODE_UNPACK_ALL_:
                    UnpackAll();
                    break;
                case _BARCODE_FINISH_:
                    finishPacking();
                    break;
                case _BARCODE_CANCEL_:
                    cancelPacking();
                    break;
                default:
                    rs = false;
                    break;
            }
            return rs;
        }

        /// <summary>
        /// The resource name is namespace-qualified, as in IxnoRia.Sound.packing_start.wav.
        /// The previous player is stopped and disposed first, so sounds never overlap, and Play
        /// returns without waiting for the sound to end.
        /// </summary>
        private void PlayWav(string soundResource) {
            log.Debug(string.Format("PlayWav : {0}", soundResource));
            Stream stream = assembly.GetManifestResourceStream(soundResource);

            if (soundPlayer != null) {
                soundPlayer.Stop();
                soundPlayer.Dispose();
                soundPlayer = null;
            }

            soundPlayer = new SoundPlayer(stream);
            soundPlayer.Play();
        }

        /// <summary>
        /// The count goes up when the recording starts. cancelPacking does not decrease it, so a
        /// cancelled recording still counts toward the quota for the rest of the session.
        /// </summary>
        private void StartRecording(string tracking_number) {
            if (camera_success) {
                recording_count++;

                avi_file_name = string.Format("{0}.avi", tracking_number);
                mp4_file_name = string.Format("{0}.mp4", tracking_number);
                // The AVI is written as "<SAVE_PATH>\<tracking number>.avi". An existing file with
                // that name is deleted first, so a re-recording starts from an empty file.
                string full_path = string.Format(@"{0}\{1}", GlobalValue.Recording.SAVE_PATH, avi_file_name);

                var file = new FileInfo(full_path);
                if (file.Exists) {
                    log.Debug("파일 있음");
                    file.Delete();
                }

                // The auto-stop countdown begins with each recording and is stopped again in
                // StopRecording.
                if (GlobalValue.Recording.USE_AUTO_STOP) {
                    log.Debug("레코딩 타이머 시작");
                    recording_timer.Start();
                }
                this.cameraPageViewPage.Image = Resources.recording_33x20;

                previewCapture.startCapture(tracking_number, full_path);
            }
        }

        /// <summary>
        /// Discards the current recording. It stops the capture, hides the alert, plays the cancel
        /// sound and deletes every 포장 row for the tracking number if one exists. It also deletes
        /// the AVI file and clears the customer fields, product rows and serial list. The tracking
        /// number is read from the text box, so the box must still hold the active number here.
        /// </summary>
        private void cancelPacking() {
            if (!camera_success || !previewCapture.isRecording) {
                this.trackingNumberTBox.Focus();
                return;
            }
            StopRecording();
            CloseDesktopAlert();
            if (GlobalValue.Setting.VOICE_NOTIFICATION && SPEAKER_ON) {
                PlayWav("IxnoRia.Sound.packing_cancel.wav");
            }

            this.statusText.Image = Resources.warning_20x20;
            this.statusText.Text = string.Format("송장번호 ({0}) 포장이 취소 되었습니다.", this.trackingNumberTBox.Text);

            // DB 삭제
            string query = string.Format("SELECT * FROM packing_record WHERE customer_id='{0}' AND tracking_number = '{1}' AND type = '포장' ORDER BY seq DESC LIMIT 1"
                                            , EscapeSql(GlobalValue.Customer.ID), EscapeSql(this.trackingNumberTBox.Text));
            if (GlobalValue.Database.USE_SQLITE_DB) {
                SQLite sqlite = new SQLite(GlobalValue.Database.SQLITE_CONNTECTION_STRING);
                DataTable dt = sqlite.QueryEx(query);
                if (dt.Rows.Count > 0) {
                    query = string.Format("DELETE FROM packing_record WHERE customer_id = '{0}' AND tracking_number = '{1}' AND type = '포장'",
                        EscapeSql(GlobalValue.Customer.ID), EscapeSql(this.trackingNumberTBox.Text));
                    sqlite.NonQueryEx(query);

                }
            } else {
                MySQL mysql = new MySQL(GlobalValue.Database.DATA_CONNECTION_STRING);
                DataTable dt = mysql.QueryEx(query);
                if (dt.Rows.Count > 0) {
                    query = string.Format("DELETE FROM packing_record WHERE customer_id = '{0}' AND tracking_number = '{1}' AND type = '포장'",
                        EscapeSql(GlobalValue.Customer.ID), EscapeSql(this.trackingNumberTBox.Text));
                    mysql.NonQueryEx(query);
                }
            }

            // 파일 삭제
            string avi_file_record = string.Format(@"{0}\{1}.avi", GlobalValue.Recording.SAVE_PATH, this.trackingNumberTBox.Text);
            if (File.Exists(avi_file_record)) {
                File.Delete(avi_file_record);
            }

            this.trackingNumberTBox.Text = "";
            this.customerTBox.Text = "";
            this.phone1TBox.Text = "";
            this.phone2TBox.Text = "";
            this.addressTBox.Text = "";
            this.commentTBox.Text = "";
            this.product_dt.Rows.Clear();
            this.serialTextBox.Text = "";
            this.serialCheckedDropDownList.Items.Clear();
            this.trackingNumberTBox.Focus();
        }

        /// <summary>
        /// Shared by finish and cancel. It stops the auto-stop timer, stops the capture if it is
        /// running, and removes the recording icon from the camera tab.
        /// </summary>
        private void StopRecording() {
            if (GlobalValue.Recording.USE_AUTO_STOP) {
                log.Debug("레코딩 타이머 종료");
                recording_timer.Stop();
            }

            if (camera_success) {
                if (previewCapture.isRecording) {
                    previewCapture.stopCapture();
                }
            }
            this.cameraPageViewPage.Image = null;
        }

        /// <summary>
        /// Completes the current recording. It stops the capture, refreshes the usage bar and
        /// stamps the 포장 row with the .mp4 name, the record time, the video URL and the serial
        /// list. In WMS mode it sends an Updates report to the plugin. It queues the tracking
        /// number for the compressor and resets the form for the next scan. Without a running
        /// recording it only returns focus.
        /// </summary>
        private void finishPacking() {
            if (!camera_success || !previewCapture.isRecording) {
                this.trackingNumberTBox.Focus();
                return;
            }
            StopRecording();
            CloseDesktopAlert();

            if (GlobalValue.Setting.VOICE_NOTIFICATION && SPEAKER_ON) {
                PlayWav("IxnoRia.Sound.packing_finish.wav");
            }

            // 저장용량
            bool warning = false;
            bool error = false;
            // The same percentage as in PackingCount, but capped at 100 for display. 510 of 500
            // rounds to 102 and is shown as 100 with the error flag.
            int usedSizePercent = Convert.ToInt32(((double) this.recording_count / (double) GlobalValue.Recording.MAX_PACKING_COUNT) * 100);
            if (usedSizePercent >= 90 && usedSizePercent < 100) {
                warning = true;
            } else if (usedSizePercent >= 100) {
                usedSizePercent = 100;
                error = true;
            }
            string text = string.Format("{0}% 사용중 ({1}/{2})", usedSizePercent, recording_count, GlobalValue.Recording.MAX_PACKING_COUNT);

            SetUsedCountSize(warning, error, text, usedSizePercent);

            // UI
            this.statusText.Image = Resources.approval_20x20;
            this.statusText.Text = string.Format("송장번호 ({0}) 포장이 완료 되었습니다.", this.trackingNumberTBox.Text);

            string query = string.Format("SELECT * FROM packing_record WHERE customer_id='{0}' AND tracking_number = '{1}' AND type = '포장' ORDER BY seq DESC LIMIT 1"
                                           , EscapeSql(GlobalValue.Customer.ID), EscapeSql(this.trackingNumberTBox.Text));

            // Every serial in the list is joined with commas, for example "S1,S2", or an empty
            // string when the list is empty.
            string serial = string.Join(",", this.serialCheckedDropDownList.Items.Cast<RadListDataItem>().Select(i => i.Text));
            log.Debug("SERIAL : " + serial);

            string userUrl = "";
            // The viewer link is "<URL>/video?tracking=<tracking number>" when a video server is
            // configured, and empty otherwise.
            if(GlobalValue.VideoServer.USE) {
                userUrl = GlobalValue.VideoServer.URL + "/video?tracking=" + this.trackingNumberTBox.Text;
            }
            // seq is read from the newest 포장 row, but the UPDATE matches by customer and tracking
            // number. SQLite uses datetime('now','localtime') and MySQL uses NOW() for the record
            // time.
            if (GlobalValue.Database.USE_SQLITE_DB) {
                SQLite sqlite = new SQLite(GlobalValue.Database.SQLITE_CONNTECTION_STRING);
                DataTable dt = sqlite.QueryEx(query);
                if (dt.Rows.Count > 0) {
                    int seq = Convert.ToInt32(dt.Rows[0]["seq"]);
                    query = "UPDATE packing_record SET file_name = '" + EscapeSql(mp4_file_name) 
                            + "',record_time = datetime('now','localtime'),user_url= '" + EscapeSql(userUrl) +
                            "',serial = '" + EscapeSql(serial) + "' WHERE customer_id = '" + EscapeSql(GlobalValue.Customer.ID) + "' AND tracking_number = '" + EscapeSql(this.trackingNumberTBox.Text) + "'";
                    sqlite.NonQueryEx(query);
                }
            } else {
                MySQL mysql = new MySQL(GlobalValue.Database.DATA_CONNECTION_STRING);
                DataTable dt = mysql.QueryEx(query);
                if (dt.Rows.Count > 0) {
                    int seq = Convert.ToInt32(dt.Rows[0]["seq"]);
                    query = "UPDATE packing_record SET file_name = '" + EscapeSql(mp4_file_name) + "', record_time = NOW()," +
                            "user_url= '" + EscapeSql(userUrl) + "', serial = '" + EscapeSql(serial) + "' WHERE customer_id = '" + EscapeSql(GlobalValue.Customer.ID) + "' AND tracking_number = '" + EscapeSql(this.trackingNumberTBox.Text) + "'";
                    mysql.NonQueryEx(query);
                }
            }

            // 통합연동
            if (GlobalValue.WMS.USE && GlobalValue.WMS.ENABLE && this.checkOrderToggleSwitch.Value) {
                log.Debug("레코딩 WMS 업데이트");
                // upload
                Updates updates = new Updates();
                updates.Type = "포장";
                updates.Serial = serial;
                updates.TrackingNumber = this.trackingNumberTBox.Text;
                if (wms_orders != null) {
                    updates.OrderNumber = wms_orders.OrderNumber;
                    updates.ConfirmNumber = wms_orders.ConfirmNumber;
                    updates.Market = wms_orders.Market;
                    updates.Carrier = wms_orders.Carrier;
                }
                
                Customer customer = new Customer();
                if (wms_orders != null) {
                    customer.Name = wms_orders.Customer.Name;
                    customer.Address = wms_orders.Customer.Address;
                    customer.Phone = wms_orders.Customer.Phone;
                    customer.Memo = wms_orders.Customer.Memo;
                }

                Video video = new Video();
                // The record time sent to the WMS comes from the PC clock, while the database row
                // gets the database server's time.
                video.RecordingTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                video.File = mp4_file_name;
                video.Url = userUrl;
                updates.customer = customer;
                updates.video = video;
                

                string updateJson=JsonConvert.SerializeObject(updates, Formatting.Indented);
                TaskResult results=this.Update(updateJson);
                if (!results.Success) {
                    RadMessageBox.Show(results.Message, "", MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                }

                wms_orders = null;
            }

            // Compression of the finished recording runs separately from the form, keyed by
            // tracking number. This must come before the text box is cleared below.
            compressor.Add(this.trackingNumberTBox.Text);

            this.trackingNumberTBox.Text = "";
            this.customerTBox.Text = "";
            this.phone1TBox.Text = "";
            this.phone2TBox.Text = "";
            this.addressTBox.Text = "";
            this.commentTBox.Text = "";
            this.product_dt.Clear();
            this.serialTextBox.Text = "";
            this.serialCheckedDropDownList.Items.Clear();
            this.trackingNumberTBox.Focus();
        }

        private delegate void SetUsedStorageSizeCallBack(bool warning, bool error, string text, int usedSizePercent);
        /// <summary>
        /// Updates the quota bar and the warning and error icons, marshalled to the UI thread when
        /// needed. It does nothing with a local or SQLite database, whose bar PackingCount hides.
        /// </summary>
        private void SetUsedCountSize(bool warning, bool error, string text, int usedSizePercent) {
            if (GlobalValue.Database.USE_LOCAL_DB || GlobalValue.Database.USE_SQLITE_DB)
                return;

            if (radStatusStrip1.InvokeRequired) {
                SetUsedStorageSizeCallBack callback = new SetUsedStorageSizeCallBack(SetUsedCountSize);
                Invoke(callback, new object[] { warning, error, text, usedSizePercent });
            }
            else {
                this.usedCountProgressBarElement.Value1 = usedSizePercent;
                this.usedCountProgressBarElement.Text = text;
                if (warning) {
                    this.warningLabelElement.Visibility = Telerik.WinControls.ElementVisibility.Visible;
                    this.warningLabelElement.ToolTipText = "포장 동영상 저장 공간의 90% 이상 사용중입니다.";
                } else {
                    this.warningLabelElement.Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
                }
                if (error) {
                    this.errorLabelElement.Visibility = Telerik.WinControls.ElementVisibility.Visible;
                    this.errorLabelElement.ToolTipText = "포장 동영상 저장 공간의 100% 사용하였습니다.";
                } else {
                    this.errorLabelElement.Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
                }
            }
        }

        private void cancelButton_Click(object sender, EventArgs e) {
            cancelPacking();
        }

        private void finishButton_Click(object sender, EventArgs e) {
            finishPacking();
        }

        /// <summary>
        /// Order-check mode only. It moves every unit left on the grid's current row to packed, so
        /// 수량 3 and 포장 1 become 0 and 4. In free mode it does nothing. It relies on the grid having
        /// a current row whenever product_dt has rows.
        /// </summary>
        private void PackAll() {
            if (!camera_success || !previewCapture.isRecording) {
                this.trackingNumberTBox.Focus();
                return;
            }
            if (product_dt.Rows.Count == 0) {
                this.barcodeTBox.Focus();
                return;
            }
            if ((GlobalValue.WMS.USE && GlobalValue.WMS.ENABLE && this.checkOrderToggleSwitch.Value) || (GlobalValue.Recording.USE_ORDER_DB && this.checkOrderToggleSwitch.Value)) {
                DataRowView rows = (DataRowView)productGridView.CurrentRow.DataBoundItem;
                int index = product_dt.Rows.IndexOf(rows.Row);
                int p = Convert.ToInt32(product_dt.Rows[index]["수량"]);
                int p2 = Convert.ToInt32(product_dt.Rows[index]["포장"]);
                product_dt.Rows[index]["수량"] = 0;
                product_dt.Rows[index]["포장"] = p2 + p;
                DisplayProductOnScreen();
            }

            this.barcodeTBox.Focus();
        }

        private void packAllButton_Click(object sender, EventArgs e) {
            PackAll();
        }

        /// <summary>
        /// In order-check mode it returns every packed unit on the current row to 수량, so 포장 4 and
        /// 수량 0 become 0 and 4. In free mode, where rows only exist because they were scanned, it
        /// deletes the current row.
        /// </summary>
        private void UnpackAll() {
            if(!camera_success || !previewCapture.isRecording) {
                this.trackingNumberTBox.Focus();
                return;
            }
            if (product_dt.Rows.Count == 0) {
                this.barcodeTBox.Focus();
                return;
            }
            
            if ((GlobalValue.WMS.USE && GlobalValue.WMS.ENABLE && this.checkOrderToggleSwitch.Value) || (GlobalValue.Recording.USE_ORDER_DB && this.checkOrderToggleSwitch.Value)) {
                DataRowView rows = (DataRowView)productGridView.CurrentRow.DataBoundItem;
                int index = product_dt.Rows.IndexOf(rows.Row);

                int p = Convert.ToInt32(product_dt.Rows[index]["포장"]);
                int p2 = Convert.ToInt32(product_dt.Rows[index]["수량"]);
                product_dt.Rows[index]["수량"] = p2 + p;
                product_dt.Rows[index]["포장"] = 0;
            } else {
                DataRowView rows = (DataRowView)productGridView.CurrentRow.DataBoundItem;
                int index = product_dt.Rows.IndexOf(rows.Row);
                product_dt.Rows[index].Delete();
            }
            DisplayProductOnScreen();

            this.barcodeTBox.Focus();
        }

        private void unpackAllButton_Click(object sender, EventArgs e) {
            UnpackAll();
        }

        // 버튼의 단축키 (KeyPreview) : 전체 포장 (F7), 전체 취소 (F8), 포장 완료 (F9), 포장 취소 (F10)
        private void PackingRecordForm_KeyDown(object sender, KeyEventArgs e) {
            // Setting Handled only for the four mapped keys leaves every other key to normal
            // processing.
            switch (e.KeyCode) {
                case Keys.F7: PackAll(); break;
                case Keys.F8: UnpackAll(); break;
                case Keys.F9: finishPacking(); break;
                case Keys.F10: cancelPacking(); break;
                default: return;
            }
            e.Handled = true;
        }

        private void PackingRecordForm_FormClosing(object sender, FormClosingEventArgs e) {

            // While recording, Yes finishes the packing and goes on with the close, and No cancels
            // the close. Closing is also refused while the compressor is still working.
            if (previewCapture.isRecording) {
                DialogResult rs = RadMessageBox.Show("현재 동영상 촬영중입니다. 종료하시겠습니까?","촬영중" ,MessageBoxButtons.YesNo, RadMessageIcon.Question);
                if (rs == DialogResult.Yes) {
                    finishPacking();
                } else {
                    e.Cancel = true;
                    return;
                }
            }

            // Also refused while the compressor is still working; the message counts
            // compressor.Count plus one files.
            if (compressor.IsThreading) {
                RadMessageBox.Show(string.Format("아직 처리중인 동영상 파일이 {0}개 있습니다. 완료 후, 종료하시기 바랍니다.", compressor.Count + 1)
                    , "", MessageBoxButtons.OK, RadMessageIcon.Info);
                e.Cancel = true;
                return;
            }

            // Teardown order: stop the preview, dispose the capture object, then unload the
            // plugin.
            previewCapture.stopPreview ();
            if(previewCapture != null) {
                previewCapture.Dispose();
                previewCapture = null;
            }
            
            if (wms_manager != null) {
                wms_manager.Unload();
            }
        }

        private void helpButtonElement_Click(object sender, EventArgs e) {
            Process.Start("https://help.example/ixnoria/12");
        }

        /// <summary>
        /// The alert shows the tracking number being recorded and stays until CloseDesktopAlert.
        /// </summary>
        private void ShowDesktopAlert(string trackingNumber) {
            radDesktopAlert.ContentImage = Resources.recording_33x20;
            radDesktopAlert.ContentText = string.Format("  송장번호 : {0}", trackingNumber);
            radDesktopAlert.Show();
        }

        private void CloseDesktopAlert() {
            radDesktopAlert.Hide();
        }

        private void serialTextBox_KeyPress(object sender, KeyPressEventArgs e) {
            if (e.KeyChar == Convert.ToChar(Keys.Return)) {
                AddSerialNumber(serialTextBox.Text);
            }
        }

        private void serialBtn_Click(object sender, EventArgs e) {
            AddSerialNumber(this.serialTextBox.Text);
        }

        /// <summary>
        /// Adds a serial number during a recording as a checked item. A text already in the list is
        /// rejected and nothing is added. The list feeds the overlay and the comma-joined serial
        /// column written by finishPacking.
        /// </summary>
        private void AddSerialNumber(string serialNumber) {
            if (!previewCapture.isRecording) {
                this.serialTextBox.Clear();
                this.trackingNumberTBox.Focus();
                return;
            }
            if (serialCheckedDropDownList.Items.IndexOf(serialNumber) >= 0) {
                if (GlobalValue.Screen.USE_AUTO_POPUP_CLOSE) {
                    messageBoxTimeout(string.Format("이미 등록된 시리얼 번호입니다. ({0})", serialNumber),
                                                "포장", MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                } else {
                    RadMessageBox.Show(string.Format("이미 등록된 시리얼 번호입니다. ({0})", serialNumber),
                                               "포장", MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                }
                this.serialTextBox.Clear();
                this.barcodeTBox.Focus();
                return;
            }
            RadCheckedListDataItem item = new RadCheckedListDataItem();
            item.Text = serialNumber;
            item.Checked = true;
            serialCheckedDropDownList.Items.Add(item);
            DisplayProductOnScreen();
            this.serialTextBox.Clear();
            this.barcodeTBox.Focus();
        }

        /// <summary>
        /// Builds the overlay table from the rows with 포장 above 0, plus one row per serial with
        /// 상품코드 "시리얼번호". Clone gives an empty table with the same columns because CopyToDataTable
        /// throws when there are no rows to copy.
        /// </summary>
        private void DisplayProductOnScreen() {
            DataTable dt2;
            if (product_dt.Select("포장 > 0").Length == 0) {
                dt2 = product_dt.Clone();
            } else {
                dt2 = product_dt.Select("포장 > 0").CopyToDataTable();
            }
                
            foreach (RadListDataItem item in serialCheckedDropDownList.Items) {
                DataRow row = dt2.NewRow();
                row["상품코드"] = "시리얼번호";
                row["상품바코드"] = "";
                row["상품명"] = item.Text;
                row["수량"] = 0;
                row["포장"] = 1;
                dt2.Rows.Add(row);
            }

            previewCapture.DisplayProductList(dt2);
        }

        /// <summary>
        /// Removing every serial also removes them from the overlay at once.
        /// </summary>
        private void deleteSerialButton_Click(object sender, EventArgs e) {
            serialCheckedDropDownList.Items.Clear();
            DisplayProductOnScreen();
        }

        /// <summary>
        /// Unchecking a serial removes it. A one-shot 10 ms timer defers the removal until this
        /// event handler has returned, so the item is not taken out of the list while its own
        /// change event is still running.
        /// </summary>
        private void serialCheckedDropDownList_ItemCheckedChanged(object sender, Telerik.WinControls.UI.RadCheckedListDataItemEventArgs e) {
            if (!e.Item.Checked) {
                System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
                
                timer.Interval = 10;
                timer.Tick += (object s, EventArgs args) => {
                    serialCheckedDropDownList.Items.Remove(e.Item);
                    timer.Stop();
                    DisplayProductOnScreen();
                };
                timer.Start();
            }
        }

        /// <summary>
        /// Enlarges the token text of the checked serials in the drop-down.
        /// </summary>
        private void serialCheckedDropDownList_TextBlockFormatting(object sender, TextBlockFormattingEventArgs e) {
            TokenizedTextBlockElement tokenizedTextBlockElement = e.TextBlock as TokenizedTextBlockElement;
            if (tokenizedTextBlockElement != null) {
                tokenizedTextBlockElement.Font = new Font("맑은 고딕", 14F, System.Drawing.FontStyle.Bold);
            }       
        }

        private void cancelBarcodeView_Click(object sender, EventArgs e) {
            cancelPacking();
        }

        private void finishBarcodeView_Click(object sender, EventArgs e) {
            finishPacking();
        }

        private void packAllBarcodeView_Click(object sender, EventArgs e) {
            PackAll();
        }

        private void unpackAllBarcodeView_Click(object sender, EventArgs e) {
            UnpackAll();
        }

        /// <summary>
        /// Shows a modal message box that closes itself. A 1-second timer is started before the
        /// blocking Show call and ticks while the box is open. After AUTO_POPUP_CLOSE_TIME ticks it
        /// closes the box with DialogResult.OK, so unattended questions resolve to OK. The timer is
        /// disposed once Show returns.
        /// </summary>
        private DialogResult messageBoxTimeout(string message, string title, MessageBoxButtons messageBoxButtons, RadMessageIcon radMessageIcon) {
            messagebox_timer = new System.Windows.Forms.Timer();
            messagebox_count = 0;
            messagebox_timer.Interval = messagebox_internal;
            messagebox_timer.Tick += new EventHandler(messageboxTimer_tick);
            messagebox_timer.Start();

            DialogResult rs = RadMessageBox.Show(message, title, messageBoxButtons, radMessageIcon);
            log.Debug("messageBoxTimeout-End");

            messagebox_timer.Stop();
            messagebox_timer.Dispose();
            return rs;
        }
        /// <summary>
        /// Each tick rewrites the caption of the box's "radButton1" button with the seconds left.
        /// With AUTO_POPUP_CLOSE_TIME 5, the caption reads "OK (4)" after one second and "OK (0)"
        /// on the fifth tick, when the box closes.
        /// </summary>
        private void messageboxTimer_tick(object sender, EventArgs e) {
            if (messagebox_count == 0) {
                messagebox_button_text = RadMessageBox.Instance.Controls["radButton1"].Text;    // 버튼의 원래 문자열
            }
            messagebox_count++;
            //count the ticks
            RadMessageBox.Instance.Controls["radButton1"].Text = string.Format("{0} ({1})", messagebox_button_text, GlobalValue.Screen.AUTO_POPUP_CLOSE_TIME - messagebox_count);
            //update the button
            if (messagebox_count >= GlobalValue.Screen.AUTO_POPUP_CLOSE_TIME) {
                messagebox_timer.Stop();
                //stop the timer

                RadMessageBox.Instance.DialogResult = DialogResult.OK;
                RadMessageBox.Instance.Close();
            }
        }

        /// <summary>
        /// The order-check mode cannot change during a recording, because packProduct and
        /// finishPacking read the switch to decide how scans and the WMS report are handled.
        /// e.Cancel keeps the old value.
        /// </summary>
        private void checkOrderToggleSwitch_ValueChanging(object sender, ValueChangingEventArgs e) {
            if (previewCapture != null) {
                if (!previewCapture.isRecording) {
                    this.trackingNumberTBox.Focus();
                } else {
                    if (GlobalValue.Screen.USE_AUTO_POPUP_CLOSE) {
                        messageBoxTimeout("동영상 촬영중에는 검수모드 설정을 변경할 수 없습니다.",
                                                   "오류", MessageBoxButtons.OK, RadMessageIcon.Error);

                    } else {
                        RadMessageBox.Show("동영상 촬영중에는 검수모드 설정을 변경할 수 없습니다.",
                                                   "오류", MessageBoxButtons.OK, RadMessageIcon.Error);
                    }
                    this.barcodeTBox.Focus();
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// The check runs at most twice. After each failed check, IxnoRiaEdge.exe is started
        /// from the application folder, and this waits for it to exit; after a second failed check
        /// it is launched once more and the result stays a failure. The result of the last check is
        /// returned. Any exception is returned as a failure carrying its message.
        /// </summary>
        private TaskResult InitializeEdgeBrowser() {
            TaskResult taskResult = new TaskResult();
            int maxTry = 2; // 시도 횟수
            try {
                for(int i=0;i<maxTry;i++) {
                    (bool success, string message) = wms_manager.Execute("CheckEdgeBrowser", null);
                    taskResult.Success = success;
                    taskResult.Message = message;

                    // 프로세스가 실행되어 있으면 종료
                    if (taskResult.Success) {
                        break;
                    } else {
                        log.Debug(string.Format("InitializeEdgeBrowser : {0}({1})",taskResult.Success,taskResult.Message));

                        string path = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
                        log.Debug(Path.Combine(path,"IxnoRiaEdge.exe"));
                        var proc = new Process {
                            StartInfo = new ProcessStartInfo {
                                FileName = Path.Combine(path, "IxnoRiaEdge.exe"),
                                UseShellExecute = true
                            }
                        };
                        proc.Start();
                        // WaitForExit blocks the UI thread until the helper process exits, before
                        // the browser check is repeated.
                        proc.WaitForExit();
                    }
                }
            }
            catch (Exception ex) {
                taskResult.Success = false;
                taskResult.Message = ex.Message;
            }
            log.Debug(string.Format("InitializeEdgeBrowser 결과 : 성공{0}({1})", taskResult.Success, taskResult.Message));
            return taskResult;
        }

        /// <summary>
        /// Returns the plugin's message text as the order JSON whatever its success flag is.
        /// searchOrder then deserializes it and reads the Success field inside the JSON.
        /// </summary>
        private string OrderList(string trackingNumber) {
            string result = "";

            (bool success, string message) = wms_manager.Execute("OrderList", new object[] { GlobalValue.WMS.ID, trackingNumber });
            result = message;
            log.Debug(result);

            return result;
        }

        /// <summary>
        /// Sends the serialized Updates JSON to the plugin and wraps its success flag and message.
        /// </summary>
        private TaskResult Update(string updateJson) {
            (bool success, string message)=wms_manager.Execute("Update", new object[] { updateJson });
            log.Debug(message);
            TaskResult taskResult = new TaskResult() {
                Success = success,
                Message = message
            };
            return taskResult;
        }

        /// <summary>
        /// Turns a value into text for a quoted SQL literal. A null value gives "", and each single
        /// quote is doubled, so it's becomes it''s. For MySQL, where backslash acts as an escape
        /// character inside strings, each backslash is doubled too; for SQLite it is left as is.
        /// </summary>
        private static string EscapeSql(object value) {
            string text = Convert.ToString(value) ?? "";
            text = text.Replace("'", "''");
            if (!GlobalValue.Database.USE_SQLITE_DB) {
                text = text.Replace("\\", "\\\\");
            }
            return text;
        }

        /// <summary>
        /// Releases the designer components together with the form.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

    }
}
