/*
 * Keeps an ordered list of path segments and treats the path as closed when the first segment's
 * start point exactly equals the last segment's end point. ClosePath uses that test to append a
 * line back to the start. Clone builds a new shape from cloned segments and settings.
 */
using System.Collections.Generic;

internal sealed class PathShape : IGroupItem
{
	private List<ColorSpaceBase> items = new List<ColorSpaceBase>();

	public PathShape()
	{
	}

	public bool IsClosedPath()
	{
		// Guards the index lookups in GetFirstPoint and GetLastPoint, which would throw on an
		// empty list.
		if (items.Count < 1)
		{
			return false;
		}

		float[] array = GetFirstPoint();
		float[] array2 = GetLastPoint();
		if (array != null && array2 != null && array[0] == array2[0] && array[1] == array2[1])
		{
			return true;
		}

		return false;
	}

	public float[] GetFirstPoint()
	{
		return items[0].GetWhitePoint();
	}

	public float[] GetLastPoint()
	{
		return items[items.Count - 1].GetBlackPoint();
	}

	public override object Clone()
	{
		PathShape clone = new PathShape();
		foreach (ColorSpaceBase item in items)
		{
			clone.GetItems().Add((ColorSpaceBase)item.Clone());
		}
		clone.SetStore((RenderSettings6)Store.Clone());
		return clone;
	}

	public IList<ColorSpaceBase> GetItems()
	{
		return items;
	}

	public void SetItems(IList<ColorSpaceBase> newItems)
	{
		items = new List<ColorSpaceBase>();
		foreach (ColorSpaceBase item in newItems)
		{
			items.Add(item);
		}
	}

	public void ClosePath()
	{
		if (!IsClosedPath() && items.Count > 0)
		{
			float[] array = GetFirstPoint();
			float[] array2 = GetLastPoint();
			if (array != null && array2 != null)
			{
				// The new segment runs from the current end back to the start, e.g. end (4,2) and
				// start (0,0) give {4, 2, 0, 0}.
				items.Add(new LinePoint(new float[] { array2[0], array2[1], array[0], array[1] }));
			}
		}
	}
}
