namespace WindowsFormsApplication1
{
    /// <summary>
    /// The signed-in cnblogs user.
    /// </summary>
    public static class Login
    {
        /// <summary>
        /// Blog name of the signed-in user, set by CnBlogsHelps.LoginCnblogs.
        /// </summary>
        public static string BlogName = string.Empty;
    }
}
