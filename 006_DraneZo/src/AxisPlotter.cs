/*
 * Builds, and optionally fills, a region bounded by a straight line across a drawing area. The
 * constructor fixes a point (width, bottom), two line coefficients, a colour and a path builder
 * from ObjectFactory6 for the render kind. Draw records the line's two ends in linePoints and
 * traces the region into that builder. When fill is set, it hands a solid fill to the GDI renderer
 * or to the shape group, clipped when clipRect has area.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class AxisPlotter
{
	private RenderFlags2 kind;

	protected float left;

	protected float top;

	protected float width;

	protected float bottom;

	protected float coefficientA;

	protected float coefficientB;

	protected Color color;

	protected IPathBuilder7 path;

	private IBox4 clipRect;

	public PointF[] linePoints = new PointF[2];

	public AxisPlotter(float left, float top, float width, float height, float widthI, float heightI, Color color, IBox4 clipRect, RenderFlags2 funcType)
	{
		kind = funcType;
		this.left = left;
		this.top = top;
		this.width = width;
		bottom = height;
		// Coefficients under 0.01 in magnitude become exactly 0, so Draw's equality tests pick the
		// vertical or horizontal case. For example, 0.005 becomes 0 while 0.02 stays as it is.
		if (Math.Abs(widthI) < 0.01f)
		{
			coefficientA = 0f;
		}
		else
		{
			coefficientA = widthI;
		}
		if (Math.Abs(heightI) < 0.01f)
		{
			coefficientB = 0f;
		}
		else
		{
			coefficientB = heightI;
		}
		this.color = color;
		path = ObjectFactory6.CreateBorder(funcType);
		this.clipRect = clipRect;
	}

	public IPathBuilder7 GetPath()
	{
		return path;
	}

	/// <summary>
	/// Returns c in a*x + b*y + c = 0 for the line through (x, y). For x=10, y=20, a=1 and b=2 it
	/// gives -50.
	/// </summary>
	protected float SolveY(float x, float y, float a, float b)
	{
		return 0f - (y * b + x * a);
	}

	public void Draw(ITransaction transaction, float areaWidth, float areaHeight, bool fill, IMatrix matrix)
	{
		// B is tested first, so when both coefficients are zero the vertical case at x=width is
		// taken.
		if (coefficientB == 0f)
		{
			linePoints[0] = new PointF(width, 0f);
			linePoints[1] = new PointF(width, areaHeight);
			path.MoveTo(width, 0f);
			path.LineTo(width, areaHeight);
			path.LineTo(left, areaHeight);
			path.LineTo(left, 0f);
		}
		else if (coefficientA == 0f)
		{
			linePoints[0] = new PointF(0f, bottom);
			linePoints[1] = new PointF(areaWidth, bottom);
			path.MoveTo(0f, bottom);
			path.LineTo(areaWidth, bottom);
			path.LineTo(areaWidth, top);
			path.LineTo(0f, top);
		}
		else
		{
			float constant = SolveY(width, bottom, coefficientA, coefficientB);
			// Solves for y at x=0 and at x=areaWidth. Continuing the example with areaWidth=100
			// gives startY=25 and endY=-25.
			float startY = (0f - constant) / coefficientB;
			float endY = (0f - (constant + areaWidth * coefficientA)) / coefficientB;
			linePoints[0] = new PointF(0f, (float)Math.Round(startY));
			linePoints[1] = new PointF(areaWidth, (float)Math.Round(endY));
			// The traced edge is shifted by 1/2000 of the line's rise, never less than 1 unit, so
			// a rise of 50 gives 1. The shift is downward when top is 0 and upward otherwise.
			float offset = Math.Abs(linePoints[0].Y - linePoints[1].Y) / 2000f;
			if (offset < 1f)
			{
				offset = 1f;
			}
			if (top == 0f)
			{
				path.MoveTo(0f, startY + offset);
				path.LineTo(areaWidth, endY + offset);
				path.LineTo(areaWidth, top);
				path.LineTo(0f, top);
			}
			else
			{
				path.MoveTo(0f, startY - offset);
				path.LineTo(areaWidth, endY - offset);
				path.LineTo(areaWidth, top);
				path.LineTo(0f, top);
			}
		}
		if (!fill)
		{
			return;
		}
		// The casts require the transaction, path and matrix to match the render kind. In the GDI
		// branch a clip applies only when clipRect is a RectangleBounds with non-zero width and
		// height.
		if (kind == RenderFlags2.Gdi)
		{
			PatternRenderer renderer = transaction as PatternRenderer;
			GraphicsPath graphicsPath = (path as GraphicsPathBuilder2).Produce();
			RectangleF clip = clipRect is RectangleBounds bounds ? bounds.Produce() : RectangleF.Empty;
			if (clipRect == null || clip.Width == 0f || clip.Height == 0f)
			{
				renderer.Add(new PathFill2(graphicsPath, new SolidBrush(color)));
				return;
			}
			Region region = new Region(clip);
			region.Transform((matrix as TransformMatrix5).Produce());
			region.Intersect(graphicsPath);
			renderer.Add(new RegionFill(region, new SolidBrush(color)));
			return;
		}
		ShapeGroup3 group = transaction as ShapeGroup3;
		GraphicsPath2 shapePath = (path as PathShape2).Produce();
		RectangleWrapper wrapper = clipRect as RectangleWrapper;
		if (wrapper != null)
		{
			RectangleF rectangleF = wrapper.Produce();
			if (rectangleF.Width != 0f)
			{
				rectangleF = wrapper.Produce();
				if (rectangleF.Height != 0f)
				{
					GraphicsPath2 clipPath = GraphicsPath2.FromRectangle(wrapper.Produce());
					clipPath.ApplyMatrix((matrix as MatrixAdapter).Produce());
					shapePath.SetNode(clipPath);
				}
			}
		}
		group.AddItem(new ContentPainter(shapePath, new SolidFillBrush(ColorValue9.FromDrawingColor(color))));
	}
}
