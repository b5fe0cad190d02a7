/*
 * Code-behind for the function description view: its constructor does nothing but load the XAML
 * markup.
 */
using System.Windows.Controls;

namespace LensUtility.Views
{
    /// <summary>
    /// FunctionDescriptionView.xaml の相互作用ロジック
    /// </summary>
    public partial class FunctionDescriptionView : UserControl
    {
        public FunctionDescriptionView()
        {
            InitializeComponent();
        }
    }
}
