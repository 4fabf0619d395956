namespace Brasanor.Zalvinia.ValueChanger
{
	/// <summary>
	/// それ以外のクラス変換を集約したクラスです。
	/// </summary>
    public class UncategorizedChanger
    {
		/// <summary>
		/// HTMLからテキストだけを抽出する
		/// </summary>
		/// <param name="sValue">HTML</param>
		/// <returns>テキストデータ</returns>
		public string HtmlToText(string sValue)
        {
			// Thin instance wrapper: each method forwards to the static Process_Uncategorized with
			// the same arguments, so this class holds no state of its own.
			return Process_Uncategorized.HtmlToText(sValue);
        }	// HtmlToText関数終端

		/// <summary>
		/// &amp;nbsp;を半角空白に正規化する関数
		/// </summary>
		/// <param name="sValue">変換対象</param>
		/// <returns>半角空白に変更された文字列</returns>
		public string NbspToBlank(string sValue)
        {
			return Process_Uncategorized.NbspToBlank(sValue);
        }	


		/// <summary>
		/// 卸方式丸め小数点の切り捨て
		/// </summary>
		/// <param name="oValue">値</param>
		/// <param name="iDigit">小数点以下切り捨ての位</param>
		/// <returns></returns>
		public System.Collections.Generic.List<string> ToRoundDownString(System.Collections.Generic.List<decimal> oValue, int iDigit)
		{
			// Returns one list of strings for the whole list of decimals; iDigit is passed through
			// unchanged.
			return Process_Uncategorized.ToRoundDownString(oValue, iDigit);
		}

		/// <summary>
		/// 卸方式丸め小数点の丸め
		/// </summary>
		/// <param name="oValue">値</param>
		/// <param name="iDigit">小数点以下丸めの位</param>
		/// <returns></returns>
		public System.Collections.Generic.List<string> ToRoundString(System.Collections.Generic.List<decimal> oValue, int iDigit)
		{
			// Same arguments as ToRoundDownString; the two differ only in which
			// Process_Uncategorized method they call.
			return Process_Uncategorized.ToRoundString(oValue, iDigit);
		}


		/// <summary>
		/// 文字列のリストの文字列を結合する関数
		/// </summary>
		/// <param name="oValue">値</param>
		/// <param name="sSep">区切り文字</param>
		/// <returns>文字列</returns>
		public string ToString(System.Collections.Generic.List<string> oValue, string sSep)
		{
			return Process_Uncategorized.ToString(oValue, sSep);
		}

    }
}
