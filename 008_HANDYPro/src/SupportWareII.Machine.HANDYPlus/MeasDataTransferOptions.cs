/*
 * Collects the RMDTX output items that select which fields a measurement data transfer returns.
 * Items can come from curve info or an explicit sequence, or through the fluent Add, And, Remove
 * and Clear calls, which change this instance and return it for chaining. GetOutputItems hands out
 * a copy of the list, which Controller.GetMeasDataTransfer sends. GetParamCode ORs the items'
 * numeric values into one hex string: for example, values 1 and 4 give "5", and an empty list
 * gives "0".
 */
using SupportWareII.Machine.STouch550.Commands;
using SupportWareII.Result.Data.DataMember;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SupportWareII.Machine.HANDYPlus
{
    /// <summary>
    /// Cmd RMDTX コマンドの引数を作成するクラス
    /// </summary>
    public class MeasDataTransferOptions
    {
        /// <summary>
        /// Item order follows insertion and is kept by every filter below.
        /// </summary>
        private List<CmdRMDTX.EOutputItem> meOutputItems = new List<CmdRMDTX.EOutputItem>();

        /// <summary>
        /// 既定のコンストラクタ
        /// </summary>
        public MeasDataTransferOptions()
        {
        }

        /// <summary>
        /// 出力カーブ情報から出力項目を取得し追加する
        /// </summary>
        /// <param name="oOutputCurve">出力カーブ情報</param>
        public MeasDataTransferOptions(OutputCurveInfo oOutputCurve)
        {
            // Each item goes through Add one at a time, so items repeated by GetOutputItems are
            // stored once.
            CmdRMDTX.GetOutputItems(oOutputCurve)
                  .ForEach(o => Add(o));
        }

        /// <summary>
        /// 出力項目を直接指定して追加する
        /// </summary>
        /// <param name="eOutputItems">出力項目</param>
        public MeasDataTransferOptions(IEnumerable<CmdRMDTX.EOutputItem> eOutputItems)
        {
            // Copies the sequence into a new list as given, without the duplicate filtering Add
            // applies; Clone relies on this copy so that the clone does not share the list.
            meOutputItems = eOutputItems.ToList();
        }

        /// <summary>
        /// 指定した項目を追加する。
        /// </summary>
        /// <param name="eOutputItems">出力項目</param>
        /// <returns></returns>
        /// <remarks>
        /// 既に登録されている項目は重複して追加しない
        /// </remarks>
        public MeasDataTransferOptions Add(params CmdRMDTX.EOutputItem[] eOutputItems)
        {
            // Items already in the list are skipped, so Add(A) on [A, B] leaves [A, B].
            meOutputItems.AddRange(eOutputItems.Where(o => !meOutputItems.Contains(o)).ToList());
            return this;
        }

        /// <summary>
        /// 指定した項目のみ残す。
        /// </summary>
        /// <param name="eOutputItems">出力項目</param>
        public MeasDataTransferOptions And(params CmdRMDTX.EOutputItem[] eOutputItems)
        {


            // Keeps the intersection in the current order; calling And with no arguments empties
            // the list.
            meOutputItems = meOutputItems.Where(o => eOutputItems.Contains(o)).ToList();
            return this;
        }

        /// <summary>
        /// 全ての項目を取り外す
        /// </summary>
        public MeasDataTransferOptions Clear()
        {
            meOutputItems.Clear();
            return this;
        }

        /// <summary>
        /// ある出力項目を削除する
        /// </summary>
        /// <param name="eOutputItems">出力項目</param>
        public MeasDataTransferOptions Remove(params CmdRMDTX.EOutputItem[] eOutputItems)
        {
            // Removes every occurrence of each given item; items not present are ignored.
            meOutputItems = meOutputItems.Where(o => !eOutputItems.Contains(o)).ToList();
            return this;
        }

        /// <summary>
        /// ある出力項目を削除する
        /// </summary>
        /// <param name="oCurveOptions">削除する出力項目を持つオプション</param>
        public MeasDataTransferOptions Remove(MeasDataTransferOptions oCurveOptions)
        {
            // Reads a copy of the other instance's items, so passing this same instance empties it
            // without changing a list while it is enumerated.
            oCurveOptions
                .GetOutputItems()
                .ForEach(o => Remove(o));

            return this;
        }

        /// <summary>
        /// 出力項目の情報を取得する
        /// </summary>
        /// <returns>出力項目の一覧</returns>
        public List<CmdRMDTX.EOutputItem> GetOutputItems() => meOutputItems.ToList();

        /// <summary>
        /// 出力項目が1件でも登録されているかを判定する
        /// </summary>
        /// <returns>判定結果(true:存在する,false:存在しない)</returns>
        public bool HasOutputItems() => meOutputItems.Any();

        /// <summary>
        /// このインスタンスを複製する
        /// </summary>
        public MeasDataTransferOptions Clone() => new MeasDataTransferOptions(meOutputItems);

        /// <summary>
        /// 出力されるデータの名称からなるカンマ区切り文字列を取得する
        /// </summary>
        public string GetOptionNames() => string.Join(", ", meOutputItems.Select(o => o.ToString()));

        /// <summary>
        /// パラメータのコード(全項目の論理和の16進数)を取得する
        /// </summary>
        public string GetParamCode() => meOutputItems.Cast<uint>().Aggregate((uint)0, (prev, curr) => prev | curr).ToString("X");
    }
}
