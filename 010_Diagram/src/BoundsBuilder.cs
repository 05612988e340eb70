/*
 * Measures drawing instead of performing it: each RenderSink call adds the points it would touch
 * to a BoundsCalculator built on the same GraphicsStateTracker. Lines, polygons, paths and
 * rectangles are widened by half the current pen width. Text corners are mapped through a matrix
 * from Context() and added unwidened. Arcs add their endpoints plus whichever axis extremes of the
 * bounding ellipse the sweep passes. Callers route drawing through this sink and then read the
 * totals from GetPathBuilder.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class BoundsBuilder : RenderSink
{
	/// <summary>
	/// Collects every extent this sink sees and is handed out unchanged by GetPathBuilder.
	/// </summary>
	private readonly BoundsCalculator bounds;

	internal BoundsBuilder(GraphicsStateTracker state) : base(state)
	{
		this.bounds = new BoundsCalculator(state);
	}

	internal override void Draw(PointF point, string text)
	{
		this.AddText(point, text);
	}

	/// <summary>
	/// Handled exactly like Draw(PointF, string); the other overloads with this name likewise share
	/// the route of their Draw or Stroke counterparts.
	/// </summary>
	internal override void __nb40dace6fb0da0c857fd29e0(PointF point, string text)
	{
		this.AddText(point, text);
	}

	internal override void Draw(PointF point, Color color)
	{
		// The colour plays no part in extents; the single point is widened by half the pen width.
		this.bounds.AddPoint(point, this.GetHalfPenWidth());
	}

	/// <summary>
	/// Adds a segment from the point returned by Origin() to the new point, with both ends widened.
	/// </summary>
	internal override void Draw(PointF point)
	{
		float halfWidth = this.GetHalfPenWidth();
		this.bounds.AddPoints(new PointF[]
		{
			this.Origin(),
			point
		}, halfWidth);
	}

	internal override void Draw(RectangleF rect)
	{
		this.AddRectangle(rect);
	}

	internal override void __nb40dace6fb0da0c857fd29e0(RectangleF rect)
	{
		this.AddRectangle(rect);
	}

	internal override void Draw(PointF[] points)
	{
		this.bounds.AddPoints(points, this.GetHalfPenWidth());
	}

	internal override void __nb40dace6fb0da0c857fd29e0(PointF[] points)
	{
		this.bounds.AddPoints(points, this.GetHalfPenWidth());
	}

	internal override void Draw(PointF[][] paths)
	{
		this.bounds.AddPathPoints(paths, this.GetHalfPenWidth());
	}

	internal override void Stroke(PointF[] points)
	{
		this.bounds.AddPoints(points, this.GetHalfPenWidth());
	}

	internal override void __nb40dace6fb0da0c857fd29e0(PointF[][] paths)
	{
		this.bounds.AddPathPoints(paths, this.GetHalfPenWidth());
	}

	internal override void Draw(RectangleF rect, PointF start, PointF end)
	{
		this.AddArc(rect, start, end);
	}

	internal override void Stroke(RectangleF rect)
	{
		this.AddRectangle(rect);
	}

	internal override void __nb40dace6fb0da0c857fd29e0(RectangleF rect, PointF start, PointF end)
	{
		this.AddArc(rect, start, end);
	}

	internal override void Stroke(RectangleF rect, PointF start, PointF end)
	{
		this.AddArc(rect, start, end);
	}

	/// <summary>
	/// The size argument does not change the result; only the rectangle's two corners are added.
	/// </summary>
	internal override void Draw(RectangleF rect, SizeF size)
	{
		this.AddRectangle(rect);
	}

	/// <summary>
	/// Only the target rectangle counts; the source rectangle and the byte data are not used for
	/// extents.
	/// </summary>
	internal override void Draw(RectangleF source, RectangleF target, byte[] data)
	{
		this.AddRectangle(target);
	}

	/// <summary>
	/// No clipping is applied, so the bounds can reach past a clip region.
	/// </summary>
	internal override void Clip(RectangleF rect)
	{
	}

	private void AddText(PointF point, string text)
	{
		// The box starts from the size ote gives for the text, and each character adds otv() to
		// the width: 5 characters with otv() of 0.5 add 2.5.
		RectangleF rect = new RectangleF(point, this.Context().ote(text));
		rect.Width += this.Context().otv() * (float)text.Length;
		// ote can move point through ref, so the location is taken after the call; the returned
		// matrix then maps all four corners, which covers rotated text.
		Matrix matrix = this.Context().ote(ref point, rect.Size, this.Context().otk());
		rect.Location = point;
		PointF[] array = new PointF[]
		{
			new PointF(rect.X, rect.Y),
			new PointF(rect.X + rect.Width, rect.Y),
			new PointF(rect.X, rect.Y + rect.Height),
			new PointF(rect.X + rect.Width, rect.Y + rect.Height)
		};
		matrix.TransformPoints(array);
		this.bounds.AddPointArray(array, 0f);
	}

	/// <summary>
	/// Two opposite corners span the rectangle; both are widened by half the pen width.
	/// </summary>
	private void AddRectangle(RectangleF rect)
	{
		float halfWidth = this.GetHalfPenWidth();
		this.bounds.AddPoints(new PointF[]
		{
			new PointF(rect.X, rect.Y),
			new PointF(rect.X + rect.Width, rect.Y + rect.Height)
		}, halfWidth);
	}

	private void AddArc(RectangleF rect, PointF point1, PointF point2)
	{
		// The endpoints always belong to the arc, so they are added in absolute coordinates before
		// being shifted to the centre.
		float num = this.GetHalfPenWidth();
		this.bounds.AddPoints(new PointF[]
		{
			point1,
			point2
		}, num);
		PointF minCorner = new PointF(rect.X, rect.Y);
		PointF maxCorner = new PointF(rect.X + rect.Width, rect.Y + rect.Height);
		// Extremes sit where the ellipse meets its axes through this centre: right (maxCorner.X,
		// center.Y), bottom (center.X, maxCorner.Y), left (minCorner.X, center.Y) and top
		// (center.X, minCorner.Y).
		PointF center = new PointF((minCorner.X + maxCorner.X) / 2f, (minCorner.Y + maxCorner.Y) / 2f);
		point1.X -= center.X;
		point1.Y -= center.Y;
		point2.X -= center.X;
		point2.Y -= center.Y;
		// The sweep is taken as running 1→2→3→4→1, passing the top, left, bottom and right
		// extremes in turn. Example: rect (0,0,10,10) has centre (5,5); start (10,5) becomes (5,0)
		// in quadrant 1, end (5,0) becomes (0,-5) in quadrant 2, so only the top point (5,0) is
		// added.
		int startQuadrant = BoundsBuilder.GetQuadrant(point1);
		int endQuadrant = BoundsBuilder.GetQuadrant(point2);
		switch (startQuadrant)
		{
		case 1:
			switch (endQuadrant)
			{
			case 1:
				// Same quadrant at both ends: if the end lies behind the start along the sweep, or
				// equals it, the arc wraps round and all four extremes are added; otherwise it
				// stays inside the quadrant and adds none.
				if (point2.X >= point1.X || point2.Y >= point1.Y)
				{
					this.bounds.AddPoint(new PointF(maxCorner.X, center.Y), num);
					this.bounds.AddPoint(new PointF(center.X, maxCorner.Y), num);
					this.bounds.AddPoint(new PointF(minCorner.X, center.Y), num);
					this.bounds.AddPoint(new PointF(center.X, minCorner.Y), num);
					return;
				}
				return;
			case 2:
				this.bounds.AddPoint(new PointF(center.X, minCorner.Y), num);
				return;
			case 3:
				this.bounds.AddPoint(new PointF(minCorner.X, center.Y), num);
				this.bounds.AddPoint(new PointF(center.X, minCorner.Y), num);
				return;
			case 4:
				this.bounds.AddPoint(new PointF(center.X, maxCorner.Y), num);
				this.bounds.AddPoint(new PointF(minCorner.X, center.Y), num);
				this.bounds.AddPoint(new PointF(center.X, minCorner.Y), num);
				return;
			default:
				// GetQuadrant only returns 1 to 4, so this branch is not reached for its results.
				throw new InvalidOperationException(StringTable.GetString2(-231350709));
			}
		case 2:
			switch (endQuadrant)
			{
			case 1:
				this.bounds.AddPoint(new PointF(maxCorner.X, center.Y), num);
				this.bounds.AddPoint(new PointF(center.X, maxCorner.Y), num);
				this.bounds.AddPoint(new PointF(minCorner.X, center.Y), num);
				return;
			case 2:
				// The same rule as quadrant 1, with the comparisons matched to this quadrant's
				// direction of travel.
				if (point2.X >= point1.X || point2.Y <= point1.Y)
				{
					this.bounds.AddPoint(new PointF(center.X, minCorner.Y), num);
					this.bounds.AddPoint(new PointF(maxCorner.X, center.Y), num);
					this.bounds.AddPoint(new PointF(center.X, maxCorner.Y), num);
					this.bounds.AddPoint(new PointF(minCorner.X, center.Y), num);
					return;
				}
				return;
			case 3:
				this.bounds.AddPoint(new PointF(minCorner.X, center.Y), num);
				return;
			case 4:
				this.bounds.AddPoint(new PointF(center.X, maxCorner.Y), num);
				this.bounds.AddPoint(new PointF(minCorner.X, center.Y), num);
				return;
			default:
				throw new InvalidOperationException(StringTable.GetString2(-231350709));
			}
		case 3:
			switch (endQuadrant)
			{
			case 1:
				this.bounds.AddPoint(new PointF(maxCorner.X, center.Y), num);
				this.bounds.AddPoint(new PointF(center.X, maxCorner.Y), num);
				return;
			case 2:
				this.bounds.AddPoint(new PointF(center.X, minCorner.Y), num);
				this.bounds.AddPoint(new PointF(maxCorner.X, center.Y), num);
				this.bounds.AddPoint(new PointF(center.X, maxCorner.Y), num);
				return;
			case 3:
				if (point2.X <= point1.X || point2.Y <= point1.Y)
				{
					this.bounds.AddPoint(new PointF(minCorner.X, center.Y), num);
					this.bounds.AddPoint(new PointF(center.X, minCorner.Y), num);
					this.bounds.AddPoint(new PointF(maxCorner.X, center.Y), num);
					this.bounds.AddPoint(new PointF(center.X, maxCorner.Y), num);
					return;
				}
				return;
			case 4:
				this.bounds.AddPoint(new PointF(center.X, maxCorner.Y), num);
				return;
			default:
				throw new InvalidOperationException(StringTable.GetString2(-231350709));
			}
		case 4:
			switch (endQuadrant)
			{
			case 1:
				this.bounds.AddPoint(new PointF(maxCorner.X, center.Y), num);
				return;
			case 2:
				this.bounds.AddPoint(new PointF(center.X, minCorner.Y), num);
				this.bounds.AddPoint(new PointF(maxCorner.X, center.Y), num);
				return;
			case 3:
				this.bounds.AddPoint(new PointF(minCorner.X, center.Y), num);
				this.bounds.AddPoint(new PointF(center.X, minCorner.Y), num);
				this.bounds.AddPoint(new PointF(maxCorner.X, center.Y), num);
				return;
			case 4:
				if (point2.X <= point1.X || point2.Y >= point1.Y)
				{
					this.bounds.AddPoint(new PointF(center.X, maxCorner.Y), num);
					this.bounds.AddPoint(new PointF(minCorner.X, center.Y), num);
					this.bounds.AddPoint(new PointF(center.X, minCorner.Y), num);
					this.bounds.AddPoint(new PointF(maxCorner.X, center.Y), num);
					return;
				}
				return;
			default:
				throw new InvalidOperationException(StringTable.GetString2(-231350709));
			}
		default:
			throw new InvalidOperationException(StringTable.GetString2(-231350709));
		}
	}

	/// <summary>
	/// Positions are relative to the centre. The positive X axis falls in 1, negative Y in 2,
	/// negative X in 3, and positive Y and the origin in 4.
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

	private float GetHalfPenWidth()
	{
		// With no pen from oth(), nothing is widened.
		if (this.Context().oth() != null)
		{
			return this.Context().oth().Width / 2f;
		}
		return 0f;
	}

	internal BoundsCalculator GetPathBuilder()
	{
		return this.bounds;
	}
}
