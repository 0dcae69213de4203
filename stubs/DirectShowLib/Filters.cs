// Stand-in for DirectShowLib/DirectShow (Smart Tee, Sample Grabber, Video Renderer, VMR-9, AVI Mux/File Writer) and the
// GDCL GMFBridge (GMFBridgeController, IGMFBridgeController, eFormatType): the renderers draw into the WinForms control
// whose handle they were given; the AVI writer pipes the frames to ffmpeg (Debian), which writes the .avi file.
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace DirectShowLib
{
    /// <summary>Output 0 is the capture output, output 1 the preview output. The preview gets each frame first, so
    /// what the capture branch draws into the frame (Sample Grabber) is not seen in the preview.</summary>
    public class SmartTee : StandInFilter
    {
        public SmartTee() : base("Smart Tee")
        {
            AddPin(PinDirection.Input);
            AddPin(PinDirection.Output, PinCategory.Capture);
            AddPin(PinDirection.Output, PinCategory.Preview);
        }

        internal override void Receive(Pin input, Frame frame)
        {
            Outputs.ElementAt(1).Deliver(frame);
            Outputs.ElementAt(0).Deliver(frame);
        }
    }

    /// <summary>Delivers RGB24 frames (bottom-up, stride width*3) to the callback; only BufferCB (method 1) is called.</summary>
    public class SampleGrabber : StandInFilter, ISampleGrabber
    {
        private ISampleGrabberCB callback;
        private int method;
        private bool oneShot, shot;

        public SampleGrabber() : base("SampleGrabber")
        {
            AddPin(PinDirection.Input);
            AddPin(PinDirection.Output);
        }

        public int SetOneShot(bool OneShot) { oneShot = OneShot; shot = false; return HR.S_OK; }
        /// <summary>
        /// Any subtype other than RGB24 is rejected with VFW_E_INVALIDMEDIATYPE, and an accepted
        /// type is not stored. The output is RGB24 whatever was asked for. The real Sample Grabber
        /// accepts other types and uses the given type when it connects.
        /// </summary>
        public int SetMediaType(AMMediaType pmt) { return pmt == null || pmt.subType == MediaSubType.RGB24 ? HR.S_OK : HR.VFW_E_INVALIDMEDIATYPE; }
        /// <summary>
        /// The flag is ignored and nothing is kept for reading back later, unlike the real Sample
        /// Grabber, which keeps a copy of each sample in an internal buffer when buffering is
        /// turned on.
        /// </summary>
        public int SetBufferSamples(bool BufferThem) { return HR.S_OK; }
        public int SetCallback(ISampleGrabberCB pCallback, int WhichMethodToCallback) { callback = pCallback; method = WhichMethodToCallback; return HR.S_OK; }

        public int GetConnectedMediaType(AMMediaType pmt)
        {
            if (In.Format == null)
                return HR.VFW_E_NOT_CONNECTED;
            In.Format.AsRgb24().Fill(pmt);
            return HR.S_OK;
        }

        internal override VideoFormat OutputFormat(Pin output) { return In.Format?.AsRgb24(); }

        internal override void Receive(Pin input, Frame frame)
        {
            // In one-shot mode, later frames are dropped here and the graph keeps running. The
            // real Sample Grabber instead ends the stream after the first sample.
            if (oneShot && shot)
                return;
            shot = true;
            ISampleGrabberCB cb = callback;
            if (cb != null && method == 1)
            {
                GCHandle h = GCHandle.Alloc(frame.Data, GCHandleType.Pinned);
                try { cb.BufferCB(Graph.Clock.Elapsed.TotalSeconds, h.AddrOfPinnedObject(), frame.Data.Length); }
                catch (Exception) { }
                finally { h.Free(); }
            }
            base.Receive(input, frame);
        }
    }

    /// <summary>Default renderer: shown in the window set through the graph's IVideoWindow, stretched.</summary>
    public class VideoRenderer : StandInFilter
    {
        internal readonly VideoOutput Output = new VideoOutput();

        public VideoRenderer() : base("Video Renderer") { AddPin(PinDirection.Input); }

        internal override int Run() { Output.Attach(); return HR.S_OK; }
        internal override void Stop() { Output.Detach(); }
        internal override void Receive(Pin input, Frame frame) { Output.Show(frame); }
    }

    /// <summary>VMR-9, windowless: draws into the clipping window at the video position.</summary>
    public class VideoMixingRenderer9 : StandInFilter, IVMRFilterConfig9, IVMRWindowlessControl9
    {
        private readonly VideoOutput output = new VideoOutput();
        private IntPtr window;
        private Rectangle position;
        private bool letterBox;

        public VideoMixingRenderer9() : base("Video Mixing Renderer 9") { AddPin(PinDirection.Input); }

        /// <summary>
        /// The mode is ignored, and this renderer always draws as if windowless into the clipping
        /// window. The real VMR-9 switches between windowed, windowless and renderless modes.
        /// </summary>
        public int SetRenderingMode(VMR9Mode mode) { return HR.S_OK; }
        public int SetAspectRatioMode(VMR9AspectRatioMode mode) { letterBox = mode == VMR9AspectRatioMode.LetterBox; return Update(); }
        public int SetVideoClippingWindow(IntPtr hwnd) { window = hwnd; return Update(); }
        /// <summary>
        /// The source rectangle is ignored, so the whole frame is always shown. The real VMR-9
        /// crops the video to that rectangle.
        /// </summary>
        public int SetVideoPosition(DsRect lpSRCRect, DsRect lpDSTRect) { if (lpDSTRect != null) position = lpDSTRect.Rect; return Update(); }

        private int Update() { output.Set(window, position, true, letterBox); return HR.S_OK; }

        internal override int Run() { output.Attach(); return HR.S_OK; }
        internal override void Stop() { output.Detach(); }
        internal override void Receive(Pin input, Frame frame) { output.Show(frame); }
    }

    /// <summary>A video window: a child control of the owner control, placed at the given rectangle while the graph runs.</summary>
    internal sealed class VideoOutput
    {
        private readonly object gate = new object();
        private Control owner;
        private Rectangle rect;
        private bool visible, letterBox, attached;
        private VideoWindow screen;
        private Bitmap picture;

        internal void Set(IntPtr ownerHandle, Rectangle rect, bool visible, bool letterBox)
        {
            Control c = ownerHandle == IntPtr.Zero ? null : Control.FromHandle(ownerHandle);
            bool running = attached;
            if (c != owner)
                Detach();
            owner = c;
            this.rect = rect;
            this.visible = visible;
            this.letterBox = letterBox;
            if (running)
                Attach();
        }

        internal void Attach()
        {
            attached = true;
            Control o = owner;
            if (o == null || o.IsDisposed)
                return;
            OnUi(o, () =>
            {
                if (screen == null || screen.Parent != o)
                {
                    screen = new VideoWindow(this);
                    o.Controls.Add(screen);
                    screen.SendToBack();
                }
                screen.Bounds = rect;
                screen.Visible = visible;
            });
        }

        internal void Detach()
        {
            attached = false;
            VideoWindow s = screen;
            screen = null;
            if (s != null && !s.IsDisposed)
                OnUi(s, () => { s.Parent?.Controls.Remove(s); s.Dispose(); });
        }

        internal void Show(Frame f)
        {
            lock (gate)
            {
                if (picture == null || picture.Width != f.Width || picture.Height != f.Height)
                {
                    picture?.Dispose();
                    picture = new Bitmap(f.Width, f.Height, PixelFormat.Format24bppRgb);
                }
                BitmapData bd = picture.LockBits(new Rectangle(0, 0, f.Width, f.Height), ImageLockMode.WriteOnly, PixelFormat.Format24bppRgb);
                int row = f.Width * 3;
                for (int y = 0; y < f.Height; y++)
                    Marshal.Copy(f.Data, (f.Height - 1 - y) * row, bd.Scan0 + y * bd.Stride, row);
                picture.UnlockBits(bd);
            }
            VideoWindow s = screen;
            if (s != null && s.IsHandleCreated)
            {
                try { s.BeginInvoke((Action)s.Invalidate); }
                catch (InvalidOperationException) { }
            }
        }

        private void Paint(Graphics g, Size size)
        {
            lock (gate)
            {
                if (picture == null)
                    return;
                Rectangle r = new Rectangle(Point.Empty, size);
                if (letterBox)
                {
                    double k = Math.Min((double)size.Width / picture.Width, (double)size.Height / picture.Height);
                    int w = (int)(picture.Width * k), h = (int)(picture.Height * k);
                    r = new Rectangle((size.Width - w) / 2, (size.Height - h) / 2, w, h);
                }
                g.DrawImage(picture, r);
            }
        }

        private static void OnUi(Control c, Action a)
        {
            if (c.InvokeRequired)
                c.BeginInvoke(a);
            else
                a();
        }

        private sealed class VideoWindow : Control
        {
            private readonly VideoOutput output;

            internal VideoWindow(VideoOutput output)
            {
                this.output = output;
                BackColor = Color.Black;
                SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint, true);
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                base.OnPaint(e);
                output.Paint(e.Graphics, ClientSize);
            }
        }
    }

    /// <summary>AVI Mux + File Writer: while the graph runs, the frames go to ffmpeg, which writes the AVI file with the
    /// encoder of the compressor filter in front of it (x264vfw: libx264).</summary>
    internal sealed class AviWriter : StandInFilter, IFileSinkFilter
    {
        private readonly object gate = new object();
        private readonly string path;
        private Process ffmpeg;
        private Stream input;
        private Stopwatch clock;
        private long written;

        internal AviWriter(string fileName) : base("AVI Mux")
        {
            // The caller's path may be built with '\' (Windows style); ffmpeg gets the real path of this machine.
            path = Path.GetFullPath(fileName.Replace('\\', Path.DirectorySeparatorChar));
            AddPin(PinDirection.Input);
        }

        internal override int Run()
        {
            VideoFormat f = In.Format;
            if (f == null)
                return HR.VFW_E_NOT_CONNECTED;
            string codec = (In.Peer?.Owner as X264Codec)?.EncoderArguments ?? "-c:v rawvideo";
            var psi = new ProcessStartInfo("ffmpeg", string.Format(
                "-hide_banner -loglevel error -nostdin -y -f rawvideo -pix_fmt bgr24 -s {0}x{1} -r {2} -i pipe:0 -vf vflip {3} -f avi \"{4}\"",
                f.Width, f.Height, f.Fps, codec, path)) { UseShellExecute = false, RedirectStandardInput = true };
            clock = null;
            written = 0;
            try
            {
                ffmpeg = Process.Start(psi);
                input = ffmpeg.StandardInput.BaseStream;
                return HR.S_OK;
            }
            catch (Exception)
            {
                ffmpeg = null;
                return HR.E_FAIL;
            }
        }

        /// <summary>Keeps the file's timeline to the clock: a frame that comes after a gap (frames dropped upstream) is
        /// written again for the missing frame times, as the AVI mux fills gaps.</summary>
        internal override void Receive(Pin pin, Frame frame)
        {
            lock (gate)
            {
                if (input == null)
                    return;
                if (clock == null)
                    clock = Stopwatch.StartNew();
                long due = (long)(clock.Elapsed.TotalSeconds * In.Format.Fps) + 1;
                try
                {
                    do { input.Write(frame.Data, 0, frame.Data.Length); }
                    while (++written < due);
                }
                catch (IOException) { input = null; }
            }
        }

        /// <summary>Closes ffmpeg's input and waits until the file is complete.</summary>
        internal override void Stop()
        {
            lock (gate)
            {
                try { input?.Close(); }
                catch (IOException) { }
                input = null;
            }
            if (ffmpeg != null)
            {
                ffmpeg.WaitForExit(60000);
                ffmpeg.Dispose();
                ffmpeg = null;
            }
        }
    }

    public enum eFormatType { MuxInputs = 1 }

    public interface IGMFBridgeController
    {
        int AddStream(bool bVideo, eFormatType AllowedTypes, bool bDiscardUnconnected);
        int InsertSinkFilter(IGraphBuilder pGraph, out IBaseFilter ppFilter);
        int InsertSourceFilter(IBaseFilter pUnkSourceGraphSinkFilter, IGraphBuilder pRenderGraph, out IBaseFilter ppFilter);
        int BridgeGraphs(IBaseFilter pSourceGraphSinkFilter, IBaseFilter pRenderGraphSourceFilter);
    }

    /// <summary>Bridges a sink in one graph to a source in another. While unbridged (or while the other graph is
    /// stopped) the sink drops its frames, as with bDiscardUnconnected; only that mode is offered.</summary>
    public class GMFBridgeController : IGMFBridgeController
    {
        private BridgeSink sink;

        public int AddStream(bool bVideo, eFormatType AllowedTypes, bool bDiscardUnconnected)
        {
            // Audio streams and the non-discarding mode get E_INVALIDARG, and AllowedTypes is
            // ignored. The real GMFBridge controller also accepts audio streams and streams that
            // do not discard.
            return bVideo && bDiscardUnconnected ? HR.S_OK : HR.E_INVALIDARG;
        }

        public int InsertSinkFilter(IGraphBuilder pGraph, out IBaseFilter ppFilter)
        {
            sink = new BridgeSink();
            ppFilter = sink;
            return pGraph.AddFilter(sink, "GMF Bridge Sink");
        }

        public int InsertSourceFilter(IBaseFilter pUnkSourceGraphSinkFilter, IGraphBuilder pRenderGraph, out IBaseFilter ppFilter)
        {
            var s = pUnkSourceGraphSinkFilter as BridgeSink;
            ppFilter = null;
            if (s == null)
                return HR.E_INVALIDARG;
            ppFilter = new BridgeSource(s);
            return pRenderGraph.AddFilter(ppFilter, "GMF Bridge Source");
        }

        public int BridgeGraphs(IBaseFilter pSourceGraphSinkFilter, IBaseFilter pRenderGraphSourceFilter)
        {
            var s = (pSourceGraphSinkFilter as BridgeSink) ?? sink;
            if (s != null)
                s.Target = pSourceGraphSinkFilter == null ? null : pRenderGraphSourceFilter as BridgeSource;
            return HR.S_OK;
        }

        private sealed class BridgeSink : StandInFilter
        {
            internal volatile BridgeSource Target;
            internal BridgeSink() : base("GMF Bridge Sink") { AddPin(PinDirection.Input); }

            internal override void Receive(Pin input, Frame frame)
            {
                BridgeSource t = Target;
                if (t != null && t.Graph != null && t.Graph.Running)
                    t.Outputs.First().Deliver(frame);
            }
        }

        private sealed class BridgeSource : StandInFilter
        {
            private readonly BridgeSink sink;
            internal BridgeSource(BridgeSink sink) : base("GMF Bridge Source") { this.sink = sink; AddPin(PinDirection.Output); }
            internal override VideoFormat OutputFormat(Pin output) { return sink.In.Format; }
        }
    }
}
