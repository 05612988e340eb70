/*
 * Represents a fillable shape made of ShapePath2 children, with a pen, fill brush, transform, clip
 * group, fill mode and bounds. WriteTo picks one of three render paths. For a MetafileRenderer2
 * with a non-solid brush, it rasterizes the fill into a JPEG image clipped to the shape. For
 * visitors that allow complex fills, it swaps gradient and image brushes for a clipped paint
 * element. Otherwise it brackets its children between the visitor's psc and psd calls. Static
 * factories build rectangles, lines, polygons, ellipses and three-point shapes.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.CompilerServices;

internal sealed class FilledShape : CompositeElement, Transformable
{
	public FilledShape()
	{
	}

	public FilledShape(StrokePen paintSource)
	{
		this.paintSource = paintSource;
	}

	public FilledShape(RectangleF rectangle)
	{
		base.AddChild(ShapePath2.FromRectangle(rectangle));
	}

	public StrokePen GetPaintSource()
	{
		return this.paintSource;
	}

	public void SetPaintSource(StrokePen pen)
	{
		this.paintSource = pen;
	}

	public Brush GetFillBrush()
	{
		return this.fillBrush;
	}

	public void SetFillBrush(Brush brush)
	{
		this.fillBrush = brush;
	}

	[SpecialName]
	public Matrix GetTransformMatrix()
	{
		return this.transformMatrix;
	}

	[SpecialName]
	public void SetTransformMatrix(Matrix matrix)
	{
		this.transformMatrix = matrix;
	}

	[SpecialName]
	public FilledShape GetClipGroup()
	{
		return this.clipGroup;
	}

	[SpecialName]
	public void SetClipGroup(FilledShape clip)
	{
		this.clipGroup = clip;
	}

	[SpecialName]
	public bool HasPaintSource()
	{
		return this.GetPaintSource() != null;
	}

	public FillMode GetFillMode()
	{
		return this.fillMode;
	}

	public void SetFillMode(FillMode mode)
	{
		this.fillMode = mode;
	}

	public override void WriteTo(ShapeVisitor visitor)
	{
		if (visitor is MetafileRenderer2)
		{
			Brush brush = this.GetFillBrush();
			if (brush != null && !(brush is SolidBrush))
			{
				// Bounds default to RectangleF.Empty. In that case they are measured by running
				// this shape through a GraphicsPathBuilder.
				RectangleF area = this.GetBounds();
				if (area.IsEmpty)
				{
					GraphicsPathBuilder pathBuilder = new GraphicsPathBuilder(null, true);
					this.WriteTo(pathBuilder);
					area = pathBuilder.GetScaledBounds();
				}
				// The bitmap size in pixels is the converted point size rounded up, so a width
				// that converts to 10.2 pixels gives 11.
				Bitmap bitmap = new Bitmap((int)Math.Ceiling(UnitConverter2.PointsToPixels(area.Width)), (int)Math.Ceiling(UnitConverter2.PointsToPixels(area.Height)), PixelFormat.Format32bppRgb);
				// The brush is painted onto a rectangle at the origin with the area's size, so the
				// image holds only the fill. The image is then placed at the area's position.
				FilledShape background = FilledShape.CreateRectangle(new RectangleF(0f, 0f, area.Width, area.Height));
				background.SetFillBrush(brush);
				Graphics graphics = Graphics.FromImage(bitmap);
				graphics.PageUnit = GraphicsUnit.Pixel;
				DocumentRenderer renderer = new DocumentRenderer(visitor.bsne());
				renderer.SetTarget(background, graphics);
				renderer.psc();
				graphics.Dispose();
				MemoryStream memoryStream = new MemoryStream();
				bitmap.Save(memoryStream, ImageFormat.Jpeg);
				bitmap.Dispose();
				RenderRequest image = RenderRequest.azqg(new PointF(area.X, area.Y), new SizeF(area.Width, area.Height), memoryStream);
				memoryStream.Dispose();
				DrawingElement content = new DrawingElement();
				content.AddChild(image);
				DrawingElement clipped = new DrawingElement();
				// Clipping the image to this shape keeps the rectangular raster inside the
				// outline.
				clipped.SetClip(this);
				content.SetTransform(this.GetTransformMatrix());
				clipped.AddChild(content);
				clipped.Accept(visitor);
				return;
			}
		}
		// This branch is also reached when the metafile branch does not apply, for example with a
		// null or solid brush. Linear gradients are converted here only for visitors other than
		// DocumentRenderer. Path gradients and image brushes are converted for any visitor that
		// allows complex fills.
		if (this.IsComplexFillSupported(visitor))
		{
			Brush fill = this.GetFillBrush();
			if (fill != null && ((fill is LinearGradientBrush && !(visitor is DocumentRenderer)) || fill is PathGradientFill || fill is ImageBrush))
			{
				DrawingElement gradient;
				if (fill is LinearGradientBrush)
				{
					gradient = GradientConverter.CreateLinearGradientPaint((LinearGradientBrush)fill, this.GetBounds());
				}
				else if (fill is PathGradientFill)
				{
					gradient = GradientConverter.CreateGradientPaint((PathGradientFill)fill);
				}
				else
				{
					gradient = GradientConverter.RenderImagePaint((ImageBrush)fill, this.GetBounds());
				}
				DrawingElement wrapper = new DrawingElement();
				wrapper.SetClip(this);
				gradient.SetTransform(this.GetTransformMatrix());
				wrapper.AddChild(gradient);
				wrapper.Accept(visitor);
				return;
			}
		}
		// On the default path, psc and psd bracket the output of the children.
		visitor.psc(this);
		base.WriteTo(visitor);
		visitor.psd(this);
	}

	/// <summary>
	/// Only ShapePath2 children are accepted.
	/// </summary>
	protected override bool IsChildAllowed(IDrawable2 child)
	{
		return child is ShapePath2;
	}

	/// <summary>
	/// Builds a closed path holding one BoundsGeometry made from the three points' coordinates, in
	/// the order start, control, end.
	/// </summary>
	public static FilledShape CreateCubicSegment(PointF start, PointF control, PointF end)
	{
		FilledShape shape = new FilledShape();
		ShapePath2 path = new ShapePath2();
		path.Closed(true);
		shape.AddChild(path);
		BoundsGeometry polyline = new BoundsGeometry(new float[]
		{
			start.X,
			start.Y,
			control.X,
			control.Y,
			end.X,
			end.Y
		});
		path.AddChild(polyline);
		return shape;
	}

	/// <summary>
	/// Approximates the ellipse with four cubic Bézier segments. kappa is half of the usual
	/// quarter-circle control factor of about 0.5523, so multiplying it by the full width places
	/// the control points that factor of the half-width from the centre. For a 100 by 50 rectangle
	/// at the origin, the centre is (50, 25) and the offset is (27.6, 13.8).
	/// </summary>
	public static FilledShape CreateEllipse(RectangleF rectangle)
	{
		float kappa = 0.2761424f;
		FilledShape shape = new FilledShape();
		ShapePath2 path = new ShapePath2();
		path.Closed(true);
		shape.AddChild(path);
		PointF offset = new PointF(rectangle.Width * kappa, rectangle.Height * kappa);
		PointF center = new PointF(rectangle.Left + rectangle.Width / 2f, rectangle.Top + rectangle.Height / 2f);
		// Thirteen points form four segments that share endpoints: 0 is left-middle, 3 top-centre,
		// 6 right-middle, 9 bottom-centre, and 12 back at left-middle. Each segment's two control
		// points lie between its endpoints.
		PointF[] array = new PointF[13];
		array[0].X = rectangle.Left;
		array[1].X = rectangle.Left;
		array[11].X = rectangle.Left;
		array[12].X = rectangle.Left;
		array[5].X = rectangle.Right;
		array[6].X = rectangle.Right;
		array[7].X = rectangle.Right;
		array[2].X = center.X - offset.X;
		array[10].X = center.X - offset.X;
		array[4].X = center.X + offset.X;
		array[8].X = center.X + offset.X;
		array[3].X = center.X;
		array[9].X = center.X;
		array[2].Y = rectangle.Top;
		array[3].Y = rectangle.Top;
		array[4].Y = rectangle.Top;
		array[8].Y = rectangle.Bottom;
		array[9].Y = rectangle.Bottom;
		array[10].Y = rectangle.Bottom;
		array[7].Y = center.Y + offset.Y;
		array[11].Y = center.Y + offset.Y;
		array[1].Y = center.Y - offset.Y;
		array[5].Y = center.Y - offset.Y;
		array[0].Y = center.Y;
		array[12].Y = center.Y;
		array[6].Y = center.Y;
		// Steps by three so that each segment starts where the previous one ended.
		for (int i = 0; i < 12; i += 3)
		{
			BezierSegment segment = default(BezierSegment);
			segment.TopLeft(array[i]);
			segment.TopRight(array[i + 1]);
			segment.BottomLeft(array[i + 2]);
			segment.BottomRight(array[i + 3]);
			BezierSegment2 bezier = new BezierSegment2(segment);
			path.AddChild(bezier);
		}
		return shape;
	}

	public static FilledShape CreateRectangle(RectangleF rectangle)
	{
		FilledShape shape = new FilledShape();
		shape.AddChild(ShapePath2.FromRectangle(rectangle));
		return shape;
	}

	public static FilledShape CreateLine(PointF start, PointF end)
	{
		FilledShape shape = new FilledShape();
		shape.AddChild(ShapePath2.FromSegment(start, end));
		return shape;
	}

	public static FilledShape CreatePolygon(PointF[] points, bool closed)
	{
		FilledShape shape = new FilledShape();
		shape.AddChild(ShapePath2.FromPoints(points, closed));
		return shape;
	}

	/// <summary>
	/// Only the last child decides the result, and a shape with no children counts as open.
	/// </summary>
	public bool IsClosed()
	{
		if (base.GetChildCount() == 0)
		{
			return false;
		}
		IDrawable2 last = this[base.GetChildCount() - 1];
		ShapePath2 path = last as ShapePath2;
		if (path != null)
		{
			return path.Closed();
		}
		FilledShape shape = last as FilledShape;
		return shape != null && shape.IsClosed();
	}

	public RectangleF GetBounds()
	{
		return this.bounds;
	}

	public void SetBounds(RectangleF rectangle)
	{
		this.bounds = rectangle;
	}

	/// <summary>
	/// Writes a text dump: the six matrix elements when a transform is set, then the clip group's
	/// children inside Clip tags, then this shape's own children.
	/// </summary>
	public override void WriteToTextWriter(TextWriter writer)
	{
		writer.WriteLine("<GroupingPath>");
		if (this.transformMatrix != null)
		{
			writer.WriteLine(string.Concat(new string[]
			{
				"<Matrix ",
				this.transformMatrix.Elements[0].ToString(),
				", ",
				this.transformMatrix.Elements[1].ToString(),
				", ",
				this.transformMatrix.Elements[2].ToString(),
				", ",
				this.transformMatrix.Elements[3].ToString(),
				", ",
				this.transformMatrix.Elements[4].ToString(),
				", ",
				this.transformMatrix.Elements[5].ToString(),
				">"
			}));
		}
		if (this.clipGroup != null)
		{
			writer.WriteLine("<Clip>");
			foreach (object obj in this.clipGroup.GetChildren())
			{
				((IDrawable2)obj).WriteToTextWriter(writer);
			}
			writer.WriteLine("</Clip>");
		}
		foreach (object obj2 in this.GetChildren())
		{
			((IDrawable2)obj2).WriteToTextWriter(writer);
		}
		writer.WriteLine("</GroupingPath>");
	}

	/// <summary>
	/// Complex fills are converted only when the visitor's bsnj() returns false.
	/// </summary>
	private bool IsComplexFillSupported(ShapeVisitor visitor)
	{
		return !visitor.bsnj();
	}

	private StrokePen paintSource;

	private Brush fillBrush;

	private Matrix transformMatrix;

	private FilledShape clipGroup;

	private FillMode fillMode;

	/// <summary>
	/// Stays empty until SetBounds is called. In that case the metafile path measures the shape
	/// itself, while the gradient conversions receive the empty rectangle.
	/// </summary>
	private RectangleF bounds = RectangleF.Empty;
}
