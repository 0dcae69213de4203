/*
 * Records a camera stream to an AVI file while showing a live preview, and burns a text overlay of
 * time, tracking number and product lines into the recorded frames. Callers list devices by name,
 * bind the camera and codec with CreateFilterVideo and CreateFilterCodec, then call
 * StartRecording. StartRecording builds a graph where a Smart Tee splits the capture pin between a
 * renderer parented to a panel and, when a file name is given, a sample grabber, compressor and
 * AVI writer. A one-second timer rebuilds the overlay bitmap, which BufferCB draws into each
 * grabbed frame; both reach m_Bitmap under lock(this).
 */
using DirectShowLib;
using log4net;
using IxnoRia.GlobalValues;
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Reflection;
using System.Runtime.InteropServices;
using Marshal = DirectShowLib.DsMarshal; // the DirectShow stand-in's filters are managed objects: see DsMarshal
using System.Runtime.InteropServices.ComTypes;
using System.Timers;
using System.Windows.Forms;

namespace IxnoRia.Camera {
    /// <summary>
    /// Form supplies the window handle that owns the property dialogs, and ISampleGrabberCB lets
    /// the grabber hand each frame buffer to BufferCB.
    /// </summary>
    class Capture : Form, ISampleGrabberCB  {     
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Formatted product lines from PrintProductInfo, drawn numbered under the tracking number
        /// each time the overlay is rebuilt.
        /// </summary>
        private ArrayList product_list;
        /// <summary>
        /// A System.Timers.Timer fires on a thread-pool thread, so overlay rebuilds run off the UI
        /// thread while frames arrive on the capture thread.
        /// </summary>
        private System.Timers.Timer time_stamp;
        /// <summary>
        /// Last time text from the timer; it stays null until the first tick, and string.Format
        /// renders null as an empty line.
        /// </summary>
        private string time_stamp_str;
        /// <summary>
        /// Current overlay: a violet background keyed out to transparent, with white text.
        /// GenerateColorKeyBitmap swaps it and BufferCB draws it, each under lock(this).
        /// </summary>
        private Bitmap m_Bitmap;
        /// <summary>
        /// Negotiated frame width, height and row length in bytes, filled by SaveSizeInfo; BufferCB
        /// uses them to view each raw buffer as a bitmap.
        /// </summary>
        private int m_videoWidth;
        private int m_videoHeight;
        private int m_stride;

        /// <summary>
        /// Camera filter bound by CreateFilterVideo; CloseInterfaces leaves it alone, so the same
        /// camera is added to each new graph.
        /// </summary>
        private IBaseFilter theDevice = null;
        private IBaseFilter AudDevice = null;
        private IBaseFilter smartTee = null;
        private IBaseFilter videoRender = null;
        private IBaseFilter baseGrabFlt = null;
        /// <summary>
        /// Compressor bound by CreateFilterCodec; in recording graphs it sits between the grabber
        /// and the AVI writer.
        /// </summary>
        private IBaseFilter theCompressor = null;
        private ISampleGrabber sampGrabber = null;

        /// <summary>
        /// pMediaControl and pVideoWindow are casts of this same graph object, and
        /// pCaptureGraphBuilder2 is bound to it so it can add the AVI writer.
        /// </summary>
        private IGraphBuilder pGraphBuilder = null;
        private IMediaControl pMediaControl = null;
        private ICaptureGraphBuilder2 pCaptureGraphBuilder2 = null;
        private IVideoWindow pVideoWindow = null;

        /// <summary>
        /// Shows a modal property sheet for the given objects and page CLSIDs; DisplayPropertyPage
        /// passes this form's handle as owner.
        /// </summary>
        [DllImport("oleaut32.dll", CharSet = CharSet.Unicode)]
        public static extern int OleCreatePropertyFrame(IntPtr hwndOwner, int x, int y, [MarshalAs(UnmanagedType.LPWStr)] string lpszCaption, int cObjects, [MarshalAs(UnmanagedType.Interface)] ref object ppUnk, int cPages, IntPtr lpPageClsID, int lcid, int dwReserved, IntPtr lpvReserved);

        public bool isRecording;

        /// <summary>
        /// Tracking number printed on the overlay; an empty string leaves that line out.
        /// </summary>
        private string tracking_number = "";
        /// <summary>
        /// Overlay font size in points, chosen from the recording width by SetupCaptureGraph.
        /// </summary>
        private int font_size = 10;

        public Capture() {
            ((log4net.Repository.Hierarchy.Logger)log.Logger).Level = GlobalValue.Logging.LOG_LEVEL;

            // Only the timer and product list are prepared here; no graph exists until
            // StartRecording.
            Initialize();

            isRecording = false;
        }

        private void Initialize() {
            product_list = new ArrayList();

            // The timer is started and stopped only by StartRecording and StopRecording.
            time_stamp = new System.Timers.Timer();
            time_stamp.Elapsed += new ElapsedEventHandler(DisplayTimeEvent);
            time_stamp.Interval = 1000;
        }

        /// <summary>
        /// Stops the graph, detaches the preview from its panel, then drops the graph interfaces
        /// and the overlay; the camera and compressor filters survive for the next run.
        /// </summary>
        public void CloseInterfaces() {
            if (pMediaControl != null) {
                // The graph is stopped first so no frames are flowing while its interfaces are
                // released below.
                pMediaControl.StopWhenReady();
            }

            if (pVideoWindow != null) {
                // Hiding the window and clearing its owner detaches the renderer's window from the
                // panel before the graph goes away.
                pVideoWindow.put_Visible(OABool.False);
                pVideoWindow.put_Owner(IntPtr.Zero);
            }

            if (pGraphBuilder != null) {
                Marshal.ReleaseComObject(pGraphBuilder);
                pGraphBuilder = null;
            }

            if (pMediaControl != null) {
                Marshal.ReleaseComObject(pMediaControl);
                pMediaControl = null;
            }

            if (pVideoWindow != null) {
                Marshal.ReleaseComObject(pVideoWindow);
                pVideoWindow = null;
            }

            if (pCaptureGraphBuilder2 != null) {
                Marshal.ReleaseComObject(pCaptureGraphBuilder2);
                pCaptureGraphBuilder2 = null;
            }

            if (m_Bitmap != null) {
                m_Bitmap = null;
            }
        }

        // 녹화 시작
        public void StartRecording(Panel viewPanel, string tracking_number, string fileName) {
            // Stored before SetupGraph because the first overlay built there already draws the
            // tracking number.
            this.tracking_number = tracking_number;

            // A graph left from an earlier run is torn down so each call builds a fresh one.
            if (pGraphBuilder != null) {
                CloseInterfaces();
            }

            // The graph is built from theDevice, and from theCompressor when fileName is not
            // empty, so those must have been bound beforehand.
            SetupGraph(viewPanel, fileName);

            // Start previewing video data
            pMediaControl.Run();

            isRecording = true;

            // The timer starts only after the graph runs; until its first tick the overlay has no
            // time line.
            time_stamp.Start();
        }

        // 녹화 중지
        public void StopRecording() {
            // Stopping the timer first means no further tick rebuilds the overlay after ClearText
            // blanks it.
            time_stamp.Stop();

            // The overlay text and product list are reset while the graph still exists;
            // CloseInterfaces then stops and releases it.
            ClearText();

            isRecording = false;

            CloseInterfaces();
        }

        // Sets up the graph and runs it
        private void SetupGraph(Panel viewPanel, string filename) {
            // Filters join the graph in this order: camera, Smart Tee, renderer, then for
            // recording the grabber, compressor and AVI writer.
            pGraphBuilder = (IGraphBuilder)new FilterGraph();
            pMediaControl = (IMediaControl)pGraphBuilder;
            pCaptureGraphBuilder2 = (ICaptureGraphBuilder2)new CaptureGraphBuilder2();
            // Binding the capture builder to this graph makes SetOutputFileName below add its
            // writer filters to it.
            pCaptureGraphBuilder2.SetFiltergraph(pGraphBuilder);

            // The camera joins the graph before SetupCaptureGraph sets its format, which must
            // happen while its capture pin is still unconnected, since a new format applies to the
            // next connection.
            pGraphBuilder.AddFilter(theDevice, "WebCam Source");

            SetupCaptureGraph();

            // Create the Smart tee and add it to the filtergraph.
            smartTee = (IBaseFilter)new SmartTee();
            pGraphBuilder.AddFilter(smartTee, "Smart Tee");
            // Create the Video renderer and add it to the filtergraph.
            videoRender = (IBaseFilter)new VideoRenderer();
            pGraphBuilder.AddFilter(videoRender, "Video Renderer");

            // Find the appropriate pins.
            IPin pinAnalyzerTarget = DsFindPin.ByCategory(theDevice, PinCategory.Capture, 0);
            // Going by index, output 1 (pinTeeCapture) feeds the renderer and output 0
            // (pinTeePreview) feeds the grabber further down.
            IPin pinTeeInput = DsFindPin.ByDirection(smartTee, PinDirection.Input, 0);
            IPin pinTeePreview = DsFindPin.ByDirection(smartTee, PinDirection.Output, 0);
            IPin pinTeeCapture = DsFindPin.ByDirection(smartTee, PinDirection.Output, 1);
            IPin pinRenderer = DsFindPin.ByDirection(videoRender, PinDirection.Input, 0);

            pGraphBuilder.Connect(pinAnalyzerTarget, pinTeeInput);
            // Frames on the renderer path never pass the grabber, so the on-screen preview shows
            // no overlay text.
            pGraphBuilder.Connect(pinTeeCapture, pinRenderer);

            // 위도우 위치 설정
            initWindow(viewPanel);

            // 녹화
            if (filename != string.Empty) {
                // An empty file name gives a preview-only graph. Otherwise an overlay is built
                // now, without products, so BufferCB has a bitmap from the first frame.
                GenerateColorKeyBitmap(tracking_number, null);

                sampGrabber = (ISampleGrabber)new SampleGrabber();
                baseGrabFlt = (IBaseFilter)sampGrabber;
                ConfigureSampleGrabber(sampGrabber);
                pGraphBuilder.AddFilter(baseGrabFlt, "Grabber");

                IPin pinInput = DsFindPin.ByDirection(baseGrabFlt, PinDirection.Input, 0);
                IPin pinOutput = DsFindPin.ByDirection(baseGrabFlt, PinDirection.Output, 0);

                // Connect negotiates the grabber's RGB24 type, adding converter filters if the
                // camera delivers another format.
                pGraphBuilder.Connect(pinTeePreview, pinInput);

                // Must follow Connect: the grabber reports a media type only once its input is
                // connected.
                SaveSizeInfo(sampGrabber);

                // 코덱 적용해서 저장
                pGraphBuilder.AddFilter(theCompressor, "Compressor filter");
                IPin compIn = DsFindPin.ByDirection(theCompressor, PinDirection.Input, 0);
                IPin compOut = DsFindPin.ByDirection(theCompressor, PinDirection.Output, 0);
                pGraphBuilder.Connect(pinOutput, compIn);

                IBaseFilter fileWriterBase;
                IFileSinkFilter fileSink;
                // With MediaSubType.Avi this adds an AVI mux and file writer and returns the mux
                // as fileWriterBase, whose input takes the compressed stream.
                pCaptureGraphBuilder2.SetOutputFileName(MediaSubType.Avi, filename, out fileWriterBase, out fileSink);

                IPin sinkIn = DsFindPin.ByDirection(fileWriterBase, PinDirection.Input, 0);
                pGraphBuilder.Connect(compOut, sinkIn);

                // The writer filters now belong to the graph; these local references are not
                // needed after connecting.
                Marshal.ReleaseComObject(fileWriterBase);
                Marshal.ReleaseComObject(fileSink);
            }
        }

        /// <summary>
        /// Overwrites width, height and frame time in the camera's current format and applies it,
        /// choosing the overlay font size from the width along the way.
        /// </summary>
        private void SetupCaptureGraph() {
            IPin pinAnalyzerTarget = DsFindPin.ByCategory(theDevice, PinCategory.Capture, 0);
            AMMediaType mediaType = new AMMediaType();
            VideoInfoHeader v = new VideoInfoHeader();
            IAMStreamConfig config = pinAnalyzerTarget as IAMStreamConfig;

            // Every other field of the returned format is written back unchanged.
            config.GetFormat(out mediaType);
            Marshal.PtrToStructure(mediaType.formatPtr, v);

            v.BmiHeader.Width = GlobalValue.Recording.WIDTH;
            v.BmiHeader.Height = GlobalValue.Recording.HEIGHT;

            // Font size steps with width: 640 gives 10, 1024 gives 13, 1280 gives 16, 1920 gives
            // 19.
            if (GlobalValue.Recording.WIDTH < 800) {
                font_size = 10;
            }
            else if (GlobalValue.Recording.WIDTH >= 800 && GlobalValue.Recording.WIDTH < 1200) {
                font_size = 13;
            }
            else if (GlobalValue.Recording.WIDTH >= 1200 && GlobalValue.Recording.WIDTH < 1500) {
                font_size = 16;
            }
            else if (GlobalValue.Recording.WIDTH >= 1500) {
                font_size = 19;
            }

            // Frame time is in 100-nanosecond units, 10,000,000 per second divided by the frame
            // rate, so 30 FPS gives about 333,333.
            v.AvgTimePerFrame = Convert.ToInt64(10000000 / GlobalValue.Recording.FPS);
            // The edited header is written back into the same format block that SetFormat then
            // applies.
            Marshal.StructureToPtr(v, mediaType.formatPtr, false);
            config.SetFormat(mediaType);
        }

        private void initWindow(Control winPanel) {
            pVideoWindow = (IVideoWindow)pGraphBuilder;
            // Makes the renderer's window a child of the panel, then fits a 16:9 picture to the
            // panel's client area.
            pVideoWindow.put_Owner(winPanel.Handle);
            pVideoWindow.put_WindowStyle(WindowStyle.Child | WindowStyle.ClipSiblings);

            // Positioning is up to the user
            Rectangle rc = winPanel.ClientRectangle;

            int x, y, max_width, max_height;

            // rc.Right / rc.Bottom is integer division, so this only tests width ≥ height. 800×600
            // gives 1: height 600, width 16*600/9 = 1066, x = (800-1066)/2 = -133, so the picture
            // is centred and cropped at the sides. 600×800 gives 0: width 600, height 9*600/16 =
            // 337, y = (800-337)/2 = 231.
            if ((rc.Right / rc.Bottom) >= 1.0) {
                // 가로>=세로: 16:9 세로기준으로 화면 보기
                y = 0;
                max_height = rc.Bottom;
                // 16:9 비율
                max_width = Convert.ToInt32(16 * rc.Bottom / 9);
                x = Convert.ToInt32((rc.Right - max_width) / 2);
            }
            else {
                // 가로<세로: 16:9 가로기준으로 화면 보기
                x = 0;
                max_width = rc.Right;
                // 16:9 비율
                max_height = Convert.ToInt32(9 * rc.Right / 16);
                y = Convert.ToInt32((rc.Bottom - max_height) / 2);
            }

            pVideoWindow.SetWindowPosition(x, y, max_width, max_height);
        }

        /// <summary>
        /// Only the window's position changes; the graph and its owner panel stay as they are.
        /// </summary>
        public void updateWindow(Control winPanel) {
            if (pVideoWindow == null || winPanel.ClientRectangle.Bottom <= 0) {
                return;
            }

            // Positioning is up to the user
            Rectangle rc = winPanel.ClientRectangle;

            int x, y, max_width, max_height;

            // Same 16:9 placement as initWindow, repeated here so the preview follows panel
            // resizes; it does nothing before a graph exists or while the panel has no height.
            if ((rc.Right / rc.Bottom) >= 1.0) {
                // 가로>=세로: 16:9 세로기준으로 화면 보기
                y = 0;
                max_height = rc.Bottom;
                // 16:9 비율
                max_width = Convert.ToInt32(16 * rc.Bottom / 9);
                x = Convert.ToInt32((rc.Right - max_width) / 2);
            }
            else {
                // 가로<세로: 16:9 가로기준으로 화면 보기
                x = 0;
                max_width = rc.Right;
                // 16:9 비율
                max_height = Convert.ToInt32(9 * rc.Right / 16);
                y = Convert.ToInt32((rc.Bottom - max_height) / 2);
            }

            pVideoWindow.SetWindowPosition(x, y, max_width, max_height);
        }

        // sample callback??
        private void ConfigureSampleGrabber(ISampleGrabber sampGrabber) {
            // The grabber accepts only video RGB24 with a VideoInfo header, matching the 24-bit
            // layout BufferCB assumes. It keeps its own copy of the type, so the local one is
            // freed at once. Callback mode 1 routes frames to BufferCB with a pointer to their
            // bytes; mode 0 would call SampleCB.
            AMMediaType media = new AMMediaType();

            media.majorType = MediaType.Video;
            media.subType = MediaSubType.RGB24;
            media.formatType = FormatType.VideoInfo;
            DsError.ThrowExceptionForHR(sampGrabber.SetMediaType(media));
            DsUtils.FreeAMMediaType(media);
            media = null;

            // Configure the samplegrabber callback
            DsError.ThrowExceptionForHR(sampGrabber.SetCallback(this, 1));
        }
        /// <summary>
        /// Reads the negotiated frame size from the connected grabber into the fields BufferCB
        /// needs.
        /// </summary>
        private void SaveSizeInfo(ISampleGrabber sampGrabber) {
            int hr;

            // Get the media type from the SampleGrabber
            AMMediaType media = new AMMediaType();
            hr = sampGrabber.GetConnectedMediaType(media);
            DsError.ThrowExceptionForHR(hr);

            // Only a VideoInfoHeader format can be read below; anything else aborts graph setup
            // with an exception.
            if ((media.formatType != FormatType.VideoInfo) || (media.formatPtr == IntPtr.Zero) ) {
                throw new NotSupportedException("Unknown Grabber Media Format");
            }

            // Grab the size info
            VideoInfoHeader videoInfoHeader = (VideoInfoHeader)Marshal.PtrToStructure(media.formatPtr, typeof(VideoInfoHeader));
            m_videoWidth = videoInfoHeader.BmiHeader.Width;
            m_videoHeight = videoInfoHeader.BmiHeader.Height;
            // Row length in bytes is width times bytes per pixel; 640 pixels at 24 bits gives 640
            // × 3 = 1920, with no extra row padding added.
            m_stride = m_videoWidth * (videoInfoHeader.BmiHeader.BitCount / 8);

            DsUtils.FreeAMMediaType(media);
            media = null;
        }

        // Sample callback, NOT USED.
        int ISampleGrabberCB.SampleCB(double SampleTime, IMediaSample pSample) {
            Marshal.ReleaseComObject(pSample);
            return 0;
        }
        // Buffer Callback, called on capture thread to update text overlay
        // to match current recording date/time
        int ISampleGrabberCB.BufferCB(double SampleTime, IntPtr pBuffer, int BufferLen) {
            // lock(this) pairs with the swap in GenerateColorKeyBitmap, so a frame is never drawn
            // with an overlay that is being disposed.
            lock (this) {
                if (m_Bitmap != null) {
                    // This Bitmap wraps pBuffer without copying, so drawing into it changes the
                    // very frame that goes on to the compressor and the file.
                    using (Bitmap frame = new Bitmap(m_videoWidth, m_videoHeight, m_stride, PixelFormat.Format24bppRgb, pBuffer))
                    using (Graphics g = Graphics.FromImage(frame)) {
                        // The buffer holds a bottom-up image, while this Bitmap treats its first
                        // row as the top; the overlay was flipped vertically, so its text reads
                        // upright in the recording. Its violet pixels were made transparent, so
                        // only the text is copied.
                        g.DrawImage(m_Bitmap, 10, (m_videoHeight - m_Bitmap.Height - 20), m_Bitmap.Width, m_Bitmap.Height);
                    }
                }
            }
            return 0;
        }

        // 연결된 비디오 목록 가져오기
        public ArrayList getVideos() {
            // Friendly names in enumeration order; CreateFilterVideo and getResolution match these
            // exact strings.
            ArrayList cameras = new ArrayList();
            foreach (DsDevice device in DsDevice.GetDevicesOfCat(FilterCategory.VideoInputDevice)) {
                cameras.Add(device.Name);
            }

            return cameras;
        }
        // 연결된 압축코덱 목록 가져오기
        public ArrayList getCodecs() {
            // Compressor names for CreateFilterCodec to match.
            ArrayList cameras = new ArrayList();
            foreach (DsDevice device in DsDevice.GetDevicesOfCat(FilterCategory.VideoCompressorCategory)) {
                cameras.Add(device.Name);
            }

            return cameras;
        }
        // 연결된 오디오 목록 가져오기
        public ArrayList getAudios() {
            // Audio input names for CreateFilterAudio to match.
            ArrayList audios = new ArrayList();
            foreach (DsDevice device in DsDevice.GetDevicesOfCat(FilterCategory.AudioInputDevice)) {
                audios.Add(device.Name);
            }

            return audios;
        }
        // 캠 해상도 확인
        public ArrayList getResolution(String camera_name) {
            // Lists capture formats as text such as "640 X 480 [30 FPS]"; an unknown camera name
            // or any failure gives an empty list.
            DsDevice camera = null;
            bool is_camera = false;

            // 카메라 가져오기
            foreach (DsDevice device in DsDevice.GetDevicesOfCat(FilterCategory.VideoInputDevice)) {
                log.Debug(string.Format("카메라 : {0}", device.Name));

                // The loop does not stop at a match, so when names repeat the last matching device
                // is used.
                if (device.Name == camera_name) {
                    camera = device;
                    is_camera = true;
                }
            }
            if (!is_camera) {
                return new ArrayList();
            }

            try {
                int nBitCount = 0;

                // The camera is added to a throwaway graph only so its capture pin's media types
                // can be enumerated.
                IBaseFilter dev = null;
                (new FilterGraph() as IFilterGraph2)
                    .AddSourceFilterForMoniker(camera.Mon, null, camera.Name, out dev);
                IPin cap = DsFindPin.ByCategory(dev, PinCategory.Capture, 0);

                ArrayList resolutions = new ArrayList();

                VideoInfoHeader vih = new VideoInfoHeader();
                IEnumMediaTypes emt;
                cap.EnumMediaTypes(out emt);
                AMMediaType[] mt = new AMMediaType[1];
                IntPtr f = IntPtr.Zero;
                emt.Next(1, mt, f);

                while (mt[0] != null) {
                    Marshal.PtrToStructure(mt[0].formatPtr, vih);

                    // Types with no header size or bit count are skipped. A bit count above any
                    // seen so far clears the list; lower counts seen later are still added, so
                    // types at 16, 24 and 16 bits leave the 24-bit and the last 16-bit entries.
                    if (vih.BmiHeader.Size != 0 && vih.BmiHeader.BitCount != 0) {
                        if (vih.BmiHeader.BitCount > nBitCount) {
                            resolutions.Clear();
                            nBitCount = vih.BmiHeader.BitCount;
                        }

                        // 10,000,000 divided by the frame time gives truncated frames per second,
                        // so 333,333 gives 30. A zero frame time throws, and the catch returns an
                        // empty list.
                        long fps = Convert.ToInt64(10000000 / vih.AvgTimePerFrame);
                        resolutions.Add(string.Format("{0} X {1} [{2} FPS]", vih.BmiHeader.Width, vih.BmiHeader.Height, fps));
                    }

                    emt.Next(1, mt, f);
                }

                return resolutions;
            }
            catch (Exception e) {
                log.Debug(string.Format("Exception : {0}", e.Message));
                return new ArrayList();
            }
        }

        // 연결된 비디오 사용
        public void CreateFilterVideo(string camera) {
            // Any earlier camera filter is released before binding the new one; a name with no
            // match leaves theDevice null.
            if (theDevice != null) {
                Marshal.ReleaseComObject(theDevice);
                theDevice = null;
            }

            theDevice = CreateFilter(FilterCategory.VideoInputDevice, camera);
        }
        // 코덱 사용
        public void CreateFilterCodec(string codec) {
            // Same replace-then-bind step for the compressor used by recording graphs.
            if (theCompressor != null) {
                Marshal.ReleaseComObject(theCompressor);
                theCompressor = null;
            }

            theCompressor = CreateFilter(FilterCategory.VideoCompressorCategory, codec);
        }
        // 연결된 오디오 사용
        public void CreateFilterAudio(string audio) {
            // Same replace-then-bind step for the audio input filter.
            if (AudDevice != null) {
                Marshal.ReleaseComObject(AudDevice);
                AudDevice = null;
            }

            AudDevice = CreateFilter(FilterCategory.AudioInputDevice, audio);
        }

        // 캠 설정 화면
        public void ShowCameraOption() {
            DisplayPropertyPage(theDevice);
        }
        // 코덱 설정 화면
        public void ShowCodecOption() {
            DisplayPropertyPage(theCompressor);
        }
        // 오디오 설정 화면
        public void ShowAudioOption() {
            DisplayPropertyPage(AudDevice);
        }

        /// <summary>
        /// Binds the first device in the category whose name equals friendlyname exactly; with no
        /// match source stays null, and so does the result.
        /// </summary>
        private IBaseFilter CreateFilter(Guid category, String friendlyname) {
            object source = null;
            Guid iid = typeof(IBaseFilter).GUID;
            foreach (DsDevice device in DsDevice.GetDevicesOfCat(category)) {
				Console.WriteLine(string.Format("{0}", device.Name));
				if (device.Name.CompareTo(friendlyname) == 0) {
                    // BindToObject creates the filter behind the moniker, asking for IBaseFilter
                    // by its interface GUID.
                    device.Mon.BindToObject(null, null, ref iid, out source);
                    break;
                }
            }

            return (IBaseFilter)source;
        }

        /// <summary>
        /// Shows one modal property sheet for a filter, merging the filter's own pages with those
        /// of its first output pin.
        /// </summary>
        private void DisplayPropertyPage(IBaseFilter dev) {
            // Get the ISpecifyPropertyPages for the filter
            ISpecifyPropertyPages pProp = dev as ISpecifyPropertyPages;
            int hr = 0;

            // A null filter also ends up here, so nothing is shown when no device or codec has
            // been bound. A codec with only a VfW configuration dialog gets that dialog instead.
            if (pProp == null) {
                // If the filter doesn't implement ISpecifyPropertyPages, try displaying IAMVfwCompressDialogs instead!
                IAMVfwCompressDialogs compressDialog = dev as IAMVfwCompressDialogs;
                if (compressDialog != null) {
                    hr = compressDialog.ShowDialog(VfwCompressDialogs.Config, IntPtr.Zero);
                    DsError.ThrowExceptionForHR(hr);
                }

                // Doesn't have a property page
                return;
            }

            // Get the name of the filter from the FilterInfo struct
            FilterInfo filterInfo;
            hr = dev.QueryFilterInfo(out filterInfo);
            DsError.ThrowExceptionForHR(hr);

            // Get the propertypages from the property bag
            DsCAUUID caGUID;
            hr = pProp.GetPages(out caGUID);
            DsError.ThrowExceptionForHR(hr);

            // Get the pins of the filter
            IPin pPin = DsFindPin.ByDirection(dev, PinDirection.Output, 0);
            ISpecifyPropertyPages pProp2 = pPin as ISpecifyPropertyPages;

            // Get the propertypages from the property bag
            if (pProp2 != null) {
                DsCAUUID caGUID2;
                hr = pProp2.GetPages(out caGUID2);
                DsError.ThrowExceptionForHR(hr);

                // Check if we got any property pages
                if (caGUID2.cElems > 0) {
                    // Merge the arrays
                    int cookieSize = Marshal.SizeOf(typeof(Guid));
                    // Page GUIDs are 16 bytes each: 2 filter pages and 1 pin page give a 48-byte
                    // block, with the pin's GUID starting at byte 32.
                    IntPtr mergedCookies = Marshal.AllocCoTaskMem((caGUID.cElems + caGUID2.cElems) * cookieSize);
                    for (int x = 0; x < (caGUID.cElems * cookieSize); x++) {
                        Marshal.WriteByte(mergedCookies, x, Marshal.ReadByte(caGUID.pElems, x));
                    }

                    for (int x = 0; x < (caGUID2.cElems * cookieSize); x++) {
                        Marshal.WriteByte(mergedCookies, (x + (caGUID.cElems * cookieSize)), Marshal.ReadByte(caGUID2.pElems, x));
                    }

                    // Both source arrays are freed and caGUID now describes the merged block,
                    // which is freed after the sheet closes.
                    Marshal.FreeCoTaskMem(caGUID.pElems);
                    Marshal.FreeCoTaskMem(caGUID2.pElems);
                    caGUID.pElems = mergedCookies;
                    caGUID.cElems += caGUID2.cElems;
                }
            }

            // Show the property frame

            object filterObj = dev;

            // The filter is passed as the only object; the call returns once the user closes the
            // sheet.
            hr = OleCreatePropertyFrame(this.Handle, 0, 0, filterInfo.achName, 1, ref filterObj, caGUID.cElems, caGUID.pElems, 0, 0, IntPtr.Zero);
            DsError.ThrowExceptionForHR(hr); //실패하면 에러

            // Release COM objects
            Marshal.FreeCoTaskMem(caGUID.pElems);
            Marshal.ReleaseComObject(pProp);
            // QueryFilterInfo returns a reference to the filter's graph when it is in one, and
            // that reference is released here.
            if (filterInfo.pGraph != null) {
                Marshal.ReleaseComObject(filterInfo.pGraph);
            }
        }

        // 이미지의 텍스트 비우기
        public void ClearText() {
            // Resets the tracking number and product list and installs a fully transparent
            // overlay, so BufferCB draws nothing visible.
            tracking_number = "";
            product_list.Clear();

            Color BackColor = Color.Violet;
            // The blank overlay is sized from the recording settings, like the ones
            // GenerateColorKeyBitmap builds.
            Bitmap bit = new Bitmap(GlobalValue.Recording.WIDTH, GlobalValue.Recording.HEIGHT, PixelFormat.Format24bppRgb);
            Graphics gpr = Graphics.FromImage(bit);

            gpr.Clear(BackColor);

            // Rotate Image
            bit.RotateFlip(RotateFlipType.Rotate180FlipX);

            // Alpha out BackColor
            bit.MakeTransparent(BackColor);

            // Release the resources of the graphics object
            gpr.Dispose();

            m_Bitmap = bit;
        }
        // 이미지에 정보 표시
        public void PrintProductInfo(DataTable dt) {
            product_list.Clear();
            foreach (DataRow row in dt.Rows) {
                // Each row becomes one line from three named columns; values A1, Pen and 2 give
                // "A1-Pen (2개)", and the overlay is rebuilt at once instead of waiting for the
                // next tick.
                product_list.Add(string.Format("{0}-{1} ({2}개)", row["상품코드"].ToString(), row["상품명"].ToString(), row["수량"].ToString()));
            }

            GenerateColorKeyBitmap(tracking_number, product_list);
        }

        private void DisplayTimeEvent(object source, ElapsedEventArgs e) {
            // The time is formatted with a 24-hour clock to the second, and the overlay is rebuilt
            // from the current tracking number and product list.
            time_stamp_str = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

            GenerateColorKeyBitmap(tracking_number, product_list);
        }

        // Creates a Color Key Overlay Bitmap with the current time stamp text, tracking number and products
        private void GenerateColorKeyBitmap(string tarcking_number, ArrayList products) {
            // Draws white text on a violet bitmap the size of the recording: the time at y 0, the
            // tracking number at y 25, then the numbered products. It then flips the bitmap, keys
            // out violet and swaps it in for BufferCB.
            int hw = 0;

            // The background is Color.Violet
            Color BackColor = Color.Violet;

            // The font is created fresh on each call, so it always uses the current font_size.
            Font font = new Font("맑은 고딕", font_size, FontStyle.Bold);
            Brush brush = new SolidBrush(Color.White);
            Bitmap bit = new Bitmap(GlobalValue.Recording.WIDTH, GlobalValue.Recording.HEIGHT, PixelFormat.Format24bppRgb);
            Graphics gpr = Graphics.FromImage(bit);

            if (hw != 0) {
                // better drawing for software; cannot be used for hardware as this will
                // cause the color of the overlay to go transparent on some hardware configurations
                gpr.SmoothingMode = SmoothingMode.AntiAlias;
                gpr.TextRenderingHint = TextRenderingHint.AntiAlias;
            }
            else {
                // Single-bit text leaves each pixel either white or pure violet, so
                // MakeTransparent removes the whole background without violet-tinted edge pixels.
                gpr.SmoothingMode = SmoothingMode.None;
                gpr.TextRenderingHint = TextRenderingHint.SingleBitPerPixelGridFit;
            }

            // Clear the entire image, but more importantly, set the alpha to 0%
            gpr.Clear(BackColor);

            // add date and time entries to image
            gpr.DrawString(string.Format("{0}", time_stamp_str), font, brush,
                (float)(10.0), (float)(0.0));

            // The tracking line reads the tracking_number field, so it shows whatever
            // StartRecording or ClearText last stored there.
            if(tracking_number != "") {
                gpr.DrawString(string.Format("송장번호 : {0}", tracking_number), font, brush,
                   (float)(10.0), (float)(25.0));
            }

            if(products != null) {
                // Each product line sits font_size + 10 below the one before, counting from 30:
                // with font 10 the lines fall at 50, 70, 90.
                float jump = 30.0F;
                for (int i = 0; i < products.Count; i++) {
                    gpr.DrawString(string.Format("{0} : {1}", i + 1, products[i].ToString()), font, brush,
                       (float)(10.0), (jump = jump + (font_size + 10)));
                }
            }

            // Rotate Image
            bit.RotateFlip(RotateFlipType.Rotate180FlipX);

            // Alpha out BackColor
            bit.MakeTransparent(BackColor);

            // Release the resources of the graphics object
            font.Dispose();
            brush.Dispose();
            gpr.Dispose();

            // The timer rebuilds the overlay every tick, so the one it replaces is released here;
            // the lock keeps BufferCB from drawing it meanwhile.
            lock (this) {
                // The overlay being replaced is disposed here, so it has to be the last reference
                // BufferCB could draw.
                if (m_Bitmap != null) {
                    m_Bitmap.Dispose();
                }
                m_Bitmap = bit;
            }
        }
    }
}
