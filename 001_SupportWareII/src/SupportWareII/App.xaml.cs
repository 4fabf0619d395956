/*
 * Starts the application and allows only one running instance. Main configures log4net, builds the
 * App, and tries to take a named mutex. If another holder has it, Main only logs and exits.
 * Otherwise it loads language resources using the saved language id, sets MachineList as the main
 * window, runs the message loop, and saves settings when it returns. OnStartup runs inside Run: it
 * shows a modal splash, loads language resources into the main window, then shows that window.
 * Cleanup of the controller's machines and the mutex runs in finally whatever the outcome.
 */
using System;
using System.Threading;
using System.Windows;

namespace SupportWareII
{
    using SupportWareII.SysCond.Exceptions;
    using Brasanor.Zalvinia.MultiLanguage;
    using SupportWareII.Windows;
    using SupportWareII.Common.Manager;
    using SupportWareII.Common.Controller;

    /// <summary>
    /// App.xaml の相互作用ロジック
    /// </summary>
    public partial class App : System.Windows.Application
    {
        /// <summary>
        /// The logger is named after the declaring type, which is found through reflection at class
        /// load time.
        /// </summary>
        private static log4net.ILog logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// A static field so that both the success path and the finally block of Main can reach the
        /// same mutex.
        /// </summary>
        private static Mutex moMutex;

        /// <summary>
        /// SupportWareIIのメイン関数
        /// </summary>
        [STAThread]
        public static void Main()
        {
            // Logging must be configured before the first logger call, so this comes before "Start
            // System".
            log4net.Config.XmlConfigurator.Configure();
            logger.Info("Start System");
            App oApp = new App();
            oApp.InitializeComponent();
            try
            {
                // The name "SupportWareII" is shared by every instance, and the first argument
                // false means creating it does not take ownership.
                moMutex = new Mutex(false, "SupportWareII");
                // A timeout of 0 returns at once: false means another instance already owns the
                // mutex.
                if (!moMutex.WaitOne(0, false))
                {
                    // A second instance shows no window and simply falls through to finally.
                    logger.Debug("DualBoot Error");
                }
                else
                {
                    // The resource manager must be initialised before LangId is assigned from the
                    // stored settings.
                    ResManager.InitManager(E_LanguageResource.E_Res_File);
                    SettingManager oIni = SettingManager.GetInstance();
                    ResManager.LangId = oIni.AppSettingData.LanguageId;
                    // MainWindow is set before Run, because OnStartup reads this.MainWindow to
                    // load resources and show it.
                    oApp.MainWindow = new MachineList();
                    // Run blocks until the application shuts down, so the next two lines run only
                    // after the UI has closed.
                    oApp.Run();
                    oIni.SaveSetting();
                    moMutex.ReleaseMutex();
                }
            }
            catch (Exception e)
            {
                // Any exception from startup or the message loop ends here as a message box
                // showing only its text.
                MessageBox.Show(e.Message);
            }
            finally
            {
                Controller.GetInstance().ClearMachines();
                moMutex.Close();

                logger.Info("End System");
            }
        }

        /// <summary>
        /// OnStartupイベント
        /// System起動時に実行されるSystemスプラッシュ画面を表示する
        /// </summary>
        /// <param name="e"></param>
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);

            // スプラッシュスクリーンの表示（同期モードでウィンドウモーダル）
            Splash oSplash = new Splash();
            oSplash.ShowDialog();

            // 多国語コンポーネント
            SupportWareII.Windows.Components.MultiLangTool.CallLoadResource(this.MainWindow);

            // メインウィンドウの表示
            base.MainWindow.Show();
        }
    }
}
