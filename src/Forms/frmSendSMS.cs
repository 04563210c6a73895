/*
 * Collects recipients, message text, an optional signature, a sender ID and an optional schedule
 * time, then writes one queued Outbox row per mobile number. The constructor's value and list
 * decide what Load prefills: contacts, group names or the message. Send runs a fixed chain:
 * btnSend_Click validates the fields, copies them into Settings and calls CreateNumbers, which
 * fills alMessages from both text boxes, and then SendSMS turns each entry into a row. Preview
 * runs the same CreateNumbers step, and every text or checkbox change recomputes the 160-character
 * counter through CharsAvailable.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using Mantra.DataClasses;
using Mantra.Classes;
using System.Collections;
using System.Text.RegularExpressions;


namespace Mantra.Forms
{
    public partial class frmSendSMS : Form
    {
        /// <summary>
        /// al is reused for two jobs: it holds the constructor's prefill items until Load clears
        /// them, and later it holds the group dialog's result. alMessages holds the numbers built
        /// by CreateNumbers, which SendSMS and Preview then read.
        /// </summary>
        private ArrayList al, alMessages;
        /// <summary>
        /// Created on the first send and reused by any later send from this form.
        /// </summary>
        frmStatus fStatus = null;
        /// <summary>
        /// Load reads this value: 1 prefills contacts, 2 prefills groups, 3 prefills the message,
        /// and any other value, including the default 0, prefills nothing.
        /// </summary>
        int typeValue = 0;

        public frmSendSMS()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The list's elements must match value: SendTo items for 1, and items whose ToString gives
        /// a group name or the message text for 2 and 3. For 3 only the first element is used.
        /// </summary>
        public frmSendSMS(ArrayList a, int value)
        {
            InitializeComponent();
            typeValue = value;
            al = a;
        }

        /// <summary>
        /// Keeps the focus choice in frmSendSMS_Activated to the first activation only, so
        /// returning to the form later does not move the caret.
        /// </summary>
        bool isfirst = true;

        private void frmSendSMS_Load(object sender, EventArgs e)
        {
            try
            {
                txtSignature.Text = Properties.Settings.Default.Signature;
                chkSignature.Checked = Properties.Settings.Default.UseSignature;
                txtSignature.Enabled = chkSignature.Checked;
                txtSenderID.Text = Properties.Settings.Default.SenderID;

                if (typeValue == 1)
                {
                    // Each entry is written as Name(Number); for example X(9876543210);.
                    // btnBrowseContacts_Click and CreateNumbers later recover the numbers from
                    // this text by matching runs of digits.
                    foreach (SendTo s in al)
                        txtContacts.Text += s.Name + "(" + s.Number + ");";
                    txtContacts.SelectionStart = 0;
                    txtContacts.SelectionLength = 0;
                    // al refers to the caller's ArrayList, so clearing it here also empties the
                    // caller's list.
                    al.Clear();
                }
                else if (typeValue == 2)
                {
                    for (int i = 0; i < al.Count; i++)
                        txtGroups.Text += al[i].ToString() + ";";
                    al.Clear();
                }
                else if (typeValue == 3)
                {
                    // With an empty list this index throws, and the catch below shows the error in
                    // a message box.
                    txtMessage.Text = al[0].ToString();
                    al.Clear();
                }
                
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void frmSendSMS_Activated(object sender, EventArgs e)
        {
            if (isfirst)
            {
                // When recipients are already prefilled the caret goes to the message box;
                // otherwise it goes to the contacts box.
                if (typeValue == 1 || typeValue == 2)
                    txtMessage.Focus();
                else
                    txtContacts.Focus();
                isfirst = false;
            }
        }

        private void btnBrowseGroups_Click(object sender, EventArgs e)
        {
            
            frmAllGroups fGroups = new frmAllGroups();
            // al is cleared before the dialog opens, so after a cancel it stays empty. After OK it
            // is replaced by the dialog's list.
            if (al != null)
                al.Clear();
            if (fGroups.ShowDialog() == DialogResult.OK)
            {
                al = fGroups.al;
                txtGroups.Clear();
                // Writes the names as a;b;, the form that CreateNumbers splits on ',' or ';'.
                foreach(string s in al)
                    txtGroups.Text +=s+ ";";
                txtMessage.Focus();
            }
            fGroups.Dispose();
        }
        /// <summary>
        /// Writes one Outbox row per entry in alMessages, so CreateNumbers must have run first. The
        /// form is hidden while the status window shows progress. On failure the status window is
        /// hidden, this form shown again and the exception rethrown for the caller to handle.
        /// </summary>
        bool SendSMS()
        {
            bool val = false;
            Outbox o;

            try
            {
                if (fStatus == null)
                    fStatus = new frmStatus();
                fStatus.pr.Maximum = alMessages.Count;
                fStatus.pr.Value = 0;
                this.Hide();
                fStatus.Show();
                foreach (string s in alMessages)
                {
                    o = new Outbox();
                    o.To = s;
                    o.Language = "E";
                    if (chkSignature.Checked)
                        o.Message = txtMessage.Text.Trim() + txtSignature.Text;
                    else
                        o.Message = txtMessage.Text.Trim();
                    o.SenderID = txtSenderID.Text.Trim();
                    o.Type = 0;
                    o.CreatedDate = DateTime.Now;
                    o.StatusMessage = "In Queue";
                    o.Status = 0;

                    if (chkScheduled.Checked)
                    {
                        o.IsScheduled = 1;
                        DateTime d = dtDate.Value;
                        // Seconds are dropped, so a picker value of 14:35:42 is stored as
                        // 14:35:00.
                        o.ScheduledDate = new DateTime(d.Year, d.Month, d.Day, d.Hour, d.Minute, 0);
                    }
                    else
                    {
                        o.IsScheduled = 0;
                        o.ScheduledDate = new DateTime(9999, 12, 31);
                    }

                    DataOutbox.Add(o);

                    fStatus.pr.Value++;
                    // Lets the progress bar repaint between rows, because the loop runs on the UI
                    // thread.
                    Application.DoEvents();
                }
                fStatus.Hide();
                this.Show();
                val = true;
            }
            catch (Exception)
            {

                fStatus.Hide();
                this.Show();
                throw;
            }
            // Reached only on success, so the method either returns true or throws.
            return val;
        }
      
        private void btnBrowseContacts_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                ArrayList allContacts = new ArrayList();
                ArrayList contacts = new ArrayList();

                // Takes runs of 7 or more digits as numbers. CreateNumbers only keeps runs of 10
                // or more, so a 7 to 9 digit entry appears in the picker but is not sent.
                MatchCollection matches = Regex.Matches(txtContacts.Text, @"\d{7,}");

                string s;
                SendTo st;
                Contact c;

                foreach (Match m in matches)
                {
                    s = m.Value;
                    st = new SendTo();
                    c = DataContracts.Get(s,false);
                    // A contact whose Sno is 0 counts as not found, so its number is kept under
                    // the name NO NAME.
                    if (c.Sno != 0)
                    {
                        st.Sno = c.Sno;
                        st.Name = c.DisplayName;
                        st.Number = s;
                    }
                    else
                    {
                        st.Sno = 0;
                        st.Name = "NO NAME";
                        st.Number = s;
                    }
                    contacts.Add(st);
                }

                // Columns 0, 3 and 5 of each row are read as the contact's Sno, name and number.
                DataTable dt = DataContracts.GetAll(0);
                SendTo s1;
                foreach (DataRow dr in dt.Rows)
                {
                    s1 = new SendTo();
                    s1.Sno = Convert.ToInt32(dr[0]);
                    s1.Name = Convert.ToString(dr[3]);
                    s1.Number = Convert.ToString(dr[5]);

                    // Contains uses SendTo's Equals, so which contacts are left out of the
                    // available list depends on how SendTo defines equality.
                    if (!contacts.Contains(s1))
                        allContacts.Add(s1);
                }

                this.Cursor = Cursors.Default;
                frmGroupContracts fContracts = new frmGroupContracts(allContacts, contacts, "All Contacts");
                if (fContracts.ShowDialog() == DialogResult.OK)
                {

                    txtContacts.Clear();
                    foreach (SendTo ss in fContracts.al2)
                        txtContacts.Text += ss.Name + "(" + ss.Number + ");";
                    txtMessage.Focus();
                }
                fContracts.Dispose();
            }
            catch (Exception ex)
            {
                // The cursor is reset here as well, because an exception can be thrown before the
                // earlier reset runs.
                this.Cursor = Cursors.Default;
                MessageBox.Show(ex.Message);
            }
        }

        private void cmbType_SelectedIndexChanged(object sender, EventArgs e)
        {
            txtMessage.Focus();
        }

        private void chkSignature_CheckedChanged(object sender, EventArgs e)
        {
            if (chkSignature.Checked)
                txtSignature.Enabled = true;
            else
                txtSignature.Enabled = false;
            CharsAvailable();
            txtMessage.Focus();
        }
        
        private void CharsAvailable()
        {
            int charCount;
            if (chkSignature.Checked)
                charCount = txtSignature.TextLength;
            else
                charCount = 0;
            // Example: 150 message characters plus a checked 15-character signature gives 165. The
            // text turns red and the label reads -5 characters available.
            charCount += txtMessage.TextLength;
            if (charCount > 160)
                txtMessage.ForeColor = Color.Red;
            else
                txtMessage.ForeColor = Color.Black;
            lblChar.Text = (160 - charCount) + " characters available.";
        }

        private void btnFormat_Click(object sender, EventArgs e)
        {
            try
            {
               // The text is trimmed before FormatSMS.Format receives it. Afterwards the caret
               // moves to the end of the result.
               txtMessage.Text = FormatSMS.Format(txtMessage.Text.Trim());
               
                txtMessage.Focus();
                txtMessage.SelectionStart = txtMessage.TextLength;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void btnSend_Click(object sender, EventArgs e)
        {
            try
            {
                // Checks run in order: message, recipients, sender ID, then the stored
                // credentials, and the first failure stops the send.
                if (txtMessage.Text.Trim() == "")
                {
                    MessageBox.Show("Blank message cannot send. Please type the message.", "Blank Messages");
                    txtMessage.Focus();
                    return;
                }

                if (txtContacts.Text.Trim() == "" && txtGroups.Text.Trim() == "")
                {
                    MessageBox.Show("No Contacts/Group to send message. Please either choose the Contacts/Groups or type the mobile numbers.", "No Numbers");
                    txtContacts.Focus();
                    return;
                }

                if (txtSenderID.Text.Trim() == "")
                {
                    MessageBox.Show("Please type your allowed sender ID.", "Sender ID");
                    txtSenderID.Focus();
                    return;
                }

                if (Properties.Settings.Default.SMSUserName.Trim() == ""
                    || Properties.Settings.Default.SMSPassword.Trim() == "")
                {
                    MessageBox.Show("User Name Or Passwords are blank. Please type your user credentials in Settings->User", "User");
                    return;
                }

                int count;
                // The length is counted before trimming, while SendSMS sends the trimmed message,
                // so the counted length can exceed the length actually sent.
                if (chkSignature.Checked)
                    count = txtMessage.TextLength + txtSignature.TextLength;
                else
                    count = txtMessage.TextLength;
                if (count > 160)
                {
                    MessageBox.Show("Message cannot be more then 160 characters.", "Message Length");
                    return;
                }

                // These values are copied into Settings before any number check, so they are kept
                // even when the send stops for lack of numbers.
                Properties.Settings.Default.UseSignature = chkSignature.Checked;
                Properties.Settings.Default.Signature = txtSignature.Text;
                Properties.Settings.Default.SenderID = txtSenderID.Text;
                CreateNumbers();

                if (alMessages.Count == 0)
                {
                    MessageBox.Show("There is no valid Mobile numbers to send.", "No Numbers");
                    return;
                }
                
                if (alMessages.Count > 500)
                    MAIN.groupSend = true;
                else
                    MAIN.groupSend = false;

                // The return value is not read. If SendSMS throws, the catch below shows the error
                // and DialogResult stays unset, so the form remains open.
                SendSMS();
                this.DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void CreateNumbers()
        {
            // Reused across calls, so a Preview followed by a Send rebuilds the list rather than
            // adding to it.
            if (alMessages == null)
                alMessages = new ArrayList();
            else
                alMessages.Clear();

            // Only runs of 10 or more digits count as numbers, so the text X(9876543210); yields
            // 9876543210.
            MatchCollection matches = Regex.Matches(txtContacts.Text, @"\d{10,}");

            foreach (Match m in matches)
            {
                // With RemoveDuplicate set, strings are compared by value, so the same number from
                // both the contacts box and a group is added once.
                if (Properties.Settings.Default.RemoveDuplicate)
                {
                    if (!alMessages.Contains(m.Value))
                        alMessages.Add(m.Value);
                }
                else
                    alMessages.Add(m.Value);
                Application.DoEvents();
            }

            string groups = txtGroups.Text.Trim();

            // Names are split but not trimmed, so the text a; b looks up " b", with its leading
            // space.
            string[] values = groups.Split(new char[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries);
            int groupID;
            DataTable dt;
            foreach (string s in values)
            {
                groupID = DataGroups.GetCode(s);
                if (groupID == 0)
                {
                    // Answering No stops processing the remaining groups but keeps the numbers
                    // already collected. Answering Yes still looks up contacts for group ID 0.
                    if (MessageBox.Show("Group name [" + s + "] does not exist. Do you want to continue?", "No Group", MessageBoxButtons.YesNo)
                        == DialogResult.No)
                        break;
                }
                // Column 3 of each row is taken as the number, without the digit-pattern check
                // that typed numbers go through.
                dt = GroupContacts.GetContracts(groupID);
                foreach (DataRow dr in dt.Rows)
                {
                    if (Properties.Settings.Default.RemoveDuplicate)
                    {
                        if (!alMessages.Contains(Convert.ToString(dr[3])))
                            alMessages.Add(Convert.ToString(dr[3]));
                    }
                    else
                        alMessages.Add(Convert.ToString(dr[3]));
                }
            }
        }

        /// <summary>
        /// Stores the signature and sender ID just as Send does, so edits survive a cancel.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            Properties.Settings.Default.UseSignature = chkSignature.Checked;
            Properties.Settings.Default.Signature = txtSignature.Text;
            Properties.Settings.Default.SenderID = txtSenderID.Text;
            this.DialogResult = DialogResult.Cancel;
        }

        private void txtSignature_TextChanged(object sender, EventArgs e)
        {
            CharsAvailable();
        }

        private void chkScheduled_CheckedChanged(object sender, EventArgs e)
        {
            if (chkScheduled.Checked)
                dtDate.Enabled = true;
            else
                dtDate.Enabled = false;
        }

        private void btnPreview_Click(object sender, EventArgs e)
        {
            try
            {
                if (txtMessage.Text.Trim() == "")
                {
                    MessageBox.Show("Blank message cannot send. Please type the message.", "Blank Messages");
                    txtMessage.Focus();
                    return;
                }

                if (txtContacts.Text.Trim() == "" && txtGroups.Text.Trim() == "")
                {
                    MessageBox.Show("No Contacts/Group to send message. Please either choose the Contacts/Groups or type the mobile numbers.", "No Numbers");
                    txtContacts.Focus();
                    return;
                }

                if (txtSenderID.Text.Trim() == "")
                {
                    MessageBox.Show("Please type your allowed sender ID.", "Sender ID");
                    txtSenderID.Focus();
                    return;
                }

                if (Properties.Settings.Default.SMSUserName.Trim() == ""
                    || Properties.Settings.Default.SMSPassword.Trim() == "")
                {
                    MessageBox.Show("User Name Or Passwords are blank. Please type your user credentials in Settings->User", "User");
                    return;
                }

                // Preview runs the same checks as Send except the 160-character limit. It also
                // opens the preview even when CreateNumbers finds no numbers.
                CreateNumbers();

                string message;
                // The message here is not trimmed, unlike in SendSMS.
                if (chkSignature.Checked)
                    message = txtMessage.Text + txtSignature.Text;
                else
                    message = txtMessage.Text;

                frmPreviewExcel2 f = new frmPreviewExcel2(alMessages, message);
                f.ShowDialog();
                f.Dispose();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void txtMessage_TextChanged_1(object sender, EventArgs e)
        {
            CharsAvailable();

        }
    }
}
