/*
 * Keeps a running axis-aligned bounding box in float coordinates. AddPoint, AddPoints and
 * AddPathPoints first pass points through TransformPoints on the tracker's current state (via
 * oui()), and AddPointArray includes points as given. Every point widens the box by its margin on
 * all four sides, and GetBounds reads the accumulated extremes.
 */
using System;
using System.Drawing;

internal sealed class BoundsCalculator
{
	private readonly GraphicsStateTracker tracker;
	/// <summary>
	/// The extremes start inverted, so the first included point replaces all four values. If
	/// GetBounds runs before any point is added, the rectangle has negative width and height.
	/// </summary>
	private float minX = float.MaxValue;
	private float minY = float.MaxValue;
	private float maxX = -float.MaxValue;
	private float maxY = -float.MaxValue;

	internal BoundsCalculator(GraphicsStateTracker tracker)
	{
		this.tracker = tracker;
	}

	internal void AddPoint(PointF point, float margin)
	{
		PointF[] points = new PointF[] { point };
		tracker.GetState().oui().TransformPoints(points);
		point = points[0];
		Include(point, margin);
	}

	internal void AddPoints(PointF[] points, float margin)
	{
		// TransformPoints is called on the caller's array, and the loop reads the same array after
		// it, so the box is built from the transformed coordinates.
		tracker.GetState().oui().TransformPoints(points);
		for (int i = 0; i < points.Length; i++)
			Include(points[i], margin);
	}

	internal void AddPathPoints(PointF[][] paths, float margin)
	{
		for (int i = 0; i < paths.Length; i++)
			AddPoints(paths[i], margin);
	}

	internal void AddPointArray(PointF[] points, float margin)
	{
		for (int i = 0; i < points.Length; i++)
			Include(points[i], margin);
	}

	/// <summary>
	/// Example: the point (10, 5) with margin 2 widens the box to cover x 8..12 and y 3..7. A
	/// negative margin shrinks what each point contributes.
	/// </summary>
	private void Include(PointF point, float margin)
	{
		minX = Math.Min(minX, point.X - margin);
		minY = Math.Min(minY, point.Y - margin);
		maxX = Math.Max(maxX, point.X + margin);
		maxY = Math.Max(maxY, point.Y + margin);
	}

	internal RectangleF GetBounds()
	{
		return RectangleF.FromLTRB(minX, minY, maxX, maxY);
	}
}
