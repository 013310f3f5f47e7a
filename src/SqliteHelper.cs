/*
 * Runs SQL against the article database in the Data folder under the program directory, opening a
 * new connection for each call. The public methods pass the built-in connection string to the
 * internal overloads, which do the work. Both routes share CreateCommand to attach parameters.
 */
using System;
using System.Data;
using System.Data.SQLite;

namespace GsEditor
{
    /// <summary>
    /// 文章库Data\gsedit的数据库访问
    /// </summary>
    public class SqliteHelper
    {
        private static string ConnectionString {
            get { return "Data Source=" + AppDomain.CurrentDomain.BaseDirectory + @"Data\gsedit;Password=YOUR_DB_PASSWORD"; }
        }

        public static SQLiteParameter AddParameter(string parameterName, object value)
        {
            return new SQLiteParameter(parameterName, value);
        }

        /// <summary>
        /// 读取结果集，关闭读取器时连接随之关闭
        /// </summary>
        public static SQLiteDataReader ExecuteReader(string sqlString, SQLiteParameter[] parameters)
        {
            return ExecuteReader(ConnectionString, sqlString, parameters);
        }

        public static int ExecuteNonQuery(string sqlString, SQLiteParameter[] parameters)
        {
            return ExecuteNonQuery(ConnectionString, sqlString, parameters);
        }

        internal static SQLiteDataReader ExecuteReader(string connectionString, string sqlString, SQLiteParameter[] parameters)
        {
            // If creating or running the command throws, no reader exists to close the connection,
            // so the catch closes it before rethrowing.
            SQLiteConnection conn = new SQLiteConnection(connectionString);
            conn.Open();
            try {
                return CreateCommand(conn, sqlString, parameters).ExecuteReader(CommandBehavior.CloseConnection);
            }
            catch {
                conn.Close();
                throw;
            }
        }

        internal static int ExecuteNonQuery(string connectionString, string sqlString, SQLiteParameter[] parameters)
        {
            SQLiteConnection conn = new SQLiteConnection(connectionString);
            conn.Open();
            try {
                return CreateCommand(conn, sqlString, parameters).ExecuteNonQuery();
            }
            finally {
                // The finally block releases the connection whether the statement succeeds or
                // throws.
                conn.Close();
            }
        }

        private static SQLiteCommand CreateCommand(SQLiteConnection conn, string sqlString, SQLiteParameter[] parameters)
        {
            SQLiteCommand cmd = conn.CreateCommand();
            cmd.CommandType = CommandType.Text;
            cmd.CommandText = sqlString;
            // A null array means a statement without parameters.
            if (parameters != null) {
                foreach (SQLiteParameter parameter in parameters) {
                    cmd.Parameters.Add(parameter);
                }
            }
            return cmd;
        }
    }
}
