/*
 * Finds each layout node's nearest horizontal and vertical neighbours, drops removable nodes that
 * overlap heavily, and counts how many neighbours share each node's edges or centre, storing the
 * counts in the node's index record. Price bands get similar counts and may be merged into a
 * neighbouring band when the merge rules allow it. RunPasses fixes the order of the linking
 * passes, and Recompute fixes the order of the band counts. The smaller types combine two filter
 * verdicts, clone a transform's settings into a render state, and read a binary font record into a
 * font.
 */
using System;
using System.Drawing;
using System.Text;
#pragma warning disable 1591

/// <summary>
/// Stateless set of static passes over a LayoutSegment's node list or over the bands of a staff's
/// and a segment's voices; links and counters are written straight onto the nodes and bands.
/// </summary>
internal sealed class ChainAnalyzer : MemberAccessor
{
	public ChainAnalyzer()
	{
	}

	/// <summary>
	/// Returns true when one node of a pair has been selected for removal. The pair qualifies only
	/// when the horizontal overlap exceeds a third of the narrower width and the vertical overlap
	/// exceeds a third of the lower height. For example, widths 30 and 12 give a limit of -4, so a
	/// distance of -5 qualifies. A removable first node is only flagged and stays in the list; a
	/// removable second node is flagged and also removed from segment.Nodes, which LinkAll detects
	/// through IsSelected.
	/// </summary>
	public static bool TryResolveLeaf(double distance, SegmentNode first, SegmentNode second, LayoutSegment segment)
	{
		if (distance < 0d
			&& distance < -(Math.Min(first.GetWidth(), second.GetWidth()) / 3d)
			&& first.OverlapHeight(second) > Math.Min(first.GetHeight(), second.GetHeight()) / 3d)
		{
			if (first.IsRemovable())
			{
				first.IsSelected = true;
				return true;
			}
			if (second.IsRemovable())
			{
				second.IsSelected = true;
				segment.Nodes.Remove(second);
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Returns true, which makes LinkAll stop scanning, as soon as the pair does not overlap
	/// vertically. Otherwise the gap, clamped at zero, replaces a side's link only when that side
	/// has no link yet or the new gap is smaller, so each side keeps its closest neighbour.
	/// </summary>
	public static bool TryLink(SegmentNode first, SegmentNode second, LayoutSegment segment)
	{
		if (!first.IsOverlappingY(second))
		{
			return true;
		}
		// Negative spans (overlaps) count as a zero gap, so touching and overlapping neighbours
		// compete equally.
		double distance = Math.Max(0d, first.CombinedSpanX(second));
		if (first.IsLeftOf(second))
		{
			if (first.UpperLink == null || distance < first.UpperLinkDistance)
			{
				first.UpperLink = second;
				first.UpperLinkDistance = distance;
			}
			if (second.LowerLink == null || distance < second.LowerLinkDistance)
			{
				second.LowerLink = first;
				second.LowerLinkDistance = distance;
			}
		}
		else
		{
			if (second.UpperLink == null || distance < second.UpperLinkDistance)
			{
				second.UpperLink = first;
				second.UpperLinkDistance = distance;
			}
			if (first.LowerLink == null || distance < first.LowerLinkDistance)
			{
				first.LowerLink = second;
				first.LowerLinkDistance = distance;
			}
		}
		first.LinkIndex(second);
		return false;
	}

	/// <summary>
	/// Compares each eligible node with every later node in the list. Selected nodes met by the
	/// outer loop are removed, and i is stepped back so the element that slides into that slot is
	/// not skipped.
	/// </summary>
	public static void LinkAll(LayoutSegment segment)
	{
		ProfilerScope.Begin(StringTable5.Lookup(-843928473));
		ElementList3<object> nodes = segment.Nodes;
		for (int i = 0; i < nodes.Count; i++)
		{
			SegmentNode node = (SegmentNode)nodes[i];
			if (node.IsSelected)
			{
				segment.Nodes.Remove(node);
				i--;
			}
			else if (!node.IsHeader && !node.IsSuppressed && !node.IsCapped)
			{
				// The end is cached, so the inner loop must shrink it by hand whenever
				// TryResolveLeaf removes the node at j.
				int end = segment.Nodes.Count;
				for (int j = i + 1; j < end; j++)
				{
					SegmentNode other = (SegmentNode)segment.Nodes[j];
					if (other != null && !other.IsHeader && !other.IsSuppressed && !other.IsSelected)
					{
						double distance = node.CombinedSpanX(other);
						bool resolved = TryResolveLeaf(distance, node, other, segment);
						// The second node was removed, so the next node now sits at j: step back
						// and shorten the range.
						if (other.IsSelected)
						{
							j--;
							end--;
						}
						else if (!resolved && TryLink(node, other, segment))
						{
							break;
						}
					}
				}
			}
		}
		ProfilerScope.End();
	}

	/// <summary>
	/// Vertical counterpart of TryLink. It returns true to stop the scan unless the pair overlaps
	/// by more than 10 percent and the vertical overlap is under 100 percent. It then keeps the
	/// nearest node below and above on each side, using the vertical gap clamped at zero.
	/// </summary>
	public static bool TryLinkPair(SegmentNode first, SegmentNode second)
	{
		if (!(first.OverlapPercentWith(second) > 10d && first.OverlapPercentY(second) < 100d))
		{
			return true;
		}
		double distance = Math.Max(0d, first.CombinedSpanY(second));
		if (first.TopLessThan(second))
		{
			if (first.BelowNode == null || distance < first.BelowDistance)
			{
				first.BelowNode = second;
				first.BelowDistance = distance;
			}
			if (second.AboveNode == null || distance < second.AboveDistance)
			{
				second.AboveNode = first;
				second.AboveDistance = distance;
			}
		}
		else
		{
			if (second.BelowNode == null || distance < second.BelowDistance)
			{
				second.BelowNode = first;
				second.BelowDistance = distance;
			}
			if (first.AboveNode == null || distance < first.AboveDistance)
			{
				first.AboveNode = second;
				first.AboveDistance = distance;
			}
		}
		first.LinkNeighbors(second);
		return false;
	}

	/// <summary>
	/// Runs TryLinkPair from each eligible node over the later nodes until one returns true. Unlike
	/// LinkAll, it removes nothing, and it does not skip selected nodes.
	/// </summary>
	public static void LinkPairs(LayoutSegment segment)
	{
		ProfilerScope.Begin(StringTable5.Lookup(-843928566));
		ElementList3<object> nodes = segment.Nodes;
		for (int i = 0; i < nodes.Count; i++)
		{
			SegmentNode node = (SegmentNode)nodes[i];
			if (!node.IsHeader && !node.IsSuppressed && !node.IsCapped)
			{
				int end = segment.Nodes.Count;
				for (int j = i + 1; j < end; j++)
				{
					SegmentNode other = (SegmentNode)segment.Nodes[j];
					if (!other.IsHeader && !other.IsSuppressed && TryLinkPair(node, other))
					{
						break;
					}
				}
			}
		}
		ProfilerScope.End();
	}

	/// <summary>
	/// Starts from the whole plot (0 to width, 0 to height), then takes the largest top and left
	/// and the smallest bottom and right over all nodes. The result is the area all nodes share,
	/// clipped to the plot. An empty segment keeps the full plot bounds.
	/// </summary>
	public static void ComputeBounds(LayoutSegment segment)
	{
		double right = segment.GetPlot().Width;
		double bottom = segment.GetPlot().Height;
		double top = 0d;
		double left = 0d;
		ElementList3<object> nodes = segment.Nodes;
		for (int i = 0; i < nodes.Count; i++)
		{
			SegmentNode node = (SegmentNode)nodes[i];
			top = Math.Max(top, node.Top);
			left = Math.Max(left, node.Left);
			bottom = Math.Min(bottom, node.Bottom);
			right = Math.Min(right, node.Right);
		}
		segment.UpdateBounds(right, left, top, bottom, true);
	}

	public static void UpdateAll(LayoutSegment segment)
	{
		ProfilerScope.Begin(StringTable5.Lookup(-843928514));
		ElementList3<object> nodes = segment.Nodes;
		for (int i = 0; i < nodes.Count; i++)
		{
			UpdateCounters((SegmentNode)nodes[i]);
		}
		ProfilerScope.End();
	}

	/// <summary>
	/// Checks whether the shorter string ends the longer one, provided Smaller and Larger return
	/// the lesser and greater length. For "report" and "port", shift is 2, and positions 2 to 5 of
	/// the longer string are compared with positions 0 to 3 of the shorter, which gives true. An
	/// empty string matches anything, because the loop never runs.
	/// </summary>
	public static bool IsSuffixMatch(string first, string second)
	{
		int shorter = DoubleComparer.Smaller(first.Length, second.Length);
		int start = DoubleComparer.Larger(first.Length, second.Length) - shorter;
		string longText = first;
		string shortText = second;
		int shift = first.Length - second.Length;
		if (shift < 0)
		{
			longText = second;
			shortText = first;
			shift = -shift;
		}
		int end = start + shorter;
		for (int i = start; i < end; i++)
		{
			if (TextHelper.CharIndexAt(longText, i).Value != TextHelper.CharIndexAt(shortText, i - shift).Value)
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Walks both nodes' chains of above-nodes in step, prepending each node's text and summing
	/// heights. It fails when only the second chain exists, when a vertical gap exceeds three times
	/// the upper node's width, or when, at equal collected text lengths, the right edges differ by
	/// more than 1. At the end, the texts must be equal and the total heights must agree within a
	/// tenth of the first total.
	/// </summary>
	public static bool IsSamePath(SegmentNode first, SegmentNode second)
	{
		SegmentNode current = first.AboveNode;
		SegmentNode other = second.AboveNode;
		string firstText = string.Empty;
		string secondText = string.Empty;
		double firstHeight = 0d;
		double secondHeight = 0d;
		if (current == null && other != null)
		{
			return false;
		}
		while (current != null)
		{
			// While no text has been collected yet, this tests the gap between first and its
			// direct above-node.
			if (firstText == string.Empty && current.CombinedSpanY(first) > current.ComputeWidth() * 3d)
			{
				return false;
			}
			firstText = ValueConverter2.Prepend(current.GetText(), firstText);
			firstHeight += current.GetHeight();
			if (other != null)
			{
				secondText = ValueConverter2.Prepend(other.GetText(), secondText);
				secondHeight += other.GetHeight();
			}
			if (other != null && firstText.Length == secondText.Length
				&& !DoubleComparer.AreApproximatelyEqual(current.Right, other.Right, new Tolerance<double>(1d, true)))
			{
				return false;
			}
			if (current.AboveNode != null && current.AboveNode.CombinedSpanY(current) > current.ComputeWidth() * 3d)
			{
				return false;
			}
			current = current.AboveNode;
			// The walk ends once the second chain is exhausted, after the current step has been
			// counted.
			if (other == null)
			{
				break;
			}
			other = other.AboveNode;
		}
		return firstText == secondText
			&& DoubleComparer.AreApproximatelyEqual(firstHeight, secondHeight, new Tolerance<double>(firstHeight / 10d, true));
	}

	/// <summary>
	/// Counts, from the sorted start list, neighbours sharing this node's top (stored via
	/// SetBottom), bottom (SetRight) and vertical midpoint (SetDepth). Headers, suppressed nodes
	/// and nodes with the same above-chain are skipped. For each counter, a non-matching neighbour
	/// to the left resets it to zero, and any other non-matching neighbour ends that counter's
	/// scan. Afterwards, the node is flagged when two consecutive end-list entries overlap
	/// vertically by more than 10 percent.
	/// </summary>
	public static void UpdateCounters(SegmentNode node)
	{
		if (node.IsHeader || node.IsSuppressed)
		{
			return;
		}
		node.SortStartList();
		bool topsDone = false;
		bool bottomsDone = false;
		bool middlesDone = false;
		ElementList3<object> startList = node.GetStartList();
		for (int i = 0; i < startList.Count; i++)
		{
			SegmentNode other = (SegmentNode)startList[i];
			if (other.IsHeader || other.IsSuppressed || IsSamePath(other, node))
			{
				continue;
			}
			if (!topsDone)
			{
				if (node.TopsEqual(other))
				{
					if (node.LeadingCount == other.LeadingCount)
					{
						// && binds tighter than ||, so a missing above-node on either side is
						// enough. Otherwise, the above-nodes must differ in height and text, and
						// the other node's gap above must be at least 1 and not equal to its
						// height.
						if (other.AboveNode == null || node.AboveNode == null
							|| !DoubleComparer.AreApproximatelyEqual(other.AboveNode.GetHeight(), node.AboveNode.GetHeight(), default(Tolerance<double>))
								&& other.AboveNode.GetText() != node.AboveNode.GetText()
								&& !(other.AboveDistance < 1d)
								&& !DoubleComparer.AreApproximatelyEqual(other.AboveDistance, other.GetHeight(), default(Tolerance<double>)))
						{
							node.GetIndex().SetBottom(node.GetIndex().GetBottom() + 1);
						}
					}
				}
				else if (other.IsLeftOf(node))
				{
					node.GetIndex().SetBottom(0);
				}
				else
				{
					topsDone = true;
				}
			}
			if (!bottomsDone)
			{
				if (node.BottomsEqual(other))
				{
					if (node.TrailingCount == other.TrailingCount
						&& (other.BelowNode == null || node.BelowNode == null || other.BelowDistance > 1d))
					{
						node.GetIndex().SetRight(node.GetIndex().GetRight() + 1);
					}
				}
				else if (other.IsLeftOf(node))
				{
					node.GetIndex().SetRight(0);
				}
				else
				{
					bottomsDone = true;
				}
			}
			if (!middlesDone)
			{
				if (node.MidpointsYEqual(other))
				{
					// Both nodes need equal trailing and leading counts, and the other node needs
					// gaps over 2 above and below, unless it has no neighbour on that side.
					if (node.TrailingCount == node.LeadingCount && other.TrailingCount == other.LeadingCount
						&& (other.AboveNode == null || other.AboveDistance > 2d)
						&& (other.BelowNode == null || other.BelowDistance > 2d))
					{
						node.GetIndex().SetDepth(node.GetIndex().GetDepth() + 1);
					}
				}
				else if (other.IsLeftOf(node))
				{
					node.GetIndex().SetDepth(0);
				}
				else
				{
					middlesDone = true;
				}
			}
			// Once all three scans have ended, later entries cannot change any counter.
			if (topsDone && bottomsDone && middlesDone)
			{
				break;
			}
		}
		// Second pass over the end list. It only compares each entry with the one before it in
		// sorted order.
		node.SortEndList();
		BoundingBox3 previous = null;
		ElementList3<object> endList = node.GetEndList();
		for (int i = 0; i < endList.Count; i++)
		{
			RangeNode3 current = (RangeNode3)endList[i];
			if (previous != null && current.OverlapPercentY(previous) > 10d)
			{
				node.IsFlagged = true;
			}
			previous = current;
		}
	}

	/// <summary>
	/// Calls TakeSnapshot on every band of every voice in the staff.
	/// </summary>
	public static void ResetGroups(Staff staff)
	{
		ElementList3<object> voices = staff.Voices;
		for (int i = 0; i < voices.Count; i++)
		{
			ElementList3<object> bands = ((BindingInfo)voices[i]).GetBands();
			for (int j = 0; j < bands.Count; j++)
			{
				((PriceBand)bands[j]).TakeSnapshot();
			}
		}
	}

	/// <summary>
	/// Calls Reset on every band of every voice in the staff.
	/// </summary>
	public static void RefreshGroups(Staff staff)
	{
		ElementList3<object> voices = staff.Voices;
		for (int i = 0; i < voices.Count; i++)
		{
			ElementList3<object> bands = ((BindingInfo)voices[i]).GetBands();
			for (int j = 0; j < bands.Count; j++)
			{
				((PriceBand)bands[j]).Reset();
			}
		}
	}

	/// <summary>
	/// Re-creates the collections of each node in the segment.
	/// </summary>
	public static void RefreshNodes(LayoutSegment segment)
	{
		ElementList3<object> nodes = segment.Nodes;
		for (int i = 0; i < nodes.Count; i++)
		{
			((SegmentNode)nodes[i]).InitializeCollections();
		}
	}

	/// <summary>
	/// Returns the running distance, updated when a link is made. Right and left neighbours are set
	/// when the pair overlaps vertically, first lies left of second, and first either has no right
	/// neighbour or has a span below the running distance. The index link is made for every such
	/// pair, and the neighbour link for every overlapping pair with first on top.
	/// </summary>
	public static double RelaxPair(PriceBand first, PriceBand second, double distance)
	{
		if (ReferenceEquals(first, second))
		{
			return distance;
		}
		if (first.IsOverlappingY(second) && first.IsLeftOf(second))
		{
			if (first.RightNeighbour == null || first.CombinedSpanX(second) < distance)
			{
				distance = first.CombinedSpanX(second);
				first.RightNeighbour = second;
				second.LeftNeighbour = first;
			}
			first.LinkIndex(second);
		}
		if (first.OverlapsWith(second) && first.TopLessThan(second))
		{
			first.LinkNeighbors(second);
		}
		return distance;
	}

	/// <summary>
	/// Compares every band with every band of the same owner, first across the staff's voices and
	/// then across the segment's. Its effect lies in the links RelaxPair sets.
	/// </summary>
	public static void FindMinDistance(Staff staff, LayoutSegment segment)
	{
		// One running value is shared by all pairs and carried from the staff into the segment.
		// For example, after a span of 5 is taken, a later pair whose first band already has a
		// right neighbour only replaces it with a span below 5.
		double distance = -1d;
		if (staff != null)
		{
			ElementList3<object> voices = staff.Voices;
			for (int i = 0; i < voices.Count; i++)
			{
				ElementList3<object> bands = ((BindingInfo)voices[i]).GetBands();
				for (int j = 0; j < bands.Count; j++)
				{
					PriceBand band = (PriceBand)bands[j];
					ElementList3<object> otherVoices = staff.Voices;
					for (int k = 0; k < otherVoices.Count; k++)
					{
						ElementList3<object> otherBands = ((BindingInfo)otherVoices[k]).GetBands();
						for (int m = 0; m < otherBands.Count; m++)
						{
							distance = RelaxPair(band, (PriceBand)otherBands[m], distance);
						}
					}
				}
			}
		}
		if (segment != null)
		{
			ElementList3<object> voices = segment.Voices;
			for (int i = 0; i < voices.Count; i++)
			{
				ElementList3<object> bands = ((BindingInfo)voices[i]).GetBands();
				for (int j = 0; j < bands.Count; j++)
				{
					PriceBand band = (PriceBand)bands[j];
					ElementList3<object> otherVoices = segment.Voices;
					for (int k = 0; k < otherVoices.Count; k++)
					{
						ElementList3<object> otherBands = ((BindingInfo)otherVoices[k]).GetBands();
						for (int m = 0; m < otherBands.Count; m++)
						{
							distance = RelaxPair(band, (PriceBand)otherBands[m], distance);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Recomputes the counters of every band in the segment with the option set to true.
	/// </summary>
	public static void ResolveAll(LayoutSegment segment)
	{
		ElementList3<object> voices = segment.Voices;
		for (int i = 0; i < voices.Count; i++)
		{
			ElementList3<object> bands = ((BindingInfo)voices[i]).GetBands();
			for (int j = 0; j < bands.Count; j++)
			{
				Recompute((PriceBand)bands[j], new Tolerance<bool>(true, true));
			}
		}
	}

	/// <summary>
	/// A missing option value means true, so merging and shifting happen by default. Fixed bands
	/// are skipped. Every other band is recounted and attached to the owner, then either merged
	/// into its predecessor or offered to ShiftNode.
	/// </summary>
	public static void ProcessGroups(Staff staff, LayoutSegment segment, Tolerance<bool> options)
	{
		Tolerance<bool> move = !options.HasValue ? new Tolerance<bool>(true, true) : options;
		ElementList3<object> voices = staff.Voices;
		for (int i = 0; i < voices.Count; i++)
		{
			BindingInfo binding = (BindingInfo)voices[i];
			int index = 0;
			// Count is read again on each pass. After MoveNode, the index stays put, so the band
			// now at that position, if the merge removed the old one, is examined next.
			while (index < binding.GetBands().Count)
			{
				PriceBand band = (PriceBand)binding.GetBands()[index];
				if (band.IsFixed())
				{
					index++;
					continue;
				}
				Recompute(band, default(Tolerance<bool>));
				band.AttachTo(binding.GetOwner(), false);
				if (!band.IsAnchored() && !band.HasSingleFlaggedEntry() && BandRules.CanMerge(band))
				{
					if (move.Value)
					{
						MoveNode(segment, binding, band);
					}
					else
					{
						index++;
					}
				}
				else
				{
					if (move.Value)
					{
						ShiftNode(segment, binding, index);
					}
					index++;
				}
			}
		}
	}

	/// <summary>
	/// Merges band into its previous band, then recounts and reprocesses the merged band.
	/// </summary>
	public static void MoveNode(LayoutSegment segment, BindingInfo binding, PriceBand band)
	{
		PriceBand previous = band.PreviousNode;
		previous.Merge(band, default(Tolerance<bool>));
		Recompute(previous, default(Tolerance<bool>));
		ChainRules.ReprocessNode(previous, segment);
	}

	/// <summary>
	/// Absorbs the following bands into this one when more than two follow. Exactly two are
	/// absorbed only if this band has a right anchor and the band two places on has a top anchor.
	/// Each pass takes the band at index + 1, which assumes a merge removes the absorbed band so
	/// the next one slides into that slot.
	/// </summary>
	public static void ShiftNode(LayoutSegment segment, BindingInfo binding, int index)
	{
		PriceBand band = (PriceBand)binding.GetBands()[index];
		int following = binding.CountFollowing(index);
		if (following > 2
			|| following == 2 && band.HasRightAnchor() && ((PriceBand)binding.GetBands()[index + 2]).HasTopAnchor())
		{
			for (int i = 0; i < following; i++)
			{
				band.Merge((PriceBand)binding.GetBands()[index + 1], default(Tolerance<bool>));
				Recompute(band, default(Tolerance<bool>));
				ChainRules.ReprocessNode(band, segment);
			}
		}
	}

	/// <summary>
	/// The fields are reset first so counts do not pile up across calls. Each list is sorted just
	/// before the count that walks it.
	/// </summary>
	public static void Recompute(PriceBand band, Tolerance<bool> options)
	{
		band.GetIndex().ResetFields();
		band.SortEndList();
		CountAxes(band, options);
		band.SortStartList();
		CountNeighbours(band, options);
	}

	/// <summary>
	/// For every end-list entry, counts a matching top within 2 (via SetLeft), a matching bottom
	/// within 2 (SetTop) and a matching vertical centre within 3 (SetFlags).
	/// </summary>
	public static void CountAxes(PriceBand band, Tolerance<bool> options)
	{
		ElementList3<object> endList = band.GetEndList();
		for (int i = 0; i < endList.Count; i++)
		{
			RangeNode3 other = (RangeNode3)endList[i];
			bool topAligned = DoubleComparer.AreApproximatelyEqual(band.Top, other.Top, new Tolerance<double>(2d, true));
			bool bottomAligned = DoubleComparer.AreApproximatelyEqual(band.Bottom, other.Bottom, new Tolerance<double>(2d, true));
			bool middleAligned = DoubleComparer.AreApproximatelyEqual(band.GetCenterY(), other.GetCenterY(), new Tolerance<double>(3d, true));
			if (topAligned)
			{
				BoundingBox7 index = band.GetIndex();
				index.SetLeft(index.GetLeft() + 1);
			}
			if (bottomAligned)
			{
				BoundingBox7 index = band.GetIndex();
				index.SetTop(index.GetTop() + 1);
			}
			if (middleAligned)
			{
				BoundingBox7 index = band.GetIndex();
				index.SetFlags(index.GetFlags() + 1);
			}
		}
	}

	/// <summary>
	/// Walks the sorted start list, using only entries bound to the same target as the band. It
	/// tracks a run of entries that overlap horizontally but are separated vertically: three such
	/// entries in a row raise level to 3, and the band's level to at least 3. It also counts right,
	/// left and centre alignments, in the same way as UpdateCounters.
	/// </summary>
	public static void CountNeighbours(PriceBand band, Tolerance<bool> options)
	{
		bool rightsDone = false;
		bool leftsDone = false;
		bool centresDone = false;
		int level = 1;
		RangeNode3 previous = null;
		ElementList3<object> startList = band.GetStartList();
		for (int i = 0; i < startList.Count; i++)
		{
			RangeNode3 current = (RangeNode3)startList[i];
			if (!ReferenceEquals(((PriceBand)current).GetBoundTarget(), band.GetBoundTarget()))
			{
				continue;
			}
			if (previous != null && previous.OverlapWidth(current) > 0d)
			{
				// Any horizontal overlap between consecutive entries marks the band as skipped,
				// whatever the vertical relation.
				band.IsSkipped = true;
				if (previous.OverlapHeight(current) < 0d)
				{
					if (!ReferenceEquals(((PriceBand)current).GetBoundTarget(), ((PriceBand)previous).GetBoundTarget()))
					{
						continue;
					}
					level++;
					if (band.GetLevel() < level)
					{
						band.SetLevel(level);
					}
				}
			}
			else
			{
				// A break in horizontal overlap starts a new run.
				level = 1;
			}
			bool rightAligned = DoubleComparer.AreApproximatelyEqual(band.Right, current.Right, new Tolerance<double>(2.1, true));
			bool leftAligned = DoubleComparer.AreApproximatelyEqual(band.Left, current.Left, new Tolerance<double>(3d, true));
			bool centred = DoubleComparer.AreApproximatelyEqual(band.GetCenterX(), current.GetCenterX(), new Tolerance<double>(2.2, true));
			// When an edge already lines up, a centre match needs the tighter tolerance of 1.5
			// instead of 2.2.
			if (rightAligned || leftAligned)
			{
				centred = DoubleComparer.AreApproximatelyEqual(band.GetCenterX(), current.GetCenterX(), new Tolerance<double>(1.5, true));
			}
			if (!rightsDone)
			{
				if (rightAligned)
				{
					band.GetIndex().SetBottom(band.GetIndex().GetBottom() + 1);
				}
				else if (current.IsLeftOf(band))
				{
					band.GetIndex().SetBottom(0);
				}
				else
				{
					rightsDone = true;
				}
			}
			if (!leftsDone)
			{
				if (leftAligned)
				{
					band.GetIndex().SetRight(band.GetIndex().GetRight() + 1);
				}
				else if (current.IsLeftOf(band))
				{
					band.GetIndex().SetRight(0);
				}
				else
				{
					leftsDone = true;
				}
			}
			if (!centresDone)
			{
				if (centred)
				{
					band.GetIndex().SetDepth(band.GetIndex().GetDepth() + 1);
				}
				else if (current.IsLeftOf(band))
				{
					band.GetIndex().SetDepth(0);
				}
				else
				{
					centresDone = true;
				}
			}
			previous = current;
		}
	}

	/// <summary>
	/// Vertical links are made over the full list before LinkAll removes selected nodes, and the
	/// watchers are attached between the two passes.
	/// </summary>
	public static void RunPasses(LayoutSegment segment)
	{
		LinkPairs(segment);
		segment.AttachWatchers();
		LinkAll(segment);
		segment.AttachHandlers();
	}
}

/// <summary>
/// Holds a target and four integers, with plain accessors and no checks.
/// </summary>
internal sealed class LaneState
{
	private Target target;
	private int depth;
	private int offset;
	private int length;
	private int capacity;

	internal Target GetTarget()
	{
		return target;
	}

	internal void SetTarget(Target value)
	{
		target = value;
	}

	internal int GetDepth()
	{
		return depth;
	}

	internal void SetDepth(int value)
	{
		depth = value;
	}

	internal int GetOffset()
	{
		return offset;
	}

	internal void SetOffset(int value)
	{
		offset = value;
	}

	internal int GetLength()
	{
		return length;
	}

	internal void SetLength(int value)
	{
		length = value;
	}

	internal int GetCapacity()
	{
		return capacity;
	}

	internal void SetCapacity(int value)
	{
		capacity = value;
	}
}

internal sealed class CombinedFilter : Filter2
{
	private Filter2 first;
	private Filter2 second;

	public CombinedFilter(Filter2 first, Filter2 second)
	{
		this.first = first;
		this.second = second;
	}

	/// <summary>
	/// Returns the non-null filter when only one is given, null when both are null, and a combined
	/// filter otherwise.
	/// </summary>
	public static Filter2 Combine(Filter2 first, Filter2 second)
	{
		if (first == null || second == null)
		{
			if (first != null)
			{
				return first;
			}
			return second;
		}
		return new CombinedFilter(first, second);
	}

	/// <summary>
	/// Both filters are always evaluated. A result of 2 from either wins, then 3, and anything else
	/// gives 1. For example, (1, 3) gives 3 and (3, 2) gives 2.
	/// </summary>
	public override short Evaluate(Node3 node)
	{
		short firstResult = first.Evaluate(node);
		short secondResult = second.Evaluate(node);
		if (firstResult == 2 || secondResult == 2)
		{
			return 2;
		}
		if (firstResult == 3 || secondResult == 3)
		{
			return 3;
		}
		return 1;
	}
}

internal sealed class TransformSettings2 : FilterableNode
{
	private Angle scale = new Angle();
	private Axis primary = new Axis(0.0);
	private Axis secondary = new Axis(0.0);

	public TransformSettings2()
	{
	}

	/// <summary>
	/// The setters assign the same scale and axis objects to the copy, and then the filters are
	/// copied over.
	/// </summary>
	public override IStyleBuilder Clone()
	{
		TransformSettings2 copy = new TransformSettings2();
		copy.SetSecondary(GetSecondary());
		copy.SetPrimary(GetPrimary());
		copy.SetScale(GetScale());
		CopyFiltersTo(copy);
		return copy;
	}

	protected override ColorValue6 CreateRoot(IGraphicsFactory3 factory)
	{
		TransformState state = new TransformState();
		// The rotation is ToGradians divided by 360, so a value of 90 gives 0.25.
		state.SetRotation(GetScale().ToGradians() / 360d);
		state.SetPrimaryOffset(GetPrimary().GetValue());
		state.SetSecondaryOffset(GetSecondary().GetValue());
		return state.Build();
	}

	public Axis GetSecondary()
	{
		return secondary;
	}

	public void SetSecondary(Axis value)
	{
		secondary = value;
	}

	public Axis GetPrimary()
	{
		return primary;
	}

	public void SetPrimary(Axis value)
	{
		primary = value;
	}

	public Angle GetScale()
	{
		return scale;
	}

	public void SetScale(Angle value)
	{
		scale = value;
	}
}

/// <summary>
/// Holds the fields of a binary font record and turns them into a StyledFont.
/// </summary>
internal sealed class FontDescriptor2 : IAnimationTimer
{
	private int elapsed;
	private FontStyle style;
	private int height;
	private int width;
	private int weight;
	private bool italic;
	private bool underline;
	private bool strikeout;
	private int charset;
	private string faceName;

	internal FontDescriptor2()
	{
		height = 0;
		width = 0;
		weight = 0;
		style = FontStyle.Regular;
		italic = false;
		underline = false;
		strikeout = false;
		faceName = StringTable5.Lookup(-844734840);
	}

	/// <summary>
	/// Legacy layout: five 16-bit values, of which the first, third and fifth are kept as height,
	/// width and weight, then three flags, a charset byte, four ignored bytes and a 32-byte face
	/// name. The charset is read before the name so that GetEncoding uses it to decode the name.
	/// </summary>
	internal void ReadLegacyHeader(LegacyReader reader)
	{
		height = reader.ReadInt16();
		reader.ReadInt16();
		width = reader.ReadInt16();
		reader.ReadInt16();
		weight = reader.ReadInt16();
		italic = reader.ReadBoolean();
		underline = reader.ReadBoolean();
		strikeout = reader.ReadBoolean();
		charset = reader.ReadByte();
		reader.ReadByte();
		reader.ReadByte();
		reader.ReadByte();
		reader.ReadByte();
		faceName = PrivateUseCharacters.NormalizeName(reader.ReadFixedString(32, GetEncoding()));
		AdjustFaceName();
	}

	/// <summary>
	/// Same record with a leading 32-bit elapsed value and 32-bit numbers. The face name is read
	/// without the charset encoding.
	/// </summary>
	internal void ReadHeader(BinaryReader2 reader)
	{
		elapsed = reader.ReadInt32();
		height = reader.ReadInt32();
		reader.ReadInt32();
		width = reader.ReadInt32();
		reader.ReadInt32();
		weight = reader.ReadInt32();
		italic = reader.ReadBoolean();
		underline = reader.ReadBoolean();
		strikeout = reader.ReadBoolean();
		charset = reader.ReadByte();
		reader.ReadByte();
		reader.ReadByte();
		reader.ReadByte();
		reader.ReadByte();
		faceName = PrivateUseCharacters.NormalizeName(reader.ReadFixedString(32));
		AdjustFaceName();
	}

	internal StyledFont CreateFont()
	{
		FontFactory factory = FontFactory.GetDefault();
		// The fourth argument is the same table entry the constructor uses as the default face
		// name.
		return factory.CreateFont(faceName, GetSize(), GetStyle(), StringTable5.Lookup(-844734840));
	}

	/// <summary>
	/// A non-regular style is returned as is. Otherwise, the style is built from the flags and
	/// stored, so that a weight of 700 with italic gives Bold | Italic on this and every later
	/// call.
	/// </summary>
	private FontStyle GetStyle()
	{
		if (style != FontStyle.Regular)
		{
			return style;
		}
		if (weight >= 700)
		{
			style |= FontStyle.Bold;
		}
		if (italic)
		{
			style |= FontStyle.Italic;
		}
		if (underline)
		{
			style |= FontStyle.Underline;
		}
		if (strikeout)
		{
			style |= FontStyle.Strikeout;
		}
		return style;
	}

	/// <summary>
	/// A height of 0 maps to 12, and a negative height is used by its size, so -16 gives 16.
	/// </summary>
	private float GetSize()
	{
		if (height == 0)
		{
			return 12f;
		}
		return Math.Abs(height);
	}

	ObjectKind IAnimationTimer.GetTimeline()
	{
		return ObjectKind.Font;
	}

	public int GetElapsed()
	{
		return elapsed;
	}

	public void SetElapsed(int value)
	{
		elapsed = value;
	}

	internal Encoding GetEncoding()
	{
		// The charset is mapped to a code page, with 1252 as the second argument.
		int codePage = CodePageTable.MapCodePage(GetCharset(), 1252);
		return Encoding.GetEncoding(codePage);
	}

	internal float GetWidth()
	{
		// Stored in tenths, so 125 gives 12.5.
		return width / 10f;
	}

	internal string GetFaceName()
	{
		return faceName;
	}

	internal void SetFaceName(string value)
	{
		faceName = value;
	}

	internal int GetCharset()
	{
		return charset;
	}

	private void AdjustFaceName()
	{
		// Names with the looked-up prefix lose exactly one leading character, and their height
		// shrinks to 80 percent with rounding, so 20 becomes 16.
		if (faceName.StartsWith(StringTable5.Lookup(-844754329)))
		{
			height = (int)Math.Round(height * 0.8);
			faceName = faceName.Substring(1, faceName.Length - 1);
		}
	}
}
