/*
 * Records one packing video per tracking number through a DirectShow preview and capture object,
 * and keeps a packing_record row in SQLite or MySQL in step with each recording. A tracking number
 * comes from the text box, from barcode callbacks, or from a page open in an Edge browser that is
 * queried over the DevTools Protocol. startRecording checks the number and the database,
 * optionally looks up the order in a WMS plugin DLL loaded by reflection or in the sales_record
 * table, writes the row and starts capture. finishRecording or cancelRecording then stops capture,
 * and either completes the row and queues the file for the compressor or deletes both. Setup runs
 * in order: the constructor builds the UI, compressor, camera and monthly count, Load starts the
 * preview, and Shown loads the WMS plugin and checks that the browser can be reached.
 */
using System;
using System.IO;
using System.Data;
using System.Drawing;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using IxnoRia.TelbeMex;
using System.Windows.Forms;
using System.Threading.Tasks;
using IxnoRia.Camera;
using IxnoRia.Properties;
using IxnoRia.GlobalValues;
using System.Reflection;
using HtmlAgilityPack;
using System.Net.WebSockets;
using System.Text;
using System.Net.Http;
using System.Threading;
using System.Collections;
using System.Media;
using System.Collections.Generic;

// https://chromedevtools.github.io/devtools-protocol/tot/Runtime/

namespace IxnoRia.Packing
{
    public partial class MiniPackingRecordForm_Edge_DirectShow : RadForm
    {
        /// <summary>
        /// Outcome of the browser tasks. IsSuccess starts false and Message starts empty, so
        /// failing paths only set Message. When GetEdgeWebElement succeeds, Message holds the
        /// extracted tracking number rather than text meant for the user.
        /// </summary>
        class TaskResult
        {
            public bool IsSuccess { get; set; } = false;
            public string Message { get; set; } = "";
        }


        /// <summary>
        /// Shape of the JSON string returned by the WMS plugin's Customer method. startRecording
        /// deserializes it with Newtonsoft, and finishRecording serializes the same object back for
        /// the plugin's Update method. Only OrderNumber[0], Name, Phone and Carrier are read here,
        /// so an empty OrderNumber list makes the index throw.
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
        /// One log4net logger for the form, named after the declaring type.
        /// </summary>
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Both names are derived from the tracking number in startRecording. Capture writes the
        /// .avi name, and finishRecording stores the .mp4 name in packing_record.file_name.
        /// </summary>
        private string avi_file_name = "";
        private string mp4_file_name = "";
        /// <summary>
        /// Number currently being recorded. A rescanned barcode is compared with it to stop
        /// recording, and initializeRecordingLabel clears it after a finish or cancel.
        /// </summary>
        private string recording_tracking_number = "";
        /// <summary>
        /// Sounds play only when this is true and GlobalValue.Setting.VOICE_NOTIFICATION is also
        /// set.
        /// </summary>
        private bool SPEAKER_ON = true;
        private Compressor compressor;
        private PreviewCapture_smarttee previewCapture;
        /// <summary>
        /// camera_success is set true only when the four flags below are all true after
        /// InitializeCamera. Load, startRecording, finishRecording and cancelRecording all check
        /// it.
        /// </summary>
        private bool camera_success;
        private bool camera_success_video;
        private bool camera_success_audio;
        private bool camera_success_codec;
        private bool camera_success_resolution;
        /// <summary>
        /// Packing rows recorded this month for the customer, loaded by PackingCount and raised by
        /// one on each started recording. A cancelled recording does not lower it, so cancels still
        /// count toward the quota until the next reload.
        /// </summary>
        private int recording_count;
        /// <summary>
        /// At most one player is kept. PlayWav stops and disposes the previous player before
        /// creating the next.
        /// </summary>
        private SoundPlayer soundPlayer;
        private Assembly assembly;
        /// <summary>
        /// The WMS plugin state below is filled by InitializeWMS and used through reflection in
        /// startRecording and finishRecording.
        /// </summary>
        private Assembly wms_assembly;
        private Type wms_type;
        private object wms_object;
        private string wms_dll_file = "";
        /// <summary>
        /// Tick interval of the countdown timer in milliseconds. At 1000, each tick is one second
        /// of GlobalValue.Screen.AUTO_POPUP_CLOSE_TIME.
        /// </summary>
        private int messagebox_internal = 1000;
        /// <summary>
        /// Set from the WMS lookup in startRecording and reset to null when a lookup finds no
        /// order. finishRecording calls the plugin's Update only while this is non-null.
        /// </summary>
        private Customer customer = null;
        /// <summary>
        /// Countdown state shared by messageBoxTimeout and messageboxTimer_tick. The count restarts
        /// at zero for each box, and the button text keeps the original caption.
        /// </summary>
        private System.Windows.Forms.Timer messagebox_timer = null;
        private System.Windows.Forms.Timer recording_timer = null;
        private int messagebox_count = 0;
        private string messagebox_button_text = "";

        /// <summary>
        /// The camera is only probed here; Load starts the preview. PackingCount queries the
        /// database synchronously before the form is shown, so a database failure surfaces during
        /// construction.
        /// </summary>
        public MiniPackingRecordForm_Edge_DirectShow()
        {

            InitializeComponent();
            InitializeCustomComponent();
            InitializeCompressor();
            InitializeCamera();
            PackingCount();

        }

        /// <summary>
        /// Styles the Telerik title bar and border, clears the labels, and creates the auto-stop
        /// timer when USE_AUTO_STOP is set.
        /// </summary>
        private void InitializeCustomComponent()
        {
            // Telerik UI Color 설정
            this.FormElement.TitleBar.FillPrimitive.GradientStyle = Telerik.WinControls.GradientStyles.Solid;
            this.FormElement.TitleBar.FillPrimitive.BackColor = FormSetting.ChildFormColor;
            this.FormElement.TitleBar.FillPrimitive.NumberOfColors = 1;
            this.FormElement.Border.ForeColor = FormSetting.ChildFormBorderColor;

            // The executing assembly holds the embedded .wav resources that PlayWav opens.
            assembly = Assembly.GetExecutingAssembly();

            recordingLabel.Text = "";
            customerNameLabel.Text = "";

            statusLabelElement.Text = "";

            // The timer exists only under USE_AUTO_STOP, and every Start and Stop elsewhere is
            // guarded by the same flag. STOP_TIMEOUT is in minutes, so 10 gives an interval of 10
            // * 60 * 1000 = 600000 ms.
            if (GlobalValue.Recording.USE_AUTO_STOP)
            {
                recording_timer = new System.Windows.Forms.Timer();
                recording_timer.Interval = (GlobalValue.Recording.STOP_TIMEOUT) * 60 * 1000;
                recording_timer.Tick += Recording_timer_Tick;
            }
        }

        /// <summary>
        /// Fires once STOP_TIMEOUT minutes have passed since recording started. Cancel leaves the
        /// timer running, so the question comes back after another full interval. OK, including the
        /// OK that an auto-closed countdown box returns, stops the timer and finishes the
        /// recording, so an unattended station still ends it.
        /// </summary>
        private void Recording_timer_Tick(object sender, EventArgs e)
        {
            log.Debug("레코딩 타이머 종료 (" + recording_timer.Interval + ")");
            DialogResult ddd = messageBoxTimeout(string.Format("지정된 최대 레코딩 시간 ({0}분) 되었습니다. 레코딩을 종료하시겠습니까?", GlobalValue.Recording.STOP_TIMEOUT), "오류", MessageBoxButtons.OKCancel, RadMessageIcon.Error);
            log.Debug("DialogResult : " + ddd);
            if (ddd == DialogResult.Cancel)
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
        /// The preview starts only when every camera check passed; otherwise Shown reports the
        /// error and closes the form.
        /// </summary>
        private void MiniPackingRecordForm_DirectShow_Load(object sender, EventArgs e)
        {
            if (camera_success)
            {
                previewCapture.startPreview(viewPanel);
            }
        }

        /// <summary>
        /// Runs the startup checks in order: camera, then the WMS plugin when WMS is both used and
        /// enabled, then the Edge browser. Each failure shows a message and closes the form.
        /// </summary>
        private void MiniPackingRecordForm_DirectShow_Shown(object sender, EventArgs e)
        {
            if (!camera_success)
            {
                RadMessageBox.Show(string.Format("카메라가 연결되지 않았거나 설정에 문제가 있습니다.\n({0})", GlobalValue.Recording.VIDEO), "카메라 오류", MessageBoxButtons.OK, RadMessageIcon.Error);
                this.Close();
            }

            if (GlobalValue.WMS.USE && GlobalValue.WMS.ENABLE)
            {
                if (!InitializeWMS())
                {
                    RadMessageBox.Show("WMS 시스템과의 연동에 문제가 있습니다. 고객센터로 문의 바랍니다.", "", MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                    this.Close();
                }
            }

            trackingNumberTextBox.Focus();
            // Task.Run moves the async probe to the thread pool, and .Result blocks the UI thread
            // until it finishes. Status updates made inside it are queued with BeginInvoke, so
            // they appear only after this wait returns.
            var result = Task.Run<TaskResult>(() => InitializeEdgeBrowser()).Result;
            if (!result.IsSuccess)
            {
                RadMessageBox.Show(result.Message, "", MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                this.Close();
            }
       
        }

        /// <summary>
        /// Closing has three outcomes. While recording, Yes finishes the recording and No cancels
        /// the close. Otherwise, while the compressor is busy, the close is cancelled. Only when
        /// neither holds is the preview stopped and the capture object disposed.
        /// </summary>
        private void MiniPackingRecordForm_DirectShow_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (previewCapture.isRecording)
            {
                if (RadMessageBox.Show("현재 동영상 촬영중입니다. 종료하시겠습니까?", "촬영중", MessageBoxButtons.YesNo, RadMessageIcon.Question) == DialogResult.Yes)
                {
                    finishRecording(recording_tracking_number);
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
                    // The count shown is compressor.Count plus one; a Count of 2 shows 3 files.
                    RadMessageBox.Show(string.Format("아직 처리중인 동영상 파일이 {0}개 있습니다. 완료 후, 종료하시기 바랍니다.", (compressor.Count + 1)), "", MessageBoxButtons.OK, RadMessageIcon.Info);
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
        /// The compressor raises start and finish events. They go through SetComressorEvent, which
        /// marshals to the UI thread before toggling the "in processing" label.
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
        /// Shows or hides InProcessingLabel. When called off the UI thread, it re-invokes itself
        /// through Invoke, so the caller waits until the label has changed.
        /// </summary>
        private void SetComressorEvent(bool isVisible)
        {
            if (InProcessingLabel.InvokeRequired)
            {
                SetComressorEventCallBack d = new SetComressorEventCallBack(SetComressorEvent);
                this.Invoke(d, new object[] { isVisible });
            }
            else
            {
                log.Debug(string.Format("ComressorEvent:{0}", isVisible));
                InProcessingLabel.Visible = isVisible;
            }
        }

        /// <summary>
        /// Checks each configured name against the lists reported by the capture object: video
        /// device, codec, audio device and resolution. It applies only the parts that match, so any
        /// mismatch leaves camera_success false and the form closes in Shown.
        /// </summary>
        private void InitializeCamera()
        {


            previewCapture = new PreviewCapture_smarttee();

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
                log.Debug(string.Format("카메라 초기화 (코덱) : 성공({0})", GlobalValue.Recording.CODEC));
                previewCapture.setVideoCodecFilter(GlobalValue.Recording.CODEC);
                camera_success_codec = true;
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

            // 해상도 체크
            ArrayList resolutionArray = previewCapture.getResolution(GlobalValue.Recording.VIDEO);
            // Must equal an entry from getResolution exactly, for example "MJPG : 1920 X 1080 [30
            // FPS]". The label text below differs by one space ("[30FPS]") and is only for
            // display.
            string resolution = string.Format("{0} : {1} X {2} [{3} FPS]", GlobalValue.Recording.TYPE, GlobalValue.Recording.WIDTH, GlobalValue.Recording.HEIGHT, GlobalValue.Recording.FPS);
            if (resolutionArray.IndexOf(resolution) >= 0)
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

            if (camera_success_audio && camera_success_codec && camera_success_resolution && camera_success_video)
            {
                camera_success = true;
            }

        }

        /// <summary>
        /// Loads StartupPath\{CODE}.dll, takes its first module, finds the type "{CODE}.WMS" and
        /// creates it with its parameterless constructor. For CODE "ABC" that is ABC.dll and type
        /// ABC.WMS. Each failed step logs and returns false, leaving the fields set so far as they
        /// are.
        /// </summary>
        private bool InitializeWMS()
        {
            bool result = false;
            wms_dll_file = string.Format("{0}\\{1}.dll", Application.StartupPath, GlobalValue.WMS.CODE);
            log.Info(string.Format("고객 DLL FILE : {0}", wms_dll_file));
            if (!File.Exists(wms_dll_file))
            {
                log.Error("WMS 연동 DLL 파일이 존재하지 않습니다."); return result;
            }

            wms_assembly = Assembly.LoadFile(wms_dll_file);

            if (wms_assembly == null)
            {
                log.Error("WMS 연동 DLL 파일 로드 중 오류가 발생하였습니다."); return result;
            }

            System.Reflection.Module[] modules = wms_assembly.GetModules();

            if (modules.Length == 0)
            {
                log.Error("WMS 연동 DLL 파일내 Module이 0 개 입니다."); return result;
            }

            wms_type = modules[0].GetType(string.Format("{0}.WMS", GlobalValue.WMS.CODE));

            if (wms_type == null)
            {
                log.Error("WMS 연동 DLL 파일내 Type 이 Null 입니다."); return result;
            }

            wms_object = Activator.CreateInstance(wms_type);

            if (wms_object == null)
            {
                log.Error("WMS 연동 DLL 파일의 Instance 생성 중 오류가 발생하였습니다.");
                return result;
            }

            result = true;
            return result;
        }

        /// <summary>
        /// While recording, the button finishes the current recording. Otherwise an empty box or
        /// the fixed value ending 0004 reads the tracking number from the browser page. The other
        /// fixed values ending 0005, 0006, 0001 and 0002 are ignored, and any other text starts a
        /// recording with that text.
        /// </summary>
        private void recordingButton_Click(object sender, EventArgs e)
        {
            if (previewCapture.isRecording)
            {
                finishRecording(recording_tracking_number);
            }
            else
            {
                #region >>>>>> TEST BARCODE
                if (trackingNumberTextBox.Text == "" || trackingNumberTextBox.Text == "2016090600004")
                {
                    // Blocks the UI thread until the DevTools lookup finishes. On success,
                    // result.Message is the tracking number taken from the page element.
                    var result = Task.Run<TaskResult>(() => GetEdgeWebElement(GlobalValue.EdgeBrowser.URL, GlobalValue.EdgeBrowser.XPATH,GlobalValue.EdgeBrowser.NODE, GlobalValue.EdgeBrowser.ATTRIBUTE)).Result;
                    if (result.IsSuccess)
                    {
                        startRecording(result.Message);
                    } else
                    {
                        RadMessageBox.Show(result.Message, "포장동영상촬영", MessageBoxButtons.OK, RadMessageIcon.Error);
                    }

                }
                #endregion >>>>>> TEST BARCODE
                else if (trackingNumberTextBox.Text != "2016090600005" && trackingNumberTextBox.Text != "2016090600006"
                  && trackingNumberTextBox.Text != "2016090600001" && trackingNumberTextBox.Text != "2016090600002")
                {
                    startRecording(trackingNumberTextBox.Text);
                }
                else
                {
                    log.Debug("바코드 입력 무시(촬영중아님) : " + trackingNumberTextBox.Text);
                    initializeInputTrackingNumber();
                }
            }
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            cancelRecording();
        }

        /// <summary>
        /// Prepares a value for splicing inside single quotes. Quotes are doubled for both
        /// databases, and backslashes are doubled only for MySQL, which treats backslash as an
        /// escape in string literals. For example, a\'b becomes a\''b for SQLite and a\\''b for
        /// MySQL; null becomes an empty string.
        /// </summary>
        private static string SqlValue(string value)
        {
            if (value == null)
                return "";
            string escaped = value.Replace("'", "''");
            if (!GlobalValue.Database.USE_SQLITE_DB)
                escaped = escaped.Replace("\\", "\\\\");
            return escaped;
        }

        /// <summary>
        /// Runs the checks in order before any database write: camera, empty input, file-name
        /// characters, already recording, monthly quota, existing return video, existing packing
        /// video, then the order lookup. Any failed check resets the input box and returns. Only
        /// after all pass does it write packing_record, update the UI and state, and start capture.
        /// </summary>
        private void startRecording(string tracking_number)
        {

            log.Debug(string.Format("송장번호 : {0}",tracking_number));
            bool isUpdate = false;
            // Clears the previous status first, so any status set below belongs to this attempt.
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

                initializeInputTrackingNumber(); return;
            }

            // An empty number returns quietly, with no message and no status.
            if (tracking_number == "")
            {
                initializeInputTrackingNumber(); return;
            }

            // The tracking number becomes the file name {number}.avi under SAVE_PATH, so
            // characters that are invalid in file names are refused here.
            if (tracking_number.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
            {
                log.Error(string.Format("송장번호 형식 오류 : {0}", tracking_number));
                setStatusTextElement(Resources.error_20x20, "송장번호 형식 오류 (" + tracking_number + ")");
                initializeInputTrackingNumber(); return;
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

            // The quota applies only to the remote MySQL setup, where neither SQLite nor the local
            // DB is used. With MAX_PACKING_COUNT 500 and recording_count 500, the difference is 0
            // and recording is refused.
            if (!GlobalValue.Database.USE_SQLITE_DB && !GlobalValue.Database.USE_LOCAL_DB)
            {
                if ((GlobalValue.Recording.MAX_PACKING_COUNT - recording_count) <= 0)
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
           
            // 반품체크
            int return_count_tracking_number = 0;
            // Any row of type '반품' for this customer and number blocks a new packing recording
            // outright, with no prompt.
            string query_return_tracking_number = string.Format("SELECT tracking_number FROM packing_record WHERE customer_id = '{0}' AND tracking_number = '{1}' AND type = '반품'", GlobalValue.Customer.ID, SqlValue(tracking_number));

            if (GlobalValue.Database.USE_SQLITE_DB)
            {
                SQLite objSqlite = new SQLite(GlobalValue.Database.SQLITE_CONNTECTION_STRING);
                return_count_tracking_number = objSqlite.QueryEx(query_return_tracking_number).Rows.Count;

            }
            else
            {
                MySQL objCMD = new MySQL(GlobalValue.Database.DATA_CONNECTION_STRING);
                return_count_tracking_number = objCMD.QueryEx(query_return_tracking_number).Rows.Count;
            }

            if (return_count_tracking_number > 0)
            {
                setStatusTextElement(Resources.error_20x20, string.Format("반품 동영상 있음 ({0})", tracking_number));
                if (GlobalValue.Screen.USE_AUTO_POPUP_CLOSE)
                {
                    messageBoxTimeout(string.Format("해당 송장번호 ({0}) 에 대한 반품 동영상이 존재합니다.", tracking_number), "오류", MessageBoxButtons.OK, RadMessageIcon.Error);
                }
                else
                {
                    RadMessageBox.Show(string.Format("해당 송장번호 ({0}) 에 대한 반품 동영상이 존재합니다.", tracking_number), "오류", MessageBoxButtons.OK, RadMessageIcon.Error);
                }
                initializeInputTrackingNumber();
                return;

            }

            // 이미 촬영되어 있는지 체크 - DB

            int prev_tracking_number = 0;
            // An existing row of type '포장' asks whether to record again. Yes sets isUpdate so the
            // row is reset below instead of a second row being inserted.
            string query_prev_tracking_number = string.Format("SELECT tracking_number FROM packing_record WHERE customer_id = '{0}' AND tracking_number = '{1}' AND type = '포장'", GlobalValue.Customer.ID, SqlValue(tracking_number));
            if (GlobalValue.Database.USE_SQLITE_DB)
            {
                SQLite objSqlite = new SQLite(GlobalValue.Database.SQLITE_CONNTECTION_STRING);
                prev_tracking_number = objSqlite.QueryEx(query_prev_tracking_number).Rows.Count;

            } else
            {
                MySQL objCMD = new MySQL(GlobalValue.Database.DATA_CONNECTION_STRING);
                prev_tracking_number = objCMD.QueryEx(query_prev_tracking_number).Rows.Count;
            }

            if (prev_tracking_number > 0)
            {
                if (RadMessageBox.Show("해당 송장번호에 대한 포장 동영상이 존재합니다. 다시 촬영하시겠습니까?", "", MessageBoxButtons.YesNo, RadMessageIcon.Exclamation) == DialogResult.No)
                {
                    setStatusTextElement(Resources.error_20x20, "포장 동영상 있음 (" + tracking_number + ") ");
                    initializeInputTrackingNumber();
                    return;
                }

                isUpdate = true;
            }

            string order_number = "";
            string customer_name = "";
            string customer_phone = "";
            string carrier_name = "";
            string query_tracking_number = tracking_number;

            // The WMS plugin takes precedence over the order table. Its Customer method gets the
            // scanned number, and its result is used through ToString; an empty string means no
            // order, and the recording is refused.
            if (GlobalValue.WMS.USE && GlobalValue.WMS.ENABLE)
            {
                object obj = wms_type.GetMethod("Customer").Invoke(wms_object, new object[] { tracking_number });
                log.Debug(string.Format("고객정보:{0}", obj.ToString()));
                if (obj.ToString() != "")
                {

                    customer = JsonConvert.DeserializeObject<Customer>(obj.ToString());
                    order_number = customer.OrderNumber[0];
                    customer_name = customer.Name;
                    customer_phone = customer.Phone;
                    carrier_name = customer.Carrier;
                    // With WMS, the stored number is the scanned one. In the order-table branch
                    // below, it is replaced by the tracking_number column of the matching row.
                    query_tracking_number = tracking_number;
                    customerNameLabel.Text = customer_name;
                }
                else
                {
                    customer = null;
                    statusLabelElement.Image = Resources.error_20x20;
                    setStatusTextElement(Resources.error_20x20, "주문 없음 " + "(" + tracking_number + ")");
                    initializeInputTrackingNumber();
                    return;
                }
            }
            else
            if (GlobalValue.Recording.USE_ORDER_DB && checkOrderToggleSwitch.Value) // 주문정보 DB가 있고 주문연동 스위치가 On 인경우
            {
                // Reuses the same query variable. The Korean aliases are the column names read
                // from the first row below, and only that first row is used when several match.
                query_prev_tracking_number = "SELECT order_number AS `주문번호`,carrier_name AS `택배사`, tracking_number AS '송장번호',product_code AS `상품코드`,product_barcode AS `상품바코드`,product_name AS `상품명`, option_name AS `옵션명`,quantity AS `수량`, customer_name AS `고객명`,customer_phone1 AS `연락처1`,customer_phone2 AS `연락처2`,customer_address AS `배송주소`, delivery_message AS `배송메모`  FROM sales_record";
                query_prev_tracking_number += string.Format(" WHERE customer_id='{0}' AND tracking_number = '{1}'", GlobalValue.Customer.ID, SqlValue(tracking_number));

                DataTable ResultOrder;
                if (GlobalValue.Database.USE_SQLITE_DB)
                {
                    SQLite objSqlite = new SQLite(GlobalValue.Database.SQLITE_CONNTECTION_STRING);
                    ResultOrder = objSqlite.QueryEx(query_prev_tracking_number);
                } else
                {
                    MySQL objCMD = new MySQL(GlobalValue.Database.DATA_CONNECTION_STRING);
                    ResultOrder = objCMD.QueryEx(query_prev_tracking_number);
                }


                if (ResultOrder.Rows.Count > 0)
                {
                    order_number = ResultOrder.Rows[0]["주문번호"].ToString();
                    customer_name = ResultOrder.Rows[0]["고객명"].ToString();
                    customer_phone = ResultOrder.Rows[0]["연락처1"].ToString();
                    carrier_name = ResultOrder.Rows[0]["택배사"].ToString();
                    query_tracking_number = ResultOrder.Rows[0]["송장번호"].ToString();
                    customerNameLabel.Text = customer_name;
                }
                else
                {
                    customer = null;
                    setStatusTextElement(Resources.error_20x20, "주문 없음 (" + tracking_number + ")");
                    if (GlobalValue.Screen.USE_AUTO_POPUP_CLOSE)
                    {
                        messageBoxTimeout(string.Format("해당 주문이 존재하지 않습니다.  (송장번호 : {0})", tracking_number), "오류", MessageBoxButtons.OK, RadMessageIcon.Error);
                    }
                    else
                    {
                        RadMessageBox.Show(string.Format("해당 주문이 존재하지 않습니다.  (송장번호 : {0})", tracking_number), "오류", MessageBoxButtons.OK, RadMessageIcon.Error);
                    }

                    initializeInputTrackingNumber();
                    return;
                }

            }

            // A new number inserts a row with type '포장' and the looked-up order fields. A
            // re-recording instead blanks the file, upload and time columns of the existing rows
            // for this customer and number; return rows were already ruled out above.
            if (!isUpdate)
                query_prev_tracking_number = string.Format("INSERT INTO packing_record (customer_id,user_id,type,carrier_name,tracking_number,order_number,customer_name,customer_phone) VALUES ('{0}','{1}','{2}','{3}','{4}','{5}','{6}','{7}')", GlobalValue.Customer.ID, GlobalValue.Customer.LOGIN_USER, "포장", SqlValue(carrier_name), SqlValue(query_tracking_number), SqlValue(order_number), SqlValue(customer_name), SqlValue(customer_phone));
            else
                query_prev_tracking_number = string.Format("UPDATE packing_record SET file_name = '', file_size = 0, file_duration='',short_path = '', path = '', user_url = '',record_time = NULL, upload_time = NULL, upload_result = '' WHERE customer_id = '{0}' AND tracking_number = '{1}'", GlobalValue.Customer.ID, SqlValue(tracking_number));

            if (GlobalValue.Database.USE_SQLITE_DB)
            {
                SQLite objSqlite = new SQLite(GlobalValue.Database.SQLITE_CONNTECTION_STRING);
                objSqlite.NonQueryEx(query_prev_tracking_number);

            }
            else
            {
                MySQL objCMD = new MySQL(GlobalValue.Database.DATA_CONNECTION_STRING);
                objCMD.NonQueryEx(query_prev_tracking_number);
            }

            // Sound plays only after the database write, so a failed write is heard as silence.
            if (GlobalValue.Setting.VOICE_NOTIFICATION && SPEAKER_ON)
                PlayWav("IxnoRia.Sound.packing_start.wav");

            // The state is set before capture starts: the current number, the label, the cleared
            // input, the button in its "stop" look and the session count. finishRecording and
            // cancelRecording undo these.
            recording_tracking_number = tracking_number;
            setRecordingLabel(tracking_number);
            initializeInputTrackingNumber();
            recordingButton.Text = "촬영종료";
            recordingButton.BackColor = Color.LightCoral;
            recording_count++;
            avi_file_name = string.Format("{0}.avi", tracking_number);
            mp4_file_name = string.Format("{0}.mp4", tracking_number);
            // Capture writes to SAVE_PATH\{number}.avi. An existing file with that name from an
            // earlier attempt is deleted so capture starts with no old file.
            string full_path = string.Format(@"{0}\{1}", GlobalValue.Recording.SAVE_PATH, avi_file_name);
            FileInfo fi = new FileInfo(full_path);

            if (fi.Exists)
            {
                log.Debug("동일한 파일 있음");
                fi.Delete();
            }
            // The auto-stop countdown starts just before capture, so STOP_TIMEOUT measures from
            // the start of this recording.
            if (GlobalValue.Recording.USE_AUTO_STOP)
            {
                log.Debug("레코딩 타이머 시작");
                recording_timer.Start();
            }
            previewCapture.startCapture(tracking_number, full_path);

        }

        /// <summary>
        /// Does nothing but reset the input unless a recording is running. It takes the number as a
        /// parameter because initializeRecordingLabel clears recording_tracking_number before the
        /// database and compressor steps that still need it.
        /// </summary>
        private void finishRecording(string tracking_number)
        {
            if (!camera_success || !previewCapture.isRecording)
            {
                initializeInputTrackingNumber();
                return;
            }

            if (GlobalValue.Recording.USE_AUTO_STOP)
            {
                log.Debug("레코딩 타이머 종료");
                recording_timer.Stop();
            }

            // Capture stops before the row is updated and the file is handed to the compressor, so
            // the .avi is finished when the compressor receives it.
            previewCapture.stopCapture();
            initializeRecordingLabel();
            initializeInputTrackingNumber();
            recordingButton.Text = "촬영시작";
            recordingButton.BackColor = Color.RoyalBlue;
            if (GlobalValue.Setting.VOICE_NOTIFICATION && SPEAKER_ON)
                PlayWav("IxnoRia.Sound.packing_finish.wav");

            bool isWarning = false;
            bool isError = false;

            // The share of the monthly quota used, rounded by Convert.ToInt32. For example, 45 of
            // 50 gives 90 and shows a warning, while 50 of 50 gives 100 and shows an error. Values
            // above 100 are clamped here, unlike in PackingCount.
            int usedSizePercent = Convert.ToInt32((recording_count / ((double)GlobalValue.Recording.MAX_PACKING_COUNT)) * 100);
            if (usedSizePercent >= 90 && usedSizePercent < 100)
            {
                isWarning = true;
            }
            else if (usedSizePercent >= 100)
            {
                usedSizePercent = 100;
                isError = true;
            }

            string usedSizeText = string.Format("{0}% 사용중 ({1}/{2})", usedSizePercent, recording_count, GlobalValue.Recording.MAX_PACKING_COUNT);
            SetUsedCountSize(isWarning, isError, usedSizeText, usedSizePercent);

            setStatusTextElement(Resources.approval_20x20, "동영상 녹화 완료 (" + tracking_number + ")");
            // Finds the latest packing row for this number. The UPDATE then matches on customer
            // and number, so every such row gets the file name, record time and viewer URL.
            string query_prev_tracking_number = string.Format("SELECT * FROM packing_record WHERE customer_id='{0}' AND tracking_number = '{1}' AND type = '포장' ORDER BY seq DESC LIMIT 1", GlobalValue.Customer.ID, SqlValue(tracking_number));

            string qr_code_URL = "";
            if (GlobalValue.VideoServer.USE)
            {
                // Viewer link built from the video server base URL and the scanned number; it is
                // stored in user_url and stays empty when the server is not used.
                qr_code_URL = string.Format("{0}/video?tracking={1}", GlobalValue.VideoServer.URL, tracking_number);
            }

            if (GlobalValue.Database.USE_SQLITE_DB)
            {
                SQLite objSqlite = new SQLite(GlobalValue.Database.SQLITE_CONNTECTION_STRING);
                DataTable ResultMember = objSqlite.QueryEx(query_prev_tracking_number);
                if (ResultMember.Rows.Count > 0)
                {
                    int seq = Convert.ToInt32(ResultMember.Rows[0]["seq"]);
                    // SQLite stamps local time with datetime('now','localtime'), and MySQL uses
                    // NOW(). PackingCount counts rows by this column, so only finished recordings
                    // count toward the month.
                    query_prev_tracking_number = "UPDATE packing_record SET file_name = '" + SqlValue(mp4_file_name) + "',record_time = datetime('now','localtime'),user_url= '" + SqlValue(qr_code_URL) + "' WHERE customer_id = '" + GlobalValue.Customer.ID + "' AND tracking_number = '" + SqlValue(tracking_number) + "'";
                    objSqlite.NonQueryEx(query_prev_tracking_number);
                }
            }
            else
            {
                MySQL objCMD = new MySQL(GlobalValue.Database.DATA_CONNECTION_STRING);
                DataTable ResultMember = objCMD.QueryEx(query_prev_tracking_number);
                if (ResultMember.Rows.Count > 0)
                {
                    int seq = Convert.ToInt32(ResultMember.Rows[0]["seq"]);
                    query_prev_tracking_number = "UPDATE packing_record SET file_name = '" + SqlValue(mp4_file_name) + "', record_time = NOW(),user_url= '" + SqlValue(qr_code_URL) + "' WHERE customer_id = '" + GlobalValue.Customer.ID + "' AND tracking_number = '" + SqlValue(tracking_number) + "'";
                    objCMD.NonQueryEx(query_prev_tracking_number);
                }

            }

            // Reports back to the WMS plugin only when a WMS customer was found for this
            // recording. The plugin's Update method gets the indented JSON of that customer
            // object.
            if (GlobalValue.WMS.USE && GlobalValue.WMS.ENABLE && customer != null)
            {

                MethodInfo wms_methodInfo = wms_type.GetMethod("Update");
                if (wms_methodInfo == null)
                {
                    log.Error("wms_type.GetMethod(\"Update\") 은 Null입니다.");
                }

                string result = JsonConvert.SerializeObject(customer, Formatting.Indented);
                wms_methodInfo.Invoke(wms_object, new object[] { result });
            }


            // The number is queued for the compressor last, after the row already names the .mp4
            // file.
            compressor.Add(tracking_number);

            initializeRecordingLabel();
            initializeInputTrackingNumber();
        }

        /// <summary>
        /// Plays an embedded resource named by its manifest path, for example
        /// "IxnoRia.Sound.packing_start.wav". SoundPlayer.Play returns at once, and any previous
        /// player is stopped and disposed first, so a new sound cuts off the old one.
        /// </summary>
        private void PlayWav(string soundResource)
        {
            log.Debug(string.Format("PlayWav : {0}", soundResource));
            Stream sound = assembly.GetManifestResourceStream(soundResource);
            if (soundPlayer != null)
            {
                soundPlayer.Stop();
                soundPlayer.Dispose();
                soundPlayer = null;
            }

            soundPlayer = new SoundPlayer(sound);
            soundPlayer.Play();
        }

        /// <summary>
        /// Stops a running recording without keeping anything: it deletes the '포장' rows for the
        /// number and the .avi file. The status, query and file path all use
        /// recording_tracking_number, so initializeRecordingLabel, which clears it, has to come
        /// last.
        /// </summary>
        private void cancelRecording()
        {
            if (!camera_success || !previewCapture.isRecording)
            {
                initializeInputTrackingNumber(); return;
            }

            if (GlobalValue.Recording.USE_AUTO_STOP)
            {
                log.Debug("레코딩 타이머 종료");
                recording_timer.Stop();
            }

            previewCapture.stopCapture();
            recordingButton.Text = "촬영시작";
            recordingButton.BackColor = Color.RoyalBlue;
            if (GlobalValue.Setting.VOICE_NOTIFICATION && SPEAKER_ON)
                PlayWav("IxnoRia.Sound.packing_cancel.wav");

            setStatusTextElement(null, string.Format("동영상 녹화 취소 ({0})", recording_tracking_number));
            string sql = string.Format("SELECT * FROM packing_record WHERE customer_id='{0}' AND tracking_number = '{1}' AND type = '포장' ORDER BY seq DESC LIMIT 1", GlobalValue.Customer.ID, SqlValue(recording_tracking_number));

            if (GlobalValue.Database.USE_SQLITE_DB)
            {
                SQLite objSqlite = new SQLite(GlobalValue.Database.SQLITE_CONNTECTION_STRING);
                DataTable ResultMember = objSqlite.QueryEx(sql);
                if (ResultMember.Rows.Count > 0)
                {
                    sql = string.Format("DELETE FROM packing_record WHERE customer_id = '{0}' AND tracking_number = '{1}' AND type = '포장'", GlobalValue.Customer.ID, SqlValue(recording_tracking_number));
                    objSqlite.NonQueryEx(sql);
                }
            }
            else
            {
                MySQL objCMD = new MySQL(GlobalValue.Database.DATA_CONNECTION_STRING);
                DataTable ResultMember = objCMD.QueryEx(sql);
                if (ResultMember.Rows.Count > 0)
                {
                    sql = string.Format("DELETE FROM packing_record WHERE customer_id = '{0}' AND tracking_number = '{1}' AND type = '포장'", GlobalValue.Customer.ID, SqlValue(recording_tracking_number));
                    objCMD.NonQueryEx(sql);
                }

            }

            // The same SAVE_PATH\{number}.avi path startRecording built for capture.
            string path = string.Format(@"{0}\{1}.avi", GlobalValue.Recording.SAVE_PATH, recording_tracking_number);
            if (File.Exists(path))
            {
                File.Delete(path);
            }
            initializeRecordingLabel();
            initializeInputTrackingNumber();

        }

        /// <summary>
        /// Loads this month's recording count and refreshes the usage indicators. The current time
        /// is read from the server through a MySQL object built with no arguments, even in SQLite
        /// mode, so the month boundaries follow database time rather than the PC clock.
        /// </summary>
        private void PackingCount()
        {

            MySQL objCMD = new MySQL();
            log.Debug(string.Format("최대 촬영 가능 수 : {0}", GlobalValue.Recording.MAX_PACKING_COUNT));

            string sql = "SELECT NOW()";
            DateTime nowDateTime = Convert.ToDateTime(objCMD.Query(sql).Rows[0]["NOW()"]);

            log.Debug(string.Format("현재 시간 : {0}", nowDateTime.ToString("yyyy-MM-dd HH:mm:ss")));
            // The range covers the whole current month. For February of a leap year,
            // DateTime.DaysInMonth makes the end day 29 at 23:59:59.
            string startDate = string.Format("{0}-{1:D2}-01 00:00:00", nowDateTime.Year, nowDateTime.Month);
            string endDate = string.Format("{0}-{1:D2}-{2} 23:59:59", nowDateTime.Year, nowDateTime.Month, DateTime.DaysInMonth(nowDateTime.Year, nowDateTime.Month));

            // Counts every row for the customer, whatever its type, whose record_time falls in the
            // month. Rows with a NULL record_time, such as started but unfinished recordings, fail
            // BETWEEN and are not counted.
            sql = string.Format("SELECT COUNT(seq) FROM packing_record WHERE customer_id = '{0}'", GlobalValue.Customer.ID);

            if (GlobalValue.Database.USE_SQLITE_DB)
            {
                sql += string.Format(" AND record_time between datetime('{0}') and datetime('{1}')", startDate, endDate);
                SQLite objSqlite = new SQLite(GlobalValue.Database.SQLITE_CONNTECTION_STRING);
                recording_count = Convert.ToInt32(objSqlite.QueryEx(sql).Rows[0]["COUNT(seq)"]);
            }
            else
            {
                sql += string.Format(" AND record_time between date_format('{0}','%Y-%m-%d %H:%i:%s') and date_format('{1}','%Y-%m-%d  %H:%i:%s')", startDate, endDate);
                MySQL objCMD2 = new MySQL(GlobalValue.Database.DATA_CONNECTION_STRING);
                recording_count = Convert.ToInt32(objCMD2.QueryEx(sql).Rows[0]["COUNT(seq)"]);
            }

            log.Debug(string.Format("촬영 수 : {0}", recording_count));

            bool isWarning = false;
            bool isError = false;
            // Same percentage as finishRecording but not clamped, so 110% of the quota shows as
            // 110 in the text.
            int usedSizePercent = Convert.ToInt32((recording_count / ((double)GlobalValue.Recording.MAX_PACKING_COUNT)) * 100);
            log.Debug(string.Format("촬영 % : {0}", usedSizePercent));


            if (usedSizePercent >= 90 && usedSizePercent < 100)
            {
                isWarning = true;
            }
            else if (usedSizePercent >= 100)
            {
                isError = true;
            }

            string usedSizeText = string.Format("{0}% 사용중 ({1}/{2})", usedSizePercent, recording_count, GlobalValue.Recording.MAX_PACKING_COUNT);
            SetUsedCountSize(isWarning, isError, usedSizeText, usedSizePercent);

        }

        /// <summary>
        /// Lets outside code see whether a capture is in progress.
        /// </summary>
        public bool IsRecording()
        {
            return previewCapture.isRecording;
        }

        delegate void InputTrackingNumberCallBack(string barcode);
        /// <summary>
        /// Entry point for barcodes that may start a recording; it marshals to the UI thread with a
        /// synchronous Invoke. CR and LF are stripped first. The value ending 0004 replays an Enter
        /// key press to trigger the browser lookup, and the other fixed values are ignored. While
        /// recording, every input is ignored, because stopping goes through InputBarcode.
        /// </summary>
        public void InputTrackingNumber(string barcode)
        {

            log.Debug(string.Format("바코드 이벤트 : {0}", barcode));
            if (trackingNumberTextBox.InvokeRequired)
            {
                InputTrackingNumberCallBack d = new InputTrackingNumberCallBack(InputTrackingNumber);
                this.Invoke(d, new object[] { barcode });
            }
            else
            {
                string text = barcode.Replace("\r", "").Replace("\n", "");
                trackingNumberTextBox.Text = text;
                if (!previewCapture.isRecording)
                {
                    if (text == "2016090600004")
                    {
                        trackingNumberTextBox_KeyPress(trackingNumberTextBox, new KeyPressEventArgs('\r'));
                    }
                    else if (text != "2016090600005" && text != "2016090600006"
                        && text != "2016090600001" && text != "2016090600002")
                    {
                        startRecording(text);
                    }
                    else
                    {
                        log.Debug("바코드 입력 무시(촬영중아님) : " + text);
                        initializeInputTrackingNumber();
                    }
                }
                else
                {
                    log.Debug("바코드 입력 무시(촬영중) : " + text);
                    initializeInputTrackingNumber();
                }
            }
        }



        delegate void InputBarcodeCallBack(string barcode);
        /// <summary>
        /// Entry point for barcodes that control a recording in progress. The fixed value ending
        /// 0005 or a rescan of the current number finishes it, and the value ending 0006 cancels
        /// it. Anything else, and any input while not recording, is logged and dropped.
        /// </summary>
        public void InputBarcode(string barcode)
        {

            log.Debug(string.Format("바코드이벤트:{0}", barcode));
            if (trackingNumberTextBox.InvokeRequired)
            {
                InputBarcodeCallBack d = new InputBarcodeCallBack(InputBarcode);
                this.Invoke(d, new object[] { barcode });
            }
            else
            {
                string text = barcode.Replace("\r", "").Replace("\n", "");
                trackingNumberTextBox.Text = text;
                if (previewCapture.isRecording)
                {
                    if (text == "2016090600005" || text == recording_tracking_number) // 촬영중인 운송장 번호 재스캔시 촬영반복 중지
                    {
                        finishRecording(recording_tracking_number);
                    }
                    else if (text == "2016090600006")
                    {
                        cancelRecording();
                    }
                    else
                    {
                        log.Debug("바코드 입력 무시(촬영중) : " + text);
                        initializeInputTrackingNumber();
                    }
                }
                else
                {
                    log.Debug("바코드 입력 무시(촬영중아님) : " + text);
                    initializeInputTrackingNumber();
                }
            }
        }


        /// <summary>
        /// Sets the current number and shows it with a dot marker while recording.
        /// </summary>
        private void setRecordingLabel(string tracking_number)
        {
            recording_tracking_number = tracking_number;
            recordingLabel.Text = "● " + tracking_number;
            recordingLabel.Visible = true;

        }

        /// <summary>
        /// Clears the current number and the customer name along with the label. After this,
        /// recording_tracking_number is empty until the next start.
        /// </summary>
        private void initializeRecordingLabel()
        {
            recording_tracking_number = "";
            customerNameLabel.Text = "";
            recordingLabel.Text = "";
            recordingLabel.Visible = false;

        }

        /// <summary>
        /// Empties the box and puts focus back so the next scanned or typed number lands in it.
        /// </summary>
        private void initializeInputTrackingNumber()
        {
            trackingNumberTextBox.Text = "";
            trackingNumberTextBox.Focus();
        }

        private void setStatusTextElement(Image image, string statusText)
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
        /// Sets the label directly without marshaling, unlike setStatusTextElement.
        /// </summary>
        private void removeStatusTextElement()
        {
            statusLabelElement.Image = null;
            statusLabelElement.Text = "";

        }

        /// <summary>
        /// Enter in the box follows the same rules as the two barcode entry points combined. While
        /// not recording, an empty box goes to startRecording, which returns quietly; the button,
        /// by contrast, treats an empty box as a request to read the browser page.
        /// </summary>
        private void trackingNumberTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {

                if (previewCapture.isRecording)
                {
                    if (trackingNumberTextBox.Text == "2016090600005" || trackingNumberTextBox.Text == recording_tracking_number) // 촬영중인 운송장 번호 재스캔시 촬영반복 중지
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
                else
                {
                    #region >>>>>> TEST BARCODE
                    if (trackingNumberTextBox.Text == "2016090600004")
                    {
                        // Same blocking DevTools lookup as the button. A failure shows the message
                        // from GetEdgeWebElement, which can be the text of an exception.
                        var result = Task.Run<TaskResult>(() => GetEdgeWebElement(GlobalValue.EdgeBrowser.URL, GlobalValue.EdgeBrowser.XPATH, GlobalValue.EdgeBrowser.NODE, GlobalValue.EdgeBrowser.ATTRIBUTE)).Result;
                        if (result.IsSuccess)
                        {
                            startRecording(result.Message);
                        }
                        else
                        {
                            RadMessageBox.Show(result.Message, "포장동영상촬영", MessageBoxButtons.OK, RadMessageIcon.Error);
                        }

                    }

                    else if (trackingNumberTextBox.Text != "2016090600005" && trackingNumberTextBox.Text != "2016090600006"
                      && trackingNumberTextBox.Text != "2016090600001" && trackingNumberTextBox.Text != "2016090600002")
                    {

                        startRecording(trackingNumberTextBox.Text);
                    }
                    #endregion >>>>>> TEST BARCODE
                    else
                    {
                        log.Debug("바코드 입력 무시(촬영중아님) : " + trackingNumberTextBox.Text);
                        initializeInputTrackingNumber();
                    }
                }
            }
        }

        delegate void SetUsedStorageSizeCallBack(bool warning, bool error, string text, int usedSizePercent);

        /// <summary>
        /// Usage indicators exist only for the remote MySQL setup, so it returns at once for SQLite
        /// or the local DB. Each of the warning and error elements is shown or collapsed from its
        /// own flag, so both are collapsed when usage is below 90%.
        /// </summary>
        private void SetUsedCountSize(bool warning, bool error, string text, int usedSizePercent)
        {
            if (GlobalValue.Database.USE_SQLITE_DB || GlobalValue.Database.USE_LOCAL_DB)
                return;

            if (radStatusStrip1.InvokeRequired)
            {
                SetUsedStorageSizeCallBack d = new SetUsedStorageSizeCallBack(SetUsedCountSize);
                this.Invoke(d, new object[] { warning, error, text });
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
        /// Shows a modal RadMessageBox that closes itself. A one-second timer is started before
        /// Show, and a WinForms timer ticks on the UI thread while the modal loop runs. The timer
        /// is stopped and disposed once Show returns, whether the user or the countdown closed the
        /// box.
        /// </summary>
        private DialogResult messageBoxTimeout(string message, string title, MessageBoxButtons messageBoxButtons, RadMessageIcon radMessageIcon)
        {
            messagebox_timer = new System.Windows.Forms.Timer();
            messagebox_count = 0;
            messagebox_timer.Interval = messagebox_internal;
            messagebox_timer.Tick += messageboxTimer_tick;
            messagebox_timer.Start();

            DialogResult dr = RadMessageBox.Show(message, title, messageBoxButtons, radMessageIcon);
            log.Debug("messageBoxTimeout-End");
            messagebox_timer.Stop();
            messagebox_timer.Dispose();
            return dr;
        }

        /// <summary>
        /// The first tick saves the caption of the box's button named "radButton1", and each tick
        /// rewrites it with the seconds left. With AUTO_POPUP_CLOSE_TIME 5 and caption C, the
        /// button shows "C (4)" down to "C (0)", and on the fifth tick the box closes with
        /// DialogResult.OK.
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
        /// Keeps the video rendering matched to the panel size.
        /// </summary>
        private void viewPanel_SizeChanged(object sender, EventArgs e)
        {
            previewCapture.UpdateVideo(viewPanel);
        }

        /// <summary>
        /// Refuses to switch the order-check toggle during a recording, because startRecording
        /// reads it only at the start. The input box is reset either way.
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


        /// <summary>
        /// Opens the help page by passing its address to Process.Start.
        /// </summary>
        private void helpLabelElement_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("https://community.example/help/78");
        }

        /// <summary>
        /// Checks that Edge answers on its remote-debugging port by fetching the list of open
        /// targets. Any exception, such as a refused connection or unparsable JSON, becomes a
        /// failure with a restart instruction, and the number of pages is only logged.
        /// </summary>
        private async Task<TaskResult> InitializeEdgeBrowser()
        {
            TaskResult result = new TaskResult();
            setStatusTextElement(Resources.edge_20x20,"Edge Browser 확인중...");
            try
            {
                HttpClient client = new HttpClient();
                string response = await client.GetStringAsync("http://localhost:9222/json");
                JArray pages = JArray.Parse(response);
                log.Debug(string.Format("EDGE 브라우져 : 연결성공 ({0})", pages.Count));
                result.IsSuccess = true;
                setStatusTextElement(Resources.edge_20x20, "Edge Browser 준비완료");

            } catch
            {
                log.Error("EDGE 브라우져 : 연결실패"); result.IsSuccess = false;
                result.Message = "Edge Browser가 실행되지 않았거나 오류가 발생하였습니다.\nEdge Browser를 종료하고 IxnoRiaEdge.exe 로 다시 실행시켜 주세요";
            }

            return result;
        }

        /// <summary>
        /// Reads a tracking number from an open Edge page. It picks the first target whose URL
        /// starts with url and opens that page's debugger WebSocket. Runtime.evaluate then returns
        /// the outerHTML of the first node matching xpath, and HtmlAgilityPack applies node to that
        /// fragment. The result is the attribute value when attribute is non-empty, otherwise the
        /// element's inner text.
        /// </summary>
        private async Task<TaskResult> GetEdgeWebElement(string url, string xpath, string node, string attribute)
        {

            log.Debug("URL : " + url);
            log.Debug("XPATH : " + xpath);

            TaskResult tresult = new TaskResult();
            try
            {

                HttpClient client = new HttpClient();
                string response = await client.GetStringAsync("http://localhost:9222/json");
                JArray pages = JArray.Parse(response);

                string wsUrl = null;
                string pageId = null;
                bool isExist = false;

                foreach (JToken page in pages)
                {
                    // Prefix match; the first page in the list wins when several tabs share the
                    // prefix.
                    if (page["url"].ToString().StartsWith(url))
                    {
                        // wsUrl and pageId come from the DevTools target entry; pageId is only
                        // logged.
                        wsUrl = page["webSocketDebuggerUrl"]?.ToString();
                        pageId = page["id"]?.ToString();
                        isExist = true;
                        break;
                    }
                }

                if (!isExist)
                {
                    log.Debug("URL 존재하지 않음");
                    tresult.IsSuccess = false;
                    tresult.Message = "해당 페이지가 Edge Browser가 열려 있지 않습니다.\n(" + url + ")";
                    return tresult;
                }
                log.Debug("WS URL : " + wsUrl);
                log.Debug("PAGE ID : " + pageId);

                // The socket belongs to the matched page, so the script below runs in that page's
                // document.
                ClientWebSocket ws = new ClientWebSocket();
                await ws.ConnectAsync(new Uri(wsUrl), CancellationToken.None);

                // Runtime.evaluate 호출

                string script = @"
                    (function(){
                        var result = document.evaluate(""" + xpath + @""", document, null, XPathResult.FIRST_ORDERED_NODE_TYPE, null);
                        var elem = result.singleNodeValue;
                        return elem ? elem.outerHTML : null;
                    })()
                ";

                // Runtime.evaluate with returnByValue returns the string itself under
                // result.result.value. The id 1 is the request id the DevTools Protocol echoes
                // back in its reply.
                var request = new
                {
                    id = 1,
                    method = "Runtime.evaluate",
                    @params = new
                    {
                        expression = script,
                        returnByValue = true
                    }
                };

                string json = JsonConvert.SerializeObject(request);
                await ws.SendAsync(new ArraySegment<byte>(Encoding.UTF8.GetBytes(json)), WebSocketMessageType.Text, true, CancellationToken.None);

                // Only one receive of up to 8192 bytes is read, so the whole reply, outerHTML
                // included, must fit in one message of that size. A longer reply is cut off, fails
                // JObject.Parse, and ends in the catch with the exception text as Message.
                byte[] buffer = new byte[8192];
                WebSocketReceiveResult result = await ws.ReceiveAsync(new ArraySegment<byte>(buffer), CancellationToken.None);
                string jsonResponse = Encoding.UTF8.GetString(buffer, 0, result.Count);
                log.Debug("RESPONSE : " + jsonResponse);
                // Null or empty when the script found no element and returned null, or when the
                // reply carries an error instead of a result.
                string htmlContent = JObject.Parse(jsonResponse)["result"]?["result"]?["value"]?.ToString();

                if (string.IsNullOrEmpty(htmlContent))
                {
                    tresult.Message = "엘리먼트 오류가 발생하였습니다.";
                    log.Debug("엘리먼트 오류가 발생하였습니다.");
                    return tresult;
                }

                log.Debug("HTML : " + htmlContent);
                // HTML 파싱
                HtmlAgilityPack.HtmlDocument htmlDoc = new HtmlAgilityPack.HtmlDocument();
                htmlDoc.LoadHtml(htmlContent);
                // node is an HtmlAgilityPack XPath run against the fragment alone. For example, if
                // xpath picks a div holding a span with data-no="123", then node "//span" and
                // attribute "data-no" return "123".
                HtmlAgilityPack.HtmlNode elementNode = htmlDoc.DocumentNode.SelectSingleNode(node);
                if (elementNode != null)
                {
                    // A non-empty attribute name is required to exist on the node; an empty one
                    // falls back to the inner text, which must not be blank.
                    if (attribute != "")
                    {
                        if (elementNode.Attributes.Contains(attribute))
                        {
                            tresult.IsSuccess = true;
                            tresult.Message = elementNode.GetAttributeValue(attribute, "");
                            log.Debug("성공 : " + attribute + " : " + elementNode.GetAttributeValue(attribute, ""));
                            return tresult;
                        }
                        else
                        {
                            tresult.Message = "어트리뷰트 오류가 발생하였습니다.";
                            log.Debug("어트리뷰트 오류가 발생하였습니다.");
                            return tresult;
                        }
                    }
                    else if (!string.IsNullOrWhiteSpace(elementNode.InnerText))
                    {
                        tresult.IsSuccess = true;
                        tresult.Message = elementNode.InnerText;
                        log.Debug(attribute + " : " + elementNode.InnerText);
                        return tresult;
                    }
                    else
                    {
                        tresult.Message = "이너텍스트 오류가 발생하였습니다.";
                        log.Debug("이너텍스트 오류가 발생하였습니다.");
                        return tresult;
                    }

                }
                else
                {
                    tresult.Message = "노드 오류가 발생하였습니다.";
                    log.Debug("노드 오류가 발생하였습니다.");
                    return tresult;
                }
            }
            catch (Exception ex)
            {
                // Any failure from HTTP, the socket, JSON or parsing ends here. IsSuccess stays
                // false and the full exception text becomes the message shown to the user.
                tresult.Message = ex.ToString();
            }

            return tresult;
        }
    }
}
