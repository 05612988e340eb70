/*
 * Turns the FrameBounds points into a GraphicsPath2 of closed subpaths, using each point's right
 * as x and its negated bottom as y. Enabled or selected points become plain points. Other points
 * become curve control points, ending either at the next enabled point or at a rounded midpoint. A
 * visible previous point closes the current subpath, and firstPoint holds the start that each
 * subpath returns to. BuildPath returns null when the last closed subpath is empty, for example
 * when there are no points.
 */
using System.Drawing;

internal sealed class PathBuilder4
{
	private FrameBounds firstPoint;

	private readonly PathBuilder3 points;

	internal PathBuilder4(int widthMeters)
	{
		// 1024f / widthMeters is float division, so 512 gives 2 and 0 gives infinity instead of
		// throwing.
		points = new PathBuilder3(1024f / widthMeters);
	}

	internal PathBuilder3 Points()
	{
		return points;
	}

	public GraphicsPath2 BuildPath()
	{
		GraphicsPath2 path = new GraphicsPath2();
		ClosedPath segment = new ClosedPath();
		if (points.GetCount() > 0)
		{
			firstPoint = points[0];
			firstPoint.SetSelected(true);
		}
		FrameBounds previous = firstPoint;
		if (firstPoint != null)
		{
			segment.AddChild(new PointPath(new float[2]
			{
				firstPoint.GetRight(),
				0f - firstPoint.GetBottom()
			}));
		}
		for (int i = 1; i <= points.GetCount(); i++)
		{
			// At the last index, or after a visible point, ReplaceFirst returns the old start
			// point as current and makes points[i] the new start. The loop therefore steps back to
			// where the subpath began.
			FrameBounds current = ((i >= points.GetCount() || previous.GetVisible()) ? ReplaceFirst(points[i]) : points[i]);
			if (current.GetEnabled() || current.GetSelected())
			{
				segment.AddChild(new PointPath(new float[2]
				{
					current.GetRight(),
					0f - current.GetBottom()
				}));
			}
			else
			{
				// Uses the same start-replacement rule for the point after current.
				FrameBounds next = ((i + 1 >= points.GetCount() || current.GetVisible()) ? ReplaceFirst(points[i + 1]) : points[i + 1]);
				if (next.GetEnabled())
				{
					segment.AddChild(new PathShape3(new PointF((float)previous.GetRight(), (float)(0f - previous.GetBottom())), new PointF((float)current.GetRight(), (float)(0f - current.GetBottom())), new PointF((float)next.GetRight(), (float)(0f - next.GetBottom()))));
					previous = current;
					current = next;
					// Skips next, which has already been used as the curve's end point.
					i++;
				}
				else
				{
					// dx and dy are half the gap from current to next, rounded. They are added to
					// current's coordinates to form the synthetic end point.
					int dx = UtilityHelpers.RoundToInt((next.GetRight() - current.GetRight()) / 2f);
					int dy = UtilityHelpers.RoundToInt((next.GetBottom() - current.GetBottom()) / 2f);
					FrameBounds midpoint = new FrameBounds(dx, dy, current.GetRight() + dx, current.GetBottom() + dy, true, false);
					segment.AddChild(new PathShape3(new PointF((float)previous.GetRight(), (float)(0f - previous.GetBottom())), new PointF((float)current.GetRight(), (float)(0f - current.GetBottom())), new PointF((float)midpoint.GetRight(), (float)(0f - midpoint.GetBottom()))));
					previous = current;
					current = midpoint;
				}
			}
			if (previous.GetVisible())
			{
				// Closes the subpath. current is then reloaded from the raw points[i], so the next
				// step starts from that point instead of the replaced start.
				segment = CloseSegment(segment, path);
				if (i < points.GetCount())
				{
					current = points[i];
				}
			}
			previous = current;
		}
		// Adds the start point once more so the last subpath ends where it began.
		if (firstPoint != null)
		{
			segment.AddChild(new PointPath(new float[2]
			{
				firstPoint.GetRight(),
				0f - firstPoint.GetBottom()
			}));
		}
		CloseSegment(segment, path);
		// The flag is read and then cleared, so a returned path always has a null name.
		bool unnamed = path.GetName() == null;
		path.SetName(null);
		if (!unnamed)
		{
			return path;
		}
		return null;
	}

	private static ClosedPath CloseSegment(ClosedPath segment, GraphicsPath2 path)
	{
		segment.SetClosed(true);
		// The path name works as a flag: null if the segment just closed was empty, "" otherwise.
		// Only the value from the final call survives.
		path.SetName((segment.GetChildCount() <= 0) ? null : "");
		path.AddChild(segment);
		return new ClosedPath();
	}

	private FrameBounds ReplaceFirst(FrameBounds point)
	{
		FrameBounds result = firstPoint;
		if (point != null)
		{
			this.firstPoint = point;
			firstPoint.SetSelected(true);
		}
		return result;
	}
}
