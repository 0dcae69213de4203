// Stand-in for IxnoRiaEdge.exe: the helper that the recording screens start from the program folder (no arguments,
// then they wait for it to exit) when the WMS plugin's CheckEdgeBrowser fails. The original starts Edge with its
// DevTools port; this one starts Debian's Chromium with --remote-debugging-port=9222 and its own profile under the
// user's temp folder (headless when there is no DISPLAY), on the page given as the first argument or about:blank,
// waits until http://localhost:9222/json answers and exits, leaving Chromium running. Chromium's output goes to
// IxnoRiaEdge-{user}.log in the temp folder. Exit code 0: the DevTools listing answers.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;

namespace IxnoRiaEdge
{
    internal static class Program
    {
        private const string DevToolsUrl = "http://localhost:9222/json";
        private const int WaitSeconds = 30;

        private static int Main(string[] args)
        {
            if (Answers())
            {
                Console.WriteLine("Edge Browser가 이미 실행 중입니다. ({0})", DevToolsUrl);
                return 0;
            }

            string browser = new[] { "chromium", "chromium-browser" }
                .SelectMany(name => (Environment.GetEnvironmentVariable("PATH") ?? "").Split(':').Select(dir => Path.Combine(dir, name)))
                .FirstOrDefault(File.Exists);
            if (browser == null)
            {
                Console.Error.WriteLine("Chromium 을 찾을 수 없습니다.");
                return 2;
            }

            string user_name = Environment.UserName;
            List<string> arguments = new List<string>
            {
                "--remote-debugging-port=9222",
                "--no-first-run",
                "--no-default-browser-check",
                "--disable-background-networking",
                "--disable-component-update",
                "--disable-sync",
                "--user-data-dir=" + Path.Combine(Path.GetTempPath(), "IxnoRiaEdge-" + user_name)
            };
            if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("DISPLAY")))
            {
                arguments.Add("--headless=new");
            }
            arguments.Add("--no-sandbox");
            arguments.Add(args.Length > 0 && args[0] != "" ? args[0] : "about:blank");

            // sh detaches Chromium's input and output from ours (into the log file), so nothing that waits on this
            // program's output waits on Chromium.
            ProcessStartInfo start = new ProcessStartInfo
            {
                FileName = "/bin/sh",
                Arguments = "-c " + Quote("exec \"$0\" \"$@\" </dev/null >>\"$IXNORIA_EDGE_LOG\" 2>&1") + " " + Quote(browser) + " " + string.Join(" ", arguments.Select(Quote)),
                UseShellExecute = false
            };
            start.EnvironmentVariables["IXNORIA_EDGE_LOG"] = Path.Combine(Path.GetTempPath(), "IxnoRiaEdge-" + user_name + ".log");
            Console.WriteLine("{0} {1}", browser, string.Join(" ", arguments));
            Process chromium = Process.Start(start);

            for (int i = 0; i < WaitSeconds * 2; i++)
            {
                Thread.Sleep(500);
                if (Answers())
                {
                    Console.WriteLine("Edge Browser 준비완료 ({0})", DevToolsUrl);
                    return 0;
                }
                if (chromium.HasExited)
                {
                    Console.Error.WriteLine("Edge Browser 가 종료되었습니다. (종료 코드 {0}, {1})", chromium.ExitCode, start.EnvironmentVariables["IXNORIA_EDGE_LOG"]);
                    return 1;
                }
            }
            Console.Error.WriteLine("Edge Browser 가 {0}초 안에 응답하지 않았습니다. ({1})", WaitSeconds, DevToolsUrl);
            return 1;
        }

        private static bool Answers()
        {
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(DevToolsUrl);
                request.Timeout = 2000;
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                {
                    return response.StatusCode == HttpStatusCode.OK;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Mono splits Arguments the way a POSIX shell does, so single quotes keep each argument whole.
        /// </summary>
        private static string Quote(string argument)
        {
            return "'" + argument.Replace("'", "'\\''") + "'";
        }
    }
}
