// Stand-in for MediaFoundation.Net (Media Foundation COM interfaces): only the methods IxnoRia's code calls.
// The objects behind them are managed (see Objects.cs); MFExtern hands them out as COM objects, so callers may
// Marshal.ReleaseComObject them as they would the real ones.
using System;
using System.Runtime.InteropServices;
using MediaFoundation.Misc;

namespace MediaFoundation
{
    /// <summary>
    /// Only some of each interface's methods are declared, so these layouts do not match the native
    /// Media Foundation vtables. They serve only the managed objects that MFExtern hands out, not
    /// real Media Foundation objects.
    /// </summary>
    [ComImport, Guid("2cd2d921-c447-44a7-a13c-4adabfc247e3"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IMFAttributes
    {
        [PreserveSig] HResult GetGUID(Guid guidKey, out Guid pguidValue);
        [PreserveSig] HResult SetGUID(Guid guidKey, Guid guidValue);
        [PreserveSig] HResult SetUINT32(Guid guidKey, int unValue);
        [PreserveSig] HResult GetAllocatedString(Guid guidKey, out string ppwszValue, out int pcchLength);
    }

    [ComImport, Guid("44ae0fa8-ea31-4109-8d2e-4cae4997c555"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IMFMediaType : IMFAttributes
    {
    }

    [ComImport, Guid("045FA593-8799-42b8-BC8D-8968C6453507"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IMFMediaBuffer
    {
        [PreserveSig] HResult Lock(out IntPtr ppbBuffer, out int pcbMaxLength, out int pcbCurrentLength);
        [PreserveSig] HResult Unlock();
        [PreserveSig] HResult SetCurrentLength(int cbCurrentLength);
    }

    [ComImport, Guid("c40a00f2-b93a-4d80-ae8c-5a1c634f58e4"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IMFSample
    {
        [PreserveSig] HResult SetSampleTime(long hnsSampleTime);
        [PreserveSig] HResult SetSampleDuration(long hnsSampleDuration);
        [PreserveSig] HResult ConvertToContiguousBuffer(out IMFMediaBuffer ppBuffer);
        [PreserveSig] HResult AddBuffer(IMFMediaBuffer pBuffer);
    }

    [ComImport, Guid("7FEE9E9A-4A89-47a6-899C-B6A53A70FB67"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IMFActivate : IMFAttributes
    {
        [PreserveSig] HResult ActivateObject(Guid riid, [MarshalAs(UnmanagedType.Interface)] out object ppv);
    }

    [ComImport, Guid("279a808d-aec7-40c8-9c6b-a6b492c78a66"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IMFMediaSource
    {
        [PreserveSig] HResult Shutdown();
    }
}

namespace MediaFoundation.ReadWrite
{
    [ComImport, Guid("3137f1cd-fe5e-4805-a5d8-fb477448cb3d"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IMFSinkWriter
    {
        [PreserveSig] HResult AddStream(IMFMediaType pTargetMediaType, out int pdwStreamIndex);
        [PreserveSig] HResult SetInputMediaType(int dwStreamIndex, IMFMediaType pInputMediaType, IMFAttributes pEncodingParameters);
        [PreserveSig] HResult BeginWriting();
        [PreserveSig] HResult WriteSample(int dwStreamIndex, IMFSample pSample);
        [PreserveSig] HResult Finalize_();
    }

    [ComImport, Guid("70ae66f2-c809-4e4f-8915-bdcb406b7993"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IMFSourceReader
    {
        [PreserveSig] HResult GetNativeMediaType(int dwStreamIndex, int dwMediaTypeIndex, out IMFMediaType ppMediaType);
        [PreserveSig] HResult SetCurrentMediaType(int dwStreamIndex, IntPtr pdwReserved, IMFMediaType pMediaType);
        [PreserveSig] HResult ReadSample(int dwStreamIndex, int dwControlFlags, out int pdwActualStreamIndex, out MF_SOURCE_READER_FLAG pdwStreamFlags, out long pllTimestamp, out IMFSample ppSample);
    }
}

namespace MediaFoundation.EVR
{
    // Named only as a field type by the unused Camera/PreviewCapture_ffmpeg; no member is called.
    [ComImport, Guid("83E91E85-82C1-4ea7-801D-85DC50B75086"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEVRFilterConfig
    {
    }
}
