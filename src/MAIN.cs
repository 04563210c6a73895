/*
 * Runs the main window and the work its menu starts. On load it opens objConn, the connection
 * shared by the data classes. Send SMS shows frmSendSMS and, on OK, sends the queued outbox
 * through Server. Import Contacts passes the chosen file through frmMapping to ImportContacts. On
 * close it saves the settings and closes the connection.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Mantra.Classes;
using Mantra.DataClasses;
using Mantra.Forms;

namespace Mantra
{
	/// <summary>
	/// The main window. It holds the open database connection and the gateway account that the
	/// data classes and Server read, opens the other windows, and sends the outbox.
	/// </summary>
	public class MAIN : Form
	{
		/// <summary>
		/// Null until OpenDatabase runs; MAIN_FormClosed closes it.
		/// </summary>
		public static OleDbConnection objConn;

		/// <summary>
		/// profileID and password are copied from the saved settings at the start of each
		/// SendOutbox call.
		/// </summary>
		public static string profileID;

		public static string password;

		/// <summary>
		/// Selects SendOutbox's mode: set means batched group sending, clear means one message per
		/// outbox row.
		/// </summary>
		public static bool groupSend;

		private IContainer components;

		private MenuStrip menuStrip1;

		private ToolStripMenuItem mnuFile;

		private ToolStripMenuItem mnuSendSMS;

		private ToolStripMenuItem mnuImport;

		private ToolStripMenuItem mnuExport;

		private ToolStripMenuItem mnuExit;

		private ToolStripMenuItem mnuSettings;

		private ToolStripMenuItem mnuUser;

		private PictureBox pictureBox1;

		private OpenFileDialog ofd;

		public MAIN()
		{
			this.InitializeComponent();
		}

		/// <summary>
		/// Opens objConn on Mantra.db in the folder, creating the file from schema.sql (beside the
		/// program) when it does not exist yet.
		/// </summary>
		public static void OpenDatabase(string folder)
		{
			string fileName = Path.Combine(folder, "Mantra.db");
			// Existence is tested before Open, so the schema runs only for a file that was missing
			// at that point; the whole schema file runs as a single command.
			bool isNew = !File.Exists(fileName);
			objConn = new OleDbConnection("Data Source=" + fileName);
			objConn.Open();
			if (isNew)
			{
				string schema = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "schema.sql"));
				new OleDbCommand(schema, objConn).ExecuteNonQuery();
			}
		}

		/// <summary>
		/// Hands every pending outbox row to the gateway: in batches of 100 numbers a text when
		/// groupSend is set, else one by one, each recorded in sent items and taken off the outbox.
		/// </summary>
		public static void SendOutbox()
		{
			profileID = Properties.Settings.Default.SMSUserName;
			password = Properties.Settings.Default.SMSPassword;
			if (groupSend)
			{
				foreach (DataRow dr in DataGroupSending.GroupMessages().Rows)
				{
					string message = Convert.ToString(dr[0]);
					DataTable dt;
					// Each pass takes at most 100 items for this message; the loop ends only once
					// SendBatch's DeleteOutbox has removed them all.
					while ((dt = DataGroupSending.GetTop100Items(message, 100)).Rows.Count > 0)
					{
						// Unscheduled messages are sent with a fixed DateTime in place of a
						// schedule.
						SendBatch(dt, message, new DateTime(9999, 12, 31));
					}
				}
				foreach (DataRow dr in DataGroupSending.GroupMessagesScheduled().Rows)
				{
					string message = Convert.ToString(dr[0]);
					DateTime schedule = Convert.ToDateTime(dr[1]);
					DataTable dt;
					while ((dt = DataGroupSending.GetTop100ItemsScheduled(message, schedule, 100)).Rows.Count > 0)
					{
						SendBatch(dt, message, schedule);
					}
				}
				// Group mode returns here, so the one-by-one loop below never runs in the same
				// call.
				return;
			}
			Outbox outbox;
			while ((outbox = DataOutbox.GetTopItem()).Sno != 0)
			{
				// The sent item is recorded before the row is deleted; an exception from any of
				// these calls ends the loop and leaves the current row in the outbox.
				outbox.StatusMessage = Server.SendSMSOne(outbox.To, outbox.Message, outbox.SenderID, outbox.ScheduledDate);
				DataSentItems.Add(outbox);
				DataOutbox.Delete(outbox.Sno);
			}
		}

		/// <summary>
		/// Needs a non-empty table, which both callers ensure, because the sender is read from
		/// column 3 of the first row and used for the whole batch. Numbers come from column 1 and
		/// are joined with commas, so three rows give n1,n2,n3.
		/// </summary>
		private static void SendBatch(DataTable dt, string message, DateTime schedule)
		{
			string[] numbers = new string[dt.Rows.Count];
			for (int i = 0; i < numbers.Length; i++)
			{
				numbers[i] = Convert.ToString(dt.Rows[i][1]);
			}
			Server.SendSMSGroup(string.Join(",", numbers), message, Convert.ToString(dt.Rows[0][3]), schedule);
			DataGroupSending.StoreSentItems(dt);
			DataGroupSending.DeleteOutbox(dt);
		}

		/// <summary>
		/// Stores each row left in dt as a contact. maps holds ",column-key" pairs, the key being
		/// the contact field of frmMapFeilds (1 Title, 2 Name, 3 Display Name, 4 Description, 5
		/// Mobile No).
		/// </summary>
		public static int ImportContacts(DataTable dt, string maps)
		{
			string[] pairs = maps.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
			int count = 0;
			foreach (DataRow dr in dt.Rows)
			{
				// A deleted row's values cannot be read, so such rows are skipped and not counted.
				if (dr.RowState == DataRowState.Deleted)
				{
					continue;
				}
				Contact contact = new Contact();
				contact.CreationDate = DateTime.Now;
				foreach (string pair in pairs)
				{
					// Each pair must contain a dash: ,0-2,4-5 splits into 0-2 and 4-5, putting
					// column 0 into Name and column 4 into MobileNo; keys other than 1 to 5 are
					// ignored.
					string[] map = pair.Split('-');
					string value = Convert.ToString(dr[Convert.ToInt32(map[0])]);
					switch (map[1])
					{
						case "1": contact.Title = value; break;
						case "2": contact.Name = value; break;
						case "3": contact.DisplayName = value; break;
						case "4": contact.Description = value; break;
						case "5": contact.MobileNo = value; break;
					}
				}
				DataContracts.Add(contact);
				count++;
			}
			return count;
		}

		private void MAIN_Load(object sender, EventArgs e)
		{
			try
			{
				// The database is kept in the program's own folder; if it cannot be opened, the
				// message is shown and the main window closes.
				OpenDatabase(AppDomain.CurrentDomain.BaseDirectory);
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, "Database");
				base.Close();
			}
		}

		private void MAIN_FormClosed(object sender, FormClosedEventArgs e)
		{
			// Saves any changes made in the User dialog, then closes the connection if it was ever
			// created.
			Properties.Settings.Default.Save();
			if (objConn != null)
			{
				objConn.Close();
			}
		}

		private void mnuSendSMS_Click(object sender, EventArgs e)
		{
			try
			{
				using (frmSendSMS frmSendSMS = new frmSendSMS())
				{
					// Anything but OK skips sending, and the dialog is disposed before SendOutbox
					// runs.
					if (frmSendSMS.ShowDialog(this) != DialogResult.OK)
					{
						return;
					}
				}
				base.Cursor = Cursors.WaitCursor;
				SendOutbox();
				base.Cursor = Cursors.Default;
			}
			catch (Exception ex)
			{
				base.Cursor = Cursors.Default;
				MessageBox.Show(ex.Message);
			}
		}

		private void mnuImport_Click(object sender, EventArgs e)
		{
			try
			{
				if (this.ofd.ShowDialog(this) != DialogResult.OK)
				{
					return;
				}
				string extension = Path.GetExtension(this.ofd.FileName).ToLower();
				// The extension is lowercased first, so .XLSX also counts as Excel; every other
				// extension is read as text.
				string type = (extension == ".xls" || extension == ".xlsx") ? "Excel" : "Text";
				using (frmMapping frmMapping = new frmMapping(this.ofd.FileName, type))
				{
					if (frmMapping.ShowDialog(this) == DialogResult.OK)
					{
						int count = ImportContacts(frmMapping.dtData, frmMapping.maps);
						MessageBox.Show(count + " contacts imported.", "Import Contacts");
					}
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		private void mnuExport_Click(object sender, EventArgs e)
		{
			using (frmExportItems frmExportItems = new frmExportItems())
			{
				frmExportItems.ShowDialog(this);
			}
		}

		private void mnuExit_Click(object sender, EventArgs e)
		{
			base.Close();
		}

		private void mnuUser_Click(object sender, EventArgs e)
		{
			using (frmUser frmUser = new frmUser())
			{
				frmUser.ShowDialog(this);
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.menuStrip1 = new MenuStrip();
			this.mnuFile = new ToolStripMenuItem();
			this.mnuSendSMS = new ToolStripMenuItem();
			this.mnuImport = new ToolStripMenuItem();
			this.mnuExport = new ToolStripMenuItem();
			this.mnuExit = new ToolStripMenuItem();
			this.mnuSettings = new ToolStripMenuItem();
			this.mnuUser = new ToolStripMenuItem();
			this.pictureBox1 = new PictureBox();
			this.ofd = new OpenFileDialog();
			this.menuStrip1.SuspendLayout();
			((ISupportInitialize)this.pictureBox1).BeginInit();
			base.SuspendLayout();
			this.menuStrip1.Items.AddRange(new ToolStripItem[] { this.mnuFile, this.mnuSettings });
			this.menuStrip1.Location = new Point(0, 0);
			this.menuStrip1.Name = "menuStrip1";
			this.menuStrip1.Size = new Size(480, 24);
			this.menuStrip1.TabIndex = 0;
			this.mnuFile.DropDownItems.AddRange(new ToolStripItem[] { this.mnuSendSMS, this.mnuImport, this.mnuExport, this.mnuExit });
			this.mnuFile.Name = "mnuFile";
			this.mnuFile.Text = "&File";
			this.mnuSendSMS.Name = "mnuSendSMS";
			this.mnuSendSMS.Text = "&Send SMS";
			this.mnuSendSMS.Click += this.mnuSendSMS_Click;
			this.mnuImport.Name = "mnuImport";
			this.mnuImport.Text = "&Import Contacts";
			this.mnuImport.Click += this.mnuImport_Click;
			this.mnuExport.Name = "mnuExport";
			this.mnuExport.Text = "&Export";
			this.mnuExport.Click += this.mnuExport_Click;
			this.mnuExit.Name = "mnuExit";
			this.mnuExit.Text = "E&xit";
			this.mnuExit.Click += this.mnuExit_Click;
			this.mnuSettings.DropDownItems.AddRange(new ToolStripItem[] { this.mnuUser });
			this.mnuSettings.Name = "mnuSettings";
			this.mnuSettings.Text = "&Settings";
			this.mnuUser.Name = "mnuUser";
			this.mnuUser.Text = "&User";
			this.mnuUser.Click += this.mnuUser_Click;
			this.pictureBox1.Image = Mantra.Properties.Resources.mcom;
			this.pictureBox1.Location = new Point(0, 24);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new Size(480, 56);
			this.pictureBox1.SizeMode = PictureBoxSizeMode.StretchImage;
			this.pictureBox1.TabIndex = 1;
			this.pictureBox1.TabStop = false;
			this.ofd.Filter = "Contact files (*.xls;*.xlsx;*.csv;*.txt)|*.xls;*.xlsx;*.csv;*.txt";
			this.ofd.Title = "Import Contacts";
			base.AutoScaleDimensions = new SizeF(7f, 13f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.ClientSize = new Size(480, 300);
			base.Controls.Add(this.pictureBox1);
			base.Controls.Add(this.menuStrip1);
			base.Font = new Font("Verdana", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			base.MainMenuStrip = this.menuStrip1;
			base.Name = "MAIN";
			base.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "SMS";
			base.Load += this.MAIN_Load;
			base.FormClosed += this.MAIN_FormClosed;
			this.menuStrip1.ResumeLayout(false);
			this.menuStrip1.PerformLayout();
			((ISupportInitialize)this.pictureBox1).EndInit();
			base.ResumeLayout(false);
			base.PerformLayout();
		}
	}
}
