/*
 * Fixed progress dialog with no close box; pr is public so that the code showing the dialog can
 * advance the bar itself.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Mantra.Forms
{
	/// <summary>
	/// Progress window shown while the Send SMS window queues its messages.
	/// </summary>
	public class frmStatus : Form
	{
		private IContainer components;

		private Label label1;

		public ProgressBar pr;

		public frmStatus()
		{
			this.InitializeComponent();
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
			this.label1 = new Label();
			this.pr = new ProgressBar();
			base.SuspendLayout();
			this.label1.AutoSize = true;
			this.label1.Location = new Point(12, 12);
			this.label1.Name = "label1";
			this.label1.Text = "Queuing messages, please wait...";
			this.pr.Location = new Point(12, 36);
			this.pr.Name = "pr";
			this.pr.Size = new Size(336, 23);
			this.pr.TabIndex = 0;
			base.AutoScaleDimensions = new SizeF(7f, 13f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.ClientSize = new Size(360, 72);
			base.ControlBox = false;
			base.Controls.Add(this.pr);
			base.Controls.Add(this.label1);
			base.Font = new Font("Verdana", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			base.FormBorderStyle = FormBorderStyle.FixedDialog;
			base.Name = "frmStatus";
			base.ShowInTaskbar = false;
			base.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "Sending";
			base.ResumeLayout(false);
			base.PerformLayout();
		}
	}
}
