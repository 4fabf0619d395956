/*
 * Wraps the list of CurveInfo entries for one measurement.
 */
using System.Collections.Generic;

namespace SupportWareII.Result.Data.DataMember
{
	public class OutputCurveInfo
	{
		private List<CurveInfo> moCurveInfos = new List<CurveInfo>();

		/// <summary>
		/// 各測定での各曲線を取得・設定する
		/// </summary>
		public List<CurveInfo> CurveInfos
		{
			get { return moCurveInfos; }
			set { moCurveInfos = value; }
		}

		public OutputCurveInfo()
		{

		}

		public void Clear()
		{
			// Replaces the list, so a list fetched earlier through CurveInfos keeps its entries.
			moCurveInfos = new List<CurveInfo>();
		}

		public OutputCurveInfo Clone()
		{
			OutputCurveInfo cloneObject = new OutputCurveInfo();
			// Copies references: both objects share the same CurveInfo instances.
			cloneObject.CurveInfos.AddRange(CurveInfos);
			return cloneObject;
		}
	}
}
