/*
 * Code-behind for the ring setting view: its constructor only loads the view's XAML markup.
 */
using System.Windows.Controls;

namespace LensUtility.Views
{
    /// <summary>
    /// RingSettingView.xaml の相互作用ロジック
    /// </summary>
    public partial class RingSettingView : UserControl
    {
        public RingSettingView()
        {
            InitializeComponent();
        }
    }
}
