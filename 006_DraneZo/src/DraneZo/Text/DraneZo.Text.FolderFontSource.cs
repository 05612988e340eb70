using System;

namespace DraneZo.Text
{
	/// <summary>
	/// Represents folder as font source.
	/// </summary>
	public sealed class FolderFontSource : FontSource
	{
		private string folderPath;

		/// <summary>
		/// Scans the folder on every call, with no caching; any exception gives an empty array
		/// instead of propagating.
		/// </summary>
		internal override FontDescriptor[] VisitFonts()
		{
			try
			{
				return new DirectoryFontSource(FolderPath).VisitFonts();
			}
			catch (Exception)
			{
				return new FontDescriptor[0];
			}
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="T:DraneZo.Text.FolderFontSource" /> class.
		/// </summary>
		/// <param name="folderPath">path to folder which can be used as font source.</param>
		public FolderFontSource(string folderPath)
		{
			this.folderPath = folderPath;
		}

		public override bool Equals(object obj)
		{
			if (!(obj is FolderFontSource))
			{
				return base.Equals(obj);
			}
			// Equal when the folder path strings match exactly (ordinal, case-sensitive).
			return ((FolderFontSource)obj).FolderPath == FolderPath;
		}

		/// <summary>
		/// Path to folder as a source of the fonts.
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
	}
}
