/*
 * Read-only preview window that lists one row per number, each paired with the same message text.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Mantra.Forms
{
	/// <summary>
	/// Shows each number that a send would go to, with its message.
	/// </summary>
	public class frmPreviewExcel2 : Form
	{
		private IContainer components;

		private ListView lv;

		private Button btnClose;

		public frmPreviewExcel2(ArrayList numbers, string message)
		{
			this.InitializeComponent();
			// The foreach casts each element to string, so numbers must hold only strings; the
			// title count is numbers.Count, one message per entry.
			foreach (string number in numbers)
			{
				this.lv.Items.Add(new ListViewItem(new string[] { number, message }));
			}
			this.Text = "Preview (" + numbers.Count + " messages)";
		}

		private void btnClose_Click(object sender, EventArgs e)
		{
			base.Close();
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
			this.lv = new ListView();
			this.btnClose = new Button();
			base.SuspendLayout();
			this.lv.Columns.Add("Mobile No", 120);
			this.lv.Columns.Add("Message", 420);
			this.lv.FullRowSelect = true;
			this.lv.GridLines = true;
			this.lv.Location = new Point(8, 8);
			this.lv.Name = "lv";
			this.lv.Size = new Size(564, 260);
			this.lv.TabIndex = 0;
			this.lv.View = View.Details;
			this.btnClose.Location = new Point(497, 276);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new Size(75, 23);
			this.btnClose.TabIndex = 1;
			this.btnClose.Text = "Close";
			this.btnClose.UseVisualStyleBackColor = true;
			this.btnClose.Click += this.btnClose_Click;
			base.AutoScaleDimensions = new SizeF(7f, 13f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.ClientSize = new Size(580, 306);
			base.Controls.Add(this.btnClose);
			base.Controls.Add(this.lv);
			base.Font = new Font("Verdana", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			base.FormBorderStyle = FormBorderStyle.FixedSingle;
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = "frmPreviewExcel2";
			base.StartPosition = FormStartPosition.CenterParent;
			base.ResumeLayout(false);
		}
	}
}
