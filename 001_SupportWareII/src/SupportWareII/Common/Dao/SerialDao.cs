using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Reflection;
using System.Text;
using System.Threading;
using Brasanor.Zalvinia.Attributes;
using Brasanor.Zalvinia.Log;
using SupportWareII.Common.Data;
using SupportWareII.Common.Data.Settings;
using SupportWareII.Common.Interface;
using SupportWareII.SysCond.Connect;
using SupportWareII.SysCond.Exceptions;

namespace SupportWareII.Common.Dao
{
    public class SerialDao : ICommDao
    {
        #region property
        public string TypeText
        {
            get
            {
                return "COM";
            }
        }

        #endregion

        #region method

        /// <summary>
        /// The order matters. SetCommSetting stores the settings and creates the port, and the
        /// later steps read moCommSetting and moPort. Handshake and timeouts are set before
        /// opening, and DTR/RTS after opening, because SetFlowSettings reads the handshake already
        /// on the port.
        /// </summary>
        public void Open(ICommSetting oCommSetting)
        {
            //--- 通信設定値更新 ---//
            SetCommSetting(oCommSetting);

            //--- Handshake(シリアルポートのデータ送受信時のフロー制御) ---//
            SetHandshake(oCommSetting);

            //--- Timeout(送信タイムアウト) ---//
            SetWriteTimeout(oCommSetting);

            //--- Timeout(受信タイムアウト) ---//
            SetReadTimeout(oCommSetting);

            //--- reopen ---//
            OpenPort();

            //--- flag ---//
            SetFlowSettings(oCommSetting);

            //--- terminator ---//
            SetTerminator(oCommSetting);
        }

        public void ReOpen()
        {
            // Reopens with the settings stored by the last Open; _SendSync only calls this when
            // moCommSetting is set.
            Close();
            Open(moCommSetting);
        }

        public void Close()
        {
            // A port that was never created, or was already disposed, needs no closing.
            if (moPort == null) return;

            // Decides in finally whether the port object is disposed; cleared only when closing
            // was refused.
            Boolean bDispose = true;
            try
            {
                // Returning here still runs finally, so a port that exists but is already closed
                // is disposed and moPort cleared.
                if (!moPort.IsOpen) return;

                ClosePort();
            }
            catch (UnauthorizedAccessException)
            {
                //アクセスは拒否される
                //Disposeはしない
                bDispose = false;
                // An access-denied close is swallowed: the port is kept undisposed and Close
                // returns normally.
                return;
            }
            catch (ArgumentNullException oArgumentNullEx)
            {
                // ArgumentNullException derives from ArgumentException, so it must be caught first
                // for this clause to be reachable.
                throw new ConnectSerialException(E_ConnectSerialErrorReason.ParameterInvalid, oArgumentNullEx);
            }
            catch (ArgumentException oArgumentEx)
            {
                throw new ConnectSerialException(E_ConnectSerialErrorReason.ParameterInvalid, oArgumentEx);
            }
            catch (InvalidOperationException oInvalidOperationEx)
            {
                throw new ConnectSerialException(E_ConnectSerialErrorReason.ProcessFail, oInvalidOperationEx);
            }
            finally
            {
                // DisposePort sets moPort to null, so IsOpen then reads false and the next send
                // reopens.
                if (moPort != null)
                {
                    if (bDispose)
                    {
                        DisposePort();
                    }
                }
            }
        }

        public string SendSync(Data.AbstractCommand oCommand, Nullable<int> iTimeout = null)
        {
            string retMsg = _SendSync(oCommand, this.MULTILINE_TERMINATE_IDENTIFIER, iTimeout);

            if (retMsg.Contains(this.MULTILINE_TERMINATE_IDENTIFIER))
                retMsg = retMsg.Remove(retMsg.IndexOf(this.MULTILINE_TERMINATE_IDENTIFIER));

            return retMsg;
        }

        public string SendSyncMultiLine(Data.AbstractCommand oCommand, Nullable<int> iTimeout = null)
        {
            // Same wait-and-cut as SendSync, so both return the text up to the first terminator
            // character.
            string retMsg = _SendSync(oCommand, this.MULTILINE_TERMINATE_IDENTIFIER, iTimeout);

            if (retMsg.Contains(this.MULTILINE_TERMINATE_IDENTIFIER))
                retMsg = retMsg.Remove(retMsg.IndexOf(this.MULTILINE_TERMINATE_IDENTIFIER));

            return retMsg;
        }

        public void SendAsync(Data.AbstractCommand oCommand)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Plain stored handler; nothing in this class invokes it.
        /// </summary>
        public EventHandler OnRecv
        {
            set;
            get;
        }

        public ICommDao Clone()
        {
            // Settings and port are not copied; the clone must be opened with its own settings.
            return new SerialDao();
        }

        public string GetUniqueSettingId()
        {
            // Before the first Open there are no settings, so the id is the empty string.
            return moCommSetting == null ? string.Empty : moCommSetting.MachineId.ToString();
        }
        #endregion

        #region property

        public Boolean IsOpen
        {
            get
            {
                // A null port, never created or disposed by Close, counts as closed.
                return moPort == null ? false : moPort.IsOpen;
            }
        }

        #endregion

        #region private method

        /// <summary>
        /// 通信設定値更新
        /// 通信設定値を更新して、ポートのインスタンスを作る
        /// </summary>
        private void SetCommSetting(ICommSetting oCommSetting)
        {
            try
            {
                // The setting must be a SerialSettingData; otherwise the cast throws
                // InvalidCastException, which is not wrapped because only IOException is caught
                // here.
                moCommSetting = (SerialSettingData)oCommSetting;

                moPort = new SafeSerialPort(moCommSetting.Port,
                                            moCommSetting.BaudRate,
                                            moCommSetting.Parity,
                                            moCommSetting.DataBits,
                                            moCommSetting.StopBits);

                // 20 * 1024 * 1024 = 20,971,520 bytes, set before the port is opened.
                moPort.ReadBufferSize = 20 * 1024 * 1024; // 20M byte
                // Commands written and replies read are converted as Shift_JIS text.
                moPort.Encoding = System.Text.Encoding.GetEncoding(ENCODING_NAME);
            }
            catch (System.IO.IOException oEx)
            {
                throw new ConnectSerialException(E_ConnectSerialErrorReason.Other, oEx);
            }
        }

        /// <summary>
        /// Handshake(シリアルポートのデータ送受信時のフロー制御)の設定
        /// </summary>
        private void SetHandshake(ICommSetting oCommSetting)
        {
            try
            {
                // Reads the stored moCommSetting rather than the parameter, so SetCommSetting must
                // already have run.
                moPort.Handshake = moCommSetting.Handshake;
            }
            catch (ArgumentOutOfRangeException oEx)
            {
                throw new ConnectSerialException(E_ConnectSerialErrorReason.FlowSettingInvalid, oEx);
            }
            catch (InvalidOperationException oEx)
            {
                throw new ConnectSerialException(E_ConnectSerialErrorReason.NotOpen, oEx);
            }
            catch (System.IO.IOException oEx)
            {
                throw new ConnectSerialException(E_ConnectSerialErrorReason.ParameterInvalid, oEx);
            }
        }

        /// <summary>
        /// Timeout(送信タイムアウト)の設定
        /// </summary>
        private void SetWriteTimeout(ICommSetting oCommSetting)
        {
            try
            {
                // A Timeout of 0 leaves the port's existing WriteTimeout unchanged instead of
                // setting it to zero.
                if (moCommSetting.Timeout != 0)
                {
                    moPort.WriteTimeout = moCommSetting.Timeout;
                }
            }
            catch (ArgumentOutOfRangeException oEx)
            {
                throw new ConnectSerialException(E_ConnectSerialErrorReason.FlowSettingInvalid, oEx);
            }
            catch (System.IO.IOException oEx)
            {
                throw new ConnectSerialException(E_ConnectSerialErrorReason.ParameterInvalid, oEx);
            }
        }

        /// <summary>
        /// Timeout(受信タイムアウト)の設定
        /// </summary>
        private void SetReadTimeout(ICommSetting oCommSetting)
        {
            try
            {
                // Same rule as the write timeout: 0 keeps the port's existing ReadTimeout.
                if (moCommSetting.Timeout != 0)
                {
                    moPort.ReadTimeout = moCommSetting.Timeout;
                }
            }
            catch (ArgumentOutOfRangeException oEx)
            {
                throw new ConnectSerialException(E_ConnectSerialErrorReason.FlowSettingInvalid, oEx);
            }
            catch (System.IO.IOException oEx)
            {
                throw new ConnectSerialException(E_ConnectSerialErrorReason.ParameterInvalid, oEx);
            }
        }

        /// <summary>
        /// ポートのOpen処理
        /// </summary>
        private void OpenPort()
        {
            try
            {
                // ArgumentOutOfRangeException is caught before ArgumentException because it
                // derives from it; each exception type maps to its own reason code.
                moPort.Open();
            }
            catch (ArgumentOutOfRangeException oEx)
            {
                throw new ConnectSerialException(E_ConnectSerialErrorReason.PortNameInvalid, oEx);
            }
            catch (ArgumentException oEx)
            {
                throw new ConnectSerialException(E_ConnectSerialErrorReason.DeviceInfoDobuleOpenError, oEx);
            }
            catch (InvalidOperationException oEx)
            {
                throw new ConnectSerialException(E_ConnectSerialErrorReason.OtherDeviceDobuleOpenError, oEx);
            }
            catch (UnauthorizedAccessException oEx)
            {
                throw new ConnectSerialException(E_ConnectSerialErrorReason.PortAccessDenied, oEx);
            }
            catch (System.IO.IOException oEx)
            {
                throw new ConnectSerialException(E_ConnectSerialErrorReason.ParameterInvalid, oEx);
            }
        }
        /// <summary>
        /// フロー設定
        /// </summary>
        private void SetFlowSettings(ICommSetting oCommSetting)
        {
            try
            {
                // DTR is always raised once the port is open.
                moPort.DtrEnable = true;

                // RTS is driven by hand only when the handshake does not use RTS; with
                // RequestToSend handshaking the port controls that line itself.
                if (moPort.Handshake == Handshake.None || moPort.Handshake == Handshake.XOnXOff)
                {
                    moPort.RtsEnable = true;
                }
            }
            catch (InvalidOperationException oEx)
            {
                throw new ConnectSerialException(E_ConnectSerialErrorReason.FlowSettingInvalid, oEx);
            }
            catch (System.IO.IOException oEx)
            {
                throw new ConnectSerialException(E_ConnectSerialErrorReason.ParameterInvalid, oEx);
            }
        }
        /// <summary>
        /// ターミネーター設定
        /// </summary>
        private void SetTerminator(ICommSetting oCommSetting)
        {
            // WriteLine appends this terminator, so each command goes out followed by "\r".
            moPort.NewLine = LINE_TERMINATOR.ToString();
        }
        /// <summary>
        /// ポートクローズ
        /// </summary>
        private void ClosePort()
        {
            try
            {
                // Unread input is discarded before closing.
                moPort.DiscardInBuffer();
                moPort.Close();
            }
            catch (UnauthorizedAccessException)
            {
                //アクセスは拒否されたときのコードを上に強制
                throw;
            }
            catch (InvalidOperationException oEx)
            {
                throw new ConnectSerialException(E_ConnectSerialErrorReason.ProcessFail, oEx);
            }
            catch (System.IO.IOException oEx)
            {
                throw new ConnectSerialException(E_ConnectSerialErrorReason.ProcessFail, oEx);
            }
        }
        /// <summary>
        /// ポートのDispose処理
        /// </summary>
        private void DisposePort()
        {
            try
            {
                moPort.Dispose();
                // Cleared so IsOpen reports closed and a later Close returns at once.
                moPort = null;
            }
            catch (UnauthorizedAccessException)
            {
                //アクセスは拒否されたときのコードを上に強制
                throw;
            }
            catch (System.IO.IOException oEx)
            {
                throw new ConnectSerialException(E_ConnectSerialErrorReason.ProcessFail, oEx);
            }
        }

        /// <summary>
        /// 内部処理::_SendSync()
        /// 
        /// コマンドの発行、返答待受
        /// COMの同期処理はすべてここを介する
        /// </summary>
        /// <param name="oCommand">送信コマンド</param>
        /// <param name="sTerminator"></param>
        /// <param name="iTimeout">タイムアウト秒(ミリ秒単位)</param>
        /// <returns>応答文字列</returns>
        private string _SendSync(AbstractCommand oCommand, string sTerminator, Nullable<int> iTimeout)
        {
            moLog.Debug("_SendSync() start: " + oCommand.Command);

            // ポートが開いていないのなら接続を試みる (送信中の他スレッドのポートを差し替えないようロックする)
            lock (moPortLock)
            {
                // Automatic reconnect only happens after a successful Open has stored settings.
                if (!this.IsOpen && moCommSetting != null)
                {
                    ReOpen();
                }
            }

            // Reached closed only when there were no stored settings, because a failed ReOpen
            // throws its own exception.
            if (!this.IsOpen)
            {
                throw new ConnectSerialException(E_ConnectSerialErrorReason.NotOpen, null);
            }

            lock (moPortLock)
            {
                // 返答待受で待つタイムアウト時間を取っておく
                int iTempoaryWriteTimeout = moPort.WriteTimeout;
                int iTempoaryReadTimeout = moPort.ReadTimeout;

                try
                {
                    //----------SetTimeout----------//
                    moPort.WriteTimeout = iTimeout ?? iTempoaryWriteTimeout; // ?? は左項が null 値のとき右項。
                    moPort.ReadTimeout = iTimeout ?? iTempoaryReadTimeout;

                    //----------SetCommand----------//
                    SetCommand(oCommand.GetCommandString());

                    //----------ReadReceived----------//
                    string receiveData = ReadReceived(sTerminator, iTimeout ?? moPort.ReadTimeout);
                    moLog.Debug("_SendSync() receive: " + receiveData.Length + " byte(s)");
                    moLog.Debug("_SendSync() receive: " + receiveData);
                    return receiveData;
                }
                catch (ConnectSerialAccessException oEx)
                {
                    // Access exceptions from SetCommand and ReadReceived pass through with their
                    // reason; any other exception is wrapped as Other.
                    throw oEx;
                }
                catch (Exception oEx)
                {
                    throw new ConnectSerialAccessException(E_ConnectSerialAccessErrorReason.Other, oEx);
                }
                finally
                {
                    // Runs on success and on failure, so the saved timeouts are always put back.
                    moPort.WriteTimeout = iTempoaryWriteTimeout;
                    moPort.ReadTimeout = iTempoaryReadTimeout;

                    moLog.Debug("_SendSync() end");
                }
            }
        }

        /// <summary>
        /// 内部処理::SetCommand()
        /// 
        /// コマンド書込
        /// </summary>
        /// <param name="sCommand">送信文字列</param>
        private void SetCommand(String sCommand)
        {
            try
            {
                // Pending unsent output is discarded so only this command reaches the device.
                moPort.DiscardOutBuffer();
                moPort.WriteLine(sCommand);
            }
            catch (NullReferenceException oEx)
            {
                throw new ConnectSerialAccessException(E_ConnectSerialAccessErrorReason.WriteFailure, oEx);
            }
            catch (ArgumentNullException oEx)
            {
                throw new ConnectSerialAccessException(E_ConnectSerialAccessErrorReason.ArgumentNull, oEx);
            }
            catch (InvalidOperationException oEx)
            {
                throw new ConnectSerialAccessException(E_ConnectSerialAccessErrorReason.WriteFailure, oEx);
            }
            catch (TimeoutException oEx)
            {
                throw new ConnectSerialAccessException(E_ConnectSerialAccessErrorReason.WriteTimeout, oEx);
            }
        }

        /// <summary>
        /// 内部処理::ReadReceived
        /// 
        /// 返答待受
        /// </summary>
        /// <param name="sTerminateCommand">終端文字</param>
        /// <param name="iTimeout">タイムアウト秒</param>
        /// <returns>受信文字列</returns>
        private string ReadReceived(string sTerminateCommand, Int32 iTimeout)
        {
            try
            {
                // iTimeout is compared with milliseconds elapsed since iStartTick, taken from
                // Environment.TickCount.
                int iTimeoutCounter = 0;
                int iStartTick = Environment.TickCount;
                string sRcv = string.Empty;

                // First phase: poll every TIMEOUT_INTERVAL_MSEC until any byte is waiting.
                while (moPort.BytesToRead == 0)
                {
                    // SerialPort.InfiniteTimeout (-1) disables both checks, so the loops can wait
                    // forever.
                    if (iTimeout != SerialPort.InfiniteTimeout && iTimeoutCounter > iTimeout)
                    {
                        moLog.Debug("ReadReceived timeout (1)");
                        throw new TimeoutException();
                    }

                    Thread.Sleep(TIMEOUT_INTERVAL_MSEC);
                    iTimeoutCounter = Environment.TickCount - iStartTick;
                }
                moLog.Debug("ReadReceived start receiving");

                // Second phase: append whatever text has arrived until the terminator shows up in
                // the accumulated text.
                while (true)
                {
                    string sBuf = moPort.ReadExisting();
                    moLog.Debug("ReadExisting:" + sBuf);
                    sRcv += sBuf;

                    moLog.Debug("ReadReceived Read " + sBuf.Length + " byte(s)");

                    // The search covers all accumulated text, so a terminator split across two
                    // chunks is still found.
                    if (sRcv.IndexOf(sTerminateCommand) > -1)
                    {
                        break;
                    }

                    // The clock is not reset when the first byte arrives, so both phases share one
                    // limit; e.g. with 1000 ms and a first byte at 800 ms, about 200 ms remain for
                    // the rest.
                    if (iTimeout != SerialPort.InfiniteTimeout && iTimeoutCounter > iTimeout)
                    {
                        moLog.Debug("ReadReceived timeout (2)");
                        throw new TimeoutException();
                    }

                    Thread.Sleep(TIMEOUT_INTERVAL_MSEC);
                    iTimeoutCounter = Environment.TickCount - iStartTick;
                }

                moLog.Debug("ReadReceived end receiving / " + sRcv.Length + " byte(s)");
                // NUL characters are removed; the terminator is kept, and the callers cut at it.
                sRcv = sRcv.Replace("\0", "");

                

                return sRcv;
            }
            catch (System.IO.IOException oEx)
            {
                throw new ConnectSerialAccessException(E_ConnectSerialAccessErrorReason.WriteFailure, oEx);
            }
            catch (InvalidOperationException oEx)
            {
                throw new ConnectSerialAccessException(E_ConnectSerialAccessErrorReason.WriteFailure, oEx);
            }
            catch (TimeoutException oEx)
            {
                // Timeouts from either polling phase are reported as ReadTimeout.
                throw new ConnectSerialAccessException(E_ConnectSerialAccessErrorReason.ReadTimeout, oEx);
            }
        }

        #endregion

        #region 宣言

        /// <summary>
        /// ログ出力Manager
        /// </summary>
        private static readonly ZalviniaLogger moLog = ZalviniaLogger.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// 標準テキストエンコーディング
        /// </summary>
        private const string ENCODING_NAME = "SHIFT_JIS";

        /// <summary>
        /// ターミネーター
        /// </summary>
        private const Char LINE_TERMINATOR = '\r';

        /// <summary>
        /// 受信タイムアウト用(何秒ごとに確認しに行くか)(ミリ秒単位、1ミリ秒とインターバル指定できないので、結局ここの連続処理数が頻繁になる)
        /// </summary>
        private const Int32 TIMEOUT_INTERVAL_MSEC = 1;

        /// <summary>
        /// The end-of-reply marker: ReadReceived stops when it appears and both send methods cut
        /// the reply at it.
        /// </summary>
        private string MULTILINE_TERMINATE_IDENTIFIER = '\u0004'.ToString();

        #endregion

        #region メンバー変数
        /// <summary>
        /// COMポート
        /// </summary>
        private SafeSerialPort moPort;

        /// <summary>
        /// Per-instance lock guarding replacement of moPort during reconnect and each full
        /// write-then-read exchange.
        /// </summary>
        private Object moPortLock = new object();

        /// <summary>
        /// COMポート情報
        /// </summary>
        private SerialSettingData moCommSetting;
        #endregion
    }
}
