using System;
using Brasanor.Zalvinia.Attributes;

namespace SupportWareII.SysCond.Extentions
{
    /// <summary>
    /// Enum 타입의 확장명령어를 작성해놓은 클래스.사용시 System.Enum 클래스에 외부 공개용으로 보임.
    /// </summary>
    public static class ResEnumExtention
    {
        /// <summary>
        /// resource의 key 값을 반환한다.
        /// </summary>
        /// <param name="eEnum"></param>
        /// <returns></returns>
        public static string ToResKey(this Enum eEnum)
        {
            Type oType = eEnum.GetType();

            if ( oType == null )
            {
                return null;
            }

            object[] oAttributes = oType.GetField(oType.GetEnumName(eEnum)).GetCustomAttributes(typeof(EnumResKeyAttribute), false);

            if (oAttributes.Length == 0)
            {
                return null;
            }

            EnumResKeyAttribute eResKey = oAttributes[0] as EnumResKeyAttribute;

            if (eResKey == null)
            {
                return null;
            }

            return eResKey.ResKey;
        }

        /// <summary>
        /// Enum 이름을 반환한다.
        /// </summary>
        /// <param name="eEnum"></param>
        /// <returns></returns>
        public static string ToEnumName(this Enum eEnum)
        {
            Type oType = eEnum.GetType();

            if (oType == null)
            {
                return string.Empty;
            }

            return oType.GetField(oType.GetEnumName(eEnum)).Name;
        }
    }
}
