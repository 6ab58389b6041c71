// Stand-in for the Jet 4.0 OLE DB provider the program opens through System.Data.OleDb (Windows only).
// Same type names, compiled into the program so they take the place of the framework's types; the work
// is done by SQLite through Mono.Data.Sqlite. The Data Source of the connection string is the database
// file (a backslash in it is a path separator); when that file is missing it is created from
// ValveSql.sql beside the program. The Jet forms the program's SQL uses and SQLite lacks are rewritten
// outside string literals: TOP n, & between strings, CStr(), an ORDER BY standing before UNION, and
// ?/@name placeholders, bound by position as OLE DB binds them. Only the members the program calls.
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public enum OleDbType { Integer = 3, VarWChar = 202 }

    public class OleDbParameter
    {
        // Bound by position, so the name is not kept.
        public OleDbParameter(string name, object value) { Value = value; }
        public OleDbParameter(string name, OleDbType dataType) { }
        public OleDbParameter(string name, OleDbType dataType, int size) { }
        public object Value { get; set; }
    }

    public sealed class OleDbConnection : IDisposable
    {
        internal readonly SqliteConnection Inner;
        readonly string file;

        public OleDbConnection(string connectionString)
        {
            Match m = Regex.Match(connectionString, @"Data Source\s*=\s*([^;]*)", RegexOptions.IgnoreCase);
            file = m.Groups[1].Value.Trim().Replace('\\', '/');
            Inner = new SqliteConnection("Data Source=" + file);
        }

        public ConnectionState State { get { return Inner.State; } }

        public void Open()
        {
            string script = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ValveSql.sql");
            bool create = !File.Exists(file) && File.Exists(script);
            Inner.Open();
            if (create)
            {
                using (SqliteTransaction t = Inner.BeginTransaction())
                using (SqliteCommand c = new SqliteCommand(File.ReadAllText(script), Inner, t))
                {
                    c.ExecuteNonQuery();
                    t.Commit();
                }
            }
        }

        public void Close() { Inner.Close(); }
        public void Dispose() { Inner.Dispose(); }
        public OleDbTransaction BeginTransaction() { return new OleDbTransaction(this); }
        public OleDbCommand CreateCommand() { return new OleDbCommand(null, this); }
    }

    public sealed class OleDbTransaction : IDisposable
    {
        internal readonly SqliteTransaction Inner;
        internal OleDbTransaction(OleDbConnection connection) { Connection = connection; Inner = connection.Inner.BeginTransaction(); }
        public OleDbConnection Connection { get; private set; }
        public void Commit() { Inner.Commit(); }
        public void Rollback() { Inner.Rollback(); }
        public void Dispose() { Inner.Dispose(); }
    }

    public sealed class OleDbCommand : IDisposable
    {
        public OleDbCommand() { }
        public OleDbCommand(string cmdText, OleDbConnection connection) { CommandText = cmdText; Connection = connection; }

        public string CommandText { get; set; }
        public CommandType CommandType { get; set; }
        public OleDbConnection Connection { get; set; }
        public OleDbTransaction Transaction { get; set; }
        public readonly List<OleDbParameter> Parameters = new List<OleDbParameter>();

        public int ExecuteNonQuery() { using (SqliteCommand c = ToSqlite()) return c.ExecuteNonQuery(); }
        public object ExecuteScalar() { using (SqliteCommand c = ToSqlite()) return OleDbDataReader.AsJet(c.ExecuteScalar()); }
        public OleDbDataReader ExecuteReader(CommandBehavior behavior) { SqliteCommand c = ToSqlite(); return new OleDbDataReader(c, c.ExecuteReader(behavior)); }
        public void Dispose() { }

        SqliteCommand ToSqlite()
        {
            // String literals are set aside first so that the rewrites never touch their text.
            List<string> literals = new List<string>();
            string sql = Regex.Replace(CommandText, "'(?:[^']|'')*'", m => { literals.Add(m.Value); return "\u0001" + (literals.Count - 1) + "\u0001"; });
            int n = 0;
            sql = Regex.Replace(sql, @"\?|@\w+", m => "@p" + n++);
            sql = sql.Replace("&", "||");
            sql = Regex.Replace(sql, @"\bCStr\(([^()]*)\)", "CAST($1 AS TEXT)", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"\s+ORDER\s+BY\s[^()]*?(?=\s+UNION\s)", "", RegexOptions.IgnoreCase);
            Match top = Regex.Match(sql, @"^\s*SELECT\s+TOP\s+(\d+)\s", RegexOptions.IgnoreCase);
            if (top.Success)
                sql = "SELECT " + sql.Substring(top.Length) + " LIMIT " + top.Groups[1].Value;
            sql = Regex.Replace(sql, "\u0001(\\d+)\u0001", m => literals[int.Parse(m.Groups[1].Value)]);

            SqliteCommand c = new SqliteCommand(sql, Connection.Inner);
            if (Transaction != null)
                c.Transaction = Transaction.Inner;
            for (int i = 0; i < n && i < Parameters.Count; i++)
                c.Parameters.Add(new SqliteParameter("@p" + i, Parameters[i].Value ?? DBNull.Value));
            return c;
        }
    }

    public sealed class OleDbDataReader : IDisposable
    {
        readonly SqliteCommand command;
        readonly SqliteDataReader inner;
        internal OleDbDataReader(SqliteCommand cmd, SqliteDataReader reader) { command = cmd; inner = reader; }

        // Jet's integers are 32-bit; SQLite hands back 64-bit ones.
        internal static object AsJet(object value)
        {
            if (value is long && (long)value >= int.MinValue && (long)value <= int.MaxValue)
                return (int)(long)value;
            return value;
        }

        public int FieldCount { get { return inner.FieldCount; } }
        public bool Read() { return inner.Read(); }
        public string GetName(int i) { return inner.GetName(i); }
        public object GetValue(int i) { return AsJet(inner.GetValue(i)); }
        public Type GetFieldType(int i) { Type t = inner.GetFieldType(i); return t == typeof(long) ? typeof(int) : t; }
        public void Close() { inner.Close(); command.Dispose(); }
        public void Dispose() { Close(); }
    }

    public sealed class OleDbDataAdapter
    {
        public OleDbDataAdapter() { }
        public OleDbDataAdapter(OleDbCommand selectCommand) { SelectCommand = selectCommand; }
        public OleDbCommand SelectCommand { get; set; }

        public int Fill(DataTable dataTable)
        {
            OleDbConnection conn = SelectCommand.Connection;
            bool wasClosed = conn.State != ConnectionState.Open;
            if (wasClosed)
                conn.Open();
            List<object[]> rows = new List<object[]>();
            using (OleDbDataReader dr = SelectCommand.ExecuteReader(CommandBehavior.Default))
            {
                while (dr.Read())
                {
                    object[] values = new object[dr.FieldCount];
                    for (int i = 0; i < values.Length; i++)
                        values[i] = dr.GetValue(i);
                    rows.Add(values);
                }
                for (int i = 0; i < dr.FieldCount; i++)
                {
                    // A column takes the type its values share; mixed ones (a UNION of text and
                    // numbers) become text, as Jet returns them.
                    Type t = null;
                    foreach (object[] values in rows)
                        if (!(values[i] is DBNull))
                            t = t == null || t == values[i].GetType() ? values[i].GetType() : typeof(string);
                    t = t ?? dr.GetFieldType(i);
                    dataTable.Columns.Add(dr.GetName(i), t == typeof(object) ? typeof(string) : t);
                }
            }
            if (wasClosed)
                conn.Close();
            foreach (object[] values in rows)
                dataTable.Rows.Add(values);
            // As the real adapter (AcceptChangesDuringFill): the filled rows are unchanged, not added.
            dataTable.AcceptChanges();
            return rows.Count;
        }
    }
}
