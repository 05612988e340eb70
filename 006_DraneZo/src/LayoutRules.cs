/*
 * Places a page's ChangeEvent items in order and links them with SegmentNode entries on the page's
 * plot. LayoutAll first runs the trailer factory over the event list. PlaceNode then handles each
 * event in turn: it widens the event to its clip, grows the page bounds, tests the event against
 * existing segments, and drops it if ShouldSkip says so. Otherwise the event is numbered from the
 * shared PageCache.OrderCounter and emitted as a segment plus connecting segments. In overflow
 * mode a collision does not exclude an event, but floating and compact events are dropped.
 */
using System;
#nullable disable
internal sealed class LayoutRules : MemberAccessor
{
  public LayoutRules() => LayoutRules.InitializeBase(this);

  protected static void InitializeBase(LayoutRules _)
  {
  }

  /// <summary>
  /// Despite the name, this tests whether two edges touch within 0.5. For example, a Right of 100.3
  /// against a Left of 100 returns true.
  /// </summary>
  public static bool AreOverlapping(ChangeEvent tsFirst, ChangeEvent tsSecond)
  {
    return DoubleComparer.AreApproximatelyEqual(tsFirst.Right, tsSecond.Left, new Tolerance<double>(0.5, true))
      || DoubleComparer.AreApproximatelyEqual(tsFirst.Left, tsSecond.Right, new Tolerance<double>(0.5, true))
      || DoubleComparer.AreApproximatelyEqual(tsFirst.Bottom, tsSecond.Top, new Tolerance<double>(0.5, true))
      || DoubleComparer.AreApproximatelyEqual(tsFirst.Top, tsSecond.Bottom, new Tolerance<double>(0.5, true));
  }

  public static bool IsNearby(ChangeEvent tsFirst, ChangeEvent tsSecond)
  {
    // Both the vertical overlap and the overall overlap must exceed 5 percent.
    if (tsFirst.OverlapPercentY(tsSecond) > 5.0)
      return tsFirst.OverlapPercentWith(tsSecond) > 5.0;
    return false;
  }

  public static bool HasCollision(LayoutSegment currPage, ChangeEvent dotTs)
  {
    // Each other event on the plot is checked. Touching edges always count as a collision, while a
    // nearby event counts only when dotTs has the lower Order.
    ElementList3<object> events = currPage.GetPlot().Events;
    for (int index = 0; index < events.Count; ++index)
    {
      ChangeEvent other = (ChangeEvent) events[index];
      if (other != dotTs && (LayoutRules.AreOverlapping(dotTs, other) || LayoutRules.IsNearby(dotTs, other) && dotTs.Order < other.Order))
        return true;
    }
    return false;
  }

  public static ElementList3<object> ResolveOverlaps(LayoutSegment currPage, ChangeEvent ts, bool isOverflowMode)
  {
    bool overlapsY = false;
    bool overlapsArea = false;
    ElementList3<object> list = new ElementList3<object>();
    // Clearance starts as the gap to the page's vertical offset. The third branch of the loop can
    // only shrink it.
    ts.Clearance = ts.Bottom - currPage.VerticalOffset;
    RangeNode3 range = ts;
    ElementList3<object> segments = currPage.Segments;
    for (int index = 0; index < segments.Count; ++index)
    {
      SegmentNode segment = (SegmentNode) segments[index];
      // Segments use a 15 percent threshold, stricter than the 5 percent in IsNearby.
      overlapsY = segment.OverlapPercentY(range) > 15.0;
      overlapsArea = segment.OverlapPercentWith(range) > 15.0;
      if (overlapsY && overlapsArea)
      {
        ts.IntersectsAbove = true;
        ts.IntersectsBelow = true;
        // A full overlap excludes ts unless the segment is a header or suppressed, or ts is
        // floating.
        if (!segment.IsHeader && !segment.IsSuppressed && !ts.IsFloating)
          ts.IsExcluded = true;
      }
      else if (overlapsArea && !overlapsY)
      {
        // An area-only overlap is recorded as a span above or below, and the segment is returned
        // for chaining.
        if (segment.TopLessThan(range))
        {
          ts.IntersectsAbove = true;
          ts.AddSpan(segment.Top, segment.Bottom);
        }
        else
        {
          ts.IntersectsBelow = true;
          ts.AddSpan(segment.Top, segment.Bottom);
        }
        list.Add(segment);
      }
      else if (overlapsY && !overlapsArea && segment.Top < range.Bottom)
      {
        // A Clearance of -1 is treated as unset. Otherwise the smallest gap is kept. For example,
        // with a bottom of 500 and segment tops at 480 and 470, the gaps are 20 and 30, and 20 is
        // kept.
        if (ts.Clearance == -1.0)
          ts.Clearance = range.Bottom - segment.Top;
        else
          ts.Clearance = Math.Min(ts.Clearance, range.Bottom - segment.Top);
      }
    }
    // Collisions are checked after the segment pass. Outside overflow mode a collision also
    // excludes ts.
    if (LayoutRules.HasCollision(currPage, ts))
    {
      ts.IsColliding = true;
      if (!isOverflowMode)
        ts.IsExcluded = true;
    }
    LayoutRules.AppendSentinel(list);
    return list;
  }

  public static void AppendSentinel(ElementList3<object> list)
  {
    // The factory instance is created once, cached in a static, and reused on later calls.
    list.ForEach(TerminatorFactory.Instance ?? (TerminatorFactory.Instance = new TerminatorFactory()));
  }

  /// <summary>
  /// An event is compact when either side is 3 or less. For example, a 2 by 100 event is compact.
  /// </summary>
  public static bool IsCompact(ChangeEvent current) => current.GetHeight() <= 3.0 || current.GetWidth() <= 3.0;

  public static bool IsMarked(ChangeEvent current) => current.IsExcluded && current.IsFloating;

  public static bool ShouldSkip(ChangeEvent current, bool isOverflowMode)
  {
    if (LayoutRules.IsMarked(current))
      return true;
    if (isOverflowMode && current.IsFloating)
      return true;
    return isOverflowMode && LayoutRules.IsCompact(current);
  }

  public static void AssignOrder(ChangeEvent current, LayoutSegment page, bool isOverflowMode, int columnId)
  {
    if (isOverflowMode && current.IsExcluded)
      return;
    current.ColumnId = columnId;
    PageCache cache = page.GetPlot().Cache;
    // The counter is incremented before it is read, so each placed event gets a larger Order than
    // every event placed before it on the plot.
    cache.OrderCounter++;
    current.Order = page.GetPlot().Cache.OrderCounter;
  }

  public static SegmentNode ConnectSegment(
    LayoutSegment currPage,
    ChangeEvent ts,
    SegmentNode prev,
    SegmentNode current,
    SegmentNode toFind,
    SegmentNode next)
  {
    // toFind is the previous item in the chain. When its spacing to current is not acceptable, a
    // suppressed bridge segment is added; prev.Bottom is moved down only for the first bridge. The
    // first item goes to ExtendLeft instead.
    if (toFind != null)
    {
      if (!TrackPlanner.IsSpacingAcceptable(toFind, current, currPage))
      {
        if (next == null)
          prev.Bottom = toFind.Bottom;
        next = LayoutRules.CreateSegment(ts.Right, toFind.Bottom, ts.Left, current.Top);
        next.IsSuppressed = true;
        currPage.GetPlot().AddSegment(next);
      }
    }
    else
      LayoutRules.ExtendLeft(currPage, ts, current, prev);
    return next;
  }

  public static void ConnectChain(LayoutSegment page, ChangeEvent ts, SegmentNode prev, IAttributeMap2 list, bool isVisible)
  {
    // EmitNode passes isOverflowMode as isVisible, so chains are built only in overflow mode and
    // only for multiline events.
    if (!isVisible || !ts.IsMultiline())
      return;
    SegmentNode previous = null;
    SegmentNode next = null;
    // The loop bound is fetched by reflection on every pass rather than cached.
    for (int index = 0; index < (int) ValueConverter2.InvokeMember((object) list, StringTable5.Lookup(-844736312), 520590566, true); ++index)
    {
      object item = list[index];
      next = LayoutRules.ConnectSegment(page, ts, prev, (SegmentNode) item, previous, next);
      previous = (SegmentNode) item;
    }
    // previous is null when the list was empty, and ExtendRight then returns without doing
    // anything.
    LayoutRules.ExtendRight(page, ts, previous);
  }

  /// <summary>
  /// Builds a segment with no event. Callers pass right before left.
  /// </summary>
  public static SegmentNode CreateSegment(double x1, double y1, double x2, double y2) => new SegmentNode(new Token3(string.Empty, x1, y1, x2, y2, FileTypeResolver.Unknown, ColorSpec.AlphaMask, (string) null), (ChangeEvent) null);

  public static void ExtendLeft(LayoutSegment page, ChangeEvent ts, SegmentNode current, SegmentNode prev)
  {
    if (ts.Top - current.Top <= 1.0)
      return;
    // Adds a 2-unit strip around current's vertical centre, pulls prev up to current's top, then
    // recomputes the strip's Bottom from its height and PointsPerPixel.
    SegmentNode segment = LayoutRules.CreateSegment(current.Right, current.GetCenterY() - 1.0, current.Left, current.GetCenterY() + 1.0);
    prev.Bottom = current.Top;
    segment.Bottom = segment.Top - segment.GetHeight() * DoubleComparer.PointsPerPixel;
    page.GetPlot().AddSegment(segment);
  }

  public static void ExtendRight(LayoutSegment page, ChangeEvent ts, SegmentNode last)
  {
    // A bridge is added only when last extends past ts by more than half its own height. For
    // example, with a height of 10, last.Bottom of 108 and ts.Bottom of 100, the excess is 8 > 5,
    // so a bridge is added.
    if (last == null || last.Bottom - ts.Bottom <= last.GetHeight() / 2.0)
      return;
    SegmentNode segment = LayoutRules.CreateSegment(ts.Right, ts.Bottom, ts.Left, last.Bottom);
    segment.IsSuppressed = true;
    page.GetPlot().AddSegment(segment);
  }

  public static void LayoutAll(LayoutSegment page, bool isOverflowMode)
  {
    ProfilerScope.Begin(ValueConverter2.Concat(StringTable5.Lookup(-843931256), ValueConverter2.ToText((object) page.GetPlot().GetIndex())));
    LayoutRules.AppendTrailer(page.GetPlot().Events);
    int columnId = 1;
    ElementList3<object> events = page.GetPlot().Events;
    // Count is re-read on every pass because PlaceNode can remove the current event.
    for (int index = 0; index < events.Count; ++index)
    {
      ChangeEvent current = (ChangeEvent) events[index];
      if (LayoutRules.PlaceNode(page, current, isOverflowMode, columnId))
        ++columnId;
      else if (index >= events.Count || events[index] != (object) current)
        --index;
    }
    ProfilerScope.End();
  }

  public static void ClampBounds(ChangeEvent node, LayoutSegment page)
  {
    BoundingBox3 clip = node.Clip.GetBounds();
    double pageHeight = page.GetPlot().PageHeight;
    // Each excess is measured as a fraction of the size before widening. For example, with a width
    // of 100, Right at 200 and a clip Right of 250, RightExcess is 0.5 and Right becomes 250. Clip
    // vertical values are flipped with pageHeight, and the bounds only ever grow.
    node.RightExcess = Math.Max(clip.Right - node.Right, 0.0) / node.GetWidth();
    node.LeftExcess = Math.Max(node.Left - clip.Left, 0.0) / node.GetWidth();
    node.TopExcess = Math.Max(node.Top - (pageHeight - clip.Bottom), 0.0) / node.GetHeight();
    node.BottomExcess = Math.Max(pageHeight - clip.Top - node.Bottom, 0.0) / node.GetHeight();
    node.Right = Math.Max(node.Right, clip.Right);
    node.Left = Math.Min(node.Left, clip.Left);
    node.Top = Math.Min(node.Top, pageHeight - clip.Bottom);
    node.Bottom = Math.Max(node.Bottom, pageHeight - clip.Top);
  }

  public static bool PlaceNode(LayoutSegment page, ChangeEvent node, bool isOverflowMode, int columnId)
  {
    if (node.Clip != null && node.Clip.GetBounds() != null)
      LayoutRules.ClampBounds(node, page);
    // The page bounds grow even if the event is skipped later.
    page.UpdateBounds(node.Right, node.Left, node.Top, node.Bottom, false);
    ElementList3<object> overlaps = LayoutRules.ResolveOverlaps(page, node, isOverflowMode);
    if (LayoutRules.ShouldSkip(node, isOverflowMode))
    {
      // Returning false after removal is what makes LayoutAll re-check the same index.
      page.GetPlot().Events.Remove(node);
      return false;
    }
    LayoutRules.AssignOrder(node, page, isOverflowMode, columnId);
    return LayoutRules.EmitNode(node, page, overlaps, isOverflowMode);
  }

  public static bool EmitNode(ChangeEvent node, LayoutSegment page, ElementList3<object> overlaps, bool isOverflowMode)
  {
    // Excluded events are never emitted. A floating event is emitted only when Flags2.Allows
    // accepts it.
    if (!node.IsExcluded && (!node.IsFloating || Flags2.Allows(node)))
    {
      SegmentNode segment = new SegmentNode((Token3) null, node);
      page.GetPlot().AddSegment(segment);
      LayoutRules.ConnectChain(page, node, segment, overlaps, isOverflowMode);
      return true;
    }
    return false;
  }

  public static void AppendTrailer(ElementList3<object> list)
  {
    list.ForEach(TrailerFactory.Instance ?? (TrailerFactory.Instance = new TrailerFactory()));
  }
}
