using System.Drawing;

/// <summary>
/// Holds the three points of a curve segment.
/// </summary>
internal class CubicSegment2 : NameBase3
{

    /// <summary>
    /// Initializes a new instance of the <see cref="T:CubicSegment2"/> class.
    /// </summary>
    /// <param name="first">
    /// The first point.
    /// </param>
    /// <param name="second">
    /// The second point.
    /// </param>
    /// <param name="third">
    /// The third point.
    /// </param>
    public CubicSegment2(
        PointF first, PointF second, PointF third) :
            base(4, 17)
    {
        // The base arguments are fixed for this type, and derived types give their own through the
        // protected constructor. Points are stored as given with no check, so equal or coincident
        // points are kept.
        this.SetFirstPoint(first);
        this.SetSecondPoint(second);
        this.SetThirdPoint(third);
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="T:CubicSegment2"/> class.
    /// </summary>
    /// <param name="properties">
    /// The properties.
    /// </param>
    /// <param name="precedence">
    /// The precedence.
    /// </param>
    /// <param name="first">
    /// The first point.
    /// </param>
    /// <param name="second">
    /// The second point.
    /// </param>
    /// <param name="third">
    /// The third point.
    /// </param>
    protected CubicSegment2(int properties,
        int precedence,
        PointF first, PointF second, PointF third) :
            base(properties, precedence)
    {

        this.SetFirstPoint(first);
        this.SetSecondPoint(second);
        this.SetThirdPoint(third);
    }

    /// <summary>
    /// Gets the first point.
    /// </summary>
    /// <returns>
    /// A <see cref="T:PointF"/>.
    /// </returns>
    public PointF GetFirstPoint()
    {
        // PointF is a struct, so each getter returns a copy. Changing the returned point leaves
        // the segment unchanged, and the matching setter must be called instead.
        return this.firstPoint;
    }

    /// <summary>
    /// Sets the first point.
    /// </summary>
    /// <param name="value">
    /// The point.
    /// </param>
    public void SetFirstPoint(PointF value)
    {
        this.firstPoint = value;
    }

    /// <summary>
    /// Gets the second point.
    /// </summary>
    /// <returns>
    /// A <see cref="T:PointF"/>.
    /// </returns>
    public PointF GetSecondPoint()
    {
        return this.secondPoint;
    }

    /// <summary>
    /// Sets the second point.
    /// </summary>
    /// <param name="value">
    /// The point.
    /// </param>
    public void SetSecondPoint(PointF value)
    {
        this.secondPoint = value;
    }

    /// <summary>
    /// Gets the third point.
    /// </summary>
    /// <returns>
    /// A <see cref="T:PointF"/>.
    /// </returns>
    public PointF GetThirdPoint()
    {
        return this.thirdPoint;
    }

    /// <summary>
    /// Sets the third point.
    /// </summary>
    /// <param name="value">
    /// The point.
    /// </param>
    public void SetThirdPoint(PointF value)
    {
        this.thirdPoint = value;
    }

    /// <summary>
    /// Both constructors always set all three points, so the origin default is never seen.
    /// </summary>
    private PointF firstPoint;
    private PointF secondPoint;
    private PointF thirdPoint;
}
