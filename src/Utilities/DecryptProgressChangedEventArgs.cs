/*
 * Carries the percentage value passed to the decryption progress event.
 */
using System;

namespace LensUtility.Utilities
{
    class DecryptProgressChangedEventArgs : EventArgs
    {
        public int ProgressPercentage;
    }
}
