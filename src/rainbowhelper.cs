/*
 * Gives the Data\rainbow database calls one connection string and hands each call, with its
 * parameters, on to SqliteHelper.
 */
using System;
using System.Data.SQLite;

namespace GsEditor
{
    /// <summary>
    /// 我的彩虹色序列库Data\rainbow的数据库访问
    /// </summary>
    class rainbowhelper
    {
        private static string ConnectionString {
            // Built on each access from the program's base directory, so the database is found
            // wherever the program is run from.
            get { return "Data Source=" + AppDomain.CurrentDomain.BaseDirectory + "Data\\rainbow;Password=DB_PASSWORD_PLACEHOLDER"; }
        }

        public static SQLiteParameter AddParameter(string parameterName, object value)
        {
            return SqliteHelper.AddParameter(parameterName, value);
        }

        public static SQLiteDataReader ExecuteReader(string sqlString, SQLiteParameter[] parameters)
        {
            return SqliteHelper.ExecuteReader(ConnectionString, sqlString, parameters);
        }

        public static int ExecuteNonQuery(string sqlString, SQLiteParameter[] parameters)
        {
            return SqliteHelper.ExecuteNonQuery(ConnectionString, sqlString, parameters);
        }
    }
}
