/*
 * Combines neighbouring PriceBand nodes; merging either adds the absorbed band's level to the
 * survivor's or sets the survivor's level. MergeGroups walks every voice of every staff in a
 * segment, letting each band absorb the flat links that follow it. Voices with foar set are then
 * passed to MergeAllChildren, which keeps merging flat bands into a neighbour that passes
 * IsBoxOverlapping. CanMergeInto is a separate test built on HasCloseOverlap and
 * HasSurroundingNodes.
 */
using System;

internal sealed class SpanMerger : MemberAccessor
{
	public SpanMerger()
	{
		Initialize(this);
	}

	protected static void Initialize(SpanMerger merger)
	{
	}

	/// <summary>
	/// Each early exit applies only when its band passes the named check; otherwise the result
	/// rests on second or on second's next node.
	/// </summary>
	public static bool IsBoxOverlapping(PriceBand first, PriceBand second)
	{
		if (second.__n45a7d24ecb8b7cab9db4cb23() && !(second.gtvw.efrf <= first.gtvo))
		{
			return false;
		}
		if (first.__nafefcf793adfc5fe1e67ac1a() && !(first.gtvu.efrf >= second.gtvp))
		{
			return false;
		}
		return second.__nafefcf793adfc5fe1e67ac1a() || (second.NextNode != null && second.NextNode.__n45a7d24ecb8b7cab9db4cb23());
	}

	public static bool TryMergeWithNeighbor(PriceBand node)
	{
		// Only flat nodes merge. When a predecessor exists, only the predecessor is tried; the
		// successor is tried only when there is no predecessor.
		if (node.IsFlat)
		{
			if (node.PreviousNode != null)
			{
				if (IsBoxOverlapping(node.PreviousNode, node) && !node.PreviousNode.IsFlat)
				{
					PriceBand previous = node.PreviousNode;
					// Levels add: a non-flat predecessor of level 2 absorbing a flat node of level
					// 1 ends at level 3.
					previous.SetLevel(previous.GetLevel() + node.GetLevel());
					node.PreviousNode.__n835a1ad0123bc1fc89d4fffa(node, default(Tolerance<bool>));
					return true;
				}
			}
			else if (node.NextNode != null && node.NextNode.IsNotFlat() && IsBoxOverlapping(node, node.NextNode))
			{
				// Reached only when PreviousNode is null and a successor exists.
				node.SetLevel(node.GetLevel() + node.NextNode.GetLevel());
				node.__n835a1ad0123bc1fc89d4fffa(node.NextNode, default(Tolerance<bool>));
				// Unlike the predecessor case, the surviving node here also gets its start kind
				// reset and its state resolved again.
				node.StartKind = Alignment6.DefaultProtocol;
				PatternEvaluator.ResolveState(node);
				return true;
			}
		}
		return false;
	}

	public static void MergeAllChildren(BindingInfo binding)
	{
		// Scans from the last link back; the first successful merge restarts the scan by recursion
		// and ends this one, so the method returns only after a pass with no merge.
		for (int index = binding.GetLinks().eviz - 1; index >= 0; index--)
		{
			if (TryMergeWithNeighbor((PriceBand)binding.GetLinks()[index]))
			{
				MergeAllChildren(binding);
				break;
			}
		}
	}

	public static void MergeGroups(LayoutSegment segment)
	{
		BindingInfo voice;
		int pending = 0;
		PriceBand owner = null;
		for (int i = 0; i < segment.atck.eviz; i++)
		{
			Staff staff = (Staff)segment.atck[i];
			for (int j = 0; j < staff.Voices.eviz; j++)
			{
				voice = (BindingInfo)staff.Voices[j];
				// Pending counts how many following links the current owner may still absorb; it
				// equals the owner's level minus one and restarts for each voice.
				pending = 0;
				int linkCount = voice.GetLinks().eviz;
				for (int k = 0; k < linkCount; k++)
				{
					int index = k;
					PriceBand current = index < voice.GetLinks().eviz ? (PriceBand)voice.GetLinks()[index] : null;
					if (pending > 0)
					{
						// The index stays fixed, so each step reads whatever link is now at that
						// index. Example: an owner of level 3 gives pending 2; if one flat link is
						// absorbed and the next link is not flat, the owner's level becomes 2.
						for (int l = 0; l < pending; l++)
						{
							int step = l;
							if (index >= voice.GetLinks().eviz || !((PriceBand)voice.GetLinks()[index]).IsFlat)
							{
								owner.SetLevel(step + 1);
								break;
							}
							owner.__n835a1ad0123bc1fc89d4fffa((PriceBand)voice.GetLinks()[index], default(Tolerance<bool>));
						}
						pending = 0;
					}
					if (index < voice.GetLinks().eviz)
					{
						current = (PriceBand)voice.GetLinks()[index];
						pending = current.GetLevel() - 1;
						owner = current;
					}
				}
				if (voice.foar)
				{
					MergeAllChildren(voice);
				}
			}
		}
	}

	public static bool CanMergeInto(PriceBand node)
	{
		PriceBand previous = node.PreviousNode;
		// Order matters: a negative combined span accepts the pair before the entry-flag test and
		// the 30 percent size test are reached.
		if (previous == null || previous.__n491ccebe0a8bb4f57cc85811() || previous.__n9b87e64c7b853dacf05edc8a())
		{
			return false;
		}
		if (node.__n45a7d24ecb8b7cab9db4cb23() && node.gtvw.efrf > previous.gtvo)
		{
			return false;
		}
		if (previous.eool.eviz == 1 && Flags2.dnoq(previous.GetFirstEntry()))
		{
			return false;
		}
		if (node.CombinedSpanY(previous) < 0.0)
		{
			return true;
		}
		if (previous.eool.eviz > 0 && previous.GetLastEntry().apfe && node.eool.eviz > 0 && node.GetFirstEntry().apfe)
		{
			return false;
		}
		// Compares per-wave averages of the two bands and rejects pairs that are not within 30
		// percent by DoubleComparer's measure.
		if (!DoubleComparer.IsWithinPercent(node.__n075407b7edde781406566adf() / node.Waves.eviz, previous.__n075407b7edde781406566adf() / previous.Waves.eviz, 30.0))
		{
			return false;
		}
		if (HasCloseOverlap(previous, node))
		{
			return true;
		}
		if (HasSurroundingNodes(previous, node))
		{
			return true;
		}
		return false;
	}

	public static bool HasSurroundingNodes(PriceBand upper, PriceBand lower)
	{
		double center = GetCombinedCenter(upper, lower);
		int matches = 0;
		// Example: a peak height of 8 gives a tolerance of 2 for every proximity test below; the
		// method returns true on the third qualifying candidate.
		double tolerance = lower.GetPeakHeight() / 4.0;
		for (int i = 0; i < lower.__n3c8827f9d3abf6c3516ecde4().eviz; i++)
		{
			PriceBand candidate = (PriceBand)lower.__n3c8827f9d3abf6c3516ecde4()[i];
			if (!candidate.HasSingleFlaggedEntry() && DoubleComparer.AreApproximatelyEqual(candidate.__n7e45906fa3e9c521a6fcd4f0(), center, new Tolerance<double>(tolerance, true)) && !DoubleComparer.AreApproximatelyEqual(candidate.gtvp, upper.gtvp, new Tolerance<double>(tolerance, true)) && !DoubleComparer.AreApproximatelyEqual(candidate.gtvp, lower.gtvp, new Tolerance<double>(tolerance, true)) && !DoubleComparer.AreApproximatelyEqual(candidate.gtvo, lower.gtvo, new Tolerance<double>(tolerance, true)) && upper.CombinedSpanY(lower) < lower.GetPeakHeight() * 5.0 && candidate.gtvo + candidate.GetSpanLength() > lower.gtvo && candidate.gtvp - candidate.GetMarginAbove() < upper.gtvp && candidate.GetBinding().GetLinks().eviz > 2)
			{
				matches++;
			}
			if (matches > 2)
			{
				return true;
			}
		}
		return false;
	}

	public static bool HasCloseOverlap(PriceBand upper, PriceBand lower)
	{
		double factor = 1.2;
		double limit = Math.Max((double)lower.GetPeakHeight(), (double)upper.GetPeakHeight()) * factor;
		double widest = 0.0;
		double distance = 0.0;
		if (lower.GetIndex().__nc35ee64e8791d8aea4d6ca90() && upper.GetIndex().__n9dbcd36dbbeac08c530e8aeb() && upper.GetIndex().__n2738bd7aee91ef5afe73979c() < 2 && lower.GetInsetWidth() == 0.0 && lower.GetMarginAbove() <= limit)
		{
			for (int i = 0; i < lower.eool.eviz; i++)
			{
				SegmentNode lowerSegment = (SegmentNode)lower.eool[i];
				for (int j = 0; j < upper.eool.eviz; j++)
				{
					SegmentNode upperSegment = (SegmentNode)upper.eool[j];
					// One overlapping pair closer than 1.2 times its wider segment is enough:
					// widths 10 and 12 allow distances below 14.4.
					if (lowerSegment.OverlapsWith(upperSegment))
					{
						widest = Math.Max((double)lowerSegment.ComputeWidth(), (double)upperSegment.ComputeWidth());
						distance = lowerSegment.CombinedSpanY(upperSegment);
						if (distance < widest * factor)
						{
							return true;
						}
					}
				}
			}
		}
		return false;
	}

	public static double GetCombinedCenter(PriceBand first, PriceBand second)
	{
		// Midpoint between the larger gtvo and the smaller gtvp: gtvo 10 and 14 with gtvp 30 and
		// 26 give (14 + 26) / 2 = 20.
		return (Math.Max((double)first.gtvo, (double)second.gtvo) + Math.Min((double)first.gtvp, (double)second.gtvp)) / 2.0;
	}
}
