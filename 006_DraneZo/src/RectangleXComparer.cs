/*
 * Orders BlockWrapper objects by the X of their bounds, smaller first. Any pair that is not two
 * BlockWrappers compares as equal.
 */
using System.Collections.Generic;

internal sealed class RectangleXComparer : IComparer<object>
{
	public int Compare(object x, object y)
	{
		if (x is BlockWrapper first && y is BlockWrapper second)
		{
			float firstX = first.GetBounds().X;
			float secondX = second.GetBounds().X;
			// A NaN X fails both comparisons, so the result is 0.
			if (!(firstX < secondX))
			{
				return (first.GetBounds().X > second.GetBounds().X) ? 1 : 0;
			}
			return -1;
		}
		return 0;
	}
}
