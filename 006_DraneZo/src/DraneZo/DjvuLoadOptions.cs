/*
 * Load options that mark the input format as DjVu.
 */
namespace DraneZo;

public class DjvuLoadOptions : LoadOptions
{
	internal bool enableDjvuDecoding = true;

	public DjvuLoadOptions()
	{
		FileFormat = DraneZo.LoadFormat.DJVU;
	}
}
