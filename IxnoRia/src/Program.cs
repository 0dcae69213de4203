/*
 * Starts the program: it configures log4net from the log config file, sets up Windows Forms
 * rendering and a UI-thread exception handler, loads the config file, shows the login dialog, and
 * only then runs the main window. If the config fails to load, its message is shown and Main
 * returns. Any login result other than OK also returns. In both cases no main window is ever
 * created.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using log4net;
using log4net.Config;
using Telerik.WinControls;
using IxnoRia.Config;
using IxnoRia.GlobalValues;
using IxnoRia.Login;

namespace IxnoRia
{
    static class Program
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// 패킹모니터 시작 : 설정파일 로드, 로그인, 메인화면
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Logging is configured first so that the version line, and any error logged later,
            // reach the configured appenders.
            XmlConfigurator.Configure(new FileInfo(GlobalValue.Path.LOG_CONFIG_FILE));

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // 화면에서 처리되지 않은 예외 : 로그와 메시지 후 계속 (Windows 의 예외 대화상자처럼. Mono 는 열린 대화상자를 닫아 프로그램이 끝난다)
            Application.ThreadException += (sender, e) =>
            {
                log.Error("처리되지 않은 예외", e.Exception);
                RadMessageBox.Show(string.Format("오류가 발생하였습니다.\n{0}", e.Exception.Message), "오류", MessageBoxButtons.OK, RadMessageIcon.Error);
            };

            log.Info(string.Format("패킹모니터 시작 Ver. {0}", Assembly.GetExecutingAssembly().GetName().Version));

            string message;
            ConfigFile configFile = new ConfigFile(GlobalValue.Path.CONFIG_FILE);
            if (!configFile.LoadConfig(out message))
            {
                RadMessageBox.Show(message, "", MessageBoxButtons.OK, RadMessageIcon.Error);
                return;
            }

            using (LoginForm loginForm = new LoginForm())
            {
                if (loginForm.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
            }

            Application.Run(new MainForm());
        }
    }
}
