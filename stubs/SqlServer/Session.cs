// Stand-in for SQL Server: one client's TDS 7.4 session (see MS-TDS), each SQL batch and
// procedure call run on PostgreSQL (schema dbo) through Npgsql. Only what SqlClient sends here
// is handled: PRELOGIN without TLS, LOGIN7, SQL batches, RPC by name, ATTENTION.
using System.Globalization;
using System.Net.Sockets;
using System.Numerics;
using System.Text;
using System.Text.RegularExpressions;
using Npgsql;
using NpgsqlTypes;

namespace SqlServer;

class Session
{
    const byte Done = 0xFD, DoneProc = 0xFE, DoneInProc = 0xFF;
    const string Identifier = @"^[A-Za-z_][\w.]*$";
    static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
    static readonly CultureInfo Invariant = CultureInfo.InvariantCulture;

    readonly TcpClient client;
    readonly NetworkStream net;
    readonly string pgBase;
    readonly MemoryStream output = new MemoryStream();
    readonly BinaryWriter w;
    string connString;
    int packetSize = 4096;
    byte packetId;

    public Session(TcpClient client, string pgBase)
    {
        this.client = client;
        this.pgBase = pgBase;
        net = client.GetStream();
        w = new BinaryWriter(output);
    }

    public void Run()
    {
        try
        {
            for (var message = Read(out byte type); message != null; message = Read(out type))
            {
                switch (type)
                {
                    case 18: PreLogin(); break;
                    case 16: if (!Login(message)) return; break;
                    case 1: Guarded(() => Batch(message), Done); break;
                    case 3: Guarded(() => Rpc(message), DoneProc); break;
                    case 6: WriteDone(Done, 0x20, 0); break;
                    default: continue;
                }
                Flush();
            }
        }
        catch (IOException) { }
        catch (SocketException) { }
        finally { client.Close(); }
    }

    // One whole message: packets until the one marked end of message.
    byte[] Read(out byte type)
    {
        var body = new MemoryStream();
        var head = new byte[8];
        type = 0;
        do
        {
            if (net.ReadAtLeast(head, 8, false) < 8) return null;
            type = head[0];
            var part = new byte[(head[2] << 8 | head[3]) - 8];
            net.ReadExactly(part);
            body.Write(part);
        } while ((head[1] & 1) == 0);
        return body.ToArray();
    }

    void Flush()
    {
        var data = output.ToArray();
        output.SetLength(0);
        int pos = 0;
        do
        {
            int n = Math.Min(packetSize - 8, data.Length - pos);
            bool last = pos + n == data.Length;
            net.Write(new byte[] { 4, (byte)(last ? 1 : 0), (byte)((n + 8) >> 8), (byte)(n + 8), 0, 0, ++packetId, 0 });
            net.Write(data, pos, n);
            pos += n;
        } while (pos < data.Length);
    }

    void PreLogin()
    {
        // VERSION, ENCRYPTION (2: not supported, so the session stays without TLS), INSTOPT, MARS.
        byte[] tokens = { 0, 1, 2, 4 }, lengths = { 6, 1, 1, 1 };
        int offset = tokens.Length * 5 + 1;
        for (int i = 0; i < tokens.Length; i++)
        {
            w.Write(new byte[] { tokens[i], (byte)(offset >> 8), (byte)offset, 0, lengths[i] });
            offset += lengths[i];
        }
        w.Write(new byte[] { 0xFF, 13, 0, 0, 0, 0, 0, 2, 0, 0 });
    }

    bool Login(byte[] m)
    {
        packetSize = Math.Clamp(BitConverter.ToInt32(m, 8), 512, 32767);
        byte[] Field(int at) => m.AsSpan(BitConverter.ToUInt16(m, at), BitConverter.ToUInt16(m, at + 2) * 2).ToArray();
        var user = Encoding.Unicode.GetString(Field(40));
        var database = Encoding.Unicode.GetString(Field(68));
        // LOGIN7 carries the password with each byte's halves swapped and XORed with 0xA5.
        var password = Encoding.Unicode.GetString(Field(44).Select(b => (byte)((b ^ 0xA5) << 4 | (b ^ 0xA5) >> 4)).ToArray());
        connString = new NpgsqlConnectionStringBuilder(pgBase)
        {
            Username = user, Password = password, Database = database, SearchPath = "dbo"
        }.ConnectionString;
        try
        {
            // Any failure to open the PostgreSQL connection, a missing database included, is
            // reported as login failure 18456, whereas SQL Server reports an unknown database with
            // an error of its own.
            Open().Dispose();
        }
        catch (Exception)
        {
            WriteError(18456, 14, $"Login failed for user '{user}'.");
            WriteDone(Done, 2, 0);
            Flush();
            return false;
        }
        EnvChange(1, [.. BVarChar(database), .. BVarChar("master")]);
        EnvChange(7, [5, .. Collation, 0]);
        EnvChange(4, [.. BVarChar(packetSize.ToString(Invariant)), .. BVarChar("4096")]);
        var name = BVarChar("SQL Server stand-in");
        w.Write((byte)0xAD);
        w.Write((ushort)(1 + 4 + name.Length + 4));
        w.Write(new byte[] { 1, 0x74, 0, 0, 4 });
        w.Write(name);
        w.Write(new byte[] { 13, 0, 0, 0 });
        WriteDone(Done, 0, 0);
        return true;
    }

    NpgsqlConnection Open()
    {
        var connection = new NpgsqlConnection(connString);
        connection.Open();
        return connection;
    }

    void Guarded(Action work, byte done)
    {
        try
        {
            work();
        }
        catch (Exception e) when (e is not IOException)
        {
            // Tokens already written for this message, such as earlier result sets of the batch,
            // are dropped before the error is sent; SQL Server would have sent them ahead of the
            // error.
            output.SetLength(0);
            var message = e is PostgresException pe ? pe.MessageText : e.Message;
            // Every failure goes out as error 50000, severity 16, with the PostgreSQL text, unlike
            // SQL Server, whose errors carry their own numbers and severities.
            WriteError(50000, 16, message.Length > 4000 ? message[..4000] : message);
            WriteDone(done, 2, 0);
        }
    }

    void Batch(byte[] m)
    {
        int headers = BitConverter.ToInt32(m, 0);
        var sql = Encoding.Unicode.GetString(m, headers, m.Length - headers).Trim();
        // Two T-SQL habits of the callers: a procedure's name alone runs it, SELECT TOP n is LIMIT n.
        if (Regex.IsMatch(sql, Identifier))
            sql = $"SELECT * FROM {sql}()";
        else
            sql = Regex.Replace(sql, @"^SELECT\s+TOP\s+(\d+)\s+(.*?);?$", "SELECT $2 LIMIT $1",
                RegexOptions.IgnoreCase | RegexOptions.Singleline);
        using var pg = Open();
        using var command = new NpgsqlCommand(sql, pg);
        using var reader = command.ExecuteReader();
        do
        {
            if (reader.FieldCount > 0) WriteResult(reader, Done);
        } while (reader.NextResult());
        int affected = reader.RecordsAffected;
        WriteDone(Done, affected >= 0 ? 0x10 : 0, Math.Max(affected, 0));
    }

    void Rpc(byte[] m)
    {
        int p = BitConverter.ToInt32(m, 0);
        int nameLength = BitConverter.ToUInt16(m, p);
        // A name length of 0xFFFF announces a procedure ID, which SQL Server accepts for its
        // built-in procedures such as sp_executesql; this stub refuses it.
        if (nameLength == 0xFFFF) throw new NotSupportedException("The stand-in calls procedures by name only.");
        var procedure = Encoding.Unicode.GetString(m, p + 2, nameLength * 2);
        p += 2 + nameLength * 2 + 2;
        var inputs = new List<(string Name, object Value, byte[] Type)>();
        var outputs = new List<(int Ordinal, string Name, byte[] Type)>();
        for (int ordinal = 0; p < m.Length; ordinal++)
        {
            var name = Encoding.Unicode.GetString(m, p + 1, m[p] * 2);
            p += 1 + m[p] * 2;
            bool isOutput = (m[p++] & 1) != 0;
            var type = ReadType(m, ref p);
            var value = ReadValue(m, ref p, type);
            if (isOutput) outputs.Add((ordinal, name, type));
            else inputs.Add((Clean(name), value, type));
        }
        if (!Regex.IsMatch(procedure, Identifier)) throw new ArgumentException("Not a procedure name: " + procedure);
        var sql = $"SELECT * FROM {procedure}({string.Join(", ", inputs.Select(x => $"{x.Name} => @{x.Name}"))})";
        using var pg = Open();
        using var command = new NpgsqlCommand(sql, pg);
        foreach (var input in inputs)
            command.Parameters.Add(new NpgsqlParameter(input.Name, PgType(input.Type)) { Value = input.Value ?? DBNull.Value });
        using var reader = command.ExecuteReader();
        bool isVoid = reader.FieldCount == 1 && reader.GetDataTypeName(0) == "void";
        // When the call has output parameters, the function's row only fills them and is not sent
        // as a result set, while SQL Server sends both a procedure's result sets and its output
        // parameters.
        if (outputs.Count == 0 && !isVoid) WriteResult(reader, DoneInProc);
        // The function's one row fills the output parameters by column name.
        var row = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        if (outputs.Count > 0 && reader.Read())
            for (int i = 0; i < reader.FieldCount; i++) row[reader.GetName(i)] = reader.GetValue(i);
        w.Write((byte)0x79);
        // The return status is always 0 here, unlike SQL Server, which sends the value of the
        // procedure's RETURN statement.
        w.Write(0);
        foreach (var o in outputs)
        {
            w.Write((byte)0xAC);
            w.Write((ushort)o.Ordinal);
            w.Write(BVarChar(o.Name));
            w.Write(new byte[] { 1, 0, 0, 0, 0, 0, 0 });
            w.Write(o.Type);
            WriteValue(o.Type, row.GetValueOrDefault(Clean(o.Name)));
        }
        WriteDone(DoneProc, 0, 0);
    }

    static string Clean(string name)
    {
        name = name.Trim().TrimStart('@').Trim();
        return Regex.IsMatch(name, Identifier) ? name : throw new ArgumentException("Not a parameter name: " + name);
    }

    void WriteResult(NpgsqlDataReader reader, byte done)
    {
        var rows = new List<object[]>();
        while (reader.Read())
        {
            var values = new object[reader.FieldCount];
            reader.GetValues(values);
            rows.Add(values);
        }
        var types = new byte[reader.FieldCount][];
        w.Write((byte)0x81);
        w.Write((ushort)types.Length);
        for (int i = 0; i < types.Length; i++)
        {
            types[i] = TypeOf(reader.GetFieldType(i), rows.Select(r => r[i]));
            w.Write(0);
            w.Write((ushort)1);
            w.Write(types[i]);
            w.Write(BVarChar(reader.GetName(i)));
        }
        foreach (var values in rows)
        {
            w.Write((byte)0xD1);
            for (int i = 0; i < types.Length; i++) WriteValue(types[i], values[i]);
        }
        WriteDone(done, 0x11, rows.Count);
    }

    static byte[] TypeOf(Type t, IEnumerable<object> values) =>
        t == typeof(int) || t == typeof(short) ? [0x26, 4]
        : t == typeof(long) ? [0x26, 8]
        : t == typeof(decimal) ? [0x6A, 17, 38, (byte)values.OfType<decimal>().Select(d => (int)d.Scale).DefaultIfEmpty(0).Max()]
        : t == typeof(double) || t == typeof(float) ? [0x6D, 8]
        : t == typeof(bool) ? [0x68, 1]
        : t == typeof(DateTime) ? [0x6F, 8]
        : [0xE7, 0xFF, 0xFF, .. Collation];

    static NpgsqlDbType PgType(byte[] type) => type[0] switch
    {
        0x26 => type[1] == 8 ? NpgsqlDbType.Bigint : type[1] == 4 ? NpgsqlDbType.Integer : NpgsqlDbType.Smallint,
        0x68 => NpgsqlDbType.Boolean,
        0x6D => NpgsqlDbType.Double,
        0x6E or 0x6A or 0x6C => NpgsqlDbType.Numeric,
        0x6F => NpgsqlDbType.Timestamp,
        _ => NpgsqlDbType.Text,
    };

    static bool IsText(byte t) => t is 0xE7 or 0xEF;

    static byte[] ReadType(byte[] m, ref int p)
    {
        int start = p;
        byte t = m[p++];
        p += IsText(t) ? 2 + 5 : t is 0x6A or 0x6C ? 3 : 1;
        if (!IsText(t) && t is not (0x26 or 0x68 or 0x6D or 0x6E or 0x6F or 0x6A or 0x6C))
            throw new NotSupportedException($"Parameter type 0x{t:X2} is not handled by the stand-in.");
        return m[start..p];
    }

    static object ReadValue(byte[] m, ref int p, byte[] type)
    {
        if (IsText(type[0]))
        {
            int n = BitConverter.ToUInt16(m, p);
            p += 2;
            if (n == 0xFFFF) return null;
            p += n;
            return Encoding.Unicode.GetString(m, p - n, n);
        }
        int length = m[p++];
        int at = p;
        p += length;
        if (length == 0) return null;
        switch (type[0])
        {
            case 0x26: return length == 8 ? BitConverter.ToInt64(m, at) : length == 4 ? BitConverter.ToInt32(m, at)
                : length == 2 ? BitConverter.ToInt16(m, at) : (short)m[at];
            case 0x68: return m[at] != 0;
            case 0x6D: return length == 8 ? BitConverter.ToDouble(m, at) : BitConverter.ToSingle(m, at);
            case 0x6E: return (length == 8 ? (long)BitConverter.ToInt32(m, at) << 32 | BitConverter.ToUInt32(m, at + 4)
                : BitConverter.ToInt32(m, at)) / 10000m;
            case 0x6F: return new DateTime(1900, 1, 1).AddDays(BitConverter.ToInt32(m, at))
                .AddMilliseconds(Math.Round(BitConverter.ToUInt32(m, at + 4) * 10 / 3.0));
            default:
                var magnitude = (decimal)new BigInteger(m.AsSpan(at + 1, length - 1), isUnsigned: true);
                return magnitude * new decimal(1, 0, 0, m[at] == 0, type[3]);
        }
    }

    void WriteValue(byte[] type, object v)
    {
        if (v is DBNull) v = null;
        if (IsText(type[0]))
        {
            var text = v == null ? null : Encoding.Unicode.GetBytes(Convert.ToString(v, Invariant));
            if (type[1] != 0xFF || type[2] != 0xFF)
            {
                w.Write((ushort)(text?.Length ?? 0xFFFF));
            }
            else   // nvarchar(max) goes as PLP: total length, one chunk, terminator
            {
                w.Write(text == null ? ulong.MaxValue : (ulong)text.Length);
                if (text == null) return;
                if (text.Length > 0) w.Write(text.Length);
                w.Write(text);
                w.Write(0);
                return;
            }
            if (text != null) w.Write(text);
            return;
        }
        if (v == null)
        {
            w.Write((byte)0);
            return;
        }
        byte[] data = type[0] switch
        {
            0x26 => type[1] == 8 ? BitConverter.GetBytes(Convert.ToInt64(v)) : type[1] == 4 ? BitConverter.GetBytes(Convert.ToInt32(v))
                : type[1] == 2 ? BitConverter.GetBytes(Convert.ToInt16(v)) : [Convert.ToByte(v)],
            0x68 => [(byte)(Convert.ToBoolean(v) ? 1 : 0)],
            0x6D => type[1] == 8 ? BitConverter.GetBytes(Convert.ToDouble(v)) : BitConverter.GetBytes(Convert.ToSingle(v)),
            0x6E => Money(Convert.ToDecimal(v), type[1]),
            0x6F => DateTimeBytes(Convert.ToDateTime(v)),
            _ => DecimalBytes(Convert.ToDecimal(v), type[1], type[3]),
        };
        w.Write((byte)data.Length);
        w.Write(data);
    }

    static byte[] Money(decimal d, int length)
    {
        long x = (long)decimal.Round(d * 10000m);
        return length == 8 ? [.. BitConverter.GetBytes((int)(x >> 32)), .. BitConverter.GetBytes((int)x)] : BitConverter.GetBytes((int)x);
    }

    // Days since 1900-01-01, then the time of day in 1/300 seconds.
    static byte[] DateTimeBytes(DateTime t) =>
        [.. BitConverter.GetBytes((t.Date - new DateTime(1900, 1, 1)).Days),
         .. BitConverter.GetBytes((uint)Math.Round(t.TimeOfDay.TotalMilliseconds * 0.3))];

    static byte[] DecimalBytes(decimal d, int length, int scale)
    {
        var digits = Math.Abs(decimal.Round(d, scale)).ToString("F" + scale, Invariant).Replace(".", "");
        var bytes = new byte[length];
        bytes[0] = (byte)(d < 0 ? 0 : 1);
        BigInteger.Parse(digits, Invariant).ToByteArray(isUnsigned: true).CopyTo(bytes, 1);
        return bytes;
    }

    static byte[] BVarChar(string s) => [(byte)s.Length, .. Encoding.Unicode.GetBytes(s)];

    void EnvChange(byte kind, byte[] values)
    {
        w.Write((byte)0xE3);
        w.Write((ushort)(values.Length + 1));
        w.Write(kind);
        w.Write(values);
    }

    void WriteError(int number, byte severity, string message)
    {
        byte[] body = [.. BitConverter.GetBytes(number), 1, severity,
            .. BitConverter.GetBytes((ushort)message.Length), .. Encoding.Unicode.GetBytes(message),
            .. BVarChar("stand-in"), 0, .. BitConverter.GetBytes(1)];
        w.Write((byte)0xAA);
        w.Write((ushort)body.Length);
        w.Write(body);
    }

    void WriteDone(byte token, int status, long rows)
    {
        w.Write(token);
        w.Write((ushort)status);
        w.Write((ushort)0xC1);
        w.Write(rows);
    }
}
