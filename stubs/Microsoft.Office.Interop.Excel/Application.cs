// Stand-in for Microsoft Excel's interop assembly: the Excel application and its workbook list.
// Excel is a host program that is not available here; this keeps workbooks in memory.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
    public abstract class _Application
    {
        internal _Application()
        {
            Workbooks = new Workbooks((Application)this);
        }

        public Workbooks Workbooks { get; }

        public bool Visible { get; set; }

        public bool DisplayAlerts { get; set; } = true;

        /// <summary>The Excel version this stand-in answers as (Excel 2016 and later say "16.0").</summary>
        public string Version => "16.0";

        /// <summary>Closes every open workbook without saving.</summary>
        public void Quit()
        {
            foreach (Workbook book in Workbooks.List.ToArray())
                book.Close(false);
        }
    }

    public class Application : _Application
    {
        public Application() { }
    }

    public class Workbooks : IEnumerable
    {
        internal readonly List<Workbook> List = new List<Workbook>();
        private readonly Application app;

        internal Workbooks(Application app)
        {
            this.app = app;
        }

        /// <summary>Reads the .xlsx file into memory. Only Filename and ReadOnly are used.</summary>
        public Workbook Open(string Filename, object UpdateLinks = null, object ReadOnly = null, object Format = null,
            object Password = null, object WriteResPassword = null, object IgnoreReadOnlyRecommended = null,
            object Origin = null, object Delimiter = null, object Editable = null, object Notify = null,
            object Converter = null, object AddToMru = null, object Local = null, object CorruptLoad = null)
        {
            var book = new Workbook(app, Path.GetFullPath(Filename), ReadOnly is bool readOnly && readOnly);
            List.Add(book);
            return book;
        }

        public IEnumerator GetEnumerator() => List.ToArray().GetEnumerator();
    }

    internal static class Com
    {
        /// <summary>The error Excel raises for a call it cannot carry out (HRESULT 0x800A03EC).</summary>
        internal static COMException Error(string message) => new COMException(message, unchecked((int)0x800A03EC));

        /// <summary>The error of a collection asked for an item it does not hold (DISP_E_BADINDEX).</summary>
        internal static COMException BadIndex(object index) => new COMException("Invalid index: " + index, unchecked((int)0x8002000B));

        internal static bool IsMissing(object o) => o == null || o is Missing;
    }
}
