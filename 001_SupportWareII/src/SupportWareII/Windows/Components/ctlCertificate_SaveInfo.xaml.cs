/*
 * Fills the three text boxes of a certificate save-info panel from a MeasEtc record, or blanks all
 * three when there is an error. The measurement type is converted to display text by
 * CommandConverter. The standard has its parentheses stripped. The date string is copied as it is.
 */
using SupportWareII.Common.Converter;
using SupportWareII.Result.Data.DataMember;
using System.Windows.Controls;

namespace SupportWareII.Windows.Components
{
    public partial class ctlCertificate_SaveInfo : AbsEditControl
    {
        /// <summary>
        /// ctlCertificate_SaveInfo
        /// </summary>
        public ctlCertificate_SaveInfo()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 測定データ情報を設定する
        /// </summary>
        /// <param name="oMeasEtc">測定他情報</param>
        public void SetMeasDataInfo( MeasEtc oMeasEtc )
        {
            txtMeasureType.Text = CommandConverter.SetMeasTypeString(oMeasEtc.MeasType);
            // The standard passes through SetCalcStd, so a value such as "(ABC)" is shown as
            // "ABC".
            txtStandard.Text    = SetCalcStd(oMeasEtc.CalcStd);
            txtMeasuringDate.Text = oMeasEtc.DayTime;
        }

        /// <summary>
        /// 測定データ情報を設定する(エラー時)
        /// </summary>
        public void SetMeasDataInfoWithError()
        {
            // Clearing all three boxes ensures no text from an earlier successful SetMeasDataInfo
            // call remains on screen.
            txtMeasureType.Text = string.Empty;
            txtStandard.Text    = string.Empty;
            txtMeasuringDate.Text = string.Empty;
        }

        /// <summary>
        /// 規格情報を()を外した文字列を返却します。
        /// </summary>
        /// <param name="sCalc">規格</param>
        /// <returns>()を外した文字列</returns>
        private string SetCalcStd(string sCalc)
        {
            // Removes every "(" and ")" anywhere in the string, not only at the ends, so "A(1)B"
            // becomes "A1B".
            return sCalc.Replace("(", string.Empty)
                        .Replace(")", string.Empty);
        }
    }
}
