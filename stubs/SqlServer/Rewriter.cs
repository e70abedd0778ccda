// Stand-in for SQL Server: rewrites the Transact-SQL the project sends into PostgreSQL, token by token,
// outside string literals and comments.
using System.Text;

namespace SqlServerStandIn;

enum TokKind { Space, Comment, Str, Word, Quoted, Num, Param, Sym }

record Tok(TokKind Kind, string Text)
{
    public bool Is(string word) => (Kind == TokKind.Word || Kind == TokKind.Sym) && string.Equals(Text, word, StringComparison.OrdinalIgnoreCase);
    public override string ToString() => Text;
}

static class Rewriter
{
    public static List<Tok> Tokenize(string sql)
    {
        var list = new List<Tok>();
        int i = 0;
        while (i < sql.Length)
        {
            char c = sql[i];
            int start = i;
            if (char.IsWhiteSpace(c)) { while (i < sql.Length && char.IsWhiteSpace(sql[i])) i++; list.Add(new Tok(TokKind.Space, sql[start..i])); }
            else if (c == '-' && i + 1 < sql.Length && sql[i + 1] == '-') { while (i < sql.Length && sql[i] != '\n') i++; list.Add(new Tok(TokKind.Comment, sql[start..i])); }
            else if (c == '/' && i + 1 < sql.Length && sql[i + 1] == '*') { int e = sql.IndexOf("*/", i + 2); i = e < 0 ? sql.Length : e + 2; list.Add(new Tok(TokKind.Comment, sql[start..i])); }
            else if (c == '\'' || ((c == 'N' || c == 'n') && i + 1 < sql.Length && sql[i + 1] == '\''))
            {
                if (c != '\'') i++;
                int s = i++;
                while (i < sql.Length) { if (sql[i] == '\'') { if (i + 1 < sql.Length && sql[i + 1] == '\'') i += 2; else { i++; break; } } else i++; }
                list.Add(new Tok(TokKind.Str, sql[s..i]));
            }
            else if (c == '[') { int e = sql.IndexOf(']', i); i = e < 0 ? sql.Length : e + 1; list.Add(Identifier(sql[(start + 1)..(i - 1)])); }
            else if (c == '"') { int e = sql.IndexOf('"', i + 1); i = e < 0 ? sql.Length : e + 1; list.Add(Identifier(sql[(start + 1)..(i - 1)])); }
            else if (c == '@' || c == '#' || char.IsLetter(c) || c == '_')
            {
                i++;
                while (i < sql.Length && (char.IsLetterOrDigit(sql[i]) || sql[i] == '_' || sql[i] == '@' || sql[i] == '#' || sql[i] == '$')) i++;
                string w = sql[start..i];
                list.Add(new Tok(w.StartsWith("@") && !w.StartsWith("@@") ? TokKind.Param : TokKind.Word, w));
            }
            else if (char.IsDigit(c)) { while (i < sql.Length && (char.IsDigit(sql[i]) || sql[i] == '.')) i++; list.Add(new Tok(TokKind.Num, sql[start..i])); }
            else
            {
                string two = i + 1 < sql.Length ? sql.Substring(i, 2) : "";
                if (two is "<>" or "<=" or ">=" or "!=" or "::") i += 2; else i++;
                list.Add(new Tok(TokKind.Sym, sql[start..i]));
            }
        }
        return list;
    }

    /// <summary>[name] or "name": a plain identifier stays bare, anything else is quoted.</summary>
    static Tok Identifier(string name)
    {
        bool plain = name.Length > 0 && (char.IsLetter(name[0]) || name[0] == '_') && name.All(ch => char.IsLetterOrDigit(ch) || ch == '_');
        return plain ? new Tok(TokKind.Word, name) : new Tok(TokKind.Quoted, "\"" + name + "\"");
    }

    static readonly HashSet<string> Databases = new(StringComparer.OrdinalIgnoreCase) { "MINONO", "FALCOERP", "FSM", "TMS", "ATTEND", "TCM", "PRODCAT", "CRSSerial", "MASTER" };

    public static string Rewrite(string sql)
    {
        var t = Tokenize(sql).Where(x => x.Kind != TokKind.Comment).ToList();
        QualifiedNames(t);
        Simple(t);
        LikeClasses(t);
        Convert(t);
        UpdateFrom(t);
        DeleteJoin(t);
        SelectLists(t);
        Top(t);
        return string.Concat(t.Select(x => x.Text));
    }

    static int Next(List<Tok> t, int i) { i++; while (i < t.Count && t[i].Kind == TokKind.Space) i++; return i; }
    static int Prev(List<Tok> t, int i) { i--; while (i >= 0 && t[i].Kind == TokKind.Space) i--; return i; }
    static bool At(List<Tok> t, int i, string w) => i >= 0 && i < t.Count && t[i].Is(w);

    /// <summary>DB..T and DB.dbo.T to db.t, dbo.X to X, a leading ..T to T.</summary>
    static void QualifiedNames(List<Tok> t)
    {
        for (int i = 0; i < t.Count; i++)
        {
            if (t[i].Kind != TokKind.Word && !t[i].Is(".")) continue;
            if (t[i].Kind == TokKind.Word && i + 3 < t.Count && t[i + 1].Is(".") && (t[i + 2].Is(".") || (t[i + 2].Is("dbo") && t[i + 3].Is("."))) && (i == 0 || !t[i - 1].Is(".")))
            {
                int drop = t[i + 2].Is(".") ? 2 : 3;
                t[i] = new Tok(TokKind.Word, Databases.Contains(t[i].Text) ? t[i].Text.ToLowerInvariant() : t[i].Text);
                t.RemoveRange(i + 1, drop);
                t.Insert(i + 1, new Tok(TokKind.Sym, "."));
                i++;
            }
            else if (t[i].Is("dbo") && i + 1 < t.Count && t[i + 1].Is(".") && (i == 0 || !t[i - 1].Is(".")))
                t.RemoveRange(i, 2);
            else if (t[i].Is(".") && i + 2 < t.Count && t[i + 1].Is(".") && (t[i + 2].Kind == TokKind.Word) && (i == 0 || t[i - 1].Kind == TokKind.Space || t[i - 1].Is("(")))
                t.RemoveRange(i, 2);
        }
    }

    /// <summary>Word-level rewrites: @@SPID, INSERT t, DELETE t WHERE, SET NOCOUNT, ISNULL in expressions.</summary>
    static void Simple(List<Tok> t)
    {
        for (int i = 0; i < t.Count; i++)
        {
            if (t[i].Is("@@SPID")) t[i] = new Tok(TokKind.Word, "pg_backend_pid()");
            else if (t[i].Kind == TokKind.Str && At(t, Prev(t, i), "AS")) t[i] = new Tok(TokKind.Quoted, "\"" + t[i].Text[1..^1].Replace("''", "'") + "\"");
            else if (t[i].Is("INSERT") && t.Count > Next(t, i) && t[Next(t, i)].Kind == TokKind.Word && !t[Next(t, i)].Is("INTO"))
                t.Insert(i + 1, new Tok(TokKind.Word, " INTO"));
            else if (t[i].Is("DELETE"))
            {
                int n = Next(t, i);
                if (n < t.Count && t[n].Kind == TokKind.Word && !t[n].Is("FROM"))
                {
                    int after = Next(t, n);
                    while (after < t.Count && t[after].Is(".")) after = Next(t, Next(t, after));
                    if (after >= t.Count || t[after].Is("WHERE") || t[after].Is(";")) t.Insert(i + 1, new Tok(TokKind.Word, " FROM"));
                }
            }
            else if (t[i].Is("SET") && At(t, Next(t, i), "NOCOUNT"))
            {
                int end = Next(t, Next(t, i));
                t.RemoveRange(i, Math.Min(t.Count, end + 1) - i);
                i--;
            }
        }
    }

    static int Close(List<Tok> t, int open)
    {
        int depth = 0;
        for (int i = open; i < t.Count; i++)
        {
            if (t[i].Is("(")) depth++;
            else if (t[i].Is(")") && --depth == 0) return i;
        }
        return t.Count - 1;
    }

    /// <summary>
    /// LIKE with a [character class] pattern, which PostgreSQL's LIKE lacks, becomes a case-insensitive
    /// regular expression match: % is .*, _ is ., a class stays a class.
    /// </summary>
    static void LikeClasses(List<Tok> t)
    {
        for (int i = 0; i < t.Count; i++)
        {
            if (!t[i].Is("LIKE")) continue;
            int p = Next(t, i);
            if (p >= t.Count || t[p].Kind != TokKind.Str || !t[p].Text.Contains('[')) continue;
            string pattern = t[p].Text[1..^1].Replace("''", "'");
            var re = new StringBuilder("^");
            bool inClass = false;
            foreach (char ch in pattern)
            {
                if (inClass) { re.Append(ch == '\\' ? "\\\\" : ch.ToString()); inClass = ch != ']'; }
                else if (ch == '[') { re.Append(ch); inClass = true; }
                else if (ch == '%') re.Append(".*");
                else if (ch == '_') re.Append('.');
                else re.Append(char.IsLetterOrDigit(ch) || ch == ' ' ? ch.ToString() : "\\" + ch);
            }
            t[i] = new Tok(TokKind.Sym, "~*");
            t[p] = new Tok(TokKind.Str, "'" + re.Append('$').ToString().Replace("'", "''") + "'");
        }
    }

    /// <summary>CONVERT(type, x[, style]) to CAST(x AS type).</summary>
    static void Convert(List<Tok> t)
    {
        for (int i = 0; i < t.Count; i++)
        {
            if (!t[i].Is("CONVERT")) continue;
            int open = Next(t, i);
            if (!At(t, open, "(")) continue;
            int close = Close(t, open);
            var args = SplitTopLevel(t, open + 1, close);
            if (args.Count < 2) continue;
            var type = t.GetRange(args[0].s, args[0].e - args[0].s);
            var value = t.GetRange(args[1].s, args[1].e - args[1].s);
            var repl = new List<Tok> { new(TokKind.Word, "CAST"), new(TokKind.Sym, "(") };
            repl.AddRange(value);
            repl.Add(new Tok(TokKind.Word, " AS "));
            repl.AddRange(type);
            repl.Add(new Tok(TokKind.Sym, ")"));
            t.RemoveRange(i, close - i + 1);
            t.InsertRange(i, repl);
        }
    }

    /// <summary>The comma-separated parts between from and to at the top paren level, as [s, e) ranges.</summary>
    static List<(int s, int e)> SplitTopLevel(List<Tok> t, int from, int to)
    {
        var parts = new List<(int, int)>();
        int depth = 0, start = from;
        for (int i = from; i < to; i++)
        {
            if (t[i].Is("(")) depth++;
            else if (t[i].Is(")")) depth--;
            else if (t[i].Is(",") && depth == 0) { parts.Add((start, i)); start = i + 1; }
        }
        parts.Add((start, to));
        return parts;
    }

    static readonly string[] ClauseEnds = { "WHERE", "GROUP", "ORDER", "HAVING", "UNION", "EXCEPT", "INTERSECT", ";", "UPDATE", "INSERT", "DELETE", "SELECT", "SET" };

    /// <summary>End (exclusive) of the clause that starts at from: the next clause keyword at the same depth.</summary>
    static int ClauseEnd(List<Tok> t, int from, params string[] ends)
    {
        int depth = 0;
        for (int i = from; i < t.Count; i++)
        {
            if (t[i].Is("(")) depth++;
            else if (t[i].Is(")")) { if (--depth < 0) return i; }
            else if (depth == 0 && ends.Any(e => t[i].Is(e))) return i;
        }
        return t.Count;
    }

    /// <summary>UPDATE a SET ... FROM t a WHERE ... to UPDATE t a SET ... WHERE ...</summary>
    static void UpdateFrom(List<Tok> t)
    {
        for (int i = 0; i < t.Count; i++)
        {
            if (!t[i].Is("UPDATE")) continue;
            int alias = Next(t, i), set = Next(t, alias);
            if (!At(t, set, "SET") || t[alias].Kind != TokKind.Word) continue;
            int from = ClauseEnd(t, set + 1, "FROM", "WHERE", ";");
            if (!At(t, from, "FROM")) continue;
            int end = ClauseEnd(t, from + 1, "WHERE", ";");
            var source = t.GetRange(from + 1, end - from - 1);
            t.RemoveRange(from, end - from);
            t.RemoveAt(alias);
            t.InsertRange(alias, source);
            t.Insert(alias + source.Count, new Tok(TokKind.Space, " "));
        }
    }

    /// <summary>DELETE a FROM t a [joins] WHERE w to DELETE FROM t a WHERE a.ctid IN (SELECT a.ctid FROM t a [joins] WHERE w).</summary>
    static void DeleteJoin(List<Tok> t)
    {
        for (int i = 0; i < t.Count; i++)
        {
            if (!t[i].Is("DELETE")) continue;
            int alias = Next(t, i), from = Next(t, alias);
            if (alias >= t.Count || t[alias].Kind != TokKind.Word || t[alias].Is("FROM") || !At(t, from, "FROM")) continue;
            int table = Next(t, from);
            int end = ClauseEnd(t, table, ";");
            string a = t[alias].Text;
            int tableEnd = Next(t, table);
            while (tableEnd < t.Count && t[tableEnd].Is(".")) tableEnd = Next(t, Next(t, tableEnd));
            string tableText = string.Concat(t.GetRange(table, tableEnd - table).Select(x => x.Text)).Trim();
            string rest = string.Concat(t.GetRange(table, end - table).Select(x => x.Text));
            string sql = "DELETE FROM " + tableText + " " + a + " WHERE " + a + ".ctid IN (SELECT " + a + ".ctid FROM " + rest + ")";
            t.RemoveRange(i, end - i);
            t.InsertRange(i, Tokenize(sql));
        }
    }

    /// <summary>A select-list item "alias = expr" becomes "expr AS alias".</summary>
    static void SelectLists(List<Tok> t)
    {
        for (int i = 0; i < t.Count; i++)
        {
            if (!t[i].Is("SELECT")) continue;
            int start = Next(t, i);
            if (At(t, start, "DISTINCT")) start = Next(t, start);
            if (At(t, start, "TOP")) { start = Next(t, start); start = At(t, start, "(") ? Next(t, Close(t, start)) : Next(t, start); }
            int end = ClauseEnd(t, start, "FROM", "WHERE", "GROUP", "ORDER", "UNION", "INTO", ";");
            var parts = SplitTopLevel(t, start, end);
            for (int p = parts.Count - 1; p >= 0; p--)
            {
                int s = parts[p].s;
                while (s < parts[p].e && t[s].Kind == TokKind.Space) s++;
                int eq = Next(t, s);
                if (s >= parts[p].e || eq >= parts[p].e || !(t[s].Kind == TokKind.Word || t[s].Kind == TokKind.Quoted) || !t[eq].Is("=")) continue;
                var name = t[s];
                var expr = t.GetRange(eq + 1, parts[p].e - eq - 1);
                int trail = expr.Count;
                while (trail > 0 && expr[trail - 1].Kind == TokKind.Space) trail--;
                var repl = expr.GetRange(0, trail);
                repl.Add(new Tok(TokKind.Word, " AS " + name.Text));
                repl.AddRange(expr.GetRange(trail, expr.Count - trail));
                t.RemoveRange(s, parts[p].e - s);
                t.InsertRange(s, repl);
            }
        }
    }

    /// <summary>SELECT [DISTINCT] TOP n ... to SELECT [DISTINCT] ... LIMIT n at the end of that SELECT.</summary>
    static void Top(List<Tok> t)
    {
        for (int i = 0; i < t.Count; i++)
        {
            if (!t[i].Is("TOP")) continue;
            int prev = Prev(t, i);
            if (!(At(t, prev, "SELECT") || (At(t, prev, "DISTINCT") && At(t, Prev(t, prev), "SELECT")))) continue;
            int n = Next(t, i), after;
            string count;
            if (At(t, n, "(")) { int c = Close(t, n); count = string.Concat(t.GetRange(n + 1, c - n - 1).Select(x => x.Text)); after = c + 1; }
            else { count = t[n].Text; after = n + 1; }
            int end = ClauseEnd(t, after, "UNION", "EXCEPT", "INTERSECT", ";");
            t.Insert(end, new Tok(TokKind.Word, " LIMIT " + count + " "));
            t.RemoveRange(i, after - i);
        }
    }
}
