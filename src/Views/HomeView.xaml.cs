/*
 * Code-behind for the home screen that forwards clicks and mouse hovers to the AppViewModel held
 * in DataContext. Each click handler sets SelectedMenu to a fixed MenuId. Each hover pair calls
 * Highlight on the view model's Home with a part name, passing true on enter and false on leave.
 * For Switch, Button and Ring it also calls Highlight on the homeImageView control.
 */
using System.Windows.Controls;
using LensUtility.ViewModels;

namespace LensUtility.Views
{
    /// <summary>
    /// HomeView.xaml の相互作用ロジック
    /// </summary>
    public partial class HomeView : UserControl
    {
        public HomeView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Every handler here needs DataContext to be an AppViewModel; if it is not, the as-cast
        /// yields null and the member access throws.
        /// </summary>
        private void SwitchSettingButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            (DataContext as AppViewModel).SelectedMenu = MenuId.CSW_CBT_SETTING;
        }
        private void ButtonSettingButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            (DataContext as AppViewModel).SelectedMenu = MenuId.CBT_SETTING;
        }

        private void RingSettingButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            (DataContext as AppViewModel).SelectedMenu = MenuId.RING_SETTING;
        }

        private void AdjustSettingButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            (DataContext as AppViewModel).SelectedMenu = MenuId.ADJUSTMENT;
        }

        /// <summary>
        /// Hovering Switch marks only Switch in the view model, but lights both the Switch and
        /// Button parts on the image.
        /// </summary>
        private void Switch_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            (DataContext as AppViewModel).Home.Highlight("Switch", true);
            homeImageView.Highlight("Switch", true);
            homeImageView.Highlight("Button", true);
        }

        /// <summary>
        /// Clears the same two image parts the enter handler set, so the image is not left with
        /// Button lit.
        /// </summary>
        private void Switch_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            (DataContext as AppViewModel).Home.Highlight("Switch", false);
            homeImageView.Highlight("Switch", false);
            homeImageView.Highlight("Button", false);
        }

        private void Button_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            (DataContext as AppViewModel).Home.Highlight("Button", true);
            homeImageView.Highlight("Button", true);
        }

        private void Button_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            (DataContext as AppViewModel).Home.Highlight("Button", false);
            homeImageView.Highlight("Button", false);
        }

        private void Ring_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            (DataContext as AppViewModel).Home.Highlight("Ring", true);
            homeImageView.Highlight("Ring", true);
        }

        private void Ring_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            (DataContext as AppViewModel).Home.Highlight("Ring", false);
            homeImageView.Highlight("Ring", false);
        }

        /// <summary>
        /// Adjust has no image part, so only the view model is told.
        /// </summary>
        private void Adjust_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            (DataContext as AppViewModel).Home.Highlight("Adjust", true);
        }

        private void Adjust_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            (DataContext as AppViewModel).Home.Highlight("Adjust", false);
        }
    }
}
