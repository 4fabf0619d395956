namespace Brasanor.Zalvinia.Attributes
{
    using System;
    using System.Reflection;

    public static class EnumExtention
    {
        public static string ToStringEnum(this Enum eEnum)
        {
            Type eType = eEnum.GetType();

            if(eType == null)
            {
                return null;
            }

            string name = Enum.GetName(eType, eEnum);

            if(name == null)
            {
                return null;
            }

            FieldInfo Field = eType.GetField(name);
            // ToString() 재정의 필드에 EnumLabelAttribute 특성이 부여 여부
            // 확인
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
    /// Enum 형식에 라벨 문자열을 부여하기 위한 특성
    /// </summary>
    /// <remarks>
    /// ToString() 메서드를 재정의 하는 Enum 형식에만 부여하여 사용합니다.
    /// </remarks>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false, Inherited = true)]
    public sealed class EnumLabelAttribute : Attribute
    {
        #region -Fields-

        /// <summary>
        /// ToString() 메서드를 재정의 한 Enum 필드의 라벨 문자열을 저장합니다.
        /// </summary>
        private readonly string msLabel;

        #endregion

        #region -Properties-

        /// <summary>
        /// ToString() 메서드를 재정의 한 Enum 필드의 라벨 문자열을 가져옵니다.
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
        /// <see cref="EnumLabelAttribute"/> 클래스의 생성자
        /// </summary>
        /// <param name="label">부여할 라벨 문자열</param>
        public EnumLabelAttribute(string label)
        {
            this.msLabel = label;
        }

        #endregion
    }

    /// <summary>
    /// Enum 형식에 ResKey 를 부여하기 위한 특성입니다.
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
        /// <see cref="EnumResKeyAttribute"/> 클래스의 새 인스턴스를 초기화합니다.
        /// </summary>
        /// <param name="resKey">부여할 리소스 키 문자열</param>
        public EnumResKeyAttribute( string design, string resKey )
        {
            this.msResKey = resKey;
            this.msDesign = design;
        }

        #endregion

        #region -Properties-

        /// <summary>
        /// 속성에 저장된 설계 내용을 가져옵니다.
        /// </summary>
        public string Design
        {
            get
            {
                return this.msDesign;
            }
        }

        /// <summary>
        /// Enum 형식 리소스 키를 가져옵니다.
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

            return attrArray[0] as EnumResKeyAttribute;
        }

        #endregion
    }
}
