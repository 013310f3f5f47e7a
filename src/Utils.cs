/*
 * Helpers that check whether a file is a usable article database and extract embedded resources
 * into the program directory.
 */
using System;
using System.Data.SQLite;
using System.IO;

namespace GsEditor
{
    public class Utils
    {
        /// <summary>
        /// 判断文件是否为gsedit的数据文件：能打开并读取article表
        /// </summary>
        public bool IsDbFileCorrect(string fileName)
        {
            // Any exception makes the result false, for example a file that is not a database, a
            // wrong password, or a missing table or column.
            try {
                SQLiteConnection conn = new SQLiteConnection("Data Source=" + fileName + ";Password=YOUR_DB_PASSWORD");
                conn.Open();
                try {
                    SQLiteCommand cmd = conn.CreateCommand();
                    // Naming every column checks the schema, and LIMIT 1 keeps the check cheap. An
                    // empty table still passes.
                    cmd.CommandText = "SELECT id, category, title, content, creationTime, modificationTime FROM article LIMIT 1";
                    cmd.ExecuteReader().Close();
                    return true;
                }
                finally {
                    conn.Close();
                }
            }
            catch {
                return false;
            }
        }

        /// <summary>
        /// 把内嵌的sqlite驱动写回程序目录
        /// </summary>
        public void WriteSqliteDriverToDisk()
        {
            WriteResourceToDisk("GsEditor.System.Data.SQLite.dll", "System.Data.SQLite.dll");
        }

        /// <summary>
        /// 把内嵌的grads.xml关键字定义写回程序目录
        /// </summary>
        public void WriteGradsToDisk()
        {
            WriteResourceToDisk("GsEditor.grads.xml", "grads.xml");
        }

        private void WriteResourceToDisk(string resourceName, string fileName)
        {
            using (Stream stream = typeof(Utils).Assembly.GetManifestResourceStream(resourceName))
            using (FileStream file = new FileStream(AppDomain.CurrentDomain.BaseDirectory + fileName, FileMode.Create, FileAccess.Write)) {
                stream.CopyTo(file);
            }
        }
    }
}
