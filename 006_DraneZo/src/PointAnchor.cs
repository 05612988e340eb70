/*
 * Immutable holder of a PointF and a gre value; the constructor casts its integer to gre without a
 * range check.
 */
using System.Drawing;

internal sealed partial class PointAnchor
{
    private readonly PointF point;
    private readonly gre anchor;

    public PointAnchor(PointF uploc, int i)
    {
        point = uploc;
        anchor = (gre)i;
    }

    public PointF GetPoint()
    {
        return point;
    }

    public gre GetAnchor()
    {
        return anchor;
    }
}
