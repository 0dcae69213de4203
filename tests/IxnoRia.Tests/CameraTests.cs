using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using IxnoRia.Camera;
using IxnoRia.Common;
using IxnoRia.GlobalValues;
using IxnoRia.Setting;
using Telerik.WinControls.UI;
using VideoRecorder;
using Xunit;

namespace IxnoRia.Tests
{
    /// <summary>
    /// The camera engines as the recording screens call them (DirectShow clip -> Compressor -> mp4; Media Foundation
    /// clip -> FileSync), and the settings' camera test screens. Clips are checked with ffprobe/ffmpeg.
    /// </summary>
    public class CameraTests
    {
        private static string NewFolder(string name)
        {
            TestEnv.LogIn();
            string folder = Path.Combine(TestEnv.Folder, name + "-" + DateTime.Now.Ticks);
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>
        /// A queue raises its start/finish events through the creating thread's context; xunit's posts them to the
        /// thread pool, out of order and late. Without one they are raised in order on the queue's threads.
        /// </summary>
        private static void NoContext()
        {
            SynchronizationContext.SetSynchronizationContext(null);
        }

        private static void AssertClip(string file, int width, int height, double seconds)
        {
            // ffprobe's codec, width, height and duration of the clip's video
            Dictionary<string, string> clip = TestEnv.Probe(file, "-select_streams v:0 -show_entries stream=codec_name,width,height:format=duration");
            Assert.Equal("h264", clip["codec_name"]);
            Assert.Equal(width.ToString(), clip["width"]);
            Assert.Equal(height.ToString(), clip["height"]);
            Assert.InRange(double.Parse(clip["duration"], System.Globalization.CultureInfo.InvariantCulture), seconds - 0.8, seconds + 0.8);
        }

        /// <summary>
        /// Dark (text) pixels of a 640-wide frame at the seek position, in the rows of overlay line n (the engines draw
        /// the time, the tracking number, then product line 0, 1 ... 17 rows apart from row 50, black on the
        /// test picture's bright colour bars).
        /// </summary>
        private static int TextInLine(string file, string seek, int line)
        {
            ProcessStartInfo psi = new ProcessStartInfo("ffmpeg", seek + " -v error -i \"" + file + "\" -frames:v 1 -f rawvideo -pix_fmt rgb24 -")
            { UseShellExecute = false, RedirectStandardOutput = true };
            byte[] rgb;
            using (Process p = Process.Start(psi))
            using (MemoryStream ms = new MemoryStream())
            {
                p.StandardOutput.BaseStream.CopyTo(ms);
                p.WaitForExit();
                rgb = ms.ToArray();
            }
            int dark = 0;
            for (int y = 52 + 17 * line; y < 66 + 17 * line; y++)
                for (int x = 10; x < 250; x++)
                {
                    int i = (y * 640 + x) * 3;
                    if (rgb[i] < 80 && rgb[i + 1] < 80 && rgb[i + 2] < 80) dark++;
                }
            return dark;
        }

        private static Panel NewPreviewWindow(Ui ui)
        {
            return ui.Run(() =>
            {
                Form form = new Form { ClientSize = new System.Drawing.Size(400, 300) };
                Panel panel = new Panel { Dock = DockStyle.Fill };
                form.Controls.Add(panel);
                form.Show();
                return panel;
            });
        }

        [Fact]
        public void DirectShowClipWithProductsIsCompressedToMp4()
        {
            GlobalValue.Recording.SAVE_PATH = NewFolder("ds");
            GlobalValue.Recording.USE_VIDEO_SYNC = false;
            string tracking = "600000000001";
            string avi = Path.Combine(GlobalValue.Recording.SAVE_PATH, tracking + ".avi");
            using (Ui ui = new Ui())
            {
                Panel viewPanel = NewPreviewWindow(ui);
                // PackingRecordForm_DirectShow2: InitializeCamera, Load (preview), scanning (capture, product lines)
                PreviewCapture_smarttee2 previewCapture = ui.Run(() =>
                {
                    PreviewCapture_smarttee2 capture = new PreviewCapture_smarttee2();
                    string camera = (string)capture.getVideoDevices()[0];
                    capture.setVideoDeviceFilter(camera);
                    Assert.True(capture.setVideoCodecFilter("x264vfw - H.264/MPEG-4 AVC codec"));
                    capture.setAudioDeviceFilter((string)capture.getAudioDevices()[0]);
                    Assert.Contains("MJPG : 640 X 480 [30 FPS]", capture.getResolution(camera).Cast<string>());
                    capture.SetResultion("MJPG", 640, 480, 30);
                    capture.startPreview(viewPanel);
                    capture.startCapture(tracking, string.Format("{0}\\{1}", GlobalValue.Recording.SAVE_PATH, tracking + ".avi"));
                    return capture;
                });
                Thread.Sleep(1000);
                ui.Run(() =>
                {
                    previewCapture.AddProductList(0, "P-001", "테스트 상품", 1);
                    previewCapture.AddProductList(0, "P-001", "테스트 상품", 1);
                    previewCapture.AddProductList(1, "SN-0001", "", 1);
                    previewCapture.AddProductList(2, "8800000000001", "", 1);
                });
                Thread.Sleep(1500);
                ui.Run(() => { previewCapture.stopCapture(); Assert.False(previewCapture.isRecording); });
                ui.Run(() => { previewCapture.stopPreview(); previewCapture.Dispose(); });
            }

            Assert.Equal(0, TextInLine(avi, "-ss 0.3", 0));
            for (int line = 0; line < 3; line++)
                Assert.True(TextInLine(avi, "-sseof -0.3", line) > 100, "product line " + line + " is not in the picture");

            // finishPacking: packing_record gets {tracking}.mp4 and the compressor makes it from the avi
            List<string> events = new List<string>();
            NoContext();
            Compressor compressor = new Compressor();
            compressor.startCompressorEvent += () => events.Add("start");
            compressor.finishCompressorEvent += () => events.Add("finish");
            compressor.Add(tracking);
            Assert.True(compressor.IsThreading);
            for (int i = 0; i < 300 && compressor.IsThreading; i++) Thread.Sleep(100);
            Assert.Equal(new[] { "start", "finish" }, events);
            Assert.False(File.Exists(avi));
            AssertClip(Path.ChangeExtension(avi, ".mp4"), 640, 480, 2.5);
        }

        [Fact]
        public void MediaFoundationClipShowsProductsAddedAndRemoved()
        {
            string folder = NewFolder("mf");
            string mp4 = Path.Combine(folder, "600000000002.mp4");
            using (Ui ui = new Ui())
            {
                Panel previewPanel = NewPreviewWindow(ui);
                // PackingRecordForm_MediaFoundation2: Load (camera), scanning (recording, product lines), unpack all, finish
                MediaFoundationNet mf = ui.Run(() =>
                {
                    MediaFoundationNet net = new MediaFoundationNet();
                    string camera = net.GetCameraList()[0];
                    Assert.Contains("YUY2 : 640 X 480 [30 FPS]", net.GetResolutionList(camera));
                    net.InitilaizeCarmera(previewPanel.Handle, camera, "YUY2 : 640 X 480 [30 FPS]");
                    net.StartRecording("600000000002", string.Format(@"{0}\{1}", folder, "600000000002.mp4"));
                    Assert.True(net.IsRecording);
                    return net;
                });
                Thread.Sleep(500);
                ui.Run(() =>
                {
                    mf.AddProductList(0, "P-001", "테스트 상품", 1);
                    mf.AddProductList(0, "P-002", "두번째 상품", 2);
                });
                Thread.Sleep(1200);
                ui.Run(() => mf.RemoveProductList(0, "P-001", "테스트 상품", 0));
                Thread.Sleep(1300);
                ui.Run(() =>
                {
                    Assert.True(mf.FrameCount > 50);
                    mf.StopRecording();
                    Assert.False(mf.IsRecording);
                    mf.Dispose();
                });
            }

            AssertClip(mp4, 640, 480, 3.0);
            Assert.Equal(0, TextInLine(mp4, "-ss 0.2", 0));
            Assert.True(TextInLine(mp4, "-ss 1.4", 1) > 100, "the second product line is not in the picture");
            Assert.True(TextInLine(mp4, "-sseof -0.3", 0) > 100, "the product left is not in the picture");
            Assert.Equal(0, TextInLine(mp4, "-sseof -0.3", 1));
        }

        [Fact]
        public void FileSyncCopiesFinishedVideosToTheSyncFolder()
        {
            GlobalValue.Recording.SAVE_PATH = NewFolder("save");
            File.WriteAllText(Path.Combine(GlobalValue.Recording.SAVE_PATH, "600000000003.mp4"), "video");
            List<string> events = new List<string>();
            NoContext();
            FileSync fileSync = new FileSync();
            fileSync.startFileSyncEvent += () => events.Add("start");
            fileSync.finishFileSyncEvent += () => events.Add("finish");

            // a sync folder that cannot be reached: nothing is copied, the queue still finishes
            GlobalValue.Recording.SYNC_PATH = Path.Combine(GlobalValue.Recording.SAVE_PATH, "none");
            fileSync.Add("600000000003.mp4");
            for (int i = 0; i < 50 && events.Count < 2; i++) Thread.Sleep(100);
            Assert.False(Directory.Exists(GlobalValue.Recording.SYNC_PATH));

            GlobalValue.Recording.SYNC_PATH = NewFolder("sync");
            fileSync.Add("600000000003.mp4");
            for (int i = 0; i < 50 && events.Count < 4; i++) Thread.Sleep(100);
            Assert.Equal("video", File.ReadAllText(Path.Combine(GlobalValue.Recording.SYNC_PATH, "600000000003.mp4")));
            Assert.Equal(new[] { "start", "finish", "start", "finish" }, events);
        }

        /// <summary>
        /// 설정 -> 카메라 tab: the camera, codec, microphone and resolution picked from the engine's lists, 카메라 테스트;
        /// in the test screen 카메라 ON (DirectShow), 녹화 시작, 녹화 종료.
        /// </summary>
        [Theory]
        [InlineData(false, "MJPG : 1280 X 720 [30 FPS]", ".avi")]
        [InlineData(true, "YUY2 : 640 X 480 [30 FPS]", ".mp4")]
        public void CameraTestRecordsAClip(bool fast, string resolution, string extension)
        {
            string folder = NewFolder("cameratest");
            GlobalValue.Recording.USE_FAST_RECORDING = fast;
            using (Ui ui = new Ui())
            {
                ui.Run(() =>
                {
                    MainForm main = new MainForm();
                    main.Show();
                    Forms.Get<ToolStripMenuItem>(main, "settingMenuItem").PerformClick();
                    GeneralSettingForm settings = main.MdiChildren.OfType<GeneralSettingForm>().Single();
                    Forms.Get<RadPageView>(settings, "generalSettingPageView").SelectedPage = Forms.Get<RadPageViewPage>(settings, "cameraPageViewPage");
                    foreach (string name in new[] { "cameraCBox", "codecCBox", "audioCBox" })
                    {
                        RadDropDownList list = Forms.Get<RadDropDownList>(settings, name);
                        list.SelectedIndex = list.Items.Count - 1;
                    }
                    RadDropDownList resolutions = Forms.Get<RadDropDownList>(settings, "resolutionDropDownList");
                    resolutions.SelectedIndex = resolutions.Items.IndexOf(resolution);
                    Forms.Get<RadBrowseEditor>(settings, "saveFolderBrowseEditor").Value = folder;
                    RadButton cameraTestBtn = Forms.Get<RadButton>(settings, "cameraTestBtn");
                    settings.BeginInvoke(new Action(cameraTestBtn.PerformClick));
                });
                Form test = null;
                ui.WaitFor(() => (test = Application.OpenForms.OfType<RadForm>().FirstOrDefault(f => f.Text == "카메라테스트" && f.Visible)) != null);
                Assert.IsType(fast ? typeof(PreviewForm_MediaFoundation2) : typeof(PreviewForm_DirectShow), test);
                Assert.Equal("", ui.Run(() => Forms.Get<RadLabelElement>(test, "statusText").Text));
                if (!fast) ui.Run(() => Forms.Get<RadButton>(test, "startPreviewBtn").PerformClick());
                ui.Run(() => Forms.Get<RadButton>(test, "recordingBtn").PerformClick());
                Thread.Sleep(2500);
                Assert.InRange(int.Parse(ui.Run(() => Forms.Get<RadLabelElement>(test, "fpsLabelElement").Text).Replace(" FPS", "")), 1, 31);
                ui.Run(() => Forms.Get<RadButton>(test, "recordingBtn").PerformClick());
                Assert.Equal("동영상 레코딩 종료", ui.Run(() => Forms.Get<RadLabelElement>(test, "statusText").Text));
                ui.Run(() => test.Close());
            }
            string clip = Directory.GetFiles(folder).Single();
            Assert.Matches(@"패킹모니터_카메라테스트_\d{8}_\d{6}\" + extension + "$", clip);
            string[] size = resolution.Split(':')[1].Split('[')[0].Split('X');
            AssertClip(clip, int.Parse(size[0]), int.Parse(size[1]), 2.5);
        }

        /// <summary>A setting naming a camera that is not there, opened as the settings' camera test opens the screens.</summary>
        [Fact]
        public void CameraTestRefusesAnUnknownCamera()
        {
            using (Ui ui = new Ui())
            {
                foreach (Func<RadForm> open in new Func<RadForm>[]
                {
                    () =>
                    {
                        PreviewForm_DirectShow form = new PreviewForm_DirectShow();
                        form.SetCamera(new PreviewForm_DirectShow.CameraSetting { camera = "없는 카메라", codec = "x264vfw - H.264/MPEG-4 AVC codec", audio = "Synthetic Microphone", saveFolder = TestEnv.Folder, type = "MJPG", resolutionWidth = 640, resolutionHeight = 480, resolutionFPS = 30 });
                        return form;
                    },
                    () =>
                    {
                        PreviewForm_MediaFoundation2 form = new PreviewForm_MediaFoundation2();
                        form.SetCamera(new PreviewForm_MediaFoundation2.CameraSetting { camera = "없는 카메라", codec = "", audio = "Synthetic Microphone", saveFolder = TestEnv.Folder, type = "YUY2", resolutionWidth = 640, resolutionHeight = 480, resolutionFPS = 30 });
                        return form;
                    },
                })
                {
                    RadForm test = ui.Run(() => { RadForm form = open(); SynchronizationContext.Current.Post(_ => form.ShowDialog(), null); return form; });
                    ui.WaitFor(() => test.Visible);
                    Assert.Equal("카메라,해상도 설정에 오류가 있습니다.", ui.Run(() => Forms.Get<RadLabelElement>(test, "statusText").Text));
                    Assert.False(ui.Run(() => Forms.Get<RadButton>(test, "recordingBtn").Enabled));
                    ui.Run(() => test.Close());
                }
            }
        }
    }
}
