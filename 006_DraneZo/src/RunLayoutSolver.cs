/// <summary>
/// Decides which route groups in a command are anchored single-stop groups and which fold into the
/// group before them, then builds label clusters for each stop and sets floors and bottoms.
/// MergeGroups drives the flow. It walks the groups and calls TryAnchorGroup, which may also anchor
/// the next group and assign a line style. It then joins a group into its predecessor when
/// ContinuesLine or ClassifyMerge allow it, and afterwards calls BuildClusters on the stops.
/// BuildClusters folds consecutive bars that ContinuesLine accepts and ends with FinishNode.
/// ContinuesLine is a geometric and letter-case heuristic that writes current.Offset and may set
/// current.IsLocked as side effects.
/// </summary>
internal sealed class RunLayoutSolver : DynamicMemberBase {
	public RunLayoutSolver() {
		Initialize(this);
	}
	/// <summary>
	/// The body is empty, so construction does nothing beyond the base constructor.
	/// </summary>
	protected static void Initialize(RunLayoutSolver solver) {
	}
	/// <summary>
	/// Anchors the command's only group when it has exactly one stop, and that stop has no lower
	/// spacer or the spacer edge plus 5 exceeds the owner body's XMin. For example, edge 100 with
	/// XMin 104 anchors (105 &gt; 104); XMin 106 does not.
	/// </summary>
	public static bool TryAnchorSingleGroup(Command command) {
		if (command.Groups.Count == 1 && ((RouteGroup)command.Groups[0]).GetStops().Count == 1) {
			if (!command.GetFirstGroup().GetFirstStop().HasLowerSpacer() || command.GetFirstGroup().GetFirstStop().LowerSpacer.Edge + 5d > command.Layout.GetOwner().Body.XMin) {
				command.GetFirstGroup().IsAnchored = true;
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// Tries every row without stopping at the first success, and returns true if any row was
	/// anchored.
	/// </summary>
	public static bool AnchorSingleGroups(GridLayout3 layout) {
		bool anchored = false;
		int index = 0;
		DynamicArray<object> rows = layout.Rows;
		while (index < rows.Count) {
			Command row = (Command)rows[index];
			index++;
			if (TryAnchorSingleGroup(row)) {
				anchored = true;
			}
		}
		return anchored;
	}
	/// <summary>
	/// Returns Extended to veto a merge, Standard to support it, or Neutral when nothing decides.
	/// The previous group's stops are scanned in order, and the first decisive stop wins.
	/// </summary>
	public static ChannelMode2 ClassifyMerge(ChartNode node, RouteGroup previous, Command command) {
		if (node.HasLowerAnchor() || node.HasOpenNode() || node.HasSingleNodeFlag()) {
			return ChannelMode2.Extended;
		}
		int index = 0;
		DynamicArray<object> stops = previous.GetStops();
		while (index < stops.Count) {
			ChartNode stop = (ChartNode)stops[index];
			index++;
			if (stop.UpperAnchor != null) {
				return ChannelMode2.Extended;
			}
			// For a separated pair that both have bars, continuation gives Standard. A
			// non-continuation where neither side is decorated vetoes; if either side is
			// decorated, the scan moves on to the next stop.
			if (node.IsSeparatedFrom(stop) && node.Bars.Count > 0 && stop.Bars.Count > 0) {
				if (ContinuesLine(stop.GetLastBar(), node.GetFirstBar(), command, true, false)) {
					return ChannelMode2.Standard;
				}
				if (!stop.IsDecorated() && !node.IsDecorated()) {
					return ChannelMode2.Extended;
				}
			}
		}
		return ChannelMode2.Neutral;
	}
	/// <summary>
	/// Requires an anchored previous group and a line continuation from its first real stop to this
	/// group's first real stop. Because allowShort is false, the special-marker path in
	/// ContinuesLine also needs the previous bar to be wider than 60% of the layout.
	/// </summary>
	public static bool CanJoinPrevious(RouteGroup group, RouteGroup previous, bool previousAnchored, Command command) {
		if (previous != null && previousAnchored && ContinuesLine(previous.FirstRealStop().GetLastBar(), group.FirstRealStop().GetFirstBar(), command, false, false)) {
			return true;
		}
		return false;
	}
	/// <summary>
	/// Index advances only when a group is kept. A merged group is removed from both command.Groups
	/// and layout.Groups, so the same index then names the following group, and several consecutive
	/// groups can fold into one previous group.
	/// </summary>
	public static bool MergeGroups(Command command, Strategy strategy) {
		GridLayout3 layout = command.Layout;
		// Starting as true lets the first single-stop group be anchored through the first branch
		// of TryAnchorGroup.
		bool previousAnchored = true;
		RouteGroup previous = null;
		RouteGroup next = null;
		bool merged = false;
		int index = 0;
		while (index < command.Groups.Count) {
			RouteGroup group = (RouteGroup)command.Groups[index];
			if (index < command.Groups.Count - 1) {
				next = (RouteGroup)command.Groups[index + 1];
			} else {
				next = null;
			}
			// Whether or not the anchored group joins its predecessor, the next group sees
			// previousAnchored as true.
			if (TryAnchorGroup(group, previousAnchored, previous, next, layout)) {
				if (CanJoinPrevious(group, previous, previousAnchored, command)) {
					group.TransferTo(previous, true);
					HitGrouper.CountPendingChunks(previous);
					layout.Groups.Remove(group);
					command.Groups.Remove(group);
					merged = true;
				} else {
					previous = group;
					index++;
				}
				previousAnchored = true;
			} else {
				// Every stop must be classified: any Extended vetoes the join, and at least one
				// Standard is needed. Modes Neutral, Standard join; Standard, Extended do not.
				previousAnchored = false;
				if (previous != null) {
					bool join = false;
					DynamicArray<object> stops = group.GetStops();
					int stopIndex = 0;
					while (stopIndex < stops.Count) {
						ChartNode stop = (ChartNode)stops[stopIndex];
						stopIndex++;
						ChannelMode2 mode = ClassifyMerge(stop, previous, command);
						if (mode == ChannelMode2.Extended) {
							join = false;
							break;
						}
						if (mode == ChannelMode2.Standard) {
							join = true;
						}
					}
					if (join) {
						group.TransferTo(previous, true);
						HitGrouper.CountPendingChunks(previous);
						command.Groups.Remove(group);
						layout.Groups.Remove(group);
						merged = true;
					} else {
						previous = group;
						index++;
					}
				} else {
					previous = group;
					index++;
				}
			}
			// Once the walk reaches the end, the last surviving group gets no successor.
			if (index == command.Groups.Count) {
				previous.NextGroup = null;
			}
		}
		// Second pass: with SkipFirst set, anchored groups build clusters from the stop at index 1
		// instead of 0.
		int firstIndex = 0;
		if (command.Layout.GetOwner().Options.SkipFirst()) {
			firstIndex = 1;
		}
		int groupIndex = 0;
		int position = 0;
		DynamicArray<object> groups = command.Groups;
		while (position < groups.Count) {
			RouteGroup current = (RouteGroup)groups[position];
			position++;
			// An anchored group builds clusters from one stop only. When further stops follow it,
			// the group's Items are first copied onto that stop and its cluster is reset.
			// groupIndex counts groups after merging, and FinishNode uses it to detect the last
			// group.
			if (current.IsAnchored) {
				if (current.GetStops().Count > firstIndex + 1) {
					((ChartNode)current.GetStops()[firstIndex]).Items = current.Items;
					HitGrouper.ResetCluster((ChartNode)current.GetStops()[firstIndex], layout);
				}
				BuildClusters((ChartNode)current.GetStops()[firstIndex], groupIndex, strategy);
			} else {
				int stopIndex = 0;
				DynamicArray<object> stops = current.GetStops();
				while (stopIndex < stops.Count) {
					ChartNode stop = (ChartNode)stops[stopIndex];
					stopIndex++;
					BuildClusters(stop, groupIndex, strategy);
				}
			}
			groupIndex++;
		}
		return merged;
	}
	/// <summary>
	/// For the first cluster of a node with a lower anchor, Indent is the anchor offset minus the
	/// owner top. The cluster keeps the anchor only when both the owner's group and its previous
	/// group are anchored; otherwise it is marked detached.
	/// </summary>
	public static void InitializeCluster(LabelGroup previousLabel, Cluster cluster, Strategy strategy) {
		ChartNode owner = cluster.Owner;
		if (previousLabel == null) {
			if (owner.HasLowerAnchor()) {
				cluster.Indent = owner.LowerAnchor.Offset - owner.Top;
				if (owner.GetLayout().IsAnchored && owner.GetLayout().PreviousGroup != null && owner.GetLayout().PreviousGroup.IsAnchored) {
					cluster.LowerAnchor = owner.LowerAnchor;
				} else {
					cluster.IsDetached = true;
				}
				// A full-line owner whose indent is at least one item tall loses half an item
				// height: indent 30 with height 12 becomes 24.
				if ((cluster.HasLowerAnchor() || cluster.IsDetached) && (owner.IsFullLine() && cluster.Indent >= cluster.GetFirstItem().Height())) {
					cluster.Indent -= cluster.GetFirstItem().Height() * 0.5;
				}
			}
		} else {
			// For a later cluster, the floor is set on the node's first entry, not on the new
			// cluster.
			owner.GetFirstEntry().Floor = owner.GetFirstEntry().Bottom - cluster.Top;
		}
		// The upper anchor passes to the first entry only in an anchored group that has no next
		// group or whose next group is also anchored.
		if (owner.GetLayout().IsAnchored && owner.HasUpperAnchor() && owner.Entries.Count > 0) {
			if (owner.GetLayout().NextGroup == null || owner.GetLayout().NextGroup != null && owner.GetLayout().NextGroup.IsAnchored) {
				owner.GetFirstEntry().UpperAnchor = owner.UpperAnchor;
			}
		}
	}
	/// <summary>
	/// Nonzero only when a following command exists and this node's group is anchored. It measures
	/// from the last item's SavedMin to the next command's first-group lower-anchor offset minus 1,
	/// or else to that command's top.
	/// </summary>
	public static double ComputeLastFloor(ChartNode node) {
		Command next = node.GetCommand().Next;
		if (next != null) {
			if (node.GetLayout().IsAnchored) {
				if (next.GetFirstGroup().HasLowerAnchor()) {
					return node.GetFirstEntry().GetLastItem().SavedMin - next.GetFirstGroup().LowerAnchor.Offset - 1d;
				}
				return node.GetFirstEntry().GetLastItem().SavedMin - next.Top;
			}
		}
		return 0d;
	}
	/// <summary>
	/// Reads the group at groupIndex + 1, so it is only valid for groups that are not last;
	/// FinishNode ensures this.
	/// </summary>
	public static double ComputeNextFloor(ChartNode node, int groupIndex) {
		RouteGroup nextGroup = (RouteGroup)node.GetCommand().Groups[groupIndex + 1];
		return node.GetFirstEntry().GetLastItem().SavedMin - nextGroup.Top;
	}
	public static double ComputeAnchorFloor(ChartNode node) {
		return node.GetFirstEntry().Bottom - node.UpperAnchor.Offset - 1d;
	}
	/// <summary>
	/// Starts from the node bottom. Each spacer value is parsed, raised to at least the command
	/// Baseline, and lowers the bottom if it is smaller. With bottom 500, spacer 480, baseline 470
	/// and entry bottom 490, the floor is 490 − 480 − 1 = 9.
	/// </summary>
	public static double ComputeSpacerFloor(ChartNode node, Command command) {
		double bottom = node.Bottom;
		if (node.HasUpperSpacer()) {
			bottom = System.Math.Min(bottom, System.Math.Max(StringOps.ToDouble(node.UpperSpacer.Value, StringDecoder2.GetString(1581168514), 437082891, true), command.Baseline));
		}
		if (node.HasLowerSpacer()) {
			bottom = System.Math.Min(bottom, System.Math.Max(StringOps.ToDouble(node.LowerSpacer.Value, StringDecoder2.GetString(1581168514), 437082891, true), command.Baseline));
		}
		return node.GetFirstEntry().Bottom - bottom - 1d;
	}
	/// <summary>
	/// Chooses the floor source by priority: upper anchor, then a last group with a spacer, then
	/// the next group, then the following command. The anchor case caps the command bottom at node
	/// bottom − floor + extent + 1. The spacer case raises the node bottom by the floor and
	/// propagates the minimum to the layout and command bottoms.
	/// </summary>
	public static void FinishNode(ChartNode node, int groupIndex, Strategy strategy) {
		Command command = node.GetCommand();
		bool isLast = groupIndex + 1 == command.Groups.Count;
		if (node.HasUpperAnchor()) {
			node.GetFirstEntry().Floor = ComputeAnchorFloor(node);
			double commandBottom = System.Math.Min(node.GetCommand().Bottom, node.Bottom - node.GetFirstEntry().Floor + node.UpperAnchor.Extent + 1d);
			node.GetCommand().Bottom = commandBottom;
		} else if (isLast && (node.HasUpperSpacer() || node.HasLowerSpacer())) {
			node.GetFirstEntry().Floor = ComputeSpacerFloor(node, command);
			node.Bottom -= node.GetFirstEntry().Floor;
			double layoutBottom = System.Math.Min(node.GetLayout().Bottom, node.Bottom);
			node.GetLayout().Bottom = layoutBottom;
			double commandBottom = System.Math.Min(node.GetCommand().Bottom, node.Bottom);
			node.GetCommand().Bottom = commandBottom;
		} else if (!isLast) {
			node.GetFirstEntry().Floor = ComputeNextFloor(node, groupIndex);
		} else {
			node.GetFirstEntry().Floor = ComputeLastFloor(node);
		}
		// Clusters are re-laid out only under Strict, for a node that is neither a group head nor
		// open, and only when the node is not in the last group or has an upper anchor.
		if (!isLast || node.HasUpperAnchor()) {
			if (strategy == Strategy.Strict && !node.IsGroupHead && !node.HasOpenNode()) {
				int index = 0;
				DynamicArray<object> entries = node.Entries;
				while (index < entries.Count) {
					Cluster cluster = (Cluster)entries[index];
					index++;
					LayoutAlgorithm.UpdateBounds(cluster);
					ScaleLayout.ApplyLayout(cluster);
				}
			}
		}
	}
	/// <summary>
	/// Null and group-head nodes are skipped. The left and right moves run before the bars are
	/// read.
	/// </summary>
	public static void BuildClusters(ChartNode node, int groupIndex, Strategy strategy) {
		if (node == null || node.IsGroupHead) {
			return;
		}
		Command command = node.GetLayout().ParentTrack;
		LayoutSolver.TryMoveLeft(node);
		LayoutSolver.TryMoveRight(node);
		LabelGroup previous = null;
		int index = 0;
		DynamicArray<object> bars = node.Bars;
		while (index < bars.Count) {
			LabelGroup bar = (LabelGroup)bars[index];
			index++;
			// A bar whose first item is unstyled and that continues the previous bar is folded
			// into the node's first entry, not the most recent cluster. previous advances on every
			// bar, merged ones included.
			if (previous != null && !((WordBox)bar.Items[0]).HasStyle() && ContinuesLine(previous, bar, command, true, true)) {
				node.GetFirstEntry().Merge(bar);
			} else {
				Cluster cluster = new Cluster(bar, node);
				InitializeCluster(previous, cluster, strategy);
				// Called before the cluster is added, so a node's first cluster falls back to
				// earlier groups or commands.
				cluster.Anchor = FindAnchorCluster(node);
				node.Entries.Add(cluster);
			}
			previous = bar;
		}
		FinishNode(node, groupIndex, strategy);
	}
	/// <summary>
	/// Prefers the node's own first entry. Next it uses the previous group, but only if that group
	/// is anchored; a non-anchored previous group yields null without further fallback. Only when
	/// there is no previous group does it consult the last group of the previous command.
	/// </summary>
	public static Cluster FindAnchorCluster(ChartNode node) {
		if (node.GetFirstEntry() != null) {
			return node.GetFirstEntry();
		}
		if (node.GetLayout().PreviousGroup != null) {
			if (node.GetLayout().PreviousGroup.IsAnchored) {
				return node.GetLayout().PreviousGroup.GetFirstStop().GetFirstEntry();
			}
			return null;
		}
		if (node.GetCommand().Previous != null && node.GetCommand().Previous.GetLastGroup().IsAnchored) {
			return node.GetCommand().Previous.GetLastGroup().GetFirstStop().GetFirstEntry();
		}
		return null;
	}
	/// <summary>
	/// Needs at least one cased character: "abc" and "a1" are true, "123" and "aB" are false.
	/// IsUpperCase mirrors this rule.
	/// </summary>
	public static bool IsLowerCase(string text) {
		if (text.ToLowerInvariant() != text.ToUpperInvariant()) {
			return text == text.ToLowerInvariant();
		}
		return false;
	}
	public static bool IsUpperCase(string text) {
		if (text.ToLowerInvariant() != text.ToUpperInvariant()) {
			return text == text.ToUpperInvariant();
		}
		return false;
	}
	/// <summary>
	/// Needs at least two items because item 1's width sets the tolerance; width 30 gives ±10. The
	/// offset must not exceed previous.Offset plus half the current height.
	/// </summary>
	public static bool IsAlignedContinuation(LabelGroup previous, LabelGroup current, double offset) {
		if (previous.Items.Count <= 1) {
			return false;
		}
		if (offset > previous.Offset + current.Height() / 2d) {
			return false;
		}
		if (previous.IsLocked && PixelMath.AreApproximatelyEqual(previous.Left, current.Left, new OptionalValue<double>(((WordBox)previous.Items[1]).Width() / 3d, true))) {
			return true;
		}
		if (previous.IsContinued()) {
			return PixelMath.AreApproximatelyEqual(((WordBox)previous.Items[1]).Left, current.Left, new OptionalValue<double>(((WordBox)previous.Items[1]).Width() / 3d, true));
		}
		return false;
	}
	/// <summary>
	/// The tests run in order, and the first decisive one returns. current.Offset is always
	/// overwritten, even when the result is false.
	/// </summary>
	public static bool ContinuesLine(LabelGroup previous, LabelGroup current, Command command, bool allowShort, bool checkAlignment) {
		GridLayout3 layout = command.Layout;
		string lastLabel = previous.GetLastLabel();
		string firstLabel = current.GetFirstLabel();
		double currentWidth = current.ComputeBounds().Width();
		double offset = current.CombinedSpanEnd(previous);
		current.Offset = offset;
		// A trailing special marker is followed when the next label starts lowercase or
		// height/offset exceeds 1.5, and allowShort is set or the previous bar spans more than 60%
		// of the layout.
		if (TextUtilities.IsSpecialMarker(lastLabel)) {
			if (firstLabel != null) {
				if (IsLowerCase(firstLabel) || System.Math.Abs(current.Height() / offset) > 1.5) {
					if (allowShort || previous.Width() > command.Layout.Width() * 0.6) {
						return true;
					}
				}
			}
		}
		if (IsAlignedContinuation(previous, current, offset)) {
			current.IsLocked = true;
			return true;
		}
		if (TextUtilities.IsSpecialToken(lastLabel)) {
			return false;
		}
		// reach is the previous width plus the leftward shift, the current width and three
		// characters. It is computed before charWidth is raised to Scale, so the raised value
		// affects only the zero-shift tolerance below.
		double charWidth = previous.GetLast().Width() / previous.GetLast().GetLength();
		double leftShift = previous.Left - current.Left;
		double reach = previous.Width() + leftShift + currentWidth + charWidth * 3d;
		charWidth = System.Math.Max(charWidth, previous.Scale);
		if (!previous.IsContinued()) {
			if (reach < current.Owner.Width()) {
				return false;
			}
		}
		// A full-line previous bar is rejected when it is narrower than half a column; a 600-wide
		// layout with 2 columns gives 150.
		if (previous.Owner.IsFullLine()) {
			if (layout.Left - previous.XMin > currentWidth + 10d || previous.Width() < layout.Width() / (2 * command.ColumnCount)) {
				return false;
			}
		}
		if (previous.Depth < 6) {
			return false;
		}
		// An indent accepted here lies between 5% and 10% of the layout width: 30 to under 60 for
		// width 600.
		double minShift = layout.Width() / 20d;
		double maxShift = layout.Width() / 10d;
		if (reach > current.Width() && leftShift >= minShift && leftShift < maxShift && previous.Owner.IsFullLine()) {
			return true;
		}
		// Flush-left within charWidth, both full lines, previous wider than 80% of a column, and
		// vertical overlap under half the current height.
		if (reach > current.Width() && PixelMath.AreApproximatelyEqual(leftShift, 0d, new OptionalValue<double>(charWidth, true)) && current.Owner.IsFullLine() && previous.Owner.IsFullLine() && previous.Width() > layout.Width() * 0.8 / command.ColumnCount && previous.Bottom - current.Top < current.Height() / 2d) {
			return true;
		}
		// Alignment tolerance is 1% of the narrower width.
		double tolerance = System.Math.Min(current.Width(), previous.Width()) * 0.01;
		bool leftAligned = PixelMath.AreApproximatelyEqual(current.Left, previous.Left, new OptionalValue<double>(tolerance, true));
		bool rightAligned = PixelMath.AreApproximatelyEqual(current.XMin, previous.XMin, new OptionalValue<double>(tolerance, true));
		bool centered = PixelMath.AreApproximatelyEqual(current.CenterX(), previous.CenterX(), new OptionalValue<double>(tolerance, true));
		// Only BuildClusters passes checkAlignment as true.
		if (checkAlignment && previous.Bottom - current.Top < current.Height() / 2d) {
			if (leftAligned & rightAligned) {
				return true;
			}
			// Width tolerance is 1.5 times the previous width per unit of Depth.
			double widthTolerance = previous.Width() / previous.Depth * 1.5;
			if (previous.Width() > current.Width() || PixelMath.AreApproximatelyEqual(previous.Width(), current.Width(), new OptionalValue<double>(widthTolerance, true))) {
				if (leftAligned && current.Owner.HasLastMark) {
					return true;
				}
				if (rightAligned && current.Owner.HasMidMark) {
					return true;
				}
			}
		}
		// Anything unaligned and uncontinued is rejected unless the previous group's first item
		// starts below it. Past this point, only a lowercase start on a non-continued current bar
		// is accepted.
		if (!leftAligned && !rightAligned && !centered && !current.IsContinued() && !previous.IsContinued() && !StartsBelow(previous)) {
			return false;
		}
		if (firstLabel != null && IsLowerCase(firstLabel) && !current.IsContinued()) {
			return true;
		}
		return false;
	}
	/// <summary>
	/// True when the first item's bottom lies more than 2 units below the group bottom.
	/// </summary>
	public static bool StartsBelow(LabelGroup group) {
		return group.GetFirst().Bottom > group.Bottom + 2d;
	}
	/// <summary>
	/// A group with both anchors counts as inside only when the next group's lower-anchor offset
	/// equals this group's upper-anchor offset.
	/// </summary>
	public static bool IsInsideStyleRange(RouteGroup group, GridLayout3 layout) {
		if (layout.Style.ContainsPrimaryInRange(layout.Left, layout.XMin, group.Top, group.Bottom)) {
			if (group.HasUpperAnchor() && group.HasLowerAnchor()) {
				return group.NextGroup != null && group.NextGroup.HasLowerAnchor() && group.NextGroup.LowerAnchor.Offset == group.UpperAnchor.Offset;
			}
			return true;
		}
		return false;
	}
	/// <summary>
	/// Only groups with exactly one real stop qualify. With a next group present it returns true
	/// even when neither group is marked anchored; it marks both only if the next group is also
	/// single-stop and outside the style range.
	/// </summary>
	public static bool TryAnchorGroup(RouteGroup group, bool previousAnchored, RouteGroup previous, RouteGroup next, GridLayout3 layout) {
		if (group.CountRealStops() == 1) {
			ChartNode stop = group.FirstRealStop();
			if (stop.HasOpenNode()) {
				if (stop.HasFirstMarks() || stop.HasLastMarks()) {
					return false;
				}
			}
			if (IsInsideStyleRange(group, layout)) {
				return false;
			}
			if (previous != null && OverlapsAligned(previous, group)) {
				return false;
			}
			if (next != null && OverlapsAligned(next, group)) {
				return false;
			}
			// Rejects a stop indented after a styled predecessor that lies beyond a third of
			// (layout Left + Width).
			if (IsIndentedAfterStyled(stop) && stop.Left > (layout.Left + layout.Width()) / 3d) {
				return false;
			}
			if (stop.Previous != null && stop.Previous.Parent != null && stop.Left > stop.Previous.Parent.XMin) {
				return false;
			}
			bool anchored = false;
			if (previousAnchored && !group.IsAnchored && !IsInsideStyleRange(group, layout)) {
				group.IsAnchored = true;
				anchored = true;
			} else if (next != null) {
				if (next.CountRealStops() == 1 && !IsInsideStyleRange(next, layout)) {
					next.IsAnchored = true;
					group.IsAnchored = true;
				}
				anchored = true;
			}
			if (anchored) {
				AssignLineStyle(layout, group);
			}
			return anchored;
		}
		return false;
	}
	/// <summary>
	/// True when the previous node's first node carries a style and this node starts more than 1
	/// unit to its right.
	/// </summary>
	public static bool IsIndentedAfterStyled(ChartNode node) {
		if (node.Previous != null) {
			if (node.Previous.GetFirstNode() != null) {
				if (node.Previous.GetFirstNode().Style != null) {
					return node.Left > node.Previous.Left + 1d;
				}
			}
		}
		return false;
	}
	/// <summary>
	/// Margins are capped at 90. With page width 600, Left 72 and XMin 540: margins are 72 and 60,
	/// and content width is 468. The centered band then has its midpoint between about 263.9 and
	/// 348.1.
	/// </summary>
	public static void AssignLineStyle(GridLayout3 layout, RouteGroup group) {
		double leftMargin = System.Math.Min(90d, layout.Left);
		double rightMargin = System.Math.Min(90d, layout.GetOwner().PageWidth - layout.XMin);
		double contentWidth = layout.GetOwner().PageWidth - leftMargin - rightMargin;
		if (group.Left > leftMargin + contentWidth * 0.1) {
			if (group.XMin < layout.GetOwner().PageWidth - rightMargin - contentWidth * 0.1 && group.CenterX() > leftMargin + contentWidth * 0.41 && group.CenterX() < leftMargin + contentWidth * 0.59) {
				// A centered group keeps its style when primary counts are at least twice the
				// secondary counts and not mixed; otherwise it gets the fourth provider.
				if (group.GetFirstStop().GetCountIndex().GetPrimaryCount() >= group.GetFirstStop().GetCountIndex().GetSecondaryCount() * 2 && !group.GetFirstStop().GetCountIndex().IsMixed()) {
					return;
				}
				group.GetFirstStop().LineStyle = ProviderRegistry3.FourthProvider;
				return;
			}
		}
		// A right-pushed group takes the third provider only with primary ≤ tertiary and an
		// unstyled first node. The ShouldAdvance check runs only when this position test fails.
		if (group.Left > leftMargin + contentWidth * 0.2 && group.XMin > layout.GetOwner().PageWidth - rightMargin - contentWidth * 0.1) {
			if (group.GetFirstStop().GetCountIndex().GetPrimaryCount() <= group.GetFirstStop().GetCountIndex().GetTertiaryCount() && group.GetFirstStop().GetFirstNode().Style == null) {
				group.GetFirstStop().LineStyle = ProviderRegistry3.ThirdProvider;
				return;
			}
		} else if (ScoreTracker.ShouldAdvance(group.GetFirstStop(), layout)) {
			group.GetFirstStop().LineStyle = ProviderRegistry3.FifthProvider;
		}
	}
	public static bool HasSingleColumn(Command command) {
		return command.Columns.Count == 1;
	}
	/// <summary>
	/// Sets the flag on every row whose command has exactly one column.
	/// </summary>
	public static void MarkSingleColumns(GridLayout3 layout) {
		int index = 0;
		DynamicArray<object> rows = layout.Rows;
		while (index < rows.Count) {
			Command command = (Command)rows[index];
			int nextIndex = index + 1;
			command.IsSingleColumn = HasSingleColumn(command);
			index = nextIndex;
		}
	}
	/// <summary>
	/// Looks in the group's stops for the first stop separated from the other group's first stop
	/// whose predecessor is not separated from it. Matching top, bottom or midpoint there counts as
	/// overlap, which is why the scan starts at index 1.
	/// </summary>
	public static bool OverlapsAligned(RouteGroup group, RouteGroup other) {
		ChartNode first = other.GetFirstStop();
		int index = 1;
		int count = group.GetStops().Count;
		while (index < count) {
			int current = index++;
			if (((ChartNode)group.GetStops()[current]).IsSeparatedFrom(first) && !((ChartNode)group.GetStops()[current - 1]).IsSeparatedFrom(first)) {
				if (((ChartNode)group.GetStops()[current]).HasSameTop(first) || ((ChartNode)group.GetStops()[current]).HasSameBottom(first) || ((ChartNode)group.GetStops()[current]).HasSameMidpoint(first)) {
					return true;
				}
			}
		}
		return false;
	}
}
