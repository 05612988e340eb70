using System;

namespace DraneZo.Text
{
    /// <summary>
    /// Font souce that is a folder with font files.
    /// </summary>
    public sealed class FolderFontSource : FontSource
    {
        private string folderPath;

        public FolderFontSource(string folderPath)
        {
            this.folderPath = folderPath;
        }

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

        internal override FontFile2[] ResolveFontData()
        {
            try
            {
                // Nothing is cached here. Every call builds a new ModuleFileLoader for the current
                // FolderPath.
                return new ModuleFileLoader(FolderPath).GetParts();
            }
            catch (Exception)
            {
                // Any exception produces an empty array instead of propagating to the caller.
                return new FontFile2[0];
            }
        }

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="obj">
        /// The object to compare with the current object.
        /// </param>
        /// <returns>True if the current instance of FolderFontSource equals input object.</returns>
        public override bool Equals(object obj)
        {
            // Objects of other types fall back to base equality. Paths are compared with ordinal,
            // case-sensitive string equality.
            if (!(obj is FolderFontSource))
                return base.Equals(obj);
            else
                return ((FolderFontSource)obj).FolderPath == this.FolderPath;
        }
    }
}
