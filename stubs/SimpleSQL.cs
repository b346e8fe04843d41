// Stand-in for the SimpleSQL package: one SQLite database file, opened on demand, handing every
// statement on to Mono.Data.Sqlite with its values as parameters (@0, @1, ...).
using Mono.Data.Sqlite;

namespace SimpleSQL
{
    public class Database
    {
        SqliteConnection conn;

        public void Open(string sPath)
        {
            Close();
            conn = new SqliteConnection("Data Source=" + sPath);
            conn.Open();
        }

        public void Close()
        {
            if (null != conn) conn.Dispose();
            conn = null;
        }

        SqliteCommand Command(string sSql, object[] args)
        {
            SqliteCommand cmd = conn.CreateCommand();
            cmd.CommandText = sSql;
            for (int i = 0; i < args.Length; i++) cmd.Parameters.AddWithValue("@" + i, args[i]);
            return cmd;
        }

        public void Execute(string sSql, params object[] args)
        {
            using (SqliteCommand cmd = Command(sSql, args)) cmd.ExecuteNonQuery();
        }

        /// <summary>The first column of the first row as a whole number, 0 for none.</summary>
        public long QueryLong(string sSql, params object[] args)
        {
            using (SqliteCommand cmd = Command(sSql, args))
            {
                object o = cmd.ExecuteScalar();
                return (null == o || o is System.DBNull) ? 0 : System.Convert.ToInt64(o);
            }
        }
    }
}
