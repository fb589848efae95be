/*
 * Logs into CSDN through BlogCommon.httpClient. It fetches the login page for the "lt" and
 * "execution" hidden tokens, posts them with the credentials, and judges success from the reply
 * body.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WindowsFormsApplication1.Operation;
using System.Text.RegularExpressions;
using WindowsFormsApplication1.StaticClassFiles;
using HtmlAgilityPack;
using System.Net.Http;
using System.Web;
using System.Net.Http.Headers;

namespace WindowsFormsApplication1.Blogging {
    public static class CsdnHelps {

        #region blog登录

        public static bool LoginCsdn(string username = "", string password = "", string imgCode = "", string result = "", int blogtype = 0) {
            BlogCommon.httpClient.DefaultRequestHeaders.Remove("user-agent");
            BlogCommon.httpClient.DefaultRequestHeaders.Add("user-agent","Mozilla/5.0 (Windows NT 6.1; WOW64) AppleWebKit/537.36 (KHTML, like Gecko) Chrome/36.0.1985.143 Safari/537.36");
            string url = "https://passport.csdn.net/account/login";
            // Any `result` passed in is replaced, because the tokens must come from a fresh copy
            // of the login page.
            result = BlogCommon.GetRequest(url);
            string lt = new Regex("name=\"lt\" value=\"(.*?)\"").Match(result).Groups[1].Value;
            string execution = new Regex("name=\"execution\" value=\"(.*?)\"").Match(result).Groups[1].Value;
            Dictionary<string, string> dict = new Dictionary<string, string>()
            {
                {"username",username},
                {"password",password},
                {"lt",lt},
                {"execution",execution},
                {"_eventId","submit"},
            };
            if (!string.IsNullOrEmpty(imgCode)) {
                // The captcha field is added only when a code is given.
                dict.Add("CaptchaCodeTextBox", imgCode);
            }
            FormUrlEncodedContent content = new FormUrlEncodedContent(dict);
            HttpResponseMessage response = BlogCommon.httpClient.PostAsync(new Uri(url), content).Result;
            result = response.Content.ReadAsStringAsync().Result;
            // The login counts as successful only when the reply contains this exact redirect
            // body.
            if (!result.Contains("<body onload=\"redirect_back();\"></body>"))
                return false;
            else 
                return true;
        }
        #endregion


    }
}
