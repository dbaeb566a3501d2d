// A stand-in for SQL Server, for the tests and the example only: a small TDS listener on the host and port
// of a connection string's Data Source that hands every statement to an in-memory SQLite database. It
// speaks only what SqlClient sends for SiteUser's calls: prelogin, login, SQL batches, and sp_executesql
// with NVARCHAR and INTN parameters. Every column is answered as NVARCHAR.
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Microsoft.Data.Sqlite;

namespace SqlServer
{
    /// <summary>
    /// Listens for SqlClient connections and runs their statements on one SQLite database that lives
    /// as long as this server.
    /// </summary>
    public sealed class TdsServer : IDisposable
    {
        static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };

        readonly TcpListener listener;
        readonly SqliteConnection database = new SqliteConnection("Data Source=:memory:");

        /// <summary>
        /// Starts listening on the Data Source ("host,port") of the given SqlClient connection string.
        /// </summary>
        public TdsServer(string connectionString)
        {
            string[] source = new SqlConnectionStringBuilder(connectionString).DataSource.Split(',');
            listener = new TcpListener(Dns.GetHostAddresses(source[0].Trim())[0], source.Length > 1 ? int.Parse(source[1]) : 1433);
            database.Open();
            listener.Start();
            new Thread(Accept) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            listener.Stop();
            lock (database)
            {
                database.Dispose();
            }
        }

        void Accept()
        {
            try
            {
                while (true)
                {
                    TcpClient client = listener.AcceptTcpClient();
                    new Thread(() => Serve(client)) { IsBackground = true }.Start();
                }
            }
            catch (SocketException)
            {
                // the listener was stopped
            }
        }

        void Serve(TcpClient client)
        {
            using (client)
            using (NetworkStream stream = client.GetStream())
            {
                try
                {
                    byte type;
                    byte[] message;
                    while ((message = Receive(stream, out type)) != null)
                    {
                        var reply = new BinaryWriter(new MemoryStream());
                        if (type == 0x12)
                            PreLogin(reply);
                        else if (type == 0x10)
                            Login(reply);
                        else if (type == 0x01)
                        {
                            int headers = BitConverter.ToInt32(message, 0);
                            Execute(Encoding.Unicode.GetString(message, headers, message.Length - headers), new KeyValuePair<string, object>[0], reply);
                        }
                        else if (type == 0x03)
                            Rpc(message, reply);
                        else
                            continue;
                        Send(stream, ((MemoryStream)reply.BaseStream).ToArray());
                    }
                }
                catch (IOException)
                {
                    // the client went away
                }
            }
        }

        /// <summary>
        /// Reads one message, which may span several packets; null when the client closed.
        /// </summary>
        static byte[] Receive(Stream stream, out byte type)
        {
            var message = new MemoryStream();
            byte[] header = new byte[8];
            do
            {
                type = 0;
                if (!Fill(stream, header))
                    return null;
                type = header[0];
                byte[] body = new byte[(header[2] << 8 | header[3]) - 8];
                if (!Fill(stream, body))
                    return null;
                message.Write(body, 0, body.Length);
            } while ((header[1] & 0x01) == 0);
            return message.ToArray();
        }

        static bool Fill(Stream stream, byte[] buffer)
        {
            for (int done = 0, read; done < buffer.Length; done += read)
            {
                if ((read = stream.Read(buffer, done, buffer.Length - done)) == 0)
                    return false;
            }
            return true;
        }

        static void Send(Stream stream, byte[] data)
        {
            int offset = 0;
            byte packet = 1;
            do
            {
                int length = Math.Min(4088, data.Length - offset);
                bool last = offset + length == data.Length;
                byte[] header = { 0x04, (byte)(last ? 0x01 : 0x00), (byte)((length + 8) >> 8), (byte)(length + 8), 0, 0, packet++, 0 };
                stream.Write(header, 0, header.Length);
                stream.Write(data, offset, length);
                offset += length;
            } while (offset < data.Length);
        }

        static void PreLogin(BinaryWriter w)
        {
            // VERSION, ENCRYPTION (0x02: not supported), INSTOPT, THREADID, MARS (off)
            byte[][] options = { new byte[] { 15, 0, 0, 0, 0, 0 }, new byte[] { 0x02 }, new byte[] { 0 }, new byte[4], new byte[] { 0 } };
            int offset = options.Length * 5 + 1;
            for (byte token = 0; token < options.Length; token++)
            {
                w.Write(new[] { token, (byte)(offset >> 8), (byte)offset, (byte)0, (byte)options[token].Length });
                offset += options[token].Length;
            }
            w.Write((byte)0xFF);
            foreach (byte[] option in options)
                w.Write(option);
        }

        /// <summary>
        /// Any login is accepted without looking at the user name or password, unlike SQL Server,
        /// which checks them.
        /// </summary>
        static void Login(BinaryWriter w)
        {
            // ENVCHANGE: the SQL collation
            w.Write((byte)0xE3);
            w.Write((ushort)8);
            w.Write((byte)7);
            w.Write((byte)Collation.Length);
            w.Write(Collation);
            w.Write((byte)0);
            // LOGINACK: TDS 7.4
            string program = "SqlServer stand-in";
            w.Write((byte)0xAD);
            w.Write((ushort)(1 + 4 + 1 + program.Length * 2 + 4));
            w.Write((byte)1);
            w.Write(new byte[] { 0x74, 0x00, 0x00, 0x04 });
            WriteName(w, program);
            w.Write(new byte[] { 1, 0, 0, 0 });
            Done(w, 0, 0);
        }

        /// <summary>
        /// sp_executesql: the statement, its parameter declarations, then the caller's values.
        /// </summary>
        void Rpc(byte[] message, BinaryWriter w)
        {
            var r = new BinaryReader(new MemoryStream(message));
            // The RPC is read as a call by procedure id and its parameters are run as
            // sp_executesql, whichever procedure the request names, while SQL Server runs the
            // procedure that is named.
            r.ReadBytes(r.ReadInt32() - 4);
            r.ReadBytes(6);
            var values = new List<KeyValuePair<string, object>>();
            while (r.BaseStream.Position < r.BaseStream.Length)
            {
                string name = Encoding.Unicode.GetString(r.ReadBytes(r.ReadByte() * 2));
                r.ReadByte();
                values.Add(new KeyValuePair<string, object>(name, ReadValue(r)));
            }
            // The parameter declarations are skipped, so values bind by name to SQLite as they
            // came, where SQL Server converts each value to its declared type.
            Execute((string)values[0].Value, values.Skip(2), w);
        }

        static object ReadValue(BinaryReader r)
        {
            byte type = r.ReadByte();
            if (type == 0x26)
            {
                r.ReadByte();
                switch (r.ReadByte())
                {
                    case 0: return null;
                    case 1: return r.ReadByte();
                    case 2: return r.ReadInt16();
                    case 4: return r.ReadInt32();
                    default: return r.ReadInt64();
                }
            }
            if (type != 0xE7)
                throw new IOException("Parameter type 0x" + type.ToString("X2") + " is not supported.");
            ushort max = r.ReadUInt16();
            r.ReadBytes(Collation.Length);
            if (max != 0xFFFF)
            {
                ushort length = r.ReadUInt16();
                return length == 0xFFFF ? null : Encoding.Unicode.GetString(r.ReadBytes(length));
            }
            if (r.ReadUInt64() == ulong.MaxValue)
                return null;
            var text = new MemoryStream();
            for (int length; (length = r.ReadInt32()) != 0;)
                text.Write(r.ReadBytes(length), 0, length);
            return Encoding.Unicode.GetString(text.ToArray());
        }

        void Execute(string sql, IEnumerable<KeyValuePair<string, object>> parameters, BinaryWriter w)
        {
            lock (database)
            {
                try
                {
                    using (var command = new SqliteCommand(sql, database))
                    {
                        foreach (var parameter in parameters)
                            command.Parameters.AddWithValue(parameter.Key, parameter.Value ?? DBNull.Value);
                        using (SqliteDataReader reader = command.ExecuteReader())
                        {
                            bool result = reader.FieldCount > 0;
                            long rows = 0;
                            if (result)
                            {
                                WriteColumns(w, reader);
                                for (; reader.Read(); rows++)
                                    WriteRow(w, reader);
                            }
                            // Only the first result set is sent; any further ones are read past
                            // and lost, while SQL Server returns every result set of a batch.
                            while (reader.NextResult())
                            {
                            }
                            Done(w, 0x10, result ? rows : Math.Max(0, reader.RecordsAffected));
                        }
                    }
                }
                catch (SqliteException ex)
                {
                    // Every SQLite failure comes back as error number 50000 with severity 16 and
                    // SQLite's own message, not the number and text SQL Server gives for that kind
                    // of error.
                    w.BaseStream.SetLength(0);
                    WriteError(w, ex.Message);
                }
            }
        }

        static void WriteColumns(BinaryWriter w, SqliteDataReader reader)
        {
            w.Write((byte)0x81);
            w.Write((ushort)reader.FieldCount);
            for (int i = 0; i < reader.FieldCount; i++)
            {
                w.Write(0);
                w.Write((ushort)0x0001);
                w.Write((byte)0xE7);
                w.Write((ushort)8000);
                w.Write(Collation);
                WriteName(w, reader.GetName(i));
            }
        }

        static void WriteRow(BinaryWriter w, SqliteDataReader reader)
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

        static void WriteError(BinaryWriter w, string message)
        {
            string server = "SqlServer stand-in";
            w.Write((byte)0xAA);
            w.Write((ushort)(4 + 1 + 1 + 2 + message.Length * 2 + 1 + server.Length * 2 + 1 + 4));
            w.Write(50000);
            w.Write((byte)1);
            w.Write((byte)16);
            w.Write((ushort)message.Length);
            w.Write(Encoding.Unicode.GetBytes(message));
            WriteName(w, server);
            w.Write((byte)0);
            w.Write(1);
            Done(w, 0x02, 0);
        }

        static void WriteName(BinaryWriter w, string name)
        {
            w.Write((byte)name.Length);
            w.Write(Encoding.Unicode.GetBytes(name));
        }

        static void Done(BinaryWriter w, ushort status, long rows)
        {
            w.Write((byte)0xFD);
            w.Write(status);
            w.Write((ushort)0);
            w.Write(rows);
        }
    }
}
