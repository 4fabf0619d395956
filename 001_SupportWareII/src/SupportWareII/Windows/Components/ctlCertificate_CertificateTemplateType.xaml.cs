/*
 * A WPF user control that fills a combo box with the names of template files found in the
 * configured template folder and reports selection changes as a bubbling routed event. The public
 * InitComboBoxItems must run first; it fills the list from files whose extension matches the
 * report settings. On each selection, AllowCharCurves is recomputed from the chosen file name, and
 * only then is SelectionChanged raised, so handlers can read the updated flag. The private
 * overload instead takes the extension from application settings and shows errors rather than
 * throwing them.
 */
using SupportWareII.Common.Manager;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using SupportWareII.SysCond.Exceptions;
using Brasanor.Zalvinia.MultiLanguage;

namespace SupportWareII.Windows.Components
{
    /// <summary>
    /// ctlCertificate_CertificateTemplateType.xaml の相互作用ロジック
    /// </summary>
    public partial class ctlCertificate_CertificateTemplateType : AbsEditControl
    {
        #region Declaration
        /// <summary>
        /// Bubbling strategy lets parent elements handle selection changes without a direct
        /// reference to this control.
        /// </summary>
        public static readonly RoutedEvent SelectionChangedEvent = EventManager.RegisterRoutedEvent("SelectionChanged", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ctlCertificate_CertificateTemplateType));
        /// <summary>
        /// Stays false until the first selection, then is updated before SelectionChanged is
        /// raised.
        /// </summary>
        public bool AllowCharCurves { get; private set; }

        public string TemplateFilename
        {
            // Yields an empty string rather than null when nothing is selected.
            get { return (this.cmbCertificateFormat.SelectedValue ?? string.Empty).ToString(); }
        }

        public List<string> TemplateList
        {
            // Null until an InitComboBoxItems overload assigns the list, since casting a null
            // ItemsSource gives null.
            get { return (List<string>)this.cmbCertificateFormat.ItemsSource; }
        }

        /// <summary>
        /// プロパティフィールド
        /// </summary>
        private Dictionary<string, System.Drawing.Image> moImages = new Dictionary<string, System.Drawing.Image>();
        #endregion

        #region Constructor
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ctlCertificate_CertificateTemplateType()
        {
            InitializeComponent();
        }
        #endregion

        #region Events
        private void cmbCertificateFormat_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Skips changes that only remove a selection, such as when ItemsSource is replaced.
            if (e.AddedItems.Count == 0) return;

            // Items are bare file names, so this gives a value such as "Cert.xlsx".
            string selectedValue = e.AddedItems[0].ToString();

            //選択され値により出力設定の特性曲線を選択可能にする
            ProductOutputItemCharaCurveEnable(selectedValue);

            //SelectionChangedイベント呼び出し
            Raise(SelectionChangedEvent);
        }

        /// <summary>
        /// SelectionChanged イベント時
        /// </summary>
        public event RoutedEventHandler SelectionChanged
        {
            add { AddHandler(SelectionChangedEvent, value); }
            remove { RemoveHandler(SelectionChangedEvent, value); }
        }

        /// <summary>
        /// イベント発生処理
        /// </summary>
        /// <param name="routedEvent">イベント</param>
        private void Raise(RoutedEvent routedEvent)
        {
            RoutedEventArgs args = new RoutedEventArgs(routedEvent);
            // The control itself becomes the event source seen by handlers.
            this.RaiseEvent(args);
        }
        #endregion

        /// <summary>
        /// テンプレート用のコンボボックスのアイテム（ファイル名称）を表示した結果設定より取得するメソッド
        /// </summary>
        /// <param name="oSettings">表示した結果の設定情報</param>
        public void InitComboBoxItems(Common.Data.Report.ReportSettings oSettings)
        {
            SettingManager oInstance = SettingManager.GetInstance();

            // Returns before touching the file system so the designer can render the control.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            string sOutputFolder = oInstance.GetTemplateFolder();

            if (!Directory.Exists(sOutputFolder))
            {
                throw new SupportWareErrorException("E10016");
            }

            //証明項目設定画面と共通の設定項目にする
            string sExtention = oSettings.ExcelExtention;

            // Only the folder's top level is searched, and the extension match is exact and
            // includes the dot: ".xlsx" matches "A.xlsx" but not "B.XLSX" or "C.xls".
            List<string> lstTemps = Directory.GetFiles(sOutputFolder)
                                    .Where(o => Path.GetExtension(o) == sExtention)
                                    .Select(o => new FileInfo(o).Name).ToList();
            // A folder with no matching templates is reported with the same error code as a
            // missing folder.
            if (lstTemps.Count == 0)
            {
                throw new SupportWareErrorException("E10016");
            }

            // Replaces any list set earlier, discarding the previous items.
            cmbCertificateFormat.ItemsSource = lstTemps;
        }

        /// <summary>
        /// テンプレート用のコンボボックスのアイテム（ファイル名称）をアプリケーション設定より取得するメソッド
        /// </summary>
        private void InitComboBoxItems()
        {
            SettingManager oInstance = SettingManager.GetInstance();

            if (DesignerProperties.GetIsInDesignMode(this)) return;
            // Errors here are shown to the user instead of propagating, and unlike the public
            // overload an empty result is not treated as an error.
            try
            {
                string sOutputFolder = oInstance.GetTemplateFolder();
                if (!Directory.Exists(sOutputFolder))
                {
                    throw new SupportWareErrorException("E10016");
                }

                string sExtention = oInstance.AppSettingData.TemplateFileExtention;
                cmbCertificateFormat.ItemsSource = Directory.GetFiles(sOutputFolder)
                                                            .Where(o => Path.GetExtension(o) == sExtention)
                                                            .Select(o => new FileInfo(o).Name).ToList();
            }
            catch (SupportWareErrorException ex)
            {
                ex.ShowMessage();
            }
        }

        /// <summary>
        /// コンボボックスの値選択の変更に値により出力設定のチェックボックスの特性曲線を出すメソッド
        /// </summary>
        /// <param name="selectedValue"></param>
        private void ProductOutputItemCharaCurveEnable(string selectedValue)
        {
            List<string> lstProductOutputItemCurveEnable = SettingManager.GetInstance().AppSettingData.FileBase_AllowedCharaCurve;

            // The extension is dropped before comparison, so "Cert.xlsx" is checked as "Cert".
            string sFilename = Path.GetFileNameWithoutExtension(selectedValue);

            // Requires an exact, case-sensitive match against an entry in the allowed list.
            AllowCharCurves = lstProductOutputItemCurveEnable.Any(o => o == sFilename);
        }
    }
}
