using Brasanor.Zalvinia.Attributes;
using SupportWareII.Result.Data.DataEdit;
using System.Linq;

namespace SupportWareII.Result.Data.DataMember
{
	/// <summary>
	/// 
	/// 測定情報の設定
	/// と
	/// その測定タイプにおいて使用可能な曲線を設定する. 
	/// 
	/// MeasDataInfoMemberのパラメーターnew時-(test)
	/// 第1引数→MeasType
	/// 第2引数→曲線種別
	/// 第3引数→E→StringにしたEnum
	/// 第4引数→データ曲線かパラメータ曲線か
	/// 第5引数→その曲線が使用可能かどうか
	/// 第6引数→出力するかどうか
	/// 
	/// 
	/// 測定情報設定時は他の測定情報に依存する(特にRoughnessの項目は)ため、
	/// 測定一つ一つに対して、定義するメソッドが存在する。
	/// 
	/// MeasEtcMemberのパラメーターnew時-(test)
	/// 第1引数→MeasType
	/// 第2引数→CalcStd
	/// 第3引数→DayTime
	/// 第4引数→Lambdaf
	/// 第5引数→LeftDelLength
	/// 第6引数→RightDelLength
	/// 
	/// CurveInfoのパラメーターnew時-(test)
	/// 第1引数→曲線種別
	/// 第2引数(or3番目)→曲線を保存するファイル名
	/// 第3引数→データ曲線かパラメータ曲線か
	/// 第4引数→その曲線が使用可能かどうか
	/// 第5引数→その曲線が出力可能かどうか
	/// </summary>
	public class MeasDataInfo
	{
		/// <summary>
		/// Profileの曲線できてなかったのを書き込んだつもりです。-（請負）
		/// （曲線情報設定時のみ）
		/// </summary>
		/// <param name="oMeasEtc"></param>
		/// <param name="oOutputCurveInfo"></param>
		public MeasDataInfo(MeasEtc oMeasEtc, OutputCurveInfo oOutputCurveInfo)
		{
			MeasTypeEtc = oMeasEtc;
			IsEnableData = false;
			DataCurveInfo = oOutputCurveInfo;

			// DataCurveInfo must be set before this call, which walks its CurveInfos. Every curve
			// ends with Enable and Value false, so this constructor leaves no curve usable.
			FileError();
		}

		/// <summary>
		/// 曲線情報設定時も行う時はこちらで。(MeasDataInfoメソッドNEW時)
		/// </summary>
		/// <param name="oMeasEtc"></param>
		/// <param name="oOutputCurveInfo"></param>
		/// <param name="oEditor"></param>
		public MeasDataInfo(MeasEtc oMeasEtc, OutputCurveInfo oOutputCurveInfo, ICurveInfoEdit oEditor)
		{
			MeasTypeEtc = oMeasEtc;
			// All three properties are set before InitCurveInfo because the editor reads them
			// through this. Any exception from the editor leaves the constructor.
			IsEnableData = true;
			DataCurveInfo = oOutputCurveInfo;

			try
			{
				oEditor.InitCurveInfo(this);
			}
			catch
			{
				throw;
			}
		}

		/// <summary>
		/// 各測定における定義された測定条件を取得・設定する
		/// </summary>
		public MeasEtc MeasTypeEtc { get; set; }
		/// <summary>
		/// 各測定における各カーブ情報を取得・設定する
		/// </summary>
		public OutputCurveInfo DataCurveInfo { get; set; }
		/// <summary>
		/// 曲線情報設定時に判定するフラグを取得・設定する
		/// </summary>
		public bool IsEnableData { get; set; }

		/// <summary>
		/// 引数に取った曲線の使用可不可、出力不可を抑制する
		/// </summary>
		/// <param name="tValue">可否情報</param>
		/// <param name="oCurveTypes">ENABLE、VALUE両方の情報を可か不可にしたい対象</param>
		public void SetEnabledAndValue(bool tValue, params E_CurveType[] oCurveTypes)
		{
			// Each listed type must appear exactly once in CurveInfos. SingleOrDefault throws on a
			// duplicate, and a missing type gives null. An empty array changes nothing.
			oCurveTypes.ToList().ForEach(e =>
			{
				CurveInfo oData = DataCurveInfo.CurveInfos.SingleOrDefault(s => s.CurveType == e);
				oData.Enable = oData.Value = tValue;
			});
		}

		/// <summary>
		/// Sets Enable and Value to false on every curve. An empty CurveInfos changes nothing.
		/// </summary>
		public void FileError()
		{
			foreach (CurveInfo oCurveInfo in DataCurveInfo.CurveInfos)
			{
				oCurveInfo.Enable = oCurveInfo.Value = false;
			}
		}
	}
}
