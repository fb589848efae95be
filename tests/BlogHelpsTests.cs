/*
 * Signs in through CnBlogsHelps with a saved captcha image, then checks the signed-in blog's
 * categories, tags and publishing, plus the Csdn sign-in. The category, tag and publishing tests
 * each call SignIn themselves because xUnit runs tests in no set order. The sign-in result lives
 * in the static Login.BlogName and the captcha path in the static FileHelp.PathBlogs, so tests
 * must not run side by side; the assembly attribute in ForwardTests turns parallel runs off.
 */
using System;
using System.IO;
using System.Linq;
using WindowsFormsApplication1.Blogging;
using WindowsFormsApplication1.Operation;
using Xunit;

namespace WindowsFormsApplication1.Tests
{
    /// <summary>
    /// Sign-in, categories, tags and publishing against the stand-in's accounts (stubs/blogs.json).
    /// </summary>
    public class BlogHelpsTests
    {
        /// <summary>
        /// Fetches the sign-in page, which saves the captcha to PathBlogs + yzm.png, then signs in
        /// as alice. It returns the blog name on success and null on refusal; the defaults are the
        /// password and code the sign-in accepts.
        /// </summary>
        private static string SignIn(string password = "alice-pw", string code = "7364")
        {
            string path = "";
            string page = CnBlogsHelps.GetResultSaveImg(ref path);
            Assert.Equal(FileHelp.PathBlogs + "yzm.png", path);
            return CnBlogsHelps.LoginCnblogs(ref Login.BlogName, "alice", password, code, page) ? Login.BlogName : null;
        }

        private static string TypeValue(string key)
        {
            // Reads each item's key and value properties by reflection; Single fails the test
            // unless exactly one category has that key.
            object item = CnBlogsHelps.GetBolgType().Single(t => (string)t.GetType().GetProperty("key").GetValue(t) == key);
            return (string)item.GetType().GetProperty("value").GetValue(item);
        }

        [Fact]
        public void SignInSavesTheCaptchaAndSetsTheBlogNameAndRefusesAWrongPasswordOrCode()
        {
            // The fresh folder ends with a separator because the captcha path is built by plain
            // concatenation.
            FileHelp.PathBlogs = Path.Combine(Path.GetTempPath(), "signin-" + Guid.NewGuid().ToString("N")) + "/";
            Login.BlogName = "";
            Assert.Null(SignIn(password: "wrong"));
            Assert.Null(SignIn(code: "0000"));
            // Both refused sign-ins leave the blog name as it was.
            Assert.Equal("", Login.BlogName);
            Assert.Equal("alice", SignIn());
            // 0x89 is the first byte of the PNG signature.
            Assert.Equal(0x89, File.ReadAllBytes(FileHelp.PathBlogs + "yzm.png")[0]);
        }

        [Fact]
        public void CategoriesAreTheSignedInBlogsAsNameValuePairs()
        {
            SignIn();
            // The value is a form field name=value pair; category 12 is the one whose page the
            // publishing test reads.
            Assert.Equal("Editor$Edit$APOptions$Advancedpanel1$cklCategories$1=12", TypeValue("Web前端"));
        }

        [Fact]
        public void TagsAreTheSignedInBlogs()
        {
            SignIn();
            // Passes when the three listed tags are all among the blog's tags.
            Assert.Subset(CnBlogsHelps.GetBolgTag().ToHashSet(), new[] { "dotnet", "html", "入门" }.ToHashSet());
        }

        [Fact]
        public void ReleasePublishesOnTheBlogAndRefusesATitleTwice()
        {
            SignIn();
            // The GUID makes the title new on each run. In a form body, + reads as a space and &
            // as a field separator unless they are encoded.
            string title = "发布 a+b&c " + Guid.NewGuid().ToString("N"), mess = "";
            Assert.True(CnBlogsHelps.Release(ref mess, title, "<p>正文 a+b&c</p>", "发布+测试", TypeValue("Web前端")));
            // On success, mess holds the new post's address.
            Assert.StartsWith("http://www.cnblogs.com/alice/p/", mess);
            Assert.Contains("<p>正文 a+b&c</p>", BlogCommon.GetRequest(mess));
            // The page shows the title HTML-escaped.
            Assert.Contains(title.Replace("&", "&amp;"), BlogCommon.GetRequest(mess));
            Assert.Contains(mess, BlogCommon.GetRequest("http://www.cnblogs.com/alice/category/12.html"));
            Assert.Contains("发布+测试", CnBlogsHelps.GetBolgTag());

            // The same title is refused a second time, and mess then holds the site's message.
            Assert.False(CnBlogsHelps.Release(ref mess, title, "again", "", TypeValue("Web前端")));
            Assert.Equal("系统提示~相同标题的内容已存在", mess);
        }

        [Fact]
        public void CsdnSignInTakesTheRightPasswordOnly()
        {
            Assert.True(CsdnHelps.LoginCsdn("carol", "carol-pw"));
            Assert.False(CsdnHelps.LoginCsdn("carol", "wrong"));
        }
    }
}
