/*
 * Walks a content tree as a visitor and builds one axis-aligned rectangle that covers every drawn
 * element. Each leaf visit passes its local rectangle to AddBounds. AddBounds widens it by the
 * innermost stroke half-width, maps it through the transform on top of the stack and unions it
 * into the running bounds. Save/restore and stroke start/end pairs push and pop the shared
 * transform and stroke stacks, so visits must arrive balanced. A save whose source has a fill
 * starts a fresh accumulation, and the matching restore clips it to the fill's own measured bounds
 * before merging it back.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

internal class BoundsCalculator : ContentVisitor
{
	private GlyphMeasurer glyphMeasurer;

	private RectangleF bounds;

	/// <summary>
	/// Marks whether bounds holds real data; without it the first Union with RectangleF.Empty would
	/// pull in the origin, e.g. (10,10,5,5) would become (0,0,15,15).
	/// </summary>
	private bool hasBounds;

	/// <summary>
	/// The top entry is the accumulated transform of all open nodes, not just the innermost one.
	/// </summary>
	private readonly Stack<GlyphSpec> transforms = new Stack<GlyphSpec>();

	private readonly Stack<float> strokeHalfWidths = new Stack<float>();

	/// <summary>
	/// Parallel with savedHasBounds, these hold the outer accumulation while a filled save region
	/// is measured on its own.
	/// </summary>
	private readonly Stack<RectangleF> savedBounds = new Stack<RectangleF>();

	private readonly Stack<bool> savedHasBounds = new Stack<bool>();

	/// <summary>
	/// Clip and group markers contribute neither bounds nor transforms.
	/// </summary>
	public override void VisitClipStart(Tile tile)
	{
	}

	public override void VisitClipEnd(Tile tile)
	{
	}

	public override void VisitSaveState(ContentSource source)
	{
		PushTransform(source);
		if (source.GetFill() != null)
		{
			savedBounds.Push(bounds);
			savedHasBounds.Push(hasBounds);
			bounds = RectangleF.Empty;
			hasBounds = false;
		}
	}

	public override void VisitRestoreState(ContentSource source)
	{
		if (source.GetFill() != null)
		{
			RectangleF rectangleF = bounds;
			// Measured before this state's transform is popped, so the fill's rectangle is in the
			// same space as the content; MeasureBounds resets bounds, which is why the content
			// rectangle was copied first.
			RectangleF a = MeasureBounds(source.GetFill());
			bounds = savedBounds.Pop();
			hasBounds = savedHasBounds.Pop();
			// Content outside the fill is dropped; if the two don't overlap, nothing from this
			// state is merged.
			if (a.IntersectsWith(rectangleF))
			{
				a.Intersect(rectangleF);
				if (!a.IsEmpty)
				{
					if (hasBounds)
					{
						bounds = RectangleF.Union(bounds, a);
					}
					else
					{
						bounds = a;
						hasBounds = true;
					}
				}
			}
		}
		PopTransform();
	}

	private void PushTransform(IRenderState state)
	{
		GlyphSpec transform = state.GetContext() ?? new GlyphSpec();
		if (transforms.Count > 0)
		{
			GlyphSpec parent = transforms.Peek();
			// Works on a clone so the Append multiply doesn't alter the object returned by
			// GetContext; the node's transform is applied first, then the parent's.
			GlyphSpec combined = transform.Clone();
			combined.Multiply(parent, MatrixOrder.Append);
			transforms.Push(combined);
		}
		else
		{
			transforms.Push(transform);
		}
	}

	private void PopTransform()
	{
		transforms.Pop();
	}

	public override void VisitShape(ShapeElement shape)
	{
		PushTransform(shape);
		AddBounds(shape.GetShapeBounds());
		PopTransform();
	}

	public override void VisitStrokeStart(IShadingKey key)
	{
		PushTransform(key);
		if (key.GetStroke() != null)
		{
			strokeHalfWidths.Push(key.GetStroke().GetWidth() / 2f);
		}
		else
		{
			// Zero is still pushed so VisitStrokeEnd always has a value to pop.
			strokeHalfWidths.Push(0f);
		}
	}

	public override void VisitStrokeEnd(IShadingKey key)
	{
		strokeHalfWidths.Pop();
		PopTransform();
	}

	public override void VisitGroupStart(GroupElement group)
	{
	}

	public override void VisitGroupEnd(GroupElement group)
	{
	}

	public override void VisitPolyline(PolylineElement polyline)
	{
		PointF point = default(PointF);
		// Each point becomes a zero-size rectangle, later inflated by any stroke half-width; an
		// empty polyline adds nothing.
		foreach (PointF current in polyline.GetPoints())
		{
			point = current;
			AddBounds(point);
		}
	}

	public override void VisitGlyphRun(GlyphRun run)
	{
		RectangleF runBounds = GetGlyphMeasurer().Measure(run);
		AddBounds(runBounds);
	}

	public override void VisitRectangle(IImageSource source)
	{
		AddBounds(source.GetRectangle());
	}

	public override void VisitEllipse(EllipseElement ellipse)
	{
		AddBounds(ellipse.GetEllipseBounds());
	}

	public override void VisitPath(PathElement path)
	{
		AddBounds(path.GetPathBounds());
	}

	public override void VisitLine(LineElement line)
	{
		AddBounds(line.GetBounds());
	}

	public override void VisitBitmap(BitmapElement bitmap)
	{
		AddBounds(bitmap.GetBounds());
	}

	public override void VisitImage(IImage image)
	{
		AddBounds(image.GetBounds());
	}

	public override void VisitPolygon(PolygonElement polygon)
	{
		AddBounds(polygon.GetBounds());
	}

	public override void VisitFigure(FigureElement figure)
	{
		AddBounds(figure.GetBounds());
	}

	public override bool ShouldVisit(ContentNode node)
	{
		return true;
	}

	/// <summary>
	/// Restarts the accumulation; returns Empty for null content or when no element added bounds.
	/// </summary>
	public RectangleF MeasureBounds(IContentState content)
	{
		bounds = RectangleF.Empty;
		hasBounds = false;
		if (content == null)
		{
			return RectangleF.Empty;
		}
		content.Accept(this);
		return bounds;
	}

	protected virtual RectangleF NormalizeRect(RectangleF rect)
	{
		// Example: a transformed rect with Left 10 and Right 2 becomes Left 2, Right 10, so Union
		// sees a non-negative size.
		return RectangleF.FromLTRB(Math.Min(rect.Left, rect.Right), Math.Min(rect.Top, rect.Bottom), Math.Max(rect.Left, rect.Right), Math.Max(rect.Top, rect.Bottom));
	}

	private void AddBounds(RectangleF rect)
	{
		if (strokeHalfWidths.Count > 0)
		{
			float halfWidth = strokeHalfWidths.Peek();
			// Only the innermost stroke's half-width is used, and it is applied in local space
			// before the transform.
			rect = RectangleF.Inflate(rect, halfWidth, halfWidth);
		}
		if (transforms.Count > 0)
		{
			GlyphSpec transform = transforms.Peek();
			rect = NormalizeRect(transform.TransformRect(rect));
		}
		if (hasBounds)
		{
			bounds = RectangleF.Union(bounds, rect);
		}
		else
		{
			bounds = rect;
			hasBounds = true;
		}
	}

	private void AddBounds(PointF point)
	{
		AddBounds(new RectangleF(point, SizeF.Empty));
	}

	private GlyphMeasurer GetGlyphMeasurer()
	{
		// Created for the first glyph run and reused for later ones.
		return glyphMeasurer ?? (glyphMeasurer = new GlyphMeasurer());
	}
}
