/*
 * A dialog of five rows for the server, database and sign-in. OK checks the two required fields,
 * builds a SQL Server connection string and hands it to SaveDatabase, which stores it and closes
 * the dialog.
 */
using System.Data.Common;
using System.Windows.Forms;
using OBMEVAN.Model;
using OBMEVAN.Utils;

namespace OBMEVAN.Access.system
{
    /// <summary>
    /// Takes the SQL Server, the database and the sign-in (Windows authentication, or a user and
    /// password) and, on OK, saves the connection as the program's database and asks for a restart.
    /// </summary>
    public class SqlServerSet : SettingDialog
    {
        private readonly TextBox txtServer;
        private readonly TextBox txtDatabase;
        private readonly CheckBox chkTrusted;
        private readonly TextBox txtUser;
        private readonly TextBox txtPassword;

        public SqlServerSet()
            : base("SqlServerSet", "SQL Server")
        {
            txtServer = AddRow("Server", new TextBox { Name = "txtServer" });
            txtDatabase = AddRow("Database", new TextBox { Name = "txtDatabase" });
            chkTrusted = AddRow(null, new CheckBox { Name = "chkTrusted", Text = "Windows authentication" });
            txtUser = AddRow("User", new TextBox { Name = "txtUser" });
            txtPassword = AddRow("Password", new TextBox { Name = "txtPassword", PasswordChar = '*' });
            // Checking Windows authentication disables the user and password boxes, and unchecking
            // enables them again. Their text stays in the boxes, but OnOk ignores it while the box
            // is checked.
            chkTrusted.CheckedChanged += (sender, e) => txtUser.Enabled = txtPassword.Enabled = !chkTrusted.Checked;
            EndRows();
        }

        protected override void OnOk()
        {
            // Server and database are trimmed for both the check and the connection string. User
            // and password, further down, are used exactly as typed.
            if (txtServer.Text.Trim() == "" || txtDatabase.Text.Trim() == "")
            {
                SysDialogs.ShowWarningMessage(ShowMsgInfos.GetInfo("ServerOrDatabaseEmpty", "服务器和数据库不能为空！"));
                return;
            }
            DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
            builder["Data Source"] = txtServer.Text.Trim();
            builder["Initial Catalog"] = txtDatabase.Text.Trim();
            // With Windows authentication the string carries only Data Source, Initial Catalog and
            // Integrated Security, so no user or password is stored.
            if (chkTrusted.Checked)
            {
                builder["Integrated Security"] = "True";
            }
            else
            {
                // Otherwise both values go into the stored connection string as typed, blank ones
                // included.
                builder["User ID"] = txtUser.Text;
                builder["Password"] = txtPassword.Text;
            }
            SaveDatabase(DataType.SqlServer, builder.ConnectionString);
        }
    }
}
