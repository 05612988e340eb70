/// <summary>
/// Stores an ordered polyline of points with its drawing surface, built from interleaved x,y values
/// or a point array, and passes itself to a visitor.
/// </summary>
internal sealed class PolylinePath : ShapeBase
{
    private readonly DrawingSurface surface;
    private readonly System.Collections.Generic.IList<PathPoint> points;

    public PolylinePath(float[] coordinates, DrawingSurface surface)
    {
        points = new System.Collections.Generic.List<PathPoint>();
        // Values pair up as x,y; an odd trailing value is dropped, so five values give two points.
        int count = coordinates.Length / 2;
        for (int i = 0; i < count; i++)
        {
            points.Add(new PathPoint(coordinates[i * 2], coordinates[i * 2 + 1]));
        }
        this.surface = surface;
        SetStateFlag(true);
    }

    public PolylinePath(PathPoint[] points, DrawingSurface surface)
    {
        // Copies the array, so later edits to the caller's array don't change this path.
        this.points = new System.Collections.Generic.List<PathPoint>(points);
        this.surface = surface;
        SetStateFlag(true);
    }

    /// <summary>
    /// Returns the stored list itself, not a copy.
    /// </summary>
    public System.Collections.Generic.IList<PathPoint> GetPoints() { return points; }

    public DrawingSurface GetSurface() { return surface; }

    public override void Accept(IShapeVisitor visitor)
    {
        visitor.Visit(this);
    }
}
