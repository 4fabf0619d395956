namespace SupportWareII.Common.Interface
{
    /// <summary>
    /// Addin
    /// </summary>
    public interface IAddin : IPlugin
    {
        /// <summary>
        /// アドイン初期化時実行
        /// </summary>
        void Initialized();

        /// <summary>
        /// アドイン終了時実行
        /// </summary>
        void Closed();

    }
}
