/*
 * Converts between column indexes, stored widths and pixel or inch measures for one sheet. Widths
 * come from a ColumnWidthMap over a ScaleConverter2 of 100, and ColumnWidthConverter turns them
 * into pixels. When formulas are shown, pixel results are doubled, pixelsPerInch is halved, and
 * incoming pixels are halved first.
 */
using Aspose.Cells;

internal sealed class RowLimit : CellFormatBuffer
{
    [FieldFlag]
    readonly WorksheetCollection worksheets;
    readonly bool showFormulas;

    readonly double pixelsPerInch;

    readonly ColumnWidthMap widthMap;
    readonly ScaleConverter2 scale;

    internal RowLimit(Aspose.Cells.Cells c, int e)
    {
        worksheets = c.cbnq();
        showFormulas = c.cbmq.ShowFormulas;
        // If GetDpi returns 96, showing formulas gives 48 pixels per inch, matching the doubled
        // pixel widths.
        pixelsPerInch = showFormulas ? UnitConverter3.GetDpi() / 2d : UnitConverter3.GetDpi();
        scale = new ScaleConverter2(100d);
        widthMap = new ColumnWidthMap(c, e, this.scale);
    }

    public bool HasColumnWidth(int c)
    { return widthMap.GetColumnWidth(c) > 0; }

    public double GetColumnWidth(int c)
    { return scale.ToValue(widthMap.GetColumnWidth(c)); }

    public int Rows(int c)
    { return showFormulas ? ColumnWidthConverter.ToPixels(GetColumnWidth(c), worksheets) << 1 : ColumnWidthConverter.ToPixels(GetColumnWidth(c), worksheets); }

    public double GetColumnInches(int c)
    { return ColumnWidthConverter.ToPixels(GetColumnWidth(c), worksheets) / pixelsPerInch; }

    public double GetCellPercentage(int c, int e)
    { return scale.ToValue(widthMap.GetRangeWidth(c, e)); }

    public int GetCellPixels(int c, int e)
    { return showFormulas ? ColumnWidthConverter.ToPixels(GetCellPercentage(c, e), worksheets) << 1 : ColumnWidthConverter.ToPixels(GetCellPercentage(c, e), worksheets); }

    public double GetCellWidthUnits(int c, int e)
    { return ColumnWidthConverter.ToPixels(GetCellPercentage(c, e), worksheets) / pixelsPerInch; }

    /// <summary>
    /// c[1] and c[2] go from pixels to width units to scale indexes, and LocateColumnOffset then
    /// works on the array. The two entries are turned back into pixels afterwards, so the caller
    /// gets the values as they stand after LocateColumnOffset.
    /// </summary>
    public void FillCellPixels(int[] c)
    {
        c[1] = scale.ToIndex(ColumnWidthConverter.DisplayToWidthUnits(showFormulas ? c[1] >> 1 : c[1], worksheets));
        c[2] = scale.ToIndex(ColumnWidthConverter.DisplayToWidthUnits(showFormulas ? c[2] >> 1 : c[2], worksheets));

        widthMap.LocateColumnOffset(c);

        c[1] = ColumnWidthConverter.ToPixels(scale.ToValue(c[1]), worksheets);
        c[2] = ColumnWidthConverter.ToPixels(scale.ToValue(c[2]), worksheets);

        if (showFormulas)
        {
            c[1] <<= 1;
            c[2] <<= 1;
        }
    }

    public void ScalePercentRange(int[] c)
    {
        // Inputs are in hundredths, so 250 becomes 2.5 before ToIndex. Results are multiplied by
        // 100 and truncated by the int cast.
        c[1] = scale.ToIndex(c[1] / 100.0);
        c[2] = scale.ToIndex(c[2] / 100.0);
        widthMap.LocateColumnOffset(c);
        c[1] = (int)(scale.ToValue(c[1]) * 100.0);
        c[2] = (int)(scale.ToValue(c[2]) * 100.0);
    }
}
