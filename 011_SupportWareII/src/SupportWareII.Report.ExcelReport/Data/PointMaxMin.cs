namespace SupportWareII.Report.ExcelReport.Data
{
    /// <summary>
    /// 抜きオフセット抜きデータのMaX,Min値格納クラス
    /// </summary>
    public class PointMaxMin
    {
        /// <summary>
        /// ピッチ系出力項目のMax値
        /// </summary>
        private double mdPitchMax;
        /// <summary>
        /// ピッチ系出力項目のMin値
        /// </summary>
        private double mdPitchMin;
        /// <summary>
        /// データ系出力項目のMax値
        /// </summary>
        private double mdDataMax;
        /// <summary>
        /// データ系出力項目のMin値
        /// </summary>
        private double mdDataMin;

        /// <summary>
        /// ピッチ系出力項目のMax値を取得・設定する。
        /// </summary>
        public double PitchMax
        {
            // Nothing here keeps PitchMax at or above PitchMin. GraphMaker treats a Max minus Min
            // of zero or less as a cue to let Excel pick the tick units.
            get { return mdPitchMax; }
            set { mdPitchMax = value; }
        }

        /// <summary>
        /// ピッチ系出力項目のMin値を取得・設定する。
        /// </summary>
        public double PitchMin
        {
            get { return mdPitchMin; }
            set { mdPitchMin = value; }
        }

        /// <summary>
        /// データ系出力項目のMax値を取得・設定する。
        /// </summary>
        public double DataMax
        {
            // All four fields start at 0, so a pair that is never set gives a zero range. The axis
            // then falls back to automatic tick units.
            get { return mdDataMax; }
            set { mdDataMax = value; }
        }

         /// <summary>
         /// データ系出力項目のMin値を取得・設定する。
         /// </summary>
        public double DataMin
        {
            get { return mdDataMin; }
            set { mdDataMin = value; }
        }
    }
}
