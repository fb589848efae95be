/*
 * Holds built-in rules and messages. GetUrlRule maps a site address to an XPath for the post body,
 * an XPath for the title and a text encoding name. GetErrMessg gives the known cnblogs failure
 * messages that Release matches against its reply.
 */
using System.Collections.Generic;


namespace WindowsFormsApplication1.StaticClassFiles {
    public static class ConfigureClass {
        /// <summary>
        /// 预定义一些规则
        /// </summary>
        /// <returns>{url:{"content","title","code"}}</returns>
        public static Dictionary<string, string[]> GetUrlRule() {
            // A new dictionary is built on each call, so a caller can change it without affecting
            // other callers.
            Dictionary<string, string[]> rule = new Dictionary<string, string[]>();
            rule.Add("http://www.cnblogs.com/", 
                new string[] { 
                    "//div[@id='cnblogs_post_body']",
                    "//a[@id='cb_post_title_url']",
                    "UTF-8"
                });
            rule.Add("http://blog.csdn.net/",
                new string[] { 
                    "//div[@id='article_content']",
                    "//span[@class='link_title']/a",
                    "UTF-8"
                });
            // Unlike the other keys, this one has no scheme or host prefix; it is only the shared
            // domain suffix, and its pages use gb2312.
            rule.Add(".blog.51cto.com/",
                new string[] { 
                    "//div[@class='showContent']",
                    "//div[@class='showTitle']",
                    "gb2312"
                });
            return rule;
        }
        public static List<string> GetErrMessg(string type) {
            // Only CNBLOGS has messages; every other type gets null.
            if (type == BolgType.CNBLOGS)
                return new List<string>()
                { 
                    "相同标题的内容已存在",
                    "博文内容中不允许有Google广告代码",
                    "抱歉！博文发布过于频繁！请稍候发布！",
                    "抱歉！已超过当日博文发布数量100篇限制！今天无法继续发布！",
                    "提示：未开通博客"
                };
            else
                return null;
        }
    }
}
