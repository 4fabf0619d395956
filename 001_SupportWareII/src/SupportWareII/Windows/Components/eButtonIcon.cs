/*
 * Index numbers for button icons, running from 0 for OK to 10 for Folder.
 */
using System.Windows;
using System.Windows.Controls;

namespace SupportWareII.Windows.Components
{
    /// <summary>
    /// ボタンアイコンインデックス
    /// </summary>
    public enum eButtonIcon
    {
        OK = 0,
        Cancel = 1,
        Add = 2,
        Delete = 3,
        Setting = 4,
        Update = 5,
        Document = 6,
        Power = 7,
        Import = 8,
        Export = 9,
        Folder = 10,
    }
}
