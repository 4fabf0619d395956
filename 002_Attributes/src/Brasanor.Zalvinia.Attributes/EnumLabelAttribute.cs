namespace Brasanor.Zalvinia.Attributes
{
    using System;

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
}
