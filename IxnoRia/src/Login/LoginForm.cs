/*
 * Runs the login dialog of a WinForms client against a MySQL back end. When the form is first
 * shown, a background worker pings a host, gathers system info, restores remembered IDs from the
 * config file and looks for a newer build in the upgrade2 table, reporting progress in the status
 * label. A login validates the inputs on the UI thread, saves the remember setting, disables the
 * inputs and runs LogIn_DB on a second worker. LogIn_DB checks the users, user_service and
 * optionally user_session tables against the server clock, and on success copies the customer's
 * service settings into GlobalValue. InsertLogInLog records each verdict and keeps the failure
 * counter and lock flag.
 */
using System;
using System.Data;
using System.Reflection;
using log4net;
using log4net.Config;
using System.Net;
using System.Net.NetworkInformation;
using System.Windows.Forms;
using Telerik.WinControls;
using IxnoRia.Config;
using IxnoRia.Login;
using IxnoRia.Common;
using IxnoRia.RayMySQL;
using IxnoRia.Update;
using IxnoRia.GlobalValues;

namespace IxnoRia.Login
{
    public partial class LoginForm : Telerik.WinControls.UI.RadForm
    {
        /// <summary>
        /// One logger for the declaring type; the constructor overrides its level from
        /// GlobalValue.Logging.LOG_LEVEL before anything else logs.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        //Encrypt Decrypt String
        private EncryptDecrypt encryptDecrypt;

        /// <summary>
        /// Both workers are created lazily by their _Start methods on first use and then reused;
        /// BackgroundWorker.RunWorkerAsync throws if the same worker is still busy.
        /// </summary>
        private System.ComponentModel.BackgroundWorker initializeBackgroundWorker;
        private System.ComponentModel.BackgroundWorker loginBackgroundWorker;
        private System.ComponentModel.IContainer components;
        private Telerik.WinControls.UI.RadCheckBox rememberCBox;
        private Telerik.WinControls.UI.RadLabel passwordLabel;
        private Telerik.WinControls.UI.RadLabel userIdLabel;
        private Telerik.WinControls.UI.RadLabel customerIdLabel;
        private Telerik.WinControls.UI.RadButton loginBtn;
        private Telerik.WinControls.UI.RadTextBox passwordTBox;
        private Telerik.WinControls.UI.RadTextBox userIdTBox;
        private Telerik.WinControls.UI.RadTextBox customerIdTBox;
        private Telerik.WinControls.UI.RadLabel versionLabel;
        private System.Windows.Forms.PictureBox pictureBox1;
        private Telerik.WinControls.UI.RadLabel registerLabel;
        private Telerik.WinControls.UI.RadLabel findLoginInfoLabel;
        private Telerik.WinControls.UI.RadLabel statusLabel;
        private Telerik.WinControls.UI.RadButton upgradeButton;

        /// <summary>
        /// The logger level is set before InitializeComponent, so any logging during control setup
        /// already uses the configured level.
        /// </summary>
        public LoginForm()
        {
            ((log4net.Repository.Hierarchy.Logger)log.Logger).Level = GlobalValue.Logging.LOG_LEVEL;

            // Designer setup must run first, because InitializeCustomConponent writes to
            // FormElement and versionLabel, which it creates.
            InitializeComponent();
            InitializeCustomConponent();
        }


        /// <summary>
        /// Applies the look the designer does not set, creates the encryptor and sets process-wide
        /// HTTP defaults that later web requests pick up.
        /// </summary>
        private void InitializeCustomConponent()
        {
            //Image border for form
            this.FormElement.ImageBorder.Visibility = Telerik.WinControls.ElementVisibility.Collapsed;

            //Titlebar color
            this.FormElement.TitleBar.FillPrimitive.BackColor = System.Drawing.Color.FromArgb(255, 192, 192);

            //Encrypt Decrypt String
            encryptDecrypt = new EncryptDecrypt();


            //버전 정보 
            
            string version = Assembly.GetExecutingAssembly().GetName().Version.ToString();
            this.versionLabel.Text = string.Format("Ver. {0}", version);

            //WebRequest
            ServicePointManager.UseNagleAlgorithm = false;
            // These ServicePointManager settings are global: with Nagle off, small writes go out
            // at once, and with Expect100Continue off, POST bodies are sent without waiting for a
            // 100-continue reply.
            ServicePointManager.Expect100Continue = false;
            // With a null default proxy, WebRequest instances that set no proxy of their own
            // connect directly and skip proxy detection.
            WebRequest.DefaultWebProxy = null;

        }


        /// <summary>
        /// Switches the labels to English text; each label is moved 15 pixels left to fit the
        /// longer wording, so every call shifts them again, and two calls move them 30.
        /// </summary>
        private void InitializeLanguage()
        {
            this.loginBtn.Text = "LOG IN";

            this.customerIdLabel.Location = new System.Drawing.Point(this.customerIdLabel.Location.X - 15, this.customerIdLabel.Location.Y);
            this.customerIdLabel.Text = "CUSTOMER ID";

            this.userIdLabel.Location = new System.Drawing.Point(this.userIdLabel.Location.X - 15, this.userIdLabel.Location.Y);
            this.userIdLabel.Text = "USER ID";

            this.passwordLabel.Location = new System.Drawing.Point(this.passwordLabel.Location.X - 15, this.passwordLabel.Location.Y);
            this.passwordLabel.Text = "PASSWORD";

            this.rememberCBox.Text = "Remember customer ID and user ID";

            this.registerLabel.Text = "Resister";
        
            this.findLoginInfoLabel.Text = "Find ID,Password";
        }

        /// <summary>
        /// The button and the Enter key in the password box both go through
        /// loginBackgroundWorker_Start, so validation and input locking are shared.
        /// </summary>
        private void loginBtn_Click(object sender, EventArgs e)
        {
            loginBackgroundWorker_Start();
        }



        /// <summary>
        /// Runs before the login worker starts, so the remember choice and IDs are saved even when
        /// the login then fails; a save error is only logged and does not stop the login.
        /// </summary>
        private void SaveLoginSetting()
        {
            ConfigFile configFile = new ConfigFile(GlobalValue.Path.CONFIG_FILE);

            string message = "";
            if(!configFile.SaveLoginSetting(rememberCBox.Checked, customerIdTBox.Text, userIdTBox.Text, out message))
            {
                log.Error(String.Format("로그인 설정 저장 에러 : {0}", message));
            }
        }

        /// <summary>
        /// Turns null into an empty string and otherwise escapes the value with
        /// MySqlHelper.EscapeString; it only helps for values placed inside single-quoted literals,
        /// as every caller here does.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? "" : global::MySql.Data.MySqlClient.MySqlHelper.EscapeString(value);
        }

        /// <summary>
        /// Decides a login in fixed order: user row and password, lock flag, service row, approval,
        /// expiry, then the optional duplicate-session check; each failure sets message, logs the
        /// attempt and returns false. Only after all checks pass are the customer's settings copied
        /// into GlobalValue, so a failed attempt leaves most of them as they were, apart from
        /// SESSION_ID, MASTER_ID, APPROVED and EXPIRED, which are written along the way.
        /// </summary>
        private bool LogIn_DB(string customerID, string userID, string password, string encrypted_password, out string message)
        {
            // A fresh session ID for every attempt; InsertLogInLog writes it to user_login_log
            // and, on success, to user_session, so both rows of one attempt share it.
            GlobalValue.Customer.SESSION_ID = Guid.NewGuid().ToString();
            log.Debug(string.Format("SESSION_ID : {0}", GlobalValue.Customer.SESSION_ID));

            message = "";

            MySQL mysql = new MySQL();


            //1. 사용자ID 및 패스워드 확인 
            
            string query = string.Format("SELECT password,failed_count,blocked,master,now() AS `server_time` FROM users WHERE customer_id = '{0}' AND id = '{1}'", EscapeSql(customerID), EscapeSql(userID));
            // The query also returns the server's now(), so the expiry check and the logged login
            // time use the database clock rather than the PC clock.
            DataTable table = mysql.Query(query);
            // No matching row means the customer and user pair is unknown; no server time has been
            // read yet, so the local clock stamps this log entry.
            if(table.Rows.Count == 0)
            {
                message = "등록되지 않은 사용자 입니다.";
                InsertLogInLog(customerID, userID, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), false, "미등록 계정", 0);
                return false;
            }

            //2025-07-08 마스터 여부 확인
            GlobalValue.Customer.MASTER_ID = Convert.ToBoolean(table.Rows[0]["master"]);

            //현재시간 : 로그인 시간 
            DateTime currentTime = Convert.ToDateTime(table.Rows[0]["server_time"]);
            string currentTimeString = currentTime.ToString("yyyy-MM-dd HH:mm:ss");

            //연속실패횟수 
            bool blocked = Convert.ToBoolean(table.Rows[0]["blocked"]);
            // failed_count is the stored count of earlier consecutive failures; it is passed on to
            // InsertLogInLog, which decides whether to add to it or lock the account.
            int failedCount = Convert.ToInt32(table.Rows[0]["failed_count"]);

            // The stored value is compared with the encrypted input as plain strings, so a match
            // requires EncryptString to return the same text for the same password each time.
            if (table.Rows[0]["password"].ToString() != encrypted_password)
            {
                // Counts this failure locally. Example: a stored count of 3 becomes 4, and
                // InsertLogInLog adds one in the database; a stored count of 4 becomes 5, and
                // InsertLogInLog also sets blocked.
                failedCount += 1;

                message = string.Format("패스워드가 일치하지 않습니다. ({0}회 오류)\n5회 이상 실패시, 고객정보 보호를 위하여 계정이 잠김니다.", failedCount);
    
                //로그인 로그에 기록
                InsertLogInLog(customerID, userID, currentTimeString, false, "패스워드 불일치", failedCount);
                return false;

            }

            // Checked after the password, so a wrong password on a locked account still gets the
            // mismatch message and still raises the counter; the locked path passes 0, so its log
            // entry changes no counter.
            if (blocked)
            {
                message = "해당 계정은 5회 이상의 로그인 실패로 고객정보 보호를 위하여 계정이 잠겼습니다.\n고객센터로 문의바랍니다.";
                InsertLogInLog(customerID, userID, currentTimeString, false, "계정 잠김", 0);
                return false;
            }


            //2. APPROVE & EXPIRE
            query = string.Format("SELECT * FROM user_service WHERE customer_id = '{0}'", EscapeSql(customerID));
            // Service settings are kept per customer and not per user; only the first row of the
            // result is read from here on.
            DataTable table_cs = mysql.Query(query);
            if (table_cs.Rows.Count == 0)
            {
                message = "등록되지 않은 사용자 입니다.";
                InsertLogInLog(customerID, userID, currentTimeString, false, "미등록 계정", 0);
                return false;
            }

            

            GlobalValue.Customer.APPROVED = Convert.ToBoolean(table_cs.Rows[0]["approved"]);
            log.Debug(string.Format("APPROVED : {0}", GlobalValue.Customer.APPROVED));
            // Convert.ToBoolean accepts the column's 0/1 or true/false value; unapproved customers
            // stop here before any expiry check.
            if (!GlobalValue.Customer.APPROVED)
            {
                message = "아직 가입 승인이 완료되지 않았습니다.";
                InsertLogInLog(customerID, userID, currentTimeString, false, "미승인 계정", 0);
                return false;
            }

            //2023-04-19 만료일 당일 마지막 시간(23:59:59)까지 유효하도록 변경 
            DateTime expired_date = Convert.ToDateTime(string.Format("{0} 23:59:59",Convert.ToDateTime(table_cs.Rows[0]["expired_date"]).ToString("yyyy-MM-dd")));

           
            log.Info(string.Format("서비스 만료일 : {0}", expired_date.ToString("yyyy-MM-dd HH:mm:ss")));
            log.Info(string.Format("오늘 날짜 : {0}", currentTime.ToString("yyyy-MM-dd HH:mm:ss")));

            // The expiry date is stretched to 23:59:59 of that day. Example: with the server clock
            // at 10:00 on the expiry day, expired_date is later than currentTime, so EXPIRED is
            // false and the login continues.
            if (expired_date >= currentTime)
            {
                
                GlobalValue.Customer.EXPIRED = false;
                
            }
            else
            {
                
                GlobalValue.Customer.EXPIRED = true;
            }

            if (GlobalValue.Customer.EXPIRED)
            {
                // The message shows only the date part of the stretched expiry time.
                message = string.Format("유효기간이 만료되었습니다. (만료일:{0})", expired_date.ToString("yyyy-MM-dd"));
                InsertLogInLog(customerID, userID, currentTimeString, false, string.Format("유효기간만료 : {0}",expired_date.ToString("yyyy-MM-dd")), 0);
                return false;
            }


            //3. 이중 로그인 확인 
            if (GlobalValue.Setting.PREVENT_MULTI_LOGIN)
            {
                // Runs only when PREVENT_MULTI_LOGIN is set; a row in user_session means this
                // customer and user pair already holds a session from an earlier successful login.
                query = string.Format("SELECT * FROM user_session WHERE customer_id = '{0}' AND user_id = '{1}'", EscapeSql(customerID), EscapeSql(userID));
                DataTable table_ul = mysql.Query(query);
                if (table_ul.Rows.Count > 0)
                {
                    // The leftover row is cleared silently only when the PC name, IP and MAC all
                    // equal this PC's values from GlobalValue.Customer; any difference leads to
                    // the question below.
                    if(table_ul.Rows[0]["pc_name"].ToString() == GlobalValue.Customer.SYSTEM_NAME && table_ul.Rows[0]["ip_address"].ToString() == GlobalValue.Customer.LOCAL_IP && table_ul.Rows[0]["mac_address"].ToString() == GlobalValue.Customer.MAC_ADDRESS)
                    {
                        // 로컬에 저장된 IP 주소, 시스템 이름 및 macaddress가 로그인 session에 있는 정보와 모두 같다면 이전에 비정상 종료로 인하여 남아 있는 것으로 판단 --> DELETE 
                        query = string.Format("DELETE FROM user_session WHERE customer_id = '{0}' AND user_id = '{1}'", EscapeSql(customerID), EscapeSql(userID));
                        mysql.NonQuery(query);
                    }
                    else if (RadMessageBox.Show(string.Format("해당 아이디가 이미 {0}[{1}] 에 로그인되었습니다.\n기존 로그인은 해제하고 새롭게 로그인하시겠습니까?", table_ul.Rows[0]["pc_name"].ToString(), table_ul.Rows[0]["ip_address"].ToString()), "이중접속", MessageBoxButtons.YesNo, RadMessageIcon.Exclamation).Equals(System.Windows.Forms.DialogResult.Yes))
                    {
                        // Answering Yes removes the other session's row, so this login takes the
                        // pair over; InsertLogInLog then inserts a new row for this session.
                        query = string.Format("DELETE FROM user_session WHERE customer_id = '{0}' AND user_id = '{1}'", EscapeSql(customerID), EscapeSql(userID));
                        mysql.NonQuery(query);
                    }
                    else
                    {
                        // Answering No ends the attempt; the log message names the PC and IP that
                        // hold the session.
                        message = "이중접속으로 패킹모니터를 종료합니다.";
                        InsertLogInLog(customerID, userID, currentTimeString, false, string.Format("이중접속 : {0}[{1}]", table_ul.Rows[0]["pc_name"].ToString(), table_ul.Rows[0]["ip_address"].ToString()), 0);
                        return false;
                    }
                }
            }



            //4. 서버정보 
            GlobalValue.Database.USE_SQLITE_DB = Convert.ToBoolean(table_cs.Rows[0]["use_sqlite_db"]);
            GlobalValue.Database.USE_LOCAL_DB = Convert.ToBoolean(table_cs.Rows[0]["use_local_db"]);
            GlobalValue.Database.DATA_HOST = table_cs.Rows[0]["db_server"].ToString();
            GlobalValue.Database.DATA_PORT = table_cs.Rows[0]["db_port"].ToString();
            GlobalValue.Database.DATA_NAME = table_cs.Rows[0]["database"].ToString();

            // DATA_ID and DATA_PASSWORD are taken from the service row only for local databases;
            // otherwise the connection string below uses whatever those GlobalValue fields already
            // hold.
            if (GlobalValue.Database.USE_LOCAL_DB)
            {
                GlobalValue.Database.DATA_ID= table_cs.Rows[0]["db_id"].ToString();
                GlobalValue.Database.DATA_PASSWORD = table_cs.Rows[0]["db_password"].ToString();
            }

            //DATA CONNECTION STRING
            GlobalValue.Database.DATA_CONNECTION_STRING = string.Format("Server={0};Port={1};Database={2};Uid={3};Pwd={4};CharSet=utf8mb4;Convert Zero Datetime=True", GlobalValue.Database.DATA_HOST, GlobalValue.Database.DATA_PORT, GlobalValue.Database.DATA_NAME, GlobalValue.Database.DATA_ID, GlobalValue.Database.DATA_PASSWORD);

            //2023-04-07 고객별 포장내역 최대 저장 갯수
            GlobalValue.Database.MAX_ORDER_COUNT = Convert.ToInt32(table_cs.Rows[0]["max_order_count"]);

            // The password is left out of these debug lines, while the connection string built
            // above does contain it.
            log.Debug(string.Format("GlobalValue.Database.USE_LOCAL_DB : {0}", GlobalValue.Database.USE_LOCAL_DB.ToString()));
            log.Debug(string.Format("GlobalValue.Database.DATA_HOST : {0}", GlobalValue.Database.DATA_HOST));
            log.Debug(string.Format("GlobalValue.Database.DATA_PORT : {0}", GlobalValue.Database.DATA_PORT));
            log.Debug(string.Format("GlobalValue.Database.DATA_NAME : {0}", GlobalValue.Database.DATA_NAME));
            log.Debug(string.Format("GlobalValue.Database.DATA_ID : {0}", GlobalValue.Database.DATA_ID));


            //5. 제품정보적용설정
            GlobalValue.Product.USE_PRODUCT_DB = Convert.ToBoolean(table_cs.Rows[0]["use_product_db"]);
            GlobalValue.Product.REPLACE_NAME_WITH_DB = Convert.ToBoolean(table_cs.Rows[0]["replace_name_with_db"]);

            log.Debug(string.Format("GlobalValue.Product.USE_PRODUCT_DB : {0}", GlobalValue.Product.USE_PRODUCT_DB));
            log.Debug(string.Format("GlobalValue.Product.REPLACE_NAME_WITH_DB : {0}", GlobalValue.Product.REPLACE_NAME_WITH_DB));


            //6. 동영상 및 포장내역 저장설정 
            GlobalValue.Recording.USE = true;   //default

            // Recording.USE_VIDEO_SERVER and VIDEO_SERVER_NAME_PORT read the same use_video_server
            // and video_server columns that VideoServer.USE and VideoServer.URL read in step 11.
            GlobalValue.Recording.USE_ORDER_DB = Convert.ToBoolean(table_cs.Rows[0]["use_order_db"]);
            GlobalValue.Recording.USE_FINISH_WHEN_CHECK_ALL = Convert.ToBoolean(table_cs.Rows[0]["use_finish_when_check_all"]);
            GlobalValue.Recording.USE_VIDEO_SERVER = Convert.ToBoolean(table_cs.Rows[0]["use_video_server"]);
            GlobalValue.Recording.VIDEO_SERVER_NAME_PORT = table_cs.Rows[0]["video_server"].ToString();
            GlobalValue.Recording.MAX_PACKING_COUNT = Convert.ToInt32(table_cs.Rows[0]["max_packing_count"]);
            GlobalValue.Recording.MAX_STORAGE_SIZE = Convert.ToDouble(table_cs.Rows[0]["max_storage_size"]);

            log.Debug(string.Format("GlobalValue.Recording.USE_ORDER_DB : {0}", GlobalValue.Recording.USE_ORDER_DB));
            log.Debug(string.Format("GlobalValue.Recording.USE_FINISH_WHEN_CHECK_ALL : {0}", GlobalValue.Recording.USE_FINISH_WHEN_CHECK_ALL));
            log.Debug(string.Format("GlobalValue.Server.USE_VIDEO_SERVER : {0}", GlobalValue.Recording.USE_VIDEO_SERVER));
            log.Debug(string.Format("GlobalValue.Server.VIDEO_SERVER_NAME_PORT : {0}", GlobalValue.Recording.VIDEO_SERVER_NAME_PORT));
            log.Debug(string.Format("GlobalValue.Recording.MAX_PACKING_COUNT : {0}", GlobalValue.Recording.MAX_PACKING_COUNT));
            log.Debug(string.Format("GlobalValue.Recording.MAX_STORAGE_SIZE : {0}", GlobalValue.Recording.MAX_STORAGE_SIZE));


            //7. WMS연동 
            GlobalValue.WMS.USE = Convert.ToBoolean(table_cs.Rows[0]["use_wms"]);
            GlobalValue.WMS.ENABLE = Convert.ToBoolean(table_cs.Rows[0]["wms_enable"]);
            GlobalValue.WMS.CODE = table_cs.Rows[0]["wms_code"].ToString();
            GlobalValue.WMS.ID = table_cs.Rows[0]["wms_id"].ToString();

            log.Debug(string.Format("GlobalValue.WMS.USE : {0}", GlobalValue.WMS.USE));
            log.Debug(string.Format("GlobalValue.WMS.ENABLE : {0}", GlobalValue.WMS.ENABLE));
            log.Debug(string.Format("GlobalValue.WMS.CODE : {0}", GlobalValue.WMS.CODE));
            log.Debug(string.Format("GlobalValue.WMS.ID : {0}", GlobalValue.WMS.ID));


            //8. 제품정보 EDGE BROWSER 연결
            GlobalValue.EdgeBrowser.USE = Convert.ToBoolean(table_cs.Rows[0]["use_edge"]);
            // When use_edge is true but no user_edge_xpath row exists, URL, XPATH, NODE and
            // ATTRIBUTE keep their previous values.
            if (GlobalValue.EdgeBrowser.USE)
            {
                query = "SELECT * FROM user_edge_xpath WHERE customer_id = '" + EscapeSql(customerID) + "'";
                DataTable table_edge = mysql.Query(query);
                if (table_edge.Rows.Count > 0)
                {
                    GlobalValue.EdgeBrowser.URL = table_edge.Rows[0]["url"].ToString();
                    GlobalValue.EdgeBrowser.XPATH = table_edge.Rows[0]["xpath"].ToString();
                    GlobalValue.EdgeBrowser.NODE = table_edge.Rows[0]["node"].ToString();
                    GlobalValue.EdgeBrowser.ATTRIBUTE = table_edge.Rows[0]["attribute"].ToString();
                }
            }

            log.Debug(string.Format("GlobalValue.EdgeBrowser.USE : {0}", GlobalValue.EdgeBrowser.USE));
            log.Debug(string.Format("GlobalValue.EdgeBrowser.URL : {0}", GlobalValue.EdgeBrowser.URL));
            log.Debug(string.Format("GlobalValue.EdgeBrowser.XPATH : {0}", GlobalValue.EdgeBrowser.XPATH));
            log.Debug(string.Format("GlobalValue.EdgeBrowser.NODE : {0}", GlobalValue.EdgeBrowser.NODE));
            log.Debug(string.Format("GlobalValue.EdgeBrowser.ATTRIBUTE : {0}", GlobalValue.EdgeBrowser.ATTRIBUTE));


            //9. 사용기간 및 유료상품 정보 설정 
            GlobalValue.Customer.EXPIRED_DATE = expired_date.ToString("yyyy-MM-dd");

            //2023-04-19 만료일 당일 마지막 시간(23:59:59)까지 유효하도록 변경
            GlobalValue.Customer.REMAINED_DAYS = (expired_date - currentTime).Days;
            // REMAINED_DAYS uses TimeSpan.Days, which drops the part of a day left over. Example:
            // expiry at 23:59:59 and the server at 10:00 three days earlier gives 3 days 13:59:59,
            // so 3; on the expiry day itself it gives 0.
            GlobalValue.Customer.SERVICE_CODE = table_cs.Rows[0]["service_code"].ToString();
            GlobalValue.Customer.SERVICE_PLAN = table_cs.Rows[0]["service_plan"].ToString();
    
            log.Debug(string.Format("GlobalValue.Customer.EXPIRED_DATE : {0}", GlobalValue.Customer.EXPIRED_DATE));
            log.Debug(string.Format("GlobalValue.Customer.REMAINED_DAYS : {0}", GlobalValue.Customer.REMAINED_DAYS));
            log.Debug(string.Format("GlobalValue.Customer.SERVICE_CODE : {0}", GlobalValue.Customer.SERVICE_CODE));
            log.Debug(string.Format("GlobalValue.Customer.SERVICE_PLAN : {0}", GlobalValue.Customer.SERVICE_PLAN));

            //10. 고객상품 
            GlobalValue.Customer.MAX_USER_COUNT = Convert.ToInt32(table_cs.Rows[0]["max_users_count"]);
            // max_users_count and max_product_count are read with Convert.ToInt32, so a NULL in
            // either column throws and the worker reports the error message as the login failure.
            GlobalValue.Product.MAX_PRODUCT_COUNT = Convert.ToInt32(table_cs.Rows[0]["max_product_count"]);
            log.Debug(string.Format("GlobalValue.Customer.MAX_USER_COUNT : {0}", GlobalValue.Customer.MAX_USER_COUNT));
            log.Debug(string.Format("GlobalValue.Product.MAX_PRODUCT_COUNT : {0}", GlobalValue.Product.MAX_PRODUCT_COUNT));


            //11. 동영상서버 
            GlobalValue.VideoServer.USE = Convert.ToBoolean(table_cs.Rows[0]["use_video_server"]);
            // The API key is stored but, unlike the URL, it is not written to the debug log.
            GlobalValue.VideoServer.URL = table_cs.Rows[0]["video_server"].ToString();
            GlobalValue.VideoServer.API_KEY = table_cs.Rows[0]["video_server_api_key"].ToString();

            log.Debug(string.Format("GlobalValue.VideoServer.USE : {0}", GlobalValue.VideoServer.USE));
            log.Debug(string.Format("GlobalValue.VideoServer.URL : {0}", GlobalValue.VideoServer.URL));


            //Login log
            InsertLogInLog(customerID, userID, currentTimeString, true, "", failedCount);

            // The caller reads message only on failure; on success it stays the empty string set
            // at the start.
            return true;
        }

        /// <summary>
        /// Writes one user_login_log row per verdict and then adjusts users: success resets the
        /// counter and, with PREVENT_MULTI_LOGIN, inserts a user_session row. Failure adds one to
        /// the counter when failed_count is 1 to 4, and also locks the account when it is 5 or
        /// more; 0 changes nothing. Each call opens its own MySQL object, separate from the
        /// caller's.
        /// </summary>
        private void InsertLogInLog(string customer_id, string user_id, string login_time, bool success, string message, int failed_count)
        {
            //로그인 로그에 기록
            MySQL mysql = new MySQL();
            //2023-03-28 버전을 함께 저장 
            string version = Assembly.GetExecutingAssembly().GetName().Version.ToString();

            //2023-04-04 로긴 PC 시스템명, IP, MAC 저장
            string clientInfo = string.Format("{0}[{1}]({2})", GlobalValue.Customer.SYSTEM_NAME, GlobalValue.Customer.MAC_ADDRESS, GlobalValue.Customer.LOCAL_IP); 


            // The session ID, version and login time are written unescaped; success is formatted
            // as True or False without quotes, which MySQL reads as a boolean literal.
            string query = string.Format("INSERT INTO user_login_log(customer_id,user_id,client,session_id,version,login_time,success,message) VALUES('{0}','{1}','{2}','{3}','{4}','{5}',{6},'{7}')", EscapeSql(customer_id), EscapeSql(user_id), EscapeSql(clientInfo), GlobalValue.Customer.SESSION_ID, version, login_time, success, EscapeSql(message));

            mysql.NonQuery(query);

            //연속 5번 실패시 계정 잠김 
            if (success)
            {
                // A success clears the failure streak and stores this client's info, version and
                // login time on the user row.
                query = string.Format("UPDATE users SET failed_count = 0, client = '{0}',client_version = '{1}',login_time = '{2}' WHERE customer_id = '{3}' AND id = '{4}'", EscapeSql(clientInfo), version, login_time, EscapeSql(customer_id), EscapeSql(user_id));
                mysql.NonQuery(query);

                if (GlobalValue.Setting.PREVENT_MULTI_LOGIN)
                {
                    // This row is what the duplicate-login check in LogIn_DB finds on the next
                    // login with the same IDs.
                    query = string.Format("INSERT INTO user_session(customer_id,user_id,session_id,ip_address,pc_name,mac_address,login_time) VALUES('{0}','{1}','{2}','{3}','{4}','{5}','{6}')", EscapeSql(customer_id), EscapeSql(user_id), GlobalValue.Customer.SESSION_ID, EscapeSql(GlobalValue.Customer.LOCAL_IP), EscapeSql(GlobalValue.Customer.SYSTEM_NAME), EscapeSql(GlobalValue.Customer.MAC_ADDRESS), login_time);
                    mysql.NonQuery(query);

                }
            }
            else
            {
                //2025-07-07 연속으로 실패하지 않았을 경우에는 업데이트 하지 않도록 변경
                if(failed_count > 0 && failed_count < 5)
                {
                    // The database adds one to its own stored value instead of writing
                    // failed_count, so the two counts stay in step only while nothing else changes
                    // the row between the read and this update.
                    query = string.Format("UPDATE users SET failed_count = failed_count + 1, client = '{0}', client_version = '{1}', login_time = '{2}' WHERE customer_id = '{3}' AND id = '{4}'", EscapeSql(clientInfo), version, login_time, EscapeSql(customer_id), EscapeSql(user_id));
                    mysql.NonQuery(query);
                }
                else if (failed_count >= 5)
                {
                    //2017-04-14 연속5번 실패시 계정 잠금
                    query = string.Format("UPDATE users SET failed_count = failed_count + 1, blocked = true, client = '{0}',client_version = '{1}',login_time = '{2}' WHERE customer_id = '{3}' AND id = '{4}'", EscapeSql(clientInfo), version, login_time, EscapeSql(customer_id), EscapeSql(user_id));
                    // Reached when this failure is the fifth or later in a row; setting blocked
                    // makes later logins stop at the lock check once the password matches.
                    mysql.NonQuery(query);
                }
            }
        }

        private void passwordTBox_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            // Enter in the password box starts the login just like the button; while the worker
            // runs, the box is disabled, so it cannot start a second login.
            if (e.KeyChar.Equals('\r'))
            {
                loginBackgroundWorker_Start();
            }
        }
        


        // 폼 로드후
        private void LoginForm_Shown(object sender, EventArgs e)
        {
            

            // Started from Shown rather than Load, so the form is already on screen while the
            // network, config and upgrade checks run.
            initializeBackgroundWorker_Start();

          
        }

        private void initializeBackgroundWorker_Start()
        {
            log.Debug("초기화 Background 시작");

            // The worker is built and wired once; later calls reuse it, so the handlers are never
            // attached twice.
            if (initializeBackgroundWorker == null)
            {
                this.initializeBackgroundWorker = new System.ComponentModel.BackgroundWorker();
                this.initializeBackgroundWorker.WorkerReportsProgress = true;
                this.initializeBackgroundWorker.WorkerSupportsCancellation = true;
                this.initializeBackgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.initializeBackgroundWorker_DoWork);
                this.initializeBackgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.initializeBackgroundWorker_RunWorkerCompleted);
            }

            this.initializeBackgroundWorker.RunWorkerAsync();
        }


        /// <summary>
        /// Runs on a worker thread, so every status label update goes through Invoke to the UI
        /// thread; the steps run in order and a failed ping skips the rest.
        /// </summary>
        private void initializeBackgroundWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            this.statusLabel.Invoke((System.Windows.Forms.MethodInvoker)(() => {
                this.statusLabel.Text = "네트워크 확인중 ...";
            }));

            //프로그램 시작 전 네트워크 연결 상태 확인 
            if (!NetworkPing())
            {
                // The completed handler decides on this flag rather than on e.Result, so setting
                // it to false is what leads to the network error dialog.
                GlobalValue.System.NETWORK_PING = false;
                e.Result = false;
                return;
            }



            // 시스템 정보 
            this.statusLabel.Invoke((System.Windows.Forms.MethodInvoker)(() => {
                this.statusLabel.Text = "시스템정보 확인중 ...";
            }));

            SystemInfo systemInfo = new SystemInfo();
            // Fills GlobalValue.Customer with the PC name, IP and MAC that the duplicate-login
            // check and the login log use.
            systemInfo.GetInfo();



            // 로그인 화면 설정 
            this.statusLabel.Invoke((System.Windows.Forms.MethodInvoker)(() => {
                this.statusLabel.Text = "설정파일 로드중 ...";
            }));

            ApplyLoginSettig();


            //업그레이드 파일 확인 
            this.statusLabel.Invoke((System.Windows.Forms.MethodInvoker)(() => {
                this.statusLabel.Text = "업그레이드 확인중 ...";
            }));

            // A database error in isUpgradeExist escapes DoWork and arrives as e.Error in the
            // completed handler.
            bool isExist = isUpgradeExist();
            if (isExist)
            {
                this.statusLabel.Invoke((System.Windows.Forms.MethodInvoker)(() => {
                    this.statusLabel.Text = "새로운 버전 [Ver. " + GlobalValue.System.UPGRADE_VERSION + "] 이 있습니다. ";
                }));
            }
            else
            {
                this.statusLabel.Invoke((System.Windows.Forms.MethodInvoker)(() => {
                    this.statusLabel.Text = "";
                }));
            }

            // True only when a newer build was found; the completed handler then shows the upgrade
            // button.
            e.Result = isExist;
        }

        /// <summary>
        /// With a working network, enables the inputs whether or not the upgrade check failed, and
        /// reads e.Result only when e.Error is null, because reading Result after an error throws.
        /// A failed ping shows an error and sets DialogResult to Cancel, which closes the form when
        /// it is shown modally.
        /// </summary>
        private void initializeBackgroundWorker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            if (GlobalValue.System.NETWORK_PING)
            {
                if (e.Error != null) log.Error(e.Error);
                if (e.Error == null && (bool)e.Result)
                {
                    this.upgradeButton.Visible = true;
                }

                this.rememberCBox.Enabled = true;
                this.registerLabel.Enabled = true;
                this.findLoginInfoLabel.Enabled = true;
                this.customerIdTBox.Enabled = true;
                this.userIdTBox.Enabled = true;
                this.passwordTBox.Enabled = true;
                this.loginBtn.Enabled = true;

                // When the IDs were restored from the config file, focus goes straight to the
                // password box.
                if (this.rememberCBox.Checked)
                {
                    this.passwordTBox.Focus();
                }
                else
                {
                    this.customerIdTBox.Focus();
                }
            }
            else
            {
                RadMessageBox.Show("인터넷 접속에 오류가 있습니다. 패킹모니터는 인터넷 연결이 반드시 필요합니다.", "오류", MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            }

            log.Debug("초기화 Background 종료");

        }


        /// <summary>
        /// Called from the initialize worker; the text boxes are written through Invoke, while the
        /// check box is set directly. A config file that fails CheckXMLFile leaves every field as
        /// it is.
        /// </summary>
        private void ApplyLoginSettig()
        {
            //로그인 세팅 
            ConfigFile configFile = new ConfigFile(GlobalValue.Path.CONFIG_FILE);

            if (!configFile.CheckXMLFile(GlobalValue.Path.CONFIG_FILE))
            {
                log.Error("로그인 파일 정합성 체크 에러");
                return;
            }


            bool rememberChecked = false;
            string customerId = "";
            string userId = "";
            string message = "";

            // On a load failure the fields are left as they are and only the loader's message is
            // logged.
            if (configFile.LoadLoginSetting(out rememberChecked, out customerId, out userId, out message))
            {
                if (rememberChecked)
                {
                    this.rememberCBox.Checked = true;
                    this.customerIdTBox.Invoke((System.Windows.Forms.MethodInvoker)(() => {
                        this.customerIdTBox.Text = customerId;
                    }));
                    this.userIdTBox.Invoke((System.Windows.Forms.MethodInvoker)(() => {
                        this.userIdTBox.Text = userId;
                    }));
                    this.passwordTBox.Invoke((System.Windows.Forms.MethodInvoker)(() => {
                        // The password is never restored; only the two IDs are remembered.
                        this.passwordTBox.Text = "";
                    }));
                }
                else
                {
                    this.rememberCBox.Checked = false;
                    this.customerIdTBox.Invoke((System.Windows.Forms.MethodInvoker)(() => {
                        this.customerIdTBox.Text = "";
                    }));
                    this.userIdTBox.Invoke((System.Windows.Forms.MethodInvoker)(() => {
                        this.userIdTBox.Text = "";
                    }));
                    this.passwordTBox.Invoke((System.Windows.Forms.MethodInvoker)(() => {
                        this.passwordTBox.Text = "";
                    }));
                }
            }
            else
            {
                log.Error(string.Format("로그인 설정 로드 에러 : {0}", message));
            }
        }


        /// <summary>
        /// Validates on the UI thread before any worker starts: an empty customer ID, user ID or
        /// password clears the status text, shows an error and returns without saving or logging
        /// in.
        /// </summary>
        private void loginBackgroundWorker_Start()
        {
            this.statusLabel.Text = "로그인중 ...";

            if (this.customerIdTBox.Text == "")
            {
                this.statusLabel.Text = "";
                RadMessageBox.Show("고객아이디가 입력되지 않았습니다.", "로그인", MessageBoxButtons.OK, RadMessageIcon.Error);
                return;
            }

            if (this.userIdTBox.Text == "")
            {
                this.statusLabel.Text = "";
                RadMessageBox.Show("사용자아이디가 입력되지 않았습니다.", "로그인", MessageBoxButtons.OK, RadMessageIcon.Error);
                return;
            }

            if (this.passwordTBox.Text == "")
            {
                this.statusLabel.Text = "";
                RadMessageBox.Show("패스워드가 입력되지 않았습니다.", "로그인", MessageBoxButtons.OK, RadMessageIcon.Error);
                return;
            }


            SaveLoginSetting();

            if (this.loginBackgroundWorker == null)
            {
                this.loginBackgroundWorker = new System.ComponentModel.BackgroundWorker();
                this.loginBackgroundWorker.WorkerReportsProgress = true;
                this.loginBackgroundWorker.WorkerSupportsCancellation = true;
                this.loginBackgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.loginBackgroundWorker_DoWork);
                this.loginBackgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.loginBackgroundWorker_RunWorkerCompleted);
            }

            // Every input is disabled before the worker starts, so neither the button nor Enter
            // can call RunWorkerAsync again while it is busy; the completed handler turns them
            // back on after a failure.
            this.rememberCBox.Enabled = false;
            this.registerLabel.Enabled = false;
            this.findLoginInfoLabel.Enabled = false;
            this.customerIdTBox.Enabled = false;
            this.userIdTBox.Enabled = false;
            this.passwordTBox.Enabled = false;
            this.loginBtn.Enabled = false;


            loginBackgroundWorker.RunWorkerAsync();

        
        }
        /// <summary>
        /// Encrypts the password and runs the database login off the UI thread, then hands the
        /// outcome to the completed handler through e.Result as a LogInResult.
        /// </summary>
        private void loginBackgroundWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            string encrypted_pasword = encryptDecrypt.EncryptString(this.passwordTBox.Text);

            log.Debug(string.Format("로그인 : {0},{1}", this.customerIdTBox.Text, this.userIdTBox.Text));
      
            LogInResult logInResult = new LogInResult();
            // The message out-parameter is written straight into the result object's field.
            logInResult.result = this.LogIn_DB(this.customerIdTBox.Text, this.userIdTBox.Text, this.customerIdTBox.Text, encrypted_pasword, out logInResult.message);


            e.Result = logInResult;
        }

        /// <summary>
        /// Carries the verdict and the user-facing message from DoWork to RunWorkerCompleted.
        /// </summary>
        private class LogInResult
        {
            public bool result;
            public string message;
        }

        private void loginBackgroundWorker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // An exception thrown inside the worker becomes a failed result carrying the exception
            // message, so a database error is shown like any other login failure.
            LogInResult result = e.Error == null ? (LogInResult)e.Result : new LogInResult { result = false, message = e.Error.Message };
            this.statusLabel.Text = "";

            if (!result.result)
            {
                this.rememberCBox.Enabled = true;
                this.registerLabel.Enabled = true;
                this.findLoginInfoLabel.Enabled = true;
                this.customerIdTBox.Enabled = true;
                this.userIdTBox.Enabled = true;
                this.passwordTBox.Enabled = true;
                this.loginBtn.Enabled = true;

                // Retry leaves the form open with the inputs enabled; Cancel sets DialogResult to
                // Cancel, which closes a modal form.
                if (RadMessageBox.Show(result.message, "로그인", MessageBoxButtons.RetryCancel, RadMessageIcon.Error) == System.Windows.Forms.DialogResult.Cancel)
                {
                    this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
                }

                return;
            }

            log.Info(string.Format("로그인 성공 : AP5PROVED = {0},EXPIRED = {1}, {2}",GlobalValue.Customer.APPROVED,GlobalValue.Customer.EXPIRED,result.message));

            //2023-04-06 CUSTOMER ID : LOGIN_USER와 별도로 저장, LOGIN _USER는 현재 1USER만 사용 
            GlobalValue.Customer.ID = this.customerIdTBox.Text;
            // These two values are copied from the text boxes only after success, so the rest of
            // the program sees IDs that passed the checks.
            GlobalValue.Customer.LOGIN_USER = this.userIdTBox.Text;

            log.Info(string.Format("마스터아이디 : {0}", GlobalValue.Customer.MASTER_ID));
            log.Info(string.Format("데이터베이스 : {0},{1},{2}", GlobalValue.Database.HOST, GlobalValue.Database.PORT, GlobalValue.Database.NAME));
            log.Info(string.Format("최대 포장 동영상 저장 수 : {0}", GlobalValue.Recording.MAX_PACKING_COUNT));
            log.Info(string.Format("최대 포장 동영상 저장 용량 : {0}", GlobalValue.Recording.MAX_STORAGE_SIZE));
            log.Info(string.Format("VIDEO SERVER : {0}", GlobalValue.Recording.VIDEO_SERVER_NAME_PORT));
            log.Info(string.Format("EXPIRED_DATE : {0}", GlobalValue.Customer.EXPIRED_DATE));
            log.Info(string.Format("사용가능일 : {0}", GlobalValue.Customer.REMAINED_DAYS));
            log.Info(string.Format("서비스플랜 : {0}", GlobalValue.Customer.SERVICE_PLAN));


            // The warning appears only for 1 to 7 remaining days; 0, which is the expiry day
            // itself, closes with OK and no warning. Both branches end with DialogResult OK.
            if (GlobalValue.Customer.REMAINED_DAYS <= 7 && GlobalValue.Customer.REMAINED_DAYS >= 1)
            {
                log.Info("사용기간 7일 이내");


                RadMessageBox.Show(string.Format("사용기간이 곧 만료 됩니다. (만료일 : {0})", GlobalValue.Customer.EXPIRED_DATE), "로그인", MessageBoxButtons.OK, RadMessageIcon.Info);
                this.DialogResult = System.Windows.Forms.DialogResult.OK;
            }
            else
            {
                this.DialogResult = System.Windows.Forms.DialogResult.OK;
            }
        }




        //2017-04-04 아이디/패스워드 찾기 활성화 
        private void findLoginInfoLabel_Click(object sender, EventArgs e)
        {
           
            // Passes the IDs typed so far to FindLoginInfoForm and shows it without a modal wait,
            // so the login form stays usable.
            FindLoginInfoForm form = new FindLoginInfoForm(this.customerIdTBox.Text, this.userIdTBox.Text);
            form.Show();
        }

        private void registerLabel_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("https://www.vendor-homepage.example"); 
        }

        //2025-05-13 네트워크 연결 상태 체크 
        public bool NetworkPing()
        {
            try
            {
                using (Ping ping = new Ping())
                {
                  
                    PingReply reply = ping.Send(GlobalValue.System.PING_HOST, 10000); // 설정파일 <NETWORK><PING_HOST> (네트워크 연결 확인용)

                    if (reply.Status == IPStatus.Success)
                    {
                        log.Debug(string.Format("PING 성공. 응답시간: {0} ms", reply.RoundtripTime));
                        return true;
                    }
                    else
                    {
                        log.Error(string.Format("PING 실패: {0}", reply.Status));
                        return false;
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error("PING 오류: " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// After the user confirms, launches IxnoRia_Upgrade.exe with the download URL and then
        /// ends the process at once with exit code 0, so nothing after this runs.
        /// </summary>
        private void upgradeButton_Click(object sender, EventArgs e)
        {
            if (System.Windows.Forms.DialogResult.OK == RadMessageBox.Show(string.Format("새로운 버전 ({0})이 있습니다. 업데이트를 진행합니다.", GlobalValue.System.UPGRADE_VERSION), "업데이트", MessageBoxButtons.OKCancel, RadMessageIcon.Info))
            {
                VersionUpgrade upgrade = new VersionUpgrade();
                upgrade.ExecuteAdAdmin("IxnoRia_Upgrade.exe", GlobalValue.System.UPGRADE_DOWNLOAD_URL);

                System.Windows.Forms.Application.ExitThread();
                Environment.Exit(0);
            }
        }

        /// <summary>
        /// Finds the running version's row in upgrade2 by its version string and reads seq,
        /// allow_upgrade and max_seq from it. With max_seq 0 the target is the highest seq above
        /// the current one; otherwise the highest seq in the range above the current one up to
        /// max_seq. Example: current seq 10, max_seq 12, rows 11 to 13 gives seq 12. It returns
        /// false when the current version is missing, upgrades are not allowed or no row qualifies.
        /// </summary>
        private bool isUpgradeExist()
        {
            bool result = false;

            MySQL mysql = new MySQL();

            //2025-07-26 버전 시퀀스로 체크 
            GlobalValue.System.CURRENT_VERSION = Assembly.GetExecutingAssembly().GetName().Version.ToString();
            
            //1. 현재버전검색 
            string query = "SELECT * FROM `upgrade2` WHERE version = '" + GlobalValue.System.CURRENT_VERSION + "'";

            DataTable table_vi = mysql.Query(query);
            if (table_vi.Rows.Count == 0)
            {
                log.Debug("현재 버전에 대한 정보가 데이터베이스에 없음");
                return result;
            }

            // Stored in GlobalValue even when no upgrade follows, so these values are kept for the
            // rest of the run.
            GlobalValue.System.CURRENT_SEQ = Convert.ToInt32(table_vi.Rows[0]["seq"]);
            GlobalValue.System.ALLOW_UPGADE = Convert.ToBoolean(table_vi.Rows[0]["allow_upgrade"]);
            GlobalValue.System.MAX_UPGRADE_SEQ = Convert.ToInt32(table_vi.Rows[0]["max_seq"]);
            GlobalValue.System.RELEASE_NOTE_URL = table_vi.Rows[0]["releasenote_url"].ToString();

            log.Debug("== 현재 버전 정보 ==");
            log.Debug(string.Format("CURRENT_SEQ : {0}",GlobalValue.System.CURRENT_SEQ));
            log.Debug(string.Format("CURRENT_VERSION : {0}", GlobalValue.System.CURRENT_VERSION));
            log.Debug(string.Format("ALLOW_UPGADE : {0}",GlobalValue.System.ALLOW_UPGADE ));
            log.Debug(string.Format("MAX_UPGRADE_SEQ : {0}",GlobalValue.System.MAX_UPGRADE_SEQ ));
            log.Debug(string.Format("RLEASE_NOTE_URL : {0}", GlobalValue.System.RELEASE_NOTE_URL));

            if (GlobalValue.System.ALLOW_UPGADE)
            {
                if(GlobalValue.System.MAX_UPGRADE_SEQ == 0)
                {
                    query = string.Format("SELECT * FROM `upgrade2` WHERE version <> '{0}' AND seq > {1} ORDER BY seq DESC LIMIT 1", GlobalValue.System.CURRENT_VERSION, GlobalValue.System.CURRENT_SEQ);
                }
                else
                {
                    query = string.Format("SELECT * FROM `upgrade2` WHERE seq <= {0} AND seq > {1} ORDER BY seq DESC LIMIT 1", GlobalValue.System.MAX_UPGRADE_SEQ, GlobalValue.System.CURRENT_SEQ);
                }

                // 2. 상위 시퀀스 버전 확인 
                DataTable table_newVeriosn = mysql.Query(query);
                if (table_newVeriosn.Rows.Count == 0)
                {
                    log.Debug("새로운 버전이 없습니다.");
                    return result;
                }

                
                // The upgrade button handler reads these GlobalValue fields later, so they must be
                // set before the method returns true.
                GlobalValue.System.UPGRADE_VERSION = table_newVeriosn.Rows[0]["version"].ToString();
                GlobalValue.System.UPGRADE_DOWNLOAD_URL = table_newVeriosn.Rows[0]["download_url"].ToString();
                GlobalValue.System.UPGRADE_RELEASENOTE_URL = table_newVeriosn.Rows[0]["releasenote_url"].ToString();


                log.Debug("== 업그레이드 버전 정보 ==");
                log.Info("현재버전 : " + GlobalValue.System.CURRENT_VERSION);
                log.Info("최신버전 : " + GlobalValue.System.UPGRADE_VERSION);
                log.Info("다운로드 URL : " + GlobalValue.System.UPGRADE_DOWNLOAD_URL);
                log.Info("릴리즈노트 URL : " + GlobalValue.System.UPGRADE_RELEASENOTE_URL);

                //2024-12-09 버전 문자열 비교 방식 수정
                Version v1 = new Version(GlobalValue.System.CURRENT_VERSION);
                Version v2 = new Version(GlobalValue.System.UPGRADE_VERSION);
                // Only a strictly newer version counts; a row with a higher seq but an equal or
                // lower version leaves the result false.
                if (v1.CompareTo(v2) < 0)
                {
                    result = true;
                }
            }

            return result;
        }

        /// <summary>
        /// Releases the components container that the designer fills before the base form disposes
        /// its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
