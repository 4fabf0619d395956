using System.Windows;

namespace SupportWareII.Windows.Components
{
    /// <summary>
    /// 編集ウィンドウ基本クラス
    /// </summary>
    public class MLangEditWindow : MLangWindow
    {
        /// <summary>
        /// 値が編集されたか
        /// </summary>
	    protected bool mtEdit = false;

        #region Event
        /// <summary>
        /// 値が編集された場合に発生するイベント
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">ルーティングイベント</param>
        protected void Control_ValueChanged(object sender, RoutedEventArgs e)
        {
            // Windowロード完了後のみ編集可
            if (this.IsLoaded)
            {
                // Changes raised while the window is still loading initial values are ignored, so
                // only edits after load mark it as edited.
                this.mtEdit = true;
            }
        }
        #endregion
    }
}
