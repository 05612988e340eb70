namespace DraneZo
{
	/// <summary>
	/// Allows to set additional load options that are specific to the Postscript file.
	/// </summary>
	public sealed class PsLoadOptions : LoadOptions
	{
		private string[] _fontsFolders;
		
		/// <summary>
		/// Fonts are converted to TrueType unless this is turned off.
		/// </summary>
		private bool _convertFontsToTtf = true;
		
		public string[] FontsFolders
		{
			get => _fontsFolders;
			set => _fontsFolders = value;
		}
		
		public bool ConvertFontsToTTF
		{
			get => _convertFontsToTtf;
			set => _convertFontsToTtf = value;
		}
		
		public PsLoadOptions()
		{
			// This marks the options as loading a PostScript file.
			LoadFormat = LoadFormat.PS;
		}
	}
}
