/*
 * Builds a System.Drawing GraphicsPath from path commands and keeps a current point beside it,
 * because GraphicsPath records only segments. The segment methods (LineTo, BezierCurveTo, CurveTo,
 * Rect, Arc) start at the current point and then move it, while MoveTo only moves the point. A
 * flag tracks whether line or curve segments were added; IsEmpty reports it, and AddPath and Clone
 * carry it between builders. Produce returns the live path object, not a copy.
 */
using System;

/// <summary>
/// A path consisting of connected lines and curves.
/// </summary>
internal sealed class GraphicsPathBuilder : IPathContext, IProducer<System.Drawing.Drawing2D.GraphicsPath>
{
    /// <summary>
    /// Produce returns this same object and SetPath replaces it, so changes made through either are
    /// shared with the caller.
    /// </summary>
    private System.Drawing.Drawing2D.GraphicsPath _path;
    /// <summary>
    /// Start of the next segment; GetY returns its X and GetCurrentY returns its Y.
    /// </summary>
    private System.Drawing.PointF _currentPoint;
    /// <summary>
    /// Starts true. LineTo and BezierCurveTo clear it, and Arc sets it back to true only while the
    /// path has no points.
    /// </summary>
    private bool _isDirect = true;

    /// <summary>
    /// Initializes a new instance of the <see cref="GraphicsPathBuilder"/> class.
    /// </summary>
    public GraphicsPathBuilder()
    {
        _path = new System.Drawing.Drawing2D.GraphicsPath();
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="GraphicsPathBuilder"/> class.
    /// </summary>
    public GraphicsPathBuilder(float x, float y) : this()
    {
        _currentPoint = new System.Drawing.PointF(x,y);
    }

    private GraphicsPathBuilder(System.Drawing.Drawing2D.GraphicsPath path, float x, float y)
    {
        _path = path;
        _currentPoint = new System.Drawing.PointF(x, y);
    }

    /// <summary>
    /// Gets the .Net graphics path.
    /// </summary>
    public System.Drawing.Drawing2D.GraphicsPath Produce()
    {
        return _path;
    }

  /// <summary>
  /// Sets the .Net graphics path.
  /// </summary>
  public void SetPath(System.Drawing.Drawing2D.GraphicsPath path)
  {
    _path = path;
  }

    /// <summary>
    /// Transforms the path.
    /// </summary>
    /// <param name="matrix">
    /// The transformation to apply.
    /// </param>
    public void Transform(IMatrixTransform matrix)
    {
        if (matrix == null)
        {
            return;
        }

        // The matrix must be a PathProvider, because its produced matrix is what
        // GraphicsPath.Transform applies to the points.
        _path.Transform((matrix as PathProvider).Produce());

        // The current point is not stored in the path, so it is transformed separately to stay
        // aligned with the moved segments.
        var x = _currentPoint.X;
        var y = _currentPoint.Y;
        matrix.Transform(x, y, out var transformedX, out var transformedY);
        _currentPoint.X = transformedX;
        _currentPoint.Y = transformedY;
    }

    /// <inheritdoc/>
    public void ClosePath()
    {
        _path.CloseFigure();
    }

    /// <inheritdoc/>
    public IPathContext Clone()
    {
        // The path is cloned so that later edits to the copy leave this builder untouched; the
        // current point and flag are copied as well.
        var path = new GraphicsPathBuilder((System.Drawing.Drawing2D.GraphicsPath)_path.Clone(), GetY(), GetCurrentY());
        path._isDirect = _isDirect;
        
        return path;
    }

    /// <inheritdoc/>
    public void BezierCurveTo(float x1, float y1, float x2, float y2, float x3, float y3)
    {
        _path.AddBezier(GetY(), GetCurrentY(), x1, y1, x2, y2, x3, y3);
        _currentPoint.X = x3;
        _currentPoint.Y = y3;

        _isDirect = false;
    }

    /// <inheritdoc/>
    public void CurveTo(float x2, float y2, float x3, float y3)
    {
        // The current point is used as the first control point, so the curve leaves along the
        // direction of its start.
        BezierCurveTo(GetY(), GetCurrentY(), x2, y2, x3, y3);
    }

    /// <inheritdoc/>
    public void Rect(float x1, float y1, float x3, float y3)
    {
        // The end point also serves as the second control point. For example, Rect(1,2,5,6) adds a
        // Bezier from the current point with controls (1,2) and (5,6), ending at (5,6).
        BezierCurveTo(x1, y1, x3, y3, x3, y3);
    }

    /// <inheritdoc/>
    public void Arc(float x, float y, float width, float height)
    {
        if (_path.PointCount == 0)
        {
            _isDirect = true;
        }

        // Traces three sides starting from the current point. With current (0,0), Arc(0,0,10,5)
        // adds (0,0)-(10,0)-(10,5)-(0,5).
        _path.AddLine(GetY(), GetCurrentY(), x + width, y);
        _path.AddLine(x + width, y, x + width, y + height);
        _path.AddLine(x + width, y + height, x, y + height);

        // Moves to (x, y) without adding a segment, so the next LineTo starts there.
        _currentPoint.X = x;
        _currentPoint.Y = y;
    }

    /// <inheritdoc/>
    public void MoveTo(float x, float y)
    {
        // Adds nothing to the path; it only changes where the next segment begins.
        _currentPoint.X = x;
        _currentPoint.Y = y;
    }

    /// <inheritdoc/>
    public void LineTo(float x, float y)
    {
        _path.AddLine(GetY(), GetCurrentY(), x, y);
        _currentPoint.X = x;
        _currentPoint.Y = y;

        _isDirect = false;
    }

    /// <inheritdoc/>
    public void SetLineWidth(int flatness)
    {
    }

    /// <inheritdoc/>
    public void AddPath(IPathContext value)
    {
        // An empty receiver takes over the other builder's flag. Otherwise the flag stays true
        // only if both flags are true.
        if (_path.PointCount == 0)
        {
            _isDirect = value.IsEmpty();
        }
        else
        {
            _isDirect &= value.IsEmpty();
        }

        var path = (value as GraphicsPathBuilder).Produce();
        if (path.PointCount > 0)
        {
            // Because connect is false, the added points start a new figure. The current point is
            // left unchanged.
            _path.AddPath(path, false);
        }
        else
        {
            // When there are no points to append, only the other builder's current point is taken
            // over.
            _currentPoint.X = value.GetY();
            _currentPoint.Y = value.GetCurrentY();
        }
    }

    /// <inheritdoc/>
    public float GetCurrentY()
    {
        return _currentPoint.Y;
    }

    /// <inheritdoc/>
    public float GetY()
    {
        return _currentPoint.X;
    }

    /// <inheritdoc/>
    public FillRuleKind GetTransform()
    {
        // Alternate is the GDI+ even-odd rule and Winding is its nonzero rule; SetTransform maps
        // them back the other way.
        switch (_path.FillMode)
        {
            case System.Drawing.Drawing2D.FillMode.Alternate:
                return FillRuleKind.EvenOdd;
            case System.Drawing.Drawing2D.FillMode.Winding:
                return FillRuleKind.Nonzero;
            default:
                throw new ArgumentOutOfRangeException();
        }
    }

    /// <inheritdoc/>
    public void SetTransform(FillRuleKind value)
    {
        switch (value)
        {
            case FillRuleKind.EvenOdd:
                _path.FillMode = System.Drawing.Drawing2D.FillMode.Alternate;
                break;
            case FillRuleKind.Nonzero:
                _path.FillMode = System.Drawing.Drawing2D.FillMode.Winding;
                break;
            default:
                throw new ArgumentOutOfRangeException(nameof(value));
        }
    }

    /// <inheritdoc/>
    public IBoundingBox GetBounds()
    {
        var rect = _path.GetBounds();

        return BoundsFactory.Create(rect.X, rect.Y, rect.Width, rect.Height, BoundsOptions.None);
    }

    /// <inheritdoc/>
    public bool IsPointInPath(float x, float y)
    {
      return _path.IsVisible(x, y);
    }

    /// <inheritdoc/>
    public bool IsEmpty()
    {
        return _isDirect;
    }

    /// <inheritdoc/>
    public bool IsBlank()
    {
        // PointF.IsEmpty is true only when both coordinates are zero, so a builder at (0,0) with
        // no segments counts as blank.
        return _path.PointCount == 0 && _currentPoint.IsEmpty;
    }
}
