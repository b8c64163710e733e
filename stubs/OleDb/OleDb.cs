// Stand-in for Jet and System.Data.OleDb, which work on Windows only. It holds the members that
// DbUser and DbMain call and hands the work on to SQLite through Microsoft.Data.Sqlite: the .mdb
// file that a connection string names is a SQLite file here.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Microsoft.Data.Sqlite;

namespace System.Data.OleDb
{
    public enum OleDbType { VarChar, SmallInt, Integer, Date }

    public class OleDbConnection
    {
        private readonly string connectionString;
        internal SqliteConnection Inner;

        public OleDbConnection(string connectionString)
        {
            this.connectionString = connectionString;
        }

        public ConnectionState State
        {
            get { return Inner == null ? ConnectionState.Closed : Inner.State; }
        }

        /// <summary>
        /// Opens the file that Data Source names; a new file runs the .sql script beside it, if any.
        /// </summary>
        public void Open()
        {
            // Jet's Open fails on a missing .mdb file, but here SQLite makes a new file, and a new
            // file gets the .sql script beside it.
            string file = null;
            foreach (string part in connectionString.Split(';'))
            {
                string[] pair = part.Split('=', 2);
                if (pair[0].Trim().Equals("Data Source", StringComparison.OrdinalIgnoreCase))
                {
                    file = pair[1].Trim().Replace('\\', '/');
                }
            }
            bool isNew = !File.Exists(file);
            Inner = new SqliteConnection("Data Source=" + file);
            Inner.Open();
            JetSql.AddFunctions(Inner);
            string script = Path.ChangeExtension(file, ".sql");
            if (isNew && File.Exists(script))
            {
                using (SqliteCommand cmd = Inner.CreateCommand())
                {
                    cmd.CommandText = File.ReadAllText(script);
                    cmd.ExecuteNonQuery();
                }
            }
        }

        public OleDbTransaction BeginTransaction()
        {
            return new OleDbTransaction(this, Inner.BeginTransaction());
        }
    }

    public class OleDbTransaction
    {
        internal readonly SqliteTransaction Inner;

        internal OleDbTransaction(OleDbConnection connection, SqliteTransaction inner)
        {
            Connection = connection;
            Inner = inner;
        }

        public OleDbConnection Connection { get; private set; }

        public void Commit()
        {
            Inner.Commit();
        }

        public void Rollback()
        {
            Inner.Rollback();
        }
    }

    public class OleDbParameter
    {
        private readonly OleDbType? type;

        public OleDbParameter(string name, OleDbType type)
        {
            this.type = type;
        }

        /// <summary>
        /// The size is dropped here, whereas the real class keeps it as Size.
        /// </summary>
        public OleDbParameter(string name, OleDbType type, int size) : this(name, type)
        {
        }

        public OleDbParameter(string name, object value)
        {
            Value = value;
        }

        public object Value { get; set; }

        internal object Converted()
        {
            if (Value == null || Value is DBNull) return DBNull.Value;
            switch (type)
            {
                case OleDbType.VarChar: return Convert.ToString(Value, CultureInfo.InvariantCulture);
                case OleDbType.SmallInt: return Convert.ToInt16(Value, CultureInfo.InvariantCulture);
                case OleDbType.Integer: return Convert.ToInt32(Value, CultureInfo.InvariantCulture);
                case OleDbType.Date: return Convert.ToDateTime(Value, CultureInfo.InvariantCulture);
                default: return Value;
            }
        }
    }

    public class OleDbCommand
    {
        public OleDbConnection Connection { get; set; }
        public string CommandText { get; set; }
        /// <summary>
        /// This is set but never read here, unlike the real class, which uses it to decide how to
        /// run CommandText.
        /// </summary>
        public CommandType CommandType { get; set; }
        public OleDbTransaction Transaction { get; set; }
        /// <summary>
        /// This is a plain list here; the real property is an OleDbParameterCollection.
        /// </summary>
        public List<OleDbParameter> Parameters { get; } = new List<OleDbParameter>();

        public int ExecuteNonQuery()
        {
            using (SqliteCommand cmd = ToSqlite()) return cmd.ExecuteNonQuery();
        }

        public object ExecuteScalar()
        {
            using (SqliteCommand cmd = ToSqlite()) return cmd.ExecuteScalar();
        }

        /// <summary>
        /// The n-th placeholder takes the n-th parameter, whatever its name. As in OLE DB, a command
        /// on a connection with a pending transaction fails unless it carries that transaction.
        /// </summary>
        internal SqliteCommand ToSqlite()
        {
            SqliteCommand cmd = Connection.Inner.CreateCommand();
            cmd.Transaction = Transaction == null ? null : Transaction.Inner;
            cmd.CommandText = JetSql.ToSqlite(CommandText);
            for (int i = 0; i < Parameters.Count; i++)
            {
                cmd.Parameters.AddWithValue("@p" + i, Parameters[i].Converted());
            }
            return cmd;
        }
    }

    public class OleDbDataAdapter
    {
        public OleDbCommand SelectCommand { get; set; }

        public int Fill(DataSet dataSet)
        {
            using (SqliteCommand cmd = SelectCommand.ToSqlite())
            using (SqliteDataReader reader = cmd.ExecuteReader())
            {
                if (reader.FieldCount == 0) return 0;
                DataTable table = dataSet.Tables.Add("Table");
                for (int i = 0; i < reader.FieldCount; i++)
                {
                    // Every column gets type object, unlike the real adapter, which types each
                    // column from the provider's data.
                    table.Columns.Add(reader.GetName(i), typeof(object));
                }
                object[] values = new object[reader.FieldCount];
                while (reader.Read())
                {
                    reader.GetValues(values);
                    table.Rows.Add(values);
                }
                return table.Rows.Count;
            }
        }
    }
}
