/*
 * Records a video of each product return and tracks the returned items against an order. A scanned
 * return tracking number creates or resets a "반품" row in packing_record and starts capturing an
 * .avi named after it; product barcodes scanned during the capture move units from "수량" to "반품" in
 * product_dt, which UnpackDisplayProductOnScreen copies, with any serial numbers, to the video
 * overlay. finishPacking or cancelPacking then stops the capture, updates or deletes the record
 * and clears the form, and on finish passes the tracking number to the Compressor. The order
 * behind the scans comes from searchOrder, through the WMS plugin or the sales_record table, and
 * previewCapture.isRecording decides whether scans, serial entries, bulk buttons, finish and
 * cancel take effect. Most queries switch between SQLite and MySQL on
 * GlobalValue.Database.USE_SQLITE_DB.
 */
using IxnoRia.Camera;
using IxnoRia.Common;
using IxnoRia.GlobalValues;
using IxnoRia.Properties;
using IxnoRia.TelbeMex;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Media;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.Localization;
using Telerik.WinControls.UI;
using Telerik.WinControls.UI.Localization;

namespace IxnoRia.Unpacking
{

    public partial class UnpackingRecordForm : RadForm
    {
        /// <summary>
        /// Static, so it is shared by every instance; the constructor casts its underlying logger
        /// to the log4net hierarchy type so GlobalValue.Logging.LOG_LEVEL can be applied at run
        /// time.
        /// </summary>
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Handles finished recordings: finishPacking passes it the tracking number, its start and
        /// finish events toggle the compressor status elements, and while IsThreading is true
        /// FormClosing refuses to close the form.
        /// </summary>
        private Compressor compressor;
        /// <summary>
        /// Owns the camera preview in viewPanel, the capture to file and the product overlay; its
        /// isRecording flag is the state that decides whether scans start a recording, count
        /// products or are ignored.
        /// </summary>
        private PreviewCapture previewCapture;
        /// <summary>
        /// Grid-bound table of the current return: "수량" holds units still expected and "반품" units
        /// already scanned, so each accepted scan in an order moves one unit from the first to the
        /// second. The schema is built in InitializeGridView; rows come from searchOrder or from
        /// scans.
        /// </summary>
        private DataTable product_dt;
        /// <summary>
        /// Customer's product catalogue, filled by LoadPorductList only when USE_PRODUCT_DB is set;
        /// every read of it in this form sits behind the same flag, since otherwise it is never
        /// loaded.
        /// </summary>
        private DataTable product_list_dt;

        /// <summary>
        /// Set in the Load handler when the configured video device is present; Shown closes the
        /// form when it is false, and StartRecording, StopRecording, finishPacking, cancelPacking
        /// and the bulk buttons require it.
        /// </summary>
        private bool camera_success = false;
        /// <summary>
        /// True once searchOrder has loaded order lines; packProduct then rejects barcodes that are
        /// not in the order instead of appending them. finishPacking and cancelPacking reset it to
        /// false.
        /// </summary>
        private bool IS_ORDER_EXIST = false;
        /// <summary>
        /// Number of packing_record rows for this customer in the current server month, loaded by
        /// PackingCount and incremented by StartRecording; when neither SQLite nor the local DB is
        /// used it is compared with MAX_PACKING_COUNT to block new recordings.
        /// </summary>
        private int recording_count = 0;

        /// <summary>
        /// Both names are derived from the tracking number in StartRecording; the capture writes
        /// the .avi, and finishPacking stores the .mp4 name in packing_record.
        /// </summary>
        private string avi_file_name = "";
        private string mp4_file_name = "";

        /// <summary>
        /// At most one player is kept: PlayWav stops and disposes the previous one before starting
        /// the next sound, so cues do not overlap.
        /// </summary>
        private SoundPlayer soundPlayer;
        /// <summary>
        /// Set to the executing assembly at the end of InitializeCustomComponent; PlayWav reads
        /// embedded .wav resources from it, so no sound can be played before that step.
        /// </summary>
        private Assembly assembly;
        /// <summary>
        /// Combined with GlobalValue.Setting.VOICE_NOTIFICATION to decide whether the start, finish
        /// and cancel sounds play.
        /// </summary>
        private bool SPEAKER_ON = true;

        //Dynamic Loading wms plugin dll
        private string wms_dll_file = "";
        /// <summary>
        /// Filled by InitializeWMS from the plugin DLL; searchOrder calls the plugin's Customer and
        /// Orders methods by reflection through wms_type on wms_object, so these must be set before
        /// any WMS lookup.
        /// </summary>
        private Assembly wms_assembly;
        private Type wms_type;
        private object wms_object;

        /// <summary>
        /// Designer container released in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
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
        private System.Windows.Forms.Panel viewPanel;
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
        /// Shows the monthly recording usage as a percentage; hidden in PackingCount for the local
        /// and SQLite databases, where SetUsedCountSize also returns early.
        /// </summary>
        private Telerik.WinControls.UI.RadProgressBarElement usedCountProgressBarElement;
        private Telerik.WinControls.UI.CommandBarSeparator orderSyncSeparator;
        private Telerik.WinControls.UI.CommandBarSeparator commandBarSeparator3;
        private Telerik.WinControls.UI.Barcode.RadBarcodeView cancelBarcodeView;
        private Telerik.WinControls.UI.Barcode.RadBarcodeView finishBarcodeView;
        private Telerik.WinControls.UI.Barcode.RadBarcodeView unpackAllBarcodeView;
        private Telerik.WinControls.UI.Barcode.RadBarcodeView packAllBarcodeView;
        private Telerik.WinControls.UI.RadButton unpackAllButton;
        private Telerik.WinControls.UI.RadButton packAllButton;
        private Telerik.WinControls.UI.RadButton finishButton;
        private Telerik.WinControls.UI.RadButton cancelButton;
        private Telerik.WinControls.UI.RadButtonElement helpButtonElement;
        /// <summary>
        /// Pop-up shown during a recording; AutoClose is turned off in InitializeCustomComponent,
        /// so the code hides it through CloseDesktopAlert on finish or cancel.
        /// </summary>
        private Telerik.WinControls.UI.RadDesktopAlert radDesktopAlert;
        private Telerik.WinControls.UI.RadLabelElement orderDataLabelElement;
        private Telerik.WinControls.UI.RadLabelElement productDataLabelElement;
        private Telerik.WinControls.UI.RadLabelElement productNameLabelElement;
        private Telerik.WinControls.UI.RadTextBox returnTrackingNumberTextBox;
        private Telerik.WinControls.UI.RadLabel radLabel8;
        private Telerik.WinControls.UI.RadButton returnTrackingBtn;
        private Telerik.WinControls.UI.RadButton deleteSerialButton;
        /// <summary>
        /// Serial numbers scanned during the current recording; unchecking an item removes it, and
        /// every item is added to the overlay as an extra row.
        /// </summary>
        private Telerik.WinControls.UI.RadCheckedDropDownList serialCheckedDropDownList;
        private Telerik.WinControls.UI.RadButton serialBtn;
        private Telerik.WinControls.UI.RadTextBox serialTextBox;
        private Telerik.WinControls.UI.RadLabel radLabel9;
        private Telerik.WinControls.UI.CommandBarSeparator productSyncSeparator;
        private Telerik.WinControls.UI.CommandBarSeparator nameChangeSeparator;
        private Telerik.WinControls.UI.CommandBarSeparator videoSyncSeparator;


        /// <summary>
        /// Builds the form in a fixed order: designer controls first, since every later step
        /// touches them, then styling and the sound assembly, the grid bound to product_dt, the
        /// compressor and camera filters, and finally the usage count. PackingCount runs its
        /// database queries synchronously here, so construction waits on the database.
        /// </summary>
        public UnpackingRecordForm()
        {
            // The static logger is cast to the log4net hierarchy Logger so its Level can be set
            // from configuration; the level applies to the logger shared by all instances of this
            // form.
            log4net.Repository.Hierarchy.Logger logger = (log4net.Repository.Hierarchy.Logger)log.Logger;
            logger.Level = GlobalValue.Logging.LOG_LEVEL;


            InitializeComponent();
            InitializeCustomComponent();

            InitializeGridView();

            InitializeCompressor();
            InitializeCamera();

            // Needs the status-strip elements created above, because it hides or fills the usage
            // bar.
            PackingCount();
        }

        private void InitializeCustomComponent()
        {
            // A single solid colour replaces the title bar's gradient fill; NumberOfColors = 1
            // keeps it from blending a second colour.
            this.FormElement.TitleBar.FillPrimitive.GradientStyle = GradientStyles.Solid;
            this.FormElement.TitleBar.FillPrimitive.BackColor = FormSetting.ChildFormColor;
            this.FormElement.TitleBar.FillPrimitive.NumberOfColors = 1;
            this.FormElement.Border.ForeColor = FormSetting.ChildFormBorderColor;

            // Caps splitPanel2 at 220 pixels wide and splitPanel6 at 317 pixels high.
            this.splitPanel2.SizeInfo.MaximumSize = new System.Drawing.Size(220, 0);
            this.splitPanel6.SizeInfo.MaximumSize = new System.Drawing.Size(0, 317);

            // Fixed splitters stop the user from dragging the layout; the 4-pixel width set below
            // then serves as a gap between panels.
            this.radSplitContainer1.Splitters[0].Fixed = true;
            this.radSplitContainer2.Splitters[0].Fixed = true;
            this.radSplitContainer3.Splitters[0].Fixed = true;

            this.radSplitContainer1.SplitterWidth = 4;
            this.radSplitContainer2.SplitterWidth = 4;
            this.radSplitContainer3.SplitterWidth = 4;

            (cameraPageView.ViewElement as RadPageViewStripElement).StripButtons = StripViewButtons.All;
            (customerPageView.ViewElement as RadPageViewStripElement).StripButtons = StripViewButtons.All;
            (productPageView.ViewElement as RadPageViewStripElement).StripButtons = StripViewButtons.All;
            (barcodePageView.ViewElement as RadPageViewStripElement).StripButtons = StripViewButtons.All;

            // With AutoClose off and the options and pin buttons removed, the recording alert
            // stays visible until CloseDesktopAlert hides it.
            radDesktopAlert.AutoClose = false;
            radDesktopAlert.ShowOptionsButton = false;
            radDesktopAlert.ShowPinButton = false;
            radDesktopAlert.Popup.AlertElement.CaptionElement.CaptionGrip.Font = new System.Drawing.Font("맑은 고딕", 10F, System.Drawing.FontStyle.Bold);
            radDesktopAlert.Popup.AlertElement.ContentElement.Font = new System.Drawing.Font("맑은 고딕", 11F, System.Drawing.FontStyle.Bold);
            radDesktopAlert.Popup.AlertElement.BackColor = FormSetting.ParentFormColor;
            radDesktopAlert.Popup.AlertElement.BorderColor = FormSetting.ParentFormBorderColor;

            // && binds tighter than ||, so this reads (WMS used and enabled) or order DB on. When
            // neither source exists the tracking-number lookup controls are disabled, since
            // searchOrder would then only blank the customer fields.
            if (GlobalValue.WMS.USE && GlobalValue.WMS.ENABLE || GlobalValue.Recording.USE_ORDER_DB)
            {
                orderSyncSeparator.Visibility = Telerik.WinControls.ElementVisibility.Visible;
                orderDataLabelElement.Visibility = Telerik.WinControls.ElementVisibility.Visible;
            }
            else
            {
                trackingNumberTBox.Enabled = false;
                trackingNumberBtn.Enabled = false;
            }

            // The product-sync indicator needs USE_PRODUCT_DB alone, the name-replacement
            // indicator below needs both USE_PRODUCT_DB and REPLACE_NAME_WITH_DB.
            if (GlobalValue.Product.USE_PRODUCT_DB)
            {
                productSyncSeparator.Visibility = Telerik.WinControls.ElementVisibility.Visible;
                productDataLabelElement.Visibility = Telerik.WinControls.ElementVisibility.Visible;
            }

            if (GlobalValue.Product.USE_PRODUCT_DB && GlobalValue.Product.REPLACE_NAME_WITH_DB)
            {
                nameChangeSeparator.Visibility = Telerik.WinControls.ElementVisibility.Visible;
                productNameLabelElement.Visibility = Telerik.WinControls.ElementVisibility.Visible;
            }

            if (GlobalValue.Recording.USE_VIDEO_SYNC)
            {
                videoSyncSeparator.Visibility = Telerik.WinControls.ElementVisibility.Visible; ;
                videoSyncLabelElement.Visibility = Telerik.WinControls.ElementVisibility.Visible;
            }

            assembly = Assembly.GetExecutingAssembly();
        }

        private void InitializeCompressor()
        {
            compressor = new Compressor();
            compressor.startCompressorEvent += new Compressor.StartCompressorEvent(startComressorEvent);
            compressor.finishCompressorEvent += new Compressor.FinishCompressorEvent(finishComressorEvent);
        }

        /// <summary>
        /// Shows the compressor separator and label while processing runs; finishComressorEvent
        /// collapses them again.
        /// </summary>
        private void startComressorEvent()
        {
            compressorSeparator.Visibility = Telerik.WinControls.ElementVisibility.Visible;
            compressorLabelElement.Visibility = Telerik.WinControls.ElementVisibility.Visible;
        }

        private void finishComressorEvent()
        {

            compressorSeparator.Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
            compressorLabelElement.Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
        }


        private void InitializeCamera()
        {
            // Device, codec and audio filters are set from configuration before the Load handler
            // starts the preview; the video name set here is also the one Load looks for in
            // getVideoDevices.
            previewCapture = new PreviewCapture();
            previewCapture.setVideoDeviceFilter(GlobalValue.Recording.VIDEO);
            previewCapture.setVideoCodecFilter(GlobalValue.Recording.CODEC);
            previewCapture.setAudioDeviceFilter(GlobalValue.Recording.AUDIO);
        }

        private void InitializeGridView()
        {
            // Schema of product_dt: text columns for code, barcode and display name, and two
            // integer counters. Because the table is the grid's DataSource, rows added to or
            // cleared from it show up in productGridView without further calls.
            product_dt = new DataTable();
            product_dt.Columns.Add("상품코드", typeof(string));
            product_dt.Columns.Add("상품바코드", typeof(string));
            product_dt.Columns.Add("상품명", typeof(string));
            product_dt.Columns.Add("수량", typeof(int));
            product_dt.Columns.Add("반품", typeof(int));
            productGridView.DataSource = product_dt;

            // Centers every column first, then the name column is switched to left alignment.
            for(int i = 0; i < productGridView.ColumnCount;i++)
            {
                productGridView.Columns[i].TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            }
            productGridView.Columns["상품명"].TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            // The code column is hidden but kept in the table, because searchOrder and the
            // catalogue lookup in packProduct fill it.
            productGridView.Columns["상품코드"].IsVisible = false;
            productGridView.Columns["상품코드"].MinWidth = 60;

            // Barcode and the two counters get fixed widths while the name column has no maximum,
            // so BestFitColumns below gives extra width to the name.
            productGridView.Columns["상품바코드"].MinWidth = 130;
            productGridView.Columns["상품바코드"].MaxWidth = 130;
            productGridView.Columns["상품명"].MinWidth = 100;

            productGridView.Columns["수량"].MinWidth = 50;
            productGridView.Columns["수량"].MaxWidth = 50;
            productGridView.Columns["반품"].MinWidth = 50;
            productGridView.Columns["반품"].MaxWidth = 50;

            this.productGridView.TableElement.TableHeaderHeight = 35;
            this.productGridView.TableElement.RowHeight = 35;

            //localization 한글화
            productGridView.BestFitColumns(BestFitColumnMode.AllCells);
            // CurrentProvider is static, so this sets the localization for every RadGridView in
            // the application, not only this grid.
            LocalizationProvider<Telerik.WinControls.UI.Localization.RadGridLocalizationProvider>.CurrentProvider = new IxnoRia.Common.GridViewLocalization();

            // Rule on "수량" with ApplyToRow true: when a row's remaining count equals 0 the whole
            // row turns PaleGreen, so fully returned items stand out. Rows appended for unlisted
            // barcodes start with 수량 0 and are green at once.
            ConditionalFormattingObject obj1 = new ConditionalFormattingObject("Pakced", Telerik.WinControls.UI.ConditionTypes.Equal, "0", "", true);
            obj1.RowBackColor = System.Drawing.Color.PaleGreen;
            productGridView.Columns["수량"].ConditionalFormattingObjectList.Add(obj1);
        }

        /// <summary>
        /// Accepts a tracking number as a file name only if it is non-empty, contains none of the
        /// characters Path.GetInvalidFileNameChars lists, path separators included, and is not "."
        /// or "..". For example "123456" passes while "12/34" fails, so the value cannot add a
        /// directory step when joined into SAVE_PATH\{name}.avi.
        /// </summary>
        private static bool IsPlainFileName(string name)
        {
            return !string.IsNullOrEmpty(name) && name.IndexOfAny(Path.GetInvalidFileNameChars()) < 0 && name != "." && name != "..";
        }

        /// <summary>
        /// Prepares a value for embedding between single quotes in the hand-built SQL below: single
        /// quotes are doubled for both engines, and for MySQL backslashes are doubled first because
        /// MySQL string literals treat the backslash as an escape. Example: it's becomes it''s; a\b
        /// becomes a\\b for MySQL but stays a\b for SQLite. A null value becomes an empty string
        /// through Convert.ToString.
        /// </summary>
        private static string SqlText(object value)
        {
            string text = Convert.ToString(value);
            if (!GlobalValue.Database.USE_SQLITE_DB)
            {
                text = text.Replace("\\", "\\\\");
            }
            return text.Replace("'", "''");
        }

        /// <summary>
        /// Computes this month's recording usage for the status bar. Server time comes from a NOW()
        /// query, a first-to-last-day window is built from it, and packing_record rows for the
        /// customer inside that window are counted into recording_count. The count as a percentage
        /// of MAX_PACKING_COUNT then picks the warning or error state.
        /// </summary>
        private void PackingCount()
        {
            // Local and SQLite setups skip the recording limit checks, so the usage bar and its
            // separator are hidden; the count below still runs and sets recording_count.
            if (GlobalValue.Database.USE_LOCAL_DB || GlobalValue.Database.USE_SQLITE_DB)
            {
                noticeSeparator.Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
                videoLabelElement.Visibility = ElementVisibility.Collapsed;
                usedCountProgressBarElement.Visibility = ElementVisibility.Collapsed;
            }

            // This connection uses the parameterless MySQL constructor and sits outside the
            // SQLite/MySQL branch below, so the month is taken from that server's clock in both
            // modes.
            MySQL nMySQL = new MySQL();

            log.Debug(string.Format("최대 촬영 가능 수 : {0}", GlobalValue.Recording.MAX_PACKING_COUNT));

            // Reading Rows[0]["NOW()"] relies on the result column being named after the
            // expression; the query blocks the UI thread until the server answers.
            string qry = "SELECT NOW()";


            //쿼리를 처리할 때까지 블록
            DateTime serverTime = Convert.ToDateTime(nMySQL.Query(qry).Rows[0]["NOW()"]);

            log.Debug(string.Format("현재 시간 : {0}", serverTime.ToString("yyyy-MM-dd HH:mm:ss")));
            // The window runs from day 1 00:00:00 to the last day of the month at 23:59:59. Month
            // and day are not zero-padded, so month 3 appears as "-3-".
            string start = string.Format("{0}-{1}-01 00:00:00", serverTime.Year, serverTime.Month);
            string end = string.Format("{0}-{1}-{2} 23:59:59", serverTime.Year, serverTime.Month, DateTime.DaysInMonth(serverTime.Year, serverTime.Month));

            // No type filter is applied, so returns and every other recording type for the
            // customer share one monthly total.
            qry = string.Format("SELECT COUNT(seq) FROM packing_record WHERE customer_id = '{0}'", SqlText(GlobalValue.Customer.ID));

            if (GlobalValue.Database.USE_SQLITE_DB)
            {
                // SQLite wraps the window bounds in datetime(), MySQL below in date_format, before
                // the BETWEEN comparison.
                qry += string.Format(" AND record_time between datetime('{0}') and datetime('{1}')", start, end);

                SQLite sqlite = new SQLite(GlobalValue.Database.SQLITE_CONNTECTION_STRING);

                // The count column is read by its expression name "COUNT(seq)".
                recording_count = Convert.ToInt32(sqlite.QueryEx(qry).Rows[0]["COUNT(seq)"]);
            }
            else
            {
                qry += string.Format(" AND record_time between date_format('{0}','%Y-%m-%d %H:%i:%s') and date_format('{1}','%Y-%m-%d  %H:%i:%s')", start, end);

                MySQL mysql = new MySQL(GlobalValue.Database.DATA_CONNECTION_STRING);

                recording_count = Convert.ToInt32(mysql.QueryEx(qry).Rows[0]["COUNT(seq)"]);
            }


            log.Debug(string.Format("촬영 수 : {0}", recording_count));

            bool warning = false;
            bool error = false;
            // Percentage of the monthly quota, rounded by Convert.ToInt32 to the nearest integer
            // with halves going to the even value: 45 of 50 gives 90, and 179 of 200 gives 89.5,
            // which rounds to 90. Unlike finishPacking, the value is not clamped here, so 55 of 50
            // shows 110.
            int usedSizePercent = Convert.ToInt32(((double)recording_count / (double)GlobalValue.Recording.MAX_PACKING_COUNT) * 100);

            log.Debug(string.Format("촬영 % : {0}", usedSizePercent));

            // 90 to 99 percent sets the warning state and 100 or more the error state; below 90
            // neither label is shown.
            if (usedSizePercent >= 90 && usedSizePercent < 100)
            {
                warning = true;
            }
            else if (usedSizePercent >= 100)
            {
                error = true;
            }

            // Label text combines the percentage with count and quota, for example 90 with
            // (45/50), and the raw percentage becomes the bar value.
            string text = string.Format("{0}% 사용중 ({1}/{2})", usedSizePercent, recording_count, GlobalValue.Recording.MAX_PACKING_COUNT);
            SetUsedCountSize(warning, error, text, usedSizePercent);
        }

        /// <summary>
        /// Loads the customer's whole product_list into product_list_dt; searchOrder looks rows up
        /// by its code column and packProduct by a suffix match on its barcode column, both reading
        /// name as well. The Load handler calls it when USE_PRODUCT_DB is set.
        /// </summary>
        private void LoadPorductList()
        {
            string qry = string.Format("SELECT * FROM product_list WHERE customer_id = '{0}'", SqlText(GlobalValue.Customer.ID));

            if (GlobalValue.Database.USE_SQLITE_DB)
            {
                SQLite sqlite = new SQLite(GlobalValue.Database.SQLITE_CONNTECTION_STRING);
                product_list_dt = sqlite.QueryEx(qry);
            }
            else
            {
                MySQL mysql = new MySQL(GlobalValue.Database.DATA_CONNECTION_STRING);
                product_list_dt = mysql.QueryEx(qry);
            }
        }

        /// <summary>
        /// Loads the WMS plugin named by GlobalValue.WMS.CODE and creates its entry object. With
        /// CODE set to ABC, the file is StartupPath\ABC.dll, the type is ABC.WMS taken from the
        /// assembly's first module, and an instance is made from it. Each step logs and returns
        /// false when its result is missing, and the Shown handler closes the form on false.
        /// </summary>
        private bool InitializeWMS()
        {
            bool success = false;
            wms_dll_file = string.Format("{0}\\{1}.dll", Application.StartupPath, GlobalValue.WMS.CODE);
            if (!File.Exists(wms_dll_file))
            {
                log.Error("WMS 연동 DLL 파일이 존재하지 않습니다.");
                return success;
            }

            wms_assembly = Assembly.LoadFile(wms_dll_file);
            if (wms_assembly == null)
            {
                log.Error("WMS 연동 DLL 파일 로드 중 오류가 발생하였습니다.");
                return success;
            }

            Module[] modules = wms_assembly.GetModules();
            if (modules.Length == 0)
            {
                log.Error("WMS 연동 DLL 파일내 Module이 0 개 입니다.");
                return success;
            }

            // Type lookup is limited to modules[0], so the WMS class has to live in the plugin's
            // first module.
            wms_type = modules[0].GetType(string.Format("{0}.WMS", GlobalValue.WMS.CODE));

            if (wms_type == null)
            {
                log.Error("WMS 연동 DLL 파일내 Type 이 Null 입니다.");
                return success;
            }

            // Activator.CreateInstance with only a type needs a public parameterless constructor
            // on the WMS class.
            wms_object = Activator.CreateInstance(wms_type);

            if (wms_object == null)
            {
                log.Error("WMS 연동 DLL 파일의 Instance 생성 중 오류가 발생하였습니다.");
                return success;
            }

            success = true;

            return success;
        }

        //==============================================================
        //EVENT
        //==============================================================

        private void PackingRecordForm_Load(object sender, EventArgs e)
        {
            // The preview starts only if the configured video device name appears in
            // getVideoDevices; otherwise camera_success stays false and Shown reports the error
            // and closes the form.
            log.Debug("LOAD EVNET");
            //카메라

            if (previewCapture.getVideoDevices().IndexOf(GlobalValue.Recording.VIDEO) >= 0)
            {
                camera_success = true;
                previewCapture.startPreview(viewPanel);
            }

            // searchOrder and packProduct read the catalogue whenever USE_PRODUCT_DB is set, so it
            // is loaded here, before any scan can arrive.
            if (GlobalValue.Product.USE_PRODUCT_DB)
            {
                LoadPorductList();
            }
        }

        private void PackingRecordForm_Shown(object sender, EventArgs e)
        {

            // Checks run in Shown rather than Load so the message boxes appear over a visible
            // form; the camera check comes first and returns before the WMS plugin is loaded.
            if (!camera_success)
            {
                RadMessageBox.Show(string.Format("설정된 카메라가 연결되어 있지 않습니다.\n({0})", GlobalValue.Recording.VIDEO), "카메라 오류", MessageBoxButtons.OK, RadMessageIcon.Error);
                this.Close();
                return;
            }

            if (GlobalValue.WMS.USE && GlobalValue.WMS.ENABLE)
            {
                if (!InitializeWMS())
                {
                    RadMessageBox.Show("WMS 시스템과의 연동에 문제가 있습니다. 고객센터로 문의 바랍니다.", "", MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                    this.Close();
                    return;
                }
            }

            // An unreachable sync folder only warns: the label and message are shown, but the form
            // stays open and recording still works.
            if(GlobalValue.Recording.USE_VIDEO_SYNC)
            {
                if (!Directory.Exists(GlobalValue.Recording.SYNC_PATH))
                {
                    warningLabelElement.Visibility = Telerik.WinControls.ElementVisibility.Visible;
                    warningLabelElement.ToolTipText = "동영상 싱크 설정이 되어 있으나 싱크 폴더에 접속할 수 없습니다.";
                    RadMessageBox.Show("동영상 싱크 설정이 되어 있으나 싱크 폴더에 접속할 수 없습니다.\n환경설정 메뉴에서 싱크 폴더를 확인하시기 바랍니다.", "", MessageBoxButtons.OK, RadMessageIcon.Exclamation);

                }
            }
            //포장기록 입력 text 정리
            returnTrackingNumberTextBox.Focus();
        }

        /// <summary>
        /// Tracks the docked state toggled by OnSizeChanged.
        /// </summary>
        private bool FORM_MAXIMIZED = false;
        /// <summary>
        /// Intercepts maximizing: the window is set back to Normal and instead toggles between
        /// filling its container with a fixed border and a free, sizable window. Pressing maximize
        /// twice therefore docks and then undocks the form.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            if (WindowState == FormWindowState.Maximized)
            {
                WindowState = FormWindowState.Normal;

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

        private void viewPanel_SizeChanged(object sender, EventArgs e)
        {
            // Keeps the video window's size matched to the panel after layout changes.
            previewCapture.UpdateVideo(viewPanel);
        }

        private void productGridView_ViewCellFormatting(object sender, CellFormattingEventArgs e)
        {
            // Paints grid header cells light gray.
            if (e.CellElement is GridHeaderCellElement)
            {
                e.CellElement.BackColor = System.Drawing.Color.LightGray;
            }
        }

        private void productGridView_CellFormatting(object sender, CellFormattingEventArgs e)
        {
            // Clearing IsCurrent during formatting keeps every cell from being drawn as the
            // current one, while the row chosen by scans is still set through CurrentRow.
            if (e.CellElement.IsCurrent)
            {
                e.CellElement.IsCurrent = false;
            }
        }

        public bool IsRecording()
        {
            // Exposes the capture state to callers outside the form.
            return previewCapture.isRecording;
        }

        public bool IsCompressing()
        {
            // True while the compressor's worker is processing files.
            return compressor.IsThreading;
        }

        //기록 조회
        private void trackingNumberBtn_Click(object sender, EventArgs e)
        {
            // Clicking the lookup button and pressing Enter in the box both run searchOrder with
            // the typed tracking number.
            searchOrder(trackingNumberTBox.Text);
        }

        private void trackingNumberTBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)Keys.Enter)
            {
                searchOrder(trackingNumberTBox.Text);
            }
        }

        /// <summary>
        /// Target for Newtonsoft deserialization of the JSON string returned by the plugin's
        /// Customer method; JSON keys map onto these properties by name. searchOrder displays
        /// OrderNumber, Name, Phone, Address and Memo and passes OrderNumber to Orders.
        /// </summary>
        public class Customer
        {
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

            public Customer()
            {

            }
        }

        /// <summary>
        /// Loads an order by tracking number into the customer fields and product_dt. With the WMS
        /// plugin enabled, Customer returns a JSON customer and Orders a JSON data set whose Table1
        /// lists Code, Barcode, Name and Quantity; with the order database, sales_record rows are
        /// read instead. Each line becomes a row with "수량" set to the ordered quantity and "반품" 0.
        /// Lookups are refused during a recording, since the grid then tracks the active return.
        /// </summary>
        private void searchOrder(string tracking_number)
        {
            if (previewCapture.isRecording)
            {
                RadMessageBox.Show("이미 포장 동영상이 촬영중입니다.", "", MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                barcodeTBox.Focus();
                return;
            }

            log.Debug(string.Format("Tracking Number : {0}", tracking_number));
            string qry = "";

            // Same precedence as elsewhere: the plugin is used only when WMS is both used and
            // enabled, which is also when Shown ran InitializeWMS and filled wms_type and
            // wms_object.
            if (GlobalValue.WMS.USE && GlobalValue.WMS.ENABLE)
            {
                product_dt.Rows.Clear();
                // The plugin method is found by name and invoked with the tracking number; its
                // return value is turned into a string, and an empty string means no customer for
                // that number.
                object Api = wms_type.GetMethod("Customer").Invoke(wms_object, new object[] { tracking_number });

                if (Api.ToString() != "")
                {
                    Customer customer = Newtonsoft.Json.JsonConvert.DeserializeObject<Customer>(Api.ToString());
                    orderNumberTBox.Text = customer.OrderNumber;
                    customerTBox.Text = customer.Name;
                    phone1TBox.Text = customer.Phone;
                    addressTBox.Text = customer.Address;
                    commentTBox.Text = customer.Memo;

                    // Order lines are fetched with the OrderNumber from the customer JSON, not
                    // with the tracking number.
                    Api = wms_type.GetMethod("Orders").Invoke(wms_object, new object[] { customer.OrderNumber });

                    // Newtonsoft maps each property of the top-level JSON object to a DataTable of
                    // the same name, so the plugin's answer must contain a "Table1" array.
                    DataSet ds = Newtonsoft.Json.JsonConvert.DeserializeObject<DataSet>(Api.ToString());

                    DataTable orders_dt = ds.Tables["Table1"];
                    if (orders_dt.Rows.Count > 0)
                    {
                        IS_ORDER_EXIST = true;
                    }
                    foreach (DataRow row in orders_dt.Rows)
                    {
                        DataRow drow = product_dt.NewRow();
                        drow["상품코드"] = row["Code"].ToString();
                        drow["상품바코드"] = row["Barcode"].ToString();
                        drow["상품명"] = row["Name"].ToString();
                        // Quantity is parsed as Int16 and stored in the integer column; a
                        // non-numeric value makes Convert.ToInt16 throw here.
                        drow["수량"] = Convert.ToInt16(row["Quantity"]);
                        drow["반품"] = 0;

                        //상품조회로컬 DB사용
                        if (GlobalValue.Product.USE_PRODUCT_DB)
                        {
                            // With the catalogue on, a row with a matching code gets the catalogue
                            // name, and a blank order barcode is filled from the catalogue so
                            // scans can match it. Example: code P1 with barcode "" and a catalogue
                            // row P1/8801/Soap becomes barcode 8801 with name Soap.
                            DataRow[] searchProduct = product_list_dt.Select(string.Format("code = '{0}'", row["Code"].ToString()));
                            if (searchProduct.Length > 0)
                            {
                                if (row["Barcode"].ToString() == "")
                                {
                                    drow["상품바코드"] = searchProduct[0]["barcode"];
                                }
                                drow["상품명"] = searchProduct[0]["name"];
                            }
                        }

                        product_dt.Rows.Add(drow);
                    }
                }
                else
                {

                    RadMessageBox.Show(string.Format("해당 주문이 존재하지 않습니다. (송장번호 : {0})", tracking_number), "오류", MessageBoxButtons.OK, RadMessageIcon.Error);
                    trackingNumberTBox.Text = "";
                    returnTrackingNumberTextBox.Focus();
                    return;
                }
            }
            else
            {
                if (GlobalValue.Recording.USE_ORDER_DB)
                {
                    // Columns are aliased to the names read below, so the aliases and the row
                    // lookups must be changed together.
                    qry = "SELECT order_number AS `주문번호`,carrier_name AS `택배사`, tracking_number AS '송장번호',product_code AS `상품코드`,product_barcode AS `상품바코드`,product_name AS `상품명`, option_name AS `옵션명`,quantity AS `수량`, customer_name AS `고객명`,customer_phone1 AS `연락처1`,customer_phone2 AS `연락처2`,customer_address AS `배송주소`, delivery_message AS `배송메모`  FROM sales_record";

                    // Customer ID and tracking number pass through SqlText before being placed
                    // between quotes.
                    qry += string.Format(" WHERE customer_id='{0}' AND tracking_number = '{1}'", SqlText(GlobalValue.Customer.ID), SqlText(tracking_number));

                    DataTable sales_dt;

                    if (GlobalValue.Database.USE_SQLITE_DB)
                    {
                        SQLite sqlite = new SQLite(GlobalValue.Database.SQLITE_CONNTECTION_STRING);
                        sales_dt = sqlite.QueryEx(qry);
                    }
                    else
                    {
                        MySQL mysql = new MySQL(GlobalValue.Database.DATA_CONNECTION_STRING);
                        sales_dt = mysql.QueryEx(qry);
                    }

                    // The grid is cleared after the query and before the result check, so a failed
                    // lookup also leaves the grid empty.
                    product_dt.Rows.Clear();
                    if (sales_dt.Rows.Count > 0)
                    {
                        IS_ORDER_EXIST = true;
                        // Customer fields come from the first line; every line of the order then
                        // adds a product row.
                        orderNumberTBox.Text = sales_dt.Rows[0]["주문번호"].ToString();
                        customerTBox.Text = sales_dt.Rows[0]["고객명"].ToString();
                        phone1TBox.Text = sales_dt.Rows[0]["연락처1"].ToString();
                        addressTBox.Text = sales_dt.Rows[0]["배송주소"].ToString();
                        commentTBox.Text = sales_dt.Rows[0]["배송메모"].ToString();
                        foreach (DataRow row in sales_dt.Rows)
                        {
                            DataRow drow = product_dt.NewRow();
                            drow["상품코드"] = row["상품코드"].ToString();
                            drow["상품바코드"] = row["상품바코드"].ToString();
                            drow["상품명"] = row["상품명"].ToString();
                            drow["수량"] = Convert.ToInt16(row["수량"]);
                            drow["반품"] = 0;

                            //상품조회로컬 DB사용
                            if (GlobalValue.Product.USE_PRODUCT_DB)
                            {
                                DataRow[] searchProduct = product_list_dt.Select(string.Format("code = '{0}'", row["상품코드"].ToString()));
                                if (searchProduct.Length > 0)
                                {
                                    if (row["상품바코드"].ToString() == "")
                                    {
                                        drow["상품바코드"] = searchProduct[0]["barcode"];
                                    }
                                    drow["상품명"] = searchProduct[0]["name"];
                                }
                            }

                            product_dt.Rows.Add(drow);
                        }
                    }
                    else
                    {
                        RadMessageBox.Show(string.Format("해당 주문이 존재하지 않습니다. (송장번호 : {0})", tracking_number), "오류", MessageBoxButtons.OK, RadMessageIcon.Error);
                        trackingNumberTBox.Text = "";
                        returnTrackingNumberTextBox.Focus();
                        return;
                    }
                }
                else
                {
                    // Without any order source the customer fields are blanked and IS_ORDER_EXIST
                    // is false, so packProduct will append whatever is scanned.
                    IS_ORDER_EXIST = false;
                    orderNumberTBox.Text = "";
                    customerTBox.Text = "";
                    phone1TBox.Text = "";
                    addressTBox.Text = "";
                    commentTBox.Text = "";
                }

            }

            // Focus moves to the return tracking box, whose scan starts the recording.
            returnTrackingNumberTextBox.Focus();
        }

        //반품 송장
        private void returnTrackingBtn_Click(object sender, EventArgs e)
        {
            // Button and Enter key both submit the return tracking number typed in the box.
            SetReturnTrackingNumber(returnTrackingNumberTextBox.Text);
        }
        private void returnTrackingNumberTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)Keys.Enter)
            {
                SetReturnTrackingNumber(returnTrackingNumberTextBox.Text);
            }
        }

        /// <summary>
        /// Entry point for a scanned return label. The text box is updated only when idle:
        /// finishPacking and cancelPacking read the tracking number from that box, so overwriting
        /// it during a recording would point them at a different record. SetReturnTrackingNumber
        /// still runs and shows its already-recording message.
        /// </summary>
        public void InputTrackingNumber(string barcode)
        {
            log.Debug(string.Format("바코드 : {0}", barcode));
            if (!previewCapture.isRecording)
            {
                returnTrackingNumberTextBox.Text = barcode;
            }
            SetReturnTrackingNumber(barcode);
        }

        /// <summary>
        /// Starts a return recording for a tracking number. It does nothing while recording, for an
        /// empty value, for the four command barcodes and for values that cannot be file names;
        /// then it checks the monthly limit, asks before re-recording an existing return, writes or
        /// resets the packing_record row, shows the alert, plays the start sound and begins
        /// capture.
        /// </summary>
        private void SetReturnTrackingNumber(string tracking_number)
        {

            if (previewCapture.isRecording)
            {
                RadMessageBox.Show("이미 반품 동영상이 촬영중입니다.", "", MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                barcodeTBox.Focus();
                return;
            }

            // These are the same four values BarcodeAction treats as commands, so scanning a
            // command barcode into this box never starts a recording.
            if (tracking_number == "" || tracking_number == "2016090600001" || tracking_number == "2016090600002" || tracking_number == "2016090600005" || tracking_number == "2016090600006")
            {
                returnTrackingNumberTextBox.Text = "";
                returnTrackingNumberTextBox.Focus();
                return;
            }

            // The tracking number becomes the .avi file name in StartRecording, so values with
            // invalid file-name characters are dropped here, before any database row is written.
            if (!IsPlainFileName(tracking_number))
            {
                returnTrackingNumberTextBox.Text = "";
                returnTrackingNumberTextBox.Focus();
                return;
            }

            log.Debug(string.Format("Tracking Number : {0}", tracking_number));

            bool isReRecording = false;

            // Clears the previous status message before the new attempt.
            statusText.Image = null;
            statusText.Text = "";

            //사용할 수 있는 횟수 확인
            if (!GlobalValue.Database.USE_SQLITE_DB && !GlobalValue.Database.USE_LOCAL_DB && (GlobalValue.Recording.MAX_PACKING_COUNT - recording_count) <= 0)
            {

                RadMessageBox.Show(string.Format("사용 가능한 포장 촬영 횟수를 모두 사용하였습니다. ({0}회)", GlobalValue.Recording.MAX_PACKING_COUNT), "알림", MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                returnTrackingNumberTextBox.Text = "";
                returnTrackingNumberTextBox.Focus();
                return;
            }

            //기 촬영된 동영상 파일 확인
            int count = 0;
            // Looks for an earlier return ("반품") record for the same customer and tracking number;
            // any hit counts as an existing video.
            string qry = string.Format("SELECT tracking_number FROM packing_record WHERE customer_id = '{0}' AND tracking_number = '{1}' AND type = '반품'", SqlText(GlobalValue.Customer.ID), SqlText(tracking_number));
            if (GlobalValue.Database.USE_SQLITE_DB)
            {
                SQLite nSQLite = new SQLite(GlobalValue.Database.SQLITE_CONNTECTION_STRING);
                count = nSQLite.QueryEx(qry).Rows.Count;
            }
            else
            {
                MySQL mysql = new MySQL(GlobalValue.Database.DATA_CONNECTION_STRING);
                count = mysql.QueryEx(qry).Rows.Count;
            }

            if (count > 0)
            {

                // Answering No leaves the existing record untouched and shows a warning in the
                // status bar; Yes switches to the reset path below.
                if (RadMessageBox.Show("해당 송장번호에 대한 포장 동영상이 존재합니다. 다시 촬영하시겠습니까?", "", MessageBoxButtons.YesNo, RadMessageIcon.Exclamation) == DialogResult.No)
                {
                    statusText.Image = Resources.warning_20x20;
                    statusText.Text = string.Format("해당 송장번호 ({0}) 에 대한 포장 동영상이 존재합니다.", tracking_number);
                    returnTrackingNumberTextBox.Text = "";
                    returnTrackingNumberTextBox.Focus();
                    return;
                }
                isReRecording = true;
            }

            //파일명 작업			
            string order_number = orderNumberTBox.Text;
            // Order number, customer name and phone come from whatever searchOrder left in the
            // boxes, so they are blank when no order was looked up.
            string customer_name = customerTBox.Text;
            string customer_phone1 = phone1TBox.Text;

            // confirm_number stays empty and is the value written into the carrier_name column of
            // the INSERT.
            string confirm_number = "";
            string tracking = tracking_number;

            // A new return gets an INSERT without file name or record time; finishPacking fills
            // them later, and cancelPacking deletes the row instead.
            if (!isReRecording)
            {
                qry = string.Format("INSERT INTO packing_record " +
                "(customer_id,user_id,type,carrier_name,tracking_number,order_number,customer_name," +
                "customer_phone) VALUES " +
                "('{0}','{1}','{2}','{3}','{4}','{5}','{6}','{7}')",
                SqlText(GlobalValue.Customer.ID), SqlText(GlobalValue.Customer.LOGIN_USER), "반품", SqlText(confirm_number), SqlText(tracking),
                SqlText(order_number), SqlText(customer_name), SqlText(customer_phone1));
            }
            else
            {
                // On re-record the existing row is reset rather than a second row added.
                qry = string.Format("UPDATE packing_record SET file_name = '', file_size = 0, file_duration='',short_path = '', path = '', user_url = '',record_time = NULL, upload_time = NULL, upload_result = '' WHERE customer_id = '{0}' AND tracking_number = '{1}' AND type = '반품'", SqlText(GlobalValue.Customer.ID), SqlText(tracking_number));
            }

            // Runs the INSERT or UPDATE on the configured database before the alert, sound and
            // capture start.
            if (GlobalValue.Database.USE_SQLITE_DB)
            {
                SQLite sqlite = new SQLite(GlobalValue.Database.SQLITE_CONNTECTION_STRING);
                sqlite.NonQueryEx(qry);
            }
            else
            {
                MySQL mysql = new MySQL(GlobalValue.Database.DATA_CONNECTION_STRING);
                mysql.NonQueryEx(qry);
            }

            //반품 Desktop Alert
            ShowDesktopAlert(tracking_number);

            //wav 파일 play
            if (GlobalValue.Setting.VOICE_NOTIFICATION && SPEAKER_ON)
            {
                PlayWav("IxnoRia.Sound.unpacking_start.wav");
            }

            //촬영
            StartRecording(tracking_number);

            // Focus moves to the product barcode box, where scans go while recording.
            barcodeTBox.Focus();
        }

        //상품 바코드 스캔 이벤트
        private void barcodeBtn_Click(object sender, EventArgs e)
        {
            // Button and Enter key both pass the typed product barcode to packProduct.
            packProduct(barcodeTBox.Text);
        }

        private void barcodeTBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)Keys.Enter)
            {
                packProduct(barcodeTBox.Text);
            }
        }

        /// <summary>
        /// Entry point for a scanned product or serial barcode: if the serial box has focus, the
        /// value is taken as a serial number, otherwise as a product barcode.
        /// </summary>
        public void InputBarcode(string barcode)
        {
            log.Debug(string.Format("바코드:{0}", barcode));

            if (serialTextBox.ContainsFocus)
            {
                serialTextBox.Text = barcode;
                AddSerialNumber(barcode);
                return;
            }
            barcodeTBox.Text = barcode;
            packProduct(barcode);
        }
        /// <summary>
        /// Handles one product barcode during a recording. Command barcodes run their action; a
        /// barcode equal to the return tracking number finishes the recording once nothing remains;
        /// any other barcode is matched against product_dt by suffix. When an order was loaded, a
        /// match moves one unit from "수량" to "반품" and an unknown barcode is rejected; without an
        /// order, unknown barcodes are appended and known ones only increase "반품".
        /// </summary>
        private void packProduct(string barcode)
        {
            if (barcode == "")
            {
                barcodeTBox.Focus();
                return;
            }

            // Outside a recording the box is cleared and the scan ignored, so product counts
            // change only while video is being captured.
            if (!previewCapture.isRecording)
            {
                barcodeTBox.Clear();
                return;
            }

            //단축 명령처리
            if (BarcodeAction(barcode))
            {
                // The barcode was a command and has already been acted on, so it is not treated as
                // a product.
                barcodeTBox.Clear();
                return;
            }

            //사용할 수 있는 횟수 확인
            if (!GlobalValue.Database.USE_SQLITE_DB && !GlobalValue.Database.USE_LOCAL_DB && (GlobalValue.Recording.MAX_PACKING_COUNT - recording_count) <= 0)
            {

                // Only a message here: the scan is not counted, but the recording keeps running.
                RadMessageBox.Show(string.Format("사용 가능한 촬영 횟수를 모두 사용하였습니다. ({0}회)", GlobalValue.Recording.MAX_PACKING_COUNT), "알림", MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                return;
            }

            log.Debug(string.Format("상품바코드 : {0}", barcode));

            barcodeTBox.Text = "";

            //반품송장 스캔 바코드와 스캔한 바코드가 같은 경우 종료			
            if (barcode == returnTrackingNumberTextBox.Text)
            {

                // Finishing by rescanning the return label requires every row's "수량" to be 0.
                // Shown as 수량/반품, rows 0/2 and 1/0 block the finish, while rows 0/2 and 0/1 let it
                // proceed.
                if (product_dt.Select("수량 > 0").Length > 0)
                {
                    barcodeTBox.Text = "";
                    RadMessageBox.Show("아직 반품이 완료되지 않은 상품이 존재 합니다.", "오류", MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                    barcodeTBox.Focus();
                    return;
                }

                finishPacking();
            }
            else
            {
                // LIKE '%x' matches rows whose barcode ends with the scanned value, so scanning
                // 4567890 matches a row with barcode 8801234567890; several rows may match.
                DataRow[] searchProduct = product_dt.Select(string.Format("상품바코드 LIKE '%{0}'", barcode));
                log.Debug(string.Format("해당 상품바코드 상품수 : {0}", searchProduct.Length));

                // Order-driven mode applies when the WMS plugin or the order database is
                // configured; within it, IS_ORDER_EXIST tells whether an order was actually
                // loaded.
                if ((GlobalValue.WMS.USE && GlobalValue.WMS.ENABLE) || GlobalValue.Recording.USE_ORDER_DB)
                {
                    //DB best shop, smart store sales data
                    if (IS_ORDER_EXIST)
                    {
                        if (searchProduct.Length == 0)
                        {
                            RadMessageBox.Show(string.Format("주문 리스트에 없는 상품입니다. ({0})", barcode), "반품", MessageBoxButtons.OK, RadMessageIcon.Error);
                            barcodeTBox.Focus();
                            return;
                        }

                        // Stays true when no matching row has units left. The loop decrements the
                        // first match with "수량" above 0: a row at 2/0 becomes 1/1, then 0/2, and a
                        // third scan reports the item as already returned.
                        bool isPacked = true;
                        foreach (DataRow row in searchProduct)
                        {
                            int packedPosition = product_dt.Rows.IndexOf(row);
                            int packed = Convert.ToInt32(row["반품"]);
                            int remain = Convert.ToInt32(row["수량"]);

                            if (remain > 0)
                            {
                                product_dt.Rows[packedPosition]["반품"] = packed + 1;
                                product_dt.Rows[packedPosition]["수량"] = remain - 1;
                                productGridView.CurrentRow = productGridView.Rows[packedPosition];
                                isPacked = false;
                                break;
                            }
                        }
                        if (isPacked)
                        {
                            RadMessageBox.Show(string.Format("이미 반품이 완료된 상품입니다. ({0})", barcode), "반품", MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                            barcodeTBox.Focus();
                            return;
                        }
                        else
                        {
                            if(GlobalValue.Recording.USE_FINISH_WHEN_CHECK_ALL)
                            {
                                // With auto-finish on, the last unit scanned ends the recording:
                                // the overlay is refreshed first and Thread.Sleep holds the UI
                                // thread for one second, leaving the final counts on the overlay
                                // for that second of recording before finishPacking stops it.
                                if (product_dt.Select("수량 <> 0").Length == 0)
                                {
                                    UnpackDisplayProductOnScreen();
                                    Thread.Sleep(1000);
                                    finishPacking();
                                    return;
                                }
                            }
                        }
                    }
                    else
                    {
                        //not found in order_number_table
                        if (searchProduct.Length == 0)
                        {
                            // An unlisted barcode in an order-less session becomes a new row with
                            // 수량 0 and 반품 1; the barcode doubles as the name unless the catalogue
                            // has a suffix match, whose code, full barcode and name replace it.
                            DataRow drow = product_dt.NewRow();
                            drow["상품코드"] = "";
                            drow["상품바코드"] = barcode;
                            drow["상품명"] = barcode;
                            drow["수량"] = 0;
                            drow["반품"] = 1;
                            //상품조회로컬 DB사용
                            if (GlobalValue.Product.USE_PRODUCT_DB)
                            {
                                DataRow[] searchCode = product_list_dt.Select(string.Format("barcode LIKE '%{0}'", barcode));
                                if (searchCode.Length > 0)
                                {
                                    drow["상품코드"] = searchCode[0]["code"];
                                    drow["상품바코드"] = searchCode[0]["barcode"];
                                    drow["상품명"] = searchCode[0]["name"];
                                }
                            }
                            product_dt.Rows.Add(drow);

                            // Refits the columns for the new content and selects the last row, the
                            // one just added.
                            productGridView.BestFitColumns(BestFitColumnMode.AllCells);
                            productGridView.CurrentRow = productGridView.Rows[product_dt.Rows.Count - 1];
                        }
                        else
                        {
                            // Known barcode without an order: the first match gets one more "반품",
                            // and "수량" is left unchanged.
                            int packedPosition = product_dt.Rows.IndexOf(searchProduct[0]);

                            int packed = Convert.ToInt32(searchProduct[0]["반품"]);
                            product_dt.Rows[packedPosition]["반품"] = packed + 1;
                            productGridView.CurrentRow = productGridView.Rows[packedPosition];
                        }
                    }
                }
                else
                {
                    //DB not exist
                    //not found in order_number_table
                    if (searchProduct.Length == 0)
                    {
                        // Same handling as the order-less branch above, used when no order source
                        // is configured at all.
                        DataRow drow = product_dt.NewRow();
                        drow["상품코드"] = "";
                        drow["상품바코드"] = barcode;
                        drow["상품명"] = barcode;
                        drow["수량"] = 0;
                        drow["반품"] = 1;
                        //상품조회로컬 DB사용
                        if (GlobalValue.Product.USE_PRODUCT_DB)
                        {
                            DataRow[] searchCode = product_list_dt.Select(string.Format("barcode LIKE '%{0}'", barcode));
                            if (searchCode.Length > 0)
                            {
                                drow["상품코드"] = searchCode[0]["code"];
                                drow["상품바코드"] = searchCode[0]["barcode"];
                                drow["상품명"] = searchCode[0]["name"];
                            }
                        }
                        product_dt.Rows.Add(drow);

                        productGridView.BestFitColumns(BestFitColumnMode.AllCells);
                        productGridView.CurrentRow = productGridView.Rows[product_dt.Rows.Count - 1];
                    }
                    else
                    {
                        int packedPosition = product_dt.Rows.IndexOf(searchProduct[0]);
                        int packed = Convert.ToInt32(searchProduct[0]["반품"]);
                        product_dt.Rows[packedPosition]["반품"] = packed + 1;
                        productGridView.CurrentRow = productGridView.Rows[packedPosition];
                    }
                }

                // Every accepted scan ends here so the overlay in the recording shows the new
                // counts; the early returns above skip it because they change nothing or have
                // already refreshed it.
                UnpackDisplayProductOnScreen();
            }
        }

        private bool BarcodeAction(string barcode)
        {
            // Maps the four command barcode values to actions and returns true when the barcode
            // was one of them. The first two go through PerformClick so the bulk buttons' own
            // checks apply; the last two call finishPacking and cancelPacking, which check the
            // recording state themselves. SetReturnTrackingNumber filters the same values.
            log.Debug(string.Format("BARCODE : {0}", barcode));
            bool result = true;

            switch (barcode)
            {
                //모두포장완료
                case "2016090600001":

                    packAllButton.PerformClick();
                    break;

                //모두반품완료
                case "2016090600002":

                    unpackAllButton.PerformClick();
                    break;

                case "2016090600005":

                    finishPacking();
                    break;

                case "2016090600006":

                    cancelPacking();
                    break;

                default:
                    result = false;
                    break;
            }

            return result;
        }

        private void PlayWav(string soundResource)
        {
            // Plays an embedded .wav by its manifest resource name, such as
            // IxnoRia.Sound.unpacking_start.wav. SoundPlayer.Play returns at once and plays in the
            // background, so the caller continues while the sound runs.
            log.Debug(string.Format("PlayWav : {0}", soundResource));
            Stream stream = this.assembly.GetManifestResourceStream(soundResource);

            // A previous sound is stopped and disposed first, so a new cue cuts off the old one.
            if (this.soundPlayer != null)
            {
                this.soundPlayer.Stop();
                this.soundPlayer.Dispose();
                this.soundPlayer = null;
            }

            this.soundPlayer = new SoundPlayer(stream);
            this.soundPlayer.Play();
        }

        private void StartRecording(string tracking_number)
        {
            // Begins capture when the camera is up and the tracking number is a valid file name;
            // otherwise nothing happens. Example: tracking number 123456 records to
            // SAVE_PATH\123456.avi and sets mp4_file_name to 123456.mp4.
            if (camera_success && IsPlainFileName(tracking_number))
            {
                // The count grows when capture starts, before finish or cancel, and cancelPacking
                // does not lower it, so a cancelled recording still counts toward the limit until
                // PackingCount runs again.
                recording_count = recording_count + 1;

                avi_file_name = string.Format("{0}.avi", tracking_number);
                mp4_file_name = string.Format("{0}.mp4", tracking_number);

                string file_path = string.Format("{0}\\{1}", GlobalValue.Recording.SAVE_PATH, avi_file_name);

                // An existing .avi with the same name is deleted, so a re-recording starts a new
                // file instead of meeting the old one.
                FileInfo info = new FileInfo(file_path);
                if (info.Exists)
                {
                    log.Debug("파일 있음");
                    info.Delete();
                }

                // The recording icon on the camera tab marks the active capture; StopRecording
                // removes it.
                cameraPageViewPage.Image = Resources.recording_33x20;
                previewCapture.startCapture(tracking_number, file_path);

                // Sends the current product list and serials to the overlay as capture begins.
                UnpackDisplayProductOnScreen();
            }
        }

        private void cancelPacking()
        {
            // Aborts the active recording: capture stops, the alert closes, the cancel sound
            // plays, the return's packing_record rows and its .avi are deleted, and the order
            // fields, serials and product table are cleared. It reads the tracking number from
            // returnTrackingNumberTextBox, so that box must still hold the recorded number.
            if (!camera_success || !previewCapture.isRecording)
            {
                returnTrackingNumberTextBox.Focus();
                return;
            }
            StopRecording();

            CloseDesktopAlert();

            if (GlobalValue.Setting.VOICE_NOTIFICATION && SPEAKER_ON)
            {
                PlayWav("IxnoRia.Sound.unpacking_cancel.wav");
            }

            statusText.Image = Resources.warning_20x20;
            statusText.Text = string.Format("송장번호 ({0}) 반품이 취소 되었습니다.", returnTrackingNumberTextBox.Text);

            // The latest-row query only tests whether a record exists; the DELETE then removes
            // every return row for this customer and tracking number, not just that row.
            string qry = string.Format("SELECT * FROM packing_record WHERE customer_id='{0}' AND tracking_number = '{1}' AND type = '반품' ORDER BY seq DESC LIMIT 1",
                SqlText(GlobalValue.Customer.ID), SqlText(returnTrackingNumberTextBox.Text));

            if (GlobalValue.Database.USE_SQLITE_DB)
            {
                SQLite sqlite = new SQLite(GlobalValue.Database.SQLITE_CONNTECTION_STRING);
                if (sqlite.QueryEx(qry).Rows.Count > 0)
                {
                    qry = string.Format("DELETE FROM packing_record WHERE customer_id = '{0}' AND tracking_number = '{1}' AND type = '반품'", SqlText(GlobalValue.Customer.ID), SqlText(returnTrackingNumberTextBox.Text));
                    sqlite.NonQueryEx(qry);
                }
            }
            else
            {
                MySQL mysql = new MySQL(GlobalValue.Database.DATA_CONNECTION_STRING);
                if (mysql.QueryEx(qry).Rows.Count > 0)
                {
                    qry = string.Format("DELETE FROM packing_record WHERE customer_id = '{0}' AND tracking_number = '{1}' AND type = '반품'", SqlText(GlobalValue.Customer.ID), SqlText(returnTrackingNumberTextBox.Text));
                    mysql.NonQueryEx(qry);
                }
            }

            // The file-name check is repeated because the box text is used to build the path that
            // gets deleted.
            if (IsPlainFileName(returnTrackingNumberTextBox.Text))
            {
                string file_path = string.Format("{0}\\{1}.avi", GlobalValue.Recording.SAVE_PATH, returnTrackingNumberTextBox.Text);
                if (File.Exists(file_path))
                {
                    File.Delete(file_path);
                }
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

        private void StopRecording()
        {
            // Stops the capture if one runs and clears the recording icon either way.
            if (camera_success && previewCapture.isRecording)
            {
                previewCapture.stopCapture();
            }

            cameraPageViewPage.Image = null;
        }
        private void finishPacking()
        {
            // Completes the active recording: capture stops, the alert closes, the finish sound
            // plays, the usage bar is refreshed, the return's record gets its file name and record
            // time, the tracking number is handed to the compressor, and the form is cleared for
            // the next return. Like cancelPacking it keys everything on
            // returnTrackingNumberTextBox.
            if (!camera_success || !previewCapture.isRecording)
            {
                returnTrackingNumberTextBox.Focus();
                return;
            }
            StopRecording();

            CloseDesktopAlert();

            if (GlobalValue.Setting.VOICE_NOTIFICATION && SPEAKER_ON)
            {
                PlayWav("IxnoRia.Sound.unpacking_finish.wav");
            }

            bool warning = false;
            bool error = false;
            // recording_count already includes this recording from StartRecording. The percentage
            // is clamped to 100 for display, so 101 of 100 shows 100 with the error label.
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

            string text = string.Format("{0}% 사용중 ({1}/{2})", usedSizePercent, recording_count, GlobalValue.Recording.MAX_PACKING_COUNT);
            SetUsedCountSize(warning, error, text, usedSizePercent);

            statusText.Image = Resources.approval_20x20;
            statusText.Text = string.Format("송장번호 ({0}) 반품이 완료 되었습니다.", returnTrackingNumberTextBox.Text);

            // Checks that the return row exists before updating; if no row is found the update is
            // skipped, but the compressor still receives the tracking number below.
            string qry = string.Format("SELECT * FROM packing_record WHERE customer_id='{0}' AND tracking_number = '{1}' AND type = '반품' ORDER BY seq DESC LIMIT 1",
                SqlText(GlobalValue.Customer.ID), SqlText(returnTrackingNumberTextBox.Text));

            if (GlobalValue.Database.USE_SQLITE_DB)
            {
                SQLite sqlite = new SQLite(GlobalValue.Database.SQLITE_CONNTECTION_STRING);
                DataTable dt = sqlite.QueryEx(qry);
                if (dt.Rows.Count > 0)
                {
                    int seq = Convert.ToInt32(dt.Rows[0]["seq"]);
                    // The mp4 name is stored even though the capture wrote an .avi; the compressor
                    // receives the tracking number afterwards.
                    qry = string.Format("UPDATE packing_record SET file_name = '{0}',record_time = datetime('now','localtime') WHERE customer_id = '{1}' AND tracking_number = '{2}' AND type = '반품'", SqlText(mp4_file_name), SqlText(GlobalValue.Customer.ID), SqlText(returnTrackingNumberTextBox.Text));
                    sqlite.NonQueryEx(qry);
                }
            }
            else
            {
                MySQL mysql = new MySQL(GlobalValue.Database.DATA_CONNECTION_STRING);
                DataTable dt = mysql.QueryEx(qry);
                if (dt.Rows.Count > 0)
                {
                    int seq = Convert.ToInt32(dt.Rows[0]["seq"]);
                    // MySQL stamps record_time with NOW(), SQLite above with
                    // datetime('now','localtime'); both record the finish time, not the start
                    // time.
                    qry = string.Format("UPDATE packing_record SET file_name = '{0}',record_time = NOW() WHERE customer_id = '{1}' AND tracking_number = '{2}' AND type = '반품'", SqlText(mp4_file_name), SqlText(GlobalValue.Customer.ID), SqlText(returnTrackingNumberTextBox.Text));
                    mysql.NonQueryEx(qry);
                }
            }

            // Handed over before the text box is cleared, because the tracking number is read from
            // it.
            compressor.Add(returnTrackingNumberTextBox.Text);
            IS_ORDER_EXIST = false;
            returnTrackingNumberTextBox.Text = "";
            trackingNumberTBox.Text = "";
            orderNumberTBox.Text = "";
            customerTBox.Text = "";
            phone1TBox.Text = "";
            addressTBox.Text = "";
            commentTBox.Text = "";
            // Clearing product_dt empties the bound grid as well.
            product_dt.Clear();
            serialTextBox.Text = "";
            serialCheckedDropDownList.Items.Clear();

            returnTrackingNumberTextBox.Focus();
        }

        /// <summary>
        /// Delegate used to re-enter SetUsedCountSize on the UI thread.
        /// </summary>
        private delegate void SetUsedStorageSizeCallBack(bool warning, bool error, string text, int usedSizePercent);
        private void SetUsedCountSize(bool warning, bool error, string text, int usedSizePercent)
        {
            // Updates the usage bar and the warning and error labels from a computed percentage,
            // and does nothing for the local and SQLite databases. When called from a thread other
            // than the one owning the status strip, it re-invokes itself synchronously through
            // Invoke, so the control updates run on the UI thread.
            if (GlobalValue.Database.USE_LOCAL_DB || GlobalValue.Database.USE_SQLITE_DB)
            {
                return;
            }

            if (this.radStatusStrip1.InvokeRequired)
            {
                SetUsedStorageSizeCallBack d = new SetUsedStorageSizeCallBack(this.SetUsedCountSize);
                this.Invoke(d, new object[] { warning, error, text, usedSizePercent });
            }
            else
            {
                // Value1 is the bar's fill position; the text carries the percentage with count
                // and quota.
                this.usedCountProgressBarElement.Value1 = usedSizePercent;
                this.usedCountProgressBarElement.Text = text;

                if (warning)
                {
                    warningLabelElement.Visibility = Telerik.WinControls.ElementVisibility.Visible;
                    warningLabelElement.ToolTipText = "포장 동영상 저장 공간의 90% 이상 사용중입니다.";
                }
                else
                {
                    // The same warning label is used by the sync-folder check in Shown, so a call
                    // with warning false also hides that notice.
                    warningLabelElement.Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
                }

                if (error)
                {
                    errorLabelElement.Visibility = Telerik.WinControls.ElementVisibility.Visible;
                    errorLabelElement.ToolTipText = "포장 동영상 저장 공간의 100% 사용하였습니다.";
                }
                else
                {
                    errorLabelElement.Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
                }
            }
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            // These handlers and the barcode-view handlers below share finishPacking and
            // cancelPacking with the command barcodes.
            cancelPacking();
        }

        private void finishButton_Click(object sender, EventArgs e)
        {
            finishPacking();
        }

        private void packAllButton_Click(object sender, EventArgs e)
        {
            // Marks the selected row as fully returned by moving its remaining units into the
            // scanned count: 3/1 (수량/반품) becomes 0/4. It needs a recording in progress and at
            // least one row.
            if (!camera_success || !previewCapture.isRecording)
            {
                returnTrackingNumberTextBox.Focus();
                return;
            }

            if (product_dt.Rows.Count == 0)
            {
                barcodeTBox.Focus();
                return;
            }

            // The current grid row's bound DataRowView leads back to its DataRow, whose index in
            // product_dt is then used for the update.
            DataRowView row = (DataRowView)productGridView.CurrentRow.DataBoundItem;
            int position = product_dt.Rows.IndexOf(row.Row);

            int unpacked = Convert.ToInt32(product_dt.Rows[position]["수량"]);
            int packed = Convert.ToInt32(product_dt.Rows[position]["반품"]);
            product_dt.Rows[position]["수량"] = 0;
            product_dt.Rows[position]["반품"] = packed + unpacked;

            UnpackDisplayProductOnScreen();

            barcodeTBox.Focus();
        }

        private void unpackAllButton_Click(object sender, EventArgs e)
        {
            // Reverses the selected row: scanned units go back to remaining, so 0/4 (수량/반품)
            // becomes 4/0. Same preconditions as packAllButton_Click.
            if (!camera_success || !previewCapture.isRecording)
            {
                returnTrackingNumberTextBox.Focus();
                return;
            }

            if (product_dt.Rows.Count == 0)
            {
                barcodeTBox.Focus();
                return;
            }

            DataRowView row = (DataRowView)productGridView.CurrentRow.DataBoundItem;
            int position = product_dt.Rows.IndexOf(row.Row);

            int packed = Convert.ToInt32(product_dt.Rows[position]["반품"]);
            int unpacked = Convert.ToInt32(product_dt.Rows[position]["수량"]);

            product_dt.Rows[position]["수량"] = unpacked + packed;
            product_dt.Rows[position]["반품"] = 0;

            UnpackDisplayProductOnScreen();

            barcodeTBox.Focus();
        }

        private void PackingRecordForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing during a recording asks first: Yes runs finishPacking, which saves the
            // record and hands the file to the compressor, and No cancels the close. While the
            // compressor is working the close is refused with a count of compressor.Count plus
            // one. The preview stops only once both checks pass.
            if (previewCapture.isRecording)
            {
                if (RadMessageBox.Show("현재 동영상 촬영중입니다. 종료하시겠습니까?", "촬영중", MessageBoxButtons.YesNo, RadMessageIcon.Question) == DialogResult.Yes)
                {
                    finishPacking();
                }
                else
                {
                    e.Cancel = true;
                    return;
                }
            }

            if (compressor.IsThreading)
            {
                RadMessageBox.Show(string.Format("아직 처리중인 동영상 파일이 {0}개 있습니다. 완료 후, 종료하시기 바랍니다.", compressor.Count + 1), "", MessageBoxButtons.OK, RadMessageIcon.Info);
                e.Cancel = true;
                return;
            }

            previewCapture.stopPreview();

        }

        private void helpButtonElement_Click(object sender, EventArgs e)
        {
            // Opens the help page through the shell, which hands the address to the default
            // browser.
            System.Diagnostics.Process.Start("https://support.example/ixnoria/30");
        }

        //Desktop Alert
        private void ShowDesktopAlert(string trackingNumber)
        {
            // Shows the recording pop-up with the tracking number; since AutoClose is off, it
            // stays until CloseDesktopAlert runs in finish or cancel.
            this.radDesktopAlert.ContentImage = Resources.recording_33x20;
            this.radDesktopAlert.ContentText = string.Format("  송장번호 : {0}", trackingNumber);
            this.radDesktopAlert.Show();
        }
        private void CloseDesktopAlert()
        {
            this.radDesktopAlert.Hide();
        }

        //Serial Number
        private void serialTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter in the serial box and the serial button both add the typed serial number.
            if (e.KeyChar == (char)Keys.Enter)
            {
                AddSerialNumber(serialTextBox.Text);
            }
        }

        private void serialBtn_Click(object sender, EventArgs e)
        {
            AddSerialNumber(serialTextBox.Text);
        }

        private void AddSerialNumber(string serialNumber)
        {
            // Adds a serial number during a recording and refreshes the overlay. Outside a
            // recording the box is cleared and nothing is added; a value already in the list shows
            // a message and is not added again. New items start checked, and focus returns to the
            // product barcode box.
            if (!previewCapture.isRecording)
            {
                serialTextBox.Clear();
                return;
            }

            if (serialCheckedDropDownList.Items.IndexOf(serialNumber) >= 0)
            {
                RadMessageBox.Show(string.Format("이미 등록된 시리얼 번호입니다. ({0})", serialNumber), "포장", MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                serialTextBox.Clear();
                return;
            }

            RadCheckedListDataItem newItem = new RadCheckedListDataItem();
            newItem.Text = serialNumber;
            newItem.Checked = true;
            newItem.Font = new System.Drawing.Font("맑은 고딕", 10F, System.Drawing.FontStyle.Regular);
            serialCheckedDropDownList.Items.Add(newItem);

            UnpackDisplayProductOnScreen();

            serialTextBox.Clear();
            barcodeTBox.Focus();
        }

        private void UnpackDisplayProductOnScreen()
        {
            // Builds the table sent to the capture overlay: a copy of product_dt, or its empty
            // schema when it has no rows, plus one row per serial item with "시리얼번호" as code, the
            // serial as name, 수량 0 and 반품 1. Working on a copy keeps serial rows out of product_dt
            // and the bound grid.
            DataTable display_dt;
            if (product_dt.Rows.Count == 0)
            {
                display_dt = product_dt.Clone();
            }
            else
            {
                display_dt = product_dt.Copy();
            }



            // Every item is added whether checked or not; an unchecked item is removed shortly
            // after by the timer in serialCheckedDropDownList_ItemCheckedChanged, which then calls
            // this method again.
            foreach (RadListDataItem item in serialCheckedDropDownList.Items)
            {
                DataRow drow = display_dt.NewRow();
                drow["상품코드"] = "시리얼번호";
                drow["상품바코드"] = "";
                drow["상품명"] = item.Text;
                drow["수량"] = 0;
                drow["반품"] = 1;
                display_dt.Rows.Add(drow);
            }

            // The overlay receives the full list on every call, not just the change.
            previewCapture.UnpackDisplayProductList(display_dt);
        }

        private void deleteSerialButton_Click(object sender, EventArgs e)
        {
            // Removes every serial number at once and refreshes the overlay.
            serialCheckedDropDownList.Items.Clear();
            UnpackDisplayProductOnScreen();
        }

        private void serialCheckedDropDownList_ItemCheckedChanged(object sender, RadCheckedListDataItemEventArgs e)
        {
            //Drop Down List Item Removed Error
            if (!e.Item.Checked)
            {
                // Unchecking a serial removes it from the list. The removal is deferred by a 10 ms
                // WinForms timer, so it runs on the UI thread after this event handler has
                // returned instead of changing the items while the control is raising the event.
                System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
                timer.Interval = 10;
                timer.Tick += new EventHandler((s, args) => {
                    serialCheckedDropDownList.Items.Remove(e.Item);
                    // Stopping inside the tick makes the timer fire only once.
                    timer.Stop();
                    UnpackDisplayProductOnScreen();
                });
                timer.Start();
            }
        }


        private void cancelBarcodeView_Click(object sender, EventArgs e)
        {
            // Clicking a barcode view has the same effect as clicking its button, so each one goes
            // through that button's own checks.
            cancelButton.PerformClick();
        }

        private void finishBarcodeView_Click(object sender, EventArgs e)
        {
            finishButton.PerformClick();
        }

        private void packAllBarcodeView_Click(object sender, EventArgs e)
        {
            packAllButton.PerformClick();
        }

        private void unpackAllBarcodeView_Click(object sender, EventArgs e)
        {
            unpackAllButton.PerformClick();
        }

        protected override void Dispose(bool disposing)
        {
            // Standard dispose: releases the designer container when disposing, then lets the base
            // form dispose itself.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
