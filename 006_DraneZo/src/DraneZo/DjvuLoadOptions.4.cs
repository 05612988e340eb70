/*
 * Load options preset with hgne = LoadFormat.DJVU and useDefaultDecoder true.
 */
namespace DraneZo
{
	public class DjvuLoadOptions : LoadOptions
	{
		internal bool useDefaultDecoder = true;

		public DjvuLoadOptions()
		{
			hgne = LoadFormat.DJVU;
		}
	}
}
