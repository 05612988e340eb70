/*
 * Pairs a PointF with a PointKind. The constructor casts the int directly, and such a cast accepts
 * values outside the enum's members.
 */
using System.Drawing;

internal sealed partial class TaggedPoint
{
    private PointF point;
    private TaggedPoint.PointKind type;

    public TaggedPoint(PointF point, int type)
    {
        this.point = point;
        this.type = (TaggedPoint.PointKind) type;
    }

    public PointF GetPosition()
    {
        return point;
    }

    public TaggedPoint.PointKind GetKind()
    {
        return type;
    }
}
