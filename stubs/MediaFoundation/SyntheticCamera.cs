// Stand-in for MediaFoundation.Net (capture devices and the source reader): the machine's devices are one
// synthetic camera, which films a moving test picture (colour bars, a moving box and the time) in a few formats,
// and one microphone, which is listed only (nothing in IxnoRia records sound). The reader decodes to RGB32 when
// video processing is on, as Media Foundation's reader does; it delivers no compressed samples.
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Threading;
using MediaFoundation.Misc;
using MediaFoundation.ReadWrite;

namespace MediaFoundation
{
    internal class Device
    {
        internal struct Mode
        {
            internal Guid Subtype;
            internal int Width, Height, Fps;
        }

        internal static readonly Device[] All =
        {
            new Device("Synthetic Camera", CLSID.MF_DEVSOURCE_ATTRIBUTE_SOURCE_TYPE_VIDCAP_GUID,
                new Mode { Subtype = MFMediaType.MJPG, Width = 640, Height = 480, Fps = 30 },
                new Mode { Subtype = MFMediaType.MJPG, Width = 1280, Height = 720, Fps = 30 },
                new Mode { Subtype = MFMediaType.YUY2, Width = 640, Height = 480, Fps = 30 }),
            new Device("Synthetic Microphone", CLSID.MF_DEVSOURCE_ATTRIBUTE_SOURCE_TYPE_AUDCAP_GUID),
        };

        internal readonly string Name;
        internal readonly Guid Kind;
        internal readonly Mode[] Modes;

        private Device(string name, Guid kind, params Mode[] modes)
        {
            Name = name;
            Kind = kind;
            Modes = modes;
        }
    }

    [ClassInterface(ClassInterfaceType.None), ComVisible(true)]
    internal class DeviceActivate : Attributes, IMFActivate
    {
        private readonly Device device;

        internal DeviceActivate(Device device)
        {
            this.device = device;
            SetGUID(MFAttributesClsid.MF_DEVSOURCE_ATTRIBUTE_SOURCE_TYPE, device.Kind);
            SetString(MFAttributesClsid.MF_DEVSOURCE_ATTRIBUTE_FRIENDLY_NAME, device.Name);
        }

        /// <summary>
        /// riid is ignored, so this stub gives a CameraSource whatever interface is asked for,
        /// whereas Media Foundation's ActivateObject queries the new object for riid. A device with
        /// no modes (the microphone) gets MF_E_INVALIDREQUEST here, where Media Foundation would
        /// create an audio source.
        /// </summary>
        public HResult ActivateObject(Guid riid, out object ppv)
        {
            ppv = device.Modes.Length > 0 ? new CameraSource(device) : null;
            return ppv != null ? HResult.S_OK : HResult.MF_E_INVALIDREQUEST;
        }
    }

    [ClassInterface(ClassInterfaceType.None), ComVisible(true)]
    internal class CameraSource : IMFMediaSource
    {
        internal readonly Device Device;
        internal volatile bool IsShutdown;

        internal CameraSource(Device device)
        {
            Device = device;
        }

        public HResult Shutdown()
        {
            IsShutdown = true;
            return HResult.S_OK;
        }
    }

    [ClassInterface(ClassInterfaceType.None), ComVisible(true)]
    internal class SourceReader : IMFSourceReader
    {
        private readonly CameraSource source;
        private readonly bool videoProcessing;
        private Device.Mode mode;
        private bool rgb32;
        private readonly Stopwatch clock = new Stopwatch();
        private long nextFrame;

        internal SourceReader(CameraSource source, bool videoProcessing)
        {
            this.source = source;
            this.videoProcessing = videoProcessing;
            mode = source.Device.Modes[0];
        }

        private static bool IsVideoStream(int index)
        {
            return index == 0 || index == (int)MF_SOURCE_READER.FirstVideoStream;
        }

        public HResult GetNativeMediaType(int dwStreamIndex, int dwMediaTypeIndex, out IMFMediaType ppMediaType)
        {
            ppMediaType = null;
            if (!IsVideoStream(dwStreamIndex))
            {
                return HResult.MF_E_INVALIDSTREAMNUMBER;
            }
            if (dwMediaTypeIndex < 0 || dwMediaTypeIndex >= source.Device.Modes.Length)
            {
                return HResult.MF_E_NO_MORE_TYPES;
            }
            Device.Mode m = source.Device.Modes[dwMediaTypeIndex];
            ppMediaType = MediaTypeObject.Video(m.Subtype, m.Width, m.Height, m.Fps);
            return HResult.S_OK;
        }

        public HResult SetCurrentMediaType(int dwStreamIndex, IntPtr pdwReserved, IMFMediaType pMediaType)
        {
            MediaTypeObject type = MFExtern.FromCom<MediaTypeObject>(pMediaType);
            if (!IsVideoStream(dwStreamIndex))
            {
                return HResult.MF_E_INVALIDSTREAMNUMBER;
            }
            if (type == null)
            {
                return HResult.E_INVALIDARG;
            }
            Guid subtype = type.GetGuid(MFAttributesClsid.MF_MT_SUBTYPE);
            type.GetSize(MFAttributesClsid.MF_MT_FRAME_SIZE, out int width, out int height);
            type.GetSize(MFAttributesClsid.MF_MT_FRAME_RATE, out int num, out int den);
            if (subtype == MFMediaType.RGB32)
            {
                // Decoding to RGB32 needs video processing; the size and rate stay those of the camera's format.
                bool sameSize = width == 0 || (width == mode.Width && height == mode.Height);
                rgb32 = videoProcessing && sameSize;
                return rgb32 ? HResult.S_OK : HResult.MF_E_INVALIDMEDIATYPE;
            }
            int found = Array.FindIndex(source.Device.Modes, m => m.Subtype == subtype && m.Width == width && m.Height == height && m.Fps * den == num);
            if (found < 0)
            {
                return HResult.MF_E_INVALIDMEDIATYPE;
            }
            mode = source.Device.Modes[found];
            rgb32 = false;
            return HResult.S_OK;
        }

        /// <summary>
        /// dwControlFlags is ignored, so a drain request has no effect in this stub, unlike in
        /// Media Foundation's reader.
        /// </summary>
        public HResult ReadSample(int dwStreamIndex, int dwControlFlags, out int pdwActualStreamIndex, out MF_SOURCE_READER_FLAG pdwStreamFlags, out long pllTimestamp, out IMFSample ppSample)
        {
            pdwActualStreamIndex = 0;
            pdwStreamFlags = MF_SOURCE_READER_FLAG.None;
            pllTimestamp = 0;
            ppSample = null;
            if (!IsVideoStream(dwStreamIndex))
            {
                return HResult.MF_E_INVALIDSTREAMNUMBER;
            }
            if (source.IsShutdown)
            {
                pdwStreamFlags = MF_SOURCE_READER_FLAG.EndOfStream;
                return HResult.S_OK;
            }
            // Without RGB32 this stub fails every read, where Media Foundation's reader delivers
            // samples in the camera's native format, YUY2 included.
            if (!rgb32)
            {
                return HResult.MF_E_INVALIDMEDIATYPE;
            }

            // Blocks until the camera's next frame is due; frames the caller was too slow for are skipped.
            long period = 10000000L / mode.Fps;
            clock.Start();
            long now = clock.Elapsed.Ticks;
            long frame = Math.Max(nextFrame, now / period);
            if (frame * period > now)
            {
                Thread.Sleep(TimeSpan.FromTicks(frame * period - now));
            }
            nextFrame = frame + 1;

            byte[] picture = TestPicture.Draw(frame, mode.Width, mode.Height, source.Device.Name);
            Sample sample = new Sample { Time = frame * period, Duration = period };
            sample.Buffers.Add(new MemoryBuffer(picture, picture.Length));
            pllTimestamp = sample.Time;
            ppSample = sample;
            return HResult.S_OK;
        }
    }

    internal static class TestPicture
    {
        private static readonly Color[] bars =
        {
            Color.FromArgb(192, 192, 192), Color.FromArgb(192, 192, 0), Color.FromArgb(0, 192, 192), Color.FromArgb(0, 192, 0),
            Color.FromArgb(192, 0, 192), Color.FromArgb(192, 0, 0), Color.FromArgb(0, 0, 192),
        };

        /// <summary>Frame number n as top-down RGB32 rows.</summary>
        internal static byte[] Draw(long n, int width, int height, string name)
        {
            using (Bitmap bitmap = new Bitmap(width, height, PixelFormat.Format32bppRgb))
            {
                using (Graphics g = Graphics.FromImage(bitmap))
                using (Font font = new Font(FontFamily.GenericSansSerif, height / 24f, GraphicsUnit.Pixel))
                {
                    int barsHeight = height * 2 / 3;
                    for (int i = 0; i < bars.Length; i++)
                    {
                        using (Brush brush = new SolidBrush(bars[i]))
                            g.FillRectangle(brush, i * width / bars.Length, 0, (i + 1) * width / bars.Length - i * width / bars.Length, barsHeight);
                    }
                    g.FillRectangle(Brushes.Black, 0, barsHeight, width, height - barsHeight);

                    // The box crosses the picture and back every 4 seconds (at 30 fps: 120 frames).
                    int box = height / 6;
                    long phase = n % 120;
                    int x = (int)((phase < 60 ? phase : 120 - phase) * (width - box) / 60);
                    g.FillRectangle(Brushes.White, x, barsHeight - box / 2, box, box);
                    g.DrawRectangle(Pens.Red, x, barsHeight - box / 2, box - 1, box - 1);

                    g.DrawString(DateTime.Now.ToString("HH:mm:ss.fff"), font, Brushes.White, width - font.Size * 8, height - font.Size * 2);
                    g.DrawString(name, font, Brushes.Gray, font.Size, height - font.Size * 2);
                }
                BitmapData data = bitmap.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.ReadOnly, PixelFormat.Format32bppRgb);
                try
                {
                    byte[] rows = new byte[width * height * 4];
                    Marshal.Copy(data.Scan0, rows, 0, rows.Length);
                    return rows;
                }
                finally
                {
                    bitmap.UnlockBits(data);
                }
            }
        }
    }
}
