using System.Windows;
using System.Windows.Controls;

namespace SupportWareII.Windows.Components
{
    /// <summary>
    /// Interação lógica para ctlCertificate_AutoPrint.xaml
    /// </summary>
    public partial class ctlCertificate_AutoPrint : AbsEditControl
    {
        public ctlCertificate_AutoPrint()
        {
            InitializeComponent();
        }
    }
}
