/*
 * Reads labels and resource keys attached to individual enum members through reflection. Fields
 * are marked with EnumLabelAttribute or EnumResKeyAttribute, and ToStringEnum, ToResKeyEnum or
 * GetResKeyAttribute then resolves a value to its member name, fetches that FieldInfo and reads
 * the first attribute of the requested type. Each lookup returns null instead of throwing when the
 * value is no named member or carries no attribute.
 */
namespace Brasanor.Zalvinia.Attributes
{
    using System;
    using System.Reflection;

    public static class EnumExtention
    {
        /// <summary>
        /// Returns the Label of the member's EnumLabelAttribute, or null, never the member name.
        /// Called on a null reference it throws at GetType, since an extension method still runs
        /// with a null receiver.
        /// </summary>
        public static string ToStringEnum(this Enum eEnum)
        {
            Type eType = eEnum.GetType();

            if(eType == null)
            {
                return null;
            }

            // GetName yields null for a value that is no defined member, such as combined flags or
            // a cast number. When several members share one number it returns one of their names,
            // and that member's attribute is the one read.
            string name = Enum.GetName(eType, eEnum);

            if(name == null)
            {
                return null;
            }

            FieldInfo Field = eType.GetField(name);
            // ToString() を再定義するフィールドに EnumLabelAttribute 属性が付いているか
            // 確認
            object[] AttrArray = Field.GetCustomAttributes(typeof(EnumLabelAttribute), false);

            if(AttrArray.Length == 0)
            {
                return null;
            }

            EnumLabelAttribute Att = AttrArray[0] as EnumLabelAttribute;

            if(Att == null)
            {
                return null;
            }

            return Att.Label;
        }

        /// <summary>
        /// Same steps as ToStringEnum, but reads EnumResKeyAttribute and returns its ResKey, the
        /// second constructor argument.
        /// </summary>
        public static string ToResKeyEnum(this Enum eEnum)
        {
            System.Type eType = eEnum.GetType();

            if (eType == null)
            {
                return null;
            }

            string name = Enum.GetName(eType, eEnum);

            if (name == null)
            {
                return null;
            }

            FieldInfo Field = eType.GetField(name);
            object[] AttrArray = Field.GetCustomAttributes(typeof(EnumResKeyAttribute), false);

            if (AttrArray.Length == 0)
            {
                return null;
            }

            EnumResKeyAttribute Att = AttrArray[0] as EnumResKeyAttribute;

            if (Att == null)
            {
                return null;
            }

            return Att.ResKey;
        }
    }

    /// <summary>
    /// Enum 型にラベル文字列を付けるための属性
    /// </summary>
    /// <remarks>
    /// ToString() メソッドを再定義する Enum 型にだけ付けて使います。
    /// </remarks>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false, Inherited = true)]
    public sealed class EnumLabelAttribute : Attribute
    {
        #region -Fields-

        /// <summary>
        /// ToString() メソッドを再定義した Enum フィールドのラベル文字列を保持します。
        /// </summary>
        private readonly string msLabel;

        #endregion

        #region -Properties-

        /// <summary>
        /// ToString() メソッドを再定義した Enum フィールドのラベル文字列を取得します。
        /// </summary>
        public string Label
        {
            get
            {
                return this.msLabel;
            }
        }

        #endregion

        #region -Constructors-

        /// <summary>
        /// <see cref="EnumLabelAttribute"/> クラスのコンストラクタ
        /// </summary>
        /// <param name="label">付けるラベル文字列</param>
        public EnumLabelAttribute(string label)
        {
            // A null label makes ToStringEnum return null, exactly as a missing attribute does.
            this.msLabel = label;
        }

        #endregion
    }

    /// <summary>
    /// Enum 型に ResKey を付けるための属性です。
    /// </summary>
    [AttributeUsageAttribute(AttributeTargets.Field)]
    public sealed class EnumResKeyAttribute : Attribute
    {
        #region -Fields-

        private readonly string msResKey;

        private readonly string msDesign;

        #endregion

        #region -Constructors-

        /// <summary>
        /// <see cref="EnumResKeyAttribute"/> クラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="resKey">付けるリソースキー文字列</param>
        public EnumResKeyAttribute( string design, string resKey )
        {
            // Arguments arrive as (design, resKey), so [EnumResKey("x", "y")] gives ResKey "y" and
            // Design "x"; none of the lookups here reads Design.
            this.msResKey = resKey;
            this.msDesign = design;
        }

        #endregion

        #region -Properties-

        /// <summary>
        /// 属性に保持した設計の内容を取得します。
        /// </summary>
        public string Design
        {
            get
            {
                return this.msDesign;
            }
        }

        /// <summary>
        /// Enum 型のリソースキーを取得します。
        /// </summary>
        public string ResKey
        {
            get
            {
                return this.msResKey;
            }
        }

        #endregion

        #region Public Static Methods

        /// <summary>
        /// Gets ResKey Attribute.
        /// </summary>
        /// <param name="value">Enum value.</param>
        /// <returns>EnumResKeyAttribute.</returns>
        public static EnumResKeyAttribute GetResKeyAttribute(object value)
        {
            // Takes object rather than Enum, so non-enum types are rejected below with null, while
            // a null argument throws at GetType.
            System.Type type = value.GetType();

            if (type == null)
            {
                return null;
            }

            if (type.IsEnum == false)
            {
                return null;
            }

            string name = Enum.GetName(type, value);

            if (name == null)
            {
                return null;
            }

            System.Reflection.FieldInfo field = type.GetField(name);

            object[] attrArray = field.GetCustomAttributes(typeof(EnumResKeyAttribute), false);

            if (attrArray.Length == 0)
            {
                return null;
            }

            // Returns the attribute itself so one lookup gives a caller both Design and ResKey.
            return attrArray[0] as EnumResKeyAttribute;
        }

        #endregion
    }
}
