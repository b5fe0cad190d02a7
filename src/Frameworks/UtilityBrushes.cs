/*
 * Lazily created brushes for UI states. Each is built on first access and the same instance is
 * returned afterwards. The three background brushes are fixed colours; the accent brush is taken
 * from the theme's system accent brush.
 */
using LensUtility.Themes;
using System.Windows.Media;

namespace LensUtility.Frameworks
{
    class UtilityBrushes
    {
        private static Brush hoverBackground;
        public static Brush HoverBackground
        {
            get
            {
                if (hoverBackground == null)
                {
                    // A grey brush at alpha 64 of 255, roughly 25 percent opaque.
                    hoverBackground = new SolidColorBrush(Color.FromArgb(64, 128, 128, 128));
                }
                return hoverBackground;
            }
        }

        private static Brush selectedBackground;
        public static Brush SelectedBackground
        {
            get
            {
                if (selectedBackground == null)
                {
                    // The same grey at alpha 128, roughly 50 percent opaque, so it looks stronger
                    // than the hover background.
                    selectedBackground = new SolidColorBrush(Color.FromArgb(128, 128, 128, 128));
                }
                return selectedBackground;
            }
        }

        private static Brush primaryBackground;
        public static Brush PrimaryBackground
        {
            get
            {
                if (primaryBackground == null)
                {
                    // Fully opaque white.
                    primaryBackground = new SolidColorBrush(Color.FromArgb(255, 255, 255, 255));
                }
                return primaryBackground;
            }
        }

        private static Brush accentColor;
        public static Brush AccentColor
        {
            get
            {
                if (accentColor == null)
                {
                    // Captured once. A later change to what SystemAccentBrush returns does not
                    // reach this cached reference.
                    accentColor = AccentColors.SystemAccentBrush;
                }
                return accentColor;
            }
        }
    }
}
