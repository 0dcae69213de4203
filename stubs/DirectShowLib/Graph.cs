// Stand-in for DirectShowLib/DirectShow (filter graph manager FilterGraph, CaptureGraphBuilder2): filters with pins
// joined by Connect; a running graph pushes frames (RGB24, bottom-up rows) from pin to pin.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;

namespace DirectShowLib
{
    internal static class HR
    {
        internal const int S_OK = 0;
        internal const int E_FAIL = unchecked((int)0x80004005);
        internal const int E_POINTER = unchecked((int)0x80004003);
        internal const int E_NOINTERFACE = unchecked((int)0x80004002);
        internal const int E_INVALIDARG = unchecked((int)0x80070057);
        internal const int VFW_E_INVALIDMEDIATYPE = unchecked((int)0x80040200);
        internal const int VFW_E_NOT_CONNECTED = unchecked((int)0x80040209);
        internal const int VFW_E_ALREADY_CONNECTED = unchecked((int)0x80040204);
        internal const int VFW_E_NOT_IN_GRAPH = unchecked((int)0x8004025F);
    }

    /// <summary>One video frame: RGB24 rows bottom-up, stride Width*3, as a DIB.</summary>
    internal sealed class Frame
    {
        internal readonly byte[] Data;
        internal readonly int Width, Height;
        internal Frame(byte[] data, int width, int height) { Data = data; Width = width; Height = height; }
    }

    internal sealed class VideoFormat
    {
        internal readonly Guid SubType;
        internal readonly int Width, Height;
        internal readonly long AvgTimePerFrame;
        internal readonly short BitCount;

        internal VideoFormat(Guid subType, int width, int height, long avgTimePerFrame, short bitCount)
        {
            SubType = subType; Width = width; Height = height; AvgTimePerFrame = avgTimePerFrame; BitCount = bitCount;
        }

        internal int Fps { get { return AvgTimePerFrame > 0 ? (int)Math.Round(10000000.0 / AvgTimePerFrame) : 0; } }
        internal VideoFormat AsRgb24() { return new VideoFormat(MediaSubType.RGB24, Width, Height, AvgTimePerFrame, 24); }

        internal AMMediaType ToMediaType() { var mt = new AMMediaType(); Fill(mt); return mt; }

        internal void Fill(AMMediaType mt)
        {
            mt.majorType = MediaType.Video;
            mt.subType = SubType;
            mt.formatType = FormatType.VideoInfo;
            var vih = new VideoInfoHeader { AvgTimePerFrame = AvgTimePerFrame };
            vih.BmiHeader = new BitmapInfoHeader { Size = Marshal.SizeOf(typeof(BitmapInfoHeader)), Width = Width, Height = Height, BitCount = BitCount };
            mt.formatPtr = Marshal.AllocCoTaskMem(Marshal.SizeOf(typeof(VideoInfoHeader)));
            Marshal.StructureToPtr(vih, mt.formatPtr, false);
        }

        internal static VideoFormat From(AMMediaType mt)
        {
            if (mt == null || mt.formatType != FormatType.VideoInfo || mt.formatPtr == IntPtr.Zero)
                return null;
            var v = (VideoInfoHeader)Marshal.PtrToStructure(mt.formatPtr, typeof(VideoInfoHeader));
            return new VideoFormat(mt.subType, v.BmiHeader.Width, v.BmiHeader.Height, v.AvgTimePerFrame, v.BmiHeader.BitCount);
        }
    }

    internal class Pin : IPin
    {
        internal readonly StandInFilter Owner;
        internal readonly PinDirection Dir;
        internal readonly Guid Category;
        internal Pin Peer;
        internal VideoFormat Format;        // the connected format

        internal Pin(StandInFilter owner, PinDirection dir, Guid category) { Owner = owner; Dir = dir; Category = category; }

        public int EnumMediaTypes(out IEnumMediaTypes ppEnum)
        {
            ppEnum = new MediaTypeEnum(Owner.MediaTypes(this).ToList());
            return HR.S_OK;
        }

        internal void Deliver(Frame frame)
        {
            Pin p = Peer;
            if (p != null)
                p.Owner.Receive(p, frame);
        }

        private sealed class MediaTypeEnum : IEnumMediaTypes
        {
            private readonly List<VideoFormat> formats;
            private int next;
            internal MediaTypeEnum(List<VideoFormat> formats) { this.formats = formats; }

            /// <summary>Hands out one new AMMediaType per slot; slots past the end are set to null.</summary>
            public int Next(int cMediaTypes, AMMediaType[] ppMediaTypes, IntPtr pcFetched)
            {
                int n = 0;
                for (int i = 0; i < cMediaTypes; i++)
                {
                    ppMediaTypes[i] = next < formats.Count ? formats[next++].ToMediaType() : null;
                    if (ppMediaTypes[i] != null)
                        n++;
                }
                if (pcFetched != IntPtr.Zero)
                    Marshal.WriteInt32(pcFetched, n);
                return n == cMediaTypes ? HR.S_OK : 1;
            }
        }
    }

    /// <summary>Base of the stand-in's filters (not a DirectShowLib type; only the stand-in derives from it).</summary>
    public abstract class StandInFilter : IBaseFilter
    {
        internal string Name;
        internal FilterGraph Graph;
        internal readonly List<Pin> Pins = new List<Pin>();

        internal StandInFilter(string name) { Name = name; }

        internal Pin AddPin(PinDirection dir, Guid category = default(Guid))
        {
            var p = new Pin(this, dir, category);
            Pins.Add(p);
            return p;
        }

        internal Pin In { get { return Pins.FirstOrDefault(p => p.Dir == PinDirection.Input); } }
        internal IEnumerable<Pin> Outputs { get { return Pins.Where(p => p.Dir == PinDirection.Output); } }
        internal virtual bool IsSource { get { return false; } }

        /// <summary>Format offered on an output pin: the format that came in.</summary>
        internal virtual VideoFormat OutputFormat(Pin output) { return In?.Format; }

        internal virtual IEnumerable<VideoFormat> MediaTypes(Pin pin)
        {
            VideoFormat f = pin.Format ?? (pin.Dir == PinDirection.Output ? OutputFormat(pin) : null);
            return f == null ? Enumerable.Empty<VideoFormat>() : new[] { f };
        }

        internal virtual void Receive(Pin input, Frame frame)
        {
            foreach (Pin o in Outputs)
                o.Deliver(frame);
        }

        internal virtual int Run() { return HR.S_OK; }
        internal virtual void Stop() { }

        public int QueryFilterInfo(out FilterInfo pInfo)
        {
            pInfo = new FilterInfo { achName = Name, pGraph = Graph };
            return HR.S_OK;
        }
    }

    public class FilterGraph : IFilterGraph2, IMediaControl, IVideoWindow
    {
        internal readonly List<StandInFilter> Filters = new List<StandInFilter>();
        internal readonly Stopwatch Clock = new Stopwatch();
        internal volatile bool Running;

        // IVideoWindow state; the graph's VideoRenderer shows the picture there.
        internal IntPtr VideoOwner;
        internal Rectangle VideoRect;
        internal bool VideoVisible = true;

        public int AddFilter(IBaseFilter pFilter, string pName)
        {
            var f = pFilter as StandInFilter;
            if (f == null)
                return HR.E_POINTER;
            // A filter joins one graph. A filter of a graph that was released (its COM release is a no-op here)
            // leaves that graph: the graph stops and the filter's pins are disconnected.
            if (f.Graph != null && f.Graph != this)
                f.Graph.Remove(f);
            f.Graph = this;
            if (!string.IsNullOrEmpty(pName))
                f.Name = pName;
            if (!Filters.Contains(f))
                Filters.Add(f);
            return HR.S_OK;
        }

        private void Remove(StandInFilter f)
        {
            Stop();
            foreach (Pin p in f.Pins)
            {
                if (p.Peer != null)
                {
                    p.Peer.Peer = null;
                    p.Peer.Format = null;
                }
                p.Peer = null;
                p.Format = null;
            }
            Filters.Remove(f);
        }

        /// <summary>
        /// The output pin is joined straight to the input pin with the format that the output
        /// offers. No intermediate filters are added and the input pin does not check the type,
        /// unlike the real IGraphBuilder Connect, which does intelligent connect and negotiates the
        /// media type.
        /// </summary>
        public int Connect(IPin ppinOut, IPin ppinIn)
        {
            var o = ppinOut as Pin;
            var i = ppinIn as Pin;
            if (o == null || i == null || o.Dir != PinDirection.Output || i.Dir != PinDirection.Input)
                return HR.E_POINTER;
            if (o.Peer != null || i.Peer != null)
                return HR.VFW_E_ALREADY_CONNECTED;
            VideoFormat f = o.Owner.OutputFormat(o);
            if (f == null)
                return HR.VFW_E_NOT_CONNECTED;
            if (o.Owner.Graph != this || i.Owner.Graph != this)
                return HR.VFW_E_NOT_IN_GRAPH;
            o.Peer = i;
            i.Peer = o;
            o.Format = i.Format = f;
            return HR.S_OK;
        }

        public int AddSourceFilterForMoniker(DsMoniker pMoniker, object pCtx, string lpcwstrFilterName, out IBaseFilter ppFilter)
        {
            Guid iid = typeof(IBaseFilter).GUID;
            object o;
            pMoniker.BindToObject(pCtx, null, ref iid, out o);
            ppFilter = (IBaseFilter)o;
            return AddFilter(ppFilter, lpcwstrFilterName);
        }

        /// <summary>Starts the writers and renderers first and the sources (camera) last.</summary>
        public int Run()
        {
            if (Running)
                return HR.S_OK;
            Clock.Restart();
            Running = true;
            foreach (StandInFilter f in Filters.OrderBy(x => x.IsSource).ToList())
            {
                int hr = f.Run();
                if (hr < 0)
                {
                    Stop();
                    return hr;
                }
            }
            return HR.S_OK;
        }

        /// <summary>Stops the sources first, so the writers get every frame before they close their files.</summary>
        public int Stop()
        {
            if (!Running)
                return HR.S_OK;
            Running = false;
            foreach (StandInFilter f in Filters.OrderBy(x => !x.IsSource).ToList())
                f.Stop();
            Clock.Stop();
            return HR.S_OK;
        }

        /// <summary>
        /// This stops at once, unlike the real StopWhenReady, which pauses the graph so filters can
        /// queue data and then stops it.
        /// </summary>
        public int StopWhenReady() { return Stop(); }

        private VideoRenderer Renderer { get { return Filters.OfType<VideoRenderer>().FirstOrDefault(); } }

        private int UpdateWindow()
        {
            VideoRenderer r = Renderer;
            if (r == null)
                return HR.E_NOINTERFACE;
            r.Output.Set(VideoOwner, VideoRect, VideoVisible, false);
            return HR.S_OK;
        }

        public int put_Owner(IntPtr Owner) { VideoOwner = Owner; return UpdateWindow(); }
        /// <summary>
        /// The style value is ignored; only whether there is a renderer is checked. The real
        /// IVideoWindow applies the given window style to the video window.
        /// </summary>
        public int put_WindowStyle(WindowStyle WindowStyle) { return Renderer == null ? HR.E_NOINTERFACE : HR.S_OK; }
        public int put_Visible(OABool Visible) { VideoVisible = Visible != OABool.False; return UpdateWindow(); }
        public int SetWindowPosition(int Left, int Top, int Width, int Height) { VideoRect = new Rectangle(Left, Top, Width, Height); return UpdateWindow(); }
    }

    public class CaptureGraphBuilder2 : ICaptureGraphBuilder2
    {
        private FilterGraph graph;

        public int SetFiltergraph(IGraphBuilder pfg)
        {
            graph = pfg as FilterGraph;
            return graph == null ? HR.E_POINTER : HR.S_OK;
        }

        /// <summary>
        /// The MediaType argument is ignored, and pSource is only searched when it is a filter. The
        /// real FindPin also filters by media type and accepts a pin as the source.
        /// </summary>
        public int FindPin(object pSource, PinDirection pindir, Guid PinCategory, Guid MediaType, bool fUnconnected, int ZeroBasedIndex, out IPin ppPin)
        {
            ppPin = (pSource as StandInFilter)?.Pins
                .Where(p => p.Dir == pindir && (PinCategory == Guid.Empty || p.Category == PinCategory) && (!fUnconnected || p.Peer == null))
                .ElementAtOrDefault(ZeroBasedIndex);
            return ppPin != null ? HR.S_OK : HR.E_FAIL;
        }

        /// <summary>
        /// Connects the source's pin of that category to the renderer (a new VideoRenderer when none is given),
        /// through the compressor if one is given. A source without a preview pin is split with a Smart Tee: the
        /// preview stream comes from the tee's preview output and the capture stream from its capture output.
        /// </summary>
        public int RenderStream(Guid PinCategory, Guid MediaType, object pSource, IBaseFilter pfCompressor, IBaseFilter pfRenderer)
        {
            // The MediaType argument is ignored, and a stream is picked by pin category alone. The
            // real RenderStream also matches on media type and can connect through intelligent
            // connect.
            var src = pSource as StandInFilter;
            if (src == null || graph == null)
                return HR.E_POINTER;
            Pin capture = src.Pins.FirstOrDefault(p => p.Dir == PinDirection.Output && p.Category == DirectShowLib.PinCategory.Capture);
            Pin o = src.Pins.FirstOrDefault(p => p.Dir == PinDirection.Output && p.Category == PinCategory && p.Peer == null);
            if (o == null && capture != null && (PinCategory == DirectShowLib.PinCategory.Preview || capture.Peer?.Owner is SmartTee))
            {
                var tee = capture.Peer?.Owner as SmartTee;
                if (tee == null)
                {
                    tee = new SmartTee();
                    graph.AddFilter(tee, "Smart Tee");
                    graph.Connect(capture, tee.In);
                }
                o = tee.Outputs.ElementAt(PinCategory == DirectShowLib.PinCategory.Preview ? 1 : 0);
            }
            if (o == null)
                return HR.E_FAIL;
            var compressor = pfCompressor as StandInFilter;
            if (compressor != null)
            {
                graph.AddFilter(compressor, null);
                graph.Connect(o, compressor.In);
                o = compressor.Outputs.First();
            }
            var renderer = (pfRenderer as StandInFilter) ?? new VideoRenderer();
            graph.AddFilter(renderer, pfRenderer == null ? "Video Renderer" : null);
            return graph.Connect(o, renderer.In);
        }

        /// <summary>Adds an AVI writer (AVI Mux and File Writer in one) for the file to the graph.</summary>
        public int SetOutputFileName(Guid pType, string lpstrFile, out IBaseFilter ppbf, out IFileSinkFilter ppSink)
        {
            ppbf = null;
            ppSink = null;
            if (graph == null)
                return HR.E_POINTER;
            // Only AVI is accepted; an ASF type gets E_INVALIDARG here, although the real
            // CaptureGraphBuilder2 also builds ASF writers.
            if (pType != MediaSubType.Avi)
                return HR.E_INVALIDARG;
            var writer = new AviWriter(lpstrFile);
            graph.AddFilter(writer, "AVI Mux");
            ppbf = writer;
            ppSink = writer;
            return HR.S_OK;
        }
    }
}
