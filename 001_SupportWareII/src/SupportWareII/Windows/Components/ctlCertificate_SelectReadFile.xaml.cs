/*
 * Lets the user pick the source for certificate data: a Surfcom data entry, a .txt file from a
 * folder, or measurement settings only. InitData fills the Surfcom list from the machine's memory
 * save status. The text list is refilled from the folder box on load, after browsing, on focus
 * loss and on Enter. Radio button choices clear both list selections. List selection changes and
 * the settings-only choice are reported to parent elements as bubbling routed events. Callers read
 * the result through SurfcomData, GetSurfcomDataId and GetTextFileName.
 */
namespace SupportWareII.Windows.Components
{
    using System;
    using SupportWareII.Common.Controller;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Forms;
    using SupportWareII.Common.Interface;
    using SupportWareII.Common.Data;
    using SupportWareII.SysCond.Exceptions;

    /// <summary>
    /// 成績書データ読み込みのUserControl
    /// </summary>
    public partial class ctlCertificate_SelectReadFile : AbsEditControl
    {
        #region イベント

        /// <summary>
        /// Surfcomデータ選択状態が変更時に呼ばれる処理を登録するイベント
        /// </summary>
        public static readonly RoutedEvent StateChanged_SFLEXDATA_Event =
        EventManager.RegisterRoutedEvent("StateChanged_SFLEXDATA", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ctlCertificate_SelectReadFile));

        /// <summary>
        /// Surfcomデータ選択状態が変更時に呼ばれる処理を登録するイベント
        /// </summary>
        public event RoutedEventHandler StateChanged_SFLEXDATA
        {
            // Because the strategy is Bubble, handlers attached to this control or to any ancestor
            // receive the event.
            add  { this.AddHandler(StateChanged_SFLEXDATA_Event, value); }
            remove  { this.RemoveHandler(StateChanged_SFLEXDATA_Event, value); }

        }
        /// <summary>
        /// 測定条件設定のみ選択状態が変更時に呼ばれる処理を登録するイベント
        /// </summary>
        public static readonly RoutedEvent StateChanged_SettingOnly_Event =
        EventManager.RegisterRoutedEvent("StateChanged_SettingOnly", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ctlCertificate_SelectReadFile));

        /// <summary>
        /// 測定条件設定のみ選択状態が変更時に呼ばれる処理を登録するイベント
        /// </summary>
        public event RoutedEventHandler StateChanged_SettingOnly
        {
            add  { this.AddHandler(StateChanged_SettingOnly_Event, value); }
            remove  { this.RemoveHandler(StateChanged_SettingOnly_Event, value); }
        }
        /// <summary>
        /// テキストデータ選択状態が変更時に呼ばれる処理を登録するイベント
        /// </summary>
        public static readonly RoutedEvent StateChanged_TextData_Event =
        EventManager.RegisterRoutedEvent("StateChanged_TextData", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ctlCertificate_SelectReadFile));

        /// <summary>
        /// テキストデータ選択状態が変更時に呼ばれる処理を登録するイベント
        /// </summary>
        public event RoutedEventHandler StateChanged_TextData
        {
            add  { this.AddHandler(StateChanged_TextData_Event, value); }
            remove  { this.RemoveHandler(StateChanged_TextData_Event, value); }
        }

        /// <summary>
        /// イベント発生時にこのメソッドを呼び出すことでPropertyChangedEvent に登録されたメソッドが発火する
        /// </summary>
        /// <param name="routedEvent"></param>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RaiseStateChanged(RoutedEvent routedEvent, object sender, EventArgs e)
        {
            // sender and e are not used; the event is raised from this control with a fresh
            // RoutedEventArgs, so handlers see this control as the source.
            RaiseEvent(new RoutedEventArgs(routedEvent));
        }

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="ctlCertificate_SelectReadFile"/> class.
        /// </summary>
        public ctlCertificate_SelectReadFile()
        {
            this.InitializeComponent();
        }

        // ------------------------------------------------------------------------------
        #region 公開プロパティ
        // ------------------------------------------------------------------------------

        /// <summary>
        /// Surfcomデータプロパティ
        /// </summary>
        public int? SurfcomData
        {
            get
            {
                // Returns null when the list is hidden, when nothing is selected, or when the
                // selected value does not parse as an int.
                if (this.lstSurfcomData.Visibility == Visibility.Visible)
                {
                    if (this.lstSurfcomData.SelectedValue == null) return null;
                    var result = 0;
                    if (int.TryParse(this.lstSurfcomData.SelectedValue.ToString(), out result)) return result;
                }
                return null;
            }
        }
        #endregion

        #region メソッド
        // ------------------------------------------------------------------------------
        #region Event Handler
        // ------------------------------------------------------------------------------
        #region Loaded
        /// <summary>
        /// UserControl Loadedイベント
        /// </summary>
        /// <param name="sender">イベント発生元オブジェクト</param>
        /// <param name="e">イベント初期化に渡されたデータ</param>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Fills the text file list from whatever folder path is in the box when the control
            // loads.
            this.SetTextFiles();
        }
        #endregion

        #region BrowseButton_Click

        /// <summary>
        /// BrowseButton_Clickイベント
        /// </summary>
        /// <param name="sender">イベント発生元オブジェクト</param>
        /// <param name="e">イベント初期化に渡されたデータ</param>
        private void BrowseButton_Click(object sender, RoutedEventArgs e)
        {
            using (var browseDlg = new FolderBrowserDialog())
            {
                // 以前選択したフォルダパスを表示
                browseDlg.SelectedPath = this.txtFolderPath.Text;

                // フォルダ選択する
                var resultFolderBrowseDlg = browseDlg.ShowDialog();

                // Cancelling the dialog leaves the path and the file list unchanged.
                if (resultFolderBrowseDlg == System.Windows.Forms.DialogResult.OK)
                {
                    // フォルダパス設定
                    this.txtFolderPath.Text = browseDlg.SelectedPath;

                    // Pushes the new path to the bound source at once instead of waiting for the
                    // binding's own update trigger; without a binding, the text stays local to the
                    // box.
                    var bindingExpression = this.txtFolderPath.GetBindingExpression(System.Windows.Controls.TextBox.TextProperty);

                    if (bindingExpression != null)
                    {
                        // 更新を設定
                        bindingExpression.UpdateSource();
                    }

                    // テキストファイル設定する
                    this.SetTextFiles();
                }
            }
        }
        #endregion

        #region txtFolderPath_LostFocus
        /// <summary>
        /// txtFolderPath_LostFocusイベント
        /// </summary>
        /// <param name="sender">イベント発生元オブジェクト</param>
        /// <param name="e">イベント初期化に渡されたデータ</param>
        private void txtFolderPath_LostFocus(object sender, RoutedEventArgs e)
        {
            // テキストファイル設定する
            this.SetTextFiles();
        }
        #endregion

        #region txtFolderPath_KeyDown
        /// <summary>
        /// txtFolderPath_KeyDownイベント
        /// </summary>
        /// <param name="sender">イベント発生元オブジェクト</param>
        /// <param name="e">イベント初期化に渡されたデータオブジェクト</param>
        private void txtFolderPath_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Only the Return key refreshes the list; other keys just edit the text.
            if (e.Key == System.Windows.Input.Key.Return)
            {
                // テキストファイル設定する
                this.SetTextFiles();
            }
        }
        #endregion

        #region 測定条件設定のみChecked
        /// <summary>
        /// 測定条件設定のみChecked        
        /// </summary>
        /// <param name="sender">イベント発生元オブジェクト</param>
        /// <param name="e">イベント初期化に渡されたデータ</param>
        private void rdoOnlySetting_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            var rdo = (MLangRadioButton)sender;
            // Ignores a null or false checked state, so only a real check clears the lists and
            // raises the event.
            if (!rdo.IsChecked.HasValue || !rdo.IsChecked.Value) return;
            // When an item was selected, clearing the lists may itself raise SelectionChanged, and
            // so the Surfcom or text data events.
            this.ListDataUnselectAll();
            // Only the settings-only choice raises its own event; the text and Surfcom radio
            // handlers just clear the selections.
            this.RaiseStateChanged(StateChanged_SettingOnly_Event, sender, e); 
        }
        #endregion

        #region テキストデータChecked
        /// <summary>
        /// テキストデータChecked        
        /// </summary>
        /// <param name="sender">イベント発生元オブジェクト</param>
        /// <param name="e">イベント初期化に渡されたデータ</param>
        private void rdoTextData_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            var rdo = (MLangRadioButton)sender;
            if (!rdo.IsChecked.HasValue) return;
            if (!rdo.IsChecked.Value) return;
            this.ListDataUnselectAll();
        }
        #endregion

        #region Surfcomデータ読み込みChecked
        /// <summary>
        /// Surfcomデータ読み込みChecked
        /// </summary>
        /// <param name="sender">イベント発生元オブジェクト</param>
        /// <param name="e">イベント初期化に渡されたデータ</param>
        private void rdoSurfcomData_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            var rdo = (MLangRadioButton)sender;
            if (!rdo.IsChecked.HasValue) return;
            if (!rdo.IsChecked.Value) return;
            // Switching to Surfcom data drops any earlier list selection, so the user must pick an
            // entry again.
            this.ListDataUnselectAll();
        }
        #endregion
        #endregion

        #region 公開メソッド
        // ------------------------------------------------------------------------------
        #region SurfcomData
        /// <summary>
        /// Surfcomデータ選択状態が変更時に呼ばれる
        /// </summary>
        /// <param name="sender">イベント発生元オブジェクト</param>
        /// <param name="e">イベント初期化に渡されたデータ</param>
        private void lstSurfcomData_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // Raised on any change, including the deselection caused by ListDataUnselectAll.
            this.RaiseStateChanged(StateChanged_SFLEXDATA_Event, sender, e);                
        }
        #endregion

        #region テキストデータ選択状態変更
        /// <summary>
        /// テキストデータ選択状態変更時呼ばれる
        /// </summary>
        /// <param name="sender">イベント発生元オブジェクト</param>
        /// <param name="e">イベント初期化に渡されたデータ</param>
        private void lstTextData_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // 選択解除 (null) は設定に書き戻さない
            var bindingExpression = this.lstTextData.GetBindingExpression(System.Windows.Controls.ListBox.SelectedItemProperty);
            // Only a non-null selection is written back to the bound source.
            if (bindingExpression != null && this.lstTextData.SelectedItem != null) bindingExpression.UpdateSource();
            // Raised even on deselection, although the binding is left unchanged in that case.
            this.RaiseStateChanged(StateChanged_TextData_Event, sender, e);               
        }

        #endregion

        #region コントロール初期化
        /// <summary>
        /// コントロール初期化
        /// </summary>
        /// <param name="oPhysicalMachine">PhysicalMachineクラス</param>
        public void InitData(PhysicalMachine oPhysicalMachine)
        {
            // Only the Surfcom list is set up here; the text list is filled separately from the
            // folder path.
            this.InitSurfcomList(oPhysicalMachine);
        }

        /// <summary>
        /// Surfcomリストを表示する
        /// </summary>
        /// <param name="oPhysicalMachine">PhysicalMachineクラス</param>
        private void InitSurfcomList(PhysicalMachine oPhysicalMachine)
        {
            try
            {
                var machine = oPhysicalMachine.Machine;
                var dao = oPhysicalMachine.Dao;
                // A dictionary from Surfcom data key to a flag; only keys whose flag is true are
                // listed.
                var dicSurfcom = machine.MeasData.GetMemorySaveStatus(dao);

                // Replaces the whole item source, so any previous selection is lost.
                this.lstSurfcomData.ItemsSource = dicSurfcom.Where(o => o.Value == true).Select(o => o.Key).ToList();
            }
            catch (SupportWareErrorException oex)
            {
                // Shows the error and hides the Surfcom radio button; the list keeps its previous
                // items. Other exception types propagate to the caller.
                oex.ShowMessage();
                this.rdoSurfcomData.Visibility = Visibility.Hidden;
                return;
            }
        }
        #endregion

        #region リスト選択取得
        /// <summary>
        /// 選択したSurfcomデータIDを返す
        /// </summary>        
        /// <returns>選択したSurfcomデータID</returns>
        public int GetSurfcomDataId()
        {
            // Returns -1 when nothing is selected; unlike SurfcomData, it ignores visibility, and
            // int.Parse throws on a non-numeric value.
            if (this.lstSurfcomData.SelectedIndex < 0) return -1;
            return int.Parse(this.lstSurfcomData.SelectedValue.ToString());
        }

        /// <summary>
        /// 選択したテキストデータファイル名を返す
        /// </summary>        
        /// <returns>選択したテキストデータファイル名</returns>
        public string GetTextFileName()
        {
            // An empty string signals that no text file is selected.
            if (this.lstTextData.SelectedIndex < 0) return string.Empty;

            return this.txtFolderPath.Text + "\\" + this.lstTextData.SelectedValue.ToString();
        }
        #endregion
        #endregion

        #region 非公開メソッド
        // ------------------------------------------------------------------------------
        #region SetTextFiles
        /// <summary>
        /// テキストファイル設定する
        /// </summary>
        private void SetTextFiles()
        {
            // A missing folder clears the list instead of letting GetFiles throw.
            if (!System.IO.Directory.Exists(this.txtFolderPath.Text))
            {
                this.lstTextData.ItemsSource = null;
                return;
            }

            // The text must already be a full path as written, apart from letter case; a relative
            // entry such as Data resolves against the working directory to a different FullName,
            // so the list is cleared.
            if (!new System.IO.DirectoryInfo(this.txtFolderPath.Text).FullName.Equals(this.txtFolderPath.Text, StringComparison.OrdinalIgnoreCase))
            {
                this.lstTextData.ItemsSource = null;
                return;
            }

            // Lists only file names, not paths, and only from the top level; GetTextFileName
            // rebuilds the full path from the folder box.
            this.lstTextData.ItemsSource = System.IO.Directory.GetFiles(this.txtFolderPath.Text, "*.txt", System.IO.SearchOption.TopDirectoryOnly).Select(o => System.IO.Path.GetFileName(o)).ToList();
        }
        #endregion

        #region リストアイテム選択解除
        /// <summary>
        /// リストアイテム選択解除
        /// </summary>
        private void ListDataUnselectAll()
        {
            // Clears both lists whichever radio button was chosen, so no stale selection from
            // another source remains.
            this.lstSurfcomData.UnselectAll();
            this.lstTextData.UnselectAll();
        }
        #endregion

        #endregion
        #endregion
    }
}
