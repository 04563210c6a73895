/*
 * Reads and writes Excel workbooks through Syncfusion XlsIO. Set FileName before calling Sheets,
 * Sheet or GetDataTable, and set SheetIndex before GetDataTable, because each call opens the file
 * afresh through its own ExcelEngine. StoreDataTable works on its own. It builds a one-sheet
 * workbook with a title in C2, column headers in row 3 and data from row 4, then styles it and
 * saves it to the given path. Library errors are rethrown to the caller.
 */
using System;
using System.Windows.Forms;
using Syncfusion.XlsIO;
using System.Data;
using System.Data.OleDb;
using System.Web;
using System.Drawing;

namespace Mantra.ExportClasses
{
    class ExcelClass
    {
        private string fileName;
        private int sheetIndex;



        public string FileName
        {
            get { return fileName; }
            set { fileName = value; }
        }
        public int SheetIndex
        {
            get { return sheetIndex; }
            set { sheetIndex = value; }
        }
        /// <summary>
        /// Returns sheet names in workbook order, and their positions are the indexes that
        /// SheetIndex and Sheet expect.
        /// </summary>
        public string[] Sheets()
        {
            try
            {
                ExcelEngine excelEngine = new ExcelEngine();
                IApplication application = excelEngine.Excel;
                IWorkbook workbook = application.Workbooks.Open(fileName);
                string[] sheets = new string[workbook.Worksheets.Count];
                for (int i = 0; i < workbook.Worksheets.Count; i++)
                {
                    sheets[i] = workbook.Worksheets[i].Name;
                }
                excelEngine.Dispose();
                return sheets;
            }
            catch (Exception)
            {
                throw;
            }

        }

        /// <summary>
        /// The engine is not disposed here, so the returned worksheet stays attached to an open
        /// workbook.
        /// </summary>
        public IWorksheet Sheet(int index)
        {
            try
            {
                ExcelEngine excelEngine = new ExcelEngine();
                IApplication application = excelEngine.Excel;
                IWorkbook workbook = application.Workbooks.Open(fileName);
                return workbook.Worksheets[index];
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// With columnNames true, the first row of the used range becomes the column names;
        /// otherwise every used row is treated as data.
        /// </summary>
        public DataTable GetDataTable(bool columnNames)
        {
            try
            {
                ExcelEngine excelEngine = new ExcelEngine();
                IApplication application = excelEngine.Excel;
                IWorkbook workbook = application.Workbooks.Open(fileName);
                IWorksheet sheet = workbook.Worksheets[sheetIndex];
                System.Data.DataTable dt;
                if (columnNames)
                {
                 dt = sheet.ExportDataTable(sheet.UsedRange, ExcelExportDataTableOptions.ColumnNames);
                }
                else
                {
                 dt = sheet.ExportDataTable(sheet.UsedRange, ExcelExportDataTableOptions.None);
                }
                excelEngine.Dispose();
                return dt;
            }
            catch (Exception)
            {
                throw;
            }
        }

        public bool StoreDataTable(DataTable dtTable,string saveAs)
        {
            try
            {
                ExcelEngine excelEngine = new ExcelEngine();
                IApplication application = excelEngine.Excel;
                IWorkbook workbook=application.Workbooks.Create (1);
                IWorksheet worksheet = workbook.Worksheets[0] ; 
                // Writes the column names into row 3 starting at column A, with the data rows
                // below them.
                worksheet.ImportDataTable(dtTable, true, 3, 1, -1, -1);


                IStyle bodyStyle = workbook.Styles.Add("BodyStyle");
                bodyStyle.BeginUpdate();

                workbook.SetPaletteColor(9, Color.FromArgb(239, 242, 247));
                bodyStyle.Color = Color.FromArgb(239, 243, 247);
                bodyStyle.Borders[ExcelBordersIndex.EdgeLeft].LineStyle = ExcelLineStyle.Thin;
                bodyStyle.Borders[ExcelBordersIndex.EdgeRight].LineStyle = ExcelLineStyle.Thin;
                // The body style covers the whole used range first. HeaderStyle is applied
                // afterwards to A1:K3, so it overrides the body style there, but only across the
                // first 11 columns.
                worksheet.UsedRange.CellStyleName = "BodyStyle";
                bodyStyle.EndUpdate();

                IStyle headerStyle = workbook.Styles.Add("HeaderStyle");
                headerStyle.BeginUpdate();
                workbook.SetPaletteColor(8, Color.FromArgb(182, 189, 218));
                headerStyle.Color = Color.FromArgb(182, 189, 218);
                headerStyle.Font.Bold = true;
                headerStyle.Borders[ExcelBordersIndex.EdgeLeft].LineStyle = ExcelLineStyle.Thin;
                headerStyle.Borders[ExcelBordersIndex.EdgeRight].LineStyle = ExcelLineStyle.Thin;
                headerStyle.Borders[ExcelBordersIndex.EdgeTop].LineStyle = ExcelLineStyle.Thin;
                headerStyle.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.Thin;
                worksheet.Range["A1:K3"].CellStyleName = "HeaderStyle";


                headerStyle.EndUpdate();
                // Autofit for all rows and columns.
                worksheet.UsedRange.AutofitRows();
                worksheet.UsedRange.AutofitColumns();
                worksheet.Rows[2].RowHeight = 25;

                // Freezing at A4 keeps rows 1 to 3, which hold the title and headers, in view
                // while scrolling.
                worksheet.Range["A4"].FreezePanes();

                // The title comes from dtTable.TableName and is set after autofitting, so it does
                // not affect the fitted column widths.
                worksheet.Range["C2"].Text = dtTable.TableName;
                worksheet.Range["C2:D2"].Merge();
                worksheet.Range["C2"].CellStyle.Font.Size = 14;
                worksheet.Range["C2"].CellStyle.HorizontalAlignment = ExcelHAlign.HAlignCenter;



                workbook.SaveAs(saveAs);
                // With ThrowNotSavedOnDestroy off, Dispose does not raise an error about an
                // unsaved workbook.
                excelEngine.ThrowNotSavedOnDestroy = false;
                excelEngine.Dispose();

                return true;
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
