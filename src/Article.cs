/*
 * Plain record with no validation; both timestamps are strings, so callers handle any date parsing
 * or formatting.
 */
namespace GsEditor
{
    /// <summary>
    /// 文章：库中的一条记录，内容以RTF字节保存
    /// </summary>
    public class Article
    {
        public int Id { get; set; }
        public string Title { get; set; }
        public string Category { get; set; }
        public byte[] Content { get; set; }
        public string CreationTime { get; set; }
        public string ModificationTime { get; set; }
    }
}
