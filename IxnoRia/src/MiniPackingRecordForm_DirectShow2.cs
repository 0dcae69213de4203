/*
 * Runs a packing-video recording window. A scanned tracking number starts a camera capture into an
 * AVI file named after it. Product and serial scans taken during the capture are checked off
 * against the order's items in the grid. A closing scan or the button stops the capture and queues
 * the number on a Compressor. InputTrackingNumber, InputBarcode and the text boxes' Enter handlers
 * send each scan to startRecording, packProduct, finishRecording or cancelRecording, choosing by
 * previewCapture.isRecording and the check-order toggle. Order items come from a WMS plugin loaded
 * by reflection or from the sales_record table, and each start, finish or cancel writes
 * packing_record in SQLite or MySQL.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Media;
using System.Net.Http;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.WindowsAPICodePack.Shell;
using Newtonsoft.Json;
using IxnoRia.Camera;
using IxnoRia.Common;
using IxnoRia.GlobalValues;
using IxnoRia.TelbeMex;
using Rectangle = System.Drawing.Rectangle;
using Size = System.Drawing.Size;
using Point = System.Drawing.Point;
using log4net;
using Telerik.WinControls;
using Telerik.WinControls.Localization;
using Telerik.WinControls.UI;
using Telerik.WinControls.UI.Localization;


namespace IxnoRia
{
    public partial class MiniPackingRecordForm_DirectShow2 : RadForm
    {
        
        private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Both names are built from the tracking number in startRecording. The capture writes the
        /// .avi path, while finishRecording stores mp4_file_name in packing_record.
        /// </summary>
        private string avi_file_name = "";
        private string mp4_file_name = "";

        /// <summary>
        /// Receives each finished tracking number through Add. FormClosing reads its IsThreading
        /// and Count to refuse closing while work remains, and its start and finish events toggle
        /// InProcessingLabel.
        /// </summary>
        private Compressor compressor;
        /// <summary>
        /// Owns the camera preview and capture. Its isRecording flag is what every input handler
        /// branches on. It is created in InitializeCamera and disposed and nulled in FormClosing.
        /// </summary>
        private PreviewCapture_smarttee2 previewCapture;
        /// <summary>
        /// Set only when all four checks in InitializeCamera pass: video device, codec, audio
        /// device and resolution. Load starts the preview only when it is set, Shown closes the
        /// form when it is not, and start, finish and cancel refuse to act without it.
        /// </summary>
        private bool camera_success;
        private bool camera_success_video;
        private bool camera_success_audio;
        private bool camera_success_codec;
        private bool camera_success_resolution;
        /// <summary>
        /// Holds the tracking number of the capture in progress, or is empty when nothing is
        /// recording. It is set in startRecording and setRecordingLabel and cleared by
        /// initializeRecordingLabel. A scan equal to it is treated as the closing scan.
        /// </summary>
        private string recording_tracking_number = "";
        /// <summary>
        /// Holds this month's packing_record count, loaded by PackingCount and raised by one on
        /// each start. It is compared with MAX_PACKING_COUNT for the quota gate and for the
        /// status-strip percentage.
        /// </summary>
        private int recording_count;
        /// <summary>
        /// Gates PlayWav together with VOICE_NOTIFICATION. It starts true and no code here changes
        /// it.
        /// </summary>
        private bool SPEAKER_ON = true;
        /// <summary>
        /// Keeps the last player so PlayWav can stop and dispose it before playing the next sound.
        /// </summary>
        private SoundPlayer soundPlayer;
        /// <summary>
        /// The executing assembly, read by PlayWav for its embedded .wav resources.
        /// </summary>
        private Assembly assembly;
        /// <summary>
        /// Holds the WMS plugin state: the DLL path, its loaded assembly, the type named {CODE}.WMS
        /// and an instance of that type. InitializeWMS fills these fields, and startRecording and
        /// finishRecording call the plugin's Customer, Orders and Update methods on them by name.
        /// </summary>
        private string wms_dll_file = "";
        private Assembly wms_assembly;
        private Type wms_type;
        private object wms_object;
        /// <summary>
        /// The WMS customer for the current recording, or null. startRecording sets it from the
        /// plugin's JSON, and finishRecording sends it back serialized to Update only when it is
        /// non-null.
        /// </summary>
        private Customer customer;
        /// <summary>
        /// Countdown state for messageBoxTimeout. Each box gets a fresh timer ticking every
        /// messagebox_internal ms (1000). messagebox_count holds the ticks so far, and the button's
        /// original caption is saved on the first tick.
        /// </summary>
        private System.Windows.Forms.Timer messagebox_timer;
        private int messagebox_internal = 1000;
        private int messagebox_count = 0;
        private string messagebox_button_text = "";
        /// <summary>
        /// Exists only when USE_AUTO_STOP is on. Every Start and Stop call sits behind the same
        /// flag, so it is never used while null.
        /// </summary>
        private System.Windows.Forms.Timer recording_timer;

        /// <summary>
        /// Backs productGridView for the current recording, one row per item. 수량 holds the units
        /// still to pack and 포장 the units already packed. Rows are added in startRecording and
        /// packProduct and cleared by finish or cancel.
        /// </summary>
        private DataTable product_dt;
        /// <summary>
        /// The customer's product_list rows, loaded in Load only when USE_PRODUCT_DB is on. Every
        /// lookup into it sits behind that same flag, so it stays null otherwise without being
        /// read.
        /// </summary>
        private DataTable product_list_dt;

        /// <summary>
        /// Fixed window sizes for the two layouts. The bottom-docked preview (170), button panel
        /// (219) and status strip (28) take 417 pixels, so at 450 the Fill-docked grid panel has
        /// almost no room. Switching layouts moves the top edge by the 350-pixel difference.
        /// </summary>
        private int FORM_WIDTH = 300;
        private int FORM_HEIGHT_EXTENDED = 800;
        private int FORM_HEIGHT_COLLAPSED = 450;

        /// <summary>
        /// Matches the JSON that the WMS plugin's Customer method returns. Only OrderNumber, Name,
        /// Phone and Carrier are read here, and the whole object is serialized back for Update.
        /// OrderNumber needs at least one entry, because startRecording reads OrderNumber[0].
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


        /// <summary>
        /// InitializeCamera must finish before Load, because Load starts the preview only when
        /// camera_success is set. PackingCount queries the database during construction so the
        /// quota icons are set before the window first shows.
        /// </summary>
        public MiniPackingRecordForm_DirectShow2()
        {
            InitializeComponent();
            InitializeCustomComponent();
            InitializeGridView();
            InitializeCompressor();
            InitializeCamera();
            PackingCount();
        }

        /// <summary>
        /// Colors the title bar and border, enables the check-order toggle when an order source
        /// exists, creates the auto-stop timer and sizes the window for the toggle's starting
        /// value.
        /// </summary>
        private void InitializeCustomComponent()
        {
            //폼 제목색 & 폼 컬러
            FormElement.TitleBar.FillPrimitive.GradientStyle = GradientStyles.Solid;
            FormElement.TitleBar.FillPrimitive.BackColor = FormSetting.ChildFormColor;
            FormElement.TitleBar.FillPrimitive.NumberOfColors = 1;
            FormElement.Border.ForeColor = FormSetting.ChildFormBorderColor;
            // Kept in a field so PlayWav can read the embedded sound resources later.
            this.assembly = Assembly.GetExecutingAssembly();//wav 파일 field생성

            // && binds tighter than ||, so this reads as USE_ORDER_DB || (WMS.USE && WMS.ENABLE).
            // With either order source the toggle becomes switchable and starts on.
            if (GlobalValue.Recording.USE_ORDER_DB == true || GlobalValue.WMS.USE == true && GlobalValue.WMS.ENABLE == true)
            {
                // This is the only place the toggle becomes user-switchable. Without an order
                // source it stays read-only and off, so every session runs in the free packing
                // mode.
                this.checkOrderToggleSwitch.ReadOnly = false;
                this.checkOrderToggleSwitch.ToggleStateMode = ToggleStateMode.ClickAndDrag;
                this.checkOrderToggleSwitch.Value = true;
            }

            // Clears placeholder texts that are only there in the designer.
            recordingLabel.Text = "";
            customerNameLabel.Text = "";
            statusLabelElement.Text = "";

            if(GlobalValue.Recording.USE_AUTO_STOP == true)
            {
                this.recording_timer = new Timer();
                // STOP_TIMEOUT is in minutes: a value of 10 gives 10 * 60 * 1000 = 600000 ms.
                this.recording_timer.Interval = GlobalValue.Recording.STOP_TIMEOUT * 60 * 1000;
                this.recording_timer.Tick += Recording_timer_Tick;
            }



            // A toggle that is on means the 800-pixel layout with the grid and serial inputs.
            // Equal minimum and maximum sizes pin the height, so the user cannot resize.
            if (this.checkOrderToggleSwitch.Value == true)//EXtended Mode
            {
                this.MinimumSize = new System.Drawing.Size(FORM_WIDTH,FORM_HEIGHT_EXTENDED);
                this.MaximumSize = new System.Drawing.Size(FORM_WIDTH, FORM_HEIGHT_EXTENDED);
            }
            else//Simple Mode
            {
                // Collapsed start: the window shrinks to 450 and moves down by 350, so a Y of 100
                // becomes 450 and the bottom edge sits where the 800-pixel layout would put it.
                int x = this.Location.X;
                int y = this.Location.Y;
                this.Height = FORM_HEIGHT_COLLAPSED;
                this.Location = new Point(x, y+ ( FORM_HEIGHT_EXTENDED - FORM_HEIGHT_COLLAPSED));
                this.MinimumSize = new System.Drawing.Size(FORM_WIDTH, FORM_HEIGHT_COLLAPSED);
                this.MaximumSize = new System.Drawing.Size(FORM_WIDTH, FORM_HEIGHT_COLLAPSED);
            }

        }

        /// <summary>
        /// Builds product_dt and binds it to the grid. Only the HTML 상품 column and the two narrow
        /// count columns are shown. Code, barcode and name stay hidden but are used for matching
        /// and for the AddProductList calls.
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

            // Centers every bound column first, and the 상품 column is switched to left alignment
            // right after.
            for (int i = 0; i < productGridView.ColumnCount; i++)
            {
                productGridView.Columns[i].TextAlignment = ContentAlignment.MiddleCenter;
            }

            productGridView.Columns["상품"].TextAlignment = ContentAlignment.MiddleLeft;
            // Turns on the markup built in startRecording, which shows the barcode on one line and
            // the name in black beneath it.
            productGridView.Columns["상품"].DisableHTMLRendering = false;
            productGridView.Columns["상품코드"].IsVisible = false;
            productGridView.Columns["상품바코드"].IsVisible = false;
            productGridView.Columns["상품명"].IsVisible = false;

            // Equal minimum and maximum widths fix the count columns at 35 pixels, so
            // AutoSizeColumnsMode.Fill gives the remaining width to 상품.
            productGridView.Columns["수량"].MinWidth = 35;
            productGridView.Columns["수량"].MaxWidth = 35;
            productGridView.Columns["포장"].MinWidth = 35;
            productGridView.Columns["포장"].MaxWidth = 35;
            productGridView.Columns["상품"].WrapText = true;
            productGridView.MasterView.TableHeaderRow.MinHeight = 30;
            productGridView.TableElement.RowHeaderColumnWidth = 0;
            this.productGridView.BestFitColumns(BestFitColumnMode.AllCells);

            // Sets the grid localization provider for the whole process, not only for this grid.
            LocalizationProvider<RadGridLocalizationProvider>.CurrentProvider = (RadGridLocalizationProvider)new GridViewLocalization();

            // Colors a row PaleGreen once 수량 equals 0, which in order mode means every ordered
            // unit is packed. In the free mode new rows start at 수량 0, so they turn green at once.
            var conditionalFormattingObject1 = new ConditionalFormattingObject("Pakced", ConditionTypes.Equal, "0", "", true);
            conditionalFormattingObject1.RowBackColor = Color.PaleGreen;
            productGridView.Columns["수량"].ConditionalFormattingObjectList.Add(conditionalFormattingObject1);


        }

        /// <summary>
        /// Fires after STOP_TIMEOUT minutes of capture. messageBoxTimeout counts down whatever
        /// USE_AUTO_POPUP_CLOSE is set to, so an unanswered prompt closes with OK and the recording
        /// is finished. Cancel leaves the timer running, so the prompt comes back after another
        /// full interval.
        /// </summary>
        private void Recording_timer_Tick(object sender, EventArgs e)
        {
            log.Debug(String.Format("레코딩 타이머 종료 ({0})", this.recording_timer.Interval));
            DialogResult ret = messageBoxTimeout(String.Format("지정된 최대 레코딩 시간 ({0}분) 되었습니다. 레코딩을 종료하시겠습니까?", GlobalValue.Recording.STOP_TIMEOUT), "오류", MessageBoxButtons.OKCancel, Telerik.WinControls.RadMessageIcon.Error);
            log.Debug(String.Format("DialogResult : {0}", ret));

            if(ret == DialogResult.Cancel)
            {
                return;
            }
            this.recording_timer.Stop();
            // The capture may have ended while the prompt was open, and finishRecording would only
            // reset the input in that case.
            if (previewCapture.isRecording == true)
            {
                finishRecording(this.recording_tracking_number);
            }

        }


        /// <summary>
        /// Draws the camera preview into viewPanel. It also loads product_list before any scan can
        /// arrive, so the lookups in startRecording and packProduct find it filled.
        /// </summary>
        private void MiniPackingRecordForm_DirectShow_Load(object sender, EventArgs e)
        {
            if (camera_success == true)
            {
                previewCapture.startPreview(viewPanel);
            }

            if(GlobalValue.Product.USE_PRODUCT_DB == true)
            {
                LoadPorductList();
            }
        }

        /// <summary>
        /// Camera and WMS failures each end in Close. FormClosing then finds nothing recording and,
        /// unless the compressor is busy, stops and disposes the preview. The final Focus puts the
        /// cursor in the tracking-number box for the first scan.
        /// </summary>
        private void MiniPackingRecordForm_DirectShow_Shown(object sender, EventArgs e)
        {
            if (camera_success == false)
            {
                Telerik.WinControls.RadMessageBox.Show(String.Format("카메라가 연결되지 않았거나 코덱등 설정에 문제가 있습니다.\n({0})", GlobalValue.Recording.VIDEO), "카메라 오류", MessageBoxButtons.OK, Telerik.WinControls.RadMessageIcon.Error);
                this.Close();
            }

            if(GlobalValue.WMS.USE == true && GlobalValue.WMS.ENABLE == true)
            {
                if (InitializeWMS() == false)
                {
                    Telerik.WinControls.RadMessageBox.Show("WMS 시스템과의 연동에 문제가 있습니다. 고객센터로 문의 바랍니다.", "", MessageBoxButtons.OK, Telerik.WinControls.RadMessageIcon.Exclamation);
                    this.Close();
                }
            }
            trackingNumberTextBox.Focus();
        }

        /// <summary>
        /// Three outcomes. While recording, the user may finish the capture, but the close is
        /// canceled either way, so a second close is needed. While the compressor is busy, closing
        /// is refused and Count + 1 is reported as files left. Otherwise the preview is stopped and
        /// previewCapture is disposed and nulled.
        /// </summary>
        private void MiniPackingRecordForm_DirectShow_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (previewCapture.isRecording == true)
            {
                if (Telerik.WinControls.RadMessageBox.Show("현재 동영상 촬영중입니다. 종료하시겠습니까?", "촬영중", MessageBoxButtons.YesNo, Telerik.WinControls.RadMessageIcon.Question) == DialogResult.Yes)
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
                if (compressor.IsThreading == true)
                {
                    Telerik.WinControls.RadMessageBox.Show(String.Format("아직 처리중인 동영상 파일이 {0}개 있습니다. 완료 후, 종료하시기 바랍니다.", compressor.Count + 1), "", MessageBoxButtons.OK, Telerik.WinControls.RadMessageIcon.Info);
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
                }
            }
        }

        /// <summary>
        /// The handlers only toggle InProcessingLabel. SetComressorEvent handles calls arriving
        /// from a thread that does not own the label.
        /// </summary>
        private void InitializeCompressor()
        {
            compressor = new Compressor();
            compressor.startCompressorEvent += startComressorEvent;
            compressor.finishCompressorEvent += finishComressorEvent;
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
        /// When InvokeRequired is true, the method re-invokes itself synchronously on the UI thread
        /// through Invoke, so the label is only ever changed on that thread.
        /// </summary>
        private void SetComressorEvent(bool isVisible)
        {
            if (InProcessingLabel.InvokeRequired == true)
            {
                SetComressorEventCallBack setComressorEvent = new SetComressorEventCallBack(SetComressorEvent);
                this.Invoke(setComressorEvent, new object[] { isVisible });
            }
            else
            {
                log.Debug(String.Format("ComressorEvent:{0}", isVisible));
                InProcessingLabel.Visible = isVisible;
            }
        }


        /// <summary>
        /// Each configured name must appear in the list the capture object reports. A match applies
        /// that filter and sets one flag, while a miss only logs. camera_success is the AND of all
        /// four flags, so one mismatch disables recording.
        /// </summary>
        private void InitializeCamera()
        {
            previewCapture = new PreviewCapture_smarttee2();

            // 비디오 체크
            if (previewCapture.getVideoDevices().IndexOf(GlobalValue.Recording.VIDEO) >= 0)
            {
                log.Debug(String.Format("카메라 초기화 (비디오) : 성공({0})", GlobalValue.Recording.VIDEO));
                previewCapture.setVideoDeviceFilter(GlobalValue.Recording.VIDEO);
                camera_success_video = true;
            }
            else
            {
                log.Error(String.Format("카메라 초기화 (비디오) : 오류 ({0})", GlobalValue.Recording.VIDEO));
            }

            // Codec 체크
            if (previewCapture.getVideoCodecs().IndexOf(GlobalValue.Recording.CODEC) >= 0)
            {
                // A codec that is installed but whose name does not start with x264vfw still fails
                // the check.
                if (GlobalValue.Recording.CODEC.StartsWith("x264vfw") )//x264vfw - H264/AVC codec
                {
                    log.Debug(String.Format("카메라 초기화 (코덱) : 성공({0})", GlobalValue.Recording.CODEC));
                    previewCapture.setVideoCodecFilter(GlobalValue.Recording.CODEC);
                    camera_success_codec = true;
                }
                else
                {
                    log.Error(String.Format("카메라 초기화 (코덱이 x264vfw가 아님) : 오류({0})", GlobalValue.Recording.CODEC));
                }
            }
            else
            {
                log.Error(String.Format("카메라 초기화 (코덱) : 오류({0})", GlobalValue.Recording.CODEC));
            }


            // Audio 체크
            if (previewCapture.getAudioDevices().IndexOf(GlobalValue.Recording.AUDIO) >= 0)
            {
                log.Debug(String.Format("카메라 초기화 (오디오) : 성공({0})", GlobalValue.Recording.AUDIO));
                previewCapture.setAudioDeviceFilter(GlobalValue.Recording.AUDIO);
                camera_success_audio = true;
            }
            else
            {
                log.Error(String.Format("카메라 초기화 (오디오) : 오류({0})", GlobalValue.Recording.AUDIO));
            }

            // Resoluaion 체크
            ArrayList resolution_list = previewCapture.getResolution(GlobalValue.Recording.VIDEO);
            string settingResolution = String.Format("{0} : {1} X {2} [{3} FPS]", GlobalValue.Recording.TYPE, GlobalValue.Recording.WIDTH, GlobalValue.Recording.HEIGHT, GlobalValue.Recording.FPS);
            
            if (resolution_list.IndexOf(settingResolution) >= 0)
            {
                log.Debug(String.Format("카메라 초기화 (해상도) : 성공({0})", settingResolution));
                previewCapture.SetResultion(GlobalValue.Recording.TYPE, GlobalValue.Recording.WIDTH, GlobalValue.Recording.HEIGHT, GlobalValue.Recording.FPS);
                cameraLabel.Text = String.Format("DS : {0}",GlobalValue.Recording.VIDEO);
                resolutionLabel.Text = String.Format("{0} : {1} X {2} [{3}FPS]", GlobalValue.Recording.TYPE, GlobalValue.Recording.WIDTH, GlobalValue.Recording.HEIGHT, GlobalValue.Recording.FPS);
                camera_success_resolution = true;
            }
            else
            {
                log.Error(String.Format("카메라 초기화 (해상도) : 오류({0})", settingResolution));
            }

            if (camera_success_audio == true && camera_success_codec == true && camera_success_resolution == true && camera_success_video == true)
            {
                camera_success = true;
            }

        }
        /// <summary>
        /// Loads {StartupPath}\{CODE}.dll, takes its first module, looks up the type {CODE}.WMS
        /// there and creates it with its parameterless constructor. With CODE "Abc" that is Abc.dll
        /// and type Abc.WMS. Any failed step logs and returns false, and Shown then closes the
        /// form.
        /// </summary>
        private bool InitializeWMS()
        {
            bool ret = false;

            //dll 위치 
            wms_dll_file = String.Format("{0}\\{1}.dll", Application.StartupPath, GlobalValue.WMS.CODE);
            log.Info(String.Format("고객 DLL FILE : {0}",wms_dll_file));

            //파일 체크 WMS
            if (!File.Exists(wms_dll_file))
            {
                log.Error("WMS 연동 DLL 파일이 존재하지 않습니다.");
                return ret;
            }

            //DLL 읽어서 Assembly 값 리턴
            wms_assembly = Assembly.LoadFile(wms_dll_file);

            if (wms_assembly == null)
            {
                log.Error("WMS 연동 DLL 파일 로드 중 오류가 발생하였습니다.");
                return ret;
            }

            Module[] modules = wms_assembly.GetModules();

            if (modules.Length == 0)
            {
                log.Error("WMS 연동 DLL 파일내 Module이 0 개 입니다.");
                return ret;
            }

            // Only the first module is searched. The type name is namespace-qualified with the
            // same CODE used for the file name.
            wms_type = modules[0].GetType(String.Format("{0}.WMS",GlobalValue.WMS.CODE));

            if(wms_type == null)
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

        //버튼으로 촬영 시작/종료 
        private void recordingButton_Click(object sender, EventArgs e)
        {
            // Toggles the capture. When idle, the four reserved control barcodes are dropped
            // instead of starting a recording named after one of them.
            if (previewCapture.isRecording == true)
            {
                finishRecording(recording_tracking_number);
            }
            else
            {
                //특별한 바코드 번호 비교
                if (trackingNumberTextBox.Text == "2016090600005" || trackingNumberTextBox.Text == "2016090600006" || trackingNumberTextBox.Text == "2016090600001" || trackingNumberTextBox.Text == "2016090600002")
                {
                    log.Debug("바코드 입력 무시(촬영중아님) : " + trackingNumberTextBox.Text);
                    initializeInputTrackingNumber();
                }
                else
                {
                    startRecording(trackingNumberTextBox.Text);
                }
            }
        }

        /// <summary>
        /// cancelRecording does nothing beyond resetting the input when no capture is running.
        /// </summary>
        private void cancelButton_Click(object sender, EventArgs e)
        {
            cancelRecording();
        }

        /// <summary>
        /// Gates run in this order: camera, empty number, already recording, monthly quota,
        /// existing return video, existing packing video, order lookup. Each refusal resets the
        /// tracking input and returns before any write. Only after all gates pass is packing_record
        /// written, the counter raised and the capture started.
        /// </summary>
        private void startRecording(string tracking_number)
        {
            log.Debug(String.Format("송장번호 : {0}", tracking_number));

            // Set when a packing video already exists and the user chooses to record again. The
            // existing row is then reset with UPDATE instead of getting a second row through
            // INSERT.
            bool replayMode = false;
            removeStatusTextElement();

            if (!camera_success)
            {
                if (GlobalValue.Screen.USE_AUTO_POPUP_CLOSE == true)
                {
                    messageBoxTimeout("카메라 오류가 발생하였습니다.", "오류", MessageBoxButtons.OK, Telerik.WinControls.RadMessageIcon.Error);
                }
                else
                {
                    Telerik.WinControls.RadMessageBox.Show("카메라 오류가 발생하였습니다.", "오류", MessageBoxButtons.OK, Telerik.WinControls.RadMessageIcon.Error);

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
                if (GlobalValue.Screen.USE_AUTO_POPUP_CLOSE == true)
                {
                    messageBoxTimeout("이미 포장 동영상이 촬영중입니다.", "오류", MessageBoxButtons.OK, Telerik.WinControls.RadMessageIcon.Error);
                }
                else
                {
                    Telerik.WinControls.RadMessageBox.Show("이미 포장 동영상이 촬영중입니다.", "오류", MessageBoxButtons.OK, Telerik.WinControls.RadMessageIcon.Error);
                }
                initializeInputTrackingNumber();
                return;
            }

            // Only applies when neither SQLite nor the local DB is used. Example: MAX 500 with a
            // count of 500 gives 0, so the start is refused.
            if (GlobalValue.Database.USE_SQLITE_DB == false && GlobalValue.Database.USE_LOCAL_DB == false && GlobalValue.Recording.MAX_PACKING_COUNT - recording_count <= 0)
            {
                setStatusTextElement(Properties.Resources.error_20x20, String.Format("촬영 가능 횟수 초과 ({0}회)", GlobalValue.Recording.MAX_PACKING_COUNT));

                if (GlobalValue.Screen.USE_AUTO_POPUP_CLOSE == true)
                {
                    messageBoxTimeout(String.Format("사용 가능한 포장 촬영 횟수를 모두 사용하였습니다. ({0}회)", GlobalValue.Recording.MAX_PACKING_COUNT), "오류", MessageBoxButtons.OK, Telerik.WinControls.RadMessageIcon.Error);
                }
                else
                {
                    Telerik.WinControls.RadMessageBox.Show(String.Format("사용 가능한 포장 촬영 횟수를 모두 사용하였습니다. ({0}회)", GlobalValue.Recording.MAX_PACKING_COUNT), "오류", MessageBoxButtons.OK, Telerik.WinControls.RadMessageIcon.Error);
                }
                initializeInputTrackingNumber();
                return;
            }


            int existCanceledVideoCount = 0;
            // Any row of type '반품' for this number blocks recording outright. A '포장' row, checked
            // next, only prompts the user.
            string cancelCheckSqlString = String.Format("SELECT tracking_number FROM packing_record WHERE customer_id = '{0}' AND tracking_number = '{1}' AND type = '반품'", SqlText(GlobalValue.Customer.ID), SqlText(tracking_number));

            if (GlobalValue.Database.USE_SQLITE_DB == true)
            {
                SQLite sqlite = new SQLite(GlobalValue.Database.SQLITE_CONNTECTION_STRING);
                existCanceledVideoCount = sqlite.QueryEx(cancelCheckSqlString).Rows.Count;
            }
            else
            {
                MySQL mysql = new MySQL(GlobalValue.Database.DATA_CONNECTION_STRING);
                existCanceledVideoCount = mysql.QueryEx(cancelCheckSqlString).Rows.Count;
            }


            if (existCanceledVideoCount > 0)
            {
                setStatusTextElement(Properties.Resources.error_20x20, "반품 동영상 있음 (" + tracking_number + ")");
                if (GlobalValue.Screen.USE_AUTO_POPUP_CLOSE == true)
                {
                    messageBoxTimeout("해당 송장번호 (" + tracking_number + ") 에 대한 반품 동영상이 존재합니다.", "오류", MessageBoxButtons.OK, Telerik.WinControls.RadMessageIcon.Error);
                }
                else
                {
                    Telerik.WinControls.RadMessageBox.Show("해당 송장번호 (" + tracking_number + ") 에 대한 반품 동영상이 존재합니다.", "오류", MessageBoxButtons.OK, Telerik.WinControls.RadMessageIcon.Error);
                }

                initializeInputTrackingNumber();
                return;
            }


            int existPackingVideoCount = 0;
            string packingCheckSqlString = String.Format("SELECT tracking_number FROM packing_record WHERE customer_id = '{0}' AND tracking_number = '{1}' AND type = '포장'", SqlText(GlobalValue.Customer.ID), SqlText(tracking_number));

            if (GlobalValue.Database.USE_SQLITE_DB == true)
            {
                SQLite sqlite = new SQLite(GlobalValue.Database.SQLITE_CONNTECTION_STRING);
                existPackingVideoCount = sqlite.QueryEx(packingCheckSqlString).Rows.Count;
            }
            else
            {
                MySQL mysql = new MySQL(GlobalValue.Database.DATA_CONNECTION_STRING);
                existPackingVideoCount = mysql.QueryEx(packingCheckSqlString).Rows.Count;
            }


            // Answering No keeps the existing video and stops here. Yes continues in replay mode.
            if (existPackingVideoCount > 0)
            {
                if (Telerik.WinControls.RadMessageBox.Show("해당 송장번호에 대한 포장 동영상이 존재합니다. 다시 촬영하시겠습니까?", "", MessageBoxButtons.YesNo, Telerik.WinControls.RadMessageIcon.Exclamation) == DialogResult.No)
                {
                    setStatusTextElement(Properties.Resources.error_20x20, "포장 동영상 있음 (" + tracking_number + ") ");
                    initializeInputTrackingNumber();
                    return;
                }
                else
                {
                    replayMode = true;
                }
            }
            string order_number = "";
            string customer_name = "";
            string customer_phone = "";
            string carrier_name = "";
            // Holds the value written to packing_record. The order-DB path replaces it with the
            // 송장번호 of the matched row.
            string saved_tracking_number = tracking_number;
            string sqlString = "";

            // With both order sources off, or the toggle off and no WMS, no lookup runs and the
            // grid starts empty for free packing.
            if (GlobalValue.WMS.USE == true && GlobalValue.WMS.ENABLE == true) 
            {
                // WMS 에서 송장번호에 해당하는 고객 데이터 가져오기
                object get_customer = wms_type.GetMethod("Customer").Invoke(wms_object, new object[] { tracking_number });
                log.Debug(String.Format("고객정보:{0}",get_customer.ToString()));

                if (get_customer.ToString() != "")
                {
                    
                    customer = JsonConvert.DeserializeObject<Customer> (get_customer.ToString());

                    // Only the first order number is stored in packing_record, but items from
                    // every order number are added to the grid below.
                    order_number = customer.OrderNumber[0];
                    customer_name = customer.Name;
                    customer_phone = customer.Phone;
                    carrier_name = customer.Carrier;
                    saved_tracking_number = tracking_number;

                    customerNameLabel.Text = customer_name;

                    // WMS 에서 주문번호 정보 가져오기 
                    for (int i = 0; i < customer.OrderNumber.Count; i++)
                    {
                        // Each Orders call returns DataSet JSON whose Table1 has Code, Barcode,
                        // Name and Quantity columns, and each item row becomes one grid row.
                        object get_orders = wms_type.GetMethod("Orders").Invoke(wms_object, new object[] { customer.OrderNumber[i] });
                        if (get_orders.ToString() != "")
                        {
                            DataSet json = JsonConvert.DeserializeObject<DataSet>(get_orders.ToString());

                            foreach (DataRow row in json.Tables["Table1"].Rows)
                            {
                                DataRow new_row = product_dt.NewRow();
                                new_row["상품코드"] = row["Code"].ToString();
                                new_row["상품바코드"] = row["Barcode"].ToString();
                                new_row["상품명"] = row["Name"].ToString();
                                new_row["수량"] = Convert.ToInt32(row["Quantity"]);
                                // Every item starts with nothing packed. packProduct then moves
                                // units from 수량 to 포장 one scan at a time.
                                new_row["포장"] = 0;

                                if (GlobalValue.Product.USE_PRODUCT_DB == true)
                                {
                                    // When the product list has the code, an empty barcode is
                                    // filled from it and the name is always replaced by the list's
                                    // name.
                                    DataRow[] rows = product_list_dt.Select(String.Format("code = '{0}'", row["Code"].ToString()));

                                    if (rows.Length > 0)
                                    {
                                        if (row["Barcode"].ToString() == "")
                                        {
                                            new_row["상품바코드"] = rows[0]["barcode"];
                                        }
                                        new_row["상품명"] = rows[0]["name"];

                                    }

                                }

                                // The barcode goes on the first line and the name in black on the
                                // second. This only renders because DisableHTMLRendering is off
                                // for the column.
                                new_row["상품"] = String.Format("<html>{0}<br><color=0,0,0>{1}</html>", new_row["상품바코드"], new_row["상품명"]);
                                product_dt.Rows.Add(new_row);
                            }
                        }
                    }
                }
                else
                {
                    // No popup appears here, unlike the order-DB path below. Only the status strip
                    // reports the missing order.
                    customer = null;
                    statusLabelElement.Image = Properties.Resources.error_20x20;
                    setStatusTextElement(Properties.Resources.error_20x20, "주문 없음 (" + tracking_number + ")");
                    initializeInputTrackingNumber();
                    return;
                }
            }
            else if (GlobalValue.Recording.USE_ORDER_DB == true && checkOrderToggleSwitch.Value)
            {

                // Every order line is selected with Korean aliases, and the code below reads rows
                // by those aliases, so renaming an alias breaks the lookups.
                sqlString = "SELECT order_number AS `주문번호`,carrier_name AS `택배사`, tracking_number AS '송장번호',product_code AS `상품코드`,product_barcode AS `상품바코드`,product_name AS `상품명`, option_name AS `옵션명`,quantity AS `수량`, customer_name AS `고객명`,customer_phone1 AS `연락처1`,customer_phone2 AS `연락처2`,customer_address AS `배송주소`, delivery_message AS `배송메모`";
                sqlString += String.Format(" FROM sales_record");
                sqlString += String.Format(" WHERE customer_id='{0}' AND tracking_number = '{1}'", SqlText(GlobalValue.Customer.ID), SqlText(tracking_number));


                DataTable orderCheckDataTable;
                if (GlobalValue.Database.USE_SQLITE_DB == true)
                {
                    SQLite sqlite = new SQLite(GlobalValue.Database.SQLITE_CONNTECTION_STRING);
                    orderCheckDataTable = sqlite.QueryEx(sqlString);
                }
                else
                {
                    MySQL mysql = new MySQL(GlobalValue.Database.DATA_CONNECTION_STRING);
                    orderCheckDataTable = mysql.QueryEx(sqlString);
                }

                if (orderCheckDataTable.Rows.Count > 0)
                {
                    // Header fields come from the first row only, while every row becomes a grid
                    // item.
                    order_number = orderCheckDataTable.Rows[0]["주문번호"].ToString();
                    customer_name = orderCheckDataTable.Rows[0]["고객명"].ToString();
                    customer_phone = orderCheckDataTable.Rows[0]["연락처1"].ToString();
                    carrier_name = orderCheckDataTable.Rows[0]["택배사"].ToString();
                    saved_tracking_number = orderCheckDataTable.Rows[0]["송장번호"].ToString();
                    customerNameLabel.Text = customer_name;

                    foreach (DataRow each in orderCheckDataTable.Rows)
                    {
                        DataRow row = product_dt.NewRow();
                        row["상품코드"] = each["상품코드"].ToString();
                        row["상품바코드"] = each["상품바코드"].ToString();
                        row["상품명"] = each["상품명"].ToString();
                        row["수량"] = Convert.ToInt32(each["수량"]);
                        row["포장"] = 0;
                        if (GlobalValue.Product.USE_PRODUCT_DB == true)
                        {
                            DataRow[] rows = product_list_dt.Select(String.Format("code = '{0}'", each["상품코드"].ToString()));
                            if (rows.Length > 0)
                            {
                                if (each["상품바코드"].ToString() == "")
                                {
                                    row["상품바코드"] = rows[0]["barcode"];
                                }
                                row["상품명"] = rows[0]["name"];
                            }
                        }

                        row["상품"] = String.Format("<html>{0}<br><color=0,0,0>{1}</html>", row["상품바코드"], row["상품명"]);
                        product_dt.Rows.Add(row);
                    }
                }
                else
                {
                    customer = null;
                    setStatusTextElement(Properties.Resources.error_20x20, "주문 없음 (" + tracking_number + ")");
                    if (GlobalValue.Screen.USE_AUTO_POPUP_CLOSE == true)
                    {
                        messageBoxTimeout("해당 주문이 존재하지 않습니다.  (송장번호 : " + tracking_number + ")", "오류", MessageBoxButtons.OK, Telerik.WinControls.RadMessageIcon.Error);
                    }
                    else
                    {
                        Telerik.WinControls.RadMessageBox.Show("해당 주문이 존재하지 않습니다.  (송장번호 : " + tracking_number + ")", "오류", MessageBoxButtons.OK, Telerik.WinControls.RadMessageIcon.Error);
                    }

                    initializeInputTrackingNumber();
                    return;
                }
            }

            // INSERT creates the row with the order and customer fields. In replay mode, UPDATE
            // blanks the file, time and upload columns of every row for this customer and number,
            // so finishRecording can fill them again.
            if (replayMode == false) 
            {
                sqlString = String.Format("INSERT INTO packing_record (customer_id,user_id,type,carrier_name,tracking_number,order_number,customer_name,customer_phone) VALUES ('{0}','{1}','{2}','{3}','{4}','{5}','{6}','{7}')"
                                                , SqlText(GlobalValue.Customer.ID), SqlText(GlobalValue.Customer.LOGIN_USER), "포장", SqlText(carrier_name), SqlText(saved_tracking_number), SqlText(order_number), SqlText(customer_name), SqlText(customer_phone));
            }
            else
            {
                sqlString = String.Format("UPDATE packing_record SET file_name = '', file_size = 0, file_duration='',short_path = '', path = '', user_url = '',record_time = NULL, upload_time = NULL, upload_result = '' WHERE customer_id = '{0}' AND tracking_number = '{1}'", SqlText(GlobalValue.Customer.ID), SqlText(tracking_number));
            }


            if (GlobalValue.Database.USE_SQLITE_DB == true)
            {
                SQLite sqlite = new SQLite(GlobalValue.Database.SQLITE_CONNTECTION_STRING);
                sqlite.NonQueryEx(sqlString);
            }
            else
            {
                MySQL mysql = new MySQL(GlobalValue.Database.DATA_CONNECTION_STRING);
                mysql.NonQueryEx(sqlString);
            }


            // Plays only when VOICE_NOTIFICATION is on and SPEAKER_ON is true.
            if (GlobalValue.Setting.VOICE_NOTIFICATION == true && SPEAKER_ON == true)
            {

                PlayWav("IxnoRia.Sound.packing_start.wav");
            }


            recording_tracking_number = tracking_number;
            setRecordingLabel(tracking_number);
            
            // In check-order mode focus ends on barcodeTextBox, because
            // initializeInputProductBarcode runs last.
            if (checkOrderToggleSwitch.Value)
            {
                initializeInputTrackingNumber();
                initializeInputProductBarcode();
            }
            else
            {
                initializeInputTrackingNumber();
            }
            recordingButton.Text = "촬영종료";
            recordingButton.BackColor = Color.LightCoral;

            // The count rises at the start, and cancelRecording does not lower it, though it
            // deletes the row that the next PackingCount would have counted.
            this.recording_count++;

            // A tracking number of 1234 gives 1234.avi under SAVE_PATH for the capture and
            // 1234.mp4 for the database row.
            avi_file_name = String.Format("{0}.avi", tracking_number);
            mp4_file_name = String.Format("{0}.mp4", tracking_number);
            string movie_file_name = String.Format("{0}\\{1}", GlobalValue.Recording.SAVE_PATH, avi_file_name);

            //이전에 촬영된 파일이 존재할 경우 먼저 삭제한다.
            FileInfo movie_file_info = new FileInfo(movie_file_name);
            
            // Removes a leftover AVI from an earlier capture of the same number before the new
            // capture writes to that path.
            if(movie_file_info.Exists)
            {
                log.Debug("파일 있음");
                movie_file_info.Delete();
            }
            
            
            
            if (GlobalValue.Recording.USE_AUTO_STOP  == true)
            {
                log.Debug("레코딩 타이머 시작");
                this.recording_timer.Start();
            }

            // The capture starts last, after every gate and write, so a refused start leaves no
            // file behind.
            previewCapture.startCapture(tracking_number, movie_file_name);
        }

        /// <summary>
        /// Stops the capture and resets the UI first, then refreshes the quota icons, writes the
        /// file name and record time, notifies WMS and queues the number on the compressor.
        /// tracking_number is a copy, so clearing recording_tracking_number in
        /// initializeRecordingLabel does not affect the queries below.
        /// </summary>
        private void finishRecording(string tracking_number)
        {
            // With nothing recording, a second finish scan only resets the input.
            if (!camera_success || !previewCapture.isRecording)
            {
                initializeInputTrackingNumber();
                return;
            }

            if (GlobalValue.Recording.USE_AUTO_STOP == true)
            {
                log.Debug("레코딩 타이머 종료");
                this.recording_timer.Stop();
            }

            previewCapture.stopCapture();
            initializeRecordingLabel();
            initializeProductList();
            initializeSerialList();
            initializeInputProductBarcode();
            initializeInputTrackingNumber();
            recordingButton.Text = "촬영시작";
            recordingButton.BackColor = Color.RoyalBlue;

            if (GlobalValue.Setting.VOICE_NOTIFICATION == true && SPEAKER_ON == true)
            {
                PlayWav("IxnoRia.Sound.packing_finish.wav");
            }


            bool warning = false;
            bool error = false;
            // Example: 449 of 500 gives 89.8, which Convert.ToInt32 rounds to 90 and shows as a
            // warning. 500 of 500 gives 100 and shows as an error. MAX_PACKING_COUNT must be
            // nonzero, because Convert.ToInt32 throws on an infinite or NaN result.
            int percentage = Convert.ToInt32(((double)recording_count / (double)GlobalValue.Recording.MAX_PACKING_COUNT) * 100);


            if (percentage >= 90 && percentage < 100)
            {
                warning = true;
            }
            else if (percentage >= 100)
            {
                // Clamped for display, so counts above the limit still read 100% here, unlike
                // PackingCount.
                percentage = 100;
                error = true;
            }
                    
            string legend_text = String.Format("{0}% 사용중 ({1}/{2})", percentage, recording_count, GlobalValue.Recording.MAX_PACKING_COUNT);

            SetUsedCountSize(warning, error, legend_text, percentage);
            setStatusTextElement(Properties.Resources.approval_20x20, "동영상 녹화 완료 (" + tracking_number + ")");

            // Confirms that a '포장' row exists before updating. The UPDATE itself matches every row
            // for the customer and number, not only the newest seq.
            string sql = String.Format("SELECT * FROM packing_record WHERE customer_id='{0}' AND tracking_number = '{1}' AND type = '포장' ORDER BY seq DESC LIMIT 1", SqlText(GlobalValue.Customer.ID), SqlText(tracking_number));

            string serial = String.Join(",", serialCheckedDropDownList.Items.Cast<RadListDataItem>().Select(i => i.Text));
            log.Debug("SERIAL : " + serial);

            if (GlobalValue.Database.USE_SQLITE_DB == true)
            {
                SQLite useDB = new SQLite(GlobalValue.Database.SQLITE_CONNTECTION_STRING);
                DataTable selectDB = useDB.QueryEx(sql);

                if (selectDB.Rows.Count > 0)
                {

                    int seq = Convert.ToInt32(selectDB.Rows[0]["seq"]);
                    // SQLite stores local time through datetime('now','localtime'), while the
                    // MySQL branch uses NOW() on the server clock.
                    sql = String.Format("UPDATE packing_record SET file_name = '{0}',record_time = datetime('now','localtime'), serial = '{1}' WHERE customer_id = '{2}' AND tracking_number = '{3}'", SqlText(mp4_file_name), SqlText(serial), SqlText(GlobalValue.Customer.ID), SqlText(tracking_number));
                    useDB.NonQueryEx(sql);
                }
            }
            else
            {
                MySQL useDB = new MySQL(GlobalValue.Database.DATA_CONNECTION_STRING);
                DataTable selectDB = useDB.QueryEx(sql);

                if (selectDB.Rows.Count > 0)
                {
                    int seq = Convert.ToInt32(selectDB.Rows[0]["seq"]);
                    sql = String.Format("UPDATE packing_record SET file_name = '{0}', record_time = NOW(), serial = '{1}' WHERE customer_id = '{2}' AND tracking_number = '{3}'", SqlText(mp4_file_name), SqlText(serial), SqlText(GlobalValue.Customer.ID), SqlText(tracking_number));
                    useDB.NonQueryEx(sql);
                }
            }


            if(GlobalValue.WMS.USE == true && GlobalValue.WMS.ENABLE == true)
            {
                if(customer != null)
                {
                    MethodInfo Orders = wms_type.GetMethod("Update");
                    if (Orders == null)
                    {
                        log.Error("wms_type.GetMethod(\"Update\") 은 Null입니다.");
                    }
                    // The plugin's Update method receives the customer object as indented JSON. The
                    // call is skipped when this recording had no WMS customer.
                    string JSonData = JsonConvert.SerializeObject(customer, Newtonsoft.Json.Formatting.Indented);
                    Orders.Invoke(wms_object, new object[] { JSonData });

                }

            }

            // The number is queued last, after the database row holds the .mp4 name.
            compressor.Add(tracking_number);

        }

        /// <summary>
        /// Resource names are namespace-qualified, such as "IxnoRia.Sound.packing_start.wav". The
        /// previous player is stopped and disposed first, so sounds never overlap, and Play returns
        /// without waiting for the sound to end.
        /// </summary>
        private void PlayWav(string soundResource)
        {
            log.Debug(String.Format("PlayWav : {0}", soundResource));
            Stream stream = this.assembly.GetManifestResourceStream(soundResource);
            if (this.soundPlayer != null)
            {
                this.soundPlayer.Stop();
                this.soundPlayer.Dispose();
                this.soundPlayer = null;
            }

            this.soundPlayer = new SoundPlayer(stream);
            this.soundPlayer.Play();
        }

        /// <summary>
        /// Stops the capture and undoes what startRecording did: it resets the UI, deletes the '포장'
        /// row and deletes the AVI file. Nothing is queued on the compressor.
        /// </summary>
        private void cancelRecording()
        {
            if (!camera_success || !previewCapture.isRecording)
            {
                initializeInputTrackingNumber();
                return;
            }

            if (GlobalValue.Recording.USE_AUTO_STOP == true)
            {
                log.Debug("레코딩 타이머 종료");
                this.recording_timer.Stop();
            }

            previewCapture.stopCapture();
            recordingButton.Text = "촬영시작";
            recordingButton.BackColor = Color.RoyalBlue;

            if (GlobalValue.Setting.VOICE_NOTIFICATION == true && SPEAKER_ON == true)
            {
                PlayWav("IxnoRia.Sound.packing_cancel.wav");
            }

            
            // A null image clears the status icon, so the cancel message shows text only.
            setStatusTextElement(null, "동영상 녹화 취소 (" + recording_tracking_number + ")");
            initializeProductList();
            initializeSerialList();
            initializeInputTrackingNumber();

            // Deletes every '포장' row for this number, including a row that existed before a
            // re-record in replay mode.
            string sqlStirng = String.Format("SELECT * FROM packing_record WHERE customer_id='{0}' AND tracking_number = '{1}' AND type = '포장' ORDER BY seq DESC LIMIT 1", SqlText(GlobalValue.Customer.ID), SqlText(recording_tracking_number));

            if (GlobalValue.Database.USE_SQLITE_DB == true)
            {
                SQLite used = new SQLite(GlobalValue.Database.SQLITE_CONNTECTION_STRING);

                DataTable checkExistDataTable = used.QueryEx(sqlStirng);

                if (checkExistDataTable.Rows.Count > 0)
                {
                    sqlStirng = String.Format("DELETE FROM packing_record WHERE customer_id = '{0}' AND tracking_number = '{1}' AND type = '포장'", SqlText(GlobalValue.Customer.ID), SqlText(recording_tracking_number));
                    used.NonQueryEx(sqlStirng);
                }

            }
            else
            {
                MySQL mysql = new MySQL(GlobalValue.Database.DATA_CONNECTION_STRING);

                DataTable checkExistDataTable = mysql.QueryEx(sqlStirng);

                if (checkExistDataTable.Rows.Count > 0)
                {
                    sqlStirng = String.Format("DELETE FROM packing_record WHERE customer_id = '{0}' AND tracking_number = '{1}' AND type = '포장'", SqlText(GlobalValue.Customer.ID), SqlText(recording_tracking_number));
                    mysql.NonQueryEx(sqlStirng);
                }

            }


            // Rebuilds the same path that startRecording gave to startCapture.
            string movie_file_name = String.Format("{0}\\{1}.avi", GlobalValue.Recording.SAVE_PATH, recording_tracking_number);
            if (File.Exists(movie_file_name))
            {
                File.Delete(movie_file_name);
            }
            // Runs last because it clears recording_tracking_number, which the status text, the
            // queries and the file path above still read.
            initializeRecordingLabel();
        }


        /// <summary>
        /// Prepares a value for a single-quoted SQL literal. A quote is doubled, so ab'c becomes
        /// ab''c, and for MySQL a backslash is doubled as well, so a\b becomes a\\b.
        /// </summary>
        private static string SqlText(object value)
        {
            string text = Convert.ToString(value) ?? "";
            if (GlobalValue.Database.USE_SQLITE_DB == false)
            {
                text = text.Replace("\\", "\\\\");
            }
            return text.Replace("'", "''");
        }

        /// <summary>
        /// Counts this month's packing_record rows for the customer and updates the quota icons.
        /// The month comes from a MySQL instance built without a connection string, even when the
        /// count itself comes from SQLite.
        /// </summary>
        private void PackingCount()
        {
            MySQL mysql = new MySQL();

            log.Debug(String.Format("최대 촬영 가능 수 : {0}", GlobalValue.Recording.MAX_PACKING_COUNT));
            
            string sqlString = String.Format("SELECT NOW()");

            DateTime db_server_current_time = Convert.ToDateTime(mysql.Query(sqlString).Rows[0]["NOW()"]);
            log.Debug(String.Format("현재 시간 : {0}", db_server_current_time.ToString("yyyy-MM-dd HH:mm:ss")));

            // For a server time in month 4, the range is -04-01 00:00:00 through -04-30 23:59:59,
            // with DaysInMonth supplying the last day.
            string currentMonthStartDate = String.Format("{0}-{1:D2}-01 00:00:00", db_server_current_time.Year, db_server_current_time.Month);
            string currentMonthLastDate = String.Format("{0}-{1:D2}-{2} 23:59:59", db_server_current_time.Year, db_server_current_time.Month, DateTime.DaysInMonth(db_server_current_time.Year, db_server_current_time.Month));


            sqlString = String.Format("SELECT COUNT(seq) FROM packing_record WHERE customer_id = '{0}'", SqlText(GlobalValue.Customer.ID));


            if (GlobalValue.Database.USE_SQLITE_DB == true)
            {
                sqlString += String.Format(" AND record_time between datetime('{0}') and datetime('{1}')", currentMonthStartDate, currentMonthLastDate);

                SQLite sqlite = new SQLite(GlobalValue.Database.SQLITE_CONNTECTION_STRING);
                recording_count = Convert.ToInt32(sqlite.QueryEx(sqlString).Rows[0]["COUNT(seq)"]);
            }
            else
            {
                sqlString += String.Format(" AND record_time between date_format('{0}','%Y-%m-%d %H:%i:%s') and date_format('{1}','%Y-%m-%d  %H:%i:%s')", currentMonthStartDate, currentMonthLastDate);

                MySQL used = new MySQL(GlobalValue.Database.DATA_CONNECTION_STRING);
                recording_count = Convert.ToInt32(used.QueryEx(sqlString).Rows[0]["COUNT(seq)"]);
            }
            
            log.Debug(String.Format("촬영 수 : {0}", recording_count));

            bool warning = false;
            bool error = false;
            // Not clamped here, unlike finishRecording, so 550 of 500 shows as 110%.
            int percentage = Convert.ToInt32(((double)recording_count / (double)GlobalValue.Recording.MAX_PACKING_COUNT) * 100);
            log.Debug(String.Format("촬영 % : {0}", percentage));

            if (percentage >= 90 && percentage < 100)
            {
                warning = true;
            }
            else if (percentage >= 100)
            {
                error = true;
            }

            string legend_text = String.Format("{0}% 사용중 ({1}/{2})", percentage, recording_count, GlobalValue.Recording.MAX_PACKING_COUNT);
            SetUsedCountSize(warning, error, legend_text, percentage);

        }

        /// <summary>
        /// Lets callers outside the form see whether a capture is running.
        /// </summary>
        public bool IsRecording()
        {
            return previewCapture.isRecording;
        }

        /// <summary>
        /// Lets callers outside the form see whether the compressor is still processing.
        /// </summary>
        public bool IsCompressing()
        {
            return compressor.IsThreading;
        }

        delegate void InputTrackingNumberCallBack(string barcode);
        /// <summary>
        /// Entry point for tracking-number scans, which may arrive on another thread, so it
        /// re-invokes itself on the UI thread. CR and LF are stripped, so "1234\r\n" becomes
        /// "1234".
        /// </summary>
        public void InputTrackingNumber(string barcode)
        {
            log.Debug(String.Format("바코드 이벤트 : {0}",barcode));
            if (trackingNumberTextBox.InvokeRequired == true)
            {
                InputTrackingNumberCallBack inputTrackingNumberCallBack = new InputTrackingNumberCallBack(InputTrackingNumber);
                this.Invoke(inputTrackingNumberCallBack, new object[] { barcode });
            }
            else
            {
                string tracking_number = barcode.Replace("\r", "").Replace("\n", "");
                trackingNumberTextBox.Text = tracking_number;

                if (previewCapture.isRecording == false)
                {
                    // 특별히 예외 바코드 처리
                    if (tracking_number == "2016090600005" || tracking_number == "2016090600006" || tracking_number == "2016090600001" || tracking_number == "2016090600002")
                    {
                        log.Debug("바코드 입력 무시(촬영중아님) : " + tracking_number);
                        initializeInputTrackingNumber();
                        return;
                    }

                    // 녹화 시작
                    startRecording(tracking_number);
                }
                else
                {
                    // 녹화중에는 처리하지 않음
                    log.Debug("바코드 입력 무시(촬영중) : " + tracking_number);
                    initializeInputTrackingNumber();
                }
            }
        }


        delegate void InputBarcodeCallBack(string barcode);
        /// <summary>
        /// Entry point for product-barcode scans, marshaled the same way. With the toggle off the
        /// scan lands in trackingNumberTextBox but is only acted on while recording. Idle scans are
        /// cleared, and starting is left to InputTrackingNumber.
        /// </summary>
        public void InputBarcode(string barcode)
        {
            log.Debug(String.Format("상품 바코드 이벤트 :{0}", barcode));
            if (barcodeTextBox.InvokeRequired == true)
            {
                InputBarcodeCallBack inputBarcodeCallBack = new InputBarcodeCallBack(InputBarcode);
                this.Invoke(inputBarcodeCallBack, new object[] { barcode });
            }
            else
            {
                string product_barcode = barcode.Replace("\r", "").Replace("\n", "");

                //검수모드가 끌경우 처리
                if (checkOrderToggleSwitch.Value == false)
                {
                    trackingNumberTextBox.Text = product_barcode;
                }
                else
                {
                    //시리얼 촬영 처리
                    if (serialTextBox.ContainsFocus == true)
                    {
                        serialTextBox.Text = product_barcode;
                        addSerialNumber(product_barcode);
                        return;
                    }
                    barcodeTextBox.Text = product_barcode;
                }

                if (previewCapture.isRecording == true)
                {
                    // Scanning the current tracking number again finishes the capture. In
                    // check-order mode that happens only once no row has 수량 > 0.
                    if (product_barcode == recording_tracking_number)
                    {
                        if (checkOrderToggleSwitch.Value == true)
                        {
                            if (product_dt.Select("수량 > 0").Length > 0)
                            {
                                barcodeTextBox.Text = "";
                                if (GlobalValue.Screen.USE_AUTO_POPUP_CLOSE == true)
                                {
                                    messageBoxTimeout("아직 포장이 완료되지 않은 주문이 존재 합니다.", "오류", MessageBoxButtons.OK, Telerik.WinControls.RadMessageIcon.Exclamation);
                                }
                                else
                                {
                                    Telerik.WinControls.RadMessageBox.Show("아직 포장이 완료되지 않은 주문이 존재 합니다.", "오류", MessageBoxButtons.OK, Telerik.WinControls.RadMessageIcon.Exclamation);
                                }
                                initializeInputProductBarcode();
                                return;
                            }
                        }

                        finishRecording(recording_tracking_number);
                    }
                    else if (product_barcode == "2016090600005")
                    {
                        finishRecording(recording_tracking_number);
                    }
                    else if (product_barcode == "2016090600006")
                    {
                        cancelRecording();
                    }
                    else if (product_barcode == "2016090600001")
                    {
                        packAll();
                        initializeInputProductBarcode();
                    }
                    else if (product_barcode == "2016090600002")
                    {
                        unpackAll();
                        initializeInputProductBarcode();
                    }
                    else
                    {
                        // With the toggle off, any other scan during recording is ignored, so free
                        // packing is fed through barcodeTextBox's Enter handler instead.
                        if (checkOrderToggleSwitch.Value == false)
                        {
                            log.Debug("바코드 입력 무시(촬영중) : " + product_barcode);
                            initializeInputTrackingNumber();
                            return;
                        }

                        log.Debug("상품 바코드 처리 : " + product_barcode);
                        packProduct(product_barcode);

                    }
                }
                else
                {
                    log.Debug("바코드 입력 무시(촬영중아님) : " + product_barcode);
                    if (checkOrderToggleSwitch.Value == false)
                    {
                        initializeInputTrackingNumber();
                    }
                    else
                    {
                        initializeInputProductBarcode();
                    }

                }




            }
        }

        /// <summary>
        /// Also sets recording_tracking_number, so the label and the field always hold the same
        /// number.
        /// </summary>
        private void setRecordingLabel(string tracking_number)
        {
            recording_tracking_number = tracking_number;
            recordingLabel.Text = "● " + tracking_number;
            recordingLabel.Visible = true;
        }

        /// <summary>
        /// Clears the customer name as well, because it belongs to the recording that just ended.
        /// </summary>
        private void initializeRecordingLabel()
        {
            recording_tracking_number = "";
            customerNameLabel.Text = "";
            recordingLabel.Text = "";
            recordingLabel.Visible = false;
        }

        /// <summary>
        /// Clears both input boxes so a leftover product barcode is not submitted with the next
        /// recording.
        /// </summary>
        private void initializeInputTrackingNumber()
        {
            barcodeTextBox.Text = "";
            trackingNumberTextBox.Text = "";
            trackingNumberTextBox.Focus();
        }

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
        /// Handles typed or wedge-scanned input ending in Enter and mirrors InputTrackingNumber.
        /// While recording, the pack-all and unpack-all codes are ignored here, unlike in
        /// InputBarcode.
        /// </summary>
        private void trackingNumberTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                if (previewCapture.isRecording)
                {
                    if (trackingNumberTextBox.Text == recording_tracking_number)
                    {
                        if (checkOrderToggleSwitch.Value == true)
                        {
                            if (product_dt.Select("수량 > 0").Length > 0)
                            {
                                if (GlobalValue.Screen.USE_AUTO_POPUP_CLOSE == true)
                                {
                                    messageBoxTimeout("아직 포장이 완료되지 않은 주문이 존재 합니다.", "오류", MessageBoxButtons.OK, Telerik.WinControls.RadMessageIcon.Exclamation);
                                }
                                else
                                {
                                    Telerik.WinControls.RadMessageBox.Show("아직 포장이 완료되지 않은 주문이 존재 합니다.", "오류", MessageBoxButtons.OK, Telerik.WinControls.RadMessageIcon.Exclamation);
                                }
                                // In check-order mode focus ends on the product barcode box. Both
                                // calls clear barcodeTextBox.
                                initializeInputTrackingNumber();
                                if (checkOrderToggleSwitch.Value == true)
                                {
                                    initializeInputProductBarcode();
                                }
                                return;
                            }
                        }
                        finishRecording(recording_tracking_number);
                    }
                    else if (trackingNumberTextBox.Text == "2016090600005")
                    {
                        finishRecording(recording_tracking_number);
                    }
                    else if (trackingNumberTextBox.Text == "2016090600006")
                    {
                        //다시촬영
                        cancelRecording();
                    }
                    else
                    {
                        log.Debug("바코드 입력 무시(촬영중) : " + trackingNumberTextBox.Text);
                        initializeInputTrackingNumber();
                        if (checkOrderToggleSwitch.Value == true)
                        {
                            initializeInputProductBarcode();
                        }
                    }
                }
                else
                {
                    // 특별히 예외 바코드 처리
                    if (trackingNumberTextBox.Text == "2016090600005" || trackingNumberTextBox.Text == "2016090600006" || trackingNumberTextBox.Text == "2016090600001" || trackingNumberTextBox.Text == "2016090600002")
                    {
                        log.Debug("바코드 입력 무시(촬영중아님) : " + trackingNumberTextBox.Text);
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
        /// Enter hands the text straight to packProduct, which handles the control codes and the
        /// closing scan itself.
        /// </summary>
        private void barcodeTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                if (previewCapture.isRecording)
                {
                    packProduct(barcodeTextBox.Text);
                }
                else
                {
                    log.Debug("바코드 입력 무시(촬영중아님) : " + barcodeTextBox.Text);
                    initializeInputTrackingNumber();
                }
            }
        }

        delegate void SetUsedStorageSizeCallBack(bool warning, bool error, string text, int usedSizePercent);
        /// <summary>
        /// Nothing is shown when the SQLite or local DB is in use.
        /// </summary>
        private void SetUsedCountSize(bool warning, bool error, string text, int usedSizePercent)
        {
            // 로컬 DB 사용시에는 건너뜀
            if(GlobalValue.Database.USE_SQLITE_DB == true || GlobalValue.Database.USE_LOCAL_DB == true)
            {
                return;
            }

            if (radStatusStrip1.InvokeRequired == true)
            {
                SetUsedStorageSizeCallBack setUsedCountSize = new SetUsedStorageSizeCallBack(SetUsedCountSize);
                this.Invoke(setUsedCountSize, new object[] { warning, error, text });
            }
            else
            {
                // Warning and error come from the same percentage thresholds, 90 to 99 and 100 or
                // more, so callers set at most one of them.
                if (warning == true)
                {
                    warningLabelElement.Visibility = ElementVisibility.Visible;
                    warningLabelElement.ToolTipText = "포장 동영상 저장 공간의 90% 이상 사용중입니다.";
                }
                else
                {
                    warningLabelElement.Visibility = ElementVisibility.Collapsed;
                }

                if (error == true)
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
        /// A new timer is created per call and stored in the field so messageboxTimer_tick can stop
        /// it. The modal Show keeps the message loop running, so the timer ticks while the box is
        /// open. After Show returns, the timer is stopped and disposed.
        /// </summary>
        private DialogResult messageBoxTimeout(string message, string title, MessageBoxButtons messageBoxButtons, Telerik.WinControls.RadMessageIcon radMessageIcon)
        {
            messagebox_timer = new System.Windows.Forms.Timer();
            messagebox_count = 0;
            messagebox_timer.Interval = messagebox_internal;
            messagebox_timer.Tick += new System.EventHandler(messageboxTimer_tick);
            messagebox_timer.Start();

            DialogResult dlgRslt = Telerik.WinControls.RadMessageBox.Show(message, title, messageBoxButtons, radMessageIcon);

            log.Debug("messageBoxTimeout-End");

            //Close
            messagebox_timer.Stop();

            messagebox_timer.Dispose();

            return dlgRslt;
        }

        /// <summary>
        /// Finds the box's first button by the control name radButton1. With AUTO_POPUP_CLOSE_TIME
        /// set to 5, the caption reads "&lt;caption&gt; (4)" after one second and "&lt;caption&gt;
        /// (0)" after five, and the box then closes with DialogResult.OK.
        /// </summary>
        private void messageboxTimer_tick(object sender, EventArgs e)
        {
            if (messagebox_count == 0)
            {
                messagebox_button_text = Telerik.WinControls.RadMessageBox.Instance.Controls["radButton1"].Text;
            }

            messagebox_count++;

            Telerik.WinControls.RadMessageBox.Instance.Controls["radButton1"].Text = String.Format("{0} ({1})", messagebox_button_text, GlobalValue.Screen.AUTO_POPUP_CLOSE_TIME - messagebox_count);

            if (messagebox_count >= GlobalValue.Screen.AUTO_POPUP_CLOSE_TIME)
            {
                messagebox_timer.Stop();

                Telerik.WinControls.RadMessageBox.Instance.DialogResult = DialogResult.OK;
                Telerik.WinControls.RadMessageBox.Instance.Close();
            }
        }

        /// <summary>
        /// Cancelling this event keeps the toggle from flipping while a capture runs.
        /// previewCapture is null if the event fires before InitializeCamera, which runs after
        /// InitializeCustomComponent sets Value in the constructor.
        /// </summary>
        private void checkOrderToggleSwitch_ValueChanging(object sender, ValueChangingEventArgs e)
        {
            if (previewCapture != null)
            {
                //검수모드 스위칭은 촬영중이 아닐 때만 실행해야 함
                if (previewCapture.isRecording == false)
                {
                    initializeInputTrackingNumber();
                }
                else
                {
                    if (GlobalValue.Screen.USE_AUTO_POPUP_CLOSE == true)
                    {
                        messageBoxTimeout("동영상 촬영중에는 검수모드 설정을 변경할 수 없습니다.", "오류", MessageBoxButtons.OK, Telerik.WinControls.RadMessageIcon.Error);
                    }
                    else
                    {
                        Telerik.WinControls.RadMessageBox.Show("동영상 촬영중에는 검수모드 설정을 변경할 수 없습니다.", "오류", MessageBoxButtons.OK, Telerik.WinControls.RadMessageIcon.Error);
                    }
                    initializeInputTrackingNumber();
                    e.Cancel = true;

                }
            }
        }

        /// <summary>
        /// Opens the help page through the shell's default handler for its address.
        /// </summary>
        private void helpLabelElement_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("https://support.example/guide/78");

        }


        /// <summary>
        /// Extending grows the window by 350 and moves it up by 350, and collapsing does the
        /// reverse, so the bottom edge stays in place. Equal minimum and maximum sizes keep the
        /// user from resizing.
        /// </summary>
        private void checkOrderToggleSwitch_ValueChanged(object sender, EventArgs e)
        {
            if (checkOrderToggleSwitch.Value)
            {
                int x = this.Location.X;
                int y = this.Location.Y;
                this.Height = FORM_HEIGHT_EXTENDED;
                this.Location = new Point(x, y - (FORM_HEIGHT_EXTENDED - FORM_HEIGHT_COLLAPSED));

                this.MinimumSize = new System.Drawing.Size(FORM_WIDTH, FORM_HEIGHT_EXTENDED);
                this.MaximumSize = new System.Drawing.Size(FORM_WIDTH, FORM_HEIGHT_EXTENDED);
            }
            else//검수모드 Off
            {
                int x = this.Location.X;
                int y = this.Location.Y;
                this.Height = FORM_HEIGHT_COLLAPSED;
                this.Location = new Point(x, y +(FORM_HEIGHT_EXTENDED - FORM_HEIGHT_COLLAPSED));

                this.MinimumSize = new System.Drawing.Size(FORM_WIDTH, FORM_HEIGHT_COLLAPSED);
                this.MaximumSize = new System.Drawing.Size(FORM_WIDTH, FORM_HEIGHT_COLLAPSED);
            }
        }

        /// <summary>
        /// Gives header cells a light gray background, and other cells keep their theme colors.
        /// </summary>
        private void productGridView_ViewCellFormatting(object sender, CellFormattingEventArgs e)
        {
            if (e.CellElement is GridHeaderCellElement)
            {
                e.CellElement.BackColor = Color.LightGray;
            }
        }

        /// <summary>
        /// Handles one product scan during a capture. Control codes and the closing scan are
        /// checked first. In order mode a scan moves one unit from 수량 to 포장 on the first matching
        /// row that still has units. In free mode a scan adds a row or raises 포장 on the first
        /// match.
        /// </summary>
        private void packProduct(string barcode)
        {
            

            if (previewCapture.isRecording == false)
            {
                barcodeTextBox.Clear();
                trackingNumberTextBox.Focus();

                return;
            }


            if (barcode == "")
            {
                initializeInputProductBarcode();
                return;
            }

            if (barcode == "2016090600001")
            {
                packAll();
                initializeInputProductBarcode();
                return;
            }
            else if (barcode == "2016090600002")
            {
                unpackAll();
                initializeInputProductBarcode();
                return;
            }
            else if (barcode == "2016090600005")
            {
                finishRecording(recording_tracking_number);
                return;
            }
            else if (barcode == "2016090600006")
            {
                cancelRecording();
                return;
            }


            // Refuses further scans once the quota is used up. Unlike startRecording, this does
            // not clear the input.
            if (GlobalValue.Database.USE_SQLITE_DB == false && GlobalValue.Database.USE_LOCAL_DB == false)
            {
                if (GlobalValue.Recording.MAX_PACKING_COUNT - recording_count <= 0)
                {
                    Telerik.WinControls.RadMessageBox.Show(String.Format("사용 가능한 촬영 횟수를 모두 사용하였습니다. ({0}회)", GlobalValue.Recording.MAX_PACKING_COUNT), "알림", MessageBoxButtons.OK, Telerik.WinControls.RadMessageIcon.Exclamation);
                    return;
                }
            }
            log.Debug(String.Format("상품바코드 : {0}", barcode));
             

            if (barcode == recording_tracking_number)
            {
                //checkOrder = true, Tracking Number is matched
                if (checkOrderToggleSwitch.Value == true)
                {
                    if (product_dt.Select("수량 > 0").Length > 0)
                    {
                        if (GlobalValue.Screen.USE_AUTO_POPUP_CLOSE == true)
                        {
                            messageBoxTimeout("아직 포장이 완료되지 않은 주문이 존재 합니다.", "오류", MessageBoxButtons.OK, Telerik.WinControls.RadMessageIcon.Exclamation);
                        }
                        else
                        {
                            Telerik.WinControls.RadMessageBox.Show("아직 포장이 완료되지 않은 주문이 존재 합니다.", "오류", MessageBoxButtons.OK, Telerik.WinControls.RadMessageIcon.Exclamation);
                        }
                        initializeInputProductBarcode();
                        return;
                    }
                }
                finishRecording(recording_tracking_number);
            }
            else
            {
                //주문 리스트에 존재하는게 있는지 확인
                DataRow[] rows = product_dt.Select(String.Format("상품바코드 LIKE '%{0}'", barcode));

                log.Debug(String.Format("해당 상품바코드 상품수 : {0}", rows.Length));

                // A configured WMS means order mode even with the toggle off. The order DB counts
                // only while the toggle is on.
                if ((GlobalValue.WMS.ENABLE == true && GlobalValue.WMS.USE == true)
                    || (GlobalValue.Recording.USE_ORDER_DB == true && checkOrderToggleSwitch.Value == true))
                {
                    if (rows.Length == 0)
                    {
                        if (GlobalValue.Screen.USE_AUTO_POPUP_CLOSE == true)
                        {
                            messageBoxTimeout(String.Format("주문 리스트에 없는 상품입니다. ({0})", barcode), "포장", MessageBoxButtons.OK, Telerik.WinControls.RadMessageIcon.Error);
                        }
                        else
                        {
                            Telerik.WinControls.RadMessageBox.Show(String.Format("주문 리스트에 없는 상품입니다. ({0})", barcode), "포장", MessageBoxButtons.OK, Telerik.WinControls.RadMessageIcon.Error);
                        }
                        initializeInputProductBarcode();
                    }
                    else
                    {
                        // Starts true and is cleared on the first row that still has units.
                        // Example: matching rows at 수량 0 and 2 leave the first untouched and take
                        // the second to 1.
                        bool packed = true;
                        foreach (DataRow row in rows)
                        {

                            int index = product_dt.Rows.IndexOf(row);

                            int pack = Convert.ToInt32(row["포장"]);
                            int quantity = Convert.ToInt32(row["수량"]);
                            //제품 추가

                            if (quantity > 0)
                            {
                                product_dt.Rows[index]["포장"] = pack + 1;
                                product_dt.Rows[index]["수량"] = quantity - 1;
                                this.productGridView.CurrentRow = this.productGridView.Rows[index];

                                packed = false;
                                // Reports one unit with tag 0, the product code and the name to
                                // the capture.
                                previewCapture.AddProductList(0, product_dt.Rows[index]["상품코드"].ToString(), product_dt.Rows[index]["상품명"].ToString(), 1);
                                //첫번째만 실행
                                
                                break;
                            }
                        }

                        if (packed == true)
                        {
                            if (GlobalValue.Screen.USE_AUTO_POPUP_CLOSE == true)
                            {
                                messageBoxTimeout(String.Format("이미 포장이 완료된 상품입니다. ({0})", barcode), "포장", MessageBoxButtons.OK, Telerik.WinControls.RadMessageIcon.Exclamation);
                            }
                            else
                            {
                                Telerik.WinControls.RadMessageBox.Show(String.Format("이미 포장이 완료된 상품입니다. ({0})", barcode), "포장", MessageBoxButtons.OK, Telerik.WinControls.RadMessageIcon.Exclamation);
                            }

                            initializeInputProductBarcode();
                        }
                        else
                        {
                            // With USE_FINISH_WHEN_CHECK_ALL on, the scan that packs the last unit
                            // pauses the UI thread for one second and then finishes the capture.
                            if (GlobalValue.Recording.USE_FINISH_WHEN_CHECK_ALL == true && product_dt.Select("수량 <> 0").Length == 0)
                            {
                                System.Threading.Thread.Sleep(1000);
                                finishRecording(recording_tracking_number);
                            }
                            else
                            {
                                initializeInputProductBarcode();
                            }
                        }

                    }
                }
                else
                {
                    if (rows.Length == 0)
                    {
                        // A new free-mode row starts with 수량 0 and 포장 1. The product list,
                        // suffix-matched on barcode, can supply the code, the full barcode and the
                        // name.
                        DataRow row = product_dt.NewRow();
                        row["상품코드"] = "";
                        row["상품바코드"] = barcode;
                        row["상품명"] = barcode;
                        row["수량"] = 0;
                        row["포장"] = 1;

                        if (GlobalValue.Product.USE_PRODUCT_DB == true)
                        {
                            DataRow[] found_rows = product_list_dt.Select(String.Format("barcode LIKE '%{0}'", barcode));
                            if (found_rows.Length > 0)
                            {
                                row["상품코드"] = found_rows[0]["code"];
                                row["상품바코드"] = found_rows[0]["barcode"];
                                row["상품명"] = found_rows[0]["name"];

                            }

                        }

                        product_dt.Rows.Add(row);
                        this.productGridView.BestFitColumns(BestFitColumnMode.AllCells);
                        this.productGridView.CurrentRow = this.productGridView.Rows[product_dt.Rows.Count - 1];

                        // Known products are reported with tag 0, the code and the name. Unknown
                        // barcodes are reported with tag 2 and the barcode, and serials use tag 1
                        // in addSerialNumber.
                        if (row["상품코드"].ToString() != "")
                        {
                            previewCapture.AddProductList(0, row["상품코드"].ToString(), row["상품명"].ToString(), 1);
                        }
                        else
                        {
                            previewCapture.AddProductList(2, row["상품바코드"].ToString(), "", 1);
                        }
                    }
                    else
                    {

                        // Only the first matching row is raised by one.
                        int index = product_dt.Rows.IndexOf(rows[0]);
                        int pack = Convert.ToInt32(rows[0]["포장"]);
                        product_dt.Rows[index]["포장"] = pack + 1;
                        this.productGridView.CurrentRow = this.productGridView.Rows[index];

                        if (product_dt.Rows[index]["상품코드"].ToString() != "")
                        {
                            previewCapture.AddProductList(0, product_dt.Rows[index]["상품코드"].ToString(), product_dt.Rows[index]["상품명"].ToString(), 1);
                        }
                        else
                        {
                            previewCapture.AddProductList(2, product_dt.Rows[index]["상품바코드"].ToString(), "", 1);
                        }
                    }

                    initializeInputProductBarcode();

                }

            }

        }

        /// <summary>
        /// Works on the grid's current row, which packProduct moves to the last row it changed. In
        /// order mode 수량 3 and 포장 1 become 0 and 4, and 3 units are reported. In free mode nothing
        /// changes.
        /// </summary>
        private void packAll()
        {

            if (product_dt.Rows.Count == 0)
            {
                return;
            }


            if ((GlobalValue.WMS.ENABLE == true && GlobalValue.WMS.USE == true) || (GlobalValue.Recording.USE_ORDER_DB == true && checkOrderToggleSwitch.Value == true))
            {
                DataRowView data_row = (DataRowView)this.productGridView.CurrentRow.DataBoundItem;
                int index = product_dt.Rows.IndexOf(data_row.Row);
                int quantity = Convert.ToInt32(product_dt.Rows[index]["수량"]);
                int pack = Convert.ToInt32(product_dt.Rows[index]["포장"]);
                product_dt.Rows[index]["수량"] = 0;
                product_dt.Rows[index]["포장"] = pack + quantity;

                previewCapture.AddProductList(0, product_dt.Rows[index]["상품코드"].ToString(), product_dt.Rows[index]["상품명"].ToString(), quantity);
            }

        }

        /// <summary>
        /// Reverses the current row. In order mode 수량 0 and 포장 4 become 4 and 0. In free mode the
        /// row is reported as removed and deleted. The removal report always uses tag 0 with the
        /// code and name, even for a row that has no code.
        /// </summary>
        private void unpackAll()
        {
            if (product_dt.Rows.Count == 0)
            {
                return;
            }

            if ((GlobalValue.WMS.ENABLE == true && GlobalValue.WMS.USE == true) || (GlobalValue.Recording.USE_ORDER_DB == true && checkOrderToggleSwitch.Value == true))
            {
                DataRowView data_row = (DataRowView)this.productGridView.CurrentRow.DataBoundItem;
                int index = product_dt.Rows.IndexOf(data_row.Row);
                int pack_quantity = Convert.ToInt32(product_dt.Rows[index]["포장"]);
                int quantity = Convert.ToInt32(product_dt.Rows[index]["수량"]);
                product_dt.Rows[index]["수량"] = quantity + pack_quantity;
                product_dt.Rows[index]["포장"] = 0;


                previewCapture.RemoveProductList(0, product_dt.Rows[index]["상품코드"].ToString(), product_dt.Rows[index]["상품명"].ToString(), 0);
            }
            else
            {
                DataRowView data_row = (DataRowView)this.productGridView.CurrentRow.DataBoundItem;
                int index = product_dt.Rows.IndexOf(data_row.Row);
                previewCapture.RemoveProductList(0, product_dt.Rows[index]["상품코드"].ToString(), product_dt.Rows[index]["상품명"].ToString(), 0);
                product_dt.Rows[index].Delete();
            }
        }


        /// <summary>
        /// Loads every product_list row for the customer. The code, barcode and name columns are
        /// what startRecording and packProduct read from it.
        /// </summary>
        private void LoadPorductList()
        {
            string sqlString = String.Format("SELECT * FROM product_list WHERE customer_id = '{0}'", SqlText(GlobalValue.Customer.ID));
            if (GlobalValue.Database.USE_SQLITE_DB == true)
            {
                SQLite sqlite = new SQLite(GlobalValue.Database.SQLITE_CONNTECTION_STRING);
                product_list_dt = sqlite.QueryEx(sqlString);
            }
            else
            {
                MySQL mysql = new MySQL(GlobalValue.Database.DATA_CONNECTION_STRING);
                product_list_dt = mysql.QueryEx(sqlString);
            }
        }

        /// <summary>
        /// Enter submits the typed serial through the same path as a scan taken while the serial
        /// box has focus.
        /// </summary>
        private void serialTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                addSerialNumber(serialTextBox.Text);
            }
        }

        /// <summary>
        /// Takes serials only while recording. A serial already in the list is refused. A new one
        /// is added checked and reported to the capture with tag 1. Either way focus returns to the
        /// product barcode box.
        /// </summary>
        private void addSerialNumber(string serialNumber)
        {
            if (previewCapture.isRecording == false)
            {
                serialTextBox.Clear();
                initializeInputTrackingNumber();
                return;
            }

            if (serialCheckedDropDownList.Items.IndexOf(serialNumber) >= 0)
            {
                if (GlobalValue.Screen.USE_AUTO_POPUP_CLOSE == true)
                {
                    messageBoxTimeout(String.Format("이미 등록된 시리얼 번호입니다. ({0})", serialNumber), "포장", MessageBoxButtons.OK, Telerik.WinControls.RadMessageIcon.Exclamation);
                }
                else
                {
                    Telerik.WinControls.RadMessageBox.Show(String.Format("이미 등록된 시리얼 번호입니다. ({0})", serialNumber), "포장", MessageBoxButtons.OK, Telerik.WinControls.RadMessageIcon.Exclamation);
                }
                serialTextBox.Clear();
                initializeInputProductBarcode();
            }
            else
            {
                RadCheckedListDataItem item = new RadCheckedListDataItem();
                item.Text = serialNumber;
                item.Checked = true;
                serialCheckedDropDownList.Items.Add(item);
                previewCapture.AddProductList(1, serialNumber, "", 1);
                serialTextBox.Clear();
                initializeInputProductBarcode();
            }
        }

        /// <summary>
        /// Empties the serial list at the end of a recording.
        /// </summary>
        private void initializeSerialList()
        {
            serialCheckedDropDownList.Items.Clear();
        }

        /// <summary>
        /// Unchecking an item reports its removal to the capture right away. The item itself leaves
        /// the list through a 10 ms timer that stops after its first tick, so the removal runs
        /// after this event handler has returned.
        /// </summary>
        private void serialCheckedDropDownList_ItemCheckedChanged(object sender, RadCheckedListDataItemEventArgs e)//Serial 체크 박스 설정
        {
            if (e.Item.Checked == false)
            {
                System.Windows.Forms.Timer t = new System.Windows.Forms.Timer();
                t.Interval = 10;
                t.Tick += delegate (object s, EventArgs args)
                {
                    serialCheckedDropDownList.Items.Remove(e.Item);
                    t.Stop();
                };
                t.Start();


                previewCapture.RemoveProductList(1, e.Item.Text, "", 1);
            }
        }
    }
}
