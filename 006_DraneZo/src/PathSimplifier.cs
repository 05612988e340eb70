/*
 * Merges the positioned items of a PageLayout2 into ShapeGroups, repeating whole passes until a
 * pass changes nothing. Each pass groups vertically spaced runs of neighbouring text blocks,
 * merges groups that belong to the same block, absorbs items that overlap a group, and then groups
 * again with a wider proximity. The merge steps share one pattern: an item whose location changes
 * during enumeration is marked removed and copied into a separate layout, which is appended to the
 * collection only after the loop. Compact is called between stages of a pass.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

internal sealed class PathSimplifier
{
    /// <summary>
    /// The loop ends only when no step reports a change, so each step has to return false once it
    /// has nothing left to merge.
    /// </summary>
    internal static void SimplifyPath(PageLayout2 collection)
    {
        bool isChange;
        if (collection == null)
            return;
        do
        {
            isChange = false;
            isChange |= PathSimplifier.MergeWithOffset(collection, +1);
            collection.Compact();
            isChange |= PathSimplifier.MergeIntersecting(collection);
            isChange |= PathSimplifier.MergeEnclosed(collection);
            isChange |= PathSimplifier.MergeWithOffset(collection, +2);
            collection.Compact();
        }
        while (isChange);
    }

    /// <summary>
    /// For each text block, gathers the chain of neighbours reachable within the proximity, puts
    /// the block itself first and groups runs of evenly spaced lines among them. Locations are
    /// snapshotted before grouping so CopyChangedPoints can tell which items moved.
    /// </summary>
    internal static bool MergeWithOffset(PageLayout2 collection, float proximity)
    {
        ElementCollection4 supportLines;
        List<PointF> verticesCpy;
        PageLayout2 subset;
        bool isChange;
        if (collection == null)
            return false;
        isChange = false;
        supportLines = new ElementCollection4();
        subset = new PageLayout2();
        foreach (PositionedItem element in collection)
        {
            supportLines.Clear();
            PathSimplifier.CollectConnected(supportLines, element, collection, proximity);
            if (supportLines.IsEmpty())
                continue;
            verticesCpy = PathSimplifier.ExtractPoints(supportLines);
            supportLines.Insert(element);
            bool verticesChange = PathSimplifier.GroupRuns(supportLines);
            if (verticesChange)
            {
                PathSimplifier.CopyChangedPoints(subset, verticesCpy, supportLines);
            }

            isChange |= verticesChange;
        }
        if (!(subset.IsEmptyLayout()))
        {
            collection.AppendFrom(subset);
        }
        return isChange;
    }

    /// <summary>
    /// An item moves to the subset and is marked removed only if it is not flagged and its location
    /// differs from the snapshot. Unchanged items stay in place, and a null snapshot does nothing.
    /// </summary>
    internal static void CopyChangedPoints(PageLayout2 subset, List<PointF> verticesCpy, ElementCollection4 supportLines)
    {
        if (verticesCpy == null)
            return;
        for (int i = 0; i < verticesCpy.Count; i++)
        {
            PositionedItem element = supportLines[i];
            LayoutItem3 elementLower = element.GetElement();
            if (!(elementLower.IsFlagged()))
            {
                if (elementLower.GetLocation() == verticesCpy[i])
                    continue;

                subset.AddElement(elementLower);
                element.MarkRemoved();
            }
        }
    }

    internal static List<PointF> ExtractPoints(ElementCollection4 supportLines)
    {
        if (supportLines == null)
            return null;
        List<PointF> retVal = new List<PointF>(supportLines.Count());
        for (int i = 0; i < supportLines.Count(); i++)
        {
            retVal.Add(supportLines[i].GetElement().GetLocation());
        }
        return retVal;
    }

    /// <summary>
    /// For each ShapeGroup, the items ahead of it with zero offsets are tested, and each one in the
    /// same text block is added to the group and marked removed. If absorbing them changed the
    /// group's location, the group is re-queued through the side layout.
    /// </summary>
    internal static bool MergeIntersecting(PageLayout2 collection)
    {
        if (collection == null)
            return false;
        bool isChange = false;
        PageLayout2 supportLines = new PageLayout2();
        foreach (PositionedItem element in collection)
        {
            if (!(element.GetElement() is ShapeGroup))
                continue;
            ShapeGroup element_line = (ShapeGroup)element.GetElement();
            bool elementChange = false;
            LayoutItem3 path;
            ElementCollection4 intersectLines = collection.CollectRowAhead(element, 0f, 0f);
            PointF verticesCpy = element_line.GetLocation();
            foreach (PositionedItem intersectElement in intersectLines)
            {
                path = intersectElement.GetElement();
                if (TextBlockGeometry.IsSameBlock(path, element_line))
                {
                    element_line.AddElement(path);
                    intersectElement.MarkRemoved();
                    elementChange = true;
                }
            }
            if (verticesCpy != element_line.GetLocation())
            {
                supportLines.AddElement(element_line);
                element.MarkRemoved();
            }
            isChange |= elementChange;
        }
        if (!(supportLines.IsEmptyLayout()))
        {
            collection.AppendFrom(supportLines);
        }
        return isChange;
    }

    /// <summary>
    /// For each ShapeGroup, every item ahead that overlaps it significantly is offered to
    /// AbsorbMatch. Locations are recorded before each test, so any item, the group included, that
    /// moved during absorption is re-queued through the side layout.
    /// </summary>
    internal static bool MergeEnclosed(PageLayout2 collection)
    {
        if (collection == null)
            return false;
        PageLayout2 localUse;
        bool isChange = false;
        localUse = new PageLayout2();
        foreach (PositionedItem mainElement in collection)
        {
            if (mainElement.GetElement() is ShapeGroup)
            {
                ShapeGroup mainLine = (ShapeGroup)mainElement.GetElement();
                bool anyStrictOverlap;
                PointF coordCpy = mainLine.GetLocation();
                anyStrictOverlap = false;
                ElementCollection4 searchIntersections = collection.CollectRowAhead(mainElement, 0f, 0f);
                foreach (PositionedItem element in searchIntersections)
                {
                    PointF coordCpy2 = element.GetElement().GetLocation();
                    if (TextBlockGeometry.IsSignificantOverlap(element.GetElement(), (LayoutItem3)mainLine))
                    {
                        anyStrictOverlap |= PathSimplifier.AbsorbMatch(mainLine, element);
                    }
                    if (element.GetElement().GetLocation() != coordCpy2)
                    {
                        localUse.AddElement(element.GetElement());
                        element.MarkRemoved();
                    }
                }
                if (mainElement.GetElement().GetLocation() != coordCpy)
                {
                    localUse.AddElement(mainElement.GetElement());
                    mainElement.MarkRemoved();
                }
                isChange |= anyStrictOverlap;
            }
        }
        if (!(localUse.IsEmptyLayout()))
        {
            collection.AppendFrom(localUse);
        }
        return isChange;
    }

    /// <summary>
    /// Dispatches by type. Two groups are merged by area, and a text block or wrapper is pulled
    /// into the group if covered. Any other item type throws InvalidOperationException, so
    /// overlapping items met by MergeEnclosed must be one of these kinds. A null item gives false.
    /// </summary>
    internal static bool AbsorbMatch(ShapeGroup mainLine, PositionedItem element)
    {
        if (element == null)
            return false;
        bool isChange = false;
        if (element.GetElement() is ShapeGroup)
        {
            ShapeGroup element_line = (ShapeGroup)element.GetElement();
            isChange = PathSimplifier.AbsorbSmaller(mainLine, element_line);
        }
        else if ((element.GetElement() is ScriptTextBlock) || (element.GetElement() is BlockWrapper))
        {
            if (PathSimplifier.TryRemoveCovered(mainLine, element.GetElement()))
            {
                element.MarkRemoved();
                isChange = true;
            }
        }
        else
        {
            throw new InvalidOperationException(StringTable5.Lookup(-844710933));
        }
        return isChange;
    }

    /// <summary>
    /// The group with the larger bounding area receives the other's children. With the main group
    /// 10 by 20 (area 200) and the second 15 by 15 (area 225), the second receives; on equal areas
    /// the main group keeps that role. Children taken are marked removed in the smaller group,
    /// which is compacted once if anything moved.
    /// </summary>
    internal static bool AbsorbSmaller(ShapeGroup mainLine, ShapeGroup secondLine)
    {
        if (mainLine == null)
            return false;
        bool isChange = false;
        ShapeGroup swp;
        ShapeGroup main;
        double mainArea = mainLine.GetBounds2().Height * mainLine.GetBounds2().Width;
        double secondArea = secondLine.GetBounds2().Height * secondLine.GetBounds2().Width;
        if (secondArea > mainArea)
        {
            main = secondLine;
            swp = mainLine;
        }
        else
        {
            main = mainLine;
            swp = secondLine;
        }
        foreach (PositionedItem elem in swp)
        {
            if (PathSimplifier.TryRemoveCovered(main, elem.GetElement()))
            {
                elem.MarkRemoved();
                isChange = true;
            }
        }
        if (isChange)
        {
            swp.Compact();
        }
        return isChange;
    }

    /// <summary>
    /// The secondary item is added once, as soon as any child lies at a close Y. The horizontal
    /// containment test compares the whole group with the item and does not depend on the child. An
    /// empty group adds nothing.
    /// </summary>
    internal static bool TryRemoveCovered(ShapeGroup main, LayoutItem3 secondary)
    {
        if (main == null)
            return false;
        bool isChange = false;
        foreach (PositionedItem mainElem in main)
        {
            LayoutItem3 elem = mainElem.GetElement();
            if (TextBlockGeometry.AreClose(secondary.GetLocation().Y, elem.GetLocation().Y) && TextBlockGeometry.IsNearlyHorizontallyContained((LayoutItem3)main, secondary))
            {
                main.AddElement(secondary);
                isChange = true;
                break;
            }
        }
        return isChange;
    }

    /// <summary>
    /// Searches depth first from a text block that has at least one item. Each neighbouring text
    /// block found by FindNext and NeighborTest is appended once, compared by reference, and then
    /// searched from in turn. A non-text item or an empty block leaves the list untouched, which
    /// MergeWithOffset treats as nothing to group.
    /// </summary>
    internal static void CollectConnected(ElementCollection4 supportLines, PositionedItem mainElement, PageLayout2 collection, float proximity)
    {
        if (mainElement == null)
            return;
        ScriptTextBlock mainLine = mainElement.GetElement() as ScriptTextBlock;
        if (mainLine == null)
        {
            return;
        }

        if (mainLine.GetItemCount() == 0)
            return;
        bool isFound;
        foreach (PositionedItem element in collection.FindNext(mainElement, proximity, 1f))
        {
            ScriptTextBlock elementLine = element.GetElement() as ScriptTextBlock;
            if (elementLine != null && NeighborTest.AreNeighbors(mainLine, elementLine, collection))
            {
                isFound = true;
                foreach (PositionedItem supportLine in supportLines)
                {
                    if ((object)supportLine.GetElement() == (object)element.GetElement())
                    {
                        isFound = false;
                        break;
                    }
                }
                if (isFound)
                {
                    supportLines.Add(element);
                    PathSimplifier.CollectConnected(supportLines, element, collection, proximity);
                }
            }
        }
    }

    /// <summary>
    /// A run starts at the current item and grows while each following gap stays within 34% of the
    /// run's first gap; a qualifying run is wrapped in a new ShapeGroup that takes the first item's
    /// place. For gaps 10, 11, 30, the run from item 0 checks |10−11|/10 = 0.1 and continues, then
    /// |10−30|/10 = 2 and stops after three items, so items 0 to 2 are grouped.
    /// </summary>
    internal static bool GroupRuns(ElementCollection4 values)
    {
        if (values == null)
            return false;
        int collectionUID;
        bool retVal = false;
        List<float> valuesCpy = PathSimplifier.ComputeGaps(values);
        IEnumerator<PositionedItem> parentElement = values.GetEnumerator();
        for (collectionUID = 0; collectionUID < valuesCpy.Count; collectionUID++)
        {
            ElementCollection4 mergeCollection = new ElementCollection4();
            parentElement.MoveNext();
            mergeCollection.Add(parentElement.Current);
            float value = valuesCpy[collectionUID];
            ShapeGroup parentLine;
            PositionedItem firstElement = parentElement.Current;
            int count = 1;
            bool run;
            do
            {
                run = PathSimplifier.IsCloseGap(collectionUID, value, valuesCpy);
                count++;
                parentElement.MoveNext();
                mergeCollection.Add(parentElement.Current);
                collectionUID++;
            }
            while (run);
            if (PathSimplifier.ShouldGroup(count, collectionUID, value, valuesCpy))
            {
                parentLine = new ShapeGroup();
                foreach (PositionedItem element in mergeCollection)
                {
                    parentLine.AddElement(element.GetElement());
                    element.MarkRemoved();
                }
                firstElement.ReplaceElement(parentLine);
                retVal = true;
            }
        }
        return retVal;
    }

    /// <summary>
    /// Each gap is a difference in Y between the locations of two items read through the
    /// collection's cursor, later minus earlier, so a larger later Y gives a positive gap.
    /// </summary>
    internal static List<float> ComputeGaps(ElementCollection4 values)
    {
        if (values == null)
            return null;
        List<float> retVal = new List<float>();
        PositionedItem startCoord = null;
        PositionedItem endCoord = null;
        IStateMachine enumerator = values.GetCursor();
        while (enumerator.IsOpen())
        {
            if (startCoord == null)
            {
                enumerator.IsClosed();
                startCoord = enumerator.Handle();
                enumerator.IsOpen();
            }
            else
            {
                startCoord = endCoord;
            }
            while (enumerator.IsClosed())
            {
                endCoord = enumerator.Handle();
                retVal.Add(endCoord.GetElement().GetLocation().Y - startCoord.GetElement().GetLocation().Y);
            }
        }
        return retVal;
    }

    /// <summary>
    /// A run is grouped when it has three or more items, when it reaches the last gap, or when the
    /// gap after it is larger than the run's first gap. With fewer than three items and a smaller
    /// next gap, it is left alone.
    /// </summary>
    internal static bool ShouldGroup(int recursion, int currentUID, float parentValue, List<float> valuesCpy)
    {
        if (valuesCpy == null)
            return false;
        if (recursion >= 3)
            return true;
        if (currentUID + 1 >= valuesCpy.Count)
            return true;
        if (valuesCpy[currentUID + 1] > parentValue)
            return true;
        return false;
    }

    /// <summary>
    /// Compares the next gap with the run's first gap, not the previous gap, as a fraction of the
    /// first. A fraction of 0.34 or more, or no next gap, ends the run.
    /// </summary>
    internal static bool IsCloseGap(int collectionUID, float parentValue, List<float> valuesCpy)
    {
        if (valuesCpy == null)
            return false;
        if (collectionUID + 1 < valuesCpy.Count)
        {
            float childText = valuesCpy[collectionUID + 1];
            float measurableUnits = Math.Abs(parentValue - childText) / parentValue;
            if (measurableUnits < 0.34f)
                return true;
        }
        return false;
    }
}
