// Stand-in for Telerik UI for WinForms (RadWebCam and the Media Foundation device/format infos): only the members IxnoRia calls; written from its callers.
// The machine's camera is a synthetic one: it films a moving test picture (colour bars, a moving box and the
// time); recording pipes the shown frames as raw BGRA into ffmpeg, which writes the file.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Telerik.Windows.MediaFoundation;

namespace Telerik.Windows.MediaFoundation
{
    public class MediaFoundationDeviceInfo
    {
        public MediaFoundationDeviceInfo(string friendlyName, string symbolicLink)
        {
            FriendlyName = friendlyName;
            SymbolicLink = symbolicLink;
        }

        public string FriendlyName { get; }
        public string SymbolicLink { get; }
        public override string ToString() => FriendlyName;
    }

    public class MediaFoundationVideoFormatInfo
    {
        public MediaFoundationVideoFormatInfo(string subType, int width, int height, int frameRate)
        {
            SubTypeDisplayName = subType;
            FrameSizeWidth = width;
            FrameSizeHeight = height;
            FrameRate = frameRate;
        }

        public string SubTypeDisplayName { get; }
        public int FrameSizeWidth { get; }
        public int FrameSizeHeight { get; }
        public int FrameRate { get; }
        public override string ToString() => $"{SubTypeDisplayName} : {FrameSizeWidth} X {FrameSizeHeight} [{FrameRate} FPS]";
    }
}

namespace Telerik.WinControls.UI
{
    public enum CameraErrorState { NoCamera, AccessDenied, CameraAlreadyInUse, Unknown }

    public class CameraError
    {
        public CameraError(CameraErrorState state, string message) { ErrorState = state; Message = message; }
        public CameraErrorState ErrorState { get; }
        /// <summary>The text the control shows; a handler may replace it.</summary>
        public string Message { get; set; }
    }

    public class CameraErrorEventArgs : EventArgs
    {
        public CameraErrorEventArgs(CameraError error) { Error = error; }
        public CameraError Error { get; }
    }

    public class RadWebCamElement : RadItem
    {
        public RadButtonElement ToggleRecordingButton { get; } = new RadButtonElement { Text = "REC" };
        public RadButtonElement TakeSnapshotButton { get; } = new RadButtonElement { Text = "Snapshot" };
        public RadButtonElement SettingsButton { get; } = new RadButtonElement { Text = "Settings" };
    }

    /// <summary>
    /// Shows the camera picture, scaled to fit; the control panel below it holds the record, snapshot and
    /// settings buttons that are visible.
    /// </summary>
    public class RadWebCam : Control, ISupportInitialize
    {
        private const string CameraName = "Synthetic Camera";
        private const string MicrophoneName = "Synthetic Microphone";

        private readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
        private readonly object frameLock = new object();
        private MediaFoundationDeviceInfo device;
        private MediaFoundationVideoFormatInfo format;
        private Bitmap frame;
        private CameraError error;
        private int frameNumber;

        private Process ffmpeg;
        private Thread writer;
        private BlockingCollection<byte[]> queue;
        private DateTime recordStart;
        private long framesWritten;

        public RadWebCam()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
            BackColor = Color.Black;
            timer.Tick += (s, e) => NextFrame();
            // Only the record and settings buttons get handlers here, so clicking Snapshot does
            // nothing; in Telerik that button captures the current frame and raises SnapshotTaken.
            WebCamElement.ToggleRecordingButton.Click += (s, e) => { if (IsRecording) StopRecording(); else StartRecording(); };
            WebCamElement.SettingsButton.Click += (s, e) => ShowSettingsDialog();
        }

        public RootRadElement RootElement { get; } = new RootRadElement();
        public RadWebCamElement WebCamElement { get; } = new RadWebCamElement();
        /// <summary>
        /// Stored only; unlike in Telerik, no theme is applied to the picture or the control panel.
        /// </summary>
        public string ThemeName { get; set; }
        public bool AutoStart { get; set; } = true;
        public int ControlPanelHeight { get; set; } = 40;
        public string RecordingFilePath { get; set; }
        public bool IsRecording => ffmpeg != null;
        private bool IsRunning => timer.Enabled;

        public event EventHandler<CameraErrorEventArgs> CameraError;

        /// <summary>
        /// Always the one synthetic camera in this stub, whereas Telerik enumerates the Media
        /// Foundation video capture devices attached to the machine.
        /// </summary>
        public static ReadOnlyCollection<MediaFoundationDeviceInfo> GetVideoCaptureDevices() =>
            new ReadOnlyCollection<MediaFoundationDeviceInfo>(new List<MediaFoundationDeviceInfo> { new MediaFoundationDeviceInfo(CameraName, "synthetic:video:0") });

        /// <summary>
        /// Always the one synthetic microphone here, rather than the machine's audio capture
        /// devices.
        /// </summary>
        public static ReadOnlyCollection<MediaFoundationDeviceInfo> GetAudioCaptureDevices() =>
            new ReadOnlyCollection<MediaFoundationDeviceInfo>(new List<MediaFoundationDeviceInfo> { new MediaFoundationDeviceInfo(MicrophoneName, "synthetic:audio:0") });

        /// <summary>
        /// onlyDistinct is ignored here. The synthetic camera gets a fixed list of three formats
        /// and any other device gets an empty list, while Telerik reads the formats the device
        /// reports and drops duplicates when onlyDistinct is true.
        /// </summary>
        public static ReadOnlyCollection<MediaFoundationVideoFormatInfo> GetVideoFormats(MediaFoundationDeviceInfo device, bool onlyDistinct)
        {
            var list = new List<MediaFoundationVideoFormatInfo>();
            if (device != null && device.FriendlyName == CameraName)
            {
                list.Add(new MediaFoundationVideoFormatInfo("MJPG", 640, 480, 30));
                list.Add(new MediaFoundationVideoFormatInfo("MJPG", 1280, 720, 30));
                list.Add(new MediaFoundationVideoFormatInfo("YUY2", 640, 480, 30));
            }
            return new ReadOnlyCollection<MediaFoundationVideoFormatInfo>(list);
        }

        /// <summary>
        /// audioDevice is ignored in this stub, so recordings carry no sound; Telerik records audio
        /// from that device when one is given.
        /// </summary>
        public void Initialize(MediaFoundationDeviceInfo videoDevice, MediaFoundationVideoFormatInfo videoFormat, MediaFoundationDeviceInfo audioDevice = null)
        {
            Stop();
            error = null;
            if (videoDevice == null || videoDevice.FriendlyName != CameraName || videoFormat == null)
            {
                device = null;
                format = null;
                RaiseError(CameraErrorState.NoCamera, "No camera found.");
                return;
            }
            device = videoDevice;
            format = videoFormat;
            lock (frameLock)
            {
                frame?.Dispose();
                frame = new Bitmap(format.FrameSizeWidth, format.FrameSizeHeight, PixelFormat.Format32bppArgb);
            }
            if (AutoStart) Start();
        }

        public void Start()
        {
            if (format == null)
            {
                RaiseError(CameraErrorState.NoCamera, "No camera found.");
                return;
            }
            error = null;
            timer.Interval = Math.Max(15, 1000 / Math.Max(1, Math.Min(30, format.FrameRate)));
            timer.Start();
            NextFrame();
        }

        public void Stop()
        {
            if (IsRecording) StopRecording();
            timer.Stop();
            Invalidate();
        }

        public void StartRecording()
        {
            if (IsRecording || format == null || !IsRunning || string.IsNullOrEmpty(RecordingFilePath)) return;
            string path = RecordingFilePath;
            if (Path.DirectorySeparatorChar == '/') path = path.Replace('\\', '/');
            int fps = Math.Max(1, format.FrameRate);
            var info = new ProcessStartInfo("ffmpeg",
                $"-hide_banner -loglevel error -y -f rawvideo -pix_fmt bgra -s {format.FrameSizeWidth}x{format.FrameSizeHeight} -r {fps} -i - -pix_fmt yuv420p -preset ultrafast \"{path}\"")
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardError = true,
                CreateNoWindow = true
            };
            try
            {
                ffmpeg = Process.Start(info);
            }
            catch (Exception ex)
            {
                ffmpeg = null;
                RaiseError(CameraErrorState.Unknown, "ffmpeg: " + ex.Message);
                return;
            }
            ffmpeg.ErrorDataReceived += (s, e) => { if (!string.IsNullOrEmpty(e.Data)) Trace.WriteLine("ffmpeg: " + e.Data); };
            ffmpeg.BeginErrorReadLine();
            queue = new BlockingCollection<byte[]>(fps * 4);
            Process proc = ffmpeg;
            BlockingCollection<byte[]> q = queue;
            writer = new Thread(() =>
            {
                Stream input = proc.StandardInput.BaseStream;
                try
                {
                    foreach (byte[] data in q.GetConsumingEnumerable()) input.Write(data, 0, data.Length);
                }
                catch (IOException) { }
                finally
                {
                    try { input.Close(); } catch (IOException) { }
                }
            }) { IsBackground = true, Name = "RadWebCam recorder" };
            writer.Start();
            recordStart = DateTime.UtcNow;
            framesWritten = 0;
            WriteDueFrames();
        }

        public void StopRecording()
        {
            if (ffmpeg == null) return;
            WriteDueFrames();
            queue.CompleteAdding();
            writer.Join(30000);
            if (!ffmpeg.WaitForExit(30000)) { try { ffmpeg.Kill(); } catch (InvalidOperationException) { } }
            ffmpeg.Dispose();
            ffmpeg = null;
            queue.Dispose();
            queue = null;
            writer = null;
            Invalidate();
        }

        /// <summary>Shows the camera's name and format.</summary>
        public void ShowSettingsDialog()
        {
            // Only a message box in this stub; Telerik's settings dialog lets the user pick
            // another camera and video format.
            string text = format == null ? "No camera found." : $"{device.FriendlyName}\n{format}";
            MessageBox.Show(FindForm(), text, "Camera", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void RaiseError(CameraErrorState state, string message)
        {
            error = new CameraError(state, message);
            CameraError?.Invoke(this, new CameraErrorEventArgs(error));
            Invalidate();
        }

        private void NextFrame()
        {
            lock (frameLock)
            {
                if (frame == null) return;
                DrawTestPicture(frame, frameNumber++, device.FriendlyName, format);
            }
            WriteDueFrames();
            Invalidate();
        }

        /// <summary>Keeps the file in real time: writes as many frames as the time since the start asks for.</summary>
        private void WriteDueFrames()
        {
            if (queue == null || queue.IsAddingCompleted) return;
            long due = (long)((DateTime.UtcNow - recordStart).TotalSeconds * Math.Max(1, format.FrameRate)) + 1;
            if (framesWritten >= due) return;
            byte[] data = FrameBytes();
            for (; framesWritten < due; framesWritten++)
                if (!queue.TryAdd(data, 2000)) break;
        }

        private byte[] FrameBytes()
        {
            lock (frameLock)
            {
                var rect = new Rectangle(0, 0, frame.Width, frame.Height);
                BitmapData bits = frame.LockBits(rect, ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
                try
                {
                    var data = new byte[frame.Width * frame.Height * 4];
                    for (int y = 0; y < frame.Height; y++)
                        Marshal.Copy(bits.Scan0 + y * bits.Stride, data, y * frame.Width * 4, frame.Width * 4);
                    return data;
                }
                finally { frame.UnlockBits(bits); }
            }
        }

        private static readonly Color[] Bars =
        {
            Color.White, Color.Yellow, Color.Cyan, Color.Lime, Color.Magenta, Color.Red, Color.Blue, Color.Black
        };

        internal static void DrawTestPicture(Bitmap bmp, int n, string name, MediaFoundationVideoFormatInfo format)
        {
            int w = bmp.Width, h = bmp.Height;
            using (Graphics g = Graphics.FromImage(bmp))
            {
                int barWidth = (w + Bars.Length - 1) / Bars.Length;
                for (int i = 0; i < Bars.Length; i++)
                    using (var b = new SolidBrush(Bars[i])) g.FillRectangle(b, i * barWidth, 0, barWidth, h * 2 / 3);
                g.FillRectangle(Brushes.DimGray, 0, h * 2 / 3, w, h - h * 2 / 3);
                int box = Math.Max(16, h / 8);
                int span = Math.Max(1, w - box);
                int x = n * 8 % (2 * span);
                if (x > span) x = 2 * span - x;
                g.FillRectangle(Brushes.OrangeRed, x, h * 2 / 3 - box / 2, box, box);
                using (var font = new Font(FontFamily.GenericSansSerif, Math.Max(8f, h / 24f), FontStyle.Bold, GraphicsUnit.Pixel))
                {
                    g.DrawString(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.f"), font, Brushes.White, 10, h * 2 / 3 + box / 2 + 6);
                    g.DrawString($"{name}  {format}  #{n}", font, Brushes.White, 10, h - font.Height - 8);
                }
            }
        }

        private Rectangle PictureArea => new Rectangle(0, 0, Width, Math.Max(0, Height - Math.Max(0, ControlPanelHeight)));

        private IEnumerable<KeyValuePair<RadButtonElement, Rectangle>> PanelButtons()
        {
            if (ControlPanelHeight <= 0) yield break;
            int x = 8, y = Height - ControlPanelHeight + 6, h = Math.Max(10, ControlPanelHeight - 12);
            foreach (RadButtonElement b in new[] { WebCamElement.ToggleRecordingButton, WebCamElement.TakeSnapshotButton, WebCamElement.SettingsButton })
            {
                if (b.Visibility != ElementVisibility.Visible) continue;
                yield return new KeyValuePair<RadButtonElement, Rectangle>(b, new Rectangle(x, y, 80, h));
                x += 88;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.Clear(BackColor);
            Rectangle area = PictureArea;
            lock (frameLock)
            {
                if (frame != null && IsRunning && area.Width > 0 && area.Height > 0)
                {
                    float scale = Math.Min((float)area.Width / frame.Width, (float)area.Height / frame.Height);
                    int dw = (int)(frame.Width * scale), dh = (int)(frame.Height * scale);
                    g.DrawImage(frame, area.X + (area.Width - dw) / 2, area.Y + (area.Height - dh) / 2, dw, dh);
                }
            }
            if (error != null)
                TextRenderer.DrawText(g, error.Message, Font, area, Color.White, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak);
            if (IsRecording)
            {
                g.FillEllipse(Brushes.Red, 10, 10, 14, 14);
                TextRenderer.DrawText(g, "REC", Font, new Point(28, 9), Color.Red);
            }
            if (ControlPanelHeight > 0)
            {
                g.FillRectangle(Brushes.DimGray, 0, Height - ControlPanelHeight, Width, ControlPanelHeight);
                foreach (var b in PanelButtons())
                {
                    g.FillRectangle(Brushes.Gainsboro, b.Value);
                    string text = b.Key == WebCamElement.ToggleRecordingButton && IsRecording ? "STOP" : b.Key.Text;
                    TextRenderer.DrawText(g, text, Font, b.Value, Color.Black, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
                }
            }
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            foreach (var b in PanelButtons())
                if (b.Value.Contains(e.Location)) { b.Key.PerformClick(); return; }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Stop();
                timer.Dispose();
                lock (frameLock) { frame?.Dispose(); frame = null; }
            }
            base.Dispose(disposing);
        }

        public RadElement GetChildAt(int index) => RootElement.GetChildAt(index);
        /// <summary>
        /// Empty here as well, while Telerik uses them to defer layout until EndInit.
        /// </summary>
        public void BeginInit() { }
        public void EndInit() { }
    }
}
