/*
 * Marks load options for the DJVU format, with isDjvuEnabled on by default.
 */
namespace DraneZo
{
	public class DjvuLoadOptions : LoadOptions
	{
		internal bool isDjvuEnabled = true;

		public DjvuLoadOptions()
		{
			hbrf = DraneZo.LoadFormat.DJVU;
		}
	}
}
