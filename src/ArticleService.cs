/*
 * Reads and writes rows of the SQLite article table, where each row holds a category, a title,
 * RichTextBox contents saved as RTF bytes, and creation and modification times stored as text.
 * Most methods build a parameterized SQL string and pass it to SqliteHelper. They then either
 * return the helper's result or copy reader columns into Article objects or string lists, closing
 * the reader afterwards. The category and title pair is the key for renaming and category moves,
 * while single-article reads, updates and deletes go by id, which UpdateArticle takes from the
 * RichTextBox Tag. The search overloads share the same LIKE escaping and the same creation-time
 * range filter.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Windows.Forms;

namespace GsEditor
{
  /// <summary>
  /// Holds no fields, so each call stands alone against the database.
  /// </summary>
  public class ArticleService
  {
    /// <summary>
    /// Returns true when at least one row has exactly this category and title; the reader is closed
    /// whether or not a row was found.
    /// </summary>
    public bool IsArticleExist(string category, string title)
    {
      bool exist = false;
      string sqlString = "SELECT title FROM article WHERE category = @category and title = @title";
      SQLiteParameter[] sqliteParameters = {
        SqliteHelper.AddParameter("@category", category),
        SqliteHelper.AddParameter("@title", title)
      };
      SQLiteDataReader dataReader = SqliteHelper.ExecuteReader(sqlString, sqliteParameters);
      if (dataReader.Read()) {
        exist = true;
      }
      dataReader.Close();
      return exist;
    }


    public int AddArticle(string category, string title, RichTextBox richTextBox)
    {
      // The editor contents are serialized to RTF in memory so they can be stored as a blob, and
      // GetArticle hands back these same bytes.
      MemoryStream ms = new MemoryStream();
      richTextBox.SaveFile(ms, RichTextBoxStreamType.RichText);
      byte[] content = ms.ToArray();
      ms.Close();
      string sqlString = "INSERT INTO article(category, title, content, creationTime, modificationTime) ";
      sqlString += "VALUES(@category, @title, @content, @creationTime, @modificationTime)";
      // Both timestamps use the sortable yyyy-MM-dd HH:mm:ss form, which the range queries compare
      // as text against DATETIME() output.
      SQLiteParameter[] sqliteParameters = {
        SqliteHelper.AddParameter("@category", category),
        SqliteHelper.AddParameter("@title", title),
        SqliteHelper.AddParameter("@content", content),
        SqliteHelper.AddParameter("@creationTime", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")),
        SqliteHelper.AddParameter("@modificationTime", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"))
      };
      // Returns whatever SqliteHelper.ExecuteNonQuery reports for the insert; the new row's id is
      // not returned.
      return SqliteHelper.ExecuteNonQuery(sqlString, sqliteParameters);
    }


    /// <summary>
    /// Fills only Content, CreationTime and ModificationTime; when no row has this id, the Article
    /// comes back with those members unset.
    /// </summary>
    public Article GetArticle(int id)
    {
      string sqlString = "SELECT content, creationTime, modificationTime FROM article WHERE id = @id";
      SQLiteParameter[] sqliteParameters = {
        SqliteHelper.AddParameter("@id", id)
      };
      SQLiteDataReader dataReader = SqliteHelper.ExecuteReader(sqlString, sqliteParameters);
      Article article = new Article();
      if (dataReader.Read()) {
        // The cast expects the content column to hold a blob, as AddArticle and UpdateArticle
        // write it.
        article.Content = (byte[])dataReader["content"];
        article.CreationTime = dataReader["creationTime"].ToString();
        article.ModificationTime = dataReader["modificationTime"].ToString();
      }
      dataReader.Close();
      return article;
    }


    public int UpdateArticle(RichTextBox richTextBox)
    {
      // The article id travels in the RichTextBox Tag; Convert.ToInt32 turns a null Tag into 0 and
      // throws for text that is not a number.
      int id = Convert.ToInt32(richTextBox.Tag);
      MemoryStream ms = new MemoryStream();
      richTextBox.SaveFile(ms, RichTextBoxStreamType.RichText);
      byte[] content = ms.ToArray();
      ms.Close();
      // Only the content and modification time change; the creation time, category and title keep
      // their values.
      string sqlString = "UPDATE article SET content = @content, modificationTime = @modificationTime WHERE id = @id";
      SQLiteParameter[] sqliteParameters = {
        SqliteHelper.AddParameter("@content", content),
        SqliteHelper.AddParameter("@modificationTime", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")),
        SqliteHelper.AddParameter("@id", id)
      };
      return SqliteHelper.ExecuteNonQuery(sqlString, sqliteParameters);
    }


    public Article GetLastArticle()
    {
      // Sorting by id descending with LIMIT 0, 1 (offset 0, one row) yields only the row with the
      // largest id; only its category and title are copied, and an empty table gives a blank
      // Article.
      string sqlString = "SELECT id, category, title FROM article ORDER BY id DESC LIMIT 0, 1";
      SQLiteDataReader dataReader = SqliteHelper.ExecuteReader(sqlString, null);
      Article article = new Article();
      if (dataReader.Read()) {
        article.Category = dataReader["category"].ToString();
        article.Title = dataReader["title"].ToString();
      }
      dataReader.Close();
      return article;
    }


    public int UpdateTitle(string category, string title, string newTitle)
    {
      // Renames every row matching the category and title pair, so if that pair appears more than
      // once, all copies are renamed.
      string sqlString = "UPDATE article SET title = @newTitle WHERE category = @category AND title = @title";
      SQLiteParameter[] sqliteParameters = {
        SqliteHelper.AddParameter("@category", category),
        SqliteHelper.AddParameter("@title", title),
        SqliteHelper.AddParameter("@newTitle", newTitle)
      };
      return SqliteHelper.ExecuteNonQuery(sqlString, sqliteParameters);
    }


    public int UpdateCategory(string category, string newCategory)
    {
      // Categories exist only as values on article rows, so renaming to a category that already
      // exists merges the two.
      string sqlString = "UPDATE article SET category = @newCategory WHERE category = @category";
      SQLiteParameter[] sqliteParameters = {
        SqliteHelper.AddParameter("@category", category),
        SqliteHelper.AddParameter("@newCategory", newCategory)
      };
      return SqliteHelper.ExecuteNonQuery(sqlString, sqliteParameters);
    }


    /// <summary>
    /// Moves the article with this title from one category to another, but opens its own connection
    /// to the gsedit file in the Data folder under the application base directory instead of using
    /// SqliteHelper, and returns nothing.
    /// </summary>
    public void updatasinglecategory(string oldcategory, string newcategory, string title)
    {
      string sqlString = "UPDATE article SET category = @newcategory WHERE category = @oldcategory AND title = @title";
      SQLiteConnection conn = new SQLiteConnection("Data Source=" + AppDomain.CurrentDomain.BaseDirectory + @"Data\gsedit;Password=YOUR_DB_PASSWORD");
      conn.Open();
      SQLiteCommand cmd = conn.CreateCommand();
      cmd.CommandType = CommandType.Text;
      cmd.CommandText = sqlString;
      cmd.Parameters.AddWithValue("@newcategory", newcategory);
      cmd.Parameters.AddWithValue("@oldcategory", oldcategory);
      cmd.Parameters.AddWithValue("@title", title);
      // The finally block disposes the command and closes the connection even when the update
      // throws.
      try {
        cmd.ExecuteNonQuery();
      }
      finally {
        cmd.Dispose();
        conn.Close();
      }
    }


    public int DeleteArticle(int id)
    {
      // Removes at most the one row with this id and returns the helper's result.
      string sqlString = "DELETE FROM article WHERE id = @id";
      SQLiteParameter[] sqliteParameters = {
        SqliteHelper.AddParameter("@id", id)
      };
      return SqliteHelper.ExecuteNonQuery(sqlString, sqliteParameters);
    }


    public int DeleteCategory(string category)
    {
      // Deletes every article in the category, which also drops the category from GetCategories
      // results.
      string sqlString = "DELETE FROM article WHERE category = @category";
      SQLiteParameter[] sqliteParameters = {
        SqliteHelper.AddParameter("@category", category)
      };
      return SqliteHelper.ExecuteNonQuery(sqlString, sqliteParameters);
    }


    public List<string> GetCategories()
    {
      List<string> categories = new List<string>();
      // DISTINCT lists each category once; with no ORDER BY, the order is whatever SQLite returns.
      string sqlString = "SELECT DISTINCT category FROM article";
      SQLiteDataReader dataReader = SqliteHelper.ExecuteReader(sqlString, null);
      while (dataReader.Read()) {
        categories.Add(dataReader["category"].ToString());
      }
      dataReader.Close();
      return categories;
    }


    public List<string> GetCategories(string keyword)
    {
      // Backslashes are doubled first so the escapes added for % and _ are not doubled in turn;
      // for example a%b becomes a\%b, and the pattern %a\%b% matches titles containing the literal
      // text a%b.
      keyword = keyword.Replace(@"\", @"\\");
      keyword = keyword.Replace("%", @"\%");
      keyword = keyword.Replace("_", @"\_");
      List<string> categories = new List<string>();
      // ESCAPE makes backslash the escape character, which matches the replacements above.
      string sqlString = @"SELECT DISTINCT category FROM article WHERE title LIKE @keyword ESCAPE '\'";
      SQLiteParameter[] sqliteParameters = {
        SqliteHelper.AddParameter("@keyword", '%' + keyword + '%')
      };
      SQLiteDataReader dataReader = SqliteHelper.ExecuteReader(sqlString, sqliteParameters);
      while (dataReader.Read()) {
        categories.Add(dataReader["category"].ToString());
      }
      dataReader.Close();
      return categories;
    }


    public List<string> GetCategories(string startTime, string endTime)
    {
      List<string> categories = new List<string>();
      // DATETIME() normalizes both bounds to yyyy-MM-dd HH:mm:ss, the format AddArticle writes, so
      // BETWEEN compares the text in order and includes both ends. A date-only end bound becomes
      // midnight, which leaves out later times that day, and a bound SQLite cannot parse becomes
      // NULL, so no rows match.
      string sqlString = "SELECT DISTINCT category FROM article WHERE creationTime BETWEEN DATETIME(@startTime) AND DATETIME(@endTime)";
      SQLiteParameter[] sqliteParameters = {
        SqliteHelper.AddParameter("@startTime", startTime),
        SqliteHelper.AddParameter("@endTime", endTime)
      };
      SQLiteDataReader dataReader = SqliteHelper.ExecuteReader(sqlString, sqliteParameters);
      while (dataReader.Read()) {
        categories.Add(dataReader["category"].ToString());
      }
      dataReader.Close();
      return categories;
    }


    public List<string> GetCategories(string startTime, string endTime, string keyword)
    {
      // Applies the same keyword escaping as the single-keyword overload, here combined with the
      // creation-time range.
      keyword = keyword.Replace(@"\", @"\\");
      keyword = keyword.Replace("%", @"\%");
      keyword = keyword.Replace("_", @"\_");
      List<string> categories = new List<string>();
      string sqlString = @"SELECT DISTINCT category FROM article WHERE creationTime BETWEEN DATETIME(@startTime) AND DATETIME(@endTime) AND title LIKE @keyword ESCAPE '\'";
      SQLiteParameter[] sqliteParameters = {
        SqliteHelper.AddParameter("@startTime", startTime),
        SqliteHelper.AddParameter("@endTime", endTime),
        SqliteHelper.AddParameter("@keyword", '%' + keyword + '%')
      };
      SQLiteDataReader dataReader = SqliteHelper.ExecuteReader(sqlString, sqliteParameters);
      while (dataReader.Read()) {
        categories.Add(dataReader["category"].ToString());
      }
      dataReader.Close();
      return categories;
    }


    public List<Article> GetArticles(string category)
    {
      List<Article> articles = new List<Article>();
      // Only Id and Title are read for each matching row; the content has to be fetched through
      // GetArticle.
      string sqlString = "SELECT id, title FROM article WHERE category = @category";
      SQLiteParameter[] sqliteParameters = {
        SqliteHelper.AddParameter("@category", category)
      };
      SQLiteDataReader dataReader = SqliteHelper.ExecuteReader(sqlString, sqliteParameters);
      while (dataReader.Read()) {
        Article article = new Article();
        // The id goes through its string form, so a value too large for an int throws.
        article.Id = Convert.ToInt32(dataReader["id"].ToString());
        article.Title = dataReader["title"].ToString();
        articles.Add(article);
      }
      dataReader.Close();
      return articles;
    }


    public List<Article> GetArticles(string category, string keyword)
    {
      // Escapes the keyword the same way as GetCategories so that %, _ and backslash in the title
      // search match literally.
      keyword = keyword.Replace(@"\", @"\\");
      keyword = keyword.Replace("%", @"\%");
      keyword = keyword.Replace("_", @"\_");
      List<Article> articles = new List<Article>();
      string sqlString = @"SELECT id, title FROM article WHERE category = @category AND title LIKE @keyword ESCAPE '\'";
      SQLiteParameter[] sqliteParameters = {
        SqliteHelper.AddParameter("@category", category),
        SqliteHelper.AddParameter("@keyword", '%' + keyword + '%')
      };
      SQLiteDataReader dataReader = SqliteHelper.ExecuteReader(sqlString, sqliteParameters);
      while (dataReader.Read()) {
        Article article = new Article();
        article.Id = Convert.ToInt32(dataReader["id"].ToString());
        article.Title = dataReader["title"].ToString();
        articles.Add(article);
      }
      dataReader.Close();
      return articles;
    }


    public List<Article> GetArticles(string category, string startTime, string endTime)
    {
      List<Article> articles = new List<Article>();
      // Limits one category's listing to articles created within the inclusive normalized range.
      string sqlString = "SELECT id, title FROM article WHERE category = @category AND creationTime BETWEEN DATETIME(@startTime) AND DATETIME(@endTime)";
      SQLiteParameter[] sqliteParameters = {
        SqliteHelper.AddParameter("@category", category),
        SqliteHelper.AddParameter("@startTime", startTime),
        SqliteHelper.AddParameter("@endTime", endTime)
      };
      SQLiteDataReader dataReader = SqliteHelper.ExecuteReader(sqlString, sqliteParameters);
      while (dataReader.Read()) {
        Article article = new Article();
        article.Id = Convert.ToInt32(dataReader["id"].ToString());
        article.Title = dataReader["title"].ToString();
        articles.Add(article);
      }
      dataReader.Close();
      return articles;
    }


    public List<Article> GetArticles(string category, string startTime, string endTime, string keyword)
    {
      // Applies all three filters together: category, creation-time range, and escaped title
      // keyword.
      keyword = keyword.Replace(@"\", @"\\");
      keyword = keyword.Replace("%", @"\%");
      keyword = keyword.Replace("_", @"\_");
      List<Article> articles = new List<Article>();
      string sqlString = @"SELECT id, title FROM article WHERE category = @category AND creationTime BETWEEN DATETIME(@startTime) AND DATETIME(@endTime) AND title LIKE @keyword ESCAPE '\'";
      SQLiteParameter[] sqliteParameters = {
        SqliteHelper.AddParameter("@category", category),
        SqliteHelper.AddParameter("@startTime", startTime),
        SqliteHelper.AddParameter("@endTime", endTime),
        SqliteHelper.AddParameter("@keyword", '%' + keyword + '%')
      };
      SQLiteDataReader dataReader = SqliteHelper.ExecuteReader(sqlString, sqliteParameters);
      while (dataReader.Read()) {
        Article article = new Article();
        article.Id = Convert.ToInt32(dataReader["id"].ToString());
        article.Title = dataReader["title"].ToString();
        articles.Add(article);
      }
      dataReader.Close();
      return articles;
    }
  }
}
