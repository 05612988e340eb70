/*
 * Collects path points with one segment type each. AddPoint appends to two parallel lists, so
 * index i in GetPoints pairs with index i in GetPointTypes. The modified flag is only set and read
 * by callers.
 */
using System.Collections;
using System.Drawing;

internal sealed class PointPathCollector
{
	private readonly ArrayList points;
	private readonly ArrayList pointTypes;
	private bool isModified;
	/// <summary>
	/// Default Constructor </summary>
	internal PointPathCollector()
	{
		points = new ArrayList();
		pointTypes = new ArrayList();
	}

	internal bool IsModified()
	{
		return isModified;
	}

	internal void IsModified(bool value)
	{
		isModified = value;
	}

	internal PathSegmentFlags[] GetPointTypes()
	{
		return (PathSegmentFlags[])pointTypes.ToArray(typeof(PathSegmentFlags));
	}

	internal PointF[] GetPoints()
	{
		return (PointF[])points.ToArray(typeof(PointF));
	}

	internal void AddPoint(PointF point, PathSegmentFlags type)
	{
		points.Add(point);
		pointTypes.Add(type);
	}
}
