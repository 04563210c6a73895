/*
 * Dialog for splitting SendTo entries between two list boxes, each box matching one ArrayList
 * position for position. The buttons move the selected entries between the ArrayLists, and
 * FillLists then redraws both boxes, which keeps intact the positional match that Move depends on.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Mantra.Classes;

namespace Mantra.Forms
{
	/// <summary>
	/// Moves SendTo entries between the contacts not chosen (left) and the chosen ones (right);
	/// on OK, al2 holds the chosen.
	/// </summary>
	public class frmGroupContracts : Form
	{
		private ArrayList al1;

		public ArrayList al2;

		private IContainer components;

		private ListBox lstAll;

		private ListBox lstChosen;

		private Button btnAdd;

		private Button btnRemove;

		private Button btnOK;

		private Button btnCancel;

		public frmGroupContracts(ArrayList all, ArrayList chosen, string title)
		{
			this.InitializeComponent();
			// Both fields hold the caller's own ArrayList objects, not copies, so moves change the
			// caller's lists at once and remain even if the dialog is cancelled.
			this.al1 = all;
			this.al2 = chosen;
			this.Text = title;
			this.FillLists();
		}

		private void FillLists()
		{
			this.lstAll.Items.Clear();
			foreach (SendTo sendTo in this.al1)
			{
				this.lstAll.Items.Add(sendTo.Name + "(" + sendTo.Number + ")");
			}
			this.lstChosen.Items.Clear();
			foreach (SendTo sendTo in this.al2)
			{
				this.lstChosen.Items.Add(sendTo.Name + "(" + sendTo.Number + ")");
			}
		}

		private static void Move(ListBox list, ArrayList from, ArrayList to)
		{
			// Walks the selection from last to first so that each RemoveAt leaves the earlier
			// indices valid; with rows 1 and 3 selected, row 3 is moved first. Moved entries
			// therefore land at the end of the target list in reverse order.
			for (int i = list.SelectedIndices.Count - 1; i >= 0; i--)
			{
				int index = list.SelectedIndices[i];
				to.Add(from[index]);
				from.RemoveAt(index);
			}
		}

		private void btnAdd_Click(object sender, EventArgs e)
		{
			Move(this.lstAll, this.al1, this.al2);
			this.FillLists();
		}

		private void btnRemove_Click(object sender, EventArgs e)
		{
			Move(this.lstChosen, this.al2, this.al1);
			this.FillLists();
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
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
			this.lstAll = new ListBox();
			this.lstChosen = new ListBox();
			this.btnAdd = new Button();
			this.btnRemove = new Button();
			this.btnOK = new Button();
			this.btnCancel = new Button();
			base.SuspendLayout();
			this.lstAll.Location = new Point(8, 8);
			this.lstAll.Name = "lstAll";
			this.lstAll.SelectionMode = SelectionMode.MultiExtended;
			this.lstAll.Size = new Size(220, 238);
			this.lstAll.TabIndex = 0;
			this.lstChosen.Location = new Point(282, 8);
			this.lstChosen.Name = "lstChosen";
			this.lstChosen.SelectionMode = SelectionMode.MultiExtended;
			this.lstChosen.Size = new Size(220, 238);
			this.lstChosen.TabIndex = 3;
			this.btnAdd.Location = new Point(236, 90);
			this.btnAdd.Name = "btnAdd";
			this.btnAdd.Size = new Size(38, 23);
			this.btnAdd.TabIndex = 1;
			this.btnAdd.Text = ">";
			this.btnAdd.UseVisualStyleBackColor = true;
			this.btnAdd.Click += this.btnAdd_Click;
			this.btnRemove.Location = new Point(236, 122);
			this.btnRemove.Name = "btnRemove";
			this.btnRemove.Size = new Size(38, 23);
			this.btnRemove.TabIndex = 2;
			this.btnRemove.Text = "<";
			this.btnRemove.UseVisualStyleBackColor = true;
			this.btnRemove.Click += this.btnRemove_Click;
			this.btnOK.Location = new Point(346, 254);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new Size(75, 23);
			this.btnOK.TabIndex = 4;
			this.btnOK.Text = "OK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += this.btnOK_Click;
			this.btnCancel.Location = new Point(427, 254);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new Size(75, 23);
			this.btnCancel.TabIndex = 5;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += this.btnCancel_Click;
			base.AutoScaleDimensions = new SizeF(7f, 13f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.ClientSize = new Size(510, 284);
			base.Controls.Add(this.btnCancel);
			base.Controls.Add(this.btnOK);
			base.Controls.Add(this.btnRemove);
			base.Controls.Add(this.btnAdd);
			base.Controls.Add(this.lstChosen);
			base.Controls.Add(this.lstAll);
			base.Font = new Font("Verdana", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			base.FormBorderStyle = FormBorderStyle.FixedSingle;
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = "frmGroupContracts";
			base.StartPosition = FormStartPosition.CenterParent;
			base.ResumeLayout(false);
		}
	}
}
