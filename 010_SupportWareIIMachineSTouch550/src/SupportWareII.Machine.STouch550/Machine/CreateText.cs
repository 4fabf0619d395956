/*
 * Turns a machine's text-making settings into a MakeTextSetting and hands it, with the machine and
 * connection, to a MakeDataTextController that makes the raw data text. GetData copies the
 * settings into a new object on each call. GetMakeDataText calls GetData itself, so a controller
 * reads the settings as they stand when it is created. ModifyData leaves the result as it is.
 */
using SupportWareII.Common;
using SupportWareII.Common.Data;
using SupportWareII.Common.Data.Report;
using SupportWareII.Common.Interface;
using SupportWareII.Common.Interface.Machine;
using SupportWareII.Machine.STouch550.Machine.MakeText;

namespace SupportWareII.Machine.STouch550.Machine
{
    /// <summary>
    /// Has no fields, so each call works only from its arguments.
    /// </summary>
    public class CreateText : IMachineCreateText
    {
        #region IMachineCreateText メンバ

        /// <summary>
        /// 装置設定のテキスト作成設定から 生データテキスト作成設定 を作る
        /// </summary>
        /// <param name="oMachineSetting">装置設定</param>
        /// <returns>生データテキスト作成設定</returns>
        public MakeTextSetting GetData(IMachineSetting oMachineSetting)
        {
            // A null machine setting or a null MakeTextSetting makes the reads below throw
            // NullReferenceException.
            IMakeTextSetting oSetting = oMachineSetting.MakeTextSetting;

            return new MakeTextSetting
            {
                SavingFolderInfo = GetSavingFolderInfo(oSetting),
                FileType = oSetting.FileType,
                OutputItems = new OutputItems
                {
                    MeasDate = oSetting.OutputMeasDate,
                    MeasCondition = oSetting.OutputMeasCond,
                    MeasResult = oSetting.OutputMeasResult,
                    OutputCurveInfo = oSetting.GetOutputCurveInfo(),
                },
            };
        }

        /// <summary>
        /// 生データテキスト作成設定の装置固有の修正 (修正する項目はない)
        /// </summary>
        /// <param name="oReportSettings">生データテキスト作成設定</param>
        public void ModifyData(MakeTextSetting oReportSettings)
        {
        }

        /// <summary>
        /// テキスト作成演算子を返す
        /// </summary>
        /// <param name="oMachineSetting">装置設定</param>
        /// <param name="oMachine">測定機</param>
        /// <param name="oDao">通信インスタンス</param>
        /// <returns>テキスト作成演算子</returns>
        public IOperation GetMakeDataText(IMachineSetting oMachineSetting, IMachine oMachine, ICommDao oDao)
        {
            // ModifyData is not called on this path, so the controller gets GetData's result
            // exactly as built.
            return new MakeDataTextController(GetData(oMachineSetting), oMachine, oDao);
        }

        #endregion

        /// <summary>
        /// 保存先情報
        /// </summary>
        /// <param name="oSetting">テキスト作成設定</param>
        /// <returns>保存先情報</returns>
        private SavingFolderData GetSavingFolderInfo(IMakeTextSetting oSetting)
        {
            // Continuous chooses numbered names and any other E_FileNameType chooses date-time
            // names. The date name and the numbering data are filled either way. The counter is
            // left-padded with zeros to five characters, so 42 gives "00042", while 123456 stays
            // "123456" because PadLeft never shortens a string.
            return new SavingFolderData
            {
                SavingFolder = oSetting.OutFileDir,
                FileSavingType = oSetting.OutFileNameType == E_FileNameType.Continuous ? E_FileSavingType.Numbering : E_FileSavingType.DateTime,
                SavingFileName = oSetting.OutFileNameBaseD,
                SavingNumberFileData = new SavingNumberingFileData()
                {
                    Number = oSetting.OutFileNameBaseN.ToString().PadLeft(5, '0'),
                    SavingFileName = oSetting.OutFileNameBaseC
                },
            };
        }
    }
}
