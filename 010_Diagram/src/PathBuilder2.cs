/*
 * Accumulates a path as parallel lists of points and segment flags, plus a closed flag. AddSegment
 * appends to both lists, so index i of GetPoints matches index i of GetSegments.
 */
using Aspose.Diagram;

internal sealed class PathBuilder2
{
	// FieldOfs
	private readonly System.Collections.ArrayList points;
	private readonly System.Collections.ArrayList segments;
	private bool closed;

	// Constructors
	internal PathBuilder2()
	{
		points = new System.Collections.ArrayList();
		segments = new System.Collections.ArrayList();
	}

	// Functions
	internal bool IsClosed()
	{
		return closed;
	}

	internal void IsClosed(bool value)
	{
		closed = value;
	}

	internal PathSegmentFlags2[] GetSegments()
	{
		PathSegmentFlags2[] array = new PathSegmentFlags2[segments.Count];
		for (int i = 0; i < segments.Count; i++)
		{
			array[i] = (PathSegmentFlags2)segments[i];
		}
		return array;
	}

	internal System.Drawing.PointF[] GetPoints()
	{
		// Both getters return new arrays, so changing them leaves the builder unchanged.
		return (System.Drawing.PointF[])points.ToArray(typeof(System.Drawing.PointF));
	}

	internal void AddSegment(System.Drawing.PointF p, PathSegmentFlags2 seg)
	{
		points.Add(p);
		segments.Add(seg);
	}
}
