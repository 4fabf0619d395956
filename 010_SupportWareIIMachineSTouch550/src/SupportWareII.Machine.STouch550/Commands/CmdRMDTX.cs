/*
 * Builds the RMDTX request that reads one stored measurement's numeric data and selects which
 * blocks the device sends back. The constructors check the data number and add it as the first
 * parameter. When an item list is given, they fold the EOutputItem bit flags into one hexadecimal
 * mask and add it as the second parameter. GetOutputItems turns the curve settings that are both
 * enabled and switched on into EOutputItem values, which can then be passed to that second
 * constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SupportWareII.Common.Data;
using SupportWareII.Result.Data;
using SupportWareII.Result.Data.DataMember;
using SupportWareII.SysCond.Exceptions;

namespace SupportWareII.Machine.STouch550.Commands
{
    /// <summary>
    /// 測定データ読み込み (数値データ出力)
    /// </summary>
    public class CmdRMDTX : AbstractCommand
    {
        public const string COMMAND = "RMDTX";

        /// <summary>
        /// 情報出力選択
        /// 16進数に変換したものをParamとして渡す
        /// </summary>
        public enum EOutputItem : uint
        {
            /// <summary>
            /// 測定日
            /// </summary>
            MeasDate = 0x01,
            /// <summary>
            /// コメント
            /// </summary>
            Comment = 0x02,
            /// <summary>
            /// 測定条件
            /// </summary>
            MeasCond = 0x04,
            /// <summary>
            /// 演算条件
            /// </summary>
            CalcCond = 0x08,
            /// <summary>
            /// パラメータ
            /// </summary>
            Parameter = 0x10,
            /// <summary>
            /// 開始終了位置
            /// </summary>
            AreaValue = 0x20,
            /// <summary>
            /// ファイル名
            /// </summary>
            FileName = 0x40,
            /// <summary>
            /// 機器シリアルナンバー
            /// </summary>
            SerialNo = 0x80,
            /// <summary>
            /// プロファイル曲線
            /// </summary>
            ProfileCurve = 0x100,
            /// <summary>
            /// 粗さ曲線
            /// </summary>
            RoughnessCurve = 0x200,
            /// <summary>
            /// うねり曲線
            /// </summary>
            Waviness = 0x400,
            /// <summary>
            /// プロファイル負荷曲線
            /// </summary>
            BAC_P = 0x800,
            /// <summary>
            /// 粗さ負荷曲線
            /// </summary>
            BAC_R = 0x1000,
            /// <summary>
            /// うねり負荷曲線
            /// </summary>
            BAC_WC = 0x2000,
            /// <summary>
            /// プロファイル振幅分布曲線
            /// </summary>
            ADF_P = 0x4000,
            /// <summary>
            /// 粗さ振幅分布曲線
            /// </summary>
            ADF_R = 0x8000,
            /// <summary>
            /// うねり振幅分布曲線
            /// </summary>
            ADF_WC = 0x10000,
            /// <summary>
            /// プロファイルパワースペクトル曲線
            /// </summary>
            PowerGraph_P = 0x20000,
            /// <summary>
            /// 粗さパワースペクトル曲線
            /// </summary>
            PowerGraph_R = 0x40000,
            /// <summary>
            /// うねりパワースペクトル曲線
            /// </summary>
            PowerGraph_WC = 0x80000,
            /// <summary>
            /// ローカルアンプリチュード曲線 (粗さ)
            /// </summary>
            RoughnessMotif = 0x100000,
            /// <summary>
            /// ローカルアンプリチュード曲線 (うねり)
            /// </summary>
            WavinessMotif = 0x200000,
            /// <summary>
            /// ISO13565-1,2適合プロファイル曲線の負荷曲線を出力します。
            /// 負荷曲線を同時にレポートに出力したい場合は ISO13565BAC も指定してください。
            /// </summary>
            ISO13565Profile = 0x400000,
            /// <summary>
            /// ISO13565-1,2適合プロファイル曲線、ISO13565-1,2適合粗さ曲線の
            /// 負荷曲線を出力します。
            /// </summary>
            ISO13565BAC = 0x800000,
            /// <summary>
            /// 正規確率紙プロット曲線 (プロファイル、負荷曲線)
            /// </summary>
            NormalProbabilityPaper_BAC_P = 0x1000000,
            /// <summary>
            /// 正規確率紙プロット曲線 (粗さ、負荷曲線)
            /// </summary>
            NormalProbabilityPaper_BAC_R = 0x2000000,
            /// <summary>
            /// 寸法線上の取得分布表示曲線データ
            /// </summary>
            DimensionLine = 0x4000000,
            /// <summary>
            /// ISO13565-1,2適合粗さ曲線
            /// </summary>
            ISO13565Roughness = 0x8000000,
        }

        /// <summary>
        /// iDataNum：選択したデータ番号
        /// 0～15：メモリー内測定データ
        /// 20：Active Work
        /// </summary>
        public CmdRMDTX(int iDataNum)
            : base(COMMAND)
        {
            // Validation runs before AddParam, so a data number outside 0 to 20 throws E10033 and
            // never becomes a parameter.
            validate(iDataNum);
            AddParam(iDataNum);
        }

        /// <summary>
        /// A call with only a data number binds to the one-argument constructor, because C# prefers
        /// the candidate that needs no defaulted arguments. This overload runs that constructor
        /// first, so the data number always comes before the mask.
        /// </summary>
        public CmdRMDTX(int iDataNum, List<EOutputItem> eOutputItems = null)
            : this(iDataNum)
        {
            // Items are ORed together starting from zero, so repeats change nothing. For example,
            // MeasDate (0x01), CalcCond (0x08) and CalcCond again give 0x09.
            uint outputItems = eOutputItems.Cast<uint>().Aggregate((uint)0, (prev, curr) => prev | curr);

            // Format "X" writes the mask as uppercase hex with no prefix or padding. So 0x09
            // becomes "9", and ProfileCurve with RoughnessCurve (0x300) becomes "300".
            AddParam(outputItems.ToString("X").Trim());
        }

        /// <summary>
        /// エラー送信。
        /// </summary>
        /// <exception cref="SupportWareErrorException"></exception>
        private void validate(int iParam)
        {
            // Only the outer bounds are checked, so every value from 0 through 20 passes,
            // including 16 to 19.
            if (0 > iParam || 20 < iParam)
            {
                // ここのエラーは内部エラーの為、本来通信エラーとして扱うべき
                throw new SupportWareErrorException("E10033");
            }
        }

        /// <summary>
        /// SOUTIで切り替え可能なOption一覧から、
        /// 有効に設定されているOptionのみを返す。
        /// </summary>
        public static List<EOutputItem> GetOutputItems(OutputCurveInfo oOutputCurveInfo)
        {
            // Only entries with both Enable and Value true are kept. ToList runs the mapping
            // immediately, so an unmapped curve type throws E10033 during this call rather than
            // later.
            return oOutputCurveInfo.CurveInfos.Where(o => o.Enable && o.Value)
            .Select(o => o.CurveType)
            .Select(o =>
            {
                switch (o)
                {
                    case E_CurveType.ProfileCurve:
                        return EOutputItem.ProfileCurve;
                    case E_CurveType.RoughnessCurve:
                        return EOutputItem.RoughnessCurve;
                    case E_CurveType.BAC_P:
                        return EOutputItem.BAC_P;
                    case E_CurveType.BAC_R:
                        return EOutputItem.BAC_R;
                    case E_CurveType.BAC_WC:
                        return EOutputItem.BAC_WC;
                    case E_CurveType.ADF_P:
                        return EOutputItem.ADF_P;
                    case E_CurveType.ADF_R:
                        return EOutputItem.ADF_R;
                    case E_CurveType.ADF_WC:
                        return EOutputItem.ADF_WC;
                    case E_CurveType.Waviness:
                        return EOutputItem.Waviness;
                    // FilteredWaviness and WEC share the Waviness bit, and WE, R_Curve and P_Curve
                    // share the ProfileCurve bit. The list can therefore hold repeats, which the
                    // OR in the constructor folds into one bit.
                    case E_CurveType.FilteredWaviness:
                        return EOutputItem.Waviness;
                    case E_CurveType.WE:
                        return EOutputItem.ProfileCurve;
                    case E_CurveType.WEC:
                        return EOutputItem.Waviness;
                    case E_CurveType.R_Curve:
                        return EOutputItem.ProfileCurve;
                    case E_CurveType.P_Curve:
                        return EOutputItem.ProfileCurve;
                    default:
                        // Any curve type not listed above has no output item and stops the whole
                        // conversion with E10033.
                        throw new SupportWareErrorException("E10033");
                }// switch
            }).ToList();
        }


    }
}
