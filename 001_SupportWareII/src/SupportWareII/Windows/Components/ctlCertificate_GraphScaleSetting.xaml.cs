/*
 * Code-behind for an AbsEditControl that toggles two unit labels. The constructor loads the XAML
 * that creates lblUnitJP and lblUnit; SettingUnit then shows exactly one of them by mode, and
 * CollapsedUnit hides both.
 */
using Brasanor.Zalvinia.MultiLanguage;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using System.Windows.Media.Animation;
using Brasanor.Zalvinia.Log;
using System.Xml.Serialization;
using System.Windows.Threading;
using Brasanor.Zalvinia.Attributes;
using static SupportWareII.Common.PluginDefine;
using System.Security.Cryptography.X509Certificates;

namespace SupportWareII.Windows.Components
{
    /// <summary>
    /// ctlCertificate_GraphScaleSetting.xaml の相互作用ロジック
    /// </summary>
    public partial class ctlCertificate_GraphScaleSetting : AbsEditControl
    {
        public ctlCertificate_GraphScaleSetting()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Only E_JPMode.BRASANOR_J shows lblUnitJP; every other mode value takes the else branch
        /// and shows lblUnit. Collapsed, unlike Hidden, also frees the label's layout space.
        /// </summary>
        public void SettingUnit(E_JPMode oJPMode)
        {
            if (oJPMode == E_JPMode.BRASANOR_J)
            {
                lblUnitJP.Visibility = Visibility.Visible;
                lblUnit.Visibility = Visibility.Collapsed;
            }
            else
            {
                lblUnitJP.Visibility = Visibility.Collapsed;
                lblUnit.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Hides both labels; a later SettingUnit call makes one visible again.
        /// </summary>
        public void CollapsedUnit()
        {
            lblUnitJP.Visibility = Visibility.Collapsed;
            lblUnit.Visibility = Visibility.Collapsed;
        }
    }
}
