using SupportWareII.Machine.STouch550.Commands;
using SupportWareII.Result.Data.DataMember;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SupportWareII.Machine.STouch
{
	/// <summary>
	/// 測定データ転送 オプション
	/// </summary>
	public class MeasDataTransferOptions
	{
		/// <summary>
		/// 出力項目
		/// </summary>
		List<CmdRMDTX.EOutputItem> meOutputItems = new List<CmdRMDTX.EOutputItem>();


		#region 公開メソッド
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public MeasDataTransferOptions() { }

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="oOutputCurve">出力カーブ情報</param>
		public MeasDataTransferOptions(OutputCurveInfo oOutputCurve)
		{
			// 出力カーブ情報よりMDTOで指定する出力カーブを取得し、
			// MeasDataTransferOptionに設定する項目を決定する
			CmdRMDTX.GetOutputItems(oOutputCurve).ForEach(
				o => Add(o));
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="eOutputItems">出力項目</param>
		public MeasDataTransferOptions(IEnumerable<CmdRMDTX.EOutputItem> eOutputItems)
		{
			// The input is copied as given, so duplicates are kept, unlike with Add. Clone relies
			// on this copy to get a separate list.
			meOutputItems = eOutputItems.ToList();
		}

		/// <summary>
		/// オプションの追加
		/// </summary>
		/// <param name="eOutputItems">出力項目</param>
		/// <returns></returns>
		public MeasDataTransferOptions Add(params CmdRMDTX.EOutputItem[] eOutputItems)
		{
			// The filter runs before AddRange, so only items already stored are skipped; repeats
			// within eOutputItems are each added.
			meOutputItems.AddRange(eOutputItems.Where(o => meOutputItems.Contains(o) == false).ToList());

			return this;
		}

		/// <summary>
		/// AND指定
		/// </summary>
		/// <param name="eOutputItems">出力項目</param>
		/// <returns></returns>
		public MeasDataTransferOptions And(params CmdRMDTX.EOutputItem[] eOutputItems)
		{
			// Keeps the existing order; calling with no items empties the list.
			meOutputItems = meOutputItems.Where(o => eOutputItems.Contains(o)).ToList();

			return this;
		}

		/// <summary>
		/// クリア
		/// </summary>
		/// <returns></returns>
		public MeasDataTransferOptions Clear()
		{
			meOutputItems.Clear();

			return this;
		}

		/// <summary>
		/// 削除
		/// </summary>
		/// <param name="eOutputItems">出力項目</param>
		/// <returns></returns>
		public MeasDataTransferOptions Remove(params CmdRMDTX.EOutputItem[] eOutputItems)
		{
			// Calling with no items leaves the list unchanged.
			meOutputItems = meOutputItems.Where(o => eOutputItems.Contains(o) == false).ToList();

			return this;
		}

		/// <summary>
		/// 削除
		/// </summary>
		/// <param name="oCurveOptions">出力項目</param>
		/// <returns></returns>
		public MeasDataTransferOptions Remove(MeasDataTransferOptions oCurveOptions)
		{
			// GetOutputItems returns a copy, so passing this instance clears it without disturbing
			// the enumeration.
			oCurveOptions.GetOutputItems().ForEach(o => Remove(o));

			return this;
		}

		/// <summary>
		/// 出力項目の取得
		/// </summary>
		/// <returns></returns>
		public List<CmdRMDTX.EOutputItem> GetOutputItems()
		{
			// Returns a copy, so changes made by the caller do not reach this instance.
			return meOutputItems.ToList();
		}

		/// <summary>
		/// 出力項目の存在チェック
		/// </summary>
		public bool HasOutputItems()
		{
			return meOutputItems.Any();
		}

		/// <summary>
		/// クローン作成
		/// </summary>
		public MeasDataTransferOptions Clone()
		{
			return new MeasDataTransferOptions(meOutputItems);
		}

		/// <summary>
		/// オプション名称を取得する(コンマ区切り)
		/// </summary>
		/// <returns>オプション名称</returns>
		public string GetOptionNames()
		{
			return string.Join(", ",
				meOutputItems.Select(o => o.ToString()));
		}


		/// <summary>
		/// パラメータコードの取得
		/// </summary>
		/// <returns></returns>
		public string GetParamCode()
		{
			return meOutputItems.Cast<uint>()
				.Aggregate((uint)0, (prev, curr) =>
				{
					// Assigning to prev only changes the lambda parameter, so the result equals
					// prev | curr. For example, 0x2 and 0x8 give "A", and an empty list gives "0".
					return prev |= curr;
				})
				.ToString("X");
		}
		#endregion 公開メソッド
	}
}
