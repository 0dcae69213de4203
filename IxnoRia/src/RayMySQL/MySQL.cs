/*
 * Runs raw SQL text against a MySQL or MariaDB server through MySql.Data. Every call opens its own
 * connection from ConnectionString and disposes it before returning, so an instance keeps no open
 * connection between calls. The checked variants are thin wrappers over the Ex variants.
 */
using System;
using System.Data;
using System.Reflection;
using log4net;
using MySql.Data.MySqlClient;
using IxnoRia.GlobalValues;

namespace IxnoRia.RayMySQL
{
    /// <summary>
    /// MySQL / MariaDB 접속.
    /// Query / NonQuery : 오류를 로그에 남기고 빈 DataTable / -1 을 돌려준다.
    /// QueryEx / NonQueryEx : 오류를 그대로 던진다.
    /// </summary>
    public class MySQL
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public string ConnectionString { get; private set; }

        /// <summary>
        /// 기본 접속 : 만들 때의 GlobalValue.Database.DATA_CONNECTION_STRING, 아직 없으면 (로그인 전)
        /// GlobalValue.Database.SERVICE_CONNECTION_STRING.
        /// </summary>
        public MySQL()
        {
            // The choice is made once, here: an instance built before the data connection string
            // is set keeps the service string for its whole life.
            this.ConnectionString = string.IsNullOrEmpty(GlobalValue.Database.DATA_CONNECTION_STRING)
                ? GlobalValue.Database.SERVICE_CONNECTION_STRING
                : GlobalValue.Database.DATA_CONNECTION_STRING;
        }

        public MySQL(string connectionString)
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
                // The empty table has no columns and no rows, so a caller sees the same result as
                // a query that matched nothing; only the log tells the two apart.
                return new DataTable();
            }
        }

        public DataTable QueryEx(string sql)
        {
            DataTable table = new DataTable();
            using (MySqlConnection connection = new MySqlConnection(ConnectionString))
            using (MySqlCommand command = new MySqlCommand(sql, connection))
            using (MySqlDataAdapter adapter = new MySqlDataAdapter(command))
            {
                connection.Open();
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
                // Callers must test for -1 to detect failure; a successful call returns whatever
                // ExecuteNonQuery reports for the statement.
                return -1;
            }
        }

        public int NonQueryEx(string sql)
        {
            using (MySqlConnection connection = new MySqlConnection(ConnectionString))
            using (MySqlCommand command = new MySqlCommand(sql, connection))
            {
                connection.Open();
                return command.ExecuteNonQuery();
            }
        }
    }
}
