/*
 * Converts a System.Drawing GraphicsPath into a PathElement by walking its points and type bytes.
 * Consecutive line points and consecutive Bézier points are gathered into runs. A start point
 * opens a new figure, a switch between lines and Béziers flushes the pending run, and a close flag
 * ends the current figure.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class GraphicsPathConverter
{
	private PointF currentPoint = Point.Empty;

	private PathElement path;
	private PathBuilder7 figure;
	private List<PointF> linePoints;
	private List<PointF> bezierPoints;

	public GraphicsPathConverter()
	{
	}

	internal PathElement Convert(GraphicsPath graphicsPath)
	{
		var pathData = graphicsPath.PathData;
		var points = pathData.Points;
		if (points.Length == 0)
		{
			return null;
		}
		linePoints = new List<PointF>();
		bezierPoints = new List<PointF>();
		path = new PathElement();
		path.SetFillMode(graphicsPath.FillMode);
		for (int i = 0; i < points.Length; i++)
		{
			byte pointType = graphicsPath.PathTypes[i];
			// In PathPointType, 0 starts a figure, 1 is a line point, 3 is a Bézier point, and the
			// 0x80 flag marks the last point of a closed figure (129 and 131). Any other value,
			// including 2, is ignored.
			switch (pointType)
			{
				case 2:
					break;
				case 0:
					FlushLines(flag: false);
					FlushBeziers(flag: false);
					currentPoint = points[i];
					// Pending runs are flushed into the previous figure before a new figure
					// becomes current.
					path.AddChild(figure = new PathBuilder7());
					break;
				case 1:
				case 129:
					AddLinePoint(points[i]);
					if (graphicsPath.PathTypes[i] == 129)
					{
						FlushLines(flag: true);
					}
					break;
				case 3:
				case 131:
					AddBezierPoint(points[i]);
					if (graphicsPath.PathTypes[i] == 131)
					{
						FlushBeziers(flag: true);
					}
					break;
			}
		}
		FlushLines(flag: false);
		FlushBeziers(flag: false);
		// A figure that holds only its start point gets that point as a single-point line, so it
		// is not left empty.
		if (figure != null && figure.GetPointCount() == 0)
		{
			figure.AddLines(new PointF[]
			{currentPoint});
		}
		return path;
	}

	private void AddLinePoint(PointF point)
	{
		if (bezierPoints.Count > 0)
		{
			FlushBeziers(flag: false);
		}
		if (linePoints.Count == 0)
		{
			// Each run begins at the previous end point, so consecutive runs join without gaps.
			linePoints.Add(currentPoint);
		}
		linePoints.Add(point);
		currentPoint = point;
	}

	private void FlushLines(bool flag)
	{
		if (linePoints.Count > 0)
		{
			figure.AddLines(linePoints.ToArray());
			linePoints.Clear();
		}
		if (figure != null)
		{
			// The closed flag is set on every flush, so a later open flush leaves the figure open.
			// After a close, figure is cleared, so the next points need a new start.
			figure.SetClosed(flag);
		}
		if (flag)
		{
			figure = null;
		}
	}

	private void AddBezierPoint(PointF point)
	{
		if (linePoints.Count > 0)
		{
			FlushLines(flag: false);
		}
		if (bezierPoints.Count == 0)
		{
			bezierPoints.Add(currentPoint);
		}
		bezierPoints.Add(point);
		currentPoint = point;
	}

	private void FlushBeziers(bool flag)
	{
		if (bezierPoints.Count > 0)
		{
			var val = bezierPoints.ToArray();
			figure.AddBeziers(val);
			bezierPoints.Clear();
		}
		if (figure != null)
		{
			figure.SetClosed(flag);
		}
		if (flag)
		{
			figure = null;
		}
	}
}
