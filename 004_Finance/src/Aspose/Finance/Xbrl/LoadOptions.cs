using Aspose.Finance.Ofx;
namespace Aspose.Finance.Xbrl
{
	/// <summary>
	/// 	Represents a class to provide load options for XBRL instance and schema file.
	/// </summary>
    public class LoadOptions : IOConfig
	{
        /// <summary>
        /// Initializes an instance of LoadOptions.
        /// </summary>
		public LoadOptions()
		{
		}
	}
}
