using System;

namespace DraneZo.Text
{
    /// <summary>
    /// Specifies a single folder as font source. If the folder doesn't exists then no fonts are added.
    /// </summary>
	public sealed class FolderFontSource : FontSource
	{
		private String _folderPath;

        /// <summary>
        /// Creates a font source from specified folder
        /// </summary>
        /// <param name="folderPath">Path to a folder with font files</param>
		public FolderFontSource(String folderPath)
		{
			_folderPath = folderPath;
		}

		/// <summary>
		/// Gets or sets path to a folder that is added to font source collection
		/// </summary>
		public String FolderPath
		{
			get { return _folderPath; }
			set { _folderPath = value; }
		}

        internal override ypn[] GetFonts()
        {
            try
            {
                // The folder is scanned again on every call; nothing is cached.
                return new ywj(FolderPath).GetFonts();
            }
            catch (Exception)
            {
                // Any failure, including a missing folder, yields an empty list rather than an
                // exception.
                return new ypn[0];
            }
        }
        /// <summary>
        /// Determines whether folder paths of current and given objects are equal
        /// </summary>
        /// <param name="obj">object to compare with current</param>
        /// <returns>Returns true if folder paths of current and given objects are equal</returns>
        public override bool Equals(Object obj)
        {
            if (obj is FolderFontSource)
            {
                // Paths compare by ordinal string equality, so a difference in case or separators
                // makes two sources unequal.
                return ((FolderFontSource)obj).FolderPath == FolderPath;
            }
            else
            {
                return base.Equals(obj);
            }
        }
	}
}
