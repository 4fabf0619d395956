/*
 * Runs a serial command protocol for the measuring device. Each public method builds a command
 * object, sends it synchronously through the ICommDao, and takes the first
 * carriage-return-separated line of the reply with leading spaces trimmed as the status token.
 * CheckResponse turns that token's status suffix into a SupportWareErrorException code, and the
 * command's own Parse then reads the full reply. Every method maps the two serial connection
 * exceptions to E10033. GetMeasDataInfo chains calls in a fixed order: select text format, select
 * the stored record, turn date and condition output on, fetch the text, then restore both output
 * settings.
 */
using SupportWareII.Common.Data.Report;
using SupportWareII.Common.Interface;
using static SupportWareII.Common.PluginDefine;
using SupportWareII.Result.Data.DataMember;
using SupportWareII.SysCond.Exceptions;
using SupportWareII.Machine.STouch550.Commands;
using SupportWareII.Machine.STouch550.Machine;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SupportWareII.Machine.STouch
{
	/// <summary>
	/// 機器コントローラ制御
	/// </summary>
	public static class Controller
	{
		/// <summary>
		/// バッテリ状態取得 データアクセス(RBATY)
		/// </summary>
		/// <param name="dao">COMデータアクセスオブジェクト</param>
		/// <returns>バッテリ状態</returns>
		public static BatteryInfo ConnectionState(ICommDao dao)
		{
			// Only the two serial exceptions are translated to E10033; errors thrown by
			// CheckResponse keep their own code, and exceptions from Parse pass through unchanged.
			try
			{
				// This is the only SendSync call here that passes a second argument (500); every
				// other method relies on SendSync's default.
				var res = dao.SendSync(new CmdRBATY(), 500);

				// Example: a reply of " RBATY80\r..." yields "RBATY80", which CheckResponse
				// accepts. Parse still receives the whole reply, status line included.
				CheckResponse(res.Split('\r').Select(o => o.TrimStart(' ')).First(), "RBATY");

				return CmdRBATY.Parse(res);
			}
			catch (ConnectSerialException ex)
			{
				throw new SupportWareErrorException("E10033", ex);
			}
			catch (ConnectSerialAccessException ex)
			{
				throw new SupportWareErrorException("E10033", ex);
			}
		}


		/// <summary>
		/// 機器ID取得 データアクセス(RAPID)
		/// </summary>
		/// <param name="dao">COMデータアクセスオブジェクト</param>
		/// <returns>機器ID</returns>
		public static int GetMachineId(ICommDao dao)
		{
			try
			{
				var res = dao.SendSync(new CmdRAPID());

				CheckResponse(res.Split('\r').Select(o => o.TrimStart(' ')).First(), "RAPID");

				return CmdRAPID.Parse(res);
			}
			catch (ConnectSerialException ex)
			{
				throw new SupportWareErrorException("E10033", ex);
			}
			catch (ConnectSerialAccessException ex)
			{
				throw new SupportWareErrorException("E10033", ex);
			}
		}


		/// <summary>
		/// システム種別名の取得 データアクセス(RSTYP)
		/// </summary>
		/// <param name="dao">COMデータアクセスオブジェクト</param>
		/// <returns></returns>
		public static string GetSystemTypeName(ICommDao dao)
		{
			try
			{
				var res = dao.SendSync(new CmdRSTYP());

				CheckResponse(res.Split('\r').Select(o => o.TrimStart(' ')).First(), "RSTYP");

				return CmdRSTYP.Parse(res);
			}
			catch (ConnectSerialException ex)
			{
				throw new SupportWareErrorException("E10033", ex);
			}
			catch (ConnectSerialAccessException ex)
			{
				throw new SupportWareErrorException("E10033", ex);
			}
		}

		/// <summary>
		/// JP機能モードの取得 データアクセス(RJPMD)
		/// </summary>
		/// <param name="dao">COMデータアクセスオブジェクト</param>
		/// <returns>JP機能モード 使用する場合は引数のモードがJPモードでない場合はnullが返る</returns>
		public static E_JPMode? GetJPMode(ICommDao dao)
		{
			try
			{
				var res = dao.SendSync(new CmdRJPMD());
				var response = res.Split('\r').Select(o => o.TrimStart(' ')).First();
				// A CERR anywhere in the status line is treated as JP mode being unavailable and
				// answered with null. This test must stay ahead of CheckResponse, which would
				// otherwise throw E10032 for the same reply.
				if (response.IndexOf("CERR") > -1)
				{
					return null;
				}
				CheckResponse(response, "RJPMD");
				return CmdRJPMD.Parse(res);
			}
			catch (ConnectSerialException ex)
			{
				throw new SupportWareErrorException("E10033", ex);
			}
			catch (ConnectSerialAccessException ex)
			{
				throw new SupportWareErrorException("E10033", ex);
			}
		}


		/// <summary>
		/// 測定データ記憶状態データアクセス(RSVCK)
		/// </summary>
		/// <param name="dao">COMデータアクセスオブジェクト</param>
		/// <returns>測定データ記憶状態</returns>
		public static Dictionary<int, bool> GetMeasDataMemorySaveStatus(ICommDao dao)
		{
			try
			{
				// Uses the same RSVCK command and parser as GetMeasCondMemorySaveStatus; only the
				// data-type argument differs, selecting measurement data here.
				var res = dao.SendSync(new CmdRSVCK(CmdRSVCK.EDataType.MeasData));

				CheckResponse(res.Split('\r').Select(o => o.TrimStart(' ')).First(), "RSVCK");

				return CmdRSVCK.Parse(res);
			}
			catch (ConnectSerialException ex)
			{
				throw new SupportWareErrorException("E10033", ex);
			}
			catch (ConnectSerialAccessException ex)
			{
				throw new SupportWareErrorException("E10033", ex);
			}
		}


		/// <summary>
		/// 測定条件記憶状態取得 データアクセス(RSVCK)
		/// </summary>
		/// <param name="dao">COMデータアクセスオブジェクト</param>
		/// <returns>測定条件記憶状態</returns>
		public static Dictionary<int, bool> GetMeasCondMemorySaveStatus(ICommDao dao)
		{
			try
			{
				// Selects stored measurement conditions instead of measurement data; the reply is
				// parsed into the same int-to-bool map.
				var res = dao.SendSync(new CmdRSVCK(CmdRSVCK.EDataType.MeasCond));

				CheckResponse(res.Split('\r').Select(o => o.TrimStart(' ')).First(), "RSVCK");

				return CmdRSVCK.Parse(res);
			}
			catch (ConnectSerialException ex)
			{
				throw new SupportWareErrorException("E10033", ex);
			}
			catch (ConnectSerialAccessException ex)
			{
				throw new SupportWareErrorException("E10033", ex);
			}
		}


		/// <summary>
		/// 測定出力項目状態取得 データアクセス(ROUTI)
		/// </summary>
		/// <param name="dao">COMデータアクセスオブジェクト</param>
		/// <param name="eOutputItem">測定出力項目</param>
		/// <returns></returns>
		public static CmdSOUTI.EStatus GetOutputItem(ICommDao dao, CmdSOUTI.EOutputItem eOutputItem)
		{
			try
			{
				var res = dao.SendSync(new CmdROUTI(eOutputItem));

				CheckResponse(res.Split('\r').Select(o => o.TrimStart(' ')).First(), "ROUTI");

				var result = CmdROUTI.Parse(res);
				// Parse returns the item the device reported together with its state. If that item
				// is not the one requested, the state belongs to another item and E10004 is
				// raised. That exception is not a caught serial type, so it leaves the method
				// unchanged.
				if (eOutputItem != result.Key)
				{
					// 出力項目はビットで持つため、指定した出力項目と異なることも考慮
					throw new SupportWareErrorException("E10004");
				}

				return result.Value;
			}
			catch (ConnectSerialException ex)
			{
				throw new SupportWareErrorException("E10033", ex);
			}
			catch (ConnectSerialAccessException ex)
			{
				throw new SupportWareErrorException("E10033", ex);
			}
		}


		/// <summary>
		/// 測定出力項目状態設定 データアクセス(SOUTI)
		/// </summary>
		/// <param name="dao">COMデータアクセスオブジェクト</param>
		/// <param name="eOutputItem">測定出力項目</param>
		/// <param name="eStatus">測定出力項目状態</param>
		public static void SetOutputItem(ICommDao dao, CmdSOUTI.EOutputItem eOutputItem, CmdSOUTI.EStatus eStatus)
		{
			try
			{
				var res = dao.SendSync(new CmdSOUTI(eOutputItem, eStatus));

				CheckResponse(res.Split('\r').Select(o => o.TrimStart(' ')).First(), "SOUTI");
			}
			catch (ConnectSerialException ex)
			{
				throw new SupportWareErrorException("E10033", ex);
			}
			catch (ConnectSerialAccessException ex)
			{
				throw new SupportWareErrorException("E10033", ex);
			}
		}


		/// <summary>
		/// TextData取得データアクセス(RMDTX)
		/// </summary>
		/// <param name="dao">COMデータアクセスオブジェクト</param>
		/// <param name="iDataNum">読込データ位置</param>
		/// <param name="eOutputItems">測定出力項目</param>
		/// <returns></returns>
		private static string[] GetMeasDataTransfer(ICommDao dao, int iDataNum, List<CmdRMDTX.EOutputItem> eOutputItems)
		{
			try
			{
				// The lines are kept in a list, not an array, so the status line can be removed
				// before returning.
				var resList = dao.SendSync(new CmdRMDTX(iDataNum, eOutputItems)).Split('\r').ToList();

				// 測定データ不存在の場合は空配列を返す
				var firstStr = resList.First();
				// Status 81 means no record exists at the requested position. It is tested before
				// CheckResponse, which would otherwise turn RMDTX81 into E10036, so the caller
				// gets an empty array instead of an exception.
				if (firstStr.TrimStart(' ') == "RMDTX81")
				{
					return new string[] { };
				}

				CheckResponse(firstStr.TrimStart(' '), "RMDTX");

				// ヘッダ部の先頭はレスポンス名が付与されるため、取り除く
				if (firstStr.TrimStart(' ').Contains("RMDTX"))
				{
					// Drops the status line so the caller receives only data lines; the remaining
					// lines are returned untrimmed.
					resList.RemoveAt(0);
				}

				return resList.ToArray();
			}
			catch (ConnectSerialException ex)
			{
				throw new SupportWareErrorException("E10033", ex);
			}
			catch (ConnectSerialAccessException ex)
			{
				throw new SupportWareErrorException("E10033", ex);
			}
		}


		/// <summary>
		/// TextData取得データアクセス(RMDTX)
		/// </summary>
		/// <param name="dao">COMデータアクセスオブジェクト</param>
		/// <param name="iDataNum">読込データ位置</param>
		/// <param name="oOptions">測定出力項目</param>
		/// <returns></returns>
		public static string[] GetMeasDataTransfer(ICommDao dao, int iDataNum, MeasDataTransferOptions oOptions)
		{
			// GetOutputItems hands over a copy of the options' list, so nothing done with it here
			// changes the options object.
			return GetMeasDataTransfer(dao, iDataNum, oOptions.GetOutputItems());
		}


		/// <summary>
		/// データ出力ファイルフォーマットの設定(SFOMT)
		/// </summary>
		/// <param name="dao"></param>
		/// <param name="eFormatType"></param>
		public static void SetMode(ICommDao dao, CmdSFOMT.EFormatType eFormatType)
		{
			try
			{
				var res = dao.SendSync(new CmdSFOMT(eFormatType));

				CheckResponse(res.Split('\r').Select(o => o.TrimStart(' ')).First(), "SFOMT");
			}
			catch (ConnectSerialException ex)
			{
				throw new SupportWareErrorException("E10033", ex);
			}
			catch (ConnectSerialAccessException ex)
			{
				throw new SupportWareErrorException("E10033", ex);
			}
		}


		/// <summary>
		/// 測定データ要求データアクセス(SREAD)
		/// </summary>
		/// <param name="dao">COMデータアクセスオブジェクト</param>
		/// <param name="eDataType">データ種別</param>
		/// <param name="iDataNum">指定したデータ番号に位置する測定データ</param>
		public static void ReadData(ICommDao dao, CmdSREAD.EDataType eDataType, int iDataNum)
		{
			try
			{
				var res = dao.SendSync(new CmdSREAD(eDataType, iDataNum));

				CheckResponse(res.Split('\r').Select(o => o.TrimStart(' ')).First(), "SREAD");
			}
			catch (ConnectSerialException ex)
			{
				throw new SupportWareErrorException("E10033", ex);
			}
			catch (ConnectSerialAccessException ex)
			{
				throw new SupportWareErrorException("E10033", ex);
			}
		}


		/// <summary>
		/// 測定データ取得
		/// </summary>
		/// <param name="dao">データアクセスオブジェクト</param>
		/// <param name="iDataNum">測定データ番号</param>
		/// <returns>測定データ</returns>
		public static string[] GetMeasData(ICommDao dao, int iDataNum)
		{
			try
			{
				var res = dao.SendSync(new CmdSDATA(iDataNum)).Split('\r');

				CheckResponse(res.First().TrimStart(' '), "SDATA");

				// Unlike the RMDTX path, the status line stays at index 0 of the returned array.
				// If the reply ends with a carriage return, the last element is an empty string.
				return res;
			}
			catch (ConnectSerialException ex)
			{
				throw new SupportWareErrorException("E10033", ex);
			}
			catch (ConnectSerialAccessException ex)
			{
				throw new SupportWareErrorException("E10033", ex);
			}
		}


		/// <summary>
		/// 送信データの結果がエラーの場合、エラー内容を取得する
		/// </summary>
		/// <param name="sTarget">返信したデータ</param>
		/// <param name="sCommand">コマンド名</param>
		private static void CheckResponse(string sTarget, string sCommand)
		{
			// 正常終了
			if (sTarget == sCommand + "80")
			{
				// Suffix 80 is success. The checks below compare exactly against command name plus
				// suffix, except CERR, which matches anywhere in the token. A token matching none
				// of the branches returns without an exception, and the caller goes on to parse
				// the reply.
				return;
			}
			else if (sTarget.IndexOf("CERR") > -1)
			{
				// GetJPMode intercepts CERR before calling here and returns null, so only the
				// other commands turn CERR into E10032.
				throw new SupportWareErrorException("E10032");
			}
			else if (sTarget == sCommand + "a0")
			{
				// サーバサム値異常
				throw new SupportWareErrorException("E10029");
			}
			else if (sTarget == sCommand + "90")
			{
				// 停止中のため実行不可
				throw new SupportWareErrorException("E10035");
			}
			else if (sTarget == sCommand + "88")
			{
				// 測定中のためコマンド実行不可
				throw new SupportWareErrorException("E10003");
			}
			else if (sTarget == sCommand + "84")
			{
				// 送信中のためコマンド実行不可
				throw new SupportWareErrorException("E10004");
			}
			else if (sTarget == sCommand + "82")
			{
				// 通信交渉成立前
				throw new SupportWareErrorException("E10030");
			}
			else if (sTarget == sCommand + "81")
			{
				// データ長が受付可能な文字数を超えている or (PC側で操作)強制的に測定終了した時の応答
				throw new SupportWareErrorException("E10036");
			}
		}

		/// <summary>
		/// 【JP仕様】測定データ情報 取得
		/// </summary>
		/// <param name="dao">COMデータアクセスオブジェクト</param>
		/// <param name="iDataNum">使用する測定データ番号</param>
		/// <param name="oOutputCurveInfo">出力カーブ情報</param>
		/// <returns>MeasDataInfo</returns>
		internal static MeasDataInfo GetMeasDataInfo(ICommDao dao, int iDataNum, OutputCurveInfo oOutputCurveInfo)
		{
			// データ出力ファイルフォーマットの設定(SFOMT)
			SetMode(dao, CmdSFOMT.EFormatType.Text);

			// 測定データ要求データアクセス(SREAD) 指定した測定データを読み出す
			ReadData(dao, CmdSREAD.EDataType.MeasData, iDataNum);

			// 測定日時が出力対象か取得する
			var eMeasDateStatus = Controller.GetOutputItem(dao, CmdSOUTI.EOutputItem.MeasDate);
			// 測定条件が出力対象か取得する
			var eMeasCondStatus = Controller.GetOutputItem(dao, CmdSOUTI.EOutputItem.MeasCond);

			// Declared outside the try so the finally block can restore the settings before the
			// text is parsed. If GetMeasData throws, the method exits and textFile is never read.
			string[] textFile;
			// Both output states were read before this try, so a failure while reading them leaves
			// the device settings unchanged.
			try
			{
				//  測定日時が出力対象でなければ、出力する設定を追加する
				if (eMeasDateStatus == CmdSOUTI.EStatus.Off)
				{
					// Only items that were Off are switched on, and the finally block switches
					// back exactly those. Settings that were already On are never touched.
					Controller.SetOutputItem(dao, CmdSOUTI.EOutputItem.MeasDate, CmdSOUTI.EStatus.On);
				}
				// 測定条件が出力対象でなければ、出力する設定を追加する
				if (eMeasCondStatus == CmdSOUTI.EStatus.Off)
				{
					// The record number goes only to SREAD above; the SDATA fetch that follows is
					// sent with 0.
					Controller.SetOutputItem(dao, CmdSOUTI.EOutputItem.MeasCond, CmdSOUTI.EStatus.On);
				}


				// 測定データ取得 読み出した測染データを取得する
				textFile = GetMeasData(dao, 0);
			}
			finally
			{
				//  測定日時が出力対象でなければ、出力した設定を元に戻す
				if (eMeasDateStatus == CmdSOUTI.EStatus.Off)
				{
					// Runs whether or not the fetch succeeded, putting the device's output
					// selection back to what it was before this method turned items on.
					Controller.SetOutputItem(dao, CmdSOUTI.EOutputItem.MeasDate, CmdSOUTI.EStatus.Off);
				}
				// 測定条件が出力対象でなければ、出力した設定を元に戻す
				if (eMeasCondStatus == CmdSOUTI.EStatus.Off)
				{
					Controller.SetOutputItem(dao, CmdSOUTI.EOutputItem.MeasCond, CmdSOUTI.EStatus.Off);
				}
			}

			// MeasDataInfoに処理した結果を格納する
			return new MeasDataInfo(
				MeasInfoConverter.GetTextFileInfo(textFile.ToList()), oOutputCurveInfo);
		}
	}
}
