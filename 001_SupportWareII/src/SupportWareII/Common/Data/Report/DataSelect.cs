using Brasanor.Zalvinia.Attributes;

namespace SupportWareII.Common.Data.Report
{
    /// <summary>
    /// 形状データ、もしくは、テキストファイルの選択
    /// ※形状データ：SFLEXファイルorメモリ
    /// </summary>
    public enum E_DataSelect
    {
        /// <summary>
        /// SFLEXファイル
        /// </summary>
        SFLEX,


        /// <summary>
        /// テキストファイル
        /// </summary>
        TextFile,
        
        /// <summary>
        /// 設定保存のみ
        /// </summary>
        OnlySet
    }
}
