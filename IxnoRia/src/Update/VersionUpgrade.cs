/*
 * Starts an updater executable that sits in the program's startup folder and passes it a download
 * URL as one quoted argument. Failures are logged and reported as false, not thrown.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using log4net;

namespace IxnoRia.Update
{
    /// <summary>
    /// 업그레이드 프로그램 실행 (프로그램 폴더의 업데이터에 다운로드 URL 을 넘긴다).
    /// </summary>
    public class VersionUpgrade
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// {Application.StartupPath}\{exeName} 을 관리자 권한으로 실행한다 (Mono 에서는 mono 로 실행).
        /// </summary>
        public bool ExecuteAdAdmin(string exeName, string downloadUrl)
        {
            try
            {
                string exePath = Path.Combine(Application.StartupPath, exeName);
                if (!File.Exists(exePath))
                {
                    log.Error(string.Format("업그레이드 프로그램이 없습니다. : {0}", exePath));
                    return false;
                }

                // Quotes are stripped and the URL is wrapped in one pair, so it reaches the
                // updater as a single argument even when it contains spaces. A null URL becomes an
                // empty quoted argument.
                string url = "\"" + (downloadUrl ?? "").Replace("\"", "") + "\"";
                ProcessStartInfo startInfo;
                // Under Mono the exe is run through the mono command with UseShellExecute off.
                // Elsewhere the shell starts it with the runas verb, which asks the user for
                // elevation.
                if (Type.GetType("Mono.Runtime") != null)
                {
                    startInfo = new ProcessStartInfo("mono", "\"" + exePath + "\" " + url);
                    startInfo.UseShellExecute = false;
                }
                else
                {
                    startInfo = new ProcessStartInfo(exePath, url);
                    startInfo.UseShellExecute = true;
                    startInfo.Verb = "runas";
                }
                startInfo.WorkingDirectory = Application.StartupPath;

                Process.Start(startInfo);
                log.Info(string.Format("업그레이드 프로그램 실행 : {0} {1}", exePath, downloadUrl));
                return true;
            }
            catch (Exception ex)
            {
                // A start failure lands here, including a declined elevation prompt, which
                // Process.Start reports as an exception.
                log.Error(string.Format("업그레이드 프로그램 실행 에러 : {0}", ex.Message));
                return false;
            }
        }
    }
}
