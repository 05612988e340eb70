using System;

namespace DraneZo.Text
{
    /// <summary>
    /// Specifies a single file as font source
    /// </summary>
	public sealed class FileFontSource : FontSource
	{
		private String _filePath;
		private ypn[] _fontSources; // may be initialized lazily

        /// <summary>
        /// Initializes FileBasedFontSource object
        /// </summary>
        /// <param name="filePath">Path to a font file</param>
        public FileFontSource(String filePath)
        {
            _filePath = filePath;
        }

        /// <summary>
        /// Gets or specifies a path to a file that is added to font sources collection
        /// </summary>
        public String FilePath
        {
            get { return _filePath; }
            set { _filePath = value; _fontSources = null; }
        }

        internal override ypn[] GetFonts()
        {
            try
            {
                 // The font list is built once and reused. A failed load leaves it null, so the
                 // next call tries again.
                 if (_fontSources == null)
                 {
                     // The file is always read as TTF, whatever its extension.
                     _fontSources = new ypn[] { ypn.gicb(FilePath, FontFormat.TTF) };
                 }
                 return _fontSources;
            }
            catch (Exception)
            {
                // Any failure to read the file yields an empty list rather than an exception.
                return new ypn[0];
            }
        }

        /// <summary>
        /// Determines whether file paths of current and given objects are equal
        /// </summary>
        /// <param name="obj">object to compare with current</param>
        /// <returns>Returns true if file paths of current and given objects are equal</returns>
        public override bool Equals(Object obj)
        {
            if (obj is FileFontSource)
            {
                // Paths compare by ordinal string equality, so a difference in case or separators
                // makes two sources unequal.
                return ((FileFontSource)obj).FilePath == FilePath;
            }
            else
            {
                return base.Equals(obj);
            }
        }
	}
}
