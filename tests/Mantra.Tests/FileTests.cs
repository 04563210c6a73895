/*
 * Checks the spreadsheet and delimited-text readers and writers by writing small tables into a
 * temporary folder and reading them back as DataTables. Each FileTests instance gets its own
 * folder. The spreadsheet test shows the title row ExcelClass writes and how FirstRowColumnNames
 * changes which row names the columns. The text tests cover quotes, commas and line breaks inside
 * values, and rows of uneven length split on a chosen delimiter.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using Mantra.ExportClasses;
using Xunit;

namespace Mantra.Tests
{
    public class FileTests
    {
        /// <summary>
        /// A GUID-named folder per test instance keeps the files of different tests apart; the
        /// constructor creates it.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "mantra-tests", Guid.NewGuid().ToString("N"));

        public FileTests()
        {
            Directory.CreateDirectory(folder);
        }

        /// <summary>
        /// Flattens a row to strings so typed values, such as the long mobile numbers, compare as
        /// text.
        /// </summary>
        private static string[] Row(DataTable dt, int row)
        {
            return dt.Rows[row].ItemArray.Select(Convert.ToString).ToArray();
        }

        [Fact]
        public void SpreadsheetWrittenByExcelClassReadsBackWithAndWithoutFirstRowNames()
        {
            DataTable contacts = new DataTable("Contacts");
            contacts.Columns.Add("Name");
            contacts.Columns.Add("Mobile", typeof(long));
            contacts.Rows.Add("Ann", 971501234567L);
            contacts.Rows.Add("Bob", 971507654321L);
            string file = Path.Combine(folder, "Contacts.xls");
            Assert.True(new ExcelClass().StoreDataTable(contacts, file));

            Assert.Equal(new[] { "Sheet1" }, ExcelFiles.ReturnSheets(file));
            ExcelFiles excel = new ExcelFiles { FileName = file, SheetName = "Sheet1" };
            // Read without header names, the table has three columns: row 0 holds only the table
            // name, in the third column, row 1 the column names, and rows 2 and 3 the data.
            DataTable plain = excel.LoadData();
            Assert.Equal(4, plain.Rows.Count);
            Assert.Equal(new[] { "", "", "Contacts" }, Row(plain, 0));
            Assert.Equal(new[] { "Name", "Mobile", "" }, Row(plain, 1));
            Assert.Equal(new[] { "Ann", "971501234567", "" }, Row(plain, 2));

            // With FirstRowColumnNames, row 0 supplies the names, so "Contacts" names column 2 and
            // three rows remain.
            excel.FirstRowColumnNames = true;
            DataTable named = excel.LoadData();
            Assert.Equal("Contacts", named.Columns[2].ColumnName);
            Assert.Equal(3, named.Rows.Count);
            Assert.Equal(new[] { "Bob", "971507654321", "" }, Row(named, 2));
        }

        [Fact]
        public void TextFilesWriteEachTableAndReadItBack()
        {
            DataSet data = new DataSet("Data");
            DataTable templates = data.Tables.Add("Templates");
            templates.Columns.Add("Sno", typeof(int));
            templates.Columns.Add("Message");
            templates.Rows.Add(1, "Hello, \"friend\"");
            templates.Rows.Add(2, "Two\nlines");
            data.Tables.Add("Groups").Columns.Add("Group_Name");
            // StoreData writes one .csv per table, named after it, even for the empty Groups
            // table.
            TextFiles.StoreData(data, folder);

            Assert.True(File.Exists(Path.Combine(folder, "Groups.csv")));
            // The header comes back as row 0, and the comma, quotes and newline inside messages
            // survive the round trip.
            DataTable read = TextFiles.GetData(Path.Combine(folder, "Templates.csv"), ",");
            Assert.Equal(3, read.Rows.Count);
            Assert.Equal(new[] { "Sno", "Message" }, Row(read, 0));
            Assert.Equal(new[] { "1", "Hello, \"friend\"" }, Row(read, 1));
            Assert.Equal(new[] { "2", "Two\nlines" }, Row(read, 2));
        }

        [Fact]
        public void TextFilesSplitOnTheDelimiterAsked()
        {
            string file = Path.Combine(folder, "contacts.txt");
            File.WriteAllText(file, "Ann;971501234567\r\nBob;971507654321;Friend\r\n");
            // Rows of uneven length get as many columns as the longest row, three here.
            DataTable read = TextFiles.GetData(file, ";");
            Assert.Equal(3, read.Columns.Count);
            Assert.Equal(new[] { "Bob", "971507654321", "Friend" }, Row(read, 1));
        }
    }
}
