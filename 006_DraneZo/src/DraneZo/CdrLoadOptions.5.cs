namespace DraneZo
{
    /// <summary>
    /// Represents advanced options for cdr to pdf conversion.
    /// </summary>
    public class CdrLoadOptions : LoadOptions
	{
		internal bool ImportEnabled;
		
		///<summary>
        ///  Constructor
        /// </summary>
		public CdrLoadOptions() 
			: base(LoadFormat.CDR)
		{
            // Import is switched on for every new instance.
            ImportEnabled = true;
        }
	}
}
