/*
 * Stores colours and rich-text articles in two SQLite files under the application's Data folder:
 * "rgb" holds numbered colours and "rainbow" holds categorised articles. newrgbtable and
 * newrainbowtable create each file if needed, create its table and set a password. The other
 * connections in this class pass that password in their connection strings, so the setup calls
 * must run first. The colour methods open their own connections and build SQL text from integer
 * values. Most article methods pass parameterised SQL to rainbowhelper, while updatasinglerainbow
 * opens its own connection. Articles travel as RTF bytes saved from a RichTextBox, and failed
 * colour checks show a MessageBox and return false.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Text;
using System.Data;
using System.Data.OleDb;
using System.Data.SQLite;
using System.IO;
using System.Drawing;

namespace GsEditor
{
    class rainbowservice
    {
        /// <summary>
        /// 创建我的彩虹色RGB数据库
        /// </summary>
        public void newrgbtable()
        {
            // Only the file creation is conditional. CREATE TABLE has no IF NOT EXISTS, so if the
            // table already exists, ExecuteNonQuery throws before the password is set.
            if (!File.Exists(AppDomain.CurrentDomain.BaseDirectory + "Data\\rgb"))
            {
                SQLiteConnection.CreateFile(AppDomain.CurrentDomain.BaseDirectory + "Data\\rgb");
            }

            SQLiteConnection conn = new SQLiteConnection("Data Source=" + AppDomain.CurrentDomain.BaseDirectory + "Data\\rgb");
            conn.Open();

            SQLiteCommand cmd = conn.CreateCommand();
            cmd.CommandType = System.Data.CommandType.Text;

            StringBuilder sb = new StringBuilder();
            sb.Append("CREATE TABLE rgb");
            sb.Append("(");
            sb.Append("id INTEGER PRIMARY KEY AUTOINCREMENT,");//用INTEGER PRIMARY KEY AUTOINCREMENT代替整型关键字,且会按照1依次生成id值
            // 序号 is the number the colour methods look rows up by. It has no UNIQUE constraint, so
            // only the checks in addtorgb and updatergb keep it unique.
            sb.Append("序号 INTEGER NOT NULL,");
            sb.Append("R INTEGER NOT NULL,");
            sb.Append("G INTEGER NOT NULL,");
            sb.Append("B INTEGER NOT NULL,");
            // Argb holds Color.ToArgb(), a signed 32-bit value. Opaque red is 0xFFFF0000, which is
            // stored as -65536.
            sb.Append("Argb INTEGER NOT NULL");
            sb.Append(")");

            cmd.CommandText = sb.ToString();
            cmd.ExecuteNonQuery();
            // The password is applied after the table exists, so later connections that pass it in
            // their connection strings can open this file.
            conn.ChangePassword("DB_PASSWORD_PLACEHOLDER");
            conn.Close();
        }

        /// <summary>
        /// 创建我的彩虹色字体段数据库
        /// </summary>
        public void newrainbowtable()
        {
            if (!File.Exists(AppDomain.CurrentDomain.BaseDirectory + "Data\\rainbow"))
            {
                SQLiteConnection.CreateFile(AppDomain.CurrentDomain.BaseDirectory + "Data\\rainbow");
            }

            SQLiteConnection conn = new SQLiteConnection("Data Source=" + AppDomain.CurrentDomain.BaseDirectory + "Data\\rainbow");
            conn.Open();

            SQLiteCommand cmd = conn.CreateCommand();
            cmd.CommandType = System.Data.CommandType.Text;

            StringBuilder sb = new StringBuilder();
            sb.Append("CREATE TABLE rainbow");
            sb.Append("(");
            sb.Append("id INTEGER PRIMARY KEY AUTOINCREMENT,");//用INTEGER PRIMARY KEY AUTOINCREMENT代替整型关键字,且会按照1依次生成id值
            sb.Append("category TEXT NOT NULL COLLATE NOCASE,");//COLLATE NOCASE不区分大小写
            sb.Append("title TEXT NOT NULL COLLATE NOCASE,");
            // content holds the RichTextBox contents serialised as RTF by addtorainbow and
            // Updaterainbowtext, so formatting and colours are kept.
            sb.Append("content BLOB NOT NULL,");
            // Both times are local-time text in "yyyy-MM-dd HH:mm:ss" form, which sorts
            // chronologically when compared as strings.
            sb.Append("creationTime TEXT NOT NULL,");
            sb.Append("modificationTime TEXT NOT NULL");
            sb.Append(")");

            cmd.CommandText = sb.ToString();
            cmd.ExecuteNonQuery();
            conn.ChangePassword("DB_PASSWORD_PLACEHOLDER");
            conn.Close();
        }

        
        /// <summary>
        /// 添加一条color记录
        /// </summary>
        /// <param name="num">序号</param>
        /// <param name="cc">颜色值</param>
        /// <returns></returns>
        public bool addtorgb(int num, Color cc)
        {
            // Alpha has no column of its own; it survives only inside the Argb value.
            int ccr = cc.R;
            int ccg = cc.G;
            int ccb = cc.B;
            int argb = cc.ToArgb();
            // Looks up the number first so that a duplicate can be refused before anything is
            // inserted.
            string sqlstr = "SELECT * FROM rgb WHERE 序号="+num.ToString();
            SQLiteConnection cnn = new SQLiteConnection("Data Source=" + AppDomain.CurrentDomain.BaseDirectory + "Data\\rgb;Password=DB_PASSWORD_PLACEHOLDER");
            cnn.Open();
            SQLiteCommand commd = cnn.CreateCommand();
            commd.CommandType = System.Data.CommandType.Text;
            commd.CommandText = sqlstr;
            SQLiteDataReader reader;
            // Only the lookup is guarded. If it fails, the user sees a message and the method
            // returns false.
            try
            {
                reader = commd.ExecuteReader();//结果集读取命令
            }
            catch
            {
                MessageBox.Show("保存失败！", "我的彩虹色");
                return false;
            }

            // Any existing row with this number counts as a conflict. The message points the user
            // to reuse the defined colour instead.
            if (reader.HasRows == true)
            {
                MessageBox.Show("该序号已存在，请修改序号后重新保存！" + '\n' + "如果需要添加已存在的rgb值，请选择彩虹序列后点击添加按钮从已定义中选择！", "我的彩虹色！");
                reader.Close();
                return false;
            }
            else
            {
                reader.Close();
                // Every value is an int, so ToString gives plain numeric literals. For number 20
                // and colour (255,0,0) this builds VALUES(20,255,0,0,-65536).
                sqlstr = "INSERT INTO rgb(序号, R, G, B,Argb) ";
                sqlstr += "VALUES(" + num.ToString() + "," + ccr.ToString() + "," + ccg.ToString()+","+ccb.ToString()+","+argb.ToString()+")";
                commd.CommandText = sqlstr;
                commd.ExecuteNonQuery();
                cnn.Close();
                return true;
            }
        }

        /// <summary>
        /// 添加彩虹色标注文章
        /// </summary>
        public int addtorainbow(string category, string title, RichTextBox richTextBox)
        {
            // Serialises the whole RichTextBox as RTF in memory. GetArticle later returns these
            // bytes through Article.Content.
            MemoryStream stream = new MemoryStream();
            richTextBox.SaveFile(stream, RichTextBoxStreamType.RichText);
            byte[] content = stream.ToArray();
            stream.Close();
            string sql = "INSERT INTO rainbow(category, title, content, creationTime, modificationTime) ";
            sql += "VALUES(@category, @title, @content, @creationTime, @modificationTime)";
            SQLiteParameter[] prams = { 
                      rainbowhelper.AddParameter("@category", category), 
                      rainbowhelper.AddParameter("@title", title),
                      rainbowhelper.AddParameter("@content", content),
                      rainbowhelper.AddParameter("@creationTime", System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")),
                      rainbowhelper.AddParameter("@modificationTime", System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"))                      
                  };
            // The value rainbowhelper.ExecuteNonQuery returns is passed straight through to the
            // caller.
            return rainbowhelper.ExecuteNonQuery(sql, prams);
        }

        /// <summary>
        /// 删除一条color记录
        /// </summary>
        /// <param name="num"></param>
        public void delrgb(int num)
        {
            SQLiteConnection cnn = new SQLiteConnection("Data Source=" + AppDomain.CurrentDomain.BaseDirectory + "Data\\rgb;Password=DB_PASSWORD_PLACEHOLDER");
            // Deletes every row with this number. A number that does not exist deletes nothing and
            // raises no error.
            string sqlstr = "DELETE FROM rgb WHERE 序号 = " + num;
            cnn.Open();
            SQLiteCommand commd = cnn.CreateCommand();
            commd.CommandType = System.Data.CommandType.Text;
            commd.CommandText = sqlstr;
            commd.ExecuteNonQuery();
            cnn.Close();
        }

        /// <summary>
        /// 删除该彩虹色库
        /// </summary>
        /// <param name="category"></param>
        /// <returns></returns>
        public int delrainbowcategory(string category)
        {
            // Removes every article in the category. The column uses COLLATE NOCASE, so "Notes"
            // also matches rows stored as "notes".
            string sql = "DELETE FROM rainbow WHERE category = @category";
            SQLiteParameter[] prams = { 
                      rainbowhelper.AddParameter("@category", category)           
                  };

            return rainbowhelper.ExecuteNonQuery(sql, prams);
        }

        /// <summary>
        /// Removes the single article whose id matches. An unknown id affects no rows.
        /// </summary>
        public int Delrainbowid(int id)
        {
            string sql = "DELETE FROM rainbow WHERE id = @id";
            SQLiteParameter[] prams = { 
                      rainbowhelper.AddParameter("@id", id)           
                  };

            return rainbowhelper.ExecuteNonQuery(sql, prams);
        }

        /// <summary>
        /// 修改彩虹色库名
        /// </summary>
        /// <param name="category"></param>
        /// <param name="newCategory"></param>
        /// <returns></returns>
        public int UpdaterainbowCategory(string category, string newCategory)
        {
            // Renames the category on all of its rows at once, matching without regard to case.
            string sql = "UPDATE rainbow SET category = @newCategory WHERE category = @category";
            SQLiteParameter[] prams = { 
                      rainbowhelper.AddParameter("@category", category),
                      rainbowhelper.AddParameter("@newCategory", newCategory)
                  };
            return rainbowhelper.ExecuteNonQuery(sql, prams);
        }

        /// <summary>
        /// Changes a title only within the given category. If several rows share that category and
        /// title, all of them are renamed.
        /// </summary>
        public int UpdaterainbowTitle(string category, string title, string newTitle)
        {
            string sql = "UPDATE rainbow SET title = @newTitle WHERE category = @category AND title = @title";
            SQLiteParameter[] prams = { 
                      rainbowhelper.AddParameter("@category", category),
                      rainbowhelper.AddParameter("@title", title),
                      rainbowhelper.AddParameter("@newTitle", newTitle)
                  };
            return rainbowhelper.ExecuteNonQuery(sql, prams);
        } 

        public int Updaterainbowtext( RichTextBox richTextBox)
        {
            // The article id is read from the box's Tag, so the caller must set Tag before saving.
            // A null Tag converts to 0, which matches no AUTOINCREMENT id because those start at
            // 1.
            int id = Convert.ToInt32(richTextBox.Tag);
            MemoryStream stream = new MemoryStream();
            richTextBox.SaveFile(stream, RichTextBoxStreamType.RichText);
            byte[] content = stream.ToArray();
            stream.Close();
            // Only content and modificationTime are rewritten, so creationTime keeps the value set
            // by addtorainbow.
            string sql = "UPDATE rainbow SET content = @content, modificationTime = @modificationTime ";
            sql += "WHERE id = @id";


            SQLiteParameter[] prams = { 
                                 rainbowhelper.AddParameter("@content", content),                                         
                                 rainbowhelper.AddParameter("@modificationTime", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")),
                                 rainbowhelper.AddParameter("@id", id)
                             };
            return rainbowhelper.ExecuteNonQuery(sql, prams);
        }

        /// <summary>
        /// 修改文章分类
        /// </summary>
        /// <param name="oldcategory">旧的分类</param>
        /// <param name="newcategory">新的分类</param>
        /// <param name="title">文章标题</param>
        public void updatasinglerainbow(string oldcategory, string newcategory, string title)
        {
            // Moves the articles matching both the old category and the title into the new
            // category. It opens its own connection to the rainbow file instead of going through
            // rainbowhelper.
            string sqlstr = "UPDATE rainbow SET category = @newcategory WHERE category = @oldcategory AND title = @title";
            SQLiteConnection cnn = new SQLiteConnection("Data Source=" + AppDomain.CurrentDomain.BaseDirectory + "Data\\rainbow;Password=DB_PASSWORD_PLACEHOLDER");
            cnn.Open();
            SQLiteCommand commd = cnn.CreateCommand();
            commd.CommandType = System.Data.CommandType.Text;
            commd.CommandText = sqlstr;
            commd.Parameters.AddWithValue("@newcategory", newcategory);
            commd.Parameters.AddWithValue("@oldcategory", oldcategory);
            commd.Parameters.AddWithValue("@title", title);
            commd.ExecuteNonQuery();
            cnn.Close();

        }

        /// <summary>
        /// 修改rgb数据
        /// </summary>
        /// <param name="num">序号</param>
        /// <param name="oldnum">旧序号</param>
        /// <param name="cc">颜色值</param>
        /// <returns></returns>
        public bool updatergb(int num,int oldnum, Color cc)
        {
            // Numbers below 20 are refused before the database is opened. For example, 15 shows
            // the message and returns false.
            if (num < 20)
            {
                MessageBox.Show("为了避免与GrADS系统内置的颜色号产生冲突，" + '\n' + "请将序号值修改为>=20的数值", "我的彩虹色");
                return false;
            }
            int ccr = cc.R;
            int ccg = cc.G;
            int ccb = cc.B;
            int argb = cc.ToArgb();
            SQLiteConnection cnn = new SQLiteConnection("Data Source=" + AppDomain.CurrentDomain.BaseDirectory + "Data\\rgb;Password=DB_PASSWORD_PLACEHOLDER");
            cnn.Open();
            SQLiteCommand commd = cnn.CreateCommand();
            commd.CommandType = System.Data.CommandType.Text;
            string sqlstr = "SELECT * FROM rgb WHERE 序号=" + num.ToString();
            commd.CommandText = sqlstr;
            SQLiteDataReader reader;
            try
            {
                reader  = commd.ExecuteReader();//结果集读取命令
            }
            catch
            {
                MessageBox.Show("保存失败！", "我的彩虹色");
                return false;
            }
        
            // Finding a row is a conflict only when the number changes. Editing colour 25 and
            // keeping 25 proceeds, because the row found is the one being edited. Changing 25 to
            // 30 when 30 exists is refused.
            if (reader.HasRows == true && oldnum != num)
            {
                MessageBox.Show("该序号已存在，请修改序号后重新保存！" , "我的彩虹色！");
                reader.Close();
                return false;
            }
            else
            {
                reader.Close();
                // The WHERE clause uses oldnum, so the row is found by its previous number even
                // when it is being renumbered.
                sqlstr = "UPDATE rgb SET 序号=" + num.ToString() + ",R=" + ccr.ToString() + ",G=" + ccg.ToString() + ",B=" + ccb.ToString() + ",Argb=" + argb + " WHERE 序号=" + oldnum.ToString().Trim();
                // If the update fails, the user sees a message, the connection is closed and the
                // method returns false.
                try
                {
                    commd.CommandText = sqlstr; commd.ExecuteNonQuery();
                }
                catch
                { 
                    MessageBox.Show("数据库执行失败！");
                    cnn.Close();
                    return false;
                }

                cnn.Close();
                return true;
            }
        }
        
        /// <summary>
        /// 获取所有彩虹色库名
        /// </summary>
        public List<string> GetCategories()
        {            
            List<string> categories = new List<string>();
            // DISTINCT lists each category once. Because the column is NOCASE, names that differ
            // only in case count as one entry.
            string sql = "SELECT DISTINCT category FROM rainbow";
            SQLiteDataReader dataReader = rainbowhelper.ExecuteReader(sql, null);
            while (dataReader.Read())
            {
                categories.Add(dataReader["category"].ToString());
            }
            dataReader.Close();
            return categories;
        }

        /// <summary>
        /// 根据文章ID获取文章
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public Article GetArticle(int id)
        {
            string sql = "SELECT content, creationTime, modificationTime FROM rainbow WHERE id = @id";
            SQLiteParameter[] prams = 
                  {
                      rainbowhelper.AddParameter("@id", id)
                  };

            SQLiteDataReader dataReader = rainbowhelper.ExecuteReader(sql, prams);
            // If no row has this id, the Article comes back with Content and the times left unset
            // rather than throwing.
            Article article = new Article();
            if (dataReader.Read())
            {
                // The cast works because content is a NOT NULL BLOB column, which the reader
                // returns as byte[].
                article.Content = (byte[])dataReader["content"];
                article.CreationTime = dataReader["creationTime"].ToString();
                article.ModificationTime = dataReader["modificationTime"].ToString();
            }
            dataReader.Close();
            return article;
        }

        public List<Article> GetArticles(string category)
        {
            List<Article> articles = new List<Article>();
            // Fills only Id and Title for each article. The body is loaded separately through
            // GetArticle(id).
            string sql = "SELECT id, title FROM rainbow WHERE category = @category";
            SQLiteParameter[] prams = 
                  {
                      rainbowhelper.AddParameter("@category", category)
                  };

            SQLiteDataReader dataReader = rainbowhelper.ExecuteReader(sql, prams);
            while (dataReader.Read())
            {
                Article art = new Article();
                art.Id = Convert.ToInt32(dataReader["id"].ToString());
                art.Title = dataReader["title"].ToString();
                articles.Add(art);
            }
            dataReader.Close();
            return articles;
        }

        /// <summary>
        /// 读取颜色数据
        /// </summary>
        /// <param name="sqlstr">查询语句</param>
        public DataSet getrgb(string sqlstr)
        {
            // The caller supplies the whole SELECT. Fill opens and closes the connection itself
            // when it starts closed, and the rows land in a DataSet table named "rgb".
            SQLiteConnection cnn = new SQLiteConnection("Data Source=" + AppDomain.CurrentDomain.BaseDirectory + "Data\\rgb;Password=DB_PASSWORD_PLACEHOLDER");
           
            SQLiteCommand cmd = new SQLiteCommand(sqlstr, cnn);
            SQLiteDataAdapter adapter = new SQLiteDataAdapter();
            adapter.SelectCommand = cmd;//设定适配的sql语句
            DataSet ds = new DataSet();
            adapter.Fill(ds, "rgb");//将查询数据存储到内存
            cnn.Close();
            return ds;
        }

        /// <summary>
        /// Returns true when at least one article has this category and title, with both compared
        /// without regard to case.
        /// </summary>
        public bool IsArticleExist(string category, string title)
        {
            bool isExist = false;
            string sql = "SELECT title FROM rainbow WHERE category = @category and title = @title";
            SQLiteParameter[] prams =
                  {
                      rainbowhelper.AddParameter("@category", category),
                      rainbowhelper.AddParameter("@title", title)
                  };
            SQLiteDataReader dataReader = rainbowhelper.ExecuteReader(sql, prams);
            if (dataReader.Read())
            {
                isExist = true;
            }
            dataReader.Close();
            return isExist;
        }

        /// <summary>
        /// 获取最近一次添加的彩虹色文章
        /// </summary>
        /// <returns></returns>
        public Article GetLastArticle()
        {
            // The highest id is the latest insert, because AUTOINCREMENT never reuses ids. LIMIT
            // 0, 1 means offset 0 and one row. On an empty table, Category and Title stay unset,
            // and Id is not filled in either case.
            string sql = "SELECT id, category, title FROM rainbow ORDER BY id DESC LIMIT 0, 1";
            SQLiteDataReader dataReader = rainbowhelper.ExecuteReader(sql, null);
            Article article = new Article();
            if (dataReader.Read())
            {
                article.Category = dataReader["category"].ToString();
                article.Title = dataReader["title"].ToString();
            }
            dataReader.Close();
            return article;
        }
    }
}
