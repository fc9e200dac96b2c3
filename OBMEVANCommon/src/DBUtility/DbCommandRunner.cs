using System;
using System.Data;
using System.Data.Common;

namespace OBMEVAN.Data.DBUtility
{
    /// <summary>
    /// The provider-neutral part of DbHelperOleDb and DbHelperSQL: opens the connection, runs one
    /// command with its parameters (null values sent as DBNull) and closes the connection again.
    /// </summary>
    internal static class DbCommandRunner
    {
        internal static T Run<T>(DbConnection connection, string sql, DbParameter[] parameters, Func<DbCommand, T> action)
        {
            using (connection)
            using (DbCommand cmd = connection.CreateCommand())
            {
                cmd.CommandText = sql;
                foreach (DbParameter parameter in parameters ?? new DbParameter[0])
                {
                    if (parameter.Value == null)
                    {
                        parameter.Value = DBNull.Value;
                    }
                    cmd.Parameters.Add(parameter);
                }
                try
                {
                    connection.Open();
                    return action(cmd);
                }
                finally
                {
                    // Lets the caller's parameters be used again in another command.
                    cmd.Parameters.Clear();
                }
            }
        }

        internal static object Single(DbCommand cmd)
        {
            object obj = cmd.ExecuteScalar();
            return (obj == null || obj == DBNull.Value) ? null : obj;
        }

        internal static DataSet Fill(DbDataAdapter adapter, DbCommand cmd)
        {
            DataSet ds = new DataSet();
            adapter.SelectCommand = cmd;
            adapter.Fill(ds, "ds");
            return ds;
        }
    }
}
