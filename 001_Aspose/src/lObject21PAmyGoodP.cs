/*
 * Computes geometry for rendering and draws line shapes. ShapeGeometryHelper finds the area a
 * line's arrow caps cover, draws a line shape with an optional blurred outer shadow, builds flip
 * and rotation matrices, measures font heights and spacing, writes adjust guides into a Geometry
 * and solves ellipse arc lengths. ComputeLineBounds takes the last subpath of a path and gets a
 * direction angle at each end from ComputeCapAngle. It builds cap paths with CreateFilledCapPath
 * and CreateOutlineCapPath, maps them through ComputeCapBounds and unions the results.
 * DrawShapeLine trims the line ends for open arrows and hands off to DrawShadow, which may paint a
 * shadow offscreen before drawing the line.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.IO;

/// <summary>
/// Holds a countdown, a start and end index pair, two point arrays and a parent point. The indexes
/// start at -1 and the count at 4 until a setter changes them.
/// </summary>
internal sealed class StateBase2 : StateBase
{
	protected IPoint[] FirstItems;

	protected IPoint[] SecondItems;

	protected IPoint ParentItem;

	/// <summary>
	/// Volatile, so reads and writes are not cached per thread. TakeOne lowers it by one per call
	/// and stops at 0.
	/// </summary>
	internal volatile int RemainingCount = 4;

	/// <summary>
	/// Stays -1 until SetStartIndex is called; no range check is made on either index.
	/// </summary>
	protected int StartIndex = -1;

	protected int EndIndex = -1;

	/// <summary>
	/// Decrements the count at most once per call, never below zero, and returns the new value.
	/// Starting from 4, successive calls return 3, 2, 1, 0 and then 0 again.
	/// </summary>
	internal int TakeOne()
	{
		int count = RemainingCount;
		if (count > 0)
		{
			count--;
			RemainingCount = count;
		}
		return count;
	}

	internal int GetRemainingCount()
	{
		return RemainingCount;
	}

	internal void SetRemainingCount(int value)
	{
		RemainingCount = value;
	}

	/// <summary>
	/// True once the count reaches zero, and also when a negative value was stored through
	/// SetRemainingCount.
	/// </summary>
	public bool IsExhausted()
	{
		return RemainingCount <= 0;
	}

	public int GetStartIndex()
	{
		return StartIndex;
	}

	public void SetStartIndex(int value)
	{
		StartIndex = value;
	}

	public IPoint[] GetFirstItems()
	{
		return FirstItems;
	}

	public void SetFirstItems(IPoint[] value)
	{
		FirstItems = value;
	}

	public IPoint[] GetSecondItems()
	{
		return SecondItems;
	}

	public void SetSecondItems(IPoint[] value)
	{
		SecondItems = value;
	}

	public IPoint GetParentItem()
	{
		return ParentItem;
	}

	public void SetParentItem(IPoint value)
	{
		ParentItem = value;
	}

	public int GetEndIndex()
	{
		return EndIndex;
	}

	public void SetEndIndex(int value)
	{
		EndIndex = value;
	}
}

/// <summary>
/// Four values fixed at construction; no ordering or sign is enforced.
/// </summary>
internal sealed class Margins2
{
	private readonly int left;

	private readonly int top;

	private readonly int right;

	private readonly int bottom;

	public Margins2(int left, int top, int right, int bottom)
	{
		this.left = left;
		this.top = top;
		this.right = right;
		this.bottom = bottom;
	}

	public int GetLeft()
	{
		return left;
	}

	public int GetTop()
	{
		return top;
	}

	public int GetRight()
	{
		return right;
	}

	public int GetBottom()
	{
		return bottom;
	}
}

/// <summary>
/// Static helpers with no fields of their own; each method works from its arguments and shared
/// services such as the font catalog and the DPI converter.
/// </summary>
internal sealed class ShapeGeometryHelper
{
	///<summary>
	///Gets the RectangleF a given shape uses when rendering its border and arrows.
	///</summary>
	public static RectangleF ComputeLineBounds(Matrix matrix, LinePen pen, ArrowKind startKind, ArrowKind endKind, GraphicsPath path, RectangleF defaultBounds)
	{
		// With no points there is no line to cap, so the caller's bounds come back unchanged.
		if (path == null || path.PointCount == 0)
		{
			return defaultBounds;
		}
		// When closed figures come first, only the points after the last close are measured (see
		// GetPointsAfterLastClose).
		PointF[] points = GetPointsAfterLastClose(path);
		// A cap direction needs at least one segment, so fewer than two points fall back to the
		// default bounds.
		if (points == null || points.Length < 2)
		{
			return defaultBounds;
		}
		CustomLineCap startCap = pen.GetStartCap();
		CustomLineCap endCap = pen.GetEndCap();
		// Each cap may yield a filled path, an outline path or neither, and ComputeCapBounds
		// measures whichever exist.
		GraphicsPath startFill = CreateFilledCapPath(startCap, pen);
		GraphicsPath endFill = CreateFilledCapPath(endCap, pen);
		GraphicsPath startOutline = CreateOutlineCapPath(startCap, pen);
		GraphicsPath endOutline = CreateOutlineCapPath(endCap, pen);
		int startMode = 0;
		int endMode = 0;
		double startAngle = 0.0;
		double endAngle = 0.0;
		// With exactly two points each end faces away from the other: for (0,0)-(10,0) the start
		// angle is π and the end angle is 0.
		if (2 == points.Length)
		{
			startAngle = Math.Atan2(points[0].Y - points[1].Y, points[0].X - points[1].X);
			endAngle = Math.Atan2(points[1].Y - points[0].Y, points[1].X - points[0].X);
		}
		else
		{
			// Passing -Length makes ComputeCapAngle read from the tail; for 5 points it uses
			// points[4], [3] and [2]. ComputeCapAngle can replace an end point with its neighbour,
			// and the bounds below use the updated array.
			ComputeCapAngle(pen, points, 0, startCap, ref startAngle, ref startMode);
			ComputeCapAngle(pen, points, -points.Length, endCap, ref endAngle, ref endMode);
		}
		RectangleF startBounds = ComputeCapBounds(matrix, pen, startFill, startOutline, startKind, startAngle, startCap, points[0]);
		// An empty cap rectangle (no cap, or no cap paths) falls back to the default bounds, so
		// the union still covers the line.
		if (startBounds.IsEmpty)
		{
			startBounds = defaultBounds;
		}
		RectangleF endBounds = ComputeCapBounds(matrix, pen, endFill, endOutline, endKind, endAngle, endCap, points[points.Length - 1]);
		if (endBounds.IsEmpty)
		{
			endBounds = defaultBounds;
		}
		return UnionRectangles(startBounds, endBounds);
	}

	/// <summary>
	/// Maps the cap paths to output space. Cap space is scaled by the pen width, rotated by the
	/// direction angle less 90 degrees, moved to the end point and then passed through the caller's
	/// matrix. The result is the union of the mapped fill and outline bounds, or an empty rectangle
	/// when neither path exists.
	/// </summary>
	internal static RectangleF ComputeCapBounds(Matrix matrix, LinePen pen, GraphicsPath fillPath, GraphicsPath outlinePath, ArrowKind kind, double angle, CustomLineCap cap, PointF endPoint)
	{
		// Radians to degrees: π/2 becomes 90.
		double degrees = angle / 0.017453292519943295;
		float width = pen.GetWidth();
		// Pens at or below 1 unit wide are measured as width 1.
		if (pen.GetWidth() <= 1f)
		{
			width = 1f;
		}
		RectangleF result = default(RectangleF);
		if (fillPath != null)
		{
			// Filled oval, diamond, triangle and stealth caps are sized as if the pen were at
			// least 2 wide.
			if (width < 2f)
			{
				if (kind == ArrowKind.Oval || kind == ArrowKind.Diamond || kind == ArrowKind.Triangle || kind == ArrowKind.Stealth)
				{
					width = 2f;
				}
			}
			// The cap matrix scales by width × 1000 and the outer matrix by 1/1000, so the net
			// scale is the pen width, as in the outline branch. The end point is multiplied by
			// 1000 to cancel the later 1/1000 scale.
			float scale = 1000f;
			Matrix capMatrix = new Matrix();
			capMatrix.Scale(width * scale, width * scale);
			capMatrix.Rotate((float)(-90.0 + degrees));
			Matrix transform = matrix.Clone();
			transform.Scale(1f / scale, 1f / scale);
			transform.Translate(endPoint.X * scale, endPoint.Y * scale);
			transform.Multiply(capMatrix);
			result = CellGeometryHelpers.TransformPointsBounds(transform, fillPath.PathPoints);
		}
		if (outlinePath != null)
		{
			Matrix capMatrix = new Matrix();
			capMatrix.Scale(width, width);
			capMatrix.Rotate((float)(-90.0 + degrees));
			Matrix transform = matrix.Clone();
			transform.Translate(endPoint.X, endPoint.Y);
			transform.Multiply(capMatrix);
			PointF[] outlinePoints = outlinePath.PathPoints;
			// For open arrows, points 0 and 2 shift half a unit in X. In the AdjustableArrowCap
			// outline these are the wing tips (Width/2 and -Width/2), which each move half a unit
			// further out.
			if (kind == ArrowKind.Open)
			{
				outlinePoints[0].X += 0.5f;
				outlinePoints[2].X -= 0.5f;
			}
			RectangleF outlineBounds = CellGeometryHelpers.TransformPointsBounds(transform, outlinePoints);
			// An empty fill result means no fill was measured, so the outline bounds stand alone
			// instead of being unioned with a zero rectangle at the origin.
			if (result.IsEmpty)
			{
				result = outlineBounds;
			}
			else
			{
				result = UnionRectangles(result, outlineBounds);
			}
		}
		return result;
	}

	/// <summary>
	/// Finds the direction of one line end from its first three points, or from its last three when
	/// index is negative, and writes it to angle. Mode is set only when a fallback branch picks the
	/// angle. At least three points are required.
	/// </summary>
	internal static void ComputeCapAngle(LinePen pen, PointF[] points, int index, CustomLineCap cap, ref double angle, ref int mode)
	{
		PointF endPoint;
		PointF nextPoint;
		PointF thirdPoint;
		if (index < 0)
		{
			endPoint = points[-index - 1];
			nextPoint = points[-index - 2];
			thirdPoint = points[-index - 3];
		}
		else
		{
			endPoint = points[index];
			nextPoint = points[index + 1];
			thirdPoint = points[index + 2];
		}
		double dx = endPoint.X - nextPoint.X;
		double dy = endPoint.Y - nextPoint.Y;
		// If the end point is within one unit of its neighbour on both axes, it is snapped onto
		// the neighbour and the direction comes from the next pair instead (the mode 3 branch).
		if (Math.Abs(dx) < 1.0 && Math.Abs(dy) < 1.0)
		{
			points[(index < 0) ? (-index - 1) : index] = nextPoint;
			dx = 0.0;
			dy = 0.0;
		}
		// Cap length for an adjustable cap is the pen width plus twice the cap height, so width 1
		// and height 3 give 7. For ArrowCap it is the absolute Y of the first stroke point, at
		// least the pen width. Any other cap, null included, leaves it 0, which rules out the asin
		// and acos branches.
		float capLength = 0f;
		if (cap is AdjustableArrowCap)
		{
			capLength = ((AdjustableArrowCap)cap).Height;
			capLength = pen.GetWidth() + capLength * 2f;
		}
		else if (cap is ArrowCap)
		{
			ArrowCap arrowCap = (ArrowCap)cap;
			if (arrowCap.GetStrokePath() != null && arrowCap.GetStrokePath().PathPoints.Length != 0)
			{
				capLength = Math.Abs(arrowCap.GetStrokePath().PathPoints[0].Y);
				if (capLength < pen.GetWidth())
				{
					capLength = pen.GetWidth();
				}
			}
			else
			{
				capLength = pen.GetWidth();
			}
		}
		if (0.0 == dx && 0.0 == dy)
		{
			// Axis-aligned fallback: next (5,0) and third (5,10) give -π/2. If next and third
			// share neither X nor Y, angle keeps the value it came in with.
			if (nextPoint.X == thirdPoint.X && nextPoint.Y < thirdPoint.Y)
			{
				angle = -1.5707963267948966;
			}
			else if (nextPoint.X == thirdPoint.X && nextPoint.Y > thirdPoint.Y)
			{
				angle = 1.5707963267948966;
			}
			else if (nextPoint.Y == thirdPoint.Y && nextPoint.X < thirdPoint.X)
			{
				angle = 3.1415926535897931;
			}
			else if (nextPoint.Y == thirdPoint.Y && nextPoint.X > thirdPoint.X)
			{
				angle = 0.0;
			}
			mode = 3;
		}
		else if (0.0 == dx && 0.0 != dy && Math.Abs(dy) < capLength)
		{
			angle = Math.Asin(dy / capLength);
			mode = 1;
		}
		else if (0.0 == dy && Math.Abs(dx) < capLength)
		{
			angle = Math.Acos(dx / capLength);
			mode = 2;
		}
		else
		{
			angle = Math.Atan2(dy, dx);
		}
	}

	/// <summary>
	/// Builds a filled adjustable arrow in cap space, with its tip at the origin and its base at y
	/// = -Height. An unfilled adjustable cap gives null here, ArrowCap supplies its own fill path,
	/// and any other cap type throws.
	/// </summary>
	internal static GraphicsPath CreateFilledCapPath(CustomLineCap cap, LinePen pen)
	{
		if (cap == null)
		{
			return null;
		}
		if (cap is AdjustableArrowCap)
		{
			AdjustableArrowCap adjustableArrowCap = (AdjustableArrowCap)cap;
			if (adjustableArrowCap.Filled)
			{
				GraphicsPath graphicsPath = new GraphicsPath();
				// With no middle inset the arrow is a triangle; otherwise the base gets a notch
				// one unit wide, pushed toward the tip.
				if (adjustableArrowCap.MiddleInset == 0f)
				{
					PointF[] points = new PointF[3]
					{
						new PointF(-adjustableArrowCap.Width / 2f, -adjustableArrowCap.Height),
						new PointF(adjustableArrowCap.Width / 2f, -adjustableArrowCap.Height),
						new PointF(0f, 0f)
					};
					graphicsPath.AddPolygon(points);
				}
				else
				{
					PointF[] array = new PointF[5];
					double halfAngle = Math.Atan2(adjustableArrowCap.Width / 2f, adjustableArrowCap.Height);
					// Notch depth: for Width 4, Height 4 and MiddleInset 2, tan(halfAngle) is 0.5,
					// so (2 - 0.5) / 0.5 × 2 / 4 = 1.5 and the notch sits at y = -2.5.
					double inset = (adjustableArrowCap.Width / 2f - 0.5) / Math.Tan(halfAngle) * adjustableArrowCap.MiddleInset / adjustableArrowCap.Height;
					array[0] = new PointF(-adjustableArrowCap.Width / 2f, -adjustableArrowCap.Height);
					array[1] = new PointF(-0.5f, (float)(-adjustableArrowCap.Height + inset));
					array[2] = new PointF(0.5f, (float)(-adjustableArrowCap.Height + inset));
					array[3] = new PointF(adjustableArrowCap.Width / 2f, -adjustableArrowCap.Height);
					array[4] = new PointF(0f, 0f);
					graphicsPath.AddPolygon(array);
				}
				// Caps drawn with pens at or below width 1 are doubled in size.
				if (pen.GetWidth() <= 1f)
				{
					graphicsPath.Transform(new Matrix(2f, 0f, 0f, 2f, 0f, 0f));
				}
				return graphicsPath;
			}
			return null;
		}
		if (cap is ArrowCap)
		{
			return ((ArrowCap)cap).GetFillPath();
		}
		throw new ArgumentException(StringTable.GetString(-300959061));
	}

	/// <summary>
	/// Gives two strokes from the wing tips to the tip for an unfilled adjustable cap, null for a
	/// filled one, the stroke path for ArrowCap, and an exception for any other cap type.
	/// </summary>
	internal static GraphicsPath CreateOutlineCapPath(CustomLineCap cap, LinePen pen)
	{
		if (cap == null)
		{
			return null;
		}
		if (cap is AdjustableArrowCap)
		{
			AdjustableArrowCap adjustableArrowCap = (AdjustableArrowCap)cap;
			if (adjustableArrowCap.Filled)
			{
				return null;
			}
			GraphicsPath graphicsPath = new GraphicsPath();
			graphicsPath.AddLine(new PointF(adjustableArrowCap.Width / 2f, -adjustableArrowCap.Height), new PointF(0f, 0f));
			graphicsPath.AddLine(new PointF(-adjustableArrowCap.Width / 2f, -adjustableArrowCap.Height), new PointF(0f, 0f));
			if (pen.GetWidth() <= 1f)
			{
				graphicsPath.Transform(new Matrix(2f, 0f, 0f, 2f, 0f, 0f));
			}
			return graphicsPath;
		}
		if (cap is ArrowCap)
		{
			return ((ArrowCap)cap).GetStrokePath();
		}
		throw new ArgumentException(StringTable.GetString(-300959061));
	}

	/// <summary>
	/// Returns the points after the last point whose type has both bits of 129 set; in
	/// PathPointType these are the line type and the close-subpath flag. Index 0 is never tested,
	/// and with no match the whole point list is returned. A close on the final point yields an
	/// empty array, which ComputeLineBounds treats as too short.
	/// </summary>
	internal static PointF[] GetPointsAfterLastClose(GraphicsPath path)
	{
		PointF[] result = path.PathPoints;
		for (int i = path.PointCount - 1; i > 0; i--)
		{
			if (129 == (129 & path.PathTypes[i]))
			{
				int count = path.PointCount - 1 - i;
				result = new PointF[count];
				Array.Copy(path.PathPoints, i + 1, result, 0, count);
				break;
			}
		}
		return result;
	}

	/// <summary>
	/// An empty rectangle still counts here: a union with (0,0,0,0) stretches the result to reach
	/// the origin.
	/// </summary>
	internal static RectangleF UnionRectangles(RectangleF original, RectangleF addition)
	{
		float left = Math.Min(original.Left, addition.Left);
		float top = Math.Min(original.Top, addition.Top);
		float right = Math.Max(original.Right, addition.Right);
		float bottom = Math.Max(original.Bottom, addition.Bottom);
		return new RectangleF(left, top, right - left, bottom - top);
	}

	/// <summary>
	/// Climbs from the shape through its parents, adding each level's cached X and Y while keeping
	/// the innermost shape's width and height. The climb stops when a parent is not a Shape or is a
	/// ChartShape, or when the next shape is neither in a group nor in a chart, in which case that
	/// shape's offset is not added. Example: a child at (10,5) inside group G1 at (100,50), itself
	/// inside top group G0, gives (110,55).
	/// </summary>
	internal static RectangleF GetGroupedShapeBounds(Aspose.Cells.Drawing.Shape shape, Hashtable cache)
	{
		bool first = true;
		Aspose.Cells.Drawing.Shape current = shape;
		RectangleF result = default(RectangleF);
		do
		{
			RectangleF bounds = CellGeometryHelpers.GetShapeBoundsCached(current, cache);
			result.X += bounds.X;
			result.Y += bounds.Y;
			if (first)
			{
				result.Width = bounds.Width;
				result.Height = bounds.Height;
				first = false;
			}
			Aspose.Cells.Drawing.Shape parent;
			// A group in a chart's shape collection climbs to the chart's ChartObject instead of a
			// Shape parent.
			if (current.IsInChart() && current.IsGroup && current.GetParent() is Aspose.Cells.Drawing.ShapeCollection)
			{
				parent = ((Aspose.Cells.Charts.Chart)((Aspose.Cells.Drawing.ShapeCollection)current.GetParent()).GetChart()).ChartObject;
			}
			else
			{
				parent = current.GetParent() as Aspose.Cells.Drawing.Shape;
				if (parent == null)
				{
					break;
				}
			}
			current = parent;
		}
		while (!(current is Aspose.Cells.Drawing.ChartShape) && (current.IsInGroup || current.IsInChart()));
		return result;
	}

	/// <summary>
	/// Shifts every child by the same offset and recurses into group children, so all descendants
	/// move; the options object passed in keeps its own position.
	/// </summary>
	internal static void OffsetShapes(ShapeOptions2 options, float offsetX, float offsetY)
	{
		for (int i = 0; i < options.childList.Count; i++)
		{
			ShapeOptions2 child = (ShapeOptions2)options.childList[i];
			child.SetLeft(child.GetLeft() + offsetX);
			child.SetTop(child.GetTop() + offsetY);
			if (child.shape.IsGroup)
			{
				OffsetShapes(child, offsetX, offsetY);
			}
		}
	}

	/// <summary>
	/// Mirrors and rotates about the shape centre. X is mirrored when IsPrinted() is true and Y
	/// when IsLocked2() is true, each by a -1 scale plus a translation of twice the centre (passed
	/// through KeepSize), which keeps the centre fixed. For left 10 and width 20 the centre X is
	/// 20, so before KeepSize x maps to 40 - x. With exactly one mirror the rotation is negated.
	/// </summary>
	internal static Matrix CreateShapeTransform(ShapeObject shape)
	{
		float centerX = shape.GetLeft() + shape.GetWidth() / 2f;
		float centerY = shape.GetTop() + shape.GetHeight() / 2f;
		Matrix matrix = new Matrix(shape.IsPrinted() ? (-1) : 1, 0f, 0f, shape.IsLocked2() ? (-1) : 1, shape.IsPrinted() ? DrawingUtils.KeepSize(centerX * 2f) : 0f, shape.IsLocked2() ? DrawingUtils.KeepSize(centerY * 2f) : 0f);
		matrix.RotateAt((float)((shape.IsPrinted() ^ shape.IsLocked2()) ? (-shape.GetRotation()) : shape.GetRotation()), new PointF(DrawingUtils.KeepSize(centerX), DrawingUtils.KeepSize(centerY)));
		return matrix;
	}

	/// <summary>
	/// Draws a line from the shape's top-left to its bottom-right with anti-aliasing, inside a
	/// saved state that is restored afterwards. Nothing is drawn when GetRightHandle() reports
	/// hidden.
	/// </summary>
	internal static void DrawShapeLine(RenderContext context, ShapeObject shape)
	{
		GraphicsState state = context.Save();
		context.ApplySmoothing(SmoothingMode.AntiAlias, true);
		if (!shape.GetRightHandle().IsHidden())
		{
			LinePen pen = ShapeGeometry.CreatePen(shape.GetRightHandle());
			double weight = shape.GetRightHandle().GetWeight();
			double startOffset = 0.0;
			// Only open arrows pull their end in, by 0.6 times the weight; other kinds leave that
			// end at the box corner.
			switch (shape.GetRightHandle().GetBeginArrowKind())
			{
			case ArrowKind.Open:
				startOffset = weight * 0.6f;
				break;
			}
			double endOffset = 0.0;
			switch (shape.GetRightHandle().GetEndArrowKind())
			{
			case ArrowKind.Open:
				endOffset = weight * 0.6f;
				break;
			}
			// A diagonal pull-back is split along the diagonal: width 30, height 40 and weight 5
			// give an offset of 3 and a diagonal of 50, so the start moves by (1.8, 2.4).
			double diagonal = Math.Sqrt(Math.Pow(shape.GetWidth(), 2.0) + Math.Pow(shape.GetHeight(), 2.0));
			double startX = shape.GetWidth() * startOffset / diagonal;
			double startY = shape.GetHeight() * startOffset / diagonal;
			double endX = shape.GetWidth() * endOffset / diagonal;
			double endY = shape.GetHeight() * endOffset / diagonal;
			PointF start = new PointF(shape.GetLeft(), shape.GetTop());
			PointF end = new PointF(shape.GetLeft() + shape.GetWidth(), shape.GetTop() + shape.GetHeight());
			// A zero-width or zero-height box shifts the ends along its one axis only; the
			// vertical case takes its end from GetRectangle().Bottom.
			if (shape.GetWidth() == 0f)
			{
				start = new PointF(shape.GetLeft(), shape.GetTop());
				end = new PointF(shape.GetLeft(), shape.GetRectangle().Bottom);
				start.Y += (float)startOffset;
				end.Y -= (float)endOffset;
			}
			else if (shape.GetHeight() == 0f)
			{
				start = new PointF(shape.GetLeft(), shape.GetTop());
				end = new PointF(shape.GetLeft() + shape.GetWidth(), shape.GetTop());
				start.X += (float)startOffset;
				end.X -= (float)endOffset;
			}
			else
			{
				start.X += (float)startX;
				start.Y += (float)startY;
				end.X -= (float)endX;
				end.Y -= (float)endY;
			}
			DrawShadow(context, pen, start, end, shape);
		}
		context.RestoreState(state);
	}

	///<summary>
	///Draw Shadow Effect
	///</summary>
	internal static void DrawShadow(RenderContext context, LinePen pen, PointF start, PointF end, ShapeObject shape)
	{
		OuterShadowEffect shadow = shape.shape.ShadowEffect.GetOuterShadow();
		if (shadow != null)
		{
			GraphicsPath linePath = new GraphicsPath();
			linePath.AddLine(start, end);
			// The shadow box starts as the line's bounds. On each axis it grows by the larger cap
			// size when that exceeds the line's extent, otherwise by the line weight, with half
			// added to each side.
			RectangleF bounds = linePath.GetBounds();
			linePath.Dispose();
			SizeF startCapSize = ShapeGeometry.GetCapSize(pen.GetStartCap());
			SizeF endCapSize = ShapeGeometry.GetCapSize(pen.GetEndCap());
			float inflateX = (startCapSize.Width > endCapSize.Width) ? startCapSize.Width : endCapSize.Width;
			float inflateY = (startCapSize.Height > endCapSize.Height) ? startCapSize.Height : endCapSize.Height;
			inflateX = ((inflateX > bounds.Width) ? inflateX : 0f);
			inflateY = ((inflateY > bounds.Height) ? inflateY : 0f);
			inflateX = ((inflateX == 0f) ? shape.GetRightHandle().GetWeight() : inflateX);
			inflateY = ((inflateY == 0f) ? shape.GetRightHandle().GetWeight() : inflateY);
			bounds.Inflate(inflateX / 2f, inflateY / 2f);
			PointF[] linePoints = new PointF[2];
			linePoints[0] = new PointF(start.X, start.Y);
			linePoints[1] = new PointF(end.X, end.Y);
			PointF[] corners = new PointF[4]
			{
				new PointF(bounds.Left, bounds.Top),
				new PointF(bounds.Right, bounds.Top),
				new PointF(bounds.Right, bounds.Bottom),
				new PointF(bounds.Left, bounds.Bottom)
			};
			// Distance and blur are converted from points to pixels at the current DPI, and blur
			// is further divided by 3. At 96 DPI a 6-point distance becomes 8 pixels.
			double distance = UnitConverter3.GetDpi() * shadow.GetDistance() / 72.0;
			float blur = (float)shadow.GetBlur() * UnitConverter3.GetDpi() / 72f / 3f;
			double angle = shadow.GetAngle() - shape.shape.RotationAngle;
			if (!shadow.RotateWithShape())
			{
				angle = shadow.GetAngle();
			}
			// An angle of 0 shifts the shadow right and 90 shifts it down by the full distance.
			float offsetX = (float)(distance * Math.Cos(AngleConverter2.DegreesToRadians(angle)));
			float offsetY = (float)(distance * Math.Sin(AngleConverter2.DegreesToRadians(angle)));
			if (!shadow.RotateWithShape())
			{
				// Line and corners are mapped to device space through the current transform, so
				// the shadow offset is applied in device pixels.
				GraphicsState graphicsState = context.Save();
				context.Transform().TransformPoints(linePoints);
				PointF[] shiftedLine = new PointF[linePoints.Length];
				for (int i = 0; i < linePoints.Length; i++)
				{
					shiftedLine[i] = new PointF(linePoints[i].X + offsetX, linePoints[i].Y + offsetY);
				}
				context.Transform().TransformPoints(corners);
				GraphicsPath cornerPath = new GraphicsPath();
				cornerPath.AddPolygon(corners);
				RectangleF shadowBounds = cornerPath.GetBounds();
				cornerPath.Dispose();
				int imageKind = ImageFactory.DefaultKind;
				// The canvas is 1.5 times the shadow box, and the translation sets the box a
				// quarter of its size in from the edge, leaving room for blur. A 100 × 40 box gets
				// a 150 × 60 canvas with the box at (25, 10).
				Rectangle canvas = new Rectangle(0, 0, (int)(shadowBounds.Width * 3f / 2f), (int)(shadowBounds.Height * 3f / 2f));
				RenderContext canvasContext = ImageFactory.CreateRenderContext(imageKind, canvas.Width, canvas.Height, ImageFormat.Png, context.GetPrintOptions(), (Stream)null, (IStateFlags)null, context.GetContext());
				// Color.Empty has zero alpha, so only the shadow stroke shows when the bitmap is
				// composited.
				Color empty = Color.Empty;
				canvasContext.ApplySmoothing(SmoothingMode.AntiAlias, true);
				using (SolidBrush emptyBrush = new SolidBrush(empty))
				{
					canvasContext.FillRectangle(emptyBrush, canvas);
				}
				float originX = -shadowBounds.X + shadowBounds.Width / 4f;
				float originY = -shadowBounds.Y + shadowBounds.Height / 4f;
				canvasContext.TranslateTransform(originX, originY);
				// The shadow pen copies the line width and clones the caps, so arrowheads cast
				// shadows too.
				LinePen shadowPen = new LinePen(shadow.GetColor().Color, pen.GetWidth());
				if (pen.GetStartCap() != null)
				{
					shadowPen.SetStartCap((CustomLineCap)pen.GetStartCap().Clone());
				}
				if (pen.GetEndCap() != null)
				{
					shadowPen.SetEndCap((CustomLineCap)pen.GetEndCap().Clone());
				}
				canvasContext.DrawLine(shadowPen, shiftedLine[0], shiftedLine[1]);
				Bitmap bitmap = canvasContext.RenderBitmap();
				Bitmap sourceBitmap = bitmap;
				// The blur radius is rounded to the nearest pixel. When blurring returns a
				// different bitmap, both bitmaps are disposed below.
				if (blur > 0f)
				{
					BitmapBlurrer blurrer = new BitmapBlurrer(bitmap);
					bitmap = blurrer.Blur((int)(blur + 0.5));
				}
				// Drawing under an identity transform at (-originX, -originY) puts the bitmap back
				// in device pixels, undoing the canvas translation.
				context.Transform(new Matrix());
				context.DrawImage(bitmap, new RectangleF(-originX, -originY, bitmap.Width, bitmap.Height), new RectangleF(0f, 0f, bitmap.Width, bitmap.Height), GraphicsUnit.Pixel);
				bitmap.Dispose();
				if (sourceBitmap != bitmap)
				{
					sourceBitmap.Dispose();
				}
				shadowPen.Dispose();
				canvasContext.Dispose();
				context.RestoreState(graphicsState);
			}
		}
		// The line is drawn after any shadow and under the caller's restored transform, so it sits
		// on top.
		context.DrawLine(pen, start, end);
	}

	/// <summary>
	/// XORs the shape's flip flags with those of each enclosing GroupShape, so two flips cancel;
	/// ignoreGroupFlip skips the groups. Codes 2 and 4 from GetCombinationCode mirror the context
	/// horizontally about the centre of bounds, and other codes leave the transform unchanged.
	/// </summary>
	internal static void ApplyFlipTransform(RenderContext context, RectangleF bounds, ShapeObject shape)
	{
		bool flipHorizontal = shape.IsPrinted();
		bool flipVertical = shape.IsLocked2();
		if (!shape.ignoreGroupFlip)
		{
			for (Aspose.Cells.Drawing.GroupShape group = shape.shape.GetParent() as Aspose.Cells.Drawing.GroupShape; group != null; group = group.GetParent() as Aspose.Cells.Drawing.GroupShape)
			{
				flipHorizontal ^= group.IsFlippedHorizontally;
				flipVertical ^= group.IsFlippedVertically;
			}
		}
		float centerX = bounds.X + bounds.Width / 2f;
		int code = ShapeGeometry.GetCombinationCode(flipHorizontal, flipVertical);
		if (code == 2 || code == 4)
		{
			Matrix matrix = new Matrix(-1f, 0f, 0f, 1f, centerX * 2f, 0f);
			context.MultiplyTransform(matrix);
		}
	}

	/// <summary>
	/// Starts true only for far-east text with useFarEastLayout on. Runs are keyed by font name,
	/// with a suffix for bold, and a later run with the same key overwrites the stored size. With
	/// more than one key, the result becomes false when any of three particular keys is at or below
	/// its size limit (15 or 13).
	/// </summary>
	internal static bool UsesCompactFonts(ShapeObject shape)
	{
		bool result = false;
		if (shape.GetLeftHandle().IsFarEast() && shape.useFarEastLayout)
		{
			result = true;
		}
		if (shape.GetChildren().Count > 0)
		{
			Hashtable hashtable = new Hashtable();
			for (int i = 0; i < shape.GetChildren().Count; i++)
			{
				TextRun2 run = (TextRun2)shape.GetChildren()[i];
				string key = run.GetFont().Name;
				if (run.GetFont().Bold)
				{
					key += StringTable.GetString(-300958988);
				}
				hashtable[key] = run.GetFont().Size;
			}
			if (result && hashtable.Count > 1)
			{
				if (hashtable.ContainsKey(StringTable.GetString(-301431106)) && (float)hashtable[StringTable.GetString(-301431106)] <= 15f)
				{
					result = false;
				}
				else if (hashtable.ContainsKey(StringTable.GetString(-301412881)) && (float)hashtable[StringTable.GetString(-301412881)] <= 13f)
				{
					result = false;
				}
				else if (hashtable.ContainsKey(StringTable.GetString(-301358822)) && (float)hashtable[StringTable.GetString(-301358822)] <= 13f)
				{
					result = false;
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Returns a fraction of the font's line height in pixels: 2% by default, larger for certain
	/// font pairings or under the SystemDefault hint, plus 1% times the relative size difference. A
	/// 20-pixel line height with sizes 10 and 12 gives 20 × (0.02 + 0.01 × 2/12) ≈ 0.433.
	/// </summary>
	internal static float GetFontSpacing(RenderContext context, Font font, Font otherFont)
	{
		float height = FontCatalog.GetProvider().GetFont(font.Name, font.Style, false).GetLineHeight(font.Size) / 72f * UnitConverter3.GetDpi();
		float factor = 0.02f;
		if (font.Name == StringTable.GetString(-301358822) && context.TextHint() == TextRenderingHint.SystemDefault)
		{
			factor = 0.14f;
		}
		else if (font.Name == StringTable.GetString(-301378377))
		{
			if (otherFont.Name == StringTable.GetString(-301431106))
			{
				factor = 0.06f;
			}
			else if (otherFont.Name == StringTable.GetString(-301239144))
			{
				factor = 0.12f;
			}
		}
		float sizeRatio = Math.Abs(font.Size - otherFont.Size) / Math.Max(font.Size, otherFont.Size);
		factor += sizeRatio * 0.01f;
		return height * factor;
	}

	/// <summary>
	/// Tries two probe strings in turn: if the first renders the result is CJK, if only the second
	/// renders it is Latin, and otherwise it is Other.
	/// </summary>
	internal static FontCategory GetFontCategory(Font font)
	{
		FontCategory result = FontCategory.Other;
		FontProvider provider = FontCatalog.GetProvider();
		if (provider.CanRender(font.Name, font.Style, StringTable.GetString(-300959008)))
		{
			result = FontCategory.CJK;
		}
		else if (provider.CanRender(font.Name, font.Style, StringTable.GetString(-301258985)))
		{
			result = FontCategory.Latin;
		}
		return result;
	}

	/// <summary>
	/// Scales the size, reads the metric height at that size, and applies corrections for three
	/// font names and one family. It then converts points to pixels, so 12 points become 16 pixels
	/// at 96 DPI.
	/// </summary>
	internal static float GetScaledFontHeight(FontMetrics metrics, Font font, float scale)
	{
		string fontName = font.Name;
		float scaledSize = FontScale.ScaleSize(font.Size, scale);
		float height = metrics.GetScaledHeight(scaledSize);
		if (fontName.Equals(StringTable.GetString(-301173243)))
		{
			height = height * 2f / 3f;
		}
		else if (fontName.Equals(StringTable.GetString(-301173149)))
		{
			height *= 2.7f;
		}
		else if (fontName.Equals(StringTable.GetString(-301173178)))
		{
			height += 1.25f * scale;
		}
		else if (FontCatalog.GetProvider().GetFamilyName(fontName).Equals(StringTable.GetString(-301239144)))
		{
			height = height * 1.125f + scale;
		}
		return height / 72f * UnitConverter3.GetDpi();
	}

	/// <summary>
	/// Line height minus the scaled glyph height, in pixels. Unless ignoreGap is set, half of the
	/// gap is also removed, where the gap is (height - total bearing) / height of the line height.
	/// Height 1000, bearing 800 and a 20-pixel line give a gap of 4, so 2 more pixels are
	/// subtracted.
	/// </summary>
	internal static float GetBaselineOffset(Font font, bool ignoreGap)
	{
		FontMetrics metrics = FontCatalog.GetProvider().GetFont(font.Name, font.Style, false);
		float lineHeight = metrics.GetLineHeight(font.Size) / 72f * UnitConverter3.GetDpi();
		float scaledHeight = GetScaledFontHeight(metrics, font, 1f);
		float gap = ((float)metrics.GetHeight() - (float)metrics.GetTotalBearing()) / metrics.GetHeight() * lineHeight;
		if (ignoreGap)
		{
			return lineHeight - scaledHeight;
		}
		return lineHeight - scaledHeight - gap / 2f;
	}

	/// <summary>
	/// Subtracts the right bearing's share of the line height and adds 2 pixels: height 1000, right
	/// bearing 750 and a 20-pixel line give 20 - 15 + 2 = 7.
	/// </summary>
	internal static float GetFontDescent(Font font)
	{
		FontMetrics metrics = FontCatalog.GetProvider().GetFont(font.Name, font.Style, false);
		float lineHeight = metrics.GetLineHeight(font.Size) / 72f * UnitConverter3.GetDpi();
		float bearing = (float)metrics.GetRightBearing() / (float)metrics.GetHeight() * lineHeight;
		return lineHeight - bearing + 2f;
	}

	/// <summary>
	/// Adds one guide per option id, using the stored option value when it exists and the matching
	/// default otherwise, so defaultValues must be at least as long as optionIds. The value is
	/// rescaled from 21600 to 100000, so 10800 becomes 50000.
	/// </summary>
	internal static void AddShapeGuides(ShapeOptions options, ushort[] optionIds, int[] defaultValues, Aspose.Cells.Drawing.Geometry geometry)
	{
		int guideIndex = 1;
		// With more than one guide, guide names get a 1-based index suffix; a single guide keeps
		// the bare name.
		int count = optionIds.Length;
		for (int i = 0; i < optionIds.Length; i++)
		{
			int value = defaultValues[i];
			if (options != null && options.HasOptionId(optionIds[i]))
			{
				value = options.GetOptionById(optionIds[i]);
			}
			string name = (count > 1) ? (StringTable.GetString(-301429018) + NumberFormatter.Format(guideIndex)) : StringTable.GetString(-301429018);
			geometry.ShapeAdjustValues.AddGuide(new Aspose.Cells.Drawing.ShapeGuide(name, StringTable.GetString(-301428996) + NumberFormatter.Format((int)(value / 21600.0 * 100000.0))));
			guideIndex++;
		}
	}

	/// <summary>
	/// Midpoint-rule integral of sqrt((a sin t)² + (b cos t)²) over the span, in the given number
	/// of slices. An end below the start is wrapped by 2π, so 3π/2 to π/2 covers π. For a = b = r
	/// the result is r times the span, and zero steps return 0.
	/// </summary>
	internal static double ApproximateArcLength(double a, double b, double start, double end, int steps)
	{
		double from = start;
		double to = end;
		if (to < from)
		{
			to += 6.2831853071795862;
		}
		double length = 0.0;
		double step = (to - from) / steps;
		for (int i = 0; i < steps; i++)
		{
			double t = from + (i + 0.5f) * step;
			double dx = a * Math.Sin(t);
			double dy = b * Math.Cos(t);
			length += Math.Sqrt(dx * dx + dy * dy) * step;
		}
		return length;
	}

	///<summary>
	///Get the time corresponding to the given arc length
	///</summary>
	///<param name="a">Ellipse major</param>
	///<param name="b">Ellipse minor</param>
	///<param name="start">The start time</param>
	///<param name="end">The end time</param>
	///<param name="length">Arc length</param>
	public static double FindAngleAtLength(double a, double b, double start, double end, double length)
	{
		double from = start;
		double to = end;
		if (to < from)
		{
			to += 6.2831853071795862;
		}
		double low = from;
		double high = to;
		for (int i = 0; i < 30; i++)
		{
			double middle = (low + high) * 0.5;
			if (ApproximateArcLength(a, b, from, middle, 128) < length)
			{
				low = middle;
			}
			else
			{
				high = middle;
			}
		}
		return (low + high) * 0.5;
	}

	/// <summary>
	/// Creates a default-kind render context that writes to the stream, converting the image type
	/// to an ImageFormat and attaching a new DefaultRenderHandler.
	/// </summary>
	internal static RenderContext CreateRenderBitmap(int width, int height, Stream stream, Aspose.Cells.Drawing.ImageType imageType, Aspose.Cells.Rendering.ImageOrPrintOptions options, IStateFlags flags)
	{
		return ImageFactory.CreateRenderContext(ImageFactory.DefaultKind, width, height, ImageLoader.ToImageFormat(imageType), options, stream, flags, new DefaultRenderHandler());
	}
}

/// <summary>
/// The private constructor keeps Solid and Open as the only instances; each is the shared base id
/// with a string table entry appended.
/// </summary>
internal sealed class ArrowStyle : ObjectIdentifier
{
	private ArrowStyle(string id)
		: base(id)
	{
	}

	/// <summary>
	/// Static fields initialize in textual order, so this must stay above Solid and Open. If it
	/// were moved below them it would still be null while they are built, and string.Concat would
	/// drop the base prefix.
	/// </summary>
	private static readonly string baseId = CipherFamily.BaseIdentifier.Branch(StringTable.GetString(-301377800)).GetId();

	public static readonly ArrowStyle Solid = new ArrowStyle(string.Concat(baseId, StringTable.GetString(-301957321)));

	public static readonly ArrowStyle Open = new ArrowStyle(string.Concat(baseId, StringTable.GetString(-301957330)));
}
