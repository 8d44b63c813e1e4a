/*
 * Reads, writes and resizes JPEG images in the application's isolated storage, and finds
 * media-library pictures by name. RotateImage, CreateFiles and SaveImage first delete any file
 * already at the target path. They then write the main JPEG at quality 85 and a thumbnail one
 * fifth of its width and height. The thumbnail is named by putting "TMB_" in front of the whole
 * path, so "dir/a.jpg" becomes "TMB_dir/a.jpg". The load methods return null when the file does
 * not exist.
 */
using System;
using System.Windows;
using Microsoft.Xna.Framework.Media;
using System.IO;
using Microsoft.Phone;
using System.Windows.Media.Imaging;
using System.IO.IsolatedStorage;
using System.Windows.Resources;
using Microsoft.Phone.Tasks;

namespace Gartenor.Controls  
{
    public class Utility
    {

        /// <summary>
        /// Walks the whole media library and returns the first picture whose name matches exactly,
        /// using ordinary string equality, which is case-sensitive.
        /// </summary>
        public static Picture GetPictureFromName(string Nome)
        {
            MediaLibrary lm = new MediaLibrary();

            foreach (Picture item in lm.Pictures)
            {
                if (item.Name == Nome)
                {
                    return item;
                }
            }

            // With no match it shows a message box with the name, the library's disposed flag and
            // its picture counts, then returns null, so callers must handle null.
            MessageBox.Show(Nome + " " + lm.IsDisposed.ToString() + " " + lm.Pictures.Count.ToString() + " " + lm.SavedPictures.Count.ToString());
            return null;

        }

        /// <summary>
        /// Decodes the stored JPEG into a WriteableBitmap with PictureDecoder and closes the file
        /// once decoding has finished.
        /// </summary>
        public static WriteableBitmap LoadImage(string tempJPEG)
        {
            IsolatedStorageFile isf = IsolatedStorageFile.GetUserStoreForApplication();

            if (!isf.FileExists(tempJPEG))
            {
                return null;
            }

            IsolatedStorageFileStream fileStream = isf.OpenFile(tempJPEG, FileMode.Open);
            if (fileStream == null)
                return null;

            var bitmap = PictureDecoder.DecodeJpeg(fileStream);
            fileStream.Close();

            return bitmap;
        }
        
        public static byte[] LoadImageByte(string tempJPEG)
        {
            IsolatedStorageFile isf = IsolatedStorageFile.GetUserStoreForApplication();

            if (!isf.FileExists(tempJPEG))
            {
                return null;
            }

            IsolatedStorageFileStream fileStream = isf.OpenFile(tempJPEG, FileMode.Open);
            if (fileStream == null)
                return null;

            // The buffer is sized from the stream length; Convert.ToInt32 throws OverflowException
            // for a file larger than int.MaxValue bytes.
            byte[] imgByte = new byte[fileStream.Length];
            fileStream.Read(imgByte, 0, Convert.ToInt32(fileStream.Length));
            fileStream.Close();

            return imgByte;
        }

        /// <summary>
        /// Returns the stream still open, so the caller owns it and must close it.
        /// </summary>
        public static IsolatedStorageFileStream LoadImageStream(string tempJPEG)
        {
            IsolatedStorageFile isf = IsolatedStorageFile.GetUserStoreForApplication();

            if (!isf.FileExists(tempJPEG))
            {
                return null;
            }

            IsolatedStorageFileStream fileStream = isf.OpenFile(tempJPEG, FileMode.Open);
            if (fileStream == null)
                return null;

            return fileStream;
        }

        /// <summary>
        /// Copies the bitmap into a WriteableBitmap and returns its pixel buffer as bytes, not an
        /// encoded file.
        /// </summary>
        public static byte[] BitmapToStream(BitmapSource bmp)
        {
            return new WriteableBitmap(bmp).ToByteArray();

        }
        

        /// <summary>
        /// Rotates by 90 degrees and saves at full size, so a 640x480 source is stored as 480x640
        /// with a 96x128 thumbnail. It returns the rotated full-size bitmap.
        /// </summary>
        public static WriteableBitmap RotateImage(BitmapSource bmp, string SavePath)
        {
            IsolatedStorageFile isf = IsolatedStorageFile.GetUserStoreForApplication();
            if (isf.FileExists(SavePath))
            {
                isf.DeleteFile(SavePath);
            }

            WriteableBitmap wb = new WriteableBitmap(bmp);
            wb = wb.Rotate(90);

            IsolatedStorageFileStream fileStream = isf.CreateFile(SavePath);
            wb.SaveJpeg(fileStream, wb.PixelWidth, wb.PixelHeight, 0, 85);
            fileStream.Close();


            // New Thumb Image
            int width = Convert.ToInt32(Math.Round(wb.PixelWidth/5d));
            int height = Convert.ToInt32(Math.Round(wb.PixelHeight/5d));

            var thumbImg = wb.Resize(width, height, WriteableBitmapExtensions.Interpolation.Bilinear);

            // Create the File.
            IsolatedStorageFileStream fileStreamTMB = isf.CreateFile("TMB_" + SavePath);
               
            thumbImg.SaveJpeg(fileStreamTMB, width, height, 0, 85);
                fileStreamTMB.Close();

            return wb;
                        
        }

        /// <summary>
        /// Copies an image resource from the application package, named by a relative URI, into
        /// isolated storage at its original pixel size, along with a thumbnail.
        /// </summary>
        public static void CreateFiles(string SavePath, string risorsa)
        {
            IsolatedStorageFile isf = IsolatedStorageFile.GetUserStoreForApplication();

            // Delete the File when it already exists.
            if (isf.FileExists(SavePath))
            {
                isf.DeleteFile(SavePath);
            }

            Uri uri = new Uri(risorsa, UriKind.Relative);
            StreamResourceInfo sri = Application.GetResourceStream(uri);

            // Create the bitmap to save.
            BitmapImage bitmap = new BitmapImage();
            bitmap.SetSource(sri.Stream);

            

            // Setting the BitmapImage source decodes the resource, and wrapping it in a
            // WriteableBitmap gives SaveJpeg and Resize pixels to work on.
            var wb = new WriteableBitmap(bitmap);

            
                
                // Create the File.
                IsolatedStorageFileStream fileStream = isf.CreateFile(SavePath);
                
                wb.SaveJpeg(fileStream, wb.PixelWidth, wb.PixelHeight, 0, 85);
                fileStream.Close();


                // New Thumb Image
            int width = Convert.ToInt32(Math.Round(wb.PixelWidth/5d));
            int height = Convert.ToInt32(Math.Round(wb.PixelHeight/5d));

                var thumbImg = wb.Resize(width, height, WriteableBitmapExtensions.Interpolation.Bilinear);
             
                // Create the File.
                IsolatedStorageFileStream fileStreamTMB = isf.CreateFile("TMB_" + SavePath);
                
                thumbImg.SaveJpeg(fileStreamTMB, width, height, 0, 85);
                fileStreamTMB.Close();

        }

        /// <summary>
        /// Decodes the stream and scales it so the shorter side is 400 pixels, keeping the aspect
        /// ratio; smaller images are enlarged. With Rotate, a 1600x1200 image is turned to
        /// 1200x1600, giving 400x533 and an 80x107 thumbnail. Without Rotate it gives 533x400 and
        /// 107x80.
        /// </summary>
        public static WriteableBitmap SaveImage(string tempJPEG, Stream sri, bool Rotate)
        {
            IsolatedStorageFile isf = IsolatedStorageFile.GetUserStoreForApplication();

            if (isf.FileExists(tempJPEG))
            {
                isf.DeleteFile(tempJPEG);
            }

            // Create the bitmap to save.
            BitmapImage bmpOrig = new BitmapImage();
            bmpOrig.SetSource(sri);

            var wb = new WriteableBitmap(bmpOrig);
            // Rotation applies only when Rotate is set and the image is landscape, so the stored
            // result is never landscape.
            if (Rotate)
            if (wb.PixelHeight < wb.PixelWidth)
                wb = wb.Rotate(90);

            float ratio = 1;
            int width = 0;
            int height = 0;

            // A square image takes this branch with ratio 1, giving 400x400.
            if (wb.PixelWidth >= wb.PixelHeight)
            {
                ratio = (float)wb.PixelWidth / wb.PixelHeight;
                width = Convert.ToInt32(Math.Round(400 * ratio));
                height = 400;
            }
            else
            {
                ratio = (float)wb.PixelHeight / wb.PixelWidth;
                width = 400;
                height = Convert.ToInt32(Math.Round(400 * ratio));
            }

            // Thumbnail
            int widthThumb = Convert.ToInt32(Math.Round(width/5d));
            int heightThumb = Convert.ToInt32(Math.Round(height/5d));

            var resizedImg = wb.Resize(width, height, WriteableBitmapExtensions.Interpolation.Bilinear);
            // The thumbnail is resized straight from the decoded bitmap, not from resizedImg, but
            // its size is one fifth of the resized dimensions.
            var thumbImg = wb.Resize(widthThumb, heightThumb, WriteableBitmapExtensions.Interpolation.Bilinear);


            // Save Image

    
            // Create the File.
            IsolatedStorageFileStream fileStream = isf.CreateFile(tempJPEG);
                  
            resizedImg.SaveJpeg(fileStream, width, height, 0, 85);
            fileStream.Close();


            // Create the File TMB
            IsolatedStorageFileStream fileStreamTmb = isf.CreateFile("TMB_" + tempJPEG);          

            thumbImg.SaveJpeg(fileStreamTmb, widthThumb, heightThumb, 0, 85);
            fileStreamTmb.Close();



            // Returns the 400-pixel-scaled image, not the thumbnail.
            return resizedImg;
        }
   
    }
}
