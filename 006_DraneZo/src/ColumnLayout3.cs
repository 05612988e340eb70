/*
 * Places each row's chart nodes into horizontal segments, then pads route groups so their stops
 * line up by segment index. ProcessGroups calls LayoutLane for each row. LayoutLane opens a
 * segment whenever a node no longer fits the current one, widens it through UpdateExtents, stores
 * the segment index in SlotA and SlotB, and finishes with LayoutTrack. LayoutTrack fills slot gaps
 * with stops linked to the previous group. ApplyOffsets is a separate pass.
 */
using System;

internal sealed class ColumnLayout3 : DynamicMemberBase
{
	public ColumnLayout3()
	{
		Setup(this);
	}

	protected static void Setup(ColumnLayout3 layout)
	{
	}

	/// <summary>
	/// Every row must be a Command, since each one is cast before layout.
	/// </summary>
	public static void ProcessGroups(GridLayout3 grid)
	{
		Profiler2.StartProfile(StringDecoder2.GetString(1579382302));
		int index = 0;
		DynamicArray<object> rows = grid.Rows;
		while (index < rows.Count)
		{
			Command command = (Command)rows[index];
			index++;
			LayoutLane(command, grid);
		}
		Profiler2.StopProfile();
	}

	/// <summary>
	/// For each segment index below count, a row qualifies when its XMax and its segment at that
	/// index both lie past the smallest end. A qualifying row gets ShiftSegment(minimum -
	/// DefaultGap, DefaultGap), for example 280 for a minimum of 300. A row with a track qualifies
	/// only when the track's first stop uses the first provider or its start is locked.
	/// </summary>
	public static void ApplyOffsets(GridLayout3 grid, int count)
	{
		int index = 0;
		while (index < count)
		{
			int segmentIndex = index;
			index++;
			double minimum = MinimumValueAt(grid, segmentIndex);
			int rowIndex = 0;
			DynamicArray<object> rows = grid.Rows;
			while (rowIndex < rows.Count)
			{
				Command command = (Command)rows[rowIndex];
				rowIndex++;
				if (command.XMax > minimum && (!command.HasTrack || command.GetTrack().GetFirstStop().LineStyle == ProviderRegistry3.FirstProvider || command.GetTrack().IsStartLocked) && command.Segments.Count > segmentIndex && ((ArcSegment)command.Segments[segmentIndex]).StartAngle > minimum)
				{
					command.ShiftSegment(segmentIndex, minimum - (double)DefaultGap, (double)DefaultGap);
				}
			}
		}
	}

	/// <summary>
	/// Starts at grid.XMin, so the result never exceeds it, and rows lacking the segment are
	/// skipped. For example, XMin 500 with ends 300 and 250 gives 250.
	/// </summary>
	public static double MinimumValueAt(GridLayout3 grid, int index)
	{
		double minimum = grid.XMin;
		int rowIndex = 0;
		DynamicArray<object> rows = grid.Rows;
		while (rowIndex < rows.Count)
		{
			Command command = (Command)rows[rowIndex];
			rowIndex++;
			if (command.Segments.Count > index)
			{
				minimum = Math.Min(((ArcSegment)command.Segments[index]).EndAngle, minimum);
			}
		}
		return minimum;
	}

	/// <summary>
	/// Creates the shared comparer on first use and reuses it afterwards.
	/// </summary>
	public static void ApplyDefaultFilter(DynamicArray<object> nodes)
	{
		SortKeyComparer comparer = SortKeyComparer.Instance;
		if (comparer == null)
		{
			comparer = new SortKeyComparer();
			SortKeyComparer.Instance = comparer;
		}
		nodes.ForEach(comparer);
	}

	public static void LayoutTrack(Command command, GridLayout3 grid)
	{
		int segmentCount = command.Segments.Count;
		RouteGroup previous = null;
		int index = 0;
		DynamicArray<object> groups = command.Groups;
		while (index < groups.Count)
		{
			RouteGroup group = (RouteGroup)groups[index];
			index++;
			LinkNodes(group, previous, segmentCount);
			LinkRemainingNodes(group, previous, segmentCount);
			previous = group;
		}
	}

	/// <summary>
	/// Inserts a stop for each slot skipped between SlotA values and cross-links it with the
	/// previous group's stop at that position. For example, lastSlot -1 and SlotA 2 insert stops at
	/// 0 and 1. Pending then lets that many following entries only advance lastSlot.
	/// </summary>
	public static void LinkNodes(RouteGroup group, RouteGroup previous, int count)
	{
		int pending = 0;
		int lastSlot = -1;
		int index = 0;
		DynamicArray<object> stops = group.GetStops();
		while (index < stops.Count)
		{
			ChartNode node = (ChartNode)stops[index];
			index++;
			if (pending > 0)
			{
				pending--;
				lastSlot = node.SlotA;
			}
			else
			{
				int slot = lastSlot + 1;
				int end = node.SlotA;
				while (slot < end)
				{
					int position = slot++;
					ChartNode inserted = group.InsertStop((ArcSegment)group.ParentTrack.Segments[position], position);
					if (previous != null)
					{
						((ChartNode)previous.GetStops()[position]).Partner = inserted;
						inserted.Previous = (ChartNode)previous.GetStops()[position];
					}
					pending++;
				}
				lastSlot = node.SlotA;
			}
		}
	}

	/// <summary>
	/// Pads the group up to count stops, so 2 stops and a count of 4 insert stops at 2 and 3.
	/// Before padding, a last stop that matches its track's range gets weight count. The previous
	/// group needs a stop at every padded position.
	/// </summary>
	public static void LinkRemainingNodes(RouteGroup group, RouteGroup previous, int count)
	{
		if (group.GetStops().Count < count)
		{
			if (group.GetLastStop() != null && MatchesRange(group.GetLastStop(), group.ParentTrack))
			{
				group.GetLastStop().SetWeight(count);
			}
			int index = group.GetStops().Count;
			while (index < count)
			{
				int position = index;
				index++;
				ChartNode inserted = group.InsertStop((ArcSegment)group.ParentTrack.Segments[position], position);
				if (previous != null)
				{
					((ChartNode)previous.GetStops()[position]).Partner = inserted;
					inserted.Previous = (ChartNode)previous.GetStops()[position];
				}
			}
		}
	}

	public static void UpdateExtents(ChartNode node, ArcSegment segment)
	{
		segment.EndAngle = Math.Max(segment.EndAngle, node.XMin + node.GetBackSpan());
		if (node.Following != null)
		{
			// A value of -1 means no limit yet. The first following node sets the limit without
			// clamping EndAngle, and later ones narrow it and clamp EndAngle.
			if (segment.LimitAngle == -1.0)
			{
				segment.LimitAngle = node.Following.XMax - node.Following.GetLeftClearance();
			}
			else
			{
				segment.LimitAngle = Math.Min(segment.LimitAngle, node.Following.XMax - node.Following.GetLeftClearance());
				segment.EndAngle = Math.Min(segment.EndAngle, segment.LimitAngle);
			}
		}
		segment.Width = Math.Max(segment.EndAngle - segment.StartAngle, segment.Width);
		double width = 0.0;
		if (segment.LimitAngle != -1.0 && node.GetWeight() == 1)
		{
			width = segment.LimitAngle - segment.StartAngle;
		}
		else
		{
			width = segment.Width;
		}
		if (node.UpperSpacer != null)
		{
			segment.SecondMark = Math.Max(segment.SecondMark, node.UpperSpacer.Position);
		}
		if (node.LowerSpacer != null)
		{
			segment.FirstMark = Math.Min(segment.FirstMark, node.LowerSpacer.Position);
			segment.MarkedWidth = node.LowerSpacer.Position - segment.StartAngle;
			// A marked width that differs from Width and is less than 2 above it grows Width by 2.
			// For example, Width 50 with marked 51 ends as 52 and 52.
			if (segment.MarkedWidth != segment.Width && segment.MarkedWidth - segment.Width < 2.0)
			{
				segment.Width += 2.0;
				segment.MarkedWidth = Math.Max(segment.Width, segment.MarkedWidth);
				return;
			}
		}
		else
		{
			segment.MarkedWidth = width;
		}
	}

	/// <summary>
	/// Merges only when both spacers sit exactly on the segment's marks and FirstMark has moved off
	/// the owner extent that LayoutLane starts it at.
	/// </summary>
	public static bool ShouldMerge(ChartNode node, ArcSegment segment, GridLayout3 grid)
	{
		if (!node.HasUpperSpacer())
		{
			return false;
		}
		if (!node.HasLowerSpacer())
		{
			return false;
		}
		if (!segment.HasSecondMark())
		{
			return false;
		}
		if (segment.HasFirstMark() && node.UpperSpacer.Position == segment.SecondMark && node.LowerSpacer.Position == segment.FirstMark)
		{
			return segment.FirstMark != grid.GetOwner().Extent;
		}
		return false;
	}

	/// <summary>
	/// Needs a single-stop layout, both spacers and a command range spanning them, then compares
	/// the node's two spacer gaps within 10 percent.
	/// </summary>
	public static bool MatchesRange(ChartNode node, Command command)
	{
		if (node.GetLayout() == null)
		{
			return false;
		}
		if (node.GetLayout().GetStops().Count != 1)
		{
			return false;
		}
		if (!node.HasUpperSpacer())
		{
			return false;
		}
		if (node.HasLowerSpacer() && command.XMin <= node.LowerSpacer.Position && command.XMax >= node.UpperSpacer.Position)
		{
			return PixelMath.IsWithinPercent(node.XMax - node.UpperSpacer.Position, node.LowerSpacer.Position - node.XMin, 10.0);
		}
		return false;
	}

	/// <summary>
	/// For example, center 100, parent XMin 40 and node XMin 130 give 60 &gt; 30, so the result is
	/// true; an upper spacer past the center forces false.
	/// </summary>
	public static bool IsCloserToPrevious(ArcSegment segment, ChartNode node)
	{
		if (node.Parent == null)
		{
			return false;
		}
		if (node.HasUpperSpacer() && node.UpperSpacer.Position > segment.GetCenter())
		{
			return false;
		}
		return segment.GetCenter() - node.Parent.XMin > node.XMin - segment.GetCenter();
	}

	public static void LayoutLane(Command command, GridLayout3 grid)
	{
		DynamicArray<object> nodes = command.GetNodes();
		ApplyDefaultFilter(nodes);
		ArcSegment segment = null;
		int segmentIndex = -1;
		bool startNew = false;
		// Starting at 1 keeps the first opened segment from closing a null one.
		int weight = 1;
		double end = 0.0;
		int index = 0;
		while (index < nodes.Count)
		{
			ChartNode node = (ChartNode)nodes[index];
			index++;
			if (segment == null || command.Segments.Count == 0)
			{
				startNew = true;
			}
			else
			{
				// Such nodes get spacing and slot 0, and skip segment handling and SlotB.
				if (MatchesRange(node, command))
				{
					node.SetSpacing(node.LowerSpacer.Position - node.XMin);
					node.SlotA = 0;
					continue;
				}
				if (node.XMax > segment.FirstMark)
				{
					startNew = true;
				}
				if (segment.EndAngle != -1.0 && node.XMax > segment.EndAngle && !IsCloserToPrevious(segment, node))
				{
					startNew = true;
				}
				if (segment.LimitAngle != -1.0 && segment.LimitAngle <= node.XMax)
				{
					startNew = true;
				}
				if (ShouldMerge(node, segment, grid))
				{
					startNew = false;
				}
			}
			if (startNew)
			{
				// A segment opened by a node of weight other than 1 is given the tracked end as
				// EndAngle when the next segment opens.
				if (weight != 1)
				{
					segment.EndAngle = end;
					segment.Width = Math.Max(segment.EndAngle - segment.StartAngle, segment.Width);
					segment.MarkedWidth = segment.Width;
				}
				weight = node.GetWeight();
				end = node.XMin;
				segmentIndex++;
				segment = command.AddSegment(segmentIndex, node.XMax, 72.0, 0.0, node.YMin, node.YMax);
				segment.StartAngle = node.XMax;
				if (node.GetWeight() == 1)
				{
					segment.EndAngle = node.XMin;
					if (segment.Width == 72.0)
					{
						segment.Width = segment.EndAngle - segment.StartAngle;
					}
					else
					{
						segment.Width = Math.Max(segment.EndAngle - segment.StartAngle, segment.Width);
					}
					segment.MarkedWidth = segment.Width;
				}
				if (node.GetWeight() != 1 && segment.Width == 72.0)
				{
					segment.Width = (double)DefaultGap;
				}
				segment.FirstMark = grid.GetOwner().Extent;
				startNew = false;
			}
			else if (!node.HasOpenNode() && !node.HasSingleNodeFlag() && !node.HasSingleOpenNode())
			{
				// Tracks the lowest weight and its XMin, while equal or higher weights only raise
				// end. For example, weight 3 with end 40, then a node of weight 2 with XMin 55,
				// gives weight 2 and end 55.
				if (node.GetWeight() < weight)
				{
					weight = node.GetWeight();
					end = node.XMin;
				}
				else
				{
					end = Math.Max(node.XMin, end);
				}
			}
			if (node.GetWeight() == 1 && !node.HasOpenNode() && !node.IsDetached() && !node.HasSingleNodeFlag() && !node.HasSingleOpenNode())
			{
				UpdateExtents(node, segment);
			}
			node.SlotA = segmentIndex;
			node.SlotB = node.SlotA;
		}
		LayoutTrack(command, grid);
	}

	/// <summary>
	/// ApplyOffsets shifts by this gap, and LayoutLane uses it as the width of segments of weight
	/// other than 1 still at 72.0.
	/// </summary>
	public static int DefaultGap = 20;
}
