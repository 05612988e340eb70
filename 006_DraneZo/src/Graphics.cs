/*
 * Declares drawing and geometry contracts with no bodies: shape sampling, easing, path rendering,
 * bounds, coordinate transforms, Bezier and vector maths, a fluent path builder and graphics
 * contexts. System.Drawing supplies the PointF, RectangleF and Color types used in their
 * signatures. Any state, such as a transform origin or a path under construction, belongs to the
 * implementers.
 */
using System.Drawing;

internal interface IShapeSampler
{
    bool IsClosed();

    /// <summary>
    /// SamplePoint and SampleTangent take the same length and position arguments, so one location
    /// can be queried for both a point and a tangent.
    /// </summary>
    ShapePoint SamplePoint(Measurement length, double position);

    ShapePoint SampleTangent(Measurement length, double position);
}

internal interface IEasingCurve
{
    double Ease(double time, double start, double end);
}

internal interface IPathRenderer
{
    void Render(ElementBase element, IElementObserver observer);
}

internal interface IBoundedElement
{
    bool IsVisible();

    RectangleF GetBounds();
}

/// <summary>
/// The origin has a getter and a setter, and Translate also takes x and y offsets. The interface
/// leaves to implementers how Translate affects the origin.
/// </summary>
internal interface IGeometryTransform
{
    PointF Transform(GeometrySource source);

    double Transform(LengthValue length, bool horizontal);

    void Translate(double x, double y);

    PointF GetOrigin();

    void SetOrigin(PointF origin);

    IWidthMeasure GetWidthMeasure();

    [OptionalResult(true)]
    Offset GetBoundingBox();

    [OptionalResult(true)]
    EvaluationResult Project(IChainable chain, ListContainer container);

    double GetScaleX();

    double GetScaleY();

    bool IsFlipped();

    void SetFlipped(bool flipped);
}

/// <summary>
/// ComVisible(true) exposes this holder to COM. Because it also inherits System.IDisposable, it can
/// be used in a using statement.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[JsAccess(JsExposureKind.Full)]
internal interface IResourceHolder : IDisposableHandle, System.IDisposable
{
    IGraphicsMatrix GetPrimary();

    void SetPrimary(IGraphicsMatrix primary);

    WrapMode GetSecondary();

    void SetSecondary(WrapMode secondary);
}

internal interface IBezierMath
{
    bool IsFlat();

    void Subdivide(float x, float y, float t, float[] result);

    /// <summary>
    /// Flatten both takes and returns a jagged float[][][], with rows and columns passed as
    /// separate int arguments.
    /// </summary>
    float[][][] Flatten(float x0, float y0, float x1, float y1, int rows, int columns, float[][][] patches);

    float[][] Interpolate(float x, float y, float t, int count, float[][] from, float[][] to);

    float[] GetCoefficients(bool horizontal);

    void SetColor(Color color);
}

internal interface IRenderContext2 : IRenderTarget, System.IDisposable
{
    IScalarSource GetGraphics();
}

/// <summary>
/// Every member returns IPathBuilder3, so calls can be chained, for example MoveTo(0, 0).LineTo(10,
/// 0).ClosePath().
/// </summary>
internal interface IPathBuilder3 : IStyleContext2
{
    IPathBuilder3 CurveTo(double x1, double y1, double x2, double y2);

    IPathBuilder3 LineTo(double x, double y);

    IPathBuilder3 MoveTo(double x, double y);

    IPathBuilder3 BezierTo(double x1, double y1, double x2, double y2, double x3, double y3);

    IPathBuilder3 QuadTo(double x1, double y1, double x2, double y2);

    IPathBuilder3 ArcTo(double x1, double y1, double x2, double y2);

    IPathBuilder3 ClosePath();

    IPathBuilder3 Reset();

    IPathBuilder3 Stroke();

    IPathBuilder3 Fill();

    IPathBuilder3 Transform();

    IPathBuilder3 Build();

    IPathBuilder3 Clone();

    IPathBuilder3 Flatten();

    IPathBuilder3 Simplify();

    IPathBuilder3 Close();

    IPathBuilder3 GetPoints();

    IPathBuilder3 GetSegments();
}

internal interface IGraphicsContext2
{
    Leaf GetState();

    void DrawText(TextFormat format, double x, double y, string text, double width, double height);

    void DrawImage(IStyleWriter writer);

    void DrawPath(ILineStyle lineStyle);

    Segment GetSegment();
}

internal interface IVectorMath
{
    void Transform(float[] values, FloatArrayCallback callback);

    bool TryTransform(float[] values);

    float Dot(float x, float y);

    float Scale(float factor);

    float GetLength();

    float GetAngle();

    float GetX();

    float GetY();
}

internal interface ITransformer2
{
    DrawingPrimitive Transform(DrawingPrimitive primitive);
}
