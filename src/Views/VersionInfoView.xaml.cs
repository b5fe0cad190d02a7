/*
 * Code-behind for the version screen, which swaps between three subviews and opens server
 * addresses. The license, personal-info and version subviews are shown one at a time, and the view
 * falls back to the version subview when it is hidden.
 */
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using LensUtility.Models;

namespace LensUtility.Views
{
    /// <summary>
    /// VersionInfoView.xaml の相互作用ロジック
    /// </summary>
    public partial class VersionInfoView : UserControl
    {
        public VersionInfoView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Passes the help address from ServerModel straight to Process.Start.
        /// </summary>
        private void OnlineHelp_Click(object sender, RoutedEventArgs e)
        {
            Process.Start(ServerModel.HelpPage);
        }
        private void Download_Click(object sender, RoutedEventArgs e)
        {
            Process.Start(ServerModel.DownloadSite);
        }
        /// <summary>
        /// Each subview handler sets all three visibilities, so exactly one subview is visible
        /// afterwards.
        /// </summary>
        private void LicenseButton_Click(object sender, RoutedEventArgs e)
        {
            licenseSubview.Visibility = Visibility.Visible;
            personalInfoSubview.Visibility = Visibility.Hidden;
            utilityVersionSubview.Visibility = Visibility.Hidden;
        }

        private void PersonalInfoButton_Click(object sender, RoutedEventArgs e)
        {
            licenseSubview.Visibility = Visibility.Hidden;
            personalInfoSubview.Visibility = Visibility.Visible;
            utilityVersionSubview.Visibility = Visibility.Hidden;
        }

        private void ReturnButton_Click(object sender, RoutedEventArgs e)
        {
            licenseSubview.Visibility = Visibility.Hidden;
            personalInfoSubview.Visibility = Visibility.Hidden;
            utilityVersionSubview.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Opens ServerModel.PersonalInformation and does not read the link's e.Uri.
        /// </summary>
        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            Process.Start(ServerModel.PersonalInformation);
        }

        /// <summary>
        /// Acts only on a visible-to-hidden change, with the boxed bool values cast to compare
        /// them. Reopening the screen then starts on the version subview.
        /// </summary>
        private void UserControl_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if((bool?)e.OldValue == true && (bool?)e.NewValue == false )
            {
                licenseSubview.Visibility = Visibility.Hidden;
                personalInfoSubview.Visibility = Visibility.Hidden;
                utilityVersionSubview.Visibility = Visibility.Visible;
            }
        }
    }
}
