using System.Collections.Generic;
using System.Drawing;

namespace IxnoRia.GlobalValues
{
    /// <summary>
    /// 프로그램 전역 설정값.
    /// 설정파일(ConfigFile.LoadConfig)과 로그인(LoginForm.LogIn_DB)이 채우고, 각 화면이 읽는다.
    /// (중첩 클래스 이름 System / Path 때문에 이 파일 안에서는 global:: 로 프레임워크 형식을 쓴다.)
    /// </summary>
    public static class GlobalValue
    {
        /// <summary>%APPDATA%\IxnoRia : 사용자 설정파일과 로컬 데이터(SQLite) 폴더</summary>
        public static string AppDataFolder
        {
            get
            {
                // Recomputed on every read. It is the per-user roaming application data folder
                // plus "IxnoRia".
                return global::System.IO.Path.Combine(global::System.Environment.GetFolderPath(global::System.Environment.SpecialFolder.ApplicationData), "IxnoRia");
            }
        }

        /// <summary>프로그램 폴더 (실행파일 위치)</summary>
        public static string ProgramFolder
        {
            // This usually ends with a directory separator, which Path.Combine accepts.
            get { return global::System.AppDomain.CurrentDomain.BaseDirectory; }
        }

        public static class Customer
        {
            public static string ID = "";
            public static string LOGIN_USER = "";
            public static string SESSION_ID = "";
            public static bool MASTER_ID = false;
            public static bool APPROVED = false;
            /// <summary>
            /// Before login the customer counts as not approved and expired, so login has to set
            /// both.
            /// </summary>
            public static bool EXPIRED = true;
            public static string EXPIRED_DATE = "";
            public static int REMAINED_DAYS = 0;
            public static string SERVICE_CODE = "";
            public static string SERVICE_PLAN = "";
            public static int MAX_USER_COUNT = 1;

            // SystemInfo.GetInfo()
            public static string SYSTEM_NAME = "";
            public static string LOCAL_IP = "";
            public static string MAC_ADDRESS = "";
        }

        public static class Database
        {
            // 서비스(계정) 데이터베이스 : 설정파일 <DATABASE>
            public static string HOST = "127.0.0.1";
            public static string PORT = "3306";
            public static string NAME = "ixnoria";
            public static string ID = "ixnoria";
            public static string PASSWORD = "";
            /// <summary>
            /// Built once from the defaults above when Database is first used. Changing HOST, PORT,
            /// NAME, ID or PASSWORD later leaves this string as it was, so assign it again with
            /// MakeConnectionString. It must stay below those five fields, since static fields
            /// initialize in textual order.
            /// </summary>
            public static string SERVICE_CONNECTION_STRING = MakeConnectionString(HOST, PORT, NAME, ID, PASSWORD);

            // 고객 데이터 데이터베이스 : 로그인시 user_service 에서
            public static bool USE_LOCAL_DB = false;
            public static bool USE_SQLITE_DB = false;
            public static string DATA_HOST = "";
            public static string DATA_PORT = "";
            public static string DATA_NAME = "";
            /// <summary>
            /// DATA_ID and DATA_PASSWORD take the default values of ID and PASSWORD once, at type
            /// initialization. Later changes to ID or PASSWORD do not reach them.
            /// </summary>
            public static string DATA_ID = ID;                  // 로컬 DB 고객은 로그인시 user_service.db_id
            public static string DATA_PASSWORD = PASSWORD;      // 로컬 DB 고객은 로그인시 user_service.db_password
            public static string DATA_CONNECTION_STRING = "";
            public static int MAX_ORDER_COUNT = 0;

            /// <summary>로컬 데이터 파일 %APPDATA%\IxnoRia\{Customer.ID}.dat</summary>
            public static string SQLITE_FILE
            {
                // Read on every access, so the path follows Customer.ID. An ID of "abc" gives
                // %APPDATA%\IxnoRia\abc.dat. Customer.ID has to be set before the local database
                // is opened.
                get { return global::System.IO.Path.Combine(AppDataFolder, Customer.ID + ".dat"); }
            }

            /// <summary>SQLite 연결문자열 : SQLITE_FILE (로그인한 고객 ID)</summary>
            public static string SQLITE_CONNTECTION_STRING
            {
                // For an ID of "abc" this is "Data Source=...\IxnoRia\abc.dat;Version=3;".
                get { return string.Format("Data Source={0};Version=3;", SQLITE_FILE); }
            }

            public static string MakeConnectionString(string host, string port, string name, string id, string password)
            {
                // Values go in unquoted, as given. ("db1", "3307", "shop", "u1", "p1") gives
                // "Server=db1;Port=3307;Database=shop;Uid=u1;Pwd=p1;CharSet=utf8mb4;Convert Zero
                // Datetime=True".
                return string.Format("Server={0};Port={1};Database={2};Uid={3};Pwd={4};CharSet=utf8mb4;Convert Zero Datetime=True", host, port, name, id, password);
            }
        }

        public static class Product
        {
            public static bool USE_PRODUCT_DB = false;
            public static bool REPLACE_NAME_WITH_DB = false;
            public static int MAX_PRODUCT_COUNT = 0;
        }

        public static class Recording
        {
            public static bool USE = true;
            /// <summary>
            /// Evaluated once, when Recording is first used, unlike AppDataFolder, which is read
            /// fresh each time.
            /// </summary>
            public static string SAVE_PATH = global::System.IO.Path.Combine(AppDataFolder, "Video");
            public static string PLAYER = "";
            public static string SYNC_PATH = "";
            public static bool USE_VIDEO_SYNC = false;
            public static bool USE_AUTO_DELETE = false;
            public static int DELETE_DAYS_BEFORE = 90;
            public static bool USE_AUTO_STOP = true;
            public static int STOP_TIMEOUT = 10;                // 분 (1 이상)

            public static string VIDEO = "";                    // 카메라 이름
            public static string CODEC = "";
            public static string AUDIO = "";                    // 마이크 이름
            public static string TYPE = "";                     // 픽셀포맷 (예: MJPG)
            public static int WIDTH = 640;
            public static int HEIGHT = 480;
            public static int FPS = 30;
            public static bool USE_FAST_RECORDING = false;

            // 로그인시 user_service 에서
            public static bool USE_ORDER_DB = false;
            public static bool USE_FINISH_WHEN_CHECK_ALL = false;
            public static bool USE_VIDEO_SERVER = false;
            public static string VIDEO_SERVER_NAME_PORT = "";
            public static int MAX_PACKING_COUNT = 0;
            public static double MAX_STORAGE_SIZE = 0;
        }

        public static class WMS
        {
            public static bool USE = false;
            public static bool ENABLE = false;
            public static string CODE = "";
            public static string ID = "";
        }

        public static class EdgeBrowser
        {
            public static bool USE = false;
            public static string URL = "";
            public static string XPATH = "";
            public static string NODE = "";
            public static string ATTRIBUTE = "";
        }

        public static class VideoServer
        {
            public static bool USE = false;
            public static string URL = "";
            public static string API_KEY = "";
        }

        public static class System
        {
            public static string CURRENT_VERSION = "";
            public static int CURRENT_SEQ = 0;
            public static bool ALLOW_UPGADE = false;
            public static int MAX_UPGRADE_SEQ = 0;
            public static string RELEASE_NOTE_URL = "";
            public static string UPGRADE_VERSION = "";
            public static string UPGRADE_DOWNLOAD_URL = "";
            public static string UPGRADE_RELEASENOTE_URL = "";

            public static bool NETWORK_PING = true;
            /// <summary>네트워크 확인(LoginForm.NetworkPing)이 PING 하는 호스트 : 설정파일 <NETWORK><PING_HOST></summary>
            public static string PING_HOST = "8.8.8.8";
        }

        public static class Setting
        {
            public static bool PREVENT_MULTI_LOGIN = true;
            public static bool VOICE_NOTIFICATION = true;
        }

        public static class Path
        {
            /// <summary>사용자 설정파일 (없으면 프로그램 폴더의 Config\IxnoRia.Default.xml 로 만든다)</summary>
            public static string CONFIG_FILE = global::System.IO.Path.Combine(AppDataFolder, "IxnoRia.xml");
            /// <summary>배포된 기본 설정파일</summary>
            public static string DEFAULT_CONFIG_FILE = global::System.IO.Path.Combine(ProgramFolder, "Config", "IxnoRia.Default.xml");
            /// <summary>log4net 설정파일</summary>
            public static string LOG_CONFIG_FILE = global::System.IO.Path.Combine(ProgramFolder, "Config", "log4net.config");

            /// <summary>
            /// ORDER_FILE and SAVE_FILE start as the My Documents folder, which is a folder path
            /// rather than a file.
            /// </summary>
            public static string ORDER_FILE = global::System.Environment.GetFolderPath(global::System.Environment.SpecialFolder.MyDocuments);
            public static string SAVE_FILE = global::System.Environment.GetFolderPath(global::System.Environment.SpecialFolder.MyDocuments);
        }

        public static class Logging
        {
            public static global::log4net.Core.Level LOG_LEVEL = global::log4net.Core.Level.Info;
        }

        public static class BarcodeScanner
        {
            public static int BACODE_SCANNER_MODE = 0;          // 0:HID 1:SERIAL 2:SNAPI
            public static bool USE_ONE_SCANNER = true;
            public static bool HAND_HELD_USE = true;
            public static string HAND_HELD_SCANNER = "";
            public static bool HAND_FREE_USE = false;
            public static string HAND_FREE_SCANNER = "";
        }

        public static class Printer
        {
            public static string BARCODE = "";
            public static string PAPER = "";
            /// <summary>
            /// One list is shared by every reader, so adding or removing an entry changes it for
            /// all screens.
            /// </summary>
            public static List<string> PAPER_LIST = new List<string> { "40 X 20", "50 X 30", "60 X 40", "100 X 50" };
        }

        public static class Screen
        {
            public static bool DEFAULT_SIZE_ENABLE = false;
            public static bool RECORDING_FORM_OPEN = false;
            public static bool USE_AUTO_POPUP_CLOSE = true;
            public static int AUTO_POPUP_CLOSE_TIME = 3;        // 초
        }

        /// <summary>아이디/패스워드 메일 (Emails.Email) : 설정파일 <MAIL></summary>
        public static class Mail
        {
            public static string SMTP_HOST = "127.0.0.1";
            public static int SMTP_PORT = 2525;
            public static bool SMTP_SSL = false;
            public static string SMTP_ID = "";
            public static string SMTP_PASSWORD = "";
            public static string FROM = "noreply@ixnoria.localhost";
        }
    }

    /// <summary>폼 색상</summary>
    public static class FormSetting
    {
        public static Color ParentFormColor = Color.FromArgb(255, 192, 192);
        public static Color ParentFormBorderColor = Color.FromArgb(224, 112, 112);
        public static Color ChildFormColor = Color.FromArgb(255, 224, 224);
        public static Color ChildFormBorderColor = Color.FromArgb(240, 160, 160);
    }
}
