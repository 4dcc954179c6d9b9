using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace CyvoToUpg
{
    /// <summary>
    /// A small borderless "please wait" window with a message and a marquee bar. It is opened on
    /// the UI thread; closing marshals to the window's thread, so any thread may call it.
    /// </summary>
    public static class WaitFormService
    {
        private static Form waitForm;

        public static void CreateWaitForm(string msg, int x, int y)
        {
            CloseWaitForm();
            Form form = new Form();
            form.FormBorderStyle = FormBorderStyle.None;
            form.StartPosition = FormStartPosition.Manual;
            form.ShowInTaskbar = false;
            form.TopMost = true;
            form.Bounds = new Rectangle(x, y, 230, 84);

            Label lblMsg = new Label();
            lblMsg.Text = msg == "" ? "Please wait..." : msg;
            lblMsg.TextAlign = ContentAlignment.MiddleCenter;
            lblMsg.Bounds = new Rectangle(10, 12, 210, 24);

            ProgressBar bar = new ProgressBar();
            bar.Style = ProgressBarStyle.Marquee;
            bar.Bounds = new Rectangle(15, 46, 200, 18);

            form.Controls.Add(lblMsg);
            form.Controls.Add(bar);
            waitForm = form;
            form.Show();
        }

        public static void CloseWaitForm()
        {
            Form form = Interlocked.Exchange(ref waitForm, null);
            if (form == null || form.IsDisposed)
            {
                return;
            }
            if (form.InvokeRequired)
            {
                form.Invoke(new MethodInvoker(form.Close));
            }
            else
            {
                form.Close();
            }
        }
    }
}
