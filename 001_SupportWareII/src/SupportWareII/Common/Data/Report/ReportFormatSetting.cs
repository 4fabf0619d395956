/*
 * Holds the file name of the template chosen for the certificate, with an empty string meaning
 * none is chosen. ReportSettings.ApplyCertificateFormat fills it from the certificate setting's
 * ReportName and turns null into an empty string.
 */
using System;

namespace SupportWareII.Common.Data.Report
{
    /// <summary>
    /// 帳票フォーマット設定
    /// </summary>
    [Serializable]
    public class ReportFormatSetting
    {
        #region フィールド
        /// <summary>
        /// 帳票フォーマット(テンプレートファイル名)
        /// </summary>
        private string msReportFormat;
        #endregion

        #region プロパティ
        /// <summary>
        /// 帳票フォーマット(テンプレートフォルダ内のテンプレートファイル名)を取得・設定する。
        /// <para>未選択の時は空文字。</para>
        /// </summary>
        public string ReportFormat
        {
            get { return msReportFormat; }
            set { msReportFormat = value; }
        }
        #endregion

        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ReportFormatSetting()
        {
            msReportFormat = string.Empty;
        }
        #endregion
    }
}
