using System;
using System.Runtime.Serialization;

/// <summary>
/// Encapsulates a path of lines and curves that you can fill using the FillPath method. 
/// </summary>
[Serializable]
internal sealed class PathBuilder15 : System.Runtime.Serialization.ISerializable
{
    /// <summary>
    /// The path is not serialized directly; GetObjectData writes its points, types and fill mode,
    /// and the serialization constructor rebuilds it.
    /// </summary>
    [NonSerialized]
    private System.Drawing.Drawing2D.GraphicsPath internalPath;
    private System.Drawing.PointF? lastPoint = null;
    private System.Drawing.PointF? _lastStart;

    /// <summary>
    /// Constructors the GraphicsPath class.
    /// </summary>
    public PathBuilder15()
    {
        internalPath = new System.Drawing.Drawing2D.GraphicsPath(System.Drawing.Drawing2D.FillMode.Winding);
    }

    /// <summary>
    /// Constructors the GraphicsPath class.
    /// </summary>
    /// <param name="fillMode">Determines how the interior of this GraphicsPath is filled.</param>
    public PathBuilder15(System.Drawing.Drawing2D.FillMode fillMode)
    {
        internalPath = new System.Drawing.Drawing2D.GraphicsPath(fillMode);

        // Unlike the parameterless constructor, this one starts with a current point at the
        // origin, so CurveTo and LineTo work before any MoveTo.
        this.lastPoint = new System.Drawing.PointF();
    }

    /// <summary>
    /// Initialzes the GraphicsPath class.
    /// </summary>
    /// <param name="info"></param>
    /// <param name="context"></param>
    public PathBuilder15(SerializationInfo info, StreamingContext context)
    {
        // Deserialization assumes LastPoint was stored; when both arrays are missing, internalPath
        // stays null and later calls will throw.
        this.lastPoint = (System.Drawing.PointF?)info.GetValue("LastPoint", typeof(System.Drawing.PointF));

        var pointArray = (System.Drawing.PointF[])info.GetValue("PathPoints", typeof(System.Drawing.PointF[]));
        var pathTypes = (byte[])info.GetValue("PathTypes", typeof(byte[]));
        System.Drawing.Drawing2D.FillMode fillMode = (System.Drawing.Drawing2D.FillMode)info.GetValue("FillMode", typeof(System.Drawing.Drawing2D.FillMode));

        if (pointArray != null && pathTypes != null)
            internalPath = new System.Drawing.Drawing2D.GraphicsPath(pointArray, pathTypes, fillMode);
    }

    /// <summary>
    /// Starts a new figure at the specified point.
    /// </summary>
    public void MoveTo(float x, float y)
    {
        lastPoint = new System.Drawing.PointF(x, y);
        // StartFigure adds no point, so the move is recorded only in lastPoint until the next
        // segment is added.
        internalPath.StartFigure();
        _lastStart = lastPoint;
    }

    /// <summary>
    /// Adds a cubic Bézier curve to the current figure.
    /// </summary>
    public void CurveTo(
               float cp1X,
               float cp1Y,
               float cp2X,
               float cp2Y,
               float pX,
               float pY)
    {
        // Throws InvalidOperationException when there is no current point, that is, after the
        // parameterless constructor with no MoveTo.
        var lp = lastPoint.Value;

        internalPath.AddBezier(lp.X, lp.Y, cp1X, cp1Y, cp2X, cp2Y, pX, pY);

        lastPoint = new System.Drawing.PointF(pX, pY);
    }

    /// <summary>
    /// Adds a line segment to the current figure.
    /// </summary>
    /// <param name="point">System.Drawing.PointF struct that represents the location of the end of the line.</param>
    public void LineTo(System.Drawing.PointF point)
    {
        internalPath.AddLine(lastPoint.Value, point);

        lastPoint = point;
    }

    /// <summary>
    /// Adds an arc of a circle to the current figure.
    /// </summary>
    public void ArcTo(System.Drawing.RectangleF rect, float startAngle, float sweepAngle)
    {
        // The current point is not updated, so a following LineTo or CurveTo starts from the point
        // before the arc.
        internalPath.AddArc(rect, startAngle, sweepAngle);
    }

    /// <summary>
    /// Adds the specified System.Drawing.Drawing2D.GraphicsPath to this path.
    /// </summary>
    /// <param name="gp">System.Drawing.Drawing2D.GraphicsPath to add to this path.</param>
    /// <param name="connect">Boolean value that specifies whether the first figure in the added path is part of the last figure in this path. If true, and if both paths end and start, respectively, with lines, then the lines are joined to form a single line.</param>
    public void AddPath(System.Drawing.Drawing2D.GraphicsPath gp, bool connect)
    {
        // When connecting, a gap larger than rounding to three decimals is bridged with a straight
        // line; for example, 10.0004 and 10.0001 both round to 10.0 and count as the same point.
        if (connect && this.lastPoint != null)
        {
            if (Math.Round(gp.PathPoints[0].X, 3) != Math.Round(lastPoint.Value.X, 3) || Math.Round(gp.PathPoints[0].Y, 3) != Math.Round(lastPoint.Value.Y, 3))
                internalPath.AddLine((System.Drawing.PointF)lastPoint, gp.PathPoints[0]);
        }
        internalPath.AddPath(gp, connect);
        // Records the first point of the added path as the figure start only when no MoveTo has
        // set one yet.
        if (_lastStart == null)
            _lastStart = gp.PathPoints[0];
        lastPoint = gp.GetLastPoint();
    }

    /// <summary>
    /// Adds a rectangle to this path.
    /// </summary>
    /// <param name="rect">System.Drawing.Rectangle structure that represents the rectangle to add to this path.</param>
    public void AddRectangle(System.Drawing.RectangleF rect)
    {
        internalPath.AddRectangle(rect);
        lastPoint = internalPath.GetLastPoint();
    }

    /// <summary>
    /// Adds a text string to this path.
    /// </summary>
    /// <param name="s">String that represents the text to add.</param>
    /// <param name="family">System.Drawing.FontFamily that represents the family of the font to use for drawing the text.</param>
    /// <param name="style">One of the System.Drawing.FontStyle values that specifies the style of the added text.</param>
    /// <param name="emSize">Float value that specifies the size, in world units, of the em square used to draw the text.</param>
    /// <param name="origin">System.Drawing.Point structure that specifies the upper-left corner of the string to draw.</param>
    /// <param name="format">Drawing.StringFormat object that specifies formatting attributes such as line spacing and alignment, for example, of the added text.</param>
    public void AddText(string s, System.Drawing.FontFamily family, System.Drawing.FontStyle style, float emSize, System.Drawing.PointF origin, System.Drawing.StringFormat format)
    {
        internalPath.AddString(s, family, (int)style, emSize, origin, format);
        lastPoint = internalPath.GetLastPoint();
    }

    /// <summary>
    /// Closes the current figure.
    /// </summary>
    /// <param name="closeLastFigure">Boolean value that specifies whether to move the current point back to the start of the figure.</param>
    public void CloseFigure(bool closeLastFigure)
    {
        internalPath.CloseFigure();

        // With false, the current point stays where the last segment ended even though the figure
        // is closed.
        if (closeLastFigure)
            lastPoint = _lastStart;
    }

    /// <summary>
    /// Closes all open figures.
    /// </summary>
    /// <param name="startNewFigure">Specifies whether to move the current point to the last point of the path.</param>
    public void CloseAllFigures(bool startNewFigure)
    {
        internalPath.CloseAllFigures();
        if (startNewFigure)
        {
            // On an empty path, lastPoint is left unchanged.
            if (internalPath.PointCount > 0)
                lastPoint = internalPath.PathPoints[internalPath.PathPoints.Length - 1];
        }
    }

    /// <summary>
    /// Converts each curve in this path into a sequence of connected line segments.
    /// </summary>
    /// <param name="matrix">System.Drawing.Drawing2D.Matrix by which to transform this path before flattening.</param>
    /// <param name="flatness">Specifies the maximum permitted error between the curve and its flattened approximation.</param>
    public void Flatten(System.Drawing.Drawing2D.Matrix matrix, float flatness)
    {
        internalPath.Flatten(matrix, flatness);
    }

    /// <summary>
    /// Returns a rectangle that bounds this path.
    /// </summary>
    /// <returns>System.Drawing.RectangleF structure that represents a rectangle that bounds this GraphicsPath object.</returns>
    public System.Drawing.RectangleF GetBounds()
    {
        var bounds = this.internalPath.GetBounds();

        float minX = bounds.X;
        float minY = bounds.Y;
        // These hold width and height, not maximum coordinates, so they can go straight into
        // RectangleF.
        float maxX = bounds.Width;
        float maxY = bounds.Height;

        // Widens the bounds to include a current point that was moved to but not yet drawn. For
        // example, bounds (0,0,10,10) and a current point (-5,20) give (-5,0,15,20).
        if (this.lastPoint != null & this.internalPath.PointCount > 0 && this.lastPoint.Value != this.internalPath.GetLastPoint())
        {
            if (lastPoint.Value.X < bounds.X)
            {
                minX = lastPoint.Value.X;
            }

            maxX = Math.Max(bounds.Right, lastPoint.Value.X) - minX;

            if (lastPoint.Value.Y < bounds.Y)
            {
                minY = lastPoint.Value.Y;
            }

            maxY = Math.Max(bounds.Bottom, lastPoint.Value.Y) - minY;
        }

        var rect = new System.Drawing.RectangleF(minX, minY, maxX, maxY);

        return rect;
    }

    /// <summary>
    /// Gets the current point of this path.
    /// </summary>
    /// <returns>System.Drawing.PointF struct that represents the current point of this path.</returns>
    public System.Drawing.PointF GetCurrentPoint()
    {
        return lastPoint.Value;
    }

    /// <summary>
    /// Reverses the order of points in the PathPoints array of this GraphicsPath object.
    /// </summary>
    public void Reverse()
    {
        internalPath.Reverse();
        lastPoint = this.internalPath.GetLastPoint();
    }

    /// <summary>
    /// Starts a new figure without closing the current figure. All subsequent points added to the path are added to this new figure.
    /// </summary>
    public void StartFigure()
    {
        internalPath.StartFigure();
        // On an empty path, _lastStart is left unchanged.
        if (internalPath.PointCount > 0)
            _lastStart = internalPath.GetLastPoint();
    }

    /// <summary>
    /// Multiplies each point in the path by a specified matrix.
    /// </summary>
    public void Transform(System.Drawing.Drawing2D.Matrix matrix)
    {
        this.internalPath.Transform(matrix);

        // Both tracked points are moved with the path so that later segments and CloseFigure(true)
        // stay in the transformed space.
        if (lastPoint != null)
        {
            System.Drawing.PointF[] ptArray = new System.Drawing.PointF[] { (System.Drawing.PointF)lastPoint };

            matrix.TransformPoints(ptArray);

            lastPoint = ptArray[0];

            if (_lastStart != null)
            {
                ptArray = new System.Drawing.PointF[] { (System.Drawing.PointF)_lastStart };

                matrix.TransformPoints(ptArray);

                _lastStart = ptArray[0];
            }
        }
    }

    /// <summary>
    /// Gets a GraphicsPath object that represents the path.
    /// </summary>
    /// <returns>System.Drawing.Drawing2D.GraphicsPath object that represents the path.</returns>
    public System.Drawing.Drawing2D.GraphicsPath GetPath()
    {
        return internalPath;
    }

    /// <summary>
    /// Replaces the path with curves that enclose the area that is filled when the path is drawn by a specified pen.
    /// </summary>
    public void Widen(System.Drawing.Pen pen)
    {
        internalPath.Widen(pen);

        this.lastPoint = internalPath.GetLastPoint();
    }

    /// <summary>
    /// Gets or sets a System.Drawing.Drawing2D.FillMode enumeration that determines how the interiors of shapes in this path are filled.
    /// </summary>
    /// <returns>FillMode enumeration that determines how the interiors of shapes in this path are filled.</returns>
    public System.Drawing.Drawing2D.FillMode GetFillMode()
    {
        System.Drawing.Drawing2D.FillMode res = internalPath.FillMode;
        return res;
    }

    /// <summary>
    /// Sets FillMode enumeration that determines how the interiors of shapes in this path are filled by System.Drawing.Graphics.FillPath.
    /// </summary>
    public void SetFillMode(System.Drawing.Drawing2D.FillMode value)
    {
        internalPath.FillMode = value;
    }

    /// <summary>
    /// Gets last point of this path.
    /// </summary>
    public System.Drawing.PointF? GetCurrentPointOrNull()
    {
        return lastPoint;
    }

    /// <summary>
    /// Clones this object.
    /// </summary>
    public object Clone()
    {
        var g = new PathBuilder15();
        g.internalPath = (System.Drawing.Drawing2D.GraphicsPath)internalPath.Clone();
        // _lastStart is not copied, so CloseFigure(true) on the clone sets the current point to
        // null until MoveTo is called.
        g.lastPoint = lastPoint;

        var gp = g as object;

        return gp;
    }

    /// <summary>
    /// Writes the data needed to serialize the object.
    /// </summary>
    public void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        info.AddValue("LastPoint", lastPoint, typeof(System.Drawing.PointF));

        if (internalPath != null)
        {
            info.AddValue("PathPoints", internalPath.PathPoints, typeof(System.Drawing.PointF[]));
            info.AddValue("PathTypes", internalPath.PathTypes, typeof(byte[]));
            info.AddValue("FillMode", internalPath.FillMode, typeof(System.Drawing.Drawing2D.FillMode));
        }
    }
}
