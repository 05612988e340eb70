namespace DraneZo
{
	/// <summary>
	///	Provides set of parameters, which affect CDR loading process.
	///	Use this class to load CDR documents.
	/// </summary>
	public class CdrLoadOptions : LoadOptions
	{
		internal bool enabled = true;

		/// <summary>
        /// Initializes a new instance of <see cref="CdrLoadOptions"/>.
		/// </summary>
		public CdrLoadOptions()
		{
			// Every instance starts with LoadFormat.CDR as its load format.
			hgne = DraneZo.LoadFormat.CDR;
		}
	}
}
