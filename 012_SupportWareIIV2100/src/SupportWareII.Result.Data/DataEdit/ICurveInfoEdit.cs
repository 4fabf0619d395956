/*
 * Declares the hook that sets up curve settings; the three-argument MeasDataInfo constructor
 * passes itself to InitCurveInfo.
 */
using SupportWareII.Result.Data.DataMember;

namespace SupportWareII.Result.Data.DataEdit
{
	public interface ICurveInfoEdit
	{
		/// <summary>
		/// 各カーブの初期化を行います。
		/// </summary>
		/// <param name="oMeasDataInfo">各カーブ情報</param>
		void InitCurveInfo(MeasDataInfo oMeasDataInfo);
	}
}
