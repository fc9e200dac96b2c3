/*
 * Meant to run on a BackgroundWorker thread. It picks table-exists and execute delegates for the
 * configured database kind, then walks the schema script's statements in order and reports
 * progress at each create table. CheckStart and CheckFinished bracket the walk. An unknown data
 * type throws before either event fires, and an exception while reading the file or running a
 * statement skips CheckFinished. The worker needs WorkerReportsProgress set, or ReportProgress
 * throws.
 */
using System;
using System.ComponentModel;
using System.Data.SqlClient;
using System.IO;
using System.Text.RegularExpressions;
using OBMEVAN.ConfigManager;
using OBMEVAN.Data.DBUtility;
using OBMEVAN.Model;

namespace OBMEVAN.Data.DAL
{
    /// <summary>
    /// Brings the configured database up to the program's schema: Schema/&lt;DataType&gt;.sql beside the
    /// program holds one statement between GO lines; each "create table" statement, and the
    /// statements after it up to the next one, run only when that table is missing.
    /// </summary>
    public static class DatabaseUpdate
    {
        public static event EventHandler CheckStart;

        public static event EventHandler CheckFinished;

        public static void CheckAndUpdateDB3(BackgroundWorker worker)
        {
            DataType dataType = AppSite.Instance.DataType;
            Func<string, bool> tableExists;
            Func<string, int> execute;
            switch (dataType)
            {
                case DataType.Access:
                    tableExists = DbHelperOleDb.TabExists;
                    execute = sql => DbHelperOleDb.ExecuteSql(sql);
                    break;
                case DataType.SqlServer:
                    // The check matches by table name alone, so a table of that name in any schema
                    // counts as present.
                    tableExists = name => DbHelperSQL.Exists("select count(1) from INFORMATION_SCHEMA.TABLES where TABLE_NAME=@name",
                        new SqlParameter("@name", name));
                    execute = sql => DbHelperSQL.ExecuteSql(sql);
                    break;
                default:
                    throw new InvalidOperationException("Unknown DataType: " + AppSite.Instance.GetNodeValueByName("DataType"));
            }

            CheckStart?.Invoke(null, EventArgs.Empty);
            string schema = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Schema", dataType + ".sql"));
            // Splits on lines that hold only GO, in any case and with surrounding spaces. The GO
            // lines are dropped, and the text before the first GO becomes the first statement.
            string[] statements = Regex.Split(schema, @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase);
            // The flag carries over from the last create table statement. Statements after it,
            // such as indexes or seed rows, run only when that table was just created, and
            // statements before the first create table never run.
            bool create = false;
            for (int i = 0; i < statements.Length; i++)
            {
                string statement = statements[i].Trim();
                // Takes the word after "create table", allowing an opening bracket: "CREATE TABLE
                // [operators] (" yields operators.
                Match table = Regex.Match(statement, @"^create\s+table\s+\[?(\w+)", RegexOptions.IgnoreCase);
                if (table.Success)
                {
                    create = !tableExists(table.Groups[1].Value);
                    // Progress is the statement's position rather than a table count. Statement 3
                    // of 12 reports 3*100/12 = 25, with the table name as UserState.
                    worker.ReportProgress(i * 100 / statements.Length, table.Groups[1].Value);
                }
                // Empty pieces, such as the one after a trailing GO, are skipped.
                if (create && statement.Length > 0)
                {
                    execute(statement);
                }
            }
            CheckFinished?.Invoke(null, EventArgs.Empty);
        }
    }
}
