/*
 * Plays the host for the library's controls and picture helpers from a console. It touches star
 * images of a Rating and a RatingSmall, sorts a SortableObservableCollection and has SelectPhoto
 * run the camera and then the gallery. It then passes the stored photo through Utility's load,
 * rotate and stream helpers. The photo steps depend on the PHONE_CAMERA_PHOTO, PHONE_CHOSEN_PHOTO
 * and PHONE_PICTURES settings that the stubs read; when these are unset, both tasks complete as
 * cancelled.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using Gartenor.Controls;
using Microsoft.Xna.Framework.Media;

namespace Gartenor.Controls.Example
{
    /// <summary>
    /// Does the host's part: creates the controls, touches them as a finger would, and prints what happened.
    /// </summary>
    public class Program
    {
        /// <summary>
        /// The control's loaded view holds these names, and the stub routes the touch from the
        /// image up through its parents.
        /// </summary>
        private static void Touch(FrameworkElement control, string name)
        {
            ((Image)control.FindName(name)).RaiseManipulationStarted();
        }

        private static string Overlays(FrameworkElement control)
        {
            // Lists the indexes of the visible overlays image0g to image9g; the tests expect a
            // Rating touched at image3 to show "0 1 2 3".
            return string.Join(" ", Enumerable.Range(0, 10).Where(n => ((Image)control.FindName("image" + n + "g")).Visibility == Visibility.Visible));
        }

        private static string Size(BitmapSource bitmap)
        {
            return bitmap.PixelWidth + "x" + bitmap.PixelHeight;
        }

        public static void Main(string[] args)
        {
            Rating rating = new Rating();
            RatingSmall small = new RatingSmall();
            foreach (string image in new[] { "image2", "image7" })
            {
                Touch(rating, image);
                Touch(small, image);
                Console.WriteLine("Rating {0} shows {1}; RatingSmall {2} shows {3}", rating.Rate, Overlays(rating), small.Rate, Overlays(small));
            }

            SortableObservableCollection<string> fruit = new SortableObservableCollection<string> { "pear", "apple", "fig" };
            fruit.Sort();
            Console.WriteLine("Sorted: " + string.Join(", ", fruit));

            SelectPhoto select = new SelectPhoto();
            select.SetText("Camera", "Gallery");
            foreach (string image in new[] { "imageCamera", "imagePhoto" })
            {
                Touch(select, image);
                // A cancel leaves PictureImg as it was, which may be unset, so its size is read
                // only when SelectOK is true.
                Console.WriteLine("{0}: SelectOK {1}, PathFoto {2}, {3}", image, select.SelectOK, select.PathFoto, select.SelectOK ? Size(select.PictureImg) : "cancelled");
            }

            if (select.PathFoto != null)
            {
                WriteableBitmap stored = Utility.LoadImage(select.PathFoto);
                Console.WriteLine("LoadImage {0}, LoadImageByte {1} bytes", Size(stored), Utility.LoadImageByte(select.PathFoto).Length);
                // The tests expect RotateImage to swap width and height, and BitmapToStream to
                // give four bytes a pixel, so 533x400 gives 852800.
                WriteableBitmap turned = Utility.RotateImage(stored, select.PathFoto);
                Console.WriteLine("RotateImage {0}, BitmapToStream {1} bytes", Size(turned), Utility.BitmapToStream(turned).Length);
            }

            Utility.CreateFiles("Placeholder.jpg", "Placeholder.png");
            Console.WriteLine("CreateFiles: Placeholder.jpg " + Size(Utility.LoadImage("Placeholder.jpg")));

            if (args.Length > 0)
            {
                Picture picture = Utility.GetPictureFromName(args[0]);
                Console.WriteLine("GetPictureFromName: " + (picture != null ? picture.Name : "not found"));
            }
        }
    }
}
