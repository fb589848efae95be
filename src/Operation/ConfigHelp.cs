/*
 * Reads site rules from the application's .config file, parsed as HTML. Each blogtype/item that
 * has a key maps its url text to [content, title, code], the same shape as
 * ConfigureClass.GetUrlRule.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using HtmlAgilityPack;
using HtmlDocument = HtmlAgilityPack.HtmlDocument;

namespace WindowsFormsApplication1.Operation {
    public static class ConfigHelp {
        public static Dictionary<string, string[]> GetUrlRule() {
            Dictionary<string, string[]> rule = new Dictionary<string, string[]>();
            try {
                HtmlDocument doc = new HtmlDocument();
                // For example, "C:\app\App.exe" is read as "C:\app\App.exe.config".
                doc.Load(Application.ExecutablePath + ".config");
                HtmlNodeCollection collection = doc.DocumentNode.SelectNodes("//blogtype/item");
                if (collection != null && collection.Count > 0) {
                    for (int i = 0; i < collection.Count; i++) {
                        string key = collection[i].Attributes["key"]?.Value;
                        // Items without a key attribute are skipped.
                        if (string.IsNullOrEmpty(key)) continue;
                        string url = collection[i].ChildNodes["url"].InnerHtml;
                        string content = collection[i].ChildNodes["content"].InnerHtml;
                        string title = collection[i].ChildNodes["title"].InnerHtml;
                        string code = collection[i].ChildNodes["code"].InnerHtml;
                        // A duplicate url makes Add throw, and so does a missing child element.
                        // The catch then returns null for the whole rule set, not a partial one.
                        rule.Add(url,
                            new string[] { content, title, code });
                    }
                }
            }
            catch (Exception) { return null; }
            return rule;
        }




    }
}
