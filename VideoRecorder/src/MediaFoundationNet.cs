/*
 * Media Foundation camera engine behind a recording screen. Device and format lists come from
 * enumerating capture sources. InitilaizeCarmera opens one camera in a chosen native format,
 * converts it to RGB32 and starts a background capture thread. StartRecording and StopRecording
 * attach and detach the writer that frames are copied to. Two locks divide the shared state:
 * _recordLock guards the writer, start time and frame buffer, which both the capture thread and
 * the recording calls touch, and _overlayLock guards the tracking number and product lines that UI
 * calls edit while frames draw them. Dispose stops recording before closing the camera and
 * shutting Media Foundation down.
 */
using log4net;
using MediaFoundation;
using MediaFoundation.Misc;
using MediaFoundation.ReadWrite;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace VideoRecorder
{
    /// <summary>
    /// Camera engine of the Media Foundation forms. A source reader delivers the camera's frames as RGB32 on a
    /// capture thread; each frame gets the time, tracking number and product lines drawn into it, is shown in the
    /// preview window and, while recording, is queued to MediaFoundationNet_SinkWriter, which writes the H.264 file.
    /// </summary>
    public class MediaFoundationNet : IDisposable
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// One overlay line. Kind selects its format in DrawOverlay, and Kind together with Code
        /// identifies the entry in AddProductList and RemoveProductList.
        /// </summary>
        private class ProductItem
        {
            public int Kind;
            public string Code;
            public string Name;
            public int Count;
        }

        /// <summary>
        /// Source reader index for the first video stream, used by every format and sample call.
        /// </summary>
        private const int VIDEO_STREAM = (int)MF_SOURCE_READER.FirstVideoStream;

        IMFMediaSource _mediaSource;
        IMFSourceReader _sourceReader;
        Thread _captureThread;
        /// <summary>
        /// Marked volatile because CloseCamera clears it on the caller's thread while the capture
        /// loop reads it. StartRecording also checks it to see whether a camera is running.
        /// </summary>
        volatile bool _capturing = false;
        bool _disposed = false;

        /// <summary>
        /// Set from the chosen native type. An RGB32 frame is _width * _height * 4 bytes; for
        /// example, 1280 X 720 gives 3,686,400 bytes.
        /// </summary>
        int _width, _height, _fps;
        int font_size = 10;

        Control _previewControl;
        /// <summary>
        /// Zero until first set. InitilaizeCarmera copies the window size only while both values
        /// are still zero, so a size from UpdatePreviewSize survives camera reopens.
        /// </summary>
        int _previewWidth, _previewHeight;
        /// <summary>
        /// Holds 0 or 1 and is switched with Interlocked. A value of 1 means a paint is queued on
        /// the UI thread.
        /// </summary>
        int _previewPending = 0;

        readonly object _recordLock = new object();
        MediaFoundationNet_SinkWriter _sinkWriter;
        /// <summary>
        /// Timestamp of the first frame after StartRecording, or -1 until that frame arrives.
        /// </summary>
        long _recordStartTime;
        /// <summary>
        /// Reused buffer that receives each recorded frame. It is sized in StartRecording.
        /// </summary>
        byte[] _frameBytes;
        long _frameCount = 0;

        readonly object _overlayLock = new object();
        string tracking_number = "";
        readonly List<ProductItem> product_list = new List<ProductItem>();

        public bool IsRecording { get; private set; }

        /// <summary>
        /// Frames handed to the writer since this object was created.
        /// </summary>
        public long FrameCount
        {
            get { return Interlocked.Read(ref _frameCount); }
        }

        public MediaFoundationNet()
        {
            // A failed startup is only logged, and the object is still created.
            HResult hr = MFExtern.MFStartup(0x20070, MFStartup.Lite);
            if (hr < 0)
            {
                log.Error("MFStartup: " + hr);
            }
        }

        #region "장비정보"
        public List<string> GetCameraList()
        {
            return GetDeviceNames(CLSID.MF_DEVSOURCE_ATTRIBUTE_SOURCE_TYPE_VIDCAP_GUID);
        }

        public List<string> GetAudioList()
        {
            return GetDeviceNames(CLSID.MF_DEVSOURCE_ATTRIBUTE_SOURCE_TYPE_AUDCAP_GUID);
        }

        /// <summary>
        /// The camera's native formats as "{TYPE} : {W} X {H} [{FPS} FPS]", e.g. "MJPG : 1280 X 720 [30 FPS]".
        /// </summary>
        public List<string> GetResolutionList(string camera)
        {
            List<string> list = new List<string>();
            IMFSourceReader reader = null;
            IMFMediaSource source = null;
            try
            {
                reader = OpenReader(camera, out source);
                // Native types are read from index 0 until GetNativeMediaType fails. A null
                // reader, meaning the camera was not found, skips the loop and the list stays
                // empty.
                for (int i = 0; reader != null; i++)
                {
                    IMFMediaType type;
                    if (reader.GetNativeMediaType(VIDEO_STREAM, i, out type) < 0)
                    {
                        break;
                    }
                    string text = ResolutionText(type);
                    // Types that produce the same text appear only once in the list.
                    if (!list.Contains(text))
                    {
                        list.Add(text);
                    }
                    SafeRelease(type);
                }
            }
            catch (Exception ex)
            {
                log.Error("GetResolutionList exception: " + ex);
            }
            finally
            {
                // The reader and source are released even after an exception. Here the camera is
                // opened only to read its formats.
                CloseSource(reader, source);
            }
            return list;
        }

        private List<string> GetDeviceNames(Guid sourceType)
        {
            List<string> names = new List<string>();
            // Each activation object is released after its name is read. Devices whose name cannot
            // be read are left out.
            foreach (IMFActivate device in EnumDevices(sourceType))
            {
                string name;
                int length;
                if (device.GetAllocatedString(MFAttributesClsid.MF_DEVSOURCE_ATTRIBUTE_FRIENDLY_NAME, out name, out length) >= 0)
                {
                    names.Add(name);
                }
                SafeRelease(device);
            }
            return names;
        }

        private IMFActivate[] EnumDevices(Guid sourceType)
        {
            IMFAttributes attributes = null;
            try
            {
                // The attribute store holds only the source type, which limits enumeration to
                // video or audio capture devices.
                MFError.ThrowExceptionForHR(MFExtern.MFCreateAttributes(out attributes, 1));
                MFError.ThrowExceptionForHR(attributes.SetGUID(MFAttributesClsid.MF_DEVSOURCE_ATTRIBUTE_SOURCE_TYPE, sourceType));

                IMFActivate[] devices;
                int count;
                MFError.ThrowExceptionForHR(MFExtern.MFEnumDeviceSources(attributes, out devices, out count));
                return devices;
            }
            catch (Exception ex)
            {
                log.Error("MFEnumDeviceSources exception: " + ex);
                // On failure an empty array is returned, so callers see no devices instead of an
                // exception.
                return new IMFActivate[0];
            }
            finally
            {
                SafeRelease(attributes);
            }
        }

        /// <summary>
        /// Activates the camera with this friendly name and opens a source reader on it that converts to RGB32.
        /// Returns null when no such camera exists.
        /// </summary>
        private IMFSourceReader OpenReader(string camera, out IMFMediaSource source)
        {
            source = null;
            IMFActivate found = null;
            // Only the first device whose friendly name matches is kept. All others are released,
            // including later devices with the same name.
            foreach (IMFActivate device in EnumDevices(CLSID.MF_DEVSOURCE_ATTRIBUTE_SOURCE_TYPE_VIDCAP_GUID))
            {
                string name;
                int length;
                if (found == null && device.GetAllocatedString(MFAttributesClsid.MF_DEVSOURCE_ATTRIBUTE_FRIENDLY_NAME, out name, out length) >= 0 && name == camera)
                {
                    found = device;
                }
                else
                {
                    SafeRelease(device);
                }
            }
            if (found == null)
            {
                log.Error(string.Format("camera not found : {0}", camera));
                return null;
            }

            IMFAttributes attributes = null;
            try
            {
                object activated;
                MFError.ThrowExceptionForHR(found.ActivateObject(typeof(IMFMediaSource).GUID, out activated));
                source = (IMFMediaSource)activated;

                MFError.ThrowExceptionForHR(MFExtern.MFCreateAttributes(out attributes, 1));
                // Video processing lets the reader convert from the camera's native format to the
                // RGB32 type that InitilaizeCarmera sets.
                MFError.ThrowExceptionForHR(attributes.SetUINT32(MFAttributesClsid.MF_SOURCE_READER_ENABLE_VIDEO_PROCESSING, 1));

                IMFSourceReader reader;
                MFError.ThrowExceptionForHR(MFExtern.MFCreateSourceReaderFromMediaSource(source, attributes, out reader));
                return reader;
            }
            catch
            {
                // On failure the activated source is shut down and released, and the exception is
                // rethrown to the caller.
                CloseSource(null, source);
                source = null;
                throw;
            }
            finally
            {
                SafeRelease(attributes);
                // The activation object is released in every case; the source stays referenced
                // through the out parameter.
                SafeRelease(found);
            }
        }

        private static string ResolutionText(IMFMediaType type)
        {
            Guid subtype;
            int width, height, numerator, denominator;
            type.GetGUID(MFAttributesClsid.MF_MT_SUBTYPE, out subtype);
            MFExtern.MFGetAttributeSize(type, MFAttributesClsid.MF_MT_FRAME_SIZE, out width, out height);
            MFExtern.MFGetAttributeRatio(type, MFAttributesClsid.MF_MT_FRAME_RATE, out numerator, out denominator);

            // Video subtypes are FOURCC GUIDs: the first four bytes spell the type, e.g. "MJPG" or "YUY2".
            string fourcc = Encoding.ASCII.GetString(subtype.ToByteArray(), 0, 4);
            // Frame rate is rounded to whole FPS. For example, 30000/1001 (29.97) gives 30, and a
            // zero denominator gives 0. InitilaizeCarmera compares against this exact text, so
            // both places depend on this format.
            int fps = denominator > 0 ? (int)Math.Round((double)numerator / denominator) : 0;
            return string.Format("{0} : {1} X {2} [{3} FPS]", fourcc, width, height, fps);
        }
        #endregion

        #region "카메라"
        /// <summary>
        /// Opens the camera in the format given as a GetResolutionList entry and shows it in the window hwnd.
        /// </summary>
        public void InitilaizeCarmera(IntPtr hwnd, string camera, string resolution)
        {
            // Any camera already open is closed first, so a second call switches camera or format.
            CloseCamera();

            try
            {
                // Control.FromHandle returns null for a handle that is not a WinForms control. In
                // that case frames are still captured and recorded, but no preview is painted.
                _previewControl = Control.FromHandle(hwnd);
                if (_previewControl != null && _previewWidth == 0 && _previewHeight == 0)
                {
                    _previewWidth = _previewControl.Width;
                    _previewHeight = _previewControl.Height;
                }

                _sourceReader = OpenReader(camera, out _mediaSource);
                if (_sourceReader == null)
                {
                    return;
                }

                bool selected = false;
                // Native types are checked in order, and the first whose text equals resolution
                // becomes current and supplies size and frame rate. The denominator and the result
                // are both held at least 1, so StartRecording's per-frame duration never divides
                // by zero.
                for (int i = 0; !selected; i++)
                {
                    IMFMediaType type;
                    if (_sourceReader.GetNativeMediaType(VIDEO_STREAM, i, out type) < 0)
                    {
                        break;
                    }
                    if (ResolutionText(type) == resolution)
                    {
                        int numerator, denominator;
                        MFError.ThrowExceptionForHR(_sourceReader.SetCurrentMediaType(VIDEO_STREAM, IntPtr.Zero, type));
                        MFExtern.MFGetAttributeSize(type, MFAttributesClsid.MF_MT_FRAME_SIZE, out _width, out _height);
                        MFExtern.MFGetAttributeRatio(type, MFAttributesClsid.MF_MT_FRAME_RATE, out numerator, out denominator);
                        _fps = Math.Max(1, (int)Math.Round((double)numerator / Math.Max(1, denominator)));
                        selected = true;
                    }
                    SafeRelease(type);
                }
                if (!selected)
                {
                    log.Error(string.Format("resolution not found : {0} - {1}", camera, resolution));
                    // CloseCamera also releases the reader and source opened above.
                    CloseCamera();
                    return;
                }

                // The reader decodes the camera's format to RGB32 at the same size.
                IMFMediaType rgb32 = null;
                try
                {
                    MFError.ThrowExceptionForHR(MFExtern.MFCreateMediaType(out rgb32));
                    rgb32.SetGUID(MFAttributesClsid.MF_MT_MAJOR_TYPE, MFMediaType.Video);
                    rgb32.SetGUID(MFAttributesClsid.MF_MT_SUBTYPE, MFMediaType.RGB32);
                    MFError.ThrowExceptionForHR(_sourceReader.SetCurrentMediaType(VIDEO_STREAM, IntPtr.Zero, rgb32));
                }
                finally
                {
                    SafeRelease(rgb32);
                }

                // Font size grows with frame width. For example, width 640 gives 10, 1024 gives
                // 13, 1280 gives 16 and 1920 gives 19.
                if (_width < 800)
                    font_size = 10;
                else if (_width < 1200)
                    font_size = 13;
                else if (_width < 1500)
                    font_size = 16;
                else
                    font_size = 19;

                _capturing = true;
                // A background thread, so a running capture does not keep the process alive.
                _captureThread = new Thread(CaptureThreadProcess)
                {
                    IsBackground = true
                };
                _captureThread.SetApartmentState(ApartmentState.MTA);
                _captureThread.Start();

                log.Debug(string.Format("camera started : {0} - {1}", camera, resolution));
            }
            catch (Exception ex)
            {
                // Any failure after opening the reader, such as a rejected media type or a failed
                // thread start, closes whatever was opened.
                log.Error("InitilaizeCarmera exception: " + ex);
                CloseCamera();
            }
        }

        /// <summary>
        /// The preview keeps the picture's aspect ratio inside width x height.
        /// </summary>
        public void UpdatePreviewSize(int width, int height)
        {
            // Takes effect from the next previewed frame.
            _previewWidth = width;
            _previewHeight = height;
        }

        private void CaptureThreadProcess()
        {
            while (_capturing)
            {
                IMFSample sample = null;
                IMFMediaBuffer buffer = null;
                try
                {
                    int streamIndex;
                    MF_SOURCE_READER_FLAG flags;
                    long timestamp;
                    // ReadSample is called synchronously and blocks until the next frame arrives.
                    // That is why CloseCamera shuts the source down before joining the thread.
                    MFError.ThrowExceptionForHR(_sourceReader.ReadSample(VIDEO_STREAM, 0, out streamIndex, out flags, out timestamp, out sample));
                    if ((flags & MF_SOURCE_READER_FLAG.EndOfStream) != 0)
                    {
                        break;
                    }
                    // A read can succeed without a sample, for example on a stream tick; the loop
                    // then simply reads again.
                    if (sample == null)
                    {
                        continue;
                    }

                    IntPtr data;
                    int maxLength, length;
                    MFError.ThrowExceptionForHR(sample.ConvertToContiguousBuffer(out buffer));
                    MFError.ThrowExceptionForHR(buffer.Lock(out data, out maxLength, out length));
                    try
                    {
                        // Frames shorter than a full RGB32 picture are skipped. For example, 640 X
                        // 480 needs 1,228,800 bytes.
                        if (length >= _width * _height * 4)
                        {
                            ProcessFrame(data, timestamp);
                        }
                    }
                    finally
                    {
                        // Unlocked in finally, so an exception while drawing still unlocks the
                        // buffer before it is released.
                        buffer.Unlock();
                    }
                }
                catch (Exception ex)
                {
                    // A camera that stops delivering ends the capture; the preview freezes on the last frame.
                    log.Error("CaptureThread exception: " + ex);
                    break;
                }
                finally
                {
                    SafeRelease(buffer);
                    SafeRelease(sample);
                }
            }
        }

        /// <summary>
        /// Draws the overlay into the frame in place (top-down RGB32), queues it while recording and shows it.
        /// </summary>
        private void ProcessFrame(IntPtr data, long timestamp)
        {
            // The Bitmap wraps the locked sample memory, so drawing changes the frame itself. The
            // stride of _width * 4 means rows are taken as packed, with no padding.
            using (Bitmap frame = new Bitmap(_width, _height, _width * 4, PixelFormat.Format32bppRgb, data))
            {
                using (Graphics g = Graphics.FromImage(frame))
                {
                    DrawOverlay(g);
                }

                lock (_recordLock)
                {
                    // A null writer means recording is off. Checking it under _recordLock keeps
                    // this enqueue and StopRecording's swap from overlapping.
                    if (_sinkWriter != null)
                    {
                        if (_recordStartTime < 0)
                        {
                            // The first recorded frame sets the time origin, so the file starts at
                            // time 0.
                            _recordStartTime = timestamp;
                        }
                        // The overlay is already drawn, so the file shows the same picture as the
                        // preview. Each frame gets a duration of 10,000,000 / _fps; at 30 FPS that
                        // is 333,333.
                        Marshal.Copy(data, _frameBytes, 0, _frameBytes.Length);
                        // Times are in 100-nanosecond units from the first recorded frame.
                        _sinkWriter.EnqueueBytesFromProducer(_frameBytes, timestamp - _recordStartTime, 10000000L / _fps);
                        Interlocked.Increment(ref _frameCount);
                    }
                }

                // Preview painting happens after the enqueue and outside _recordLock.
                ShowPreview(frame);
            }
        }
        #endregion

        #region "Frame 내 출력"
        private void DrawOverlay(Graphics g)
        {
            // Lines are built under _overlayLock and drawn after the lock is released, so UI calls
            // do not wait on GDI+ drawing.
            List<string> lines = new List<string>();
            string tracking;
            lock (_overlayLock)
            {
                tracking = tracking_number;
                foreach (ProductItem item in product_list)
                {
                    // Kind 1 shows only the serial, kind 2 the barcode with its count, and any
                    // other kind shows code, name and count.
                    if (item.Kind == 1)
                    {
                        lines.Add(string.Format("*시리얼번호 : {0}", item.Code));
                    }
                    else if (item.Kind == 2)
                    {
                        lines.Add(string.Format("#{0} : {1} ({2}개)", "상품바코드", item.Code, item.Count));
                    }
                    else
                    {
                        lines.Add(string.Format("{0}-{1} ({2}개)", item.Code, item.Name, item.Count));
                    }
                }
            }

            using (Font font = new Font("맑은 고딕", font_size, FontStyle.Bold))
            {
                //날짜시간 출력
                DrawOutlinedText(g, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), font, new Point(10, 10), Color.Black, Color.LightGray, 2);

                //송장출력
                if (tracking != "")
                {
                    // Rows are placed relative to font size. With 16, the tracking line sits at y
                    // 40 and products start at y 80, each 27 pixels apart (16 * 1.7 rounded).
                    DrawOutlinedText(g, string.Format("송장번호 : {0}", tracking), font, new Point(10, Convert.ToInt32(font_size * 2.5)), Color.Black, Color.LightGray, 2);
                }

                //상품정보
                int prd_controler = Convert.ToInt32(font_size * 5);
                foreach (string line in lines)
                {
                    DrawOutlinedText(g, line, font, new Point(10, prd_controler), Color.Black, Color.LightGray, 2);
                    prd_controler += Convert.ToInt32(font_size * 1.7);
                }
            }
        }

        private void DrawOutlinedText(Graphics g, string text, Font font, Point position, Color textColor, Color outlineColor, int thickness)
        {
            using (GraphicsPath gp = new GraphicsPath())
            {
                // The size converts points to pixels at the target's DPI, so the path text matches
                // the font size. For example, 16 pt at 96 DPI is about 21.3 pixels.
                gp.AddString(text, font.FontFamily, (int)font.Style, g.DpiY * font.Size / 72, position, StringFormat.GenericDefault);

                using (Pen outline = new Pen(outlineColor, thickness) { LineJoin = LineJoin.Round })
                using (Brush brush = new SolidBrush(textColor))
                {
                    g.SmoothingMode = SmoothingMode.AntiAlias;
                    // The outline is stroked first and then filled, so the fill covers the inner
                    // half of the pen and the outer half shows as a border.
                    g.DrawPath(outline, gp);
                    g.FillPath(brush, gp);
                }
            }
        }

        /// <summary>
        /// Adds count to the entry of this kind and code, or adds the entry. Kind 0 is a product code with its
        /// name, 1 a serial number, 2 a bare barcode.
        /// </summary>
        public void AddProductList(int kind, string code, string name, int count)
        {
            lock (_overlayLock)
            {
                // Entries are matched by kind and code only. An existing entry keeps its first
                // name; for example, adding kind 0 code "A" with 2 and then with 1 leaves one line
                // with count 3.
                ProductItem item = product_list.Find(p => p.Kind == kind && p.Code == code);
                if (item == null)
                {
                    product_list.Add(new ProductItem { Kind = kind, Code = code, Name = name, Count = count });
                }
                else
                {
                    item.Count += count;
                }
            }
        }

        /// <summary>
        /// Takes count off the entry of this kind and code; a count of 0 (or reaching 0) removes the entry.
        /// Kind 0 without a code is the line added as a bare barcode (kind 2), whose name the screens hold as the barcode.
        /// </summary>
        public void RemoveProductList(int kind, string code, string name, int count)
        {
            lock (_overlayLock)
            {
                // Because && binds tighter than ||, an entry matches either on kind and code, or,
                // when kind is 0 and code is empty, as a kind 2 entry whose code equals name.
                ProductItem item = product_list.Find(p => p.Kind == kind && p.Code == code || kind == 0 && code == "" && p.Kind == 2 && p.Code == name);
                if (item == null)
                {
                    return;
                }
                item.Count -= count;
                // A zero or negative count removes the entry whatever its count. Otherwise, for
                // example, 3 minus 1 leaves 2 and 3 minus 5 removes it.
                if (count <= 0 || item.Count <= 0)
                {
                    product_list.Remove(item);
                }
            }
        }
        #endregion

        #region "미리보기"
        /// <summary>
        /// Paints a scaled copy of the frame into the preview window on its UI thread. While one paint is
        /// still pending, later frames are not shown.
        /// </summary>
        private void ShowPreview(Bitmap frame)
        {
            Control panel = _previewControl;
            // Frames are dropped until the window has a handle and a positive preview size is
            // known.
            if (panel == null || panel.IsDisposed || !panel.IsHandleCreated || _previewWidth <= 0 || _previewHeight <= 0)
            {
                return;
            }
            // Atomically claims the single pending slot. The slot is freed by the UI delegate when
            // it finishes, or in the catch below when posting fails.
            if (Interlocked.CompareExchange(ref _previewPending, 1, 0) != 0)
            {
                return;
            }

            // Picks the scale that fits both dimensions and centres the result. For example, 1280
            // X 720 in a 640 X 480 window gives scale 0.5, a 640 X 360 picture, placed at (0, 60).
            double scale = Math.Min((double)_previewWidth / _width, (double)_previewHeight / _height);
            Size size = new Size(Math.Max(1, (int)(_width * scale)), Math.Max(1, (int)(_height * scale)));
            Point location = new Point((_previewWidth - size.Width) / 2, (_previewHeight - size.Height) / 2);

            // The scaled copy is made on the capture thread because frame wraps sample memory that
            // is released once ProcessFrame returns. The UI delegate owns picture and disposes it.
            Bitmap picture = new Bitmap(size.Width, size.Height);
            using (Graphics g = Graphics.FromImage(picture))
            {
                g.DrawImage(frame, 0, 0, size.Width, size.Height);
            }

            try
            {
                panel.BeginInvoke(new Action(() =>
                {
                    try
                    {
                        if (!panel.IsDisposed)
                        {
                            using (Graphics g = panel.CreateGraphics())
                            {
                                // The picture is drawn directly on the control rather than in its
                                // Paint handler, so it stays only until the window repaints.
                                g.DrawImageUnscaled(picture, location);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        log.Error("preview exception: " + ex.Message);
                    }
                    finally
                    {
                        picture.Dispose();
                        Interlocked.Exchange(ref _previewPending, 0);
                    }
                }));
            }
            catch (Exception ex)
            {
                log.Error("preview exception: " + ex.Message);
                picture.Dispose();
                Interlocked.Exchange(ref _previewPending, 0);
            }
        }
        #endregion

        #region "레코딩"
        /// <summary>
        /// Starts writing the camera's frames to filePath (H.264; the container follows the extension).
        /// </summary>
        public void StartRecording(string trackingNumber, string filePath)
        {
            // Refused while already recording or when no capture is running; the caller only gets
            // a log entry.
            if (IsRecording || !_capturing)
            {
                log.Error(string.Format("StartRecording refused (recording={0}, camera={1})", IsRecording, _capturing));
                return;
            }

            // The overlay is reset before the writer exists, so the first recorded frame already
            // shows the new tracking number.
            lock (_overlayLock)
            {
                tracking_number = trackingNumber ?? "";
                product_list.Clear();
            }

            MediaFoundationNet_SinkWriter writer = new MediaFoundationNet_SinkWriter(filePath, _width, _height, _fps, 1);
            // The writer is started outside _recordLock, so the capture thread is not held up
            // while the writer starts.
            writer.Start();

            lock (_recordLock)
            {
                // The buffer is sized under the lock ProcessFrame holds, using the current frame
                // size. Setting the start time to -1 makes the first frame set the time origin.
                _frameBytes = new byte[_width * _height * 4];
                _recordStartTime = -1;
                _sinkWriter = writer;
                IsRecording = true;
            }
            log.Debug(string.Format("recording started : {0}", filePath));
        }

        /// <summary>
        /// Stops recording; the file is complete when this returns.
        /// </summary>
        public void StopRecording()
        {
            MediaFoundationNet_SinkWriter writer;
            lock (_recordLock)
            {
                // The writer is taken out under the lock, so ProcessFrame enqueues nothing more.
                // Dispose then runs outside the lock, so capture and preview continue while the
                // file is finished. A call with no recording returns below and leaves the overlay
                // as it is.
                writer = _sinkWriter;
                _sinkWriter = null;
                IsRecording = false;
            }
            if (writer == null)
            {
                return;
            }

            writer.Dispose();

            lock (_overlayLock)
            {
                // The overlay is cleared only after the writer is disposed.
                tracking_number = "";
                product_list.Clear();
            }
            log.Debug("recording stopped");
        }
        #endregion

        private void CloseCamera()
        {
            // Clearing the flag first makes the loop stop at its next check.
            _capturing = false;
            if (_mediaSource != null)
            {
                // Ends a ReadSample that is waiting for the next frame.
                _mediaSource.Shutdown();
            }
            if (_captureThread != null)
            {
                // Waits up to 3 seconds; the thread reference is dropped either way.
                _captureThread.Join(3000);
                _captureThread = null;
            }
            CloseSource(_sourceReader, _mediaSource);
            _sourceReader = null;
            _mediaSource = null;
            // With the control dropped, later preview attempts return at once.
            _previewControl = null;
        }

        private static void CloseSource(IMFSourceReader reader, IMFMediaSource source)
        {
            SafeRelease(reader);
            if (source != null)
            {
                // The source is shut down before it is released.
                source.Shutdown();
                SafeRelease(source);
            }
        }

        /// <summary>
        /// Releases a COM object; an object without a COM wrapper is left to the garbage collector.
        /// </summary>
        private static void SafeRelease(object o)
        {
            if (o != null && Marshal.IsComObject(o))
            {
                Marshal.ReleaseComObject(o);
            }
        }

        public void Dispose()
        {
            // Repeated Dispose calls return here.
            if (_disposed)
            {
                return;
            }
            _disposed = true;

            // StopRecording runs first so the writer is finished before the camera closes and
            // Media Foundation shuts down. MFShutdown pairs with the constructor's MFStartup.
            StopRecording();
            CloseCamera();
            MFExtern.MFShutdown();
        }
    }
}
