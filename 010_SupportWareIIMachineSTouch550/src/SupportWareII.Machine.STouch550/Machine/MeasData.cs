/*
 * Supplies measured-data access for one device type. The device path asks Controller for a
 * MeasDataInfo and then has ReadFileController set up its curve info. The file path hands a text
 * file name straight to ReadFileController, and the per-id save status also comes from Controller.
 * GetDefaultMachineCurve builds the default curve list for the read dialog unless the caller
 * already has a non-empty one. No state is kept between calls, and each read creates its own
 * ReadFileController.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SupportWareII.Common.Data;
using SupportWareII.Common.Interface;
using SupportWareII.Common.Interface.Machine;
using SupportWareII.Machine.STouch550.Machine.Report;
using SupportWareII.Result.Data;
using SupportWareII.Result.Data.DataMember;

namespace SupportWareII.Machine.STouch550.Machine
{
    public class MeasData : IMachineMeasData
    {
        #region Const
        private const string LAMBDA_OFF = "OFF";
        #endregion

        #region IMachineMeasData メンバ

        /// <summary>
        /// 測定データリストの取得 (通信インスタンスを受け取らないため装置からは取得しない。一覧は GetMemorySaveStatus)
        /// </summary>
        public MachinesDataList GetList()
        {
            // Throws on every call; callers that need to know which records exist use
            // GetMemorySaveStatus with a communication object instead.
            throw new NotSupportedException();
        }

        /// <summary>
        /// 測定データ情報の取得
        /// </summary>
        /// <param name="dao">Dao</param>
        /// <param name="iId">機器に記録されている測定データID</param>
        /// <param name="oOutputCurveInfo">カーブ情報</param>
        /// <returns>測定データ情報</returns>
        public MeasDataInfo Get(ICommDao dao, int iId, OutputCurveInfo oOutputCurveInfo)
        {
            // Reads the record with id iId over dao, and the curve selection is handed to
            // Controller together with the id unchanged.
            var measDataInfo = Controller.GetMeasDataInfo(dao, iId, oOutputCurveInfo);

            // InitCurveInfo's result is not used and the same instance is returned, so any setup
            // it does must act on that object. A new ReadFileController per call means nothing
            // carries over from earlier reads.
            ReadFileController readFileController = new ReadFileController();
            readFileController.InitCurveInfo(measDataInfo);

            return measDataInfo;
        }

        /// <summary>
        /// テキストファイルから測定データ情報の取得
        /// </summary>
        /// <param name="sFileName">テキストファイル名</param>
        /// <param name="oOutputCurveInfo">カーブ情報</param>
        /// <returns>測定データ情報</returns>
        public MeasDataInfo Get(string sFileName, OutputCurveInfo oOutputCurveInfo)
        {
            // File reads skip Controller and the extra InitCurveInfo step of the device path, so
            // all parsing, curve handling included, is left to GetTextFileInfo.
            ReadFileController readFileController = new ReadFileController();
            return readFileController.GetTextFileInfo(sFileName, oOutputCurveInfo);
        }

        public Dictionary<int, bool> GetMemorySaveStatus(ICommDao dao)
        {
            // Passed through unchanged from Controller as one bool per int key; this is the
            // listing that GetList's description points callers to.
            return Controller.GetMeasDataMemorySaveStatus(dao);

        }

        /// <summary>
        /// Get the machine's curve info by the default.
        /// </summary>
        /// <remarks>
        /// This func is called in Read dialog.
        /// </remarks>
        /// <param name="oOutputCurveInfo"></param>
        /// <returns></returns>
        public OutputCurveInfo GetDefaultMachineCurve(OutputCurveInfo oOutputCurveInfo = null)
        {
            // A supplied curve list is used only when it is non-null and holds at least one entry.
            // For example, an OutputCurveInfo with zero CurveInfos yields the full default set,
            // not an empty result.
            if (oOutputCurveInfo != null && oOutputCurveInfo.CurveInfos.Any())
            {
                // Returns a clone rather than the argument, so the result is a separate object
                // from the one the caller passed in.
                return oOutputCurveInfo.Clone();
            }

            // Starts from a new OutputCurveInfo and walks every E_CurveType value. Enum.GetValues
            // yields them in ascending order of their underlying values, so entries are added in
            // that order, not in the order of the case labels below.
            var axis = new OutputCurveInfo();

            ((E_CurveType[])Enum.GetValues(typeof(E_CurveType))).ToList().ForEach(
                                      (e) =>
                                      {
                                          // Each recognised type adds exactly one CurveInfo. The
                                          // two trailing true arguments are the same for every
                                          // entry; only the curve name and the data/characteristic
                                          // kind differ between cases.
                                          switch (e)
                                          {
                                              // Profile and roughness are data curves, each with a
                                              // single curve name.
                                              case E_CurveType.ProfileCurve:
                                                  axis.CurveInfos.Add(
                                                      new CurveInfo(
                                                              e,//[0]
                                                              E_CurveString.Profile,
                                                              E_DataOrChara.DataCurve, //電気系
                                                              true,//対表選択可能かどうか
                                                              true //tilt有無選択可能かどうか
                                                          )
                                                      );
                                                  break;

                                              case E_CurveType.RoughnessCurve:
                                                  axis.CurveInfos.Add(
                                                      new CurveInfo(
                                                              e,//[1]
                                                              E_CurveString.Roughness,
                                                              E_DataOrChara.DataCurve, //電気系
                                                              true,//対表選択可能かどうか
                                                              true //tilt有無選択可能かどうか
                                                          )
                                                      );
                                                  break;

                                              // BAC_P is the first characteristic curve and is
                                              // labelled BAC1.
                                              case E_CurveType.BAC_P:
                                                  axis.CurveInfos.Add(
                                                      new CurveInfo(
                                                              e,//[2]
                                                              E_CurveString.BAC1,
                                                              E_DataOrChara.CharaCurve, //物理系
                                                              true,//対表選択可能かどうか
                                                              true //tilt有無選択可能かどうか
                                                          )
                                                      );
                                                  break;

                                              // BAC_R and BAC_WC share the BAC2 label, so two
                                              // entries with the same name can appear in the list.
                                              // Code that looks entries up by name rather than by
                                              // E_CurveType will find both.
                                              case E_CurveType.BAC_R:
                                                  axis.CurveInfos.Add(
                                                      new CurveInfo(
                                                              e,//[3]
                                                              E_CurveString.BAC2,
                                                              E_DataOrChara.CharaCurve, //物理系
                                                              true,//対表選択可能かどうか
                                                              true //tilt有無選択可能かどうか
                                                          )
                                                      );
                                                  break;
                                              
                                              case E_CurveType.BAC_WC:
                                                  axis.CurveInfos.Add(
                                                          new CurveInfo(
                                                                  e,//[4]
                                                                  E_CurveString.BAC2,
                                                                  E_DataOrChara.CharaCurve, //物理系
                                                                  true,//対表選択可能かどうか
                                                                  true //tilt有無選択可能かどうか
                                                              )
                                                      );
                                                  break;

                                              
                                              // ADF entries carry a list of two names, an ADF
                                              // label with its matching ADC label, instead of a
                                              // single name.
                                              case E_CurveType.ADF_P:
                                                  axis.CurveInfos.Add(
                                                       new CurveInfo(
                                                              e,//[5]
                                                              new List<E_CurveString> { E_CurveString.ADF1, E_CurveString.ADC1 },
                                                              E_DataOrChara.CharaCurve, //物理系
                                                              true,//対表選択可能かどうか
                                                              true //tilt有無選択可能かどうか
                                                          )
                                                      );
                                                  break;

                                              // ADF_R and ADF_WC both use the ADF2/ADC2 pair, in
                                              // the same way that BAC_R and BAC_WC share BAC2.
                                              case E_CurveType.ADF_R:
                                                  axis.CurveInfos.Add(
                                                      new CurveInfo(
                                                              e,//[6]
                                                              new List<E_CurveString> { E_CurveString.ADF2, E_CurveString.ADC2 },
                                                              E_DataOrChara.CharaCurve, //物理系
                                                              true,//対表選択可能かどうか
                                                              true //tilt有無選択可能かどうか
                                                          )
                                                      );
                                                  break;


                                              case E_CurveType.ADF_WC:
                                                  axis.CurveInfos.Add(
                                                      new CurveInfo(
                                                              e,//[7]
                                                              new List<E_CurveString> { E_CurveString.ADF2, E_CurveString.ADC2 },
                                                              E_DataOrChara.CharaCurve, //物理系
                                                              true,//対表選択可能かどうか
                                                              true //tilt有無選択可能かどうか
                                                          )
                                                      );
                                                  break;


                                              // Waviness, filtered waviness, WE and WEC are data
                                              // curves again, each with a single name.
                                              case E_CurveType.Waviness:
                                                  axis.CurveInfos.Add(
                                                      new CurveInfo(
                                                              e,//[8]
                                                              E_CurveString.Waviness,
                                                              E_DataOrChara.DataCurve, //電気系
                                                              true,//対表選択可能かどうか
                                                              true //tilt有無選択可能かどうか
                                                          )
                                                      );
                                                  break;

                                              
                                              case E_CurveType.FilteredWaviness:
                                                  axis.CurveInfos.Add(
                                                       new CurveInfo(
                                                              e,//[9]
                                                              E_CurveString.FilteredWaviness,
                                                              E_DataOrChara.DataCurve, //電気系
                                                              true,//対表選択可能かどうか
                                                              true //tilt有無選択可能かどうか
                                                          )
                                                      );
                                                  break;

                                              case E_CurveType.WE:
                                                  axis.CurveInfos.Add(
                                                       new CurveInfo(
                                                              e,//[10]
                                                              E_CurveString.WE,
                                                              E_DataOrChara.DataCurve, //電気系
                                                              true,//対表選択可能かどうか
                                                              true //tilt有無選択可能かどうか
                                                          )
                                                      );
                                                  break;

                                              case E_CurveType.WEC:
                                                  axis.CurveInfos.Add(
                                                       new CurveInfo(
                                                              e,//[11]
                                                              E_CurveString.WEC,
                                                              E_DataOrChara.DataCurve, //電気系
                                                              true,//対表選択可能かどうか
                                                              true //tilt有無選択可能かどうか
                                                          )
                                                      );
                                                  break;
                                                  
                                              // E_CurveType values without a case add nothing, so
                                              // a new enum member stays out of the defaults until
                                              // a case is written for it.
                                              default:
                                                  break;
                                          }
                                      });

            // Holds one entry for each E_CurveType value that has a case above, in enum value
            // order.
            return axis;
        }

        #endregion
    }
}
