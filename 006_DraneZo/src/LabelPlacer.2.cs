/*
 * Decides which entries of a layout segment get the foal mark and gives each entry a rank. Arrange
 * walks the segment's BindingInfo entries in order and asks ShouldPlaceLabel about every entry
 * after the first, passing along the most recently marked entry. ShouldPlaceLabel first asks
 * ClassifyOverlap for one of three outcomes (apum refuses, apun accepts, apuo falls through). It
 * then tries CanSkipLabel and, through ConflictsWith, looks at neighbours within a window.
 * ConflictsWith compares PriceBand links pairwise using the alignment predicates below. The static
 * MinLinkCount and MinSpacing thresholds are the only shared state.
 */
using System;

internal sealed class LabelPlacer : MemberAccessor
{
	/// <summary>
	/// Both entries need at least this many links before the stricter rules in ShouldPlaceLabel
	/// apply.
	/// </summary>
	public static int MinLinkCount = 5;
	/// <summary>
	/// In ClassifyOverlap a row item is kept only if its two looked-up values differ by more than
	/// this.
	/// </summary>
	public static int MinSpacing = 10;
	public LabelPlacer()
	{
		LabelPlacer.ResetState(this);
	}
	protected static void ResetState(LabelPlacer placer)
	{
	}
	public static void Arrange(LayoutSegment segment)
	{
		ProfilerScope.caod(StringTable5.Lookup(-843928445));
		int num = 0;
		int num2 = 0;
		BindingInfo previous = null;
		ElementList3<object> items = segment.cfob;
		int index = 0;
		// num equals the current entry's position, so entry 0 is never marked here. Each entry's
		// rank is the number of marks up to and including itself. Example: with only entry 2
		// marked among four, the ranks are 0,0,1,1.
		while (index < items.eviz)
		{
			BindingInfo current = (BindingInfo)items[index];
			index++;
			if (num > 0 && LabelPlacer.ShouldPlaceLabel(segment, num, previous))
			{
				current.foal = true;
				previous = current;
				num2++;
			}
			current.SetRank(num2);
			num++;
		}
		segment.__ndaf0d8abd2ddb190c4d5fdb2();
		ProfilerScope.caoe();
	}
	public static LabelBase ClassifyOverlap(BindingInfo first, BindingInfo second)
	{
		LayoutSegment firstSegment = first.foac;
		LayoutSegment secondSegment = second.foac;
		int left = 0;
		double right = firstSegment.GetPlot().elcb;
		// Each query covers x from 0 to the first segment's plot width and a band of ±2 around the
		// binding's value.
		ElementList3<object> secondItems = secondSegment.layout.__nc662ec1ac61b738eb8164420(left, right, second.__nef8536f7bb8aa19d3fcb94ad() + 2.0, second.__nef8536f7bb8aa19d3fcb94ad() - 2.0);
		ElementList3<object> firstItems = firstSegment.layout.__nc662ec1ac61b738eb8164420(left, right, first.__nef8536f7bb8aa19d3fcb94ad() + 2.0, first.__nef8536f7bb8aa19d3fcb94ad() - 2.0);
		int num = 0;
		int num2 = 0;
		while (num2 < secondItems.eviz)
		{
			object item = secondItems[num2++];
			int num3 = 0;
			while (num3 < firstItems.eviz)
			{
				object other = firstItems[num3++];
				// A pair matches if the segments differ and a looked-up value agrees within 1.0,
				// or if cpzj holds.
				if (firstSegment != secondSegment && DoubleComparer.AreApproximatelyEqual(ValueConverter2.cpzd(item, StringTable5.Lookup(-844174610), 847852583, true), ValueConverter2.cpzd(other, StringTable5.Lookup(-844174610), 847852583, true), new Tolerance<double>(1.0, true)) || ValueConverter2.cpzj(item, other))
				{
					num++;
					// A second match within the same segment, or a third match anywhere, gives
					// apum.
					if (num > 1 && second.foac == firstSegment || num > 2)
					{
						return LabelBase.apum;
					}
					if (num == 2)
					{
						// With exactly two matches on a chain link, the test repeats one link
						// along. If the owning segment holds a single entry, the result is apum
						// instead.
						if (LabelPlacer.IsChainLink(firstItems.eviz, first))
						{
							if (first.foad.cfob.eviz == 1)
							{
								return LabelBase.apum;
							}
							return LabelPlacer.ClassifyOverlap(first.foag, second);
						}
						else
						{
							if (secondItems.eviz == 2 && second.NextChain != null)
							{
								if (second.foad.cfob.eviz == 1)
								{
									return LabelBase.apum;
								}
								return LabelPlacer.ClassifyOverlap(first, second.NextChain);
							}
						}
					}
				}
			}
		}
		// With no early result, entries in different segments always give apun.
		if (firstSegment != secondSegment)
		{
			return LabelBase.apun;
		}
		// Average of the two midpoints. Example: 10/20 and 30/40 give (15+35)/2 = 25.
		double num4 = (first.gtvq + first.gtvr) / 2.0 + (second.gtvq + second.gtvr) / 2.0;
		num4 /= 2.0;
		ElementList3<object> crossing = secondSegment.layout.__n718cb22dfc1aceab10171f0a(0.0, secondSegment.GetPlot().elcb, num4);
		int num5 = 0;
		// Since num5 is 0, this gives apun when nothing crosses the midpoint and both item lists
		// are non-empty.
		if (firstItems.eviz > crossing.eviz && secondItems.eviz > crossing.eviz && crossing.eviz <= num5 && secondItems.eviz > num5 && firstItems.eviz > num5)
		{
			return LabelBase.apun;
		}
		// The second pass queries inside the segment's bounds, inset by 2, and keeps only items
		// wider than MinSpacing.
		ElementList3<object> secondRow = secondSegment.layout.__nc662ec1ac61b738eb8164420(secondSegment.gtvp + 2.0, secondSegment.gtvo - 2.0, second.__nef8536f7bb8aa19d3fcb94ad(), second.__nef8536f7bb8aa19d3fcb94ad());
		ElementList3<object> secondWide = new ElementList3<object>(new object[0]);
		int i = 0;
		int secondCount = secondRow.eviz;
		while (i < secondCount)
		{
			object rowItem = secondRow.Items[i];
			if ((double)ValueConverter2.cpzd(rowItem, StringTable5.Lookup(-844186389), 4202101, true) - (double)ValueConverter2.cpzd(rowItem, StringTable5.Lookup(-844175305), 437082891, true) > (double)LabelPlacer.MinSpacing)
			{
				secondWide.Add(rowItem);
			}
			i++;
		}
		ElementList3<object> firstRow = firstSegment.layout.__nc662ec1ac61b738eb8164420(firstSegment.gtvp + 2.0, firstSegment.gtvo - 2.0, first.__nef8536f7bb8aa19d3fcb94ad(), first.__nef8536f7bb8aa19d3fcb94ad());
		ElementList3<object> firstWide = new ElementList3<object>(new object[0]);
		int j = 0;
		int firstCount = firstRow.eviz;
		while (j < firstCount)
		{
			object rowItem2 = firstRow.Items[j];
			if ((double)ValueConverter2.cpzd(rowItem2, StringTable5.Lookup(-844186389), 4202101, true) - (double)ValueConverter2.cpzd(rowItem2, StringTable5.Lookup(-844175305), 437082891, true) > (double)LabelPlacer.MinSpacing)
			{
				firstWide.Add(rowItem2);
			}
			j++;
		}
		secondItems = secondWide;
		firstItems = firstWide;
		if (secondItems.eviz > 2 || firstItems.eviz > 2)
		{
			int num9 = 0;
			int num10 = 0;
			while (num10 < secondItems.eviz)
			{
				object secondItem = secondItems[num10++];
				int num11 = 0;
				while (num11 < firstItems.eviz)
				{
					object firstItem = firstItems[num11++];
					if (DoubleComparer.AreApproximatelyEqual(ValueConverter2.cpzd(secondItem, StringTable5.Lookup(-844174610), 847852583, true), ValueConverter2.cpzd(firstItem, StringTable5.Lookup(-844174610), 847852583, true), default(Tolerance<double>)))
					{
						num9++;
					}
				}
			}
			// The num9 == 0 test comes first, so the ratio never divides by zero. The other branch
			// needs an item ratio above 5 and a link-count ratio above 1.5.
			if (num9 == 0 || Math.Max((double)secondItems.eviz, (double)firstItems.eviz) / (double)num9 > 5.0 && (double)Math.Max(second.GetLinks().eviz, first.GetLinks().eviz) / (double)Math.Min(second.GetLinks().eviz, first.GetLinks().eviz) > 1.5)
			{
				if (LabelPlacer.ShouldSwap(firstItems.eviz, secondItems.eviz, first, second))
				{
					return LabelBase.apuo;
				}
				return LabelBase.apun;
			}
		}
		return LabelBase.apuo;
	}
	public static bool IsChainLink(int count, BindingInfo binding)
	{
		// True when exactly two items overlap and the binding has a chained neighbour in foag.
		return count == 2 && binding.foag != null;
	}
	public static bool ShouldSwap(int firstCount, int secondCount, BindingInfo first, BindingInfo second)
	{
		// Needs more than one first item, none for the second, and second.foae below 60% of a
		// value from its first link's first wave.
		return firstCount > 1 && secondCount == 0 && second.foae < second.GetFirstLink().GetFirstWave().__n075407b7edde781406566adf() * 0.6;
	}
	public static bool CanSkipLabel(BindingInfo current, BindingInfo previous, double gap, LayoutSegment segment)
	{
		double num = Math.Max((double)current.__n075407b7edde781406566adf(), (double)previous.__n075407b7edde781406566adf());
		// Example: if the larger value is 10, a gap of 20 passes only the 1.8 test, for a single
		// unflagged link. A gap above 30 passes for any link count. Both cases also need an empty
		// layout region between the two entries.
		return (current.GetLinks().eviz == 1 && !current.GetFirstLink().__nd34ea837d56c1b8d79975e79() && gap > num * 1.8 || gap > num * 3.0) && segment.layout.__nc662ec1ac61b738eb8164420(Math.Min((double)current.gtvp, (double)previous.gtvp), Math.Max((double)current.gtvo, (double)previous.gtvo), previous.gtvr - previous.__n075407b7edde781406566adf(), current.gtvq + current.__n075407b7edde781406566adf()).eviz == 0;
	}
	public static bool ShouldPlaceLabel(LayoutSegment segment, int index, BindingInfo lastMarked)
	{
		// An entry that is already marked is accepted at once. Otherwise previous is read at
		// index-1, so index must be at least 1, as Arrange ensures.
		BindingInfo current = (BindingInfo)segment.cfob[index];
		if (current.foal)
		{
			return true;
		}
		BindingInfo previous = (BindingInfo)segment.cfob[index - 1];
		double num = current.__n6be4304fb715f43c804b418a(previous);
		LabelBase overlap = LabelPlacer.ClassifyOverlap(previous, current);
		if (overlap == LabelBase.apum)
		{
			return false;
		}
		if (overlap == LabelBase.apun)
		{
			return true;
		}
		if (index > 0 && LabelPlacer.CanSkipLabel(current, previous, num, segment))
		{
			return true;
		}
		if (index < 1 || index == 1 && ((PriceBand)current.GetLinks()[0]).__n491ccebe0a8bb4f57cc85811())
		{
			return false;
		}
		int num2 = 2;
		if (index == 1)
		{
			num2 = 1;
		}
		bool flag = (double)Math.Max(current.GetLinks().eviz, previous.GetLinks().eviz) / (double)Math.Min(current.GetLinks().eviz, previous.GetLinks().eviz) < 5.0;
		bool flag2 = current.GetLinks().eviz == 1 || previous.GetLinks().eviz == 1;
		// Example: a value of 20 and foaf 2 give a threshold of 9.5. Gaps below both entries'
		// thresholds refuse the mark when the link counts are within a factor of 5 or either has
		// one link.
		if (num < current.__n075407b7edde781406566adf() * 0.95 / (double)current.foaf && (num < previous.__n075407b7edde781406566adf() * 0.95 / (double)previous.foaf && (flag || flag2)))
		{
			return false;
		}
		// Looks back one entry at index 1 and two entries otherwise, for conflicts with the
		// current entry.
		int i = index - num2;
		int num3 = index;
		while (i < num3)
		{
			if (LabelPlacer.ConflictsWith(current, (BindingInfo)segment.cfob[i]))
			{
				return false;
			}
			i++;
		}
		int num4 = 3;
		// The look-ahead window is clamped to the list end. Example: 10 entries at index 8 give
		// num4 = 1, so positions 8 and 9 are checked.
		if (segment.cfob.eviz <= index + num4)
		{
			num4 = segment.cfob.eviz - index - 1;
		}
		int j = index;
		int num5 = index + num4 + 1;
		while (j < num5)
		{
			int position = j++;
			// Pairs where both entries are leftmost and terminal are exempt from the conflict
			// check.
			if (!previous.IsLeftmost() || !((BindingInfo)segment.cfob[position]).IsLeftmost() || !previous.IsTerminal() || !((BindingInfo)segment.cfob[position]).IsTerminal())
			{
				if (LabelPlacer.ConflictsWith(previous, (BindingInfo)segment.cfob[position]))
				{
					return false;
				}
			}
		}
		if (previous.GetLinks().eviz >= LabelPlacer.MinLinkCount && current.GetLinks().eviz >= LabelPlacer.MinLinkCount)
		{
			if (previous.foal)
			{
				return false;
			}
			if (index > 1)
			{
				BindingInfo beforePrevious = (BindingInfo)segment.cfob[index - 2];
				if (beforePrevious.GetLinks().eviz == 1)
				{
					return false;
				}
			}
		}
		// An unmarked previous entry whose own gap to foag is about as large as this gap, yet
		// below the current value, blocks the mark.
		if (!previous.foal && previous.foag != null)
		{
			double num6 = previous.__n6be4304fb715f43c804b418a(previous.foag);
			if (num6 + 1.0 >= num && num6 < current.__n075407b7edde781406566adf())
			{
				return false;
			}
		}
		// The mark is refused only when the entry conflicts with the last marked entry and has
		// more than two links.
		return lastMarked == null || !LabelPlacer.ConflictsWith(current, lastMarked) || current.GetLinks().eviz <= 2;
	}
	public static bool SameStartAxis(PriceBand first, PriceBand second)
	{
		// An efrf of -1.0 means no axis, so two unset axes never count as equal.
		return first.__n45a7d24ecb8b7cab9db4cb23() && second.__n45a7d24ecb8b7cab9db4cb23() && first.gtvw.efrf != -1.0 && first.gtvw.efrf == second.gtvw.efrf;
	}
	public static bool SameEndAxis(PriceBand first, PriceBand second)
	{
		return first.__nafefcf793adfc5fe1e67ac1a() && second.__nafefcf793adfc5fe1e67ac1a() && first.gtvu.efrf != -1.0 && first.gtvu.efrf == second.gtvu.efrf;
	}
	public static bool IsAligned(PriceBand first, PriceBand second)
	{
		return LabelPlacer.SameStartAxis(first, second) || LabelPlacer.SameEndAxis(first, second);
	}
	public static bool IsContained(PriceBand first, PriceBand second)
	{
		// True when both bands agree on the two flags: both off, both with only the first flag, or
		// both with the second.
		return (!first.__nc0cde2e45110708fa4229259() && !second.__nc0cde2e45110708fa4229259()) || (first.__nc0cde2e45110708fa4229259() && second.__nc0cde2e45110708fa4229259() && !first.__nd34ea837d56c1b8d79975e79() && !second.__nd34ea837d56c1b8d79975e79()) || (first.__nd34ea837d56c1b8d79975e79() && second.__nd34ea837d56c1b8d79975e79());
	}
	public static bool IsLeftOf(PriceBand first, PriceBand second)
	{
		// True only when neither band has the start or the end flag.
		return !first.__n45a7d24ecb8b7cab9db4cb23() && !second.__n45a7d24ecb8b7cab9db4cb23() && !first.__nafefcf793adfc5fe1e67ac1a() && !second.__nafefcf793adfc5fe1e67ac1a();
	}
	public static bool IsEnclosedBy(PriceBand first, PriceBand second)
	{
		return first.__nc0cde2e45110708fa4229259() && second.__nd34ea837d56c1b8d79975e79() && first.gtvt.efrg == second.gtvv.efrg || second.__nc0cde2e45110708fa4229259() && first.__nd34ea837d56c1b8d79975e79() && second.gtvt.efrg == first.gtvv.efrg;
	}
	public static bool IsDirectlyAbove(PriceBand first, PriceBand second)
	{
		// Tolerances differ by field: 1.5 on gtvp, 0.5 on gtvo or 1.5 with the extra condition,
		// and 1.0 on the last value.
		return DoubleComparer.AreApproximatelyEqual(first.gtvp, second.gtvp, new Tolerance<double>(1.5, true)) || DoubleComparer.AreApproximatelyEqual(first.gtvo, second.gtvo, new Tolerance<double>(0.5, true)) || (DoubleComparer.AreApproximatelyEqual(first.gtvo, second.gtvo, new Tolerance<double>(1.5, true)) && second.__n1f2359d1977c357379f99db8().__n49bd3096625349c905f4b32b() < second.__n1f2359d1977c357379f99db8().__n94afb0c39b750fd89d83d587()) || DoubleComparer.AreApproximatelyEqual(first.__n7e45906fa3e9c521a6fcd4f0(), second.__n7e45906fa3e9c521a6fcd4f0(), new Tolerance<double>(1.0, true));
	}
	public static bool ConflictsWith(BindingInfo first, BindingInfo second)
	{
		bool flag = true;
		ElementList3<object> firstLinks = first.GetLinks();
		int i = 0;
		while (i < firstLinks.eviz)
		{
			PriceBand band = (PriceBand)firstLinks[i];
			i++;
			// Only first's first link is compared with second's first link. If that check holds,
			// the band is skipped.
			if (flag)
			{
				flag = false;
				if (band.__n99ec4efc6eb162cb38ce44f5((PriceBand)second.GetLinks()[0]))
				{
					continue;
				}
			}
			ElementList3<object> secondLinks = second.GetLinks();
			int j = 0;
			while (j < secondLinks.eviz)
			{
				PriceBand band2 = (PriceBand)secondLinks[j];
				j++;
				if (LabelPlacer.IsAligned(band, band2) || LabelPlacer.IsLeftOf(band, band2))
				{
					if (LabelPlacer.IsContained(band, band2) || LabelPlacer.IsEnclosedBy(band, band2))
					{
						// A single-link entry that lies left of a band in another segment is
						// cleared at once.
						if (first.GetLinks().eviz == 1 && LabelPlacer.IsLeftOf(band, band2) && first.foac != second.foac)
						{
							return false;
						}
						if (LabelPlacer.IsDirectlyAbove(band, band2))
						{
							return true;
						}
						if (second.GetLinks().eviz == 1 && first.GetLinks().eviz > 2 && band.__n99ec4efc6eb162cb38ce44f5(band2) && LabelPlacer.IsOverlappingAhead(band, band2))
						{
							return true;
						}
					}
				}
			}
		}
		return false;
	}
	public static bool IsOverlappingAhead(PriceBand first, PriceBand second)
	{
		// True when second starts after first's start minus its margin and ends before first's end
		// plus its span.
		return second.gtvp > first.gtvp - first.GetMarginAbove() && second.gtvo < first.gtvo + first.GetSpanLength();
	}
}
