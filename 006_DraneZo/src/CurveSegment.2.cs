/*
 * Stores three PointF values, which the constructor assigns in order through their setters; each
 * can be read or replaced afterwards.
 */
using System.Drawing;

#nullable enable

internal sealed class CurveSegment : NameBase3
{
    private PointF firstPoint;

    private PointF secondPoint;

    private PointF thirdPoint;

    /// <summary>
    /// The base constructor always receives the fixed pair 4 and 13, whatever points are passed.
    /// </summary>
    public CurveSegment(PointF first, PointF second, PointF third) : base(4, 13)
    {
        SetFirstPoint(first);
        SetSecondPoint(second);
        SetThirdPoint(third);
    }

    public PointF GetFirstPoint()
    {
        return firstPoint;
    }

    public void SetFirstPoint(PointF value)
    {
        firstPoint = value;
    }

    public PointF GetSecondPoint()
    {
        return secondPoint;
    }

    public void SetSecondPoint(PointF value)
    {
        secondPoint = value;
    }

    public PointF GetThirdPoint()
    {
        return thirdPoint;
    }

    public void SetThirdPoint(PointF value)
    {
        thirdPoint = value;
    }
}
