/*
 * Code-behind for an AbsEditControl-derived auto-print control; its constructor only loads the
 * XAML-defined layout and declares no further members.
 */
using System.Windows;
using System.Windows.Controls;

namespace SupportWareII.Windows.Components
{
    /// <summary>
    /// ctlCertificate_AutoPrint.xaml の相互作用ロジック
    /// </summary>
    public partial class ctlCertificate_AutoPrint : AbsEditControl
    {
        public ctlCertificate_AutoPrint()
        {
            InitializeComponent();
        }
    }
}
