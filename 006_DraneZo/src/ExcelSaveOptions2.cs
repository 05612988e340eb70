/*
 * Save options preset to the Excel format, carrying an optional explicit array of page numbers to
 * save.
 */
using DraneZo;

#nullable disable

internal sealed class ExcelSaveOptions2 : UnifiedSaveOptions, IPageSetOptions
{
	private int[] savedPages;

	public ExcelSaveOptions2()
	{
		this.Format = SaveFormat.Excel;
	}

	public int[] ExplicitListOfSavedPages
	{
		get
		{
			return savedPages;
		}
		set
		{
			savedPages = value;
		}
	}
}
