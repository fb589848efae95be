using System;
using System.Net;
using System.Net.Http;
using System.Text;

namespace WindowsFormsApplication1.Blogging {
    /// <summary>
    /// Shared HTTP access of the blog helpers. One HttpClient keeps the cookies of a sign-in for
    /// all later calls.
    /// </summary>
    public static class BlogCommon {

        #region httpClient

        /// <summary>
        /// The one client of the program; its cookie container keeps the sign-in cookies.
        /// </summary>
        public static HttpClient httpClient = new HttpClient(new HttpClientHandler() { CookieContainer = new CookieContainer(), UseCookies = true });

        #endregion

        #region 请求

        /// <summary>
        /// Returns the body of a GET, whatever the status.
        /// </summary>
        public static string GetRequest(string url) {
            HttpResponseMessage response = httpClient.GetAsync(new Uri(url)).Result;
            return response.Content.ReadAsStringAsync().Result;
        }

        /// <summary>
        /// Posts data as a form body and returns the body of the reply.
        /// </summary>
        public static string PostReqest(string url, string data) {
            StringContent content = new StringContent(data, Encoding.UTF8, "application/x-www-form-urlencoded");
            HttpResponseMessage response = httpClient.PostAsync(new Uri(url), content).Result;
            return response.Content.ReadAsStringAsync().Result;
        }

        /// <summary>
        /// Returns the bytes of a GET. On failure isError is set to true and null is returned.
        /// </summary>
        public static byte[] GetRequestByte(string url, ref bool isError) {
            try {
                HttpResponseMessage response = httpClient.GetAsync(new Uri(url)).Result;
                response.EnsureSuccessStatusCode();
                return response.Content.ReadAsByteArrayAsync().Result;
            }
            catch (Exception) {
                isError = true;
                return null;
            }
        }

        #endregion
    }
}
