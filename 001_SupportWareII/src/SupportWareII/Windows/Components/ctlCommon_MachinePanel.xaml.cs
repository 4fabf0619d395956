/*
 * Re-raises the inner panel button's click as a plain CLR Click event with this control as sender.
 * Owners can subscribe to the control without reaching into its XAML.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace SupportWareII.Windows.Components
{
    /// <summary>
    /// ctlCommon_MachinePanel.xaml の相互作用ロジック
    /// </summary>
    public partial class ctlCommon_MachinePanel : UserControl
    {
        #region イベント

        /// <summary>
        /// Clickイベント
        /// </summary>
        public event EventHandler<EventArgs> Click;

        /// <summary>
        /// ctlCommon_MachinePanel
        /// </summary>
        public ctlCommon_MachinePanel()
        {
            this.InitializeComponent();
        }

        #endregion

        #region イベント

        /// <summary>
        /// パネルボタンが押された時のイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Panel_Click(object sender, EventArgs e)
        {
            // The null check skips raising the event when nobody has subscribed. The original
            // EventArgs is passed on unchanged, while the sender is replaced with this control.
            if (this.Click != null)
            {
                this.Click(this, e);
            }
        }
        #endregion
    }
}
