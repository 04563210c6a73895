/*
 * Dialog for the gateway user name and password kept in the application settings. Load copies the
 * saved values into the text boxes, and OK writes them back to Settings.Default. MAIN saves those
 * settings to disk when it closes and reads them again on each SendOutbox call.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Mantra.Forms
{
	/// <summary>
	/// Settings->User: the gateway user name and password; OK stores them in the settings.
	/// </summary>
	public class frmUser : Form
	{
		private IContainer components;

		private Label lblUserName;

		private TextBox txtUserName;

		private Label lblPassword;

		private TextBox txtPassword;

		private Button btnOK;

		private Button btnCancel;

		public frmUser()
		{
			this.InitializeComponent();
		}

		private void frmUser_Load(object sender, EventArgs e)
		{
			this.txtUserName.Text = Properties.Settings.Default.SMSUserName;
			this.txtPassword.Text = Properties.Settings.Default.SMSPassword;
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			// These changes are held only in memory until MAIN_FormClosed calls
			// Settings.Default.Save; Cancel leaves the settings unchanged.
			Properties.Settings.Default.SMSUserName = this.txtUserName.Text;
			Properties.Settings.Default.SMSPassword = this.txtPassword.Text;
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
			this.lblUserName = new Label();
			this.txtUserName = new TextBox();
			this.lblPassword = new Label();
			this.txtPassword = new TextBox();
			this.btnOK = new Button();
			this.btnCancel = new Button();
			base.SuspendLayout();
			this.lblUserName.AutoSize = true;
			this.lblUserName.Location = new Point(8, 11);
			this.lblUserName.Name = "lblUserName";
			this.lblUserName.Text = "User Name";
			this.txtUserName.Location = new Point(92, 8);
			this.txtUserName.Name = "txtUserName";
			this.txtUserName.Size = new Size(180, 21);
			this.txtUserName.TabIndex = 0;
			this.lblPassword.AutoSize = true;
			this.lblPassword.Location = new Point(8, 38);
			this.lblPassword.Name = "lblPassword";
			this.lblPassword.Text = "Password";
			this.txtPassword.Location = new Point(92, 35);
			this.txtPassword.Name = "txtPassword";
			this.txtPassword.PasswordChar = '*';
			this.txtPassword.Size = new Size(180, 21);
			this.txtPassword.TabIndex = 1;
			this.btnOK.Location = new Point(116, 64);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new Size(75, 23);
			this.btnOK.TabIndex = 2;
			this.btnOK.Text = "OK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += this.btnOK_Click;
			this.btnCancel.Location = new Point(197, 64);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new Size(75, 23);
			this.btnCancel.TabIndex = 3;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += this.btnCancel_Click;
			base.AutoScaleDimensions = new SizeF(7f, 13f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.ClientSize = new Size(280, 94);
			base.Controls.Add(this.btnCancel);
			base.Controls.Add(this.btnOK);
			base.Controls.Add(this.txtPassword);
			base.Controls.Add(this.lblPassword);
			base.Controls.Add(this.txtUserName);
			base.Controls.Add(this.lblUserName);
			base.Font = new Font("Verdana", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			base.FormBorderStyle = FormBorderStyle.FixedSingle;
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = "frmUser";
			base.StartPosition = FormStartPosition.CenterParent;
			this.Text = "User";
			base.Load += this.frmUser_Load;
			base.ResumeLayout(false);
			base.PerformLayout();
		}
	}
}
