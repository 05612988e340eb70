/// <summary>
/// Turns stroked net items into edge records, sorts those edges into horizontal and vertical routes
/// on a layout, and derives rectangular outline obstacles from the cells the routes enclose.
/// ProcessNets walks each net's items and hands stroked ones to ConnectSegments, which pairs
/// anchors into edges through AddEdge; each edge is appended to plot.Segments. CreateRoutes reads
/// those edges back by the integer keys AddEdge wrote, classifies each one by its longer span, and
/// adds routes to the layout's secondary or primary list before calling ProcessAll. Execute reads
/// those two lists: BuildGroupings, FindCandidateBoxes, RemoveDominated and CollectOverlapping
/// narrow candidate rectangles, and EmitOutlines adds each survivor as an obstacle. The size
/// thresholds are public static fields shared by every call.
/// </summary>
internal sealed class RouteBuilder : MemberAccessor
{
    /// <summary>
    /// Minimum width and height, both required, for IsLargeEnough to accept a net's bounds into
    /// plot.Boxes.
    /// </summary>
    public static int MinBoxSize;
    /// <summary>
    /// Margin EmitOutlines adds to or subtracts from each side of a range when it builds the
    /// outline token.
    /// </summary>
    public static int OutlineInset;
    /// <summary>
    /// Minimum merged width a candidate rectangle needs to be kept by FindCandidateBoxes.
    /// </summary>
    public static int MinCandidateWidth;
    /// <summary>
    /// Minimum merged height a candidate rectangle needs to be kept by FindCandidateBoxes.
    /// </summary>
    public static int MinCandidateHeight;
    /// <summary>
    /// IsBelowMinimumSize reports a box as too small only when both its height and its width fall
    /// under this value.
    /// </summary>
    public static int MinCellSize;
    /// <summary>
    /// Fields are public and mutable, so any caller that reassigns them changes the thresholds for
    /// all later calls.
    /// </summary>
    static RouteBuilder()
    {
        MinBoxSize = 5;
        OutlineInset = 1;
        MinCandidateWidth = 20;
        MinCandidateHeight = 8;
        MinCellSize = 15;
    }
    /// <summary>
    /// Prepare has an empty body, so construction does nothing beyond the base constructor.
    /// </summary>
    public RouteBuilder()
    {
        Prepare(this);
    }
    protected static void Prepare(RouteBuilder builder)
    {
    }
    /// <summary>
    /// Stores the endpoints as ordered extremes, so the edge's direction is lost: (10,40) to (5,20)
    /// is stored as minX 5, maxX 10, minY 20, maxY 40. The record goes into plot.Segments as well
    /// as being returned to the caller.
    /// </summary>
    public static object AddEdge(BlockNode plot, double x1, double y1, double x2, double y2, string net, int index, int netId)
    {
        double[] doubleValues;
        object edge;
        int[] valueKeyArray;
        object[] valueArray;
        double minX = System.Math.Min(x1, x2);
        double minY = System.Math.Min(y1, y2);
        double maxX = System.Math.Max(x1, x2);
        edge = null;
        double maxY = System.Math.Max(y1, y2);
        // The key array and the value array pair up by position, and the keys are kept in
        // ascending order; the same pairing is used by every buffer built in this class.
        valueKeyArray = new int[2];
        valueKeyArray[0] = 764073791;
        valueKeyArray[1] = 1247572323;
        int[] valueKeys = valueKeyArray;
        valueArray = new object[2];
        valueArray[0] = false;
        valueArray[1] = net;
        object[] values = valueArray;
        int[] doubleKeys;
        // By position these keys hold maxY, minY, minX, index, netId and maxX. Every later
        // GetDouble call in this class relies on this mapping, for example 847852583 for the
        // smaller x and 4202101 for the larger y.
        doubleKeys = new int[6];
        doubleKeys[0] = 4202101;
        doubleKeys[1] = 437082891;
        doubleKeys[2] = 847852583;
        doubleKeys[3] = 1041537810;
        doubleKeys[4] = 1717616342;
        doubleKeys[5] = 2089909180;
        doubleValues = new double[6];
        doubleValues[0] = maxY;
        doubleValues[1] = minY;
        doubleValues[2] = minX;
        // The integer index and net id are stored as doubles and are cast back to int by
        // CreateRoutes.
        doubleValues[3] = System.Convert.ToDouble(index);
        doubleValues[4] = System.Convert.ToDouble(netId);
        doubleValues[5] = maxX;
        edge = new DataBuffer(valueKeys, values, doubleKeys, doubleValues);
        // CreateRoutes iterates plot.Segments, so an edge added here takes part in route building.
        plot.Segments.Add(edge);
        return edge;
    }
    /// <summary>
    /// Returns true at the first obstacle that meets all four comparisons against the range, and
    /// false when the plot has no obstacles. Each obstacle is cast to SegmentNode, so an item of
    /// any other type throws InvalidCastException.
    /// </summary>
    public static bool IntersectsBounds(RangeNode3 range, BlockNode plot)
    {
        int index = 0;
        ElementList3<object> obstacles = plot.GetObstacles();
        while (index < obstacles.Count)
        {
            SegmentNode obstacle = (SegmentNode)obstacles[index];
            index++;
            if (obstacle.Left > range.Right)
            {
                if (obstacle.Right < range.Left && obstacle.Top > range.Bottom && obstacle.Bottom < range.Top)
                {
                    return true;
                }
            }
        }
        return false;
    }
    /// <summary>
    /// Tests whether a vertical route and a horizontal route touch or cross with one unit of slack.
    /// The vertical's x must lie within the horizontal's x extent widened by 1, and the
    /// horizontal's y must lie within the vertical's y extent widened by 1. For a horizontal at y
    /// 10 spanning x 0 to 50 and a vertical at x 20 spanning y 0 to 30, the checks are 19 &lt;= 50,
    /// 21 &gt;= 0, 9 &lt;= 30 and 11 &gt;= 0, so the result is true.
    /// </summary>
    public static bool IsAdjacentValue(object horizontal, object vertical)
    {
        double start = ValueConverter2.GetDouble(vertical, StringTable5.Lookup(-844174610), 847852583, true) - 1.0;
        if (!(start <= ValueConverter2.GetDouble(horizontal, StringTable5.Lookup(-844174605), 2089909180, true)))
        {
            return false;
        }
        if (!(ValueConverter2.GetDouble(vertical, StringTable5.Lookup(-844174610), 847852583, true) + 1.0 >= ValueConverter2.GetDouble(horizontal, StringTable5.Lookup(-844174610), 847852583, true)))
        {
            return false;
        }
        // Only the horizontal's lower y is read. CreateRoutes stores the same y under both y keys
        // for horizontal routes, so the choice does not change the result for those routes.
        if (ValueConverter2.GetDouble(horizontal, StringTable5.Lookup(-844175305), 437082891, true) - 1.0 <= ValueConverter2.GetDouble(vertical, StringTable5.Lookup(-844186389), 4202101, true) && ValueConverter2.GetDouble(horizontal, StringTable5.Lookup(-844175305), 437082891, true) + 1.0 >= ValueConverter2.GetDouble(vertical, StringTable5.Lookup(-844175305), 437082891, true))
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// For every pair of distinct ranges where inner.Top is not above outer.Top and the overlap
    /// exceeds 3 in both directions, the larger range of the pair is marked. When outer is wider or
    /// taller it is the one marked; otherwise, including equal sizes, inner is marked. For example,
    /// a 40x20 outer overlapping a 30x20 inner is marked, and the smaller box survives. The list
    /// passed in is modified and returned.
    /// </summary>
    public static ElementList3<object> RemoveDominated(ElementList3<object> ranges)
    {
        RangeNode3 outer;
        RangeNode3 inner;
        ElementList3<object> dominated = new ElementList3<object>();
        int outerIndex = 0;
        int innerIndex;
        int removeIndex;
        while (outerIndex < ranges.Count)
        {
            outer = (RangeNode3)ranges[outerIndex];
            outerIndex++;
            bool outerRemoved = false;
            innerIndex = 0;
            while (innerIndex < ranges.Count)
            {
                inner = (RangeNode3)ranges[innerIndex];
                innerIndex++;
                // Once outer is marked, the scan stops on the next inner rather than immediately,
                // because the flag is only checked after the next range is fetched.
                if (outerRemoved)
                {
                    break;
                }
                if (!(inner.Top > outer.Top) && (object)outer != (object)inner && outer.OverlapHeight(inner) > 3.0d && outer.OverlapWidth(inner) > 3.0d)
                {
                    if (outer.GetWidth() > inner.GetWidth() || outer.GetHeight() > inner.GetHeight())
                    {
                        // A range already in the dominated list is not added again, and
                        // outerRemoved is not set for it, so the inner scan continues.
                        if (dominated.IndexOf(outer, default(Tolerance<int>)) == -1)
                        {
                            outerRemoved = true;
                            dominated.Add(outer);
                        }
                    }
                    else if (dominated.IndexOf(inner, default(Tolerance<int>)) == -1)
                    {
                        dominated.Add(inner);
                        break;
                    }
                }
            }
        }
        // Removal is deferred until both scans finish, so the indices used while scanning stay
        // valid.
        removeIndex = 0;
        while (removeIndex < dominated.Count)
        {
            RangeNode3 range = (RangeNode3)dominated[removeIndex];
            removeIndex++;
            ranges.Remove(range);
        }
        return ranges;
    }
    /// <summary>
    /// Requires widths and right edges to agree within a tolerance of 1. After that, a combined
    /// span under 10 in either direction is enough to return true.
    /// </summary>
    public static bool IsSameColumn(RangeNode3 first, RangeNode3 second)
    {
        if (!DoubleComparer.AreApproximatelyEqual(first.GetWidth(), second.GetWidth(), new Tolerance<double>(1.0d, true)))
        {
            return false;
        }
        if (!DoubleComparer.AreApproximatelyEqual(first.Right, second.Right, new Tolerance<double>(1.0d, true)))
        {
            return false;
        }
        if (!(first.CombinedSpanY(second) < 10.0))
        {
            return first.CombinedSpanX(second) < 10.0;
        }
        return true;
    }
    /// <summary>
    /// Mirrors IsSameColumn with heights and top edges in place of widths and right edges; the
    /// closing span test is identical.
    /// </summary>
    public static bool IsSameRow(RangeNode3 first, RangeNode3 second)
    {
        if (!DoubleComparer.AreApproximatelyEqual(first.GetHeight(), second.GetHeight(), new Tolerance<double>(1.0d, true)))
        {
            return false;
        }
        if (!DoubleComparer.AreApproximatelyEqual(first.Top, second.Top, new Tolerance<double>(1.0d, true)))
        {
            return false;
        }
        if (!(first.CombinedSpanY(second) < 10.0))
        {
            return first.CombinedSpanX(second) < 10.0;
        }
        return true;
    }
    /// <summary>
    /// Ordered pairs are visited in both orders, so each range can be tested many times; the
    /// IndexOf checks keep each range at most once per list. A range with no aligned partner is in
    /// neither list. Only the list of ranges that IntersectsBounds rejects is returned.
    /// </summary>
    public static ElementList3<object> CollectOverlapping(ElementList3<object> ranges, BlockNode plot)
    {
        RangeNode3 first;
        RangeNode3 second;
        ElementList3<object> free = new ElementList3<object>();
        ElementList3<object> blocked = new ElementList3<object>();
        int firstIndex = 0;
        while (firstIndex < ranges.Count)
        {
            first = (RangeNode3)ranges[firstIndex];
            firstIndex++;
            int secondIndex = 0;
            while (secondIndex < ranges.Count)
            {
                second = (RangeNode3)ranges[secondIndex];
                secondIndex++;
                if ((object)first != (object)second)
                {
                    if (IsSameColumn(first, second) || IsSameRow(first, second))
                    {
                        if (IntersectsBounds(first, plot))
                        {
                            if (blocked.IndexOf(first, default(Tolerance<int>)) == -1)
                            {
                                blocked.Add(first);
                            }
                        }
                        else if (free.IndexOf(first, default(Tolerance<int>)) == -1)
                        {
                            free.Add(first);
                        }
                        if (IntersectsBounds(second, plot))
                        {
                            if (blocked.IndexOf(second, default(Tolerance<int>)) == -1)
                            {
                                blocked.Add(second);
                            }
                        }
                        else if (free.IndexOf(second, default(Tolerance<int>)) == -1)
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
    /// With OutlineInset 1, a range with Left 10, Right 50, Top 20 and Bottom 60 yields a token
    /// built from 51, 61, 9 and 19, in the argument order right, bottom, left, top. The four
    /// anchors are copied from the range unchanged.
    /// </summary>
    public static void EmitOutlines(ElementList3<object> ranges, BlockNode plot)
    {
        RangeNode3 range;
        SegmentNode outline;
        int index = 0;
        while (index < ranges.Count)
        {
            range = (RangeNode3)ranges[index];
            index++;
            double top = range.Top - OutlineInset;
            double bottom = range.Bottom + OutlineInset;
            outline = new SegmentNode(new Token3(System.String.Empty, range.Right + OutlineInset, bottom, range.Left - OutlineInset, top, FileTypeResolver.Unknown, ColorSpec.AlphaMask, (string)null), (ChangeEvent)null);
            outline.IsCapped = true;
            outline.RightAnchor = range.RightAnchor;
            outline.TopAnchor = range.TopAnchor;
            outline.LeftAnchor = range.LeftAnchor;
            outline.BottomAnchor = range.BottomAnchor;
            plot.AddObstacle(outline);
        }
    }
    /// <summary>
    /// The stages run in a fixed order: candidate boxes first, then removal of the larger of each
    /// overlapping pair, then filtering to aligned ranges that IntersectsBounds rejects. Only the
    /// survivors become obstacles.
    /// </summary>
    public static void Execute(LayoutSegment segment)
    {
        ProfilerScope.Begin(StringTable5.Lookup(-843931051));
        BlockNode plot = segment.GetPlot();
        ElementList3<object> outlines = CollectOverlapping(RemoveDominated(FindCandidateBoxes(segment)), plot);
        EmitOutlines(outlines, plot);
        ProfilerScope.End();
    }
    /// <summary>
    /// Produces one grouping per secondary route, even when it is empty, so grouping i matches
    /// secondary item i. FindCandidateBoxes depends on this when it indexes GetSecondary with
    /// grouping positions. Within each grouping, verticals keep the order of the primary list.
    /// </summary>
    public static ElementList3<object> BuildGroupings(LayoutSegment segment)
    {
        int horizontalIndex;
        int verticalIndex;
        ElementList3<object> groupings = new ElementList3<object>();
        horizontalIndex = 0;
        ElementList3<object> horizontals = segment.layout.GetSecondary();
        while (horizontalIndex < horizontals.Count)
        {
            ElementList3<object> grouping;
            ElementList3<object> verticals;
            object vertical;
            object horizontal = horizontals[horizontalIndex];
            horizontalIndex++;
            grouping = new ElementList3<object>();
            verticalIndex = 0;
            verticals = segment.layout.GetPrimary();
            while (verticalIndex < verticals.Count)
            {
                vertical = verticals[verticalIndex];
                verticalIndex++;
                if (IsAdjacentValue(horizontal, vertical))
                {
                    grouping.Add(vertical);
                }
            }
            groupings.Add(grouping);
        }
        return groupings;
    }
    /// <summary>
    /// Compares element by element in order using ValueConverter2.AreEqual. Lists of different
    /// lengths are unequal, and two empty lists are equal.
    /// </summary>
    public static bool SequenceEquals(ElementList3<object> first, ElementList3<object> second)
    {
        if (first.Count != second.Count)
        {
            return false;
        }
        int index = 0;
        ElementList3<object> items = first;
        while (index < items.Count)
        {
            object item = items[index];
            int current = index++;
            if (!ValueConverter2.AreEqual(item, second[current]))
            {
                return false;
            }
        }
        return true;
    }
    /// <summary>
    /// Left and Right are both read from the vertical's x, so the result has zero width. For a
    /// vertical at x 20 between horizontals at y 10 and 40, the result has Left = Right = 20,
    /// Bottom 10 and Top 40.
    /// </summary>
    public static RangeNode3 CreateBounds(object vertical, object firstHorizontal, object secondHorizontal)
    {
        RangeNode3 bounds = new RangeNode3();
        bounds.Right = ValueConverter2.GetDouble(vertical, StringTable5.Lookup(-844174610), 847852583, true);
        bounds.Bottom = System.Math.Min(ValueConverter2.GetDouble(firstHorizontal, StringTable5.Lookup(-844175305), 437082891, true), ValueConverter2.GetDouble(secondHorizontal, StringTable5.Lookup(-844175305), 437082891, true));
        bounds.Left = ValueConverter2.GetDouble(vertical, StringTable5.Lookup(-844174610), 847852583, true);
        bounds.Top = System.Math.Max(ValueConverter2.GetDouble(firstHorizontal, StringTable5.Lookup(-844175305), 437082891, true), ValueConverter2.GetDouble(secondHorizontal, StringTable5.Lookup(-844175305), 437082891, true));
        return bounds;
    }
    /// <summary>
    /// Right comes from the earlier bounds and Left from the later one, so a merged rectangle runs
    /// from one vertical to the next. Both Top and Bottom take the larger of the two values.
    /// </summary>
    public static RangeNode3 MergeBounds(BoundingBox3 previous, RangeNode3 current)
    {
        RangeNode3 merged = new RangeNode3();
        merged.Right = previous.Right;
        merged.Left = current.Left;
        merged.Top = System.Math.Max(previous.Top, current.Top);
        merged.Bottom = System.Math.Max(previous.Bottom, current.Bottom);
        return merged;
    }
    /// <summary>
    /// For each pair of secondary routes, upper before lower, the verticals adjacent to both are
    /// found. Each shared vertical is turned into zero-width bounds and merged with the previous
    /// shared vertical's bounds into one candidate rectangle. Only rectangles that meet
    /// MinCandidateWidth and MinCandidateHeight are kept.
    /// </summary>
    public static ElementList3<object> FindCandidateBoxes(LayoutSegment segment)
    {
        ElementList3<object> groupings = BuildGroupings(segment);
        int lowerIndex;
        BoundingBox3 previous;
        int upperIndex;
        int firstIndex;
        int secondIndex;
        int outerIndex;
        int innerIndex;
        RangeNode3 merged;
        ElementList3<object> candidates = new ElementList3<object>();
        previous = null;
        outerIndex = 0;
        ElementList3<object> upperGroup;
        object upperItem;
        ElementList3<object> lowerGroup;
        RangeNode3 bounds;
        int groupCount = groupings.Count;
        while (outerIndex < groupCount)
        {
            upperIndex = outerIndex++;
            innerIndex = upperIndex + 1;
            int innerCount = groupings.Count;
            while (innerIndex < innerCount)
            {
                lowerIndex = innerIndex++;
                // The lower index stops advancing for this upper once a non-adjacent lower
                // grouping has exactly the same verticals as the grouping after it.
                if (lowerIndex > upperIndex + 1 && lowerIndex + 1 < groupings.Count && SequenceEquals((ElementList3<object>)ElementList3<object>.Unwrap<object>((IAttributeMap2)groupings[lowerIndex]), (ElementList3<object>)ElementList3<object>.Unwrap<object>((IAttributeMap2)groupings[lowerIndex + 1])))
                {
                    break;
                }
                // Resetting previous for each lower index keeps a rectangle from being formed
                // between verticals that belong to different horizontal pairs.
                previous = null;
                firstIndex = 0;
                upperGroup = (ElementList3<object>)ElementList3<object>.Unwrap<object>((IAttributeMap2)groupings[upperIndex]);
                while (firstIndex < upperGroup.Count)
                {
                    upperItem = upperGroup[firstIndex];
                    firstIndex++;
                    secondIndex = 0;
                    lowerGroup = (ElementList3<object>)ElementList3<object>.Unwrap<object>((IAttributeMap2)groupings[lowerIndex]);
                    while (secondIndex < lowerGroup.Count)
                    {
                        object lowerItem = lowerGroup[secondIndex];
                        secondIndex++;
                        // Matches are found in the upper grouping's order, so previous is always
                        // the last shared vertical met before the current one.
                        if (ValueConverter2.AreEqual(upperItem, lowerItem))
                        {
                            bounds = CreateBounds(upperItem, segment.layout.GetSecondary()[upperIndex], segment.layout.GetSecondary()[lowerIndex]);
                            if (previous != null)
                            {
                                merged = MergeBounds(previous, bounds);
                                if (merged.GetWidth() >= System.Convert.ToDouble(MinCandidateWidth) && merged.GetHeight() >= System.Convert.ToDouble(MinCandidateHeight))
                                {
                                    candidates.Add(merged);
                                }
                            }
                            previous = bounds;
                        }
                    }
                }
            }
        }
        return candidates;
    }
    /// <summary>
    /// Only obstacles with Id other than -1, overlapping a box whose Source is not shorthand, and
    /// with a smaller Id than that box, are removed.
    /// </summary>
    public static void RemoveSubsumed(LayoutSegment segment)
    {
        int obstacleIndex = 0;
        int boxIndex = 0;
        SegmentNode obstacle;
        BoundingBox3 box;
        ElementList3<object> boxes = segment.GetPlot().Boxes;
        while (boxIndex < boxes.Count)
        {
            box = (BoundingBox3)boxes[boxIndex];
            boxIndex++;
            if (!box.Source.IsShorthand)
            {
                obstacleIndex = 0;
                while (obstacleIndex < segment.Obstacles.Count)
                {
                    obstacle = (SegmentNode)segment.Obstacles[obstacleIndex];
                    if (obstacle.Id != -1 && obstacle.OverlapsWith(box) && obstacle.Id < box.Id)
                    {
                        // The index is advanced only when nothing is removed, because Remove
                        // shifts the following obstacles down into the current position.
                        segment.Obstacles.Remove(obstacle);
                    }
                    else
                    {
                        obstacleIndex++;
                    }
                }
            }
        }
    }
    /// <summary>
    /// Both comparisons are strict: the edge's larger y must be below box.Top and its smaller y
    /// must be above box.Bottom.
    /// </summary>
    public static bool IsInsideRange(object edge, BoundingBox3 box)
    {
        double upper = ValueConverter2.GetDouble(edge, StringTable5.Lookup(-844186389), 4202101, true);
        if (!(upper < box.Top))
        {
            return false;
        }
        return ValueConverter2.GetDouble(edge, StringTable5.Lookup(-844175305), 437082891, true) > box.Bottom;
    }
    /// <summary>
    /// Returns false at the first obstacle that covers the edge, and true when there are no
    /// obstacles.
    /// </summary>
    public static bool IsUnobstructed(LayoutSegment segment, object edge)
    {
        int index = 0;
        ElementList3<object> obstacles = segment.Obstacles;
        while (index < obstacles.Count)
        {
            SegmentNode obstacle = (SegmentNode)obstacles[index];
            index++;
            if (IsCoveredBy(edge, obstacle))
            {
                return false;
            }
        }
        return true;
    }
    /// <summary>
    /// Walks every edge in plot.Segments and turns it into at most one route. It also accumulates
    /// the extent of the edges that some obstacle covers, then passes that extent to UpdateBounds
    /// and calls ProcessAll once after all routes are added.
    /// </summary>
    public static void CreateRoutes(LayoutSegment segment)
    {
        object edge;
        double[] horizontalValues;
        double[] verticalValues;
        object[] horizontalFlags;
        object[] verticalFlags;
        bool isVertical;
        bool isHorizontal;
        int index;
        BlockNode plot = segment.GetPlot();
        isVertical = false;
        isHorizontal = false;
        // The minima start at the plot size and the maxima at zero, so the first covered edge sets
        // them. If no edge is covered, UpdateBounds receives these inverted starting values.
        double minX = plot.Width;
        double minY = plot.Height;
        double maxY = 0.0d;
        double maxX = 0.0d;
        index = 0;
        ElementList3<object> edges = plot.Segments;
        while (index < edges.Count)
        {
            edge = edges[index];
            index++;
            if (!IsUnobstructed(segment, edge))
            {
                maxY = System.Math.Max(maxY, System.Math.Max(ValueConverter2.GetDouble(edge, StringTable5.Lookup(-844186389), 4202101, true), ValueConverter2.GetDouble(edge, StringTable5.Lookup(-844175305), 437082891, true)));
                maxX = System.Math.Max(maxX, System.Math.Max(ValueConverter2.GetDouble(edge, StringTable5.Lookup(-844174605), 2089909180, true), ValueConverter2.GetDouble(edge, StringTable5.Lookup(-844174610), 847852583, true)));
                minY = System.Math.Min(minY, System.Math.Min(ValueConverter2.GetDouble(edge, StringTable5.Lookup(-844186389), 4202101, true), ValueConverter2.GetDouble(edge, StringTable5.Lookup(-844175305), 437082891, true)));
                minX = System.Math.Min(minX, System.Math.Min(ValueConverter2.GetDouble(edge, StringTable5.Lookup(-844174605), 2089909180, true), ValueConverter2.GetDouble(edge, StringTable5.Lookup(-844174610), 847852583, true)));
            }
            // An edge counts as horizontal when its x span exceeds 2 and as vertical when its y
            // span exceeds 2. An edge under both limits produces no route.
            isHorizontal = System.Math.Max(ValueConverter2.GetDouble(edge, StringTable5.Lookup(-844174605), 2089909180, true), ValueConverter2.GetDouble(edge, StringTable5.Lookup(-844174610), 847852583, true)) - System.Math.Min(ValueConverter2.GetDouble(edge, StringTable5.Lookup(-844174605), 2089909180, true), ValueConverter2.GetDouble(edge, StringTable5.Lookup(-844174610), 847852583, true)) > 2.0d;
            isVertical = System.Math.Max(ValueConverter2.GetDouble(edge, StringTable5.Lookup(-844186389), 4202101, true), ValueConverter2.GetDouble(edge, StringTable5.Lookup(-844175305), 437082891, true)) - System.Math.Min(ValueConverter2.GetDouble(edge, StringTable5.Lookup(-844186389), 4202101, true), ValueConverter2.GetDouble(edge, StringTable5.Lookup(-844175305), 437082891, true)) > 2.0d;
            if (isVertical)
            {
                if (isHorizontal)
                {
                    // When both spans exceed 2, the longer span decides and a tie goes to
                    // vertical. For (0,0) to (30,5) the spans are 30 and 5, so the edge becomes
                    // horizontal.
                    if (System.Math.Max(ValueConverter2.GetDouble(edge, StringTable5.Lookup(-844174605), 2089909180, true), ValueConverter2.GetDouble(edge, StringTable5.Lookup(-844174610), 847852583, true)) - System.Math.Min(ValueConverter2.GetDouble(edge, StringTable5.Lookup(-844174605), 2089909180, true), ValueConverter2.GetDouble(edge, StringTable5.Lookup(-844174610), 847852583, true)) > System.Math.Max(ValueConverter2.GetDouble(edge, StringTable5.Lookup(-844186389), 4202101, true), ValueConverter2.GetDouble(edge, StringTable5.Lookup(-844175305), 437082891, true)) - System.Math.Min(ValueConverter2.GetDouble(edge, StringTable5.Lookup(-844186389), 4202101, true), ValueConverter2.GetDouble(edge, StringTable5.Lookup(-844175305), 437082891, true)))
                    {
                        isVertical = false;
                    }
                    else
                    {
                        isHorizontal = false;
                    }
                }
            }
            object horizontalRoute;
            object verticalRoute;
            // After the tie-break at most one flag is still set, so each edge adds at most one
            // route.
            if (isHorizontal && !isVertical)
            {
                IntervalLayout horizontalLayout = segment.layout;
                double startX = System.Math.Min(ValueConverter2.GetDouble(edge, StringTable5.Lookup(-844174610), 847852583, true), ValueConverter2.GetDouble(edge, StringTable5.Lookup(-844174605), 2089909180, true));
                // Upper and lower y both come from the edge's smaller y, so a horizontal route is
                // flat even when the edge was slightly slanted.
                double lowerY = ValueConverter2.GetDouble(edge, StringTable5.Lookup(-844175305), 437082891, true);
                double endX = System.Math.Max(ValueConverter2.GetDouble(edge, StringTable5.Lookup(-844174610), 847852583, true), ValueConverter2.GetDouble(edge, StringTable5.Lookup(-844174605), 2089909180, true));
                horizontalRoute = null;
                double upperY = ValueConverter2.GetDouble(edge, StringTable5.Lookup(-844175305), 437082891, true);
                string horizontalNet = ValueConverter2.ToText(ValueConverter2.GetValue(edge, StringTable5.Lookup(-844749415), 1247572323, true));
                int horizontalIndex = (int)ValueConverter2.GetDouble(edge, StringTable5.Lookup(-844751518), 1041537810, true);
                int horizontalNetId = (int)ValueConverter2.GetDouble(edge, StringTable5.Lookup(-843740647), 1717616342, true);
                // These keys add two entries to those used by AddEdge, and the values keep the
                // same positional pairing. The net name sits in the third slot and the other flags
                // start false.
                int[] horizontalKeys = new int[5];
                horizontalKeys[0] = 188008091;
                horizontalKeys[1] = 764073791;
                horizontalKeys[2] = 1247572323;
                horizontalKeys[3] = 1585596047;
                horizontalKeys[4] = 1716636610;
                horizontalFlags = new object[5];
                horizontalFlags[0] = false;
                horizontalFlags[1] = false;
                horizontalFlags[2] = horizontalNet;
                horizontalFlags[3] = false;
                horizontalFlags[4] = false;
                object[] horizontalObjects = horizontalFlags;
                int[] horizontalDoubleKeys;
                horizontalDoubleKeys = new int[7];
                horizontalDoubleKeys[0] = 4202101;
                horizontalDoubleKeys[1] = 437082891;
                horizontalDoubleKeys[2] = 847852583;
                horizontalDoubleKeys[3] = 858822994;
                horizontalDoubleKeys[4] = 1041537810;
                horizontalDoubleKeys[5] = 1717616342;
                horizontalDoubleKeys[6] = 2089909180;
                horizontalValues = new double[7];
                horizontalValues[0] = upperY;
                horizontalValues[1] = lowerY;
                horizontalValues[2] = startX;
                // The extra double key 858822994 is written with the fixed value 0.5 for every
                // route.
                horizontalValues[3] = 0.5d;
                horizontalValues[4] = System.Convert.ToDouble(horizontalIndex);
                horizontalValues[5] = System.Convert.ToDouble(horizontalNetId);
                horizontalValues[6] = endX;
                horizontalRoute = new DataBuffer(horizontalKeys, horizontalObjects, horizontalDoubleKeys, horizontalValues);
                horizontalLayout.AddToSecondary(horizontalRoute);
            }
            else if (isVertical && !isHorizontal)
            {
                IntervalLayout verticalLayout = segment.layout;
                // Both x values come from the edge's smaller x, so a vertical route is straight up
                // and down.
                double startX = ValueConverter2.GetDouble(edge, StringTable5.Lookup(-844174610), 847852583, true);
                double lowerY = System.Math.Min(ValueConverter2.GetDouble(edge, StringTable5.Lookup(-844175305), 437082891, true), ValueConverter2.GetDouble(edge, StringTable5.Lookup(-844186389), 4202101, true));
                double endX = ValueConverter2.GetDouble(edge, StringTable5.Lookup(-844174610), 847852583, true);
                double upperY = System.Math.Max(ValueConverter2.GetDouble(edge, StringTable5.Lookup(-844175305), 437082891, true), ValueConverter2.GetDouble(edge, StringTable5.Lookup(-844186389), 4202101, true));
                verticalRoute = null;
                string verticalNet = ValueConverter2.ToText(ValueConverter2.GetValue(edge, StringTable5.Lookup(-844749415), 1247572323, true));
                int verticalIndex = (int)ValueConverter2.GetDouble(edge, StringTable5.Lookup(-844751518), 1041537810, true);
                int verticalNetId = (int)ValueConverter2.GetDouble(edge, StringTable5.Lookup(-843740647), 1717616342, true);
                int[] verticalKeys = new int[5];
                verticalKeys[0] = 188008091;
                verticalKeys[1] = 764073791;
                verticalKeys[2] = 1247572323;
                verticalKeys[3] = 1585596047;
                verticalKeys[4] = 1716636610;
                verticalFlags = new object[5];
                verticalFlags[0] = false;
                verticalFlags[1] = false;
                verticalFlags[2] = verticalNet;
                verticalFlags[3] = false;
                verticalFlags[4] = false;
                object[] verticalObjects = verticalFlags;
                int[] verticalDoubleKeys;
                verticalDoubleKeys = new int[7];
                verticalDoubleKeys[0] = 4202101;
                verticalDoubleKeys[1] = 437082891;
                verticalDoubleKeys[2] = 847852583;
                verticalDoubleKeys[3] = 858822994;
                verticalDoubleKeys[4] = 1041537810;
                verticalDoubleKeys[5] = 1717616342;
                verticalDoubleKeys[6] = 2089909180;
                verticalValues = new double[7];
                verticalValues[0] = upperY;
                verticalValues[1] = lowerY;
                verticalValues[2] = startX;
                verticalValues[3] = 0.5d;
                verticalValues[4] = System.Convert.ToDouble(verticalIndex);
                verticalValues[5] = System.Convert.ToDouble(verticalNetId);
                verticalValues[6] = endX;
                verticalRoute = new DataBuffer(verticalKeys, verticalObjects, verticalDoubleKeys, verticalValues);
                verticalLayout.AddToPrimary(verticalRoute);
            }
        }
        segment.UpdateBounds(minX, maxX, maxY, minY, false);
        segment.layout.ProcessAll();
    }
    /// <summary>
    /// Returns true only when both sides are under MinCellSize; a 10 by 20 box with MinCellSize 15
    /// returns false.
    /// </summary>
    public static bool IsBelowMinimumSize(BoundingBox3 box)
    {
        if (!(box.GetHeight() < System.Convert.ToDouble(MinCellSize)))
        {
            return false;
        }
        return box.GetWidth() < System.Convert.ToDouble(MinCellSize);
    }
    /// <summary>
    /// Returns the number of edges added. It returns 0 without connecting anything when the item's
    /// bounds are large enough and either their source is not shorthand or both sides are under
    /// MinCellSize. Null bounds or bounds that are too small fall through to edge building.
    /// </summary>
    public static int ConnectSegments(BlockNode plot, NodeState2 net, BoundedItem item, string netName, int startIndex)
    {
        BoundingBox3 bounds;
        int added;
        Anchor previous = null;
        int groupIndex;
        int anchorIndex;
        bool hasStart = false;
        added = 0;
        bounds = item.GetBounds();
        if (bounds != null)
        {
            // The bounds take the net's id and its style color, or an empty color spec when the
            // net has no style.
            bounds.Id = net.Id;
            if (net.Style == null)
            {
                bounds.Source = ColorSpec.CreateEmpty();
            }
            else
            {
                bounds.Source = net.Style.Color;
            }
            if (IsLargeEnough(bounds))
            {
                plot.Boxes.Add(bounds);
                SetOriginNet(plot, bounds);
                if (!bounds.Source.IsShorthand || IsBelowMinimumSize(bounds))
                {
                    return 0;
                }
            }
        }
        groupIndex = 0;
        Anchor anchor;
        ElementList3<object> groups = item.Groups;
        while (groupIndex < groups.Count)
        {
            ElementList3<object> anchors;
            AnchorGroup group;
            group = (AnchorGroup)groups[groupIndex];
            groupIndex++;
            anchorIndex = 0;
            anchors = group.Anchors;
            while (anchorIndex < anchors.Count)
            {
                anchor = (Anchor)anchors[anchorIndex];
                anchorIndex++;
                // The toggle pairs anchors two at a time across group boundaries. Anchors A, B, C
                // and D produce edges A-B and C-D, but no edge B-C.
                if (hasStart)
                {
                    added++;
                    // Edge indices run from startIndex + 1 upward, one per edge added.
                    AddEdge(plot, previous.X, previous.Y, anchor.X, anchor.Y, netName, startIndex + added, net.Id);
                }
                hasStart = !hasStart;
                previous = anchor;
            }
        }
        if (item.IsClosed)
        {
            // The closing edge takes the next index after the ones already used. With startIndex 0
            // and four anchors it gets index 3, and the method returns 3.
            added += ConnectSingle(plot, previous, item, netName, startIndex + added + 1, net.Id);
        }
        return added;
    }
    /// <summary>
    /// Joins the last anchor to the first anchor of the first group and returns 1; an item with no
    /// groups adds nothing and returns 0.
    /// </summary>
    public static int ConnectSingle(BlockNode plot, Anchor last, BoundedItem item, string netName, int index, int netId)
    {
        if (item.Groups.Count > 0)
        {
            Anchor first = (Anchor)((AnchorGroup)item.Groups[0]).Anchors[0];
            AddEdge(plot, last.X, last.Y, first.X, first.Y, netName, index, netId);
            return 1;
        }
        return 0;
    }
    /// <summary>
    /// Both width and height must be at least MinBoxSize; failing either side returns false.
    /// </summary>
    public static bool IsLargeEnough(BoundingBox3 box)
    {
        if (!(box.GetWidth() >= System.Convert.ToDouble(MinBoxSize)))
        {
            return false;
        }
        return box.GetHeight() >= System.Convert.ToDouble(MinBoxSize);
    }
    /// <summary>
    /// Only bounds whose Right and Bottom are exactly 0.0 and which are at least as large as the
    /// plot set the plot background.
    /// </summary>
    public static void SetOriginNet(BlockNode plot, BoundingBox3 box)
    {
        if (box.Right == 0.0d && box.Bottom == 0.0d && box.GetHeight() >= plot.Height && box.GetWidth() >= plot.Width)
        {
            plot.Background = box.Source;
        }
    }
    /// <summary>
    /// Falls back to the net's own style, then its parent's style, then the fixed name. The parent
    /// branch is used only when Parent.Style is set.
    /// </summary>
    public static string GetNetName(NodeState2 net)
    {
        // For nets of this kind the parent's style is never consulted; the method falls straight
        // back to the fixed name.
        if (net.Kind == StringTable5.Lookup(-844303919))
        {
            if (net.Style == null)
            {
                return StringTable5.Lookup(-843728498);
            }
            return net.Style.Color.GetName();
        }
        if (net.Style != null)
        {
            return net.Style.Color.GetName();
        }
        if (net.Parent != null && net.Parent.Style != null)
        {
            return net.Parent.Style.Color.GetName();
        }
        return StringTable5.Lookup(-843728498);
    }
    /// <summary>
    /// Walks every net and its items, setting each item's owner and marking the net as having
    /// filled or stroked items. edgeCount carries across all nets, so the edge indices
    /// ConnectSegments assigns keep rising and never repeat within one call.
    /// </summary>
    public static void ProcessNets(BlockNode plot, bool keepFills)
    {
        NodeState2 net;
        BoundedItem item;
        int netIndex;
        int itemIndex;
        int edgeCount;
        BoundingBox3 fillBounds;
        string netName = null;
        edgeCount = 0;
        netIndex = 0;
        ElementList3<object> nets = plot.Nets;
        while (netIndex < nets.Count)
        {
            net = (NodeState2)nets[netIndex];
            netIndex++;
            netName = GetNetName(net);
            itemIndex = 0;
            ElementList3<object> items = net.Items;
            while (itemIndex < items.Count)
            {
                item = (BoundedItem)items[itemIndex];
                itemIndex++;
                item.Owner = net;
                // An item that is both filled and stroked takes only this branch. Its fill box is
                // skipped because it is stroked, so it contributes neither a box nor edges.
                if (item.IsFilled())
                {
                    if (!net.HasFilledItems)
                    {
                        net.HasFilledItems = true;
                    }
                    fillBounds = item.GetFillBounds();
                    // When keepFills is true, no fill box is added. Otherwise the fill box gets a
                    // new color spec built from the same lookup key GetNetName uses as its
                    // fallback.
                    if (!keepFills && !item.IsStroked() && fillBounds != null)
                    {
                        fillBounds.Source = new ColorSpec(StringTable5.Lookup(-843728498), default(Tolerance<int>));
                        plot.AddBox(fillBounds, plot.Layer, item);
                    }
                }
                else if (item.IsStroked())
                {
                    if (!net.HasStrokedItems)
                    {
                        net.HasStrokedItems = true;
                    }
                    int added = ConnectSegments(plot, net, item, netName, edgeCount);
                    if (added != 0)
                    {
                        // Adding the returned count moves the next item's starting index past
                        // every index this item used, including a closing edge.
                        edgeCount += added;
                    }
                }
            }
        }
    }
    /// <summary>
    /// The edge's two x values are passed to OverlapsY and its two y values to OverlapsX; a
    /// positive result from either call counts as covered.
    /// </summary>
    public static bool IsCoveredBy(object edge, SegmentNode obstacle)
    {
        double startX = ValueConverter2.GetDouble(edge, StringTable5.Lookup(-844174610), 847852583, true);
        if (obstacle.OverlapsY(startX, ValueConverter2.GetDouble(edge, StringTable5.Lookup(-844174605), 2089909180, true)))
        {
            return true;
        }
        return obstacle.OverlapsX(ValueConverter2.GetDouble(edge, StringTable5.Lookup(-844175305), 437082891, true), ValueConverter2.GetDouble(edge, StringTable5.Lookup(-844186389), 4202101, true));
    }
    public static void ValidateElements(LayoutSegment segment)
    {
        int boxIndex = 0;
        int horizontalIndex;
        int verticalIndex;
        ElementList3<object> boxes = segment.GetPlot().Boxes;
        ElementList3<object> horizontals;
        object horizontal;
        ElementList3<object> verticals;
        object vertical;
        while (boxIndex < boxes.Count)
        {
            BoundingBox3 box = (BoundingBox3)boxes[boxIndex];
            boxIndex++;
            _ = box.IsFixed;
        }
        horizontalIndex = 0;
        horizontals = segment.layout.GetSecondary();
        while (horizontalIndex < horizontals.Count)
        {
            horizontal = horizontals[horizontalIndex];
            horizontalIndex++;
            if (!ValueConverter2.ToBoolean(ValueConverter2.GetValue(horizontal, StringTable5.Lookup(-843730179), 1716636610, true)))
            {
                ValueConverter2.ToBoolean(ValueConverter2.GetValue(horizontal, StringTable5.Lookup(-843931009), 764073791, true));
            }
        }
        verticalIndex = 0;
        verticals = segment.layout.GetPrimary();
        while (verticalIndex < verticals.Count)
        {
            vertical = verticals[verticalIndex];
            verticalIndex++;
            if (!ValueConverter2.ToBoolean(ValueConverter2.GetValue(vertical, StringTable5.Lookup(-843730179), 1716636610, true)))
            {
                ValueConverter2.ToBoolean(ValueConverter2.GetValue(vertical, StringTable5.Lookup(-843931009), 764073791, true));
            }
        }
    }
}
internal sealed class LabelProvider : LabelBase
{
    /// <summary>
    /// Returns the string-table entry for one fixed key on every call.
    /// </summary>
    public override string GetText()
    {
        return StringTable5.Lookup(-844909489);
    }
}
/// <summary>
/// Plain holder of a row, a column and an optional tag; the two-argument constructor leaves the tag
/// null.
/// </summary>
[System.Serializable]
internal sealed class TaggedPosition
{
    private int row;
    private int column;
    private string tag;
    public TaggedPosition(int row, int column)
    {
        SetRow(row);
        SetColumn(column);
    }
    /// <summary>
    /// Chains to the two-argument constructor before setting the tag, so row and column are always
    /// assigned first.
    /// </summary>
    public TaggedPosition(int row, int column, string tag) : this(row, column)
    {
        SetTag(tag);
    }
    public int GetRow()
    {
        return row;
    }
    public void SetRow(int value)
    {
        row = value;
    }
    public int GetColumn()
    {
        return column;
    }
    public void SetColumn(int value)
    {
        column = value;
    }
    public string GetTag()
    {
        return tag;
    }
    public void SetTag(string value)
    {
        tag = value;
    }
}
