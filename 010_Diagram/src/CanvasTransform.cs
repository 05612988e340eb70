/*
 * Holds a page size, page bounds, a drawing style and a shape list, and scales points and
 * rectangles by separate X and Y factors. The scale methods read scaleX and scaleY at call time,
 * so a setter call changes every later result. Shapes2 returns the held list itself, so edits to
 * it change this object's shapes. Page bounds are a separate field: setting the width or height
 * leaves them as they were.
 */
using System;
using System.Drawing;
using System.Collections.Generic;

internal sealed class CanvasTransform
{
	private float pageWidth;

	private float pageHeight;

	private RectangleF pageBounds;

	private IDrawingStyle printSettings;

	private List<IShapeInfo> shapes;

	private float scaleX;

	private float scaleY;

	public CanvasTransform()
	{
		// Width, height and bounds all start at 800 by 600, and both scales start at 1, so scaling
		// returns coordinates unchanged until a scale is set.
		pageWidth = 800f;
		pageHeight = 600f;
		pageBounds = new RectangleF(0f, 0f, 800f, 600f);
		printSettings = new ShapeStyle();
		shapes = new List<IShapeInfo>();
		scaleX = 1f;
		scaleY = 1f;
	}

	public float PageWidth2()
	{
		return pageWidth;
	}

	public void SetPageWidth2(float value)
	{
		pageWidth = value;
	}

	public float PageHeight2()
	{
		return pageHeight;
	}

	public void SetPageHeight2(float value)
	{
		pageHeight = value;
	}

	public float ScaleX2()
	{
		return scaleX;
	}

	public void SetScaleX2(float value)
	{
		scaleX = value;
	}

	public float ScaleY2()
	{
		return scaleY;
	}

	public void SetScaleY2(float value)
	{
		scaleY = value;
	}

	public RectangleF PageBounds2()
	{
		return pageBounds;
	}

	public void SetPageBounds2(RectangleF value)
	{
		pageBounds = value;
	}

	public IDrawingStyle PrintSettings2()
	{
		return printSettings;
	}

	public void SetPrintSettings2(IDrawingStyle value)
	{
		printSettings = value;
	}

	public List<IShapeInfo> Shapes2()
	{
		return shapes;
	}

	public void SetShapes2(List<IShapeInfo> value)
	{
		shapes = value;
	}

	public PointF ScalePoint(PointF point)
	{
		// Each axis has its own factor: with scaleX 2 and scaleY 0.5, the point (10, 20) becomes
		// (20, 10).
		return new PointF(point.X * scaleX, point.Y * scaleY);
	}

	public RectangleF ScaleRectangle(RectangleF rect)
	{
		// The origin is scaled as well as the size, so the rectangle moves as well as grows: (10,
		// 10, 5, 5) at scale 2 becomes (20, 20, 10, 10).
		return new RectangleF(rect.X * scaleX, rect.Y * scaleY, rect.Width * scaleX, rect.Height * scaleY);
	}

	public List<PointF> ScalePoints(List<PointF> points)
	{
		// Builds a new list with the input's count as capacity and leaves the input unchanged; a
		// null list throws on Count.
		List<PointF> list = new List<PointF>(points.Count);
		foreach (PointF item in points)
		{
			list.Add(ScalePoint(item));
		}
		return list;
	}
}
