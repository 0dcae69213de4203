/*
 * Runs a return-recording station: scanning a return tracking number writes a '반품' row to
 * packing_record and starts a Media Foundation recording named after that number. While the
 * recording runs, product barcodes and serial numbers are checked against an order grid and each
 * scan is reported to the recorder. The recording ends on a finish command barcode, the finish
 * button, a second scan of the same tracking number, the auto-stop timer, or once every ordered
 * item is counted. Finishing stops the recorder and writes the file's size, duration, serials and
 * URL back to the row. It can also send a JSON update to a WMS plug-in loaded by reflection and
 * queue the file for folder sync. Most actions are gated on _mediaFoundationNet.IsRecording, and
 * per-recording state lives in product_dt, IS_ORDER_EXIST, wms_orders and the text boxes until
 * finish, cancel or clear resets them.
 */
using log4net;
using log4net.Repository.Hierarchy;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Diagnostics;
using Microsoft.WindowsAPICodePack.Shell;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using VideoRecorder;
using IxnoRia.TelbeMex;
using System.IO;
using IxnoRia.Common;
using IxnoRia.GlobalValues;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using System.Media;

namespace IxnoRia.Unpacking
{
    public partial class UnpackingRecordForm_MediaFoundation2 : Telerik.WinControls.UI.RadForm
    {
        /// <summary>
        /// Named after the declaring type; the constructor sets this logger's level from
        /// Logging.LOG_LEVEL before any other setup runs.
        /// </summary>
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        private bool _form_shown = false;
        private FileSync _fileSync;
        /// <summary>
        /// Holds only the file name, "&lt;tracking number&gt;.mp4", without SAVE_PATH.
        /// StartRecording sets it, and finishPacking reads it for size, duration, the database row,
        /// the WMS update and the sync queue.
        /// </summary>
        private string mp4_file_name = "";
        /// <summary>
        /// Backs productGridView. Columns 상품코드, 상품바코드, 상품명, 수량 and 반품 are defined in
        /// InitializeGridView. Rows come from searchOrder or are created by packProduct, and
        /// finish, cancel and clear empty it.
        /// </summary>
        private DataTable product_dt;
        /// <summary>
        /// Loaded by LoadPorductList only when USE_PRODUCT_DB is set; otherwise it stays null, and
        /// every lookup into it is guarded by the same flag.
        /// </summary>
        private DataTable product_list_dt;
        /// <summary>
        /// True only when the video device, the audio device and the exact resolution string were
        /// all found in PackingRecordForm_Load; the recording methods refuse to act without it.
        /// </summary>
        private bool camera_success = false;
        private bool camera_success_video = false;
        private bool camera_success_audio = false;
        private bool camera_success_resolution = false;

        /// <summary>
        /// Set when searchOrder loads a matching order. It switches packProduct into strict mode,
        /// where only rows from the order are counted down; cancel, finish and clear reset it.
        /// </summary>
        private bool IS_ORDER_EXIST = false;
        /// <summary>
        /// Starts as this month's row count from PackingCount and rises by one at each
        /// StartRecording. In MySQL server mode it is compared with MAX_PACKING_COUNT to refuse new
        /// recordings.
        /// </summary>
        private int recording_count = 0;
        /// <summary>
        /// Combined with Setting.VOICE_NOTIFICATION to decide whether PlayWav runs for start,
        /// finish and cancel.
        /// </summary>
        private bool SPEAKER_ON = true;
        /// <summary>
        /// Kept in a field so PlayWav can stop and dispose the previous sound before playing the
        /// next one.
        /// </summary>
        private SoundPlayer soundPlayer;
        /// <summary>
        /// The executing assembly, read by PlayWav for embedded wav resources named like
        /// "IxnoRia.Sound.unpacking_start.wav".
        /// </summary>
        private System.Reflection.Assembly assembly;

        //WMS Varialbles
        private System.Reflection.Assembly wms_assembly;
        /// <summary>
        /// Holds the type "&lt;WMS.CODE&gt;.WMS" from the plug-in DLL. Every plug-in call goes
        /// through GetMethod or GetProperty on this type and wms_object.
        /// </summary>
        private Type wms_type;
        private object wms_object;
        private string wms_dll_file = "";
        /// <summary>
        /// Read from the plug-in's Type property. The value "WEB" makes PackingRecordForm_Shown run
        /// InitializeEdgeBrowser before the form can be used.
        /// </summary>
        private string wms_run_type = "";
        /// <summary>
        /// Chooses between the awaited calls (OrderListAsync, UpdateAsync) and the direct calls
        /// (OrderList, Update) in searchOrder and finishPacking.
        /// </summary>
        private bool wms_async = false;

        /// <summary>
        /// Tracks which of the two layouts OnSizeChanged last applied when the maximize command was
        /// intercepted.
        /// </summary>
        private bool FORM_MAXIMIZED = false;

        private System.ComponentModel.IContainer components = null;
        private RadStatusStrip radStatusStrip1;
        private RadLabelElement statusText;
        private RadSplitContainer radSplitContainer1;
        private SplitPanel splitPanel1;
        private RadSplitContainer radSplitContainer2;
        private SplitPanel splitPanel3;
        private SplitPanel splitPanel4;
        private SplitPanel splitPanel2;
        private RadSplitContainer radSplitContainer3;
        private SplitPanel splitPanel5;
        private SplitPanel splitPanel6;
        private RadPageView cameraPageView;
        private RadPageView customerPageView;
        private RadPageView productPageView;
        private RadPageView barcodePageView;
        private RadPageViewPage cameraPageViewPage;
        private RadPageViewPage customerPageViewPage;
        private RadPageViewPage productPageViewPage;
        private RadPageViewPage barcodePageViewPage;
        private RadTextBox commentTBox;
        private RadTextBox addressTBox;
        private RadTextBox customerTBox;
        private RadTextBox phone1TBox;
        private RadTextBox orderNumberTBox;
        private RadLabel radLabel6;
        private RadLabel radLabel5;
        private RadLabel radLabel4;
        private RadLabel radLabel3;
        private RadLabel radLabel2;
        private RadButton trackingNumberBtn;
        private RadTextBox trackingNumberTBox;
        private RadLabel radLabel1;
        private RadGridView productGridView;
        private Telerik.WinControls.Themes.Office2013LightTheme office2013LightTheme1;
        private CommandBarSeparator compressorSeparator;
        private RadLabelElement compressorLabelElement;
        private RadButton barcodeBtn;
        private RadTextBox barcodeTBox;
        private RadLabel radLabel7;
        private CommandBarSeparator noticeSeparator;
        private RadLabelElement speakerLabelElement;
        private RadLabelElement warningLabelElement;
        private RadLabelElement errorLabelElement;
        private RadLabelElement videoSyncLabelElement;
        private RadLabelElement videoLabelElement;
        private RadProgressBarElement usedCountProgressBarElement;
        private CommandBarSeparator orderSyncSeparator;
        private CommandBarSeparator commandBarSeparator3;
        private RadButton unpackAllButton;
        private RadButton packAllButton;
        private RadButton finishButton;
        private RadButton cancelButton;
        private RadButtonElement helpButtonElement;
        private RadDesktopAlert radDesktopAlert;
        private RadLabelElement orderDataLabelElement;
        private RadLabelElement productDataLabelElement;
        private RadLabelElement productNameLabelElement;
        private RadTextBox returnTrackingNumberTextBox;
        private RadLabel radLabel8;
        private RadButton returnTrackingBtn;
        private RadButton deleteSerialButton;
        private RadCheckedDropDownList serialCheckedDropDownList;
        private RadButton serialBtn;
        private RadTextBox serialTextBox;
        private RadLabel radLabel9;
        private CommandBarSeparator productSyncSeparator;
        private CommandBarSeparator nameChangeSeparator;
        private CommandBarSeparator videoSyncSeparator;
        private RadLabel cameraLabel;
        private RadLabel resolutionLabel;
        private RadPanel previewPanel;
        private RadButton clearButton;

        /// <summary>
        /// These delegates let InputBarcode, InputTrackingNumber and SetUsedCountSize re-invoke
        /// themselves on the UI thread when called from another thread.
        /// </summary>
        private delegate void InputBarcodeCallBack(string barcode);
        private delegate void InputTrackingNumberCallBack(string barcode);
        private delegate void SetUsedStorageSizeCallBack(bool warning, bool error, string text, int usedSizePercent);

        /// <summary>
        /// Result of the plug-in Update and CheckEdgeBrowser calls. The async paths copy the
        /// Success and Message properties from the plug-in's own TaskResult type into this one by
        /// reflection.
        /// </summary>
        public class TaskResult
        {
            public bool Success { get; set; } = true;
            public string Message { get; set; } = "";
        }

        /// <summary>
        /// Target of JsonConvert.DeserializeObject for the JSON string returned by the plug-in's
        /// OrderList. When Success is false, Message is shown; an empty Product list is treated as
        /// "order not found".
        /// </summary>
        public class Orders
        {
            public bool Success { get; set; } = true;
            public string Message { get; set; } = "";
            public string OrderTime { get; set; } = "";
            public string OrderNumber { get; set; } = "";
            public string ConfirmNumber { get; set; } = "";
            public string Market { get; set; } = "";
            public string Carrier { get; set; } = "";
            public string TrackingNumber { get; set; } = "";
            public Customer Customer { get; set; }
            public List<Products> Product { get; set; }
        }

        public class Customer
        {
            public string Name { get; set; } = "";
            public string Phone { get; set; } = "";
            public string Address { get; set; } = "";
            public string Memo { get; set; } = "";
        }

        public class Products
        {
            public string OrderNumber { get; set; } = "";
            public string Code { get; set; } = "";
            public string Number { get; set; } = "";
            public string Barcode { get; set; } = "";
            public string Name { get; set; } = "";
            public string Option { get; set; } = "";
            public int Quantity { get; set; }
        }

        /// <summary>
        /// Serialized with Formatting.Indented and passed as a string to the plug-in's Update in
        /// finishPacking. Newtonsoft writes property names as they are declared, so customer and
        /// video appear in lower case in the JSON.
        /// </summary>
        public class Updates
        {
            public string Type { get; set; } = "";
            public Customer customer { get; set; }
            public Video video { get; set; }
            public string OrderNumber { get; set; } = "";
            public string ConfirmNumber { get; set; } = "";
            public string Market { get; set; } = "";
            public string Carrier { get; set; } = "";
            public string TrackingNumber { get; set; } = "";
            public string Serial { get; set; } = "";
            
        }

         /// <summary>
         /// Filled in finishPacking. Size is the file length in KB rounded up by MediaSize, and
         /// Length is the "HH:mm:ss" string from MediaDuration.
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
        /// The last order loaded from the plug-in. It is reset to null after a failed lookup and
        /// after finishPacking sends its update; when it is null, the update carries empty order
        /// and customer fields.
        /// </summary>
        private Orders wms_orders = null;


        #region 촬영 설정
        /// <summary>
        /// Counts one-second ticks while a timed message box is open; messageboxTimer_tick compares
        /// it with Screen.AUTO_POPUP_CLOSE_TIME.
        /// </summary>
        private int messagebox_timer_count = 0;
        private System.Windows.Forms.Timer messagebox_timer = null;
        /// <summary>
        /// The button caption saved on the first tick, so each later tick can append the countdown
        /// to the original text and not to the previous countdown.
        /// </summary>
        private string messagebox_button_text = "";
        /// <summary>
        /// Tick length in milliseconds. At 1000, messagebox_timer_count equals the seconds elapsed.
        /// </summary>
        private int messagebox_internal = 1000;
        #endregion


        #region 자동 종료 설정
        /// <summary>
        /// Created only when USE_AUTO_STOP is set, so every use of it is guarded by that flag.
        /// </summary>
        private System.Windows.Forms.Timer recording_timer = null;
        #endregion


        #region 레코딩 설정
        private MediaFoundationNet _mediaFoundationNet = null;
        #endregion

        /// <summary>
        /// Applies theme colours, fixes the three splitters, hides the page-view strip buttons and
        /// sets up the desktop alert so it stays until CloseDesktopAlert hides it. Status-bar
        /// labels are shown to match the configured order, product and sync features.
        /// </summary>
        private void InitializeCustomComponent()
        {
            this.FormElement.TitleBar.FillPrimitive.GradientStyle = Telerik.WinControls.GradientStyles.Solid;
            this.FormElement.TitleBar.FillPrimitive.BackColor = IxnoRia.GlobalValues.FormSetting.ChildFormColor;
            this.FormElement.TitleBar.FillPrimitive.NumberOfColors = 1;
            this.FormElement.Border.ForeColor = IxnoRia.GlobalValues.FormSetting.ChildFormBorderColor;
            this.splitPanel2.SizeInfo.MaximumSize = new Size(220, 0);
            this.splitPanel6.SizeInfo.MaximumSize = new Size(0, 317);

            radSplitContainer1.Splitters[0].Fixed = true;
            radSplitContainer2.Splitters[0].Fixed = true;
            radSplitContainer3.Splitters[0].Fixed = true;
            radSplitContainer1.SplitterWidth = 4;
            radSplitContainer2.SplitterWidth = 4;
            radSplitContainer3.SplitterWidth = 4;
            ((RadPageViewStripElement)cameraPageView.ViewElement).StripButtons = StripViewButtons.None;
            ((RadPageViewStripElement)customerPageView.ViewElement).StripButtons = StripViewButtons.None;
            ((RadPageViewStripElement)productPageView.ViewElement).StripButtons = StripViewButtons.None;
            ((RadPageViewStripElement)barcodePageView.ViewElement).StripButtons = StripViewButtons.None;

            radDesktopAlert.AutoClose = false;
            radDesktopAlert.ShowOptionsButton = false;
            radDesktopAlert.ShowPinButton = false;
            radDesktopAlert.Popup.AlertElement.CaptionElement.CaptionGrip.Font = new Font("맑은 고딕", 10, FontStyle.Bold);

            radDesktopAlert.Popup.AlertElement.ContentElement.Font = new Font("맑은 고딕", 11, FontStyle.Bold);

            radDesktopAlert.Popup.AlertElement.BackColor = IxnoRia.GlobalValues.FormSetting.ParentFormColor;
            radDesktopAlert.Popup.AlertElement.BorderColor = IxnoRia.GlobalValues.FormSetting.ParentFormBorderColor;

            // Order lookup needs either an enabled WMS plug-in or the local order table. Without
            // both, the outbound tracking box and its button are disabled, and only the return
            // tracking flow stays usable.
            if ((IxnoRia.GlobalValues.GlobalValue.WMS.USE && IxnoRia.GlobalValues.GlobalValue.WMS.ENABLE) || GlobalValues.GlobalValue.Recording.USE_ORDER_DB)
            {
                orderSyncSeparator.Visibility = ElementVisibility.Visible;
                orderDataLabelElement.Visibility = ElementVisibility.Visible;
            }
            else
            {
                trackingNumberTBox.Enabled = false;
                trackingNumberBtn.Enabled = false;
            }

            if (IxnoRia.GlobalValues.GlobalValue.Product.USE_PRODUCT_DB)
            {
                productSyncSeparator.Visibility = ElementVisibility.Visible;
                productDataLabelElement.Visibility = ElementVisibility.Visible;
            }

            if (IxnoRia.GlobalValues.GlobalValue.Product.USE_PRODUCT_DB && IxnoRia.GlobalValues.GlobalValue.Product.REPLACE_NAME_WITH_DB)
            {
                nameChangeSeparator.Visibility = ElementVisibility.Visible;
                productNameLabelElement.Visibility = ElementVisibility.Visible;
            }

            if (IxnoRia.GlobalValues.GlobalValue.Recording.USE_VIDEO_SYNC)
            {
                videoSyncSeparator.Visibility = ElementVisibility.Visible;
                videoSyncLabelElement.Visibility = ElementVisibility.Visible;
            }

            // Stored so PlayWav can load embedded sounds without looking up the assembly on each
            // call.
            assembly = System.Reflection.Assembly.GetExecutingAssembly();



            if (GlobalValues.GlobalValue.Recording.USE_AUTO_STOP)
            {
                recording_timer = new System.Windows.Forms.Timer();
                // STOP_TIMEOUT is in minutes; for example, 10 becomes 10 × 60 × 1000 = 600000 ms
                // between ticks.
                recording_timer.Interval = GlobalValues.GlobalValue.Recording.STOP_TIMEOUT * 60 * 1000;
                recording_timer.Tick += Recording_timer_Tick;
            }
        }
        /// <summary>
        /// Runs after STOP_TIMEOUT minutes of recording and asks whether to stop through
        /// messageBoxTimeout. If nobody answers within AUTO_POPUP_CLOSE_TIME seconds, the box
        /// closes with OK and the recording is finished. Cancel returns without stopping the timer,
        /// so the question comes back after another full interval.
        /// </summary>
        private void Recording_timer_Tick(object sender, EventArgs e)
        {
            log.Debug(string.Format("레코딩 타이머 종료 ({0})", recording_timer.Interval));
            System.Windows.Forms.DialogResult result = messageBoxTimeout(string.Format("지정된 최대 레코딩 시간 ({0}분) 되었습니다. 레코딩을 종료하시겠습니까?", GlobalValues.GlobalValue.Recording.STOP_TIMEOUT), "오류", System.Windows.Forms.MessageBoxButtons.OKCancel, Telerik.WinControls.RadMessageIcon.Error);
            log.Debug(string.Format("DialogResult : {0}", result));
            if(result == System.Windows.Forms.DialogResult.Cancel)
            {
                return;
            }
            recording_timer.Stop();
            if (_mediaFoundationNet.IsRecording)
            {
                finishPacking();
            }
        }

        /// <summary>
        /// InitializeComponent must run first because the later steps touch designer controls.
        /// PackingCount runs last and queries the database while the form is being built, before it
        /// is shown.
        /// </summary>
        public UnpackingRecordForm_MediaFoundation2()
        {
            Logger root = (Logger)log.Logger;
            root.Level = GlobalValues.GlobalValue.Logging.LOG_LEVEL;

            InitializeComponent();
            InitializeCustomComponent();
            InitializeGridView();
            InitializeFileSync();
            InitializeCamera();
            PackingCount();

        }
        /// <summary>
        /// The two events only show and collapse the compressor label in the status strip while
        /// FileSync reports that it is working.
        /// </summary>
        private void InitializeFileSync()
        {
            _fileSync = new FileSync();

            _fileSync.startFileSyncEvent += _fileSync_startFileSyncEvent;
            _fileSync.finishFileSyncEvent += _fileSync_finishFileSyncEvent;
        }

        private void _fileSync_startFileSyncEvent()
        {
            compressorSeparator.Visibility = ElementVisibility.Visible;
            compressorLabelElement.Visibility = ElementVisibility.Visible;
        }
        private void _fileSync_finishFileSyncEvent()
        {
            compressorSeparator.Visibility = ElementVisibility.Collapsed;
            compressorLabelElement.Visibility = ElementVisibility.Collapsed;
        }
        /// <summary>
        /// Only creates the recorder; devices are checked and the preview is bound in
        /// PackingRecordForm_Load.
        /// </summary>
        private void InitializeCamera()
        {
            _mediaFoundationNet = new MediaFoundationNet();
        }
        /// <summary>
        /// The column names added here are the keys used by every DataTable.Select and row access
        /// elsewhere in the form, so renaming one means changing all of those strings.
        /// </summary>
        private void InitializeGridView()
        {
            product_dt = new DataTable();
            product_dt.Columns.Add("상품코드", typeof(String));
            product_dt.Columns.Add("상품바코드", typeof(String));
            product_dt.Columns.Add("상품명", typeof(String));
            product_dt.Columns.Add("수량", typeof(Int32));
            product_dt.Columns.Add("반품", typeof(Int32));

            productGridView.DataSource = product_dt;

            // Applies centre alignment to every column first; the product-name column is then set
            // back to left alignment.
            for (int i = 0; i < productGridView.ColumnCount; i++)
            {
                productGridView.Columns[i].TextAlignment = ContentAlignment.MiddleCenter;
            }

            productGridView.Columns["상품명"].TextAlignment = ContentAlignment.MiddleLeft;
            productGridView.Columns["상품코드"].IsVisible = false;

            productGridView.Columns["상품코드"].MinWidth = 60;
            productGridView.Columns["상품바코드"].MinWidth = 130;
            productGridView.Columns["상품바코드"].MaxWidth = 130;
            productGridView.Columns["상품명"].MinWidth = 100;
            productGridView.Columns["수량"].MinWidth = 50;
            productGridView.Columns["수량"].MaxWidth = 50;
            productGridView.Columns["반품"].MinWidth = 50;
            productGridView.Columns["반품"].MaxWidth = 50;

            productGridView.TableElement.TableHeaderHeight = 35;
            productGridView.TableElement.RowHeight = 35;
            productGridView.BestFitColumns(BestFitColumnMode.AllCells);

            Telerik.WinControls.Localization.LocalizationProvider<Telerik.WinControls.UI.Localization.RadGridLocalizationProvider>.CurrentProvider = new Common.GridViewLocalization();
            // Turns the whole row PaleGreen when 수량 equals 0, so a row whose ordered items have
            // all been scanned back stands out.
            ConditionalFormattingObject c3 = new ConditionalFormattingObject("Pakced", ConditionTypes.Equal, "0", "", true);
            c3.RowBackColor = Color.PaleGreen;
            this.productGridView.Columns["수량"].ConditionalFormattingObjectList.Add(c3);

        }

        /// <summary>
        /// Builds literal text for the SQL strings in this form. Single quotes are doubled for both
        /// databases, and backslashes are doubled only when MySQL is in use, because MySQL reads a
        /// backslash as an escape inside quotes. For example, O'K\1 becomes O''K\\1 for MySQL and
        /// O''K\1 for SQLite. Convert.ToString turns null into an empty string.
        /// </summary>
        private static string SqlEscape(object value)
        {
            string text = Convert.ToString(value);
            if (!IxnoRia.GlobalValues.GlobalValue.Database.USE_SQLITE_DB)
            {
                text = text.Replace("\\", "\\\\");
            }
            return text.Replace("'", "''");
        }

        /// <summary>
        /// Also called from the constructor, so a database failure here surfaces while the form is
        /// still being built.
        /// </summary>
        private void PackingCount()
        {
            // Usage counting is hidden for local or SQLite storage, and SetUsedCountSize returns
            // early for both. The count query still runs.
            if (GlobalValues.GlobalValue.Database.USE_LOCAL_DB || GlobalValues.GlobalValue.Database.USE_SQLITE_DB)
            {
                noticeSeparator.Visibility = ElementVisibility.Collapsed;
                videoLabelElement.Visibility = ElementVisibility.Collapsed;
                usedCountProgressBarElement.Visibility = ElementVisibility.Collapsed;
            }
            IxnoRia.TelbeMex.MySQL mySQL = new TelbeMex.MySQL();
            log.Debug(string.Format("최대 촬영 가능 수 : {0}", GlobalValues.GlobalValue.Recording.MAX_PACKING_COUNT));
            // Takes "now" from the MySQL server so the month boundaries follow the server clock
            // rather than the PC clock.
            string query = "SELECT NOW()";

            DateTime now = Convert.ToDateTime(mySQL.Query(query).Rows[0]["NOW()"]);
            log.Debug(string.Format("현재 시간 : {0}", now.ToString("yyyy-MM-dd HH:mm:ss")));

            // The range runs from day 1 at 00:00:00 to 23:59:59 on the month's last day, using
            // DaysInMonth for the end day.
            string from_date = string.Format("{0}-{1}-01 00:00:00", now.Year, now.Month);
            // The month is written without zero padding, so a month below ten appears as a single
            // digit in both bounds.
            string to_date = string.Format("{0}-{1}-{2} 23:59:59", now.Year, now.Month, DateTime.DaysInMonth(now.Year, now.Month));


            // Counts rows of every type for the customer; the date filter added below limits the
            // count to the current month.
            query = string.Format("SELECT COUNT(seq) FROM packing_record WHERE customer_id = '{0}'", SqlEscape(GlobalValues.GlobalValue.Customer.ID));
            if (IxnoRia.GlobalValues.GlobalValue.Database.USE_SQLITE_DB)
            {
                query = query + string.Format(" AND record_time between datetime('{0}') and datetime('{1}')", from_date, to_date);
                SQLite sqlite = new TelbeMex.SQLite(IxnoRia.GlobalValues.GlobalValue.Database.SQLITE_CONNTECTION_STRING);
                recording_count = Convert.ToInt32(sqlite.QueryEx(query).Rows[0]["COUNT(seq)"]);
            }
            else
            {
                query = query + string.Format(" AND record_time between date_format('{0}','%Y-%m-%d %H:%i:%s') and date_format('{1}','%Y-%m-%d  %H:%i:%s')", from_date, to_date);
                IxnoRia.TelbeMex.MySQL mySQL_record = new IxnoRia.TelbeMex.MySQL(IxnoRia.GlobalValues.GlobalValue.Database.DATA_CONNECTION_STRING);
                recording_count = Convert.ToInt32(mySQL_record.QueryEx(query).Rows[0]["COUNT(seq)"]);
            }
            log.Debug(string.Format("촬영 수 : {0}", recording_count));


            bool warning = false;
            bool error = false;
            // For example, 45 of 50 gives 90, which is a warning; 50 of 50 gives 100, which is an
            // error. Unlike finishPacking, this path does not clamp values above 100.
            int usedSizePercent = System.Convert.ToInt32(((double)(recording_count) / (double)GlobalValues.GlobalValue.Recording.MAX_PACKING_COUNT) * 100);
            log.Debug(string.Format("촬영 % : {0}", usedSizePercent));
            if (usedSizePercent >= 90 && usedSizePercent < 100)
            {
                warning = true;
            }
            else if (usedSizePercent >= 100)
            {
                error = true;
            }
            string text = string.Format("{0}% 사용중 ({1}/{2})", usedSizePercent, recording_count, GlobalValues.GlobalValue.Recording.MAX_PACKING_COUNT);
            SetUsedCountSize(warning, error, text, usedSizePercent);
        }

        /// <summary>
        /// Loads the customer's whole product_list table into memory. searchOrder matches it by
        /// code, and packProduct matches it by barcode suffix.
        /// </summary>
        private void LoadPorductList()
        {
            string query = string.Format("SELECT * FROM product_list WHERE customer_id = '{0}'", SqlEscape(GlobalValues.GlobalValue.Customer.ID));
            if (IxnoRia.GlobalValues.GlobalValue.Database.USE_SQLITE_DB)
            {
                SQLite sqlite = new TelbeMex.SQLite(IxnoRia.GlobalValues.GlobalValue.Database.SQLITE_CONNTECTION_STRING);
                product_list_dt = sqlite.QueryEx(query);
            }
            else
            {
                IxnoRia.TelbeMex.MySQL mySQL = new IxnoRia.TelbeMex.MySQL(IxnoRia.GlobalValues.GlobalValue.Database.DATA_CONNECTION_STRING);
                product_list_dt = mySQL.QueryEx(query);
            }
        }

        /// <summary>
        /// Loads "&lt;StartupPath&gt;\&lt;WMS.CODE&gt;.dll" and takes the type
        /// "&lt;WMS.CODE&gt;.WMS" from the first module. It creates the type through its
        /// parameterless constructor, reads the Name, Type and Async properties, and sets
        /// CustomerID to WMS.ID. Each failed step logs an error and returns false, and
        /// PackingRecordForm_Shown then closes the form.
        /// </summary>
        private bool InitializeWMS()
        {
            bool ret = false;
            wms_dll_file = string.Format("{0}\\{1}.dll", Application.StartupPath, GlobalValues.GlobalValue.WMS.CODE);
            if (!File.Exists(wms_dll_file))
            {
                log.Error("WMS 연동 DLL 파일이 존재하지 않습니다.");
                return ret;
            }
            wms_assembly = System.Reflection.Assembly.LoadFile(wms_dll_file);
            if (wms_assembly == null)
            {
                log.Error("WMS 연동 DLL 파일 로드 중 오류가 발생하였습니다.");
                return ret;
            }
            System.Reflection.Module[] moduleList = wms_assembly.GetModules();

            if (moduleList.Length == 0)
            {
                log.Error("WMS 연동 DLL 파일내 Module이 0 개 입니다.");
                return ret;
            }

            // Only the first module is searched, so the WMS type must live in the DLL's main
            // module under exactly this namespace-qualified name.
            wms_type = moduleList[0].GetType(string.Format("{0}.WMS", GlobalValues.GlobalValue.WMS.CODE));
            if (wms_type == null)
            {
                log.Error("WMS 연동 DLL 파일내 Type 이 Null 입니다.");
                return ret;
            }
            wms_object = Activator.CreateInstance(wms_type);
            if (wms_object == null) 
            {
                log.Error("WMS 연동 DLL 파일의 Instance 생성 중 오류가 발생하였습니다.");
                return ret;
            }
            log.Debug("WMS NAME : " + wms_type.GetProperty("Name").GetValue(wms_object).ToString());
            wms_run_type = wms_type.GetProperty("Type").GetValue(wms_object).ToString();
            log.Debug("WMS RUN TYPE : " + wms_run_type);
            wms_async = Convert.ToBoolean(wms_type.GetProperty("Async").GetValue(wms_object));
            log.Debug(string.Format("WMS ASYNC : {0}", wms_async));
            
            // CustomerID is written and read back so the log shows what the plug-in actually
            // holds.
            wms_type.GetProperty("CustomerID").SetValue(wms_object, IxnoRia.GlobalValues.GlobalValue.WMS.ID);
            log.Debug("WMS ID : " + wms_type.GetProperty("CustomerID").GetValue(wms_object).ToString());

            return true;
        }

        /// <summary>
        /// Looks up the configured video and audio device names in the recorder's device lists. A
        /// missing video or audio device returns at once, which leaves camera_success false and
        /// also skips LoadPorductList. PackingRecordForm_Shown then closes the form.
        /// </summary>
        private void PackingRecordForm_Load(object sender, EventArgs e)
        {
            int index = _mediaFoundationNet.GetCameraList().IndexOf(IxnoRia.GlobalValues.GlobalValue.Recording.VIDEO);
            if (index >= 0)
            {
                log.Debug(string.Format("카메라 초기화 (비디오) : 성공({0})", IxnoRia.GlobalValues.GlobalValue.Recording.VIDEO));
                camera_success_video = true;
            }
            else
            {
                log.Error(string.Format("카메라 초기화 (비디오) : 오류 ({0})", IxnoRia.GlobalValues.GlobalValue.Recording.VIDEO));
                return;
            }
            index = _mediaFoundationNet.GetAudioList().IndexOf(IxnoRia.GlobalValues.GlobalValue.Recording.AUDIO);
            if (index >= 0)
            {
                log.Debug(string.Format("카메라 초기화 (오디오) : 성공({0})", IxnoRia.GlobalValues.GlobalValue.Recording.AUDIO));
                camera_success_audio = true;
            }
            else
            {
                log.Error(string.Format("카메라 초기화 (오디오) : 오류 ({0})", IxnoRia.GlobalValues.GlobalValue.Recording.AUDIO));
                return;
            }

            List<string> _resolutionList = _mediaFoundationNet.GetResolutionList(IxnoRia.GlobalValues.GlobalValue.Recording.VIDEO);
            // Builds the same "TYPE : W X H [FPS FPS]" text the recorder lists. Only an exact
            // string match with one of its entries counts as a supported resolution.
            string resolution = string.Format("{0} : {1} X {2} [{3} FPS]", IxnoRia.GlobalValues.GlobalValue.Recording.TYPE, IxnoRia.GlobalValues.GlobalValue.Recording.WIDTH, IxnoRia.GlobalValues.GlobalValue.Recording.HEIGHT, IxnoRia.GlobalValues.GlobalValue.Recording.FPS);
            if (_resolutionList.IndexOf(resolution) >= 0)
            {
                log.Debug(string.Format("카메라 초기화 (해상도) : 성공({0})", resolution));
                cameraLabel.Text = string.Format("MF : {0}", IxnoRia.GlobalValues.GlobalValue.Recording.VIDEO);
                resolutionLabel.Text = resolution;
                camera_success_resolution = true;
            }
            else
            {
                log.Error(string.Format("카메라 초기화 (해상도) : 오류({0})", resolution));
            }

            if (camera_success_audio && camera_success_resolution && camera_success_video)
            {
                camera_success = true;
            }

            // The preview is bound to previewPanel's window handle only after all three checks
            // pass.
            if (camera_success)
            {
                _mediaFoundationNet.InitilaizeCarmera(previewPanel.Handle, IxnoRia.GlobalValues.GlobalValue.Recording.VIDEO, resolution);

            }
            if (IxnoRia.GlobalValues.GlobalValue.Product.USE_PRODUCT_DB)
            {
                LoadPorductList();
            }
        }

        /// <summary>
        /// Runs the gate checks in order: camera, sync folder, WMS plug-in, then the browser helper
        /// for "WEB" plug-ins. Each failed check shows a message and closes the form. Only after
        /// all pass does focus go to the return tracking box, which starts the scanning flow.
        /// </summary>
        private void PackingRecordForm_Shown(object sender, EventArgs e)
        {
            this._form_shown = true;
            if (!camera_success)
            {
                Telerik.WinControls.RadMessageBox.Show(string.Format("카메라가 연결되지 않았거나 설정에 문제가 있습니다.\n({0})", IxnoRia.GlobalValues.GlobalValue.Recording.VIDEO), "카메라 오류", MessageBoxButtons.OK, Telerik.WinControls.RadMessageIcon.Error);
                Close();
                return;
            }


            if (IxnoRia.GlobalValues.GlobalValue.Recording.USE_VIDEO_SYNC && !Directory.Exists(IxnoRia.GlobalValues.GlobalValue.Recording.SYNC_PATH))
            {
                warningLabelElement.Visibility = ElementVisibility.Visible;
                warningLabelElement.ToolTipText = "동영상 싱크 설정이 되어 있으나 싱크 폴더에 접속할 수 없습니다.";
                Telerik.WinControls.RadMessageBox.Show("동영상 싱크 설정이 되어 있으나 싱크 폴더에 접속할 수 없습니다.\n환경설정 메뉴에서 싱크 폴더를 확인하시기 바랍니다.", "", MessageBoxButtons.OK, Telerik.WinControls.RadMessageIcon.Info);
                Close();
                return;
            }

            if(GlobalValues.GlobalValue.WMS.USE && GlobalValues.GlobalValue.WMS.ENABLE)
            {
                if (!InitializeWMS())
                {
                    Telerik.WinControls.RadMessageBox.Show("WMS 시스템과의 연동에 문제가 있습니다. 고객센터로 문의 바랍니다.", "", MessageBoxButtons.OK, Telerik.WinControls.RadMessageIcon.Info);
                    Close();
                    return;
                }
                if (wms_run_type == "WEB")
                {
                    // Task.Run moves the awaited plug-in call off the UI thread, so blocking on
                    // Result here waits without the continuation needing the UI thread. The UI
                    // stays frozen until the helper check finishes.
                    TaskResult result = Task.Run(() => InitializeEdgeBrowser()).Result;
                    if (!result.Success)
                    {
                        Telerik.WinControls.RadMessageBox.Show(result.Message, "", MessageBoxButtons.OK, Telerik.WinControls.RadMessageIcon.Info);
                        Close();
                        return;
                    }
                }
            }
            returnTrackingNumberTextBox.Focus();
        }
        /// <summary>
        /// Intercepts maximize: the window is set back to Normal, and the form toggles between
        /// filling its container with a fixed border and being a free, sizable window. Each
        /// maximize command flips the layout, and base handling is skipped in that case.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            if (this.WindowState == FormWindowState.Maximized)
            {
                this.WindowState = FormWindowState.Normal;
                if (false == this.FORM_MAXIMIZED)
                {
                    this.Dock = System.Windows.Forms.DockStyle.Fill;
                    this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
                    this.FORM_MAXIMIZED = true;
                }
                else
                {
                    this.Dock = System.Windows.Forms.DockStyle.None;
                    this.FormBorderStyle = FormBorderStyle.Sizable;
                    this.FORM_MAXIMIZED = false;
                }
            }
            else
            {
                base.OnSizeChanged(e);
            }
        }

        private void productGridView_ViewCellFormatting(object sender, CellFormattingEventArgs e)
        {
            if (e.CellElement is GridHeaderCellElement)
            {
                ((GridHeaderCellElement)e.CellElement).BackColor = Color.LightGray;
            }
        }

        /// <summary>
        /// Clears the current-cell flag on every formatted cell so the grid does not draw a
        /// current-cell highlight.
        /// </summary>
        private void productGridView_CellFormatting(object sender, CellFormattingEventArgs e)
        {
            if (e.CellElement.IsCurrent == true)
            {
                e.CellElement.IsCurrent = false;
            }
        }
        /// <summary>
        /// Lets the owning window check whether a recording is running, for example before it
        /// closes.
        /// </summary>
        public bool IsRecording()
        {
            return _mediaFoundationNet.IsRecording;
        }

        /// <summary>
        /// Reports whether FileSync is still processing queued video files.
        /// </summary>
        public bool IsFileSync()
        {
            return _fileSync.IsThreading;
        }

        private void trackingNumberBtn_Click(object sender, EventArgs e)
        {
            searchOrder(trackingNumberTBox.Text);
        }

        private void trackingNumberTBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                searchOrder(trackingNumberTBox.Text);
            }
        }

        /// <summary>
        /// Looks up an order by outbound tracking number, either through the WMS plug-in or the
        /// local sales_record table, and fills the customer fields and product_dt. It is refused
        /// while recording, because product_dt then holds the counts of the running return. An
        /// empty number just moves focus. Every path ends with focus on the return tracking box, so
        /// the order lookup comes before the return scan.
        /// </summary>
        private void searchOrder(string tracking_number)
        {
            if (_mediaFoundationNet.IsRecording)
            {
                if (GlobalValues.GlobalValue.Screen.USE_AUTO_POPUP_CLOSE)
                {
                    messageBoxTimeout("이미 포장 동영상이 촬영중입니다.", "", MessageBoxButtons.OK, Telerik.WinControls.RadMessageIcon.Info);
                }
                else
                {
                    Telerik.WinControls.RadMessageBox.Show("이미 포장 동영상이 촬영중입니다.", "", MessageBoxButtons.OK, Telerik.WinControls.RadMessageIcon.Info);
                }
                barcodeTBox.Focus();
                return;
            }

            if (tracking_number == "")
            {
                returnTrackingNumberTextBox.Focus();
                return;
            }

            log.Debug(string.Format("Tracking Number : {0}", tracking_number));
            
            // Old order data is cleared before the lookup, so a failed lookup leaves the form
            // empty rather than showing the previous order.
            orderNumberTBox.Text = "";
            customerTBox.Text = "";
            phone1TBox.Text = "";
            addressTBox.Text = "";
            commentTBox.Text = "";

            product_dt.Rows.Clear();
            string query = "";

            /**************WMS 연동 *******************/
            if (GlobalValues.GlobalValue.WMS.USE && GlobalValues.GlobalValue.WMS.ENABLE)
            {
                string result;
                    if (wms_async)
                    {
                        // Uses the awaited plug-in path through Task.Run, the same pattern as the
                        // browser check, so blocking on Result does not tie up the UI thread's
                        // continuation.
                        result = Task.Run(() => OrderListAsync(tracking_number)).Result;
                    }
                    else
                    {
                        result = OrderList(tracking_number);
                    }
                wms_orders = Newtonsoft.Json.JsonConvert.DeserializeObject<UnpackingRecordForm_MediaFoundation2.Orders>(result);

                bool ret = wms_orders.Success;
                if (!ret)
                {
                    if (GlobalValues.GlobalValue.Screen.USE_AUTO_POPUP_CLOSE)
                    {
                        messageBoxTimeout(wms_orders.Message == null ? "" : wms_orders.Message, "오류", MessageBoxButtons.OK, Telerik.WinControls.RadMessageIcon.Error);
                    }
                    else
                    {
                        Telerik.WinControls.RadMessageBox.Show(wms_orders.Message == null ? "" : wms_orders.Message, "오류", MessageBoxButtons.OK, Telerik.WinControls.RadMessageIcon.Error);
                    }
                    trackingNumberTBox.Text = "";
                    returnTrackingNumberTextBox.Focus();
                    wms_orders = null;
                    return;
                }

                // A successful response with no products is treated the same as a missing order:
                // the message is shown and wms_orders is reset to null.
                if(wms_orders.Product.Count == 0)
                {
                    if (GlobalValues.GlobalValue.Screen.USE_AUTO_POPUP_CLOSE)
                    {
                        messageBoxTimeout(string.Format("해당 주문이 존재하지 않습니다. (송장번호 : {0})", tracking_number), "오류", MessageBoxButtons.OK, Telerik.WinControls.RadMessageIcon.Error);
                    }
                    else
                    {
                        Telerik.WinControls.RadMessageBox.Show(string.Format("해당 주문이 존재하지 않습니다. (송장번호 : {0})", tracking_number), "오류", MessageBoxButtons.OK, Telerik.WinControls.RadMessageIcon.Error);
                    }
                    trackingNumberTBox.Text = "";
                    returnTrackingNumberTextBox.Focus();
                    wms_orders = null;
                    return;
                }
                orderNumberTBox.Text = wms_orders.OrderNumber;
                customerTBox.Text = wms_orders.Customer.Name;
                phone1TBox.Text = wms_orders.Customer.Phone;
                addressTBox.Text = wms_orders.Customer.Address;
                commentTBox.Text = wms_orders.Customer.Memo;
                // From here packProduct runs in strict mode, counting scans only against these
                // rows.
                IS_ORDER_EXIST = true;
                foreach (Products product in wms_orders.Product)
                {
                    log.Debug(string.Format("주문상품 : {0}-{1}({2}) [{3}] {4}개", product.Code, product.Name, product.Option, product.Barcode, product.Quantity));
                    DataRow dr = product_dt.NewRow();
                    dr["상품코드"] = product.Code;
                    dr["상품바코드"] = product.Barcode;
                    dr["상품명"] = product.Name;
                    dr["수량"] = product.Quantity;
                    dr["반품"] = 0;

                    // With the product table loaded, a row whose code matches takes the table's
                    // name in every case, and takes its barcode only when the order supplied none.
                    if (IxnoRia.GlobalValues.GlobalValue.Product.USE_PRODUCT_DB)
                    {
                        DataRow[] product_rows = product_list_dt.Select(string.Format("code = '{0}'", product.Code));
                        if (product_rows.Length > 0)
                        {
                            if (product.Barcode == "")
                            {
                                dr["상품바코드"] = product_rows[0]["barcode"];
                            }
                            dr["상품명"] = product_rows[0]["name"];
                        }
                    }
                    product_dt.Rows.Add(dr);
                }
            }
            /**************WMS 연동 *******************/

            /**************자체 주문 리스트 *******************/
            else if (GlobalValues.GlobalValue.Recording.USE_ORDER_DB)
            {
                // Each sales_record row is one product line of the order; customer fields are
                // taken from the first row only.
                query = "SELECT order_number AS `주문번호`,carrier_name AS `택배사`, tracking_number AS '송장번호',product_code AS `상품코드`,product_barcode AS `상품바코드`,product_name AS `상품명`, option_name AS `옵션명`,quantity AS `수량`, customer_name AS `고객명`,customer_phone1 AS `연락처1`,customer_phone2 AS `연락처2`,customer_address AS `배송주소`, delivery_message AS `배송메모`  FROM sales_record";
                query = query + string.Format(" WHERE customer_id='{0}' AND tracking_number = '{1}'", SqlEscape(IxnoRia.GlobalValues.GlobalValue.Customer.ID), SqlEscape(tracking_number));
                DataTable dt;
                if (IxnoRia.GlobalValues.GlobalValue.Database.USE_SQLITE_DB)
                {
                    IxnoRia.TelbeMex.SQLite sqlite = new IxnoRia.TelbeMex.SQLite(IxnoRia.GlobalValues.GlobalValue.Database.SQLITE_CONNTECTION_STRING);
                    dt = sqlite.QueryEx(query);
                }
                else
                {
                    IxnoRia.TelbeMex.MySQL mysql = new IxnoRia.TelbeMex.MySQL(IxnoRia.GlobalValues.GlobalValue.Database.DATA_CONNECTION_STRING);
                    dt = mysql.QueryEx(query);
                }

                if (dt.Rows.Count > 0)
                {
                    IS_ORDER_EXIST = true;
                    orderNumberTBox.Text = dt.Rows[0]["주문번호"].ToString();
                    customerTBox.Text = dt.Rows[0]["고객명"].ToString();
                    phone1TBox.Text = dt.Rows[0]["연락처1"].ToString();
                    addressTBox.Text = dt.Rows[0]["배송주소"].ToString();
                    commentTBox.Text = dt.Rows[0]["배송메모"].ToString();
                    foreach (DataRow row in dt.Rows)
                    {
                        DataRow dr = product_dt.NewRow();

                        dr["상품코드"] = row["상품코드"].ToString();
                        dr["상품바코드"] = row["상품바코드"].ToString();
                        dr["상품명"] = row["상품명"].ToString();
                        // Each line starts with its ordered quantity in 수량 and 0 in 반품;
                        // packProduct moves one unit from 수량 to 반품 per matching scan.
                        dr["수량"] = Convert.ToInt32(row["수량"]);
                        dr["반품"] = 0;

                        if (IxnoRia.GlobalValues.GlobalValue.Product.USE_PRODUCT_DB)
                        {
                            DataRow[] product_rows = product_list_dt.Select(string.Format("code = '{0}'", row["상품코드"].ToString()));
                            if (product_rows.Length > 0)
                            {
                                if (row["상품바코드"].ToString() == "")
                                {
                                    dr["상품바코드"] = product_rows[0]["barcode"];
                                }
                                dr["상품명"] = product_rows[0]["name"];
                            }
                        }

                        product_dt.Rows.Add(dr);
                    }
                }
                else
                {
                    if (GlobalValues.GlobalValue.Screen.USE_AUTO_POPUP_CLOSE)
                    {
                        messageBoxTimeout(string.Format("해당 주문이 존재하지 않습니다. (송장번호 : {0})", tracking_number), "오류", MessageBoxButtons.OK, Telerik.WinControls.RadMessageIcon.Error);
                    }
                    else
                    {
                        Telerik.WinControls.RadMessageBox.Show(string.Format("해당 주문이 존재하지 않습니다. (송장번호 : {0})", tracking_number), "오류", MessageBoxButtons.OK, Telerik.WinControls.RadMessageIcon.Error);
                    }
                    trackingNumberTBox.Text = "";
                    returnTrackingNumberTextBox.Focus();
                    return;
                }
            }
            /**************자체 주문 리스트 *******************/
            else
            {
                // With no order source configured, the form runs without an order and packProduct
                // adds rows freely as barcodes are scanned.
                IS_ORDER_EXIST = false;
                orderNumberTBox.Text = "";
                customerTBox.Text = "";
                phone1TBox.Text = "";
                addressTBox.Text = "";
                commentTBox.Text = "";
            }
            returnTrackingNumberTextBox.Focus();
        }

        /// <summary>
        /// Calls the plug-in's OrderList with WMS.ID and the tracking number. The result is awaited
        /// only when it is a Task&lt;string&gt;; any other return value leaves the result as an
        /// empty string.
        /// </summary>
        private async Task<string> OrderListAsync(string trackingNumber)
        {
            object result = wms_type.GetMethod("OrderList").Invoke(wms_object, new object[] { GlobalValues.GlobalValue.WMS.ID, trackingNumber });
            string ret = "";
            if (result is Task<string> task)
            {
                ret = await task;
            }
            log.Debug(ret);
            return ret;
        }

        /// <summary>
        /// The plug-in's Update returns a Task of its own "&lt;WMS.CODE&gt;.TaskResult" type. The
        /// closed Task&lt;T&gt; type is built by reflection so the result can be awaited through
        /// dynamic. Success and Message are then read by reflection and copied into this form's
        /// TaskResult.
        /// </summary>
        private async Task<TaskResult> UpdateAsync(string updateJson)
        {
            log.Debug("WebUpdate : " + updateJson);
            TaskResult ret = new TaskResult();
            object result = wms_type.GetMethod("Update").Invoke(wms_object, new object[] { updateJson });
            Type t = wms_assembly.GetType(GlobalValues.GlobalValue.WMS.CODE + ".TaskResult");
            Type constructedTaskType = typeof(Task<>).MakeGenericType(t);
            object taskResult = Convert.ChangeType(result, constructedTaskType);

            dynamic dynamicTask = taskResult;
            dynamic res = await dynamicTask;
            
            ret.Success = (bool)t.GetProperty("Success").GetValue(res);
            ret.Message = (string)t.GetProperty("Message").GetValue(res);

            log.Debug(string.Format("WebUpdate RESPOSE : {0}-{1}", ret.Success, ret.Message));
            return ret;
        }

        /// <summary>
        /// Synchronous counterpart of OrderListAsync: the plug-in's return value is turned into the
        /// JSON string with ToString.
        /// </summary>
        private string OrderList(string trackingNumber)
        {
            object result = wms_type.GetMethod("OrderList").Invoke(wms_object, new object[] { GlobalValues.GlobalValue.WMS.ID, trackingNumber });
            log.Debug(result.ToString());
            return result.ToString();
        }

        /// <summary>
        /// Reads Success and Message from the plug-in's return value through dynamic binding. A
        /// null return becomes a failure with a fixed message. An exception while reading either
        /// member, such as when one is missing, becomes a failure carrying the exception text.
        /// </summary>
        private TaskResult Update(string updateJson)
        {
            log.Debug(updateJson);
            dynamic result = wms_type.GetMethod("Update").Invoke(wms_object, new object[] { updateJson });
            TaskResult ret = new TaskResult();

            if (result == null)
            {
                ret.Success = false;
                ret.Message = "업데이트 응답이 없습니다.";
            }
            else
            {
                try
                {
                    ret.Success = result.Success;
                    ret.Message = result.Message;
                }
                catch (Exception e)
                {
                    ret.Success = false;
                    ret.Message = e.Message;
                }
            }
            return ret;
        }
        /// <summary>
        /// The result reports the last check made. The UI thread blocks on this task, so the helper
        /// process's lifetime directly holds up PackingRecordForm_Shown.
        /// </summary>
        private async Task<TaskResult> InitializeEdgeBrowser()
        {
            TaskResult ret = new TaskResult();
            try
            {
                // Makes at most two checks. After each failed check, IxnoRiaEdge.exe is
                // started and waited on until it exits. If both checks fail, the helper has run
                // twice and the second failure is returned. Any exception, including a missing
                // plug-in method or type, becomes a failed result carrying its message.
                for (int i = 0; i < 2; i++)
                {
                    object result = wms_type.GetMethod("CheckEdgeBrowser").Invoke(wms_object, null);
                    Type t = wms_assembly.GetType(GlobalValues.GlobalValue.WMS.CODE + ".TaskResult");
                    Type constructedTaskType = typeof(Task<>).MakeGenericType(t);
                    object taskResult = Convert.ChangeType(result, constructedTaskType);
                    dynamic dynamicTask = taskResult;
                    dynamic res = await dynamicTask;

                    ret.Success = (bool)t.GetProperty("Success").GetValue(res);
                    ret.Message = (string)t.GetProperty("Message").GetValue(res);
                    if (ret.Success)
                    {
                        break;
                    }
                    log.Debug(string.Format("InitializeEdgeBrowser2 : {0}({1})", ret.Success, ret.Message));

                    // The helper is looked up next to the executing assembly, not in the working
                    // directory.
                    string path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                    log.Debug(path + "\\IxnoRiaEdge.exe");
                    Process myProcess = new Process
                    {
                        StartInfo = { FileName = path + "\\IxnoRiaEdge.exe", UseShellExecute = true }
                    };
                    myProcess.Start();
                    myProcess.WaitForExit();

                }
            }
            catch (Exception e)
            {
                ret.Success = false;
                ret.Message = e.Message;
            }
            log.Debug(string.Format("InitializeEdgeBrowser 결과 : 성공{0}({1})", ret.Success, ret.Message));
            return ret;
        }

        /// <summary>
        /// Button and Enter key both start a return through SetReturnTrackingNumber with the typed
        /// text.
        /// </summary>
        private void returnTrackingBtn_Click(object sender, EventArgs e)
        {
            SetReturnTrackingNumber(returnTrackingNumberTextBox.Text);
        }   

        private void returnTrackingNumberTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                SetReturnTrackingNumber(returnTrackingNumberTextBox.Text);
            }

        }

        /// <summary>
        /// Entry point for scanner input, which may arrive off the UI thread; the method re-invokes
        /// itself through Invoke when needed. CR and LF are stripped. If the outbound tracking box
        /// has focus, the value is used for an order lookup. Otherwise it goes to
        /// SetReturnTrackingNumber.
        /// </summary>
        public void InputTrackingNumber(string barcode)
        {
            log.Debug(string.Format("바코드 이벤트 : {0}", barcode));
            if (this.returnTrackingNumberTextBox.InvokeRequired)
            {
                InputTrackingNumberCallBack callBack = new InputTrackingNumberCallBack(InputTrackingNumber);
                this.Invoke(callBack, barcode);
            }
            else
            {
                string value = barcode.Replace("\r", "").Replace("\n", "");

                if (trackingNumberTBox.ContainsFocus)
                {
                    trackingNumberTBox.Text = value;
                    searchOrder(value);
                }
                else
                {
                    // While recording, scanner input does not overwrite the return tracking box,
                    // because finishPacking and cancelPacking read the running return's number
                    // from it.
                    if (!_mediaFoundationNet.IsRecording)
                    {
                        returnTrackingNumberTextBox.Text = value;
                    }
                    SetReturnTrackingNumber(value);
                }
            }
        }

        /// <summary>
        /// Starts a return recording. It rejects the call while recording, on an empty value and on
        /// the four command barcodes. In MySQL server mode it checks the monthly quota. It refuses
        /// numbers that already have a '포장' row and asks before re-recording a number that already
        /// has a '반품' row. It then writes the database row, shows the alert, plays the start sound
        /// and starts recording.
        /// </summary>
        private void SetReturnTrackingNumber(string tracking_number)
        {
            if (_mediaFoundationNet.IsRecording)
            {
                if (GlobalValues.GlobalValue.Screen.USE_AUTO_POPUP_CLOSE)
                {
                    messageBoxTimeout("이미 반품 동영상이 촬영중입니다.", "", MessageBoxButtons.OK, Telerik.WinControls.RadMessageIcon.Info);
                }
                else
                {
                    Telerik.WinControls.RadMessageBox.Show("이미 반품 동영상이 촬영중입니다.", "", MessageBoxButtons.OK, Telerik.WinControls.RadMessageIcon.Info);
                }
                barcodeTBox.Focus();
                return;
            }

            // These are the same four values BarcodeAction treats as commands; refusing them here
            // keeps a command scan from starting a recording named after it.
            if (tracking_number == "" || tracking_number == "2016090600001" || tracking_number == "2016090600002" || tracking_number == "2016090600005" || tracking_number == "2016090600006")
            {
                returnTrackingNumberTextBox.Text = "";
                returnTrackingNumberTextBox.Focus();
                return;
            }

            log.Debug(string.Format("Tracking Number : {0}", tracking_number));

            bool return_movie = false;
            statusText.Image = null;
            statusText.Text = "";

            string query = "";
            // The quota applies only in MySQL server mode, matching PackingCount and
            // SetUsedCountSize, which hide usage for local and SQLite storage.
            if (!IxnoRia.GlobalValues.GlobalValue.Database.USE_SQLITE_DB  && !GlobalValues.GlobalValue.Database.USE_LOCAL_DB)
            {
                // For example, MAX_PACKING_COUNT 50 with recording_count 50 leaves 0, so the
                // return is refused.
                if (GlobalValues.GlobalValue.Recording.MAX_PACKING_COUNT - recording_count <= 0)
                {
                    
                    Telerik.WinControls.RadMessageBox.Show(string.Format("사용 가능한 포장 촬영 횟수를 모두 사용하였습니다. ({0}회)", GlobalValues.GlobalValue.Recording.MAX_PACKING_COUNT), "알림", MessageBoxButtons.OK, Telerik.WinControls.RadMessageIcon.Info);

                    returnTrackingNumberTextBox.Text = "";
                    returnTrackingNumberTextBox.Focus();
                    return;
                }
            }

            int query_count = 0;
            query = string.Format("SELECT tracking_number FROM packing_record WHERE customer_id = '{0}' AND tracking_number = '{1}' AND type = '포장'", SqlEscape(IxnoRia.GlobalValues.GlobalValue.Customer.ID), SqlEscape(tracking_number));
            if (IxnoRia.GlobalValues.GlobalValue.Database.USE_SQLITE_DB)
            {
                IxnoRia.TelbeMex.SQLite sqlite = new IxnoRia.TelbeMex.SQLite(IxnoRia.GlobalValues.GlobalValue.Database.SQLITE_CONNTECTION_STRING);
                query_count = sqlite.QueryEx(query).Rows.Count;
            }
            else
            {
                IxnoRia.TelbeMex.MySQL mysql = new IxnoRia.TelbeMex.MySQL(IxnoRia.GlobalValues.GlobalValue.Database.DATA_CONNECTION_STRING);
                query_count = mysql.QueryEx(query).Rows.Count;
            }

            if (query_count > 0)
            {
                if (GlobalValues.GlobalValue.Screen.USE_AUTO_POPUP_CLOSE)
                {
                    messageBoxTimeout(string.Format("해당 송장번호 ({0}) 에 대한 포장 동영상이 존재합니다.", tracking_number), "오류", MessageBoxButtons.OK, Telerik.WinControls.RadMessageIcon.Error);
                }
                else
                {
                    Telerik.WinControls.RadMessageBox.Show(string.Format("해당 송장번호 ({0}) 에 대한 포장 동영상이 존재합니다.", tracking_number), "오류", MessageBoxButtons.OK, Telerik.WinControls.RadMessageIcon.Error);
                }
                returnTrackingNumberTextBox.Text = "";
                returnTrackingNumberTextBox.Focus();
                return;
            }

            int query_count_return = 0;
            query = string.Format("SELECT tracking_number FROM packing_record WHERE customer_id = '{0}' AND tracking_number = '{1}' AND type = '반품'", SqlEscape(IxnoRia.GlobalValues.GlobalValue.Customer.ID), SqlEscape(tracking_number));
            if (IxnoRia.GlobalValues.GlobalValue.Database.USE_SQLITE_DB)
            {
                IxnoRia.TelbeMex.SQLite sqlite = new IxnoRia.TelbeMex.SQLite(IxnoRia.GlobalValues.GlobalValue.Database.SQLITE_CONNTECTION_STRING);
                query_count_return = sqlite.QueryEx(query).Rows.Count;
            }
            else
            {
                IxnoRia.TelbeMex.MySQL mysql = new IxnoRia.TelbeMex.MySQL(IxnoRia.GlobalValues.GlobalValue.Database.DATA_CONNECTION_STRING);
                query_count_return = mysql.QueryEx(query).Rows.Count;
            }

            // Answering No leaves the existing '반품' row and file untouched. Yes switches to the
            // UPDATE below, which blanks the row's file fields so finishPacking can fill them
            // again.
            if (query_count_return > 0)
            {
                DialogResult result = Telerik.WinControls.RadMessageBox.Show("해당 송장번호에 대한 반품 동영상이 존재합니다. 다시 촬영하시겠습니까?", "", MessageBoxButtons.YesNo, Telerik.WinControls.RadMessageIcon.Info);
                if (result == System.Windows.Forms.DialogResult.No)
                {
                    statusText.Image = Properties.Resources.warning_20x20;
                    statusText.Text = string.Format("해당 송장번호 ({0}) 에 대한 반품 동영상이 존재합니다.", tracking_number);
                    returnTrackingNumberTextBox.Text = "";
                    returnTrackingNumberTextBox.Focus();
                    return;
                }
                else
                {
                    return_movie = true;
                }
            }

            // Order, customer and phone come from the fields searchOrder filled; without a prior
            // lookup they are empty strings. The carrier is always stored empty.
            string order_number = orderNumberTBox.Text;
            string customer_name = customerTBox.Text;
            string customer_phone1 = phone1TBox.Text;
            string carrier_name = "";
            string _tracking_number = tracking_number;

            if (!return_movie)
            {
                query = string.Format("INSERT INTO packing_record (customer_id,user_id,type,carrier_name,tracking_number,order_number,customer_name,customer_phone) VALUES ('{0}','{1}','{2}','{3}','{4}','{5}','{6}','{7}')", SqlEscape(IxnoRia.GlobalValues.GlobalValue.Customer.ID), SqlEscape(IxnoRia.GlobalValues.GlobalValue.Customer.LOGIN_USER), "반품", SqlEscape(carrier_name), SqlEscape(_tracking_number), SqlEscape(order_number), SqlEscape(customer_name), SqlEscape(customer_phone1));
            }
            else
            {
                query = string.Format("UPDATE packing_record SET file_name = '', file_size = 0, file_duration='',short_path = '', path = '', user_url = '',record_time = NULL, upload_time = NULL, upload_result = '' WHERE customer_id = '{0}' AND tracking_number = '{1}' AND type = '반품'", SqlEscape(IxnoRia.GlobalValues.GlobalValue.Customer.ID), SqlEscape(tracking_number));
            }

            if (IxnoRia.GlobalValues.GlobalValue.Database.USE_SQLITE_DB)
            {
                IxnoRia.TelbeMex.SQLite sqlite = new IxnoRia.TelbeMex.SQLite(IxnoRia.GlobalValues.GlobalValue.Database.SQLITE_CONNTECTION_STRING);
                sqlite.NonQueryEx(query);
            }
            else
            {
                IxnoRia.TelbeMex.MySQL mysql = new IxnoRia.TelbeMex.MySQL(IxnoRia.GlobalValues.GlobalValue.Database.DATA_CONNECTION_STRING);
                mysql.NonQueryEx(query);
            }

            ShowDesktopAlert(tracking_number);

            if (IxnoRia.GlobalValues.GlobalValue.Setting.VOICE_NOTIFICATION && SPEAKER_ON)
            {
                PlayWav("IxnoRia.Sound.unpacking_start.wav");
            }
            // StartRecording runs last, after the row exists. finishPacking and cancelPacking look
            // that row up by customer, tracking number and type '반품'.
            StartRecording(tracking_number);

            barcodeTBox.Focus();
        }

        private void barcodeBtn_Click(object sender, EventArgs e)
        {
            packProduct(barcodeTBox.Text);
        }

        private void barcodeTBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                packProduct(barcodeTBox.Text);
            }
        }

        /// <summary>
        /// Scanner entry for items during a recording, marshalled to the UI thread like
        /// InputTrackingNumber. If the serial box has focus, the value is added as a serial;
        /// otherwise it goes to packProduct as a product barcode.
        /// </summary>
        public void InputBarcode(string barcode)
        {
            log.Debug(string.Format("바코드이벤트:{0}", barcode));

            if (this.barcodeTBox.InvokeRequired)
            {
                InputBarcodeCallBack callBack = new InputBarcodeCallBack(InputBarcode);
                this.Invoke(callBack, barcode);
            }
            else
            {
                string value = barcode.Replace("\r", "").Replace("\n", "");

                if (serialTextBox.ContainsFocus)
                {
                    serialTextBox.Text = value;
                    AddSerialNumber(value);
                }
                else
                {
                    barcodeTBox.Text = value;
                    packProduct(value);
                }
            }
        }

        /// <summary>
        /// Handles a product scan during a recording. Command barcodes run first, then the quota
        /// check, then a rescan of the return tracking number, which ends the recording. Other
        /// barcodes are matched against product_dt and each counted item is reported to the
        /// recorder. Outside a recording, the scan is discarded and focus goes back to the return
        /// tracking box.
        /// </summary>
        private void packProduct(string barcode)
        {
            if (!_mediaFoundationNet.IsRecording)
            {
                barcodeTBox.Clear();
                returnTrackingNumberTextBox.Focus();
                return;
            }

            if (barcode == "")
            {
                barcodeTBox.Focus();
                return;
            }
            else
            {
                if (BarcodeAction(barcode))
                {
                    barcodeTBox.Clear();
                    return;
                }
            }

            if (!IxnoRia.GlobalValues.GlobalValue.Database.USE_SQLITE_DB && !GlobalValues.GlobalValue.Database.USE_LOCAL_DB)
            {
                if (GlobalValues.GlobalValue.Recording.MAX_PACKING_COUNT - recording_count <= 0)
                {
                    Telerik.WinControls.RadMessageBox.Show(string.Format("사용 가능한 촬영 횟수를 모두 사용하였습니다. ({0}회)", GlobalValues.GlobalValue.Recording.MAX_PACKING_COUNT), "알림", MessageBoxButtons.OK, Telerik.WinControls.RadMessageIcon.Info);
                    return;
                }
            }

            log.Debug(string.Format("상품바코드 : {0}", barcode));
            barcodeTBox.Text = "";

            // Scanning the return tracking number again ends the recording; if any row still has
            // 수량 above 0, the user must confirm first.
            if(barcode == returnTrackingNumberTextBox.Text)
            {
                if(product_dt.Select("수량 > 0").Length > 0)
                {
                    barcodeTBox.Text = "";
                    DialogResult result = Telerik.WinControls.RadMessageBox.Show("아직 반품이 완료되지 않은 상품이 존재 합니다. 반품 동영상 촬영을 종료하시겠습니까?", "반품동영상", MessageBoxButtons.YesNo, Telerik.WinControls.RadMessageIcon.Question);
                    if (result == DialogResult.Yes)
                    {
                        finishPacking();
                    }
                    else
                    {
                        barcodeTBox.Focus();
                    }
                }
                else
                {
                    finishPacking();
                }
                return;
            }
            

            // Matches by suffix, so a row's barcode only has to end with the scanned text. For
            // example, a grid barcode 8801234567890 matches a scan of 4567890. The barcode goes
            // into the expression unescaped.
            DataRow[] drArray = product_dt.Select(string.Format("상품바코드 LIKE '%{0}'", barcode));

            log.Debug(string.Format("해당 상품바코드 상품수 : {0}", drArray.Length));

            if ((IxnoRia.GlobalValues.GlobalValue.WMS.USE && IxnoRia.GlobalValues.GlobalValue.WMS.ENABLE) || IxnoRia.GlobalValues.GlobalValue.Recording.USE_ORDER_DB)
            {
                // Strict mode: only rows from the loaded order count. A barcode with no row is an
                // error, and scans beyond the ordered quantity report "already returned".
                if (IS_ORDER_EXIST)
                {
                    if (drArray.Length == 0)
                    {
                        if (GlobalValues.GlobalValue.Screen.USE_AUTO_POPUP_CLOSE)
                        {
                            messageBoxTimeout(string.Format("주문 리스트에 없는 상품입니다. ({0})", barcode), "반품", MessageBoxButtons.OK, Telerik.WinControls.RadMessageIcon.Error);

                        }
                        else
                        {
                            Telerik.WinControls.RadMessageBox.Show(string.Format("주문 리스트에 없는 상품입니다. ({0})", barcode), "반품", MessageBoxButtons.OK, Telerik.WinControls.RadMessageIcon.Error);
                        }
                        barcodeTBox.Focus();
                        return;
                    }

                    bool complete_all = true;

                    // Takes the first matched row that still has 수량 above 0. For example, 수량 2 and
                    // 반품 0 become 1 and 1, and the recorder is told about one unit with code 0,
                    // the product code and the name.
                    foreach (DataRow row in drArray)
                    {
                        int index = product_dt.Rows.IndexOf(row);
                        int return_count = Convert.ToInt32(row["반품"]);
                        int quantity = Convert.ToInt32(row["수량"]);
                        if (quantity > 0)
                        {
                            product_dt.Rows[index]["반품"] = return_count + 1;
                            product_dt.Rows[index]["수량"] = quantity - 1;
                            productGridView.CurrentRow = productGridView.Rows[index];
                            complete_all = false;

                            _mediaFoundationNet.AddProductList(0, product_dt.Rows[index]["상품코드"].ToString(), product_dt.Rows[index]["상품명"].ToString(), 1);
                            break;
                        }
                        else
                        {
                            continue;
                        }
                    }

                    if (complete_all)
                    {
                        if (GlobalValues.GlobalValue.Screen.USE_AUTO_POPUP_CLOSE)
                        {
                            messageBoxTimeout(string.Format("이미 반품이 완료된 상품입니다. ({0})", barcode), "반품", MessageBoxButtons.OK, Telerik.WinControls.RadMessageIcon.Info);
                        }
                        else
                        {
                            Telerik.WinControls.RadMessageBox.Show(string.Format("이미 반품이 완료된 상품입니다. ({0})", barcode), "반품", MessageBoxButtons.OK, Telerik.WinControls.RadMessageIcon.Info);
                        }
                        barcodeTBox.Focus();
                        return;
                    }

                    // With USE_FINISH_WHEN_CHECK_ALL, the recording ends once no row has 수량 other
                    // than 0. The UI thread pauses one second first, then finishPacking runs.
                    if (IxnoRia.GlobalValues.GlobalValue.Recording.USE_FINISH_WHEN_CHECK_ALL)
                    {
                        DataRow[] drArray_remains = product_dt.Select(string.Format("수량 <> 0"));
                        if (drArray_remains.Length == 0)
                        {
                            System.Threading.Thread.Sleep(1000);
                            finishPacking();
                            return;
                        }
                    }
                }
                else
                { 
                    // An order source is configured but no order was loaded, so scans build the
                    // grid themselves: unknown barcodes add a row, and known ones add one to 반품.
                    if (drArray.Length == 0)
                    {
                        DataRow dr = product_dt.NewRow();

                        dr["상품코드"] = "";
                        dr["상품바코드"] = barcode;
                        dr["상품명"] = barcode;
                        // Added rows start at 수량 0 and 반품 1. Because 수량 is 0, the PaleGreen row
                        // formatting applies to them at once.
                        dr["수량"] = 0;
                        dr["반품"] = 1;

                        if (IxnoRia.GlobalValues.GlobalValue.Product.USE_PRODUCT_DB)
                        {
                            DataRow[] product_rows = product_list_dt.Select(string.Format("barcode LIKE '%{0}'", barcode));
                            if (product_rows.Length > 0)
                            {
                                dr["상품코드"] = product_rows[0]["code"];
                                dr["상품바코드"] = product_rows[0]["barcode"];
                                dr["상품명"] = product_rows[0]["name"];
                            }
                        }

                        product_dt.Rows.Add(dr);
                        productGridView.BestFitColumns(BestFitColumnMode.AllCells);
                        productGridView.CurrentRow = productGridView.Rows[product_dt.Rows.Count - 1];

                        // The recorder gets code 0 with the product code and name when a code is
                        // known, and code 2 with the barcode alone when the row has no code.
                        if(dr["상품코드"].ToString() != "")
                        {
                            _mediaFoundationNet.AddProductList(0, dr["상품코드"].ToString(), dr["상품명"].ToString(), 1);
                        }
                        else
                        {
                            _mediaFoundationNet.AddProductList(2, dr["상품바코드"].ToString(), "", 1);
                        }
                    }
                    else
                    {
                        int index = product_dt.Rows.IndexOf(drArray[0]);
                        int return_count = Convert.ToInt32(drArray[0]["반품"]);
                        product_dt.Rows[index]["반품"] = return_count + 1;
                        
                        productGridView.CurrentRow = productGridView.Rows[index];
                        if (product_dt.Rows[index]["상품코드"].ToString() != "")
                        {
                            _mediaFoundationNet.AddProductList(0, product_dt.Rows[index]["상품코드"].ToString(), product_dt.Rows[index]["상품명"].ToString(), 1);
                        }
                        else
                        {
                            _mediaFoundationNet.AddProductList(2, product_dt.Rows[index]["상품바코드"].ToString(), "", 1);
                        }
                    }
                }
                barcodeTBox.Focus();
                return;
            }

            // Reached only when no order source is configured; it applies the same free-mode rules
            // as the branch above.
            if (drArray.Length == 0)
            {
                DataRow dr = product_dt.NewRow();

                dr["상품코드"] = "";
                dr["상품바코드"] = barcode;
                dr["상품명"] = barcode;
                dr["수량"] = 0;
                dr["반품"] = 1;

                if (IxnoRia.GlobalValues.GlobalValue.Product.USE_PRODUCT_DB)
                {
                    DataRow[] product_rows = product_list_dt.Select(string.Format("barcode LIKE '%{0}'", barcode));
                    if (product_rows.Length > 0)
                    {
                        dr["상품코드"] = product_rows[0]["code"];
                        dr["상품바코드"] = product_rows[0]["barcode"];
                        dr["상품명"] = product_rows[0]["name"];
                    }
                }

                product_dt.Rows.Add(dr);
                productGridView.BestFitColumns(BestFitColumnMode.AllCells);
                productGridView.CurrentRow = productGridView.Rows[product_dt.Rows.Count - 1];

                
                if (dr["상품코드"].ToString() != "")
                {
                    _mediaFoundationNet.AddProductList(0, dr["상품코드"].ToString(), dr["상품명"].ToString(), 1);
                }
                else
                {
                    _mediaFoundationNet.AddProductList(2, dr["상품바코드"].ToString(), "", 1);
                }
            }
            else
            {
                int index = product_dt.Rows.IndexOf(drArray[0]);
                int return_count = Convert.ToInt32(drArray[0]["반품"]);
                product_dt.Rows[index]["반품"] = return_count + 1;
                
                productGridView.CurrentRow = productGridView.Rows[index];
                if (product_dt.Rows[index]["상품코드"].ToString() != "")
                {
                    _mediaFoundationNet.AddProductList(0, product_dt.Rows[index]["상품코드"].ToString(), product_dt.Rows[index]["상품명"].ToString(), 1);
                }
                else
                {
                    _mediaFoundationNet.AddProductList(2, product_dt.Rows[index]["상품바코드"].ToString(), "", 1);
                }
            }
            barcodeTBox.Focus();
        }

        /// <summary>
        /// Returns true and runs the matching action when the barcode is one of the four command
        /// values; packProduct then clears the box and stops. Any other barcode returns false and
        /// is treated as a product.
        /// </summary>
        private bool BarcodeAction(string barcode)
        {
            log.Debug(string.Format("BARCODE : {0}", barcode));
            bool ret = true;
            switch (barcode)
            {
                case "2016090600001":
                    PackAll();
                    break;

                case "2016090600002":
                    UnpackAll();
                    break;

                case "2016090600005":
                    //카메라 녹화 완료
                    finishPacking();
                    break;

                case "2016090600006":
                    //카메라 녹화 취소
                    cancelPacking();
                    break;

                default:
                    ret = false;
                    break;
            }

            return ret;
        }

        /// <summary>
        /// Stops and disposes the previous player so sounds never overlap, then plays the embedded
        /// resource named soundResource. SoundPlayer.Play returns without waiting for the sound to
        /// end.
        /// </summary>
        private void PlayWav(string soundResource)
        {
            log.Debug(string.Format("PlayWav : {0}", soundResource));
            Stream stream = assembly.GetManifestResourceStream(soundResource);
            if (soundPlayer != null)
            {
                soundPlayer.Stop();
                soundPlayer.Dispose();
                soundPlayer = null;
            }
            soundPlayer = new SoundPlayer(stream);
            soundPlayer.Play();
        }

        /// <summary>
        /// Does nothing without a working camera. The monthly count rises when recording starts,
        /// not when it finishes. An existing file with the same name is deleted first so a
        /// re-recording replaces it. The recorder writes to SAVE_PATH\&lt;tracking number&gt;.mp4.
        /// </summary>
        private void StartRecording(string tracking_number)
        {
            if (camera_success)
            {
                recording_count += 1;
                mp4_file_name = string.Format("{0}.mp4", tracking_number);
                string file_name = string.Format("{0}\\{1}", IxnoRia.GlobalValues.GlobalValue.Recording.SAVE_PATH, mp4_file_name);
                FileInfo fileInfo = new FileInfo(file_name);
                if (fileInfo.Exists)
                {
                    log.Debug("파일 있음");
                    fileInfo.Delete();
                }

                if (IxnoRia.GlobalValues.GlobalValue.Recording.USE_AUTO_STOP)
                {
                    log.Debug("레코딩 타이머 시작");
                    recording_timer.Start();
                }
                cameraPageViewPage.Image = Properties.Resources.recording_33x20;
                _mediaFoundationNet.StartRecording(tracking_number, file_name);
            }
        }

        /// <summary>
        /// Abandons the running return: it stops recording, hides the alert, then deletes every
        /// '반품' row for the number in the box and its video file. This includes a row that existed
        /// before a re-recording was chosen. The form is then reset for the next return.
        /// </summary>
        private void cancelPacking()
        {
            if (!camera_success || !_mediaFoundationNet.IsRecording)
            {
                returnTrackingNumberTextBox.Focus();
                return;
            }
            StopRecording();

            CloseDesktopAlert();
            if (IxnoRia.GlobalValues.GlobalValue.Setting.VOICE_NOTIFICATION && SPEAKER_ON)
            {
                PlayWav("IxnoRia.Sound.unpacking_cancel.wav");
            }
            statusText.Image = Properties.Resources.warning_20x20;
            statusText.Text = string.Format("송장번호 ({0}) 반품이 취소 되었습니다.", returnTrackingNumberTextBox.Text);

            // The SELECT only checks that a row exists; the DELETE that follows removes all rows
            // matching customer, tracking number and type.
            string query = string.Format("SELECT * FROM packing_record WHERE customer_id='{0}' AND tracking_number = '{1}' AND type = '반품' ORDER BY seq DESC LIMIT 1", SqlEscape(IxnoRia.GlobalValues.GlobalValue.Customer.ID), SqlEscape(returnTrackingNumberTextBox.Text));

            if (IxnoRia.GlobalValues.GlobalValue.Database.USE_SQLITE_DB)
            {
                IxnoRia.TelbeMex.SQLite sqlite = new IxnoRia.TelbeMex.SQLite(IxnoRia.GlobalValues.GlobalValue.Database.SQLITE_CONNTECTION_STRING);
                if (sqlite.QueryEx(query).Rows.Count > 0)
                {
                    query = string.Format("DELETE FROM packing_record WHERE customer_id = '{0}' AND tracking_number = '{1}' AND type = '반품'", SqlEscape(IxnoRia.GlobalValues.GlobalValue.Customer.ID), SqlEscape(returnTrackingNumberTextBox.Text));
                    sqlite.NonQueryEx(query);
                }
            }
            else
            {
                IxnoRia.TelbeMex.MySQL mysql = new IxnoRia.TelbeMex.MySQL(IxnoRia.GlobalValues.GlobalValue.Database.DATA_CONNECTION_STRING);
                if (mysql.QueryEx(query).Rows.Count > 0)
                {
                    query = string.Format("DELETE FROM packing_record WHERE customer_id = '{0}' AND tracking_number = '{1}' AND type = '반품'", SqlEscape(IxnoRia.GlobalValues.GlobalValue.Customer.ID), SqlEscape(returnTrackingNumberTextBox.Text));
                    mysql.NonQueryEx(query);
                }
            }

            string file_name = string.Format("{0}\\{1}.mp4", IxnoRia.GlobalValues.GlobalValue.Recording.SAVE_PATH, returnTrackingNumberTextBox.Text);
            if (File.Exists(file_name))
            {
                File.Delete(file_name);
            }

            IS_ORDER_EXIST = false;
            returnTrackingNumberTextBox.Text = "";
            trackingNumberTBox.Text = "";
            orderNumberTBox.Text = "";
            customerTBox.Text = "";
            phone1TBox.Text = "";
            addressTBox.Text = "";
            commentTBox.Text = "";
            product_dt.Rows.Clear();

            serialTextBox.Text = "";
            serialCheckedDropDownList.Items.Clear();

            returnTrackingNumberTextBox.Focus();
        }

        /// <summary>
        /// Shared by finish and cancel. The auto-stop timer is stopped first so it cannot tick
        /// during the rest of the shutdown, and the recorder is stopped only when it is actually
        /// recording.
        /// </summary>
        private void StopRecording()
        {
            if (IxnoRia.GlobalValues.GlobalValue.Recording.USE_AUTO_STOP)
            {
                log.Debug("레코딩 타이머 종료");
                recording_timer.Stop();
            }
            if (camera_success)
            {
                if (_mediaFoundationNet.IsRecording)
                {
                    _mediaFoundationNet.StopRecording();
                }
            }
            cameraPageViewPage.Image = null;
        }
        /// <summary>
        /// Completes the return. It stops recording, refreshes the usage display and writes the
        /// file name, size, duration, URL and serials to the '반품' row. It sends the WMS update when
        /// the plug-in is enabled, queues the file for sync and resets the form. The tracking
        /// number is read from returnTrackingNumberTextBox throughout, so the reset at the end must
        /// come after every use.
        /// </summary>
        private void finishPacking()
        {
            if (!camera_success || !_mediaFoundationNet.IsRecording)
            {
                returnTrackingNumberTextBox.Focus();
                return;
            }
            StopRecording();
            CloseDesktopAlert();
            if (IxnoRia.GlobalValues.GlobalValue.Setting.VOICE_NOTIFICATION && SPEAKER_ON)
            {
                PlayWav("IxnoRia.Sound.unpacking_finish.wav");
            }

            bool warning = false;
            bool error = false;
            // Same formula as PackingCount, but clamped so the bar never shows more than 100; 52
            // of 50 gives 104, which is shown as 100.
            int usedSizePercent = System.Convert.ToInt32(((double)(recording_count) / (double)GlobalValues.GlobalValue.Recording.MAX_PACKING_COUNT) * 100);
            if (usedSizePercent >= 90 && usedSizePercent < 100)
            {
                warning = true;
            }
            else if (usedSizePercent >= 100)
            {
                usedSizePercent = 100;
                error = true;
            }
            string text = string.Format("{0}% 사용중 ({1}/{2})", usedSizePercent, recording_count, GlobalValues.GlobalValue.Recording.MAX_PACKING_COUNT);
            SetUsedCountSize(warning, error, text, usedSizePercent);

            statusText.Image = Properties.Resources.approval_20x20;
            statusText.Text = string.Format("송장번호 ({0}) 반품이 완료 되었습니다.", returnTrackingNumberTextBox.Text);

            // Size and duration are read from the file only after StopRecording; a missing file
            // gives 0 KB and "00:00:00".
            int videoSize = MediaSize(mp4_file_name);
            string duration_str = MediaDuration(mp4_file_name);
            string query = string.Format("SELECT * FROM packing_record WHERE customer_id='{0}' AND tracking_number = '{1}' AND type = '반품' ORDER BY seq DESC LIMIT 1", SqlEscape(IxnoRia.GlobalValues.GlobalValue.Customer.ID), SqlEscape(returnTrackingNumberTextBox.Text));
            // Joins the text of every item still in the list with commas. Unchecked items have
            // already been removed by the checked-changed handler, so only checked serials remain.
            string serial = string.Join(",", serialCheckedDropDownList.Items.Cast<RadListDataItem>().Select(i => i.Text));
            log.Debug(string.Format("SERIAL : {0}", serial));
            string userURL = "";
            if (IxnoRia.GlobalValues.GlobalValue.VideoServer.USE)
            {
                // The viewer link is the configured server URL with the tracking number as a query
                // value; it stays empty when the video server is off.
                userURL = IxnoRia.GlobalValues.GlobalValue.VideoServer.URL + "/video?tracking=" + returnTrackingNumberTextBox.Text;
            }



            if (IxnoRia.GlobalValues.GlobalValue.Database.USE_SQLITE_DB)
            {
                IxnoRia.TelbeMex.SQLite sqlite = new IxnoRia.TelbeMex.SQLite(IxnoRia.GlobalValues.GlobalValue.Database.SQLITE_CONNTECTION_STRING);
                DataTable dt = sqlite.QueryEx(query);
                if (dt.Rows.Count > 0)
                {
                    int seq = Convert.ToInt32(dt.Rows[0]["seq"]);
                    // SQLite takes local time from datetime('now','localtime'), and the MySQL
                    // branch uses NOW(); each stamps record_time with its own database clock.
                    query = string.Format("UPDATE packing_record SET file_name = '{0}',record_time = datetime('now','localtime'),file_size = {1},file_duration='{2}',user_url= '{3}', serial = '{4}' WHERE customer_id = '{5}' AND tracking_number = '{6}' AND type = '반품'", SqlEscape(mp4_file_name), videoSize, SqlEscape(duration_str), SqlEscape(userURL), SqlEscape(serial), SqlEscape(IxnoRia.GlobalValues.GlobalValue.Customer.ID), SqlEscape(returnTrackingNumberTextBox.Text));
                    sqlite.NonQueryEx(query);
                }
            }
            else
            {
                IxnoRia.TelbeMex.MySQL mySQL = new IxnoRia.TelbeMex.MySQL(IxnoRia.GlobalValues.GlobalValue.Database.DATA_CONNECTION_STRING);
                DataTable dt = mySQL.QueryEx(query);
                if (dt.Rows.Count > 0)
                {
                    int seq = Convert.ToInt32(dt.Rows[0]["seq"]);
                    query = string.Format("UPDATE packing_record SET file_name = '{0}',record_time = NOW(),file_size = {1},file_duration='{2}',user_url= '{3}', serial = '{4}' WHERE customer_id = '{5}' AND tracking_number = '{6}' AND type = '반품'", SqlEscape(mp4_file_name), videoSize, SqlEscape(duration_str), SqlEscape(userURL), SqlEscape(serial), SqlEscape(IxnoRia.GlobalValues.GlobalValue.Customer.ID), SqlEscape(returnTrackingNumberTextBox.Text));
                    mySQL.NonQueryEx(query);
                }
            }
 

            if ((IxnoRia.GlobalValues.GlobalValue.WMS.USE && IxnoRia.GlobalValues.GlobalValue.WMS.ENABLE))
            {
                log.Debug("레코딩 WMS 업데이트");

                Updates unpackUpdates = new Updates();
                unpackUpdates.Type = "반품";
                unpackUpdates.Serial = serial;
                unpackUpdates.TrackingNumber = returnTrackingNumberTextBox.Text;
                // Without a looked-up order, the update still goes out with empty order, market,
                // carrier and customer fields.
                if(wms_orders != null)
                {
                    unpackUpdates.OrderNumber = wms_orders.OrderNumber;
                    unpackUpdates.ConfirmNumber = wms_orders.ConfirmNumber;
                    unpackUpdates.Market = wms_orders.Market;
                    unpackUpdates.Carrier = wms_orders.Carrier;
                }

                Customer customer = new Customer();
                if (wms_orders != null)
                {
                    customer.Name = wms_orders.Customer.Name;
                    customer.Address = wms_orders.Customer.Address;
                    customer.Phone = wms_orders.Customer.Phone;
                    customer.Memo = wms_orders.Customer.Memo;
                }

                Video video = new Video();
                video.RecordingTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                video.File = mp4_file_name;
                video.Size = videoSize;
                video.Length = duration_str;
                video.Url = userURL;

                unpackUpdates.customer = customer;
                unpackUpdates.video = video;

                string updateJson = Newtonsoft.Json.JsonConvert.SerializeObject(unpackUpdates, Newtonsoft.Json.Formatting.Indented);
                TaskResult result;
                if (wms_async)
                {
                    // Same pattern as the order lookup: Task.Run keeps the awaited plug-in call
                    // off the UI thread while Result blocks for it.
                    result = Task.Run(() => UpdateAsync(updateJson)).Result;
                }
                else
                {
                    result = Update(updateJson);
                }
                if (!result.Success)
                {
                    Telerik.WinControls.RadMessageBox.Show(result.Message, "", MessageBoxButtons.OK, Telerik.WinControls.RadMessageIcon.Info);
                }
                // Cleared so the next return cannot reuse this order's data in its update.
                wms_orders = null;
            }
            

            if (IxnoRia.GlobalValues.GlobalValue.Recording.USE_VIDEO_SYNC)
            {
                // Only the file name is queued; FileSync is given no folder here.
                _fileSync.Add(mp4_file_name);
            }
            IS_ORDER_EXIST = false;
            returnTrackingNumberTextBox.Text = "";
            trackingNumberTBox.Text = "";
            orderNumberTBox.Text = "";
            customerTBox.Text = "";
            phone1TBox.Text = "";
            addressTBox.Text = "";
            commentTBox.Text = "";
            product_dt.Clear();


            serialTextBox.Text = "";
            serialCheckedDropDownList.Items.Clear();

            returnTrackingNumberTextBox.Focus();
        }
        /// <summary>
        /// Updates the usage bar and the warning and error labels. In local and SQLite modes it
        /// returns at once, matching the hidden bar. Calls from other threads are re-invoked on the
        /// UI thread.
        /// </summary>
        private void SetUsedCountSize(bool warning, bool error, string text, int usedSizePercent)
        {
            if (IxnoRia.GlobalValues.GlobalValue.Database.USE_LOCAL_DB || IxnoRia.GlobalValues.GlobalValue.Database.USE_SQLITE_DB)
            {
                return;
            }

            if (this.radStatusStrip1.InvokeRequired)
            {
                SetUsedStorageSizeCallBack callBack = new SetUsedStorageSizeCallBack(this.SetUsedCountSize);
                this.Invoke(callBack, warning, error, text, usedSizePercent);
            }
            else
            {
                usedCountProgressBarElement.Value1 = usedSizePercent;
                usedCountProgressBarElement.Text = text;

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

        private void cancelButton_Click(object sender, EventArgs e)
        {
            cancelPacking();
        }

        private void finishButton_Click(object sender, EventArgs e)
        {
            finishPacking();
        }

        /// <summary>
        /// In strict mode, marks all remaining units of the grid's current row as returned and
        /// reports them in a single call. For example, 수량 3 and 반품 1 become 0 and 4, and the
        /// recorder gets a count of 3. Without an order it only moves focus.
        /// </summary>
        private void PackAll()
        {
            if (!camera_success || !_mediaFoundationNet.IsRecording)
            {
                returnTrackingNumberTextBox.Focus();
                return;
            }
            if (product_dt.Rows.Count == 0)
            {
                barcodeTBox.Focus();
                return;
            }

            if (IS_ORDER_EXIST)
            {
                // Works on whichever grid row is current; packProduct moves the current row to the
                // last scanned item.
                DataRowView row = (DataRowView)productGridView.CurrentRow.DataBoundItem;
                int index = product_dt.Rows.IndexOf(row.Row);
                int q = Convert.ToInt32(product_dt.Rows[index]["수량"]);
                int r = Convert.ToInt32(product_dt.Rows[index]["반품"]);
                product_dt.Rows[index]["수량"] = 0;
                product_dt.Rows[index]["반품"] = r + q;
                _mediaFoundationNet.AddProductList(0, product_dt.Rows[index]["상품코드"].ToString(), product_dt.Rows[index]["상품명"].ToString(), q);
            }
            barcodeTBox.Focus();

        }
        private void packAllButton_Click(object sender, EventArgs e)
        {
            PackAll();
        }

        /// <summary>
        /// Undoes scans on the grid's current row. In strict mode it returns all of 반품 to 수량; for
        /// example, 수량 1 and 반품 2 become 3 and 0. Otherwise it deletes the row. In both cases the
        /// recorder is told to remove the product with code 0 and count 0.
        /// </summary>
        private void UnpackAll()
        {
            if (!camera_success || !_mediaFoundationNet.IsRecording)
            {
                returnTrackingNumberTextBox.Focus();
                return;
            }

            if (product_dt.Rows.Count == 0)
            {
                barcodeTBox.Focus();
                return;
            }

            if (IS_ORDER_EXIST)
            {
                
                DataRowView row = (DataRowView)productGridView.CurrentRow.DataBoundItem;
                int index = product_dt.Rows.IndexOf(row.Row);
                int r = Convert.ToInt32(product_dt.Rows[index]["반품"]);
                int q = Convert.ToInt32(product_dt.Rows[index]["수량"]);
                product_dt.Rows[index]["수량"] = q + r;
                product_dt.Rows[index]["반품"] = 0;
                _mediaFoundationNet.RemoveProductList(0, product_dt.Rows[index]["상품코드"].ToString(), product_dt.Rows[index]["상품명"].ToString(), 0);
                
            }
            else
            {
                DataRowView row = (DataRowView)productGridView.CurrentRow.DataBoundItem;
                _mediaFoundationNet.RemoveProductList(0, row["상품코드"].ToString(), row["상품명"].ToString(), 0);
                row.Delete();
            }
            barcodeTBox.Focus();
        }

        private void unpackAllButton_Click(object sender, EventArgs e)
        {
            UnpackAll();
        }

        /// <summary>
        /// Blocks closing while work is pending. When the MDI parent closes, a running recording or
        /// sync cancels the close without asking. Otherwise, a running recording prompts the user:
        /// Yes finishes the return but still cancels this close, so the form must be closed again.
        /// A running sync shows how many files remain. The recorder is disposed only when nothing
        /// is pending.
        /// </summary>
        private void PackingRecordForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if(e.CloseReason == System.Windows.Forms.CloseReason.MdiFormClosing)
            {
                if (_mediaFoundationNet.IsRecording || _fileSync.IsThreading)
                {
                    log.Debug("MainForm Closing 시도 (촬영중) : 취소");
                    e.Cancel = true;
                    return;
                }
            }

            if (_mediaFoundationNet.IsRecording)
            {
                if (Telerik.WinControls.RadMessageBox.Show("현재 동영상 촬영중입니다. 종료하시겠습니까?", "촬영중", MessageBoxButtons.YesNo, Telerik.WinControls.RadMessageIcon.Question) == DialogResult.Yes)
                {
                    finishPacking();
                    e.Cancel = true;
                    return;
                }
                else
                {
                    e.Cancel = true;
                    return;
                }
            }
            if (_fileSync.IsThreading)
            {
                // The count shown is FileSync.Count plus one.
                Telerik.WinControls.RadMessageBox.Show(string.Format("아직 처리중인 동영상 파일이 {0}개 있습니다. 완료 후, 종료하시기 바랍니다.", _fileSync.Count+1), "", MessageBoxButtons.OK, Telerik.WinControls.RadMessageIcon.Exclamation);
                e.Cancel = true;
                return;
            }
            _mediaFoundationNet.Dispose();
        }

        private void helpButtonElement_Click(object sender, EventArgs e)
        {
            Process.Start("https://help.example/30");
        }

        /// <summary>
        /// The alert is set not to auto-close in InitializeCustomComponent, so it stays visible for
        /// the whole recording until finish or cancel hides it.
        /// </summary>
        private void ShowDesktopAlert(string trackingNumber)
        {
            radDesktopAlert.ContentImage = Properties.Resources.recording_33x20;
            radDesktopAlert.ContentText = string.Format("  송장번호 : {0}", trackingNumber);
            radDesktopAlert.Show();
        }

        private void CloseDesktopAlert()
        {
            this.radDesktopAlert.Hide();
        }

        private void serialTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                AddSerialNumber(serialTextBox.Text);
            }
        }

        private void serialBtn_Click(object sender, EventArgs e)
        {
            AddSerialNumber(serialTextBox.Text);
        }

        /// <summary>
        /// Adds a serial number during a recording as a checked token and reports it to the
        /// recorder with code 1. A serial that Items.IndexOf already finds is rejected with a
        /// message. Outside a recording, the input is dropped and focus goes to the return tracking
        /// box.
        /// </summary>
        private void AddSerialNumber(string serialNumber)
        {
            if (!_mediaFoundationNet.IsRecording)
            {
                serialTextBox.Clear();
                returnTrackingNumberTextBox.Focus();
                return;
            }
            if (serialCheckedDropDownList.Items.IndexOf(serialNumber) >= 0)
            {
                if (GlobalValues.GlobalValue.Screen.USE_AUTO_POPUP_CLOSE)
                {
                    messageBoxTimeout(string.Format("이미 등록된 시리얼 번호입니다. ({0})", serialNumber), "포장", MessageBoxButtons.OK, Telerik.WinControls.RadMessageIcon.Info);
                }
                else
                {
                    Telerik.WinControls.RadMessageBox.Show(string.Format("이미 등록된 시리얼 번호입니다. ({0})", serialNumber), "포장", MessageBoxButtons.OK, Telerik.WinControls.RadMessageIcon.Info);
                }
                serialTextBox.Clear();
                barcodeTBox.Focus();
                return;
            }

            RadCheckedListDataItem item = new RadCheckedListDataItem();
            item.Text = serialNumber;
            item.Checked = true;
            item.Font = new System.Drawing.Font("맑은 고딕", 10, System.Drawing.FontStyle.Regular);
            serialCheckedDropDownList.Items.Add(item);


            _mediaFoundationNet.AddProductList(1, serialNumber, "", 1);

            serialTextBox.Clear();
            barcodeTBox.Focus();
        }

        /// <summary>
        /// Removes every serial from the recorder, then empties the list; finishPacking then stores
        /// an empty serial string.
        /// </summary>
        private void deleteSerialButton_Click(object sender, EventArgs e)
        {
            foreach (RadCheckedListDataItem item in serialCheckedDropDownList.Items)
            {
                _mediaFoundationNet.RemoveProductList(1, item.Text, "", 1);
            }
            serialCheckedDropDownList.Items.Clear();
            
        }

        /// <summary>
        /// Unchecking a serial removes it from the recorder at once. The item itself is removed on
        /// a 10 ms timer tick outside this event handler, and that timer stops after its first
        /// tick.
        /// </summary>
        private void serialCheckedDropDownList_ItemCheckedChanged(object sender, RadCheckedListDataItemEventArgs e)
        {
            if(e.Item.Checked == false)
            {
                System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
                timer.Interval = 10;
                timer.Tick += (s, args) =>
                {
                    serialCheckedDropDownList.Items.Remove(e.Item);
                    timer.Stop();
                };
                timer.Start();

                _mediaFoundationNet.RemoveProductList(1, e.Item.Text, "", 1);
            }
        }

        /// <summary>
        /// Shows a modal message box that closes itself after Screen.AUTO_POPUP_CLOSE_TIME seconds.
        /// The one-second timer is started before the modal call, so its ticks run inside the
        /// dialog's message loop. The timer is stopped and disposed once the box closes by either
        /// path.
        /// </summary>
        private DialogResult messageBoxTimeout(string message, string title, MessageBoxButtons messageBoxButtons, Telerik.WinControls.RadMessageIcon radMessageIcon)
        {
            this.messagebox_timer = new System.Windows.Forms.Timer();
            messagebox_timer_count = 0;
            messagebox_timer.Interval = messagebox_internal;
            messagebox_timer.Tick += messageboxTimer_tick;
            messagebox_timer.Start();

            DialogResult dialog = Telerik.WinControls.RadMessageBox.Show(message, title, messageBoxButtons, radMessageIcon);
            log.Debug("messageBoxTimeout-End");
            messagebox_timer.Stop();
            messagebox_timer.Dispose();
            return dialog;
        }

        /// <summary>
        /// Relabels the dialog's control named radButton1 with a countdown, then forces
        /// DialogResult.OK and closes the dialog when the count is reached. For example, with a
        /// close time of 3, the button reads "(2)", "(1)", "(0)" and the box closes on the third
        /// tick. An OK/Cancel box closed this way therefore returns OK.
        /// </summary>
        private void messageboxTimer_tick(object sender, EventArgs e)
        {
            if (messagebox_timer_count == 0)
            {
                messagebox_button_text = ((System.Windows.Forms.Form)Telerik.WinControls.RadMessageBox.Instance).Controls["radButton1"].Text;
            }
            messagebox_timer_count += 1;
            ((System.Windows.Forms.Form)Telerik.WinControls.RadMessageBox.Instance).Controls["radButton1"].Text = string.Format("{0} ({1})", messagebox_button_text, IxnoRia.GlobalValues.GlobalValue.Screen.AUTO_POPUP_CLOSE_TIME - messagebox_timer_count);
            if (messagebox_timer_count >= GlobalValues.GlobalValue.Screen.AUTO_POPUP_CLOSE_TIME)
            {
                messagebox_timer.Stop();
                ((Form)Telerik.WinControls.RadMessageBox.Instance).DialogResult = DialogResult.OK;
                ((Form)Telerik.WinControls.RadMessageBox.Instance).Close();
            }

        }

        /// <summary>
        /// Returns the file size in kilobytes, rounded up: 1500 bytes gives 2, and 1024 bytes gives
        /// 1. A missing file gives 0.
        /// </summary>
        private int MediaSize(string file)
        {
            int ret = 0;
            string file_name = string.Format("{0}\\{1}", IxnoRia.GlobalValues.GlobalValue.Recording.SAVE_PATH, file);
            if (File.Exists(file_name))
            {
                ret = Convert.ToInt32(Math.Ceiling((double)(new FileInfo(file_name).Length) / 1024));
            }
            return ret;
        }

        /// <summary>
        /// Reads the shell's System.Media.Duration property, which counts 100-nanosecond units.
        /// Multiplying by 0.0001 gives milliseconds, and dividing by 1000 gives seconds, truncated.
        /// For example, 1234567890 units give 123 seconds, or "00:02:03". Hours wrap at 24, and an
        /// unparsable value gives "00:00:00".
        /// </summary>
        private string MediaDuration(string file)
        {
            string ret = "00:00:00";
            string file_name = string.Format("{0}\\{1}", IxnoRia.GlobalValues.GlobalValue.Recording.SAVE_PATH, file);
            if (File.Exists(file_name))
            {
                ShellFile file2 = ShellFile.FromFilePath(file_name);
                string str = file2.Properties.System.Media.Duration.Value.ToString();
                double num;
                double.TryParse(str, out num);
                int duration = Convert.ToInt32(Math.Truncate((num * 0.0001) / 1000));

                int second = duration % 60;
                int minute = (duration / 60) % 60;
                int hour = ((duration / 60) / 60) % 24;
                ret = string.Format("{0:D2}:{1:D2}:{2:D2}", hour, minute, second);

            }
            return ret;
        }

        /// <summary>
        /// The recorder is created only after InitializeComponent in the constructor, so a resize
        /// raised before that finds it null and is skipped.
        /// </summary>
        private void previewPanel_SizeChanged(object sender, EventArgs e)
        {
            if(_mediaFoundationNet != null)
            {
                _mediaFoundationNet.UpdatePreviewSize(previewPanel.Width, previewPanel.Height);
            }
        }

        /// <summary>
        /// Enlarges the serial tokens shown in the drop-down's text area so they are easier to read
        /// at the station.
        /// </summary>
        private void serialCheckedDropDownList_TextBlockFormatting(object sender, TextBlockFormattingEventArgs e)
        {
            TokenizedTextBlockElement textBlock = e.TextBlock as TokenizedTextBlockElement;

            if (textBlock != null)
            {
                textBlock.Font = new Font("맑은 고딕", 14, FontStyle.Bold);
            }
        }

        /// <summary>
        /// Resets the order fields, the grid and the serials without stopping the recorder or
        /// touching the database.
        /// </summary>
        private void clearButton_Click(object sender, EventArgs e)
        {
            IS_ORDER_EXIST = false;
            returnTrackingNumberTextBox.Text = "";
            trackingNumberTBox.Text = "";
            orderNumberTBox.Text = "";
            customerTBox.Text = "";
            phone1TBox.Text = "";
            addressTBox.Text = "";
            commentTBox.Text = "";
            product_dt.Clear();

            serialTextBox.Text = "";
            serialCheckedDropDownList.Items.Clear();

            returnTrackingNumberTextBox.Focus();
        }

        /// <summary>
        /// Disposes the designer's component container, then lets the base form release its own
        /// resources.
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
