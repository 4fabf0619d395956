/*
 * Reflection helpers that read the field behind an enum value. ToResKey returns the ResKey of the
 * first EnumResKey attribute on that field, or null when there is none. ToEnumName returns the
 * field's name.
 */
using System;
using Brasanor.Zalvinia.Attributes;

namespace SupportWareII.SysCond.Extentions
{
    /// <summary>
    /// Enum型の拡張メソッドのクラス。System.Enum のメソッドのように使える。
    /// </summary>
    public static class ResEnumExtention
    {
        /// <summary>
        /// EnumResKey属性のリソースキーを返します。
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

            // GetEnumName returns null for a value with no matching member, such as an undefined
            // cast or combined flags, and GetField then throws ArgumentNullException.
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
        /// Enum値の名前を返します。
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
