/*
 * Runs a return-recording screen. An operator scans a tracking number, the webcam records an MP4
 * named after it, and the operator scans product barcodes against an order list until the
 * recording is finished or cancelled. The constructor builds the layout and grid and reads this
 * month's recording count, Load picks the configured video device, format and audio device and
 * starts the preview, and Shown closes the form if the camera or the optional WMS plugin is not
 * usable. SetReturnTrackingNumber inserts or resets a packing_record row of type '반품' and starts
 * recording. packProduct moves counts from the 수량 column to the 반품 column, and finishPacking or
 * cancelPacking stop the camera, then update or delete the row and the file. Global flags choose
 * between a reflection-loaded WMS plugin, an order table in SQLite or MySQL, or no order source,
 * and the handlers share product_dt, IS_ORDER_EXIST, recording_count and mp4_file_name.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.Localization;
using Telerik.WinControls.UI.Localization;
using Telerik.WinControls.UI;
using Telerik.Windows.MediaFoundation;
using IxnoRia.GlobalValues;
using IxnoRia.Common;
using System.Data.SQLite;
using System.IO;
using Newtonsoft.Json;
using System.Diagnostics;
using IxnoRia.RayMySQL;
using Microsoft.WindowsAPICodePack.Shell;
using log4net;
using log4net.Appender;
using log4net.Core;
using log4net.Layout;
using Global = IxnoRia.GlobalValues.GlobalValue;

namespace IxnoRia.Unpacking
{
    public partial class UnpackingRecordForm_MediaFoundation : RadForm
    {
        /// <summary>
        /// One logger for the whole form; the constructor raises or lowers its level from
        /// Global.Logging.LOG_LEVEL before anything else logs.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Shape of the JSON that the WMS plugin's Customer method returns; searchOrder
        /// deserializes it with Json.NET and reads only OrderNumber, Name, Phone, Address and Memo.
        /// </summary>
        public class Customer
        {
            /// <summary>
            /// Passed back to the plugin's Orders method to fetch the order lines.
            /// </summary>
            public string OrderNumber { get; set; }
            public string ConfirmNumber { get; set; }
            public string Name { get; set; }
            public string Phone { get; set; }
            public string Address { get; set; }
            public string Memo { get; set; }
            public string Market { get; set; }
            public string MarketId { get; set; }
            public string Carrier { get; set; }
            public string TrackingNumber { get; set; }
        }
        /// <summary>
        /// Data source of productGridView; per row, 수량 is how many units are still expected and 반품
        /// is how many have been scanned so far. Cleared on every new order lookup, finish and
        /// cancel.
        /// </summary>
        private DataTable product_dt;
        /// <summary>
        /// Product catalog rows for the current customer, filled during Load only when
        /// Global.Product.USE_PRODUCT_DB is set; every lookup into it is guarded by that same flag,
        /// because otherwise it stays null.
        /// </summary>
        private DataTable product_list_dt;

        /// <summary>
        /// Becomes true only when the video device, the exact video format and the audio device
        /// were all found in Load; it gates starting the preview, StartRecording, finish and
        /// cancel, and Shown closes the form while it is false.
        /// </summary>
        private bool camera_success = false;
        private bool camera_success_video = false;
        private bool camera_success_audio = false;
        private bool camera_success_resolution = false;

        /// <summary>
        /// True once an order lookup returned at least one line; packProduct then checks scans
        /// against the order lines instead of appending free rows, and PackAll/UnpackAll only move
        /// counts while it is set. Reset to false by finish and cancel.
        /// </summary>
        private bool IS_ORDER_EXIST = false;

        /// <summary>
        /// Recordings for this customer in the current month, read by PackingCount and incremented
        /// by StartRecording; compared against Global.Recording.MAX_PACKING_COUNT when the server
        /// database is used.
        /// </summary>
        private int recording_count = 0;

        /// <summary>
        /// "&lt;tracking number&gt;.mp4", set by StartRecording and read by finishPacking for the
        /// size, the duration, the database update and the sync move.
        /// </summary>
        private string mp4_file_name = "";
        /// <summary>
        /// Combined with Global.Setting.VOICE_NOTIFICATION to decide whether PlayWav is called at
        /// start, finish and cancel.
        /// </summary>
        private bool SPEAKER_ON = true;

        /// <summary>
        /// Kept so PlayWav can stop and dispose the previous sound before starting the next.
        /// </summary>
        private System.Media.SoundPlayer soundPlayer = null;
        /// <summary>
        /// Executing assembly, the source of the embedded wav resources played by PlayWav.
        /// </summary>
        private Assembly assembly;
        
        /// <summary>
        /// The next four fields hold the WMS plugin loaded by InitializeWMS; searchOrder invokes
        /// its Customer and Orders methods through wms_type and wms_object.
        /// </summary>
        private Assembly wms_assembly;
        private Type wms_type;
        private object wms_object;
        private string wms_dll_file = "";

        /// <summary>
        /// Toggled by OnSizeChanged to remember whether the form is currently docked to fill its
        /// parent.
        /// </summary>
        private bool FORM_MAXIMIZED = false;
        /// <summary>
        /// Countdown state for messageBoxTimeout: the timer ticks every messagebox_internal
        /// milliseconds (1000, so once a second), messagebox_count counts ticks, and
        /// messagebox_button_text keeps the button's caption from before the countdown was
        /// appended.
        /// </summary>
        private Timer messagebox_timer;
        private int messagebox_count = 0;
        private int messagebox_internal = 1000;
        private string messagebox_button_text = "";

        /// <summary>
        /// Component container released in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// UI controls created by InitializeComponent; InitializeCustomComponent,
        /// InitializeGridView and InitializeCamera adjust several of them afterwards.
        /// </summary>
        private Telerik.WinControls.UI.RadStatusStrip radStatusStrip1;
        private Telerik.WinControls.UI.RadLabelElement statusText;
        private Telerik.WinControls.UI.RadSplitContainer radSplitContainer1;
        private Telerik.WinControls.UI.SplitPanel splitPanel1;
        private Telerik.WinControls.UI.RadSplitContainer radSplitContainer2;
        private Telerik.WinControls.UI.SplitPanel splitPanel3;
        private Telerik.WinControls.UI.SplitPanel splitPanel4;
        private Telerik.WinControls.UI.SplitPanel splitPanel2;
        private Telerik.WinControls.UI.RadSplitContainer radSplitContainer3;
        private Telerik.WinControls.UI.SplitPanel splitPanel5;
        private Telerik.WinControls.UI.SplitPanel splitPanel6;
        private Telerik.WinControls.UI.RadPageView cameraPageView;
        private Telerik.WinControls.UI.RadPageView customerPageView;
        private Telerik.WinControls.UI.RadPageView productPageView;
        private Telerik.WinControls.UI.RadPageView barcodePageView;
        private Telerik.WinControls.UI.RadPageViewPage cameraPageViewPage;
        private Telerik.WinControls.UI.RadPageViewPage customerPageViewPage;
        private Telerik.WinControls.UI.RadPageViewPage productPageViewPage;
        private Telerik.WinControls.UI.RadPageViewPage barcodePageViewPage;
        private Telerik.WinControls.UI.RadTextBox commentTBox;
        private Telerik.WinControls.UI.RadTextBox addressTBox;
        private Telerik.WinControls.UI.RadTextBox customerTBox;
        private Telerik.WinControls.UI.RadTextBox phone1TBox;
        private Telerik.WinControls.UI.RadTextBox orderNumberTBox;
        private Telerik.WinControls.UI.RadLabel radLabel6;
        private Telerik.WinControls.UI.RadLabel radLabel5;
        private Telerik.WinControls.UI.RadLabel radLabel4;
        private Telerik.WinControls.UI.RadLabel radLabel3;
        private Telerik.WinControls.UI.RadLabel radLabel2;
        private Telerik.WinControls.UI.RadButton trackingNumberBtn;
        private Telerik.WinControls.UI.RadTextBox trackingNumberTBox;
        private Telerik.WinControls.UI.RadLabel radLabel1;
        private Telerik.WinControls.UI.RadGridView productGridView;
        private Telerik.WinControls.Themes.Office2013LightTheme office2013LightTheme1;
        private Telerik.WinControls.UI.CommandBarSeparator compressorSeparator;
        private Telerik.WinControls.UI.RadLabelElement compressorLabelElement;
        private Telerik.WinControls.UI.RadButton barcodeBtn;
        private Telerik.WinControls.UI.RadTextBox barcodeTBox;
        private Telerik.WinControls.UI.RadLabel radLabel7;
        private Telerik.WinControls.UI.CommandBarSeparator noticeSeparator;
        private Telerik.WinControls.UI.RadLabelElement speakerLabelElement;
        private Telerik.WinControls.UI.RadLabelElement warningLabelElement;
        private Telerik.WinControls.UI.RadLabelElement errorLabelElement;
        private Telerik.WinControls.UI.RadLabelElement videoSyncLabelElement;
        private Telerik.WinControls.UI.RadLabelElement videoLabelElement;
        /// <summary>
        /// Shows the monthly usage percentage; hidden, and never updated, when a local or SQLite
        /// database is configured.
        /// </summary>
        private Telerik.WinControls.UI.RadProgressBarElement usedCountProgressBarElement;
        private Telerik.WinControls.UI.CommandBarSeparator orderSyncSeparator;
        private Telerik.WinControls.UI.CommandBarSeparator commandBarSeparator3;
        private Telerik.WinControls.UI.RadButton unpackAllButton;
        private Telerik.WinControls.UI.RadButton packAllButton;
        private Telerik.WinControls.UI.RadButton finishButton;
        private Telerik.WinControls.UI.RadButton cancelButton;
        private Telerik.WinControls.UI.RadButtonElement helpButtonElement;
        private Telerik.WinControls.UI.RadDesktopAlert radDesktopAlert;
        private Telerik.WinControls.UI.RadLabelElement orderDataLabelElement;
        private Telerik.WinControls.UI.RadLabelElement productDataLabelElement;
        private Telerik.WinControls.UI.RadLabelElement productNameLabelElement;
        /// <summary>
        /// Entry point of the workflow: a tracking number entered here starts a return recording,
        /// and most handlers return focus here when there is nothing to record.
        /// </summary>
        private Telerik.WinControls.UI.RadTextBox returnTrackingNumberTextBox;
        private Telerik.WinControls.UI.RadLabel radLabel8;
        private Telerik.WinControls.UI.RadButton returnTrackingBtn;
        private Telerik.WinControls.UI.RadButton deleteSerialButton;
        /// <summary>
        /// Serial numbers scanned during the current recording; unchecking one removes it, and
        /// finish or cancel clears the list.
        /// </summary>
        private Telerik.WinControls.UI.RadCheckedDropDownList serialCheckedDropDownList;
        private Telerik.WinControls.UI.RadButton serialBtn;
        private Telerik.WinControls.UI.RadTextBox serialTextBox;
        private Telerik.WinControls.UI.RadLabel radLabel9;
        private Telerik.WinControls.UI.CommandBarSeparator productSyncSeparator;
        private Telerik.WinControls.UI.CommandBarSeparator nameChangeSeparator;
        private Telerik.WinControls.UI.CommandBarSeparator videoSyncSeparator;
        private Telerik.WinControls.UI.RadLabel cameraLabel;
        private Telerik.WinControls.UI.RadWebCam radWebCam;
        private Telerik.WinControls.UI.RadLabel resolutionLabel;

        /// <summary>
        /// The order matters: InitializeComponent must create the controls before the custom setup
        /// touches them, and PackingCount runs last because it updates status strip elements.
        /// PackingCount queries the database here, so a database error propagates out of the
        /// constructor.
        /// </summary>
        public UnpackingRecordForm_MediaFoundation()
        {
            ((log4net.Repository.Hierarchy.Logger)log.Logger).Level = Global.Logging.LOG_LEVEL;

            InitializeComponent();
            InitializeCustomComponent();
            InitializeGridView();
            InitializeCamera();

            PackingCount();
        }

        /// <summary>
        /// Applies the theme colours, fixes the split layout, configures the desktop alert and
        /// shows only the status strip indicators whose features are switched on in Global
        /// settings.
        /// </summary>
        private void InitializeCustomComponent()
        {
            #region FormElement
            this.FormElement.TitleBar.FillPrimitive.GradientStyle = GradientStyles.Solid;
            this.FormElement.TitleBar.FillPrimitive.BackColor = FormSetting.ChildFormColor;
            this.FormElement.TitleBar.FillPrimitive.NumberOfColors = 1;
            this.FormElement.Border.ForeColor = FormSetting.ChildFormBorderColor;
            #endregion FormElement

            #region SplitContainer
            // Caps the width of splitPanel2 at 220 pixels and, on the next line, the height of
            // splitPanel6 at 317 pixels.
            splitPanel2.SizeInfo.MaximumSize = new Size(220, 0);
            splitPanel6.SizeInfo.MaximumSize = new Size(0, 317);

            // Fixed splitters cannot be dragged, so the panel layout stays as configured above.
            radSplitContainer1.Splitters[0].Fixed = true;
            radSplitContainer2.Splitters[0].Fixed = true;
            radSplitContainer3.Splitters[0].Fixed = true;

            radSplitContainer1.SplitterWidth = 4;
            radSplitContainer2.SplitterWidth = 4;
            radSplitContainer3.SplitterWidth = 4;
            #endregion SplitContainer

            #region PageView
            (cameraPageView.ViewElement as RadPageViewStripElement).StripButtons = StripViewButtons.All;
            (customerPageView.ViewElement as RadPageViewStripElement).StripButtons = StripViewButtons.All;
            (productPageView.ViewElement as RadPageViewStripElement).StripButtons = StripViewButtons.All;
            (barcodePageView.ViewElement as RadPageViewStripElement).StripButtons = StripViewButtons.All;
            #endregion PageView

            #region RadDesktopAlert
            // With AutoClose off, the recording alert stays visible until CloseDesktopAlert hides
            // it on finish or cancel.
            this.radDesktopAlert.AutoClose = false;
            this.radDesktopAlert.ShowOptionsButton = false;
            this.radDesktopAlert.ShowPinButton = false;

            this.radDesktopAlert.Popup.AlertElement.CaptionElement.CaptionGrip.Font = new System.Drawing.Font("맑은 고딕", 10f, System.Drawing.FontStyle.Bold);
            this.radDesktopAlert.Popup.AlertElement.ContentElement.Font = new System.Drawing.Font("맑은 고딕", 11f, System.Drawing.FontStyle.Bold);

            this.radDesktopAlert.Popup.AlertElement.BackColor = FormSetting.ParentFormColor;
            this.radDesktopAlert.Popup.AlertElement.BorderColor = FormSetting.ParentFormBorderColor;
            #endregion

            #region CommandBar
            // && binds tighter than ||, so this reads (WMS.USE && WMS.ENABLE) || USE_ORDER_DB.
            // Without any order source the tracking-number box and its button are disabled; a
            // disabled box cannot hold focus, so InputTrackingNumber then sends every scan to the
            // return path.
            if (Global.WMS.USE && Global.WMS.ENABLE || Global.Recording.USE_ORDER_DB)
            {
                this.orderSyncSeparator.Visibility = ElementVisibility.Visible;                                
                this.orderDataLabelElement.Visibility = ElementVisibility.Visible;
            }
            else
            {
                trackingNumberTBox.Enabled = false;
                trackingNumberBtn.Enabled = false;
            }

            if (Global.Product.USE_PRODUCT_DB)
            {
                this.productSyncSeparator.Visibility = ElementVisibility.Visible;                
                this.productDataLabelElement.Visibility = ElementVisibility.Visible;
            }

            // The name-replacement indicator needs both the catalog and the replace option,
            // matching the catalog lookups in searchOrder that overwrite product names.
            if (Global.Product.USE_PRODUCT_DB && Global.Product.REPLACE_NAME_WITH_DB)
            {
                this.nameChangeSeparator.Visibility = ElementVisibility.Visible;
                this.productNameLabelElement.Visibility = ElementVisibility.Visible;
            }

            if (Global.Recording.USE_VIDEO_SYNC)
            {
                this.videoSyncSeparator.Visibility = ElementVisibility.Visible;
                this.videoSyncLabelElement.Visibility = ElementVisibility.Visible;
            }
            #endregion
            
            // Stored for PlayWav, which reads the wav files as manifest resources of this
            // assembly.
            this.assembly = Assembly.GetExecutingAssembly();
        }

        /// <summary>
        /// AutoStart is off so the preview starts only after Load has chosen the device and format.
        /// Hiding the built-in record, snapshot and settings buttons and zeroing the panel height
        /// leaves StartRecording and StopRecording as the only way recording is controlled.
        /// </summary>
        private void InitializeCamera()
        {
            this.radWebCam.AutoStart = false;
            this.radWebCam.WebCamElement.ToggleRecordingButton.Visibility = ElementVisibility.Collapsed;
            this.radWebCam.WebCamElement.TakeSnapshotButton.Visibility = ElementVisibility.Collapsed;
            this.radWebCam.WebCamElement.SettingsButton.Visibility = ElementVisibility.Collapsed;
            this.radWebCam.ControlPanelHeight = 0;                                                                        
        }

        /// <summary>
        /// Builds the in-memory product table and binds it to the grid; 상품코드 stays in the table for
        /// catalog lookups but its column is hidden.
        /// </summary>
        private void InitializeGridView()
        {
            product_dt = new DataTable();
            product_dt.Columns.Add("상품코드", typeof(string));
            product_dt.Columns.Add("상품바코드", typeof(string));
            product_dt.Columns.Add("상품명", typeof(string));
            product_dt.Columns.Add("수량", typeof(int));
            product_dt.Columns.Add("반품", typeof(int));

            // The grid generates its columns from the bound table, so every Columns["..."] setting
            // below depends on this binding happening first.
            this.productGridView.DataSource = product_dt;

            for (int i = 0; i < this.productGridView.ColumnCount; i++)
            {
                this.productGridView.Columns[i].TextAlignment = ContentAlignment.MiddleCenter;
            }

            // Names are left-aligned because they are the only free-length text; the other columns
            // stay centred from the loop above.
            this.productGridView.Columns["상품명"].TextAlignment = ContentAlignment.MiddleLeft;
            this.productGridView.Columns["상품코드"].IsVisible = false;

            this.productGridView.Columns["상품코드"].MinWidth = 60;
            this.productGridView.Columns["상품바코드"].MinWidth = 130;
            this.productGridView.Columns["상품바코드"].MaxWidth = 130;            
            this.productGridView.Columns["상품명"].MinWidth = 100;
            this.productGridView.Columns["수량"].MinWidth = 50;
            this.productGridView.Columns["수량"].MaxWidth = 50;
            this.productGridView.Columns["반품"].MinWidth = 50;
            this.productGridView.Columns["반품"].MaxWidth = 50;

            this.productGridView.TableElement.TableHeaderHeight = 35;
            this.productGridView.TableElement.RowHeight = 35;

            productGridView.BestFitColumns(BestFitColumnMode.AllCells);
            
            // CurrentProvider is static, so this localization applies to every RadGridView in the
            // process, not just this grid.
            LocalizationProvider<RadGridLocalizationProvider>.CurrentProvider = new IxnoRia.Common.GridViewLocalization();

            // The rule compares each row's 수량 with "0" and paints the whole row pale green when
            // they are equal, marking lines with nothing left to scan; an order line with 수량 2
            // turns green after two matching scans.
            ConditionalFormattingObject obj = new ConditionalFormattingObject("Pakced", ConditionTypes.Equal, "0", "", true);
            obj.RowBackColor = Color.PaleGreen;
            this.productGridView.Columns["수량"].ConditionalFormattingObjectList.Add(obj);
        }

        /// <summary>
        /// 녹화 갯수 카운트
        /// </summary>
        private void PackingCount()
        {
            // Reads the customer's recording count for the current month and shows it as a
            // percentage of MAX_PACKING_COUNT. With a local or SQLite database the usage elements
            // are hidden, but the count is still read for StartRecording to increment.
            if (Global.Database.USE_LOCAL_DB || Global.Database.USE_SQLITE_DB)
            {
                this.noticeSeparator.Visibility = ElementVisibility.Collapsed;
                this.videoLabelElement.Visibility = ElementVisibility.Collapsed;
                this.usedCountProgressBarElement.Visibility = ElementVisibility.Collapsed;
            }

            // The current time comes from the default MySQL connection's NOW(), not the PC clock,
            // and this query runs whichever database is configured; the month window below is
            // derived from it.
            IxnoRia.RayMySQL.MySQL mysql = new IxnoRia.RayMySQL.MySQL();
            log.Debug(String.Format("최대 촬영 가능 수 : {0}", Global.Recording.MAX_PACKING_COUNT));

            string sql = "SELECT NOW()";
            DateTime dt = Convert.ToDateTime(mysql.Query(sql).Rows[0]["NOW()"]);
            log.Debug(String.Format("현재 시간 : {0}", dt.ToString("yyyy-MM-dd HH:mm:ss")));

            // The window runs from midnight on the 1st to the end of the month's last day.
            string dateFrom = String.Format("{0}-{1}-01 00:00:00", dt.Year.ToString(), dt.Month.ToString());
            // DaysInMonth supplies the last day of the month, for example 30 for April or 29 for
            // February in a leap year; month and day are not zero-padded by this formatting.
            string dateTo = String.Format("{0}-{1}-{2} 23:59:59", dt.Year.ToString(), dt.Month.ToString(), System.DateTime.DaysInMonth(dt.Year, dt.Month).ToString());

            sql = string.Format("SELECT COUNT(seq) FROM packing_record WHERE customer_id = '{0}'"
                , Global.Customer.ID);
            
            // Both branches use BETWEEN with inclusive bounds, converting the strings with
            // SQLite's datetime() or MySQL's date_format() respectively.
            if (Global.Database.USE_SQLITE_DB)
            {
                sql += String.Format(" AND record_time between datetime('{0}') and datetime('{1}')", dateFrom, dateTo);
                SQLite sqlite = new SQLite(Global.Database.SQLITE_CONNTECTION_STRING);
                recording_count = Convert.ToInt32(sqlite.QueryEx(sql).Rows[0]["COUNT(seq)"]);
            }
            else
            {
                sql += String.Format(" AND record_time between date_format('{0}','%Y-%m-%d %H:%i:%s') and date_format('{1}','%Y-%m-%d  %H:%i:%s')", dateFrom, dateTo);
                MySQL mysql_ = new MySQL(Global.Database.DATA_CONNECTION_STRING);
                recording_count = Convert.ToInt32(mysql_.QueryEx(sql).Rows[0]["COUNT(seq)"]);
            }

            log.Debug(String.Format("촬영 수 : {0}", recording_count));

            bool warning = false;
            bool error = false;
            // Example: 45 of 50 gives 90, a warning; 50 of 50 gives 100, an error; Convert.ToInt32
            // rounds, so 899 of 1000 (89.9) also becomes 90. A MAX_PACKING_COUNT of 0 gives
            // Infinity or NaN, which Convert.ToInt32 rejects with an OverflowException.
            int usedSizePercent = Convert.ToInt32(Convert.ToDouble(recording_count) / Global.Recording.MAX_PACKING_COUNT * 100);
            log.Debug(String.Format("촬영 % : {0}", usedSizePercent));
            if (usedSizePercent >= 90 && usedSizePercent < 100)
            {
                warning = true;
            }
            else if (usedSizePercent >= 100)
            {
                error = true;
            }

            string usedCountText = String.Format("{0}% 사용중 ({1}/{2})", usedSizePercent, recording_count, Global.Recording.MAX_PACKING_COUNT);

            // Here the percentage is passed on uncapped, so 60 of 50 arrives as 120; finishPacking
            // caps it at 100 before calling the same method.
            SetUsedCountSize(warning, error, usedCountText, usedSizePercent);
        }

        /// <summary>
        /// Prepares a value for a quoted SQL literal. Single quotes are doubled for both databases,
        /// so "it's" becomes "it''s", and for MySQL, which also treats backslash as an escape
        /// character, each backslash is doubled, so a\b becomes a\\b. null yields an empty string.
        /// </summary>
        private static string EscapeSqlValue(string value)
        {
            if (value == null)
                return "";

            string escaped = value.Replace("'", "''");
            if (!Global.Database.USE_SQLITE_DB)
                escaped = escaped.Replace("\\", "\\\\");
            return escaped;
        }

        /// <summary>
        /// Loads the customer's entire product catalog into product_list_dt once, during Load;
        /// searchOrder and packProduct then filter it in memory with DataTable.Select on its code
        /// and barcode columns.
        /// </summary>
        private void LoadPorductList()
        {
            string sql = string.Format("SELECT * FROM product_list WHERE customer_id = '{0}'", Global.Customer.ID);

            if (Global.Database.USE_SQLITE_DB)
            {
                SQLite sqlite = new SQLite(Global.Database.SQLITE_CONNTECTION_STRING);
                product_list_dt = sqlite.QueryEx(sql);
            }
            else
            {
                MySQL mysql = new MySQL(Global.Database.DATA_CONNECTION_STRING);
                product_list_dt = mysql.QueryEx(sql);
            }
        }

        /// <summary>
        /// Loads "&lt;StartupPath&gt;\&lt;WMS.CODE&gt;.dll", takes its first module, finds the type
        /// "&lt;WMS.CODE&gt;.WMS" and creates an instance with its parameterless constructor; each
        /// failed step logs and returns false, so true means wms_type and wms_object are both
        /// ready. A file that is not a valid assembly, or a type without a public parameterless
        /// constructor, raises an exception instead of returning false.
        /// </summary>
        private bool InitializeWMS()
        {
            bool result = false;

            wms_dll_file = String.Format("{0}\\{1}.dll", Application.StartupPath, Global.WMS.CODE);
            if (!File.Exists(wms_dll_file))
            {
                log.Error("WMS 연동 DLL 파일이 존재하지 않습니다.");
                return result;
            }

            wms_assembly = Assembly.LoadFile(wms_dll_file);
            if (wms_assembly == null)
            {
                log.Error("WMS 연동 DLL 파일 로드 중 오류가 발생하였습니다.");
                return result;
            }

            Module[] modules = wms_assembly.GetModules();
            if (modules.Length == 0)
            {
                log.Error("WMS 연동 DLL 파일내 Module이 0 개 입니다.");
                return result;
            }            

            wms_type = modules[0].GetType(string.Format("{0}.WMS", Global.WMS.CODE));
            if (wms_type == null)
            {
                log.Error("WMS 연동 DLL 파일내 Type 이 Null 입니다.");
                return result;
            }

            wms_object = Activator.CreateInstance(wms_type);
            if (wms_object == null)
            {
                log.Error("WMS 연동 DLL 파일의 Instance 생성 중 오류가 발생하였습니다.");
                return result;
            }

            result = true;
            return result;
        }

        private void PackingRecordForm_Load(object sender, EventArgs e)
        {   
            // Video devices are matched by exact FriendlyName against Global.Recording.VIDEO; the
            // first match wins.
            var deviceArray = RadWebCam.GetVideoCaptureDevices();
            ReadOnlyCollection<MediaFoundationVideoFormatInfo> mfv_formats;

            int currentVideoDevice = -1;

            for (int i = 0; i < deviceArray.Count; i++)
            {
                if (deviceArray[i].FriendlyName == Global.Recording.VIDEO)
                {
                    currentVideoDevice = i;
                    log.Debug(String.Format("카메라 초기화 (비디오) : 성공({0})", Global.Recording.VIDEO));
                    camera_success_video = true;
                    break;
                }
            }
            // Returning here leaves camera_success false and also skips the catalog load at the
            // end of this method; Shown then reports the camera error and closes the form.
            if (!camera_success_video)
            {
                log.Error(String.Format("카메라 초기화 (비디오) : 오류 ({0})", Global.Recording.VIDEO));
                return;
            }

            mfv_formats = RadWebCam.GetVideoFormats(deviceArray[currentVideoDevice], true);
            // Every format the device offers is logged, so the log shows which TYPE, WIDTH, HEIGHT
            // and FPS values are available to configure.
            for (int i = 0; i < mfv_formats.Count; i++)
            {
                log.Debug(String.Format("{0} {1} {2} {3}", mfv_formats[i].SubTypeDisplayName, mfv_formats[i].FrameSizeWidth, mfv_formats[i].FrameSizeHeight, mfv_formats[i].FrameRate));
            }

            int currentVideoFormat = -1;
            string resolution = String.Format("{0} : {1} X {2} [{3} FPS]", Global.Recording.TYPE, Global.Recording.WIDTH, Global.Recording.HEIGHT, Global.Recording.FPS);
            // A format is used only when subtype name, width, height and frame rate all match the
            // settings exactly; there is no nearest-match fallback.
            for (int i = 0; i < mfv_formats.Count; i++)
            {
                if (mfv_formats[i].SubTypeDisplayName == Global.Recording.TYPE &&
                 mfv_formats[i].FrameSizeWidth == Global.Recording.WIDTH &&
                 mfv_formats[i].FrameSizeHeight == Global.Recording.HEIGHT &&
                 mfv_formats[i].FrameRate == Global.Recording.FPS)
                {
                    currentVideoFormat = i;
                    log.Debug(String.Format("카메라 초기화 (해상도) : 성공({0})", resolution));
                    cameraLabel.Text = String.Format("MF : {0}", deviceArray[currentVideoDevice].FriendlyName);
                    resolutionLabel.Text = String.Format("{0} : {1} X {2} [{3}FPS]", mfv_formats[currentVideoFormat].SubTypeDisplayName,
                                                                                            mfv_formats[currentVideoFormat].FrameSizeWidth,
                                                                                            mfv_formats[currentVideoFormat].FrameSizeHeight,
                                                                                            mfv_formats[currentVideoFormat].FrameRate
                                                                                            );
                    camera_success_resolution = true;
                    break;
                }
            }
            if (!camera_success_resolution)
            {
                log.Error(String.Format("카메라 초기화 (해상도) : 오류({0})", resolution));
            }
            
            
            // The audio device is only checked for presence by name; the Initialize call below
            // receives just the video device and format.
            var deviceArray_ = RadWebCam.GetAudioCaptureDevices();
            for (int i = 0; i < deviceArray_.Count; i++)
            {
                if (deviceArray_[i].FriendlyName == Global.Recording.AUDIO)
                {
                    log.Debug(String.Format("카메라 초기화 (오디오) : 성공({0})", Global.Recording.AUDIO));
                    camera_success_audio = true;
                    break;
                }
            }
            if (!camera_success_audio)
            {
                log.Error(String.Format("카메라 초기화 (오디오) : 오류({0})", Global.Recording.AUDIO));
            }

            // All three checks must succeed, and only then are currentVideoDevice and
            // currentVideoFormat both valid indexes for Initialize.
            if (camera_success_audio && camera_success_resolution && camera_success_video)
            {
                camera_success = true;                
            }

            if (camera_success)
            {
                this.radWebCam.Initialize(deviceArray[currentVideoDevice], mfv_formats[currentVideoFormat]);
                this.radWebCam.Start();
            }

            // Reached only when a video device was found, because of the early return above.
            if (Global.Product.USE_PRODUCT_DB)
            {
                LoadPorductList();
            }
        }
        
        /// <summary>
        /// Checks run in order: a camera failure closes the form, a failed WMS plugin load closes
        /// it too, and an unreachable sync folder only shows a warning. Closing from here raises
        /// FormClosing, which does not prompt because nothing is recording yet.
        /// </summary>
        private void PackingRecordForm_Shown(object sender, EventArgs e)
        {
            if (!camera_success)
            {
                RadMessageBox.Show(String.Format("카메라가 연결되지 않았거나 설정에 문제가 있습니다.\n({0})", Global.Recording.VIDEO), "카메라 오류", MessageBoxButtons.OK, RadMessageIcon.Error);
                this.Close();
                return;
            }

            // Short-circuit evaluation calls InitializeWMS only when both WMS flags are set;
            // otherwise the wms_ fields stay null, and searchOrder touches them only under the
            // same flags.
            if (Global.WMS.USE && Global.WMS.ENABLE && this.InitializeWMS() == false)
            {
                RadMessageBox.Show("WMS 시스템과의 연동에 문제가 있습니다. 고객센터로 문의 바랍니다.", "", MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                this.Close();
                return;
            }

            if (Global.Recording.USE_VIDEO_SYNC)
            {
                if (!Directory.Exists(Global.Recording.SYNC_PATH))
                {
                    // This warning label is shared with the usage display; SetUsedCountSize
                    // collapses it again when the next finishPacking reports usage below 90%.
                    this.warningLabelElement.Visibility = ElementVisibility.Visible;
                    this.warningLabelElement.ToolTipText = "동영상 싱크 설정이 되어 있으나 싱크 폴더에 접속할 수 없습니다.";
                    RadMessageBox.Show("동영상 싱크 설정이 되어 있으나 싱크 폴더에 접속할 수 없습니다.\n환경설정 메뉴에서 싱크 폴더를 확인하시기 바랍니다.", "", MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                }
            }

            returnTrackingNumberTextBox.Focus();                        
        }

        /// <summary>
        /// Intercepts maximizing: the window is set back to Normal and instead toggles between
        /// docking to fill its parent with a fixed border and undocked with a sizable border, so
        /// pressing maximize twice returns to the floating layout. base.OnSizeChanged is skipped
        /// for that transition, so SizeChanged handlers do not see it.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            if (this.WindowState == FormWindowState.Maximized)
            {
                this.WindowState = FormWindowState.Normal;

                if (!FORM_MAXIMIZED)
                {
                    this.Dock = DockStyle.Fill;
                    this.FormBorderStyle = FormBorderStyle.FixedSingle;
                    FORM_MAXIMIZED = true;
                }
                else
                {
                    this.Dock = DockStyle.None;
                    this.FormBorderStyle = FormBorderStyle.Sizable;
                    FORM_MAXIMIZED = false;
                }
            }
            else
            {
                base.OnSizeChanged(e);
            }
        }

        /// <summary>
        /// Paints header cells light gray.
        /// </summary>
        private void productGridView_ViewCellFormatting(object sender, CellFormattingEventArgs e)
        {
            if (e.CellElement is GridHeaderCellElement)
            {
                e.CellElement.BackColor = Color.LightGray;
            }
        }

        /// <summary>
        /// Clearing IsCurrent on each formatted cell hides the current-cell highlight, while
        /// packProduct still moves CurrentRow to the line just scanned.
        /// </summary>
        private void productGridView_CellFormatting(object sender, CellFormattingEventArgs e)
        {
            if (e.CellElement.IsCurrent)
            {
                e.CellElement.IsCurrent = false;
            }
        }

        /// <summary>
        /// Lets callers outside the form ask whether a recording is in progress.
        /// </summary>
        public bool IsRecording()
        {
            return this.radWebCam.IsRecording;
        }

        private void trackingNumberBtn_Click(object sender, EventArgs e)
        {
            this.searchOrder(this.trackingNumberTBox.Text);
        }

        private void trackingNumberTBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // KeyChar 13 is the carriage return sent by Enter or by a scanner's terminator.
            if (e.KeyChar == 13)
            {
                this.searchOrder(this.trackingNumberTBox.Text);
            }
        }

        /// <summary>
        /// Loads the order for a tracking number into the customer boxes and product_dt, either
        /// from the WMS plugin or from the sales_record table; refused while recording. When the
        /// order is not found, a message is shown and the tracking box is cleared; with no order
        /// source configured, the customer boxes are emptied and IS_ORDER_EXIST is set to false.
        /// </summary>
        private void searchOrder(string tracking_number)
        {
            if (this.radWebCam.IsRecording)
            {
                if (Global.Screen.USE_AUTO_POPUP_CLOSE)
                {
                    messageBoxTimeout("이미 포장 동영상이 촬영중입니다.", "", MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                }
                else
                {
                    RadMessageBox.Show("이미 포장 동영상이 촬영중입니다.", "", MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                }
                barcodeTBox.Focus();
                return;
            }

            // An empty entry just moves focus to the return-number box without clearing anything.
            if (tracking_number == "")
            {
                returnTrackingNumberTextBox.Focus();
                return;
            }
            
            log.Debug(String.Format("Tracking Number : {0}", tracking_number));

            string sql = "";

            if (Global.WMS.USE && Global.WMS.ENABLE)
            {
                // The grid is emptied before the plugin is called, so a not-found result leaves it
                // empty.
                product_dt.Rows.Clear();
                // The plugin's Customer method takes the tracking number and returns an empty
                // string when no order exists, or Customer JSON otherwise; a null return would
                // throw at ToString.
                object customer = wms_type.GetMethod("Customer").Invoke(wms_object, new object[] { tracking_number });
                if (customer.ToString() != "")
                {
                    Customer customer_ = JsonConvert.DeserializeObject<Customer>(customer.ToString());

                    this.orderNumberTBox.Text = customer_.OrderNumber;
                    this.customerTBox.Text = customer_.Name;
                    this.phone1TBox.Text = customer_.Phone;
                    this.addressTBox.Text = customer_.Address;
                    this.commentTBox.Text = customer_.Memo;

                    // Orders returns a serialized DataSet whose "Table1" is expected to carry
                    // Code, Barcode, Name and Quantity columns; Tables["Table1"] is null when that
                    // table is absent, and the Rows access then throws.
                    var dataset = JsonConvert.DeserializeObject<DataSet>(wms_type.GetMethod("Orders").Invoke(wms_object, new object[] { customer_.OrderNumber }).ToString());
                    DataTable wmsOrders = dataset.Tables["Table1"];
                    if (wmsOrders.Rows.Count > 0)
                    {
                        IS_ORDER_EXIST = true;
                    }

                    foreach (DataRow wmsOrder_row in wmsOrders.Rows)
                    {
                        DataRow row = product_dt.NewRow();
                        row["상품코드"] = wmsOrder_row["Code"].ToString();
                        row["상품바코드"] = wmsOrder_row["Barcode"].ToString();
                        row["상품명"] = wmsOrder_row["Name"].ToString();
                        // Convert.ToInt16 throws an OverflowException for quantities above 32767,
                        // although the column itself is int.
                        row["수량"] = Convert.ToInt16(wmsOrder_row["Quantity"]);
                        row["반품"] = 0;
                        // When the catalog has the product code, its name always replaces the
                        // order's name, while its barcode is used only when the order line has
                        // none.
                        if (Global.Product.USE_PRODUCT_DB)
                        {
                            DataRow[] rows = product_list_dt.Select(String.Format("code = '{0}'", wmsOrder_row["Code"].ToString()));
                            if (rows.Length > 0)
                            {
                                if(wmsOrder_row["Barcode"].ToString() == "")
                                {
                                    row["상품바코드"] = rows[0]["barcode"];
                                }
                                row["상품명"] = rows[0]["name"];
                            }
                        }
                        product_dt.Rows.Add(row);
                    }
                }
                else
                {
                    if (Global.Screen.USE_AUTO_POPUP_CLOSE)
                    {
                        messageBoxTimeout(string.Format("해당 주문이 존재하지 않습니다. (송장번호 : {0})", tracking_number), "오류", MessageBoxButtons.OK, RadMessageIcon.Error);
                    }
                    else
                    {
                        RadMessageBox.Show(string.Format("해당 주문이 존재하지 않습니다. (송장번호 : {0})", tracking_number), "오류", MessageBoxButtons.OK, RadMessageIcon.Error);
                    }

                    this.trackingNumberTBox.Text = "";
                    this.returnTrackingNumberTextBox.Focus();
                    return;
                }
            }
            else if (Global.Recording.USE_ORDER_DB)
            {
                // The Korean aliases make the result columns line up with the names read below and
                // with product_dt's columns.
                sql = "SELECT order_number AS `주문번호`,carrier_name AS `택배사`, tracking_number AS '송장번호',product_code AS `상품코드`,product_barcode AS `상품바코드`," +
                      "product_name AS `상품명`, option_name AS `옵션명`,quantity AS `수량`, customer_name AS `고객명`,customer_phone1 AS `연락처1`,customer_phone2 AS `연락처2`," +
                      "customer_address AS `배송주소`, delivery_message AS `배송메모`  FROM sales_record";
                // Only the tracking number goes through EscapeSqlValue; Global.Customer.ID is
                // inserted as it is.
                sql += string.Format(" WHERE customer_id='{0}' AND tracking_number = '{1}'", Global.Customer.ID, EscapeSqlValue(tracking_number));                

                DataTable db_dt;
                if (Global.Database.USE_SQLITE_DB)
                {
                    SQLite sqlite = new SQLite(Global.Database.SQLITE_CONNTECTION_STRING);
                    db_dt = sqlite.QueryEx(sql);
                }
                else
                {
                    MySQL mysql = new MySQL(Global.Database.DATA_CONNECTION_STRING);
                    db_dt = mysql.QueryEx(sql);
                }

                // Cleared after the query and before the rows are copied, so a not-found result
                // also leaves the grid empty.
                product_dt.Rows.Clear();
                if (db_dt.Rows.Count > 0)
                {
                    IS_ORDER_EXIST = true;

                    // Customer details are taken from the first row; each row of the result
                    // carries one product line of the same tracking number.
                    this.orderNumberTBox.Text = db_dt.Rows[0]["주문번호"].ToString();
                    this.customerTBox.Text = db_dt.Rows[0]["고객명"].ToString();
                    this.phone1TBox.Text = db_dt.Rows[0]["연락처1"].ToString();
                    this.addressTBox.Text = db_dt.Rows[0]["배송주소"].ToString();
                    this.commentTBox.Text = db_dt.Rows[0]["배송메모"].ToString();

                    foreach (DataRow db_row in db_dt.Rows)
                    {
                        DataRow row = product_dt.NewRow();
                        row["상품코드"] = db_row["상품코드"].ToString();
                        row["상품바코드"] = db_row["상품바코드"].ToString();
                        row["상품명"] = db_row["상품명"].ToString();
                        row["수량"] = Convert.ToInt16(db_row["수량"]);
                        row["반품"] = 0;
                        if (Global.Product.USE_PRODUCT_DB)
                        {
                            // Same catalog rule as the WMS branch: catalog name always wins,
                            // catalog barcode fills only a missing one.
                            DataRow[] rows = product_list_dt.Select(String.Format("code = '{0}'", db_row["상품코드"].ToString()));
                            if (rows.Length > 0)
                            {
                                if (db_row["상품바코드"].ToString() == "")
                                {
                                    row["상품바코드"] = rows[0]["barcode"];
                                }
                                row["상품명"] = rows[0]["name"];
                            }
                        }
                        product_dt.Rows.Add(row);
                    }
                }
                else
                {
                    if (Global.Screen.USE_AUTO_POPUP_CLOSE)
                    {
                        messageBoxTimeout(String.Format("해당 주문이 존재하지 않습니다. (송장번호 : {0})", tracking_number), "오류", MessageBoxButtons.OK, RadMessageIcon.Error);
                    }
                    else
                    {
                        RadMessageBox.Show(String.Format("해당 주문이 존재하지 않습니다. (송장번호 : {0})", tracking_number), "오류", MessageBoxButtons.OK, RadMessageIcon.Error);
                    }

                    this.trackingNumberTBox.Text = "";
                    this.returnTrackingNumberTextBox.Focus();
                    return;
                }
            }
            else
            {
                // With no order source only the customer boxes are reset; product_dt is left as it
                // is.
                IS_ORDER_EXIST = false;
                this.orderNumberTBox.Text = "";
                this.customerTBox.Text = "";
                this.phone1TBox.Text = "";
                this.addressTBox.Text = "";
                this.commentTBox.Text = "";
            }

            returnTrackingNumberTextBox.Focus();
        }

        private void returnTrackingBtn_Click(object sender, EventArgs e)
        {
            SetReturnTrackingNumber(this.returnTrackingNumberTextBox.Text);
        }

        private void returnTrackingNumberTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == 13)
            {
                SetReturnTrackingNumber(this.returnTrackingNumberTextBox.Text);
            }
        }

        /// <summary>
        /// Public entry point for scanner events that may arrive on another thread; Invoke
        /// re-enters this method synchronously on the UI thread. CR and LF are stripped from the
        /// scan, then the scan goes to searchOrder when the tracking box has focus and to
        /// SetReturnTrackingNumber otherwise.
        /// </summary>
        public void InputTrackingNumber(String barcode)
        {
            log.Debug(String.Format("바코드 이벤트 : {0}", barcode));
            if (this.returnTrackingNumberTextBox.InvokeRequired)
            {
                InputTrackingNumberCallBack callback = new InputTrackingNumberCallBack(InputTrackingNumber);
                this.Invoke(callback, new object[] { barcode });
            }
            else
            {
                //송장번호 입력
                string replace_barcode = barcode.Replace("\r", "").Replace("\n", "");
                if (this.trackingNumberTBox.ContainsFocus)
                {
                    this.trackingNumberTBox.Text = replace_barcode;
                    this.searchOrder(replace_barcode);
                }
                else
                {
                    // While recording, the box keeps the tracking number being recorded, and
                    // SetReturnTrackingNumber just shows its "already recording" message for the
                    // new scan.
                    if (!this.radWebCam.IsRecording)
                    {
                        this.returnTrackingNumberTextBox.Text = replace_barcode;
                    }
                    this.SetReturnTrackingNumber(replace_barcode);
                }                
            }
        }

        /// <summary>
        /// Starts a return recording for a tracking number. In order: refuse while recording,
        /// ignore empty input and the control codes, enforce the monthly quota, refuse when a '포장'
        /// record exists, ask before re-recording an existing '반품' record, write the row, then show
        /// the alert, play the sound, start the camera and move focus to the product barcode box.
        /// </summary>
        private void SetReturnTrackingNumber(string tracking_number)
        {
            if (this.radWebCam.IsRecording)
            {
                if (Global.Screen.USE_AUTO_POPUP_CLOSE)
                {
                    messageBoxTimeout("이미 반품 동영상이 촬영중입니다.", "", MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                }
                else
                {
                    RadMessageBox.Show("이미 반품 동영상이 촬영중입니다.", "", MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                }
                barcodeTBox.Focus();
                return;
            }

            // These are the same four codes that BarcodeAction handles; scanning one here clears
            // the box instead of starting a recording named after it.
            if (tracking_number == "" ||
                tracking_number == "2016090600001" ||
                tracking_number == "2016090600002" ||
                tracking_number == "2016090600005" ||
                tracking_number == "2016090600006")
            {
                this.returnTrackingNumberTextBox.Text = "";
                this.returnTrackingNumberTextBox.Focus();
                return;
            }

            log.Debug(String.Format("Tracking Number : {0}", tracking_number));

            bool ota = false;
            statusText.Image = null;
            statusText.Text = "";

            // The quota applies only to the server database; for example, MAX_PACKING_COUNT 100
            // with recording_count 100 leaves 0 and refuses.
            if (!Global.Database.USE_SQLITE_DB && !Global.Database.USE_LOCAL_DB)
            {
                if (Global.Recording.MAX_PACKING_COUNT - recording_count <= 0)
                {
                    RadMessageBox.Show(String.Format("사용 가능한 포장 촬영 횟수를 모두 사용하였습니다. ({0}회)", Global.Recording.MAX_PACKING_COUNT), "알림", MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                    this.returnTrackingNumberTextBox.Text = "";
                    this.returnTrackingNumberTextBox.Focus();
                    return;
                }
            }

            int r_count = 0;
            // Any '포장' row for this customer and tracking number blocks the return recording
            // outright.
            string sql = string.Format("SELECT tracking_number FROM packing_record WHERE customer_id = '{0}' AND tracking_number = '{1}' AND type = '{2}'"
                        , Global.Customer.ID, EscapeSqlValue(tracking_number), "포장");

            if (Global.Database.USE_SQLITE_DB)
            {
                SQLite sqlite = new SQLite(Global.Database.SQLITE_CONNTECTION_STRING);
                r_count = sqlite.QueryEx(sql).Rows.Count;
            }
            else
            {
                MySQL mysql = new MySQL(Global.Database.DATA_CONNECTION_STRING);
                r_count = mysql.QueryEx(sql).Rows.Count;
            }

            if (r_count > 0)
            {
                if (Global.Screen.USE_AUTO_POPUP_CLOSE)
                {
                    messageBoxTimeout(String.Format("해당 송장번호 ({0}) 에 대한 포장 동영상이 존재합니다.", tracking_number), "오류", MessageBoxButtons.OK, RadMessageIcon.Error);
                }
                else
                {
                    RadMessageBox.Show(String.Format("해당 송장번호 ({0}) 에 대한 포장 동영상이 존재합니다.", tracking_number), "오류", MessageBoxButtons.OK, RadMessageIcon.Error);
                }
                this.returnTrackingNumberTextBox.Text = "";
                this.returnTrackingNumberTextBox.Focus();
                return;
            }

            int rt_count = 0;
            // An existing '반품' row does not block; the operator is asked below whether to record
            // again.
            sql = string.Format("SELECT tracking_number FROM packing_record WHERE customer_id = '{0}' AND tracking_number = '{1}' AND type = '{2}'"
                    , Global.Customer.ID, EscapeSqlValue(tracking_number), "반품");

            if (Global.Database.USE_SQLITE_DB)
            {
                SQLite sqlite = new SQLite(Global.Database.SQLITE_CONNTECTION_STRING);
                rt_count = sqlite.QueryEx(sql).Rows.Count;
            }
            else
            {
                MySQL mysql = new MySQL(Global.Database.DATA_CONNECTION_STRING);
                rt_count = mysql.QueryEx(sql).Rows.Count;
            }

            if (rt_count > 0)
            {
                if (RadMessageBox.Show("해당 송장번호에 대한 반품 동영상이 존재합니다. 다시 촬영하시겠습니까?", "", MessageBoxButtons.YesNo, RadMessageIcon.Exclamation) == DialogResult.No)
                {
                    statusText.Image = Properties.Resources.warning_20x20;
                    statusText.Text = String.Format("해당 송장번호 ({0}) 에 대한 반품 동영상이 존재합니다.", tracking_number);
                    this.returnTrackingNumberTextBox.Text = "";
                    this.returnTrackingNumberTextBox.Focus();
                    return;
                }
                else
                {
                    // ota marks the re-record case, which resets the existing row instead of
                    // inserting a second one.
                    ota = true;
                }
            }

            // Order details come from whatever searchOrder last put in the boxes, which may be
            // empty when no lookup was done.
            string order_number = this.orderNumberTBox.Text;
            string customer = this.customerTBox.Text;
            string phone = this.phone1TBox.Text;

            string carrier = "";
            string rt_number = tracking_number;

            if (!ota)
            {
                
                // New row with empty file columns; finishPacking fills file_name, record_time,
                // file_size and file_duration once recording stops.
                sql = string.Format(@"INSERT INTO packing_record (customer_id,user_id,type,carrier_name,tracking_number,order_number,customer_name,customer_phone) VALUES ('{0}','{1}','{2}','{3}','{4}','{5}','{6}','{7}')",
                    new object[] {
                                    Global.Customer.ID,
                                    Global.Customer.LOGIN_USER,
                                    "반품",
                                    EscapeSqlValue(carrier),
                                    EscapeSqlValue(rt_number),
                                    EscapeSqlValue(order_number),
                                    EscapeSqlValue(customer),
                                    EscapeSqlValue(phone)
                             });
            }
            else
            {
                // Clears the file columns of every '반품' row matching this customer and tracking
                // number so it can be recorded again.
                sql = string.Format("UPDATE packing_record SET file_name = '', file_size = 0, file_duration='',short_path = '', path = '', user_url = '',record_time = NULL, upload_time = NULL, upload_result = '' WHERE customer_id = '{0}' AND tracking_number = '{1}' AND type = '{2}'"
                    , Global.Customer.ID, EscapeSqlValue(tracking_number), "반품");
            }

            // The row is written before recording starts, so finishPacking and cancelPacking can
            // find it by customer, tracking number and type.
            if (Global.Database.USE_SQLITE_DB)
            {
                SQLite sqlite = new SQLite(Global.Database.SQLITE_CONNTECTION_STRING);
                sqlite.NonQueryEx(sql);
            }
            else
            {
                MySQL mysql = new MySQL(Global.Database.DATA_CONNECTION_STRING);
                mysql.NonQueryEx(sql);
            }

            ShowDesktopAlert(tracking_number);

            if (Global.Setting.VOICE_NOTIFICATION && SPEAKER_ON)
                PlayWav("IxnoRia.Sound.unpacking_start.wav");

            // StartRecording does nothing when camera_success is false, although the row, the
            // alert and the sound have already happened by then.
            this.StartRecording(tracking_number);
            this.barcodeTBox.Focus();
        }

        private void barcodeBtn_Click(object sender, EventArgs e)
        {
            packProduct(this.barcodeTBox.Text);
        }

        private void barcodeTBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == 13)
            {
                packProduct(this.barcodeTBox.Text);
            }
        }

        /// <summary>
        /// Same threading and CR/LF handling as InputTrackingNumber; the scan goes to the serial
        /// list when the serial box has focus and to packProduct otherwise.
        /// </summary>
        public void InputBarcode(String barcode)
        {            
            log.Debug(String.Format("바코드이벤트:{0}", barcode));
            if (this.barcodeTBox.InvokeRequired)
            {
                InputBarcodeCallBack callback = new InputBarcodeCallBack(InputBarcode);
                this.Invoke(callback, new object[] { barcode });
            }
            else
            {
                //상품바코드 입력
                string replace_barcode = barcode.Replace("\r", "").Replace("\n", "");
                if (this.serialTextBox.ContainsFocus)
                {
                    this.serialTextBox.Text = replace_barcode;
                    this.AddSerialNumber(replace_barcode);
                }
                else
                {
                    this.barcodeTBox.Text = replace_barcode;
                    this.packProduct(replace_barcode);
                }                
            }
        }

        /// <summary>
        /// Handles one product scan during a recording. In order: reset when not recording, ignore
        /// empty input, run a control code, enforce the quota, treat the return tracking number
        /// itself as the finish signal, then either count against the order lines or add or
        /// increment a free row.
        /// </summary>
        private void packProduct(String barcode)
        {
            if (!this.radWebCam.IsRecording)
            {
                this.barcodeTBox.Clear();
                this.returnTrackingNumberTextBox.Focus();
                return;
            }

            if (barcode == "")
            {
                this.barcodeTBox.Focus();
                return;
            }

            //바코드 액션
            if (this.BarcodeAction(barcode))
            {
                // BarcodeAction has already run the code's action, so the code is not treated as a
                // product.
                this.barcodeTBox.Clear();
                return;
            }

            // Same quota rule as SetReturnTrackingNumber, checked again for every scan.
            if (!Global.Database.USE_SQLITE_DB && !Global.Database.USE_LOCAL_DB)
            {
                if (Global.Recording.MAX_PACKING_COUNT - recording_count <= 0)
                {
                    RadMessageBox.Show(String.Format("사용 가능한 촬영 횟수를 모두 사용하였습니다. ({0}회)", Global.Recording.MAX_PACKING_COUNT), "알림", MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                    return;
                }
            }

            log.Debug(String.Format("상품바코드 : {0}", barcode));

            this.barcodeTBox.Text = "";
            // Scanning the tracking number being recorded ends the recording, asking first when
            // any line still has 수량 above 0.
            if (barcode == this.returnTrackingNumberTextBox.Text)
            {
                if (product_dt.Select("수량 > 0").Length > 0)
                {
                    this.barcodeTBox.Text = "";
                    if (RadMessageBox.Show("아직 반품이 완료되지 않은 상품이 존재 합니다. 반품 동영상 촬영을 종료하시겠습니까?", "반품동영상", MessageBoxButtons.YesNo, RadMessageIcon.Question) == DialogResult.Yes)
                    {
                        this.finishPacking();
                        return;
                    }
                    else
                    {
                        this.barcodeTBox.Focus();
                        return;
                    }
                }
                else
                {
                    this.finishPacking();
                }
                return;
            }

            // LIKE '%x' is a suffix match: a scan of "123" matches both "123" and "ABC123", and
            // several matching rows are possible.
            DataRow[] data_row = product_dt.Select(String.Format("상품바코드 LIKE '%{0}'", barcode));
            log.Debug(String.Format("해당 상품바코드 상품수 : {0}", data_row.Length));

            // Same precedence as in InitializeCustomComponent: (WMS.USE && WMS.ENABLE) ||
            // USE_ORDER_DB. Without a found order the code falls through to the free-row logic
            // below.
            if (Global.WMS.USE && Global.WMS.ENABLE || Global.Recording.USE_ORDER_DB)
            {
                if (IS_ORDER_EXIST)
                {
                    if (data_row.Length == 0)
                    {
                        if (Global.Screen.USE_AUTO_POPUP_CLOSE)
                        {
                            messageBoxTimeout(string.Format("주문 리스트에 없는 상품입니다. ({0})", barcode), "반품", MessageBoxButtons.OK, RadMessageIcon.Error);
                        }
                        else
                        {
                            RadMessageBox.Show(string.Format("주문 리스트에 없는 상품입니다. ({0})", barcode), "반품", MessageBoxButtons.OK, RadMessageIcon.Error);
                        }
                        this.barcodeTBox.Focus();
                        return;
                    }

                    bool error_check = true;

                    // Takes the first matching row that still has units left: with rows at 수량 0
                    // and 수량 2 for the same barcode, the second becomes 수량 1, 반품 1.
                    foreach (DataRow dr in data_row)
                    {
                        int row_index = product_dt.Rows.IndexOf(dr);
                        int rt_cnt = Convert.ToInt32(dr["반품"]);
                        int pk_cnt = Convert.ToInt32(dr["수량"]);

                        if (pk_cnt > 0)
                        {
                            product_dt.Rows[row_index]["반품"] = rt_cnt + 1;
                            product_dt.Rows[row_index]["수량"] = pk_cnt - 1;
                            productGridView.CurrentRow = productGridView.Rows[row_index];
                            error_check = false;
                            break;
                        }
                    }

                    // Every matching row already has 수량 0, so the scan is an extra unit beyond the
                    // order.
                    if (error_check)
                    {
                        if (Global.Screen.USE_AUTO_POPUP_CLOSE)
                        {
                            messageBoxTimeout(String.Format("이미 반품이 완료된 상품입니다. ({0})", barcode), "반품", MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                        }
                        else
                        {
                            RadMessageBox.Show(String.Format("이미 반품이 완료된 상품입니다. ({0})", barcode), "반품", MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                        }
                        this.barcodeTBox.Focus();
                        return;
                    }

                    if (Global.Recording.USE_FINISH_WHEN_CHECK_ALL)
                    {
                        // When every line has reached 0, the recording finishes by itself; Sleep
                        // holds the UI thread for one second before finishPacking stops the
                        // camera.
                        if (product_dt.Select("수량 <> 0").Length == 0)
                        {
                            System.Threading.Thread.Sleep(1000);
                            this.finishPacking();
                            return;
                        }
                    }

                    this.barcodeTBox.Focus();
                    return;
                }
            }
           
            // Free-form rows start at 수량 0 and 반품 1, so the green zero-quantity formatting applies
            // to them immediately; the barcode doubles as the name until the catalog supplies one.
            if (data_row.Length == 0)
            {
                DataRow row = product_dt.NewRow();
                row["상품코드"] = "";
                row["상품바코드"] = barcode;
                row["상품명"] = barcode;
                row["수량"] = 0;
                row["반품"] = 1;

                if (Global.Product.USE_PRODUCT_DB)
                {
                    // The catalog is matched with the same suffix rule, and its first hit supplies
                    // code, full barcode and name.
                    DataRow[] rows = product_list_dt.Select(String.Format("barcode LIKE '%{0}'", barcode));
                    if (rows.Length > 0)
                    {
                        row["상품코드"] = rows[0]["code"];
                        row["상품바코드"] = rows[0]["barcode"];
                        row["상품명"] = rows[0]["name"];
                    }
                }

                product_dt.Rows.Add(row);

                this.productGridView.BestFitColumns(BestFitColumnMode.AllCells);
                productGridView.CurrentRow = productGridView.Rows[product_dt.Rows.Count - 1];
            }
            else
            {
                // An existing free row is just incremented; when several match, the first one is
                // used.
                int row_index = product_dt.Rows.IndexOf(data_row[0]);
                int rt_cnt = Convert.ToInt32(data_row[0]["반품"]);
                product_dt.Rows[row_index]["반품"] = rt_cnt + 1;

                productGridView.CurrentRow = productGridView.Rows[row_index];
            }
            this.barcodeTBox.Focus();
        }

        private bool BarcodeAction(string barcode)
        {
            // Maps four fixed barcodes to PackAll, UnpackAll, finishPacking and cancelPacking,
            // returning true when one of them matched so the caller stops processing the scan.
            log.Debug(String.Format("BARCODE : {0}", barcode));

            bool result = true;
            switch (barcode)
            {
                case "2016090600001":
                    //모두 포장
                    PackAll();
                    break;
                case "2016090600002":
                    //모두 반품
                    UnpackAll();
                    break;
                case "2016090600005":
                    //포장 종료
                    this.finishPacking();
                    break;
                case "2016090600006":
                    //포장 취소
                    this.cancelPacking();
                    break;
                default:
                    result = false;
                    break;
            }

            return result;
        }

        /// <summary>
        /// soundResource is a manifest resource name such as "IxnoRia.Sound.unpacking_start.wav".
        /// The previous player is stopped and disposed first so sounds never overlap, and
        /// SoundPlayer.Play returns immediately while playing in the background.
        /// </summary>
        private void PlayWav(string soundResource)
        {
            log.Debug(String.Format("PlayWav : {0}", soundResource));
            Stream stream = this.assembly.GetManifestResourceStream(soundResource);

            if (this.soundPlayer != null)
            {
                this.soundPlayer.Stop();
                this.soundPlayer.Dispose();
                this.soundPlayer = null;
            }

            this.soundPlayer = new System.Media.SoundPlayer(stream);
            this.soundPlayer.Play();
        }

        /// <summary>
        /// 녹화 시작
        /// </summary>
        /// <param name="tracking_number">(String) 송장번호</param>
        private void StartRecording(string tracking_number)
        {
            // recording_count is increased when a recording starts, so it includes recordings
            // later cancelled; cancelPacking leaves it unchanged until the next PackingCount.
            if (camera_success)
            {                
                recording_count++;

                // The file is named after the tracking number, so a re-recording targets the same
                // path; an existing file is deleted first so the new recording starts from
                // nothing.
                mp4_file_name = String.Format("{0}.mp4", tracking_number);
                string temp_file = String.Format(@"{0}\{1}", Global.Recording.SAVE_PATH, mp4_file_name);

                FileInfo fi = new FileInfo(temp_file);
                if (fi.Exists)
                {
                    log.Debug("파일 있음");
                    fi.Delete();
                }

                cameraPageViewPage.Image = Properties.Resources.recording_33x20;

                radWebCam.RecordingFilePath = temp_file;
                radWebCam.StartRecording();
            }
        }

        /// <summary>
        /// Abandons the current recording: stops the camera, hides the alert, plays the cancel
        /// sound, deletes every '반품' row for the tracking number in the return box, deletes its MP4
        /// and resets the form. The camera is stopped before the file is deleted so the recorder
        /// has released it.
        /// </summary>
        private void cancelPacking()
        {
            if (!camera_success || !radWebCam.IsRecording)
            {
                returnTrackingNumberTextBox.Focus();
                return;
            }

            this.StopRecording();

            this.CloseDesktopAlert();
            if (Global.Setting.VOICE_NOTIFICATION && SPEAKER_ON)
                PlayWav("IxnoRia.Sound.unpacking_cancel.wav");

            statusText.Image = Properties.Resources.warning_20x20;
            statusText.Text = String.Format("송장번호 ({0}) 반품이 취소 되었습니다.", returnTrackingNumberTextBox.Text);

            // This query only checks that a row exists; the DELETE below then removes every
            // matching '반품' row, not just the newest.
            string sql = string.Format("SELECT * FROM packing_record WHERE customer_id='{0}' AND tracking_number = '{1}' AND type = '{2}' ORDER BY seq DESC LIMIT 1",
                    Global.Customer.ID,
                    EscapeSqlValue(returnTrackingNumberTextBox.Text),
                    "반품");

            if (Global.Database.USE_SQLITE_DB)
            {
                SQLite sqlite = new SQLite(Global.Database.SQLITE_CONNTECTION_STRING);
                DataTable dt = sqlite.QueryEx(sql);
                if (dt.Rows.Count > 0)
                {
                    sql = string.Format("DELETE FROM packing_record WHERE customer_id = '{0}' AND tracking_number = '{1}' AND type = '{2}'",
                        Global.Customer.ID,
                        EscapeSqlValue(returnTrackingNumberTextBox.Text),
                        "반품");
                    sqlite.NonQueryEx(sql);
                }
            }
            else
            {
                MySQL mysql = new MySQL(Global.Database.DATA_CONNECTION_STRING);
                DataTable dt = mysql.QueryEx(sql);
                if (dt.Rows.Count > 0)
                {
                    sql = string.Format("DELETE FROM packing_record WHERE customer_id = '{0}' AND tracking_number = '{1}' AND type = '{2}'",
                        Global.Customer.ID,
                        EscapeSqlValue(returnTrackingNumberTextBox.Text),
                        "반품");
                    mysql.NonQueryEx(sql);
                }
            }

            // The path is rebuilt from the return box text, which at this point still holds the
            // tracking number being recorded.
            string delFile = String.Format(@"{0}\{1}.mp4", Global.Recording.SAVE_PATH, returnTrackingNumberTextBox.Text);
            if (File.Exists(delFile))
                File.Delete(delFile);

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
            this.serialCheckedDropDownList.Items.Clear();

            returnTrackingNumberTextBox.Focus();
        }

        /// <summary>
        /// Safe to call when nothing is recording: only the camera stop is guarded, and the
        /// recording icon is always cleared.
        /// </summary>
        private void StopRecording()
        {
            if (camera_success && radWebCam.IsRecording)
            {
                radWebCam.StopRecording();
            }
            cameraPageViewPage.Image = null;
        }

        /// <summary>
        /// Completes the current recording. The camera is stopped first so the MP4 is finalized
        /// before its size and duration are read; then usage is refreshed, the '반품' row is updated,
        /// the file is optionally moved to the sync folder, and the form is reset for the next
        /// tracking number.
        /// </summary>
        private void finishPacking()
        {
            if (!camera_success || !radWebCam.IsRecording)
            {
                returnTrackingNumberTextBox.Focus();
                return;
            }

            StopRecording();

            CloseDesktopAlert();

            if (Global.Setting.VOICE_NOTIFICATION && SPEAKER_ON)
                PlayWav("IxnoRia.Sound.unpacking_finish.wav");
            #region 저장공간확인                        
            bool warning = false;
            bool error = false;
            // Same calculation as PackingCount but capped: 55 of 50 gives 110, which is shown as
            // 100 with the error indicator.
            int usedSizePercent = Convert.ToInt32(Convert.ToDouble(recording_count) / Global.Recording.MAX_PACKING_COUNT * 100);
            if (usedSizePercent >= 90 && usedSizePercent < 100)
            {
                warning = true;
            }
            else if (usedSizePercent >= 100)
            {
                usedSizePercent = 100;
                error = true;
            }
            string usedCountText = String.Format("{0}% 사용중 ({1}/{2})", usedSizePercent, recording_count, Global.Recording.MAX_PACKING_COUNT);

            SetUsedCountSize(warning, error, usedCountText, usedSizePercent);
            #endregion

            statusText.Image = Properties.Resources.approval_20x20;
            statusText.Text = String.Format("송장번호 ({0}) 반품이 완료 되었습니다.", returnTrackingNumberTextBox.Text);
                        
            // Both helpers read the file from SAVE_PATH, so they must run before the sync move
            // below takes it away.
            int file_size = MediaSize(mp4_file_name);
            string file_duration = MediaDuration(mp4_file_name);
            
            // seq is read but not used; the UPDATE filters by customer, tracking number and type,
            // so every matching '반품' row gets the new file data.
            string sql = string.Format("SELECT * FROM packing_record WHERE customer_id='{0}' AND tracking_number = '{1}' AND type = '{2}' ORDER BY seq DESC LIMIT 1",
                Global.Customer.ID,
                EscapeSqlValue(returnTrackingNumberTextBox.Text),
                "반품");

            if (Global.Database.USE_SQLITE_DB)
            {
                SQLite sqlite = new SQLite(Global.Database.SQLITE_CONNTECTION_STRING);
                DataTable dt = sqlite.QueryEx(sql);
                if (dt.Rows.Count > 0)
                {
                    int seq = Convert.ToInt32(dt.Rows[0]["seq"]);
                    // record_time comes from the database clock: SQLite's local time here, MySQL's
                    // NOW() in the other branch.
                    sql = string.Format("UPDATE packing_record SET file_name = '{0}',record_time = datetime('now','localtime'),file_size = {1},file_duration='{2}' WHERE customer_id = '{3}' AND tracking_number = '{4}' AND type = '{5}'",
                        new object[] { EscapeSqlValue(mp4_file_name), file_size, file_duration, Global.Customer.ID, EscapeSqlValue(returnTrackingNumberTextBox.Text), "반품" });
                    sqlite.NonQueryEx(sql);
                }
            }
            else
            {
                MySQL mysql = new MySQL(Global.Database.DATA_CONNECTION_STRING);
                DataTable dt = mysql.QueryEx(sql);
                if (dt.Rows.Count > 0)
                {
                    int seq = Convert.ToInt32(dt.Rows[0]["seq"]);
                    sql = string.Format("UPDATE packing_record SET file_name = '{0}',record_time = NOW(),file_size = {1},file_duration='{2}' WHERE customer_id = '{3}' AND tracking_number = '{4}' AND type = '{5}'",
                        new object[] { EscapeSqlValue(mp4_file_name), file_size, file_duration, Global.Customer.ID, EscapeSqlValue(returnTrackingNumberTextBox.Text), "반품" });
                    mysql.NonQueryEx(sql);
                }
            }

            if (Global.Recording.USE_VIDEO_SYNC)
            {
                string src_path = string.Format(@"{0}\{1}", Global.Recording.SAVE_PATH, mp4_file_name);
                string target_path = string.Format(@"{0}\{1}", Global.Recording.SYNC_PATH, mp4_file_name);

                // File.Move throws when the target already exists, so an older copy in the sync
                // folder is deleted first.
                if (File.Exists(target_path))
                {
                    File.Delete(target_path);
                }

                File.Move(src_path, target_path);
            }

            IS_ORDER_EXIST = false;

            returnTrackingNumberTextBox.Text = "";
            trackingNumberTBox.Text = "";

            orderNumberTBox.Text = "";
            customerTBox.Text = "";
            phone1TBox.Text = "";
            addressTBox.Text = "";
            commentTBox.Text = "";
            // The serial list below is cleared without its values being saved anywhere by this
            // method.
            product_dt.Clear();

            serialTextBox.Text = "";
            this.serialCheckedDropDownList.Items.Clear();

            returnTrackingNumberTextBox.Focus();
        }

        /// <summary>
        /// Returns at once for a local or SQLite database, whose usage elements PackingCount hid.
        /// Otherwise it marshals to the UI thread if needed and shows exactly one of three states:
        /// normal, warning from 90% up to 99%, or error at 100% and above.
        /// </summary>
        private void SetUsedCountSize(bool warning, bool error, string text, int usedSizePercent)
        {
            if (Global.Database.USE_LOCAL_DB || Global.Database.USE_SQLITE_DB)
                return;

            if (this.radStatusStrip1.InvokeRequired)
            {
                SetUsedStorageSizeCallBack callback = new SetUsedStorageSizeCallBack(SetUsedCountSize);
                this.Invoke(callback, new object[] { warning, error, text, usedSizePercent });
            }
            else
            {
                this.usedCountProgressBarElement.Value1 = usedSizePercent;
                this.usedCountProgressBarElement.Text = text;

                if (warning)
                {
                    this.warningLabelElement.Visibility = ElementVisibility.Visible;
                    this.warningLabelElement.ToolTipText = "포장 동영상 저장 공간의 90% 이상 사용중입니다.";
                }
                else
                {
                    this.warningLabelElement.Visibility = ElementVisibility.Collapsed;
                }

                if (error)
                {
                    this.errorLabelElement.Visibility = ElementVisibility.Visible;
                    this.errorLabelElement.ToolTipText = "포장 동영상 저장 공간의 100% 사용하였습니다.";
                }
                else
                {
                    this.errorLabelElement.Visibility = ElementVisibility.Collapsed;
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
        /// Marks the currently selected order line as fully scanned by moving all remaining 수량 into
        /// 반품, for example 수량 3, 반품 1 becomes 0, 4; without a found order it changes nothing.
        /// </summary>
        private void PackAll()
        {
            if (!camera_success || !radWebCam.IsRecording)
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
                int pack_cnt = Convert.ToInt32(product_dt.Rows[index]["수량"]);
                int rt_cnt = Convert.ToInt32(product_dt.Rows[index]["반품"]);
                product_dt.Rows[index]["수량"] = 0;
                product_dt.Rows[index]["반품"] = rt_cnt + pack_cnt;
            }

            barcodeTBox.Focus();
        }

        private void packAllButton_Click(object sender, EventArgs e)
        {
            PackAll();
        }

        /// <summary>
        /// Reverses the selected line by moving 반품 back into 수량, for example 0, 4 becomes 4, 0;
        /// without a found order the selected free row is deleted instead.
        /// </summary>
        private void UnpackAll()
        {
            if (!camera_success || !radWebCam.IsRecording)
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
                int rt_cnt = Convert.ToInt32(product_dt.Rows[index]["반품"]);
                int pack_cnt = Convert.ToInt32(product_dt.Rows[index]["수량"]);

                product_dt.Rows[index]["수량"] = pack_cnt + rt_cnt;
                product_dt.Rows[index]["반품"] = 0;
            }
            else
            {
                ((DataRowView)productGridView.CurrentRow.DataBoundItem).Delete();
            }
            barcodeTBox.Focus();
        }

        private void unpackAllButton_Click(object sender, EventArgs e)
        {
            UnpackAll();
        }

        /// <summary>
        /// Closing while recording asks first: Yes runs finishPacking so the recording and its row
        /// are saved, No cancels the close.
        /// </summary>
        private void PackingRecordForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (radWebCam.IsRecording)
            {
                if (RadMessageBox.Show("현재 동영상 촬영중입니다. 종료하시겠습니까?", "촬영중", MessageBoxButtons.YesNo, RadMessageIcon.Question) == DialogResult.Yes)
                {
                    finishPacking();
                }
                else
                {
                    e.Cancel = true;
                }
            }
        }

        private void helpButtonElement_Click(object sender, EventArgs e)
        {
            // Opens the help page through the shell, which uses the default browser.
            Process.Start("https://help.example/board/30");
        }

        /// <summary>
        /// Shows the persistent recording alert with the tracking number; CloseDesktopAlert hides
        /// it on finish or cancel.
        /// </summary>
        private void ShowDesktopAlert(String trackingNumber)
        {
            this.radDesktopAlert.ContentImage = Properties.Resources.recording_33x20;
            this.radDesktopAlert.ContentText = String.Format("  송장번호 : {0}", trackingNumber);
            this.radDesktopAlert.Show();
        }

        private void CloseDesktopAlert()
        {
            this.radDesktopAlert.Hide();
        }

        private void serialTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == 13)
            {
                AddSerialNumber(this.serialTextBox.Text);
            }
        }

        private void serialBtn_Click(object sender, EventArgs e)
        {
            AddSerialNumber(this.serialTextBox.Text);
        }

        /// <summary>
        /// Adds a serial to the checked list during a recording; duplicates are found with an
        /// IndexOf lookup on the serial text and rejected with a message. Focus returns to the
        /// product barcode box either way.
        /// </summary>
        private void AddSerialNumber(String serialNumber)
        {
            if (!this.radWebCam.IsRecording)
            {
                this.serialTextBox.Clear();
                this.returnTrackingNumberTextBox.Focus();
                return;
            }
            if (this.serialCheckedDropDownList.Items.IndexOf(serialNumber) >= 0)
            {
                if (Global.Screen.USE_AUTO_POPUP_CLOSE)
                {
                    messageBoxTimeout(String.Format("이미 등록된 시리얼 번호입니다. ({0})", serialNumber), "포장", MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                }
                else
                {
                    RadMessageBox.Show(String.Format("이미 등록된 시리얼 번호입니다. ({0})", serialNumber), "포장", MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                }
                
                this.serialTextBox.Clear();
                this.barcodeTBox.Focus();
                return;
            }

            RadCheckedListDataItem item = new RadCheckedListDataItem();
            item.Text = serialNumber;
            item.Checked = true;
            item.Font = new System.Drawing.Font("맑은 고딕", 10f, System.Drawing.FontStyle.Regular);
            this.serialCheckedDropDownList.Items.Add(item);

            this.serialTextBox.Clear();
            this.barcodeTBox.Focus();
        }

        /// <summary>
        /// Removes every serial in the list at once.
        /// </summary>
        private void deleteSerialButton_Click(object sender, EventArgs e)
        {
            this.serialCheckedDropDownList.Items.Clear();
        }

        /// <summary>
        /// An unchecked serial is removed 10 ms later by a one-shot timer, so the collection is not
        /// changed inside its own check-changed event.
        /// </summary>
        private void serialCheckedDropDownList_ItemCheckedChanged(object sender, RadCheckedListDataItemEventArgs e)
        {
            if (!e.Item.Checked)
            {
                System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
                timer.Interval = 10;
                timer.Tick += (s, args) =>
                {
                    this.serialCheckedDropDownList.Items.Remove(e.Item);
                    timer.Stop();
                };

                timer.Start();
            }

        }

        /// <summary>
        /// The BarcodeView handlers below repeat the button actions for a second set of controls.
        /// </summary>
        private void cancelBarcodeView_Click(object sender, EventArgs e)
        {
            cancelPacking();
        }

        private void finishBarcodeView_Click(object sender, EventArgs e)
        {
            finishPacking();
        }

        private void packAllBarcodeView_Click(object sender, EventArgs e)
        {
            PackAll();
        }

        private void unpackAllBarcodeView_Click(object sender, EventArgs e)
        {
            UnpackAll();
        }

        /// <summary>
        /// RadMessageBox.Show is modal, but a Windows Forms timer keeps ticking through its message
        /// loop, so messageboxTimer_tick can update and close the box while Show is still waiting.
        /// When Show returns, after either a click or the auto-close, the timer is stopped and
        /// disposed.
        /// </summary>
        private void messageBoxTimeout(String message, String title, MessageBoxButtons messageBoxButtons, RadMessageIcon radMessageIcon)
        {
            this.messagebox_timer = new Timer();
            this.messagebox_count = 0;
            this.messagebox_timer.Interval = messagebox_internal;
            this.messagebox_timer.Tick += new EventHandler(messageboxTimer_tick);
            this.messagebox_timer.Start();

            RadMessageBox.Show(message, title, messageBoxButtons, radMessageIcon);
            log.Debug("messageBoxTimeout-End");
            this.messagebox_timer.Stop();
            this.messagebox_timer.Dispose();
        }

        private void messageboxTimer_tick(object sender, EventArgs e)
        {
            if (this.messagebox_count == 0)
            {
                // The caption is captured on the first tick, so the countdown suffix is always
                // appended to the original text; this relies on the box containing a RadButton
                // named "radButton1".
                this.messagebox_button_text = (RadMessageBox.Instance.Controls["radButton1"] as RadButton).Text;
            }
            this.messagebox_count++;
            (RadMessageBox.Instance.Controls["radButton1"] as RadButton).Text = String.Format("{0} ({1})", this.messagebox_button_text, (Global.Screen.AUTO_POPUP_CLOSE_TIME - this.messagebox_count));

            if (this.messagebox_count >= Global.Screen.AUTO_POPUP_CLOSE_TIME)
            {
                this.messagebox_timer.Stop();
                RadMessageBox.Instance.Close();
            }
        }

        /// <summary>
        /// File size in KiB, rounded up: 1025 bytes gives 2, and a missing file gives 0.
        /// </summary>
        private int MediaSize(string file)
        {
            int result = 0;
            string file_path = String.Format(@"{0}\{1}", Global.Recording.SAVE_PATH, file);
            if (File.Exists(file_path))
            {
                result = Convert.ToInt32(Math.Ceiling((new FileInfo(file_path).Length / 1024.0)));
            }
            return result;
        }

        /// <summary>
        /// Reads the Windows Shell System.Media.Duration property, which counts 100-nanosecond
        /// units. Multiplying by 0.0001 gives milliseconds and dividing by 1000 gives seconds:
        /// 754,000,000 units give 75,400 ms, 75 s, "00:01:15". With no value, ToString gives "",
        /// TryParse leaves 0 and the result is "00:00:00"; hours wrap at 24.
        /// </summary>
        private string MediaDuration(string file)
        {
            string result = "00:00:00";

            string file_path = String.Format(@"{0}\{1}", Global.Recording.SAVE_PATH, file);
            if (File.Exists(file_path))
            {
                double millisecond;
                double.TryParse(ShellFile.FromFilePath(file_path).Properties.System.Media.Duration.Value.ToString(), out millisecond);
                long total_seconds = Convert.ToInt32(Math.Truncate(millisecond * 0.0001 / 1000));
                long seconds = total_seconds % 60;
                long minutes = (total_seconds / 60) % 60;
                long hours = (total_seconds / 60 / 60) % 24;

                result = string.Format("{0:D2}:{1:D2}:{2:D2}", hours, minutes, seconds);
            }
            return result;
        }

        /// <summary>
        /// Releases the component container before the base form disposes itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// These delegates let InputBarcode, InputTrackingNumber and SetUsedCountSize re-invoke
        /// themselves on the UI thread through Control.Invoke.
        /// </summary>
        private delegate void InputBarcodeCallBack(String barcode);
        private delegate void InputTrackingNumberCallBack(String barcode);
        private delegate void SetUsedStorageSizeCallBack(bool warning, bool error, string text, int usedSizePercent);
    }
}
