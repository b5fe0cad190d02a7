/*
 * Code-behind for the button function selection view: its constructor does nothing but load the
 * XAML markup.
 */
using System.Windows.Controls;

namespace LensUtility.Views
{
    /// <summary>
    /// ButtonFunctionSelectView.xaml の相互作用ロジック
    /// </summary>
    public partial class ButtonFunctionSelectView : UserControl
    {
        public ButtonFunctionSelectView()
        {
            InitializeComponent();
        }
    }
}
