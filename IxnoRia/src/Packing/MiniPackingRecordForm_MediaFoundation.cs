/*
 * Records packing videos from a Media Foundation camera, keyed by shipment tracking number, and
 * keeps a packing_record row in step with each video file. Load picks the configured video device,
 * exact video format and audio device, and starts the live preview only when all three are found;
 * Shown closes the form if that failed or if the WMS plug-in cannot be loaded. A scanned or typed
 * number goes through startRecording's checks (quota, return video, existing packing video, order
 * lookup) before a row is written and recording starts. A second scan of the same number, a fixed
 * finish code or the record button ends it through finishRecording; a fixed cancel code or the
 * cancel button deletes the row and file through cancelRecording. The fields
 * recording_tracking_number, mp4_file_name, recording_count and customer carry state from the
 * start call to the finish or cancel call.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Drawing;
using System.Reflection;
using System;
using System.Collections.ObjectModel;
using System.Data;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using Telerik.Windows.MediaFoundation;
using System.Collections.Generic;
using log4net.Plugin;
using IxnoRia.TelbeMex;

namespace IxnoRia.Packing
{
    /// <summary>
	/// Description : Telerik.WinControls.UI.RadWebCam MediaFoundation 포장동영상 촬영
	/// </summary>
    public partial class MiniPackingRecordForm_MediaFoundation : RadForm
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Set in Load only when the video device, the exact format and the audio device all
        /// matched. While it is false, startRecording shows an error, finish and cancel do nothing,
        /// and Shown closes the form.
        /// </summary>
        private bool camera_success = false;
        private bool camera_success_video = false;
        private bool camera_success_audio = false;
        private bool camera_success_resolution = false;
        /// <summary>
        /// Set in startRecording to "&lt;tracking number&gt;.mp4". finishRecording writes it into
        /// packing_record.file_name.
        /// </summary>
        private string mp4_file_name = "";
        /// <summary>
        /// Counts this customer's rows whose record_time falls in the current month. PackingCount
        /// loads it and each started recording adds one. The quota check and the usage percentage
        /// both divide or subtract it against MAX_PACKING_COUNT.
        /// </summary>
        private int recording_count = 0;
        /// <summary>
        /// Holds the number of the recording in progress and is empty when idle. cancelRecording
        /// reads it for both its DELETE and its file path, so it is cleared only at the end of that
        /// method.
        /// </summary>
        private string recording_tracking_number = "";
        /// <summary>
        /// Only one player is kept. PlayWav stops and disposes the old one before making the next.
        /// </summary>
        private System.Media.SoundPlayer soundPlayer;
        /// <summary>
        /// The executing assembly, used to open the embedded wav resources.
        /// </summary>
        private Assembly assembly = null;
        /// <summary>
        /// Read together with VOICE_NOTIFICATION before each of the start, finish and cancel
        /// sounds.
        /// </summary>
        private bool SPEAKER_ON = true;
        /// <summary>
        /// InitializeWMS fills these three fields: the plug-in assembly, its "{CODE}.WMS" type and
        /// one instance of that type. startRecording calls the Customer method through reflection
        /// and finishRecording calls Update.
        /// </summary>
        Assembly wms_assembly = null;
        Type wms_type = null;
        Object wms_object = null;
        /// <summary>
        /// Full path of the plug-in DLL: the startup folder plus the configured WMS code plus
        /// ".dll".
        /// </summary>
        string wms_dll_file = "";
        /// <summary>
        /// The order returned by the plug-in for the current recording. It is null when no WMS
        /// lookup succeeded, and then finishRecording does not call Update.
        /// </summary>
        private Customer customer = null;
        /// <summary>
        /// A new timer is created for each auto-closing message and disposed when that message
        /// returns.
        /// </summary>
        private System.Windows.Forms.Timer messagebox_timer;
        /// <summary>
        /// Ticks elapsed for the current message. It is reset to 0 for each message so that the
        /// first tick saves the button's original caption.
        /// </summary>
        private int messagebox_count = 0;
        /// <summary>
        /// Timer interval in milliseconds. With 1000, each tick is one second of the countdown.
        /// </summary>
        private int messagebox_internal = 1000;
        /// <summary>
        /// Original caption of the message box button, saved before the countdown suffix is added.
        /// </summary>
        private string messagebox_button_text = "";

        /// <summary>
        /// Matches the JSON returned by the plug-in's Customer method, which Newtonsoft fills by
        /// property name. finishRecording serializes the same object back to JSON for Update.
        /// </summary>
        public class Customer
        {
            /// <summary>
            /// startRecording reads element 0 as the order number, so the plug-in must return at
            /// least one entry.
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
        }

        /// <summary>
        /// 포장동영상 촬영 폼
        /// </summary>
        public MiniPackingRecordForm_MediaFoundation()
        {
            // Has to run first because each later step touches the designer-created controls.
            InitializeComponent();
            // Sets the title bar colours and the order toggle, and clears the placeholder label
            // texts.
            InitializeCustomComponent();
            // Only hides radWebCam's own controls and turns off AutoStart. The device is opened
            // later, in Load.
            InitializeCamera();
            // Runs database queries while the form is being constructed, so the monthly count and
            // the usage icons are ready before the first scan. A database failure here surfaces
            // from the constructor.
            PackingCount();
        }

        /// <summary>
        /// 폼 스타일 조정(Custom)
        /// </summary>
        private void InitializeCustomComponent()
        {
            // A solid, single-colour fill makes the title bar use the shared child-form colour
            // instead of a gradient.
            this.FormElement.TitleBar.FillPrimitive.GradientStyle = Telerik.WinControls.GradientStyles.Solid;
            this.FormElement.TitleBar.FillPrimitive.BackColor = GlobalValues.FormSetting.ChildFormColor;
            this.FormElement.TitleBar.FillPrimitive.NumberOfColors = 1;
            this.FormElement.Border.ForeColor = GlobalValues.FormSetting.ChildFormBorderColor;

            this.assembly = Assembly.GetExecutingAssembly();

            // Order checking is offered only when an order database is in use or the WMS plug-in
            // is both used and enabled. Without either, the toggle keeps its designer value of
            // false. The order-database lookup in startRecording needs the toggle on; the WMS
            // lookup runs whatever its state.
            if (GlobalValues.GlobalValue.Recording.USE_ORDER_DB || (GlobalValues.GlobalValue.WMS.USE && GlobalValues.GlobalValue.WMS.ENABLE))
            {
                this.checkOrderToggleSwitch.ReadOnly = false;
                this.checkOrderToggleSwitch.ToggleStateMode = ToggleStateMode.Drag;
                this.checkOrderToggleSwitch.Value = true;
            }

            // Clears the designer's placeholder texts, such as "12345" on the recording label.
            this.recordingLabel.Text = "";
            this.customerNameLabel.Text = "";
            this.statusLabelElement.Text = "";
        }

        #region FORM_EVENTS

        /// <summary>
        /// Load Event 발생
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MiniPackingRecordForm_DirectShow_Load(object sender, EventArgs e)
        {
            //Now currently used camera component
            ReadOnlyCollection<MediaFoundationDeviceInfo> videoCaptureDevices = RadWebCam.GetVideoCaptureDevices();
            // -1 means no device was found. It is used as an index only after camera_success_video
            // proves a match.
            int video_device_index = -1;

            // Matches on exact FriendlyName equality with the configured VIDEO name, and the first
            // match wins.
            for (var i = 0; i < videoCaptureDevices.Count; i++)
            {
                if (videoCaptureDevices[i].FriendlyName == GlobalValues.GlobalValue.Recording.VIDEO)
                {
                    video_device_index = i;
                    log.Debug(string.Format("카메라 초기화 (비디오) : 성공({0})", GlobalValues.GlobalValue.Recording.VIDEO));
                    camera_success_video = true;
                    break;
                }
            }

            // Without the video device, the format and audio checks are skipped and camera_success
            // stays false. Shown then reports the error and closes the form.
            if (!camera_success_video)
            {
                log.Error(string.Format("카메라 초기화 (비디오) : 오류 ({0})", GlobalValues.GlobalValue.Recording.VIDEO));
                return;
            }

            // Lists only the formats of the chosen device.
            ReadOnlyCollection<MediaFoundationVideoFormatInfo> videoFormats = RadWebCam.GetVideoFormats(videoCaptureDevices[video_device_index], true);

            // Logs each offered format in the same four fields that the match below compares.
            for (var i = 0; i < videoFormats.Count; i++)
            {
                log.Debug(string.Format("{0} {1} {2} {3}", videoFormats[i].SubTypeDisplayName, videoFormats[i].FrameSizeWidth, videoFormats[i].FrameSizeHeight, videoFormats[i].FrameRate));
            }

            int resolution_index = -1;
            // Text used only in the log lines, built from the configured format.
            string resolution_text = string.Format("{0} : {1} X {2} [{3} FPS]", GlobalValues.GlobalValue.Recording.TYPE, GlobalValues.GlobalValue.Recording.WIDTH, GlobalValues.GlobalValue.Recording.HEIGHT, GlobalValues.GlobalValue.Recording.FPS);

            for (var i = 0; i < videoFormats.Count; i++)
            {
                // All four fields must equal the configured values exactly. For example, a device
                // offering only 30 FPS never matches a setting of 25, and camera_success stays
                // false.
                if (videoFormats[i].SubTypeDisplayName == GlobalValues.GlobalValue.Recording.TYPE
                    && videoFormats[i].FrameSizeWidth == GlobalValues.GlobalValue.Recording.WIDTH
                    && videoFormats[i].FrameSizeHeight == GlobalValues.GlobalValue.Recording.HEIGHT
                    && videoFormats[i].FrameRate == GlobalValues.GlobalValue.Recording.FPS)
                {
                    resolution_index = i;
                    log.Debug(string.Format("카메라 초기화 (해상도) : 성공({0})", resolution_text));
                    cameraLabel.Text = string.Format("MF : {0}", videoCaptureDevices[video_device_index].FriendlyName);
                    resolutionLabel.Text = string.Format("{0} : {1} X {2} [{3}FPS]", videoFormats[resolution_index].SubTypeDisplayName, videoFormats[resolution_index].FrameSizeWidth, videoFormats[resolution_index].FrameSizeHeight, videoFormats[resolution_index].FrameRate);
                    camera_success_resolution = true;
                    break;
                }
            }

            // A missing format is only logged here. The audio check still runs, and the failure
            // blocks recording through camera_success.
            if (!camera_success_resolution)
            {
                log.Error(string.Format("카메라 초기화 (해상도) : 오류({0})", resolution_text));
            }

            // The audio device is matched by name like the video device, but its index is not
            // kept. It only decides camera_success.
            ReadOnlyCollection<MediaFoundationDeviceInfo> audioCaptureDevices = RadWebCam.GetAudioCaptureDevices();

            for (var i = 0; i < audioCaptureDevices.Count; i++)
            {
                if (audioCaptureDevices[i].FriendlyName == GlobalValues.GlobalValue.Recording.AUDIO)
                {
                    log.Debug(string.Format("카메라 초기화 (오디오) : 성공({0})", GlobalValues.GlobalValue.Recording.AUDIO));
                    camera_success_audio = true;
                    break;
                }
            }

            if (!camera_success_audio)
            {
                log.Error(string.Format("카메라 초기화 (오디오) : 오류({0})", GlobalValues.GlobalValue.Recording.AUDIO));
            }

            // All three checks must pass before the camera is opened.
            if (camera_success_audio && camera_success_resolution && camera_success_video)
            {
                this.camera_success = true;
            }

            if (this.camera_success)
            {
                // Both indices are valid here because camera_success implies that both searches
                // above set them.
                this.radWebCam.Initialize(videoCaptureDevices[video_device_index], videoFormats[resolution_index], null);
                // Starts the live preview, which does not start on its own because
                // InitializeCamera turned AutoStart off. Recording begins later, in
                // startRecording.
                this.radWebCam.Start();
            }
        }

        /// <summary>
        /// Shown Event 발생
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MiniPackingRecordForm_DirectShow_Shown(object sender, EventArgs e)
        {
            // Reports the configured video name and closes the form when Load could not open the
            // camera.
            if (!this.camera_success)
            {
                RadMessageBox.Show(string.Format("카메라가 연결되지 않았거나 설정에 문제가 있습니다.\n({0})", GlobalValues.GlobalValue.Recording.VIDEO), "카메라 오류",
                MessageBoxButtons.OK, RadMessageIcon.Error);
                this.Close();
            }

            // The plug-in is loaded only when WMS is both used and enabled, the same condition
            // startRecording uses before calling it.
            if (GlobalValues.GlobalValue.WMS.USE && GlobalValues.GlobalValue.WMS.ENABLE)
            {
                if (!this.InitializeWMS())
                {
                    RadMessageBox.Show("WMS 시스템과의 연동에 문제가 있습니다. 고객센터로 문의 바랍니다.", "", MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                    this.Close();
                }
            }

            // Puts the cursor in the tracking-number box so that the first scan lands there.
            this.trackingNumberTextBox.Focus();
        }

        /// <summary>
        /// 폼 종료전에 호출 됨
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MiniPackingRecordForm_DirectShow_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            // Closing during a recording needs confirmation.
            if (this.radWebCam.IsRecording)
            {
                if (RadMessageBox.Show("현재 동영상 촬영중입니다. 종료하시겠습니까?", "촬영중",
                    MessageBoxButtons.YesNo, RadMessageIcon.Question) == DialogResult.Yes)
                {
                    // Yes stops and saves the recording as the finish button would, before the
                    // form closes.
                    this.finishRecording(this.recording_tracking_number);
                }
                else
                {
                    // No keeps the form open and the recording running.
                    e.Cancel = true;
                }
            }
        }
        #endregion

        /// <summary>
        /// 영상처리중 표시
        /// </summary>
        /// <param name="isVisible"></param>
        private void SetComressorEvent(bool isVisible)
        {
            // When called from another thread, Invoke re-enters this method on the UI thread and
            // waits for it to finish.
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
        /// 카메라 UI 제거 (버튼, 설정, 상단화면 제거)
        /// </summary>
        private void InitializeCamera()
        {
            // With AutoStart off, the device opens only after Load has checked device, format and
            // audio.
            this.radWebCam.AutoStart = false;
            // Hiding the built-in record, snapshot and settings buttons leaves this form's own
            // methods as the only way to record.
            this.radWebCam.WebCamElement.ToggleRecordingButton.Visibility = ElementVisibility.Collapsed;
            this.radWebCam.WebCamElement.TakeSnapshotButton.Visibility = ElementVisibility.Collapsed;
            this.radWebCam.WebCamElement.SettingsButton.Visibility = ElementVisibility.Collapsed;
            // A height of 0 removes the control strip above the preview.
            this.radWebCam.ControlPanelHeight = 0;
        }

        /// <summary>
        /// WMS 초기화
        /// </summary>
        private bool InitializeWMS()
        {
            // Stays false until an instance exists. Each early return hands back false, which
            // makes Shown close the form.
            bool success = false;
            // For a code XYZ the path is "<StartupPath>\XYZ.dll".
            this.wms_dll_file = string.Format("{0}\\{1}.dll", Application.StartupPath, GlobalValues.GlobalValue.WMS.CODE);
            log.Info(string.Format("고객 DLL FILE : {0}", this.wms_dll_file));

            //dll파일 체크
            if (!System.IO.File.Exists(this.wms_dll_file))
            {
                log.Error("WMS 연동 DLL 파일이 존재하지 않습니다.");
                return success;
            }

            //Assembly 로드
            this.wms_assembly = Assembly.LoadFile(this.wms_dll_file);
            // Checks the result of loading the file as an assembly.
            if (this.wms_assembly == null)
            {
                log.Error("WMS 연동 DLL 파일 로드 중 오류가 발생하였습니다.");
                return success;
            }

            // Only the first module is searched below, so an assembly with no modules fails here.
            Module[] wms_modules = this.wms_assembly.GetModules();

            if (wms_modules.Length == 0)
            {
                log.Error("WMS 연동 DLL 파일내 Module이 0 개 입니다.");
                return success;
            }

            // The type name is the code plus ".WMS". For code XYZ, the DLL needs a class XYZ.WMS
            // in its first module.
            this.wms_type = wms_modules[0].GetType(string.Format("{0}.WMS", GlobalValues.GlobalValue.WMS.CODE));

            if (this.wms_type == null)
            {
                log.Error("WMS 연동 DLL 파일내 Type 이 Null 입니다.");
                return success;
            }

            // Activator.CreateInstance with only a type needs a parameterless constructor.
            this.wms_object = Activator.CreateInstance(this.wms_type);

            if (this.wms_object == null)
            {
                log.Error("WMS 연동 DLL 파일의 Instance 생성 중 오류가 발생하였습니다.");
            }
            else
            {
                success = true;
            }

            return success;
        }
        #region BUTTON_EVENTS

        /// <summary>
        /// 촬영버튼 클릭
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void recordingButton_Click(object sender, EventArgs e)
        {
            // While recording, the button finishes the recording. While idle, it starts one with
            // the text in the box.
            if (this.radWebCam.IsRecording)
            {
                this.finishRecording(this.recording_tracking_number);
            }
            else
            {
                // While idle, these four fixed codes are not accepted as tracking numbers and the
                // box is cleared instead. The same list appears in InputTrackingNumber and in the
                // KeyPress handler.
                if (this.trackingNumberTextBox.Text == "2016090600005"
                    || this.trackingNumberTextBox.Text == "2016090600006"
                    || this.trackingNumberTextBox.Text == "2016090600001"
                    || this.trackingNumberTextBox.Text == "2016090600002")
                {
                    log.Debug("바코드 입력 무시(촬영중아님) : " + this.trackingNumberTextBox.Text);
                    this.initializeInputTrackingNumber();
                }
                else
                {
                    // All checks, including an empty box, are left to startRecording.
                    this.startRecording(this.trackingNumberTextBox.Text);
                }
            }
        }

        /// <summary>
        /// 취소버튼 클릭
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cancelButton_Click(object sender, EventArgs e)
        {
            // cancelRecording does nothing but clear the box when no recording is running.
            this.cancelRecording();
        }

        #endregion

        #region RECORDING_FUNCIONAL

        /// <summary>
        /// 포장동영상 촬영 시작
        /// </summary>
        /// <param name="tracking_number">송장번호</param>
        private void startRecording(string tracking_number)
        {
            // Checks run in this order: camera, empty input, already recording, monthly quota,
            // return video, packing video, order lookup. Any failure clears the input box and
            // returns before a row is written.
            log.Debug(String.Format("송장번호 : {0}", tracking_number));
            // Decides below between inserting a new row and resetting the existing one.
            bool overwrite = false;

            // Clears the previous status text and icon so that only this attempt's outcome is
            // shown.
            this.removeStatusTextElement();

            if (!this.camera_success)
            {
                // USE_AUTO_POPUP_CLOSE picks messageBoxTimeout, whose dialog closes itself after
                // AUTO_POPUP_CLOSE_TIME seconds, instead of a dialog that waits for the user. The
                // same choice repeats for each error below.
                if (GlobalValues.GlobalValue.Screen.USE_AUTO_POPUP_CLOSE)
                {
                    this.messageBoxTimeout("카메라 오류가 발생하였습니다.", "오류",
                    MessageBoxButtons.OK, RadMessageIcon.Error);
                }
                else
                {
                    RadMessageBox.Show("카메라 오류가 발생하였습니다.", "오류",
                    MessageBoxButtons.OK, RadMessageIcon.Error);
                }
                this.initializeInputTrackingNumber();
                return;
            }

            // An empty number only clears the box, with no message.
            if (tracking_number == "")
            {
                this.initializeInputTrackingNumber();
                return;
            }

            // Guards the record button path; the scan and Enter paths check IsRecording before
            // calling.
            if (this.radWebCam.IsRecording)
            {
                if (GlobalValues.GlobalValue.Screen.USE_AUTO_POPUP_CLOSE)
                {
                    this.messageBoxTimeout("이미 포장 동영상이 촬영중입니다.", "오류",
                    MessageBoxButtons.OK, RadMessageIcon.Error);
                    this.initializeInputTrackingNumber();
                }
                else
                {
                    RadMessageBox.Show("이미 포장 동영상이 촬영중입니다.", "오류",
                    MessageBoxButtons.OK, RadMessageIcon.Error);
                    this.initializeInputTrackingNumber();
                }

                return;
            }

            // The quota applies only when neither SQLite nor the local database is used. With
            // MAX_PACKING_COUNT 100 and recording_count 100, 100 - 100 = 0 blocks the start; at 99
            // it is allowed.
            if (!GlobalValues.GlobalValue.Database.USE_SQLITE_DB
                && !GlobalValues.GlobalValue.Database.USE_LOCAL_DB
                && GlobalValues.GlobalValue.Recording.MAX_PACKING_COUNT - this.recording_count <= 0)
            {
                this.setStatusTextElement(Properties.Resources.error_20x20, string.Format("촬영 가능 횟수 초과 ({0}회)",GlobalValues.GlobalValue.Recording.MAX_PACKING_COUNT));
                if (GlobalValues.GlobalValue.Screen.USE_AUTO_POPUP_CLOSE)
                {
                    this.messageBoxTimeout(string.Format("사용 가능한 포장 촬영 횟수를 모두 사용하였습니다. ({0}회)", GlobalValues.GlobalValue.Recording.MAX_PACKING_COUNT), "오류",
                    MessageBoxButtons.OK, RadMessageIcon.Error);
                }
                else
                {
                    RadMessageBox.Show(string.Format("사용 가능한 포장 촬영 횟수를 모두 사용하였습니다. ({0}회)", GlobalValues.GlobalValue.Recording.MAX_PACKING_COUNT), "오류",
                    MessageBoxButtons.OK, RadMessageIcon.Error);
                }
                
                this.initializeInputTrackingNumber();
                return;
            }

            /********반품 동영상 있는지 확인 ***********/
            int return_item_count = 0;
            // A return video for this number blocks packing. Both values go through EscapeSql
            // because the query is built as text.
            string query = string.Format("SELECT tracking_number FROM packing_record WHERE customer_id = '{0}' AND tracking_number = '{1}' AND type = '반품'",
                EscapeSql(GlobalValues.GlobalValue.Customer.ID), EscapeSql(tracking_number));

            // USE_SQLITE_DB routes each query in this class to SQLite. Otherwise a MySQL
            // connection is built from DATA_CONNECTION_STRING.
            if (GlobalValues.GlobalValue.Database.USE_SQLITE_DB)
            {
                SQLite sqlite = new SQLite(GlobalValues.GlobalValue.Database.SQLITE_CONNTECTION_STRING);
                return_item_count = sqlite.QueryEx(query).Rows.Count;
            }
            else
            {
                MySQL my = new MySQL(GlobalValues.GlobalValue.Database.DATA_CONNECTION_STRING);
                return_item_count = my.QueryEx(query).Rows.Count;
            }

            // Any matching row stops the start, whatever the other columns hold.
            if (return_item_count > 0)
            {
                this.setStatusTextElement(Properties.Resources.error_20x20, "반품 동영상 있음 (" + tracking_number + ")");
                if (GlobalValues.GlobalValue.Screen.USE_AUTO_POPUP_CLOSE)
                {
                    this.messageBoxTimeout("해당 송장번호 (" + tracking_number + ") 에 대한 반품 동영상이 존재합니다.", "오류",
                    MessageBoxButtons.OK, RadMessageIcon.Error);
                }
                else
                {
                    RadMessageBox.Show("해당 송장번호 (" + tracking_number + ") 에 대한 반품 동영상이 존재합니다.", "오류",
                    MessageBoxButtons.OK, RadMessageIcon.Error);
                }
                this.initializeInputTrackingNumber();
                return;
            }

            /********포장 동영상 있는지 확인 ***********/
            int packing_count = 0;
            // Looks for an earlier packing video for the same customer and number.
            query = string.Format("SELECT tracking_number FROM packing_record WHERE customer_id = '{0}' AND tracking_number = '{1}' AND type = '포장'", EscapeSql(GlobalValues.GlobalValue.Customer.ID), EscapeSql(tracking_number));

            if (GlobalValues.GlobalValue.Database.USE_SQLITE_DB)
            {
                SQLite sqlite = new SQLite(GlobalValues.GlobalValue.Database.SQLITE_CONNTECTION_STRING);
                packing_count = sqlite.QueryEx(query).Rows.Count;
            }
            else
            {
                MySQL my = new MySQL(GlobalValues.GlobalValue.Database.DATA_CONNECTION_STRING);
                packing_count = my.QueryEx(query).Rows.Count;
            }

            // Only an explicit Yes continues. That answer switches the write below from INSERT to
            // an UPDATE of the existing row.
            if (packing_count > 0)
            {
                DialogResult result = RadMessageBox.Show("해당 송장번호에 대한 포장 동영상이 존재합니다. 다시 촬영하시겠습니까?", "",
                 MessageBoxButtons.YesNo, RadMessageIcon.Exclamation);

                if (result == DialogResult.No)
                {
                    this.setStatusTextElement(Properties.Resources.error_20x20, "포장 동영상 있음 (" + tracking_number + ") ");

                    this.initializeInputTrackingNumber();
                    return;
                }
                overwrite = true;
            }

            // These stay empty when no lookup runs, and the INSERT then stores empty order and
            // customer fields.
            string order_number = "";
            string customer_name = "";
            string customer_phone = "";
            string carrier_name = "";
            string search_tracking_number = tracking_number;

            // The WMS lookup takes priority over the order database and ignores the toggle.
            if (GlobalValues.GlobalValue.WMS.USE && GlobalValues.GlobalValue.WMS.ENABLE)
            {
                // Invokes the plug-in's Customer method through reflection with the scanned
                // number. Its result is used through ToString.
                var returnValue_c = this.wms_type.GetMethod("Customer").Invoke(this.wms_object, new object[] { tracking_number });
                log.Debug(string.Format("고객정보:{0}", returnValue_c.ToString()));

                // An empty string from the plug-in means no order. Anything else is parsed as
                // Customer JSON.
                if (returnValue_c.ToString() != "")
                {
                    this.customer = Newtonsoft.Json.JsonConvert.DeserializeObject<Customer>(returnValue_c.ToString());

                    // Requires at least one order number in the JSON.
                    order_number = customer.OrderNumber[0];
                    customer_name = customer.Name;
                    customer_phone = customer.Phone;
                    carrier_name = customer.Carrier;
                    search_tracking_number = tracking_number;
                    customerNameLabel.Text = customer_name;
                }
                else
                {
                    // Clearing customer here means a later finishRecording does not call the
                    // plug-in's Update for this number.
                    this.customer = null;
                    this.statusLabelElement.Image = Properties.Resources.error_20x20;
                    this.setStatusTextElement(Properties.Resources.error_20x20, "주문 없음 (" + tracking_number + ")");
                    this.initializeInputTrackingNumber();
                    return;
                }
            }
            else if (GlobalValues.GlobalValue.Recording.USE_ORDER_DB && this.checkOrderToggleSwitch.Value)
            {
                // The Korean column aliases are the keys the row is read by below, so renaming an
                // alias breaks the lookup.
                query = "SELECT order_number AS `주문번호`,carrier_name AS `택배사`, tracking_number AS '송장번호',product_code AS `상품코드`,product_barcode AS `상품바코드`,product_name AS `상품명`, option_name AS `옵션명`,quantity AS `수량`, customer_name AS `고객명`,customer_phone1 AS `연락처1`,customer_phone2 AS `연락처2`,customer_address AS `배송주소`, delivery_message AS `배송메모`  FROM sales_record";

                // Restricts the lookup to the logged-in customer and the scanned number.
                query += string.Format(" WHERE customer_id='{0}' AND tracking_number = '{1}'", EscapeSql(GlobalValues.GlobalValue.Customer.ID), EscapeSql(tracking_number));

                DataTable dt;

                if (GlobalValues.GlobalValue.Database.USE_SQLITE_DB)
                {
                    SQLite sqlite = new SQLite(GlobalValues.GlobalValue.Database.SQLITE_CONNTECTION_STRING);
                    dt = sqlite.QueryEx(query);
                }
                else
                {
                    MySQL my = new MySQL(GlobalValues.GlobalValue.Database.DATA_CONNECTION_STRING);
                    dt = my.QueryEx(query);
                }

                // Only the first matching row is used, even when the number has several product
                // lines.
                if (dt.Rows.Count > 0)
                {
                    order_number = dt.Rows[0]["주문번호"].ToString();
                    customer_name = dt.Rows[0]["고객명"].ToString();
                    customer_phone = dt.Rows[0]["연락처1"].ToString();
                    carrier_name = dt.Rows[0]["택배사"].ToString();
                    // The number stored in the row, not the typed text, is what the INSERT
                    // records.
                    search_tracking_number = dt.Rows[0]["송장번호"].ToString();
                    customerNameLabel.Text = customer_name;
                }
                else
                {
                    // Unlike the WMS branch, a missing order here also shows a dialog.
                    customer = null;
                    this.setStatusTextElement(Properties.Resources.error_20x20, "주문 없음 (" + tracking_number + ")");
                    if (GlobalValues.GlobalValue.Screen.USE_AUTO_POPUP_CLOSE)
                    {
                        this.messageBoxTimeout("해당 주문이 존재하지 않습니다.  (송장번호 : " + tracking_number + ")", "오류",
                        MessageBoxButtons.OK, RadMessageIcon.Error);
                    }
                    else
                    {
                        RadMessageBox.Show("해당 주문이 존재하지 않습니다.  (송장번호 : " + tracking_number + ")", "오류",
                        MessageBoxButtons.OK, RadMessageIcon.Error);
                    }


                    this.initializeInputTrackingNumber();
                    return;
                }
            }

            /* 포장정보 DB에 추가 */
            if (!overwrite)
            {
                // record_time is not set, so the row does not fall in PackingCount's BETWEEN range
                // until finishRecording stamps it.
                query = string.Format("INSERT INTO packing_record (customer_id,user_id,type,carrier_name,tracking_number,order_number,customer_name,customer_phone) VALUES ('{0}','{1}','{2}','{3}','{4}','{5}','{6}','{7}')",
                    EscapeSql(GlobalValues.GlobalValue.Customer.ID), EscapeSql(GlobalValues.GlobalValue.Customer.LOGIN_USER)
                    , "포장", EscapeSql(carrier_name), EscapeSql(search_tracking_number),
                    EscapeSql(order_number), EscapeSql(customer_name), EscapeSql(customer_phone));
            }
            else
            {
                // Resets the file columns and record_time of the existing row. The WHERE has no
                // type filter, but any return row for this number already stopped the method
                // above.
                query = string.Format("UPDATE packing_record SET file_name = '', file_size = 0, file_duration='',short_path = '', path = '', user_url = '',record_time = NULL, upload_time = NULL, upload_result = '' WHERE customer_id = '{0}' AND tracking_number = '{1}'",
                    EscapeSql(GlobalValues.GlobalValue.Customer.ID), EscapeSql(tracking_number));
            }

            // Writes the new or reset row before recording starts, so cancelRecording always has a
            // row to delete.
            if (GlobalValues.GlobalValue.Database.USE_SQLITE_DB)
            {
                SQLite sqlite = new SQLite(GlobalValues.GlobalValue.Database.SQLITE_CONNTECTION_STRING);
                sqlite.NonQueryEx(query);
            }
            else
            {
                MySQL my = new MySQL(GlobalValues.GlobalValue.Database.DATA_CONNECTION_STRING);
                my.NonQueryEx(query);
            }

            // Plays the start cue from the embedded wav resource.
            if (GlobalValues.GlobalValue.Setting.VOICE_NOTIFICATION && this.SPEAKER_ON)
            {
                this.PlayWav("IxnoRia.Sound.packing_start.wav");
            }

            // Must be set before recording starts because finish, cancel and the rescan check all
            // read it.
            this.recording_tracking_number = tracking_number;
            this.setRecordingLabel(tracking_number);
            // Clears the box so that the next scan is read as a finish, cancel or repeat code.
            this.initializeInputTrackingNumber();

            // The same button now stops the recording.
            this.recordingButton.Text = "촬영종료";
            this.recordingButton.BackColor = Color.LightCoral;

            // Counted when recording starts; cancelRecording does not subtract it.
            this.recording_count++;

            /* mp4파일등록 */
            this.mp4_file_name = String.Format("{0}.mp4", tracking_number);

            // The file is "<SAVE_PATH>\<tracking number>.mp4", the same path cancelRecording
            // deletes.
            string path = String.Format("{0}\\{1}", GlobalValues.GlobalValue.Recording.SAVE_PATH, this.mp4_file_name);
            FileInfo fileInfo = new FileInfo(path);

            // An existing file, such as an earlier video being re-recorded, is removed before the
            // new one is written.
            if (fileInfo.Exists)
            {
                log.Debug("파일 있음");
                fileInfo.Delete();
            }

            // The path must be set before StartRecording.
            this.radWebCam.RecordingFilePath = path;
            this.radWebCam.StartRecording();
        }

        /// <summary>
        /// 포장동영상 촬영 종류
        /// </summary>
        /// <param name="tracking_number">송장번호</param>
        private void finishRecording(string tracking_number)
        {
            // Without an open camera or a running recording, it only clears the input box.
            if (!this.camera_success || !this.radWebCam.IsRecording)
            {
                this.initializeInputTrackingNumber();
                return;
            }

            // Stops writing the file before the database is updated.
            radWebCam.StopRecording();
            // This clears recording_tracking_number, but the tracking_number parameter keeps its
            // value for the queries below.
            this.initializeRecordingLabel();

            this.initializeInputTrackingNumber();

            this.recordingButton.Text = "촬영시작";
            this.recordingButton.BackColor = Color.RoyalBlue;

            if (GlobalValues.GlobalValue.Setting.VOICE_NOTIFICATION && this.SPEAKER_ON)
            {
                this.PlayWav("IxnoRia.Sound.packing_finish.wav");
            }

            bool warning = false;
            bool error = false;
            // Gives the share of the monthly quota used, rounded to a whole percent. With 45 of
            // 50, 45 / 50 * 100 = 90, which shows the warning icon. A MAX_PACKING_COUNT of 0 gives
            // a non-finite value, which Convert.ToInt32 rejects with an OverflowException.
            int usedPercent = Convert.ToInt32(((double)this.recording_count / (double)GlobalValues.GlobalValue.Recording.MAX_PACKING_COUNT) * 100d);

            // Values of 90 to 99 show the warning icon.
            if (usedPercent >= 90 && usedPercent < 100)
            {
                warning = true;
            }
            else if (usedPercent >= 100)
            {
                // Values over 100 are shown as 100; for example, 55 of 50 gives 110, shown as 100.
                usedPercent = 100;
                error = true;
            }

            // For example, "90% 사용중 (45/50)".
            string usedText = string.Format("{0}% 사용중 ({1}/{2})", usedPercent, this.recording_count, GlobalValues.GlobalValue.Recording.MAX_PACKING_COUNT);
            SetUsedCountSize(warning, error, usedText, usedPercent);

            this.setStatusTextElement(Properties.Resources.approval_20x20, "동영상 녹화 완료 (" + tracking_number + ")");

            /*동영상 파일 저장*/
            string query = String.Format("SELECT * FROM packing_record WHERE customer_id='{0}' AND tracking_number = '{1}' AND type = '포장' ORDER BY seq DESC LIMIT 1", EscapeSql(GlobalValues.GlobalValue.Customer.ID), EscapeSql(tracking_number));

            // Looks up the newest packing row first and writes the file name only when such a row
            // exists.
            if (GlobalValues.GlobalValue.Database.USE_SQLITE_DB)
            {
                SQLite sqlite = new SQLite(GlobalValues.GlobalValue.Database.SQLITE_CONNTECTION_STRING);
                DataTable dt = sqlite.QueryEx(query);
                // The UPDATE has no type filter, so it sets every row for this customer and
                // number. Stamping record_time is what makes the recording count in PackingCount.
                if (dt.Rows.Count > 0)
                {
                    int seq = Convert.ToInt32(dt.Rows[0]["seq"]);
                    // SQLite takes the local time from datetime('now','localtime'); MySQL uses
                    // NOW() on the server.
                    query = String.Format("UPDATE packing_record SET file_name = '{0}',record_time = datetime('now','localtime') WHERE customer_id = '{1}' AND tracking_number = '{2}'",
                        EscapeSql(this.mp4_file_name), EscapeSql(GlobalValues.GlobalValue.Customer.ID), EscapeSql(tracking_number));
                    sqlite.NonQueryEx(query);
                }
            }
            else
            {
                MySQL sdb = new MySQL(GlobalValues.GlobalValue.Database.DATA_CONNECTION_STRING);
                DataTable dt = sdb.QueryEx(query);
                if (dt.Rows.Count > 0)
                {
                    int seq = Convert.ToInt32(dt.Rows[0]["seq"]);
                    query = String.Format("UPDATE packing_record SET file_name = '{0}', record_time = NOW() WHERE customer_id = '{1}' AND tracking_number = '{2}'",
                        EscapeSql(this.mp4_file_name), EscapeSql(GlobalValues.GlobalValue.Customer.ID), EscapeSql(tracking_number));
                    sdb.NonQueryEx(query);
                }
            }

            /* WMS 체크 */
            if (GlobalValues.GlobalValue.WMS.USE && GlobalValues.GlobalValue.WMS.ENABLE && this.customer != null)
            {
                // Update is looked up on the plug-in type by name, then given the stored Customer
                // as indented JSON.
                MethodInfo method_info = this.wms_type.GetMethod("Update");

                if (method_info == null)
                {
                    log.Error("wms_type.GetMethod(\"Update\") 은 Null입니다.");
                }
                // The plug-in's Update method receives the Customer as indented JSON.
                string customerInfoString = Newtonsoft.Json.JsonConvert.SerializeObject(customer, Newtonsoft.Json.Formatting.Indented);
                var returnValue_u = method_info.Invoke(this.wms_object, new object[] { customerInfoString });
            }

            // Clears the label and the input again after the database and plug-in calls.
            this.initializeRecordingLabel();
            this.initializeInputTrackingNumber();
        }

        /// <summary>
        /// 효과음 재생
        /// </summary>
        /// <param name="soundResource">리소스 이름</param>
        private void PlayWav(string soundResource)
        {
            // Resource names include the default namespace and folder, for example
            // "IxnoRia.Sound.packing_start.wav".
            log.Debug(String.Format("PlayWav : {0}", soundResource));
            Stream sound = this.assembly.GetManifestResourceStream(soundResource);

            // Stops and disposes the previous player so that cues don't overlap.
            if (this.soundPlayer != null)
            {
                this.soundPlayer.Stop();
                this.soundPlayer.Dispose();
                this.soundPlayer = null;
            }


            this.soundPlayer = new System.Media.SoundPlayer(sound);
            // Play returns at once and the sound plays on its own thread, so the caller does not
            // wait.
            this.soundPlayer.Play();
        }

        /// <summary>
        /// 포장동영상 촬영 취소 (파일 삭제)
        /// </summary>
        private void cancelRecording()
        {
            // Like finishRecording, it only clears the box when nothing is recording.
            if (!this.camera_success || !this.radWebCam.IsRecording)
            {
                this.initializeInputTrackingNumber();
                return;
            }

            // Recording is stopped before the row and the file are removed below.
            radWebCam.StopRecording();

            this.recordingButton.Text = "촬영시작";
            this.recordingButton.BackColor = Color.RoyalBlue;

            if (GlobalValues.GlobalValue.Setting.VOICE_NOTIFICATION && this.SPEAKER_ON)
            {
                this.PlayWav("IxnoRia.Sound.packing_cancel.wav");
            }

            // A null image leaves the status bar with text only.
            this.setStatusTextElement(null, "동영상 녹화 취소 (" + this.recording_tracking_number + ")");

            /* db에서 제거 */
            string query = String.Format("SELECT * FROM packing_record WHERE customer_id='{0}' AND tracking_number = '{1}' AND type = '포장' ORDER BY seq DESC LIMIT 1",
                EscapeSql(GlobalValues.GlobalValue.Customer.ID), EscapeSql(this.recording_tracking_number));

            // Deletes every packing row for this customer and number. After an overwrite start,
            // that includes the existing row that was reset instead of newly inserted.
            if (GlobalValues.GlobalValue.Database.USE_SQLITE_DB)
            {
                SQLite sqlite = new SQLite(GlobalValues.GlobalValue.Database.SQLITE_CONNTECTION_STRING);
                DataTable dt = sqlite.QueryEx(query);

                if (dt.Rows.Count > 0)
                {
                    query = String.Format("DELETE FROM packing_record WHERE customer_id = '{0}' AND tracking_number = '{1}' AND type = '포장'",
                        EscapeSql(GlobalValues.GlobalValue.Customer.ID), EscapeSql(this.recording_tracking_number));
                    sqlite.NonQueryEx(query);
                }
            }
            else
            {
                MySQL sdb = new MySQL(GlobalValues.GlobalValue.Database.DATA_CONNECTION_STRING);
                DataTable dt = sdb.QueryEx(query);

                if (dt.Rows.Count > 0)
                {
                    query = String.Format("DELETE FROM packing_record WHERE customer_id = '{0}' AND tracking_number = '{1}' AND type = '포장'",
                        EscapeSql(GlobalValues.GlobalValue.Customer.ID), EscapeSql(this.recording_tracking_number));
                    sdb.NonQueryEx(query);
                }
            }

            /*파일 제거 */
            string fileName = string.Format("{0}\\{1}.mp4",
                GlobalValues.GlobalValue.Recording.SAVE_PATH, this.recording_tracking_number);

            if (System.IO.File.Exists(fileName))
            {
                System.IO.File.Delete(fileName);
            }

            // Runs last because the DELETE and the file path above read recording_tracking_number,
            // which this call clears.
            this.initializeRecordingLabel();
            this.initializeInputTrackingNumber();
        }

        /// <summary>
        /// 포장기간, 횟수 등
        /// </summary>
        private void PackingCount()
        {
            // The month is taken from the MySQL server's clock through the default connection,
            // even when the data lives in SQLite.
            MySQL my = new MySQL();

            log.Debug(string.Format("최대 촬영 가능 수 : {0}", GlobalValues.GlobalValue.Recording.MAX_PACKING_COUNT));

            string query = "SELECT NOW()";
            // The result column is named "NOW()" after the expression.
            DateTime now = Convert.ToDateTime(my.Query(query).Rows[0]["NOW()"]);

            log.Debug(string.Format("현재 시간 : {0}", now.ToString("yyyy-MM-dd HH:mm:ss")));

            // Month bounds: for a 30-day month they run from day 01 00:00:00 to day 30 23:59:59.
            // DaysInMonth also handles February in leap years.
            string min_date = string.Format("{0}-{1:D2}-01 00:00:00", now.Year, now.Month);
            string max_date = string.Format("{0}-{1:D2}-{2} 23:59:59", now.Year, now.Month, DateTime.DaysInMonth(now.Year, now.Month));

            // Counts rows by record_time, so rows that were started but never finished are left
            // out.
            query = string.Format("SELECT COUNT(seq) FROM packing_record WHERE customer_id = '{0}'", EscapeSql(GlobalValues.GlobalValue.Customer.ID));

            if (GlobalValues.GlobalValue.Database.USE_SQLITE_DB)
            {
                // SQLite compares the bounds through datetime().
                query += string.Format(" AND record_time between datetime('{0}') and datetime('{1}')", min_date, max_date);
                SQLite sqlite = new SQLite(GlobalValues.GlobalValue.Database.SQLITE_CONNTECTION_STRING);
                recording_count = Convert.ToInt32(sqlite.QueryEx(query).Rows[0]["COUNT(seq)"]);
            }
            else
            {
                // MySQL compares the bounds through date_format() on the same strings.
                query += string.Format(" AND record_time between date_format('{0}','%Y-%m-%d %H:%i:%s') and date_format('{1}','%Y-%m-%d  %H:%i:%s')", min_date, max_date);
                MySQL modb = new MySQL(GlobalValues.GlobalValue.Database.DATA_CONNECTION_STRING);
                recording_count = Convert.ToInt32(modb.QueryEx(query).Rows[0]["COUNT(seq)"]);
            }

            log.Debug(string.Format("촬영 수 : {0}", recording_count));

            bool warning = false;
            bool error = false;

            // Same formula as in finishRecording, except that values above 100 are not capped
            // here.
            int usedPercent = Convert.ToInt32(((double)recording_count / (double)GlobalValues.GlobalValue.Recording.MAX_PACKING_COUNT) * 100d);
            log.Debug(string.Format("촬영 % : {0}", usedPercent));

            if (usedPercent >= 90 && usedPercent < 100)
            {
                warning = true;
            }
            else if (usedPercent >= 100)
            {
                error = true;
            }

            // Only the warning and error flags change the display in SetUsedCountSize.
            string usedText = string.Format("{0}% 사용중 ({1}/{2})", usedPercent, this.recording_count, GlobalValues.GlobalValue.Recording.MAX_PACKING_COUNT);
            SetUsedCountSize(warning, error, usedText, usedPercent);
        }

        /// <summary>
        /// 촬영중 여부
        /// </summary>
        /// <returns></returns>
        public bool IsRecording()
        {
            // Lets other code ask whether a recording is running.
            return this.radWebCam.IsRecording;
        }

        /// <summary>
        /// 송장번호수기입력
        /// </summary>
        /// <param name="barcode">송장번호</param>
        public void InputTrackingNumber(string barcode)
        {
            // An entry point for scanners on other threads that can only start a recording;
            // InputBarcode is the matching entry for finish and cancel.
            log.Debug(String.Format("바코드 이벤트 : {0}", barcode));
            if (this.trackingNumberTextBox.InvokeRequired)
            {
                InputTrackingNumberCallBack d = new InputTrackingNumberCallBack(InputTrackingNumber);
                this.Invoke(d, new object[] { barcode });
            }
            else
            {
                // Strips CR and LF that scanners add, so "ABC\r\n" becomes "ABC".
                string new_barcode = barcode.Replace("\r", "").Replace("\n", "");
                this.trackingNumberTextBox.Text = new_barcode;

                // A number scanned during a recording is ignored here instead of starting a second
                // one.
                if (!this.radWebCam.IsRecording)
                {
                    if (new_barcode == "2016090600005"
                        || new_barcode == "2016090600006"
                        || new_barcode == "2016090600001"
                        || new_barcode == "2016090600002")
                    {
                        log.Debug("바코드 입력 무시(촬영중아님) : " + new_barcode);
                        this.initializeInputTrackingNumber();
                    }
                    else
                    {
                        this.startRecording(new_barcode);
                    }
                }
                else
                {
                    log.Debug("바코드 입력 무시(촬영중) : " + new_barcode);
                    this.initializeInputTrackingNumber();
                }
            }
        }

        /// <summary>
        /// 바코드 수기 입력
        /// </summary>
        /// <param name="barcode"></param>
        public void InputBarcode(string barcode)
        {
            // The other entry point: during a recording, it finishes or cancels; while idle, it
            // ignores the input.
            log.Debug(string.Format("바코드이벤트:{0}", barcode));
            if (this.trackingNumberTextBox.InvokeRequired)
            {
                InputBarcodeCallBack d = new InputBarcodeCallBack(InputBarcode);
                this.Invoke(d, new object[] { barcode });
            }
            else
            {
                string str = barcode.Replace("\r", "").Replace("\n", "");
                this.trackingNumberTextBox.Text = str;

                if (this.radWebCam.IsRecording)
                {
                    // Either the finish code or a second scan of the same tracking number ends the
                    // recording.
                    if (str == "2016090600005"
                        || str == this.recording_tracking_number)
                    {
                        this.finishRecording(this.recording_tracking_number);
                    }
                    else if (str == "2016090600006")
                    {
                        // The cancel code deletes the row and the file.
                        this.cancelRecording();
                    }
                    else
                    {
                        log.Debug("바코드 입력 무시(촬영중) : " + str);
                        this.initializeInputTrackingNumber();
                    }
                }
                else
                {
                    // Idle input is dropped here because starting belongs to InputTrackingNumber.
                    log.Debug("바코드 입력 무시(촬영중아님) : " + str);
                    this.initializeInputTrackingNumber();
                }
            }
        }

        /// <summary>
        /// 촬영 송장번호 라벨 설정
        /// </summary>
        /// <param name="tracking_number">송장번호</param>
        private void setRecordingLabel(string tracking_number)
        {
            // Also sets the field, so the label and the state cannot drift apart.
            this.recording_tracking_number = tracking_number;
            // The "● " prefix marks the red label as recording.
            this.recordingLabel.Text = "● " + tracking_number;
            this.recordingLabel.Visible = true;
        }

        /// <summary>
        /// 촬영 송장번호 라벨 초기화
        /// </summary>
        private void initializeRecordingLabel()
        {
            // Clears the tracking number and the customer name so that the next recording starts
            // blank.
            this.recording_tracking_number = "";
            this.customerNameLabel.Text = "";
            this.recordingLabel.Text = "";
            this.recordingLabel.Visible = false;
        }

        /// <summary>
        /// 송장번호 입력 초기화
        /// </summary>
        private void initializeInputTrackingNumber()
        {
            // Leaves focus in the box, ready for the next scan.
            this.trackingNumberTextBox.Text = "";
            this.trackingNumberTextBox.Focus();
        }

        /// <summary>
        /// 상태바 출력
        /// </summary>
        /// <param name="image"></param>
        /// <param name="statusText"></param>
        private void setStatusTextElement(Image image, string statusText)
        {
            // Replaces both the icon and the text; a null image shows the text alone.
            this.statusLabelElement.Image = image;
            this.statusLabelElement.Text = statusText;
        }

        /// <summary>
        /// 상태바 초기화
        /// </summary>
        private void removeStatusTextElement()
        {
            // Clears the icon and the text.
            this.statusLabelElement.Image = null;
            this.statusLabelElement.Text = "";
        }

        /// <summary>
        /// SQL 문자열 값 이스케이프
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string EscapeSql(object value)
        {
            // Turns any value, null included, into text before escaping.
            string text = Convert.ToString(value) ?? "";

            if (GlobalValues.GlobalValue.Database.USE_SQLITE_DB)
            {
                // SQLite escapes a quote by doubling it, so O'Neil becomes O''Neil inside the
                // quoted literal.
                return text.Replace("'", "''");
            }

            // For MySQL, MySqlHelper.EscapeString escapes quotes and other special characters.
            return global::MySql.Data.MySqlClient.MySqlHelper.EscapeString(text);
        }

        /// <summary>
        /// Handles Enter in the box, with the same rules as the record button and the two scanner
        /// entry points combined.
        /// </summary>
        private void trackingNumberTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only Enter acts; other keys type normally.
            if (e.KeyChar == '\r')
            {
                // While recording: the finish code or the same number finishes, the cancel code
                // cancels, and anything else is cleared.
                if (this.radWebCam.IsRecording)
                {
                    if (this.trackingNumberTextBox.Text == "2016090600005"
                        || this.trackingNumberTextBox.Text == this.recording_tracking_number)
                    {
                        this.finishRecording(this.recording_tracking_number);
                    }
                    else if (this.trackingNumberTextBox.Text == "2016090600006")
                    {
                        this.cancelRecording();
                    }
                    else
                    {
                        log.Debug("바코드 입력 무시(촬영중) : " + this.trackingNumberTextBox.Text);
                        this.initializeInputTrackingNumber();
                    }
                }
                else
                {
                    // While idle, the four fixed codes are dropped and any other text starts a
                    // recording.
                    if (this.trackingNumberTextBox.Text == "2016090600005"
                        || this.trackingNumberTextBox.Text == "2016090600006"
                        || this.trackingNumberTextBox.Text == "2016090600001"
                        || this.trackingNumberTextBox.Text == "2016090600002")
                    {
                        log.Debug("바코드 입력 무시(촬영중아님) : " + this.trackingNumberTextBox.Text);
                        this.initializeInputTrackingNumber();
                    }
                    else
                    {
                        this.startRecording(this.trackingNumberTextBox.Text);
                    }
                }
            }
        }

        /// <summary>
        /// 사용량
        /// </summary>
        /// <param name="warning"></param>
        /// <param name="error"></param>
        /// <param name="text"></param>
        private void SetUsedCountSize(bool warning, bool error, string text, int usedSizePercent)
        {
            // With the SQLite or local database the usage indicators are left as they are.
            if (GlobalValues.GlobalValue.Database.USE_SQLITE_DB || GlobalValues.GlobalValue.Database.USE_LOCAL_DB)
            {
                return;
            }

            // Marshals to the UI thread, like the other Invoke-based helpers.
            if (this.radStatusStrip1.InvokeRequired)
            {
                SetUsedStorageSizeCallBack d = new SetUsedStorageSizeCallBack(SetUsedCountSize);
                this.Invoke(d, new object[] { warning, error, text });
            }
            else
            {
                // Shows or hides the warning icon on each call, so one that was shown earlier is
                // hidden again once usage drops below 90.
                if (warning)
                {
                    this.warningLabelElement.Visibility = ElementVisibility.Visible;
                    this.warningLabelElement.ToolTipText = "포장 동영상 저장 공간의 90% 이상 사용중입니다.";
                }
                else
                {
                    this.warningLabelElement.Visibility = ElementVisibility.Collapsed;
                }

                // The error icon follows the same show-or-hide rule.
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
        /// Delegate types for the Invoke calls that move these methods onto the UI thread.
        /// </summary>
        delegate void InputTrackingNumberCallBack(string barcode);
        delegate void InputBarcodeCallBack(string barcode);
        delegate void SetComressorEventCallBack(bool isVisible);
        delegate void SetUsedStorageSizeCallBack(bool warning, bool error, string text, int usedSizePercent);

        #endregion

        #region TIMEOUT METHODS
        /// <summary>
        /// Shows a dialog that closes itself after AUTO_POPUP_CLOSE_TIME ticks, counting down on
        /// its button.
        /// </summary>
        private void messageBoxTimeout(string message, string title, MessageBoxButtons messageBoxButtons, RadMessageIcon radMessageIcon)
        {
            // Starts a fresh timer and count for each dialog.
            this.messagebox_timer = new System.Windows.Forms.Timer();
            this.messagebox_count = 0;
            this.messagebox_timer.Interval = this.messagebox_internal;
            this.messagebox_timer.Tick += new System.EventHandler(this.messageboxTimer_tick);
            this.messagebox_timer.Start();

            // Show blocks until the dialog closes, but its message loop still delivers the timer's
            // ticks.
            RadMessageBox.Show(message, title, messageBoxButtons, radMessageIcon);

            log.Debug("messageBoxTimeout-End");
            // Runs whether the user or the timer closed the dialog.
            this.messagebox_timer.Stop();
            this.messagebox_timer.Dispose();
        }

        /// <summary>
        /// Each tick updates the button caption with the seconds remaining, and the last tick
        /// closes the dialog.
        /// </summary>
        private void messageboxTimer_tick(object sender, EventArgs e)
        {
            if (this.messagebox_count == 0)
            {
                // Saves the original caption on the first tick only, so the suffix is not added
                // twice.
                this.messagebox_button_text = RadMessageBox.Instance.Controls["radButton1"].Text;
            }
            this.messagebox_count++;

            // With AUTO_POPUP_CLOSE_TIME 5, the ticks show "(4)", "(3)" and so on down to "(0)".
            RadMessageBox.Instance.Controls["radButton1"].Text = String.Format("{0} ({1})", this.messagebox_button_text, GlobalValues.GlobalValue.Screen.AUTO_POPUP_CLOSE_TIME - this.messagebox_count);

            // Stops the timer and closes the shared message box instance once the count reaches
            // the limit.
            if (this.messagebox_count >= GlobalValues.GlobalValue.Screen.AUTO_POPUP_CLOSE_TIME)
            {
                this.messagebox_timer.Stop();
                RadMessageBox.Instance.Close();
            }
        }
        #endregion
        /// <summary>
        /// Order checking can't be switched during a recording, because startRecording has already
        /// used the setting.
        /// </summary>
        private void checkOrderToggleSwitch_ValueChanging(object sender, ValueChangingEventArgs e)
        {
            if (this.radWebCam != null)
            {
                if (!this.radWebCam.IsRecording)
                {
                    this.initializeInputTrackingNumber();
                }
                else
                {
                    if (GlobalValues.GlobalValue.Screen.USE_AUTO_POPUP_CLOSE)
                    {
                        this.messageBoxTimeout("동영상 촬영중에는 검수모드 설정을 변경할 수 없습니다.", "오류",
                MessageBoxButtons.OK, RadMessageIcon.Error);
                    }
                    else
                    {
                        RadMessageBox.Show("동영상 촬영중에는 검수모드 설정을 변경할 수 없습니다.", "오류",
                MessageBoxButtons.OK, RadMessageIcon.Error);
                    }

                    this.initializeInputTrackingNumber();
                    // Cancelling the change leaves the toggle at its old value.
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// Opens the help page through Process.Start.
        /// </summary>
        private void helpLabelElement_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("https://support.example/guide/78");
        }
    }

}
