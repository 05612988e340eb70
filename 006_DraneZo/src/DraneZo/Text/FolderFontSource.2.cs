using System.Drawing.Text;

namespace DraneZo.Text
{
    /// <summary>
    /// Represents a font source that is a folder containing font files.
    /// </summary>
    public sealed class FolderFontSource : FontSource
	{
        private string folderPath;

        /// <summary>
        /// Initializes a new instance of the <see cref="FolderFontSource"/> class.
        /// </summary>
        /// <param name="folderPath">Path to the folder containing font files.</param>
        public FolderFontSource(string folderPath)
        {
            this.folderPath = folderPath;
        }

        /// <summary>
        /// Path to the folder containing font files.
        /// </summary>
        public string FolderPath
        {
            get
            {
                return folderPath;
            }
            set
            {
                folderPath = value;
            }
        }

        internal override FontFile3[] GetFontSources()
        {
            try
            {
                // Nothing is cached: each call builds a new loader from the current FolderPath.
                // Any exception yields an empty array instead of propagating.
                return new FolderFontLoader(FolderPath).GetFontSources();
            }
            catch (System.Exception)
            {
                return new FontFile3[0];
            }
        }

        /// <summary>
        /// Tests whether the specified object is a <see cref="FolderFontSource"/> structure and is equivalent to this <see cref="FolderFontSource"/> structure.
        /// </summary>
        /// <param name="obj">The object to test.</param>
        /// <returns><b>true</b> if the specified object is a <see cref="FolderFontSource"/> structure and is equivalent to this <see cref="FolderFontSource"/> structure; otherwise, <b>false</b>.</returns>
        public override bool Equals(object obj)
        {
            if (obj is FolderFontSource)
            {
                // Equal only when the folder path strings match exactly; the fonts loaded from
                // them are not compared.
                return ((FolderFontSource)obj).FolderPath == FolderPath;
            }
                
            return base.Equals(obj);
        }
    }
}
