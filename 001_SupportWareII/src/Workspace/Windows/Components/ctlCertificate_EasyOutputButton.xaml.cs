using Brasanor.Zalvinia.MultiLanguage;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using System.Windows.Media.Animation;
using DataCore;
using DataCore.Adapter;
using DataCore.Data;
using Brasanor.Zalvinia.Log;
using Brasanor.TestConductor.AbsDataRelationManager;
using System.Xml.Serialization;
using System.Windows.Threading;
using Brasanor.Zalvinia.Attributes;
using SupportWareII.ModuleCommon.ControlElement;
using SupportWareII.Common.PluginDefine;
using SupportWareII.ModuleCommon;
using SupportWareII.Result.Common;
using SupportWareII.SysCond.Common;
using System.Security.Cryptography.X509Certificates;
using SupportWareII.ModuleCommon.Common;


namespace SupportWareII.Windows.Components
{
    /// <summary>
    /// ctlCertificate_EasyOutputButton.xaml の相互作用ロジック
    /// </summary>
    public partial class ctlCertificate_EasyOutputButton : UserControl
    {
        public ctlCertificate_EasyOutputButton()
        {
            InitializeComponent();
        }
    }
}
