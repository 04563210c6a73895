/*
 * Dialog that lists the group names in a checked list and, when OK is pressed, returns the ticked
 * ones in al.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Mantra.DataClasses;

namespace Mantra.Forms
{
	/// <summary>
	/// Lists the groups; on OK, al holds the names of the ticked ones.
	/// </summary>
	public class frmAllGroups : Form
	{
		/// <summary>
		/// Starts empty and is replaced only on OK, so after Cancel it still holds whatever it held
		/// before.
		/// </summary>
		public ArrayList al = new ArrayList();

		private IContainer components;

		private CheckedListBox lstGroups;

		private Button btnOK;

		private Button btnCancel;

		public frmAllGroups()
		{
			this.InitializeComponent();
		}

		private void frmAllGroups_Load(object sender, EventArgs e)
		{
			try
			{
				// Shows column 1 of each row returned by DataGroups.GetAll(0); any failure is
				// reported in a message box and leaves the list partly filled or empty.
				foreach (DataRow dataRow in DataGroups.GetAll(0).Rows)
				{
					this.lstGroups.Items.Add(Convert.ToString(dataRow[1]));
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			this.al = new ArrayList(this.lstGroups.CheckedItems);
			// Setting DialogResult on a modal form closes it, and the value becomes what
			// ShowDialog returns.
			base.DialogResult = DialogResult.OK;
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
			this.lstGroups = new CheckedListBox();
			this.btnOK = new Button();
			this.btnCancel = new Button();
			base.SuspendLayout();
			this.lstGroups.CheckOnClick = true;
			this.lstGroups.Location = new Point(8, 8);
			this.lstGroups.Name = "lstGroups";
			this.lstGroups.Size = new Size(264, 196);
			this.lstGroups.TabIndex = 0;
			this.btnOK.Location = new Point(116, 212);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new Size(75, 23);
			this.btnOK.TabIndex = 1;
			this.btnOK.Text = "OK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += this.btnOK_Click;
			this.btnCancel.Location = new Point(197, 212);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new Size(75, 23);
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += this.btnCancel_Click;
			base.AutoScaleDimensions = new SizeF(7f, 13f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.ClientSize = new Size(280, 242);
			base.Controls.Add(this.btnCancel);
			base.Controls.Add(this.btnOK);
			base.Controls.Add(this.lstGroups);
			base.Font = new Font("Verdana", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			base.FormBorderStyle = FormBorderStyle.FixedSingle;
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = "frmAllGroups";
			base.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Groups";
			base.Load += this.frmAllGroups_Load;
			base.ResumeLayout(false);
		}
	}
}
