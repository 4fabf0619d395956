/*
 * Collects measurement-result parameter lines in two parallel lists: ParamValues keeps each line
 * as given, and ParamList keeps a copy whose name part may be shortened. Each successful Add
 * appends one entry to both, so the same index refers to the same line in each.
 */
using SupportWareII.SysCond.Exceptions;
using SupportWareII.SysCond.Extentions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SupportWareII.Result.Data.DataMember
{
	public class Params
	{
		private string msUnit;
		#region Constractor
		/// <summary>
		/// アドレス渡しのまま保持
		/// </summary>
		public Params()
		{
			ParamList = new List<string>();
			ParamValues = new List<string>();
		}
		#endregion

		/// <summary>
		/// パラメーターの文字列のリストを取得・設定を行います。
		/// </summary>
		public List<string> ParamList { get; set; }
		public List<string> ParamValues { get; set; }

		/// <summary>
		/// パラメーターリストに取った引数をAddするメソッド
		/// </summary>
		/// <param name="sParam">パラメーターの文字列</param>
		public void Add(string sParam)
		{
			try
			{
				//【初期化処理】
				if (ParamList.Count < 1)
				{
					msUnit = sParam;
					ParamValues.Add(sParam);
					ParamList.Add(sParam);
				}
				else
				{
					string strAdjustedParam = string.Empty;

					// パラメータ名から単位を除去.
					char cComma = ',';
					// A line without a comma makes LastIndexOf return -1, Substring throws
					// ArgumentOutOfRangeException, and Add reports error E10028 without storing
					// anything.
					string strParamName = sParam.Substring(0, sParam.LastIndexOf(cComma));
					string strUpperParamName = sParam.Substring(0, sParam.LastIndexOf(cComma));
					strUpperParamName = strUpperParamName.ToUpper();
					string strUnit = sParam.Substring(sParam.LastIndexOf(cComma) + 1);
					//単位がない場合処理終了
					if (string.IsNullOrEmpty(strUnit.ExtractDoubleFromString(false)))
					{
						ParamValues.Add(sParam);
						ParamList.Add(sParam);
						return;
					}
					
					char cBracket = '(';
					if (strParamName.Contains('('))
					{
						//括弧"("内の文字はトリム
						strParamName = strParamName.Substring(0, strParamName.IndexOf(cBracket));
					}
					else if (strParamName.Contains('_'))
					{
						//"_"を含む場合、"_"以降の文字はトリム
						strParamName = strParamName.Substring(0, strParamName.IndexOf('_'));
					}

					char cHyphen = '-';
					//"-"の後の文字が数字の場合、"-"以降の文字はトリム
					if (strParamName.Contains(cHyphen))
					{
						int iHyphenPos = strParamName.IndexOf(cHyphen) + 1;
						int iDigit;
						if (int.TryParse(strParamName[iHyphenPos].ToString(), out iDigit))
						{
							strParamName = strParamName.Substring(0, strParamName.IndexOf(cHyphen));
						}
					}
					//単位 (括弧) のある名前だけ調整した名前にする
					strAdjustedParam = strUpperParamName.Contains(cBracket) ? strParamName + cComma + strUnit : sParam;
					ParamValues.Add(sParam);
					ParamList.Add(strAdjustedParam);
				}
			}
			#region Exception
			catch (ArgumentNullException)
			{
				// A null line fails on its first string call and lands here, so it is added as is
				// and both lists stay the same length.
				ParamValues.Add(sParam);
				ParamList.Add(sParam);
			}
			catch (NullReferenceException)
			{
				ParamValues.Add(sParam);
				ParamList.Add(sParam);
			}
			catch (ArgumentOutOfRangeException)
			{
				throw new SupportWareErrorException("E10028");
			}
			#endregion
		}
	}
}
