/*
 * Records one packing video per shipment tracking number from a DirectShow camera and keeps a
 * per-customer packing_record table in either SQLite or MySQL. A number arrives by typing and
 * pressing Enter, by the record button, or through the public barcode methods. startRecording
 * checks it, checks the quota and existing rows, and may look up the order through a WMS plug-in
 * DLL loaded by reflection or in sales_record. It then writes the row and starts capture.
 * finishRecording and cancelRecording stop capture and update or delete the row, and a finished
 * number is queued on the Compressor. When no number is entered, one is read from a page in a
 * local Edge browser through its DevTools endpoint.
 */
using HtmlAgilityPack;
using Microsoft.CSharp;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using IxnoRia.Camera;
using IxnoRia.GlobalValues;
using IxnoRia.Properties;
using IxnoRia.RayMySQL;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Media;
using System.Net.Http;
using System.Net.WebSockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.Data;
using Telerik.WinControls.Themes;
using Telerik.WinControls.UI;

namespace IxnoRia.Packing
{
/// <summary>
/// A single form holds all the state. previewCapture.isRecording, recording_tracking_number and
/// customer decide which branch each typed, clicked or scanned input takes, so changes to one
/// handler usually need matching changes in the others.
/// </summary>
public class MiniPackingRecordForm_Edge_DirectShow2 : RadForm
    {
        /// <summary>
        /// Receives each finished tracking number for post-processing. Its start and finish events
        /// toggle InProcessingLabel, and FormClosing refuses to close while IsThreading is true.
        /// </summary>
        private Camera.Compressor compressor;
        /// <summary>
        /// Owns preview and capture. Its isRecording flag is the recording state that nearly every
        /// handler branches on. FormClosing disposes it and sets it to null.
        /// </summary>
        private Camera.PreviewCapture_smarttee2 previewCapture;
        /// <summary>
        /// Becomes true only at the end of InitializeCamera, and only when all four flags below are
        /// true. Load, Shown, startRecording, finishRecording and cancelRecording all check it.
        /// </summary>
        private bool camera_success;
        private bool camera_success_video;
        private bool camera_success_audio;
        private bool camera_success_codec;
        private bool camera_success_resolution;
        /// <summary>
        /// Holds this customer's recordings for the current month. PackingCount loads it, each
        /// started recording adds one, and startRecording compares it with MAX_PACKING_COUNT.
        /// </summary>
        private int recording_count;
        /// <summary>
        /// Capture writes to the .avi name, while finishRecording stores the matching .mp4 name as
        /// file_name in the database.
        /// </summary>
        private string avi_file_name = "";
        private string mp4_file_name = "";
        /// <summary>
        /// Holds the number currently being recorded. It is set when recording starts and cleared
        /// by initializeRecordingLabel. A scan equal to it stops the recording.
        /// </summary>
        private string recording_tracking_number = "";
        /// <summary>
        /// Holds at most one player at a time. PlayWav stops and disposes the previous player
        /// before it creates a new one.
        /// </summary>
        private SoundPlayer soundPlayer;
        private Assembly assembly;
        /// <summary>
        /// The voice cues play only when this is true and the VOICE_NOTIFICATION setting is also
        /// on.
        /// </summary>
        private Boolean SPEAKER_ON = true;
        /// <summary>
        /// Has the JSON shape returned by the WMS Customer method. startRecording deserializes it,
        /// and finishRecording serializes the same object back to the WMS Update method.
        /// </summary>
        public class Customer
        {
            /// <summary>
            /// Only the first element of this list is read, as the order number.
            /// </summary>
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
        /// <summary>
        /// This log4net logger is named after this class. The Korean log messages below go through
        /// it.
        /// </summary>
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// InitializeWMS fills this and the next three fields. wms_type and wms_object are later
        /// used to look up and invoke the Customer and Update methods by name.
        /// </summary>
        private Assembly wms_assembly;
        private Type wms_type;
        private object wms_object;
        private string wms_dll_file = "";
        /// <summary>
        /// Set from the WMS reply when recording starts and set to null when no order is found.
        /// finishRecording calls the WMS Update method only when it is not null.
        /// </summary>
        private Customer customer;
        /// <summary>
        /// messageBoxTimeout creates a new timer on each call and disposes it when the dialog
        /// returns.
        /// </summary>
        private System.Windows.Forms.Timer messagebox_timer;
        /// <summary>
        /// Counts the ticks of the current auto-closing dialog. messageBoxTimeout resets it to 0.
        /// </summary>
        private int messagebox_count;
        /// <summary>
        /// Sets the tick interval in milliseconds. At 1000 each tick is one second, so the
        /// countdown shown on the button is in seconds.
        /// </summary>
        private int messagebox_internal = 1000;
        /// <summary>
        /// Keeps the OK button's original caption, read on the first tick, so that each tick
        /// rewrites "caption (n)" instead of adding another suffix.
        /// </summary>
        private string messagebox_button_text = "";
        /// <summary>
        /// Created only when USE_AUTO_STOP is on. Every Start and Stop call below sits behind the
        /// same flag.
        /// </summary>
        private System.Windows.Forms.Timer recording_timer;

        /// <summary>
        /// The order matters. InitializeComponent creates the labels that InitializeCustomComponent
        /// clears, and the camera must be set up before Load starts the preview. PackingCount
        /// queries the database during construction, so the usage indicators are set before the
        /// form is shown.
        /// </summary>
        public MiniPackingRecordForm_Edge_DirectShow2()
        {
            InitializeComponent();
            InitializeCustomComponent();
            InitializeCompressor();
            InitializeCamera();
            PackingCount();       
        }

        private void InitializeCustomComponent()
        {
            // Paints the title bar in one solid child-form colour instead of a gradient.
            this.FormElement.TitleBar.FillPrimitive.GradientStyle = GradientStyles.Solid;
            this.FormElement.TitleBar.FillPrimitive.BackColor = FormSetting.ChildFormColor;
            this.FormElement.TitleBar.FillPrimitive.NumberOfColors = 1;
            this.FormElement.Border.ForeColor = FormSetting.ChildFormBorderColor;

            // PlayWav reads its embedded WAV streams from this assembly.
            assembly = Assembly.GetExecutingAssembly();
            // Clears the designer placeholder texts, such as "12345" and "고객명", so nothing shows
            // until a recording starts.
            recordingLabel.Text = "";
            customerNameLabel.Text = "";
            statusLabelElement.Text = "";

            // 자동종료사용시
            if (GlobalValue.Recording.USE_AUTO_STOP)
            {
                this.recording_timer = new System.Windows.Forms.Timer();
                // STOP_TIMEOUT is in minutes and becomes milliseconds here, so 10 gives 600000.
                // The timer is only started by startRecording.
                this.recording_timer.Interval =  GlobalValue.Recording.STOP_TIMEOUT * 60 *1000; // X분
                this.recording_timer.Tick += Recording_timer_Tick;
            }
        }

        /// <summary>
        /// Fires once the maximum recording time has passed. On Cancel the timer keeps running, so
        /// the prompt returns after another full interval. On OK the timer stops and the recording
        /// is finished.
        /// </summary>
        private void Recording_timer_Tick(object sender, EventArgs e)
        {
            log.Debug(String.Format("레코딩 타이머 종료 ({0})", this.recording_timer.Interval));

            // messageBoxTimeout closes the dialog with OK when its countdown ends, so an
            // unanswered prompt ends the recording.
            DialogResult dr =this.messageBoxTimeout(String.Format("지정된 최대 레코딩 시간 ({0}분) 되었습니다. 레코딩을 종료하시겠습니까?", GlobalValue.Recording.STOP_TIMEOUT), "오류", MessageBoxButtons.OKCancel, RadMessageIcon.Error);
            log.Debug(String.Format("DialogResult : {0}", dr));
            if (dr == DialogResult.Cancel)
            {
                return;
            }

            this.recording_timer.Stop();

            // The recording may already have been stopped by the time the dialog returns, so
            // finishRecording is called only if capture is still running.
            if (previewCapture.isRecording)
            {// 레코딩중
                finishRecording(this.recording_tracking_number);
            }
        }

        /// <summary>
        /// The preview starts on Load only when all camera checks passed. Otherwise Shown reports
        /// the error and closes the form.
        /// </summary>
        private void MiniPackingRecordForm_DirectShow_Load(object sender, EventArgs e)
        {
            if (this.camera_success)
            {
                previewCapture.startPreview(viewPanel);
            }
        }

        // 폼이 모두 나타난후 실행됨. WMSDll를 읽기전에 메시지박스를 표시하면 Parameter의 OriginalAssembly가 null이라는 오류 출력 됨.
        private void MiniPackingRecordForm_DirectShow_Shown(object sender, EventArgs e)
        {
            // 카메라 설정 체크
            if (!this.camera_success)
            {
                // GlobalValue.Recording.VIDEO is the configured device name. Showing it helps the
                // user see which device was not found.
                RadMessageBox.Show(String.Format("카메라가 연결되지 않았거나 설정에 문제가 있습니다.\n({0})", GlobalValue.Recording.VIDEO), "카메라 오류", MessageBoxButtons.OK, RadMessageIcon.Error);

                this.Close();
            }

            // WMS 연동기능 활성화 시
            if (GlobalValue.WMS.USE && GlobalValue.WMS.ENABLE)
            {
                // USE and ENABLE must both be true. The same pair gates the WMS Customer call in
                // startRecording and the Update call in finishRecording.
                if (!InitializeWMS())
                {
                    RadMessageBox.Show("WMS 시스템과의 연동에 문제가 있습니다. 고객센터로 문의 바랍니다.", "", MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                    // A DLL that is missing, cannot be loaded or cannot be instantiated leads
                    // here, and the form is closed.
                    this.Close();
                }
            }
            // 송장번호 입력 활성화
            trackingNumberTextBox.Focus();

            // The DevTools check runs on the thread pool and the UI thread waits for its
            // TaskResult. A failure shows the returned Message and closes the form.
            var tresult = Task.Run(()=> InitializeEdgeBrowser()).Result;
            if (!tresult.IsSuccess)
            {
                RadMessageBox.Show(tresult.Message, "", MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                this.Close();
                return;
            }
                
        }

        /// <summary>
        /// While recording, Yes finishes the recording and lets the close go on, and No cancels the
        /// close. While not recording, the close is refused as long as the compressor is still
        /// working. Only after these checks is the preview stopped and disposed.
        /// </summary>
        private void MiniPackingRecordForm_DirectShow_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (previewCapture.isRecording)
            {
                if (RadMessageBox.Show("현재 동영상 촬영중입니다. 종료하시겠습니까?", "촬영중", MessageBoxButtons.YesNo, RadMessageIcon.Question) == DialogResult.Yes) {
                    this.finishRecording(recording_tracking_number);
                }
                else
                {
                    e.Cancel = true;
                    return;
                }
            }
            else
            {
                if (this.compressor.IsThreading)
                {
                    RadMessageBox.Show(String.Format("아직 처리중인 동영상 파일이 {0}개 있습니다. 완료 후, 종료하시기 바랍니다.", this.compressor.Count + 1), "", MessageBoxButtons.OK, RadMessageIcon.Info);
                    e.Cancel = true;
                    return;
                }
            }
            // previewCapture is set to null after disposal. checkOrderToggleSwitch_ValueChanging
            // checks for null before using it.
            if (previewCapture != null)
            {
                previewCapture.stopPreview();
                previewCapture.Dispose();
                previewCapture = null;
            }
        }

        /// <summary>
        /// The compressor reports the start and end of its work through these two events.
        /// SetComressorEvent moves them onto the UI thread.
        /// </summary>
        private void InitializeCompressor()
        {
            compressor = new Camera.Compressor();
            compressor.startCompressorEvent += this.startComressorEvent;
            compressor.finishCompressorEvent += this.finishComressorEvent;
        }

        private void startComressorEvent()
        {
            this.SetComressorEvent(true);
        }
        private void finishComressorEvent()
        {
            this.SetComressorEvent(false);
        }

        //delegate 보이기/전에 설정하기
        delegate void SetComressorEventCallBack(bool isVisible);
        /// <summary>
        /// When called from a non-UI thread, it calls itself again through Invoke on the form's
        /// thread. The label is only changed on that second, UI-thread pass.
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
                log.Debug(String.Format("ComressorEvent:{0}", isVisible));
                this.InProcessingLabel.Visible = isVisible;
            }
        }

        /// <summary>
        /// Each configured name must appear in the device list for the setting to be applied. The
        /// resolution string is built in the same format getResolution returns, so TYPE, 1280, 720
        /// and 30 give "TYPE : 1280 X 720 [30 FPS]". A failed check only logs and leaves its flag
        /// false.
        /// </summary>
        private void InitializeCamera()
        {
            previewCapture = new Camera.PreviewCapture_smarttee2(); //비디오, 오디오 설정

           // 지정된 장치 체크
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

            // 지정된 장치 체크
            if (previewCapture.getVideoCodecs().IndexOf(GlobalValue.Recording.CODEC) >= 0)
            {
                log.Debug(String.Format("카메라 초기화 (코덱) : 성공({0})", GlobalValue.Recording.CODEC));
                previewCapture.setVideoCodecFilter(GlobalValue.Recording.CODEC);
                camera_success_codec = true;
            }
            else
            {
                log.Error(String.Format("카메라 초기화 (코덱) : 오류({0})", GlobalValue.Recording.CODEC));
            }

            // 지정된 장치 체크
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

            // 지정된 해상도 체크
            ArrayList resols = previewCapture.getResolution(GlobalValue.Recording.VIDEO);
            String checkResoltuion = String.Format("{0} : {1} X {2} [{3} FPS]", GlobalValue.Recording.TYPE, GlobalValue.Recording.WIDTH, GlobalValue.Recording.HEIGHT, GlobalValue.Recording.FPS);
            if (resols.IndexOf(checkResoltuion) >= 0)
            {
                log.Debug(String.Format("카메라 초기화 (해상도) : 성공({0})", checkResoltuion));
                previewCapture.SetResultion(GlobalValue.Recording.TYPE, GlobalValue.Recording.WIDTH, GlobalValue.Recording.HEIGHT, GlobalValue.Recording.FPS);
                // The label text leaves out the space before FPS, so it does not match the string
                // that was checked above.
                cameraLabel.Text = String.Format("DS : {0}", GlobalValue.Recording.VIDEO);
                resolutionLabel.Text = String.Format("{0} : {1} X {2} [{3}FPS]", GlobalValue.Recording.TYPE, GlobalValue.Recording.WIDTH, GlobalValue.Recording.HEIGHT, GlobalValue.Recording.FPS);
                camera_success_resolution = true;
            }
            else
            {
                log.Error(String.Format("카메라 초기화 (해상도) : 오류({0})", checkResoltuion));
            }

            // All four checks must pass. A missing audio device alone is enough to block
            // recording.
            if (camera_success_audio && camera_success_codec && camera_success_resolution && camera_success_video)
            {
                this.camera_success = true;
            }
        }

        /// <summary>
        /// Loads the customer-specific WMS plug-in. The DLL path is StartupPath plus CODE plus
        /// ".dll", and the type is "CODE.WMS", taken from the first module. For CODE "ABC" that is
        /// ...\ABC.dll and type ABC.WMS. Each failed step logs a message and returns false.
        /// </summary>
        private bool InitializeWMS()
        {
            bool isSuccess = false;

            wms_dll_file = String.Format("{0}\\{1}.dll", Application.StartupPath, GlobalValue.WMS.CODE);
            log.Info(String.Format("고객 DLL FILE : {0}", wms_dll_file));

            if (!File.Exists(wms_dll_file))
            {
                log.Error(String.Format("WMS 연동 DLL 파일이 존재하지 않습니다."));
                return isSuccess;
            }

            // 고객사별 DLL 파일로드
            wms_assembly = Assembly.LoadFile(wms_dll_file);
            if (wms_assembly == null)
            {
                log.Error(String.Format("WMS 연동 DLL 파일 로드 중 오류가 발생하였습니다."));
                return isSuccess;
            }

            // Module 가져옴
            Module[] modules = wms_assembly.GetModules();
            if (modules.Length == 0)
            {
                log.Error(String.Format("WMS 연동 DLL 파일내 Module이 0 개 입니다."));
                return isSuccess;
            }

            // 모듈에서 Type 가져옴
            wms_type = modules[0].GetType(String.Format("{0}.WMS", GlobalValue.WMS.CODE));
            if (wms_type == null)
            {
                log.Error(String.Format("WMS 연동 DLL 파일내 Type 이 Null 입니다."));
                return isSuccess;
            }

            // 모듈에서 Type의 인스턴스 생성
            wms_object = Activator.CreateInstance(wms_type);
            if (wms_object == null)
            {
                log.Error(String.Format("WMS 연동 DLL 파일의 Instance 생성 중 오류가 발생하였습니다."));
            }
            else
            {
                isSuccess = true;
            }

            return isSuccess;
        }

        /// <summary>
        /// Toggles recording. While recording, the button finishes the current recording. Otherwise
        /// an empty box or the code 2016090600004 fetches the number from Edge. Four other fixed
        /// codes are ignored, and any other text starts a recording.
        /// </summary>
        private void recordingButton_Click(object sender, EventArgs e)
        {
            // 이미 촬영중인경우
            if (previewCapture.isRecording) 
            {
                finishRecording(recording_tracking_number);
            } 
            else // 촬영중 아닌경우
            {
                if (trackingNumberTextBox.Text == "" || trackingNumberTextBox.Text == "2016090600004") // 송장번호 없는경우 Edge 개체 검색
                {
                    // Blocks the UI thread until the DevTools lookup ends. On success, Message
                    // holds the extracted tracking number. On failure, it holds the error text.
                    var tresult = Task.Run(() => GetEdgeWebElement(GlobalValue.EdgeBrowser.URL, GlobalValue.EdgeBrowser.XPATH, GlobalValue.EdgeBrowser.NODE, GlobalValue.EdgeBrowser.ATTRIBUTE)).Result;
                     if (tresult.IsSuccess)
                     {
                         startRecording(tresult.Message);
                     }
                     else
                     {
                         RadMessageBox.Show(tresult.Message, "포장동영상촬영", MessageBoxButtons.OK, RadMessageIcon.Error);
                     }
                    return;
                }

                // 특수송장번호 바코드방지
                if (trackingNumberTextBox.Text == "2016090600005" || 
                    trackingNumberTextBox.Text == "2016090600006" || 
                    trackingNumberTextBox.Text == "2016090600001" || 
                    trackingNumberTextBox.Text == "2016090600002" 
                )
                {
                    log.Debug("바코드 입력 무시(촬영중아님) : " + trackingNumberTextBox.Text);
                    initializeInputTrackingNumber();
                    return;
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
        /// Checks run in this order: camera, empty number, file-name characters, already recording,
        /// quota, existing return video, existing packing video, order lookup. Each rejection
        /// clears and refocuses the input box and returns. Only after every check passes is the
        /// database row written, the stale .avi deleted, the timer started and capture begun.
        /// </summary>
        private void startRecording(String tracking_number)
        {
            bool isUpdate = false;
            log.Debug(String.Format("송장번호 : {0}", tracking_number));

            // Clears the previous status so that a status left over from an earlier scan is not
            // shown with this attempt.
            removeStatusTextElement();

            // 카메라 미연결시
            if (!this.camera_success)
            {
                if (GlobalValue.Screen.USE_AUTO_POPUP_CLOSE) { this.messageBoxTimeout("카메라 오류가 발생하였습니다.", "오류", MessageBoxButtons.OK, RadMessageIcon.Error); }
                else {RadMessageBox.Show("카메라 오류가 발생하였습니다.", "오류", MessageBoxButtons.OK, RadMessageIcon.Error);}
                
                initializeInputTrackingNumber();
                return;
            }

            if (tracking_number == "")
            {
                initializeInputTrackingNumber();
                return;
            }

            // 송장번호는 동영상 파일명으로 사용됨
            if (tracking_number.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
            {
                this.setStatusTextElement(Resources.error_20x20, "송장번호 오류 (" + tracking_number + ")");
                initializeInputTrackingNumber();
                return;
            }

            if (previewCapture.isRecording) // 촬영중 여부 체크
            {
                if (GlobalValue.Screen.USE_AUTO_POPUP_CLOSE) { this.messageBoxTimeout("이미 포장 동영상이 촬영중입니다.", "오류", MessageBoxButtons.OK, RadMessageIcon.Error); }
                else { RadMessageBox.Show("이미 포장 동영상이 촬영중입니다.", "오류", MessageBoxButtons.OK, RadMessageIcon.Error); }
                initializeInputTrackingNumber();
                return;
            }

            // SQLite & LocalDB 제외
            if ( 
                !GlobalValue.Database.USE_SQLITE_DB && !GlobalValue.Database.USE_LOCAL_DB
                )
            {
                // With MAX_PACKING_COUNT 500 and recording_count 500 the difference is 0, so
                // recording is refused.
                if ((GlobalValue.Recording.MAX_PACKING_COUNT - this.recording_count) <= 0)
                {
                    this.setStatusTextElement(Resources.error_20x20, String.Format("촬영 가능 횟수 초과 ({0}회)", GlobalValue.Recording.MAX_PACKING_COUNT));
                    if (GlobalValue.Screen.USE_AUTO_POPUP_CLOSE) { this.messageBoxTimeout(String.Format("사용 가능한 포장 촬영 횟수를 모두 사용하였습니다. ({0}회)", GlobalValue.Recording.MAX_PACKING_COUNT), "오류", MessageBoxButtons.OK, RadMessageIcon.Error); }
                    else { RadMessageBox.Show(String.Format("사용 가능한 포장 촬영 횟수를 모두 사용하였습니다. ({0}회)", GlobalValue.Recording.MAX_PACKING_COUNT), "오류", MessageBoxButtons.OK, RadMessageIcon.Error); }

                    initializeInputTrackingNumber();
                    return;
                }
            }

            // 송장번호 중복 체크
            string sql = "";


            int count = 0;
            // A row of type '반품' (return) for this number blocks any new packing recording.
            sql = String.Format("SELECT tracking_number FROM packing_record WHERE customer_id = '{0}' AND tracking_number = '{1}' AND type = '반품'", GlobalValue.Customer.ID, EscapeSql(tracking_number));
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

            if (count > 0)
            {
                this.setStatusTextElement(Resources.error_20x20, "반품 동영상 있음 (" + tracking_number + ")");
                if (GlobalValue.Screen.USE_AUTO_POPUP_CLOSE) { this.messageBoxTimeout("해당 송장번호 (" + tracking_number + ") 에 대한 반품 동영상이 존재합니다.", "오류", MessageBoxButtons.OK, RadMessageIcon.Error); }
                else { RadMessageBox.Show("해당 송장번호 (" + tracking_number + ") 에 대한 반품 동영상이 존재합니다.", "오류", MessageBoxButtons.OK, RadMessageIcon.Error); }

                initializeInputTrackingNumber();
                return;
            }

            int existsCount = 0;
            sql = String.Format("SELECT tracking_number FROM packing_record WHERE customer_id = '{0}' AND tracking_number = '{1}' AND type = '포장'", GlobalValue.Customer.ID, EscapeSql(tracking_number));
            if (GlobalValue.Database.USE_SQLITE_DB)
            {
                RayMySQL.SQLite mysql = new RayMySQL.SQLite(GlobalValue.Database.SQLITE_CONNTECTION_STRING);
                existsCount = mysql.QueryEx(sql).Rows.Count;
            }
            else
            {
                RayMySQL.MySQL mysql = new RayMySQL.MySQL(GlobalValue.Database.DATA_CONNECTION_STRING);
                existsCount = mysql.QueryEx(sql).Rows.Count;
            }

            // If a packing row already exists, No keeps it and stops. Yes sets isUpdate, so the
            // existing row is reset instead of a second one being inserted.
            if (existsCount > 0)
            {
                if (RadMessageBox.Show("해당 송장번호에 대한 포장 동영상이 존재합니다. 다시 촬영하시겠습니까?", "", MessageBoxButtons.YesNo, RadMessageIcon.Exclamation) == DialogResult.No)
                {
                    this.setStatusTextElement(Resources.error_20x20, "포장 동영상 있음 (" + tracking_number + ") ");

                    initializeInputTrackingNumber();
                    return;
                }
                else
                {
                    isUpdate = true;
                }
            }

            // 검수모드
            string orderNumber = "";
            // These values stay empty unless WMS or the order table supplies them, and they go
            // into the INSERT below.
            string customerName = "";
            string customerPhone = "";
            string carrierName = "";
            // Defaults to the scanned number. The order-table branch replaces it with the
            // tracking_number column of the matching sales_record row.
            string carrier_tracking_number = tracking_number;

            // WMS 연동 처리
            if (GlobalValue.WMS.USE && GlobalValue.WMS.ENABLE)
            {
                
                // The plug-in's Customer method takes the tracking number and returns a JSON
                // string. An empty string means there is no order.
                object ret = wms_type.GetMethod("Customer").Invoke(wms_object, new object[] { tracking_number });
                log.Debug(String.Format("고객정보:{0}", ret.ToString()));
                if(ret.ToString() != ""){ 
                    customer = JsonConvert.DeserializeObject<Customer>(ret.ToString());
                    orderNumber = customer.OrderNumber[0];
                    customerName = customer.Name;
                    customerPhone = customer.Phone;
                    carrierName = customer.Carrier;
                    carrier_tracking_number = tracking_number;
 
                    this.customerNameLabel.Text = customerName;
                }
                else
                {
                    customer = null;
                    // The setStatusTextElement call below sets the same image again, together with
                    // the text.
                    this.statusLabelElement.Image = Resources.error_20x20;
                    this.setStatusTextElement(Resources.error_20x20, "주문 없음 (" + tracking_number + ")");

                    initializeInputTrackingNumber();
                    return;
                }
               
            }
            else // WMS 기능 OFF 경우
            { 
                // 설정에서
                if (GlobalValue.Recording.USE_ORDER_DB && checkOrderToggleSwitch.Value)
                {
                    // The Korean column aliases are the names read back from dt.Rows[0] below, so
                    // they must stay the same in both places.
                    sql = "SELECT order_number AS `주문번호`,carrier_name AS `택배사`, tracking_number AS '송장번호',product_code AS `상품코드`,product_barcode AS `상품바코드`,product_name AS `상품명`, option_name AS `옵션명`,quantity AS `수량`, customer_name AS `고객명`,customer_phone1 AS `연락처1`,customer_phone2 AS `연락처2`,customer_address AS `배송주소`, delivery_message AS `배송메모`  FROM sales_record";
                    sql += String.Format(" WHERE customer_id='{0}' AND tracking_number = '{1}'", GlobalValue.Customer.ID, EscapeSql(tracking_number));

                    DataTable dt;
                    if (GlobalValue.Database.USE_SQLITE_DB)
                    {
                        RayMySQL.SQLite mysql = new RayMySQL.SQLite(GlobalValue.Database.SQLITE_CONNTECTION_STRING);
                        dt = mysql.QueryEx(sql);
                    }
                    else
                    {
                        RayMySQL.MySQL mysql = new RayMySQL.MySQL(GlobalValue.Database.DATA_CONNECTION_STRING);
                        dt = mysql.QueryEx(sql);
                    }

                    if (dt.Rows.Count > 0)
                    {
                        orderNumber = dt.Rows[0]["주문번호"].ToString();
                        customerName = dt.Rows[0]["고객명"].ToString();
                        customerPhone = dt.Rows[0]["연락처1"].ToString();
                        carrierName = dt.Rows[0]["택배사"].ToString();
                        carrier_tracking_number = dt.Rows[0]["송장번호"].ToString();
                        this.customerNameLabel.Text = customerName;
                    }
                    else
                    {
                        this.customer = null;

                        this.setStatusTextElement(Resources.error_20x20, "주문 없음 (" + tracking_number + ")");
                        if (GlobalValue.Screen.USE_AUTO_POPUP_CLOSE) { this.messageBoxTimeout("해당 주문이 존재하지 않습니다.  (송장번호 : " + tracking_number + ")", "오류", MessageBoxButtons.OK, RadMessageIcon.Error); }
                        else { RadMessageBox.Show("해당 주문이 존재하지 않습니다.  (송장번호 : " + tracking_number + ")", "오류", MessageBoxButtons.OK, RadMessageIcon.Error); }

                        initializeInputTrackingNumber();
                        return;
                    }
                }
            }

            // 레코딩 DB 입력 및 수정
            if (!isUpdate)
            {
                sql = string.Format("INSERT INTO packing_record (customer_id,user_id,type,carrier_name,tracking_number,order_number,customer_name,customer_phone) " +
                    "VALUES ('{0}','{1}','{2}','{3}','{4}','{5}','{6}','{7}')",
                    GlobalValue.Customer.ID, GlobalValue.Customer.LOGIN_USER, "포장", EscapeSql(carrierName), EscapeSql(carrier_tracking_number), EscapeSql(orderNumber), EscapeSql(customerName), EscapeSql(customerPhone));
            }
            else
            {
                // record_time becomes NULL here. PackingCount counts only rows whose record_time
                // falls in the current month, so a reset row stops counting until finishRecording
                // sets the time again.
                sql = String.Format("UPDATE packing_record SET file_name = '', file_size = 0, file_duration='',short_path = '', path = '', user_url = '',record_time = NULL, upload_time = NULL, upload_result = '' WHERE customer_id = '{0}' AND tracking_number = '{1}'", GlobalValue.Customer.ID, EscapeSql(tracking_number));
            }

            if (GlobalValue.Database.USE_SQLITE_DB)
            {
                RayMySQL.SQLite mysql = new RayMySQL.SQLite(GlobalValue.Database.SQLITE_CONNTECTION_STRING);
                mysql.NonQueryEx(sql);
            }
            else
            {
                RayMySQL.MySQL mysql = new RayMySQL.MySQL(GlobalValue.Database.DATA_CONNECTION_STRING);
                mysql.NonQueryEx(sql);
            }

            if (GlobalValue.Setting.VOICE_NOTIFICATION && this.SPEAKER_ON)
            {
                PlayWav("IxnoRia.Sound.packing_start.wav");
            }

            // setRecordingLabel on the next line sets the same field again, so the two must always
            // agree.
            recording_tracking_number = tracking_number;
            setRecordingLabel(tracking_number);
            initializeInputTrackingNumber();
            recordingButton.Text = "촬영종료";
            recordingButton.BackColor = Color.LightCoral;
            // The count goes up when recording starts. cancelRecording does not lower it.
            this.recording_count++;


            // With SAVE_PATH "D:\rec" and number "123", capture writes "D:\rec\123.avi" and the
            // row later gets "123.mp4". An older file with the same name is deleted first.
            this.avi_file_name = String.Format("{0}.avi", tracking_number);
            this.mp4_file_name = String.Format("{0}.mp4", tracking_number);
            string full_path = String.Format("{0}\\{1}", GlobalValue.Recording.SAVE_PATH, this.avi_file_name);
            FileInfo fileInfo = new FileInfo(full_path);
            if (fileInfo.Exists)
            {
                log.Debug("동일한 파일 있음");
                fileInfo.Delete();
            }

            // 자동종료
            if (GlobalValue.Recording.USE_AUTO_STOP)
            {
                log.Debug("레코딩 타이머 시작");
                // The auto-stop timer starts just before capture. finishRecording and
                // cancelRecording both stop it.
                this.recording_timer.Start();
            }

            previewCapture.startCapture(tracking_number, full_path);
        }

        /// <summary>
        /// If nothing is being recorded, it only resets the input. Otherwise it stops the timer and
        /// capture, resets the UI, updates the usage display and sets file_name and record_time. It
        /// then sends the customer back to WMS when there is one, and queues the number on the
        /// compressor.
        /// </summary>
        private void finishRecording(String tracking_number)
        {
            if (!this.camera_success || !previewCapture.isRecording) // 없음 
            {
                initializeInputTrackingNumber();
                return;
            }

            // 자동종료
            if (GlobalValue.Recording.USE_AUTO_STOP)
            {
                log.Debug("레코딩 타이머 종료");
                this.recording_timer.Stop();
            }

            previewCapture.stopCapture();
            initializeRecordingLabel();
            initializeInputTrackingNumber();
            recordingButton.Text = "촬영시작";
            recordingButton.BackColor = Color.RoyalBlue;

            if (GlobalValue.Setting.VOICE_NOTIFICATION && this.SPEAKER_ON)
            {
                PlayWav("IxnoRia.Sound.packing_finish.wav");
            }

            // 사용량 변경
            bool isWarning = false;
            bool isError = false;
            // Convert.ToInt32 rounds to the nearest integer, so 449 of 500 (89.8) shows 90% and
            // raises the warning. At 500 of 500 the result is 100, which is capped and marks an
            // error.
            int percent = Convert.ToInt32((Convert.ToDouble(this.recording_count) / Convert.ToDouble(GlobalValue.Recording.MAX_PACKING_COUNT)) * 100);
            if (percent >= 90 && percent < 100)
            {
                isWarning = true;
            }
            else if (percent >= 100)
            {
                percent = 100;
                isError = true;
            }

            string usedString = String.Format("{0}% 사용중 ({1}/{2})", percent, this.recording_count, GlobalValue.Recording.MAX_PACKING_COUNT);
            this.SetUsedCountSize(isWarning, isError, usedString, percent);

            this.setStatusTextElement(Resources.approval_20x20, "동영상 녹화 완료 (" + tracking_number + ")");
            // The newest packing row is fetched only to confirm that one exists. Its seq is read,
            // but the UPDATE matches every row by customer and tracking number.
            string sql = String.Format("SELECT * FROM packing_record WHERE customer_id='{0}' AND tracking_number = '{1}' AND type = '포장' ORDER BY seq DESC LIMIT 1", GlobalValue.Customer.ID, EscapeSql(tracking_number));
            if (GlobalValue.Database.USE_SQLITE_DB)
            {

                RayMySQL.SQLite mysql = new RayMySQL.SQLite(GlobalValue.Database.SQLITE_CONNTECTION_STRING);
                DataTable dt = mysql.QueryEx(sql);
                if (dt.Rows.Count > 0)
                {
                    int seq = Convert.ToInt32(dt.Rows[0]["seq"]);
                    // SQLite's datetime('now','localtime') stands in for MySQL's NOW(), so
                    // record_time is local time in both databases.
                    sql = String.Format("UPDATE packing_record SET file_name = '{0}',record_time = datetime('now','localtime') WHERE customer_id = '{1}' AND tracking_number = '{2}'", EscapeSql(mp4_file_name), GlobalValue.Customer.ID, EscapeSql(tracking_number));
                    mysql.NonQueryEx(sql);
                }
            }
            else
            {

                RayMySQL.MySQL mysql = new RayMySQL.MySQL(GlobalValue.Database.DATA_CONNECTION_STRING);
                DataTable dt = mysql.QueryEx(sql);
                if (dt.Rows.Count > 0)
                {
                    int seq = Convert.ToInt32(dt.Rows[0]["seq"]);
                    sql = String.Format("UPDATE packing_record SET file_name = '{0}', record_time = NOW() WHERE customer_id = '{1}' AND tracking_number = '{2}'", EscapeSql(mp4_file_name), GlobalValue.Customer.ID, EscapeSql(tracking_number));
                    mysql.NonQueryEx(sql);
                }
            }

            // WMS 연동기능 활성화시 - 데이터 전송
            if (GlobalValue.WMS.USE && GlobalValue.WMS.ENABLE && customer != null)
            {
                MethodInfo methodInfo = wms_type.GetMethod("Update");
                if (methodInfo == null)
                {
                    log.Error(String.Format("wms_type.GetMethod(\"Update\") 은 Null입니다."));
                }

                // The same Customer object read at start is sent back to the WMS Update method.
                String jsonString = JsonConvert.SerializeObject(customer, Newtonsoft.Json.Formatting.Indented);
                methodInfo.Invoke(wms_object, new object[] { jsonString });

            }

            // Compression gets the tracking number only after the database row holds the .mp4
            // name.
            compressor.Add(tracking_number);
            initializeRecordingLabel();
            initializeInputTrackingNumber();
        }

        /// <summary>
        /// Resource names take the form default namespace, folder, then file name. The previous
        /// player is stopped and disposed first, so cues never overlap. Play starts the sound
        /// without waiting for it to end.
        /// </summary>
        private void PlayWav(String soundResource)
        {
            log.Debug(String.Format("PlayWav : {0}", soundResource));
            var sound = assembly.GetManifestResourceStream(soundResource);
            if (this.soundPlayer != null)
            {
                this.soundPlayer.Stop();
                this.soundPlayer.Dispose();
                this.soundPlayer = null;
            }
            this.soundPlayer = new SoundPlayer(sound);
            this.soundPlayer.Play();
        }

        /// <summary>
        /// Uses the recording_tracking_number field rather than a parameter. It stops capture,
        /// deletes the packing rows and the partial .avi, and then clears the label. Nothing
        /// happens except an input reset if nothing is being recorded.
        /// </summary>
        private void cancelRecording()
        {
            if (!this.camera_success || !previewCapture.isRecording) // 없음 
            {
                initializeInputTrackingNumber();
                return;
            }

            if (GlobalValue.Recording.USE_AUTO_STOP)
            {
                log.Debug("레코딩 타이머 종료");
                this.recording_timer.Stop();
            }

            previewCapture.stopCapture();
            recordingButton.Text = "촬영시작";
            recordingButton.BackColor = Color.RoyalBlue;

            if (GlobalValue.Setting.VOICE_NOTIFICATION && this.SPEAKER_ON)
            {
                PlayWav("IxnoRia.Sound.packing_cancel.wav");
            }

            // The null image clears the status icon, so the cancel message has no icon.
            this.setStatusTextElement(null, "동영상 녹화 취소 (" + this.recording_tracking_number + ")");
            string sql = String.Format("SELECT * FROM packing_record WHERE customer_id='{0}' AND tracking_number = '{1}' AND type = '포장' ORDER BY seq DESC LIMIT 1", GlobalValue.Customer.ID, EscapeSql(this.recording_tracking_number));
            if (GlobalValue.Database.USE_SQLITE_DB)
            {
                RayMySQL.SQLite mysql = new RayMySQL.SQLite(GlobalValue.Database.SQLITE_CONNTECTION_STRING);
                DataTable dt = mysql.QueryEx(sql);
                if (dt.Rows.Count > 0)
                {
                    // Every packing-type row for this number is deleted, including one that was
                    // reset on a re-record. The '반품' rows stay.
                    sql = String.Format("DELETE FROM packing_record WHERE customer_id = '{0}' AND tracking_number = '{1}' AND type = '포장'", GlobalValue.Customer.ID, EscapeSql(this.recording_tracking_number));
                    mysql.NonQueryEx(sql);
                }

            }
            else
            {
                RayMySQL.MySQL mysql = new RayMySQL.MySQL(GlobalValue.Database.DATA_CONNECTION_STRING);
                DataTable dt = mysql.QueryEx(sql);
                if (dt.Rows.Count > 0)
                {
                    sql = String.Format("DELETE FROM packing_record WHERE customer_id = '{0}' AND tracking_number = '{1}' AND type = '포장'", GlobalValue.Customer.ID, EscapeSql(this.recording_tracking_number));
                    mysql.NonQueryEx(sql);
                }
            }

            string full_path = String.Format("{0}\\{1}.avi", GlobalValue.Recording.SAVE_PATH, this.recording_tracking_number);
            // The number is checked for file-name characters again before the path is used, and
            // the file is deleted only if it exists.
            if (this.recording_tracking_number.IndexOfAny(Path.GetInvalidFileNameChars()) < 0 && File.Exists(full_path))
            {
                File.Delete(full_path);
            }

            initializeRecordingLabel();
            initializeInputTrackingNumber();
        }

        // SQL 문자열 값 이스케이프
        private static string EscapeSql(string value)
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


        // 최대 촬영수 및 사용량 초기화
        private void PackingCount()
        {
            MySQL mysql = new MySQL();
            log.Debug(String.Format("최대 촬영 가능 수 : {0}", GlobalValue.Recording.MAX_PACKING_COUNT));
            string sql = "SELECT NOW()";
            DateTime nowDatetime = Convert.ToDateTime(mysql.Query(sql).Rows[0]["NOW()"]);
            log.Debug(String.Format("현재 시간 : {0}", nowDatetime.ToString("yyyy-MM-dd HH:mm:ss")));
            string start_date = String.Format("{0}-{1:D2}-01 00:00:00", nowDatetime.Year, nowDatetime.Month);
            string end_date = String.Format("{0}-{1:D2}-{2} 23:59:59", nowDatetime.Year, nowDatetime.Month, DateTime.DaysInMonth(nowDatetime.Year, nowDatetime.Month));

            // BETWEEN never matches a NULL record_time, so rows whose recording never finished are
            // not counted.
            sql = String.Format("SELECT COUNT(seq) FROM packing_record WHERE customer_id = '{0}'", GlobalValue.Customer.ID);

            if (GlobalValue.Database.USE_SQLITE_DB)
            {
                sql += String.Format(" AND record_time between datetime('{0}') and datetime('{1}')", start_date, end_date);
                RayMySQL.SQLite mysqlLite = new RayMySQL.SQLite(GlobalValue.Database.SQLITE_CONNTECTION_STRING);
                this.recording_count = Convert.ToInt32(mysqlLite.QueryEx(sql).Rows[0]["COUNT(seq)"]);
            }
            else
            {
                sql += String.Format(" AND record_time between date_format('{0}','%Y-%m-%d %H:%i:%s') and date_format('{1}','%Y-%m-%d  %H:%i:%s')", start_date, end_date);
                RayMySQL.MySQL mysqlClass = new RayMySQL.MySQL(GlobalValue.Database.DATA_CONNECTION_STRING);
                this.recording_count = Convert.ToInt32(mysqlClass.QueryEx(sql).Rows[0]["COUNT(seq)"]);
            }

            log.Debug(String.Format("촬영 수 : {0}", this.recording_count));


            bool isWarning = false;
            bool isError = false;
            int percent = Convert.ToInt32((Convert.ToDouble(this.recording_count) / Convert.ToDouble(GlobalValue.Recording.MAX_PACKING_COUNT)) * 100);
            log.Debug(String.Format("촬영 % : {0}", percent));
            // Unlike finishRecording, this path does not cap the percentage at 100.
            if (percent >= 90 && percent < 100)
            {
                isWarning = true;
            }
            else if (percent >= 100)
            {
                isError = true;
            }

            string usedString = String.Format("{0}% 사용중 ({1}/{2})", percent, this.recording_count, GlobalValue.Recording.MAX_PACKING_COUNT);
            this.SetUsedCountSize(isWarning, isError, usedString, percent);
        }

        /// <summary>
        /// Lets other parts of the program read the capture state without reaching into
        /// previewCapture.
        /// </summary>
        public bool IsRecording()
        {
            return previewCapture.isRecording;
        }

        delegate void InputTrackingNumberCallBack(String barcode);

        /// <summary>
        /// Entry point for scans that should start a recording. CR and LF are removed first.
        /// 2016090600004 acts as if Enter were pressed in the box, which leads to the Edge lookup.
        /// The four other fixed codes are ignored, and any other code starts recording. While
        /// recording, every scan is ignored here.
        /// </summary>
        public void InputTrackingNumber(String barcode)
        {
            log.Debug(String.Format("바코드 이벤트 : {0}", barcode));
            if (trackingNumberTextBox.InvokeRequired)
            {
                InputTrackingNumberCallBack d = new InputTrackingNumberCallBack(InputTrackingNumber);
                this.Invoke(d, new object[] { barcode });
            }
            else
            {
                string code = barcode.Replace("\r", "").Replace("\n", "");
                trackingNumberTextBox.Text = code;
                if (!previewCapture.isRecording)
                {
                    
                    if (code == "2016090600004")
                    {
                        trackingNumberTextBox_KeyPress(trackingNumberTextBox, new KeyPressEventArgs('\r'));
                    }
                    else if (code != "2016090600005" && code != "2016090600006" && code != "2016090600001" && code != "2016090600002")
                    {
                        startRecording(code);
                    }
                    else
                    {
                        log.Debug("바코드 입력 무시(촬영중아님) : " + code);
                        initializeInputTrackingNumber();
                    }
   
                }
                else
                {
                    log.Debug("바코드 입력 무시(촬영중) : " + code);
                    initializeInputTrackingNumber();
                }
            }
        }

        delegate void InputBarcodeCallBack(String barcode);
        /// <summary>
        /// Entry point for scans that should stop a recording. While recording, 2016090600005 or
        /// the number being recorded finishes it, 2016090600006 cancels it, and any other code is
        /// ignored. When not recording, every code is ignored.
        /// </summary>
        public void InputBarcode(String barcode)
        {
            log.Debug(String.Format("바코드이벤트:{0}", barcode));
            if (trackingNumberTextBox.InvokeRequired)
            {
                InputBarcodeCallBack d = new InputBarcodeCallBack(InputBarcode);
                this.Invoke(d, new object[] { barcode });
            }
            else
            {
                string code = barcode.Replace("\r", "").Replace("\n", "");
                trackingNumberTextBox.Text = code;
                if (previewCapture.isRecording)
                {
                    if (code == "2016090600005" || code == this.recording_tracking_number)
                    {
                        finishRecording(recording_tracking_number);
                    }
                    else if (code == "2016090600006")
                    {
                        cancelRecording();
                    }
                    else
                    {
                        log.Debug("바코드 입력 무시(촬영중) : " + code);
                        initializeInputTrackingNumber();
                    }
                }
                else
                {
                    log.Debug("바코드 입력 무시(촬영중아님) : " + code);
                    initializeInputTrackingNumber();
                }
            }
        }

        /// <summary>
        /// Shows a leading "●" and the number in red, and makes the label visible.
        /// </summary>
        private void setRecordingLabel(String tracking_number)
        {
            this.recording_tracking_number = tracking_number;
            recordingLabel.Text = "● " + tracking_number;
            recordingLabel.Visible = true;
        }
        /// <summary>
        /// Also clears the customer name, so the details of one order are not shown during the next
        /// recording.
        /// </summary>
        private void initializeRecordingLabel()
        {
            recording_tracking_number = "";
            customerNameLabel.Text = "";
            recordingLabel.Text = "";
            recordingLabel.Visible = false;
        }
        /// <summary>
        /// Refocusing the box means the next scanner input lands in it, which the KeyPress handler
        /// needs.
        /// </summary>
        private void initializeInputTrackingNumber()
        {
            trackingNumberTextBox.Text = "";
            trackingNumberTextBox.Focus();
        }



        private void setStatusTextElement(Image image, String statusText)
        {
            // InitializeEdgeBrowser sets the status on the pool while Shown waits for it, so this is
            // queued to the form's thread (Invoke would wait for the waiting thread).
            if (InvokeRequired)
            {
                BeginInvoke(new Action<Image, string>(setStatusTextElement), image, statusText);
                return;
            }
            statusLabelElement.Image = image;
            statusLabelElement.Text = statusText;
        }
        /// <summary>
        /// Does not marshal to the UI thread, so it must be called on the form's thread, as
        /// startRecording does.
        /// </summary>
        private void removeStatusTextElement()
        {
            statusLabelElement.Image = null;
            statusLabelElement.Text = "";
        }

        /// <summary>
        /// Only Enter triggers an action, so scanners must send a carriage return after the code.
        /// The branches match the two barcode methods: stop codes while recording, and start, the
        /// Edge lookup or an ignored code otherwise.
        /// </summary>
        private void trackingNumberTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {

            if (e.KeyChar == '\r')
            {
                if (previewCapture.isRecording) //촬영 중
                {
                    if (trackingNumberTextBox.Text == "2016090600005" || trackingNumberTextBox.Text == this.recording_tracking_number)
                    {
                        finishRecording(recording_tracking_number);
                    }
                    else if (trackingNumberTextBox.Text == "2016090600006")
                    {
                        cancelRecording();
                    }
                    else
                    {
                        log.Debug("바코드 입력 무시(촬영중) : " + trackingNumberTextBox.Text);
                        initializeInputTrackingNumber();
                    }
                }
                else// 촬영중 아님
                {


                    // Edge에서 송장번호 요청
                    if (trackingNumberTextBox.Text == "2016090600004") // 송장번호 없는경우 Edge 개체 검색
                    {

                        var tresult = Task.Run(()=> GetEdgeWebElement(GlobalValue.EdgeBrowser.URL, GlobalValue.EdgeBrowser.XPATH, GlobalValue.EdgeBrowser.NODE, GlobalValue.EdgeBrowser.ATTRIBUTE)).Result;
                         if (tresult.IsSuccess)
                         {
                             startRecording(tresult.Message);
                         }
                         else
                         {
                             RadMessageBox.Show(tresult.Message, "포장동영상촬영", MessageBoxButtons.OK, RadMessageIcon.Error);
                         }
                        
                        
                        return;
                    }
                    else // 특수송장번호 바코드방지
                    {
                        if (trackingNumberTextBox.Text == "2016090600005" ||
                            trackingNumberTextBox.Text == "2016090600006" ||
                            trackingNumberTextBox.Text == "2016090600001" ||
                            trackingNumberTextBox.Text == "2016090600002"
                        )
                        {
                            log.Debug("바코드 입력 무시(촬영중아님) : " + trackingNumberTextBox.Text);
                            initializeInputTrackingNumber();
                            return;
                        }
                    }

                    // 일반적인 바코드 처리
                    startRecording(trackingNumberTextBox.Text );
                }
            }
        }

        delegate void SetUsedStorageSizeCallBack(bool warning, bool error, string text, int usedSizePercent);

        /// <summary>
        /// Does nothing when SQLite or the local database is used, matching the quota check in
        /// startRecording. Otherwise it shows or collapses the warning (90–99%) and error (100%)
        /// icons and sets their tooltips.
        /// </summary>
        private void SetUsedCountSize(bool warning, bool error, string text, int usedSizePercent)
        {
            if (GlobalValue.Database.USE_SQLITE_DB || GlobalValue.Database.USE_LOCAL_DB)
            {
                return;
            }
            if (this.radStatusStrip1.InvokeRequired)
            {
                // The delegate takes four parameters, and the method calls itself through Invoke
                // to run on the status strip's thread.
                SetUsedStorageSizeCallBack d = new SetUsedStorageSizeCallBack(SetUsedCountSize);
                this.Invoke(d, new object[] { warning, error, text });
            }
            else
            {
                if (warning)
                {
                    this.warningLabelElement.Visibility = ElementVisibility.Visible;
                    this.warningLabelElement.ToolTipText = "포장 동영상 저장 공간의 90% 이상 사용중입니다.";
                }
                else
                {
                    this.warningLabelElement.Visibility = ElementVisibility.Collapsed;
                }

                if (error)
                {
                    this.errorLabelElement.Visibility = ElementVisibility.Visible;
                    this.errorLabelElement.ToolTipText = "포장 동영상 저장 공간의 100% 사용하였습니다.";
                }
                else
                {
                    this.errorLabelElement.Visibility = ElementVisibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// Shows a modal RadMessageBox while a one-second timer counts down on its OK button.
        /// RadMessageBox.Show blocks until the user answers or the last tick closes the dialog with
        /// OK. The timer is then stopped and disposed.
        /// </summary>
        private DialogResult messageBoxTimeout(String message, string title, MessageBoxButtons messageBoxButtons, RadMessageIcon radMessageIcon)
        {
            this.messagebox_timer = new System.Windows.Forms.Timer();
            this.messagebox_count = 0;
            this.messagebox_timer.Interval = messagebox_internal;

            this.messagebox_timer.Tick += new System.EventHandler(this.messageboxTimer_tick);
            this.messagebox_timer.Start();

            DialogResult dr = RadMessageBox.Show(message, title, messageBoxButtons, radMessageIcon);
            log.Debug("messageBoxTimeout-End");
            this.messagebox_timer.Stop();
            this.messagebox_timer.Dispose();
            return dr;
        }

        /// <summary>
        /// The button is looked up by the control name "radButton1" on the shared RadMessageBox
        /// instance. With AUTO_POPUP_CLOSE_TIME 5, the ticks show "(4)" down to "(0)", and the
        /// fifth tick closes the dialog with OK.
        /// </summary>
        private void messageboxTimer_tick(object sender, EventArgs e)
        {
            if(messagebox_count == 0)
            {
                if (RadMessageBox.Instance.Controls["radButton1"] is RadButton buttonOK)
                {
                    this.messagebox_button_text = buttonOK.Text;
                }
            }

            this.messagebox_count++;

            if (RadMessageBox.Instance.Controls["radButton1"] is RadButton buttonOK2)
            {
                buttonOK2.Text = String.Format("{0} ({1})", this.messagebox_button_text, GlobalValue.Screen.AUTO_POPUP_CLOSE_TIME - this.messagebox_count);
            }
                
            if (this.messagebox_count >= GlobalValue.Screen.AUTO_POPUP_CLOSE_TIME)
            {
                this.messagebox_timer.Stop();
                RadMessageBox.Instance.DialogResult = DialogResult.OK;
                RadMessageBox.Instance.Close();
            }
        }

        /// <summary>
        /// Lets the preview fit the panel when the form is resized.
        /// </summary>
        private void viewPanel_SizeChanged(object sender, EventArgs e)
        {
            previewCapture.UpdateVideo(viewPanel);
        }

        /// <summary>
        /// Changing inspection mode is refused while recording, because startRecording reads the
        /// toggle only at start and a change would not match the running recording.
        /// </summary>
        private void checkOrderToggleSwitch_ValueChanging(object sender, ValueChangingEventArgs e)
        {
            if (this.previewCapture != null)
            {
                if (!this.previewCapture.isRecording)
                {
                    initializeInputTrackingNumber();
                }
                else
                {
                    if (GlobalValue.Screen.USE_AUTO_POPUP_CLOSE) { this.messageBoxTimeout("동영상 촬영중에는 검수모드 설정을 변경할 수 없습니다.", "오류", MessageBoxButtons.OK, RadMessageIcon.Error); }
                    else { RadMessageBox.Show("동영상 촬영중에는 검수모드 설정을 변경할 수 없습니다.", "오류", MessageBoxButtons.OK, RadMessageIcon.Error); }
                    initializeInputTrackingNumber();
                    e.Cancel = true;
                }
            }
        }

        private void helpLabelElement_Click(object sender, EventArgs e)
        {
            // Opens the help page with the system's default handler.
            System.Diagnostics.Process.Start("https://support.example/help/78");
        }
        #region Edge 관련
        /// <summary>
        /// Succeeds only if the DevTools endpoint on localhost port 9222 answers with a JSON array
        /// of targets. Any exception, including a refused connection or invalid JSON, gives a
        /// failed result with a message to restart the browser. The status bar shows the progress.
        /// </summary>
        private async Task<TaskResult> InitializeEdgeBrowser()
        {
            TaskResult result = new TaskResult();
            setStatusTextElement(Resources.edge_20x20, "Edge Browser 확인중...");
            // 브라우져 조회
            try {
                var requestUri = String.Format("http://localhost:9222/json");
                var response = "";

                using (var httpClient = new HttpClient())
                {
                    response = await httpClient.GetStringAsync(requestUri);
                }

                JArray jArray = JArray.Parse(response);
                log.Debug(String.Format("EDGE 브라우져 : 연결성공 ({0})", jArray.Count));
                result.IsSuccess = true;
                setStatusTextElement(Resources.edge_20x20, "Edge Browser 준비완료");
            }
            catch
            {
                log.Error(String.Format("EDGE 브라우져 : 연결실패"));
                result.Message = "Edge Browser가 실행되지 않았거나 오류가 발생하였습니다.\nEdge Browser를 종료하고 IxnoRiaEdge.exe 로 다시 실행시켜 주세요";
            }
            return result;
        }

        /// <summary>
        /// IsSuccess defaults to false and Message to "", so an early return without changes
        /// reports failure. On success, Message holds the extracted value.
        /// </summary>
        private class TaskResult
        {
            public bool IsSuccess { get; set; }
            public string Message { get; set; } = "";
        }

        /// <summary>
        /// Lists the browser's targets, takes the first whose url starts with the given prefix and
        /// connects to its debugger WebSocket. It sends Runtime.evaluate to get the outerHTML of
        /// the element the XPath finds, loads that fragment into HtmlAgilityPack and selects node
        /// inside it. It returns the named attribute, or the inner text when attribute is empty.
        /// </summary>
        private async Task<TaskResult> GetEdgeWebElement(string url, string xpath, string node, string attribute)
        {
            log.Debug("URL : " + url);
            log.Debug("XPATH : " + xpath);

            TaskResult tresult = new TaskResult();

            try
            {

                var requestUri = String.Format("http://localhost:9222/json");
                var response = "";
                using (var httpClient = new HttpClient())
                {
                    response = await httpClient.GetStringAsync(requestUri);
                }

                JArray jArray = JArray.Parse(response);

                String webSocketDebuggerUrl = null;
                String guid = null;
                Boolean hasUrl = false;
                foreach (var node1 in jArray)
                {
                    // This is a prefix match, so the first listed tab whose address starts with
                    // url wins, even if others match too.
                    if (node1["url"].ToString().StartsWith(url))
                    {
                        webSocketDebuggerUrl = node1["webSocketDebuggerUrl"]?.ToString();
                        guid = node1["id"]?.ToString();
                        hasUrl = true;
                        break;
                    }
                }

                if (!hasUrl)
                {
                    log.Debug("URL 존재하지 않음");
                    tresult.IsSuccess = false;
                    tresult.Message = "해당 페이지가 Edge Browser가 열려 있지 않습니다.\n(" + url + ")";
                    return tresult;
                }

                log.Debug("WS URL : " + webSocketDebuggerUrl);
                log.Debug("PAGE ID : " + guid);

                var ws = new ClientWebSocket();
                await ws.ConnectAsync(new Uri(webSocketDebuggerUrl), CancellationToken.None);

                // xpath is placed inside a double-quoted JavaScript string. The doubled braces in
                // the interpolated string become single braces in the script.
                var script = $@"
                    (function(){{
                        var result = document.evaluate(""{xpath}"", document, null, XPathResult.FIRST_ORDERED_NODE_TYPE, null);
                        var elem = result.singleNodeValue;
                        return elem ? elem.outerHTML : null;
                    }})()
                ";

                // The @params member is serialized as "params". Only one command is sent, with id
                // 1, and only one reply is read.
                var command = new
                {
                    id = 1,
                    method = "Runtime.evaluate",
                    @params = new
                    {
                        expression = script,
                        returnByValue = true
                    }
                };

                var commandJson = JsonConvert.SerializeObject(command);
                await ws.SendAsync(new ArraySegment<byte>(Encoding.UTF8.GetBytes(commandJson)), WebSocketMessageType.Text, true, CancellationToken.None);

                // The reply text is decoded from the bytes of a single receive into an 8192-byte
                // buffer.
                var buffer = new byte[8192];
                var result = await ws.ReceiveAsync(new ArraySegment<byte>(buffer), CancellationToken.None);
                var responseJson = Encoding.UTF8.GetString(buffer, 0, result.Count);
                log.Debug("RESPONSE : " + responseJson);

                var json = JObject.Parse(responseJson);
                // This follows the DevTools reply shape result.result.value. It is empty when no
                // element matched, because the script returns null, and null when evaluation
                // failed.
                var html = json["result"]?["result"]?["value"]?.ToString();

                if (string.IsNullOrEmpty(html))
                {
                    tresult.Message = "엘리먼트 오류가 발생하였습니다.";
                    log.Debug("엘리먼트 오류가 발생하였습니다.");
                    
                    return tresult;
                }
                else
                {
                    log.Debug("HTML : " + html);


                    HtmlAgilityPack.HtmlDocument doc = new HtmlAgilityPack.HtmlDocument();
                    doc.LoadHtml(html);

                    // node is an XPath evaluated against the parsed fragment, not against the
                    // whole page.
                    var node2 = doc.DocumentNode.SelectSingleNode(node);

                    if (node2 != null)
                    {
                        // An empty attribute name means the element's inner text is used instead.
                        if (attribute != "")
                        {
                            if (node2.Attributes.Contains(attribute))
                            {
                                tresult.IsSuccess = true;
                                tresult.Message = node2.GetAttributeValue(attribute, "");
                                log.Debug("성공 : " + attribute + " : " + node2.GetAttributeValue(attribute, ""));
                                return tresult;
                            }
                            else
                            {
                                tresult.Message = "어트리뷰트 오류가 발생하였습니다.";
                                log.Debug("어트리뷰트 오류가 발생하였습니다.");
                                return tresult;
                            }
                        }
                        else
                        {
                            // Text that is only whitespace counts as a failure.
                            if (!String.IsNullOrWhiteSpace(node2.InnerText))
                            {
                                tresult.IsSuccess = true;
                                tresult.Message = node2.InnerText;
                                log.Debug(attribute + " : " + node2.InnerText);
                                return tresult;
                            }
                            else
                            {
                                tresult.Message = "이너텍스트 오류가 발생하였습니다.";
                                log.Debug("이너텍스트 오류가 발생하였습니다.");
                                return tresult;
                            }
                        }
                    }
                    else
                    {
                        tresult.Message = "노드 오류가 발생하였습니다.";
                        log.Debug("노드 오류가 발생하였습니다.");
                        return tresult;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception, whether from the connection, JSON parsing or HtmlAgilityPack,
                // reports the full exception text with IsSuccess left false.
                tresult.Message = ex.ToString();
            }

            return tresult;
            
        }
        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Holds designer components. Dispose releases it, while the camera objects are released in
        /// FormClosing instead.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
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
        /// <summary>
        /// Starts read-only and off (set in InitializeComponent). ValueChanging refuses changes
        /// while recording.
        /// </summary>
        private Telerik.WinControls.UI.RadToggleSwitch checkOrderToggleSwitch;
        private Telerik.WinControls.Themes.Office2013LightTheme office2013LightTheme1;
        private Telerik.WinControls.UI.RadLabel oderSyncLabel;
        private Telerik.WinControls.UI.RadLabel customerNameLabel;
        private Telerik.WinControls.UI.RadLabelElement helpLabelElement;
        private Telerik.WinControls.UI.CommandBarSeparator commandBarSeparator1;

        /// <summary>
        /// Disposes only the components container and the base form. previewCapture is stopped and
        /// disposed in FormClosing.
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
        /// Creates and lays out the controls and wires the handlers for Load, Shown, FormClosing,
        /// KeyPress, the button clicks, viewPanel resizing and the toggle's ValueChanging. The form
        /// is TopMost, so it stays above other windows.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MiniPackingRecordForm_Edge_DirectShow2));
            this.viewPanel = new System.Windows.Forms.Panel();
            this.radPanel1 = new Telerik.WinControls.UI.RadPanel();
            this.customerNameLabel = new Telerik.WinControls.UI.RadLabel();
            this.oderSyncLabel = new Telerik.WinControls.UI.RadLabel();
            this.checkOrderToggleSwitch = new Telerik.WinControls.UI.RadToggleSwitch();
            this.recordingButton = new Telerik.WinControls.UI.RadButton();
            this.resolutionLabel = new Telerik.WinControls.UI.RadLabel();
            this.cameraLabel = new Telerik.WinControls.UI.RadLabel();
            this.recordingLabel = new Telerik.WinControls.UI.RadLabel();
            this.InProcessingLabel = new Telerik.WinControls.UI.RadLabel();
            this.radLabel1 = new Telerik.WinControls.UI.RadLabel();
            this.trackingNumberTextBox = new Telerik.WinControls.UI.RadTextBox();
            this.cancelButton = new Telerik.WinControls.UI.RadButton();
            this.radStatusStrip1 = new Telerik.WinControls.UI.RadStatusStrip();
            this.statusLabelElement = new Telerik.WinControls.UI.RadLabelElement();
            this.commandBarSeparator1 = new Telerik.WinControls.UI.CommandBarSeparator();
            this.warningLabelElement = new Telerik.WinControls.UI.RadLabelElement();
            this.errorLabelElement = new Telerik.WinControls.UI.RadLabelElement();
            this.helpLabelElement = new Telerik.WinControls.UI.RadLabelElement();
            this.office2013LightTheme1 = new Telerik.WinControls.Themes.Office2013LightTheme();
            ((System.ComponentModel.ISupportInitialize)(this.radPanel1)).BeginInit();
            this.radPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.customerNameLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.oderSyncLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkOrderToggleSwitch)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.recordingButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.resolutionLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cameraLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.recordingLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.InProcessingLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackingNumberTextBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cancelButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radStatusStrip1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // viewPanel
            // 
            this.viewPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.viewPanel.BackColor = System.Drawing.Color.LightGray;
            this.viewPanel.Location = new System.Drawing.Point(0, 0);
            this.viewPanel.Name = "viewPanel";
            this.viewPanel.Size = new System.Drawing.Size(293, 165);
            this.viewPanel.TabIndex = 1;
            this.viewPanel.SizeChanged += new System.EventHandler(this.viewPanel_SizeChanged);
            // 
            // radPanel1
            // 
            this.radPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.radPanel1.Controls.Add(this.customerNameLabel);
            this.radPanel1.Controls.Add(this.oderSyncLabel);
            this.radPanel1.Controls.Add(this.checkOrderToggleSwitch);
            this.radPanel1.Controls.Add(this.recordingButton);
            this.radPanel1.Controls.Add(this.resolutionLabel);
            this.radPanel1.Controls.Add(this.cameraLabel);
            this.radPanel1.Controls.Add(this.recordingLabel);
            this.radPanel1.Controls.Add(this.InProcessingLabel);
            this.radPanel1.Controls.Add(this.radLabel1);
            this.radPanel1.Controls.Add(this.trackingNumberTextBox);
            this.radPanel1.Controls.Add(this.cancelButton);
            this.radPanel1.Location = new System.Drawing.Point(0, 170);
            this.radPanel1.Name = "radPanel1";
            this.radPanel1.Size = new System.Drawing.Size(292, 219);
            this.radPanel1.TabIndex = 2;
            // 
            // customerNameLabel
            // 
            this.customerNameLabel.Font = new System.Drawing.Font("맑은 고딕", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.customerNameLabel.ForeColor = System.Drawing.Color.Blue;
            this.customerNameLabel.Location = new System.Drawing.Point(15, 62);
            this.customerNameLabel.Name = "customerNameLabel";
            this.customerNameLabel.Size = new System.Drawing.Size(44, 19);
            this.customerNameLabel.TabIndex = 21;
            this.customerNameLabel.Text = "고객명";
            // 
            // oderSyncLabel
            // 
            this.oderSyncLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.oderSyncLabel.Font = new System.Drawing.Font("맑은 고딕", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.oderSyncLabel.ForeColor = System.Drawing.Color.DimGray;
            this.oderSyncLabel.Location = new System.Drawing.Point(161, 66);
            this.oderSyncLabel.Name = "oderSyncLabel";
            this.oderSyncLabel.Size = new System.Drawing.Size(56, 19);
            this.oderSyncLabel.TabIndex = 20;
            this.oderSyncLabel.Text = "주문연동";
            // 
            // checkOrderToggleSwitch
            // 
            this.checkOrderToggleSwitch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.checkOrderToggleSwitch.Font = new System.Drawing.Font("맑은 고딕", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkOrderToggleSwitch.Location = new System.Drawing.Point(220, 65);
            this.checkOrderToggleSwitch.Name = "checkOrderToggleSwitch";
            this.checkOrderToggleSwitch.ReadOnly = true;
            this.checkOrderToggleSwitch.Size = new System.Drawing.Size(57, 20);
            this.checkOrderToggleSwitch.TabIndex = 19;
            this.checkOrderToggleSwitch.ThemeName = "Office2013Light";
            this.checkOrderToggleSwitch.ToggleStateMode = Telerik.WinControls.UI.ToggleStateMode.Click;
            this.checkOrderToggleSwitch.Value = false;
            this.checkOrderToggleSwitch.ValueChanging += new Telerik.WinControls.UI.ValueChangingEventHandler(this.checkOrderToggleSwitch_ValueChanging);
            // 
            // recordingButton
            // 
            this.recordingButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.recordingButton.BackColor = System.Drawing.Color.RoyalBlue;
            this.recordingButton.Font = new System.Drawing.Font("맑은 고딕", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.recordingButton.ForeColor = System.Drawing.Color.White;
            this.recordingButton.Location = new System.Drawing.Point(12, 118);
            this.recordingButton.Name = "recordingButton";
            this.recordingButton.Size = new System.Drawing.Size(268, 40);
            this.recordingButton.TabIndex = 4;
            this.recordingButton.Text = "촬영시작";
            this.recordingButton.Click += new System.EventHandler(this.recordingButton_Click);
            // 
            // resolutionLabel
            // 
            this.resolutionLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.resolutionLabel.AutoSize = false;
            this.resolutionLabel.Font = new System.Drawing.Font("맑은 고딕", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.resolutionLabel.ForeColor = System.Drawing.Color.Gray;
            this.resolutionLabel.Location = new System.Drawing.Point(15, 97);
            this.resolutionLabel.Name = "resolutionLabel";
            this.resolutionLabel.Size = new System.Drawing.Size(152, 18);
            this.resolutionLabel.TabIndex = 18;
            this.resolutionLabel.Text = "해상도정보";
            // 
            // cameraLabel
            // 
            this.cameraLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cameraLabel.AutoSize = false;
            this.cameraLabel.Font = new System.Drawing.Font("맑은 고딕", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cameraLabel.ForeColor = System.Drawing.Color.Gray;
            this.cameraLabel.Location = new System.Drawing.Point(15, 80);
            this.cameraLabel.Name = "cameraLabel";
            this.cameraLabel.Size = new System.Drawing.Size(149, 18);
            this.cameraLabel.TabIndex = 17;
            this.cameraLabel.Text = "카메라정보";
            // 
            // recordingLabel
            // 
            this.recordingLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.recordingLabel.AutoSize = false;
            this.recordingLabel.Font = new System.Drawing.Font("맑은 고딕", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.recordingLabel.ForeColor = System.Drawing.Color.Red;
            this.recordingLabel.Location = new System.Drawing.Point(128, 7);
            this.recordingLabel.Name = "recordingLabel";
            this.recordingLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.recordingLabel.Size = new System.Drawing.Size(152, 21);
            this.recordingLabel.TabIndex = 7;
            this.recordingLabel.Text = "12345";
            this.recordingLabel.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.recordingLabel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.recordingLabel.Visible = false;
            // 
            // InProcessingLabel
            // 
            this.InProcessingLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.InProcessingLabel.Font = new System.Drawing.Font("맑은 고딕", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.InProcessingLabel.ForeColor = System.Drawing.Color.Red;
            this.InProcessingLabel.Image = ((System.Drawing.Image)(resources.GetObject("InProcessingLabel.Image")));
            this.InProcessingLabel.Location = new System.Drawing.Point(192, 90);
            this.InProcessingLabel.Name = "InProcessingLabel";
            this.InProcessingLabel.Size = new System.Drawing.Size(88, 22);
            this.InProcessingLabel.TabIndex = 6;
            this.InProcessingLabel.Text = "영상처리중";
            this.InProcessingLabel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.InProcessingLabel.Visible = false;
            // 
            // radLabel1
            // 
            this.radLabel1.Font = new System.Drawing.Font("맑은 고딕", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.radLabel1.Location = new System.Drawing.Point(12, 7);
            this.radLabel1.Name = "radLabel1";
            this.radLabel1.Size = new System.Drawing.Size(60, 21);
            this.radLabel1.TabIndex = 5;
            this.radLabel1.Text = "송장번호";
            // 
            // trackingNumberTextBox
            // 
            this.trackingNumberTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.trackingNumberTextBox.AutoSize = false;
            this.trackingNumberTextBox.Font = new System.Drawing.Font("맑은 고딕", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.trackingNumberTextBox.ForeColor = System.Drawing.Color.Blue;
            this.trackingNumberTextBox.Location = new System.Drawing.Point(15, 30);
            this.trackingNumberTextBox.Name = "trackingNumberTextBox";
            this.trackingNumberTextBox.Size = new System.Drawing.Size(265, 28);
            this.trackingNumberTextBox.TabIndex = 4;
            this.trackingNumberTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.trackingNumberTextBox_KeyPress);
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelButton.BackColor = System.Drawing.Color.PaleGoldenrod;
            this.cancelButton.Font = new System.Drawing.Font("맑은 고딕", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cancelButton.ForeColor = System.Drawing.Color.Black;
            this.cancelButton.Location = new System.Drawing.Point(12, 166);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(268, 40);
            this.cancelButton.TabIndex = 3;
            this.cancelButton.Text = "취소";
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // radStatusStrip1
            // 
            this.radStatusStrip1.Items.AddRange(new Telerik.WinControls.RadItem[] {
            this.statusLabelElement,
            this.commandBarSeparator1,
            this.warningLabelElement,
            this.errorLabelElement,
            this.helpLabelElement});
            this.radStatusStrip1.Location = new System.Drawing.Point(0, 389);
            this.radStatusStrip1.Name = "radStatusStrip1";
            this.radStatusStrip1.Size = new System.Drawing.Size(292, 28);
            this.radStatusStrip1.TabIndex = 3;
            // 
            // statusLabelElement
            // 
            this.statusLabelElement.Font = new System.Drawing.Font("맑은 고딕", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.statusLabelElement.Name = "statusLabelElement";
            this.radStatusStrip1.SetSpring(this.statusLabelElement, true);
            this.statusLabelElement.Text = "진행상황";
            this.statusLabelElement.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.statusLabelElement.TextWrap = true;
            // 
            // commandBarSeparator1
            // 
            this.commandBarSeparator1.Name = "commandBarSeparator1";
            this.radStatusStrip1.SetSpring(this.commandBarSeparator1, false);
            this.commandBarSeparator1.VisibleInOverflowMenu = false;
            // 
            // warningLabelElement
            // 
            this.warningLabelElement.Image = global::IxnoRia.Properties.Resources.warning_20x20;
            this.warningLabelElement.Name = "warningLabelElement";
            this.radStatusStrip1.SetSpring(this.warningLabelElement, false);
            this.warningLabelElement.Text = "";
            this.warningLabelElement.TextWrap = true;
            this.warningLabelElement.Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
            // 
            // errorLabelElement
            // 
            this.errorLabelElement.Image = global::IxnoRia.Properties.Resources.error_20x20;
            this.errorLabelElement.Name = "errorLabelElement";
            this.radStatusStrip1.SetSpring(this.errorLabelElement, false);
            this.errorLabelElement.Text = "";
            this.errorLabelElement.TextWrap = true;
            this.errorLabelElement.Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
            // 
            // helpLabelElement
            // 
            this.helpLabelElement.Image = ((System.Drawing.Image)(resources.GetObject("helpLabelElement.Image")));
            this.helpLabelElement.Name = "helpLabelElement";
            this.radStatusStrip1.SetSpring(this.helpLabelElement, false);
            this.helpLabelElement.Text = "";
            this.helpLabelElement.TextWrap = true;
            this.helpLabelElement.Click += new System.EventHandler(this.helpLabelElement_Click);
            // 
            // MiniPackingRecordForm_Edge_DirectShow2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 417);
            this.Controls.Add(this.radStatusStrip1);
            this.Controls.Add(this.radPanel1);
            this.Controls.Add(this.viewPanel);
            this.Font = new System.Drawing.Font("맑은 고딕", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MiniPackingRecordForm_Edge_DirectShow2";
            this.Text = "포장동영상촬영 Edge";
            this.TopMost = true;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MiniPackingRecordForm_DirectShow_FormClosing);
            this.Load += new System.EventHandler(this.MiniPackingRecordForm_DirectShow_Load);
            this.Shown += new System.EventHandler(this.MiniPackingRecordForm_DirectShow_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.radPanel1)).EndInit();
            this.radPanel1.ResumeLayout(false);
            this.radPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.customerNameLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.oderSyncLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkOrderToggleSwitch)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.recordingButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.resolutionLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cameraLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.recordingLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.InProcessingLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackingNumberTextBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cancelButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radStatusStrip1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
