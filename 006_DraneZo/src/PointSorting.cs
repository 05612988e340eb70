/*
 * Two comparers order PlacedElement instances by the X or by the Y of GetPosition(). Either one
 * throws ArgumentException if an argument is null. The result is the sign of the coordinate
 * difference, so equal coordinates compare as 0.
 */
using System;
using System.Collections.Generic;

internal sealed class PointSorting
{
	private sealed class SortByX : IComparer<PlacedElement>
	{
		public int Compare(PlacedElement a, PlacedElement b)
		{
			int result = 0;
			PlacedElement first = a;
			PlacedElement second = b;
			if (first == null || second == null)
			{
				throw new ArgumentException(ResourceLookup.GetString(488253533));
			}
			// For example, X values 3.5 and 2 give a difference of 1.5 and a result of 1; a NaN
			// difference matches neither test and gives 0.
			float num = first.GetPosition().X - second.GetPosition().X;
			if (num < 0f)
			{
				result = -1;
			}
			else if (num > 0f)
			{
				result = 1;
			}
			return result;
		}
	}

	private sealed class SortByY : IComparer<PlacedElement>
	{
		public int Compare(PlacedElement a, PlacedElement b)
		{
			int result = 0;
			PlacedElement first = a;
			PlacedElement second = b;
			if (first == null || second == null)
			{
				throw new ArgumentException(ResourceLookup.GetString(488253533));
			}
			// Same sign rule as SortByX, applied to Y.
			float num = first.GetPosition().Y - second.GetPosition().Y;
			if (num < 0f)
			{
				result = -1;
			}
			else if (num > 0f)
			{
				result = 1;
			}
			return result;
		}
	}
}
