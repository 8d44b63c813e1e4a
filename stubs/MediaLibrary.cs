// Stands in for the Windows Phone 8 platform: its picture library (Microsoft.Xna.Framework.Media).
// The setting PHONE_PICTURES names the folder that holds the library; unset, or naming no folder,
// the library is empty.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace Microsoft.Xna.Framework.Media
{
    public class Picture
    {
        internal Picture(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }

    public class PictureCollection : IEnumerable<Picture>
    {
        private readonly List<Picture> pictures = new List<Picture>();

        /// <summary>The .jpg, .jpeg and .png files in the folder and its subfolders.</summary>
        internal PictureCollection(string folder)
        {
            if (!Directory.Exists(folder)) return;
            foreach (string file in Directory.GetFiles(folder, "*", SearchOption.AllDirectories))
            {
                string extension = Path.GetExtension(file).ToLowerInvariant();
                if (extension == ".jpg" || extension == ".jpeg" || extension == ".png") pictures.Add(new Picture(Path.GetFileName(file)));
            }
        }

        public int Count
        {
            get { return pictures.Count; }
        }

        public IEnumerator<Picture> GetEnumerator()
        {
            return pictures.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class MediaLibrary
    {
        public bool IsDisposed { get; private set; }

        public PictureCollection Pictures
        {
            get { return new PictureCollection(Folder("")); }
        }

        public PictureCollection SavedPictures
        {
            get { return new PictureCollection(Folder("Saved Pictures")); }
        }

        private static string Folder(string name)
        {
            string library = Environment.GetEnvironmentVariable("PHONE_PICTURES");
            return string.IsNullOrEmpty(library) ? "" : Path.Combine(library, name);
        }
    }
}
