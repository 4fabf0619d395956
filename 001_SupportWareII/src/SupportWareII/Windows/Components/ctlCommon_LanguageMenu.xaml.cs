/*
 * Builds a language menu from the resource manager's available language IDs and lets the user
 * switch the UI language. The constructor adds one sub-item per ID and keeps that ID in the item's
 * Tag. LoadResource runs on Loaded and sets each caption from resources, checking the current
 * language. Clicking an item stores the ID in the app settings, saves them, sets
 * ResManager.LangId, and then asks the hosting window to reload its resources.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Brasanor.Zalvinia.MultiLanguage;
using Brasanor.Zalvinia.MultiLanguage.Component;
using SupportWareII.Common.Manager;
using SupportWareII.SysCond.Extentions;
namespace SupportWareII.Windows.Components
{
    /// <summary>
    /// ctlCommon_LanguageMenu.xaml の相互作用ロジック
    /// </summary>
    public partial class ctlCommon_LanguageMenu : UserControl, IMLangComponent
    {
        #region コンストラクタ

        /// <summary>
        /// ctlCommon_LanguageMenu
        /// </summary>
        public ctlCommon_LanguageMenu()
        {
            this.InitializeComponent();

            // 利用可能な言語をメニュー項目にする (Tag に言語ID)
            var miLanguage = this.menuLang.Items[0] as MenuItem;
            // The new items get no Header here, so they have no caption until LoadResource fills
            // them in. The E_LanguageId value in each Tag is cast back by MenuItem_Click and
            // LoadResource.
            ResManager.AvailableIDList.ForEach(id => miLanguage.Items.Add(new MenuItem() { Tag = id }));
        }

        #endregion

        #region イベント

        /// <summary>
        /// メニューLoadedイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Menu_Loaded(object sender, RoutedEventArgs e)
        {
            this.LoadResource();
        }

        /// <summary>
        /// 言語が変更されたら
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MenuItem_Click(object sender, RoutedEventArgs e)
        {
            // The cast relies on the clicked item being one of the sub-items created in the
            // constructor, whose Tag holds an E_LanguageId.
            var id = (E_LanguageId)(sender as MenuItem).Tag;
            var manager = SettingManager.GetInstance();
            manager.AppSettingData.LanguageId = id;  //モデル設定を言語変更
            manager.SaveSetting();    //設定ファイルに保存
            // The setting is saved first and LangId is changed before the window reload, so the
            // reload reads strings for the newly chosen language.
            ResManager.LangId = id;
            MultiLangTool.CallLoadResource(Window.GetWindow(this)); //親の再描画
        }

        #endregion

        #region IMLangComponentメンバ

        /// <summary>
        /// フォント管理クラスで管理対象になるか
        /// </summary>
        public bool IsFontManagerChange
        {
            // The getter always returns true and the setter ignores its value, so this menu always
            // stays under font management.
            get { return true; }
            set { }
        }

        /// <summary>
        /// 自分自身のリソースを読み込む
        /// </summary>
        public void LoadResource()
        {
            //言語 メニュー
            var miLanguage = this.menuLang.Items[0] as MenuItem;
            // The top item's own Tag is used as the resource key. The "(_L)" suffix makes L the
            // WPF access key for the menu.
            miLanguage.Header = ResManager.GetString(miLanguage.Tag.ToString()) + "(_L)";
            miLanguage.Items
                    .Cast<MenuItem>()     //Object
                    .ToList<MenuItem>()   //List(Of MenuItem)
                    .ForEach(o =>
                    {
                        var id = (E_LanguageId)o.Tag;
                        // Only the item whose ID equals the current ResManager.LangId is checked,
                        // and all others are unchecked.
                        o.IsChecked = id == ResManager.LangId;
                        o.Header = ResManager.GetString(id.ToResKey());
                    });
        }

        #endregion
    }
}
