/*
 * Tests the send window frmSendSMS, together with the user dialog opened from MAIN and the export
 * window. Each test gets a fresh database folder, fills the send window's boxes and presses Send
 * through its private handler. It then reads the queued rows back with DataOutbox or checks the
 * captions of the dialogs that stopped the send. Export tests seed a group, an outbox row and a
 * sent item, export them in one format and reopen the written files. The settings are static and
 * tests change them, so the constructor sets them all again for each test.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Mantra.DataClasses;
using Mantra.Forms;
using Xunit;
using static Mantra.Tests.Helpers;

namespace Mantra.Tests
{
    public class WindowTests : IDisposable
    {
        private readonly string folder = FreshDatabase();
        /// <summary>
        /// Field initializers run before the constructor body, so this window is built before the
        /// settings below are applied.
        /// </summary>
        private frmSendSMS send = new frmSendSMS();

        public WindowTests()
        {
            // These values pass the user, password and sender ID checks made on send. A test
            // clears one of them to see its dialog.
            Properties.Settings.Default.SMSUserName = "shop";
            Properties.Settings.Default.SMSPassword = "secret";
            Properties.Settings.Default.RemoveDuplicate = true;
            Properties.Settings.Default.UseSignature = false;
            Properties.Settings.Default.Signature = "";
            Properties.Settings.Default.SenderID = "SHOP";
        }

        public void Dispose()
        {
            send.Dispose();
        }

        private static Control Box(Form form, string name)
        {
            return (Control)Field(form, name);
        }

        private void Fill(string contacts, string groups, string message)
        {
            // Shows the window and overwrites all three boxes. Other controls keep whatever an
            // earlier step left, such as a checked signature box.
            send.Show();
            Box(send, "txtContacts").Text = contacts;
            Box(send, "txtGroups").Text = groups;
            Box(send, "txtMessage").Text = message;
        }

        [Fact]
        public void SendQueuesTypedNumbersAndGroupMembersWithTheSignature()
        {
            AddGroup(folder, "Friends", "971503333333", "971501111111");
            // The typed list mixes a Name(number) entry, a bare number and a space-prefixed
            // repeat. With RemoveDuplicate on, the typed repeat and the group's copy of
            // 971501111111 both collapse into one row.
            Fill("Ann(971501111111);971502222222; 971501111111", "Friends;", "Hello");
            ((CheckBox)Box(send, "chkSignature")).Checked = true;
            // The signature is appended as it is, so "Hello" plus " -Shop" gives "Hello -Shop".
            Box(send, "txtSignature").Text = " -Shop";

            Assert.Empty(Answering(() => Click(send, "btnSend_Click")));
            Assert.Equal(DialogResult.OK, send.DialogResult);
            DataTable outbox = DataOutbox.GetAll(0);
            Assert.Equal(new[] { "971501111111", "971502222222", "971503333333" }, Column(outbox, 1));
            Assert.All(Column(outbox, 2), m => Assert.Equal("Hello -Shop", m));
            // Column 6 holds 0 for an immediate send, and column 7 then holds a date in year 9999.
            Assert.All(Column(outbox, 6), s => Assert.Equal("0", s));
            Assert.Equal(9999, Convert.ToDateTime(outbox.Rows[0][7]).Year);
            Assert.False(MAIN.groupSend);
            // Sending with the signature box checked stores UseSignature in the settings.
            Assert.True(Properties.Settings.Default.UseSignature);
        }

        [Fact]
        public void SendQueuesScheduledRowsToTheMinuteAndKeepsDuplicatesWhenAsked()
        {
            Properties.Settings.Default.RemoveDuplicate = false;
            Fill("971501111111;971501111111", "", "Sale");
            ((CheckBox)Box(send, "chkScheduled")).Checked = true;
            ((DateTimePicker)Box(send, "dtDate")).Value = new DateTime(2026, 12, 20, 10, 15, 42);

            Answering(() => Click(send, "btnSend_Click"));
            DataTable outbox = DataOutbox.GetAll(0);
            // With RemoveDuplicate off, both copies of the number are queued.
            Assert.Equal(new[] { "971501111111", "971501111111" }, Column(outbox, 1));
            Assert.Equal(new[] { "1", "1" }, Column(outbox, 6));
            // Scheduled rows carry 1 in column 6 and the picked time cut to the minute: 10:15:42
            // is stored as 10:15:00.
            Assert.Equal(new DateTime(2026, 12, 20, 10, 15, 0), Convert.ToDateTime(outbox.Rows[0][7]));
        }

        [Fact]
        public void EachCheckStopsASendWithItsMessage()
        {
            Fill("971501111111", "", "");
            // Each step breaks one condition and expects exactly one dialog, whose caption names
            // the failed check: blank message, no numbers, blank sender ID, then missing password.
            Assert.Equal(new[] { "Blank Messages" }, Answering(() => Click(send, "btnSend_Click")));
            Fill("", "", "Hello");
            Assert.Equal(new[] { "No Numbers" }, Answering(() => Click(send, "btnSend_Click")));
            Fill("971501111111", "", "Hello");
            // A sender ID of only a space counts as blank.
            Box(send, "txtSenderID").Text = " ";
            Assert.Equal(new[] { "Sender ID" }, Answering(() => Click(send, "btnSend_Click")));
            Box(send, "txtSenderID").Text = "SHOP";
            Properties.Settings.Default.SMSPassword = "";
            Assert.Equal(new[] { "User" }, Answering(() => Click(send, "btnSend_Click")));
            Properties.Settings.Default.SMSPassword = "secret";
            // 150 letters plus the 12-character " -- The Shop" make 162. That is two over what is
            // available, so the label reads -2 and Send is refused.
            Box(send, "txtMessage").Text = new string('a', 150);
            ((CheckBox)Box(send, "chkSignature")).Checked = true;
            Box(send, "txtSignature").Text = " -- The Shop";
            Assert.Equal("-2 characters available.", Box(send, "lblChar").Text);
            Assert.Equal(new[] { "Message Length" }, Answering(() => Click(send, "btnSend_Click")));
            // A five-digit number and a bare name are both rejected, which leaves no numbers.
            Fill("12345;Ann", "", "Hello");
            Assert.Equal(new[] { "No Numbers" }, Answering(() => Click(send, "btnSend_Click")));
            Fill("", "Nobody", "Hello");
            // Answering No to the unknown-group dialog lets the send go on to the empty-number
            // check.
            Assert.Equal(new[] { "No Group", "No Numbers" }, Answering(() => Click(send, "btnSend_Click"),
                form => form.DialogResult = DialogResult.No));
            // None of the refused sends queued a row.
            Assert.Equal(0, DataOutbox.Count());
        }

        [Fact]
        public void TheUserTypedInSettingsUserLetsSendQueue()
        {
            Properties.Settings.Default.SMSUserName = "";
            Properties.Settings.Default.SMSPassword = "";
            Form opened = null;
            // With user name and password blank, the User dialog from MAIN's menu is filled in and
            // confirmed. It is disposed once closed, and its values land in the settings.
            using (MAIN main = new MAIN())
            {
                Assert.Equal(new[] { "User" }, Answering(() => Click(main, "mnuUser_Click"), form =>
                {
                    opened = form;
                    Box(form, "txtUserName").Text = "shop";
                    Box(form, "txtPassword").Text = "secret";
                    Click(form, "btnOK_Click");
                }));
                Assert.True(opened.IsDisposed);
            }
            Assert.Equal("shop", Properties.Settings.Default.SMSUserName);
            Assert.Equal("secret", Properties.Settings.Default.SMSPassword);
            Fill("971501111111", "", "Hello");
            // Once the settings hold a user again, the same send goes through with no dialog.
            Assert.Empty(Answering(() => Click(send, "btnSend_Click")));
            Assert.Equal(1, DataOutbox.Count());
        }

        [Fact]
        public void BrowseFormatAndPreviewFillTheWindow()
        {
            AddGroup(folder, "Friends", "971503333333");
            AddGroup(folder, "Staff");
            // tblSMSFormat pairs a word with a short form; the format button later replaces
            // "tomorrow" with "tmrw".
            Helpers.Sql(folder, "INSERT INTO tblSMSFormat(Text, SMSText) VALUES('tomorrow', 'tmrw')");
            Fill("971509999999", "", "See you tomorrow");

            // Item 1 is Staff, the group with no members. Confirming replaces the empty groups box
            // with "Staff;".
            Answering(() => Click(send, "btnBrowseGroups_Click"), form =>
            {
                ((CheckedListBox)Box(form, "lstGroups")).SetItemChecked(1, true);
                Click(form, "btnOK_Click");
            });
            Assert.Equal("Staff;", Box(send, "txtGroups").Text);

            Answering(() => Click(send, "btnBrowseContacts_Click"), form =>
            {
                // Entries show display name and mobile; only Friends' member exists as a contact.
                Assert.Equal(new[] { "Member 971503333333(971503333333)" }, ((ListBox)Box(form, "lstAll")).Items.Cast<string>());
                ((ListBox)Box(form, "lstAll")).SelectedIndex = 0;
                Click(form, "btnAdd_Click");
                Click(form, "btnOK_Click");
            });
            // The typed number with no contact is kept as NO NAME(number), ahead of the added
            // contact.
            Assert.Equal("NO NAME(971509999999);Member 971503333333(971503333333);", Box(send, "txtContacts").Text);

            Click(send, "btnFormat_Click");
            Assert.Equal("See you tmrw", Box(send, "txtMessage").Text);

            string[][] preview = null;
            Answering(() => Click(send, "btnPreview_Click"), form =>
            {
                preview = ((ListView)Box(form, "lv")).Items.Cast<ListViewItem>()
                    .Select(i => new[] { i.Text, i.SubItems[1].Text }).ToArray();
                form.Close();
            });
            // Preview lists one row per recipient with the formatted text. Staff adds none because
            // it has no members.
            Assert.Equal(new[] { new[] { "971509999999", "See you tmrw" }, new[] { "971503333333", "See you tmrw" } }, preview);
        }

        [Fact]
        public void SecondConstructorPrefillsContactsGroupsOrText()
        {
            // Mode 1 takes SendTo items and writes Name(Number) with a semicolon. Mode 2 writes
            // each group name followed by a semicolon. Mode 3 puts the text in the message box.
            send = new frmSendSMS(new ArrayList { new Classes.SendTo { Name = "Ann", Number = "971501111111" } }, 1);
            send.Show();
            Assert.Equal("Ann(971501111111);", Box(send, "txtContacts").Text);
            send.Dispose();
            send = new frmSendSMS(new ArrayList { "Friends", "Staff" }, 2);
            send.Show();
            Assert.Equal("Friends;Staff;", Box(send, "txtGroups").Text);
            send.Dispose();
            send = new frmSendSMS(new ArrayList { "Hi all" }, 3);
            send.Show();
            Assert.Equal("Hi all", Box(send, "txtMessage").Text);
            // The sender ID box is filled from the SenderID setting.
            Assert.Equal("SHOP", Box(send, "txtSenderID").Text);
        }

        private string[] Export(string option)
        {
            DataGroups.Add("Friends");
            // The outbox row has no schedule time while the sent item carries one, so both cases
            // of that column can be checked after export.
            DataOutbox.Add(DataTests.NewOutbox("971501111111", "Hello"));
            DataSentItems.Add(DataTests.NewOutbox("971502222222", "Later", new DateTime(2026, 12, 20, 9, 0, 0)));
            using (frmExportItems export = new frmExportItems())
            {
                foreach (string box in new[] { "chkContacts", "chkGroups", "chkInbox", "chkOutbox", "chkSentItems", "chkTemplates" })
                    ((CheckBox)Box(export, box)).Checked = true;
                ((RadioButton)Box(export, option)).Checked = true;
                ((FolderBrowserDialog)Field(export, "fbd")).SelectedPath = folder;
                // Presetting the browser's SelectedPath makes accepting the folder dialog export
                // into the test folder. A second dialog captioned Export follows.
                Assert.Equal(new[] { "Browse For Folder", "Export" }, Answering(() => Click(export, "btnExport_Click")));
            }
            // Returns the written file names, sorted, without the database itself.
            return Directory.GetFiles(folder).Select(Path.GetFileName).Where(f => f != "Mantra.db").OrderBy(f => f).ToArray();
        }

        [Fact]
        public void ExportWritesCsvFiles()
        {
            Assert.Equal(new[] { "Contacts.csv", "Groups.csv", "Inbox.csv", "Outbox.csv", "Sent_Items.csv", "Templates.csv" }, Export("optTextCSV"));
            DataTable outbox = Mantra.ExportClasses.TextFiles.GetData(Path.Combine(folder, "Outbox.csv"), ",");
            // Row 0 read back is the header line, so the ScheduleDate name sits in column 7. The
            // unscheduled row leaves that cell empty.
            Assert.Equal("ScheduleDate", outbox.Rows[0][7]);
            Assert.Equal("", outbox.Rows[1][7]);
            DataTable sent = Mantra.ExportClasses.TextFiles.GetData(Path.Combine(folder, "Sent_Items.csv"), ",");
            // The sent item's schedule time survives the round trip through CSV.
            Assert.Equal(new DateTime(2026, 12, 20, 9, 0, 0), Convert.ToDateTime(sent.Rows[1][7]));
        }

        [Fact]
        public void ExportWritesOneXmlFile()
        {
            Assert.Equal(new[] { "Data.xml" }, Export("optXML"));
            DataSet data = new DataSet();
            data.ReadXml(Path.Combine(folder, "Data.xml"));
            Assert.Equal("Friends", data.Tables["Groups"].Rows[0]["Group_Name"]);
            // The XML holds one table per item type, and the outbox table read back has no
            // ScheduleDate column.
            Assert.False(data.Tables["Outbox"].Columns.Contains("ScheduleDate"));
        }

        [Fact]
        public void ExportWritesXlsFiles()
        {
            Assert.Equal(new[] { "Contacts.xls", "Groups.xls", "Inbox.xls", "Outbox.xls", "Sent_Items.xls", "Templates.xls" }, Export("optExcel"));
            Mantra.ExportClasses.ExcelFiles groups = new Mantra.ExportClasses.ExcelFiles { FileName = Path.Combine(folder, "Groups.xls"), SheetName = "Sheet1" };
            // In the sheet read back, the group name sits in the third row, second column.
            Assert.Equal("Friends", groups.LoadData().Rows[2][1]);
        }
    }
}
