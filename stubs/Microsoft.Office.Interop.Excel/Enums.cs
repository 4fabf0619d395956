// Stand-in for Microsoft Excel's interop assembly (Microsoft.Office.Interop.Excel).
// Excel is a host program that is not available here; this file holds only the enum values
// that the report code (011_SupportWareII) uses, with Excel's own numbers.
namespace Microsoft.Office.Interop.Excel
{
    public enum XlFileFormat
    {
        xlOpenXMLWorkbook = 51,
        xlOpenXMLWorkbookMacroEnabled = 52,
        xlExcel8 = 56,
    }

    public enum XlSaveAsAccessMode
    {
        xlNoChange = 1,
        xlExclusive = 3,
    }

    public enum XlReferenceStyle
    {
        xlA1 = 1,
    }

    public enum XlCellType
    {
        xlCellTypeLastCell = 11,
    }

    public enum XlAxisType
    {
        xlCategory = 1,
        xlValue = 2,
    }

    public enum XlAxisGroup
    {
        xlPrimary = 1,
    }

    public enum XlTickLabelPosition
    {
        xlTickLabelPositionHigh = -4127,
        xlTickLabelPositionLow = -4134,
        xlTickLabelPositionNextToAxis = 4,
        xlTickLabelPositionNone = -4142,
    }
}
