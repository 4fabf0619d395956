/*
 * Lets the user choose between a standard and a profile-only file type with two radio buttons, and
 * reports each newly checked button through SelectedFileTypeChanged. SetFileType adapts the
 * choices to a measurement's type string: roll circle waviness data is forced to the standard type
 * with profile-only disabled, while any other type makes profile-only selectable again.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Brasanor.Zalvinia.MultiLanguage;
using SupportWareII.Result.Data;
using Brasanor.Zalvinia.Attributes;

namespace SupportWareII.Windows.Components
{
    /// <summary>
    /// ctlCertificate_FileType.xaml の相互作用ロジック
    /// </summary>
    public partial class ctlCertificate_FileType : AbsEditControl
    {
        public ctlCertificate_FileType()
        {
            InitializeComponent();
        }

        #region EditControl members

        /// <summary>
        /// Raised with the checked radio button as sender and the original routed event args.
        /// </summary>
        public event EventHandler SelectedFileTypeChanged;

        #endregion

        #region Events

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
        }

        private void rboStandard_Checked(object sender, RoutedEventArgs e)
        {
            var rboButton = (MLangRadioButton)sender;
            // Proceeds only when IsChecked is true; a null or false state returns without raising
            // SelectedFileTypeChanged.
            if (!rboButton.IsChecked.HasValue || !rboButton.IsChecked.Value) return;

            if (SelectedFileTypeChanged != null)
                SelectedFileTypeChanged(sender, e);
        }

        private void rboProfileOnly_Checked(object sender, RoutedEventArgs e)
        {
            var rboButton = (MLangRadioButton)sender;
            if (!rboButton.IsChecked.HasValue || !rboButton.IsChecked.Value) return;

            if (SelectedFileTypeChanged != null)
                SelectedFileTypeChanged(sender, e);
        }

        #endregion

        #region Methods

        public void SetFileType(Result.Data.DataMember.MeasDataInfo oDataMeasInfo)
        {
            // MeasType is a string, so it is compared with the string forms of both the current
            // and the old waviness enum values.
            if (oDataMeasInfo.MeasTypeEtc.MeasType == EnumExtention.ToStringEnum(E_MeasType.RollCircleWaviness) ||
                oDataMeasInfo.MeasTypeEtc.MeasType == EnumExtention.ToStringEnum(E_MeasType.RollCircleWaviness_old))
            {
                rdbStandard.IsChecked = true;
                rdbProfileOnly.IsEnabled = false;
            }
            else
            {
                // Only re-enables the option; whichever button is currently checked stays checked.
                rdbProfileOnly.IsEnabled = true;
            }
        }

        #endregion
    }
}
