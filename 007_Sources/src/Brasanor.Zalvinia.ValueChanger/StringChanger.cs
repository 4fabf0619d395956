using System;
using Microsoft.VisualBasic;
using System.Text.RegularExpressions;

namespace Brasanor.Zalvinia.ValueChanger
{
	/// <summary>
	/// String と C#値の相互変換を行います。
	/// </summary>
	public class StringChanger
	{
		/// <summary>
		/// 数値かどうか判定する
		/// </summary>
		/// <param name="sValue">評価対象文字列</param>
		/// <returns>数値の場合、true。数値以外の場合、false。</returns>
		public bool IsNumeric(string sValue)
		{
			// Every member forwards to Process_String unchanged, so handling of null, culture and
			// exceptions is defined there.
			return Process_String.IsNumeric(sValue);
		}

		/// <summary>
		/// 数値かどうか判定する
		/// </summary>
		/// <param name="sValue">評価対象文字列</param>
		/// <returns>数値の場合、true。数値以外の場合、false。</returns>
		public bool IsDecimal(string sValue)
		{
			return Process_String.IsDecimal(sValue);
		}

		/// <summary>
		/// バイト数で数える。なお、ENCODING_SHIFT_JISでカウント
		/// </summary>
		/// <param name="sValue">文字列</param>
		/// <returns>文字列の単位がBYTEでカウントした時の文字数。（全角を８、半角を７と数えない）</returns>
		public int GetLengthByBytes(string sValue)
		{
			return Process_String.GetLengthByBytes(sValue);
		}

		/// <summary>
		/// 指定した文字列がその整数部分と少数部分の桁数が指定の桁数以内か
		/// </summary>
		/// <param name="sValue">評価対象文字列</param>
		/// <param name="iIntegerDigitsNumber">整数部の文字列長（指定範囲以内か）</param>
		/// <param name="iDecimalDigitsNumber">少数部の文字列長（指定範囲以内か）</param>
		/// <returns></returns>
		/// <remarks>数値と小数点のみ対象（先頭のマイナス符号は桁数に数えない）</remarks>
		public bool CheckDecimalDigits(string sValue, int iIntegerDigitsNumber, int iDecimalDigitsNumber)
		{
			return Process_String.CheckDecimalDigits(sValue, iIntegerDigitsNumber, iDecimalDigitsNumber);
		}

		/// <summary>
		/// 指定した文字列が数値であり、指定した範囲以内か確認する
		/// </summary>
		/// <param name="sValue">評価対象文字列</param>
		/// <param name="dMin">下限値</param>
		/// <param name="dMax">上限値</param>
		/// <param name="iIntegerDigitsNumber">整数部の文字列長（指定範囲以内か）</param>
		/// <param name="iDecimalDigitsNumber">少数部の文字列長（指定範囲以内か）</param>
		/// <returns></returns>
		public eCheckDecimalStringResult CheckDecimalString(string sValue, decimal dMin, decimal dMax, int iIntegerDigitsNumber, int iDecimalDigitsNumber)
		{
			return Process_String.CheckDecimalString(sValue, dMin, dMax, iIntegerDigitsNumber, iDecimalDigitsNumber);
		}

		/// <summary>
		/// 数値（マイナス値含む）を含む文字列から数値を抽出
		/// </summary>
		/// <param name="sValue">対象文字列</param>
		/// <returns>数値（マイナス値含む）</returns>
		/// <exception cref="System.Exception">文字列に数値の含まれない場合</exception>
		public string ExtractDoubleFromString(string sValue)
		{
			return Process_String.ExtractDoubleFromString(sValue);
		}

		/// <summary>
		/// 数値を含む文字列から数値を抽出
		/// </summary>
		/// <param name="sValue">対象文字列</param>
		/// <param name="tMinus">マイナス値を含ませるか</param>
		/// <returns>数値</returns>
		/// <exception cref="System.Exception">文字列に数値の含まれない場合</exception>
		public string ExtractDoubleFromString(string sValue, bool tMinus)
		{
			return Process_String.ExtractDoubleFromString(sValue, tMinus);
		}

		/// <summary>
		/// 数値（マイナス値含む）を含む文字列から数値を抽出
		/// </summary>
		/// <param name="sValue">対象文字列</param>
		/// <returns>マイナス値を含む文字列</returns>
		/// <exception cref="System.Exception">文字列に数値の含まれない場合</exception>
		public string ExtractIntegerFromString(string sValue)
		{
			return Process_String.ExtractIntegerFromString(sValue);
		}

		/// <summary>
		/// 数値を含む文字列から数値を抽出
		/// </summary>
		/// <param name="sValue">対象文字列</param>
		/// <param name="tMinus">マイナス値を含ませるか</param>
		/// <returns>数値</returns>
		/// <exception cref="System.Exception">文字列に数値の含まれない場合</exception>
		public string ExtractIntegerFromString(string sValue, bool tMinus)
		{
			return Process_String.ExtractIntegerFromString(sValue, tMinus);
		}

		/// <summary>
		/// 文字列を整数番号型に変換します。
		/// </summary>
		/// <param name="sValue">値</param>
		/// <returns>整数番号</returns>
		public int ToInt(string sValue)
		{
			return Process_String.ToInt(sValue);
		}

		/// <summary>
		/// 文字列を整数番号型に変換します。
		/// </summary>
		/// <param name="sValue">値</param>
		/// <returns>整数番号 または０</returns>
		public int ToIntOrZero(string sValue)
		{
			return Process_String.ToIntOrZero(sValue);
		}

		/// <summary>
		/// 文字列を整数番号型に変換します。
		/// </summary>
		/// <param name="sValue">値</param>
		/// <returns>整数番号 または０</returns>
		public int ToIntOrZero2(string sValue)
		{
			return Process_String.ToIntOrZero2(sValue);
		}
		


		/// <summary>
		/// 文字列を整数番号型に変換します。
		/// </summary>
		/// <param name="sValue">値</param>
		/// <returns>整数番号、失敗時はnull</returns>
		public int? ToIntOrNull(string sValue)
		{
			return Process_String.ToIntOrNull(sValue);
		}

		/// <summary>
		/// 文字列を8バイト整数番号型に変換します。
		/// </summary>
		/// <param name="sValue">値</param>
		/// <returns>整数番号、失敗時はnull</returns>
		public long? ToInt64OrNull(string sValue)
		{
			return Process_String.ToInt64OrNull(sValue);
		}

		/// <summary>
		/// 文字列を8バイト整数番号型 → 0 に変換します。
		/// </summary>
		/// <param name="sValue">値</param>
		/// <returns>整数番号、失敗時は0</returns>
		public long ToInt64OrZero(string sValue)
		{
			return Process_String.ToInt64OrZero(sValue);
		}

		/// <summary>
		/// 文字列を整数番号型（正の整数限定）に変換します。
		/// </summary>
		/// <param name="sValue">値</param>
		/// <returns>整数番号、失敗時またはゼロならnull</returns>
		public int? ToIntOrNullExceptZero(string sValue)
		{
			return Process_String.ToIntOrNullExceptZero(sValue);
		}
	
		/// <summary>
		/// 文字列を小数点付き数値型に変換します。
		/// </summary>
		/// <param name="sValue">値</param>
		/// <returns>小数点付き数値</returns>
		public double ToDouble(string sValue)
		{
			return Process_String.ToDouble(sValue);
		}

		/// <summary>
		/// 文字列を小数点付き数値型に変換します。
		/// </summary>
		/// <param name="sValue">値</param>
		/// <returns>小数点付き数値、失敗時はnull</returns>
		public double? ToDoubleOrNull(string sValue)
		{
			return Process_String.ToDoubleOrNull(sValue);
		}

		/// <summary>
		/// 文字列を小数点付き数値型に変換します。
		/// </summary>
		/// <param name="sValue">値</param>
		/// <returns>小数点付き数値、失敗時は０</returns>
		public double ToDoubleOrZero(string sValue)
		{
			return Process_String.ToDoubleOrZero(sValue);
		}

		/// <summary>
		/// 文字列を小数点付き数値型に変換します。
		/// </summary>
		/// <param name="sValue">値</param>
		/// <returns>小数点付き数値</returns>
		public float ToSingle(string sValue)
		{
			return Process_String.ToSingle(sValue);
		}

		/// <summary>
		/// 文字列を小数点付き数値型に変換します。
		/// </summary>
		/// <param name="sValue">値</param>
		/// <returns>小数点付き数値</returns>
		public float? ToSingleOrNull(string sValue)
		{
			return Process_String.ToSingleOrNull(sValue);
		}

		/// <summary>
		/// 文字列を小数点付き数値型に変換します。
		/// </summary>
		/// <param name="sValue">値</param>
		/// <returns>小数点付き数値、失敗時は０</returns>
		public float ToSingleOrZero(string sValue)
		{
			return Process_String.ToSingleOrZero(sValue);
		}

		/// <summary>
		/// 文字列を小数点付き数値型に変換します。
		/// </summary>
		/// <param name="sValue">値</param>
		/// <returns>小数点付き数値</returns>
		public decimal ToDecimal(string sValue)
		{
			return Process_String.ToDecimal(sValue);
		}

		/// <summary>
		/// 文字列を小数点付き数値型に変換します。
		/// </summary>
		/// <param name="sValue">値</param>
		/// <returns>小数点付き数値、失敗時は0</returns>
		public decimal ToDecimalOrZero(string sValue)
		{
			return Process_String.ToDecimalOrZero(sValue);
		}

		/// <summary>
		/// 文字列を小数点付き数値型に変換します。
		/// </summary>
		/// <param name="sValue">値</param>
		/// <returns>小数点付き数値</returns>
		public decimal? ToDecimalOrNull(string sValue)
		{
			return Process_String.ToDecimalOrNull(sValue);
		}


		/// <summary>
		/// 文字列を日付型に変換します。
		/// </summary>
		/// <param name="sValue">値</param>
		/// <returns>日付型</returns>
		public DateTime ToDateTime(string sValue)
		{
			return Process_String.ToDateTime(sValue);
		}

		/// <summary>
		/// 文字列を日付型に変換します。
		/// </summary>
		/// <param name="sValue">値</param>
		/// <returns>日付型</returns>
		public DateTime ToDateTime(string sValue, string sFormat)
		{
			return Process_String.ToDateTime(sValue, sFormat);
		}

		/// <summary>
		/// 文字列を日付型に変換します。
		/// </summary>
		/// <param name="sValue">値</param>
		/// <returns>日付型</returns>
		public DateTime? ToDateTimeOrNull(string sValue)
		{
			return Process_String.ToDateTimeOrNull(sValue);
		}

		/// <summary>
		/// 文字列を日付型に変換します。
		/// </summary>
		/// <param name="sValue">値</param>
		/// <returns>日付型</returns>
		public DateTime? ToDateTimeOrNull(string sValue, string sFormat)
		{
			return Process_String.ToDateTimeOrNull(sValue, sFormat);
		}

		/// <summary>
		/// 文字列を日付文字列型に変換します。
		/// </summary>
		/// <param name="sValue">値</param>
		/// <returns>日付文字列、失敗時は String.Empty</returns>
		public string ToDateString(string sValue, string sFormat)
		{
			return Process_String.ToDateString(sValue, sFormat);
		}

		/// <summary>
		/// 文字列を真偽値に変換します。
		/// </summary>
		/// <param name="sValue">値</param>
		/// <returns>真偽値</returns>
		public bool ToBool(string sValue)
		{
			return Process_String.ToBool(sValue);
		}

		/// <summary>
		/// 文字列(値がなければNULL)を真偽値(値がなければNULL)に変換します。
		/// </summary>
		/// <param name="sValue">値</param>
		/// <returns>真偽値(もしくは成立しなければ NULL)</returns>
		public bool? ToBoolOrNull(string sValue)
		{
			return Process_String.ToBoolOrNull(sValue);
		}

		/// <summary>
		/// 文字列をファイル名で正規なものにします。
		/// </summary>
		/// <param name="sFileName">変換したい文字列</param>
		/// <returns>変換結果</returns>
		public string ToValidFileName(string sFileName)
		{
			return Process_String.ToValidFileName(sFileName);
		}

		/// <summary>
		/// 文字列を全角に変換します
		/// </summary>
		/// <param name="sValue">変換前文字</param>
		/// <returns>変換後文字</returns>
		public string ToWide(string sValue)
		{
			return Process_String.ToWide(sValue);
		}

		/// <summary>
		/// 文字列を半角に変換します
		/// </summary>
		/// <param name="sValue">変換前文字</param>
		/// <returns>変換後文字</returns>
		public string ToNarrow(string sValue)
		{
			return Process_String.ToNarrow(sValue);
		}

		/// <summary>
		/// 先頭から切り出して文字列にします
		/// </summary>
		/// <param name="sValue">変換前文字</param>
		/// <param name="iLimitBytes">制限バイト</param>
		/// <returns>変換後文字</returns>
		/// <remarks>全角は２バイトにカウントするので注意</remarks>
		public string ToCutoutString(string sValue, int iLimitBytes)
		{
			return Process_String.ToCutoutString(sValue, iLimitBytes);
		}

		/// <summary>
		/// 丸め型のオーバーロードメソッドを隠蔽したメソッド
		/// </summary>
		/// <param name="sValue">値</param>
		/// <param name="iDigit">小数点以下桁数</param>
		/// <returns>丸め型</returns>
		public decimal ToRound(string sValue, int iDigit)
		{
			return Process_String.ToRound(sValue, iDigit);
		}

		/// <summary>
		/// 丸め型のオーバーロードメソッドを隠蔽したメソッド
		/// </summary>
		/// <param name="sValue">値</param>
		/// <param name="iDigit">小数点以下桁数</param>
		/// <returns>切捨て型</returns>
		public decimal ToRoundDown(string sValue, int iDigit)
		{
			return Process_String.ToRoundDown(sValue, iDigit);
		}

		/// <summary>
		/// 丸め型のオーバーロードメソッドを隠蔽したメソッド
		/// </summary>
		/// <param name="sValue">値</param>
		/// <param name="iDigit">小数点以下桁数</param>
		/// <returns>切捨て型(文字列)</returns>
		public string ToRoundDownString(string sValue, int iDigit)
		{
			return Process_String.ToRoundDownString(sValue, iDigit);
		}

		/// <summary>
		/// 丸め型のオーバーロードメソッドを隠蔽したメソッド
		/// </summary>
		/// <param name="sValue">値</param>
		/// <returns>切捨て型(小数第6位まで)</returns>
		public decimal ToRoundDown_Default(string sValue)
		{
			return Process_String.ToRoundDown_Default(sValue);
		}

		/// <summary>
		/// 正規表現に一致した部分だけを連結した文字列にします。
		/// </summary>
		/// <param name="sValue">変換対象</param>
		/// <returns>変換結果</returns>
		public string ToRegularExpressionTrim(string sValue, string sRegularExpression)
		{
			return Process_String.ToRegularExpressionTrim(sValue, sRegularExpression);
		}

		/// <summary>
		/// ハッシュ（SHA256）からのハッシュ値自体を16進数の文字列に変換する
		/// </summary>
		/// <param name="sValue">ハッシュ化したい文字列</param>
		/// <returns>64文字のハッシュ値</returns>
		public string ToHash(string sValue)
		{
			return Process_String.ToHash(sValue);
		}

		/// <summary>
		/// 金額を文字列に変換します。
		/// </summary>
		/// <param name="sValue">金額</param>
		/// <returns>金額文字列</returns>
		/// <remarks>
		/// 1桁単位にして特定桁にカンマをつけて文字列化
		/// </remarks>
		public string ToPrice(string sValue)
		{
			return Process_String.ToPrice(sValue);
			
		}

		/// <summary>
		/// 金額を文字列に変換します。
		/// </summary>
		/// <param name="sValue">金額</param>
		/// <returns>金額文字列</returns>
		/// <remarks>
		/// 1桁単位にして特定桁にカンマをつけて文字列化
		/// </remarks>
		public string ToPriceOrNull(string sValue)
		{
			return Process_String.ToPriceOrNull(sValue);
		}
	}

	/// <summary>
	/// String と C#値の相互変換 を扱うクラスです。
	/// </summary>
	public static class Process_String
	{
		#region Git情報

		/// <summary>
		/// String と C#値の 相互変換 機能を扱います。
		/// </summary>
		#endregion

		#region 構造体

		#endregion

		#region フィールド定数
		/// <summary>
		/// Shift_JISの文字列の符号化表現
		/// </summary>
		static System.Text.Encoding ENCODING_SHIFT_JIS	= System.Text.Encoding.GetEncoding("shift_jis");
		#endregion

		#region メニューで使用する公開メソッド

		#endregion

		#region 外部公開メソッド

		#endregion

		#region イベント

		#endregion

		#region 内部メソッド

		#endregion

		#region メソッド

		/// <summary>
		/// 数値かどうか判定する
		/// </summary>
		/// <param name="sValue">評価対象文字列</param>
		/// <returns>数値の場合、true。数値以外の場合、false。</returns>
		public static bool IsNumeric(this string sValue)
		{
			// Every method in this class rethrows failures as ValueChangerException built from the
			// input text, so callers catch that type rather than the underlying exceptions.
			try
			{
				double d;
				// TryParse does not throw on bad input and uses the current culture. Group
				// separators, as in "1,000", and the culture's NaN and infinity symbols count as
				// numeric. Null gives false.
				return Double.TryParse(sValue, out d);
			}
			catch (Exception ex)
			{
				throw new ValueChangerException(sValue,ex);
			}
		}

		/// <summary>
		/// 数値かどうか判定する
		/// </summary>
		/// <param name="sValue">評価対象文字列</param>
		/// <returns>数値の場合、true。数値以外の場合、false。</returns>
		public static bool IsDecimal(this string sValue)
		{
			try
			{
				decimal d;
				// Unlike IsNumeric, null throws at Trim and is rethrown as ValueChangerException.
				return Decimal.TryParse(sValue.Trim(), out d);
			}
			catch (Exception ex)
			{
				throw new ValueChangerException(sValue, ex);
			}
		}

		/// <summary>
		/// バイト数で数える。なお、ENCODING_SHIFT_JISでカウント
		/// </summary>
		/// <param name="sValue">文字列</param>
		/// <returns>文字列の単位がBYTEでカウントした時の文字数。（全角を８、半角を７と数えない）</returns>
		public static int GetLengthByBytes(this string sValue)
		{
			try
			{
				// Null and empty text give 0 without using the encoding.
				if (String.IsNullOrEmpty(sValue))
				{
					return 0;
				}

				// This counts Shift_JIS bytes, so "aあ" is 3.
				return ENCODING_SHIFT_JIS.GetByteCount(sValue);
			}
			catch (Exception ex)
			{
				throw new ValueChangerException(sValue, ex);
			}
		}

		/// <summary>
		/// 指定した文字列がその整数部分と少数部分の桁数が指定の桁数以内か
		/// </summary>
		/// <param name="sValue">評価対象文字列</param>
		/// <param name="iIntegerDigitsNumber">整数部の文字列長（指定範囲以内か）</param>
		/// <param name="iDecimalDigitsNumber">少数部の文字列長（指定範囲以内か）</param>
		/// <returns></returns>
		/// <remarks>数値と小数点のみ対象（先頭のマイナス符号は桁数に数えない）</remarks>
		public static bool CheckDecimalDigits(this string sValue, int iIntegerDigitsNumber, int iDecimalDigitsNumber)
		{
			// Null, empty or whitespace-only text counts as within the digit limits.
			if (String.IsNullOrWhiteSpace(sValue))
			{
				return true;
			}

			try
			{
				// The input itself is parsed with the current culture, matching the separator used
				// for the split below. Text that does not parse throws and is rethrown as
				// ValueChangerException.
				decimal input		= Decimal.Parse(sValue);
				// The limit is built with '.' and parsed with the invariant culture, so it does
				// not depend on the current culture. With 3 integer and 2 decimal digits it is
				// 999.99. Negative digit counts make the string constructor throw, and two zero
				// counts leave just "." which does not parse.
				var limit			= Decimal.Parse(new string('9', iIntegerDigitsNumber) + "." + new string('9', iDecimalDigitsNumber), System.Globalization.CultureInfo.InvariantCulture);
				var valueArr		= sValue.TrimStart('-').Split(System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator.ToCharArray());

				// Only the upper side is compared with the limit. Negative values are held to the
				// digit counts only by the length checks that follow.
				if (input > limit)
				{
					return false;
				}
				else if (valueArr.Length == 2)
				{
					// The leading minus was stripped only for counting, so "-1234.5" with 3
					// integer digits is rejected here by length even though it is below the limit.
					// Each part's length counts every character in it.
					if (valueArr[0].Length > iIntegerDigitsNumber || valueArr[1].Length > iDecimalDigitsNumber)
					{
						return false;
					}
				}

				else if (valueArr.Length == 1)
				{
					if (valueArr[0].Length > iIntegerDigitsNumber)
					{
						return false;
					}
				}
				else
				{
					return false;
				}

				return true;
			}
			catch (Exception ex)
			{
				throw new ValueChangerException(sValue, ex);
			}
		}

		/// <summary>
		/// 指定した文字列が数値であり、指定した範囲以内か確認する
		/// </summary>
		/// <param name="sValue">評価対象文字列</param>
		/// <param name="dMin">下限値</param>
		/// <param name="dMax">上限値</param>
		/// <param name="iIntegerDigitsNumber">整数部の文字列長（指定範囲以内か）</param>
		/// <param name="iDecimalDigitsNumber">少数部の文字列長（指定範囲以内か）</param>
		/// <returns></returns>
		public static eCheckDecimalStringResult CheckDecimalString(this string sValue, decimal dMin, decimal dMax, int iIntegerDigitsNumber, int iDecimalDigitsNumber)
		{
			try
			{
				// The parsed value starts at dMin so that null or empty input, which skips
				// parsing, passes the lower bound check. It also passes the upper bound whenever
				// dMin is not above dMax, and the digit check accepts it, so empty input ends as
				// Valid.
				var input	= dMin;
				// _amountが空白の時、StringからDecimalに直すときに0.00扱いになってしまい、
				// OKとなってしまうので、
				// _amountが空白ならOKとします
				var isValidInput	= string.IsNullOrEmpty(sValue) || decimal.TryParse(sValue, out input);
				// Whitespace-only text is not empty, so it reaches TryParse, fails and returns
				// InvalidFormat.
				if (!isValidInput) { return eCheckDecimalStringResult.InvalidFormat; }
            

				if (input < dMin) { return eCheckDecimalStringResult.UnderLimit; }
				if (input > dMax) { return eCheckDecimalStringResult.OverLimit; }
            
				// The range checks run first, so a value that is both out of range and too long
				// reports UnderLimit or OverLimit, never InvalidDecimalDigits.
				if (!CheckDecimalDigits(sValue, iIntegerDigitsNumber, iDecimalDigitsNumber)) 
				{
					return eCheckDecimalStringResult.InvalidDecimalDigits;
				}
            

				return eCheckDecimalStringResult.Valid;
			}
			catch (Exception ex)
			{
				throw new ValueChangerException(sValue, ex);
			}
		}


		

		/// <summary>
		/// 数値（マイナス値含む）を含む文字列から数値を抽出
		/// </summary>
		/// <param name="sValue">対象文字列</param>
		/// <returns>数値（マイナス値含む）</returns>
		/// <exception cref="System.Exception">文字列に数値の含まれない場合</exception>
		public static string ExtractDoubleFromString(this string sValue)
		{
			try
			{
				// Failures inside the overload are already wrapped, so a failure here nests one
				// ValueChangerException inside another.
				return ExtractDoubleFromString(sValue, true);
			}
			catch (Exception ex)
			{
				throw new ValueChangerException(sValue, ex);
			}
		}

		/// <summary>
		/// 数値を含む文字列から数値を抽出
		/// </summary>
		/// <param name="sValue">対象文字列</param>
		/// <param name="tMinus">マイナス値を含ませるか</param>
		/// <returns>数値</returns>
		/// <exception cref="System.Exception">文字列に数値の含まれない場合</exception>
		public static string ExtractDoubleFromString(this string sValue, bool tMinus)
		{
			try
			{
				var sRet		= string.Empty;
				// Null input throws here, and the exception is rethrown as ValueChangerException.
				var tmpStr		= sValue.Trim();
				if (tMinus)
				{
					foreach(var c in tmpStr)
					{
						// Digits, commas, dots and minus signs are kept wherever they occur and
						// everything else is dropped, so "abc-12,345.6 yen" becomes "-12,345.6".
						if((c >= '0' && 
							c <= '9') || 
							c == ',' || 
							c == '.' || 
							c == '-')
						{
							sRet			+= c;
						}
					}
				}
				else
				{
					foreach(var c in tmpStr)
					{
						if((c >= '0' && c <= '9') || 
							c == ',' || c == '.')
						{
							sRet			+= c;
						}
					}
				}
            
				double result	= 0;
				// The gathered characters are checked under the current culture. If they do not
				// form a number, such as "1-2", the result is String.Empty rather than an
				// exception. The returned text is the filtered string, not a reformatted number.
				if (!double.TryParse(sRet, out result))
				{
					sRet		= String.Empty;
				}
				return sRet;
			}
			catch (Exception ex)
			{
				throw new ValueChangerException(sValue, ex);
			}
		}

		/// <summary>
		/// 数値（マイナス値含む）を含む文字列から数値を抽出
		/// </summary>
		/// <param name="sValue">対象文字列</param>
		/// <returns>マイナス値を含む文字列</returns>
		/// <exception cref="System.Exception">文字列に数値の含まれない場合</exception>
		public static string ExtractIntegerFromString(this string sValue)
		{
			try
			{
				return ExtractIntegerFromString(sValue, true);
			}
			catch (Exception ex)
			{
				throw new ValueChangerException(sValue, ex);
			}
		}

		/// <summary>
		/// 数値を含む文字列から数値を抽出
		/// </summary>
		/// <param name="sValue">対象文字列</param>
		/// <param name="tMinus">マイナス値を含ませるか</param>
		/// <returns>数値</returns>
		/// <exception cref="System.Exception">文字列に数値の含まれない場合</exception>
		public static string ExtractIntegerFromString(this string sValue, bool tMinus)
		{
			try
			{
				var sRet		= string.Empty;
				var tmpStr		= sValue.Trim();
				if (tMinus)
				{
					foreach (var c in tmpStr)
					{
						// Minus signs are kept anywhere, like digits, and the first comma or dot
						// ends the scan. So "-12.7" gives "-12" and "1,234" gives "1".
						if ((0 <= c.CompareTo('0') && 
							c.CompareTo('9') <= 0) || 
							c == '-')
						{
							sRet	+= c;
						}
						else if(c == ',' || 
							c == '.')
						{
							break;
						}
					}
				}
				else
				{
					foreach (var c in tmpStr)
					{
						if (0 <= c.CompareTo('0') && 
							c.CompareTo('9') <= 0)
						{
							sRet	+= c;
						}
						else if(c == ',' || 
							c == '.')
						{
							break;
						}
					}
				}
            
				int result	= 0;
				// Text outside the Int32 range, text with a misplaced minus such as "1-2", and
				// text with no digits at all fail here, and the result is String.Empty.
				if (!int.TryParse(sRet, out result))
				{
					sRet	= String.Empty;
				}
				return sRet;
			}
			catch (Exception ex)
			{
				throw new ValueChangerException(sValue, ex);
			}
		}


		/// <summary>
		/// 文字列を整数番号型に変換します。
		/// </summary>
		/// <param name="sValue">値</param>
		/// <returns>整数番号</returns>
		public static int ToInt(this string sValue)
		{
			try
			{
				return Int32.Parse(sValue);
			}
			catch (Exception ex)
			{
				throw new ValueChangerException(sValue, ex);
			}
		}

		/// <summary>
		/// 文字列を整数番号型に変換します。
		/// </summary>
		/// <param name="sValue">値</param>
		/// <returns>整数番号 または０</returns>
		public static int ToIntOrZero(this string sValue)
		{
			try
			{
				var orgValue	= 0;
				if (Int32.TryParse(sValue, out orgValue))
				{
					return orgValue;
				}
				return 0;
			}
			catch (Exception ex)
			{
				throw new ValueChangerException(sValue, ex);
			}
		}

		/// <summary>
		/// 文字列を整数番号型に変換します。
		/// </summary>
		/// <param name="sValue">値</param>
		/// <returns>整数番号 または０</returns>
		public static int ToIntOrZero2(this string sValue)
		{
			try
			{
				// Null input throws here and is rethrown as ValueChangerException.
				for (int i = 0; i < sValue.Length; i++)
				{
					// Only the leading run of ASCII digits is used. "12ab" gives 12, while any
					// other first character, including a minus sign or a space, gives 0.
					if ("0123456789".IndexOf(sValue.Substring(i,1)) < 0)
					{
						if (i == 0)
						{
							return 0;
						}
						else
						{
							return ToIntOrZero(sValue.Substring(0,i));
						}
					}
				}
            
				// This is reached when every character is a digit, and for the empty string, which
				// gives 0. A digit run beyond the Int32 range also gives 0 through ToIntOrZero.
				return ToIntOrZero(sValue);
			}
			catch (Exception ex)
			{
				throw new ValueChangerException(sValue, ex);
			}
		}
		


		/// <summary>
		/// 文字列を整数番号型に変換します。
		/// </summary>
		/// <param name="sValue">値</param>
		/// <returns>整数番号、失敗時はnull</returns>
		public static int? ToIntOrNull(this string sValue)
		{
			try
			{
				var orgValue	= 0;
				if (Int32.TryParse(sValue, out orgValue))
				{
					return orgValue;
				}
				return null;
			}
			catch (Exception ex)
			{
				throw new ValueChangerException(sValue, ex);
			}
		}

		/// <summary>
		/// 文字列を8バイト整数番号型に変換します。
		/// </summary>
		/// <param name="sValue">値</param>
		/// <returns>整数番号、失敗時はnull</returns>
		public static long? ToInt64OrNull(this string sValue)
		{
			try
			{
				var orgValue	= 0l;
				if (Int64.TryParse(sValue, out orgValue))
				{
					return orgValue;
				}
				return null;
			}
			catch (Exception ex)
			{
				throw new ValueChangerException(sValue, ex);
			}
		}

		/// <summary>
		/// 文字列を8バイト整数番号型 → 0 に変換します。
		/// </summary>
		/// <param name="sValue">値</param>
		/// <returns>整数番号、失敗時は0</returns>
		public static long ToInt64OrZero(this string sValue)
		{
			try
			{
				var orgValue	= 0l;
				if (Int64.TryParse(sValue, out orgValue))
				{
					return orgValue;
				}
				return 0l;
			}
			catch (Exception ex)
			{
				throw new ValueChangerException(sValue, ex);
			}
		}

		/// <summary>
		/// 文字列を整数番号型（正の整数限定）に変換します。
		/// </summary>
		/// <param name="sValue">値</param>
		/// <returns>整数番号、失敗時またはゼロならnull</returns>
		public static int? ToIntOrNullExceptZero(this string sValue)
		{
			try
			{
				int iValue;
				// Zero and negative numbers give null, as unparsable text does.
				if (Int32.TryParse(sValue, out iValue) && iValue > 0)
				{
					return iValue;
				}
				return null;
			}
			catch (Exception ex)
			{
				throw new ValueChangerException(sValue, ex);
			}
		}
	
		/// <summary>
		/// 文字列を小数点付き数値型に変換します。
		/// </summary>
		/// <param name="sValue">値</param>
		/// <returns>小数点付き数値</returns>
		public static double ToDouble(this string sValue)
		{
			try
			{
				// This parses with the current culture's separators, like the other Parse and
				// TryParse calls here. Failure, including null, is rethrown as
				// ValueChangerException.
				return Double.Parse(sValue);
			}
			catch (Exception ex)
			{
				throw new ValueChangerException(sValue, ex);
			}
		}

		/// <summary>
		/// 文字列を小数点付き数値型に変換します。
		/// </summary>
		/// <param name="sValue">値</param>
		/// <returns>小数点付き数値、失敗時はnull</returns>
		public static double? ToDoubleOrNull(this string sValue)
		{
			try
			{
				var orgValue	= 0d;
				// Null and unparsable text both give null, and bad input does not throw.
				if (Double.TryParse(sValue, out orgValue))
				{
					return orgValue;
				}
				return null;
			}
			catch (Exception ex)
			{
				throw new ValueChangerException(sValue, ex);
			}
		}

		/// <summary>
		/// 文字列を小数点付き数値型に変換します。
		/// </summary>
		/// <param name="sValue">値</param>
		/// <returns>小数点付き数値、失敗時は０</returns>
		public static double ToDoubleOrZero(this string sValue)
		{
			try
			{
				var orgValue	= 0d;
				if (Double.TryParse(sValue, out orgValue))
				{
					return orgValue;
				}
				return 0;
			}
			catch (Exception ex)
			{
				throw new ValueChangerException(sValue, ex);
			}
		}

		/// <summary>
		/// 文字列を小数点付き数値型に変換します。
		/// </summary>
		/// <param name="sValue">値</param>
		/// <returns>小数点付き数値</returns>
		public static float ToSingle(this string sValue)
		{
			try
			{
				return Single.Parse(sValue);
			}
			catch (Exception ex)
			{
				throw new ValueChangerException(sValue, ex);
			}
		}

		/// <summary>
		/// 文字列を小数点付き数値型に変換します。
		/// </summary>
		/// <param name="sValue">値</param>
		/// <returns>小数点付き数値</returns>
		public static float? ToSingleOrNull(this string sValue)
		{
			try
			{
				var orgValue	= 0f;
				if (Single.TryParse(sValue, out orgValue))
				{
					return orgValue;
				}
				return null;
			}
			catch (Exception ex)
			{
				throw new ValueChangerException(sValue, ex);
			}
		}

		/// <summary>
		/// 文字列を小数点付き数値型に変換します。
		/// </summary>
		/// <param name="sValue">値</param>
		/// <returns>小数点付き数値、失敗時は０</returns>
		public static float ToSingleOrZero(this string sValue)
		{
			try
			{
				var orgValue	= 0f;
				if (Single.TryParse(sValue, out orgValue))
				{
					return orgValue;
				}
				return 0;
			}
			catch (Exception ex)
			{
				throw new ValueChangerException(sValue, ex);
			}
		}

		/// <summary>
		/// 文字列を小数点付き数値型に変換します。
		/// </summary>
		/// <param name="sValue">値</param>
		/// <returns>小数点付き数値</returns>
		public static decimal ToDecimal(this string sValue)
		{
			try
			{
				return Decimal.Parse(sValue);
			}
			catch (Exception ex)
			{
				throw new ValueChangerException(sValue, ex);
			}
		}

		/// <summary>
		/// 文字列を小数点付き数値型に変換します。
		/// </summary>
		/// <param name="sValue">値</param>
		/// <returns>小数点付き数値、失敗時は0</returns>
		public static decimal ToDecimalOrZero(this string sValue)
		{
			try
			{
				var orgValue	= 0m;
				if (Decimal.TryParse(sValue, out orgValue))
				{
					return orgValue;
				}
				return 0;
			}
			catch (Exception ex)
			{
				throw new ValueChangerException(sValue, ex);
			}
		}

		/// <summary>
		/// 文字列を小数点付き数値型に変換します。
		/// </summary>
		/// <param name="sValue">値</param>
		/// <returns>小数点付き数値</returns>
		public static decimal? ToDecimalOrNull(this string sValue)
		{
			try
			{
				var orgValue	= 0m;
				if (Decimal.TryParse(sValue, out orgValue))
				{
					return orgValue;
				}
				return null;
			}
			catch (Exception ex)
			{
				throw new ValueChangerException(sValue, ex);
			}
		}


		/// <summary>
		/// 文字列を日付型に変換します。
		/// </summary>
		/// <param name="sValue">値</param>
		/// <returns>日付型</returns>
		public static DateTime ToDateTime(this string sValue)
		{
			try
			{
				// This parses with the current culture, so the same text can give a different date
				// under another culture setting.
				return DateTime.Parse(sValue);
			}
			catch (Exception ex)
			{
				throw new ValueChangerException(sValue, ex);
			}
		}

		/// <summary>
		/// 文字列を日付型に変換します。
		/// </summary>
		/// <param name="sValue">値</param>
		/// <returns>日付型</returns>
		public static DateTime ToDateTime(this string sValue, string sFormat)
		{
			try
			{
				// The text must match sFormat exactly under the invariant culture. With
				// DateTimeStyles.None, no surrounding whitespace is allowed.
				return DateTime.ParseExact(sValue, sFormat, System.Globalization.DateTimeFormatInfo.InvariantInfo, System.Globalization.DateTimeStyles.None);
			}
			catch (Exception ex)
			{
				throw new ValueChangerException(sValue, ex);
			}
		}

		/// <summary>
		/// 文字列を日付型に変換します。
		/// </summary>
		/// <param name="sValue">値</param>
		/// <returns>日付型</returns>
		public static DateTime? ToDateTimeOrNull(this string sValue)
		{
			try
			{
				var orgValue	= DateTime.MinValue;
				if (DateTime.TryParse(sValue, out orgValue))
				{
					return orgValue;
				}
				return null;
			}
			catch (Exception ex)
			{
				throw new ValueChangerException(sValue, ex);
			}
		}

		/// <summary>
		/// 文字列を日付型に変換します。
		/// </summary>
		/// <param name="sValue">値</param>
		/// <returns>日付型</returns>
		public static DateTime? ToDateTimeOrNull(this string sValue, string sFormat)
		{
			try
			{
				var dt	= DateTime.MinValue;
				// This uses the same exact, invariant-culture match as ToDateTime with a format,
				// but failure gives null.
				if (DateTime.TryParseExact(sValue, sFormat, System.Globalization.DateTimeFormatInfo.InvariantInfo, System.Globalization.DateTimeStyles.None, out dt))
				{
					return dt;
				}
				return null;
			}
			catch (Exception ex)
			{
				throw new ValueChangerException(sValue, ex);
			}
		}

		/// <summary>
		/// 文字列を日付文字列型に変換します。
		/// </summary>
		/// <param name="sValue">値</param>
		/// <returns>日付文字列、失敗時は String.Empty</returns>
		public static string ToDateString(this string sValue, string sFormat)
		{
			try
			{
				try
				{
					// The text is parsed with the current culture and then formatted with sFormat.
					return sValue.ToDateTime().ToString(sFormat);
				}
				catch
				{
					// Any failure here, including null input, an unparsable date or an invalid
					// format string, ends as String.Empty instead of an exception.
					return String.Empty;
				}
			}
			catch (Exception ex)
			{
				throw new ValueChangerException(sValue, ex);
			}
		}

		/// <summary>
		/// 文字列を真偽値に変換します。
		/// </summary>
		/// <param name="sValue">値</param>
		/// <returns>真偽値</returns>
		public static bool ToBool(this string sValue)
		{
			try
			{
				bool bResult;
				// Only "1" and "true" in any letter case give true. Everything else, including "0"
				// and empty text, gives false. Null throws at ToLower and is rethrown.
				if (sValue == "1" || sValue.ToLower() == "true")
				{
					bResult	= true;
				}
				else
				{
					bResult	= false;
				}
				return bResult;
			}
			catch (Exception ex)
			{
				throw new ValueChangerException(sValue, ex);
			}
		}

		/// <summary>
		/// 文字列(値がなければNULL)を真偽値(値がなければNULL)に変換します。
		/// </summary>
		/// <param name="sValue">値</param>
		/// <returns>真偽値(もしくは成立しなければ NULL)</returns>
		public static bool? ToBoolOrNull(this string sValue)
		{
			try
			{
				bool? bResult;
				// The null-conditional calls let null reach the null result instead of throwing.
				// Only "1" or "true" and "0" or "false" map to values.
				if (sValue == "1" || sValue?.ToLower() == "true")
				{
					bResult	= true;
				}
				else if (sValue == "0" || sValue?.ToLower() == "false")
				{
					bResult	= false;
				}
				else
				{
					bResult	= null;
				}
				return bResult;
			}
			catch (Exception ex)
			{
				throw new ValueChangerException(sValue, ex);
			}
		}

		/// <summary>
		/// 文字列をファイル名で正規なものにします。
		/// </summary>
		/// <param name="sValue">変換したい文字列</param>
		/// <returns>変換結果</returns>
		public static string ToValidFileName(this string sValue)
		{
			try
			{
				var fileName	= sValue;
            
				foreach (char c in System.IO.Path.GetInvalidFileNameChars())
				{
					// Every character the platform rejects in file names, including path
					// separators, becomes '_', so the length is kept. Null throws and is rethrown.
					fileName	= fileName.Replace(c, '_');
				}
            
				return fileName;
                
			}
			catch (Exception ex)
			{
				throw new ValueChangerException(sValue, ex);
			}
		}

		/// <summary>
		/// 文字列を全角に変換します
		/// </summary>
		/// <param name="sValue">変換前文字</param>
		/// <returns>変換後文字</returns>
		public static string ToWide(this string sValue)
		{
			try
			{
				return Strings.StrConv(sValue, VbStrConv.Wide, 0);
			}
			catch (Exception ex)
			{
				throw new ValueChangerException(sValue, ex);
			}
		}

		/// <summary>
		/// 文字列を半角に変換します
		/// </summary>
		/// <param name="sValue">変換前文字</param>
		/// <returns>変換後文字</returns>
		public static string ToNarrow(this string sValue)
		{
			try
			{
				return Strings.StrConv(sValue, VbStrConv.Narrow, 0);
			}
			catch (Exception ex)
			{
				throw new ValueChangerException(sValue, ex);
			}
		}

		/// <summary>
		/// 先頭から切り出して文字列にします
		/// </summary>
		/// <param name="sValue">変換前文字</param>
		/// <param name="iLimitBytes">制限バイト</param>
		/// <returns>変換後文字</returns>
		/// <remarks>全角は２バイトにカウントするので注意</remarks>
		public static string ToCutoutString(this string sValue, int iLimitBytes)
		{
			try
			{
				// Null, empty text, or a limit of zero or less all give String.Empty.
				if (String.IsNullOrEmpty(sValue) || iLimitBytes <= 0)
				{
					return string.Empty;
				}
            
				var count		= 0;
				var countBytes	= 0;
				foreach (var c in sValue)
				{
					// Each character is measured on its own in Shift_JIS, where half-width
					// characters take one byte and full-width ones take two.
					countBytes		+= ENCODING_SHIFT_JIS.GetByteCount(c.ToString());
					// The comparison is strict, so a character that ends exactly at the limit is
					// kept. "abあ" gives "abあ" with a limit of 4 bytes and "ab" with 3, and the cut
					// never splits a character.
					if (iLimitBytes < countBytes)
					{
						break;
					}
					count			+= 1;
				}
				return sValue.Substring(0, count);
			}
			catch (Exception ex)
			{
				throw new ValueChangerException(sValue, ex);
			}
		}	
		/// <summary>
		/// 丸め型のオーバーロードメソッドを隠蔽したメソッド
		/// </summary>
		/// <param name="sValue">値</param>
		/// <param name="iDigit">小数点以下桁数</param>
		/// <returns>丸め型</returns>
		public static decimal ToRound(this string sValue, int iDigit)
		{
			try
			{
				// The text is parsed with the current culture before rounding. Null or unparsable
				// text throws and is rethrown.
				return Process_Decimal.ToRound(Decimal.Parse(sValue), iDigit);
			}
			catch (Exception ex)
			{
				throw new ValueChangerException(sValue, ex);
			}
		}// decimalを変換するとき丸め型でおけーーー！

		/// <summary>
		/// 丸め型のオーバーロードメソッドを隠蔽したメソッド
		/// </summary>
		/// <param name="sValue">値</param>
		/// <param name="iDigit">小数点以下桁数</param>
		/// <returns>切捨て型</returns>
		public static decimal ToRoundDown(this string sValue, int iDigit)
		{
			try
			{
				return Process_Decimal.ToRoundDown(Decimal.Parse(sValue), iDigit);
			}
			catch (Exception ex)
			{
				throw new ValueChangerException(sValue, ex);
			}
		}// decimalを変換するとき切り捨てでおけーーー！

		/// <summary>
		/// 丸め型のオーバーロードメソッドを隠蔽したメソッド
		/// </summary>
		/// <param name="sValue">値</param>
		/// <param name="iDigit">小数点以下桁数</param>
		/// <returns>切捨て型(文字列)</returns>
		public static string ToRoundDownString(this string sValue, int iDigit)
		{
			try
			{
				//小数点以下を切り捨てて、そこから文字列化する方法
				return Process_Decimal.ToRoundDownString(sValue.ToRoundDown(iDigit), iDigit);
			}
			catch (Exception ex)
			{
				throw new ValueChangerException(sValue, ex);
			}
		}// decimalを変換するとき切り捨てでおけーーー！

		/// <summary>
		/// 丸め型のオーバーロードメソッドを隠蔽したメソッド
		/// </summary>
		/// <param name="sValue">値</param>
		/// <returns>切捨て型(小数第6位まで)</returns>
		public static decimal ToRoundDown_Default(this string sValue)
		{
			try
			{
				return sValue.ToRoundDown(6);
			}
			catch (Exception ex)
			{
				throw new ValueChangerException(sValue, ex);
			}
		}// decimalを変換するとき切り捨てでおけーーー！


		/// <summary>
		/// 正規表現に一致した部分だけを連結した文字列にします。
		/// </summary>
		/// <param name="sValue">変換対象</param>
		/// <returns>変換結果</returns>
		public static string ToRegularExpressionTrim(this string sValue, string sRegularExpression)
		{
			try
			{
				var sb		= new System.Text.StringBuilder();
            
				// The pattern is compiled on every call. A null or invalid pattern throws and is
				// rethrown as ValueChangerException.
				var reg		= new Regex(sRegularExpression);
            
				// Matches are joined in order with nothing between them, so "[0-9]+" on "a12b3"
				// gives "123".
				for (var match = reg.Match(sValue); match.Success; match = match.NextMatch())
				{
					sb.Append(match.Value);
				}
            
				return sb.ToString();
			}
			catch (Exception ex)
			{
				throw new ValueChangerException(sValue, ex);
			}
			
		}

		/// <summary>
		/// ハッシュ（SHA256）からのハッシュ値自体を16進数の文字列に変換する
		/// </summary>
		/// <param name="sValue">ハッシュ化したい文字列</param>
		/// <returns>64文字のハッシュ値</returns>
		public static string ToHash(this string sValue)
		{
			try
			{
				byte[] aCryptResult;
				using (var oSha256 = new System.Security.Cryptography.SHA256CryptoServiceProvider())
				{
					// Null is hashed as the empty string, so null and "" give the same hash.
					aCryptResult	= oSha256.ComputeHash(System.Text.Encoding.UTF8.GetBytes(string.IsNullOrEmpty(sValue) == true ? String.Empty : sValue));
				}
				var sb				= new System.Text.StringBuilder();
            
				foreach(var hashByte in aCryptResult)
				{
					// Each of the 32 hash bytes becomes two uppercase hex digits, giving 64
					// characters.
					sb.AppendFormat("{0:X2}", hashByte);
				}
            
				return sb.ToString();
			}
			catch (Exception ex)
			{
				throw new ValueChangerException(sValue, ex);
			}
		}

		/// <summary>
		/// 金額を文字列に変換します。
		/// </summary>
		/// <param name="sValue">金額</param>
		/// <returns>金額文字列</returns>
		/// <remarks>
		/// 1桁単位にして特定桁にカンマをつけて文字列化
		/// </remarks>
		public static string ToPrice(this string sValue)
		{
			try
			{
				// ToDecimal already wraps parse failures, so an unparsable amount nests one
				// ValueChangerException inside another. ToPriceOrNull gives null instead.
				return Process_Decimal.ToPrice(sValue.ToDecimal());
			}
			catch (Exception ex)
			{
				throw new ValueChangerException(sValue, ex);
			}
		}

		/// <summary>
		/// 金額を文字列に変換します。
		/// </summary>
		/// <param name="sValue">金額</param>
		/// <returns>金額文字列</returns>
		/// <remarks>
		/// 1桁単位にして特定桁にカンマをつけて文字列化
		/// </remarks>
		public static string ToPriceOrNull(this string sValue)
		{
			try
			{
				var dVal	= sValue.ToDecimalOrNull();
				// Null, empty or unparsable amounts give null instead of throwing.
				if (!dVal.HasValue) { return null; }
            
				return Process_Decimal.ToPrice(dVal.Value);
			}
			catch (Exception ex)
			{
				throw new ValueChangerException(sValue, ex);
			}
		}
		#endregion

		#region 内部メソッド

		#endregion
	}//クラス終端
}//名前空間終端
