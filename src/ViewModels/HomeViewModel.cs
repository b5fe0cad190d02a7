/*
 * Keeps one lit flag for each home-list entry (switch, button, ring and adjust). Highlight sets a
 * flag by its target name and raises change only for that entry's background, which reads the
 * hover brush while lit and Transparent otherwise.
 */
using LensUtility.Frameworks;
using System.Windows.Media;

namespace LensUtility.ViewModels
{
    /// <summary>
    /// The entries of the home page's list, lit with the menu's hover brush while the pointer is
    /// over the entry or over its part of the lens picture.
    /// </summary>
    class HomeViewModel : ViewModelBase
    {
        /// <summary>
        /// All four flags start false, so every entry is transparent until Highlight turns one on.
        /// </summary>
        private bool switchHighlight;
        private bool buttonHighlight;
        private bool ringHighlight;
        private bool adjustHighlight;

        public Brush SwitchBackground => EntryBrush(switchHighlight);
        public Brush ButtonBackground => EntryBrush(buttonHighlight);
        public Brush RingBackground => EntryBrush(ringHighlight);
        public Brush AdjustBackground => EntryBrush(adjustHighlight);

        private static Brush EntryBrush(bool lit) => lit ? UtilityBrushes.HoverBackground : Brushes.Transparent;

        /// <summary>
        /// Target names are case-sensitive, so an unmatched name such as "adjust" changes nothing
        /// and raises no event.
        /// </summary>
        public void Highlight(string target, bool on)
        {
            switch (target)
            {
                case "Switch":
                    switchHighlight = on;
                    RaisePropertyChanged(nameof(SwitchBackground));
                    break;
                case "Button":
                    buttonHighlight = on;
                    RaisePropertyChanged(nameof(ButtonBackground));
                    break;
                case "Ring":
                    ringHighlight = on;
                    RaisePropertyChanged(nameof(RingBackground));
                    break;
                // HomeImageViewModel.Highlight has no Adjust case, so this name lights only the
                // list entry.
                case "Adjust":
                    adjustHighlight = on;
                    RaisePropertyChanged(nameof(AdjustBackground));
                    break;
            }
        }
    }
}
