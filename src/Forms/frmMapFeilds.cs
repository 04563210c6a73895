/*
 * Dialog that asks which of five contact fields a column fills and returns the choice in Option.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Mantra.Forms
{
	/// <summary>
	/// Asks which contact field a column fills; on OK, Option is "label,key", the key being the
	/// field's column in Contact's order (1 Title to 5 Mobile No).
	/// </summary>
	public class frmMapFeilds : Form
	{
		public string Option;

		private IContainer components;

		private ListBox lstFields;

		private Button btnOK;

		private Button btnCancel;

		public frmMapFeilds()
		{
			this.InitializeComponent();
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			// With nothing selected, the message is shown and the dialog stays open; a
			// double-click on the list runs this same handler.
			if (this.lstFields.SelectedIndex < 0)
			{
				MessageBox.Show("Please choose a field.", "Map Feilds");
				return;
			}
			// The 1-based key follows the list order: picking Mobile No at index 4 gives Mobile
			// No,5.
			this.Option = this.lstFields.SelectedItem + "," + (this.lstFields.SelectedIndex + 1);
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
			this.lstFields = new ListBox();
			this.btnOK = new Button();
			this.btnCancel = new Button();
			base.SuspendLayout();
			this.lstFields.Items.AddRange(new object[] { "Title", "Name", "Display Name", "Description", "Mobile No" });
			this.lstFields.Location = new Point(8, 8);
			this.lstFields.Name = "lstFields";
			this.lstFields.Size = new Size(184, 82);
			this.lstFields.TabIndex = 0;
			this.lstFields.DoubleClick += this.btnOK_Click;
			this.btnOK.Location = new Point(36, 98);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new Size(75, 23);
			this.btnOK.TabIndex = 1;
			this.btnOK.Text = "OK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += this.btnOK_Click;
			this.btnCancel.Location = new Point(117, 98);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new Size(75, 23);
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += this.btnCancel_Click;
			base.AutoScaleDimensions = new SizeF(7f, 13f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.ClientSize = new Size(200, 128);
			base.Controls.Add(this.btnCancel);
			base.Controls.Add(this.btnOK);
			base.Controls.Add(this.lstFields);
			base.Font = new Font("Verdana", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			base.FormBorderStyle = FormBorderStyle.FixedSingle;
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = "frmMapFeilds";
			base.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Map Field";
			base.ResumeLayout(false);
		}
	}
}
