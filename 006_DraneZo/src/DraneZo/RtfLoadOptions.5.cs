namespace DraneZo
{
	/// <summary>
	/// Represents options that allows to specify loading of RTF file.
	/// </summary>
	public class RtfLoadOptions : LoadOptions
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="RtfLoadOptions"/> class.
		/// </summary>
		public RtfLoadOptions()
		{
			// Every instance carries the RTF load format; no constructor takes another.
			loadFormat = LoadFormat.RTF;
		}
	}
}
