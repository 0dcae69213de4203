/*
 * Drives the full packing screen. Each test calls Settings to reset the shared GlobalValue flags
 * and take a new tracking number, then seeds sales_record, product_list or packing_record through
 * TestEnv.Sql. It opens the screen from MainForm's menu and calls the screen's public
 * InputTrackingNumber and InputBarcode by reflection instead of going through a scanner. Reads run
 * in Ui.Run because the controls belong to the UI thread. Calls that raise a message box are
 * posted with BeginInvoke so Ui.Answer can read and close it. Results are checked in
 * packing_record and the videos folder, and the WMS case runs WmsRun in a child process.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using IxnoRia.GlobalValues;
using Telerik.WinControls.UI;
using Xunit;

namespace IxnoRia.Tests
{
    /// <summary>
    /// The packing screen as MainForm's 포장 menu opens it (Media Foundation or DirectShow by the fast-recording
    /// setting), fed by the scanner path (InputTrackingNumber / InputBarcode) and its buttons.
    /// </summary>
    public class PackingTests
    {
        /// <summary>
        /// Videos go under the test folder; Settings points SAVE_PATH here.
        /// </summary>
        private static readonly string Videos = Path.Combine(TestEnv.Folder, "videos");

        /// <summary>Signed in, the stand-in's camera for the engine, no order source (whatever other tests left set).</summary>
        private static string Settings(bool fast)
        {
            // GlobalValue is static and MiniPackingTests changes it too, so every flag the screen
            // reads is reset here. Tests then switch single ones back on.
            TestEnv.LogIn();
            GlobalValue.Database.USE_LOCAL_DB = false;
            // Mode 0 here, where the mini tests use 2. Scans reach this screen only through the
            // direct method calls.
            GlobalValue.BarcodeScanner.BACODE_SCANNER_MODE = 0;
            GlobalValue.Recording.SAVE_PATH = Directory.CreateDirectory(Videos).FullName;
            GlobalValue.Recording.USE_VIDEO_SYNC = false;
            GlobalValue.Recording.USE_AUTO_STOP = true;
            GlobalValue.Recording.STOP_TIMEOUT = 10;
            TestEnv.UseCamera(fast);
            GlobalValue.Recording.USE_ORDER_DB = false;
            GlobalValue.Recording.USE_FINISH_WHEN_CHECK_ALL = false;
            GlobalValue.Product.USE_PRODUCT_DB = false;
            GlobalValue.WMS.USE = false;
            GlobalValue.WMS.ENABLE = false;
            // The tracking number is "PK" plus the time of day to the millisecond, e.g.
            // PK143015123. Unlike MiniPackingTests.NewTracking, no earlier row is deleted.
            return "PK" + DateTime.Now.ToString("HHmmssfff");
        }

        private static Form Open(Ui ui)
        {
            MainForm main = ui.Run(() =>
            {
                MainForm m = new MainForm();
                m.Show();
                // The menu click runs in the same Ui.Run as Show, so the handler runs on the UI
                // thread before MainForm is returned.
                Forms.Get<ToolStripMenuItem>(m, "packingMenuItem").PerformClick();
                return m;
            });
            // Waits until the MDI child is visible, then a fixed extra second before the screen is
            // used.
            ui.WaitFor(() => main.ActiveMdiChild != null && main.ActiveMdiChild.Visible);
            Thread.Sleep(1000);
            return ui.Run(() => main.ActiveMdiChild);
        }

        /// <summary>
        /// Finds public instance methods only. A wrong name gives null, and Invoke then fails with
        /// NullReferenceException.
        /// </summary>
        private static object Call(Form form, string method, params object[] args) => form.GetType().GetMethod(method).Invoke(form, args);

        /// <summary>A scanned code, as MainForm hands it to the active screen.</summary>
        private static void Scan(Ui ui, Form form, string method, string code) => ui.Run(() => Call(form, method, code));

        /// <summary>The same, posted: for a scan that opens a box (answered with Ui.Answer).</summary>
        private static void Post(Ui ui, Form form, string method, string code) =>
            ui.Run(() => form.BeginInvoke(new Action(() => Call(form, method, code))));

        private static bool Recording(Ui ui, Form form) => ui.Run(() => Forms.Is(form, "IsRecording"));

        private static void Click(Ui ui, Form form, string button) => ui.Run(() => Forms.Get<RadButton>(form, button).PerformClick());

        /// <summary>A key pressed with the focus in the product box: the key message as the box receives it.</summary>
        private static void Key(Ui ui, Form form, Keys key) => ui.Run(() =>
        {
            // The box gets focus, then WM_KEYDOWN (0x0100) with the key code, as the box would
            // receive a function key.
            RadTextBox box = Forms.Get<RadTextBox>(form, "barcodeTBox");
            box.Focus();
            Forms.Send(box, 0x0100, (IntPtr)key);
        });

        /// <summary>
        /// The screen's product_dt is copied on the UI thread, so the test reads a snapshot. In the
        /// tests, ItemArray.Skip(3) is the pair (수량, 포장).
        /// </summary>
        private static DataTable Grid(Ui ui, Form form) => ui.Run(() => Forms.Get<DataTable>(form, "product_dt").Copy());

        /// <summary>Waits for the DirectShow screen's compressor / the Media Foundation screen's sync, then closes the screen.</summary>
        private static void Close(Ui ui, Form form)
        {
            // Waits up to 90 for the compressor or sync. Busy is false on a screen that has
            // neither method.
            ui.WaitFor(() => !Forms.Busy(form), 90);
            ui.Run(() => form.Close());
        }

        private static void Order(string tn, string code, string barcode, string name, int quantity)
        {
            // One order line per call. A tracking number may get several, all with order_number
            // "ORD-" + tn.
            TestEnv.Sql("INSERT INTO sales_record (customer_id, order_number, carrier_name, tracking_number, product_code, product_barcode, product_name, quantity, customer_name, customer_phone1) VALUES (@p0, @p1, 'CJ', @p2, @p3, @p4, @p5, @p6, '김포장', '010-1234-5678')",
                GlobalValue.Customer.ID, "ORD-" + tn, tn, code, barcode, name, quantity);
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void OrderIsScannedAndFinishedOnEachEngine(bool fast)
        {
            string tn = Settings(fast);
            // Order DB, finish-when-all-checked and product DB on. The grid then shows
            // product_list's name "은 티스푼" for C2 instead of the order's "티스푼".
            GlobalValue.Recording.USE_ORDER_DB = true;
            GlobalValue.Recording.USE_FINISH_WHEN_CHECK_ALL = true;
            GlobalValue.Product.USE_PRODUCT_DB = true;
            Order(tn, "C1-" + tn, "881" + tn, "머그컵", 2);
            Order(tn, "C2-" + tn, "882" + tn, "티스푼", 1);
            TestEnv.Sql("INSERT INTO product_list (customer_id, code, barcode, name) VALUES (@p0, @p1, '', '은 티스푼')", GlobalValue.Customer.ID, "C2-" + tn);
            using (Ui ui = new Ui())
            {
                Form form = Open(ui);
                Scan(ui, form, "InputTrackingNumber", tn);
                // InputTrackingNumber starts the recording before it returns, so the flag is true
                // right after the call.
                Assert.True(Recording(ui, form));
                Assert.Equal("김포장", ui.Run(() => Forms.Get<RadTextBox>(form, "customerTBox").Text));
                DataTable grid = Grid(ui, form);
                Assert.Equal(new[] { "머그컵", "은 티스푼" }, grid.Rows.Cast<DataRow>().Select(r => (string)r["상품명"]));
                // another tracking number during the recording is refused and leaves the recording's own
                Post(ui, form, "InputTrackingNumber", tn + "Y");
                Assert.Equal("이미 포장 동영상이 촬영중입니다.", ui.Answer());
                Assert.Equal(tn, ui.Run(() => Forms.Get<RadTextBox>(form, "trackingNumberTBox").Text));

                // a suffix of the barcode is enough; each scan moves one unit from 수량 to 포장
                Scan(ui, form, "InputBarcode", "1" + tn);
                Scan(ui, form, "InputBarcode", "881" + tn);
                Assert.Equal(new object[] { 0, 2 }, Grid(ui, form).Rows[0].ItemArray.Skip(3));
                // The pause gives the video more than the one second the duration check needs.
                Thread.Sleep(1500);
                // the last unit finishes on its own (USE_FINISH_WHEN_CHECK_ALL)
                Scan(ui, form, "InputBarcode", "882" + tn);
                Assert.False(Recording(ui, form));

                string mp4 = Path.Combine(Videos, tn + ".mp4");
                // The .mp4 appears only after finishing. Close waits for the engine to settle
                // before the length is read.
                ui.WaitFor(() => File.Exists(mp4), 90);
                Close(ui, form);
                Assert.True(TestEnv.Duration(mp4) > 1);
                DataRow row = TestEnv.Packed(tn).Rows.Cast<DataRow>().Single();
                Assert.Equal(tn + ".mp4", row["file_name"]);
                Assert.NotEqual(DBNull.Value, row["record_time"]);
                Assert.Equal("ORD-" + tn, row["order_number"]);
                Assert.Equal("김포장", row["customer_name"]);
                // Only the Media Foundation screen fills file_size and file_duration.
                if (fast)
                {
                    Assert.True(Convert.ToInt64(row["file_size"]) > 0);
                    Assert.StartsWith("00:00:0", (string)row["file_duration"]);
                }
            }
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void CancelLeavesNeitherRowNorFile(bool fast)
        {
            string tn = Settings(fast);
            using (Ui ui = new Ui())
            {
                Form form = Open(ui);
                Scan(ui, form, "InputTrackingNumber", tn);
                // A packing_record row exists from the moment recording starts; the cancel must
                // remove it.
                Assert.Single(TestEnv.Packed(tn).Rows);
                // During recording, the capture file is the .mp4 for Media Foundation and the .avi
                // for DirectShow.
                string capture = Path.Combine(Videos, tn + (fast ? ".mp4" : ".avi"));
                ui.WaitFor(() => File.Exists(capture));
                // Media Foundation is cancelled by scanning this code, DirectShow by its cancel
                // button.
                if (fast) Scan(ui, form, "InputBarcode", "2016090600006");
                else Click(ui, form, "cancelButton");

                Assert.False(Recording(ui, form));
                Assert.Empty(TestEnv.Packed(tn).Rows);
                // The capture file is deleted, and no .mp4 is produced from it.
                ui.WaitFor(() => !File.Exists(capture));
                Assert.False(File.Exists(Path.Combine(Videos, tn + ".mp4")));
                Close(ui, form);
            }
        }

        [Fact]
        public void PackAllAndUnpackAllMoveTheCurrentLine()
        {
            string tn = Settings(true);
            GlobalValue.Recording.USE_ORDER_DB = true;
            Order(tn, "C1-" + tn, "881" + tn, "머그컵", 3);
            Order(tn, "C2-" + tn, "882" + tn, "티스푼", 1);
            using (Ui ui = new Ui())
            {
                Form form = Open(ui);
                Scan(ui, form, "InputTrackingNumber", tn);
                Scan(ui, form, "InputBarcode", "881" + tn);
                // (수량, 포장) of the first line, which starts at (3, 0).
                Func<object[]> line = () => Grid(ui, form).Rows[0].ItemArray.Skip(3).ToArray();
                // One scan moves one unit: (3, 0) becomes (2, 1).
                Assert.Equal(new object[] { 2, 1 }, line());
                // After this code the line reads (0, 3), and after the next (3, 0).
                Scan(ui, form, "InputBarcode", "2016090600001");
                Assert.Equal(new object[] { 0, 3 }, line());
                Scan(ui, form, "InputBarcode", "2016090600002");
                Assert.Equal(new object[] { 3, 0 }, line());
                // The button packs the current line only: the second line keeps 수량 1.
                Click(ui, form, "packAllButton");
                Assert.Equal(new object[] { 0, 3 }, line());
                Assert.Equal(1, Grid(ui, form).Rows[1]["수량"]);

                // the tracking number again finishes only a complete order
                Post(ui, form, "InputBarcode", tn);
                Assert.Equal("아직 포장이 완료되지 않은 주문이 존재 합니다.", ui.Answer());
                Assert.True(Recording(ui, form));
                Click(ui, form, "unpackAllButton");
                Assert.Equal(new object[] { 3, 0 }, line());

                // This code finishes the recording even with the order unpacked, and the row gets
                // the video's file name.
                Scan(ui, form, "InputBarcode", "2016090600005");
                Assert.False(Recording(ui, form));
                Assert.Equal(tn + ".mp4", TestEnv.Packed(tn).Rows[0]["file_name"]);
                Close(ui, form);
            }
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void FunctionKeysDoWhatTheButtonsDo(bool fast)
        {
            string tn = Settings(fast);
            GlobalValue.Recording.USE_ORDER_DB = true;
            // tn and tn + "X" both order product C1, so the second recording's grid has a line to
            // act on.
            Order(tn, "C1-" + tn, "881" + tn, "머그컵", 2);
            Order(tn + "X", "C1-" + tn, "881" + tn, "머그컵", 1);
            using (Ui ui = new Ui())
            {
                Form form = Open(ui);
                Scan(ui, form, "InputTrackingNumber", tn);
                Func<object[]> line = () => Grid(ui, form).Rows[0].ItemArray.Skip(3).ToArray();
                // F7 gives (0, 2) and F8 gives (2, 0), the same moves as the pack-all and
                // unpack-all buttons.
                Key(ui, form, Keys.F7);
                Assert.Equal(new object[] { 0, 2 }, line());
                Key(ui, form, Keys.F8);
                Assert.Equal(new object[] { 2, 0 }, line());
                Thread.Sleep(1500);
                // F9 finishes the recording and sets record_time.
                Key(ui, form, Keys.F9);
                Assert.False(Recording(ui, form));
                Assert.NotEqual(DBNull.Value, TestEnv.Packed(tn).Rows[0]["record_time"]);
                ui.WaitFor(() => File.Exists(Path.Combine(Videos, tn + ".mp4")), 90);

                // A second recording on the same screen, later cancelled with F10.
                Scan(ui, form, "InputTrackingNumber", tn + "X");
                Assert.True(Recording(ui, form));
                Key(ui, form, Keys.F10);
                Assert.False(Recording(ui, form));
                Assert.Empty(TestEnv.Packed(tn + "X").Rows);
                Close(ui, form);
                // Cancelling the second recording leaves the first video in place.
                Assert.True(File.Exists(Path.Combine(Videos, tn + ".mp4")));
            }
        }

        [Fact]
        public void SerialNumbersAreKeptOnceAndStored()
        {
            string tn = Settings(false);
            using (Ui ui = new Ui())
            {
                Form form = Open(ui);
                Scan(ui, form, "InputTrackingNumber", tn);
                // no order source: a scanned item makes its own line
                Scan(ui, form, "InputBarcode", "ITEM-" + tn);
                // Without an order, the scanned item becomes a line of (code, 0, 1): nothing left,
                // one packed.
                Assert.Equal(new object[] { "ITEM-" + tn, 0, 1 }, Grid(ui, form).Rows[0].ItemArray.Skip(2));
                // SN-1 is added. The same serial, re-entered and posted, is refused with a box.
                ui.Run(() => { Forms.Get<RadTextBox>(form, "serialTextBox").Text = "SN-1"; Forms.Get<RadButton>(form, "serialBtn").PerformClick(); });
                ui.Run(() => Forms.Get<RadTextBox>(form, "serialTextBox").Text = "SN-1");
                ui.Run(() => form.BeginInvoke(new Action(() => Forms.Get<RadButton>(form, "serialBtn").PerformClick())));
                Assert.Equal("이미 등록된 시리얼 번호입니다. (SN-1)", ui.Answer());
                ui.Run(() => { Forms.Get<RadTextBox>(form, "serialTextBox").Text = "SN-2"; Forms.Get<RadButton>(form, "serialBtn").PerformClick(); });
                // Only the two distinct serials reach the drop-down.
                Assert.Equal(2, ui.Run(() => Forms.Get<RadCheckedDropDownList>(form, "serialCheckedDropDownList").Items.Count));

                Click(ui, form, "finishButton");
                Assert.False(Recording(ui, form));
                // Serials are stored comma-joined, in the order they were added.
                Assert.Equal("SN-1,SN-2", TestEnv.Packed(tn).Rows[0]["serial"]);
                Close(ui, form);
            }
        }

        [Fact]
        public void MonthlyQuotaRefusesANewVideo()
        {
            string tn = Settings(true);
            // A new customer id, so only the OLD row inserted below counts against the quota of 1.
            GlobalValue.Customer.ID = "quota" + tn;
            GlobalValue.Recording.MAX_PACKING_COUNT = 1;
            // a video from the last day of this month counts
            TestEnv.Sql("INSERT INTO packing_record (customer_id, type, tracking_number, record_time) VALUES (@p0, '포장', 'OLD', LAST_DAY(NOW()) + INTERVAL 12 HOUR)", GlobalValue.Customer.ID);
            using (Ui ui = new Ui())
            {
                Form form = Open(ui);
                Post(ui, form, "InputTrackingNumber", tn);
                Assert.Equal("사용 가능한 포장 촬영 횟수를 모두 사용하였습니다. (1회)", ui.Answer());
                Assert.False(Recording(ui, form));
                // The refusal leaves no packing_record row.
                Assert.Empty(TestEnv.Packed(tn).Rows);
                Close(ui, form);
            }
        }

        [Fact]
        public void ExistingVideosRefuseOrAsk()
        {
            string tn = Settings(false);
            // One insert makes two rows: "R" + tn as a return and "P" + tn as a packing video.
            TestEnv.Sql("INSERT INTO packing_record (customer_id, type, tracking_number) VALUES (@p0, '반품', @p1), (@p0, '포장', @p2)", GlobalValue.Customer.ID, "R" + tn, "P" + tn);
            using (Ui ui = new Ui())
            {
                Form form = Open(ui);
                Post(ui, form, "InputTrackingNumber", "R" + tn);
                Assert.Equal(string.Format("해당 송장번호 (R{0}) 에 대한 반품 동영상이 존재합니다.", tn), ui.Answer());
                Assert.False(Recording(ui, form));

                Post(ui, form, "InputTrackingNumber", "P" + tn);
                Assert.Equal("해당 송장번호에 대한 포장 동영상이 존재합니다. 다시 촬영하시겠습니까?", ui.Answer(DialogResult.No));
                Assert.False(Recording(ui, form));
                // Answering No leaves the existing row as it was: still exactly one.
                Assert.Single(TestEnv.Packed("P" + tn).Rows);
                Close(ui, form);
            }
        }

        /// <summary>
        /// The screen loads the plugin from beside the program (Application.StartupPath: under the test host, the host's
        /// folder), so the WMS run (WmsRun) goes on in a process of its own.
        /// </summary>
        [Fact]
        public void WmsOrderFillsTheScreenAndTheUpdateIsWrittenBack()
        {
            string tn = Settings(true);
            string folder = Path.Combine(TestEnv.Folder, "wms");
            Directory.CreateDirectory(Path.Combine(folder, "orders"));
            // The order JSON for tn: one product with barcode "991" + tn.
            File.WriteAllText(Path.Combine(folder, "orders", tn + ".json"),
                "{\"OrderNumber\":\"W-1\",\"Carrier\":\"CJ\",\"Customer\":{\"Name\":\"홍길동\",\"Phone\":\"010-1\",\"Address\":\"서울\",\"Memo\":\"\"},"
                + "\"Product\":[{\"Code\":\"P1\",\"Barcode\":\"991" + tn + "\",\"Name\":\"머그컵\",\"Quantity\":1}]}");

            // The child prints the customer, the product name, then whether it still records.
            // "False" means the scans finished it.
            Assert.Equal("홍길동 머그컵 False", TestEnv.RunChild("packing-wms", tn, folder, "API"));
            // The last line of updates.log is this run's update, since the log is not cleared
            // first.
            string update = File.ReadAllLines(Path.Combine(folder, "updates.log")).Last();
            Assert.Contains("\"TrackingNumber\":\"" + tn + "\"", update);
            Assert.Contains("\"Type\":\"포장\",\"OrderNumber\":\"W-1\"", update);
            Assert.Contains("\"File\":\"" + tn + ".mp4\"", update);
            Assert.Equal("홍길동", TestEnv.Packed(tn).Rows[0]["customer_name"]);
        }

        /// <summary>In the WMS process: the order's screen fields, then whether it still records after the items and the tracking number.</summary>
        public static int WmsRun(string[] args)
        {
            // args[0] is the parent's tracking number. The one Settings returns is not used.
            string tn = args[0];
            Settings(true);
            GlobalValue.WMS.USE = true;
            GlobalValue.WMS.ENABLE = true;
            GlobalValue.WMS.CODE = "TESTWMS";
            GlobalValue.WMS.ID = "wms-id";
            using (Ui ui = new Ui())
            {
                Form form = Open(ui);
                Scan(ui, form, "InputTrackingNumber", tn);
                Console.Write(ui.Run(() => Forms.Get<RadTextBox>(form, "customerTBox").Text) + " " + Grid(ui, form).Rows[0]["상품명"]);
                // The product scan completes the order, so the tracking number scanned again
                // finishes it.
                Scan(ui, form, "InputBarcode", "991" + tn);
                Scan(ui, form, "InputBarcode", tn);
                Console.Write(" " + Recording(ui, form));
                Close(ui, form);
            }
            return 0;
        }
    }
}
