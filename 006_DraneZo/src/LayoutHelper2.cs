/*
 * Regroups the layout nodes inside an ElementGroup in two passes. ProcessNodes walks line-sorted
 * cursors and tries to grow each TextLineLayout3 chain with rows built from nearby, regularly
 * spaced neighbours, first through ExtendNextInRow and then through ExtendPrevious. ProcessGroups
 * lets each visible node absorb the nodes whose bounds intersect it. Both passes clear moved nodes
 * from their cursors and collect them in a RegionLayout, then add that region back to the group
 * after the loop and prune empty groups. A SortedItems of excluded cursors is skipped throughout,
 * and each pass returns whether anything changed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

internal sealed class LayoutHelper2
{
    /// <summary>
    /// Runs ProcessNodes with an empty exclusion set.
    /// </summary>
    internal static bool ProcessRoot(ElementGroup group)
    {
        return ProcessNodes(group, new SortedItems());
    }

    internal static bool ProcessNodes(ElementGroup group, SortedItems excluded)
    {
        if (group == null)
        {
            return false;
        }

        bool changed = false;
        RegionLayout region = new RegionLayout();

        // The node's location is compared before and after the attempt. A node that moved is
        // handed to the region and cleared from its cursor, to be added back with the region after
        // the loop.
        foreach (GridCursor cursor in group.GetSelection(SortKey.Line, false))
        {
            if (!excluded.Contains(cursor))
            {
                PointF location = cursor.GetCurrent().GetLocation();
                // With ||, the backwards attempt runs only when the forward one did not extend the
                // chain.
                bool extended = TryExtendChain(cursor, group, region, excluded, false) ||
                                TryExtendChain(cursor, group, region, excluded, true);

                if (location != cursor.GetCurrent().GetLocation())
                {
                    region.AddElement(cursor.GetCurrent());
                    cursor.ClearCurrent();
                }

                changed |= extended;
            }
        }

        // Collected nodes return to the group in one step, then empty groups left behind by
        // cleared cursors are pruned.
        group.AddFromGroup(region);
        group.PruneEmptyGroups();

        return changed;
    }

    /// <summary>
    /// Alignment is handed entirely to LineSimplifier.SimplifyAll with an empty exclusion set.
    /// </summary>
    internal static bool ProcessAlignRoot(ElementGroup group)
    {
        return LineSimplifier.SimplifyAll(group, new SortedItems());
    }

    internal static bool ProcessGroupsRoot(ElementGroup group)
    {
        return ProcessGroups(group, new SortedItems());
    }

    internal static bool ProcessGroups(ElementGroup group, SortedItems excluded)
    {
        if (group == null)
        {
            return false;
        }

        bool changed = false;
        SortedItems candidates = group.GetSelection(SortKey.Group, true);
        RegionLayout region = new RegionLayout();

        foreach (GridCursor cursor in candidates)
        {
            // Rows, excluded cursors, hidden nodes and nodes with empty bounds never act as
            // absorbers.
            if (cursor.GetCurrent() is LayoutRow || excluded.Contains(cursor) || !cursor.GetCurrent().IsVisible())
            {
                continue;
            }

            if (cursor.GetCurrent().GetBounds2().IsEmpty)
            {
                continue;
            }

            // Absorption candidates are everything intersecting the node's bounds except the node
            // itself, rows and excluded cursors.
            SortedItems intersecting = group.SelectIntersecting(cursor.GetCurrent().GetBounds2(), false);

            intersecting.Remove(cursor);
            RemoveRows(intersecting);
            intersecting.Remove(excluded);

            bool absorbed = AbsorbsIntersectingGroups(cursor, intersecting);

            if (absorbed)
            {
                // When RemoveChildrenOf moves nothing, the hit-target groups of the item and of
                // the cursor node are pruned, and whichever node is no longer attached is
                // collected into the region. The null checks allow for cursors whose node was
                // cleared in an earlier pass of this loop.
                foreach (GridCursor item in intersecting)
                {
                    if (!RemoveChildrenOf(item, region))
                    {
                        PathNode2 itemNode = item.GetCurrent();
                        if (itemNode != null)
                        {
                            ElementGroup itemTarget = itemNode.GetHitTarget();
                            if (itemTarget != null) itemTarget.PruneEmptyGroups();
                            if (!itemNode.IsAttached())
                                region.AddElement(itemNode);
                        }

                        PathNode2 cursorNode = cursor.GetCurrent();
                        if (cursorNode != null)
                        {
                            ElementGroup cursorTarget = cursorNode.GetHitTarget();
                            if (cursorTarget != null) cursorTarget.PruneEmptyGroups();
                            if (!cursorNode.IsAttached())
                                region.AddElement(cursorNode);
                        }
                    }
                    item.ClearCurrent();
                    cursor.ClearCurrent();
                }
            }
            changed |= absorbed;
        }

        group.AddFromGroup(region);
        group.PruneEmptyGroups();
        return changed;
    }

    /// <summary>
    /// Only a ScriptedAtom whose GetSingleCount() is zero gives up its children; each child goes to
    /// the region and is cleared. Returns true when at least one child moved, false for any other
    /// node or for an atom with no children.
    /// </summary>
    internal static bool RemoveChildrenOf(GridCursor cursor, RegionLayout region)
    {
        bool removed = false;
        ScriptedAtom atom = cursor.GetCurrent() as ScriptedAtom;

        if (atom != null && atom.GetSingleCount() == 0)
        {
            foreach (GridCursor child in atom.ToAtomCollection())
            {
                removed = true;
                region.AddElement(child.GetCurrent());
                child.ClearCurrent();
            }
        }

        return removed;
    }

    /// <summary>
    /// Takes the first element of row index of source through a segment cursor and adds it to
    /// target; with clear set, that segment is also cleared in source.
    /// </summary>
    internal static void MoveChild(TextLineLayout3 source, int index, TextLineLayout3 target, bool clear)
    {
        GridCursor child = source[index].CreateSegment(0);

        target.AddElement(child.GetCurrent());

        if (clear)
        {
            child.ClearCurrent();
        }
    }

    /// <summary>
    /// Fetches neighbours in one direction with the arguments 0.3 and 0, then keeps them only if
    /// they line up horizontally with a chain cursor. It then builds new rows from them starting at
    /// the chain's first row when going backwards, or its last row when going forwards. On success
    /// the built chain is added to the chain and every neighbour moves to the region.
    /// </summary>
    private static bool TryExtendChain(GridCursor cursor, ElementGroup group, RegionLayout region, SortedItems excluded, bool backwards)
    {
        SortedItems neighbours;
        TextLineLayout3 chain;

        bool extended = false;

        neighbours = backwards ? group.ExtendPrevious(cursor, 0.3f, 0f) : group.ExtendNextInRow(cursor, 0.3f, 0f);

        RemoveRows(neighbours);
        neighbours.Remove(excluded);

        if (IsAlignedWithChain(neighbours, cursor))
        {
            chain = cursor.GetCurrent() as TextLineLayout3;

            if (chain == null)
            {
                throw new InvalidOperationException("Invalid table container structure for border retrieving");
            }

            TextLineLayout3 built;

            if (TryBuildChain(backwards ? chain[0][0] : chain[chain.RowCount() - 1][0], neighbours, out built, group, backwards))
            {
                chain.AddElement(built);
                extended = true;

                foreach (GridCursor neighbour in neighbours)
                {
                    region.AddElement(neighbour.GetCurrent());
                    neighbour.ClearCurrent();
                }
            }
        }

        return extended;
    }

    /// <summary>
    /// Walks from the end so RemoveAtIndex does not shift indexes still to be visited.
    /// </summary>
    private static void RemoveRows(SortedItems items)
    {
        for (int index = items.ItemCount() - 1; index >= 0; index--)
        {
            if (items[index].GetCurrent() is LayoutRow)
            {
                items.RemoveAtIndex(index);
            }
        }
    }

    /// <summary>
    /// Each step takes the edge row of every item and the row behind it. The step is accepted when
    /// every previous node is near every edge node and either spacing is regular with no blocking
    /// groups or the edge sits closer to start than to the next row. Accepted edge nodes become a
    /// new row and the base for the next step. The loop stops at the first rejected step or when
    /// items run out; it returns true if at least one row was added.
    /// </summary>
    internal static bool TryBuildChain(PathNode2 start, SortedItems items, out TextLineLayout3 chain, ElementGroup group, bool backwards)
    {
        SortedItems edge;

        bool matched;

        bool built = false;
        chain = null;
        List<PathNode2> previous = new List<PathNode2>();

        previous.Add(start);

        do
        {
            edge = CollectEdgeItems(items, backwards, false);
            SortedItems nextEdge = CollectEdgeItems(items, backwards, true);

            matched = AllHaveMatch(previous, edge);
            // & binds tighter than | and neither short-circuits, so this reads AllHaveMatch and
            // ((HasRegularSpacing and HasNoBlockingGroups) or IsGapLargerThanSpacing), with every
            // check evaluated each time.
            matched &= HasRegularSpacing(previous, edge) & HasNoBlockingGroups(start, edge, group) | IsGapLargerThanSpacing(edge, nextEdge, start);

            if (matched)
            {
                built = true;

                if (chain == null)
                {
                    chain = new TextLineLayout3();
                }

                previous.Clear();

                foreach (GridCursor item in edge)
                {
                    previous.Add(item.GetCurrent());
                    item.ClearCurrent();
                }

                chain.AddRow(previous);
                // Chains emptied by clearing their edge rows are dropped from items so they are
                // not picked up again.
                RemoveEmptyChains(items);
            }

            matched &= !items.IsEmpty();
        }
        while (matched);

        if (chain != null)
        {
            chain.RemoveElement(start);
        }

        return built;
    }

    /// <summary>
    /// Averages the vertical gap over every edge and nextEdge pair and the gap from each edge item
    /// to start. For example, pair gaps of 4 and 6 average 5, and start gaps averaging 2 give true.
    /// With an empty nextEdge, pairs is 0 and 0f/0 yields NaN, so the result is false; an empty
    /// edge makes both averages NaN.
    /// </summary>
    private static bool IsGapLargerThanSpacing(SortedItems edge, SortedItems nextEdge, PathNode2 start)
    {
        float averageGap = 0f;
        float averageStartGap;

        int i, j;

        int pairs = 0;
        averageStartGap = 0f;

        for (i = 0; i < edge.ItemCount(); i++)
        {
            for (j = 0; j < nextEdge.ItemCount(); j++)
            {
                pairs++;
                averageGap += (float)LayoutMath.VerticalGapBetween(edge[i].GetCurrent(), nextEdge[j].GetCurrent());
            }

            averageStartGap += (float)LayoutMath.VerticalGapBetween(edge[i].GetCurrent(), start);
        }

        averageStartGap /= edge.ItemCount();
        averageGap /= pairs;

        return averageGap > 1f && averageStartGap < averageGap;
    }

    /// <summary>
    /// Unions start's bounds with the bounds of the node after each edge item, then inspects groups
    /// within 0.001 of that area. A wide group with two or more elements, or a non-wide group with
    /// three or more rows, blocks the chain; wide groups with fewer than two elements are ignored.
    /// </summary>
    private static bool HasNoBlockingGroups(PathNode2 start, SortedItems edge, ElementGroup group)
    {
        ElementGroup nested;

        bool free = true;
        RectangleF bounds = start.GetBounds2();

        foreach (GridCursor item in edge)
        {
            bounds = RectangleF.Union(bounds, item.GetCurrent().GetNext().GetBounds2());
        }

        foreach (GridCursor near in group.SelectNear(bounds, 0.001f))
        {
            if (near.GetCurrent() is ElementGroup)
            {
                nested = (ElementGroup)near.GetCurrent();

                if (LayoutMath.IsWide(near.GetCurrent()))
                {
                    if (nested.CountElements() < 2)
                    {
                        continue;
                    }

                    free = false;
                    break;
                }

                if (nested.RowCount() >= 3)
                {
                    free = false;
                    break;
                }
            }
        }

        return free;
    }

    /// <summary>
    /// True only when items is non-empty and every node is near every item. The break leaves only
    /// the inner loop, but result stays false once cleared. With no nodes, the result is just
    /// whether items is non-empty.
    /// </summary>
    internal static bool AllHaveMatch(List<PathNode2> nodes, SortedItems items)
    {
        bool result = !items.IsEmpty();

        foreach (PathNode2 node in nodes)
        {
            foreach (GridCursor item in items)
            {
                if (!LayoutMath.IsNearby(node, item.GetCurrent()))
                {
                    result = false;
                    break;
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Measures horizontal gaps between consecutive items. Their mean divided by 0.3 (the float
    /// value widened) must be at most 2.5, so a mean of 0.6 gives 2.0 and passes, while 0.9 gives
    /// 3.0 and fails. A zero mean or a single item passes; empty items or empty nodes fail.
    /// </summary>
    private static bool HasRegularSpacing(List<PathNode2> nodes, SortedItems items)
    {
        bool regular = !items.IsEmpty() && nodes.Count != 0;

        if (regular)
        {
            GridCursor previous = null;

            List<double> gaps = new List<double>();

            foreach (GridCursor item in items)
            {
                if (previous != null)
                {
                    double gap = LayoutMath.HorizontalGapBetween(item.GetCurrent(), previous.GetCurrent());

                    gaps.Add(gap);
                }

                previous = item;
            }

            if (gaps.Count != 0)
            {
                double mean = Statistics.Mean(gaps);
                regular = mean != 0d ? mean / 0.30000001192092896 <= 2.5 : true;
            }
        }

        return regular;
    }

    /// <summary>
    /// Going from the end, prunes each chain item and removes and clears the ones left empty; items
    /// that are not chains are untouched.
    /// </summary>
    internal static void RemoveEmptyChains(SortedItems items)
    {
        for (int index = items.ItemCount() - 1; index >= 0; index--)
        {
            GridCursor item = items[index];
            TextLineLayout3 chain = item.GetCurrent() as TextLineLayout3;

            if (chain == null)
            {
                continue;
            }

            chain.PruneEmptyGroups();

            if (chain.IsEmptyGroup())
            {
                item.ClearCurrent();
                items.RemoveAtIndex(index);
            }
        }
    }

    /// <summary>
    /// With next false, each chain contributes its last row going backwards or its first row going
    /// forwards. With next true, it contributes the row beside that one, if present. For a
    /// three-row chain going backwards, edge uses row 2 and nextEdge row 1. Empty chains are
    /// cleared and skipped, and ShapeSequence items are added as they are in both modes.
    /// </summary>
    private static SortedItems CollectEdgeItems(SortedItems items, bool backwards, bool next)
    {
        SortedItems edge = new SortedItems();

        foreach (GridCursor item in items)
        {
            TextLineLayout3 chain = item.GetCurrent() as TextLineLayout3;

            if (chain != null)
            {
                if (chain.CountElements() == 0)
                {
                    item.ClearCurrent();
                    continue;
                }

                if (next)
                {
                    if (backwards)
                    {
                        if (chain.RowCount() - 2 >= 0)
                        {
                            edge.Append(chain[chain.RowCount() - 2].CreateSegment(0));
                        }
                    }
                    else if (chain.RowCount() > 1)
                    {
                        edge.Append(chain[1].CreateSegment(0));
                    }
                }
                else if (backwards)
                {
                    edge.Append(chain[chain.RowCount() - 1].CreateSegment(0));
                }
                else
                {
                    edge.Append(chain[0].CreateSegment(0));
                }
            }

            if (item.GetCurrent() is ShapeSequence)
            {
                edge.Append(item);
            }
        }

        return edge;
    }

    /// <summary>
    /// Requires a chain cursor and only narrow neighbours, none wide and none with aspect ratio
    /// above 1. It then accepts if either rectangle mostly overlaps the other horizontally.
    /// </summary>
    private static bool IsAlignedWithChain(SortedItems items, GridCursor cursor)
    {
        if (!(cursor.GetCurrent() is TextLineLayout3))
        {
            return false;
        }

        foreach (GridCursor item in items)
        {
            if (LayoutMath.IsWide(item.GetCurrent()) || LayoutMath.AspectRatio(item.GetCurrent()) > 1f)
            {
                return false;
            }
        }

        RectangleF bounds = items.GetUnionBounds();

        if (!LayoutMath.IsMostlyHorizontallyOverlappingRect(cursor.GetCurrent().GetBounds2(), bounds))
        {
            return LayoutMath.IsMostlyHorizontallyOverlappingRect(bounds, cursor.GetCurrent().GetBounds2());
        }

        return true;
    }

    /// <summary>
    /// A visible non-group item overlapping the cursor sets absorbed to true. An overlapping group
    /// is searched recursively within the overlap area, and absorbed takes that search's result.
    /// When the search succeeds, the group is pruned and set back on its cursor.
    /// </summary>
    private static bool AbsorbsIntersectingGroups(GridCursor cursor, SortedItems items)
    {
        bool absorbed = false;

        foreach (GridCursor item in items)
        {
            if (!item.GetCurrent().IsVisible())
            {
                continue;
            }

            ElementGroup nested;
            RectangleF overlap = RectangleF.Intersect(cursor.GetCurrent().GetBounds2(), item.GetCurrent().GetBounds2());

            if (!overlap.IsEmpty && item.GetCurrent() is ElementGroup)
            {
                nested = (ElementGroup)item.GetCurrent();
                SortedItems inner = nested.SelectIntersecting(overlap);

                absorbed = AbsorbsIntersectingGroups(cursor, inner);

                if (absorbed)
                {
                    nested.PruneEmptyGroups();
                    item.SetCurrent(nested);
                }
            }
            else if (!overlap.IsEmpty)
            {
                absorbed = true;
            }
        }

        return absorbed;
    }

    internal static int GetMaxDepth()
    {
        return 5;
    }
}
