using System.Data;
using System.Data.SqlClient;
using OBMEVAN.ConfigManager;

namespace OBMEVAN.Data.DBUtility
{
    /// <summary>
    /// SQL Server data access on the ConnectionString of the settings.
    /// </summary>
    public abstract class DbHelperSQL
    {
        /// <summary>
        /// Read from the settings on each use, so a newly saved connection takes effect at once.
        /// </summary>
        public static string connectionString
        {
            get { return AppSite.Instance.GetNodeValueByName("ConnectionString"); }
        }

        /// <summary>
        /// True when the query's single value is a count other than 0.
        /// </summary>
        public static bool Exists(string strSql, params SqlParameter[] cmdParms)
        {
            object obj = GetSingle(strSql, cmdParms);
            return obj != null && int.Parse(obj.ToString()) != 0;
        }

        public static int ExecuteSql(string SQLString, params SqlParameter[] cmdParms)
        {
            return DbCommandRunner.Run(new SqlConnection(connectionString), SQLString, cmdParms, cmd => cmd.ExecuteNonQuery());
        }

        /// <summary>
        /// The first column of the first row, or null for no row or a DBNull.
        /// </summary>
        public static object GetSingle(string SQLString, params SqlParameter[] cmdParms)
        {
            return DbCommandRunner.Run(new SqlConnection(connectionString), SQLString, cmdParms, DbCommandRunner.Single);
        }

        public static DataSet Query(string SQLString, params SqlParameter[] cmdParms)
        {
            return DbCommandRunner.Run(new SqlConnection(connectionString), SQLString, cmdParms,
                cmd => DbCommandRunner.Fill(new SqlDataAdapter(), cmd));
        }
    }
}
