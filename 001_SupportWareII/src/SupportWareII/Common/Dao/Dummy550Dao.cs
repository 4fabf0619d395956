/*
 * Simulates a 550 communication link in memory: instead of talking to a device, it answers each
 * command string from a fixed table of canned replies built in the constructor. Two dictionaries
 * share the command string as key, one holding the reply text and one holding side-effect actions.
 * Both sync send methods log and then go through _sendSync, which first runs any action for the
 * command and then returns the stored reply, or a generic fallback. The SREAD measurement commands
 * rewrite the stored SDATA,0 reply, so a later SDATA,0 returns data for the last measurement type
 * read. Open, ReOpen and Close only flip the connection flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using log4net;

using Brasanor.Zalvinia.Log;

using SupportWareII.Common.Interface;
using SupportWareII.Common.Data;

using SupportWareII.Result.Data;

using Brasanor.Zalvinia.Attributes;

namespace SupportWareII.Common.Dao
{
	/// <summary>
	/// 550.Comm DAO
	/// </summary>
	public partial class Dummy550Dao : ICommDao
	{

		// -----------------------------------
		// メンバ変数群
		// -----------------------------------

		// <summary>送信分析辞書</summary>
		private Dictionary<string, string> moCommandList;

		// <summary>受信時の処理辞書</summary>
		private Dictionary<string, Action> moActionList;

		// <summary>接続フラグ</summary>
		private bool mtIsOpen;

		// -------------------
		// パブリック変数群
		// -------------------

		/// <summary>
		/// 通信タイプ
		/// </summary>
		public string TypeText
		{
			get { return "DUMMY_550"; }
		}

		/// <summary>
		/// 接続フラグ
		/// </summary>
		public bool IsOpen
		{
			get
			{
				return mtIsOpen;
			}
		}

		// -----------------------------------
		// 通信制御関連
		// -----------------------------------

		/// <summary>
		/// 接続処理
		/// </summary>
		public void Open(ICommSetting oCommSetting)
		{
			// 接続済(自接続含む)
			mtIsOpen = true;
		}

		/// <summary>
		/// 再接続処理
		/// </summary>
		public void ReOpen()
		{
			mtIsOpen = true;
		}

		/// <summary>
		/// 切断処理
		/// </summary>
		public void Close()
		{
			mtIsOpen = false;
		}

		/// <summary>
		/// 同期送信
		/// </summary>
		public string SendSync(AbstractCommand oCommand, int? iTimeout = null)
		{
			moLog.Debug("SEND: " + oCommand.GetCommandString());

			// Same lookup as the multi-line variant; the two sync methods differ only in the SEND
			// log text.
			string lsRecv = _sendSync(oCommand, iTimeout);

			// Trailing CR, LF, space and tab are cut only for the log line; the caller still gets
			// the untouched reply, e.g. "SREAD80\r" is logged as "RECV: SREAD80" but returned with
			// its CR.
			string lsTrimRecv = lsRecv.TrimEnd("\r\n \t".ToCharArray());
			// Long replies, such as the multi-line RMDTX blocks, are cut to at most 199 characters
			// in the log.
			moLog.Debug("RECV: " + lsTrimRecv.Substring(0, Math.Min(lsTrimRecv.Length, 199)));

			return lsRecv;
		}

		/// <summary>
		/// 複数行の同期送信専用メソッド
		/// </summary>
		/// <param name="oCommand">送信コマンド</param>
		/// <param name="iTimeout">タイムアウト時間 [ms]</param>
		/// <returns>受信情報</returns>
		public string SendSyncMultiLine(AbstractCommand oCommand, int? iTimeout = null)
		{
			moLog.Debug("SEND: " + oCommand.GetCommandString() + " - 0x04");

			string lsRecv = _sendSync(oCommand, iTimeout);


			string lsTrimRecv = lsRecv.TrimEnd("\r\n \t".ToCharArray());
			moLog.Debug("RECV: " + lsTrimRecv.Substring(0, Math.Min(lsTrimRecv.Length, 199)));

			return lsRecv;
		}


		#region 550.commパラメータ用メソッド

		/// <summary>
		/// 同期送受信の内部処理
		/// </summary>
		/// <param name="oCommand">送信コマンド</param>
		/// <param name="iTimeout">タイムアウト時間 [ms]</param>
		/// <returns>受信情報</returns>
		private string _sendSync(AbstractCommand oCommand, int? iTimeout = null)
		{
			string lsSend = oCommand.GetCommandString();
			// The action runs before the reply is looked up, so an action that rewrote its own key
			// would already show in this reply.
			if(moActionList.Keys.Contains(lsSend))
			{
				moActionList[lsSend]();
			}

			if(moCommandList.Keys.Contains(lsSend))
			{
				return moCommandList[lsSend];
			}
			else
			{
				// Any string not in the table gets the command's Command text followed by "81" and
				// a CR.
				return oCommand.Command + "81\r";
			}
		}

		#endregion


		/// <summary>
		/// 非同期送信
		/// </summary>
		public void SendAsync(AbstractCommand oCommand)
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// 受信イベントハンドラ
		/// </summary>
		public EventHandler OnRecv
		{
			get
			{
				throw new NotImplementedException();
			}
			set
			{
				throw new NotImplementedException();
			}
		}

		/// <summary>
		/// クローン生成
		/// </summary>
		public ICommDao Clone()
		{
			// The copy is rebuilt from the initial tables, so it starts closed and with the
			// construction-time SDATA,0 reply, not any reply rewritten by earlier SREAD calls.
			return new Dummy550Dao();
		}

		/// <summary>
		/// ハッシュ化に使用するユニークなIDを取得する
		/// </summary>
		public string GetUniqueSettingId()
		{
			// A constant, so every instance gives the same ID.
			return "DUMMY_S550";
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public Dummy550Dao()
		{
			// Both dictionaries are created here; sending before this would dereference null.
			InitCommandList();
		}

		// -----------------------------------
		// 内部メソッド群
		// -----------------------------------

		/// <summary>
		/// Commandに対する戻り値を記述する。
		/// </summary>
		private void InitCommandList()
		{
			moCommandList = new Dictionary<string, string>();
			moActionList = new Dictionary<string, Action>();


			// 受信処理の初期化
			Action<string, string> Add = (send, recv) => moCommandList.Add(send, recv);
			// Update writes through the indexer and replaces an existing reply, whereas Add throws
			// on a repeated key, so each key may be added only once here.
			Action<string, string> Update = (send, recv) => moCommandList[send] = recv;
			// Registers a reply and an action under one key; a repeat in either dictionary throws.
			Action<string, string, Action> AddCommand = (send, recv, action) =>
			{
				Add(send, recv);
				moActionList.Add(send, action);
			};
			//--------------------------------------------------------
			// システム情報
			//--------------------------------------------------------
			// バーコード設定
			Add("RBATY", "RBATY,1,2\r");
			// システム条件設定情報
			Add("SSYSC,5,0", "SSYSC80\r");
			// センサ接続情報
			Add("RSVCK,0", "RSVCK,1111000000,000000000,000000000\r");
			Add("RSVCK,1", "RSVCK,1111000000,000000000,000000000\r");
			// フォーマット切替
			Add("SFOMT,1", "SFOMT80\r");

			#region 測定
			//--------------------------------------------------------
			// 測定
			//--------------------------------------------------------
			// 厚さ測定
			AddCommand("SREAD,1,1", "SREAD80\r", () => Update("SDATA,0", resSDATA(E_MeasType.PCurve, E_CalcStd.ISO_97_09)));
			// TTV測定
			AddCommand("SREAD,1,2", "SREAD80\r", () => Update("SDATA,0", resSDATA(E_MeasType.RCurve, E_CalcStd.ISO_97_09)));
			// Warp測定
			AddCommand("SREAD,1,3", "SREAD80\r", () => Update("SDATA,0", resSDATA(E_MeasType.WCurve, E_CalcStd.ISO_97_09)));
			// BOW測定
			AddCommand("SREAD,1,4", "SREAD80\r", () => Update("SDATA,0", resSDATA(E_MeasType.FilteredWaviness, E_CalcStd.ISO_97_09)));
			#endregion

			#region 出力
			//--------------------------------------------------------
			// 出力
			//--------------------------------------------------------
			// 出力端子情報
			Add("ROUTI,0", "ROUTI,0,1\r");
			Add("ROUTI,2", "ROUTI,2,1\r");
			Add("ROUTI,5", "ROUTI,5,1\r"); // ＴＰ

			// 出力端子設定
			Add("SOUTI,0,1", "SOUTI80\r");
			Add("SOUTI,2,1", "SOUTI80\r");
			Add("SOUTI,0,0", "SOUTI80\r");
			Add("SOUTI,2,0", "SOUTI80\r");

			// 読み取ったデータ
			Add("SDATA,0", resSDATA(E_MeasType.PCurve, E_CalcStd.ISO_97_09));
			#endregion

			#region 複数行送受信
			//-------------------------------------
			// 複数行の受信
			//-------------------------------------

			// 測定コンディション (50行)
			Add("RMDTX,0,4", StripLineFeed(resMeasCond()));

			// 測定データ (59行)
			Add("RMDTX,0,5", StripLineFeed(resMeasData()));

			// パラメータデータ (83行)
			Add("RMDTX,0,30", StripLineFeed(resParameter()));

			// データ
			Add("RMDTX,0,DF00", StripLineFeed(resData()));

			// 010 の CmdRMDTX が組み立てるコード (1:測定日 4:測定条件 8:演算条件 100:P曲線 200:R曲線)
			var asCurves = StripLineFeed(resData()).Split(new[] { "\r\r" }, StringSplitOptions.None);
			Add("RMDTX,0,8", StripLineFeed(resMeasCond()));
			Add("RMDTX,0,C", StripLineFeed(resMeasCond()));
			Add("RMDTX,0,9", StripLineFeed(resMeasData()));
			Add("RMDTX,0,D", StripLineFeed(resMeasData()));
			// The line-feed-free data text is split at each double CR; the first block gets back a
			// closing CR, and the second gets an "RMDTX80\r" header. The split must yield at least
			// two blocks or indexing the second one throws.
			Add("RMDTX,0,100", asCurves[0] + "\r");
			Add("RMDTX,0,200", "RMDTX80\r" + asCurves[1]);
			Add("RMDTX,0,300", StripLineFeed(resData()));

			//-------------------------------------
			// ＴＰ用メソッド
			//-------------------------------------
			// ウエハ情報設定
			Add("RAPID", "RAPID,9999\r");

			// 測定パラメータ
			Add("RSTYP", "RSTYP,1\r");

			// タッチパネルの全自動ボタンの状態を問い合わせします。
			Add("RJPMD", "RJPMD,1\r");
			#endregion
		}


		private string StripLineFeed(string s)
		{
			// Only LF is removed, so CRLF line ends in the templates become the CR endings the
			// replies use.
			return s.Replace("\n", "");
		}

		#region 戻り値作成
		/// <summary>
		/// Placeholders are filled when called, so the date and time reflect the moment the SREAD
		/// action runs, or construction time for the initial SDATA,0 entry.
		/// </summary>
		private string resSDATA(E_MeasType eMeasType, E_CalcStd eCalcStd)
		{
			return StripLineFeed(resSDATAtemplate())
				.Replace("{Date}", DateTime.Now.ToString("yyyy/MM/dd"))
				.Replace("{Time}", DateTime.Now.ToString("HH:mm:ss"))
				.Replace("{MeasType}", eMeasType.ToStringEnum())
				.Replace("{CalcStd}", eCalcStd.ToStringEnum());
		}
		#endregion

	}
}
