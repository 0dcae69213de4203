// Stand-in for MediaFoundation.Net (MFExtern, the mfplat/mfreadwrite entry points): only the functions IxnoRia's
// code calls, done in managed code. No Windows DLL is loaded.
using System;
using System.Runtime.InteropServices;
using MediaFoundation.Misc;
using MediaFoundation.ReadWrite;

namespace MediaFoundation
{
    public static class MFExtern
    {
        public static HResult MFStartup(int Version, MFStartup dwFlags)
        {
            // MF_VERSION of the SDK IxnoRia was built against (0x0002 << 16 | 0x0070).
            if (Version != 0x20070)
            {
                return HResult.E_INVALIDARG;
            }
            return HResult.S_OK;
        }

        public static HResult MFShutdown()
        {
            return HResult.S_OK;
        }

        public static HResult MFCreateAttributes(out IMFAttributes ppMFAttributes, int cInitialSize)
        {
            ppMFAttributes = AsCom<IMFAttributes>(new Attributes());
            return HResult.S_OK;
        }

        public static HResult MFCreateMediaType(out IMFMediaType ppMFType)
        {
            ppMFType = AsCom<IMFMediaType>(new MediaTypeObject());
            return HResult.S_OK;
        }

        public static HResult MFSetAttributeSize(IMFAttributes pAttributes, Guid guidKey, int unWidth, int unHeight)
        {
            return FromCom<Attributes>(pAttributes).SetUINT64(guidKey, ((long)unWidth << 32) | (uint)unHeight);
        }

        public static HResult MFSetAttributeRatio(IMFAttributes pAttributes, Guid guidKey, int unNumerator, int unDenominator)
        {
            return FromCom<Attributes>(pAttributes).SetUINT64(guidKey, ((long)unNumerator << 32) | (uint)unDenominator);
        }

        public static HResult MFGetAttributeSize(IMFAttributes pAttributes, Guid guidKey, out int punWidth, out int punHeight)
        {
            HResult hr = FromCom<Attributes>(pAttributes).GetUINT64(guidKey, out long packed);
            punWidth = (int)(packed >> 32);
            punHeight = (int)packed;
            return hr;
        }

        public static HResult MFGetAttributeRatio(IMFAttributes pAttributes, Guid guidKey, out int punNumerator, out int punDenominator)
        {
            return MFGetAttributeSize(pAttributes, guidKey, out punNumerator, out punDenominator);
        }

        public static HResult MFCreateMemoryBuffer(int cbMaxLength, out IMFMediaBuffer ppBuffer)
        {
            ppBuffer = AsCom<IMFMediaBuffer>(new MemoryBuffer(new byte[cbMaxLength], 0));
            return HResult.S_OK;
        }

        public static HResult MFCreateSample(out IMFSample ppIMFSample)
        {
            ppIMFSample = AsCom<IMFSample>(new Sample());
            return HResult.S_OK;
        }

        /// <summary>The sink writer writes the file at pwszOutputURL through ffmpeg; byte streams are not supported.</summary>
        public static HResult MFCreateSinkWriterFromURL(string pwszOutputURL, object pByteStream, IMFAttributes pAttributes, out IMFSinkWriter ppSinkWriter)
        {
            ppSinkWriter = null;
            if (string.IsNullOrEmpty(pwszOutputURL) || pByteStream != null)
            {
                return HResult.E_INVALIDARG;
            }
            // pAttributes is ignored here, whereas the real sink writer reads the attributes it is
            // given, such as the container type.
            ppSinkWriter = AsCom<IMFSinkWriter>(new FfmpegSinkWriter(pwszOutputURL));
            return HResult.S_OK;
        }

        /// <summary>Lists the capture devices of the kind asked for by MF_DEVSOURCE_ATTRIBUTE_SOURCE_TYPE.</summary>
        public static HResult MFEnumDeviceSources(IMFAttributes pAttributes, out IMFActivate[] pppSourceActivate, out int pcSourceActivate)
        {
            pppSourceActivate = new IMFActivate[0];
            pcSourceActivate = 0;
            HResult hr = FromCom<Attributes>(pAttributes).GetGUID(MFAttributesClsid.MF_DEVSOURCE_ATTRIBUTE_SOURCE_TYPE, out Guid kind);
            if (hr < 0)
            {
                return hr;
            }
            Device[] devices = Array.FindAll(Device.All, d => d.Kind == kind);
            pppSourceActivate = Array.ConvertAll(devices, d => AsCom<IMFActivate>(new DeviceActivate(d)));
            pcSourceActivate = devices.Length;
            return HResult.S_OK;
        }

        public static HResult MFCreateSourceReaderFromMediaSource(IMFMediaSource pMediaSource, IMFAttributes pAttributes, out IMFSourceReader ppSourceReader)
        {
            ppSourceReader = null;
            // Only a CameraSource object is accepted, and any other media source gives
            // E_INVALIDARG. The real function reads from any IMFMediaSource.
            if (!(FromCom<object>(pMediaSource) is CameraSource source))
            {
                return HResult.E_INVALIDARG;
            }
            bool processing = pAttributes != null && FromCom<Attributes>(pAttributes).GetInt(MFAttributesClsid.MF_SOURCE_READER_ENABLE_VIDEO_PROCESSING) != 0;
            ppSourceReader = AsCom<IMFSourceReader>(new SourceReader(source, processing));
            return HResult.S_OK;
        }

        // A managed object is handed out behind a COM wrapper (Mono's COM-callable wrapper, seen through a runtime
        // callable wrapper), so Marshal.ReleaseComObject works on it as on a real Media Foundation object.
        [ComImport, Guid("5e8a5a31-3b87-4b59-9d3c-6f5b2c0c7e11")]
        private class ComObject
        {
        }

        internal static T AsCom<T>(object managed) where T : class
        {
            IntPtr unknown = Marshal.GetIUnknownForObject(managed);
            try
            {
                return (T)Marshal.GetTypedObjectForIUnknown(unknown, typeof(ComObject));
            }
            finally
            {
                Marshal.Release(unknown);
            }
        }

        internal static T FromCom<T>(object o) where T : class
        {
            if (o == null || !Marshal.IsComObject(o))
            {
                return o as T;
            }
            IntPtr unknown = Marshal.GetIUnknownForObject(o);
            try
            {
                return Marshal.GetObjectForIUnknown(unknown) as T;
            }
            finally
            {
                Marshal.Release(unknown);
            }
        }
    }
}
