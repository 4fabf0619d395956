namespace SupportWareII.Machine.STouch
{

	/// <summary>
	/// STouch共有定義
	/// </summary>
	public class Common
	{
		/// <summary>機種名</summary>
		public const string MACHINE_NAME = "Surfcom Touch";
	}
}
