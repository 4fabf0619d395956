/*
 * Writes measurement data to a text file. Execute first checks the save folder, then builds the
 * output lines through MakeOutputTextList using the machine and DAO given to the constructor. It
 * chooses the file extension and line break from the file type, writes the lines through
 * FileController, and then runs the folder's post-output step. The settings object passed in is
 * changed during Execute, because its SavingFolderInfo.Extension is overwritten there.
 */
using Brasanor.Zalvinia.Log;
using SupportWareII.Common;
using SupportWareII.Common.Controller;
using SupportWareII.Common.Data;
using SupportWareII.Common.Interface;
using SupportWareII.SysCond.Exceptions;
using System.Collections.Generic;
using System.Reflection;

namespace SupportWareII.Machine.STouch550.Machine.MakeText
{
    /// <summary>
    /// 生データテキスト作成クラス
    /// </summary>
    class MakeDataTextController : IOperation
    {
        //ロガー
        private static readonly ZalviniaLogger moLog = ZalviniaLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private MakeTextSetting moData;
        private IMachine moMachine;
        private ICommDao moDao;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="oData">生データテキスト作成設定</param>
        /// <param name="oMachine">測定機</param>
        /// <param name="oDao">TxtFile読込Dao</param>
        public MakeDataTextController(MakeTextSetting oData, IMachine oMachine, ICommDao oDao)
        {
            moData = oData;
            moMachine = oMachine;
            moDao = oDao;
        }

        #region IOperation メンバ

        /// <summary>
        /// 停止
        /// </summary>
        public void Stop()
        {
            //処理なし
        }



        ///　<summary>
        ///　Stop(■型名：StopButton)ボタンの表示・非表示を決める
        ///　</summary>
        ///　<returns>
        ///　true：表示
        ///　false：非表示
        ///　</returns>
        public bool StopButtonVisible { get { return false; } }


        /// <summary>
        /// メッセージ(■型名：Label)に表示する文言のリソースキーを返す
        /// </summary>
        public string MessageResKey
        {
            // The caller looks up this resource key to get the label text shown while the text is
            // being made; StopButtonVisible is false, so Stop does nothing.
            get { return "Res_TextMaking"; }
        }

        /// <summary>
        /// 実行する
        /// </summary>
        public void Execute()
        {
            // The folder check runs before any lines are built, so nothing is generated if it
            // throws.
            moData.SavingFolderInfo.CheckFolder();

            List<string> measResultList = new List<string>();
            MakeOutputTextList oTextList = new MakeOutputTextList(moMachine, moDao);

            // ProfileOnly output gets ".tx1" with CRLF line breaks; every other file type gets
            // ".txt" with a bare CR.
            string sLineFeed = string.Empty;
            switch (moData.FileType)
            {
                case E_FileType.ProfileOnly:
                    measResultList = oTextList.GetOutputListForPrfile(moData.OutputItems, 0);
                    // The extension is set on the shared SavingFolderInfo before WriteFile, which
                    // receives that same object.
                    moData.SavingFolderInfo.Extension = ".tx1";
                    sLineFeed = "\r\n";
                    break;
                default:
                    measResultList = oTextList.GetOutputList(moData.OutputItems, 0);
                    moData.SavingFolderInfo.Extension = ".txt";
                    sLineFeed = "\r";
                    break;
            }
            try
            {
                new FileController().WriteFile(measResultList, sLineFeed, moData.SavingFolderInfo, "Res_MeasureData");
                // AfterOutput is reached only if WriteFile returns without throwing.
                moData.SavingFolderInfo.AfterOutput();
            }
            catch (SupportWareErrorException)
            {
                throw;
            }
        }

        #endregion
    }
}
