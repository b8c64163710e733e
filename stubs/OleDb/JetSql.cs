// Stand-in for Jet and System.Data.OleDb: reads the Jet SQL that the managers send as SQLite SQL,
// and gives SQLite the Jet functions that they call.
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace System.Data.OleDb
{
    internal static class JetSql
    {
        // Quoted text, @placeholders, words, runs of spaces and single characters.
        private static readonly Regex Token = new Regex(@"'(?:[^']|'')*'|""[^""]*""|@\w+|\w+|\s+|.");
        // Calls that give text, so that a + beside them joins texts.
        private static readonly string[] TextCalls = { "cstr", "iif", "switch", "format" };

        internal static string ToSqlite(string jet)
        {
            List<string> t = new List<string>();
            foreach (Match m in Token.Matches(jet)) t.Add(m.Value);
            int placeholders = 0;
            string limit = "";
            for (int i = 0; i < t.Count; i++)
            {
                if (t[i][0] == '"')
                {
                    t[i] = "'" + t[i].Trim('"').Replace("'", "''") + "'";
                }
                else if (t[i][0] == '@')
                {
                    t[i] = "@p" + placeholders++;
                }
                else if (t[i].Equals("top", StringComparison.OrdinalIgnoreCase) && Prev(t, i) >= 0
                    && t[Prev(t, i)].Equals("select", StringComparison.OrdinalIgnoreCase))
                {
                    limit = " LIMIT " + t[Next(t, i)];
                    t[Next(t, i)] = " ";
                    t[i] = " ";
                }
                else if (t[i] == "+" && (GivesText(t, Prev(t, i), true) || GivesText(t, Next(t, i), false)))
                {
                    t[i] = "||";
                }
            }
            return string.Concat(t) + limit;
        }

        private static int Prev(List<string> t, int i)
        {
            do { i--; } while (i >= 0 && t[i].Trim() == "");
            return i;
        }

        private static int Next(List<string> t, int i)
        {
            do { i++; } while (i < t.Count && t[i].Trim() == "");
            return i;
        }

        // Quoted text, or a call of CStr, IIf, Switch or Format that ends (before +) or starts (after +) at i.
        private static bool GivesText(List<string> t, int i, bool beforePlus)
        {
            if (i < 0 || i >= t.Count) return false;
            if (t[i][0] == '\'' || t[i][0] == '"') return true;
            if (!beforePlus)
            {
                return Array.IndexOf(TextCalls, t[i].ToLowerInvariant()) >= 0 && Next(t, i) < t.Count && t[Next(t, i)] == "(";
            }
            if (t[i] != ")") return false;
            for (int depth = 0; i >= 0; i--)
            {
                if (t[i] == ")") depth++;
                if (t[i] == "(" && --depth == 0) break;
            }
            int call = Prev(t, i);
            return call >= 0 && Array.IndexOf(TextCalls, t[call].ToLowerInvariant()) >= 0;
        }

        internal static void AddFunctions(SqliteConnection conn)
        {
            // Switch(c1,v1,c2,v2,...): the value after the first true condition, else Null.
            conn.CreateFunction("Switch", (object[] args) =>
            {
                for (int i = 0; i + 1 < args.Length; i += 2)
                {
                    if (!(args[i] is DBNull) && Convert.ToDouble(args[i], CultureInfo.InvariantCulture) != 0) return args[i + 1];
                }
                return DBNull.Value;
            });
            // Format(date,'yyyy-mm-dd hh:mm'): mm is the month, but the minutes after hh.
            conn.CreateFunction("Format", (object value, string format) => value is DBNull ? null
                : DateTime.Parse(value.ToString(), CultureInfo.InvariantCulture)
                    .ToString(format.Replace("mm", "MM").Replace("hh:MM", "HH:mm"), CultureInfo.InvariantCulture));
            conn.CreateFunction("CStr", (object value) => value is DBNull ? null : Convert.ToString(value, CultureInfo.InvariantCulture));
        }
    }
}
