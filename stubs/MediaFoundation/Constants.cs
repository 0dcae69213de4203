// Stand-in for MediaFoundation.Net (GUIDs, enums, HResult, MFError): only the values IxnoRia's code names.
// GUIDs are Media Foundation's; video subtypes follow the FOURCC pattern XXXXXXXX-0000-0010-8000-00AA00389B71.
using System;
using System.Runtime.InteropServices;

namespace MediaFoundation
{
    public static class MFAttributesClsid
    {
        public static readonly Guid MF_MT_MAJOR_TYPE = new Guid("48eba18e-f8c9-4687-bf11-0a74c9f96a8f");
        public static readonly Guid MF_MT_SUBTYPE = new Guid("f7e34c9a-42e8-4714-b74b-cb29d72c35e5");
        public static readonly Guid MF_MT_AVG_BITRATE = new Guid("20332624-fb0d-4d9e-bd0d-cbf6786c102e");
        public static readonly Guid MF_MT_FRAME_SIZE = new Guid("1652c33d-d6b2-4012-b834-72030849a37d");
        public static readonly Guid MF_MT_FRAME_RATE = new Guid("c459a2e8-3d2c-4e44-b132-fee5156c7bb0");
        public static readonly Guid MF_MT_PIXEL_ASPECT_RATIO = new Guid("c6376a1e-8d0a-4027-be45-6d9a0ad39bb6");
        public static readonly Guid MF_MT_INTERLACE_MODE = new Guid("e2724bb8-e676-4806-b4b2-a8d6efb44ccd");
        public static readonly Guid MF_DEVSOURCE_ATTRIBUTE_SOURCE_TYPE = new Guid("c60ac5fe-252a-478f-a0ef-bc8fa5f7cad3");
        public static readonly Guid MF_DEVSOURCE_ATTRIBUTE_FRIENDLY_NAME = new Guid("60d0e559-52f8-4fa2-bbce-acdb34a8ec01");
        public static readonly Guid MF_SOURCE_READER_ENABLE_VIDEO_PROCESSING = new Guid("fb394f3d-ccf1-42ee-bbb3-f9b845d5681d");
    }

    public static class CLSID
    {
        public static readonly Guid MF_DEVSOURCE_ATTRIBUTE_SOURCE_TYPE_VIDCAP_GUID = new Guid("8ac3587a-4ae7-42d8-99e0-0a6013eef90f");
        public static readonly Guid MF_DEVSOURCE_ATTRIBUTE_SOURCE_TYPE_AUDCAP_GUID = new Guid("14dd9a1c-7cff-41be-b1b9-ba1ac6ecb571");
    }

    public static class MFMediaType
    {
        public static readonly Guid Video = new Guid("73646976-0000-0010-8000-00AA00389B71");
        public static readonly Guid H264 = FourCC("H264");
        public static readonly Guid RGB32 = new Guid("00000016-0000-0010-8000-00AA00389B71");
        internal static readonly Guid MJPG = FourCC("MJPG");
        internal static readonly Guid YUY2 = FourCC("YUY2");

        internal static Guid FourCC(string code)
        {
            return new Guid(BitConverter.ToInt32(System.Text.Encoding.ASCII.GetBytes(code), 0), 0, 0x10, 0x80, 0, 0, 0xAA, 0, 0x38, 0x9B, 0x71);
        }
    }

    public enum MFStartup { Lite = 1 }

    public enum MFVideoInterlaceMode { Progressive = 2 }

    [Flags]
    public enum MF_SOURCE_READER_FLAG { None = 0, EndOfStream = 2 }

    public enum MF_SOURCE_READER { FirstVideoStream = unchecked((int)0xFFFFFFFC) }
}

namespace MediaFoundation.Misc
{
    public enum HResult
    {
        S_OK = 0,
        E_FAIL = unchecked((int)0x80004005),
        E_INVALIDARG = unchecked((int)0x80070057),
        MF_E_BUFFERTOOSMALL = unchecked((int)0xC00D36B1),
        MF_E_INVALIDREQUEST = unchecked((int)0xC00D36B2),
        MF_E_INVALIDSTREAMNUMBER = unchecked((int)0xC00D36B3),
        MF_E_INVALIDMEDIATYPE = unchecked((int)0xC00D36B4),
        MF_E_NO_MORE_TYPES = unchecked((int)0xC00D36B9),
        MF_E_ATTRIBUTENOTFOUND = unchecked((int)0xC00D36E6),
    }

    public static class MFError
    {
        public static void ThrowExceptionForHR(HResult hr)
        {
            if (hr < 0)
            {
                throw new COMException(hr.ToString(), (int)hr);
            }
        }
    }
}
