/*
 * Lays out inline content into line fragments and resolves how each fragment is sized, aligned and
 * split. ArrangeItems repeatedly calls LayoutBlock and yields one fragment at a time, resuming
 * from the continuation path that each fragment returns. LayoutContainer walks a container's
 * children through TryPlaceChild and hands each in-flow child to LayoutChild, which dispatches by
 * node type to SplitTextRun, a recursive LayoutContainer, LayoutLeaf or a render engine. Break
 * positions are TreeNode7 paths whose levels index into a node's Extent() list, nested one level
 * per container depth. Helper groups handle vertical placement within a line (CollectLineExtents),
 * justification (DistributeSpace), sizing of replaced content (ApplyFlexSize, ClampSize,
 * AlignInBox) and font metrics, which are cached in the engine's KeyMetrics.
 */
using System;
using System.Collections.Generic;
using System.Linq;

internal sealed partial class FlowLayout2
{
  /// <summary>
  /// A lazy iterator, so nothing below runs until the caller enumerates it. Each pass lays out one
  /// block starting at path, appends that block's floats to the caller's lists and yields the block
  /// with its continuation path. The next pass resumes from that path, until LayoutBlock returns no
  /// node or no continuation, or until nothing enabled is left after a finished last child.
  /// </summary>
  public static IEnumerable<Tuple<IPropertySet, TreeNode7>> ArrangeItems(
    TextLayoutEngine3 context,
    IRangeSettings container,
    CssValue cursorY,
    CssValue limitY,
    TreeNode7 path,
    IPropertySet anchor,
    List<SpriteDecorator> leftFloats,
    List<SpriteDecorator> rightFloats,
    List<SpriteDecorator> otherFloats,
    CssStyleDeclaration pendingStyle,
    List<int> breakIndices,
    bool firstPass)
  {
    // A minimum is applied only when the path is a bare level-0 node, which is the first fragment
    // of content that has not been started. Every other case gets 0.
    FilterLengthExtensions.ApplyNodeBounds((IPropertySet) container, anchor);
    if (!path.HasChildren() && path.GetLevel() == 0)
      container.SetMinimum((float) FilterLengthExtensions.ResolveProperty((IPropertySet) container, StringDecoder2.GetString(1580718091), container.Style().dyho(), anchor.Front()));
    else
      container.SetMinimum(0.0f);
    // Each pass produces one fragment. The loop exits only through the yield break statements
    // below.
    while (true)
    {
      // New lists are used for each pass so the floats from a discarded first layout can be
      // cleared before they reach the caller's lists.
      List<SpriteDecorator> newLeftFloats = new List<SpriteDecorator>();
      List<SpriteDecorator> newRightFloats = new List<SpriteDecorator>();
      List<SpriteDecorator> newOtherFloats = new List<SpriteDecorator>();
      Tuple<IPropertySet, TreeNode7> block = LayoutBlock(context, container, cursorY, limitY, path, anchor, newLeftFloats, newRightFloats, newOtherFloats, pendingStyle, firstPass);
      // pendingStyle is consumed by the first LayoutBlock call only. The relayout below and all
      // later passes receive null.
      pendingStyle = (CssStyleDeclaration) null;
      IPropertySet node = block.Item1;
      // When ckbe accepts the node against breakIndices, the block is laid out again with the
      // produced node as the container and a null path. The float lists are cleared first, so only
      // floats from the second layout are kept.
      if (PathBuilder5.ckbe((IRangeSettings) node, breakIndices))
      {
        newLeftFloats.Clear();
        newRightFloats.Clear();
        newOtherFloats.Clear();
        CssValue horizontal = node.Horizontal();
        node = LayoutBlock(context, (IRangeSettings) node, cursorY, limitY, (TreeNode7) null, anchor, newLeftFloats, newRightFloats, newOtherFloats, pendingStyle, firstPass).Item1;
        // When there is a continuation and the relaid node is justified, it is moved back by the
        // change in Horizontal(). For example, if Horizontal() was 10 before and 4 after, the node
        // is translated by 6.
        if (block.Item2 != null && node.Style().dxzu() == Alignment8.Justify)
          node.Translate((float) (horizontal - node.Horizontal()));
      }
      leftFloats.AddRange((IEnumerable<SpriteDecorator>) newLeftFloats);
      rightFloats.AddRange((IEnumerable<SpriteDecorator>) newRightFloats);
      otherFloats.AddRange((IEnumerable<SpriteDecorator>) newOtherFloats);
      TreeNode7 next = block.Item2;
      // A null node ends the sequence without yielding anything for this pass.
      if (node == null)
        yield break;
      // A continuation that is structurally identical to the path this pass started from is
      // flagged hidden before it is yielded.
      if (next != null && FlowLayout2.PathsEqual(next, path))
        next.SetIsHidden(true);
      // The next block starts at the yielded node's __nd5cdef89743329e16fdd38af value plus its
      // Host().
      cursorY = node.__nd5cdef89743329e16fdd38af() + node.Host();
      firstPass = false;
      yield return Tuple.Create<IPropertySet, TreeNode7>(node, next);
      if (next == null)
        yield break;
      path = next;
      // If the continuation ends on a child marked final, the children after that index are
      // examined. For example, if the last child has level 3 and the container has 6 children,
      // children 4 and 5 are checked. If none of them is non-enabled, the sequence ends. Otherwise
      // layout restarts at a fresh path pointing to child level + 1.
      if (next.HasChildren())
      {
        TreeNode7 last = Enumerable.Last<TreeNode7>(next.GetChildren());
        if (last.GetIsFinal())
        {
          if (SequenceHelpers.Count<IPropertySet>(Enumerable.Where<IPropertySet>(Enumerable.Skip<IPropertySet>((IEnumerable<IPropertySet>) container.Extent(), last.GetLevel() + 1), (Func<IPropertySet, bool>) (x => !x.IsEnabled()))) == 0)
            yield break;
          path = new TreeNode7(next.GetLevel(), new TreeNode7(last.GetLevel() + 1));
        }
      }
      // Only the first fragment keeps a non-zero minimum, so it is reset for every later pass.
      container.SetMinimum(0.0f);
      pendingStyle = (CssStyleDeclaration) null;
    }
  }

  /// <summary>
  /// Recursive structural equality for break paths. Two references to the same object are equal.
  /// Otherwise both must have the same runtime type, which must be exactly TreeNode7 or a
  /// WeightedNode, and both must agree on level, final flag, hidden flag, weight (for weighted
  /// nodes) and each child in order. A null child list counts as empty.
  /// </summary>
  private static bool PathsEqual(TreeNode7 first, TreeNode7 second)
  {
    if ((object) first == (object) second)
      return true;
    if (first == null || second == null || first.GetType() != second.GetType())
      return false;
    if (!(first is WeightedNode) && first.GetType() != typeof (TreeNode7))
      return false;
    if (first.GetLevel() != second.GetLevel() || first.GetIsFinal() != second.GetIsFinal() || first.GetIsHidden() != second.GetIsHidden())
      return false;
    WeightedNode weighted1 = first as WeightedNode;
    WeightedNode weighted2 = second as WeightedNode;
    if (weighted1 != null && weighted1.GetWeight() != weighted2.GetWeight())
      return false;
    List<TreeNode7> list1 = first.GetChildren() == null ? new List<TreeNode7>() : Enumerable.ToList<TreeNode7>(first.GetChildren());
    List<TreeNode7> list2 = second.GetChildren() == null ? new List<TreeNode7>() : Enumerable.ToList<TreeNode7>(second.GetChildren());
    if (list1.Count != list2.Count)
      return false;
    for (int index = 0; index < list1.Count; ++index)
    {
      if (!FlowLayout2.PathsEqual(list1[index], list2[index]))
        return false;
    }
    return true;
  }

  /// <summary>
  /// Resolves the width with the flag argument fixed to false.
  /// </summary>
  public static IPropertySet ApplyFlexSize(IPropertySet node, FloatPair4 size, IPropertySet parent) => FlowLayout2.ApplyFlexSizeInner(node, size, parent, false);

  /// <summary>
  /// Fills in an unresolved width (Front) from intrinsic size and aspect ratio. Height (Host) is
  /// not set here. The intrinsic pair comes from the matrix, evaluated at the style's dxxl value.
  /// </summary>
  public static IPropertySet ApplyFlexSizeInner(IPropertySet node, FloatPair4 size, IPropertySet parent, bool flag)
  {
    ILayoutState state = (ILayoutState) node;
    Tuple<float?, float?> intrinsic = state.GetMatrix().__n4375d1a56e3c2c1713616690((float) node.Style().dxxl());
    float? intrinsicWidth = intrinsic.Item1;
    float? intrinsicHeight = intrinsic.Item2;
    float? ratio = new float?();
    // Ratio source: with no matrix dmvo, the style ratio eqic is used only if it is non-zero. When
    // the matrix has dmvo, eqia selects the matrix value; otherwise the style ratio is taken even
    // if it is zero.
    if (!state.GetMatrix().dmvo().HasValue)
    {
      CssValue value = node.Style().dyek().eqic();
      if (!value.IsZero())
        ratio = new float?((float) node.Style().dyek().eqic());
    }
    else if (node.Style().dyek().eqia())
      ratio = state.GetMatrix().dmvo();
    else
      ratio = new float?((float) node.Style().dyek().eqic());
    // Both dimensions unresolved: intrinsic width wins. Otherwise width is intrinsic height times
    // ratio; for example, an intrinsic height of 50 with ratio 2 gives 100. With a ratio but no
    // intrinsic height, AlignSpacing against the parent decides.
    if (node.Host().IsInherit() && node.Front().IsInherit())
    {
      if (intrinsicWidth.HasValue)
        node.Front((CssValue) intrinsicWidth.Value);
      else if (ratio.HasValue)
      {
        if (intrinsicHeight.HasValue)
          node.Front((CssValue) (intrinsicHeight.Value * ratio.Value));
        else
          LayoutArranger2.AlignSpacing(node, parent);
      }
    }
    // Fallback chain when the width is still unresolved: height times ratio, then intrinsic width,
    // then the smaller of LargeLength and the available horizontal size.
    if (node.Front().IsInherit())
    {
      if (ratio.HasValue)
        node.Front(node.Host() * (CssValue) ratio.Value);
      else if (intrinsicWidth.HasValue)
        node.Front((CssValue) intrinsicWidth.Value);
      else
        node.Front((CssValue) Math.Min((float) SizeResolver.LargeLength, size.GetHorizontal()));
    }
    return node;
  }

  /// <summary>
  /// Shorthand for ClampSizeCore with both flags false.
  /// </summary>
  public static IPropertySet ClampSize(IPropertySet node, FloatPair4 size) => FlowLayout2.ClampSizeCore(node, size, false, false);

  /// <summary>
  /// Same as ClampSize but passes the caller's flag through.
  /// </summary>
  public static IPropertySet ClampSizeWithFlag(IPropertySet node, FloatPair4 size, bool flag) => FlowLayout2.ClampSizeCore(node, size, flag, false);

  /// <summary>
  /// Fills in an unresolved height (Host), normally after ApplyFlexSize has set the width. The
  /// ratio is chosen by the same rules as in ApplyFlexSizeInner.
  /// </summary>
  public static IPropertySet ClampSizeCore(IPropertySet node, FloatPair4 size, bool flag, bool extra)
  {
    ILayoutState state = (ILayoutState) node;
    float? intrinsicHeight = state.GetMatrix().__n4375d1a56e3c2c1713616690((float) node.Style().dxxl()).Item2;
    float? ratio = new float?();
    if (!state.GetMatrix().dmvo().HasValue)
    {
      CssValue value = node.Style().dyek().eqic();
      if (!value.IsZero())
        ratio = new float?((float) node.Style().dyek().eqic());
    }
    else if (node.Style().dyek().eqia())
      ratio = state.GetMatrix().dmvo();
    else
      ratio = new float?((float) node.Style().dyek().eqic());
    // Order of preference: intrinsic height when both dimensions were unresolved, then width
    // divided by a non-zero ratio, then intrinsic height, then the smaller of SmallLength and half
    // the available width. For example, Front 200 with ratio 2 gives a height of 100, and an
    // available width of 300 caps the last fallback at 150. The zero check keeps the division
    // defined.
    if (node.Host().IsInherit() && node.Front().IsInherit() && intrinsicHeight.HasValue)
      node.Host((CssValue) intrinsicHeight.Value);
    else if (ratio.HasValue && (double) ratio.Value != 0.0 && node.Host().IsInherit())
      node.Host((CssValue) ((float) node.Front() / ratio.Value));
    else if (node.Host().IsInherit() && intrinsicHeight.HasValue)
      node.Host((CssValue) intrinsicHeight.Value);
    else if (node.Host().IsInherit())
      node.Host((CssValue) Math.Min((float) SizeResolver.SmallLength, size.GetHorizontal() / 2f));
    return node;
  }

  /// <summary>
  /// Places a container's children along one line between cursor and limit. It returns a ViewState4
  /// holding the opened fragment, the continuation path (null when everything fit), whether any
  /// child broke, the first and last boundary codes seen, and the widths taken by left and right
  /// floats. Children that do not fit are appended to deferredNodes, and placed segments are
  /// appended to placedSegments for later realignment.
  /// </summary>
  public static ViewState4 LayoutContainer(
    TextLayoutEngine3 context,
    IContentWriter container,
    CssValue cursor,
    CssValue limit,
    CssValue rightLimit,
    TreeNode7 parentPath,
    IPropertySet anchor,
    List<SpriteDecorator> leftFloats,
    List<SpriteDecorator> rightFloats,
    List<SpriteDecorator> otherFloats,
    List<IPropertySet> collectedNodes,
    List<Tuple<IPropertySet, TreeNode7>> deferredNodes,
    List<LoadOptions3> placedSegments,
    bool keepTogether,
    CssValue padding)
  {
    limit *= (CssValue) 1f;
    // True when this fragment begins at the container's start: there is no parent path, the path
    // has no children, or it has a single linear child. This decides which side's insets and
    // translations apply.
    bool isFirstChild = parentPath == null || !parentPath.HasChildren() || SequenceHelpers.Count<TreeNode7>(parentPath.GetChildren()) == 1 && Enumerable.First<TreeNode7>(parentPath.GetChildren()).IsLinear();
    CssValue startCursor = cursor;
    // The three leading edge values are summed into startInset and the three trailing ones into
    // endInset. Both are subtracted from a child's space depending on writing direction.
    CssValue startInset = container.Span() + container.Acceleration() + container.Size();
    CssValue endInset = container.Cursor() + container.Friction() + container.__ncca1738c094a2355be93320d();
    // segments holds tentative placements since the last accepted join. committedSegments holds
    // placements that survive a later backtrack and are the only ones put into the result
    // fragment.
    List<LoadOptions3> committedSegments = new List<LoadOptions3>();
    List<LoadOptions3> segments = new List<LoadOptions3>();
    bool hasBreak = false;
    // breakAfter and breakBefore are object-typed so they can hold null, a bool, a char or an
    // int?. breakAfter keeps the first child boundary code seen, and breakBefore keeps the
    // previous child's trailing code.
    object breakAfter = (object) null;
    object breakBefore = (object) null;
    Tuple<float, float> extents = Tuple.Create<float, float>(0.0f, 0.0f);
    List<SpriteDecorator> outerLeftFloats = leftFloats;
    // For relatively positioned containers, left floats gather in a private list. After layout
    // they are re-targeted to the result and appended to the caller's list.
    if (container.Style().dxzc() == DisplayKind.Relative)
      leftFloats = new List<SpriteDecorator>();
    // Children before the level of the parent path's last child were consumed by earlier
    // fragments, so counting starts there.
    int firstIndex = parentPath == null || !parentPath.HasChildren() ? 0 : Enumerable.Last<TreeNode7>(parentPath.GetChildren()).GetLevel();
    List<TreeNode7> breakPaths = new List<TreeNode7>();
    int remaining = container.Extent().Count - firstIndex;
    bool forceBreak = false;

    // Called once per remaining child and returns false to stop iterating. The captured cursor,
    // limit, segments and breakPaths are updated in place.
    bool TryPlaceChild(Tuple<TreeNode7, IPropertySet> entry)
    {
      TreeNode7 childPath = entry.Item1;
      IPropertySet child = entry.Item2;
      int index = childPath.GetLevel();
      child.Vertical(container.__nd5cdef89743329e16fdd38af());
      // Split children are wrapped, recorded and sent to the left list when Absolute or to the
      // right list otherwise. They take no line space.
      if (child.IsSplit())
      {
        child.Horizontal(cursor);
        child = ObjectWrapperFactory.CreateWrapper(child);
        collectedNodes.Add(child);
        segments.Add(new LoadOptions3(index, child, false));
        if (child.Style().dxzc() == DisplayKind.Absolute)
          leftFloats.Add((SpriteDecorator) child);
        else
          rightFloats.Add((SpriteDecorator) child);
        return true;
      }
      // Enabled children are treated as floats. Their clamped width is reduced by the wrapped-text
      // width of the latest recorded segment whose node is not enabled.
      if (child.IsEnabled())
      {
        child.Horizontal(cursor);
        float width = LayoutCalculator.ClampContentSize(context, child, (float) anchor.Front());
        List<IPropertySet> inFlow = Enumerable.ToList<IPropertySet>(Enumerable.Select<LoadOptions3, IPropertySet>(Enumerable.Where<LoadOptions3>(Enumerable.Concat<LoadOptions3>((IEnumerable<LoadOptions3>) committedSegments, (IEnumerable<LoadOptions3>) segments), (Func<LoadOptions3, bool>) (s => !s.GetPolicy().IsEnabled())), (Func<LoadOptions3, IPropertySet>) (s => s.GetPolicy())));
        if (inFlow.Count != 0)
          width -= LayoutCalculator.MeasureWrappedText(context, inFlow[inFlow.Count - 1]);
        // The child is deferred if it is wider than the space left. Once anything is deferred,
        // every later enabled child is deferred too, which keeps their order.
        if ((CssValue) width > limit - cursor || deferredNodes.Count != 0)
        {
          deferredNodes.Add(Tuple.Create<IPropertySet, TreeNode7>(child, childPath));
        }
        else
        {
          Tuple<IPropertySet, TreeNode7> arranged = LayoutArranger.ArrangeItem(context, child, rightLimit, childPath, anchor, keepTogether, leftFloats, rightFloats, otherFloats);
          // A null node means nothing was placed. A returned path is still recorded as a stub that
          // keeps only its level and final flag.
          if (arranged.Item1 == null)
          {
            if (arranged.Item2 != null)
            {
              TreeNode7 stub = new TreeNode7(arranged.Item2.GetLevel());
              stub.SetIsFinal(arranged.Item2.GetIsFinal());
              breakPaths.Add(stub);
            }
            return true;
          }
          child = arranged.Item1;
          if (arranged.Item2 != null)
            breakPaths.Add(arranged.Item2);
          segments.Add(new LoadOptions3(index, child, false));
          // Float width is floored at CssValue.Initial. Left floats push the cursor forward only
          // inside IRangeSettings containers, and right floats pull the limit in. extents totals
          // each side; for example, a left float of 30 then a right float of 20 gives (30, 20).
          CssValue floatWidth = CssValue.Max(child.Weight(), CssValue.Initial);
          bool isLeft = child.Style().dxzg() == Cap.Left;
          extents = isLeft ? Tuple.Create<float, float>(extents.Item1 + (float) floatWidth, extents.Item2) : Tuple.Create<float, float>(extents.Item1, extents.Item2 + (float) floatWidth);
          if (isLeft)
          {
            if (container is IRangeSettings)
              cursor += floatWidth;
          }
          else if (child.Style().dxzg() == Cap.Right)
            limit -= floatWidth;
          // Content already placed on the side where the float lands (left in Ltr, right in Rtl)
          // is shifted by the float width, but only for selected nodes.
          foreach (LoadOptions3 segment in placedSegments)
          {
            IPropertySet placedNode = segment.GetPolicy();
            if (placedNode.IsSelected() && (child.Style().dxzg() == Cap.Left && container.Style().dyaa() == Alignment7.Ltr || child.Style().dxzg() == Cap.Right && container.Style().dyaa() == Alignment7.Rtl))
              placedNode.Translate((float) floatWidth);
          }
        }
        return true;
      }
      // Checks whether this child is the last remaining one. For example, with firstIndex 2 and 5
      // children, remaining is 3, so index 4 is last.
      bool isLast = index - firstIndex == remaining - 1;
      CssValue available = limit;
      List<Tuple<IPropertySet, TreeNode7>> pending = new List<Tuple<IPropertySet, TreeNode7>>();
      // The last child loses the end inset (the start inset in Rtl). Because isFirstChild is a
      // container-level flag, every child in a fragment that starts the container also loses the
      // start inset (the end inset in Rtl).
      if (isLast)
      {
        if (container.Style().dyaa() == Alignment7.Rtl)
          available -= startInset;
        else
          available -= endInset;
      }
      if (isFirstChild)
      {
        if (container.Style().dyaa() == Alignment7.Ltr)
          available -= startInset;
        else
          available -= endInset;
      }
      // The child gets its own pending list, which is appended to deferredNodes only after this
      // child's overflow handling is done.
      ViewState4 state = FlowLayout2.LayoutChild(context, child, cursor, available, rightLimit, childPath, anchor, leftFloats, rightFloats, otherFloats, collectedNodes, pending, placedSegments, keepTogether, padding);
      IPropertySet placed = state.GetOwner();
      TreeNode7 childBreak = state.GetHandler();
      bool broke = state.GetIsActive();
      int? firstCode = state.GetMinWidth();
      int? lastCode = state.GetMaxWidth();
      Tuple<float, float> range = state.GetRange();
      // Floats placed inside the child narrow this line: by the left total in Rtl and by the right
      // total otherwise.
      if (container.Style().dyaa() == Alignment7.Rtl)
        limit -= (CssValue) range.Item1;
      else
        limit -= (CssValue) range.Item2;
      bool hadChildren = childPath.HasChildren();
      if (broke)
        hasBreak = true;
      bool? joinable = new bool?();
      // A previous aligned child left true, which becomes a space character, while false becomes a
      // no-break space. Without a bool, Pre and PreLine containers never join.
      if (breakBefore is bool && (bool) breakBefore)
        breakBefore = (object) ' ';
      else if (breakBefore is bool && !(bool) breakBefore)
        breakBefore = (object) '\u00A0';
      else if (container.Style().dyac() == AlignMode.Pre || container.Style().dyac() == AlignMode.PreLine)
        joinable = new bool?(false);
      if (!joinable.HasValue)
      {
        // With a previous trailing code and this child's first code, two zero-size shapes carrying
        // those codes are passed to FitsOnOneLine using the child's dyew style. The result decides
        // whether the tentative segments are committed.
        if (breakBefore == null || !firstCode.HasValue)
        {
          joinable = new bool?(false);
        }
        else
        {
          ShapeFactory2 factory = new ShapeFactory2();
          List<TextSegment8> pair = new List<TextSegment8>()
          {
            factory.CreateShape(0.0f, 0.0f, 0, Convert.ToInt32(breakBefore), (ITextMetrics) null),
            factory.CreateShape(0.0f, 0.0f, 0, firstCode.Value, (ITextMetrics) null)
          };
          joinable = new bool?(LineBreaker2.FitsOnOneLine(pair, child.Style().dyew()));
        }
      }
      if (joinable.Value)
      {
        committedSegments.AddRange((IEnumerable<LoadOptions3>) segments);
        segments = new List<LoadOptions3>();
      }
      // Set from the first child that reports a non-null first code and never changed after that.
      if (breakAfter == null)
        breakAfter = (object) firstCode;
      if (child.IsAligned())
        breakBefore = (object) true;
      else
        breakBefore = (object) lastCode;
      // Placement of a laid-out child. The child overflows if its end is past the limit, is not
      // within float tolerance of it, and is not text made only of spaces.
      if (placed != null)
      {
        if (container is IRangeSettings)
          placedSegments.Add(new LoadOptions3(index, placed, hadChildren));
        bool isBlank = placed is IStyleSettings && TextSegment8.TrimBoth(Enumerable.ToList<TextSegment8>((IEnumerable<TextSegment8>) ((IStyleSettings) placed).GetTabStops()), ' ').Count == 0;
        CssValue weight = placed.Weight();
        CssValue end = placed.Horizontal() + weight;
        if (end > limit && !FloatComparisons.IsNearlyEqual((float) end, (float) limit) && !isBlank)
        {
          // Backtracking: tentative segments are scanned from newest to oldest for a selected,
          // breakable one. That segment is laid out again with a limit 1 unit short of its own
          // end, which forces a split inside it.
          if (segments.Count != 0)
          {
            List<LoadOptions3> remainingSegments = new List<LoadOptions3>((IEnumerable<LoadOptions3>) segments);
            bool found = false;
            while (remainingSegments.Count != 0)
            {
              LoadOptions3 segment = remainingSegments[remainingSegments.Count - 1];
              remainingSegments.RemoveAt(remainingSegments.Count - 1);
              int segmentLevel = segment.GetTimeout();
              IPropertySet candidate = segment.GetPolicy();
              bool segmentHadChildren = segment.IsEnabled();
              if (candidate.IsSelected() && FlowLayout2.IsBreakable(candidate))
              {
                ViewState4 split = FlowLayout2.LayoutChild(context, candidate, candidate.Horizontal(), candidate.Horizontal() + candidate.Weight() - (CssValue) 1, rightLimit, new TreeNode7(segmentLevel), container, leftFloats, rightFloats, otherFloats, collectedNodes, deferredNodes, placedSegments, keepTogether, padding);
                IPropertySet head = split.GetOwner();
                TreeNode7 tail = split.GetHandler();
                // If even the split head plus this child's width overflows, the break goes before
                // this child (when the index is within the child count). The segments not yet
                // scanned are committed and iteration stops.
                if (head.Horizontal() + placed.Weight() > limit)
                {
                  if (container.Extent().Count > index)
                    breakPaths.Add(new TreeNode7(index));
                  committedSegments = Enumerable.ToList<LoadOptions3>(Enumerable.Concat<LoadOptions3>((IEnumerable<LoadOptions3>) committedSegments, (IEnumerable<LoadOptions3>) remainingSegments));
                  return false;
                }
                // found records whether the split left a tail. An empty tail becomes a level-0
                // path so the code below can read its children.
                found = tail != null;
                if (tail == null)
                  tail = new TreeNode7(0);
                committedSegments = Enumerable.ToList<LoadOptions3>(Enumerable.Concat<LoadOptions3>((IEnumerable<LoadOptions3>) committedSegments, (IEnumerable<LoadOptions3>) remainingSegments));
                if (head != null)
                {
                  // The split head replaces the candidate in the committed list, and the cursor
                  // moves to its end.
                  committedSegments.Add(new LoadOptions3(segmentLevel, head, segmentHadChildren));
                  cursor = head.Horizontal() + head.Weight();
                }
                // When the candidate had children and the parent path is an unfinished nested
                // path, the break path is rebuilt from two first-child chains walked in step: the
                // parent path's and the split tail's.
                if (parentPath != null & segmentHadChildren && parentPath.GetChildren() != null && SequenceHelpers.Count<TreeNode7>(parentPath.GetChildren()) > 0 && !parentPath.GetIsFinal())
                {
                  TreeNode7 outer = Enumerable.First<TreeNode7>(parentPath.GetChildren());
                  TreeNode7 inner = tail;
                  Stack<int> levels = new Stack<int>();
                  bool diverged = false;
                  IPropertySet current = candidate;
                  int priority = current.Priority();
                  bool isFirst = true;
                  while (outer != null && inner != null)
                  {
                    int outerLevel = outer.GetLevel();
                    outer = !Enumerable.Any<TreeNode7>(outer.GetChildren()) ? (TreeNode7) null : Enumerable.First<TreeNode7>(outer.GetChildren());
                    int innerLevel = inner.GetLevel();
                    inner = !Enumerable.Any<TreeNode7>(inner.GetChildren()) ? (TreeNode7) null : Enumerable.First<TreeNode7>(inner.GetChildren());
                    // Text candidates push the sum of the two levels. Other candidates push the
                    // candidate's Priority() first, then the Priority() of the child at the inner
                    // level, or the level sum once a text node is reached.
                    if (candidate is IStyleSettings)
                    {
                      levels.Push(outerLevel + innerLevel);
                    }
                    else
                    {
                      if (isFirst)
                      {
                        isFirst = false;
                        priority = current.Priority();
                      }
                      else
                      {
                        current = !(current is IStyleSettings) ? current.Extent()[innerLevel] : (IPropertySet) null;
                        priority = current == null ? innerLevel + outerLevel : current.Priority();
                      }
                      levels.Push(priority);
                    }
                    // The walk stops once a non-zero inner level appears after the first push. If
                    // the tail runs out without that happening while a split was found, an
                    // exception is thrown.
                    if (innerLevel != 0 && levels.Count != 1)
                    {
                      diverged = true;
                      break;
                    }
                  }
                  if ((!diverged && inner == null) & found)
                    throw new InvalidOperationException(StringDecoder2.GetString(1580288390));
                  tail = inner;
                  // Every pushed level except the first wraps the remaining tail, most recent
                  // first. The whole path is then rooted at the candidate's segment level.
                  while (levels.Count > 1)
                    tail = tail == null ? new TreeNode7(levels.Pop()) : new TreeNode7(levels.Pop(), (IEnumerable<TreeNode7>) new TreeNode7[1]
                    {
                      tail
                    });
                  tail = new TreeNode7(segmentLevel, (IEnumerable<TreeNode7>) new TreeNode7[1]
                  {
                    tail
                  });
                  childBreak = tail;
                  break;
                }
                childBreak = new TreeNode7(segmentLevel, tail.GetChildren());
                break;
              }
            }
            if (found)
            {
              breakPaths.Add(childBreak);
              return false;
            }
          }
          // If no segment could be split, the break goes right after the last committed segment.
          // For example, a last committed level of 3 breaks at child 4.
          if (committedSegments.Count != 0)
          {
            int nextIndex = committedSegments[committedSegments.Count - 1].GetTimeout() + 1;
            breakPaths.Add(new TreeNode7(nextIndex));
            return false;
          }
        }
        // The child fits, so the cursor moves to its end. Fragments flagged ffkb are not recorded
        // as tentative segments.
        cursor = end;
        if (!placed.Vector2Value().HasFlag(ElementNode5.StyleKeys.ffkb))
          segments.Add(new LoadOptions3(index, placed, hadChildren));
      }
      deferredNodes.AddRange((IEnumerable<Tuple<IPropertySet, TreeNode7>>) pending);
      // A non-final child break commits the tentative segments and stops here. A final break on an
      // ffkb-flagged fragment forces an empty break: paths and tentative segments are cleared and
      // forceBreak is set.
      if (childBreak != null)
      {
        breakPaths.Add(childBreak);
        if (!childBreak.GetIsFinal())
        {
          committedSegments.AddRange((IEnumerable<LoadOptions3>) segments);
          return false;
        }
        if (placed.Vector2Value().HasFlag(ElementNode5.StyleKeys.ffkb))
        {
          forceBreak = true;
          breakPaths.Clear();
          segments.Clear();
          return false;
        }
      }
      return true;
    }

    void CommitSegments() => committedSegments.AddRange((IEnumerable<LoadOptions3>) segments);

    // Drives TryPlaceChild over the container's children from parentPath. CommitSegments is passed
    // as the alternative action.
    SequenceHelpers.ForEachOrElse<Tuple<TreeNode7, IPropertySet>>(container.GetTaggedTargets(parentPath), new Func<Tuple<TreeNode7, IPropertySet>, bool>(TryPlaceChild), new Action(CommitSegments));
    int level = parentPath == null ? 0 : parentPath.GetLevel();
    // The fragment is complete when every recorded break path is final (or there are none) and no
    // forced break happened.
    bool isComplete = breakPaths.Count == 0 || !Enumerable.Any<TreeNode7>((IEnumerable<TreeNode7>) breakPaths, (Func<TreeNode7, bool>) (p => !p.GetIsFinal())) ? !forceBreak : false;
    IContentWriter result = container.Open(new ElementNode5.ChildList(Enumerable.Select<LoadOptions3, IPropertySet>((IEnumerable<LoadOptions3>) committedSegments, (Func<LoadOptions3, IPropertySet>) (s => s.GetPolicy()))), isFirstChild, isComplete);
    result.Priority(level);
    // Range containers take their width from the cursor. Others are re-anchored at the starting
    // cursor, and their children are shifted by startInset when the fragment starts the container
    // in Ltr or completes it in Rtl. The fragment is then moved right by the total width of left
    // floats.
    if (container is IRangeSettings)
    {
      result.Front((CssValue) (float) (cursor - result.Horizontal()));
    }
    else
    {
      result.Horizontal(startCursor);
      if (isFirstChild && container.Style().dyaa() == Alignment7.Ltr || isComplete && container.Style().dyaa() == Alignment7.Rtl)
      {
        foreach (IPropertySet child in result.Extent())
          child.Translate((float) startInset);
      }
      result.Front((CssValue) (float) (cursor - startCursor));
      ((IPropertySet) result).Translate(extents.Item1, 0.0f, true);
    }
    FlowLayout2.RealignSegments(result, context, placedSegments);
    if (result.Style().dxzc() == DisplayKind.Relative)
    {
      foreach (SpriteDecorator decorator in leftFloats)
        decorator.SetSecondaryTarget(result);
      outerLeftFloats.AddRange((IEnumerable<SpriteDecorator>) leftFloats);
    }
    // Child break paths are collected under the parent's level. A forced break is always hidden;
    // otherwise the path copies the hidden flag of its last child break.
    TreeNode7 resultPath = breakPaths.Count == 0 ? (TreeNode7) null : new TreeNode7(parentPath == null ? 0 : parentPath.GetLevel(), (IEnumerable<TreeNode7>) breakPaths);
    if (forceBreak)
    {
      resultPath = new TreeNode7(parentPath.GetLevel(), (IEnumerable<TreeNode7>) breakPaths);
      resultPath.SetIsHidden(true);
    }
    else if (resultPath != null)
      resultPath.SetIsHidden(Enumerable.Last<TreeNode7>(resultPath.GetChildren()).GetIsHidden());
    return new ViewState4(result, resultPath, hasBreak, (int?) breakAfter, (int?) breakBefore, extents);
  }

  /// <summary>
  /// Lays out one inline child by type: text is split, CommentWrapper recurses into
  /// LayoutContainer, clipped nodes go to LayoutLeaf, and IRenderable6 or iij nodes are rendered
  /// with an unbounded limit. Any other type throws ArgumentException. The result carries the
  /// boundary codes used for joining.
  /// </summary>
  public static ViewState4 LayoutChild(
    TextLayoutEngine3 context,
    IPropertySet node,
    CssValue cursor,
    CssValue limit,
    CssValue rightLimit,
    TreeNode7 path,
    IPropertySet anchor,
    List<SpriteDecorator> leftFloats,
    List<SpriteDecorator> rightFloats,
    List<SpriteDecorator> otherFloats,
    List<IPropertySet> collectedNodes,
    List<Tuple<IPropertySet, TreeNode7>> deferredNodes,
    List<LoadOptions3> placedSegments,
    bool keepTogether,
    CssValue padding)
  {
    FilterLengthExtensions.ApplyNodeBounds(node, anchor);
    IPropertySet placed;
    TreeNode7 next;
    bool broke;
    int? firstCode = new int?();
    int? lastCode = new int?();
    Tuple<float, float> range = Tuple.Create<float, float>(0.0f, 0.0f);
    if (node is IStyleSettings)
    {
      node.Horizontal(cursor);
      int level = path.GetLevel();
      // The text offset comes from the path's first child level, or 0 when the path has no
      // children. The final flag passed to SplitTextRun is true when the cursor equals padding.
      int? start = new int?(path.HasChildren() ? Enumerable.First<TreeNode7>(path.GetChildren()).GetLevel() : 0);
      Tuple<IStyleSettings, int?, bool> split = FlowLayout2.SplitTextRun(context, (IStyleSettings) node, limit - cursor, start.Value, padding == cursor);
      placed = (IPropertySet) split.Item1;
      start = split.Item2;
      broke = split.Item3;
      // SplitTextRun returns an absolute end offset, so the continuation is the path's level
      // wrapping that offset.
      next = !start.HasValue ? (TreeNode7) null : new TreeNode7(level, new TreeNode7(start.Value));
      if (placed != null)
        placed.Priority(path == null ? 0 : path.GetLevel());
      IStyleSettings text = node as IStyleSettings;
      // The first code comes from the first tab stop. The last code comes from the stop just
      // before the split, so a split at 7 reads stop 6, or from the final stop when the whole run
      // fit.
      if (text.GetTabStops() != null && Enumerable.Any<TextSegment8>((IEnumerable<TextSegment8>) text.GetTabStops()))
      {
        firstCode = new int?(text.GetTabStops()[0].GetCode());
        if (!start.HasValue)
          lastCode = new int?(text.GetTabStops()[text.GetTabStops().Count - 1].GetCode());
        else
          lastCode = new int?(text.GetTabStops()[start.Value - 1].GetCode());
      }
      else
      {
        lastCode = new int?();
        firstCode = lastCode;
      }
    }
    else if (node is CommentWrapper)
    {
      // Unresolved dcof and dcog margins are zeroed before the wrapper's children are laid out in
      // the same line.
      ValueRecord3 margins = node.Tint();
      if (margins.dcof.IsInherit())
        margins.dcof = (CssValue) 0;
      if (margins.dcog.IsInherit())
        margins.dcog = (CssValue) 0;
      node.Tint(margins);
      ViewState4 state = FlowLayout2.LayoutContainer(context, (CommentWrapper) node, cursor, limit, rightLimit, path, anchor, leftFloats, rightFloats, otherFloats, collectedNodes, deferredNodes, placedSegments, keepTogether, padding);
      placed = state.GetOwner();
      next = state.GetHandler();
      broke = state.GetIsActive();
      firstCode = state.GetMinWidth();
      lastCode = state.GetMaxWidth();
      range = state.GetRange();
    }
    else if (node.IsClipped())
    {
      // Clipped leaves never report a break and use the same fixed code on both sides.
      Tuple<IPropertySet, TreeNode7> leaf = FlowLayout2.LayoutLeaf(context, node, cursor, (float) rightLimit, path, anchor, keepTogether, leftFloats, rightFloats, otherFloats);
      placed = leaf.Item1;
      placed.Horizontal(cursor);
      if (placed != null)
        placed.Priority(path == null ? 0 : path.GetLevel());
      next = leaf.Item2;
      broke = false;
      firstCode = new int?(11904);
      lastCode = new int?(11904);
    }
    else if (node is IRenderable6 || node is iij)
    {
      node.Horizontal(cursor);
      node.Vertical((CssValue) 0);
      // All four margin fields are zeroed if unresolved, and the box width is resolved before
      // rendering. The empty list passed last is a fresh one for each call.
      ValueRecord3 margins = node.Tint();
      if (margins.Value03.IsInherit())
        margins.Value03 = (CssValue) 0;
      if (margins.dcog.IsInherit())
        margins.dcog = (CssValue) 0;
      if (margins.dcoi.IsInherit())
        margins.dcoi = (CssValue) 0;
      if (margins.dcof.IsInherit())
        margins.dcof = (CssValue) 0;
      node.Tint(margins);
      FlowLayout2.ResolveBoxWidth(node, context, anchor);
      if (node is IRenderable6)
      {
        RenderContext3 rendered = FlowLayoutEngine.fgys(context, (IRenderable6) node, CssValue.PositiveInfinity, path, anchor, false, leftFloats, rightFloats, otherFloats, new List<CssValue>());
        placed = rendered.Host();
        next = rendered.Context();
      }
      else
      {
        RenderContext3 rendered = LayoutEngine2.Create(context, (iij) node, CssValue.PositiveInfinity, path, anchor, false, leftFloats, rightFloats, otherFloats, new List<CssValue>());
        placed = rendered.Host();
        next = rendered.Context();
      }
      if (placed != null)
        placed.Priority(path == null ? 0 : path.GetLevel());
      broke = false;
      firstCode = new int?(11904);
      lastCode = new int?(11904);
    }
    else
      throw new ArgumentException();
    return new ViewState4(placed, next, broke, firstCode, lastCode, range);
  }

  /// <summary>
  /// Lays out an atomic leaf. Opaque printables either get a filter-based size and an Opacity value
  /// from their matrix, or are laid out as an inline block. IPageSource nodes are laid out as a
  /// breakable box, and any other node throws ArgumentException.
  /// </summary>
  public static Tuple<IPropertySet, TreeNode7> LayoutLeaf(
    TextLayoutEngine3 context,
    IPropertySet node,
    CssValue cursor,
    float available,
    TreeNode7 path,
    IPropertySet anchor,
    bool keepTogether,
    List<SpriteDecorator> leftFloats,
    List<SpriteDecorator> rightFloats,
    List<SpriteDecorator> otherFloats)
  {
    TreeNode7 next = null;
    if (node.IsOpaque())
    {
      IPrintable printable = (IPrintable) node;
      if (printable.GetEnabled())
      {
        // This branch leaves the continuation null, so an enabled opaque node is always placed
        // whole.
        SizeResolver.ApplyFilterSize(node);
        node.Opacity(new float?(printable.GetMatrix().__n352638093681f8b3a4503d4e(node, available)));
      }
      else
      {
        Tuple<IPropertySet, TreeNode7> result = FlowLayout2.LayoutInlineBlock(context, printable, path, available, keepTogether, anchor, leftFloats, rightFloats, otherFloats);
        result.Item1.Opacity(new float?(printable.GetMatrix().__n352638093681f8b3a4503d4e(result.Item1, available)));
        return result;
      }
    }
    else
    {
      if (node is IPageSource)
      {
        // Focused page sources first run gtlq with the anchor's Front and Host values.
        if (node.IsFocused())
          LineLayout.gtlq(context, (IContentWriter) node, Tuple.Create<CssValue, CssValue>(anchor.Front(), anchor.Host()));
        return FlowLayout2.LayoutWithBreak(context, node, cursor, available, path, anchor, keepTogether, leftFloats, rightFloats, otherFloats);
      }
      throw new ArgumentException();
    }
    return Tuple.Create<IPropertySet, TreeNode7>(node, next);
  }

  /// <summary>
  /// Breaks the text segments from offset onward into the available width. It returns the fitted
  /// fragment (null if no run was produced), the absolute index where the rest begins (null if all
  /// fit), and whether non-space text remains. A font size of CssValue.Initial or an empty run list
  /// returns (null, null, false).
  /// </summary>
  public static Tuple<IStyleSettings, int?, bool> SplitTextRun(TextLayoutEngine3 context, IStyleSettings text, CssValue available, int offset, bool isLast)
  {
    CssValue fontSize = text.Style().dxxl();
    List<TextSegment8> runs = text.GetTabStops() == null ? new List<TextSegment8>() : Enumerable.ToList<TextSegment8>(Enumerable.Skip<TextSegment8>((IEnumerable<TextSegment8>) text.GetTabStops(), offset));
    if (fontSize == CssValue.Initial || runs == null || !Enumerable.Any<TextSegment8>((IEnumerable<TextSegment8>) runs))
      return new Tuple<IStyleSettings, int?, bool>((IStyleSettings) null, new int?(), false);
    TextLayoutInfo info = LineBreaker2.BreakLines(runs, text.Style(), context, available, text.__nfac507523f9703e653c6af0f(), text.GetIndent(), false, isLast);
    LineBreaker2.LineBuilder builder = info.GetFont();
    int start = info.GetLength();
    int? end = info.GetLimit();
    float width = info.GetWidth();
    float height = info.GetHeight();
    float spacing = info.GetSpacing();
    List<TextSegment8> items = Enumerable.ToList<TextSegment8>((IEnumerable<TextSegment8>) builder.GetItems());
    List<TextSegment8> rest = new List<TextSegment8>();
    // rest covers the segments from the fitted length up to the limit and is used only to see
    // whether anything besides spaces is left.
    if (end.HasValue)
      rest = Enumerable.ToList<TextSegment8>((IEnumerable<TextSegment8>) runs.GetRange(start, end.Value - start));
    int count = info.GetRuns().Count;
    if (count > 0)
    {
      text = text.WithTabStops(items);
      text.Front((CssValue) width);
      text.SetAlignment(builder);
      text.Host((CssValue) height);
      // The gap between the font's line-height metric and the measured height is split evenly
      // above and below. For example, 20 and 14 give 3 on each side.
      float inset = (FlowLayout2.MeasureFontMetricsCached(text.Style(), context).Item1 - height) / 2f;
      text.Tint(new ValueRecord3(text.Tint())
      {
        Value03 = (CssValue) inset,
        dcoi = (CssValue) inset
      });
      // Opacity is set to the line spacing, then Mass() is added. A null stored value stays null.
      text.Opacity(new float?(spacing));
      float? opacity = text.__n01add2a0381bbdf4813258ed();
      text.Opacity(opacity + (float) text.Mass());
    }
    else
      text = (IStyleSettings) null;
    bool hasMore;
    if (!end.HasValue)
    {
      hasMore = false;
    }
    else
    {
      // There is no more text when the fitted run count equals the limit or the rest trims to
      // nothing. The end index is then made absolute; for example, 5 with offset 10 gives 15.
      hasMore = !(count == end.GetValueOrDefault() & end.HasValue) && TextSegment8.TrimBoth(rest, ' ').Count != 0;
      end = end.HasValue ? new int?(end.GetValueOrDefault() + offset) : new int?();
    }
    return new Tuple<IStyleSettings, int?, bool>(text, end, hasMore);
  }

  /// <summary>
  /// Tells whether a node can be split inside a line. Clipped nodes cannot. Text can if its
  /// white-space mode is Normal, NoWrap or PreWrap and its segments pass FitsOnOneLine. Containers
  /// can in those same modes if any child can, recursively.
  /// </summary>
  private static bool IsBreakable(IPropertySet node)
  {
    AlignMode mode = node.Style().dyac();
    bool allowed = mode == AlignMode.Normal || mode == AlignMode.NoWrap || mode == AlignMode.PreWrap;
    if (node.IsClipped())
      return false;
    if (node is IStyleSettings)
      return allowed && LineBreaker2.FitsOnOneLine(Enumerable.ToList<TextSegment8>((IEnumerable<TextSegment8>) ((IStyleSettings) node).GetTabStops()), node.Style().dyew());
    if (node is IContentWriter)
    {
      if (!allowed)
        return false;
      foreach (IPropertySet child in node.Extent())
      {
        if (FlowLayout2.IsBreakable(child))
          return true;
      }
      return false;
    }
    return false;
  }

  /// <summary>
  /// Positions each selected child of an IRangeSettings or CommentWrapper node vertically against
  /// the baseline and returns (bottom, top) of the in-flow content, or (null, null) when nothing
  /// counts. Unselected but enabled children, and children with dxyy 6 or 7, are added to
  /// outOfFlow.
  /// </summary>
  public static Tuple<float?, float?> CollectLineExtents(
    IPropertySet node,
    List<IPropertySet> outOfFlow,
    CssValue baseline)
  {
    float? bottom = new float?();
    float? top = new float?();
    if (!(node is IRangeSettings) && !(node is CommentWrapper))
      return new Tuple<float?, float?>(bottom, top);
    foreach (IPropertySet child in node.Extent())
    {
      if (!child.IsSelected())
      {
        if (child.IsEnabled())
          outOfFlow.Add(child);
        continue;
      }
      CssValue alignment = child.Style().dxyy();
      CssValue position;
      // dxyy 0 puts the child on the baseline. For 1, the baseline is raised by half of the node's
      // font size times AspectRatio plus the child's Velocity2, and the child's own offset is
      // added; a child without that offset goes to 0.
      if (alignment.IsInteger(0))
        position = baseline;
      else if (alignment.IsInteger(1))
      {
        CssValue lineHeight = node.Style().dxxl() * (CssValue) node.Style().AspectRatio();
        CssValue middle = baseline - (CssValue) ((float) (lineHeight + child.Velocity2()) / 2f);
        float? childOffset = child.__n01add2a0381bbdf4813258ed();
        position = childOffset.HasValue ? middle + (CssValue) childOffset.GetValueOrDefault() : (CssValue) 0;
      }
      else if (alignment.IsInteger(4))
      {
        float? nodeOffset = node.__n01add2a0381bbdf4813258ed();
        CssValue? lineTop = nodeOffset.HasValue ? new CssValue?(baseline - (CssValue) nodeOffset.GetValueOrDefault() + node.Mass() + node.Skew() + node.Ratio()) : new CssValue?();
        CssValue lineStart = (CssValue) (float) lineTop.Value;
        float? childOffset = child.__n01add2a0381bbdf4813258ed();
        position = childOffset.HasValue ? lineStart + (CssValue) childOffset.GetValueOrDefault() : (CssValue) 0;
      }
      else if (alignment.IsInteger(5))
      {
        float? nodeOffset = node.__n01add2a0381bbdf4813258ed();
        CssValue lineEnd = baseline - (CssValue) nodeOffset.GetValueOrDefault() + node.Mass() + node.Skew() + node.Ratio() + node.Host();
        CssValue childTop = lineEnd - child.Velocity2();
        position = childTop + (CssValue) child.__n01add2a0381bbdf4813258ed().GetValueOrDefault();
      }
      else if (alignment.IsInteger(6) || alignment.IsInteger(7))
        position = (CssValue) 0;
      else
        position = baseline - FilterLengthExtensions.ResolveLength(alignment, node.Host());
      // A missing offset is set to 0 so the subtraction below always has a value.
      if (!child.__n01add2a0381bbdf4813258ed().HasValue)
        child.Opacity(new float?(0.0f));
      CssValue offset = position - (CssValue) child.__n01add2a0381bbdf4813258ed().Value;
      // Leaf, page and rendered children move by a delta from their current position so their
      // content moves with them. Other children have their position set directly.
      if (child is IPageSource || child is IRenderable6 || child is iij)
        child.Translate(0.0f, (float) (offset - child.__nd5cdef89743329e16fdd38af()));
      else
        child.Vertical(offset);
      if (alignment.IsInteger(6) || alignment.IsInteger(7))
      {
        outOfFlow.Add(child);
      }
      else
      {
        CssValue childBottom = offset + child.Velocity2();
        // Children flagged ffjy are positioned but do not widen the line's extents.
        if (!child.Vector2Value().HasFlag(ElementNode5.StyleKeys.ffjy))
        {
          if (!top.HasValue || offset < (CssValue) top.Value)
            top = new float?((float) offset);
          if (!bottom.HasValue || childBottom > (CssValue) bottom.Value)
            bottom = new float?((float) childBottom);
        }
        // Nested wrappers are measured against the child's own position, and their extents are
        // merged with a min for top and a max for bottom.
        if (child is CommentWrapper)
        {
          Tuple<float?, float?> inner = FlowLayout2.CollectLineExtents(child, outOfFlow, position);
          float? innerBottom = inner.Item1;
          float? innerTop = inner.Item2;
          if (innerTop.HasValue && (innerTop < top || !top.HasValue))
            top = innerTop;
          if (innerBottom.HasValue && (innerBottom > bottom || !bottom.HasValue))
            bottom = innerBottom;
        }
      }
    }
    return new Tuple<float?, float?>(bottom, top);
  }

  /// <summary>
  /// Adds the node's own box to its children's extents. The box starts at the baseline minus the
  /// node's offset (0 when there is none) and spans Velocity2(). The box counts unless the node has
  /// the ffjy flag and its children produced an extent. Returns (bottom, top).
  /// </summary>
  public static Tuple<float?, float?> GetExtentRange(
    IPropertySet node,
    List<IPropertySet> outOfFlow,
    float baseline)
  {
    Tuple<float?, float?> extents = FlowLayout2.CollectLineExtents(node, outOfFlow, (CssValue) baseline);
    float? bottom = extents.Item1;
    float? top = extents.Item2;
    float? nodeOffset = node.__n01add2a0381bbdf4813258ed();
    float start = nodeOffset.HasValue ? baseline - nodeOffset.GetValueOrDefault() : 0.0f;
    CssValue end = (CssValue) start + node.Velocity2();
    if (!node.Vector2Value().HasFlag(ElementNode5.StyleKeys.ffjy) || !top.HasValue && !bottom.HasValue)
    {
      if (!top.HasValue || start < top.GetValueOrDefault())
        top = new float?(start);
      if (!bottom.HasValue || end > (CssValue) bottom.GetValueOrDefault())
        bottom = new float?((float) end);
    }
    return new Tuple<float?, float?>(bottom, top);
  }

  /// <summary>
  /// Shifts a node vertically by delta. A CommentWrapper's children move with it only when its dxyy
  /// is 6 or 7. Any other node is translated along with its content.
  /// </summary>
  public static void OffsetNode(IPropertySet node, float delta)
  {
    if (node is CommentWrapper)
    {
      node.Vertical(node.__nd5cdef89743329e16fdd38af() + (CssValue) delta);
      if (!node.Style().dxyy().IsInteger(6) && !node.Style().dxyy().IsInteger(7))
        return;
      foreach (IPropertySet child in node.Extent())
        FlowLayout2.OffsetNode(child, delta);
    }
    else
      node.Translate(0.0f, delta);
  }

  /// <summary>
  /// Finds where content at path can legally resume and returns that path plus a flag telling
  /// whether this node still has content. (null, false) means the index is at or past the end.
  /// </summary>
  public static Tuple<TreeNode7, bool> FindBreakPath(IPropertySet node, TreeNode7 path)
  {
    if (node is IStyleSettings)
    {
      int index = path.HasChildren() ? Enumerable.First<TreeNode7>(path.GetChildren()).GetLevel() : 0;
      AlignMode mode = node.Style().dyac();
      IStyleSettings text = (IStyleSettings) node;
      int count = text.GetTabStops().Count;
      if (index == count)
        return new Tuple<TreeNode7, bool>((TreeNode7) null, false);
      // In collapsing modes, segments with code 32 are skipped. For example, two such segments
      // before other text starting at index 0 give index 2. An index of 0 gives (null, true).
      if (mode == AlignMode.Normal || mode == AlignMode.PreLine || mode == AlignMode.PreWrap)
      {
        while (index < count && text.GetTabStops()[index].GetCode() == 32)
          ++index;
      }
      return index <= 0 ? Tuple.Create<TreeNode7, bool>((TreeNode7) null, true) : Tuple.Create<TreeNode7, bool>(new TreeNode7(path.GetLevel(), new TreeNode7(index)), true);
    }
    if (node is IRangeSettings || node is CommentWrapper)
    {
      if (node.Extent().Count == 0)
        return new Tuple<TreeNode7, bool>((TreeNode7) null, true);
      if (path == null)
        path = new TreeNode7(0);
      // A path with more than one child is returned unchanged. Otherwise the method recurses into
      // the indexed child. If that child is exhausted, it moves to the next sibling with a fresh
      // path, and any result is wrapped under this node's level.
      if (path.HasChildren() && SequenceHelpers.Count<TreeNode7>(path.GetChildren()) > 1)
        return new Tuple<TreeNode7, bool>(path, true);
      TreeNode7 childPath = path.HasChildren() ? Enumerable.First<TreeNode7>(path.GetChildren()) : new TreeNode7(0);
      int index = childPath.GetLevel();
      if (index >= node.Extent().Count)
        return new Tuple<TreeNode7, bool>((TreeNode7) null, false);
      Tuple<TreeNode7, bool> tuple = FlowLayout2.FindBreakPath(node.Extent()[index], childPath);
      if (!tuple.Item2)
      {
        if (++index >= node.Extent().Count)
          return new Tuple<TreeNode7, bool>((TreeNode7) null, false);
        tuple = FlowLayout2.FindBreakPath(node.Extent()[index], new TreeNode7(index));
      }
      if (tuple.Item1 != null)
        return new Tuple<TreeNode7, bool>(new TreeNode7(path.GetLevel(), tuple.Item1), true);
    }
    return new Tuple<TreeNode7, bool>(path, true);
  }

  /// <summary>
  /// Returns false if any non-wrapper child is selected. It also returns false if a nested
  /// CommentWrapper, at any depth, has any of twelve style values that is a percentage and is not
  /// CssValue.Initial. Otherwise it returns true.
  /// </summary>
  public static bool HasNoExplicitPosition(IPropertySet node)
  {
    foreach (IPropertySet child in node.Extent())
    {
      if (!(child is CommentWrapper))
      {
        if (child.IsSelected())
          return false;
        continue;
      }
      if (!FlowLayout2.HasNoExplicitPosition(child))
        return false;
      if (child.Style().dybq().IsPercent() && child.Style().dybq() != CssValue.Initial
        || child.Style().dybw().IsPercent() && child.Style().dybw() != CssValue.Initial
        || child.Style().dybs().IsPercent() && child.Style().dybs() != CssValue.Initial
        || child.Style().dybu().IsPercent() && child.Style().dybu() != CssValue.Initial
        || child.Style().dyaw().IsPercent() && child.Style().dyaw() != CssValue.Initial
        || child.Style().dyau().IsPercent() && child.Style().dyau() != CssValue.Initial
        || child.Style().dyay().IsPercent() && child.Style().dyay() != CssValue.Initial
        || child.Style().dyas().IsPercent() && child.Style().dyas() != CssValue.Initial
        || child.Style().dyby().IsPercent() && child.Style().dyby() != CssValue.Initial
        || child.Style().dyce().IsPercent() && child.Style().dyce() != CssValue.Initial
        || child.Style().dyca().IsPercent() && child.Style().dyca() != CssValue.Initial
        || child.Style().dycc().IsPercent() && child.Style().dycc() != CssValue.Initial)
        return false;
    }
    return true;
  }

  /// <summary>
  /// Removes trailing segments equal to ' ' from the last text leaf under a chain of last children.
  /// The text shrinks or is removed, and each container on the chain is narrowed by the same width
  /// and realigned.
  /// </summary>
  public static void ApplyTrailingText(TextLayoutEngine3 context, IPropertySet node, List<LoadOptions3> segments)
  {
    List<IPropertySet> chain = new List<IPropertySet>();
    // Insert(0) leaves the innermost container, the one holding the text, at chain[0]. An empty
    // container ends the method without changes.
    for (; node is IRangeSettings || node is CommentWrapper; node = node.Extent()[node.Extent().Count - 1])
    {
      chain.Insert(0, node);
      if (node.Extent().Count == 0)
        return;
    }
    IStyleSettings text = node as IStyleSettings;
    if (text == null)
      return;
    List<TextSegment8> trimmed = TextSegment8.TrimTrailing(Enumerable.ToList<TextSegment8>((IEnumerable<TextSegment8>) text.GetTabStops()), ' ');
    CssValue removed;
    // Partial trim: the stops and title are updated, then the text is re-measured through
    // SplitTextRun with zero width. For example, a width of 50 becoming 44 removes 6. If every
    // segment was trimmed, the text is taken out of its container and its full width is removed.
    if (Enumerable.Any<TextSegment8>((IEnumerable<TextSegment8>) trimmed))
    {
      if (trimmed.Count == text.GetTabStops().Count)
        return;
      text.SetTabStops(trimmed);
      text.SetTitle(TreeTextExtensions.FlattenToString(trimmed));
      IStyleSettings relaid = FlowLayout2.SplitTextRun(context, text, CssValue.Zero, 0, true).Item1;
      removed = node.Front() - relaid.Front();
      node.Front(relaid.Front());
    }
    else
    {
      chain[0].Extent().Remove(text);
      removed = node.Front();
    }
    foreach (IPropertySet container in chain)
    {
      container.Front((CssValue) (float) (container.Front() - removed));
      FlowLayout2.RealignSegments(container, context, segments);
    }
  }

  /// <summary>
  /// Returns the horizontal offset that aligns a line within the available width. Start and End map
  /// to Left or Right by direction, and a justified last line is aligned to the start side. Left,
  /// Auto and Inherit give 0.
  /// </summary>
  public static float ResolveAutoWidth(TextLayoutEngine3 context, IPropertySet node, CssValue available, bool justifyLast)
  {
    Alignment8 align = node.Style().dxzu();
    bool collapses = node.Style().dyac() == AlignMode.Normal || node.Style().dyac() == AlignMode.PreLine || node.Style().dyac() == AlignMode.PreWrap;
    if (align == Alignment8.Start)
      align = node.Style().dyaa() == Alignment7.Rtl ? Alignment8.Right : Alignment8.Left;
    else if (align == Alignment8.End)
      align = node.Style().dyaa() == Alignment7.Rtl ? Alignment8.Left : Alignment8.Right;
    if (align == Alignment8.Justify & justifyLast)
      align = node.Style().dyaa() == Alignment7.Rtl ? Alignment8.Right : Alignment8.Left;
    switch (align)
    {
      case Alignment8.Left:
      case Alignment8.Auto:
      case Alignment8.Inherit:
        return 0.0f;
      default:
        // Free space is never negative and is 0 when available is Initial. Justify spreads it
        // inside the line in collapsing white-space modes and returns 0. Center halves it. For
        // example, 300 available with a width of 200 gives 100 for Right and 50 for Center.
        float space = available == CssValue.Initial ? 0.0f : Math.Max(0.0f, (float) (available - node.Front()));
        if (align == Alignment8.Justify)
        {
          if (collapses)
            FlowLayout2.DistributeSpace(context, node, space);
          return 0.0f;
        }
        if (align == Alignment8.Center)
          space /= 2f;
        return space;
    }
  }

  /// <summary>
  /// Aligns a line using the dxzw value. Justify spreads the free space in collapsing modes and
  /// returns 0. Every other value is handled by ResolveAutoWidth with the last-line rule on.
  /// </summary>
  public static float ResolveAutoHeight(TextLayoutEngine3 context, IPropertySet node, CssValue available)
  {
    AlignmentInfo lastAlign = node.Style().dxzw();
    bool collapses = node.Style().dyac() == AlignMode.Normal || node.Style().dyac() == AlignMode.PreLine || node.Style().dyac() == AlignMode.PreWrap;
    float space = available != CssValue.Initial ? Math.Max(0.0f, (float) (available - node.Front())) : 0.0f;
    if (lastAlign == AlignmentInfo.Justify)
    {
      if (collapses)
        FlowLayout2.DistributeSpace(context, node, space);
      return 0.0f;
    }
    return FlowLayout2.ResolveAutoWidth(context, node, available, true);
  }

  /// <summary>
  /// Spreads extra width over stretch slots when there are any, otherwise over separators. For
  /// example, 30 over 3 slots adds 10 per slot. Zero or negative space, or no slot of either kind,
  /// changes nothing.
  /// </summary>
  public static void DistributeSpace(TextLayoutEngine3 context, IPropertySet node, float space)
  {
    if ((double) space <= 0.0)
      return;
    int slots = FlowLayout2.CountStretchSlots(node);
    if (slots > 0)
    {
      FlowLayout2.GrowDescendantsAlt(context, node, space / (float) slots, 0.0f);
    }
    else
    {
      int separators = FlowLayout2.CountSeparators(node);
      if (separators <= 0)
        return;
      FlowLayout2.GrowDescendants(context, node, space / (float) separators, 0.0f);
    }
  }

  /// <summary>
  /// Counts each run of blank segments that follows a segment with positive ScaleX. For example,
  /// word, blank, blank, word, blank counts 2. Containers sum this over their selected children,
  /// and other nodes count 0.
  /// </summary>
  public static int CountStretchSlots(IPropertySet node)
  {
    if (node is IStyleSettings)
    {
      int count = 0;
      bool afterWord = false;
      foreach (TextSegment8 segment in ((IStyleSettings) node).GetTabStops())
      {
        if (segment.IsBlank())
        {
          if (afterWord)
          {
            ++count;
            afterWord = false;
          }
        }
        else if ((double) segment.GetScaleX() > 0.0)
          afterWord = true;
      }
      return count;
    }
    return node is IRangeSettings || node is CommentWrapper ? Enumerable.Sum<IPropertySet>(Enumerable.Where<IPropertySet>((IEnumerable<IPropertySet>) node.Extent(), (Func<IPropertySet, bool>) (child => child.IsSelected())), new Func<IPropertySet, int>(FlowLayout2.CountStretchSlots)) : 0;
  }

  /// <summary>
  /// Adds step at each separator and returns the running shift. Each text is moved by the shift
  /// from earlier content, then re-broken with unbounded width so its width includes the new
  /// indent. Containers move, recurse over their selected children and widen by what their children
  /// added. For example, with step 5 and texts holding 2 then 1 separators, the second text moves
  /// by 10 and the container widens by 15.
  /// </summary>
  public static float GrowDescendants(TextLayoutEngine3 context, IPropertySet node, float step, float offset)
  {
    if (node is IStyleSettings)
    {
      IStyleSettings text = node as IStyleSettings;
      // The indent is set even when the text has no separators and returns early.
      text.SetIndent(step);
      node.Horizontal(node.Horizontal() + (CssValue) offset);
      int count = FlowLayout2.CountSeparators(node);
      if (count == 0)
        return offset;
      TextLayoutInfo info = LineBreaker2.BreakLines(Enumerable.ToList<TextSegment8>((IEnumerable<TextSegment8>) text.GetTabStops()), node.Style(), context, CssValue.PositiveInfinity, text.__nfac507523f9703e653c6af0f(), text.GetIndent());
      node.Front((CssValue) info.GetWidth());
      text.SetAlignment(info.GetFont());
      text.SetTabStops(info.GetRuns());
      offset += step * (float) count;
      return offset;
    }
    if (!(node is IRangeSettings) && !(node is CommentWrapper))
    {
      node.Translate(offset, 0.0f);
      return offset;
    }
    node.Horizontal(node.Horizontal() + (CssValue) offset);
    float startOffset = offset;
    foreach (IPropertySet child in node.Extent())
    {
      if (child.IsSelected())
        offset = FlowLayout2.GrowDescendants(context, child, step, offset);
    }
    node.Front(node.Front() + (CssValue) offset - (CssValue) startOffset);
    return offset;
  }

  /// <summary>
  /// Same walk as GrowDescendants, but counts stretch slots and sets line spacing instead of
  /// indent. A text with no slots is only moved.
  /// </summary>
  public static float GrowDescendantsAlt(TextLayoutEngine3 context, IPropertySet node, float step, float offset)
  {
    if (node is IStyleSettings)
    {
      IStyleSettings text = node as IStyleSettings;
      text.Horizontal(node.Horizontal() + (CssValue) offset);
      int count = FlowLayout2.CountStretchSlots(node);
      if (count == 0)
        return offset;
      text.SetLineSpacing(step);
      TextLayoutInfo info = LineBreaker2.BreakLines(Enumerable.ToList<TextSegment8>((IEnumerable<TextSegment8>) text.GetTabStops()), node.Style(), context, CssValue.PositiveInfinity, text.__nfac507523f9703e653c6af0f(), text.GetIndent());
      node.Front((CssValue) info.GetWidth());
      text.SetAlignment(info.GetFont());
      text.SetTabStops(info.GetRuns());
      offset += step * (float) count;
      return offset;
    }
    if (!(node is IRangeSettings) && !(node is CommentWrapper))
    {
      node.Translate(offset, 0.0f);
      return offset;
    }
    node.Horizontal(node.Horizontal() + (CssValue) offset);
    float startOffset = offset;
    foreach (IPropertySet child in node.Extent())
    {
      if (child.IsSelected())
        offset = FlowLayout2.GrowDescendantsAlt(context, child, step, offset);
    }
    node.Front(node.Front() + (CssValue) offset - (CssValue) startOffset);
    return offset;
  }

  /// <summary>
  /// Counts IsBoundary transitions between each segment and the last one that had positive ScaleX.
  /// Containers sum this over their selected children, and other nodes count 0.
  /// </summary>
  public static int CountSeparators(IPropertySet node)
  {
    if (node is IStyleSettings)
    {
      IStyleSettings text = (IStyleSettings) node;
      int count = 0;
      TextSegment8 previous = (TextSegment8) null;
      foreach (TextSegment8 segment in text.GetTabStops())
      {
        if (previous != null && TextSegment8.IsBoundary(previous, segment))
          ++count;
        if ((double) segment.GetScaleX() > 0.0)
          previous = segment;
      }
      return count;
    }
    if (!(node is IRangeSettings) && !(node is CommentWrapper))
      return 0;
    int total = 0;
    foreach (IPropertySet child in node.Extent())
    {
      if (child.IsSelected())
        total += FlowLayout2.CountSeparators(child);
    }
    return total;
  }

  /// <summary>
  /// Lays out the printable's Next() node through its matrix and zeroes its unresolved margins. The
  /// result is sized with the context's spacing and then clamped to the viewport.
  /// </summary>
  public static Tuple<IPropertySet, TreeNode7> LayoutInlineBlock(
    TextLayoutEngine3 context,
    IPrintable printable,
    TreeNode7 path,
    float available,
    bool keepTogether,
    IPropertySet anchor,
    List<SpriteDecorator> leftFloats,
    List<SpriteDecorator> rightFloats,
    List<SpriteDecorator> otherFloats)
  {
    IPrintable inner = (IPrintable) printable.Next();
    inner.GetMatrix().__n19cf53fd682c5ab1dd124781(context, inner, path, available, anchor, keepTogether, leftFloats, rightFloats, otherFloats);
    ValueRecord3 margins = inner.Tint();
    if (margins.Value03.IsInherit())
      margins.Value03 = (CssValue) 0;
    if (margins.dcof.IsInherit())
      margins.dcof = (CssValue) 0;
    if (margins.dcog.IsInherit())
      margins.dcog = (CssValue) 0;
    if (margins.dcoi.IsInherit())
      margins.dcoi = (CssValue) 0;
    inner.Tint(margins);
    FlowLayout2.ArrangeInline(inner, context.GetSpacing(), anchor);
    return LayoutArranger2.ClampToViewport(context, inner, available, path, anchor, keepTogether);
  }

  public static void ArrangeInline(IPrintable node, FloatPair4 size, IPropertySet parent)
  {
    // When dxxp and dxxr are both unresolved and the matrix has a dmvo value, the size is derived
    // from width and ratio and then fitted into the min/max box. Otherwise intrinsic width and
    // height are applied directly.
    if (node.Style().dxxp().IsInherit() && node.Style().dxxr().IsInherit() && node.GetMatrix().dmvo().HasValue)
    {
      FlowLayout2.ApplyFlexSize((IPropertySet) node, size, parent);
      FlowLayout2.ClampSize((IPropertySet) node, size);
      FlowLayout2.AlignInBox(node);
    }
    else
    {
      FlowLayout2.ApplyIntrinsicWidth(node, size, parent);
      FlowLayout2.ApplyIntrinsicHeight(node, size);
    }
  }

  /// <summary>
  /// Fits width and height within their min/max limits while keeping the aspect ratio where one
  /// axis alone violates a limit. Maximums are raised to at least the minimums, so minimums win.
  /// Each axis is coded 0 if within limits, 1 if above the maximum and 2 if below the minimum.
  /// </summary>
  public static void AlignInBox(IPropertySet node)
  {
    CssValue width = node.Front();
    CssValue height = node.Host();
    CssValue minWidth = node.Limit();
    CssValue minHeight = node.__nbb0cffffe73b26ea20d8749a();
    CssValue maxWidth = CssValue.Max(minWidth, node.Spacing());
    CssValue maxHeight = CssValue.Max(minHeight, node.__n78bfed7d865905c703cde4c5());
    Tuple<int, int> state = Tuple.Create<int, int>(width < minWidth ? 2 : (width > maxWidth ? 1 : 0), height < minHeight ? 2 : (height > maxHeight ? 1 : 0));
    // A dimension equal to CssValue.Initial becomes 1e-6 so the ratio divisions below stay
    // defined. The axis codes were already taken from the original values.
    if (width == CssValue.Initial)
      width = (CssValue) 1E-06f;
    if (height == CssValue.Initial)
      height = (CssValue) 1E-06f;
    // Width alone too large: width is set to the maximum and height is scaled with it. For
    // example, 400×200 with a maximum width of 200 becomes 200×100, kept at least at the minimum
    // height.
    if (state.Equals((object) Tuple.Create<int, int>(1, 0)))
    {
      node.Front(maxWidth);
      node.Host(CssValue.Max(maxWidth * height / width, minHeight));
    }
    else if (state.Equals((object) Tuple.Create<int, int>(2, 0)))
    {
      node.Front(minWidth);
      node.Host(CssValue.Min(minWidth * height / width, maxHeight));
    }
    else if (state.Equals((object) Tuple.Create<int, int>(0, 1)))
    {
      node.Front(CssValue.Max(maxHeight * width / height, (CssValue) (float) minWidth));
      node.Host(maxHeight);
    }
    else if (state.Equals((object) Tuple.Create<int, int>(0, 2)))
    {
      node.Front(CssValue.Min(minHeight * width / height, maxWidth));
      node.Host(minHeight);
    }
    else if (state.Equals((object) Tuple.Create<int, int>(1, 1)))
    {
      // Both too large: the axis needing the stronger reduction governs. For example,
      // maxWidth/width of 0.5 against maxHeight/height of 0.8 sets the width to its maximum.
      if (maxWidth / width <= maxHeight / height)
      {
        node.Front(maxWidth);
        node.Host(CssValue.Max(minHeight, maxWidth * height / width));
      }
      else
      {
        node.Front(CssValue.Max(minWidth, maxHeight * width / height));
        node.Host(maxHeight);
      }
    }
    else if (state.Equals((object) Tuple.Create<int, int>(2, 2)))
    {
      // Both too small: when the width needs the smaller scale-up, the height governs and is set
      // to its minimum, with the width scaled and capped at its maximum. Otherwise the width is
      // set to its minimum.
      if (minWidth / width <= minHeight / height)
      {
        node.Front(CssValue.Min(maxWidth, minHeight * width / height));
        node.Host(minHeight);
      }
      else
      {
        node.Front(minWidth);
        node.Host(CssValue.Min(maxHeight, minWidth * height / width));
      }
    }
    else if (state.Equals((object) Tuple.Create<int, int>(2, 1)))
    {
      node.Front(minWidth);
      node.Host(maxHeight);
    }
    else
    {
      if (!state.Equals((object) Tuple.Create<int, int>(1, 2)))
        return;
      node.Front(maxWidth);
      node.Host(minHeight);
    }
  }

  /// <summary>
  /// Lays out a block-like page source as one inline item. Unresolved margins are zeroed, the box
  /// is placed at the cursor, and its children are arranged within the available height less the
  /// node's offset. A continuation path, when one is returned, is always marked final.
  /// </summary>
  public static Tuple<IPropertySet, TreeNode7> LayoutWithBreak(
    TextLayoutEngine3 context,
    IPropertySet node,
    CssValue cursor,
    float available,
    TreeNode7 path,
    IPropertySet anchor,
    bool keepTogether,
    List<SpriteDecorator> leftFloats,
    List<SpriteDecorator> rightFloats,
    List<SpriteDecorator> otherFloats)
  {
    FilterLengthExtensions.ApplyNodeBounds(node, anchor);
    ValueRecord3 margins = node.Tint();
    if (margins.dcof.IsInherit())
      margins.dcof = (CssValue) 0;
    if (margins.dcog.IsInherit())
      margins.dcog = (CssValue) 0;
    if (margins.Value03.IsInherit())
      margins.Value03 = (CssValue) 0;
    if (margins.dcoi.IsInherit())
      margins.dcoi = (CssValue) 0;
    node.Tint(margins);
    FlowLayout2.ResolveBoxWidth(node, context, anchor);
    node.Horizontal(cursor);
    available -= (float) node.__nd5cdef89743329e16fdd38af();
    node.Vertical((CssValue) 0);
    // The float counts are noted so that only floats added by this call are re-parented below.
    int leftCount = leftFloats.Count;
    int rightCount = rightFloats.Count;
    RenderContext3 arranged = LayoutArranger2.ArrangeChildren(context, (IContentWriter) node, (CssValue) available, path, keepTogether, leftFloats, rightFloats, otherFloats);
    IPropertySet result = arranged.Host();
    TreeNode7 next = arranged.Context();
    NodeLayout.LayoutSiblings(result);
    // When nothing could be arranged, an empty zero-height fragment flagged ffkb is returned with
    // a hidden continuation at the same level. LayoutContainer treats that flag on a final break
    // as a forced break.
    if (result == null)
    {
      result = ((IContentWriter) node).Open(new ElementNode5.ChildList());
      result.Host((CssValue) 0);
      result.Vector2Value().SetFlag(ElementNode5.StyleKeys.ffkb);
      next = new TreeNode7(path.GetLevel());
      next.SetIsHidden(true);
    }
    if (next != null)
      next.SetIsFinal(true);
    result.Opacity(FlowLayout2.ComputeOuterHeight(result));
    // For looping results, the floats added here are attached to the result. For example, a left
    // list growing from 2 to 4 re-parents entries 2 and 3.
    if (result.IsLooping())
    {
      for (int index = leftCount; index < leftFloats.Count; ++index)
        leftFloats[index].Parent(result);
      for (int index = rightCount; index < rightFloats.Count; ++index)
        rightFloats[index].Parent(result);
    }
    return Tuple.Create<IPropertySet, TreeNode7>(result, next);
  }

  /// <summary>
  /// Shorthand for ApplyRelativeOffsetCore with the flag false.
  /// </summary>
  public static IPropertySet ApplyRelativeOffset(IPropertySet node, TextLayoutEngine3 context, IPropertySet parent) => FlowLayout2.ApplyRelativeOffsetCore(node, context, parent, false);

  /// <summary>
  /// Sets an unresolved width to the clamped content size against the parent's width, minus the
  /// four inset values and both margins. For example, 300 less insets of 20 and margins of 10 and
  /// 10 gives 260.
  /// </summary>
  public static IPropertySet ApplyRelativeOffsetCore(IPropertySet node, TextLayoutEngine3 context, IPropertySet parent, bool flag)
  {
    if (node.Front().IsInherit())
    {
      CssValue marginStart = node.Acceleration();
      CssValue marginEnd = node.Friction();
      CssValue span = node.Span();
      CssValue cursorInset = node.Cursor();
      CssValue size = node.Size();
      CssValue trailing = node.__ncca1738c094a2355be93320d();
      CssValue insets = span + cursorInset + size + trailing;
      node.Front((CssValue) LayoutCalculator.ClampContentSize(context, node, (float) parent.Front(), true) - (insets + marginStart + marginEnd));
    }
    return node;
  }

  public static float? ComputeOuterHeight(IPropertySet node)
  {
    // When dxyw and dxyx are both set, a non-zero extent found among LineBox descendants is used.
    // Otherwise the value is the node's __nd5cdef89743329e16fdd38af plus Velocity2().
    if (node.Style().dxyw() && node.Style().dxyx())
    {
      float? extent = LineLayout.FindExtent(node, (IEnumerable<NodeKind8>) new NodeKind8[1]
      {
        NodeKind8.LineBox
      }, true);
      if (extent.HasValue && (double) extent.Value != 0.0)
        return extent;
    }
    return new float?((float) (node.__nd5cdef89743329e16fdd38af() + node.Velocity2()));
  }

  /// <summary>
  /// Measures without a cache.
  /// </summary>
  public static Tuple<float, float, float> MeasureFontMetrics(NodeOptions options) => FlowLayout2.MeasureFontMetricsCached(options, (TextLayoutEngine3) null);

  /// <summary>
  /// Returns (line height, spacing, content height) for a style by laying out one shape with
  /// unbounded width. Results are cached in the engine's KeyMetrics under a key built from eight
  /// style values, and there is no caching when the engine is null. A font size of CssValue.Initial
  /// gives three zeros.
  /// </summary>
  public static Tuple<float, float, float> MeasureFontMetricsCached(NodeOptions options, TextLayoutEngine3 engine)
  {
    if (options.dxxl() == CssValue.Initial)
      return Tuple.Create<float, float, float>(0.0f, 0.0f, 0.0f);
    TextLayoutEngine3.LayoutKey key = TextLayoutEngine3.LayoutKey.Create(options.dxxl(), options.dyge(), options.dyew(), options.dygc(), options.dygg(), options.dygm(), options.dygk(), options.dydd());
    Tuple<float, float, float> metrics;
    if (engine != null && engine.KeyMetrics.TryGetValue(key, out metrics))
      return metrics;
    LineBreaker2.LineBuilder builder = new LineBreaker2.LineBuilder(engine, options, true, false);
    ShapeFactory2 factory = new ShapeFactory2();
    builder.SetItems(new List<TextSegment8>()
    {
      factory.CreateShape(0.0f, 0.0f, 0, 65, options.dykg(65))
    });
    builder.SetAlignment(CssValue.PositiveInfinity);
    IEnumerator<LayoutMetrics3> lines = builder.GetResults().GetEnumerator();
    lines.MoveNext();
    TextLayoutInfo info = LineBreaker2.CreateResult(lines.Current, builder, new int?());
    float height = info.GetHeight();
    float spacing = info.GetSpacing();
    // When dydd is integer 2, the measured height is also the line height. Otherwise the explicit
    // line height adds half its difference from the measured height to the spacing. For example, a
    // line height of 20, a measured height of 14 and spacing 11 give (20, 14, 14).
    if (options.dydd().IsInteger(2))
    {
      Tuple<float, float, float> result1 = Tuple.Create<float, float, float>(height, spacing, height);
      if (engine != null)
        engine.KeyMetrics[key] = result1;
      return result1;
    }
    CssValue lineHeight = options.dydd();
    Tuple<float, float, float> result2 = Tuple.Create<float, float, float>((float) lineHeight, spacing + ((float) lineHeight - height) / 2f, height);
    if (engine != null)
      engine.KeyMetrics[key] = result2;
    return result2;
  }

  /// <summary>
  /// Builds a list in which every segment that IsBoundary marks against the last positive-ScaleX
  /// segment is replaced by a new segment whose key width is increased by extra. Other segments
  /// keep their original entries.
  /// </summary>
  private static List<TextSegment8> AddWordSpacing(IStyleSettings text, float extra)
  {
    TextSegment8 previous = (TextSegment8) null;
    List<TextSegment8> result = new List<TextSegment8>();
    foreach (TextSegment8 segment in text.GetTabStops())
    {
      if (TextSegment8.IsBoundary(previous, segment))
      {
        CellKey2 key = segment.apdl();
        key.width += extra;
        result.Add(new TextSegment8(key));
      }
      else
      {
        result.Add(segment);
      }
      if ((double) segment.GetScaleX() > 0.0)
        previous = segment;
    }
    return result;
  }
}
