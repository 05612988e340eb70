/*
 * Reorganises the blocks of a PageLayout2 into ShapeGroup paragraphs. NormalizeLayout drives the
 * pass. When export optimisation is on, it first gathers aligned items into new groups and
 * repeatedly merges fragments. It then always breaks apart two-line groups whose inner gap is
 * large next to their neighbours, and wraps loose items in groups. After optional further cleanup
 * rounds, it moves text blocks out of one-line groups into a close multi-line group, but only when
 * the alignment and indent modes are both zero and formatting is not preserved. FindNextGroup and
 * FindNextTextBlock are cursor scanners that advance ref indices through nested lines.
 */
using System;
using System.Drawing;
#nullable disable

internal sealed class LayoutHelper2
{
  internal static void ApplyDefaultSpacing(PageLayout2 paragraphs)
  {
    // The tolerance comes from the current AppContext, whereas ApplySpacing derives its value from
    // the layout's own total.
    ScriptAligner.AlignUntilStable(paragraphs, AppContext.GetCurrent().GetSpacingTolerance());
  }

  internal static void ApplySpacing(PageLayout2 paragraphs)
  {
    if (paragraphs == null)
      return;
    float spacing = (float) paragraphs.GetTotal();
    ScriptAligner.AlignUntilStable(paragraphs, spacing);
  }

  internal static void WrapContent(PageLayout2 paragraphs)
  {
    BlockMerger merger = new BlockMerger(paragraphs);
    // The merged results are appended to the same layout before PathSimplifier runs, so the
    // simplification also covers them.
    paragraphs.AppendFrom(merger.GetResults());
    PathSimplifier.SimplifyPath(paragraphs);
  }

  internal static void NormalizeLayout(PageLayout2 layout)
  {
    ExportOptions2 options = AppContext.GetCurrent().GetExportOptions();
    if (options.IsOptimizationEnabled())
    {
      LayoutHelper2.SplitMultiLineGroups(layout);
      // Each round stops the loop early when MergeFragments reports no change. The loop is capped
      // at GetMergeLimit rounds, and Compact runs only after a round that merged.
      for (int index = 0; index < ShapeSimplifier.GetMergeLimit(); ++index)
      {
        if (!ShapeSimplifier.MergeFragments(layout))
          break;
        layout.Compact();
      }
    }
    LayoutHelper2.MergeAdjacentGroups(layout);
    LayoutHelper2.WrapLooseItemsInGroups(layout);
    if (options.IsOptimizationEnabled())
    {
      for (int num = 0; num < ShapeSimplifier.GetMergeLimit(); ++num)
      {
        // Both calls run every round because | does not short-circuit; the loop ends once neither
        // reports a change.
        bool flag = false | ShapeSimplifier.CleanupShapes(layout) | ShapeSimplifier.MergeFragments(layout);
        if (!flag)
          break;
      }
    }
    if ((int) options.GetAlignmentMode() == 0 && (int) options.GetIndentMode() == 0 && !options.PreservesFormatting())
      LayoutHelper2.MergeSingleLineBlocks(layout);
  }

  private static ShapeGroup FindNextGroup(
    PageLayout2 paragraphs,
    ref int paragraphIndex,
    ref int lineIndex)
  {
    if (paragraphIndex >= paragraphs.GetCount())
      return null;
    // A line cursor past the current paragraph's elements rolls over to the next paragraph's
    // start, so callers can simply increment lineIndex after each hit.
    if (lineIndex >= paragraphs[paragraphIndex].CountElements())
    {
      ++paragraphIndex;
      lineIndex = 0;
    }
    for (int index1 = paragraphIndex; index1 < paragraphs.GetCount(); ++index1)
    {
      TextLineGroup line = paragraphs[index1];
      // Only the starting paragraph resumes from lineIndex, and later paragraphs are scanned from
      // element 0. On a hit both ref indices are set to the found position.
      for (int index2 = index1 == paragraphIndex ? lineIndex : 0; index2 < line.CountElements(); ++index2)
      {
        if (line[index2] is ShapeGroup shapeGroup)
        {
          paragraphIndex = index1;
          lineIndex = index2;
          return shapeGroup;
        }
      }
    }
    return null;
  }

  private static ScriptTextBlock FindNextTextBlock(
    ShapeGroup paragraph,
    ref int lineIndex,
    ref int elementIndex)
  {
    // Uses the same cursor protocol as FindNextGroup, applied to the lines of one ShapeGroup.
    if (lineIndex >= paragraph.GetCount())
      return null;
    if (elementIndex >= paragraph[lineIndex].CountElements())
    {
      ++lineIndex;
      elementIndex = 0;
    }
    for (int index1 = lineIndex; index1 < paragraph.GetCount(); ++index1)
    {
      TextLineGroup line = paragraph[index1];
      for (int index2 = elementIndex; index2 < line.CountElements(); ++index2)
      {
        if (line[index2] is ScriptTextBlock textBlock)
        {
          lineIndex = index1;
          elementIndex = index2;
          return textBlock;
        }
      }
    }
    return null;
  }

  private static void MergeSingleLineBlocks(PageLayout2 paragraphs)
  {
    if (paragraphs == null)
      return;
    int paragraphIndex = 0;
    int lineIndex1 = 0;
    ShapeGroup paragraph;
    while ((paragraph = LayoutHelper2.FindNextGroup(paragraphs, ref paragraphIndex, ref lineIndex1)) != null)
    {
      // Only groups holding a single line can give up their text blocks.
      if (paragraph.GetCount() == 1)
      {
        int lineIndex2 = 0;
        int elementIndex1 = 0;
        ScriptTextBlock textBlock;
        while (lineIndex2 == 0 && (textBlock = LayoutHelper2.FindNextTextBlock(paragraph, ref lineIndex2, ref elementIndex1)) != null)
        {
          // The search for a receiving group starts at the paragraph after the donor.
          int lineIndex3 = paragraphIndex + 1;
          int elementIndex2 = 0;
          ShapeGroup nextGroup;
          while ((nextGroup = LayoutHelper2.FindNextGroup(paragraphs, ref lineIndex3, ref elementIndex2)) != null)
          {
            RectangleF groupBounds = nextGroup.GetBounds2();
            float gap = groupBounds.Top - textBlock.GetBounds2().Bottom;
            // Groups are visited in order, and the search stops at the first group whose top is
            // more than one block height past the block's bottom. For example, a block of height
            // 12 ending at 100 stops at a group with its top at 113.
            if (gap > textBlock.GetBounds2().Height)
              break;
            // The receiver must hold more than one line and may overlap the block by less than
            // half the block's height.
            if (nextGroup.GetCount() > 1 && gap > -textBlock.GetBounds2().Height / 2f)
            {
              // The block's left edge must fall between the group's Left and the midpoint of Left
              // and Right. Its width must be at least 0.5 and below 1.2 times the group's width,
              // and its offset to the group's first line must match GetLineOffsets()[0] within
              // 0.5. For example, widths of 60 against 100 give 0.6, which passes.
              if (textBlock.GetBounds2().Left >= nextGroup.GetBounds2().Left
                && textBlock.GetBounds2().Left <= (nextGroup.GetBounds2().Left + nextGroup.GetBounds2().Right) / 2f
                && textBlock.GetBounds2().Width / nextGroup.GetBounds2().Width >= 0.5f
                && textBlock.GetBounds2().Width / nextGroup.GetBounds2().Width < 1.2f
                && Math.Abs(nextGroup.GetLineOffsets()[0] - (nextGroup[0].GetOrigin().Y - textBlock.GetOrigin().Y)) <= 0.5)
              {
                // After the move both structures are compacted and the search breaks, so each
                // block joins at most one group.
                nextGroup.AddElement(textBlock);
                nextGroup.Compact();
                paragraph.RemoveElement(textBlock);
                paragraphs.Compact();
                break;
              }
            }
            ++elementIndex2;
          }
          ++elementIndex1;
        }
      }
      ++lineIndex1;
    }
  }

  internal static bool MergeAdjacentGroups(PageLayout2 paragraphs)
  {
    if (paragraphs == null)
      return false;
    // The lines of dissolved groups are collected separately and added to the layout only after
    // the loop finishes.
    PageLayout2 other = new PageLayout2();
    foreach (PositionedItem item in paragraphs)
    {
      ShapeGroup group = item.GetItem() as ShapeGroup;
      bool flag = false;
      if (group != null && group.GetCount() == 2)
      {
        float gap = (float) TextBlockGeometry.VerticalGap((LayoutItem3) group[0], (LayoutItem3) group[1]);
        ElementCollection4 behind = paragraphs.CollectRowBehind(item, gap, 0f);
        // A two-line group is dissolved when its inner gap is more than twice its distance to the
        // row behind, or otherwise to the row ahead. For example, a gap of 10 against a neighbour
        // 4 away gives 2.5, so the group splits.
        flag = !behind.IsEmpty() && gap / behind.GetDistanceTo(group) > 2.0;
        if (!flag)
        {
          ElementCollection4 ahead = paragraphs.CollectRowAhead(item, gap, 0f);
          flag = !ahead.IsEmpty() && gap / ahead.GetDistanceTo(group) > 2.0;
        }
      }
      if (flag)
      {
        foreach (PositionedItem line in group)
          other.AddElement(line.GetItem());
        item.Detach();
      }
    }
    paragraphs.AppendFrom(other);
    // Returns true when any lines were moved out of a group.
    return !other.IsEmptyLayout();
  }

  internal static bool SplitMultiLineGroups(PageLayout2 layout)
  {
    if (layout == null)
      return false;
    bool flag = false;
    PageLayout2 selected = new PageLayout2();
    for (int blockIndex = 0; blockIndex < layout.GetCount(); ++blockIndex)
    {
      TextLineGroup lines = layout[blockIndex];
      ElementCollection4 edges = new ElementCollection4();
      bool ready = false;
      // Scanning starts at each block's second item. Bottom-aligned neighbours of text items
      // accumulate in edges, and the run is flushed into a new group when the TrimUnalignedItems
      // checks report true or the block's last item is reached.
      for (int index = 1; index < lines.GetItemCount(); ++index)
      {
        if (lines[index] is BlockWrapper || lines[index] is ScriptTextBlock)
        {
          // If edges refuses the current item, the collected run is discarded and a new run
          // begins.
          if (!edges.Accepts(layout.ElementAt(blockIndex, index)))
          {
            edges.Clear();
          }
          ready = true;
          // The neighbours-ahead check is skipped for the first scanned item.
          if (index != 1)
            ready &= LayoutHelper2.TrimUnalignedItems(index, blockIndex, edges, layout, true);
          ready &= LayoutHelper2.TrimUnalignedItems(index, blockIndex, edges, layout, false);
          ready |= index == lines.GetItemCount() - 1;
          if (!edges.IsEmpty())
            edges.Add(layout.ElementAt(blockIndex, index));
        }
        if (ready && !edges.IsEmpty())
        {
          LayoutHelper2.FlushSelection(edges, selected, layout);
          edges.Clear();
        }
      }
    }
    // New groups are appended only after every block has been scanned.
    layout.AppendFrom(selected);
    return flag;
  }

  internal static bool TrimUnalignedItems(
    int lineIndex,
    int blockIndex,
    ElementCollection4 edges,
    PageLayout2 layout,
    bool borderInitialStatus)
  {
    if (layout == null)
      return false;
    // borderInitialStatus selects the direction: true searches ahead and false searches behind,
    // both with the same 0 and 1 arguments.
    ElementCollection4 elements = borderInitialStatus
      ? layout.FindNeighborsAhead(layout.ElementAt(blockIndex, lineIndex), 0.0f, 1f)
      : layout.FindNeighborsBehind(layout.ElementAt(blockIndex, lineIndex), 0.0f, 1f);
    // Iterating backwards lets RemoveAt run without skipping the following element.
    for (int index = elements.GetCount() - 1; index >= 0; --index)
    {
      if (elements[index].GetItem() is ShapeGroup && TextBlockGeometry.HasLargeAspectRatio(elements[index].GetItem()))
        elements.RemoveAt(index);
    }
    LayoutItem3 current = layout.ElementAt(blockIndex, lineIndex).GetItem();
    for (int index = elements.GetCount() - 1; index >= 0; --index)
    {
      LayoutItem3 wrappedElement = elements[index].GetItem();
      RectangleF rectangle = current.GetBounds2();
      // Neighbours whose bottom edge differs from the current item's by 3 or more are dropped; for
      // example bottoms of 100 and 102.5 are kept, while 100 and 103 are not.
      if (Math.Abs(rectangle.Bottom - wrappedElement.GetBounds2().Bottom) >= 3f)
        elements.RemoveAt(index);
    }
    return !edges.Add(elements);
  }

  internal static void FlushSelection(ElementCollection4 edges, PageLayout2 selected, PageLayout2 layout)
  {
    if (edges == null || layout == null)
      return;
    ElementCollection4 outerList = layout.SelectWithin(edges.GetBounds());
    if (outerList == null)
      return;
    // What remains are the items inside the run's bounds that are not part of the run. A single
    // wide-aspect ShapeGroup among them cancels the flush and leaves edges as they were.
    outerList.RemoveRange(edges);
    foreach (PositionedItem item in outerList)
    {
      if (item.GetItem() is ShapeGroup && TextBlockGeometry.HasLargeAspectRatio(item.GetItem()))
        return;
    }
    ShapeGroup group = new ShapeGroup();
    foreach (PositionedItem item in edges)
    {
      group.AddElement(item.GetItem());
      // Each item is detached from the layout as it moves, and the new group is placed in selected
      // for the caller to append.
      item.Detach();
    }
    selected.AddElement(group);
  }

  internal static void WrapLooseItemsInGroups(PageLayout2 paragraphs)
  {
    if (paragraphs == null)
      return;
    foreach (PositionedItem pageContent in paragraphs)
    {
      // Anything that is neither a ShapeGroup nor a ContourMarker is replaced in place by a
      // refreshed group holding only that item.
      if (!(pageContent.GetItem() is ShapeGroup))
      {
        if (!(pageContent.GetItem() is ContourMarker))
        {
          ShapeGroup group = new ShapeGroup();
          group.AddElement(pageContent.GetItem());
          group.Refresh();
          pageContent.ReplaceWith(group);
        }
      }
    }
  }
}
