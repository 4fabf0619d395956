/*
 * Holds the content read for one measurement result: its conditions, unit, raw data lines, result
 * parameters and curve-data blocks, plus the label lists of every measurement type and calculation
 * standard. The two label lists are built once in the constructor from E_MeasType and E_CalcStd;
 * the other members are plain get/set holders with empty defaults.
 */
using Brasanor.Zalvinia.Attributes;
using SupportWareII.Result.Data.DataMember;
using System;
using System.Collections.Generic;

namespace SupportWareII.Result.Data
{
	public class ResultData
	{
		private MeasEtc moMeasEtc = new MeasEtc();
		private string msUnit = string.Empty;
		private List<string> mlstMeasData = new List<string>();
		/// <summary>
		/// Params starts with empty lists, so its first Add stores the line unchanged.
		/// </summary>
		private Params moParams = new Params();
		private List<List<string>> mlstDataCurvelist = new List<List<string>>();
		private List<List<string>> mlstCharacterCurveList = new List<List<string>>();
		private Dictionary<E_CurveType, string> mdicOutputCurveType = new Dictionary<E_CurveType, string>();
		/// <summary>
		/// Field initializers run before the constructor, so these empty lists are replaced at once
		/// by the filled ones.
		/// </summary>
		private List<string> moAllMeasTypeList = new List<string>();
		private List<string> moAllCalcStdList = new List<string>();

		/// <summary>測定時における全測定タイプ(DataContainerでの設定時に使用する)</summary>
		public List<string> AllMeasType { get { return moAllMeasTypeList; } }
		/// <summary>測定時における全測定基準(DataContainerでの設定時に使用する)</summary>
		public List<string> AllCalcStd { get { return moAllCalcStdList; } }

		/// <summary>
		/// 測定の情報(測定タイプ・測定条件等)を取得・設定を行う
		/// </summary>
		public MeasEtc MeasEtc
		{
			get { return moMeasEtc; }
			set { moMeasEtc = value; }
		}
		/// <summary>
		/// 単位(mmorinch)を取得・設定を行う
		/// </summary>
		public string Unit
		{
			get { return msUnit; }
			set { msUnit = value; }
		}
		/// <summary>
		/// (TXファイルでの)測定データを格納してあるリストを 取得･設定する
		/// </summary>
		public List<string> lstMeasData
		{
			get { return mlstMeasData; }
			set { mlstMeasData = value; }
		}
		/// <summary>
		/// (TXファイルでの)測定結果を格納してあるリストを 取得･設定する
		/// </summary>
		public Params lstMeasResult
		{
			get { return moParams; }
			set { moParams = value; }
		}
		/// <summary>
		/// (TXファイルでの)曲線データを格納してあるリストを 取得･設定する
		/// </summary>
		public List<List<string>> lstDataCurvelist
		{
			get { return mlstDataCurvelist; }
			set { mlstDataCurvelist = value; }
		}
		public List<List<string>> lstCharacterCurvelist
		{
			get { return mlstCharacterCurveList; }
			set { mlstCharacterCurveList = value; }
		}
		public Dictionary<E_CurveType, string> OutputCurveType
		{
			get { return mdicOutputCurveType; }
			set { mdicOutputCurveType = value; }
		}

		public ResultData()
		{
			// Both lists follow the ascending numeric order Enum.GetValues gives, so AllMeasType
			// holds seven entries, including one for RollCircleWaviness_old.
			moAllMeasTypeList = GetAllMeasType();
			moAllCalcStdList = GetAllCalcStd();
		}

		private List<string> GetAllMeasType()
		{
			List<string> lstMeasType = new List<string>();
			foreach (E_MeasType eMeasType in Enum.GetValues(typeof(E_MeasType)))
			{
				lstMeasType.Add(eMeasType.ToStringEnum());
			}
			return lstMeasType;
		}
		private List<string> GetAllCalcStd()
		{
			List<string> lstCalcStd = new List<string>();
			foreach (E_CalcStd eCalcStd in Enum.GetValues(typeof(E_CalcStd)))
			{
				lstCalcStd.Add(eCalcStd.ToStringEnum());
			}
			return lstCalcStd;
		}
	}
}
