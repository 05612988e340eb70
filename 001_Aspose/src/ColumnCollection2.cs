/*
 * Answers column-width questions from two ColumnWidthMap views of the same cells. One is in
 * pixels, filtered by the sheet's show-formulas setting; the other is scaled by a ScaleConverter2
 * of 100. Pixel values divided by the DPI give inch widths, and the scaled view converts back
 * through the scale converter.
 */
using Aspose.Cells;

internal sealed class ColumnCollection2 : CellFormatBuffer
{
    [FieldFlag]
    private readonly WorksheetCollection worksheets;
    private readonly double dpi;
    private readonly ColumnWidthMap pixelWidths;
    private readonly ColumnWidthMap percentWidths;
    private readonly ScaleConverter2 percentScale;

    internal ColumnCollection2(Cells cells, int index)
    {
        this.worksheets = cells.cbnq();
        this.dpi = UnitConverter3.GetDpi();
        this.pixelWidths = new ColumnWidthMap(cells, index, new FormulaShowFilter(this.worksheets, cells.cbmq.ShowFormulas));
        this.percentScale = new ScaleConverter2(100.0);
        this.percentWidths = new ColumnWidthMap(cells, index, this.percentScale);
    }

    public bool HasColumnWidth(int column)
    {
        // A column has a width only when the scaled map reports more than 0 for it.
        return this.percentWidths.GetColumnWidth(column) > 0;
    }

    public double GetColumnWidth(int column)
    {
        return this.percentScale.ToValue(this.percentWidths.GetColumnWidth(column));
    }

    /// <summary>
    /// Returns the integer width from the pixel map for one column.
    /// </summary>
    public int Rows(int column)
    {
        return this.pixelWidths.GetColumnWidth(column);
    }

    /// <summary>
    /// Pixels over DPI: 96 pixels at 96 dpi give 1.0.
    /// </summary>
    public double GetColumnInches(int column)
    {
        return this.Rows(column) / this.dpi;
    }

    public double GetCellPercentage(int firstColumn, int lastColumn)
    {
        return this.percentScale.ToValue(this.percentWidths.GetRangeWidth(firstColumn, lastColumn));
    }

    public int GetCellPixels(int firstColumn, int lastColumn)
    {
        return this.pixelWidths.GetRangeWidth(firstColumn, lastColumn);
    }

    public double GetCellWidthUnits(int firstColumn, int lastColumn)
    {
        return this.GetCellPixels(firstColumn, lastColumn) / this.dpi;
    }

    public void FillCellPixels(int[] range)
    {
        this.pixelWidths.LocateColumnOffset(range);
    }

    /// <summary>
    /// range[1] and range[2] arrive in hundredths. Each is divided by 100, turned into the map's
    /// index units and resolved, then converted back and multiplied by 100; the int cast truncates
    /// any fraction. range[0] passes through unchanged.
    /// </summary>
    public void ScalePercentRange(int[] range)
    {
        range[1] = this.percentScale.ToIndex(range[1] / 100.0);
        range[2] = this.percentScale.ToIndex(range[2] / 100.0);
        this.percentWidths.LocateColumnOffset(range);
        range[1] = (int)(this.percentScale.ToValue(range[1]) * 100.0);
        range[2] = (int)(this.percentScale.ToValue(range[2]) * 100.0);
    }
}
