/*
 * Code-behind for the AF limit view: its constructor only loads the view's XAML markup.
 */
using System.Windows.Controls;

namespace LensUtility.Views
{
    /// <summary>
    /// AFLimitView.xaml の相互作用ロジック
    /// </summary>
    public partial class AFLimitView : UserControl
    {
        public AFLimitView()
        {
            InitializeComponent();
        }
    }
}
