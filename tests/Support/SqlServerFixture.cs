using System;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using OBMEVAN.ConfigManager;
using OBMEVAN.Data.DBUtility;
using Xunit;

namespace OBMEVAN.Tests.Support
{
    /// <summary>
    /// Starts the SQL Server stand-in on a free loopback port for the tests of its collection, and
    /// points the settings at a database of it.
    /// </summary>
    public sealed class SqlServerFixture : IDisposable
    {
        private readonly Process server;
        private readonly int port;
        private readonly string DataFolder = Path.Combine(Path.GetTempPath(), "obmevan-sql-" + Guid.NewGuid().ToString("N"));

        public SqlServerFixture()
        {
            Directory.CreateDirectory(DataFolder);
            server = Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SqlServerStub.exe") + "\" 0 \"" + DataFolder + "\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            });
            port = int.Parse(server.StandardOutput.ReadLine().Replace("listening on ", ""));
        }

        /// <summary>
        /// Points the settings at a new, empty database of the stand-in and returns its connection
        /// string.
        /// </summary>
        public string UseNewDatabase()
        {
            string connection = "Data Source=127.0.0.1," + port + ";Initial Catalog=db" + Guid.NewGuid().ToString("N") + ";User ID=sa;Password=sa";
            AppSite.Instance.SetNodeValue("DataType", "SqlServer");
            AppSite.Instance.SetNodeValue("ConnectionString", connection);
            return connection;
        }

        /// <summary>
        /// Inserts one row into the current database, its values as parameters.
        /// </summary>
        public static void Insert(string table, string columns, params object[] values)
        {
            DbHelperSQL.ExecuteSql("insert into " + table + " (" + columns + ") values (@p" + string.Join(", @p", Enumerable.Range(0, values.Length)) + ")",
                values.Select((value, i) => new SqlParameter("@p" + i, value)).ToArray());
        }

        public void Dispose()
        {
            server.Kill();
            Directory.Delete(DataFolder, true);
        }
    }

    [CollectionDefinition("SqlServer")]
    public class SqlServerCollection : ICollectionFixture<SqlServerFixture>
    {
    }
}
