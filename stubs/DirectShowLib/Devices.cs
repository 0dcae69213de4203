// Stand-in for DirectShowLib/DirectShow (the PC's devices): one synthetic camera (colour bars, a moving box and the
// time) with three formats, the x264vfw video codec and one microphone. Their settings are plain WinForms dialogs.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace DirectShowLib
{
    internal static class Devices
    {
        internal const string Camera = "Synthetic Camera";
        internal const string Codec = "x264vfw - H.264/MPEG-4 AVC codec";
        internal const string Microphone = "Synthetic Microphone";

        /// <summary>
        /// Returns one fixed device for each known category instead of enumerating installed
        /// hardware as the library does. Each call makes new DsDevice objects, and any other
        /// category gives an empty array.
        /// </summary>
        internal static DsDevice[] Of(Guid category)
        {
            if (category == FilterCategory.VideoInputDevice)
                return new[] { new DsDevice(Camera, () => new TestCamera()) };
            if (category == FilterCategory.VideoCompressorCategory)
                return new[] { new DsDevice(Codec, () => new X264Codec()) };
            if (category == FilterCategory.AudioInputDevice)
                return new[] { new DsDevice(Microphone, () => new TestMicrophone()) };
            return new DsDevice[0];
        }

        /// <summary>The device's settings dialog, owned by the window of hwnd (or the active form).</summary>
        internal static int ShowSettings(IntPtr hwnd, string title, string text, string numberLabel = null, int value = 0, Action<int> apply = null)
        {
            using (var form = new Form { Text = title, FormBorderStyle = FormBorderStyle.FixedDialog, MinimizeBox = false, MaximizeBox = false,
                                         StartPosition = FormStartPosition.CenterParent, ClientSize = new Size(360, 170), ShowInTaskbar = false })
            {
                form.Controls.Add(new Label { Text = text, Location = new Point(12, 12), Size = new Size(336, 80) });
                var number = new NumericUpDown { Location = new Point(200, 96), Width = 80, Minimum = 0, Maximum = 51, Value = value, Visible = numberLabel != null };
                form.Controls.Add(new Label { Text = numberLabel ?? "", Location = new Point(12, 98), AutoSize = true });
                form.Controls.Add(number);
                var ok = new Button { Text = "확인", DialogResult = DialogResult.OK, Location = new Point(192, 132) };
                var cancel = new Button { Text = "취소", DialogResult = DialogResult.Cancel, Location = new Point(273, 132) };
                form.Controls.Add(ok);
                form.Controls.Add(cancel);
                form.AcceptButton = ok;
                form.CancelButton = cancel;
                IWin32Window owner = (hwnd == IntPtr.Zero ? null : Control.FromHandle(hwnd)) ?? Form.ActiveForm;
                // Cancel, like OK, returns S_OK. apply runs only on OK, with the spinner's value,
                // which NumericUpDown keeps within 0 to 51.
                if (form.ShowDialog(owner) == DialogResult.OK && apply != null)
                    apply((int)number.Value);
            }
            return HR.S_OK;
        }
    }

    internal sealed class TestCamera : StandInFilter, IAMVfwCompressDialogs
    {
        internal static readonly VideoFormat[] Formats =
        {
            new VideoFormat(MediaSubType.MJPG, 640, 480, 333333, 24),
            new VideoFormat(MediaSubType.MJPG, 1280, 720, 333333, 24),
            new VideoFormat(MediaSubType.YUY2, 640, 480, 333333, 16),
        };

        internal VideoFormat Current = Formats[0];
        private Thread thread;
        private volatile bool running;

        internal TestCamera() : base(Devices.Camera) { Pins.Add(new CameraPin(this)); }

        internal override bool IsSource { get { return true; } }
        internal override VideoFormat OutputFormat(Pin output) { return Current; }
        internal override IEnumerable<VideoFormat> MediaTypes(Pin pin) { return Formats; }

        internal override int Run()
        {
            Pin pin = Pins[0];
            VideoFormat f = pin.Format ?? Current;
            running = true;
            thread = new Thread(() => Stream(pin, f)) { IsBackground = true, Name = Devices.Camera };
            thread.Start();
            return HR.S_OK;
        }

        internal override void Stop()
        {
            running = false;
            if (thread != null && thread != Thread.CurrentThread)
                thread.Join(5000);
            thread = null;
        }

        /// <summary>Delivers frame n at n / fps seconds after the start; frames that are late by more than one
        /// frame time are dropped, so the stream keeps to the clock.</summary>
        private void Stream(Pin pin, VideoFormat f)
        {
            // Unlike a sensor, frames are paced by a Stopwatch: 333333 units of 100 ns give
            // 33.3333 ms, so frame 3 is due at 100 ms. If 140 ms have passed, wait is -40, which
            // is below -33.3, so that frame is skipped.
            double interval = f.AvgTimePerFrame / 10000.0;
            var clock = Stopwatch.StartNew();
            using (var pattern = new TestPattern(f.Width, f.Height))
            {
                for (long n = 0; running; n++)
                {
                    double wait = n * interval - clock.Elapsed.TotalMilliseconds;
                    if (wait > 0)
                        Thread.Sleep((int)Math.Ceiling(wait));
                    else if (wait < -interval)
                        continue;
                    if (running)
                        pin.Deliver(pattern.Next(n));
                }
            }
        }

        /// <summary>
        /// iDialog is ignored; the dialog only lists the formats and changes nothing.
        /// </summary>
        public int ShowDialog(VfwCompressDialogs iDialog, IntPtr hwnd)
        {
            string formats = string.Join("\n", Formats.Select(x => string.Format("{0} : {1} X {2} [{3} FPS]", FourCC(x.SubType), x.Width, x.Height, x.Fps)));
            return Devices.ShowSettings(hwnd, Name + " 속성", "테스트 카메라 (컬러바, 움직이는 상자, 시각)\n" + formats);
        }

        private static string FourCC(Guid g) { byte[] b = g.ToByteArray(); return new string(new[] { (char)b[0], (char)b[1], (char)b[2], (char)b[3] }); }

        /// <summary>The capture pin: its formats are set through IAMStreamConfig. IAMStreamControl.StartAt is accepted,
        /// but the stream is not held: like many capture drivers the camera keeps streaming (the preview goes on).</summary>
        private sealed class CameraPin : Pin, IAMStreamConfig, IAMStreamControl
        {
            private readonly TestCamera camera;
            internal CameraPin(TestCamera camera) : base(camera, PinDirection.Output, PinCategory.Capture) { this.camera = camera; }

            public int GetFormat(out AMMediaType pmt) { pmt = camera.Current.ToMediaType(); return HR.S_OK; }

            public int SetFormat(AMMediaType pmt)
            {
                VideoFormat want = VideoFormat.From(pmt);
                VideoFormat f = want == null ? null : Formats.FirstOrDefault(x => x.SubType == want.SubType && x.Width == want.Width && x.Height == want.Height && x.Fps == want.Fps);
                if (f == null)
                    return HR.VFW_E_INVALIDMEDIATYPE;
                camera.Current = f;
                return HR.S_OK;
            }

            public int StartAt(DsLong ptStart, int dwCookie) { return HR.S_OK; }
        }
    }

    /// <summary>Draws the camera's test picture: colour bars, a box moving left and right, the time and frame number.</summary>
    internal sealed class TestPattern : IDisposable
    {
        private static readonly Color[] Bars = { Color.White, Color.Yellow, Color.Cyan, Color.Lime, Color.Magenta, Color.Red, Color.Blue };
        private readonly int width, height;
        private readonly Bitmap picture, background;
        private readonly Font font;

        internal TestPattern(int width, int height)
        {
            this.width = width;
            this.height = height;
            picture = new Bitmap(width, height, PixelFormat.Format24bppRgb);
            background = new Bitmap(width, height, PixelFormat.Format24bppRgb);
            font = new Font(FontFamily.GenericSansSerif, height / 24f, FontStyle.Bold, GraphicsUnit.Pixel);
            using (Graphics g = Graphics.FromImage(background))
            {
                g.Clear(Color.FromArgb(40, 40, 40));
                for (int i = 0; i < Bars.Length; i++)
                    using (var b = new SolidBrush(Bars[i]))
                        g.FillRectangle(b, i * width / Bars.Length, 0, width / Bars.Length + 1, height * 2 / 3);
            }
        }

        internal Frame Next(long n)
        {
            using (Graphics g = Graphics.FromImage(picture))
            {
                g.DrawImageUnscaled(background, 0, 0);
                int box = height / 6, span = width - box;
                int x = (int)(n * 8 % (2 * span));
                g.FillRectangle(Brushes.Orange, x < span ? x : 2 * span - x, height * 2 / 3 + (height / 3 - box) / 2, box, box);
                string text = string.Format("{0}  {1:HH:mm:ss.fff}  #{2}", Devices.Camera, DateTime.Now, n);
                SizeF size = g.MeasureString(text, font);
                g.DrawString(text, font, Brushes.White, width - size.Width - 8, height - size.Height - 4);
            }
            // Rows are packed at width * 3 bytes and stored bottom row first, as 24-bit RGB
            // whatever subtype the pin was set to, where a real MJPG or YUY2 pin delivers
            // compressed or YUV samples.
            int row = width * 3;
            var data = new byte[row * height];
            BitmapData bd = picture.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
            for (int y = 0; y < height; y++)
                Marshal.Copy(bd.Scan0 + y * bd.Stride, data, (height - 1 - y) * row, row);
            picture.UnlockBits(bd);
            return new Frame(data, width, height);
        }

        public void Dispose()
        {
            picture.Dispose();
            background.Dispose();
            font.Dispose();
        }
    }

    /// <summary>The x264vfw codec. Its settings (the quality, CRF) are kept for the PC, as the codec keeps them; the
    /// AVI writer behind it encodes with libx264 using them.</summary>
    internal sealed class X264Codec : StandInFilter, IAMVfwCompressDialogs
    {
        /// <summary>
        /// A static field, so every instance shares it and it lasts only while the process runs,
        /// unlike x264vfw, which saves its configuration.
        /// </summary>
        private static int crf = 23;

        internal X264Codec() : base(Devices.Codec)
        {
            AddPin(PinDirection.Input);
            AddPin(PinDirection.Output);
        }

        internal string EncoderArguments { get { return string.Format("-c:v libx264 -preset ultrafast -crf {0} -pix_fmt yuv420p", crf); } }

        public int ShowDialog(VfwCompressDialogs iDialog, IntPtr hwnd)
        {
            return Devices.ShowSettings(hwnd, "x264vfw configuration", "H.264/MPEG-4 AVC (libx264)\n낮을수록 화질이 좋고 파일이 커집니다.",
                                        "품질 (CRF 0-51)", crf, v => crf = v);
        }
    }

    /// <summary>The microphone: it can be bound and configured; nothing records from it (no graph uses it).</summary>
    internal sealed class TestMicrophone : StandInFilter, IAMVfwCompressDialogs
    {
        internal TestMicrophone() : base(Devices.Microphone) { }

        public int ShowDialog(VfwCompressDialogs iDialog, IntPtr hwnd)
        {
            return Devices.ShowSettings(hwnd, Name + " 속성", "테스트 마이크");
        }
    }
}
