/*
 * Runs a camera through two DirectShow filter graphs. The first is a preview graph: a Smart Tee
 * splits the camera's capture stream into a windowless VMR-9 renderer drawn on a caller's panel
 * and a GMF bridge sink. The second is a recording graph, built again for each job, that takes the
 * bridged frames through a sample grabber, the chosen compressor and an AVI writer. The grabber
 * calls BufferCB for each frame, and BufferCB stamps the time, the tracking number and the product
 * lines onto the image before it is compressed. Camera and codec are picked by friendly name, and
 * the format comes from SetResultion or the global recording settings when startPreview runs. The
 * call order is: the set methods, startPreview, then for each job startCapture followed by
 * DisplayProductList or UnpackDisplayProductList, then stopCapture, and finally stopPreview.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using Marshal = DirectShowLib.DsMarshal; // the DirectShow stand-in's filters are managed objects: see DsMarshal
using System.Windows.Forms;
using DirectShowLib;
using log4net;
using Telerik.WinControls.UI;

namespace IxnoRia.Camera
{
    /// <summary>
    /// The form's window handle owns the property-page frames. ISampleGrabberCB is implemented
    /// explicitly, so its callbacks are reached only through the grabber that
    /// ConfigureSampleGrabber registers.
    /// </summary>
    class PreviewCapture_smarttee : RadForm, ISampleGrabberCB
    {
        private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);//로그

        #region "디바이스 및 등록"
        /// <summary>
        /// Camera source set by setVideoDeviceFilter. startPreview adds it to the preview graph,
        /// and only ReleaseOtherMembers (via stopPreview) releases it, so it must be set again
        /// before the next startPreview.
        /// </summary>
        private IBaseFilter videoDeviceFilter = null;
        /// <summary>
        /// Used only to show the audio property page. Neither graph built here contains it.
        /// </summary>
        private IBaseFilter audioDeviceFilter = null;
        /// <summary>
        /// Compressor chosen by setVideoCodecFilter. It is added to every new capture graph that
        /// startCapture builds, and it survives stopCapture.
        /// </summary>
        private IBaseFilter videoCodecFilter = null;
        /// <summary>
        /// Registers the preview graph in the Running Object Table while preview runs. It is
        /// disposed when preview members are released.
        /// </summary>
        private DsROTEntry previewRotEntry = null;
        private IGraphBuilder previewGraphBuilder = null;
        /// <summary>
        /// The camera's capture pin found in startPreview. startCapture and stopCapture call
        /// StartAt on it through IAMStreamControl, so it must live as long as the preview graph
        /// does.
        /// </summary>
        private IPin capturePinOut = null;
        #endregion

        #region "Preview에서만 사용"
        /// <summary>
        /// Created anew by each startPreview with one stream. It inserts the sink into the preview
        /// graph and the source into each capture graph, and BridgeGraphs links or unlinks them.
        /// </summary>
        IGMFBridgeController GMFBridge = null;
        /// <summary>
        /// Bridge sink in the preview graph. It is also the key passed to InsertSourceFilter and
        /// BridgeGraphs when a capture graph is joined to it.
        /// </summary>
        IBaseFilter captureSyncFilter = null;
        private IBaseFilter smartTee = null;
        private IBaseFilter vmr9 = null;
        /// <summary>
        /// Interface taken from the same vmr9 object. UpdateVideo checks it for null to tell
        /// whether a preview renderer exists.
        /// </summary>
        private IVMRWindowlessControl9 windowlessCtrl = null;
        private IVMRFilterConfig9 vmrConfig = null;
        #endregion

        #region "Capture에서만 사용"
        /// <summary>
        /// The capture-only fields are rebuilt on every startCapture and released by
        /// ReleaseCaptureMembers.
        /// </summary>
        private DsROTEntry captureRotEntry = null;
        private IGraphBuilder captureGraphBuilder = null;
        private IBaseFilter captureSourceFilter = null;
        #endregion

        #region "기타멤버"
        /// <summary>
        /// Set only after the bridge is connected. stopCapture does nothing while it is false.
        /// </summary>
        public bool isRecording = false;
        /// <summary>
        /// startCapture refuses to run unless this is true. It is set only after the whole preview
        /// setup finished without an exception.
        /// </summary>
        public bool isPreviewing = false;
        /// <summary>
        /// Once SetResultion has run, this stays true, and SetupCaptureGraph then uses the m_
        /// values instead of the global recording settings.
        /// </summary>
        public bool isSetResultion = false;
        /// <summary>
        /// Incremented on every BufferCB call, including frames whose overlay failed. Nothing in
        /// this class resets it.
        /// </summary>
        public long FrameCount = 0;

        /// <summary>
        /// Filled by SaveSizeInfo from the grabber's connected type. BufferCB uses these values to
        /// describe the raw frame. For example, 640 wide at 24 bits gives a stride of 1920 bytes.
        /// </summary>
        private int m_videoWidth;
        private int m_videoHeight;
        private int m_stride;
        #endregion

        #region "Frame 내 출력"
        /// <summary>
        /// Chosen by SetupCaptureGraph from the frame width. It sets both the overlay font size and
        /// the line spacing in BufferCB.
        /// </summary>
        int font_size = 10;

        /// <summary>
        /// An empty value means BufferCB draws no tracking line.
        /// </summary>
        string tracking_number = "";
        /// <summary>
        /// Holds one overlay line per product row. startCapture empties it through
        /// ClearDisplayedText, so product lines must be supplied after startCapture.
        /// </summary>
        ArrayList product_list;
        /// <summary>
        /// Format chosen through SetResultion. It is used only when isSetResultion is true.
        /// </summary>
        string m_type = "";
        int m_width;
        int m_height;
        int m_fps;
        #endregion

        #region "최소값"
        /// <summary>
        /// getResolution lists only formats at least this wide, this tall and this fast.
        /// </summary>
        int WIDTH_MINIMUM = 640;
        int HEIGHT_MINIMUM = 480;
        int FPS_MINIMUM = 10;
        #endregion

        /// <summary>
        /// Used by DisplayPropertyPage to show a modal frame with several property pages for one
        /// filter.
        /// </summary>
        [DllImport("oleaut32.dll")]
        public static extern int OleCreatePropertyFrame(IntPtr hwndOwner, int x, int y,

                        [MarshalAs(UnmanagedType.LPWStr)] string lpszCaption, int cObjects,

                        [MarshalAs(UnmanagedType.Interface, ArraySubType = UnmanagedType.IUnknown)] ref object ppUnk,

                        int cPages, IntPtr lpPageClsID, int lcid, int dwReserved, IntPtr lpvReserved);

        public PreviewCapture_smarttee()
        {
            ((log4net.Repository.Hierarchy.Logger)log.Logger).Level = GlobalValues.GlobalValue.Logging.LOG_LEVEL;//로그 레벨 설정
            // Creates product_list so that the Display methods and BufferCB never meet a null
            // list.
            InitializeCation();
        }

        private void InitializeCation()
        {
            product_list = new ArrayList();
        }

        /// <summary>
        /// 정상 상품 프레임 출력용 데이터
        /// </summary>
        /// <param name="dt"></param>
        public void DisplayProductList(DataTable dt)
        {
            // Each call replaces the previous job's lines rather than appending to them.
            product_list.Clear();
            // Each row becomes one line. A row with an empty code gets a placeholder label. A row
            // whose code is "시리얼번호" shows only its name. For example, code "A1", name "X" and 포장
            // "2" give "A1-X (2개)".
            foreach(DataRow row in dt.Rows)
            {
                //바코드가 없는 경우 표시
                if(row["상품코드"].ToString() == "")
                {
                    product_list.Add(string.Format("#{0} : {1} ({2}개)", "상품바코드", row["상품명"].ToString(), row["포장"].ToString()));
                }
                else if(row["상품코드"].ToString() != "시리얼번호")
                {
                    product_list.Add(string.Format("{0}-{1} ({2}개)", row["상품코드"].ToString(), row["상품명"].ToString() , row["포장"].ToString()));
                }
                else
                {
                    product_list.Add(string.Format("*시리얼번호 : {0}", row["상품명"].ToString()));
                }
            }
        }

        //////////////////////////////////////// 반품용 ////////////////////////////////////////////////////
        /// <summary>
        /// 반품용 정상 상품 프레임 출력용 데이터
        /// </summary>
        /// <param name="dt"></param>
        public void UnpackDisplayProductList(DataTable dt)
        {
            // Same three row cases as DisplayProductList, but each line shows the 반품 count out of
            // the total.
            product_list.Clear();
            foreach (DataRow row in dt.Rows)
            {
                // For example, 반품 1 and 수량 3 give "(1/4개)". A DBNull or non-numeric cell throws
                // here and leaves the list filled only up to that row.
                int total_count = Convert.ToInt32(row["반품"]) + Convert.ToInt32(row["수량"]);

                //바코드가 없는 경우 표시
                if (row["상품코드"].ToString() == "")
                {
                    product_list.Add(string.Format("#{0} : {1} ({2}/{3}개)", "상품바코드", row["상품명"].ToString(), row["반품"].ToString(), total_count));
                }
                else if (row["상품코드"].ToString() != "시리얼번호")
                {
                    product_list.Add(string.Format("{0}-{1} ({2}/{3}개)", row["상품코드"].ToString(), row["상품명"].ToString(), row["반품"].ToString(), total_count));
                }
                else
                {
                    product_list.Add(string.Format("*시리얼번호 : {0}", row["상품명"].ToString()));
                }
            }
        }
        //////////////////////////////////////// 반품용 ////////////////////////////////////////////////////

        #region "Preview 및 Capture 제어"
        public void startPreview(Control winPanel)
        {
            // The graph built below is: camera capture pin, then Smart Tee, with one output to the
            // bridge sink and the other to VMR-9.
            log.Debug("Preview 시작");

            // Drops objects left over from an earlier preview so the fields can be reassigned. It
            // does not stop a running graph; stopPreview does that.
            ReleasePreviewMembers();

            // This helper is used only for SetFiltergraph and FindPin. The finally block releases
            // it on every path.
            ICaptureGraphBuilder2 captureGraphBuilder_PV = null;

            try
            {
                //객체 생성
                previewGraphBuilder = (IGraphBuilder)new FilterGraph();
                captureGraphBuilder_PV = (ICaptureGraphBuilder2)new CaptureGraphBuilder2();
                captureGraphBuilder_PV.SetFiltergraph(previewGraphBuilder);//CaptureGraphBuilder에 필터그래프 셋팅
                previewRotEntry = new DsROTEntry((IFilterGraph)previewGraphBuilder);

                // The camera must be in the graph before SetupCaptureGraph, and its format must be
                // set before its capture pin is connected to the tee below.
                previewGraphBuilder.AddFilter(videoDeviceFilter, "WebCam Source");//카메라 소스 추가
                SetupCaptureGraph();

                GMFBridge = (IGMFBridgeController)new GMFBridgeController();
                // Sets up a single bridge stream. The existing comment at the capture pin says the
                // sink discards frames while the graphs are not bridged.
                GMFBridge.AddStream(true, eFormatType.MuxInputs, true);
                GMFBridge.InsertSinkFilter(previewGraphBuilder, out captureSyncFilter);//성공시 Sink 된 필터를 캡처 필터에 담는다. 

                //Smart Tee - Source로 들어온 미디어 스트림을 두 개의 출력으로 분리시키는 필터
                smartTee = (IBaseFilter)new SmartTee();
                previewGraphBuilder.AddFilter(smartTee, "Smart Tee");

                //Video Preview - Smart Tee의 두 개의 출력 중 하나는 VMR로 연결되어 캡처 장치에서 나오는 비디오 영상을 스크린에 표시해준다.
                vmr9 = (IBaseFilter)new VideoMixingRenderer9();
                previewGraphBuilder.AddFilter(vmr9, "VMR9");

                //VMR-9 설정
                vmrConfig = (IVMRFilterConfig9)vmr9;//VMR-9 Filter에서 Configuration 변수를 얻고
                vmrConfig.SetRenderingMode(VMR9Mode.Windowless);//윈도우 모드 레이어 설정

                //windowless object
                windowlessCtrl = (IVMRWindowlessControl9)vmr9;//Control 인터페이스 리턴
                windowlessCtrl.SetAspectRatioMode(VMR9AspectRatioMode.LetterBox);//VMR-9가 출력 윈도우의 어떤 부분에 비디오를 표시할 것인지를 결정

                //부모 윈도우 설정
                windowlessCtrl.SetVideoClippingWindow(winPanel.Handle);//부모 윈도우 설정

                //미리보기 창 위치
                windowlessCtrl.SetVideoPosition(null, DsRect.FromRectangle(winPanel.ClientRectangle));//미리보기 창 영역 

                // The camera pin feeds the tee input. The tee's first output goes to the bridge
                // sink and its second to the renderer.
                IPin pinOut0 = DsFindPin.ByCategory(videoDeviceFilter, PinCategory.Capture, 0);
                IPin pinIn0 = DsFindPin.ByDirection(smartTee, PinDirection.Input, 0);
                IPin pinOut1 = DsFindPin.ByDirection(smartTee, PinDirection.Output, 0);
                IPin pinOut2 = DsFindPin.ByDirection(smartTee, PinDirection.Output, 1);
                IPin pinIn1 = DsFindPin.ByDirection(vmr9, PinDirection.Input, 0);

                previewGraphBuilder.Connect(pinOut0, pinIn0);
                previewGraphBuilder.Connect(pinOut2, pinIn1);

                IPin sinkIn = DsFindPin.ByDirection(captureSyncFilter, PinDirection.Input, 0);
                previewGraphBuilder.Connect(pinOut1, sinkIn);

                // FindPin returns a non-negative HRESULT when a connected capture video pin is
                // found, and that pin is kept in capturePinOut.
                if (captureGraphBuilder_PV.FindPin(videoDeviceFilter, PinDirection.Output, PinCategory.Capture,
                                                            MediaType.Video, false, 0, out capturePinOut) >= 0)
                {
                    // The capture pin also feeds the preview through the Smart Tee, so its stream
                    // is left running. The bridge sink discards frames until the graphs are bridged.
                    IAMStreamControl sc = (IAMStreamControl)capturePinOut;
                    sc.StartAt(null, 0);
                }

                IMediaControl mc = (IMediaControl)previewGraphBuilder;
                // Once running, frames reach the panel, and the bridge sink holds them until
                // startCapture bridges a capture graph.
                mc.Run();

                isPreviewing = true;
            }
            catch
            {
                // The exception is swallowed without logging, so callers must check isPreviewing
                // to know whether preview started.
                ReleasePreviewMembers();

                return;
            }
            finally
            {
                if (captureGraphBuilder_PV != null)
                    Marshal.ReleaseComObject(captureGraphBuilder_PV);
            }
        }

        public void stopPreview()
        {
            // Stops recording and unbridges first, so the capture graph is not left waiting on a
            // sink that is about to stop.
            stopCapture();

            // This is null if preview never started, in which case the release calls below still
            // run safely on null fields.
            IMediaControl mc = previewGraphBuilder as IMediaControl;

            if (mc != null)
            {
                mc.Stop();
            }

            ReleaseCaptureMembers();
            ReleasePreviewMembers();
            // Also releases the camera and codec filters, so setVideoDeviceFilter and
            // setVideoCodecFilter must be called again before the next startPreview.
            ReleaseOtherMembers();

            isPreviewing = false;
        }


        public void startCapture(string trackingNumber, string fileName)
        {
            log.Debug(string.Format("Tracking Number :{0}, File Name :{1}", trackingNumber, fileName));

            // Recording needs the preview graph's bridge sink and capture pin, both of which exist
            // only after a successful startPreview.
            if (!isPreviewing)
            {
                log.Debug("Preview 상태가 아니므로 Capture 를 실행할 수 없습니다.");
                return;
            }

            //송장번호, 디스플레이 정보 초기화
            ClearDisplayedText();

            //송장출력
            tracking_number = trackingNumber;

            // These locals are released in the finally block. The capture graph keeps its own
            // references to the filters that were added to it.
            IBaseFilter avi = null;
            IFileSinkFilter fileWriter = null;
            ICaptureGraphBuilder2 captureGraphBuilder_CP = null;
            ISampleGrabber sampGrabber = null;
            IBaseFilter baseGrabFlt = null;

            // Discards the previous job's graph before building a new one. It does not stop that
            // graph; stopCapture does.
            ReleaseCaptureMembers();

            try
            {
                captureGraphBuilder = (IGraphBuilder)new FilterGraph();
                captureRotEntry = new DsROTEntry((IFilterGraph)captureGraphBuilder);
                // Adds a bridge source to the new graph, paired with the sink in the preview
                // graph.
                GMFBridge.InsertSourceFilter(captureSyncFilter, captureGraphBuilder, out captureSourceFilter);

                captureGraphBuilder_CP = (ICaptureGraphBuilder2)new CaptureGraphBuilder2();
                captureGraphBuilder_CP.SetFiltergraph(captureGraphBuilder);

                IPin sourceOut = DsFindPin.ByDirection(captureSourceFilter, PinDirection.Output, 0);

                sampGrabber = new SampleGrabber() as ISampleGrabber;
                baseGrabFlt = sampGrabber as IBaseFilter;
                // The grabber is restricted to RGB24 before it is connected, so the Connect call
                // below must find a path that delivers that format.
                ConfigureSampleGrabber(sampGrabber);//SampleGrabber Filter Configure
                captureGraphBuilder.AddFilter(baseGrabFlt, "Grabber");

                IPin grabberIn = DsFindPin.ByDirection(baseGrabFlt, PinDirection.Input, 0);
                IPin grabberOut = DsFindPin.ByDirection(baseGrabFlt, PinDirection.Output, 0);
                captureGraphBuilder.Connect(sourceOut, grabberIn);//Bridge source and SampleGrabber Filter Connect
                // Must follow the grabber's connection, because the connected media type only
                // exists once the pin is connected. It throws for any non-VideoInfo format.
                SaveSizeInfo(sampGrabber);//SampleGrabber의 mediaType 정보를 가져온다

                //AVI Compressor Filter
                captureGraphBuilder.AddFilter(videoCodecFilter, "Compressor filter");//Add the compressor to the graph
                IPin compressIn = DsFindPin.ByDirection(videoCodecFilter, PinDirection.Input, 0);
                IPin compressOut = DsFindPin.ByDirection(videoCodecFilter, PinDirection.Output, 0);

                captureGraphBuilder.Connect(grabberOut, compressIn);//Connect the compressor to the grab filter output

                // With the AVI subtype this creates the AVI mux and a file writer for fileName
                // inside the capture graph. The mux is returned as avi.
                captureGraphBuilder_CP.SetOutputFileName(MediaSubType.Avi, fileName, out avi, out fileWriter);
                IPin aviInPin = DsFindPin.ByDirection(avi, PinDirection.Input, 0);

                captureGraphBuilder.Connect(compressOut, aviInPin);

                IAMStreamControl sc = (IAMStreamControl)capturePinOut;
                // A null start time starts the capture pin's stream now. It keeps running after
                // stopCapture.
                sc.StartAt(null, 0);
                IMediaControl mc = captureGraphBuilder as IMediaControl;
                // The capture graph runs before it is bridged, so it is ready for the first frame
                // that crosses.
                mc.Run();

                // From this point, preview frames also flow into this graph, through the overlay
                // and on to the file.
                GMFBridge.BridgeGraphs(captureSyncFilter, captureSourceFilter);

                isRecording = true;
            }
            catch (Exception ex)
            {
                // Any failure is logged and the partial graph is dropped. isRecording stays false,
                // so stopCapture will not touch it.
                log.Error(ex.Message);
                ReleaseCaptureMembers();
            }
            finally
            {
                if (sampGrabber != null) Marshal.ReleaseComObject(sampGrabber);
                if (baseGrabFlt != null) Marshal.ReleaseComObject(baseGrabFlt);
                if (captureGraphBuilder_CP != null) Marshal.ReleaseComObject(captureGraphBuilder_CP);
                if (avi != null) Marshal.ReleaseComObject(avi);
                if (fileWriter != null) Marshal.ReleaseComObject(fileWriter);
            }
        }

        public void stopCapture()
        {
            // Calling this when not recording, for example from stopPreview, does nothing.
            if (isRecording)
            {
                // Unbridges before stopping, so no frame is pushed into a graph that is shutting
                // down.
                GMFBridge.BridgeGraphs(null, null);
                IMediaControl mc = captureGraphBuilder as IMediaControl;
                // Stopping the capture graph ends the AVI file. The graph object itself stays
                // until the next startCapture or stopPreview.
                mc.Stop();
                IAMStreamControl sc = (IAMStreamControl)capturePinOut;
                // Leaves the capture stream running, the same state startPreview leaves it in
                // before the first job, so the preview keeps receiving frames.
                sc.StartAt(null, 0);

                isRecording = false;
            }
        }

        private void ReleasePreviewMembers()
        {
            // Each field is checked and set to null on its own, so this works after a partly
            // failed startPreview and when called twice in a row.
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
            if (smartTee != null)
            {
                Marshal.ReleaseComObject(smartTee);
                smartTee = null;
            }

            if (vmr9 != null)
            {
                Marshal.ReleaseComObject(vmr9);
                vmr9 = null;
            }

            if (windowlessCtrl != null)
            {
                Marshal.ReleaseComObject(windowlessCtrl);
                windowlessCtrl = null;
            }

            if (vmrConfig != null)
            {
                Marshal.ReleaseComObject(vmrConfig);
                vmrConfig = null;
            }
        }

        private void ReleaseCaptureMembers()
        {
            // Releases only the objects that startCapture created and does not stop the graph.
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

        private void ReleaseOtherMembers()
        {
            // These filters are chosen through the set methods. Once released, they must be chosen
            // again.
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
        }
        #endregion

        public void UpdateVideo(Control winPanel)
        {
            // A null value means no preview renderer exists yet, so this does nothing before
            // startPreview.
            if (windowlessCtrl != null)
            {
                // A zero or negative size, as when the panel is minimised or collapsed, leaves the
                // old video rectangle in place.
                if (winPanel.ClientRectangle.Width <= 0)
                {
                    return;
                }

                if (winPanel.ClientRectangle.Height <= 0)
                {
                    return;
                }

                DsRect vidRect = DsRect.FromRectangle(winPanel.ClientRectangle);

                // The video is placed over the whole panel from its origin. Letterboxing from
                // startPreview keeps the aspect ratio.
                windowlessCtrl.SetVideoPosition(null, DsRect.FromRectangle(new Rectangle(0, 0,
                                                                                            winPanel.Width,
                                                                                            winPanel.Height)));//미리보기 창 영역
            }
        }

        #region "ISampleGrabbrCB"
        //ISampleGrabbrCB 멤버
        int ISampleGrabberCB.SampleCB(double SampleTime, IMediaSample pSample)
        {
            // ConfigureSampleGrabber asks for BufferCB, so this only releases the sample and
            // returns.
            Marshal.ReleaseComObject(pSample);
            return 0;
        }

        int ISampleGrabberCB.BufferCB(double SampleTime, IntPtr pBuffer, int BufferLen)
        {
            // Called on the streaming thread for each frame. The overlay changes the buffer in
            // place before the compressor receives it.
            FrameCount++;

            try
            {
                // Copy the buffer into an image, draw the text on it and copy it back. (GDI+ of Mono, libgdiplus,
                // cannot draw on a 24-bit bitmap made over the sample's own memory.)
                using (Bitmap b = new Bitmap(m_videoWidth, m_videoHeight, PixelFormat.Format24bppRgb))
                {
                    // Describes the raw sample memory: frame size, m_stride bytes per row and
                    // 24-bit pixels starting at pBuffer.
                    BitmapData frame = new BitmapData { Width = m_videoWidth, Height = m_videoHeight, Stride = m_stride, PixelFormat = PixelFormat.Format24bppRgb, Scan0 = pBuffer };
                    // A write lock with a user buffer followed by an unlock copies the sample's
                    // bytes into the bitmap.
                    b.UnlockBits(b.LockBits(new Rectangle(0, 0, m_videoWidth, m_videoHeight), ImageLockMode.WriteOnly | ImageLockMode.UserInputBuffer, PixelFormat.Format24bppRgb, frame));
                    using (Graphics g = Graphics.FromImage(b))
                    {
                        // RGB24 frames are stored bottom row first, so drawing is flipped
                        // vertically. With a height of 480, a point drawn at y = 10 lands at row
                        // 470 in memory, which is row 10 from the top on screen.
                        g.ScaleTransform(1, -1);
                        g.TranslateTransform(0, (-1) * m_videoHeight);

                        //날짜시간 출력
                        string nawDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                        // The font size is in points. DrawOutlinedText turns it into pixels.
                        Font font = new Font("맑은 고딕", font_size, FontStyle.Bold);
                        DrawOutlinedText(g, nawDate, font, new Point(10, 10), Color.Black, Color.LightGray, 2);

                        //송장출력
                        if (tracking_number != "")
                        {
                            // The second line starts at font_size × 2.5. For a size of 13,
                            // Convert.ToInt32(32.5) rounds to even and gives y = 32.
                            DrawOutlinedText(g, string.Format("송장번호 : {0}", tracking_number), font, 
                                                                                         new Point(10, Convert.ToInt32(font_size*2.5)), 
                                                                                         Color.Black, Color.LightGray, 2);
                        }
                        
                        //상품정보
                        if (product_list != null)
                        {
                            // Product lines start at font_size × 5 and step by font_size × 1.7.
                            // For a size of 13, that is 65, then 87, then 109.
                            int prd_controler = Convert.ToInt32(font_size * 5);

                            //정상 상품 출력
                            for(int i=0; i < product_list.Count; i++)
                            {
                                DrawOutlinedText(g, product_list[i].ToString(), font, new Point(10, prd_controler), Color.Black, Color.LightGray, 2);
                                prd_controler+= Convert.ToInt32(font_size * 1.7);
                            }
                        }
                    }
                    // A read lock with the same user buffer copies the drawn bitmap back into
                    // pBuffer, so the text reaches the recorded file.
                    b.UnlockBits(b.LockBits(new Rectangle(0, 0, m_videoWidth, m_videoHeight), ImageLockMode.ReadOnly | ImageLockMode.UserInputBuffer, PixelFormat.Format24bppRgb, frame));
                }
            }
            catch(Exception ex)
            {
                // A failed overlay is only logged. Returning 0 keeps the stream going with
                // whatever bytes the buffer holds.
                log.Error(ex.Message);
            }

            return 0;
        }

        private void DrawOutlinedText(Graphics g, string text, Font font, Point position, Color textColor, Color outlineColor, int thickness)
        {
            using (GraphicsPath gp = new GraphicsPath())
            {
                // The em size is converted from points to pixels. At 96 DPI, 13 points gives about
                // 17.3 pixels.
                gp.AddString(text, font.FontFamily, (int)font.Style, g.DpiY * font.Size / 72, position, StringFormat.GenericDefault);

                // Round joins keep the thick stroke from spiking at sharp corners of the glyphs.
                Pen outline = new Pen(outlineColor, thickness);
                outline.LineJoin = LineJoin.Round;
                
                using (Pen p = outline)
                {
                    g.SmoothingMode = SmoothingMode.AntiAlias;

                    // Draw (not fill) path with a pen (outline) with specific thickness to perform an outset stroking
                    g.DrawPath(p, gp);

                    // Filling after the stroke covers the inner half of the pen, so only the outer
                    // rim stays in the outline colour.
                    using (Brush brush = new SolidBrush(textColor))
                        g.FillPath(brush, gp);
                }
            }
        }
        #endregion

        #region "장비정보"
        public ArrayList getVideoDevices()
        {
            // Returns friendly names in enumeration order. These are the exact strings that
            // setVideoDeviceFilter and getResolution match against.
            ArrayList ar = new ArrayList();

            // First enumerate Video Input Devices
            DsDevice[] devices = DsDevice.GetDevicesOfCat(FilterCategory.VideoInputDevice);

            foreach (DsDevice d in devices)
            {
                ar.Add(d.Name);
            }

            return ar;
        }

        public bool setVideoDeviceFilter(string cameraDevice)
        {
            // The old filter is released even if the new name is not found. In that case the
            // method returns false.
            if (videoDeviceFilter != null)
            {
                Marshal.ReleaseComObject(videoDeviceFilter);
                videoDeviceFilter = null;
            }
            return CreateFilter(FilterCategory.VideoInputDevice, cameraDevice, out videoDeviceFilter);
        }

        public ArrayList getVideoCodecs()
        {
            // Returns the friendly names that setVideoCodecFilter accepts.
            ArrayList ar = new ArrayList();

            DsDevice[] devices = DsDevice.GetDevicesOfCat(FilterCategory.VideoCompressorCategory);

            foreach (DsDevice d in devices)
            {
                ar.Add(d.Name);
            }

            return ar;
        }
        public bool setVideoCodecFilter(string videoCodec)
        {
            // Like setVideoDeviceFilter, it drops the current compressor before looking up the new
            // one.
            if (videoCodecFilter != null)
            {
                Marshal.ReleaseComObject(videoCodecFilter);
                videoCodecFilter = null;
            }
            return CreateFilter(FilterCategory.VideoCompressorCategory, videoCodec, out videoCodecFilter);
        }


        public ArrayList getAudioDevices()
        {
            // Returns the friendly names that setAudioDeviceFilter accepts.
            ArrayList ar = new ArrayList();

            // Enumerate Audio Input Devices
            DsDevice[] devices = DsDevice.GetDevicesOfCat(FilterCategory.AudioInputDevice);

            foreach (DsDevice d in devices)
            {
                ar.Add(d.Name);
            }

            return ar;
        }

        public bool setAudioDeviceFilter(string audioDevice)
        {
            if (audioDeviceFilter != null)
            {
                Marshal.ReleaseComObject(audioDeviceFilter);
                audioDeviceFilter = null;
            }
            // The result is used only by ShowAudioOption.
            return CreateFilter(FilterCategory.AudioInputDevice, audioDevice, out audioDeviceFilter);
        }
        #endregion

        #region "카메라 Capture 해상도"
        public ArrayList getResolution(string camera_name)
        {
            DsDevice cam = null;
            bool isCam_exist = false;

            DsDevice[] devices = DsDevice.GetDevicesOfCat(FilterCategory.VideoInputDevice);

            foreach (DsDevice dev in devices)
            {
                log.Debug(string.Format("카메라 : {0}",dev.Name));
                // The match is on the exact name. If two devices share a name, the last one wins.
                if(dev.Name == camera_name)
                { 
                    cam = dev;
                    isCam_exist = true;
                }
            }

            if(!isCam_exist)
            {
                // An unknown camera yields an empty list rather than an error.
                return new ArrayList();
            }

            try
            {
                IBaseFilter gabLoadFlt = null;

                // A throwaway graph is built only to reach the camera's capture pin and enumerate
                // its formats.
                IFilterGraph2 graphBuilder = new FilterGraph() as IFilterGraph2;
                graphBuilder.AddSourceFilterForMoniker(cam.Mon, null, cam.Name, out gabLoadFlt);
                IPin pin = DsFindPin.ByCategory(gabLoadFlt, PinCategory.Capture, 0);

                ArrayList resolution = new ArrayList();

                VideoInfoHeader v = new VideoInfoHeader();
                IEnumMediaTypes mediaTypeEnum;
                pin.EnumMediaTypes(out mediaTypeEnum);

                AMMediaType[] mediaTypes = new AMMediaType[1];
                IntPtr fetched = IntPtr.Zero;
                // Media types are read one at a time. The loop relies on Next leaving the slot
                // null once the list is exhausted.
                mediaTypeEnum.Next(1, mediaTypes, fetched);

                DataTable dt = new DataTable();
                dt.Columns.Add("Type", typeof(string));
                dt.Columns.Add("Width", typeof(int));
                dt.Columns.Add("Height", typeof(int));
                dt.Columns.Add("FPS", typeof(int));

                while (mediaTypes[0] != null)
                {
                    // The same header object is overwritten by each format block in turn.
                    Marshal.PtrToStructure(mediaTypes[0].formatPtr, v);

                    // Blocks with an empty bitmap header are skipped.
                    if (v.BmiHeader.Size != 0 && v.BmiHeader.BitCount != 0)
                    {
                        log.Debug(string.Format("{0} : {1} X {2} [{3} FPS] {4}", GetFriendlySubtypeName(mediaTypes[0].subType), v.BmiHeader.Width, v.BmiHeader.Height,
                                                                                 Convert.ToInt64(10000000 / v.AvgTimePerFrame), v.AvgTimePerFrame));

                        // AvgTimePerFrame is in 100-nanosecond units. For example, 333333 gives
                        // 10,000,000 / 333333 = 30. A zero value throws, and the catch below
                        // returns an empty list.
                        long FPS = Convert.ToInt64(10000000 / v.AvgTimePerFrame);

                        if (v.BmiHeader.Width >= WIDTH_MINIMUM && v.BmiHeader.Height >= HEIGHT_MINIMUM && FPS >= FPS_MINIMUM)
                        { 
                            dt.Rows.Add(new object[] { GetFriendlySubtypeName(mediaTypes[0].subType), v.BmiHeader.Width, v.BmiHeader.Height, FPS });
                        }
                    }

                    mediaTypeEnum.Next(1, mediaTypes, fetched);
                }

                //정렬
                var query = from row in dt.AsEnumerable()
                            orderby row.Field<string>("Type"), row.Field<int>("Width") descending, row.Field<int>("Height") descending, row.Field<int>("FPS") descending
                            select row;

                foreach (DataRow row in query)
                {
                    // Each entry has the form "TYPE : W X H [F FPS]". Duplicate formats from the
                    // device stay as separate entries.
                    string txt = string.Format("{0} : {1} X {2} [{3} FPS]", row["Type"], row["Width"], row["Height"], row["FPS"]);
                    resolution.Add(txt);
                }

                return resolution;
            }
            catch(Exception ex)
            {
                // Any failure while reading formats yields an empty list.
                log.Debug(string.Format("Exception : {0}", ex.Message));
                return new ArrayList();
            }
        }

        public void SetResultion(string type, int width, int height, int fps)
        {
            // The values take effect at the next startPreview, when SetupCaptureGraph runs. An fps
            // of 0 makes that setup throw, and preview then does not start.
            m_type = type;
            m_width = width;
            m_height = height;
            m_fps = fps;
            isSetResultion = true;
        }
        #endregion

        #region "공통함수"
        private string GetFriendlySubtypeName(Guid subType)
        {
            // Subtypes built from a four-character code hold that code in their first four bytes.
            // Those bytes become the type names used by getResolution and by SetupCaptureGraph's
            // switch.
            byte[] b = subType.ToByteArray();

            return string.Format("{0}{1}{2}{3}", (char)b[0], (char)b[1], (char)b[2], (char)b[3]);            
        }

        private bool CreateFilter(Guid category, string friendlyname, out IBaseFilter baseFilter)
        {
            bool filterCreated = false;
            object source = null;
            baseFilter = null;

            // Set up an enumerator to look for filters in the category
            DsDevice[] captureDevices;
            captureDevices = DsDevice.GetDevicesOfCat(category);

            // Make GUID for the IBaseFilter COM interface
            Guid iid = typeof(IBaseFilter).GUID;

            for (int i = 0; i < captureDevices.Length; i++)
            {
                // CompareTo is a culture-sensitive comparison. The first matching device wins.
                if (captureDevices[i].Name.CompareTo(friendlyname) == 0)
                {
                    filterCreated = true;

                    // Bind Moniker to a filter object
                    captureDevices[i].Mon.BindToObject(null, null, ref iid, out source);
                    break;
                }
            }
            // If no name matched, source is still null, so the out filter is null and the method
            // returns false.
            baseFilter = (IBaseFilter)source;

            return filterCreated;
        }
        #endregion

        private void ClearDisplayedText()
        {
            // Called at the start of each job so the previous job's text never appears on the new
            // recording.
            tracking_number = "";
            product_list.Clear();
        }

        private void ConfigureSampleGrabber(ISampleGrabber sampGrabber)
        {
            // RGB24 with a VideoInfo header is requested so that the 24-bit bitmap layout in
            // BufferCB matches the buffer.
            AMMediaType media = new AMMediaType();
            media.majorType = MediaType.Video;
            media.subType = MediaSubType.RGB24;
            media.formatType = FormatType.VideoInfo;

            DsError.ThrowExceptionForHR(sampGrabber.SetMediaType(media));

            DsUtils.FreeAMMediaType(media);
            media = null;

            // Configure the samplegrabber to BufferCB calls for every sample
            sampGrabber.SetBufferSamples(false);//샘플을 버퍼에 보관하지 않음
            sampGrabber.SetOneShot(false);//한 번이 아니라 계속 수신
            DsError.ThrowExceptionForHR(sampGrabber.SetCallback(this, 1));//BufferCB로 출력
        }

        private void SaveSizeInfo(ISampleGrabber sampGrabber)
        {
            AMMediaType media = new AMMediaType();
            // Read after connection, this gives the actual frame size that BufferCB will receive.
            DsError.ThrowExceptionForHR(sampGrabber.GetConnectedMediaType(media));

            // Grab the size info
            if ((media.formatType != FormatType.VideoInfo) || (media.formatPtr == IntPtr.Zero))
                throw new NotSupportedException("Unknown Grabber Media Format");

            VideoInfoHeader videoInfoHeader = (VideoInfoHeader)Marshal.PtrToStructure(media.formatPtr, typeof(VideoInfoHeader));
            m_videoWidth = videoInfoHeader.BmiHeader.Width;
            m_videoHeight = videoInfoHeader.BmiHeader.Height;
            // Rows are assumed to be width × bytes per pixel. For example, 1280 × 24 / 8 = 3840.
            m_stride = m_videoWidth * (videoInfoHeader.BmiHeader.BitCount / 8);
            DsUtils.FreeAMMediaType(media);
            media = null;
        }

        public void ShowCameraOption()
        {
            // If the filter was never set, DisplayPropertyPage finds neither interface on null and
            // returns without showing anything.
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

        private void DisplayPropertyPage(IBaseFilter dev)
        {
            // Get the ISpecifyPropertyPages for the filter
            ISpecifyPropertyPages pProp = dev as ISpecifyPropertyPages;

            // When the filter has no property pages, the VfW configuration dialog is tried
            // instead. If neither exists, nothing is shown.
            if (pProp == null)
            {
                // If the filter doesn't implement ISpecifyPropertyPages, try displaying IAMVfwCompressDialogs instead!
                IAMVfwCompressDialogs compressDialog = dev as IAMVfwCompressDialogs;
                if (compressDialog != null)
                {
                    int hr = compressDialog.ShowDialog(VfwCompressDialogs.Config, IntPtr.Zero);
                    DsError.ThrowExceptionForHR(hr);
                }

                return;
            }

            // Get the name of the filter from the FilterInfo struct
            FilterInfo filterInfo;
            // The filter's name becomes the frame's caption.
            DsError.ThrowExceptionForHR(dev.QueryFilterInfo(out filterInfo));

            // Get the propertypages from the property bag
            DsCAUUID caGUID;
            DsError.ThrowExceptionForHR(pProp.GetPages(out caGUID));

            // Check for a output pin interface like for the Krazy Glue.  The Krazy Glue Software TV Tuner 1.2 
            // WDM filter has an ISpecifyPropertyPages on its video capture output pin, not the filter itself.  
            // Maybe it also has one on the filter, but this makes sure we find one.
            ISpecifyPropertyPages pPropOutput = DsFindPin.ByDirection(dev, PinDirection.Output, 0) as ISpecifyPropertyPages;
            if (pPropOutput != null)
            {
                DsCAUUID caGUIDOutput;
                DsError.ThrowExceptionForHR(pPropOutput.GetPages(out caGUIDOutput));
                if (caGUIDOutput.cElems > 0)
                {
                    // A GUID takes 16 bytes. With 3 filter pages and 2 pin pages, 80 bytes are
                    // allocated and the pin's GUIDs start at byte 48.
                    int sz = Marshal.SizeOf(typeof(Guid));
                    IntPtr pNew = Marshal.AllocCoTaskMem((caGUID.cElems + caGUIDOutput.cElems) * sz);

                    for (int n = 0; n < (caGUID.cElems) * sz; n++)
                    {
                        Marshal.WriteByte(pNew, n, Marshal.ReadByte((IntPtr)caGUID.pElems, n));
                    }

                    for (int n = 0; n < (caGUIDOutput.cElems) * sz; n++)
                    {
                        Marshal.WriteByte(pNew, n + (caGUID.cElems * sz), Marshal.ReadByte((IntPtr)caGUIDOutput.pElems, n));
                    }

                    // Both original arrays are freed once copied, and caGUID then describes the
                    // merged array.
                    Marshal.FreeCoTaskMem(caGUID.pElems);
                    Marshal.FreeCoTaskMem(caGUIDOutput.pElems);

                    caGUID.pElems = pNew;
                    caGUID.cElems += caGUIDOutput.cElems;
                }
            }

            // Create and display the OlePropertyFrame
            object oDevice = (object)dev;
            // Shows a modal frame for one object, owned by this form's window.
            int hr2 = OleCreatePropertyFrame(this.Handle, 0, 0, filterInfo.achName, 1, ref oDevice, caGUID.cElems, caGUID.pElems, 0, 0, IntPtr.Zero);
            DsError.ThrowExceptionForHR(hr2);

            // Release COM objects
            Marshal.FreeCoTaskMem(caGUID.pElems);
            Marshal.ReleaseComObject(pProp);
            if (filterInfo.pGraph != null)
                Marshal.ReleaseComObject(filterInfo.pGraph);
        }

        private void SetupCaptureGraph()
        {
            // Find the pin
            IPin pRaw = DsFindPin.ByCategory(videoDeviceFilter, PinCategory.Capture, 0);

            // Get the IAMStreamConfig interface
            AMMediaType smc;
            VideoInfoHeader v2 = new VideoInfoHeader();

            IAMStreamConfig pConfig = pRaw as IAMStreamConfig;
            // Starts from the camera's current format, so fields this method does not set keep the
            // device's values.
            pConfig.GetFormat(out smc);

            Marshal.PtrToStructure(smc.formatPtr, v2);

            log.Debug(string.Format("설정전 {0} : {1} X {2} [{3} FPS] {4}", GetFriendlySubtypeName(smc.subType), v2.BmiHeader.Width, v2.BmiHeader.Height,
                                                                                 Convert.ToInt64(10000000 / v2.AvgTimePerFrame), v2.AvgTimePerFrame));

            //해상도 설정이 우선
            if (isSetResultion)
            {
                // Unknown type strings fall back to MJPG. For example, "NV12" selects NV12, while
                // "H264" would give MJPG.
                switch (m_type)
                {
                    case "RGB24":
                        smc.subType = MediaSubType.RGB24;
                        break;
                    case "MJPG":
                        smc.subType = MediaSubType.MJPG;
                        break;
                    case "YUY2":
                        smc.subType = MediaSubType.YUY2;
                        break;
                    case "NV12":
                        smc.subType = MediaSubType.NV12;
                        break;
                    default:
                        smc.subType = MediaSubType.MJPG;
                        break;
                }
            }
            else
            {
                // Uses the same mapping, but takes the type from the global recording settings.
                switch (GlobalValues.GlobalValue.Recording.TYPE)
                {
                    case "RGB24":
                        smc.subType = MediaSubType.RGB24;
                        break;
                    case "MJPG":
                        smc.subType = MediaSubType.MJPG;
                        break;
                    case "YUY2":
                        smc.subType = MediaSubType.YUY2;
                        break;
                    case "NV12":
                        smc.subType = MediaSubType.NV12;
                        break;
                    default:
                        smc.subType = MediaSubType.MJPG;
                        break;
                }
            }

            //해상도 설정이 우선
            if (isSetResultion)
            {
                v2.BmiHeader.Width = m_width;
                v2.BmiHeader.Height = m_height;
            }
            else
            {
                v2.BmiHeader.Width = GlobalValues.GlobalValue.Recording.WIDTH;
                v2.BmiHeader.Height = GlobalValues.GlobalValue.Recording.HEIGHT;
            }

            //해상도 설정이 우선
            if (isSetResultion)
            {
                // The font steps up with the frame width: 640 gives 10, 1024 gives 13, 1280 gives
                // 16 and 1920 gives 19.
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

            //해상도 설정이 우선
            if (isSetResultion)
            {
                // The frame time is in 100-nanosecond units: 30 fps gives 333333. A zero fps
                // throws DivideByZeroException, which startPreview catches.
                v2.AvgTimePerFrame = 10000000 / m_fps;
            }
            else
            {
                v2.AvgTimePerFrame = 10000000 / GlobalValues.GlobalValue.Recording.FPS;
            }

            log.Debug(string.Format("설정후 {0} : {1} X {2} [{3} FPS] {4}", GetFriendlySubtypeName(smc.subType), v2.BmiHeader.Width, v2.BmiHeader.Height,
                                                                                 Convert.ToInt64(10000000 / v2.AvgTimePerFrame), v2.AvgTimePerFrame));

            // Writes the edited header back into the format block the camera returned. No old data
            // is freed, because the block is reused in place.
            Marshal.StructureToPtr(v2, smc.formatPtr, false);

            // A zero return means S_OK. Any other result is not reported, and the camera keeps a
            // format it accepts.
            if (pConfig.SetFormat(smc) == 0)
            {
                log.Debug("해상도 변경 성공");
            }
        }        
    }
}
