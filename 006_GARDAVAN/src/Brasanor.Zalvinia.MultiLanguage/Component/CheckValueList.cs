/*
 * Holds one entry of MLangCheckedListBox: its position in the list, a caller-chosen id, and the
 * resource key whose text is looked up whenever DisplayValue is read. MLangCheckedListBox creates
 * entries in the order items are added, so ListIndex matches the row's position in Items when
 * Items is filled only through ItemAdd.
 */
namespace Brasanor.Zalvinia.MultiLanguage.Component
{
    /// <summary>
    /// MLangCheckedListBoxのキー用のクラスです。
    /// </summary>
    internal class CheckValueList
    {
        #region private メンバー

        /// <summary>プロパティListIndexのメンバー</summary>
        private int miListIndex;

        /// <summary>プロパティIdのメンバー</summary>
        private int miId;

        /// <summary>リソースキー</summary>
        private string msResKey;

        #endregion

        #region internal コンストラクタ

        /// <summary>
        /// クラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="iListIndex">リストボックスのINDEX</param>
        /// <param name="iId">ユーザー定義ID</param>
        /// <param name="sResKey">リソースキー</param>
        internal CheckValueList(int iListIndex, int iId, string sResKey)
        {
            miListIndex = iListIndex;
            miId = iId;
            msResKey = sResKey;
        }
        #endregion

        #region internal フィールド

        /// <summary>
        /// 表示する文字列を取得します。リソースから取得されます。
        /// </summary>
        internal string DisplayValue
        {
            get
            {
                // The text is fetched through ResManager on every read rather than stored, so each
                // read reflects the lookup at that moment. The list box copies it into Items only
                // once, when the item is added.
                return ResManager.GetString(msResKey);
            }
        }

        /// <summary>
        /// リストボックスのINDEXを取得します。
        /// </summary>
        internal int ListIndex
        {
            get
            {
                return miListIndex;
            }
        }

        /// <summary>
        /// ユーザー定義IDを取得します。
        /// </summary>
        internal int Id
        {
            get
            {
                return miId;
            }
        }

        #endregion
    }
}
