using System;
using System.Linq;

namespace DraneZo.Text
{
    /// <summary>
    /// Represents the source of a font which located in a file system folder.
    /// Use it to define load options when a font should be loaded from an external file
    /// located in some folder.
    /// </summary>
    public sealed class FolderFontSource : FontSource
    {
        /// <summary>
        /// Read at each load, so a new FolderPath takes effect on the next LoadFontPrograms call.
        /// </summary>
        private string _folderPath;

        /// <summary>
        /// Create <see cref="FolderFontSource"/> object to specify the path of the font files to load
        /// </summary>
        /// <param name="folderPath">Folder path</param>
        public FolderFontSource(string folderPath)
        {
            _folderPath = folderPath;
        }

        /// <summary>
        /// Gets or sets source folder path
        /// </summary>
        /// <returns>Folder path</returns>
        public string FolderPath
        {
            get { return _folderPath; }
            set { _folderPath = value; }
        }

        internal override FontProgram[] LoadFontPrograms()
        {
            try
            {
                // No caching: every call scans the folder again.
                return new FolderFontLoader(FolderPath).LoadFontPrograms();
            }
            catch (System.Exception)
            {
                // Any error, such as a missing folder, gives an empty array, so callers see no
                // fonts rather than an exception.
                return new FontProgram[0];
            }
        }

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="obj">Obj to check</param>
        /// <returns>True if the specified object is equal to the current object</returns>
        public override bool Equals(object obj)
        {
            // Two folder sources with the same path string are equal. The comparison is ordinal
            // and case-sensitive.
            return (obj is FolderFontSource) ? ((FolderFontSource)obj).FolderPath == FolderPath : base.Equals(obj);
        }
    }
}
