/*
 * Exercises the data-access classes against the folder from Helpers.FreshDatabase. xUnit builds a
 * new DataTests for each fact, so every test starts from its own folder. Each test adds rows to
 * one queue or lookup class, often with the shared NewOutbox builder, and reads them back through
 * the returned serial numbers. Result columns are picked by index with Column, so the asserts pin
 * down column positions, the order of GetAll and GetTopItem, and what lookups return for absent
 * names or numbers. Two closing tests cover number clean-up and batch serialization.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using Mantra.Classes;
using Mantra.DataClasses;
using Mantra.DataObjects;
using Mantra.ExportClasses;
using Xunit;
using static Mantra.Tests.Helpers;

namespace Mantra.Tests
{
    public class DataTests
    {
        /// <summary>
        /// Initialized per test. The counts asserted below, such as 2 after two adds, only hold if
        /// the tables start empty.
        /// </summary>
        private readonly string folder = Helpers.FreshDatabase();

        /// <summary>
        /// IsScheduled is 1 only when a schedule is passed; otherwise ScheduledDate falls back to a
        /// year-9999 value, which the outbox test reads back. The fixed creation time lets tests
        /// compare it exactly, and GatewayTests reuses this builder.
        /// </summary>
        internal static Outbox NewOutbox(string to, string message, DateTime? schedule = null)
        {
            Outbox o = new Outbox();
            o.To = to;
            o.Message = message;
            o.SenderID = "SHOP";
            o.Language = "E";
            o.IsScheduled = schedule.HasValue ? 1 : 0;
            o.ScheduledDate = schedule ?? new DateTime(9999, 12, 31);
            o.CreatedDate = new DateTime(2026, 12, 1, 9, 30, 0);
            o.StatusMessage = "In Queue";
            return o;
        }

        [Fact]
        public void StartCreatesEveryTableOfTheSchemaAndOpensTheSameFileAgain()
        {
            // Sorting the names ordinally makes the check independent of the order ReturnTables
            // returns them in.
            DataTable tables = AccessFiles.ReturnTables("Data Source=" + Path.Combine(folder, "Mantra.db"));
            Assert.Equal(new[] { "tblContacts", "tblGroupContacts", "tblGroups", "tblInbox", "tblOutbox", "tblSMSFormat", "tblScheduled", "tblSentItems", "tblTemplates" },
                Column(tables, tables.Columns["TABLE_NAME"].Ordinal).OrderBy(n => n, StringComparer.Ordinal).ToArray());
            // Closing, reopening the same folder with OpenDatabase and still counting the group
            // just added shows that opening reuses the existing file.
            DataGroups.Add("Friends");
            MAIN.objConn.Close();
            MAIN.OpenDatabase(folder);
            Assert.Equal(1, DataGroups.Count());
        }

        [Fact]
        public void OutboxQueuesUpdatesSearchesAndDeletes()
        {
            // Add returns the new row's serial number, which the later updates and top-item checks
            // use.
            int first = DataOutbox.Add(NewOutbox("971501111111", "Hello there"));
            int second = DataOutbox.Add(NewOutbox("971502222222", "Sale today", new DateTime(2026, 12, 20, 10, 15, 0)));
            Assert.Equal(2, DataOutbox.Count());

            // GetTopItem gives the first pending row, here the unscheduled one added first, with
            // its year-9999 schedule and exact creation time read back.
            Outbox top = DataOutbox.GetTopItem();
            Assert.Equal(first, top.Sno);
            Assert.Equal("971501111111", top.To);
            Assert.Equal("Hello there", top.Message);
            Assert.Equal(9999, top.ScheduledDate.Year);
            Assert.Equal(new DateTime(2026, 12, 1, 9, 30, 0), top.CreatedDate);

            // Marking a row with status 1 drops it from GetTopItem, so the scheduled row comes up
            // next with its schedule intact.
            Assert.True(DataOutbox.UpdateStatus(first, 1, "Sent"));
            top = DataOutbox.GetTopItem();
            Assert.Equal(second, top.Sno);
            Assert.Equal(1, top.IsScheduled);
            Assert.Equal(new DateTime(2026, 12, 20, 10, 15, 0), top.ScheduledDate);

            Assert.True(DataOutbox.UpdateStatus(second, 1, "Sent"));
            // With nothing pending, GetTopItem returns an Outbox whose Sno is 0 rather than null.
            Assert.Equal(0, DataOutbox.GetTopItem().Sno);
            // After UpdateMessage the row marked sent is the top item again, so the asserts show
            // the edit makes it pending once more.
            Assert.True(DataOutbox.UpdateMessage(first, "971503333333", "Edited"));
            Assert.Equal("Edited", DataOutbox.GetTopItem().Message);

            // GetCondition's second argument picks the field searched: 0 matches inside the number
            // (column 1), 1 inside the message (column 2). Matching 'sale' against 'Sale today'
            // shows the search ignores case.
            Assert.Equal(new[] { "971502222222" }, Column(DataOutbox.GetCondition("2222", 0), 1));
            Assert.Equal(new[] { "Sale today" }, Column(DataOutbox.GetCondition("sale", 1), 2));
            // GetAll(0) lists rows in insertion order with the status text in column 9; the edited
            // row is back at "In Queue".
            Assert.Equal(new[] { "In Queue", "Sent" }, Column(DataOutbox.GetAll(0), 9));

            // Delete returns false once the row is gone, so it reports whether a row was removed.
            Assert.True(DataOutbox.Delete(first));
            Assert.False(DataOutbox.Delete(first));
            Assert.True(DataOutbox.DeleteAll());
            Assert.Equal(0, DataOutbox.Count());
        }

        [Fact]
        public void GroupSendingBatchesPendingTextsAndScheduledGroups()
        {
            DateTime morning = new DateTime(2026, 12, 20, 9, 0, 0), evening = new DateTime(2026, 12, 20, 18, 0, 0);
            for (int i = 1; i <= 3; i++)
                DataOutbox.Add(NewOutbox("97150000000" + i, "Offer"));
            DataOutbox.Add(NewOutbox("971509999999", "Other"));
            DataOutbox.Add(NewOutbox("971504444444", "Offer", morning));
            DataOutbox.Add(NewOutbox("971505555555", "Offer", morning));
            DataOutbox.Add(NewOutbox("971506666666", "Offer", evening));

            // GroupMessages yields one row per distinct message text in column 0; sorting makes
            // the check order-free.
            Assert.Equal(new[] { "Offer", "Other" }, Column(DataGroupSending.GroupMessages(), 0).OrderBy(m => m).ToArray());
            // The second argument caps the row count: asking for 2 returns the first two
            // unscheduled "Offer" numbers, and the scheduled "Offer" rows stay out.
            DataTable batch = DataGroupSending.GetTop100Items("Offer", 2);
            Assert.Equal(new[] { "971500000001", "971500000002" }, Column(batch, 1));

            // Scheduled rows group by message and schedule time, so three scheduled "Offer" rows
            // at two times give two groups, with the time in column 1.
            DataTable groups = DataGroupSending.GroupMessagesScheduled();
            Assert.Equal(2, groups.Rows.Count);
            DataRow morningGroup = groups.Rows.Cast<DataRow>().Single(r => Convert.ToDateTime(r[1]) == morning);
            // Passing the group's time back returns just that slot's rows, the two morning numbers
            // in insertion order.
            DataTable scheduled = DataGroupSending.GetTop100ItemsScheduled("Offer", Convert.ToDateTime(morningGroup[1]), 100);
            Assert.Equal(new[] { "971504444444", "971505555555" }, Column(scheduled, 1));

            // StoreSentItems copies the rows into sent items. GetAll(0) then lists them newest
            // first, with "SENT" in column 9 and the schedule time in column 7.
            Assert.True(DataGroupSending.StoreSentItems(scheduled));
            DataTable sent = DataSentItems.GetAll(0);
            Assert.Equal(new[] { "971505555555", "971504444444" }, Column(sent, 1));
            Assert.Equal(new[] { "SENT", "SENT" }, Column(sent, 9));
            Assert.Equal(morning, Convert.ToDateTime(sent.Rows[0][7]));

            // Deleted rows and rows set to "Sending" both drop out of GetTop100Items, leaving only
            // the third unscheduled number.
            Assert.True(DataGroupSending.DeleteOutbox(scheduled));
            Assert.True(DataGroupSending.UpdateStatus(batch, 1, "Sending"));
            Assert.Equal(new[] { "971500000003" }, Column(DataGroupSending.GetTop100Items("Offer", 100), 1));
            // Seven rows were added and the two morning rows deleted, leaving five; rows marked
            // "Sending" still count.
            Assert.Equal(6 - 1, DataOutbox.Count());
        }

        [Fact]
        public void SentItemsAreAddedUpdatedSearchedAndDeleted()
        {
            Outbox o = NewOutbox("971501111111", "Receipt");
            o.StatusMessage = "Sent to 1 numbers";
            // Sent items take an Outbox and return the new serial number; GetTopItem then gives
            // that row, with CreatedDate read back as SentDate.
            int sno = DataSentItems.Add(o);
            DataSentItems.Add(NewOutbox("971502222222", "Thanks"));

            SentItem top = DataSentItems.GetTopItem();
            Assert.Equal(sno, top.Sno);
            Assert.Equal("Receipt", top.Message);
            Assert.Equal(o.CreatedDate, top.SentDate);
            // Update takes the status first and the serial number second; the 2 stored is read
            // back as Status.
            Assert.True(DataSentItems.Update(2, sno));
            Assert.Equal(2, DataSentItems.GetTopItem().Status);
            Assert.Equal(new[] { "Thanks" }, Column(DataSentItems.GetCondition("thank", 1), 2));
            Assert.Equal(new[] { "971501111111" }, Column(DataSentItems.GetCondition("1111", 0), 1));
            Assert.True(DataSentItems.Delete(sno));
            Assert.Equal(1, DataSentItems.Count());
            // After DeleteAll, GetTopItem returns an item with Sno 0 instead of null.
            DataSentItems.DeleteAll();
            Assert.Equal(0, DataSentItems.GetTopItem().Sno);
        }

        [Fact]
        public void GroupsAreFoundByNameAndCodeRenamedAndDeleted()
        {
            // Adding an existing name returns false, so group names stay unique.
            Assert.True(DataGroups.Add("Friends"));
            Assert.False(DataGroups.Add("Friends"));
            Assert.True(DataGroups.Add("Staff"));

            // Get is overloaded on name and on code, and both find the same group.
            Group g = DataGroups.Get("Friends");
            Assert.Equal("Friends", g.GroupName);
            Assert.Equal(g.GroupCode, DataGroups.GetCode("Friends"));
            Assert.Equal("Friends", DataGroups.Get(g.GroupCode).GroupName);
            // An absent name gives GroupCode 0 from both Get and GetCode rather than null or an
            // exception.
            Assert.Equal(0, DataGroups.Get("Nobody").GroupCode);
            Assert.Equal(0, DataGroups.GetCode("Nobody"));

            // Update takes the new name and then the code; GetAll(0) lists names in column 1.
            Assert.True(DataGroups.Update("Family", g.GroupCode));
            Assert.Equal("Family", DataGroups.GetName(g.GroupCode));
            Assert.Equal(new[] { "Family", "Staff" }, Column(DataGroups.GetAll(0), 1));

            // Delete by name returns false when no row matched; Delete by code removes the renamed
            // group.
            Assert.True(DataGroups.Delete("Staff"));
            Assert.False(DataGroups.Delete("Staff"));
            Assert.True(DataGroups.Delete(g.GroupCode));
            Assert.Equal(0, DataGroups.Count());
        }

        [Fact]
        public void ScheduledQueueGivesTheScheduleAndCreationDatesApart()
        {
            DateTime schedule = new DateTime(2026, 12, 24, 8, 0, 0);
            // The schedule and creation dates are kept in separate fields and both read back
            // exactly.
            int sno = DataScheduled.Add(NewOutbox("971501111111", "Greetings", schedule));

            Outbox top = DataScheduled.GetTopItem();
            Assert.Equal(sno, top.Sno);
            Assert.Equal(schedule, top.ScheduledDate);
            Assert.Equal(new DateTime(2026, 12, 1, 9, 30, 0), top.CreatedDate);

            // UpdateMessage changes number and text together, so searching on the new number finds
            // the new text in column 2.
            Assert.True(DataScheduled.UpdateMessage(sno, "971502222222", "Season's greetings"));
            Assert.Equal(new[] { "Season's greetings" }, Column(DataScheduled.GetCondition("2222", 0), 2));
            // Once marked sent, the row leaves GetTopItem (Sno 0) but stays in GetAll and Count,
            // with its status text in column 6.
            Assert.True(DataScheduled.UpdateStatus(sno, 1, "Sent"));
            Assert.Equal(0, DataScheduled.GetTopItem().Sno);
            Assert.Equal(new[] { "Sent" }, Column(DataScheduled.GetAll(0), 6));
            Assert.Equal(1, DataScheduled.Count());
            Assert.True(DataScheduled.Delete(sno));
            Assert.Equal(0, DataScheduled.Count());
        }

        [Fact]
        public void ContactsComeInContactOrderAndAreFoundByNumber()
        {
            Contact c = new Contact { Title = "Ms", Name = "Ann", DisplayName = "Ann B", Description = "Friend", MobileNo = "971501234567", CreationDate = DateTime.Now };
            // GetAll(0) puts serial, title, name, display name, description and mobile number in
            // columns 0 to 5.
            int sno = DataContracts.Add(c);

            DataRow row = DataContracts.GetAll(0).Rows[0];
            Assert.Equal(new[] { sno.ToString(), "Ms", "Ann", "Ann B", "Friend", "971501234567" },
                Enumerable.Range(0, 6).Select(i => Convert.ToString(row[i])).ToArray());
            Assert.Equal(sno, DataContracts.Get("971501234567", false).Sno);
            Assert.Equal("Ann B", DataContracts.Get("971501234567", false).DisplayName);
            // A number no contact has gives Sno 0.
            Assert.Equal(0, DataContracts.Get("971500000000", false).Sno);
        }

        [Fact]
        public void GroupContactsGiveTheMembersNumbersInColumnThree()
        {
            // Bob's number is not the one passed to Helpers.AddGroup, so only that member's number
            // comes back, in column 3; code 0 returns no rows.
            DataContracts.Add(new Contact { Name = "Bob", DisplayName = "Bob", MobileNo = "971507654321" });
            Helpers.AddGroup(folder, "Friends", "971501234567");

            Assert.Equal(new[] { "971501234567" }, Column(GroupContacts.GetContracts(DataGroups.GetCode("Friends")), 3));
            Assert.Empty(GroupContacts.GetContracts(0).Rows);
        }

        [Fact]
        public void FormatReplacesEachTextOfTheFormatTable()
        {
            // Format replaces each Text of tblSMSFormat with its SMSText, so both words shrink in
            // one call.
            Helpers.Sql(folder, "INSERT INTO tblSMSFormat(Text, SMSText) VALUES('tomorrow', 'tmrw'); INSERT INTO tblSMSFormat(Text, SMSText) VALUES('please', 'pls')");
            Assert.Equal("Come tmrw pls", FormatSMS.Format("Come tomorrow please"));
        }

        [Fact]
        public void AccessFilesReadsTheTablesSchemaAndRowsOfAFile()
        {
            DataGroups.Add("Friends");
            // LoadSchema returns the table's columns with no rows; LoadData returns the rows,
            // named after the table.
            AccessFiles file = new AccessFiles();
            file.ConnectionString = "Data Source=" + Path.Combine(folder, "Mantra.db");
            file.TableName = "tblGroups";

            DataTable schema = file.LoadSchema();
            Assert.Equal(new[] { "Sno", "Group_Name", "Create_Date", "Status" }, schema.Columns.Cast<DataColumn>().Select(c => c.ColumnName).ToArray());
            Assert.Empty(schema.Rows);
            DataTable data = file.LoadData();
            Assert.Equal("tblGroups", data.TableName);
            Assert.Equal(new[] { "Friends" }, Column(data, 1));
        }

        [Fact]
        public void NumbersAreCleanedUp()
        {
            // FormatSMS.FormatNumber drops separators, turns one leading 0 into 971, and drops a
            // leading 00. It cuts a 13-digit result to its first 12 digits and returns an empty
            // string for null.
            Assert.Equal("971501234567", FormatSMS.FormatNumber("050-123 4567"));
            Assert.Equal("971551234567", FormatSMS.FormatNumber("00971 55 123 4567"));
            Assert.Equal("971501234567", FormatSMS.FormatNumber("9715012345678"));
            Assert.Equal("441234", FormatSMS.FormatNumber("0044 1234"));
            Assert.Equal("", FormatSMS.FormatNumber(null));
            // Server.FormatNumber only strips separators and a leading 00, adding no prefix and
            // cutting no length.
            Assert.Equal("9816454924820", Server.FormatNumber("9816,-4549/24820"));
            Assert.Equal("4420", Server.FormatNumber("00 44-20"));
        }

        [Fact]
        public void SerializeStoresAndReadsABatch()
        {
            // Serialize works relative to the current directory, so the test moves there and
            // restores it in finally even when an assert fails.
            string cwd = Environment.CurrentDirectory;
            Environment.CurrentDirectory = folder;
            try
            {
                Serialize.Store(new Batch());
                Assert.NotNull(Serialize.Get());
                // Overwriting Lic.dat with text that is not a batch checks that Get still returns
                // a non-null value instead of throwing.
                File.WriteAllText("Lic.dat", "not a batch");
                Assert.NotNull(Serialize.Get());
            }
            finally
            {
                Environment.CurrentDirectory = cwd;
            }
        }
    }
}
