/*
 * Gives the tests their inputs and cleanup. Jpeg encodes a blank bitmap of the given size at
 * quality 85 and returns the bytes, and Delete removes the application store's files whose names
 * match a pattern.
 */
using System;
using System.IO;
using System.IO.IsolatedStorage;
using System.Windows.Media.Imaging;

namespace Gartenor.Controls.Tests
{
    /// <summary>Makes the tests' pictures, and removes what they store.</summary>
    public static class Pictures
    {
        public static byte[] Jpeg(int width, int height)
        {
            MemoryStream stream = new MemoryStream();
            new WriteableBitmap(width, height).SaveJpeg(stream, width, height, 0, 85);
            return stream.ToArray();
        }

        public static void Delete(string pattern)
        {
            IsolatedStorageFile isf = IsolatedStorageFile.GetUserStoreForApplication();
            foreach (string name in isf.GetFileNames(pattern)) isf.DeleteFile(name);
        }
    }
}
