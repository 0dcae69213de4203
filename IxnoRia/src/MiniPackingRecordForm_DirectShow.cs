/*
 * Records a packing video per shipment: scanning a tracking number starts a camera capture into an
 * AVI named after it, product barcodes scanned during capture are counted off in a grid, and a
 * finishing scan or button stops capture, updates the packing_record row and queues the number for
 * compression. The order list behind the grid comes either from a plug-in DLL (the WMS path,
 * exchanging JSON) or from the sales_record table. Record queries go to SQLite or MySQL depending
 * on GlobalValue.Database.USE_SQLITE_DB. Handlers share state through fields:
 * recording_tracking_number, product_dt, wms_orders, the file names and recording_count, while
 * previewCapture.isRecording decides how every scan is routed. The constructor must build the
 * grid, compressor and camera before Load starts the preview; Shown then checks the camera, sync
 * folder and plug-in and closes the form if one fails.
 */
using log4net;
using Newtonsoft.Json;
using IxnoRia.Camera;
using IxnoRia.Common;
using IxnoRia.GlobalValues;
using IxnoRia.Properties;
using IxnoRia.TelbeMex;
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
using System.Threading;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using Timer = System.Windows.Forms.Timer;

namespace IxnoRia
{
    public partial class MiniPackingRecordForm_DirectShow : RadForm
    {

        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Finished tracking numbers are handed to it through Add; its start and finish events
        /// toggle InProcessingLabel, and its IsThreading flag blocks closing the form while work is
        /// pending.
        /// </summary>
        IxnoRia.Camera.Compressor compressor;

        /// <summary>
        /// Owns the camera preview and capture; its isRecording flag is the single state every
        /// input handler checks before acting.
        /// </summary>
        IxnoRia.Camera.PreviewCapture_smarttee previewCapture;

        /// <summary>
        /// Set only when all four flags below are true at the end of InitializeCamera; while false,
        /// Shown closes the form and start, finish and cancel return early.
        /// </summary>
        bool camera_success = false;
        bool camera_success_video = false;
        bool camera_success_audio = false;
        bool camera_success_codec = false;
        bool camera_success_resolution = false;

        /// <summary>
        /// Both are derived from the tracking number in startRecording, e.g. "123" gives "123.avi"
        /// (the captured file) and "123.mp4" (the name written to file_name and sent to the
        /// plug-in).
        /// </summary>
        string avi_file_name = "";
        string mp4_file_name = "";
        /// <summary>
        /// Holds the number being recorded and is empty when idle; a later scan equal to it is
        /// treated as the finishing scan, and cancelRecording uses it to find the row and file to
        /// delete.
        /// </summary>
        string recording_tracking_number = "";

        /// <summary>
        /// Starts as this month's record count loaded by PackingCount and is incremented on every
        /// start; it is compared with MAX_PACKING_COUNT for the quota and the usage percentage, and
        /// cancelRecording does not decrement it.
        /// </summary>
        int recording_count = 0;

        private SoundPlayer soundPlayer;
        private Assembly assembly;

        /// <summary>
        /// Gates voice prompts together with GlobalValue.Setting.VOICE_NOTIFICATION; nothing in
        /// this form changes it.
        /// </summary>
        bool SPEAKER_ON = true;

        /// <summary>
        /// Created only by InitializeWMS, so it stays null when the plug-in path is off, which is
        /// why FormClosing tests it before Unload.
        /// </summary>
        private WMSManager wms_manager;
        private string wms_dll_file = "";
        /// <summary>
        /// Copied from the plug-in's "Type" property; the value "WEB" makes Shown run the browser
        /// check.
        /// </summary>
        private string wms_run_type = "";

        /// <summary>
        /// Countdown state for messageBoxTimeout: a new timer is made per dialog, messagebox_count
        /// counts elapsed ticks, messagebox_internal is the tick length in milliseconds (1000 means
        /// one tick per second), and the original button caption is saved before the countdown is
        /// appended to it.
        /// </summary>
        private Timer messagebox_timer;
        private int messagebox_count = 0;
        private int messagebox_internal = 1000;
        private String messagebox_button_text = "";

        private Timer recording_timer;

        /// <summary>
        /// With order checking off the form is 350 px shorter (800 - 450); the collapsed layout
        /// also shifts the form down by those 350 px so its bottom edge stays where the extended
        /// layout would put it.
        /// </summary>
        int FORM_WIDTH = 300;
        int FORM_HEIGHT_EXTENDED = 800;
        int FORM_HEIGHT_COLLAPSED = 450;

        /// <summary>
        /// product_dt backs the grid with one row per order line or scanned product: 수량 is the
        /// quantity still to pack and 포장 the count already packed. product_list_dt is the product
        /// master, loaded only when USE_PRODUCT_DB is set.
        /// </summary>
        DataTable product_dt;
        DataTable product_list_dt;

        /// <summary>
        /// The plug-in order for the current recording: set in startRecording, read by
        /// finishRecording for the update JSON, and reset to null after either path ends.
        /// </summary>
        Orders wms_orders;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel viewPanel;
        private Telerik.WinControls.UI.RadPanel radPanel1;
        private Telerik.WinControls.UI.RadTextBox trackingNumberTextBox;
        private Telerik.WinControls.UI.RadButton cancelButton;
        private Telerik.WinControls.UI.RadLabel radLabel1;
        private Telerik.WinControls.UI.RadButton recordingButton;
        private Telerik.WinControls.UI.RadLabel InProcessingLabel;
        private Telerik.WinControls.UI.RadLabel recordingLabel;
        private Telerik.WinControls.UI.RadLabel resolutionLabel;
        private Telerik.WinControls.UI.RadLabel cameraLabel;
        private Telerik.WinControls.UI.RadStatusStrip radStatusStrip1;
        private Telerik.WinControls.UI.RadLabelElement statusLabelElement;
        private Telerik.WinControls.UI.RadLabelElement warningLabelElement;
        private Telerik.WinControls.UI.RadLabelElement errorLabelElement;
        private Telerik.WinControls.UI.RadToggleSwitch checkOrderToggleSwitch;
        private Telerik.WinControls.Themes.Office2013LightTheme office2013LightTheme1;
        private Telerik.WinControls.UI.RadLabel oderSyncLabel;
        private Telerik.WinControls.UI.RadLabel customerNameLabel;
        private Telerik.WinControls.UI.RadLabelElement helpLabelElement;
        private Telerik.WinControls.UI.CommandBarSeparator commandBarSeparator1;
        private Telerik.WinControls.UI.RadPanel radPanel2;
        private Telerik.WinControls.UI.RadLabel radLabel2;
        private Telerik.WinControls.UI.RadTextBox barcodeTextBox;
        private Telerik.WinControls.UI.RadGridView productGridView;
        private Telerik.WinControls.UI.RadPanel radPanel3;
        private Telerik.WinControls.UI.RadPanel radPanel4;
        private Telerik.WinControls.UI.RadCheckedDropDownList serialCheckedDropDownList;
        private Telerik.WinControls.UI.RadLabel radLabel3;
        private Telerik.WinControls.UI.RadTextBox serialTextBox;


        /// <summary>
        /// The order matters: the grid table and compressor must exist before any scan, the camera
        /// must be probed before Load decides whether to start the preview, and PackingCount
        /// queries the databases synchronously here so the quota count is ready before the first
        /// recording.
        /// </summary>
        public MiniPackingRecordForm_DirectShow()
        {
            InitializeComponent();
            InitializeCustomComponent();
            InitializeGridView();
            InitializeCompressor();
            InitializeCamera();
            PackingCount();
            
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }



        /// <summary>
        /// Applies the title bar and border colours, enables the order-check switch when an order
        /// source exists, creates the auto-stop timer and sizes the form for the checking mode.
        /// </summary>
        private void InitializeCustomComponent()
        {
            //for caption
            this.FormElement.TitleBar.FillPrimitive.GradientStyle = Telerik.WinControls.GradientStyles.Solid;
            this.FormElement.TitleBar.FillPrimitive.BackColor = FormSetting.ChildFormColor;
            this.FormElement.TitleBar.FillPrimitive.NumberOfColors = 1;
            //for form border

            this.FormElement.Border.ForeColor = FormSetting.ChildFormBorderColor;

            assembly = Assembly.GetExecutingAssembly();

            // The switch is unlocked and turned on only when either order source (the order table
            // or an enabled plug-in) exists; otherwise it keeps its designer state.
            if (GlobalValue.Recording.USE_ORDER_DB  || (GlobalValue.WMS.USE && GlobalValue.WMS.ENABLE))
            {
                checkOrderToggleSwitch.ReadOnly = false;
                checkOrderToggleSwitch.ToggleStateMode = ToggleStateMode.Drag;
                checkOrderToggleSwitch.Value = true;
            }
            
            

            recordingLabel.Text = "";
            customerNameLabel.Text = "";
            

            statusLabelElement.Text = "";

            // STOP_TIMEOUT is in minutes, so a value of 10 gives 10 * 60 * 1000 = 600000 ms. The
            // timer exists only under USE_AUTO_STOP, which is why every Start and Stop elsewhere
            // checks the same flag.
            if (GlobalValue.Recording.USE_AUTO_STOP)
            {
                recording_timer = new Timer();
                recording_timer.Interval = GlobalValue.Recording.STOP_TIMEOUT * 60 * 1000;
                recording_timer.Tick += new EventHandler(Recording_timer_Tick);
            }

            

            // When order checking is off the form is collapsed and pinned to the short height by
            // setting equal minimum and maximum sizes; otherwise it is pinned to the tall height
            // that shows the product list.
            if (checkOrderToggleSwitch.Value == false)
            {
                int x = this.Location.X;
                int y = this.Location.Y;
                this.Height = FORM_HEIGHT_COLLAPSED;
                this.Location = new Point(x, y + (FORM_HEIGHT_EXTENDED - FORM_HEIGHT_COLLAPSED));
                this.MinimumSize = new Size(FORM_WIDTH, FORM_HEIGHT_COLLAPSED);
                this.MaximumSize = new Size(FORM_WIDTH, FORM_HEIGHT_COLLAPSED);
            }
            else
            {
                this.MinimumSize = new Size(FORM_WIDTH, FORM_HEIGHT_EXTENDED);
                this.MaximumSize = new Size(FORM_WIDTH, FORM_HEIGHT_EXTENDED);

            }

        }

        /// <summary>
        /// Builds the grid's table: code, barcode and name are hidden helper columns, 상품 is a
        /// visible HTML cell showing barcode over name, and the two narrow integer columns show
        /// remaining (수량) and packed (포장) counts.
        /// </summary>
        private void InitializeGridView()
        {
            product_dt = new DataTable();
            product_dt.Columns.Add("상품코드", typeof(string));
            product_dt.Columns.Add("상품바코드", typeof(string));
            product_dt.Columns.Add("상품명", typeof(string));
            product_dt.Columns.Add("상품", typeof(string)); 
            product_dt.Columns.Add("수량", typeof(int));
            product_dt.Columns.Add("포장", typeof(int));

            productGridView.DataSource = product_dt;

            // Every column is centred first, then the wide HTML product column is switched back to
            // left alignment below.
            for (int i = 0; i < productGridView.ColumnCount; i++)
            {
                this.productGridView.Columns[i].TextAlignment = ContentAlignment.MiddleCenter;
            }

            productGridView.Columns["상품"].TextAlignment = ContentAlignment.MiddleLeft;
            // HTML rendering must be enabled, or the <html>…<br> markup built in startRecording
            // and packProduct would show as raw text.
            productGridView.Columns["상품"].DisableHTMLRendering = false;

            productGridView.Columns["상품코드"].IsVisible = false;
            productGridView.Columns["상품바코드"].IsVisible = false;
            productGridView.Columns["상품명"].IsVisible = false;
            productGridView.Columns["수량"].MinWidth = 35;
            productGridView.Columns["수량"].MaxWidth = 35;
            productGridView.Columns["포장"].MinWidth = 35;
            productGridView.Columns["포장"].MaxWidth = 35;
            productGridView.Columns["상품"].WrapText = true;
            productGridView.MasterView.TableHeaderRow.MinHeight = 30;
            productGridView.TableElement.RowHeaderColumnWidth = 0;

            productGridView.BestFitColumns(BestFitColumnMode.AllCells);

            // CurrentProvider is a static setting, so this localization applies to every Telerik
            // grid in the application, not only this one.
            Telerik.WinControls.Localization.LocalizationProvider<
              Telerik.WinControls.UI.Localization.RadGridLocalizationProvider>.CurrentProvider =
                new GridViewLocalization();


            // Colours the whole row (the final true argument) pale green when 수량 equals 0, i.e.
            // once a line has nothing left to pack; rows added in free scanning mode start at 0
            // and are green at once.
            Telerik.WinControls.UI.ConditionalFormattingObject conditionalFormattingObject1 = new Telerik.WinControls.UI.ConditionalFormattingObject("Pakced", Telerik.WinControls.UI.ConditionTypes.Equal, "0", "", true);
            conditionalFormattingObject1.RowBackColor = Color.PaleGreen;
            this.productGridView.Columns["수량"].ConditionalFormattingObjectList.Add(conditionalFormattingObject1);
        }

        /// <summary>
        /// Fires after STOP_TIMEOUT minutes of recording. If the user picks Cancel, the timer keeps
        /// running and asks again after another full interval. The auto-closing box returns OK when
        /// its countdown expires, so an unanswered prompt stops the recording.
        /// </summary>
        private void Recording_timer_Tick(object sender, EventArgs e)
        {
            log.Debug(string.Format("레코딩 타이머 종료 ({0})", recording_timer.Interval));

            DialogResult dr = messageBoxTimeout(string.Format("지정된 최대 레코딩 시간 ({0}분) 되었습니다. 레코딩을 종료하시겠습니까?", GlobalValue.Recording.STOP_TIMEOUT), "오류", MessageBoxButtons.OKCancel, RadMessageIcon.Error);
            log.Debug(string.Format("DialogResult : {0}", dr));
            if (dr == DialogResult.Cancel)
            {
                return;
            }
            recording_timer.Stop();
            if (previewCapture.isRecording)
            {
                
                finishRecording(recording_tracking_number);
            }

        }

        

        /// <summary>
        /// The preview starts only when every camera check passed. The product master is loaded
        /// here, so product_list_dt remains null without USE_PRODUCT_DB; every lookup into it
        /// checks the same flag.
        /// </summary>
        private void MiniPackingRecordForm_DirectShow_Load(object sender, EventArgs e)
        {
            if (camera_success)
            {
                previewCapture.startPreview(viewPanel);
            }

            if (GlobalValue.Product.USE_PRODUCT_DB)
            {
                LoadPorductList();

            }
        }

        /// <summary>
        /// Runs the start-up checks that need the form visible: the camera result, the sync folder
        /// when video sync is on, and plug-in loading plus the browser check for WEB-type plug-ins.
        /// Each failure shows a message and closes the form; otherwise focus goes to the tracking
        /// number box for the scanner.
        /// </summary>
        private void MiniPackingRecordForm_DirectShow_Shown(object sender, EventArgs e)
        {
            if (!camera_success)
            {
                RadMessageBox.Show(string.Format("카메라가 연결되지 않았거나 코덱등 설정에 문제가 있습니다.\n({0})", GlobalValue.Recording.VIDEO), "카메라 오류", MessageBoxButtons.OK, RadMessageIcon.Error);
                this.Close();
            }

            if (GlobalValue.Recording.USE_VIDEO_SYNC)
            {
                if(!Directory.Exists(GlobalValue.Recording.SYNC_PATH))
                {
                    warningLabelElement.Visibility = Telerik.WinControls.ElementVisibility.Visible;
                    warningLabelElement.ToolTipText = "포장 동영상 싱크 설정이 되어 있으나 싱크 폴더에 접속할 수 없습니다.";

                    RadMessageBox.Show("포장 동영상 싱크 설정이 되어 있으나 싱크 폴더에 접속할 수 없습니다.\n환경설정 메뉴에서 싱크 폴더를 확인하시기 바랍니다.", "", MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                    this.Close();
                }
            }

            if(GlobalValue.WMS.USE && GlobalValue.WMS.ENABLE)
            {
                
                if (!InitializeWMS())
                {
                    RadMessageBox.Show("WMS 시스템과의 연동에 문제가 있습니다. 고객센터로 문의 바랍니다.","",MessageBoxButtons.OK,RadMessageIcon.Exclamation);
                    this.Close();
                }

                // A WEB-type plug-in needs the browser check in InitializeEdgeBrowser, which may
                // launch a helper program and wait for it before reporting.
                if(wms_run_type == "WEB")
                {
                    TaskResult result = InitializeEdgeBrowser();
                    if(result.Success == false)
                    {
                        RadMessageBox.Show(result.Message, "", MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                        this.Close();
                    }
                }
            }

            trackingNumberTextBox.Focus();
        }

        /// <summary>
        /// While recording, answering Yes finishes and saves the recording, but the close is
        /// cancelled in both branches, so a second close request is needed. While compression is
        /// pending, closing is refused. Otherwise the preview is stopped, the capture object is
        /// disposed and the plug-in unloaded.
        /// </summary>
        private void MiniPackingRecordForm_DirectShow_FormClosing(object sender, FormClosingEventArgs e)
        {

            if (previewCapture.isRecording)
            {
              
                DialogResult dr = RadMessageBox.Show("현재 동영상 촬영중입니다. 종료하시겠습니까?", "촬영중", MessageBoxButtons.YesNo, RadMessageIcon.Question);

                if (dr == DialogResult.Yes)
                {
                    finishRecording(recording_tracking_number);

                    e.Cancel = true;
                }
                else
                {
                    e.Cancel = true;
                }


            }
            else
            {
                if (compressor.IsThreading)
                {
                    RadMessageBox.Show(string.Format("아직 처리중인 동영상 파일이 {0}개 있습니다. 완료 후, 종료하시기 바랍니다.", compressor.Count+1), "", MessageBoxButtons.OK, RadMessageIcon.Info);
                    e.Cancel = true;
                }
                else
                {
                    previewCapture.stopPreview();
                    if (previewCapture != null)
                    {
                        previewCapture.Dispose();
                        previewCapture = null;
                    }

                    if(wms_manager != null)
                    {
                        wms_manager.Unload();
                    }
                }
            }


        }

        /// <summary>
        /// The compressor's start and finish events are routed through SetComressorEvent, which
        /// checks InvokeRequired before touching the label.
        /// </summary>
        private void InitializeCompressor()
        {
            compressor = new IxnoRia.Camera.Compressor();
            compressor.startCompressorEvent += new Camera.Compressor.StartCompressorEvent(startComressorEvent);
            compressor.finishCompressorEvent += new Camera.Compressor.FinishCompressorEvent(finishComressorEvent);
        }

        private void startComressorEvent()
        {
            SetComressorEvent(true);
        }
        private void finishComressorEvent()
        {
            SetComressorEvent(false);
        }

        delegate void SetComressorEventCallBack(bool isVisible);
        /// <summary>
        /// When called from a non-UI thread it re-enters itself through a synchronous Invoke; on
        /// the UI thread it shows InProcessingLabel while compression runs and hides it when it
        /// ends.
        /// </summary>
        private void SetComressorEvent(bool isVisible)
        {

            if (this.InProcessingLabel.InvokeRequired)
            {
                SetComressorEventCallBack d = new SetComressorEventCallBack(SetComressorEvent);
                this.Invoke(d, new object[] { isVisible });
            }
            else
            {
                log.Debug(string.Format("ComressorEvent:{0}", isVisible));
                this.InProcessingLabel.Visible = isVisible;
            }

        }

        /// <summary>
        /// Checks the configured video device, codec, audio device and resolution against the lists
        /// the capture object reports, selecting each one that matches exactly. A single mismatch
        /// leaves camera_success false.
        /// </summary>
        private void InitializeCamera()
        {
            previewCapture = new Camera.PreviewCapture_smarttee();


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

            // The codec must be listed and its name must also start with "x264vfw"; a listed codec
            // with another name is logged as an error and leaves the codec flag false.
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

            // The configured mode is matched as text, so it must equal a list entry exactly: type
            // T with 1280, 720 and 30 gives "T : 1280 X 720 [30 FPS]". The label below uses
            // "[30FPS]" without a space and is display-only.
            ArrayList resolutions = previewCapture.getResolution(GlobalValue.Recording.VIDEO);
            string resolution = string.Format("{0} : {1} X {2} [{3} FPS]", GlobalValue.Recording.TYPE, GlobalValue.Recording.WIDTH, GlobalValue.Recording.HEIGHT, GlobalValue.Recording.FPS);

            if(resolutions.IndexOf(resolution) >= 0 )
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


            // Requires all four: any single failed device, codec or resolution check keeps the
            // whole camera unusable.
            if (camera_success_audio && camera_success_codec && camera_success_resolution && camera_success_video)
            {
                camera_success = true;
            }
        }

        /// <summary>
        /// Loads the plug-in from StartupPath\CODE.dll, with type name CODE + ".WMS" (CODE "abc"
        /// gives "…\abc.dll" and "abc.WMS"), reads its Name and Type, and passes the customer id
        /// in. Returns false when the file is missing or LoadPlugin reports failure, which makes
        /// Shown close the form.
        /// </summary>
        private bool InitializeWMS()
        {
            wms_dll_file = string.Format("{0}\\{1}.dll", Application.StartupPath, GlobalValue.WMS.CODE);

            log.Info(string.Format("고객 DLL FILE : {0}", wms_dll_file));
            if (!File.Exists(wms_dll_file))
            {
                log.Error("WMS DLL 파일이 존재하지 않습니다.");
                return false;
            }



            wms_manager = new WMSManager();

            (bool Success, string Message) load_result = wms_manager.LoadPlugin(wms_dll_file, GlobalValue.WMS.CODE + ".WMS");

            bool success = load_result.Success;
            string message = load_result.Message;
            if (success)
            {
                log.Debug("WMS NAME : " + wms_manager.GetProperty("Name").ToString());
                

                wms_run_type = wms_manager.GetProperty("Type").ToString();
                log.Debug("WMS RUN TYPE : " + wms_run_type);

                

                wms_manager.SetProperty("CustomerID", GlobalValue.WMS.ID);

                log.Debug("WMS ID : " + wms_manager.GetProperty("CustomerID").ToString());


            }else
            {
                log.Error("WMS LogPlugin : " + message);
            }

            
            return success;
        }

        /// <summary>
        /// Toggles recording. When idle, the four reserved control barcodes in the box are
        /// discarded, so they can never become a tracking number; any other text, empty included,
        /// goes to startRecording, which rejects empty input.
        /// </summary>
        private void recordingButton_Click(object sender, EventArgs e)
        {
            if (previewCapture.isRecording)
            {
                finishRecording(recording_tracking_number);
            }
            else
            {
                if (trackingNumberTextBox.Text == "2016090600005") //포장완료바코드(1)
                {
                    log.Debug(string.Format("바코드 입력 무시(촬영중아님) : {0}",trackingNumberTextBox.Text));
                    initializeInputTrackingNumber();
                }
                else if (trackingNumberTextBox.Text == "2016090600006") //포장취소바코드(1)
                {
                    log.Debug(string.Format("바코드 입력 무시(촬영중아님) : {0}", trackingNumberTextBox.Text));
                    initializeInputTrackingNumber();
                }
                else if (trackingNumberTextBox.Text == "2016090600001") //전체처리바코드(1)
                {
                    log.Debug(string.Format("바코드 입력 무시(촬영중아님) : {0}", trackingNumberTextBox.Text));
                    initializeInputTrackingNumber();
                }
                else if (trackingNumberTextBox.Text == "2016090600002") //전체취소바코드(1)
                {
                    log.Debug(string.Format("바코드 입력 무시(촬영중아님) : {0}", trackingNumberTextBox.Text));
                    initializeInputTrackingNumber();
                }
                else
                {
                    startRecording(trackingNumberTextBox.Text);
                }
            }
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            cancelRecording();
        }

        /// <summary>
        /// Prepares a value for embedding inside single quotes: null becomes "", quotes are
        /// doubled, and backslashes are doubled only for MySQL, whose string literals treat
        /// backslash as an escape by default while SQLite's do not. For example, a'b\c becomes
        /// a''b\\c for MySQL and a''b\c for SQLite.
        /// </summary>
        private static string EscapeSqlValue(string value)
        {
            if (value == null)
            {
                return "";
            }

            string escaped = value;
            if (!GlobalValue.Database.USE_SQLITE_DB)
            {
                escaped = escaped.Replace("\\", "\\\\");
            }
            return escaped.Replace("'", "''");
        }

        /// <summary>
        /// Runs a chain of gates before capture: camera ready, non-empty input, not already
        /// recording, monthly quota, no return video, and confirmation when a packing video exists.
        /// It then loads the order lines, writes or resets the packing_record row, updates the UI
        /// and starts capture. Each rejection resets the input boxes and returns.
        /// </summary>
        private void startRecording(string tracking_number)
        {
            log.Debug(string.Format("송장번호 : {0}", tracking_number));

            bool overwrite = false; 

            // Clears the previous status text so a rejection below shows only its own message.
            removeStatusTextElement();
            if (!camera_success)
            {
                if (GlobalValue.Screen.USE_AUTO_POPUP_CLOSE)
                {
                    messageBoxTimeout("카메라 오류가 발생하였습니다.", "오류", MessageBoxButtons.OK, RadMessageIcon.Error);
                }
                else
                {
                    RadMessageBox.Show("카메라 오류가 발생하였습니다.", "오류", MessageBoxButtons.OK, RadMessageIcon.Error);
                }
                initializeInputTrackingNumber();
                return;
            }

            if (tracking_number == "")
            {
                initializeInputTrackingNumber();
                return;
            }

            if (previewCapture.isRecording)
            {
                if (GlobalValue.Screen.USE_AUTO_POPUP_CLOSE)
                {
                    messageBoxTimeout("이미 포장 동영상이 촬영중입니다.", "오류", MessageBoxButtons.OK, RadMessageIcon.Error);
                }
                else
                {
                    RadMessageBox.Show("이미 포장 동영상이 촬영중입니다.", "오류", MessageBoxButtons.OK, RadMessageIcon.Error);
                }
                initializeInputTrackingNumber();
                return;
            }

            // The quota applies only to the server database. The remaining allowance is
            // MAX_PACKING_COUNT - recording_count; with 1000 and 1000 it is 0, so the start is
            // refused.
            if (!GlobalValue.Database.USE_SQLITE_DB && !GlobalValue.Database.USE_LOCAL_DB)
            {
                if (GlobalValue.Recording.MAX_PACKING_COUNT - recording_count <= 0)
                {
                    setStatusTextElement(Resources.error_20x20, string.Format("촬영 가능 횟수 초과 ({0}회)", GlobalValue.Recording.MAX_PACKING_COUNT));
                    if (GlobalValue.Screen.USE_AUTO_POPUP_CLOSE)
                    {
                        messageBoxTimeout(string.Format("사용 가능한 포장 촬영 횟수를 모두 사용하였습니다. ({0}회)", GlobalValue.Recording.MAX_PACKING_COUNT), "오류", MessageBoxButtons.OK, RadMessageIcon.Error);
                    }
                    else
                    {
                        RadMessageBox.Show(string.Format("사용 가능한 포장 촬영 횟수를 모두 사용하였습니다. ({0}회)", GlobalValue.Recording.MAX_PACKING_COUNT), "오류", MessageBoxButtons.OK, RadMessageIcon.Error);
                    }

                    initializeInputTrackingNumber();
                    return;
                }
            }


            int reverse_count = 0;

            // A tracking number that already has a row of type 반품 (return) for this customer
            // blocks packing entirely; the query only checks whether any row exists.
            string reverse_query = string.Format("SELECT tracking_number FROM packing_record WHERE customer_id = '{0}' AND tracking_number = '{1}' AND type = '반품'", GlobalValue.Customer.ID, EscapeSqlValue(tracking_number));



            if (GlobalValue.Database.USE_SQLITE_DB)
            {
                SQLite sqlite = new SQLite(GlobalValue.Database.SQLITE_CONNTECTION_STRING);
                reverse_count = sqlite.QueryEx(reverse_query).Rows.Count;
            }
            else
            {
                MySQL mysql = new MySQL(GlobalValue.Database.DATA_CONNECTION_STRING);
                reverse_count = mysql.QueryEx(reverse_query).Rows.Count;
            }



            if (reverse_count > 0)
            {
                setStatusTextElement(Resources.error_20x20, "반품 동영상 있음 (" + tracking_number + ")");
                if (GlobalValue.Screen.USE_AUTO_POPUP_CLOSE)
                {
                    messageBoxTimeout("해당 송장번호 (" + tracking_number + ") 에 대한 반품 동영상이 존재합니다.", "오류", MessageBoxButtons.OK, RadMessageIcon.Error);
                }
                else
                {
                    RadMessageBox.Show("해당 송장번호 (" + tracking_number + ") 에 대한 반품 동영상이 존재합니다.", "오류", MessageBoxButtons.OK, RadMessageIcon.Error);
                }
                initializeInputTrackingNumber();
                return;
            }

            // An existing 포장 (packing) row leads to a confirmation prompt; Yes sets overwrite so
            // the row is reset by an UPDATE further down instead of a second row being inserted.
            int packing_count = 0;
            string packing_query = string.Format("SELECT tracking_number FROM packing_record WHERE customer_id = '{0}' AND tracking_number = '{1}' AND type = '포장'", GlobalValue.Customer.ID, EscapeSqlValue(tracking_number));

            if (GlobalValue.Database.USE_SQLITE_DB)
            {
                SQLite sqlite = new SQLite(GlobalValue.Database.SQLITE_CONNTECTION_STRING);
                packing_count = sqlite.QueryEx(packing_query).Rows.Count;
            }
            else
            {
                MySQL mysql = new MySQL(GlobalValue.Database.DATA_CONNECTION_STRING);
                packing_count = mysql.QueryEx(packing_query).Rows.Count;
            }

            if (packing_count > 0)
            {
                DialogResult dr = RadMessageBox.Show("해당 송장번호에 대한 포장 동영상이 존재합니다. 다시 촬영하시겠습니까?", "", MessageBoxButtons.YesNo, RadMessageIcon.Exclamation);
                if (dr == DialogResult.No)
                {
                    setStatusTextElement(Resources.error_20x20, "포장 동영상 있음 (" + tracking_number + ") ");
                    initializeInputTrackingNumber();
                    return;
                }
                else
                {
                    overwrite = true;
                }
            }


            // These fill the new packing_record row; shipping_number defaults to the scanned
            // number and only the sales_record path replaces these values.
            string order_number = "";
            String customer_name = "";
            string customer_phone1 = "";
            string carrier_name = "";
            string shipping_number = tracking_number;

            // Plug-in path: OrderList returns the plug-in's JSON text, which is deserialized into
            // Orders; the order's own Success flag and Message decide whether packing may go on.
            if (GlobalValue.WMS.USE && GlobalValue.WMS.ENABLE && checkOrderToggleSwitch.Value == true)
            {
                string list = OrderList(tracking_number);

                wms_orders = JsonConvert.DeserializeObject<Orders>(list);
                if (wms_orders.Success == false)
                {
                    statusLabelElement.Image = Resources.error_20x20;
                    setStatusTextElement(Resources.error_20x20, wms_orders.Message + " (" + tracking_number + ")");

                    if (GlobalValue.Screen.USE_AUTO_POPUP_CLOSE)
                    {
                        messageBoxTimeout(wms_orders.Message??"", "오류", MessageBoxButtons.OK, RadMessageIcon.Error);
                    }
                    else
                    {
                        RadMessageBox.Show(wms_orders.Message ?? "", "오류", MessageBoxButtons.OK, RadMessageIcon.Error);
                    }

                    initializeInputTrackingNumber();

                    wms_orders = null;

                    return;

                }

                // An order with no product lines is rejected with a system beep and a status
                // message only, without a dialog.
                if (wms_orders.Product.Count == 0)
                {
                    SystemSounds.Exclamation.Play();

                    statusLabelElement.Image = Resources.error_20x20;
                    setStatusTextElement(Resources.error_20x20, "주문 없음 (" + tracking_number + ")");

                    initializeInputTrackingNumber();
                    wms_orders = null;
                    return;

                }

                customerNameLabel.Text = wms_orders.Customer.Name;

                // Each order line becomes a grid row with 포장 = 0 and 수량 = ordered quantity. With
                // the product master on, a matching code fills in a missing barcode and always
                // replaces the name.
                foreach (var row in wms_orders.Product)
                {
                    log.Debug(string.Format("주문상품 : {0}-{1}({2}) [{3}] {4}개", row.Code, row.Name, row.Option, row.Barcode, row.Quantity));
                    DataRow dr = product_dt.NewRow();
                    dr["상품코드"] = row.Code;
                    dr["상품바코드"] = row.Barcode;
                    dr["상품명"] = row.Name;
                    dr["수량"] = row.Quantity;
                    dr["포장"] = 0;

                    if (GlobalValue.Product.USE_PRODUCT_DB)
                    {
                        DataRow[] drs = product_list_dt.Select(string.Format("code = '{0}'", row.Code));

                        if (drs.Length > 0)
                        {
                            if (row.Barcode == "")
                            {
                                dr["상품바코드"] = drs[0]["barcode"];
                            }
                            dr["상품명"] = drs[0]["name"];

                        }
                    }


                    // When a row has no barcode, a non-breaking space keeps the cell on two lines
                    // so the name stays on the second line like the other rows.
                    if (dr["상품바코드"].ToString() != "")
                    {
                        dr["상품"] = string.Format("<html>{0}<br><color=0,0,0>{1}</html>", dr["상품바코드"], dr["상품명"]);
                    }
                    else
                    {
                        dr["상품"] = string.Format("<html>&nbsp;<br><color=0,0,0>{0}</html>", dr["상품명"]);
                    }
                    product_dt.Rows.Add(dr);

                }


            }
            else if (GlobalValue.Recording.USE_ORDER_DB  && checkOrderToggleSwitch.Value == true)
            {
                // Order table path: the columns are aliased to Korean names read below. The query
                // returns one row per product line, and the first row supplies the order,
                // customer, carrier and shipping number for the new record.
                packing_query = "SELECT order_number AS `주문번호`,carrier_name AS `택배사`, tracking_number AS '송장번호',product_code AS `상품코드`,product_barcode AS `상품바코드`,product_name AS `상품명`, option_name AS `옵션명`,quantity AS `수량`, customer_name AS `고객명`,customer_phone1 AS `연락처1`,customer_phone2 AS `연락처2`,customer_address AS `배송주소`, delivery_message AS `배송메모`  FROM sales_record";
                packing_query += string.Format(" WHERE customer_id='{0}' AND tracking_number = '{1}'", GlobalValue.Customer.ID, EscapeSqlValue(tracking_number));

                DataTable dt;

                if (GlobalValue.Database.USE_SQLITE_DB)
                {
                    SQLite sqlite = new SQLite(GlobalValue.Database.SQLITE_CONNTECTION_STRING);
                    dt = sqlite.QueryEx(packing_query);
                }
                else
                {
                    MySQL mysql = new MySQL(GlobalValue.Database.DATA_CONNECTION_STRING);
                    dt = mysql.QueryEx(packing_query);
                }

                if (dt.Rows.Count > 0)
                {
                    order_number = dt.Rows[0]["주문번호"].ToString();
                    customer_name = dt.Rows[0]["고객명"].ToString();
                    customer_phone1 = dt.Rows[0]["연락처1"].ToString();
                    carrier_name = dt.Rows[0]["택배사"].ToString();
                    shipping_number = dt.Rows[0]["송장번호"].ToString();

                    customerNameLabel.Text = customer_name;

                    foreach (DataRow row in dt.Rows)
                    {
                        DataRow dr = product_dt.NewRow();
                        dr["상품코드"] = row["상품코드"].ToString();
                        dr["상품바코드"] = row["상품바코드"].ToString();
                        dr["상품명"] = row["상품명"].ToString();
                        dr["수량"] = Convert.ToInt32(row["수량"]);
                        dr["포장"] = 0;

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

                        // Unlike the plug-in path, this always uses the barcode-over-name form, so
                        // an empty barcode leaves the first line blank.
                        dr["상품"] = string.Format("<html>{0}<br><color=0,0,0>{1}</html>", dr["상품바코드"], dr["상품명"]);
                        product_dt.Rows.Add(dr);
                    }
                }
                else
                {
                    // Order checking is on but no sales_record row matches, so packing is refused.
                    setStatusTextElement(Resources.error_20x20, "주문 없음 (" + tracking_number + ")");
                    if (GlobalValue.Screen.USE_AUTO_POPUP_CLOSE)
                    {
                        messageBoxTimeout("해당 주문이 존재하지 않습니다.  (송장번호 : " + tracking_number + ")", "오류", MessageBoxButtons.OK, RadMessageIcon.Error);
                    }
                    else
                    {
                        RadMessageBox.Show("해당 주문이 존재하지 않습니다.  (송장번호 : " + tracking_number + ")", "오류", MessageBoxButtons.OK, RadMessageIcon.Error);
                    }


                    initializeInputTrackingNumber();
                    return;
                }

            }

            // The row is written before capture starts: a new 포장 row for a first recording, or,
            // when re-recording, an UPDATE that clears the file, time, URL and upload fields of
            // every row for this customer and number. cancelRecording later deletes the row if the
            // recording is abandoned.
            if (overwrite == false)
            {
                packing_query = string.Format("INSERT INTO packing_record (customer_id,user_id,type,carrier_name,tracking_number,order_number,customer_name,customer_phone) VALUES ('{0}','{1}','{2}','{3}','{4}','{5}','{6}','{7}')", GlobalValue.Customer.ID, GlobalValue.Customer.LOGIN_USER, "포장", EscapeSqlValue(carrier_name), EscapeSqlValue(shipping_number), EscapeSqlValue(order_number), EscapeSqlValue(customer_name), EscapeSqlValue(customer_phone1));
            }
            else
            {
                packing_query = string.Format("UPDATE packing_record SET file_name = '', file_size = 0, file_duration='',short_path = '', path = '', user_url = '',record_time = NULL, upload_time = NULL, upload_result = '' WHERE customer_id = '{0}' AND tracking_number = '{1}'", GlobalValue.Customer.ID, EscapeSqlValue(tracking_number));
            }


            if (GlobalValue.Database.USE_SQLITE_DB)
            {
                SQLite sqlite = new SQLite(GlobalValue.Database.SQLITE_CONNTECTION_STRING);
                sqlite.NonQueryEx(packing_query);
            }
            else
            {
                MySQL mysql = new MySQL(GlobalValue.Database.DATA_CONNECTION_STRING);
                mysql.NonQueryEx(packing_query);
            }


            if (GlobalValue.Setting.VOICE_NOTIFICATION)
            {
                if (SPEAKER_ON)
                {
                    PlayWav("IxnoRia.Sound.packing_start.wav");
                }
            }


            // The state is set before capture so later scans see this number as the one being
            // recorded and are routed to the product barcode box.
            recording_tracking_number = tracking_number;
            setRecordingLabel(tracking_number);
            initializeInputProductBarcode();
            recordingButton.Text = "촬영종료";
            recordingButton.BackColor = Color.LightCoral;

            // Counted at start, so the quota used by the next start and by finishRecording's
            // percentage already includes this recording.
            recording_count++;

            avi_file_name = string.Format("{0}.avi", tracking_number);
            mp4_file_name = string.Format("{0}.mp4", tracking_number);

            // The capture goes to SAVE_PATH\<tracking>.avi; a file left from an earlier attempt is
            // deleted first so capture starts with a fresh file.
            string save_path = string.Format("{0}\\{1}", GlobalValue.Recording.SAVE_PATH, avi_file_name);
            FileInfo fi = new FileInfo(save_path);
            if (fi.Exists)
            {
                log.Debug("파일 있음");
                fi.Delete();
            }

            // The auto-stop countdown starts just before capture so its interval covers the whole
            // recording.
            if (GlobalValue.Recording.USE_AUTO_STOP)
            {
                log.Debug("레코딩 타이머 시작");
                recording_timer.Start();
            }
            previewCapture.startCapture(tracking_number, save_path);


        }

        /// <summary>
        /// Stops capture and then records the result: usage indicators, file name, time, streaming
        /// URL and serials in packing_record, the plug-in update when checking orders through the
        /// plug-in, and the compression queue. It finishes by resetting every input and list. It
        /// returns early, resetting only the tracking box, when the camera failed or nothing is
        /// recording.
        /// </summary>
        private void finishRecording(string tracking_number)
        {
            if (!camera_success)
            {
                initializeInputTrackingNumber();

                return;
            }

            if (!previewCapture.isRecording)
            {
                initializeInputTrackingNumber();

                return;
            }

            if (GlobalValue.Recording.USE_AUTO_STOP)
            {
                log.Debug("레코딩 타이머 종료");
                recording_timer.Stop();
            }

            previewCapture.stopCapture();
            if (GlobalValue.Setting.VOICE_NOTIFICATION)
            {
                if (SPEAKER_ON)
                {
                    PlayWav("IxnoRia.Sound.packing_finish.wav");
                }
            }

            
            bool warning = false;
            bool error = false;
            // Rounded usage of the quota: 899/1000 gives 89.9, which rounds to 90 and shows the
            // warning; 1000/1000 gives 100 and shows the error. Values over 100 are clamped to 100
            // for the text.
            int use_percent = Convert.ToInt32((double)recording_count / GlobalValue.Recording.MAX_PACKING_COUNT * 100.0);

            if (use_percent >= 90 && use_percent < 100)
            {
                warning = true;
            }
            else if (use_percent >= 100)
            {
                use_percent = 100;
                error = true;
            }

            string use_count_text = string.Format("{0}% 사용중 ({1}/{2})", use_percent, recording_count, GlobalValue.Recording.MAX_PACKING_COUNT);

            SetUsedCountSize(warning, error, use_count_text, use_percent);


            setStatusTextElement(Resources.approval_20x20, "동영상 녹화 완료 (" + tracking_number + ")");



            // The SELECT only decides whether a packing row exists; the UPDATE built below filters
            // on customer and tracking number, so it applies to every matching row.
            string packing_query = string.Format("SELECT * FROM packing_record WHERE customer_id='{0}' AND tracking_number = '{1}' AND type = '포장' ORDER BY seq DESC LIMIT 1", GlobalValue.Customer.ID, EscapeSqlValue(tracking_number));

            // All serial items are joined in list order whether checked or not, e.g. "S1,S2"; with
            // none the value is an empty string.
            string serial_number = string.Join(",", serialCheckedDropDownList.Items.Cast<RadListDataItem>().Select(i => i.Text));

            log.Debug("SERIAL : " + serial_number);


            string streaming_url = "";
            // The streaming link is the configured server URL plus "/video?tracking=" and the
            // number; it stays empty when the video server is off.
            if (GlobalValue.VideoServer.USE)
            {
                streaming_url = GlobalValue.VideoServer.URL + "/video?tracking=" + tracking_number;
            }

            if (GlobalValue.Database.USE_SQLITE_DB)
            {
                SQLite sqlite = new SQLite(GlobalValue.Database.SQLITE_CONNTECTION_STRING);
                DataTable dt = sqlite.QueryEx(packing_query);

                if (dt.Rows.Count > 0)
                {
                    
                    int seq = Convert.ToInt32(dt.Rows[0]["seq"]);
                    packing_query = "UPDATE packing_record SET file_name = '" + EscapeSqlValue(mp4_file_name) + "',record_time = datetime('now','localtime'),user_url= '" + EscapeSqlValue(streaming_url) + "', serial = '" + EscapeSqlValue(serial_number) + "' WHERE customer_id = '" + GlobalValue.Customer.ID + "' AND tracking_number = '" + EscapeSqlValue(tracking_number) + "'";

                    sqlite.NonQueryEx(packing_query);
                }
                    

            }
            else
            {
                MySQL mysql = new MySQL(GlobalValue.Database.DATA_CONNECTION_STRING);
                DataTable dt = mysql.QueryEx(packing_query);

                if (dt.Rows.Count > 0)
                {
                    int seq = Convert.ToInt32(dt.Rows[0]["seq"]);
                    packing_query = "UPDATE packing_record SET file_name = '" + EscapeSqlValue(mp4_file_name) + "', record_time = NOW(),user_url= '" + EscapeSqlValue(streaming_url) + "',  serial = '" + EscapeSqlValue(serial_number) + "' WHERE customer_id = '" + GlobalValue.Customer.ID + "' AND tracking_number = '" + EscapeSqlValue(tracking_number) + "'";

                    mysql.NonQueryEx(packing_query);
                }
                    


            }



            // Sends the recording back to the plug-in as indented JSON built from the order loaded
            // at start, with the local time as "yyyy-MM-dd HH:mm:ss". Video Size and Length are
            // left at their defaults. A failed update is only reported in a dialog and does not
            // undo the saved record.
            if (GlobalValue.WMS.USE && GlobalValue.WMS.ENABLE && checkOrderToggleSwitch.Value == true)
            {

                log.Debug("레코딩 WMS 업데이트");

                Updates update = new Updates();
                update.Type = "포장";
                update.Serial = serial_number;
                update.TrackingNumber = tracking_number;
                update.OrderNumber = wms_orders.OrderNumber;
                update.ConfirmNumber = wms_orders.ConfirmNumber;
                update.Market = wms_orders.Market;
                update.Carrier = wms_orders.Carrier;

                Customer c = new Customer();
                c.Name = wms_orders.Customer.Name;
                c.Address = wms_orders.Customer.Address;
                c.Phone = wms_orders.Customer.Phone;
                c.Memo = wms_orders.Customer.Memo;
                Video v = new Video();
                v.RecordingTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                v.File = mp4_file_name;
                v.Url = streaming_url;

                update.customer = c;
                update.video = v;

                string update_json = JsonConvert.SerializeObject(update, Formatting.Indented);

                TaskResult result = this.Update(update_json);

                if (result.Success == false)
                {
                    RadMessageBox.Show(result.Message, "", MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                }

                wms_orders = null;
            }

            // Queued only after the database and plug-in updates, so compression starts once the
            // record already names the mp4 file.
            compressor.Add(tracking_number);

            initializeRecordingLabel();
            initializeProductList();
            initializeSerialList();
            initializeInputProductBarcode();
            initializeInputTrackingNumber();
            recordingButton.Text = "촬영시작";
            recordingButton.BackColor = Color.RoyalBlue;
        }

        /// <summary>
        /// Plays an embedded wave resource by manifest name. Any prompt still playing is stopped
        /// and its player disposed first, so prompts never overlap.
        /// </summary>
        private void PlayWav(String soundResource)
        {
            log.Debug(string.Format("PlayWav : {0}", soundResource));
            Stream stream = assembly.GetManifestResourceStream(soundResource);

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
        /// Abandons the current recording: stops capture, resets the button and lists, deletes the
        /// 포장 rows for the number and removes the partial AVI. The guards match finishRecording's.
        /// </summary>
        private void cancelRecording()
        {
            if (!camera_success)
            {
                initializeInputTrackingNumber();
                return;
            }

            if (!previewCapture.isRecording)
            {
                initializeInputTrackingNumber();
                return;
            }

            if (GlobalValue.Recording.USE_AUTO_STOP)
            {
                log.Debug("레코딩 타이머 종료");
                recording_timer.Stop();
            }

            previewCapture.stopCapture();

            recordingButton.Text = "촬영시작";
            recordingButton.BackColor = System.Drawing.Color.RoyalBlue;

            if (GlobalValue.Setting.VOICE_NOTIFICATION)
            {
                if (SPEAKER_ON)
                {
                    PlayWav("IxnoRia.Sound.packing_cancel.wav");
                }
            }

            setStatusTextElement(null, "동영상 녹화 취소 (" + recording_tracking_number + ")");

            // The lists and boxes are cleared before the database work, but
            // recording_tracking_number is still needed by the queries and path below.
            initializeProductList();
            initializeSerialList();
            initializeInputTrackingNumber();

            string packing_query = string.Format("SELECT * FROM packing_record WHERE customer_id='{0}' AND tracking_number = '{1}' AND type = '포장' ORDER BY seq DESC LIMIT 1", GlobalValue.Customer.ID, EscapeSqlValue(recording_tracking_number));

            if (GlobalValue.Database.USE_SQLITE_DB)
            {
                SQLite sqlite = new SQLite(GlobalValue.Database.SQLITE_CONNTECTION_STRING);
                if (sqlite.QueryEx(packing_query).Rows.Count > 0)
                {
                    packing_query = string.Format("DELETE FROM packing_record WHERE customer_id = '{0}' AND tracking_number = '{1}' AND type = '포장'", GlobalValue.Customer.ID, EscapeSqlValue(recording_tracking_number));
                    sqlite.NonQueryEx(packing_query);
                }

            }
            else
            {
                MySQL mysql = new MySQL(GlobalValue.Database.DATA_CONNECTION_STRING);
                if (mysql.QueryEx(packing_query).Rows.Count > 0)
                {
                    packing_query = string.Format("DELETE FROM packing_record WHERE customer_id = '{0}' AND tracking_number = '{1}' AND type = '포장'", GlobalValue.Customer.ID, EscapeSqlValue(recording_tracking_number));
                    mysql.NonQueryEx(packing_query);
                }

            }

            // The path is rebuilt from the same SAVE_PATH\<tracking>.avi pattern startRecording
            // used for the capture file.
            string save_path = string.Format("{0}\\{1}.avi", GlobalValue.Recording.SAVE_PATH, recording_tracking_number);

            if (File.Exists(save_path))
            {
                File.Delete(save_path);
            }
            // Cleared last because every query and path above depends on
            // recording_tracking_number.
            initializeRecordingLabel();
        }


        /// <summary>
        /// Loads this month's recording count for the quota. The month is taken from MySQL's NOW()
        /// through a default-constructed connection, whatever database holds the records, and
        /// records are counted whose record_time lies between the first day at 00:00:00 and the
        /// last day at 23:59:59. In a 30-day month that spans "Y-MM-01 00:00:00" to "Y-MM-30
        /// 23:59:59".
        /// </summary>
        private void PackingCount()
        {
            MySQL mysql = new MySQL();

            log.Debug(string.Format("최대 촬영 가능 수 : {0}", GlobalValue.Recording.MAX_PACKING_COUNT));

            string sql = "SELECT NOW()";
            DateTime now = Convert.ToDateTime(mysql.Query(sql).Rows[0]["NOW()"]);

            log.Debug(string.Format("현재 시간 : {0}", now.ToString("yyyy-MM-dd HH:mm:ss")));

            string minDayOfMonth = string.Format("{0}-{1:00}-01 00:00:00", now.Year, now.Month);
            string maxDayOfMonth = string.Format("{0}-{1:00}-{2:00} 23:59:59", now.Year, now.Month, DateTime.DaysInMonth(now.Year, now.Month));


            sql = string.Format("SELECT COUNT(seq) FROM packing_record WHERE customer_id = '{0}'", GlobalValue.Customer.ID);
            if (GlobalValue.Database.USE_SQLITE_DB)
            {

                // SQLite compares through datetime() on the text bounds, while the MySQL branch
                // below formats them with date_format; both use the same boundary strings.
                sql += string.Format(" AND record_time between datetime('{0}') and datetime('{1}')", minDayOfMonth, maxDayOfMonth);
                SQLite sqlite = new SQLite(GlobalValue.Database.SQLITE_CONNTECTION_STRING);
                recording_count = Convert.ToInt32(sqlite.QueryEx(sql).Rows[0]["COUNT(seq)"]);
            }
            else
            {

                sql += string.Format(" AND record_time between date_format('{0}','%Y-%m-%d %H:%i:%s') and date_format('{1}','%Y-%m-%d  %H:%i:%s')", minDayOfMonth, maxDayOfMonth);
                MySQL mysql_local = new MySQL(GlobalValue.Database.DATA_CONNECTION_STRING);
                recording_count = Convert.ToInt32(mysql_local.QueryEx(sql).Rows[0]["COUNT(seq)"]);

            }

            log.Debug(string.Format("촬영 수 : {0}", recording_count));


            bool warning = false;
            bool error = false;
            // Same calculation as in finishRecording but without clamping, so the text can show
            // more than 100%.
            int use_percent = Convert.ToInt32((double)recording_count / (double)GlobalValue.Recording.MAX_PACKING_COUNT * 100.0);
            log.Debug(string.Format("촬영 % : {0}", use_percent));
            if (use_percent >= 90 && use_percent < 100)
            {
                warning = true;
            }
            else if (use_percent >= 100)
            {
                error = true;
            }

            string use_count_text = string.Format("{0}% 사용중 ({1}/{2})", use_percent, recording_count, GlobalValue.Recording.MAX_PACKING_COUNT);

            SetUsedCountSize(warning, error, use_count_text, use_percent);
        }

        /// <summary>
        /// 촬영중 파악 여부
        /// </summary>
        public bool IsRecording()
        {
            return previewCapture.isRecording;
        }

        /// <summary>
        /// Lets other forms ask whether compressed files are still pending before they act.
        /// </summary>
        public bool IsCompressing()
        {
            return compressor.IsThreading;
        }



        /// <summary>
        /// 바코드 이벤트 : 송장번호
        /// </summary>
        public void InputTrackingNumber(string barcode)
        {
            // Scanner entry point for tracking numbers, callable from any thread: the call is
            // re-invoked on the UI thread, CR and LF are stripped, and the number is shown in the
            // box. When idle, the reserved control codes are discarded and anything else starts a
            // recording. While recording, every scan here is ignored, including the control codes.
            log.Debug(string.Format("바코드 이벤트 : {0}", barcode));

            if (this.trackingNumberTextBox.InvokeRequired)
            {
                InputTrackingNumberCallBack d = new InputTrackingNumberCallBack(InputTrackingNumber);
                this.Invoke(d, new object[] { barcode });
            }
            else
            {

                string barcode2 = barcode.Replace("\r", "").Replace("\n", "");
                this.trackingNumberTextBox.Text = barcode2;
                if (!previewCapture.isRecording)
                {
                    if (barcode2 == "2016090600005") //포장완료바코드(1)
                    {
                        log.Debug(string.Format("바코드 입력 무시(촬영중아님) : {0}", barcode2));
                        initializeInputTrackingNumber();
                    }
                    else if (barcode2 == "2016090600006") //포장취소바코드(1)
                    {
                        log.Debug(string.Format("바코드 입력 무시(촬영중아님) : {0}", barcode2));
                        initializeInputTrackingNumber();
                    }
                    else if (barcode2 == "2016090600001") //전체처리바코드(1)
                    {
                        log.Debug(string.Format("바코드 입력 무시(촬영중아님) : {0}", barcode2));
                        initializeInputTrackingNumber();
                    }
                    else if (barcode2 == "2016090600002") //전체취소바코드(1)
                    {
                        log.Debug(string.Format("바코드 입력 무시(촬영중아님) : {0}", barcode2));
                        initializeInputTrackingNumber();
                    }
                    else
                    {
                        startRecording(barcode2);
                    }
                }
                else
                {
                    log.Debug(string.Format("바코드 입력 무시(촬영중) : {0}", barcode2));
                    initializeInputTrackingNumber();
                }
            }

            

        }

        delegate void InputTrackingNumberCallBack(string barcode);



        /// <summary>
        /// 바코드 이벤트 : 상품바코드
        /// </summary>
        public void InputBarcode(string barcode)
        {
            // Scanner entry point for product barcodes, marshalled like InputTrackingNumber. The
            // text goes to the tracking box when order checking is off, to the serial list when
            // the serial box has focus, and to the barcode box otherwise. While recording, the
            // recorded number or a control code finishes, cancels, packs all or unpacks all;
            // anything else is packed. When idle, nothing happens, even with order checking off.
            log.Debug(string.Format("상품 바코드 이벤트 :{0}", barcode));

            if (this.barcodeTextBox.InvokeRequired)
            {
                InputBarcodeCallBack d = new InputBarcodeCallBack(InputBarcode);
                this.Invoke(d, new object[] { barcode });
            }
            else
            {
                string barcode2 = barcode.Replace("\r", "").Replace("\n", "");

                if (checkOrderToggleSwitch.Value == false)
                {
                    this.trackingNumberTextBox.Text = barcode2;
                }
                else
                {
                    if (this.serialTextBox.ContainsFocus)
                    {
                        this.serialTextBox.Text = barcode2;
                        addSerialNumber(barcode2);
                        return;
                    }
                    else
                    {
                        this.barcodeTextBox.Text = barcode2;
                    }
                }


                if (previewCapture.isRecording)
                {
                    if (barcode2 == recording_tracking_number)
                    {
                        if (checkOrderToggleSwitch.Value == true)
                        {
                            // Rows with 수량 above zero still have items to pack, so finishing is
                            // refused until they reach zero.
                            DataRow[] drs = product_dt.Select("수량 > 0");

                            if (drs.Length > 0)
                            {
                                this.barcodeTextBox.Text = "";

                                if (GlobalValue.Screen.USE_AUTO_POPUP_CLOSE)
                                {
                                    messageBoxTimeout("아직 포장이 완료되지 않은 주문이 존재 합니다.", "오류", MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                                }
                                else
                                {
                                    RadMessageBox.Show("아직 포장이 완료되지 않은 주문이 존재 합니다.", "오류", MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                                }
                                initializeInputProductBarcode();
                                return;
                            }
                        }

                        finishRecording(recording_tracking_number);
                    }
                    else if (barcode2 == "2016090600005") //포장완료바코드(1)
                    {
                        finishRecording(recording_tracking_number);
                    }
                    else if (barcode2 == "2016090600006") //포장취소바코드(1)
                    {
                        cancelRecording();
                    }
                    else if (barcode2 == "2016090600001") //전체처리바코드(1)
                    {
                        packAll();
                        initializeInputProductBarcode();
                    }
                    else if (barcode2 == "2016090600002") //전체취소바코드(1)
                    {
                        unpackAll();
                        initializeInputProductBarcode();
                    }
                    else
                    {
                        log.Debug("상품 바코드 처리 : " + barcode2);
                        packProduct(barcode2);
                    }
                }
                else
                {
                    log.Debug(string.Format("바코드 입력 무시(촬영중아님) : {0}", barcode2));
                    initializeInputTrackingNumber();
                }
            }
        }

        delegate void InputBarcodeCallBack(string barcode);


        private void setRecordingLabel(string tracking_number)
        {
            recording_tracking_number = tracking_number;
            recordingLabel.Text = "● " + tracking_number;
            recordingLabel.Visible = true;
        }
        /// <summary>
        /// Clears recording_tracking_number as well as the labels, which is how the form marks that
        /// nothing is being recorded.
        /// </summary>
        private void initializeRecordingLabel()
        {
            recording_tracking_number = "";
            customerNameLabel.Text = "";
            recordingLabel.Text = "";
            recordingLabel.Visible = false;
        }

        /// <summary>
        /// Focus decides which box receives keyboard-wedge scans, so returning it to the tracking
        /// box makes the next scan start a new recording.
        /// </summary>
        private void initializeInputTrackingNumber()
        {
            barcodeTextBox.Text = "";
            trackingNumberTextBox.Text = "";
            trackingNumberTextBox.Focus();
        }

        /// <summary>
        /// Moving focus here routes the next keyboard scan to barcodeTextBox_KeyPress and
        /// packProduct.
        /// </summary>
        private void initializeInputProductBarcode()
        {
            barcodeTextBox.Text = "";
            barcodeTextBox.Focus();
        }


        private void initializeProductList()
        {
            product_dt.Rows.Clear();
        }

        private void setStatusTextElement(Image image, string statusText)
        {
            statusLabelElement.Image = image;
            statusLabelElement.Text = statusText;
        }

        private void removeStatusTextElement()
        {
            statusLabelElement.Image = null;
            statusLabelElement.Text = "";
        }

        /// <summary>
        /// Handles Enter (char 13) in the tracking box. While recording, the recorded number
        /// finishes it (after the remaining-quantity check when checking orders) and the finish and
        /// cancel codes act. Every other text is ignored, including the pack-all codes, and focus
        /// moves to the product box. When idle it filters exactly like recordingButton_Click.
        /// </summary>
        private void trackingNumberTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)13)
            {
                if (previewCapture.isRecording)
                {
                    if (trackingNumberTextBox.Text == recording_tracking_number)
                    {
                        if (checkOrderToggleSwitch.Value == true)
                        {
                            DataRow[] drs = product_dt.Select("수량 > 0");

                            if (drs.Length > 0)
                            {
                                if (GlobalValue.Screen.USE_AUTO_POPUP_CLOSE)
                                {
                                    messageBoxTimeout("아직 포장이 완료되지 않은 주문이 존재 합니다.", "오류", MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                                }
                                else
                                {
                                    RadMessageBox.Show("아직 포장이 완료되지 않은 주문이 존재 합니다.", "오류", MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                                }

                                initializeInputProductBarcode();
                                return;
                            }
                        }

                        finishRecording(recording_tracking_number);
                    }
                    else if (trackingNumberTextBox.Text == "2016090600005") //포장완료바코드(1)
                    {
                        finishRecording(recording_tracking_number);
                    }
                    else if (trackingNumberTextBox.Text == "2016090600006") //포장취소바코드(1)
                    {
                        cancelRecording();
                    }
                    else
                    {
                        log.Debug(string.Format("바코드 입력 무시(촬영중) : {0}", this.trackingNumberTextBox.Text));
                        initializeInputProductBarcode();
                    }
                }
                else
                {
                    if (trackingNumberTextBox.Text == "2016090600005") //포장완료바코드(1)
                    {
                        log.Debug(string.Format("바코드 입력 무시(촬영중아님) : {0}", trackingNumberTextBox.Text));
                        initializeInputTrackingNumber();
                    }
                    else if (trackingNumberTextBox.Text == "2016090600006") //포장취소바코드(1)
                    {
                        log.Debug(string.Format("바코드 입력 무시(촬영중아님) : {0}", trackingNumberTextBox.Text));
                        initializeInputTrackingNumber();
                    }
                    else if (trackingNumberTextBox.Text == "2016090600001") //전체처리바코드(1)
                    {
                        log.Debug(string.Format("바코드 입력 무시(촬영중아님) : {0}", trackingNumberTextBox.Text));
                        initializeInputTrackingNumber();
                    }
                    else if (trackingNumberTextBox.Text == "2016090600002") //전체취소바코드(1)
                    {
                        log.Debug(string.Format("바코드 입력 무시(촬영중아님) : {0}", trackingNumberTextBox.Text));
                        initializeInputTrackingNumber();
                    }
                    else
                    {
                        startRecording(trackingNumberTextBox.Text);
                    }
                }
            }
        }

        /// <summary>
        /// Enter in the product box packs the text while recording; otherwise it is discarded and
        /// focus returns to the tracking box.
        /// </summary>
        private void barcodeTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)13)
            {
                if (previewCapture.isRecording)
                {
                    packProduct(barcodeTextBox.Text);
                }
                else
                {
                    log.Debug(string.Format("바코드 입력 무시(촬영중아님) : {0}", this.barcodeTextBox.Text));
                    initializeInputTrackingNumber();
                }
            }
        }


        delegate void SetUsedStorageSizeCallBack(bool warning, bool error, string text, int usedSizePercent);
        /// <summary>
        /// Shows the 90% warning and the 100% error in the status strip. It does nothing for SQLite
        /// or local databases, which have no quota, and marshals onto the UI thread when needed.
        /// </summary>
        private void SetUsedCountSize(bool warning, bool error, string text, int usedSizePercent)
        {

            if (GlobalValue.Database.USE_SQLITE_DB || GlobalValue.Database.USE_LOCAL_DB)
            {
                return;
            }

            if (this.radStatusStrip1.InvokeRequired)
            {
                SetUsedStorageSizeCallBack d = new SetUsedStorageSizeCallBack(SetUsedCountSize);
                this.Invoke(d, new object[] { warning, error, text, usedSizePercent });
            }
            else
            {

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


        /// <summary>
        /// RadMessageBox.Show is modal, so the timer started before it ticks inside the dialog's
        /// message loop and can close it. Stop and Dispose run once the dialog returns, whether the
        /// user answered or the countdown expired.
        /// </summary>
        private DialogResult messageBoxTimeout(string message, string title, MessageBoxButtons messageBoxButtons, RadMessageIcon radMessageIcon)
        {
            messagebox_timer = new Timer();
            messagebox_count = 0;
            messagebox_timer.Interval = messagebox_internal;
            messagebox_timer.Tick += new EventHandler(messageboxTimer_tick);

            messagebox_timer.Start();


            DialogResult dr = RadMessageBox.Show(message, title, messageBoxButtons, radMessageIcon);


            log.Debug("messageBoxTimeout-End");
            messagebox_timer.Stop();
            messagebox_timer.Dispose();

            return dr;
        }

        /// <summary>
        /// For example, with AUTO_POPUP_CLOSE_TIME 5 the button reads "OK (4)", "(3)"… down to
        /// "(0)" on successive ticks, then the box closes with OK. This depends on the dialog's
        /// first button being the control named "radButton1".
        /// </summary>
        private void messageboxTimer_tick(object sender, EventArgs e)
        {
            if (messagebox_count == 0)
            {
                messagebox_button_text = RadMessageBox.Instance.Controls["radButton1"].Text;
            }
            messagebox_count++;
            RadMessageBox.Instance.Controls["radButton1"].Text = string.Format("{0} ({1})", messagebox_button_text, GlobalValue.Screen.AUTO_POPUP_CLOSE_TIME - messagebox_count);

            if (messagebox_count >= GlobalValue.Screen.AUTO_POPUP_CLOSE_TIME)
            {
                messagebox_timer.Stop();

                RadMessageBox.Instance.DialogResult = DialogResult.OK;
                RadMessageBox.Instance.Close();
            }
        }


        /// <summary>
        /// The checking mode cannot change during a recording because the loaded order rows and the
        /// finish checks depend on it; the change is cancelled and the input reset.
        /// </summary>
        private void checkOrderToggleSwitch_ValueChanging(object sender, ValueChangingEventArgs e)
        {
            if (previewCapture != null)
            {
                if (previewCapture.isRecording)
                {
                    if (GlobalValue.Screen.USE_AUTO_POPUP_CLOSE)
                    {
                        messageBoxTimeout("동영상 촬영중에는 검수모드 설정을 변경할 수 없습니다.", "오류", MessageBoxButtons.OK, RadMessageIcon.Error);
                    }
                    else
                    {
                        RadMessageBox.Show("동영상 촬영중에는 검수모드 설정을 변경할 수 없습니다.", "오류", MessageBoxButtons.OK, RadMessageIcon.Error);
                    }

                    initializeInputTrackingNumber();

                    e.Cancel = true;
                }
                else
                {
                    initializeInputTrackingNumber();
                }
            }
        }

        private void helpLabelElement_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("https://help.example/guide/78");
        }

        private void checkOrderToggleSwitch_ValueChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Header cells are painted light grey; data cells keep default styling and the green row
        /// colour.
        /// </summary>
        private void productGridView_ViewCellFormatting(object sender, CellFormattingEventArgs e)
        {
            if (e.CellElement is GridHeaderCellElement)
            {
                e.CellElement.BackColor = System.Drawing.Color.LightGray;
            }

        }

        /// <summary>
        /// Processes one product scan during recording. Control codes and the recorded tracking
        /// number are handled first. In order-checking mode the scan consumes one unit of a
        /// matching order line; otherwise it adds or increments a free-scan row. The result is
        /// pushed to the preview overlay.
        /// </summary>
        private void packProduct(string barcode)
        {
            if (!previewCapture.isRecording)
            {
                this.barcodeTextBox.Clear();
                this.trackingNumberTextBox.Focus();
                return;
            }

            if (barcode == "")
            {
                initializeInputProductBarcode();
                return;
            }

            if (barcode == "2016090600001") //전체처리바코드(2)
            {
                packAll();
                initializeInputProductBarcode();
                return;
            }
            else if (barcode == "2016090600002") //전체취소바코드(2)
            {
                unpackAll();
                initializeInputProductBarcode();
                return;
            }
            else if (barcode == "2016090600005") //포장완료바코드(2)
            {
                finishRecording(recording_tracking_number);
                return;
            }
            else if (barcode == "2016090600006") //포장취소바코드
            {
                cancelRecording();
                return;
            }


            // Repeats the quota check from startRecording; the dialog here does not auto-close and
            // the barcode box is not cleared.
            if (!GlobalValue.Database.USE_SQLITE_DB && !GlobalValue.Database.USE_LOCAL_DB)
            {
                if (GlobalValue.Recording.MAX_PACKING_COUNT - recording_count <= 0)
                {
                    RadMessageBox.Show(string.Format("사용 가능한 촬영 횟수를 모두 사용하였습니다. ({0}회)", GlobalValue.Recording.MAX_PACKING_COUNT), "알림", MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                    return;
                }
            }
            

            log.Debug(string.Format("상품바코드 : {0}", barcode));
            // Scanning the tracking number into the product box is the finishing gesture, subject
            // to the same remaining-quantity check as the other entry points.
            if (barcode == recording_tracking_number)
            {
                if (checkOrderToggleSwitch.Value == true)
                {
                    DataRow[] drs = product_dt.Select("수량 > 0");

                    if (drs.Length > 0)
                    {
                        if (GlobalValue.Screen.USE_AUTO_POPUP_CLOSE)
                        {
                            messageBoxTimeout("아직 포장이 완료되지 않은 주문이 존재 합니다.", "오류", MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                        }
                        else
                        {
                            RadMessageBox.Show("아직 포장이 완료되지 않은 주문이 존재 합니다.", "오류", MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                        }

                        initializeInputProductBarcode();
                        return;
                    }
                }
                finishRecording(recording_tracking_number);
                return;
            }

            // Suffix match: a scan of "345" matches a stored barcode "12345", so one scan can
            // match several rows.
            DataRow[] rows = product_dt.Select(string.Format("상품바코드 LIKE '%{0}'", barcode));

            log.Debug(string.Format("해당 상품바코드 상품수 : {0}", rows.Length));

            // Order-checking mode applies when either order source is active and the switch is on;
            // scans must then match a loaded order line.
            if ((GlobalValue.WMS.ENABLE && GlobalValue.WMS.USE && checkOrderToggleSwitch.Value == true) || (GlobalValue.Recording.USE_ORDER_DB  && checkOrderToggleSwitch.Value == true))
            {

                if (rows.Length == 0) //주문리스트에 없는 상품바코드
                {
                    if (GlobalValue.Screen.USE_AUTO_POPUP_CLOSE)
                    {
                        messageBoxTimeout(string.Format("주문 리스트에 없는 상품입니다. ({0})", barcode), "포장", MessageBoxButtons.OK, RadMessageIcon.Error);
                    }
                    else
                    {
                        RadMessageBox.Show(string.Format("주문 리스트에 없는 상품입니다. ({0})", barcode), "포장", MessageBoxButtons.OK, RadMessageIcon.Error);
                    }

                    initializeInputProductBarcode();
                    return;

                }

                bool packed_process = true;

                // The first matching row that still has quantity gets 포장 + 1 and 수량 - 1 and
                // becomes the current row, so duplicate lines are consumed in table order. If
                // every match is already at zero, packed_process stays true.
                foreach (DataRow row in rows)
                {


                    int index = product_dt.Rows.IndexOf(row);

                    int packed = Convert.ToInt32(row["포장"]);
                    int quantity = Convert.ToInt32(row["수량"]);

                    if (quantity > 0)
                    {
                        product_dt.Rows[index]["포장"] = packed + 1;
                        product_dt.Rows[index]["수량"] = quantity - 1;
                        productGridView.CurrentRow = productGridView.Rows[index];

                        packed_process = false;
                        break;
                    }
                }


                if (packed_process)
                {

                    if (GlobalValue.Screen.USE_AUTO_POPUP_CLOSE)
                    {
                        messageBoxTimeout(string.Format("이미 포장이 완료된 상품입니다. ({0})", barcode), "포장", MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                    }
                    else
                    {
                        RadMessageBox.Show(string.Format("이미 포장이 완료된 상품입니다. ({0})", barcode), "포장", MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                    }

                    initializeInputProductBarcode();
                    return;
                }
                else
                {

                    // When auto-finish is configured and no row has a non-zero 수량 left, the
                    // overlay is refreshed and the UI thread is blocked for one second before the
                    // recording is finished.
                    if (GlobalValue.Recording.USE_FINISH_WHEN_CHECK_ALL)
                    {
                        //체크 종료 시에 자동종료 기능 체크시에
                        DataRow[] finish_rows = product_dt.Select("수량 <> 0");
                        if (finish_rows.Length == 0)
                        {
                            

                            DisplayProductOnScreen();

                            Thread.Sleep(1000);

                            finishRecording(recording_tracking_number);
                            return;
                        }
                    }
                }

            }
            else
            {

                // Free scanning: an unknown barcode becomes a new row with 수량 0 and 포장 1, named
                // from the product master when a suffix match exists; a known one just has 포장
                // incremented.
                if (rows.Length == 0)
                {
                    DataRow dr = product_dt.NewRow();
                    dr["상품코드"] = "";
                    dr["상품바코드"] = barcode;
                    dr["상품명"] = barcode;
                    dr["수량"] = 0;
                    dr["포장"] = 1;


                    if (GlobalValue.Product.USE_PRODUCT_DB)
                    {
                        DataRow[] drs = product_list_dt.Select(string.Format("barcode LIKE '%{0}'", barcode));

                        log.Debug(string.Format("바코드 매칭 상품 수: {0}", drs.Length));
                        if (drs.Length > 0)
                        {
                            dr["상품코드"] = drs[0]["code"];
                            dr["상품명"] = drs[0]["name"];
                        }
                    }

                    dr["상품"] = string.Format("<html>{0}<br><color=0,0,0>{1}</html>", dr["상품바코드"], dr["상품명"]);
                    product_dt.Rows.Add(dr);

                    productGridView.BestFitColumns(BestFitColumnMode.AllCells);
                    productGridView.CurrentRow = productGridView.Rows[product_dt.Rows.Count - 1];
                }
                else
                {
                    int index = product_dt.Rows.IndexOf(rows[0]);
                    int packed = Convert.ToInt32(rows[0]["포장"]);

                    product_dt.Rows[index]["포장"] = packed + 1;
                    productGridView.CurrentRow = productGridView.Rows[index];
                }
            }

            // Refreshes the overlay with the new packed counts after every accepted scan.
            DisplayProductOnScreen();

            initializeInputProductBarcode();
        }

        /// <summary>
        /// Moves the whole remaining 수량 of the grid's current row into 포장, e.g. 수량 2, 포장 1 becomes
        /// 0 and 3. It needs a current row, acts only when an order source is active, and leaves
        /// other rows alone; in free mode it does nothing.
        /// </summary>
        private void packAll()
        {
            if (product_dt.Rows.Count == 0)
            {
                return;
            }
            if ((GlobalValue.WMS.USE && GlobalValue.WMS.ENABLE) || (GlobalValue.Recording.USE_ORDER_DB  && checkOrderToggleSwitch.Value == true))
            {

                DataRowView dataRow = (DataRowView)productGridView.CurrentRow.DataBoundItem;

                int index = product_dt.Rows.IndexOf(dataRow.Row);

                int quantity = Convert.ToInt32(product_dt.Rows[index]["수량"]);
                int packed = Convert.ToInt32(product_dt.Rows[index]["포장"]);

                product_dt.Rows[index]["수량"] = 0;
                product_dt.Rows[index]["포장"] = packed + quantity;
                DisplayProductOnScreen();

            }
        }

        /// <summary>
        /// In order mode the current row's packed count is returned to 수량 (수량 0, 포장 3 becomes 3 and
        /// 0). In free mode the current row is deleted, since it has no order quantity to restore.
        /// </summary>
        private void unpackAll()
        {
            if (product_dt.Rows.Count == 0)
            {
                return;
            }

            if ((GlobalValue.WMS.USE && GlobalValue.WMS.ENABLE) || (GlobalValue.Recording.USE_ORDER_DB  && checkOrderToggleSwitch.Value == true))
            {

                DataRowView dataRow = (DataRowView)productGridView.CurrentRow.DataBoundItem;

                int index = product_dt.Rows.IndexOf(dataRow.Row);

                int packed = Convert.ToInt32(product_dt.Rows[index]["포장"]);
                int quantity = Convert.ToInt32(product_dt.Rows[index]["수량"]);

                product_dt.Rows[index]["수량"] = quantity + packed;
                product_dt.Rows[index]["포장"] = 0;
            }
            else
            {

                DataRowView dataRow = (DataRowView)productGridView.CurrentRow.DataBoundItem;

                int index = product_dt.Rows.IndexOf(dataRow.Row);


                product_dt.Rows[index].Delete();
            }


            DisplayProductOnScreen();
        }



        /// <summary>
        /// Loads the customer's whole product master into memory; the code and barcode lookups in
        /// startRecording and packProduct filter this table instead of querying again.
        /// </summary>
        private void LoadPorductList()
        {
            string product_query = string.Format("SELECT * FROM product_list WHERE customer_id = '{0}'", GlobalValue.Customer.ID);

            if (GlobalValue.Database.USE_SQLITE_DB)
            {
                SQLite sqlite = new SQLite(GlobalValue.Database.SQLITE_CONNTECTION_STRING);
                product_list_dt = sqlite.QueryEx(product_query);

            }
            else
            {
                MySQL mysql = new MySQL(GlobalValue.Database.DATA_CONNECTION_STRING);
                product_list_dt = mysql.QueryEx(product_query);

            }
        }

        private void serialTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)13)
            {
                addSerialNumber(serialTextBox.Text);
            }
        }

        /// <summary>
        /// Adds a scanned serial as a checked item while recording. A serial already present is
        /// rejected with a dialog. Serials are joined into the record by finishRecording and shown
        /// on the overlay.
        /// </summary>
        private void addSerialNumber(string serialNumber)
        {
            if (!previewCapture.isRecording)
            {
                this.serialTextBox.Clear();
                initializeInputTrackingNumber();
                return;
            }

            if (this.serialCheckedDropDownList.Items.IndexOf(serialNumber) >= 0)
            {
                if (GlobalValue.Screen.USE_AUTO_POPUP_CLOSE)
                {
                    messageBoxTimeout(string.Format("이미 등록된 시리얼 번호입니다. ({0})", serialNumber), "포장", MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                }
                else
                {
                    RadMessageBox.Show(string.Format("이미 등록된 시리얼 번호입니다. ({0})", serialNumber), "포장", MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                }
                this.serialTextBox.Clear();
                initializeInputProductBarcode();
                return;

            }

            RadCheckedListDataItem dr = new RadCheckedListDataItem();
            dr.Text = serialNumber;
            dr.Checked = true;

            this.serialCheckedDropDownList.Items.Add(dr);

            DisplayProductOnScreen();

            this.serialTextBox.Clear();
            initializeInputProductBarcode();
        }

        private void initializeSerialList()
        {
            this.serialCheckedDropDownList.Items.Clear();
        }

        /// <summary>
        /// Builds the list passed to previewCapture.DisplayProductList: rows with 포장 above 0, plus
        /// one row per serial with 상품코드 set to "시리얼번호" (serial number) and the serial as the name.
        /// Clone supplies an empty table with the same columns when nothing is packed, because
        /// CopyToDataTable throws on an empty sequence.
        /// </summary>
        private void DisplayProductOnScreen()
        {

            DataTable pack_product_list;
            if (product_dt.Select("포장 > 0").Length <= 0)
            {
                pack_product_list = product_dt.Clone();
            }
            else
            {

                pack_product_list = product_dt.Select("포장 > 0").CopyToDataTable();

            }

            foreach (RadListDataItem item in this.serialCheckedDropDownList.Items)
            {
                DataRow dr = pack_product_list.NewRow();
                dr["상품코드"] = "시리얼번호";
                dr["상품바코드"] = "";
                dr["상품명"] = item.Text;
                dr["수량"] = 0;
                dr["포장"] = 1;
                pack_product_list.Rows.Add(dr);
            }

            this.previewCapture.DisplayProductList(pack_product_list);
        }


        /// <summary>
        /// Asks the plug-in up to twice whether the browser component is ready. After each failed
        /// check the helper program next to this assembly is run and waited for. Trace with tryMax
        /// 2: fail, run helper, check again; if that also fails the helper runs once more and the
        /// failure is returned. An exception ends the attempts and its message is returned.
        /// </summary>
        private TaskResult InitializeEdgeBrowser()
        {
            TaskResult result = new TaskResult();


            int tryMax = 2;
            try
            {
                for (int this_try = 0; this_try < tryMax; this_try++) 
                {
                    (bool Success, string Message) check_result = wms_manager.Execute("CheckEdgeBrowser", null);
                    result.Success = check_result.Success;
                    result.Message = check_result.Message;
                    if (result.Success)
                    {
                        break;
                    }
                    else
                    {
                       log.Debug(string.Format("InitializeEdgeBrowser : {0}({1})", result.Success, result.Message));

                        string appDir = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);

                        log.Debug(appDir + "\\IxnoRiaEdge.exe");

                        Process p1 = new Process()
                        {
                            StartInfo = new ProcessStartInfo
                            {
                                FileName = appDir + "\\IxnoRiaEdge.exe",
                                UseShellExecute = true
                            }
                        };

                        p1.Start();
                        p1.WaitForExit();

                       

                    }
                }
            }
            catch(Exception ex)
            {
                result.Success = false;
                result.Message = ex.Message;
            }

            log.Debug(string.Format("InitializeEdgeBrowser 결과 : 성공{0}({1})", result.Success, result.Message));

            
            return result;

        }

        /// <summary>
        /// The plug-in's Success flag is ignored here; its Message carries the order JSON, whose
        /// own Success field startRecording checks after deserializing.
        /// </summary>
        private string OrderList(string trackingNumber)
        {
            (bool Success, string Message) list_result = wms_manager.Execute("OrderList", GlobalValue.WMS.ID, trackingNumber);

            log.Debug(list_result.Message);

            return list_result.Message;
        }

        /// <summary>
        /// Success defaults to true, so a result only fails when a step sets it explicitly.
        /// </summary>
        public class TaskResult
        {
            public bool Success { get; set; } = true;
            public string Message { get; set; } = "";
        }

        

        /// <summary>
        /// Passes the update JSON to the plug-in and wraps its success flag and message as a
        /// TaskResult for the caller.
        /// </summary>
        private TaskResult Update(string updateJson)
        {
            (bool Success, string Message) update_result = wms_manager.Execute("Update", updateJson);

            bool success = update_result.Success;
            string message = update_result.Message;

            log.Debug(message);

            return new TaskResult() { Success = success, Message = message };
            
        }

        /// <summary>
        /// Serialized as-is by Json.NET, so the property names become the JSON keys, including the
        /// lowercase "customer" and "video".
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
            public Customer customer { get; set; }
            public Video video { get; set; }
            
            
        }

        /// <summary>
        /// This form sets only RecordingTime, File and Url; Size and Length keep their defaults.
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
        /// Shape of the order JSON returned by the plug-in; Json.NET matches property names
        /// case-insensitively when deserializing, and Customer and Product stay null if the JSON
        /// omits them.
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

            public Customer Customer { get; set; }
            public List<Products> Product { get; set; }
        }

        /// <summary>
        /// Used both when reading the order JSON and when building the update JSON, so the same
        /// four fields flow from order to update.
        /// </summary>
        public class Customer
        {
            public string Name { get; set; } = "";
            public string Phone { get; set; } = "";
            public string Address { get; set; } = "";
            public string Memo { get; set; } = "";

        }

        /// <summary>
        /// One order line; startRecording reads Code, Barcode, Name, Option and Quantity, while
        /// Quantity seeds the grid's 수량 column.
        /// </summary>
        public class Products
        {
            public string OrderNumber { get; set; } = "";
            public string Code { get; set; } = "";
            public string Number { get; set; } = "";
            public string Barcode { get; set; } = "";
            public string Name { get; set; } = "";
            public string Option { get; set; } = "";
            public int Quantity { get; set; }
            
        }
    }
}
