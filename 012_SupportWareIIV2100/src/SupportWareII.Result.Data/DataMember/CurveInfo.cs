/*
 * Describes one curve: its type, the curve-string codes tied to it, whether it is a data or
 * characteristic curve, and the Enable and Value flags that MeasDataInfo switches together.
 */
using System.Collections.Generic;

namespace SupportWareII.Result.Data.DataMember
{
	public class CurveInfo
	{
		/// <summary>曲線種別</summary>
		public E_CurveType CurveType { get; set; }
		/// <summary>曲線を保存するファイル名</summary>
		public List<E_CurveString> CurveString { get; set; }

		/// <summary>
		/// Leaves CurveType and DataOrChara at their first members (ProfileCurve, DataCurve) and
		/// both flags false.
		/// </summary>
		public CurveInfo()
		{
			CurveString = new List<E_CurveString>();
		}
		/// <summary>データ曲線かパラメータ曲線か</summary>
		public E_DataOrChara DataOrChara { get; set; }
		/// <summary>その曲線が利用可能かどうか</summary>
		public bool Enable { get; set; }
		/// <summary>その曲線が解析・出力可能かどうか</summary>
		public bool Value { get; set; }

		public CurveInfo(E_CurveType eCurveType, E_CurveString eCurveString,
			E_DataOrChara eDataOrChara, bool tEnable, bool tValue)
        {
            CurveType = eCurveType;
            CurveString = new List<E_CurveString>();
			CurveString.Add(eCurveString);
            DataOrChara = eDataOrChara;
            Enable = tEnable;
            Value = tValue;
        }
        /// <summary>
        /// Stores the caller's list itself, so later changes to that list show up here.
        /// </summary>
        public CurveInfo(E_CurveType eCurveType, List<E_CurveString> eCurveString,
            E_DataOrChara eDataOrChara, bool tEnable, bool tValue)
        {
            CurveType = eCurveType;
            CurveString = eCurveString;
            DataOrChara = eDataOrChara;
            Enable = tEnable;
            Value = tValue;
        }
    }
}
