using System.Drawing;
using System.Windows.Forms;
using OBMEVAN.ConfigManager;
using OBMEVAN.Model;
using OBMEVAN.Utils;

namespace OBMEVAN.Access.system
{
    /// <summary>
    /// Base of the database setting dialogs: labelled rows, then OK and Cancel. Cancel closes the
    /// dialog; OK calls OnOk, which closes it when the input is accepted.
    /// </summary>
    public class SettingDialog : Form
    {
        protected readonly Button btnOK = new Button();
        protected readonly Button btnCancel = new Button();
        private int nextTop = 15;

        protected SettingDialog(string name, string text)
        {
            this.Name = name;
            this.Text = text;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.btnOK.Name = "btnOK";
            this.btnOK.Text = "OK";
            this.btnOK.Click += (sender, e) => OnOk();
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += (sender, e) => this.Close();
        }

        /// <summary>
        /// Adds a row: a label (none when labelText is null) and the control to its right.
        /// </summary>
        protected T AddRow<T>(string labelText, T control) where T : Control
        {
            if (labelText != null)
            {
                this.Controls.Add(new Label { Name = "lbl" + control.Name, Text = labelText, Location = new Point(15, nextTop + 3), AutoSize = true });
            }
            control.Location = new Point(120, nextTop);
            control.Width = 200;
            this.Controls.Add(control);
            nextTop += 30;
            return control;
        }

        /// <summary>
        /// Places the buttons under the rows, sizes the dialog and puts its texts into the chosen
        /// language.
        /// </summary>
        protected void EndRows()
        {
            this.btnOK.Location = new Point(150, nextTop + 10);
            this.btnCancel.Location = new Point(245, nextTop + 10);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.ClientSize = new Size(340, nextTop + 50);
            initLang.LocaleForm(this, this.Name);
        }

        /// <summary>
        /// True once OK saved a new database.
        /// </summary>
        public bool IsOk { get; private set; }

        protected virtual void OnOk()
        {
            this.Close();
        }

        /// <summary>
        /// Saves the connection as the program's database, asks for a restart and closes.
        /// </summary>
        protected void SaveDatabase(DataType dataType, string connectionString)
        {
            AppSite.Instance.SetNodeValue("ConnectionString", connectionString);
            AppSite.Instance.SetNodeValue("DataType", dataType.ToString());
            Program.IsRestart = true;
            IsOk = true;
            this.Close();
        }
    }
}
