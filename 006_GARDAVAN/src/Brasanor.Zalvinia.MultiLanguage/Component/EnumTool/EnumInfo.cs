/*
 * Turns each member of an enum type into a list entry holding a resource key, a design value and
 * the boxed enum value, for binding to list controls through IEnumInfo. GetList is the only way to
 * build entries, since the constructor is private. It uses the member's EnumResKeyAttribute when
 * one is present and falls back to the member name otherwise. DisplayWord resolves the resource
 * key through ResManager on each read, so the shown text follows the current lookup.
 */
using System;
using System.Collections.Generic;
using Brasanor.Zalvinia.Attributes;

namespace Brasanor.Zalvinia.MultiLanguage.Component.EnumTool
{
    /// <summary>
    /// Enumクラスのリスト情報を作成します。
    /// </summary>
    public class EnumInfo : IEnumInfo
    {
        #region private メンバー

        /// <summary>プロパティResKeyのメンバー</summary>
        private readonly string msResKey;

        /// <summary>プロパティDesignのメンバー</summary>
        private readonly string msDesign;

        /// <summary>プロパティValueのメンバー</summary>
        private readonly object meValue;

        #endregion

        #region private コンストラクタ

        /// <summary>
        /// クラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="sResKey">リソースキー</param>
        /// <param name="sDesign">設計で決められる値</param>
        /// <param name="eValue">設定される値</param>
        private EnumInfo(string sResKey, string sDesign, object eValue)
        {
            msResKey = sResKey;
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
                return msDesign;
            }
        }

        /// <summary>
        /// 表示する文字列を取得します。リソースから取得されます。
        /// </summary>
        public string DisplayWord
        {
            get
            {
                return ResManager.GetString(msResKey);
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
                return msResKey;
            }
        }

        #endregion

        #region static メソッド

        /// <summary>
        /// 指定したクラスを元に<see cref="EnumInfo"/>クラスのリストを作成します。
        /// </summary>
        /// <param name="oEnumType">作成を行うEnumクラスの型</param>
        /// <returns><see cref="EnumInfo"/>クラスのリスト</returns>
        public static List<IEnumInfo> GetList(Type oEnumType)
        {
            // A null type or a non-enum type skips the block and reaches the ArgumentException
            // below. An enum with no members returns an empty list.
            if (oEnumType != null && oEnumType.IsEnum)
            {
                List<IEnumInfo> oList = new List<IEnumInfo>();

                // Members are visited in the order Enum.GetValues returns them, which is sorted by
                // underlying value rather than by declaration order, so the list follows that
                // order.
                Array oValues = System.Enum.GetValues(oEnumType);
                foreach (object oValue in oValues)
                {
                    // The attribute is looked up from the boxed value. A null result means the
                    // member has no attribute and takes the name fallback.
                    EnumResKeyAttribute oEnumResKeyAttribute = EnumResKeyAttribute.GetResKeyAttribute(oValue);

                    string sResKey;
                    string sDesign;
                    if (oEnumResKeyAttribute != null)
                    {
                        // Attributeで定義された内容
                        sResKey = oEnumResKeyAttribute.ResKey;
                        sDesign = oEnumResKeyAttribute.Design;
                    }
                    else
                    {
                        // Example: a member named Large without the attribute gets "Large" as both
                        // its resource key and its design value.
                        sResKey = System.Enum.GetName(oEnumType, oValue);

                        // データがない場合はResKeyの値と同じ
                        sDesign = sResKey;
                    }

                    // The boxed enum value is stored as Value, so a control bound with ValueMember
                    // "Value" hands back the enum member itself as SelectedValue.
                    oList.Add(new EnumInfo(sResKey, sDesign, oValue));
                }

                return oList;
            }

            throw new ArgumentException("EnumInfo.GetList argument is not kinds of enum.");
        }

        #endregion
    }
}
