using LensUtility.Frameworks;
using System.Windows;
using System.Windows.Media;

namespace LensUtility.ViewModels
{
    /// <summary>
    /// The lens picture on the home page: which parts the attached lens has, and which part is lit
    /// while the pointer is over it or over its entry in the list.
    /// </summary>
    class HomeImageViewModel : ViewModelBase
    {
        /// <summary>
        /// The lens shape with the custom controls it carries, chosen from the ROM by
        /// BasicInfoViewModel.
        /// </summary>
        public enum LensClassification
        {
            Zoom_Front_Ring_Switch_Button,
            Zoom_Front_Ring_Button,
            Zoom_Front_Ring_Nothing,
            Zoom_Back_Ring_Switch_Button,
            Zoom_Back_Ring_Button,
            Zoom_Back_Ring_Nothing,
            Single_Switch_Button,
            Single_Button,
            Single_Nothing
        }

        private bool switchHighlight;
        private bool buttonHighlight;
        private bool ringHighlight;

        public LensClassification LensClass { get; set; }
        public int CustomButtonCount { get; set; }
        public int CustomSwitchStateCount { get; set; }

        public Visibility SwitchVisibility => ToVisibility(HasSwitch);

        /// <summary>
        /// A lens with a switch has its buttons too, so the button part is shown for both kinds.
        /// </summary>
        public Visibility ButtonVisibility => ToVisibility(HasSwitch
            || LensClass == LensClassification.Zoom_Front_Ring_Button
            || LensClass == LensClassification.Zoom_Back_Ring_Button
            || LensClass == LensClassification.Single_Button);

        public Visibility RingVisibility => Visibility.Visible;

        public Brush SwitchBrush => PartBrush(switchHighlight);
        public Brush ButtonBrush => PartBrush(buttonHighlight);
        public Brush RingBrush => PartBrush(ringHighlight);

        private bool HasSwitch => LensClass == LensClassification.Zoom_Front_Ring_Switch_Button
            || LensClass == LensClassification.Zoom_Back_Ring_Switch_Button
            || LensClass == LensClassification.Single_Switch_Button;

        private static Brush PartBrush(bool lit) => lit ? UtilityBrushes.AccentColor : Brushes.Gray;

        /// <summary>
        /// Re-reads the parts after LensClass and the counts have been set from a new ROM.
        /// </summary>
        public void Update()
        {
            RaisePropertyChanged(nameof(LensClass));
            RaisePropertyChanged(nameof(SwitchVisibility));
            RaisePropertyChanged(nameof(ButtonVisibility));
            RaisePropertyChanged(nameof(RingVisibility));
        }

        public void Highlight(string target, bool on)
        {
            switch (target)
            {
                case "Switch":
                    switchHighlight = on;
                    RaisePropertyChanged(nameof(SwitchBrush));
                    break;
                case "Button":
                    buttonHighlight = on;
                    RaisePropertyChanged(nameof(ButtonBrush));
                    break;
                case "Ring":
                    ringHighlight = on;
                    RaisePropertyChanged(nameof(RingBrush));
                    break;
            }
        }

        public void SelectMenu(MenuId id)
        {
            AppViewModel.Current.SelectedMenu = id;
        }
    }
}
