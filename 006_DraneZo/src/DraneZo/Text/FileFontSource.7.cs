using System;
using System.IO;

namespace DraneZo.Text
{
    /// <summary>
    /// Represents a font source from a local file.
    /// </summary>
    public sealed class FileFontSource : FontSource
    {
        private string _filePath;
        /// <summary>
        /// Initialize <see cref="FileFontSource"/> instance.
        /// </summary>
        /// <param name="filePath">file path to font to load.</param>
        public FileFontSource(string filePath)
        {
            _filePath = filePath;
        }
        /// <summary>
        /// Get / set the file path for current file font source instance.
        /// </summary>
        public string FilePath
        {
            get { return this._filePath; }
            set { this._filePath = value; this._fileCache = null; }
        }

        private FontFileInfo[] _fileCache;

        internal override FontFileInfo[] FilesImpl()
        {
            try
            {
                // The file is read once as TrueType and the result is reused on later calls.
                return _fileCache ?? (_fileCache = new[] {FontFileInfo.Create(FilePath, FontFormat.TTF)});
            }
            catch (Exception)
            {
                // Any exception while reading the file yields an empty array. A failed read is not
                // cached, so the next call tries again.
                return new FontFileInfo[0];
            }
        }

        #region Overrides of Object

        public override bool Equals(object obj)
        {
            // Two file sources are equal when their paths match as ordinal strings.
            if ((obj is FileFontSource) == true)
                return ((FileFontSource) obj).FilePath == FilePath;
            else
                return base.Equals(obj);
        }

        #endregion
    }
}
