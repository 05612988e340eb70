/// <summary>
/// Holds a sheet and context; CreateCell returns a new RowCollector from the context, this factory,
/// the row and the context's options, ignoring startLine.
/// </summary>
internal sealed class SheetCellFactory
{
	private Worksheet2 sheet;
	private ValidationContext context;

	internal SheetCellFactory(ValidationContext loader, Worksheet2 doc)
	{
		sheet = doc;
		context = loader;
	}
	
	internal Worksheet2 Worksheet()
	{
		return sheet;
	}

	internal RowCollector CreateCell(SheetRow p, int startLine)
	{
		RowCollector collector = new RowCollector(context, this, p, context.GetOptions());
		return collector;
	}
}
