/*
 * Shows a DirectShow camera preview inside a WinForms panel and, on request, records the same
 * camera stream to an AVI file with text burned into every frame. startPreview builds a preview
 * graph in which the camera's capture pin feeds a GMF bridge sink, and StartAt(NEVER) holds that
 * pin off. startCapture builds a second graph: the bridge source, a sample grabber, the chosen
 * compressor and an AVI mux. It then switches the capture pin on and bridges the two graphs. The
 * grabber calls BufferCB on the streaming thread, which paints the shared m_Bitmap overlay into
 * each RGB24 frame; GenerateColorKeyBitmap rebuilds that overlay from the clock, tracking number
 * and product lines, and both sides lock on this. Callers pick devices with the set*Filter
 * methods, and optionally call SetResultion, before startPreview; startCapture needs a running
 * preview and a codec filter, and stopPreview ends any capture before releasing both graphs.
 */
using System;
using System.IO;
using System.Timers;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using Marshal = DirectShowLib.DsMarshal; // the DirectShow stand-in's filters are managed objects: see DsMarshal
using System.Collections;
using System.Data;

using log4net;

using DirectShowLib;

namespace IxnoRia.Camera
{
    /// <summary>
    /// Implements ISampleGrabberCB so the grabber in the capture graph can hand each frame buffer
    /// back to this object. Deriving from Form supplies the window handle that DisplayPropertyPage
    /// uses as the owner of the property frame.
    /// </summary>
    class PreviewCapture3 : System.Windows.Forms.Form, ISampleGrabberCB
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Overlay painted into each captured frame by BufferCB and replaced under lock(this) by
        /// GenerateColorKeyBitmap. Its background key color is transparent, so only the drawn text
        /// lands on the frame.
        /// </summary>
        private System.Drawing.Bitmap m_Bitmap = null;
        /// <summary>
        /// Frame size and row length in bytes of the negotiated grabber format. SaveSizeInfo fills
        /// them before the capture graph runs, and BufferCB uses them to wrap the raw buffer; a 640
        /// wide RGB24 frame gives a stride of 640 * 3 = 1920.
        /// </summary>
        private int m_videoWidth = 0;
        private int m_videoHeight = 0;
        private int m_stride = 0;
        /// <summary>
        /// Text size in points; SetupCaptureGraph overwrites it from the frame width, and
        /// GenerateColorKeyBitmap also uses it as the unit for line spacing.
        /// </summary>
        int font_size = 10; // 폰트 크기
        /// <summary>
        /// Drawn as the second overlay line only when it is not empty; startCapture sets it and
        /// ClearDisplayedText empties it.
        /// </summary>
        string tracking_number = "";
        /// <summary>
        /// Formatted overlay lines built by DisplayProductList or UnpackDisplayProductList, drawn
        /// one per line below the tracking number.
        /// </summary>
        private ArrayList product_list;
        /// <summary>
        /// While recording, this timer rebuilds the overlay every 900 ms so the burned-in clock
        /// stays current; startCapture starts it and stopCapture stops it.
        /// </summary>
        private System.Timers.Timer time_stamp;
        private string time_stamp_str;

        /// <summary>
        /// Values from SetResultion; they replace the GlobalValues recording size and frame rate
        /// only while isSetResultion is true.
        /// </summary>
        string m_type = "";
        int m_width = 0;
        int m_height = 0;
        int m_fps = 0;

        /// <summary>
        /// Passed to IAMStreamControl.StartAt to keep the capture pin of the preview graph from
        /// delivering samples until startCapture asks for them.
        /// </summary>
        private const long NEVER = long.MaxValue;
        private IBaseFilter videoDeviceFilter = null;
        private IBaseFilter audioDeviceFilter = null;
        private IBaseFilter videoCodecFilter = null;
        /// <summary>
        /// The preview graph holds the camera, the renderer and the bridge sink; the capture graph
        /// holds the bridge source, grabber, compressor and AVI mux. Each is built and released
        /// separately, so recordings can start and stop while the preview keeps running.
        /// </summary>
        private IGraphBuilder previewGraphBuilder = null;
        private IGraphBuilder captureGraphBuilder = null;
        /// <summary>
        /// Camera capture pin in the preview graph; its stream control decides whether anything
        /// reaches the bridge sink.
        /// </summary>
        private IPin capturePinOut = null;
        private IGMFBridgeController GMFBridge = null;
        private IBaseFilter captureSyncFilter = null;
        private IBaseFilter captureSourceFilter = null;
        /// <summary>
        /// Running Object Table entries for the two graphs, disposed together with them in the
        /// Release methods.
        /// </summary>
        private DsROTEntry previewRotEntry = null;
        private DsROTEntry captureRotEntry = null;
        
        public bool isRecording = false;
        public bool isPreviewing = false;
        /// <summary>
        /// Set once SetResultion has run. The size, aspect ratio, font and frame rate choices below
        /// then read m_width, m_height and m_fps instead of GlobalValues.
        /// </summary>
        public bool isSetResultion = false;

        /// <summary>
        /// OLE call that shows a modal property sheet for the given object and page CLSIDs;
        /// DisplayPropertyPage passes it the merged page list.
        /// </summary>
        [DllImport("oleaut32.dll")]
        public static extern int OleCreatePropertyFrame(
        IntPtr hwndOwner,
        int x,
        int y,
        [MarshalAs(UnmanagedType.LPWStr)] string lpszCaption,
        int cObjects,
        [MarshalAs(UnmanagedType.Interface)] ref object ppUnk,
        int cPages,
        IntPtr lpPageClsID,
        int lcid,
        int dwReserved,
        IntPtr lpvReserved
    );

        /// <summary>
        /// Applies the configured log level to this class's logger, then sets up the overlay state.
        /// </summary>
        public PreviewCapture3()
        {
            ((log4net.Repository.Hierarchy.Logger)log.Logger).Level = GlobalValues.GlobalValue.Logging.LOG_LEVEL;
            InitializeCation();
        }

        /// <summary>
        /// Creates the product list and the overlay timer. The timer is only configured here and
        /// does not run until startCapture starts it.
        /// </summary>
        private void InitializeCation()
        {
            // time stamp
            product_list = new ArrayList(); 
            time_stamp = new System.Timers.Timer();
            time_stamp.Elapsed += new ElapsedEventHandler(DisplayTimeEvent);
            time_stamp.Interval = 900;
        }

        /// <summary>
        /// Runs on a timer thread: it refreshes the clock text and rebuilds the overlay. The lock
        /// inside GenerateColorKeyBitmap keeps the bitmap swap from racing BufferCB.
        /// </summary>
        private void DisplayTimeEvent(object source, ElapsedEventArgs e)
        {
            time_stamp_str = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            GenerateColorKeyBitmap();
        }

        /// <summary>
        /// Replaces the product lines with rows from dt and redraws the overlay at once; dt needs
        /// the 상품코드, 상품명 and 포장 columns. An empty 상품코드 gives a barcode line, the code 시리얼번호 marks a
        /// serial-number row, and any other code prints code and name. For example, 상품코드 A100, 상품명
        /// Pen and 포장 3 give "A100-Pen (3개)".
        /// </summary>
        public void DisplayProductList(DataTable dt)
        {
            product_list.Clear();

            foreach (DataRow row in dt.Rows)
            {
                if (row["상품코드"].ToString() == "")
                {
                    product_list.Add(string.Format(@"#{0} : {1} ({2}개)", "상품바코드", row["상품명"].ToString(), row["포장"].ToString()));
                }
                else if (row["상품코드"].ToString() != "시리얼번호")
                {
                    product_list.Add(string.Format(@"{0}-{1} ({2}개)", row["상품코드"].ToString(), row["상품명"].ToString(), row["포장"].ToString()));
                }
                else
                {
                    product_list.Add(string.Format(@"*시리얼번호 : {0}", row["상품명"].ToString()));
                }
            }

            GenerateColorKeyBitmap();
        }

        /// <summary>
        /// Uses the same three row kinds as DisplayProductList, but each line shows 반품 over the sum
        /// of 반품 and 수량, which suits the unpacking view.
        /// </summary>
        public void UnpackDisplayProductList(DataTable dt)
        {
            product_list.Clear();

            foreach (DataRow row in dt.Rows)
            {
                // For example, 반품 2 and 수량 3 give cnt 5 and print "(2/5개)". Convert.ToInt16 throws
                // for values outside the Int16 range, leaving the method with the list only partly
                // rebuilt and the overlay not redrawn.
                int cnt = Convert.ToInt16(row["반품"]) + Convert.ToInt16(row["수량"]);

                if (row["상품코드"].ToString() == "")
                {
                    product_list.Add(string.Format(@"#{0} : {1} ({2}/{3}개)", new object[] { "상품바코드", row["상품명"].ToString(), row["반품"].ToString(), cnt }));
                }
                else if (row["상품코드"].ToString() != "시리얼번호")
                {
                    product_list.Add(string.Format(@"{0}-{1} ({2}/{3}개)", new object[] { row["상품코드"].ToString(), row["상품명"].ToString(), row["반품"].ToString(), cnt }));
                }
                else
                {
                    product_list.Add(string.Format(@"*시리얼번호 : {0}", row["상품명"].ToString()));
                }
            }

            GenerateColorKeyBitmap();
        }

        /// <summary>
        /// Builds and runs the preview graph inside winPanel. videoDeviceFilter must already be set
        /// by setVideoDeviceFilter. Any exception is swallowed: the preview members are released
        /// and isPreviewing stays false.
        /// </summary>
        public void startPreview(Control winPanel)
        {
            log.Debug("Preview 시작");
            // Drops any earlier preview graph, bridge and capture pin before new objects are
            // assigned to the same fields.
            ReleasePreviewMembers();

            ICaptureGraphBuilder2 previewGraph2 = null;
            try
            {
                previewGraphBuilder = new FilterGraph() as IGraphBuilder;
                previewRotEntry = new DsROTEntry((IFilterGraph)previewGraphBuilder);

                GMFBridge = new GMFBridgeController() as IGMFBridgeController;
                // Declares one video stream in MuxInputs format. The controller then provides both
                // the sink added to this graph and the source added to each capture graph.
                GMFBridge.AddStream(true, eFormatType.MuxInputs, true);

                previewGraphBuilder.AddFilter(videoDeviceFilter, "WebCam Source");

                // Sets the camera's capture format before any pin is connected, so the size and
                // frame rate chosen there are what RenderStream negotiates. This call also sets
                // font_size.
                SetupCaptureGraph();

                // The bridge sink is the end point of the capture stream. captureSyncFilter stays
                // alive across recordings and is reused by every startCapture until the preview is
                // released.
                GMFBridge.InsertSinkFilter(previewGraphBuilder, out captureSyncFilter);

                previewGraph2 = new CaptureGraphBuilder2() as ICaptureGraphBuilder2;
                previewGraph2.SetFiltergraph(previewGraphBuilder);

                // The preview pin goes to a renderer picked by the builder, giving the on-screen
                // video.
                previewGraph2.RenderStream(
                    PinCategory.Preview,
                    MediaType.Video,
                    videoDeviceFilter,
                    null, null);
                // The capture pin goes to the bridge sink, so the same camera feeds both the
                // screen and any later recording.
                previewGraph2.RenderStream(
                    PinCategory.Capture,
                    MediaType.Video,
                    videoDeviceFilter,
                    null, captureSyncFilter);

                // Turns the capture stream off straight away, so nothing flows into the bridge
                // until startCapture calls StartAt(null, 0). If the pin is not found,
                // capturePinOut stays null.
                if (previewGraph2.FindPin(videoDeviceFilter, PinDirection.Output, PinCategory.Capture, MediaType.Video, false, 0, out capturePinOut) >= 0)
                {
                    ((IAMStreamControl)capturePinOut).StartAt(NEVER, 0);
                }

                // Attaches the renderer's window to the panel and sizes it before the graph runs.
                ConfigureVideo(winPanel);

                ((IMediaControl)previewGraphBuilder).Run();

                isPreviewing = true;
            }
            catch
            {
                ReleasePreviewMembers();
            }
            finally
            {
                // The builder helper is only needed while wiring; the connections it made stay in
                // previewGraphBuilder.
                if (previewGraph2 != null)
                {
                    Marshal.ReleaseComObject(previewGraph2);
                }
            }
        }

        /// <summary>
        /// Ends any recording first so the bridge is unlinked before the preview graph stops, then
        /// releases both graphs. The device and codec filters are kept for the next startPreview.
        /// </summary>
        public void stopPreview()
        {
            stopCapture();

            IMediaControl mediaControl = previewGraphBuilder as IMediaControl;

            if (mediaControl != null)
            {
                mediaControl.Stop();
            }

            ReleaseCaptureMembers();
            ReleasePreviewMembers();

            isPreviewing = false;
        }

        /// <summary>
        /// Records the running preview into fileName as AVI. The new graph runs bridge source,
        /// sample grabber (RGB24, overlay painted in BufferCB), videoCodecFilter and AVI mux; then
        /// the capture pin is switched on, the graph is run and the bridge is linked. On failure
        /// the capture members are released and isRecording stays false.
        /// </summary>
        public void startCapture(string trackingNumber, string fileName)
        {
            log.Debug(string.Format("Tracking Number :{0}, File Name :{1}", trackingNumber, fileName));
            if (!isPreviewing)
            {
                log.Debug("Preview 상태가 아니므로 Capture 를 실행할 수 없습니다.");
                return;
            }

            // Blanks the previous overlay, tracking number and product lines before the new time
            // and tracking number go in. Product lines for this recording appear only after a
            // later DisplayProductList call.
            ClearDisplayedText();
            time_stamp_str = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            tracking_number = trackingNumber;

            IBaseFilter mux = null;
            IFileSinkFilter fileSinkFilter = null;
            ICaptureGraphBuilder2 captureGraph2 = null;
            ISampleGrabber SampGrabber = null;
            IBaseFilter iSampleGrabberFilter = null;

            // Releases any capture graph left over from the previous recording.
            ReleaseCaptureMembers();

            try
            {
                captureGraphBuilder = new FilterGraph() as IGraphBuilder;
                captureRotEntry = new DsROTEntry((IFilterGraph)captureGraphBuilder);

                // Adds the bridge source paired with the preview graph's sink; its first output
                // pin starts the chain built below.
                GMFBridge.InsertSourceFilter(captureSyncFilter, captureGraphBuilder, out captureSourceFilter);

                captureGraph2 = new CaptureGraphBuilder2() as ICaptureGraphBuilder2;
                captureGraph2.SetFiltergraph(captureGraphBuilder);

                IPin pinOut = DsFindPin.ByDirection(captureSourceFilter, PinDirection.Output, 0);

                // Builds the overlay now that time_stamp_str and tracking_number are set, so the
                // first recorded frames already carry them.
                GenerateColorKeyBitmap();

                SampGrabber = new SampleGrabber() as ISampleGrabber;
                iSampleGrabberFilter = (IBaseFilter)SampGrabber;
                // Sets RGB24 and the buffer callback before the grabber is connected, so the link
                // is negotiated as 24-bit video that BufferCB can wrap as Format24bppRgb.
                ConfigureSampleGrabber(SampGrabber);
                captureGraphBuilder.AddFilter(iSampleGrabberFilter, "Grabber");
                IPin pinInGrabber = DsFindPin.ByDirection(iSampleGrabberFilter, PinDirection.Input, 0);
                IPin pinOutGrabber = DsFindPin.ByDirection(iSampleGrabberFilter, PinDirection.Output, 0);
                captureGraphBuilder.Connect(pinOut, pinInGrabber);
                // Reads the negotiated size only after Connect, because the grabber has no
                // connected format before that; SaveSizeInfo throws otherwise.
                SaveSizeInfo(SampGrabber);

                captureGraphBuilder.AddFilter(videoCodecFilter, "Compressor filter");
                IPin pinInVideoCodec = DsFindPin.ByDirection(videoCodecFilter, PinDirection.Input, 0);
                IPin pinOutVideoCodec = DsFindPin.ByDirection(videoCodecFilter, PinDirection.Output, 0);
                // The grabber's output, which already carries the painted overlay, feeds the
                // compressor, so the text is encoded into the file.
                captureGraphBuilder.Connect(pinOutGrabber, pinInVideoCodec);

                // Creates the AVI mux and file writer inside captureGraphBuilder; only the mux
                // input is wired by hand below.
                captureGraph2.SetOutputFileName(MediaSubType.Avi, fileName, out mux, out fileSinkFilter);
                IPin pinInMux = DsFindPin.ByDirection(mux, PinDirection.Input, 0);

                captureGraphBuilder.Connect(pinOutVideoCodec, pinInMux);

                ((IAMStreamControl)capturePinOut).StartAt(null, 0);

                ((IMediaControl)captureGraphBuilder).Run();

                // Links sink to source only after the capture graph is running. From here on,
                // frames from the preview graph's capture pin flow into the recording.
                GMFBridge.BridgeGraphs(captureSyncFilter, captureSourceFilter);

                // The clock starts ticking only once recording is live. isRecording is set last,
                // so an exception above leaves it false.
                time_stamp.Start();
                isRecording = true;
            }
            catch
            {
                ReleaseCaptureMembers();
            }
            finally
            {
                // These locals are released whether or not setup succeeded; the graph keeps its
                // own references to the filters added to it.
                if (SampGrabber != null)
                {
                    Marshal.ReleaseComObject(SampGrabber);
                }

                if (iSampleGrabberFilter != null)
                {
                    Marshal.ReleaseComObject(iSampleGrabberFilter);
                }

                if (captureGraph2 != null)
                {
                    Marshal.ReleaseComObject(captureGraph2);
                }

                if (mux != null)
                {
                    Marshal.ReleaseComObject(mux);
                }

                if (fileSinkFilter != null)
                {
                    Marshal.ReleaseComObject(fileSinkFilter);
                }
            }
        }

        /// <summary>
        /// Does nothing unless a recording is running. It unlinks the bridge, stops the capture
        /// graph and gates the capture pin off again, so the preview keeps running and a later
        /// startCapture can reuse the same sink and pin. The stopped capture graph is released by
        /// the next startCapture or by stopPreview.
        /// </summary>
        public void stopCapture()
        {
            if (isRecording)
            {
                time_stamp.Stop();
                // Passing null for both ends disconnects the graphs before the capture graph is
                // stopped.
                GMFBridge.BridgeGraphs(null, null);

                ((IMediaControl)captureGraphBuilder).Stop();
                ((IAMStreamControl)capturePinOut).StartAt(NEVER, 0);

                isRecording = false;
            }
        }

        /// <summary>
        /// Releases what startPreview created and nulls each field, so repeated calls, including
        /// the one in startPreview's catch, skip whatever is already gone.
        /// </summary>
        private void ReleasePreviewMembers()
        {
            if (previewRotEntry != null)
            {
                previewRotEntry.Dispose();
                previewRotEntry = null;
            }

            if (GMFBridge != null)
            {
                Marshal.ReleaseComObject(GMFBridge);
                GMFBridge = null;
            }

            if (captureSyncFilter != null)
            {
                Marshal.ReleaseComObject(captureSyncFilter);
                captureSyncFilter = null;
            }

            if (previewGraphBuilder != null)
            {
                Marshal.ReleaseComObject(previewGraphBuilder);
                previewGraphBuilder = null;
            }

            if (capturePinOut != null)
            {
                Marshal.ReleaseComObject(capturePinOut);
                capturePinOut = null;
            }
        }

        /// <summary>
        /// Follows the same pattern for the per-recording graph. captureSyncFilter and
        /// capturePinOut belong to the preview side and are left alone here.
        /// </summary>
        private void ReleaseCaptureMembers()
        {
            if (captureRotEntry != null)
            {
                captureRotEntry.Dispose();
                captureRotEntry = null;
            }

            if (captureSourceFilter != null)
            {
                Marshal.ReleaseComObject(captureSourceFilter);
                captureSourceFilter = null;
            }

            if (captureGraphBuilder != null)
            {
                Marshal.ReleaseComObject(captureGraphBuilder);
                captureGraphBuilder = null;
            }

        }

        /// <summary>
        /// Releases the device filters, codec filter and overlay bitmap, which outlive the
        /// individual graphs.
        /// </summary>
        private void ReleaseOtherMembers()
        {
            if (videoDeviceFilter != null)
            {
                Marshal.ReleaseComObject(videoDeviceFilter);
                videoDeviceFilter = null;
            }

            if (audioDeviceFilter != null)
            {
                Marshal.ReleaseComObject(audioDeviceFilter);
                audioDeviceFilter = null;
            }

            if (videoCodecFilter != null)
            {
                Marshal.ReleaseComObject(videoCodecFilter);
                videoCodecFilter = null;
            }

            if (m_Bitmap != null)
            {
                m_Bitmap.Dispose();
            }
        }

        /// <summary>
        /// Parents the renderer window to winPanel and letterboxes the video inside the panel's
        /// client area; UpdateVideo repeats the same sizing later. For example, a 1000x500 panel
        /// (ratio 2.0) with 1280x720 video (about 1.78) takes the first branch: height 500, width
        /// 1280*500/720 = 888 by integer division, and left (1000-888)/2 = 56.
        /// </summary>
        private void ConfigureVideo(Control winPanel)
        {
            if (winPanel.Handle != IntPtr.Zero)
            {
                IVideoWindow videoWindow = (IVideoWindow)previewGraphBuilder;
                videoWindow.put_WindowStyle((WindowStyle.Child | WindowStyle.ClipChildren | WindowStyle.ClipSiblings));
                videoWindow.put_Owner(winPanel.Handle);

                Rectangle panelSize = winPanel.ClientRectangle; // Canvas 사이즈

                double retPanel = (double)panelSize.Right / (double)panelSize.Bottom; // 비율
                double retVideo;
                if (isSetResultion)
                {
                    retVideo = (double)m_width / (double)m_height;
                }
                else
                {
                    retVideo = (double)GlobalValues.GlobalValue.Recording.WIDTH / (double)GlobalValues.GlobalValue.Recording.HEIGHT; 
                }

                int left;
                int top;
                int width;
                int height;

                // When the panel is relatively wider than the video, the video fills the panel's
                // height and is centered horizontally; otherwise it fills the width and is
                // centered vertically.
                if (retPanel >= retVideo) // 이미지 그리는 세로영역이 그리려는 image보다 크면 
                {
                    top = 0;
                    height = panelSize.Bottom;
                    if (isSetResultion)
                    {
                        // The multiplication and division are done in int before Convert, so the
                        // result is truncated, not rounded.
                        width = Convert.ToInt32(m_width * panelSize.Bottom / m_height);
                    }
                    else
                    {
                        width = Convert.ToInt32(GlobalValues.GlobalValue.Recording.WIDTH * panelSize.Bottom / GlobalValues.GlobalValue.Recording.HEIGHT);
                    }
                    left = Convert.ToInt32((panelSize.Right - width) / 2);
                }
                else
                {
                    // For example, a 600x600 panel with 1280x720 video gives width 600, height
                    // 720*600/1280 = 337 and top (600-337)/2 = 131.
                    left = 0;
                    width = panelSize.Right;
                    if (isSetResultion)
                    {
                        height = Convert.ToInt32(m_height * panelSize.Right / m_width);
                    }
                    else
                    {
                        height = Convert.ToInt32(GlobalValues.GlobalValue.Recording.HEIGHT * panelSize.Right / GlobalValues.GlobalValue.Recording.WIDTH);
                    }
                    top = Convert.ToInt32((panelSize.Bottom - height) / 2);
                }

                videoWindow.SetWindowPosition(left, top, width, height);
            }
        }

        /// <summary>
        /// Re-letterboxes the running preview after the panel changes size, using the same
        /// arithmetic as ConfigureVideo; it does nothing while no preview is running.
        /// </summary>
        public void UpdateVideo(Control winPanel)
        {
            if (!isPreviewing)
            {
                return;
            }

            IVideoWindow videoWindow = (IVideoWindow)previewGraphBuilder;

            Rectangle panelSize = winPanel.ClientRectangle;

            if (panelSize.Bottom == 0) //프로그램 창 최소화 시 height가 0 (div zero)
            {
                return;
            }

            double retPanel = (double)panelSize.Right / (double)panelSize.Bottom;
            double retVideo;
            if (isSetResultion)
            {
                retVideo = (double)m_width / (double)m_height;
            }
            else
            {
                retVideo = (double)GlobalValues.GlobalValue.Recording.WIDTH / (double)GlobalValues.GlobalValue.Recording.HEIGHT;
            }

            int left;
            int top;
            int width;
            int height;

            if (retPanel >= retVideo) // 이미지 그리는 세로영역이 그리려는 image보다 크면 
            {
                top = 0;
                height = panelSize.Bottom;
                if (isSetResultion)
                {
                    width = Convert.ToInt32(m_width * panelSize.Bottom / m_height);
                }
                else
                {
                    width = Convert.ToInt32(GlobalValues.GlobalValue.Recording.WIDTH * panelSize.Bottom / GlobalValues.GlobalValue.Recording.HEIGHT);
                }
                left = Convert.ToInt32((panelSize.Right - width) / 2);
            }
            else
            {
                left = 0;
                width = panelSize.Right;
                if (isSetResultion)
                {
                    height = Convert.ToInt32(m_height * panelSize.Right / m_width);
                }
                else
                {
                    height = Convert.ToInt32(GlobalValues.GlobalValue.Recording.HEIGHT * panelSize.Right / GlobalValues.GlobalValue.Recording.WIDTH);
                }
                top = Convert.ToInt32((panelSize.Bottom - height) / 2);
            }

            videoWindow.SetWindowPosition(left, top, width, height);
        }

        /// <summary>
        /// With the callback registered in mode 1, the grabber uses BufferCB instead; this method
        /// only releases the sample and reports success.
        /// </summary>
        int ISampleGrabberCB.SampleCB(double SampleTime, IMediaSample pSample)
        {
            Marshal.ReleaseComObject(pSample);
            return 0;
        }

        /// <summary>
        /// Called on the streaming thread for each frame with the sample's own buffer, so drawing
        /// into it changes the frame passed on to the compressor. The Bitmap wraps pBuffer without
        /// copying it, using the size and stride from SaveSizeInfo.
        /// </summary>
        int ISampleGrabberCB.BufferCB(double SampleTime, IntPtr pBuffer, int BufferLen)
        {
            // Shares the lock with GenerateColorKeyBitmap's swap of m_Bitmap, so that swap does
            // not dispose the overlay in the middle of a draw.
            lock (this)
            {
                if (m_Bitmap != null)
                {
                    Bitmap image = new Bitmap(m_videoWidth, m_videoHeight, m_stride, PixelFormat.Format24bppRgb, pBuffer);

                    Graphics g = Graphics.FromImage(image);

                    // RGB24 frames are stored bottom-up and the overlay was flipped vertically to
                    // match. For a frame of height H and an overlay of height h, original overlay
                    // row k lands on picture row (H-1) - ((h-1-k) + (H-h-20)) = k + 20. The
                    // overlay therefore appears 10 pixels in and 20 rows down from the top of the
                    // picture, whatever its height.
                    g.DrawImage(m_Bitmap, 10, m_videoHeight - m_Bitmap.Height - 20, m_Bitmap.Width, m_Bitmap.Height);

                    g.Dispose();

                    image.Dispose();
                }
            }

            return 0;
        }

        /// <summary>
        /// Lists the friendly names of video input devices in enumeration order;
        /// setVideoDeviceFilter and getResolution match against these names.
        /// </summary>
        public ArrayList getVideoDevices() // VideoInput 장치 목록 조회
        {
            ArrayList devices = new ArrayList();

            DsDevice[] videoDevices = DsDevice.GetDevicesOfCat(FilterCategory.VideoInputDevice);
            foreach (DsDevice videoDevice in videoDevices)
            {
                devices.Add(videoDevice.Name);
            }

            return devices;
        }

        /// <summary>
        /// Releases any previous camera filter, then binds the first device whose name matches.
        /// When none matches, it returns false and leaves the field null.
        /// </summary>
        public bool setVideoDeviceFilter(string cameraDevice)
        {
            if (videoDeviceFilter != null)
            {
                Marshal.ReleaseComObject(videoDeviceFilter);
                videoDeviceFilter = null;
            }

            return CreateFilter(FilterCategory.VideoInputDevice, cameraDevice, out videoDeviceFilter);
        }

        /// <summary>
        /// Lists installed video compressors by friendly name, for setVideoCodecFilter.
        /// </summary>
        public ArrayList getVideoCodecs()
        {
            ArrayList devices = new ArrayList();

            DsDevice[] videoCompressors = DsDevice.GetDevicesOfCat(FilterCategory.VideoCompressorCategory);
            foreach (DsDevice videoDevice in videoCompressors)
            {
                devices.Add(videoDevice.Name);
            }

            return devices;
        }

        /// <summary>
        /// Same pattern for the compressor used by startCapture; without a match, videoCodecFilter
        /// is null.
        /// </summary>
        public bool setVideoCodecFilter(string videoCodec)
        {
            if (videoCodecFilter != null)
            {
                Marshal.ReleaseComObject(videoCodecFilter);
                videoCodecFilter = null;
            }

            return CreateFilter(FilterCategory.VideoCompressorCategory, videoCodec, out videoCodecFilter);
        }

        /// <summary>
        /// Lists audio input devices by friendly name for setAudioDeviceFilter.
        /// </summary>
        public ArrayList getAudioDevices()
        {
            ArrayList devices = new ArrayList();

            DsDevice[] audioDevices = DsDevice.GetDevicesOfCat(FilterCategory.AudioInputDevice);
            foreach (DsDevice audioDevice in audioDevices)
            {
                devices.Add(audioDevice.Name);
            }

            return devices;
        }

        /// <summary>
        /// Binds the named audio input; the graphs built in this class never add this filter, and
        /// only ShowAudioOption uses it.
        /// </summary>
        public bool setAudioDeviceFilter(string audioDevice)
        {
            if (audioDeviceFilter != null)
            {
                Marshal.ReleaseComObject(audioDeviceFilter);
                audioDeviceFilter = null;
            }

            return CreateFilter(FilterCategory.AudioInputDevice, audioDevice, out audioDeviceFilter);
        }

        /// <summary>
        /// Lists the capture pin's formats for the named camera as "FOURCC : W X H [n FPS]"
        /// strings, using a throwaway graph. If names repeat, the last match wins because the loop
        /// does not break. An unknown name or any exception gives an empty list.
        /// </summary>
        public ArrayList getResolution(string camera_name)
        {
            DsDevice target = null;
            bool flag = false;
            DsDevice[] videoDevices = DsDevice.GetDevicesOfCat(FilterCategory.VideoInputDevice);
            foreach (DsDevice device in videoDevices)
            {
                log.Debug(String.Format("카메라 : {0}", device.Name));
                if (device.Name == camera_name)
                {
                    target = device;
                    flag = true;
                }
            }

            if (!flag)
            {
                return new ArrayList();
            }

            try
            {
                // Only formats from the point where the highest bit depth first appeared are kept.
                // A higher BitCount clears the list, but later, lower ones are still added: bit
                // depths 16, 16, 24, 12 in that order leave the 24 and 12 entries.
                int maxbit = 0;

                IBaseFilter capFilter = null;
                IGraphBuilder graph = new FilterGraph() as IGraphBuilder;
                ((IFilterGraph2)graph).AddSourceFilterForMoniker(target.Mon, null, target.Name, out capFilter);

                IPin pRawOut = DsFindPin.ByCategory(capFilter, PinCategory.Capture, 0);

                ArrayList retArray = new ArrayList();

                VideoInfoHeader v = new VideoInfoHeader();
                IEnumMediaTypes enumMediaTypes;
                pRawOut.EnumMediaTypes(out enumMediaTypes);
                AMMediaType[] mediaTypes = new AMMediaType[1];
                IntPtr fetched = IntPtr.Zero;

                enumMediaTypes.Next(1, mediaTypes, fetched);

                // The loop ends when Next leaves mediaTypes[0] null.
                while (mediaTypes[0] != null)
                {
                    // Reads the format block as a VideoInfoHeader; entries whose header shows a
                    // zero size or bit count are skipped.
                    Marshal.PtrToStructure(mediaTypes[0].formatPtr, v);

                    if ((v.BmiHeader.Size != 0) && (v.BmiHeader.BitCount != 0))
                    {
                        if (v.BmiHeader.BitCount > maxbit)
                        {
                            retArray.Clear();
                            maxbit = v.BmiHeader.BitCount;
                        }
                        // The frame rate is 10,000,000 divided by the frame time in 100 ns units,
                        // by integer division: 333333 gives 30. A zero frame time throws, and the
                        // catch returns an empty list.
                        retArray.Add(String.Format("{0} : {1} X {2} [{3} FPS]",
                            GetFriendlySubtypeName(mediaTypes[0].subType), v.BmiHeader.Width, v.BmiHeader.Height, Convert.ToInt64(10000000 / v.AvgTimePerFrame)));
                        log.Debug(String.Format("{0} : {1} X {2} [{3} FPS] {4}",
                            GetFriendlySubtypeName(mediaTypes[0].subType), v.BmiHeader.Width, v.BmiHeader.Height, Convert.ToInt64(10000000 / v.AvgTimePerFrame), v.AvgTimePerFrame));
                    }

                    enumMediaTypes.Next(1, mediaTypes, fetched);
                }

                return retArray;
            }
            catch (Exception e)
            {
                log.Debug(String.Format("Exception : {0}", e.Message));
                return new ArrayList();
            }
        }

        /// <summary>
        /// Stores a caller-chosen format and switches the class to it. Only graphs built and
        /// overlays drawn afterwards use it, since SetupCaptureGraph reads it during startPreview.
        /// </summary>
        public void SetResultion(string type, int width, int height, int fps)
        {
            m_type = type;
            m_width = width;
            m_height = height;
            m_fps = fps;
            isSetResultion = true;
        }

        /// <summary>
        /// 주어진 서브타입의 포맷 이름 반환
        /// </summary>
        /// <param name="subType">서브타입</param>
        /// <returns></returns>
        private string GetFriendlySubtypeName(Guid subType)
        {
            // Takes the GUID's first four bytes as characters; for FOURCC-based video subtypes
            // this is the four-character code, such as YUY2, and other subtypes give arbitrary
            // characters.
            byte[] chars = subType.ToByteArray();

            return String.Format("{0}{1}{2}{3}", (char)chars[0], (char)chars[1], (char)chars[2], (char)chars[3]);
        }

        /// <summary>
        /// Binds the first device in category whose name equals friendlyname (compared with
        /// string.CompareTo) to an IBaseFilter. It returns whether a match existed; baseFilter is
        /// null when none did.
        /// </summary>
        private bool CreateFilter(Guid category, string friendlyname, out IBaseFilter baseFilter)
        {
            bool flag = false;
            object tmp = null;
            baseFilter = null;

            Guid iid = typeof(IBaseFilter).GUID;
            DsDevice[] devs = DsDevice.GetDevicesOfCat(category);
            foreach (DsDevice d in devs)
            {
                if (d.Name.CompareTo(friendlyname) == 0)
                {
                    flag = true;
                    d.Mon.BindToObject(null, null, ref iid, out tmp);
                    break;
                }
            }

            baseFilter = (IBaseFilter)tmp;
            return flag;
        }

        /// <summary>
        /// Renders the overlay on a dark gray background. The timestamp sits at y 0, the tracking
        /// number at 1.5 font sizes, and the product lines start at 4.5 font sizes and step down by
        /// 1.5. With font_size 16 that is y 0 and 24, then 72, 96 and so on; with 10 it is 0 and
        /// 15, then 45, 60 and so on.
        /// </summary>
        private void GenerateColorKeyBitmap()
        {
            int antialias = 1;
            Color color_key;
            color_key = Color.DarkGray;

            System.Drawing.Font font = new Font("맑은 고딕", (float)font_size, FontStyle.Bold);
            Brush fcolor = new SolidBrush(Color.Black);

            Bitmap keyImage;
            if (isSetResultion)
            {
                keyImage = new Bitmap(m_width, m_width, PixelFormat.Format24bppRgb);
            }
            else
            {
                keyImage = new Bitmap(GlobalValues.GlobalValue.Recording.WIDTH, GlobalValues.GlobalValue.Recording.HEIGHT, PixelFormat.Format24bppRgb);
            }

            Graphics g = Graphics.FromImage(keyImage);

            if (antialias != 0)
            {
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            }
            else
            {
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.None;
                g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.SingleBitPerPixelGridFit;
            }
            
            g.Clear(color_key);


            g.DrawString(String.Format("{0}", time_stamp_str), font, fcolor, 10, 0);
            if (tracking_number != "")
            {
                g.DrawString(String.Format("송장번호 : {0}", tracking_number), font, fcolor, 10, Convert.ToInt32(font_size*1.5));
            }
            if (product_list != null)
            {
                int str_cnt = Convert.ToInt32(font_size*3);
                for (int i = 0; i < product_list.Count; i++)
                {
                    g.DrawString(product_list[i].ToString(), font, fcolor, 10, str_cnt = str_cnt + Convert.ToInt32(font_size*1.5));
                }
            }

            // Rotating 180 degrees and then mirroring horizontally is a pure vertical flip, so the
            // text stays left to right. It matches the bottom-up frames BufferCB draws into.
            keyImage.RotateFlip(RotateFlipType.Rotate180FlipX);
            // Makes the dark gray background transparent and gives the bitmap an alpha channel, so
            // DrawImage in BufferCB copies only the text pixels.
            keyImage.MakeTransparent(color_key);
            font.Dispose();
            fcolor.Dispose();
            g.Dispose();

            lock (this)
            {
                if (m_Bitmap != null)
                {
                    m_Bitmap.Dispose();
                }
                // A clone is stored so keyImage can be disposed at once. The old overlay is
                // disposed inside the lock because BufferCB may be drawing it.
                m_Bitmap = keyImage.Clone() as Bitmap;
            }
            keyImage.Dispose();
        }

        /// <summary>
        /// Clears the tracking number and product lines, then installs a fully transparent overlay
        /// of the frame size, so frames show no text until the next GenerateColorKeyBitmap.
        /// </summary>
        private void ClearDisplayedText()
        {
            tracking_number = "";
            product_list.Clear();

            Color color_key;
            color_key = Color.Violet;

            Bitmap keyImage;
            if (isSetResultion)
            {
                keyImage = new Bitmap(m_width, m_height, PixelFormat.Format24bppRgb);
            }
            else
            {
                keyImage = new Bitmap(GlobalValues.GlobalValue.Recording.WIDTH, GlobalValues.GlobalValue.Recording.HEIGHT, PixelFormat.Format24bppRgb);
            }
            Graphics g = Graphics.FromImage(keyImage);

            g.Clear(color_key);

            keyImage.RotateFlip(RotateFlipType.Rotate180FlipX);

            keyImage.MakeTransparent(color_key);

            g.Dispose();

            m_Bitmap = keyImage.Clone() as Bitmap;
            keyImage.Dispose();
        }

        /// <summary>
        /// Asks the grabber for RGB24 video with a VideoInfo header and registers this object for
        /// buffer callbacks (mode 1 selects BufferCB). A failing HRESULT throws into startCapture's
        /// catch.
        /// </summary>
        private void ConfigureSampleGrabber(ISampleGrabber sampGrabber)
        {
            AMMediaType media = new AMMediaType();

            media.majorType = MediaType.Video;
            media.subType = MediaSubType.RGB24;
            media.formatType = FormatType.VideoInfo;

            DsError.ThrowExceptionForHR(sampGrabber.SetMediaType(media));

            DsUtils.FreeAMMediaType(media);
            media = null;

            DsError.ThrowExceptionForHR(sampGrabber.SetCallback(this, 1));
        }

        /// <summary>
        /// Stores the width, height and stride of the connected grabber format for BufferCB. The
        /// stride is width times bytes per pixel, for example 1280 * (24 / 8) = 3840. Any format
        /// other than VideoInfo throws, which abandons the capture setup.
        /// </summary>
        private void SaveSizeInfo(ISampleGrabber sampGrabber)
        {
            AMMediaType media = new AMMediaType();
            DsError.ThrowExceptionForHR(sampGrabber.GetConnectedMediaType(media));

            // Grab the size info
            // 그랩 크기 정보 가져 오기
            if ((media.formatType != FormatType.VideoInfo) || (media.formatPtr == IntPtr.Zero))
            {
                throw new NotSupportedException("Unknown Grabber Media Format");
            }

            VideoInfoHeader videoInfoHeader = (VideoInfoHeader)Marshal.PtrToStructure(media.formatPtr, typeof(VideoInfoHeader));
            m_videoWidth = videoInfoHeader.BmiHeader.Width;
            m_videoHeight = videoInfoHeader.BmiHeader.Height;
            m_stride = m_videoWidth * (videoInfoHeader.BmiHeader.BitCount / 8);

            DsUtils.FreeAMMediaType(media);
            media = null;
        }

        /// <summary>
        /// Each Show*Option method opens the settings UI of the currently selected filter; with no
        /// filter selected, dev is null and DisplayPropertyPage does nothing.
        /// </summary>
        public void ShowCameraOption()
        {
            DisplayPropertyPage(videoDeviceFilter);
        }

        public void ShowCodecOption()
        {
            DisplayPropertyPage(videoCodecFilter);
        }

        public void ShowAudioOption()
        {
            DisplayPropertyPage(audioDeviceFilter);
        }

        /// <summary>
        /// Shows the filter's property sheet with the pages of its first output pin merged in, so
        /// pin format pages appear next to the filter pages. A filter without property pages falls
        /// back to the VfW compressor configuration dialog, if it has one.
        /// </summary>
        private void DisplayPropertyPage(IBaseFilter dev)
        {
            ISpecifyPropertyPages pPropPages = dev as ISpecifyPropertyPages;

            if (pPropPages == null)
            {
                IAMVfwCompressDialogs pDialog = dev as IAMVfwCompressDialogs;

                if (pDialog != null)
                {
                    DsError.ThrowExceptionForHR(pDialog.ShowDialog(VfwCompressDialogs.Config, IntPtr.Zero));
                }
            }
            else
            {
                FilterInfo pInfo;
                DsError.ThrowExceptionForHR(dev.QueryFilterInfo(out pInfo));

                DsCAUUID caGUID;
                DsError.ThrowExceptionForHR(pPropPages.GetPages(out caGUID));

                ISpecifyPropertyPages dev2 = DsFindPin.ByDirection(dev, PinDirection.Output, 0) as ISpecifyPropertyPages;

                if (dev2 != null)
                {
                    DsCAUUID caGUID2;
                    DsError.ThrowExceptionForHR(dev2.GetPages(out caGUID2));

                    if (caGUID2.cElems > 0)
                    {
                        // Both page arrays are copied byte by byte into one CoTaskMem block. With
                        // 2 filter pages and 1 pin page, 3 * 16 = 48 bytes are allocated: the
                        // filter's 32 bytes come first and the pin's 16 follow at offset 32. The
                        // originals are then freed, and caGUID describes the merged block.
                        int iSize = Marshal.SizeOf(typeof(Guid));

                        IntPtr pNew = Marshal.AllocCoTaskMem((caGUID.cElems + caGUID2.cElems) * iSize);

                        for (int c = 0; c < caGUID.cElems * iSize; c++)
                        {
                            Marshal.WriteByte(pNew, c, Marshal.ReadByte(caGUID.pElems, c));
                        }

                        for (int c = 0; c < caGUID2.cElems * iSize; c++)
                        {
                            Marshal.WriteByte(pNew, c + (caGUID.cElems * iSize), Marshal.ReadByte(caGUID2.pElems, c));
                        }

                        Marshal.FreeCoTaskMem(caGUID.pElems);
                        Marshal.FreeCoTaskMem(caGUID2.pElems);

                        caGUID.pElems = pNew;
                        caGUID.cElems += caGUID2.cElems;
                    }
                }


                object objDev = dev;
                // The sheet is modal. Once the user closes it, the page list is freed, and
                // pPropPages and the graph reference from QueryFilterInfo are released.
                DsError.ThrowExceptionForHR(
                    OleCreatePropertyFrame(this.Handle, 0, 0, pInfo.achName, 1, ref objDev, caGUID.cElems, caGUID.pElems, 0, 0, IntPtr.Zero)
                );

                Marshal.FreeCoTaskMem(caGUID.pElems);
                Marshal.ReleaseComObject(pPropPages);

                if (pInfo.pGraph != null)
                {
                    Marshal.ReleaseComObject(pInfo.pGraph);
                }
            }
        }

        /// <summary>
        /// Sets the camera's capture pin to the chosen size and frame rate by editing its current
        /// format and writing it back with SetFormat; it also picks the overlay font size from the
        /// width. It runs from startPreview before any pin is connected, and an exception here,
        /// such as from a zero frame rate, lands in startPreview's catch.
        /// </summary>
        private void SetupCaptureGraph()
        {
            IPin pRawOut = DsFindPin.ByCategory(videoDeviceFilter, PinCategory.Capture, 0);

            AMMediaType media;
            VideoInfoHeader v = new VideoInfoHeader();
            IAMStreamConfig videoStreamConfig = pRawOut as IAMStreamConfig;

            videoStreamConfig.GetFormat(out media);
            Marshal.PtrToStructure(media.formatPtr, v);

            if (isSetResultion)
            {
                v.BmiHeader.Width = m_width;
                v.BmiHeader.Height = m_height;
            }
            else
            {
                v.BmiHeader.Width = GlobalValues.GlobalValue.Recording.WIDTH;
                v.BmiHeader.Height = GlobalValues.GlobalValue.Recording.HEIGHT;
            }

            
            // Font size tiers by frame width: below 800 gives 10, 800 to 1199 gives 13, 1200 to
            // 1499 gives 16, and 1500 or more gives 19. A 1280 wide frame uses 16.
            if (isSetResultion)
            {
                if (m_width < 800)
                {
                    font_size = 10;
                }
                else if (m_width >= 800 && m_width < 1200)
                {
                    font_size = 13;
                }
                else if (m_width >= 1200 && m_width < 1500)
                {
                    font_size = 16;
                }
                else if (m_width >= 1500)
                {
                    font_size = 19;
                }
            }
            else
            {
                if (GlobalValues.GlobalValue.Recording.WIDTH < 800)
                {
                    font_size = 10;
                }
                else if (GlobalValues.GlobalValue.Recording.WIDTH >= 800 && GlobalValues.GlobalValue.Recording.WIDTH < 1200)
                {
                    font_size = 13;
                }
                else if (GlobalValues.GlobalValue.Recording.WIDTH >= 1200 && GlobalValues.GlobalValue.Recording.WIDTH < 1500)
                {
                    font_size = 16;
                }
                else if (GlobalValues.GlobalValue.Recording.WIDTH >= 1500)
                {
                    font_size = 19;
                }
            }

            if (isSetResultion)
            {
                // Frame time in 100 ns units: 10,000,000 / 30 = 333333 for 30 fps, truncated by
                // integer division.
                v.AvgTimePerFrame = 10000000 / m_fps;
            }
            else
            {
                v.AvgTimePerFrame = 10000000 /  GlobalValues.GlobalValue.Recording.FPS;
            }

            // Writes the edited header back into the buffer that GetFormat returned, so SetFormat
            // sees the new size and rate.
            Marshal.StructureToPtr(v, media.formatPtr, false);

            videoStreamConfig.SetFormat(media);
        }
    }
}
