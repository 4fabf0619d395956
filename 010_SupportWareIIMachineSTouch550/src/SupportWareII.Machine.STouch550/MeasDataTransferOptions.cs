/*
 * Collects the CmdRMDTX output items that a measurement data transfer should request. The list is
 * edited through chainable calls that add, narrow, remove or clear items and return the same
 * instance. Controller.GetMeasDataTransfer reads it through GetOutputItems. GetParamCode folds the
 * items into one hexadecimal code.
 */
using System.Collections.Generic;
using System.Linq;
using SupportWareII.Machine.STouch550.Commands;
using SupportWareII.Result.Data.DataMember;

namespace SupportWareII.Machine.STouch550
{
    /// <summary>
    /// 測定データ転送要求（CmdRMDTX）のオプションを指定するのに使います。
    /// </summary>
    public class MeasDataTransferOptions{
        #region MeasDataTransferOptions
        /// <summary>
        /// Items are kept in insertion order. Add skips items already present, but the list
        /// constructor copies its input as given.
        /// </summary>
        private List<CmdRMDTX.EOutputItem> meOutputItems = new List<CmdRMDTX.EOutputItem>();

        /// <summary>
        /// 初期化
        /// </summary>
        public MeasDataTransferOptions()
        {
        }

        /// <summary>
        /// 初期化
        /// </summary>
        /// <param name="oOutputCurve">出力カーブ</param>
        public MeasDataTransferOptions( OutputCurveInfo oOutputCurve )
        {
            // Items go through Add one at a time, so repeats returned by CmdRMDTX.GetOutputItems
            // are dropped.
            CmdRMDTX
                .GetOutputItems(oOutputCurve)
                .ForEach( o => this.Add( o ) );
        }
        
        /// <summary>
        /// 初期化
        /// </summary>
        /// <param name="eOutputItems">出力アイテム</param>
        public MeasDataTransferOptions(IEnumerable<CmdRMDTX.EOutputItem> eOutputItems)
        {
            // The input is copied into a new list, duplicates included. Later changes to the
            // source sequence do not reach this object.
            this.meOutputItems = eOutputItems.ToList();
        }

        /// <summary>
        /// 出力アイテムを追加します。
        /// </summary>
        /// <param name="eOutputItems">出力アイテム</param>
        /// <returns>チェイン用</returns>
        public MeasDataTransferOptions Add(params CmdRMDTX.EOutputItem[] eOutputItems)
        {
            // The filter checks only the list as it was before this call, and it is materialized
            // before AddRange. So Add(A, A) on an empty list adds A twice.
            this.meOutputItems.AddRange(eOutputItems
                .Where(o => this.meOutputItems.Contains(o) == false)
                .ToList());

            return this;
        }

        /// <summary>
        /// 既存の出力アイテムから指定された出力アイテムに絞り込みます。
        /// </summary>
        /// <param name="eOutputItems">出力アイテム</param>
        /// <returns>チェイン用</returns>
        public MeasDataTransferOptions And(params CmdRMDTX.EOutputItem[] eOutputItems)
        {
            // The result is an intersection in the existing order. Arguments that are not already
            // present are not added.
            this.meOutputItems = this.meOutputItems.Where(o => eOutputItems.Contains(o)).ToList();
            return this;
        }

        /// <summary>
        /// 出力アイテムをクリアします。
        /// </summary>
        /// <returns>チェイン用</returns>
        public MeasDataTransferOptions Clear()
        {
            meOutputItems.Clear();
            return this;
        }

        /// <summary>
        /// 指定の出力アイテムを除外します。
        /// </summary>
        /// <param name="eOutputItems">出力アイテム</param>
        /// <returns>チェイン用</returns>
        public MeasDataTransferOptions Remove(params CmdRMDTX.EOutputItem[] eOutputItems)
        {
            meOutputItems = meOutputItems.Where(o => ! eOutputItems.Contains(o)).ToList();
            return this;
        }

        /// <summary>
        /// 指定の出力カーブから出力アイテムを除外します。
        /// </summary>
        /// <param name="oCurveOptions">出力カーブオプション</param>
        /// <returns>チェイン用</returns>
        public MeasDataTransferOptions Remove(MeasDataTransferOptions oCurveOptions)
        {
            // Each item of the other options is removed with the params overload. The other object
            // is left unchanged.
            oCurveOptions
                .GetOutputItems()
                .ForEach(o => this.Remove(o));
            return this;
        }

        /// <summary>
        /// 出力アイテムを取得します。
        /// </summary>
        /// <returns>出力アイテム</returns>
        public List<CmdRMDTX.EOutputItem> GetOutputItems()
        {
            // A copy is returned, so callers cannot change this object's list through it.
            return this.meOutputItems.ToList();
        }

        /// <summary>
        /// 出力アイテムを指定しているかどうかを取得します。
        /// </summary>
        /// <returns>出力アイテム指定しているかどうか</returns>
        public bool HasOutputItems()
        {
            return meOutputItems.Any();
        }

        /// <summary>
        /// 全パラメータのコピーを生成します。
        /// </summary>
        /// <returns>コピーされたオブジェクト</returns>
        public MeasDataTransferOptions Clone()
        {
            // The list constructor copies the items, so the clone and the original change
            // independently.
            return new MeasDataTransferOptions(meOutputItems);
        }

        /// <summary>
        /// 設定されている出力項目名をＣＳＶ形式で返します。
        /// </summary>
        /// <returns>出力アイテム文字列</returns>
        public string GetOptionNames()
        {
            return string.Join(", ", meOutputItems.Select(o => o.ToString()));
        }

        /// <summary>
        /// 出力アイテム設定からパラメータコードを求めます。
        /// </summary>
        /// <returns>パラメータコード</returns>
        public string GetParamCode()
        {
            // The item values are ORed as bit flags and written in uppercase hex with no prefix.
            // An empty list gives "0". Items valued 0x10 and 0x20 give "30".
            return this.meOutputItems.Cast<uint>().Aggregate(0u, (prev, curr) => prev | curr).ToString("X");

        }
        #endregion

    }
}
