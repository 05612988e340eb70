/*
 * Holds cubic Bézier segments as four parallel arrays (start, first control, second control, end),
 * which Read fills from a ReaderStream. Read reads a kind value first and then sizes all four
 * arrays from the bytes left in the buffer. Separate segments read four points each. Connected
 * segments read the first start point only and reuse each end point as the next start.
 */
using System.Drawing;

internal sealed class BezierPath : Pair6
{
	private PointF[] startPoints;

	private PointF[] firstControls;

	private PointF[] secondControls;

	private PointF[] endPoints;

	private PathKind kind;

	public PathKind GetKind()
	{
		return kind;
	}

	public void SetKind(PathKind value)
	{
		kind = value;
	}

	public PointF[] GetStartPoints()
	{
		return startPoints;
	}

	public void SetStartPoints(PointF[] value)
	{
		startPoints = value;
	}

	public PointF[] GetFirstControls()
	{
		return firstControls;
	}

	public void SetFirstControls(PointF[] value)
	{
		firstControls = value;
	}

	public PointF[] GetSecondControls()
	{
		return secondControls;
	}

	public void SetSecondControls(PointF[] value)
	{
		secondControls = value;
	}

	public PointF[] GetEndPoints()
	{
		return endPoints;
	}

	public void SetEndPoints(PointF[] value)
	{
		endPoints = value;
	}

	public static BezierPath Read(ReaderStream reader)
	{
		BezierPath path = new BezierPath();
		// The kind decides the layout; any kind other than Separate or Connected leaves all four
		// arrays null.
		path.SetKind((PathKind)reader.CreateListReader().dxfd());
		if (path.GetKind() == PathKind.Separate)
		{
			int i;
			// Remaining bytes divided by the size Measure gives for the reader's context, then by
			// four points per segment: 128 bytes left with a size of 8 gives 16 points, so 4
			// segments.
			long count = (reader.GetBuffer().Length - reader.GetBuffer().Position) / ChartLayout.Measure(reader.GetContext()) / 4L;
			path.SetEndPoints(new PointF[count]);
			path.SetSecondControls(new PointF[count]);
			path.SetFirstControls(new PointF[count]);
			path.SetStartPoints(new PointF[count]);
			for (i = 0; i < count; i++)
			{
				path.GetStartPoints()[i] = reader.CreatePointReader().GetPosition();
				path.GetFirstControls()[i] = reader.CreatePointReader().GetPosition();
				path.GetSecondControls()[i] = reader.CreatePointReader().GetPosition();
				path.GetEndPoints()[i] = reader.CreatePointReader().GetPosition();
			}
		}
		else if (path.GetKind() == PathKind.Connected)
		{
			int i;
			// One trailing byte is excluded, then the count is divided by three points per
			// segment: 97 bytes left with a size of 8 gives 96/8 = 12, so 4 segments.
			long count = (reader.GetBuffer().Length - reader.GetBuffer().Position - 1L) / ChartLayout.Measure(reader.GetContext()) / 3L;
			path.SetEndPoints(new PointF[count]);
			path.SetSecondControls(new PointF[count]);
			path.SetFirstControls(new PointF[count]);
			path.SetStartPoints(new PointF[count]);
			for (i = 0; i < count; i++)
			{
				if (i == 0)
				{
					path.GetStartPoints()[i] = reader.CreatePointReader().GetPosition();
				}
				else
				{
					// Chaining each start to the previous end keeps consecutive segments joined
					// without storing the shared point twice.
					path.GetStartPoints()[i] = path.GetEndPoints()[i - 1];
				}
				path.GetFirstControls()[i] = reader.CreatePointReader().GetPosition();
				path.GetSecondControls()[i] = reader.CreatePointReader().GetPosition();
				path.GetEndPoints()[i] = reader.CreatePointReader().GetPosition();
			}
		}
		return path;
	}
}
