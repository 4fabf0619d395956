// Stand-in for Microsoft Excel's interop assembly: a workbook held in memory.
// Excel is a host program that is not available here. Open reads the .xlsx file and SaveAs writes
// it back, both through DocumentFormat.OpenXml; cells and charts are kept as the code set them.
using System;
using System.Collections;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using S = DocumentFormat.OpenXml.Spreadsheet;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>
    /// Keeps the opened file as a copy in memory; Save, SaveAs, SaveCopyAs and Close with
    /// SaveChanges true all go through Write, which flushes each worksheet's in-memory cells into
    /// its XML before the bytes reach the disk. Activate does nothing here, unlike Excel, which
    /// brings the workbook to the front.
    /// </summary>
    public abstract class _Workbook
    {
        internal readonly MemoryStream Stream = new MemoryStream();
        internal readonly SpreadsheetDocument Doc;
        internal readonly System.Collections.Generic.List<Worksheet> SheetList = new System.Collections.Generic.List<Worksheet>();
        internal string FullName;

        internal _Workbook(Application app, string path, bool readOnly)
        {
            Application = app;
            FullName = path;
            ReadOnly = readOnly || (File.GetAttributes(path) & FileAttributes.ReadOnly) != 0;
            byte[] bytes = File.ReadAllBytes(path);
            Stream.Write(bytes, 0, bytes.Length);
            Stream.Position = 0;
            Doc = SpreadsheetDocument.Open(Stream, true);
            foreach (S.Sheet sheet in Doc.WorkbookPart.Workbook.Sheets.Elements<S.Sheet>())
            {
                // Chart sheets and dialog sheets are not worksheets; the report code does not use them.
                if (Doc.WorkbookPart.GetPartById(sheet.Id) is WorksheetPart)
                    SheetList.Add(new Worksheet((Workbook)this, sheet));
            }
        }

        public Application Application { get; }

        public string Name => Path.GetFileName(FullName);

        public bool ReadOnly { get; private set; }

        /// <summary>
        /// Sheets here holds only worksheets, the same list as Worksheets, unlike Excel, where
        /// Sheets also holds chart sheets, so counts and numbers can differ from Excel's for a
        /// workbook with chart sheets.
        /// </summary>
        public Sheets Sheets => new Sheets(this);

        public Sheets Worksheets => new Sheets(this);

        /// <summary>Not in Excel: true once PrintOut was called (nothing can be printed here).</summary>
        public bool PrintOutRequested { get; private set; }

        public void Activate() { }

        /// <summary>Cannot print here: records that printing was asked for.</summary>
        public object PrintOut(object From = null, object To = null, object Copies = null, object Preview = null,
            object ActivePrinter = null, object PrintToFile = null, object Collate = null, object PrToFileName = null)
        {
            PrintOutRequested = true;
            return null;
        }

        public void Save()
        {
            if (ReadOnly)
                throw Com.Error("'" + Name + "' is read-only: save it under another name.");
            Write(FullName, null);
        }

        /// <summary>Writes the workbook to Filename. Only Filename and FileFormat are used.</summary>
        public void SaveAs(object Filename, object FileFormat = null, object Password = null, object WriteResPassword = null,
            object ReadOnlyRecommended = null, object CreateBackup = null,
            XlSaveAsAccessMode AccessMode = XlSaveAsAccessMode.xlNoChange, object ConflictResolution = null,
            object AddToMru = null, object TextCodepage = null, object TextVisualLayout = null, object Local = null)
        {
            string path = Path.GetFullPath((string)Filename);
            Write(path, FileFormat);
            FullName = path;
            ReadOnly = false;
        }

        public void SaveCopyAs(object Filename)
        {
            Write(Path.GetFullPath((string)Filename), null);
        }

        public void Close(object SaveChanges = null, object Filename = null, object RouteWorkbook = null)
        {
            // With SaveChanges omitted the workbook closes without saving, unlike Excel, which
            // asks the user whether to save changes.
            if (SaveChanges is bool save && save)
            {
                if (Filename is string path)
                    SaveAs(path);
                else
                    Save();
            }
            Doc.Dispose();
            Application.Workbooks.List.Remove((Workbook)this);
        }

        private void Write(string path, object fileFormat)
        {
            if (!Com.IsMissing(fileFormat))
            {
                SpreadsheetDocumentType type;
                switch (Convert.ToInt32(fileFormat))
                {
                    case (int)XlFileFormat.xlOpenXMLWorkbook: type = SpreadsheetDocumentType.Workbook; break;
                    case (int)XlFileFormat.xlOpenXMLWorkbookMacroEnabled: type = SpreadsheetDocumentType.MacroEnabledWorkbook; break;
                    default: throw new NotSupportedException("This Excel stand-in writes only .xlsx and .xlsm files, not file format " + fileFormat + ".");
                }
                if (type != Doc.DocumentType)
                    Doc.ChangeDocumentType(type);
            }

            foreach (Worksheet sheet in SheetList)
                sheet.Flush();

            WorkbookPart part = Doc.WorkbookPart;
            // Excel rebuilds the calculation chain and recalculates the formulas when it opens the file.
            if (part.CalculationChainPart != null)
                part.DeletePart(part.CalculationChainPart);
            if (part.Workbook.CalculationProperties == null)
                part.Workbook.CalculationProperties = new S.CalculationProperties();
            part.Workbook.CalculationProperties.FullCalculationOnLoad = true;
            S.WorkbookView view = part.Workbook.BookViews?.GetFirstChild<S.WorkbookView>();
            if (view?.ActiveTab != null && view.ActiveTab.Value >= SheetList.Count)
                view.ActiveTab = 0;
            if (view?.FirstSheet != null && view.FirstSheet.Value >= SheetList.Count)
                view.FirstSheet = 0;

            Doc.Save();
            File.WriteAllBytes(path, Stream.ToArray());
        }

        internal S.DefinedNames DefinedNames => Doc.WorkbookPart.Workbook.DefinedNames;

        /// <summary>Moves the sheet-local names after a sheet was removed at index or inserted there.</summary>
        internal void ShiftLocalNames(int index, bool removed)
        {
            if (DefinedNames == null)
                return;
            foreach (S.DefinedName name in DefinedNames.Elements<S.DefinedName>().ToList())
            {
                if (name.LocalSheetId == null || name.LocalSheetId.Value < index)
                    continue;
                if (removed && name.LocalSheetId.Value == index)
                    name.Remove();
                else
                    name.LocalSheetId = removed ? name.LocalSheetId.Value - 1 : name.LocalSheetId.Value + 1;
            }
        }
    }

    public class Workbook : _Workbook
    {
        internal Workbook(Application app, string path, bool readOnly) : base(app, path, readOnly) { }
    }

    public class Sheets : IEnumerable
    {
        private readonly _Workbook book;

        internal Sheets(_Workbook book)
        {
            this.book = book;
        }

        public int Count => book.SheetList.Count;

        /// <summary>A sheet by name or by 1-based number.</summary>
        public object this[object Index]
        {
            get
            {
                if (Index is string name)
                    return book.SheetList.FirstOrDefault(s => string.Equals(s.Name, name, StringComparison.OrdinalIgnoreCase))
                        ?? throw Com.BadIndex(Index);
                int number = Convert.ToInt32(Index);
                if (number < 1 || number > Count)
                    throw Com.BadIndex(Index);
                return book.SheetList[number - 1];
            }
        }

        /// <summary>Enumerates a snapshot, so a sheet may be deleted while enumerating.</summary>
        public IEnumerator GetEnumerator() => book.SheetList.ToArray().GetEnumerator();
    }
}
