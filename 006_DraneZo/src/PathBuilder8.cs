/*
 * Finds rectangular regions on a page from thin, line-like elements and turns them into word-box
 * entries, and also emits rectangle elements for routed layers. PopulateBounds sorts page elements
 * into items extended mostly along the minX/maxX keys (added as secondary items) and items
 * extended mostly along the minY/maxY keys (added as primary items) on grid.Style, then updates
 * the grid bounds. BuildCandidateGroups and FindCornerCandidates read those lists, so within this
 * class PopulateBounds must run before BuildRoutes. BuildRoutes chains corner detection, pruning
 * of overlapping rectangles, alignment filtering and WordBox creation. ProcessRouteElements walks
 * the page templates and their layers, and EmitRouteSegments appends rect elements to
 * page.Elements through AddRectElement.
 */
using System;

internal sealed class PathBuilder8 : DynamicMemberBase
{
    /// <summary>
    /// IsLongSegment requires both width and height to reach this, and EmitRouteSegments uses that
    /// test to decide whether group bounds are stored as a loaded item.
    /// </summary>
    public static int MinBoxSize = 5;
    /// <summary>
    /// AddSegmentsFromRects moves each rectangle edge inward by this amount before making its
    /// WordBox; with 1, a 10..60 span becomes 11..59.
    /// </summary>
    public static int BoxPadding = 1;
    /// <summary>
    /// FindCornerCandidates keeps a merged rectangle only if its width is at least this and its
    /// height at least MinJoinHeight.
    /// </summary>
    public static int MinJoinWidth = 20;
    public static int MinJoinHeight = 8;
    /// <summary>
    /// IsShortSegment needs both dimensions strictly below this, so bounds between 5 and 14 on both
    /// sides are long and short at once, which makes EmitRouteSegments return early.
    /// </summary>
    public static int MaxSmallBoxSize = 15;
    public PathBuilder8() { Initialize(this); }

    /// <summary>
    /// Has an empty body, so construction adds nothing beyond the base constructor.
    /// </summary>
    protected static void Initialize(PathBuilder8 builder)
    {
    }
    /// <summary>
    /// Normalises the two corners so their order does not matter: (10,40) and (2,5) give minX 2,
    /// maxX 10, minY 5, maxY 40. The element is appended to page.Elements and also returned to the
    /// caller.
    /// </summary>
    public static object AddRectElement(PageLayout5 page, double x1, double y1, double x2, double y2, string name, int index, int level)
    {
        double minX = Math.Min(x1, x2);
        double minY = Math.Min(y1, y2);
        double maxX = Math.Max(x1, x2);
        object element = null;
        double maxY = Math.Max(y1, y2);
        // Keys and values pair up by position: the six numeric keys receive maxY, minY, minX,
        // index, level and maxX in that order. Other methods read the bounds back by these same
        // keys, so the order must not change.
        element = new DynamicObjectMap([764073791, 1247572323], [false, name], [4202101, 437082891, 847852583, 1041537810, 1717616342, 2089909180], [maxY, minY, minX, index, level, maxX]);
        page.Elements.Add(element);
        return element;
    }
    /// <summary>
    /// Scans every word box on the page and returns true at the first one that overlaps the node; a
    /// page with no word boxes gives false.
    /// </summary>
    public static bool IsBlockedBy(IntervalNode node, PageLayout5 page)
    {
        int index = 0;
        DynamicArray<object> words = page.GetWordBoxes();

        while (index < words.Count)
        {
            WordBox word = (WordBox)words[index];
            index++;
            // Together with the next test this is a strict overlap check on both axes. The word
            // must reach past node.Left and start before node.XMin, and it must lie partly between
            // node.Bottom and node.Top. A box that only touches an edge does not block.
            if (word.XMin > node.Left)
            {
                if (word.Left < node.XMin && word.Top > node.Bottom && word.Bottom < node.Top)
                {
                    return true;
                }
            }
        }

        return false;
    }
    /// <summary>
    /// True when the two items touch or cross within a tolerance of 1. Second's minX must lie
    /// within first's minX..maxX widened by 1, and first's minY must lie within second's minY..maxY
    /// widened by 1. Example: first spans x 10..50 at y 20 and second has minX 30 and y 5..40; then
    /// 29 &lt;= 50, 31 &gt;= 10, 19 &lt;= 40 and 21 &gt;= 5, so the result is true.
    /// BuildCandidateGroups passes a secondary item as first and a primary item as second.
    /// </summary>
    public static bool AreAdjacentPoints(object first, object second)
    {
        if (StringOps.GetNumber(second, StringDecoder2.GetString(1581166661), 847852583, true) - 1 <= StringOps.GetNumber(first, StringDecoder2.GetString(1581166686), 2089909180, true) && StringOps.GetNumber(second, StringDecoder2.GetString(1581166661), 847852583, true) + 1 >= StringOps.GetNumber(first, StringDecoder2.GetString(1581166661), 847852583, true))
        {
            if (StringOps.GetNumber(first, StringDecoder2.GetString(1581168514), 437082891, true) - 1 <= StringOps.GetNumber(second, StringDecoder2.GetString(1581218582), 4202101, true) && StringOps.GetNumber(first, StringDecoder2.GetString(1581168514), 437082891, true) + 1 >= StringOps.GetNumber(second, StringDecoder2.GetString(1581168514), 437082891, true))
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Drops rectangles that overlap another by more than 3 on both axes and keeps the smaller one.
    /// Each current node is compared with every other node whose Top is not greater than its own.
    /// If current is wider or taller, current is marked; otherwise the other node is marked, so a
    /// tie in both sizes removes the other node. The input list is changed in place and returned.
    /// </summary>
    public static DynamicArray<object> PruneDominated(DynamicArray<object> nodes)
    {
        DynamicArray<object> removed = new DynamicArray<object>();
        int outer = 0;
        while (outer < nodes.Count)
        {
            IntervalNode current = (IntervalNode)nodes[outer];
            outer++;
            bool currentRemoved = false;
            int inner = 0;
            while (inner < nodes.Count)
            {
                IntervalNode other = (IntervalNode)nodes[inner];
                inner++;
                // Once current is marked, no further pairs are tested for it in this pass.
                if (currentRemoved)
                {
                    break;
                }
                if (other.Top <= current.Top && (object)current != (object)other)
                {
                    if (current.OverlapHeight(other) > 3 && current.OverlapWidth(other) > 3)
                    {
                        // Example: current 40×20 and other 30×20 overlapping by 10×10; current is
                        // wider, so current is marked. If both were 30×20, the else branch would
                        // mark other.
                        if (current.Width() > other.Width() || current.Height() > other.Height())
                        {
                            // The IndexOf guard keeps each node at most once in removed, since a
                            // node can lose against several others.
                            if (removed.IndexOf(current, default(OptionalValue<int>)) == -1)
                            {
                                currentRemoved = true;
                                removed.Add(current);
                            }
                        }
                        else
                        {
                            if (removed.IndexOf(other, default(OptionalValue<int>)) == -1)
                            {
                                removed.Add(other);
                                // After a new mark on other, the inner scan ends, so current is
                                // not tested against later nodes in this pass.
                                break;
                            }
                        }
                    }
                }
            }
        }
        // Removal waits until both loops finish, so the indexes they walk stay valid. Removing
        // during the scan would shift later nodes down and skip some of them.
        int removeIndex = 0;
        while (removeIndex < removed.Count)
        {
            IntervalNode node = (IntervalNode)removed[removeIndex];
            removeIndex++;
            nodes.Remove(node);
        }
        return nodes;
    }
    /// <summary>
    /// Two nodes count as aligned when their width and Left agree within 1 and either
    /// CombinedHeight or CombinedSpanEnd is below 10. Example: widths 40 and 40.5 with Left 10 and
    /// 10.5 pass the first test.
    /// </summary>
    public static bool AreHorizontallyAligned(IntervalNode first, IntervalNode second)
    {
        if (PixelMath.AreApproximatelyEqual(first.Width(), second.Width(), new OptionalValue<double>(1d, true)) && PixelMath.AreApproximatelyEqual(first.Left, second.Left, new OptionalValue<double>(1d, true)))
        {
            return first.CombinedHeight(second) < 10 || first.CombinedSpanEnd(second) < 10;
        }
        return false;
    }
    /// <summary>
    /// Mirror of AreHorizontallyAligned that compares Height and Top within 1 instead of Width and
    /// Left, with the same final test below 10.
    /// </summary>
    public static bool AreVerticallyAligned(IntervalNode first, IntervalNode second)
    {
        if (PixelMath.AreApproximatelyEqual(first.Height(), second.Height(), new OptionalValue<double>(1d, true)) && PixelMath.AreApproximatelyEqual(first.Top, second.Top, new OptionalValue<double>(1d, true)))
        {
            return first.CombinedHeight(second) < 10 || first.CombinedSpanEnd(second) < 10;
        }
        return false;
    }
    /// <summary>
    /// Returns the nodes that have at least one aligned partner and no overlapping word box, in the
    /// order they are first met. Every ordered pair of distinct nodes is tested, so each qualifying
    /// pair is seen twice and IsBlockedBy scans all page word boxes on every hit. The IndexOf
    /// checks keep each node only once. Nodes with no aligned partner are not returned.
    /// </summary>
    public static DynamicArray<object> CollectConnectedPairs(DynamicArray<object> nodes, PageLayout5 page)
    {
        DynamicArray<object> free = new DynamicArray<object>();
        DynamicArray<object> blocked = new DynamicArray<object>();
        int outer = 0;
        while (outer < nodes.Count)
        {
            IntervalNode first = (IntervalNode)nodes[outer];
            outer++;
            int inner = 0;
            while (inner < nodes.Count)
            {
                IntervalNode second = (IntervalNode)nodes[inner];
                inner++;
                if ((object)first != (object)second && (AreHorizontallyAligned(first, second) || AreVerticallyAligned(first, second)))
                {
                    if (IsBlockedBy(first, page))
                    {
                        if (blocked.IndexOf(first, default(OptionalValue<int>)) == -1)
                        {
                            blocked.Add(first);
                        }
                    }
                    else
                    {
                        if (free.IndexOf(first, default(OptionalValue<int>)) == -1)
                        {
                            free.Add(first);
                        }
                    }
                    if (IsBlockedBy(second, page))
                    {
                        if (blocked.IndexOf(second, default(OptionalValue<int>)) == -1)
                        {
                            blocked.Add(second);
                        }
                    }
                    else
                    {
                        if (free.IndexOf(second, default(OptionalValue<int>)) == -1)
                        {
                            free.Add(second);
                        }
                    }
                }
            }
        }
        return free;
    }
    /// <summary>
    /// Creates one WordBox per node and adds it to the page. Each edge moves inward by BoxPadding:
    /// bottom up, top down, left rightward and right leftward. Example: Left 10, XMin 60, Bottom 5
    /// and Top 25 give 11, 6, 59 and 24. Origin, Group, Tag and Role are carried over from the
    /// node.
    /// </summary>
    public static void AddSegmentsFromRects(DynamicArray<object> nodes, PageLayout5 page)
    {
        int index = 0;
        while (index < nodes.Count)
        {
            IntervalNode node = (IntervalNode)nodes[index];
            index++;
            double top = node.Top - BoxPadding;
            double bottom = node.Bottom + BoxPadding;
            WordBox box = new WordBox(new TextToken("", node.Left + BoxPadding, bottom, node.XMin - BoxPadding, top, NameMapper2.Fallback, ColorMatchOption.AutoColorValue, null), null);
            box.ClampSize = true;
            box.Origin = node.Origin;
            box.Group = node.Group;
            box.Tag = node.Tag;
            box.Role = node.Role;

            page.AddEntry(box);
        }
    }
    /// <summary>
    /// Order matters here. Pruning runs before the alignment check, so nodes dropped as overlapping
    /// cannot act as aligned partners, and only the surviving aligned nodes become word boxes.
    /// </summary>
    public static void BuildRoutes(GridLayout3 grid)
    {
        Profiler2.StartProfile(StringDecoder2.GetString(1579382153));
        PageLayout5 page = grid.GetOwner();
        AddSegmentsFromRects(CollectConnectedPairs(PruneDominated(FindCornerCandidates(grid)), page), page);
        Profiler2.StopProfile();
    }
    /// <summary>
    /// Builds one group per secondary item, in the same order, holding every primary item that
    /// AreAdjacentPoints accepts for it. A secondary item that touches nothing still gets an empty
    /// group, so group i matches secondary item i; FindCornerCandidates relies on this when it
    /// indexes the secondary items with group indexes.
    /// </summary>
    public static DynamicArray<object> BuildCandidateGroups(GridLayout3 grid)
    {
        int outer, inner;
        DynamicArray<object> groups = new DynamicArray<object>();
        outer = 0;
        DynamicArray<object> secondaryItems = grid.Style.GetSecondaryItems();

        while (outer < secondaryItems.Count)
        {
            object secondary = secondaryItems[outer];
            outer++;
            DynamicArray<object> group = new DynamicArray<object>();
            inner = 0;
            DynamicArray<object> primaryItems = grid.Style.GetPrimaryItems();
            while (inner < primaryItems.Count)
            {
                object primary = primaryItems[inner];
                inner++;
                if (AreAdjacentPoints(secondary, primary))
                {
                    group.Add(primary);
                }
            }

            groups.Add(group);
        }

        return groups;
    }
    /// <summary>
    /// Compares the two lists element by element, in order, with StringOps.AreSame. Different
    /// counts fail at once, and two empty lists are equal.
    /// </summary>
    public static bool AreListsEqual(DynamicArray<object> first, DynamicArray<object> second)
    {
        if (first.Count != second.Count)
        {
            return false;
        }

        int index = 0;
        while (index < first.Count)
        {
            object item = first[index];
            if (!StringOps.AreSame(item, second[index]))
            {
                return false;
            }
            index++;
        }

        return true;
    }
    /// <summary>
    /// Builds a zero-width node at the point's minX value that spans between the minY values of the
    /// two lines. Example: a point at x 30 with lines at y 40 and 10 gives Left = XMin = 30, Bottom
    /// 10 and Top 40.
    /// </summary>
    public static IntervalNode CreateBoundsFromPoints(object point, object firstLine, object secondLine)
    {
        IntervalNode bounds = new IntervalNode
        {
            Left = StringOps.GetNumber(point, StringDecoder2.GetString(1581166661), 847852583, true),
            Bottom = Math.Min(StringOps.GetNumber(firstLine, StringDecoder2.GetString(1581168514), 437082891, true), StringOps.GetNumber(secondLine, StringDecoder2.GetString(1581168514), 437082891, true)),
            XMin = StringOps.GetNumber(point, StringDecoder2.GetString(1581166661), 847852583, true),
            Top = Math.Max(StringOps.GetNumber(firstLine, StringDecoder2.GetString(1581168514), 437082891, true), StringOps.GetNumber(secondLine, StringDecoder2.GetString(1581168514), 437082891, true))
        };

        return bounds;
    }
    /// <summary>
    /// Joins two consecutive column nodes into one rectangle. The left edge comes from previous and
    /// the right edge from current, while Bottom and Top each take the larger of the two values.
    /// Example: previous 30..30 over 10..40 and current 80..80 over 10..40 give 30..80 over 10..40.
    /// </summary>
    public static IntervalNode MergeBounds(LayoutBox2 previous, IntervalNode current)
    {
        return new IntervalNode
        {
            Left = previous.Left,
            Bottom = Math.Max(previous.Bottom, current.Bottom),
            XMin = current.XMin,
            Top = Math.Max(previous.Top, current.Top)
        };
    }
    /// <summary>
    /// For every pair of groups, walks the points of the first group and builds a column between
    /// the two matching secondary lines for each point that also appears in the second group. Each
    /// column after the first in a pair is merged with the one before it. The merged rectangle is
    /// kept when it is at least MinJoinWidth wide and MinJoinHeight tall. With points shared at x
    /// 30 and 80 between lines at y 10 and 40, the result is one 50×30 rectangle.
    /// </summary>
    public static DynamicArray<object> FindCornerCandidates(GridLayout3 grid)
    {
        DynamicArray<object> groups = BuildCandidateGroups(grid);
        int firstIndex, secondIndex, pointIndex, outer, inner;
        LayoutBox2 previous;
        DynamicArray<object> result = new DynamicArray<object>();
        previous = null;
        for (outer = 0; outer < groups.Count; outer++)
        {
            firstIndex = outer;
            for (inner = outer + 1; inner < groups.Count; inner++)
            {
                secondIndex = inner;

                // Stops scanning later second groups for this first group when the candidate is
                // not the next group and holds the same primary items as the group after it. For
                // example, with first 0, reaching second 2 while groups 2 and 3 are equal ends the
                // inner loop.
                if (secondIndex > firstIndex + 1 && secondIndex + 1 < groups.Count && AreListsEqual((DynamicArray<object>)DynamicArray<object>.ResolveObject<object>((IDynamicObject)groups[secondIndex]), (DynamicArray<object>)DynamicArray<object>.ResolveObject<object>((IDynamicObject)groups[secondIndex + 1])))
                {
                    break;
                }
                // Reset for every pair, so a rectangle never joins columns taken from different
                // pairs of lines.
                previous = null;
                DynamicArray<object> firstGroup = (DynamicArray<object>)DynamicArray<object>.ResolveObject<object>((IDynamicObject)groups[firstIndex]);

                for (pointIndex = 0; pointIndex < firstGroup.Count; pointIndex++)
                {
                    object firstPoint = firstGroup[pointIndex];

                    DynamicArray<object> secondGroup = (DynamicArray<object>)DynamicArray<object>.ResolveObject<object>((IDynamicObject)groups[secondIndex]);

                    for (int secondPointIndex = 0; secondPointIndex < secondGroup.Count; secondPointIndex++)
                    {
                        object secondPoint = secondGroup[secondPointIndex];

                        if (StringOps.AreSame(firstPoint, secondPoint))
                        {
                            // Group indexes are used directly as secondary item indexes here; they
                            // match because BuildCandidateGroups makes exactly one group per
                            // secondary item, in order.
                            IntervalNode current = CreateBoundsFromPoints(firstPoint, grid.Style.GetSecondaryItems()[firstIndex], grid.Style.GetSecondaryItems()[secondIndex]);

                            // The first shared point of a pair only seeds previous, and each later
                            // one closes a rectangle with the point before it. Three shared points
                            // therefore give up to two rectangles.
                            if (previous != null)
                            {
                                IntervalNode merged = MergeBounds(previous, current);
                                if (merged.Width() >= MinJoinWidth && merged.Height() >= MinJoinHeight)
                                {
                                    result.Add(merged);
                                }
                            }

                            previous = current;
                        }
                    }
                }
            }
        }

        return result;
    }
    /// <summary>
    /// For every loaded item whose color is not automatic, removes each grid template whose Level
    /// is not -1, that overlaps the item and that has a lower Level. Example: a template at level 1
    /// overlapping an item at level 3 is removed, while one at level -1 is kept.
    /// </summary>
    public static void RemoveCoveredLinks(GridLayout3 grid)
    {
        int templateIndex = 0;
        int itemIndex = 0;
        WordBox template;
        LayoutBox2 box;
        DynamicArray<object> loadedItems = grid.GetOwner().LoadedItems;

        while (itemIndex < loadedItems.Count)
        {
            box = (LayoutBox2)loadedItems[itemIndex];
            itemIndex++;
            if (!box.Color._isAuto)
            {
                templateIndex = 0;
                while (templateIndex < grid.Templates.Count)
                {
                    template = (WordBox)grid.Templates[templateIndex];
                    // The index advances only in the else branch, because Remove shifts the next
                    // template into the current slot.
                    if (template.Level != -1 && template.OverlapsWith(box) && template.Level < box.Level)
                    {
                        grid.Templates.Remove(template);
                    }
                    else
                    {
                        templateIndex++;
                    }
                }
            }
        }
    }
    /// <summary>
    /// True when the element lies strictly inside the box's vertical span, with its maxY value
    /// below box.Top and its minY value above box.Bottom.
    /// </summary>
    public static bool IsWithinSpan(object element, LayoutBox2 box)
    {
        return StringOps.GetNumber(element, StringDecoder2.GetString(1581218582), 4202101, true) < box.Top && StringOps.GetNumber(element, StringDecoder2.GetString(1581168514), 437082891, true) > box.Bottom;
    }
    /// <summary>
    /// Returns false at the first template that IsNearSegment matches, so with no templates every
    /// element counts as unobstructed.
    /// </summary>
    public static bool IsUnobstructed(GridLayout3 grid, object element)
    {
        int index = 0;
        DynamicArray<object> templates = grid.Templates;
        while (index < templates.Count)
        {
            WordBox template = (WordBox)templates[index];
            index++;
            if (IsNearSegment(element, template))
            {
                return false;
            }
        }
        return true;
    }
    /// <summary>
    /// Classifies each page element and adds line items to the grid style. The minimums start at
    /// page.Offset and page.Extent and the maximums at 0, and only elements near some template
    /// widen them. With no such element, the grid receives these starting values unchanged. Every
    /// element, near a template or not, is then sorted by shape.
    /// </summary>
    public static void PopulateBounds(GridLayout3 grid)
    {
        int index;
        PageLayout5 page = grid.GetOwner();
        bool isVertical = false;
        bool isHorizontal = false;
        double minX = page.Offset;
        double minY = page.Extent;

        double maxY = 0;
        double maxX = 0;
        index = 0;
        DynamicArray<object> elements = page.Elements;
        object element;

        while (index < elements.Count)
        {
            element = elements[index];
            index++;
            // IsUnobstructed is false when a template is near the element, so this block covers
            // exactly the elements next to a template.
            if (!IsUnobstructed(grid, element))
            {
                maxY = Math.Max(maxY, Math.Max(StringOps.GetNumber(element, StringDecoder2.GetString(1581218582), 4202101, true), StringOps.GetNumber(element, StringDecoder2.GetString(1581168514), 437082891, true)));
                maxX = Math.Max(maxX, Math.Max(StringOps.GetNumber(element, StringDecoder2.GetString(1581166686), 2089909180, true), StringOps.GetNumber(element, StringDecoder2.GetString(1581166661), 847852583, true)));
                minY = Math.Min(minY, Math.Min(StringOps.GetNumber(element, StringDecoder2.GetString(1581218582), 4202101, true), StringOps.GetNumber(element, StringDecoder2.GetString(1581168514), 437082891, true)));
                minX = Math.Min(minX, Math.Min(StringOps.GetNumber(element, StringDecoder2.GetString(1581166686), 2089909180, true), StringOps.GetNumber(element, StringDecoder2.GetString(1581166661), 847852583, true)));
            }

            // An axis counts only when the element's extent along it exceeds 2, so an element at
            // most 2 in both directions adds no item.
            isHorizontal = Math.Max(StringOps.GetNumber(element, StringDecoder2.GetString(1581166686), 2089909180, true), StringOps.GetNumber(element, StringDecoder2.GetString(1581166661), 847852583, true)) - Math.Min(StringOps.GetNumber(element, StringDecoder2.GetString(1581166686), 2089909180, true), StringOps.GetNumber(element, StringDecoder2.GetString(1581166661), 847852583, true)) > 2;
            isVertical = Math.Max(StringOps.GetNumber(element, StringDecoder2.GetString(1581218582), 4202101, true), StringOps.GetNumber(element, StringDecoder2.GetString(1581168514), 437082891, true)) - Math.Min(StringOps.GetNumber(element, StringDecoder2.GetString(1581218582), 4202101, true), StringOps.GetNumber(element, StringDecoder2.GetString(1581168514), 437082891, true)) > 2;

            // When both extents exceed 2, the larger one wins, and a tie keeps the element
            // vertical. Example: x 10..14 and y 0..80 give 4 against 80, so the element becomes
            // vertical.
            if (isVertical && isHorizontal)
            {
                if (Math.Max(StringOps.GetNumber(element, StringDecoder2.GetString(1581166686), 2089909180, true), StringOps.GetNumber(element, StringDecoder2.GetString(1581166661), 847852583, true)) - Math.Min(StringOps.GetNumber(element, StringDecoder2.GetString(1581166686), 2089909180, true), StringOps.GetNumber(element, StringDecoder2.GetString(1581166661), 847852583, true)) > Math.Max(StringOps.GetNumber(element, StringDecoder2.GetString(1581218582), 4202101, true), StringOps.GetNumber(element, StringDecoder2.GetString(1581168514), 437082891, true)) - Math.Min(StringOps.GetNumber(element, StringDecoder2.GetString(1581218582), 4202101, true), StringOps.GetNumber(element, StringDecoder2.GetString(1581168514), 437082891, true)))
                {
                    isVertical = false;
                }
                else
                {
                    isHorizontal = false;
                }
            }

            // Horizontal elements become secondary items flattened onto their minY value, which
            // fills both y keys, and span from the smaller to the larger x value. Example: x
            // 100..10 at y 50..52 gives a line at y 50 from 10 to 100. The value under
            // AddRectElement's name key and the index and level values are copied, together with a
            // constant 0.5.
            if (isHorizontal && !isVertical)
            {
                grid.Style.AddSecondaryItem(new DynamicObjectMap([188008091, 764073791, 1247572323, 1585596047, 1716636610], [false, false, StringOps.ToStringValue(StringOps.GetValue(element, StringDecoder2.GetString(1580696711), 1247572323, true)), false, false], [4202101, 437082891, 847852583, 858822994, 1041537810, 1717616342, 2089909180], [StringOps.GetNumber(element, StringDecoder2.GetString(1581168514), 437082891, true), StringOps.GetNumber(element, StringDecoder2.GetString(1581168514), 437082891, true), Math.Min(StringOps.GetNumber(element, StringDecoder2.GetString(1581166661), 847852583, true), StringOps.GetNumber(element, StringDecoder2.GetString(1581166686), 2089909180, true)), 0.5, (int)StringOps.GetNumber(element, StringDecoder2.GetString(1580710985), 1041537810, true), (int)StringOps.GetNumber(element, StringDecoder2.GetString(1579424861), 1717616342, true), Math.Max(StringOps.GetNumber(element, StringDecoder2.GetString(1581166661), 847852583, true), StringOps.GetNumber(element, StringDecoder2.GetString(1581166686), 2089909180, true))]));
            }
            else if (isVertical && !isHorizontal)
            {
                // Vertical elements become primary items flattened onto their minX value, which
                // fills both x keys, with the y span stored as max then min in the key order
                // AddRectElement uses.
                grid.Style.AddPrimaryItem(new DynamicObjectMap([188008091, 764073791, 1247572323, 1585596047, 1716636610], [false, false, StringOps.ToStringValue(StringOps.GetValue(element, StringDecoder2.GetString(1580696711), 1247572323, true)), false, false], [4202101, 437082891, 847852583, 858822994, 1041537810, 1717616342, 2089909180], [Math.Max(StringOps.GetNumber(element, StringDecoder2.GetString(1581168514), 437082891, true), StringOps.GetNumber(element, StringDecoder2.GetString(1581218582), 4202101, true)), Math.Min(StringOps.GetNumber(element, StringDecoder2.GetString(1581168514), 437082891, true), StringOps.GetNumber(element, StringDecoder2.GetString(1581218582), 4202101, true)), StringOps.GetNumber(element, StringDecoder2.GetString(1581166661), 847852583, true), 0.5, (int)StringOps.GetNumber(element, StringDecoder2.GetString(1580710985), 1041537810, true), (int)StringOps.GetNumber(element, StringDecoder2.GetString(1579424861), 1717616342, true), StringOps.GetNumber(element, StringDecoder2.GetString(1581166661), 847852583, true)]));
            }
        }

        // The bounds are applied before RunAllPasses runs over the newly added items.
        grid.UpdateBounds(minX, maxX, maxY, minY, false);
        grid.Style.RunAllPasses();
    }
    /// <summary>
    /// True when both dimensions are under MaxSmallBoxSize; for example, 10×14 qualifies and 10×15
    /// does not.
    /// </summary>
    public static bool IsShortSegment(LayoutBox2 box)
    {
        return box.Width() < MaxSmallBoxSize && box.Height() < MaxSmallBoxSize;
    }
    /// <summary>
    /// Emits rectangle elements for one layer and returns how many it added. Group bounds at least
    /// MinBoxSize on both sides are stored as a loaded item and may set the page theme, and the
    /// method returns 0 there when their color is not automatic or they are also short. Otherwise
    /// the layer's points are paired in order, and each pair gives one element numbered from
    /// startIndex + 1.
    /// </summary>
    public static int EmitRouteSegments(PageLayout5 page, LayoutNode13 node, SceneLayer layer, string name, int startIndex)
    {
        LayoutBox2 bounds;
        int emitted;
        CoordinatePair previous = null;
        int groupIndex, pointIndex;
        bool hasStart = false;
        emitted = 0;
        bounds = layer.ComputeGroupBounds();

        if (bounds != null)
        {
            bounds.Level = node.Level;

            // Without ColumnInfo the bounds are colored white; otherwise they take the column's
            // color.
            if (node.ColumnInfo == null)
            {
                bounds.Color = ColorMatchOption.CreateWhite();
            }
            else
            {
                bounds.Color = node.ColumnInfo.Color;
            }

            if (IsLongSegment(bounds))
            {
                page.LoadedItems.Add(bounds);
                UpdateBestRoute(page, bounds);

                if (bounds.Color._isAuto == false || IsShortSegment(bounds))
                {
                    return 0;
                }
            }
        }

        groupIndex = 0;
        CoordinatePair point;
        DynamicArray<object> groups = layer.Groups;

        while (groupIndex < groups.Count)
        {
            MetadataBlock3 group = (MetadataBlock3)groups[groupIndex];
            groupIndex++;
            pointIndex = 0;
            DynamicArray<object> points = group.Points;

            while (pointIndex < points.Count)
            {
                point = (CoordinatePair)points[pointIndex];
                pointIndex++;
                // hasStart flips on every point, so points pair as 0-1, 2-3 and so on, and pairing
                // carries across group boundaries. Example: five points give two elements, and
                // point 4 is left as previous.
                if (hasStart)
                {
                    emitted++;
                    AddRectElement(page, previous.X, previous.Y, point.X, point.Y, name, startIndex + emitted, node.Level);
                }
                hasStart = !hasStart;
                previous = point;
            }
        }

        // For an enabled layer, a closing element runs from the last visited point back to the
        // first point of the first group, numbered one after the last paired element.
        if (layer.IsEnabled)
        {
            emitted += EmitFirstSegment(page, previous, layer, name, startIndex + emitted + 1, node.Level);
        }

        return emitted;
    }
    /// <summary>
    /// Adds one element from last to the first point of group 0 and returns 1, or returns 0 when
    /// the layer has no groups.
    /// </summary>
    public static int EmitFirstSegment(PageLayout5 page, CoordinatePair last, SceneLayer layer, string name, int index, int level)
    {
        if (layer.Groups.Count > 0)
        {
            CoordinatePair first = (CoordinatePair)((MetadataBlock3)layer.Groups[0]).Points[0];

            AddRectElement(page, last.X, last.Y, first.X, first.Y, name, index, level);

            return 1;
        }

        return 0;
    }
    /// <summary>
    /// True when both dimensions reach MinBoxSize; for example, 5×5 qualifies and 4×50 does not.
    /// </summary>
    public static bool IsLongSegment(LayoutBox2 box)
    {
        return box.Width() >= MinBoxSize && box.Height() >= MinBoxSize;
    }
    /// <summary>
    /// Only bounds anchored exactly at Left 0 and Bottom 0 that are at least page.Extent tall and
    /// page.Offset wide set the page theme to their color. The anchor checks use exact equality on
    /// doubles.
    /// </summary>
    public static void UpdateBestRoute(PageLayout5 page, LayoutBox2 box)
    {
        if (box.Left == 0 && box.Bottom == 0)
        {
            if (box.Height() >= page.Extent && box.Width() >= page.Offset)
            {
                page.Theme = box.Color;
            }
        }
    }
    /// <summary>
    /// Picks the name given to every element of a node. A node whose Name matches the first decoded
    /// string uses only its column color or the fallback string. Any other node tries the column
    /// color, then the row's column color, then the same fallback.
    /// </summary>
    public static string GetRouteName(LayoutNode13 node)
    {
        if (node.Name == StringDecoder2.GetString(1581036525))
        {
            if (node.ColumnInfo == null)
            {
                return StringDecoder2.GetString(1579437366);
            }
            return node.ColumnInfo.Color.GetName();
        }

        if (node.ColumnInfo != null)
        {
            return node.ColumnInfo.Color.GetName();
        }
        if (node.RowInfo != null)
        {
            return node.RowInfo.Column.Color.GetName();
        }
        return StringDecoder2.GetString(1579437366);
    }
    /// <summary>
    /// Walks every template node and its child layers, setting each layer's Owner first.
    /// segmentCount carries across all nodes, so element indexes keep growing over the whole page
    /// instead of restarting for each node.
    /// </summary>
    public static void ProcessRouteElements(PageLayout5 page, bool suppressLabels)
    {
        LayoutNode13 node;
        SceneLayer layer;
        int nodeIndex, layerIndex, segmentCount;
        string name;
        LayoutBox2 trackBounds;
        name = null;
        segmentCount = 0;
        nodeIndex = 0;
        DynamicArray<object> templates = page.Templates;

        while (nodeIndex < templates.Count)
        {
            node = (LayoutNode13)templates[nodeIndex];
            nodeIndex++;
            name = GetRouteName(node);
            layerIndex = 0;
            DynamicArray<object> children = node.Children;

            while (layerIndex < children.Count)
            {
                layer = (SceneLayer)children[layerIndex];
                layerIndex++;
                layer.Owner = node;
                // Tracks are checked first, so a layer with both tracks and groups never emits
                // route segments. It gets a label only when labels are not suppressed, it has no
                // groups and track bounds exist.
                if (layer.HasTracks())
                {
                    if (!node.IsEnabled)
                    {
                        node.IsEnabled = true;
                    }
                    trackBounds = layer.ComputeTrackBounds();
                    if (!suppressLabels && !layer.HasGroups() && trackBounds != null)
                    {
                        trackBounds.Color = new ColorMatchOption(StringDecoder2.GetString(1579437366), default(OptionalValue<int>));
                        page.AddLabel(trackBounds, page.Host, layer);
                    }
                }
                else if (layer.HasGroups())
                {
                    if (!node.IsFinal)
                    {
                        node.IsFinal = true;
                    }
                    int emitted = EmitRouteSegments(page, node, layer, name, segmentCount);
                    if (emitted != 0)
                    {
                        segmentCount += emitted;
                    }
                }
            }
        }
    }
    /// <summary>
    /// True when OverlapsOuterSpan accepts the element's minX..maxX span; otherwise the result of
    /// OverlapsInnerSpan on its minY..maxY values.
    /// </summary>
    public static bool IsNearSegment(object element, WordBox box)
    {
        if (box.OverlapsOuterSpan(StringOps.GetNumber(element, StringDecoder2.GetString(1581166661), 847852583, true), StringOps.GetNumber(element, StringDecoder2.GetString(1581166686), 2089909180, true)))
        {
            return true;
        }
        return box.OverlapsInnerSpan(StringOps.GetNumber(element, StringDecoder2.GetString(1581168514), 437082891, true), StringOps.GetNumber(element, StringDecoder2.GetString(1581218582), 4202101, true));
    }
    /// <summary>
    /// Reads the visibility of each loaded item. For each secondary and primary item, it evaluates
    /// the second flag only when the first one converts to false.
    /// </summary>
    public static void TouchLinks(GridLayout3 grid)
    {
        int boxIndex = 0;
        int secondaryIndex, primaryIndex;
        DynamicArray<object> loadedItems = grid.GetOwner().LoadedItems;
        for (; boxIndex < loadedItems.Count; boxIndex++)
        {
            LayoutBox2 box = (LayoutBox2)loadedItems[boxIndex];
            _ = box.IsVisible;
        }

        secondaryIndex = 0;
        DynamicArray<object> secondaryItems = grid.Style.GetSecondaryItems();

        while (secondaryIndex < secondaryItems.Count)
        {
            object item = secondaryItems[secondaryIndex];
            secondaryIndex++;
            if (!StringOps.ToBool(StringOps.GetValue(item, StringDecoder2.GetString(1579435041), 1716636610, true)))
            {
                StringOps.ToBool(StringOps.GetValue(item, StringDecoder2.GetString(1579382183), 764073791, true));
            }
        }

        primaryIndex = 0;
        DynamicArray<object> primaryItems = grid.Style.GetPrimaryItems();

        while (primaryIndex < primaryItems.Count)
        {
            object item = primaryItems[primaryIndex];
            primaryIndex++;
            if (!StringOps.ToBool(StringOps.GetValue(item, StringDecoder2.GetString(1579435041), 1716636610, true)))
            {
                StringOps.ToBool(StringOps.GetValue(item, StringDecoder2.GetString(1579382183), 764073791, true));
            }
        }
    }
}
