/*
 * A dialog with one path row and a Browse button that fills the row from a file picker, both laid
 * out by SettingDialog. On OK the trimmed path becomes an OLE DB connection string, and
 * SaveDatabase stores that string and closes the dialog.
 */
using System.Data.Common;
using System.IO;
using System.Windows.Forms;
using OBMEVAN.Model;
using OBMEVAN.Utils;

namespace OBMEVAN.Access.system
{
    /// <summary>
    /// Takes the Access database file and, on OK, saves its OLE DB connection as the program's
    /// database and asks for a restart.
    /// </summary>
    public class AccessSet : SettingDialog
    {
        private readonly TextBox txtPath;

        public AccessSet()
            : base("AccessSet", "Access")
        {
            // AddRow stacks rows 30 pixels apart in call order, so EndRows must come after the
            // last row to place the buttons under them.
            txtPath = AddRow("Database file", new TextBox { Name = "txtPath" });
            Button btnBrowse = AddRow(null, new Button { Name = "btnBrowse", Text = "Browse..." });
            btnBrowse.Click += (sender, e) =>
            {
                using (OpenFileDialog dialog = new OpenFileDialog { Filter = "Access (*.mdb;*.accdb)|*.mdb;*.accdb" })
                {
                    if (dialog.ShowDialog(this) == DialogResult.OK)
                    {
                        txtPath.Text = dialog.FileName;
                    }
                }
            };
            EndRows();
        }

        protected override void OnOk()
        {
            string path = txtPath.Text.Trim();
            if (path == "")
            {
                // A blank or whitespace-only path only warns and leaves the dialog open, because
                // SaveDatabase is never reached.
                SysDialogs.ShowWarningMessage(ShowMsgInfos.GetInfo("DatabaseFileEmpty", "请选择数据库文件！"));
                return;
            }
            DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
            // The provider is chosen by extension, ignoring case. "DB.ACCDB" picks ACE 12.0, while
            // .mdb or any other extension gets Jet 4.0.
            builder["Provider"] = Path.GetExtension(path).ToLower() == ".accdb" ? "Microsoft.ACE.OLEDB.12.0" : "Microsoft.Jet.OLEDB.4.0";
            builder["Data Source"] = path;
            SaveDatabase(DataType.Access, builder.ConnectionString);
        }
    }
}
