/*
 * Shows a webcam preview and records video through the Telerik RadWebCam control on Media
 * Foundation. The caller must call SetCamera before the form loads. SetCamera looks for the saved
 * camera name, audio name and video format among the devices and formats the system reports,
 * stores the three matches and sets isCameraSuccess. The Load handler then initializes the webcam
 * only when that flag is true. After that the buttons start the preview, toggle MP4 recording into
 * saveFolder, open that folder and show the camera settings dialog; closing the form stops any
 * recording in progress.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using IxnoRia.Properties;
using Telerik.Windows.MediaFoundation;
using Telerik.WinControls;
using Telerik.WinControls.UI;

namespace IxnoRia.Setting
{
    public partial class PreviewForm_MediaFoundation : RadForm
    {
        // [ LOG4NET ] ===================================================================================
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// [카메라 설정] 변수
        /// </summary>
        public class CameraSetting
        {
            // 카메라
            public string camera;
            // 압축형식
            public string codec;
            // 오디오
            public string audio;
            // 저장폴더
            public string saveFolder;
            // 해상도 타입
            public string type;
            // 해상도 가로
            public int resolutionWidth;
            // 해상도 세로
            public int resolutionHeight;
            // 해상도 FPS
            public int resolutionFPS;
        };

        // [카메라 설정] 변수
        private string saveFolder;


        /// <summary>
        /// 카메라 프리뷰 시작 여부
        /// </summary>
        // 카메라 프리뷰 시작 여부
        public bool isPreviewing = false;

        /// <summary>
        /// [카메라] 상태 여부
        /// </summary>
        // 카메라 상태 => true : 사용가능 / false : 에러 
        public bool isCameraSuccess = false;

        // [카메라 정보] 변수 
        MediaFoundationDeviceInfo videoDevceInfo;
        /// <summary>
        /// Set only in SetCamera, and only when camera, audio and format all match; read by the
        /// Load handler and passed to RadWebCam.Initialize.
        /// </summary>
        MediaFoundationVideoFormatInfo videoFormatInfo;
        MediaFoundationDeviceInfo audioDevceInfo;

        /// <summary>
        /// InitializeComponent must run first because InitializeCustomComponent reaches into
        /// radWebCam.WebCamElement and FormElement, which exist only after the designer code has
        /// created the controls.
        /// </summary>
        public PreviewForm_MediaFoundation()
        {
            InitializeComponent();

            InitializeCustomComponent();
        }

        // 카메라테스트 폼 레이아웃 설정
        private void InitializeCustomComponent()
        {
            log.Debug("START");

            // [상위 폼] 테두리 컬러
            this.FormElement.TitleBar.FillPrimitive.GradientStyle 	= Telerik.WinControls.GradientStyles.Solid;
            // The title bar colour and border colour come from the shared
            // GlobalValues.FormSetting, so this form matches the other forms of the program.
            this.FormElement.TitleBar.FillPrimitive.BackColor 		= GlobalValues.FormSetting.ParentFormColor;
            this.FormElement.TitleBar.FillPrimitive.NumberOfColors 	= 1;
            this.FormElement.Border.ForeColor 						= GlobalValues.FormSetting.ParentFormBorderColor;

            // 카메라 자동 시작 OFF (최초 수동 버튼 눌러야 시작)
            this.radWebCam.AutoStart = false;
            
            // 컨트롤러 받침대 숨기기 -> 이미 다른 버튼으로 컨트롤 하고 있으므로...
            this.radWebCam.WebCamElement.ToggleRecordingButton.Visibility	= ElementVisibility.Collapsed;
            this.radWebCam.WebCamElement.TakeSnapshotButton.Visibility 		= ElementVisibility.Collapsed;
            this.radWebCam.WebCamElement.SettingsButton.Visibility 			= ElementVisibility.Collapsed;

            // 컨트롤러 받침대 높이
            this.radWebCam.ControlPanelHeight = 0;
            
        }

        // 프로그램 옵션 파일에 설정된 카메라 설정, 캡쳐에 선택된 설정으로 초기 설정
        public void SetCamera(CameraSetting cameraSetting)
        {
            // Collects a Korean label for each setting that could not be matched. On failure they
            // are joined with commas into the status text, e.g. a missing camera gives "카메라" and
            // also "해상도", because its format list is empty.
            List<string> strErr = new List<string>();

            // 카메라 저장 폴더 
            saveFolder = cameraSetting.saveFolder;

            // 선택 가능한 비디오 장치 정보
            ReadOnlyCollection<MediaFoundationDeviceInfo> videoDeviceList   = RadWebCam.GetVideoCaptureDevices();

            // -1 means no device carries exactly the saved FriendlyName; with duplicate names the
            // loop breaks on the first match.
            int videoDeviceUsedIndex            = -1;

            for(int i = 0; i < videoDeviceList.Count; i++)
            {
                if(videoDeviceList[i].FriendlyName == cameraSetting.camera)
                {
                    log.Debug(string.Format("VIDEO DEVICE : {0}({1})", videoDeviceList[i].FriendlyName, i));
                    videoDeviceUsedIndex     = i;
                    break;
                }
            }

            if(videoDeviceUsedIndex == -1)
            {
                strErr.Add("카메라");
            }

            // 선택 가능한 오디오 장치 정보
            ReadOnlyCollection<MediaFoundationDeviceInfo> audioDeviceList   = RadWebCam.GetAudioCaptureDevices();

            // The audio device must also match. Without it the whole setup fails, even though the
            // preview itself shows only video.
            int audioDeviceUsedIndex    = -1;

            for(int i = 0; i < audioDeviceList.Count; i++)
            {
                if(audioDeviceList[i].FriendlyName == cameraSetting.audio)
                {
                    log.Debug(string.Format("AUDIO DEVICE : {0}({1})", audioDeviceList[i].FriendlyName, i));
                    audioDeviceUsedIndex     = i;
                    break;
                }
            }

            if(audioDeviceUsedIndex == -1)
            {
                strErr.Add("오디오");
            }

            // 선택된 카메라에 대한 비디오 속성
            ReadOnlyCollection<MediaFoundationVideoFormatInfo> videoFormatList = videoDeviceUsedIndex >= 0
                ? RadWebCam.GetVideoFormats(videoDeviceList[videoDeviceUsedIndex], true)
                : new ReadOnlyCollection<MediaFoundationVideoFormatInfo>(new List<MediaFoundationVideoFormatInfo>());

            // A format is accepted only if subtype name, width, height and frame rate all equal
            // the saved values; the first such format in the list is used.
            int videoFormatUsedIndex = -1;
            for(int i = 0; i < videoFormatList.Count; i++)
            {
                // Logs the requested values, not the candidate at index i, so this line repeats
                // the same numbers once per format in the list.
                log.Debug(string.Format("VIDEO RESOLUTION SETTINGS : {0} {1} X {2} [{3}FPS] ({4})", 
                    cameraSetting.type, cameraSetting.resolutionWidth, cameraSetting.resolutionHeight, cameraSetting.resolutionFPS, i));
                if( videoFormatList[i].SubTypeDisplayName == cameraSetting.type &&
                    videoFormatList[i].FrameSizeWidth     == cameraSetting.resolutionWidth &&
                    videoFormatList[i].FrameSizeHeight    == cameraSetting.resolutionHeight &&
                    videoFormatList[i].FrameRate          == cameraSetting.resolutionFPS)
                {
                    log.Debug(string.Format("VIDEO RESOLUTION : {0} {1} X {2} [{3}FPS] ({4})", 
                        videoFormatList[i].SubTypeDisplayName, videoFormatList[i].FrameSizeWidth, 
                        videoFormatList[i].FrameSizeHeight, videoFormatList[i].FrameRate, i));
                    videoFormatUsedIndex = i;
                    break;
                }
            }

            if(videoFormatUsedIndex == -1)
            {
                strErr.Add("해상도");
            }

            // All three indices must be valid. Otherwise the info fields keep whatever they held
            // before (null on a first call), and isCameraSuccess is not cleared here.
            if (videoFormatUsedIndex >= 0 && videoDeviceUsedIndex >= 0 && audioDeviceUsedIndex >= 0)
            {
                videoDevceInfo  = videoDeviceList[videoDeviceUsedIndex];
                videoFormatInfo = videoFormatList[videoFormatUsedIndex];
                audioDevceInfo  = audioDeviceList[audioDeviceUsedIndex];

                isCameraSuccess = true;
                log.Debug("카메라 설정 성공");

                // Shows the chosen setup under the preview, e.g. device "Cam", subtype "MJPG",
                // 1280, 720, 30 gives "MF : Cam - MJPG : 1280 X 720 [30FPS]".
                cameraLabel.Text = string.Format(
                    "MF : {0} - {1} : {2} X {3} [{4}FPS]", videoDevceInfo.FriendlyName, videoFormatInfo.SubTypeDisplayName,
                    videoFormatInfo.FrameSizeWidth, videoFormatInfo.FrameSizeHeight, videoFormatInfo.FrameRate);
            }
            else
            {
                log.Error("카메라 설정 실패");
                statusText.Text = string.Format("{0} 설정에 오류가 있습니다.", string.Join(",", strErr));
                // Blocks preview and recording after a failed setup. The settings button stays
                // disabled as set by the designer, so the user cannot reach an uninitialized
                // camera.
                startPreviewBtn.Enabled = false;
                recordingBtn.Enabled    = false;
            }
        }

          // [버튼 거릭 시작 이벤트]
        private void startPreviewBtn_Click(object sender, EventArgs e)
        {
            // Recording and camera settings are enabled only once the preview has started; the
            // start button is disabled so Start cannot be called a second time.
            this.radWebCam.Start();
            recordingBtn.Enabled          = true;
            cameraSettingBtn.Enabled      = true;

            statusText.Text               = "카메라 프리뷰 시작";
            startPreviewBtn.Enabled       = false;
            isPreviewing                  = true;
        }

        // 카메라 프리뷰 중지
        private void stopPreviewBtn_Click(object sender, EventArgs e)
        {
            // Recording is stopped and its button label reset before the camera itself is stopped.
            if (this.radWebCam.IsRecording)
            {
                this.radWebCam.StopRecording();
                recordingBtn.Text = "녹화 시작";
            }
            this.radWebCam.Stop();

            // 프리뷰 대기 상태
            statusText.Text                = "카메라 프리뷰 종료";
            // Recording is disabled and the start button re-enabled, returning the form to the
            // same state it had before the preview began.
            recordingBtn.Enabled           = false;
            startPreviewBtn.Enabled        = true;
            isPreviewing                   = false;
        }
        
        // 동영상 레코딩
        private void recordingBtn_Click(object sender, EventArgs e)
        {
            // The folder is checked before both branches, so a stop click also needs the folder to
            // exist; if it is missing, the message box appears and recording continues.
            if(System.IO.Directory.Exists(saveFolder))
            {
                if (!this.radWebCam.IsRecording)
                {

                    //=====================================동영상 저장 위치 =================================
                    string recordingPath                = saveFolder + string.Format("\\패킹모니터_카메라테스트_{0}.mp4", DateTime.Now.ToString("yyyyMMdd_HHmmss"));
                    // RecordingFilePath must be set before StartRecording, because each recording
                    // takes the path current at that moment.
                    this.radWebCam.RecordingFilePath    = recordingPath;
                
                    this.radWebCam.StartRecording();

                    recordingBtn.Text           = "녹화 종료";
                    recordingBtn.Image          = Resources.stop_18x18;
                    statusText.Text             = "동영상 레코딩 시작";

                    // The start button stays disabled after recording stops; it was already
                    // disabled when the preview started.
                    startPreviewBtn.Enabled     = false;
                }
                else
                {
                    this.radWebCam.StopRecording();
                    
                    recordingBtn.Text       = "녹화 시작";
                    recordingBtn.Image      = Resources.record_18x18;
                    statusText.Text         = "동영상 레코딩 종료";
                }
            }
            else
            {
                // 녹화 파일 저장 폴더를 찾을 수 없습니다.
                RadMessageBox.Show(string.Format("저장 폴더에 접근할 수 없습니다. 확인 후, 다시 시도하시기 바랍니다.\n({0})", saveFolder), "레코딩", MessageBoxButtons.OK, RadMessageIcon.Error);
                return;
            }
        }

        // 녹화 파일 저장 폴더 열기
        private void openFolderBtn_Click(object sender, EventArgs e)
        {
            if(Directory.Exists(saveFolder))
            {
                // Hands the folder path to Process.Start, which opens the folder in the system
                // shell.
                Process.Start(saveFolder);
            }

            else
            {
                // 녹화 파일 저장 폴더를 찾을 수 없습니다.
                RadMessageBox.Show(string.Format("저장 폴더에 접근할 수 없습니다.\n({0})", saveFolder), "열기", MessageBoxButtons.OK, RadMessageIcon.Error);
                return;
            }
        }

        private void PreviewForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only recording is stopped on close; isPreviewing is reset so any caller reading it
            // sees the preview as ended.
            if (this.radWebCam.IsRecording)
            {
                this.radWebCam.StopRecording();
            }
            isPreviewing = false;
        }

        // 카메라(테스트) 폼 로드시 카메라 세팅값으로 초기화
        private void PreviewForm2_Load(object sender, EventArgs e)
        {
            // If SetCamera failed or was never called, the webcam is left uninitialized, and
            // SetCamera has already disabled the start button.
            if(isCameraSuccess)
            {
                // AutoStart is false, so Initialize only prepares the device and format; the
                // preview begins only when startPreviewBtn is clicked.
                this.radWebCam.Initialize(videoDevceInfo, videoFormatInfo, audioDevceInfo);
                log.Debug("Telerik Web Cam Initialized");
            }
        }

        // 오류 발생시
        private void radWebCam_CameraError(object sender, CameraErrorEventArgs e)
        {
            // 에러 이유 텍스트값 한글화
            // 피씨에 웹캠을 찾을수 없을때
            if (e.Error.ErrorState == CameraErrorState.NoCamera)
            {
                // 피씨에 웹캠을 찾을수 없을때
                e.Error.Message = "카메라를 찾을 수 없습니다.";
            }
            else if (e.Error.ErrorState == CameraErrorState.AccessDenied)
            {
                // 웹캠이 어는 프로세스에서 사용중일수때. 지금 프로그램에서 사용중일수도 있다.
                e.Error.Message = "카메라 연결이 거부되었습니다.";
            }
            else if (e.Error.ErrorState == CameraErrorState.CameraAlreadyInUse)
            {
                // Only these three error states get a Korean message; any other state keeps the
                // text supplied by the library.
                e.Error.Message = "카메라가 사용중입니다.";
            }
        }

        // 웹캠 상태 설정
        private void cameraSettingBtn_Click(object sender, EventArgs e)
        {
            // Opens the control's own settings dialog; the button is enabled only after the
            // preview has started.
            this.radWebCam.ShowSettingsDialog();
        }
    }
}
