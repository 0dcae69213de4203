/*
 * Drives the main window and its settings screen as a signed-in customer. SignIn resets the 'test'
 * rows and the static GlobalValue switches, and OpenMain and OpenSettings build the forms on the
 * Ui thread. Helpers then set controls by name, post clicks that raise modal boxes, and read back
 * the config XML, the database and the status bar. Restart reloads the config file and logs in
 * again, and Reopen builds a new settings screen, so saved values are checked as they come back
 * from storage. Other checks cover exit while recording, start-up options, additional users,
 * password change, scanner mode, the database page, and Excel exports called by reflection.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using ClosedXML.Excel;
using CoreScanner;
using IxnoRia.Common;
using IxnoRia.Config;
using IxnoRia.GlobalValues;
using IxnoRia.Packing;
using IxnoRia.Setting;
using Telerik.WinControls.UI;
using Xunit;

namespace IxnoRia.Tests
{
    /// <summary>The main window and its settings screen (설정), run as a user does behind the login.</summary>
    public class SettingsTests
    {
        /// <summary>The test customer (master "tester", password "pw1", no sub-users), signed in.</summary>
        private static void SignIn()
        {
            TestEnv.LogIn();
            // The test customer's rows are cleared from all seven tables, so counts such as the
            // additional users or the exported product rows start from this test's inserts only.
            foreach (string table in new[] { "users", "user_data", "user_company", "user_service", "product_list", "user_order_excel", "packing_record" })
                TestEnv.Sql("DELETE FROM " + table + " WHERE customer_id = 'test'");
            // One batched statement; @p0 is the encrypted "pw1", which the password-change check
            // compares against.
            TestEnv.Sql("INSERT INTO users (customer_id, id, password, master) VALUES ('test', 'tester', @p0, 1);" +
                "INSERT INTO user_data (customer_id, user_id, user_name) VALUES ('test', 'tester', '홍길동');" +
                "INSERT INTO user_company (customer_id, name) VALUES ('test', '테스트상사');" +
                "INSERT INTO user_service (customer_id, approved, expired_date) VALUES ('test', 1, '2099-12-31')", new EncryptDecrypt().EncryptString("pw1"));
            // GlobalValue is static and shared by every test; these three are put back because
            // other tests change them, for example the local DB in the database test and the
            // scanner mode in the scanner test.
            GlobalValue.Database.USE_LOCAL_DB = false;
            GlobalValue.BarcodeScanner.BACODE_SCANNER_MODE = 0;
            GlobalValue.Recording.USE_FAST_RECORDING = false;
        }

        /// <summary>As at the next start: config XML loaded, then the login.</summary>
        private static void Restart()
        {
            // The config load must succeed (its message is the failure text) before the login runs
            // again.
            Assert.True(new ConfigFile(GlobalValue.Path.CONFIG_FILE).LoadConfig(out string message), message);
            TestEnv.LogIn();
        }

        /// <summary>
        /// MainForm is shown modeless, so Run returns right away with the form.
        /// </summary>
        private static MainForm OpenMain(Ui ui) => ui.Run(() => { MainForm f = new MainForm(); f.Show(); return f; });

        /// <summary>The 설정 menu; waits until the screen has loaded the user data.</summary>
        private static GeneralSettingForm OpenSettings(Ui ui, MainForm main)
        {
            ui.Run(() => Forms.Get<ToolStripMenuItem>(main, "settingMenuItem").PerformClick());
            GeneralSettingForm form = null;
            // The screen counts as loaded once it is the active MDI child, its private isFormShown
            // is true and its waiting bar is hidden.
            ui.WaitFor(() => (form = main.ActiveMdiChild as GeneralSettingForm) != null && Forms.Get<bool>(form, "isFormShown") && !Forms.Get<RadWaitingBar>(form, "radWaitingBar").Visible);
            return form;
        }

        private static GeneralSettingForm Reopen(Ui ui, MainForm main, GeneralSettingForm form)
        {
            // The old screen is closed first, so the new one fills its controls afresh from the
            // config and the database.
            ui.Run(() => form.Close());
            return OpenSettings(ui, main);
        }

        /// <summary>Acts without waiting: for clicks that open a modal dialog or message box.</summary>
        private static void Post(Ui ui, Form form, Action action) => ui.Run(() => form.BeginInvoke(action));

        private static T Dialog<T>(Ui ui) where T : Form
        {
            T dialog = null;
            // Polls the open forms for the first visible T; hidden instances are skipped.
            ui.WaitFor(() => (dialog = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible)) != null);
            return dialog;
        }

        private static string[] Xml(params string[] paths)
        {
            // The file is read anew on each call, so the values show what the last save wrote; a
            // missing path throws, and values come back in the order asked.
            XmlDocument doc = new XmlDocument();
            doc.Load(GlobalValue.Path.CONFIG_FILE);
            return paths.Select(p => doc.SelectSingleNode("CONFIG/" + p).InnerText).ToArray();
        }

        private static string[] Texts(Ui ui, Form form, params string[] boxes) => ui.Run(() => boxes.Select(b => Forms.Get<Control>(form, b).Text).ToArray());

        /// <summary>
        /// The status bar text of the settings screen, where saves and connection tests report
        /// their result.
        /// </summary>
        private static string Status(Ui ui, GeneralSettingForm form) => ui.Run(() => Forms.Get<RadLabelElement>(form, "statusText").Text);

        /// <summary>
        /// Must be called on the UI thread, from inside Run or Post.
        /// </summary>
        private static void Click(Form form, string button) => Forms.Get<RadButton>(form, button).PerformClick();

        /// <summary>Shows a page as a click on its tab does (buttons work only when shown).</summary>
        private static void Page(GeneralSettingForm form, string page) => Forms.Get<RadPageView>(form, "generalSettingPageView").SelectedPage = Forms.Get<RadPageViewPage>(form, page);

        [Fact]
        public void GeneralPagesAreSavedToTheConfigAndServiceAndShownAgain()
        {
            SignIn();
            // The order folder lies under the tests' own folder.
            string folder = Path.Combine(TestEnv.Folder, "orders");
            using (Ui ui = new Ui())
            {
                MainForm main = OpenMain(ui);
                GeneralSettingForm form = OpenSettings(ui, main);
                ui.Run(() =>
                {
                    Forms.Get<RadBrowseEditor>(form, "orderFileBrowserEditor").Value = folder;
                    Forms.Get<RadCheckBox>(form, "useAutoDelete").Checked = true;
                    Forms.Get<RadSpinEditor>(form, "deleteDaysBeforeSpinEditor").Value = 45;
                    Forms.Get<RadCheckBox>(form, "useProductDBCBox").Checked = true;
                    Forms.Get<RadCheckBox>(form, "changeProductNameCBox").Checked = true;
                    Forms.Get<RadCheckBox>(form, "useFinishWhenCheckAllCheckBox").Checked = true;
                    // The first general page is saved on its own, before the other pages are
                    // touched.
                    Click(form, "generalSaveBtn");
                });
                Assert.Equal("기본 설정이 저장되었습니다.", Status(ui, form));
                ui.Run(() =>
                {
                    Page(form, "general2PageViewPage");
                    // The timeout is switched off but given 25, which is saved all the same.
                    Forms.Get<RadCheckBox>(form, "recordingTimeoutCheckBox").Checked = false;
                    Forms.Get<RadSpinEditor>(form, "recordingTimeoutSpinEditor").Value = 25;
                    Click(form, "general2SaveButton");
                    Page(form, "printerPageViewPage");
                    // The paper is picked by its text from the existing items.
                    Forms.Get<RadDropDownList>(form, "paperDropDownList").SelectedItem = Forms.Get<RadDropDownList>(form, "paperDropDownList").Items.First(i => i.Text == "50 X 30");
                    Click(form, "savePrinterButton");
                });
                Assert.Equal("프린터 설정이 저장되었습니다.", Status(ui, form));

                // The config holds AUTO_STOP False (the box was off) yet still STOP_TIMEOUT 25,
                // beside the folder, the auto-delete flag, 45 days and the paper.
                Assert.Equal(new[] { folder, "True", "45", "False", "25", "50 X 30" },
                    Xml("EXCEL/ORDER_FOLDER", "RECORDING/AUTO_DELETE", "RECORDING/DELETE_DAYS_BEFORE", "RECORDING/AUTO_STOP", "RECORDING/STOP_TIMEOUT", "PRINTER/PAPER"));
                // The three product options go to user_service, not the XML; use_order_db and
                // wms_enable stay false.
                object[] service = TestEnv.Sql("SELECT use_product_db, replace_name_with_db, use_finish_when_check_all, use_order_db, wms_enable FROM user_service WHERE customer_id = 'test'").Rows[0].ItemArray;
                Assert.Equal(new[] { true, true, true, false, false }, service.Select(Convert.ToBoolean));

                // Reloads the config and logs in again, then reopens the screen, so every value
                // below comes back from storage.
                Restart();
                form = Reopen(ui, main, form);
                Assert.Equal("50 X 30", Texts(ui, form, "paperDropDownList")[0]);
                // the saved paper is chosen from the list, not added to it again as a missing one
                Assert.Equal(1, ui.Run(() => Forms.Get<RadDropDownList>(form, "paperDropDownList").Items.Count(i => i.Text == "50 X 30")));
                ui.Run(() =>
                {
                    Assert.True(Forms.Get<RadCheckBox>(form, "useAutoDelete").Checked && Forms.Get<RadCheckBox>(form, "changeProductNameCBox").Checked);
                    Assert.Equal(45m, Forms.Get<RadSpinEditor>(form, "deleteDaysBeforeSpinEditor").Value);
                    // The unchecked timeout box also leaves its spinner disabled.
                    Assert.False(Forms.Get<RadCheckBox>(form, "recordingTimeoutCheckBox").Checked || Forms.Get<RadSpinEditor>(form, "recordingTimeoutSpinEditor").Enabled);
                    Assert.Equal(25m, Forms.Get<RadSpinEditor>(form, "recordingTimeoutSpinEditor").Value);
                    Assert.Equal(folder, Forms.Get<RadBrowseEditor>(form, "orderFileBrowserEditor").Value);
                });
            }
        }

        /// <summary>The first camera, codec (DirectShow), microphone and format of the lists.</summary>
        private static void ChooseCamera(GeneralSettingForm form)
        {
            foreach (string list in new[] { "cameraCBox", "codecCBox", "audioCBox", "resolutionDropDownList" })
            {
                RadDropDownList box = Forms.Get<RadDropDownList>(form, list);
                // Index 1 of each enabled list is taken; index 0 is what the list shows with
                // nothing chosen (see the missing-camera check below), and disabled lists such as
                // the codec under fast recording are skipped.
                if (box.Enabled) box.SelectedIndex = 1;
            }
        }

        [Fact]
        public void CameraIsChosenFromEitherEngineSavedAndShownAgain()
        {
            SignIn();
            using (Ui ui = new Ui())
            {
                MainForm main = OpenMain(ui);
                GeneralSettingForm form = OpenSettings(ui, main);
                ui.Run(() => Page(form, "cameraPageViewPage"));

                // DirectShow: the stand-in's camera, x264vfw codec and microphone
                Assert.Equal(2, ui.Run(() => Forms.Get<RadDropDownList>(form, "cameraCBox").Items.Count));
                // The camera's text is read in the same Run as the save, so it is the name that
                // was saved.
                string camera = ui.Run(() => { ChooseCamera(form); Click(form, "cameraSaveBtn"); return Forms.Get<RadDropDownList>(form, "cameraCBox").Text; });
                Assert.Equal("카메라 설정이 저장되었습니다.", Status(ui, form));
                // A DirectShow save writes the camera name, the codec name and FAST_RECORDING
                // False.
                Assert.Equal(new[] { camera, "x264vfw - H.264/MPEG-4 AVC codec", "False" }, Xml("RECORDING/VIDEO", "RECORDING/CODEC", "RECORDING/FAST_RECORDING"));
                // The resolution text is built from four config values; for example, TYPE A, WIDTH
                // 640, HEIGHT 480 and FPS 30 give "A : 640 X 480 [30 FPS]".
                Assert.Equal(string.Format("{0} : {1} X {2} [{3} FPS]", Xml("RECORDING/TYPE", "RECORDING/WIDTH", "RECORDING/HEIGHT", "RECORDING/FPS")), Texts(ui, form, "resolutionDropDownList")[0]);

                // Media Foundation (fast recording): its own device list, no codec
                ui.Run(() => Forms.Get<RadToggleSwitch>(form, "fastRecordingToggleSwitch").Value = true);
                // With fast recording on, the codec list is disabled, and the save writes an empty
                // CODEC and FAST_RECORDING True.
                Assert.False(ui.Run(() => Forms.Get<RadDropDownList>(form, "codecCBox").Enabled));
                camera = ui.Run(() => { ChooseCamera(form); Click(form, "cameraSaveBtn"); return Forms.Get<RadDropDownList>(form, "cameraCBox").Text; });
                Assert.Equal(new[] { camera, "", "True" }, Xml("RECORDING/VIDEO", "RECORDING/CODEC", "RECORDING/FAST_RECORDING"));

                Restart();
                form = Reopen(ui, main, form);
                // After the restart, the toggle is still on and the saved format, index 1, is
                // selected again.
                Assert.True(ui.Run(() => Forms.Get<RadToggleSwitch>(form, "fastRecordingToggleSwitch").Value && Forms.Get<RadDropDownList>(form, "resolutionDropDownList").SelectedIndex == 1));
                Assert.Equal(camera, Texts(ui, form, "cameraCBox")[0]);

                // a saved camera that is not attached is not offered; neither test nor save goes on without one
                File.WriteAllText(GlobalValue.Path.CONFIG_FILE, File.ReadAllText(GlobalValue.Path.CONFIG_FILE).Replace("<VIDEO>" + camera + "<", "<VIDEO>없는 카메라<"));
                Restart();
                form = Reopen(ui, main, form);
                // A camera that isn't attached leaves the list at index 0.
                Assert.Equal(0, ui.Run(() => { Page(form, "cameraPageViewPage"); return Forms.Get<RadDropDownList>(form, "cameraCBox").SelectedIndex; }));
                // Test and save are both posted, as each is refused with a box, and the config
                // keeps the missing name.
                Post(ui, form, () => Click(form, "cameraTestBtn"));
                Assert.Equal("카메라,오디오 또는 해상도 설정이 되지 않았습니다.", ui.Answer());
                Post(ui, form, () => Click(form, "cameraSaveBtn"));
                Assert.Equal("설정되지 않은 항목이 있습니다.", ui.Answer());
                Assert.Equal("없는 카메라", Xml("RECORDING/VIDEO")[0]);
            }
        }

        private static void Menu(MainForm main, string item) => Forms.Get<ToolStripMenuItem>(main, item).PerformClick();

        /// <summary>The packing screens of the DirectShow engine on the stand-in's camera, no order source.</summary>
        private static void UsePackingScreens()
        {
            // Sets the recording engine and paths used by the packing screens; the videos folder
            // is created if it is absent.
            TestEnv.UseCamera(false);
            GlobalValue.Recording.SAVE_PATH = Directory.CreateDirectory(Path.Combine(TestEnv.Folder, "videos")).FullName;
            GlobalValue.Recording.USE_VIDEO_SYNC = false;
            GlobalValue.Recording.USE_ORDER_DB = false;
            GlobalValue.Product.USE_PRODUCT_DB = false;
            GlobalValue.EdgeBrowser.USE = false;
            GlobalValue.WMS.USE = false;
        }

        [Fact]
        public void ExitIsRefusedWhileAScreenIsBusyThenClosesAllAndEndsThisLoginsSession()
        {
            SignIn();
            UsePackingScreens();
            // A fresh session ID for this login and a second row for another PC; the exit below
            // has to remove only this one.
            GlobalValue.Customer.SESSION_ID = Guid.NewGuid().ToString();
            TestEnv.Sql("DELETE FROM user_session WHERE customer_id = 'test'");
            TestEnv.Sql("INSERT INTO user_session (customer_id, user_id, session_id) VALUES ('test', 'tester', @p0), ('test', 'tester', 'other-pc')", GlobalValue.Customer.SESSION_ID);
            using (Ui ui = new Ui())
            {
                MainForm main = OpenMain(ui);
                // Two screens are opened; the packing screen, opened last, becomes the active
                // child.
                ui.Run(() => { Menu(main, "miniPackingMenuItem"); Menu(main, "packingMenuItem"); });
                PackingRecordForm_DirectShow packing = null;
                ui.WaitFor(() => (packing = main.ActiveMdiChild as PackingRecordForm_DirectShow) != null && packing.Visible);
                // The tracking number carries the time to the millisecond, so each run uses a new
                // one; entering it starts recording.
                ui.Run(() => packing.InputTrackingNumber("EX" + DateTime.Now.ToString("HHmmssfff")));
                Assert.True(ui.Run(() => packing.IsRecording()));

                // The close is posted, as the refusal shows a box; afterwards both screens and
                // both session rows are still there.
                Post(ui, main, () => main.Close());
                Assert.Equal("현재 동영상 촬영중이거나 처리중인 동영상 파일이 있습니다. 완료 후, 종료하시기 바랍니다.", ui.Answer());
                Assert.Equal(2, ui.Run(() => main.MdiChildren.Count(f => !f.IsDisposed)));
                Assert.Equal(2, TestEnv.Sql("SELECT * FROM user_session WHERE customer_id = 'test'").Rows.Count);

                // Finishing stops the recording; the wait for compression allows 90 (WaitFor's
                // time argument) for the file to be processed.
                ui.Run(() => Click(packing, "finishButton"));
                ui.WaitFor(() => !packing.IsCompressing(), 90);
                // With nothing busy, the close goes through at once and deletes only this login's
                // session row.
                ui.Run(() => main.Close());
                Assert.True(ui.Run(() => main.IsDisposed));
                Assert.Equal("other-pc", TestEnv.Sql("SELECT session_id FROM user_session WHERE customer_id = 'test'").Rows.Cast<System.Data.DataRow>().Single()[0]);
            }
        }

        [Fact]
        public void StartSettingsOpenThePackingScreenMaximizedAndDeleteOldVideos()
        {
            SignIn();
            UsePackingScreens();
            string folder = GlobalValue.Recording.SAVE_PATH = Directory.CreateDirectory(Path.Combine(TestEnv.Folder, "old-videos")).FullName;
            string[] files = { "a.mp4", "b.avi", "c.mp4", "d.txt" };
            // Ages in days, matched by index; with DELETE_DAYS_BEFORE 30, a.mp4 (40) and b.avi
            // (31) are old videos, c.mp4 (5) is recent, and d.txt (40) isn't a video, so only a
            // and b are expected to go.
            int[] days = { 40, 31, 5, 40 };
            for (int i = 0; i < files.Length; i++)
            {
                File.WriteAllText(Path.Combine(folder, files[i]), "");
                File.SetLastWriteTime(Path.Combine(folder, files[i]), DateTime.Now.AddDays(-days[i]));
            }
            // File names left in the folder, sorted so they compare with the files array as
            // written.
            Func<string[]> left = () => Directory.GetFiles(folder).Select(Path.GetFileName).OrderBy(f => f).ToArray();
            using (Ui ui = new Ui())
            {
                // maximized: the screen fills the main window's MDI area (the screens dock themselves when maximized)
                Func<MainForm, bool> filling = m => ui.Run(() => m.ActiveMdiChild.Bounds == m.ActiveMdiChild.Parent.ClientRectangle);
                // off: nothing opens by itself, 포장 opens at its designed size, old videos stay
                GlobalValue.Recording.USE_AUTO_DELETE = false;
                // The threshold is set while deletion is off, so the second window uses the same
                // 30 days.
                GlobalValue.Recording.DELETE_DAYS_BEFORE = 30;
                GlobalValue.Screen.RECORDING_FORM_OPEN = false;
                GlobalValue.Screen.DEFAULT_SIZE_ENABLE = true;
                // With these switches, the first window opens with no child screen, its packing
                // screen doesn't fill the MDI area, and all four files stay.
                MainForm first = OpenMain(ui);
                Assert.Empty(ui.Run(() => first.MdiChildren));
                ui.Run(() => Menu(first, "packingMenuItem"));
                Assert.False(filling(first));
                Assert.Equal(files, left());
                ui.Run(() => first.Close());

                GlobalValue.Recording.USE_AUTO_DELETE = true;
                GlobalValue.Screen.RECORDING_FORM_OPEN = true;
                GlobalValue.Screen.DEFAULT_SIZE_ENABLE = false;
                // Auto-open, auto-delete and maximized take effect while the main window starts:
                // the packing screen opens by itself and fills the area, and the two old videos
                // are gone.
                MainForm main = OpenMain(ui);
                ui.WaitFor(() => main.ActiveMdiChild is PackingRecordForm_DirectShow);
                Assert.True(filling(main));
                Assert.Equal(new[] { "c.mp4", "d.txt" }, left());
                // Turned off again, since GlobalValue outlives this test.
                GlobalValue.Recording.USE_AUTO_DELETE = false;
                GlobalValue.Screen.RECORDING_FORM_OPEN = false;
                ui.Run(() => main.Close());
            }
        }

        /// <summary>Fills the open AdditionalUserForm and presses 저장.</summary>
        private static void SaveUser(Ui ui, string id, string password, string name)
        {
            // Waits for the visible user dialog; a null id leaves the ID box as it is, as edits
            // do, and the save is posted because it may raise a box.
            AdditionalUserForm dialog = Dialog<AdditionalUserForm>(ui);
            ui.Run(() =>
            {
                if (id != null) Forms.Get<RadTextBox>(dialog, "idTBox").Text = id;
                Forms.Get<RadTextBox>(dialog, "passwordTBox").Text = password;
                Forms.Get<RadTextBox>(dialog, "passwordConfirmTBox").Text = password;
                Forms.Get<RadTextBox>(dialog, "nameTBox").Text = name;
            });
            Post(ui, dialog, () => Click(dialog, "saveBtn"));
        }

        [Fact]
        public void AdditionalUsersAreAddedEditedAndDeletedWithinTheUserLimit()
        {
            SignIn();
            using (Ui ui = new Ui())
            {
                MainForm main = OpenMain(ui);
                GeneralSettingForm form = OpenSettings(ui, main);
                ui.Run(() => Page(form, "additionalUsersPageViewPageViewPage"));
                RadButton add = Forms.Get<RadButton>(form, "newAdditionalUserButton");
                RadGridView grid = Forms.Get<RadGridView>(form, "additionalUserGridView");

                Post(ui, form, () => add.PerformClick());
                SaveUser(ui, "pack1", "a1", "김포장");
                // The first user appears as one grid row and is reported in the status bar.
                ui.WaitFor(() => grid.Rows.Count == 1);
                Assert.Equal("사용자가 추가되었습니다.", Status(ui, form));
                Post(ui, form, () => add.PerformClick());
                SaveUser(ui, "tester", "a2", "중복");
                // Reusing the master's ID is refused with a box naming the ID; the dialog stays
                // open, so the next SaveUser fills that same dialog.
                Assert.Equal("이미 사용중인 아이디 입니다. (tester)", ui.Answer());
                SaveUser(ui, "pack2", "a2", "이포장");
                ui.WaitFor(() => grid.Rows.Count == 2);

                // MAX_USER_COUNT 3 = the master and two more: no third one
                Assert.False(ui.Run(() => add.Enabled));
                // The label counts the additional users only, here two of two.
                Assert.Equal(" 추가사용자수: 2/2", ui.Run(() => Forms.Get<RadLabelElement>(form, "additionalUserLabelElement").Text));
                // The added user is stored as a non-master row with the encrypted password.
                Assert.Equal(new EncryptDecrypt().EncryptString("a2"), TestEnv.Sql("SELECT password FROM users WHERE customer_id = 'test' AND id = 'pack2' AND master = 0").Rows[0][0]);

                // double click: edit (id fixed)
                ui.Run(() => grid.Rows[0].IsCurrent = true);
                // The grid's protected OnDoubleClick is called by reflection; it opens the edit
                // dialog for the current row, with the ID box read-only.
                Post(ui, form, () => typeof(Control).GetMethod("OnDoubleClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(grid, new object[] { EventArgs.Empty }));
                AdditionalUserForm edit = Dialog<AdditionalUserForm>(ui);
                Assert.True(ui.Run(() => Forms.Get<RadTextBox>(edit, "idTBox").ReadOnly));
                SaveUser(ui, null, "b1", "김수정");
                ui.WaitFor(() => (string)grid.Rows[0].Cells["사용자명"].Value == "김수정");
                // The grid shows the new name, and its password cell holds the plain "b1".
                Assert.Equal("b1", ui.Run(() => grid.Rows[0].Cells["패스워드"].Value));

                // 사용자 삭제 (data cell menu), confirmed
                ui.Run(() => grid.Rows[1].IsCurrent = true);
                // The menu handler is called directly with a null sender; it asks about the
                // current row, pack2, and Yes deletes it.
                Post(ui, form, () => typeof(GeneralSettingForm).GetMethod("deleteUserContextMenuItem_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { null, EventArgs.Empty }));
                Assert.Equal("사용자 (pack2)를 삭제 하시겠습니까?", ui.Answer(DialogResult.Yes));
                // Deleting frees a slot, so the add button is enabled again.
                ui.WaitFor(() => grid.Rows.Count == 1 && add.Enabled);
                Assert.Equal(0, TestEnv.Sql("SELECT * FROM user_data WHERE customer_id = 'test' AND user_id = 'pack2'").Rows.Count);
                // pack1's edit reached user_data, and pack2's row is gone.
                Assert.Equal("김수정", TestEnv.Sql("SELECT user_name FROM user_data WHERE customer_id = 'test' AND user_id = 'pack1'").Rows[0][0]);
            }
        }

        [Fact]
        public void PasswordIsChangedOnlyWithTheCurrentOne()
        {
            SignIn();
            using (Ui ui = new Ui())
            {
                MainForm main = OpenMain(ui);
                GeneralSettingForm form = OpenSettings(ui, main);
                ui.Run(() => Page(form, "userInfoPageViewPage"));
                Post(ui, form, () => Click(form, "changePasswordBtn"));
                ChangePasswordForm dialog = Dialog<ChangePasswordForm>(ui);
                // Fill and click are posted together, as both outcomes raise a box.
                Action<string> change = current => Post(ui, dialog, () =>
                {
                    Forms.Get<RadTextBox>(dialog, "currentPasswordTBox").Text = current;
                    Forms.Get<RadTextBox>(dialog, "newPasswordTBox").Text = "new-pw";
                    Forms.Get<RadTextBox>(dialog, "confirmPasswordTBox").Text = "new-pw";
                    Click(dialog, "changeBtn");
                });
                change("wrong");
                // A wrong current password is refused and the dialog stays open for the next try.
                Assert.Equal("현재 비밀번호가 일치하지 않습니다.", ui.Answer());
                change("pw1");
                // With the right one, the change is confirmed and the dialog closes.
                Assert.Equal("비밀번호가 변경되었습니다.", ui.Answer());
                ui.WaitFor(() => !dialog.Visible);
                Assert.Equal(new EncryptDecrypt().EncryptString("new-pw"), TestEnv.Sql("SELECT password FROM users WHERE customer_id = 'test' AND id = 'tester'").Rows[0][0]);
            }
        }

        [Fact]
        public void SnapiScannerModeSwitchesTheMainReaderAndScansReachTheActiveScreen()
        {
            SignIn();
            // The driver key is removed first, so SNAPI mode starts out as not installed; the
            // expected scanner text is built from CCoreScannerClass's model and serial numbers.
            Microsoft.Win32.Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\Zebra", false);
            string scanner = string.Format("ZEBRA / {0} / {1}", CCoreScannerClass.ModelNumber, CCoreScannerClass.SerialNumber);
            using (Ui ui = new Ui())
            {
                MainForm main = OpenMain(ui);
                GeneralSettingForm form = OpenSettings(ui, main);
                RadLabelElement label = Forms.Get<RadLabelElement>(main, "barcodeScannerLabelElement");
                // Mode 0, set by SignIn, shows HID in the main window's status bar.
                Assert.Equal("바코드 스캐너 : HID", ui.Run(() => label.Text));
                RadDropDownList mode = Forms.Get<RadDropDownList>(form, "barcodeScannerModeDropDownList");
                // SNAPI needs the key Zebra's driver installs (here in Mono's own registry)
                ui.Run(() => { Page(form, "barcodePageViewPage"); mode.SelectedIndex = 2; });
                Assert.EndsWith("드라이버가 설치되지 않았습니다.", Texts(ui, form, "scannerStatusLabel")[0]);
                Microsoft.Win32.Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Zebra\Zebra Scanners\CoreScanner").Close();
                // Leaving and reselecting mode 2 runs the driver check again now that the key
                // exists; the list then holds "미지정" and the one scanner.
                ui.Run(() => { mode.SelectedIndex = 0; mode.SelectedIndex = 2; });
                Assert.Equal(new[] { "미지정", scanner }, ui.Run(() => Forms.Get<RadDropDownList>(form, "handHeldScannerDropDownList").Items.Select(i => i.Text).ToArray()));
                Post(ui, form, () => Click(form, "saveBarcodeScannerButton"));
                // Saving without a chosen scanner is refused with a box.
                Assert.Equal("상품용 바코드 스캐너가 설정되지 않았습니다.", ui.Answer());
                ui.Run(() =>
                {
                    Forms.Get<RadDropDownList>(form, "handHeldScannerDropDownList").SelectedIndex = 1;
                    Click(form, "saveBarcodeScannerButton");
                });
                Assert.Equal("바코드 스캐너 : SNAPI", ui.Run(() => label.Text));
                // The save writes mode 2, the one-scanner flag and the chosen scanner, and the
                // main window switches its label to SNAPI.
                Assert.Equal(new[] { "2", "True", scanner }, Xml("BARCODE_SCANNER/BARCODE_SCANNER_MODE", "BARCODE_SCANNER/USE_ONE_BARCODE_SCANNER", "BARCODE_SCANNER/HAND_HELD_SCANNER"));

                // the camera set up, the packing screen (quota used up here) is the active child: a scan is its tracking number
                ui.Run(() => { Page(form, "cameraPageViewPage"); ChooseCamera(form); Click(form, "cameraSaveBtn"); });
                // The record is dated the first of this month at 12:00, so it counts toward this
                // month; with MAX_PACKING_COUNT 1 the quota is then used up.
                TestEnv.Sql("INSERT INTO packing_record (customer_id, type, record_time) VALUES ('test', '포장', DATE_FORMAT(NOW(), '%Y-%m-01 12:00:00'))");
                GlobalValue.Recording.MAX_PACKING_COUNT = 1;
                ui.Run(() => Forms.Get<ToolStripMenuItem>(main, "packingMenuItem").PerformClick());
                PackingRecordForm_DirectShow packing = null;
                ui.WaitFor(() => (packing = main.ActiveMdiChild as PackingRecordForm_DirectShow) != null);
                // The fed scan reaches the active packing screen, which answers with the quota
                // box.
                CCoreScannerClass.Feed("TRK-0001");
                Assert.Equal("사용 가능한 포장 촬영 횟수를 모두 사용하였습니다. (1회)", ui.Answer());

                // back to HID: the SNAPI reader is closed
                ui.Run(() =>
                {
                    // The settings screen is activated to switch back to HID, then the packing
                    // screen is made active again.
                    form.Activate();
                    Page(form, "barcodePageViewPage");
                    mode.SelectedIndex = 0;
                    Click(form, "saveBarcodeScannerButton");
                    packing.Activate();
                });
                Assert.Equal("바코드 스캐너 : HID", ui.Run(() => label.Text));
                CCoreScannerClass.Feed("TRK-0002");
                System.Threading.Thread.Sleep(500);
                // After the switch, a fed scan no longer reaches the packing screen; half a second
                // later its tracking box is still empty.
                Assert.Equal("", Texts(ui, packing, "trackingNumberTBox")[0]);
                ui.Run(() => main.Close());
            }
            // The key is removed again, so later tests start without the driver.
            Microsoft.Win32.Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\Zebra", false);
        }

        [Fact]
        public void UserInfoAndDatabasePagesSaveAndShowAgain()
        {
            SignIn();
            // a customer with its own data database, as LogIn_DB sets it
            GlobalValue.Database.USE_LOCAL_DB = true;
            GlobalValue.Database.DATA_HOST = GlobalValue.Database.HOST;
            GlobalValue.Database.DATA_PORT = GlobalValue.Database.PORT;
            GlobalValue.Database.DATA_NAME = "ixnoria";
            // The connection string from before the page is used, kept to show that a connection
            // test doesn't change it.
            string data = GlobalValue.Database.DATA_CONNECTION_STRING;
            using (Ui ui = new Ui())
            {
                MainForm main = OpenMain(ui);
                GeneralSettingForm form = OpenSettings(ui, main);
                // The user page shows the master's ID, name and company as SignIn wrote them.
                Assert.Equal(new[] { "tester", "홍길동", "테스트상사" }, Texts(ui, form, "userIDTBox", "userNameTBox", "companyNameTBox"));
                ui.Run(() =>
                {
                    Page(form, "userInfoPageViewPage");
                    Forms.Get<RadTextBox>(form, "userNameTBox").Text = "홍길순";
                    Forms.Get<RadTextBox>(form, "companyPhoneTBox").Text = "02-123-4567";
                    Click(form, "saveBtn");
                });
                // Saving writes the new name to user_data.
                Assert.Equal("사용자정보가 저장되었습니다.", Status(ui, form));
                Assert.Equal("홍길순", TestEnv.Sql("SELECT user_name FROM user_data WHERE customer_id = 'test' AND user_id = 'tester'").Rows[0][0]);

                // 접속 테스트 keeps the database in use; 저장 of a working one takes it, and user_service keeps it for the next login
                ui.Run(() =>
                {
                    Page(form, "databasePageViewPage");
                    Forms.Get<RadTextBox>(form, "databaseTBox").Text = "no_such_db";
                });
                Post(ui, form, () => Click(form, "databaseTestBtn"));
                // A failed test shows a box and leaves the data connection string as it was.
                Assert.Equal("데이터베이스 접속 테스트 실패하였습니다.", ui.Answer());
                Assert.Equal(data, GlobalValue.Database.DATA_CONNECTION_STRING);
                ui.Run(() =>
                {
                    Forms.Get<RadTextBox>(form, "databaseTBox").Text = TestEnv.DbName;
                    Click(form, "databaseTestBtn");
                });
                Assert.Equal("데이터베이스 접속 테스트에 성공하였습니다.", Status(ui, form));
                // A successful test reports in the status bar and still doesn't switch the
                // database; only the save does.
                Assert.Equal(data, GlobalValue.Database.DATA_CONNECTION_STRING);
                ui.Run(() => Click(form, "databaseSaveBtn"));
                Assert.Equal("데이터베이스 설정이 저장되었습니다.", Status(ui, form));
                Assert.Contains("Database=" + TestEnv.DbName + ";", GlobalValue.Database.DATA_CONNECTION_STRING);
                // The save puts the new name into the connection string and into user_service.
                Assert.Equal(TestEnv.DbName, TestEnv.Sql("SELECT `database` FROM user_service WHERE customer_id = 'test'").Rows[0][0]);

                form = Reopen(ui, main, form);
                // The reopened screen shows the saved name, phone and database.
                Assert.Equal(new[] { "홍길순", "02-123-4567", TestEnv.DbName }, Texts(ui, form, "userNameTBox", "companyPhoneTBox", "databaseTBox"));
            }
        }

        /// <summary>Nothing in this version calls the exports: run as new X().SaveToExcelFile(file).</summary>
        private static IXLWorksheet Export(string type, string file)
        {
            // The type is found by name in the application's assembly, built with its
            // parameterless constructor, and SaveToExcelFile is called by reflection; the first
            // sheet of the written file is then opened.
            object export = Activator.CreateInstance(typeof(MainForm).Assembly.GetType(type));
            export.GetType().GetMethod("SaveToExcelFile").Invoke(export, new object[] { file });
            return new XLWorkbook(file).Worksheet(1);
        }

        /// <summary>
        /// Cells 1 to columns of one row as strings; an empty cell gives "".
        /// </summary>
        private static string[] Row(IXLWorksheet sheet, int row, int columns) => Enumerable.Range(1, columns).Select(c => sheet.Cell(row, c).GetString()).ToArray();

        [Fact]
        public void ExportsHoldTheRowsUnderTheirHeaders()
        {
            SignIn();
            // P2 is inserted before P1, yet the export lists P1 first and numbers the rows from 1,
            // so the rows are sorted, not kept in insert order.
            TestEnv.Sql("INSERT INTO product_list (customer_id, code, extra_code, barcode, name, maker) VALUES ('test', 'P2', 'E2', '8800002', '양말', '브랜드B'), ('test', 'P1', 'E1', '8800001', '티셔츠', '브랜드A')");
            TestEnv.Sql("INSERT INTO user_order_excel (customer_id, default_format, market_name, format, order_date, order_number) VALUES ('test', 'Y', '쿠팡', 'xlsx', 'A', 'B')");
            using (Ui ui = new Ui())
            {
                // The exports run on the UI thread.
                IXLWorksheet products = ui.Run(() => Export("IxnoRia.Product.ExcelProductList", Path.Combine(TestEnv.Folder, "products.xlsx")));
                Assert.Equal("상품리스트", products.Name);
                Assert.Equal(new[] { "번호", "상품코드", "상품번호", "상품바코드", "상품명", "브랜드" }, Row(products, 1, 6));
                Assert.Equal(new[] { "1", "P1", "E1", "8800001", "티셔츠", "브랜드A" }, Row(products, 2, 6));
                Assert.Equal(new[] { "2", "P2", "E2", "8800002", "양말", "브랜드B" }, Row(products, 3, 6));

                IXLWorksheet formats = ui.Run(() => Export("IxnoRia.Setting.OrderExcelFormatList", Path.Combine(TestEnv.Folder, "formats.xlsx")));
                Assert.Equal("주문서포멧", formats.Name);
                Assert.Equal(new[] { "기본포멧", "주문서명", "파일유형", "주문일자", "주문번호", "상품코드" }, Row(formats, 1, 6));
                // The format row has no product code column, so its sixth cell is empty; column 18
                // holds the 송장번호 header.
                Assert.Equal(new[] { "Y", "쿠팡", "xlsx", "A", "B", "" }, Row(formats, 2, 6));
                Assert.Equal("송장번호", formats.Cell(1, 18).GetString());
            }
        }
    }
}
