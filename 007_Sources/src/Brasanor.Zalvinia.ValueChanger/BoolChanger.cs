/*
 * Converts bool and nullable bool values to the integers 1 and 0, to nullable integers, and to
 * text: either "True"/"False" or the digits "1"/"0", with null turned into null or an empty
 * string. BoolChanger is an instance front end, and each of its methods forwards to the same-named
 * extension in Process_Bool, where the work is done. Every extension runs inside a try block and
 * rethrows any exception as a ValueChangerException constructed from the caught one, so failures
 * reach callers as that single type.
 */
using System;

namespace Brasanor.Zalvinia.ValueChanger
{
    /// <summary>
    /// boolへの変換クラスです。
    /// </summary>
    public class BoolChanger
    {
        /// <summary>
        /// はいまたはいいえに対応した(True、False)を(1、0)に変換します。
        /// </summary>
        /// <param name="tValue">変換される(True、False)</param>
        /// <returns>変換された値(1)またはゼロ(0)</returns>
        public int ToInt(bool tValue)
        {
            // Binds to Process_Bool.ToInt, so true gives 1 and false gives 0; there is no null
            // case for a plain bool.
            return tValue.ToInt();
        }

        /// <summary>
        /// はいまたはいいえに対応した(True、False、Null)を(1、0、Null)に変換します。
        /// </summary>
        /// <param name="tValue">変換される(True、False、Null)</param>
        /// <returns>変換された値(1)またはゼロ(0)またはNull</returns>
        public int? ToIntOrNull(bool? tValue)
        {
            // Null input stays null here; only a non-null value becomes 1 or 0.
            return tValue.ToIntOrNull();
        }

        /// <summary>
        /// はいまたはいいえに対応した(True、False、Null)を文字列に変換します。
        /// Nullの場合には空白にします。
        /// </summary>
        /// <param name="tValue">変換される値(True、False、Null)</param>
        /// <returns>変換された文字列値(True、False、空白)</returns>
        public string ToStringOrEmpty(bool? tValue)
        {
            // The text comes from bool.ToString, so it reads "True" or "False" and never "1" or
            // "0"; ToBitStringOrEmpty is the digit form.
            return tValue.ToStringOrEmpty();
        }

        /// <summary>
        /// はいまたはいいえに対応した(True、False)を(1、0)のビットの文字列に変換します。
        /// </summary>
        /// <param name="tValue">変換される値(True、False)</param>
        /// <returns>変換された文字列値(1、0)</returns>
        public string ToBitStringOrEmpty(bool tValue)
        {
            // A plain bool binds to the non-nullable overload, so this call never yields an empty
            // string.
            return tValue.ToBitStringOrEmpty();
        }

        /// <summary>
        /// はいまたはいいえに対応した(True、False、Null)を(1、0、空白)のビットの文字列に変換します。
        /// Nullの場合には空白にします。
        /// </summary>
        /// <param name="tValue">変換される値(True、False、Null)</param>
        /// <returns>変換された文字列値(1、0、空白)</returns>
        public string ToBitStringOrEmpty(bool? tValue)
        {
            // Null input yields string.Empty rather than null; true and false give "1" and "0".
            return tValue.ToBitStringOrEmpty();
        }

    }

    /// <summary>
    /// boolへの変換処理拡張メソッド
    /// </summary>
    public static class Process_Bool
    {
        #region Converter to Bool
        /// <summary>
        /// はいまたはいいえに対応した(True、False)を(1、0)に変換します。
        /// </summary>
        /// <param name="bValue">変換される(True、False)</param>
        /// <returns>変換された値(1)またはゼロ(0)</returns>
        public static int ToInt(this bool bValue)
        {
            try
            {
                // Starts from 1 and drops to 0 only when the value is false, so true keeps 1.
                int result = 1;
                if (bValue == false)
                {
                    result = 0;
                }
                return result;
            }
            catch (Exception ex)
            {                
                throw new ValueChangerException(ex);
            }
        }

        /// <summary>
        /// はいまたはいいえに対応した(True、False、Null)を(1、0、Null)に変換します。
        /// </summary>
        /// <param name="tValue">変換される(True、False、Null)</param>
        /// <returns>変換された値(1)またはゼロ(0)またはNull</returns>
        public static int? ToIntOrNull(this bool? tValue)
        {
            try
            {
                int? result = null;
                // Tests null first, then false, then true: null leaves the result null, false
                // gives 0 and true gives 1.
                bool? flg = tValue;
                if (flg == null)
                {
                    result = null;
                }
                else if (flg.GetValueOrDefault() == false)
                {
                    result = 0;
                }
                else if (flg.GetValueOrDefault() == true)
                {
                    result = 1;
                }
                else
                {
                    result = null;
                }

                return result; 
            }
            catch (Exception ex)
            {                
                throw new ValueChangerException(ex);
            }
        }

        /// <summary>
        /// はいまたはいいえに対応した(True、False、Null)を文字列に変換します。
        /// Nullの場合には空白にします。
        /// </summary>
        /// <param name="tValue">変換される値(True、False、Null)</param>
        /// <returns>変換された文字列値(True、False、空白)</returns>
        public static string ToStringOrEmpty(this bool? tValue)
        {
            try
            {
                // Null is checked before ToString is called, so it becomes string.Empty; a value
                // prints as "True" or "False".
                return tValue == null ? string.Empty : tValue.ToString();
            }
            catch (Exception ex)
            {                
                throw new ValueChangerException(ex);
            }
        }

        /// <summary>
        /// はいまたはいいえに対応した(True、False)を(1、0)のビットの文字列に変換します。
        /// </summary>
        /// <param name="tValue">変換される値(True、False)</param>
        /// <returns>変換された文字列値(1、0)</returns>
        public static string ToBitStringOrEmpty(this bool tValue)
        {
            try
            {
                string result;
                // Lifts the bool into a nullable so it can use the same false/true test as the
                // nullable overload; here GetValueOrDefault just returns the value itself.
                bool? flg = tValue;
                if (flg.GetValueOrDefault() == false)
                {
                    // False is written as the digit string "0" and true as "1".
                    result = 0.ToString();
                }
                else if (flg.GetValueOrDefault() == true)
                {
                    result =  1.ToString();
                }
                else
                {
                    result = null;
                }

                return result;
            }
            catch (Exception ex)
            {                
                throw new ValueChangerException(ex);
            }
        }

        /// <summary>
        /// はいまたはいいえに対応した(True、False、Null)を(1、0、空白)のビットの文字列に変換します。
        /// Nullの場合には空白にします。
        /// </summary>
        /// <param name="tValue">変換される値(True、False、Null)</param>
        /// <returns>変換された文字列値(1、0、空白)</returns>
        public static string ToBitStringOrEmpty(this bool? tValue)
        {
            try
            {
                // Null is handled up front and returns string.Empty; a non-null value falls
                // through to the same "0"/"1" mapping as the bool overload.
                if (tValue == null)
                {
                    return string.Empty; 
                }
                else
                {
                    string result;
                    bool? flg = tValue;
                    if (flg.GetValueOrDefault() == false)
                    {
                        result = 0.ToString();
                    }
                    else if (flg.GetValueOrDefault() == true)
                    {
                        result = 1.ToString();
                    }
                    else
                    {
                        result = null;
                    }

                    return result;
                }
            }
            catch (Exception ex)
            {                
                throw new ValueChangerException(ex);
            }
        }
        #endregion
    }
}
