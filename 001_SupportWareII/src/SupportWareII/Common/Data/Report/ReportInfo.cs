/*
 * Carries the text fields printed in the inspection certificate header, all stored as plain
 * strings. ReportSettings.ApplyCertificateInfo fills four of them from the device's certificate
 * setting: serial number, work name, machine name and comment. Measurement type, calculation
 * standard and measurement date-time are not set by ReportSettings.Apply and keep whatever a
 * caller assigns.
 */
using System;

namespace SupportWareII.Common.Data.Report
{
    /// <summary>
    /// 検査成績書情報
    /// <para>検査証明書に書く シリアル番号・ワーク名・装置名・コメント 等</para>
    /// </summary>
    [Serializable]
    public class ReportInfo
    {
        #region フィールド
        /// <summary>
        /// シリアル番号
        /// </summary>
        private string msSerialNumber;

        /// <summary>
        /// ワーク名
        /// </summary>
        private string msWorkName;

        /// <summary>
        /// 装置名
        /// </summary>
        private string msMachine;

        /// <summary>
        /// コメント
        /// </summary>
        private string msComment;

        /// <summary>
        /// 測定種別
        /// </summary>
        private string msMeasType;

        /// <summary>
        /// 計算規格
        /// </summary>
        private string msCalcStd;

        /// <summary>
        /// 測定日時
        /// </summary>
        private string msMeasDayTime;
        #endregion

        #region プロパティ
        /// <summary>
        /// シリアル番号を取得・設定する。
        /// </summary>
        public string SerialNumber
        {
            get { return msSerialNumber; }
            set { msSerialNumber = value; }
        }

        /// <summary>
        /// ワーク名を取得・設定する。
        /// </summary>
        public string WorkName
        {
            get { return msWorkName; }
            set { msWorkName = value; }
        }

        /// <summary>
        /// 装置名を取得・設定する。
        /// </summary>
        public string Machine
        {
            // ApplyCertificateInfo fills this from MachineName. It is the only copied header field
            // whose source property has a different name.
            get { return msMachine; }
            set { msMachine = value; }
        }

        /// <summary>
        /// コメントを取得・設定する。
        /// </summary>
        public string Comment
        {
            get { return msComment; }
            set { msComment = value; }
        }

        /// <summary>
        /// 測定種別(測定データから読んだ文字列)を取得・設定する。
        /// </summary>
        public string MeasType
        {
            // MeasType, CalcStd and MeasDayTime stay raw strings and are never parsed here. Any
            // format they carry is kept exactly as supplied.
            get { return msMeasType; }
            set { msMeasType = value; }
        }

        /// <summary>
        /// 計算規格(測定データから読んだ文字列)を取得・設定する。
        /// </summary>
        public string CalcStd
        {
            get { return msCalcStd; }
            set { msCalcStd = value; }
        }

        /// <summary>
        /// 測定日時(測定データから読んだ文字列)を取得・設定する。
        /// </summary>
        public string MeasDayTime
        {
            get { return msMeasDayTime; }
            set { msMeasDayTime = value; }
        }
        #endregion

        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ReportInfo()
        {
            // Every field starts as an empty string, so a new instance holds no null strings.
            // ApplyCertificateInfo copies its four values without a null check, so those four can
            // become null if the source returns null.
            msSerialNumber = string.Empty;
            msWorkName = string.Empty;
            msMachine = string.Empty;
            msComment = string.Empty;
            msMeasType = string.Empty;
            msCalcStd = string.Empty;
            msMeasDayTime = string.Empty;
        }
        #endregion
    }
}
