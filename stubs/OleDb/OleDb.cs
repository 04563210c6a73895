// Stand-in for System.Data.OleDb, which Mono does not implement ("OleDb is not implemented").
// Only the members that the program calls; the database file named by "Data Source" is a SQLite
// file and the work is handed to Mono.Data.Sqlite. "SELECT TOP n" becomes "LIMIT n"; the rest of
// the SQL goes through unchanged, "?" parameters bound by position.
using System.Collections.Generic;
using System.Data.Common;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public class OleDbConnection
    {
        internal SqliteConnection Inner = new SqliteConnection();
        private string connectionString;

        public OleDbConnection()
        {
        }

        public OleDbConnection(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public string ConnectionString
        {
            get { return connectionString; }
            set
            {
                connectionString = value;
                DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
                builder.ConnectionString = value;
                // Only Data Source is kept; Provider and every other key are dropped, unlike
                // OleDb, which needs a Provider to open.
                Inner.ConnectionString = "Data Source=" + builder["Data Source"];
            }
        }

        public void Open()
        {
            Inner.Open();
        }

        public void Close()
        {
            Inner.Close();
        }

        /// <summary>The tables of the file, as TABLE_NAME and TABLE_TYPE "TABLE" rows.</summary>
        public DataTable GetOleDbSchemaTable(Guid schema, object[] restrictions)
        {
            // The schema Guid and restrictions are ignored here, unlike OleDb, which filters by
            // them and returns more columns.
            DataTable dt = new DataTable("Tables");
            new SqliteDataAdapter("SELECT name AS TABLE_NAME, 'TABLE' AS TABLE_TYPE FROM sqlite_master " +
                "WHERE type = 'table' AND name NOT LIKE 'sqlite%' ORDER BY name", Inner).Fill(dt);
            return dt;
        }
    }

    public class OleDbParameter
    {
        public string ParameterName;
        public OleDbType OleDbType;
        public object Value;
    }

    public class OleDbParameterCollection
    {
        internal List<OleDbParameter> Items = new List<OleDbParameter>();

        public OleDbParameter Add(string name, OleDbType type)
        {
            OleDbParameter p = new OleDbParameter { ParameterName = name, OleDbType = type };
            Items.Add(p);
            return p;
        }

        public OleDbParameter this[string name]
        {
            // An unknown name gives null here, unlike OleDb, which throws
            // IndexOutOfRangeException.
            get { return Items.Find(p => p.ParameterName == name); }
        }

        public void Clear()
        {
            Items.Clear();
        }
    }

    public class OleDbCommand
    {
        private static readonly Regex top = new Regex(@"^\s*SELECT\s+TOP\s+(\d+)\s+(.*)$",
            RegexOptions.IgnoreCase | RegexOptions.Singleline);

        public string CommandText;
        public OleDbConnection Connection;
        public OleDbParameterCollection Parameters = new OleDbParameterCollection();

        public OleDbCommand(string commandText, OleDbConnection connection)
        {
            CommandText = commandText;
            Connection = connection;
        }

        internal SqliteCommand ToSqlite()
        {
            Match m = top.Match(CommandText);
            string sql = m.Success ? "SELECT " + m.Groups[2].Value + " LIMIT " + m.Groups[1].Value : CommandText;
            SqliteCommand cmd = new SqliteCommand(sql, Connection.Inner);
            foreach (OleDbParameter p in Parameters.Items)
                cmd.Parameters.Add(new SqliteParameter { Value = p.Value ?? DBNull.Value });
            return cmd;
        }

        public int ExecuteNonQuery()
        {
            using (SqliteCommand cmd = ToSqlite())
                return cmd.ExecuteNonQuery();
        }

        public object ExecuteScalar()
        {
            using (SqliteCommand cmd = ToSqlite())
                return cmd.ExecuteScalar();
        }
    }

    public class OleDbDataAdapter
    {
        public OleDbCommand SelectCommand;

        public OleDbDataAdapter(OleDbCommand selectCommand)
        {
            SelectCommand = selectCommand;
        }

        public OleDbDataAdapter(string selectCommandText, OleDbConnection connection)
        {
            SelectCommand = new OleDbCommand(selectCommandText, connection);
        }

        public int Fill(DataTable dataTable)
        {
            return new SqliteDataAdapter(SelectCommand.ToSqlite()).Fill(dataTable);
        }

        public int Fill(DataSet dataSet)
        {
            return new SqliteDataAdapter(SelectCommand.ToSqlite()).Fill(dataSet);
        }

        public DataTable FillSchema(DataTable dataTable, SchemaType schemaType)
        {
            return new SqliteDataAdapter(SelectCommand.ToSqlite()).FillSchema(dataTable, schemaType);
        }
    }
}
