/*
 * Converts profile lines into a list of formatted strings: the pitch first, then the point count,
 * then each point, all written with '.' as the decimal mark.
 */
using Brasanor.Zalvinia.Attributes;
using SupportWareII.SysCond.Multilingual;
using System;
using System.Collections.Generic;

namespace SupportWareII.Result.Data
{
	public class TX1Data
	{
		E_Unit meUnit;
		List<string> moDataList = new List<string>();
		int miDataCount;

		/// <summary>
		/// リストの値を取得･設定する
		/// </summary>
		public List<string> DataList
		{
			get { return moDataList; }
			set { moDataList = value; }
		}
		/// <summary>
		/// 単位(mmorinch)を取得・設定を行う
		/// </summary>
		public E_Unit Unit
		{
			get { return meUnit; }
			set { meUnit = value; }
		}
		/// <summary>
		/// データの要素数を取得・設定する
		/// </summary>
		public int DataCount
		{
			get { return miDataCount; }
			set { miDataCount = value; }
		}

		public TX1Data()
		{

		}

		/// <summary>
		/// リストを格納する
		/// </summary>
		/// <param name="oDataList">リスト</param>
		public List<string> ConvertForProfileData(List<string> oDataList)
		{
			//接触子が測定結果取得時にmmなのかinchなのかを判別し、それに応じて表示する小数点以下の値を調整する。
			meUnit = oDataList[0].Equals(E_Unit.INCH.ToStringEnum()) ? E_Unit.INCH : E_Unit.MM;
			// Input layout used here: [0] unit text, [2] measuring pitch, [3] point count N, and
			// points at [4] to [3+N]; a mm pitch of 0.5 becomes "0.50000", an inch one
			// "0.5000000".
			string strMeasPitch;
			//単位がinchの場合7桁
			if (meUnit == E_Unit.INCH)
			{
				strMeasPitch = oDataList[2].MultilingualDoubleParseBasedOnOS().ToString("0.0000000");
			}
			//単位がmmの場合5桁
			else
			{
				strMeasPitch = oDataList[2].MultilingualDoubleParseBasedOnOS().ToString("0.00000");
			}
			//小数点をを「．」に変換
			strMeasPitch = strMeasPitch.Replace(",", ".");

			//データ(リスト)に格納
			moDataList.Add(strMeasPitch);
			// Entries are appended to DataList without clearing it first; with N = 3, one call
			// adds 5 entries.
			moDataList.Add(oDataList[3]);
			for (int iLoopCount = 0; iLoopCount < int.Parse(oDataList[3]); iLoopCount++)
			{
				// The comma-to-dot replace makes a culture that writes 1,2345 still give 1.2345;
				// DataCount is not set by this method.
				string strResult = oDataList[4 + iLoopCount].MultilingualDoubleParseBasedOnOS().ToString("0.0000");
				strResult = strResult.Replace(",", ".");
				moDataList.Add(strResult);
			}
			return moDataList;
		}
	}
}
