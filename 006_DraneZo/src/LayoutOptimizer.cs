/*
 * Restructures a tree of GroupLayout containers by repeatedly merging, attaching, unwrapping and
 * collapsing their visible children until no pass reports a change. GroupNodes and NormalizeNodes
 * recurse depth-first into visible child layouts before working on the parent, so each parent sees
 * children that have already settled. Each merging pass returns whether it moved anything; the
 * driving loops call Compact after any change and run again, then two one-shot passes fold shape
 * groups into vertical layouts and join neighbouring vertical layouts. A shared excluded
 * collection marks positioned items that the passes leave in place. OptimizeLayout is a separate
 * route that hands the layout to RectanglePacker and alternates row and column extraction until
 * neither changes anything.
 */
using System.Collections.Generic;
using System.Drawing;

internal sealed class LayoutOptimizer
{
	/// <summary>
	/// Starts with an empty exclusion set, so every positioned item may take part in merging.
	/// </summary>
	internal static void GroupNodes(GroupLayout layout)
	{
		ElementCollection4 excluded = new ElementCollection4();
		GroupNodes(layout, excluded);
	}

	/// <summary>
	/// Post-order walk. A null layout is ignored; an invisible layout still has its visible child
	/// layouts recursed into, but is not merged itself.
	/// </summary>
	internal static void GroupNodes(GroupLayout layout, ElementCollection4 excluded)
	{
		if (layout == null)
		{
			return;
		}
		foreach (PositionedItem item in layout)
		{
			if (!item.GetItem().IsVisible())
			{
				continue;
			}
			// Excluded child layouts are not descended into.
			if (item.GetItem() is GroupLayout && !excluded.Contains(item))
			{
				GroupLayout child = (GroupLayout)item.GetItem();
				// The recursion goes through the one-argument overload, so each child level starts
				// with a fresh empty exclusion set.
				GroupNodes(child);
			}
		}
		if (layout.IsVisible())
		{
			MergeUntilStable(layout, excluded);
		}
	}

	/// <summary>
	/// Lighter variant of GroupNodes: it recurses into every visible child layout with no
	/// exclusions, then only attaches following lines in strict mode before the two final vertical
	/// passes.
	/// </summary>
	internal static void NormalizeNodes(GroupLayout layout)
	{
		if (layout == null)
		{
			return;
		}
		foreach (PositionedItem item in layout)
		{
			if (!item.GetItem().IsVisible())
			{
				continue;
			}
			if (item.GetItem() is GroupLayout)
			{
				GroupLayout child = (GroupLayout)item.GetItem();
				NormalizeNodes(child);
			}
		}
		if (!layout.IsVisible())
		{
			return;
		}
		ElementCollection4 excluded = new ElementCollection4();
		bool changed;
		do
		{
			changed = false;
			// strict=true enables the height-ratio check in AttachFollowingLines, so lines whose
			// heights differ by a factor of 2.5 or more stay apart.
			changed |= AttachFollowingLines(layout, excluded, true);
			if (changed)
			{
				layout.Compact();
			}
		}
		while (changed);
		AttachGroupsToVerticalLayouts(layout, excluded);
		MergeAdjacentVerticalLayouts(layout, excluded);
	}

	/// <summary>
	/// Walks up the owner chain until it meets a GroupLayout; an item that already is one is
	/// returned unchanged. found is true on success, and false with a null result when the chain
	/// ends at a null owner.
	/// </summary>
	internal static LayoutItem3 FindEnclosingContainer(LayoutItem3 item, ref bool found)
	{
		if (item == null)
		{
			found = false;
			return null;
		}
		if (!(item is GroupLayout))
		{
			return FindEnclosingContainer(item.GetOwner(), ref found);
		}
		found = true;
		return item;
	}

	/// <summary>
	/// Builds a parallel ShapeGroup tree: each child GroupLayout becomes a nested ShapeGroup built
	/// recursively, and every other item is passed to AddElement directly. Unlike the merging
	/// passes, invisible items are included too.
	/// </summary>
	internal static ShapeGroup CloneTree(GroupLayout layout)
	{
		if (layout == null)
		{
			return null;
		}
		ShapeGroup tree = new ShapeGroup();
		foreach (PositionedItem item in layout)
		{
			if (item.GetItem() is GroupLayout)
			{
				GroupLayout child = (GroupLayout)item.GetItem();
				ShapeGroup subtree = CloneTree(child);
				tree.AddElement(subtree);
			}
			else
			{
				tree.AddElement(item.GetItem());
			}
		}
		return tree;
	}

	/// <summary>
	/// |= does not short-circuit, so every pass runs in each iteration even after an earlier one
	/// reported a change. The loop ends on the first iteration in which no pass changes anything.
	/// </summary>
	private static void MergeUntilStable(GroupLayout layout, ElementCollection4 excluded)
	{
		bool changed;
		do
		{
			changed = false;
			changed |= CollapseLayouts(layout, excluded);
			changed |= AttachFollowingLines(layout, excluded, false);
			changed |= UnwrapSingleLayouts(layout, excluded);
			changed |= AbsorbNeighbors(layout, excluded);
			changed |= MergeAlignedNeighbors(layout, excluded);
			changed |= MergeIntoContainedGroups(layout, excluded);
			if (changed)
			{
				layout.Compact();
			}
		}
		while (changed);
		// These two passes run once, after the layout is stable; what they change does not restart
		// the loop.
		AttachGroupsToVerticalLayouts(layout, excluded);
		MergeAdjacentVerticalLayouts(layout, excluded);
	}

	/// <summary>
	/// For each visible, non-excluded ShapeGroup2 that is not a layout, asks CollectRowAhead
	/// (within the configured row tolerance) what follows; only when exactly one visible item that
	/// is neither a layout nor a ScriptTextBlock follows is it considered. The checks below reject
	/// the merge case by case, and any accepted follower moves into the group. Returns true if at
	/// least one item moved.
	/// </summary>
	private static bool AttachFollowingLines(GroupLayout layout, ElementCollection4 excluded, bool strict)
	{
		ShapeGroup2 group = null;
		bool result = false;
		foreach (PositionedItem item in layout)
		{
			if (!item.GetItem().IsVisible())
			{
				continue;
			}
			if (item.GetItem() is GroupLayout || excluded.Contains(item))
			{
				continue;
			}
			group = item.GetItem() as ShapeGroup2;
			if (group == null)
			{
				continue;
			}
			ElementCollection4 following = layout.CollectRowAhead(item, AppContext.GetCurrent().GetLayoutSettings().GetRowTolerance(), 0f);
			if (following.GetCount() != 1)
			{
				continue;
			}
			if (!(following[0].GetItem() is GroupLayout) && !(following[0].GetItem() is ScriptTextBlock) && following[0].GetItem().IsVisible())
			{
				RectangleF followingBounds = following.GetBounds();
				RectangleF groupBounds = group.GetBounds2();
				// Example: group at X=100, follower at X=108 gives 8, which is kept; a follower at
				// X=115 gives 15 and is skipped.
				if (!(followingBounds.X - groupBounds.X > 10f))
				{
					ElementCollection4 covered = layout.SelectWithin(RectangleF.Union(group.GetBounds2(), following[0].GetItem().GetBounds2()));
					// The covered set includes the two items themselves, so a count above two
					// means some other item lies inside their combined bounds.
					if (covered.GetCount() > 2)
					{
						continue;
					}
					RectangleF firstBounds = covered[0].GetItem().GetBounds2();
					RectangleF secondBounds = covered[1].GetItem().GetBounds2();
					float maxHeight = System.Math.Max(firstBounds.Height, secondBounds.Height);
					float minHeight = System.Math.Min(firstBounds.Height, secondBounds.Height);
					// Strict mode only. Heights 12 and 30 give 2.5, which is not below 2.5, so the
					// pair is skipped; 12 and 24 give 2 and pass.
					if (strict && !(maxHeight / minHeight < 2.5))
					{
						continue;
					}
					// When the item behind starts within 1 unit of the group's left edge, the two
					// line up on the left; in that case a follower starting 10 or more units left
					// of the group is not attached.
					ElementCollection4 preceding = layout.CollectRowBehind(item, AppContext.GetCurrent().GetLayoutSettings().GetRowTolerance(), 0f);
					if (preceding.GetCount() > 0)
					{
						RectangleF precedingBounds = preceding[0].GetItem().GetBounds2();
						if (System.Math.Abs(precedingBounds.Left - item.GetItem().GetBounds2().Left) < 1f)
						{
							RectangleF itemBounds = item.GetItem().GetBounds2();
							if (itemBounds.Left - following[0].GetItem().GetBounds2().Left >= 10f)
							{
								continue;
							}
						}
					}
					RectangleF nextBounds = following[0].GetItem().GetBounds2();
					// Example: a group 50 wide and a follower 210 wide give 4.2, so the follower
					// is not attached.
					if (nextBounds.Width / item.GetItem().GetBounds2().Width > 4f)
					{
						continue;
					}
					ShapeGroup shapes = item.GetItem() as ShapeGroup;
					// Groups of more than two elements reject a follower that starts over 10 units
					// to their left.
					if (shapes != null && shapes.GetCount() > 2)
					{
						RectangleF shapesBounds = shapes.GetBounds2();
						if (shapesBounds.Left - following[0].GetItem().GetBounds2().Left > 10f)
						{
							continue;
						}
					}
					// A bare ScriptTextBlock is first wrapped in a new ShapeGroup that takes its
					// slot, so the follower is added to the wrapper rather than to the text block.
					if (group is ScriptTextBlock)
					{
						group = WrapInShapeGroup(group, item, layout);
					}
					result = true;
					group.AddElement(following[0].GetItem());
					// Removing the follower's own entry keeps it from appearing both inside the
					// group and in the layout.
					following[0].Remove();
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Puts group inside a new ShapeGroup owned by owner, installs the wrapper in item's slot, and
	/// returns the wrapper read back through item so the caller adds to it.
	/// </summary>
	private static ShapeGroup2 WrapInShapeGroup(ShapeGroup2 group, PositionedItem item, GroupLayout owner)
	{
		LayoutItem3 original = group;
		ShapeGroup wrapper = new ShapeGroup();
		wrapper.SetOwner(owner);
		wrapper.AddElement(original);
		item.SetItem(wrapper);
		group = (ShapeGroup2)item.GetItem();
		return group;
	}

	/// <summary>
	/// Visits items in column order for vertical layouts and row order otherwise. Each item's
	/// visible, non-excluded neighbours on both sides are offered to TryAbsorb, and the break
	/// limits each item to absorbing one neighbour per call.
	/// </summary>
	private static bool AbsorbNeighbors(GroupLayout layout, ElementCollection4 excluded)
	{
		layout.Compact();
		ElementCollection4 neighbors = null;
		bool result = false;
		Orientation2 order = layout.GetIsVertical() ? Orientation2.Columns : Orientation2.Rows;
		ElementCollection4 ordered = layout.CollectElements(order, false);
		foreach (PositionedItem item in ordered)
		{
			if (!item.GetItem().IsVisible() || excluded.Contains(item))
			{
				continue;
			}
			if (layout.GetIsVertical())
			{
				// The vertical branch passes the layout width as an extent; the horizontal branch
				// below passes the layout height.
				neighbors = layout.FindNeighborsAhead(item, layout.GetBounds2().Width, 0f);
				neighbors.AddRange(layout.FindNeighborsBehind(item, layout.GetBounds2().Width, 0f));
			}
			else
			{
				neighbors = layout.CollectRowBehind(item, 0f, layout.GetBounds2().Height);
				neighbors.AddRange(layout.CollectRowAhead(item, 0f, layout.GetBounds2().Height));
			}
			neighbors.Exclude(excluded);
			foreach (PositionedItem neighbor in neighbors)
			{
				if (neighbor.GetItem().IsVisible() && TryAbsorb(neighbor, item, layout.GetIsVertical()))
				{
					result = true;
					break;
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Only a GroupLayout target can absorb. In a vertical layout the candidate must be nearly
	/// horizontally contained by the target, otherwise vertically aligned with it; on success its
	/// item moves into the target and its slot is removed.
	/// </summary>
	private static bool TryAbsorb(PositionedItem candidate, PositionedItem target, bool vertical)
	{
		if (!(target.GetItem() is GroupLayout))
		{
			return false;
		}
		if (!(vertical ? TextBlockGeometry.IsNearlyHorizontallyContained(target.GetItem(), candidate.GetItem()) : TextBlockGeometry.IsVerticallyAligned(target.GetItem(), candidate.GetItem())))
		{
			return false;
		}
		((GroupLayout)target.GetItem()).AddElement(candidate.GetItem());
		candidate.Remove();
		return true;
	}

	/// <summary>
	/// Walks items in row order; a vertical GroupLayout item takes every visible, non-excluded
	/// ShapeGroup that FindNeighborsAhead returns for it. No change flag is reported.
	/// </summary>
	private static void AttachGroupsToVerticalLayouts(GroupLayout layout, ElementCollection4 excluded)
	{
		foreach (PositionedItem item in layout.CollectElements(Orientation2.Rows, false))
		{
			if (!item.GetItem().IsVisible() || excluded.Contains(item))
			{
				continue;
			}
			ElementCollection4 neighbors = layout.FindNeighborsAhead(item, 0f, layout.GetBounds2().Width);
			neighbors.Exclude(excluded);
			foreach (PositionedItem neighbor in neighbors)
			{
				if (!neighbor.GetItem().IsVisible() || !(item.GetItem() is GroupLayout) || !(neighbor.GetItem() is ShapeGroup))
				{
					continue;
				}
				GroupLayout target = (GroupLayout)item.GetItem();
				if (target.GetIsVertical())
				{
					target.AddElement(neighbor.GetItem());
					neighbor.Remove();
				}
			}
		}
	}

	/// <summary>
	/// Walks in column order; when an item and a neighbour behind it are both vertical
	/// GroupLayouts, every entry of the neighbour moves into the item and the emptied neighbour
	/// slot is removed.
	/// </summary>
	private static void MergeAdjacentVerticalLayouts(GroupLayout layout, ElementCollection4 excluded)
	{
		foreach (PositionedItem item in layout.CollectElements(Orientation2.Columns, false))
		{
			if (!item.GetItem().IsVisible() || excluded.Contains(item))
			{
				continue;
			}
			ElementCollection4 neighbors = layout.FindNeighborsBehind(item, 0f, layout.GetBounds2().Width);
			neighbors.Exclude(excluded);
			foreach (PositionedItem neighbor in neighbors)
			{
				if (!neighbor.GetItem().IsVisible() || !(item.GetItem() is GroupLayout) || !(neighbor.GetItem() is GroupLayout))
				{
					continue;
				}
				GroupLayout target = (GroupLayout)item.GetItem();
				GroupLayout source = (GroupLayout)neighbor.GetItem();
				if (target.GetIsVertical() && source.GetIsVertical())
				{
					foreach (PositionedItem element in source)
					{
						target.AddElement(element.GetItem());
						element.Remove();
					}
					neighbor.Remove();
				}
			}
		}
	}

	/// <summary>
	/// Pairs of layouts go to TryMergeGrids; pairs of non-layouts go to MergePair only in a
	/// horizontal layout and only when they overlap vertically or IsAlignedBlock accepts them. A
	/// layout paired with a non-layout is not merged here.
	/// </summary>
	private static bool MergeAlignedNeighbors(GroupLayout layout, ElementCollection4 excluded)
	{
		bool result = false;
		Orientation2 order = layout.GetIsVertical() ? Orientation2.Columns : Orientation2.Rows;
		ElementCollection4 ordered = layout.CollectElements(order, false);
		foreach (PositionedItem item in ordered)
		{
			if (!item.GetItem().IsVisible() || excluded.Contains(item))
			{
				continue;
			}
			ElementCollection4 neighbors;
			if (layout.GetIsVertical())
			{
				neighbors = layout.FindNeighborsBehind(item, 0f, layout.GetBounds2().Width);
			}
			else
			{
				neighbors = layout.CollectRowAhead(item, layout.GetBounds2().Height, 0f);
			}
			neighbors.Exclude(excluded);
			foreach (PositionedItem neighbor in neighbors)
			{
				if (!neighbor.GetItem().IsVisible())
				{
					continue;
				}
				// Stays false in the grid branch, which reports its own result.
				bool mergeable = false;
				if (item.GetItem() is GroupLayout && neighbor.GetItem() is GroupLayout)
				{
					result |= TryMergeGrids(item, neighbor, layout);
				}
				else if (!(item.GetItem() is GroupLayout) && !(neighbor.GetItem() is GroupLayout) && !layout.GetIsVertical())
				{
					mergeable = TextBlockGeometry.HasVerticalOverlap(item.GetItem(), neighbor.GetItem()) || IsAlignedBlock(item.GetItem(), neighbor.GetItem());
				}
				if (mergeable)
				{
					result |= MergePair(item, neighbor);
				}
			}
		}
		return result;
	}

	/// <summary>
	/// For a non-excluded child layout followed by exactly one ShapeGroup (row tolerance 0.5),
	/// finds the first child of that layout under which the ShapeGroup is nearly horizontally
	/// contained, then moves into it each element of the ShapeGroup that lies horizontally within
	/// it.
	/// </summary>
	private static bool MergeIntoContainedGroups(GroupLayout layout, ElementCollection4 excluded)
	{
		ShapeGroup2 target = null;
		ElementCollection4 following = null;
		bool result = false;
		foreach (PositionedItem item in layout)
		{
			if (!(item.GetItem() is GroupLayout) || excluded.Contains(item))
			{
				continue;
			}
			target = null;
			following = layout.CollectRowAhead(item, 0.5f, 0f);
			if (following.GetCount() == 1 && following[0].GetItem() is ShapeGroup)
			{
				foreach (PositionedItem child in (GroupLayout)item.GetItem())
				{
					if (TextBlockGeometry.IsNearlyHorizontallyContained(child.GetItem(), following[0].GetItem()))
					{
						target = child.GetItem() as ShapeGroup2;
						break;
					}
				}
			}
			// Also reached when the matching child is not a ShapeGroup2, because the as-cast
			// yields null.
			if (target == null)
			{
				continue;
			}
			foreach (PositionedItem element in (ShapeGroup)following[0].GetItem())
			{
				if (TextBlockGeometry.IsHorizontallyContained(element.GetItem(), target))
				{
					target.AddElement(element.GetItem());
					element.Remove();
					result = true;
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Compares the two layouts column by column at equal index and fails at the first pair that is
	/// not mutually vertically aligned; an empty first layout counts as aligned.
	/// </summary>
	private static bool HaveAlignedColumns(GroupLayout first, GroupLayout second)
	{
		bool result = true;
		ElementCollection4 firstColumns = first.CollectElements(Orientation2.Columns, false);
		ElementCollection4 secondColumns = second.CollectElements(Orientation2.Columns, false);
		int index = 0;
		foreach (PositionedItem item in firstColumns)
		{
			if (!TextBlockGeometry.AreMutuallyVerticallyAligned(item.GetItem(), secondColumns[index++].GetItem()))
			{
				result = false;
				break;
			}
		}
		return result;
	}

	/// <summary>
	/// Two vertical layouts with equal element counts and aligned columns become one grid holding
	/// one new GroupLayout per element index, filled first from first and then from second.
	/// Example: [A1,A2,A3] and [B1,B2,B3] give columns {A1,B1}, {A2,B2}, {A3,B3}. The grid replaces
	/// first and second is removed only when no overlap is found; otherwise both stay untouched.
	/// </summary>
	internal static bool TryMergeGrids(PositionedItem first, PositionedItem second, GroupLayout container)
	{
		bool result = false;
		GroupLayout firstLayout = (GroupLayout)first.GetItem();
		GroupLayout secondLayout = (GroupLayout)second.GetItem();
		if (firstLayout.GetIsVertical() && secondLayout.GetIsVertical() && firstLayout.CountElements() == secondLayout.CountElements() && HaveAlignedColumns(firstLayout, secondLayout))
		{
			GroupLayout grid = new GroupLayout(true);
			List<GroupLayout> columns = new List<GroupLayout>();
			for (int i = 0; i < firstLayout.CountElements(); i++)
			{
				GroupLayout newColumn = new GroupLayout(false);
				columns.Add(newColumn);
			}
			SplitIntoColumns(firstLayout, columns);
			SplitIntoColumns(secondLayout, columns);
			foreach (GroupLayout column in columns)
			{
				grid.AddElement(column);
			}
			bool overlaps = HasOverlap(grid);
			overlaps = overlaps || OverlapsOthers(grid, container, first, second);
			if (!overlaps)
			{
				second.Remove();
				first.SetItem(grid);
				result = true;
			}
		}
		return result;
	}

	/// <summary>
	/// Appends the i-th element in column order to columns[i]; columns must hold at least as many
	/// entries as the layout yields.
	/// </summary>
	internal static void SplitIntoColumns(GroupLayout layout, List<GroupLayout> columns)
	{
		int index = -1;
		foreach (PositionedItem item in layout.CollectElements(Orientation2.Columns, false))
		{
			index++;
			GroupLayout column = columns[index];
			column.AddElement(item.GetItem());
		}
	}

	/// <summary>
	/// Compares only the first column with each later one, not every pair, and stops at the first
	/// horizontal overlap.
	/// </summary>
	internal static bool HasOverlap(GroupLayout layout)
	{
		PositionedItem first = null;
		bool result = false;
		ElementCollection4 columns = layout.CollectElements(Orientation2.Columns, false);
		foreach (PositionedItem item in columns)
		{
			if (first == null)
			{
				first = item;
			}
			else if (TextBlockGeometry.HasHorizontalOverlap(first.GetItem(), item.GetItem()))
			{
				result = true;
				break;
			}
		}
		return result;
	}

	/// <summary>
	/// Any entry of container lying within the grid bounds, apart from the two source entries,
	/// counts as an overlap and blocks the merge.
	/// </summary>
	private static bool OverlapsOthers(GroupLayout grid, GroupLayout container, PositionedItem first, PositionedItem second)
	{
		ElementCollection4 covered = container.SelectWithin(grid.GetBounds2());
		covered.Exclude(first);
		covered.Exclude(second);
		return !covered.IsEmpty();
	}

	/// <summary>
	/// Reuses first when it already is a ShapeGroup; otherwise wraps it in a new ShapeGroup that
	/// takes first's slot and former owner. second is removed only if the group accepts it. Returns
	/// true if either step changed anything.
	/// </summary>
	private static bool MergePair(PositionedItem first, PositionedItem second)
	{
		bool result = false;
		ShapeGroup group = null;
		if (first.GetItem() is ShapeGroup)
		{
			group = (ShapeGroup)first.GetItem();
		}
		else
		{
			group = new ShapeGroup();
			LayoutItem3 owner = first.GetItem().GetOwner();
			if (group.AddElement(first.GetItem()))
			{
				first.SetItem(group);
				group.SetOwner(owner);
				result = true;
			}
		}
		if (group.AddElement(second.GetItem()))
		{
			second.Remove();
			result = true;
		}
		return result;
	}

	/// <summary>
	/// Applies only when second is a ShapeGroup whose line spacing is at least the vertical gap
	/// between the two. A ShapeGroup first also needs nonzero spacing, second starting at most 10
	/// units right of first and less than four times as wide; a ScriptTextBlock first needs mutual
	/// horizontal containment. Both cases require equal rotation; any other first gives false.
	/// </summary>
	internal static bool IsAlignedBlock(LayoutItem3 first, LayoutItem3 second)
	{
		ShapeGroup group = second as ShapeGroup;
		bool result = false;
		if (group != null)
		{
			if (first is ShapeGroup)
			{
				if (group.GetLineSpacing() != 0f && group.GetLineSpacing() >= TextBlockGeometry.VerticalGap(first, second))
				{
					RectangleF secondBounds = second.GetBounds2();
					if (secondBounds.X - first.GetBounds2().X <= 10f)
					{
						RectangleF widthBounds = second.GetBounds2();
						if (widthBounds.Width / first.GetBounds2().Width < 4f)
						{
							return second.GetRotation() == first.GetRotation();
						}
					}
				}
				return false;
			}
			if (first is ScriptTextBlock)
			{
				float spacing = group.GetLineSpacing();
				result = (spacing >= TextBlockGeometry.VerticalGap(first, second) && TextBlockGeometry.AreMutuallyHorizontallyContained(first, second));
			}
		}
		return result && second.GetRotation() == first.GetRotation();
	}

	/// <summary>
	/// A non-excluded child layout with exactly one element is replaced by child[0][0], which is
	/// then owned by this layout, removing one level of nesting.
	/// </summary>
	private static bool UnwrapSingleLayouts(GroupLayout layout, ElementCollection4 excluded)
	{
		bool result = false;
		foreach (PositionedItem item in layout)
		{
			if (!(item.GetItem() is GroupLayout))
			{
				continue;
			}
			if (!excluded.Contains(item))
			{
				GroupLayout child = (GroupLayout)item.GetItem();
				if (child.CountElements() == 1)
				{
					item.SetItem(child[0][0]);
					item.GetItem().SetOwner(layout);
					result = true;
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Splits entries into script items (a ScriptTextBlock, or a ShapeGroup whose only element is
	/// one) and all others, then buckets script items into lines by comparing each Y position with
	/// every line's first member through AreClose. Lines of two or more members move into new
	/// ShapeGroups in list order; single-member lines stay where they are.
	/// </summary>
	private static void GroupScriptBlocksByLine(GroupLayout layout)
	{
		List<PositionedItem> scriptItems = new List<PositionedItem>();
		List<PositionedItem> otherItems = new List<PositionedItem>();
		foreach (PositionedItem item in layout)
		{
			if (item.GetItem() is ScriptTextBlock)
			{
				scriptItems.Add(item);
				continue;
			}
			ShapeGroup single = item.GetItem() as ShapeGroup;
			bool found = false;
			if (single != null && single.CountElements() == 1)
			{
				foreach (PositionedItem element in single)
				{
					if (element.GetItem() is ScriptTextBlock)
					{
						scriptItems.Add(item);
						found = true;
						break;
					}
				}
				if (found)
				{
					continue;
				}
			}
			otherItems.Add(item);
		}
		List<List<PositionedItem>> lines = new List<List<PositionedItem>>();
		for (int i = 0; i < scriptItems.Count; i++)
		{
			PositionedItem current = scriptItems[i];
			// The first script item always opens the first line.
			if (i == 0)
			{
				List<PositionedItem> firstLine = new List<PositionedItem>();
				firstLine.Add(current);
				lines.Add(firstLine);
				continue;
			}
			bool matched = false;
			foreach (List<PositionedItem> line in lines)
			{
				if (TextBlockGeometry.AreClose(line[0].GetItem().GetPosition().Y, current.GetItem().GetPosition().Y))
				{
					matched = true;
					line.Add(current);
					break;
				}
			}
			if (!matched)
			{
				List<PositionedItem> newLine = new List<PositionedItem>();
				newLine.Add(current);
				lines.Add(newLine);
			}
		}
		List<ShapeGroup> groups = new List<ShapeGroup>();
		foreach (List<PositionedItem> line in lines)
		{
			if (line.Count >= 2)
			{
				ShapeGroup group = new ShapeGroup();
				for (int j = 0; j < line.Count; j++)
				{
					PositionedItem member = line[j];
					if (j == 0)
					{
						group.AddElement(member.GetItem());
						member.Remove();
						continue;
					}
					// If extending the current group to this member would intersect a non-script
					// item, the group so far is closed and a new one begins with this member.
					RectangleF bounds = RectangleF.Union(group.GetBounds2(), member.GetItem().GetBounds2());
					foreach (PositionedItem other in otherItems)
					{
						if (bounds.IntersectsWith(other.GetItem().GetBounds2()))
						{
							// A split-off group is added to the layout at once, while the last
							// group of each line waits in groups until every line is processed.
							layout.AddElement(group);
							group = new ShapeGroup();
							break;
						}
					}
					group.AddElement(member.GetItem());
					member.Remove();
				}
				if (group.CountElements() > 0)
				{
					groups.Add(group);
				}
			}
		}
		foreach (ShapeGroup finished in groups)
		{
			layout.AddElement(finished);
		}
	}

	/// <summary>
	/// Child layouts that ShouldCollapse accepts are flattened into one ShapeGroup taking their
	/// slot and owner; the rest only have their script blocks regrouped by line. Only collapses
	/// count as changes.
	/// </summary>
	private static bool CollapseLayouts(GroupLayout layout, ElementCollection4 excluded)
	{
		bool result = false;
		foreach (PositionedItem item in layout)
		{
			if (!item.GetItem().IsVisible() || !(item.GetItem() is GroupLayout) || excluded.Contains(item))
			{
				continue;
			}
			GroupLayout child = (GroupLayout)item.GetItem();
			if (ShouldCollapse(child))
			{
				ShapeGroup group = new ShapeGroup();
				group.SetOwner(child.GetOwner());
				foreach (PositionedItem element in child)
				{
					group.AddElement(element.GetItem());
					element.Remove();
				}
				item.SetItem(group);
				result = true;
			}
			else
			{
				GroupScriptBlocksByLine(child);
			}
		}
		return result;
	}

	/// <summary>
	/// True when every entry is a ContourMarker or a non-empty ShapeGroup made only of
	/// ContourMarkers; an empty layout gives true, an empty ShapeGroup gives false.
	/// </summary>
	private static bool ContainsOnlyContours(GroupLayout layout)
	{
		foreach (PositionedItem item in layout)
		{
			if (item.GetItem() is ContourMarker)
			{
				continue;
			}
			ShapeGroup group = item.GetItem() as ShapeGroup;
			if (group != null && group.CountElements() > 0)
			{
				foreach (PositionedItem element in group)
				{
					if (!(element.GetItem() is ContourMarker))
					{
						return false;
					}
				}
				continue;
			}
			return false;
		}
		return true;
	}

	/// <summary>
	/// First rule: a vertical layout whose first item is a long line and whose gap is tight, with
	/// no ShapeGroup, GroupLayout or entry of aspect ratio 3.5 or more. Fallback: at least two
	/// elements, only wide gaps, and not made entirely of contours.
	/// </summary>
	private static bool ShouldCollapse(GroupLayout layout)
	{
		bool collapse = layout.GetIsVertical() && TextBlockGeometry.IsLongLine(layout[0][0]) && layout.HasTightGap();
		foreach (PositionedItem item in layout)
		{
			if (item.GetItem() is ShapeGroup || item.GetItem() is GroupLayout || TextBlockGeometry.AspectRatio(item.GetItem()) >= 3.5)
			{
				collapse = false;
				break;
			}
		}
		if (!collapse)
		{
			collapse = layout.CountElements() >= 2 && layout.HasOnlyWideGaps() && !ContainsOnlyContours(layout);
		}
		return collapse;
	}

	/// <summary>
	/// Packs groups once, then alternates row and column extraction, each through a fresh
	/// RectanglePacker over the latest result, until an iteration in which neither reports a
	/// change. Only the packed output of TryPackGroups is used.
	/// </summary>
	public static GroupLayout OptimizeLayout(GroupLayout layout)
	{
		GroupLayout packed = null;
		RectanglePacker packer = new RectanglePacker(layout);
		packer.TryPackGroups(false, out packed);
		bool changed;
		do
		{
			changed = false;
			packer = new RectanglePacker(packed);
			changed |= packer.ExtractFromRows(out packed);
			packer = new RectanglePacker(packed);
			changed |= packer.ExtractFromColumns(out packed);
		}
		while (changed);
		return packed;
	}
}
