// Stand-in for Microsoft Excel's interop assembly: ranges of cells, their font and fill.
// Excel is a host program that is not available here; a Range is a rectangle of cells of a worksheet
// held in memory.
using System;
using System.Globalization;
using System.Linq;

namespace Microsoft.Office.Interop.Excel
{
    public class Range
    {
        internal readonly _Worksheet Sheet;
        internal readonly int Row1, Col1, Row2, Col2;

        internal Range(_Worksheet sheet, int row1, int col1, int row2, int col2)
        {
            if (row1 < 1 || col1 < 1 || row2 > _Worksheet.MaxRows || col2 > _Worksheet.MaxColumns)
                throw Com.Error("The range lies outside the sheet.");
            Sheet = sheet;
            Row1 = row1;
            Col1 = col1;
            Row2 = row2;
            Col2 = col2;
        }

        public int Row => Row1;

        public int Column => Col1;

        /// <summary>A cell of the range: [row, column] counted from 1 at its top left cell, or [n] counted along its rows.</summary>
        public object this[object RowIndex, object ColumnIndex = null]
        {
            get => CellAt(RowIndex, ColumnIndex);
            set => CellAt(RowIndex, ColumnIndex).Value2 = value;
        }

        private Range CellAt(object rowIndex, object columnIndex)
        {
            int row, col;
            if (Com.IsMissing(columnIndex))
            {
                int n = Convert.ToInt32(rowIndex) - 1, width = Col2 - Col1 + 1;
                row = Row1 + n / width;
                col = Col1 + n % width;
            }
            else
            {
                row = Row1 + Convert.ToInt32(rowIndex) - 1;
                col = Col1 + Convert.ToInt32(columnIndex) - 1;
            }
            return new Range(Sheet, row, col, row, col);
        }

        /// <summary>
        /// One cell: its value (string, double, bool or null). Several cells: a 1-based object[,].
        /// Set: a 2-D array fills the cells it covers, a 1-D array the first row, any other value every cell.
        /// As in Excel, a string that reads as a number becomes a number (unless the number format is "@"),
        /// "=..." becomes a formula (kept as text) and a leading apostrophe keeps the rest as text.
        /// </summary>
        public object Value2
        {
            get
            {
                if (Row1 == Row2 && Col1 == Col2)
                    return Sheet.Cell(Row1, Col1, false)?.Value;
                var values = (object[,])Array.CreateInstance(typeof(object), new[] { Row2 - Row1 + 1, Col2 - Col1 + 1 }, new[] { 1, 1 });
                for (int r = Row1; r <= Row2; r++)
                    for (int c = Col1; c <= Col2; c++)
                        values[r - Row1 + 1, c - Col1 + 1] = Sheet.Cell(r, c, false)?.Value;
                return values;
            }
            set
            {
                var array = value as Array;
                for (int r = Row1; r <= Row2; r++)
                {
                    for (int c = Col1; c <= Col2; c++)
                    {
                        if (array == null)
                            Put(r, c, value);
                        else if (array.Rank == 2 && r - Row1 < array.GetLength(0) && c - Col1 < array.GetLength(1))
                            Put(r, c, array.GetValue(array.GetLowerBound(0) + r - Row1, array.GetLowerBound(1) + c - Col1));
                        else if (array.Rank == 1 && r == Row1 && c - Col1 < array.Length)
                            Put(r, c, array.GetValue(array.GetLowerBound(0) + c - Col1));
                    }
                }
            }
        }

        private void Put(int row, int col, object value)
        {
            CellData cell = Sheet.Cell(row, col, true);
            cell.Formula = null;
            cell.FormulaXml = null;
            switch (value)
            {
                case null:
                    cell.Value = null;
                    break;
                case bool flag:
                    cell.Value = flag;
                    break;
                case DateTime date:
                    cell.Value = date.ToOADate();
                    break;
                case string text when text.Length > 1 && text[0] == '=':
                    cell.Formula = text.Substring(1);
                    cell.Value = null;
                    break;
                case string text when text.Length > 0 && text[0] == '\'':
                    cell.Value = text.Substring(1);
                    break;
                case string text:
                    cell.Value = !Equals(cell.NumberFormat, "@")
                                 && double.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out double number)
                                 && !double.IsNaN(number) && !double.IsInfinity(number)
                        ? (object)number : text;
                    break;
                case IConvertible convertible when !(value is char):
                    cell.Value = Convert.ToDouble(convertible, CultureInfo.InvariantCulture);
                    break;
                default:
                    cell.Value = value.ToString();
                    break;
            }
        }

        /// <summary>The text the top left cell shows (General format).</summary>
        public object Text
        {
            get
            {
                switch (Sheet.Cell(Row1, Col1, false)?.Value)
                {
                    case null: return string.Empty;
                    case bool flag: return flag ? "TRUE" : "FALSE";
                    case double number: return number.ToString(CultureInfo.CurrentCulture);
                    case object other: return other.ToString();
                }
            }
        }

        /// <summary>The number format of the top left cell; set: of every cell. Kept in memory only.</summary>
        public object NumberFormat
        {
            get => Sheet.Cell(Row1, Col1, false)?.NumberFormat ?? "General";
            set
            {
                for (int r = Row1; r <= Row2; r++)
                    for (int c = Col1; c <= Col2; c++)
                        Sheet.Cell(r, c, true).NumberFormat = value;
            }
        }

        /// <summary>The font of the top left cell (kept in memory only).</summary>
        public Font Font => Sheet.Cell(Row1, Col1, true).Font;

        /// <summary>The fill of the top left cell (kept in memory only).</summary>
        public Interior Interior => Sheet.Cell(Row1, Col1, true).Interior;

        public object Select() => true;

        public Range get_Offset(object RowOffset = null, object ColumnOffset = null)
        {
            int rows = Com.IsMissing(RowOffset) ? 0 : Convert.ToInt32(RowOffset);
            int cols = Com.IsMissing(ColumnOffset) ? 0 : Convert.ToInt32(ColumnOffset);
            return new Range(Sheet, Row1 + rows, Col1 + cols, Row2 + rows, Col2 + cols);
        }

        public Range Columns => this;

        /// <summary>The cell right of the top left cell.</summary>
        public Range Next => new Range(Sheet, Row1, Col1 + 1, Row1, Col1 + 1);

        /// <summary>xlCellTypeLastCell: the cell at the last used row and the last used column of the sheet.</summary>
        public Range SpecialCells(XlCellType Type, object Value = null)
        {
            if (Type != XlCellType.xlCellTypeLastCell)
                throw new NotSupportedException("This Excel stand-in answers SpecialCells only for xlCellTypeLastCell.");
            int row = Sheet.CellMap.Keys.Select(k => k.Row).DefaultIfEmpty(1).Max();
            int col = Sheet.CellMap.Keys.Select(k => k.Col).DefaultIfEmpty(1).Max();
            return new Range(Sheet, row, col, row, col);
        }

        /// <summary>Points from the sheet's left edge, from the column widths of the sheet.</summary>
        public double Left => Sheet.ColumnLeft(Col1);

        /// <summary>Points from the sheet's top edge, from the row heights of the sheet.</summary>
        public double Top => Sheet.RowTop(Row1);

        /// <summary>The address in A1 style ("$A$1", "$A$1:$B$2"); External and RelativeTo are not used.</summary>
        public string get_Address(object RowAbsolute = null, object ColumnAbsolute = null,
            XlReferenceStyle ReferenceStyle = XlReferenceStyle.xlA1, object External = null, object RelativeTo = null)
        {
            bool rowAbsolute = !(RowAbsolute is bool rows) || rows;
            bool colAbsolute = !(ColumnAbsolute is bool cols) || cols;
            string Cell(int r, int c) => (colAbsolute ? "$" : "") + _Worksheet.ColumnLetters(c) + (rowAbsolute ? "$" : "") + r;
            return Row1 == Row2 && Col1 == Col2 ? Cell(Row1, Col1) : Cell(Row1, Col1) + ":" + Cell(Row2, Col2);
        }
    }

    /// <summary>Font of a cell, kept in memory only (not written to the file).</summary>
    public class Font
    {
        /// <summary>Excel's colour number (BGR); 0 is black.</summary>
        public object Color { get; set; } = 0d;
    }

    /// <summary>Fill of a cell, kept in memory only (not written to the file).</summary>
    public class Interior
    {
        /// <summary>Excel's colour number (BGR); 16777215 (white) is what Excel answers for no fill.</summary>
        public object Color { get; set; } = 16777215d;
    }
}
