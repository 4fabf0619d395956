/*
 * A multilingual checkbox that carries three curve-selection tags (curve type, curve string, data
 * or character) as plain settable properties.
 */
using System.Windows;
using System.Windows.Controls;
using SupportWareII.Result.Data;

namespace SupportWareII.Windows.Components
{
    /// <summary>
    /// CurveInfo用の指定チェックボックス
    /// </summary>
    public class CheckBox_CurveInfo : MLangCheckBox
    {
        public E_CurveType CurveType { get; set; }

        public E_CurveString CurveString { get; set; }

        public E_DataOrChara DataOrChara { get; set; }

        #region constructor
        /// <summary>
        /// Overriding the default style key makes WPF look for a style keyed by this type rather
        /// than the base checkbox style.
        /// </summary>
        static CheckBox_CurveInfo()
        {
            DefaultStyleKeyProperty.OverrideMetadata(
                typeof(CheckBox_CurveInfo),
                new FrameworkPropertyMetadata(typeof(CheckBox_CurveInfo)));
        }
        public CheckBox_CurveInfo() { }
        #endregion
    }
}
