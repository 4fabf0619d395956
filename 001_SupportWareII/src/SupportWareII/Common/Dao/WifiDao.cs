/*
 * Sends text commands to a prober over TCP and waits for a reply that ends in the character with
 * code 4. Open creates the TcpClient if needed, applies buffer sizes and the setting's timeout,
 * and connects to the setting's IP address and port, turning connection errors into
 * ConnectSerialException. Every send goes through _SendSync, which first reconnects a dropped
 * connection from the stored setting. It then writes the command as Shift_JIS plus a carriage
 * return and polls the socket in 100 ms steps until the terminator arrives or the timeout passes.
 * Access errors surface as ConnectSerialAccessException with a reason.
 */
using Brasanor.Zalvinia.Log;
using SupportWareII.Common.Data;
using SupportWareII.Common.Data.Settings;
using SupportWareII.Common.Interface;
using SupportWareII.SysCond.Exceptions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace SupportWareII.Common.Dao
{
    public class WifiDao : ICommDao
    {
        private static readonly ZalviniaLogger moLog = ZalviniaLogger.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Used both to encode commands and to decode replies.
        /// </summary>
        private const string ENCODING_NAME = "SHIFT_JIS";
        private const char LINE_TERMINATOR = '\r';
        /// <summary>
        /// Polling step in ReadReceived; timeouts are counted as multiples of this step rather than
        /// measured by a clock.
        /// </summary>
        private const int TIMEOUT_INTERVAL_MSEC = 100;

        /// <summary>
        /// Kept from Open so that ReOpen and _SendSync can reconnect and GetUniqueSettingId can
        /// report the machine id.
        /// </summary>
        private WifiSettingData moCommSetting;
        /// <summary>
        /// Both send methods read until this character with code 4 arrives and then cut the reply
        /// at its first occurrence.
        /// </summary>
        private string MULTILINE_TERMINATE_IDENTIFIER = ((char)4).ToString();
        private TcpClient moPort = new TcpClient();
        /// <summary>
        /// Guards reconnecting and the whole write-then-read exchange, so two threads do not
        /// interleave commands on one stream or swap moPort in the middle of an exchange.
        /// </summary>
        private object moPortLock = new object();

        #region public methods
        public string TypeText
        {
            get { return "Wifi"; }
        }

        public void Open(ICommSetting oCommSetting)
        {
            // Close sets moPort to null, so opening again after a Close needs a new client.
            if (moPort == null)
            {
                moPort = new TcpClient();
            }
            // The as-cast leaves null for any setting type other than WifiSettingData.
            moCommSetting = oCommSetting as WifiSettingData;
            SetCommSetting(moCommSetting);
            // Both timeouts are set before connecting, from the same Timeout value in
            // milliseconds.
            SetWriteTimeout(moCommSetting);
            SetReadTimeout(moCommSetting);
            OpenPort(moCommSetting);
        }

        public void ReOpen()
        {
            // Does nothing while connected; otherwise it discards the old client and runs Open
            // again with the setting stored by the previous Open.
            if (this.IsOpen)
            {
                return;
            }

            if (!IsOpen)
            {
                this.Close();
                this.moPort = new TcpClient();
                this.Open(moCommSetting);
            }
        }

        public void Close()
        {
            // Repeated calls do nothing after the first, because moPort is then null, and IsOpen
            // reports false.
            if (moPort != null)
            {
                moPort.Close();
                moPort = null;
            }
        }

        public string SendSync(AbstractCommand oCommand, int? iTimeout = null)
        {
            string sResult = _SendSync(oCommand, MULTILINE_TERMINATE_IDENTIFIER, iTimeout);
            if (sResult.Contains(MULTILINE_TERMINATE_IDENTIFIER))
            {
                // Everything from the first terminator on, including any data received after it,
                // is dropped.
                sResult = sResult.Remove(sResult.IndexOf(MULTILINE_TERMINATE_IDENTIFIER));
            }
            return sResult;
        }

        public string SendSyncMultiLine(AbstractCommand oCommand, int? iTimeout = null)
        {
            string sResult = _SendSync(oCommand, MULTILINE_TERMINATE_IDENTIFIER, iTimeout);
            if (sResult.Contains(MULTILINE_TERMINATE_IDENTIFIER))
            {
                // Same handling as SendSync, with the same terminator.
                sResult = sResult.Remove(sResult.IndexOf(MULTILINE_TERMINATE_IDENTIFIER));
            }
            return sResult;
        }

        public void SendAsync(AbstractCommand oCommand)
        {
            // Only synchronous exchanges are supported by this class.
            throw new NotSupportedException();
        }

        public EventHandler OnRecv { get; set; }

        public ICommDao Clone()
        {
            // The clone is a new, unconnected instance with no setting, so it must be passed to
            // Open before use, as Controller does.
            return new WifiDao();
        }

        public string GetUniqueSettingId()
        {
            // Before the first Open there is no setting and the id is empty; after it the id is
            // the setting's machine id as text.
            if (moCommSetting == null)
            {
                return string.Empty;
            }
            else
            {
                return moCommSetting.MachineId.ToString();
            }
        }

        public bool IsOpen
        {
            get
            {
                if (moPort == null)
                {
                    return false;
                }

                // TcpClient.Connected reflects the state after the last socket operation, so a
                // peer that dropped silently can still read as open until a send or receive fails.
                return moPort.Connected;
            }
        }
        #endregion

        #region private methods
        /// <summary>
        /// ポートパラメータの設定
        /// </summary>
        /// <param name="oCommSetting"></param>
        private void SetCommSetting(WifiSettingData oCommSetting)
        {
            moCommSetting = oCommSetting;

            moPort.SendBufferSize = 10240000;                   // TcpClient送信用バッファサイズ指定
            moPort.ReceiveBufferSize = 10240000;                // TcpClient受信用バッファサイズ指定
        }

        /// <summary>
        /// 送信時間制限を設定
        /// </summary>
        /// <param name="oCommSetting"></param>
        private void SetWriteTimeout(WifiSettingData oCommSetting)
        {
            moPort.SendTimeout = oCommSetting.Timeout;
        }

        /// <summary>
        /// 受信時間制限を設定
        /// </summary>
        /// <param name="oCommSetting"></param>
        private void SetReadTimeout(WifiSettingData oCommSetting)
        {
            moPort.ReceiveTimeout = oCommSetting.Timeout;
        }

        /// <summary>
        /// ネットワークポートに接続する
        /// </summary>
        /// <param name="oCommSetting"></param>
        private void OpenPort(WifiSettingData oCommSetting)
        {
            try
            {
                // Null or out-of-range address and port arguments become InvaildPort, socket
                // failures become Open, and a disposed client becomes Disposed.
                moPort.Connect(oCommSetting.IpAddress, oCommSetting.Port);
            }
            catch (ArgumentNullException ex)
            {
                throw new ConnectSerialException(E_ConnectSerialErrorReason.InvaildPort, ex);
            }
            catch (ArgumentOutOfRangeException ex)
            {
                throw new ConnectSerialException(E_ConnectSerialErrorReason.InvaildPort, ex);
            }
            catch (SocketException ex)
            {
                throw new ConnectSerialException(E_ConnectSerialErrorReason.Open, ex);
            }
            catch (ObjectDisposedException ex)
            {
                throw new ConnectSerialException(E_ConnectSerialErrorReason.Disposed, ex);
            }
        }

        /// <summary>
        /// コマンドを送信し、応答を受信する
        /// </summary>
        /// <param name="oCommand"></param>
        /// <param name="sTerminator"></param>
        /// <param name="iTimeout"></param>
        /// <returns></returns>
        private string _SendSync(AbstractCommand oCommand, string sTerminator, int? iTimeout)
        {
            moLog.Debug("_SendSync() start: " + oCommand.Command);

            // 送信中の他スレッドの接続を差し替えないようロックする
            lock (moPortLock)
                if (!IsOpen && moCommSetting != null)
                    ReOpen();

            // With no stored setting no reconnect is tried and the call ends here with reason
            // Closed; a failed reconnect has already thrown from OpenPort.
            if (!IsOpen)
                throw new ConnectSerialException(E_ConnectSerialErrorReason.Closed, null);

            lock (moPortLock)
            {
                // The current timeouts are saved so a per-call iTimeout applies only to this
                // exchange; the finally block restores them even when the exchange fails.
                int iCurrentSendTimeout = moPort.SendTimeout;
                int iCurrentReceiveTimeout = moPort.ReceiveTimeout;
                try
                {
                    moPort.SendTimeout = iTimeout ?? iCurrentSendTimeout;
                    moPort.ReceiveTimeout = iTimeout ?? iCurrentReceiveTimeout;

                    NetworkStream oStream = GetStream();

                    SetCommand(oCommand.GetCommandString(), oStream);

                    // ReadReceived enforces the receive timeout itself by polling; a null iTimeout
                    // falls back to the client's configured ReceiveTimeout.
                    string sResult = ReadReceived(sTerminator, oStream, iTimeout ?? moPort.ReceiveTimeout);

                    moLog.Debug("_SendSync() receive: " + sResult);

                    return sResult;
                }
                catch (ConnectSerialAccessException accessEx)
                {
                    // Access errors from the helpers pass through with their own reason, and any
                    // other exception becomes UndefinedError.
                    throw accessEx;
                }
                catch (Exception ex)
                {
                    throw new ConnectSerialAccessException(E_ConnectSerialAccessErrorReason.UndefinedError, ex);
                }
                finally
                {
                    moPort.SendTimeout = iCurrentSendTimeout;
                    moPort.ReceiveTimeout = iCurrentReceiveTimeout;
                    moLog.Debug("_SendSync() end");
                }
            }
        }

        /// <summary>
        /// 現在のネットワークストリームを取得する
        /// </summary>
        /// <returns></returns>
        private NetworkStream GetStream()
        {
            try
            {
                return moPort.GetStream();
            }
            catch (ObjectDisposedException ex)
            {
                throw new ConnectSerialAccessException(E_ConnectSerialAccessErrorReason.Disposed, ex);
            }
            catch (InvalidOperationException ex)
            {
                throw new ConnectSerialAccessException(E_ConnectSerialAccessErrorReason.Disposed, ex);
            }
        }

        /// <summary>
        /// コマンドを送信する
        /// </summary>
        /// <param name="sCommand"></param>
        /// <param name="oStream"></param>
        private void SetCommand(string sCommand, NetworkStream oStream)
        {
            moLog.Debug("SetCommand() send " + sCommand);

            try
            {
                // One carriage return is appended to the command before it is encoded.
                Byte[] bytes = Encoding.GetEncoding(ENCODING_NAME).GetBytes(sCommand + LINE_TERMINATOR);
                oStream.Write(bytes, 0, bytes.GetLength(0));
            }
            catch (ArgumentNullException ex)
            {
                throw new ConnectSerialAccessException(E_ConnectSerialAccessErrorReason.InvalidData, ex);
            }
            catch (EncoderFallbackException ex)
            {
                throw new ConnectSerialAccessException(E_ConnectSerialAccessErrorReason.InvalidData, ex);
            }
            catch (System.IO.IOException ex)
            {
                throw new ConnectSerialAccessException(E_ConnectSerialAccessErrorReason.UndefinedError, ex);
            }
            catch (ObjectDisposedException ex)
            {
                throw new ConnectSerialAccessException(E_ConnectSerialAccessErrorReason.Disposed, ex);
            }
        }

        /// <summary>
        /// 応答を受信する
        /// </summary>
        /// <param name="sTerminator"></param>
        /// <param name="iTimeout"></param>
        /// <returns></returns>
        private string ReadReceived(string sTerminator, NetworkStream oStream, int iTimeout)
        {
            try
            {
                int iTimeoutCount = 0;
                string sBuffer = string.Empty;

                // Waits for the first byte: with iTimeout 1000 the check trips only when
                // iTimeoutCount reaches 11 (1100 > 1000), after about 1.1 s, while an iTimeout of
                // 0 or less waits with no limit.
                while (moPort.Available == 0)
                {
                    if (iTimeout > 0 && iTimeoutCount * TIMEOUT_INTERVAL_MSEC > iTimeout)
                    {
                        moLog.Debug("ReadReceived timeout (1)");
                        throw new TimeoutException();
                    }
                    Thread.Sleep(TIMEOUT_INTERVAL_MSEC);
                    iTimeoutCount++;
                }

                moLog.Debug("ReadReceived start receiving");

                // 2 バイト文字が読み込みの境目で分かれても崩れないよう、読み込みをまたいでデコードする
                var oEncoding = Encoding.GetEncoding(ENCODING_NAME);
                var oDecoder = oEncoding.GetDecoder();
                while (true)
                {
                    // Reads just what is buffered now; a pass with nothing new reads zero bytes
                    // and only sleeps.
                    var bytes = new Byte[moPort.Available];
                    oStream.Read(bytes, 0, bytes.GetLength(0));

                    var chars = new char[oEncoding.GetMaxCharCount(bytes.Length)];
                    var sReceived = new string(chars, 0, oDecoder.GetChars(bytes, 0, bytes.Length, chars, 0));
                    moLog.Debug("ReadExisting:" + sReceived);
                    sBuffer += sReceived;

                    moLog.Debug("ReadReceived receive " + (sBuffer.Length).ToString() + " byte(s)");

                    // The search covers the whole accumulated buffer, so a terminator split across
                    // reads, or followed by more data in the same read, is still found.
                    if (sBuffer.IndexOf(sTerminator) > -1)
                    {
                        break;
                    }

                    // iTimeoutCount carries on from the wait above, so the timeout bounds waiting
                    // and receiving together rather than each one separately.
                    if (iTimeout > 0 && iTimeoutCount * TIMEOUT_INTERVAL_MSEC > iTimeout)
                    {
                        moLog.Debug("ReadReceived timeout (2)");
                        throw new TimeoutException();
                    }
                    Thread.Sleep(TIMEOUT_INTERVAL_MSEC);
                    iTimeoutCount++;
                }

                moLog.Debug("ReadReceived end receiving / " + (sBuffer.Length).ToString() + " byte(s)");

                // NUL characters are stripped from the reply before it is returned.
                sBuffer = sBuffer.Replace("\0", "");

                return sBuffer;
            }
            catch (SocketException ex)
            {
                throw new ConnectSerialAccessException(E_ConnectSerialAccessErrorReason.UndefinedError, ex);
            }
            catch (ObjectDisposedException ex)
            {
                throw new ConnectSerialAccessException(E_ConnectSerialAccessErrorReason.Disposed, ex);
            }
            catch (ArgumentOutOfRangeException ex)
            {
                throw new ConnectSerialAccessException(E_ConnectSerialAccessErrorReason.InvalidData, ex);
            }
            catch (System.IO.IOException ex)
            {
                throw new ConnectSerialAccessException(E_ConnectSerialAccessErrorReason.Disposed, ex);
            }
            catch (ArgumentNullException ex)
            {
                throw new ConnectSerialAccessException(E_ConnectSerialAccessErrorReason.InvalidData, ex);
            }
            catch (DecoderFallbackException ex)
            {
                throw new ConnectSerialAccessException(E_ConnectSerialAccessErrorReason.InvalidData, ex);
            }
            catch (ArgumentException ex)
            {
                throw new ConnectSerialAccessException(E_ConnectSerialAccessErrorReason.InvalidData, ex);
            }
            catch (TimeoutException ex)
            {
                throw new ConnectSerialAccessException(E_ConnectSerialAccessErrorReason.Timeout, ex);
            }
        }
        #endregion
    }
}
