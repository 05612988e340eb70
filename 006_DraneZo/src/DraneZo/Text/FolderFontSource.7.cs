using System;

namespace DraneZo.Text
{
    /// <summary>
    /// Represents a font source from a local file system folder.
    /// </summary>
    public sealed class FolderFontSource : FontSource
    {
        private string _folderPath;
        /// <summary>
        /// Initialize <see cref="FolderFontSource"/> instance.
        /// </summary>
        /// <param name="folderPath">folder path from where to load fonts.</param>
        public FolderFontSource(string folderPath)
        {
            _folderPath = folderPath;
        }
        /// <summary>
        /// Get / set the folder path.
        /// </summary>
        public string FolderPath
        {
            get { return this._folderPath; }
            set { this._folderPath = value; }
        }
        internal override FontFileInfo[] FilesImpl()
        {
            try
            {
                // A new directory source is created on every call, so the folder is scanned again
                // each time and nothing is cached.
                return new DirectoryFontSource(FolderPath).FilesImpl();
            }
            catch (Exception)
            {
                // Any exception while scanning yields an empty array.
                return new FontFileInfo[0];
            }
        }

        #region Overrides of Object

        public override bool Equals(object obj)
        {
            // Two folder sources are equal when their paths match as ordinal strings.
            if ((obj is FolderFontSource) == true)
                return ((FolderFontSource) obj).FolderPath == FolderPath;
            else
                return base.Equals(obj);
        }

        #endregion
    }
}
