/*
 * Exercises the settings, communication, controller and file layers against a private temporary
 * folder and local TCP endpoints. CoreFolder moves the process into a fresh temp directory and
 * creates the SettingManager singleton there on first access, so each settings test fetches the
 * manager through CoreFolder.Settings(). TextCommand turns "NAME,p1,..." text into a command
 * object for the DAOs. The Wi-Fi tests talk to either the DeviceStandIn process started from the
 * test bin folder or a bare TcpListener that writes replies by hand. A dummy DAO's reply is the
 * expected value, and the file tests write such a reply to disk and parse it back.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Brasanor.Zalvinia.Attributes;
using Brasanor.Zalvinia.MultiLanguage;
using SupportWareII.Common.Controller;
using SupportWareII.Common.Converter;
using SupportWareII.Common.Dao;
using SupportWareII.Common.Data;
using SupportWareII.Common.Data.Settings;
using SupportWareII.Common.Interface;
using SupportWareII.Common.Manager;
using SupportWareII.Result.Data;
using SupportWareII.SysCond.Exceptions;
using Xunit;

namespace SupportWareII.Tests
{
    /// <summary>
    /// SettingManager と MachineManager はシングルトンで、最初に呼ばれたときのカレントディレクトリを使う。
    /// 001 のテストはすべて、先にこの一時フォルダへ移ってから呼ぶ。
    /// </summary>
    static class CoreFolder
    {
        /// <summary>
        /// The first read of Path runs Enter once, because it is a static initializer. Any test
        /// that touches CoreFolder therefore changes the current directory and builds the settings
        /// singleton before doing its own work.
        /// </summary>
        public static readonly string Path = Enter();

        static string Enter()
        {
            // A GUID without dashes makes the folder unique per run, so parallel or repeated runs
            // never share a settings file.
            string sPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "swii-core-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(sPath);
            // The directory must change before the singleton is first created, because the
            // singleton captures this folder at that point.
            Directory.SetCurrentDirectory(sPath);
            // 本体と同じく SettingManager より先に言語リソースを読む (帳票のシート名が設定に入る)
            ResManagerTests.Init(E_LanguageResource.E_Res_File);
            SettingManager.GetInstance();
            // xunit.console はテストを別の AppDomain で動かす: その終わりに消す
            AppDomain.CurrentDomain.DomainUnload += (s, e) =>
            {
                // Leaving the folder first is needed because a process cannot delete its own
                // current directory. Failures are swallowed so an unload never throws.
                try { Directory.SetCurrentDirectory(System.IO.Path.GetTempPath()); Directory.Delete(sPath, true); } catch { }
            };
            return sPath;
        }

        public static SettingManager Settings()
        {
            // The current directory is process-wide and other code can move it, so it is reset to
            // the temp folder on every call.
            Directory.SetCurrentDirectory(Path);
            return SettingManager.GetInstance();
        }
    }

    public class SettingManagerTests
    {
        /// <summary>
        /// Writes one setting of each of the four comm kinds, saves, reloads, and checks that each
        /// kind and field survives the XML round trip in the same order.
        /// </summary>
        [Fact]
        public void SaveAndLoadKeepEveryKindOfCommSettingAndTheAppDefaults()
        {
            var oManager = CoreFolder.Settings();
            oManager.CommSettingData.Clear();
            oManager.CommSettingData.Add(new SerialSettingData { Name = "S", MachineTypeName = "S-TOUCH", MachineId = 3, Port = "COM4", BaudRate = 19200, Parity = Parity.Even, StopBits = StopBits.Two, Handshake = Handshake.RequestToSend, Timeout = 5000 });
            oManager.CommSettingData.Add(new WifiSettingData { Name = "W", MachineTypeName = "S-TOUCH 550", MachineId = 7, IpAddress = "127.0.0.1", Port = 5002, Timeout = 3000 });
            oManager.CommSettingData.Add(new DummySettingData { Name = "D", TypeText = "DUMMY_550", MachineTypeName = "S-TOUCH 550" });
            oManager.CommSettingData.Add(new OfflineSettingData { Name = "O", PortText = "-", MachineTypeName = "HANDYSURF+", MachineId = 9 });
            oManager.SaveSetting();
            oManager.LoadSetting();

            // Saving puts the file directly in the current (temp) folder under this fixed name.
            Assert.True(File.Exists(System.IO.Path.Combine(CoreFolder.Path, "Brasanor.SupportWareII.Settings.xml")));
            var oSettings = oManager.CommSettingData;
            Assert.Equal(new[] { typeof(SerialSettingData), typeof(WifiSettingData), typeof(DummySettingData), typeof(OfflineSettingData) }, oSettings.Select(o => o.GetType()));
            var oSerial = (SerialSettingData)oSettings[0];
            // DataBits is never set above, so the expected 8 must come from the type's own default
            // and survive the round trip.
            Assert.Equal(new object[] { "S", "S-TOUCH", 3, "COM4", 19200, Parity.Even, StopBits.Two, Handshake.RequestToSend, 5000, 8 },
                new object[] { oSerial.Name, oSerial.MachineTypeName, oSerial.MachineId, oSerial.Port, oSerial.BaudRate, oSerial.Parity, oSerial.StopBits, oSerial.Handshake, oSerial.Timeout, oSerial.DataBits });
            var oWifi = (WifiSettingData)oSettings[1];
            Assert.Equal(new object[] { "W", 7, "127.0.0.1", "127", 5002, 3000 }, new object[] { oWifi.Name, oWifi.MachineId, oWifi.IpAddress, oWifi.IpAddress1, oWifi.Port, oWifi.Timeout });
            Assert.Equal(new[] { "D", "DUMMY_550", "S-TOUCH 550" }, new[] { oSettings[2].Name, oSettings[2].TypeText, oSettings[2].MachineTypeName });
            // TypeText is not set in the initializer, yet it comes back as "Offline", so the
            // offline type supplies that text itself.
            Assert.Equal(new object[] { "O", "Offline", "-", "HANDYSURF+", 9 }, new object[] { oSettings[3].Name, oSettings[3].TypeText, oSettings[3].PortText, oSettings[3].MachineTypeName, oSettings[3].MachineId });

            // 読み込みではコンストラクタが走らない: 既定値はファイルから戻る
            var oApp = oManager.AppSettingData;
            Assert.Equal(E_LanguageId.E_Lang_English, oApp.LanguageId);
            Assert.Equal(3, oApp.NumberingDigit);
            Assert.Equal(5242880L, oApp.MinimumDiskSpaceForFileStrage);
            Assert.Equal(new[] { "A", "C" }, oApp.FileBase_AllowedCharaCurve);
            Assert.Equal("Meiryo UI", oApp.LanguageFont[E_LanguageId.E_Lang_Japanese]);
            Assert.Equal(9600, oApp.SerialSettingData.BaudRate);
            Assert.True(oApp.IsShowUnconnectedPanel);
            Assert.Equal("English", oManager.GetLanguageFolder());
            // The template folder is the current folder plus "Template" plus the language folder
            // name, e.g. <temp>/Template/Japanese.
            Assert.Equal(System.IO.Path.Combine(CoreFolder.Path, "Template", "Japanese"), oManager.GetTemplateFolder(E_LanguageId.E_Lang_Japanese));
        }
    }

    /// <summary>
    /// "NAME,p1,..." の文字列から作るコマンド (プラグインの Cmd* と同じく AbstractCommand を継ぐ)
    /// </summary>
    class TextCommand : AbstractCommand
    {
        /// <summary>
        /// The text is split on commas. The first piece is the command name and each later piece,
        /// empty ones included, is a parameter. "SREAD,1,2" gives SREAD with "1" and "2", and
        /// "RBATY" gives a command with no parameters.
        /// </summary>
        public TextCommand(string sText)
            : base(sText.Split(',')[0])
        {
            foreach (var sParam in sText.Split(',').Skip(1))
            {
                AddParam(sParam);
            }
        }
    }

    public class CommTests
    {
        /// <summary>
        /// Binding to port 0 lets the OS pick a free port. The listener is stopped at once, so the
        /// number is only known to be free at the moment of the call.
        /// </summary>
        internal static int FreePort()
        {
            var oListener = new TcpListener(IPAddress.Loopback, 0);
            oListener.Start();
            int iPort = ((IPEndPoint)oListener.LocalEndpoint).Port;
            oListener.Stop();
            return iPort;
        }

        /// <summary>
        /// 測定機の代役 (bin/DeviceStandIn.exe) を起動し、待ち受けを始めるまで待つ
        /// </summary>
        internal static Process StartDeviceStandIn(int iPort, string sDummy)
        {
            // The executable is looked up next to the test assembly.
            string sExe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DeviceStandIn.exe");
            // Under Mono the executable runs through the "mono" host with its quoted path as the
            // first argument. Otherwise it is started directly, and the port and dummy type follow
            // in both cases.
            bool tMono = Type.GetType("Mono.Runtime") != null;
            var oProcess = Process.Start(new ProcessStartInfo(tMono ? "mono" : sExe, (tMono ? "\"" + sExe + "\" " : "") + iPort + " " + sDummy)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
            });
            // ReadLine blocks until the child prints its first line, so the test only connects
            // after the child reports that it is listening.
            Assert.StartsWith("DeviceStandIn " + sDummy + " listening", oProcess.StandardOutput.ReadLine());
            return oProcess;
        }

        /// <summary>
        /// The dummy DAO built from the same TypeText is the reference, so the TCP reply must match
        /// it byte for byte after decoding.
        /// </summary>
        [Fact]
        public void WifiDaoTalksToTheDeviceStandInAsTheDummyDaoAnswers()
        {
            int iPort = FreePort();
            using (var oProcess = StartDeviceStandIn(iPort, "DUMMY"))
            {
                try
                {
                    var oSetting = new WifiSettingData { IpAddress = "127.0.0.1", Port = iPort, Timeout = 5000, MachineId = 1 };
                    var oDao = CommManager.GetInstance().GetDao(oSetting);
                    var oDummy = CommManager.GetInstance().GetDao(new DummySettingData { TypeText = "DUMMY" });
                    Assert.IsType<WifiDao>(oDao);
                    oDao.Open(oSetting);
                    Assert.True(oDao.IsOpen);

                    // The reply comes back without its terminating EOT but keeps the trailing
                    // carriage return.
                    Assert.Equal("RBATY,1,2\r", oDao.SendSync(new TextCommand("RBATY")));
                    // 複数行 (Shift-JIS の日本語を含む) も EOT まで読まれ、ダミーの応答と同じになる
                    string sReply = oDao.SendSyncMultiLine(new TextCommand("RMDTX,0,D"));
                    Assert.Equal(oDummy.SendSyncMultiLine(new TextCommand("RMDTX,0,D")), sReply);
                    Assert.Equal(new[] { "RMDTX80", "Measure data" }, sReply.Split('\r').Take(2));
                    Assert.Contains("シリアルNo.=               2\r", sReply);
                    // 代役は一つの DummyDao で答えるので、SREAD で選んだデータが SDATA で返る
                    Assert.Equal("SREAD80\r", oDao.SendSync(new TextCommand("SREAD,1,2")));
                    // SDATA,0 returns the data chosen by the earlier SREAD, which only works
                    // because the child keeps one DAO across commands.
                    Assert.Contains("\r" + E_MeasType.RCurve.ToStringEnum() + "\r", oDao.SendSync(new TextCommand("SDATA,0")));
                    // 知らないコマンドには NAME81
                    Assert.Equal("NOSUCH81\r", oDao.SendSync(new TextCommand("NOSUCH,1")));
                    oDao.Close();
                    Assert.False(oDao.IsOpen);
                    // 閉じた接続を開き直せる
                    oDao.Open(oSetting);
                    Assert.Equal("RBATY,1,2\r", oDao.SendSync(new TextCommand("RBATY")));
                    oDao.Close();
                }
                finally
                {
                    oProcess.Kill();
                }
            }
        }

        /// <summary>
        /// The listener never accepts or answers at first. Open still succeeds because the
        /// connection waits in the backlog, and the 300 ms SendSync override then expires.
        /// </summary>
        [Fact]
        public void WifiDaoTimesOutWhenTheDeviceDoesNotAnswer()
        {
            var oListener = new TcpListener(IPAddress.Loopback, 0);
            oListener.Start();
            try
            {
                var oSetting = new WifiSettingData { IpAddress = "127.0.0.1", Port = ((IPEndPoint)oListener.LocalEndpoint).Port, Timeout = 5000 };
                var oDao = CommManager.GetInstance().GetDao(oSetting);
                oDao.Open(oSetting);
                var oEx = Assert.Throws<ConnectSerialAccessException>(() => oDao.SendSync(new TextCommand("RBATY"), 300));
                Assert.Equal(E_ConnectSerialAccessErrorReason.Timeout, oEx.ConnectSerialAccessErrorReason);
                oDao.Close();

                // タイムアウト 0 は無制限: 遅い応答も待つ
                oListener.AcceptTcpClient().Close();
                oSetting.Timeout = 0;
                oDao.Open(oSetting);
                using (var oClient = oListener.AcceptTcpClient())
                {
                    var oReply = System.Threading.Tasks.Task.Run(() =>
                    {
                        System.Threading.Thread.Sleep(500);
                        // The hand-written reply ends with EOT (0x04), which marks the end of the
                        // answer. The DAO strips it, so the result is "RBATY,1,2\r".
                        var bReply = Encoding.ASCII.GetBytes("RBATY,1,2\r\x04");
                        oClient.GetStream().Write(bReply, 0, bReply.Length);
                    });
                    Assert.Equal("RBATY,1,2\r", oDao.SendSync(new TextCommand("RBATY")));
                    oReply.Wait();

                    // Shift-JIS の 2 バイト文字の途中で応答が分かれて届いても、文字は崩れない
                    var bSplit = Encoding.GetEncoding("Shift_JIS").GetBytes("RMDTX,測定\r\x04");
                    oReply = System.Threading.Tasks.Task.Run(() =>
                    {
                        oClient.GetStream().Write(bSplit, 0, 7);
                        System.Threading.Thread.Sleep(500);
                        oClient.GetStream().Write(bSplit, 7, bSplit.Length - 7);
                    });
                    Assert.Equal("RMDTX,測定\r", oDao.SendSync(new TextCommand("RMDTX")));
                    oReply.Wait();
                }
                oDao.Close();
            }
            finally
            {
                // Stopping in finally releases the port even when an assertion fails.
                oListener.Stop();
            }
        }

        /// <summary>
        /// Nothing listens on the Wi-Fi port and the serial device path does not exist. The
        /// exception message is the enum name of the reason: Open for TCP and ParameterInvalid for
        /// serial.
        /// </summary>
        [Fact]
        public void PortsThatWillNotOpenGiveConnectSerialException()
        {
            var oWifi = new WifiSettingData { IpAddress = "127.0.0.1", Port = FreePort(), Timeout = 1000 };
            var oSerial = new SerialSettingData { Port = "/dev/ttyNoSuchPort", Timeout = 1000 };
            Assert.Equal(E_ConnectSerialErrorReason.Open.ToString(), Assert.Throws<ConnectSerialException>(() => CommManager.GetInstance().GetDao(oWifi).Open(oWifi)).Message);
            Assert.Equal(E_ConnectSerialErrorReason.ParameterInvalid.ToString(), Assert.Throws<ConnectSerialException>(() => CommManager.GetInstance().GetDao(oSerial).Open(oSerial)).Message);
        }

        [Fact]
        public void DummiesAnswerTheDataCodesThatThe550PluginBuilds()
        {
            // Both dummy flavours must give the same answers to the codes tested here.
            foreach (var sType in new[] { "DUMMY", "DUMMY_550" })
            {
                var oDao = CommManager.GetInstance().GetDao(new DummySettingData { TypeText = sType });
                Assert.Equal("RSVCK,1111000000,000000000,000000000\r", oDao.SendSync(new TextCommand("RSVCK,0")));
                // Each code is parsed as hex and its bits pick the sections. "D" = 0xD has bit
                // 0x1, so Date= appears. "300" = 0x300 has both 0x100 and 0x200, so both P and R
                // lines appear. "8" has none of the three bits.
                foreach (var sCode in new[] { "8", "9", "C", "D", "30", "100", "200", "300" })
                {
                    var asLines = oDao.SendSync(new TextCommand("RMDTX,0," + sCode)).Split('\r');
                    Assert.Equal("RMDTX80", asLines[0]);
                    // 1: 測定日, 100: P 曲線, 200: R 曲線
                    Assert.Equal((Convert.ToInt32(sCode, 16) & 0x1) != 0, asLines.Any(o => o.StartsWith("Date=")));
                    Assert.Equal((Convert.ToInt32(sCode, 16) & 0x100) != 0, asLines.Contains("P"));
                    Assert.Equal((Convert.ToInt32(sCode, 16) & 0x200) != 0, asLines.Contains("R"));
                }
            }
        }
    }

    /// <summary>
    /// Uses a settings list where no machine can be found, and records the progress values that
    /// InitMachines reports through OnProgressUpdate.
    /// </summary>
    public class ControllerTests
    {
        [Fact]
        public void InitMachinesWithoutPluginsKeepsOnlyTheOfflineMachineAndReportsProgress()
        {
            var oManager = CoreFolder.Settings();
            oManager.CommSettingData.Clear();
            oManager.CommSettingData.Add(new SerialSettingData { MachineTypeName = "S-TOUCH 550", MachineId = 1 });
            oManager.CommSettingData.Add(new WifiSettingData { IpAddress = "127.0.0.1", Port = CommTests.FreePort(), MachineTypeName = "S-TOUCH 550", MachineId = 1 });
            oManager.CommSettingData.Add(new DummySettingData { TypeText = "DUMMY_550", MachineTypeName = "S-TOUCH 550" });
            // どの DAO の TypeText でもない設定
            oManager.CommSettingData.Add(new DummySettingData { TypeText = "NO_SUCH_DAO", MachineTypeName = "S-TOUCH 550" });

            // System.Management の代役が読む /sys/class/tty の代わり: COM3 という名前の USB シリアル
            string sTty = Path.Combine(CoreFolder.Path, "tty");
            // The folder layout is COM3/device plus idVendor and idProduct files, one line each,
            // matching a sysfs tty entry.
            Directory.CreateDirectory(Path.Combine(sTty, "COM3", "device"));
            File.WriteAllText(Path.Combine(sTty, "COM3", "idVendor"), "1a49\n");
            File.WriteAllText(Path.Combine(sTty, "COM3", "idProduct"), "00ff\n");

            var oProgress = new List<int>();
            // The sender of each progress event is the percentage as a boxed int.
            EventHandler oHandler = (s, e) => oProgress.Add((int)s);
            var oController = Controller.GetInstance();
            oController.OnProgressUpdate += oHandler;
            Environment.SetEnvironmentVariable("SUPPORTWARE_SYS_TTY", sTty);
            try
            {
                oController.InitMachines();
            }
            finally
            {
                // The variable and the handler are removed in finally so later tests neither read
                // this fake tty tree nor collect progress.
                Environment.SetEnvironmentVariable("SUPPORTWARE_SYS_TTY", null);
                oController.OnProgressUpdate -= oHandler;
            }

            // 機種プラグインが無いので、どの設定からも機械は見つからない
            var oMachine = Assert.Single(oController.Machines);
            Assert.IsType<OfflineSettingData>(oMachine.CommSetting);
            Assert.IsType<OfflineDao>(oMachine.Dao);
            Assert.Null(oMachine.Machine);
            // The id of the listed machine resolves back to the same object.
            Assert.Same(oMachine, oController.GetPhysicalMachineById(oMachine.Id));
            // 10 から COM 以外の設定ごとに 90/4 ずつ、最後に 100
            Assert.Equal(new[] { 10, 32, 54, 76, 100 }, oProgress);

            // ClearMachines also drops the offline entry.
            oController.ClearMachines();
            Assert.Empty(oController.Machines);
        }
    }

    public class FileTests
    {
        /// <summary>
        /// The language is switched to Japanese before writing, which makes FileController use
        /// Shift_JIS. The byte comparison shows that every line, the last one included, ends with
        /// the separator.
        /// </summary>
        [Fact]
        public void ReplyLinesAreWrittenAndReadBackInShiftJisAndParsed()
        {
            var oDao = CommManager.GetInstance().GetDao(new DummySettingData { TypeText = "DUMMY" });
            // GetRSDataList splits the multi-line dummy reply into the line list that is written
            // and compared.
            var oLines = CommandConverter.GetRSDataList(new[] { oDao.SendSyncMultiLine(new TextCommand("RMDTX,0,D")) });
            string sFile = Path.Combine(CoreFolder.Path, "measdata.txt");

            // 日本語: Shift_JIS で書き、読む
            ResManager.InitManager(E_LanguageResource.E_Res_File);
            ResManager.LangId = E_LanguageId.E_Lang_Japanese;
            new FileController().WriteFile(oLines, "\r\n", sFile);
            Assert.Equal(Encoding.GetEncoding("shift_jis").GetBytes(string.Join("\r\n", oLines) + "\r\n"), File.ReadAllBytes(sFile));
            var oRead = new FileController().ReadFile(sFile);

            Assert.Equal(oLines, oRead);
            // SearchKeyword finds the line for a key and SeprateValue takes the value after "=",
            // trimming the padding, so "シリアルNo.=               2" gives "2".
            Assert.Equal("2", CommandConverter.SeprateValue(CommandConverter.SearchKeyword(oRead, "シリアルNo.")));
            Assert.Equal("2.5mm", CommandConverter.SeprateValue(CommandConverter.SearchKeyword(oRead, "Cutoff value")));
            Assert.Equal("****", CommandConverter.SeprateValue(CommandConverter.SearchKeyword(oRead, "Measure data")));
            // The measurement type and calculation standard are read from fixed line positions 7
            // and 8 of the reply.
            Assert.Equal(E_MeasType.RCurve.ToStringEnum(), CommandConverter.GetMeasTypeString(oRead[7]));
            Assert.Equal(E_CalcStd.ISO_97_09, CommandConverter.GetCalcStd(oRead[8]));
        }

        [Fact]
        public void ReadingAMissingFileGivesE10012()
        {
            // A missing file is reported as SupportWareErrorException with this error id, not as a
            // raw IO exception.
            var oEx = Assert.Throws<SupportWareErrorException>(() => new FileController().ReadFile(Path.Combine(CoreFolder.Path, "missing.txt")));
            Assert.Equal("E10012", oEx.ErrorId);
        }
    }
}
