// The SQL Server stand-in. SQL Server can't be had on this machine, so this small program listens
// on 127.0.0.1 and speaks just enough TDS 7.4 for the site's SqlClient: pre-login without
// encryption, any login, and RPC calls of stored procedures with NVarChar and Float parameters.
// Each call runs as the PostgreSQL function of the same name, its parameters passed by name; the
// rows come back as one result set, and PostgreSQL's error as a TDS error (a SqlException).
// Usage: SqlServer <port> <Npgsql connection string>
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Npgsql;

var listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
listener.Start();
while (true)
{
    var client = await listener.AcceptTcpClientAsync();
    _ = Task.Run(() => Serve(client, args[1]));
}

static void Serve(TcpClient client, string strPgConn)
{
    using (client)
    using (var stream = client.GetStream())
    {
        try
        {
            while (true)
            {
                byte[] body = ReadMessage(stream, out byte type);
                var w = new BinaryWriter(new MemoryStream(), Encoding.Unicode);
                if (type == 0x12) PreLogin(w);
                else if (type == 0x10) LoginAck(w);
                else if (type == 0x03) Rpc(w, body, strPgConn);
                else Done(w, Error(w, "Only RPC calls are served here."));
                Send(stream, ((MemoryStream)w.BaseStream).ToArray());
            }
        }
        catch (EndOfStreamException) { }
        catch (IOException) { }
    }
}

// A message is one or more packets; the last has the end-of-message bit (1) in its status.
static byte[] ReadMessage(Stream stream, out byte type)
{
    var body = new MemoryStream();
    byte[] header = new byte[8];
    do
    {
        stream.ReadExactly(header);
        byte[] part = new byte[(header[2] << 8 | header[3]) - 8];
        stream.ReadExactly(part);
        body.Write(part);
    } while ((header[1] & 1) == 0);
    type = header[0];
    return body.ToArray();
}

static void Send(Stream stream, byte[] data)
{
    const int iMax = 4096 - 8;
    byte packetId = 1;
    for (int i = 0; i == 0 || i < data.Length; i += iMax)
    {
        int n = Math.Min(iMax, data.Length - i);
        bool last = i + n >= data.Length;
        stream.Write([0x04, (byte)(last ? 1 : 0), (byte)((n + 8) >> 8), (byte)(n + 8), 0, 0, packetId++, 0]);
        stream.Write(data, i, n);
    }
}

// Options VERSION and ENCRYPTION (2: not supported), then the terminator.
static void PreLogin(BinaryWriter w)
{
    w.Write([0x00, 0, 11, 0, 6, 0x01, 0, 17, 0, 1, 0xFF, 16, 0, 0, 0, 0, 0, 0x02]);
}

static void LoginAck(BinaryWriter w)
{
    EnvChange(w, 1, BVarChar("BUS_demo"));
    EnvChange(w, 7, [5, 0x09, 0x04, 0xD0, 0x00, 0x34]);   // SQL_Latin1_General_CP1_CI_AS
    byte[] name = BVarChar("SqlServer stand-in");
    w.Write((byte)0xAD);
    w.Write((ushort)(1 + 4 + name.Length + 4));
    w.Write([1, 0x74, 0x00, 0x00, 0x04]);   // interface, TDS 7.4 (big-endian)
    w.Write(name);
    w.Write([16, 0, 0, 0]);
    Done(w, 0);
}

static void EnvChange(BinaryWriter w, byte type, byte[] newValue)
{
    w.Write((byte)0xE3);
    w.Write((ushort)(1 + newValue.Length + 1));
    w.Write(type);
    w.Write(newValue);
    w.Write((byte)0);
}

static byte[] BVarChar(string s)
{
    return [(byte)s.Length, .. Encoding.Unicode.GetBytes(s)];
}

static void Done(BinaryWriter w, ushort status, long rows = 0)
{
    w.Write((byte)0xFD);
    w.Write(status);
    w.Write((ushort)0);
    w.Write(rows);
}

// An ERROR token; returns the DONE status that goes with it.
static ushort Error(BinaryWriter w, string message)
{
    byte[] server = BVarChar("127.0.0.1");
    w.Write((byte)0xAA);
    w.Write((ushort)(4 + 1 + 1 + 2 + message.Length * 2 + server.Length + 1 + 4));
    w.Write(50000);
    w.Write([1, 16]);   // state, class
    w.Write((ushort)message.Length);
    w.Write(Encoding.Unicode.GetBytes(message));
    w.Write(server);
    w.Write([0, 0, 0, 0, 0]);   // no procedure name, line 0
    return 0x02;
}

static void Rpc(BinaryWriter w, byte[] body, string strPgConn)
{
    int p = BitConverter.ToInt32(body, 0);   // past ALL_HEADERS
    int iNameLength = BitConverter.ToUInt16(body, p);
    string strProc = Encoding.Unicode.GetString(body, p + 2, iNameLength * 2);
    p += 2 + iNameLength * 2 + 2;   // the name and its option flags
    var names = new List<string>();
    var values = new List<object>();
    while (p < body.Length)
    {
        names.Add(Encoding.Unicode.GetString(body, p + 1, body[p] * 2).TrimStart('@'));
        p += 1 + body[p] * 2 + 1;   // the name and its status flags
        byte type = body[p++];
        if (type == 0xE7)   // NVARCHAR: max length, collation, length, UTF-16 text
        {
            int n = BitConverter.ToUInt16(body, p + 7);
            values.Add(n == 0xFFFF ? null : Encoding.Unicode.GetString(body, p + 9, n));
            p += 9 + (n == 0xFFFF ? 0 : n);
        }
        else if (type == 0x6D)   // FLTN: max length, length, value
        {
            int n = body[p + 1];
            values.Add(n == 0 ? null : n == 8 ? BitConverter.ToDouble(body, p + 2) : BitConverter.ToSingle(body, p + 2));
            p += 2 + n;
        }
        else
        {
            Done(w, Error(w, $"Parameter type 0x{type:X2} is not served here."));
            return;
        }
    }
    if (!names.Append(strProc).All(s => Regex.IsMatch(s, "^[A-Za-z_][A-Za-z0-9_]*$")))
    {
        Done(w, Error(w, "Bad procedure or parameter name."));
        return;
    }
    try
    {
        using var conn = new NpgsqlConnection(strPgConn);
        conn.Open();
        using var cmd = new NpgsqlCommand($"SELECT * FROM {strProc}({string.Join(", ", names.Select((s, i) => $"\"{s.ToLowerInvariant()}\" => ${i + 1}"))})", conn);
        foreach (object value in values)
        {
            cmd.Parameters.Add(new NpgsqlParameter { Value = value ?? DBNull.Value });
        }
        using var reader = cmd.ExecuteReader();
        if (reader.FieldCount == 1 && reader.GetDataTypeName(0) == "void")
        {
            Done(w, 0);
            return;
        }
        var result = new BinaryWriter(new MemoryStream(), Encoding.Unicode);
        ColMetaData(result, reader);
        long rows = 0;
        while (reader.Read())
        {
            Row(result, reader);
            rows++;
        }
        w.Write(((MemoryStream)result.BaseStream).ToArray());
        Done(w, 0x10, rows);
    }
    catch (NpgsqlException e)
    {
        Done(w, Error(w, e is PostgresException pe ? pe.MessageText : e.Message));
    }
}

// Columns: float8 as FLTN(8), int4 as INTN(4), anything else as NVARCHAR(4000).
static void ColMetaData(BinaryWriter w, NpgsqlDataReader reader)
{
    w.Write((byte)0x81);
    w.Write((ushort)reader.FieldCount);
    for (int i = 0; i < reader.FieldCount; i++)
    {
        w.Write(0);   // user type
        w.Write((ushort)0x0001);   // nullable
        Type t = reader.GetFieldType(i);
        if (t == typeof(double)) w.Write([0x6D, 8]);
        else if (t == typeof(int)) w.Write([0x26, 4]);
        else w.Write([0xE7, 0x40, 0x1F, 0x09, 0x04, 0xD0, 0x00, 0x34]);
        w.Write(BVarChar(reader.GetName(i)));
    }
}

static void Row(BinaryWriter w, NpgsqlDataReader reader)
{
    w.Write((byte)0xD1);
    for (int i = 0; i < reader.FieldCount; i++)
    {
        Type t = reader.GetFieldType(i);
        bool isNull = reader.IsDBNull(i);
        if (t == typeof(double) || t == typeof(int))
        {
            w.Write((byte)(isNull ? 0 : t == typeof(double) ? 8 : 4));
            if (!isNull && t == typeof(double)) w.Write(reader.GetDouble(i));
            if (!isNull && t == typeof(int)) w.Write(reader.GetInt32(i));
        }
        else
        {
            byte[] text = isNull ? [] : Encoding.Unicode.GetBytes(reader.GetValue(i).ToString());
            w.Write((ushort)(isNull ? 0xFFFF : text.Length));
            w.Write(text);
        }
    }
}
