using System.Threading;

namespace WindowsFormsApplication1.CodeClass.Operation {
    /// <summary>
    /// Thread helpers.
    /// </summary>
    public static class ExpansionClass {
        /// <summary>
        /// Ends the thread; a thread may end itself this way as its last step.
        /// </summary>
        public static void ThreadClose(Thread thread) {
            if (thread != null && thread.IsAlive)
                thread.Abort();
        }
    }
}
