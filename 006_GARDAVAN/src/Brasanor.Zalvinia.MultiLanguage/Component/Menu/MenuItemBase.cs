/*
 * Abstract base for menu items that carry the keys MenuTool needs to fill in their text: a caption
 * resource key, a hot-key letter, a tooltip resource key and a log key. The four-argument
 * constructor sets the keys once and they are only read afterwards. The parameterless constructor
 * leaves them null, which MenuTool treats as absent. Subclasses supply ExecuteCommand, and SetText
 * and SetTooltipText are the calls MenuTool makes to apply looked-up strings.
 */
using System.Windows.Forms;

namespace Brasanor.Zalvinia.MultiLanguage.Component.Menu
{
    /// <summary>
    /// メニューバー用のベースとなるクラスです。
    /// </summary>
    public abstract class MenuItemBase : ToolStripMenuItem, IMenu
    {
        #region インスタンス宣言

        /// <summary>プロパティResKeyのためのフィールド</summary>
        private string msReskey;

        /// <summary>プロパティHotKeyのためのフィールド</summary>
        private string msHotKey;

        /// <summary>プロパティTooltipReskeyのためのフィールド</summary>
        private string msTooltipReskey;

        /// <summary>プロパティInfoLogKeyのためのフィールド</summary>
        private string msInfoLogKey;

        #endregion

        #region abstract 仮想関数

        /// <summary>
        /// メニューが選択された際にイベント処理を実行します。
        /// </summary>
        /// <param name="sender">メニューアイテム</param>
        public abstract void ExecuteCommand(object sender);

        #endregion

        #region 公開関数

        /// <summary>
        /// <see cref="MenuItemBase"/>のインスタンスを初期化します。
        /// </summary>
        public MenuItemBase()
        {
        }

        /// <summary>
        /// <see cref="MenuItemBase"/>のインスタンスを初期化します。
        /// </summary>
        /// <param name="sResKey">表示用のWord Key</param>
        /// <param name="sHotKey">ホットキー</param>
        /// <param name="sTooltipReskey">ツールチップのリソースキー</param>
        /// <param name="sInfoLogKey">ログ用のキー</param>
        public MenuItemBase(string sResKey, string sHotKey, string sTooltipReskey, string sInfoLogKey)
        {
            // Stored as given; nothing here looks them up, so the caption and tooltip change only
            // when MenuTool applies them.
            msReskey = sResKey;
            msHotKey = sHotKey;
            msTooltipReskey = sTooltipReskey;
            msInfoLogKey = sInfoLogKey;
        }

        #endregion

        #region IMenu メンバー

        /// <summary>
        /// リソースのキー名を取得します。
        /// </summary>
        public string ResKey
        {
            get
            {
                return msReskey;
            }
        }

        /// <summary>
        /// ホット キーを取得します。
        /// </summary>
        public string HotKey
        {
            get
            {
                return msHotKey;
            }
        }

        /// <summary>
        /// ツールチップのリソースキーを取得します。。
        /// </summary>
        public string TooltipReskey
        {
            get
            {
                return msTooltipReskey;
            }
        }

        /// <summary>
        /// ログのキー名を取得します。
        /// </summary>
        public string InfoLogKey
        {
            get
            {
                // MenuTool does not read this key.
                return msInfoLogKey;
            }
        }

        /// <summary>
        /// Textの文字の設定を行います。
        /// </summary>
        /// <param name="sText">Textの文字</param>
        public void SetText(string sText)
        {
            // Replaces the item's whole Text, including any accelerator marker the caller built
            // into the string.
            Text = sText;
        }

        /// <summary>
        /// Tooltipの文字の設定を行います。
        /// </summary>
        /// <param name="sText">Textの文字</param>
        public void SetTooltipText(string sText)
        {
            // Sets the tooltip text only; the caption is left unchanged.
            ToolTipText = sText;
        }
        #endregion IMenuStrip メンバー
    }
}
