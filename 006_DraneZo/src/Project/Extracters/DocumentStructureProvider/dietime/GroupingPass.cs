/*
 * Drives the grouping of a LayoutRow tree from the bottom up. CollectNodes and ProcessGroups
 * settle child rows first, then run merge helpers on each visible row in rounds until a round
 * changes nothing, pruning emptied slots after each round that did change something. Both finish
 * with one-off passes that attach lines found to the right and merge rows found to the left. Every
 * helper moves a node by adding it to its new container and clearing its old slot, and skips
 * excluded cursors. OperandWriter, a leaf inline rule that writes element attributes inside a
 * pushed scope, sits between the partial class parts.
 */
using System;
using System.Text;
using System.Drawing;
using System.Collections.Generic;
using System.Linq;

namespace Project.Extracters.DocumentStructureProvider.dietime
{
    internal sealed partial class GroupingPass
    {
        /// <summary>
        /// Starts the first bottom-up pass with an empty exclusion set.
        /// </summary>
        internal static void CollectNodes(LayoutRow row)
        {
            SortedItems excluded = new SortedItems();
            CollectNodes(row, excluded);
        }

        /// <summary>
        /// Recurses into visible, non-excluded child rows before processing this row, so inner rows
        /// are settled before their parent regroups them. A null row returns at once. An invisible
        /// row is not processed itself, but its visible child rows still are.
        /// </summary>
        internal static void CollectNodes(LayoutRow row, SortedItems excluded)
        {
            if (row == null)
            {
                return;
            }
            foreach (var cursor in row)
            {
                if (!cursor.GetCurrent().IsVisible())
                {
                    continue;
                }
                if (cursor.GetCurrent() is LayoutRow && !excluded.Contains(cursor))
                {
                    // This call uses the one-argument overload, so each child row starts with its
                    // own empty exclusion set instead of this one.
                    CollectNodes((LayoutRow)cursor.GetCurrent());
                }
            }
            if (row.IsVisible())
            {
                ProcessContainer(row, excluded);
            }
        }

        /// <summary>
        /// Second bottom-up pass. After recursing into visible child rows, it repeats
        /// MergeFollowingText with the height check on until nothing changes, then runs
        /// AttachRightLines and MergeLeftRows once each.
        /// </summary>
        internal static void ProcessGroups(LayoutRow row)
        {
            if (row == null)
            {
                return;
            }
            foreach (var cursor in row)
            {
                if (!cursor.GetCurrent().IsVisible())
                {
                    continue;
                }
                if (cursor.GetCurrent() is LayoutRow)
                {
                    ProcessGroups((LayoutRow)cursor.GetCurrent());
                }
            }
            if (row.IsVisible())
            {
                // A fresh set for each row; none of the helpers called here add to it.
                SortedItems excluded = new SortedItems();
                bool changed;
                do
                {
                    changed = false;
                    changed |= MergeFollowingText(row, excluded, true);
                    if (changed)
                    {
                        row.PruneEmptyGroups();
                    }
                }
                while (changed);
                AttachRightLines(row, excluded);
                MergeLeftRows(row, excluded);
            }
        }

        /// <summary>
        /// Follows GetNext links from node until it reaches a LayoutRow, which may be node itself,
        /// sets found to true and returns that row. If the chain ends first, it sets found to false
        /// and returns null. Recursion depth equals the number of links followed.
        /// </summary>
        internal static PathNode2 FindRootContainer(PathNode2 node, ref bool found)
        {
            PathNode2 current = node;
            if (current == null)
            {
                found = false;
                return null;
            }
            if (!(node is LayoutRow))
            {
                return FindRootContainer((node.GetNext()), ref found);
            }
            found = true;
            return node;
        }

        /// <summary>
        /// Mirrors a row tree as nested TextLineLayout3 lines. Each nested LayoutRow becomes a
        /// nested line through recursion, and every other node is handed to AddElement as it is.
        /// The source row's slots are not cleared. A null row gives null.
        /// </summary>
        internal static TextLineLayout3 BuildTreeCopy(LayoutRow row)
        {
            if (row == null)
            {
                return null;
            }
            TextLineLayout3 copy = new TextLineLayout3();
            foreach (var cursor in row)
            {
                if (cursor.GetCurrent() is LayoutRow)
                {
                    TextLineLayout3 child = BuildTreeCopy((LayoutRow)cursor.GetCurrent());
                    copy.AddElement(child);
                }
                else
                {
                    copy.AddElement(cursor.GetCurrent());
                }
            }
            return copy;
        }
    }

    /// <summary>
    /// Leaf rule with an inline value kind. One method opens a scope and writes opening text;
    /// CanRestore writes the element's attributes, then closes with text and pops the scope.
    /// </summary>
    internal sealed class OperandWriter : RuleBase2
    {
        /// <summary>
        /// Pushes a Scoped level and writes the decoded opening text; always returns false.
        /// </summary>
        public override bool __n5e86a54b6ddd527ddee0fec7(Element6 element, ScopeContext2 scope)
        {
            scope.PushScope(AccessLevel.Scoped);
            scope.GetEnvironment().WriteText(scope, StringDecoder2.GetString(1580709942));
            return false;
        }

        /// <summary>
        /// Formats the aisy attribute with the same decoded format string on every path. The value
        /// goes through dpfw().ceuo first only when the attribute node exists and the options'
        /// dpfv() is true. Otherwise the raw GetAttribute result is formatted, including when the
        /// node is absent.
        /// </summary>
        public override bool CanRestore(Element6 element, ScopeContext2 scope)
        {
            if (Accessors.HasAttributeNode(element, Config2.CatalogKeys.aisy))
            {
                if (scope.GetOptions().dpfv())
                {
                    scope.GetEnvironment().WriteFormatted(scope, StringDecoder2.GetString(1580264529), new object[] { scope.GetOptions().dpfw().ceuo(Accessors.GetAttribute(element, Config2.CatalogKeys.aisy)) });
                }
                else
                {
                    scope.GetEnvironment().WriteFormatted(scope, StringDecoder2.GetString(1580264529), new object[] { Accessors.GetAttribute(element, Config2.CatalogKeys.aisy) });
                }
            }
            else
            {
                scope.GetEnvironment().WriteFormatted(scope, StringDecoder2.GetString(1580264529), new object[] { Accessors.GetAttribute(element, Config2.CatalogKeys.aisy) });
            }
            if (Accessors.HasAttributeNode(element, Config2.CatalogKeys.CatalogKey101))
            {
                // The active flag is switched off only while the CatalogKey101 attribute is
                // written, and is put back to its earlier value afterwards.
                bool wasActive = scope.GetIsActive();
                scope.SetIsActive(false);
                scope.GetEnvironment().WriteFormatted(scope, StringDecoder2.GetString(1580264521), new object[] { Accessors.GetAttribute(element, Config2.CatalogKeys.CatalogKey101) });
                scope.SetIsActive(wasActive);
            }
            scope.GetEnvironment().WriteText(scope, StringDecoder2.GetString(1580704161));
            // Pops the level pushed in __n5e86a54b6ddd527ddee0fec7, so that call has to come
            // before this one for the scopes to balance.
            scope.PopScope();
            return false;
        }

        public override bool IsLeaf()
        {
            return true;
        }

        public override ValueKind5 Mode()
        {
            return ValueKind5.Inline;
        }
    }

    internal sealed partial class GroupingPass
    {
        /// <summary>
        /// Each round runs all six helpers in a fixed order. The results are OR-ed with |=, which
        /// does not short-circuit, so later helpers still run after an earlier one reports a
        /// change. Rounds repeat until a whole round changes nothing, pruning emptied slots after a
        /// changing round. The last two passes run once and do not restart the loop.
        /// </summary>
        private static void ProcessContainer(LayoutRow row, SortedItems excluded)
        {
            bool changed;
            do
            {
                changed = false;
                changed |= FlattenRows(row, excluded);
                changed |= MergeFollowingText(row, excluded, false);
                changed |= UnwrapSingleRows(row, excluded);
                changed |= AbsorbNeighbours(row, excluded);
                changed |= MergeAdjacent(row, excluded);
                changed |= MoveAlignedItems(row, excluded);
                if (changed)
                {
                    row.PruneEmptyGroups();
                }
            }
            while (changed);
            AttachRightLines(row, excluded);
            MergeLeftRows(row, excluded);
        }

        /// <summary>
        /// For each visible, non-excluded ElementGroup that is not a row, moves the one following
        /// item into it when a series of geometric tests all pass. Any failed test skips to the
        /// next child. The search reach for the following item comes from the layout engine's
        /// akzi(), with zero in the other direction.
        /// </summary>
        private static bool MergeFollowingText(LayoutRow row, SortedItems excluded, bool checkHeights)
        {
            System.Drawing.RectangleF nextBounds = default;
            ElementGroup group = null;
            SortedItems next = null;
            bool merged = false;
            foreach (var cursor in row)
            {
                if (!cursor.GetCurrent().IsVisible())
                {
                    continue;
                }
                if (!(cursor.GetCurrent() is LayoutRow) && !excluded.Contains(cursor))
                {
                    group = cursor.GetCurrent() as ElementGroup;
                    if (group == null)
                    {
                        continue;
                    }
                    next = row.ExtendNextInRow(cursor, TextMeasureContext.GetCurrent().GetLayoutEngine().akzi(), 0f);
                    // Zero or several following items mean there is no unambiguous partner.
                    if (next.ItemCount() != 1)
                    {
                        continue;
                    }
                    if (!(next[0].GetCurrent() is LayoutRow) && !(next[0].GetCurrent() is ScriptedAtom) && next[0].GetCurrent().IsVisible())
                    {
                        nextBounds = next.GetUnionBounds();
                        // Example: a group at X=50 and a following item at X=65 differ by 15,
                        // which is more than 10, so they are not merged.
                        if (nextBounds.X - group.GetBounds2().X > 10f)
                        {
                            continue;
                        }
                        SortedItems covered = row.SelectIntersecting(System.Drawing.RectangleF.Union(group.GetBounds2(), next[0].GetCurrent().GetBounds2()));
                        // The union of the pair may cover at most two children of the row:
                        // normally the pair itself.
                        if (covered.ItemCount() <= 2)
                        {
                            float tallest = Math.Max(covered[0].GetCurrent().GetBounds2().Height, covered[1].GetCurrent().GetBounds2().Height);
                            float shortest = Math.Min(covered[0].GetCurrent().GetBounds2().Height, covered[1].GetCurrent().GetBounds2().Height);
                            // With checkHeights on, heights of 12 and 30 give a ratio of exactly
                            // 2.5, which is not below 2.5, so the merge is refused.
                            // ProcessContainer passes false and skips this test.
                            if (!checkHeights || tallest / shortest < 2.5)
                            {
                                SortedItems previous = row.ExtendPrevious(cursor, TextMeasureContext.GetCurrent().GetLayoutEngine().akzi(), 0f);
                                if (previous.ItemCount() > 0)
                                {
                                    // Skips when the previous item's left edge matches this item's
                                    // within 1 and this item sits at least 10 right of the
                                    // following item.
                                    if (Math.Abs(previous[0].GetCurrent().GetBounds2().Left - cursor.GetCurrent().GetBounds2().Left) < 1f
                                        && cursor.GetCurrent().GetBounds2().Left - next[0].GetCurrent().GetBounds2().Left >= 10f
                                    )
                                    {
                                        continue;
                                    }
                                }
                                // Refuses a following item more than four times as wide as the
                                // current one.
                                if (!(next[0].GetCurrent().GetBounds2().Width / cursor.GetCurrent().GetBounds2().Width > 4f))
                                {
                                    TextLineLayout3 line = cursor.GetCurrent() as TextLineLayout3;
                                    // A line with more than two rows refuses a following item
                                    // whose left edge is more than 10 to its left.
                                    if (line != null && line.RowCount() > 2)
                                    {
                                        if (line.GetBounds2().Left - next[0].GetCurrent().GetBounds2().Left > 10f)
                                        {
                                            continue;
                                        }
                                    }

                                    // A bare ScriptedAtom is wrapped in a new line first, so the
                                    // following item joins the line rather than the atom.
                                    if (group is ScriptedAtom)
                                    {
                                        group = WrapInLine(group, cursor, row);
                                    }
                                    merged = true;
                                    group.AddElement(next[0].GetCurrent());
                                    next[0].ClearCurrent();
                                }
                            }
                        }
                    }
                }
            }
            return merged;
        }

        /// <summary>
        /// Replaces the cursor's node with a new TextLineLayout3 that contains it and links to
        /// parent. The new line is returned as the group to extend, which requires TextLineLayout3
        /// to cast to ElementGroup.
        /// </summary>
        private static ElementGroup WrapInLine(ElementGroup group, GridCursor cursor, LayoutRow parent)
        {
            PathNode2 node = group;
            TextLineLayout3 line = new TextLineLayout3();
            line.SetNext(parent);
            line.AddElement(node);
            cursor.SetCurrent(line);
            group = (ElementGroup)cursor.GetCurrent();
            return group;
        }

        /// <summary>
        /// Pruning first keeps cleared slots out of the ordered selection. Children are visited in
        /// reading order for the row's direction, and nearest items on both sides are gathered,
        /// searching up to the row's full width or height. A child that holds a LayoutRow absorbs
        /// at most one aligned, visible neighbour per call.
        /// </summary>
        private static bool AbsorbNeighbours(LayoutRow row, SortedItems excluded)
        {
            row.PruneEmptyGroups();
            bool absorbed = false;
            foreach (var cursor in row.GetSelection(row.IsHorizontal() ? SortKey.LeftToRight : SortKey.TopToBottom, false))
            {
                if (!cursor.GetCurrent().IsVisible() || excluded.Contains(cursor))
                {
                    continue;
                }
                SortedItems neighbours;
                if (row.IsHorizontal())
                {
                    neighbours = row.FindNearestRight(cursor, row.GetBounds2().Width, 0f);
                    neighbours.TryAdd(row.FindNearestLeft(cursor, row.GetBounds2().Width, 0f));
                }
                else
                {
                    neighbours = row.ExtendPrevious(cursor, 0f, row.GetBounds2().Height);
                    neighbours.TryAdd(row.ExtendNextInRow(cursor, 0f, row.GetBounds2().Height));
                }
                // Excluded cursors are removed from the candidates, not just from the outer loop.
                neighbours.Remove(excluded);
                foreach (var neighbour in neighbours)
                {
                    if (neighbour.GetCurrent().IsVisible() && TryAbsorbInto(neighbour, cursor, row.IsHorizontal()))
                    {
                        absorbed = true;
                        break;
                    }
                }
            }
            return absorbed;
        }

        /// <summary>
        /// Moves item into target when target holds a LayoutRow and the two line up. A vertical
        /// parent requires mostly vertical overlap; a horizontal parent requires horizontal
        /// alignment. Because &amp;&amp; binds tighter than ||, each direction is tested only
        /// against its own condition.
        /// </summary>
        private static bool TryAbsorbInto(GridCursor item, GridCursor target, bool horizontal)
        {
            if (!(target.GetCurrent() is LayoutRow))
            {
                return false;
            }
            if (
                !horizontal && !(LayoutMath.IsMostlyVerticallyOverlapping(target.GetCurrent(), item.GetCurrent()))
                || horizontal && !(LayoutMath.IsHorizontallyAligned(target.GetCurrent(), item.GetCurrent()))
            )
            {
                return false;
            }

            ((LayoutRow)target.GetCurrent()).AddElement(item.GetCurrent());
            item.ClearCurrent();
            return true;
        }

        /// <summary>
        /// Top to bottom, each visible, non-excluded child that is a horizontal LayoutRow takes in
        /// every visible TextLineLayout3 found to its right. It does not prune and reports no
        /// change.
        /// </summary>
        private static void AttachRightLines(LayoutRow row, SortedItems excluded)
        {
            foreach (var cursor in row.GetSelection(SortKey.TopToBottom, false))
            {
                if (!cursor.GetCurrent().IsVisible() || excluded.Contains(cursor))
                {
                    continue;
                }
                SortedItems neighbours = row.FindNearestRight(cursor, 0f, row.GetBounds2().Width);
                neighbours.Remove(excluded);
                foreach (var neighbour in neighbours)
                {
                    if (neighbour.GetCurrent().IsVisible()
                        && cursor.GetCurrent() is LayoutRow
                        && neighbour.GetCurrent() is TextLineLayout3)
                    {
                        LayoutRow target = (LayoutRow)cursor.GetCurrent();
                        if (!target.IsHorizontal())
                        {
                            continue;
                        }
                        target.AddElement(neighbour.GetCurrent());
                        neighbour.ClearCurrent();
                    }
                }
            }
        }

        /// <summary>
        /// Left to right, a horizontal child row takes every child of each horizontal row found to
        /// its left, and the emptied source row's slot is then cleared as well.
        /// </summary>
        private static void MergeLeftRows(LayoutRow row, SortedItems excluded)
        {
            foreach (var cursor in row.GetSelection(SortKey.LeftToRight, false))
            {
                if (!cursor.GetCurrent().IsVisible()
                    || excluded.Contains(cursor))
                {
                    continue;
                }
                SortedItems neighbours = row.FindNearestLeft(cursor, 0f, row.GetBounds2().Width);
                neighbours.Remove(excluded);
                foreach (var neighbour in neighbours)
                {
                    if (neighbour.GetCurrent().IsVisible()
                        && cursor.GetCurrent() is LayoutRow
                        && neighbour.GetCurrent() is LayoutRow)
                    {
                        LayoutRow target = (LayoutRow)cursor.GetCurrent();
                        LayoutRow source = (LayoutRow)neighbour.GetCurrent();
                        if (!target.IsHorizontal()
                            || !source.IsHorizontal())
                        {
                            continue;
                        }
                        foreach (var child in source)
                        {
                            target.AddElement(child.GetCurrent());
                            child.ClearCurrent();
                        }
                        neighbour.ClearCurrent();
                    }
                }
            }
        }

        /// <summary>
        /// Pairs each child, in reading order, with either the items that follow it in a vertical
        /// row (searching up to the row's height) or the items to its left in a horizontal row. Two
        /// rows go through TryMergeContainers, and two non-rows may become a line. A row paired
        /// with a non-row is ignored.
        /// </summary>
        private static bool MergeAdjacent(LayoutRow row, SortedItems excluded)
        {
            bool merged = false;
            foreach (var cursor in row.GetSelection(row.IsHorizontal() ? SortKey.LeftToRight : SortKey.TopToBottom, false))
            {
                if (!cursor.GetCurrent().IsVisible()
                    || excluded.Contains(cursor))
                {
                    continue;
                }
                SortedItems neighbours;
                if (!row.IsHorizontal())
                {
                    neighbours = row.ExtendNextInRow(cursor, row.GetBounds2().Height, 0f);
                }
                else
                {
                    neighbours = row.FindNearestLeft(cursor, 0f, row.GetBounds2().Width);
                }
                neighbours.Remove(excluded);
                foreach (var neighbour in neighbours)
                {
                    if (!neighbour.GetCurrent().IsVisible())
                    {
                        continue;
                    }
                    bool joinAsLine = false;
                    if (cursor.GetCurrent() is LayoutRow
                        && neighbour.GetCurrent() is LayoutRow)
                    {
                        // merged records whether any attempt in this pass succeeded.
                        merged |= TryMergeContainers(cursor, neighbour, row);
                    }
                    else if (!(cursor.GetCurrent() is LayoutRow)
                        && !(neighbour.GetCurrent() is LayoutRow))
                    {
                        // In a horizontal row joinAsLine stays false, so pairs of non-rows there
                        // are never merged by this method.
                        if (!row.IsHorizontal())
                        {
                            joinAsLine = LayoutMath.HasVerticalOverlap(cursor.GetCurrent(), neighbour.GetCurrent())
                                || IsCompatiblePair(cursor.GetCurrent(), neighbour.GetCurrent());
                        }
                    }
                    if (joinAsLine)
                    {
                        merged |= MergeIntoLine(cursor, neighbour);
                    }
                }
            }
            return merged;
        }

        /// <summary>
        /// For each non-excluded child row with exactly one following item that is a line, finds
        /// the row's first child horizontally aligned with that line. Every line item that fully
        /// overlaps that child horizontally is moved into it.
        /// </summary>
        private static bool MoveAlignedItems(LayoutRow row, SortedItems excluded)
        {
            bool moved = false;
            foreach (var cursor in row)
            {
                if (!(cursor.GetCurrent() is LayoutRow)
                    || excluded.Contains(cursor))
                {
                    continue;
                }
                ElementGroup target = null;
                SortedItems next = row.ExtendNextInRow(cursor, 0.5f, 0f);
                if (next.ItemCount() == 1 && next[0].GetCurrent() is TextLineLayout3)
                {
                    foreach (var child in (LayoutRow)cursor.GetCurrent())
                    {
                        if (LayoutMath.IsHorizontallyAligned(child.GetCurrent(), next[0].GetCurrent()))
                        {
                            // The loop stops at the first aligned child even when it is not an
                            // ElementGroup; then target is null and nothing moves.
                            target = child.GetCurrent() as ElementGroup;
                            break;
                        }
                    }
                }
                if (target != null)
                {
                    foreach (var item in (TextLineLayout3)next[0].GetCurrent())
                    {
                        if (LayoutMath.IsFullyOverlappingHorizontally(item.GetCurrent(), target))
                        {
                            target.AddElement(item.GetCurrent());
                            item.ClearCurrent();
                            moved = true;
                        }
                    }
                }
            }
            return moved;
        }

        /// <summary>
        /// Compares both rows item by item in left-to-right order and requires every pair to be
        /// vertically related. The second row needs at least as many items as the first;
        /// TryMergeContainers checks for equal counts before calling this.
        /// </summary>
        private static bool AreColumnsAligned(LayoutRow first, LayoutRow second)
        {
            SortedItems secondItems;
            bool aligned = true;
            secondItems = second.GetSelection(SortKey.LeftToRight, false);
            var index = 0;
            foreach (var item in first.GetSelection(SortKey.LeftToRight, false))
            {
                if (!LayoutMath.AreVerticallyRelated(item.GetCurrent(), secondItems[index++].GetCurrent()))
                {
                    aligned = false;
                    break;
                }
            }
            return aligned;
        }

        /// <summary>
        /// Merges two horizontal rows with equal counts and aligned items into a new row created
        /// with true, holding one row created with false per column. The i-th item of each source,
        /// in left-to-right order, goes into column i, so two rows of three cells become three
        /// columns of two cells. The merge is kept only if no column overlaps the leftmost one and
        /// no other sibling intersects the result; then the first slot takes the new row and the
        /// second is cleared.
        /// </summary>
        internal static bool TryMergeContainers(GridCursor first, GridCursor second, LayoutRow parent)
        {
            bool merged = false;
            var firstRow = (LayoutRow)first.GetCurrent();
            var secondRow = (LayoutRow)second.GetCurrent();
            if (firstRow.IsHorizontal()
                && secondRow.IsHorizontal()
                && firstRow.CountElements() == secondRow.CountElements()
                && AreColumnsAligned(firstRow, secondRow)
            )
            {
                LayoutRow combined = new LayoutRow(true);
                List<LayoutRow> columns = new List<LayoutRow>();
                for (int i = 0; i < firstRow.CountElements(); i++)
                {
                    LayoutRow column = new LayoutRow(false);
                    columns.Add(column);
                }

                CopyChildrenInto(firstRow, columns);
                CopyChildrenInto(secondRow, columns);
                foreach (var column in columns)
                {
                    combined.AddElement(column);
                }

                if (!(HasOverlappingPair(combined)
                    || HasIntruders(combined, parent, first, second)
                ))
                {
                    second.ClearCurrent();
                    first.SetCurrent(combined);
                    merged = true;
                }
            }
            return merged;
        }

        /// <summary>
        /// Puts the row's items, in left-to-right order, into consecutive columns starting at index
        /// 0, so columns needs at least as many entries as the row has items.
        /// </summary>
        internal static void CopyChildrenInto(LayoutRow row, List<LayoutRow> columns)
        {
            var index = -1;
            foreach (var item in row.GetSelection(SortKey.LeftToRight, false))
            {
                index++;
                columns[index].AddElement(item.GetCurrent());
            }
        }

        /// <summary>
        /// Compares only the leftmost item with each later one, not neighbouring pairs, and returns
        /// true at the first horizontal overlap.
        /// </summary>
        internal static bool HasOverlappingPair(LayoutRow row)
        {
            bool overlapping = false;
            GridCursor first = null;
            foreach (var item in row.GetSelection(SortKey.LeftToRight, false))
            {
                if (first == null)
                {
                    first = item;
                }
                else if (LayoutMath.HasHorizontalOverlap(first.GetCurrent(), item.GetCurrent()))
                {
                    overlapping = true;
                    break;
                }
            }
            return overlapping;
        }

        /// <summary>
        /// Collects the parent's children that intersect the combined bounds, removes the two
        /// source cursors, and reports whether any others remain.
        /// </summary>
        private static bool HasIntruders(LayoutRow combined, LayoutRow parent, GridCursor first, GridCursor second)
        {
            SortedItems covered;
            SortedItems others;
            bool intruded;

            covered = parent.SelectIntersecting(combined.GetBounds2());
            // others refers to the same SortedItems object as covered, so the removals below
            // change covered too.
            others = covered;
            others.Remove(first);
            others.Remove(second);
            intruded = !others.IsEmpty();
            return intruded;
        }
    }
}
