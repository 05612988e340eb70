/*
 * Stores a single point location and renders it as text: a fixed prefix followed by the formatted
 * X and Y coordinates.
 */
using System.Drawing;
using Aspose.Cells;
using Aspose.Cells.Rendering;
using Aspose.Cells.Utility;

internal sealed class PointLabel : SegmentItem
{
    private PointF location;

    public PointLabel()
    {
    }
    public PointLabel(PointF point, bool locked)
    {
        SetLocation(point);
    }
    internal PointLabel(PointF point, bool locked, bool bFromClone)
    {
        SetLocation(point);
    }

    public PointF GetLocation()
    {
        return location;
    }

    public void SetLocation(PointF value)
    {
        location = value;
    }

    /// <summary>
    /// Each call formats the current location, so the text reflects the latest SetLocation.
    /// </summary>
    internal override string ToText(string param1)
    {
        return StringTable.xjd(-301261557) + string.Format(StringTable.xjd(-301320734), GetLocation().X, GetLocation().Y);
    }
}
