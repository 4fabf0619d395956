using SupportWareII.Common.Data;

namespace SupportWareII.Common.Interface
{
    /// <summary>
    /// 通信設定を見る必要のある(Formとか)に依存するための薄いinterface。 これはやめてｺﾝﾌｨｸﾞに直依存でもいい。
    /// ただ通設定を見る必要のないFormには、ｺﾝﾌｨｸﾞへの依存はペケなので。
    /// </summary>
    public interface ICommSetting
    {
        /// <summary>
        /// 設定上の名前。COM1 とか。
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// 接続先のタイプを表すテキスト
        /// </summary>
        string TypeText { get; }

        /// <summary>
        /// Format of the exchanged data: hexadecimal, text or SPC.
        /// </summary>
        E_DataFormat DataFormat { get; set; }

        /// <summary>
        /// Read-only port description, beside the settable Name such as COM1.
        /// </summary>
        string PortText { get; }

        /// <summary>
        ///機種名
        /// </summary>
        string MachineTypeName { get; set; }

        /// <summary>
        /// ID
        /// </summary>
        int MachineId { get; set; }
    }
}
