/*
 * Stores three points for a curve, each behind its own getter and setter, and passes an id and a
 * point count to Pair6. The public constructor supplies fixed values for both, while the protected
 * one lets derived types choose them.
 */
using System.Drawing;

internal class CurveBase : Pair6
{
    private PointF _firstAnchorPoint;
    private PointF _controlPoint1;
    private PointF _lastAnchorPoint;

    /// <summary>
    /// Arguments are stored in order as the first, second and third point, regardless of their
    /// parameter names.
    /// </summary>
    public CurveBase(PointF cp1, PointF endPoint, PointF begPoint) : base(4, 17)
    {
        SetFirstPoint(cp1);
        SetSecondPoint(endPoint);
        SetThirdPoint(begPoint);
    }
    protected CurveBase(int id, int pointc, PointF cp1, PointF endPoint, PointF begPoint) : base(id, pointc)
    {
        SetFirstPoint(cp1);
        SetSecondPoint(endPoint);
        SetThirdPoint(begPoint);
    }

    public PointF GetFirstPoint()
    {
        return _firstAnchorPoint;
    }

    public void SetFirstPoint(PointF value)
    {
        _firstAnchorPoint = value;
    }

    public PointF GetSecondPoint()
    {
        return _controlPoint1;
    }

    public void SetSecondPoint(PointF value)
    {
        _controlPoint1 = value;
    }

    public PointF GetThirdPoint()
    {
        return _lastAnchorPoint;
    }

    public void SetThirdPoint(PointF value)
    {
        _lastAnchorPoint = value;
    }
}
