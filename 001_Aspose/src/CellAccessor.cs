/// <summary>
/// Wraps one cell's record and format state and computes its converted value and display text
/// lazily, caching each once it is non-null. GetText goes through GetCell first, because the format
/// context it passes on is set up there.
/// </summary>
internal sealed class CellAccessor
{
	[FieldFlag]
	private readonly Aspose.Cells.Cells cells;

	private readonly int index;

	[FieldFlag]
	private readonly CellRecord4 record;

	[FieldFlag]
	private readonly CellFormatState3 formatState;

	private FormatContext formatContext;

	[FieldFlag]
	private ConvertedValue value;

	private string text;

	internal CellAccessor(Aspose.Cells.Cells cells, int index, CellRecord4 record, CellFormatState3 formatState)
	{
		this.cells = cells;
		this.index = index;
		this.record = record;
		this.formatState = formatState;
	}

	internal CellFormatState3 GetCellStyle()
	{
		return formatState;
	}

	public ConvertedValue GetCell()
	{
		if (value == null)
		{
			if (formatContext == null)
			{
				// The context is fetched once per accessor. When its ahdt() is null, a private
				// context is built around a CellWidthCalculator for this cell; otherwise the
				// shared context is reused.
				FormatContext context = cells.cbmq.cizr().cirt.ciwy().xpd();
				if (context.ahdt() == null)
				{
					formatContext = new FormatContext();
					formatContext.ahdt(new CellWidthCalculator(cells, index, record.bwab, formatState.Style, formatState.bfea && formatState.StyleIndex == 15));
				}
				else
				{
					formatContext = context;
				}
			}
			// A null result is not cached, so the conversion runs again on the next call.
			value = Aspose.Cells.Cell.cbjy(record, formatContext, formatState.Style, cells);
		}
		return value;
	}

	public string GetText()
	{
		if (text == null)
		{
			ConvertedValue cellValue = GetCell();
			text = Aspose.Cells.Cell.cbjy(cellValue, formatContext.ahdt(), formatState.Style, isCSHARP: false);
		}
		return text;
	}

	public Aspose.Cells.Style GetStyle()
	{
		return formatState.Style;
	}
}
