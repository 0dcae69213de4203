/*
 * Runs a packing-recording screen built around a DirectShow capture wrapper and a product grid.
 * Scanning a tracking number checks the monthly quota and any earlier return or packing rows,
 * loads the order from a reflectively loaded WMS module, from the sales_record table, or from
 * nothing, then inserts or resets a packing_record row and starts capture to an AVI named after
 * that number. Product barcodes scanned while recording move quantities from the remaining column
 * to the packed column and add video overlay entries; serial numbers are collected in a separate
 * list. Finishing stops capture, stamps the record with the MP4 name and serials, sends the
 * customer JSON back to WMS, and queues the number with the compressor. previewCapture.isRecording
 * gates nearly every action, and trackingNumberTBox.Text serves as the key of the open order until
 * finish or cancel clears it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Data;
using System.Xml;
using System.Reflection;
using System.Media;
using System.Linq;

using IxnoRia.GlobalValues;
using IxnoRia.Common;
using IxnoRia.Camera;
using IxnoRia.RayMySQL;

using Telerik.WinControls;
using Telerik.WinControls.UI;

using Newtonsoft.Json;

using DirectShowLib;

namespace IxnoRia.Packing
{
    public partial class PackingRecordForm_DirectShow2 : RadForm
    {
        #region MEMBER VALUE

        /// <summary>
        /// Its level is overwritten from GlobalValue.Logging.LOG_LEVEL in the constructor, so it is
        /// raised or lowered per installation.
        /// </summary>
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Gets one tracking number per finished packing in finishPacking; its start and finish
        /// events show and hide the status-bar compression label, and IsThreading blocks closing
        /// the form.
        /// </summary>
        private Camera.Compressor compressor;
        /// <summary>
        /// Owns the preview and capture graph; its isRecording flag decides whether scans start a
        /// new order or act on the open one.
        /// </summary>
        private PreviewCapture_smarttee2 previewCapture;

        /// <summary>
        /// Both names are derived from the tracking number in StartRecording; the AVI is what gets
        /// captured, while the MP4 name is what finishPacking writes into packing_record.file_name.
        /// </summary>
        private string avi_file_name = "";
        private string mp4_file_name = "";

        /// <summary>
        /// Backs productGridView; the quantity column holds what is still to pack and the packed
        /// column holds what has been scanned, so a line is complete when its quantity reaches 0.
        /// </summary>
        private DataTable product_dt;
        /// <summary>
        /// Filled only by LoadPorductList when USE_PRODUCT_DB is set, and only read under the same
        /// flag, to supply product codes, barcodes and names.
        /// </summary>
        private DataTable product_list_dt;

        /// <summary>
        /// Set to true only when all four device checks below succeed; preview, recording and every
        /// packing action require it.
        /// </summary>
        private bool camera_success = false;
        private bool camera_success_video = false;
        private bool camera_success_audio = false;
        private bool camera_success_codec = false;
        private bool camera_success_resolution = false;
        /// <summary>
        /// Starts as the number of packing records this month, rises by one at each StartRecording,
        /// and is compared with MAX_PACKING_COUNT for the quota and the usage bar.
        /// </summary>
        private int recording_count = 0;

        /// <summary>
        /// Kept so PlayWav can stop and dispose the previous sound before starting a new one.
        /// </summary>
        private SoundPlayer soundPlayer;
        private Assembly assembly; // 스피커 소리를 플레이하기 위한 WAV파일이 있는 프로젝트의 어셈블리

        /// <summary>
        /// These three are set by InitializeWMS; searchOrder and finishPacking invoke the methods
        /// Customer, Orders and Update on wms_object by name through wms_type.
        /// </summary>
        private Assembly wms_assembly;
        private Type wms_type;
        private Object wms_object;

        /// <summary>
        /// Tracks which of the two layouts OnSizeChanged applied last, so each maximize request
        /// flips between them.
        /// </summary>
        private bool FORM_MAXIMIZED = false;

        /// <summary>
        /// Checked together with GlobalValue.Setting.VOICE_NOTIFICATION before each start, finish
        /// or cancel sound.
        /// </summary>
        private bool SPEAKER_ON = true;

        /// <summary>
        /// Filled from the WMS Customer JSON in searchOrder and serialized back to WMS Update in
        /// finishPacking; the order-database miss path sets it to null.
        /// </summary>
        private Customer customer;

        /// <summary>
        /// Holds the full path of the WMS DLL, built in InitializeWMS as the startup folder plus
        /// GlobalValue.WMS.CODE plus ".dll".
        /// </summary>
        private string wms_dll_file = "";

        /// <summary>
        /// Created only when USE_AUTO_STOP is set, and every Start and Stop call is guarded by the
        /// same flag, so it is never touched while null.
        /// </summary>
        private System.Windows.Forms.Timer recording_timer;

        #endregion

        #region CONTROLS

        private System.ComponentModel.IContainer components;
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

        #endregion

        #region CUSTOM CLASS

        /// <summary>
        /// Matches the JSON the WMS Customer method returns and is serialized back unchanged for
        /// Update; searchOrder stores the first OrderNumber entry on the record and calls Orders
        /// once per entry.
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
        }

        #endregion


        // 메시지 박스 자동 닫기
        private System.Windows.Forms.Timer messagebox_timer;
        /// <summary>
        /// Counts timer ticks since the current auto-closing message box opened; messageBoxTimeout
        /// resets it to 0 each time.
        /// </summary>
        private int messagebox_count = 0;
        /// <summary>
        /// Tick length in milliseconds, so GlobalValue.Screen.AUTO_POPUP_CLOSE_TIME is effectively
        /// a number of seconds.
        /// </summary>
        private int messagebox_internal = 1000;
        /// <summary>
        /// Button caption captured on the first tick so each countdown suffix is added to the plain
        /// caption, not to one that already has a suffix.
        /// </summary>
        private string messagebox_button_text = "";

        /// <summary>
        /// The order matters: the grid and product_dt must exist before any scan, the compressor
        /// and camera before the Load and Shown handlers use them, and PackingCount last so the
        /// usage bar reflects this month's records.
        /// </summary>
        public PackingRecordForm_DirectShow2()
        {
            ((log4net.Repository.Hierarchy.Logger)log.Logger).Level = GlobalValue.Logging.LOG_LEVEL;

            InitializeComponent();

            // Note that PackingCount reads the current time through a default MySQL connection
            // even when the count itself comes from SQLite.
            InitializeCustomComponent();

            InitializeGridView();

            InitializeCompressor();

            InitializeCamera(); 

            PackingCount();

        }

        /// <summary>
        /// Applies the title bar and border colours, caps and locks the split panels, configures
        /// the desktop alert, shows status-bar elements only for the sync features that are
        /// enabled, and creates the auto-stop timer.
        /// </summary>
        private void InitializeCustomComponent()
        {
            // Set the chrome of the form
            this.FormElement.TitleBar.FillPrimitive.GradientStyle = Telerik.WinControls.GradientStyles.Solid;
            this.FormElement.TitleBar.FillPrimitive.BackColor = FormSetting.ChildFormColor;
            this.FormElement.TitleBar.FillPrimitive.NumberOfColors = 1;
            this.FormElement.Border.ForeColor = FormSetting.ChildFormBorderColor;

            // Keeps the right-hand info column at most 220 pixels wide and the lower-right pane at
            // most 317 pixels tall, alongside the fixed splitters below.
            splitPanel2.SizeInfo.MaximumSize = new System.Drawing.Size(220, 0);
            splitPanel6.SizeInfo.MaximumSize = new System.Drawing.Size(0, 317);

            radSplitContainer1.Splitters[0].Fixed = true;
            radSplitContainer2.Splitters[0].Fixed = true;
            radSplitContainer3.Splitters[0].Fixed = true;

            radSplitContainer1.SplitterWidth = 4;
            radSplitContainer2.SplitterWidth = 4;
            radSplitContainer3.SplitterWidth = 4;

            (cameraPageView.ViewElement as RadPageViewStripElement).StripButtons = Telerik.WinControls.UI.StripViewButtons.All;
            (customerPageView.ViewElement as RadPageViewStripElement).StripButtons = Telerik.WinControls.UI.StripViewButtons.All;
            (productPageView.ViewElement as RadPageViewStripElement).StripButtons = Telerik.WinControls.UI.StripViewButtons.All;
            (barcodePageView.ViewElement as RadPageViewStripElement).StripButtons = Telerik.WinControls.UI.StripViewButtons.All;

            // The alert never closes by itself; ShowDesktopAlert shows it when recording starts
            // and CloseDesktopAlert hides it on finish or cancel.
            radDesktopAlert.AutoClose = false;
            radDesktopAlert.ShowOptionsButton = false;
            radDesktopAlert.ShowPinButton = false;
            radDesktopAlert.Popup.AlertElement.CaptionElement.CaptionGrip.Font = new System.Drawing.Font("맑은 고딕", 10f, System.Drawing.FontStyle.Bold);
            radDesktopAlert.Popup.AlertElement.ContentElement.Font = new System.Drawing.Font("맑은 고딕", 11f, System.Drawing.FontStyle.Bold);
            radDesktopAlert.Popup.AlertElement.BackColor = IxnoRia.GlobalValues.FormSetting.ParentFormColor;
            radDesktopAlert.Popup.AlertElement.BorderColor = IxnoRia.GlobalValues.FormSetting.ParentFormBorderColor;

            // 주문 동기화
            if(GlobalValue.Recording.USE_ORDER_DB)
            {
                orderSyncSeparator.Visibility = ElementVisibility.Visible;
                orderDataLabelElement.Visibility = ElementVisibility.Visible;
            }
            // The toggle only becomes usable when an order source exists; its Value then picks
            // between verification against the order list and scan-only mode in searchOrder,
            // packProduct, PackAll and UnpackAll.
            if (GlobalValue.Recording.USE_ORDER_DB || (GlobalValue.WMS.USE && GlobalValue.WMS.ENABLE))
            {
                checkOrderToggleSwitch.ReadOnly = false;
                checkOrderToggleSwitch.ToggleStateMode = ToggleStateMode.Drag;
                checkOrderToggleSwitch.Value = true;
            }

            // 제품 동기화
            if (GlobalValue.Product.USE_PRODUCT_DB)
            {
                productSyncSeparator.Visibility = ElementVisibility.Visible;
                productDataLabelElement.Visibility = ElementVisibility.Visible;
            }
            if(GlobalValue.Product.USE_PRODUCT_DB && GlobalValue.Product.REPLACE_NAME_WITH_DB)
            {
                nameChangeBarSeparator.Visibility = ElementVisibility.Visible;
                productNameLabelElement.Visibility = ElementVisibility.Visible;
            }

            // 비디오 동기화
            if(GlobalValue.Recording.USE_VIDEO_SYNC)
            {
                videoSyncSeparator.Visibility = ElementVisibility.Visible;
                videoSyncLabelElement.Visibility = ElementVisibility.Visible;
            }

            // PlayWav reads its WAV files from this assembly's embedded manifest resources.
            assembly = Assembly.GetExecutingAssembly();

            // recording_timer 생성
            if(GlobalValue.Recording.USE_AUTO_STOP)
            {
                recording_timer = new System.Windows.Forms.Timer();
                // STOP_TIMEOUT is in minutes; for example 10 gives 10 × 60 × 1000 = 600000 ms
                // between ticks.
                recording_timer.Interval = GlobalValue.Recording.STOP_TIMEOUT * 60 * 1000;
                recording_timer.Tick += Recording_timer_Tick;
            }
        }

        /// <summary>
        /// Fires after the configured maximum recording time. If the user picks Cancel, the timer
        /// keeps running and asks again one interval later. If the user picks OK, or the popup
        /// closes itself (messageBoxTimeout closes with OK), the timer stops and the open packing
        /// is finished.
        /// </summary>
        private void Recording_timer_Tick(object sender, EventArgs e)
        {
            log.Debug(string.Format("레코딩 타이머 종료 ({0})", recording_timer.Interval));

            DialogResult ret = messageBoxTimeout(string.Format("지정된 최대 레코딩 시간 ({0}분) 되었습니다. 레코딩을 종료하시겠습니까?", GlobalValue.Recording.STOP_TIMEOUT), "오류", MessageBoxButtons.OKCancel, RadMessageIcon.Error);
            log.Debug(string.Format("DialogResult : {0}",ret.ToString()));
            if (ret == DialogResult.Cancel)
            {
                return;
            }
            recording_timer.Stop();

            if (previewCapture.isRecording)
            {
                finishPacking();
            }
        }
        /// <summary>
        /// The compressor events only toggle status-bar visibility, so these handlers assume they
        /// run where UI elements may be changed.
        /// </summary>
        private void InitializeCompressor()
        {
            compressor = new Camera.Compressor();
            compressor.startCompressorEvent += Compressor_startCompressorEvent;
            compressor.finishCompressorEvent += Compressor_finishCompressorEvent;
        }
        /// <summary>
        /// Shows the compression indicator while the compressor is working;
        /// Compressor_finishCompressorEvent hides it again.
        /// </summary>
        private void Compressor_startCompressorEvent()
        {
            compressorSeparator.Visibility = ElementVisibility.Visible;
            compressorLabelElement.Visibility = ElementVisibility.Visible;
        }

        private void Compressor_finishCompressorEvent()
        {
            compressorSeparator.Visibility = ElementVisibility.Collapsed;
            compressorLabelElement.Visibility = ElementVisibility.Collapsed;
        }

        /// <summary>
        /// Checks each configured device name by exact match against the lists reported by
        /// previewCapture, and sets a filter plus a success flag for each match. The video device,
        /// codec, audio device and resolution are checked independently, so every failure is logged
        /// even when an earlier one already failed.
        /// </summary>
        private void InitializeCamera()
        {
            previewCapture = new PreviewCapture_smarttee2();

            // 장치 초기화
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
            
            // The codec must both exist on the machine and have a name starting with "x264vfw";
            // any other installed codec is logged as an error and leaves camera_success_codec
            // false.
            if (previewCapture.getVideoCodecs().IndexOf(GlobalValue.Recording.CODEC) >= 0)
            {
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
            

            // 해상도 확인
            ArrayList resolutions = previewCapture.getResolution(GlobalValue.Recording.VIDEO);
            // This string has to equal one entry from getResolution character for character, for
            // example "TYPE : 1280 X 720 [30 FPS]"; the on-screen label below omits the space
            // before FPS and is not used for matching.
            string resolution = string.Format("{0} : {1} X {2} [{3} FPS]", GlobalValue.Recording.TYPE, GlobalValue.Recording.WIDTH, GlobalValue.Recording.HEIGHT, GlobalValue.Recording.FPS);
            if (resolutions.IndexOf(resolution) >= 0)
            {
                log.Debug(string.Format("카메라 초기화 (해상도) : 성공({0})", resolution));
                previewCapture.SetResultion(GlobalValue.Recording.TYPE, GlobalValue.Recording.WIDTH, GlobalValue.Recording.HEIGHT, GlobalValue.Recording.FPS);
                cameraLabel.Text = string.Format("DS : {0}", GlobalValue.Recording.VIDEO);
                resolutionLabel.Text = string.Format("{0} : {1} X {2} [{3}FPS]", GlobalValue.Recording.TYPE, GlobalValue.Recording.WIDTH, GlobalValue.Recording.HEIGHT, GlobalValue.Recording.FPS);
                camera_success_resolution = true;
            }
            else
            {
                log.Error(string.Format("카메라 초기화 (해상도) : 오류({0})", resolution));
                
            }
            
            // One failed check leaves camera_success false, which makes the Shown handler report a
            // camera error and close the form.
            if(camera_success_audio && camera_success_codec && camera_success_resolution && camera_success_video)
            {
                camera_success = true;
            }
        }
        /// <summary>
        /// Builds product_dt with five columns bound to the grid: product code (hidden), barcode,
        /// name, remaining quantity and packed count. The code column stays in the table because
        /// the overlay calls and product DB lookups use it.
        /// </summary>
        private void InitializeGridView()
        {
            product_dt = new DataTable();
            product_dt.Columns.Add("상품코드", typeof(string));
            product_dt.Columns.Add("상품바코드", typeof(string));
            product_dt.Columns.Add("상품명", typeof(string));
            product_dt.Columns.Add("수량", typeof(int));
            product_dt.Columns.Add("포장", typeof(int));

            this.productGridView.DataSource = product_dt;
            // Every column is centred first, then the name column alone is switched to left
            // alignment.
            for (int i = 0; i < this.productGridView.ColumnCount; i++)
            {
                this.productGridView.Columns[i].TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            }
            this.productGridView.Columns["상품명"].TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.productGridView.Columns["상품코드"].IsVisible = false;

            this.productGridView.Columns["상품코드"].MinWidth = 60;
            this.productGridView.Columns["상품바코드"].MinWidth = 130;
            this.productGridView.Columns["상품바코드"].MaxWidth = 130;
            this.productGridView.Columns["상품명"].MinWidth = 100;
            this.productGridView.Columns["수량"].MinWidth = 50;
            this.productGridView.Columns["수량"].MaxWidth = 50;
            this.productGridView.Columns["포장"].MinWidth = 50;
            this.productGridView.Columns["포장"].MaxWidth = 50;

            this.productGridView.TableElement.TableHeaderHeight = 35;
            this.productGridView.TableElement.RowHeight = 35;

            // Sizes the columns once against the still-empty table; packProduct repeats this in
            // scan-only mode after adding a row.
            this.productGridView.BestFitColumns(BestFitColumnMode.AllCells);

            // 컬럼 헤더명 한글로 변경
            Telerik.WinControls.Localization.LocalizationProvider<Telerik.WinControls.UI.Localization.RadGridLocalizationProvider>.CurrentProvider = new GridViewLocalization();

            // 조건부 서식 추가 - 수량이 0인 경우 : 연하늘
            ConditionalFormattingObject c_pack = new ConditionalFormattingObject("Pakced", Telerik.WinControls.UI.ConditionTypes.Equal, "0", "", true);
            // Rows whose remaining quantity equals 0 are painted pale green, which in verification
            // mode marks lines that are fully packed.
            c_pack.RowBackColor = System.Drawing.Color.PaleGreen;
            this.productGridView.Columns["수량"].ConditionalFormattingObjectList.Add(c_pack);
        }

        /// <summary>
        /// Counts this month's packing records for the customer into recording_count and draws the
        /// usage bar with warning and error flags. In local or SQLite mode the bar is hidden and
        /// SetUsedCountSize returns without drawing.
        /// </summary>
        private void PackingCount()
        {
            if(GlobalValue.Database.USE_LOCAL_DB || GlobalValue.Database.USE_SQLITE_DB)
            {
                usedCountSeparator.Visibility = ElementVisibility.Collapsed;
                videoLabelElement.Visibility = ElementVisibility.Collapsed;
                usedCountProgressBarElement.Visibility= ElementVisibility.Collapsed;
            }

            // MAX_PACKING_COUNT is the monthly quota that searchOrder and packProduct enforce
            // outside local and SQLite modes.
            log.Debug(string.Format("최대 촬영 가능 수 : {0}",GlobalValue.Recording.MAX_PACKING_COUNT));

            IxnoRia.RayMySQL.MySQL myDB = new RayMySQL.MySQL();


            // MySQL 현재 일시
            string sql = "SELECT NOW()";
            // The month window comes from the database server clock rather than the local clock.
            DateTime now = Convert.ToDateTime(myDB.Query(sql).Rows[0]["NOW()"]);
            log.Debug(string.Format("현재 시간 : {0}",now.ToString("yyyy-MM-dd HH:mm:ss")));

            // 2016-12-01 00:00:00
            string monthly_start = string.Format("{0}-{1:D2}-01 00:00:00",now.Year,now.Month);
            // 2016-12-31 23:59:59
            string monthly_end = string.Format("{0}-{1:D2}-{2:D2} 23:59:59",now.Year,now.Month,System.DateTime.DaysInMonth(now.Year,now.Month));

            // 당월 완료 촬영 수 구하기
            sql = string.Format("SELECT COUNT(seq) FROM packing_record WHERE customer_id = '{0}'", EscapeSql(GlobalValue.Customer.ID));
            // Both branches count the same rows and differ only in the date functions used; the
            // window runs from day 01 00:00:00 to the last day at 23:59:59, for example day 30 in
            // a 30-day month.
            if (GlobalValue.Database.USE_SQLITE_DB)
            {
                sql += string.Format(" AND record_time between datetime('{0}') and datetime('{1}')", monthly_start, monthly_end);
                RayMySQL.SQLite sqlit = new RayMySQL.SQLite(GlobalValue.Database.SQLITE_CONNTECTION_STRING);
                recording_count = Convert.ToInt32(sqlit.QueryEx(sql).Rows[0]["COUNT(seq)"]);
            }
            else
            {
                sql += string.Format(" AND record_time between date_format('{0}','%Y-%m-%d %H:%i:%s') and date_format('{1}','%Y-%m-%d  %H:%i:%s')", monthly_start, monthly_end);
                RayMySQL.MySQL mysql = new RayMySQL.MySQL(GlobalValue.Database.DATA_CONNECTION_STRING);
                recording_count = Convert.ToInt32(mysql.QueryEx(sql).Rows[0]["COUNT(seq)"]);
            }
            log.Debug(string.Format("촬영 수 : {0}",recording_count));

            bool warning = false;
            bool error = false;

            // Rounded with Convert.ToInt32, which rounds halves to even: 179 of 200 gives 89.5 →
            // 90 and raises the warning, 45 of 50 gives exactly 90, and 500 of 500 gives 100 and
            // raises the error. Unlike finishPacking, values above 100 are not capped here.
            int usedSizePercent = Convert.ToInt32((double)recording_count / (double)GlobalValue.Recording.MAX_PACKING_COUNT * 100);
            log.Debug(string.Format("촬영 % : {0}",usedSizePercent));
            if (usedSizePercent >= 90 && usedSizePercent < 100)
            {
                warning = true;
            }
            else if (usedSizePercent >= 100)
            {
                error = true;
            }

            string text = string.Format("{0}% 사용중 ({1}/{2})",usedSizePercent, recording_count, GlobalValue.Recording.MAX_PACKING_COUNT);
            // Camera Free Space.
            SetUsedCountSize(warning, error, text, usedSizePercent);
        }

        // SQL 문자열 리터럴 이스케이프
        private static string EscapeSql(object value)
        {
            // Prepares a value for a single-quoted SQL literal. Null becomes an empty string,
            // single quotes are doubled for both engines, and backslashes are doubled only for
            // MySQL, which treats a backslash as an escape inside string literals while SQLite
            // does not. For example O'Brien\x becomes O''Brien\\x on MySQL.
            string text = Convert.ToString(value) ?? "";
            if (!GlobalValue.Database.USE_SQLITE_DB)
            {
                text = text.Replace("\\", "\\\\");
            }
            return text.Replace("'", "''");
        }

        /// <summary>
        /// Loads every product_list row for the customer once, at form load, so later code and
        /// barcode lookups in searchOrder and packProduct run in memory through DataTable.Select.
        /// </summary>
        private void LoadPorductList()
        {
            string sql = string.Format("SELECT * FROM product_list WHERE customer_id = '{0}'", EscapeSql(GlobalValue.Customer.ID));

            if(GlobalValue.Database.USE_SQLITE_DB)
            {
                IxnoRia.RayMySQL.SQLite sqlite = new RayMySQL.SQLite(GlobalValue.Database.SQLITE_CONNTECTION_STRING);
                product_list_dt = sqlite.QueryEx(sql);
            }
            else
            {
                IxnoRia.RayMySQL.MySQL mysql = new RayMySQL.MySQL(GlobalValue.Database.DATA_CONNECTION_STRING);
                product_list_dt = mysql.QueryEx(sql);
            }
            
        }
        // 연동 모듈 초기화
        private bool InitializeWMS()
        {
            // Returns false and logs at the first failed step: file not found, null assembly, no
            // modules, type "<CODE>.WMS" not found in the first module, or a null instance. The
            // type needs a public parameterless constructor for Activator.CreateInstance.
            bool ret = false;

            wms_dll_file = string.Format("{0}\\{1}.dll", Application.StartupPath, GlobalValue.WMS.CODE);
            log.Info(string.Format("고객 DLL FILE : {0}", wms_dll_file));
            if (!File.Exists(wms_dll_file))
            {
                log.Error("WMS 연동 DLL 파일이 존재하지 않습니다.");
                return ret;
            }

            // Assembly.LoadFile needs the absolute path built above; the loaded assembly stays in
            // the process for its lifetime.
            wms_assembly = Assembly.LoadFile(wms_dll_file);
            if (wms_assembly == null)
            {
                log.Error("WMS 연동 DLL 파일 로드 중 오류가 발생하였습니다.");
                return ret;
            }
            Module[] mods = wms_assembly.GetModules();
            if (mods.Length == 0)
            {
                log.Error("WMS 연동 DLL 파일내 Module이 0 개 입니다.");
                return ret;
            }

            // Only the first module is searched, and the namespace must equal
            // GlobalValue.WMS.CODE.
            wms_type = mods[0].GetType(string.Format("{0}.WMS", GlobalValue.WMS.CODE));
            if (wms_type == null)
            {
                log.Error("WMS 연동 DLL 파일내 Type 이 Null 입니다.");
                return ret;
            }
            wms_object = Activator.CreateInstance(wms_type);
            if (wms_object == null)
            {
                log.Error("WMS 연동 DLL 파일의 Instance 생성 중 오류가 발생하였습니다.");
            }
            else
            {
                ret = true;
            }

            return ret;

        }

        /// <summary>
        /// Preview starts only after every device check has passed; the Shown handler deals with
        /// the failure case.
        /// </summary>
        private void PackingRecordForm_Load(object sender, EventArgs e)
        {
            if (camera_success)
            {
                previewCapture.startPreview(viewPanel);
            }

            // 제품 DB 사용시 제품 리스트 가져오기
            if(GlobalValue.Product.USE_PRODUCT_DB)
            {
                // Loaded before the first scan, since both order paths and scan-only mode read
                // product_list_dt under USE_PRODUCT_DB.
                LoadPorductList();
            }
        }

        private void PackingRecordForm_Shown(object sender, EventArgs e)
        {
            // 촬영 장치 체크
            if(!camera_success)
            {
                // Each failed condition here shows a message and then asks the form to close:
                // camera setup, WMS module loading, and an unreachable sync folder.
                RadMessageBox.Show(string.Format("카메라가 연결되지 않았거나 코덱등 설정에 문제가 있습니다.\n({0})", GlobalValue.Recording.VIDEO), "카메라 오류", MessageBoxButtons.OK, RadMessageIcon.Error);
                this.Close();
            }

            // WMS 사용시 연동 모듈 체크
            if(GlobalValue.WMS.USE && GlobalValue.WMS.ENABLE)
            {
                // The WMS module is loaded here rather than in the constructor, so its failure can
                // be reported to the user after the form is visible.
                bool ret = InitializeWMS();
                if(!ret)
                {
                    RadMessageBox.Show("WMS 시스템과의 연동에 문제가 있습니다. 고객센터로 문의 바랍니다.", "", MessageBoxButtons.OK, RadMessageIcon.Info);
                    this.Close();
                }
            }

            // 포장 동영상 Sync 설정 체크
            if(GlobalValue.Recording.USE_VIDEO_SYNC && !Directory.Exists(GlobalValue.Recording.SYNC_PATH))
            {
                // The warning label reuses the element that SetUsedCountSize also shows and hides
                // for quota usage.
                warningLabelElement.Visibility = ElementVisibility.Visible;
                warningLabelElement.ToolTipText = "포장 동영상 싱크 설정이 되어 있으나 싱크 폴더에 접속할 수 없습니다.";
                RadMessageBox.Show("포장 동영상 싱크 설정이 되어 있으나 싱크 폴더에 접속할 수 없습니다.\n환경설정 메뉴에서 싱크 폴더를 확인하시기 바랍니다.", "", MessageBoxButtons.OK, RadMessageIcon.Info);
                this.Close();
            }

            // Starts the workflow at the tracking-number box, since a tracking number is the first
            // scan of every order.
            trackingNumberTBox.Focus();
        }
        /// <summary>
        /// Intercepts every maximize request: the window is put back to Normal and then flips
        /// between docked-fill with a fixed border and undocked with a sizable border. The base
        /// handler runs only for non-maximize size changes.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            if (this.WindowState == FormWindowState.Maximized)
            {
                this.WindowState = FormWindowState.Normal;

                if (!FORM_MAXIMIZED)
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
            }
            else
            {
                base.OnSizeChanged(e);
            }
        }

        /// <summary>
        /// Keeps the video window matched to the panel's new size.
        /// </summary>
        private void viewPanel_SizeChanged(object sender, EventArgs e)
        {
            previewCapture.UpdateVideo(viewPanel);
        }

        private void productGridView_ViewCellFormatting(object sender, CellFormattingEventArgs e)
        {
            if (e.CellElement is GridHeaderCellElement)
            {
                e.CellElement.BackColor = System.Drawing.Color.LightGray;
            }
        }

        /// <summary>
        /// Clearing IsCurrent on every formatted cell hides the current-cell highlight while
        /// CurrentRow still moves to the line just packed.
        /// </summary>
        private void productGridView_CellFormatting(object sender, CellFormattingEventArgs e)
        {
            if (e.CellElement.IsCurrent)
            {
                e.CellElement.IsCurrent = false;
            }
        }

        /// <summary>
        /// These two let outside code ask whether a recording or a compression is still running.
        /// </summary>
        public bool IsRecording()
        {
            return previewCapture.isRecording;
        }

        public bool IsCompressing()
        {
            return compressor.IsThreading;
        }

        #region EVENT_HANDLER

        /// <summary>
        /// The button and the Enter key both send the box text to searchOrder; InputTrackingNumber
        /// does the same for scanner input.
        /// </summary>
        private void trackingNumberBtn_Click(object sender, EventArgs e)
        {
            searchOrder(trackingNumberTBox.Text);
        }

        private void trackingNumberTBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (Char)13)
            {
                searchOrder(trackingNumberTBox.Text);
            }
        }

        // 사용자 송장 바코드 촬영 Event 처리
        public void InputTrackingNumber(string barcode)
        {
            // May be called from a scanner thread; when it is, the call is re-sent to the UI
            // thread through Invoke and this method runs again there. CR and LF that the scanner
            // appends are then removed.
            log.Debug(string.Format("바코드 이벤트 : {0}", barcode));
            if (this.trackingNumberTBox.InvokeRequired)
            {
                InputTrackingNumberCallBack d = new InputTrackingNumberCallBack(InputTrackingNumber);
                this.Invoke(d, new object[] { barcode });
            }
            else
            {
                string val = barcode.Replace("\r", "").Replace("\n", "");
                // While recording, the box still holds the open order's number, which
                // finishPacking and cancelPacking use as their key, so it is left alone and
                // searchOrder only reports that recording is in progress.
                if (!previewCapture.isRecording)
                {
                    this.trackingNumberTBox.Text = val;
                }
                searchOrder(val);
            }
        }

        // 송장 바코드 처리 함수
        private void searchOrder(string tracking_number)
        {
            // 촬영중인 경우
            if (previewCapture.isRecording)
            {
                // Every user message in this class takes one of two paths: messageBoxTimeout,
                // which closes itself after AUTO_POPUP_CLOSE_TIME seconds, or a plain
                // RadMessageBox.
                if(GlobalValue.Screen.USE_AUTO_POPUP_CLOSE)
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

            // Empty input and the four command barcodes from BarcodeAction are dropped here,
            // because those commands only mean something in packProduct during a recording.
            if (tracking_number == "" ||
                tracking_number == "2016090600001" ||
                tracking_number == "2016090600002" ||
                tracking_number == "2016090600005" ||
                tracking_number == "2016090600006"
                )
            {
                trackingNumberTBox.Text = "";
                trackingNumberTBox.Focus();
                return;
            }

            log.Debug(string.Format("Tracking Number : {0}", tracking_number));

            // Set when the user chooses to record a number that already has a packing video; it
            // turns the INSERT below into an UPDATE that resets the existing row.
            bool re_packing = false;

            statusText.Image = null;
            statusText.Text = "";

            // 사용가능 횟수 초과할 경우 
            if (GlobalValue.Database.USE_SQLITE_DB || GlobalValue.Database.USE_LOCAL_DB)
            {
                // DO NOTHING
            }
            else
            {
                // The quota applies only in central MySQL mode. For example, with
                // MAX_PACKING_COUNT 500 and recording_count 500 the difference is 0 and the scan
                // is refused.
                if (GlobalValue.Recording.MAX_PACKING_COUNT - recording_count <= 0)
                {
                    RadMessageBox.Show(string.Format("사용 가능한 포장 촬영 횟수를 모두 사용하였습니다. ({0}회)", GlobalValue.Recording.MAX_PACKING_COUNT), "알림", MessageBoxButtons.OK, RadMessageIcon.Info);
                    trackingNumberTBox.Text = "";
                    trackingNumberTBox.Focus();
                    return;
                }
            }

            // 반품 동영상 체크
            int count = 0;
            // If any return record exists for this tracking number, packing is refused outright;
            // this check runs before the packing-record check.
            string sql = string.Format("SELECT tracking_number FROM packing_record WHERE customer_id = '{0}' AND tracking_number = '{1}' AND type = '반품'", EscapeSql(GlobalValue.Customer.ID), EscapeSql(tracking_number));
            if (GlobalValue.Database.USE_SQLITE_DB)
            {
                RayMySQL.SQLite sqlt = new RayMySQL.SQLite(GlobalValue.Database.SQLITE_CONNTECTION_STRING);
                count = sqlt.QueryEx(sql).Rows.Count;
            }
            else
            {
                RayMySQL.MySQL mysql = new RayMySQL.MySQL(GlobalValue.Database.DATA_CONNECTION_STRING);
                count = mysql.QueryEx(sql).Rows.Count;
            }
            if (count > 0)
            {
                if(GlobalValue.Screen.USE_AUTO_POPUP_CLOSE)
                {
                    messageBoxTimeout(string.Format("해당 송장번호 ({0}) 에 대한 반품 동영상이 존재합니다.", tracking_number), "오류", MessageBoxButtons.OK, RadMessageIcon.Error);   
                }
                else
                {
                    RadMessageBox.Show(string.Format("해당 송장번호 ({0}) 에 대한 반품 동영상이 존재합니다.", tracking_number), "오류", MessageBoxButtons.OK, RadMessageIcon.Error);   
                }
                trackingNumberTBox.Text = "";
                trackingNumberTBox.Focus();
                return;
            }

            count = 0;
            // When a packing record exists, answering No leaves a warning in the status bar and
            // stops; answering Yes continues with re_packing set.
            sql = string.Format("SELECT tracking_number FROM packing_record WHERE customer_id = '{0}' AND tracking_number = '{1}' AND type = '포장'", EscapeSql(GlobalValue.Customer.ID), EscapeSql(tracking_number));
            if (GlobalValue.Database.USE_SQLITE_DB)
            {
                RayMySQL.SQLite mysql = new RayMySQL.SQLite(GlobalValue.Database.SQLITE_CONNTECTION_STRING);
                count = mysql.QueryEx(sql).Rows.Count;
            }
            else
            {
                RayMySQL.MySQL mysql = new RayMySQL.MySQL(GlobalValue.Database.DATA_CONNECTION_STRING);
                count = mysql.QueryEx(sql).Rows.Count;
            }
            // 포장 동영상이 존재하면 
            if (count > 0)
            {
                // This prompt always uses a plain message box, never the auto-closing one.
                if (RadMessageBox.Show("해당 송장번호에 대한 포장 동영상이 존재합니다. 다시 촬영하시겠습니까?", "", MessageBoxButtons.YesNo, RadMessageIcon.Info) == System.Windows.Forms.DialogResult.No)
                {
                    statusText.Image = Properties.Resources.warning_20x20;
                    statusText.Text = string.Format("해당 송장번호 ({0}) 에 대한 포장 동영상이 존재합니다.",tracking_number);

                    trackingNumberTBox.Text = "";
                    trackingNumberTBox.Focus();
                    return;
                }
                else
                {
                    // 리패킹
                    re_packing = true;
                }
            }

            // 주문 리스트에서 정보 가져오기
            string OrderNumber = "";
            // These locals default to empty strings and keep them in scan-only mode, so the
            // inserted record then holds only the tracking number and login user.
            string CustomerName = "";
            string CustomerPhone = "";
            string CarrierName = "";
            string TrackingNumber = tracking_number;
            // WMS path: Customer(tracking number) returns a JSON string, where an empty string
            // means no such order. Orders(order number) returns a serialized DataSet whose
            // "Table1" must have Code, Barcode, Name and Quantity columns.
            if(GlobalValue.WMS.USE && GlobalValue.WMS.ENABLE)
            {
                object o = wms_type.GetMethod("Customer").Invoke(wms_object, new object[] { tracking_number });
                log.Debug(string.Format("고객정보:{0}", o.ToString()));
                if (o.ToString() != "")
                {
                    // JSON 역직렬화
                    customer = JsonConvert.DeserializeObject<Customer>(o.ToString());

                    customerTBox.Text = customer.Name;
                    phone1TBox.Text = customer.Phone;
                    phone2TBox.Text = "";  // 연동 모듈에서는 연락처2가 없음
                    addressTBox.Text = customer.Address;
                    commentTBox.Text = customer.Memo;

                    // Only the first order number goes on the packing record, but the loop below
                    // fetches products for every order number.
                    OrderNumber = customer.OrderNumber[0];
                    CustomerName = customer.Name;
                    CustomerPhone = customer.Phone;
                    CarrierName = customer.Carrier;
                    TrackingNumber = tracking_number;

                    // 상품 리스트를 가져옴
                    for (int x = 0; x < customer.OrderNumber.Count; x++)
                    {
                        object oo = wms_type.GetMethod("Orders").Invoke(wms_object, new object[] { customer.OrderNumber[x] });
                        if (oo.ToString() != "")
                        {
                            // product_dt is not cleared here; finishPacking and cancelPacking
                            // empty it, so these rows are appended to whatever the previous order
                            // left.
                            DataTable iTable = JsonConvert.DeserializeObject<DataSet>(oo.ToString()).Tables["Table1"];
                            foreach (DataRow iRow in iTable.Rows)
                            {
                                // 상품 리스트 정보 출력
                                DataRow product_row = product_dt.NewRow();

                                product_row["상품코드"] = iRow["Code"].ToString();
                                product_row["상품바코드"] = iRow["Barcode"].ToString();
                                product_row["상품명"] = iRow["Name"].ToString();
                                product_row["수량"] = Convert.ToInt32(iRow["Quantity"]);
                                product_row["포장"] = 0;

                                if(GlobalValue.Product.USE_PRODUCT_DB)
                                {
                                    // The product DB fills in a barcode only when the order line
                                    // has none, but replaces the name whenever the code is found.
                                    // The code is placed unescaped inside the Select filter
                                    // literal.
                                    DataRow[] rows = product_list_dt.Select(string.Format("code = '{0}'", iRow["Code"].ToString()));
                                    if(rows.Length > 0)
                                    {
                                        if(iRow["Barcode"].ToString() == "")
                                        {
                                            product_row["상품바코드"] = rows[0]["barcode"];
                                        }
                                        product_row["상품명"] = rows[0]["name"];
                                    }
                                }
                                product_dt.Rows.Add(product_row);
                            }

                        }
                    }
                }
                else
                {
                    // The no-order branch also clears the customer fields, which the
                    // order-database no-order branch below leaves in place.
                    if (GlobalValue.Screen.USE_AUTO_POPUP_CLOSE)
                    {
                        messageBoxTimeout(string.Format("해당 주문이 존재하지 않습니다. (송장번호 : {0})", tracking_number), "오류", MessageBoxButtons.OK, RadMessageIcon.Error);
                    }
                    else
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
                    return;
                }
            }
            else if (GlobalValue.Recording.USE_ORDER_DB && checkOrderToggleSwitch.Value)
            {
                // The Korean aliases become the DataTable column names, so the reads below must
                // use exactly those names; each matching sales row is one product line.
                sql = "SELECT order_number AS `주문번호`,carrier_name AS `택배사`, tracking_number AS '송장번호',product_code AS `상품코드`,product_barcode AS `상품바코드`,product_name AS `상품명`, option_name AS `옵션명`,quantity AS `수량`, customer_name AS `고객명`,customer_phone1 AS `연락처1`,customer_phone2 AS `연락처2`,customer_address AS `배송주소`, delivery_message AS `배송메모`  FROM sales_record";
                sql+= string.Format(" WHERE customer_id='{0}' AND tracking_number = '{1}'", EscapeSql(GlobalValue.Customer.ID), EscapeSql(tracking_number));

                DataTable orderTable;
                if(GlobalValue.Database.USE_SQLITE_DB)
                {
                    IxnoRia.RayMySQL.SQLite sqlite = new RayMySQL.SQLite(GlobalValue.Database.SQLITE_CONNTECTION_STRING);
                    orderTable = sqlite.QueryEx(sql);
                }
                else
                {
                    IxnoRia.RayMySQL.MySQL mysql = new RayMySQL.MySQL(GlobalValue.Database.DATA_CONNECTION_STRING);
                    orderTable = mysql.QueryEx(sql);
                }
                
                // Customer fields come from the first row. The tracking number is also taken from
                // that row, so the stored value is the database's copy rather than the scanned
                // text.
                if (orderTable.Rows.Count > 0)
                {
                    customerTBox.Text = orderTable.Rows[0]["고객명"].ToString();
                    phone1TBox.Text = orderTable.Rows[0]["연락처1"].ToString();
                    phone2TBox.Text = orderTable.Rows[0]["연락처2"].ToString();
                    addressTBox.Text = orderTable.Rows[0]["배송주소"].ToString();
                    commentTBox.Text = orderTable.Rows[0]["배송메모"].ToString();

                    OrderNumber = orderTable.Rows[0]["주문번호"].ToString();
                    CustomerName = orderTable.Rows[0]["고객명"].ToString();
                    CustomerPhone = orderTable.Rows[0]["연락처1"].ToString();
                    CarrierName = orderTable.Rows[0]["택배사"].ToString();
                    TrackingNumber = orderTable.Rows[0]["송장번호"].ToString();

                    foreach (DataRow row in orderTable.Rows)
                    {
                        DataRow product_row = product_dt.NewRow();
                        product_row["상품코드"] = row["상품코드"].ToString();
                        product_row["상품바코드"] = row["상품바코드"].ToString();
                        product_row["상품명"] = row["상품명"].ToString();
                        product_row["수량"] = Convert.ToInt32(row["수량"]);
                        product_row["포장"] = 0;

                        if (GlobalValue.Product.USE_PRODUCT_DB)
                        {
                            // Same product DB rule as the WMS branch: the barcode is filled only
                            // when empty, and the name is replaced whenever the code is found.
                            DataRow[] rows = product_list_dt.Select(string.Format("code = '{0}'", row["상품코드"].ToString()));
                            if (rows.Length > 0)
                            {
                                if (row["상품바코드"].ToString() == "")
                                {
                                    product_row["상품바코드"] = rows[0]["barcode"];
                                }
                                product_row["상품명"] = rows[0]["name"];
                            }
                        }

                        product_dt.Rows.Add(product_row);
                    }
                }
                else
                {
                    // Clears the WMS customer, so a finishPacking that runs later cannot send an
                    // older order back through Update.
                    customer = null;
                    if (GlobalValue.Screen.USE_AUTO_POPUP_CLOSE)
                    {
                        messageBoxTimeout(string.Format("해당 주문이 존재하지 않습니다. (송장번호 : {0})", tracking_number), "오류", MessageBoxButtons.OK, RadMessageIcon.Error);
                    }
                    else
                    {
                        RadMessageBox.Show(string.Format("해당 주문이 존재하지 않습니다. (송장번호 : {0})",tracking_number), "오류", MessageBoxButtons.OK, RadMessageIcon.Error);
                    }

                    trackingNumberTBox.Text = "";
                    trackingNumberTBox.Focus();
                    return;
                }
            }
            else
            {
                // 고객이름, 주소등을 비움
                customerTBox.Text = "";
                // Scan-only mode: no order is looked up, and product_dt is built row by row from
                // scanned barcodes in packProduct.
                phone1TBox.Text = "";
                phone2TBox.Text = "";
                addressTBox.Text = "";
                commentTBox.Text = "";
            }

            // A new order inserts a row of type packing. A repack instead blanks the file, upload
            // and record_time columns of every packing_record row for this customer and tracking
            // number, so finishPacking stamps them again.
            if(!re_packing)
            {
                // 포장 기록 DB기록
                sql = string.Format("INSERT INTO packing_record (customer_id,user_id,type,carrier_name,tracking_number,order_number,customer_name,customer_phone) VALUES ('{0}','{1}','{2}','{3}','{4}','{5}','{6}','{7}')",
                        EscapeSql(GlobalValue.Customer.ID),
                        EscapeSql(GlobalValue.Customer.LOGIN_USER),
                        "포장",
                        EscapeSql(CarrierName),
                        EscapeSql(TrackingNumber),
                        EscapeSql(OrderNumber),
                        EscapeSql(CustomerName),
                        EscapeSql(CustomerPhone)
                        );
            }
            else
            {
                // 리패킹
                sql = string.Format("UPDATE packing_record SET file_name = '', file_size = 0, file_duration='',short_path = '', path = '', user_url = '',record_time = NULL, upload_time = NULL, upload_result = '' WHERE customer_id = '{0}' AND tracking_number = '{1}'", EscapeSql(GlobalValue.Customer.ID), EscapeSql(tracking_number));
            }

            // This write happens before recording starts; if the camera later fails to start, the
            // row stays until a cancel or a repack touches it.
            if(GlobalValue.Database.USE_SQLITE_DB)
            {
                IxnoRia.RayMySQL.SQLite sqlite = new RayMySQL.SQLite(GlobalValue.Database.SQLITE_CONNTECTION_STRING);
                sqlite.NonQueryEx(sql);
            }
            else
            {
                IxnoRia.RayMySQL.MySQL mysql = new RayMySQL.MySQL(GlobalValue.Database.DATA_CONNECTION_STRING);
                mysql.NonQueryEx(sql);
            }
            
            // The alert, sound and recording start only after the record is written; focus then
            // moves to the product box so the next scans reach packProduct.
            ShowDesktopAlert(tracking_number);

            // 음성 Notification
            if(GlobalValue.Setting.VOICE_NOTIFICATION && SPEAKER_ON)
            {
                PlayWav("IxnoRia.Sound.packing_start.wav");
            }

            // 동영상 촬영 시작
            StartRecording(tracking_number);
                        
            barcodeTBox.Focus();
        }

        /// <summary>
        /// Product entry has three routes, all ending in packProduct: this button, the Enter key,
        /// and InputBarcode from the scanner.
        /// </summary>
        private void barcodeBtn_Click(object sender, EventArgs e)
        {
            packProduct(barcodeTBox.Text);
        }

        private void barcodeTBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (Char)13)
            {
                packProduct(barcodeTBox.Text);
            }
        }

        // 스캔한 바코드 Event 처리
        public void InputBarcode(string barcode)
        {
            // Like InputTrackingNumber, this marshals to the UI thread and strips CR and LF.
            log.Debug(string.Format("바코드이벤트:{0}", barcode));
            if (this.barcodeTBox.InvokeRequired)
            {
                InputBarcodeCallBack d = new InputBarcodeCallBack(InputBarcode);
                this.Invoke(d, new object[] { barcode });
            }
            else
            {
                string val = barcode.Replace("\r","").Replace("\n","");

                // Scanner input goes to the serial list only while the serial box has focus; every
                // other scan is treated as a product barcode.
                if(serialTextBox.ContainsFocus)
                {
                    serialTextBox.Text = val;
                    AddSerialNumber(val);
                }
                else
                {
                    barcodeTBox.Text = val;
                    packProduct(val);
                }
                
            }
        }

        // 입력된 상품 처리
        private void packProduct(string barcode)
        {
            // 촬영중이 아닌 경우
            if (!previewCapture.isRecording)
            {
                // With no open recording, product scans are discarded and focus returns to the
                // tracking-number box, so the next scan starts an order.
                barcodeTBox.Clear();
                trackingNumberTBox.Focus();
                return;
            }

            if (barcode == "")
            {
                barcodeTBox.Focus();
                return;
            }

            // 커맨드 바코드 체크
            if(BarcodeAction(barcode))
            {
                // A command barcode runs its action and never counts as a product, even if a
                // product happens to carry the same code.
                barcodeTBox.Clear();
                return;
            }
            

            // 사용가능 횟수 초과할 경우 
            if(GlobalValue.Database.USE_SQLITE_DB || GlobalValue.Database.USE_LOCAL_DB)
            {
                // DO NOTHING
            }
            else
            {
                // Same quota rule as searchOrder, so products cannot be added once the count has
                // reached the quota, even during an open recording.
                if (GlobalValue.Recording.MAX_PACKING_COUNT - recording_count <= 0)
                {
                    RadMessageBox.Show(string.Format("사용 가능한 촬영 횟수를 모두 사용하였습니다. ({0}회)", GlobalValue.Recording.MAX_PACKING_COUNT), "알림", MessageBoxButtons.OK, RadMessageIcon.Info);
                    return;
                }
            }

            log.Debug(string.Format("상품바코드 : {0}",barcode));
            barcodeTBox.Text = "";

            // 송장바코드 Enter인 경우
            if (barcode == trackingNumberTBox.Text)
            {
                // Scanning the open order's tracking number again acts as a finish command, but
                // only when no line still has a remaining quantity above 0. In scan-only mode
                // every row has quantity 0, so this always finishes.
                DataRow[] rows = product_dt.Select("수량 > 0");
                if (rows.Length > 0)
                {
                    barcodeTBox.Text = "";

                    if(GlobalValue.Screen.USE_AUTO_POPUP_CLOSE)
                    {
                        messageBoxTimeout("아직 포장이 완료되지 않은 주문이 존재 합니다.", "오류", MessageBoxButtons.OK, RadMessageIcon.Info);
                    }
                    else
                    {
                        RadMessageBox.Show("아직 포장이 완료되지 않은 주문이 존재 합니다.", "오류", MessageBoxButtons.OK, RadMessageIcon.Info);
                    }
                    

                    barcodeTBox.Focus();
                    return;
                }
                else
                {
                    finishPacking();
                }

                return;
            }

            // LIKE '%x' matches rows whose barcode ends with the scanned text, so scanning 1234
            // matches 8801234. The barcode is placed into the filter without escaping.
            DataRow[] pack_rows = product_dt.Select(string.Format("상품바코드 LIKE '%{0}'", barcode));
            log.Debug(string.Format("해당 상품바코드 상품수 : {0}",pack_rows.Length));
            // Verification mode (WMS, or order database with the toggle on) only accepts barcodes
            // on the order and counts them down; the else branch records whatever is scanned.
            if ((GlobalValue.WMS.ENABLE && GlobalValue.WMS.USE) || (GlobalValue.Recording.USE_ORDER_DB && checkOrderToggleSwitch.Value))
            {
                if (pack_rows.Length == 0)
                {
                    if(GlobalValue.Screen.USE_AUTO_POPUP_CLOSE)
                    {
                        messageBoxTimeout(string.Format("주문 리스트에 없는 상품입니다. ({0})", barcode), "포장", MessageBoxButtons.OK, RadMessageIcon.Error);

                    }
                    else
                    {
                        RadMessageBox.Show(string.Format("주문 리스트에 없는 상품입니다. ({0})", barcode), "포장", MessageBoxButtons.OK, RadMessageIcon.Error);
                    }

                    barcodeTBox.Focus();
                    return;
                }
                // WMS 사용중이거나 주문기능 사용중인 경우
                else
                {
                    bool add_product = true;

                    // Only the first matching line that still has quantity left is counted. For
                    // example, two lines with the same barcode and quantities 0 and 2 leave the
                    // first alone and turn the second into quantity 1, packed +1. The overlay gets
                    // entry type 0 with the code, the name and a count of 1.
                    foreach (DataRow row in pack_rows)
                    {
                        int index = product_dt.Rows.IndexOf(row);
                        int cnt = Convert.ToInt32(row["포장"]);
                        int orderCnt = Convert.ToInt32(row["수량"]);
                        if (orderCnt > 0)
                        {
                            product_dt.Rows[index]["포장"] = cnt + 1;
                            product_dt.Rows[index]["수량"] = orderCnt - 1;
                            productGridView.CurrentRow = productGridView.Rows[index];

                            add_product = false;
                            previewCapture.AddProductList(0, product_dt.Rows[index]["상품코드"].ToString(), product_dt.Rows[index]["상품명"].ToString(), 1);
                            break;
                        }
                    }

                    // 모든 상품 포장 완료시
                    if(add_product)
                    {
                        // Reached when every matching line is already at 0, that is, the product
                        // was scanned more often than ordered.
                        if(GlobalValue.Screen.USE_AUTO_POPUP_CLOSE)
                        {
                            messageBoxTimeout(string.Format("이미 포장이 완료된 상품입니다. ({0})", barcode), "포장", MessageBoxButtons.OK, RadMessageIcon.Info);
                        }
                        else
                        {
                            RadMessageBox.Show(string.Format("이미 포장이 완료된 상품입니다. ({0})", barcode), "포장", MessageBoxButtons.OK, RadMessageIcon.Info);
                        }
                        
                        barcodeTBox.Focus();
                        return;
                    }

                    // 완료시 자동 포장 설정 체크후 포장 완료 처리
                    if(GlobalValue.Recording.USE_FINISH_WHEN_CHECK_ALL && product_dt.Select("수량 <> 0").Length == 0)
                    {
                        // With USE_FINISH_WHEN_CHECK_ALL, the last needed scan blocks the UI
                        // thread for one second and then finishes the packing without a separate
                        // finish scan.
                        System.Threading.Thread.Sleep(1000);
                        finishPacking();
                        return;
                    }
                }
            }
            // 촬영만 하는 사용자의 경우
            else
            {
                if (pack_rows.Length == 0)
                {
                    // In scan-only mode a new line starts with quantity 0 and packed 1, and uses
                    // the barcode as its name until the product DB supplies a better one.
                    DataRow new_row = product_dt.NewRow();

                    new_row["상품코드"] = "";
                    new_row["상품바코드"] = barcode;
                    new_row["상품명"] = barcode;
                    new_row["수량"] = 0;
                    new_row["포장"] = 1;
                    if(GlobalValue.Product.USE_PRODUCT_DB)
                    {
                        // Here the product DB is searched with the same ends-with match on
                        // barcode, and the first hit supplies the code, the stored barcode and the
                        // name.
                        DataRow[] rows = product_list_dt.Select(string.Format("barcode LIKE '%{0}'", barcode));
                        if(rows.Length > 0)
                        {
                            new_row["상품코드"] = rows[0]["code"];
                            new_row["상품바코드"] = rows[0]["barcode"];
                            new_row["상품명"] = rows[0]["name"];
                        }
                    }
                    product_dt.Rows.Add(new_row);

                    // Columns are refitted to the new text, and the new last row becomes current.
                    productGridView.BestFitColumns(BestFitColumnMode.AllCells);
                    productGridView.CurrentRow = productGridView.Rows[product_dt.Rows.Count - 1];

                    // Overlay entry type 0 carries a known product code and name, while type 2
                    // carries only the raw barcode when no code is known.
                    if(new_row["상품코드"].ToString() != "")
                    {
                        previewCapture.AddProductList(0,new_row["상품코드"].ToString(), new_row["상품명"].ToString(), 1);
                    }
                    else
                    {
                        previewCapture.AddProductList(2, new_row["상품바코드"].ToString(), "", 1);
                    }

                }
                else
                {
                    // A repeated barcode in scan-only mode raises the packed count of the first
                    // matching line; there is no quantity to decrement.
                    int index = product_dt.Rows.IndexOf(pack_rows[0]);
                    int cnt = Convert.ToInt32(pack_rows[0]["포장"]);

                    product_dt.Rows[index]["포장"] = cnt + 1;
                    productGridView.CurrentRow = productGridView.Rows[index];



                    if(product_dt.Rows[index]["상품코드"].ToString() != "")
                    {
                        previewCapture.AddProductList(0, product_dt.Rows[index]["상품코드"].ToString(), product_dt.Rows[index]["상품명"].ToString(), 1);
                    }
                    else
                    {
                        previewCapture.AddProductList(2, product_dt.Rows[index]["상품바코드"].ToString(), "", 1);
                    }
                }
            }
            barcodeTBox.Focus();
        }

        /// <summary>
        /// Returns true when the barcode was one of the four command codes and its action ran: pack
        /// all, unpack all, finish or cancel. Any other text returns false and is treated as a
        /// product.
        /// </summary>
        private bool BarcodeAction(string barcode)
        {
            log.Debug(string.Format("BARCODE : {0}",barcode));
            bool ret = true;
            
            switch(barcode)
            {
                // 전체 완료
                case "2016090600001":
                    PackAll();
                    break;
                // 전체 취소
                case "2016090600002":
                    UnpackAll();
                    break;
                // 포장완료
                case "2016090600005":
                    finishPacking();
                    break;
                // 취소
                case "2016090600006":
                    cancelPacking();
                    break;
                default:
                    ret = false;
                    break;
            }


            return ret;
        }
        void PlayWav(String soundResource)
        {
            log.Debug(string.Format("PlayWav : {0}", soundResource));
            // The resource name must be the full manifest name, made of the default namespace,
            // folder and file name, as in the calls in this class.
            Stream resource = assembly.GetManifestResourceStream(soundResource);
            // Stopping and disposing the previous player first keeps two sounds from overlapping
            // when actions follow each other quickly.
            if (soundPlayer != null)
            {
                soundPlayer.Stop();
                soundPlayer.Dispose();
                soundPlayer = null;
            }
            soundPlayer = new SoundPlayer(resource);
            // SoundPlayer.Play returns at once and plays on another thread, so the UI is not held
            // up by the sound.
            soundPlayer.Play();
        }

        private void StartRecording(string tracking_number)
        {
            // Nothing is counted or started when camera setup failed.
            if (camera_success)
            {
                // The count rises when recording starts, and cancelPacking does not lower it
                // again.
                recording_count++;

                avi_file_name = string.Format("{0}.avi", tracking_number);
                mp4_file_name = string.Format("{0}.mp4", tracking_number);

                string AVI_PATH = string.Format("{0}\\{1}", GlobalValue.Recording.SAVE_PATH, avi_file_name);
                // An AVI left over from an earlier recording of the same number is deleted so the
                // new capture starts from an empty file.
                FileInfo f = new FileInfo(AVI_PATH);
                if (f.Exists)
                {
                    log.Debug("파일 있음");
                    f.Delete();
                }

                // 레코딩 정지 타이머 시작
                if(GlobalValue.Recording.USE_AUTO_STOP)
                {
                    log.Debug(string.Format("레코딩 타이머 시작"));
                    recording_timer.Start();
                }

                // The recording icon on the camera tab is cleared again by StopRecording.
                cameraPageViewPage.Image = Properties.Resources.recording_33x20;

                // 녹화 시작
                previewCapture.startCapture(tracking_number, AVI_PATH);
           }
        }

        // 포장 취소
        private void cancelPacking()
        {
            // Cancel does nothing unless a recording is open.
            if (!camera_success || !previewCapture.isRecording)
            {
                trackingNumberTBox.Focus();
                return;
            }

            StopRecording();

            // Cancel shares StopRecording and the alert close with finishPacking, but then removes
            // the record and the AVI instead of stamping the record.
            CloseDesktopAlert();

            // 음성 Notification
            if (GlobalValue.Setting.VOICE_NOTIFICATION && SPEAKER_ON)
            {
                PlayWav("IxnoRia.Sound.packing_cancel.wav");
            }

            statusText.Image = Properties.Resources.warning_20x20;
            statusText.Text = string.Format("송장번호 ({0}) 포장이 취소 되었습니다.",this.trackingNumberTBox.Text);

            // 포장 취소시에는 DATABASE Record Delete 하고 AVI 파일 삭제
            string sql = string.Format("SELECT * FROM packing_record WHERE customer_id='{0}' AND tracking_number = '{1}' AND type = '포장' ORDER BY seq DESC LIMIT 1", EscapeSql(GlobalValue.Customer.ID), EscapeSql(trackingNumberTBox.Text));
            // The SELECT only confirms that at least one row exists; the DELETE then removes every
            // packing row for this customer and tracking number.
            if (GlobalValue.Database.USE_SQLITE_DB)
            {
                IxnoRia.RayMySQL.SQLite sqlite = new RayMySQL.SQLite(GlobalValue.Database.SQLITE_CONNTECTION_STRING);
                if (sqlite.QueryEx(sql).Rows.Count > 0)
                {
                    sql = string.Format("DELETE FROM packing_record WHERE customer_id = '{0}' AND tracking_number = '{1}' AND type = '포장'", EscapeSql(GlobalValue.Customer.ID), EscapeSql(trackingNumberTBox.Text));
                    sqlite.NonQueryEx(sql);
                }
            }
            else
            {
                IxnoRia.RayMySQL.MySQL mysql = new RayMySQL.MySQL(GlobalValue.Database.DATA_CONNECTION_STRING);
                if (mysql.QueryEx(sql).Rows.Count > 0)
                {
                    sql = string.Format("DELETE FROM packing_record WHERE customer_id = '{0}' AND tracking_number = '{1}' AND type = '포장'", EscapeSql(GlobalValue.Customer.ID), EscapeSql(trackingNumberTBox.Text));
                    mysql.NonQueryEx(sql);
                }
            }
            

            // The path is rebuilt from the box text, which matches StartRecording's path as long
            // as the box was not changed during the recording.
            string file_path = string.Format("{0}\\{1}.avi",GlobalValue.Recording.SAVE_PATH,trackingNumberTBox.Text);
            if(File.Exists(file_path))
            {
                File.Delete(file_path);
            }

            trackingNumberTBox.Text = "";
            customerTBox.Text = "";
            phone1TBox.Text = "";
            phone2TBox.Text = "";
            addressTBox.Text = "";
            commentTBox.Text = "";

            product_dt.Rows.Clear();

            // SERIAL NUMBER 초기화
            serialTextBox.Text = "";
            // Clearing the list removes the serial entries, but their overlays are not removed
            // here, unlike in deleteSerialButton_Click.
            serialCheckedDropDownList.Items.Clear();

            trackingNumberTBox.Focus();

        }
        private void StopRecording()
        {
            // The auto-stop timer is stopped first, so Recording_timer_Tick cannot fire after the
            // recording is over.
            if(GlobalValue.Recording.USE_AUTO_STOP)
            {
                log.Debug(string.Format("레코딩 타이머 종료"));
                recording_timer.Stop();
            }
            // 촬영중인 경우 촬영중지
            if (camera_success && previewCapture.isRecording)
            {
                previewCapture.stopCapture();
            }

            // Reached on both finish and cancel, and clears the recording icon even when no
            // capture was running.
            cameraPageViewPage.Image = null;
        }
        // 포장 완료
        private void finishPacking()
        {
            // Also reached from the auto-stop timer, the form closing prompt and auto-finish, so
            // it returns without effect when nothing is recording.
            if (!camera_success || !previewCapture.isRecording)
            {
                trackingNumberTBox.Focus();
                return;
            }

            // The order matters: capture stops first, then the record and the WMS call use
            // trackingNumberTBox.Text, and only after compressor.Add are the fields cleared.
            StopRecording();

            CloseDesktopAlert();

            // 음성 Notification
            if(GlobalValue.Setting.VOICE_NOTIFICATION && SPEAKER_ON)
            {
                PlayWav("IxnoRia.Sound.packing_finish.wav");
            }

            bool warning = false;
            bool error = false;

            // Same rounding as PackingCount, but values of 100 or more are capped; for example 510
            // of 500 gives 102, shown as 100 with the error flag.
            int usedSizePercent = Convert.ToInt32((double)recording_count / (double)GlobalValue.Recording.MAX_PACKING_COUNT * 100);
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
            // Camera Free Space.
            SetUsedCountSize(warning, error, text, usedSizePercent);

            statusText.Image = Properties.Resources.approval_20x20;
            statusText.Text = string.Format("송장번호 ({0}) 포장이 완료 되었습니다.", this.trackingNumberTBox.Text);

            // 포장 완료시 DB 파일명 업데이트
            string sql = string.Format("SELECT * FROM packing_record WHERE customer_id='{0}' AND tracking_number = '{1}' AND type = '포장' ORDER BY seq DESC LIMIT 1", EscapeSql(GlobalValue.Customer.ID), EscapeSql(trackingNumberTBox.Text));
            // Every item in the serial list is joined with commas; unchecked items are already
            // gone, because ItemCheckedChanged removes them.
            string serial_numbers = string.Join(",", serialCheckedDropDownList.Items.Cast<RadListDataItem>().Select(i => i.Text));
            log.Debug("SERIAL : " + serial_numbers);
            if (GlobalValue.Database.USE_SQLITE_DB)
            {
                IxnoRia.RayMySQL.SQLite sqlite = new RayMySQL.SQLite(GlobalValue.Database.SQLITE_CONNTECTION_STRING);
                DataTable dt = sqlite.QueryEx(sql);
                if (dt.Rows.Count > 0)
                {
                    int seq = Convert.ToInt32(dt.Rows[0]["seq"]);
                    // The UPDATE is keyed by customer and tracking number, so every packing row
                    // for the number gets this file name and time; the seq read above is not used.
                    sql = string.Format("UPDATE packing_record SET file_name = '{0}',record_time = datetime('now','localtime'),serial = '{1}' WHERE customer_id = '{2}' AND tracking_number = '{3}'", EscapeSql(mp4_file_name), EscapeSql(serial_numbers), EscapeSql(GlobalValue.Customer.ID), EscapeSql(trackingNumberTBox.Text));
                    sqlite.NonQueryEx(sql);
                }
            }
            else
            {
                IxnoRia.RayMySQL.MySQL mysql = new RayMySQL.MySQL(GlobalValue.Database.DATA_CONNECTION_STRING);
                DataTable dt = mysql.QueryEx(sql);
                if (dt.Rows.Count > 0)
                {
                    int seq = Convert.ToInt32(dt.Rows[0]["seq"]);
                    sql = string.Format("UPDATE packing_record SET file_name = '{0}', record_time = NOW(),serial='{1}' WHERE customer_id = '{2}' AND tracking_number = '{3}'", EscapeSql(mp4_file_name), EscapeSql(serial_numbers), EscapeSql(GlobalValue.Customer.ID), EscapeSql(trackingNumberTBox.Text));
                    mysql.NonQueryEx(sql);
                }
            }


            // WMS 상태 업데이트 처리
            if(GlobalValue.WMS.USE && GlobalValue.WMS.ENABLE && customer != null)
            {
                // Update receives the same Customer object that came from WMS, serialized as
                // indented JSON.
                MethodInfo updateMethod = wms_type.GetMethod("Update");
                if (updateMethod == null)
                {
                    log.Error("wms_type.GetMethod(\"Update\") 은 Null입니다.");
                }
                string json = JsonConvert.SerializeObject(customer, Newtonsoft.Json.Formatting.Indented);
                updateMethod.Invoke(wms_object, new object[] { json });
            }



            // The compressor is given the tracking number, not a path; it raises the start and
            // finish events handled above.
            compressor.Add(trackingNumberTBox.Text);

            trackingNumberTBox.Text = "";
            customerTBox.Text = "";
            phone1TBox.Text = "";
            phone2TBox.Text = "";
            addressTBox.Text = "";
            commentTBox.Text = "";


            // Clear() removes all rows from product_dt, so the next order starts with an empty
            // grid.
            product_dt.Clear();

            // SERIAL NUMBER 초기화
            serialTextBox.Text = "";
            serialCheckedDropDownList.Items.Clear();

            trackingNumberTBox.Focus();

        }

        // 사용용량 표시 Thread Safe
        private void SetUsedCountSize(bool warning, bool error, string text, int usedSizePercent)
        {
            // In local and SQLite modes the usage elements stay hidden and are never updated.
            if(GlobalValue.Database.USE_LOCAL_DB || GlobalValue.Database.USE_SQLITE_DB)
            {
                return;
            }


            // May be called off the UI thread; it then re-invokes itself through Invoke with the
            // same arguments.
            if (this.radStatusStrip1.InvokeRequired)
            {
                SetUsedStorageSizeCallBack d = new SetUsedStorageSizeCallBack(SetUsedCountSize);
                this.Invoke(d, new object[] { warning, error, text, usedSizePercent });
            }
            else
            {
                // Value1 takes the percentage, so the bar is full at 100; the warning and error
                // labels are shown or collapsed on each call.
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

        /// <summary>
        /// Both the buttons and the barcode-view clicks below call the same four actions that the
        /// command barcodes reach.
        /// </summary>
        private void cancelButton_Click(object sender, EventArgs e)
        {
            cancelPacking();
        }

        private void finishButton_Click(object sender, EventArgs e)
        {
            finishPacking();
        }

        // 모두포장 하기
        private void PackAll()
        {
            // Acts only on the grid's current row, not on all lines. In verification mode it moves
            // the whole remaining quantity to packed, for example quantity 3 / packed 1 becomes 0
            // / 4, and adds 3 to the overlay. In scan-only mode it only moves focus.
            if (!camera_success || !previewCapture.isRecording)
            {
                trackingNumberTBox.Focus();
                return;
            }

            if (product_dt.Rows.Count == 0)
            {
                barcodeTBox.Focus();
                return;
            }

            if((GlobalValue.WMS.USE && GlobalValue.WMS.ENABLE)  || (GlobalValue.Recording.USE_ORDER_DB && checkOrderToggleSwitch.Value))
            {
                // Assumes the grid has a current row bound to a DataRowView; the empty-table check
                // above covers the case with no rows.
                DataRowView rowView = (DataRowView)productGridView.CurrentRow.DataBoundItem;
                int index = product_dt.Rows.IndexOf(rowView.Row);
                int ordCount = Convert.ToInt32(product_dt.Rows[index]["수량"]);
                int packCount = Convert.ToInt32(product_dt.Rows[index]["포장"]);

                product_dt.Rows[index]["수량"] = 0;
                product_dt.Rows[index]["포장"] = packCount + ordCount;

                previewCapture.AddProductList(0, product_dt.Rows[index]["상품코드"].ToString(), product_dt.Rows[index]["상품명"].ToString(), ordCount);
            }

            barcodeTBox.Focus();

        }

        private void packAllButton_Click(object sender, EventArgs e)
        {
            PackAll();
        }

        // 모두취소 하기
        private void UnpackAll()
        {
            // Also acts only on the current row. In verification mode the packed count goes back
            // to remaining, for example 0 / 4 becomes 4 / 0. In scan-only mode the line is
            // deleted. The overlay entry for the code is removed in both cases.
            if (!camera_success || !previewCapture.isRecording)
            {
                trackingNumberTBox.Focus();
                return;
            }
            
            if(product_dt.Rows.Count == 0)
            {
                barcodeTBox.Focus();
                return;
            }

            if ((GlobalValue.WMS.USE && GlobalValue.WMS.ENABLE) || (GlobalValue.Recording.USE_ORDER_DB && checkOrderToggleSwitch.Value))
            {
                DataRowView rowView = (DataRowView)productGridView.CurrentRow.DataBoundItem;
                int index = product_dt.Rows.IndexOf(rowView.Row);
                int packCount = Convert.ToInt32(product_dt.Rows[index]["포장"]);
                int ordCount = Convert.ToInt32(product_dt.Rows[index]["수량"]);

                product_dt.Rows[index]["수량"] = ordCount + packCount;
                product_dt.Rows[index]["포장"] = 0;
                previewCapture.RemoveProductList(0, product_dt.Rows[index]["상품코드"].ToString(), product_dt.Rows[index]["상품명"].ToString(), 0);
            }
            else
            {
                // The overlay removal uses the code and name before Delete marks the row deleted,
                // after which its values are no longer readable.
                DataRowView rowView = (DataRowView)productGridView.CurrentRow.DataBoundItem;
                int index = product_dt.Rows.IndexOf(rowView.Row);
                previewCapture.RemoveProductList(0, product_dt.Rows[index]["상품코드"].ToString(), product_dt.Rows[index]["상품명"].ToString(), 0);
                product_dt.Rows[index].Delete();
            }

            barcodeTBox.Focus();
        }

        private void unpackAllButton_Click(object sender, EventArgs e)
        {
            UnpackAll();
        }

        // 종료
        private void PackingRecordForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // When the MDI parent is closing, a running recording or compression cancels the close
            // silently, without prompting.
            if (e.CloseReason == CloseReason.MdiFormClosing)
            {
                if (previewCapture.isRecording || compressor.IsThreading)
                {
                    log.Debug("MainForm Closing 시도 (촬영중) : 취소");
                    e.Cancel = true;
                    return;
                }
            }

            if (previewCapture.isRecording)
            {
                // Answering Yes finishes and saves the recording but still cancels this close, so
                // a second close request is needed; answering No just keeps the form open.
                if (RadMessageBox.Show("현재 동영상 촬영중입니다. 종료하시겠습니까?", "촬영중", MessageBoxButtons.YesNo, RadMessageIcon.Question) == System.Windows.Forms.DialogResult.Yes)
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

            if (compressor.IsThreading)
            {
                // The number shown is compressor.Count plus one.
                RadMessageBox.Show(string.Format("아직 처리중인 동영상 파일이 {0}개 있습니다. 완료 후, 종료하시기 바랍니다.", (compressor.Count + 1)), "", MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                e.Cancel = true;
                return;
            }

            // Preview is stopped and the capture object disposed only when neither recording nor
            // compression is running.
            previewCapture.stopPreview();
            if (previewCapture != null)
            {
                previewCapture.Dispose();
                previewCapture = null;
            }
        }

        #endregion

        /// <summary>
        /// Opens the help page through the shell's default handler for web addresses.
        /// </summary>
        private void helpButtonElement_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("https://help.example/guide/12");
        }

        /// <summary>
        /// The alert shows the recording icon and the tracking number until CloseDesktopAlert hides
        /// it.
        /// </summary>
        private void ShowDesktopAlert(string trackingNumber)
        {
            radDesktopAlert.ContentImage = Properties.Resources.recording_33x20;
            radDesktopAlert.ContentText = string.Format("  송장번호 : {0}",trackingNumber);
            radDesktopAlert.Show();
        }
        private void CloseDesktopAlert()
        {
            radDesktopAlert.Hide();
        }

        /// <summary>
        /// Serial numbers can be typed and confirmed with Enter or the button; InputBarcode adds
        /// scanned ones while the serial box has focus.
        /// </summary>
        private void serialTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (Char)13)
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
            // Serials are only collected during a recording; otherwise the input is dropped and
            // focus goes back to the tracking-number box.
            if(!previewCapture.isRecording)
            {
                serialTextBox.Clear();
                trackingNumberTBox.Focus();
                return;
            }


            // A serial that is already listed is refused with a message instead of being added
            // twice.
            if(serialCheckedDropDownList.Items.IndexOf(serialNumber) >= 0)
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

            // New items start checked; unchecking one later removes it through ItemCheckedChanged.
            // Each serial also gets an overlay entry of type 1.
            RadCheckedListDataItem item = new RadCheckedListDataItem();
            item.Text = serialNumber;
            item.Checked = true;
            serialCheckedDropDownList.Items.Add(item);

            // Add Overlay
            previewCapture.AddProductList(1, serialNumber, "",1);

            serialTextBox.Clear();
            barcodeTBox.Focus();
        }

        private void deleteSerialButton_Click(object sender, EventArgs e)
        {
            // Every serial's type 1 overlay entry is removed before the list itself is cleared.
            foreach(RadCheckedListDataItem item in serialCheckedDropDownList.Items)
            {
                previewCapture.RemoveProductList(1, item.Text, "", 1);
            }

            serialCheckedDropDownList.Items.Clear();
        }

        // 시리얼 리스트 아이템 체크 상태가 변경시 - 체크가 풀린경우 시리얼 리스트 제거
        private void serialCheckedDropDownList_ItemCheckedChanged(object sender, RadCheckedListDataItemEventArgs e)
        {
            // Only unchecking removes an item, and the overlay is removed immediately.
            if(e.Item.Checked == false)
            {
                // The list removal waits for a 10 ms one-shot timer tick, so the item is not
                // removed from inside its own checked-changed event; the lambda stops the timer
                // after one run.
                System.Windows.Forms.Timer t = new System.Windows.Forms.Timer();
                t.Interval = 10;
                t.Tick += (s, args) => {
                    serialCheckedDropDownList.Items.Remove(e.Item);
                    t.Stop();
                };
                t.Start();

                // Remove Overlay
                previewCapture.RemoveProductList(1, e.Item.Text, "", 1);
            }
        }

        private void serialCheckedDropDownList_TextBlockFormatting(object sender, TextBlockFormattingEventArgs e)
        {
            Telerik.WinControls.UI.TokenizedTextBlockElement uie = e.TextBlock as Telerik.WinControls.UI.TokenizedTextBlockElement;
            if(uie != null)
            {
                uie.Font = new System.Drawing.Font("맑은 고딕", 14, System.Drawing.FontStyle.Bold);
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

        // MESSAGE BOX 띄우고 자동 시간후 닫힘
        private DialogResult messageBoxTimeout(string message, string title, MessageBoxButtons messageBoxButtons, RadMessageIcon radMessageIcon)
        {
            // A new timer is created for each call and disposed after the modal box returns;
            // messagebox_count restarts at 0.
            messagebox_timer = new System.Windows.Forms.Timer();
            messagebox_count = 0;

            messagebox_timer.Interval = messagebox_internal;
            messagebox_timer.Tick += new EventHandler(messageboxTimer_tick);
            messagebox_timer.Start();

            // Show blocks until the box closes, but WinForms timers still fire meanwhile, so
            // messageboxTimer_tick can change and close this box.
            DialogResult ret = RadMessageBox.Show(message, title, messageBoxButtons, radMessageIcon);
            log.Debug("messageBoxTimeout-End");

            messagebox_timer.Stop();
            messagebox_timer.Dispose();

            return ret;
        }

        // MESSAGE BOX 타이머
        private void messageboxTimer_tick(object sender, EventArgs e)
        {
            // 첫번쨰 TICK에서 버튼 TEXT 받아옴 - DIALOG RESULT 별로 버튼 TEXT가 틀림
            if(messagebox_count == 0)
            {
                // Assumes the first button of the open RadMessageBox is named "radButton1"; its
                // caption is read once and reused.
                messagebox_button_text = RadMessageBox.Instance.Controls["radButton1"].Text;
            }

            // With AUTO_POPUP_CLOSE_TIME 3 the caption reads "OK (2)", then "OK (1)", then "OK
            // (0)", and the box closes on the third tick, about 3 seconds after opening.
            messagebox_count++;

            // 버튼 TEXT 셋팅
            RadMessageBox.Instance.Controls["radButton1"].Text = string.Format("{0} ({1})",messagebox_button_text, GlobalValue.Screen.AUTO_POPUP_CLOSE_TIME - messagebox_count);

            if (messagebox_count >= GlobalValue.Screen.AUTO_POPUP_CLOSE_TIME)
            {
                messagebox_timer.Stop();
                // The auto-close always returns OK, even for OKCancel boxes; in
                // Recording_timer_Tick that means an unanswered prompt finishes the packing.
                RadMessageBox.Instance.DialogResult = DialogResult.OK;
                RadMessageBox.Instance.Close();
            }
        }

        private void checkOrderToggleSwitch_ValueChanging(object sender, ValueChangingEventArgs e)
        {
            // previewCapture can be null while the form is being built or after it has closed; the
            // switch may then change freely.
            if(previewCapture != null)
            {
                // When nothing is recording, the method returns without setting Cancel, so the
                // change goes through; only during a recording is the change refused.
                if (!previewCapture.isRecording)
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
        }

        /// <summary>
        /// Disposes designer components; previewCapture is disposed in FormClosing instead.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// These delegates let InputBarcode, InputTrackingNumber and SetUsedCountSize re-invoke
        /// themselves on the UI thread through Control.Invoke.
        /// </summary>
        private delegate void InputBarcodeCallBack(string barcode);
        private delegate void InputTrackingNumberCallBack(string barcode);
        private delegate void SetUsedStorageSizeCallBack(bool warning, bool error, string text, int usedSizePercent);
    }
}
