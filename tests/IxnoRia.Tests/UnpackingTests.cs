/*
 * Drives the return screen end to end through the UI thread of Ui: Open logs in, points the
 * recording settings at the first camera and microphone of the chosen engine, opens the screen
 * from MainForm's menu, and the tests then feed it scanned codes and typed text, answer its
 * message boxes and close it. The results are checked afterwards in the tests' database
 * (packing_record) and in the video files under SAVE_PATH. Clean empties the rows of the numbers a
 * test uses before it starts, so a test can be run again on the same database.
 */
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DirectShowLib;
using IxnoRia.Config;
using IxnoRia.GlobalValues;
using Telerik.WinControls.UI;
using VideoRecorder;
using Xunit;

namespace IxnoRia.Tests
{
    /// <summary>
    /// The return (반품) screens as the program joins them: MainForm's 반품 menu opens UnpackingRecordForm_MediaFoundation2
    /// (fast recording) or UnpackingRecordForm_DirectShow2, and the scanner's codes reach it through InputTrackingNumber
    /// and InputBarcode.
    /// </summary>
    public class UnpackingTests : IDisposable
    {
        /// <summary>Puts back the settings these tests change, for the other tests of the run.</summary>
        public void Dispose()
        {
            // xUnit makes a new instance for each test and disposes it afterwards, so this runs
            // after every test. Reloading the config file that TestEnv.Load wrote brings back the
            // values read from it, after the flags that Open and the WMS test set are turned off.
            GlobalValue.Recording.USE_ORDER_DB = GlobalValue.WMS.USE = GlobalValue.WMS.ENABLE = false;
            Assert.True(new ConfigFile(GlobalValue.Path.CONFIG_FILE).LoadConfig(out string message), message);
        }

        /// <summary>
        /// Takes the first device the engine lists, so at least one camera and one microphone must
        /// be present or the [0] index throws. The order lookup goes to sales_record, and the
        /// product DB, video sync and finish-when-all-checked are off, so only the scanned codes
        /// decide when a recording ends.
        /// </summary>
        private static Form Open(Ui ui, bool fast)
        {
            TestEnv.LogIn();
            GlobalValue.Recording.USE_FAST_RECORDING = fast;
            // the stand-ins' camera and microphone, as the settings list them for the engine
            MediaFoundationNet mf = new MediaFoundationNet();
            GlobalValue.Recording.VIDEO = fast ? mf.GetCameraList()[0] : DsDevice.GetDevicesOfCat(FilterCategory.VideoInputDevice)[0].Name;
            GlobalValue.Recording.AUDIO = fast ? mf.GetAudioList()[0] : DsDevice.GetDevicesOfCat(FilterCategory.AudioInputDevice)[0].Name;
            GlobalValue.Recording.CODEC = "x264vfw - H.264/MPEG-4 AVC codec";
            GlobalValue.Recording.TYPE = "MJPG";
            GlobalValue.Recording.USE_ORDER_DB = true;
            GlobalValue.Recording.USE_VIDEO_SYNC = GlobalValue.Recording.USE_FINISH_WHEN_CHECK_ALL = GlobalValue.Product.USE_PRODUCT_DB = false;
            GlobalValue.WMS.USE = GlobalValue.WMS.ENABLE = false;
            // without a sound card Mono's SoundPlayer never ends a sound (a spinning thread per sound)
            GlobalValue.Setting.VOICE_NOTIFICATION = false;
            // The form is created and shown inside Run, so it belongs to the Ui thread's message
            // loop; touching it from the test thread would cross threads.
            MainForm main = ui.Run(() => { MainForm m = new MainForm(); m.Show(); return m; });
            ui.Run(() => Forms.Get<ToolStripMenuItem>(main, "unpackingMenuItem").PerformClick());
            // The menu click opens the return screen as an MDI child; this waits until it is
            // visible before returning it.
            ui.WaitFor(() => main.ActiveMdiChild != null && main.ActiveMdiChild.Visible);
            return ui.Run(() => main.ActiveMdiChild);
        }

        /// <summary>A scanned code, handed over as MainForm does; Post leaves the UI free for a message box.</summary>
        private static void Scan(Ui ui, Form form, string method, string code, bool post = false)
        {
            // Finds the public method by name, for example InputTrackingNumber, and calls it with
            // the code.
            Action scan = () => form.GetType().GetMethod(method).Invoke(form, new object[] { code });
            // If a call shows a modal box, a direct call would not return until the box is closed.
            // Run would then wait out its 60 seconds and Answer could never reach the box, which
            // is why posting with BeginInvoke is needed there.
            ui.Run(() => { if (post) form.BeginInvoke(scan); else scan(); });
        }

        /// <summary>Typed into a box and its button pressed (the order lookup and the serial box).</summary>
        private static void Type(Ui ui, Form form, string box, string text, string button)
        {
            // Setting the text and clicking in one Run call makes sure the button's handler sees
            // the new text.
            ui.Run(() =>
            {
                Forms.Get<RadTextBox>(form, box).Text = text;
                Forms.Get<RadButton>(form, button).PerformClick();
            });
        }

        private static void Close(Ui ui, Form form)
        {
            // Waits up to 60 seconds for the screen to stop being busy before Close.
            ui.WaitFor(() => !Forms.Busy(form), 60);
            ui.Run(() => form.Close());
        }

        private static string Video(string tracking, string extension = ".mp4")
        {
            // For example, "UNP-MF-RET" with the default extension becomes
            // SAVE_PATH/UNP-MF-RET.mp4.
            return Path.Combine(GlobalValue.Recording.SAVE_PATH, tracking + extension);
        }

        private static void Clean(params string[] trackingNumbers)
        {
            foreach (string tracking in trackingNumbers)
            {
                // The literal 'test' matches the customer ID that TestEnv.LogIn sets.
                TestEnv.Sql("DELETE FROM packing_record WHERE customer_id = 'test' AND tracking_number = @p0", tracking);
                TestEnv.Sql("DELETE FROM sales_record WHERE customer_id = 'test' AND tracking_number = @p0", tracking);
            }
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void ReturnRunLeavesRowAndVideo(bool fast)
        {
            // Each engine gets its own numbers, so the two runs of the theory do not see each
            // other's rows.
            string order = fast ? "UNP-MF-OUT" : "UNP-DS-OUT", tracking = fast ? "UNP-MF-RET" : "UNP-DS-RET";
            Clean(order, tracking);
            // Two lines of one order, O-7, saved under the outgoing number; the lookup below must
            // find them by that number.
            TestEnv.Sql("INSERT INTO sales_record (customer_id, order_number, tracking_number, product_code, product_barcode, product_name, quantity, customer_name, customer_phone1) VALUES " +
                "('test', 'O-7', @p0, 'P1', '8801000000011', '머그컵', 2, '홍길동', '010-1234-5678'), ('test', 'O-7', @p0, 'P2', '8801000000028', '티스푼', 1, '홍길동', '010-1234-5678')", order);
            using (Ui ui = new Ui())
            {
                Form form = Open(ui, fast);
                Type(ui, form, "trackingNumberTBox", order, "trackingNumberBtn");
                Assert.Equal("홍길동", ui.Run(() => Forms.Get<RadTextBox>(form, "customerTBox").Text));

                // The return number starts the recording; the lookup above must already have
                // filled the order.
                Scan(ui, form, "InputTrackingNumber", tracking);
                Assert.True(ui.Run(() => Forms.Is(form, "IsRecording")));
                // another return number during the recording is refused and leaves the recording's own
                Scan(ui, form, "InputTrackingNumber", tracking + "X", true);
                // The box has to be answered before the next scan, because the posted call holds
                // the UI thread until it closes.
                Assert.Equal("이미 반품 동영상이 촬영중입니다.", ui.Answer());
                Scan(ui, form, "InputBarcode", "8801000000011");
                Scan(ui, form, "InputBarcode", "9999999999999", true);
                Assert.Equal("주문 리스트에 없는 상품입니다. (9999999999999)", ui.Answer());
                Scan(ui, form, "InputBarcode", "2016090600001");   // the rest of the current line
                Scan(ui, form, "InputBarcode", "8801000000028");
                Type(ui, form, "serialTextBox", "SN-0001", "serialBtn");
                // Gives the video some length; the duration check below expects more than 0.5
                // seconds.
                Thread.Sleep(1500);
                Scan(ui, form, "InputBarcode", tracking);          // the return number again finishes
                Assert.False(ui.Run(() => Forms.Is(form, "IsRecording")));
                Close(ui, form);
            }

            // The order number checked here comes from the lookup and not from the scanned return
            // number.
            System.Data.DataRow row = TestEnv.Packed(tracking).Rows[0];
            Assert.Equal("반품", row["type"]);
            Assert.Equal("O-7", row["order_number"]);
            Assert.Equal(tracking + ".mp4", row["file_name"]);
            Assert.Equal("SN-0001", row["serial"]);
            Assert.NotEqual(DBNull.Value, row["record_time"]);
            Assert.True(TestEnv.Duration(Video(tracking)) > 0.5);
            // No .avi file of the same name may be left beside the .mp4.
            Assert.False(File.Exists(Video(tracking, ".avi")));
        }

        [Fact]
        public void CancelDeletesRowAndVideo()
        {
            Clean("UNP-CANCEL");
            using (Ui ui = new Ui())
            {
                // Runs on the DirectShow engine with no order lookup, so the scanned barcode
                // belongs to no order.
                Form form = Open(ui, false);
                Scan(ui, form, "InputTrackingNumber", "UNP-CANCEL");
                Scan(ui, form, "InputBarcode", "1234567890123");
                Thread.Sleep(1000);
                // While the recording still runs, the 반품 row is already in the database; the
                // cancel below must remove it again.
                Assert.Equal(1, TestEnv.Packed("UNP-CANCEL", "반품").Rows.Count);
                Scan(ui, form, "InputBarcode", "2016090600006");
                Assert.False(ui.Run(() => Forms.Is(form, "IsRecording")));
                Close(ui, form);
            }
            // After the cancel, neither the row nor a video file of either extension may remain.
            Assert.Equal(0, TestEnv.Packed("UNP-CANCEL").Rows.Count);
            Assert.False(File.Exists(Video("UNP-CANCEL", ".avi")));
            Assert.False(File.Exists(Video("UNP-CANCEL")));
        }

        [Fact]
        public void NumberWithPackingVideoIsRefused()
        {
            Clean("UNP-PACKED");
            // A packing (포장) row for the number is what makes the screen refuse it.
            TestEnv.Sql("INSERT INTO packing_record (customer_id, user_id, type, tracking_number, file_name) VALUES ('test', 'tester', '포장', 'UNP-PACKED', 'UNP-PACKED.mp4')");
            using (Ui ui = new Ui())
            {
                Form form = Open(ui, true);
                Scan(ui, form, "InputTrackingNumber", "UNP-PACKED", true);
                Assert.Equal("해당 송장번호 (UNP-PACKED) 에 대한 포장 동영상이 존재합니다.", ui.Answer());
                Assert.False(ui.Run(() => Forms.Is(form, "IsRecording")));
                Close(ui, form);
            }
            Assert.Equal(0, TestEnv.Packed("UNP-PACKED", "반품").Rows.Count);
        }

        /// <summary>
        /// The plugin TESTWMS.dll is loaded from the program's folder, which under the test host is the host's: the test
        /// sets up the plugin object as InitializeWMS does, then the lookup and the update run through the screen.
        /// </summary>
        [Fact]
        public void WmsOrderLookupAndUpdate()
        {
            string folder = Path.Combine(TestEnv.Folder, "wms");
            Directory.CreateDirectory(Path.Combine(folder, "orders"));
            File.WriteAllText(Path.Combine(folder, "orders", "UNP-WMS-OUT.json"), "{\"OrderNumber\":\"W-1\",\"ConfirmNumber\":\"C-1\",\"Market\":\"테스트몰\",\"Customer\":{\"Name\":\"김철수\",\"Phone\":\"010-9\"}," +
                "\"Product\":[{\"Code\":\"P9\",\"Barcode\":\"8809000000019\",\"Name\":\"텀블러\",\"Quantity\":1}]}");
            // File.Delete does not throw when the file is missing, so the first run is not
            // affected.
            File.Delete(Path.Combine(folder, "updates.log"));
            // Set in this process, because the plugin is created here rather than in a child from
            // TestEnv.RunChild.
            Environment.SetEnvironmentVariable("IXNORIA_WMS_DIR", folder);
            Clean("UNP-WMS-RET");
            try
            {
                using (Ui ui = new Ui())
                {
                    Form form = Open(ui, true);
                    TESTWMS.WMS wms = new TESTWMS.WMS { CustomerID = "test-wms" };
                    foreach (var field in new[] { Tuple.Create("wms_assembly", (object)wms.GetType().Assembly), Tuple.Create("wms_type", (object)wms.GetType()), Tuple.Create("wms_object", (object)wms) })
                    {
                        // Fills the screen's private fields that hold the plugin, so that no
                        // plugin DLL is loaded from the program's folder.
                        form.GetType().GetField(field.Item1, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(form, field.Item2);
                    }
                    // Turned on only after Open, because Open switches the WMS off.
                    GlobalValue.WMS.USE = GlobalValue.WMS.ENABLE = true;

                    Type(ui, form, "trackingNumberTBox", "UNP-WMS-OUT", "trackingNumberBtn");
                    // The order number comes from the JSON file written above, through the
                    // plugin's lookup.
                    Assert.Equal("W-1", ui.Run(() => Forms.Get<RadTextBox>(form, "orderNumberTBox").Text));
                    Scan(ui, form, "InputTrackingNumber", "UNP-WMS-RET");
                    Scan(ui, form, "InputBarcode", "8809000000019");
                    Thread.Sleep(1000);
                    Scan(ui, form, "InputBarcode", "2016090600005");
                    Close(ui, form);
                }
                Assert.Equal("김철수", TestEnv.Packed("UNP-WMS-RET").Rows[0]["customer_name"]);
                string update = File.ReadAllText(Path.Combine(folder, "updates.log"));
                Assert.Contains("\"CustomerID\":\"test-wms\"", update);
                Assert.Contains("\"Type\":\"반품\"", update);
                Assert.Contains("\"File\":\"UNP-WMS-RET.mp4\"", update);
                Assert.Contains("\"OrderNumber\":\"W-1\"", update);
            }
            finally
            {
                // Cleared even when an assert fails, so later tests do not see the folder.
                Environment.SetEnvironmentVariable("IXNORIA_WMS_DIR", null);
            }
        }
    }
}
