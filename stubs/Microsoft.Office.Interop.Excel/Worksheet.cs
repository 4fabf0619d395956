// Stand-in for Microsoft Excel's interop assembly: a worksheet held in memory.
// Excel is a host program that is not available here. The cells are read from the sheet's XML when the
// workbook is opened and written back into it when the workbook is saved; charts and pictures live in
// the sheet's drawing.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using C = DocumentFormat.OpenXml.Drawing.Charts;
using S = DocumentFormat.OpenXml.Spreadsheet;
using Xdr = DocumentFormat.OpenXml.Drawing.Spreadsheet;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>
    /// Each worksheet reads its cells and its drawing's charts and pictures from the package when
    /// it is built, then edits them in memory until Flush writes them back. Formulas are never
    /// calculated, and the layout figures are estimates from stored widths and heights. Sheet
    /// activation and selection do nothing, unlike Excel.
    /// </summary>
    public abstract class _Worksheet
    {
        internal const int MaxRows = 1048576;
        internal const int MaxColumns = 16384;

        internal readonly Workbook Book;
        internal readonly S.Sheet SheetElement;
        internal readonly WorksheetPart Part;
        internal readonly Dictionary<(int Row, int Col), CellData> CellMap = new Dictionary<(int Row, int Col), CellData>();
        internal readonly List<Shape> ShapeList = new List<Shape>();
        internal readonly List<ChartObject> ChartList = new List<ChartObject>();
        private uint nextShapeId = 1;

        internal _Worksheet(Workbook book, S.Sheet sheet)
        {
            Book = book;
            SheetElement = sheet;
            Part = (WorksheetPart)book.Doc.WorkbookPart.GetPartById(sheet.Id);
            LoadCells();
            LoadDrawing();
        }

        public string Name => SheetElement.Name.Value;

        public Workbook Parent => Book;

        /// <summary>Not in Excel: true once PrintOut was called (nothing can be printed here).</summary>
        public bool PrintOutRequested { get; private set; }

        /// <summary>
        /// This and Select below do nothing, and Select ignores Replace, unlike Excel, where they
        /// make this the active or selected sheet.
        /// </summary>
        public void Activate() { }

        public void Select(object Replace = null) { }

        /// <summary>Cannot print here: records that printing was asked for.</summary>
        public object PrintOut(object From = null, object To = null, object Copies = null, object Preview = null,
            object ActivePrinter = null, object PrintToFile = null, object Collate = null, object PrToFileName = null)
        {
            PrintOutRequested = true;
            return null;
        }

        /// <summary>All cells of the sheet; Cells[row, column] is one cell.</summary>
        public Range Cells => new Range(this, 1, 1, MaxRows, MaxColumns);

        /// <summary>Range["A1"], Range["A1:B2"], Range["name"], Range[cell1, cell2].</summary>
        public RangeIndexer Range => new RangeIndexer(this);

        public Range get_Range(object Cell1, object Cell2 = null)
        {
            Range first = ToRange(Cell1);
            if (Com.IsMissing(Cell2))
                return first;
            Range second = ToRange(Cell2);
            return new Range(this, Math.Min(first.Row1, second.Row1), Math.Min(first.Col1, second.Col1),
                Math.Max(first.Row2, second.Row2), Math.Max(first.Col2, second.Col2));
        }

        public Shapes Shapes => new Shapes(this);

        /// <summary>The pictures of the sheet (the Index argument is not supported).</summary>
        public Pictures Pictures(object Index = null)
        {
            if (!Com.IsMissing(Index))
                throw new NotSupportedException("This Excel stand-in answers Pictures() only without an index.");
            return new Pictures(this);
        }

        /// <summary>Without Index the ChartObjects collection; with a name or 1-based number one ChartObject.</summary>
        public object ChartObjects(object Index = null)
        {
            if (Com.IsMissing(Index))
                return new ChartObjects(this);
            if (Index is string name)
                return ChartList.FirstOrDefault(c => string.Equals(c.Name, name, StringComparison.OrdinalIgnoreCase))
                    ?? throw Com.BadIndex(Index);
            int number = Convert.ToInt32(Index);
            if (number < 1 || number > ChartList.Count)
                throw Com.BadIndex(Index);
            return ChartList[number - 1];
        }

        /// <summary>
        /// Deletes at once without Excel's confirmation prompt, and counts hidden worksheets toward
        /// the last-sheet check. Formulas on other sheets that refer to this sheet keep their text,
        /// where Excel turns those references into #REF!.
        /// </summary>
        public void Delete()
        {
            if (Book.SheetList.Count == 1)
                throw Com.Error("A workbook must contain at least one visible worksheet.");
            int index = Book.SheetList.IndexOf((Worksheet)this);
            SheetElement.Remove();
            Book.Doc.WorkbookPart.DeletePart(Part);
            Book.SheetList.RemoveAt(index);
            Book.ShiftLocalNames(index, true);
        }

        /// <summary>Copies the sheet (cells, charts, pictures, its own names) before or after a sheet of any open workbook.</summary>
        public void Copy(object Before = null, object After = null)
        {
            bool before = !Com.IsMissing(Before);
            if (!before && Com.IsMissing(After))
                throw new NotSupportedException("This Excel stand-in cannot copy a sheet into a new workbook: give Before or After.");
            var anchor = (Worksheet)(before ? Before : After);
            Workbook target = anchor.Book;
            int position = target.SheetList.IndexOf(anchor) + (before ? 0 : 1);

            Flush();
            WorksheetPart copy;
            if (target == Book)
            {
                // A part added from another package is cloned with its drawing and charts; going through a
                // scratch package makes that clone within the same workbook too.
                using (var scratch = SpreadsheetDocument.Create(new MemoryStream(), SpreadsheetDocumentType.Workbook))
                {
                    WorkbookPart scratchBook = scratch.AddWorkbookPart();
                    copy = target.Doc.WorkbookPart.AddPart(scratchBook.AddPart(Part));
                }
            }
            else
            {
                copy = target.Doc.WorkbookPart.AddPart(Part);
            }
            foreach (S.SheetView view in copy.Worksheet.Descendants<S.SheetView>())
                view.TabSelected = null;

            S.Sheets sheets = target.Doc.WorkbookPart.Workbook.Sheets;
            // Like Excel: "Data" becomes "Data (2)", and a copy of "Data (2)" becomes "Data (3)".
            string name = Name, stem = Regex.Replace(Name, @" \(\d+\)$", "");
            for (int n = 2; target.SheetList.Any(s => string.Equals(s.Name, name, StringComparison.OrdinalIgnoreCase)); n++)
                name = stem + " (" + n + ")";
            var element = new S.Sheet
            {
                Name = name,
                SheetId = sheets.Elements<S.Sheet>().Max(s => s.SheetId.Value) + 1,
                Id = target.Doc.WorkbookPart.GetIdOfPart(copy),
            };
            if (position < target.SheetList.Count)
                target.SheetList[position].SheetElement.InsertBeforeSelf(element);
            else
                sheets.Append(element);

            int index = Book.SheetList.IndexOf((Worksheet)this);
            target.ShiftLocalNames(position, false);
            if (target == Book && position <= index)
                index++;
            foreach (S.DefinedName local in Book.DefinedNames?.Elements<S.DefinedName>()
                         .Where(n => n.LocalSheetId != null && n.LocalSheetId.Value == index).ToList()
                     ?? new List<S.DefinedName>())
            {
                var clone = (S.DefinedName)local.CloneNode(true);
                clone.LocalSheetId = (uint)position;
                clone.Text = Regex.Replace(clone.Text,
                    "(?<=^|[,(=\\s])(?:'" + Regex.Escape(Name.Replace("'", "''")) + "'|" + Regex.Escape(Name) + ")!",
                    QuotedName(name).Replace("$", "$$") + "!");
                if (target.DefinedNames == null)
                    target.Doc.WorkbookPart.Workbook.DefinedNames = new S.DefinedNames();
                target.DefinedNames.Append(clone);
            }
            target.SheetList.Insert(position, new Worksheet(target, element));
        }

        private static string QuotedName(string name) =>
            Regex.IsMatch(name, @"^[\p{L}_][\p{L}\p{N}_.]*$") ? name : "'" + name.Replace("'", "''") + "'";

        #region Cells

        internal CellData Cell(int row, int col, bool create)
        {
            if (!CellMap.TryGetValue((row, col), out CellData cell) && create)
                CellMap[(row, col)] = cell = new CellData();
            return cell;
        }

        private Range ToRange(object cell)
        {
            if (cell is Range range)
            {
                if (range.Sheet != this)
                    throw Com.Error("The range is on another sheet.");
                return range;
            }
            if (cell is string text)
                return Parse(text.Trim());
            throw Com.Error("Not a range: " + cell);
        }

        /// <summary>
        /// Only single cells and rectangles such as A1 or $A$1:B2 match. Excel also accepts whole
        /// columns (A:A), whole rows (1:1) and unions (A1,C3), which here fall through to the name
        /// lookup and then the range error.
        /// </summary>
        private static readonly Regex AddressPattern = new Regex(@"^\$?([A-Za-z]{1,3})\$?(\d{1,7})(?::\$?([A-Za-z]{1,3})\$?(\d{1,7}))?$");

        /// <summary>An address in A1 style, or a name the workbook defines for a range on this sheet
        /// (Excel's own names such as _xlnm.Print_Area answer to Print_Area).</summary>
        private Range Parse(string text)
        {
            Match match = AddressPattern.Match(text);
            if (match.Success)
            {
                int row1 = int.Parse(match.Groups[2].Value), col1 = ColumnNumber(match.Groups[1].Value);
                int row2 = match.Groups[3].Success ? int.Parse(match.Groups[4].Value) : row1;
                int col2 = match.Groups[3].Success ? ColumnNumber(match.Groups[3].Value) : col1;
                return new Range(this, Math.Min(row1, row2), Math.Min(col1, col2), Math.Max(row1, row2), Math.Max(col1, col2));
            }

            int index = Book.SheetList.IndexOf((Worksheet)this);
            S.DefinedName name = Book.DefinedNames?.Elements<S.DefinedName>()
                .Where(n => string.Equals(n.Name?.Value?.Replace("_xlnm.", ""), text, StringComparison.OrdinalIgnoreCase)
                            && (n.LocalSheetId == null || n.LocalSheetId.Value == index))
                .OrderBy(n => n.LocalSheetId == null)
                .FirstOrDefault();
            if (name != null)
            {
                string reference = name.Text;
                int bang = reference.LastIndexOf('!');
                string sheet = bang < 0 ? Name : reference.Substring(0, bang).Trim('\'').Replace("''", "'");
                if (string.Equals(sheet, Name, StringComparison.OrdinalIgnoreCase) && AddressPattern.IsMatch(reference.Substring(bang + 1)))
                    return Parse(reference.Substring(bang + 1));
            }
            throw Com.Error("No range '" + text + "' on sheet '" + Name + "'.");
        }

        internal static int ColumnNumber(string letters)
        {
            int number = 0;
            foreach (char c in letters.ToUpperInvariant())
                number = number * 26 + (c - 'A' + 1);
            return number;
        }

        internal static string ColumnLetters(int number)
        {
            string letters = string.Empty;
            for (; number > 0; number = (number - 1) / 26)
                letters = (char)('A' + (number - 1) % 26) + letters;
            return letters;
        }

        private void LoadCells()
        {
            S.SharedStringItem[] strings = Book.Doc.WorkbookPart.SharedStringTablePart?.SharedStringTable
                .Elements<S.SharedStringItem>().ToArray();
            int rowNumber = 0;
            foreach (S.Row row in Part.Worksheet.GetFirstChild<S.SheetData>().Elements<S.Row>())
            {
                rowNumber = (int?)row.RowIndex?.Value ?? rowNumber + 1;
                int colNumber = 0;
                foreach (S.Cell xml in row.Elements<S.Cell>())
                {
                    colNumber = xml.CellReference == null ? colNumber + 1
                        : ColumnNumber(Regex.Match(xml.CellReference.Value, "^[A-Za-z]+").Value);
                    var cell = new CellData { Style = xml.StyleIndex?.Value };
                    string value = xml.CellValue?.Text;
                    S.CellValues type = xml.DataType?.Value ?? S.CellValues.Number;
                    // An error cell keeps its error text as a string value, unlike Excel, whose
                    // Value2 gives an integer error code for it.
                    if (type == S.CellValues.SharedString)
                        cell.Value = PlainText(strings[int.Parse(value, CultureInfo.InvariantCulture)]);
                    else if (type == S.CellValues.InlineString)
                        cell.Value = PlainText(xml.InlineString);
                    else if (type == S.CellValues.Boolean)
                        cell.Value = value == "1";
                    else if (type == S.CellValues.String || type == S.CellValues.Error)
                        cell.Value = value;
                    else if (!string.IsNullOrEmpty(value))
                        cell.Value = double.Parse(value, CultureInfo.InvariantCulture);
                    if (xml.CellFormula != null)
                    {
                        cell.Formula = xml.CellFormula.Text;
                        cell.FormulaXml = (S.CellFormula)xml.CellFormula.CloneNode(true);
                    }
                    CellMap[(rowNumber, colNumber)] = cell;
                }
            }
        }

        /// <summary>The text of a string item without its phonetic (furigana) runs.</summary>
        private static string PlainText(OpenXmlElement item) =>
            item.GetFirstChild<S.Text>()?.Text ?? string.Concat(item.Elements<S.Run>().Select(r => r.Text?.Text));

        /// <summary>Writes the cells and pictures held in memory into the sheet's XML.</summary>
        internal void Flush()
        {
            S.SheetData data = Part.Worksheet.GetFirstChild<S.SheetData>();
            var rows = new SortedDictionary<uint, S.Row>();
            uint rowNumber = 0;
            foreach (S.Row row in data.Elements<S.Row>())
            {
                rowNumber = row.RowIndex?.Value ?? rowNumber + 1;
                row.RowIndex = rowNumber;
                row.Spans = null;
                row.RemoveAllChildren<S.Cell>();
                rows[rowNumber] = row;
            }
            foreach (KeyValuePair<(int Row, int Col), CellData> pair in CellMap.OrderBy(p => p.Key.Row).ThenBy(p => p.Key.Col))
            {
                if (!rows.TryGetValue((uint)pair.Key.Row, out S.Row row))
                    rows[(uint)pair.Key.Row] = row = new S.Row { RowIndex = (uint)pair.Key.Row };
                row.Append(pair.Value.ToXml(ColumnLetters(pair.Key.Col) + pair.Key.Row));
            }
            data.RemoveAllChildren();
            foreach (S.Row row in rows.Values)
                data.Append(row);

            if (Part.Worksheet.SheetDimension != null)
            {
                Range last = Cells.SpecialCells(XlCellType.xlCellTypeLastCell);
                Part.Worksheet.SheetDimension.Reference = "A1:" + ColumnLetters(last.Column) + last.Row;
            }
            FlushPictures();
        }

        #endregion

        #region Layout

        /// <summary>Points from the sheet's left edge to the column, from the column widths of the sheet.</summary>
        internal double ColumnLeft(int column)
        {
            S.Column[] columns = Part.Worksheet.GetFirstChild<S.Columns>()?.Elements<S.Column>().ToArray() ?? new S.Column[0];
            // 9.140625 characters is Excel's default column width of 64 pixels (Calibri 11, digit 7 pixels wide).
            double standard = Part.Worksheet.SheetFormatProperties?.DefaultColumnWidth?.Value ?? 9.140625;
            double left = 0;
            for (int c = 1; c < column; c++)
            {
                S.Column info = columns.FirstOrDefault(k => k.Min.Value <= c && c <= k.Max.Value);
                if (info?.Hidden?.Value == true)
                    continue;
                double width = info?.Width?.Value ?? standard;
                // Converts characters to whole pixels as if a digit were 7 pixels wide, then to
                // points at 0.75 per pixel. Excel uses the real default font and screen
                // resolution, so its Left can differ.
                left += Math.Truncate((256 * width + Math.Truncate(128.0 / 7)) / 256 * 7) * 0.75;
            }
            return left;
        }

        /// <summary>Points from the sheet's top edge to the row, from the row heights of the sheet.</summary>
        internal double RowTop(int row)
        {
            double standard = Part.Worksheet.SheetFormatProperties?.DefaultRowHeight?.Value ?? 15;
            var heights = new Dictionary<uint, double>();
            foreach (S.Row xml in Part.Worksheet.GetFirstChild<S.SheetData>().Elements<S.Row>())
            {
                if (xml.RowIndex != null)
                    heights[xml.RowIndex.Value] = xml.Hidden?.Value == true ? 0 : xml.Height?.Value ?? standard;
            }
            double top = 0;
            for (uint r = 1; r < row; r++)
                top += heights.TryGetValue(r, out double height) ? height : standard;
            return top;
        }

        #endregion

        #region Drawing

        private void LoadDrawing()
        {
            DrawingsPart drawing = Part.DrawingsPart;
            if (drawing?.WorksheetDrawing == null)
                return;
            foreach (OpenXmlElement anchor in drawing.WorksheetDrawing.ChildElements)
            {
                foreach (Xdr.NonVisualDrawingProperties properties in anchor.Descendants<Xdr.NonVisualDrawingProperties>())
                    nextShapeId = Math.Max(nextShapeId, (properties.Id?.Value ?? 0) + 1);

                Xdr.GraphicFrame frame = anchor.GetFirstChild<Xdr.GraphicFrame>();
                C.ChartReference chart = frame?.Descendants<C.ChartReference>().FirstOrDefault();
                if (chart != null)
                    ChartList.Add(new ChartObject(frame.NonVisualGraphicFrameProperties.NonVisualDrawingProperties.Name,
                        (ChartPart)drawing.GetPartById(chart.Id)));

                // Only pictures become Shape objects and only charts become ChartObjects. Other
                // drawing objects, such as text boxes, stay in the XML with no object here.
                Xdr.Picture picture = anchor.GetFirstChild<Xdr.Picture>();
                if (picture != null)
                    ShapeList.Add(Shape.FromXml(picture, drawing));
            }
        }

        internal uint NewShapeId() => nextShapeId++;

        /// <summary>Replaces the pictures of the drawing with the pictures held in memory.</summary>
        private void FlushPictures()
        {
            DrawingsPart drawing = Part.DrawingsPart;
            if (drawing == null)
            {
                if (ShapeList.Count == 0)
                    return;
                drawing = Part.AddNewPart<DrawingsPart>();
                drawing.WorksheetDrawing = new Xdr.WorksheetDrawing();
                var reference = new S.Drawing { Id = Part.GetIdOfPart(drawing) };
                // <drawing> comes before these elements of a worksheet.
                OpenXmlElement next = Part.Worksheet.ChildElements.FirstOrDefault(e =>
                    e is S.LegacyDrawing || e is S.LegacyDrawingHeaderFooter || e is S.DrawingHeaderFooter || e is S.Picture
                    || e is S.OleObjects || e is S.Controls || e is S.WebPublishItems || e is S.TableParts || e is S.ExtensionList);
                if (next != null)
                    next.InsertBeforeSelf(reference);
                else
                    Part.Worksheet.Append(reference);
            }
            foreach (OpenXmlElement anchor in drawing.WorksheetDrawing.ChildElements.ToList())
            {
                Xdr.Picture picture = anchor.GetFirstChild<Xdr.Picture>();
                if (picture == null)
                    continue;
                string id = picture.BlipFill?.Blip?.Embed?.Value;
                if (id != null && drawing.Parts.Any(p => p.RelationshipId == id))
                    drawing.DeletePart(id);
                anchor.Remove();
            }
            foreach (Shape shape in ShapeList)
                drawing.WorksheetDrawing.Append(shape.ToXml(drawing));
        }

        #endregion
    }

    public class Worksheet : _Worksheet
    {
        internal Worksheet(Workbook book, S.Sheet sheet) : base(book, sheet) { }
    }

    /// <summary>Not an Excel type: lets C# write Worksheet.Range[...] as Excel's parameterised property.</summary>
    public sealed class RangeIndexer
    {
        private readonly _Worksheet sheet;

        internal RangeIndexer(_Worksheet sheet)
        {
            this.sheet = sheet;
        }

        public Range this[object Cell1, object Cell2 = null] => sheet.get_Range(Cell1, Cell2);
    }

    /// <summary>One cell as held in memory.</summary>
    internal sealed class CellData
    {
        public object Value;
        public string Formula;
        public S.CellFormula FormulaXml;
        public uint? Style;
        /// <summary>
        /// Starts as General whatever number format the cell's style in the file has, and Font and
        /// Interior start at black and no fill. Excel reads all three from the style. Changes to
        /// them are not written by ToXml.
        /// </summary>
        public object NumberFormat = "General";
        public Font Font = new Font();
        public Interior Interior = new Interior();

        public S.Cell ToXml(string reference)
        {
            var cell = new S.Cell { CellReference = reference };
            if (Style != null)
                cell.StyleIndex = Style.Value;
            // No formula is evaluated here. A formula set through Range keeps a null value, so
            // Value2 gives null where Excel would give the result, and the saved cell has no
            // cached value.
            if (Formula != null)
                cell.CellFormula = FormulaXml != null ? (S.CellFormula)FormulaXml.CloneNode(true) : new S.CellFormula(Formula);
            switch (Value)
            {
                case double number:
                    cell.CellValue = new S.CellValue(number.ToString("R", CultureInfo.InvariantCulture));
                    break;
                case bool flag:
                    cell.DataType = S.CellValues.Boolean;
                    cell.CellValue = new S.CellValue(flag ? "1" : "0");
                    break;
                case string text when Formula != null:
                    cell.DataType = S.CellValues.String;
                    cell.CellValue = new S.CellValue(text);
                    break;
                case string text:
                    cell.DataType = S.CellValues.InlineString;
                    cell.InlineString = new S.InlineString(new S.Text(text) { Space = SpaceProcessingModeValues.Preserve });
                    break;
            }
            return cell;
        }
    }
}
