using System.Collections.Concurrent;
using System.Diagnostics.CodeAnalysis;
using System.Drawing.Drawing2D;
using System.IO;

/// <summary>Provides writing a vector path into a path builder</summary>
internal abstract class PathFlattener : IPathBuilder5
{
	/// <summary>Default constructor</summary>
	protected internal PathFlattener()
	{
		this.CurrentX = 0.0;
		this.CurrentY = 0.0;
	}

	public virtual void ResetPosition()
	{
		this.CurrentX = 0.0;
		this.CurrentY = 0.0;
	}

	/// <summary>Writes a vector path to this path builder</summary>
	/// <param name="path">Vector path</param>
	public virtual bool Flatten(System.Drawing.Drawing2D.GraphicsPath path)
	{
		// Types at 129 or above mark a closed last point; ClosePath is added here only if the
		// segment writer did not already close it.
		bool usesWinding = this.Flatten(this, path);
		if (path.PointCount > 0 && path.PathTypes[path.PathTypes.Length - 1] >= 129 && !this.closedByCommand)
		{
			ClosePath();
			this.closedByCommand = true;
		}
		return usesWinding;
	}

	/// <summary>Writes a vector path to a path builder</summary>
	/// <param name="builder">Path builder to write to</param>
	/// <param name="path">Vector path</param>
	public bool Flatten(IPathBuilder5 builder, System.Drawing.Drawing2D.GraphicsPath path)
	{
		System.Drawing.Drawing2D.PathData pathData = path.PathData;
		// WriteSegment returns the next index, consuming one point for lines and moves, two for
		// quads and three for cubics.
		int pointIndex = 0; // default: 0
		while (pointIndex < pathData.Types.Length)
		{
			int pointType = pathData.Types[pointIndex];
			pointIndex = this.WriteSegment(builder, pathData, pointType, pointIndex);
		}
		// Position is cleared after each path so the next path starts from the origin.
		builder.ResetPosition();
		return path.FillMode == System.Drawing.Drawing2D.FillMode.Winding;
	}

	/// <summary>Writes a path segment to a path builder</summary>
	/// <param name="builder">Path builder to write to</param>
	/// <param name="pathData">Vector path data</param>
	/// <param name="pointType">Current point type</param>
	/// <param name="pointIndex">Current point index</param>
	/// <returns>Next point index</returns>
	private int WriteSegment(IPathBuilder5 builder, System.Drawing.Drawing2D.PathData pathData, int pointType, int pointIndex)
	{
		switch (pointType)
		{
		case 0:
			builder.MoveTo(pathData.Points[pointIndex].X, pathData.Points[pointIndex].Y);
			this.lastType = pointType;
			this.lastPoint = pathData.Points[pointIndex];
			pointIndex++;
			break;
		case 1:
		{
			// A line straight after a move to the same point is dropped, as it would add a
			// zero-length segment.
			bool isNewPoint = this.lastType != 0 || !(pathData.Points[pointIndex] == this.lastPoint);
			if (isNewPoint)
			{
				builder.LineTo(pathData.Points[pointIndex].X, pathData.Points[pointIndex].Y);
				this.lastType = pointType;
				this.lastPoint = pathData.Points[pointIndex];
			}
			pointIndex++;
			break;
		}
		case 2:
			builder.QuadTo(pathData.Points[pointIndex].X, pathData.Points[pointIndex].Y, pathData.Points[pointIndex + 1].X, pathData.Points[pointIndex + 1].Y);
			this.lastType = pointType;
			this.lastPoint = pathData.Points[pointIndex + 1];
			pointIndex += 2;
			break;
		case 3:
			builder.CubicTo(pathData.Points[pointIndex].X, pathData.Points[pointIndex].Y, pathData.Points[pointIndex + 1].X, pathData.Points[pointIndex + 1].Y, pathData.Points[pointIndex + 2].X, pathData.Points[pointIndex + 2].Y);
			this.lastType = pointType;
			this.lastPoint = pathData.Points[pointIndex + 2];
			// A close flag on the cubic's last point closes the subpath right after the curve.
			bool isClosing = pathData.Types[pointIndex + 2] >= 128;
			if (isClosing)
			{
				builder.ClosePath();
				// 129 records that the previous point ended with a close.
				this.lastType = 129;
				this.closedByCommand = true;
			}
			pointIndex += 3;
			break;
		default:
		{
			// Types without the 128 close flag that are not 0 to 3 are rejected as invalid data.
			bool hasCloseFlag = pointType >= 128;
			if (hasCloseFlag)
			{
				pointType -= 128;
				// A marker bit above 32 is removed too, leaving the plain segment type for the
				// recursive call.
				bool hasMarker = pointType > 32;
				if (hasMarker)
				{
					pointType -= 32;
				}
				// invoke recursively
				pointIndex = this.WriteSegment(builder, pathData, pointType, pointIndex);
				builder.ClosePath();
				this.lastType = 129;
				this.closedByCommand = true;
			}
			else
			{
				throw new System.IO.InvalidDataException(StringDecoder2.GetString(1580667223));
			}
			break;
		}
		}
		return pointIndex;
	}

	/// <summary>Tests whether or not a graphic path uses the winding fill mode.</summary>
	/// <param name="path">Graphic path.</param>
	public static bool UsesWindingFill(System.Drawing.Drawing2D.GraphicsPath path)
	{
		return path.FillMode == System.Drawing.Drawing2D.FillMode.Winding;
	}

	protected internal double CurrentX; // default: 0.0
	protected internal double CurrentY; // default: 0.0

	/// <summary>Flag showing that last point of path was created by <c>ClosePath</c> command</summary>
	private bool closedByCommand = false;

	/// <summary>
	/// -1 means no point has been written yet.
	/// </summary>
	protected int lastType = -1;
	protected System.Drawing.PointF lastPoint = default(System.Drawing.PointF);

	/// <summary>Writes a sub path that ends with closing command</summary>
	public abstract void ClosePath();

	public abstract void CubicTo(double x1, double y1, double x2, double y2, double x3, double y3);

	public abstract void QuadTo(double x1, double y1, double x2, double y2);

	public abstract void LineTo(double x, double y);

	public abstract void MoveTo(double x, double y);
} /* end class */
