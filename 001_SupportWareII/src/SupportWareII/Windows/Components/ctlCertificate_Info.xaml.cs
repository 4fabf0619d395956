/*
 * Code-behind for an AbsEditControl that carries an IsReadOnly flag. The flag is a plain
 * auto-property, not a dependency property, so setting it raises no change notification and does
 * not by itself refresh bindings or the display.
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
    /// ctlCertificate_Info.xaml の相互作用ロジック
    /// </summary>
    public partial class ctlCertificate_Info : AbsEditControl
    {
        /// <summary>
        /// 読み取り専用か
        /// </summary>
        public bool IsReadOnly { get; set; }

        public ctlCertificate_Info()
        {
            // Builds the visual tree from the XAML; named elements are null until this runs.
            InitializeComponent();
        }
    }
}
