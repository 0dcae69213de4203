/*
 * Runs raw SQL against a local SQLite file through Mono.Data.Sqlite, opening a new connection for
 * each call. Every call goes through Open, which creates the file's folder if needed. The first
 * time a given Data Source is seen in this process, Open also runs the whole schema script. A
 * static set, shared by all instances and guarded by a lock, records which Data Source strings
 * have already had the script applied. In-memory databases always get the script, because each
 * such connection starts with a fresh empty database.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Reflection;
using log4net;
using Mono.Data.Sqlite;
using IxnoRia.GlobalValues;

namespace IxnoRia.RayMySQL
{
    /// <summary>
    /// 로컬 데이터 파일 (SQLite, %APPDATA%\IxnoRia\{고객ID}.dat).
    /// 파일이 없으면 만들고, 처음 열 때 고객 데이터 테이블을 만든다 (CREATE TABLE IF NOT EXISTS).
    /// Query / NonQuery : 오류를 로그에 남기고 빈 DataTable / -1 을 돌려준다.
    /// QueryEx / NonQueryEx : 오류를 그대로 던진다.
    /// </summary>
    public class SQLite
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        // 이 프로세스에서 테이블을 이미 확인한 파일
        private static readonly HashSet<string> prepared = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Guards prepared, because HashSet is not safe for concurrent use and instances on
        /// different threads share it.
        /// </summary>
        private static readonly object preparedLock = new object();

        // 고객 데이터 테이블 (db/ixnoria.sql 의 같은 이름 테이블과 같은 컬럼)
        private const string SCHEMA =
            "CREATE TABLE IF NOT EXISTS packing_record (" +
            " seq INTEGER PRIMARY KEY AUTOINCREMENT," +
            " customer_id TEXT NOT NULL DEFAULT ''," +
            " user_id TEXT NOT NULL DEFAULT ''," +
            " type TEXT NOT NULL DEFAULT ''," +
            " carrier_name TEXT NOT NULL DEFAULT ''," +
            " tracking_number TEXT NOT NULL DEFAULT ''," +
            " order_number TEXT NOT NULL DEFAULT ''," +
            " customer_name TEXT NOT NULL DEFAULT ''," +
            " customer_phone TEXT NOT NULL DEFAULT ''," +
            " file_name TEXT NOT NULL DEFAULT ''," +
            " file_size INTEGER NOT NULL DEFAULT 0," +
            " file_duration TEXT NOT NULL DEFAULT ''," +
            " short_path TEXT NOT NULL DEFAULT ''," +
            " path TEXT NOT NULL DEFAULT ''," +
            " user_url TEXT NOT NULL DEFAULT ''," +
            " record_time DATETIME NULL," +
            " upload_time DATETIME NULL," +
            " upload_result TEXT NOT NULL DEFAULT ''," +
            " serial TEXT NOT NULL DEFAULT '');" +
            "CREATE INDEX IF NOT EXISTS ix_packing_record_tracking ON packing_record (customer_id, tracking_number);" +
            "CREATE INDEX IF NOT EXISTS ix_packing_record_time ON packing_record (customer_id, record_time);" +
            "CREATE TABLE IF NOT EXISTS sales_record (" +
            " seq INTEGER PRIMARY KEY AUTOINCREMENT," +
            " customer_id TEXT NOT NULL DEFAULT ''," +
            " order_number TEXT NOT NULL DEFAULT ''," +
            " carrier_name TEXT NOT NULL DEFAULT ''," +
            " tracking_number TEXT NOT NULL DEFAULT ''," +
            " product_code TEXT NOT NULL DEFAULT ''," +
            " product_barcode TEXT NOT NULL DEFAULT ''," +
            " product_name TEXT NOT NULL DEFAULT ''," +
            " option_name TEXT NOT NULL DEFAULT ''," +
            " quantity INTEGER NOT NULL DEFAULT 1," +
            " customer_name TEXT NOT NULL DEFAULT ''," +
            " customer_phone1 TEXT NOT NULL DEFAULT ''," +
            " customer_phone2 TEXT NOT NULL DEFAULT ''," +
            " customer_address TEXT NOT NULL DEFAULT ''," +
            " delivery_message TEXT NOT NULL DEFAULT '');" +
            "CREATE INDEX IF NOT EXISTS ix_sales_record_tracking ON sales_record (customer_id, tracking_number);" +
            "CREATE TABLE IF NOT EXISTS product_list (" +
            " seq INTEGER PRIMARY KEY AUTOINCREMENT," +
            " customer_id TEXT NOT NULL DEFAULT ''," +
            " code TEXT NOT NULL DEFAULT ''," +
            " extra_code TEXT NOT NULL DEFAULT ''," +
            " barcode TEXT NOT NULL DEFAULT ''," +
            " name TEXT NOT NULL DEFAULT ''," +
            " maker TEXT NOT NULL DEFAULT '');" +
            "CREATE INDEX IF NOT EXISTS ix_product_list_code ON product_list (customer_id, code);" +
            "CREATE TABLE IF NOT EXISTS user_order_excel (" +
            " seq INTEGER PRIMARY KEY AUTOINCREMENT," +
            " customer_id TEXT NOT NULL DEFAULT ''," +
            " default_format TEXT NOT NULL DEFAULT ''," +
            " market_name TEXT NOT NULL DEFAULT ''," +
            " format TEXT NOT NULL DEFAULT ''," +
            " order_date TEXT NOT NULL DEFAULT ''," +
            " order_number TEXT NOT NULL DEFAULT '');";

        public string ConnectionString { get; private set; }

        /// <summary>기본 접속 : GlobalValue.Database.SQLITE_CONNTECTION_STRING (로그인한 고객의 .dat 파일)</summary>
        public SQLite()
        {
            // Read once at construction; later changes to the global string do not affect this
            // instance.
            this.ConnectionString = GlobalValue.Database.SQLITE_CONNTECTION_STRING;
        }

        public SQLite(string connectionString)
        {
            this.ConnectionString = connectionString;
        }

        public DataTable Query(string sql)
        {
            try
            {
                return QueryEx(sql);
            }
            catch (Exception ex)
            {
                log.Error(string.Format("Query 에러 : {0} [{1}]", ex.Message, sql));
                return new DataTable();
            }
        }

        public DataTable QueryEx(string sql)
        {
            DataTable table = new DataTable();
            // Open returns an already opened connection with the tables in place, so the adapter
            // does not need to open it.
            using (SqliteConnection connection = Open())
            using (SqliteCommand command = new SqliteCommand(sql, connection))
            using (SqliteDataAdapter adapter = new SqliteDataAdapter(command))
            {
                adapter.Fill(table);
            }
            return table;
        }

        public int NonQuery(string sql)
        {
            try
            {
                return NonQueryEx(sql);
            }
            catch (Exception ex)
            {
                log.Error(string.Format("NonQuery 에러 : {0} [{1}]", ex.Message, sql));
                return -1;
            }
        }

        public int NonQueryEx(string sql)
        {
            using (SqliteConnection connection = Open())
            using (SqliteCommand command = new SqliteCommand(sql, connection))
            {
                return command.ExecuteNonQuery();
            }
        }

        /// <summary>파일 폴더를 만들고 연결을 연 뒤, 이 파일을 처음 열 때 테이블을 만든다.</summary>
        private SqliteConnection Open()
        {
            DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
            builder.ConnectionString = ConnectionString;
            // The connection string is parsed only to find the file path; a string without a Data
            // Source key yields an empty path.
            string dataSource = builder.ContainsKey("Data Source") ? Convert.ToString(builder["Data Source"]) : "";

            // An empty path or :memory: has no folder to create, so both skip this step.
            if (dataSource.Length > 0 && dataSource != ":memory:")
            {
                // GetFullPath resolves a relative path against the current directory, so
                // data\abc.dat gets a folder named data under the current directory.
                // GetDirectoryName returns null for a root path, hence the null check.
                string folder = Path.GetDirectoryName(Path.GetFullPath(dataSource));
                if (!string.IsNullOrEmpty(folder) && !Directory.Exists(folder))
                {
                    Directory.CreateDirectory(folder);
                }
            }

            SqliteConnection connection = new SqliteConnection(ConnectionString);
            try
            {
                connection.Open();

                bool create;
                lock (preparedLock)
                {
                    // The set compares paths ignoring case but does not normalize them, so the
                    // same file named once by a relative path and once by a full path is prepared
                    // twice, which is harmless.
                    create = dataSource == ":memory:" || !prepared.Contains(dataSource);
                }
                // The check and the add are separate locked steps, so two threads opening the same
                // new file can both run the script. Every statement in it uses IF NOT EXISTS, so
                // the second run changes nothing.
                if (create)
                {
                    using (SqliteCommand command = new SqliteCommand(SCHEMA, connection))
                    {
                        // One command carries all the CREATE statements, separated by semicolons.
                        // Existing tables are left as they are, so a table that already exists
                        // with other columns is not altered.
                        command.ExecuteNonQuery();
                    }
                    lock (preparedLock)
                    {
                        // The path is added only after the script succeeds, so a failed script is
                        // tried again on the next Open.
                        prepared.Add(dataSource);
                    }
                    log.Debug(string.Format("로컬 데이터 테이블 확인 : {0}", dataSource));
                }
            }
            catch
            {
                // If opening or the script throws, the caller never receives the connection, so it
                // is disposed here before the exception is rethrown unchanged.
                connection.Dispose();
                throw;
            }
            // Ownership passes to the caller, which disposes the connection with a using block.
            return connection;
        }
    }
}
