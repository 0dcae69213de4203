/*
 * Reads and writes the XML settings file, whose root must be <CONFIG>. LoadConfig first has
 * CheckXMLFile create the file from the default copy when it is missing. It then reads each known
 * element into its GlobalValue field through the GetString, GetBool, GetInt and GetLevel helpers,
 * and keeps the current value when an element is absent or cannot be parsed. LoadLoginSetting and
 * SaveLoginSetting touch only the LOGIN section, and SetString adds any missing elements. Each
 * public method catches its errors, logs them or returns them in message, and reports false.
 */
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Xml;
using log4net;
using IxnoRia.GlobalValues;

namespace IxnoRia.Config
{
    /// <summary>
    /// 설정파일 (XML, 루트 &lt;CONFIG&gt;).
    /// 사용자 설정파일(GlobalValue.Path.CONFIG_FILE)이 없으면 배포된 기본 설정파일(GlobalValue.Path.DEFAULT_CONFIG_FILE)로 만든다.
    /// GeneralSettingForm 은 이 파일의 기존 요소에 값을 써 넣고, LoadConfig 는 시작할 때 그 값을 GlobalValue 로 읽는다.
    /// </summary>
    public class ConfigFile
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// This is the file that every instance method loads and saves; CheckXMLFile works on the
        /// path passed to it instead.
        /// </summary>
        private readonly string path;

        public ConfigFile(string path)
        {
            this.path = path;
        }

        /// <summary>
        /// 설정파일 확인 : 없으면 기본 설정파일로 만들고, 읽을 수 있는 설정파일(&lt;CONFIG&gt;)인지 확인한다.
        /// </summary>
        public bool CheckXMLFile(string path)
        {
            try
            {
                // A missing file is created from DEFAULT_CONFIG_FILE after its folder is made; an
                // existing file is left as it is.
                if (!File.Exists(path))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
                    File.Copy(GlobalValue.Path.DEFAULT_CONFIG_FILE, path);
                    log.Info(string.Format("설정파일 생성 : {0}", path));
                }

                XmlDocument doc = new XmlDocument();
                doc.Load(path);
                // Only the root name is checked; a file that is not well-formed XML throws in Load
                // and gives false through the catch.
                return doc.DocumentElement.Name == "CONFIG";
            }
            catch (Exception ex)
            {
                log.Error(string.Format("설정파일 확인 에러 : {0}", ex.Message));
                return false;
            }
        }

        /// <summary>
        /// 시작할 때 설정파일의 모든 값을 GlobalValue 로 읽는다. 없는 요소는 GlobalValue 의 기본값을 그대로 둔다.
        /// </summary>
        public bool LoadConfig(out string message)
        {
            message = "";
            try
            {
                // Passing the field makes CheckXMLFile create and check this instance's own file
                // before it is read.
                if (!CheckXMLFile(path))
                {
                    message = string.Format("설정파일을 확인할 수 없습니다. ({0})", path);
                    return false;
                }

                // The file is parsed again here, because the document CheckXMLFile loaded is not
                // kept.
                XmlDocument doc = new XmlDocument();
                doc.Load(path);
                XmlElement root = doc.DocumentElement;

                // 서비스(계정) 데이터베이스
                GlobalValue.Database.HOST = GetString(root, "DATABASE/HOST", GlobalValue.Database.HOST);
                GlobalValue.Database.PORT = GetString(root, "DATABASE/PORT", GlobalValue.Database.PORT);
                GlobalValue.Database.NAME = GetString(root, "DATABASE/NAME", GlobalValue.Database.NAME);
                GlobalValue.Database.ID = GetString(root, "DATABASE/ID", GlobalValue.Database.ID);
                // allowEmpty keeps an empty PASSWORD element as an empty password instead of
                // falling back to the default.
                GlobalValue.Database.PASSWORD = GetString(root, "DATABASE/PASSWORD", GlobalValue.Database.PASSWORD, true);
                // Built from the five values just read, so those lines must stay above this one.
                GlobalValue.Database.SERVICE_CONNECTION_STRING = GlobalValue.Database.MakeConnectionString(GlobalValue.Database.HOST, GlobalValue.Database.PORT, GlobalValue.Database.NAME, GlobalValue.Database.ID, GlobalValue.Database.PASSWORD);
                // 고객 데이터 데이터베이스 계정 : 로컬 DB 를 쓰지 않는 고객은 서비스 계정으로 접속 (로그인시 user_service 의 db_id/db_password 로 바뀜)
                GlobalValue.Database.DATA_ID = GlobalValue.Database.ID;
                GlobalValue.Database.DATA_PASSWORD = GlobalValue.Database.PASSWORD;

                // 네트워크 확인
                GlobalValue.System.PING_HOST = GetString(root, "NETWORK/PING_HOST", GlobalValue.System.PING_HOST);

                // 메일
                GlobalValue.Mail.SMTP_HOST = GetString(root, "MAIL/SMTP_HOST", GlobalValue.Mail.SMTP_HOST);
                // GetInt and GetBool return the default for text they cannot parse, so a mistyped
                // value keeps the previous setting without any log entry.
                GlobalValue.Mail.SMTP_PORT = GetInt(root, "MAIL/SMTP_PORT", GlobalValue.Mail.SMTP_PORT);
                GlobalValue.Mail.SMTP_SSL = GetBool(root, "MAIL/SMTP_SSL", GlobalValue.Mail.SMTP_SSL);
                GlobalValue.Mail.SMTP_ID = GetString(root, "MAIL/SMTP_ID", GlobalValue.Mail.SMTP_ID, true);
                GlobalValue.Mail.SMTP_PASSWORD = GetString(root, "MAIL/SMTP_PASSWORD", GlobalValue.Mail.SMTP_PASSWORD, true);
                GlobalValue.Mail.FROM = GetString(root, "MAIL/FROM", GlobalValue.Mail.FROM);

                // 로그
                GlobalValue.Logging.LOG_LEVEL = GetLevel(root, "LOGGING/LOG_LEVEL", GlobalValue.Logging.LOG_LEVEL);

                // 기타
                GlobalValue.Setting.VOICE_NOTIFICATION = GetBool(root, "SETTING/VOICE_NOTIFICATION", GlobalValue.Setting.VOICE_NOTIFICATION);

                // 엑셀
                GlobalValue.Path.ORDER_FILE = GetString(root, "EXCEL/ORDER_FOLDER", GlobalValue.Path.ORDER_FILE);
                GlobalValue.Path.SAVE_FILE = GetString(root, "EXCEL/SAVE_FOLDER", GlobalValue.Path.SAVE_FILE);

                // 녹화
                GlobalValue.Recording.SAVE_PATH = GetString(root, "RECORDING/SAVE_FOLDER", GlobalValue.Recording.SAVE_PATH);
                // The player, sync folder, device and printer names use allowEmpty, so a blank
                // element clears them, while a blank SAVE_FOLDER keeps the default path.
                GlobalValue.Recording.PLAYER = GetString(root, "RECORDING/PLAYER", GlobalValue.Recording.PLAYER, true);
                GlobalValue.Recording.SYNC_PATH = GetString(root, "RECORDING/SYNC_FOLDER", GlobalValue.Recording.SYNC_PATH, true);
                GlobalValue.Recording.USE_VIDEO_SYNC = GetBool(root, "RECORDING/VIDEO_SYNC", GlobalValue.Recording.USE_VIDEO_SYNC);
                GlobalValue.Recording.USE_AUTO_DELETE = GetBool(root, "RECORDING/AUTO_DELETE", GlobalValue.Recording.USE_AUTO_DELETE);
                GlobalValue.Recording.DELETE_DAYS_BEFORE = GetInt(root, "RECORDING/DELETE_DAYS_BEFORE", GlobalValue.Recording.DELETE_DAYS_BEFORE);
                GlobalValue.Recording.USE_AUTO_STOP = GetBool(root, "RECORDING/AUTO_STOP", GlobalValue.Recording.USE_AUTO_STOP);
                // Clamped to at least 1; for example, 0 or -5 in the file both give 1.
                GlobalValue.Recording.STOP_TIMEOUT = Math.Max(1, GetInt(root, "RECORDING/STOP_TIMEOUT", GlobalValue.Recording.STOP_TIMEOUT));
                GlobalValue.Recording.VIDEO = GetString(root, "RECORDING/VIDEO", GlobalValue.Recording.VIDEO, true);
                GlobalValue.Recording.CODEC = GetString(root, "RECORDING/CODEC", GlobalValue.Recording.CODEC, true);
                GlobalValue.Recording.AUDIO = GetString(root, "RECORDING/AUDIO", GlobalValue.Recording.AUDIO, true);
                GlobalValue.Recording.TYPE = GetString(root, "RECORDING/TYPE", GlobalValue.Recording.TYPE, true);
                GlobalValue.Recording.WIDTH = GetInt(root, "RECORDING/WIDTH", GlobalValue.Recording.WIDTH);
                GlobalValue.Recording.HEIGHT = GetInt(root, "RECORDING/HEIGHT", GlobalValue.Recording.HEIGHT);
                GlobalValue.Recording.FPS = GetInt(root, "RECORDING/FPS", GlobalValue.Recording.FPS);
                GlobalValue.Recording.USE_FAST_RECORDING = GetBool(root, "RECORDING/FAST_RECORDING", GlobalValue.Recording.USE_FAST_RECORDING);

                // 화면
                GlobalValue.Screen.DEFAULT_SIZE_ENABLE = GetBool(root, "SCREEN/DEFAULT_SIZE", GlobalValue.Screen.DEFAULT_SIZE_ENABLE);
                GlobalValue.Screen.RECORDING_FORM_OPEN = GetBool(root, "SCREEN/RECORDING_FORM_OPEN", GlobalValue.Screen.RECORDING_FORM_OPEN);
                GlobalValue.Screen.USE_AUTO_POPUP_CLOSE = GetBool(root, "SCREEN/AUTO_POPUP_CLOSE", GlobalValue.Screen.USE_AUTO_POPUP_CLOSE);
                GlobalValue.Screen.AUTO_POPUP_CLOSE_TIME = GetInt(root, "SCREEN/AUTO_POPUP_CLOSE_TIME", GlobalValue.Screen.AUTO_POPUP_CLOSE_TIME);

                // 프린터
                GlobalValue.Printer.BARCODE = GetString(root, "PRINTER/BARCODE", GlobalValue.Printer.BARCODE, true);
                GlobalValue.Printer.PAPER = GetString(root, "PRINTER/PAPER", GlobalValue.Printer.PAPER, true);

                // 바코드 스캐너
                GlobalValue.BarcodeScanner.BACODE_SCANNER_MODE = GetInt(root, "BARCODE_SCANNER/BARCODE_SCANNER_MODE", GlobalValue.BarcodeScanner.BACODE_SCANNER_MODE);
                GlobalValue.BarcodeScanner.USE_ONE_SCANNER = GetBool(root, "BARCODE_SCANNER/USE_ONE_BARCODE_SCANNER", GlobalValue.BarcodeScanner.USE_ONE_SCANNER);
                GlobalValue.BarcodeScanner.HAND_HELD_USE = GetBool(root, "BARCODE_SCANNER/HAND_HELD_USE", GlobalValue.BarcodeScanner.HAND_HELD_USE);
                GlobalValue.BarcodeScanner.HAND_HELD_SCANNER = GetString(root, "BARCODE_SCANNER/HAND_HELD_SCANNER", GlobalValue.BarcodeScanner.HAND_HELD_SCANNER, true);
                GlobalValue.BarcodeScanner.HAND_FREE_USE = GetBool(root, "BARCODE_SCANNER/HAND_FREE_USE", GlobalValue.BarcodeScanner.HAND_FREE_USE);
                GlobalValue.BarcodeScanner.HAND_FREE_SCANNER = GetString(root, "BARCODE_SCANNER/HAND_FREE_SCANNER", GlobalValue.BarcodeScanner.HAND_FREE_SCANNER, true);

                // 동영상 저장 폴더
                if (!Directory.Exists(GlobalValue.Recording.SAVE_PATH))
                {
                    // A relative path resolves against the current directory, and an invalid path
                    // throws into the catch and fails the load after the fields above are already
                    // set.
                    Directory.CreateDirectory(GlobalValue.Recording.SAVE_PATH);
                }

                log.Info(string.Format("설정파일 로드 : {0}", path));
                return true;
            }
            catch (Exception ex)
            {
                // Any exception, including one from GetInt for a number outside the int range,
                // ends the load here and leaves the values read so far in GlobalValue.
                message = ex.Message;
                log.Error(string.Format("설정파일 로드 에러 : {0}", ex.Message));
                return false;
            }
        }

        /// <summary>로그인 화면의 아이디 저장 설정 읽기 (&lt;LOGIN&gt;)</summary>
        public bool LoadLoginSetting(out bool remember, out string customerId, out string userId, out string message)
        {
            remember = false;
            customerId = "";
            userId = "";
            message = "";
            try
            {
                XmlDocument doc = new XmlDocument();
                // This does not go through CheckXMLFile, so a missing file makes Load throw and
                // the method returns false with the error text.
                doc.Load(path);
                XmlElement root = doc.DocumentElement;

                remember = GetBool(root, "LOGIN/REMEMBER", false);
                // Saved ids are returned only when REMEMBER parses as true; otherwise both stay
                // empty.
                if (remember)
                {
                    customerId = GetString(root, "LOGIN/CUSTOMER_ID", "", true);
                    userId = GetString(root, "LOGIN/USER_ID", "", true);
                }
                return true;
            }
            catch (Exception ex)
            {
                message = ex.Message;
                return false;
            }
        }

        /// <summary>로그인 화면의 아이디 저장 설정 쓰기 (&lt;LOGIN&gt;). 저장하지 않을 때는 아이디를 지운다.</summary>
        public bool SaveLoginSetting(bool remember, string customerId, string userId, out string message)
        {
            message = "";
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(path);
                XmlElement root = doc.DocumentElement;

                // bool.ToString writes "True" or "False", which GetBool reads back through
                // bool.TryParse, which ignores case.
                SetString(doc, root, "LOGIN", "REMEMBER", remember.ToString());
                SetString(doc, root, "LOGIN", "CUSTOMER_ID", remember ? customerId : "");
                SetString(doc, root, "LOGIN", "USER_ID", remember ? userId : "");

                // Save rewrites the whole file, keeping every other section as it was loaded.
                doc.Save(path);
                return true;
            }
            catch (Exception ex)
            {
                message = ex.Message;
                return false;
            }
        }

        private static void SetString(XmlDocument doc, XmlElement root, string section, string name, string value)
        {
            // The indexer returns the first child element with that name; a missing section or
            // element is appended at the end of its parent.
            XmlElement sectionElement = root[section];
            if (sectionElement == null)
            {
                sectionElement = doc.CreateElement(section);
                root.AppendChild(sectionElement);
            }
            XmlElement element = sectionElement[name];
            if (element == null)
            {
                element = doc.CreateElement(name);
                sectionElement.AppendChild(element);
            }
            // Null is written as an empty element.
            element.InnerText = value ?? "";
        }

        /// <summary>요소 값. 요소가 없거나 (allowEmpty 가 아닐 때) 비어 있으면 기본값.</summary>
        private static string GetString(XmlElement root, string xpath, string defaultValue, bool allowEmpty = false)
        {
            // The xpath is relative to the root; for example, "RECORDING/FPS" finds <FPS> inside
            // <RECORDING> under <CONFIG>.
            XmlNode node = root.SelectSingleNode(xpath);
            if (node == null) return defaultValue;

            string value = node.InnerText.Trim();
            // Text is trimmed first, so a whitespace-only element counts as empty: it returns ""
            // with allowEmpty and the default without it.
            if (value.Length == 0 && !allowEmpty) return defaultValue;
            return value;
        }

        private static bool GetBool(XmlElement root, string xpath, bool defaultValue)
        {
            bool value;
            // The empty default means a missing element fails TryParse and gives defaultValue.
            return bool.TryParse(GetString(root, xpath, ""), out value) ? value : defaultValue;
        }

        /// <summary>정수 값. RadSpinEditor.Value.ToString() 으로 저장된 "30.0" / "30,0" 같은 값도 읽는다.</summary>
        private static int GetInt(XmlElement root, string xpath, int defaultValue)
        {
            // A comma becomes a decimal point, so "30,0" and "30.0" both parse as 30.
            string text = GetString(root, xpath, "").Replace(',', '.');
            decimal value;
            // Only a leading sign and a decimal point are allowed, so text like "1e3" or "abc"
            // falls back to the default.
            if (decimal.TryParse(text, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out value))
            {
                // Math.Round on a decimal rounds halves to even; for example, 2.5 gives 2 and 3.5
                // gives 4.
                return Convert.ToInt32(Math.Round(value));
            }
            return defaultValue;
        }

        private static log4net.Core.Level GetLevel(XmlElement root, string xpath, log4net.Core.Level defaultValue)
        {
            // ToUpperInvariant makes the match case-insensitive, so "debug" gives Level.Debug; any
            // other text keeps the given default.
            switch (GetString(root, xpath, "").ToUpperInvariant())
            {
                case "ALL": return log4net.Core.Level.All;
                case "DEBUG": return log4net.Core.Level.Debug;
                case "INFO": return log4net.Core.Level.Info;
                case "WARN": return log4net.Core.Level.Warn;
                case "ERROR": return log4net.Core.Level.Error;
                case "FATAL": return log4net.Core.Level.Fatal;
                case "OFF": return log4net.Core.Level.Off;
                default: return defaultValue;
            }
        }
    }
}
