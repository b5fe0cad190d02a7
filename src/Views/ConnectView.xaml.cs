/*
 * Code-behind for the connection view: its constructor only loads the view's XAML markup.
 */
using System.Windows.Controls;

namespace LensUtility.Views
{
    /// <summary>
    /// ConnectView.xaml の相互作用ロジック
    /// </summary>
    public partial class ConnectView : UserControl
    {
        public ConnectView()
        {
            InitializeComponent();
        }
    }
}
