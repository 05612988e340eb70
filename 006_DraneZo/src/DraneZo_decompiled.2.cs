/*
 * Builds sort comparers for positioned layout items and picks one from an Orientation2 value. Each
 * comparer unwraps both items through GetLayoutItem and treats placeholder items as equal to
 * anything. It then compares a single measure (a bounds edge, size, area, aspect ratio, position
 * or spacing) and returns 0 when TextBlockGeometry.AreClose judges the two values near-equal. The
 * file also holds a path operator that ends the current path on a graphics state, and a loader
 * that runs a script engine and reads two decimal bounds from the ConnectionSettings singleton.
 */
using System;
using System.Collections.Generic;
using System.IO;
using DraneZo;

/// <summary>
/// Each factory call builds a new comparer instance, and no comparer holds state, so the results
/// can be shared or thrown away freely.
/// </summary>
internal static class ComparerFactory
{
	/// <summary>
	/// Returns a comparer for the 13 orientation values listed below. Most of them sort the chosen
	/// measure from small to large. Any other value, including one that exists in the enum but has
	/// no case here, throws InvalidOperationException.
	/// </summary>
	internal static IComparer<PositionedItem> CreateAscending(Orientation2 rotationDirection)
	{
		switch (rotationDirection)
		{
		case Orientation2.CounterClockwise0:
			return new TopLeftComparer();
		case Orientation2.CounterClockwise270:
			return new AreaAscComparer();
		case Orientation2.Clockwise270AndFlipH:
			return new HeightAscComparer();
		case Orientation2.Clockwise90AndFlipH:
			return new WidthAscComparer();
		case Orientation2.Clockwise180AndFlipH:
			return new LeftAscComparer();
		case Orientation2.FlipH90AndFlipV:
			return new RightAscComparer();
		case Orientation2.FlipH90Ballance:
			return new LocationXAscComparer();
		case Orientation2.FlipV90:
			return new TopAscComparer();
		case Orientation2.Flip90:
			return new BottomAscComparer();
		case Orientation2.Flip0Ballance90:
			return new PointXAscComparer();
		case Orientation2.CounterClockwise90And180:
			return new PointYAscComparer();
		case Orientation2.Clockwise90And180:
			return new ValueAscComparer();
		// For this value the ascending factory returns the comparer that puts larger
		// width-to-height ratios first, and the descending factory returns the one that puts
		// smaller ratios first.
		case Orientation2.Clockwise90AndFlipV:
			return new AspectRatioDescComparer();
		default:
			throw new InvalidOperationException("Unknown rotation direction");
		}
	}

	/// <summary>
	/// Covers only 7 of the values that CreateAscending accepts. CounterClockwise0,
	/// Clockwise180AndFlipH, FlipH90Ballance, FlipV90, Flip0Ballance90 and CounterClockwise90And180
	/// all fall through to the throwing arm, so callers must limit descending sorts to the listed
	/// values.
	/// </summary>
	internal static IComparer<PositionedItem> CreateDescending(Orientation2 rotationDirection)
	{
		return rotationDirection switch
		{
			Orientation2.CounterClockwise270 => new AreaDescComparer(), 
			Orientation2.Clockwise270AndFlipH => new HeightDescComparer(), 
			Orientation2.Clockwise90AndFlipH => new WidthDescComparer(), 
			Orientation2.FlipH90AndFlipV => new RightDescComparer(), 
			Orientation2.Flip90 => new BottomDescComparer(), 
			Orientation2.Clockwise90AndFlipV => new AspectRatioComparer(), 
			Orientation2.Clockwise90And180 => new ValueDescComparer(), 
			_ => throw new InvalidOperationException("Unknown single rotation direction"), 
		};
	}

	/// <summary>
	/// Sorts taller items first. For example, heights 5 and 8 give 1, so the item of height 8 comes
	/// before the item of height 5.
	/// </summary>
	private sealed class HeightDescComparer : IComparer<PositionedItem>
	{
		public int Compare(PositionedItem x, PositionedItem y)
		{
			// A null item throws ArgumentException instead of being ordered. The same guard and
			// message key are repeated in every comparer in this class.
			if (x == null || y == null)
			{
				throw new ArgumentException(StringTable5.Lookup(-844708225));
			}
			LayoutItem3 first = x.GetLayoutItem();
			LayoutItem3 second = y.GetLayoutItem();
			// Placeholder items compare equal to everything, so a sort leaves them wherever the
			// algorithm happens to put them. This rule is shared by all comparers here.
			if (first is PlaceholderEnumerator || second is PlaceholderEnumerator)
			{
				return 0;
			}
			float firstHeight = first.GetBounds2().Height;
			float secondHeight = second.GetBounds2().Height;
			// Values within the AreClose tolerance count as ties rather than being split by exact
			// float comparison.
			if (TextBlockGeometry.AreClose(firstHeight, secondHeight))
			{
				return 0;
			}
			return firstHeight < secondHeight ? 1 : -1;
		}
	}

	/// <summary>
	/// Sorts by width divided by height, from smallest to largest. For example, 4x2 gives a ratio
	/// of 2 and 3x3 gives a ratio of 1, so the first item compares as 1 and is placed after the
	/// second.
	/// </summary>
	private sealed class AspectRatioComparer : IComparer<PositionedItem>
	{
		public int Compare(PositionedItem x, PositionedItem y)
		{
			if (x == null || y == null)
			{
				throw new ArgumentException(StringTable5.Lookup(-844708225));
			}
			LayoutItem3 first = x.GetLayoutItem();
			LayoutItem3 second = y.GetLayoutItem();
			if (first is PlaceholderEnumerator || second is PlaceholderEnumerator)
			{
				return 0;
			}
			// Both bounds must be non-empty before dividing. Otherwise this throws
			// ArgumentException with a separate message key from the null check.
			if (first.GetBounds2().IsEmpty || second.GetBounds2().IsEmpty)
			{
				throw new ArgumentException(StringTable5.Lookup(-844708295));
			}
			float firstRatio = first.GetBounds2().Width / first.GetBounds2().Height;
			float secondRatio = second.GetBounds2().Width / second.GetBounds2().Height;
			if (TextBlockGeometry.AreClose(firstRatio, secondRatio))
			{
				return 0;
			}
			return firstRatio < secondRatio ? -1 : 1;
		}
	}

	/// <summary>
	/// Sorts wider items first, the mirror of WidthAscComparer.
	/// </summary>
	private sealed class WidthDescComparer : IComparer<PositionedItem>
	{
		public int Compare(PositionedItem x, PositionedItem y)
		{
			if (x == null || y == null)
			{
				throw new ArgumentException(StringTable5.Lookup(-844708225));
			}
			LayoutItem3 first = x.GetLayoutItem();
			LayoutItem3 second = y.GetLayoutItem();
			if (first is PlaceholderEnumerator || second is PlaceholderEnumerator)
			{
				return 0;
			}
			float firstWidth = first.GetBounds2().Width;
			float secondWidth = second.GetBounds2().Width;
			if (TextBlockGeometry.AreClose(firstWidth, secondWidth))
			{
				return 0;
			}
			return firstWidth < secondWidth ? 1 : -1;
		}
	}

	/// <summary>
	/// Orders by position like reading order, working from the location point rather than the
	/// bounds. The Y value decides first, and X is used only when the Y values are close.
	/// </summary>
	private sealed class TopLeftComparer : IComparer<PositionedItem>
	{
		public int Compare(PositionedItem x, PositionedItem y)
		{
			if (x == null || y == null)
			{
				throw new ArgumentException(StringTable5.Lookup(-844708225));
			}
			LayoutItem3 first = x.GetLayoutItem();
			LayoutItem3 second = y.GetLayoutItem();
			if (first is PlaceholderEnumerator || second is PlaceholderEnumerator)
			{
				return 0;
			}
			float firstY = first.GetLocation().Y;
			float secondY = second.GetLocation().Y;
			// For example, Y values 10 and 20 are not close, so the result is -1 and the item with
			// Y of 10 comes first without looking at X.
			if (!TextBlockGeometry.AreClose(firstY, secondY))
			{
				return firstY - secondY < 0f ? -1 : 1;
			}
			// This is reached only when the Y values are close. For example, X values 5 and 3 give
			// 1, so the item at X of 3 comes first.
			float firstX = first.GetLocation().X;
			float secondX = second.GetLocation().X;
			if (TextBlockGeometry.AreClose(firstX, secondX))
			{
				return 0;
			}
			return firstX - secondX < 0f ? -1 : 1;
		}
	}

	/// <summary>
	/// Sorts by GetSpacing with larger values first. It is compared with the AreClose overload that
	/// matches the spacing type.
	/// </summary>
	private sealed class ValueDescComparer : IComparer<PositionedItem>
	{
		public int Compare(PositionedItem x, PositionedItem y)
		{
			if (x == null || y == null)
			{
				throw new ArgumentException(StringTable5.Lookup(-844708225));
			}
			LayoutItem3 first = x.GetLayoutItem();
			LayoutItem3 second = y.GetLayoutItem();
			if (first is PlaceholderEnumerator || second is PlaceholderEnumerator)
			{
				return 0;
			}
			var firstValue = first.GetSpacing();
			var secondValue = second.GetSpacing();
			if (TextBlockGeometry.AreClose(firstValue, secondValue))
			{
				return 0;
			}
			return firstValue < secondValue ? 1 : -1;
		}
	}

	/// <summary>
	/// Sorts shorter items first. Tied heights within tolerance return 0.
	/// </summary>
	private sealed class HeightAscComparer : IComparer<PositionedItem>
	{
		public int Compare(PositionedItem x, PositionedItem y)
		{
			if (x == null || y == null)
			{
				throw new ArgumentException(StringTable5.Lookup(-844708225));
			}
			LayoutItem3 first = x.GetLayoutItem();
			LayoutItem3 second = y.GetLayoutItem();
			if (first is PlaceholderEnumerator || second is PlaceholderEnumerator)
			{
				return 0;
			}
			float firstHeight = first.GetBounds2().Height;
			float secondHeight = second.GetBounds2().Height;
			if (TextBlockGeometry.AreClose(firstHeight, secondHeight))
			{
				return 0;
			}
			return firstHeight < secondHeight ? -1 : 1;
		}
	}

	/// <summary>
	/// Sorts by the bottom edge of the bounds, with the lowest bottom value last. For example,
	/// bottoms 30 and 50 give 1, so 50 comes first.
	/// </summary>
	private sealed class BottomDescComparer : IComparer<PositionedItem>
	{
		public int Compare(PositionedItem x, PositionedItem y)
		{
			if (x == null || y == null)
			{
				throw new ArgumentException(StringTable5.Lookup(-844708225));
			}
			LayoutItem3 first = x.GetLayoutItem();
			LayoutItem3 second = y.GetLayoutItem();
			if (first is PlaceholderEnumerator || second is PlaceholderEnumerator)
			{
				return 0;
			}
			float firstBottom = first.GetBounds2().Bottom;
			float secondBottom = second.GetBounds2().Bottom;
			if (TextBlockGeometry.AreClose(firstBottom, secondBottom))
			{
				return 0;
			}
			return firstBottom < secondBottom ? 1 : -1;
		}
	}

	/// <summary>
	/// Sorts by the left edge of the bounds, leftmost first.
	/// </summary>
	private sealed class LeftAscComparer : IComparer<PositionedItem>
	{
		public int Compare(PositionedItem x, PositionedItem y)
		{
			if (x == null || y == null)
			{
				throw new ArgumentException(StringTable5.Lookup(-844708225));
			}
			LayoutItem3 first = x.GetLayoutItem();
			LayoutItem3 second = y.GetLayoutItem();
			if (first is PlaceholderEnumerator || second is PlaceholderEnumerator)
			{
				return 0;
			}
			float firstLeft = first.GetBounds2().Left;
			float secondLeft = second.GetBounds2().Left;
			if (TextBlockGeometry.AreClose(firstLeft, secondLeft))
			{
				return 0;
			}
			return firstLeft < secondLeft ? -1 : 1;
		}
	}

	/// <summary>
	/// Area is computed as width times height from the bounds. For example, 2x3=6 against 4x1=4
	/// gives 1, so the area-4 item comes first.
	/// </summary>
	private sealed class AreaAscComparer : IComparer<PositionedItem>
	{
		public int Compare(PositionedItem x, PositionedItem y)
		{
			if (x == null || y == null)
			{
				throw new ArgumentException(StringTable5.Lookup(-844708225));
			}
			LayoutItem3 first = x.GetLayoutItem();
			LayoutItem3 second = y.GetLayoutItem();
			if (first is PlaceholderEnumerator || second is PlaceholderEnumerator)
			{
				return 0;
			}
			float firstArea = first.GetBounds2().Width * first.GetBounds2().Height;
			float secondArea = second.GetBounds2().Width * second.GetBounds2().Height;
			if (TextBlockGeometry.AreClose(firstArea, secondArea))
			{
				return 0;
			}
			return firstArea < secondArea ? -1 : 1;
		}
	}

	/// <summary>
	/// Compares the X value of GetCenter rather than an edge, so items of different widths sharing
	/// a center X count as ties.
	/// </summary>
	private sealed class LocationXAscComparer : IComparer<PositionedItem>
	{
		public int Compare(PositionedItem x, PositionedItem y)
		{
			if (x == null || y == null)
			{
				throw new ArgumentException(StringTable5.Lookup(-844708225));
			}
			LayoutItem3 first = x.GetLayoutItem();
			LayoutItem3 second = y.GetLayoutItem();
			if (first is PlaceholderEnumerator || second is PlaceholderEnumerator)
			{
				return 0;
			}
			float firstX = first.GetCenter().X;
			float secondX = second.GetCenter().X;
			if (TextBlockGeometry.AreClose(firstX, secondX))
			{
				return 0;
			}
			return firstX < secondX ? -1 : 1;
		}
	}

	/// <summary>
	/// Sorts by the right edge of the bounds, from smallest to largest.
	/// </summary>
	private sealed class RightAscComparer : IComparer<PositionedItem>
	{
		public int Compare(PositionedItem x, PositionedItem y)
		{
			if (x == null || y == null)
			{
				throw new ArgumentException(StringTable5.Lookup(-844708225));
			}
			LayoutItem3 first = x.GetLayoutItem();
			LayoutItem3 second = y.GetLayoutItem();
			if (first is PlaceholderEnumerator || second is PlaceholderEnumerator)
			{
				return 0;
			}
			float firstRight = first.GetBounds2().Right;
			float secondRight = second.GetBounds2().Right;
			if (TextBlockGeometry.AreClose(firstRight, secondRight))
			{
				return 0;
			}
			return firstRight < secondRight ? -1 : 1;
		}
	}

	/// <summary>
	/// Uses the Y value of GetOffset, not of the bounds or location. Only this comparer and
	/// PointXAscComparer read GetOffset.
	/// </summary>
	private sealed class PointYAscComparer : IComparer<PositionedItem>
	{
		public int Compare(PositionedItem x, PositionedItem y)
		{
			if (x == null || y == null)
			{
				throw new ArgumentException(StringTable5.Lookup(-844708225));
			}
			LayoutItem3 first = x.GetLayoutItem();
			LayoutItem3 second = y.GetLayoutItem();
			if (first is PlaceholderEnumerator || second is PlaceholderEnumerator)
			{
				return 0;
			}
			float firstY = first.GetOffset().Y;
			float secondY = second.GetOffset().Y;
			if (TextBlockGeometry.AreClose(firstY, secondY))
			{
				return 0;
			}
			return firstY < secondY ? -1 : 1;
		}
	}

	/// <summary>
	/// Same area computation as AreaAscComparer, with the result sign reversed so that larger areas
	/// come first.
	/// </summary>
	private sealed class AreaDescComparer : IComparer<PositionedItem>
	{
		public int Compare(PositionedItem x, PositionedItem y)
		{
			if (x == null || y == null)
			{
				throw new ArgumentException(StringTable5.Lookup(-844708225));
			}
			LayoutItem3 first = x.GetLayoutItem();
			LayoutItem3 second = y.GetLayoutItem();
			if (first is PlaceholderEnumerator || second is PlaceholderEnumerator)
			{
				return 0;
			}
			float firstArea = first.GetBounds2().Width * first.GetBounds2().Height;
			float secondArea = second.GetBounds2().Width * second.GetBounds2().Height;
			if (TextBlockGeometry.AreClose(firstArea, secondArea))
			{
				return 0;
			}
			return firstArea < secondArea ? 1 : -1;
		}
	}

	/// <summary>
	/// Uses the X value of GetOffset, ascending.
	/// </summary>
	private sealed class PointXAscComparer : IComparer<PositionedItem>
	{
		public int Compare(PositionedItem x, PositionedItem y)
		{
			if (x == null || y == null)
			{
				throw new ArgumentException(StringTable5.Lookup(-844708225));
			}
			LayoutItem3 first = x.GetLayoutItem();
			LayoutItem3 second = y.GetLayoutItem();
			if (first is PlaceholderEnumerator || second is PlaceholderEnumerator)
			{
				return 0;
			}
			float firstX = first.GetOffset().X;
			float secondX = second.GetOffset().X;
			if (TextBlockGeometry.AreClose(firstX, secondX))
			{
				return 0;
			}
			return firstX < secondX ? -1 : 1;
		}
	}

	/// <summary>
	/// Sorts larger right-edge values first, the mirror of RightAscComparer.
	/// </summary>
	private sealed class RightDescComparer : IComparer<PositionedItem>
	{
		public int Compare(PositionedItem x, PositionedItem y)
		{
			if (x == null || y == null)
			{
				throw new ArgumentException(StringTable5.Lookup(-844708225));
			}
			LayoutItem3 first = x.GetLayoutItem();
			LayoutItem3 second = y.GetLayoutItem();
			if (first is PlaceholderEnumerator || second is PlaceholderEnumerator)
			{
				return 0;
			}
			float firstRight = first.GetBounds2().Right;
			float secondRight = second.GetBounds2().Right;
			if (TextBlockGeometry.AreClose(firstRight, secondRight))
			{
				return 0;
			}
			return firstRight < secondRight ? 1 : -1;
		}
	}

	/// <summary>
	/// Sorts by the bottom edge, smallest first, the mirror of BottomDescComparer.
	/// </summary>
	private sealed class BottomAscComparer : IComparer<PositionedItem>
	{
		public int Compare(PositionedItem x, PositionedItem y)
		{
			if (x == null || y == null)
			{
				throw new ArgumentException(StringTable5.Lookup(-844708225));
			}
			LayoutItem3 first = x.GetLayoutItem();
			LayoutItem3 second = y.GetLayoutItem();
			if (first is PlaceholderEnumerator || second is PlaceholderEnumerator)
			{
				return 0;
			}
			float firstBottom = first.GetBounds2().Bottom;
			float secondBottom = second.GetBounds2().Bottom;
			if (TextBlockGeometry.AreClose(firstBottom, secondBottom))
			{
				return 0;
			}
			return firstBottom < secondBottom ? -1 : 1;
		}
	}

	/// <summary>
	/// Sorts by GetSpacing from smallest to largest, the mirror of ValueDescComparer.
	/// </summary>
	private sealed class ValueAscComparer : IComparer<PositionedItem>
	{
		public int Compare(PositionedItem x, PositionedItem y)
		{
			if (x == null || y == null)
			{
				throw new ArgumentException(StringTable5.Lookup(-844708225));
			}
			LayoutItem3 first = x.GetLayoutItem();
			LayoutItem3 second = y.GetLayoutItem();
			if (first is PlaceholderEnumerator || second is PlaceholderEnumerator)
			{
				return 0;
			}
			var firstValue = first.GetSpacing();
			var secondValue = second.GetSpacing();
			if (TextBlockGeometry.AreClose(firstValue, secondValue))
			{
				return 0;
			}
			return firstValue < secondValue ? -1 : 1;
		}
	}

	/// <summary>
	/// Sorts by the top edge of the bounds. Unlike TopLeftComparer, there is no X tie-break, so
	/// items with the same top stay tied.
	/// </summary>
	private sealed class TopAscComparer : IComparer<PositionedItem>
	{
		public int Compare(PositionedItem x, PositionedItem y)
		{
			if (x == null || y == null)
			{
				throw new ArgumentException(StringTable5.Lookup(-844708225));
			}
			LayoutItem3 first = x.GetLayoutItem();
			LayoutItem3 second = y.GetLayoutItem();
			if (first is PlaceholderEnumerator || second is PlaceholderEnumerator)
			{
				return 0;
			}
			float firstTop = first.GetBounds2().Top;
			float secondTop = second.GetBounds2().Top;
			if (TextBlockGeometry.AreClose(firstTop, secondTop))
			{
				return 0;
			}
			return firstTop < secondTop ? -1 : 1;
		}
	}

	/// <summary>
	/// Sorts narrower items first.
	/// </summary>
	private sealed class WidthAscComparer : IComparer<PositionedItem>
	{
		public int Compare(PositionedItem x, PositionedItem y)
		{
			if (x == null || y == null)
			{
				throw new ArgumentException(StringTable5.Lookup(-844708225));
			}
			LayoutItem3 first = x.GetLayoutItem();
			LayoutItem3 second = y.GetLayoutItem();
			if (first is PlaceholderEnumerator || second is PlaceholderEnumerator)
			{
				return 0;
			}
			float firstWidth = first.GetBounds2().Width;
			float secondWidth = second.GetBounds2().Width;
			if (TextBlockGeometry.AreClose(firstWidth, secondWidth))
			{
				return 0;
			}
			return firstWidth < secondWidth ? -1 : 1;
		}
	}

	/// <summary>
	/// Same ratio computation and empty-bounds check as AspectRatioComparer, with the result
	/// reversed. Ratios 2 and 1 give -1 here, so the wider-ratio item comes first.
	/// </summary>
	private sealed class AspectRatioDescComparer : IComparer<PositionedItem>
	{
		public int Compare(PositionedItem x, PositionedItem y)
		{
			if (x == null || y == null)
			{
				throw new ArgumentException(StringTable5.Lookup(-844708225));
			}
			LayoutItem3 first = x.GetLayoutItem();
			LayoutItem3 second = y.GetLayoutItem();
			if (first is PlaceholderEnumerator || second is PlaceholderEnumerator)
			{
				return 0;
			}
			if (first.GetBounds2().IsEmpty || second.GetBounds2().IsEmpty)
			{
				throw new ArgumentException(StringTable5.Lookup(-844708295));
			}
			float firstRatio = first.GetBounds2().Width / first.GetBounds2().Height;
			float secondRatio = second.GetBounds2().Width / second.GetBounds2().Height;
			if (TextBlockGeometry.AreClose(firstRatio, secondRatio))
			{
				return 0;
			}
			return firstRatio < secondRatio ? 1 : -1;
		}
	}
}
/// <summary>
/// A path operator with no operands. Running it calls EndPath on the path builder held by the
/// graphics state, and CreateOperator wraps this writer in an Operators.EndPath instance at the
/// given index.
/// </summary>
internal sealed class EndPathOperatorWriter : OperatorBase
{
	protected override void ExecuteOn(GraphicsState4 state)
	{
		// Acts on the builder returned by the state, so the effect depends on whatever path that
		// state currently holds.
		state.GetPathBuilder().EndPath();
	}

	/// <summary>
	/// The index is passed through to the operator unchanged, and the operator keeps a reference
	/// back to this writer.
	/// </summary>
	public override Operator CreateOperator(int index)
	{
		return new DraneZo.Operators.EndPath(index, this);
	}
}
[PortingNote]
internal sealed class ResourceLoader2
{
	/// <summary>
	/// Gets the engine and the output stream from ScriptHost3 on every call, then runs the engine
	/// with a fixed script string. It passes this instance plus the name and argument as further
	/// parameters, and returns nothing to the caller.
	/// </summary>
	public void LoadResource(string name, string argument)
	{
		ScriptEngine engine = ScriptHost3.GetEngine();
		Stream outputStream = ScriptHost3.GetResourceStream();
		engine.Execute(outputStream, "qS:\"c`Pfg=", this, name, argument);
	}

	/// <summary>
	/// Reads the lower bound from the ConnectionSettings singleton through ReadMetric. The value is
	/// not cached, so each call queries the instance again.
	/// </summary>
	public static decimal GetLowerBound()
	{
		return ConnectionSettings.GetInstance().ReadMetric();
	}

	/// <summary>
	/// Reads the upper bound through ResolveScale on the same singleton. Nothing here checks that
	/// it is at least the value from GetLowerBound.
	/// </summary>
	public static decimal GetUpperBound()
	{
		return ConnectionSettings.GetInstance().ResolveScale();
	}
}
