using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using OBMEVAN.ConfigManager;

namespace OBMEVAN.Data.DBUtility
{
    /// <summary>
    /// Access (OLE DB) data access on the ConnectionString of the settings.
    /// </summary>
    public abstract class DbHelperOleDb
    {
        /// <summary>
        /// Read from the settings on each use, so a newly saved connection takes effect at once.
        /// </summary>
        public static string connectionString
        {
            get { return AppSite.Instance.GetNodeValueByName("ConnectionString"); }
        }

        /// <summary>
        /// The database file (Data Source) as the path, and the host of a UNC path such as
        /// \\host\share\db.mdb as the server, empty for a local file.
        /// </summary>
        public static void GetDatabaseAddress(string connectionString, ref string server, ref string path)
        {
            DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
            builder.ConnectionString = connectionString;
            object source;
            path = builder.TryGetValue("Data Source", out source) ? source.ToString() : "";
            server = path.StartsWith(@"\\") ? path.Substring(2).Split('\\', '/')[0] : "";
        }

        /// <summary>
        /// The field's largest value plus one, or 1 for an empty table.
        /// </summary>
        public static int GetMaxID(string FieldName, string TableName)
        {
            object obj = GetSingle("select max(" + FieldName + ")+1 from " + TableName);
            return obj == null ? 1 : int.Parse(obj.ToString());
        }

        /// <summary>
        /// True when the query's single value is a count other than 0.
        /// </summary>
        public static bool Exists(string strSql, params OleDbParameter[] cmdParms)
        {
            object obj = GetSingle(strSql, cmdParms);
            return obj != null && int.Parse(obj.ToString()) != 0;
        }

        /// <summary>
        /// True when the database has a table of that name.
        /// </summary>
        public static bool TabExists(string TableName)
        {
            using (OleDbConnection connection = new OleDbConnection(connectionString))
            {
                connection.Open();
                return connection.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new object[] { null, null, TableName, "TABLE" }).Rows.Count > 0;
            }
        }

        public static int ExecuteSql(string SQLString, params OleDbParameter[] cmdParms)
        {
            return DbCommandRunner.Run(new OleDbConnection(connectionString), SQLString, cmdParms, cmd => cmd.ExecuteNonQuery());
        }

        /// <summary>
        /// The first column of the first row, or null for no row or a DBNull.
        /// </summary>
        public static object GetSingle(string SQLString, params OleDbParameter[] cmdParms)
        {
            return DbCommandRunner.Run(new OleDbConnection(connectionString), SQLString, cmdParms, DbCommandRunner.Single);
        }

        public static DataSet Query(string SQLString, params OleDbParameter[] cmdParms)
        {
            return DbCommandRunner.Run(new OleDbConnection(connectionString), SQLString, cmdParms,
                cmd => DbCommandRunner.Fill(new OleDbDataAdapter(), cmd));
        }
    }
}
