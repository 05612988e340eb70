/*
 * Splits each route group's ordered words into a chain of chart nodes (stops), then runs the later
 * layout passes over those stops. ProcessAll drives AssignGroups for every group, and AssignGroups
 * starts a new node at a word only when CanLinkPair and its helper vetoes agree across the node.
 * Repeated-pattern, stable-spacing and boundary checks keep a word in its current node. Each new
 * node is linked to the previous stop through Parent, Child and the offsets. ProcessCollections,
 * CountPendingChunks, ReleaseAll and ResolveLinks then walk the stops that AssignGroups built, so
 * they do nothing for a group until it has been assigned.
 */
using System;

internal sealed class HitGrouper : DynamicMemberBase
{
	/// <summary>
	/// Multiplier on a group's own height, used by IsOutOfBounds to decide whether the gaps to the
	/// neighbouring groups are large; it is public and mutable, so changing it affects every later
	/// call.
	/// </summary>
	public static int DistanceFactor;

	static HitGrouper()
	{
		DistanceFactor = 1;
	}

	public HitGrouper()
	{
		ResetInstance(this);
	}

	protected static void ResetInstance(HitGrouper instance)
	{
	}

	/// <summary>
	/// True only for a non-null node holding exactly one item whose text Owner2.IsKnownTerm
	/// accepts; a null node or a node with zero or several items gives false.
	/// </summary>
	public static bool IsIsolatedSingleHit(ChartNode node)
	{
		if (node == null)
		{
			return false;
		}
		if (node.Items.Count != 1)
		{
			return false;
		}
		return Owner2.IsKnownTerm(((WordBox)node.Items[0]).GetText());
	}

	/// <summary>
	/// Every non-synthetic item in the node must pass CanLinkPair with the word; synthetic items
	/// are skipped, so an empty or all-synthetic node returns true.
	/// </summary>
	public static bool IsCompatibleWithAll(WordBox word, ChartNode node)
	{
		int index = 0;
		DynamicArray<object> items = node.Items;
		while (index < items.Count)
		{
			WordBox item = (WordBox)items[index];
			index++;
			if (!item.IsSynthetic)
			{
				if (!CanLinkPair(word, item))
				{
					return false;
				}
			}
		}
		return true;
	}

	/// <summary>
	/// Both boxes must be narrow (width at most twice height, or blank) and the caller must flag
	/// them as nearby; otherwise the result is false. With a preceding box, matching right gaps or
	/// a gap under a quarter of the average width without overlap gives true. Left gaps within 3%
	/// also give true, except when the second box is a single-character label and the first has
	/// punctuation.
	/// </summary>
	public static bool IsRapidRepeat(WordBox first, WordBox second, double distance, bool isNearby)
	{
		bool bothNarrow = (second.Width() <= second.Height() * 2.0 || second.IsBlank())
			&& (first.Width() <= first.Height() * 2.0 || first.IsBlank());
		if (bothNarrow && isNearby)
		{
			if (!first.HasNoPrevious())
			{
				if (HasSimilarSpacing(second, first) || (distance < first.GetAverageWidth() / 4.0 && !second.OverlapsNode(first)))
				{
					return true;
				}
			}
			if (PixelMath.IsWithinPercent(second.LeftGap, first.LeftGap, 3.0))
			{
				if (!LabelPlacer2.IsSingleCharacterLabel(second) || first.GetCountIndex().GetPunctuationCount() <= 0)
				{
					return true;
				}
			}
		}
		return false;
	}

	public static bool CanLinkPair(WordBox first, WordBox second)
	{
		// CombinedHeight serves as the gap between the boxes throughout. With an average width of
		// 10, a gap of 20 is nearby (under 23) but neither close (15) nor very close (5).
		double distance = first.CombinedHeight(second);
		bool veryClose = distance < first.GetAverageWidth() * 0.5;
		bool close = distance < first.GetAverageWidth() * 1.5;
		bool nearby = distance < first.GetAverageWidth() * 2.3;
		// A first box starting with any of these characters never links.
		if (first.GetFirstCharacter() == StringDecoder2.GetString(1580704161)
			|| first.GetFirstCharacter() == StringDecoder2.GetString(1580709332)
			|| TextUtilities.IsSpecialMarker(first.GetFirstCharacter())
			|| first.GetFirstCharacter() == StringDecoder2.GetString(1580706436))
		{
			return false;
		}
		// The only early true: a single-character label alone in its node links when it is nearby
		// but not very close, before any veto below runs.
		if (nearby && !veryClose && second.OwnerNode.Items.Count == 1 && LabelPlacer2.IsSingleCharacterLabel(second))
		{
			return true;
		}
		if (close)
		{
			if (TextUtilities.IsSpecialToken(first.GetFirstCharacter()) || TextUtilities.IsSpecialMarker(second.GetLastCharacter()))
			{
				return false;
			}
		}
		if (veryClose && TextUtilities.IsEqualToMarker(second.GetLastCharacter()))
		{
			return false;
		}
		if (IsIsolatedSingleHit(second.OwnerNode) && Owner2.IsTerminator(first.GetText()))
		{
			return false;
		}
		if (IsSimpleNeighbour(first, second, distance))
		{
			return false;
		}
		if (IsHorizontalPair(first, second, distance))
		{
			return false;
		}
		if (IsRapidRepeat(first, second, distance, nearby))
		{
			return false;
		}
		if (first.GetIsSelected())
		{
			return false;
		}
		// The larger average width of the two boxes scales the later spacing tests.
		double maxWidth = Math.Max(first.GetAverageWidth(), second.GetAverageWidth());
		if (PixelMath.IsWithinPercent(second.OwnerNode.GetMinSpacing(), distance, 3.0))
		{
			return false;
		}
		if (ShouldBreakLink(first, second, distance, maxWidth))
		{
			return false;
		}
		// Lowercase-led first boxes: a capitalized or mostly lowercase second box that sits close
		// and overlaps is treated as continuing text. If the letter count is zero, the ratio is
		// NaN or infinity, and the 0.3 test fails.
		if (first.GetCountIndex().IsLowerCase() && first.GetCountIndex().GetUpperCount() < 2)
		{
			if (second.GetCountIndex().IsCapitalized() && second.EndsWithSeparator() && nearby)
			{
				return false;
			}
			if (second.GetCountIndex().IsCapitalized()
				|| ((double)second.GetCountIndex().GetCapitalCount() / (double)second.GetCountIndex().GetLetterCount() <= 0.3
					&& (second.Above == null || second.Above.XMin >= second.XMin)))
			{
				// Stays -1 when there is no next box, and -1 always satisfies the "at most a third
				// of maxWidth" test below. For example, with maxWidth 10 the gap checks then
				// reduce to distance and height.
				double nextDistance = -1.0;
				if (first.Next != null)
				{
					nextDistance = first.CombinedHeight(first.Next);
				}
				double indent = 0.0;
				if (second.GetIsFirstInLine())
				{
					// A box that starts a line gets a quarter-width indent allowance subtracted
					// from the distance limit.
					indent = second.GetAverageWidth() / 4.0;
				}
				if (distance < maxWidth - indent && first.OverlapWidth(second) > 1.0)
				{
					if (nextDistance >= maxWidth * 2.2 || nextDistance <= maxWidth / 3.0 || distance <= maxWidth / 3.0 || PixelMath.IsWithinPercent(distance, nextDistance, 25.0))
					{
						if (PixelMath.IsWithinPercent(second.Height(), first.Height(), 50.0))
						{
							return false;
						}
					}
				}
			}
		}
		// The arguments are swapped here and in IsWithinLinkRange, so those checks look at the
		// pair from the second box's side.
		if (close && SegmentLinker.CanLinkPrimary(second, first))
		{
			return false;
		}
		if (IsWithinLinkRange(second, first, distance))
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Needs the first box to end in a numeric character and the second to pass
	/// HasConsistentSuffix. The gap must then be within 20% of the larger average width, or within
	/// 40% when either text contains the given string.
	/// </summary>
	public static bool IsWithinLinkRange(WordBox first, WordBox second, double distance)
	{
		if (!TextUtilities.IsNumericString(first.GetLastCharacter()))
		{
			return false;
		}
		if (!HasConsistentSuffix(second, 0))
		{
			return false;
		}
		double maxWidth = Math.Max(second.GetAverageWidth(), first.GetAverageWidth());
		if (StringFunctions.IndexOfTextFrom(second.GetText(), StringDecoder2.GetString(1580726572), default(OptionalValue<int>)) > -1
			|| StringFunctions.IndexOfTextFrom(first.GetText(), StringDecoder2.GetString(1580726572), default(OptionalValue<int>)) > -1)
		{
			return PixelMath.IsWithinPercent(maxWidth, distance, 40.0);
		}
		return PixelMath.IsWithinPercent(maxWidth, distance, 20.0);
	}

	/// <summary>
	/// Reads leading characters, continuing into following boxes. Positions that combine with the
	/// offset to 0–2 must be digits, and combined position 3 must be a non-digit. "12" followed
	/// closely by "3a" passes: the recursion uses offset 2, so '3' is position 2 and 'a' is
	/// position 3. "12" alone fails, and "123" alone passes.
	/// </summary>
	public static bool HasConsistentSuffix(WordBox word, int offset)
	{
		int limit = 4 - offset;
		int length = word.GetText().Length;
		if (length < limit)
		{
			limit = length;
		}
		int index = 0;
		while (index < limit)
		{
			int position = index++;
			bool isDigit = TextUtilities.IsDigit(StringFunctions.CharAtOptional(word.GetText(), position).Value);
			if (offset + position == 3)
			{
				return !isDigit;
			}
			if (!isDigit)
			{
				return false;
			}
		}
		// A text shorter than four combined characters continues into the next box only when that
		// box is closer than a third of the average width.
		if (length + offset < 4)
		{
			if (word.Next != null && word.CombinedHeight(word.Next) < word.GetAverageWidth() / 3.0)
			{
				return HasConsistentSuffix(word.Next, offset + length);
			}
			if (offset + length < 3)
			{
				return false;
			}
		}
		return true;
	}

	public static bool HasSimilarSpacing(WordBox first, WordBox second)
	{
		return PixelMath.IsWithinPercent(first.RightGap, second.RightGap, 3.0);
	}

	/// <summary>
	/// Decides whether the group's words are evenly spaced enough to stay in one node. A
	/// single-character label can only lead a one-word group. Any neighbour pair more than three
	/// average widths apart, or a close pair with punctuation or a preceding capital, fails.
	/// </summary>
	public static bool IsStableSequence(RouteGroup group)
	{
		double maxGap = 0.0;
		int maxGapCount = 0;
		double gapSum = 0.0;
		int gapCount = 0;
		double maxWidth = 0.0;
		WordBox previous = null;
		if (LabelPlacer2.IsSingleCharacterLabel((WordBox)group.Items[0]))
		{
			if (group.Items.Count > 1)
			{
				return false;
			}
		}
		double gap = 0.0;
		int index = 0;
		DynamicArray<object> items = group.Items;
		while (index < items.Count)
		{
			WordBox word = (WordBox)items[index];
			index++;
			if (previous != null)
			{
				gap = word.CombinedHeight(previous);
				// Tracks the largest gap and how many gaps approximately equal it. Gaps 2, 2 and
				// 10 end with maxGap 10 and a count of 1.
				if (PixelMath.AreApproximatelyEqual(gap, maxGap, default(OptionalValue<double>)))
				{
					maxGapCount++;
				}
				else if (gap > maxGap)
				{
					maxGap = gap;
					maxGapCount = 1;
				}
				maxWidth = Math.Max(maxWidth, word.GetAverageWidth());
				// Gaps over a quarter width, plus each space counted at one average width, feed
				// the average of the ordinary gaps.
				if (gap > word.GetAverageWidth() / 4.0)
				{
					gapSum += gap;
					gapCount++;
				}
				gapCount += word.SpaceCount;
				gapSum += word.SpaceCount * word.GetAverageWidth();
				double limit = Math.Max(word.GetAverageWidth(), previous.GetAverageWidth()) * 3.0;
				if (word.CombinedHeight(previous) < limit)
				{
					if (word.GetCountIndex().GetPunctuationCount() > 0 || previous.GetCountIndex().GetCapitalCount() > 0)
					{
						return false;
					}
				}
				else
				{
					return false;
				}
			}
			previous = word;
		}
		// With gaps 2, 2 and 10, no spaces and a width of 4, the other gaps average 2; doubled
		// that is 4, which is below 10, so a positive LeadDistance rejects the group.
		if (gapCount > maxGapCount && (gapSum - maxGap * maxGapCount) / (gapCount - maxGapCount) * 2.0 < maxGap && group.LeadDistance > 0.0)
		{
			return false;
		}
		if (maxGap < maxWidth * 2.0)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Interior positions only. True when the gaps on both sides agree within 5%, are under three
	/// average widths, and the word's text equals the given string.
	/// </summary>
	public static bool IsRepeatedSpike(int index, RouteGroup group)
	{
		if (index == 0 || index == group.Items.Count - 1)
		{
			return false;
		}
		WordBox current = (WordBox)group.Items[index];
		WordBox previous = (WordBox)group.Items[index - 1];
		WordBox next = (WordBox)group.Items[index + 1];
		if (PixelMath.IsWithinPercent(current.CombinedHeight(previous), current.CombinedHeight(next), 5.0))
		{
			if (current.CombinedHeight(previous) < current.GetAverageWidth() * 3.0 && current.GetText() == StringDecoder2.GetString(1580698598))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Counts the consecutive items after start with identical text, each under four average widths
	/// from its predecessor; the start item itself is not counted. For example, matches at 3, 4 and
	/// 5 after a start of 2 give 3.
	/// </summary>
	public static int CountRepeatedRun(string text, int start, RouteGroup group)
	{
		int count = 0;
		int index = start + 1;
		while (index < group.Items.Count)
		{
			if (!(((WordBox)group.Items[index]).GetText() == text)
				|| !(((WordBox)group.Items[index - 1]).CombinedHeight((WordBox)group.Items[index]) < ((WordBox)group.Items[index]).GetAverageWidth() * 4.0))
			{
				break;
			}
			count++;
			index++;
		}
		return count;
	}

	/// <summary>
	/// Interior positions only, within ten average widths of the previous word. This is either
	/// three special tokens with exactly equal gaps, or three consecutive words equal to the given
	/// string, which needs two items after index.
	/// </summary>
	public static bool IsAlternatingPattern(int index, RouteGroup group)
	{
		if (index == 0 || index == group.Items.Count - 1)
		{
			return false;
		}
		WordBox current = (WordBox)group.Items[index];
		WordBox previous = (WordBox)group.Items[index - 1];
		WordBox next = (WordBox)group.Items[index + 1];
		if (current.CombinedHeight(previous) < current.GetAverageWidth() * 10.0)
		{
			if (TextUtilities.IsSpecialToken(previous.GetText()))
			{
				if (current.CombinedHeight(previous) == current.CombinedHeight(next) && TextUtilities.IsSpecialToken(current.GetText()) && TextUtilities.IsSpecialToken(next.GetText()))
				{
					return true;
				}
			}
			else if (index < group.Items.Count - 2
				&& current.GetText() == StringDecoder2.GetString(1580704052)
				&& next.GetText() == StringDecoder2.GetString(1580704052)
				&& ((WordBox)group.Items[index + 2]).GetText() == StringDecoder2.GetString(1580704052))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// True for a word that ends level with a labelled-free node close by, when that node has an
	/// upper spacer and its layout holds more than one stop.
	/// </summary>
	public static bool IsBoundaryCandidate(WordBox word, ChartNode node)
	{
		if (!node.HasUpperSpacer())
		{
			return false;
		}
		if (node.GetLayout().GetStops().Count <= 1)
		{
			return false;
		}
		if (LabelPlacer2.IsLabelable(node))
		{
			return false;
		}
		if (node.CombinedHeight(word) < word.GetAverageWidth() * 3.0)
		{
			if (PixelMath.AreApproximatelyEqual(node.YMax, word.YMax, default(OptionalValue<double>)))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Starts with an empty node anchored to a left edge at x 0 and a right edge at page.Offset.
	/// Every word starts out as a candidate for a new node, and the rules below may keep it in the
	/// current node.
	/// </summary>
	public static void AssignGroups(PageLayout5 page, RouteGroup group)
	{
		ChartNode node;
		WordBox word;
		bool startsNewNode;
		WordBox previous;
		int position;
		DynamicArray<object> crossings;
		IntervalNode rightEdge;
		IntervalNode leftEdge = new IntervalNode();
		leftEdge.XMax = 0.0;
		leftEdge.XMin = 0.0;
		rightEdge = new IntervalNode();
		rightEdge.XMax = page.Offset;
		rightEdge.XMin = page.Offset;
		startsNewNode = false;
		node = new ChartNode();
		bool inPattern;
		// Computed once before the loop; a stable group keeps every crossing-free word in the
		// current node.
		bool isStable = IsStableSequence(group);
		previous = null;
		position = 0;
		crossings = new DynamicArray<object>();
		inPattern = false;
		int index = 0;
		DynamicArray<object> items = group.Items;
		while (index < items.Count)
		{
			word = (WordBox)items[index];
			index++;
			// Trimmed or blanked words are skipped without advancing position, so position counts
			// only the words that were assigned.
			if (!TrimRepeatedSegment(group, word, position))
			{
				startsNewNode = true;
				previous = null;
				// isLast compares against the current item count, which TrimRepeatedSegment may
				// have shrunk.
				bool isLast = position == group.Items.Count - 1;
				// The first word always joins the initial node, which is added as the first stop.
				// Its crossings come from the left edge, and previous stays null, which the
				// short-circuits below rely on.
				if (position == 0)
				{
					group.AddStop(node);
					startsNewNode = false;
					leftEdge.YMin = word.YMin;
					leftEdge.YMax = word.YMax;
					crossings = node.ResolveSegment(word, leftEdge, group.RouteSettings.Style);
				}
				else
				{
					previous = (WordBox)group.Items[position - 1];
					crossings = group.RouteSettings.Style.FindCrossings(previous, word, true);
				}
				if (startsNewNode)
				{
					// Synthetic, inserted or clamped boxes stay with the current node only when
					// they overlap the previous word vertically by more than 20%.
					if (word.IsSynthetic || previous.IsSynthetic || previous.IsInserted || previous.ClampSize)
					{
						if (word.OverlapHeightPercent(previous) > 20.0)
						{
							startsNewNode = false;
						}
					}
					else if (crossings.Count > 0)
					{
						// When crossings exist between the previous word and this one, the current
						// node's secondary range takes their minimum and the word opens a new
						// node.
						node.SetSecondaryRange(TrajectoryMerger.FindMinimum(crossings));
					}
					else
					{
						// Inside a pattern the word stays; the pattern ends at the first position
						// where IsAlternatingPattern fails.
						if (inPattern)
						{
							startsNewNode = false;
							if (!IsAlternatingPattern(position, group))
							{
								inPattern = false;
							}
						}
						if (startsNewNode)
						{
							if (isStable)
							{
								startsNewNode = false;
							}
							else
							{
								// A new node starts only if the word can link with every word
								// already in the node.
								startsNewNode = IsCompatibleWithAll(word, node);
							}
							// A repeated spike or alternating pattern keeps the word and marks the
							// following words as in the pattern.
							if (IsRepeatedSpike(position, group) || IsAlternatingPattern(position, group))
							{
								startsNewNode = false;
								inPattern = true;
							}
						}
					}
				}
				// Without crossings, a boundary candidate or a word separated from an ordinary
				// previous word stays in the current node.
				if (crossings.Count == 0)
				{
					if (startsNewNode && IsBoundaryCandidate(word, node))
					{
						startsNewNode = false;
					}
					if (startsNewNode && word.IsSeparatedFrom(previous) && !word.IsSynthetic && !word.IsInserted && !previous.ClampSize)
					{
						startsNewNode = false;
					}
				}
				if (startsNewNode)
				{
					node = new ChartNode();
					node.AddNode(word);
					if (crossings.Count > 0)
					{
						node.LeftSettings = new DisplaySettings();
						object maximum = TrajectoryMerger.FindMaximum(crossings);
						node.LeftSettings.MinValue = StringOps.GetNumberMember(maximum, StringDecoder2.GetString(1581166661), 847852583, true);
						node.LeftSettings.Label = StringOps.AsString(StringOps.GetMember(maximum, StringDecoder2.GetString(1580696711), 1247572323, true));
					}
					// AddStop returns the new stop count, so the element at count - 2 is the stop
					// added just before this node.
					int stopCount = group.AddStop(node);
					// Links parent and child both ways. The parent's next offset is the span from
					// its left edge to this node's right edge, and this node copies it as its
					// previous offset.
					node.Parent = (ChartNode)group.GetStops()[stopCount - 2];
					node.Parent.SetNextOffset(node.XMax - node.Parent.XMin);
					node.Parent.Child = node;
					node.SetPreviousOffset(node.Parent.GetNextOffset());
				}
				else
				{
					node.AddNode(word);
				}
				// The last word also resolves the node against the right edge at page.Offset, and
				// the nearest right crossing sets RightSettings and the node spacing.
				if (isLast)
				{
					rightEdge.YMin = word.YMin;
					rightEdge.YMax = word.YMax;
					crossings = LayoutSolver.SolveRightEdge(node, rightEdge, group.RouteSettings.Style, page.Offset);
					DynamicArray<object> rightCrossings = group.RouteSettings.Style.FindCrossings(word, rightEdge, false);
					if (rightCrossings.Count > 0)
					{
						node.RightSettings = new DisplaySettings();
						object minimum = TrajectoryMerger.FindMinimum(rightCrossings);
						node.RightSettings.MinValue = StringOps.GetNumberMember(minimum, StringDecoder2.GetString(1581166661), 847852583, true);
						node.RightSettings.Label = StringOps.AsString(StringOps.GetMember(minimum, StringDecoder2.GetString(1580696711), 1247572323, true));
						node.SetSpacing(node.RightSettings.MinValue - node.XMin);
					}
				}
				// For clamped words, the word's four annotation settings overwrite any left or
				// right settings computed above.
				if (word.ClampSize)
				{
					CopyAnnotations(node, word);
				}
				position++;
			}
		}
	}

	public static void CopyAnnotations(ChartNode node, WordBox word)
	{
		node.LeftSettings = word.LeftSettings;
		node.RightSettings = word.RightSettings;
		node.TopSettings = word.TopSettings;
		node.BottomSettings = word.BottomSettings;
	}

	/// <summary>
	/// Counts as out of bounds only when every existing neighbour group is farther than
	/// DistanceFactor times its height; a group with no neighbours always counts.
	/// </summary>
	public static bool IsOutOfBounds(RouteGroup group)
	{
		if (group.NextGroup != null)
		{
			if (!(group.CombinedSpanEnd(group.NextGroup) > DistanceFactor * group.Height()))
			{
				return false;
			}
		}
		if (group.PreviousGroup != null)
		{
			return group.CombinedSpanEnd(group.PreviousGroup) > DistanceFactor * group.Height();
		}
		return true;
	}

	/// <summary>
	/// Returns true when the word must be skipped. Out-of-bounds groups are never trimmed. A run of
	/// more than seven repeats of either marker is removed from the item list, and a uniform-run
	/// text is blanked.
	/// </summary>
	public static bool TrimRepeatedSegment(RouteGroup group, WordBox word, int position)
	{
		if (IsOutOfBounds(group))
		{
			return false;
		}
		if (word.GetText() == StringDecoder2.GetString(1580698598) || word.GetText() == StringDecoder2.GetString(1580704052))
		{
			int runLength = CountRepeatedRun(word.GetText(), position, group);
			if (runLength > 7)
			{
				// Removes runLength items starting at position, shrinking the list the
				// AssignGroups loop is reading.
				group.Items.RemoveRange(position, runLength);
				return true;
			}
		}
		if (TextUtilities.IsUniformRun(word.GetText()))
		{
			word.SetText(string.Empty);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Applies only when the first box has a following box and contains letters; otherwise it never
	/// breaks.
	/// </summary>
	public static bool ShouldBreakLink(WordBox first, WordBox second, double distance, double maxWidth)
	{
		if (first.Next != null && first.GetCountIndex().HasLetters())
		{
			double nextDistance = first.CombinedHeight(first.Next);
			if (second.GetCountIndex().IsCapitalized())
			{
				// A lowercase box running into a capitalized one mid-line, with a tight next gap,
				// breaks when either box has spaces and the distance is within 1.3 of that box's
				// average width.
				if (first.GetCountIndex().IsLowerCase() && !second.GetIsFirstInLine() && !first.GetEndsSentence() && nextDistance < 2.0)
				{
					if (first.SpaceCount > 0 && first.GetAverageWidth() * 1.3 >= distance)
					{
						return true;
					}
					if (second.SpaceCount > 0 && second.GetAverageWidth() * 1.3 >= distance)
					{
						return true;
					}
				}
			}
			// A gap smaller than the minimum spacing already in the second box's node also breaks
			// the link.
			if (second.OwnerNode.GetMinSpacing() > distance)
			{
				return true;
			}
			if (PixelMath.IsWithinPercent(nextDistance, distance, 2.0) && distance <= first.Width() && distance < maxWidth * 3.0)
			{
				return true;
			}
			if (PixelMath.IsWithinPercent(distance, first.GetAverageWidth(), 2.0)
				&& PixelMath.IsWithinPercent(distance, first.LeftGap, 40.0)
				&& PixelMath.IsWithinPercent(distance, first.RightGap, 40.0))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Gaps under 0.73 of the average width, or under 3.6 absolutely, with more than one unit of
	/// horizontal overlap count as neighbours. This holds when the first box is blank or narrow, or
	/// the second is blank and capitalized or has the same text.
	/// </summary>
	public static bool IsSimpleNeighbour(WordBox first, WordBox second, double distance)
	{
		if (distance < first.GetAverageWidth() * 0.73 || distance < 3.6)
		{
			if (first.OverlapWidth(second) > 1.0)
			{
				if (first.IsBlank())
				{
					return true;
				}
				if (first.Width() <= first.Height() * 2.0)
				{
					return true;
				}
				if (second.IsBlank())
				{
					if (second.GetCountIndex().IsCapitalized() || first.GetText() == second.GetText())
					{
						return true;
					}
				}
			}
		}
		return false;
	}

	/// <summary>
	/// The grouping, label placement and solving pass, bracketed by a profiling section.
	/// </summary>
	public static void ProcessCollections(GridLayout3 layout)
	{
		Profiler2.StartProfile(StringDecoder2.GetString(1579381881));
		int index = 0;
		DynamicArray<object> groups = layout.Groups;
		while (index < groups.Count)
		{
			RouteGroup group = (RouteGroup)groups[index];
			index++;
			ProcessSequence(group);
		}
		Profiler2.StopProfile();
	}

	public static void ProcessSequence(RouteGroup group)
	{
		int index = 0;
		DynamicArray<object> stops = group.GetStops();
		while (index < stops.Count)
		{
			ChartNode stop = (ChartNode)stops[index];
			index++;
			ResetCluster(stop, group.RouteSettings);
			// Padding shrinks to the smallest bar count among the group's stops.
			group.Padding = PixelMath.Min(group.Padding, stop.Bars.Count);
		}
	}

	/// <summary>
	/// Only refreshes gaps; stops that are group heads, or that have a single open node, leave
	/// Padding untouched.
	/// </summary>
	public static void CountPendingChunks(RouteGroup group)
	{
		int index = 0;
		DynamicArray<object> stops = group.GetStops();
		while (index < stops.Count)
		{
			ChartNode stop = (ChartNode)stops[index];
			index++;
			RefreshAnchor(stop);
			if (!stop.IsGroupHead)
			{
				if (!stop.HasSingleOpenNode())
				{
					group.Padding = PixelMath.Min(group.Padding, stop.Bars.Count);
				}
			}
		}
	}

	/// <summary>
	/// A null layout falls back to the node's own layout settings. Lines are grouped before labels
	/// are placed, and the solver then runs on the result.
	/// </summary>
	public static void ResetCluster(ChartNode node, GridLayout3 layout)
	{
		if (layout == null)
		{
			layout = node.GetLayout().RouteSettings;
		}
		LineGrouper.GroupLines(node);
		LabelPlacer.PlaceAllLabels(node, layout.Style);
		LayoutSolver.ResetAndSolve(node);
		node.UpdateGap(node.HasGap());
	}

	public static void RefreshAnchor(ChartNode node)
	{
		node.UpdateGap(node.HasGap());
	}

	/// <summary>
	/// Re-solves every stop of every group without regrouping lines or placing labels again.
	/// </summary>
	public static void ReleaseAll(GridLayout3 layout)
	{
		Profiler2.StartProfile(StringDecoder2.GetString(1579381762));
		int groupIndex = 0;
		DynamicArray<object> groups = layout.Groups;
		while (groupIndex < groups.Count)
		{
			RouteGroup group = (RouteGroup)groups[groupIndex];
			groupIndex++;
			int stopIndex = 0;
			DynamicArray<object> stops = group.GetStops();
			while (stopIndex < stops.Count)
			{
				ChartNode stop = (ChartNode)stops[stopIndex];
				stopIndex++;
				LayoutSolver.ResetAndSolve(stop);
			}
		}
		Profiler2.StopProfile();
	}

	public static void ResolveLinks(GridLayout3 layout)
	{
		int groupIndex = 0;
		DynamicArray<object> groups = layout.Groups;
		while (groupIndex < groups.Count)
		{
			RouteGroup group = (RouteGroup)groups[groupIndex];
			groupIndex++;
			int stopIndex = 0;
			DynamicArray<object> stops = group.GetStops();
			while (stopIndex < stops.Count)
			{
				ChartNode stop = (ChartNode)stops[stopIndex];
				stopIndex++;
				int entryIndex = 0;
				DynamicArray<object> entries = stop.Entries;
				while (entryIndex < entries.Count)
				{
					Cluster cluster = (Cluster)entries[entryIndex];
					entryIndex++;
					if (cluster.HasLabelledItem)
					{
						int labelIndex = 0;
						DynamicArray<object> labelGroups = cluster.LabelGroups;
						while (labelIndex < labelGroups.Count)
						{
							LabelGroup labelGroup = (LabelGroup)labelGroups[labelIndex];
							labelIndex++;
							// Items is replaced by the list that CloneItems returns before any
							// text is reversed, so the reversal below works on that returned list.
							labelGroup.Items = labelGroup.CloneItems();
							int wordIndex = 0;
							DynamicArray<object> words = labelGroup.Items;
							while (wordIndex < words.Count)
							{
								WordBox word = (WordBox)words[wordIndex];
								wordIndex++;
								if (word.IsRightToLeft)
								{
									word.SetText(TextUtilities.ReverseString(word.GetText()));
								}
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Boxes starting or ending with the given character never pair. Otherwise this is the same
	/// word, closer than one unit and overlapping by more than one unit.
	/// </summary>
	public static bool IsHorizontalPair(WordBox first, WordBox second, double distance)
	{
		if (first.GetFirstCharacter() == StringDecoder2.GetString(1580706615) || second.GetLastCharacter() == StringDecoder2.GetString(1580706615))
		{
			return false;
		}
		if (distance < 1.0)
		{
			if (first.IsSameWordAs(second) && first.OverlapWidth(second) > 1.0)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Attaches each group's handler before assigning its words to stops.
	/// </summary>
	public static void ProcessAll(PageLayout5 page, GridLayout3 layout)
	{
		Profiler2.StartProfile(StringDecoder2.GetString(1579381821));
		int index = 0;
		while (index < layout.Groups.Count)
		{
			RouteGroup group = (RouteGroup)layout.Groups[index];
			group.AttachHandler();
			AssignGroups(page, group);
			// A group left with no stops is removed, and index is not advanced, so the following
			// group, now at this index, is processed next.
			if (group.GetStops().Count == 0)
			{
				layout.Groups.Remove(group);
			}
			else
			{
				index++;
			}
		}
		Profiler2.StopProfile();
	}
}
