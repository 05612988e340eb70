namespace DraneZo.Text
{
	/// <summary>
	/// Provides access to fonts in files of a specified folder.
	/// </summary>
	public sealed class FolderFontSource : FontSource
	{
		private string folderPath;

		/// <summary>
		/// Constructs new <see cref="FolderFontSource"/>.
		/// </summary>
		/// <param name="folderPath">Folder path.</param>
		public FolderFontSource(string folderPath)
		{
			this.folderPath = folderPath;
		}

		/// <summary>
		/// Gets or sets path to a folder.
		/// </summary>
		public string FolderPath
		{
			get { return this.folderPath;	}
			set { this.folderPath = value;	}
		}

		/// <summary>
		/// The folder is rescanned on every call and nothing is cached; any exception yields an
		/// empty array.
		/// </summary>
		internal override FontProgram[] __nd796cf1ce24263a11bdcd28c()
		{
			try
			{
				return new FolderFontScanner(this.FolderPath).__nd796cf1ce24263a11bdcd28c();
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
			// Paths compare as exact, case-sensitive strings, so the same folder written
			// differently counts as a different source.
			if (obj is FolderFontSource)
				return ((FolderFontSource)obj).FolderPath == this.FolderPath;
			else
				return base.Equals(obj);
		}

		#endregion
	}
}
