/*
 * Drives the mini packing screens end to end through MainForm. Each test resets the shared
 * GlobalValue recording, scanner and browser flags, seeds sales_record and packing_record through
 * TestEnv.Sql, and opens a screen from the menu. It then feeds scans through
 * CCoreScannerClass.Feed or typed keystrokes, and reads or closes message boxes with Ui.Answer.
 * The fast-recording and browser flags decide which screen class opens, and tests assert that
 * class by full name before touching its private fields. Outcomes are read back from
 * packing_record and the .mp4 under SAVE_PATH. The WMS case runs WmsRun in a child process, and
 * CloseBrowser shuts any browser on the DevTools port.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using CoreScanner;
using IxnoRia.GlobalValues;
using Newtonsoft.Json.Linq;
using Telerik.WinControls.UI;
using Xunit;

namespace IxnoRia.Tests
{
    /// <summary>
    /// The mini packing screens as the program joins them: MainForm's 미니 포장 menu opens the screen of the
    /// fast-recording and Edge settings, the Zebra scanner (CoreScanner stand-in) scans into it.
    /// </summary>
    public class MiniPackingTests
    {
        /// <summary>
        /// DevTools HTTP endpoint on port 9222, the port the WMS test also finds in the launcher's
        /// arguments. CloseBrowser uses /json/version for the browser's websocket URL and polls
        /// /json to see whether the browser is still there.
        /// </summary>
        private const string DevTools = "http://localhost:9222/json";

        /// <summary>Behind the login (TestEnv.LogIn), with the order database on or off; the quota is set after this.</summary>
        private static void LogIn(bool orderDb)
        {
            // GlobalValue is static and shared by every test in the process, so each flag this
            // screen reads is set explicitly rather than inherited from an earlier test.
            TestEnv.LogIn();
            GlobalValue.Recording.USE_ORDER_DB = orderDb;
            // With auto stop on and STOP_TIMEOUT 10, the Media Foundation test meets the timer's
            // prompt, which names the 10 minutes.
            GlobalValue.Recording.USE_AUTO_STOP = true;
            GlobalValue.Recording.STOP_TIMEOUT = 10;
            GlobalValue.Recording.USE_VIDEO_SYNC = false;
            GlobalValue.Recording.USE_FINISH_WHEN_CHECK_ALL = false;
            // Local DB, product DB and WMS are off here. WmsRun switches WMS back on after calling
            // this.
            GlobalValue.Database.USE_LOCAL_DB = false;
            GlobalValue.Product.USE_PRODUCT_DB = false;
            GlobalValue.WMS.USE = false;
        }

        private static MainForm OpenMini(Ui ui, bool fast, bool edge)
        {
            // fast picks the camera engine. By the class names asserted below, false opens a
            // _DirectShow screen and true a _MediaFoundation2 one.
            TestEnv.UseCamera(fast);
            // With edge true the menu opens one of the Packing.*_Edge_* screens instead. Without a
            // reachable browser that screen reports it and closes, as
            // EdgeScreenRefusesWhenEdgeIsNotRunning shows.
            GlobalValue.EdgeBrowser.USE = edge;
            GlobalValue.Screen.USE_AUTO_POPUP_CLOSE = false;
            // Scanner mode 2 with a single scanner is the setup under which Scan's Feed reaches
            // the screen through MainForm. PackingTests uses mode 0 and calls the screen methods
            // directly.
            GlobalValue.BarcodeScanner.BACODE_SCANNER_MODE = 2;
            GlobalValue.BarcodeScanner.USE_ONE_SCANNER = true;
            // The recording writes into SAVE_PATH, so the folder must exist. Its value is whatever
            // login or an earlier test left.
            Directory.CreateDirectory(GlobalValue.Recording.SAVE_PATH);

            // MainForm is built and shown on the Ui thread, because WinForms controls must be used
            // from the thread that created them.
            MainForm main = ui.Run(() => { MainForm m = new MainForm(); m.Show(); return m; });
            // the screen may open with a message box: the menu is clicked from the message loop
            ui.Run(() => main.BeginInvoke(new Action(Forms.Get<ToolStripMenuItem>(main, "miniPackingMenuItem").PerformClick)));
            // Success is judged by an MDI child appearing, not by the Run returning, because the
            // click was only posted. The 90 gives the screen's slower start more room than the
            // default wait.
            ui.WaitFor(() => main.MdiChildren.Length > 0, 90);
            return main;
        }

        /// <summary>
        /// Always index 0: each MainForm here opens exactly one screen before it is closed.
        /// </summary>
        private static Form Child(Ui ui, MainForm main) => ui.Run(() => main.MdiChildren[0]);

        /// <summary>On the UI thread (in Ui.Run or Ui.WaitFor).</summary>
        private static bool Recording(Form child) => Forms.Is(child, "IsRecording");

        /// <summary>A scan: MainForm hands it to the screen from the message loop; returns once the screen took it.</summary>
        private static void Scan(MainForm main, string code)
        {
            // Feed hands the code to the scanner class. The Set posted afterwards runs only once
            // the message loop has worked through the messages queued before it, so the wait ends
            // after MainForm has passed the scan on. The limit is 30000 ms.
            CCoreScannerClass.Feed(code);
            using (ManualResetEventSlim taken = new ManualResetEventSlim())
            {
                main.BeginInvoke(new Action(taken.Set));
                Assert.True(taken.Wait(30000));
            }
        }

        /// <summary>A keyboard-wedge scan: the code typed into the box that has the focus, then Enter.</summary>
        private static void Type(Ui ui, Form child, string code) => ui.Run(() =>
        {
            // A form's ActiveControl stops at the outermost container. The loop walks nested
            // ContainerControls down to the innermost focused box, where a keyboard-wedge scan
            // would land.
            Control box = child.ActiveControl;
            while (box is ContainerControl inner && inner.ActiveControl != null) box = inner.ActiveControl;
            // The whole code is put into Text at once, and only Enter is sent as WM_CHAR (0x0102).
            // The box's key handling therefore sees Enter with the full code already present.
            box.Text = code;
            Forms.Send(box, 0x0102, (IntPtr)'\r');
        });

        /// <summary>
        /// Reads a private designer control by field name. The read goes through ui.Run because the
        /// control belongs to the UI thread.
        /// </summary>
        private static string Text(Ui ui, Form child, string name) => ui.Run(() => Forms.Get<Control>(child, name).Text);

        private static DataRow Row(string tracking)
        {
            // Packed queries packing_record by tracking number and type. The null for no rows is
            // what the cancel test asserts.
            DataTable rows = TestEnv.Packed(tracking, "포장");
            return rows.Rows.Count == 0 ? null : rows.Rows[0];
        }

        /// <summary>The finished video {SAVE_PATH}/{tracking}.mp4 (the compressor makes it from the .avi), its length by ffprobe.</summary>
        private static double VideoSeconds(string tracking)
        {
            string mp4 = Path.Combine(GlobalValue.Recording.SAVE_PATH, tracking + ".mp4");
            // Polls up to 60 × 500 ms = 30 s, because the .mp4 only appears after the screen's
            // conversion or sync. If it never appears, Duration is still called and the test fails
            // there.
            for (int i = 0; i < 60 && !File.Exists(mp4); i++) Thread.Sleep(500);
            return TestEnv.Duration(mp4);
        }

        private static void Close(Ui ui, MainForm main)
        {
            // Closing MainForm also closes its MDI children. IsDisposed shows the close went
            // through rather than being cancelled.
            ui.Run(() => main.Close());
            Assert.True(ui.Run(() => main.IsDisposed));
        }

        private static void Order(string tracking, params object[] lines)
        {
            // Earlier order lines for the same tracking number are removed so a rerun does not
            // double the grid.
            TestEnv.Sql("DELETE FROM sales_record WHERE customer_id = 'test' AND tracking_number = @p0", tracking);
            // lines holds (barcode, quantity) pairs, so i steps by 2. For example, (t, "8801001",
            // 2, "8801002", 1) inserts two rows at i = 0 and i = 2. The barcode fills both
            // product_code and product_barcode, and order_number is "O-" plus the tracking number.
            for (int i = 0; i < lines.Length; i += 2)
                TestEnv.Sql("INSERT INTO sales_record (customer_id, order_number, carrier_name, tracking_number, product_code, product_barcode, product_name, quantity, customer_name, customer_phone1) VALUES ('test', CONCAT('O-', @p0), 'CJ대한통운', @p0, @p1, @p1, '상품', @p2, '홍길동', '010-0000-0001')", tracking, lines[i], lines[i + 1]);
        }

        private static string NewTracking(string prefix)
        {
            // The prefix plus the time of day to the millisecond, e.g. "DS" + "143015123". That
            // text recurs on other days, so any packing_record row already using it is deleted
            // first.
            string tracking = prefix + DateTime.Now.ToString("HHmmssfff");
            TestEnv.Sql("DELETE FROM packing_record WHERE customer_id = 'test' AND tracking_number = @p0", tracking);
            return tracking;
        }

        [Fact]
        public void DirectShowRunChecksTheOrderAndLeavesRowAndVideo()
        {
            string tracking = NewTracking("DS");
            // Two order lines: 8801001 × 2 and 8801002 × 1, which the grid's two rows reflect.
            Order(tracking, "8801001", 2, "8801002", 1);
            LogIn(true);
            using (Ui ui = new Ui())
            {
                MainForm main = OpenMini(ui, false, false);
                Form child = Child(ui, main);
                Assert.Equal("IxnoRia.MiniPackingRecordForm_DirectShow", child.GetType().FullName);

                // The tracking number starts the recording. The customer label and grid are filled
                // from the sales_record rows.
                Scan(main, tracking);
                ui.WaitFor(() => Recording(child));
                Assert.Equal("홍길동", Text(ui, child, "customerNameLabel"));
                Assert.Equal(2, ui.Run(() => Forms.Get<RadGridView>(child, "productGridView").Rows.Count));

                // A barcode not on the order is refused with a box, and the recording continues.
                Scan(main, "9999999");
                Assert.Equal("주문 리스트에 없는 상품입니다. (9999999)", ui.Answer());
                // Two scans pack both units of 8801001. The third finds the line complete and is
                // refused.
                Scan(main, "8801001");
                Scan(main, "8801001");
                Scan(main, "8801001");
                Assert.Equal("이미 포장이 완료된 상품입니다. (8801001)", ui.Answer());
                // With the serial box focused, the next scan goes there and ends up in
                // packing_record.serial.
                ui.Run(() => Forms.Get<RadTextBox>(child, "serialTextBox").Focus());
                Scan(main, "SN-001");
                // Rescanning the tracking number only finishes a complete order. 8801002 is still
                // unpacked, so a box refuses it.
                Scan(main, tracking);
                Assert.Equal("아직 포장이 완료되지 않은 주문이 존재 합니다.", ui.Answer());
                Scan(main, "8801002");
                // The 1.5 s pause gives the video enough length for the VideoSeconds > 1 check.
                Thread.Sleep(1500);
                // With every line packed, the tracking number now stops the recording.
                Scan(main, tracking);
                ui.WaitFor(() => !Recording(child));

                Assert.True(VideoSeconds(tracking) > 1);
                DataRow row = Row(tracking);
                Assert.Equal(tracking + ".mp4", row["file_name"]);
                Assert.Equal("SN-001", row["serial"]);
                Assert.Equal("O-" + tracking, row["order_number"]);
                Assert.NotEqual(DBNull.Value, row["record_time"]);
                // The DirectShow screen's compressor turns the .avi into the .mp4. The test waits
                // for it before closing MainForm.
                ui.WaitFor(() => !(bool)child.GetType().GetMethod("IsCompressing").Invoke(child, null));
                Close(ui, main);
            }
        }

        [Fact]
        public void MediaFoundationRunStopsByItselfWithSizeAndLength()
        {
            string tracking = NewTracking("MF");
            // A single line of quantity 3, so the grid's first row is the one checked.
            Order(tracking, "8802001", 3);
            LogIn(true);
            using (Ui ui = new Ui())
            {
                MainForm main = OpenMini(ui, true, false);
                Form child = Child(ui, main);
                Assert.Equal("IxnoRia.MiniPackingRecordForm_MediaFoundation2", child.GetType().FullName);

                Scan(main, tracking);
                ui.WaitFor(() => Recording(child));
                // After this code the first line's 포장 column holds the full 3, read straight from
                // the grid's DataTable.
                Scan(main, "2016090600001");
                Assert.Equal(3, ui.Run(() => (int)((DataTable)Forms.Get<RadGridView>(child, "productGridView").DataSource).Rows[0]["포장"]));
                // These two scans are not asserted; the recording goes on until the timer.
                Scan(main, "2016090600002");
                Scan(main, "2016090600001");
                // the auto-stop timer (STOP_TIMEOUT minutes), shortened
                Thread.Sleep(2000);
                // After 2 s of recording, the auto-stop timer's interval is cut to 100 ms. Its
                // tick, which would otherwise come after STOP_TIMEOUT minutes, then fires almost
                // at once. Answering OK to its prompt ends the recording.
                ui.Run(() => Forms.Get<System.Windows.Forms.Timer>(child, "recording_timer").Interval = 100);
                Assert.Equal("지정된 최대 레코딩 시간 (10분) 되었습니다. 레코딩을 종료하시겠습니까?", ui.Answer(DialogResult.OK));
                ui.WaitFor(() => !Recording(child));

                Assert.True(VideoSeconds(tracking) > 1);
                DataRow row = Row(tracking);
                Assert.Equal(tracking + ".mp4", row["file_name"]);
                // Only the Media Foundation screens are checked for file_size and file_duration. A
                // duration starting 00:00:0 means under ten seconds.
                Assert.True((long)row["file_size"] > 0);
                Assert.StartsWith("00:00:0", (string)row["file_duration"]);
                Close(ui, main);
            }
        }

        [Fact]
        public void MediaFoundationScreenStartsOnTheFirstScanAfterAFinishByRescan()
        {
            string first = NewTracking("MR"), next = NewTracking("MS");
            // With the order database off there is no order lookup, so a bare tracking number
            // starts a recording.
            LogIn(false);
            using (Ui ui = new Ui())
            {
                MainForm main = OpenMini(ui, true, false);
                Form child = Child(ui, main);
                Type(ui, child, first);
                ui.WaitFor(() => Recording(child));
                Thread.Sleep(1000);
                // The same number typed again finishes the recording, since there are no order
                // lines to complete.
                Type(ui, child, first);
                ui.WaitFor(() => !Recording(child));
                Type(ui, child, next);
                // Checked at once rather than with WaitFor: the first scan after a finish must
                // start the new recording straight away.
                Assert.True(ui.Run(() => Recording(child)));
                // The same code that, in the toggle test, ends a recording leaving no row and no
                // file. Here the test only waits until the screen is no longer busy before
                // closing.
                Type(ui, child, "2016090600006");
                ui.WaitFor(() => !Forms.Busy(child), 90);
                Close(ui, main);
            }
        }

        [Fact]
        public void StartIsRefusedForReturnsMissingOrdersUsedQuotaAndKeptVideos()
        {
            string returned = NewTracking("RT"), missing = NewTracking("NO"), kept = NewTracking("KP");
            // A return-type row for one number and a packing row with record_time set for another.
            // The third number has neither a row nor an order.
            TestEnv.Sql("INSERT INTO packing_record (customer_id, user_id, type, tracking_number) VALUES ('test', 'tester', '반품', @p0)", returned);
            TestEnv.Sql("INSERT INTO packing_record (customer_id, user_id, type, tracking_number, record_time) VALUES ('test', 'tester', '포장', @p0, NOW())", kept);
            Order(kept, "8803001", 1);
            LogIn(true);
            using (Ui ui = new Ui())
            {
                MainForm main = OpenMini(ui, false, false);
                Form child = Child(ui, main);
                Scan(main, returned);
                // Each refusal comes as a message box naming the case. For the kept video the box
                // asks, and No leaves the screen idle.
                Assert.Equal(string.Format("해당 송장번호 ({0}) 에 대한 반품 동영상이 존재합니다.", returned), ui.Answer());
                Scan(main, missing);
                Assert.Equal(string.Format("해당 주문이 존재하지 않습니다.  (송장번호 : {0})", missing), ui.Answer());
                Scan(main, kept);
                Assert.Equal("해당 송장번호에 대한 포장 동영상이 존재합니다. 다시 촬영하시겠습니까?", ui.Answer(DialogResult.No));
                Assert.False(ui.Run(() => Recording(child)));
                // MainForm is closed and reopened because the quota is counted when the screen
                // opens.
                Close(ui, main);

                // the monthly quota (counted when the screen opens) used up
                GlobalValue.Recording.MAX_PACKING_COUNT = Convert.ToInt32(TestEnv.Sql("SELECT COUNT(seq) FROM packing_record WHERE customer_id = 'test' AND record_time >= DATE_FORMAT(NOW(), '%Y-%m-01')").Rows[0][0]);
                main = OpenMini(ui, false, false);
                Scan(main, missing);
                Assert.Equal(string.Format("사용 가능한 포장 촬영 횟수를 모두 사용하였습니다. ({0}회)", GlobalValue.Recording.MAX_PACKING_COUNT), ui.Answer());
                Assert.False(ui.Run(() => Recording(main.MdiChildren[0])));
                Close(ui, main);
            }
        }

        [Fact]
        public void EdgeToggleShowsTheOrderListAndCancelRemovesRowAndFile()
        {
            string tracking = NewTracking("EM");
            Order(tracking, "8804001", 1);
            LogIn(true);
            using (Ui ui = new Ui())
            {
                MainForm main = OpenMini(ui, true, true);
                Form child = Child(ui, main);
                Assert.Equal("IxnoRia.Packing.MiniPackingRecordForm_Edge_MediaFoundation2", child.GetType().FullName);
                // The order-check toggle resizes the screen: 800 high with the order list, 450
                // without.
                RadToggleSwitch toggle = ui.Run(() => Forms.Get<RadToggleSwitch>(child, "checkOrderToggleSwitch"));
                Assert.Equal(800, ui.Run(() => child.Height));
                ui.Run(() => toggle.Value = false);
                Assert.Equal(450, ui.Run(() => child.Height));
                ui.Run(() => toggle.Value = true);
                Assert.Equal(800, ui.Run(() => child.Height));

                Scan(main, tracking);
                ui.WaitFor(() => Recording(child));
                // The change during a recording is posted so the refusal box can be answered. The
                // toggle is then found still on.
                ui.Run(() => child.BeginInvoke(new Action(() => toggle.Value = false)));
                Assert.Equal("동영상 촬영중에는 검수모드 설정을 변경할 수 없습니다.", ui.Answer());
                Assert.True(ui.Run(() => toggle.Value));

                // After 1 s of video, the code scanned here ends the recording with neither a
                // packing_record row nor an .mp4 left.
                Thread.Sleep(1000);
                Scan(main, "2016090600006");
                ui.WaitFor(() => !Recording(child));
                Assert.Null(Row(tracking));
                Assert.False(File.Exists(Path.Combine(GlobalValue.Recording.SAVE_PATH, tracking + ".mp4")));
                Close(ui, main);
            }
        }

        [Fact]
        public void EdgeScreenReadsTheTrackingNumberFromTheOpenPage()
        {
            string tracking = NewTracking("WEB");
            LogIn(false);
            HttpListener page = new HttpListener();
            // The port is derived from the process id and falls in 20000 to 39999. For example,
            // pid 45123 gives 20000 + 5123 = 25123.
            int port = 20000 + Process.GetCurrentProcess().Id % 20000;
            page.Prefixes.Add(string.Format("http://localhost:{0}/", port));
            page.Start();
            // The background thread answers every request with the same page, whatever the path,
            // so /order resolves. Exceptions are swallowed, including the one GetContext throws
            // once Stop is called, and IsListening then ends the loop.
            new Thread(() =>
            {
                while (page.IsListening)
                {
                    try
                    {
                        HttpListenerContext context = page.GetContext();
                        // The number appears both as the span's text and as its data-no attribute.
                        // The screen is set up to read the attribute.
                        byte[] html = Encoding.UTF8.GetBytes("<html><body><h1>주문</h1><div id='order'>송장번호 <span class='no' data-no='" + tracking + "'>" + tracking + "</span></div></body></html>");
                        context.Response.ContentType = "text/html; charset=utf-8";
                        context.Response.OutputStream.Write(html, 0, html.Length);
                        context.Response.Close();
                    }
                    catch (Exception) { }
                }
            }) { IsBackground = true }.Start();
            // as user_edge_xpath gives them at the login
            GlobalValue.EdgeBrowser.URL = string.Format("http://localhost:{0}/order", port);
            // XPATH locates the order div, NODE the span inside it, and ATTRIBUTE names the value
            // taken from it: the tracking number.
            GlobalValue.EdgeBrowser.XPATH = "//div[@id='order']";
            GlobalValue.EdgeBrowser.NODE = "//span";
            GlobalValue.EdgeBrowser.ATTRIBUTE = "data-no";
            // the user starts the browser with IxnoRiaEdge.exe, on the order page
            Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "IxnoRiaEdge.exe") + "\" " + GlobalValue.EdgeBrowser.URL) { UseShellExecute = false }).WaitForExit();
            try
            {
                using (Ui ui = new Ui())
                {
                    MainForm main = OpenMini(ui, false, true);
                    Form child = Child(ui, main);
                    Assert.Equal("IxnoRia.Packing.MiniPackingRecordForm_Edge_DirectShow", child.GetType().FullName);

                    // the record button with an empty tracking box reads the page
                    ui.Run(() => child.BeginInvoke(new Action(Forms.Get<RadButton>(child, "recordingButton").PerformClick)));
                    ui.WaitFor(() => Recording(child));
                    // The recording label shows the page's number after a dot.
                    Assert.Equal("● " + tracking, Text(ui, child, "recordingLabel"));
                    Thread.Sleep(1500);
                    // The code that ends the recording here, as it does in WmsRun.
                    Scan(main, "2016090600005");
                    ui.WaitFor(() => !Recording(child));
                    Assert.True(VideoSeconds(tracking) > 1);
                    Assert.Equal(tracking + ".mp4", Row(tracking)["file_name"]);

                    // the lookup code from the scanner reads the page too (here: the video exists, not again)
                    Scan(main, "2016090600004");
                    Assert.Equal("해당 송장번호에 대한 포장 동영상이 존재합니다. 다시 촬영하시겠습니까?", ui.Answer(DialogResult.No));
                    // No row is kept under the lookup code itself: the page's number was used in
                    // its place.
                    Assert.Null(Row("2016090600004"));

                    // An XPath that matches nothing makes the record button show the element
                    // error.
                    GlobalValue.EdgeBrowser.XPATH = "//div[@id='nothing']";
                    ui.Run(() => child.BeginInvoke(new Action(Forms.Get<RadButton>(child, "recordingButton").PerformClick)));
                    Assert.Equal("엘리먼트 오류가 발생하였습니다.", ui.Answer());
                    // A URL with no page open in the browser gives a box naming that URL on a
                    // second line.
                    GlobalValue.EdgeBrowser.URL = "http://localhost:1/";
                    ui.Run(() => child.BeginInvoke(new Action(Forms.Get<RadButton>(child, "recordingButton").PerformClick)));
                    Assert.Equal("해당 페이지가 Edge Browser가 열려 있지 않습니다.\n(http://localhost:1/)", ui.Answer());
                    Assert.False(ui.Run(() => Recording(child)));
                    // The test waits for the processing label to hide before closing.
                    ui.WaitFor(() => !Forms.Get<RadLabel>(child, "InProcessingLabel").Visible);
                    Close(ui, main);
                }
            }
            finally
            {
                // Runs whether or not the test passed, so no browser is left on port 9222 for the
                // other tests.
                CloseBrowser();
                page.Stop();
            }
        }

        [Fact]
        public void EdgeScreenRefusesWhenEdgeIsNotRunning()
        {
            LogIn(false);
            // With no browser on the DevTools port, opening the browser screen shows a box, and
            // the screen then closes, leaving no MDI child.
            CloseBrowser();
            using (Ui ui = new Ui())
            {
                MainForm main = OpenMini(ui, false, true);
                Assert.Equal("Edge Browser가 실행되지 않았거나 오류가 발생하였습니다.\nEdge Browser를 종료하고 IxnoRiaEdge.exe 로 다시 실행시켜 주세요", ui.Answer());
                ui.WaitFor(() => main.MdiChildren.Length == 0);
                Close(ui, main);
            }
        }

        /// <summary>
        /// The screens load the WMS plugin from beside the program (Application.StartupPath: under the test host, the
        /// host's folder), so this run (WmsRun) goes on in a process of its own.
        /// </summary>
        [Fact]
        public void EdgeScreensWithTheWmsPluginStartEdgeAndReportTheFinishedOrders()
        {
            // Any browser left from another test is shut first, so the one checked later is the
            // one this run started.
            CloseBrowser();
            // The test's WMS folder: order JSON files are written under orders, and updates.log is
            // read back. The log is deleted so that exactly two lines can be counted.
            string folder = Path.Combine(TestEnv.Folder, "wms"), tracking = NewTracking("WMS");
            Directory.CreateDirectory(Path.Combine(folder, "orders"));
            File.Delete(Path.Combine(folder, "updates.log"));
            // Two orders, tracking + "A" and tracking + "B", each with one product 8805001.
            foreach (string box in new[] { "A", "B" })
            {
                File.WriteAllText(Path.Combine(folder, "orders", tracking + box + ".json"), "{\"OrderNumber\":\"W-" + box + "\",\"Carrier\":\"CJ대한통운\",\"Customer\":{\"Name\":\"홍길동\"},"
                    + "\"Product\":[{\"Code\":\"P1\",\"Barcode\":\"8805001\",\"Name\":\"머그컵\",\"Quantity\":1}]}");
            }
            try
            {
                // IxnoRiaEdge.exe, started by the screen, wrote how it started Chromium
                string output = TestEnv.RunChild("mini-wms", tracking, folder, "WEB");
                Assert.Contains("--remote-debugging-port=9222", output);
                Assert.EndsWith("True", output);
            }
            finally
            {
                CloseBrowser();
            }
            // One update line per order. A's uses the Type/OrderNumber/…/TrackingNumber layout,
            // and B's has OrderNumber as an array, matching the two screen kinds WmsRun uses.
            string[] updates = File.ReadAllLines(Path.Combine(folder, "updates.log"));
            Assert.Equal(2, updates.Length);
            Assert.Contains("\"Type\":\"포장\",\"OrderNumber\":\"W-A\",\"ConfirmNumber\":\"\",\"Market\":\"\",\"Carrier\":\"CJ대한통운\",\"TrackingNumber\":\"" + tracking + "A\"", updates[0]);
            Assert.Contains("\"OrderNumber\":[\"W-B\"]", updates[1]);
            Assert.Equal(tracking + "A.mp4", Row(tracking + "A")["file_name"]);
            Assert.Equal("홍길동", Row(tracking + "B")["customer_name"]);
        }

        /// <summary>
        /// In the WMS process: the Media Foundation Edge screen (the plugin's Edge check starts IxnoRiaEdge.exe), then the
        /// DirectShow one (the plugin's older Customer/Update calls); writes whether the second video came out.
        /// </summary>
        public static int WmsRun(string tracking)
        {
            LogIn(false);
            // WMS is switched on after LogIn, which turns it off.
            GlobalValue.WMS.USE = GlobalValue.WMS.ENABLE = true;
            GlobalValue.WMS.CODE = "TESTWMS";
            GlobalValue.WMS.ID = "test";
            using (Ui ui = new Ui())
            {
                // First the Media Foundation browser screen for order A: its product is scanned,
                // then the finishing code.
                MainForm main = OpenMini(ui, true, true);
                Form child = Child(ui, main);
                Scan(main, tracking + "A");
                ui.WaitFor(() => Recording(child));
                Scan(main, "8805001");
                Scan(main, "2016090600005");
                ui.WaitFor(() => !Recording(child));
                Close(ui, main);

                // Then the DirectShow browser screen for order B, finished without a product scan.
                // The 1.5 s pause gives the video its length.
                main = OpenMini(ui, false, true);
                child = Child(ui, main);
                Scan(main, tracking + "B");
                ui.WaitFor(() => Recording(child));
                Thread.Sleep(1500);
                Scan(main, "2016090600005");
                ui.WaitFor(() => !Recording(child));
                // Writes True or False to the console, which the parent reads through RunChild.
                Console.Write(VideoSeconds(tracking + "B") > 1);
                ui.WaitFor(() => !Forms.Get<RadLabel>(child, "InProcessingLabel").Visible);
                Close(ui, main);
            }
            // The child's exit code.
            return 0;
        }

        /// <summary>Closes the browser on the DevTools port (Browser.close), as started by IxnoRiaEdge.exe.</summary>
        private static void CloseBrowser()
        {
            try
            {
                // /json/version gives webSocketDebuggerUrl, the browser-level target that accepts
                // Browser.close.
                string version = new WebClient().DownloadString(DevTools + "/version");
                ClientWebSocket socket = new ClientWebSocket();
                socket.ConnectAsync(new Uri((string)JObject.Parse(version)["webSocketDebuggerUrl"]), CancellationToken.None).Wait();
                // Sends the DevTools protocol Browser.close command as a single text frame.
                socket.SendAsync(new ArraySegment<byte>(Encoding.UTF8.GetBytes("{\"id\":1,\"method\":\"Browser.close\"}")), WebSocketMessageType.Text, true, CancellationToken.None).Wait();
                // Polls /json every 500 ms, up to 20 times (10 s). Once the browser has gone, the
                // download throws WebException and the wait ends. With no browser at the start,
                // the first download throws and nothing is sent.
                for (int i = 0; i < 20; i++)
                {
                    Thread.Sleep(500);
                    new WebClient().DownloadString(DevTools);
                }
            }
            catch (WebException) { }
        }
    }
}
