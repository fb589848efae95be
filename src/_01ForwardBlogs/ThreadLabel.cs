using System.Windows.Forms;

namespace WindowsFormsApplication1._01ForwardBlogs
{
    /// <summary>
    /// The status label. threan_start sets its text from the backup thread, so the change is made
    /// on the window's own thread: drawing from two threads at once breaks the window under Mono.
    /// </summary>
    public class ThreadLabel : Label
    {
        public override string Text
        {
            get { return base.Text; }
            set
            {
                if (InvokeRequired)
                    Invoke((MethodInvoker)delegate { base.Text = value; });
                else
                    base.Text = value;
            }
        }
    }
}
