namespace DraneZo.Text
{
	/// <summary>
	/// Class containing data to provide font-substitutes for those fonts which can not be found in Font Repository (while processing a document).
	/// </summary>
	public sealed class SystemFontsSubstitution : FontSubstitution
	{
		private SubstitutionFontCategories _fontCategories;
		private Font _defaultFont = null;
		private object _locker = new object();

		/// <summary>
		/// Initializes an instance of the class with specified SubstitutionFontCategories.
		/// </summary>
		/// <param name="fontCategories">Specifies categories of fonts which should be used as substitutes.</param>
		public SystemFontsSubstitution(SubstitutionFontCategories fontCategories)
		{
			this._fontCategories = fontCategories;
		}

		/// <summary>
		/// Font categories from which the substitute font should be used
		/// </summary>
		public SubstitutionFontCategories FontCategories
		{
			get { return _fontCategories; }
			set { _fontCategories = value; }
		}

		/// <summary>
		/// The default font to be used when font lookup fails
		/// </summary>
		public Font DefaultFont
		{
			get
			{
				// Double-checked lazy lookup: the lock keeps concurrent first readers from racing
				// on the lookup, and the outer check skips locking once a font is cached.
				if (this._defaultFont == null)
				{
					lock (this._locker)
					{
						if (this._defaultFont == null)
						{
							this._defaultFont = FontRepository.FindFont("Default Sans");
						}
					}
				}
				return this._defaultFont;
			}
			// The setter takes no lock; assigning null makes the next read look up "Default Sans"
			// again.
			set { _defaultFont = value; }
		}
	}
}
