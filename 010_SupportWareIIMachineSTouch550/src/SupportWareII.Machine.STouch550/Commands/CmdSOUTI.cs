using SupportWareII.Common.Data;
using SupportWareII.SysCond.Exceptions;

namespace SupportWareII.Machine.STouch550.Commands
{
    /// <summary>
    /// 測定データ転送情報出力項目変更
    /// 項目設定リストによって異なる
    /// </summary>
    public class CmdSOUTI : AbstractCommand
    {
        public const string COMMAND = "SOUTI"; 

        /// <summary>
        /// 出力項目
        /// 機械でエンコードされて送信されてくる値
        /// </summary>
        public enum EOutputItem
        {
            MeasDate,           // 測定日
            Comment,            // コメント
            MeasCond,           // 測定条件
            CalcCond,           // 演算条件
            Parameter,          // パラメータ
            AreaValue,          // 開始終了位置
            FileName,           // ファイル名
            SerialNo,           // 機器シリアルナンバー
            ProfileCurve,       // プロファイル曲線
            RoughnessCurve,     // 粗さ曲線
            Waviness,           // うねり曲線
            BAC_P,              // プロファイル負荷曲線
            BAC_R,              // 粗さ負荷曲線
            BAC_WC,             // うねり負荷曲線
            ADF_P,              // プロファイル振幅分布曲線
            ADF_R,              // 粗さ振幅分布曲線
            ADF_WC,             // うねり振幅分布曲線
            PowerGraph_P,       // プロファイルパワースペクトル曲線
            PowerGraph_R,       // 粗さパワースペクトル曲線
            PowerGraph_WC,      // うねりパワースペクトル曲線
            RoughnessMotif,     // ローカルアンプリチュード曲線 (粗さ)
            WavinessMotif,      // ローカルアンプリチュード曲線 (うねり)
            /// <summary>
            /// Items before this one are numbered implicitly from 0, so MeasDate is 0 and
            /// WavinessMotif is 21. The explicit 23 skips 22, and the items after it continue from
            /// 24 to 28. These indexes are what goes over the wire, so reordering members or
            /// dropping the explicit value changes what is sent.
            /// </summary>
            ISO13565Profile = 23,   // ISO13565-1,2適合プロファイル曲線の負荷曲線を出力
            ISO13565BAC,        // ISO13565-1,2適合プロファイル曲線、ISO13565-1,2適合粗さ曲線の 負荷曲線を出力
            NormalProbabilityPaper_BAC_P,   // 正規確率紙プロット曲線 (プロファイル、負荷曲線)
            NormalProbabilityPaper_BAC_R,   // 正規確率紙プロット曲線 (粗さ、負荷曲線)
            DimensionLine,      // 寸法線上の取得分布表示曲線データ
            ISO13565Roughness,  // ISO13565-1,2適合粗さ曲線
        }

        /// <summary>
        /// 項目ステータス
        /// </summary>
        public enum EStatus
        {
            Off,
            On
        }

        public CmdSOUTI(EOutputItem eItem, EStatus eStatus)
            : base(COMMAND)
        {
            // The item index goes first, then the status (Off 0, On 1).
            AddParam((int)eItem);
            AddParam((int)eStatus);
        }
    }
}
