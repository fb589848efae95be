/*
 * Backs up posts from a blog site into local HTML files. On load it lists recommended blogs.
 * Choosing one fills the URL box, and that loads three checkable trees: post categories, monthly
 * archives and tags, each holding link URLs in node names. The backup button starts a worker
 * thread. The thread collects {url, title, group} rows from every checked node through the three
 * get*_all_url methods, then passes each list to SaveFile. SaveFile downloads each post, strips it
 * to the body, rewrites links and images, writes it under FileHelp.PathBlogs and indexes it.
 * Progress goes to label1 throughout.
 */
using HtmlAgilityPack;
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using WindowsFormsApplication1.Blogging;
using System.Threading;
using WindowsFormsApplication1.CodeClass.Operation;
using System.IO;
using WindowsFormsApplication1.StaticClassFiles;
using WindowsFormsApplication1.Operation;
using HtmlDocument = HtmlAgilityPack.HtmlDocument;

namespace WindowsFormsApplication1._01ForwardBlogs
{
    public partial class Forward : Form
    {
        public Forward()
        {
            // Cross-thread checks are turned off because threan_start runs on a worker thread and
            // reads label1 and the tree nodes directly; its writes to label1 and button1 are made
            // on the window's thread. With the check on, those reads throw
            // InvalidOperationException under the debugger.
            Control.CheckForIllegalCrossThreadCalls = false;
            InitializeComponent();
        }
        private void Forward_Load(object sender, EventArgs e)
        {
            MyLoad();
        }



        #region  基础方法


        #region MyLoad
        /// <summary>
        /// Any failure, including a page with no "//ul//a" match (SelectNodes then gives null and
        /// Count throws), ends in the message box rather than a partly filled list.
        /// </summary>
        private void MyLoad()
        {
            label1.Text = "";
            try
            {


                HtmlDocument document = new HtmlDocument();
                document.LoadHtml(BlogCommon.PostReqest(BlogUrlString.推荐博客url, ""));
                HtmlNodeCollection nodeCollection = document.DocumentNode.SelectNodes("//ul//a");
                List<object> list = new List<object>();
                for (int i = 0; i < nodeCollection.Count; i++)
                {
                    // The href is taken as site-relative and prefixed with the host, so
                    // list_tuijian_SelectedIndexChanged and txt_urlS_TextChanged receive absolute
                    // URLs.
                    string url = "http://www.cnblogs.com" + nodeCollection[i].Attributes["href"].Value;
                    string text = "NO." + (i + 1) + " " + nodeCollection[i].InnerText;
                    // Items are anonymous objects, so other handlers read url back through
                    // dynamic; name becomes, for example, "NO.1 " plus the link text.
                    list.Add(new
                    {
                        url,
                        name = text
                    });

                }
                list_tuijian.DataSource = list;
                list_tuijian.ValueMember = "url";
                list_tuijian.DisplayMember = "name";
            }
            catch (Exception ex)
            {
                MessageBox.Show("加载推荐博客错误" + ex.Message);
            }
        } 
        #endregion

        /// <summary>
        /// Selecting two or more blogs writes their URLs one per line and disables the trees, since
        /// per-category picking only applies to a single blog. One selection re-enables the trees
        /// and shows that URL alone. An empty selection changes nothing.
        /// </summary>
        private void list_tuijian_SelectedIndexChanged(object sender, EventArgs e)
        {
            ListBox.SelectedObjectCollection listBoxs = list_tuijian.SelectedItems;
            if (listBoxs != null && listBoxs.Count > 1)
            {

                //这样场景下：(读取顺序列表,顺序加载树头信息小于4秒)
                txt_urlS.Text = string.Empty;
                for (int j = 0; j < listBoxs.Count; j++)
                {
                    // Each append is a text change, so txt_urlS_TextChanged runs once per appended
                    // URL.
                    txt_urlS.Text = txt_urlS.Text + ((dynamic)listBoxs[j]).url + "\r\n";
                }
                tree_tag.Enabled = false;
                tree_suibiTime.Enabled = false;
                tree_suibiType.Enabled = false;
            }
            else if (listBoxs != null && listBoxs.Count == 1)
            {
                tree_tag.Enabled = true;
                tree_suibiTime.Enabled = true;
                tree_suibiType.Enabled = true;
                txt_urlS.Text = ((dynamic)list_tuijian.SelectedItem).url;
            }


        }

      

        /// <summary>
        /// 加载树头信息
        /// </summary>
        /// <param name="strname"></param>
        public void LoadTreeData(string strname)
        {
            // One document is reused. Both category and archive trees must be filled from the
            // first page before LoadHtml replaces it with the tag page.
            HtmlDocument document = new HtmlDocument();
            document.LoadHtml(BlogCommon.GetRequest(StaticClassFiles.BlogUrlString.个人博客分类url(strname)));
            LoadTree(document, "//div[@class='catListPostCategory']//a", tree_suibiType, "随笔分类");
            tree_suibiType.CheckBoxes = true;
            LoadTree(document, "//div[@class='catListPostArchive']//a", tree_suibiTime, "随笔档案");
            tree_suibiTime.CheckBoxes = true;
            document.LoadHtml(BlogCommon.GetRequest(StaticClassFiles.BlogUrlString.标签url(strname)));
            LoadTree(document, "//div[@id='taglist']//a", tree_tag, "标签");
            tree_tag.CheckBoxes = true;
        }

        #region tree_afterCheck 子属点击
        /// <summary>
        /// Cascades a parent's checked state to its direct children, then runs the optional
        /// callback. Only mouse and keyboard changes are handled. Setting treeNode.Checked below
        /// raises AfterCheck again with a non-user action, and the guard stops that from recursing.
        /// </summary>
        public void tree_afterCheck(object sender, TreeViewEventArgs e, MyDelegate de)
        { //用户操作引起的节点选中状态变动才执行以下操作
            if (e.Action == TreeViewAction.ByMouse || e.Action == TreeViewAction.ByKeyboard)
            {

                if (e.Node.Nodes != null && e.Node.Checked)
                {
                    foreach (TreeNode treeNode in e.Node.Nodes)
                    {
                        treeNode.Checked = true;
                    }
                }
                else if (e.Node.Nodes != null && !e.Node.Checked)
                {
                    foreach (TreeNode treeNode in e.Node.Nodes)
                    {
                        treeNode.Checked = false;
                    }
                }
                // All three tree handlers in this form pass null, so nothing is invoked here at
                // present.
                if (de != null) de.Invoke();
            }
        }

        #endregion

        #region LoadTree 加载树控件
        /// <summary>
        /// Builds a two-level tree: one root titled TreeName and one child per matched link. Each
        /// child's Text is the link text and its Name is the href, which threan_start later uses as
        /// the URL to fetch.
        /// </summary>
        public void LoadTree(HtmlDocument docment, string where, TreeView trre, string TreeName)
        {
            try
            {
                // Clearing comes first, so a page with no matches leaves the tree empty instead of
                // showing the previous blog's nodes.
                trre.Nodes.Clear();
                HtmlNodeCollection nodeCollection = docment.DocumentNode.SelectNodes(where);
                if (nodeCollection != null && nodeCollection.Count > 0)
                {
                    TreeNode tr = new TreeNode()
                    {
                        Name = "",
                        Text = TreeName
                    };
                    for (int i = 0; i < nodeCollection.Count; i++)
                    {
                        TreeNode tr2 = new TreeNode();
                        string name = nodeCollection[i].Attributes["href"].Value;
                        string text = nodeCollection[i].InnerText;
                        tr2.Text = text;
                        tr2.Name = name;
                        tr.Nodes.Add(tr2);
                    }
                    trre.Nodes.Add(tr);
                    trre.ExpandAll();
                }
            }
            catch (Exception e)
            {
                MessageBox.Show("加载" + TreeName + "错误" + e.Message);
            }
        }
        #endregion
        #endregion





        #region 标签页面
        /// <summary>
        /// Appends one {href, link text, section title} row per post under a tag page into
        /// list_urlS and returns that same list.
        /// </summary>
        public List<string[]> getTag_all_url(string url, ref List<string[]> list_urlS)
        {
            HtmlDocument document = new HtmlDocument();
            document.LoadHtml(BlogCommon.GetRequest(url));
            ///如果无分页信息,要么是没有数据,要么是所有数据都在点击的页面~
            int PagerMax = -1;
            // The last Pager div is parsed for the page count. When none exists, PagerMax stays -1
            // and the single-page branch is used.
            HtmlNodeCollection Pager = document.DocumentNode.SelectNodes("//div[@class='Pager']");
            if (Pager != null && Pager.Count > 0)
            {
                string mess = Pager[Pager.Count - 1].InnerText.Trim();
                // This keeps the characters from position 1 up to the first '页'; for "共3页" that is
                // "3". Without a '页', or if TryParse fails, PagerMax becomes 0 and the unpaged branch
                // below runs.
                mess = mess.IndexOf('页') > 0 ? mess.Substring(1, mess.IndexOf('页') - 1) : "";
                int.TryParse(mess, out PagerMax);
            }
            ///有分页
            if (PagerMax >= 1)
            {
                for (int i = 1; i <= PagerMax; i++)
                {
                    // Page URLs are built by appending to url, so url is expected to end in "/".
                    // For example, page 2 of ".../tag/C%23/" becomes
                    // ".../tag/C%23/default.html?page=2".
                    string PagerURL = url + "default.html?page=" + (i);
                    document.LoadHtml(BlogCommon.GetRequest(PagerURL));
                    HtmlNodeCollection nodeCollection = document.DocumentNode.SelectNodes("//div[@id='myposts']//div[@class='PostList']//a");
                    HtmlNodeCollection titleNodes = document.DocumentNode.SelectNodes("//h3[@class='myposts_title']");
                    // A page without the title heading adds no rows, even if it has post links.
                    if (titleNodes == null) continue;
                    string title = titleNodes.Count >= 1 ? titleNodes[0].InnerText : "未分类";
                    label1.Text = "读取[" + title + "]" + i + "/" + PagerMax + "页url地址";

                    if (nodeCollection != null && nodeCollection.Count > 0)
                    {
                        for (int j = 0; j < nodeCollection.Count; j++)
                        {
                            label1.Text = "正在读取[" + title + "]" + i + "/" + PagerMax + "页" + (j + 1) + "/" + nodeCollection.Count + "url地址";
                            list_urlS.Add(new string[]{
                        nodeCollection[j].Attributes["href"].Value
                        ,nodeCollection[j].InnerText,title
                        });
                        }

                    }


                }
            }///无分页
            else
            {
                // Unpaged pages are read from the first response, trying a second heading layout
                // for the title and falling back to "未分类".
                HtmlNodeCollection nodeCollection = document.DocumentNode.SelectNodes("//div[@id='myposts']//div[@class='PostList']//a");
                string title = string.Empty;
                HtmlNodeCollection titleNodes = document.DocumentNode.SelectNodes("//h3[@class='myposts_title']");
                if (titleNodes == null)
                    titleNodes = document.DocumentNode.SelectNodes("//h1[@class='PostListTitle']");
                if (titleNodes != null)
                    title = titleNodes.Count >= 1 ? titleNodes[0].InnerText : "未分类";
                else
                    title = "未分类";
                if (nodeCollection != null && nodeCollection.Count > 0)
                {
                    for (int j = 0; j < nodeCollection.Count; j++)
                    {
                        label1.Text = "正在读取[" + title + "]" + (j + 1) + "/" + nodeCollection.Count + "url地址";
                        list_urlS.Add(new string[]{
                        nodeCollection[j].Attributes["href"].Value
                        ,nodeCollection[j].InnerText,title
                        });
                    }

                }
            }
            return list_urlS;
        } 
        #endregion



        #region 随笔类型
        /// <summary>
        /// Reads one category page. Two page layouts are tried for both the post links and the
        /// heading, and each post adds a {href, text, heading} row to list_urlS.
        /// </summary>
        public List<string[]> getShuibiType_all_url(string url, ref List<string[]> list_urlS)
        {
            label1.Text = "正在读取" + url;
            HtmlDocument document = new HtmlDocument();
            document.LoadHtml(BlogCommon.GetRequest(url));
            HtmlNodeCollection nodeCollection = document.DocumentNode.SelectNodes("//div[@class='entrylist']//div[@class='entrylistPosttitle']//a");
            if (nodeCollection == null) nodeCollection = document.DocumentNode.SelectNodes("//div[@id='content']//div[@class='post post-list-item']/h2/a");
            HtmlNodeCollection titleNodes = document.DocumentNode.SelectNodes("//h1[@class='entrylistTitle']");
            if (titleNodes == null) titleNodes = document.DocumentNode.SelectNodes("//div[@id='content']/h2");
            // Only the first heading node is used as the group name, which SaveFile turns into a
            // folder.
            string title = titleNodes != null ? titleNodes[0].InnerText : "未分类";
            if (nodeCollection != null && nodeCollection.Count > 0)
            {
                for (int i = 0; i < nodeCollection.Count; i++)
                {

                    label1.Text = "正在读取[" + title + "]" + (i + 1) + "/" + nodeCollection.Count + "页url地址";
                    list_urlS.Add(new string[] {
                    nodeCollection[i].Attributes["href"].Value
                    ,nodeCollection[i].InnerText
                    ,title
                });
                }
            }
            return list_urlS;
        } 
        #endregion

        #region 随笔档案
        /// <summary>
        /// Archive pages use the same row format and layout fallbacks as categories. Only the first
        /// link selector here has no entrylist container.
        /// </summary>
        public List<string[]> getShuibiTime_all_url(string url, ref List<string[]> list_urlS)
        {

            label1.Text = "正在读取" + url;
            HtmlDocument document = new HtmlDocument();
            document.LoadHtml(BlogCommon.GetRequest(url));
            HtmlNodeCollection nodeCollection = document.DocumentNode.SelectNodes("//div[@class='entrylistPosttitle']//a");
            if (nodeCollection == null) nodeCollection = document.DocumentNode.SelectNodes("//div[@id='content']//div[@class='post post-list-item']/h2/a");
            HtmlNodeCollection titleNodes = document.DocumentNode.SelectNodes("//h1[@class='entrylistTitle']");
            if (titleNodes == null) titleNodes = document.DocumentNode.SelectNodes("//div[@id='content']/h2");
            string title = titleNodes != null ? titleNodes[0].InnerText : "未分类";
            if (nodeCollection != null && nodeCollection.Count > 0)
            {

                for (int i = 0; i < nodeCollection.Count; i++)
                {
                    label1.Text = "正在读取[" + title + "]" + (i + 1) + "/" + nodeCollection.Count + "页url地址";
                    list_urlS.Add(new string[] {
                nodeCollection[i].Attributes["href"].Value
                ,nodeCollection[i].InnerText
                ,title
                });
                }
            }
            return list_urlS;
        } 
        #endregion

        #region button1_Click
        /// <summary>
        /// The worker is a background thread, so closing the form does not wait for a running
        /// backup. The button stays disabled until threan_start re-enables it, which keeps two
        /// backups from running at once.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            thread = new Thread(threan_start);
            thread.IsBackground = true;
            thread.TrySetApartmentState(ApartmentState.STA);
            thread.Start();
            button1.Enabled = false;
        }
        #region 线程1
        /// <summary>
        /// Runs on the worker thread. Each list is recreated, so every run starts from empty. Only
        /// checked children of each tree's single root are followed, using the href stored in the
        /// node name. All three lists are filled before any saving starts.
        /// </summary>
        public void threan_start()
        {
            list_ShuibiType = new List<string[]>();
            if (tree_suibiType.Nodes != null && tree_suibiType.Nodes.Count > 0)
            {
                foreach (TreeNode treeNode in tree_suibiType.Nodes[0].Nodes)
                {
                    if(treeNode.Checked)
               getShuibiType_all_url(treeNode.Name, ref list_ShuibiType);
                }
               
            }
            list_ShuibiTime = new List<string[]>();
            if (tree_suibiTime.Nodes != null && tree_suibiTime.Nodes.Count > 0)
            {
                foreach (TreeNode treeNode in tree_suibiTime.Nodes[0].Nodes)
                {
                    if (treeNode.Checked)
                    getShuibiTime_all_url(treeNode.Name, ref list_ShuibiTime);
                }
                
            }
            list_tagS = new List<string[]>();
            if (tree_tag.Nodes != null &&tree_tag.Nodes.Count > 0)
            {
                foreach (TreeNode treeNode in tree_tag.Nodes[0].Nodes)
                {
                    if (treeNode.Checked)
                    getTag_all_url(treeNode.Name, ref list_tagS);
                }
                
                
            }
            // One HtmlDocument is shared across all saves. Each post's LoadHtml replaces the
            // previous content.
            HtmlDocument document = new HtmlDocument();
            SaveFile(list_ShuibiType, "随笔类型", document);
            SaveFile(list_ShuibiTime, "随笔档案", document);
            SaveFile(list_tagS, "标签", document);
            label1.Text = "备份已完成~";
            // The button is re-enabled through Invoke so that write happens on the window's
            // thread.
            button1.Invoke((MethodInvoker)delegate { button1.Enabled = true; });
            ExpansionClass.ThreadClose(thread);
        } 
        #endregion

        #region SaveFile
        /// <summary>
        /// Writes one HTML file per row. Rows must have exactly three parts; anything else only
        /// logs to err.txt. Any exception for a row is logged with its stack trace, and the loop
        /// moves on to the next row.
        /// </summary>
        public void SaveFile(List<string[]> list_str, string type, HtmlDocument docment)
        {
            if (list_str != null && list_str.Count > 0)
            {
                for (int k = 0; k < list_str.Count; k++)
                {

                    string url = list_str[k][0];
                    //取地址路径中的第一级目录,以便确定博主的名称~
                    string name = url.Split('/').Length < 4?"未分类":url.Split('/')[3];
                    if (list_str[k].Length == 3)
                    {

                        try
                        {
                            label1.Text = "正在请求[" + name + "/" + type + "]页面" + (k + 1) + "/" + list_str.Count + "。";
                           
                            #region 遇到标题中含有特殊字符会出现异常 ":<>?*/ |" ...这类字符
                            // Backslashes are removed first, then each token in this list. Both
                            // the title and the relative folder are cleaned so they can serve as
                            // file and folder names.
                            string[] regStr = { "&mdash;", ":", "<", ">", "?", "*", "/", "|", "\"" };
                            string mytitle = list_str[k][1].Replace(@"\", string.Empty);
                            for (int i = 0; i < regStr.Length; i++)
                            {
                                if (regStr[i].Length == 0) continue;
                                mytitle = mytitle.Replace(regStr[i], string.Empty);
                            }
                            
                            // The path is File\{name}\{type}\{group}\. For example, name "abc",
                            // type "标签" and group "C#" give "File\abc\标签\C#\".
                            string folder = ForwardPath + name.Replace(@"\", string.Empty) + @"\" + type + @"\" + list_str[k][2].Replace(@"\", string.Empty) + @"\";
                            for (int i = 0; i < regStr.Length; i++)
                            {
                                if (regStr[i].Length == 0) continue;
                                folder = folder.Replace(regStr[i], string.Empty);
                            }
                            
                            // The base path is prepended only after stripping, so characters such
                            // as ':' in it are kept.
                            folder = FileHelp.PathBlogs + folder;
                            string fileUrl = folder + mytitle + ".html";

                            //区分增量备份/全量备份
                            if (radioButton2.Checked && File.Exists(fileUrl))
                            {
                                label1.Text = "页面数据存在[" + name + "/" + type + "]页面" + (k + 1) + "/" + list_str.Count + "。";
                                continue;
                            }
                            #endregion
                            string str = BlogCommon.GetRequest(url);
                            docment.LoadHtml(str);


                            // Two post-body layouts are tried. The document is then replaced by
                            // only the first body's inner HTML, wrapped in a my_html_postBody div.
                            HtmlNodeCollection node = docment.DocumentNode.SelectNodes("//div[@class='postBody']");
                            if (node == null) node = docment.DocumentNode.SelectNodes("//div[@id='cnblogs_post_body']");
                            str = node[0].InnerHtml;
                            docment.DocumentNode.InnerHtml = "<div id='my_html_postBody'>" + str + "</div>";

                            //处理超链接
                            HtmlNodeCollection nodeCollection = docment.DocumentNode.SelectNodes("//a");
                            if (nodeCollection != null)
                            {
                                for (int i = 0; i < nodeCollection.Count; i++)
                                {
                                    // Every link except in-page "#" anchors is neutralised, so the
                                    // saved copy does not navigate away.
                                    if (nodeCollection[i].Attributes["href"] != null && !nodeCollection[i].Attributes["href"].Value.StartsWith("#"))
                                        nodeCollection[i].Attributes["href"].Value = "javascript:void()";
                                }
                            }


                            #region 保存页面
                            label1.Text = "准备保存[" + name + "/" + type + "]内容" + (k + 1) + "/" + list_str.Count + "~";
                            // Images must be handled before Save, because saveImg rewrites each
                            // img src in this same document to the local imgs folder.
                            FileHelp.CreatePath(folder + "imgs\\");
                            //处理图片
                            saveImg(docment, folder + "imgs\\", label1.Text + "...");
                            
                            
                            // The source URL and blog name are stored as two leading divs in the
                            // saved HTML.
                            docment.DocumentNode.InnerHtml = "<div id='mytext_url'>" + url + "</div><div id='mytext_BlogTitleName'>" + name + "</div>" + docment.DocumentNode.InnerHtml;
                            docment.Save(fileUrl, Encoding.UTF8);


                            // The creation time is set from FileHelp.Ticks, not from the current
                            // time, and the file is then passed to LuceneHelp for indexing.
                            File.SetCreationTime(fileUrl, new DateTime(FileHelp.Ticks));
                            LuceneHelp.CreateIndexFilePath(fileUrl);
                            
                            label1.Text = "保存成功" + (k + 1) + "/" + list_str.Count + "。";
                            #endregion
                        }
                        catch (Exception ex)
                        {
                            // Errors go to err.txt inside the same name/type folder the post would
                            // have used.
                            string err = url + "\r\n" + ex.Message + "\r\n" + ex.StackTrace + "\r\n\r\n";
                            string errPath = FileHelp.PathBlogs + ForwardPath + name + @"\" + type + @"\";
                            FileHelp.SaveFile(errPath, "err.txt", err, false);
                        }
                    }
                    else
                    {
                        FileHelp.SaveFile(FileHelp.PathBlogs + ForwardPath + name + @"\" + type + @"\", "err.txt", "异常373位置", false);
                    }
                }
            }
        }
        #endregion
        #region saveImg 保存图片
        /// <summary>
        /// Downloads every img in the document into path and points each src at its local copy. One
        /// random prefix from 1000 to 9998 is chosen per call, so all images of one post share it;
        /// for example, "img/p.png" with prefix 4821 becomes path + "4821p.png".
        /// </summary>
        public void saveImg(HtmlDocument docment, string path, string mess ="")
        {

            HtmlNodeCollection nodeCollection = docment.DocumentNode.SelectNodes("//img");
            if (nodeCollection != null)
            {
                //图片前缀 保持1新增图片合1旧图片 不冲突~~
                Random rdm = new Random();
                int prefix = rdm.Next(1000, 9999);
                string lastPath = string.Empty;
                for (int i = 0; i < nodeCollection.Count; i++)
                {
                    string fileName = "";
                    bool isError = false;
                    string str = nodeCollection[i].Attributes["src"]?.Value;
                    // Only sources with a '/' after the first character are handled. Ones without
                    // a '/', or starting with '/', keep their original src.
                    if (str != null && str.IndexOf('/') > 0)
                    {
                        fileName = ToFileName(str.Substring(str.LastIndexOf('/') + 1));
                        // The src is rewritten before the download, so the page points to the
                        // local name whether or not the fetch succeeds.
                        nodeCollection[i].Attributes["src"].Value = path + prefix + fileName;
                        // lastPath remembers only the previous image, so only an immediate repeat
                        // is skipped; repeats further apart are fetched again.
                        if (lastPath == path + prefix + fileName)
                        {
                            continue;
                        }
                        lastPath = path + prefix + fileName;
                        byte[] bytes = BlogCommon.GetRequestByte(str, ref isError);
                        if (bytes == null)
                        {
                            label1.Text = str + " 读取图片失败~ 正在读取保存图片..." + (i + 2) + "/" + nodeCollection.Count + "~";
                        }
                        else
                        {
                            label1.Text = mess + " 保存图片成功~" + (i + 1) + "/" + nodeCollection.Count;
                        }
                        // SaveImg is called even when bytes is null. What it does with null is
                        // decided inside FileHelp.
                        FileHelp.SaveImg(path, prefix + fileName, bytes);

                    }
                }
            }
        }

        /// <summary>
        /// Removes every character that Path.GetInvalidFileNameChars reports, so the last URL
        /// segment can be used as a file name.
        /// </summary>
        private static string ToFileName(string name)
        {
            foreach (char c in Path.GetInvalidFileNameChars())
                name = name.Replace(c.ToString(), string.Empty);
            return name;
        }
        #endregion
        #endregion


        #region tree事件
        /// <summary>
        /// All three trees share tree_afterCheck for cascading, with no follow-up callback.
        /// </summary>
        private void tree_suibiType_AfterCheck(object sender, TreeViewEventArgs e)
        {
            tree_afterCheck(sender, e, null);
        }

        private void tree_suibiTime_AfterCheck(object sender, TreeViewEventArgs e)
        {
            tree_afterCheck(sender, e, null);
        }

        private void tree_tag_AfterCheck(object sender, TreeViewEventArgs e)
        {
            tree_afterCheck(sender, e, null);
        }
        #endregion


        #region 文本框
        /// <summary>
        /// Any text with more than three '/'-separated parts triggers network loads of all three
        /// trees for the fourth segment, using the same segment rule as SaveFile. With several URLs
        /// on separate lines, that segment comes from the first URL.
        /// </summary>
        private void txt_urlS_TextChanged(object sender, EventArgs e)
        {
            string str = txt_urlS.Text;
            if (str.Split('/').Length > 3)
            {
                LoadTreeData(txt_urlS.Text.Split('/')[3]);
            }
            
        }

        #endregion






    }


}
