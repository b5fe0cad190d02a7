/*
 * Code-behind for the settings popup view: its constructor only loads the view's XAML markup.
 */
using System.Windows.Controls;

namespace LensUtility.Views
{
    /// <summary>
    /// SettingPopupView.xaml の相互作用ロジック
    /// </summary>
    public partial class SettingPopupView : UserControl
    {
        public SettingPopupView()
        {
            InitializeComponent();
        }
    }
}
