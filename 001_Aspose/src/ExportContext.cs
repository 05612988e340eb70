/// <summary>
/// Mutable holder for export names and helper objects, with no behavior of its own.
/// </summary>
internal sealed class ExportContext
{
	public ExportContext()
	{
	}

	internal string fileName;

	internal string sheetName;

	internal string prefix;

	internal string suffix;

	public RecordFinder formatter;

	public NameResolver styles;

	public ChartDataSource2 renderer;

	public TextEntry validator;
}
