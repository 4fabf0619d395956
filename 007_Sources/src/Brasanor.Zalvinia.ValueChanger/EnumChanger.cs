/*
 * Turns an enum value into an int, a nullable int, or an int that defaults to zero. It takes the
 * value that EnumExtention.ToStringEnum returns for the enum and passes it through the matching
 * ToInt, ToIntOrNull or ToIntOrZero extension. EnumChanger forwards to Process_Enum, which
 * rethrows any failure as ValueChangerException.
 */
using System;
using Brasanor.Zalvinia.Attributes;

namespace Brasanor.Zalvinia.ValueChanger
{
    /// <summary>
    /// Enumへの変換クラスです。
    /// </summary>
    public class EnumChanger
    {
        #region Converter to Int

        /// <summary>
        /// EnumをIntに変換する
        /// </summary>
        /// <param name="oEnum">Enum</param>
        /// <returns>Intに変換されたもの</returns>
        public int ToInt(System.Enum oEnum)
        {
            return oEnum.ToInt();
        }
        /// <summary>
        /// EnumをIntに変換する
        /// </summary>
        /// <param name="oEnum">Enum</param>
        /// <returns>Intに変換されたもの(Null変換可)</returns>
        public int? ToIntOrNull(System.Enum oEnum)
        {
            return oEnum.ToIntOrNull();
        }
        /// <summary>
        /// EnumをIntに変換する
        /// </summary>
        /// <param name="oEnum">Enum</param>
        /// <returns>Intに変換されたもの(不正データ場合は0)</returns>
        public int ToIntOrZero(System.Enum oEnum)
        {
            return oEnum.ToIntOrZero();
        }
        #endregion
    }

    /// <summary>
    /// Enumへの変換処理拡張メソッド
    /// </summary>
    public static class Process_Enum
    {
        #region Converter to Int

        /// <summary>
        /// EnumをIntに変換する
        /// </summary>
        /// <param name="oEnum">Enum</param>
        /// <returns>Intに変換されたもの</returns>
        public static int ToInt(this System.Enum oEnum)
        {
            try
            {
                // The integer is derived from whatever ToStringEnum returns, not read directly
                // from the enum's underlying numeric value.
                return EnumExtention.ToStringEnum(oEnum).ToInt();
            }
            catch (Exception ex)
            {                
                throw new ValueChangerException(ex);
            }
        }
        /// <summary>
        /// EnumをIntに変換する
        /// </summary>
        /// <param name="oEnum">Enum</param>
        /// <returns>Intに変換されたもの(Null変換可)</returns>
        public static int? ToIntOrNull(this System.Enum oEnum)
        {
            try
            {
                // How a missing or unparsable result is handled depends on the ToIntOrNull
                // overload that binds to ToStringEnum's result.
                return EnumExtention.ToStringEnum(oEnum).ToIntOrNull();
            }
            catch (Exception ex)
            {
                throw new ValueChangerException(ex);
            }
        }
        /// <summary>
        /// EnumをIntに変換する
        /// </summary>
        /// <param name="oEnum">Enum</param>
        /// <returns>Intに変換されたもの(不正データ場合は0)</returns>
        public static int ToIntOrZero(this System.Enum oEnum)
        {
            try
            {
                // The zero fallback likewise comes from the ToIntOrZero overload applied to
                // ToStringEnum's result.
                return EnumExtention.ToStringEnum(oEnum).ToIntOrZero();
            }
            catch (Exception ex)
            {
                throw new ValueChangerException(ex);
            }
        }
        #endregion
    }
}
