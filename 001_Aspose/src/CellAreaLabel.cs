/*
 * Pairs a spreadsheet cell range with a text label.
 */
using Aspose.Cells;

internal sealed class CellAreaLabel
{
    internal CellArea Area;

    internal string Text;
}
