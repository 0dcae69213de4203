// Stand-in for DirectShowLib/DirectShow (interfaces, structures, GUIDs, enums and the Ds* helpers): only what the
// IxnoRia Camera engines call. The objects behind the interfaces are managed (Graph.cs, Filters.cs, Devices.cs).
using System;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;

namespace DirectShowLib
{
    public enum PinDirection { Input, Output }
    [Flags] public enum WindowStyle { ClipChildren = 0x02000000, ClipSiblings = 0x04000000, Child = 0x40000000 }
    public enum OABool { False = 0, True = -1 }
    public enum VfwCompressDialogs { Config = 1 }
    public enum VMR9Mode { Windowless = 2 }
    public enum VMR9AspectRatioMode { None, LetterBox }

    public static class FilterCategory
    {
        public static readonly Guid VideoInputDevice = new Guid("860BB310-5D01-11d0-BD3B-00A0C911CE86");
        public static readonly Guid VideoCompressorCategory = new Guid("33D9A760-90C8-11d0-BD43-00A0C911CE86");
        public static readonly Guid AudioInputDevice = new Guid("33D9A762-90C8-11d0-BD43-00A0C911CE86");
    }

    public static class PinCategory
    {
        public static readonly Guid Capture = new Guid("fb6c4281-0353-11d1-905f-0000c0cc16ba");
        public static readonly Guid Preview = new Guid("fb6c4282-0353-11d1-905f-0000c0cc16ba");
    }

    public static class MediaType
    {
        public static readonly Guid Video = new Guid("73646976-0000-0010-8000-00AA00389B71");
    }

    /// <summary>FOURCC subtypes carry the four characters in their first four bytes ("MJPG", "YUY2", "NV12").</summary>
    public static class MediaSubType
    {
        public static readonly Guid RGB24 = new Guid("e436eb7d-524f-11ce-9f53-0020af0ba770");
        public static readonly Guid MJPG = new Guid("47504A4D-0000-0010-8000-00AA00389B71");
        public static readonly Guid YUY2 = new Guid("32595559-0000-0010-8000-00AA00389B71");
        public static readonly Guid NV12 = new Guid("3231564E-0000-0010-8000-00AA00389B71");
        public static readonly Guid Avi = new Guid("e436eb88-524f-11ce-9f53-0020af0ba770");
    }

    public static class FormatType
    {
        public static readonly Guid VideoInfo = new Guid("05589f80-c356-11ce-bf01-00aa0055595a");
    }

    /// <summary>formatPtr points to a VideoInfoHeader in CoTaskMem (freed with DsUtils.FreeAMMediaType).</summary>
    public class AMMediaType
    {
        public Guid majorType;
        public Guid subType;
        public Guid formatType;
        public IntPtr formatPtr;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct BitmapInfoHeader
    {
        public int Size;
        public int Width;
        public int Height;
        public short BitCount;
    }

    /// <summary>
    /// Holds only the frame time and the bitmap header. The library's VideoInfoHeader starts with
    /// source and target rectangles, bit rate and bit error rate, so its offsets differ from this
    /// format block.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class VideoInfoHeader
    {
        public long AvgTimePerFrame;
        public BitmapInfoHeader BmiHeader;
    }

    public struct FilterInfo
    {
        public string achName;
        public IFilterGraph pGraph;
    }

    public struct DsCAUUID
    {
        public int cElems;
        public IntPtr pElems;
    }

    public class DsLong
    {
        internal readonly long Value;
        public DsLong(long value) { Value = value; }
        public static implicit operator DsLong(long value) { return new DsLong(value); }
    }

    public class DsRect
    {
        internal readonly Rectangle Rect;
        private DsRect(Rectangle r) { Rect = r; }
        public static DsRect FromRectangle(Rectangle r) { return new DsRect(r); }
    }

    /// <summary>Running Object Table entry (for GraphEdit). There is no ROT here, so it registers nothing.</summary>
    public class DsROTEntry : IDisposable
    {
        public DsROTEntry(IFilterGraph graph) { }
        public void Dispose() { }
    }

    /// <summary>A device of one filter category; Mon.BindToObject creates a new filter for it.</summary>
    public class DsDevice
    {
        public string Name { get; }
        public DsMoniker Mon { get; }

        internal DsDevice(string name, Func<StandInFilter> create)
        {
            Name = name;
            Mon = new DsMoniker(create);
        }

        public static DsDevice[] GetDevicesOfCat(Guid category) { return Devices.Of(category); }
    }

    public sealed class DsMoniker
    {
        private readonly Func<StandInFilter> create;
        internal DsMoniker(Func<StandInFilter> create) { this.create = create; }

        public void BindToObject(object pbc, object pmkToLeft, ref Guid riidResult, out object ppvResult)
        {
            ppvResult = create();
        }
    }

    public static class DsFindPin
    {
        public static IPin ByDirection(IBaseFilter filter, PinDirection dir, int index)
        {
            return (filter as StandInFilter)?.Pins.Where(p => p.Dir == dir).ElementAtOrDefault(index);
        }

        public static IPin ByCategory(IBaseFilter filter, Guid category, int index)
        {
            return (filter as StandInFilter)?.Pins.Where(p => p.Dir == PinDirection.Output && p.Category == category).ElementAtOrDefault(index);
        }
    }

    public static class DsError
    {
        public static void ThrowExceptionForHR(int hr)
        {
            // Every failure code becomes a plain COMException carrying the code as HResult. The
            // library's helper looks up DirectShow's error text and can raise other exception
            // types through Marshal.
            if (hr < 0)
                throw new COMException(string.Format("DirectShow 오류 0x{0:X8}", hr), hr);
        }
    }

    public static class DsUtils
    {
        public static void FreeAMMediaType(AMMediaType mt)
        {
            // Frees only the format block and clears formatPtr. The library's version also
            // releases unkPtr and zeroes formatSize, fields this AMMediaType does not have.
            if (mt != null && mt.formatPtr != IntPtr.Zero)
            {
                Marshal.FreeCoTaskMem(mt.formatPtr);
                mt.formatPtr = IntPtr.Zero;
            }
        }
    }

    /// <summary>
    /// System.Runtime.InteropServices.Marshal for code that holds this stand-in's objects. They are managed objects,
    /// which Marshal.ReleaseComObject refuses (ArgumentException), so ReleaseComObject releases real COM objects only;
    /// the other members are the framework's.
    /// </summary>
    public static class DsMarshal
    {
        public static int ReleaseComObject(object o) { return Marshal.IsComObject(o) ? Marshal.ReleaseComObject(o) : 0; }
        public static object PtrToStructure(IntPtr ptr, Type type) { return Marshal.PtrToStructure(ptr, type); }
        public static void PtrToStructure(IntPtr ptr, object structure) { Marshal.PtrToStructure(ptr, structure); }
        public static void StructureToPtr(object structure, IntPtr ptr, bool fDeleteOld) { Marshal.StructureToPtr(structure, ptr, fDeleteOld); }
        public static int SizeOf(Type t) { return Marshal.SizeOf(t); }
        public static IntPtr AllocCoTaskMem(int cb) { return Marshal.AllocCoTaskMem(cb); }
        public static void FreeCoTaskMem(IntPtr ptr) { Marshal.FreeCoTaskMem(ptr); }
        public static byte ReadByte(IntPtr ptr, int ofs) { return Marshal.ReadByte(ptr, ofs); }
        public static void WriteByte(IntPtr ptr, int ofs, byte val) { Marshal.WriteByte(ptr, ofs, val); }
        public static void Copy(IntPtr source, byte[] destination, int startIndex, int length) { Marshal.Copy(source, destination, startIndex, length); }
        public static void Copy(byte[] source, int startIndex, IntPtr destination, int length) { Marshal.Copy(source, startIndex, destination, length); }
    }

    public interface IBaseFilter { int QueryFilterInfo(out FilterInfo pInfo); }
    public interface IPin { int EnumMediaTypes(out IEnumMediaTypes ppEnum); }
    public interface IEnumMediaTypes { int Next(int cMediaTypes, AMMediaType[] ppMediaTypes, IntPtr pcFetched); }
    public interface IFilterGraph { int AddFilter(IBaseFilter pFilter, string pName); }
    public interface IGraphBuilder : IFilterGraph { int Connect(IPin ppinOut, IPin ppinIn); }
    public interface IFilterGraph2 : IGraphBuilder
    {
        int AddSourceFilterForMoniker(DsMoniker pMoniker, object pCtx, string lpcwstrFilterName, out IBaseFilter ppFilter);
    }

    public interface IMediaControl
    {
        int Run();
        int Stop();
        int StopWhenReady();
    }

    public interface ICaptureGraphBuilder2
    {
        int SetFiltergraph(IGraphBuilder pfg);
        int RenderStream(Guid PinCategory, Guid MediaType, object pSource, IBaseFilter pfCompressor, IBaseFilter pfRenderer);
        int FindPin(object pSource, PinDirection pindir, Guid PinCategory, Guid MediaType, bool fUnconnected, int ZeroBasedIndex, out IPin ppPin);
        int SetOutputFileName(Guid pType, string lpstrFile, out IBaseFilter ppbf, out IFileSinkFilter ppSink);
    }

    public interface IVideoWindow
    {
        int put_Owner(IntPtr Owner);
        int put_WindowStyle(WindowStyle WindowStyle);
        int put_Visible(OABool Visible);
        int SetWindowPosition(int Left, int Top, int Width, int Height);
    }

    public interface IAMStreamConfig
    {
        int GetFormat(out AMMediaType pmt);
        int SetFormat(AMMediaType pmt);
    }

    public interface IAMStreamControl { int StartAt(DsLong ptStart, int dwCookie); }

    public interface ISampleGrabber
    {
        int SetOneShot(bool OneShot);
        int SetMediaType(AMMediaType pmt);
        int GetConnectedMediaType(AMMediaType pmt);
        int SetBufferSamples(bool BufferThem);
        int SetCallback(ISampleGrabberCB pCallback, int WhichMethodToCallback);
    }

    public interface ISampleGrabberCB
    {
        int SampleCB(double SampleTime, IMediaSample pSample);
        int BufferCB(double SampleTime, IntPtr pBuffer, int BufferLen);
    }

    public interface IMediaSample { }
    public interface IFileSinkFilter { }
    public interface ISpecifyPropertyPages { int GetPages(out DsCAUUID pPages); }
    public interface IAMVfwCompressDialogs { int ShowDialog(VfwCompressDialogs iDialog, IntPtr hwnd); }
    public interface IVMRFilterConfig9 { int SetRenderingMode(VMR9Mode mode); }

    public interface IVMRWindowlessControl9
    {
        int SetAspectRatioMode(VMR9AspectRatioMode mode);
        int SetVideoClippingWindow(IntPtr hwnd);
        int SetVideoPosition(DsRect lpSRCRect, DsRect lpDSTRect);
    }
}
