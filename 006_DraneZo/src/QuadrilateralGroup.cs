/*
 * Holds a start point, an end point, an active flag and a list of Quadrilateral items. GetPoints
 * returns that list directly, so callers add to or change it in place.
 */
using System.Collections.Generic;

internal sealed class QuadrilateralGroup
{
    private System.Drawing.PointF startPoint;

    private System.Drawing.PointF endPoint;

    private bool isActive;

    private List<Quadrilateral> points = new List<Quadrilateral>();

    internal System.Drawing.PointF GetStartPoint()
    {
        return startPoint;
    }

    internal void SetStartPoint(System.Drawing.PointF point)
    {
        startPoint = point;
    }

    internal System.Drawing.PointF GetEndPoint()
    {
        return endPoint;
    }

    internal void SetEndPoint(System.Drawing.PointF point)
    {
        endPoint = point;
    }

    internal bool GetIsActive()
    {
        return isActive;
    }

    internal void SetIsActive(bool value)
    {
        isActive = value;
    }

    /// <summary>
    /// True only when both points are PointF.IsEmpty, meaning both coordinates are zero. A start of
    /// (0,0) with an end of (0,5) is not empty.
    /// </summary>
    internal bool IsEmpty()
    {
        if (GetStartPoint().IsEmpty)
        {
            return GetEndPoint().IsEmpty;
        }

        return false;
    }

    internal List<Quadrilateral> GetPoints()
    {
        return points;
    }
}
