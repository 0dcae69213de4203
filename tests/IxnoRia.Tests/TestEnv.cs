using System;
using System.Data;
using System.IO;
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
            xml.SelectSingleNode("CONFIG/DATABASE/NAME").InnerText = "ixnoria_test";
            xml.SelectSingleNode("CONFIG/RECORDING/SAVE_FOLDER").InnerText = Path.Combine(Folder, "videos");
            xml.Save(GlobalValue.Path.CONFIG_FILE);
            Assert.True(configFile.LoadConfig(out string message), message);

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
    }
}
