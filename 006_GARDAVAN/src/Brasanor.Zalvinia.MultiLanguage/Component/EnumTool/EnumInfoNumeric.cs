/*
 * Builds list entries that show an enum member by its integer value with an optional unit suffix,
 * instead of by a translated word. GetList creates one entry per member, stores the integer text
 * as the design value and gives every entry the same unit resource key. Design and DisplayWord
 * each append the unit text, looked up through ResManager on every read. ResKey returns an empty
 * string, so code that reads resource keys from IEnumInfo gets nothing from these entries.
 */
using System;
using System.Collections.Generic;

namespace Brasanor.Zalvinia.MultiLanguage.Component.EnumTool
{
    /// <summary>
    /// Enumクラスのリスト情報を作成します。
    /// </summary>
    public class EnumInfoNumeric : IEnumInfo
    {
        #region private メンバー

        /// <summary>単位のリソースキー</summary>
        private readonly string msUnitResKey;
        /// <summary>プロパティDesignのメンバー</summary>
        private readonly string msDesign;
        /// <summary>プロパティValueのメンバー</summary>
        private readonly object meValue;
        #endregion

        #region private コンストラクタ

        /// <summary>
        /// クラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="sUnitResKey">単位のリソースキー</param>
        /// <param name="sDesign">設計で決められる値</param>
        /// <param name="eValue">設定される値</param>
        private EnumInfoNumeric(string sUnitResKey, string sDesign, object eValue)
        {
            msUnitResKey = sUnitResKey;
            msDesign = sDesign;
            meValue = eValue;
        }
        #endregion

        #region IEnumInfo メンバ

        /// <summary>
        /// 設計で決められる値を取得します。
        /// </summary>
        public string Design
        {
            get
            {
                string sDesign = msDesign;
                // A null or empty unit key returns the bare design value, e.g. "10". A unit key
                // whose text is "mm" gives "10mm".
                if (!string.IsNullOrEmpty(msUnitResKey))
                {
                    sDesign += ResManager.GetString(msUnitResKey);
                }
                return sDesign;
            }
        }

        /// <summary>
        /// 表示する文字列を取得します。リソースから取得されます。
        /// </summary>
        public string DisplayWord
        {
            get
            {
                // The cast unboxes the stored enum as int, so this works only for enums whose
                // underlying type is int; for a member with value 10 and unit text "mm" the word
                // is "10mm".
                string sWord = ((int)meValue).ToString();
                if (!string.IsNullOrEmpty(msUnitResKey))
                {
                    sWord += ResManager.GetString(msUnitResKey);
                }
                return sWord;
            }
        }

        /// <summary>
        /// 設定される値を取得します。
        /// </summary>
        public object Value
        {
            get
            {
                return meValue;
            }
        }

        /// <summary>
        /// リソースキーを取得します。
        /// </summary>
        public string ResKey
        {
            get
            {
                // 使用しない
                return string.Empty;
            }
        }
        #endregion

        #region static メソッド

        /// <summary>
        /// 指定したクラスを元に<see cref="EnumInfoNumeric"/>クラスのリストを作成します。
        /// </summary>
        /// <param name="oEnumType">作成を行うEnumクラスの型</param>
        /// <param name="sUnitResKey">単位のリソースキー</param>
        /// <returns><see cref="EnumInfoNumeric"/>クラスのリスト</returns>
        public static List<IEnumInfo> GetList(Type oEnumType, string sUnitResKey)
        {
            if (oEnumType != null && oEnumType.IsEnum)
            {
                List<IEnumInfo> oList = new List<IEnumInfo>();

                Array oValues = System.Enum.GetValues(oEnumType);
                foreach (object oValue in oValues)
                {
                    // The same int cast is applied while building the list, so GetList needs an
                    // int-backed enum. Each entry's design value is the member's integer text,
                    // e.g. "10", and the unit key is shared unchanged by all entries.
                    oList.Add(new EnumInfoNumeric(sUnitResKey, ((int)oValue).ToString(), oValue));
                }

                return oList;
            }

            throw new ArgumentException("EnumInfoNumeric.GetList argument is not kinds of enum.");
        }

        #endregion
    }
}
