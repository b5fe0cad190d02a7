/*
 * Handles an image with three clickable regions (switch, button and ring): a click opens a
 * settings menu through the view model, and hovering highlights that region here and on
 * AppViewModel.Current.Home. The view model comes from BasicInfoViewModel.Current, so every
 * instance shares one. Each leave handler clears the same targets its enter handler turned on.
 */
using LensUtility.ViewModels;
using System.Windows.Controls;
using System.Windows.Input;

namespace LensUtility.Views
{
    /// <summary>
    /// Interaction logic for HomeImageView.xaml
    /// </summary>
    public partial class HomeImageView : UserControl
    {
        public HomeImageView()
        {
            InitializeComponent();

            // Set after InitializeComponent; the casts in the handlers below expect this type.
            this.DataContext = BasicInfoViewModel.Current.HomeImageViewModel;

        }
        /// <summary>
        /// Passes only "Switch", "Button" and "Ring" on to the view model with the same flag; any
        /// other target string does nothing.
        /// </summary>
        public void Highlight(string target, bool isOn)
        {
            var vm = this.DataContext as HomeImageViewModel;
            
            if (target == "Switch")
            {
                if (isOn)
                {
                    vm.Highlight("Switch", true);
                }
                else
                {
                    vm.Highlight("Switch", false);
                }
            }
            else if (target == "Button")
            {
                if (isOn)
                {
                    vm.Highlight("Button", true);
                }
                else
                {
                    vm.Highlight("Button", false);
                }
            }
            else if (target == "Ring")
            {
                if (isOn)
                {
                    vm.Highlight("Ring", true);
                }
                else
                {
                    vm.Highlight("Ring", false);
                }
            }     
        }
        /// <summary>
        /// Clicking the switch opens CSW_CBT_SETTING regardless of the custom switch state count.
        /// </summary>
        private void Switch_MouseDown(object sender, MouseButtonEventArgs e)
        {
            
            var vm = this.DataContext as HomeImageViewModel;
            vm.SelectMenu(MenuId.CSW_CBT_SETTING);
        }

        private void Button_MouseDown(object sender, MouseButtonEventArgs e)
        {

            var vm = this.DataContext as HomeImageViewModel;
            // The menu depends on the number of custom switch states: a count of 0 opens
            // CBT_SETTING, and a count of 1 or more opens CSW_CBT_SETTING, the same menu the
            // switch opens.
            if (vm.CustomSwitchStateCount > 0)
            {
                vm.SelectMenu(MenuId.CSW_CBT_SETTING);
            }
            else
            {
                vm.SelectMenu(MenuId.CBT_SETTING);
            }
        }

        private void Ring_MouseDown(object sender, MouseButtonEventArgs e)
        {
            var vm = this.DataContext as HomeImageViewModel;
            vm.SelectMenu(MenuId.RING_SETTING);
        }


        /// <summary>
        /// Hovering the switch lights both the switch and the button here, but only the switch on
        /// Home.
        /// </summary>
        private void Switch_MouseEnter(object sender, MouseEventArgs e)
        {
            Highlight("Button", true);
            Highlight("Switch", true);
            AppViewModel.Current.Home.Highlight("Switch", true);
        }

        private void Switch_MouseLeave(object sender, MouseEventArgs e)
        {
            Highlight("Button", false);
            Highlight("Switch", false);
            AppViewModel.Current.Home.Highlight("Switch", false);
        }

        /// <summary>
        /// Unlike the switch hover, this lights both regions on Home as well as here.
        /// </summary>
        private void Button_MouseEnter(object sender, MouseEventArgs e)
        {
            Highlight("Button", true);
            Highlight("Switch", true);
            AppViewModel.Current.Home.Highlight("Switch", true);
            AppViewModel.Current.Home.Highlight("Button", true);
        }

        private void Button_MouseLeave(object sender, MouseEventArgs e)
        {
            Highlight("Button", false);
            Highlight("Switch", false);
            AppViewModel.Current.Home.Highlight("Switch", false);
            AppViewModel.Current.Home.Highlight("Button", false);
        }

        /// <summary>
        /// The ring is highlighted on its own, apart from the switch and button.
        /// </summary>
        private void Ring_MouseEnter(object sender, MouseEventArgs e)
        {
            Highlight("Ring", true);
            AppViewModel.Current.Home.Highlight("Ring", true);
        }

        private void Ring_MouseLeave(object sender, MouseEventArgs e)
        {
            Highlight("Ring", false);
            AppViewModel.Current.Home.Highlight("Ring", false);
        }
    }
}
