// Stand-in for the Microsoft Access/Jet engine, which cannot be had here (no Jet/ACE OLE DB
// provider exists for Mono on Linux). It hands the given Jet SQL on to SQLite through
// Mono.Data.Sqlite: ToSqlite rewrites the Jet-only syntax the code uses (TOP, #date#, + on
// strings, Left/Right/InStr, UPDATE ... JOIN ... SET) and Open registers the Jet functions
// (Left, Right, Len, InStr, DateDiff, Now) on every connection.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using Mono.Data.Sqlite;

namespace Jet
{
    public static class JetDb
    {
        static JetDb()   // runs once; Mono.Data.Sqlite binds registered functions on every Open
        {
            foreach (Type f in new[] { typeof(LeftFn), typeof(RightFn), typeof(LenFn), typeof(InStrFn), typeof(DateDiffFn), typeof(NowFn) })
                SqliteFunction.RegisterFunction(f);
        }

        // Opens a connection to the SQLite file, with the Jet functions registered.
        public static SqliteConnection Open(string file)
        {
            var cn = new SqliteConnection("Data Source=" + file + ";Version=3;FailIfMissing=True;");
            cn.Open();
            return cn;
        }

        // Turns one Jet statement into SQLite. String literals and ? placeholders are left alone.
        public static string ToSqlite(string sql)
        {
            if (string.IsNullOrEmpty(sql)) return sql;
            List<string> t = UpdateJoin(Lex(sql));
            for (int i = 0; i < t.Count; i++)
            {
                string w = t[i].ToLowerInvariant();
                if ((w == "left" || w == "right" || w == "instr") && Is(t, Next(t, i), "(")
                    && !Is(t, Prev(t, i), "."))
                    t[i] = "jet_" + w;   // left/right are SQLite keywords; SQLite's own instr is instr(s, find)
                else if (w == "+" && (IsLit(t, Prev(t, i)) || IsLit(t, Next(t, i))))
                    t[i] = "||";
            }
            return Top(t);
        }

        // select top N ... -> select ... limit N, at the end of that select (statement or parenthesis).
        static string Top(List<string> t)
        {
            var sb = new StringBuilder();
            var open = new Stack<string>();
            string outer = null;
            for (int i = 0; i < t.Count; i++)
            {
                string s = t[i];
                if (s == "(") open.Push(null);
                else if (s == ")" && open.Count > 0) { string n = open.Pop(); if (n != null) sb.Append(" limit ").Append(n); }
                else if (Is(t, i, "select"))
                {
                    int a = Next(t, i), b = Next(t, a);
                    if (Is(t, a, "top") && b >= 0 && char.IsDigit(t[b][0]))
                    {
                        if (open.Count > 0) { open.Pop(); open.Push(t[b]); } else outer = t[b];
                        sb.Append(b + 1 < t.Count && char.IsWhiteSpace(t[b + 1][0]) ? s : s + " ");
                        i = b;
                        continue;
                    }
                }
                sb.Append(s);
            }
            if (outer != null)
            {
                string r = sb.ToString().TrimEnd();
                bool semi = r.EndsWith(";");
                return (semi ? r.Substring(0, r.Length - 1).TrimEnd() : r) + " limit " + outer + (semi ? ";" : "");
            }
            return sb.ToString();
        }

        // update A [left|inner] join B c on COND set A.x=c.y[, ...] [where W]
        //   -> update A set x=c.y[, ...] from B c where COND [and (W)]
        static List<string> UpdateJoin(List<string> t)
        {
            int u = Next(t, -1);
            if (!Is(t, u, "update")) return t;
            int join = -1, on = -1, set = -1, where = -1, depth = 0;
            for (int i = u + 1; i < t.Count; i++)
            {
                if (t[i] == "(") depth++;
                else if (t[i] == ")") depth--;
                else if (depth != 0) continue;
                else if (join < 0 && Is(t, i, "join")) join = i;
                else if (join >= 0 && on < 0 && Is(t, i, "on")) on = i;
                else if (on >= 0 && set < 0 && Is(t, i, "set")) set = i;
                else if (set >= 0 && where < 0 && Is(t, i, "where")) where = i;
            }
            if (join < 0 || on < 0 || set < 0) return t;
            int k = Prev(t, join);
            while (k > u && (Is(t, k, "left") || Is(t, k, "right") || Is(t, k, "inner") || Is(t, k, "outer"))) k = Prev(t, k);
            int end = where < 0 ? t.Count : where;
            var sets = t.GetRange(set + 1, end - set - 1);
            var starts = new List<int> { -1 };   // where each assignment starts
            depth = 0;
            for (int i = 0; i < sets.Count; i++)
            {
                if (sets[i] == "(") depth++;
                else if (sets[i] == ")") depth--;
                else if (depth == 0 && sets[i] == ",") starts.Add(i);
            }
            for (int s = starts.Count - 1; s >= 0; s--)
            {   // drop the qualifier of the target: A.x= / [A].x= -> x=
                int a = Next(sets, starts[s]), d = Next(sets, a), c = Next(sets, d);
                if (a >= 0 && Is(sets, d, ".") && c >= 0 && Is(sets, Next(sets, c), "="))
                    sets.RemoveRange(a, c - a);
            }
            var r = new List<string> { t[u] };
            r.AddRange(t.GetRange(u + 1, k - u));
            int name = Next(t, u), alias = Next(t, name);
            if (alias > 0 && alias <= k && !Is(t, alias, "as")) r.Insert(alias - u, "as ");   // SQLite wants AS before the alias
            r.Add(" set"); r.AddRange(sets);
            r.Add(" from"); r.AddRange(t.GetRange(join + 1, on - join - 1));
            r.Add(" where ("); r.AddRange(t.GetRange(on + 1, set - on - 1)); r.Add(")");
            if (where >= 0) { r.Add(" and ("); r.AddRange(t.GetRange(where + 1, t.Count - where - 1)); r.Add(")"); }
            return r;
        }

        // Tokens: 'literal', [name], "name", word/number, run of white space, or one other character.
        // #date# literals become 'yyyy-MM-dd HH:mm:ss' literals here.
        static List<string> Lex(string s)
        {
            var t = new List<string>();
            int i = 0, n = s.Length;
            while (i < n)
            {
                char c = s[i];
                int j = i + 1;
                if (c == '\'')
                {
                    while (j < n && (s[j] != '\'' || (j + 1 < n && s[j + 1] == '\''))) j += s[j] == '\'' ? 2 : 1;
                    j = Math.Min(j + 1, n);
                }
                else if (c == '[' || c == '"') { int e = s.IndexOf(c == '[' ? ']' : '"', j); j = e < 0 ? n : e + 1; }
                else if (c == '#')
                {
                    int e = s.IndexOf('#', j);
                    DateTime d;
                    if (e > j && ParseDate(s.Substring(j, e - j), out d))
                    { t.Add("'" + d.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "'"); i = e + 1; continue; }
                }
                else if (char.IsWhiteSpace(c)) { while (j < n && char.IsWhiteSpace(s[j])) j++; }
                else if (char.IsLetterOrDigit(c) || c == '_') { while (j < n && (char.IsLetterOrDigit(s[j]) || s[j] == '_')) j++; }
                t.Add(s.Substring(i, j - i));
                i = j;
            }
            return t;
        }

        // Index of the next / previous token that is not white space, -1 when none.
        static int Next(List<string> t, int i) { for (i++; i >= 0 && i < t.Count; i++) if (!char.IsWhiteSpace(t[i][0])) return i; return -1; }
        static int Prev(List<string> t, int i) { for (i--; i >= 0; i--) if (!char.IsWhiteSpace(t[i][0])) return i; return -1; }
        static bool Is(List<string> t, int i, string w) { return i >= 0 && i < t.Count && string.Equals(t[i], w, StringComparison.OrdinalIgnoreCase); }
        static bool IsLit(List<string> t, int i) { return i >= 0 && t[i][0] == '\''; }

        internal static bool ParseDate(object o, out DateTime d)
        {
            d = DateTime.MinValue;
            if (o is DateTime) { d = (DateTime)o; return true; }
            string s = o as string;
            if (string.IsNullOrWhiteSpace(s)) return false;
            return DateTime.TryParse(s, CultureInfo.CurrentCulture, DateTimeStyles.AllowWhiteSpaces, out d)
                || DateTime.TryParse(s, CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces, out d);
        }
        internal static string Str(object o) { return o == null || o is DBNull ? null : Convert.ToString(o, CultureInfo.InvariantCulture); }
    }

    [SqliteFunction(Name = "jet_left", Arguments = 2, FuncType = FunctionType.Scalar)]
    class LeftFn : SqliteFunction
    {
        public override object Invoke(object[] a)
        {
            string s = JetDb.Str(a[0]); if (s == null || a[1] is DBNull) return DBNull.Value;
            int n = Math.Max(0, Convert.ToInt32(a[1]));
            return n >= s.Length ? s : s.Substring(0, n);
        }
    }

    [SqliteFunction(Name = "jet_right", Arguments = 2, FuncType = FunctionType.Scalar)]
    class RightFn : SqliteFunction
    {
        public override object Invoke(object[] a)
        {
            string s = JetDb.Str(a[0]); if (s == null || a[1] is DBNull) return DBNull.Value;
            int n = Math.Max(0, Convert.ToInt32(a[1]));
            return n >= s.Length ? s : s.Substring(s.Length - n);
        }
    }

    [SqliteFunction(Name = "len", Arguments = 1, FuncType = FunctionType.Scalar)]
    class LenFn : SqliteFunction
    {
        public override object Invoke(object[] a) { string s = JetDb.Str(a[0]); return s == null ? (object)DBNull.Value : (long)s.Length; }
    }

    // InStr(start, s, find): 1-based, 0 when not found, text (case-insensitive) compare as Access does.
    [SqliteFunction(Name = "jet_instr", Arguments = 3, FuncType = FunctionType.Scalar)]
    class InStrFn : SqliteFunction
    {
        public override object Invoke(object[] a)
        {
            string s = JetDb.Str(a[1]), f = JetDb.Str(a[2]);
            if (a[0] is DBNull || s == null || f == null) return DBNull.Value;
            int start = Convert.ToInt32(a[0]);
            if (start < 1 || start > s.Length) return 0L;
            return (long)(s.IndexOf(f, start - 1, StringComparison.OrdinalIgnoreCase) + 1);
        }
    }

    // DateDiff(interval, d1, d2) = d2 - d1 in calendar days ('d'), calendar weeks ('ww'), months ('m'), years ('yyyy').
    [SqliteFunction(Name = "datediff", Arguments = 3, FuncType = FunctionType.Scalar)]
    class DateDiffFn : SqliteFunction
    {
        public override object Invoke(object[] a)
        {
            DateTime x, y;
            string iv = (JetDb.Str(a[0]) ?? "").Trim().ToLowerInvariant();
            if (!JetDb.ParseDate(a[1], out x) || !JetDb.ParseDate(a[2], out y)) return DBNull.Value;
            switch (iv)
            {
                case "d": return (long)(y.Date - x.Date).TotalDays;
                case "ww":
                    return (long)((y.Date.AddDays(-(int)y.DayOfWeek) - x.Date.AddDays(-(int)x.DayOfWeek)).TotalDays / 7);
                case "m": return (long)((y.Year - x.Year) * 12 + y.Month - x.Month);
                case "yyyy": return (long)(y.Year - x.Year);
                default: return DBNull.Value;
            }
        }
    }

    [SqliteFunction(Name = "now", Arguments = 0, FuncType = FunctionType.Scalar)]
    class NowFn : SqliteFunction
    {
        public override object Invoke(object[] a) { return DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture); }
    }
}
