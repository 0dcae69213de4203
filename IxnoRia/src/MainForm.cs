/*
 * Serves as the MDI container of the packing monitor. The constructor applies the log level,
 * colors, title and status-bar text from GlobalValue, starts a barcode reader for the configured
 * mode, and purges old videos. Menu clicks open or reactivate one child window per form type.
 * Serial and Zebra scanner input both pass through DispatchBarcode, which moves onto the UI thread
 * and calls InputBarcode or InputTrackingNumber on the active child through reflection. Closing is
 * checked twice: WndProc drops WM_CLOSE while any child reports busy work, and FormClosing
 * releases the scanners and deletes this login's user_session row.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Reflection;
using System.Windows.Forms;
using log4net;
using MySql.Data.MySqlClient;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using IxnoRia.GlobalValues;
using IxnoRia.Packing;
using IxnoRia.Setting;
using IxnoRia.Unpacking;
using IxnoRia.ZebraBarcode;

namespace IxnoRia
{
    public partial class MainForm : RadForm
    {
        /// <summary>
        /// Shared by all instances; its level is overridden from GlobalValue.Logging.LOG_LEVEL at
        /// the start of the constructor, before any logging happens.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        //Zebra SNAPI 스캐너
        private Barcode barcode_scanner;

        //시리얼(COM) 스캐너 : 송장용, 상품용
        private List<SerialPort> serial_ports = new List<SerialPort>();

        public MainForm()
        {
            ((log4net.Repository.Hierarchy.Logger)log.Logger).Level = GlobalValue.Logging.LOG_LEVEL;

            InitializeComponent();

            // Colors come from FormSetting and are applied after InitializeComponent, because
            // FormElement is only ready once the designer code has run.
            this.FormElement.TitleBar.FillPrimitive.BackColor = FormSetting.ParentFormColor;
            this.FormElement.Border.ForeColor = FormSetting.ParentFormBorderColor;
            this.Text = string.Format("패킹모니터 - {0} ({1})", GlobalValue.Customer.ID, GlobalValue.Customer.LOGIN_USER);
            this.userLabelElement.Text = string.Format("사용자 : {0} / {1}", GlobalValue.Customer.ID, GlobalValue.Customer.LOGIN_USER);
            this.versionLabelElement.Text = string.Format("Ver. {0}", Assembly.GetExecutingAssembly().GetName().Version);

            // Scanners open inside the constructor, so a serial connection error shows its message
            // box before the main window appears.
            ApplyBarcodeScanner();
            DeleteOldVideos();
            if (GlobalValue.Screen.RECORDING_FORM_OPEN)
            {
                // Shown fires on the first display only, so the packing screen opens automatically
                // once at startup, through the same handler the menu uses.
                this.Shown += packingMenuItem_Click;
            }
        }

        /// <summary>
        /// 오래된 동영상 자동 삭제 : 저장 폴더의 DELETE_DAYS_BEFORE 일보다 오래된 동영상 (.mp4, .avi)
        /// </summary>
        private void DeleteOldVideos()
        {
            // Returning early when the folder is missing keeps Directory.GetFiles from throwing at
            // startup.
            if (!GlobalValue.Recording.USE_AUTO_DELETE || !Directory.Exists(GlobalValue.Recording.SAVE_PATH))
            {
                return;
            }

            // With DELETE_DAYS_BEFORE = 7, a video last written 8 days ago is older than the
            // cutoff and is deleted, while one written 6 days ago is kept; a value of 0 puts the
            // cutoff at the current moment.
            DateTime before = DateTime.Now.AddDays(-GlobalValue.Recording.DELETE_DAYS_BEFORE);
            // GetFiles without a search option lists only the top folder, so videos in subfolders
            // are never touched.
            foreach (string file in Directory.GetFiles(GlobalValue.Recording.SAVE_PATH))
            {
                // Lowercasing lets ".MP4" and ".AVI" match as well.
                string extension = Path.GetExtension(file).ToLower();
                if ((extension == ".mp4" || extension == ".avi") && File.GetLastWriteTime(file) < before)
                {
                    // The try is per file, so one locked or denied file is logged and the loop
                    // goes on to the rest.
                    try
                    {
                        File.Delete(file);
                        log.Info(string.Format("오래된 동영상 삭제 : {0}", file));
                    }
                    catch (Exception ex)
                    {
                        log.Error(string.Format("오래된 동영상 삭제 오류 ({0}) : {1}", file, ex.Message));
                    }
                }
            }
        }

        /// <summary>
        /// 저장된 스캐너 방식으로 바코드 리더 시작
        /// </summary>
        private void ApplyBarcodeScanner()
        {
            // Mode 1 opens serial ports and mode 2 the Zebra SNAPI wrapper; any other value only
            // sets the label to HID and starts no reader. The suffix "2" marks two-scanner
            // operation.
            bool one = GlobalValue.BarcodeScanner.USE_ONE_SCANNER;
            switch (GlobalValue.BarcodeScanner.BACODE_SCANNER_MODE)
            {
                case 1:
                    setBarcodeScannerLabelElement(one ? "SERIAL" : "SERIAL2");
                    ZebraSerialBarcodeReader();
                    break;
                case 2:
                    setBarcodeScannerLabelElement(one ? "SNAPI" : "SNAPI2");
                    ZebraBarcodeReader();
                    break;
                default:
                    setBarcodeScannerLabelElement("HID");
                    break;
            }
        }

        public void setBarcodeScannerLabelElement(string mode)
        {
            this.barcodeScannerLabelElement.Text = string.Format("바코드 스캐너 : {0}", mode);
        }

        #region --> 메뉴
        /// <summary>
        /// The exact runtime type is compared, so each form type has at most one child; a second
        /// menu click activates the existing window instead of creating another. Activator needs a
        /// public parameterless constructor.
        /// </summary>
        private void OpenChildForm(Type type)
        {
            foreach (Form child in this.MdiChildren)
            {
                if (child.GetType() == type)
                {
                    child.Activate();
                    return;
                }
            }

            Form form = (Form)Activator.CreateInstance(type);
            form.MdiParent = this;
            // 녹화 화면 (미니 포장은 크기 고정) : 기본 크기가 아니면 최대화
            if (!GlobalValue.Screen.DEFAULT_SIZE_ENABLE && form.MaximizeBox && !(form is GeneralSettingForm))
            {
                // The mini packing forms set MaximizeBox to false, so they keep their fixed size;
                // the settings form is excluded explicitly.
                form.WindowState = FormWindowState.Maximized;
            }
            form.Show();
        }

        // 고속 녹화(Media Foundation) 설정에 따라 화면 선택
        private void packingMenuItem_Click(object sender, EventArgs e)
        {
            // Picks the Media Foundation or the DirectShow variant from USE_FAST_RECORDING; both
            // are different types, so switching the setting can leave one of each open.
            OpenChildForm(GlobalValue.Recording.USE_FAST_RECORDING ? typeof(PackingRecordForm_MediaFoundation2) : typeof(PackingRecordForm_DirectShow));
        }

        private void miniPackingMenuItem_Click(object sender, EventArgs e)
        {
            bool fast = GlobalValue.Recording.USE_FAST_RECORDING;
            // Four variants arise from two flags, for example Edge on and fast off gives
            // MiniPackingRecordForm_Edge_DirectShow.
            if (GlobalValue.EdgeBrowser.USE)
            {
                OpenChildForm(fast ? typeof(MiniPackingRecordForm_Edge_MediaFoundation2) : typeof(MiniPackingRecordForm_Edge_DirectShow));
            }
            else
            {
                OpenChildForm(fast ? typeof(MiniPackingRecordForm_MediaFoundation2) : typeof(MiniPackingRecordForm_DirectShow));
            }
        }

        private void unpackingMenuItem_Click(object sender, EventArgs e)
        {
            OpenChildForm(GlobalValue.Recording.USE_FAST_RECORDING ? typeof(UnpackingRecordForm_MediaFoundation2) : typeof(UnpackingRecordForm_DirectShow2));
        }

        private void settingMenuItem_Click(object sender, EventArgs e)
        {
            OpenChildForm(typeof(GeneralSettingForm));
        }

        private void exitMenuItem_Click(object sender, EventArgs e)
        {
            // Form.Close sends WM_CLOSE, so the busy check in WndProc applies to this menu as
            // well.
            this.Close();
        }
        #endregion

        #region --> 바코드 입력 전달
        /// <summary>
        /// 스캐너 입력을 활성 화면으로 전달 (송장용/단일 스캐너 : 송장번호, 상품용 : 상품 바코드)
        /// </summary>
        private void DispatchBarcode(string code, bool invoiceScanner)
        {
            // Serial DataReceived runs on a worker thread; BeginInvoke queues the call onto the UI
            // thread without making the port handler wait.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new Action<string, bool>(DispatchBarcode), code, invoiceScanner);
                return;
            }

            // Scans arriving with no active child are only logged and then discarded.
            Form child = this.ActiveMdiChild;
            if (child == null)
            {
                log.Debug(string.Format("바코드 입력 (활성 화면 없음) : {0}", code));
                return;
            }

            string method = "InputBarcode";
            if (invoiceScanner)
            {
                // 단일 스캐너는 촬영중이면 상품 바코드, 아니면 송장번호
                MethodInfo isRecording = child.GetType().GetMethod("IsRecording", Type.EmptyTypes);
                // In single-scanner mode one device sends both kinds of code: while the child
                // records, its scans are product barcodes, otherwise tracking numbers. A child
                // without IsRecording counts as not recording; in two-scanner mode the invoice
                // scanner always sends tracking numbers.
                bool recording = GlobalValue.BarcodeScanner.USE_ONE_SCANNER && isRecording != null && (bool)isRecording.Invoke(child, null);
                method = recording ? "InputBarcode" : "InputTrackingNumber";
            }

            // Needs a public method taking exactly one string; a child without it ignores the scan
            // silently.
            MethodInfo input = child.GetType().GetMethod(method, new Type[] { typeof(string) });
            if (input != null)
            {
                input.Invoke(child, new object[] { code });
            }
        }
        #endregion

        #region --> 시리얼 스캐너
        /// <summary>
        /// Closing the old ports first means a repeated call does not try to open the same COM port
        /// twice. With one scanner both ports feed the invoice path; with two, the hand-held one
        /// sends product barcodes.
        /// </summary>
        public void ZebraSerialBarcodeReader()
        {
            DisposeZebraSerialBarcodeReader();

            OpenSerialScanner(GlobalValue.BarcodeScanner.HAND_FREE_SCANNER, true);
            if (GlobalValue.BarcodeScanner.USE_ONE_SCANNER)
            {
                OpenSerialScanner(GlobalValue.BarcodeScanner.HAND_HELD_SCANNER, true);
            }
            else
            {
                OpenSerialScanner(GlobalValue.BarcodeScanner.HAND_HELD_SCANNER, false);
            }
        }

        private void OpenSerialScanner(string scanner, bool invoiceScanner)
        {
            // 설정값 형식 : "COM3-장치ID"
            if (string.IsNullOrEmpty(scanner) || !scanner.StartsWith("COM"))
            {
                return;
            }

            // For "COM3-ABC", Split gives "COM3"; a value without '-' is used whole.
            string port_name = scanner.Split('-')[0];
            try
            {
                SerialPort port = new SerialPort(port_name, 9600);
                port.NewLine = "\r";
                port.DataReceived += (s, e) =>
                {
                    // ReadExisting returns all buffered text; trimming removes the carriage
                    // return, and input that is only whitespace is dropped.
                    string code = port.ReadExisting().Trim();
                    if (code != "")
                    {
                        DispatchBarcode(code, invoiceScanner);
                    }
                };
                port.Open();
                // Only ports that opened successfully are tracked, so the dispose method never
                // closes a port that failed.
                serial_ports.Add(port);
                log.Debug(string.Format("시리얼 스캐너 연결 : {0}", port_name));
            }
            catch (Exception ex)
            {
                log.Error(string.Format("시리얼 스캐너 연결 오류 ({0}) : {1}", port_name, ex.Message));
                RadMessageBox.Show(string.Format("바코드 스캐너({0})를 연결할 수 없습니다.", port_name), "", MessageBoxButtons.OK, RadMessageIcon.Error);
            }
        }

        /// <summary>
        /// Each port gets its own try, so a failing Close still lets the rest be released; the list
        /// is always emptied afterwards.
        /// </summary>
        public void DisposeZebraSerialBarcodeReader()
        {
            foreach (SerialPort port in serial_ports)
            {
                try
                {
                    port.Close();
                    port.Dispose();
                }
                catch (Exception ex)
                {
                    log.Error(ex.Message);
                }
            }
            serial_ports.Clear();
        }
        #endregion

        #region --> Zebra SNAPI 스캐너
        public void ZebraBarcodeReader()
        {
            // Any previous wrapper is unsubscribed and closed first, so events never arrive twice.
            DisposeZebraBarcodeReader();

            barcode_scanner = new Barcode();
            barcode_scanner.BarcodeEvent += barcode_scanner_BarcodeEvent;
            barcode_scanner.performGetScanner();
        }

        private void barcode_scanner_BarcodeEvent(string model, string serial, string code)
        {
            // 설정값 형식 : "ZEBRA / 모델 / 시리얼"
            string scanner = string.Format("ZEBRA / {0} / {1}", model, serial);
            // The device string is rebuilt in the settings format and compared exactly: model "A"
            // with serial "1" matches only "ZEBRA / A / 1". In single-scanner mode every Zebra
            // device counts as the invoice scanner.
            bool invoiceScanner = GlobalValue.BarcodeScanner.USE_ONE_SCANNER || scanner == GlobalValue.BarcodeScanner.HAND_FREE_SCANNER;
            DispatchBarcode(code, invoiceScanner);
        }

        public void DisposeZebraBarcodeReader()
        {
            // The null check makes repeated calls harmless, which matters because FormClosing
            // calls this whatever the mode was.
            if (barcode_scanner != null)
            {
                barcode_scanner.BarcodeEvent -= barcode_scanner_BarcodeEvent;
                barcode_scanner.closeScanner();
                barcode_scanner = null;
            }
        }
        #endregion

        #region --> 종료
        private const string BUSY_MESSAGE = "현재 동영상 촬영중이거나 처리중인 동영상 파일이 있습니다. 완료 후, 종료하시기 바랍니다.";

        /// <summary>
        /// 화면들은 메인폼보다 먼저 (MdiFormClosing) 닫히면서 카메라를 닫으므로, 닫기 (WM_CLOSE) 전에
        /// 촬영, 압축, 동기화 중인 화면이 있는지 확인하고 있으면 아무 화면도 닫지 않는다
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            const int WM_CLOSE = 0x0010;
            // Returning without base.WndProc discards the message, so neither FormClosing nor any
            // child closing event ever starts.
            if (m.Msg == WM_CLOSE && IsChildBusy())
            {
                RadMessageBox.Show(BUSY_MESSAGE, "", MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                return;
            }
            base.WndProc(ref m);
        }

        private bool IsChildBusy()
        {
            foreach (Form child in this.MdiChildren)
            {
                // A child that lacks one of these methods simply counts as not busy for that
                // check; the first true ends the search.
                foreach (string name in new string[] { "IsRecording", "IsCompressing", "IsFileSync" })
                {
                    MethodInfo method = child.GetType().GetMethod(name, Type.EmptyTypes);
                    if (method != null && (bool)method.Invoke(child, null))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // 화면이 스스로 종료를 취소한 경우
            if (e.Cancel)
            {
                RadMessageBox.Show(BUSY_MESSAGE, "", MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                return;
            }

            DisposeZebraBarcodeReader();
            DisposeZebraSerialBarcodeReader();
            DeleteUserSession();
        }

        /// <summary>
        /// 이번 로그인의 user_session 삭제 (남아 있으면 다른 PC 로그인시 이중접속으로 물어봄)
        /// </summary>
        private void DeleteUserSession()
        {
            // Failures are logged only, so a database error never blocks the application from
            // closing.
            try
            {
                // Only the row matching customer, user and this session id is removed, so sessions
                // from other logins remain.
                using (MySqlConnection connection = new MySqlConnection(GlobalValue.Database.SERVICE_CONNECTION_STRING))
                using (MySqlCommand command = new MySqlCommand("DELETE FROM user_session WHERE customer_id = @customer_id AND user_id = @user_id AND session_id = @session_id", connection))
                {
                    command.Parameters.AddWithValue("@customer_id", GlobalValue.Customer.ID);
                    command.Parameters.AddWithValue("@user_id", GlobalValue.Customer.LOGIN_USER);
                    command.Parameters.AddWithValue("@session_id", GlobalValue.Customer.SESSION_ID);
                    connection.Open();
                    command.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                log.Error(string.Format("로그인 세션 삭제 오류 : {0}", ex.Message));
            }
        }
        #endregion
    }
}
