using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace OBMEVAN.Utils
{
    /// <summary>
    /// A small modal "please wait" window shown while a background worker runs; it shows the
    /// worker's progress and closes when the worker completes.
    /// </summary>
    public class WaitForm : Form
    {
        private static WaitForm instance;
        private readonly Label lblPrompt = new Label();

        private WaitForm()
        {
            this.ClientSize = new Size(300, 70);
            this.ControlBox = false;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.TopMost = true;
            this.Text = ShowMsgInfos.GetInfo("PleaseWait", "请稍候...");
            this.lblPrompt.Dock = DockStyle.Fill;
            this.lblPrompt.TextAlign = ContentAlignment.MiddleCenter;
            this.lblPrompt.Text = this.Text;
            this.Controls.Add(this.lblPrompt);
        }

        public static WaitForm Instance
        {
            get
            {
                if (instance == null || instance.IsDisposed)
                {
                    instance = new WaitForm();
                }
                return instance;
            }
        }

        /// <summary>
        /// Shows the window modally until the worker, already started, completes.
        /// </summary>
        public void ShowPromptInfo(BackgroundWorker worker)
        {
            ProgressChangedEventHandler progress = (sender, e) => this.lblPrompt.Text = this.Text + " " + e.UserState;
            RunWorkerCompletedEventHandler completed = (sender, e) => this.Close();
            worker.ProgressChanged += progress;
            worker.RunWorkerCompleted += completed;
            this.ShowDialog();
            worker.ProgressChanged -= progress;
            worker.RunWorkerCompleted -= completed;
        }
    }
}
