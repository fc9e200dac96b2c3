using System.Data;
using System.Data.Common;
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
        /// Splits a SqlClient connection string: Windows authentication, user, server, database,
        /// and the attached database file (empty when none).
        /// </summary>
        public static void GetDatabaseAddress(string connectionString, out bool trusted, out string userId, out string server, out string database, out string path)
        {
            DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
            builder.ConnectionString = connectionString;
            string security = Value(builder, "Integrated Security", "Trusted_Connection").ToLower();
            trusted = security == "true" || security == "yes" || security == "sspi";
            userId = Value(builder, "User ID", "UID");
            server = Value(builder, "Data Source", "Server");
            database = Value(builder, "Initial Catalog", "Database");
            path = Value(builder, "AttachDbFilename");
        }

        private static string Value(DbConnectionStringBuilder builder, params string[] keys)
        {
            object value;
            foreach (string key in keys)
            {
                if (builder.TryGetValue(key, out value))
                {
                    return value.ToString();
                }
            }
            return "";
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
