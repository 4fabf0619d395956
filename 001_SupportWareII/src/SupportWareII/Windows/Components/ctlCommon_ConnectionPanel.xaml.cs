/*
 * Turns clicks on the panel's update and connect buttons into two bubbling routed events, so a
 * parent element can react without knowing the inner buttons. Each click handler builds a new
 * RoutedEventArgs that carries the matching event identifier and raises it from this control. The
 * events carry no data beyond their source, which is this panel.
 */
using System.Windows;
using System.Windows.Controls;

namespace SupportWareII.Windows.Components
{
    /// <summary>
    /// ctlCommon_ConnectionPanel.xaml の相互作用ロジック
    /// </summary>
    public partial class ctlCommon_ConnectionPanel : UserControl
    {
        #region 公開プロバティ

        /// <summary>
        /// 更新クリックイベント
        /// </summary>
        public static readonly RoutedEvent UpdateClickEvent = EventManager.RegisterRoutedEvent("Update", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ctlCommon_ConnectionPanel));

        /// <summary>
        /// 更新クリックイベント
        /// </summary>
        public event RoutedEventHandler UpdateClick
        {
            // This CLR event is only a wrapper over the routed event store. Handlers added here go
            // into the same list as handlers attached in XAML by routed event.
            add { AddHandler(UpdateClickEvent, value); }
            remove { RemoveHandler(UpdateClickEvent, value); }
        }

        /// <summary>
        /// 接続クリックイベント
        /// </summary>
        public static readonly RoutedEvent ConnectionClickEvent = EventManager.RegisterRoutedEvent("Connect", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ctlCommon_ConnectionPanel));

        /// <summary>
        /// 接続クリックイベント
        /// </summary>
        public event RoutedEventHandler ConnectionClick
        {
            // As with UpdateClick, adding or removing a handler here goes straight to the routed
            // event system, not to a private delegate field.
            add { AddHandler(ConnectionClickEvent, value); }
            remove { RemoveHandler(ConnectionClickEvent, value); }
        }
        #endregion

        #region コンストラクタ

        /// <summary>
        /// ctlCommon_ConnectionPanel
        /// </summary>
        public ctlCommon_ConnectionPanel()
        {
            this.InitializeComponent();
        }
        #endregion

        #region イベント

        /// <summary>
        /// 更新ボタンClick
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UpdateButton_Click(object sender, RoutedEventArgs e)
        {
            // 更新クリックイベント発火
            var sendMessageArgs = new RoutedEventArgs(ctlCommon_ConnectionPanel.UpdateClickEvent);
            // Because the routing strategy is Bubble, the event travels from this panel up through
            // its ancestors until some handler marks it Handled.
            this.RaiseEvent(sendMessageArgs);
        }

        /// <summary>
        /// 接続ボタンClick
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ConnectionButton_Click(object sender, RoutedEventArgs e)
        {
            // 接続クリックイベント発火
            var sendMessageArgs = new RoutedEventArgs(ctlCommon_ConnectionPanel.ConnectionClickEvent);
            // The original button's RoutedEventArgs is not forwarded. Handlers therefore see this
            // panel as the source, not the button that was pressed.
            this.RaiseEvent(sendMessageArgs);
        }
        #endregion
    }
}
