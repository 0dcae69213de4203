/*
 * Shows a live camera preview through MediaFoundationNet and records it to MP4 files. The caller
 * runs SetCamera before the form loads. SetCamera matches the saved camera, audio and resolution
 * against the device lists. Load starts the preview only if all three were found. The record
 * button switches between starting and stopping a recording, and while recording a one-second
 * timer turns the recorder's frame count into a frames-per-second reading. Closing asks for
 * confirmation if a recording is running, then disposes the recorder.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

using log4net;
using IxnoRia.Properties;

using Telerik.WinControls;
using Telerik.WinControls.UI;

using VideoRecorder;

namespace IxnoRia.Setting
{
    public partial class PreviewForm_MediaFoundation2 : RadForm
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Taken from the settings in SetCamera; each click on record or open-folder checks again
        /// that the folder exists.
        /// </summary>
        private string saveFolder;
        /// <summary>
        /// Set to true only when camera, audio and resolution all matched; Load reads it to decide
        /// whether to start the camera.
        /// </summary>
        public bool isCameraSuccess = false;

        private MediaFoundationNet _mediaFoundationNet;

        private string _camera;
        private string _resolution;

        /// <summary>
        /// SizeChanged can fire during layout before the form is shown; until Shown sets this,
        /// those events are not passed to the recorder.
        /// </summary>
        private bool _form_shown = false;

        private System.Windows.Forms.Timer _fpsTimer;
        /// <summary>
        /// Time of the previous FPS tick; together with _frameCount it gives the frame delta over
        /// the last interval.
        /// </summary>
        private DateTime _startTime;
        /// <summary>
        /// Expected FPS from the settings; a measured rate below this minus one shows the warning
        /// icon.
        /// </summary>
        private int _frameRate;
        private long _frameCount;

        public PreviewForm_MediaFoundation2()
        {
            InitializeComponent();

            InitializeCustomComponent();
        }

        /// <summary>
        /// Colours the title bar and border from the global form settings, and creates the recorder
        /// that SetCamera later queries for device lists.
        /// </summary>
        private void InitializeCustomComponent()
        {
            log.Debug("START");

            this.FormElement.TitleBar.FillPrimitive.GradientStyle = Telerik.WinControls.GradientStyles.Solid;
            this.FormElement.TitleBar.FillPrimitive.BackColor = GlobalValues.FormSetting.ParentFormColor;
            this.FormElement.TitleBar.FillPrimitive.NumberOfColors = 1;
            this.FormElement.Border.ForeColor = GlobalValues.FormSetting.ParentFormBorderColor;

            this._mediaFoundationNet = new MediaFoundationNet();
        }

        /// <summary>
        /// Devices are matched by exact string equality. The resolution is rebuilt in the
        /// recorder's list format, so type "MJPG", 1280, 720 and 30 give "MJPG : 1280 X 720 [30
        /// FPS]", which must appear as is. On any miss, the status bar names each missing item,
        /// separated by commas, and recording is disabled.
        /// </summary>
        public void SetCamera(CameraSetting cameraSetting)
        {
            List<string> missingDevice = new List<string>();

            this.saveFolder = cameraSetting.saveFolder;

            //check camera
            List<string> cameraList = this._mediaFoundationNet.GetCameraList();
            int index = cameraList.IndexOf(cameraSetting.camera);
            if (index >= 0)
            {
                this._camera = cameraList[index];
            }
            else
            {
                missingDevice.Add("카메라");
            }

            //check audio
            List<string> audioList = this._mediaFoundationNet.GetAudioList();
            // Audio is only checked for presence; the matched name is not stored.
            int index_a = audioList.IndexOf(cameraSetting.audio);
            if (index_a < 0)
            {
                missingDevice.Add("오디오");
            }

            //check resolution
            string resolution = string.Format("{0} : {1} X {2} [{3} FPS]", cameraSetting.type, cameraSetting.resolutionWidth, cameraSetting.resolutionHeight, cameraSetting.resolutionFPS);
            // Without a matched camera the list is empty, so index_r is -1 and the resolution is
            // reported missing as well.
            List<string> resolutionList = index >= 0 ? this._mediaFoundationNet.GetResolutionList(cameraList[index]) : new List<string>();
            int index_r = resolutionList.IndexOf(resolution);
            if (index_r >= 0)
            {
                this._frameRate = cameraSetting.resolutionFPS;
                this._resolution = resolutionList[index_r];
            }
            else
            {
                missingDevice.Add("해상도");
            }

            if (index >= 0 && index_r >= 0 && index_a >= 0)
            {
                this.isCameraSuccess = true;

                log.Debug("카메라 설정 성공");
                this.cameraLabel.Text = string.Format("MF : {0} - {1}", cameraList[index], resolutionList[index_r]);
            }
            else
            {
                log.Error("카메라 설정 실패");

                statusText.Text = string.Format("{0} 설정에 오류가 있습니다.", string.Join(",", missingDevice));
                this.recordingBtn.Enabled = false;
            }
        }

        #region
        /// <summary>
        /// Toggles on the recorder's IsRecording state. The file name carries a timestamp to the
        /// second, and each start creates a fresh FPS timer.
        /// </summary>
        private void recordingBtn_Click(object sender, EventArgs e)
        {
            if (System.IO.Directory.Exists(this.saveFolder))
            {
                if (!this._mediaFoundationNet.IsRecording)
                {
                    string fileName = this.saveFolder + string.Format("\\{0}_{1}.mp4", "패킹모니터_카메라테스트", DateTime.Now.ToString("yyyyMMdd_HHmmss"));

                    this._mediaFoundationNet.StartRecording("", fileName);

                    this.recordingBtn.Text = "녹화 종료";
                    this.recordingBtn.Image = Resources.stop_18x18;

                    statusText.Text = string.Format("동영상 레코딩 시작");

                    StartFPSTimer();
                }
                else
                {
                    this._mediaFoundationNet.StopRecording();

                    this.recordingBtn.Text = "녹화 시작";
                    this.recordingBtn.Image = Resources.record_18x18;

                    statusText.Text = string.Format("동영상 레코딩 종료");

                    StopFPSTimer();
                }
            }
            else
            {
                RadMessageBox.Show(string.Format("저장 폴더에 접근할 수 없습니다. 확인 후, 다시 시도하시기 바랍니다.\n({0})", this.saveFolder), "레코딩", MessageBoxButtons.OK, RadMessageIcon.Error);
            }
        }

        private void openFolderBtn_Click(object sender, EventArgs e)
        {
            if (System.IO.Directory.Exists(this.saveFolder))
            {
                System.Diagnostics.Process.Start(this.saveFolder);
            }
            else
            {
                RadMessageBox.Show(string.Format("저장 폴더에 접근할 수 없습니다.\n({0})", this.saveFolder), "열기", MessageBoxButtons.OK, RadMessageIcon.Error);
            }
        }
        #endregion

        /// <summary>
        /// If recording, answering No cancels the close and returns before the recorder is
        /// disposed. Yes stops the recording and the timer first. In both the confirmed and the
        /// not-recording cases the recorder is disposed.
        /// </summary>
        private void PreviewForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            //close recorder
            if (this._mediaFoundationNet.IsRecording)
            {
                DialogResult dialogResult = RadMessageBox.Show("현재 동영상 촬영중입니다. 종료하시겠습니까?", "촬영중", MessageBoxButtons.YesNo, RadMessageIcon.Question);
                if (dialogResult == DialogResult.Yes)
                {
                    this._mediaFoundationNet.StopRecording();
                    StopFPSTimer();
                    _fpsTimer.Dispose();
                }
                else
                {
                    e.Cancel = true;
                    return;
                }
            }

            //close camera
            this._mediaFoundationNet.Dispose();
        }

        private void PreviewForm2_Load(object sender, EventArgs e)
        {
            if (this.isCameraSuccess)
            {
                // The panel's window handle is passed so that the preview renders inside
                // viewPanel.
                this._mediaFoundationNet.InitilaizeCarmera(this.viewPanel.Handle, _camera, _resolution);
                log.Debug("Telerik Web Cam Initialized");
            }
        }

        #region Camera Setting
        private void cameraSettingBtn_Click(object sender, EventArgs e)
        {
        }
        #endregion

        private void viewPanel_SizeChanged(object sender, EventArgs e)
        {
            if (!this._form_shown)
                return;

            // Keeps the rendered preview matched to the panel, which is anchored on all four sides
            // and grows with the form.
            this._mediaFoundationNet.UpdatePreviewSize(this.viewPanel.Width, this.viewPanel.Height);
        }

        #region FPS Timer
        private void PreviewForm_MediaFoundation2_Shown(object sender, EventArgs e)
        {
            this._form_shown = true;
        }
        /// <summary>
        /// Plain data carrier filled by the caller; codec is not read by this form.
        /// </summary>
        public class CameraSetting
        {
            public string camera;
            public string codec;
            public string audio;
            public string saveFolder;

            public string type;
            public int resolutionWidth;
            public int resolutionHeight;
            public int resolutionFPS;
        }

        /// <summary>
        /// Interval is one second; _startTime is set after Start so the first tick measures from
        /// here.
        /// </summary>
        private void StartFPSTimer()
        {
            _fpsTimer = new System.Windows.Forms.Timer();
            _fpsTimer.Interval = 1000; // Set the timer interval to 1 second
            _fpsTimer.Tick += FpsTimer_Tick;
            _fpsTimer.Start();
            _startTime = DateTime.Now; // Record the start time of the timer
        }
        private void StopFPSTimer()
        {
            _fpsTimer.Stop();
        }
        /// <summary>
        /// Rate equals frames since the last tick divided by the seconds elapsed, rounded. Example:
        /// 29 new frames in 1.0 s gives 29. With an expected 30 the threshold is 29, so 29 shows no
        /// warning but 28 does. The baseline then moves to this tick.
        /// </summary>
        private void FpsTimer_Tick(object sender, EventArgs e)
        {
            DateTime currentTime = DateTime.Now;
            TimeSpan elapsedTime = currentTime - _startTime;

            long currentCount = this._mediaFoundationNet.FrameCount;
            double frameRate = Math.Round((currentCount - _frameCount) / elapsedTime.TotalSeconds);

            if (frameRate < (this._frameRate - 1))
            {
                this.fpsLabelElement.Image = Resources.warning_20x20;
            }
            else
            {
                this.fpsLabelElement.Image = null;
            }

            this.fpsLabelElement.Text = string.Format(" {0} FPS", frameRate);

            _startTime = currentTime;
            _frameCount = currentCount;
        }
        #endregion
    }
}
