// The SQLite database behind the SQL Server stand-in: built at start from T-SQL schema and data
// files; keeps the stored procedures' bodies and the T-SQL types of every table column.
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn;

public class Procedure
{
    public string Name;
    public List<(string Name, string Default)> Parameters = new();
    public string Body;
}

public class Database
{
    public readonly string ConnectionString;
    public readonly Dictionary<string, Procedure> Procedures = new(StringComparer.OrdinalIgnoreCase);
    /// <summary>T-SQL type of each column name in the schema, for result columns SQLite gives no type.</summary>
    public readonly Dictionary<string, string> ColumnTypes = new(StringComparer.OrdinalIgnoreCase);

    public Database(string file)
    {
        foreach (string f in new[] { file, file + "-wal", file + "-shm" })
            if (File.Exists(f)) File.Delete(f);
        ConnectionString = new SqliteConnectionStringBuilder { DataSource = file, Pooling = false, DefaultTimeout = 30 }.ToString();
    }

    public SqliteConnection Open()
    {
        var conn = new SqliteConnection(ConnectionString);
        conn.Open();
        Translator.RegisterFunctions(conn);
        using var cmd = conn.CreateCommand();
        cmd.CommandText = "PRAGMA journal_mode=WAL; PRAGMA busy_timeout=10000;";
        cmd.ExecuteNonQuery();
        return conn;
    }

    public void Load(IEnumerable<string> files)
    {
        using var conn = Open();
        foreach (string file in files)
            foreach (string batch in Regex.Split(File.ReadAllText(file), @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
            {
                if (batch.Trim().Length == 0) continue;
                try { LoadBatch(conn, batch); }
                catch (Exception e) { throw new Exception($"{Path.GetFileName(file)}: {e.Message}\n{batch.Trim()}", e); }
            }
    }

    private static readonly Regex ProcHeader = new(@"^\s*CREATE\s+PROC(EDURE)?\s+(\[?dbo\]?\.)?\[?(\w+)\]?(.*?)\bAS\b(.*)$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
    private static readonly Regex TableHeader = new(@"^\s*CREATE\s+TABLE\s+(\[?dbo\]?\.)?\[?(\w+)\]?\s*\((.*)\)\s*;?\s*$", RegexOptions.IgnoreCase | RegexOptions.Singleline);

    private void LoadBatch(SqliteConnection conn, string batch)
    {
        batch = Regex.Replace(batch, @"--[^\r\n]*", "");
        Match m = ProcHeader.Match(batch);
        if (m.Success)
        {
            var proc = new Procedure { Name = m.Groups[3].Value, Body = m.Groups[5].Value };
            foreach (Match p in Regex.Matches(m.Groups[4].Value, @"(@\w+)\s+[\w\(\), ]*?(=\s*('[^']*'|[\w\.\-]+))?\s*(,|$|\))"))
                proc.Parameters.Add((p.Groups[1].Value, p.Groups[3].Success ? p.Groups[3].Value : null));
            Procedures[proc.Name] = proc;
            return;
        }
        m = TableHeader.Match(batch);
        if (m.Success)
        {
            using var create = conn.CreateCommand();
            create.CommandText = CreateTable(m.Groups[2].Value, m.Groups[3].Value);
            create.ExecuteNonQuery();
            return;
        }
        foreach (string statement in Translator.Split(batch))
        {
            using var cmd = conn.CreateCommand();
            cmd.CommandText = Translator.Translate(statement);
            cmd.ExecuteNonQuery();
        }
    }

    /// <summary>
    /// The SQLite form of a CREATE TABLE: text columns compare without case, as SQL Server's
    /// default collation does, and an IDENTITY column is numbered by a trigger, so that the
    /// column keeps its declared type.
    /// </summary>
    private string CreateTable(string table, string body)
    {
        var columns = new List<string>();
        string identity = null;
        foreach (string part in Translator.SplitTopLevel(body, ','))
        {
            string column = part.Trim();
            Match c = Regex.Match(column, @"^\[?(\w+)\]?\s+(\w+(\s*\([^)]*\))?)(.*)$", RegexOptions.Singleline);
            if (c.Success && !Regex.IsMatch(c.Groups[1].Value, "^(CONSTRAINT|PRIMARY|UNIQUE|FOREIGN|CHECK)$", RegexOptions.IgnoreCase))
            {
                string name = c.Groups[1].Value, type = c.Groups[2].Value, rest = c.Groups[4].Value;
                ColumnTypes[name] = type;
                if (Regex.IsMatch(rest, @"\bIDENTITY\b", RegexOptions.IgnoreCase))
                {
                    identity = name;
                    // The seed and increment are dropped, so IDENTITY(100,5) still numbers rows 1,
                    // 2, 3 through the trigger below, unlike SQL Server; and since the trigger
                    // takes MAX + 1, deleting the highest row lets its number be given out again,
                    // which SQL Server does not do.
                    rest = Regex.Replace(rest, @"\bIDENTITY\s*(\(\s*\d+\s*,\s*\d+\s*\))?|\bNOT\s+NULL\b", "", RegexOptions.IgnoreCase);
                }
                if (Regex.IsMatch(type, @"^n?(var)?char|^n?text", RegexOptions.IgnoreCase))
                    type += " COLLATE NOCASE";
                column = $"\"{name}\" {type}{rest}";
            }
            columns.Add(column);
        }
        string sql = $"CREATE TABLE \"{table}\" (\n  {string.Join(",\n  ", columns)}\n);";
        // The trigger fires only when the inserted value is NULL, so an explicit value in the
        // identity column is kept as given, where SQL Server rejects it unless IDENTITY_INSERT is
        // on.
        if (identity != null)
            sql += $"\nCREATE TRIGGER \"{table}_identity\" AFTER INSERT ON \"{table}\" WHEN NEW.\"{identity}\" IS NULL BEGIN " +
                   $"UPDATE \"{table}\" SET \"{identity}\" = (SELECT IFNULL(MAX(\"{identity}\"), 0) + 1 FROM \"{table}\") WHERE rowid = NEW.rowid; END;";
        return sql;
    }
}
