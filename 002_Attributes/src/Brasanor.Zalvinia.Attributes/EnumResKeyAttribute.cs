namespace Brasanor.Zalvinia.Attributes
{
    using System;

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
