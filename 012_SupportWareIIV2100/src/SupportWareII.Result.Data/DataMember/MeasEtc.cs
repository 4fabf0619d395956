/*
 * Holds a measurement's conditions as plain strings, each starting empty and exposed through a
 * get/set property with no checks.
 */
namespace SupportWareII.Result.Data.DataMember
{
	public class MeasEtc
	{
		/// <summary>
		/// Every field starts as an empty string, so the parameterless constructor yields empty
		/// values, not null.
		/// </summary>
		private string msMeasType = string.Empty;
		private string msCalcStd = string.Empty;
		private string msDayTime = string.Empty;
		private string msLamdaf = string.Empty;
		private string msLeftDelLength = string.Empty;
		private string msRightDelLength = string.Empty;

		public MeasEtc()
		{

		}

		/// <summary>
		/// All six parameters are strings, so the compiler will not catch a swapped argument; the
		/// order is type, standard, date-time, lambda-f, left length, right length.
		/// </summary>
		public MeasEtc(string sMeasType, string sCalcStd, string sDayTime, string sLambdaf,
			string sLeftDelLength, string sRightDelLength)
		{
			msMeasType = sMeasType;
			msCalcStd = sCalcStd;
			msDayTime = sDayTime;
			msLamdaf = sLambdaf;
			msLeftDelLength = sLeftDelLength;
			msRightDelLength = sRightDelLength;
		}

		public string MeasType
		{
			get { return msMeasType; }
			set { msMeasType = value; }
		}
		public string CalcStd
		{
			get { return msCalcStd; }
			set { msCalcStd = value; }
		}
		public string DayTime
		{
			get { return msDayTime; }
			set { msDayTime = value; }
		}
		public string Lambdaf
		{
			get { return msLamdaf; }
			set { msLamdaf = value; }
		}
		public string LeftDelLength
		{
			get { return msLeftDelLength; }
			set { msLeftDelLength = value; }
		}
		public string RightDelLength
		{
			get { return msRightDelLength; }
			set { msRightDelLength = value; }
		}
	}
}
