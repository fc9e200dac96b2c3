/*
 * Checks a name and password against the operators table with one parameterised count query on
 * whichever database is configured. A blank name or a failed match shows a localized warning and
 * returns false.
 */
using System.Data.OleDb;
using System.Data.SqlClient;
using OBMEVAN.ConfigManager;
using OBMEVAN.Data.DBUtility;
using OBMEVAN.Model;
using OBMEVAN.Utils;

namespace OBMEVAN.Data.DAL
{
    public static class LoginHelper
    {
        /// <summary>
        /// Signs an operator in against the operators table; a refusal is shown as a warning.
        /// </summary>
        public static bool Login(string name, string password)
        {
            // Only a null or empty name is refused here; a blank password is still sent to the
            // query.
            if (string.IsNullOrEmpty(name))
            {
                SysDialogs.ShowWarningMessage(ShowMsgInfos.GetInfo("UserNameEmpty", "用户名不能为空！"));
                return false;
            }
            const string sql = "select count(1) from operators where [name]=@name and [password]=@password";
            bool ok = false;
            // A data type other than Access or SQL Server leaves ok false, so the sign-in fails
            // with the LoginFailed warning.
            switch (AppSite.Instance.DataType)
            {
                case DataType.Access:
                    // OLE DB binds parameters by position rather than by name, so these must stay
                    // in the order the placeholders appear in the SQL.
                    ok = DbHelperOleDb.Exists(sql, new OleDbParameter("@name", name), new OleDbParameter("@password", password));
                    break;
                case DataType.SqlServer:
                    ok = DbHelperSQL.Exists(sql, new SqlParameter("@name", name), new SqlParameter("@password", password));
                    break;
            }
            if (!ok)
            {
                SysDialogs.ShowWarningMessage(ShowMsgInfos.GetInfo("LoginFailed", "用户名或密码错误！"));
            }
            return ok;
        }
    }
}
