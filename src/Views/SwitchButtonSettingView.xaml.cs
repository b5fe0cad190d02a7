/*
 * Code-behind for the switch and button setting view: its constructor only loads the XAML markup.
 */
using System.Windows.Controls;

namespace LensUtility.Views
{
    /// <summary>
    /// SwitchButtonSettingView.xaml の相互作用ロジック
    /// </summary>
    public partial class SwitchButtonSettingView : UserControl
    {
        public SwitchButtonSettingView()
        {
            InitializeComponent();
        }
    }
}
