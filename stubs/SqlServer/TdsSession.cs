// One client connection to the SQL Server stand-in: TDS 7.4 messages in (PRELOGIN, LOGIN7, SQL
// batch, RPC, transaction manager requests, attention), token streams out. RPC parameters are
// read for the types the site binds: integers, bit, float, decimal, datetime and (n)varchar.
using System.Globalization;
using System.Net.Sockets;
using System.Numerics;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn;

public class TdsSession
{
    private const byte PreLogin = 0x12, Login7 = 0x10, SqlBatch = 0x01, Rpc = 0x03, Attention = 0x06, TransactionManager = 0x0E, Reply = 0x04;
    private const ushort DoneMore = 0x01, DoneError = 0x02, DoneCount = 0x10, DoneAttention = 0x20;
    private static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
    private static int nextTransaction;

    private readonly TcpClient client;
    private readonly NetworkStream stream;
    private readonly Database database;
    private SqliteConnection connection;
    private int packetSize = 4096;
    private long transaction;

    public TdsSession(TcpClient client, Database database)
    {
        this.client = client;
        this.database = database;
        stream = client.GetStream();
    }

    public void Run()
    {
        try
        {
            while (true)
            {
                (byte type, byte status, byte[] data) = ReadMessage();
                if (type == 0) break;
                // The reset-connection status bits only roll back an open transaction here,
                // whereas SQL Server also resets the rest of the session's state, such as
                // temporary tables and SET options.
                if ((status & 0x18) != 0 && transaction != 0) { Exec("ROLLBACK"); transaction = 0; }
                switch (type)
                {
                    case PreLogin: SendPreLogin(); break;
                    case Login7: Login(data); break;
                    case SqlBatch: Batch(data); break;
                    case Rpc: RemoteCall(data); break;
                    case TransactionManager: Transaction(data); break;
                    // Each batch runs to its end before the next message is read, so an attention
                    // only gets its acknowledgement, and nothing that is running is cancelled,
                    // unlike SQL Server.
                    case Attention: var w = new TokenWriter(); w.Done(DoneAttention, 0, 0, 0xFD); Send(w); break;
                }
            }
        }
        catch (IOException) { }
        catch (Exception e) { Console.Error.WriteLine(e); }
        finally
        {
            connection?.Dispose();
            client.Close();
        }
    }

    private (byte, byte, byte[]) ReadMessage()
    {
        var data = new MemoryStream();
        byte type = 0, first = 0;
        bool start = true;
        while (true)
        {
            byte[] header = ReadExactly(8);
            if (header == null) return (0, 0, null);
            type = header[0];
            if (start) { first = header[1]; start = false; }
            int length = (header[2] << 8) | header[3];
            data.Write(ReadExactly(length - 8));
            if ((header[1] & 0x01) != 0) return (type, first, data.ToArray());
        }
    }

    private byte[] ReadExactly(int count)
    {
        var buffer = new byte[count];
        int read = 0;
        while (read < count)
        {
            int n = stream.Read(buffer, read, count - read);
            if (n == 0) return null;
            read += n;
        }
        return buffer;
    }

    private void Send(TokenWriter tokens)
    {
        byte[] data = tokens.ToArray();
        int chunk = packetSize - 8, offset = 0;
        byte id = 1;
        do
        {
            int n = Math.Min(chunk, data.Length - offset);
            bool last = offset + n >= data.Length;
            var packet = new byte[n + 8];
            packet[0] = Reply;
            packet[1] = (byte)(last ? 1 : 0);
            packet[2] = (byte)((n + 8) >> 8);
            packet[3] = (byte)(n + 8);
            packet[6] = id++;
            Array.Copy(data, offset, packet, 8, n);
            stream.Write(packet);
            offset += n;
        } while (offset < data.Length);
    }

    private void SendPreLogin()
    {
        // VERSION, ENCRYPTION (not supported), INSTOPT, THREADID, MARS (off)
        byte[][] values = { new byte[] { 15, 0, 0x07, 0xD0, 0, 0 }, new byte[] { 2 }, new byte[] { 0 }, new byte[0], new byte[] { 0 } };
        var w = new TokenWriter();
        int offset = values.Length * 5 + 1;
        for (int i = 0; i < values.Length; i++)
        {
            w.Byte((byte)i);
            w.Byte((byte)(offset >> 8)); w.Byte((byte)offset);
            w.Byte(0); w.Byte((byte)values[i].Length);
            offset += values[i].Length;
        }
        w.Byte(0xFF);
        foreach (byte[] v in values) w.Bytes(v);
        Send(w);
    }

    private void Login(byte[] data)
    {
        packetSize = Math.Clamp(BitConverter.ToInt32(data, 8), 512, 32767);
        int dbOffset = BitConverter.ToUInt16(data, 68), dbLength = BitConverter.ToUInt16(data, 70);
        string db = dbLength > 0 ? Encoding.Unicode.GetString(data, dbOffset, dbLength * 2) : "master";
        // Any login is accepted, since the user name and password in LOGIN7 are never read, where
        // SQL Server checks them. The database name is only echoed back, and every session uses
        // the same SQLite file.
        connection = database.Open();
        var w = new TokenWriter();
        w.EnvChange(1, db, "master");
        w.EnvChangeBytes(7, Collation, new byte[0]);
        w.EnvChange(2, "us_english", "");
        var ack = new TokenWriter();
        ack.Byte(1);
        ack.Bytes(new byte[] { 0x74, 0x00, 0x00, 0x04 });
        ack.BVarChar("SQL Server stand-in");
        ack.Bytes(new byte[] { 15, 0, 0x07, 0xD0 });
        w.Byte(0xAD); w.UShort((ushort)ack.Length); w.Bytes(ack.ToArray());
        w.EnvChange(4, packetSize.ToString(), packetSize.ToString());
        w.Done(0, 0, 0, 0xFD);
        Send(w);
    }

    private static int SkipHeaders(byte[] data) => data.Length >= 4 ? BitConverter.ToInt32(data, 0) : 0;

    private void Batch(byte[] data)
    {
        int start = SkipHeaders(data);
        string sql = Encoding.Unicode.GetString(data, start, data.Length - start);
        var w = new TokenWriter();
        Execute(w, sql, new Dictionary<string, object>(), false);
        Send(w);
    }

    /// <summary>Runs the statements of a batch or procedure, writing results; false on an error.</summary>
    private bool Execute(TokenWriter w, string sql, Dictionary<string, object> parameters, bool inProc)
    {
        List<string> statements = Translator.Split(sql);
        if (statements.Count == 0) statements.Add("");
        for (int i = 0; i < statements.Count; i++)
        {
            bool last = i == statements.Count - 1;
            ushort more = (ushort)(last && !inProc ? 0 : DoneMore);
            byte doneToken = (byte)(inProc ? 0xFF : 0xFD);
            string text;
            try { text = Translator.Translate(statements[i]); }
            catch (Exception e) { w.Error(e.Message); w.Done((ushort)(DoneError | more), 0, 0, doneToken); return false; }
            if (text.Length == 0) { w.Done(more, 0, 0, doneToken); continue; }
            try
            {
                if (text == "BEGIN" || text == "COMMIT" || text == "ROLLBACK")
                {
                    // A BEGIN inside an open transaction is ignored, so the first COMMIT commits
                    // everything, where SQL Server counts the nesting and commits only at the
                    // outermost COMMIT. A COMMIT or ROLLBACK with no open transaction passes
                    // silently here, where SQL Server raises an error.
                    if (text == "BEGIN" ? transaction != 0 : transaction == 0) { w.Done(more, 0, 0, doneToken); continue; }
                    Exec(text);
                    if (text == "BEGIN") { transaction = Interlocked.Increment(ref nextTransaction); w.EnvChangeBytes(8, BitConverter.GetBytes(transaction), new byte[0]); }
                    else { w.EnvChangeBytes((byte)(text == "COMMIT" ? 9 : 10), new byte[0], BitConverter.GetBytes(transaction)); transaction = 0; }
                    w.Done(more, 0, 0, doneToken);
                    continue;
                }
                using var cmd = connection.CreateCommand();
                cmd.CommandText = text;
                foreach (var p in parameters)
                    if (text.Contains(p.Key, StringComparison.OrdinalIgnoreCase)) cmd.Parameters.AddWithValue(p.Key, p.Value ?? DBNull.Value);
                using SqliteDataReader reader = cmd.ExecuteReader();
                bool wrote = false;
                do
                {
                    if (reader.FieldCount == 0) continue;
                    long rows = WriteResult(w, reader);
                    w.Done((ushort)(DoneCount | more), 0xC1, rows, doneToken);
                    wrote = true;
                } while (reader.NextResult());
                if (!wrote)
                {
                    int affected = reader.RecordsAffected;
                    w.Done((ushort)(more | (affected >= 0 ? DoneCount : 0)), 0, Math.Max(affected, 0), doneToken);
                }
            }
            catch (Exception e)
            {
                Console.Error.WriteLine($"{e.Message}\n  in: {text}");
                w.Error(Regex.Replace(e.Message, @"^SQLite Error \d+: '(.*)'\.$", "$1", RegexOptions.Singleline));
                w.Done((ushort)(DoneError | more), 0, 0, doneToken);
                return false;
            }
        }
        return true;
    }

    private void Exec(string sql)
    {
        using var cmd = connection.CreateCommand();
        cmd.CommandText = sql;
        cmd.ExecuteNonQuery();
    }

    private enum Kind { Int, BigInt, Bit, Float, Decimal, DateTime, NVarChar }

    private long WriteResult(TokenWriter w, SqliteDataReader reader)
    {
        int n = reader.FieldCount;
        var rows = new List<object[]>();
        while (reader.Read())
        {
            var row = new object[n];
            for (int i = 0; i < n; i++) row[i] = reader.IsDBNull(i) ? null : reader.GetValue(i);
            rows.Add(row);
        }
        var kinds = new Kind[n];
        var scales = new int[n];
        var precisions = new int[n];
        bool[] longText = new bool[n];
        w.Byte(0x81);
        w.UShort((ushort)n);
        for (int i = 0; i < n; i++)
        {
            string name = reader.GetName(i);
            string type = reader.GetDataTypeName(i);
            object sample = rows.Select(r => r[i]).FirstOrDefault(v => v != null);
            // An expression has no declared type: its values decide, and a whole number takes the
            // numeric type of a schema column of the same name (max(FILING_ID) AS FILING_ID).
            if (string.IsNullOrEmpty(type) || type.Equals("BLOB", StringComparison.OrdinalIgnoreCase) && !(sample is byte[]))
                type = sample is string ? "nvarchar" : sample is double ? "float"
                     : database.ColumnTypes.TryGetValue(name, out string known) && !Regex.IsMatch(known, "char|text|date", RegexOptions.IgnoreCase) ? known
                     : sample == null ? "nvarchar" : "int";
            (kinds[i], precisions[i], scales[i]) = Classify(type);
            if (kinds[i] == Kind.Decimal)
                scales[i] = Math.Max(scales[i], rows.Select(r => r[i] is double d ? Math.Min((int)((decimal)d).Scale, 10) : 0).DefaultIfEmpty(0).Max());
            if (kinds[i] == Kind.NVarChar) longText[i] = rows.Any(r => r[i] != null && Convert.ToString(r[i], CultureInfo.InvariantCulture).Length > 4000);
            w.UInt(0);
            w.UShort(0x0001 | 0x0008);
            switch (kinds[i])
            {
                case Kind.Int: w.Byte(0x26); w.Byte(4); break;
                case Kind.BigInt: w.Byte(0x26); w.Byte(8); break;
                case Kind.Bit: w.Byte(0x68); w.Byte(1); break;
                case Kind.Float: w.Byte(0x6D); w.Byte(8); break;
                case Kind.Decimal: w.Byte(0x6A); w.Byte(17); w.Byte((byte)precisions[i]); w.Byte((byte)scales[i]); break;
                case Kind.DateTime: w.Byte(0x6F); w.Byte(8); break;
                // Every text column goes out as nvarchar, including varchar columns, which SQL
                // Server would send as varchar.
                default: w.Byte(0xE7); w.UShort(longText[i] ? (ushort)0xFFFF : (ushort)8000); w.Bytes(Collation); break;
            }
            w.BVarChar(name);
        }
        foreach (object[] row in rows)
        {
            w.Byte(0xD1);
            for (int i = 0; i < n; i++) WriteValue(w, kinds[i], scales[i], longText[i], row[i]);
        }
        return rows.Count;
    }

    private static (Kind, int, int) Classify(string type)
    {
        string t = type.ToLowerInvariant();
        if (t.StartsWith("bigint")) return (Kind.BigInt, 0, 0);
        if (t.StartsWith("int") || t.StartsWith("smallint") || t.StartsWith("tinyint") || t == "integer") return (Kind.Int, 0, 0);
        if (t.StartsWith("bit")) return (Kind.Bit, 0, 0);
        if (t.StartsWith("float") || t.StartsWith("real") || t.StartsWith("double")) return (Kind.Float, 0, 0);
        if (t.StartsWith("numeric") || t.StartsWith("decimal") || t.StartsWith("money"))
        {
            var m = Regex.Match(t, @"\((\d+)\s*(,\s*(\d+))?\)");
            return (Kind.Decimal, m.Success ? int.Parse(m.Groups[1].Value) : 18, m.Success && m.Groups[3].Success ? int.Parse(m.Groups[3].Value) : t.StartsWith("money") ? 4 : 0);
        }
        if (t.Contains("date") || t.Contains("time")) return (Kind.DateTime, 0, 0);
        return (Kind.NVarChar, 0, 0);
    }

    private static void WriteValue(TokenWriter w, Kind kind, int scale, bool longText, object value)
    {
        if (value != null && kind == Kind.DateTime && Translator.AsDate(value) == null) value = null;
        if (value == null)
        {
            if (kind == Kind.NVarChar) { if (longText) w.ULong(ulong.MaxValue); else w.UShort(0xFFFF); }
            else w.Byte(0);
            return;
        }
        switch (kind)
        {
            case Kind.Int: w.Byte(4); w.Int((int)Convert.ToInt64(value, CultureInfo.InvariantCulture)); break;
            case Kind.BigInt: w.Byte(8); w.Long(Convert.ToInt64(value, CultureInfo.InvariantCulture)); break;
            case Kind.Bit: w.Byte(1); w.Byte((byte)(IsTrue(value) ? 1 : 0)); break;
            case Kind.Float: w.Byte(8); w.Double(Convert.ToDouble(value, CultureInfo.InvariantCulture)); break;
            case Kind.Decimal:
                decimal d = Math.Round(Convert.ToDecimal(value, CultureInfo.InvariantCulture), scale);
                var magnitude = new BigInteger(Math.Abs(d) * (decimal)Math.Pow(10, scale));
                byte[] bytes = magnitude.ToByteArray();
                w.Byte(17); w.Byte((byte)(d < 0 ? 0 : 1));
                var padded = new byte[16];
                Array.Copy(bytes, padded, Math.Min(bytes.Length, 16));
                w.Bytes(padded);
                break;
            case Kind.DateTime:
                DateTime t = Translator.AsDate(value).Value;
                var days = (t.Date - new DateTime(1900, 1, 1)).Days;
                w.Byte(8); w.Int(days); w.UInt((uint)Math.Round(t.TimeOfDay.TotalMilliseconds * 0.3));
                break;
            default:
                string s = value is byte[] b ? Encoding.UTF8.GetString(b) : Convert.ToString(value, CultureInfo.InvariantCulture);
                byte[] text = Encoding.Unicode.GetBytes(s);
                if (longText) { w.ULong((ulong)text.Length); if (text.Length > 0) { w.UInt((uint)text.Length); w.Bytes(text); } w.UInt(0); }
                else { w.UShort((ushort)text.Length); w.Bytes(text); }
                break;
        }
    }

    private static bool IsTrue(object value) => value is string s ? s.Equals("true", StringComparison.OrdinalIgnoreCase) || s == "1" : Convert.ToInt64(value) != 0;

    private void RemoteCall(byte[] data)
    {
        var r = new TokenReader(data, SkipHeaders(data));
        ushort nameLength = r.UShort();
        string name = nameLength == 0xFFFF ? (r.UShort() == 10 ? "sp_executesql" : "?") : r.Unicode(nameLength);
        r.UShort();
        var args = new List<(string Name, object Value)>();
        while (!r.End && r.Peek() != 0x80 && r.Peek() != 0xFF)
        {
            string pname = r.Unicode(r.Byte());
            // The parameter status flags are skipped, so output parameters are never sent back to
            // the client, where SQL Server returns their values after the call.
            r.Byte();
            args.Add((pname, r.Value()));
        }
        var w = new TokenWriter();
        bool ok;
        name = name.Replace("[", "").Replace("]", "");
        if (name.StartsWith("dbo.", StringComparison.OrdinalIgnoreCase)) name = name.Substring(4);
        if (name.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase))
        {
            var parameters = args.Skip(2).ToDictionary(a => a.Name, a => a.Value, StringComparer.OrdinalIgnoreCase);
            ok = Execute(w, (string)args[0].Value, parameters, true);
        }
        else if (database.Procedures.TryGetValue(name, out Procedure proc))
        {
            var parameters = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            for (int i = 0; i < proc.Parameters.Count; i++)
            {
                var given = args.FindIndex(a => a.Name.Equals(proc.Parameters[i].Name, StringComparison.OrdinalIgnoreCase));
                parameters[proc.Parameters[i].Name] = given >= 0 ? args[given].Value
                    : i < args.Count && args[i].Name == "" ? args[i].Value
                    : proc.Parameters[i].Default == null || proc.Parameters[i].Default.Equals("NULL", StringComparison.OrdinalIgnoreCase) ? null : proc.Parameters[i].Default.Trim('\'');
            }
            ok = Execute(w, proc.Body, parameters, true);
        }
        else
        {
            w.Error($"Could not find stored procedure '{name}'.", 2812);
            ok = false;
        }
        // The return status is always 0, not the value of the procedure's RETURN statement as in
        // SQL Server.
        if (ok) { w.Byte(0x79); w.Int(0); }
        w.Done((ushort)(ok ? 0 : DoneError), 0, 0, 0xFE);
        Send(w);
    }

    private void Transaction(byte[] data)
    {
        var r = new TokenReader(data, SkipHeaders(data));
        ushort request = r.UShort();
        var w = new TokenWriter();
        // Save points and the other transaction manager requests run an empty batch and get a
        // plain DONE, and the isolation level sent with a begin request is ignored.
        string sql = request == 5 ? "BEGIN TRANSACTION" : request == 7 ? "COMMIT" : request == 8 ? "ROLLBACK" : "";
        Execute(w, sql, new Dictionary<string, object>(), false);
        Send(w);
    }
}

public class TokenWriter
{
    private readonly MemoryStream data = new();
    public int Length => (int)data.Length;
    public byte[] ToArray() => data.ToArray();
    public void Byte(byte b) => data.WriteByte(b);
    public void Bytes(byte[] b) => data.Write(b);
    public void UShort(ushort v) => Bytes(BitConverter.GetBytes(v));
    public void Int(int v) => Bytes(BitConverter.GetBytes(v));
    public void UInt(uint v) => Bytes(BitConverter.GetBytes(v));
    public void Long(long v) => Bytes(BitConverter.GetBytes(v));
    public void ULong(ulong v) => Bytes(BitConverter.GetBytes(v));
    public void Double(double v) => Bytes(BitConverter.GetBytes(v));
    public void BVarChar(string s) { Byte((byte)s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }
    public void USVarChar(string s) { UShort((ushort)s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }

    public void EnvChange(byte type, string newValue, string oldValue)
    {
        var body = new TokenWriter();
        body.Byte(type); body.BVarChar(newValue); body.BVarChar(oldValue);
        Byte(0xE3); UShort((ushort)body.Length); Bytes(body.ToArray());
    }

    public void EnvChangeBytes(byte type, byte[] newValue, byte[] oldValue)
    {
        Byte(0xE3); UShort((ushort)(3 + newValue.Length + oldValue.Length));
        Byte(type); Byte((byte)newValue.Length); Bytes(newValue); Byte((byte)oldValue.Length); Bytes(oldValue);
    }

    public void Done(ushort status, ushort command, long rows, byte token)
    {
        Byte(token); UShort(status); UShort(command); Long(rows);
    }

    public void Error(string message, int number = 50000)
    {
        var body = new TokenWriter();
        // Unless a number is passed, every error carries number 50000 and severity 16, unlike SQL
        // Server, which uses a number of its own for each failure.
        body.Int(number); body.Byte(1); body.Byte(16);
        body.USVarChar(message); body.BVarChar("stand-in"); body.BVarChar(""); body.Int(1);
        Byte(0xAA); UShort((ushort)body.Length); Bytes(body.ToArray());
    }
}

public class TokenReader
{
    private readonly byte[] data;
    private int pos;
    public TokenReader(byte[] data, int start) { this.data = data; pos = start; }
    public bool End => pos >= data.Length;
    public byte Peek() => data[pos];
    public byte Byte() => data[pos++];
    public byte[] Bytes(int n) { var b = new byte[n]; Array.Copy(data, pos, b, 0, n); pos += n; return b; }
    public ushort UShort() { var v = BitConverter.ToUInt16(data, pos); pos += 2; return v; }
    public int Int() { var v = BitConverter.ToInt32(data, pos); pos += 4; return v; }
    public string Unicode(int chars) => Encoding.Unicode.GetString(Bytes(chars * 2));

    /// <summary>Reads a parameter's TYPE_INFO and value, as the value SQLite stores for it.</summary>
    public object Value()
    {
        byte type = Byte();
        switch (type)
        {
            case 0x26: case 0x68: case 0x6D: case 0x6F:
            {
                Byte();
                int len = Byte();
                return len == 0 ? null : Fixed(type, Bytes(len));
            }
            case 0x30: return (long)Byte();
            case 0x32: return (long)Byte();
            case 0x34: return (long)BitConverter.ToInt16(Bytes(2));
            case 0x38: return (long)Int();
            case 0x7F: return BitConverter.ToInt64(Bytes(8));
            case 0x3E: return BitConverter.ToDouble(Bytes(8));
            case 0x3B: return (double)BitConverter.ToSingle(Bytes(4));
            case 0x3D: return Fixed(0x6F, Bytes(8));
            case 0x6A: case 0x6C:
            {
                Byte(); Byte(); int scale = Byte();
                int len = Byte();
                if (len == 0) return null;
                byte sign = Byte();
                var magnitude = new BigInteger(Bytes(len - 1), isUnsigned: true);
                decimal d = (decimal)magnitude / (decimal)Math.Pow(10, scale);
                if (sign == 0) d = -d;
                return d == Math.Truncate(d) ? (object)(long)d : (double)d;
            }
            case 0xA7: case 0xAF: case 0xE7: case 0xEF:
            {
                ushort max = UShort();
                Bytes(5);
                byte[] value;
                if (max == 0xFFFF) value = Plp();
                else { ushort len = UShort(); value = len == 0xFFFF ? null : Bytes(len); }
                if (value == null) return null;
                return type == 0xE7 || type == 0xEF ? Encoding.Unicode.GetString(value) : Encoding.Latin1.GetString(value);
            }
            case 0x1F: return null;
            default: throw new NotSupportedException($"parameter type 0x{type:X2}");
        }
    }

    private byte[] Plp()
    {
        ulong total = BitConverter.ToUInt64(Bytes(8));
        if (total == ulong.MaxValue) return null;
        var result = new MemoryStream();
        while (true)
        {
            int chunk = Int();
            if (chunk == 0) return result.ToArray();
            result.Write(Bytes(chunk));
        }
    }

    private static object Fixed(byte type, byte[] b)
    {
        switch (type)
        {
            case 0x26: return b.Length switch { 1 => (long)b[0], 2 => (long)BitConverter.ToInt16(b), 4 => (long)BitConverter.ToInt32(b), _ => BitConverter.ToInt64(b) };
            case 0x68: return (long)b[0];
            case 0x6D: return b.Length == 4 ? BitConverter.ToSingle(b) : BitConverter.ToDouble(b);
            default:
                DateTime t = b.Length == 4
                    ? new DateTime(1900, 1, 1).AddDays(BitConverter.ToUInt16(b)).AddMinutes(BitConverter.ToUInt16(b, 2))
                    : new DateTime(1900, 1, 1).AddDays(BitConverter.ToInt32(b)).AddMilliseconds(Math.Round(BitConverter.ToUInt32(b, 4) / 0.3));
                // This format drops fractions of a second, so a datetime parameter loses the
                // milliseconds that SQL Server keeps.
                return t.ToString("yyyy-MM-dd HH:mm:ss");
        }
    }
}
