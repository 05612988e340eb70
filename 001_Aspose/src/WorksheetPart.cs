/// <summary>
/// Holds four stores for one part. Each getter builds its object on the first call and returns that
/// same object afterwards, so callers share one ExportOptions2, ItemCollection5, BookStore and
/// FormatStore per WorksheetPart, and none is created until asked for.
/// </summary>
internal sealed class WorksheetPart
{
	private ExportOptions2 styleCache;

	private ItemCollection5 sheetCache;

	private BookStore bookCache;

	private FormatStore formatCache;

	public WorksheetPart()
	{
	}

	internal ExportOptions2 GetStyleCache()
	{
		if (styleCache == null)
		{
			styleCache = new ExportOptions2();
		}
		return styleCache;
	}

	internal ItemCollection5 GetSheetCache()
	{
		if (sheetCache == null)
		{
			sheetCache = new ItemCollection5();
		}
		return sheetCache;
	}

	internal BookStore GetBookCache()
	{
		if (bookCache == null)
		{
			bookCache = new BookStore();
		}
		return bookCache;
	}

	internal FormatStore GetFormatCache()
	{
		if (formatCache == null)
		{
			formatCache = new FormatStore();
		}
		return formatCache;
	}
}
