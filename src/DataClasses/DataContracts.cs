/*
 * Reads and writes contacts, group members, inbox rows and templates through the shared connection
 * MAIN.objConn, which MAIN.OpenDatabase must have opened before any of these methods is called.
 * Each method builds an OleDb command or adapter on that connection, and the list methods fill a
 * DataSet and return its first table. Where values are bound, they go through positional ?
 * parameters, so each Parameters.Add must stay in the same order as its placeholder in the SQL.
 */
using System;
using System.Data;
using System.Data.OleDb;
using Mantra.Classes;

namespace Mantra.DataClasses
{
    class DataContracts
    {
        /// <summary>
        /// Inserts the contact, then reuses the same command for SELECT MAX(Sno) and returns that
        /// value, which is the highest Sno in the table after the insert. The bare throw rethrows
        /// any exception unchanged.
        /// </summary>
        public static int Add(Contact contact)
        {
            try
            {
                string iSQL = "INSERT INTO tblContacts(Title,Name,Display_Name,Description,Mobile_No,Create_Date,Status) VALUES(?, ?, ?, ?, ?, ?, ?)";
                OleDbCommand oCmd = new OleDbCommand(iSQL, MAIN.objConn);
                // OleDb binds these by position, not by name, so the seven Adds must follow the
                // column order of the INSERT.
                oCmd.Parameters.Add("Title", OleDbType.VarWChar).Value = contact.Title;
                oCmd.Parameters.Add("Name", OleDbType.VarWChar).Value = contact.Name;
                oCmd.Parameters.Add("Display_Name", OleDbType.VarWChar).Value = contact.DisplayName;
                oCmd.Parameters.Add("Description", OleDbType.VarWChar).Value = contact.Description;
                oCmd.Parameters.Add("Mobile_No", OleDbType.VarWChar).Value = contact.MobileNo;
                oCmd.Parameters.Add("Create_Date", OleDbType.Date).Value = contact.CreationDate;
                oCmd.Parameters.Add("Status", OleDbType.Numeric).Value = contact.Status;
                oCmd.ExecuteNonQuery();

                oCmd.CommandText = "SELECT MAX(Sno) FROM tblContacts";
                return Convert.ToInt32(oCmd.ExecuteScalar());
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Finds a contact by name or, with byName false, by mobile number; Sno 0 when there is none.
        /// </summary>
        public static Contact Get(string value, bool byName)
        {
            try
            {
                Contact c = new Contact();
                DataTable dt = new DataTable();
                // Only the column name is spliced into the SQL, and it is one of two fixed names;
                // the searched value goes through the parameter.
                string sSQL = "SELECT Sno,Title,Name,Display_Name,Description,Mobile_No,Create_Date,Status FROM tblContacts WHERE "
                    + (byName ? "Name" : "Mobile_No") + " = ?";
                OleDbDataAdapter da = new OleDbDataAdapter(sSQL, MAIN.objConn);
                da.SelectCommand.Parameters.Add("Value", OleDbType.VarWChar).Value = value;
                da.Fill(dt);
                // With several matches only the first row is read; text columns holding DBNull
                // come back as empty strings from Convert.ToString.
                if (dt.Rows.Count > 0)
                {
                    c.Sno = Convert.ToInt32(dt.Rows[0][0]);
                    c.Title = Convert.ToString(dt.Rows[0][1]);
                    c.Name = Convert.ToString(dt.Rows[0][2]);
                    c.DisplayName = Convert.ToString(dt.Rows[0][3]);
                    c.Description = Convert.ToString(dt.Rows[0][4]);
                    c.MobileNo = Convert.ToString(dt.Rows[0][5]);
                    c.CreationDate = Convert.ToDateTime(dt.Rows[0][6]);
                    c.Status = Convert.ToInt32(dt.Rows[0][7]);
                }
                else
                {
                    // Callers test Sno against 0 to detect a miss; the other fields keep the
                    // values a new Contact starts with.
                    c.Sno = 0;
                }
                return c;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns every contact with the given Status, ordered by Sno, in the same eight columns
        /// that Get reads, in the same order.
        /// </summary>
        public static DataTable GetAll(int status)
        {
            try
            {
                DataSet dstemp = new DataSet();
                string SSQL = "SELECT Sno,Title,Name,Display_Name,Description,Mobile_No,Create_Date,Status FROM tblContacts WHERE Status = ? ORDER BY Sno";
                OleDbDataAdapter dadapter = new OleDbDataAdapter(SSQL, MAIN.objConn);
                dadapter.SelectCommand.Parameters.Add("Status", OleDbType.Numeric).Value = status;
                dadapter.Fill(dstemp);
                return dstemp.Tables[0];
            }
            catch (Exception ex)
            {
                // Rethrows a plain Exception that keeps only the message, not the original
                // exception type or stack.
                throw new Exception(ex.Message);
            }
        }
    }

    class GroupContacts
    {
        /// <summary>
        /// The contacts of one group; the mobile number is column 3.
        /// </summary>
        public static DataTable GetContracts(int groupCode)
        {
            try
            {
                DataSet dstemp = new DataSet();
                // The inner join drops group rows whose Contact_Code matches no contact; the
                // columns come back as Sno, Name, Display_Name, Mobile_No.
                string SSQL = "SELECT c.Sno,c.Name,c.Display_Name,c.Mobile_No FROM tblGroupContacts g INNER JOIN tblContacts c ON g.Contact_Code = c.Sno WHERE g.Group_Code = ? ORDER BY c.Sno";
                OleDbDataAdapter dadapter = new OleDbDataAdapter(SSQL, MAIN.objConn);
                dadapter.SelectCommand.Parameters.Add("Group_Code", OleDbType.Numeric).Value = groupCode;
                dadapter.Fill(dstemp);
                return dstemp.Tables[0];
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
    }

    class DataInbox
    {
        public static DataTable GetAll(int status)
        {
            try
            {
                DataSet dstemp = new DataSet();
                // Returns the whole inbox, newest Sno first; From is bracketed because it is an
                // SQL keyword.
                string SSQL = "SELECT Sno,[From],Message,Short_Code,Received_Date,IsReply,Status FROM tblInbox ORDER BY Sno DESC";
                OleDbDataAdapter dadapter = new OleDbDataAdapter(SSQL, MAIN.objConn);
                dadapter.Fill(dstemp);
                return dstemp.Tables[0];
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
    }

    class DataTemplates
    {
        public static DataTable GetAll(int status)
        {
            try
            {
                DataSet dstemp = new DataSet();
                // SELECT * returns the columns in the table's own order, so any caller that reads
                // by index depends on that layout.
                string SSQL = "SELECT * FROM tblTemplates ORDER BY Sno";
                OleDbDataAdapter dadapter = new OleDbDataAdapter(SSQL, MAIN.objConn);
                dadapter.Fill(dstemp);
                return dstemp.Tables[0];
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
    }
}
