/*
 * Drives the Forward window through its controls, found by name, and checks the saved files and
 * the Lucene index. Each test instance points FileHelp.PathBlogs at its own temporary folder and
 * shows a new window, which Dispose closes. Backups run on another thread, so Backup pumps the
 * message loop until the window reports it is done. The assembly attribute stops tests from
 * running side by side, because they share static state.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Lucene.Net.Index;
using Lucene.Net.Store;
using Directory = System.IO.Directory;
using WindowsFormsApplication1._01ForwardBlogs;
using WindowsFormsApplication1.Operation;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WindowsFormsApplication1.Tests
{
    /// <summary>
    /// The backup window's jobs, against the blog sites' stand-in (stubs/start).
    /// </summary>
    public class ForwardTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own folder. The
        /// trailing separator is needed because FileHelp builds paths with +.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "forward-" + Guid.NewGuid().ToString("N")) + "/";
        private readonly Forward form = new Forward();

        public ForwardTests()
        {
            // This is set before the window is shown, so every job in the test writes into this
            // folder.
            FileHelp.PathBlogs = folder;
            form.Show();
        }

        public void Dispose()
        {
            form.Close();
        }

        private T Find<T>(string name) where T : Control
        {
            // Searches nested controls too; Single fails if the name is missing or repeated.
            return (T)form.Controls.Find(name, true).Single();
        }

        private static void Check(TreeView tree, TreeNode node, bool value)
        {
            // As a mouse click on the check box does: AfterCheck with TreeViewAction.ByMouse.
            node.Checked = value;
            // OnAfterCheck is protected, so it is called by reflection. Setting Checked alone
            // raises AfterCheck with TreeViewAction.Unknown.
            typeof(TreeView).GetMethod("OnAfterCheck", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(tree, new object[] { new TreeViewEventArgs(node, TreeViewAction.ByMouse) });
        }

        private void Backup(bool full)
        {
            // radioButton1 selects a full backup and radioButton2 an incremental one.
            Find<RadioButton>(full ? "radioButton1" : "radioButton2").Checked = true;
            Find<Button>("button1").PerformClick();
            DateTime end = DateTime.Now.AddSeconds(60);
            // The backup thread's label updates go through Invoke and wait for this thread, so
            // DoEvents must keep pumping messages. The loop waits for both the done text and the
            // re-enabled button, for up to 60 seconds.
            while (!(Find<Label>("label1").Text == "备份已完成~" && Find<Button>("button1").Enabled) && DateTime.Now < end)
                Application.DoEvents();
            // This fails if the 60 seconds run out first.
            Assert.Equal("备份已完成~", Find<Label>("label1").Text);
        }

        private string Saved(string path)
        {
            // Maps a path relative to alice's saved files.
            return Path.Combine(folder, "File", "alice", path);
        }

        [Fact]
        public void StartListsTheBlogs()
        {
            ListBox list = Find<ListBox>("list_tuijian");
            Assert.Equal(new[] { "NO.1 爱丽丝的笔记", "NO.2 Bob 的博客" }, list.Items.Cast<object>().Select(i => list.GetItemText(i)));
        }

        /// <summary>
        /// Selecting one blog fills the address box and all three trees. Typing an address refills
        /// them. Selecting a second blog lists every address, each followed by \r\n, and disables
        /// the trees.
        /// </summary>
        [Fact]
        public void PickingOrTypingABlogFillsTheTreesAndPickingSeveralDisablesThem()
        {
            ListBox list = Find<ListBox>("list_tuijian");
            TextBox text = Find<TextBox>("txt_urlS");
            TreeView type = Find<TreeView>("tree_suibiType"), time = Find<TreeView>("tree_suibiTime"), tag = Find<TreeView>("tree_tag");
            list.ClearSelected();
            list.SetSelected(1, true);
            Assert.Equal("http://www.cnblogs.com/bob/", text.Text);
            Assert.Equal("随笔分类", type.Nodes[0].Text);
            Assert.Equal(new[] { "数据库" }, type.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text));
            Assert.Equal(new[] { "2023年12月", "2023年11月" }, time.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text));
            // A tag node's Name holds the tag's address.
            Assert.Equal("http://www.cnblogs.com/bob/tag/sql/", tag.Nodes[0].Nodes.Cast<TreeNode>().Single().Name);
            Assert.True(type.CheckBoxes && time.CheckBoxes && tag.CheckBoxes);

            text.Text = "http://www.cnblogs.com/alice/";
            Assert.Equal(new[] { "CSharp", "Web前端" }, type.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text));

            list.SetSelected(0, true);
            Assert.Equal("http://www.cnblogs.com/alice/\r\nhttp://www.cnblogs.com/bob/\r\n", text.Text);
            Assert.False(type.Enabled || time.Enabled || tag.Enabled);
        }

        [Fact]
        public void CheckingARootChecksItsChildrenAndUncheckingClearsThem()
        {
            TreeView tag = Find<TreeView>("tree_tag");
            TreeNode root = tag.Nodes[0];
            root.Checked = true;
            // Checking a root in code leaves its children alone; only a mouse check spreads to
            // them.
            Assert.DoesNotContain(root.Nodes.Cast<TreeNode>(), n => n.Checked);

            Check(tag, root, true);
            Assert.All(root.Nodes.Cast<TreeNode>(), n => Assert.True(n.Checked));
            Check(tag, root, false);
            Assert.All(root.Nodes.Cast<TreeNode>(), n => Assert.False(n.Checked));
        }

        [Fact]
        public void BackupSavesPostsImagesAndIndexThenIncrementalSkipsAndFullRewrites()
        {
            // The first half backs up alice with all three roots checked. The second half backs up
            // bob with only the type and tag roots checked.
            Find<TextBox>("txt_urlS").Text = "http://www.cnblogs.com/alice/";
            foreach (string name in new[] { "tree_suibiType", "tree_suibiTime", "tree_tag" })
                Check(Find<TreeView>(name), Find<TreeView>(name).Nodes[0], true);
            Backup(false);

            string post = Saved("随笔类型/CSharp/C# 第一个程序.html");
            string html = File.ReadAllText(post);
            Assert.Contains("<div id='mytext_url'>http://www.cnblogs.com/alice/p/1001.html</div>", html);
            // Links in the saved page are rewritten to do nothing.
            Assert.Contains("href=\"javascript:void()\"", html);
            // The image name only ends with hello.png, so it is matched by pattern.
            string image = Directory.GetFiles(Saved("随笔类型/CSharp/imgs"), "*hello.png").Single();
            Assert.Equal(0x89, File.ReadAllBytes(image)[0]);
            Assert.Equal(3, Directory.GetFiles(Saved("标签/dotnet"), "*.html").Length);
            Assert.True(File.Exists(Saved("随笔档案/2024年2月/页面布局.html")));
            // The post that could not be saved is listed in err.txt.
            Assert.Contains("http://www.cnblogs.com/alice/p/1004.html", File.ReadAllText(Saved("随笔类型/err.txt")));

            int saved = Directory.GetFiles(Path.Combine(folder, "File"), "*.html", SearchOption.AllDirectories).Length;
            Func<int> indexed = () =>
            {
                // A new reader is opened on each call so the count is current.
                using (DirectoryReader reader = DirectoryReader.Open(FSDirectory.Open(new DirectoryInfo(folder + "Index"))))
                    return reader.NumDocs;
            };
            // Every saved html file is in the index.
            Assert.Equal(saved, indexed());

            File.WriteAllText(post, "kept");
            Backup(false);
            // An incremental backup leaves a file that already exists untouched.
            Assert.Equal("kept", File.ReadAllText(post));
            Backup(true);
            Assert.Contains("my_html_postBody", File.ReadAllText(post));
            // A full backup rewrites the file. The index count stays the same because documents
            // are replaced by their path.
            Assert.Equal(saved, indexed());

            // bob's lists have no heading and his tag's pager shows page numbers only: the posts go
            // to 未分类, and the tag is read as one page.
            Find<TextBox>("txt_urlS").Text = "http://www.cnblogs.com/bob/";
            foreach (string name in new[] { "tree_suibiType", "tree_tag" })
                Check(Find<TreeView>(name), Find<TreeView>(name).Nodes[0], true);
            Backup(false);
            Assert.Equal(3, Directory.GetFiles(Path.Combine(folder, "File", "bob", "随笔类型", "未分类"), "*.html").Length);
            Assert.Equal(2, Directory.GetFiles(Path.Combine(folder, "File", "bob", "标签", "sql"), "*.html").Length);
        }
    }
}
