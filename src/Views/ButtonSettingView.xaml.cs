/*
 * Code-behind for the button setting view: its constructor does nothing but load the XAML markup.
 */
using System.Windows.Controls;

namespace LensUtility.Views
{
    /// <summary>
    /// ButtonSettingView.xaml の相互作用ロジック
    /// </summary>
    public partial class ButtonSettingView : UserControl
    {
        public ButtonSettingView()
        {
            InitializeComponent();
        }
    }
}
