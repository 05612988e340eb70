namespace DraneZo
{
	/// <summary>
	/// Represents Load Options For The DjVu Files
	/// </summary>
	public class DjvuLoadOptions : LoadOptions
	{
		// Fields
		internal bool preferDjvu = true;

		// Methods
		/// <summary>
		/// Initializes A New Instance Of The DjvuLoadOptions Class.
		/// </summary>
		public DjvuLoadOptions()
		{
			// Every instance carries the DJVU load format from construction, and preferDjvu starts
			// true.
			loadFormat = DraneZo.LoadFormat.DJVU;
		}
	}
}
