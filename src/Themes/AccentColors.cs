/*
 * Reads the system accent color through native immersive-color calls and exposes it as a Color and
 * as a SolidColorBrush. The static constructor fills both once, and InitializeBrushes can be
 * called again to re-read the current accent.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Media;

namespace LensUtility.Themes
{
    public static class AccentColors
    {
        // Provide the solid color brush for accent color to be used  
        private static Color systemAccentColor;
        private static Brush systemAccentBrush;

        static AccentColors()
        {
            InitializeBrushes();
        }

        public static void InitializeBrushes()
        {
            systemAccentColor = GetColorByTypeName("ImmersiveSystemAccent");
            SystemAccentBrush = AccentColors.CreateBrush(systemAccentColor);
        }

        /// <summary>
        /// Looks up a named color in the user's current color set. The name is marshaled to an
        /// unmanaged UTF-16 string only for the type lookup and is freed right after it. An unknown
        /// name (type -1) falls back to DodgerBlue.
        /// </summary>
        public static Color GetColorByTypeName(string name)
        {
            // Normal or High Contrast
            int colorSetType = NativeMethods.GetImmersiveUserColorSetPreference(false, false);

            nint pName = Marshal.StringToHGlobalUni(name);
            int colorType = NativeMethods.GetImmersiveColorTypeFromName(pName);
            Marshal.FreeHGlobal(pName);
            if (colorType == -1)
                return Colors.DodgerBlue;

            var colorValue = NativeMethods.GetImmersiveColorFromColorSetEx(colorSetType, colorType, false, 0);

            // The native value holds red in the low byte and alpha in the high byte. On a
            // little-endian host, 0xFF112233 gives A=FF, R=33, G=22, B=11.
            byte[] bytes = BitConverter.GetBytes(colorValue);
            return Color.FromArgb(bytes[3], bytes[0], bytes[1], bytes[2]);
        }


        public static Brush SystemAccentBrush
        {
            get { return systemAccentBrush; }
            private set
            {
                if (!Object.Equals(systemAccentBrush, value))
                {

                    systemAccentBrush = value;
                }
            }
        }

        public static Color SystemAccentColor
        {
            get { return systemAccentColor; }
        }

        private static Brush CreateBrush(Color color)
        {
            return new SolidColorBrush(color);
        }
    }
}
