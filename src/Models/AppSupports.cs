/*
 * Static feature flags, both on; as mutable fields, any code can switch them.
 */
namespace LensUtility.Models
{
    internal class AppSupports
    {
        // タイムラプスが使用可能
        public static bool timeLapse = true;

        // Infボタンを可変設定出来る
        public static bool infLockAdjustable = true;
    }
}
