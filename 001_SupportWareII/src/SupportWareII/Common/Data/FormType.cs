/*
 * Lists the five kinds of form the application distinguishes between.
 */
namespace SupportWareII.Common.Data
{
    /// <summary>
    /// フォームの種類
    /// </summary>
    public enum E_FormType
    {
        MainForm,
        ImportForm,
        ExportForm,
        ReportSettingForm,
        CreateTextForm
    }
}
