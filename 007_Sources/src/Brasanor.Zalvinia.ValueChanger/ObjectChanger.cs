/*
 * Converts loosely typed values, which may hold null or DBNull.Value, into bool, int, decimal,
 * double, string, string sequences, DateTime and price text. Both null and DBNull.Value count as
 * missing. ObjectChanger is an instance front end whose methods forward to the same-named
 * Process_Object extensions. Most extensions turn the object into text with ToString and hand that
 * text to the same-named conversion that binds for a string. The OrZero and OrNull variants first
 * return 0 or null for the two missing markers; the plain variants do not test for them, so null
 * fails at ToString. The sequence methods cast instead of converting, and ToObjectOrDBNull and
 * ToObjectOrNull swap between the two missing markers. Every extension rethrows any exception as
 * ValueChangerException built from the caught one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Brasanor.Zalvinia.ValueChanger
{
    /// <summary>
    /// Objectへの変換クラスです。
    /// </summary>
    public class ObjectChanger
    {
        #region  Converter to Bool
        /// <summary>
        /// (Object、Null、DBNull)をBoolに変換します。
        /// 変換出来ない場合はExceptionを投げます。
        /// </summary>
        /// <param name="oValue">変換されるObject(Object、Null、DBNull)</param>
        /// <returns>変換されたBool(はい、いいえ)</returns>
        public bool ToBool(object oValue)
        {
            // This path has no null check, so a null input ends in a ValueChangerException from
            // Process_Object.ToBool.
            return oValue.ToBool();
        }

        /// <summary>
        /// (Object、Null、DBNull)をBoolに変換します。
        /// 変換出来ない場合はExceptionを投げます。
        /// </summary>
        /// <param name="oValue">変換されるObject(Object、Null、DBNull)</param>
        /// <returns>変換されたBool(はい、いいえ、Null)</returns>
        public bool? ToBoolOrNull(object oValue)
        {
            // null and DBNull.Value both give null; any other value is converted from its ToString
            // text.
            return oValue.ToBoolOrNull();
        }
        #endregion

        #region Converter to Int
        /// <summary>
        /// (Object、Null、DBNull)をIntに変換します。
        /// 変換出来ない場合はExceptionを投げます。
        /// </summary>
        /// <param name="oValue">変換されるObject(Object、Null、DBNull)</param>
        /// <returns>変換されたInt(値);</returns>
        public int ToInt(object oValue)
        {
            // Plain variant: null raises ValueChangerException, and DBNull is converted from its
            // ToString text like any other value.
            return oValue.ToInt();
        }

        /// <summary>
        /// (Object、Null、DBNull)をIntに変換します。
        /// Nullの場合は0に変換します。
        /// 変換出来ない場合はExceptionを投げます。
        /// </summary>
        /// <param name="oValue">変換されるObject(Object、Null、DBNull)</param>
        /// <returns>変換されたInt(値、0)</returns>
        public int ToIntOrZero(object oValue)
        {
            // null and DBNull.Value both give 0 without being parsed.
            return oValue.ToIntOrZero();
        }

        /// <summary>
        /// (Object、Null、DBNull)をIntに変換します。
        /// 変換出来ない場合はExceptionを投げます。
        /// </summary>
        /// <param name="oValue">変換されるObject(Object、Null、DBNull)</param>
        /// <returns>変換されたInt(値、Null)</returns>
        public int? ToIntOrNull(object oValue)
        {
            // null and DBNull.Value both give null without being parsed.
            return oValue.ToIntOrNull();
        }
        #endregion

        #region Converter to Decimal
        /// <summary>
        /// (Object、Null、DBNull)をDecimalに変換します。
        /// 変換出来ない場合はExceptionを投げます。
        /// </summary>
        /// <param name="oValue">変換されるObject(Object、Null、DBNull)</param>
        /// <returns>変換されたDecimal(値)</returns>
        public decimal ToDecimal(object oValue)
        {
            // Plain variant: null raises ValueChangerException.
            return oValue.ToDecimal();
        }

        /// <summary>
        /// (Object、Null、DBNull)をDecimalに変換します。
        /// Nullの場合は0に変換します。
        /// 変換出来ない場合はExceptionを投げます。
        /// </summary>
        /// <param name="oValue">変換されるObject(Object、Null、DBNull)</param>
        /// <returns>変換されたDecimal(値、0)</returns>
        public decimal ToDecimalOrZero(object oValue)
        {
            // null and DBNull.Value both give 0.
            return oValue.ToDecimalOrZero();
        }

        /// <summary>
        /// (Object、Null、DBNull)をDecimalに変換します。
        /// 変換出来ない場合はExceptionを投げます。
        /// </summary>
        /// <param name="oValue">変換されるObject(Object、Null、DBNull)</param>
        /// <returns>変換されたDecimal(値、Null)</returns>
        public decimal? ToDecimalOrNull(object oValue)
        {
            // null and DBNull.Value both give null.
            return oValue.ToDecimalOrNull();
        }
        #endregion

        #region Converter to Double
        /// <summary>
        /// (Object、Null、DBNull)をDoubleに変換します。
        /// 変換出来ない場合はExceptionを投げます。
        /// </summary>
        /// <param name="oValue">変換されるObject(Object、Null、DBNull)</param>
        /// <returns>変換されたDouble(値)</returns>
        public double ToDouble(object oValue)
        {
            // Plain variant: null raises ValueChangerException.
            return oValue.ToDouble();
        }

        /// <summary>
        /// (Object、Null、DBNull)をDoubleに変換します。
        /// Nullの場合は0に変換します。
        /// 変換出来ない場合はExceptionを投げます。
        /// </summary>
        /// <param name="oValue">変換されるObject(Object、Null、DBNull)</param>
        /// <returns>変換されたDouble(値、0)</returns>
        public double ToDoubleOrZero(object oValue)
        {
            // null and DBNull.Value both give 0.
            return oValue.ToDoubleOrZero();
        }

        /// <summary>
        /// (Object、Null、DBNull)をDoubleに変換します。
        /// 変換出来ない場合はExceptionを投げます。
        /// </summary>
        /// <param name="oValue">変換されるObject(Object、Null、DBNull)</param>
        /// <returns>変換されたDouble(値、Null)</returns>
        public double? ToDoubleOrNull(object oValue)
        {
            // null and DBNull.Value both give null.
            return oValue.ToDoubleOrNull();
        }
        #endregion

        #region Converter to String
        /// <summary>
        /// (Object、Null、DBNull)をStringに変換します。
        /// 変換出来ない場合はExceptionを投げます。
        /// </summary>
        /// <param name="oValue">変換されるObject(Object、Null、DBNull)</param>
        /// <returns>変換されたString(値)</returns>
        public string ToStringOrEmpty(object oValue)
        {
            // null and DBNull.Value give string.Empty; anything else gives its own ToString text.
            return oValue.ToStringOrEmpty();
        }

        /// <summary>
        /// (Object、Null、DBNull)をStringに変換します。
        /// 変換出来ない場合はExceptionを投げます。
        /// </summary>
        /// <param name="oValues">変換されるObject(Object、Null、DBNull)</param>
        /// <returns>変換されたString(値、空白)</returns>
        public string ToStringOrEmpty(object[] oValues)
        {
            // Joins the elements' text; a null array, an empty array, or one made only of DBNull
            // gives string.Empty.
            return oValues.ToStringOrEmpty();
        }

        #endregion

        #region Converter to Strings
        /// <summary>
        /// Objectから複数のStringに変換します。
        /// 変換出来ない場合はExceptionを投げます。
        /// </summary>
        /// <param name="oValue">変換されるObject(object)</param>
        /// <returns>変換されたString(複数列変数、Null)</returns>
        public IEnumerable<string> ToStrings(object oValue)
        {
            // Casts rather than converts, so input that is not an IEnumerable<string> raises
            // ValueChangerException.
            return oValue.ToStrings();
        }

        /// <summary>
        /// Objectから複数のStringに変換します。
        /// 変換出来ない場合はExceptionを投げます。
        /// </summary>
        /// <param name="oValue">変換されるObject(object)</param>
        /// <returns>変換されたString(複数列変数、Null)</returns>
        public IEnumerable<string> ToStringsOrEmpty(object oValue)
        {
            // Never returns null: any input that does not match, null included, gives an empty
            // array.
            return oValue.ToStringsOrEmpty();
        }

        /// <summary>
        /// Objectから複数のStringに変換します。
        /// 変換出来ない場合はExceptionを投げます。
        /// </summary>
        /// <param name="oValue">変換されるObject(object)</param>
        /// <returns>変換されたString(複数列変数、Null)</returns>
        public IEnumerable<string> ToStringsOrNull(object oValue)
        {
            // Returns null for null, for DBNull, and for any object that is not an
            // IEnumerable<string>.
            return oValue.ToStringsOrNull();
        }
        #endregion

        #region Converter to Date
        /// <summary>
        /// ObjectをDateTimeに変換します。
        /// 変換出来ない場合はExceptionを投げます。
        /// </summary>
        /// <param name="oValue">変換されるObject(object)</param>
        /// <returns>変換された日付</returns>
        public DateTime ToDateTime(object oValue)
        {
            // Parses the ToString text; a null input raises ValueChangerException.
            return oValue.ToDateTime();
        }

        /// <summary>
        /// ObjectをDateTimeに変換します。
        /// 変換出来ない場合はExceptionを投げます。
        /// </summary>
        /// <param name="oValue">変換されるObject(object)</param>
        /// <returns>変換された日付</returns>
        public DateTime ToDateTime(object oValue, string sFormat)
        {
            // sFormat is passed through to the string conversion that binds for the ToString
            // result.
            return oValue.ToDateTime(sFormat);
        }

        /// <summary>
        /// ObjectをDateTimeに変換します。
        /// 変換出来ない場合はExceptionを投げます。
        /// </summary>
        /// <param name="oValue">変換されるObject(object)</param>
        /// <returns>変換された日付</returns>
        public DateTime? ToDateTimeOrNull(object oValue)
        {
            // null and DBNull give null before any parsing.
            return oValue.ToDateTimeOrNull();
        }

        /// <summary>
        /// ObjectをDateTimeに変換します。
        /// 変換出来ない場合はExceptionを投げます。
        /// </summary>
        /// <param name="oValue">変換されるObject(object)</param>
        /// <returns>変換された日付</returns>
        public DateTime? ToDateTimeOrNull(object oValue, string sFormat)
        {
            // null and DBNull give null before sFormat is used.
            return oValue.ToDateTimeOrNull(sFormat);
        }

        #endregion

        #region Converter to DBNull
        /// <summary>
        /// (Object、Null、DBNull)をDBNullに変換します。
        /// 変換出来ない場合はExceptionを投げます。
        /// </summary>
        /// <param name="oValue">変換されるObject(Object、Null、DBNull)</param>
        /// <returns>変換されたDBNull(値、DBNull)</returns>
        public object ToObjectOrDBNull(object oValue)
        {
            // Replaces only null with DBNull.Value; everything else is returned as is.
            return oValue.ToObjectOrDBNull();
        }
        #endregion

        #region Converter to Null
        /// <summary>
        /// (Object、Null、DBNull)をNullに変換します。
        /// 変換出来ない場合はExceptionを投げます。
        /// </summary>
        /// <param name="oValue">変換されるObject(Object、Null、DBNull)</param>
        /// <returns>変換されたObject(値、Null)</returns>
        public object ToObjectOrNull(object oValue)
        {
            // Replaces DBNull.Value with null; other values pass through.
            return oValue.ToObjectOrNull();
        }
        #endregion

        #region Price Convert

        /// <summary>
        /// 金額文字列返却
        /// </summary>
        /// <param name="oValue">数値</param>
        public string ToPrice(object oValue)
        {
            // Price text is built from the value's ToString text; a null input raises
            // ValueChangerException.
            return oValue.ToPrice();
        }

        /// <summary>
        /// 金額文字列返却(nullの場合はnull返却)
        /// </summary>
        /// <param name="oValue">数値</param>
        public string ToPriceOrNull(object oValue)
        {
            // null and DBNull give null instead of text.
            return oValue.ToPriceOrNull();
        }

        #endregion


    }

    /// <summary>
    /// ObjectへのC#型変換情報変換を行う拡張メソッドクラス
    /// </summary>
    public static class Process_Object
    {
        #region  Converter to Bool
        /// <summary>
        /// (Object、Null、DBNull)をBoolに変換します。
        /// 変換出来ない場合はExceptionを投げます。
        /// </summary>
        /// <param name="oValue">変換されるObject(Object、Null、DBNull)</param>
        /// <returns>変換されたBool(はい、いいえ)</returns>
        public static bool ToBool(this object oValue)
        {
            try
            {
                // Calls object.ToString and passes the text to the ToBool that binds for a string.
                // A null input throws NullReferenceException here, which the catch rethrows as
                // ValueChangerException.
                return oValue.ToString().ToBool();
            }
            catch (Exception ex)
            {                
                throw new ValueChangerException(ex);
            }
        }

        /// <summary>
        /// (Object、Null、DBNull)をBoolに変換します。
        /// 変換出来ない場合はExceptionを投げます。
        /// </summary>
        /// <param name="oValue">変換されるObject(Object、Null、DBNull)</param>
        /// <returns>変換されたBool(はい、いいえ、Null)</returns>
        public static bool? ToBoolOrNull(this object oValue)
        {
            try
            {
                // The comparison with DBNull.Value is by reference against that single instance.
                // The cast to bool? lets the null arm and the converted arm share one type.
                return oValue == null || oValue == DBNull.Value ? null : (bool?)oValue.ToString().ToBool();
            }
            catch (Exception ex)
            {
                throw new ValueChangerException(ex);
            }
        }
        #endregion

        #region Converter to Int
        /// <summary>
        /// (Object、Null、DBNull)をIntに変換します。
        /// 変換出来ない場合はExceptionを投げます。
        /// </summary>
        /// <param name="oValue">変換されるObject(Object、Null、DBNull)</param>
        /// <returns>変換されたInt(値);</returns>
        public static int ToInt(this object oValue)
        {
            try
            {
                // Same shape as ToBool: the text form of oValue is handed to the string ToInt, so
                // a boxed 5 is passed on as "5".
                return oValue.ToString().ToInt();
            }
            catch (Exception ex)
            {                
                throw new ValueChangerException(ex);
            }
        }

        /// <summary>
        /// (Object、Null、DBNull)をIntに変換します。
        /// Nullの場合は0に変換します。
        /// 変換出来ない場合はExceptionを投げます。
        /// </summary>
        /// <param name="oValue">変換されるObject(Object、Null、DBNull)</param>
        /// <returns>変換されたInt(値、0)</returns>
        public static int ToIntOrZero(this object oValue)
        {
            try
            {
                // Missing values short-circuit to 0 before ToString is called; other values go
                // through the string ToIntOrZero.
                return oValue == null || oValue == DBNull.Value ? 0 : oValue.ToString().ToIntOrZero();
            }
            catch (Exception ex)
            {                
                throw new ValueChangerException(ex);
            }
        }

        /// <summary>
        /// (Object、Null、DBNull)をIntに変換します。
        /// 変換出来ない場合はExceptionを投げます。
        /// </summary>
        /// <param name="oValue">変換されるObject(Object、Null、DBNull)</param>
        /// <returns>変換されたInt(値、Null)</returns>
        public static int? ToIntOrNull(this object oValue)
        {
            try
            {
                // null and DBNull give null; for any other value, the string ToIntOrNull decides
                // the result.
                return oValue == null || oValue == DBNull.Value ? null : oValue.ToString().ToIntOrNull();
            }
            catch (Exception ex)
            {                
                throw new ValueChangerException(ex);
            }
        }
        #endregion

        #region Converter to Decimal
        /// <summary>
        /// (Object、Null、DBNull)をDecimalに変換します。
        /// 変換出来ない場合はExceptionを投げます。
        /// </summary>
        /// <param name="oValue">変換されるObject(Object、Null、DBNull)</param>
        /// <returns>変換されたDecimal(値)</returns>
        public static decimal ToDecimal(this object oValue)
        {
            try
            {
                // A boxed decimal is passed on as its ToString text, so 1.50m arrives as "1.50" in
                // a culture that uses a point.
                return oValue.ToString().ToDecimal();
            }
            catch (Exception ex)
            {
                throw new ValueChangerException(ex);
            }
        }

        /// <summary>
        /// (Object、Null、DBNull)をDecimalに変換します。
        /// Nullの場合は0に変換します。
        /// 変換出来ない場合はExceptionを投げます。
        /// </summary>
        /// <param name="oValue">変換されるObject(Object、Null、DBNull)</param>
        /// <returns>変換されたDecimal(値、0)</returns>
        public static decimal ToDecimalOrZero(this object oValue)
        {
            try
            {
                // null and DBNull.Value give 0 without ToString being called.
                return oValue == null || oValue == DBNull.Value ? 0 : oValue.ToString().ToDecimalOrZero();
            }
            catch (Exception ex)
            {
                throw new ValueChangerException(ex);
            }
        }

        /// <summary>
        /// (Object、Null、DBNull)をDecimalに変換します。
        /// 変換出来ない場合はExceptionを投げます。
        /// </summary>
        /// <param name="oValue">変換されるObject(Object、Null、DBNull)</param>
        /// <returns>変換されたDecimal(値、Null)</returns>
        public static decimal? ToDecimalOrNull(this object oValue)
        {
            try
            {
                // null and DBNull.Value give null; other values go through the string
                // ToDecimalOrNull.
                return oValue == null || oValue == DBNull.Value ? null : oValue.ToString().ToDecimalOrNull();
            }
            catch (Exception ex)
            {
                throw new ValueChangerException(ex);
            }
        }
        #endregion

        #region Converter to Double
        /// <summary>
        /// (Object、Null、DBNull)をDoubleに変換します。
        /// 変換出来ない場合はExceptionを投げます。
        /// </summary>
        /// <param name="oValue">変換されるObject(Object、Null、DBNull)</param>
        /// <returns>変換されたDouble(値)</returns>
        public static double ToDouble(this object oValue)
        {
            try
            {
                // A boxed double is handed on as its ToString text before being parsed; null fails
                // at ToString.
                return oValue.ToString().ToDouble();
            }
            catch (Exception ex)
            {
                throw new ValueChangerException(ex);
            }
        }

        /// <summary>
        /// (Object、Null、DBNull)をDoubleに変換します。
        /// Nullの場合は0に変換します。
        /// 変換出来ない場合はExceptionを投げます。
        /// </summary>
        /// <param name="oValue">変換されるObject(Object、Null、DBNull)</param>
        /// <returns>変換されたDouble(値、0)</returns>
        public static double ToDoubleOrZero(this object oValue)
        {
            try
            {
                return oValue == null || oValue == DBNull.Value ? 0 : oValue.ToString().ToDoubleOrZero();
            }
            catch (Exception ex)
            {
                throw new ValueChangerException(ex);
            }
        }

        /// <summary>
        /// (Object、Null、DBNull)をDoubleに変換します。
        /// 変換出来ない場合はExceptionを投げます。
        /// </summary>
        /// <param name="oValue">変換されるObject(Object、Null、DBNull)</param>
        /// <returns>変換されたDouble(値、Null)</returns>
        public static double? ToDoubleOrNull(this object oValue)
        {
            try
            {
                return oValue == null || oValue == DBNull.Value ? null : oValue.ToString().ToDoubleOrNull();
            }
            catch (Exception ex)
            {
                throw new ValueChangerException(ex);
            }
        }
        #endregion

        #region Converter to String
        /// <summary>
        /// (Object、Null、DBNull)をStringに変換します。
        /// 変換出来ない場合はExceptionを投げます。
        /// </summary>
        /// <param name="oValue">変換されるObject(Object、Null、DBNull)</param>
        /// <returns>変換されたString(値)</returns>
        public static string ToStringOrEmpty(this object oValue)
        {
            try
            {
                // Unlike the conversions above, the text itself is the result: null and
                // DBNull.Value both give string.Empty.
                return oValue == null || oValue == DBNull.Value ? string.Empty : oValue.ToString();
            }
            catch (Exception ex)
            {
                throw new ValueChangerException(ex);
            }
        }

        /// <summary>
        /// (Object、Null、DBNull)をStringに変換します。
        /// 変換出来ない場合はExceptionを投げます。
        /// </summary>
        /// <param name="oValues">変換されるObject(Object、Null、DBNull)</param>
        /// <returns>変換されたString(値、空白)</returns>
        public static string ToStringOrEmpty(this object[] oValues)
        {
            try
            {
                // A null array gives string.Empty. All is also true for an empty array, so that
                // case gives string.Empty too, as does an array made only of DBNull.Value.
                if ((oValues == null) || (oValues.All(o => o == DBNull.Value)))
                    return string.Empty;

                // Appends each element's text into one StringBuilder with no separator. Append
                // skips null elements, and a DBNull element adds nothing, so { 1, DBNull.Value,
                // "a" } gives "1a".
                return oValues.Aggregate(new StringBuilder(), (b, o) => b.Append(o)).ToString();
            }
            catch (Exception ex)
            {
                throw new ValueChangerException(ex);
            }
        }

        #endregion

        #region Converter to Strings
        /// <summary>
        /// Objectから複数のStringに変換します。
        /// 変換出来ない場合はExceptionを投げます。
        /// </summary>
        /// <param name="oValue">変換されるObject(object)</param>
        /// <returns>変換されたString(複数列変数、Null)</returns>
        public static IEnumerable<string> ToStrings(this object oValue)
        {
            try
            {
                // A direct cast: null casts to null and is returned, and a string[] or
                // List<string> comes back as the same instance. Anything else throws
                // InvalidCastException, which the catch rethrows. A plain string is not an
                // IEnumerable<string>, so it fails too.
                return (IEnumerable<string>)oValue;
            }
            catch (Exception ex)
            {                
                throw new ValueChangerException(ex);
            }
        }

        /// <summary>
        /// Objectから複数のStringに変換します。
        /// 変換出来ない場合はExceptionを投げます。
        /// </summary>
        /// <param name="oValue">変換されるObject(object)</param>
        /// <returns>変換されたString(複数列変数、Null)</returns>
        public static IEnumerable<string> ToStringsOrEmpty(this object oValue)
        {
            try
            {
                // The is test avoids the cast exception: anything that is not an
                // IEnumerable<string>, including null and single strings, gives a new empty array.
                return oValue is IEnumerable<string> ? (IEnumerable<string>)oValue : new string[0];
            }
            catch (Exception ex)
            {                
                throw new ValueChangerException(ex);
            }
        }

        /// <summary>
        /// Objectから複数のStringに変換します。
        /// 変換出来ない場合はExceptionを投げます。
        /// </summary>
        /// <param name="oValue">変換されるObject(object)</param>
        /// <returns>変換されたString(複数列変数、Null)</returns>
        public static IEnumerable<string> ToStringsOrNull(this object oValue)
        {
            try
            {
                // DBNull is checked here explicitly, although the as below would also give null
                // for it.
                if (oValue == null || oValue == DBNull.Value)
                {
                    return null;
                }
                // as returns null instead of throwing when the type does not match; a matching
                // sequence comes back as the same instance.
                return oValue as IEnumerable<string>;
            }
            catch (Exception ex)
            {
                throw new ValueChangerException(ex);
            }


        }
        #endregion

        #region Converter to Date
        /// <summary>
        /// ObjectをDateTimeに変換します。
        /// 変換出来ない場合はExceptionを投げます。
        /// </summary>
        /// <param name="oValue">変換されるObject(object)</param>
        /// <returns>変換された日付</returns>
        public static DateTime ToDateTime(this object oValue)
        {
            try
            {
                // There is no null guard, so null throws at ToString and is rethrown as
                // ValueChangerException.
                return oValue.ToString().ToDateTime();
            }
            catch (Exception ex)
            {                
                throw new ValueChangerException(ex);
            }
        }

        /// <summary>
        /// ObjectをDateTimeに変換します。
        /// 変換出来ない場合はExceptionを投げます。
        /// </summary>
        /// <param name="oValue">変換されるObject(object)</param>
        /// <returns>変換された日付</returns>
        public static DateTime ToDateTime(this object oValue, string sFormat)
        {
            try
            {
                // sFormat goes unchanged to the string ToDateTime overload; null input fails at
                // ToString.
                return oValue.ToString().ToDateTime(sFormat);
            }
            catch (Exception ex)
            {                
                throw new ValueChangerException(ex);
            }
        }

        /// <summary>
        /// ObjectをDateTimeに変換します。
        /// 変換出来ない場合はExceptionを投げます。
        /// </summary>
        /// <param name="oValue">変換されるObject(object)</param>
        /// <returns>変換された日付</returns>
        public static DateTime? ToDateTimeOrNull(this object oValue)
        {
            try
            {
                // Missing values give null before any parsing happens.
                return oValue == null || oValue == DBNull.Value ? null : oValue.ToString().ToDateTimeOrNull();
            }
            catch (Exception ex)
            {                
                throw new ValueChangerException(ex);
            }
        }

        /// <summary>
        /// ObjectをDateTimeに変換します。
        /// 変換出来ない場合はExceptionを投げます。
        /// </summary>
        /// <param name="oValue">変換されるObject(object)</param>
        /// <returns>変換された日付</returns>
        public static DateTime? ToDateTimeOrNull(this object oValue, string sFormat)
        {
            try
            {
                // Missing values give null before sFormat is used.
                return oValue == null || oValue == DBNull.Value ? null : oValue.ToString().ToDateTimeOrNull(sFormat);
            }
            catch (Exception ex)
            {                
                throw new ValueChangerException(ex);
            }
        }

        #endregion

        #region Converter to DBNull
        /// <summary>
        /// (Object、Null、DBNull)をDBNullに変換します。
        /// 変換出来ない場合はExceptionを投げます。
        /// </summary>
        /// <param name="oValue">変換されるObject(Object、Null、DBNull)</param>
        /// <returns>変換されたDBNull(値、DBNull)</returns>
        public static object ToObjectOrDBNull(this object oValue)
        {
            try
            {
                // Only null is replaced; DBNull.Value and every other value come back as the same
                // reference.
                return oValue == null ? DBNull.Value : oValue;
            }
            catch (Exception ex)
            {                
                throw new ValueChangerException(ex);
            }
        }
        #endregion

        #region Converter to Null
        /// <summary>
        /// (Object、Null、DBNull)をNullに変換します。
        /// 変換出来ない場合はExceptionを投げます。
        /// </summary>
        /// <param name="oValue">変換されるObject(Object、Null、DBNull)</param>
        /// <returns>変換されたObject(値、Null)</returns>
        public static object ToObjectOrNull(this object oValue)
        {
            try
            {
                // Maps both null and DBNull.Value to null and returns any other value as the same
                // reference; this is the inverse of ToObjectOrDBNull.
                return oValue == null || oValue == DBNull.Value ? null : oValue;
            }
            catch (Exception ex)
            {                
                throw new ValueChangerException(ex);
            }
        }
        #endregion

        #region Price Convert Method

       	/// <summary>
        /// 金額文字列返却
        /// </summary>
        /// <param name="oValue">数値</param>
        public static string ToPrice(this object oValue)
        {
            try
            {
                // Goes through ToString, so a boxed number reaches the string ToPrice as text;
                // null fails at ToString.
                return oValue.ToString().ToPrice();
            }
            catch (Exception ex)
            {
                throw new ValueChangerException(ex);
            }
        }

        /// <summary>
        /// 金額文字列返却(nullの場合はnull返却)
        /// </summary>
        /// <param name="oValue">数値</param>
        public static string ToPriceOrNull(this object oValue)
        {
            try
            {
                // Missing values give null rather than an empty string; other values go through
                // the string ToPriceOrNull.
                return oValue == null || oValue == DBNull.Value ? null : oValue.ToString().ToPriceOrNull();
            }
            catch (Exception ex)
            {
                throw new ValueChangerException(ex);
            }
        }
        #endregion

    }
}
