/*
 * Reads pending messages from tblOutbox and records what happened to them, all through the shared
 * connection MAIN.objConn. GroupMessages and GroupMessagesScheduled list the distinct pending
 * texts (and schedule times), whose values fit the filters of GetTop100Items and
 * GetTop100ItemsScheduled. Those two return up to batch rows ordered by Sno, with columns in the
 * order Sno, [To], Message, SenderID, Type, Lang, IsScheduled, ScheduleDate. DeleteOutbox,
 * DeleteSchedule, UpdateStatus and StoreSentItems read rows by those same column positions. Each
 * method builds a fresh command and rethrows any error unchanged, so the bool methods return true
 * or throw.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;

namespace Mantra.DataClasses
{
	internal class DataGroupSending
	{
		public DataGroupSending() 
		{
		}

		/// <summary>
		/// Deletes the tblOutbox row for each Sno in column 0 of dt, reusing one parameterized
		/// command; an empty table runs nothing and still returns true. ExecuteNonQuery throws
		/// unless MAIN.objConn is already open.
		/// </summary>
		public static bool DeleteOutbox(System.Data.DataTable dt)
		{
			try
			{
				//Build the Sql
				string strSql = "DELETE FROM tblOutbox WHERE Sno = ?";

				//Create the command
				OleDbCommand cmd = new OleDbCommand(strSql,MAIN.objConn);

				//Add the params
				cmd.Parameters.Add("Sno",OleDbType.Numeric);

				//Loop through each row
				foreach(DataRow dr in dt.Rows)
				{
					// A value Convert.ToInt32 rejects stops the loop, and rows deleted before it
					// stay deleted because no transaction wraps the loop.
					cmd.Parameters["Sno"].Value = System.Convert.ToInt32(dr[0]);

					//Execute the command
					cmd.ExecuteNonQuery(); 
				}

				//Return
				return true;
			}
			catch(Exception)
			{
				//Rethrow
				throw;
			}
		}

		/// <summary>
		/// Same row-by-row delete as DeleteOutbox, against tblScheduled.
		/// </summary>
		public static bool DeleteSchedule(System.Data.DataTable dt)
		{
			try
			{
				//Build the Sql
				string strSql = "DELETE FROM tblScheduled WHERE Sno = ?";

				//Create the command
				OleDbCommand cmd = new OleDbCommand(strSql,MAIN.objConn);

				//Add the params
				cmd.Parameters.Add("Sno",OleDbType.Numeric);

				//Loop through each row
				foreach(DataRow dr in dt.Rows)
				{
					cmd.Parameters["Sno"].Value = System.Convert.ToInt32(dr[0]);

					//Execute the command
					cmd.ExecuteNonQuery(); 
				}

				//Return
				return true;
			}
			catch(Exception)
			{
				//Rethrow
				throw;
			}
		}

		public static bool UpdateStatus(System.Data.DataTable dt,int status,string statusMessage)
		{
			try
			{
				//Create Sql
				string strSql = "UPDATE tblOutbox SET StatusMsg = ?, Status = ? WHERE Sno = ?";

				//Create a command
				OleDbCommand cmd = new OleDbCommand(strSql,MAIN.objConn);

				//Add the params
				cmd.Parameters.Add("StatusMsg",OleDbType.VarWChar).Value = statusMessage;
				// OleDb binds ? markers by position, not by name, so parameters must be added in
				// the order StatusMsg, Status, Sno to match the SQL.
				cmd.Parameters.Add("Status",OleDbType.Numeric).Value = status;
				// The placeholder 0 is replaced for each row before any statement runs.
				cmd.Parameters.Add("Sno",OleDbType.Numeric).Value = 0;

				// Every row gets the same status and message; only Sno changes between executions.
				foreach(DataRow dr in dt.Rows)
				{
					cmd.Parameters["Sno"].Value = System.Convert.ToInt32(dr[0]);

					//Execute the command
					cmd.ExecuteNonQuery(); 
				}

				//Return
				return true;
			}
			catch(Exception)
			{
				//Rethrow
				throw;
			}
		}

		/// <summary>
		/// The int batch is joined into the SQL text, so batch 100 gives "SELECT TOP 100 ...". Only
		/// unscheduled rows with Status 0 and an exact Message match are returned. Fill opens and
		/// closes the connection itself if it is closed.
		/// </summary>
		public static System.Data.DataTable GetTop100Items(string msg,int batch)
		{
			try
			{
				System.Data.DataTable dt = new DataTable();

				//Create SQL
				string strSql = "SELECT TOP " + batch.ToString() + " Sno,[To],Message,SenderID,Type,Lang,IsScheduled,ScheduleDate,Create_Date,Status FROM tblOutbox WHERE IsScheduled = 0  AND Status = ? AND Message = ? ORDER By Sno";

				//Create command
				OleDbCommand cmd = new OleDbCommand(strSql,MAIN.objConn);

				//Add params
				cmd.Parameters.Add("Status",OleDbType.Numeric).Value = 0;
				// Added after Status because the Status marker comes first in the WHERE clause.
				cmd.Parameters.Add("Message",OleDbType.VarWChar).Value = msg;

				//Create adapter
				OleDbDataAdapter sda = new OleDbDataAdapter(cmd);

				//Fill the datatable
				sda.Fill(dt);

				//Return
				return dt;
			}
			catch(Exception)
			{
				//Rethrow
				throw;
			}
		}

		public static System.Data.DataTable GetTop100ItemsScheduled(string message,DateTime schedule,int batch)
		{
			try
			{
				//Local vars
				System.Data.DataTable dt = new DataTable();

				//Create SQL
				string strSql = "SELECT TOP " + batch + " Sno,[To],Message,SenderID,Type,Lang,IsScheduled,ScheduleDate,Create_Date,Status " + 
					"FROM tblOutbox WHERE IsScheduled = 1 AND Status = 0 AND Message = ? AND ScheduleDate = ? ORDER By Sno";

				//Create command
				OleDbCommand cmd = new OleDbCommand(strSql,MAIN.objConn);

				//Add params
				cmd.Parameters.Add("Message",OleDbType.VarWChar).Value = message;
				// ScheduleDate must equal the stored value exactly, such as a value read back by
				// GroupMessagesScheduled.
				cmd.Parameters.Add("ScheduleDate",OleDbType.Date).Value = schedule;

				//Create adapter
				OleDbDataAdapter sda = new OleDbDataAdapter(cmd);

				//Fill the datatable
				sda.Fill(dt);

				//Return
				return dt;
			}
			catch(Exception)
			{
				//Rethrow
				throw;
			}
		}

		/// <summary>
		/// Returns one row per distinct text among pending unscheduled messages, or an empty table
		/// if there are none.
		/// </summary>
		public static System.Data.DataTable GroupMessages()
		{
			try
			{
				//Local vars
				System.Data.DataTable dt = new DataTable();

				//Create sql
				string strSql = "SELECT DISTINCT Message FROM tblOutbox WHERE IsScheduled = 0 AND Status = 0";

				//Create adapter
				OleDbDataAdapter sda = new OleDbDataAdapter(strSql,MAIN.objConn);

				//Fill the datatable
				sda.Fill(dt);

				//Return
				return dt;

			}
			catch(Exception)
			{
				//Rethrow
				throw;
			}
		}

		/// <summary>
		/// Returns one row per distinct Message and ScheduleDate pair among pending scheduled
		/// messages.
		/// </summary>
		public static System.Data.DataTable GroupMessagesScheduled()
		{
			try
			{
				//Local vars
				System.Data.DataTable dt = new DataTable();

				//Create sql
				string strSql = "SELECT DISTINCT Message,ScheduleDate FROM tblOutbox WHERE IsScheduled = 1 AND Status = 0";

				//Create adapter
				OleDbDataAdapter sda = new OleDbDataAdapter(strSql,MAIN.objConn);

				//Fill the datatable
				sda.Fill(dt);

				//Return
				return dt;

			}
			catch(Exception)
			{
				//Rethrow
				throw;
			}
		}

		/// <summary>
		/// Inserts one tblSentItems row per row of dt. The table must hold at least one row, since
		/// dt.Rows[0] is read before the loop and an empty table throws IndexOutOfRangeException.
		/// </summary>
		public static bool StoreSentItems(System.Data.DataTable dt)
		{
			try
			{
				//Build the Sql
				string strSql = "INSERT INTO tblSentItems([To],Message,SenderID,Type,Lang,IsScheduled,ScheduleDate,Sent_Date,StatusMsg,Status) " + 
								"VALUES(?, ?, ?, ?, ?, ?, ?, ?, ?, ?)";

				//Create the command
				OleDbCommand cmd = new OleDbCommand(strSql,MAIN.objConn);

				//Add the params
				cmd.Parameters.Add("[To]",OleDbType.VarChar);
				cmd.Parameters.Add("Message",OleDbType.VarWChar);
				cmd.Parameters.Add("SenderID",OleDbType.VarWChar);
				cmd.Parameters.Add("Type",OleDbType.Numeric);
				cmd.Parameters.Add("Lang",OleDbType.VarWChar);
				cmd.Parameters.Add("IsScheduled",OleDbType.Numeric);
				cmd.Parameters.Add("ScheduleDate",OleDbType.Date);
				cmd.Parameters.Add("Sent_Date",OleDbType.Date);
				cmd.Parameters.Add("StatusMsg",OleDbType.VarWChar);
				cmd.Parameters.Add("Status",OleDbType.Numeric);

				//Fixed Params
				cmd.Parameters["Message"].Value = System.Convert.ToString(dt.Rows[0][2]);
				// Indices 2 to 7 follow the SELECT column order, and these values from row 0 are
				// reused for every insert.
				cmd.Parameters["SenderID"].Value = System.Convert.ToString(dt.Rows[0][3]);
				cmd.Parameters["Type"].Value = System.Convert.ToInt32(dt.Rows[0][4]);
				cmd.Parameters["Lang"].Value = System.Convert.ToString(dt.Rows[0][5]);
				cmd.Parameters["IsScheduled"].Value = System.Convert.ToInt32(dt.Rows[0][6]);
				cmd.Parameters["ScheduleDate"].Value = System.Convert.ToDateTime(dt.Rows[0][7]);
				// All rows inserted by this call share this one timestamp.
				cmd.Parameters["Sent_Date"].Value = System.DateTime.Now;
				cmd.Parameters["StatusMsg"].Value = "SENT";
				cmd.Parameters["Status"].Value = 1;

				//Loop through each row
				foreach(DataRow dr in dt.Rows)
				{
					// The recipient is the only value that changes from one inserted row to the
					// next.
					cmd.Parameters["[To]"].Value = System.Convert.ToString(dr[1]);
					//Execute the command
					cmd.ExecuteNonQuery(); 
				}

				//Return
				return true;
			}
			catch(Exception)
			{
				//Rethrow
				throw;
			}
		}
	}
}
