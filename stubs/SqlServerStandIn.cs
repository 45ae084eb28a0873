// Stand-in for SQL Server, which can't be had here; it is not SQL Server. It listens on loopback,
// speaks the part of SQL Server's wire protocol (TDS 7.4) that the page's SqlClient calls send
// (PRELOGIN, LOGIN7 and sp_executesql RPCs), and runs each statement on a SQLite file through
// Mono.Data.Sqlite. Any user and password are accepted.
// Usage: mono SqlServerStandIn.exe PORT DATABASE-FILE SCHEMA-FILE
// The database file is created from the schema file when it is missing.

using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Mono.Data.Sqlite;

/// <summary>
/// Only PRELOGIN, LOGIN7 and RPC messages get a real answer here; a SQL batch (type 0x01), which
/// SQL Server would run, gets an error reply instead.
/// </summary>
public class SqlServerStandIn
{
    const int PacketSize = 4096;
    // SQL_Latin1_General_CP1_CI_AS: LCID 1033 with its comparison flags, sort id 52.
    static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
    static string connectionString;

    public static void Main(string[] args)
    {
        int port = int.Parse(args[0]);
        bool missing = !File.Exists(args[1]);
        connectionString = "Data Source=" + args[1] + ";Default Timeout=30";
        if (missing)
        {
            using (SqliteConnection db = new SqliteConnection(connectionString))
            using (SqliteCommand cmd = new SqliteCommand(File.ReadAllText(args[2]), db))
            {
                db.Open();
                cmd.ExecuteNonQuery();
            }
        }
        TcpListener listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Console.WriteLine("SQL Server stand-in on localhost:" + port + ", database " + args[1]);
        while (true)
        {
            TcpClient client = listener.AcceptTcpClient();
            Thread thread = new Thread(() => Serve(client));
            thread.IsBackground = true;
            thread.Start();
        }
    }

    // One client connection, served until the client closes it (a pooled connection is reused).
    static void Serve(TcpClient client)
    {
        try
        {
            using (client)
            using (SqliteConnection db = new SqliteConnection(connectionString))
            {
                db.Open();
                NetworkStream stream = client.GetStream();
                byte type;
                byte[] message;
                while ((message = ReadMessage(stream, out type)) != null)
                {
                    if (type == 0x12)
                        Send(stream, PreloginReply());
                    else if (type == 0x10)
                        Send(stream, LoginReply());
                    else if (type == 0x03)
                        Send(stream, Rpc(db, message));
                    else
                        Send(stream, Failure("The SQL Server stand-in does not serve TDS message type 0x" + type.ToString("X2") + "."));
                }
            }
        }
        catch (IOException)
        {
        }
    }

    // Reads the packets of one message (status bit 0x01 marks the last); null when the client closed.
    static byte[] ReadMessage(Stream stream, out byte type)
    {
        MemoryStream payload = new MemoryStream();
        byte[] header = new byte[8];
        type = 0;
        while (true)
        {
            if (!ReadFully(stream, header, 8))
                return null;
            type = header[0];
            int length = (header[2] << 8) | header[3];
            byte[] data = new byte[length - 8];
            if (!ReadFully(stream, data, data.Length))
                return null;
            payload.Write(data, 0, data.Length);
            if ((header[1] & 0x01) != 0)
                return payload.ToArray();
        }
    }

    static bool ReadFully(Stream stream, byte[] buffer, int count)
    {
        int done = 0;
        while (done < count)
        {
            int n = stream.Read(buffer, done, count - done);
            if (n <= 0)
                return false;
            done += n;
        }
        return true;
    }

    // Sends a reply as tabular result packets (type 0x04), split so that no packet exceeds 4 KB.
    static void Send(Stream stream, byte[] payload)
    {
        int offset = 0;
        byte id = 1;
        do
        {
            int count = Math.Min(PacketSize - 8, payload.Length - offset);
            bool last = offset + count == payload.Length;
            int length = count + 8;
            byte[] packet = new byte[length];
            packet[0] = 0x04;
            packet[1] = (byte)(last ? 0x01 : 0x00);
            packet[2] = (byte)(length >> 8);
            packet[3] = (byte)length;
            packet[6] = id++;
            Buffer.BlockCopy(payload, offset, packet, 8, count);
            stream.Write(packet, 0, length);
            offset += count;
        } while (offset < payload.Length);
        stream.Flush();
    }

    // PRELOGIN option table: VERSION, ENCRYPTION (0x02, not supported, so no TLS), INSTOPT,
    // THREADID, MARS off; each entry is token, offset and length (big-endian), then 0xFF.
    static byte[] PreloginReply()
    {
        byte[][] values = {
            new byte[] { 12, 0, 0x07, 0xD0, 0, 0 },
            new byte[] { 0x02 },
            new byte[] { 0x00 },
            new byte[] { 0, 0, 0, 0 },
            new byte[] { 0x00 }
        };
        MemoryStream reply = new MemoryStream();
        int offset = values.Length * 5 + 1;
        for (int i = 0; i < values.Length; i++)
        {
            reply.WriteByte((byte)i);
            reply.WriteByte((byte)(offset >> 8));
            reply.WriteByte((byte)offset);
            reply.WriteByte(0);
            reply.WriteByte((byte)values[i].Length);
            offset += values[i].Length;
        }
        reply.WriteByte(0xFF);
        foreach (byte[] value in values)
            reply.Write(value, 0, value.Length);
        return reply.ToArray();
    }

    // LOGINACK for TDS 7.4, the default collation (ENVCHANGE type 7), then DONE.
    static byte[] LoginReply()
    {
        MemoryStream reply = new MemoryStream();
        BinaryWriter w = new BinaryWriter(reply);
        string name = "SQL Server stand-in";
        w.Write((byte)0xAD);
        w.Write((ushort)(1 + 4 + 1 + name.Length * 2 + 4));
        w.Write((byte)0x01);
        w.Write(new byte[] { 0x74, 0x00, 0x00, 0x04 });
        WriteBVarChar(w, name);
        w.Write(new byte[] { 12, 0, 0x07, 0xD0 });
        w.Write((byte)0xE3);
        w.Write((ushort)(1 + 1 + Collation.Length + 1));
        w.Write((byte)7);
        w.Write((byte)Collation.Length);
        w.Write(Collation);
        w.Write((byte)0);
        WriteDone(w, 0xFD, 0, 0, 0);
        return reply.ToArray();
    }

    // An sp_executesql call: the statement, its declarations, then the named values.
    static byte[] Rpc(SqliteConnection db, byte[] m)
    {
        int p = BitConverter.ToInt32(m, 0);
        if (BitConverter.ToUInt16(m, p) != 0xFFFF || BitConverter.ToUInt16(m, p + 2) != 10)
            return Failure("The SQL Server stand-in serves sp_executesql only.");
        p += 6;
        List<string> names = new List<string>();
        List<object> values = new List<object>();
        while (p < m.Length)
        {
            int nameLength = m[p++];
            names.Add(Encoding.Unicode.GetString(m, p, nameLength * 2));
            p += nameLength * 2 + 1;
            byte type = m[p++];
            // Only NVARCHAR (0xE7) and INTN (0x26) parameters are read; any other parameter type,
            // which SQL Server would accept, ends the call with an error.
            if (type == 0xE7)
            {
                p += 2 + 5;
                int length = BitConverter.ToUInt16(m, p);
                p += 2;
                if (length == 0xFFFF)
                    values.Add(DBNull.Value);
                else
                {
                    values.Add(Encoding.Unicode.GetString(m, p, length));
                    p += length;
                }
            }
            else if (type == 0x26)
            {
                int length = m[p + 1];
                p += 2;
                long value = 0;
                for (int i = length - 1; i >= 0; i--)
                    value = (value << 8) | m[p + i];
                if (length > 0 && length < 8 && (m[p + length - 1] & 0x80) != 0)
                    value -= 1L << (length * 8);
                values.Add(length == 0 ? (object)DBNull.Value : value);
                p += length;
            }
            else
                return Failure("The SQL Server stand-in does not take parameters of TDS type 0x" + type.ToString("X2") + ".");
        }
        return Execute(db, (string)values[0], names, values);
    }

    static byte[] Execute(SqliteConnection db, string statement, List<string> names, List<object> values)
    {
        MemoryStream reply = new MemoryStream();
        BinaryWriter w = new BinaryWriter(reply);
        // The statement runs as SQLite SQL, so T-SQL that SQLite does not understand, such as a
        // select top 1, fails here though SQL Server would run it.
        string verb = statement.TrimStart().Split(' ', '\t', '\r', '\n')[0].ToLowerInvariant();
        ushort command = (ushort)(verb == "select" ? 0xC1 : verb == "insert" ? 0xC3 : verb == "delete" ? 0xC4 : verb == "update" ? 0xC5 : 0);
        try
        {
            using (SqliteCommand cmd = new SqliteCommand(statement, db))
            {
                // Starting at index 2 skips the statement and the declarations string, so the
                // declared parameter types are never applied, unlike SQL Server; SQLite binds each
                // value as it arrived.
                for (int i = 2; i < values.Count; i++)
                    cmd.Parameters.AddWithValue(names[i], values[i]);
                using (SqliteDataReader reader = cmd.ExecuteReader())
                {
                    long count = 0;
                    if (reader.FieldCount > 0)
                    {
                        // Every column as a nullable NVARCHAR(4000).
                        w.Write((byte)0x81);
                        w.Write((ushort)reader.FieldCount);
                        for (int i = 0; i < reader.FieldCount; i++)
                        {
                            w.Write((uint)0);
                            w.Write((ushort)0x0001);
                            w.Write((byte)0xE7);
                            w.Write((ushort)8000);
                            w.Write(Collation);
                            WriteBVarChar(w, reader.GetName(i));
                        }
                        while (reader.Read())
                        {
                            w.Write((byte)0xD1);
                            for (int i = 0; i < reader.FieldCount; i++)
                            {
                                if (reader.IsDBNull(i))
                                {
                                    w.Write((ushort)0xFFFF);
                                    continue;
                                }
                                byte[] text = Encoding.Unicode.GetBytes(Convert.ToString(reader.GetValue(i), CultureInfo.InvariantCulture));
                                w.Write((ushort)text.Length);
                                w.Write(text);
                            }
                            count++;
                        }
                    }
                    else
                        count = reader.RecordsAffected;
                    WriteDone(w, 0xFF, 0x10, command, count);
                }
            }
        }
        catch (SqliteException ex)
        {
            return Failure(ex.Message);
        }
        w.Write((byte)0x79);
        w.Write(0);
        WriteDone(w, 0xFE, 0, 0, 0);
        return reply.ToArray();
    }

    // An ERROR token (class 16, so SqlClient throws a SqlException with the message), then DONE
    // with its error bit.
    static byte[] Failure(string message)
    {
        MemoryStream reply = new MemoryStream();
        BinaryWriter w = new BinaryWriter(reply);
        string server = "localhost";
        w.Write((byte)0xAA);
        w.Write((ushort)(4 + 1 + 1 + 2 + message.Length * 2 + 1 + server.Length * 2 + 1 + 4));
        // Every error carries number 50000 and state 1 rather than the number SQL Server would
        // give for that fault, so SqlException.Number always reads 50000.
        w.Write(50000);
        w.Write((byte)1);
        w.Write((byte)16);
        w.Write((ushort)message.Length);
        w.Write(Encoding.Unicode.GetBytes(message));
        WriteBVarChar(w, server);
        WriteBVarChar(w, "");
        w.Write(0);
        WriteDone(w, 0xFD, 0x02, 0, 0);
        return reply.ToArray();
    }

    static void WriteBVarChar(BinaryWriter w, string text)
    {
        w.Write((byte)text.Length);
        w.Write(Encoding.Unicode.GetBytes(text));
    }

    // DONE (0xFD), DONEPROC (0xFE) or DONEINPROC (0xFF): status, current command, 8-byte row count.
    static void WriteDone(BinaryWriter w, byte token, ushort status, ushort command, long count)
    {
        w.Write(token);
        w.Write(status);
        w.Write(command);
        w.Write(count);
    }
}
