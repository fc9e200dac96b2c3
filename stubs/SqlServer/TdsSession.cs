// Stand-in for Microsoft SQL Server: one client connection. Answers PRELOGIN (no encryption) and
// LOGIN7, then runs SQL batches and sp_executesql calls on the SQLite file <dataFolder>/<database>.db.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace SqlServerStub
{
    internal sealed class TdsSession
    {
        private const byte SqlBatch = 0x01, Rpc = 0x03, Reply = 0x04, Login7 = 0x10, PreLogin = 0x12;
        private const RegexOptions Options = RegexOptions.IgnoreCase | RegexOptions.Singleline;
        // The T-SQL forms the program sends that SQLite lacks, with their SQLite equivalents.
        private static readonly Regex UpdateJoin = new Regex(@"^\s*update\s+(\w+)\s+set\s+(.+?)\s+from\s+\1\s+inner\s+join\s+(\w+)\s+on\s+(.+)$", Options);
        private static readonly Regex SchemaTables = new Regex(@"\bINFORMATION_SCHEMA\.TABLES\b", Options);
        private static readonly Regex Identity = new Regex(@"\bint\s+identity\s*\(\s*\d+\s*,\s*\d+\s*\)\s+(not\s+null\s+)?primary\s+key\b", Options);
        // Only these report a row count (SQLite leaves the last one standing after other statements).
        private static readonly Regex ChangesRows = new Regex(@"^\s*(insert|update|delete)\b", Options);

        private readonly TcpClient client;
        private readonly string dataFolder;
        private readonly TdsWriter writer = new TdsWriter();
        private Stream stream;
        private SqliteConnection db;

        public TdsSession(TcpClient client, string dataFolder)
        {
            this.client = client;
            this.dataFolder = dataFolder;
        }

        public void Run()
        {
            using (client)
            using (stream = client.GetStream())
            {
                try
                {
                    byte type;
                    byte[] message;
                    while ((message = ReadMessage(out type)) != null)
                    {
                        switch (type)
                        {
                            case PreLogin: AnswerPreLogin(); break;
                            case Login7: AnswerLogin(message); break;
                            case SqlBatch: RunBatch(message); break;
                            case Rpc: RunRpc(message); break;
                            default: throw new InvalidDataException("unsupported TDS packet type " + type);
                        }
                        writer.Send(stream, Reply);
                    }
                }
                catch (IOException)
                {
                    // The client went away.
                }
                catch (Exception ex)
                {
                    Console.Error.WriteLine("connection dropped: " + ex.Message);
                }
                finally
                {
                    if (db != null) db.Dispose();
                }
            }
        }

        /// <summary>Joins packets up to the end-of-message one; null once the client has closed.</summary>
        private byte[] ReadMessage(out byte type)
        {
            MemoryStream message = new MemoryStream();
            byte[] header = new byte[8];
            type = 0;
            do
            {
                if (!ReadFully(header, header.Length)) return null;
                type = header[0];
                byte[] body = new byte[((header[2] << 8) | header[3]) - 8];
                if (!ReadFully(body, body.Length)) return null;
                message.Write(body, 0, body.Length);
            }
            while ((header[1] & 0x01) == 0);
            return message.ToArray();
        }

        private bool ReadFully(byte[] buffer, int count)
        {
            for (int read = 0, n; read < count; read += n)
            {
                if ((n = stream.Read(buffer, read, count - read)) == 0) return false;
            }
            return true;
        }

        private void AnswerPreLogin()
        {
            // Options VERSION (15.0.2000), ENCRYPTION = not supported, INSTOPT, THREADID (empty), MARS = off.
            writer.Bytes(0, 0, 26, 0, 6, 1, 0, 32, 0, 1, 2, 0, 33, 0, 1, 3, 0, 34, 0, 0, 4, 0, 34, 0, 1, 0xFF,
                15, 0, 0x07, 0xD0, 0, 0, 2, 0, 0);
        }

        private void AnswerLogin(byte[] login)
        {
            int offset = BitConverter.ToUInt16(login, 68), length = BitConverter.ToUInt16(login, 70);
            // An empty database name opens master.db here; SQL Server would instead use the
            // login's default database, and it checks the user name and password, which this stub
            // never reads.
            string database = length == 0 ? "master" : Encoding.Unicode.GetString(login, offset, 2 * length);
            db = new SqliteConnection("Data Source=" + Path.Combine(dataFolder, database + ".db"));
            db.Open();
            writer.EnvChange(1, database, "");
            writer.CollationChange();
            writer.EnvChange(4, TdsWriter.PacketSize.ToString(), "");
            writer.LoginAck();
            writer.DoneToken(TdsWriter.Done, 0, 0, 0);
        }

        private void RunBatch(byte[] message)
        {
            int start = BitConverter.ToInt32(message, 0); // past ALL_HEADERS
            Execute(Encoding.Unicode.GetString(message, start, message.Length - start), new List<KeyValuePair<string, object>>(), false);
        }

        /// <summary>sp_executesql: the statement, the parameter declarations, then the parameter values by name.</summary>
        private void RunRpc(byte[] message)
        {
            BinaryReader r = new BinaryReader(new MemoryStream(message), Encoding.Unicode);
            r.BaseStream.Position = BitConverter.ToInt32(message, 0); // past ALL_HEADERS
            int nameLength = r.ReadUInt16();
            // Of the procedure IDs SQL Server accepts in place of a name, only 10 is recognised;
            // any other ID becomes an empty name and gets the not-found error.
            string procedure = nameLength == 0xFFFF ? (r.ReadUInt16() == 10 ? "sp_executesql" : "") : new string(r.ReadChars(nameLength));
            r.ReadUInt16(); // option flags
            List<KeyValuePair<string, object>> parameters = new List<KeyValuePair<string, object>>();
            try
            {
                // SQL Server runs any stored procedure that exists; this stub runs sp_executesql
                // alone.
                if (!procedure.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase))
                {
                    throw new NotSupportedException("Could not find stored procedure '" + procedure + "'.");
                }
                while (r.BaseStream.Position < message.Length)
                {
                    string name = new string(r.ReadChars(r.ReadByte()));
                    r.ReadByte(); // status flags
                    parameters.Add(new KeyValuePair<string, object>(name, ReadValue(r)));
                }
            }
            catch (NotSupportedException ex)
            {
                writer.Error(ex.Message);
                writer.DoneToken(TdsWriter.DoneProc, TdsWriter.DoneError, 0, 0);
                return;
            }
            string sql = (string)parameters[0].Value;
            parameters.RemoveRange(0, Math.Min(2, parameters.Count));
            Execute(sql, parameters, true);
        }

        /// <summary>Reads a parameter's TYPE_INFO and value; null for a NULL value.</summary>
        private static object ReadValue(BinaryReader r)
        {
            // Unlike SQL Server, which takes parameters of every TDS type, this reads only intN
            // and the character and binary types; a bit, float or datetime parameter ends the call
            // with an error.
            byte type = r.ReadByte();
            switch (type)
            {
                case 0x26: // intN
                {
                    r.ReadByte();
                    byte[] b = r.ReadBytes(r.ReadByte());
                    if (b.Length == 0) return null;
                    if (b.Length == 1) return b[0];
                    if (b.Length == 2) return BitConverter.ToInt16(b, 0);
                    return b.Length == 4 ? BitConverter.ToInt32(b, 0) : BitConverter.ToInt64(b, 0);
                }
                case 0xE7: case 0xEF: case 0xA7: case 0xAF: case 0xA5: case 0xAD: // n/var/char, var/binary
                {
                    ushort maxLength = r.ReadUInt16();
                    if (type != 0xA5 && type != 0xAD) r.ReadBytes(5); // collation
                    byte[] data = maxLength == 0xFFFF ? ReadPlp(r) : ReadUShortLength(r);
                    if (data == null || type == 0xA5 || type == 0xAD) return data;
                    return (type == 0xE7 || type == 0xEF ? Encoding.Unicode : Encoding.GetEncoding(1252)).GetString(data);
                }
                default:
                    throw new NotSupportedException("Parameter type 0x" + type.ToString("X2") + " is not supported by this stand-in.");
            }
        }

        private static byte[] ReadUShortLength(BinaryReader r)
        {
            ushort length = r.ReadUInt16();
            return length == 0xFFFF ? null : r.ReadBytes(length);
        }

        private static byte[] ReadPlp(BinaryReader r)
        {
            if (r.ReadUInt64() == ulong.MaxValue) return null;
            MemoryStream data = new MemoryStream();
            for (int chunk; (chunk = r.ReadInt32()) != 0;)
            {
                data.Write(r.ReadBytes(chunk), 0, chunk);
            }
            return data.ToArray();
        }

        private static string Rewrite(string sql)
        {
            sql = UpdateJoin.Replace(sql, "update $1 set $2 from $3 where $4");
            // SQL Server's INFORMATION_SCHEMA.TABLES also has catalog, schema and type columns;
            // this substitute yields TABLE_NAME alone, so a query selecting any other column of it
            // fails.
            sql = SchemaTables.Replace(sql, "(select name collate nocase as TABLE_NAME from sqlite_master where type = 'table')");
            return Identity.Replace(sql, "integer primary key autoincrement");
        }

        /// <summary>
        /// Runs the statements and writes a result set with a DONE per row-returning statement, a DONE
        /// with the count of changed rows, or an ERROR with SQLite's message. In a procedure call the
        /// statements end with DONEINPROC and the call with a return status and DONEPROC.
        /// </summary>
        private void Execute(string sql, List<KeyValuePair<string, object>> parameters, bool inProc)
        {
            byte statementDone = inProc ? TdsWriter.DoneInProc : TdsWriter.Done;
            try
            {
                using (SqliteCommand cmd = db.CreateCommand())
                {
                    cmd.CommandText = Rewrite(sql);
                    foreach (KeyValuePair<string, object> p in parameters)
                    {
                        cmd.Parameters.AddWithValue(p.Key, p.Value ?? DBNull.Value);
                    }
                    using (SqliteDataReader reader = cmd.ExecuteReader())
                    {
                        do
                        {
                            if (reader.FieldCount == 0) continue;
                            string[] names = new string[reader.FieldCount];
                            Type[] declared = new Type[names.Length];
                            for (int i = 0; i < names.Length; i++)
                            {
                                names[i] = reader.GetName(i);
                                declared[i] = reader.GetFieldType(i);
                            }
                            List<object[]> rows = new List<object[]>();
                            while (reader.Read())
                            {
                                object[] row = new object[names.Length];
                                for (int i = 0; i < names.Length; i++) row[i] = reader.IsDBNull(i) ? null : reader.GetValue(i);
                                rows.Add(row);
                            }
                            writer.ResultSet(names, declared, rows);
                            writer.DoneToken(statementDone, TdsWriter.DoneMore | TdsWriter.DoneCount, 0xC1, rows.Count);
                        }
                        while (reader.NextResult());
                        int changed = ChangesRows.IsMatch(sql) ? reader.RecordsAffected : -1;
                        if (inProc)
                        {
                            if (changed >= 0) writer.DoneToken(TdsWriter.DoneInProc, TdsWriter.DoneMore | TdsWriter.DoneCount, 0, changed);
                            writer.ReturnStatus(0);
                            writer.DoneToken(TdsWriter.DoneProc, 0, 0, 0);
                        }
                        else
                        {
                            writer.DoneToken(TdsWriter.Done, changed >= 0 ? TdsWriter.DoneCount : (ushort)0, 0, Math.Max(changed, 0));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors carry SQLite's message text, so T-SQL that Rewrite does not turn into
                // SQLite fails here where SQL Server would run it.
                writer.Error(ex.Message.Replace("\r\n", ": "));
                writer.DoneToken(inProc ? TdsWriter.DoneProc : TdsWriter.Done, TdsWriter.DoneError, 0, 0);
            }
        }
    }
}
