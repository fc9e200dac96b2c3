// Stand-in for Microsoft SQL Server: writes the TDS response tokens (login, result sets, DONE,
// errors) and sends them as tabular-result packets.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace SqlServerStub
{
    internal sealed class TdsWriter
    {
        public const int PacketSize = 4096;
        public const ushort DoneMore = 0x01, DoneError = 0x02, DoneCount = 0x10;
        public const byte Done = 0xFD, DoneProc = 0xFE, DoneInProc = 0xFF;
        // SQL_Latin1_General_CP1_CI_AS: LCID 0x0409, case/kana/width-insensitive, sort id 52 (code page 1252).
        private static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };

        private readonly MemoryStream buffer = new MemoryStream();
        private readonly BinaryWriter w;

        public TdsWriter()
        {
            w = new BinaryWriter(buffer, Encoding.Unicode);
        }

        public void Bytes(params byte[] bytes)
        {
            w.Write(bytes);
        }

        private void BVarChar(string s)
        {
            w.Write((byte)s.Length);
            w.Write(Encoding.Unicode.GetBytes(s));
        }

        public void EnvChange(byte type, string newValue, string oldValue)
        {
            w.Write((byte)0xE3);
            w.Write((ushort)(3 + 2 * (newValue.Length + oldValue.Length)));
            w.Write(type);
            BVarChar(newValue);
            BVarChar(oldValue);
        }

        public void CollationChange()
        {
            w.Write((byte)0xE3);
            w.Write((ushort)8);
            w.Write((byte)7);
            w.Write((byte)5);
            w.Write(Collation);
            w.Write((byte)0);
        }

        public void LoginAck()
        {
            const string name = "Microsoft SQL Server";
            w.Write((byte)0xAD);
            w.Write((ushort)(10 + 2 * name.Length));
            w.Write((byte)1);                      // SQL_TSQL
            w.Write(new byte[] { 0x74, 0, 0, 4 }); // TDS 7.4, high byte first
            BVarChar(name);
            w.Write(new byte[] { 15, 0, 0x07, 0xD0 });
        }

        public void Error(string message)
        {
            w.Write((byte)0xAA);
            w.Write((ushort)(4 + 1 + 1 + 2 + 2 * message.Length + 1 + 1 + 4));
            w.Write(50000);
            w.Write((byte)1);  // state
            w.Write((byte)16); // class: an error the user can correct
            w.Write((ushort)message.Length);
            w.Write(Encoding.Unicode.GetBytes(message));
            w.Write((byte)0);
            w.Write((byte)0);
            w.Write(0);
        }

        public void DoneToken(byte token, ushort status, ushort curCmd, long count)
        {
            w.Write(token);
            w.Write(status);
            w.Write(curCmd);
            w.Write(count);
        }

        public void ReturnStatus(int value)
        {
            w.Write((byte)0x79);
            w.Write(value);
        }

        /// <summary>
        /// COLMETADATA and ROW tokens. Each column's type follows its values (or, with no value, SQLite's
        /// declared type): intN or varbinary(max) when all its non-null values
        /// are of one such kind, else nvarchar(max).
        /// </summary>
        public void ResultSet(string[] names, Type[] declared, List<object[]> rows)
        {
            w.Write((byte)0x81);
            w.Write((ushort)names.Length);
            byte[] kinds = new byte[names.Length];
            for (int c = 0; c < names.Length; c++)
            {
                kinds[c] = ColumnKind(rows, c, declared[c]);
                w.Write(0);          // user type
                // Every column is reported nullable in this stub, unlike SQL Server, which reports
                // each column's own nullability.
                w.Write((ushort)1);  // nullable
                switch (kinds[c])
                {
                    case 1: case 2: case 4: case 8: Bytes(0x26, kinds[c]); break;
                    case 0xA5: Bytes(0xA5, 0xFF, 0xFF); break;
                    default: Bytes(0xE7, 0xFF, 0xFF); w.Write(Collation); break;
                }
                BVarChar(names[c]);
            }
            foreach (object[] row in rows)
            {
                w.Write((byte)0xD1);
                for (int c = 0; c < names.Length; c++)
                {
                    object v = row[c];
                    if (kinds[c] == 0xE7 || kinds[c] == 0xA5)
                    {
                        Plp(v == null ? null : v as byte[] ?? Encoding.Unicode.GetBytes(Convert.ToString(v, CultureInfo.InvariantCulture)));
                    }
                    else if (v == null)
                    {
                        w.Write((byte)0);
                    }
                    else
                    {
                        w.Write(kinds[c]);
                        w.Write(BitConverter.GetBytes(Convert.ToInt64(v)), 0, kinds[c]);
                    }
                }
            }
        }

        private static byte ColumnKind(List<object[]> rows, int c, Type declared)
        {
            Type type = null;
            bool fitsInt = true;
            foreach (object[] row in rows)
            {
                if (row[c] == null) continue;
                if (type != null && type != row[c].GetType()) return 0xE7;
                type = row[c].GetType();
                if (type == typeof(long)) fitsInt &= (long)row[c] >= int.MinValue && (long)row[c] <= int.MaxValue;
            }
            type = type ?? declared;
            if (type == typeof(long)) return fitsInt ? (byte)4 : (byte)8;
            if (type == typeof(int)) return 4;
            if (type == typeof(short)) return 2;
            if (type == typeof(byte)) return 1;
            if (type == typeof(byte[])) return 0xA5;
            return 0xE7;
        }

        private void Plp(byte[] data)
        {
            if (data == null)
            {
                w.Write(ulong.MaxValue);
                return;
            }
            w.Write((ulong)data.Length);
            if (data.Length > 0)
            {
                w.Write(data.Length);
                w.Write(data);
            }
            w.Write(0);
        }

        /// <summary>Sends what was written as one message of the given packet type, then starts afresh.</summary>
        public void Send(Stream stream, byte packetType)
        {
            byte[] data = buffer.ToArray();
            buffer.SetLength(0);
            int offset = 0;
            byte packetId = 1;
            do
            {
                int n = Math.Min(PacketSize - 8, data.Length - offset);
                bool last = offset + n == data.Length;
                // The SPID in this stub's packet header is always 0, whereas SQL Server puts the
                // session's SPID there.
                stream.Write(new byte[] { packetType, last ? (byte)1 : (byte)0, (byte)((n + 8) >> 8), (byte)(n + 8), 0, 0, packetId++, 0 }, 0, 8);
                stream.Write(data, offset, n);
                offset += n;
            }
            while (offset < data.Length);
            stream.Flush();
        }
    }
}
