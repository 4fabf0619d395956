namespace SupportWareII.Common.Interface
{
    /// <summary>
    /// サーフェスプロファイラにムリヤリ書いた処理群
    /// </summary>
    public interface IOperation
    {
        /// <summary>
        /// 中止
        /// </summary>
        void Stop();

        /// <summary>
        /// 中止ボタンの表示
        /// </summary>
        bool StopButtonVisible { get; }

        /// <summary>
        /// 実行中のメッセージ
        /// </summary>
        string MessageResKey { get; }

        /// <summary>
        /// 実行
        /// </summary>
        void Execute();


    }
}
