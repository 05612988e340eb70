/*
 * Holds an ordered point array as a segment item, starting from an empty array, and reports itself
 * degenerate when the array is null or has fewer than two points.
 */
using System.Drawing;

/// <summary>
/// 线布局
/// </summary>
sealed class PolygonGeometry : SegmentItem
{
    private PointF[] m_Locations = new PointF[0];

    public PolygonGeometry()
    {
    }

    public PolygonGeometry(PointF[] points)
        : this()
    {
        this.SetPoints(points);
    }



    public PointF[] GetPoints()
    {
        return m_Locations;
    }
    public void SetPoints(PointF[] value)
    {
        m_Locations = value;
    }

    internal override bool IsDegenerate()
    {
        return GetPoints() == null || GetPoints().Length < 2;
    }
}
