/*
 * Accumulates the bounding rectangle of a path as it is traced through MoveTo, LineTo and
 * ReturnToAnchor, mapping each point through the render context's current state before merging it.
 */
using System.Drawing;
using System.Linq;

internal sealed class PathBoundsTracker
{
    private readonly IRenderContext _core;
    private PointF _end;
    private System.Nullable<RectangleF> _rect;
    private PointF _start;

    public PathBoundsTracker(IRenderContext core)
    {
        _core = core;
    }

    public void LineTo(PointF point)
    {
        Add(_start);
        Add(point);
        _start = point;
    }

    /// <summary>
    /// Adds the point given to the last MoveTo, closing the figure, and continues drawing from
    /// there.
    /// </summary>
    public void ReturnToAnchor()
    {
        Add(_end);
        _start = _end;
    }

    public void MoveTo(PointF point)
    {
        _end = point;
        _start = _end;
    }

    public void ResetBounds()
    {
        _rect = null;
    }

    internal System.Nullable<RectangleF> GetBounds()
    {
        return _rect;
    }

    private void Add(RectangleF bounds)
    {
        var scale = _core.GetState();
        bounds = Utils.Change(bounds, scale.Space());
        bounds = Transform(bounds);
        // Bounds stay null until the first point is added, and they grow by union until
        // ResetBounds.
        if (_rect != null)
            _rect = System.Drawing.RectangleF.Union(_rect.Value, bounds);
        else
            _rect = bounds;
    }

    private void Add(PointF offsets)
    {
        Add(new RectangleF(offsets, SizeF.Empty));
    }

    private RectangleF Transform(RectangleF bounds)
    {
        // Normalizes a negative height or width; for example Y 10 with Height -4 has Bottom 6, so
        // it becomes Y 6 with Height 4.
        if (bounds.Top > bounds.Bottom)
        {
            bounds.Y = bounds.Bottom;
            bounds.Height = bounds.Top - bounds.Bottom;
        }
        if (bounds.Left > bounds.Right)
        {
            bounds.X = bounds.Right;
            bounds.Width = bounds.Left - bounds.Right;
        }
        return bounds;
    }
}
