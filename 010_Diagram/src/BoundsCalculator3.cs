/*
 * Works out the bounding rectangle of everything sent through the Renderer calls, without drawing
 * anything. Most drawing calls reduce their shape to points, pass them through the current
 * transform of the ShapeDrawer2 state, and pad them by half the current line width. minX, minY,
 * maxX and maxY then grow to cover those points. Text is handled differently: it uses its measured
 * box and the text transform, with no padding. Save, Restore, group, path, shape, style and
 * transformed-image calls throw, so callers must send only the sized drawing calls and read
 * GetBounds at the end.
 */
using System;
using System.Drawing;

internal sealed class BoundsCalculator3 : Renderer
{
	/// <summary>
	/// Supplies the current position, transform, line style and text state. GetState is called
	/// afresh on every call, so each call is measured against whatever state the drawer holds at
	/// that moment.
	/// </summary>
	private ShapeDrawer2 drawer;

	/// <summary>
	/// The four limits start at the opposite extremes so that the first ExpandBounds call replaces
	/// them. Until that first call, GetBounds returns a rectangle with negative width and height.
	/// </summary>
	private float minX = float.MaxValue;

	private float minY = float.MaxValue;

	private float maxX = float.MinValue;

	private float maxY = float.MinValue;

	internal BoundsCalculator3(ShapeDrawer2 drawer)
	{
		this.drawer = drawer;
	}

	internal override void FillText(PointF point, string text)
	{
		this.IncludeText(point, text);
	}

	internal override void DrawText(PointF point, string text)
	{
		this.IncludeText(point, text);
	}

	internal override void DrawImageAt(PointF point, ArgbColor color)
	{
		// Only the anchor point counts, padded by half the line width. The image's own extent is
		// not measured here.
		this.IncludePointWithMargin(point, this.GetHalfLineWidth());
	}

	internal override void DrawPoint(PointF point)
	{
		// Covers the drawer's current position and the given point, with both ends padded.
		float scale = this.GetHalfLineWidth();
		this.IncludePointsWithMargin(new PointF[2]
		{
			this.drawer.GetPosition(),
			point
		}, scale);
	}

	internal override void DrawEllipse(RectangleF rect)
	{
		this.IncludeRectangle(rect);
	}

	internal override void DrawRectangleBounds(RectangleF rect)
	{
		this.IncludeRectangle(rect);
	}

	internal override void ClipRectangle(RectangleF rect)
	{
		this.IncludeRectangle(rect);
	}

	internal override void DrawPath(PathGeometry path, LineStyle2 style, MarkupNode markup)
	{
		// Uses the path's own bounds and ignores style and markup. IncludeRectangle still adds the
		// line-width padding from the state.
		this.IncludeRectangle(path.GetBounds());
	}

	internal override void StrokePolygon(PointF[] points)
	{
		this.IncludePointsWithMargin(points, this.GetHalfLineWidth());
	}

	internal override void DrawPolygon(PointF[] points)
	{
		this.IncludePointsWithMargin(points, this.GetHalfLineWidth());
	}

	internal override void FillPolyPolygon(PointF[][] points)
	{
		this.IncludePointSetsWithMargin(points, this.GetHalfLineWidth());
	}

	internal override void FillPolygon(PointF[] points)
	{
		this.IncludePointsWithMargin(points, this.GetHalfLineWidth());
	}

	internal override void DrawPolyPolygon(PointF[][] points)
	{
		this.IncludePointSetsWithMargin(points, this.GetHalfLineWidth());
	}

	internal override void DrawLinearGradient(RectangleF rect, PointF start, PointF end)
	{
		this.IncludeGradient(rect, start, end);
	}

	internal override void StrokeRectangle(RectangleF rect)
	{
		this.IncludeRectangle(rect);
	}

	internal override void StrokeLinearGradient(RectangleF rect, PointF start, PointF end)
	{
		this.IncludeGradient(rect, start, end);
	}

	internal override void FillLinearGradient(RectangleF rect, PointF start, PointF end)
	{
		this.IncludeGradient(rect, start, end);
	}

	internal override void DrawSizedRectangle(RectangleF rect, SizeF size)
	{
		this.IncludeRectangle(rect);
	}

	internal override void DrawImage(RectangleF source, RectangleF target, byte[] data)
	{
		// Only the target rectangle counts. The source rectangle and the image bytes do not affect
		// the bounds.
		this.IncludeRectangle(target);
	}

	internal override void DrawTransformedImage(RectangleF source, RectangleF target, TransformMatrix matrix, ArgbColor color, ImageKind2 kind, byte[] data)
	{
		ThrowUnsupported();
	}

	internal override void Save()
	{
		ThrowUnsupported();
	}

	internal override void Restore()
	{
		ThrowUnsupported();
	}

	internal override void BeginGroup()
	{
		ThrowUnsupported();
	}

	internal override void EndGroup()
	{
		ThrowUnsupported();
	}

	internal override void BeginPath()
	{
		ThrowUnsupported();
	}

	internal override void EndPath()
	{
		ThrowUnsupported();
	}

	internal override void ClosePath()
	{
		ThrowUnsupported();
	}

	internal override void DrawShape(ShapeInfo shape)
	{
		ThrowUnsupported();
	}

	internal override void DrawStyle(FillMode2 mode)
	{
		ThrowUnsupported();
	}

	/// <summary>
	/// Turning clipping on or off has no effect on the bounds gathered so far.
	/// </summary>
	public override void SetClipping(bool enabled)
	{
	}

	private static void ThrowUnsupported()
	{
		// Shared by every call this calculator cannot size. Each one throws
		// InvalidOperationException.
		throw new InvalidOperationException(StringTable.GetString2(-231350594));
	}

	private void IncludeText(PointF point, string text)
	{
		TextLayoutState state = this.drawer.GetState();
		SizeF sizeF = state.MeasureText(text);
		// Widens the box by Offset() for each character and keeps the height. For example, "abc"
		// measured at 30 wide with Offset 2 becomes 30 + 2 * 3 = 36.
		sizeF = new SizeF(sizeF.Width + state.Offset() * (float)text.Length, sizeF.Height);
		PointF[] array = new PointF[1]
		{
			point
		};
		// GetTextTransform receives the anchor in a one-element array and may change it there.
		// That is why the point is read back before the corners are built.
		TransformMatrix matrix = state.GetTextTransform(array, sizeF, state.Font());
		point = array[0];
		PointF[] corners = new PointF[4]
		{
			new PointF(point.X, point.Y),
			new PointF(point.X + sizeF.Width, point.Y),
			new PointF(point.X, point.Y + sizeF.Height),
			new PointF(point.X + sizeF.Width, point.Y + sizeF.Height)
		};
		// The corners go only through the text matrix and are added with zero margin. The drawer's
		// transform is not applied here, unlike the other calls.
		matrix.TransformPoints(corners);
		this.ExpandBoundsForPoints(corners, 0f);
	}

	/// <summary>
	/// Reduces the rectangle to its top-left and bottom-right corners. Each corner is transformed
	/// and padded by half the line width.
	/// </summary>
	private void IncludeRectangle(RectangleF rect)
	{
		float scale = this.GetHalfLineWidth();
		this.IncludePointsWithMargin(new PointF[2]
		{
			new PointF(rect.X, rect.Y),
			new PointF(rect.X + rect.Width, rect.Y + rect.Height)
		}, scale);
	}

	/// <summary>
	/// First covers the start and end points themselves. It then adds the midpoints of the
	/// rectangle's sides that the sweep from start to end passes, going round the rectangle's
	/// center.
	/// </summary>
	private void IncludeGradient(RectangleF rect, PointF start, PointF end)
	{
		float scale = this.GetHalfLineWidth();
		this.IncludePointsWithMargin(new PointF[2]
		{
			start,
			end
		}, scale);
		PointF topLeft = new PointF(rect.X, rect.Y);
		PointF bottomRight = new PointF(rect.X + rect.Width, rect.Y + rect.Height);
		PointF center = new PointF((topLeft.X + bottomRight.X) / 2f, (topLeft.Y + bottomRight.Y) / 2f);
		// Start and end are shifted to be relative to the center, so GetQuadrant can classify
		// them. These offsets are used only to choose cases; the midpoints added are still
		// absolute.
		start = new PointF(start.X - center.X, start.Y - center.Y);
		end = new PointF(end.X - center.X, end.Y - center.Y);
		int fromQuadrant = GetQuadrant(start);
		int toQuadrant = GetQuadrant(end);
		// The sweep runs through the quadrants in the order 1, 2, 3, 4, 1. Each boundary it
		// crosses adds one side midpoint: top between 1 and 2, left between 2 and 3, bottom
		// between 3 and 4, and right between 4 and 1. For example, a start in quadrant 1 and an
		// end in quadrant 3 adds the top and left midpoints.
		switch (fromQuadrant)
		{
		case 1:
			switch (toQuadrant)
			{
			case 1:
				// When start and end share a quadrant, nothing is added only if end is further
				// along the sweep; here that means strictly smaller X and smaller Y. Otherwise the
				// sweep wraps all the way round and all four midpoints are added. This includes
				// the case where end equals start.
				if (end.X < start.X && end.Y < start.Y)
				{
					break;
				}
				this.IncludePointWithMargin(new PointF(bottomRight.X, center.Y), scale);
				this.IncludePointWithMargin(new PointF(center.X, bottomRight.Y), scale);
				this.IncludePointWithMargin(new PointF(topLeft.X, center.Y), scale);
				this.IncludePointWithMargin(new PointF(center.X, topLeft.Y), scale);
				break;
			case 4:
				this.IncludePointWithMargin(new PointF(center.X, bottomRight.Y), scale);
				this.IncludePointWithMargin(new PointF(topLeft.X, center.Y), scale);
				this.IncludePointWithMargin(new PointF(center.X, topLeft.Y), scale);
				break;
			case 3:
				this.IncludePointWithMargin(new PointF(topLeft.X, center.Y), scale);
				this.IncludePointWithMargin(new PointF(center.X, topLeft.Y), scale);
				break;
			case 2:
				this.IncludePointWithMargin(new PointF(center.X, topLeft.Y), scale);
				break;
			default:
				throw new InvalidOperationException(StringTable.GetString2(-231350709));
			}
			break;
		case 2:
			switch (toQuadrant)
			{
			case 2:
				// Same rule as above, moving toward quadrant 3, so "further along" means smaller X
				// and larger Y.
				if (end.X < start.X && end.Y > start.Y)
				{
					break;
				}
				this.IncludePointWithMargin(new PointF(center.X, topLeft.Y), scale);
				this.IncludePointWithMargin(new PointF(bottomRight.X, center.Y), scale);
				this.IncludePointWithMargin(new PointF(center.X, bottomRight.Y), scale);
				this.IncludePointWithMargin(new PointF(topLeft.X, center.Y), scale);
				break;
			case 1:
				this.IncludePointWithMargin(new PointF(bottomRight.X, center.Y), scale);
				this.IncludePointWithMargin(new PointF(center.X, bottomRight.Y), scale);
				this.IncludePointWithMargin(new PointF(topLeft.X, center.Y), scale);
				break;
			case 4:
				this.IncludePointWithMargin(new PointF(center.X, bottomRight.Y), scale);
				this.IncludePointWithMargin(new PointF(topLeft.X, center.Y), scale);
				break;
			case 3:
				this.IncludePointWithMargin(new PointF(topLeft.X, center.Y), scale);
				break;
			default:
				throw new InvalidOperationException(StringTable.GetString2(-231350709));
			}
			break;
		case 3:
			switch (toQuadrant)
			{
			case 3:
				// Same rule, moving toward quadrant 4, so "further along" means larger X and
				// larger Y.
				if (end.X > start.X && end.Y > start.Y)
				{
					break;
				}
				this.IncludePointWithMargin(new PointF(topLeft.X, center.Y), scale);
				this.IncludePointWithMargin(new PointF(center.X, topLeft.Y), scale);
				this.IncludePointWithMargin(new PointF(bottomRight.X, center.Y), scale);
				this.IncludePointWithMargin(new PointF(center.X, bottomRight.Y), scale);
				break;
			case 2:
				this.IncludePointWithMargin(new PointF(center.X, topLeft.Y), scale);
				this.IncludePointWithMargin(new PointF(bottomRight.X, center.Y), scale);
				this.IncludePointWithMargin(new PointF(center.X, bottomRight.Y), scale);
				break;
			case 1:
				this.IncludePointWithMargin(new PointF(bottomRight.X, center.Y), scale);
				this.IncludePointWithMargin(new PointF(center.X, bottomRight.Y), scale);
				break;
			case 4:
				this.IncludePointWithMargin(new PointF(center.X, bottomRight.Y), scale);
				break;
			default:
				throw new InvalidOperationException(StringTable.GetString2(-231350709));
			}
			break;
		case 4:
			switch (toQuadrant)
			{
			case 4:
				// Same rule, moving toward quadrant 1, so "further along" means larger X and
				// smaller Y.
				if (end.X > start.X && end.Y < start.Y)
				{
					break;
				}
				this.IncludePointWithMargin(new PointF(center.X, bottomRight.Y), scale);
				this.IncludePointWithMargin(new PointF(topLeft.X, center.Y), scale);
				this.IncludePointWithMargin(new PointF(center.X, topLeft.Y), scale);
				this.IncludePointWithMargin(new PointF(bottomRight.X, center.Y), scale);
				break;
			case 3:
				this.IncludePointWithMargin(new PointF(topLeft.X, center.Y), scale);
				this.IncludePointWithMargin(new PointF(center.X, topLeft.Y), scale);
				this.IncludePointWithMargin(new PointF(bottomRight.X, center.Y), scale);
				break;
			case 2:
				this.IncludePointWithMargin(new PointF(center.X, topLeft.Y), scale);
				this.IncludePointWithMargin(new PointF(bottomRight.X, center.Y), scale);
				break;
			case 1:
				this.IncludePointWithMargin(new PointF(bottomRight.X, center.Y), scale);
				break;
			default:
				throw new InvalidOperationException(StringTable.GetString2(-231350709));
			}
			break;
		default:
			throw new InvalidOperationException(StringTable.GetString2(-231350709));
		}
	}

	/// <summary>
	/// Points on an axis are assigned to a single quadrant. For example, (1,0) is in quadrant 1,
	/// (0,-1) in 2, (-1,0) in 3, (0,1) in 4. The origin (0,0) falls through to 4.
	/// </summary>
	private static int GetQuadrant(PointF point)
	{
		if (point.X > 0f && point.Y <= 0f)
		{
			return 1;
		}
		if (point.X <= 0f && point.Y < 0f)
		{
			return 2;
		}
		if (point.X < 0f && point.Y >= 0f)
		{
			return 3;
		}
		return 4;
	}

	/// <summary>
	/// Returns 0 when there is no line style. A width of 4 gives 2, the amount the stroke reaches
	/// on each side of its center line.
	/// </summary>
	private float GetHalfLineWidth()
	{
		LineStyle2 lineStyle = this.drawer.GetState().LineStyle();
		if (lineStyle == null)
		{
			return 0f;
		}
		return lineStyle.GetWidth() / 2f;
	}

	/// <summary>
	/// Wraps the point in a one-element array so it can go through the same transform call, then
	/// reads the moved point back.
	/// </summary>
	internal void IncludePointWithMargin(PointF point, float margin)
	{
		PointF[] array = new PointF[1]
		{
			point
		};
		this.drawer.GetState().Transform().TransformPoints(array);
		point = array[0];
		this.ExpandBounds(point, margin);
	}

	/// <summary>
	/// The points are transformed inside the given array, and then each one grows the bounds.
	/// </summary>
	internal void IncludePointsWithMargin(PointF[] points, float margin)
	{
		this.drawer.GetState().Transform().TransformPoints(points);
		for (int i = 0; i < points.Length; i++)
		{
			this.ExpandBounds(points[i], margin);
		}
	}

	internal void IncludePointSetsWithMargin(PointF[][] pointSets, float margin)
	{
		for (int i = 0; i < pointSets.Length; i++)
		{
			this.IncludePointsWithMargin(pointSets[i], margin);
		}
	}

	/// <summary>
	/// Adds points exactly as given, with no transform. IncludeText relies on this because its
	/// corners have already gone through the text matrix.
	/// </summary>
	internal void ExpandBoundsForPoints(PointF[] points, float margin)
	{
		for (int i = 0; i < points.Length; i++)
		{
			this.ExpandBounds(points[i], margin);
		}
	}

	/// <summary>
	/// Widens the box on every side by the margin. For example, point (10, 20) with margin 2 makes
	/// the box cover at least x from 8 to 12 and y from 18 to 22.
	/// </summary>
	private void ExpandBounds(PointF point, float margin)
	{
		this.minX = Math.Min(this.minX, point.X - margin);
		this.minY = Math.Min(this.minY, point.Y - margin);
		this.maxX = Math.Max(this.maxX, point.X + margin);
		this.maxY = Math.Max(this.maxY, point.Y + margin);
	}

	/// <summary>
	/// Returns the box gathered so far; repeated calls do not reset it.
	/// </summary>
	internal RectangleF GetBounds()
	{
		return RectangleF.FromLTRB(this.minX, this.minY, this.maxX, this.maxY);
	}
}
