/*
 * Creates a pair of chart formatting objects for a chart title, sets both to automatic layout with
 * an empty color, and hands them out through the getters.
 */
using System.Drawing;

internal sealed class StyleSet : ManagedResource
{
    internal StyleSet(ChartTitle sheet)
    {
        cellStyle = new FillFormat3(sheet, BrushKind.Automatic);
        // The fill object is given this set as its owner, unlike the cell style object.
        fillStyle = new BrushFactory3(sheet, this, ElementKind2.Fill);
        fillStyle.SetLayoutOption(ChartLayoutOption.Automatic);
        fillStyle.SetColor(Color.Empty);
        cellStyle.SetLayoutOption(ChartLayoutOption.Automatic);
        cellStyle.SetColor(Color.Empty);
    }

    internal FillFormat3 GetCellStyle()
    {
        return cellStyle;
    }

    internal BrushFactory3 GetFillStyle()
    {
        return fillStyle;
    }
}
