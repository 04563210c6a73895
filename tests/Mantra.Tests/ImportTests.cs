/*
 * Tests the contact import window. Each test writes a text or .xls file into its fresh database
 * folder, loads it in frmMapping, maps columns through the field dialog that a header click opens,
 * and presses OK. Successful runs then pass the window's dtData and maps to MAIN.ImportContacts
 * and read the stored contacts back. Every test assigns mapping, which Dispose releases.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Mantra.DataClasses;
using Mantra.Forms;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Xunit;
using static Mantra.Tests.Helpers;

namespace Mantra.Tests
{
    public class ImportTests : IDisposable
    {
        private readonly string folder = FreshDatabase();
        private frmMapping mapping;

        public void Dispose()
        {
            mapping.Dispose();
        }

        private void Load(string file, string type)
        {
            // The type string, "Text" or "Excel", selects how the file is read. The window is
            // shown first, then the load handler runs as if its button were pressed.
            mapping = new frmMapping(file, type);
            mapping.Show();
            Click(mapping, "btnLoadData_Click");
        }

        /// <summary>Clicks a column's header and picks a field in frmMapFeilds (0 Title .. 4 Mobile No).</summary>
        private void Map(int column, int field)
        {
            // lv_ColumnClick needs ColumnClickEventArgs, so it is invoked directly rather than
            // through Click. The dialog it opens is given a field index, and then its OK handler
            // is called.
            Answering(() => typeof(frmMapping).GetMethod("lv_ColumnClick", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(mapping, new object[] { mapping, new ColumnClickEventArgs(column) }), form =>
            {
                ((ListBox)Field(form, "lstFields")).SelectedIndex = field;
                Click(form, "btnOK_Click");
            });
        }

        private string[] Headers()
        {
            ListView lv = (ListView)Field(mapping, "lv");
            string[] headers = new string[lv.Columns.Count];
            // Unmapped columns keep headers "Column n", numbered from 1; mapped columns show the
            // chosen field name.
            for (int i = 0; i < headers.Length; i++)
                headers[i] = lv.Columns[i].Text;
            return headers;
        }

        [Fact]
        public void CommaSeparatedFileWithItsFirstRowIgnoredBecomesContacts()
        {
            string file = Path.Combine(folder, "contacts.csv");
            File.WriteAllText(file, "Name,Note,Mobile\nAnn,friend,971501111111\nBob,,971502222222\n");
            Load(file, "Text");
            // The count includes the header line: three lines are read. With chkIgnore set, only
            // Ann and Bob are imported, so ImportContacts later returns 2.
            Assert.Equal("3 rows.", ((Label)Field(mapping, "lblRows")).Text);
            ((CheckBox)Field(mapping, "chkIgnore")).Checked = true;
            // Column 0 goes to Display Name (field 2) and column 2 to Mobile No (field 4). The
            // note column stays unmapped and keeps "Column 2".
            Map(0, 2);
            Map(2, 4);
            Assert.Equal(new[] { "Display Name", "Column 2", "Mobile No" }, Headers());
            // An accepted mapping closes the window on OK without opening any dialog.
            Assert.Empty(Answering(() => Click(mapping, "btnOK_Click")));
            Assert.Equal(DialogResult.OK, mapping.DialogResult);

            Assert.Equal(2, MAIN.ImportContacts(mapping.dtData, mapping.maps));
            var contacts = DataContracts.GetAll(0);
            Assert.Equal(new[] { "Ann", "Bob" }, Column(contacts, 3));
            Assert.Equal(new[] { "971501111111", "971502222222" }, Column(contacts, 5));
        }

        [Fact]
        public void SpreadsheetSheetChosenAfterTheFirstLoadBecomesContacts()
        {
            string file = Path.Combine(folder, "contacts.xls");
            HSSFWorkbook book = new HSSFWorkbook();
            book.CreateSheet("Staff").CreateRow(0).CreateCell(0).SetCellValue("Ann");
            ISheet sheet = book.CreateSheet("People");
            IRow row = sheet.CreateRow(0);
            row.CreateCell(0).SetCellValue("Dr");
            row.CreateCell(1).SetCellValue("Cem");
            row.CreateCell(2).SetCellValue(971503333333);
            using (FileStream fs = File.Create(file))
                book.Write(fs);

            Load(file, "Excel");
            ComboBox sheets = (ComboBox)Field(mapping, "cmbSheets");
            // The first load reads the first sheet, Staff. Choosing index 1 and loading again
            // switches to People.
            Assert.Equal("Staff", sheets.Text);
            sheets.SelectedIndex = 1;
            Click(mapping, "btnLoadData_Click");
            Assert.Equal("People", sheets.Text);
            Assert.Equal(new[] { "Column 1", "Column 2", "Column 3" }, Headers());
            Map(0, 0);
            Map(1, 1);
            // Fields 0, 1 and 4 are Title, Name and Mobile No, as the stored contact confirms
            // below.
            Map(2, 4);
            Answering(() => Click(mapping, "btnOK_Click"));

            Assert.Equal(1, MAIN.ImportContacts(mapping.dtData, mapping.maps));
            // The numeric cell is found by its plain digit string, so it was stored as
            // 971503333333 and not in another number form.
            var cem = DataContracts.Get("971503333333", false);
            Assert.Equal("Dr", cem.Title);
            Assert.Equal("Cem", cem.Name);
        }

        [Fact]
        public void OkNeedsTwoMappedColumnsAndResetOrALoadClearsTheMapping()
        {
            string file = Path.Combine(folder, "contacts.txt");
            File.WriteAllText(file, "Ann:971501111111\n");
            mapping = new frmMapping(file, "Text");
            mapping.Show();
            ((ComboBox)Field(mapping, "cmbSheets")).SelectedIndex = 2;
            Click(mapping, "btnLoadData_Click");
            Map(1, 4);
            // With only the mobile column mapped, OK shows the "Map Feilds" dialog and leaves
            // DialogResult at None.
            Assert.Equal(new[] { "Map Feilds" }, Answering(() => Click(mapping, "btnOK_Click")));
            Assert.Equal(DialogResult.None, mapping.DialogResult);

            Map(0, 1);
            // Each mapping appends a comma, then the column, a dash and the field plus one. Column
            // 1 mapped to field 4 gave "1-5", and column 0 mapped to field 1 then gave "0-2".
            Assert.Equal(",1-5,0-2", mapping.maps);
            // Reset empties maps and restores the default headers, so OK is refused again.
            Click(mapping, "btnReset_Click");
            Assert.Equal("", mapping.maps);
            Assert.Equal(new[] { "Column 1", "Column 2" }, Headers());
            Assert.Equal(new[] { "Map Feilds" }, Answering(() => Click(mapping, "btnOK_Click")));

            Map(0, 1);
            Map(1, 4);
            // Loading again after two columns are mapped also clears the mapping, so OK is refused
            // once more.
            Click(mapping, "btnLoadData_Click");
            Assert.Equal(new[] { "Map Feilds" }, Answering(() => Click(mapping, "btnOK_Click")));
        }
    }
}
