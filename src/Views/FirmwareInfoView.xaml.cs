using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using LensUtility.Models;

namespace LensUtility.Views
{
    /// <summary>
    /// FirmwareInfoView.xaml の相互作用ロジック
    /// </summary>
    public partial class FirmwareInfoView : UserControl
    {
        public FirmwareInfoView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Opens the page of the connected lens's firmware, which tells what the update changes.
        /// </summary>
        private void ContentConfirmation_Click(object sender, RoutedEventArgs e)
        {
            Process.Start(ServerModel.FWUpdatePage);
        }
    }
}
