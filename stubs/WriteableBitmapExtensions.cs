// Stands in for the WriteableBitmapEx library, whose extensions the library calls on the phone.
using SkiaSharp;

namespace System.Windows.Media.Imaging
{
    public static class WriteableBitmapExtensions
    {
        /// <summary>
        /// Only Bilinear is defined here, and Resize always scales bilinearly; WriteableBitmapEx
        /// also offers NearestNeighbor.
        /// </summary>
        public enum Interpolation
        {
            Bilinear
        }

        /// <summary>Turns the bitmap clockwise by a multiple of 90 degrees into a new bitmap.</summary>
        public static WriteableBitmap Rotate(this WriteableBitmap bmp, int angle)
        {
            int turns = ((angle / 90) % 4 + 4) % 4;
            int w = bmp.PixelWidth;
            int h = bmp.PixelHeight;
            WriteableBitmap result = turns % 2 == 1 ? new WriteableBitmap(h, w) : new WriteableBitmap(w, h);
            for (int y = 0; y < h; y++)
            {
                for (int x = 0; x < w; x++)
                {
                    int target;
                    if (turns == 1) target = x * h + (h - 1 - y);
                    else if (turns == 2) target = (h - 1 - y) * w + (w - 1 - x);
                    else if (turns == 3) target = (w - 1 - x) * h + y;
                    else target = y * w + x;
                    result.Pixels[target] = bmp.Pixels[y * w + x];
                }
            }
            return result;
        }

        public static WriteableBitmap Resize(this WriteableBitmap bmp, int width, int height, Interpolation interpolation)
        {
            WriteableBitmap result = new WriteableBitmap(width, height);
            using (SKBitmap source = bmp.ToSkia())
            {
                result.SetPixels(source, width, height);
            }
            return result;
        }

        /// <summary>The pixels, four bytes each.</summary>
        public static byte[] ToByteArray(this WriteableBitmap bmp)
        {
            byte[] bytes = new byte[bmp.Pixels.Length * 4];
            Buffer.BlockCopy(bmp.Pixels, 0, bytes, 0, bytes.Length);
            return bytes;
        }
    }
}
