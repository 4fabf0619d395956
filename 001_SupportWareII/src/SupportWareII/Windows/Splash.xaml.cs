/*
 * Shows a splash screen while the machines are initialised. Once its content has rendered, it runs
 * Controller.InitMachines on a BackgroundWorker and forwards the controller's progress events to
 * the progress bar. It closes when the work ends, first showing the error message if
 * initialisation threw.
 */
using System.Windows;
using SupportWareII.Windows.Components;
using SupportWareII.Common.Controller;
using System.ComponentModel;
using System.Windows.Threading;

namespace SupportWareII.Windows
{
	/// <summary>
	/// スプラッシュ画面
	/// SupportWare起動時のスプラッシュ画面
	/// </summary>
	public partial class Splash : MLangWindow
	{
		private BackgroundWorker m_BGW;

		// BackgroundWorker を使うように変更
		public Splash()
		{
			InitializeComponent();
			// Starting the work on ContentRendered lets the window finish drawing first.
			this.ContentRendered += new System.EventHandler(this.OnContentRendered);
		}

		// Loaded  --> コンテンツの描画前
		// Draw    --> コンテンツの描画開始した時点
		//             描画中なので UpdateLayout でレイアウトは更新されるが
		//             背景は更新されない
		// Rendered -->　コンテンツの描画が完了した時点
		private void OnContentRendered(object sender, System.EventArgs e)
		{
			// ProgressBar の値を初期化
			this.pgbSplash.Value = 0;

			// スレッドを作り実行する

			m_BGW = new BackgroundWorker();
			m_BGW.WorkerReportsProgress = true;
			m_BGW.DoWork += new DoWorkEventHandler(BGW_DoWork);
			m_BGW.RunWorkerCompleted += new RunWorkerCompletedEventHandler(BGW_RunWorkerCompleted);
			m_BGW.ProgressChanged += new ProgressChangedEventHandler(BGW_ProgressChanged);
			m_BGW.RunWorkerAsync();
		}

		// スレッドで実行する処理
		private void BGW_DoWork(object sender, DoWorkEventArgs e)
		{
			Controller oController = Controller.GetInstance();
			try
			{
				// The handler is removed in finally even when InitMachines throws, so the
				// controller stops calling back into this window.
				oController.OnProgressUpdate += new System.EventHandler(controller_OnProgressUpdate);
				oController.InitMachines();
			}
			finally
			{
				oController.OnProgressUpdate -= controller_OnProgressUpdate;
			}
		}

		// スレッドの処理状況を取得
		private void BGW_ProgressChanged(object sender, ProgressChangedEventArgs e)
		{
			this.pgbSplash.Value = e.ProgressPercentage;
		}

		// スレッドのあとに行う処理
		private void BGW_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			// 起動時の処理が失敗したら、エラーを表示する
			if (e.Error != null)
			{
				// An exception thrown in DoWork arrives here through e.Error.
				MessageBox.Show(e.Error.Message);
			}

			// すぐにウィンドウを閉じる
			this.Close();
		}

		/// <summary>
		/// The sender carries the progress value as an int; ReportProgress raises ProgressChanged
		/// on the thread that created the worker.
		/// </summary>
		private void controller_OnProgressUpdate(object sender, System.EventArgs e)
		{
			// BackgroundWorkerの進捗状況を更新
			m_BGW.ReportProgress((int)sender);
		}
	}
}
