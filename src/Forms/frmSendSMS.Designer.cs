namespace Mantra.Forms
{
    partial class frmSendSMS
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSendSMS));
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.txtMessage = new System.Windows.Forms.TextBox();
            this.btnPreview = new System.Windows.Forms.Button();
            this.dtDate = new System.Windows.Forms.DateTimePicker();
            this.txtSenderID = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnSend = new System.Windows.Forms.Button();
            this.btnFormat = new System.Windows.Forms.Button();
            this.txtSignature = new System.Windows.Forms.TextBox();
            this.chkSignature = new System.Windows.Forms.CheckBox();
            this.lblChar = new System.Windows.Forms.Label();
            this.chkScheduled = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.txtGroups = new System.Windows.Forms.TextBox();
            this.txtContacts = new System.Windows.Forms.TextBox();
            this.btnBrowseContacts = new System.Windows.Forms.Button();
            this.btnBrowseGroups = new System.Windows.Forms.Button();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.txtMessage);
            this.groupBox2.Controls.Add(this.btnPreview);
            this.groupBox2.Controls.Add(this.dtDate);
            this.groupBox2.Controls.Add(this.txtSenderID);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.btnCancel);
            this.groupBox2.Controls.Add(this.btnSend);
            this.groupBox2.Controls.Add(this.btnFormat);
            this.groupBox2.Controls.Add(this.txtSignature);
            this.groupBox2.Controls.Add(this.chkSignature);
            this.groupBox2.Controls.Add(this.lblChar);
            this.groupBox2.Controls.Add(this.chkScheduled);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Location = new System.Drawing.Point(2, 111);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(471, 240);
            this.groupBox2.TabIndex = 4;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Configure Message";
            // 
            // txtMessage
            // 
            this.txtMessage.Location = new System.Drawing.Point(10, 82);
            this.txtMessage.MaxLength = 200;
            this.txtMessage.Multiline = true;
            this.txtMessage.Name = "txtMessage";
            this.txtMessage.Size = new System.Drawing.Size(448, 54);
            this.txtMessage.TabIndex = 30;
            this.txtMessage.TextChanged += new System.EventHandler(this.txtMessage_TextChanged_1);
            // 
            // btnPreview
            // 
            this.btnPreview.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnPreview.Image = global::Mantra.Properties.Resources._0030;
            this.btnPreview.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnPreview.Location = new System.Drawing.Point(10, 196);
            this.btnPreview.Name = "btnPreview";
            this.btnPreview.Size = new System.Drawing.Size(95, 37);
            this.btnPreview.TabIndex = 28;
            this.btnPreview.Text = "&Preview";
            this.btnPreview.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnPreview.UseVisualStyleBackColor = true;
            this.btnPreview.Click += new System.EventHandler(this.btnPreview_Click);
            // 
            // dtDate
            // 
            this.dtDate.CustomFormat = "dd/MM/yyyy hh:mm tt";
            this.dtDate.Enabled = false;
            this.dtDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtDate.Location = new System.Drawing.Point(298, 41);
            this.dtDate.Name = "dtDate";
            this.dtDate.Size = new System.Drawing.Size(160, 21);
            this.dtDate.TabIndex = 26;
            // 
            // txtSenderID
            // 
            this.txtSenderID.Location = new System.Drawing.Point(10, 43);
            this.txtSenderID.MaxLength = 11;
            this.txtSenderID.Name = "txtSenderID";
            this.txtSenderID.Size = new System.Drawing.Size(124, 21);
            this.txtSenderID.TabIndex = 23;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(7, 27);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(66, 13);
            this.label1.TabIndex = 24;
            this.label1.Text = "Sender ID";
            // 
            // btnCancel
            // 
            this.btnCancel.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCancel.Image = global::Mantra.Properties.Resources.bullet_square_red;
            this.btnCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnCancel.Location = new System.Drawing.Point(371, 198);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(87, 37);
            this.btnCancel.TabIndex = 13;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnSend
            // 
            this.btnSend.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSend.Image = global::Mantra.Properties.Resources.bullet_triangle_green;
            this.btnSend.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnSend.Location = new System.Drawing.Point(278, 198);
            this.btnSend.Name = "btnSend";
            this.btnSend.Size = new System.Drawing.Size(87, 37);
            this.btnSend.TabIndex = 12;
            this.btnSend.Text = "&Send";
            this.btnSend.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnSend.UseVisualStyleBackColor = true;
            this.btnSend.Click += new System.EventHandler(this.btnSend_Click);
            // 
            // btnFormat
            // 
            this.btnFormat.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnFormat.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnFormat.Image = global::Mantra.Properties.Resources.NOTEL;
            this.btnFormat.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnFormat.Location = new System.Drawing.Point(360, 165);
            this.btnFormat.Name = "btnFormat";
            this.btnFormat.Size = new System.Drawing.Size(98, 21);
            this.btnFormat.TabIndex = 5;
            this.btnFormat.Text = "&Format";
            this.btnFormat.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnFormat.UseVisualStyleBackColor = true;
            this.btnFormat.Click += new System.EventHandler(this.btnFormat_Click);
            // 
            // txtSignature
            // 
            this.txtSignature.Location = new System.Drawing.Point(7, 165);
            this.txtSignature.MaxLength = 500;
            this.txtSignature.Name = "txtSignature";
            this.txtSignature.Size = new System.Drawing.Size(346, 21);
            this.txtSignature.TabIndex = 4;
            this.txtSignature.TextChanged += new System.EventHandler(this.txtSignature_TextChanged);
            // 
            // chkSignature
            // 
            this.chkSignature.AutoSize = true;
            this.chkSignature.Location = new System.Drawing.Point(7, 142);
            this.chkSignature.Name = "chkSignature";
            this.chkSignature.Size = new System.Drawing.Size(129, 17);
            this.chkSignature.TabIndex = 3;
            this.chkSignature.Text = "Add this signature";
            this.chkSignature.UseVisualStyleBackColor = true;
            this.chkSignature.CheckedChanged += new System.EventHandler(this.chkSignature_CheckedChanged);
            // 
            // lblChar
            // 
            this.lblChar.AutoSize = true;
            this.lblChar.Location = new System.Drawing.Point(311, 144);
            this.lblChar.Name = "lblChar";
            this.lblChar.Size = new System.Drawing.Size(147, 13);
            this.lblChar.TabIndex = 3;
            this.lblChar.Text = "160 characters available";
            // 
            // chkScheduled
            // 
            this.chkScheduled.AutoSize = true;
            this.chkScheduled.Location = new System.Drawing.Point(298, 23);
            this.chkScheduled.Name = "chkScheduled";
            this.chkScheduled.Size = new System.Drawing.Size(85, 17);
            this.chkScheduled.TabIndex = 25;
            this.chkScheduled.Text = "Scheduled";
            this.chkScheduled.UseVisualStyleBackColor = true;
            this.chkScheduled.CheckedChanged += new System.EventHandler(this.chkScheduled_CheckedChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(7, 66);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(333, 13);
            this.label2.TabIndex = 27;
            this.label2.Text = "Message (do not copy and paste from other applications)";
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(61, 4);
            // 
            // txtGroups
            // 
            this.txtGroups.Location = new System.Drawing.Point(12, 84);
            this.txtGroups.Name = "txtGroups";
            this.txtGroups.Size = new System.Drawing.Size(349, 21);
            this.txtGroups.TabIndex = 1;
            // 
            // txtContacts
            // 
            this.txtContacts.Location = new System.Drawing.Point(12, 61);
            this.txtContacts.Name = "txtContacts";
            this.txtContacts.Size = new System.Drawing.Size(349, 21);
            this.txtContacts.TabIndex = 0;
            // 
            // btnBrowseContacts
            // 
            this.btnBrowseContacts.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnBrowseContacts.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnBrowseContacts.Image = global::Mantra.Properties.Resources.CONTACTL;
            this.btnBrowseContacts.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnBrowseContacts.Location = new System.Drawing.Point(365, 61);
            this.btnBrowseContacts.Name = "btnBrowseContacts";
            this.btnBrowseContacts.Size = new System.Drawing.Size(108, 21);
            this.btnBrowseContacts.TabIndex = 2;
            this.btnBrowseContacts.Text = "&Contacts";
            this.btnBrowseContacts.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnBrowseContacts.UseVisualStyleBackColor = true;
            this.btnBrowseContacts.Click += new System.EventHandler(this.btnBrowseContacts_Click);
            // 
            // btnBrowseGroups
            // 
            this.btnBrowseGroups.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnBrowseGroups.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnBrowseGroups.Image = global::Mantra.Properties.Resources.Employees;
            this.btnBrowseGroups.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnBrowseGroups.Location = new System.Drawing.Point(365, 84);
            this.btnBrowseGroups.Name = "btnBrowseGroups";
            this.btnBrowseGroups.Size = new System.Drawing.Size(108, 21);
            this.btnBrowseGroups.TabIndex = 3;
            this.btnBrowseGroups.Text = "&Groups";
            this.btnBrowseGroups.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnBrowseGroups.UseVisualStyleBackColor = true;
            this.btnBrowseGroups.Click += new System.EventHandler(this.btnBrowseGroups_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pictureBox1.Image = global::Mantra.Properties.Resources.mcom;
            this.pictureBox1.Location = new System.Drawing.Point(-11, -1);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(506, 56);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 12;
            this.pictureBox1.TabStop = false;
            // 
            // frmSendSMS
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(477, 354);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.btnBrowseContacts);
            this.Controls.Add(this.btnBrowseGroups);
            this.Controls.Add(this.txtGroups);
            this.Controls.Add(this.txtContacts);
            this.Controls.Add(this.groupBox2);
            this.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSendSMS";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Send SMS";
            this.Load += new System.EventHandler(this.frmSendSMS_Load);
            this.Activated += new System.EventHandler(this.frmSendSMS_Activated);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.TextBox txtGroups;
        private System.Windows.Forms.TextBox txtContacts;
        private System.Windows.Forms.Label lblChar;
        private System.Windows.Forms.Button btnBrowseGroups;
        private System.Windows.Forms.Button btnBrowseContacts;
        private System.Windows.Forms.TextBox txtSignature;
        private System.Windows.Forms.CheckBox chkSignature;
        private System.Windows.Forms.Button btnFormat;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.TextBox txtSenderID;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnSend;
        private System.Windows.Forms.CheckBox chkScheduled;
        private System.Windows.Forms.DateTimePicker dtDate;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btnPreview;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.TextBox txtMessage;
    }
}
