/// <summary>
/// Plain holder grouping rows, a scaler, a cell format buffer and a style accessor in fields.
/// </summary>
internal sealed class ExportContext4
{
	public ExportContext4()
	{
	}

	internal RowCollection3 Rows;

	internal IScaler Scaler;

	internal CellFormatBuffer FormatBuffer;

	internal Accessor Style;
}
