namespace DraneZo.Text
{
    /// <summary>
    /// Represents the source of a font which located in the file system.
    /// Use it to define load options when a font should be loaded from an external file.
    /// </summary>
    public sealed class FileFontSource : FontSource
    {
        private string _filePath;
        private FontProgram[] _fontPrograms;

        /// <summary>
        /// Create <see cref="FileFontSource"/> object to specify the path of the font file loading source
        /// </summary>
        /// <param name="filePath">File path</param>
        public FileFontSource(string filePath)
        {
            _filePath = filePath;
        }

        /// <summary>
        /// Gets source file path
        /// </summary>
        /// <returns>File path</returns>
        public string FilePath
        {
            get { return _filePath; }
            set { _filePath = value; _fontPrograms = null; }
        }

        internal override FontProgram[] LoadFontPrograms()
        {
            try
            {
                // The loaded programs are cached after the first success. The FilePath setter
                // clears the cache, so a new path is loaded on the next call.
                if (_fontPrograms == null)
                    _fontPrograms = new[] { FontProgram.FromFile(FilePath, FontProgramType.TTF) };
                return _fontPrograms;
            }
            catch (System.Exception)
            {
                // Any load error gives an empty array instead of an exception. A failure is not
                // cached, so the next call tries the file again.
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
            // Two file sources with the same path string are equal. The comparison is ordinal and
            // case-sensitive, so paths that differ only in case are not equal.
            return (obj is FileFontSource) ? ((FileFontSource)obj).FilePath == FilePath : base.Equals(obj);
        }
    }
}
