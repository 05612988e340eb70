/*
 * Load options whose hhby is set to LoadFormat.RTF when each instance is constructed.
 */
namespace DraneZo
{
	public class RtfLoadOptions : LoadOptions
	{
		public RtfLoadOptions()
		{
			hhby = LoadFormat.RTF;
		}
	}
}
