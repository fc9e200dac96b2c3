/*
 * A dialog with two radio buttons, preselected from the current setting. OK records the choice in
 * DataType and closes without saving anything, so the caller reads DataType after the dialog
 * closes.
 */
using System.Windows.Forms;
using OBMEVAN.ConfigManager;

namespace OBMEVAN.Access.system
{
    /// <summary>
    /// Asks which database to use: DataType is 1 for Access and 2 for SQL Server once confirmed,
    /// 0 when cancelled.
    /// </summary>
    public class DataConfigSet : SettingDialog
    {
        private readonly RadioButton rbAccess;
        private readonly RadioButton rbSqlServer;

        public DataConfigSet()
            : base("DataConfigSet", "Set Database")
        {
            rbAccess = AddRow(null, new RadioButton { Name = "rbAccess", Text = "Access" });
            rbSqlServer = AddRow(null, new RadioButton { Name = "rbSqlServer", Text = "SQL Server" });
            // Any current setting other than SqlServer preselects Access.
            rbSqlServer.Checked = AppSite.Instance.DataType == Model.DataType.SqlServer;
            rbAccess.Checked = !rbSqlServer.Checked;
            EndRows();
        }

        public int DataType { get; private set; }

        protected override void OnOk()
        {
            // Cancel closes without reaching this, so DataType keeps its initial 0.
            DataType = rbAccess.Checked ? 1 : 2;
            this.Close();
        }
    }
}
