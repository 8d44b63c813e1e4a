/*
 * Tests Utility's isolated-storage picture helpers: saving with a "TMB_" thumbnail, loading back,
 * RotateImage, CreateFiles and BitmapToStream. Dispose removes every name containing "utility_",
 * which also covers the thumbnails.
 */
using System;
using System.IO;
using System.IO.IsolatedStorage;
using System.Windows.Media.Imaging;
using Gartenor.Controls;
using Xunit;

namespace Gartenor.Controls.Tests
{
    public class UtilityTests : IDisposable
    {
        public void Dispose()
        {
            Pictures.Delete("*utility_*");
        }

        private static void AssertStored(string name, int width, int height)
        {
            WriteableBitmap stored = Utility.LoadImage(name);
            Assert.Equal(new[] { width, height }, new[] { stored.PixelWidth, stored.PixelHeight });
        }

        /// <summary>
        /// The shorter side goes to 400. For 1600x1200, 400/1200 gives 533.3 by 400, expected as
        /// 533x400, and its fifth, about 106.6 by 80, as 107x80. With rotate set, the sides are
        /// swapped.
        /// </summary>
        [Theory]
        [InlineData(1600, 1200, false, 533, 400, 107, 80)]
        [InlineData(1600, 1200, true, 400, 533, 80, 107)]
        [InlineData(1200, 1600, false, 400, 533, 80, 107)]
        public void SaveImageStoresTheShorterSideAt400PxAndAFifthSizeThumbnail(int width, int height, bool rotate, int savedWidth, int savedHeight, int thumbWidth, int thumbHeight)
        {
            WriteableBitmap saved = Utility.SaveImage("utility_save.jpg", new MemoryStream(Pictures.Jpeg(width, height)), rotate);

            Assert.Equal(new[] { savedWidth, savedHeight }, new[] { saved.PixelWidth, saved.PixelHeight });
            AssertStored("utility_save.jpg", savedWidth, savedHeight);
            AssertStored("TMB_utility_save.jpg", thumbWidth, thumbHeight);
        }

        [Fact]
        public void LoadsReadBackWhatWasStoredAndNullForAMissingName()
        {
            Utility.SaveImage("utility_load.jpg", new MemoryStream(Pictures.Jpeg(800, 600)), false);
            byte[] file = Utility.LoadImageByte("utility_load.jpg");
            MemoryStream copy = new MemoryStream();
            using (IsolatedStorageFileStream stream = Utility.LoadImageStream("utility_load.jpg"))
            {
                stream.CopyTo(copy);
            }

            // A stored 800x600 picture reads back at 533x400, and the byte array and the stream
            // give the same file.
            AssertStored("utility_load.jpg", 533, 400);
            Assert.NotEmpty(file);
            Assert.Equal(file, copy.ToArray());
            // A missing name gives null from each loader, not an exception.
            Assert.Null(Utility.LoadImage("utility_missing.jpg"));
            Assert.Null(Utility.LoadImageByte("utility_missing.jpg"));
            Assert.Null(Utility.LoadImageStream("utility_missing.jpg"));
        }

        [Fact]
        public void RotateImageReplacesTheFileWithTheTurnedPictureAndItsThumbnail()
        {
            Utility.SaveImage("utility_rotate.jpg", new MemoryStream(Pictures.Jpeg(800, 600)), false);

            // RotateImage stores the given bitmap turned and unscaled over the saved file. 60x30
            // becomes 30x60, with a 6x12 thumbnail, though the file held 533x400.
            WriteableBitmap turned = Utility.RotateImage(new WriteableBitmap(60, 30), "utility_rotate.jpg");

            Assert.Equal(new[] { 30, 60 }, new[] { turned.PixelWidth, turned.PixelHeight });
            AssertStored("utility_rotate.jpg", 30, 60);
            AssertStored("TMB_utility_rotate.jpg", 6, 12);
        }

        [Fact]
        public void CreateFilesCopiesAPackagedPictureAndItsThumbnail()
        {
            // The stub's GetResourceStream reads packaged files from the application's base
            // folder, so the picture is written there and removed in finally.
            string packaged = Path.Combine(AppContext.BaseDirectory, "utility_packaged.jpg");
            File.WriteAllBytes(packaged, Pictures.Jpeg(100, 50));
            try
            {
                Utility.CreateFiles("utility_created.jpg", "utility_packaged.jpg");
            }
            finally
            {
                File.Delete(packaged);
            }

            // The copy keeps its 100x50 size; only the thumbnail is scaled, to a fifth.
            AssertStored("utility_created.jpg", 100, 50);
            AssertStored("TMB_utility_created.jpg", 20, 10);
        }

        [Fact]
        public void BitmapToStreamGivesFourBytesAPixel()
        {
            BitmapImage picture = new BitmapImage();
            picture.SetSource(new MemoryStream(Pictures.Jpeg(3, 2)));

            // A 3x2 picture has 6 pixels at four bytes each, which gives 24 bytes.
            Assert.Equal(24, Utility.BitmapToStream(picture).Length);
        }
    }
}
