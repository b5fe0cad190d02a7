/*
 * Code-behind for the adjustment view: its constructor only loads the view's XAML markup.
 */
using System.Windows.Controls;

namespace LensUtility.Views
{
    /// <summary>
    /// AdjustmentView.xaml の相互作用ロジック
    /// </summary>
    public partial class AdjustmentView : UserControl
    {
        public AdjustmentView()
        {
            InitializeComponent();
        }
    }
}
