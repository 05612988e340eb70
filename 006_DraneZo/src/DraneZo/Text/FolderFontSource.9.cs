using System;

namespace DraneZo.Text
{
    /// <summary>
    /// Represents folder font source
    /// </summary>
    [Serializable]
    public sealed class FolderFontSource : FontSource
    {
        private string folderPath;

        /// <summary>
        /// Specifies folder font source
        /// </summary>
        /// <param name="folderPath">Folder path</param>
        public FolderFontSource(string folderPath)
        {
            this.folderPath = folderPath;
        }

        /// <summary>
        /// Gets or sets folder path
        /// </summary>
        public string FolderPath
        {
            get { return this.folderPath; }
            set { this.folderPath = value; }
        }

        /// <summary>
        /// Nothing is cached here, so each call loads the folder again.
        /// </summary>
        internal override FontFile2[] LoadFonts()
        {
            FontFile2[] fonts;
            try
            {
                fonts = new FolderFontLoader(this.FolderPath).LoadFonts();
            }
            catch (Exception)
            {
                // Any exception while loading gives an empty array instead of being thrown.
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
            // Two folder sources are equal when their path strings match exactly; objects of other
            // types go to the base comparison.
            if (obj is FolderFontSource)
            {
                var path = ((FolderFontSource)obj).FolderPath;
                return path == this.FolderPath;
            }
            else
            {
                return base.Equals(obj);
            }
        }
    }
}
