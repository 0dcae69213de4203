/*
 * Drives a camera test window: SetCamera checks each requested video device, codec, audio device
 * and capture format against the lists offered by the PreviewCapture_smarttee instance and applies
 * only the ones found, then the buttons start preview, toggle recording to an AVI file in the save
 * folder, open that folder or show the camera's own options. The expected order is SetCamera, then
 * the preview button, then the recording button, which the preview button enables. While
 * recording, a one-second timer reads the capture's frame counter to show the measured rate in the
 * status bar. Closing the form stops recording and preview and disposes the capture object.
 */
using log4net;
using IxnoRia.Camera;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;

namespace IxnoRia.Setting
{
    public partial class PreviewForm_DirectShow : Telerik.WinControls.UI.RadForm
    {


        /// <summary>
        /// Created in the constructor and used by every handler; set to null once the form closes.
        /// </summary>
        PreviewCapture_smarttee previewCapture;

        /// <summary>
        /// Holds the values SetCamera looks up; the type and resolution fields must match an entry
        /// of getResolution exactly once formatted.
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

        private string saveFolder;
        /// <summary>
        /// Set true when preview starts and false on close; nothing in this class reads it.
        /// </summary>
        public bool isPreviewing = false;

        private readonly static ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Becomes true only when all four checks below succeed.
        /// </summary>
        bool camera_success = false;
        bool camera_success_video = false;
        bool camera_success_audio = false;
        bool camera_success_codec = false;
        bool camera_success_resolution = false;

        /// <summary>
        /// Runs only while recording; it is started by the record button and stopped by the stop
        /// button or on close.
        /// </summary>
        private Timer fpsTimer;
        private DateTime startTime;
        /// <summary>
        /// Target rate taken from the matched format; it stays 0 if the format check fails, which
        /// turns off the low-rate warning.
        /// </summary>
        private int frameRate = 0;
        private long frameCount;

        public PreviewForm_DirectShow()
        {
            InitializeComponent();
            previewCapture = new PreviewCapture_smarttee();
        }


        //카메라 설정
        public void SetCamera(CameraSetting cameraSetting)
        {
            // Collects the names of failed parts so one status message can list them all; a failed
            // part is logged and skipped but does not stop the remaining checks.
            List<string> error = new List<string>();

            //비디오 설정
            if (previewCapture.getVideoDevices().IndexOf(cameraSetting.camera) >= 0)
            {
                log.Debug(string.Format("카메라 초기화 (비디오) : 성공({0})", cameraSetting.camera));
                previewCapture.setVideoDeviceFilter(cameraSetting.camera);
                camera_success_video = true;
            }
            else
            {
                log.Error(string.Format("카메라 초기화 (비디오) : 오류 ({0})", cameraSetting.camera));
                error.Add("카메라");
            }

            //코덱 설정
            if (previewCapture.getVideoCodecs().IndexOf(cameraSetting.codec) >= 0)
            {
                log.Debug(string.Format("카메라 초기화 (코덱) : 성공({0})", cameraSetting.codec));
                previewCapture.setVideoCodecFilter(cameraSetting.codec);
                camera_success_codec = true;
            }
            else
            {
                log.Error(string.Format("카메라 초기화 (코덱) : 오류({0})", cameraSetting.codec));
                error.Add("코덱");
            }

            //오디오 설정
            if (previewCapture.getAudioDevices().IndexOf(cameraSetting.audio) >= 0)
            {
                log.Debug(string.Format("카메라 초기화 (오디오) : 성공({0})", cameraSetting.audio));
                previewCapture.setAudioDeviceFilter(cameraSetting.audio);
                camera_success_audio = true;
            }
            else
            {
                log.Error(string.Format("카메라 초기화 (오디오) : 오류({0})", cameraSetting.audio));
                error.Add("오디오");
            }

            //해상도 설정
            ArrayList devCaps = previewCapture.getResolution(cameraSetting.camera);
            // Rebuilds the text form of a format so it can be found by exact match; type "T",
            // 1280, 720 and 30 give "T : 1280 X 720 [30 FPS]".
            string defaultCap = string.Format("{0} : {1} X {2} [{3} FPS]", cameraSetting.type, cameraSetting.resolutionWidth, cameraSetting.resolutionHeight, cameraSetting.resolutionFPS);
            if (devCaps.IndexOf(defaultCap) >= 0)
            {
                log.Debug(string.Format("카메라 초기화 (해상도) : 성공({0})", defaultCap));
                previewCapture.SetResultion(cameraSetting.type, cameraSetting.resolutionWidth, cameraSetting.resolutionHeight, cameraSetting.resolutionFPS);
                frameRate = cameraSetting.resolutionFPS;
                camera_success_resolution = true;
            }
            else
            {
                log.Error(string.Format("카메라 초기화 (해상도) : 오류({0})", defaultCap));
                error.Add("해상도");
            }

            // 모든 초기화가 성공했을 경우
            if (camera_success_audio && camera_success_codec && camera_success_resolution && camera_success_video)
            {
                camera_success = true;
            }

            saveFolder = cameraSetting.saveFolder; //저장폴더

            this.cameraLabel.Text = string.Format("DS : {0} - {1} : {2} X {3} [{4}FPS]", cameraSetting.camera, cameraSetting.type, cameraSetting.resolutionWidth, cameraSetting.resolutionHeight, cameraSetting.resolutionFPS);
            // The label shows the requested settings even when some were not applied.
            if (!camera_success)
            {
                this.statusText.Text = string.Format("{0} 설정에 오류가 있습니다.", string.Join(",", error));
            }
        }

        private void startPreviewBtn_Click(object sender, EventArgs e)
        {
            // Preview is drawn into viewPanel, which viewPanel_SizeChanged later passes back to
            // the capture object.
            previewCapture.startPreview(viewPanel);
            this.recordingBtn.Enabled = true;
            this.cameraSettingBtn.Enabled = true;
            this.statusText.Text = "카메라 프리뷰 시작";
            this.startPreviewBtn.Enabled = false;
            isPreviewing = true;

        }

        private void recordingBtn_Click(object sender, EventArgs e)
        {
            // Recording is allowed only while the save folder exists; otherwise an error box is
            // shown and the state is unchanged.
            if (System.IO.Directory.Exists(this.saveFolder))
            {
                if (!previewCapture.isRecording)
                {
                    // The file name carries the current time to the second, so each new recording
                    // gets its own file unless two start within the same second.
                    string temp_filename = this.saveFolder + string.Format(@"\패킹모니터_카메라테스트_{0}.avi", DateTime.Now.ToString("yyyyMMdd_HHmmss"));
                    previewCapture.startCapture("", temp_filename);

                    this.recordingBtn.Text = "녹화 종료";
                    this.recordingBtn.Image = Properties.Resources.stop_18x18;
                    this.statusText.Text = "동영상 레코딩 시작";

                    this.startPreviewBtn.Enabled = false;

                    StartFPSTimer();
                }
                else
                {
                    previewCapture.stopCapture();

                    this.recordingBtn.Text = "녹화 시작";
                    this.recordingBtn.Image = Properties.Resources.record_18x18;
                    this.statusText.Text = "동영상 레코딩 종료";

                    StopFPSTimer();
                }
            }
            else
            {
                Telerik.WinControls.RadMessageBox.Show(string.Format("저장 폴더에 접근할 수 없습니다. 확인 후, 다시 시도하시기 바랍니다.\n({0})", this.saveFolder), "레코딩", MessageBoxButtons.OK, Telerik.WinControls.RadMessageIcon.Error);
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
                Telerik.WinControls.RadMessageBox.Show(string.Format("저장 폴더에 접근할 수 없습니다.\n({0})", this.saveFolder), "열기", MessageBoxButtons.OK, Telerik.WinControls.RadMessageIcon.Error);
            }
        }

        private void PreviewForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Recording is ended first so the timer and file are stopped before preview is torn
            // down.
            if (this.previewCapture.isRecording)
            {
                this.previewCapture.stopCapture();
                StopFPSTimer();
            }
            this.previewCapture.stopPreview();
            this.isPreviewing = false;

            if (previewCapture != null)
            {
                previewCapture.Dispose();
                previewCapture = null;
            }
        }

        private void cameraSettingBtn_Click(object sender, EventArgs e)
        {
            previewCapture.ShowCameraOption();
        }

        private void viewPanel_SizeChanged(object sender, EventArgs e)
        {
            // The null check guards size events raised after the form has closed and the capture
            // object was released.
            if (previewCapture != null)
            {
                previewCapture.UpdateVideo(viewPanel);
            }
        }

        #region "FPS 확인"
        /// <summary>
        /// A new Timer is made on each start; startTime marks the start of the first one-second
        /// window.
        /// </summary>
        private void StartFPSTimer()
        {
            // Initialize and start the FPS timer
            fpsTimer = new Timer();
            fpsTimer.Interval = 1000; // 1 second
            fpsTimer.Tick += FpsTimer_Tick;
            fpsTimer.Start();
            startTime = DateTime.Now;
        }

        private void StopFPSTimer()
        {
            // Stop the FPS timer
            fpsTimer.Stop();
        }

        /// <summary>
        /// Measures frames over the real elapsed time since the last tick rather than assuming
        /// exactly one second.
        /// </summary>
        private void FpsTimer_Tick(object sender, EventArgs e)
        {
            DateTime currentTime = DateTime.Now;
            TimeSpan elapsedTime = currentTime - startTime;

            // Calculate FPS
            long processedFrames = this.previewCapture.FrameCount;
            // Frames added since the last tick: the counter is cumulative, so the previous reading
            // is subtracted.
            var i = processedFrames - frameCount;
            // Example: 29 new frames over 1.02 s gives 28.4, rounded to 28.
            double fps = Math.Round(i / elapsedTime.TotalSeconds);

            // With frameRate 30 the warning icon appears at 28 FPS or below, since 29 is not below
            // 29.
            if (fps < (frameRate - 1))
            {
                fpsLabelElement.Image = Properties.Resources.warning_20x20;
            }
            else
            {
                fpsLabelElement.Image = null;
            }

            fpsLabelElement.Text = string.Format(" {0} FPS", fps);

            // Reset the timer for the next second
            startTime = currentTime;
            // Storing this reading makes the next tick count only frames from the new window.
            frameCount = processedFrames;
        }
        #endregion

    }
}
