// Stand-in for Microsoft Excel's interop assembly: the one Office type (Microsoft.Office.Core)
// that the report code uses. Excel is a host program that is not available here.
namespace Microsoft.Office.Core
{
    public enum MsoTriState
    {
        msoTrue = -1,
        msoFalse = 0,
    }
}
