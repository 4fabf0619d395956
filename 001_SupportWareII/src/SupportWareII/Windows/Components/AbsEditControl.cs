/*
 * Gives edit controls a shared ValueChanged routed event that bubbles. Changes in child controls
 * can be forwarded through CertificateControl_ValueChanged, which raises a single ValueChanged
 * from this control so that ancestors can listen for it in one place.
 */
using System.Windows;
using System.Windows.Controls;

namespace SupportWareII.Windows.Components
{
    /// <summary>
    /// 出力設定の編集用コントロールの共通規定</summary>
    public abstract class AbsEditControl : UserControl
    {
        #region イベント定義
        /// <summary>
        /// ValueChanged ルーティング イベント</summary>
        public static readonly RoutedEvent ValueChangedEvent =
            EventManager.RegisterRoutedEvent(
                "ValueChanged",
                RoutingStrategy.Bubble,
                typeof(RoutedEventHandler),
                typeof(AbsEditControl));

        /// <summary>
        /// 成績書ダイアログ用独自のイベント：値変更</summary>
        public event RoutedEventHandler ValueChanged
        {
            add
            {
                this.AddHandler(ValueChangedEvent, value);
            }
            remove
            {
                this.RemoveHandler(ValueChangedEvent, value);
            }
        }
        #endregion

        /// <summary>
        /// イベント発生メソッド
        /// </summary>
        public void RaiseValueChangedEvent()
        {
            // The args carry ValueChangedEvent, so RaiseEvent starts at this control, sets it as
            // the source and bubbles up through its ancestors.
            RoutedEventArgs oArgs = new RoutedEventArgs(ValueChangedEvent);
            this.RaiseEvent(oArgs);
        }

        #region イベントハンドラ
        /// <summary>
        /// 設定値を変更された時に呼ばれるイベントハンドラ
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">イベント引数</param>
        protected void CertificateControl_ValueChanged(object sender, RoutedEventArgs e)
        {
            // Re-raising here means a change deep inside a derived control reaches listeners as
            // this control's own ValueChanged.
            this.RaiseValueChangedEvent();
        }
        #endregion
    }
}
