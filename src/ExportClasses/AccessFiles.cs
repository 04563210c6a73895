/*
 * Reads tables from an OLE DB source such as an Access file. ReturnTables lists the user tables
 * behind a connection string. A caller then sets ConnectionString and TableName and calls
 * LoadSchema for column metadata only, or LoadData for every row. Both queries select all columns
 * from the table name in brackets, with closing brackets doubled by QuoteName. Any failure is
 * rethrown as a plain Exception carrying only the original message.
 */
using System;
using System.Data;
using System.Data.Odbc;
using System.Data.OleDb;

namespace Mantra.ExportClasses
{
    public class AccessFiles
    {
        #region Access Files

        private string table;
        private string conString;

        public string ConnectionString { get { return conString; } set { conString = value; } }
        public string TableName { get { return table; } set { table = value; } }

        /// <summary>
        /// Returns an empty DataTable whose columns, types and keys match the source table. The
        /// table is added to the DataSet before FillSchema runs, so it is ds.Tables[0] and already
        /// carries the table's name.
        /// </summary>
        public DataTable LoadSchema()
        {
            OleDbConnection con = new OleDbConnection(ConnectionString);
            try
            {
                DataSet ds;
                OleDbDataAdapter adapter = new OleDbDataAdapter("select * from [" + QuoteName(table) + "]", con);
                ds = new DataSet();
                ds.Tables.Add(table);

                adapter.FillSchema(ds.Tables[0], SchemaType.Source);

                return ds.Tables[0];
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                // Runs on both the return path and the throw path. FillSchema and Fill open and
                // close a closed connection themselves.
                con.Close();
            }

        }

        public DataTable LoadData()
        {

            OleDbConnection con = new OleDbConnection(ConnectionString);

            try
            {
                DataSet ds;
                OleDbDataAdapter adapter = new OleDbDataAdapter("select * from [" + QuoteName(table) + "]", con);
                ds = new DataSet();
                // Fill creates its own table named "Table", so the next line renames it to the
                // source table's name.
                adapter.Fill(ds);
                ds.Tables[0].TableName = table;

                return ds.Tables[0];
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                con.Close();
            }
        }

        private static string QuoteName(string name)
        {
            // Doubling each "]" keeps the bracketed identifier whole: "a]b" becomes "a]]b", so the
            // query reads [a]]b]. A null name is returned as null.
            return name == null ? null : name.Replace("]", "]]");
        }

        public static DataTable ReturnTables(string ConnectionString)
        {

            OleDbConnection adoConn;
            DataTable dt;
            try
            {
                adoConn = new OleDbConnection();
                adoConn.ConnectionString = ConnectionString;
                adoConn.Open();
                // The restriction array is catalog, schema, table name and table type; "TABLE"
                // keeps user tables and leaves out views and system tables.
                dt = adoConn.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new object[] { null, null, null, "TABLE" });
                adoConn.Close();
                return dt;
            }
            catch (Exception ex)
            {
                // Only the message survives, so callers see a plain Exception without the original
                // type or stack trace.
                throw new Exception(ex.Message);
            }



        }

        #endregion
    }
}
