namespace Aspose.Finance.Ofx
{
	/// <summary>
	/// Represents IOConfig of Ofx.
	/// </summary>
	public class IOConfig
	{
    	/// <summary>
    	/// This field is never set by the code in this class.
    	/// </summary>
    	internal CacheEntry ioOptions;
		/// <summary>
		/// Represents constructor of IOConfig Class. 
		/// </summary>
		public IOConfig()
		{
		}
	}
}
