/*
 * Keeps the queue of outgoing messages in tblOutbox and uses the shared connection MAIN.objConn
 * without opening or closing it. The plain commands need that connection already open. The adapter
 * reads open it themselves if it is closed. Add queues a message and returns its Sno, GetTopItem
 * hands out one row whose Status is 0, and UpdateStatus writes the outcome back under that Sno.
 * UpdateMessage returns a row to the queue by resetting its Status to 0.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using Mantra.Classes;

namespace Mantra.DataClasses
{
	internal class DataOutbox
	{
		/// <summary>
		/// OleDb binds ? placeholders by position and ignores parameter names, so these Add calls
		/// must stay in the same order as the column list.
		/// </summary>
		public static int Add(Outbox outbox)
		{
			try
			{
				string commandText = "INSERT INTO tblOutbox([To],Message,SenderID,Type,Lang,IsScheduled,ScheduleDate,Create_Date,StatusMsg,Status) VALUES(?, ?, ?, ?, ?, ?, ?, ?, ?, ?)";
				OleDbCommand oleDbCommand = new OleDbCommand(commandText, MAIN.objConn);
				oleDbCommand.Parameters.Add("[To]", OleDbType.VarWChar).Value = outbox.To;
				oleDbCommand.Parameters.Add("Message", OleDbType.VarWChar).Value = outbox.Message;
				oleDbCommand.Parameters.Add("SenderID", OleDbType.VarWChar).Value = outbox.SenderID;
				oleDbCommand.Parameters.Add("Type", OleDbType.Numeric).Value = outbox.Type;
				oleDbCommand.Parameters.Add("Lang", OleDbType.VarWChar).Value = outbox.Language;
				oleDbCommand.Parameters.Add("IsScheduled", OleDbType.Numeric).Value = outbox.IsScheduled;
				oleDbCommand.Parameters.Add("ScheduleDate", OleDbType.Date).Value = outbox.ScheduledDate;
				oleDbCommand.Parameters.Add("Create_Date", OleDbType.Date).Value = outbox.CreatedDate;
				oleDbCommand.Parameters.Add("StatusMsg", OleDbType.VarWChar).Value = outbox.StatusMessage;
				oleDbCommand.Parameters.Add("Status", OleDbType.Numeric).Value = outbox.Status;
				oleDbCommand.ExecuteNonQuery();
				// The same command is reused with new text, and the highest Sno in the table is
				// returned as the new row's number.
				commandText = "SELECT MAX(Sno) FROM tblOutbox";
				oleDbCommand.CommandText = commandText;
				return Convert.ToInt32(oleDbCommand.ExecuteScalar());
			}
			catch (Exception)
			{
				throw;
			}
		}

		public static bool Delete(int sno)
		{
			try
			{
				string commandText = "DELETE FROM tblOutbox WHERE Sno=" + sno;
				OleDbCommand oleDbCommand = new OleDbCommand(commandText, MAIN.objConn);
				int num = oleDbCommand.ExecuteNonQuery();
				// True only when exactly one row was removed; an Sno that matches nothing gives
				// false, not an exception.
				return num == 1;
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
				string commandText = "DELETE FROM tblOutbox";
				OleDbCommand oleDbCommand = new OleDbCommand(commandText, MAIN.objConn);
				// The affected row count is ignored, so this returns true even on an empty table.
				oleDbCommand.ExecuteNonQuery();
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
				string commandText = "SELECT COUNT(Sno) FROM tblOutbox";
				OleDbCommand oleDbCommand = new OleDbCommand(commandText, MAIN.objConn);
				return Convert.ToInt32(oleDbCommand.ExecuteScalar());
			}
			catch (Exception)
			{
				throw;
			}
		}

		/// <summary>
		/// Parameters follow placeholder order, with Sno last to match the WHERE clause; false when
		/// no row has that Sno.
		/// </summary>
		public static bool UpdateStatus(int sno, int status, string statusMessage)
		{
			try
			{
				string commandText = "UPDATE tblOutbox SET StatusMsg = ?, Status = ? WHERE Sno = ?";
				OleDbCommand oleDbCommand = new OleDbCommand(commandText, MAIN.objConn);
				oleDbCommand.Parameters.Add("StatusMsg", OleDbType.VarWChar).Value = statusMessage;
				oleDbCommand.Parameters.Add("Status", OleDbType.Numeric).Value = status;
				oleDbCommand.Parameters.Add("Sno", OleDbType.Numeric).Value = sno;
				int num = oleDbCommand.ExecuteNonQuery();
				return num == 1;
			}
			catch (Exception)
			{
				throw;
			}
		}

		public static bool UpdateMessage(int sno, string number, string newMessage)
		{
			try
			{
				// Status is set to 0 in the SQL itself, so only four values are bound; the row
				// then becomes eligible for GetTopItem again.
				string commandText = "UPDATE tblOutbox SET Message = ?, [To] = ?, StatusMsg = ?, Status = 0 WHERE Sno = ?";
				OleDbCommand oleDbCommand = new OleDbCommand(commandText, MAIN.objConn);
				oleDbCommand.Parameters.Add("Message", OleDbType.VarWChar).Value = newMessage;
				oleDbCommand.Parameters.Add("[To]", OleDbType.VarWChar).Value = number;
				oleDbCommand.Parameters.Add("StatusMsg", OleDbType.VarWChar).Value = "In Queue";
				oleDbCommand.Parameters.Add("Sno", OleDbType.Numeric).Value = sno;
				int num = oleDbCommand.ExecuteNonQuery();
				return num == 1;
			}
			catch (Exception)
			{
				throw;
			}
		}

		public static Outbox GetTopItem()
		{
			try
			{
				Outbox outbox = new Outbox();
				DataTable dataTable = new DataTable();
				// With no ORDER BY, the database decides which pending row TOP 1 returns;
				// StatusMsg is not selected, so StatusMessage keeps its default.
				string selectCommandText = "SELECT TOP 1 Sno,[To],Message,SenderID,Type, Lang,IsScheduled,ScheduleDate,Create_Date,Status FROM tblOutbox WHERE Status = 0";
				OleDbDataAdapter oleDbDataAdapter = new OleDbDataAdapter(selectCommandText, MAIN.objConn);
				oleDbDataAdapter.Fill(dataTable);
				if (dataTable.Rows.Count > 0)
				{
					// Values are read by index in the order of the SELECT list, so index 0 is Sno
					// and index 9 is Status.
					outbox.Sno = Convert.ToInt32(dataTable.Rows[0][0]);
					outbox.To = Convert.ToString(dataTable.Rows[0][1]);
					outbox.Message = Convert.ToString(dataTable.Rows[0][2]);
					outbox.SenderID = Convert.ToString(dataTable.Rows[0][3]);
					outbox.Type = Convert.ToInt32(dataTable.Rows[0][4]);
					outbox.Language = Convert.ToString(dataTable.Rows[0][5]);
					outbox.IsScheduled = Convert.ToInt32(dataTable.Rows[0][6]);
					outbox.ScheduledDate = Convert.ToDateTime(dataTable.Rows[0][7]);
					outbox.CreatedDate = Convert.ToDateTime(dataTable.Rows[0][8]);
					outbox.Status = Convert.ToInt32(dataTable.Rows[0][9]);
				}
				else
				{
					// When no row has Status 0, an Outbox with Sno 0 comes back instead of null,
					// and callers test Sno to see that the queue is empty.
					outbox.Sno = 0;
				}
				return outbox;
			}
			catch (Exception)
			{
				throw;
			}
		}

		public static DataTable GetAll(int status)
		{
			try
			{
				DataSet dataSet = new DataSet();
				string selectCommandText = "SELECT * FROM tblOutbox ORDER BY Sno";
				OleDbDataAdapter oleDbDataAdapter = new OleDbDataAdapter(selectCommandText, MAIN.objConn);
				oleDbDataAdapter.Fill(dataSet);
				return dataSet.Tables[0];
			}
			catch (Exception ex)
			{
				// The rethrown exception is a plain Exception that carries only the original
				// message text.
				throw new Exception(ex.Message);
			}
		}

		public static DataTable GetCondition(string valuestring, int opt)
		{
			try
			{
				DataSet dataSet = new DataSet();
				string selectCommandText;
				// An opt of 0 searches the recipient column, and any other value searches the
				// message text.
				if (opt == 0)
				{
					selectCommandText = "SELECT * FROM tblOutbox WHERE [To] Like ? ORDER BY Sno";
				}
				else
				{
					selectCommandText = "SELECT * FROM tblOutbox WHERE Message Like ? ORDER BY Sno";
				}
				OleDbDataAdapter oleDbDataAdapter = new OleDbDataAdapter(selectCommandText, MAIN.objConn);
				// Wrapping the search text in % gives a substring match: "555" becomes "%555%" and
				// matches any field that contains 555.
				oleDbDataAdapter.SelectCommand.Parameters.Add("Value", OleDbType.VarWChar).Value = "%" + valuestring + "%";
				oleDbDataAdapter.Fill(dataSet);
				return dataSet.Tables[0];
			}
			catch (Exception ex)
			{
				throw new Exception(ex.Message);
			}
		}
	}
}
