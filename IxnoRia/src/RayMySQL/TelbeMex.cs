namespace IxnoRia.TelbeMex
{
    // IxnoRia.TelbeMex : IxnoRia.RayMySQL 의 MySQL / SQLite 를 부르는 두번째 이름 (구현은 RayMySQL)

    public class MySQL : IxnoRia.RayMySQL.MySQL
    {
        public MySQL() : base()
        {
        }

        public MySQL(string connectionString) : base(connectionString)
        {
        }
    }

    public class SQLite : IxnoRia.RayMySQL.SQLite
    {
        public SQLite() : base()
        {
        }

        public SQLite(string connectionString) : base(connectionString)
        {
        }
    }
}
