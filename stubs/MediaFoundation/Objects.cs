// Stand-in for MediaFoundation.Net (attribute store, media type, memory buffer, sample): managed objects behind
// the COM interfaces IxnoRia's code calls.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using MediaFoundation.Misc;

namespace MediaFoundation
{
    [ClassInterface(ClassInterfaceType.None), ComVisible(true)]
    internal class Attributes : IMFAttributes
    {
        private readonly Dictionary<Guid, object> values = new Dictionary<Guid, object>();

        private HResult Set(Guid key, object value)
        {
            lock (values)
            {
                values[key] = value;
            }
            return HResult.S_OK;
        }

        private HResult Get<T>(Guid key, out T value)
        {
            lock (values)
            {
                // A key stored with a value of another type counts as not found here and gives
                // MF_E_ATTRIBUTENOTFOUND. The real store gives MF_E_INVALIDTYPE in that case. One
                // example is GetUINT64 on a value set by SetUINT32, which is stored as an int.
                bool found = values.TryGetValue(key, out object o) && o is T;
                value = found ? (T)o : default(T);
                return found ? HResult.S_OK : HResult.MF_E_ATTRIBUTENOTFOUND;
            }
        }

        public HResult GetGUID(Guid guidKey, out Guid pguidValue) { return Get(guidKey, out pguidValue); }
        public HResult SetGUID(Guid guidKey, Guid guidValue) { return Set(guidKey, guidValue); }
        public HResult SetUINT32(Guid guidKey, int unValue) { return Set(guidKey, unValue); }
        internal HResult SetString(Guid guidKey, string value) { return Set(guidKey, value); }
        internal HResult SetUINT64(Guid guidKey, long value) { return Set(guidKey, value); }
        internal HResult GetUINT64(Guid guidKey, out long value) { return Get(guidKey, out value); }

        public HResult GetAllocatedString(Guid guidKey, out string ppwszValue, out int pcchLength)
        {
            HResult hr = Get(guidKey, out ppwszValue);
            pcchLength = ppwszValue == null ? 0 : ppwszValue.Length;
            return hr;
        }

        internal int GetInt(Guid key)
        {
            Get(key, out int value);
            return value;
        }

        internal Guid GetGuid(Guid key)
        {
            Get(key, out Guid value);
            return value;
        }

        internal void GetSize(Guid key, out int high, out int low)
        {
            Get(key, out long packed);
            high = (int)(packed >> 32);
            low = (int)packed;
        }
    }

    [ClassInterface(ClassInterfaceType.None), ComVisible(true)]
    internal class MediaTypeObject : Attributes, IMFMediaType
    {
        internal static MediaTypeObject Video(Guid subtype, int width, int height, int fps)
        {
            MediaTypeObject type = new MediaTypeObject();
            type.SetGUID(MFAttributesClsid.MF_MT_MAJOR_TYPE, MFMediaType.Video);
            type.SetGUID(MFAttributesClsid.MF_MT_SUBTYPE, subtype);
            type.SetUINT64(MFAttributesClsid.MF_MT_FRAME_SIZE, ((long)width << 32) | (uint)height);
            type.SetUINT64(MFAttributesClsid.MF_MT_FRAME_RATE, ((long)fps << 32) | 1u);
            return type;
        }
    }

    /// <summary>Memory buffer over a managed array; Lock pins it until Unlock.</summary>
    [ClassInterface(ClassInterfaceType.None), ComVisible(true)]
    internal class MemoryBuffer : IMFMediaBuffer
    {
        internal readonly byte[] Data;
        internal int Length;
        private GCHandle pin;

        internal MemoryBuffer(byte[] data, int length)
        {
            Data = data;
            Length = length;
        }

        public HResult Lock(out IntPtr ppbBuffer, out int pcbMaxLength, out int pcbCurrentLength)
        {
            lock (Data)
            {
                if (!pin.IsAllocated)
                {
                    pin = GCHandle.Alloc(Data, GCHandleType.Pinned);
                }
                ppbBuffer = pin.AddrOfPinnedObject();
            }
            pcbMaxLength = Data.Length;
            pcbCurrentLength = Length;
            return HResult.S_OK;
        }

        public HResult Unlock()
        {
            lock (Data)
            {
                if (!pin.IsAllocated)
                {
                    return HResult.MF_E_INVALIDREQUEST;
                }
                pin.Free();
            }
            return HResult.S_OK;
        }

        public HResult SetCurrentLength(int cbCurrentLength)
        {
            if (cbCurrentLength < 0 || cbCurrentLength > Data.Length)
            {
                return HResult.E_INVALIDARG;
            }
            Length = cbCurrentLength;
            return HResult.S_OK;
        }
    }

    [ClassInterface(ClassInterfaceType.None), ComVisible(true)]
    internal class Sample : IMFSample
    {
        internal readonly List<MemoryBuffer> Buffers = new List<MemoryBuffer>();
        /// <summary>
        /// A sample whose time was never set counts as time 0 here, while a real sample has no time
        /// stamp until SetSampleTime.
        /// </summary>
        internal long Time, Duration;

        public HResult SetSampleTime(long hnsSampleTime) { Time = hnsSampleTime; return HResult.S_OK; }
        public HResult SetSampleDuration(long hnsSampleDuration) { Duration = hnsSampleDuration; return HResult.S_OK; }

        public HResult AddBuffer(IMFMediaBuffer pBuffer)
        {
            MemoryBuffer buffer = MFExtern.FromCom<MemoryBuffer>(pBuffer);
            if (buffer == null)
            {
                return HResult.E_INVALIDARG;
            }
            Buffers.Add(buffer);
            return HResult.S_OK;
        }

        public HResult ConvertToContiguousBuffer(out IMFMediaBuffer ppBuffer)
        {
            // With several buffers, the valid bytes are copied into a new buffer, but the sample
            // keeps its own buffer list. The real method replaces the sample's buffers with the
            // single contiguous one.
            byte[] all = Buffers.Count == 1 ? null : ToArray();
            ppBuffer = all == null ? Buffers[0] : new MemoryBuffer(all, all.Length);
            return HResult.S_OK;
        }

        /// <summary>The valid bytes of all buffers, in order.</summary>
        internal byte[] ToArray()
        {
            int total = 0;
            foreach (MemoryBuffer b in Buffers) total += b.Length;
            byte[] all = new byte[total];
            int at = 0;
            foreach (MemoryBuffer b in Buffers)
            {
                Buffer.BlockCopy(b.Data, 0, all, at, b.Length);
                at += b.Length;
            }
            return all;
        }
    }
}
