// Stand-in for Microsoft SQL Server for this project: own code, speaks TDS 7.4, runs on SQLite.
// This file: rewrites the T-SQL that the project sends into SQLite's (regex level; no general T-SQL engine).
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace SqlServerStandIn
{
    static class Translator
    {
        const RegexOptions I = RegexOptions.IgnoreCase | RegexOptions.CultureInvariant;
        static readonly Regex Starter = new Regex(@"\G[ \t\r]*(CREATE|INSERT|UPDATE|DELETE|DROP|ALTER|SELECT)\b", I);
        static readonly Regex ColumnDef = new Regex(@"^(""[^""]+""|\w+)\s+""?(\w+)""?(\s*\([^)]*\))?(.*)$", I | RegexOptions.Singleline);
        const string Now = "strftime('%Y-%m-%d %H:%M:%f','now','localtime')";
        const string NewGuid = "(hex(randomblob(4))||'-'||hex(randomblob(2))||'-4'||substr(hex(randomblob(2)),2)||'-A'||substr(hex(randomblob(2)),2)||'-'||hex(randomblob(6)))";

        /// <summary>Splits a batch at ';' and at line starts that open a new statement; drops comments.</summary>
        public static List<string> Split(string sql)
        {
            var list = new List<string>();
            var cur = new StringBuilder();
            int depth = 0;
            for (int i = 0; i < sql.Length; i++)
            {
                char c = sql[i];
                if (c == '\'' || c == '"' || c == '[')
                {
                    char end = c == '[' ? ']' : c;
                    int j = i + 1;
                    for (; j < sql.Length; j++)
                        if (sql[j] == end) { if (j + 1 < sql.Length && sql[j + 1] == end) j++; else break; }
                    cur.Append(sql, i, Math.Min(j + 1, sql.Length) - i);
                    i = j;
                    continue;
                }
                if (c == '-' && i + 1 < sql.Length && sql[i + 1] == '-') { while (i + 1 < sql.Length && sql[i + 1] != '\n') i++; continue; }
                if (c == '/' && i + 1 < sql.Length && sql[i + 1] == '*')
                {
                    int e = sql.IndexOf("*/", i + 2, StringComparison.Ordinal);
                    i = e < 0 ? sql.Length : e + 1;
                    cur.Append(' ');
                    continue;
                }
                if (c == '(') depth++; else if (c == ')') depth--;
                Match next;
                if (depth == 0 && (c == ';' || c == '\n' && (next = Starter.Match(sql, i + 1)).Success && NewStatement(cur.ToString(), next.Groups[1].Value)))
                {
                    if (cur.ToString().Trim().Length > 0) list.Add(cur.ToString().Trim());
                    cur.Clear();
                    if (c == ';') continue;
                }
                cur.Append(c);
            }
            if (cur.ToString().Trim().Length > 0) list.Add(cur.ToString().Trim());
            return list;
        }

        static bool NewStatement(string cur, string word)
        {
            if (!word.Equals("SELECT", StringComparison.OrdinalIgnoreCase)) return true;
            // SELECT continues UNION ... and INSERT INTO t (...) SELECT ...
            return !Regex.IsMatch(cur, @"\b(UNION|ALL|EXCEPT|INTERSECT)\s*$", I)
                && !(Regex.IsMatch(cur, @"^\s*INSERT\b", I) && !Regex.IsMatch(cur, @"\bVALUES\b", I));
        }

        /// <summary>One T-SQL statement as SQLite SQL.</summary>
        public static string Translate(string sql, string database, int spid, string login)
        {
            // Whatever follows sp_who, this gives one fixed row for the calling session, while SQL
            // Server's sp_who lists every current session and can filter by login or session.
            if (Regex.IsMatch(sql, @"^\s*(EXEC(UTE)?\s+)?sp_who\b", I))
                return $"SELECT {spid} AS spid, 0 AS ecid, 'runnable' AS status, {Quote(login)} AS loginame, 'localhost' AS hostname, '  0' AS blk, {Quote(database)} AS dbname, 'SELECT' AS cmd, 0 AS request_id";
            // Rewrite only the text outside string literals (odd parts are literals).
            var parts = Regex.Split(sql, "('(?:[^']|'')*')");
            for (int i = 0; i < parts.Length; i += 2) parts[i] = Code(parts[i], i + 1 < parts.Length, database, spid);
            sql = string.Join("", parts).Trim();
            if (Regex.IsMatch(sql, @"^CREATE\s+TABLE\b", I)) return CreateTable(sql);
            sql = Regex.Replace(sql, @"^DELETE\s+(?!FROM\b)", "DELETE FROM ", I);
            var top = Regex.Match(sql, @"^SELECT\s+(DISTINCT\s+)?TOP\s*\(?\s*(\d+|@\w+)\s*\)?\s", I);
            if (top.Success) sql = "SELECT " + top.Groups[1].Value + sql.Substring(top.Length) + " LIMIT " + top.Groups[2].Value;
            return sql;
        }

        static string Quote(string s) => "'" + s.Replace("'", "''") + "'";

        static string Code(string s, bool beforeLiteral, string database, int spid)
        {
            if (beforeLiteral) s = Regex.Replace(s, @"(?<![\w@#])N$", "", I); // N'...'
            s = Regex.Replace(s, @"\[([^\]]*)\]", "\"$1\"");
            s = Regex.Replace(s, @"(""dbo""|\bdbo)\.", "", I);
            s = Regex.Replace(s, @"\(\s*MAX\s*\)", "", I); // NVARCHAR(MAX), VARBINARY(MAX)
            s = Regex.Replace(s, @"\b(NON)?CLUSTERED\b", "", I);
            s = Regex.Replace(s, @"\bDEFAULT\s+((GETDATE|NEWID)\s*\(\s*\))", "DEFAULT ($1)", I);
            s = Regex.Replace(s, @"@@SPID\b", spid.ToString(), I);
            // Both become SQLite's last_insert_rowid(), which gives 0 when the connection has
            // inserted nothing. SQL Server gives NULL then, and keeps the two apart:
            // SCOPE_IDENTITY leaves out rows that triggers insert.
            s = Regex.Replace(s, @"\bSCOPE_IDENTITY\s*\(\s*\)|@@IDENTITY\b", "last_insert_rowid()", I);
            s = Regex.Replace(s, @"(?<![@\w])@(\w+)", m => "@" + m.Groups[1].Value.ToLowerInvariant()); // names match case-insensitively
            s = Regex.Replace(s, @"\bGETDATE\s*\(\s*\)", Now, I);
            s = Regex.Replace(s, @"\bNEWID\s*\(\s*\)", NewGuid, I);
            // Lists only tables, all under schema 'dbo', while SQL Server also lists views, with
            // TABLE_TYPE 'VIEW', under their own schemas.
            s = Regex.Replace(s, @"""?\bINFORMATION_SCHEMA""?\.""?TABLES\b""?",
                $"(SELECT {Quote(database)} AS TABLE_CATALOG, 'dbo' AS TABLE_SCHEMA, name AS TABLE_NAME, 'BASE TABLE' AS TABLE_TYPE FROM sqlite_master WHERE type='table' AND name NOT LIKE 'sqlite%')", I);
            return s;
        }

        /// <summary>
        /// Keeps the declared SQL Server type names (SQLite keeps them as the column's declared type, which gives
        /// the result metadata); IDENTITY becomes INTEGER PRIMARY KEY AUTOINCREMENT; text columns compare NOCASE.
        /// </summary>
        static string CreateTable(string sql)
        {
            int open = sql.IndexOf('('), close = sql.LastIndexOf(')');
            var items = SplitTopLevel(sql.Substring(open + 1, close - open - 1));
            string identity = null;
            foreach (var it in items)
            {
                var m = ColumnDef.Match(it);
                if (m.Success && Regex.IsMatch(m.Groups[4].Value, @"\bIDENTITY\b", I)) identity = m.Groups[1].Value.Trim('"');
            }
            var output = new List<string>();
            foreach (var it in items)
            {
                var pk = Regex.Match(it, @"^(CONSTRAINT\s+\S+\s+)?PRIMARY\s+KEY\s*\(\s*""?(\w+)""?\s*(ASC)?\s*\)$", I);
                if (pk.Success && string.Equals(pk.Groups[2].Value, identity, StringComparison.OrdinalIgnoreCase)) continue;
                var m = ColumnDef.Match(it);
                if (!m.Success || Regex.IsMatch(it, @"^(CONSTRAINT|PRIMARY|UNIQUE|FOREIGN|CHECK)\b", I)) { output.Add(it); continue; }
                string name = m.Groups[1].Value, type = m.Groups[2].Value + m.Groups[3].Value;
                // Any IDENTITY seed and increment are dropped. AUTOINCREMENT counts up by one from
                // the highest rowid used, while SQL Server starts and steps as IDENTITY(seed,
                // increment) declares.
                if (name.Trim('"').Equals(identity, StringComparison.OrdinalIgnoreCase)) { output.Add(name + " INTEGER PRIMARY KEY AUTOINCREMENT"); continue; }
                // NOCASE folds only ASCII letters, unlike SQL Server's case-insensitive
                // collations, and a declared length such as NVARCHAR(50) is not enforced, where
                // SQL Server rejects longer values.
                if (Regex.IsMatch(m.Groups[2].Value, "CHAR|TEXT|UNIQUEIDENTIFIER", I)) type += " COLLATE NOCASE";
                output.Add(name + " " + type + Regex.Replace(m.Groups[4].Value, @"\bCOLLATE\s+\w+", "", I));
            }
            return sql.Substring(0, open) + "(" + string.Join(", ", output) + ")";
        }

        static List<string> SplitTopLevel(string s)
        {
            var list = new List<string>();
            int depth = 0, start = 0;
            bool quoted = false;
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c == '\'') quoted = !quoted;
                else if (quoted) continue;
                else if (c == '(') depth++;
                else if (c == ')') depth--;
                else if (c == ',' && depth == 0) { list.Add(s.Substring(start, i - start).Trim()); start = i + 1; }
            }
            list.Add(s.Substring(start).Trim());
            return list;
        }
    }
}
