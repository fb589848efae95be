/*
 * Holds the cnblogs addresses used by the helpers. Some are fixed strings, and the tag and
 * category routes are built by placing the blog name in the path.
 */
namespace WindowsFormsApplication1.StaticClassFiles {
    public static class BlogUrlString {
        #region 下拉框请求后台地址
        //标签查询路由
        public static string 标签url(string name) {
            return "http://www.cnblogs.com/"+name+"/tag/";
        }
        /// <summary>
        /// 个人随笔分类URL
        /// </summary>
        /// <param name="name">博客名称</param>
        /// <returns></returns>
        public static string 个人博客分类url(string name) {
            // The name appears twice, once in the path and once as the blogApp query value.
            return "http://www.cnblogs.com/" + name + "/mvc/blog/sidecolumn.aspx?blogApp=" + name;
        }
        #endregion 

        #region 登录/发布相关url
        /// <summary>
        /// 发布随笔URL
        /// </summary>
        public static string 随笔url = "http://i.cnblogs.com/EditPosts.aspx?opt=1";
        /// <summary>
        /// 发布文章URL
        /// </summary>
        public static string 文章url = "http://i.cnblogs.com/EditArticles.aspx?opt=1";
        /// <summary>
        /// 登录博客URL
        /// </summary>
        public static string 登录url = "https://passport.cnblogs.com/login.aspx?ReturnUrl=http%3a%2f%2fwww.cnblogs.com%2f";
        #endregion

        #region 任务相关url
        /// <summary>
        /// 推荐博客上url
        /// </summary>
        public static string 推荐博客url = "http://www.cnblogs.com/aggsite/ExpertBlogs";
        /// <summary>
        /// Page whose header_user_right link LoginCnblogs parses to find the blog name.
        /// </summary>
        public static string 博客名称url = "http://home.cnblogs.com/user/CurrentUserInfo";
        #endregion
    }
}
