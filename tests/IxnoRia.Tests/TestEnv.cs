using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Xml;
using IxnoRia.Config;
using IxnoRia.GlobalValues;
using MySql.Data.MySqlClient;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace IxnoRia.Tests
{
    /// <summary>
    /// The tests' own settings: the program's config XML in a temp folder, loaded by ConfigFile as the program
    /// does at start, with the database name pointing at the tests' own database (ixnoria_test, made by tools/test.sh).
    /// </summary>
    public static class TestEnv
    {
        public static readonly string Folder = Path.Combine(Path.GetTempPath(), "ixnoria-tests-" + System.Diagnostics.Process.GetCurrentProcess().Id);

        /// <summary>The tests' database (tools/test.sh makes ixnoria_test; IXNORIA_TEST_DB names another).</summary>
        public static readonly string DbName = Environment.GetEnvironmentVariable("IXNORIA_TEST_DB") ?? "ixnoria_test";
        private static bool loaded;

        public static void Load()
        {
            if (loaded) return;
            loaded = true;
            Directory.CreateDirectory(Folder);
            GlobalValue.Path.CONFIG_FILE = Path.Combine(Folder, "IxnoRia.xml");
            ConfigFile configFile = new ConfigFile(GlobalValue.Path.CONFIG_FILE);
            Assert.True(configFile.CheckXMLFile(GlobalValue.Path.CONFIG_FILE));
            XmlDocument xml = new XmlDocument();
            xml.Load(GlobalValue.Path.CONFIG_FILE);
            xml.SelectSingleNode("CONFIG/DATABASE/NAME").InnerText = DbName;
            xml.SelectSingleNode("CONFIG/RECORDING/SAVE_FOLDER").InnerText = Path.Combine(Folder, "videos");
            xml.Save(GlobalValue.Path.CONFIG_FILE);
            Assert.True(configFile.LoadConfig(out string message), message);

        }

        /// <summary>
        /// Sets GlobalValue as LoginForm.LogIn_DB does after a successful login of customer "test", user "tester"
        /// (the tests' way behind the login, which stays in force; the login itself has its own tests).
        /// </summary>
        public static void LogIn()
        {
            Load();
            GlobalValue.Customer.ID = "test";
            GlobalValue.Customer.LOGIN_USER = "tester";
            GlobalValue.Customer.MASTER_ID = true;
            GlobalValue.Customer.APPROVED = true;
            GlobalValue.Customer.EXPIRED = false;
            GlobalValue.Customer.MAX_USER_COUNT = 3;
            GlobalValue.Database.USE_SQLITE_DB = false;
            GlobalValue.Database.DATA_CONNECTION_STRING = GlobalValue.Database.SERVICE_CONNECTION_STRING;
            GlobalValue.Database.MAX_ORDER_COUNT = 1000;
            GlobalValue.Product.MAX_PRODUCT_COUNT = 1000;
            GlobalValue.Recording.USE = true;
            GlobalValue.Recording.MAX_PACKING_COUNT = 1000;
            GlobalValue.Recording.MAX_STORAGE_SIZE = 100;
        }

        /// <summary>The camera settings naming the stand-ins' camera (MJPG 640 X 480, 30 FPS) for either engine.</summary>
        public static void UseCamera(bool fast)
        {
            GlobalValue.Recording.USE_FAST_RECORDING = fast;
            GlobalValue.Recording.VIDEO = "Synthetic Camera";
            GlobalValue.Recording.AUDIO = "Synthetic Microphone";
            GlobalValue.Recording.CODEC = "x264vfw - H.264/MPEG-4 AVC codec";
            GlobalValue.Recording.TYPE = "MJPG";
            GlobalValue.Recording.WIDTH = 640;
            GlobalValue.Recording.HEIGHT = 480;
            GlobalValue.Recording.FPS = 30;
        }

        /// <summary>Runs "IxnoRia.Tests.exe RUN ARG" (see Program) with the WMS plugin's folder and type; returns what it wrote.</summary>
        public static string RunChild(string run, string arg, string wmsFolder = null, string wmsType = null)
        {
            string exe = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "IxnoRia.Tests.exe");
            System.Diagnostics.ProcessStartInfo start = new System.Diagnostics.ProcessStartInfo("mono", "\"" + exe + "\" " + run + " " + arg)
            {
                RedirectStandardOutput = true, RedirectStandardError = true, UseShellExecute = false
            };
            if (wmsFolder != null)
            {
                start.EnvironmentVariables["IXNORIA_WMS_DIR"] = wmsFolder;
                start.EnvironmentVariables["IXNORIA_WMS_TYPE"] = wmsType;
            }
            using (System.Diagnostics.Process p = System.Diagnostics.Process.Start(start))
            {
                System.Threading.Tasks.Task<string> error = p.StandardError.ReadToEndAsync();
                string output = p.StandardOutput.ReadToEnd().Trim();
                Assert.True(p.WaitForExit(120000) && p.ExitCode == 0, output + error.Result);
                return output;
            }
        }

        /// <summary>Runs SQL with @p0, @p1 ... on the tests' database.</summary>
        public static DataTable Sql(string sql, params object[] values)
        {
            Load();
            using (MySqlConnection connection = new MySqlConnection(GlobalValue.Database.SERVICE_CONNECTION_STRING))
            using (MySqlCommand command = new MySqlCommand(sql, connection))
            {
                for (int i = 0; i < values.Length; i++) command.Parameters.AddWithValue("@p" + i, values[i]);
                DataTable table = new DataTable();
                new MySqlDataAdapter(command).Fill(table);
                return table;
            }
        }

        /// <summary>The signed-in customer's packing_record rows of the tracking number (of the type, if given).</summary>
        public static DataTable Packed(string tracking, string type = null)
        {
            return type == null
                ? Sql("SELECT * FROM packing_record WHERE customer_id = @p0 AND tracking_number = @p1", GlobalValue.Customer.ID, tracking)
                : Sql("SELECT * FROM packing_record WHERE customer_id = @p0 AND tracking_number = @p1 AND type = @p2", GlobalValue.Customer.ID, tracking, type);
        }

        /// <summary>ffprobe's values of the file by name ("-v error SELECTION -of default=nw=1").</summary>
        public static Dictionary<string, string> Probe(string file, string selection)
        {
            System.Diagnostics.ProcessStartInfo start = new System.Diagnostics.ProcessStartInfo("ffprobe", "-v error " + selection + " -of default=nw=1 \"" + file + "\"")
            {
                UseShellExecute = false, RedirectStandardOutput = true
            };
            using (System.Diagnostics.Process p = System.Diagnostics.Process.Start(start))
            {
                string output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                return output.Split('\n').Where(l => l.Contains("=")).ToDictionary(l => l.Split('=')[0], l => l.Split('=')[1].Trim());
            }
        }

        /// <summary>Length in seconds as ffprobe reads the file (a playable video).</summary>
        public static double Duration(string file)
        {
            return double.Parse(Probe(file, "-show_entries format=duration")["duration"], System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
