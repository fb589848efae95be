using System;
using System.Windows.Forms;
using WindowsFormsApplication1._01ForwardBlogs;

namespace WindowsFormsApplication1
{
    static class Program
    {
        /// <summary>
        /// The program's start: runs the Forward window.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Forward());
        }
    }
}
