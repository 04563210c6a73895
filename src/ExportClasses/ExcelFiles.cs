/*
 * Wraps ExcelClass to list a workbook's sheet names and to load one named sheet into a DataTable;
 * each call makes a new ExcelClass, so nothing is kept between calls.
 */
using System;
using System.Data;

namespace Mantra.ExportClasses
{
    /// <summary>
    /// One sheet of a spreadsheet file, read through ExcelClass.
    /// </summary>
    public class ExcelFiles
    {
        private string fileName;
        private string sheetName;
        private bool firstRowColumnNames;

        public string FileName { get { return fileName; } set { fileName = value; } }
        public string SheetName { get { return sheetName; } set { sheetName = value; } }
        public bool FirstRowColumnNames { get { return firstRowColumnNames; } set { firstRowColumnNames = value; } }

        public static string[] ReturnSheets(string fileName)
        {
            ExcelClass excel = new ExcelClass();
            excel.FileName = fileName;
            return excel.Sheets();
        }

        public DataTable LoadData()
        {
            ExcelClass excel = new ExcelClass();
            excel.FileName = fileName;
            // IndexOf returns -1 for a name not in the list, and Math.Max turns that into 0: with
            // sheets A and B and SheetName C, the first sheet is read.
            excel.SheetIndex = Math.Max(0, Array.IndexOf(excel.Sheets(), sheetName));
            return excel.GetDataTable(firstRowColumnNames);
        }
    }
}
