/*
 * Supplies IComparer<GridCursor> objects that order grid cursors by a geometric or visual value of
 * the element each cursor currently points at, chosen by a SortKey. ComparerFor gives one
 * direction for each of thirteen keys, and ComparerForAlt gives the opposite direction for seven
 * of them (Area, Height, Width, Right, Bottom, AspectRatio, Scale). Every nested comparer takes
 * the same path: CheckArguments rejects a null cursor, each cursor's GetCurrent element is read,
 * an EmptyShape on either side counts as equal, and the compared values decide the result. Values
 * that LayoutMath.NearlyEqual reports as matching give 0, and all other pairs give -1 or 1. Each
 * call builds a new comparer, and no comparer keeps state.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

internal sealed class ComparerFactory
{
	/// <summary>
	/// Maps a key to its primary ordering, whose direction depends on the key: Width and
	/// AspectRatio are descending here and the other keys are ascending, so a caller wanting the
	/// reverse uses ComparerForAlt. A key outside these thirteen reaches the default branch and
	/// throws InvalidOperationException.
	/// </summary>
	internal static IComparer<GridCursor> ComparerFor(SortKey key)
	{
		IComparer<GridCursor> result;
		switch (key)
		{
		case SortKey.Location:
			result = new LocationComparer();
			break;
		case SortKey.Area:
			result = new AreaAscendingComparer();
			break;
		case SortKey.Height:
			result = new HeightComparer();
			break;
		case SortKey.Width:
			result = new WidthDescendingComparer();
			break;
		case SortKey.Left:
			result = new LeftComparer();
			break;
		case SortKey.Right:
			result = new RightComparer();
			break;
		case SortKey.CenterX:
			result = new CenterXComparer();
			break;
		case SortKey.Top:
			result = new TopComparer();
			break;
		case SortKey.Bottom:
			result = new BottomComparer();
			break;
		case SortKey.OffsetX:
			result = new LocationXComparer();
			break;
		case SortKey.OffsetY:
			result = new LocationYComparer();
			break;
		case SortKey.Scale:
			result = new ScaleComparer();
			break;
		case SortKey.AspectRatio:
			result = new AspectRatioDescendingComparer();
			break;
		default:
			throw new InvalidOperationException(StringDecoder2.GetString(1580688309));
		}
		return result;
	}

	/// <summary>
	/// Returns the reverse of ComparerFor's direction for the same key, e.g. Area is ascending
	/// there and descending here, and Width is descending there and ascending here. Location, Left,
	/// CenterX, Top, OffsetX and OffsetY have no case here and throw InvalidOperationException.
	/// </summary>
	internal static IComparer<GridCursor> ComparerForAlt(SortKey key)
	{
		IComparer<GridCursor> result;
		switch (key)
		{
		case SortKey.Area:
			result = new AreaDescendingComparer();
			break;
		case SortKey.Height:
			result = new HeightDescendingComparer();
			break;
		case SortKey.Width:
			result = new WidthComparer();
			break;
		case SortKey.Right:
			result = new RightDescendingComparer();
			break;
		case SortKey.Bottom:
			result = new BottomDescendingComparer();
			break;
		case SortKey.AspectRatio:
			result = new AspectRatioComparer();
			break;
		case SortKey.Scale:
			result = new ScaleDescendingComparer();
			break;
		default:
			throw new InvalidOperationException(StringDecoder2.GetString(1580687996));
		}
		return result;
	}

	/// <summary>
	/// Shared guard that every Compare calls first, so a null cursor on either side throws
	/// ArgumentException instead of being placed before or after non-null cursors.
	/// </summary>
	private static void CheckArguments(GridCursor x, GridCursor y)
	{
		if (x == null || y == null)
		{
			throw new ArgumentException(StringDecoder2.GetString(1580688173));
		}
	}

	private sealed class LeftComparer : IComparer<GridCursor>
	{
		public int Compare(GridCursor x, GridCursor y)
		{
			CheckArguments(x, y);
			PathNode2 val = x.GetCurrent();
			PathNode2 val2 = y.GetCurrent();
			// An EmptyShape on either side compares equal to anything, so the all-zero bounds it
			// reports are never compared.
			if (val is EmptyShape || val2 is EmptyShape)
			{
				return 0;
			}
			float left = val.GetBounds2().Left;
			float left2 = val2.GetBounds2().Left;
			// Lefts within the NearlyEqual tolerance count as a tie, so tiny floating-point
			// differences don't decide the order.
			if (LayoutMath.NearlyEqual(left, left2))
			{
				return 0;
			}
			// Ascending: for lefts 10 and 25, x sorts first and -1 is returned.
			return left < left2 ? -1 : 1;
		}
	}

	/// <summary>
	/// Ascending by width, returned by ComparerForAlt for SortKey.Width.
	/// </summary>
	private sealed class WidthComparer : IComparer<GridCursor>
	{
		public int Compare(GridCursor x, GridCursor y)
		{
			CheckArguments(x, y);
			PathNode2 val = x.GetCurrent();
			PathNode2 val2 = y.GetCurrent();
			if (val is EmptyShape || val2 is EmptyShape)
			{
				return 0;
			}
			float width = val.GetBounds2().Width;
			float width2 = val2.GetBounds2().Width;
			if (LayoutMath.NearlyEqual(width, width2))
			{
				return 0;
			}
			// Plain ascending result: narrower elements sort first.
			return width < width2 ? -1 : 1;
		}
	}

	/// <summary>
	/// Ascending by the Top edge of the bounds, returned for SortKey.Top.
	/// </summary>
	private sealed class TopComparer : IComparer<GridCursor>
	{
		public int Compare(GridCursor x, GridCursor y)
		{
			CheckArguments(x, y);
			PathNode2 val = x.GetCurrent();
			PathNode2 val2 = y.GetCurrent();
			if (val is EmptyShape || val2 is EmptyShape)
			{
				return 0;
			}
			float top = val.GetBounds2().Top;
			float top2 = val2.GetBounds2().Top;
			if (LayoutMath.NearlyEqual(top, top2))
			{
				return 0;
			}
			return top < top2 ? -1 : 1;
		}
	}

	/// <summary>
	/// Ascending by the Right edge of the bounds (X plus Width for a RectangleF), the primary
	/// choice for SortKey.Right.
	/// </summary>
	private sealed class RightComparer : IComparer<GridCursor>
	{
		public int Compare(GridCursor x, GridCursor y)
		{
			CheckArguments(x, y);
			PathNode2 val = x.GetCurrent();
			PathNode2 val2 = y.GetCurrent();
			if (val is EmptyShape || val2 is EmptyShape)
			{
				return 0;
			}
			float right = val.GetBounds2().Right;
			float right2 = val2.GetBounds2().Right;
			if (LayoutMath.NearlyEqual(right, right2))
			{
				return 0;
			}
			return right < right2 ? -1 : 1;
		}
	}

	/// <summary>
	/// Ascending by height, the primary choice for SortKey.Height.
	/// </summary>
	private sealed class HeightComparer : IComparer<GridCursor>
	{
		public int Compare(GridCursor x, GridCursor y)
		{
			CheckArguments(x, y);
			PathNode2 val = x.GetCurrent();
			PathNode2 val2 = y.GetCurrent();
			if (val is EmptyShape || val2 is EmptyShape)
			{
				return 0;
			}
			float height = val.GetBounds2().Height;
			float height2 = val2.GetBounds2().Height;
			if (LayoutMath.NearlyEqual(height, height2))
			{
				return 0;
			}
			return height < height2 ? -1 : 1;
		}
	}

	/// <summary>
	/// Orders row by row: Y decides first, and X breaks the tie only when the two Y values are
	/// nearly equal.
	/// </summary>
	private sealed class LocationComparer : IComparer<GridCursor>
	{
		public int Compare(GridCursor x, GridCursor y)
		{
			CheckArguments(x, y);
			PathNode2 val2 = x.GetCurrent();
			PathNode2 val3 = y.GetCurrent();
			if (val2 is EmptyShape || val3 is EmptyShape)
			{
				return 0;
			}
			PointF location = val2.GetLocation();
			PointF location2 = val3.GetLocation();
			// For locations (40, 10) and (5, 30), Y 10 < 30 gives -1 even though x has the larger
			// X. For (40, 10) and (5, 10), Y ties and X 40 > 5 gives 1.
			if (LayoutMath.NearlyEqual(location.Y, location2.Y))
			{
				if (LayoutMath.NearlyEqual(location.X, location2.X))
				{
					return 0;
				}
				// Testing the difference against zero gives the same sign as comparing the two
				// values directly.
				return location.X - location2.X < 0f ? -1 : 1;
			}
			return location.Y - location2.Y < 0f ? -1 : 1;
		}
	}

	/// <summary>
	/// Ascending by width divided by height, returned by ComparerForAlt for SortKey.AspectRatio.
	/// </summary>
	private sealed class AspectRatioComparer : IComparer<GridCursor>
	{
		public int Compare(GridCursor x, GridCursor y)
		{
			CheckArguments(x, y);
			PathNode2 val2 = x.GetCurrent();
			PathNode2 val3 = y.GetCurrent();
			if (val2 is EmptyShape || val3 is EmptyShape)
			{
				return 0;
			}
			RectangleF bounds = val2.GetBounds2();
			RectangleF bounds2 = val3.GetBounds2();
			// RectangleF.IsEmpty is true when Width or Height is zero or less, so this rejects a
			// zero height before it becomes a divisor below, throwing ArgumentException instead of
			// yielding infinity or NaN.
			if (bounds.IsEmpty || bounds2.IsEmpty)
			{
				throw new ArgumentException(StringDecoder2.GetString(1580688363));
			}
			// A 200x100 box gives 2 and a 100x200 box gives 0.5, so here the first sorts after the
			// second.
			float num2 = bounds.Width / bounds.Height;
			float num3 = bounds2.Width / bounds2.Height;
			if (LayoutMath.NearlyEqual(num2, num3))
			{
				return 0;
			}
			return num2 < num3 ? -1 : 1;
		}
	}

	/// <summary>
	/// Largest area first, returned by ComparerForAlt for SortKey.Area. Bounds aren't checked for
	/// emptiness here, so a zero-width box simply has area 0.
	/// </summary>
	private sealed class AreaDescendingComparer : IComparer<GridCursor>
	{
		public int Compare(GridCursor x, GridCursor y)
		{
			CheckArguments(x, y);
			PathNode2 val2 = x.GetCurrent();
			PathNode2 val3 = y.GetCurrent();
			if (val2 is EmptyShape || val3 is EmptyShape)
			{
				return 0;
			}
			RectangleF bounds = val2.GetBounds2();
			RectangleF bounds2 = val3.GetBounds2();
			float num2 = bounds.Width * bounds.Height;
			float num3 = bounds2.Width * bounds2.Height;
			if (LayoutMath.NearlyEqual(num2, num3))
			{
				return 0;
			}
			// The signs are swapped: areas 20 (4x5) and 16 (2x8) give -1, so the 20 sorts first.
			return num2 < num3 ? 1 : -1;
		}
	}

	/// <summary>
	/// Smallest area first, the primary choice for SortKey.Area. The same 20 and 16 areas give 1
	/// here.
	/// </summary>
	private sealed class AreaAscendingComparer : IComparer<GridCursor>
	{
		public int Compare(GridCursor x, GridCursor y)
		{
			CheckArguments(x, y);
			PathNode2 val2 = x.GetCurrent();
			PathNode2 val3 = y.GetCurrent();
			if (val2 is EmptyShape || val3 is EmptyShape)
			{
				return 0;
			}
			RectangleF bounds = val2.GetBounds2();
			RectangleF bounds2 = val3.GetBounds2();
			float num2 = bounds.Width * bounds.Height;
			float num3 = bounds2.Width * bounds2.Height;
			if (LayoutMath.NearlyEqual(num2, num3))
			{
				return 0;
			}
			return num2 < num3 ? -1 : 1;
		}
	}

	/// <summary>
	/// Rightmost edge first, returned by ComparerForAlt for SortKey.Right.
	/// </summary>
	private sealed class RightDescendingComparer : IComparer<GridCursor>
	{
		public int Compare(GridCursor x, GridCursor y)
		{
			CheckArguments(x, y);
			PathNode2 val = x.GetCurrent();
			PathNode2 val2 = y.GetCurrent();
			if (val is EmptyShape || val2 is EmptyShape)
			{
				return 0;
			}
			float right = val.GetBounds2().Right;
			float right2 = val2.GetBounds2().Right;
			if (LayoutMath.NearlyEqual(right, right2))
			{
				return 0;
			}
			return right < right2 ? 1 : -1;
		}
	}

	/// <summary>
	/// Compares the X of GetOffset, not of GetLocation, in ascending order. ComparerFor returns it
	/// for SortKey.OffsetX.
	/// </summary>
	private sealed class LocationXComparer : IComparer<GridCursor>
	{
		public int Compare(GridCursor x, GridCursor y)
		{
			CheckArguments(x, y);
			PathNode2 val = x.GetCurrent();
			PathNode2 val2 = y.GetCurrent();
			if (val is EmptyShape || val2 is EmptyShape)
			{
				return 0;
			}
			float offsetX = val.GetOffset().X;
			float offsetX2 = val2.GetOffset().X;
			if (LayoutMath.NearlyEqual(offsetX, offsetX2))
			{
				return 0;
			}
			return offsetX < offsetX2 ? -1 : 1;
		}
	}

	/// <summary>
	/// Lowest Bottom edge value last: a larger Bottom sorts first. Returned by ComparerForAlt for
	/// SortKey.Bottom.
	/// </summary>
	private sealed class BottomDescendingComparer : IComparer<GridCursor>
	{
		public int Compare(GridCursor x, GridCursor y)
		{
			CheckArguments(x, y);
			PathNode2 val = x.GetCurrent();
			PathNode2 val2 = y.GetCurrent();
			if (val is EmptyShape || val2 is EmptyShape)
			{
				return 0;
			}
			float bottom = val.GetBounds2().Bottom;
			float bottom2 = val2.GetBounds2().Bottom;
			if (LayoutMath.NearlyEqual(bottom, bottom2))
			{
				return 0;
			}
			return bottom < bottom2 ? 1 : -1;
		}
	}

	/// <summary>
	/// Tallest first, returned by ComparerForAlt for SortKey.Height.
	/// </summary>
	private sealed class HeightDescendingComparer : IComparer<GridCursor>
	{
		public int Compare(GridCursor x, GridCursor y)
		{
			CheckArguments(x, y);
			PathNode2 val = x.GetCurrent();
			PathNode2 val2 = y.GetCurrent();
			if (val is EmptyShape || val2 is EmptyShape)
			{
				return 0;
			}
			float height = val.GetBounds2().Height;
			float height2 = val2.GetBounds2().Height;
			if (LayoutMath.NearlyEqual(height, height2))
			{
				return 0;
			}
			return height < height2 ? 1 : -1;
		}
	}

	/// <summary>
	/// Mirror of AspectRatioComparer with the signs swapped, and the primary choice for
	/// SortKey.AspectRatio, so boxes that are wider relative to their height come first. The same
	/// empty-bounds guard applies.
	/// </summary>
	private sealed class AspectRatioDescendingComparer : IComparer<GridCursor>
	{
		public int Compare(GridCursor x, GridCursor y)
		{
			CheckArguments(x, y);
			PathNode2 val2 = x.GetCurrent();
			PathNode2 val3 = y.GetCurrent();
			if (val2 is EmptyShape || val3 is EmptyShape)
			{
				return 0;
			}
			RectangleF bounds = val2.GetBounds2();
			RectangleF bounds2 = val3.GetBounds2();
			if (bounds.IsEmpty || bounds2.IsEmpty)
			{
				throw new ArgumentException(StringDecoder2.GetString(1580688363));
			}
			float num2 = bounds.Width / bounds.Height;
			float num3 = bounds2.Width / bounds2.Height;
			if (LayoutMath.NearlyEqual(num2, num3))
			{
				return 0;
			}
			return num2 < num3 ? 1 : -1;
		}
	}

	/// <summary>
	/// Ascending by the Bottom edge, the primary choice for SortKey.Bottom.
	/// </summary>
	private sealed class BottomComparer : IComparer<GridCursor>
	{
		public int Compare(GridCursor x, GridCursor y)
		{
			CheckArguments(x, y);
			PathNode2 val = x.GetCurrent();
			PathNode2 val2 = y.GetCurrent();
			if (val is EmptyShape || val2 is EmptyShape)
			{
				return 0;
			}
			float bottom = val.GetBounds2().Bottom;
			float bottom2 = val2.GetBounds2().Bottom;
			if (LayoutMath.NearlyEqual(bottom, bottom2))
			{
				return 0;
			}
			return bottom < bottom2 ? -1 : 1;
		}
	}

	/// <summary>
	/// Primary comparer for SortKey.Width.
	/// </summary>
	private sealed class WidthDescendingComparer : IComparer<GridCursor>
	{
		public int Compare(GridCursor x, GridCursor y)
		{
			CheckArguments(x, y);
			PathNode2 val = x.GetCurrent();
			PathNode2 val2 = y.GetCurrent();
			if (val is EmptyShape || val2 is EmptyShape)
			{
				return 0;
			}
			float width = val.GetBounds2().Width;
			float width2 = val2.GetBounds2().Width;
			if (LayoutMath.NearlyEqual(width, width2))
			{
				return 0;
			}
			// Reversed sign so wider elements sort first.
			return width < width2 ? 1 : -1;
		}
	}

	private sealed class ScaleDescendingComparer : IComparer<GridCursor>
	{
		public int Compare(GridCursor x, GridCursor y)
		{
			CheckArguments(x, y);
			PathNode2 val = x.GetCurrent();
			PathNode2 val2 = y.GetCurrent();
			if (val is EmptyShape || val2 is EmptyShape)
			{
				return 0;
			}
			// Chosen for SortKey.Scale, this orders by GetScale, descending.
			float opacity = val.GetScale();
			float opacity2 = val2.GetScale();
			if (LayoutMath.NearlyEqual(opacity, opacity2))
			{
				return 0;
			}
			return opacity < opacity2 ? 1 : -1;
		}
	}

	/// <summary>
	/// Ascending by the Y of GetOffset, returned for SortKey.OffsetY.
	/// </summary>
	private sealed class LocationYComparer : IComparer<GridCursor>
	{
		public int Compare(GridCursor x, GridCursor y)
		{
			CheckArguments(x, y);
			PathNode2 val2 = x.GetCurrent();
			PathNode2 val3 = y.GetCurrent();
			if (val2 is EmptyShape || val3 is EmptyShape)
			{
				return 0;
			}
			float offsetY = val2.GetOffset().Y;
			float offsetY2 = val3.GetOffset().Y;
			if (LayoutMath.NearlyEqual(offsetY, offsetY2))
			{
				return 0;
			}
			return offsetY < offsetY2 ? -1 : 1;
		}
	}

	/// <summary>
	/// Primary comparer for SortKey.Scale. Because of the early EmptyShape return, the 0 that
	/// EmptyShape.GetScale reports is never compared.
	/// </summary>
	private sealed class ScaleComparer : IComparer<GridCursor>
	{
		public int Compare(GridCursor x, GridCursor y)
		{
			CheckArguments(x, y);
			PathNode2 val = x.GetCurrent();
			PathNode2 val2 = y.GetCurrent();
			if (val is EmptyShape || val2 is EmptyShape)
			{
				return 0;
			}
			// Orders by GetScale for SortKey.Scale, ascending.
			float opacity = val.GetScale();
			float opacity2 = val2.GetScale();
			if (LayoutMath.NearlyEqual(opacity, opacity2))
			{
				return 0;
			}
			return opacity < opacity2 ? -1 : 1;
		}
	}

	/// <summary>
	/// Ascending by the X of GetCenter, with no tie-break on Y, so elements whose centers line up
	/// vertically compare equal whatever their heights.
	/// </summary>
	private sealed class CenterXComparer : IComparer<GridCursor>
	{
		public int Compare(GridCursor x, GridCursor y)
		{
			CheckArguments(x, y);
			PathNode2 val = x.GetCurrent();
			PathNode2 val2 = y.GetCurrent();
			if (val is EmptyShape || val2 is EmptyShape)
			{
				return 0;
			}
			float centerX = val.GetCenter().X;
			float centerX2 = val2.GetCenter().X;
			if (LayoutMath.NearlyEqual(centerX, centerX2))
			{
				return 0;
			}
			return centerX < centerX2 ? -1 : 1;
		}
	}
}
