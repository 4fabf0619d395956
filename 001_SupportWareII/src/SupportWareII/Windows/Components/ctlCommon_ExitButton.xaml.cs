/*
 * Closes whichever window hosts this control when its button is clicked, so the same exit button
 * can be placed in any window.
 */
using System.Windows;
using System.Windows.Controls;

namespace SupportWareII.Windows.Components
{
    /// <summary>
    /// ctlCommon_ExitButton.xaml の相互作用ロジック
    /// </summary>
    public partial class ctlCommon_ExitButton : UserControl
    {
        #region コンストラクタ

        /// <summary>
        /// ctlCommon_ExitButton
        /// </summary>
        public ctlCommon_ExitButton()
        {
            InitializeComponent();
        }

        #endregion

        #region イベント

        /// <summary>
        /// MLangIconButton_Clickイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MLangIconButton_Click(object sender, RoutedEventArgs e)
        {
            // The host window is looked up at click time rather than stored, so the control closes
            // whatever window currently contains it.
            Window.GetWindow(this).Close();
        }

        #endregion
    }
}
