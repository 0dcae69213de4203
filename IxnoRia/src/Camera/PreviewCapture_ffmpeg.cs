/*
 * Shows a live webcam preview and records it to a video file with ffmpeg, using two DirectShow
 * filter graphs joined by a GMF bridge. startPreview builds the preview graph: the camera's
 * capture pin feeds a Smart Tee, which sends one branch to a windowless VMR9 renderer and the
 * other to a bridge sink. startCapture builds a second graph in which a bridge source feeds a
 * sample grabber; BufferCB flips each RGB24 frame, stamps the time and product lines onto it, and
 * pipes the raw bytes to an ffmpeg process for H.264 encoding. stopCapture unbridges the graphs
 * and closes the pipe. stopPreview also stops the preview graph and releases every COM object,
 * including the device filters chosen through the set...Filter methods.
 */
using DirectShowLib;
using MediaFoundation;
using MediaFoundation.EVR;
using IxnoRia.GlobalValues;
using IxnoRia.Packing;
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using Marshal = DirectShowLib.DsMarshal; // the DirectShow stand-in's filters are managed objects: see DsMarshal
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace IxnoRia.Camera
{
    /// <summary>
    /// The form is passed to the sample grabber as its callback object in ConfigureSampleGrabber,
    /// and its window handle owns the property frames opened by DisplayPropertyPage.
    /// </summary>
    class PreviewCapture_ffmpeg : Form, ISampleGrabberCB
    {
        /// <summary>
        /// Opens the modal property sheet for one COM object; DisplayPropertyPage passes it a
        /// merged CLSID array of filter and output-pin pages.
        /// </summary>
        [DllImport("oleaut32.dll")]
        public static extern int OleCreatePropertyFrame(IntPtr hwndOwner, int x, int y, [MarshalAs(UnmanagedType.LPWStr)] string lpszCaption, int cObjects, [MarshalAs(UnmanagedType.Interface, ArraySubType = UnmanagedType.IUnknown)] ref object ppUnk, int cPages, IntPtr lpPageClsID, int lcid, int dwReserved, IntPtr lpvReserved);
        /// <summary>
        /// The constructor replaces this logger's level with GlobalValue.Logging.LOG_LEVEL.
        /// </summary>
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Set by SaveSizeInfo from the grabber's connected media type; BufferCB uses this and the
        /// height to size each bitmap and to compute row offsets.
        /// </summary>
        private int m_videoWidth;                   // 캡쳐된 이미지의 가로 크기
        private int m_videoHeight;                  // 캡쳐된 이미지의 세로 크기
        /// <summary>
        /// Width times bytes per pixel, with no row padding added; for example, 640 wide at 24 bits
        /// gives 1920.
        /// </summary>
        private int m_stride;
        /// <summary>
        /// Fixed width for the scaled display; SaveSizeInfo derives the matching height from the
        /// frame's aspect ratio.
        /// </summary>
        private int m_resizedVideoWidth = 640;      // 캡쳐된 이미지로 보여지는 화면(PictureBox)의 가로 크기
        /// <summary>
        /// For example, a 1280x720 frame gives 640 * (720 / 1280) = 360.
        /// </summary>
        private int m_resizedVideoHeight;           // 캡쳐된 이미지로 보여지는 화면(PictureBox)의 세로 크기

        /// <summary>
        /// Point size for the overlay text; SetupCaptureGraph resets it from the capture width
        /// before any frame is drawn.
        /// </summary>
        private int font_size = 10;
        private string tracking_number = "";
        /// <summary>
        /// Text lines drawn onto every recorded frame; ClearDisplayedText empties it at the start
        /// of each recording.
        /// </summary>
        private ArrayList product_list;

        /// <summary>
        /// m_type, m_width, m_height and m_fps come from SetResultion and are read only while
        /// isSetResultion is true; otherwise GlobalValue.Recording supplies the format.
        /// </summary>
        private string m_type = "";

        private int m_width;
        private int m_height;
        private int m_fps;

        /// <summary>
        /// StartFFmpeg creates the process and the writer over its standard input; stopCapture
        /// flushes and closes the writer and then waits for the process to exit.
        /// </summary>
        private Process ffmpegProcess;
        private BinaryWriter ffmpegInput;

        /// <summary>
        /// The picture box and queue are consumed by the loop in StartBitmapFrameProcessor.
        /// </summary>
        private System.Windows.Forms.PictureBox previewPiturebox;
        private System.Collections.Concurrent.ConcurrentQueue<Bitmap> previewBitmapQueue;
        /// <summary>
        /// Created once in InitializeCation; stopCapture cancels it, which also ends the
        /// StartBitmapFrameProcessor loop.
        /// </summary>
        private CancellationTokenSource cts;

        /// <summary>
        /// Serializes writes to ffmpegInput from BufferCB, so a frame's bytes reach the pipe as one
        /// uninterrupted block.
        /// </summary>
        private object lockObj = new object();

        /// Graph 실행에 필요한 변수들
        private IBaseFilter videoDeviceFilter = null;
        /// <summary>
        /// Device and codec filters are bound by CreateFilter and are freed only by
        /// ReleaseOtherMembers or by the matching set...Filter method.
        /// </summary>
        private IBaseFilter audioDeviceFilter = null;
        private IBaseFilter videoCodecFilter = null;
        /// <summary>
        /// Owns the camera, Smart Tee, VMR9 and bridge sink; it keeps running between recordings.
        /// </summary>
        private IGraphBuilder previewGraphBuilder = null;       // preview 용 필터그래프
        /// <summary>
        /// Holds the bridge source and the sample grabber; it is rebuilt by every startCapture.
        /// </summary>
        private IGraphBuilder captureGraphBuilder = null;       // 녹화 용 필터그래프
        /// <summary>
        /// The camera's video capture pin; its IAMStreamControl is restarted in startPreview,
        /// startCapture and stopCapture.
        /// </summary>
        private IPin capturePinOut = null;                      // CAPTURE 가능한 Pin

        /// GMFBridgeController - MS Sample "GMFBridge" 사용
        private IGMFBridgeController GMFBridge = null;          // GMFBridge
        /// <summary>
        /// Bridge sink in the preview graph; BridgeGraphs pairs it with captureSourceFilter to pass
        /// frames between the two graphs.
        /// </summary>
        private IBaseFilter captureSyncFilter = null;           // GMFBridge 에서 맞춤
        /// <summary>
        /// Bridge source in the capture graph; it is created in startCapture and freed by
        /// ReleaseCaptureMembers.
        /// </summary>
        private IBaseFilter captureSourceFilter = null;         // GMFBridge 에서 맞춤

        /// Misc
        private DsROTEntry previewRotEntry = null;              // preview 용 필터그래프 ROT Entry
        /// <summary>
        /// Each ROT entry registers its graph in the running object table while it exists and is
        /// disposed by the matching release method.
        /// </summary>
        private DsROTEntry captureRotEntry = null;              // 녹화 용 필터그래프 ROT Entry
        /// 내부 상태
        public bool isRecording = false;                        // 녹화 중 여부
        /// <summary>
        /// Set only after the preview graph has started running; startCapture refuses to run while
        /// it is false.
        /// </summary>
        public bool isPreviewing = false;                       // preview 갱신 여부
        /// <summary>
        /// Once SetResultion sets this flag, no method in this class clears it.
        /// </summary>
        public bool isSetResultion = false;                     // 사용자 지정 해상도 여부

        /// VMR9 렌더러용 변수
        IBaseFilter smartTee = null;
        IBaseFilter vmr9 = null;
        IVMRWindowlessControl9 windowlessCtrl = null;
        IVMRFilterConfig9 vmrConfig = null;

        /// EVR 렌더러용 변수
        IBaseFilter evr = null;
        /// <summary>
        /// The EVR fields are released in ReleasePreviewMembers but are not assigned in this class.
        /// </summary>
        IEVRFilterConfig evrConfig = null;
        IVideoWindow videoWindow = null;

        //////////////////////////////////////////////
        // 생성자
        //////////////////////////////////////////////
        public PreviewCapture_ffmpeg()
        {
            ((log4net.Repository.Hierarchy.Logger)log.Logger).Level = GlobalValue.Logging.LOG_LEVEL;
            // Must run before anything touches the queue, the token source or product_list, since
            // all three start out null.
            InitializeCation();
        }

        private void InitializeCation()
        {
            previewBitmapQueue = new System.Collections.Concurrent.ConcurrentQueue<Bitmap>();
            cts = new CancellationTokenSource();
            product_list = new ArrayList();
        }

        /// <summary>
        /// Builds one overlay line per row, keyed on the 상품코드 column: an empty code gives a barcode
        /// line, the 시리얼번호 code gives a serial line, and any other code gives "code-name (qty개)".
        /// For example, code A1, name Box and 포장 2 give "A1-Box (2개)". Because startCapture clears
        /// the list, call this after startCapture.
        /// </summary>
        public void DisplayProductList(DataTable dt)
        {
            product_list.Clear();
            foreach (DataRow row in dt.Rows)
            {
                if (row["상품코드"].ToString() == "")
                {
                    product_list.Add(string.Format("#{0} : {1} ({2}개)", "상품바코드",
                   row["상품명"].ToString(), row["포장"].ToString()));
                }
                else if (row["상품코드"].ToString() != "시리얼번호")
                {
                    product_list.Add(string.Format("{0}-{1} ({2}개)", row["상품코드"].ToString(),
                        row["상품명"].ToString(), row["포장"].ToString()));
                }
                else
                {
                    product_list.Add(string.Format("*시리얼번호 : {0}", row["상품명"].ToString()));
                }
            }
        }

        /// <summary>
        /// Uses the same three row cases as DisplayProductList, but shows the 반품 count over the
        /// total of 반품 and 수량. For example, 반품 1 and 수량 3 give "A1-Box (1/4개)".
        /// </summary>
        public void UnpackDisplayProductList(DataTable dt)
        {
            product_list.Clear();
            foreach (DataRow row in dt.Rows)
            {
                // Each column goes through Convert.ToInt16, so a value outside the Int16 range or
                // one that cannot be converted throws, and this method does not catch it.
                int all = Convert.ToInt16(row["반품"]) + Convert.ToInt16(row["수량"]);
                if (row["상품코드"].ToString() == "")
                {
                    product_list.Add(string.Format("#{0} : {1} ({2}/{3}개)", "상품바코드",
                   row["상품명"].ToString(), row["반품"].ToString(), all));
                }
                else if (row["상품코드"].ToString() != "시리얼번호")
                {
                    product_list.Add(string.Format("{0}-{1} ({2}/{3}개)", row["상품코드"].ToString(),
                        row["상품명"].ToString(), row["반품"].ToString(), all));
                }
                else
                {
                    product_list.Add(string.Format("*시리얼번호 : {0}", row["상품명"].ToString()));
                }
            }
        }
        /// <summary>
        /// Graph 를 실행 한다
        /// </summary>
        public void startPreview(Control winPanel)
        {
            // Sets up and runs the preview graph: camera capture pin to Smart Tee, Smart Tee
            // preview branch to VMR9 in winPanel, and Smart Tee capture branch to the bridge sink.
            log.Debug("Preview 시작");
            // Frees any earlier preview graph first; the selected device filter is kept because it
            // lives in ReleaseOtherMembers.
            ReleasePreviewMembers();
            // This local hides the captureGraphBuilder field, which holds the recording graph;
            // here it only helps the preview graph find pins and is released in finally.
            ICaptureGraphBuilder2 captureGraphBuilder = null;
            try
            {
                previewGraphBuilder = (IGraphBuilder)new FilterGraph();
                captureGraphBuilder = (ICaptureGraphBuilder2)new CaptureGraphBuilder2();
                captureGraphBuilder.SetFiltergraph(previewGraphBuilder);
                // Registers the graph in the running object table so that graph-inspection tools
                // can attach to it.
                previewRotEntry = new DsROTEntry(previewGraphBuilder);

                // videoDeviceFilter must already be set by setVideoDeviceFilter; if it is null,
                // the steps below fail and the catch releases everything.
                previewGraphBuilder.AddFilter(videoDeviceFilter, "WebCam Source");

                // The capture pin's format must be set while the pin is still unconnected; this
                // call also picks font_size for the overlay.
                SetupCaptureGraph();

                GMFBridge = (IGMFBridgeController)new GMFBridgeController();
                // Declares a single stream on the bridge, and the sink inserted next gets one
                // input pin for it.
                GMFBridge.AddStream(true, eFormatType.MuxInputs, true); // audio X, cc X, video O
                GMFBridge.InsertSinkFilter(previewGraphBuilder, out captureSyncFilter);

                smartTee = (IBaseFilter)new SmartTee();
                previewGraphBuilder.AddFilter(smartTee, "Smart Tee");
                /////////////////////////////////
                // VMR9 렌더러 설정
                /////////////////////////////////
                vmr9 = (IBaseFilter)new VideoMixingRenderer9();
                previewGraphBuilder.AddFilter(vmr9, "VMR9");

                // Windowless Mode 설정
                vmrConfig = (IVMRFilterConfig9)vmr9;
                // VMR9 accepts its rendering mode only before its pins connect, so the mode is set
                // before the Connect calls below.
                vmrConfig.SetRenderingMode(VMR9Mode.Windowless);
                windowlessCtrl = (IVMRWindowlessControl9)vmr9;
                // LetterBox keeps the source aspect ratio inside the panel and pads with borders.
                windowlessCtrl.SetAspectRatioMode(VMR9AspectRatioMode.LetterBox);
                windowlessCtrl.SetVideoClippingWindow(winPanel.Handle);
                // The video rectangle is taken from winPanel's client area at this moment.
                windowlessCtrl.SetVideoPosition(null, DsRect.FromRectangle(winPanel.ClientRectangle));

                IPin pinPCapture = DsFindPin.ByCategory(videoDeviceFilter, PinCategory.Capture, 0);
                IPin pinSmartTeePinInput = DsFindPin.ByDirection(smartTee, PinDirection.Input, 0);
                // The Smart Tee lists its capture output before its preview output, which is why
                // index 0 goes to the bridge and index 1 goes to the renderer.
                IPin pinSmartTeeCapture = DsFindPin.ByDirection(smartTee, PinDirection.Output, 0);
                IPin pinSmartTeePreview = DsFindPin.ByDirection(smartTee, PinDirection.Output, 1);
                IPin pinVmrPinInput = DsFindPin.ByDirection(vmr9, PinDirection.Input, 0);

                // IGraphBuilder.Connect may insert converter or decoder filters when the pins
                // cannot connect directly, for example after an MJPG camera output.
                previewGraphBuilder.Connect(pinPCapture, pinSmartTeePinInput);
                previewGraphBuilder.Connect(pinSmartTeePreview, pinVmrPinInput);

                IPin pinGmfSyncInput = DsFindPin.ByDirection(captureSyncFilter, PinDirection.Input, 0);
                previewGraphBuilder.Connect(pinSmartTeeCapture, pinGmfSyncInput);

                // FindPin returns an HRESULT, so any non-negative value means the pin was found
                // and capturePinOut was set.
                if (captureGraphBuilder.FindPin(videoDeviceFilter, PinDirection.Output, PinCategory.Capture, MediaType.Video, false, 0, out capturePinOut) >= 0)
                {
                    // The capture pin also feeds the preview through the Smart Tee, so its stream
                    // is left running. The bridge sink discards frames until the graphs are bridged.
                    ((IAMStreamControl)capturePinOut).StartAt(null, 0);
                }

                ((IMediaControl)previewGraphBuilder).Run();
                // Reached only after Run returns; an exception before this point leaves the flag
                // unchanged.
                isPreviewing = true;
            }
            catch
            {
                // The exception is not rethrown; partly built objects are released, and the caller
                // learns of failure only through isPreviewing.
                ReleasePreviewMembers();
            }
            finally
            {
                if (captureGraphBuilder != null)
                {
                    Marshal.ReleaseComObject(captureGraphBuilder);
                }
            }
        }

        /// <summary>
        /// Graph 를 종료 한다
        /// </summary>
        public void stopPreview()
        {
            // The bridge and capture graph are torn down before the preview graph stops.
            stopCapture();

            var mc = previewGraphBuilder as IMediaControl;
            if (mc != null)
            {
                mc.Stop();
            }

            // Release order is capture graph, then preview graph and bridge, then device filters,
            // so a later startPreview needs setVideoDeviceFilter to be called again.
            ReleaseCaptureMembers();
            ReleasePreviewMembers();
            ReleaseOtherMembers();

            isPreviewing = false;
        }

        /// <summary>
        /// 녹화를 시작 한다
        /// </summary>
        /// <param name="trackingNumber">송장 번호</param>
        /// <param name="fileName">결과 파일 명</param>
        public void startCapture(string trackingNumber, string fileName)
        {
            // Builds a new capture graph from the bridge source into a sample grabber, starts
            // ffmpeg, and then bridges the two graphs so frames begin to arrive in BufferCB.
            log.Debug(string.Format("Tracking Number :{0}, File Name :{1}", trackingNumber, fileName));
            if (!isPreviewing)
            {
                log.Debug("Preview 상태가 아니므로 Capture 를 실행할 수 없습니다.");
                return;
            }
            // Empties tracking_number and product_list, so overlay text has to be supplied after
            // this call.
            ClearDisplayedText();
            tracking_number = trackingNumber;

            IBaseFilter baseMuxFilter = null;
            IFileSinkFilter fileFilter = null;
            ICaptureGraphBuilder2 captureGraphBuilder = null;
            ISampleGrabber sampGrabber = null;
            IBaseFilter baseGrabFlter = null;
            // Drops a capture graph left over from an earlier recording; the bridge and its sink
            // stay in use.
            ReleaseCaptureMembers();

            try
            {
                this.captureGraphBuilder = (IGraphBuilder)new FilterGraph();
                this.captureRotEntry = new DsROTEntry(this.captureGraphBuilder);

                // Creates the bridge source that matches captureSyncFilter inside the new graph;
                // BridgeGraphs needs this pair later.
                GMFBridge.InsertSourceFilter(captureSyncFilter, this.captureGraphBuilder, out captureSourceFilter);

                captureGraphBuilder = (ICaptureGraphBuilder2)new CaptureGraphBuilder2();
                captureGraphBuilder.SetFiltergraph(this.captureGraphBuilder);
                IPin pinGMFSourceOutput = DsFindPin.ByDirection(captureSourceFilter, PinDirection.Output, 0);

                // GrabberCB 를 붙일 필터
                sampGrabber = new SampleGrabber() as ISampleGrabber;
                // The same COM object seen as a filter, so it can be added to the graph and its
                // pins can be found.
                baseGrabFlter = sampGrabber as IBaseFilter;

                // Limits the grabber to RGB24 video, so Connect inserts a colour converter when
                // the bridge carries another subtype; BufferCB depends on 3 bytes per pixel.
                ConfigureSampleGrabber(sampGrabber);

                this.captureGraphBuilder.AddFilter(baseGrabFlter, "Grabber");
                IPin pinGrabberInput = DsFindPin.ByDirection(baseGrabFlter, PinDirection.Input, 0);
                IPin pinGrabberOutput = DsFindPin.ByDirection(baseGrabFlter, PinDirection.Output, 0);

                this.captureGraphBuilder.Connect(pinGMFSourceOutput, pinGrabberInput);

                // Must follow Connect, because GetConnectedMediaType only reports a format once
                // the grabber's input pin is connected.
                SaveSizeInfo(sampGrabber);
                // ffmpeg is started before the graph runs, so ffmpegInput exists by the time the
                // first BufferCB call arrives.
                StartFFmpeg(fileName);

                // A null start time means "start now"; the capture pin keeps running.
                DsLong rtCaptureStart = null;
                ((IAMStreamControl)capturePinOut).StartAt(rtCaptureStart, 0);
                ((IMediaControl)this.captureGraphBuilder).Run();
                // Frames start crossing from the preview graph only once the two graphs are
                // bridged, after the capture graph is running.
                GMFBridge.BridgeGraphs(captureSyncFilter, captureSourceFilter);
                isRecording = true;
            }
            catch
            {
                // The exception is not rethrown and isRecording stays false, so stopCapture will
                // skip its teardown.
                ReleaseCaptureMembers();
            }
            finally
            {
                // Only local references are released here; the capture graph keeps its own
                // reference to the grabber filter.
                if (sampGrabber != null)
                {
                    Marshal.ReleaseComObject(sampGrabber);
                }
                if (baseGrabFlter != null)
                {
                    Marshal.ReleaseComObject(baseGrabFlter);
                }
                if (captureGraphBuilder != null)
                {
                    Marshal.ReleaseComObject(captureGraphBuilder);
                }
                if (baseMuxFilter != null)
                {
                    Marshal.ReleaseComObject(baseMuxFilter);
                }
                if (fileFilter != null)
                {
                    Marshal.ReleaseComObject(fileFilter);
                }
            }
        }

        /// <summary>
        /// 녹화를 중지 한다
        /// </summary>
        public void stopCapture()
        {
            // Unbridges the graphs, stops the capture graph, and ends the ffmpeg input so the
            // encoder can finish writing the file.
            if (isRecording)
            {
                // Passing nulls detaches the bridge, so no further frames reach the grabber once
                // the capture graph stops.
                GMFBridge.BridgeGraphs(null, null);
                ((IMediaControl)captureGraphBuilder).Stop();
                // Leaves the capture stream running, the same state startPreview leaves it in,
                // so the preview keeps receiving frames.
                ((IAMStreamControl)capturePinOut).StartAt(null, 0);
                isRecording = false;
                // Also ends the StartBitmapFrameProcessor loop, which shares this token.
                cts.Cancel();
                Thread.Sleep(500);
                try
                {
                    // Closing the writer closes ffmpeg's standard input, which ffmpeg treats as
                    // the end of the raw stream, so WaitForExit returns once the output file is
                    // finished.
                    ffmpegInput?.Flush();
                    ffmpegInput?.Close();
                    ffmpegProcess?.WaitForExit();              
                }
                catch
                {

                }
            }
        }

        #region Release Functions : 외부에서 호출할 필요 없음

        /// <summary>
        /// Each field is released only when non-null and is then set to null, so a repeated call
        /// releases nothing twice.
        /// </summary>
        private void ReleasePreviewMembers()
        {
            if (this.previewRotEntry != null)
            {
                this.previewRotEntry.Dispose();
                this.previewRotEntry = null;
            }
            // The bridge controller spans both graphs, so stopPreview releases the capture members
            // before it gets here.
            if (this.GMFBridge != null)
            {
                Marshal.ReleaseComObject(this.GMFBridge);
                this.GMFBridge = null;
            }
            if (this.captureSyncFilter != null)
            {
                Marshal.ReleaseComObject(this.captureSyncFilter);
                this.captureSyncFilter = null;
            }
            if (this.previewGraphBuilder != null)
            {
                Marshal.ReleaseComObject(this.previewGraphBuilder);
                this.previewGraphBuilder = null;
            }
            if (this.capturePinOut != null)
            {
                Marshal.ReleaseComObject(this.capturePinOut);
                this.capturePinOut = null;
            }

            // Video Mixing Renderer 9
            if (this.vmr9 != null)
            {
                Marshal.ReleaseComObject(this.vmr9);
                this.vmr9 = null;
            }
            if (this.windowlessCtrl != null)
            {
                Marshal.ReleaseComObject(this.windowlessCtrl);
                this.windowlessCtrl = null;
            }
            if (this.vmrConfig != null)
            {
                Marshal.ReleaseComObject(this.vmrConfig);
                this.vmrConfig = null;
            }

            // Enhanced Video Renderer
            if (this.evr != null)
            {
                Marshal.ReleaseComObject(this.evr);
                this.evr = null;
            }
            if (this.evrConfig != null)
            {
                Marshal.ReleaseComObject(this.evrConfig);
                this.evrConfig = null;
            }
            if (this.videoWindow != null)
            {
                Marshal.ReleaseComObject(this.videoWindow);
                this.videoWindow = null;
            }
        }

        /// <summary>
        /// Leaves GMFBridge and captureSyncFilter alone, so the next startCapture can attach a new
        /// capture graph to the same running preview.
        /// </summary>
        private void ReleaseCaptureMembers()
        {
            if (this.captureRotEntry != null)
            {
                this.captureRotEntry.Dispose();
                this.captureRotEntry = null;
            }
            if (this.captureSourceFilter != null)
            {
                Marshal.ReleaseComObject(this.captureSourceFilter);
                this.captureSourceFilter = null;
            }
            if (this.captureGraphBuilder != null)
            {
                Marshal.ReleaseComObject(this.captureGraphBuilder);
                this.captureGraphBuilder = null;
            }
        }

        /// <summary>
        /// After this runs, setVideoDeviceFilter must be called again before startPreview.
        /// </summary>
        private void ReleaseOtherMembers()
        {
            if (this.videoDeviceFilter != null)
            {
                Marshal.ReleaseComObject(this.videoDeviceFilter);
                this.videoDeviceFilter = null;
            }
            if (this.audioDeviceFilter != null)
            {
                Marshal.ReleaseComObject(this.audioDeviceFilter);
                this.audioDeviceFilter = null;
            }
            if (this.videoCodecFilter != null)
            {
                Marshal.ReleaseComObject(this.videoCodecFilter);
                this.videoCodecFilter = null;
            }
        }

        /// <summary>
        /// Places the graph's video window inside winPanel with letterboxing. For example, an
        /// 800x450 panel (ratio 1.78) with 640x480 video (1.33) keeps the height 450 and gives
        /// width 640*450/480 = 600 and x = (800-600)/2 = 100.
        /// </summary>
        private void ConfigureVideo(Control winPanel)
        {
            if (winPanel.Handle != IntPtr.Zero)
            {
                IVideoWindow videoWin = (IVideoWindow)this.previewGraphBuilder;
                videoWin.put_WindowStyle(
                    WindowStyle.Child | WindowStyle.ClipChildren | WindowStyle.ClipSiblings
                );
                videoWin.put_Owner(winPanel.Handle);
                Rectangle vreta = winPanel.ClientRectangle;
                // The client rectangle starts at 0,0, so Right and Bottom are the panel's width
                // and height.
                double targetRatio = (double)vreta.Right / vreta.Bottom;
                double actualRatio = 0;

                if (isSetResultion)
                {
                    actualRatio = (double)m_width / m_height;
                }
                else
                {
                    actualRatio = (double)GlobalValue.Recording.WIDTH / GlobalValue.Recording.HEIGHT;
                }

                int x, y, width, height;
                if (targetRatio >= actualRatio)
                {
                    y = 0;
                    height = vreta.Bottom;
                    if (isSetResultion)
                    {
                        // The product and the division are done in int, so the result is already
                        // truncated before Convert.ToInt32.
                        width = Convert.ToInt32(m_width * vreta.Bottom / m_height);
                    }
                    else
                    {
                        width = Convert.ToInt32(GlobalValue.Recording.WIDTH * vreta.Bottom / GlobalValue.Recording.HEIGHT);
                    }
                    x = Convert.ToInt32((vreta.Right - width) / 2);
                }
                else
                {
                    x = 0;
                    width = vreta.Right;
                    if (isSetResultion)
                    {
                        height = Convert.ToInt32(m_height * vreta.Right / m_width);
                    }
                    else
                    {
                        height = Convert.ToInt32(GlobalValue.Recording.HEIGHT * vreta.Right /GlobalValue.Recording.WIDTH);
                    }
                    y = Convert.ToInt32((vreta.Bottom - height) / 2);
                }
                videoWin.SetWindowPosition(x, y, width, height);
            }
        }

        // 동영상 출력 화면의 크기 업데이트
        public void UpdateVideo(Control winPanel)
        {
            if (!this.isPreviewing) return;
            IVideoWindow videoWin = (IVideoWindow)this.previewGraphBuilder;
            Rectangle vreta = winPanel.ClientRectangle;
            // Returns when the panel has no height, because that height is the ratio's divisor.
            if (vreta.Bottom == 0) return; //Divide by zero
            double targetRatio = (double)vreta.Right / vreta.Bottom;
            double actualRatio = 0;
            if (isSetResultion)
            {
                actualRatio = (double)m_width / m_height;
            }
            else
            {
                actualRatio = (double)GlobalValue.Recording.WIDTH / GlobalValue.Recording.HEIGHT;
            }

            int x, y, width, height;
            if (targetRatio >= actualRatio)
            {
                x = 0;
                height = vreta.Bottom;
                if (isSetResultion)
                {
                    width = Convert.ToInt32(m_width * vreta.Bottom / m_height);
                }
                else
                {
                    width = Convert.ToInt32(GlobalValue.Recording.WIDTH * vreta.Bottom / GlobalValue.Recording.HEIGHT);
                }
                y = Convert.ToInt32((vreta.Right - width) / 2);
            }
            else
            {
                y = 0;
                width = vreta.Right;
                if (isSetResultion)
                {
                    height = Convert.ToInt32(m_height * vreta.Right / m_width);
                }
                else
                {
                    height = Convert.ToInt32(GlobalValue.Recording.HEIGHT * vreta.Right / GlobalValue.Recording.WIDTH);
                }
                x = Convert.ToInt32((vreta.Bottom - height) / 2);
            }
            videoWin.SetWindowPosition(y, x, width, height);
        }

        // ISampleGrabberCB 개체용 SampleCB 인터페이스
        // 이 샘플에서는 사용하지 않음..
        int ISampleGrabberCB.SampleCB(double SampleTime, IMediaSample pSample)
        {
            Marshal.ReleaseComObject(pSample);
            return 0;
        }

        // ISampleGrabberCB 개체용 BufferCB 인터페이스
        // 프레임에 시간과 상품 목록을 그린 후 ffmpeg 입력으로 보낸다.
        int ISampleGrabberCB.BufferCB(double SampleTime, IntPtr pBuffer, int BufferLen)
        {
            try
            {
                // pBuffer is valid only during the callback, so its bytes are copied into a
                // managed array first.
                byte[] image = new byte[BufferLen];
                Marshal.Copy(pBuffer, image, 0, BufferLen);

                // Format24bppRgb stores bytes in blue-green-red order, which matches ffmpeg's
                // -pix_fmt bgr24 input.
                Bitmap bitmap = new Bitmap(m_videoWidth, m_videoHeight, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
                BitmapData bitmapData = bitmap.LockBits(
                    new Rectangle(0, 0, m_videoWidth, m_videoHeight),
                    ImageLockMode.WriteOnly, PixelFormat.Format24bppRgb);
                int stride = bitmapData.Stride;
                IntPtr scan0 = bitmapData.Scan0;

                // 상하를 반전 한다.
                for (int y = 0; y < m_videoHeight; y++)
                {
                    // RGB24 frames from DirectShow are stored bottom-up, so output row y comes
                    // from source row height-1-y. For example, with height 480, row 0 copies from
                    // byte offset 479*width*3. Source rows are taken as exactly width*3 bytes
                    // apart.
                    int src = (m_videoHeight - 1 - y) * m_videoWidth * 3;      // 원본의 y 값을 반전 해서 src 값을 구한다.
                    // The destination offset uses the bitmap's own Stride, because GDI+ pads each
                    // row to a multiple of 4 bytes.
                    Marshal.Copy(image, src, scan0 + y * stride, m_videoWidth * 3);
                }

                // 메모리 해제
                bitmap.UnlockBits(bitmapData);

                using (Graphics g = Graphics.FromImage(bitmap))
                {
                    string datetime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff");
                    g.DrawString(datetime, new Font("Arial", font_size), Brushes.Red, new PointF(10f, 10f));

                    if (product_list != null)
                    {
                        // Product lines start below the timestamp at five times the font size and
                        // move down by 1.7 times per line; with font 13 that is y = 65, then 87,
                        // 109 and so on.
                        int y = Convert.ToInt32(font_size * 5);

                        for (int i = 0; i < product_list.Count; i++)
                        {
                            g.DrawString(product_list[i].ToString(), new Font("맑은 고딕", font_size), Brushes.Red, new PointF(10f, y));
                            y += Convert.ToInt32(font_size * 1.7);
                        }
                    }
                }

                // Reads the stamped pixels back into one block whose size, width*height*3, is the
                // frame size ffmpeg expects from its -s setting.
                BitmapData bmpData = bitmap.LockBits(new Rectangle(0, 0, bitmap.Width, bitmap.Height),
                                               ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
                byte[] frameBuffer = new byte[m_videoWidth * m_videoHeight * 3];
                Marshal.Copy(bmpData.Scan0, frameBuffer, 0, image.Length);
                bitmap.UnlockBits(bmpData);
                bitmap.Dispose();

                lock (lockObj)
                {
                    ffmpegInput.Write(frameBuffer);
                }               
            }
            catch (Exception ex)
            {
                // A failed frame is only logged and dropped; returning 0 keeps the graph
                // delivering frames.
                log.Error(ex.Message);
            }
            return 0;
        }

        /// <summary>
        /// Runs a background loop that shows queued bitmaps in the picture box: each frame is
        /// cloned on the UI thread through Invoke, the previous image is disposed, and the dequeued
        /// frame is disposed afterwards; it sleeps 1 ms when the queue is empty and stops when the
        /// token is cancelled.
        /// </summary>
        private void StartBitmapFrameProcessor()
        {
            Task.Run(() =>
            {
                while (!cts.Token.IsCancellationRequested)
                {
                    if (previewBitmapQueue.TryDequeue(out Bitmap frame))
                    {
                        try
                        {
                            previewPiturebox.Invoke((Action)(() =>
                            {
                                previewPiturebox.Image?.Dispose();
                                previewPiturebox.Image = (Bitmap)frame.Clone();
                            }));
                        }
                        catch
                        {
                            log.Error("previewPiturebox 영상 처리 에러");
                        }
                        finally
                        {
                            frame.Dispose();
                        }
                    }
                    else
                    {
                        Thread.Sleep(1); // CPU 부하 방지
                    }
                }
            }, cts.Token);
        }

        /// <summary>
        /// Draws text as a path with an outline pen and then fills the same path, so the fill
        /// covers the inner half of the pen stroke. The em size is converted from points to pixels
        /// as DpiY*size/72; for example, 12 points at 96 DPI gives 16 pixels.
        /// </summary>
        private void DrawOutlinedText(Graphics g, string text, Font font, Point position, Color textColor, Color outlineColor, int thickness)
        {
            using (GraphicsPath path = new GraphicsPath())
            {
                // 텍스트를 GraphicsPath에 추가
                path.AddString(
                    text,
                    font.FontFamily,
                    (int)font.Style,
                    g.DpiY * font.Size / 72,
                    position,
                    StringFormat.GenericDefault);

                // 외곽선 그리기
                using (Pen outlinePen = new Pen(outlineColor, thickness) { LineJoin = LineJoin.Round })
                {
                    // Anti-aliasing is switched on for the Graphics object passed in and stays on
                    // after this method returns.
                    g.SmoothingMode = SmoothingMode.AntiAlias;
                    g.DrawPath(outlinePen, path);

                    // 내부 색상으로 텍스트 채우기
                    using (Brush brush = new SolidBrush(textColor))
                    {
                        g.FillPath(brush, path);
                    }
                }
            }
        }
        #endregion

        #region DirectShow Video/Audio Device 제어 함수

        /// <summary>
        /// Returns friendly names in enumeration order; these names are the keys that
        /// setVideoDeviceFilter and getResolution match against.
        /// </summary>
        public ArrayList getVideoDevices()
        {
            ArrayList list = new ArrayList();
            foreach (DsDevice dev in DsDevice.GetDevicesOfCat(FilterCategory.VideoInputDevice))
            {
                list.Add(dev.Name);
            }
            return list;
        }

        /// <summary>
        /// Releases the current filter first; returns false and leaves the field null when no
        /// device has the given name.
        /// </summary>
        public bool setVideoDeviceFilter(string cameraDevice)
        {
            if (this.videoDeviceFilter != null)
            {
                Marshal.ReleaseComObject(this.videoDeviceFilter);
                this.videoDeviceFilter = null;
            }
            return CreateFilter(FilterCategory.VideoInputDevice, cameraDevice, out videoDeviceFilter);
        }

        public ArrayList getVideoCodecs()
        {
            ArrayList list = new ArrayList();
            foreach (DsDevice dev in DsDevice.GetDevicesOfCat(FilterCategory.VideoCompressorCategory))
            {
                list.Add(dev.Name);
            }
            return list;
        }

        public bool setVideoCodecFilter(string videoCodec)
        {
            if (this.videoCodecFilter != null)
            {
                Marshal.ReleaseComObject(this.videoCodecFilter);
                this.videoCodecFilter = null;
            }
            return CreateFilter(FilterCategory.VideoCompressorCategory, videoCodec, out videoCodecFilter);
        }

        public ArrayList getAudioDevices()
        {
            ArrayList list = new ArrayList();
            foreach (DsDevice dev in DsDevice.GetDevicesOfCat(FilterCategory.AudioInputDevice))
            {
                list.Add(dev.Name);
            }
            return list;
        }

        public bool setAudioDeviceFilter(string audioDevice)
        {
            if (this.audioDeviceFilter != null)
            {
                Marshal.ReleaseComObject(this.audioDeviceFilter);
                this.audioDeviceFilter = null;
            }
            return CreateFilter(FilterCategory.AudioInputDevice, audioDevice, out audioDeviceFilter);
        }

        /// <summary>
        /// Lists every format that the named camera's capture pin offers, as "subtype : W X H [fps
        /// FPS]"; it returns an empty list when the camera is not found or any step throws.
        /// </summary>
        public ArrayList getResolution(string camera_name)
        {
            DsDevice dev = null;
            bool cameraCheck = false;

            foreach (DsDevice d in DsDevice.GetDevicesOfCat(FilterCategory.VideoInputDevice))
            {
                log.Debug(string.Format("카메라 : {0}", d.Name));
                // Names are compared exactly, and when several devices share a name the last one
                // wins.
                if (d.Name == camera_name)
                {
                    dev = d;
                    cameraCheck = true;
                }
            }

            if (!cameraCheck)
            {
                return new ArrayList();
            }

            try
            {
                IBaseFilter capFilter = null;
                // A throwaway graph is used only to instantiate the device so its capture pin can
                // be queried.
                IFilterGraph2 mapFilter = new FilterGraph() as IFilterGraph2;
                mapFilter.AddSourceFilterForMoniker(dev.Mon, null, dev.Name, out capFilter);

                IPin pin = DsFindPin.ByCategory(capFilter, PinCategory.Capture, 0);
                ArrayList list = new ArrayList();

                VideoInfoHeader v = new VideoInfoHeader();

                // Get media type, cycle through and get results.
                pin.EnumMediaTypes(out IEnumMediaTypes mediaTypeEnum);
                AMMediaType[] pinTypes = new AMMediaType[1];
                IntPtr fetched = IntPtr.Zero;

                // Next fetches one media type per call; since fetched is passed as a null pointer,
                // the loop relies on Next leaving the slot null once the list is exhausted.
                mediaTypeEnum.Next(1, pinTypes, fetched);
                while (pinTypes[0] != null)
                {
                    Marshal.PtrToStructure(pinTypes[0].formatPtr, v);
                    // Entries with an empty bitmap header or zero bit depth are skipped.
                    if (v.BmiHeader.Size != 0 && v.BmiHeader.BitCount != 0)
                    {
                        // AvgTimePerFrame is in 100-nanosecond units, so 10,000,000 divided by it
                        // gives frames per second; for example, 333333 gives 30. A zero value
                        // throws DivideByZeroException, and the catch then returns an empty list.
                        list.Add(string.Format("{0} : {1} X {2} [{3} FPS]",
                            GetFriendlySubtypeName(pinTypes[0].subType), v.BmiHeader.Width, v.BmiHeader.Height, (long)(10000000 / v.AvgTimePerFrame)));

                        log.Debug(string.Format("{0} : {1} X {2} [{3} FPS] {4}",
                            GetFriendlySubtypeName(pinTypes[0].subType), v.BmiHeader.Width, v.BmiHeader.Height, (long)(10000000 / v.AvgTimePerFrame),v.AvgTimePerFrame));
                    }

                    mediaTypeEnum.Next(1, pinTypes, fetched);
                }
                return list;
            }
            catch (Exception ex)
            {
                log.Debug(string.Format("Exception : {0}", ex.Message));
                return new ArrayList();
            }
        }

        /// <summary>
        /// The stored values take effect the next time startPreview runs, because SetupCaptureGraph
        /// and StartFFmpeg read them from there.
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
        /// Reads the first four bytes of the subtype GUID as characters; for FOURCC-based subtypes
        /// these bytes hold the four-character code, while other subtypes produce characters with
        /// no meaning.
        /// </summary>
        private string GetFriendlySubtypeName(Guid subType)
        {
            byte[] b = subType.ToByteArray();
            return string.Format("{0}{1}{2}{3}", (char)b[0], (char)b[1], (char)b[2], (char)b[3]);
        }

        /// <summary>
        /// Binds the first device in the category whose friendly name compares equal, requesting
        /// the IBaseFilter interface; with no match it returns false and a null filter.
        /// </summary>
        private bool CreateFilter(Guid category, string friendlyname, out IBaseFilter baseFilter)
        {
            bool success = false;
            object source = null;
            baseFilter = null;
            Guid iid = typeof(IBaseFilter).GUID;
            foreach (DsDevice device in DsDevice.GetDevicesOfCat(category))
            {
                if (device.Name.CompareTo(friendlyname) == 0)
                {
                    success = true;
                    device.Mon.BindToObject(null, null, ref iid, out source);
                    break;
                }
            }
            baseFilter = (IBaseFilter)source;
            return success;
        }

        #endregion
        #region 기타 제어 함수        
        /// <summary>
        /// Called at the start of startCapture, so text from the previous recording does not carry
        /// over.
        /// </summary>
        private void ClearDisplayedText()
        {
            tracking_number = "";
            product_list.Clear();
        }
        #endregion

        #region DirectShow Core 내부 함수 : 외부에서 호출할 필요 없음

        /// <summary>
        /// Setting only the major type, subtype and format type lets the grabber accept any RGB24
        /// size. Buffering and one-shot mode are off, so every frame goes to BufferCB and the
        /// grabber keeps no copy.
        /// </summary>
        private void ConfigureSampleGrabber(ISampleGrabber sampGrabber)
        {
            AMMediaType mt = new AMMediaType();
            mt.majorType = MediaType.Video;
            mt.subType = MediaSubType.RGB24;
            mt.formatType = FormatType.VideoInfo;
            DsError.ThrowExceptionForHR(sampGrabber.SetMediaType(mt));
            DsUtils.FreeAMMediaType(mt);
            mt = null;

            sampGrabber.SetBufferSamples(false);
            sampGrabber.SetOneShot(false);
            DsError.ThrowExceptionForHR(sampGrabber.SetCallback(this, 1));      // ISampleGrabberCB.BufferCB 사용
        }

        /// <summary>
        /// Reads the connected format and throws NotSupportedException unless it is a
        /// VIDEOINFOHEADER block; the size it records drives both BufferCB and ffmpeg's -s
        /// argument.
        /// </summary>
        private void SaveSizeInfo(ISampleGrabber sampGrabber)
        {
            // Get the media type from the SampleGrabber
            AMMediaType mediaType = new AMMediaType();
            DsError.ThrowExceptionForHR(sampGrabber.GetConnectedMediaType(mediaType));
            if ((mediaType.formatType != FormatType.VideoInfo) || (mediaType.formatPtr == IntPtr.Zero))
            {
                throw new NotSupportedException("Unknown Grabber Media Format");
            }

            // Grab the size info
            VideoInfoHeader videoInfoHeader = (VideoInfoHeader)Marshal.PtrToStructure(mediaType.formatPtr, typeof(VideoInfoHeader));
            m_videoWidth = videoInfoHeader.BmiHeader.Width;
            m_videoHeight = videoInfoHeader.BmiHeader.Height;
            // BitCount/8 is bytes per pixel, so RGB24 at 1280 wide gives 1280*3 = 3840.
            m_stride = m_videoWidth * (videoInfoHeader.BmiHeader.BitCount / 8);

            m_resizedVideoHeight = (int)(m_resizedVideoWidth * ((float)m_videoHeight / (float)m_videoWidth));
            log.Debug(string.Format("Resized Window : {0} x {1}", m_resizedVideoWidth, m_resizedVideoHeight));
            DsUtils.FreeAMMediaType(mediaType);
            mediaType = null;
        }

        /// <summary>
        /// With no device selected, the filter is null, both interface casts give null, and
        /// DisplayPropertyPage returns without showing anything.
        /// </summary>
        public void ShowCameraOption()
        {
            this.DisplayPropertyPage(this.videoDeviceFilter);
        }

        public void ShowCodecOption()
        {
            this.DisplayPropertyPage(this.videoCodecFilter);
        }

        public void ShowAudioOption()
        {
            this.DisplayPropertyPage(this.audioDeviceFilter);
        }

        /// <summary>
        /// Collects the property-page CLSIDs of the filter and of its first output pin and shows
        /// them together in one modal frame.
        /// </summary>
        private void DisplayPropertyPage(IBaseFilter dev)
        {
            ISpecifyPropertyPages pPropPages = dev as ISpecifyPropertyPages;
            FilterInfo filterInfo;
            DsCAUUID caGUID;
            // Filters without property pages may still offer a VfW configuration dialog, which is
            // shown in their place.
            if (pPropPages == null)
            {
                IAMVfwCompressDialogs compressDialog = dev as IAMVfwCompressDialogs;
                if (compressDialog != null)
                {
                    DsError.ThrowExceptionForHR(compressDialog.ShowDialog(VfwCompressDialogs.Config, IntPtr.Zero));
                }
                return;
            }
            DsError.ThrowExceptionForHR(dev.QueryFilterInfo(out filterInfo));
            DsError.ThrowExceptionForHR(pPropPages.GetPages(out caGUID));

            // Get the output pin's property pages, too
            ISpecifyPropertyPages pPropPagesOut = DsFindPin.ByDirection(dev, PinDirection.Output, 0) as ISpecifyPropertyPages;
            if (pPropPagesOut != null)
            {
                DsCAUUID caGUID2;
                DsError.ThrowExceptionForHR(pPropPagesOut.GetPages(out caGUID2));

                // Don't add it twice if they return the same clsid
                if (caGUID2.cElems > 0)
                {
                    // The two CLSID arrays are concatenated byte by byte into one new block; for
                    // example, 2 filter pages and 1 pin page need 3*16 = 48 bytes. The only test
                    // made is that the pin reports at least one page.
                    int sz = Marshal.SizeOf(typeof(Guid));
                    IntPtr p = Marshal.AllocCoTaskMem((caGUID.cElems + caGUID2.cElems) * sz);

                    // Copy the first set into the new area
                    for (int x = 0; x < (caGUID.cElems * sz); x++)
                    {
                        Marshal.WriteByte(p, x, Marshal.ReadByte(caGUID.pElems, x));
                    }

                    // Copy the second set into the new area
                    for (int x = 0; x < (caGUID2.cElems * sz); x++)
                    {
                        Marshal.WriteByte(p, x + (caGUID.cElems * sz), Marshal.ReadByte(caGUID2.pElems, x));
                    }

                    // Get rid of the old memory
                    Marshal.FreeCoTaskMem(caGUID.pElems);
                    Marshal.FreeCoTaskMem(caGUID2.pElems);

                    // Store the new memory and length
                    caGUID.pElems = p;
                    caGUID.cElems = caGUID.cElems + caGUID2.cElems;
                }
            }
            object filterObj = dev;

            // The frame is modal and owned by this form's window, and it is titled with the
            // filter's name.
            DsError.ThrowExceptionForHR(OleCreatePropertyFrame(this.Handle, 0, 0, filterInfo.achName, 1, ref filterObj, caGUID.cElems, caGUID.pElems, 0, 0, IntPtr.Zero));

            Marshal.FreeCoTaskMem(caGUID.pElems);
            Marshal.ReleaseComObject(pPropPages);
            // QueryFilterInfo returns a reference to the filter's graph when it has one, and that
            // reference is released here.
            if (filterInfo.pGraph != null)
            {
                Marshal.ReleaseComObject(filterInfo.pGraph);
            }
        }

        /// <summary>
        /// Forces 640x480 on the camera's preview pin while keeping its subtype and frame time;
        /// success is logged only when SetFormat returns 0.
        /// </summary>
        private void SetupPreviewGraph()
        {
            IPin pinPCapture = DsFindPin.ByCategory(videoDeviceFilter, PinCategory.Preview, 0);
            AMMediaType mediaType;
            VideoInfoHeader videoInfoHeader = new VideoInfoHeader();
            IAMStreamConfig streamConfig = pinPCapture as IAMStreamConfig;
            streamConfig.GetFormat(out mediaType);
            Marshal.PtrToStructure(mediaType.formatPtr, videoInfoHeader);

            log.Debug(string.Format("Preview 설정전 {0} : {1} X {2} [{3} FPS] {4}", GetFriendlySubtypeName(mediaType.subType),
                        videoInfoHeader.BmiHeader.Width, videoInfoHeader.BmiHeader.Height, (long)(10000000 / videoInfoHeader.AvgTimePerFrame), videoInfoHeader.AvgTimePerFrame));

            videoInfoHeader.BmiHeader.Width = 640;
            videoInfoHeader.BmiHeader.Height = 480;

            log.Debug(string.Format("Preview 설정후 {0} : {1} X {2} [{3} FPS] {4}", GetFriendlySubtypeName(mediaType.subType),
                        videoInfoHeader.BmiHeader.Width, videoInfoHeader.BmiHeader.Height, (long)(10000000 / videoInfoHeader.AvgTimePerFrame), videoInfoHeader.AvgTimePerFrame));
            Marshal.StructureToPtr(videoInfoHeader, mediaType.formatPtr, false);
            if (streamConfig.SetFormat(mediaType) == 0)
            {
                log.Debug("해상도 변경 성공");
            }
        }

        /// <summary>
        /// Writes the chosen subtype, size and frame rate into the capture pin's current format,
        /// from SetResultion values or from GlobalValue.Recording, and picks the overlay font size
        /// from the width.
        /// </summary>
        private void SetupCaptureGraph()
        {
            IPin pinPCapture = DsFindPin.ByCategory(videoDeviceFilter, PinCategory.Capture, 0);
            AMMediaType mediaType;
            VideoInfoHeader videoInfoHeader = new VideoInfoHeader();
            IAMStreamConfig streamConfig = pinPCapture as IAMStreamConfig;
            streamConfig.GetFormat(out mediaType);
            Marshal.PtrToStructure(mediaType.formatPtr, videoInfoHeader);

            log.Debug(string.Format("설정전 {0} : {1} X {2} [{3} FPS] {4}", GetFriendlySubtypeName(mediaType.subType),
                        videoInfoHeader.BmiHeader.Width, videoInfoHeader.BmiHeader.Height, (long)(10000000 / videoInfoHeader.AvgTimePerFrame),videoInfoHeader.AvgTimePerFrame));

            if (isSetResultion)
            {
                // An unrecognised type string falls through to MJPG.
                switch (m_type)
                {
                    case "RGB24":
                        mediaType.subType = MediaSubType.RGB24;
                        break;

                    case "MJPG":
                        mediaType.subType = MediaSubType.MJPG;
                        break;

                    case "YUY2":
                        mediaType.subType = MediaSubType.YUY2;
                        break;

                    case "NV12":
                        mediaType.subType = MediaSubType.NV12;
                        break;

                    default:
                        mediaType.subType = MediaSubType.MJPG;
                        break;
                }
            }
            else
            {
                switch (GlobalValue.Recording.TYPE)
                {
                    case "RGB24":
                        mediaType.subType = MediaSubType.RGB24;
                        break;

                    case "MJPG":
                        mediaType.subType = MediaSubType.MJPG;
                        break;

                    case "YUY2":
                        mediaType.subType = MediaSubType.YUY2;
                        break;

                    case "NV12":
                        mediaType.subType = MediaSubType.NV12;
                        break;

                    default:
                        mediaType.subType = MediaSubType.MJPG;
                        break;
                }
            }

            if (isSetResultion)
            {
                videoInfoHeader.BmiHeader.Width = m_width;
                videoInfoHeader.BmiHeader.Height = m_height;
            }
            else
            {
                videoInfoHeader.BmiHeader.Width = GlobalValue.Recording.WIDTH;
                videoInfoHeader.BmiHeader.Height = GlobalValue.Recording.HEIGHT;
            }
            
            // 폰트 사이즈 설정
            if (isSetResultion)
            {
                // Width bands: below 800 gives 10, 800 to 1199 gives 13, 1200 to 1499 gives 16,
                // and 1500 or more gives 19; for example, 1280 gives 16.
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
                if (GlobalValue.Recording.WIDTH < 800)
                {
                    font_size = 10;
                }
                else if (GlobalValue.Recording.WIDTH >= 800 && GlobalValue.Recording.WIDTH < 1200)
                {
                    font_size = 13;
                }
                else if (GlobalValue.Recording.WIDTH >= 1200 && GlobalValue.Recording.WIDTH < 1500)
                {
                    font_size = 16;
                }
                else if (GlobalValue.Recording.WIDTH >= 1500)
                {
                    font_size = 19;
                }
            }            

            if (isSetResultion)
            {
                // Converts fps into 100-nanosecond units with integer division: 30 gives 333333. A
                // zero fps throws here, and startPreview's catch handles it.
                videoInfoHeader.AvgTimePerFrame = 10000000 / m_fps;
            }
            else
            {
                videoInfoHeader.AvgTimePerFrame = 10000000 / GlobalValue.Recording.FPS;
            }

            log.Debug(string.Format("설정후 {0} : {1} X {2} [{3} FPS] {4}", GetFriendlySubtypeName(mediaType.subType),
                        videoInfoHeader.BmiHeader.Width, videoInfoHeader.BmiHeader.Height, (long)(10000000 / videoInfoHeader.AvgTimePerFrame), videoInfoHeader.AvgTimePerFrame));

            // The edited header is copied back into the format block that GetFormat returned, and
            // SetFormat then applies that whole media type.
            Marshal.StructureToPtr(videoInfoHeader, mediaType.formatPtr, false);
            if (streamConfig.SetFormat(mediaType) == 0)
            {
                log.Debug("해상도 변경 성공");
            }
        }

        /// <summary>
        /// Launches ffmpeg to read raw bgr24 frames from standard input at the recorded size and
        /// frame rate and encode them to H.264 in fileName; -y overwrites an existing file. ffmpeg
        /// splits its input by frame size, for example 1280*720*3 = 2,764,800 bytes, so each write
        /// must be exactly one frame.
        /// </summary>
        private void StartFFmpeg(string fileName)
        {
            ProcessStartInfo psi = new ProcessStartInfo("ffmpeg")
            {
                // FFmpeg에 전달할 인자
                Arguments = $"-y -f rawvideo -pix_fmt bgr24 -s {m_videoWidth}x{m_videoHeight} -r {(isSetResultion ? m_fps : GlobalValue.Recording.FPS)} -i - -c:v libx264 -preset ultrafast -pix_fmt yuv420p \"{fileName}\"",
                // 외부 프로세스 설정
                UseShellExecute = false,
                RedirectStandardInput = true,
                CreateNoWindow = true
            };

            ffmpegProcess = Process.Start(psi);
            // Wraps the base stream rather than the text writer, so frame bytes pass through with
            // no text encoding.
            ffmpegInput = new BinaryWriter(ffmpegProcess.StandardInput.BaseStream);
        }
        #endregion
    }
}
