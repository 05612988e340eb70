/*
 * Wraps one GDI+ GraphicsPath behind the program's own geometry types, and owns that path. Each
 * method converts its PointWrapper, FloatRectangle, MatrixWrapper, PenWrapper or FontHolder2
 * arguments to System.Drawing values and forwards the call. Fill modes of type nyq are mapped in
 * and out through jzn, and warp modes of type oys go through wnq.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class GradientSource2 : ICloneable, IDisposable
{
	private GraphicsPath path;

	/// <summary>
	/// Takes over the given path without copying it, so disposing this wrapper also disposes that
	/// path. Clone relies on this to adopt its fresh copy.
	/// </summary>
	internal GradientSource2(GraphicsPath graphicsPath)
	{
		path = graphicsPath;
	}

	/// <summary>
	/// Starts an empty path with the given fill mode.
	/// </summary>
	public GradientSource2(nyq ordering)
	{
		path = new GraphicsPath(jzn.clws(ordering));
	}

	/// <summary>
	/// The types array holds one GDI+ point-type byte per point, so its length must match the point
	/// count or GraphicsPath rejects the input.
	/// </summary>
	public GradientSource2(PointWrapper[] points, byte[] types, nyq ordering)
	{
		PointF[] pts = ShapeConverter2.ToPointFs(points);
		path = new GraphicsPath(pts, types, jzn.clws(ordering));
	}

	/// <summary>
	/// Returns the wrapped path itself, not a copy, so changes made through it show up in this
	/// wrapper. AddPath uses it to reach another wrapper's path.
	/// </summary>
	internal GraphicsPath GetNativePath()
	{
		return path;
	}

	/// <summary>
	/// GraphicsPath.Clone copies the points and types, so the clone and the original can be changed
	/// or disposed independently.
	/// </summary>
	public object Clone()
	{
		return new GradientSource2((GraphicsPath)path.Clone());
	}

	public void Dispose()
	{
		path.Dispose();
	}

	public void Reset()
	{
		path.Reset();
	}

	public nyq GetFillMode()
	{
		return jzn.clwt(path.FillMode);
	}

	public void SetFillMode(nyq ordering)
	{
		path.FillMode = jzn.clws(ordering);
	}

	/// <summary>
	/// Begins a new subpath without closing the current one, so the next shape is not joined to the
	/// previous point.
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

	public void ReverseFigures()
	{
		path.Reverse();
	}

	public PointWrapper GetLastPoint()
	{
		return new PointWrapper(path.GetLastPoint());
	}

	/// <summary>
	/// Tests against the filled interior, so the result depends on the current fill mode.
	/// </summary>
	public bool IsVisiblePoint(float x, float y)
	{
		return path.IsVisible(x, y);
	}

	public bool IsVisible(PointWrapper pt)
	{
		return path.IsVisible(pt.GetPoint());
	}

	/// <summary>
	/// Tests against the band the pen would stroke along the outline, so a wider pen accepts points
	/// farther from the edge.
	/// </summary>
	public bool IsOutlinePointVisible(float x, float y, PenWrapper pen)
	{
		return path.IsOutlineVisible(new PointF(x, y), pen.GetPen());
	}

	public bool IsOutlineVisible(PointWrapper pt, PenWrapper pen)
	{
		return path.IsOutlineVisible(pt.GetPoint(), pen.GetPen());
	}

	public void AddLine(PointWrapper pt1, PointWrapper pt2)
	{
		path.AddLine(pt1.GetPoint(), pt2.GetPoint());
	}

	public void AddLine(float x1, float y1, float x2, float y2)
	{
		path.AddLine(x1, y1, x2, y2);
	}

	public void AddLines(PointWrapper[] pts)
	{
		PointF[] lines = ShapeConverter2.ToPointFs(pts);
		path.AddLines(lines);
	}

	public void AddArc(FloatRectangle rect, float startAngle, float sweepAngle)
	{
		path.AddArc(rect.ToRectangleF(), startAngle, sweepAngle);
	}

	public void AddArc(float x, float y, float width, float height, float startAngle, float sweepAngle)
	{
		path.AddArc(x, y, width, height, startAngle, sweepAngle);
	}

	public void AddBezier(PointWrapper pt1, PointWrapper pt2, PointWrapper pt3, PointWrapper pt4)
	{
		path.AddBezier(pt1.GetPoint(), pt2.GetPoint(), pt3.GetPoint(), pt4.GetPoint());
	}

	public void AddBezier(float x1, float y1, float x2, float y2, float x3, float y3, float x4, float y4)
	{
		path.AddBezier(x1, y1, x2, y2, x3, y3, x4, y4);
	}

	/// <summary>
	/// GDI+ reads the points as a start point followed by three points per segment, so 7 points
	/// give two joined Bézier curves.
	/// </summary>
	public void AddBeziers(PointWrapper[] pts)
	{
		PointF[] bezierPoints = ShapeConverter2.ToPointFs(pts);
		path.AddBeziers(bezierPoints);
	}

	public void AddCurve(PointWrapper[] pts)
	{
		PointF[] curvePoints = ShapeConverter2.ToPointFs(pts);
		path.AddCurve(curvePoints);
	}

	/// <summary>
	/// Tension shapes the cardinal spline through the points: 0 gives straight segments. The longer
	/// overload draws only numberOfSegments segments starting at offset.
	/// </summary>
	public void AddCurve(PointWrapper[] pts, float tension)
	{
		PointF[] curvePoints = ShapeConverter2.ToPointFs(pts);
		path.AddCurve(curvePoints, tension);
	}

	public void AddCurve(PointWrapper[] pts, int offset, int numberOfSegments, float tension)
	{
		PointF[] curvePoints = ShapeConverter2.ToPointFs(pts);
		path.AddCurve(curvePoints, offset, numberOfSegments, tension);
	}

	public void AddClosedCurve(PointWrapper[] pts)
	{
		PointF[] curvePoints = ShapeConverter2.ToPointFs(pts);
		path.AddClosedCurve(curvePoints);
	}

	public void AddClosedCurve(PointWrapper[] pts, float tension)
	{
		PointF[] curvePoints = ShapeConverter2.ToPointFs(pts);
		path.AddClosedCurve(curvePoints, tension);
	}

	public void AddRectangle(FloatRectangle rect)
	{
		path.AddRectangle(rect.ToRectangleF());
	}

	public void AddRectangles(FloatRectangle[] rects)
	{
		RectangleF[] rectf = ShapeConverter2.ToRectangles(rects);
		path.AddRectangles(rectf);
	}

	public void AddEllipse(FloatRectangle rect)
	{
		path.AddEllipse(rect.ToRectangleF());
	}

	public void AddEllipse(float x, float y, float width, float height)
	{
		path.AddEllipse(x, y, width, height);
	}

	/// <summary>
	/// The rectangle is unpacked into floats because GraphicsPath.AddPie has no RectangleF
	/// overload, which keeps fractional bounds.
	/// </summary>
	public void AddPie(FloatRectangle rect, float startAngle, float sweepAngle)
	{
		RectangleF bounds = rect.ToRectangleF();
		path.AddPie(bounds.X, bounds.Y, bounds.Width, bounds.Height, startAngle, sweepAngle);
	}

	public void AddPie(float x, float y, float width, float height, float startAngle, float sweepAngle)
	{
		path.AddPie(x, y, width, height, startAngle, sweepAngle);
	}

	public void AddPolygon(PointWrapper[] pts)
	{
		PointF[] poly = ShapeConverter2.ToPointFs(pts);
		path.AddPolygon(poly);
	}

	/// <summary>
	/// With connect true, the first figure of the added path is joined to the last figure of this
	/// one.
	/// </summary>
	public void AddPath(GradientSource2 graphicsPath, bool connect)
	{
		path.AddPath(graphicsPath.GetNativePath(), connect);
	}

	/// <summary>
	/// The int named layout is passed as the font style flags. Only the font's family is used, and
	/// emSize sets the size in place of the font's own size.
	/// </summary>
	public void AddText(string str, FontHolder2 font, int layout, float emSize, PointWrapper origin)
	{
		path.AddString(str, font.GetFont().FontFamily, layout, emSize, origin.GetPoint(), StringFormat.GenericDefault);
	}

	public void AddText(string str, FontHolder2 font, int layout, float emSize, FloatRectangle layout2)
	{
		path.AddString(str, font.GetFont().FontFamily, layout, emSize, layout2.ToRectangleF(), StringFormat.GenericDefault);
	}

	/// <summary>
	/// Rewrites the stored points through the matrix. Unlike GetBounds with a matrix, this change
	/// is permanent.
	/// </summary>
	public void Transform(MatrixWrapper matrix)
	{
		path.Transform(matrix.apkt());
	}

	public FloatRectangle GetBounds()
	{
		return new FloatRectangle(path.GetBounds());
	}

	public FloatRectangle GetBounds(MatrixWrapper matrix)
	{
		return new FloatRectangle(path.GetBounds(matrix.apkt()));
	}

	/// <summary>
	/// Adds the pen's stroke to the bounds of the transformed path without changing the stored
	/// points.
	/// </summary>
	public FloatRectangle GetBounds(MatrixWrapper matrix, PenWrapper pen)
	{
		return new FloatRectangle(path.GetBounds(matrix.apkt(), pen.GetPen()));
	}

	public void Flatten()
	{
		path.Flatten();
	}

	public void Flatten(MatrixWrapper matrix)
	{
		path.Flatten(matrix.apkt());
	}

	public void Flatten(MatrixWrapper matrix, float flatness)
	{
		path.Flatten(matrix.apkt(), flatness);
	}

	/// <summary>
	/// Replaces the path with the outline of what the pen would draw, so the result can be filled
	/// as a shape.
	/// </summary>
	public void Widen(PenWrapper pen)
	{
		path.Widen(pen.GetPen());
	}

	public void Widen(PenWrapper pen, MatrixWrapper matrix)
	{
		path.Widen(pen.GetPen(), matrix.apkt());
	}

	public void Widen(PenWrapper pen, MatrixWrapper matrix, float flatness)
	{
		path.Widen(pen.GetPen(), matrix.apkt(), flatness);
	}

	/// <summary>
	/// Maps srcRect onto the shape given by destPoints: three points give a parallelogram and four
	/// give a quadrilateral.
	/// </summary>
	public void Warp(PointWrapper[] destPoints, FloatRectangle srcRect)
	{
		PointF[] pointfs = ShapeConverter2.ToPointFs(destPoints);
		path.Warp(pointfs, srcRect.ToRectangleF());
	}

	public void Warp(PointWrapper[] destPoints, FloatRectangle srcRect, MatrixWrapper matrix)
	{
		PointF[] pointfs = ShapeConverter2.ToPointFs(destPoints);
		path.Warp(pointfs, srcRect.ToRectangleF(), matrix.apkt());
	}

	public void Warp(PointWrapper[] destPoints, FloatRectangle srcRect, MatrixWrapper matrix, oys warpMode)
	{
		PointF[] pointfs = ShapeConverter2.ToPointFs(destPoints);
		path.Warp(pointfs, srcRect.ToRectangleF(), matrix.apkt(), wnq.ftio(warpMode));
	}

	public void Warp(PointWrapper[] destPoints, FloatRectangle srcRect, MatrixWrapper matrix, oys warpMode, float flatness)
	{
		PointF[] pointfs = ShapeConverter2.ToPointFs(destPoints);
		path.Warp(pointfs, srcRect.ToRectangleF(), matrix.apkt(), wnq.ftio(warpMode), flatness);
	}

	public int GetPointCount()
	{
		return path.PointCount;
	}

	public byte[] GetPathTypes()
	{
		return path.PathTypes;
	}

	public PointWrapper[] GetPathPoints()
	{
		return ShapeConverter2.ToPointWrappers(path.PathPoints);
	}
}
