using System.Drawing;

/// <summary>
///     Tracks the region touched by drawing.
/// </summary>
internal sealed class DirtyRegionTracker
{
    private readonly IPrintSession _context;
    private RectangleF? _frame;
    private PointF _textVector;
    private PointF _textVectorLast;

    /// <summary>
    ///     Initializes a new instance of the <see cref="DirtyRegionTracker" /> class.
    /// </summary>
    /// <param name="context">The context.</param>
    public DirtyRegionTracker(IPrintSession context)
    {
        _context = context;
    }

    /// <summary>
    ///     Draws a line to the point.
    /// </summary>
    /// <param name="vector">Vector point.</param>
    public void LineTo(PointF vector)
    {
        // The previous point is included as well, so a line from the initial origin still counts
        // even without a BeginAt call.
        Include(_textVector);
        Include(vector);
        _textVector = vector;
    }

    /// <summary>
    ///     Returns to the stored point.
    /// </summary>
    public void ReturnToAnchor()
    {
        // Returning to the anchor includes it, which marks the region it covers.
        Include(_textVectorLast);
        _textVector = _textVectorLast;
    }

    /// <summary>
    ///     Stores the text vector.
    /// </summary>
    /// <param name="vector">Vector point.</param>
    public void BeginAt(PointF vector)
    {
        _textVectorLast = vector;
        _textVector = _textVectorLast;
    }

    /// <summary>
    ///     Resets this instance.
    /// </summary>
    public void ClearDirty()
    {
        _frame = null;
    }

    /// <summary>
    ///     Gets the document frame.
    /// </summary>
    internal RectangleF? GetDirtyRegion()
    {
        return _frame;
    }

    /// <summary>
    ///     Sets the frame.
    /// </summary>
    /// <param name="rectangle">Find rectangle.</param>
    private void Include(RectangleF rectangle)
    {
        // Points are mapped through the current graphics transform before the union, so changing
        // the transform mid-path affects only later points.
        ElementState state = _context.GetGraphics();
        rectangle = GeometryHelper4.TransformBounds(rectangle, state.Content());
        rectangle = Normalize(rectangle);

        if (_frame.HasValue)
        {
            _frame = RectangleF.Union(_frame.Value, rectangle);
        }
        else
        {
            _frame = rectangle;
        }
    }

    /// <summary>
    ///     Sets the frame.
    /// </summary>
    /// <param name="point">Find point.</param>
    private void Include(PointF point)
    {
        // A zero-size rectangle still grows the union, because RectangleF.Union uses its corners.
        Include(new RectangleF(point, SizeF.Empty));
    }

    /// <summary>
    ///     Normalize rectangle.
    /// </summary>
    /// <param name="rect">Rectangle for normalize.</param>
    private RectangleF Normalize(RectangleF rect)
    {
        if (rect.Top > rect.Bottom)
        {
            rect.Y = rect.Bottom;
            rect.Height = rect.Top - rect.Bottom;
        }

        if (rect.Left > rect.Right)
        {
            rect.X = rect.Right;
            rect.Width = rect.Left - rect.Right;
        }

        return rect;
    }
}
