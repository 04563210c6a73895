/*
 * A dialog that writes chosen tables into a folder. The export button first asks for the folder.
 * It then loads each checked item through its data class into a DataSet named "Data". Last, it
 * writes that set as CSV files, one .xls file per table, or a single XML file.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Mantra.ExportClasses;
using Mantra.DataClasses;

namespace Mantra.Forms
{
	public class frmExportItems : Form
	{
		private DataTable dtData;

		private IContainer components;

		private GroupBox groupBox2;

		private RadioButton optTextCSV;

		private RadioButton optExcel;

		private GroupBox groupBox1;

		private CheckBox chkOutbox;

		private CheckBox chkSentItems;

		private CheckBox chkInbox;

		private CheckBox chkTemplates;

		private CheckBox chkGroups;

		private CheckBox chkContacts;

		private Button btnCancel;

		private Button btnExport;

		private RadioButton optXML;

		private FolderBrowserDialog fbd;

		private PictureBox pictureBox1;

		public frmExportItems()
		{
			this.InitializeComponent();
		}

		public frmExportItems(DataTable dt)
		{
			this.InitializeComponent();
			this.dtData = dt;
		}

		private void btnExport_Click(object sender, EventArgs e)
		{
			try
			{
				string selectedPath;
				// Cancelling the folder dialog returns before any data is read.
				if (this.fbd.ShowDialog() == DialogResult.OK)
				{
					selectedPath = this.fbd.SelectedPath;
				}
				else
				{
					return;
				}
				DataSet data = new DataSet("Data");
				if (this.chkContacts.Checked)
				{
					DataTable contacts = DataContracts.GetAll(0);
					contacts.TableName = "Contacts";
					// Copy() is needed because a table that already belongs to another DataSet, as
					// DataOutbox.GetAll's result does, cannot join a second one; TableName becomes
					// the file or XML element name.
					data.Tables.Add(contacts.Copy());
				}
				if (this.chkGroups.Checked)
				{
					DataTable groups = DataGroups.GetAll(0);
					groups.TableName = "Groups";
					data.Tables.Add(groups.Copy());
				}
				if (this.chkInbox.Checked)
				{
					DataTable inbox = DataInbox.GetAll(0);
					inbox.TableName = "Inbox";
					data.Tables.Add(inbox.Copy());
				}
				if (this.chkOutbox.Checked)
				{
					DataTable outbox = DataOutbox.GetAll(0);
					outbox.TableName = "Outbox";
					// Rows whose column 6 reads "0" get column 7 set to DBNull, so that value
					// exports empty; Convert.ToString makes the test work for numeric or text
					// columns.
					foreach (DataRow dataRow in outbox.Rows)
					{
						if (Convert.ToString(dataRow[6]) == "0")
						{
							dataRow[7] = DBNull.Value;
						}
					}
					data.Tables.Add(outbox.Copy());
				}
				if (this.chkSentItems.Checked)
				{
					DataTable sentItems = DataSentItems.GetAll(0);
					sentItems.TableName = "Sent_Items";
					foreach (DataRow dataRow in sentItems.Rows)
					{
						if (Convert.ToString(dataRow[6]) == "0")
						{
							dataRow[7] = DBNull.Value;
						}
					}
					data.Tables.Add(sentItems.Copy());
				}
				if (this.chkTemplates.Checked)
				{
					DataTable templates = DataTemplates.GetAll(0);
					templates.TableName = "Templates";
					data.Tables.Add(templates.Copy());
				}
				// With nothing checked, the user is told so only after choosing a folder, and the
				// dialog stays open.
				if (data.Tables.Count == 0)
				{
					MessageBox.Show("Select the items to export.", "Export");
					return;
				}
				if (this.optTextCSV.Checked)
				{
					TextFiles.StoreData(data, selectedPath);
				}
				else if (this.optExcel.Checked)
				{
					foreach (DataTable table in data.Tables)
					{
						// Each table gets its own file, so the Outbox table goes to the chosen
						// folder as Outbox.xls.
						string filename = selectedPath + "\\" + table.TableName + ".xls";
						ExcelClass excelClass = new ExcelClass();
						excelClass.StoreDataTable(table, filename);
					}
				}
				else
				{
					// All tables go into one file named after the DataSet, Data.xml.
					data.WriteXml(selectedPath + "\\" + data.DataSetName + ".xml");
				}
				MessageBox.Show("Selected data exported successfully.", "Export");
				// Setting DialogResult closes the modal dialog; on an exception the message is
				// shown and the dialog stays open.
				base.DialogResult = DialogResult.OK;
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			base.DialogResult = DialogResult.Cancel;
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
			ComponentResourceManager resources = new ComponentResourceManager(typeof(frmExportItems));
			this.groupBox2 = new GroupBox();
			this.optXML = new RadioButton();
			this.optTextCSV = new RadioButton();
			this.optExcel = new RadioButton();
			this.groupBox1 = new GroupBox();
			this.chkOutbox = new CheckBox();
			this.chkSentItems = new CheckBox();
			this.chkInbox = new CheckBox();
			this.chkTemplates = new CheckBox();
			this.chkGroups = new CheckBox();
			this.chkContacts = new CheckBox();
			this.btnCancel = new Button();
			this.btnExport = new Button();
			this.fbd = new FolderBrowserDialog();
			this.pictureBox1 = new PictureBox();
			this.groupBox2.SuspendLayout();
			this.groupBox1.SuspendLayout();
			((ISupportInitialize)this.pictureBox1).BeginInit();
			base.SuspendLayout();
			this.groupBox2.Controls.Add(this.optXML);
			this.groupBox2.Controls.Add(this.optTextCSV);
			this.groupBox2.Controls.Add(this.optExcel);
			this.groupBox2.Location = new Point(220, 56);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new Size(156, 115);
			this.groupBox2.TabIndex = 21;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Export To";
			this.optXML.AutoSize = true;
			this.optXML.Location = new Point(16, 61);
			this.optXML.Name = "optXML";
			this.optXML.Size = new Size(71, 17);
			this.optXML.TabIndex = 9;
			this.optXML.Text = "XML File";
			this.optXML.UseVisualStyleBackColor = true;
			this.optTextCSV.AutoSize = true;
			this.optTextCSV.Checked = true;
			this.optTextCSV.Location = new Point(16, 38);
			this.optTextCSV.Name = "optTextCSV";
			this.optTextCSV.Size = new Size(112, 17);
			this.optTextCSV.TabIndex = 8;
			this.optTextCSV.TabStop = true;
			this.optTextCSV.Text = "Text File (CSV)";
			this.optTextCSV.UseVisualStyleBackColor = true;
			this.optExcel.AutoSize = true;
			this.optExcel.Location = new Point(16, 84);
			this.optExcel.Name = "optExcel";
			this.optExcel.Size = new Size(133, 17);
			this.optExcel.TabIndex = 7;
			this.optExcel.Text = "Excel File (.xls file)";
			this.optExcel.UseVisualStyleBackColor = true;
			this.groupBox1.Controls.Add(this.chkOutbox);
			this.groupBox1.Controls.Add(this.chkSentItems);
			this.groupBox1.Controls.Add(this.chkInbox);
			this.groupBox1.Controls.Add(this.chkTemplates);
			this.groupBox1.Controls.Add(this.chkGroups);
			this.groupBox1.Controls.Add(this.chkContacts);
			this.groupBox1.Location = new Point(3, 56);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new Size(211, 115);
			this.groupBox1.TabIndex = 20;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Export Items";
			this.chkOutbox.AutoSize = true;
			this.chkOutbox.Location = new Point(113, 61);
			this.chkOutbox.Name = "chkOutbox";
			this.chkOutbox.Size = new Size(67, 17);
			this.chkOutbox.TabIndex = 13;
			this.chkOutbox.Text = "Outbox";
			this.chkOutbox.UseVisualStyleBackColor = true;
			this.chkSentItems.AutoSize = true;
			this.chkSentItems.Location = new Point(113, 84);
			this.chkSentItems.Name = "chkSentItems";
			this.chkSentItems.Size = new Size(89, 17);
			this.chkSentItems.TabIndex = 12;
			this.chkSentItems.Text = "Sent Items";
			this.chkSentItems.UseVisualStyleBackColor = true;
			this.chkInbox.AutoSize = true;
			this.chkInbox.Location = new Point(113, 38);
			this.chkInbox.Name = "chkInbox";
			this.chkInbox.Size = new Size(59, 17);
			this.chkInbox.TabIndex = 11;
			this.chkInbox.Text = "Inbox";
			this.chkInbox.UseVisualStyleBackColor = true;
			this.chkTemplates.AutoSize = true;
			this.chkTemplates.Location = new Point(9, 84);
			this.chkTemplates.Name = "chkTemplates";
			this.chkTemplates.Size = new Size(85, 17);
			this.chkTemplates.TabIndex = 10;
			this.chkTemplates.Text = "Templates";
			this.chkTemplates.UseVisualStyleBackColor = true;
			this.chkGroups.AutoSize = true;
			this.chkGroups.Location = new Point(9, 61);
			this.chkGroups.Name = "chkGroups";
			this.chkGroups.Size = new Size(67, 17);
			this.chkGroups.TabIndex = 9;
			this.chkGroups.Text = "Groups";
			this.chkGroups.UseVisualStyleBackColor = true;
			this.chkContacts.AutoSize = true;
			this.chkContacts.Location = new Point(9, 38);
			this.chkContacts.Name = "chkContacts";
			this.chkContacts.Size = new Size(76, 17);
			this.chkContacts.TabIndex = 8;
			this.chkContacts.Text = "Contacts";
			this.chkContacts.UseVisualStyleBackColor = true;
			this.btnCancel.Location = new Point(258, 186);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new Size(111, 23);
			this.btnCancel.TabIndex = 22;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += this.btnCancel_Click;
			this.btnExport.Location = new Point(138, 186);
			this.btnExport.Name = "btnExport";
			this.btnExport.Size = new Size(110, 23);
			this.btnExport.TabIndex = 23;
			this.btnExport.Text = "Export";
			this.btnExport.UseVisualStyleBackColor = true;
			this.btnExport.Click += this.btnExport_Click;
			this.pictureBox1.BorderStyle = BorderStyle.Fixed3D;
			this.pictureBox1.Image = Mantra.Properties.Resources.mcom;
			this.pictureBox1.Location = new Point(-9, -8);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new Size(398, 58);
			this.pictureBox1.SizeMode = PictureBoxSizeMode.StretchImage;
			this.pictureBox1.TabIndex = 24;
			this.pictureBox1.TabStop = false;
			base.AutoScaleDimensions = new SizeF(7f, 13f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.ClientSize = new Size(380, 216);
			base.Controls.Add(this.pictureBox1);
			base.Controls.Add(this.btnExport);
			base.Controls.Add(this.btnCancel);
			base.Controls.Add(this.groupBox2);
			base.Controls.Add(this.groupBox1);
			base.Font = new Font("Verdana", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			base.FormBorderStyle = FormBorderStyle.FixedSingle;
			base.Icon = (Icon)resources.GetObject("$this.Icon");
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = "frmExportItems";
			base.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Export Data";
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			((ISupportInitialize)this.pictureBox1).EndInit();
			base.ResumeLayout(false);
		}
	}
}
