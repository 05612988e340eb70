/*
 * Wraps one System.Drawing GraphicsPath and forwards each path operation to it, first turning the
 * project's point, rectangle, fill-mode, warp-mode, pen, matrix and font types into their GDI+
 * equivalents. Arrays go through GdiConversions, single values through their own conversion
 * methods, and results such as bounds, the last point and path points are converted back. The
 * wrapper owns the inner path: Dispose releases it, Clone gives the copy its own GraphicsPath, and
 * GetPath lets AddPath reach another wrapper's native object. Editing, transforming, flattening,
 * widening and warping all change the wrapped path in place.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class PathWrapper : ICloneable, IDisposable
{
    private GraphicsPath path;

    /// <summary>
    /// Adopts an existing GraphicsPath without copying it, so the wrapper then owns it and disposes
    /// it in Dispose; the caller must not dispose or share it.
    /// </summary>
    internal PathWrapper(GraphicsPath path)
    {
        this.path = path;
    }

    public PathWrapper(FillModeType fillMode)
    {
        path = new GraphicsPath(FillModeConverter.ToFillMode(fillMode));
    }

    /// <summary>
    /// Rebuilds a path from points plus a parallel array of GDI+ point-type bytes, such as those
    /// from GetPathPoints and GetPathTypes; GraphicsPath expects both arrays to have the same
    /// length.
    /// </summary>
    public PathWrapper(PointValue4[] points, byte[] types, FillModeType fillMode)
    {
        PointF[] nativePoints = GdiConversions.ToPointFArray(points);
        path = new GraphicsPath(nativePoints, types, FillModeConverter.ToFillMode(fillMode));
    }

    internal GraphicsPath GetPath()
    {
        return path;
    }

    /// <summary>
    /// GraphicsPath.Clone creates a separate native path, so the clone and the original can be
    /// changed and disposed independently.
    /// </summary>
    public object Clone()
    {
        return new PathWrapper((GraphicsPath)path.Clone());
    }

    public void Dispose()
    {
        path.Dispose();
    }

    public void Reset()
    {
        path.Reset();
    }

    public FillModeType GetFillMode()
    {
        return FillModeConverter.ToNativeFillMode(path.FillMode);
    }

    public void SetFillMode(FillModeType fillMode)
    {
        path.FillMode = FillModeConverter.ToFillMode(fillMode);
    }

    /// <summary>
    /// Makes the next added segment begin a new figure instead of joining the current one;
    /// CloseFigure also joins the figure's last point back to its first.
    /// </summary>
    public void StartFigure()
    {
        path.StartFigure();
    }

    public void CloseFigure()
    {
        path.CloseFigure();
    }

    public void CloseAllFigures()
    {
        path.CloseAllFigures();
    }

    public void SetMarkers()
    {
        path.SetMarkers();
    }

    public void Reverse()
    {
        path.Reverse();
    }

    public PointValue4 GetLastPoint()
    {
        return new PointValue4(path.GetLastPoint());
    }

    public bool IsVisible(float x, float y)
    {
        return path.IsVisible(x, y);
    }

    public bool IsVisible(PointValue4 point)
    {
        return path.IsVisible(point.cepb());
    }

    /// <summary>
    /// Tests against the outline the pen would draw, so the pen's width decides whether a point
    /// near the edge counts, unlike IsVisible, which tests the filled interior under the current
    /// fill mode.
    /// </summary>
    public bool IsOutlineVisible(float x, float y, PenWrapper pen)
    {
        return path.IsOutlineVisible(new PointF(x, y), pen.GetPen());
    }

    public bool IsOutlineVisible(PointValue4 point, PenWrapper pen)
    {
        return path.IsOutlineVisible(point.cepb(), pen.GetPen());
    }

    public void AddLine(PointValue4 start, PointValue4 end)
    {
        path.AddLine(start.cepb(), end.cepb());
    }

    public void AddLine(float x1, float y1, float x2, float y2)
    {
        path.AddLine(x1, y1, x2, y2);
    }

    public void AddLines(PointValue4[] points)
    {
        PointF[] nativePoints = GdiConversions.ToPointFArray(points);
        path.AddLines(nativePoints);
    }

    public void AddArc(FloatRect rect, float startAngle, float sweepAngle)
    {
        path.AddArc(rect.ToRectangleF(), startAngle, sweepAngle);
    }

    public void AddArc(float x, float y, float width, float height, float startAngle, float sweepAngle)
    {
        path.AddArc(x, y, width, height, startAngle, sweepAngle);
    }

    public void AddBezier(PointValue4 pt1, PointValue4 pt2, PointValue4 pt3, PointValue4 pt4)
    {
        path.AddBezier(pt1.cepb(), pt2.cepb(), pt3.cepb(), pt4.cepb());
    }

    public void AddBezier(float x1, float y1, float x2, float y2, float x3, float y3, float x4, float y4)
    {
        path.AddBezier(x1, y1, x2, y2, x3, y3, x4, y4);
    }

    public void AddBeziers(PointValue4[] points)
    {
        PointF[] nativePoints = GdiConversions.ToPointFArray(points);
        path.AddBeziers(nativePoints);
    }

    public void AddCurve(PointValue4[] points)
    {
        PointF[] nativePoints = GdiConversions.ToPointFArray(points);
        path.AddCurve(nativePoints);
    }

    public void AddCurve(PointValue4[] points, float tension)
    {
        PointF[] nativePoints = GdiConversions.ToPointFArray(points);
        path.AddCurve(nativePoints, tension);
    }

    public void AddCurve(PointValue4[] points, int offset, int numberOfSegments, float tension)
    {
        PointF[] nativePoints = GdiConversions.ToPointFArray(points);
        path.AddCurve(nativePoints, offset, numberOfSegments, tension);
    }

    public void AddClosedCurve(PointValue4[] points)
    {
        PointF[] nativePoints = GdiConversions.ToPointFArray(points);
        path.AddClosedCurve(nativePoints);
    }

    public void AddClosedCurve(PointValue4[] points, float tension)
    {
        PointF[] nativePoints = GdiConversions.ToPointFArray(points);
        path.AddClosedCurve(nativePoints, tension);
    }

    public void AddRectangle(FloatRect rect)
    {
        path.AddRectangle(rect.ToRectangleF());
    }

    public void AddRectangles(FloatRect[] rects)
    {
        RectangleF[] nativeRects = GdiConversions.ToRectangleFArray(rects);
        path.AddRectangles(nativeRects);
    }

    public void AddEllipse(FloatRect rect)
    {
        path.AddEllipse(rect.ToRectangleF());
    }

    public void AddEllipse(float x, float y, float width, float height)
    {
        path.AddEllipse(x, y, width, height);
    }

    /// <summary>
    /// GraphicsPath.AddPie has no RectangleF overload, only an integer Rectangle one, so the
    /// rectangle is unpacked into floats to keep fractional bounds.
    /// </summary>
    public void AddPie(FloatRect rect, float startAngle, float sweepAngle)
    {
        RectangleF bounds = rect.ToRectangleF();
        path.AddPie(bounds.X, bounds.Y, bounds.Width, bounds.Height, startAngle, sweepAngle);
    }

    public void AddPie(float x, float y, float width, float height, float startAngle, float sweepAngle)
    {
        path.AddPie(x, y, width, height, startAngle, sweepAngle);
    }

    public void AddPolygon(PointValue4[] points)
    {
        PointF[] nativePoints = GdiConversions.ToPointFArray(points);
        path.AddPolygon(nativePoints);
    }

    /// <summary>
    /// With connect true, GDI+ joins the first figure of the added path to the current last figure.
    /// The added path is only read and stays owned by its own wrapper.
    /// </summary>
    public void AddPath(PathWrapper addingPath, bool connect)
    {
        path.AddPath(addingPath.GetPath(), connect);
    }

    /// <summary>
    /// Only the font's family is used; size comes from emSize and style from the int flags, so the
    /// FontType2's own size and style are ignored.
    /// </summary>
    public void AddString(string text, FontType2 font, int style, float emSize, PointValue4 origin)
    {
        path.AddString(text, font.fcir().FontFamily, style, emSize, origin.cepb(), StringFormat.GenericDefault);
    }

    public void AddString(string text, FontType2 font, int style, float emSize, FloatRect layoutRect)
    {
        path.AddString(text, font.fcir().FontFamily, style, emSize, layoutRect.ToRectangleF(), StringFormat.GenericDefault);
    }

    /// <summary>
    /// Moves every point of the path in place; the GetBounds overloads that take a matrix only
    /// measure the transformed shape and leave the points unchanged.
    /// </summary>
    public void Transform(MatrixWrapper2 matrix)
    {
        path.Transform(matrix.GetMatrix());
    }

    public FloatRect GetBounds()
    {
        return new FloatRect(path.GetBounds());
    }

    public FloatRect GetBounds(MatrixWrapper2 matrix)
    {
        return new FloatRect(path.GetBounds(matrix.GetMatrix()));
    }

    public FloatRect GetBounds(MatrixWrapper2 matrix, PenWrapper pen)
    {
        return new FloatRect(path.GetBounds(matrix.GetMatrix(), pen.GetPen()));
    }

    /// <summary>
    /// Replaces curves with line segments in place; the other overloads apply the matrix first and
    /// take flatness as the allowed error of the approximation.
    /// </summary>
    public void Flatten()
    {
        path.Flatten();
    }

    public void Flatten(MatrixWrapper2 matrix)
    {
        path.Flatten(matrix.GetMatrix());
    }

    public void Flatten(MatrixWrapper2 matrix, float flatness)
    {
        path.Flatten(matrix.GetMatrix(), flatness);
    }

    /// <summary>
    /// Replaces the path with the outline of the area the pen would paint, so filling the result
    /// matches stroking the old path.
    /// </summary>
    public void Widen(PenWrapper pen)
    {
        path.Widen(pen.GetPen());
    }

    public void Widen(PenWrapper pen, MatrixWrapper2 matrix)
    {
        path.Widen(pen.GetPen(), matrix.GetMatrix());
    }

    public void Widen(PenWrapper pen, MatrixWrapper2 matrix, float flatness)
    {
        path.Widen(pen.GetPen(), matrix.GetMatrix(), flatness);
    }

    /// <summary>
    /// Maps the source rectangle onto the shape given by the destination points and moves every
    /// path point along with it, in place.
    /// </summary>
    public void Warp(PointValue4[] destPoints, FloatRect srcRect)
    {
        PointF[] nativePoints = GdiConversions.ToPointFArray(destPoints);
        path.Warp(nativePoints, srcRect.ToRectangleF());
    }

    public void Warp(PointValue4[] destPoints, FloatRect srcRect, MatrixWrapper2 matrix)
    {
        PointF[] nativePoints = GdiConversions.ToPointFArray(destPoints);
        path.Warp(nativePoints, srcRect.ToRectangleF(), matrix.GetMatrix());
    }

    public void Warp(PointValue4[] destPoints, FloatRect srcRect, MatrixWrapper2 matrix, WarpModeType warpMode)
    {
        PointF[] nativePoints = GdiConversions.ToPointFArray(destPoints);
        path.Warp(nativePoints, srcRect.ToRectangleF(), matrix.GetMatrix(), WarpModeExtensions.ToWarpMode(warpMode));
    }

    public void Warp(PointValue4[] destPoints, FloatRect srcRect, MatrixWrapper2 matrix, WarpModeType warpMode, float flatness)
    {
        PointF[] nativePoints = GdiConversions.ToPointFArray(destPoints);
        path.Warp(nativePoints, srcRect.ToRectangleF(), matrix.GetMatrix(), WarpModeExtensions.ToWarpMode(warpMode), flatness);
    }

    public int GetPointCount()
    {
        return path.PointCount;
    }

    /// <summary>
    /// Holds one type byte per point, index-aligned with GetPathPoints; together the two arrays can
    /// rebuild the path through the array constructor.
    /// </summary>
    public byte[] GetPathTypes()
    {
        return path.PathTypes;
    }

    public PointValue4[] GetPathPoints()
    {
        return GdiConversions.ToGagArray(path.PathPoints);
    }
}
