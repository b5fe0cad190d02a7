/*
 * Binds three Uxtheme.dll exports by ordinal, since each EntryPoint is a "#" number rather than a
 * name.
 */
using System.Runtime.InteropServices;

namespace LensUtility.Themes
{
    internal static class NativeMethods
    {
        [DllImport("Uxtheme.dll", SetLastError = true, CharSet = CharSet.Auto, EntryPoint = "#95")]
        public static extern int GetImmersiveColorFromColorSetEx(int dwImmersiveColorSet, int dwImmersiveColorType, bool bIgnoreHighContrast, int dwHighContrastCacheMode);

        /// <summary>
        /// The name is a raw pointer, so CharSet does no marshalling; the caller supplies and frees
        /// the native string.
        /// </summary>
        [DllImport("Uxtheme.dll", SetLastError = true, CharSet = CharSet.Auto, EntryPoint = "#96")]
        public static extern int GetImmersiveColorTypeFromName(nint pName);

        [DllImport("Uxtheme.dll", SetLastError = true, CharSet = CharSet.Auto, EntryPoint = "#98")]
        public static extern int GetImmersiveUserColorSetPreference(bool bForceCheckRegistry, bool bSkipCheckOnFail);
    }
}
