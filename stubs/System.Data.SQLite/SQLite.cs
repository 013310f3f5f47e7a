// Stand-in for the System.Data.SQLite driver, which has no working build for this platform.
// Each class wraps its Mono.Data.Sqlite counterpart (Debian's libmono-sqlite4.0-cil) and hands
// every call on to it. Paths in "Data Source" and CreateFile are turned from "\" to "/".
// Password and ChangePassword can't be applied here: Debian's libsqlite3 has no sqlite3_key, so
// the databases are stored unencrypted and a Password in a connection string is dropped.
using System.Data;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.SQLite
{
    public class SQLiteConnection : IDisposable
    {
        internal readonly SqliteConnection Inner;

        public SQLiteConnection(string connectionString)
        {
            string cs = Regex.Replace(connectionString, @"(?i);?\s*Password=[^;]*", "");
            cs = Regex.Replace(cs, @"(?i)(Data Source=)([^;]*)", m => m.Groups[1].Value + m.Groups[2].Value.Replace('\\', '/'));
            Inner = new SqliteConnection(cs);
        }

        public static void CreateFile(string databaseFileName)
        {
            IO.File.WriteAllBytes(databaseFileName.Replace('\\', '/'), new byte[0]);
        }

        public void Open() { Inner.Open(); }
        public void Close() { Inner.Close(); }
        public void Dispose() { Inner.Dispose(); }
        public SQLiteCommand CreateCommand() { return new SQLiteCommand(null, this); }

        // Encryption is not available on this platform: the file stays unencrypted.
        public void ChangePassword(string newPassword) { }
    }

    public class SQLiteCommand : IDisposable
    {
        internal readonly SqliteCommand Inner;
        public SQLiteParameterCollection Parameters { get; }

        public SQLiteCommand(string commandText, SQLiteConnection connection)
        {
            Inner = new SqliteCommand(commandText, connection.Inner);
            Parameters = new SQLiteParameterCollection(Inner.Parameters);
        }

        public string CommandText { get { return Inner.CommandText; } set { Inner.CommandText = value; } }
        public CommandType CommandType { get { return Inner.CommandType; } set { Inner.CommandType = value; } }
        public int ExecuteNonQuery() { return Inner.ExecuteNonQuery(); }
        public SQLiteDataReader ExecuteReader() { return new SQLiteDataReader(Inner.ExecuteReader()); }
        public SQLiteDataReader ExecuteReader(CommandBehavior behavior) { return new SQLiteDataReader(Inner.ExecuteReader(behavior)); }
        public void Dispose() { Inner.Dispose(); }
    }

    public class SQLiteParameterCollection
    {
        private readonly SqliteParameterCollection inner;
        internal SQLiteParameterCollection(SqliteParameterCollection inner) { this.inner = inner; }

        public void AddWithValue(string parameterName, object value) { inner.AddWithValue(parameterName, value); }
        public void Add(SQLiteParameter parameter) { inner.Add(parameter.Inner); }
        public void Clear() { inner.Clear(); }
    }

    public class SQLiteParameter
    {
        internal readonly SqliteParameter Inner;
        public SQLiteParameter(string parameterName, object value) { Inner = new SqliteParameter(parameterName, value); }
    }

    public class SQLiteDataReader : IDisposable
    {
        private readonly SqliteDataReader inner;
        internal SQLiteDataReader(SqliteDataReader inner) { this.inner = inner; }

        public bool HasRows { get { return inner.HasRows; } }
        public object this[int i] { get { return inner[i]; } }
        public object this[string name] { get { return inner[name]; } }
        public bool Read() { return inner.Read(); }
        public void Close() { inner.Close(); }
        public void Dispose() { inner.Dispose(); }
    }

    public class SQLiteDataAdapter
    {
        public SQLiteCommand SelectCommand { get; set; }

        public int Fill(DataSet dataSet, string srcTable)
        {
            return new SqliteDataAdapter(SelectCommand.Inner).Fill(dataSet, srcTable);
        }
    }
}
