// 測定機 (S-TOUCH / S-TOUCH 550) の代役 (スタンドイン)。実機ではない。
// 127.0.0.1 の指定ポートで待ち受け、WifiDao と同じ通信手順で答える:
//   受信: Shift-JIS の "コマンド名[,パラメータ...]" + CR
//   応答: プロジェクト自身の DummyDao ("DUMMY") または Dummy550Dao ("DUMMY_550") の応答 + EOT (0x04)
//   (WifiDao は SendSync も SendSyncMultiLine も EOT まで読み、EOT から後ろを捨てる)
// 使い方: mono bin/DeviceStandIn.exe ポート [DUMMY|DUMMY_550]
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using SupportWareII.Common.Dao;
using SupportWareII.Common.Data;
using SupportWareII.Common.Interface;
using SupportWareII.Common.Manager;

namespace SupportWareII.DeviceStandIn
{
    /// <summary>
    /// 受け取った文字列から作るコマンド
    /// </summary>
    class ReceivedCommand : AbstractCommand
    {
        public ReceivedCommand(string sName, IEnumerable<string> oParams)
            : base(sName)
        {
            foreach (var sParam in oParams)
            {
                AddParam(sParam);
            }
        }
    }

    static class Program
    {
        private const byte LINE_TERMINATOR = 0x0D;
        private const char MULTILINE_TERMINATE_IDENTIFIER = (char)4;
        private static readonly Encoding moEncoding = Encoding.GetEncoding("SHIFT_JIS");
        private static ICommDao moDao;

        static int Main(string[] asArgs)
        {
            int iPort = 0;
            moDao = asArgs.Length >= 1 && int.TryParse(asArgs[0], out iPort)
                ? CommManager.GetInstance().GetDao(asArgs.Length >= 2 ? asArgs[1] : "DUMMY")
                : null;
            if (!(moDao is DummyDao) && !(moDao is Dummy550Dao))
            {
                Console.Error.WriteLine("usage: DeviceStandIn.exe PORT [DUMMY|DUMMY_550]");
                return 2;
            }
            moDao.Open(null);

            var oListener = new TcpListener(IPAddress.Loopback, iPort);
            oListener.Start();
            Console.WriteLine("DeviceStandIn " + moDao.TypeText + " listening on 127.0.0.1:" + iPort);
            while (true)
            {
                var oClient = oListener.AcceptTcpClient();
                new Thread(() => Serve(oClient)) { IsBackground = true }.Start();
            }
        }

        /// <summary>
        /// 1 接続分: CR までを 1 コマンドとして読み、ダミー DAO の応答に EOT を付けて返す
        /// </summary>
        private static void Serve(TcpClient oClient)
        {
            using (oClient)
            using (var oStream = oClient.GetStream())
            {
                var oLine = new List<byte>();
                int iByte;
                while ((iByte = oStream.ReadByte()) >= 0)
                {
                    if (iByte != LINE_TERMINATOR)
                    {
                        oLine.Add((byte)iByte);
                        continue;
                    }
                    var sCommand = moEncoding.GetString(oLine.ToArray()).Trim('\n', ' ');
                    oLine.Clear();
                    if (sCommand.Length == 0)
                    {
                        continue;
                    }
                    var asParts = sCommand.Split(',');
                    string sReply;
                    lock (moDao)
                    {
                        sReply = moDao.SendSync(new ReceivedCommand(asParts[0], asParts.Skip(1)));
                    }
                    var abyReply = moEncoding.GetBytes(sReply + MULTILINE_TERMINATE_IDENTIFIER);
                    oStream.Write(abyReply, 0, abyReply.Length);
                }
            }
        }
    }
}
