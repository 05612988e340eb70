using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

/// <summary>
/// GraphicsPath device
/// </summary>
internal sealed class PathBuilder11 : NodeVisitor8
{
	/// <summary>
	/// True iff path open.
	/// </summary>
	private bool isOpen = false;

	/// <summary>
	/// Live path
	/// </summary>
	private System.Drawing.Drawing2D.GraphicsPath path;

	/// <summary>
	/// The initial point in the path
	/// </summary>
	private PointF? firstPoint;

	/// <summary>
	/// The current point in the path
	/// </summary>
	private PointF? currentPoint;

	/// <summary>
	/// The last point in the path
	/// </summary>
	private PointF? lastPoint;

	/// <summary>
	/// True iff drawing multiple paths
	/// </summary>
	private bool multiplePaths;

	/// <summary>
	/// The combined path
	/// </summary>
	private System.Drawing.Drawing2D.GraphicsPath combinedPath;

	/// <summary>
	/// Stack of paths
	/// </summary>
	private Stack<GraphicsPath> pathStack = new Stack<GraphicsPath>();

	/// <summary>
	/// Creates a graphics path with a single path
	/// </summary>
	public PathBuilder11()
	{
	}

	/// <summary>
	/// Creates a graphics path which may have multiple paths
	/// </summary>
	/// <param name="multiple">Multiple paths</param>
	public PathBuilder11(bool multiple)
	{
		multiplePaths = multiple;
	}

	/// <summary>
	/// Pushes a path on the stack
	/// </summary>
	/// <param name="node">Graphics State</param>
	public override void __ndfabf5684f0b686e72731600(GraphicsPath2 node)
	{
		// In multiple-path mode the first path opened only creates the combined result; each later
		// one saves the enclosing path so the leave step can restore it.
		if (multiplePaths)
		{
			if (path == null)
			{
				combinedPath = new GraphicsPath(node.GetFillRule());
			}
			else
			{
				pathStack.Push(path);
			}
		}
		else if (path != null)
		{
			path.Dispose();
		}
		// Every entry replaces the live path, so in single-path mode only the last one entered is
		// returned.
		path = new GraphicsPath(node.GetFillRule());
	}

	/// <summary>
	/// Pops a path from the stack
	/// </summary>
	/// <param name="node">Graphics State</param>
	public override void LeaveAajf(GraphicsPath2 node)
	{
		if (multiplePaths)
		{
			// The transform is applied to this path alone, before it joins the combined path.
			if (node.GetTree() != null)
			{
				using (Matrix matrix = ToMatrix(node.GetTree()))
				{
					path.Transform(matrix);
				}
			}
			// Empty paths are not added, so they add no figures to the combined result.
			if (path.PointCount > 0)
			{
				combinedPath.AddPath(path, connect: false);
			}
			// When the stack is empty the live path stays as it is.
			if (pathStack.Count != 0)
			{
				path.Dispose();
				path = pathStack.Pop();
			}
		}
	}

	/// <summary>
	/// Starts a new figure.
	/// </summary>
	/// <param name="closedPath">Graphics State</param>
	public override void EnterDwp(ClosedPath closedPath)
	{
		path.StartFigure();
	}

	/// <summary>
	/// Closes the subpath.
	/// </summary>
	/// <param name="closedPath">Graphics State</param>
	public override void LeaveDwp(ClosedPath closedPath)
	{
		isOpen = false;
		if (closedPath.IsClosed())
		{
			// A closing line is added only when the figure does not already end at its first
			// point, so no zero-length edge appears.
			if (currentPoint.HasValue && firstPoint.HasValue && currentPoint.Value != firstPoint.Value)
			{
				path.AddLine(currentPoint.Value, firstPoint.Value);
			}
			path.CloseFigure();
		}
		// Clearing the points lets the next point or curve start a new figure rather than join
		// this one.
		firstPoint = null;
		lastPoint = null;
		currentPoint = null;
	}

	/// <summary>
	/// Handle a path point operation
	/// </summary>
	/// <param name="pointPath">Path Point Operation</param>
	public override void VisitUby(PointPath pointPath)
	{
		if (pointPath.GetPoints() != null && pointPath.GetPoints().Count > 0)
		{
			currentPoint = pointPath.GetPoints()[0];
			// The first point of a figure only records the start; lines begin from the second
			// point.
			if (!isOpen)
			{
				firstPoint = currentPoint;
				isOpen = true;
			}
			else if (lastPoint.HasValue && lastPoint.Value != currentPoint.Value)
			{
				path.AddLine(lastPoint.Value, currentPoint.Value);
			}
			lastPoint = currentPoint;
			for (int i = 1; i < pointPath.GetPoints().Count; i++)
			{
				currentPoint = pointPath.GetPoints()[i];
				PointF? current = currentPoint;
				PointF? last = lastPoint;
				// Repeated consecutive points add no zero-length line.
				if ((current.HasValue != last.HasValue) || (current.HasValue && current.GetValueOrDefault() != last.GetValueOrDefault()))
				{
					path.AddLine(lastPoint.Value, currentPoint.Value);
				}
				lastPoint = currentPoint;
			}
		}
	}

	/// <summary>
	/// Handle a curve point operation
	/// </summary>
	/// <param name="shape">Curve Point Operation</param>
	public override void VisitWzo(PathShape3 shape)
	{
		currentPoint = shape.GetGeometry().GetStartPoint();
		if (!isOpen)
		{
			isOpen = true;
			firstPoint = shape.GetGeometry().GetStartPoint();
		}
		else if (lastPoint.HasValue && lastPoint.Value != currentPoint.Value)
		{
			path.AddLine(lastPoint.Value, currentPoint.Value);
		}
		lastPoint = currentPoint;
		// Start, both control points and end matching to two decimals mean the curve has no
		// extent, so it is drawn as a line.
		bool isDegenerate =
			global::System.Math.Round(shape.GetGeometry().GetStartPoint().X, 2) == global::System.Math.Round(shape.GetGeometry().GetControlPoint1().X, 2)
			&& global::System.Math.Round(shape.GetGeometry().GetStartPoint().Y, 2) == global::System.Math.Round(shape.GetGeometry().GetControlPoint1().Y, 2)
			&& global::System.Math.Round(shape.GetGeometry().GetControlPoint1().X, 2) == global::System.Math.Round(shape.GetGeometry().GetControlPoint2().X, 2)
			&& global::System.Math.Round(shape.GetGeometry().GetControlPoint1().Y, 2) == global::System.Math.Round(shape.GetGeometry().GetControlPoint2().Y, 2)
			&& global::System.Math.Round(shape.GetGeometry().GetControlPoint2().X, 2) == global::System.Math.Round(shape.GetGeometry().GetEndPoint().X, 2)
			&& global::System.Math.Round(shape.GetGeometry().GetControlPoint2().Y, 2) == global::System.Math.Round(shape.GetGeometry().GetEndPoint().Y, 2);
		if (isDegenerate)
		{
			path.AddLine(lastPoint.Value, shape.GetGeometry().GetEndPoint());
			currentPoint = (lastPoint = shape.GetGeometry().GetEndPoint());
		}
		else
		{
			path.AddBezier(lastPoint.Value, shape.GetGeometry().GetControlPoint1(), shape.GetGeometry().GetControlPoint2(), shape.GetGeometry().GetEndPoint());
			currentPoint = (lastPoint = shape.GetGeometry().GetEndPoint());
		}
	}

	/// <summary>
	/// Get the resulting path
	/// </summary>
	/// <returns>Graphics Path</returns>
	public System.Drawing.Drawing2D.GraphicsPath GetResultPath()
	{
		if (multiplePaths)
		{
			return combinedPath;
		}
		return path;
	}

	/// <summary>
	/// Build a Matrix from PDF Matrix
	/// </summary>
	/// <param name="matrix">PDF matrix</param>
	/// <returns>Matrix</returns>
	private static Matrix ToMatrix(TransformMatrix4 matrix)
	{
		// The six values are passed in the order that Matrix(m11, m12, m21, m22, dx, dy) expects.
		return new Matrix(matrix.ffsw(), matrix.ffsx(), matrix.ffsy(), matrix.ffsz(), matrix.ffta(), matrix.fftb());
	}
}
