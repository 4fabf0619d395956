using System;

namespace Brasanor.Zalvinia.ValueChanger
{
	/// <summary>
	/// SqlとSQLServerの値の相互変換を行います。
	/// </summary>
	public class SqlChanger
	{
		/// <summary>
		///  対象を null または 空文字列判定をします。
		/// </summary>
		/// <param name="oValue">値</param>
		/// <returns>NULLか空文字の場合、true</returns>
		public bool IsNullOrEmpty(object oValue)
		{
			return Process_Sql.IsNullOrEmpty(oValue);
		}

		/// <summary>
		/// 対象を nullか空文字列であれば、null に変換します。
		/// </summary>
		/// <param name="oValue">値</param>
		/// <returns>SQLから利用できるNULL文字列</returns>
		public object CheckNull(object oValue)
		{
			return Process_Sql.CheckNull(oValue);
		}

		/// <summary>
		/// nullか空文字列であれば、null に変換します。
		/// </summary>
		/// <param name="oValue">値</param>
		/// <returns>number化できるならそのままかつ、文字列、SQLから利用できるNULL文字列</returns>
		public string CheckNullNum(object oValue)
		{
			return Process_Sql.CheckNullNum(oValue);
		}

		/// <summary>
		/// 対象が null か空文字列であれば、null に変換、さもなくばシングルクォートで引用します。
		/// </summary>
		/// <param name="oValue">値</param>
		/// <returns>nullか空文字列であれば、"NULL"文字列を、さもなくば、引用符をつけた値を出力します</returns>
		public string CheckNullOrQuotedStr(object oValue)
		{
			return Process_Sql.CheckNullOrQuotedStr(oValue);
		}

		/// <summary>
		/// SQLServer の NULL -> C#文字列型に変換
		/// </summary>
		/// <param name="oValue">値</param>
		/// <returns>C#文字列</returns>
		/// <remarks>
		/// DBNull を String 型のNullへ変換
		/// </remarks>
		public string ChangeNullStr(object oValue)
		{
			return Process_Sql.ChangeNullStr(oValue);
		}

		/// <summary>
		/// SQLServerの NULLをC#整数番号型に変換
		/// </summary>
		/// <param name="oValue">値</param>
		/// <returns>整数番号、NULLならnullになる。</returns>
		public int? ChangeNullNumN(object oValue)
		{
			return Process_Sql.ChangeNullNumN(oValue);
		}

		/// <summary>
		/// SQLServerの NULLをC#整数番号型に変換
		/// </summary>
		/// <param name="oValue">値</param>
		/// <returns>NULLであれば"0"を返します</returns>
		public int ChangeNullNum(object oValue)
		{
			return Process_Sql.ChangeNullNum(oValue);
		}

		/// <summary>
		/// SQLServerの NULLをC#整数番号型に変換
		/// </summary>
		/// <param name="oValue">値</param>
		/// <returns>NULLであれば"0.00"を返します</returns>
		public decimal ChangeNullDec(object oValue)
		{
			return Process_Sql.ChangeNullDec(oValue);
		}
		
		/// <summary>
		/// SQLServerの NULLをC#のDate型に変換
		/// </summary>
		/// <param name="oValue">値</param>
		/// <returns>日付型, NULLならNULLを入れたDate型を返します</returns>
		public DateTime? ChangeNullDate(object oValue)
		{
			return Process_Sql.ChangeNullDate(oValue);
		}

		/// <summary>
		/// Sql用の日付型に変換
		/// </summary>
		/// <param name="dDate">日付</param>
		/// <returns>Sql用文字列</returns>
		public string ChangeDateToString(DateTime? dDate)
		{
			return Process_Sql.ChangeDateToString(dDate);
		}

		/// <summary>
		/// SQLインジェクションのためのエスケープ
		/// </summary>
		/// <param name="sValue">変換対象</param>
		/// <returns>変換結果</returns>
		public string EscapeForSingle(string sValue)
		{
			return Process_Sql.EscapeForSingle(sValue);
		}

		/// <summary>
		/// SQLインジェクションのためのエスケープをし、シングルクオーテーションで囲みます
		/// </summary>
		/// <param name="sValue">変換対象</param>
		/// <returns>変換結果</returns>
		public string EscapeForSingleN(string sValue)
		{
			return Process_Sql.EscapeForSingleN(sValue);
		}

		/// <summary>
		/// 部分一致検索向け文字列ジェネレータ（前方と後方）
		/// </summary>
		/// <param name="sValue">元の文字列</param>
		/// <returns>エスケープしてエスケープ句がついた文字列</returns>
		/// <remarks>
		/// 一応関数化したけどコードそのものは
		/// serachValue1 = "'%" + EscapeValue + "%'";
		/// if (EscapeValue <> SearchValue) then serachValue1 = searchValue1 + " ESCAPE '|'"
		/// か以下のコードを使うほうがまだ早い。
		/// 
		/// あとからSQLインジェクション対策をするのではなく
		/// ここでSQLインジェクション対策をする。
		/// </remarks>
		public string EscapeForPartMatch(string sValue)
		{
			return Process_Sql.EscapeForPartMatch(sValue);
		}

		/// <summary>
		/// 部分一致検索向け文字列ジェネレータ（前方一致）
		/// </summary>
		/// <param name="sValue">元の文字列</param>
		/// <returns>エスケープしてエスケープ句がついた文字列</returns>
		/// <remarks>
		///
		/// あとからSQLインジェクション対策をするのではなく
		/// ここでSQLインジェクション対策をする。
		/// </remarks>
		public string EscapeForPrefMatch(string sValue)
		{
			return Process_Sql.EscapeForPrefMatch(sValue);
		}

		/// <summary>
		/// 部分一致検索向け文字列ジェネレータ（後方一致）
		/// </summary>
		/// <param name="sValue">元の文字列</param>
		/// <returns>エスケープしてエスケープ句がついた文字列</returns>
		/// <remarks>
		/// 一応関数化したけどコードそのものは
		/// sValue = "'%" + EscapeValue + "%'";
		/// if (EscapeValue <> SearchValue) then sValue = sValue + " ESCAPE '|'"
		/// か以下のコードを使うほうがまだ早い。
		/// 
		/// あとからSQLインジェクション対策をするのではなく
		/// ここでSQLインジェクション対策をする。
		/// </remarks>
		public string EscapeForBackMatch(string sValue)
		{
			return Process_Sql.EscapeForBackMatch(sValue);
		}
	}

	/// <summary>
	/// Sql と SQLServer 値の相互変換機構 を扱うクラスです。
	/// </summary>
	public static class Process_Sql
	{
		#region Git情報

		/// <summary>
		/// Sql と SQLServer 値の相互変換 機能を扱います。
		/// </summary>
		#endregion

		#region 構造体

		#endregion

		#region フィールド定数
		#endregion

		#region プロパティ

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
		///  対象を null か 空文字列判定をします。
		/// </summary>
		/// <param name="oValue">値</param>
		/// <returns>NULLか空文字の場合、true</returns>
		public static bool IsNullOrEmpty(this object oValue)
		{
			try
			{
				var rtnVal	= true;

				if (oValue == null)		{return rtnVal;}
				if (oValue == DBNull.Value)		{return rtnVal;}
				// Only an exactly empty ToString() counts as empty, so a string of spaces is not
				// null-or-empty.
				if (oValue.ToString() == String.Empty)		{return rtnVal;}

				return false;

			}
			catch (Exception ex)
			{
				throw new ValueChangerException(ex);
			}
		}

		/// <summary>
		///  対象を nullか空文字列であれば、null に変換します。
		/// </summary>
		/// <param name="oValue">値</param>
		/// <returns>SQLから利用できるNULL文字列</returns>
		public static object CheckNull(this object oValue)
		{
			try
			{
				if (IsNullOrEmpty(oValue))
				{
					// Returns the text NULL for building SQL, not a null reference. Any other
					// value is returned as the same object.
					return "NULL";
				}
				return oValue;
			}
			catch (Exception ex)
			{
				throw new ValueChangerException(ex);
			}
		}

		/// <summary>
		/// nullか空文字列であれば、null に変換します。
		/// </summary>
		/// <param name="oValue">値</param>
		/// <returns>number化できるならそのままかつ、文字列、SQLから利用できるNULL文字列</returns>
		public static string CheckNullNum(this object oValue)
		{
			try
			{
				if (IsNullOrEmpty(oValue))
				{
					return "NULL";
				}
				// Invariant culture keeps "." as the decimal point, so 1234.5 becomes "1234.5"
				// under any thread culture. The value is not checked to be numeric.
				return Convert.ToString(oValue, System.Globalization.CultureInfo.InvariantCulture);
			}
			catch (Exception ex)
			{
				throw new ValueChangerException(ex);
			}
		}




		/// <summary>
		/// 対象が null か空文字列であれば、null に変換、さもなくばシングルクォートで引用します。
		/// </summary>
		/// <param name="oValue">値</param>
		/// <returns>nullか空文字列であれば、"NULL"文字列を、さもなくば、引用符をつけた値を出力します</returns>
		public static string CheckNullOrQuotedStr(this object oValue)
		{
			try
			{

				if (IsNullOrEmpty(oValue))
				{
					return "NULL";
				}
				// Embedded quotes are doubled, so it's becomes 'it''s'.
				return "'" + EscapeForSingle(oValue.ToString()) + "'";
			}
			catch (Exception ex)
			{
				throw new ValueChangerException(ex);
			}
		}

		/// <summary>
		/// SQLServer の NULL -> C#文字列型に変換
		/// </summary>
		/// <param name="oValue">値</param>
		/// <returns>C#文字列</returns>
		/// <remarks>
		/// DBNull を String 型のNullへ変換
		/// </remarks>
		public static string ChangeNullStr(this object oValue)
		{
			try
			{
				if (IsNullOrEmpty(oValue))
				{
					// Null, DBNull and "" all give an empty string, never null.
					return String.Empty;
				}
				return oValue.ToString();
			}
			catch (Exception ex)
			{
				throw new ValueChangerException(ex);
			}

		}

		/// <summary>
		/// SQLServerの NULLをC#整数番号型に変換
		/// </summary>
		/// <param name="oValue">値</param>
		/// <returns>整数番号、NULLならnullになる。</returns>
		public static int? ChangeNullNumN(this object oValue)
		{
			try
			{
				if (IsNullOrEmpty(oValue))
				{
					return null;
				}
				// An unboxing cast works only on a boxed int. A boxed long, decimal or the string
				// "1" throws InvalidCastException, which is wrapped.
				return (int)oValue;
			}
			catch (Exception ex)
			{
				throw new ValueChangerException(ex);
			}
		}

		/// <summary>
		/// SQLServerの NULLをC#整数番号型に変換
		/// </summary>
		/// <param name="oValue">値</param>
		/// <returns>NULLであれば"0"を返します</returns>
		public static int ChangeNullNum(this object oValue)
		{
			try
			{
				if (IsNullOrEmpty(oValue))
				{
					return 0;
				}
				// Same rule as ChangeNullNumN, but null-like input gives 0.
				return (int)oValue;
			}
			catch (Exception ex)
			{
				throw new ValueChangerException(ex);
			}

		}

		/// <summary>
		/// SQLServerの NULLをC#整数番号型に変換
		/// </summary>
		/// <param name="oValue">値</param>
		/// <returns>NULLであれば"0.00"を返します</returns>
		public static decimal ChangeNullDec(this object oValue)
		{
			try
			{
				if (IsNullOrEmpty(oValue))
				{
					return 0;
				}
				// Works only on a boxed decimal. A boxed double or int throws and is wrapped.
				return (decimal)oValue;
			}
			catch (Exception ex)
			{
				throw new ValueChangerException(ex);
			}

		}

		/// <summary>
		/// SQLServerの NULLをC#のDate型に変換
		/// </summary>
		/// <param name="oValue">値</param>
		/// <returns>日付型, NULLならNULLを入れたDate型を返します</returns>
		public static DateTime? ChangeNullDate(this object oValue)
		{
			try
			{
				if (IsNullOrEmpty(oValue))
				{
					return null;
				}
				// Works only on a boxed DateTime. A date held as a string throws and is wrapped.
				return (DateTime)oValue;
			}
			catch (Exception ex)
			{
				throw new ValueChangerException(ex);
			}
		}

		/// <summary>
		/// Sql用の日付型に変換
		/// </summary>
		/// <param name="dDate">日付</param>
		/// <returns>Sql用文字列</returns>
		public static string ChangeDateToString(this DateTime? dDate)
		{
			try
			{
				if (dDate == null)
				{
					return "NULL";
				}
				// The invariant format keeps "/" and ":" fixed under any culture and uses a
				// 24-hour clock. Fractions of a second are dropped.
				return "'" + ((DateTime)dDate).ToString("yyyy/MM/dd HH:mm:ss", System.Globalization.DateTimeFormatInfo.InvariantInfo) + "'";
			}
			catch (Exception ex)
			{
				throw new ValueChangerException(ex);
			}
		}



		/// <summary>
		/// SQLインジェクションのためのエスケープ
		/// </summary>
		/// <param name="sValue">変換対象</param>
		/// <returns>変換結果</returns>
		public static string EscapeForSingle(this string sValue)
		{
			try
			{
				// nullの時はString.Emptyとしたい。
				return (sValue ?? String.Empty).Replace("'", "''");
			}
			catch (Exception ex)
			{
				throw new ValueChangerException(sValue, ex);
			}
		}


		/// <summary>
		/// SQLインジェクションのためのエスケープをし、シングルクオーテーションで囲みます
		/// </summary>
		/// <param name="sValue">変換対象</param>
		/// <returns>変換結果</returns>
		public static string EscapeForSingleN(this string sValue)
		{
			try
			{
				// nullの時はString.Emptyとしたい。
				return "'" + EscapeForSingle(sValue) + "'";
			}
			catch (Exception ex)
			{
				throw new ValueChangerException(sValue, ex);
			}
		}


		/// <summary>
		/// %と＿と[と]と|をエスケープする
		/// </summary>
		/// <param name="sValue">エスケープしたい文字列</param>
		/// <returns>エスケープしてエスケープ句がついた文字列</returns>
		/// <remarks>
		/// %と＿と[と]はLIKEで使われているメタ文字ですので
		/// '|'で%、＿と[と|を退避し、'を'で退避。
		/// 
		/// あとからSQLインジェクション対策をするのではなく
		/// ここでSQLインジェクション対策をする。
		/// </remarks>
		private static string Escape(this string sValue)
		{
			// "|" must be doubled first. Otherwise the "|" added before %, _, [ and ] would be
			// doubled again. For example, 50%| becomes 50|%||. Quotes are doubled, not prefixed
			// with "|".
			return sValue.Replace("'", "''").Replace("|", "||").Replace("%", "|%").Replace("_", "|_").Replace("[", "|[").Replace("]", "|]");
		}


		/// <summary>
		/// 部分一致検索向け文字列ジェネレータ（前方と後方）
		/// </summary>
		/// <param name="sValue">元の文字列</param>
		/// <returns>エスケープしてエスケープ句がついた文字列</returns>
		/// <remarks>
		/// 一応関数化したけどコードそのものは
		/// serachValue1 = "'%" + EscapeValue + "%'";
		/// if (EscapeValue <> SearchValue) then serachValue1 = searchValue1 + " ESCAPE '|'"
		/// か以下のコードを使うほうがまだ早い。
		/// 
		/// あとからSQLインジェクション対策をするのではなく
		/// ここでSQLインジェクション対策をする。
		/// </remarks>
		public static string EscapeForPartMatch(this string sValue)
		{

			//'aab''という値をSQLインジェクション対策で'aab''''にエスケープした時、
			//元がどれか解らなくなるので、総称値をエスケープさせる
			try
			{
				sValue		= sValue ?? "''";
				var escaped		= Escape(sValue);
				
				// The ESCAPE clause is added only when escaping changed the text. A lone quote
				// also triggers it, because doubling it changes the text.
				if (escaped != sValue)
				{
					// The result already contains its enclosing quotes and goes straight after
					// LIKE. For example, 10% gives '%10|%%' ESCAPE '|' with a trailing space, and
					// abc gives '%abc%'.
					escaped	= "'%" + escaped + "%' ESCAPE '|' ";
				}
				else
				{
					escaped	= "'%" + escaped + "%'";
				}
				
				return escaped;
			}
			catch (Exception ex)
			{
				throw new ValueChangerException(sValue, ex);
			}
		}

		/// <summary>
		/// 部分一致検索向け文字列ジェネレータ（前方一致）
		/// </summary>
		/// <param name="sValue">元の文字列</param>
		/// <returns>エスケープしてエスケープ句がついた文字列</returns>
		/// <remarks>
		///
		/// あとからSQLインジェクション対策をするのではなく
		/// ここでSQLインジェクション対策をする。
		/// </remarks>
		public static string EscapeForPrefMatch(this string sValue)
		{

			//'aab''という値をSQLインジェクション対策で'aab''''にエスケープした時、
			//元がどれか解らなくなるので、総称値をエスケープさせる
			try
			{
				sValue		= sValue ?? "''";
            
				var escaped		= Escape(sValue);
            
				if (escaped != sValue)
				{
					// Prefix form with no leading %. For example, ab gives 'ab%'.
					escaped	= "'" + escaped + "%' ESCAPE '|' ";
				}
				else
				{
					escaped	= "'" + escaped + "%'";
				}
            
				return escaped;
			}
			catch (Exception ex)
			{
				throw new ValueChangerException(sValue, ex);
			}
		}

		/// <summary>
		/// 部分一致検索向け文字列ジェネレータ（後方一致）
		/// </summary>
		/// <param name="sValue">元の文字列</param>
		/// <returns>エスケープしてエスケープ句がついた文字列</returns>
		/// <remarks>
		/// 一応関数化したけどコードそのものは
		/// sValue = "'%" + EscapeValue + "%'";
		/// if (EscapeValue <> SearchValue) then sValue = sValue + " ESCAPE '|'"
		/// か以下のコードを使うほうがまだ早い。
		/// 
		/// あとからSQLインジェクション対策をするのではなく
		/// ここでSQLインジェクション対策をする。
		/// </remarks>
		public static string EscapeForBackMatch(this string sValue)
		{

			//'aab''という値をSQLインジェクション対策で'aab''''にエスケープした時、
			//元がどれか解らなくなるので、総称値をエスケープさせる
			try
			{
				sValue		= sValue ?? "''";
            
				var escaped		= Escape(sValue);
            
				if (escaped != sValue)
				{
					// Suffix form with no trailing %. For example, ab gives '%ab'.
					escaped	= "'%" + escaped + "' ESCAPE '|' ";
				}
				else
				{
					escaped	= "'%" + escaped + "'";
				}
            
				return escaped;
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
