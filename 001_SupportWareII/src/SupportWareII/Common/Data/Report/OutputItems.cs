/*
 * Records which sections of a report or text output are included, as five flags and one
 * OutputCurveInfo object for the curves. ReportSettings.ApplyOutputItems overwrites the
 * certificate info, measurement condition and measurement result flags and the curve info from the
 * device's certificate setting. It leaves Judgement and MeasDate as they are, so those two keep
 * their constructor defaults or whatever a caller set earlier.
 */
using System;
using SupportWareII.Result.Data.DataMember;

namespace SupportWareII.Common.Data.Report
{
    /// <summary>
    /// 帳票出力項目管理クラス
    /// <para>検査成績書情報・測定条件・判定・測定結果・測定日時・出力曲線 のどれを出すか</para>
    /// </summary>
    [Serializable]
    public class OutputItems
    {
        #region フィールド
        /// <summary>
        /// 検査成績書情報を出力するか
        /// </summary>
        private bool mtCertificateInfo;

        /// <summary>
        /// 測定条件を出力するか
        /// </summary>
        private bool mtMeasCondition;

        /// <summary>
        /// 判定を出力するか
        /// </summary>
        private bool mtJudgement;

        /// <summary>
        /// 測定結果を出力するか
        /// </summary>
        private bool mtMeasResult;

        /// <summary>
        /// 測定日時を出力するか
        /// </summary>
        private bool mtMeasDate;

        /// <summary>
        /// 出力曲線情報
        /// </summary>
        private OutputCurveInfo moOutputCurveInfo;
        #endregion

        #region プロパティ
        /// <summary>
        /// 検査成績書情報を出力するかを取得・設定する。
        /// </summary>
        public bool CertificateInfo
        {
            get { return mtCertificateInfo; }
            set { mtCertificateInfo = value; }
        }

        /// <summary>
        /// 測定条件を出力するかを取得・設定する。
        /// </summary>
        public bool MeasCondition
        {
            get { return mtMeasCondition; }
            set { mtMeasCondition = value; }
        }

        /// <summary>
        /// 判定を出力するかを取得・設定する。
        /// </summary>
        public bool Judgement
        {
            // ReportSettings.Apply does not touch this flag, so it changes only through this
            // setter.
            get { return mtJudgement; }
            set { mtJudgement = value; }
        }

        /// <summary>
        /// 測定結果を出力するかを取得・設定する。
        /// </summary>
        public bool MeasResult
        {
            get { return mtMeasResult; }
            set { mtMeasResult = value; }
        }

        /// <summary>
        /// 測定日時を出力するかを取得・設定する。
        /// </summary>
        public bool MeasDate
        {
            // Like Judgement, this is not copied from the certificate setting by
            // ReportSettings.Apply.
            get { return mtMeasDate; }
            set { mtMeasDate = value; }
        }

        /// <summary>
        /// 出力曲線情報を取得・設定する。
        /// </summary>
        public OutputCurveInfo OutputCurveInfo
        {
            // The setter replaces the whole object. ReportSettings.ApplyOutputItems assigns the
            // instance returned by GetOutputCurveInfo rather than copying values into the existing
            // one.
            get { return moOutputCurveInfo; }
            set { moOutputCurveInfo = value; }
        }
        #endregion

        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public OutputItems()
        {
            // Every section is off by default except the measurement date, which is on.
            mtCertificateInfo = false;
            mtMeasCondition = false;
            mtJudgement = false;
            mtMeasResult = false;
            mtMeasDate = true;
            moOutputCurveInfo = new OutputCurveInfo();
        }
        #endregion
    }
}
