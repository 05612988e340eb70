/*
 * Reduces two lists of dynamic items, each with a rectangular extent, by dropping near-duplicates,
 * snapping close neighbours onto a shared extent and folding overlapping or adjacent items
 * together, then answers range queries over what remains. Each item's extent is read through
 * StringOps.GetNumber under four member ids. The code compares two of them with
 * IntervalNode.XMin/XMax and two with YMin/YMax, so the comments call them the X and Y ends, low
 * and high as the gap and overlap formulas use them. RunAllPasses gives the full order: prune both
 * lists, then ProcessPrimary and ProcessSecondary, each of which snaps, sorts, collapses
 * neighbours and then merges pairwise. Primary items are aligned on their X extent and grown on
 * their Y extent, and secondary items the other way round. The overrides at the end expose the
 * fields and methods to the dynamic member system by precomputed hash.
 */
using System;

sealed internal class TrajectoryMerger : DynamicMemberBase
{
	/// <summary>
	/// Share of a bound's width that LiesBetweenBounds subtracts from its XMin when expand is set.
	/// For example, XMin 100 and width 50 give a lower limit of 91.5.
	/// </summary>
	public static double ExpansionFactor;
	/// <summary>
	/// Exclusive limit on the gap for the flag branch of the Merge*Pair methods and for
	/// Are*Mergeable, and the inclusive limit in ShouldMergeSecondary and ShouldMergePrimary.
	/// Changing it affects every merge pass.
	/// </summary>
	public static int NearDistance;
	/// <summary>
	/// Smallest gap at which the Merge*Pair methods set flags. Overlapping items have a negative
	/// gap, and items less than one unit apart skip the flag step entirely.
	/// </summary>
	public static int MinSeparation;
	/// <summary>
	/// Items that are snapped on their X ends and merged by widening their Y ends. They are
	/// replaced wholesale when the member with hash 938255785 is set.
	/// </summary>
	public DynamicArray<object> PrimaryItems;
	/// <summary>
	/// Items that are snapped on their Y ends and merged by widening their X ends, the mirror of
	/// PrimaryItems.
	/// </summary>
	public DynamicArray<object> SecondaryItems;
	/// <summary>
	/// Per-instance threshold, 1 by default. It is the largest Y gap that SnapSecondaryItems snaps
	/// across and that ShouldMergePrimary accepts, and it can be set through hash 368224933.
	/// </summary>
	public int SnapDistance;
	/// <summary>
	/// Per-instance threshold, 1 by default. It is the slack SnapPrimaryItems adds to the X overlap
	/// and the largest X gap ShouldMergeSecondary accepts, and it can be set through hash
	/// 283481700.
	/// </summary>
	public int MergeDistance;
	static TrajectoryMerger()
	{
		ExpansionFactor = 0.17;
		NearDistance = 3;
		MinSeparation = 1;
	}
	
	public TrajectoryMerger()
	{
		// All defaults are set here, so every pass below can assume both lists exist and both
		// thresholds start at 1.
		InitializeCollections(this);
	}
	
	/// <summary>
	/// Protected and static, so it takes the instance explicitly. It replaces both lists, which
	/// discards any items already added.
	/// </summary>
	protected static void InitializeCollections(TrajectoryMerger merger)
	{
		merger.MergeDistance = 1;
		merger.SnapDistance = 1;
		merger.PrimaryItems = new DynamicArray<object>();
		merger.SecondaryItems = new DynamicArray<object>();
	}
	/// <summary>
	/// Without bounds, checks that value lies in the closed range spanned by first and second, in
	/// either order: min(value, hi) - max(value, lo) &gt;= 0 holds only when lo &lt;= value &lt;=
	/// hi. For example, value 5 with first 8 and second 2 gives 5 - 5 = 0, which is true. With
	/// bounds, first and second are ignored and the test uses XMin..XMax.
	/// </summary>
	public static bool OverlapsXRange(double value, IntervalNode bounds, OptionalValue<double> first, OptionalValue<double> second)
	{
		return (((bounds == null) ? ((Math.Min(value, Math.Max(first.Value, second.Value))) - Math.Max(value, Math.Min(first.Value, second.Value)) >= 0) : ((Math.Min(value, bounds.XMax)) - Math.Max(value, bounds.XMin)) >= 0));
	}
	
	/// <summary>
	/// Y twin of OverlapsXRange. SelectGapCandidates passes bounds with default optionals, which is
	/// fine because the optionals are only read when bounds is null.
	/// </summary>
	public static bool OverlapsYRange(double value, IntervalNode bounds, OptionalValue<double> first, OptionalValue<double> second)
	{
		return (((bounds == null) ? ((Math.Min(value, Math.Max(first.Value, second.Value))) - Math.Max(value, Math.Min(first.Value, second.Value)) >= 0) : ((Math.Min(value, bounds.YMax)) - Math.Max(value, bounds.YMin)) >= 0));
	}
	
	/// <summary>
	/// Tests that the item's X low lies strictly between the smaller XMin and the larger XMax of
	/// the two bounds. With expand, only the lower limit moves: each XMin loses ExpansionFactor of
	/// its own width, and the smaller result wins. For example, XMin 100 with width 50 gives 91.5,
	/// XMin 120 with width 200 gives 86, so the limit is 86.
	/// </summary>
	public static bool LiesBetweenBounds(object item, IntervalNode first, IntervalNode second, bool expand)
	{
		return (expand ? ((StringOps.GetNumber(item, StringDecoder2.GetString(1581166661), 847852583, true) > Math.Min((first.XMin - (first.Width() * ExpansionFactor)), (second.XMin - (second.Width() * ExpansionFactor)))) && (StringOps.GetNumber(item, StringDecoder2.GetString(1581166661), 847852583, true) < Math.Max(first.XMax, second.XMax))) : ((StringOps.GetNumber(item, StringDecoder2.GetString(1581166661), 847852583, true) > (Math.Min(first.XMin, second.XMin))) ? (StringOps.GetNumber(item, StringDecoder2.GetString(1581166661), 847852583, true) < Math.Max(first.XMax, second.XMax)) : false));
	}
	
	/// <summary>
	/// Linear scan for the item with the smallest X low. The strict comparison keeps the earliest
	/// item on ties, and an empty list returns null.
	/// </summary>
	public static object FindMinimum(DynamicArray<object> items)
	{
		object minimum = null;
		for (int index = 0; index < items.Count; index++)
		{
			object item = items[index];
			if (minimum == null)
			{
				minimum = item;
			}
			else if (StringOps.GetNumber(item, StringDecoder2.GetString(1581166661), 847852583, true) < StringOps.GetNumber(minimum, StringDecoder2.GetString(1581166661), 847852583, true))
			{
				minimum = item;
			}
		}

		return minimum;
	}
	
	/// <summary>
	/// Largest X low. The earliest item wins ties, and an empty list returns null.
	/// </summary>
	public static object FindMaximum(DynamicArray<object> items)
	{
		object maximum = null;
		for (int index = 0; index < items.Count; index++)
		{
			object item = items[index];
			if (maximum == null)
			{
				maximum = item;
			}
			else if (StringOps.GetNumber(item, StringDecoder2.GetString(1581166661), 847852583, true) > StringOps.GetNumber(maximum, StringDecoder2.GetString(1581166661), 847852583, true))
			{
				maximum = item;
			}
		}

		return maximum;
	}
	
	/// <summary>
	/// Same scan as FindMaximum, but over the Y high. The earliest item wins ties, and an empty
	/// list returns null.
	/// </summary>
	public static object FindMaximumAlt(DynamicArray<object> items)
	{
		object maximum = null;
		for (int index = 0; index < items.Count; index++)
		{
			object item = items[index];
			if (maximum == null)
			{
				maximum = item;
			}
			else if (StringOps.GetNumber(item, StringDecoder2.GetString(1581218582), 4202101, true) > StringOps.GetNumber(maximum, StringDecoder2.GetString(1581218582), 4202101, true))
			{
				maximum = item;
			}
		}

		return maximum;
	}
	
	/// <summary>
	/// Returns the first item whose Y high equals value exactly, as a double comparison, or null
	/// when none does.
	/// </summary>
	public static object FindByValue(DynamicArray<object> items, double value)
	{
		for (int index = 0; index < items.Count; index++)
		{
			object item = items[index];
			if (StringOps.GetNumber(item, StringDecoder2.GetString(1581218582), 4202101, true) == value)
			{
				return item;
			}
		}

		return null;
	}
	
	/// <summary>
	/// Tracks the running minimum of Y high and stops as soon as that candidate's Y low reaches
	/// box.YMin. For example, items with Y high/low of 10/2, 5/4 and 1/0 and a YMin of 3: the
	/// candidate stays the first item (Y low 2), then becomes the second (Y low 4 &gt;= 3), and the
	/// scan stops, returning the second even though the third has a smaller Y high.
	/// </summary>
	public static object FindFirstWithinLimit(LayoutBox2 box, DynamicArray<object> items)
	{
		object candidate = null;
		for (int index = 0; index < items.Count; index++)
		{
			object item = items[index];
			if (candidate == null)
			{
				candidate = item;
			}
			else if (StringOps.GetNumber(item, StringDecoder2.GetString(1581218582), 4202101, true) < StringOps.GetNumber(candidate, StringDecoder2.GetString(1581218582), 4202101, true))
			{
				candidate = item;
			}

			if (box.YMin <= StringOps.GetNumber(candidate, StringDecoder2.GetString(1581168514), 437082891, true))
			{
				break;
			}
		}

		return candidate;
	}
	
	public static void AddSortedByX(DynamicArray<object> items)
	{
		// The comparer is created once and cached in ValueComparer6.Instance, so repeated calls
		// reuse one object. AddSortedByY and AddSortedByScore follow the same pattern with their
		// own comparer types.
		items.ForEach(ValueComparer6.Instance ?? (ValueComparer6.Instance = new ValueComparer6()));
	}
	
	public static void AddSortedByY(DynamicArray<object> items)
	{
		items.ForEach(ValueComparer3.Instance ?? (ValueComparer3.Instance = new ValueComparer3()));
	}
	
	public static void AddSortedByScore(DynamicArray<object> items)
	{
		items.ForEach(ValueComparer.Instance ?? (ValueComparer.Instance = new ValueComparer()));
	}
	
	public void AddPrimaryItem(object item)
	{
		PrimaryItems.Add(item);
	}
	
	public void AddSecondaryItem(object item)
	{
		SecondaryItems.Add(item);
	}
	
	/// <summary>
	/// Returns the live list object, so changes made by callers are seen by every later pass.
	/// </summary>
	public DynamicArray<object> GetPrimaryItems()
	{
		return this.PrimaryItems;
	}
	public DynamicArray<object> GetSecondaryItems()
	{
		return this.SecondaryItems;
	}
	public double GetOverlapWidth(object first, object second)
	{
		// Length of the overlap of the two X extents: the smaller high minus the larger low. For
		// example, [0,10] and [8,20] give 2, while [0,5] and [8,20] give -3, meaning a gap of 3.
		// This is always the negative of GetXGap.
		return (Math.Min(StringOps.GetNumber(first, StringDecoder2.GetString(1581166686), 2089909180, true), StringOps.GetNumber(second, StringDecoder2.GetString(1581166686), 2089909180, true))) - Math.Max(StringOps.GetNumber(first, StringDecoder2.GetString(1581166661), 847852583, true), StringOps.GetNumber(second, StringDecoder2.GetString(1581166661), 847852583, true));
	}
	
	public double GetCombinedOverlap(object first, object second)
	{
		// Y overlap length, like GetOverlapWidth, except each item's two ends are first ordered
		// with Min/Max, so an item whose Y low exceeds its Y high still yields its true span.
		return (Math.Min((Math.Max(StringOps.GetNumber(first, StringDecoder2.GetString(1581218582), 4202101, true), StringOps.GetNumber(first, StringDecoder2.GetString(1581168514), 437082891, true))), (Math.Max(StringOps.GetNumber(second, StringDecoder2.GetString(1581218582), 4202101, true), StringOps.GetNumber(second, StringDecoder2.GetString(1581168514), 437082891, true))))) - Math.Max((Math.Min(StringOps.GetNumber(first, StringDecoder2.GetString(1581218582), 4202101, true), StringOps.GetNumber(first, StringDecoder2.GetString(1581168514), 437082891, true))), (Math.Min(StringOps.GetNumber(second, StringDecoder2.GetString(1581218582), 4202101, true), StringOps.GetNumber(second, StringDecoder2.GetString(1581168514), 437082891, true))));
	}
	
	public bool IsCoveredByBounds(object item, IntervalNode bounds)
	{
		// True when the item's Y extent and the bounds' YMin..YMax overlap or touch (overlap >=
		// 0). Both sides are normalized, so reversed ends still work.
		return ((Math.Min((Math.Max(StringOps.GetNumber(item, StringDecoder2.GetString(1581218582), 4202101, true), StringOps.GetNumber(item, StringDecoder2.GetString(1581168514), 437082891, true))), Math.Max(bounds.YMax, bounds.YMin))) - Math.Max((Math.Min(StringOps.GetNumber(item, StringDecoder2.GetString(1581218582), 4202101, true), StringOps.GetNumber(item, StringDecoder2.GetString(1581168514), 437082891, true))), Math.Min(bounds.YMax, bounds.YMin))) >= 0;
	}
	
	public double ComputeIntersection(object item, IntervalNode bounds)
	{
		// X overlap length between the item and the bounds, with both normalized. A negative value
		// is the size of the gap. SelectGapCandidates compares the result with Width() to require
		// full coverage.
		return (Math.Min((Math.Max(StringOps.GetNumber(item, StringDecoder2.GetString(1581166686), 2089909180, true), StringOps.GetNumber(item, StringDecoder2.GetString(1581166661), 847852583, true))), (Math.Max(bounds.XMin, bounds.XMax)))) - Math.Max((Math.Min(StringOps.GetNumber(item, StringDecoder2.GetString(1581166686), 2089909180, true), StringOps.GetNumber(item, StringDecoder2.GetString(1581166661), 847852583, true))), (Math.Min(bounds.XMin, bounds.XMax)));
	}
	
	public bool IsBetweenTwoBounds(object item, IntervalNode first, IntervalNode second)
	{
		// Strict test that the item's Y low lies above the smaller YMin and below the larger YMax
		// of the two bounds.
		return (StringOps.GetNumber(item, StringDecoder2.GetString(1581168514), 437082891, true) > (Math.Min(first.YMin, second.YMin))) ? (StringOps.GetNumber(item, StringDecoder2.GetString(1581168514), 437082891, true) < Math.Max(first.YMax, second.YMax)) : false;
	}
	
	/// <summary>
	/// Filters PrimaryItems into a new list, keeping their order. An item passes when its Y extent
	/// touches both bounds and its X low lies between them under the given expand rule.
	/// </summary>
	public DynamicArray<object> CollectBetweenBounds(IntervalNode first, IntervalNode second, bool expand)
	{
		DynamicArray<object> result = new DynamicArray<object>();
		for (int index = 0; index < this.PrimaryItems.Count; index++)
		{
			object item = this.PrimaryItems[index];
			if ((((IsCoveredByBounds(item, first) && IsCoveredByBounds(item, second)) && LiesBetweenBounds(item, first, second, expand))))
			{
				result.Add(item);
			}
		}

		return result;
	}

	/// <summary>
	/// Parameter order is left, right, bottom, top. Returns true at the first primary item whose X
	/// low lies in [left,right], taken in either order, and whose Y extent contains bottom or top.
	/// It returns false for an empty list.
	/// </summary>
	public bool ContainsPrimaryInRange(double left, double right, double bottom, double top)
	{
		for (int index = 0; index < (PrimaryItems.Count); index++)
		{
			object item = PrimaryItems[index];
			if (OverlapsXRange(StringOps.GetNumber(item, StringDecoder2.GetString(1581166661), 847852583, true), null, new OptionalValue<double>(left, true), new OptionalValue<double>(right, true)))
			{
				if (OverlapsYRange(bottom, null, new OptionalValue<double>(StringOps.GetNumber(item, StringDecoder2.GetString(1581168514), 437082891, true), true), new OptionalValue<double>(StringOps.GetNumber(item, StringDecoder2.GetString(1581218582), 4202101, true), true)) || OverlapsYRange(top, null, new OptionalValue<double>(StringOps.GetNumber(item, StringDecoder2.GetString(1581168514), 437082891, true), true), new OptionalValue<double>(StringOps.GetNumber(item, StringDecoder2.GetString(1581218582), 4202101, true), true)))
				{
					return true;
				}
			}
		}

		return false;
	}
	
	/// <summary>
	/// Parameter order is left, right, top, bottom. The item must fit inside the box on all four
	/// sides and be more than 15 units wide in X. For example, an item exactly 15 wide fails.
	/// </summary>
	public bool HasSecondaryWithinBox(double left, double right, double top, double bottom)
	{
		for (int index = 0; index < (SecondaryItems.Count); index++)
		{
			object item = SecondaryItems[index];
			if ((StringOps.GetNumber(item, StringDecoder2.GetString(1581166661), 847852583, true) >= left))
			{
				if ((StringOps.GetNumber(item, StringDecoder2.GetString(1581166686), 2089909180, true) <= right && StringOps.GetNumber(item, StringDecoder2.GetString(1581218582), 4202101, true) <= top && StringOps.GetNumber(item, StringDecoder2.GetString(1581168514), 437082891, true) >= bottom && ((StringOps.GetNumber(item, StringDecoder2.GetString(1581166686), 2089909180, true) - StringOps.GetNumber(item, StringDecoder2.GetString(1581166661), 847852583, true)) > 15d)))
				{
					return true;
				}
			}
		}

		return false;
	}
	
	/// <summary>
	/// Requires the item's X extent to cover [left,right] while its Y extent stays within
	/// [bottom,top]. This is containment in X but inclusion in Y, not full enclosure.
	/// </summary>
	public bool HasSecondaryEnclosing(double left, double right, double top, double bottom)
	{
		for (int index = 0; index < (SecondaryItems.Count); index++)
		{
			object item = SecondaryItems[index];
			if ((StringOps.GetNumber(item, StringDecoder2.GetString(1581166661), 847852583, true) <= left))
			{
				if ((StringOps.GetNumber(item, StringDecoder2.GetString(1581166686), 2089909180, true) >= right && StringOps.GetNumber(item, StringDecoder2.GetString(1581218582), 4202101, true) <= top && StringOps.GetNumber(item, StringDecoder2.GetString(1581168514), 437082891, true) >= bottom))
				{
					return true;
				}
			}
		}

		return false;
	}
	
	/// <summary>
	/// Same shape as HasSecondaryEnclosing, but it collects all matches and allows one unit of
	/// slack on both X ends and on top, with bottom exact. When skipFlagged is set, the item's
	/// boolean member is checked first, and items with it set are dropped before any geometry test.
	/// </summary>
	public DynamicArray<object> CollectEnclosingSecondary(double left, double right, double top, double bottom, bool skipFlagged)
	{
		DynamicArray<object> result = new DynamicArray<object>();
		for (int index = 0; index < (SecondaryItems.Count); index++)
		{
			object item = SecondaryItems[index];
			if ((!skipFlagged || !StringOps.ToBoolean(StringOps.GetMember(item, StringDecoder2.GetString(1579435041), 1716636610, true))))
			{
				// Items whose text member equals ColorMatchOption.WhiteName are excluded
				// regardless of geometry.
				if (!(StringOps.ToText(StringOps.GetMember(item, StringDecoder2.GetString(1580696711), 1247572323, true)) == ColorMatchOption.WhiteName) && (StringOps.GetNumber(item, StringDecoder2.GetString(1581166661), 847852583, true) - 1d <= left && (StringOps.GetNumber(item, StringDecoder2.GetString(1581166686), 2089909180, true) + 1d >= right && (StringOps.GetNumber(item, StringDecoder2.GetString(1581218582), 4202101, true) <= top + 1d && StringOps.GetNumber(item, StringDecoder2.GetString(1581168514), 437082891, true) >= bottom))))
				{
					result.Add(item);
				}
			}
		}

		return result;
	}
	
	/// <summary>
	/// Collects primary items whose X extent lies inside [left,right] and whose Y extent contains
	/// y, inclusive at every end.
	/// </summary>
	public DynamicArray<object> CollectInColumn(double left, double right, double y)
	{
		DynamicArray<object> result = new DynamicArray<object>();
		for (int index = 0; index < (PrimaryItems.Count); index++)
		{
			object item = PrimaryItems[index];
			if ((StringOps.GetNumber(item, StringDecoder2.GetString(1581166661), 847852583, true) >= left && StringOps.GetNumber(item, StringDecoder2.GetString(1581166686), 2089909180, true) <= right && StringOps.GetNumber(item, StringDecoder2.GetString(1581218582), 4202101, true) >= y && StringOps.GetNumber(item, StringDecoder2.GetString(1581168514), 437082891, true) <= y))
			{
				result.Add(item);
			}
		}

		return result;
	}
	
	/// <summary>
	/// Looser than CollectInColumn, and the slack is uneven: one unit on the left, right and top,
	/// but seven below. For example, bottom 100 admits a Y low up to 107.
	/// </summary>
	public DynamicArray<object> CollectNearby(double left, double right, double top, double bottom)
	{
		DynamicArray<object> result = new DynamicArray<object>();
		for (int index = 0; index < (PrimaryItems.Count); index++)
		{
			object item = PrimaryItems[index];
			if ((StringOps.GetNumber(item, StringDecoder2.GetString(1581166661), 847852583, true) >= left - 1d && (StringOps.GetNumber(item, StringDecoder2.GetString(1581166686), 2089909180, true) - 1d <= right && StringOps.GetNumber(item, StringDecoder2.GetString(1581218582), 4202101, true) >= top - 1d && (StringOps.GetNumber(item, StringDecoder2.GetString(1581168514), 437082891, true) - 7d <= bottom))))
			{
				result.Add(item);
			}
		}

		return result;
	}
	
	/// <summary>
	/// Keeps secondary items whose X overlap with each bound equals that bound's width exactly, so
	/// the item spans both bounds fully in X, and whose Y low lies strictly between them. The exact
	/// double equality means any fractional shortfall rejects the item.
	/// </summary>
	public DynamicArray<object> SelectGapCandidates(IntervalNode first, IntervalNode second)
	{
		DynamicArray<object> result = new DynamicArray<object>();
		for (int index = 0; index < (SecondaryItems.Count); index++)
		{
			object item = SecondaryItems[index];
			if ((ComputeIntersection(item, second) == second.Width() && ComputeIntersection(item, first) == first.Width() && IsBetweenTwoBounds(item, first, second)))
			{
				// When second.OverlapPercentage(first) is strictly between 0 and 40, the Y low
				// must fall inside a window widened by OverlapWidth on both sides. Otherwise it
				// must lie outside both bounds' Y ranges.
				if ((second.OverlapPercentage(first) > 0d && second.OverlapPercentage(first) < 40d))
				{
					double overlap = second.OverlapWidth(first);
					if ((first.YMax + overlap > StringOps.GetNumber(item, StringDecoder2.GetString(1581168514), 437082891, true) && second.YMin - overlap < StringOps.GetNumber(item, StringDecoder2.GetString(1581168514), 437082891, true)))
					{
						result.Add(item);
					}
				}
				else
				{
					if (!(OverlapsYRange(StringOps.GetNumber(item, StringDecoder2.GetString(1581168514), 437082891, true), first, default(OptionalValue<double>), default(OptionalValue<double>))) && !(OverlapsYRange(StringOps.GetNumber(item, StringDecoder2.GetString(1581168514), 437082891, true), second, default(OptionalValue<double>), default(OptionalValue<double>))))
					{
						result.Add(item);
					}
				}
			}
		}

		return result;
	}
	
	/// <summary>
	/// Runs one pass after the score sort and removes each item that duplicates the last kept one:
	/// X extents overlap, the Y overlap is at least the item's own height minus 2, and the heights
	/// agree within 2. For example, a kept Y extent of [10,30] and a current one of [11,30] give
	/// heights 20 and 19 and an overlap of 19 &gt;= 17, so the current item is removed.
	/// </summary>
	public void PrunePrimaryDuplicates()
	{
		AddSortedByScore(PrimaryItems);
		object previous = null;
		object current = null;
		int index = 0;
		// The loop runs the original count times. A removal leaves index in place so the next item
		// slides into it, and otherwise index advances. That keeps index + removed == step, so
		// index never passes the shrinking list.
		int count = PrimaryItems.Count;
		for (int step = 0; step < count; ++step)
		{
			current = PrimaryItems[index];
			if ((previous != null) && (GetOverlapWidth(previous, current) >= 0d) && (GetCombinedOverlap(previous, current) >= StringOps.GetNumber(current, StringDecoder2.GetString(1581218582), 4202101, true) - StringOps.GetNumber(current, StringDecoder2.GetString(1581168514), 437082891, true) - 2d) && PixelMath.AreApproximatelyEqual(StringOps.GetNumber(current, StringDecoder2.GetString(1581218582), 4202101, true) - StringOps.GetNumber(current, StringDecoder2.GetString(1581168514), 437082891, true), StringOps.GetNumber(previous, StringDecoder2.GetString(1581218582), 4202101, true) - StringOps.GetNumber(previous, StringDecoder2.GetString(1581168514), 437082891, true), new OptionalValue<double>(2d, true)))
			{
				PrimaryItems.Remove(current);
			}
			else
			{
				previous = current;
				index++;
			}
		}
	}
	
	/// <summary>
	/// Mirror of PrunePrimaryDuplicates with the axes swapped, run after the Y sort. It needs a Y
	/// overlap &gt;= 0, an X overlap of at least the width minus 2, and widths within 2 of each
	/// other.
	/// </summary>
	public void PruneSecondaryDuplicates()
	{
		AddSortedByY(SecondaryItems);
		object previous = null;
		object current = null;
		int index = 0;
		int count = SecondaryItems.Count;
		for (int step = 0; step < count; ++step)
		{
			current = SecondaryItems[index];
			if ((previous != null) && (GetCombinedOverlap(previous, current) >= 0d) && (GetOverlapWidth(previous, current) >= StringOps.GetNumber(current, StringDecoder2.GetString(1581166686), 2089909180, true) - StringOps.GetNumber(current, StringDecoder2.GetString(1581166661), 847852583, true) - 2d) && PixelMath.AreApproximatelyEqual(StringOps.GetNumber(current, StringDecoder2.GetString(1581166686), 2089909180, true) - StringOps.GetNumber(current, StringDecoder2.GetString(1581166661), 847852583, true), StringOps.GetNumber(previous, StringDecoder2.GetString(1581166686), 2089909180, true) - StringOps.GetNumber(previous, StringDecoder2.GetString(1581166661), 847852583, true), new OptionalValue<double>(2d, true)))
			{
				SecondaryItems.Remove(current);
			}
			else
			{
				previous = current;
				index++;
			}
		}
	}
	
	/// <summary>
	/// Folds first into second. The callers in this class remove first afterwards, so second is the
	/// survivor. The flag step runs only when the Y gap is at least MinSeparation and below
	/// NearDistance. For example, [10,20] and [22,30] give a gap of 22 - 20 = 2.
	/// </summary>
	public void MergeSecondaryPair(object first, object second)
	{
		if ((GetYGap(first, second) >= MinSeparation))
		{
			if (GetYGap(first, second) < NearDistance)
			{
				// The integer member must differ and the pair must be mergeable for the first flag
				// to be set on both items. Any other case sets the second flag on both and stores
				// their combined Y span.
				if ((int)StringOps.GetNumber(second, StringDecoder2.GetString(1579424861), 1717616342, true) != (int)StringOps.GetNumber(first, StringDecoder2.GetString(1579424861), 1717616342, true) && AreSecondaryMergeable(second, first))
				{
					StringOps.ToBoolean(StringOps.SetMember(second, StringDecoder2.GetString(1579435059), 188008091, (object)true));
					StringOps.ToBoolean(StringOps.SetMember(first, StringDecoder2.GetString(1579435059), 188008091, (object)true));
				}
				else
				{
					StringOps.ToBoolean(StringOps.SetMember(second, StringDecoder2.GetString(1579435200), 1585596047, (object)true));
					StringOps.ToBoolean(StringOps.SetMember(first, StringDecoder2.GetString(1579435200), 1585596047, (object)true));
					// The stored span is the larger Y high minus the smaller Y low. For example,
					// [10,20] and [22,30] give 20. It is computed on second and then copied to
					// first, so both carry the same number.
					StringOps.SetNumber(second, StringDecoder2.GetString(1581119378), 858822994, (Math.Max(StringOps.GetNumber(second, StringDecoder2.GetString(1581218582), 4202101, true), StringOps.GetNumber(first, StringDecoder2.GetString(1581218582), 4202101, true))) - (Math.Min(StringOps.GetNumber(second, StringDecoder2.GetString(1581168514), 437082891, true), StringOps.GetNumber(first, StringDecoder2.GetString(1581168514), 437082891, true))));
					StringOps.SetNumber(first, StringDecoder2.GetString(1581119378), 858822994, StringOps.GetNumber(second, StringDecoder2.GetString(1581119378), 858822994, true));
				}
			}
		}
		// Second's X extent becomes the union of both. This happens for every gap, even when the
		// flag step was skipped.
		StringOps.SetNumber(second, StringDecoder2.GetString(1581166686), 2089909180, Math.Max(StringOps.GetNumber(first, StringDecoder2.GetString(1581166686), 2089909180, true), StringOps.GetNumber(second, StringDecoder2.GetString(1581166686), 2089909180, true)));
		StringOps.SetNumber(second, StringDecoder2.GetString(1581166661), 847852583, Math.Min(StringOps.GetNumber(first, StringDecoder2.GetString(1581166661), 847852583, true), StringOps.GetNumber(second, StringDecoder2.GetString(1581166661), 847852583, true)));
		if ((StringOps.ToText(StringOps.GetMember(second, StringDecoder2.GetString(1580696711), 1247572323, true)) != StringOps.ToText(StringOps.GetMember(first, StringDecoder2.GetString(1580696711), 1247572323, true)) && (StringOps.GetNumber(second, StringDecoder2.GetString(1581166686), 2089909180, true) - StringOps.GetNumber(second, StringDecoder2.GetString(1581166661), 847852583, true)) < (StringOps.GetNumber(first, StringDecoder2.GetString(1581166686), 2089909180, true) - StringOps.GetNumber(first, StringDecoder2.GetString(1581166661), 847852583, true))))
		{
			StringOps.ToText(StringOps.SetMember(second, StringDecoder2.GetString(1580696711), 1247572323, (object)StringOps.ToText(StringOps.GetMember(first, StringDecoder2.GetString(1580696711), 1247572323, true))));
		}
	}
	
	/// <summary>
	/// Y-growing mirror of MergeSecondaryPair. The X gap gates the flags, the stored span is the X
	/// union width, and second's Y extent becomes the union of both.
	/// </summary>
	public void MergePrimaryPair(object first, object second)
	{
		if ((GetXGap(first, second) >= MinSeparation))
		{
			if (GetXGap(first, second) < NearDistance)
			{
				if ((int)StringOps.GetNumber(second, StringDecoder2.GetString(1579424861), 1717616342, true) != (int)StringOps.GetNumber(first, StringDecoder2.GetString(1579424861), 1717616342, true) && ArePrimaryMergeable(second, first))
				{
					StringOps.ToBoolean(StringOps.SetMember(second, StringDecoder2.GetString(1579435059), 188008091, (object)true));
					StringOps.ToBoolean(StringOps.SetMember(first, StringDecoder2.GetString(1579435059), 188008091, (object)true));
				}
				else
				{
					StringOps.ToBoolean(StringOps.SetMember(second, StringDecoder2.GetString(1579435200), 1585596047, (object)true));
					StringOps.ToBoolean(StringOps.SetMember(first, StringDecoder2.GetString(1579435200), 1585596047, (object)true));
					StringOps.SetNumber(second, StringDecoder2.GetString(1581119378), 858822994, Math.Max(StringOps.GetNumber(second, StringDecoder2.GetString(1581166686), 2089909180, true), StringOps.GetNumber(first, StringDecoder2.GetString(1581166686), 2089909180, true)) - Math.Min(StringOps.GetNumber(second, StringDecoder2.GetString(1581166661), 847852583, true), StringOps.GetNumber(first, StringDecoder2.GetString(1581166661), 847852583, true)));
					StringOps.SetNumber(first, StringDecoder2.GetString(1581119378), 858822994, StringOps.GetNumber(second, StringDecoder2.GetString(1581119378), 858822994, true));
				}
			}
		}
		StringOps.SetNumber(second, StringDecoder2.GetString(1581218582), 4202101, Math.Max(StringOps.GetNumber(first, StringDecoder2.GetString(1581218582), 4202101, true), StringOps.GetNumber(second, StringDecoder2.GetString(1581218582), 4202101, true)));
		StringOps.SetNumber(second, StringDecoder2.GetString(1581168514), 437082891, Math.Min(StringOps.GetNumber(first, StringDecoder2.GetString(1581168514), 437082891, true), StringOps.GetNumber(second, StringDecoder2.GetString(1581168514), 437082891, true)));
		if ((StringOps.ToText(StringOps.GetMember(second, StringDecoder2.GetString(1580696711), 1247572323, true)) != StringOps.ToText(StringOps.GetMember(first, StringDecoder2.GetString(1580696711), 1247572323, true)) && (StringOps.GetNumber(second, StringDecoder2.GetString(1581218582), 4202101, true) - StringOps.GetNumber(second, StringDecoder2.GetString(1581168514), 437082891, true)) < (StringOps.GetNumber(first, StringDecoder2.GetString(1581218582), 4202101, true) - StringOps.GetNumber(first, StringDecoder2.GetString(1581168514), 437082891, true))))
		{
			StringOps.ToText(StringOps.SetMember(second, StringDecoder2.GetString(1580696711), 1247572323, (object)StringOps.ToText(StringOps.GetMember(first, StringDecoder2.GetString(1580696711), 1247572323, true))));
		}
	}
	
	public double GetXGap(object first, object second)
	{
		// The larger X low minus the smaller X high: a positive value is the empty space between
		// the items and a negative value is their overlap. For example, [0,10] and [13,20] give 3.
		return (Math.Max(StringOps.GetNumber(first, StringDecoder2.GetString(1581166661), 847852583, true), StringOps.GetNumber(second, StringDecoder2.GetString(1581166661), 847852583, true))) - (Math.Min(StringOps.GetNumber(first, StringDecoder2.GetString(1581166686), 2089909180, true), StringOps.GetNumber(second, StringDecoder2.GetString(1581166686), 2089909180, true)));
	}
	
	public double GetYGap(object first, object second)
	{
		// Y counterpart of GetXGap: the larger Y low minus the smaller Y high.
		return (Math.Max(StringOps.GetNumber(first, StringDecoder2.GetString(1581168514), 437082891, true), StringOps.GetNumber(second, StringDecoder2.GetString(1581168514), 437082891, true))) - (Math.Min(StringOps.GetNumber(first, StringDecoder2.GetString(1581218582), 4202101, true), StringOps.GetNumber(second, StringDecoder2.GetString(1581218582), 4202101, true)));
	}
	
	public bool AreSecondaryMergeable(object first, object second)
	{
		// Requires equal text members, both X ends within 1 of each other, and a Y gap below
		// NearDistance. Overlapping items have a negative gap, so they always pass the gap test.
		return ((StringOps.ToText(StringOps.GetMember(first, StringDecoder2.GetString(1580696711), 1247572323, true)) == StringOps.ToText(StringOps.GetMember(second, StringDecoder2.GetString(1580696711), 1247572323, true))) && PixelMath.AreApproximatelyEqual(StringOps.GetNumber(first, StringDecoder2.GetString(1581166661), 847852583, true), StringOps.GetNumber(second, StringDecoder2.GetString(1581166661), 847852583, true), new OptionalValue<double>(1d, true)) && PixelMath.AreApproximatelyEqual(StringOps.GetNumber(first, StringDecoder2.GetString(1581166686), 2089909180, true), StringOps.GetNumber(second, StringDecoder2.GetString(1581166686), 2089909180, true), new OptionalValue<double>(1d, true))) && GetYGap(first, second) < NearDistance;
	}
	
	public bool ArePrimaryMergeable(object first, object second)
	{
		// Mirror of AreSecondaryMergeable: equal text, both Y ends within 1, and an X gap below
		// NearDistance.
		return ((StringOps.ToText(StringOps.GetMember(first, StringDecoder2.GetString(1580696711), 1247572323, true)) == StringOps.ToText(StringOps.GetMember(second, StringDecoder2.GetString(1580696711), 1247572323, true))) && PixelMath.AreApproximatelyEqual(StringOps.GetNumber(first, StringDecoder2.GetString(1581218582), 4202101, true), StringOps.GetNumber(second, StringDecoder2.GetString(1581218582), 4202101, true), new OptionalValue<double>(1d, true)) && PixelMath.AreApproximatelyEqual(StringOps.GetNumber(first, StringDecoder2.GetString(1581168514), 437082891, true), StringOps.GetNumber(second, StringDecoder2.GetString(1581168514), 437082891, true), new OptionalValue<double>(1d, true))) && GetXGap(first, second) < NearDistance;
	}
	
	/// <summary>
	/// Compares every item with every other, not just neighbours, so it catches pairs that
	/// CollapseSecondary's adjacent-only pass leaves apart. The item with the larger Y high
	/// survives, and on a tie the outer item is merged away.
	/// </summary>
	public void MergeSecondaryItems()
	{
		int inner = 0;
		object current = null;
		object other = null;
		int outer = 0;
		int count = SecondaryItems.Count;
		for (int pass = 0; pass < count; pass++)
		{
			current = SecondaryItems[outer];
			inner = 0;
			int innerCount = SecondaryItems.Count;
			for (int step = 0; step < innerCount; step++)
			{
				other = SecondaryItems[inner];
				if (StringOps.AreSame(current, other))
				{
					inner++;
					continue;
				}

				if ((AreSecondaryMergeable(current, other) || ShouldMergeSecondary(current, other)))
				{
					if (StringOps.GetNumber(current, StringDecoder2.GetString(1581218582), 4202101, true) > StringOps.GetNumber(other, StringDecoder2.GetString(1581218582), 4202101, true))
					{
						// Other is folded into current and removed. Outer is stepped back when the
						// removed slot lay before it, and inner is stepped back so the item that
						// slid into other's slot is still examined.
						MergeSecondaryPair(other, current);
						SecondaryItems.Remove(other);
						if (inner < outer) outer--;
						inner--;
					}
					else
					{
						// Current is folded into other and removed. Outer is stepped back so the
						// outer loop's increment lands on the item that slid into its slot, and
						// the inner scan stops because current no longer exists.
						MergeSecondaryPair(current, other);
						SecondaryItems.Remove(current);
						outer--;
						break;
					}
				}
				inner++;
			}
			outer++;
		}
	}
	
	/// <summary>
	/// Pairwise merge for PrimaryItems, mirroring MergeSecondaryItems. It also keeps the item with
	/// the larger Y high.
	/// </summary>
	public void MergePrimaryItems()
	{
		object current = null;
		int outer = 0;
		int inner = 0;
		object other = null;
		int count = PrimaryItems.Count;
		for (int pass = 0; pass < count; pass++)
		{
			current = PrimaryItems[outer];
			inner = 0;
			if (outer == PrimaryItems.Count)
			{
				break;
			}

			int innerCount = PrimaryItems.Count;
			for (int step = 0; step < innerCount; step++)
			{
				other = PrimaryItems[inner];
				if (StringOps.AreSame(current, other))
				{
					inner++;
					continue;
				}

				if ((ArePrimaryMergeable(current, other) || ShouldMergePrimary(current, other)))
				{
					if (StringOps.GetNumber(current, StringDecoder2.GetString(1581218582), 4202101, true) > StringOps.GetNumber(other, StringDecoder2.GetString(1581218582), 4202101, true))
					{
						MergePrimaryPair(other, current);
						PrimaryItems.Remove(other);
						inner--;
					}
					else
					{
						MergePrimaryPair(current, other);
						PrimaryItems.Remove(current);
						outer--;
						break;
					}
				}
				inner++;
			}
			outer++;
		}
	}
	
	public void ProcessSecondary()
	{
		// Snapping rewrites Y extents and removes items, so the list is sorted again before
		// CollapseSecondary, whose adjacent comparisons depend on that order. The pairwise merge
		// then handles non-neighbours.
		SnapSecondaryItems();
		AddSortedByY(SecondaryItems);
		CollapseSecondary();
		MergeSecondaryItems();
	}
	
	public void ProcessPrimary()
	{
		// Same four stages as ProcessSecondary, using the X sort and the primary helpers.
		SnapPrimaryItems();
		AddSortedByX(this.PrimaryItems);
		CollapsePrimary();
		MergePrimaryItems();
	}
	
	public void SnapPrimaryItems()
	{
		// Sorting by X first lets each item be compared only with its predecessor.
		AddSortedByX(PrimaryItems);
		object previous = null;
		for (int index = 0; index < PrimaryItems.Count; index++)
		{
			object current = PrimaryItems[index];
			if (previous != null)
			{
				if (ArePrimaryMergeable(current, previous))
				{
					MergePrimaryPair(current, previous);
					PrimaryItems.Remove(current);
					continue;
				}

				// When the X extents overlap, or lie no more than MergeDistance apart, the current
				// item takes the previous item's X ends exactly. For example, with MergeDistance
				// 1, [0,10] then [11,20] give -1 + 1 = 0, so the second becomes [0,10]. The
				// snapped item then becomes previous, so a chain of close items all adopt the
				// first extent.
				if (GetOverlapWidth(previous, current) + MergeDistance >= 0d)
				{
					StringOps.SetNumber(current, StringDecoder2.GetString(1581166661), 847852583, StringOps.GetNumber(previous, StringDecoder2.GetString(1581166661), 847852583, true));
					StringOps.SetNumber(current, StringDecoder2.GetString(1581166686), 2089909180, StringOps.GetNumber(previous, StringDecoder2.GetString(1581166686), 2089909180, true));
				}
			}
			previous = current;
		}
	}
	
	public void SnapSecondaryItems()
	{
		AddSortedByY(SecondaryItems);
		object previous = null;
		for (int index = 0; index < SecondaryItems.Count; index++)
		{
			object current = SecondaryItems[index];
			if (previous != null)
			{
				if (AreSecondaryMergeable(current, previous))
				{
					MergeSecondaryPair(current, previous);
					SecondaryItems.Remove(current);
					continue;
				}

				// Y twin of the primary snap: a Y gap of at most SnapDistance copies the previous
				// item's Y ends onto the current item. For example, [10,20] then [21,30] give a
				// gap of 1, so the second becomes [10,20].
				if (GetYGap(previous, current) <= SnapDistance)
				{
					StringOps.SetNumber(current, StringDecoder2.GetString(1581168514), 437082891, StringOps.GetNumber(previous, StringDecoder2.GetString(1581168514), 437082891, true));
					StringOps.SetNumber(current, StringDecoder2.GetString(1581218582), 4202101, StringOps.GetNumber(previous, StringDecoder2.GetString(1581218582), 4202101, true));
				}
			}
			previous = current;
		}
	}
	
	public bool ShouldMergeSecondary(object first, object second)
	{
		// Needs an X gap within MergeDistance and a Y gap within NearDistance. The text members
		// must also match, unless either one equals the decoded string constant, which lets that
		// item merge with any text.
		return (((GetXGap(first, second) <= MergeDistance) && (GetYGap(first, second) <= NearDistance)) && (((StringOps.ToText(StringOps.GetMember(first, StringDecoder2.GetString(1580696711), 1247572323, true)) == StringOps.ToText(StringOps.GetMember(second, StringDecoder2.GetString(1580696711), 1247572323, true))) || (StringOps.ToText(StringOps.GetMember(first, StringDecoder2.GetString(1580696711), 1247572323, true)) == StringDecoder2.GetString(1579423394))) || (StringOps.ToText(StringOps.GetMember(second, StringDecoder2.GetString(1580696711), 1247572323, true)) == StringDecoder2.GetString(1579423394))));
	}
	
	public bool ShouldMergePrimary(object first, object second)
	{
		// Purely geometric, with no text check: an X gap within NearDistance and a Y gap within
		// SnapDistance.
		return ((GetXGap(first, second) <= NearDistance) && (GetYGap(first, second) <= SnapDistance));
	}
	
	/// <summary>
	/// Runs one pass over the sorted list and folds each item into the last kept one when
	/// ShouldMergeSecondary holds. The survivor keeps growing, so a run of close items collapses
	/// into one. The index and count scheme matches the pruning passes.
	/// </summary>
	public void CollapseSecondary()
	{
		object previous = null;
		object current = null;
		int index = 0;
		int count = SecondaryItems.Count;
		for (int step = 0; step < count; step++)
		{
			current = SecondaryItems[index];
			if (previous != null && ShouldMergeSecondary(current, previous))
			{
				MergeSecondaryPair(current, previous);
				SecondaryItems.Remove(current);
			}
			else
			{
				previous = current;
				index++;
			}
		}
	}
	
	/// <summary>
	/// Mirror of CollapseSecondary, using ShouldMergePrimary and MergePrimaryPair.
	/// </summary>
	public void CollapsePrimary()
	{
		object previous = null;
		object current = null;
		int index = 0;
		int count = PrimaryItems.Count;
		for (int step = 0; step < count; step++)
		{
			current = PrimaryItems[index];
			if (previous != null && ShouldMergePrimary(current, previous))
			{
				MergePrimaryPair(current, previous);
				PrimaryItems.Remove(current);
			}
			else
			{
				previous = current;
				index++;
			}
		}
	}
	
	public void RunAllPasses()
	{
		// Pruning runs before any snapping or merging, and both primary stages finish before the
		// secondary ones begin.
		this.PrunePrimaryDuplicates();
		this.PruneSecondaryDuplicates();
		this.ProcessPrimary();
		ProcessSecondary();
	}
	
	/// <summary>
	/// Despite its name, this assigns: the two threshold hashes store value truncated toward zero
	/// by the int cast but return the original value. For example, 2.9 stores 2 but returns 2.9.
	/// Other hashes fall through to the base class.
	/// </summary>
	public override double GetDoubleWithFlag(string name, int hash, double value, bool flag)
	{
		switch (hash)
		{
			case 283481700: MergeDistance = (int)(value); return value;
			case 368224933: SnapDistance = (int)(value); return value;
			default: return base.GetDoubleWithFlag(name, hash, value, flag);
		}
	}
	
	public override object SetObjectWithFlag(string name, int hash, object value, bool flag)
	{
		switch (hash)
		{
			case 283481700: MergeDistance = StringOps.ToInt32(value); return value;
			case 368224933: SnapDistance = StringOps.ToInt32(value); return value;
			// The value must implement IDynamicObject, or the explicit cast throws
			// InvalidCastException. The resolved list replaces the current one outright.
			case 1205343867: SecondaryItems = (DynamicArray<object>)DynamicArray<object>.ResolveObject<object>((IDynamicObject)value); return value;
			case 938255785: PrimaryItems = (DynamicArray<object>)DynamicArray<object>.ResolveObject<object>((IDynamicObject)value); return value;
			default: return base.SetObjectWithFlag(name, hash, value, flag);
		}
	}
	
	/// <summary>
	/// Data hashes return the thresholds or the list fields. Two extra hashes return the same lists
	/// through the getters. Every other listed hash returns a TargetMethodBinding carrying this
	/// instance, a decoded name and the hash, and each of those hashes has a matching case in
	/// Invoke.
	/// </summary>
	public override object GetFlags(string name, int hash, bool option1, bool option2, bool option3)
	{
		switch (hash)
		{
			case 98114890: return new TargetMethodBinding(this, StringDecoder2.GetString(1579435157), 98114890);
			case 105709792: return new TargetMethodBinding(this, StringDecoder2.GetString(1579434013), 105709792);
			case 125454783: return new TargetMethodBinding(this, StringDecoder2.GetString(1579434445), 125454783);
			case 138679042: return new TargetMethodBinding(this, StringDecoder2.GetString(1579434094), 138679042);
			case 150731446: return new TargetMethodBinding(this, StringDecoder2.GetString(1579434021), 150731446);
			case 211432813: return new TargetMethodBinding(this, StringDecoder2.GetString(1579435700), 211432813);
			case 283481700: return this.MergeDistance;
			case 288350080: return new TargetMethodBinding(this, StringDecoder2.GetString(1579434375), 288350080);
			case 368224933: return this.SnapDistance;
			case 469599486: return new TargetMethodBinding(this, StringDecoder2.GetString(1579435920), 469599486);
			case 558888294: return new TargetMethodBinding(this, StringDecoder2.GetString(1579434056), 558888294);
			case 584109472: return new TargetMethodBinding(this, StringDecoder2.GetString(1579435675), 584109472);
			case 677650011: return this.GetSecondaryItems();
			case 743316816: return new TargetMethodBinding(this, StringDecoder2.GetString(1579435886), 743316816);
			case 823966121: return new TargetMethodBinding(this, StringDecoder2.GetString(1579436025), 823966121);
			case 836866114: return new TargetMethodBinding(this, StringDecoder2.GetString(1579435820), 836866114);
			case 862907762: return new TargetMethodBinding(this, StringDecoder2.GetString(1579434107), 862907762);
			case 906054307: return new TargetMethodBinding(this, StringDecoder2.GetString(1579435988), 906054307);
			case 919064615: return new TargetMethodBinding(this, StringDecoder2.GetString(1579435223), 919064615);
			case 938255785: return this.PrimaryItems;
			case 939723725: return new TargetMethodBinding(this, StringDecoder2.GetString(1579435616), 939723725);
			case 1052590869: return new TargetMethodBinding(this, StringDecoder2.GetString(1579443669), 1052590869);
			case 1172611879: return new TargetMethodBinding(this, StringDecoder2.GetString(1579435742), 1172611879);
			case 1205343867: return this.SecondaryItems;
			case 1250707426: return new TargetMethodBinding(this, StringDecoder2.GetString(1579435850), 1250707426);
			case 1376741938: return new TargetMethodBinding(this, StringDecoder2.GetString(1579435772), 1376741938);
			case 1383884776: return new TargetMethodBinding(this, StringDecoder2.GetString(1579435788), 1383884776);
			case 1430895992: return new TargetMethodBinding(this, StringDecoder2.GetString(1579435238), 1430895992);
			case 1467222815: return new TargetMethodBinding(this, StringDecoder2.GetString(1579434407), 1467222815);
			case 1544525966: return new TargetMethodBinding(this, StringDecoder2.GetString(1579434256), 1544525966);
			case 1639083861: return new TargetMethodBinding(this, StringDecoder2.GetString(1579435578), 1639083861);
			case 1665079916: return new TargetMethodBinding(this, StringDecoder2.GetString(1579435560), 1665079916);
			case 1665079917: return new TargetMethodBinding(this, StringDecoder2.GetString(1579435550), 1665079917);
			case 1796871868: return new TargetMethodBinding(this, StringDecoder2.GetString(1579434324), 1796871868);
			case 1808521748: return new TargetMethodBinding(this, StringDecoder2.GetString(1579443537), 1808521748);
			case 1907163089: return new TargetMethodBinding(this, StringDecoder2.GetString(1579435981), 1907163089);
			case 1933041608: return new TargetMethodBinding(this, StringDecoder2.GetString(1579434188), 1933041608);
			case 1942178752: return new TargetMethodBinding(this, StringDecoder2.GetString(1579434359), 1942178752);
			case 2058333471: return new TargetMethodBinding(this, StringDecoder2.GetString(1579435588), 2058333471);
			case 2116622666: return new TargetMethodBinding(this, StringDecoder2.GetString(1579434474), 2116622666);
			case 2128998925: return new TargetMethodBinding(this, StringDecoder2.GetString(1579443613), 2128998925);
			case 2145187209: return this.GetPrimaryItems();
			default: return base.GetFlags(name, hash, option1, option2, option3);
		}
	}
	
	public override double GetNumberWithFlags(string name, int hash, bool option1, bool option2)
	{
		switch (hash)
		{
			// Numeric read path for the two thresholds. It returns the stored integers, so a
			// fractional value written earlier comes back truncated.
			case 283481700: return this.MergeDistance;
			case 368224933: return this.SnapDistance;
			default: return base.GetNumberWithFlags(name, hash, option1, option2);
		}
	}
	
	public override object Invoke(string name, int hash, object[] args)
	{
		// Arguments are positional and converted with StringOps or cast to IntervalNode. Void
		// methods return null. Note that ContainsPrimaryInRange expects bottom before top, while
		// the HasSecondary methods expect top before bottom.
		switch (hash)
		{
			case 98114890: CollapseSecondary(); return null;
			case 105709792: return GetPrimaryItems();
			case 125454783: return HasSecondaryEnclosing(StringOps.ToDouble(args[0]), StringOps.ToDouble(args[1]), StringOps.ToDouble(args[2]), StringOps.ToDouble(args[3]));
			case 138679042: return ComputeIntersection(args[0], (IntervalNode)args[1]);
			case 150731446: AddSecondaryItem(args[0]); return null;
			case 211432813: return SelectGapCandidates((IntervalNode)args[0], (IntervalNode)args[1]);
			case 288350080: return ContainsPrimaryInRange(StringOps.ToDouble(args[0]), StringOps.ToDouble(args[1]), StringOps.ToDouble(args[2]), StringOps.ToDouble(args[3]));
			case 469599486: MergeSecondaryItems(); return null;
			case 558888294: return IsBetweenTwoBounds(args[0], (IntervalNode)args[1], (IntervalNode)args[2]);
			case 584109472: PrunePrimaryDuplicates(); return null;
			case 743316816: return ShouldMergeSecondary(args[0], args[1]);
			case 823966121: MergePrimaryItems(); return null;
			case 836866114: SnapPrimaryItems(); return null;
			case 862907762: return GetSecondaryItems();
			case 906054307: ProcessSecondary(); return null;
			case 919064615: RunAllPasses(); return null;
			case 939723725: return AreSecondaryMergeable(args[0], args[1]);
			case 1052590869: return GetCombinedOverlap(args[0], args[1]);
			case 1172611879: MergeSecondaryPair(args[0], args[1]); return null;
			case 1250707426: return ShouldMergePrimary(args[0], args[1]);
			case 1376741938: PruneSecondaryDuplicates(); return null;
			case 1383884776: SnapSecondaryItems(); return null;
			case 1430895992: CollapsePrimary(); return null;
			case 1467222815: return CollectBetweenBounds((IntervalNode)args[0], (IntervalNode)args[1], StringOps.ToBoolean(args[2]));
			case 1544525966: return CollectEnclosingSecondary(StringOps.ToDouble(args[0]), StringOps.ToDouble(args[1]), StringOps.ToDouble(args[2]), StringOps.ToDouble(args[3]), StringOps.ToBoolean(args[4]));
			case 1639083861: MergePrimaryPair(args[0], args[1]); return null;
			case 1665079916: return GetXGap(args[0], args[1]);
			case 1665079917: return GetYGap(args[0], args[1]);
			case 1796871868: return CollectNearby(StringOps.ToDouble(args[0]), StringOps.ToDouble(args[1]), StringOps.ToDouble(args[2]), StringOps.ToDouble(args[3]));
			case 1808521748: return GetOverlapWidth(args[0], args[1]);
			case 1907163089: ProcessPrimary(); return null;
			case 1933041608: AddPrimaryItem(args[0]); return null;
			case 1942178752: return CollectInColumn(StringOps.ToDouble(args[0]), StringOps.ToDouble(args[1]), StringOps.ToDouble(args[2]));
			case 2058333471: return ArePrimaryMergeable(args[0], args[1]);
			case 2116622666: return HasSecondaryWithinBox(StringOps.ToDouble(args[0]), StringOps.ToDouble(args[1]), StringOps.ToDouble(args[2]), StringOps.ToDouble(args[3]));
			case 2128998925: return IsCoveredByBounds(args[0], (IntervalNode)args[1]);
			default: return base.Invoke(name, hash, args);
		}
	}
	
	public override void SetHandler(DynamicArray<string> names)
	{
		// Six decoded names are added before the base class appends its own, so this class's names
		// come first in the list.
		names.Add(StringDecoder2.GetString(1579434197));
		names.Add(StringDecoder2.GetString(1579434239));
		names.Add(StringDecoder2.GetString(1579434113));
		names.Add(StringDecoder2.GetString(1579434159));
		names.Add(StringDecoder2.GetString(1579434171));
		names.Add(StringDecoder2.GetString(1579434817));
		base.SetHandler(names);
	}
}
