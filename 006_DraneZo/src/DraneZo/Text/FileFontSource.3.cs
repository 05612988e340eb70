namespace DraneZo.Text
{
	/// <summary>
	/// Provides access to fonts from a font file.
	/// </summary>
	public sealed class FileFontSource : FontSource
	{
		private string filePath;

		private FontProgram[] fontFiles;

		/// <summary>
		/// Constructs new <see cref="FileFontSource"/>.
		/// </summary>
		/// <param name="filePath">Font file path.</param>
		public FileFontSource(string filePath)
		{
			this.filePath = filePath;
		}

		/// <summary>
		/// Gets or sets path to a font file.
		/// </summary>
		public string FilePath
		{
			get { return this.filePath;	}
			set { this.filePath = value; this.fontFiles = null;	}
		}

		/// <summary>
		/// The file is always read as TTF. A successful load is cached and returned again until
		/// FilePath changes; a failure caches nothing, returns an empty array and is retried
		/// on the next call.
		/// </summary>
		internal override FontProgram[] __nd796cf1ce24263a11bdcd28c()
		{
			try
			{
				if (this.fontFiles == null)
				{
					this.fontFiles = new FontProgram[] { FontProgram.gbei(this.FilePath, FontFileFormat.TTF) };
				}
				return this.fontFiles;
			}
			catch
			{
				return new FontProgram[0];
			}
		} 

		#region Objects

		/// <summary>
		/// Determines whether the specified object is equal to the current object.
		/// </summary>
		public override bool Equals(object obj)
		{
			// Paths compare as exact, case-sensitive strings.
			if (obj is FileFontSource)
				return ((FileFontSource)obj).FilePath == this.FilePath;
			else
				return base.Equals(obj);
		}

		#endregion
	}
}
