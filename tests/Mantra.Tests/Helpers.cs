/*
 * Shared helpers for the UI tests. Each test builds a fresh database through the program's
 * start-up code and seeds rows the program has no class for with raw SQL. Private controls and
 * event handlers of forms are reached by reflection. Answering runs an action while a timer
 * watches for modal windows, so dialogs that would block the test are answered on the same thread.
 * MAIN.objConn is static and shared, so the assembly turns off parallel test runs.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Mantra.Classes;
using Mantra.DataClasses;
using Mono.Data.Sqlite;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Mantra.Tests
{
    static class Helpers
    {
        /// <summary>A new folder with a database made by the program's own start-up code.</summary>
        public static string FreshDatabase()
        {
            // Closes the connection an earlier test left on the static MAIN.objConn before a new
            // folder is opened. The "N" GUID format gives each test its own folder name of 32 hex
            // digits.
            if (MAIN.objConn != null)
                MAIN.objConn.Close();
            string folder = Path.Combine(Path.GetTempPath(), "mantra-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            MAIN.OpenDatabase(folder);
            return folder;
        }

        /// <summary>SQL that no class of the program runs (tblSMSFormat, tblGroupContacts).</summary>
        public static void Sql(string folder, string sql)
        {
            // Each call opens its own connection to Mantra.db in the test folder, so this file
            // name must match the one OpenDatabase creates.
            using (SqliteConnection c = new SqliteConnection("Data Source=" + Path.Combine(folder, "Mantra.db")))
            {
                c.Open();
                new SqliteCommand(sql, c).ExecuteNonQuery();
            }
        }

        public static void AddGroup(string folder, string name, params string[] numbers)
        {
            DataGroups.Add(name);
            foreach (string number in numbers)
            {
                // The int returned by DataContracts.Add is used as Contact_Code. Each number
                // becomes both the name and the mobile, with display name "Member " plus the
                // number, so AddGroup(folder, "Friends", "971503333333") yields a member shown as
                // "Member 971503333333". With no numbers, only the empty group is made.
                int contact = DataContracts.Add(new Contact { Name = number, DisplayName = "Member " + number, MobileNo = number });
                Sql(folder, "INSERT INTO tblGroupContacts(Group_Code, Contact_Code) VALUES(" + DataGroups.GetCode(name) + ", " + contact + ")");
            }
        }

        public static string[] Column(DataTable dt, int column)
        {
            // Cells go through Convert.ToString, so a null cell comes back as an empty string.
            return dt.Rows.Cast<DataRow>().Select(r => Convert.ToString(r[column])).ToArray();
        }

        public static object Field(object target, string name)
        {
            // A misspelled name makes GetField return null, so the call fails with a
            // NullReferenceException rather than returning null.
            return target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
        }

        public static void Click(object target, string handler)
        {
            // Only non-public handlers are looked up, and they get the target as sender with empty
            // event args. Handlers that need another argument type, such as a column click, must
            // be invoked directly instead.
            target.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(target, new object[] { target, EventArgs.Empty });
        }

        /// <summary>
        /// Runs act; each modal window that opens meanwhile has its caption recorded and is handed
        /// to answer, or else has its OK button pressed.
        /// </summary>
        public static List<string> Answering(Action act, Action<Form> answer = null)
        {
            List<string> captions = new List<string>();
            List<Form> seen = new List<Form>();
            Exception error = null;
            // A Windows Forms timer ticks on the UI thread only while messages are pumped, which
            // happens inside the modal loop that act opens. The interval of 50 ms sets how often
            // open forms are polled.
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += delegate
            {
                // The snapshot lets answers close forms without changing the collection being
                // enumerated. The seen list keeps a dialog that stays open across ticks from being
                // answered twice.
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (!form.Modal || !form.Visible || seen.Contains(form))
                        continue;
                    seen.Add(form);
                    captions.Add(form.Text);
                    try
                    {
                        // With no answer given, the form's AcceptButton is pressed. A form without
                        // one fails the cast and lands in the catch.
                        if (answer != null)
                            answer(form);
                        else
                            ((Button)form.AcceptButton).PerformClick();
                    }
                    catch (Exception ex)
                    {
                        // Closing the form ends its modal loop so act can return. The error is
                        // rethrown afterwards, wrapped with the last recorded caption.
                        error = ex;
                        form.Close();
                    }
                }
            };
            timer.Start();
            try
            {
                act();
            }
            finally
            {
                // Disposing in finally stops polling even when act throws.
                timer.Dispose();
            }
            if (error != null)
                throw new Exception("answering " + captions.Last(), error);
            // Captions are returned in the order the windows were found; an empty list means no
            // modal window opened.
            return captions;
        }
    }
}
