using System.Drawing;

/// <summary>
/// Class LineSegment, implementing Segment with the help of two points
/// </summary>
internal sealed class LineSegment5 : Segment3
{
	/// <summary>
	/// Starting point
	/// </summary>
	public PointF Start;

	/// <summary>
	/// Ending point
	/// </summary>
	public PointF End;

	/// <summary>
	/// Construction of class from coordinates
	/// </summary>
	/// <param name="x1">X-coordinate of starting point</param>
	/// <param name="y1">Y-coordinate of starting point</param>
	/// <param name="x2">X-coordinate of ending point</param>
	/// <param name="y2">Y-coordinate of ending point</param>
	public LineSegment5(float x1, float y1, float x2, float y2)
	{
		Start = new PointF(x1, y1);
		End = new PointF(x2, y2);
	}

	/// <summary>
	/// Construction of class from points
	/// </summary>
	/// <param name="start">Starting point</param>
	/// <param name="end">Ending point</param>
	public LineSegment5(PointF start, PointF end)
	{
		Start = start;
		End = end;
	}

	/// <summary>
	/// Reversing a line
	/// </summary>
	/// <returns>LineSegment</returns>
	public Segment3 Reverse()
	{
		return new LineSegment5(new PointF(End.X, End.Y), new PointF(Start.X, Start.Y));
	}

	/// <summary>
	/// Get minimum X coordinate
	/// </summary>
	/// <returns>Minimum X coordinate</returns>
	public float MinX()
	{
		if (Start.X < End.X)
		{
			return Start.X;
		}
		return End.X;
	}

	/// <summary>
	/// Get maximum X coordinate
	/// </summary>
	/// <returns>Maximum X coordinate</returns>
	public float MaxX()
	{
		if (Start.X > End.X)
		{
			return Start.X;
		}
		return End.X;
	}

	/// <summary>
	/// Get minimum Y coordinate
	/// </summary>
	/// <returns>Minimum Y coordinate</returns>
	public float MinY()
	{
		if (Start.Y < End.Y)
		{
			return Start.Y;
		}
		return End.Y;
	}

	/// <summary>
	/// Get maximum Y coordinate
	/// </summary>
	/// <returns>Maximum Y coordinate</returns>
	public float MaxY()
	{
		if (Start.Y > End.Y)
		{
			return Start.Y;
		}
		return End.Y;
	}

	/// <summary>
	/// Get the bounding rectangle of this line.
	/// </summary>
	/// <returns>Rectangle</returns>
	public RectangleF Bounds()
	{
		// Width and height are never negative, whichever way the line runs.
		float x;
		float width;
		if (Start.X < End.X)
		{
			x = Start.X;
			width = End.X - Start.X;
		}
		else
		{
			x = End.X;
			width = Start.X - End.X;
		}
		float y;
		float height;
		if (Start.Y < End.Y)
		{
			y = Start.Y;
			height = End.Y - Start.Y;
		}
		else
		{
			y = End.Y;
			height = Start.Y - End.Y;
		}
		return new RectangleF(x, y, width, height);
	}

	/// <summary>
	/// Find gradient of line at point t on the line. t = [0, 1].
	/// </summary>
	/// <param name="t">Parameter</param>
	/// <returns>Gradient</returns>
	public PointF Vector(float t)
	{
		// The result is the constant direction End - Start for every t, since a line's derivative
		// does not vary along it.
		float dx = End.X - Start.X;
		float dy = End.Y - Start.Y;
		return new PointF(dx, dy);
	}

	/// <summary>
	/// Find point on this line at point t. t = [0, 1].
	/// </summary>
	/// <param name="t">Parameter</param>
	/// <returns>Point on this line</returns>
	public PointF PointAt(float t)
	{
		// Linear interpolation: t=0 gives Start, t=1 gives End, t=0.5 the midpoint; t outside [0,
		// 1] extrapolates past the ends.
		float x = Start.X + t * (End.X - Start.X);
		float y = Start.Y + t * (End.Y - Start.Y);
		return new PointF(x, y);
	}

	/// <summary>
	/// Find length of this line
	/// </summary>
	/// <returns>Length</returns>
	public float Length()
	{
		float dx = End.X - Start.X;
		float dy = End.Y - Start.Y;
		return (float)global::System.Math.Sqrt(dx * dx + dy * dy);
	}

	/// <summary>
	/// Find length of this line.
	/// </summary>
	/// <param name="t">Parameter</param>
	/// <returns>Length</returns>
	public float LengthAt(float t)
	{
		// A line's length does not depend on t, so the full length is returned.
		return Length();
	}

	/// <summary>
	/// Split this segment at the provided y coordinate.
	/// </summary>
	/// <param name="y">Y coordinate</param>
	/// <returns>Pair of segments, or null if the line does not cross the y coordinate</returns>
	public override SplitPair Split(float y)
	{
		// A y equal to either endpoint counts as no crossing, so a split never yields a
		// zero-length piece.
		if (y == Start.Y || y == End.Y)
		{
			return null;
		}
		// Both endpoints on or below y, or both on or above it: the line does not cross y.
		if (y <= Start.Y && y <= End.Y)
		{
			return null;
		}
		if (y >= Start.Y && y >= End.Y)
		{
			return null;
		}
		// Both checks above ensure Start.Y != End.Y here, so the division is safe and t lies
		// strictly between 0 and 1. Example: Start.Y=0, End.Y=10, y=2.5 gives t=0.25.
		float t = (y - Start.Y) / (End.Y - Start.Y);
		Segment3[] firstParts = new Segment3[1] { SubSegment(0f, t) };
		Segment3[] secondParts = new Segment3[1] { SubSegment(t, 1f) };
		// The pair order depends on direction, not on Start/End: the piece on the End.Y < y side
		// of the line always comes first.
		if (End.Y < y)
		{
			return new SplitPair(firstParts[0], secondParts[0]);
		}
		return new SplitPair(secondParts[0], firstParts[0]);
	}

	/// <summary>
	/// Get segment starting at position startT and ending at position endT.
	/// </summary>
	/// <param name="startT">Start position</param>
	/// <param name="endT">End position</param>
	/// <returns>Segment</returns>
	public Segment3 SubSegment(float startT, float endT)
	{
		PointF startPoint = PointAt(startT);
		PointF endPoint = PointAt(endT);
		return new LineSegment5(startPoint, endPoint);
	}

	/// <summary>
	/// Get segment from start of this segment until position t.
	/// </summary>
	/// <param name="t">Parameter</param>
	/// <returns>Segment</returns>
	public Segment3 TrimEnd(float t)
	{
		return new LineSegment5(Start, PointAt(t));
	}

	/// <summary>
	/// Get segment from position t on this line until the end of this line.
	/// </summary>
	/// <param name="t">Parameter</param>
	/// <returns>Segment</returns>
	public Segment3 TrimStart(float t)
	{
		return new LineSegment5(PointAt(t), End);
	}

	/// <summary>
	/// Split this segment into left and right
	/// </summary>
	/// <param name="left">Left segment</param>
	/// <param name="right">Right segment</param>
	public void Split(Segment3 left, Segment3 right)
	{
		// A segment that is not a LineSegment5 becomes null and is then left untouched by the line
		// overload.
		LineSegment5 leftLine = left as LineSegment5;
		LineSegment5 rightLine = right as LineSegment5;
		Split(leftLine, rightLine);
	}

	/// <summary>
	/// Split this segment at t into lines left and right (t must have a value in the range of 0 and 1 (i.e. within this line segment)).
	/// </summary>
	/// <param name="t">Parameter</param>
	/// <param name="left">Segment</param>
	/// <param name="right">Segment</param>
	public void Split(float t, Segment3 left, Segment3 right)
	{
		LineSegment5 leftLine = left as LineSegment5;
		LineSegment5 rightLine = right as LineSegment5;
		Split(t, leftLine, rightLine);
	}

	/// <summary>
	/// Split this segment into lines left and right
	/// </summary>
	/// <param name="left">Left segment</param>
	/// <param name="right">Right segment</param>
	public void Split(LineSegment5 left, LineSegment5 right)
	{
		// The output segments are mutated in place; a null argument just skips that half.
		if (left != null || right != null)
		{
			// Example: Start (0,0), End (4,2) gives midpoint (2,1).
			float midX = (Start.X + End.X) * 0.5f;
			float midY = (Start.Y + End.Y) * 0.5f;
			if (left != null)
			{
				left.Start.X = Start.X;
				left.Start.Y = Start.Y;
				left.End.X = midX;
				left.End.Y = midY;
			}
			if (right != null)
			{
				right.Start.X = midX;
				right.Start.Y = midY;
				right.End.X = End.X;
				right.End.Y = End.Y;
			}
		}
	}

	/// <summary>
	/// Split this segment at t into lines left and right (t must have a value in the range of 0 and 1 (i.e. within this line segment)).
	/// </summary>
	/// <param name="t">Parameter</param>
	/// <param name="left">Line</param>
	/// <param name="right">Line</param>
	public void Split(float t, LineSegment5 left, LineSegment5 right)
	{
		if (left != null || right != null)
		{
			// t is not clamped, so a value outside [0, 1] puts the split point beyond the segment.
			float splitX = Start.X + t * (End.X - Start.X);
			float splitY = Start.Y + t * (End.Y - Start.Y);
			if (left != null)
			{
				left.Start.X = Start.X;
				left.Start.Y = Start.Y;
				left.End.X = splitX;
				left.End.Y = splitY;
			}
			if (right != null)
			{
				right.Start.X = splitX;
				right.Start.Y = splitY;
				right.End.X = End.X;
				right.End.Y = End.Y;
			}
		}
	}
}
