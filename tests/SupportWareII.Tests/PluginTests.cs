/*
 * Exercises the machine plugins that MachineManager loads from the program folder, using dummy
 * DAOs and a device process that stands in for a real machine. The Plugins helper loads the
 * manager once, hands out plugins by machine type name, and opens a dummy DAO for a given type
 * text. Tests check how each machine is identified and found by Controller.InitMachines from
 * CommSettingData entries. They also read stored measurements and text files, write data text
 * files, and save and load per-machine settings. Several tests clear and refill the shared
 * CommSettingData list and the controller's machine list, so they share that state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Brasanor.Zalvinia.Attributes;
using SupportWareII.Common;
using SupportWareII.Common.Controller;
using SupportWareII.Common.Data;
using SupportWareII.Common.Data.Report;
using SupportWareII.Common.Data.Settings;
using SupportWareII.Common.Interface;
using SupportWareII.Common.Manager;
using SupportWareII.Result.Data;
using SupportWareII.Result.Data.DataMember;
using SupportWareII.SysCond.Exceptions;
using Xunit;
using static SupportWareII.Common.PluginDefine;

namespace SupportWareII.Tests
{
    /// <summary>
    /// 機種プラグインは、プログラムと同じく MachineManager がプログラムのフォルダ (bin/) から読み込む。
    /// 設定 (SettingManager) は 001 のテストと同じ一時フォルダのもの。
    /// </summary>
    static class Plugins
    {
        /// <summary>
        /// The static initializer runs Load once, on first use of Plugins, so every test works with
        /// the same MachineManager and the same plugin objects.
        /// </summary>
        static readonly MachineManager moManager = Load();

        static MachineManager Load()
        {
            // Settings are set up before the plugins load. The current directory then points at
            // the program's base directory only while LoadPlugins runs, and the finally block
            // restores CoreFolder.Path even if loading throws, so the remaining tests keep the
            // temporary folder as their current directory.
            CoreFolder.Settings();
            Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
            try
            {
                var oManager = MachineManager.GetInstance();
                oManager.LoadPlugins();
                return oManager;
            }
            finally
            {
                Directory.SetCurrentDirectory(CoreFolder.Path);
            }
        }

        /// <summary>
        /// Tests compare the returned plugin by reference (== and Assert.Same), so they rely on the
        /// manager giving back the same loaded instance for a type name such as "S-TOUCH(550)".
        /// </summary>
        public static IMachine Get(string sMachineTypeName)
        {
            return moManager.GetPluginByMachineTypeName(sMachineTypeName);
        }

        /// <summary>
        /// The TypeText of the DummySettingData picks which dummy device CommManager returns, for
        /// example "DUMMY" or "DUMMY_550". The DAO is opened with a null argument before it is
        /// handed back.
        /// </summary>
        public static ICommDao Dao(string sTypeText)
        {
            var oDao = CommManager.GetInstance().GetDao(new DummySettingData { TypeText = sTypeText });
            oDao.Open(null);
            return oDao;
        }

        /// <summary>
        /// 断面曲線と粗さ曲線だけを出力する曲線情報
        /// </summary>
        public static OutputCurveInfo ProfileAndRoughness(IMachine oMachine)
        {
            // Both Enable and Value become true for profile and roughness curves and false for
            // every other curve; the chained assignment gives both flags the same result.
            // MakesADataTextFile expects this to leave two selected curves.
            var oCurves = oMachine.MeasData.GetDefaultMachineCurve();
            oCurves.CurveInfos.ForEach(o => o.Enable = o.Value = o.CurveType == E_CurveType.ProfileCurve || o.CurveType == E_CurveType.RoughnessCurve);
            return oCurves;
        }
    }

    public class PluginTests
    {
        [Fact]
        public void MachineManagerLoadsTheThreePluginsFromTheProgramFolderAndEnablesThem()
        {
            // The expected plugin names line up by position with the three type names.
            var oMachines = new[] { "S-TOUCH", "S-TOUCH(550)", "HANDYSURF+" }.Select(Plugins.Get).ToList();

            Assert.Equal(new[] { "Plugin.Machine.STouch", "Plugin.Machine.STouch550", "Plugin.Machine.HANDYPlus" }, oMachines.Select(o => o.PluginName));
            Assert.All(oMachines, o => Assert.True(o.Enabled));
            // TrimEnd is needed because BaseDirectory ends with a separator while GetDirectoryName
            // returns the folder without one.
            Assert.All(oMachines, o => Assert.Equal(AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar), Path.GetDirectoryName(o.GetType().Assembly.Location)));
            Assert.All(oMachines, o => Assert.Same(o, MachineManager.GetInstance().GetPlugin(o.PluginName)));
        }

        /// <summary>
        /// Each row gives the machine type, dummy DAO, display name, the system type name the
        /// device reports, JP mode, whether InitMachines should match, and the expected battery
        /// state. For the HANDYSURF+ row the Infos queries still answer, but the reported name is
        /// S-TOUCH, so no machine is found.
        /// </summary>
        [Theory]
        [InlineData("S-TOUCH", "DUMMY", "Surfcom Touch", "S-TOUCH", E_JPMode.BRASANOR_J, true, BatteryInfo.EBatteryLevel.Level2, BatteryInfo.EChargeState.CHARGING)]
        [InlineData("S-TOUCH(550)", "DUMMY_550", "Surfcom Touch (550)", "S-TOUCH(550)", E_JPMode.BRASANOR, true, BatteryInfo.EBatteryLevel.ZERO, BatteryInfo.EChargeState.LOWCHARGING)]
        // どちらのダミーも HANDYSURF+ ではない (RSTYP,0 / 1): 機種名が違うので見つからない
        [InlineData("HANDYSURF+", "DUMMY", "HANDYSURF+", "S-TOUCH", E_JPMode.BRASANOR_J, false, BatteryInfo.EBatteryLevel.Level2, BatteryInfo.EChargeState.CHARGING)]
        public void IdentifiesTheMachineAndInitMachinesFindsItBySetting(string sType, string sDao, string sName, string sReported, E_JPMode eJPMode, bool tFound, BatteryInfo.EBatteryLevel eLevel, BatteryInfo.EChargeState eCharge)
        {
            var oMachine = Plugins.Get(sType);
            var oDao = Plugins.Dao(sDao);

            Assert.Equal(sReported, oMachine.Infos.GetSystemTypeName(oDao));
            // Both dummies report machine id 9999.
            Assert.Equal(9999, oMachine.Infos.GetMachineId(oDao));
            Assert.Equal(eJPMode, oMachine.Infos.GetJPMode(oDao));
            var oBattery = oMachine.Infos.GetBatteryInfo(oDao);
            Assert.Equal(new object[] { eLevel, eCharge }, new object[] { oBattery.BatteryLevel, oBattery.ChargeState });
            Assert.Equal(sName, oMachine.Infos.GetMachineName());
            Assert.NotNull(oMachine.Infos.GetImage());

            // Replacing the shared list with a single dummy entry means InitMachines considers
            // only this machine. ClearMachines runs before the asserts, so the controller is
            // emptied even when an assertion fails.
            var oSettings = CoreFolder.Settings().CommSettingData;
            oSettings.Clear();
            oSettings.Add(new DummySettingData { Name = sName, TypeText = sDao, MachineTypeName = sType });
            var oController = Controller.GetInstance().InitMachines();
            var oFound = oController.Machines.Where(o => o.Machine == oMachine).ToList();
            oController.ClearMachines();

            Assert.Equal(tFound ? 1 : 0, oFound.Count);
            Assert.All(oFound, o => Assert.Equal(sDao, o.Dao.TypeText));
            Assert.All(oFound, o => Assert.NotNull(o.MachineSetting));
        }

        [Fact]
        public void InitMachinesFindsTheMachineOverWifiAndReadsItsMeasurement()
        {
            // A free port is chosen and a separate process answers on it as a DUMMY_550 device.
            // The finally block kills that process even if an assertion throws.
            int iPort = CommTests.FreePort();
            using (var oProcess = CommTests.StartDeviceStandIn(iPort, "DUMMY_550"))
            {
                try
                {
                    var oSettings = CoreFolder.Settings().CommSettingData;
                    oSettings.Clear();
                    oSettings.Add(new WifiSettingData { Name = "W", MachineTypeName = "S-TOUCH(550)", MachineId = 9999, IpAddress = "127.0.0.1", Port = iPort, Timeout = 5000 });
                    var oController = Controller.GetInstance().InitMachines();
                    var oFound = oController.Machines.Single(o => o.Machine == Plugins.Get("S-TOUCH(550)"));

                    Assert.Equal("Wifi", oFound.Dao.TypeText);
                    Assert.Equal(new[] { 1, 2, 3, 4 }, oFound.Machine.MeasData.GetMemorySaveStatus(oFound.Dao).Where(o => o.Value).Select(o => o.Key));
                    var oInfo = oFound.Machine.MeasData.Get(oFound.Dao, 2, oFound.Machine.MeasData.GetDefaultMachineCurve());
                    Assert.Equal(E_MeasType.RCurve.ToStringEnum(), oInfo.MeasTypeEtc.MeasType);
                    oController.ClearMachines();
                }
                finally
                {
                    oProcess.Kill();
                }
            }
        }

        [Theory]
        [InlineData("S-TOUCH", "DUMMY")]
        [InlineData("S-TOUCH(550)", "DUMMY_550")]
        [InlineData("HANDYSURF+", "DUMMY")]
        public void ListsTheStoredMeasurements(string sType, string sDao)
        {
            // Every plugin reports 28 memory slots, of which only slots 1 to 4 hold data on the
            // dummies.
            var oStatus = Plugins.Get(sType).MeasData.GetMemorySaveStatus(Plugins.Dao(sDao));

            Assert.Equal(new[] { 1, 2, 3, 4 }, oStatus.Where(o => o.Value).Select(o => o.Key));
            Assert.Equal(28, oStatus.Count);
        }

        [Theory]
        [InlineData("S-TOUCH", "DUMMY")]
        [InlineData("S-TOUCH(550)", "DUMMY_550")]
        [InlineData("HANDYSURF+", "DUMMY")]
        public void ReadsAStoredMeasurementAndOneFromATextFile(string sType, string sDao)
        {
            var oMachine = Plugins.Get(sType);
            var oDao = Plugins.Dao(sDao);
            var oDefault = oMachine.MeasData.GetDefaultMachineCurve();
            // The default curve set has 12 entries, and the first two carry the curve strings P
            // and R.
            Assert.Equal(12, oDefault.CurveInfos.Count);
            Assert.Equal(new[] { "P", "R" }, oDefault.CurveInfos.Take(2).Select(o => o.CurveString.Single().ToStringEnum()));

            // 2 番は粗さ測定: 断面系と粗さ系の曲線が使える
            var oInfo = oMachine.MeasData.Get(oDao, 2, oMachine.MeasData.GetDefaultMachineCurve());
            // Only the first 10 characters of DayTime (yyyy/MM/dd) are compared with today's date.
            Assert.Equal(new[] { E_MeasType.RCurve.ToStringEnum(), E_CalcStd.ISO_97_09.ToStringEnum(), DateTime.Now.ToString("yyyy/MM/dd") },
                new[] { oInfo.MeasTypeEtc.MeasType, oInfo.MeasTypeEtc.CalcStd, oInfo.MeasTypeEtc.DayTime.Substring(0, 10) });
            Assert.Equal(new[] { E_CurveType.ProfileCurve, E_CurveType.RoughnessCurve, E_CurveType.BAC_P, E_CurveType.BAC_R, E_CurveType.ADF_P, E_CurveType.ADF_R },
                oInfo.DataCurveInfo.CurveInfos.Where(o => o.Enable && o.Value).Select(o => o.CurveType).ToArray());

            // 3 番 (うねり測定) の応答をテキストファイルにして読む
            oDao.SendSync(new TextCommand("SREAD,1,3"));
            // SREAD,1,3 is sent first so that the SDATA,0 reply is the data of measurement 3. The
            // reply is split at CR, its first item is dropped, and the rest is written with CRLF
            // line ends to a file named after the DAO. That file is then read back through the
            // file overload of Get.
            string sFile = Path.Combine(CoreFolder.Path, sDao + "-waviness.txt");
            new FileController().WriteFile(oDao.SendSync(new TextCommand("SDATA,0")).Split('\r').Skip(1).ToList(), "\r\n", sFile);
            var oFileInfo = oMachine.MeasData.Get(sFile, oMachine.MeasData.GetDefaultMachineCurve());
            Assert.Equal(E_MeasType.WCurve.ToStringEnum(), oFileInfo.MeasTypeEtc.MeasType);
            Assert.Equal(new[] { E_CurveType.ProfileCurve, E_CurveType.BAC_P, E_CurveType.BAC_WC, E_CurveType.ADF_P, E_CurveType.ADF_WC, E_CurveType.Waviness },
                oFileInfo.DataCurveInfo.CurveInfos.Where(o => o.Enable && o.Value).Select(o => o.CurveType).ToArray());
        }

        [Fact]
        public void ATextFileWithoutMeasTypeGivesE10028()
        {
            // The file has a header and a cutoff line but no measurement type line, which Get
            // rejects with E10028.
            string sFile = Path.Combine(CoreFolder.Path, "no-meastype.txt");
            File.WriteAllText(sFile, "Measure data\r\nCutoff value=2.5mm\r\n");
            var oMachine = Plugins.Get("S-TOUCH(550)");

            var oEx = Assert.Throws<SupportWareErrorException>(() => oMachine.MeasData.Get(sFile, oMachine.MeasData.GetDefaultMachineCurve()));
            Assert.Equal("E10028", oEx.ErrorId);
        }

        [Fact]
        public void ATextFileWithoutCutoffValueGivesNoLambdafWhetherShortOrLong()
        {
            // The header holds the measurement type and calculation standard but no cutoff line.
            string sHead = "Measure data\r\n" + E_MeasType.RCurve.ToStringEnum() + "\r\n" + E_CalcStd.ISO_97_09.ToStringEnum() + "\r\n";
            string sShort = Path.Combine(CoreFolder.Path, "no-cutoff-short.txt");
            string sLong = Path.Combine(CoreFolder.Path, "no-cutoff-long.txt");
            File.WriteAllText(sShort, sHead);
            // The long file adds 60 filter-type lines after the header, while the short one stops
            // at the header.
            File.WriteAllText(sLong, sHead + string.Concat(Enumerable.Repeat("Filter Type=Gaussian\r\n", 60)));
            var oMachine = Plugins.Get("S-TOUCH(550)");

            // カットオフ値の行が無ければ、行数によらず λf は空 (OFF と決めつけない)
            Assert.Equal(new[] { "", "" }, new[] { sShort, sLong }.Select(o => oMachine.MeasData.Get(o, oMachine.MeasData.GetDefaultMachineCurve()).MeasTypeEtc.Lambdaf));
        }

        /// <summary>
        /// Standard output is expected in a .txt file and ProfileOnly output in a .tx1 file.
        /// </summary>
        [Theory]
        [InlineData("S-TOUCH", "DUMMY", E_FileType.Standard, ".txt")]
        [InlineData("S-TOUCH(550)", "DUMMY_550", E_FileType.Standard, ".txt")]
        [InlineData("HANDYSURF+", "DUMMY", E_FileType.Standard, ".txt")]
        [InlineData("S-TOUCH", "DUMMY", E_FileType.ProfileOnly, ".tx1")]
        [InlineData("S-TOUCH(550)", "DUMMY_550", E_FileType.ProfileOnly, ".tx1")]
        [InlineData("HANDYSURF+", "DUMMY", E_FileType.ProfileOnly, ".tx1")]
        public void MakesADataTextFile(string sType, string sDao, E_FileType eFileType, string sExtension)
        {
            var oMachine = Plugins.Get(sType);
            var oDao = Plugins.Dao(sDao);
            // A fresh folder named with a 32-digit hex GUID keeps each row's output separate.
            string sFolder = Path.Combine(CoreFolder.Path, "text-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(sFolder);
            var oSetting = oMachine.LoadSetting(oDao);
            var oText = oSetting.MakeTextSetting;
            oText.OutFileDir = sFolder;
            // Continuous naming with base "meas" and number 7 is expected to become Numbering with
            // number "00007", so the file is meas00007 plus the extension, for example
            // meas00007.tx1.
            oText.OutFileNameType = E_FileNameType.Continuous;
            oText.OutFileNameBaseC = "meas";
            oText.OutFileNameBaseN = 7;
            oText.OutputMeasDate = oText.OutputMeasCond = oText.OutputMeasResult = true;
            oText.FileType = eFileType;
            oText.SetOutputCurveInfo(Plugins.ProfileAndRoughness(oMachine));

            // GetData turns the plugin setting into the MakeTextSetting the writer uses. The
            // assert checks that folder, naming, file type, the MeasCondition flag and the two
            // selected curves carry over.
            MakeTextSetting oData = oMachine.CreateText.GetData(oSetting);
            Assert.Equal(new object[] { sFolder, E_FileSavingType.Numbering, "00007", "meas", eFileType, true, 2 },
                new object[] { oData.SavingFolderInfo.SavingFolder, oData.SavingFolderInfo.FileSavingType, oData.SavingFolderInfo.SavingNumberFileData.Number,
                    oData.SavingFolderInfo.SavingNumberFileData.SavingFileName, oData.FileType, oData.OutputItems.MeasCondition,
                    oData.OutputItems.OutputCurveInfo.CurveInfos.Count(o => o.Value) });

            // Executing the command built from the setting, plugin and DAO writes the file that is
            // read back below.
            oMachine.CreateText.GetMakeDataText(oSetting, oMachine, oDao).Execute();

            // The file is decoded as Shift_JIS.
            string sText = File.ReadAllText(Path.Combine(sFolder, "meas00007" + sExtension), Encoding.GetEncoding("shift_jis"));
            if (eFileType == E_FileType.Standard)
            {
                // 測定条件 (RMDTX,0,D)、パラメータ (RMDTX,0,30)、曲線 (RMDTX,0,300) を CR 区切りで
                Assert.DoesNotContain("\n", sText);
                var oItems = sText.Split('\r');
                Assert.Contains(E_CalcStd.ISO_97_09.ToStringEnum(), oItems);
                Assert.Contains("Ra,3.974", oItems);
                Assert.Equal(new[] { "P", "R" }, oItems.Where(o => o == "P" || o == "R"));
            }
            else
            {
                // 断面曲線だけを CRLF 区切りで: ピッチ、点数、10 点
                var oLines = sText.Split(new[] { "\r\n" }, StringSplitOptions.None);
                // The expected 13 elements are pitch, point count, the 10 points, and the empty
                // string left after the final CRLF.
                Assert.Equal(new[] { "12.50000", "10", "-12.4000" }, oLines.Take(3));
                Assert.Equal(13, oLines.Length);
            }
        }

        [Theory]
        [InlineData("S-TOUCH", "DUMMY", "S-TOUCH_DUMMY")]
        [InlineData("S-TOUCH(550)", "DUMMY_550", "S-TOUCH(550)_DUMMY_S550")]
        [InlineData("HANDYSURF+", "DUMMY", "HANDYPlus_DUMMY")]
        public void SavesAndLoadsItsSettingInItsFolder(string sType, string sDao, string sFolderName)
        {
            var oMachine = Plugins.Get(sType);
            var oDao = Plugins.Dao(sDao);
            // The plugin keeps its setting in a folder under the program folder, named after the
            // machine and the dummy, for example S-TOUCH(550)_DUMMY_S550.
            string sFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, sFolderName);
            var oSetting = oMachine.LoadSetting(oDao);
            oSetting.CertificateSetting.SerialNumber = "SN-" + sType;
            oSetting.CertificateSetting.InFileType = E_InFileType.TextFile;
            oSetting.MakeTextSetting.OutFileNameType = E_FileNameType.Continuous;
            // The value is set to 41 and AfterOutput is called, and the reloaded setting is
            // expected to hold 42.
            oSetting.MakeTextSetting.OutFileNameBaseN = 41;
            oSetting.MakeTextSetting.AfterOutput();
            oSetting.MakeTextSetting.SetOutputCurveInfo(Plugins.ProfileAndRoughness(oMachine));
            try
            {
                oMachine.SaveSetting(oDao, oSetting);
                Assert.NotEmpty(Directory.GetFiles(sFolder));

                var oLoaded = oMachine.LoadSetting(oDao);
                Assert.Equal(new object[] { "SN-" + sType, E_InFileType.TextFile, 42 },
                    new object[] { oLoaded.CertificateSetting.SerialNumber, oLoaded.CertificateSetting.InFileType, oLoaded.MakeTextSetting.OutFileNameBaseN });
                Assert.Equal(new[] { E_CurveType.ProfileCurve, E_CurveType.RoughnessCurve },
                    oLoaded.MakeTextSetting.GetOutputCurveInfo().CurveInfos.Where(o => o.Value).Select(o => o.CurveType).ToArray());
            }
            finally
            {
                // The saved folder is removed even when an assertion fails.
                // AnUnreadableSettingFileGivesE10050 uses the same folder for S-TOUCH(550).
                Directory.Delete(sFolder, true);
            }
        }

        [Fact]
        public void AnUnreadableSettingFileGivesE10050()
        {
            var oMachine = Plugins.Get("S-TOUCH(550)");
            var oDao = Plugins.Dao("DUMMY_550");
            string sFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "S-TOUCH(550)_DUMMY_S550");
            // Saving first makes sure the folder exists and holds files. Each file is then
            // overwritten with non-XML text, so LoadSetting must fail with E10050.
            oMachine.SaveSetting(oDao, oMachine.LoadSetting(oDao));
            try
            {
                foreach (var sFile in Directory.GetFiles(sFolder))
                {
                    File.WriteAllText(sFile, "not xml");
                }

                var oEx = Assert.Throws<SupportWareErrorException>(() => oMachine.LoadSetting(oDao));
                Assert.Equal("E10050", oEx.ErrorId);
            }
            finally
            {
                // The corrupted setting folder is removed whether or not the asserts pass.
                Directory.Delete(sFolder, true);
            }
        }
    }
}
