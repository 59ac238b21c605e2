// Translates the T-SQL the site sends into SQLite, no more than the site needs: square-bracket
// names, GETDATE(), ISNULL, CONVERT (with date styles through a function registered on each
// connection), string +, SET options and transaction statements.
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn;

public static class Translator
{
    public static void RegisterFunctions(SqliteConnection conn)
    {
        conn.CreateFunction("tsql_convert", (object value, long style) => ConvertDate(value, style));
    }

    public static DateTime? AsDate(object value)
    {
        if (value == null || value is DBNull) return null;
        if (DateTime.TryParse(value.ToString(), CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime d)) return d;
        return null;
    }

    private static object ConvertDate(object value, long style)
    {
        DateTime? d = AsDate(value);
        if (d == null) return value;
        // Only these styles get their own layout; any other style, such as 104, falls to the
        // default pattern, while SQL Server formats each of its styles in its own way.
        string format = style switch
        {
            101 => "MM/dd/yyyy", 103 => "dd/MM/yyyy", 105 => "dd-MM-yyyy", 106 => "dd MMM yyyy",
            107 => "MMM dd, yyyy", 108 => "HH:mm:ss", 111 => "yyyy/MM/dd", 112 => "yyyyMMdd",
            120 => "yyyy-MM-dd HH:mm:ss", _ => "MMM d yyyy h:mmtt",
        };
        return d.Value.ToString(format, CultureInfo.InvariantCulture);
    }

    /// <summary>Splits a batch into statements at semicolons outside quotes.</summary>
    public static List<string> Split(string sql)
    {
        return SplitTopLevel(sql, ';', false).Where(s => s.Trim().Length > 0).ToList();
    }

    /// <summary>Splits at a separator outside quotes (and, when nested is true, outside parentheses).</summary>
    public static List<string> SplitTopLevel(string text, char separator, bool nested = true)
    {
        var parts = new List<string>();
        int depth = 0, start = 0;
        char quote = '\0';
        for (int i = 0; i < text.Length; i++)
        {
            char c = text[i];
            if (quote != '\0') { if (c == quote) quote = '\0'; continue; }
            if (c == '\'' || c == '"') quote = c;
            else if (c == '[') quote = ']';
            else if (c == '(' && nested) depth++;
            else if (c == ')' && nested) depth--;
            else if (c == separator && depth == 0) { parts.Add(text.Substring(start, i - start)); start = i + 1; }
        }
        parts.Add(text.Substring(start));
        return parts;
    }

    /// <summary>Applies a rewrite to the parts of the text outside string literals.</summary>
    private static string OutsideStrings(string sql, Func<string, string> rewrite)
    {
        var sb = new StringBuilder();
        int i = 0;
        while (i < sql.Length)
        {
            int q = sql.IndexOf('\'', i);
            if (q < 0) { sb.Append(rewrite(sql.Substring(i))); break; }
            sb.Append(rewrite(sql.Substring(i, q - i)));
            int end = q + 1;
            while (end < sql.Length && !(sql[end] == '\'' && (end + 1 >= sql.Length || sql[end + 1] != '\''))) end += sql[end] == '\'' ? 2 : 1;
            sb.Append(sql, q, Math.Min(end + 1, sql.Length) - q);
            i = end + 1;
        }
        return sb.ToString();
    }

    public static string Translate(string sql)
    {
        sql = sql.Trim();
        // SET statements come back as an empty statement, so NOCOUNT, DATEFORMAT, isolation levels
        // and the other listed options have no effect here, unlike SQL Server, which applies them
        // to the session.
        if (Regex.IsMatch(sql, @"^SET\s+(NOCOUNT|ANSI|QUOTED|DATEFORMAT|TEXTSIZE|ARITHABORT|CONCAT|LOCK|TRANSACTION|XACT|IMPLICIT)", RegexOptions.IgnoreCase)) return "";
        if (Regex.IsMatch(sql, @"^BEGIN\s+TRAN(SACTION)?\b", RegexOptions.IgnoreCase)) return "BEGIN";
        if (Regex.IsMatch(sql, @"^COMMIT(\s+TRAN(SACTION)?)?\b", RegexOptions.IgnoreCase)) return "COMMIT";
        if (Regex.IsMatch(sql, @"^ROLLBACK(\s+TRAN(SACTION)?)?\b", RegexOptions.IgnoreCase)) return "ROLLBACK";
        sql = OutsideStrings(sql, code =>
        {
            code = Regex.Replace(code, @"\[(\w[\w ]*)\]", "\"$1\"");
            // GETDATE becomes SQLite local time as text to the whole second, whereas SQL Server's
            // GETDATE returns a datetime value that carries fractions of a second.
            code = Regex.Replace(code, @"\bGETDATE\s*\(\s*\)", "datetime('now','localtime')", RegexOptions.IgnoreCase);
            code = Regex.Replace(code, @"\bISNULL\s*\(", "IFNULL(", RegexOptions.IgnoreCase);
            return code;
        });
        sql = RewriteCalls(sql, "CONVERT", args =>
        {
            string type = args[0].Trim();
            bool text = Regex.IsMatch(type, @"^n?(var)?char", RegexOptions.IgnoreCase);
            if (args.Count == 3 && text) return $"tsql_convert({args[1]}, {args[2]})";
            return $"CAST({args[1]} AS {(text ? "TEXT" : type)})";
        });
        return StringPlus(sql);
    }

    /// <summary>Rewrites every call NAME(args) outside strings, innermost first.</summary>
    private static string RewriteCalls(string sql, string name, Func<List<string>, string> rewrite)
    {
        var call = new Regex(@"(?<![\w\.""])" + name + @"\s*\(", RegexOptions.IgnoreCase);
        int from = 0;
        while (true)
        {
            Match m = call.Match(sql, from);
            if (!m.Success) return sql;
            if (InString(sql, m.Index)) { from = m.Index + 1; continue; }
            int close = Close(sql, m.Index + m.Length - 1);
            if (close < 0) return sql;
            string inner = RewriteCalls(sql.Substring(m.Index + m.Length, close - m.Index - m.Length), name, rewrite);
            List<string> args = SplitTopLevel(inner, ',');
            string replacement = rewrite(args);
            sql = sql.Substring(0, m.Index) + replacement + sql.Substring(close + 1);
            from = m.Index + replacement.Length;
        }
    }

    private static bool InString(string sql, int index)
    {
        bool inString = false;
        for (int i = 0; i < index; i++) if (sql[i] == '\'') inString = !inString;
        return inString;
    }

    /// <summary>The index of the parenthesis that closes the one at open, or -1.</summary>
    private static int Close(string sql, int open)
    {
        int depth = 0;
        bool inString = false;
        for (int i = open; i < sql.Length; i++)
        {
            char c = sql[i];
            if (c == '\'') inString = !inString;
            else if (inString) continue;
            else if (c == '(') depth++;
            else if (c == ')' && --depth == 0) return i;
        }
        return -1;
    }

    /// <summary>
    /// T-SQL joins text with +, SQLite with ||. A + next to a string literal becomes ||; other
    /// + operators stay arithmetic.
    /// </summary>
    private static string StringPlus(string sql)
    {
        sql = Regex.Replace(sql, @"('(?:[^']|'')*')\s*\+", "$1 ||");
        sql = Regex.Replace(sql, @"\+\s*('(?:[^']|'')*')", "|| $1");
        return sql;
    }
}
