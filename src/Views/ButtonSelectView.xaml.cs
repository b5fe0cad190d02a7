/*
 * Code-behind for the button selection view: its constructor only loads the view's XAML markup.
 */
using System.Windows.Controls;

namespace LensUtility.Views
{
    /// <summary>
    /// ButtonSelectView.xaml の相互作用ロジック
    /// </summary>
    public partial class ButtonSelectView : UserControl
    {
        public ButtonSelectView()
        {
            InitializeComponent();
        }
    }
}
