/*
 * Drives the login dialog on a UI thread through the Ui helper: it fills the dialog's text boxes,
 * posts clicks on its buttons, answers the message boxes they raise, and reads back rows through
 * TestEnv.Sql. Account writes a fresh account under the test's own name, so tests never share
 * failure counts, sessions or service rows. Open has to come before Press or LogIn, because it
 * waits for the start-up checks to enable the login button. The upgrade check runs UpgradeRun in a
 * child process, since its button ends the process. The mail checks listen for SMTP on a free
 * loopback port that is written into the config XML, then decode the mail from the captured
 * session.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml;
using IxnoRia.Common;
using IxnoRia.Config;
using IxnoRia.GlobalValues;
using IxnoRia.Login;
using Telerik.WinControls.UI;
using Xunit;

namespace IxnoRia.Tests
{
    public class LoginTests
    {
        /// <summary>
        /// The whole text of the box shown for a blocked account, compared in full after the fifth
        /// failure.
        /// </summary>
        private const string LOCKED = "해당 계정은 5회 이상의 로그인 실패로 고객정보 보호를 위하여 계정이 잠겼습니다.\n고객센터로 문의바랍니다.";

        /// <summary>Opens the login dialog as Program.Main does and waits for its start-up checks (statuses: what its status line showed).</summary>
        private static LoginForm Open(Ui ui, List<string> statuses = null)
        {
            // The form is built on the UI thread, and the status handler is attached before Show,
            // so every start-up message is recorded, including the empty one that ends the checks.
            LoginForm form = ui.Run(() =>
            {
                LoginForm f = new LoginForm();
                RadLabel status = Forms.Get<RadLabel>(f, "statusLabel");
                if (statuses != null) status.TextChanged += (s, e) => statuses.Add(status.Text);
                f.Show();
                return f;
            });
            // Polls until the login button is enabled, which marks the start-up checks as
            // finished; pressing earlier would race them.
            ui.WaitFor(() => Forms.Get<RadButton>(form, "loginBtn").Enabled);
            return form;
        }

        /// <summary>Types the IDs and the password and presses 로그인 (posted, since it may show a box itself).</summary>
        private static void Press(Ui ui, LoginForm form, string customerId, string userId, string password)
        {
            ui.Run(() =>
            {
                Forms.Get<RadTextBox>(form, "customerIdTBox").Text = customerId;
                Forms.Get<RadTextBox>(form, "userIdTBox").Text = userId;
                Forms.Get<RadTextBox>(form, "passwordTBox").Text = password;
                // The click is posted rather than run, so Run returns at once; a direct
                // PerformClick would block inside Run until the modal box closed, and Answer could
                // never reach that box.
                form.BeginInvoke(new Action(Forms.Get<RadButton>(form, "loginBtn").PerformClick));
            });
        }

        /// <summary>
        /// Used where the press should end in a single message box: that box is answered with Retry
        /// and its text is returned.
        /// </summary>
        private static string LogIn(Ui ui, LoginForm form, string customerId, string userId, string password)
        {
            Press(ui, form, customerId, userId, password);
            return ui.Answer(DialogResult.Retry);
        }

        /// <summary>The test's own account in the tests' database: customer ID = user ID = name, data DB = the tests' database.</summary>
        private static void Account(string name, string password, int approved = 1, string expired = "2099-12-31")
        {
            // Rows under this name are deleted first, so a rerun starts from exactly one row per
            // table, and failed_count and blocked start from their column defaults.
            foreach (string table in new[] { "users", "user_service", "user_data" })
                TestEnv.Sql("DELETE FROM " + table + " WHERE customer_id = @p0", name);
            // The stored password is EncryptString's output for the plain one; later asserts
            // compare the column with the same call.
            TestEnv.Sql("INSERT INTO users(customer_id, id, password, master) VALUES(@p0, @p0, @p1, 1)", name, new EncryptDecrypt().EncryptString(password));
            // approved and expired_date drive the refusals checked below; the database, db_id and
            // db_password columns point at the tests' database, which a successful login turns
            // into the data connection string.
            TestEnv.Sql("INSERT INTO user_service(customer_id, approved, expired_date, max_packing_count, wms_code, use_local_db, `database`, db_id, db_password) " +
                "VALUES(@p0, @p1, @p2, 500, 'TESTWMS', 1, @p3, 'ixnoria', 'ixnoria')", name, approved, expired, TestEnv.DbName);
            TestEnv.Sql("INSERT INTO user_data(customer_id, user_id, comp_name, user_name, user_email) VALUES(@p0, @p0, '테스트상사', '홍길동', @p1)", name, name + "@example.com");
        }

        /// <summary>
        /// Reads one column of the account's first users row; it throws if the account has no row.
        /// </summary>
        private static object User(string name, string column) => TestEnv.Sql("SELECT " + column + " FROM users WHERE customer_id = @p0", name).Rows[0][0];

        [Fact]
        public void StartChecksThenEmptyFieldsAndUnknownCustomerAreRefused()
        {
            using (Ui ui = new Ui())
            {
                List<string> statuses = new List<string>();
                LoginForm form = Open(ui, statuses);
                // The order matters: the four check messages come first, then the empty text that
                // clears the status line.
                Assert.Equal(new[] { "네트워크 확인중 ...", "시스템정보 확인중 ...", "설정파일 로드중 ...", "업그레이드 확인중 ...", "" }, statuses);

                // Each empty field is refused on its own, in the order customer ID, user ID,
                // password, and each box is answered with Answer's default.
                Press(ui, form, "", "nobody", "secret");
                Assert.Equal("고객아이디가 입력되지 않았습니다.", ui.Answer());
                Press(ui, form, "nobody", "", "secret");
                Assert.Equal("사용자아이디가 입력되지 않았습니다.", ui.Answer());
                Press(ui, form, "nobody", "nobody", "");
                Assert.Equal("패스워드가 입력되지 않았습니다.", ui.Answer());
                // Only with all three fields filled does an unknown customer get the
                // not-registered message.
                Assert.Equal("등록되지 않은 사용자 입니다.", LogIn(ui, form, "nobody", "nobody", "secret"));
            }
        }

        [Fact]
        public void FiveWrongPasswordsLockTheAccount()
        {
            Account("t-lock", "right");
            using (Ui ui = new Ui())
            {
                LoginForm form = Open(ui);
                // The count in the message and the failed_count column rise together; for example,
                // the third wrong try shows "(3회 오류)" and stores 3, and blocked turns true only on
                // the fifth.
                for (int i = 1; i <= 5; i++)
                {
                    Assert.StartsWith(string.Format("패스워드가 일치하지 않습니다. ({0}회 오류)", i), LogIn(ui, form, "t-lock", "t-lock", "wrong"));
                    Assert.Equal(i, Convert.ToInt32(User("t-lock", "failed_count")));
                    Assert.Equal(i == 5, Convert.ToBoolean(User("t-lock", "blocked")));
                }
                // Once blocked, even the right password gets LOCKED, so the block is checked no
                // later than the password.
                Assert.Equal(LOCKED, LogIn(ui, form, "t-lock", "t-lock", "right"));
            }
        }

        [Fact]
        public void UnapprovedAndExpiredAccountsAreRefused()
        {
            // One account is unapproved (approved 0) and one has expired (its date is past); each
            // is refused with its own message, and the expiry message echoes the stored date.
            Account("t-new", "pw", approved: 0);
            Account("t-old", "pw", expired: "2000-01-01");
            using (Ui ui = new Ui())
            {
                LoginForm form = Open(ui);
                Assert.Equal("아직 가입 승인이 완료되지 않았습니다.", LogIn(ui, form, "t-new", "t-new", "pw"));
                Assert.Equal("유효기간이 만료되었습니다. (만료일:2000-01-01)", LogIn(ui, form, "t-old", "t-old", "pw"));
            }
        }

        [Fact]
        public void LoginElsewhereIsAskedAboutThenRefusedOrTakenOver()
        {
            Account("t-twice", "pw");
            TestEnv.Sql("DELETE FROM user_session WHERE customer_id = 't-twice'");
            // A session row from another PC makes the dialog see this ID as logged in elsewhere.
            TestEnv.Sql("INSERT INTO user_session(customer_id, user_id, pc_name, ip_address) VALUES('t-twice', 't-twice', 'OTHER-PC', '127.0.0.1')");
            using (Ui ui = new Ui())
            {
                LoginForm form = Open(ui);
                Press(ui, form, "t-twice", "t-twice", "pw");
                // The first box asks whether to take over; answering No brings the double-login
                // notice, and the dialog stays open for the second press.
                Assert.Equal("해당 아이디가 이미 OTHER-PC[127.0.0.1] 에 로그인되었습니다.\n기존 로그인은 해제하고 새롭게 로그인하시겠습니까?", ui.Answer(DialogResult.No));
                Assert.Equal("이중접속으로 패킹모니터를 종료합니다.", ui.Answer(DialogResult.Retry));

                Press(ui, form, "t-twice", "t-twice", "pw");
                // Answering Yes takes over the session, and the dialog then closes with OK.
                ui.Answer(DialogResult.Yes);
                ui.WaitFor(() => form.DialogResult == DialogResult.OK);
            }
            // Single throws unless exactly one session row is left, so the other PC's row was
            // replaced by one carrying this machine's SYSTEM_NAME.
            Assert.Equal(GlobalValue.Customer.SYSTEM_NAME, TestEnv.Sql("SELECT pc_name FROM user_session WHERE customer_id = 't-twice'").Rows.Cast<System.Data.DataRow>().Single()[0]);
        }

        [Fact]
        public void AccountLogsInAndFillsGlobalValueFromUserService()
        {
            Account("t-ok", "pw");
            // A failure count left at 2 before a correct login; the last assert shows that a
            // success resets it to 0.
            TestEnv.Sql("UPDATE users SET failed_count = 2 WHERE customer_id = 't-ok'");
            using (Ui ui = new Ui())
            {
                LoginForm form = Open(ui);
                Press(ui, form, "t-ok", "t-ok", "pw");
                // A successful login shows no box; DialogResult OK is the only signal.
                ui.WaitFor(() => form.DialogResult == DialogResult.OK);
            }
            // The GlobalValue fields come from the account's user_service row: expiry date, WMS
            // code, packing limit, and a data connection string built from its database, db_id and
            // db_password.
            Assert.Equal("t-ok", GlobalValue.Customer.ID);
            Assert.Equal("2099-12-31", GlobalValue.Customer.EXPIRED_DATE);
            Assert.Equal("TESTWMS", GlobalValue.WMS.CODE);
            Assert.Equal(500, GlobalValue.Recording.MAX_PACKING_COUNT);
            // For example, with DbName "x" the expected string holds
            // "Database=x;Uid=ixnoria;Pwd=ixnoria;".
            Assert.Equal(string.Format("Server=127.0.0.1;Port=3306;Database={0};Uid=ixnoria;Pwd=ixnoria;CharSet=utf8mb4;Convert Zero Datetime=True", TestEnv.DbName), GlobalValue.Database.DATA_CONNECTION_STRING);
            Assert.Equal(0, Convert.ToInt32(User("t-ok", "failed_count")));
        }

        [Fact]
        public void RememberSavesAndRestoresTheIdsInTheConfigFile()
        {
            using (Ui ui = new Ui())
            {
                LoginForm form = Open(ui);
                // No account is created for t-remember here, and the press ends in a message box,
                // yet the config's LOGIN node already holds the IDs.
                ui.Run(() => Forms.Get<RadCheckBox>(form, "rememberCBox").Checked = true);
                LogIn(ui, form, "t-remember", "me", "x");
                XmlDocument xml = new XmlDocument();
                xml.Load(GlobalValue.Path.CONFIG_FILE);
                // The LOGIN children in document order (checkbox flag, customer ID, user ID),
                // joined with '|'.
                Assert.Equal("True|t-remember|me", string.Join("|", xml.SelectNodes("CONFIG/LOGIN/*").Cast<XmlNode>().Select(n => n.InnerText)));

                // A dialog opened afterwards takes the checkbox and both IDs back from the file.
                LoginForm second = Open(ui);
                Assert.True(ui.Run(() => Forms.Get<RadCheckBox>(second, "rememberCBox").Checked));
                Assert.Equal("t-remember|me", ui.Run(() => Forms.Get<RadTextBox>(second, "customerIdTBox").Text + "|" + Forms.Get<RadTextBox>(second, "userIdTBox").Text));

                ui.Run(() => Forms.Get<RadCheckBox>(second, "rememberCBox").Checked = false);
                LogIn(ui, second, "t-remember", "me", "x");
                xml.Load(GlobalValue.Path.CONFIG_FILE);
                // With the box unchecked, the press stores False and empties both ID nodes, hence
                // "False||".
                Assert.Equal("False||", string.Join("|", xml.SelectNodes("CONFIG/LOGIN/*").Cast<XmlNode>().Select(n => n.InnerText)));
            }
        }

        /// <summary>
        /// "IxnoRia.Tests.exe upgrade" (Program): opens LoginForm and presses its upgrade button, which starts the updater and
        /// ends the process (Environment.Exit), so UpgradeButtonStartsTheUpdater runs it in a process of its own.
        /// </summary>
        public static int UpgradeRun()
        {
            using (Ui ui = new Ui())
            {
                LoginForm form = Open(ui);
                // The upgrade click is posted because it shows a box; Answer closes that box with
                // OK.
                ui.Run(() => form.BeginInvoke(new Action(Forms.Get<RadButton>(form, "upgradeButton").PerformClick)));
                ui.Answer(DialogResult.OK);
                // Keeps the child waiting so that the updater's exit, not this method, ends the
                // process; return 1 is reached only if the process outlives the sleep.
                System.Threading.Thread.Sleep(30000);
            }
            return 1;
        }

        [Fact]
        public void NewerVersionShowsTheUpgradeButtonThatStartsTheUpdater()
        {
            string version = typeof(LoginForm).Assembly.GetName().Version.ToString();
            string url = "http://127.0.0.1/IxnoRia/" + Guid.NewGuid() + ".zip";
            TestEnv.Sql("DELETE FROM upgrade2");
            TestEnv.Sql("INSERT INTO upgrade2(seq, version, allow_upgrade) VALUES(1, @p0, 1)", version);
            TestEnv.Sql("INSERT INTO upgrade2(seq, version, download_url) VALUES(2, '99.0.0.0', @p0)", url);
            try
            {
                using (Ui ui = new Ui())
                {
                    LoginForm form = Open(ui);
                    Assert.True(ui.Run(() => Forms.Get<RadButton>(form, "upgradeButton").Visible));
                    // The status line names the newer version, and the upgrade button is shown.
                    Assert.Equal("새로운 버전 [Ver. 99.0.0.0] 이 있습니다. ", ui.Run(() => Forms.Get<RadLabel>(form, "statusLabel").Text));
                }

                // The child runs UpgradeRun; the updater's log in the base directory is then
                // polled up to 100 times at 200 ms (about 20 s) for the URL.
                TestEnv.RunChild("upgrade", "");
                string log = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "IxnoRia_Upgrade.log");
                for (int i = 0; i < 100 && !(File.Exists(log) && File.ReadAllText(log).Contains(url)); i++) System.Threading.Thread.Sleep(200);
                Assert.Contains(url, File.ReadAllText(log));
            }
            finally
            {
                // upgrade2 is emptied even on failure, so later start-up checks don't find these
                // rows.
                TestEnv.Sql("DELETE FROM upgrade2");
            }
        }

        /// <summary>A one-message SMTP server (the mail server of the config XML): returns the session as the client sent it.</summary>
        private static Task<string> MailServer(TcpListener listener)
        {
            // Takes one client only. It greets with 220, answers each command with 250, DATA with
            // 354 and the lone "." that ends the data with 250, and stops after replying 221 to
            // QUIT or when the client closes.
            return Task.Run(() =>
            {
                using (TcpClient client = listener.AcceptTcpClient())
                using (NetworkStream stream = client.GetStream())
                {
                    StreamReader reader = new StreamReader(stream, Encoding.ASCII);
                    StreamWriter writer = new StreamWriter(stream, Encoding.ASCII) { AutoFlush = true, NewLine = "\r\n" };
                    StringBuilder mail = new StringBuilder();
                    bool data = false;
                    writer.WriteLine("220 localhost");
                    for (string line; (line = reader.ReadLine()) != null;)
                    {
                        // Every line, commands, headers and body alike, is kept with a '\n'
                        // ending, so the result is the whole session as the client sent it.
                        mail.Append(line).Append('\n');
                        // Inside DATA, lines are only recorded until the lone "."; no command is
                        // answered there.
                        if (data) { if (line == ".") { data = false; writer.WriteLine("250 OK"); } continue; }
                        if (line.StartsWith("DATA", StringComparison.OrdinalIgnoreCase)) { data = true; writer.WriteLine("354 go ahead"); }
                        else if (line.StartsWith("QUIT", StringComparison.OrdinalIgnoreCase)) { writer.WriteLine("221 bye"); break; }
                        else writer.WriteLine("250 OK");
                    }
                    return mail.ToString();
                }
            });
        }

        /// <summary>Presses a FindLoginInfoForm button with the mail server listening; returns the box's text and the mail (recipient and decoded body).</summary>
        private static string[] Send(Ui ui, FindLoginInfoForm find, string button, int port)
        {
            // The listener is started before the click, so the client's connection is waited for
            // and not refused.
            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            try
            {
                Task<string> session = MailServer(listener);
                ui.Run(() => find.BeginInvoke(new Action(Forms.Get<RadButton>(find, button).PerformClick)));
                string answer = ui.Answer();
                // The box appears once the send is over; the session then gets up to 30 s to
                // finish.
                Assert.True(session.Wait(30000));
                // The recipient is read from the RCPT TO line, and the body is the text between
                // the first blank line (the end of the headers) and the closing "."; it is
                // base64-decoded as UTF-8.
                string rcpt = Regex.Match(session.Result, "^RCPT TO:<(.*)>", RegexOptions.Multiline).Groups[1].Value;
                string body = Regex.Match(session.Result, "\n\n(.*?)\n\\.\n", RegexOptions.Singleline).Groups[1].Value;
                return new[] { answer, rcpt, Encoding.UTF8.GetString(Convert.FromBase64String(body)) };
            }
            finally
            {
                // Stopped even when an assert fails, so the port is free for the next Send.
                listener.Stop();
            }
        }

        [Fact]
        public void FindIdAndResetPasswordSendMailAndResetChangesThePassword()
        {
            Account("t-mail", "old");
            // Port 0 lets the system pick a free port; it is released again, written to
            // CONFIG/MAIL/SMTP_PORT, and reloaded through LoadConfig so the mail settings use it.
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            XmlDocument xml = new XmlDocument();
            xml.Load(GlobalValue.Path.CONFIG_FILE);
            xml.SelectSingleNode("CONFIG/MAIL/SMTP_PORT").InnerText = port.ToString();
            xml.Save(GlobalValue.Path.CONFIG_FILE);
            Assert.True(new ConfigFile(GlobalValue.Path.CONFIG_FILE).LoadConfig(out string message), message);

            using (Ui ui = new Ui())
            {
                LoginForm form = Open(ui);
                // Fills both IDs on the login dialog, then calls the label's protected OnClick by
                // reflection, as a mouse click would; Single requires exactly one open
                // FindLoginInfoForm.
                Func<FindLoginInfoForm> openFind = () =>
                {
                    ui.Run(() => Forms.Get<RadTextBox>(form, "customerIdTBox").Text = "t-mail");
                    ui.Run(() => Forms.Get<RadTextBox>(form, "userIdTBox").Text = "t-mail");
                    ui.Run(() => typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Forms.Get<RadLabel>(form, "findLoginInfoLabel"), new object[] { EventArgs.Empty }));
                    return ui.Run(() => Application.OpenForms.OfType<FindLoginInfoForm>().Single());
                };

                FindLoginInfoForm find = openFind();
                ui.Run(() =>
                {
                    // The company, name and e-mail match the user_data row that Account wrote for
                    // t-mail.
                    Forms.Get<RadTextBox>(find, "compayNameTBox").Text = "테스트상사";
                    Forms.Get<RadTextBox>(find, "userNameTBox").Text = "홍길동";
                    Forms.Get<RadTextBox>(find, "userEmailTBox").Text = "t-mail@example.com";
                });
                // Finding the ID sends both IDs to the registered address and shows a box.
                string[] sent = Send(ui, find, "findIdBtn", port);
                Assert.Equal("등록된 이메일로 고객 아이디 와 사용자 아이디가 전송되었습니다.", sent[0]);
                Assert.Equal("t-mail@example.com", sent[1]);
                Assert.Contains("고객 아이디 : t-mail", sent[2]);

                find = openFind();
                // The password page, opened anew, already carries the customer ID typed on the
                // login dialog.
                ui.Run(() => Forms.Get<RadPageView>(find, "radPageView1").SelectedPage = Forms.Get<RadPageViewPage>(find, "findPwdPageViewPage"));
                Assert.Equal("t-mail", ui.Run(() => Forms.Get<RadTextBox>(find, "customerIdTBox").Text));
                // a mail that cannot be sent (no server) leaves the password as it was
                ui.Run(() => find.BeginInvoke(new Action(Forms.Get<RadButton>(find, "passwordResetBtn").PerformClick)));
                // At this point nothing listens on the port, so sending fails.
                Assert.StartsWith("메일 전송에 실패하였습니다.", ui.Answer());
                // The stored password is still the encrypted "old".
                Assert.Equal(new EncryptDecrypt().EncryptString("old"), User("t-mail", "password"));
                sent = Send(ui, find, "passwordResetBtn", port);
                Assert.Equal("등록된 이메일로 새로운 패스워드가 전송되었습니다.", sent[0]);
                Assert.Equal("t-mail@example.com", sent[1]);
                // The new password is read from the "새 패스워드 : " line of the mail; it is 8
                // characters long, and its encrypted form is what users now stores.
                string newPassword = Regex.Match(sent[2], "새 패스워드 : (\\S+)").Groups[1].Value;
                Assert.Equal(8, newPassword.Length);
                Assert.Equal(new EncryptDecrypt().EncryptString(newPassword), User("t-mail", "password"));
            }
        }
    }
}
