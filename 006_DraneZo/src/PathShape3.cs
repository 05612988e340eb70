/*
 * A cubic curve node holding a CubicBezier geometry and a ColorValue9 style that defaults to
 * black. Constructors accept an existing geometry, four points or three points, each optionally
 * with a style. The parameterless and style-only constructors leave the geometry null. Both Accept
 * overloads dispatch to VisitWzo, Transform rewrites the four points in place, and DeepCopy builds
 * an independent geometry.
 */
using System.Drawing;

internal sealed class PathShape3 : Node5, IErrorHandler, ICloneableShape
{
    private CubicBezier _geometry;
    private ColorValue9 _style = ColorValue9.Black;

    public PathShape3()
    {
    }

    public PathShape3(ColorValue9 style)
    {
        this._style = style;
    }

    public PathShape3(CubicBezier quadPoints)
    {
        this._geometry = quadPoints;
    }

    public PathShape3(CubicBezier quadPoints, ColorValue9 style)
        : this(quadPoints)
    {
        this._style = style;
    }

    /// <summary>
    /// The four points map in order to the start point, first control point, second control point
    /// and end point.
    /// </summary>
    public PathShape3(PointF point0, PointF point1, PointF point2, PointF point3)
    {
        _geometry = new CubicBezier();
        _geometry.SetStartPoint(point0);
        _geometry.SetControlPoint1(point1);
        _geometry.SetControlPoint2(point2);
        _geometry.SetEndPoint(point3);
    }

    public PathShape3(PointF point0, PointF point1, PointF point2, PointF point3, ColorValue9 style)
        : this(point0, point1, point2, point3)
    {
        this._style = style;
    }

    /// <summary>
    /// How three points become the curve's points is decided by the three-argument CubicBezier
    /// constructor.
    /// </summary>
    public PathShape3(PointF point0, PointF point1, PointF point2)
    {
        _geometry = new CubicBezier(point0, point1, point2);
    }

    public PathShape3(PointF point0, PointF point1, PointF point2, ColorValue9 style)
        : this(point0, point1, point2)
    {
        this._style = style;
    }

    public CubicBezier GetGeometry() {
        return _geometry; 
    }
    public void SetGeometry(CubicBezier value) {
        _geometry = value; 
    }

    /// <summary>
    /// Accepts the specified visitor.
    /// </summary>
    /// <param name="visitor">
    /// The visitor.
    /// </param>
    public override void Accept(NodeVisitor8 visitor) {
        visitor.VisitWzo(this); 
    }

    public override void Accept(ElementRenderer4 visitor) {
        visitor.VisitWzo(this); 
    }

    /// <summary>
    /// Returns this node whatever type is requested.
    /// </summary>
    public override Node5 GetByType(System.Type resultType) {
        return this; 
    }

    /// <summary>
    /// Requires a non-null geometry. The four points are copied into an array in start, control1,
    /// control2, end order and read back after TransformPoints, so that call must update the array
    /// in place. The existing CubicBezier is modified rather than replaced, so anything sharing it
    /// sees the change.
    /// </summary>
    public void Transform(TransformMatrix4 b) {
        PointF[] points = new PointF[4];
        points[0] = _geometry.GetStartPoint();
        points[1] = _geometry.GetControlPoint1();
        points[2] = _geometry.GetControlPoint2();
        points[3] = _geometry.GetEndPoint();
        b.TransformPoints(points);
        _geometry.SetStartPoint(points[0]);
        _geometry.SetControlPoint1(points[1]);
        _geometry.SetControlPoint2(points[2]);
        _geometry.SetEndPoint(points[3]);
    }

    /// <summary>
    /// Requires a non-null geometry. Copies each point's X and Y into new PointF values on a fresh
    /// CubicBezier, so transforming the copy leaves this node's geometry unchanged. The style value
    /// is passed to the copy as it is.
    /// </summary>
    public Node5 DeepCopy() {
        CubicBezier quadPoints;
        quadPoints = new CubicBezier();
        PointF point0 = _geometry.GetStartPoint();
        float y = point0.X;
        PointF point = _geometry.GetStartPoint();
        quadPoints.SetStartPoint(new PointF(y, point.Y));
        PointF point1 = _geometry.GetEndPoint();
        float x = point1.X;
        PointF point2 = _geometry.GetEndPoint();
        quadPoints.SetEndPoint(new PointF(x, point2.Y));
        PointF point3 = _geometry.GetControlPoint1();
        float x1 = point3.X;
        PointF point4 = _geometry.GetControlPoint1();
        quadPoints.SetControlPoint1(new PointF(x1, point4.Y));
        PointF point5 = _geometry.GetControlPoint2();
        float x2 = point5.X;
        PointF point6 = _geometry.GetControlPoint2();
        quadPoints.SetControlPoint2(new PointF(x2, point6.Y));
        PathShape3 copy = new PathShape3(quadPoints, _style);
        copy._geometry = quadPoints;
        return copy;
    }

    public ColorValue9 GetStyle() {
        return _style; 
    }
    public void SetStyle(ColorValue9 value) {
        _style = value; 
    }
}
