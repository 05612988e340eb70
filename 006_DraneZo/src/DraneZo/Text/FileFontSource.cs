using System;

namespace DraneZo.Text
{
    /// <summary>
    /// Font souce that is an actual font file.
    /// </summary>
    public sealed class FileFontSource : FontSource
    {
        private string filePath;

        public FileFontSource(string filePath)
        {
            this.filePath = filePath;
        }

        public string FilePath
        {
            get
            {
                return filePath;
            }
            set
            {
                filePath = value;
                bufferedFonts = null;
            }
        }

        /// <summary>
        /// Filled on the first successful load and reused until FilePath changes.
        /// </summary>
        private FontFile2[] bufferedFonts; // buffered fonts

        internal override FontFile2[] ResolveFontData()
        {
            try
            {
                if (bufferedFonts == null)
                    bufferedFonts
                        = new FontFile2[] { FontFile2.Load(FilePath, FontFormat.TrueType) };
                return bufferedFonts;
            }
            catch (Exception)
            {
                // Any failure returns an empty array and leaves the cache null, so the next call
                // tries to load again.
                return new FontFile2[0];
            }
        }

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="obj">
        /// The object to compare with the current object.
        /// </param>
        /// <returns>True if the current instance of FileFontSource equals input object.</returns>
        public override bool Equals(object obj)
        {
            // Objects of other types fall back to base equality. Paths are compared with ordinal,
            // case-sensitive string equality.
            if (!(obj is FileFontSource))
                return base.Equals(obj);
            else
                return ((FileFontSource)obj).FilePath == this.FilePath;
        }
    }
}
