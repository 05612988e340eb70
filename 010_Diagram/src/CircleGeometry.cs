/// <summary>
/// Represents a circle given by its center and radius.
/// </summary>
internal sealed class CircleGeometry : GeometryBase
{

    private float centerX;
    private float centerY;
    private float radius;

    /// <summary>
    /// Initializes a new instance of the <see cref="CircleGeometry" /> class.
    /// </summary>
    public CircleGeometry()
    {
    }

    /// <summary>
    /// Gets or sets the X coordinate of the center of the circle.
    /// </summary>
    public float CenterX
    {
        get { return centerX; }
        set { centerX = value; }
    }

    /// <summary>
    /// Gets or sets the Y coordinate of the center of the circle.
    /// </summary>
    public float CenterY
    {
        get { return centerY; }
        set { centerY = value; }
    }

    /// <summary>
    /// Gets or sets the radius of the circle.
    /// </summary>
    public float Radius
    {
        get { return radius; }
        set { radius = value; }
    }

    /// <summary>
    /// Returns the kind of this geometry.
    /// </summary>
    /// <returns>Returns this shape kind.</returns>
    public override GeometryKind Kind()
    {
        return (GeometryKind)2;
    }

    public override System.Drawing.RectangleF __nf2c2aceab2d812cd7cda6eed()
    {
        // Bounding square of the circle; for example center (10, 5) with radius 3 gives the
        // rectangle (7, 2, 6, 6).
        var r = new System.Drawing.RectangleF(centerX - radius, centerY - radius, radius * 2, radius * 2);
        return sgu(r);
    }
}
