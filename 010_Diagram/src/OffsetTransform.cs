using System.Drawing;

/// <summary>
/// Shift IBoundsProvider implementation
/// </summary>
internal sealed class OffsetTransform : IBoundsProvider
{
    /// <summary>
    /// A horizontal shift
    /// </summary>
    private float offsetX;

    /// <summary>
    /// A vertical shift
    /// </summary>
    private float offsetY;

    public OffsetTransform()
    {
    }

    /// <summary>
    /// Gets a horizontal shift
    /// </summary>
    public float GetOffsetX()
    {
        return this.offsetX;
    }

    /// <summary>
    /// Sets a horizontal shift
    /// </summary>
    public void SetOffsetX(float value)
    {
        this.offsetX = value;
    }

    /// <summary>
    /// Gets a vertical shift
    /// </summary>
    public float GetOffsetY()
    {
        return this.offsetY;
    }

    /// <summary>
    /// Sets a vertical shift
    /// </summary>
    public void SetOffsetY(float value)
    {
        this.offsetY = value;
    }

    /// <summary>
    /// Gets the default anchor mode
    /// </summary>
    public AnchorKind GetDefaultMode()
    {
        // The default of an enum is its zero value, whether or not a named member has that value.
        return default(AnchorKind);
    }

    /// <summary>
    /// Converts point
    /// </summary>
    /// <param name="point">A point</param>
    /// <returns>A converting result</returns>
    public PointF TransformPoint(PointF point)
    {
        // Adds the shift without scaling: the point (1, 2) with offsets (10, -5) becomes (11, -3).
        return new PointF(point.X + this.offsetX, point.Y + this.offsetY);
    }

    /// <summary>
    /// Converts rectangle
    /// </summary>
    /// <param name="rect">A rectangle</param>
    /// <returns>A converting result</returns>
    public RectangleF TransformRectangle(RectangleF rect)
    {
        // Only the origin moves; width and height are passed through unchanged.
        return new RectangleF(rect.X + this.offsetX, rect.Y + this.offsetY, rect.Width, rect.Height);
    }
}
