// Stands in for the Windows Phone 8 platform: its pictures (System.Windows.Media, its Imaging
// namespace and Microsoft.Phone). SkiaSharp decodes and encodes them.
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Media.Imaging;
using SkiaSharp;

namespace System.Windows.Media
{
    public class ImageSource
    {
    }
}

namespace System.Windows.Media.Imaging
{
    public class BitmapSource : ImageSource
    {
        /// <summary>Premultiplied ARGB, a row after another, as on the phone.</summary>
        internal int[] pixels = new int[0];

        public int PixelWidth { get; private set; }
        public int PixelHeight { get; private set; }

        internal void SetPixels(int[] value, int width, int height)
        {
            pixels = value;
            PixelWidth = width;
            PixelHeight = height;
        }

        /// <summary>Takes the pixels of a SkiaSharp bitmap, resampled bilinearly to that size.</summary>
        internal void SetPixels(SKBitmap source, int width, int height)
        {
            using (SKBitmap target = new SKBitmap(Info(width, height)))
            {
                source.ScalePixels(target, new SKSamplingOptions(SKFilterMode.Linear));
                int[] value = new int[width * height];
                Marshal.Copy(target.GetPixels(), value, 0, value.Length);
                SetPixels(value, width, height);
            }
        }

        internal void Decode(Stream stream)
        {
            using (SKBitmap decoded = SKBitmap.Decode(stream))
            {
                SetPixels(decoded, decoded.Width, decoded.Height);
            }
        }

        internal SKBitmap ToSkia()
        {
            SKBitmap bitmap = new SKBitmap(Info(PixelWidth, PixelHeight));
            Marshal.Copy(pixels, 0, bitmap.GetPixels(), pixels.Length);
            return bitmap;
        }

        private static SKImageInfo Info(int width, int height)
        {
            return new SKImageInfo(width, height, SKColorType.Bgra8888, SKAlphaType.Premul);
        }
    }

    public class BitmapImage : BitmapSource
    {
        public BitmapImage()
        {
        }

        /// <summary>
        /// The Uri is only kept: this stub never reads the picture, so the bitmap has no pixels,
        /// whereas the platform loads it from the Uri.
        /// </summary>
        public BitmapImage(Uri uriSource)
        {
            UriSource = uriSource;
        }

        public Uri UriSource { get; private set; }

        public void SetSource(Stream streamSource)
        {
            Decode(streamSource);
        }
    }

    public class WriteableBitmap : BitmapSource
    {
        public WriteableBitmap(BitmapSource source)
        {
            SetPixels((int[])source.pixels.Clone(), source.PixelWidth, source.PixelHeight);
        }

        public WriteableBitmap(int pixelWidth, int pixelHeight)
        {
            SetPixels(new int[pixelWidth * pixelHeight], pixelWidth, pixelHeight);
        }

        public int[] Pixels
        {
            get { return pixels; }
        }
    }

    public static class Extensions
    {
        public static void SaveJpeg(this WriteableBitmap bitmap, Stream targetStream, int targetWidth, int targetHeight, int orientation, int quality)
        {
            using (SKBitmap target = bitmap.Resize(targetWidth, targetHeight, WriteableBitmapExtensions.Interpolation.Bilinear).ToSkia())
            {
                target.Encode(targetStream, SKEncodedImageFormat.Jpeg, quality);
            }
        }
    }
}

namespace Microsoft.Phone
{
    public static class PictureDecoder
    {
        public static WriteableBitmap DecodeJpeg(Stream source)
        {
            WriteableBitmap bitmap = new WriteableBitmap(0, 0);
            bitmap.Decode(source);
            return bitmap;
        }
    }
}
