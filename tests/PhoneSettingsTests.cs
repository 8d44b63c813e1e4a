/*
 * Tests the paths that read the stub phone's settings: SelectPhoto with the camera task, the
 * chooser task and a cancel, and GetPictureFromName searching the picture library. xUnit builds a
 * new instance per test, so each test gets its own temporary folder. Dispose then clears the
 * settings, deletes the folder and removes the stored photos.
 */
using System;
using System.IO;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using Gartenor.Controls;
using Xunit;

namespace Gartenor.Controls.Tests
{
    /// <summary>The tests that set the phone's settings; one class, so they do not run in parallel.</summary>
    public class PhoneSettingsTests : IDisposable
    {
        private readonly DirectoryInfo folder = Directory.CreateTempSubdirectory();

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("PHONE_CAMERA_PHOTO", null);
            Environment.SetEnvironmentVariable("PHONE_CHOSEN_PHOTO", null);
            Environment.SetEnvironmentVariable("PHONE_PICTURES", null);
            folder.Delete(true);
            // SelectPhoto's stored names end in "_ANT.jpg", and the pattern also matches their
            // "TMB_" thumbnails.
            Pictures.Delete("*_ANT.jpg");
        }

        private static int[] Size(WriteableBitmap bitmap)
        {
            return new[] { bitmap.PixelWidth, bitmap.PixelHeight };
        }

        [Fact]
        public void SelectPhotoStoresTheTakenOrPickedPhotoAndACancelKeepsTheLast()
        {
            string photo = Path.Combine(folder.FullName, "photo.jpg");
            File.WriteAllBytes(photo, Pictures.Jpeg(1600, 1200));
            SelectPhoto select = new SelectPhoto();
            int selected = 0;
            select.OnPhotoSelected += (sender, e) => selected++;
            select.SetText("Camera", "Gallery");
            Assert.Equal("Camera", ((TextBlock)select.FindName("txtCamera")).Text);
            Assert.Equal("Gallery", ((TextBlock)select.FindName("txtMedia")).Text);

            Environment.SetEnvironmentVariable("PHONE_CAMERA_PHOTO", photo);
            ((Image)select.FindName("imageCamera")).RaiseManipulationStarted();
            Assert.True(select.SelectOK);
            Assert.EndsWith("_ANT.jpg", select.PathFoto);
            // The 1600x1200 camera photo is stored with its sides swapped and its shorter side at
            // 400. 1200x1600 times 400/1200 gives 400x533, and the thumbnail is a fifth of that,
            // 80x107.
            Assert.Equal(new[] { 400, 533 }, Size(select.PictureImg));
            Assert.Equal(new[] { 400, 533 }, Size(Utility.LoadImage(select.PathFoto)));
            // PathFoto is a bare storage name, so the thumbnail's name is "TMB_" before it.
            Assert.Equal(new[] { 80, 107 }, Size(Utility.LoadImage("TMB_" + select.PathFoto)));
            Assert.Equal(1, selected);

            Environment.SetEnvironmentVariable("PHONE_CHOSEN_PHOTO", photo);
            ((Image)select.FindName("imagePhoto")).RaiseManipulationStarted();
            // A picked photo keeps its orientation: 1600x1200 becomes 533x400.
            Assert.Equal(new[] { 533, 400 }, Size(Utility.LoadImage(select.PathFoto)));
            Assert.Equal(2, selected);

            string path = select.PathFoto;
            WriteableBitmap picture = select.PictureImg;
            // With the setting unset, the chooser completes as cancelled: SelectOK turns false,
            // but the path, the bitmap and the event count stay.
            Environment.SetEnvironmentVariable("PHONE_CHOSEN_PHOTO", null);
            ((Image)select.FindName("imagePhoto")).RaiseManipulationStarted();
            Assert.False(select.SelectOK);
            Assert.Equal(path, select.PathFoto);
            Assert.Same(picture, select.PictureImg);
            Assert.Equal(2, selected);
        }

        [Fact]
        public void GetPictureFromNameFindsTheExactNameOnly()
        {
            Directory.CreateDirectory(Path.Combine(folder.FullName, "Saved Pictures"));
            File.WriteAllBytes(Path.Combine(folder.FullName, "Beach.jpg"), Pictures.Jpeg(8, 8));
            // The stub's library goes by extension only, so JPEG bytes under a .png name count as
            // a picture.
            File.WriteAllBytes(Path.Combine(folder.FullName, "Saved Pictures", "Cat.png"), Pictures.Jpeg(8, 8));
            Environment.SetEnvironmentVariable("PHONE_PICTURES", folder.FullName);
            TextWriter console = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            try
            {
                Assert.Equal("Cat.png", Utility.GetPictureFromName("Cat.png").Name);
                // The file is named "Beach.jpg", so the lookup is case-sensitive.
                Assert.Null(Utility.GetPictureFromName("beach.jpg"));
            }
            finally
            {
                // Restored in finally, so a failed assertion does not leave Console redirected for
                // later tests.
                Console.SetOut(console);
            }
            // Only the missed lookup writes a line; the library holds two files, one of them under
            // Saved Pictures.
            Assert.Equal("beach.jpg False 2 1" + Environment.NewLine, output.ToString());
        }
    }
}
