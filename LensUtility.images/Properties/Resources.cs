using System;
using System.Drawing;
using System.Windows;

namespace LensUtility.Images.Properties
{
    /// <summary>
    /// The images of this assembly that code reads as bitmaps. Views name the same PNGs by their
    /// pack URI, "/LensUtility.images;component/Resources/NAME.png".
    /// </summary>
    public class Resources
    {
        public static Bitmap icon_custom_button => Load("icon_custom_button");

        private static Bitmap Load(string name)
        {
            var uri = new Uri("/LensUtility.images;component/Resources/" + name + ".png", UriKind.Relative);
            using (var stream = Application.GetResourceStream(uri).Stream)
            {
                // Bitmap keeps reading its stream, so the image is copied before the stream closes.
                return new Bitmap(new Bitmap(stream));
            }
        }
    }
}
