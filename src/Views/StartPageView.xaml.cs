/*
 * Code-behind for the start page that only loads its XAML-defined content.
 */
using System.Windows.Controls;

namespace LensUtility.Views
{
    /// <summary>
    /// StartPageView.xaml の相互作用ロジック
    /// </summary>
    public partial class StartPageView : UserControl
    {
        public StartPageView()
        {
            InitializeComponent();
        }
    }
}
