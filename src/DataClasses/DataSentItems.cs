/*
 * Static data access over tables of sent, grouped and scheduled messages, plus helpers that pick a
 * web proxy from settings and rewrite message text and phone numbers. Every query runs on the
 * shared connection MAIN.objConn, which these methods neither open nor close, so it must already
 * be open before any call. Inserts and parameterized filters use positional ? markers, so
 * parameters bind in the order they are added, not by name. Single-row lookups return an object
 * whose key is 0 when nothing matched. Errors propagate to the caller, except in ProxyInfo and
 * FormatSMS, which swallow them and return a fallback.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Windows.Forms;
using Mantra.Classes;
using System.Collections.Generic;

namespace Mantra.DataClasses
{
    /// <summary>
    /// Sent-message store. Add returns the new row's Sno, and GetTopItem returns a SentItem whose
    /// Sno is 0 when the table is empty.
    /// </summary>
    class DataSentItems
    {
        /// <summary>
        /// Inserts one outbox entry, then reads MAX(Sno) on the same command and returns it as the
        /// new row's key. outbox.CreatedDate is written to the Sent_Date column.
        /// </summary>
        public static int Add(Outbox outbox)
        {
            try
            {
                string iSQL = "INSERT INTO tblSentItems([To],Message,SenderID,Type,Lang,IsScheduled,ScheduleDate,Sent_Date,StatusMsg,Status) VALUES(?, ?, ?, ?, ?, ?, ?, ?, ?, ?)";
                OleDbCommand oCmd = new OleDbCommand(iSQL, MAIN.objConn);
                // OleDb binds the ten ? markers by position, so these Add calls must stay in the
                // same order as the column list. The names given here, such as Language for the
                // Lang column, are not matched against columns.
                oCmd.Parameters.Add("[To]", OleDbType.VarWChar).Value = outbox.To;
                oCmd.Parameters.Add("Message", OleDbType.VarWChar).Value = outbox.Message;
                oCmd.Parameters.Add("SenderID", OleDbType.VarWChar).Value = outbox.SenderID;
                oCmd.Parameters.Add("Type", OleDbType.Numeric).Value = outbox.Type;
                oCmd.Parameters.Add("Language", OleDbType.VarWChar).Value = outbox.Language;
                oCmd.Parameters.Add("IsScheduled", OleDbType.Numeric).Value = outbox.IsScheduled;
                oCmd.Parameters.Add("ScheduleDate", OleDbType.Date).Value = outbox.ScheduledDate;
                oCmd.Parameters.Add("CreateDate", OleDbType.Date).Value = outbox.CreatedDate;
                oCmd.Parameters.Add("StatusMsg", OleDbType.VarWChar).Value = outbox.StatusMessage;
                oCmd.Parameters.Add("Status", OleDbType.Numeric).Value = outbox.Status;
                int result = oCmd.ExecuteNonQuery();

                iSQL = "SELECT MAX(Sno) FROM tblSentItems";
                oCmd.CommandText = iSQL;
                result = Convert.ToInt32(oCmd.ExecuteScalar());
                return result;
            }
            catch (Exception)
            {

                throw;
            }
        }

        /// <summary>
        /// Returns true only when exactly one row was removed, so an unknown sno affects 0 rows and
        /// gives false.
        /// </summary>
        public static bool Delete(int sno)
        {
            try
            {
                string sSQL = "DELETE FROM tblSentItems WHERE Sno=" + sno;
                OleDbCommand sCmd = new OleDbCommand(sSQL, MAIN.objConn);
                int result = sCmd.ExecuteNonQuery();
                if (result == 1) { return true; }

                return false;
            }
            catch (Exception)
            {

                throw;
            }

        }

        /// <summary>
        /// Empties the table and returns true whatever the row count, including for an already
        /// empty table; errors are rethrown.
        /// </summary>
        public static bool DeleteAll()
        {
            try
            {
                string sSQL = "DELETE FROM tblSentItems";
                OleDbCommand sCmd = new OleDbCommand(sSQL, MAIN.objConn);
                sCmd.ExecuteNonQuery();
                return true;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// COUNT(Sno) counts rows with a non-null Sno, and an empty table gives 0.
        /// </summary>
        public static int Count()
        {
            try
            {
                string sSQL = "SELECT COUNT(Sno) FROM tblSentItems";
                OleDbCommand sCmd = new OleDbCommand(sSQL, MAIN.objConn);
                int result = Convert.ToInt32(sCmd.ExecuteScalar());
                return result;
            }
            catch (Exception)
            {

                throw;
            }
        }

        /// <summary>
        /// Sets Status on one row and returns true only when exactly one row matched sno.
        /// </summary>
        public static bool Update(int status, int sno)
        {
            try
            {
                string uSQL = "UPDATE tblSentItems SET Status=" + status + " WHERE Sno=" + sno;
                OleDbCommand uCmd = new OleDbCommand(uSQL, MAIN.objConn);
                int result = uCmd.ExecuteNonQuery();
                if (result == 1) { return true; }
                return false;
            }
            catch (Exception)
            {

                throw;
            }
        }

        /// <summary>
        /// Reads the first row of a TOP 1 query with no ORDER BY into a SentItem. Callers must
        /// treat Sno 0 as meaning that no row exists.
        /// </summary>
        public static SentItem GetTopItem()
        {
            try
            {
                SentItem s = new SentItem();
                System.Data.DataTable dt = new System.Data.DataTable();
                string sSQL = "SELECT TOP 1 Sno,[To],Message,SenderID,Type, Lang,IsScheduled,ScheduleDate,Sent_Date,Status FROM tblSentItems";
                OleDbDataAdapter da = new OleDbDataAdapter(sSQL, MAIN.objConn);
                da.Fill(dt);
                if (dt.Rows.Count > 0)
                {
                    // Fields are read by position, so indexes 0 to 9 must follow the SELECT column
                    // order. A NULL ScheduleDate or Sent_Date makes Convert.ToDateTime throw, and
                    // that exception is rethrown.
                    s.Sno = Convert.ToInt32(dt.Rows[0][0]);
                    s.To = Convert.ToString(dt.Rows[0][1]);
                    s.Message = Convert.ToString(dt.Rows[0][2]);
                    s.SenderID = Convert.ToString(dt.Rows[0][3]);
                    s.Type = Convert.ToInt32(dt.Rows[0][4]);
                    s.Language = Convert.ToString(dt.Rows[0][5]);
                    s.IsScheduled = Convert.ToInt32(dt.Rows[0][6]);
                    s.ScheduledDate = Convert.ToDateTime(dt.Rows[0][7]);
                    s.SentDate = Convert.ToDateTime(dt.Rows[0][8]);
                    s.Status = Convert.ToInt32(dt.Rows[0][9]);
                }
                else
                {
                    s.Sno = 0;
                }
                return s;
            }
            catch (Exception)
            {

                throw;
            }
        }

        /// <summary>
        /// Returns every sent row with the newest Sno first. Any failure is rethrown as a plain
        /// Exception that keeps only the original message.
        /// </summary>
        public static System.Data.DataTable GetAll(int status)
        {
            try
            {
                DataSet dstemp = new DataSet();
                string SSQL = "SELECT * FROM tblSentItems ORDER BY Sno DESC";
                OleDbDataAdapter dadapter = new OleDbDataAdapter(SSQL, MAIN.objConn);
                dadapter.Fill(dstemp);
                return dstemp.Tables[0];
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Substring search: opt 0 matches the [To] column and any other value matches Message. The
        /// value is wrapped in % on both sides, so 'abc' becomes '%abc%', while a null value
        /// becomes '%%' and matches every non-null field. Rows come back in ascending Sno order.
        /// </summary>
        public static System.Data.DataTable GetCondition(string valuestring, int opt)
        {
            try
            {
                DataSet dstemp = new DataSet();
                string SSQL;
                if (opt == 0)
                {
                    SSQL = "SELECT * FROM tblSentItems WHERE [To] Like ? ORDER BY Sno";
                }
                else
                {
                    SSQL = "SELECT * FROM tblSentItems WHERE Message Like ? ORDER BY Sno";
                }
                OleDbDataAdapter dadapter = new OleDbDataAdapter(SSQL, MAIN.objConn);
                dadapter.SelectCommand.Parameters.Add("Value", OleDbType.VarWChar).Value = "%" + valuestring + "%";
                dadapter.Fill(dstemp);
                return dstemp.Tables[0];
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }

        }
    }

    /// <summary>
    /// Group store keyed by Sno, which is exposed as GroupCode. Names are kept unique only by the
    /// check in Add.
    /// </summary>
    public class DataGroups
    {
        

        /// <summary>
        /// Inserts a group only if no row has the same name, and returns false for a duplicate. New
        /// groups get Status 0 and the current local time, so GetAll(0) lists them.
        /// </summary>
        public static bool Add(string groupName)
        {
            try
            {
                string sSQL = "SELECT Count(Sno) FROM tblGroups WHERE Group_Name = ?";
                OleDbCommand sCmd = new OleDbCommand(sSQL, MAIN.objConn);
                sCmd.Parameters.Add("Group_Name", OleDbType.VarWChar).Value = groupName;
                string sData = Convert.ToString(sCmd.ExecuteScalar());

                // The count comes back as a string, and anything other than "0" means the name
                // already exists.
                if (sData != "0") { return false; }

                // The command is reused, so clearing is needed. Under positional binding, the
                // leftover Group_Name parameter would shift the three insert values by one marker.
                sCmd.Parameters.Clear();

                sSQL = "INSERT INTO tblGroups(Group_Name,Create_Date,Status) VALUES(?,?,?)";
                sCmd.Parameters.Add("Group_Name", OleDbType.VarWChar).Value = groupName;
                sCmd.Parameters.Add("Create_Date", OleDbType.Date).Value = DateTime.Now;
                sCmd.Parameters.Add("Status", OleDbType.Numeric).Value = 0;
                sCmd.CommandText = sSQL;
                int iResult = sCmd.ExecuteNonQuery();
                if (iResult == 1) { return true; }

                return false;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }

        }

        /// <summary>
        /// Deletes by name and returns true only when exactly one row is removed. If several rows
        /// share the name, all of them are deleted but false is returned.
        /// </summary>
        public static bool Delete(string groupName)
        {
            try
            {
                string sSQL = "DELETE FROM tblGroups WHERE Group_Name= ?";
                OleDbCommand sCmd = new OleDbCommand(sSQL, MAIN.objConn);
                sCmd.Parameters.Add("Group_Name", OleDbType.VarWChar).Value = groupName;
                int result = sCmd.ExecuteNonQuery();
                if (result == 1) { return true; }

                return false;
            }
            catch (Exception)
            {
                throw;
            }
        }
    
        
        /// <summary>
        /// Works like the name overload, but matches on Sno.
        /// </summary>
        public static bool Delete(int groupCode)
        {
            try
            {
                string sSQL = "DELETE FROM tblGroups WHERE Sno=" + groupCode;
                OleDbCommand sCmd = new OleDbCommand(sSQL, MAIN.objConn);
                int result = sCmd.ExecuteNonQuery();
                if (result == 1) { return true; }

                return false;
            }
            catch (Exception)
            {

                throw;
            }

        }

        /// <summary>
        /// Returns true whether or not any rows existed.
        /// </summary>
        public static bool DeleteAll()
        {
            try
            {
                string sSQL = "DELETE FROM tblGroups";
                OleDbCommand sCmd = new OleDbCommand(sSQL, MAIN.objConn);
                sCmd.ExecuteNonQuery();
                return true;
            }
            catch (Exception)
            {
                throw;
            }
        }
       
        public static int Count()
        {
            try
            {
                string sSQL = "SELECT COUNT(Sno) FROM tblGroups";
                OleDbCommand sCmd = new OleDbCommand(sSQL, MAIN.objConn);
                int result = Convert.ToInt32(sCmd.ExecuteScalar());
                return result;
            }
            catch (Exception)
            {

                throw;
            }
        }
               

        /// <summary>
        /// Renames the group whose Sno is groupCode. Unlike Add, it does not check whether the new
        /// name is already taken. Parameters follow the two ? markers: the name first, then Sno.
        /// </summary>
        public static bool Update(string groupName, int groupCode)
        {
            try
            {
                string uSQL = "UPDATE tblGroups SET Group_Name= ? WHERE Sno = ?";
                OleDbCommand uCmd = new OleDbCommand(uSQL, MAIN.objConn);
                uCmd.Parameters.Add("Group_Name", OleDbType.VarWChar).Value = groupName;
                uCmd.Parameters.Add("Sno", OleDbType.Numeric).Value = groupCode;
                int result = uCmd.ExecuteNonQuery();
                if (result == 1) { return true; }
                return false;
            }
            catch (Exception)
            {

                throw;
            }
        }

        /// <summary>
        /// Looks up a group by exact name and returns a Group whose GroupCode is 0 when none
        /// matches. A null name is sent as an empty string. With duplicate names, the first row
        /// returned is used.
        /// </summary>
        public static Group Get(string name)
        {
            try
            {
                Group g = new Group();
                System.Data.DataTable dt = new System.Data.DataTable();
                string sSQL = "SELECT Sno,Group_Name,Create_Date,Status FROM tblGroups WHERE Group_Name = ?";
                OleDbDataAdapter da = new OleDbDataAdapter(sSQL, MAIN.objConn);
                da.SelectCommand.Parameters.Add("Group_Name", OleDbType.VarWChar).Value = name ?? "";
                da.Fill(dt);
                if (dt.Rows.Count>0)
                {
                    g.GroupCode = Convert.ToInt32(dt.Rows[0][0]);
                    g.GroupName = Convert.ToString(dt.Rows[0][1]);
                    g.CreateDate = Convert.ToDateTime(dt.Rows[0][2]);
                    g.Status = Convert.ToInt32(dt.Rows[0][3]);
                }
                else
                {
                    g.GroupCode = 0;
                }
                return g;
            }
            catch (Exception)
            {

                throw;
            }
        }

        /// <summary>
        /// Runs the same lookup keyed on Sno, where GroupCode 0 again means not found. A NULL
        /// Create_Date makes Convert.ToDateTime throw.
        /// </summary>
        public static Group Get(int groupCode)
        {
            try
            {
                Group g = new Group();
                System.Data.DataTable dt = new System.Data.DataTable();
                string sSQL = "SELECT Sno,Group_Name,Create_Date,Status FROM tblGroups WHERE Sno=" + groupCode;
                OleDbDataAdapter da = new OleDbDataAdapter(sSQL, MAIN.objConn);
                da.Fill(dt);
                if (dt.Rows.Count > 0)
                {
                    g.GroupCode = Convert.ToInt32(dt.Rows[0][0]);
                    g.GroupName = Convert.ToString(dt.Rows[0][1]);
                    g.CreateDate = Convert.ToDateTime(dt.Rows[0][2]);
                    g.Status = Convert.ToInt32(dt.Rows[0][3]);
                }
                else
                {
                    g.GroupCode = 0;
                }
                return g;
            }
            catch (Exception)
            {

                throw;
            }
        }

        /// <summary>
        /// ExecuteScalar yields null when no row matches, and Convert.ToString turns that into an
        /// empty string, so an unknown code returns "".
        /// </summary>
        public static string GetName(int groupCode)
        {
            try
            {
                string sSQL = "SELECT Group_Name FROM tblGroups WHERE Sno=" + groupCode;
                OleDbCommand sCmd = new OleDbCommand(sSQL, MAIN.objConn);
                string result = Convert.ToString(sCmd.ExecuteScalar());
                return result;
            }
            catch (Exception)
            {

                throw;
            }
        }

        /// <summary>
        /// An unmatched name gives a null scalar, which Convert.ToInt32 turns into 0, the same
        /// not-found value that Get uses.
        /// </summary>
        public static int GetCode(string groupName)
        {
            try
            {
                string sSQL = "SELECT Sno FROM tblGroups WHERE Group_Name = ?";
                OleDbCommand sCmd = new OleDbCommand(sSQL, MAIN.objConn);
                sCmd.Parameters.Add("Group_Name", OleDbType.VarWChar).Value = groupName;
                int result = Convert.ToInt32(sCmd.ExecuteScalar());
                return result;
            }
            catch (Exception)
            {

                throw;
            }
        }

        /// <summary>
        /// Filters on Status, so GetAll(0) returns the groups created by Add.
        /// </summary>
        public static System.Data.DataTable GetAll(int status)
        {
            try
            {
                DataSet dstemp = new DataSet();
                string SSQL = "SELECT Sno,Group_Name,Create_Date,Status FROM tblGroups WHERE Status=" + status;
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

    /// <summary>
    /// Chooses a proxy from the ConnectionType setting. 0 gives null, 1 gives the system proxy, and
    /// any other value builds a proxy from the stored address, port, user name and password.
    /// </summary>
    class ProxyInfo
    {
        public static System.Net.IWebProxy GetProxy()
        {
            try
            {
                if (Properties.Settings.Default.ConnectionType == 0) { return null; }

                else
                {
                    System.Net.IWebProxy p;
                    if (Properties.Settings.Default.ConnectionType == 1)
                    {
                        p = System.Net.WebRequest.GetSystemWebProxy();
                    }
                    else
                    {
                        // The proxy is built from the stored host and port, with a
                        // NetworkCredential holding the stored user name and password attached.
                        p = new System.Net.WebProxy(Properties.Settings.Default.ProxyAddress, Properties.Settings.Default.ProxyPort);
                        System.Net.NetworkCredential nc = new System.Net.NetworkCredential();
                        nc.UserName = Properties.Settings.Default.ProxyUserName;
                        nc.Password = Properties.Settings.Default.ProxyPassword;
                        p.Credentials = nc;
                    }
                    return p;
                }
            }
            catch (Exception)
            {
                // A failure falls back to null, the same result as ConnectionType 0, so callers
                // cannot tell the two apart.
                return null;
            }
        }
    }

    class FormatSMS
    {
        /// <summary>
        /// Applies every Text-to-SMSText pair from tblSMSFormat in row order, each to the output of
        /// the previous one, so a later pair can act on text produced by an earlier one. For
        /// example, with pairs a to b and then b to c, the input 'a' ends as 'c'.
        /// </summary>
        public static string Format(string text)
        {
            try
            {
                System.Data.DataTable dt = new System.Data.DataTable();
                string sSQL = "SELECT Text, SMSText FROM tblSMSFormat";
                OleDbDataAdapter da = new OleDbDataAdapter(sSQL, MAIN.objConn);
                da.Fill(dt);
                foreach (DataRow dr in dt.Rows)
                {
                    text = text.Replace(Convert.ToString(dr[0]), Convert.ToString(dr[1]));
                }
                return text;
            }
            catch (Exception)
            {
                // On any failure, returns the text as far as it got, keeping replacements from
                // rows already processed. A null input comes back null.
                return text;
            }
        }

        /// <summary>
        /// Reduces a phone number to digits only, drops a leading 00, and rewrites numbers starting
        /// 050 or 055 into 12-digit forms starting 97150 or 97155. Example: '050-123 4567' becomes
        /// '0501234567', then '97150' plus its last seven digits '1234567', which gives
        /// '971501234567'.
        /// </summary>
        public static string FormatNumber(string number)
        {
            try
            {
                number = System.Text.RegularExpressions.Regex.Replace(number, @"\D", String.Empty); // Remove all non numeric characters 

                // For example, '00971501234567' becomes '971501234567' here and then passes the
                // length check unchanged.
                if (number.StartsWith("00"))
                { number = number.Substring(2); } // Remove leading double zeros 

                if (number.StartsWith("050") == true)
                {
                    // Only the last seven digits are kept, so any digits between 050 and them are
                    // dropped. A number shorter than seven digits makes Substring throw, and the
                    // catch returns an empty string.
                    number = "97150" + number.Substring(number.Length - 7); // GSM Indicator - precede with country code
                }
                if (number.StartsWith("055") == true)
                {
                    // After the 050 branch the number starts with 971, so at most one of these two
                    // rewrites runs.
                    number = "97155" + number.Substring(number.Length - 7); // GSM Indicator - precede with country code
                }

                if (number.StartsWith("97150") == true || number.StartsWith("97155") == true)
                {

                    // Numbers in these forms are cut to their first 12 digits, so '9715012345678'
                    // becomes '971501234567'. One shorter than 12 digits makes Substring throw,
                    // and the method returns "".
                    if (number.Length != 12) { number = number.Substring(0, 12); }
                }
                return number.Trim();
            }
            catch (Exception)
            {

                // A null input also ends here, because Regex.Replace throws on a null input.
                return "";
            }
        }
    }

    /// <summary>
    /// Scheduled-message queue. GetTopItem picks a Status 0 row, UpdateStatus sets a new status and
    /// status message, and UpdateMessage puts a row back at Status 0.
    /// </summary>
    class DataScheduled
    {
        /// <summary>
        /// Uses the same insert-then-MAX(Sno) pattern as DataSentItems.Add, with eight positional
        /// parameters that must follow the column order. CreatedDate goes to Create_Date.
        /// </summary>
        public static int Add(Outbox outbox)
        {
            try
            {
                string iSQL = "INSERT INTO tblScheduled([To],Message,Type,Lang,ScheduleDate,Create_Date,StatusMsg,Status) VALUES(?, ?, ?, ?, ?, ?, ?, ?)";
                OleDbCommand oCmd = new OleDbCommand(iSQL, MAIN.objConn);
                oCmd.Parameters.Add("[To]", OleDbType.VarWChar).Value = outbox.To;
                oCmd.Parameters.Add("Message", OleDbType.VarWChar).Value = outbox.Message;
                oCmd.Parameters.Add("Type", OleDbType.Numeric).Value = outbox.Type;
                oCmd.Parameters.Add("Language", OleDbType.VarWChar).Value = outbox.Language;
                oCmd.Parameters.Add("ScheduleDate", OleDbType.Date).Value = outbox.ScheduledDate;
                oCmd.Parameters.Add("CreateDate", OleDbType.Date).Value = outbox.CreatedDate;
                oCmd.Parameters.Add("StatusMsg", OleDbType.VarWChar).Value = outbox.StatusMessage;
                oCmd.Parameters.Add("Status", OleDbType.Numeric).Value = outbox.Status;
                int result = oCmd.ExecuteNonQuery();

                iSQL = "SELECT MAX(Sno) FROM tblScheduled";
                oCmd.CommandText = iSQL;
                result = Convert.ToInt32(oCmd.ExecuteScalar());
                return result;
            }
            catch (Exception)
            {

                throw;
            }
        }
               
        /// <summary>
        /// Returns true only when exactly one row with this sno was removed.
        /// </summary>
        public static bool Delete(int sno)
        {
            try
            {
                string sSQL = "DELETE FROM tblScheduled WHERE Sno=" + sno;
                OleDbCommand sCmd = new OleDbCommand(sSQL, MAIN.objConn);
                int result = sCmd.ExecuteNonQuery();
                if (result == 1) { return true; }

                return false;
            }
            catch (Exception)
            {

                throw;
            }

        }

        public static bool DeleteAll()
        {
            try
            {
                string sSQL = "DELETE FROM tblScheduled";
                OleDbCommand sCmd = new OleDbCommand(sSQL, MAIN.objConn);
                sCmd.ExecuteNonQuery();
                return true;
            }
            catch (Exception)
            {
                throw;
            }
        }

        public static int Count()
        {
            try
            {
                string sSQL = "SELECT COUNT(Sno) FROM tblScheduled";
                OleDbCommand sCmd = new OleDbCommand(sSQL, MAIN.objConn);
                int result = Convert.ToInt32(sCmd.ExecuteScalar());
                return result;
            }
            catch (Exception)
            {

                throw;
            }
        }

        /// <summary>
        /// Parameters are added in the order of the three ? markers: StatusMsg, Status, then Sno.
        /// Reordering them would write values into the wrong columns. Returns true only when
        /// exactly one row matched.
        /// </summary>
        public static bool UpdateStatus(int sno, int status,string statusMessage)
        {
            try
            {
                string uSQL = "UPDATE tblScheduled SET StatusMsg = ?, Status = ? WHERE Sno = ?";
                OleDbCommand uCmd = new OleDbCommand(uSQL, MAIN.objConn);
                uCmd.Parameters.Add("StatusMsg", OleDbType.VarWChar).Value = statusMessage;
                uCmd.Parameters.Add("Status", OleDbType.Numeric).Value =  status;
                uCmd.Parameters.Add("Sno", OleDbType.Numeric).Value = sno;
                int result = uCmd.ExecuteNonQuery();
                if (result == 1) { return true; }
                return false;
            }
            catch (Exception)
            {

                throw;
            }
        }

        /// <summary>
        /// Replaces the message and number and resets the row to Status 0 with StatusMsg 'In
        /// Queue'. That puts the row back in the set GetTopItem reads from.
        /// </summary>
        public static bool UpdateMessage(int sno, string number, string newMessage)
        {
            try
            {
                string uSQL = "UPDATE tblScheduled SET Message = ?, [To] = ?, StatusMsg = ?, Status = 0 WHERE Sno = ?";
                OleDbCommand uCmd = new OleDbCommand(uSQL, MAIN.objConn);
                uCmd.Parameters.Add("Message", OleDbType.VarWChar).Value = newMessage;
                uCmd.Parameters.Add("[To]", OleDbType.VarWChar).Value = number;
                uCmd.Parameters.Add("StatusMsg", OleDbType.VarWChar).Value = "In Queue";
                uCmd.Parameters.Add("Sno", OleDbType.Numeric).Value = sno;
                int result = uCmd.ExecuteNonQuery();
                if (result == 1) { return true; }
                return false;
            }
            catch (Exception)
            {

                throw;
            }
        }

        /// <summary>
        /// Returns one Status 0 row as an Outbox, read by column position, with Sno 0 signalling
        /// that no row is waiting. Without ORDER BY, which waiting row comes first is left to the
        /// database.
        /// </summary>
        public static Outbox GetTopItem()
        {
            try
            {
                Outbox s = new Outbox();
                System.Data.DataTable dt = new System.Data.DataTable();
                string sSQL = "SELECT TOP 1 Sno,[To],Message,Type, Lang,ScheduleDate,Create_Date,Status FROM tblScheduled WHERE Status = 0";
                OleDbDataAdapter da = new OleDbDataAdapter(sSQL, MAIN.objConn);
                da.Fill(dt);
                if (dt.Rows.Count > 0)
                {
                    s.Sno = Convert.ToInt32(dt.Rows[0][0]);
                    s.To = Convert.ToString(dt.Rows[0][1]);
                    s.Message = Convert.ToString(dt.Rows[0][2]);
                    s.Type = Convert.ToInt32(dt.Rows[0][3]);
                    s.Language = Convert.ToString(dt.Rows[0][4]);
                    s.ScheduledDate = Convert.ToDateTime(dt.Rows[0][5]);
                    s.CreatedDate = Convert.ToDateTime(dt.Rows[0][6]);
                    s.Status = Convert.ToInt32(dt.Rows[0][7]);
                }
                else
                {
                    s.Sno = 0;
                }
                return s;
            }
            catch (Exception)
            {

                throw;
            }
        }

        /// <summary>
        /// Lists all scheduled rows in ascending Sno order, whatever their status. ScheduleDate and
        /// Status are not among the returned columns.
        /// </summary>
        public static System.Data.DataTable GetAll(int status)
        {
            try
            {
                DataSet dstemp = new DataSet();
                string SSQL = "SELECT Sno,[To],Message,Type, Lang,Create_Date,StatusMsg FROM tblScheduled ORDER BY Sno";
                OleDbDataAdapter dadapter = new OleDbDataAdapter(SSQL, MAIN.objConn);
                dadapter.Fill(dstemp);
                return dstemp.Tables[0];
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// Uses the same opt switch and %value% wrapping as DataSentItems.GetCondition, over the
        /// columns that GetAll returns.
        /// </summary>
        public static System.Data.DataTable GetCondition(string valuestring, int opt)
        {
            try
            {
                DataSet dstemp = new DataSet();
                string SSQL;
                if (opt == 0)
                {
                    SSQL = "SELECT Sno,[To],Message,Type, Lang,Create_Date,StatusMsg FROM tblScheduled WHERE [To] Like ? ORDER BY Sno";
                }
                else
                {
                  SSQL = "SELECT Sno,[To],Message,Type, Lang,Create_Date,StatusMsg FROM tblScheduled WHERE Message Like ? ORDER BY Sno";
                }
                OleDbDataAdapter dadapter = new OleDbDataAdapter(SSQL, MAIN.objConn);
                dadapter.SelectCommand.Parameters.Add("Value", OleDbType.VarWChar).Value = "%" + valuestring + "%";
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
