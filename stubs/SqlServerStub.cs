// Stand-in for the data cloud's SQL Server: a small TDS 7.4 server on loopback that checks the
// login it is given and hands each SQL batch, or sp_executesql call, on to an in-memory SQLite
// database (Mono.Data.Sqlite) seeded at start from sql/<database>.sql. No TLS: PRELOGIN answers
// that encryption is not supported.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Mono.Data.Sqlite;

namespace GarvidexStubs
{
    class SqlServerStub
    {
        const int PacketSize = 4096;
        // Latin1_General_CI_AS, sent as the default collation and with each NVARCHAR column.
        static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };

        readonly Dictionary<string, string> logins;
        readonly Dictionary<string, SqliteConnection> databases = new Dictionary<string, SqliteConnection>(StringComparer.OrdinalIgnoreCase);

        public SqlServerStub(Dictionary<string, string> logins, string sqlFolder)
        {
            this.logins = logins;
            foreach (string file in Directory.GetFiles(sqlFolder, "*.sql"))
            {
                SqliteConnection db = new SqliteConnection("Data Source=:memory:");
                db.Open();
                using (SqliteCommand seed = new SqliteCommand(File.ReadAllText(file), db))
                    seed.ExecuteNonQuery();
                databases[Path.GetFileNameWithoutExtension(file)] = db;
            }
        }

        public void Start(int port)
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            new Thread(() =>
            {
                while (true)
                {
                    TcpClient client = listener.AcceptTcpClient();
                    new Thread(() => Serve(client)) { IsBackground = true }.Start();
                }
            }) { IsBackground = true }.Start();
        }

        void Serve(TcpClient client)
        {
            using (client)
            using (NetworkStream stream = client.GetStream())
            {
                SqliteConnection db = null;
                byte type;
                byte[] message;
                try
                {
                    while ((message = Read(stream, out type)) != null)
                    {
                        MemoryStream reply = new MemoryStream();
                        BinaryWriter w = new BinaryWriter(reply);
                        try
                        {
                            if (type == 0x12)
                                PreLogin(w);
                            else if (type == 0x10)
                                db = Login(message, w);
                            else if (type == 0x01 && db != null)
                                Execute(db, Encoding.Unicode.GetString(message, BitConverter.ToInt32(message, 0), message.Length - BitConverter.ToInt32(message, 0)), null, w);
                            else if (type == 0x03 && db != null)
                                Rpc(db, message, w);
                            else
                                throw new NotSupportedException("The SQL Server stand-in does not serve this request (TDS packet type " + type + ").");
                        }
                        catch (Exception ex) when (!(ex is IOException))
                        {
                            reply.SetLength(0);
                            // Every failure, SQLite's own included, comes back as error 40000 at
                            // severity 16, not the number SQL Server gives that kind of error.
                            Error(w, 40000, 16, ex.Message);
                        }
                        Send(stream, reply.ToArray());
                    }
                }
                catch (IOException)
                {
                    // The client went away.
                }
            }
        }

        /// <summary>
        /// Reads one TDS message, however many packets it spans; null at the end of the stream.
        /// </summary>
        static byte[] Read(Stream stream, out byte type)
        {
            MemoryStream message = new MemoryStream();
            byte[] header = new byte[8];
            type = 0;
            do
            {
                if (!ReadFully(stream, header))
                    return null;
                type = header[0];
                byte[] payload = new byte[((header[2] << 8) | header[3]) - 8];
                if (!ReadFully(stream, payload))
                    return null;
                message.Write(payload, 0, payload.Length);
            } while ((header[1] & 0x01) == 0);
            return message.ToArray();
        }

        static bool ReadFully(Stream stream, byte[] buffer)
        {
            for (int read = 0, n; read < buffer.Length; read += n)
                if ((n = stream.Read(buffer, read, buffer.Length - read)) == 0)
                    return false;
            return true;
        }

        /// <summary>
        /// Sends a tabular result, split into packets.
        /// </summary>
        static void Send(Stream stream, byte[] data)
        {
            int offset = 0;
            byte packetId = 1;
            do
            {
                int length = Math.Min(PacketSize - 8, data.Length - offset);
                bool last = offset + length == data.Length;
                byte[] header = { 0x04, (byte)(last ? 0x01 : 0x00), (byte)((length + 8) >> 8), (byte)(length + 8), 0, 0, packetId++, 0 };
                stream.Write(header, 0, 8);
                stream.Write(data, offset, length);
                offset += length;
            } while (offset < data.Length);
        }

        static void PreLogin(BinaryWriter w)
        {
            // Options VERSION, ENCRYPTION (not supported), INSTOPT and MARS, then their data.
            byte[][] data = { new byte[] { 16, 0, 0x03, 0xE8, 0, 0 }, new byte[] { 0x02 }, new byte[] { 0 }, new byte[] { 0 } };
            byte[] tokens = { 0x00, 0x01, 0x02, 0x04 };
            int offset = tokens.Length * 5 + 1;
            for (int i = 0; i < tokens.Length; offset += data[i].Length, i++)
                w.Write(new byte[] { tokens[i], (byte)(offset >> 8), (byte)offset, 0, (byte)data[i].Length });
            w.Write((byte)0xFF);
            foreach (byte[] d in data)
                w.Write(d);
        }

        /// <summary>
        /// Checks LOGIN7's user, password and database; returns the database, or null when refused.
        /// </summary>
        SqliteConnection Login(byte[] m, BinaryWriter w)
        {
            Func<int, string> field = at => Encoding.Unicode.GetString(m, BitConverter.ToUInt16(m, at), BitConverter.ToUInt16(m, at + 2) * 2);
            string user = field(40), database = field(68);
            byte[] password = new byte[BitConverter.ToUInt16(m, 46) * 2];
            for (int i = 0; i < password.Length; i++)
            {
                int b = m[BitConverter.ToUInt16(m, 44) + i] ^ 0xA5;
                password[i] = (byte)((b << 4) | (b >> 4));
            }

            string expected;
            SqliteConnection db;
            if (!logins.TryGetValue(user, out expected) || expected != Encoding.Unicode.GetString(password) || !databases.TryGetValue(database, out db))
            {
                Error(w, 18456, 14, "Login failed for user '" + user + "'.");
                return null;
            }
            Token(w, 0xE3, t => { t.Write((byte)1); BVarChar(t, database); BVarChar(t, ""); });
            Token(w, 0xE3, t => { t.Write((byte)7); t.Write((byte)Collation.Length); t.Write(Collation); t.Write((byte)0); });
            Token(w, 0xAD, t => { t.Write((byte)1); t.Write(new byte[] { 0x74, 0, 0, 0x04 }); BVarChar(t, "Garvidex stand-in"); t.Write(new byte[] { 16, 0, 0x03, 0xE8 }); });
            Done(w, 0x00, 0);
            return db;
        }

        /// <summary>
        /// Runs an sp_executesql call: its statement, with the named parameters that follow the
        /// declaration list.
        /// </summary>
        void Rpc(SqliteConnection db, byte[] m, BinaryWriter w)
        {
            BinaryReader r = new BinaryReader(new MemoryStream(m));
            r.BaseStream.Position = BitConverter.ToInt32(m, 0);
            ushort nameLength = r.ReadUInt16();
            string procedure = nameLength == 0xFFFF ? (r.ReadUInt16() == 10 ? "sp_executesql" : "") : Encoding.Unicode.GetString(r.ReadBytes(nameLength * 2));
            r.ReadUInt16();
            // Only sp_executesql is run; SQL Server runs any procedure sent by RPC.
            if (procedure != "sp_executesql")
                throw new NotSupportedException("The SQL Server stand-in serves sp_executesql only.");
            List<SqliteParameter> parameters = new List<SqliteParameter>();
            while (r.BaseStream.Position < m.Length)
            {
                string name = Encoding.Unicode.GetString(r.ReadBytes(r.ReadByte() * 2));
                r.ReadByte();
                byte dataType = r.ReadByte();
                object value;
                // Only NVARCHAR, NCHAR and nullable int parameters are read; SQL Server takes
                // every TDS type.
                if (dataType == 0xE7 || dataType == 0xEF)
                {
                    ushort maxLength = r.ReadUInt16();
                    r.ReadBytes(5);
                    value = maxLength == 0xFFFF ? ReadPlp(r) : ReadShortText(r);
                }
                else if (dataType == 0x26)
                {
                    r.ReadByte();
                    byte length = r.ReadByte();
                    value = length == 0 ? (object)DBNull.Value : length == 1 ? r.ReadByte() : length == 2 ? r.ReadInt16() : length == 4 ? r.ReadInt32() : (object)r.ReadInt64();
                }
                else
                    throw new NotSupportedException("The SQL Server stand-in does not take parameters of TDS type 0x" + dataType.ToString("X2") + ".");
                parameters.Add(new SqliteParameter(name, value));
            }
            Execute(db, (string)parameters[0].Value, parameters.GetRange(2, parameters.Count - 2), w);
        }

        static object ReadShortText(BinaryReader r)
        {
            ushort length = r.ReadUInt16();
            return length == 0xFFFF ? (object)DBNull.Value : Encoding.Unicode.GetString(r.ReadBytes(length));
        }

        static object ReadPlp(BinaryReader r)
        {
            if (r.ReadUInt64() == ulong.MaxValue)
                return DBNull.Value;
            MemoryStream text = new MemoryStream();
            for (uint chunk; (chunk = r.ReadUInt32()) != 0; )
                text.Write(r.ReadBytes((int)chunk), 0, (int)chunk);
            return Encoding.Unicode.GetString(text.ToArray());
        }

        /// <summary>
        /// Runs sql on SQLite and writes its rows as NVARCHAR columns.
        /// </summary>
        static void Execute(SqliteConnection db, string sql, List<SqliteParameter> parameters, BinaryWriter w)
        {
            lock (db)
            {
                using (SqliteCommand cmd = new SqliteCommand(sql, db))
                {
                    if (parameters != null)
                        cmd.Parameters.AddRange(parameters.ToArray());
                    using (SqliteDataReader reader = cmd.ExecuteReader())
                    {
                        long rows = 0;
                        if (reader.FieldCount > 0)
                        {
                            // Every column goes out as NVARCHAR text in the invariant culture,
                            // whatever SQLite holds; SQL Server sends each column in its own type.
                            w.Write((byte)0x81);
                            w.Write((ushort)reader.FieldCount);
                            for (int i = 0; i < reader.FieldCount; i++)
                            {
                                w.Write(0);
                                w.Write((ushort)0x0001);
                                w.Write((byte)0xE7);
                                w.Write((ushort)8000);
                                w.Write(Collation);
                                BVarChar(w, reader.GetName(i));
                            }
                            for (; reader.Read(); rows++)
                            {
                                w.Write((byte)0xD1);
                                for (int i = 0; i < reader.FieldCount; i++)
                                {
                                    if (reader.IsDBNull(i))
                                    {
                                        w.Write((ushort)0xFFFF);
                                        continue;
                                    }
                                    byte[] value = Encoding.Unicode.GetBytes(Convert.ToString(reader.GetValue(i), CultureInfo.InvariantCulture));
                                    w.Write((ushort)value.Length);
                                    w.Write(value);
                                }
                            }
                        }
                        else
                            rows = Math.Max(0, reader.RecordsAffected);
                        Done(w, 0x10, rows);
                    }
                }
            }
        }

        /// <summary>
        /// Writes a token with a 2-byte length before its body.
        /// </summary>
        static void Token(BinaryWriter w, byte token, Action<BinaryWriter> body)
        {
            w.Write(token);
            MemoryStream buffer = new MemoryStream();
            body(new BinaryWriter(buffer));
            w.Write((ushort)buffer.Length);
            w.Write(buffer.ToArray());
        }

        static void BVarChar(BinaryWriter w, string text)
        {
            w.Write((byte)text.Length);
            w.Write(Encoding.Unicode.GetBytes(text));
        }

        static void Done(BinaryWriter w, ushort status, long rows)
        {
            w.Write((byte)0xFD);
            w.Write(status);
            w.Write((ushort)0xC1);
            w.Write(rows);
        }

        /// <summary>
        /// An ERROR token, then a DONE with the error flag, which SqlClient raises as a SqlException.
        /// </summary>
        static void Error(BinaryWriter w, int number, byte severity, string message)
        {
            Token(w, 0xAA, t =>
            {
                t.Write(number);
                t.Write((byte)1);
                t.Write(severity);
                t.Write((ushort)message.Length);
                t.Write(Encoding.Unicode.GetBytes(message));
                BVarChar(t, "GARVIDEX-STUB");
                BVarChar(t, "");
                t.Write(1);
            });
            Done(w, 0x02, 0);
        }
    }
}
