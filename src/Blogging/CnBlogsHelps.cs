/*
 * Automates a cnblogs session through BlogCommon.httpClient and BlogCommon.GetRequest.
 * GetResultSaveImg loads the login page, saves its captcha image and returns the page HTML. That
 * HTML is passed as `result` to LoginCnblogs, which posts the credentials with hidden fields
 * scraped from it and, on success, finds the blog name. GetBolgType and GetBolgTag scrape
 * categories and tags for dropdowns. Release posts an article whose category is a "name=value"
 * pair built by GetBolgType. GetBolgTag reads Login.BlogName, so it needs a name that LoginCnblogs
 * has already filled in.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using WindowsFormsApplication1.Operation;
using System.Text.RegularExpressions;
using WindowsFormsApplication1.StaticClassFiles;
using HtmlAgilityPack;
using System.Net.Http;
using System.Web;
using System.Net.Http.Headers;

namespace WindowsFormsApplication1.Blogging {
    public static class CnBlogsHelps {

        #region 登录

        /// <summary>
        /// `result` must be the login page HTML, for example the return value of GetResultSaveImg.
        /// It returns true only when the reply shows the site home page title. BlogName changes
        /// only on that path, and only when the header link is found.
        /// </summary>
        public static bool LoginCnblogs(ref string BlogName, string username = "", string password = "", string imgCode = "", string result = "") {
            // Removing the header before adding it stops repeated logins from stacking several
            // user-agent values on the shared client.
            BlogCommon.httpClient.DefaultRequestHeaders.Remove("user-agent");
            BlogCommon.httpClient.DefaultRequestHeaders.Add("user-agent", "Mozilla/5.0 (Windows NT 6.1; WOW64) AppleWebKit/537.36 (KHTML, like Gecko) Chrome/36.0.1985.143 Safari/537.36");
            // If a pattern does not match, Groups[1].Value is an empty string, so the form is
            // still posted with that field empty.
            string __EVENTVALIDATION = new Regex("id=\"__EVENTVALIDATION\" value=\"(.*?)\"").Match(result).Groups[1].Value;
            string __VIEWSTATE = new Regex("id=\"__VIEWSTATE\" value=\"(.*?)\"").Match(result).Groups[1].Value;
            string LBD_VCID_c_login_logincaptcha = new Regex("id=\"LBD_VCID_c_login_logincaptcha\" value=\"(.*?)\"").Match(result).Groups[1].Value;
            #region login
            string login = BlogUrlString.登录url;
            Dictionary<string, string> dict = new Dictionary<string, string>()
            {
                {"__EVENTTARGET",""},
                {"__EVENTARGUMENT",""},
                {"__VIEWSTATE",__VIEWSTATE},
                {"__VIEWSTATEGENERATOR","C2EE9ABB"},
                {"__EVENTVALIDATION",__EVENTVALIDATION},
                {"tbUserName",username},
                {"tbPassword",password},
                {"LBD_VCID_c_login_logincaptcha",LBD_VCID_c_login_logincaptcha},
                {"LBD_BackWorkaround_c_login_logincaptcha","1"},
                {"btnLogin","登  录"},
                {"txtReturnUrl","http://www.cnblogs.com/"},
            };
            // The captcha field is sent only when a code is supplied, so a login without a captcha
            // posts no empty answer.
            if (!string.IsNullOrEmpty(imgCode)) {
                dict.Add("CaptchaCodeTextBox", imgCode);
            }
            FormUrlEncodedContent content = new FormUrlEncodedContent(dict);
            // `.Result` blocks the calling thread until the post and the read below finish.
            HttpResponseMessage response = BlogCommon.httpClient.PostAsync(new Uri(login), content).Result;
            result = response.Content.ReadAsStringAsync().Result;
            #endregion
            #region 博客名称
            // A reply that still contains the login page text means the form was shown again, so
            // the login failed.
            if (result.Contains("用户登录"))
                return false;
            else if (result.Contains("<title>博客园 - 开发者的网上家园</title>")) {
                result = BlogCommon.GetRequest(BlogUrlString.博客名称url);
                HtmlDocument doc = new HtmlDocument();
                doc.LoadHtml(result);
                HtmlNodeCollection nodes = doc.DocumentNode.SelectNodes("//div[@id='header_user_right']/a");
                if (nodes != null) {
                    string url = nodes[0].Attributes["href"].Value;
                    BlogName = url.Split('/').Length < 2 ? "" : url.Split('/')[url.Split('/').Length - 2];
                }
                // This returns true even when no header link is found, and BlogName then keeps its
                // earlier value.
                return true;
            }
            else
                return false;
            #endregion
        }

        #endregion

        #region 发布随笔

        /// <summary>
        /// Publishes to 文章url. type must already be a "name=value" pair, as GetBolgType builds it.
        /// title and tag are URL-encoded. On success mess holds the post link. On
        /// failure it holds a known site message, or is left unchanged and the reply is logged.
        /// </summary>
        public static bool Release(ref string mess, string title = "", string content = "", string tag = "", string type = "") {
            string blogurl = BlogUrlString.文章url;
            // The editor page is fetched first so the post carries a fresh __VIEWSTATE.
            string result = BlogCommon.GetRequest(blogurl);
            string _VIEWSTATE = new Regex("id=\"__VIEWSTATE\" value=\"(.*?)\"").Match(result).Groups[1].Value;

            //对中文进行编码
            StringBuilder sb = new StringBuilder();
            // View state, title, body and tags may contain "&", "+", "/", "=" or Chinese text, so
            // they are encoded as UTF-8.
            sb.Append("__VIEWSTATE=" + HttpUtility.UrlEncode(_VIEWSTATE, System.Text.Encoding.UTF8));
            // This fixed generator value is sent as is, next to the scraped view state.
            sb.Append("&__VIEWSTATEGENERATOR=FE27D343");
            sb.Append("&Editor%24Edit%24txbTitle=" + HttpUtility.UrlEncode(title, System.Text.Encoding.UTF8));
            sb.Append("&Editor%24Edit%24EditorBody=" + HttpUtility.UrlEncode(content, System.Text.Encoding.UTF8));
            // `type` is appended without encoding, so it must already be an encoded "name=value"
            // pair.
            sb.Append("&" + type);
            // The field names keep a literal '$', unlike the percent-encoded "%24" names above.
            // Each of these advanced checkboxes is submitted as "on".
            sb.Append("&Editor$Edit$Advanced$ckbPublished=on");
            sb.Append("&Editor$Edit$Advanced$chkDisplayHomePage=on");
            sb.Append("&Editor$Edit$Advanced$chkComments=on");
            sb.Append("&Editor$Edit$Advanced$chkMainSyndication=on");
            sb.Append("&Editor$Edit$Advanced$txbEntryName=");
            sb.Append("&Editor$Edit$Advanced$txbExcerpt=");
            sb.Append("&Editor$Edit$Advanced$txbTag=" + HttpUtility.UrlEncode(tag, System.Text.Encoding.UTF8));
            sb.Append("&Editor$Edit$Advanced$tbEnryPassword=");
            sb.Append("&Editor$Edit$lkbPost=发布");
            var stringContent = new StringContent(sb.ToString());
            // StringContent defaults to text/plain, so the type is replaced to make the server
            // read the body as form fields.
            stringContent.Headers.ContentType = new MediaTypeHeaderValue("application/x-www-form-urlencoded");
            //获取返回消息
            HttpResponseMessage response = BlogCommon.httpClient.PostAsync(new Uri(blogurl), stringContent).Result;
            //验证是否发布成功 
            string reply = response.Content.ReadAsStringAsync().Result;
            // Success is judged only by the success text in the reply page. The post link is then
            // read from the link_post_title anchor.
            if (reply.Contains("发布成功")) {
                HtmlDocument doc = new HtmlDocument();
                doc.LoadHtml(reply);
                var collection = doc.DocumentNode.SelectSingleNode("//a[@id='link_post_title']").Attributes;
                for (int i = 0; i < collection.Count; i++) {
                    if (collection[i].Name == "href") {
                        mess = collection[i].Value;
                        break;
                    }
                }
                return true;
            }
            else {
                // GetErrMessg returns a list only for CNBLOGS, so the null check covers other site
                // types.
                List<string> errlist = ConfigureClass.GetErrMessg(BolgType.CNBLOGS);
                if (errlist != null) {
                    for (int i = 0; i < errlist.Count; i++) {
                        // The first known message found in the reply is returned, prefixed with
                        // "系统提示~".
                        if (reply.Contains(errlist[i].Trim())) {
                            mess = "系统提示~" + errlist[i].Trim();
                            return false;
                        }
                    }
                }
                // An unrecognised reply is written to cnblogs.log under PathBlogs, or under an
                // empty path when PathBlogs is null.
                FileHelp.SaveFile(FileHelp.PathBlogs ?? "", "cnblogs.log", reply, true);
                return false;
            }
        }
        #endregion

        #region 随笔分类(分类下拉框选值用)

        /// <summary>
        /// Returns anonymous { key, value } items for each category checkbox. The label text
        /// becomes key, and the input becomes "name=value". For example, name "c1", value "7" and
        /// label "C#" give key "C#" and value "c1=7". It returns null when the category table is
        /// missing.
        /// </summary>
        public static List<object> GetBolgType() {
            string result = BlogCommon.GetRequest(BlogUrlString.文章url);
            List<object> list = new List<object>();
            HtmlDocument doc = new HtmlDocument();
            doc.LoadHtml(result);
            try {
                var collection = doc.DocumentNode.
                    SelectSingleNode("//table[@id='Editor_Edit_APOptions_Advancedpanel1_cklCategories']").ChildNodes;
                for (int i = 0; i < collection.Count; i++) {
                    if (collection[i].Name == "tr") {
                        var table = collection[i].ChildNodes;
                        for (int j = 0; j < table.Count; j++) {
                            try {
                                // Each cell is expected to hold the input as child 0 and the label
                                // as child 1. Cells of any other shape throw and are skipped by
                                // the inner catch.
                                var htmlaAtt = table[j].ChildNodes[0].Attributes;
                                string value = htmlaAtt["name"].Value;
                                value = value + "=" + htmlaAtt["value"].Value;
                                string key = table[j].ChildNodes[1].InnerText;
                                // `value` always contains "=", so only an empty label can drop a
                                // cell here.
                                if (!string.IsNullOrEmpty(key) && !string.IsNullOrEmpty(value)) {
                                    list.Add(new { key, value });
                                }
                            }
                            catch (Exception) { }
                        }
                    }
                }
            }
            catch (Exception) { return null; }
            return list;
        }
        #endregion

        #region 获取博客tag信息(tag下拉框选值用 如果不关闭报错"未能找到路径")
        /// <summary>
        /// Returns the text of every tag link on the user's tag page. It returns null when no link
        /// matches, because SelectNodes then gives null and the loop throws.
        /// </summary>
        public static List<string> GetBolgTag() {
            string result = BlogCommon.GetRequest(BlogUrlString.标签url(Login.BlogName));
            List<string> list = new List<string>();
            HtmlDocument doc = new HtmlDocument();
            doc.LoadHtml(result);
            try {
                var collection = doc.DocumentNode.SelectNodes("//table[@id='MyTag1_dtTagList']/tr/td/a");
                for (int i = 0; i < collection.Count; i++) {
                    list.Add(collection[i].InnerText);
                }
            }
            catch (Exception) { return null; }
            return list;
        }
        #endregion

        #region 获取验证码图片地址和博客请求地址
        /// <summary>
        /// `path` is set to the saved captcha file only when the image download reports no error.
        /// The returned login page HTML is what LoginCnblogs expects as `result`.
        /// </summary>
        public static string GetResultSaveImg(ref string path) {
            string result = BlogCommon.GetRequest(BlogUrlString.登录url);
            HtmlDocument doc = new HtmlDocument();
            doc.LoadHtml(result);
            HtmlNode node = doc.DocumentNode.SelectSingleNode("//img[@id='c_login_logincaptcha_CaptchaImage']");
            if (node != null && node.Attributes.Count > 0) {
                // The image src is relative, so the passport host is put in front of it.
                img_yzm_url = "https://passport.cnblogs.com" + new Regex("id=\"c_login_logincaptcha_CaptchaImage\" src=\"(.*?)\"").Match(result).Groups[1].Value;
            }

            #region save images
            try {
                string savePath = FileHelp.PathBlogs;
                bool isError = false;
                // When the page has no captcha image, img_yzm_url keeps the value from an earlier
                // call, which is empty at first.
                byte[] byt = BlogCommon.GetRequestByte(img_yzm_url, ref isError);
                if (!isError) {
                    FileHelp.SaveImg(savePath, "yzm.png", byt);
                    // The path is joined by plain string concatenation, so PathBlogs must end with
                    // a directory separator.
                    path = savePath + "yzm.png";
                }
            }
            catch (Exception) { }
            #endregion
            return result;
        }
        /// <summary>
        /// Static field shared by every call to GetResultSaveImg.
        /// </summary>
        private static string img_yzm_url = string.Empty;
        #endregion

    }
}
