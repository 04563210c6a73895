// Stand-in for the paid spreadsheet library that Mantra.ExportClasses.ExcelClass calls, which no
// registry here serves. Only the types and members that ExcelClass uses; NPOI does the work:
// opening .xls/.xlsx, sheet names, a range as a DataTable, importing a DataTable, named styles,
// autofit, row height, freeze panes, merged cells, cell text and saving as .xls.
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.SS.Util;
using NP = NPOI.SS.UserModel;

namespace Syncfusion.XlsIO
{
    public enum ExcelExportDataTableOptions { None, ColumnNames }

    public enum ExcelBordersIndex { EdgeLeft, EdgeRight, EdgeTop, EdgeBottom }

    public enum ExcelLineStyle { None, Thin }

    public enum ExcelHAlign { HAlignGeneral, HAlignLeft, HAlignCenter, HAlignRight }

    public interface IApplication
    {
        Workbooks Workbooks { get; }
    }

    public interface IWorkbook
    {
        Worksheets Worksheets { get; }
        Styles Styles { get; }
        void SetPaletteColor(int index, Color color);
        void SaveAs(string fileName);
    }

    public interface IWorksheet
    {
        string Name { get; }
        CellRange UsedRange { get; }
        CellRange Range { get; }
        CellRange[] Rows { get; }
        DataTable ExportDataTable(CellRange range, ExcelExportDataTableOptions options);
        void ImportDataTable(DataTable dataTable, bool isFieldNameShown, int firstRow, int firstColumn, int maxRows, int maxColumns);
    }

    public interface IStyle
    {
        Color Color { set; }
        Borders Borders { get; }
        StyleFont Font { get; }
        ExcelHAlign HorizontalAlignment { set; }
        void BeginUpdate();
        void EndUpdate();
    }

    public class ExcelEngine : IDisposable
    {
        private readonly Application excel = new Application();

        public IApplication Excel { get { return excel; } }

        public bool ThrowNotSavedOnDestroy { get; set; }

        /// <summary>
        /// Dispose does nothing here and ThrowNotSavedOnDestroy is never read, unlike XlsIO, which
        /// closes its workbooks on dispose and can throw for an unsaved one.
        /// </summary>
        public void Dispose()
        {
        }
    }

    public class Application : IApplication
    {
        private readonly Workbooks workbooks = new Workbooks();

        public Workbooks Workbooks { get { return workbooks; } }
    }

    public class Workbooks
    {
        public IWorkbook Open(string fileName)
        {
            using (MemoryStream ms = new MemoryStream(File.ReadAllBytes(fileName)))
                return new Workbook(NP.WorkbookFactory.Create(ms));
        }

        public IWorkbook Create(int sheets)
        {
            HSSFWorkbook book = new HSSFWorkbook();
            for (int i = 1; i <= sheets; i++)
                book.CreateSheet("Sheet" + i);
            return new Workbook(book);
        }
    }

    public class Workbook : IWorkbook
    {
        internal readonly NP.IWorkbook Book;
        private readonly Styles styles;

        internal Workbook(NP.IWorkbook book)
        {
            Book = book;
            styles = new Styles(this);
        }

        public Worksheets Worksheets { get { return new Worksheets(this); } }

        public Styles Styles { get { return styles; } }

        /// <summary>Index 0 is the first colour of the file's palette.</summary>
        public void SetPaletteColor(int index, Color color)
        {
            ((HSSFWorkbook)Book).GetCustomPalette().SetColorAtIndex((short)(index + 8), color.R, color.G, color.B);
        }

        public void SaveAs(string fileName)
        {
            using (FileStream fs = File.Create(fileName))
                Book.Write(fs);
        }
    }

    public class Worksheets
    {
        private readonly Workbook workbook;

        internal Worksheets(Workbook workbook)
        {
            this.workbook = workbook;
        }

        public int Count { get { return workbook.Book.NumberOfSheets; } }

        public IWorksheet this[int index] { get { return new Worksheet(workbook, workbook.Book.GetSheetAt(index)); } }
    }

    public class Worksheet : IWorksheet
    {
        internal readonly Workbook Workbook;
        internal readonly NP.ISheet Sheet;

        internal Worksheet(Workbook workbook, NP.ISheet sheet)
        {
            Workbook = workbook;
            Sheet = sheet;
        }

        public string Name { get { return Sheet.SheetName; } }

        /// <summary>The smallest block that holds every cell with a value (A1 when there is none).</summary>
        public CellRange UsedRange
        {
            get
            {
                // Cells of type Blank, which hold only formatting, are left out here, while XlsIO
                // by default counts formatted cells in its used range.
                int top = -1, bottom = 0, left = int.MaxValue, right = 0;
                for (int r = Sheet.FirstRowNum; r <= Sheet.LastRowNum; r++)
                {
                    NP.IRow row = Sheet.GetRow(r);
                    if (row == null)
                        continue;
                    foreach (NP.ICell cell in row.Cells)
                    {
                        if (cell.CellType == NP.CellType.Blank)
                            continue;
                        if (top < 0)
                            top = r;
                        bottom = r;
                        left = Math.Min(left, cell.ColumnIndex);
                        right = Math.Max(right, cell.ColumnIndex);
                    }
                }
                return top < 0 ? new CellRange(this, new CellRangeAddress(0, 0, 0, 0))
                    : new CellRange(this, new CellRangeAddress(top, bottom, left, right));
            }
        }

        /// <summary>The sheet from A1; this[address] gives any block of it.</summary>
        public CellRange Range { get { return new CellRange(this, new CellRangeAddress(0, 0, 0, 0)); } }

        /// <summary>Rows[i] is the sheet's row i, counted from 0.</summary>
        public CellRange[] Rows
        {
            get
            {
                // Each range here covers only column A of its row, and the array runs from row 0
                // to the last row, whereas XlsIO's Rows spans the columns of the used range.
                CellRange[] rows = new CellRange[Sheet.LastRowNum + 1];
                for (int r = 0; r < rows.Length; r++)
                    rows[r] = new CellRange(this, new CellRangeAddress(r, r, 0, 0));
                return rows;
            }
        }

        public DataTable ExportDataTable(CellRange range, ExcelExportDataTableOptions options)
        {
            CellRangeAddress a = range.Address;
            DataTable dt = new DataTable(Name);
            int first = a.FirstRow;
            for (int c = a.FirstColumn; c <= a.LastColumn; c++)
            {
                string name = options == ExcelExportDataTableOptions.ColumnNames ? Text(a.FirstRow, c) : "";
                if (name == "" || dt.Columns.Contains(name))
                    dt.Columns.Add();
                else
                    dt.Columns.Add(name);
            }
            if (options == ExcelExportDataTableOptions.ColumnNames)
                first++;
            for (int r = first; r <= a.LastRow; r++)
            {
                DataRow dr = dt.NewRow();
                for (int c = a.FirstColumn; c <= a.LastColumn; c++)
                    dr[c - a.FirstColumn] = Text(r, c);
                dt.Rows.Add(dr);
            }
            return dt;
        }

        private string Text(int r, int c)
        {
            NP.ICell cell = Sheet.GetRow(r) == null ? null : Sheet.GetRow(r).GetCell(c);
            if (cell == null)
                return "";
            NP.CellType type = cell.CellType == NP.CellType.Formula ? cell.CachedFormulaResultType : cell.CellType;
            switch (type)
            {
                case NP.CellType.Numeric: return cell.NumericCellValue.ToString(CultureInfo.InvariantCulture);
                case NP.CellType.String: return cell.StringCellValue;
                case NP.CellType.Boolean: return cell.BooleanCellValue.ToString();
                default: return "";
            }
        }

        /// <summary>firstRow and firstColumn count from 1; -1 takes every row or column.</summary>
        public void ImportDataTable(DataTable dataTable, bool isFieldNameShown, int firstRow, int firstColumn, int maxRows, int maxColumns)
        {
            int columns = maxColumns < 0 ? dataTable.Columns.Count : Math.Min(maxColumns, dataTable.Columns.Count);
            int rows = maxRows < 0 ? dataTable.Rows.Count : Math.Min(maxRows, dataTable.Rows.Count);
            int r = firstRow - 1;
            if (isFieldNameShown)
            {
                NP.IRow header = Sheet.CreateRow(r++);
                for (int c = 0; c < columns; c++)
                    header.CreateCell(firstColumn - 1 + c).SetCellValue(dataTable.Columns[c].ColumnName);
            }
            for (int i = 0; i < rows; i++, r++)
            {
                // CreateRow starts each of these rows afresh, so cells already in them, even ones
                // left of firstColumn, are lost; XlsIO writes over only the cells it fills.
                NP.IRow row = Sheet.CreateRow(r);
                for (int c = 0; c < columns; c++)
                {
                    object value = dataTable.Rows[i][c];
                    if (value == DBNull.Value)
                        continue;
                    NP.ICell cell = row.CreateCell(firstColumn - 1 + c);
                    // A DateTime falls through to the last branch and is written as text in the
                    // current culture, where XlsIO writes a date value.
                    if (value is bool)
                        cell.SetCellValue((bool)value);
                    else if (value is IConvertible && Type.GetTypeCode(value.GetType()) >= TypeCode.SByte && Type.GetTypeCode(value.GetType()) <= TypeCode.Decimal)
                        cell.SetCellValue(Convert.ToDouble(value));
                    else
                        cell.SetCellValue(Convert.ToString(value));
                }
            }
        }
    }

    /// <summary>A block of cells; this[address] gives another block of the same sheet.</summary>
    public class CellRange
    {
        private readonly Worksheet worksheet;
        internal readonly CellRangeAddress Address;

        internal CellRange(Worksheet worksheet, CellRangeAddress address)
        {
            this.worksheet = worksheet;
            Address = address;
        }

        public CellRange this[string address] { get { return new CellRange(worksheet, CellRangeAddress.ValueOf(address)); } }

        private IEnumerable<NP.ICell> Cells()
        {
            for (int r = Address.FirstRow; r <= Address.LastRow; r++)
            {
                NP.IRow row = worksheet.Sheet.GetRow(r) ?? worksheet.Sheet.CreateRow(r);
                for (int c = Address.FirstColumn; c <= Address.LastColumn; c++)
                    yield return row.GetCell(c) ?? row.CreateCell(c);
            }
        }

        public string CellStyleName
        {
            set
            {
                NP.ICellStyle style = worksheet.Workbook.Styles[value].CellStyle;
                foreach (NP.ICell cell in Cells())
                    cell.CellStyle = style;
            }
        }

        /// <summary>A style of these cells' own, copied from the first cell's.</summary>
        public IStyle CellStyle
        {
            get
            {
                NP.IWorkbook book = worksheet.Workbook.Book;
                NP.ICell first = FirstCell();
                Style style = new Style(book);
                // Each read makes a new style and font and gives them to every cell of the block.
                // Only the first cell's format and its font's boldness, size and name are copied,
                // so italics, font colour and underline are lost; in XlsIO, changing a range's
                // style keeps the rest of its format.
                style.CellStyle.CloneStyleFrom(first.CellStyle);
                NP.IFont font = first.CellStyle.GetFont(book);
                style.StyleFont.Font.IsBold = font.IsBold;
                style.StyleFont.Font.FontHeightInPoints = font.FontHeightInPoints;
                style.StyleFont.Font.FontName = font.FontName;
                style.CellStyle.SetFont(style.StyleFont.Font);
                foreach (NP.ICell cell in Cells())
                    cell.CellStyle = style.CellStyle;
                return style;
            }
        }

        private NP.ICell FirstCell()
        {
            foreach (NP.ICell cell in Cells())
                return cell;
            return null;
        }

        /// <summary>Rows go back to the default height, which the spreadsheet fits to their text.</summary>
        public void AutofitRows()
        {
            for (int r = Address.FirstRow; r <= Address.LastRow; r++)
            {
                NP.IRow row = worksheet.Sheet.GetRow(r);
                if (row != null)
                    row.Height = -1;
            }
        }

        public void AutofitColumns()
        {
            for (int c = Address.FirstColumn; c <= Address.LastColumn; c++)
                worksheet.Sheet.AutoSizeColumn(c);
        }

        public float RowHeight
        {
            set
            {
                for (int r = Address.FirstRow; r <= Address.LastRow; r++)
                    (worksheet.Sheet.GetRow(r) ?? worksheet.Sheet.CreateRow(r)).HeightInPoints = value;
            }
        }

        /// <summary>Freezes the rows above and the columns left of this block's first cell.</summary>
        public void FreezePanes()
        {
            worksheet.Sheet.CreateFreezePane(Address.FirstColumn, Address.FirstRow);
        }

        public string Text
        {
            set { FirstCell().SetCellValue(value); }
        }

        public void Merge()
        {
            worksheet.Sheet.AddMergedRegion(Address);
        }
    }

    public class Styles
    {
        private readonly Workbook workbook;
        private readonly Dictionary<string, Style> named = new Dictionary<string, Style>();

        internal Styles(Workbook workbook)
        {
            this.workbook = workbook;
        }

        public IStyle Add(string name)
        {
            Style style = new Style(workbook.Book);
            named.Add(name, style);
            return style;
        }

        internal Style this[string name] { get { return named[name]; } }
    }

    /// <summary>A cell style with a font of its own; changes apply at once to the cells that use it.</summary>
    public class Style : IStyle
    {
        private readonly NP.IWorkbook book;
        internal readonly NP.ICellStyle CellStyle;
        internal readonly StyleFont StyleFont;

        internal Style(NP.IWorkbook book)
        {
            this.book = book;
            CellStyle = book.CreateCellStyle();
            StyleFont = new StyleFont(book.CreateFont());
            CellStyle.SetFont(StyleFont.Font);
        }

        /// <summary>The fill takes the palette colour nearest to the one asked for.</summary>
        public Color Color
        {
            set
            {
                // The cast limits this to .xls workbooks. One opened from .xlsx throws
                // InvalidCastException here, as in SetPaletteColor, while XlsIO colours both
                // kinds.
                CellStyle.FillForegroundColor = ((HSSFWorkbook)book).GetCustomPalette().FindSimilarColor(value.R, value.G, value.B).Indexed;
                CellStyle.FillPattern = NP.FillPattern.SolidForeground;
            }
        }

        public Borders Borders { get { return new Borders(CellStyle); } }

        public StyleFont Font { get { return StyleFont; } }

        public ExcelHAlign HorizontalAlignment
        {
            set { CellStyle.Alignment = (NP.HorizontalAlignment)(int)value; }
        }

        /// <summary>
        /// Empty here, because each setter writes to the NPOI style at once, so nothing is batched
        /// between BeginUpdate and EndUpdate as it is in XlsIO.
        /// </summary>
        public void BeginUpdate()
        {
        }

        public void EndUpdate()
        {
        }
    }

    public class StyleFont
    {
        internal readonly NP.IFont Font;

        internal StyleFont(NP.IFont font)
        {
            Font = font;
        }

        public bool Bold { set { Font.IsBold = value; } }

        public double Size { set { Font.FontHeightInPoints = value; } }
    }

    public class Borders
    {
        private readonly NP.ICellStyle style;

        internal Borders(NP.ICellStyle style)
        {
            this.style = style;
        }

        public Border this[ExcelBordersIndex index] { get { return new Border(style, index); } }
    }

    public class Border
    {
        private readonly NP.ICellStyle style;
        private readonly ExcelBordersIndex index;

        internal Border(NP.ICellStyle style, ExcelBordersIndex index)
        {
            this.style = style;
            this.index = index;
        }

        public ExcelLineStyle LineStyle
        {
            set
            {
                NP.BorderStyle line = value == ExcelLineStyle.Thin ? NP.BorderStyle.Thin : NP.BorderStyle.None;
                switch (index)
                {
                    case ExcelBordersIndex.EdgeLeft: style.BorderLeft = line; break;
                    case ExcelBordersIndex.EdgeRight: style.BorderRight = line; break;
                    case ExcelBordersIndex.EdgeTop: style.BorderTop = line; break;
                    default: style.BorderBottom = line; break;
                }
            }
        }
    }
}
