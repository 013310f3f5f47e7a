/*
 * Builds and queries a SQLite table of commands, descriptions and shortcut combinations stored in
 * Data\intel under the program folder. createintel rebuilds that database from the tab-separated
 * Data\intel.txt and logs each imported row into the given RichTextBox. getlist runs up to four
 * lookups for a keyword and merges their results in a fixed order without repeats. intelsearch
 * runs caller-supplied SQL and returns the rows as a DataSet. getlist and intelsearch open the
 * file with the same password that createintel sets after creating the table, so they rely on a
 * database built by createintel.
 */
using System;
using System.IO;
using System.Data;
using System.Data.SQLite;
using System.Text;
using System.Windows.Forms;
using System.Collections;

namespace GsEditor
{
    class Intel
    {
        //在intel库里检索关键词，必须检索出一条以上关键词才返回arralist对象
        public ArrayList  getlist(string str, string mode)
        {
            // Callers must handle null here, both when the database has not been built and when
            // nothing matches.
            if (!File.Exists(AppDomain.CurrentDomain.BaseDirectory + @"Data\intel"))   //如果没有智能库，则返回null
            {
                return null;
            }
            if (str.Trim() == "" || str.Trim() =="'" || str.Trim()=="\n")  //如果参数出现单引号或者空值的情况下返回null
            {
                return null;
            }

            string sql, sql_key, sql_cmd, sql_cmd2;//检索命令、快捷键检索语句和完全匹配的检索语句
            ArrayList valuelist = new ArrayList();
            bool ifexistnew = false;

            SQLiteConnection conn = new SQLiteConnection("Data Source=" + AppDomain.CurrentDomain.BaseDirectory + @"Data\intel;Password=YOUR_DB_PASSWORD");
            conn.Open();

            SQLiteCommand command = conn.CreateCommand();
            command.CommandType = CommandType.Text;
            // The parameter is bound once and stays on the command, so all four queries below
            // reuse it when only CommandText changes.
            command.Parameters.AddWithValue("@key", str.Trim());
            
            // The default mode matches anywhere in the text: key "ab" finds both "abc" and "xaby".
            sql = "select 命令 from intel where 命令 like '%' || @key || '%'";   //模糊匹配的sql语句
            sql_key = "select 命令 from intel where 快捷组合 like '%' || @key || '%'";
            sql_cmd2 = "select 命令 from intel where 快捷组合 = @key";
            sql_cmd = "select 命令 from intel where 命令 = @key"; //覆盖模糊匹配的语句不支持linq，只能用如上的sql语句字符串操作

            // Only the two fuzzy queries become prefix matches: key "ab" finds "abc" but no longer
            // "xaby". The exact-match queries are reassigned unchanged.
            if (mode == "FirstChar") //说明模式为首字符匹配，否则为所有包含关键词的模式
            {
                sql = "select 命令 from intel where 命令 like @key || '%'";   //包含起始匹配的sql语句
                sql_key = "select 命令 from intel where 快捷组合 like @key || '%'";
                sql_cmd2 = "select 命令 from intel where 快捷组合 = @key";
                sql_cmd = "select 命令 from intel where 命令 = @key"; //覆盖模糊匹配的语句不支持linq，只能用如上的sql语句字符串操作
            }


            // The query order sets the order of the returned list: exact command, exact shortcut,
            // fuzzy command, then fuzzy shortcut. Exact hits therefore come first.
            command.CommandText = sql_cmd;

            SQLiteDataReader re;
            // Only this first reader is guarded. The message assumes a failure here comes from a
            // badly encoded import, and the connection is closed on this return.
            try
            {
                re = command.ExecuteReader();
            }
            catch
            {
                MessageBox.Show("文件内容可能不是ascii编码,请尝试在导入时选择Unicode编码！");
                conn.Close();
                return null;
            }
            // Rows from this first query are added without a duplicate check, and each later query
            // skips any string already in the list.
            if (re.HasRows) //如果匹配项中有完全匹配的字符串的话
            {
                while (re.Read())
                {
                    valuelist.Add(re[0].ToString());  //将数据放入arraylist对象，留待返回
                    ifexistnew = true;
                }
            }
            re.Close();


            command.CommandText = sql_cmd2;
            re = command.ExecuteReader();
            if (re.HasRows) //如果匹配项中有完全匹配的字符串的话
            {
                while (re.Read())
                {
                    // ArrayList.IndexOf compares strings by value, so a command found by an
                    // earlier query is not added again here.
                    if (valuelist.IndexOf(re[0].ToString()) < 0) //元素不重复才能添加进去。
                    {
                        valuelist.Add(re[0].ToString());  //将数据放入arraylist对象，留待返回
                        ifexistnew = true;
                    }
                }
            }
            re.Close();

            command.CommandText = sql;
            //先赋值模糊语句
            re = command.ExecuteReader();
            
            if (re.HasRows)
            {

                while (re.Read())
                {
                    if (valuelist.IndexOf(re[0].ToString()) < 0) //元素不重复才能添加进去。
                    {
                        valuelist.Add(re[0].ToString());  //将数据放入arraylist对象，留待返回
                        ifexistnew = true;
                    }
                }
            }
            re.Close();

            command.CommandText = sql_key;
            re = command.ExecuteReader();
            if (re.HasRows)
            {

                while (re.Read())
                {
                    if (valuelist.IndexOf(re[0].ToString()) < 0) //元素不重复才能添加进去。
                    {
                        valuelist.Add(re[0].ToString());  //将数据放入arraylist对象，留待返回
                        ifexistnew = true;
                    }
                }
            }
            re.Close();
            conn.Close();

            // ifexistnew becomes true as soon as one string is added, so an empty result comes
            // back as null rather than as an empty list.
            if (ifexistnew)
            {
                return valuelist;
            }
            else
            {
                return null;
            }            
        }

        //智能提示所使用的dataset对象检索方法
        public DataSet intelsearch(string sqlstr)
        {
            // Any exception, such as bad SQL or a database that cannot be opened, yields null
            // instead of a DataSet.
            try
            {
                SQLiteConnection conn = new SQLiteConnection("Data Source=" + AppDomain.CurrentDomain.BaseDirectory + @"Data\intel;Password=YOUR_DB_PASSWORD");
                SQLiteCommand command = new SQLiteCommand(sqlstr, conn);
                SQLiteDataAdapter myda = new SQLiteDataAdapter();
                myda.SelectCommand = command;  //选择数据

                DataSet ds = new DataSet();
                // Fill opens the closed connection itself and closes it again; the rows land in a
                // DataSet table named "intel".
                myda.Fill(ds, "intel");
                return ds;
            }
            catch
            {
                return null;
            }
        }

        
        //创建智能库
        public void createintel(RichTextBox rtb)  //创建智能库
        {
            // Choosing Cancel returns before any file is touched. The editor text is cleared
            // further down, which is why the prompt asks for a save first.
            if (MessageBox.Show("将要执行导入智能库的操作，请确保已将打开的文件保存，否则请点取消！",
                "GsEditor", MessageBoxButtons.OKCancel,MessageBoxIcon.Question) == DialogResult.Cancel)
            {
                return;
            }
            if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "Data"))
            {
                Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "Data");
            }
            // CreateFile replaces any existing Data\intel with an empty file, so the previous
            // database is discarded before the import begins.
            SQLiteConnection.CreateFile(AppDomain.CurrentDomain.BaseDirectory + @"Data\intel");

            // No password is given because the new file is not yet encrypted. ChangePassword below
            // sets the key that getlist and intelsearch open it with.
            SQLiteConnection conn = new SQLiteConnection("Data Source=" + AppDomain.CurrentDomain.BaseDirectory + @"Data\intel");
            conn.Open();

            SQLiteCommand command = conn.CreateCommand();
            command.CommandType = CommandType.Text;

            StringBuilder strBuilder = new StringBuilder();
            strBuilder.Append("CREATE TABLE intel");
            strBuilder.Append("(");
            strBuilder.Append("id INTEGER PRIMARY KEY AUTOINCREMENT,");
            strBuilder.Append("命令 TEXT NOT NULL,");
            strBuilder.Append("描述 TEXT NOT NULL,");
            strBuilder.Append("快捷组合 TEXT NULL");
            strBuilder.Append(")");

            command.CommandText = strBuilder.ToString();   //建表语句
            command.ExecuteNonQuery();
            conn.ChangePassword("YOUR_DB_PASSWORD");


            //打开intel.txt内容，遍历内容插入数据库
            FileStream fs = new FileStream(AppDomain.CurrentDomain.BaseDirectory + @"Data\intel.txt", FileMode.Open, FileAccess.Read);
            // Encoding.Default is the system ANSI code page, so a text file saved in another
            // encoding may import as garbled text.
            StreamReader sr = new StreamReader(fs, System.Text.Encoding.Default);
            string tempstr;
            string[] sArray = null;//声明分割后的数组
            rtb.Text = "";
            int iline = 1;
            // Each line needs at least three tab-separated columns, and any extra columns are
            // ignored. For example, "print<TAB>shows text<TAB>pr" gives command "print",
            // description "shows text" and shortcut "pr".
            while ((tempstr = sr.ReadLine()) != null)
            {
                //每次读取一行判断后放入数据库
                sArray = tempstr.Split('\t');
                try
                {
                    // Reading sArray[2] for the log throws on a line with fewer than three
                    // columns. This happens before the insert, so the bad line is never stored.
                    rtb.Text = rtb.Text + "当前导入第" + iline.ToString() + "条，内容：" + tempstr + "\r\n"
                        + "第一列内容：" + sArray[0] + "\r\n"
                        + "第二列内容：" + sArray[1] + "\r\n"
                        + "第三列内容：" + sArray[2] + "\r\n";
                }
                catch
                {
                    // Rows inserted before the failing line stay in the new database, so an
                    // aborted import leaves a partial table.
                    MessageBox.Show("导入出错，请查看执行记录的最后一条记录！");
                    rtb.Text = rtb.Text + "出错提醒：\r\n在导入第" + iline.ToString() 
                        + "条时出现了错误该行列数为："+ sArray.Length 
                        + "如果这个列数小于3，请检查该行是不是被人为输入了回车或者TAB键，如果大于等于3为正确，\r\n该行文本为" + tempstr
                        +"\r\n有问题请与作者联系，QQ：10000001";
                    // The reader and file stream are closed on this path as well as after a normal
                    // finish.
                    sr.Close();
                    conn.Close();
                    return;
                }
                // iline starts at 1 and is raised once per inserted row. With three lines imported
                // it ends at 4, and the final message shows 4-1=3.
                iline = iline + 1;
                command.CommandText = "insert into intel(命令,描述,快捷组合) values(@cmd,@desc,@key)";   //插入数据内容的语句
                // Clearing is needed because AddWithValue appends, and the same command object is
                // reused for every row.
                command.Parameters.Clear();
                command.Parameters.AddWithValue("@cmd", sArray[0]);
                command.Parameters.AddWithValue("@desc", sArray[1]);
                command.Parameters.AddWithValue("@key", sArray[2]);
                command.ExecuteNonQuery();  //执行插入操作
            }
            sr.Close();
            conn.Close();
            MessageBox.Show("导入完成！共导入" + (iline-1).ToString() + "条记录！");
        }


    }
}
