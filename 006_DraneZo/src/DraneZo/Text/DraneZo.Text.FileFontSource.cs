namespace DraneZo.Text
{
	/// <summary>
	/// Represents file as font source.
	/// </summary>
	public sealed class FileFontSource : FontSource
	{
		private string filePath;
		private FontDescriptor[] fonts;

		/// <summary>
		/// The file is loaded once, always as TrueType, and cached until FilePath changes. Any
		/// exception gives an empty array, which is not cached, so loading is retried next call.
		/// </summary>
		internal override FontDescriptor[] VisitFonts()
		{
			try
			{
				if (fonts == null)
				{
					fonts = new FontDescriptor[1] { FontDescriptor.FromFile(FilePath, FontFileFormat.TTF) };
				}
				return fonts;
			}
			catch (System.Exception)
			{
				return new FontDescriptor[0];
			}
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="T:DraneZo.Text.FileFontSource" /> class.
		/// </summary>
		/// <param name="filePath">path to file which can be used as font source.</param>
		public FileFontSource(string filePath)
		{
			this.filePath = filePath;
		}

		/// <inheritdoc />
		public override bool Equals(object obj)
		{
			if (!(obj is FileFontSource))
			{
				return base.Equals(obj);
			}
			// Equal when the path strings match exactly (ordinal, case-sensitive); different
			// spellings of one path compare unequal.
			return ((FileFontSource)obj).FilePath == FilePath;
		}

		/// <summary>
		/// Path to file from which it is possible to use as font source.
		/// </summary>
		public string FilePath
		{
			get
			{
				return filePath;
			}
			set
			{
				filePath = value;
				fonts = null;
			}
		}
	}
}
