/*
 * Measures worksheet column widths in raw width units, pixels, inches and scaled percentages. The
 * constructor captures the sheet's column collection and two converters: a pixel converter tied to
 * the workbook and sheet, and a scale converter built with 100.0. Every query reads widths through
 * GetWidth or MeasureWidth, and the chosen converter turns them into integers.
 */
using Aspose.Cells;

internal sealed class ColumnMetrics : CellFormatBuffer
{
	[FieldFlagAttribute]
	private readonly ColumnCollection columns;

	[FieldFlagAttribute]
	private readonly WorksheetCollection worksheets;

	private readonly ConverterBase pixelConverter;

	private readonly ConverterBase percentConverter;

	private readonly double dpi;

	internal ColumnMetrics(Cells cells)
	{
		worksheets = cells.GetWorksheets();
		columns = cells.Columns;
		pixelConverter = new PixelWidthConverter(worksheets, cells.ParentSheet);
		// The DPI is read once here, and the inch results divide pixel counts by it, so 96 pixels
		// at 96 DPI gives 1.0.
		dpi = UnitConverter3.GetDpi();
		percentConverter = new ScaleConverter2(100.0);
	}

	public IRangeCheck CreateColumnRange()
	{
		return new HiddenColumnFilter(columns, -1, -1);
	}

	public bool HasColumnWidth(int column)
	{
		// Only a strictly positive width counts, so a width of zero returns false.
		return columns.GetWidth(column, false) > 0.0;
	}

	public double GetColumnWidth(int column)
	{
		return columns.GetWidth(column, false);
	}

	public int Rows(int column)
	{
		// Returns the column width as an integer from the pixel converter, the same value
		// GetColumnInches divides by the DPI.
		return pixelConverter.ToIndex(columns.GetWidth(column, false));
	}

	public double GetColumnInches(int column)
	{
		return (double)pixelConverter.ToIndex(columns.GetWidth(column, false)) / dpi;
	}

	public double GetCellPercentage(int firstColumn, int lastColumn)
	{
		return (double)columns.MeasureWidth(firstColumn, lastColumn, percentConverter) / 100.0;
	}

	public int GetCellPixels(int firstColumn, int lastColumn)
	{
		return columns.MeasureWidth(firstColumn, lastColumn, pixelConverter);
	}

	public double GetCellWidthUnits(int firstColumn, int lastColumn)
	{
		return (double)columns.MeasureWidth(firstColumn, lastColumn, pixelConverter) / dpi;
	}

	public void FillCellPixels(int[] range)
	{
		columns.MeasureWidth(range, pixelConverter);
	}

	public void ScalePercentRange(int[] range)
	{
		// Entries 1 and 2 arrive multiplied by 100. They are divided back and mapped to converter
		// indices before MeasureWidth runs, then mapped back and multiplied by 100 again. The
		// array is updated in place, and entry 0 is never touched here.
		range[1] = percentConverter.ToIndex((double)range[1] / 100.0);
		range[2] = percentConverter.ToIndex((double)range[2] / 100.0);
		columns.MeasureWidth(range, percentConverter);
		range[1] = (int)((double)percentConverter.ToValue(range[1]) * 100.0);
		range[2] = (int)((double)percentConverter.ToValue(range[2]) * 100.0);
	}

	private sealed class PixelWidthConverter : ConverterBase
	{
		[FieldFlagAttribute]
		private readonly WorksheetCollection worksheets;

		[FieldFlagAttribute]
		private readonly Worksheet worksheet;

		internal PixelWidthConverter(WorksheetCollection sheets, Worksheet sheet)
		{
			worksheets = sheets;
			worksheet = sheet;
		}
	}
}
