using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using IxnoRia.Common;
using IxnoRia.GlobalValues;
using IxnoRia.TelbeMex;
using IxnoRia.Properties;
using Telerik.WinControls;
using Telerik.WinControls.Themes;
using System.IO;
using System.Security.Policy;
using Microsoft.WindowsAPICodePack.Shell;
using Telerik.WinControls.UI;
using Telerik.WinControls.UI.Data;
using System.Diagnostics;
using System.Net.NetworkInformation;
using Newtonsoft.Json;
using DirectShowLib;
using static log4net.Appender.RollingFileAppender;
using System.Management;
using VideoRecorder;

namespace IxnoRia
{
    public partial class MiniPackingRecordForm_MediaFoundation2 : Telerik.WinControls.UI.RadForm
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Callback delegates matching the signatures of InputTrackingNumber, InputBarcode,
        /// SetFileSyncEvent and SetUsedCountSize, so each of them can re-invoke itself on the UI
        /// thread through Control.Invoke when it is called from another thread.
        /// </summary>
        private delegate void InputTrackingNumberCallBack(string barcode);
        private delegate void InputBarcodeCallBack(string barcode);
        private delegate void SetFileSyncEventCallBack(bool isVisible);
        private delegate void SetUsedStorageSizeCallBack(bool warning, bool error, string text, int usedSizePercent);


        /// <summary>
        /// Set to the tracking number plus ".mp4" when recording starts; finishRecording reads it
        /// for the size, duration, database row, WMS update and sync queue, so it must still hold
        /// the value from the matching start.
        /// </summary>
        string mp4_file_name = "";
        /// <summary>
        /// Tracking number of the recording in progress, or empty when idle; a scan equal to it
        /// ends the recording, and initializeRecordingLabel clears it, which is why cancelRecording
        /// copies it to a local first.
        /// </summary>
        String recording_tracking_number = "";
        /// <summary>
        /// Background copier for finished videos; its start and finish events toggle
        /// InProcessingLabel, and its IsThreading flag keeps the form from closing while files are
        /// still being handled.
        /// </summary>
        private FileSync _fileSync = null;

        /// <summary>
        /// Created by InitializeCamera in the constructor; its IsRecording flag is the test every
        /// input path uses to choose between starting a recording, packing an item and ignoring the
        /// scan.
        /// </summary>
        private VideoRecorder.MediaFoundationNet _mediaFoundationNet = null;

       

        
        /// <summary>
        /// Becomes true only when the video device, the audio device and the exact resolution
        /// string were all found in the Load handler; start, finish and cancel refuse to work
        /// without it.
        /// </summary>
        bool camera_success = false;
        bool camera_success_video = false;
        bool camera_success_audio = false;
        bool camera_success_resolution = false;

        /// <summary>
        /// Packing videos recorded this month, loaded by PackingCount and raised by one at each
        /// start; cancelRecording does not lower it. It is compared with MAX_PACKING_COUNT for the
        /// quota and the usage percentage.
        /// </summary>
        int recording_count = 0;
        private bool SPEAKER_ON = true;
        /// <summary>
        /// Kept between calls so the next PlayWav can stop and dispose the previous player before
        /// creating a new one.
        /// </summary>
        System.Media.SoundPlayer soundPlayer;
        /// <summary>
        /// Executing assembly, used by PlayWav to open the embedded WAV resources.
        /// </summary>
        Assembly assembly;

        /// <summary>
        /// Plugin host, set only after InitializeWMS has run; FormClosing unloads it when it is not
        /// null.
        /// </summary>
        private WMSManager wms_manager;
        string wms_dll_file = "";
        /// <summary>
        /// Read from the plugin's Type property; the value "WEB" makes the Shown handler run
        /// InitializeEdgeBrowser.
        /// </summary>
        string wms_run_type = "";


        /// <summary>
        /// State for the auto-closing message box: a fresh timer per messageBoxTimeout call, a tick
        /// counter, a 1000 ms tick interval and the button's original caption captured on the first
        /// tick.
        /// </summary>
        System.Windows.Forms.Timer messagebox_timer;
        int messagebox_count = 0;
        int messagebox_internal = 1000;
        string messagebox_button_text = "";

        /// <summary>
        /// Auto-stop timer, created only when USE_AUTO_STOP is set; every Start and Stop call in
        /// this form is guarded by the same flag.
        /// </summary>
        System.Windows.Forms.Timer recording_timer;


        /// <summary>
        /// Rows bound to productGridView. 수량 holds the count still to pack and 포장 the count already
        /// scanned, so packing one unit moves one from the first to the second.
        /// </summary>
        DataTable product_dt = null;
        /// <summary>
        /// Customer product master from product_list, whose code, barcode and name columns are used
        /// to fill missing barcodes and names; it is loaded only when USE_PRODUCT_DB is set.
        /// </summary>
        DataTable product_list_dt = null;


        /// <summary>
        /// Order fetched from the WMS plugin in startRecording and read back in finishRecording for
        /// the update payload; set to null after a failed lookup and after each update.
        /// </summary>
        Orders wms_orders;


        /// <summary>
        /// Fixed form sizes: the form is locked to 300 by 800 when order checking is on and to 300
        /// by 450 when it is off.
        /// </summary>
        int FORM_WIDTH = 300;
        int FORM_HEIGHT_EXTENDED = 800;
        int FORM_HEIGHT_COLLAPSED = 450;

        private System.ComponentModel.IContainer components = null;
        private Telerik.WinControls.UI.RadPanel radPanel1;
        private Telerik.WinControls.UI.RadTextBox trackingNumberTextBox;
        private Telerik.WinControls.UI.RadButton cancelButton;
        private Telerik.WinControls.UI.RadLabel radLabel1;
        private Telerik.WinControls.UI.RadButton recordingButton;
        private Telerik.WinControls.UI.RadLabel InProcessingLabel;
        private Telerik.WinControls.UI.RadLabel recordingLabel;
        private Telerik.WinControls.UI.RadLabel resolutionLabel;
        private Telerik.WinControls.UI.RadLabel cameraLabel;
        private Telerik.WinControls.UI.RadStatusStrip radStatusStrip1;
        private Telerik.WinControls.UI.RadLabelElement statusLabelElement;
        private Telerik.WinControls.UI.RadLabelElement warningLabelElement;
        private Telerik.WinControls.UI.RadLabelElement errorLabelElement;
        private Telerik.WinControls.UI.RadToggleSwitch checkOrderToggleSwitch;
        private Telerik.WinControls.Themes.Office2013LightTheme office2013LightTheme1;
        private Telerik.WinControls.UI.RadLabel oderSyncLabel;
        private Telerik.WinControls.UI.RadLabel customerNameLabel;
        private Telerik.WinControls.UI.RadLabelElement helpLabelElement;
        private Telerik.WinControls.UI.CommandBarSeparator commandBarSeparator1;
        private Telerik.WinControls.UI.RadPanel radPanel2;
        private Telerik.WinControls.UI.RadGridView productGridView;
        private Telerik.WinControls.UI.RadLabel radLabel2;
        private Telerik.WinControls.UI.RadTextBox barcodeTextBox;
        private Telerik.WinControls.UI.RadLabel radLabel3;
        private Telerik.WinControls.UI.RadTextBox serialTextBox;
        private Telerik.WinControls.UI.RadCheckedDropDownList serialCheckedDropDownList;
        private Telerik.WinControls.UI.RadPanel radPanel3;
        private Telerik.WinControls.UI.RadPanel radPanel4;
        private Telerik.WinControls.UI.RadPanel previewPanel;

        

        /// <summary>
        /// JSON shape of the plugin's OrderList reply, read with Newtonsoft.Json. Success starts as
        /// true, so a reply without a Success field counts as a found order, and each entry of
        /// Product becomes one grid row.
        /// </summary>
        public class Orders
        {
            public bool Success { get; set; } = true;
            public String Message { get; set; } = "";
            
            public string OrderTime { get; set; } = "";
            public string OrderNumber { get; set; } = "";
            public string ConfirmNumber { get; set; } = "";
            public string Market { get; set; } = "";
            public string Carrier { get; set; } = "";

            public string TrackingNumber { get; set; } = "";

            public Customer Customer { get; set; }
            public List<Products> Product { get; set; }
        }

        /// <summary>
        /// Customer block used both when reading an order reply and when building the Updates
        /// payload.
        /// </summary>
        public class Customer
        {
            public String Name { get; set; } = "";
            public String Phone { get; set; } = "";
            public String Address { get; set; } = "";
            public String Memo { get; set; } = "";
        }
        /// <summary>
        /// One ordered item; Quantity seeds the 수량 column, and an empty Barcode can be filled from
        /// the product master.
        /// </summary>
        public class Products
        {
            public String OrderNumber { get; set; } = "";
            public String Code { get; set; } = "";
            public String Number { get; set; } = "";
            public String Barcode { get; set; } = "";
            public String Name { get; set; } = "";
            public String Option { get; set; } = "";
            public int Quantity { get; set; }
        }

        /// <summary>
        /// Success flag and message pair returned by the plugin wrappers Update and
        /// InitializeEdgeBrowser.
        /// </summary>
        public class TaskResult
        {
            public bool Success { get; set; } = true;
            public String Message { get; set; } = "";
        }

        /// <summary>
        /// Payload sent to the plugin's Update command after a recording. Newtonsoft serializes
        /// property names as declared by default, so the keys customer and video appear in lower
        /// case next to the capitalised ones.
        /// </summary>
        public class Updates
        {
            public String Type { get; set; } = "";
            public string OrderNumber { get; set; } = "";
            public string ConfirmNumber { get; set; } = "";
            public string Market { get; set; } = "";
            public string Carrier { get; set; } = "";
            public string TrackingNumber { get; set; } = "";
            public string Serial { get; set; } = "";
            public Customer customer { get; set; }
            public Video video { get; set; }
        }
        /// <summary>
        /// Video details for the update: Size is in kilobytes rounded up by MediaSize, and Length
        /// is the HH:mm:ss text from MediaDuration.
        /// </summary>
        public class Video
        {
            public string RecordingTime { get; set; } = "";
            public string File { get; set; } = "";
            public int Size { get; set; }
            public string Length { get; set; } = "";
            public string Url { get; set; } = "";
        }

        /// <summary>
        /// The order matters: controls exist only after InitializeComponent, the grid and sync
        /// events are wired before any input, and the recorder object is created before the Load
        /// handler queries its devices. PackingCount runs its database queries here, so any
        /// exception from them escapes the constructor.
        /// </summary>
        public MiniPackingRecordForm_MediaFoundation2()
        {
            InitializeComponent();

            InitializeCustomComponent();

            InitializeGridView();

            InitializeFileSync();

            InitializeCamera();

            PackingCount();
        }

        /// <summary>
        /// Styles the title bar, decides whether order checking starts on, creates the auto-stop
        /// timer and sizes the form to match the toggle.
        /// </summary>
        private void InitializeCustomComponent()
        {
            
            FormElement.TitleBar.FillPrimitive.GradientStyle = Telerik.WinControls.GradientStyles.Solid;
            FormElement.TitleBar.FillPrimitive.BackColor = FormSetting.ChildFormColor;
            FormElement.TitleBar.FillPrimitive.NumberOfColors = 1;
            FormElement.Border.ForeColor = FormSetting.ChildFormBorderColor;

            assembly = System.Reflection.Assembly.GetExecutingAssembly();

            
            // Because && binds tighter than ||, the toggle is enabled when USE_ORDER_DB is set or
            // when WMS is both in use and enabled; otherwise it keeps its designer state.
            if (GlobalValue.Recording.USE_ORDER_DB || GlobalValue.WMS.USE && GlobalValue.WMS.ENABLE )
            {
                checkOrderToggleSwitch.ReadOnly = false;
                checkOrderToggleSwitch.ToggleStateMode = Telerik.WinControls.UI.ToggleStateMode.ClickAndDrag;
                checkOrderToggleSwitch.Value = true;
            }
            
            recordingLabel.Text = "";
            customerNameLabel.Text = "";
            statusLabelElement.Text = "";
            
            if (GlobalValue.Recording.USE_AUTO_STOP)
            {
                recording_timer = new System.Windows.Forms.Timer();
                // Converts minutes to milliseconds: a STOP_TIMEOUT of 5 gives 5 × 60 × 1000 =
                // 300000 ms.
                recording_timer.Interval = GlobalValue.Recording.STOP_TIMEOUT * 60 * 1000;
                recording_timer.Tick += new System.EventHandler(Recording_timer_Tick);
            }

            // With order checking off the grid area is not needed, so the form shrinks to 450 and
            // its top moves down by 800 − 450 = 350 pixels, keeping the bottom edge where the
            // taller form would have put it.
            if (!checkOrderToggleSwitch.Value)
            {
                
                int x = this.Location.X;
                int y = this.Location.Y;
                this.Height = FORM_HEIGHT_COLLAPSED;
                this.Location = new System.Drawing.Point(x, y + (FORM_HEIGHT_EXTENDED - FORM_HEIGHT_COLLAPSED));
                // Equal minimum and maximum sizes stop the user from resizing the form.
                this.MinimumSize = new Size(FORM_WIDTH, FORM_HEIGHT_COLLAPSED);
                this.MaximumSize = new Size(FORM_WIDTH, FORM_HEIGHT_COLLAPSED);

                
            }
            else
            {
                
                this.MinimumSize = new Size(FORM_WIDTH, FORM_HEIGHT_EXTENDED);
                this.MaximumSize = new Size(FORM_WIDTH, FORM_HEIGHT_EXTENDED);

            }
        }

        /// <summary>
        /// Builds product_dt with its six typed columns, binds it to the grid and sets the grid's
        /// look. The column names here are the keys used by every Select call and row access in the
        /// form.
        /// </summary>
        private void InitializeGridView()
        {
            product_dt = new DataTable();
            product_dt.Columns.Add("상품코드"); product_dt.Columns["상품코드"].DataType = typeof(string);
            product_dt.Columns.Add("상품바코드"); product_dt.Columns["상품바코드"].DataType = typeof(string);
            product_dt.Columns.Add("상품명"); product_dt.Columns["상품명"].DataType = typeof(string);
            product_dt.Columns.Add("상품"); product_dt.Columns["상품"].DataType = typeof(string);
            // 수량 and 포장 are int, so filters such as "수량 > 0" compare numbers rather than text.
            product_dt.Columns.Add("수량"); product_dt.Columns["수량"].DataType = typeof(int);
            product_dt.Columns.Add("포장"); product_dt.Columns["포장"].DataType = typeof(int);

            productGridView.DataSource = product_dt;

            for (int i = 0; i < productGridView.ColumnCount; i++)
            {
                productGridView.Columns[i].TextAlignment = ContentAlignment.MiddleCenter;
            }
            // The 상품 column holds HTML markup with the barcode and name on two lines, so HTML
            // rendering must stay enabled and the text must wrap.
            productGridView.Columns["상품"].TextAlignment = ContentAlignment.MiddleLeft;
            productGridView.Columns["상품"].DisableHTMLRendering = false;
            // The raw code, barcode and name columns stay hidden, but packProduct, packAll and
            // unpackAll still read them.
            productGridView.Columns["상품코드"].IsVisible = false;
            productGridView.Columns["상품바코드"].IsVisible = false;
            productGridView.Columns["상품명"].IsVisible = false;
            productGridView.Columns["수량"].MinWidth = 35;
            productGridView.Columns["수량"].MaxWidth = 35;
            productGridView.Columns["포장"].MinWidth = 35;
            productGridView.Columns["포장"].MaxWidth = 35;

            productGridView.Columns["상품"].WrapText = true;


            productGridView.MasterView.TableHeaderRow.MinHeight = 30;
            productGridView.TableElement.RowHeaderColumnWidth = 0;
            productGridView.BestFitColumns(BestFitColumnMode.AllCells);
            
            // CurrentProvider is a static setting, so this localisation applies to every
            // RadGridView in the process, not only to this grid.
            Telerik.WinControls.Localization.LocalizationProvider<Telerik.WinControls.UI.Localization.RadGridLocalizationProvider>.CurrentProvider = new Common.GridViewLocalization();


            // Colours the whole row pale green once its 수량 value equals 0, so lines with nothing
            // left to pack stand out.
            ConditionalFormattingObject obj1 = new ConditionalFormattingObject("Pakced", ConditionTypes.Equal, "0", "", true);
            obj1.RowBackColor = Color.PaleGreen;
            productGridView.Columns["수량"].ConditionalFormattingObjectList.Add(obj1);
        }

        /// <summary>
        /// Fires once the maximum recording time has passed and asks whether to stop. On Cancel the
        /// timer keeps running and asks again after another full interval. Because
        /// messageBoxTimeout closes the box with OK when its countdown ends, an unattended station
        /// stops the recording on its own.
        /// </summary>
        private void Recording_timer_Tick(object sender, EventArgs e)
        {
            log.Debug(String.Format("레코딩 타이머 종료 ({0})", recording_timer.Interval));
            DialogResult result = messageBoxTimeout(String.Format("지정된 최대 레코딩 시간 ({0}분) 되었습니다. 레코딩을 종료하시겠습니까?", GlobalValue.Recording.STOP_TIMEOUT), "오류", MessageBoxButtons.OKCancel, RadMessageIcon.Error);
            log.Debug(String.Format("DialogResult : {0}", result));
            if( result == DialogResult.Cancel) { return; }
            
            recording_timer.Stop();
            // The recording may already have ended while the box was open, so finishRecording is
            // called only if the recorder still reports recording.
            if (_mediaFoundationNet.IsRecording)
            {
                finishRecording(recording_tracking_number);
            }
            
        }

        /// <summary>
        /// Creates the file sync helper and routes its start and finish events to the label toggle.
        /// </summary>
        private void InitializeFileSync()
        {
            _fileSync = new FileSync();
            _fileSync.startFileSyncEvent += new FileSync.StartFileSyncEvent(startFileSyncEvent);
            _fileSync.finishFileSyncEvent += new FileSync.FinishFileSyncEvent(finishFileSyncEvent);
        }
        void startFileSyncEvent() { SetFileSyncEvent(true); }
        void finishFileSyncEvent() { SetFileSyncEvent(false); }
        /// <summary>
        /// Shows or hides InProcessingLabel. Sync events may arrive from a worker thread, so the
        /// call is marshalled to the UI thread with Invoke, which waits until the label has been
        /// updated.
        /// </summary>
        void SetFileSyncEvent(bool isVisible)
        {
            if (InProcessingLabel.InvokeRequired)
            {
                SetFileSyncEventCallBack d = new SetFileSyncEventCallBack(SetFileSyncEvent);
                this.Invoke(d, new object[] { isVisible });
            }
            else
            {
                log.Debug(string.Format("FileSyncEvent:{0}", isVisible));
                InProcessingLabel.Visible = isVisible;
            }
        }


        /// <summary>
        /// Checks that the configured video and audio device names appear in the recorder's lists
        /// and that the configured resolution string appears in the camera's list, then starts the
        /// preview. A missing video or audio device returns at once, leaving camera_success false
        /// and skipping the product list load, and the Shown handler then closes the form.
        /// </summary>
        private void MiniPackingRecordForm_DirectShow_Load(object sender, EventArgs e)
        {
            int devIndex = _mediaFoundationNet.GetCameraList().IndexOf(GlobalValue.Recording.VIDEO);
            if (devIndex >= 0)
            {
                log.Debug(String.Format("카메라 초기화 (비디오) : 성공({0})", GlobalValue.Recording.VIDEO));
                camera_success_video = true;
            }
            else
            {
                log.Error(String.Format("카메라 초기화 (비디오) : 오류 ({0})", GlobalValue.Recording.VIDEO));
                return;
            }

            devIndex = _mediaFoundationNet.GetAudioList().IndexOf(GlobalValue.Recording.AUDIO);
            if (devIndex >= 0)
            {
                log.Debug(String.Format("카메라 초기화 (오디오) : 성공({0})", GlobalValue.Recording.AUDIO));
                camera_success_audio = true;
            }
            else
            {
                log.Error(String.Format("카메라 초기화 (오디오) : 오류 ({0})", GlobalValue.Recording.AUDIO));
                return;
            }

            List<String> resoluionList = _mediaFoundationNet.GetResolutionList(GlobalValue.Recording.VIDEO);
            // The string must match the recorder's list entry character for character: WIDTH 1280,
            // HEIGHT 720 and FPS 30 give an entry ending in "1280 X 720 [30 FPS]".
            String resolutionStr = String.Format("{0} : {1} X {2} [{3} FPS]", GlobalValue.Recording.TYPE, GlobalValue.Recording.WIDTH, GlobalValue.Recording.HEIGHT, GlobalValue.Recording.FPS);
            if( resoluionList.IndexOf(resolutionStr) >= 0)
            {
                log.Debug(String.Format("카메라 초기화 (해상도) : 성공({0})", resolutionStr));
                cameraLabel.Text = String.Format("MF : {0}", GlobalValue.Recording.VIDEO);
                resolutionLabel.Text = resolutionStr;
                camera_success_resolution = true;
            }
            else
            {
                log.Error(String.Format("카메라 초기화 (해상도) : 오류({0})", resolutionStr));
            }


            // A resolution mismatch does not return early, but it still leaves camera_success
            // false.
            if (camera_success_audio && camera_success_resolution && camera_success_video)
            {
                camera_success = true;
            }
            
            if (camera_success)
            {
                // The preview is drawn into previewPanel through its window handle, using the same
                // device name and resolution string that passed the checks.
                _mediaFoundationNet.InitilaizeCarmera(this.previewPanel.Handle, GlobalValue.Recording.VIDEO, resolutionStr);
            }

            if (GlobalValue.Product.USE_PRODUCT_DB)
            {
                LoadPorductList();
            }
        }

        /// <summary>
        /// Runs the checks that need a visible form: camera state, whether the sync folder can be
        /// reached, and the WMS plugin with its browser check. Each failure shows a message and
        /// calls Close.
        /// </summary>
        private void MiniPackingRecordForm_DirectShow_Shown(object sender, EventArgs e)
        {
            if (!camera_success)
            {
                RadMessageBox.Show(String.Format("카메라가 연결되지 않았거나 설정에 문제가 있습니다.\n({0})", GlobalValue.Recording.VIDEO),"카메라 오류", MessageBoxButtons.OK, RadMessageIcon.Error);
                this.Close();
            }

            

            if (GlobalValue.Recording.USE_VIDEO_SYNC)
            {
                // Directory.Exists returns false both for a missing folder and for a path that
                // cannot be reached, so either one stops the form.
                if (!Directory.Exists(GlobalValue.Recording.SYNC_PATH))
                {
                    warningLabelElement.Visibility = ElementVisibility.Visible;
                    warningLabelElement.ToolTipText = "포장 동영상 싱크 설정이 되어 있으나 싱크 폴더에 접속할 수 없습니다.";
                    RadMessageBox.Show("포장 동영상 싱크 설정이 되어 있으나 싱크 폴더에 접속할 수 없습니다.\n환경설정 메뉴에서 싱크 폴더를 확인하시기 바랍니다.", "", MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                    this.Close();
                }
            }

            

            if( GlobalValue.WMS.USE && GlobalValue.WMS.ENABLE)
            {
                if (!InitializeWMS())
                {
                    RadMessageBox.Show("WMS 시스템과의 연동에 문제가 있습니다. 고객센터로 문의 바랍니다.", "", MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                    this.Close();
                }
                // Only plugins that report the "WEB" run type need the browser helper.
                if( this.wms_run_type == "WEB")
                {
                    TaskResult result = InitializeEdgeBrowser();
                    if(!result.Success)
                    {
                        RadMessageBox.Show(result.Message, "", MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                        this.Close();
                    }
                    
                }
            }

            // Focus goes to the tracking number box, so the next scan or Enter key starts a
            // recording.
            trackingNumberTextBox.Focus();
        }


        /// <summary>
        /// While recording, a Yes answer finishes the recording but still cancels this close, so
        /// the user closes again once the form is idle; a No answer also cancels. When idle,
        /// closing waits for pending file sync and otherwise releases the recorder and unloads the
        /// plugin.
        /// </summary>
        private void MiniPackingRecordForm_DirectShow_FormClosing(object sender, FormClosingEventArgs e)
        {
            log.Debug("FormClosing");
            
            if (_mediaFoundationNet.IsRecording)
            {
                if (RadMessageBox.Show("현재 동영상 촬영중입니다. 종료하시겠습니까?", "촬영중", MessageBoxButtons.YesNo, RadMessageIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                {
                    finishRecording(recording_tracking_number);
                    e.Cancel = true;
                }
                else
                {
                    e.Cancel = true;
                }
            }
            else
            {
                if (_fileSync.IsThreading)
                {
                    // The count shown is the sync queue's Count plus one.
                    RadMessageBox.Show(String.Format("아직 처리중인 동영상 파일이 {0}개 있습니다. 완료 후, 종료하시기 바랍니다.", _fileSync.Count + 1), "", MessageBoxButtons.OK, RadMessageIcon.Info);
                    e.Cancel = true;
                }
                else
                {
                    _mediaFoundationNet.Dispose();
                    if (wms_manager != null)
                    {
                        wms_manager.Unload();
                    }
                }
                
                
            }
        }
        
        

        /// <summary>
        /// Only constructs the recorder; device checks and the preview start happen in the Load
        /// handler.
        /// </summary>
        private void InitializeCamera()
        {
            _mediaFoundationNet = new VideoRecorder.MediaFoundationNet();
        }

        /// <summary>
        /// Loads the customer plugin from StartupPath\CODE.dll and its type CODE + ".WMS"; with a
        /// CODE of ABC that is ABC.dll and ABC.WMS. On success it reads the plugin's Name and Type
        /// properties and passes the WMS ID in as CustomerID. The return value is the load result,
        /// and a missing file also returns false.
        /// </summary>
        private bool InitializeWMS()
        {
            wms_dll_file = string.Format(@"{0}\{1}.dll", Application.StartupPath, GlobalValue.WMS.CODE);
            log.Info(String.Format("고객 DLL FILE : {0}", wms_dll_file));
            if (!File.Exists(wms_dll_file))
            {
                log.Error("WMS DLL 파일이 존재하지 않습니다.");
                return false;
            }

            wms_manager = new Common.WMSManager();
            var pluginResult = wms_manager.LoadPlugin(wms_dll_file, GlobalValue.WMS.CODE + ".WMS");
            bool success = pluginResult.Item1;
            String message = pluginResult.Item2;
            if (success)
            {
                log.Debug("WMS NAME : " + wms_manager.GetProperty("Name").ToString());
                wms_run_type = wms_manager.GetProperty("Type").ToString();
                log.Debug("WMS RUN TYPE : " + wms_run_type);

                wms_manager.SetProperty("CustomerID", GlobalValue.WMS.ID);
                log.Debug("WMS ID : " + wms_manager.GetProperty("CustomerID").ToString());
            }
            else
            {
                log.Error("WMS LogPlugin : " + message);
            }

            return success;
        }

        /// <summary>
        /// Toggles recording: while recording it finishes, and otherwise it starts with the typed
        /// tracking number.
        /// </summary>
        private void recordingButton_Click(object sender, EventArgs e)
        {
            if (_mediaFoundationNet.IsRecording)
            {
                finishRecording(recording_tracking_number);
            }
            else
            {
                // The four reserved control codes are never accepted as tracking numbers; while
                // idle they only clear the input.
                if (trackingNumberTextBox.Text != "2016090600005" && trackingNumberTextBox.Text != "2016090600006" &&
                    trackingNumberTextBox.Text != "2016090600001" && trackingNumberTextBox.Text != "2016090600002")
                {
                    startRecording(trackingNumberTextBox.Text);
                }
                else
                {
                    log.Debug("바코드 입력 무시(촬영중아님) : " + trackingNumberTextBox.Text);
                    initializeInputTrackingNumber();
                }
            }
        }

        


        private void cancelButton_Click(object sender, EventArgs e)
        {
            cancelRecording();
        }

        /// <summary>
        /// Runs every precondition before touching the database: a ready camera, a non-empty
        /// number, no recording in progress, quota left, no return video and, if a packing video
        /// already exists, the user's consent. Each refusal resets the input and returns before any
        /// row is written. After that it loads the order lines if order checking is on, writes or
        /// resets the packing_record row, switches the UI and starts the recorder last.
        /// </summary>
        private void startRecording(String tracking_number)
        {
            bool update_mode = false;
            log.Debug(String.Format("송장번호 : {0}", tracking_number));
            removeStatusTextElement();
            if (!camera_success)
            {
                if (GlobalValue.Screen.USE_AUTO_POPUP_CLOSE )
                {
                    messageBoxTimeout("카메라 오류가 발생하였습니다.", "오류", MessageBoxButtons.OK, RadMessageIcon.Error);
                }
                else
                {
                    RadMessageBox.Show("카메라 오류가 발생하였습니다.", "오류", MessageBoxButtons.OK, RadMessageIcon.Error);
                }
                initializeInputTrackingNumber();
                return;
            }

            if (tracking_number == "")
            {
                initializeInputTrackingNumber();
                return;
            }

            if (_mediaFoundationNet.IsRecording)
            {
                if (GlobalValue.Screen.USE_AUTO_POPUP_CLOSE )
                {
                    messageBoxTimeout("이미 포장 동영상이 촬영중입니다.", "오류", MessageBoxButtons.OK, RadMessageIcon.Error);                
                }
                else
                {
                    RadMessageBox.Show("이미 포장 동영상이 촬영중입니다.", "오류", MessageBoxButtons.OK, RadMessageIcon.Error);
                }
                initializeInputTrackingNumber();
                return;
            }

            

            // The quota applies only when neither SQLite nor the local database is in use; with
            // MAX_PACKING_COUNT 1000 and recording_count 1000 the difference is 0, which blocks
            // the start.
            if (!(GlobalValue.Database.USE_SQLITE_DB || GlobalValue.Database.USE_LOCAL_DB))
            {
                if (GlobalValue.Recording.MAX_PACKING_COUNT - recording_count <= 0)
                {
                    setStatusTextElement(Properties.Resources.error_20x20, String.Format("촬영 가능 횟수 초과 ({0}회)", GlobalValue.Recording.MAX_PACKING_COUNT));

                    if (GlobalValue.Screen.USE_AUTO_POPUP_CLOSE )
                    {
                        messageBoxTimeout(String.Format("사용 가능한 포장 촬영 횟수를 모두 사용하였습니다. ({0}회)", GlobalValue.Recording.MAX_PACKING_COUNT), "오류", MessageBoxButtons.OK, RadMessageIcon.Error);
                    }
                    else
                    {
                        RadMessageBox.Show(String.Format("사용 가능한 포장 촬영 횟수를 모두 사용하였습니다. ({0}회)", GlobalValue.Recording.MAX_PACKING_COUNT), "오류", MessageBoxButtons.OK, RadMessageIcon.Error);
                    }

                    initializeInputTrackingNumber();
                    return;
                }
            }


            // 반품 여부 체크
            int return_count = 0;
            // Any row of type '반품' for this customer and tracking number stops the start with an
            // error; values pass through EscapeSqlValue before going into the quoted literals.
            String return_query = String.Format("SELECT tracking_number FROM packing_record WHERE customer_id = '{0}' AND tracking_number = '{1}' AND type = '반품'", EscapeSqlValue(GlobalValue.Customer.ID), EscapeSqlValue(tracking_number));
            // SQLite is used when USE_SQLITE_DB is set; every other case, including USE_LOCAL_DB,
            // goes through MySQL with DATA_CONNECTION_STRING. The same choice repeats for each
            // query below.
            if (GlobalValue.Database.USE_SQLITE_DB)
            {
                SQLite sqlite = new SQLite(GlobalValue.Database.SQLITE_CONNTECTION_STRING);
                return_count = sqlite.QueryEx(return_query).Rows.Count;
            }
            else
            {
                MySQL mysql = new MySQL(GlobalValue.Database.DATA_CONNECTION_STRING);
                return_count = mysql.QueryEx(return_query).Rows.Count;
            }
            if ( return_count > 0)
            {
                setStatusTextElement(Properties.Resources.error_20x20, "반품 동영상 있음 (" + tracking_number + ")");

                if (GlobalValue.Screen.USE_AUTO_POPUP_CLOSE)
                {
                    messageBoxTimeout("해당 송장번호 (" + tracking_number + ") 에 대한 반품 동영상이 존재합니다.", "오류", MessageBoxButtons.OK, RadMessageIcon.Error);
                }
                else
                {
                    RadMessageBox.Show("해당 송장번호 (" + tracking_number + ") 에 대한 반품 동영상이 존재합니다.", "오류", MessageBoxButtons.OK, RadMessageIcon.Error);
                }

                initializeInputTrackingNumber();
                return;
            }

            int packing_count = 0;
            String packing_query = String.Format("SELECT tracking_number FROM packing_record WHERE customer_id = '{0}' AND tracking_number = '{1}' AND type = '포장'", EscapeSqlValue(GlobalValue.Customer.ID), EscapeSqlValue(tracking_number));
            if (GlobalValue.Database.USE_SQLITE_DB)
            {
                SQLite sqlite = new SQLite(GlobalValue.Database.SQLITE_CONNTECTION_STRING);
                packing_count = sqlite.QueryEx(packing_query).Rows.Count;
            }
            else
            {
                MySQL mysql = new MySQL(GlobalValue.Database.DATA_CONNECTION_STRING);
                packing_count = mysql.QueryEx(packing_query).Rows.Count;
            }
            if (packing_count > 0)
            {
                
                // Answering Yes sets update_mode, so an UPDATE later clears the existing row's
                // file columns instead of inserting a second row.
                if (RadMessageBox.Show("해당 송장번호에 대한 포장 동영상이 존재합니다. 다시 촬영하시겠습니까?", "", MessageBoxButtons.YesNo, RadMessageIcon.Exclamation) == System.Windows.Forms.DialogResult.No)
                {
                    setStatusTextElement(Properties.Resources.error_20x20, "포장 동영상 있음 (" + tracking_number + ") ");
                    initializeInputTrackingNumber();
                    return;
                }
                else
                {
                    update_mode = true;
                }
            }


            // 초기값 설정
            string order_number = "";
            // Header values for the INSERT. They stay empty unless the sales_record lookup below
            // finds the order, and there tracking_no may be replaced by the tracking number stored
            // in the table.
            string customer_name = "";
            string customer_phone = "";
            string carrier_name = "";
            string tracking_no = tracking_number;
            

            // check order
            if ( GlobalValue.WMS.USE && GlobalValue.WMS.ENABLE && checkOrderToggleSwitch.Value)
            {
                // WMS order lookup: the plugin's JSON reply becomes wms_orders. A reply with
                // Success false shows its message, and an empty Product list only plays a sound
                // and sets the status; neither case starts recording.
                var orderJson = OrderList(tracking_number);
                wms_orders = (Orders)JsonConvert.DeserializeObject(orderJson, (typeof(Orders)));
                if (!wms_orders.Success)
                {
                    statusLabelElement.Image = Properties.Resources.error_20x20;
                    setStatusTextElement(Properties.Resources.error_20x20, $"{wms_orders.Message} ({tracking_number})");

                    if (GlobalValue.Screen.USE_AUTO_POPUP_CLOSE)
                    {
                        messageBoxTimeout(wms_orders.Message ?? "", "오류", MessageBoxButtons.OK, RadMessageIcon.Error);
                    }
                    else
                    {
                        RadMessageBox.Show(wms_orders.Message ?? "", "오류", MessageBoxButtons.OK, RadMessageIcon.Error);
                    }
                    initializeInputTrackingNumber();
                    wms_orders = null;
                    return;
                }
                if (wms_orders.Product.Count == 0)
                {
                    System.Media.SystemSounds.Exclamation.Play();
                    statusLabelElement.Image = Properties.Resources.error_20x20;
                    setStatusTextElement(Properties.Resources.error_20x20, "주문 없음 (" + tracking_number + ")");
                    initializeInputTrackingNumber();
                    wms_orders = null;
                    return;
                }

                customerNameLabel.Text = wms_orders.Customer.Name;

                foreach( var order in wms_orders.Product)
                {
                    log.Debug(String.Format("주문상품 : {0}-{1}({2}) [{3}] {4}개", order.Code, order.Name, order.Option, order.Barcode, order.Quantity));
                    DataRow row = product_dt.NewRow();
                    row["상품코드"] = order.Code;
                    row["상품바코드"] = order.Barcode;
                    row["상품명"] = order.Name;
                    row["수량"] = order.Quantity;
                    row["포장"] = 0;
                    // When the code is found in the product master, the master always supplies the
                    // name, but it supplies the barcode only when the order had none.
                    if (GlobalValue.Product.USE_PRODUCT_DB)
                    {
                        DataRow[] result = product_list_dt.Select(String.Format("code = '{0}'", order.Code));
                        if (result.Length > 0)
                        {
                            if (order.Barcode == "")
                            {
                                row["상품바코드"] = result[0]["barcode"];
                            }
                            row["상품명"] = result[0]["name"];
                            
                        }
                    }

                    // Without a barcode the first line is a non-breaking space, so every row keeps
                    // the same two-line height.
                    if (row["상품바코드"].ToString() != "")
                    {
                        row["상품"] = String.Format("<html>{0}<br><color=0,0,0>{1}</html>", row["상품바코드"], row["상품명"]);
                    }
                    else
                    {
                        row["상품"] = String.Format("<html>&nbsp;<br><color=0,0,0>{0}</html>", row["상품명"]);
                    }
                    product_dt.Rows.Add(row);
                }
            }
            else if (GlobalValue.Recording.USE_ORDER_DB && checkOrderToggleSwitch.Value )
            {
                // Every sales_record row for the tracking number becomes one grid line, while only
                // the first row supplies the order number, customer, phone, carrier and stored
                // tracking number.
                packing_query = "SELECT order_number AS `주문번호`,carrier_name AS `택배사`, tracking_number AS '송장번호',product_code AS `상품코드`,product_barcode AS `상품바코드`,product_name AS `상품명`, option_name AS `옵션명`,quantity AS `수량`, customer_name AS `고객명`,customer_phone1 AS `연락처1`,customer_phone2 AS `연락처2`,customer_address AS `배송주소`, delivery_message AS `배송메모`  FROM sales_record";
                packing_query += String.Format(" WHERE customer_id='{0}' AND tracking_number = '{1}'", EscapeSqlValue(GlobalValue.Customer.ID), EscapeSqlValue(tracking_number));

                DataTable dt;
                if (GlobalValue.Database.USE_SQLITE_DB)
                {
                    SQLite sqlite = new SQLite(GlobalValue.Database.SQLITE_CONNTECTION_STRING);
                    dt = sqlite.QueryEx(packing_query);
                }
                else
                {
                    MySQL mysql = new MySQL(GlobalValue.Database.DATA_CONNECTION_STRING);
                    dt = mysql.QueryEx(packing_query);
                }
                

                if (dt.Rows.Count > 0)
                {
                    order_number = dt.Rows[0]["주문번호"].ToString();
                    customer_name = dt.Rows[0]["고객명"].ToString();
                    customer_phone = dt.Rows[0]["연락처1"].ToString();
                    carrier_name = dt.Rows[0]["택배사"].ToString();
                    tracking_no = dt.Rows[0]["송장번호"].ToString();

                    customerNameLabel.Text = customer_name;

                    foreach (DataRow row in dt.Rows)
                    {
                        DataRow new_row = product_dt.NewRow();
                        new_row["상품코드"] = row["상품코드"].ToString();
                        new_row["상품바코드"] = row["상품바코드"].ToString();
                        new_row["상품명"] = row["상품명"].ToString();
                        new_row["수량"] = Convert.ToInt32(row["수량"]);
                        new_row["포장"] = 0;

                        if (GlobalValue.Product.USE_PRODUCT_DB)
                        {
                            DataRow[] result = product_list_dt.Select(String.Format("code = '{0}'", row["상품코드"].ToString()));
                            if (result.Length > 0)
                            {
                                if (row["상품바코드"].ToString() == "")
                                {
                                    new_row["상품바코드"] = result[0]["barcode"];
                                }
                                new_row["상품명"] = result[0]["name"];
                            }
                        }

                        // Unlike the WMS path, the HTML is built even when the barcode is empty,
                        // leaving the first line blank.
                        new_row["상품"] = String.Format("<html>{0}<br><color=0,0,0>{1}</html>", new_row["상품바코드"], new_row["상품명"]);
                        product_dt.Rows.Add(new_row);
                    }

                }
                else
                {
                    // No sales_record row means no order, so the recording is refused.
                    setStatusTextElement(Properties.Resources.error_20x20, "주문 없음 (" + tracking_number + ")");

                    if (GlobalValue.Screen.USE_AUTO_POPUP_CLOSE)
                    {
                        messageBoxTimeout("해당 주문이 존재하지 않습니다.  (송장번호 : " + tracking_number + ")", "오류", MessageBoxButtons.OK, RadMessageIcon.Error);
                    }
                    else
                    {
                        RadMessageBox.Show("해당 주문이 존재하지 않습니다.  (송장번호 : " + tracking_number + ")", "오류", MessageBoxButtons.OK, RadMessageIcon.Error);
                    }
                    initializeInputTrackingNumber();
                    return;
                }
            }







            // Normally a new row of type '포장' is inserted. In update_mode the existing row is
            // kept, and its file, time, upload and URL fields are reset until finishRecording
            // fills them again.
            if (!update_mode)
            {
                packing_query = String.Format("INSERT INTO packing_record (customer_id,user_id,type,carrier_name,tracking_number,order_number,customer_name,customer_phone) VALUES ('{0}','{1}','{2}','{3}','{4}','{5}','{6}','{7}')",
                    EscapeSqlValue(GlobalValue.Customer.ID), EscapeSqlValue(GlobalValue.Customer.LOGIN_USER), "포장", EscapeSqlValue(carrier_name), EscapeSqlValue(tracking_no), EscapeSqlValue(order_number), EscapeSqlValue(customer_name), EscapeSqlValue(customer_phone));
            }
            else
            {
                packing_query = String.Format("UPDATE packing_record SET file_name = '', file_size = 0, file_duration='',short_path = '', path = '', user_url = '',record_time = NULL, upload_time = NULL, upload_result = '' WHERE customer_id = '{0}' AND tracking_number = '{1}'",
                    EscapeSqlValue(GlobalValue.Customer.ID), EscapeSqlValue(tracking_number));
            }


            if (GlobalValue.Database.USE_SQLITE_DB)
            {
                SQLite sqlite = new SQLite(GlobalValue.Database.SQLITE_CONNTECTION_STRING);
                sqlite.NonQueryEx(packing_query);
            }
            else
            {
                MySQL mysql = new MySQL(GlobalValue.Database.DATA_CONNECTION_STRING);
                mysql.NonQueryEx(packing_query);
            }

            



            if (GlobalValue.Setting.VOICE_NOTIFICATION && SPEAKER_ON )
            {
                PlayWav("IxnoRia.Sound.packing_start.wav");
            }



            // UI and state switch to recording before the recorder starts: the tracking number is
            // stored, focus moves to the product barcode box and the button turns red with its
            // stop caption.
            recording_tracking_number = tracking_number;
            setRecordingLabel(tracking_number);
            initializeInputProductBarcode();
            recordingButton.Text = "촬영종료";
            recordingButton.BackColor = System.Drawing.Color.LightCoral;
            // Counted at start, so a recording that is later cancelled still counts against the
            // quota in this session.
            recording_count++;


            // 처리 타이머 시작
            mp4_file_name = tracking_number + ".mp4";
            // Any earlier file with the same name is deleted so the recorder writes a new one.
            string savePath = GlobalValue.Recording.SAVE_PATH + @"\" + mp4_file_name;
            FileInfo file = new FileInfo(savePath);
            if (file.Exists)
            {
                log.Debug("파일 있음");
                file.Delete();
            }

            // The auto-stop countdown starts together with the recording.
            if (GlobalValue.Recording.USE_AUTO_STOP)
            {
                log.Debug("레코딩 타이머 시작");
                recording_timer.Start();
            }

            // The recorder starts last, after the database row exists and the file path is clear.
            _mediaFoundationNet.StartRecording(tracking_number, savePath);

            
        }


        /// <summary>
        /// Finishes in a fixed order: stop the auto-stop timer and the recorder, update the usage
        /// display, and read the file's size and duration. It then writes these with the serials
        /// and viewer URL into packing_record, sends the WMS update when order checking is on,
        /// queues the file for sync and resets the inputs. Without a working camera or an active
        /// recording it only resets the tracking number input.
        /// </summary>
        private void finishRecording(String tracking_number)
        {
            if (!camera_success || !_mediaFoundationNet.IsRecording)
            {
                initializeInputTrackingNumber();
                return;
            }

            if (GlobalValue.Recording.USE_AUTO_STOP)
            {
                log.Debug("레코딩 타이머 종료");
                recording_timer.Stop();
            }

            _mediaFoundationNet.StopRecording();
            

            if (GlobalValue.Setting.VOICE_NOTIFICATION && SPEAKER_ON )
            {
                PlayWav("IxnoRia.Sound.packing_finish.wav");
            }

            bool warning = false;
            bool error = false;


            // Convert.ToInt32 rounds half to even. 1799 of 2000 is 89.95 %, which becomes 90 and
            // shows the warning, while 2100 of 2000 is 105, which is capped at 100 with the error
            // flag.
            int usedSizePercent = Convert.ToInt32(((double)recording_count / (double)GlobalValue.Recording.MAX_PACKING_COUNT) * 100);
            if (usedSizePercent >= 90 && usedSizePercent < 100)
            {
                warning = true;
            }
            else if (usedSizePercent >= 100)
            {
                usedSizePercent = 100;
                error = true;
            }
            string usedSizeText = String.Format("{0}% 사용중 ({1}/{2})", usedSizePercent, recording_count, GlobalValue.Recording.MAX_PACKING_COUNT);
            SetUsedCountSize(warning, error, usedSizeText, usedSizePercent);


            setStatusTextElement(Resources.approval_20x20, "동영상 녹화 완료 (" + tracking_number + ")");

            // Both values are read after StopRecording, from SAVE_PATH plus mp4_file_name; a
            // missing file gives 0 KB and "00:00:00".
            int fileSizeKByte = MediaSize(mp4_file_name);
            String duration = MediaDuration(mp4_file_name);
            // This SELECT only checks that a packing row exists before the UPDATE that follows.
            string update_query = String.Format("SELECT * FROM packing_record WHERE customer_id='{0}' AND tracking_number = '{1}' AND type = '포장' ORDER BY seq DESC LIMIT 1", EscapeSqlValue(GlobalValue.Customer.ID), EscapeSqlValue(tracking_number));
            // Serials are the texts of all items in the drop-down joined with commas, for example
            // "S1,S2"; unchecked items are removed shortly after being unchecked.
            String serial = String.Join(",", serialCheckedDropDownList.Items.Cast<Telerik.WinControls.UI.RadListDataItem>().Select(i => i.Text));
            log.Debug("SERIAL : " + serial);
            String user_url = "";
            // With a video server configured, the row stores URL + "/video?tracking=" + the
            // tracking number; otherwise it stores an empty string.
            if (GlobalValue.VideoServer.USE)
            {
                user_url = GlobalValue.VideoServer.URL + "/video?tracking=" + tracking_number;
            }

            if (GlobalValue.Database.USE_SQLITE_DB)
            {
                SQLite sqlite = new SQLite(GlobalValue.Database.SQLITE_CONNTECTION_STRING);
                DataTable dt = sqlite.QueryEx(update_query);
                if (dt.Rows.Count > 0)
                {
                    // SQLite takes the local clock with datetime('now','localtime'), while MySQL
                    // takes NOW() from the server.
                    update_query = String.Format("UPDATE packing_record SET file_name = '{0}',record_time = datetime('now','localtime'),file_size = {1},file_duration='{2}',user_url= '{3}',serial = '{4}' WHERE customer_id = '{5}' AND tracking_number = '{6}'",
                                                        EscapeSqlValue(mp4_file_name), fileSizeKByte, EscapeSqlValue(duration), EscapeSqlValue(user_url), EscapeSqlValue(serial), EscapeSqlValue(GlobalValue.Customer.ID), EscapeSqlValue(tracking_number));
                    sqlite.NonQueryEx(update_query);
                }
            }
            else
            {
                MySQL mysql = new MySQL(GlobalValue.Database.DATA_CONNECTION_STRING);
                DataTable dt = mysql.QueryEx(update_query);
                if (dt.Rows.Count > 0)
                {
                    update_query = String.Format("UPDATE packing_record SET file_name = '{0}', record_time = NOW(),file_size = {1},file_duration='{2}', user_url= '{3}', serial = '{4}' WHERE customer_id = '{5}' AND tracking_number = '{6}'",
                                                        EscapeSqlValue(mp4_file_name), fileSizeKByte, EscapeSqlValue(duration), EscapeSqlValue(user_url), EscapeSqlValue(serial), EscapeSqlValue(GlobalValue.Customer.ID), EscapeSqlValue(tracking_number));
                    mysql.NonQueryEx(update_query);
                }
            }

            // WMS UPDATE
            if (GlobalValue.WMS.USE && GlobalValue.WMS.ENABLE && checkOrderToggleSwitch.Value)
            {
                
                // Builds the update from the order loaded at start plus this recording's file
                // details. wms_orders is cleared afterwards whatever the result, and a failure
                // only shows the plugin's message.
                log.Debug("레코딩 WMS 업데이트");
                
                Updates update = new Updates()
                {
                    Type = "포장",
                    Serial = serial,
                    TrackingNumber = tracking_number,
                    OrderNumber = wms_orders.OrderNumber,
                    ConfirmNumber = wms_orders.ConfirmNumber,
                    Market = wms_orders.Market,
                    Carrier = wms_orders.Carrier,
                };
                Customer customer = new Customer();
                customer.Name = wms_orders.Customer.Name;
                customer.Address = wms_orders.Customer.Address;
                customer.Phone = wms_orders.Customer.Phone;
                customer.Memo = wms_orders.Customer.Memo;

                Video video = new Video();
                // The recording time sent to the plugin is the local clock at finish, formatted as
                // yyyy-MM-dd HH:mm:ss.
                video.RecordingTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                video.File = mp4_file_name;
                video.Size = fileSizeKByte;
                video.Length = duration;
                video.Url = user_url;

                update.customer = customer;
                update.video = video;

                var updateJson = JsonConvert.SerializeObject(update, Formatting.Indented);
                var result = Update(updateJson);
                if( !result.Success)
                {
                    RadMessageBox.Show(result.Message, "", MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                }
                wms_orders = null;
            }

            // The finished file is handed to the sync queue only when syncing is on; the queue
            // then raises the events that show InProcessingLabel.
            if( GlobalValue.Recording.USE_VIDEO_SYNC)
            {
                _fileSync.Add(mp4_file_name);
            }

            // initializeInputTrackingNumber comes last, so focus ends on the tracking number box,
            // ready for the next parcel.
            initializeRecordingLabel();
            initializeProductList();
            initializeSerialList();
            initializeInputProductBarcode();
            initializeInputTrackingNumber();
            recordingButton.Text = "촬영시작";
            recordingButton.BackColor = System.Drawing.Color.RoyalBlue;
        }

        /// <summary>
        /// Plays an embedded WAV by its manifest resource name. The previous player is stopped and
        /// disposed first, and SoundPlayer.Play returns at once while the sound plays in the
        /// background.
        /// </summary>
        private void PlayWav(String soundResource)
        {
            log.Debug(string.Format("PlayWav : {0}",soundResource));
            Stream str = assembly.GetManifestResourceStream(soundResource);
            
            if (soundPlayer != null)
            {
                soundPlayer.Stop();
                soundPlayer.Dispose();
                soundPlayer = null;
            }
            soundPlayer = new System.Media.SoundPlayer(str);
            soundPlayer.Play();
        }

        /// <summary>
        /// Stops the recorder without saving: the UI resets, the '포장' row for the tracking number
        /// is deleted and the partial video file is removed. Like finishRecording, it only resets
        /// the input when the camera failed or nothing is recording.
        /// </summary>
        private void cancelRecording()
        {
            if (!camera_success || !_mediaFoundationNet.IsRecording)
            {
                initializeInputTrackingNumber();
                return;
            }

            // initializeRecordingLabel clears recording_tracking_number below, so the value is
            // copied first for the DELETE and the file name.
            String tracking_number = recording_tracking_number;
            
            if (GlobalValue.Recording.USE_AUTO_STOP)
            {
                log.Debug("레코딩 타이머 종료");
                recording_timer.Stop();
            }

            // 중단 처리
            _mediaFoundationNet.StopRecording();

            recordingButton.Text = "촬영시작";
            recordingButton.BackColor = System.Drawing.Color.RoyalBlue;
            if (GlobalValue.Setting.VOICE_NOTIFICATION && SPEAKER_ON)
            {
                PlayWav("IxnoRia.Sound.packing_cancel.wav");
            }
            // The status text can still read the field here because initializeRecordingLabel runs
            // only after it.
            setStatusTextElement(null, "동영상 녹화 취소 (" + recording_tracking_number + ")");
            initializeProductList();
            initializeSerialList();
            initializeRecordingLabel();
            initializeInputTrackingNumber();


            // The SELECT only tests whether a row exists; the DELETE then removes every '포장' row
            // for the customer and tracking number.
            string update_query = String.Format("SELECT * FROM packing_record WHERE customer_id='{0}' AND tracking_number = '{1}' AND type = '포장' ORDER BY seq DESC LIMIT 1", EscapeSqlValue(GlobalValue.Customer.ID), EscapeSqlValue(tracking_number));
            string fileName;

            if (GlobalValue.Database.USE_SQLITE_DB)
            {
                SQLite sqlite = new SQLite(GlobalValue.Database.SQLITE_CONNTECTION_STRING);
                DataTable dt = sqlite.QueryEx(update_query);
                if (dt.Rows.Count > 0)
                {
                    update_query = String.Format("DELETE FROM packing_record WHERE customer_id = '{0}' AND tracking_number = '{1}' AND type = '포장'", EscapeSqlValue(GlobalValue.Customer.ID), EscapeSqlValue(tracking_number));
                    sqlite.NonQueryEx(update_query);
                }
            }
            else
            {
                MySQL mysql = new MySQL(GlobalValue.Database.DATA_CONNECTION_STRING);
                DataTable dt = mysql.QueryEx(update_query);
                if (dt.Rows.Count > 0)
                {
                    update_query = String.Format("DELETE FROM packing_record WHERE customer_id = '{0}' AND tracking_number = '{1}' AND type = '포장'", EscapeSqlValue(GlobalValue.Customer.ID), EscapeSqlValue(tracking_number));
                    mysql.NonQueryEx(update_query);
                }
            }


            // The partial file path is built from SAVE_PATH and the tracking number, the same path
            // startRecording recorded to.
            fileName = String.Format(@"{0}\{1}.mp4", GlobalValue.Recording.SAVE_PATH, tracking_number);
            if (File.Exists(fileName))
            {
                File.Delete(fileName);
            }
        }

        /// <summary>
        /// Counts this month's packing rows for the customer into recording_count and refreshes the
        /// usage indicators. The month comes from the clock returned by SELECT NOW() on a MySQL
        /// connection made with the parameterless constructor, whichever database holds the
        /// records.
        /// </summary>
        private void PackingCount()
        {
            MySQL mysql = new MySQL();

            log.Debug(string.Format("최대 촬영 가능 수 : {0}", GlobalValue.Recording.MAX_PACKING_COUNT));


            String query = String.Format("SELECT NOW()");
            DateTime date = Convert.ToDateTime(mysql.Query(query).Rows[0]["NOW()"]);
            log.Debug(string.Format("현재 시간 : {0}" , date.ToString("yyyy-MM-dd HH:mm:ss")));
            // Month window from day 1 00:00:00 to the last day at 23:59:59.
            String startDate = String.Format("{0}-{1:D2}-01 00:00:00", date.Year, date.Month);
            // DaysInMonth gives the last day, so a 30-day month yields a window from day 01
            // 00:00:00 to day 30 23:59:59.
            String endDate = String.Format("{0}-{1:D2}-{2} 23:59:59", date.Year, date.Month, DateTime.DaysInMonth(date.Year, date.Month));


            // Only rows whose record_time falls in the window count; finishRecording is where
            // record_time is set.
            query = String.Format("SELECT COUNT(seq) FROM packing_record WHERE customer_id = '{0}'", EscapeSqlValue(GlobalValue.Customer.ID));
            if (GlobalValue.Database.USE_SQLITE_DB)
            {
                query += String.Format(" AND record_time between datetime('{0}') and datetime('{1}')", startDate, endDate);
                SQLite sqlite = new SQLite(GlobalValue.Database.SQLITE_CONNTECTION_STRING);
                recording_count = Convert.ToInt32(sqlite.QueryEx(query).Rows[0]["COUNT(seq)"]);
            }
            else
            {
                query += String.Format(" AND record_time between date_format('{0}','%Y-%m-%d %H:%i:%s') and date_format('{1}','%Y-%m-%d  %H:%i:%s')", startDate, endDate);
                MySQL mysql1 = new MySQL(GlobalValue.Database.DATA_CONNECTION_STRING);
                recording_count = Convert.ToInt32(mysql1.QueryEx(query).Rows[0]["COUNT(seq)"]);
            }
            log.Debug(string.Format("촬영 수 : {0}", recording_count));


            // 90% 사용중
            bool warning = false;
            bool error = false;
            

            // Unlike finishRecording, this value is not capped, so 1100 of 1000 shows 110 % with
            // the error flag.
            int usedSizePercent = Convert.ToInt32(((double)recording_count / (double)GlobalValue.Recording.MAX_PACKING_COUNT) * 100);
            log.Debug(string.Format("촬영 % : {0}", usedSizePercent));
            if (usedSizePercent >= 90 && usedSizePercent < 100)
            {
                warning = true;
            }
            else if (usedSizePercent >= 100)
            {
                error = true;
            }
            String usedSizeText = String.Format("{0}% 사용중 ({1}/{2})", usedSizePercent, recording_count, GlobalValue.Recording.MAX_PACKING_COUNT);
            SetUsedCountSize(warning, error, usedSizeText, usedSizePercent);
        }

        /// <summary>
        /// Prepares a value for a single-quoted SQL literal. Convert.ToString turns null into an
        /// empty string, and quotes are doubled, so O'Neil becomes O''Neil. For MySQL only,
        /// backslashes are doubled first, because MySQL treats them as escape characters inside
        /// string literals.
        /// </summary>
        private string EscapeSqlValue(object value)
        {
            String text = Convert.ToString(value);
            if (!GlobalValue.Database.USE_SQLITE_DB)
            {
                text = text.Replace("\\", "\\\\");
            }
            return text.Replace("'", "''");
        }


        // Quick Access
        public bool IsRecording()
        {
            // Exposes the recorder's state to code outside the form.
            return _mediaFoundationNet.IsRecording;
        }

        public bool IsFileSync()
        {
            return _fileSync.IsThreading;
        }

        /// <summary>
        /// Entry point for a scanner that sends input from outside the form's text boxes; it may be
        /// called from another thread and re-runs itself through Invoke. Line breaks are stripped
        /// and the box shows the number. A recording starts only when idle and when the number is
        /// not a reserved code, and every scan made during a recording is ignored here.
        /// </summary>
        public void InputTrackingNumber(string barcode)
        {
            log.Debug(string.Format("바코드 이벤트 : {0}", barcode));
            if (trackingNumberTextBox.InvokeRequired)
            {
                InputTrackingNumberCallBack d = new InputTrackingNumberCallBack(InputTrackingNumber);
                this.Invoke(d, new object[] { barcode });
            }
            else
            {
                string barcode_trim = barcode.Replace("\r","").Replace("\n","");
                trackingNumberTextBox.Text = barcode_trim;
                if (!_mediaFoundationNet.IsRecording)
                {
                    if (barcode_trim != "2016090600005" && barcode_trim != "2016090600006" &&
                        barcode_trim != "2016090600001" && barcode_trim != "2016090600002")
                    {
                        startRecording(barcode_trim);
                    }
                    else
                    {
                        log.Debug("바코드 입력 무시(촬영중아님) : " + barcode_trim);
                        initializeInputTrackingNumber();
                    }
                        
                }
                else
                {
                    log.Debug("바코드 입력 무시(촬영중) : " + barcode_trim);
                    initializeInputTrackingNumber();
                }
            }
        }

        /// <summary>
        /// Entry point for product-side scans, marshalled to the UI thread the same way. With order
        /// checking off, the scan is only written to the tracking box; with it on, a focused serial
        /// box takes it as a serial and returns, and otherwise it goes to the barcode box. While
        /// recording, the tracking number finishes, the four reserved codes finish, cancel, pack
        /// all or unpack all, and anything else goes to packProduct; when idle the scan is ignored.
        /// </summary>
        public void InputBarcode(string barcode)
        {
            log.Debug(string.Format("상품 바코드 이벤트 :{0}", barcode));
            if (barcodeTextBox.InvokeRequired)
            {
                InputBarcodeCallBack d = new InputBarcodeCallBack(InputBarcode);
                this.Invoke(d, new object[] { barcode });
            }
            else
            {
                string barcode_trim = barcode.Replace("\r", "").Replace("\n", "");

                // 시리얼 번호 입력인 경우
                if (checkOrderToggleSwitch.Value == false)
                {
                    trackingNumberTextBox.Text = barcode_trim;
                }
                else
                {
                    if (serialTextBox.ContainsFocus)
                    {
                        serialTextBox.Text = barcode_trim;
                        addSerialNumber(barcode_trim);
                        return;
                    }
                    else
                    {
                        barcodeTextBox.Text = barcode_trim;
                    }
                }

                if (_mediaFoundationNet.IsRecording)
                {
                    if (barcode_trim == recording_tracking_number)
                    {
                        if (checkOrderToggleSwitch.Value == true)
                        {
                            // Any line with 수량 still above 0 blocks finishing, so everything must
                            // be packed before the tracking number is scanned again.
                            DataRow[] order = product_dt.Select("수량 > 0");
                            if (order.Length > 0)
                            {
                                barcodeTextBox.Text = "";
                                if (GlobalValue.Screen.USE_AUTO_POPUP_CLOSE )
                                {
                                    messageBoxTimeout("아직 포장이 완료되지 않은 주문이 존재 합니다.", "오류", MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                                }
                                else
                                {
                                    RadMessageBox.Show("아직 포장이 완료되지 않은 주문이 존재 합니다.", "오류", MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                                }
                                initializeInputProductBarcode();
                                return;
                            }
                        }
                        finishRecording(recording_tracking_number);
                    }
                    else
                    {
                        if (barcode_trim == "2016090600005")
                        {
                            finishRecording(recording_tracking_number);
                        }
                        else if (barcode_trim == "2016090600006")
                        {
                            cancelRecording();
                        }
                        else if (barcode_trim == "2016090600001")
                        {
                            packAll();
                            initializeInputProductBarcode();
                        }
                        else if (barcode_trim == "2016090600002")
                        {
                            unpackAll();
                            initializeInputProductBarcode();
                        }
                        else
                        {
                            log.Debug("상품 바코드 처리 : " + barcode_trim);
                            packProduct(barcode_trim);
                        }
                    }
                }
                else
                {
                    log.Debug("바코드 입력 무시(촬영중아님) : " + barcode_trim);
                    initializeInputTrackingNumber();
                }
            }
        }



        /// <summary>
        /// Stores the number again and shows it after a dot marker.
        /// </summary>
        private void setRecordingLabel(String tracking_number)
        {
            recording_tracking_number = tracking_number;
            recordingLabel.Text = "● " + tracking_number;
            recordingLabel.Visible = true;
        }

        /// <summary>
        /// Also clears recording_tracking_number, so after this call a rescan of the old number no
        /// longer matches.
        /// </summary>
        private void initializeRecordingLabel()
        {
            recording_tracking_number = "";
            customerNameLabel.Text = "";
            recordingLabel.Text = "";
            recordingLabel.Visible = false;
        }

        /// <summary>
        /// Clears both inputs and puts focus back on the tracking number box.
        /// </summary>
        private void initializeInputTrackingNumber()
        {
            barcodeTextBox.Text = "";
            trackingNumberTextBox.Text = "";
            trackingNumberTextBox.Focus();
        }

        private void initializeInputProductBarcode()
        {
            barcodeTextBox.Text = "";
            barcodeTextBox.Focus();
        }


        /// <summary>
        /// Clearing product_dt also empties the bound grid.
        /// </summary>
        private void initializeProductList()
        {
            product_dt.Rows.Clear();
        }

        private void setStatusTextElement(Image image, String statusText)
        {
            statusLabelElement.Image = image;
            statusLabelElement.Text = statusText;
        }

        private void removeStatusTextElement()
        {
            statusLabelElement.Image = null;
            statusLabelElement.Text = "";
        }

        /// <summary>
        /// Enter from a keyboard, or a scanner that ends with CR, acts like a scan. While
        /// recording, only the same tracking number, the finish code or the cancel code act here,
        /// and the pack-all codes are ignored. While idle, the number starts a recording unless it
        /// is reserved.
        /// </summary>
        private void trackingNumberTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                if (_mediaFoundationNet.IsRecording)
                {
                    if (trackingNumberTextBox.Text == recording_tracking_number)
                    {
                        if (checkOrderToggleSwitch.Value == true)
                        {
                            DataRow[] order = product_dt.Select("수량 > 0");
                            if (order.Length > 0)
                            {
                                if (GlobalValue.Screen.USE_AUTO_POPUP_CLOSE )
                                {
                                    messageBoxTimeout("아직 포장이 완료되지 않은 주문이 존재 합니다.", "오류", MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                                }
                                else
                                {
                                    RadMessageBox.Show("아직 포장이 완료되지 않은 주문이 존재 합니다.", "오류", MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                                }
                                initializeInputProductBarcode();
                                return;
                            }
                        }
                        finishRecording(recording_tracking_number);
                    }
                    else
                    {
                        if (trackingNumberTextBox.Text == "2016090600005")
                        {
                            finishRecording(recording_tracking_number);
                        }
                        else if (trackingNumberTextBox.Text == "2016090600006")
                        {
                            cancelRecording();
                        }
                        else
                        {
                            log.Debug("바코드 입력 무시(촬영중) : " + trackingNumberTextBox.Text);
                            initializeInputProductBarcode();
                        }
                        
                    }

                }
                else
                {
                    if (trackingNumberTextBox.Text != "2016090600005" && trackingNumberTextBox.Text != "2016090600006" &&
                        trackingNumberTextBox.Text != "2016090600001" && trackingNumberTextBox.Text != "2016090600002")
                    {
                        startRecording(trackingNumberTextBox.Text);
                    }
                    else
                    {
                        log.Debug("바코드 입력 무시(촬영중아님) : " + trackingNumberTextBox.Text);
                        initializeInputTrackingNumber();
                    }
                        
                }
            }
        }

        /// <summary>
        /// Enter in the product barcode box packs the item when recording and otherwise clears the
        /// inputs.
        /// </summary>
        private void barcodeTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                if (_mediaFoundationNet.IsRecording)
                {
                    packProduct(barcodeTextBox.Text);
                }
                else
                {
                    log.Debug("바코드 입력 무시(촬영중아님) : " + barcodeTextBox.Text);
                    initializeInputTrackingNumber();
                }
            }
        }

        
        /// <summary>
        /// Shows or hides the warning and error icons for quota use, marshalling to the UI thread
        /// when needed. It does nothing under SQLite or the local database, matching the quota
        /// checks.
        /// </summary>
        private void SetUsedCountSize(bool warning, bool error, String text, int usedSizePercent)
        {
            if (GlobalValue.Database.USE_SQLITE_DB || GlobalValue.Database.USE_LOCAL_DB)
            {
                return;
            }

            if (radStatusStrip1.InvokeRequired)
            {
                SetUsedStorageSizeCallBack d = new SetUsedStorageSizeCallBack(SetUsedCountSize);
                this.Invoke(d, new object[] { warning, error, text, usedSizePercent });
            }
            else
            {
                if (warning)
                {
                    warningLabelElement.Visibility = ElementVisibility.Visible;
                    warningLabelElement.ToolTipText = "포장 동영상 저장 공간의 90% 이상 사용중입니다.";
                }
                else
                {
                    warningLabelElement.Visibility = ElementVisibility.Collapsed;
                }

                if (error)
                {
                    errorLabelElement.Visibility = ElementVisibility.Visible;
                    errorLabelElement.ToolTipText = "포장 동영상 저장 공간의 100% 사용하였습니다.";
                }
                else
                {
                    errorLabelElement.Visibility = ElementVisibility.Collapsed;
                }


            }
        }

        /// <summary>
        /// Shows a modal RadMessageBox with a one-second countdown timer running alongside. The
        /// WinForms timer keeps ticking inside the box's message loop, so messageboxTimer_tick can
        /// close it. The result is whatever closed the box, and a countdown close returns OK even
        /// for OK/Cancel boxes.
        /// </summary>
        private DialogResult messageBoxTimeout(String message, String title, MessageBoxButtons messageBoxButtons, RadMessageIcon radMessageIcon)
        {
            messagebox_timer = new System.Windows.Forms.Timer();
            messagebox_count = 0;
            messagebox_timer.Interval = messagebox_internal;
            messagebox_timer.Tick += new System.EventHandler(messageboxTimer_tick);
            messagebox_timer.Start();

            DialogResult result = RadMessageBox.Show(message, title, messageBoxButtons, radMessageIcon);
            log.Debug("messageBoxTimeout-End");
            messagebox_timer.Stop();
            messagebox_timer.Dispose();

            return result;
        }

        /// <summary>
        /// The first tick saves the original caption, so later ticks append only one countdown.
        /// With AUTO_POPUP_CLOSE_TIME 5, a caption C reads "C (4)", then counts down to "C (0)",
        /// and at that fifth tick the box closes with OK.
        /// </summary>
        private void messageboxTimer_tick(object sender, EventArgs e)
        {
            if (messagebox_count == 0)
            {
                messagebox_button_text = RadMessageBox.Instance.Controls["radButton1"].Text;
            }
            messagebox_count++;

            RadMessageBox.Instance.Controls["radButton1"].Text = String.Format("{0} ({1})", messagebox_button_text, GlobalValue.Screen.AUTO_POPUP_CLOSE_TIME - messagebox_count);

            if (messagebox_count >= GlobalValue.Screen.AUTO_POPUP_CLOSE_TIME)
            {
                messagebox_timer.Stop();
                RadMessageBox.Instance.DialogResult = System.Windows.Forms.DialogResult.OK;
                RadMessageBox.Instance.Close();
            }
        }

        /// <summary>
        /// Refuses to change order checking during a recording by cancelling the change; otherwise
        /// it only resets the inputs.
        /// </summary>
        private void checkOrderToggleSwitch_ValueChanging(object sender, Telerik.WinControls.UI.ValueChangingEventArgs e)
        {
            // InitializeCustomComponent sets the toggle before InitializeCamera creates the
            // recorder, so this handler can run while the recorder is still null.
            if (_mediaFoundationNet != null)
            {
                if (_mediaFoundationNet.IsRecording)
                {
                    if (GlobalValue.Screen.USE_AUTO_POPUP_CLOSE)
                    {
                        messageBoxTimeout("동영상 촬영중에는 검수모드 설정을 변경할 수 없습니다.", "오류", MessageBoxButtons.OK, RadMessageIcon.Error);


                    }
                    else
                    {
                        RadMessageBox.Show("동영상 촬영중에는 검수모드 설정을 변경할 수 없습니다.", "오류", MessageBoxButtons.OK, RadMessageIcon.Error);
                    }
                    initializeInputTrackingNumber();
                    e.Cancel = true;
                }
                else
                {
                    initializeInputTrackingNumber();
                }
            }
        }

        /// <summary>
        /// Opens the help page with the system's default handler.
        /// </summary>
        private void helpLabelElement_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("https://help.example/guide/78");
        }

        private void checkOrderToggleSwitch_ValueChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Paints header cells light grey and leaves other cells with their default look.
        /// </summary>
        private void productGridView_ViewCellFormatting(object sender, CellFormattingEventArgs e)
        {
            if (e.CellElement is Telerik.WinControls.UI.GridHeaderCellElement)
            {
                e.CellElement.BackColor = System.Drawing.Color.LightGray;
            }
        }

        /// <summary>
        /// Handles one product scan during a recording. Reserved codes and the tracking number are
        /// dealt with first, and then the quota is checked again. In order-checking mode the scan
        /// must match an ordered line that still has units left, and one unit moves from 수량 to 포장;
        /// otherwise any barcode is accepted, either adding a new line or raising 포장 on the first
        /// match. Each accepted unit is reported to the recorder with AddProductList, and input
        /// returns to the barcode box.
        /// </summary>
        private void packProduct(String barcode)
        {
            if (!_mediaFoundationNet.IsRecording)
            {
                barcodeTextBox.Clear();
                trackingNumberTextBox.Focus();
                return;
            }
            if (barcode == "")
            {
                initializeInputProductBarcode();
                return;
            }


            if (barcode == "2016090600001")
            {
                packAll();
                initializeInputProductBarcode();
                return;
            }
            else if (barcode == "2016090600002")
            {
                unpackAll();
                initializeInputProductBarcode();
                return;
            }
            else if (barcode == "2016090600005")
            {
                finishRecording(recording_tracking_number);
                return;
            }
            else if (barcode == "2016090600006")
            {
                cancelRecording();
                return;
            }

            if (!(GlobalValue.Database.USE_SQLITE_DB ||  GlobalValue.Database.USE_LOCAL_DB))
            {
                if( GlobalValue.Recording.MAX_PACKING_COUNT - recording_count <= 0)
                {
                    RadMessageBox.Show(String.Format("사용 가능한 촬영 횟수를 모두 사용하였습니다. ({0}회)", GlobalValue.Recording.MAX_PACKING_COUNT), "알림", MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                    return;
                }
            }

            

            log.Debug(String.Format("상품바코드 : {0}", barcode));
            if (barcode == recording_tracking_number)
            {
                if (checkOrderToggleSwitch.Value == true)
                {
                    DataRow[] order = product_dt.Select("수량 > 0");
                    if (order.Length > 0)
                    {
                        if( GlobalValue.Screen.USE_AUTO_POPUP_CLOSE )
                        {
                            messageBoxTimeout("아직 포장이 완료되지 않은 주문이 존재 합니다.", "오류", MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                        }
                        else
                        {
                            RadMessageBox.Show("아직 포장이 완료되지 않은 주문이 존재 합니다.", "오류", MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                        }
                        initializeInputProductBarcode();
                        return;
                    }
                }
                finishRecording(recording_tracking_number);
                return;
            }
            
            else
            {
                // The LIKE pattern matches by suffix, so scanning "12345" also matches a stored
                // barcode "8800012345".
                DataRow[] rows = product_dt.Select(String.Format("상품바코드 LIKE '%{0}'", barcode));
                log.Debug(String.Format("해당 상품바코드 상품수 : {0}/{1}", rows.Length, product_dt.Rows.Count));


                // 검수모드
                if (GlobalValue.WMS.ENABLE && GlobalValue.WMS.USE && checkOrderToggleSwitch.Value == true || GlobalValue.Recording.USE_ORDER_DB && checkOrderToggleSwitch.Value == true)
                {
                    // Order-checking mode applies when the toggle is on and either WMS is in use
                    // and enabled or USE_ORDER_DB is set; in this mode a barcode that is not in
                    // the order is refused.
                    if (rows.Length == 0)
                    {
                        if( GlobalValue.Screen.USE_AUTO_POPUP_CLOSE)
                        {
                            messageBoxTimeout(String.Format("주문 리스트에 없는 상품입니다. ({0})", barcode), "포장", MessageBoxButtons.OK, RadMessageIcon.Error);
                        }
                        else
                        {
                            RadMessageBox.Show(String.Format("주문 리스트에 없는 상품입니다. ({0})", barcode), "포장", MessageBoxButtons.OK, RadMessageIcon.Error);
                        }
                        
                        initializeInputProductBarcode();
                        return;
                    }
                    else
                    {
                        bool success = true;
                        // Only the first matching line with 수량 above 0 takes the unit. With two
                        // lines A (수량 2) and B (수량 1) sharing a barcode, three scans go to A, A
                        // and then B.
                        foreach (DataRow row in rows)
                        {
                            int idx = product_dt.Rows.IndexOf(row);
                            int packing = Convert.ToInt32(row["포장"]);
                            int needPacking = Convert.ToInt32(row["수량"]);
                            if (needPacking > 0)        // 미포장 수량 체크하여 포장 완료
                            {
                                product_dt.Rows[idx]["포장"] = packing + 1;
                                product_dt.Rows[idx]["수량"] = needPacking - 1;
                                productGridView.CurrentRow = productGridView.Rows[idx];
                                // success ends up true only when no matching line had anything
                                // left, which leads to the already-packed message.
                                success = false;
                                // Kind 0 reports a product by its code and name; serials use kind
                                // 1, and barcodes without a code use kind 2.
                                _mediaFoundationNet.AddProductList(0, product_dt.Rows[idx]["상품코드"].ToString(), product_dt.Rows[idx]["상품명"].ToString(), 1);
                                break;
                            }
                        }
                        if (success)
                        {
                            if (GlobalValue.Screen.USE_AUTO_POPUP_CLOSE)
                            {
                                messageBoxTimeout(String.Format("이미 포장이 완료된 상품입니다. ({0})", barcode), "포장", MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                            }
                            else
                            {
                                RadMessageBox.Show(String.Format("이미 포장이 완료된 상품입니다. ({0})", barcode), "포장", MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                            }
                            initializeInputProductBarcode();
                            return;
                        }
                        if (GlobalValue.Recording.USE_FINISH_WHEN_CHECK_ALL)
                        {
                            // When USE_FINISH_WHEN_CHECK_ALL is set and every line reaches 0, the
                            // recording finishes after a one-second pause on the UI thread.
                            if (product_dt.Select("수량 <> 0").Length == 0)
                            {
                                System.Threading.Thread.Sleep(1000);
                                finishRecording(recording_tracking_number);
                                return;
                            }
                        }
                    }
                }
                else // 일반모드
                {
                    if (rows.Length == 0)
                    {
                        // An unknown barcode becomes a new line with 수량 0 and 포장 1, so the green
                        // formatting marks it at once; the product master, when used, supplies its
                        // code and name.
                        DataRow row = product_dt.NewRow();
                        row["상품코드"] = "";
                        row["상품바코드"] = barcode;
                        row["상품명"] = barcode;
                        row["수량"] = 0;
                        row["포장"] = 1;

                        



                        if (GlobalValue.Product.USE_PRODUCT_DB)
                        {
                            DataRow[] product = product_list_dt.Select(String.Format("barcode LIKE '%{0}'", barcode));
                            log.Debug(string.Format("바코드 매칭 상품 수: {0}", product.Length));
                            if(product.Length > 0)
                            {
                                row["상품코드"] = product[0]["code"];
                                row["상품명"] = product[0]["name"];
                            }
                        }

                        row["상품"] = String.Format("<html>{0}<br><color=0,0,0>{1}</html>", row["상품바코드"], row["상품명"]);
                        product_dt.Rows.Add(row);
                        productGridView.BestFitColumns(BestFitColumnMode.AllCells);
                        productGridView.CurrentRow = productGridView.Rows[product_dt.Rows.Count - 1];

                        // Lines with a product code are reported by code and name, and lines
                        // without one are reported by barcode with kind 2.
                        if( row["상품코드"].ToString() != "")       // 상품리스트에 존제하면 바코드 대신 상품코드로 SET
                        {
                            _mediaFoundationNet.AddProductList(0, row["상품코드"].ToString(), row["상품명"].ToString(), 1);
                        }
                        else
                        {
                            _mediaFoundationNet.AddProductList(2, row["상품바코드"].ToString(), "", 1);
                        }
                        
                    }
                    else
                    {
                        // An existing line only has 포장 raised; 수량 is not touched in this mode.
                        int idx = product_dt.Rows.IndexOf(rows[0]);
                        int packing = Convert.ToInt32(rows[0]["포장"]);
                        product_dt.Rows[idx]["포장"] = packing + 1;
                        productGridView.CurrentRow = productGridView.Rows[idx];

                        if (product_dt.Rows[idx]["상품코드"].ToString() != "")       // 상품리스트에 존제하면 바코드 대신 상품코드로 SET
                        {
                            _mediaFoundationNet.AddProductList(0, product_dt.Rows[idx]["상품코드"].ToString(), product_dt.Rows[idx]["상품명"].ToString(), 1);
                        }
                        else
                        {
                            _mediaFoundationNet.AddProductList(2, product_dt.Rows[idx]["상품바코드"].ToString(), "", 1);
                        }

                    }
                }
            }
            initializeInputProductBarcode();
        }

        /// <summary>
        /// Packs the rest of the grid's current line in one step when WMS is in use and enabled, or
        /// when USE_ORDER_DB is set with the toggle on; the WMS branch does not look at the toggle.
        /// For example, 수량 3 and 포장 1 become 0 and 4, and the recorder is told about 3 units. It
        /// does nothing in general mode or on an empty grid, and it works on CurrentRow, which
        /// packProduct moves to each scanned line.
        /// </summary>
        private void packAll()
        {
            if (product_dt.Rows.Count == 0)
            {
                return;
            }
            if (GlobalValue.WMS.USE && GlobalValue.WMS.ENABLE || GlobalValue.Recording.USE_ORDER_DB && checkOrderToggleSwitch.Value == true)
            {
                DataRowView dataRowView = (DataRowView)productGridView.CurrentRow.DataBoundItem;
                int idx = product_dt.Rows.IndexOf(dataRowView.Row);
                var needPacking = Convert.ToInt32(product_dt.Rows[idx]["수량"]);
                var packing = Convert.ToInt32(product_dt.Rows[idx]["포장"]);
                product_dt.Rows[idx]["수량"] = 0;
                product_dt.Rows[idx]["포장"] = packing + needPacking;
                _mediaFoundationNet.AddProductList(0, product_dt.Rows[idx]["상품코드"].ToString(), product_dt.Rows[idx]["상품명"].ToString(), needPacking);
            }
        }


        /// <summary>
        /// Reverses the grid's current line. In the order modes 포장 moves back into 수량, so 수량 0 and
        /// 포장 4 become 4 and 0. In general mode the line is removed from the table. Either way the
        /// recorder is told to remove that product.
        /// </summary>
        private void unpackAll()
        {
            if (product_dt.Rows.Count == 0)
            {
                return;
            }

            if (GlobalValue.WMS.USE && GlobalValue.WMS.ENABLE || GlobalValue.Recording.USE_ORDER_DB && checkOrderToggleSwitch.Value == true)
            {
                DataRowView dataRowView = (DataRowView)productGridView.CurrentRow.DataBoundItem;
                int idx = product_dt.Rows.IndexOf(dataRowView.Row);

                var packing = Convert.ToInt32(product_dt.Rows[idx]["포장"]);
                var needPacking = Convert.ToInt32(product_dt.Rows[idx]["수량"]);
                product_dt.Rows[idx]["수량"] = needPacking + packing;
                product_dt.Rows[idx]["포장"] = 0;
                _mediaFoundationNet.RemoveProductList(0, product_dt.Rows[idx]["상품코드"].ToString(), product_dt.Rows[idx]["상품명"].ToString(), 0);      // 0 으로 하면 다 지움
            }
            else
            {
                DataRowView dataRowView = (DataRowView)productGridView.CurrentRow.DataBoundItem;
                int idx = product_dt.Rows.IndexOf(dataRowView.Row);
                _mediaFoundationNet.RemoveProductList(0, product_dt.Rows[idx]["상품코드"].ToString(), product_dt.Rows[idx]["상품명"].ToString(), 0);      // 0 으로 하면 다 지움
                // Rows added with Rows.Add and never accepted are in the Added state, so Delete
                // removes them from the table at once instead of only marking them.
                product_dt.Rows[idx].Delete();
            }
        }



        /// <summary>
        /// Loads this customer's product_list rows into product_list_dt; the lookups use its code,
        /// barcode and name columns.
        /// </summary>
        private void LoadPorductList()
        {
            String queryProduct = String.Format("SELECT * FROM product_list WHERE customer_id = '{0}'", EscapeSqlValue(GlobalValue.Customer.ID));
            if (GlobalValue.Database.USE_SQLITE_DB)
            {
                SQLite sqlite = new SQLite(GlobalValue.Database.SQLITE_CONNTECTION_STRING);
                product_list_dt = sqlite.QueryEx(queryProduct);
            }
            else
            {
                MySQL mysql = new MySQL(GlobalValue.Database.DATA_CONNECTION_STRING);
                product_list_dt =mysql.QueryEx(queryProduct);
            }

        }

        /// <summary>
        /// Enter in the serial box adds the typed serial.
        /// </summary>
        private void serialTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                addSerialNumber(serialTextBox.Text);
            }
        }

        /// <summary>
        /// Adds a serial only during a recording, and only once: a duplicate shows a message and is
        /// dropped, while a new one becomes a checked item and is reported to the recorder with
        /// kind 1. Both paths clear the serial box and return focus to the product barcode box.
        /// </summary>
        private void addSerialNumber(string serialNumber)
        {
            if (!_mediaFoundationNet.IsRecording)
            {
                serialTextBox.Clear();
                initializeInputTrackingNumber();
                return;
            }
            
            if (serialCheckedDropDownList.Items.IndexOf(serialNumber) >= 0)
            {
                if (GlobalValue.Screen.USE_AUTO_POPUP_CLOSE)
                {
                    messageBoxTimeout(String.Format("이미 등록된 시리얼 번호입니다. ({0})", serialNumber), "포장", MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                }
                else
                {
                    RadMessageBox.Show(String.Format("이미 등록된 시리얼 번호입니다. ({0})", serialNumber), "포장", MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                }
                    

                serialTextBox.Clear();
                initializeInputProductBarcode();
                return;
            }
            Telerik.WinControls.UI.RadCheckedListDataItem item = new Telerik.WinControls.UI.RadCheckedListDataItem();
            item.Text = serialNumber;
            item.Checked = true;
            serialCheckedDropDownList.Items.Add(item);
            _mediaFoundationNet.AddProductList(1, serialNumber, "", 1);
            serialTextBox.Clear();
            initializeInputProductBarcode();
        }

        private void initializeSerialList()
        {
            // 클리어
            serialCheckedDropDownList.Items.Clear();
        }

        /// <summary>
        /// Unchecking a serial removes it from the list and from the recorder. The list removal is
        /// deferred to a one-shot 10 ms timer, so the collection changes after this event handler
        /// returns rather than while it runs; the recorder is told at once.
        /// </summary>
        private void serialCheckedDropDownList_ItemCheckedChanged(object sender, Telerik.WinControls.UI.RadCheckedListDataItemEventArgs e)
        {
            if (!e.Item.Checked)
            {
                System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
                timer.Interval = 10;
                timer.Tick += (object s, EventArgs args) =>
                {
                    serialCheckedDropDownList.Items.Remove(e.Item);
                    timer.Stop();
                };
                timer.Start();

                _mediaFoundationNet.RemoveProductList(1, e.Item.Text, "", 1);
            }
        }




        /// <summary>
        /// Returns the size in kilobytes, rounded up: 1025 bytes gives 2, and both an empty file
        /// and a missing file give 0.
        /// </summary>
        private int MediaSize(String file)
        {
            int sizeKByte = 0;

            string fileName = String.Format(@"{0}\{1}", GlobalValue.Recording.SAVE_PATH, file);
            if (File.Exists(fileName))
            {
                sizeKByte = Convert.ToInt32(Math.Ceiling((double)new FileInfo(fileName).Length / 1024));
            }

            return sizeKByte;
        }


        /// <summary>
        /// Reads the shell's System.Media.Duration, which counts 100-nanosecond units, and formats
        /// it as HH:mm:ss. Multiplying by 0.0001 gives milliseconds and dividing by 1000 gives
        /// seconds, so 1,234,567,890 units are 123.4 s, truncated to 123 and shown as 00:02:03. A
        /// missing file or a value that does not parse yields "00:00:00", and hours wrap at 24.
        /// </summary>
        private string MediaDuration(String file)
        {
            string duration = "00:00:00";
            string fileName = String.Format(@"{0}\{1}", GlobalValue.Recording.SAVE_PATH, file);
            if (File.Exists(fileName))
            {
                ShellObject shell = ShellFile.FromFilePath(fileName);

                double d;
                Double.TryParse(shell.Properties.System.Media.Duration.Value.ToString(), out d);

                var ssMax = Convert.ToInt32(Math.Truncate((d * 0.0001) / 1000));

                int seconds = ssMax % 60;
                int minutes = (ssMax / 60) % 60;
                int hours = (ssMax / 60 / 60) % 24;

                duration = String.Format("{0:D2}:{1:D2}:{2:D2}", hours, minutes, seconds);
            }

            return duration;
        }


        /// <summary>
        /// Asks the plugin up to twice whether the Edge browser is ready. After each failed check
        /// it runs IxnoRiaEdge.exe from the program folder and waits for it to exit. The
        /// result is that of the last check, and any exception turns into a failed result carrying
        /// its message.
        /// </summary>
        private TaskResult InitializeEdgeBrowser()
        {
            TaskResult result = new TaskResult();

            int checkCount = 2;

            try
            {
                for (int i = 0; i < checkCount; i++)
                {
                    var pResult = wms_manager.Execute("CheckEdgeBrowser", null);
                    result.Success = pResult.Item1;
                    result.Message = pResult.Item2;
                    if (result.Success)
                    {
                        break;
                    }
                    log.Debug(String.Format("InitializeEdgeBrowser : {0}({1})", result.Success, result.Message));

                    string exe = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
                    log.Debug(exe + @"\IxnoRiaEdge.exe");

                    Process process = new Process()
                    {
                        StartInfo = {
                            FileName = exe + @"\IxnoRiaEdge.exe",
                            UseShellExecute = true
                        }
                    };
                    process.Start();
                    // This runs from the Shown handler, so the form stays unresponsive until the
                    // helper process ends and the loop checks again.
                    process.WaitForExit();
                }
            }
            catch (Exception e)
            {
                result.Success = false;
                result.Message = e.Message;
            }
            log.Debug(String.Format("InitializeEdgeBrowser 결과 : 성공{0}({1})", result.Success, result.Message));

            return result;
        }


        /// <summary>
        /// Asks the plugin for the order of a tracking number and returns only the text part of the
        /// reply. startRecording parses that text as Orders JSON and learns success from its own
        /// Success field.
        /// </summary>
        private String OrderList(String trackingNumber)
        {
            var pResult = wms_manager.Execute("OrderList", GlobalValue.WMS.ID, trackingNumber);
            String result = pResult.Item2;
            log.Debug(result);
            return result;
        }

        /// <summary>
        /// Sends the serialized Updates payload to the plugin and wraps its flag and message in a
        /// TaskResult.
        /// </summary>
        private TaskResult Update(String updateJson)
        {
            var pResult = wms_manager.Execute("Update", updateJson);
            bool success = pResult.Item1;
            String message = pResult.Item2;
            log.Debug(message);
            return new TaskResult() { Success = success, Message = message };
        }

        /// <summary>
        /// Disposes the designer components when called with disposing true; the recorder itself is
        /// released in FormClosing.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
