/*
 * Holds what one report run needs in a single object: the result data, the report settings, a
 * graph maker, the graph and report defaults, and a list of messages about curves whose output
 * information could not be obtained. The constructor fills every field, so each property returns a
 * usable object until a caller replaces it. GraphScaleDecimalValue reads the graph scale value
 * from the current settings and turns it into a decimal.
 */
using System.Collections.Generic;


using SupportWareII.Report.ExcelReport.Graph;
using SupportWareII.Common.Data.Report.Defaults;
using SupportWareII.Common.Data.Report;
using SupportWareII.Common.Manager;
using SupportWareII.Result.Data;
using SupportWareII.SysCond.Multilingual;
namespace SupportWareII.Report.ExcelReport.Data
{
    /// <summary>
    /// レポート出力データクラスです。
    /// </summary>
    internal class ReportDatas
    {
        /// <summary>
        /// グラフ作成者
        /// </summary>
        private GraphMaker moGraphMaker;
        /// <summary>
        /// グラフ初期値
        /// </summary>
        private GraphDefaults moGraphDefaults;
        /// <summary>
        /// レポート出力関連初期値
        /// </summary>
        private ReportDefaults moReportDefaults;
        /// <summary>
        /// レポート出力設定
        /// </summary>
        private ReportSettings moSettings;
        /// <summary>
        /// レポートアウトプットデータ
        /// </summary>
        private ResultData moResultData;
        /// <summary>
        /// 出力情報取得できないメッセージ
        /// </summary>
        private List<string> moNoOutputCurveMessages;

        /// <summary>
        /// グラフ作成者を取得・設定する。
        /// </summary>
        internal GraphMaker GraphMaker
        {
            get { return moGraphMaker; }
            set { moGraphMaker = value; }
        }

        /// <summary>
        /// グラフ初期値を取得・設定する。
        /// </summary>
        internal GraphDefaults GraphDefaults
        {
            get { return moGraphDefaults; }
            set { moGraphDefaults = value; }
        }

        /// <summary>
        /// レポート出力関連初期値を取得・設定する。
        /// </summary>
        internal ReportDefaults ReportDefaults
        {
            get { return moReportDefaults; }
            set { moReportDefaults = value; }
        }

        /// <summary>
        /// レポート出力設定を取得・設定する。
        /// </summary>
        internal ReportSettings Settings
        {
            get { return moSettings; }
            set { moSettings = value; }
        }


        /// <summary>
        /// レポートアウトプットデータを取得・設定する。
        /// </summary>
        internal ResultData ResultData
        {
            get { return moResultData; }
            set { moResultData = value; }
        }

        /// <summary>
        /// 出力情報取得できないメッセージを取得・設定する。
        /// </summary>
        internal List<string> NoOutputCurveMessages
        {
            get { return moNoOutputCurveMessages; }
            set { moNoOutputCurveMessages = value; }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        internal ReportDatas()
        {
            // The result data, settings, graph maker and message list are created new for each
            // instance. Both defaults objects are taken from the SettingManager singleton's
            // application settings, so they hold whatever those settings contain when this object
            // is built.
            moResultData = new ResultData();
            moGraphDefaults = SettingManager.GetInstance().AppSettingData.GraphDefaults;
            moSettings = new ReportSettings();
            moGraphMaker = new GraphMaker();
            moReportDefaults = SettingManager.GetInstance().AppSettingData.ReportDefaults;
            moNoOutputCurveMessages = new List<string>();
        }


        /// <summary>
        /// Passes the scale value through the OS-based decimal conversion, then to decimal.Parse,
        /// which uses the current culture. A result that still does not parse throws
        /// FormatException. A null Settings or GraphScaleSettings throws NullReferenceException
        /// before any parsing happens.
        /// </summary>
        internal decimal GraphScaleDecimalValue()
        {
            return decimal.Parse(SupportWareII.SysCond.Multilingual.ToMultilingual.MultilingualChangeDecimalBasedOnOS(Settings.GraphScaleSettings.ScaleValue));
        }
    }
}
