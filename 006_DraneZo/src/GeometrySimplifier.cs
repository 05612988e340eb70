/*
 * Regroups the elements of a RegionLayout over and over. Vertical chains of evenly spaced
 * ScriptedAtom elements become TextLineLayout3 groups, and groups then take in neighbouring
 * elements on the same row or related column. Each step records elements whose location changed in
 * a temporary RegionLayout and clears their old slot. It appends them back only after it finishes
 * enumerating, so the collection is not modified mid-loop. SimplifyShapes repeats the whole
 * sequence until no step reports a merge, and MergeChecker decides whether two atoms may join a
 * chain.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using static System.Math;

internal sealed class GeometrySimplifier
{

        internal static void SimplifyShapes(RegionLayout collection)
        {
            if (collection == null)
                return;
            // The loop ends only after a full round in which no step merged anything. Empty groups
            // are pruned after each chain pass so that later steps do not visit them.
            bool removed;
            do
            {
                removed = false;
                removed |= SimplifyPass(collection, 1);
                collection.PruneEmptyGroups();
                removed |= MergePolygons(collection);
                removed |= MergeSegments(collection);
                removed |= SimplifyPass(collection, 2);
                collection.PruneEmptyGroups();
            }
            while (removed);
        }

        internal static bool SimplifyPass(RegionLayout collection, float scanningZone)
        {
            if (collection == null)
                return false;
            bool removed = false;
            // This list is reused for every outer element and cleared at the start of each one.
            SortedItems connected = new SortedItems();
            RegionLayout temp_col = new RegionLayout();
            foreach (GridCursor outerLoop_textfragment in collection)
            {
                connected.ClearAll();
                TraverseConnected(connected, outerLoop_textfragment, collection, scanningZone);
                if (!connected.IsEmpty())
                {
                    // The start element is put at index 0 so the chain runs top to bottom from it.
                    // The locations are captured before GroupSegments changes anything, so
                    // ApplyPoints can compare them index by index.
                    connected.InsertFirst(outerLoop_textfragment);
                    List<PointF> oldLocations = CollectPoints(connected);
                    bool grouped = GroupSegments(connected);
                    if (grouped)
                        ApplyPoints(temp_col, oldLocations, connected);
                    removed |= grouped;
                }
            }
            // Moved elements are appended only after the foreach ends, because the collection is
            // still being enumerated during the loop.
            if (!temp_col.IsEmptyGroup())
                collection.AppendAll(temp_col);
            return removed;
        }

        internal static void ApplyPoints(RegionLayout tempCol, List<PointF> oldLocations, SortedItems items)
        {
            if (oldLocations == null)
                return;
            // Items are walked in the same order as oldLocations. An element whose location is
            // unchanged stops the whole walk through return, so items after it stay in place. An
            // element that moved goes to tempCol and its slot is cleared.
            for (int i = 0, count = oldLocations.Count; i < count; i++)
            {
                GridCursor cursor = items[i];
                PathNode2 element = cursor.GetCurrent();
                if (!element.__n721230befda39485b54a876d())
                {
                    if (element.GetLocation() == oldLocations[i])
                        return;
                    tempCol.AddElement(element);
                    cursor.ClearCurrent();
                }
            }
        }

        internal static List<PointF> CollectPoints(SortedItems items)
        {
            if (items == null)
                return null;
            // The list holds one location per item, in item order, so index i matches items[i].
            List<PointF> points = new List<PointF>(items.ItemCount());
            for (int i = 0; i < items.ItemCount(); i++)
            {
                points.Add(items[i].GetCurrent().GetLocation());
            }
            return points;
        }

        internal static bool MergePolygons(RegionLayout collection)
        {
            if (collection == null)
                return false;
            bool removed = false;
            RegionLayout temp_col = new RegionLayout();
            foreach (GridCursor cursor in collection)
            {
                if (!(cursor.GetCurrent() is TextLineLayout3 polygon))
                    continue;
                bool merged = false;
                // With zero tolerances the row holds the candidate neighbours. Each candidate that
                // passes IsRelatedColumn is moved into the group, and its slot is cleared.
                SortedItems row = collection.ExtendNextInRow(cursor, 0f, 0f);
                System.Drawing.PointF test_point = polygon.GetLocation();
                foreach (GridCursor txt in row)
                {
                    PathNode2 fragm = txt.GetCurrent();
                    if (LayoutMath.IsRelatedColumn(fragm, polygon))
                    {
                        polygon.AddElement(fragm);
                        txt.ClearCurrent();
                        merged = true;
                    }
                }
                // Taking in elements can shift the group's location. A shifted group is moved to
                // temp_col and re-appended later.
                if (test_point != polygon.GetLocation())
                {
                    temp_col.AddElement(polygon);
                    cursor.ClearCurrent();
                }
                removed |= merged;
            }
            if (!temp_col.IsEmptyGroup())
                collection.AppendAll(temp_col);
            return removed;
        }

        internal static bool MergeSegments(RegionLayout collection)
        {
            if (collection == null)
                return false;
            RegionLayout temp_col = new RegionLayout();
            bool removed = false;
            foreach (GridCursor sq in collection)
            {
                if (!(sq.GetCurrent() is TextLineLayout3 polygon))
                    continue;
                bool merged;
                System.Drawing.PointF test_point = polygon.GetLocation();
                merged = false;
                // Each same-line candidate is offered to the group. Any candidate whose location
                // changed during the merge, and the group itself if it moved, is relocated through
                // temp_col.
                foreach (GridCursor fragm_2 in collection.ExtendNextInRow(sq, 0f, 0f))
                {
                    PointF before_handling_pos = fragm_2.GetCurrent().GetLocation();
                    if (LayoutMath.IsSameLine(fragm_2.GetCurrent(), polygon))
                        merged |= MergeIntoPolygon(polygon, fragm_2);
                    if (fragm_2.GetCurrent().GetLocation() != before_handling_pos)
                    {
                        temp_col.AddElement(fragm_2.GetCurrent());
                        fragm_2.ClearCurrent();
                    }
                }
                if (sq.GetCurrent().GetLocation() != test_point)
                {
                    temp_col.AddElement(sq.GetCurrent());
                    sq.ClearCurrent();
                }
                removed |= merged;
            }
            if (!temp_col.IsEmptyGroup())
                collection.AppendAll(temp_col);
            return removed;
        }

        internal static bool MergeIntoPolygon(TextLineLayout3 innerRect, GridCursor outerFragm)
        {
            if (outerFragm == null)
                return false;
            bool removed = false;
            // Two groups are merged as a pair. A single atom or shape is absorbed and its slot
            // cleared. Any other element type throws.
            if (outerFragm.GetCurrent() is TextLineLayout3 other)
                removed = MergePolygonPair(innerRect, other);
            else if (outerFragm.GetCurrent() is ScriptedAtom || outerFragm.GetCurrent() is ShapeElement3)
            {
                if (AbsorbShape(innerRect, outerFragm.GetCurrent()))
                {
                    outerFragm.ClearCurrent();
                    removed = true;
                }
            }
            else
                throw new InvalidOperationException(StringDecoder2.GetString(1580688928));
            return removed;
        }

        internal static bool MergePolygonPair(TextLineLayout3 rectangle, TextLineLayout3 texts)
        {
            if (rectangle == null)
                return false;
            bool removed = false;
            TextLineLayout3 source;
            TextLineLayout3 target;
            // The group with the larger area becomes the target, and ties keep rectangle as the
            // target. For example, texts at 10×5 = 50 and rectangle at 8×8 = 64 make rectangle the
            // target and texts the source.
            if (texts.GetBounds2().Height * texts.GetBounds2().Width > rectangle.GetBounds2().Height * rectangle.GetBounds2().Width)
            {
                target = texts;
                source = rectangle;
            }
            else
            {
                target = rectangle;
                source = texts;
            }
            foreach (GridCursor inFragm in source)
            {
                if (AbsorbShape(target, inFragm.GetCurrent()))
                {
                    inFragm.ClearCurrent();
                    removed = true;
                }
            }
            // The source is pruned only when at least one member left it, which removes the slots
            // cleared above.
            if (removed)
                source.PruneEmptyGroups();
            return removed;
        }

        internal static bool AbsorbShape(TextLineLayout3 rectangle, PathNode2 textFragm)
        {
            if (rectangle == null)
                return false;
            bool removed = false;
            // The fragment is added at most once, on the first member whose Y nearly equals the
            // fragment's Y, and only if the group is horizontally aligned with the fragment.
            foreach (GridCursor cursor in rectangle)
            {
                PathNode2 element = cursor.GetCurrent();
                if (!LayoutMath.NearlyEqual(textFragm.GetLocation().Y, element.GetLocation().Y))
                    continue;
                if (!LayoutMath.IsHorizontallyAligned(rectangle, textFragm))
                    continue;
                rectangle.AddElement(textFragm);
                removed = true;
                break;
            }
            return removed;
        }

        internal static void TraverseConnected(SortedItems items, GridCursor currentElement, RegionLayout collection, float zone)
        {
            // Recursion stops at a null cursor, at a non-atom element, or at an atom with a count
            // of zero.
            if (currentElement == null)
                return;
            if (!(currentElement.GetCurrent() is ScriptedAtom atom))
                return;
            if (atom.GetCount() == 0)
                return;
            // The search is depth first: each next-row candidate that is an atom, passes CanMerge
            // and is not already listed (compared by element reference) is appended, and then its
            // own successors are searched. The reference check keeps an element from being added
            // twice.
            foreach (GridCursor candidate in collection.FindNextRow(currentElement, zone, 1f))
            {
                if (!(candidate.GetCurrent() is ScriptedAtom nextAtom))
                    continue;
                if (!MergeChecker.CanMerge(atom, nextAtom, collection))
                    continue;
                bool isNew = true;
                foreach (GridCursor existing in items)
                {
                    if (existing.GetCurrent() == candidate.GetCurrent())
                    {
                        isNew = false;
                        break;
                    }
                }
                if (!isNew)
                    continue;
                items.Append(candidate);
                TraverseConnected(items, candidate, collection, zone);
            }
        }

        internal static bool GroupSegments(SortedItems col)
        {
            if (col == null)
                return false;
            bool isRemoved = false;
            // spaces[i] is the vertical gap between item i and item i+1, so n items give n−1 gaps.
            List<float> spaces = ComputeSpacings(col);
            var enumerator = col.GetEnumerator();
            // Each run starts at gap i and grows while the next gap stays close to the run's first
            // gap, and count tallies the items in the run. For example, gaps [10, 11, 20] produce
            // one run over items 0 to 2 with count 3: 11 is within 34% of 10, but 20 is not.
            for (int i = 0; i < spaces.Count; i++)
            {
                SortedItems row = new SortedItems();
                enumerator.MoveNext();
                row.Append(enumerator.Current);
                float space_size = (float)spaces[i];
                GridCursor first = enumerator.Current;
                int count = 1;
                bool similar;
                do
                {
                    similar = IsSpacingClose(i, space_size, spaces);
                    count++;
                    enumerator.MoveNext();
                    row.Append(enumerator.Current);
                    i++;
                }
                while (similar);
                // A run that is accepted is replaced by a new group holding all its elements.
                // Every member slot is cleared, and the group is placed in the first item's slot.
                if (IsGroupValid(count, i, space_size, spaces))
                {
                    TextLineLayout3 polygon = new TextLineLayout3();
                    var rowEnumer = row.GetEnumerator();
                    while (rowEnumer.MoveNext())
                    {
                        polygon.AddElement(rowEnumer.Current.GetCurrent());
                        rowEnumer.Current.ClearCurrent();
                    }
                    first.SetCurrent(polygon);
                    isRemoved = true;
                }
            }
            return isRemoved;
        }

        internal static List<float> ComputeSpacings(SortedItems col)
        {
            if (col == null)
                return null;
            List<float> spaces = new List<float>();
            GridCursor previous = null;
            GridCursor current = null;
            ChainEnumerator enumerator = col.Prepare();
            while (enumerator.__n82cdbe1abd5a4fb55d2d0c89())
            {
                if (previous == null)
                {
                    enumerator.__n551f61d6c4e80beb1aa5af4e();
                    previous = enumerator.__n3c0e3aaa31a42b2d01359619();
                    enumerator.__n82cdbe1abd5a4fb55d2d0c89();
                }
                else
                {
                    previous = current;
                }
                while (enumerator.__n551f61d6c4e80beb1aa5af4e())
                {
                    current = enumerator.__n3c0e3aaa31a42b2d01359619();
                    // Each gap is the current item's Y minus the previous item's Y; for example, Y
                    // values 100, 112 and 124 give [12, 12].
                    spaces.Add(current.GetCurrent().GetLocation().Y - previous.GetCurrent().GetLocation().Y);
                    previous = current;
                }
            }
            return spaces;
        }

        internal static bool IsGroupValid(int spaceCount, int numberOfSpace, float spaceSize, List<float> spaces)
        {
            if (spaces == null)
                return false;
            // Three or more items always count as a group. A shorter run counts only if the gap
            // after it is larger than its spacing, or if the run reaches the last gap. For
            // example, count 2 with spaces [10, 25] checks 25 > 10 and returns true.
            if (spaceCount >= 3)
                return true;
            if (numberOfSpace < spaces.Count)
            {
                if (spaces[numberOfSpace] > spaceSize)
                    return true;
                return false;
            }
            return true;
        }

        internal static bool IsSpacingClose(int k, float currentSpace, List<float> spaces)
        {
            if (spaces == null)
                return false;
            if (k + 1 < spaces.Count)
            {
                float nextSpace = (float)spaces[k + 1];
                // The difference is taken relative to currentSpace. For example, 12 and 15 give
                // 0.25, which is close, while 12 and 17 give about 0.42, which is not. A zero
                // currentSpace yields infinity or NaN, which never counts as close.
                if (Abs(currentSpace - nextSpace) / currentSpace < 0.34f)
                    return true;
            }
            return false;
        }
}

internal sealed class MergeChecker
{
        internal static bool CanMerge(PathNode2 fragm1, PathNode2 nextFragm, RegionLayout col)
        {
            // Two fragments can merge only if they share a scale and overlap horizontally. The
            // intersection query runs only when both checks pass, and it blocks the merge if any
            // element touching the union of both bounds makes HasVblItem true.
            bool rangeFinded = LayoutMath.HasSameScale(fragm1, nextFragm);
            rangeFinded &= LayoutMath.HasHorizontalOverlap(fragm1, nextFragm);
            if (rangeFinded)
            {
                var rl = col.SelectIntersecting(RectangleF.Union(fragm1.GetBounds2(), nextFragm.GetBounds2()));
                rangeFinded &= !rl.HasVblItem();
            }
            return rangeFinded;
        }
}
