/*
 * Tests one camera setup. SetCamera checks the configured video device, codec, audio device and
 * resolution against the lists PreviewCapture reports, applies each one it finds and collects the
 * names of those it could not find. The preview button draws the ffmpeg preview into viewPanel and
 * enables the record and camera-options buttons. The record button uses PreviewCapture.isRecording
 * to switch between starting and stopping an ffmpeg capture to a time-stamped .mp4 in saveFolder.
 * Closing the form stops any recording and then the preview. SetCamera should be called before the
 * buttons are used because it supplies saveFolder.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using log4net;

using Telerik.WinControls;
using Telerik.WinControls.UI;
using IxnoRia.Camera;

namespace IxnoRia.Setting
{
    public partial class PreviewForm : RadForm
    {
        /// <summary>
        /// The logger is named after the declaring type, which is found by reflection.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Created once in the constructor and shared by every handler, so all preview and
        /// recording state lives in this one object.
        /// </summary>
        private PreviewCapture previewCapture;

        /// <summary>
        /// Only SetCamera assigns this. While it is still null, Directory.Exists returns false, so
        /// both folder handlers show their error box.
        /// </summary>
        private string saveFolder;
        /// <summary>
        /// Set to true when the preview starts and back to false on closing, and it is public so
        /// callers can read it.
        /// </summary>
        public bool isPreviewing = false;

        /// <summary>
        /// Becomes true only when all four per-part flags below are true.
        /// </summary>
        private bool camera_success = false;
        private bool camera_success_video = false;
        private bool camera_success_audio = false;
        private bool camera_success_codec = false;
        private bool camera_success_resolution = false;

        public PreviewForm()
        {
            InitializeComponent();

            previewCapture = new PreviewCapture();
        }

        public void SetCamera(CameraSetting cameraSetting)
        {
            // Collects the names of the parts that failed, for the status strip message.
            var resultMessage = new List<string>();

            // Needs an exact match in the device list. When there is no match, the filter is not
            // set and the part is only logged and reported.
            if (previewCapture.getVideoDevices().IndexOf(cameraSetting.camera) >= 0)
            {
                log.Debug(string.Format("카메라 초기화 (비디오) : 성공({0})", cameraSetting.camera));

                previewCapture.setVideoDeviceFilter(cameraSetting.camera);
                camera_success_video = true;
            }
            else
            {
                log.Error(string.Format("카메라 초기화 (비디오) : 오류 ({0})", cameraSetting.camera));

                resultMessage.Add("카메라");
            }

            if (previewCapture.getVideoCodecs().IndexOf(cameraSetting.codec) >= 0)
            {
                log.Debug(string.Format("카메라 초기화 (코덱) : 성공({0})", cameraSetting.codec));

                previewCapture.setVideoCodecFilter(cameraSetting.codec);
                camera_success_codec = true;
            }
            else
            {
                log.Error(string.Format("카메라 초기화 (코덱) : 오류({0})", cameraSetting.codec));

                resultMessage.Add("코덱");
            }

            if (previewCapture.getAudioDevices().IndexOf(cameraSetting.audio) >= 0)
            {
                log.Debug(string.Format("카메라 초기화 (오디오) : 성공({0})", cameraSetting.audio));

                previewCapture.setAudioDeviceFilter(cameraSetting.audio);
                camera_success_audio = true;
            }
            else
            {
                log.Error(string.Format("카메라 초기화 (오디오) : 오류({0})", cameraSetting.audio));
                resultMessage.Add("오디오");
            }

            ArrayList cameraResultion = previewCapture.getResolution(cameraSetting.camera);
            // Built in the same format as the entries of getResolution, for an exact lookup. For
            // example, type T at 1280, 720 and 30 gives "T : 1280 X 720 [30 FPS]".
            string resultionString = string.Format("{0} : {1} X {2} [{3} FPS]", cameraSetting.type, cameraSetting.resolutionWidth, cameraSetting.resolutionHeight, cameraSetting.resolutionFPS);
            if (cameraResultion.IndexOf(resultionString) >= 0)
            {
                log.Debug(string.Format("카메라 초기화 (해상도) : 성공({0})", resultionString));

                previewCapture.SetResultion(cameraSetting.type, cameraSetting.resolutionWidth, cameraSetting.resolutionHeight, cameraSetting.resolutionFPS);
                camera_success_resolution = true;
            }
            else
            {
                log.Error(string.Format("카메라 초기화 (해상도) : 오류({0})", resultionString));

                resultMessage.Add("해상도");
            }

            if (camera_success_audio && camera_success_codec && camera_success_resolution && camera_success_video)
            {
                camera_success = true;
            }

            this.saveFolder = cameraSetting.saveFolder;

            // Shows the requested settings whether or not they matched.
            this.cameraLabel.Text = string.Format("{0} - {1} : {2} X {3} [{4}FPS]", cameraSetting.camera, cameraSetting.type, cameraSetting.resolutionWidth, cameraSetting.resolutionHeight, cameraSetting.resolutionFPS);

            // On failure the failed part names are joined with commas, for example "카메라,해상도", into
            // the status message.
            if (!camera_success) {
                this.statusText.Text = string.Format("{0} 설정에 오류가 있습니다.", string.Join(",", resultMessage));
            }
        }

    
        private void startPreviewBtn_Click(object sender, EventArgs e)
        {
            // ffmpeg 이용
            previewCapture.startPreview_ffmpeg(viewPanel);

            // Recording and camera options stay disabled until a preview exists. Disabling the
            // preview button stops a second preview from being started.
            this.recordingBtn.Enabled = true;
            this.cameraSettingBtn.Enabled = true;

            statusText.Text = "카메라 프리뷰 시작";

            this.startPreviewBtn.Enabled = false;

            isPreviewing = true;
            
        }

        private void recordingBtn_Click(object sender, EventArgs e)
        {
            // The folder is checked on every click, so a folder removed after SetCamera is caught
            // here.
            if (Directory.Exists(saveFolder))
            {
                if (!previewCapture.isRecording)
                {
                    // The timestamp has one-second resolution, so two recordings started within
                    // the same second get the same path.
                    string saveFilePath = saveFolder + string.Format("\\패킹모니터_카메라테스트_{0}.mp4", DateTime.Now.ToString("yyyyMMdd_HHmmss"));

                    previewCapture.startCapture_ffmpeg("", saveFilePath);

                    // Text and image are swapped so this same button now stops the recording. The
                    // else branch restores them.
                    this.recordingBtn.Text = "녹화 종료";
                    this.recordingBtn.Image = IxnoRia.Properties.Resources.stop_18x18;

                    this.statusText.Text = "동영상 레코딩 시작";

                    this.startPreviewBtn.Enabled = false;
                }
                else
                {
                    previewCapture.stopCapture_ffmpeg();

                    this.recordingBtn.Text = "녹화 시작";
                    this.recordingBtn.Image = IxnoRia.Properties.Resources.record_18x18;

                    this.statusText.Text = "동영상 레코딩 종료";
                }
            }
            else
            {
                RadMessageBox.Show(string.Format("저장 폴더에 접근할 수 없습니다. 확인 후, 다시 시도하시기 바랍니다.\n({0})", saveFolder), "레코딩", MessageBoxButtons.OK, RadMessageIcon.Error);
            }
        }

        private void openFolderBtn_Click(object sender, EventArgs e)
        {
            if (Directory.Exists(this.saveFolder))
            {
                // Passing a folder path to Process.Start opens it in the shell's file browser.
                System.Diagnostics.Process.Start(this.saveFolder);
            }
            else
            {
                RadMessageBox.Show(string.Format("저장 폴더에 접근할 수 없습니다.\n({0})", saveFolder), "열기", MessageBoxButtons.OK, RadMessageIcon.Error);
            }
        }

        private void PreviewForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Any recording is stopped before the preview it depends on is torn down.
            if (previewCapture.isRecording)
            {
                previewCapture.stopCapture();
            }

            previewCapture.stopPreview();

            isPreviewing = false;
        }

        private void cameraSettingBtn_Click(object sender, EventArgs e)
        {
            previewCapture.ShowCameraOption();
        }

        private void viewPanel_SizeChanged(object sender, EventArgs e)
        {
            // Redraws the video so it fits the panel's new size.
            previewCapture.UpdateVideo_VMR9(viewPanel);
        }

        /// <summary>
        /// Plain settings holder. Its type, size and FPS values must match the device's resolution
        /// list exactly, or SetCamera reports a resolution error.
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
    }
}
