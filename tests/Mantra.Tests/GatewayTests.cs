/*
 * Drives the app's sending paths end to end against an SmsGateway that the constructor starts and
 * Dispose stops. The gateway is given credentials, a count of 1000, a file of received messages
 * and a log file. The constructor also sets the app's connection, credential and sender settings
 * in Properties.Settings.Default. Each test works through MAIN, the send form or Server, then
 * checks the gateway log, the outbox, sent items and balance replies. The asserts show the balance
 * starting at 1000 and dropping by one per number sent: 998 after two sends, 498 after 502.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Gateway;
using Mantra.DataClasses;
using Mantra.Forms;
using Xunit;
using static Mantra.Tests.Helpers;

namespace Mantra.Tests
{
    public class GatewayTests : IDisposable
    {
        private readonly string folder = FreshDatabase();
        private readonly SmsGateway gateway;

        public GatewayTests()
        {
            // Tab-separated received messages with serial, number, text and time, read back by
            // ReceivedMessages.
            File.WriteAllLines(Path.Combine(folder, "received.txt"), new[] { "1\t971501111111\tHi\t01-12-2026 10:00", "2\t971502222222\tStop\t02-12-2026 11:00" });
            gateway = new SmsGateway("shop", "secret", 1000, Path.Combine(folder, "received.txt"), Path.Combine(folder, "gateway.log"));
            gateway.Start();
            // These settings are process-wide, so the constructor sets all of them again for every
            // test.
            Properties.Settings.Default.ConnectionType = 2;
            Properties.Settings.Default.ProxyAddress = "localhost";
            Properties.Settings.Default.ProxyPort = 8080;
            Properties.Settings.Default.SMSUserName = "shop";
            Properties.Settings.Default.SMSPassword = "secret";
            Properties.Settings.Default.RemoveDuplicate = true;
            Properties.Settings.Default.UseSignature = false;
            Properties.Settings.Default.SenderID = "SHOP";
        }

        public void Dispose()
        {
            gateway.Stop();
        }

        /// <summary>
        /// Drops each log line's first tab field and joins the rest with '|', so lines compare as
        /// number|sender|text.
        /// </summary>
        private string[] Log()
        {
            return File.ReadAllLines(Path.Combine(folder, "gateway.log")).Select(l => string.Join("|", l.Split('\t').Skip(1))).ToArray();
        }

        [Fact]
        public void MessagesQueuedInTheSendWindowAreSentOneByOne()
        {
            Form opened = null;
            using (MAIN main = new MAIN())
            {
                // The callback fills the opened form's contacts, split by ';', and its message
                // through private fields, then clicks Send; afterwards the form is disposed.
                Answering(() => Click(main, "mnuSendSMS_Click"), form =>
                {
                    opened = form;
                    ((Control)Field(form, "txtContacts")).Text = "971501111111;971502222222";
                    ((Control)Field(form, "txtMessage")).Text = "Hello & welcome";
                    Click(form, "btnSend_Click");
                });
                Assert.True(opened.IsDisposed);
            }
            // Each number goes to the gateway in its own call with the '&' unchanged. The outbox
            // ends empty, and sent items list newest first with "Sent to 1 numbers" each.
            Assert.Equal(new[] { "971501111111|SHOP|Hello & welcome", "971502222222|SHOP|Hello & welcome" }, Log());
            Assert.Equal(0, DataOutbox.Count());
            DataTable sent = DataSentItems.GetAll(0);
            Assert.Equal(new[] { "971502222222", "971501111111" }, Column(sent, 1));
            Assert.Equal(new[] { "Sent to 1 numbers", "Sent to 1 numbers" }, Column(sent, 9));
            Assert.Equal("Balance: 998", Server.CheckBalance());
        }

        [Fact]
        public void AScheduledMessageGoesToTheScheduleCall()
        {
            DataOutbox.Add(DataTests.NewOutbox("971501111111", "Reminder", new DateTime(2026, 12, 20, 10, 15, 0)));
            // With groupSend off the scheduled row goes to the gateway's schedule call, which logs
            // the time after the text; the sent item's status records the same time.
            MAIN.groupSend = false;
            MAIN.SendOutbox();
            Assert.Equal(new[] { "971501111111|SHOP|Reminder scheduled 20-12-2026 10:15" }, Log());
            Assert.Equal("Scheduled for 1 numbers scheduled 20-12-2026 10:15", Convert.ToString(DataSentItems.GetAll(0).Rows[0][9]));
        }

        [Fact]
        public void MoreThan500NumbersGoInBatchesOf100()
        {
            DateTime schedule = new DateTime(2026, 12, 24, 8, 0, 0);
            for (int i = 0; i < 501; i++)
                DataOutbox.Add(DataTests.NewOutbox((971500000000L + i).ToString(), "Offer"));
            DataOutbox.Add(DataTests.NewOutbox("971509999999", "Xmas", schedule));
            // With groupSend on, all 501 "Offer" numbers are logged in order, followed last by the
            // scheduled number.
            MAIN.groupSend = true;
            MAIN.SendOutbox();

            string[] log = Log();
            Assert.Equal(502, log.Length);
            Assert.Equal("971500000500|SHOP|Offer", log[500]);
            Assert.Equal("971509999999|SHOP|Xmas scheduled 24-12-2026 08:00", log[501]);
            Assert.Equal(0, DataOutbox.Count());
            Assert.Equal(502, DataSentItems.Count());
            Assert.Equal("Balance: 498", Server.CheckBalance());
        }

        [Fact]
        public void AccountCallsAnswerAndAWrongPasswordIsRefused()
        {
            // Server's account calls take the profile and password from these static fields of
            // MAIN.
            MAIN.profileID = "shop";
            MAIN.password = "secret";
            Server.SendSMSOne("971501111111", "Hi", "SHOP", new DateTime(9999, 12, 31));
            string today = DateTime.Now.ToString("dd-MM-yyyy");
            // Today's report ends with the message just sent, while a range with no sends returns
            // an empty string.
            Assert.EndsWith("\t971501111111\tSHOP\tHi" + Environment.NewLine, Server.SentReport(today, today));
            Assert.Equal("", Server.SentReport("01-01-2020", "02-01-2020"));
            // Asking with "1" returns text that starts at the message with serial 2.
            Assert.StartsWith("2\t971502222222\tStop", Server.ReceivedMessages("1"));

            // A wrong old password is refused. After the change, calls with the old MAIN.password
            // fail until it is updated, and the balance then shows the one message sent earlier.
            Assert.Equal("Error: invalid user name or password", Server.ChangePassword("secret", "wrong", "new"));
            Assert.Equal("Password changed", Server.ChangePassword("secret", "secret", "new"));
            Assert.Equal("Error: invalid user name or password", Server.CheckBalance());
            MAIN.password = "new";
            Assert.Equal("Balance: 999", Server.CheckBalance());
        }
    }
}
