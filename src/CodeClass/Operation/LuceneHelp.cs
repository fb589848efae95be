using System.IO;
using System.Text;
using HtmlAgilityPack;
using Lucene.Net.Analysis.Standard;
using Lucene.Net.Documents;
using Lucene.Net.Index;
using Lucene.Net.Store;
using Lucene.Net.Util;
using WindowsFormsApplication1.Operation;

namespace WindowsFormsApplication1.CodeClass.Operation {
    /// <summary>
    /// The full-text index of the saved posts, kept in the Index folder under FileHelp.PathBlogs.
    /// </summary>
    public static class LuceneHelp {
        private const string IndexFolder = "Index";

        #region 创建索引
        /// <summary>
        /// Adds a saved post file to the index: its path, title (the file's name), source url,
        /// author and text. A path indexed again replaces its document.
        /// </summary>
        public static void CreateIndexFilePath(string fileUrl) {
            HtmlDocument doc = new HtmlDocument();
            doc.Load(fileUrl, Encoding.UTF8);
            Document document = new Document();
            document.Add(new StringField("path", fileUrl, Field.Store.YES));
            document.Add(new TextField("title", Path.GetFileNameWithoutExtension(fileUrl.Replace('\\', '/')), Field.Store.YES));
            document.Add(new StringField("url", GetText(doc, "mytext_url"), Field.Store.YES));
            document.Add(new StringField("author", GetText(doc, "mytext_BlogTitleName"), Field.Store.YES));
            document.Add(new TextField("content", GetText(doc, "my_html_postBody"), Field.Store.NO));
            LuceneVersion version = LuceneVersion.LUCENE_48;
            using (FSDirectory directory = FSDirectory.Open(new DirectoryInfo(FileHelp.PathBlogs + IndexFolder)))
            using (IndexWriter writer = new IndexWriter(directory, new IndexWriterConfig(version, new StandardAnalyzer(version)))) {
                writer.UpdateDocument(new Term("path", fileUrl), document);
            }
        }

        /// <summary>
        /// The text of the div with that id.
        /// </summary>
        private static string GetText(HtmlDocument doc, string id) {
            return HtmlEntity.DeEntitize(doc.DocumentNode.SelectSingleNode("//div[@id='" + id + "']").InnerText);
        }
        #endregion
    }
}
