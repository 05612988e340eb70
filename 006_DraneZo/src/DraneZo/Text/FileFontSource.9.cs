using System;

namespace DraneZo.Text
{
    /// <summary>
    /// Represents FileFontSource
    /// </summary>
    [Serializable]
    public sealed class FileFontSource : FontSource
    {
        /// <summary>
        /// Loaded fonts are not serialized. After deserialization they are loaded again from the
        /// path on first use.
        /// </summary>
        [NonSerialized]
        private FontFile2[] fontDefinitions;
        private string filePath;

        /// <summary>
        /// Specifies font source
        /// </summary>
        /// <param name="filePath">Font file path</param>
        public FileFontSource(string filePath)
        {
            this.filePath = filePath;
        }

        /// <summary>
        /// Gets or sets font file path
        /// </summary>
        public string FilePath
        {
            get { return this.filePath; }
            set { this.filePath = value; this.fontDefinitions = null; }
        }

        internal override FontFile2[] LoadFonts()
        {
            FontFile2[] fonts;
            try
            {
                // Loaded once and then reused until the FilePath setter clears this cache.
                if (this.fontDefinitions == null)
                    this.fontDefinitions = new FontFile2[] { FontFile2.FromFile(this.FilePath, FontFormat.TrueType) };
                fonts = this.fontDefinitions;
            }
            catch (Exception)
            {
                // Any exception while loading gives an empty array instead of being thrown.
                // Nothing is cached then, so the next call tries again.
                fonts = new FontFile2[] { };
            }
            return fonts;
        }

        /// <summary>
        /// Determines whether this instance and a specified object have same type and value.
        /// </summary>
        /// <param name="obj">An object to compare to.</param>
        /// <returns>Returns true if obj is same object</returns>
        public override bool Equals(object obj)
        {
            // Two file sources are equal when their path strings match exactly, which is a
            // case-sensitive comparison.
            if (obj is FileFontSource)
            {
                var path = ((FileFontSource)obj).FilePath;
                return path == this.FilePath;
            }
            else
            {
                return base.Equals(obj);
            }
        }
    }
}
