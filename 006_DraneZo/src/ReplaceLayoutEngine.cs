/*
 * Lays out replacement text for a fragment on a PDF page. The constructor gathers the segments
 * around the fragment's first segment into a paragraph chain. ApplyLayout then decides which
 * segments the new text may flow across, derives horizontal bounds and hands everything to
 * TextFitLayout. Paragraph gathering grows a search box around the start segment, then narrows the
 * result to a run of lines and one column using line keys and row groups. Thread-static caches
 * hold table rectangles, cell rectangles per shape collector, segment widths and rectangles, and a
 * paragraph rectangle; the constructor clears them when the document or page number changes.
 */
using System;
using System.Collections.Generic;
using System.Text;
using DraneZo.Text;
using DraneZo;

/// <summary>
/// One engine serves one fragment replacement: construct it (which gathers the chain), then call
/// ApplyLayout once.
/// </summary>
internal sealed class ReplaceLayoutEngine
{
    /// <summary>
    /// Width of the new text. It stands in for the first segment's width in BuildSegmentRects, sets
    /// the right bound in ApplyLayout and widens the first segment in GetLayoutRect.
    /// </summary>
    private double replacementWidth;
    private DraneZo.Text.TextFragment fragment;
    /// <summary>
    /// Anchor segment taken from Segments[1].hmec(); every chain, cell and alignment decision is
    /// made relative to it.
    /// </summary>
    private TextSegment3 firstSegment;
    private DraneZo.Page page;
    /// <summary>
    /// Result of CollectParagraphSegments; empty when the caller supplied a replacement rectangle.
    /// </summary>
    private List<TextSegment3> chainSegments;
    /// <summary>
    /// Every candidate from bluk.bxkx() plus the start segment, in that order; ExtendChain scans it
    /// forward from the start segment's index.
    /// </summary>
    private List<TextSegment3> paragraphSegments;
    /// <summary>
    /// Rectangle per candidate built by BuildSegmentRects, where the start segment's width is the
    /// replacement width rather than its current width.
    /// </summary>
    private Dictionary<TextSegment3, DraneZo.Rectangle> segmentRects;
    /// <summary>
    /// Average line spacing from ComputeLineStep, or 0 when fewer than three distinct lines exist;
    /// ExtendWithNextLine only runs when it is positive.
    /// </summary>
    private double lineStep;

    /// <summary>
    /// The ThreadStatic fields give each thread its own copy that outlives a single engine, so
    /// successive replacements on one page share them until the constructor resets them.
    /// </summary>
    [ThreadStatic]
    private static DraneZo.Rectangle cachedParagraphRect;
    /// <summary>
    /// Page number that tableRects was read from; TryFindTableCell reloads when it differs.
    /// </summary>
    [ThreadStatic]
    private static int tablePageNumber;
    [ThreadStatic]
    private static DraneZo.Rectangle[] tableRects;
    [ThreadStatic]
    private static DraneZo.Document cachedDocument;
    /// <summary>
    /// First width seen per segment on this page (or the replacement width for a replaced segment);
    /// BuildSegmentRects uses the smaller of this and the current width.
    /// </summary>
    [ThreadStatic]
    private static Dictionary<TextSegment3, double> cachedWidths;
    /// <summary>
    /// Copy of the first rectangle built for each segment on this page; GetSegmentRect prefers it
    /// over the current one.
    /// </summary>
    [ThreadStatic]
    private static Dictionary<TextSegment3, DraneZo.Rectangle> cachedSegmentRects;
    /// <summary>
    /// Cell rectangle per shape collector object; RegisterCellRect keeps the first registration for
    /// each collector.
    /// </summary>
    [ThreadStatic]
    private static Dictionary<object, DraneZo.Rectangle> cellRects;
    [ThreadStatic]
    private static int cachedPageNumber;

    /// <summary>
    /// True when the chain is exactly the first segment, which lets TryApplyInPlace lay the text
    /// out without wrapping into neighbours.
    /// </summary>
    private readonly bool isSingleSegment;
    private readonly bool ignoreParagraphs;
    /// <summary>
    /// Table cell around the start segment, set by CollectParagraphSegments and possibly filled in
    /// by ApplyLayout; when non-null it overrides the horizontal bounds.
    /// </summary>
    private DraneZo.Rectangle cellRect;
    /// <summary>
    /// Copy of the paragraph rectangle; only the whole-words branch of ApplyLayout reads it to
    /// widen the bounds.
    /// </summary>
    private DraneZo.Rectangle paragraphRect;

    internal ReplaceLayoutEngine(DraneZo.Text.TextFragment textFragment, double width)
    {
        // A different document (compared by reference through hjxx) invalidates every cache,
        // including the table rectangles.
        if (textFragment.Page != null && cachedDocument != textFragment.Page.hjxx)
        {
            cachedParagraphRect = null;
            tablePageNumber = 0;
            tableRects = null;
            cachedWidths = null;
            cachedSegmentRects = null;
            cellRects = null;
            cachedPageNumber = 0;
            cachedDocument = textFragment.Page.hjxx;
        }

        // A new page number clears the per-page caches. tableRects stays, because TryFindTableCell
        // checks its own page number.
        if (textFragment.Page != null && cachedPageNumber != textFragment.Page.Number)
        {
            cachedParagraphRect = null;
            cachedWidths = null;
            cachedSegmentRects = null;
            cellRects = null;
            cachedPageNumber = textFragment.Page.Number;
        }

        replacementWidth = width;
        fragment = textFragment;
        firstSegment = textFragment.Segments[1].hmec();
        ignoreParagraphs = textFragment.ReplaceOptions != null && textFragment.ReplaceOptions.IgnoreParagraphs;
        // ignoreParagraphs must be set before this call because CollectParagraphSegments reads it.
        // The call also fills segmentRects, paragraphSegments, cellRect, paragraphRect and
        // lineStep as side effects.
        chainSegments = CollectParagraphSegments(fragment, replacementWidth);

        // Reference comparison: the chain must hold only the very object returned by hmec().
        isSingleSegment = chainSegments.Count == 1 && chainSegments[0] == firstSegment;
    }

    /// <summary>
    /// Chooses the segments the replacement may spill into and the horizontal bounds, then runs
    /// TextFitLayout. A single-segment or form-filling case without a caller rectangle is handed to
    /// TryApplyInPlace instead.
    /// </summary>
    internal void ApplyLayout()
    {
        bool callerSpecified = fragment.ReplaceOptions != null && fragment.ReplaceOptions.Rectangle != null;
        // TryApplyInPlace returns false unless the chain is a single segment or form-filling mode
        // is on; in that case the general path below runs.
        if (!callerSpecified && TryApplyInPlace(firstSegment))
        {
            return;
        }

        List<TextSegment3> l = chainSegments;
        bool keepLayout = false;
        bool wholeWords = false;
        double rightAdjustment = 0;
        double leftAdjustment = 0;
        double rightBound = 0;
        double leftBound = 0;
        // Positive when the new text is narrower than the segment it replaces. For example, 120
        // wide replaced by 100 gives 20.
        double widthDelta = firstSegment.GetWidth(true) - replacementWidth;
        if (fragment.ReplaceOptions != null)
        {
            wholeWords = (fragment.ReplaceOptions.ReplaceAdjustmentAction & DraneZo.Text.TextReplaceOptions.ReplaceAdjustment.WholeWordsHyphenation) == DraneZo.Text.TextReplaceOptions.ReplaceAdjustment.WholeWordsHyphenation;
            // Whole-words hyphenation implies keepLayout, as does form-filling mode; keepLayout
            // later keeps the bounds tight and preserves line breaks.
            keepLayout = wholeWords || (fragment.ReplaceOptions.ReplaceAdjustmentAction & DraneZo.Text.TextReplaceOptions.ReplaceAdjustment.IsFormFillingMode) == DraneZo.Text.TextReplaceOptions.ReplaceAdjustment.IsFormFillingMode;
            rightAdjustment = fragment.ReplaceOptions.RightAdjustment;
            leftAdjustment = fragment.ReplaceOptions.LeftAdjustment;
        }

        // Only free layout outside a known cell appends same-baseline neighbours to the chain.
        if (!callerSpecified && !keepLayout && cellRect == null)
        {
            l = ExtendChain(l);
        }

        if (callerSpecified)
        {
            // With a caller rectangle the segment set comes from the fragment itself, and no cell
            // or bound search is done.
            l = fragment.hltk();
        }
        else
        {
            List<TextSegment3> l2 = new List<TextSegment3>();

            // Cell lookup order: the field, then the registry for the first segment's shape
            // collector, then the first cached table rectangle that hklr reports against the first
            // segment's rectangle.
            DraneZo.Rectangle rectangle = cellRect;
            if (rectangle == null && TryGetCellRect(firstSegment, out var tableRect))
            {
                rectangle = tableRect;
            }

            if (rectangle == null && tableRects != null)
            {
                DraneZo.Rectangle rectangle2 = GetSegmentRect(firstSegment);
                DraneZo.Rectangle[] cachedRects = tableRects;
                foreach (DraneZo.Rectangle rectangle3 in cachedRects)
                {
                    if (rectangle3.hklr(rectangle2))
                    {
                        rectangle = rectangle3;
                        break;
                    }
                }
            }

            // RegisterCellRect ignores a null cell and never overwrites, so this only records a
            // cell for a collector that has none yet.
            RegisterCellRect(firstSegment, rectangle);
            if (cellRect == null && rectangle != null)
            {
                cellRect = rectangle;
            }

            // Computed once so that segments sharing the first segment's shape collector all
            // inherit the same alignment.
            bool chainRightAligned = IsChainRightAligned(l);

            foreach (TextSegment3 item in l)
            {
                double double5 = item.GetWidth(false);
                DraneZo.Rectangle box = ((rectangle != null) ? GetSegmentRect(item) : null);
                bool hasOwnCell = TryGetCellRect(item, out var flowRect);
                // A segment is treated as belonging to another cell when its collector is
                // registered to a rectangle that differs from this cell by more than 0.1 on any
                // side.
                bool inOtherCell = (rectangle != null) & hasOwnCell && !RectsEqual(rectangle, flowRect);
                bool boxesIntersect = (rectangle != null && box != null && rectangle.hklr(box));
                // Without a cell, every segment not placed in another cell may take text. With a
                // cell, only the first segment or segments whose box intersects the cell may.
                bool unlockWrap = !inOtherCell && ((rectangle == null || item == firstSegment) | boxesIntersect);
                bool itemRightAligned = SharesShapeCollector(firstSegment, item) ? chainRightAligned : item.GetCharacters().fvdw();

                // Second chance for segments inside the cell whose boxes do not hklr-match: accept
                // them when their trimmed text edge sits within the cell. This is skipped under
                // keepLayout.
                if (!unlockWrap && !inOtherCell && !keepLayout && IsAlignedInCell(rectangle, box, item, itemRightAligned))
                {
                    unlockWrap = true;
                }

                if (unlockWrap)
                {
                    // Only intersecting segments are registered to this cell; the aligned-in-cell
                    // ones are accepted without registration.
                    if (boxesIntersect)
                    {
                        RegisterCellRect(item, rectangle);
                    }

                    // Drops a segment only when it has text, zero width and is not whitespace
                    // sitting on a visible segment's line.
                    if (item.GetCharacters().fvdt().Length <= 0 || double5 != 0.0 || IsWhitespaceOverlapping(item, l, segmentRects))
                    {
                        // Numeric limit on the segment's Y offset: at most two line heights beyond
                        // the first segment's. For example, first at 700 with height 12 admits Y
                        // up to 724.
                        if (item.GetOffsetY(0) <= firstSegment.GetOffsetY(0) + firstSegment.GetLineHeight() * 2)
                        {
                            l2.Add(item);
                        }
                    }
                }
            }

            TextSegment3 lastSegment = fragment.Segments[1].hmel();
            // In a cell where only one segment survived, the fragment's last segment is moved
            // horizontally to the fragment's right edge minus widthDelta, keeping its Y. For
            // example, URX 300 and delta 20 put it at x 280.
            if (rectangle != null && l2.Count == 1 && lastSegment != null)
            {
                float fLX2 = (float)((double)fragment.Rectangle.URX - widthDelta);
                float fLY2 = (float)lastSegment.GetOffsetY(0, lastSegment.GetCoordinateOrigin());
                lastSegment.PositionText(fLX2, fLY2, lastSegment.GetCoordinateOrigin());
            }

            {
                l = l2;
                // Bounds start at the first segment's origin plus the replacement width and widen
                // to cover every kept segment's rectangle.
                leftBound = firstSegment.GetOffsetX(0);
                rightBound = leftBound + replacementWidth;
                foreach (TextSegment3 segment in l)
                {
                    if (segmentRects.TryGetValue(segment, out var value))
                    {
                        leftBound = Math.Min(leftBound, value.LLX);
                        rightBound = Math.Max(rightBound, value.URX);
                    }
                }

                // Free layout lets the text use the full media box width instead.
                if (!keepLayout)
                {
                    leftBound = fragment.Page.MediaBox.LLX;
                    rightBound = fragment.Page.MediaBox.URX;
                }
            }
        }

        // The text is laid out right-aligned when the first segment or any chosen segment reports
        // fvdw().
        bool isRightAligned = firstSegment.GetCharacters().fvdw();
        foreach (TextSegment3 item2 in l)
        {
            if (isRightAligned)
            {
                break;
            }
            if (item2.GetCharacters().fvdw())
            {
                isRightAligned = true;
            }
        }

        // For whole-words mode outside a cell, the bound on the side the text grows toward is
        // widened to the paragraph rectangle.
        if (wholeWords && paragraphRect != null && cellRect == null)
        {
            if (isRightAligned)
            {
                leftBound = Math.Min(leftBound, paragraphRect.LLX);
            }
            else
            {
                rightBound = Math.Max(rightBound, paragraphRect.URX);
            }
        }

        // Overlap removal runs on the chosen segments except the first one; RemoveOverlaps skips
        // an empty list.
        List<TextSegment3> l3 = new List<TextSegment3>(l);
        l3.Remove(firstSegment);
        RemoveOverlaps(l3);
        bool num = fragment != null && fragment.ReplaceOptions != null;

        {
            TextFitLayout.TextFitOptions fitOptions = new TextFitLayout.TextFitOptions();
            fitOptions.SetSizeAdjustment(fragment.ReplaceOptions != null ? (DraneZo.Text.TextReplaceOptions.FontSizeAdjustment)fragment.ReplaceOptions.FontSizeAdjustmentAction : default(DraneZo.Text.TextReplaceOptions.FontSizeAdjustment));
            fitOptions.SetBottomGap(rightBound);
            fitOptions.SetRightGap(leftBound);
            fitOptions.SetTopGap(rightAdjustment);
            fitOptions.SetLeftGap(leftAdjustment);
            fitOptions.SetRegion(fragment.ReplaceOptions != null ? fragment.ReplaceOptions.Rectangle : null);
            // Space-width reflow is enabled only when AdjustSpaceWidth is set. Line breaks are
            // preserved for a caller rectangle or keepLayout.
            fitOptions.SetReflow(num && (fragment.ReplaceOptions.ReplaceAdjustmentAction & DraneZo.Text.TextReplaceOptions.ReplaceAdjustment.AdjustSpaceWidth) == DraneZo.Text.TextReplaceOptions.ReplaceAdjustment.AdjustSpaceWidth);
            fitOptions.SetPreserveLineBreaks(callerSpecified | keepLayout);
            fitOptions.SetLineSpacing(num ? fragment.ReplaceOptions.AdjustmentNewLineSpacing : 0);
            fitOptions.SetFixedLineStep(lineStep);
            fitOptions.SetRightAligned(isRightAligned);

            TextFitLayout.TextFitOptions local = fitOptions;
            // A known cell replaces the horizontal bounds set above with the cell's left and right
            // edges.
            if (cellRect != null)
            {
                local.SetRightGap(cellRect.LLX);
                local.SetBottomGap(cellRect.URX);
            }
            // widthDelta, the chosen segments and the anchor give TextFitLayout everything it
            // needs to redistribute the text.
            TextFitLayout layout = new TextFitLayout(widthDelta, fragment, l, firstSegment, local);
            layout.Fit();
        }
    }

    /// <summary>
    /// Appends later paragraph segments that continue the first segment's baseline in the direction
    /// the text grows. The scan stops at the first candidate that changes baseline, shape collector
    /// or path trackers, or that leaves too large a gap.
    /// </summary>
    private List<TextSegment3> ExtendChain(List<TextSegment3> chain)
    {
        // Without a graphics state, a rectangle for the host or any paragraph candidates, the
        // chain is returned unchanged.
        if (fragment == null || firstSegment == null || firstSegment.GetGraphicsState() == null)
        {
            return chain;
        }

        DraneZo.Rectangle hostBbox = GetSegmentRect(firstSegment);
        if (hostBbox == null)
        {
            return chain;
        }

        if (paragraphSegments == null || paragraphSegments.Count == 0)
        {
            return chain;
        }

        List<TextSegment3> result = new List<TextSegment3>(chain);
        List<PathTracker> hostPaths = GetPathTrackers(firstSegment);
        bool rightAligned = IsChainRightAligned(paragraphSegments);
        // The growing edge starts at the host's far side (left for right-aligned, right otherwise)
        // and is pushed out by every rectangle already in the chain.
        double edge = rightAligned ? hostBbox.LLX : hostBbox.URX;

        foreach (TextSegment3 item in result)
        {
            DraneZo.Rectangle itemBbox = GetSegmentRect(item);
            if (itemBbox == null)
            {
                continue;
            }

            edge = rightAligned ? Math.Min(edge, itemBbox.LLX) : Math.Max(edge, itemBbox.URX);
        }

        // The scan follows paragraphSegments order after the host, so that list's ordering decides
        // which neighbours are reachable.
        int idx = paragraphSegments.IndexOf(firstSegment);
        if (idx < 0)
        {
            return chain;
        }

        for (int i = idx + 1; i < paragraphSegments.Count; i++)
        {
            TextSegment3 candidate = paragraphSegments[i];
            if (candidate == null)
            {
                continue;
            }

            if (!SameBaseline(firstSegment, candidate))
            {
                break;
            }

            if (!result.Contains(candidate))
            {
                bool hostInShape = firstSegment.GetShapeCollector() != null;
                bool candidateInShape = candidate.GetShapeCollector() != null;
                // When either segment belongs to a shape collector, both must share the same one;
                // otherwise the scan ends.
                if (hostInShape | candidateInShape && !SharesShapeCollector(firstSegment, candidate))
                {
                    break;
                }

                List<PathTracker> candidatePaths = GetPathTrackers(candidate);
                // Both segments must be covered by the same path trackers in the same order.
                if (!SamePathTrackers(hostPaths, candidatePaths))
                {
                    break;
                }

                DraneZo.Rectangle candidateBbox = GetSegmentRect(candidate);
                if (candidateBbox != null)
                {
                    // The candidate must lie wholly on the growing side of the host, with 0.1
                    // tolerance; candidates elsewhere are skipped, not treated as a stop.
                    if (rightAligned ? candidateBbox.URX <= hostBbox.LLX + 0.1 : candidateBbox.LLX >= hostBbox.URX - 0.1)
                    {
                        double near = rightAligned ? candidateBbox.URX : candidateBbox.LLX;
                        double gap = rightAligned ? edge - near : near - edge;
                        // The allowed gap is twice the taller height. For example, heights 10 and
                        // 12 allow 24, so a gap of 24.05 passes and 24.2 ends the scan.
                        double maxGap = 2 * Math.Max(hostBbox.Height, candidateBbox.Height);
                        if (gap > maxGap + 0.1)
                        {
                            break;
                        }

                        // A candidate already registered to a cell is skipped without moving the
                        // edge, and the scan continues.
                        if (!TryGetCellRect(candidate, out _))
                        {
                            result.Add(candidate);
                            edge = rightAligned ? Math.Min(edge, candidateBbox.LLX) : Math.Max(edge, candidateBbox.URX);
                        }
                    }
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Collects, without duplicates and in paint-group order, the PathTracker that each paint group
    /// from bluk.bxkk() reports for the segment. A missing source gives an empty list.
    /// </summary>
    private static List<PathTracker> GetPathTrackers(TextSegment3 segment)
    {
        List<PathTracker> list = new List<PathTracker>();
        if (segment == null || segment.bluk == null || segment.bluk.bxkk() == null)
        {
            return list;
        }

        foreach (PaintGroup item in segment.bluk.bxkk())
        {
            if (item == null)
            {
                continue;
            }

            PathTracker tracker = item.FindSegmentAt(segment);
            if (tracker == null)
            {
                continue;
            }

            bool flag = false;
            foreach (PathTracker existing in list)
            {
                if (existing == tracker)
                {
                    flag = true;
                    break;
                }
            }

            if (!flag)
            {
                list.Add(tracker);
            }
        }

        return list;
    }

    /// <summary>
    /// Equality by count and by reference at each index. Two empty lists count as equal; a null
    /// list never does.
    /// </summary>
    private static bool SamePathTrackers(List<PathTracker> first, List<PathTracker> second)
    {
        if (first == null || second == null || first.Count != second.Count)
        {
            return false;
        }

        for (int i = 0; i < first.Count; i++)
        {
            if (first[i] != second[i])
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Accepts a segment box as part of a cell when it intersects the cell and fits within the
    /// cell's height and width (0.1 tolerance). Its visible text edge, left or right by alignment,
    /// must also lie within the cell's horizontal span.
    /// </summary>
    private static bool IsAlignedInCell(DraneZo.Rectangle cell, DraneZo.Rectangle box, TextSegment3 segment, bool rightAligned)
    {
        if (cell == null || box == null || !cell.IsIntersect(box))
        {
            return false;
        }

        if (!(box.LLY >= cell.LLY - 0.1 && box.URY <= cell.URY + 0.1) || box.Width > cell.Width + 0.1)
        {
            return false;
        }

        double value = (rightAligned ? box.URX : box.LLX);
        double x;
        // When the trimmed edge cannot be measured, the raw box edge is used instead.
        if (!TryGetTextEdge(segment, box, rightAligned, out x))
        {
            x = value;
        }

        return x >= cell.LLX - 0.1 && x <= cell.URX + 0.1;
    }

    /// <summary>
    /// Moves the box edge inward by the width of leading (left-aligned) or trailing (right-aligned)
    /// whitespace. For example, full bounds 100–160 and trimmed bounds 106–154 give 106 for a box
    /// with LLX 100, or 154 for a box with URX 160.
    /// </summary>
    private static bool TryGetTextEdge(TextSegment3 segment, DraneZo.Rectangle box, bool rightAligned, out double edge)
    {
        edge = 0;
        if (segment == null || segment.GetCharacters() == null || box == null)
        {
            return false;
        }

        string text = segment.GetCharacters().fvdu();
        if (string.IsNullOrEmpty(text))
        {
            return false;
        }

        int num = 0;
        while (num < text.Length && char.IsWhiteSpace(text[num]))
        {
            num++;
        }

        int num2 = text.Length - 1;
        while (num2 >= num && char.IsWhiteSpace(text[num2]))
        {
            num2--;
        }

        // All-whitespace text leaves num past num2, so there is no visible edge to report.
        if (num > num2)
        {
            return false;
        }

        try
        {
            DraneZo.Rectangle rectangle = segment.GetBounds(0, text.Length - 1, false);
            DraneZo.Rectangle rectangle2 = segment.GetBounds(num, num2, false);
            // Min and Max normalise the bounds so the arithmetic holds whichever way LLX and URX
            // are ordered.
            double num3 = Math.Min(rectangle.LLX, rectangle.URX);
            double num4 = Math.Max(rectangle.LLX, rectangle.URX);
            double num5 = Math.Min(rectangle2.LLX, rectangle2.URX);
            double num6 = Math.Max(rectangle2.LLX, rectangle2.URX);
            edge = (rightAligned ? (box.URX - (num4 - num6)) : (box.LLX + (num5 - num3)));
            return true;
        }
        catch (Exception)
        {
            return false;
        }
    }

    /// <summary>
    /// True when the first segment, or any listed segment sharing its shape collector, reports
    /// fvdw(); segments outside that collector do not count.
    /// </summary>
    private bool IsChainRightAligned(List<TextSegment3> segments)
    {
        if (firstSegment.GetCharacters().fvdw())
        {
            return true;
        }

        foreach (TextSegment3 item in segments)
        {
            if (!SharesShapeCollector(firstSegment, item))
            {
                continue;
            }

            if (item.GetCharacters().fvdw())
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// False whenever the first segment has no shape collector, even if neither segment has one.
    /// </summary>
    private static bool SharesShapeCollector(TextSegment3 first, TextSegment3 second)
    {
        if (first != null && second != null && first.GetShapeCollector() != null)
        {
            return first.GetShapeCollector() == second.GetShapeCollector();
        }

        return false;
    }

    /// <summary>
    /// Looks the cell up by the segment's shape collector; segments without a collector never have
    /// a cell.
    /// </summary>
    private static bool TryGetCellRect(TextSegment3 segment, out DraneZo.Rectangle cell)
    {
        cell = null;
        if (segment != null && segment.GetShapeCollector() != null && cellRects != null)
        {
            return cellRects.TryGetValue(segment.GetShapeCollector(), out cell);
        }

        return false;
    }

    /// <summary>
    /// Creates the registry lazily and keeps the first cell registered for each collector; later
    /// calls for the same collector do nothing.
    /// </summary>
    private static void RegisterCellRect(TextSegment3 segment, DraneZo.Rectangle cell)
    {
        if (segment == null || segment.GetShapeCollector() == null || cell == null)
        {
            return;
        }

        if (cellRects == null)
        {
            cellRects = new Dictionary<object, DraneZo.Rectangle>();
        }

        if (!cellRects.TryGetValue(segment.GetShapeCollector(), out _))
        {
            cellRects.Add(segment.GetShapeCollector(), cell);
        }
    }

    /// <summary>
    /// Rectangles match when all four coordinates are within 0.1; null never matches.
    /// </summary>
    private static bool RectsEqual(DraneZo.Rectangle first, DraneZo.Rectangle second)
    {
        if (first != null && second != null && Math.Abs(first.LLX - second.LLX) <= 0.1 && Math.Abs(first.LLY - second.LLY) <= 0.1 && Math.Abs(first.URX - second.URX) <= 0.1)
        {
            return Math.Abs(first.URY - second.URY) <= 0.1;
        }

        return false;
    }

    private static void RemoveOverlaps(List<TextSegment3> segments)
    {
        if (segments.Count != 0)
        {
            TextSegment3.ApplyOverlapRemoval(segments);
        }
    }

    /// <summary>
    /// Lays the text into the space available at the segment's own position without touching
    /// neighbours. When the method runs, it always fits and returns true; it returns false only
    /// when the chain has several segments and form-filling mode is off.
    /// </summary>
    private bool TryApplyInPlace(TextSegment3 segment)
    {
        double rightAdjustment = 0;
        double leftAdjustment = 0;
        if (fragment.ReplaceOptions != null)
        {
            rightAdjustment = fragment.ReplaceOptions.RightAdjustment;
            leftAdjustment = fragment.ReplaceOptions.LeftAdjustment;
        }

        bool forceNoWrapInPlace = fragment.ReplaceOptions != null && (fragment.ReplaceOptions.ReplaceAdjustmentAction & DraneZo.Text.TextReplaceOptions.ReplaceAdjustment.IsFormFillingMode) == DraneZo.Text.TextReplaceOptions.ReplaceAdjustment.IsFormFillingMode;
        if (!isSingleSegment && !forceNoWrapInPlace)
        {
            return false;
        }

        // Width times line height is the minimum area the shrink step must keep.
        double glyphSize = segment.GetWidth(false);
        double size = segment.GetLineHeight();
        double glyphArea = glyphSize * size;

        double left = segment.GetOffsetX(0) + leftAdjustment;
        // The available rectangle starts at the adjusted origin, and its top sits one line height
        // above the segment's Y offset.
        DraneZo.Rectangle rect = GetAvailableRect(left, segment.GetOffsetY(0, segment.GetCoordinateOrigin()), size);
        rect = ShrinkToArea(rect, glyphArea);

        // Form filling keeps exactly the replacement width; otherwise the found width is used. The
        // caller's right adjustment is added in both cases.
        double adjustedShortcut = forceNoWrapInPlace ? replacementWidth : rect.Width;
        adjustedShortcut += rightAdjustment;

        double rectHeight = rect.Height;
        bool hasReplaceOptions = fragment != null && fragment.ReplaceOptions != null;

        // Rebuilds the rectangle from its lower-left corner with the chosen width and unchanged
        // height.
        rect = new DraneZo.Rectangle(
            rect.LLX,
            rect.LLY,
            rect.LLX + adjustedShortcut,
            rect.LLY + rectHeight,
            true);

        TextFitLayout.TextFitOptions fitOptions = new TextFitLayout.TextFitOptions();
        fitOptions.SetBottomGap(rect.URX);
        fitOptions.SetReflow(hasReplaceOptions && (fragment.ReplaceOptions.ReplaceAdjustmentAction & DraneZo.Text.TextReplaceOptions.ReplaceAdjustment.AdjustSpaceWidth) == DraneZo.Text.TextReplaceOptions.ReplaceAdjustment.AdjustSpaceWidth);
        fitOptions.SetPreserveLineBreaks(true);
        fitOptions.SetLineSpacing(hasReplaceOptions ? fragment.ReplaceOptions.AdjustmentNewLineSpacing : 0);

        // widthDelta is 0 here, and only the replaced segment is passed as the target.
        TextFitLayout layout = new TextFitLayout(0,
                                      fragment,
                                      new List<TextSegment3>() { segment },
                                      firstSegment,
                                      fitOptions);

        layout.Fit();
        return true;
    }

    /// <summary>
    /// Finds free space to the right of and below the text line, bounded by the page's hjzx
    /// rectangle, by trimming it against every segment rectangle that overlaps it.
    /// </summary>
    private DraneZo.Rectangle GetAvailableRect(double left, double bottom, double height)
    {
        double epsilon = 1;
        if (page == null)
        {
            page = fragment.Page;
        }

        // Spans from left to the page's right edge and from the page's bottom up to the line's
        // top.
        DraneZo.Rectangle rectangle = new DraneZo.Rectangle(left, page.hjzx().LLY, page.hjzx().URX, bottom + height, true);
        foreach (DraneZo.Rectangle value in segmentRects.Values)
        {
            // Skips the segment at the same origin (within 1), segments starting left of the area,
            // segments whose bottom is above the area's top, and any that do not intersect.
            if (PdfUtility.AreEqualWithinTolerance(value.LLX, left, epsilon) && PdfUtility.AreEqualWithinTolerance(value.LLY, bottom, epsilon) || value.LLX + epsilon < rectangle.LLX || value.LLY + epsilon > rectangle.URY || !rectangle.IsIntersect(value))
            {
                continue;
            }

            // A rectangle whose top falls between the area's floor and the baseline raises the
            // floor just above it.
            if (value.URY + epsilon > rectangle.LLY && value.URY + epsilon < bottom)
            {
                rectangle.LLY = value.URY + epsilon;
            }
            else if (value.URY + epsilon > bottom)
            {
                rectangle.URX = (value.LLX - value.Height) + epsilon;
            }
        }

        return rectangle;
    }

    /// <summary>
    /// Returns a copy trimmed toward a 36-unit margin (half of 72) on the right and bottom,
    /// applying each trim only while the area stays above minArea. A rectangle already within 1.1
    /// times minArea is returned unchanged.
    /// </summary>
    private DraneZo.Rectangle ShrinkToArea(DraneZo.Rectangle source, double minArea)
    {
        double num = 72;
        double num2 = num * 0.5;
        DraneZo.Rectangle rectangle = (DraneZo.Rectangle)source.Clone();
        double num3 = rectangle.Width * rectangle.Height;
        double num4 = num3;
        if (num3 <= minArea * 1.1)
        {
            return rectangle;
        }

        double lLX = rectangle.LLX;
        // num5 is the distance from the rectangle's right edge to the page's right edge.
        double num5 = page.hjzx().URX - rectangle.URX;
        if (num5 < num2)
        {
            num4 = num3 - (num2 - num5) * rectangle.Height;
            if (num4 > minArea)
            {
                rectangle.URX = page.hjzx().URX - num2;
                num3 = num4;
            }

            if (lLX >= num && lLX < page.hjzx().LLX + page.hjzx().Width / 3.0)
            {
                num4 = num3 - (num2 - num5) * rectangle.Height;
                if (num4 > minArea)
                {
                    rectangle.URX -= num2;
                    num3 = num4;
                }
            }
        }

        // When the left offset is in the page's first third and exceeds the right margin, the
        // right side is trimmed to mirror it. For example, left 100, right margin 60 and page
        // width 600 trim 40.
        num5 = page.hjzx().URX - rectangle.URX;
        if (lLX > num5 && lLX < page.hjzx().LLX + page.hjzx().Width / 3.0)
        {
            num4 = num3 - (lLX - num5) * rectangle.Height;
            if (num4 > minArea)
            {
                rectangle.URX -= lLX - num5;
                num3 = num4;
            }
        }

        // The bottom is raised to 36 above the page bottom only if the area lost still leaves more
        // than minArea.
        double num6 = rectangle.LLY - page.hjzx().LLY;
        if (num6 < num2)
        {
            num4 = num3 - (num2 - num6) * rectangle.Width;
            if (num4 > minArea)
            {
                rectangle.LLY = page.hjzx().LLY + num2;
            }
        }

        return rectangle;
    }

    /// <summary>
    /// Grows a paragraph around the start segment by repeatedly absorbing same-rotation segments
    /// whose rectangles touch a padded box, clipped to a table cell when one is found. It then
    /// narrows the result to lines and a column with SelectParagraphLines.
    /// </summary>
    private List<TextSegment3> CollectParagraphSegments(DraneZo.Text.TextFragment span, double totalStringWidth)
    {
        // A caller rectangle bypasses paragraph detection entirely; the empty list also makes
        // isSingleSegment false.
        if (fragment.ReplaceOptions != null && fragment.ReplaceOptions.Rectangle != null)
        {
            return new List<TextSegment3>();
        }

        TextSegment3 start = span.Segments[1].hmec();

        double rotation = 0;
        if (start.GetGraphicsState() != null)
        {
            // Only candidates whose Matrix.hjir value matches this one within 0.01 can join.
            rotation = DraneZo.Matrix.hjir(DraneZo.Matrix.hjiv(start.GetGraphicsState().gdvj()));
        }

        List<TextSegment3> list = new List<TextSegment3>();
        List<TextSegment3> list2 = start.bluk.bxkx();
        if (!list2.Contains(start))
        {
            list2.Add(start);
        }

        paragraphSegments = new List<TextSegment3>(list2);

        // This product of the graphics state's gdtz and two gepo factors is the same height
        // formula BuildSegmentRects uses; here it scales the search padding.
        double fontHeight = start.GetGraphicsState().gdtz() * start.GetGraphicsState().gdul().gepo() * start.GetGraphicsState().gdun().gepo();
        bool firstGrow = true;
        bool rightAligned = start.GetCharacters().fvdw();
        segmentRects = BuildSegmentRects(list2, start, totalStringWidth);
        // With IgnoreParagraphs every candidate is returned unfiltered, after segmentRects is
        // built; lineStep stays 0.
        if (ignoreParagraphs)
        {
            return list2;
        }

        // The starting paragraph rectangle is the start segment's rectangle at the replacement
        // width, or the cached paragraph rectangle when the start falls inside it.
        DraneZo.Rectangle rectangle = CopyRect(segmentRects[start]);
        rectangle.URX = rectangle.LLX + totalStringWidth;
        rectangle = ReuseCachedParagraphRect(rectangle);
        // Pads by 0.65 of the font height on three sides and 0.60 on the right. For example,
        // height 10 moves LLX by 6.5 and URX by 6.0.
        DraneZo.Rectangle rectangle2 = new DraneZo.Rectangle(
                rectangle.LLX - fontHeight * 0.65,
                rectangle.LLY - fontHeight * 0.65,
                rectangle.URX + fontHeight * 0.60,
                rectangle.URY + fontHeight * 0.65,
                true);

        bool flag = false;
        DraneZo.Rectangle cell = null;
        // A cell already registered for the collector is preferred over running table detection on
        // the page.
        if (TryGetCellRect(start, out cell))
        {
            flag = true;
        }
        else if (span.Page != null)
        {
            flag = TryFindTableCell(span.Page, rectangle, ref cell);
        }

        cellRect = cell;
        RegisterCellRect(start, cell);
        // Inside a cell, right-aligned text searches across the cell's full width.
        if ((flag && cell != null) & rightAligned)
        {
            rectangle2.LLX = cell.LLX;
            rectangle2.URX = cell.URX;
        }

        list.Add(start);
        List<TextSegment3> list3 = new List<TextSegment3>(list2);
        list3.Remove(start);
        bool flag2;
        // Sweeps the remaining candidates until a pass adds nothing. Each pass may grow the box,
        // letting segments rejected earlier join in a later pass.
        do
        {
            flag2 = false;
            List<TextSegment3> list4 = new List<TextSegment3>(list3.Count);
            foreach (TextSegment3 item in list3)
            {
                double itemRotation = DraneZo.Matrix.hjir(DraneZo.Matrix.hjiv(item.GetGraphicsState().gdvj()));
                if (!PdfUtility.AreEqualWithinTolerance(rotation, itemRotation, 0.01))
                {
                    list4.Add(item);
                    continue;
                }

                DraneZo.Rectangle rectangle3 = segmentRects[item];
                if (!rectangle2.IsIntersect(rectangle3))
                {
                    list4.Add(item);
                    continue;
                }

                flag2 = true;
                list.Add(item);
                rightAligned = rightAligned || item.GetCharacters().fvdw();
                // A segment whose text equals the StringDecoder2 string is added without growing
                // the box, as are all segments while a cached paragraph rectangle is in use.
                if (!(item.GetCharacters().fvdu() == StringDecoder2.GetString(1580706615)) && cachedParagraphRect == null)
                {
                    rectangle.LLX = Math.Min(rectangle.LLX, rectangle3.LLX);
                    rectangle.LLY = Math.Min(rectangle.LLY, rectangle3.LLY);
                    rectangle.URX = Math.Max(rectangle.URX, rectangle3.URX);
                    rectangle.URY = Math.Max(rectangle.URY, rectangle3.URY);
                    // The padding unit becomes the first absorbed segment's height, then the
                    // smallest height seen, so mixed sizes pad by the smallest.
                    if (firstGrow)
                    {
                        firstGrow = false;
                        fontHeight = item.GetGraphicsState().gdtz() * item.GetGraphicsState().gdul().gepo() * item.GetGraphicsState().gdun().gepo();
                    }
                    else
                    {
                        double num3 = item.GetGraphicsState().gdtz() * item.GetGraphicsState().gdul().gepo() * item.GetGraphicsState().gdun().gepo();
                        fontHeight = Math.Min(fontHeight, num3);
                    }

                    // Growth uses 0.69 padding on all sides, slightly wider than the initial box.
                    rectangle2 = new DraneZo.Rectangle(
                        rectangle.LLX - fontHeight * 0.69,
                        rectangle.LLY - fontHeight * 0.69,
                        rectangle.URX + fontHeight * 0.69,
                        rectangle.URY + fontHeight * 0.69,
                        true);
                    // Inside a cell the box never extends past the cell, except that right-aligned
                    // text keeps the full cell width.
                    if (flag && cell != null)
                    {
                        rectangle2.LLX = Math.Max(rectangle2.LLX, cell.LLX);
                        rectangle2.LLY = Math.Max(rectangle2.LLY, cell.LLY);
                        rectangle2.URX = Math.Min(rectangle2.URX, cell.URX);
                        rectangle2.URY = Math.Min(rectangle2.URY, cell.URY);
                        if (rightAligned)
                        {
                            rectangle2.LLX = cell.LLX;
                            rectangle2.URX = cell.URX;
                        }
                    }
                }
            }

            list3 = list4;
        }
        while (flag2);

        // The first paragraph rectangle on a page is cached for later engines on this thread.
        if (cachedParagraphRect == null)
        {
            cachedParagraphRect = rectangle;
        }

        paragraphRect = CopyRect(cachedParagraphRect ?? rectangle);
        // A one-line paragraph (height within 0.5 of the font height) outside any shape collector
        // asks the fragment's hltg for segments at the start position. That list wins if it is
        // longer, and lineStep is then not computed.
        if (Math.Abs(rectangle.Height - fontHeight) < 0.5 && start.GetShapeCollector() == null)
        {
            List<TextSegment3> list5 = fragment.hltg(segmentRects[start].LLX, segmentRects[start].LLY, rotation);
            if (list5.Count > list.Count)
            {
                return list5;
            }
        }

        // lineStep is computed from the unfiltered paragraph before line selection narrows it.
        lineStep = ComputeLineStep(list, start);
        list = SelectParagraphLines(list, segmentRects);
        return list;
    }

    /// <summary>
    /// Estimates the typical spacing between lines. Baselines are projected through the reference
    /// segment's page matrix and merged within 0.5; at least three lines and two gaps over 0.5 are
    /// required. The result is the mean of gaps within max(0.5, 10% of the median).
    /// </summary>
    private static double ComputeLineStep(List<TextSegment3> segments, TextSegment3 reference)
    {
        Matrix2D matrix = Matrix2D.FromPage(reference);
        List<double> list = new List<double>();
        foreach (TextSegment3 item in segments)
        {
            double num = item.GetOffsetX(0);
            double num2 = item.GetOffsetY(0, DraneZo.Text.CoordinateOrigin.BaseLine);
            double item2 = matrix.TransformY(num, num2);
            bool flag = false;
            foreach (double item3 in list)
            {
                if (Math.Abs(item3 - item2) <= 0.5)
                {
                    flag = true;
                    break;
                }
            }

            if (!flag)
            {
                list.Add(item2);
            }
        }

        if (list.Count < 3)
        {
            return 0;
        }

        list.Sort();
        List<double> list2 = new List<double>();
        for (int i = 1; i < list.Count; i++)
        {
            double num3 = list[i] - list[i - 1];
            if (num3 > 0.5)
            {
                list2.Add(num3);
            }
        }

        if (list2.Count < 2)
        {
            return 0;
        }

        list2.Sort();
        // Median of the sorted gaps. For example, lines at 100, 114, 128 and 150 give gaps 14, 14
        // and 22, a median of 14 and a tolerance of 1.4, so the result is 14.
        double num4 = ((list2.Count % 2 == 0) ? ((list2[list2.Count / 2 - 1] + list2[list2.Count / 2]) / 2.0) : list2[list2.Count / 2]);
        double num5 = Math.Max(0.5, num4 * 0.1);
        double num6 = 0;
        int num7 = 0;
        foreach (double item4 in list2)
        {
            if (Math.Abs(item4 - num4) <= num5)
            {
                num6 += item4;
                num7++;
            }
        }

        // Fewer than two gaps near the median means no regular spacing, reported as 0.
        if (num7 < 2)
        {
            return 0;
        }

        return num6 / (double)num7;
    }

    /// <summary>
    /// Builds a rectangle per segment from its origin, a width and a height from the graphics
    /// state. The replaced segment uses the replacement width; others use the smaller of their
    /// current width and the first width cached on this page.
    /// </summary>
    private static Dictionary<TextSegment3, DraneZo.Rectangle> BuildSegmentRects(List<TextSegment3> segments, TextSegment3 replaced, double replacedWidth)
    {
        Dictionary<TextSegment3, DraneZo.Rectangle> dictionary = new Dictionary<TextSegment3, DraneZo.Rectangle>();
        if (cachedWidths == null)
        {
            cachedWidths = new Dictionary<TextSegment3, double>();
        }

        if (cachedSegmentRects == null)
        {
            cachedSegmentRects = new Dictionary<TextSegment3, DraneZo.Rectangle>();
        }

        foreach (TextSegment3 item in segments)
        {
            double num = item.GetOffsetY(0, item.GetCoordinateOrigin());
            double lLX = item.GetOffsetX(0);
            double num2;
            if (item == replaced)
            {
                num2 = replacedWidth;
                // The replaced segment's cached width is overwritten, so later engines on this
                // page see the new width.
                cachedWidths[item] = replacedWidth;
            }
            else
            {
                double num3 = item.GetWidth(false);
                if (cachedWidths.TryGetValue(item, out var value))
                {
                    num2 = Math.Min(num3, value);
                }
                else
                {
                    num2 = num3;
                    // Only the first width seen is stored; later calls compare against it but
                    // never update it.
                    cachedWidths.Add(item, num3);
                }
            }

            double num4 = item.GetGraphicsState().gdtz() * item.GetGraphicsState().gdul().gepo() * item.GetGraphicsState().gdun().gepo();
            DraneZo.Rectangle rectangle = new DraneZo.Rectangle(lLX, num, lLX + num2, num + num4, true);
            dictionary.Add(item, rectangle);
            // The first rectangle built for a segment on this page is kept as a copy, so later
            // edits to the returned rectangles do not change it.
            if (!cachedSegmentRects.ContainsKey(item))
            {
                cachedSegmentRects.Add(item, CopyRect(rectangle));
            }
        }

        return dictionary;
    }

    /// <summary>
    /// Lookup order: page-level cached rectangle, then this engine's segmentRects, then the
    /// segment's own cached bounds.
    /// </summary>
    private DraneZo.Rectangle GetSegmentRect(TextSegment3 segment)
    {
        if (cachedSegmentRects != null && cachedSegmentRects.TryGetValue(segment, out var value))
        {
            return value;
        }

        if (segmentRects == null || !segmentRects.TryGetValue(segment, out var value2))
        {
            return segment.GetCachedBounds();
        }

        return value2;
    }

    /// <summary>
    /// Reuses the cached paragraph rectangle when the new rectangle's lower-left corner lies inside
    /// it (0.01 tolerance); otherwise clears the cache so a new paragraph replaces it.
    /// </summary>
    private static DraneZo.Rectangle ReuseCachedParagraphRect(DraneZo.Rectangle rect)
    {
        DraneZo.Rectangle result = rect;
        if (cachedParagraphRect != null)
        {
            if (rect.LLX >= cachedParagraphRect.LLX - 0.01 && rect.LLX < cachedParagraphRect.URX + 0.01 && rect.LLY >= cachedParagraphRect.LLY - 0.01 && rect.LLY < cachedParagraphRect.URY + 0.01)
            {
                result = cachedParagraphRect;
            }
            else
            {
                cachedParagraphRect = null;
            }
        }

        return result;
    }

    private static DraneZo.Rectangle CopyRect(DraneZo.Rectangle rect)
    {
        if (rect == null)
        {
            return null;
        }

        return new DraneZo.Rectangle(rect.LLX, rect.LLY, rect.URX, rect.URY, true);
    }

    /// <summary>
    /// Finds the smallest table rectangle that hklr reports against the area. Table rectangles are
    /// read once per page through TableAbsorber; cell is only written on success.
    /// </summary>
    private static bool TryFindTableCell(DraneZo.Page tablePage, DraneZo.Rectangle area, ref DraneZo.Rectangle cell)
    {
        bool result = false;
        if (tableRects == null || tablePageNumber != tablePage.Number)
        {
            DraneZo.Text.TableAbsorber tableAbsorber = new DraneZo.Text.TableAbsorber();
            tableRects = tableAbsorber.hlmr(tablePage);
            tablePageNumber = tablePage.Number;
        }

        if (tableRects.Length != 0)
        {
            double num = double.MaxValue;
            DraneZo.Rectangle[] array = tableRects;
            foreach (DraneZo.Rectangle rectangle in array)
            {
                if (rectangle.hklr(area, 0))
                {
                    double num2 = rectangle.Width * rectangle.Height;
                    // Ties on area go to the later rectangle because equal area passes this test.
                    if (!(num2 > num))
                    {
                        num = num2;
                        cell = rectangle;
                        result = true;
                    }
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Narrows the paragraph to the lines belonging to the first segment's block, using per-line
    /// alignment and outer edges to detect indented lines, then keeps one column and drops stray
    /// whitespace.
    /// </summary>
    private List<TextSegment3> SelectParagraphLines(List<TextSegment3> segments, Dictionary<TextSegment3, DraneZo.Rectangle> rects)
    {
        Dictionary<double, bool> alignmentMode = GetLineAlignment(segments, rects);
        SortedDictionary<double, double> edge = GetLineEdges(segments, rects, alignmentMode);
        SortedDictionary<double, bool> indented = new SortedDictionary<double, bool>();
        double baseLineY = firstSegment.GetOffsetY(0, firstSegment.GetCoordinateOrigin());
        // With fewer than two indented lines, the range runs from the lowest indented line (or the
        // baseline) to the indented line nearest the baseline. Only this path can add the next
        // line.
        if (MarkIndentedLines(edge, ref indented, alignmentMode) < 2)
        {
            double fromLine = ((indented.Count > 0) ? First(indented.Keys) : baseLineY);
            double toLine = Nearest(indented.Keys, baseLineY);
            List<TextSegment3> selected = FilterByLineRange(segments, rects, fromLine, toLine);
            selected = SelectColumn(selected, rects);
            selected = RemoveStrayWhitespace(selected, rects);
            selected = ExtendWithNextLine(segments, selected, rects);
            return selected;
        }

        // Otherwise the lines are walked from the highest key down. The walk stops after the
        // baseline at an indented line below a non-indented one whose edges do not match, or at a
        // non-indented line below an indented one.
        bool reachedBase = false;
        List<LineGroup> lineGroups = null;
        double[] lineKeys = new double[indented.Count];
        indented.Keys.CopyTo(lineKeys, 0);
        double lowerY = lineKeys[0];
        double upperY = lineKeys[lineKeys.Length - 1];
        for (int index = indented.Count - 1; index >= 0; index--)
        {
            double num = lineKeys[index];
            bool num2 = indented[num];
            if (num2 & reachedBase && index + 1 < lineKeys.Length && !indented[lineKeys[index + 1]])
            {
                if (lineGroups == null)
                {
                    lineGroups = GroupByLine(segments, rects);
                }

                if (!LineEdgesMatch(lineKeys[index + 1], num, lineGroups, rects, edge, alignmentMode))
                {
                    break;
                }
            }

            if (!num2 & reachedBase && index + 1 < lineKeys.Length && indented[lineKeys[index + 1]])
            {
                break;
            }

            // The baseline line and each indented line pull upperY down to themselves, while
            // lowerY follows every visited line.
            if (Math.Abs(num - baseLineY) < 0.5)
            {
                reachedBase = true;
                upperY = num;
            }

            if (num2)
            {
                upperY = num;
            }

            lowerY = num;
        }

        // The range always includes the first segment's own line.
        if (upperY < baseLineY)
        {
            upperY = baseLineY;
        }

        List<TextSegment3> result = FilterByLineRange(segments, rects, lowerY, upperY);
        result = SelectColumn(result, rects);
        result = RemoveStrayWhitespace(result, rects);
        return result;
    }

    /// <summary>
    /// Two lines continue each other when they share alignment and some visible segment on the next
    /// line has its aligned edge within 0.25 of this line's edge. It is false if no group has that
    /// line key.
    /// </summary>
    private static bool LineEdgesMatch(
        double nextLine, double line,
        List<LineGroup> groups,
        Dictionary<TextSegment3, DraneZo.Rectangle> rects,
        SortedDictionary<double, double> edges, Dictionary<double, bool> alignment)
    {
        if (alignment[nextLine] != alignment[line])
        {
            return false;
        }

        bool num = alignment[line];
        double value = edges[line];
        foreach (LineGroup item in groups)
        {
            if (!PdfUtility.AreEqualWithinTolerance(item.LineY, nextLine, 0.01))
            {
                continue;
            }

            foreach (TextSegment3 item2 in item.Segments)
            {
                if (IsWhitespace(item2.GetCharacters().fvdt()))
                {
                    continue;
                }

                DraneZo.Rectangle rectangle = GetRect(item2, rects);
                if (PdfUtility.AreEqualWithinTolerance(num ? rectangle.URX : rectangle.LLX, value, 0.25))
                {
                    return true;
                }
            }

            return false;
        }

        return false;
    }

    /// <summary>
    /// Returns the first value in enumeration order, which for SortedDictionary keys is the
    /// smallest, or 0 when empty.
    /// </summary>
    private static double First(ICollection<double> values)
    {
        foreach (double item in values)
        {
            return item;
        }

        return 0;
    }

    /// <summary>
    /// Returns the value closest to target, keeping the earlier one on ties; an empty collection
    /// returns target itself.
    /// </summary>
    private static double Nearest(ICollection<double> values, double target)
    {
        bool flag = false;
        double result = target;
        double num = double.MaxValue;
        foreach (double item in values)
        {
            double num2 = Math.Abs(item - target);
            if (!(num2 >= num))
            {
                flag = true;
                result = item;
                num = num2;
            }
        }

        if (!flag)
        {
            return target;
        }

        return result;
    }

    /// <summary>
    /// In whole-words mode outside a cell, adds the overlapping part of the next line when the
    /// selection has a single visible line or the first segment starts with whitespace. That line
    /// must be spaced by lineStep within max(0.5, 10%).
    /// </summary>
    private List<TextSegment3> ExtendWithNextLine(
        List<TextSegment3> all,
        List<TextSegment3> selected,
        Dictionary<TextSegment3, DraneZo.Rectangle> rects)
    {
        if (!(fragment.ReplaceOptions != null && (fragment.ReplaceOptions.ReplaceAdjustmentAction & DraneZo.Text.TextReplaceOptions.ReplaceAdjustment.WholeWordsHyphenation) == DraneZo.Text.TextReplaceOptions.ReplaceAdjustment.WholeWordsHyphenation) || cellRect != null || lineStep <= 0 || selected.Count == 0)
        {
            return selected;
        }

        int num = 0;
        foreach (LineGroup item in GroupByLine(selected, rects))
        {
            if (HasVisibleText(item))
            {
                num++;
            }
        }

        bool flag = StartsWithWhitespace(firstSegment);
        if (num != 1 && !flag)
        {
            return selected;
        }

        List<LineGroup> list = GroupByLine(all, rects);
        LineGroup currentLine = null;
        foreach (LineGroup item2 in list)
        {
            if (item2.Segments.Contains(firstSegment))
            {
                currentLine = item2;
                break;
            }
        }

        if (currentLine == null)
        {
            return selected;
        }

        int num2 = list.IndexOf(currentLine);
        if (num2 < 0 || num2 + 1 >= list.Count)
        {
            return selected;
        }

        LineGroup nextLine = list[num2 + 1];
        double num3 = nextLine.LineY - currentLine.LineY;
        double num4 = Math.Max(0.5, lineStep * 0.1);
        // An empty next line or irregular spacing stops the extension. For example, lineStep 14
        // accepts spacing from 12.6 to 15.4.
        if (!HasVisibleText(nextLine) || Math.Abs(num3 - lineStep) > num4)
        {
            return selected;
        }

        RowGroup currentRow = FindRowGroupContaining(currentLine, firstSegment, rects);
        if (currentRow == null)
        {
            return selected;
        }

        // Only the row on the next line overlapping the current row by at least 30% is taken, so
        // text in other columns is ignored.
        RowGroup nextRow = FindOverlappingRowGroup(nextLine, currentRow.Bounds, rects);
        if (nextRow == null)
        {
            return selected;
        }

        List<TextSegment3> list2 = new List<TextSegment3>(selected);
        foreach (TextSegment3 item3 in nextRow.Segments)
        {
            if (!list2.Contains(item3))
            {
                list2.Add(item3);
            }
        }

        // Restores paragraph order before re-running column selection on the enlarged set.
        list2 = KeepOrder(all, list2);
        list2 = SelectColumn(list2, rects);
        return list2;
    }

    private static bool StartsWithWhitespace(TextSegment3 segment)
    {
        if (segment != null && segment.GetCharacters() != null)
        {
            string text = segment.GetCharacters().fvdt();
            if (!string.IsNullOrEmpty(text))
            {
                return char.IsWhiteSpace(text[0]);
            }
        }

        return false;
    }

    private static bool HasVisibleText(LineGroup line)
    {
        foreach (TextSegment3 item in line.Segments)
        {
            if (!IsWhitespace(item.GetCharacters().fvdt()))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Line keys are assigned afresh in this call, so grouping depends on segment order. Lines
    /// within 0.5 of either end of the range are kept.
    /// </summary>
    private static List<TextSegment3> FilterByLineRange(List<TextSegment3> segments, Dictionary<TextSegment3, DraneZo.Rectangle> rects, double fromLine, double toLine)
    {
        List<TextSegment3> list = new List<TextSegment3>();
        List<LineKey> verticalGroups = new List<LineKey>();
        foreach (TextSegment3 item in segments)
        {
            double lineY = GetLineKey((rects != null && rects.ContainsKey(item)) ? rects[item] : item.GetCachedBounds(), verticalGroups);
            if (lineY >= fromLine - 0.5 && lineY <= toLine + 0.5)
            {
                list.Add(item);
            }
        }

        return list;
    }

    /// <summary>
    /// Keeps the row containing the first segment and the rows directly above and below that
    /// overlap it, forming one column. It is skipped for fewer than two segments or when any
    /// segment reports fvdw().
    /// </summary>
    private List<TextSegment3> SelectColumn(List<TextSegment3> segments, Dictionary<TextSegment3, DraneZo.Rectangle> rects)
    {
        if (segments.Count < 2)
        {
            return segments;
        }

        foreach (TextSegment3 item in segments)
        {
            if (item.GetCharacters().fvdw())
            {
                return segments;
            }
        }

        List<LineGroup> list = GroupByLine(segments, rects);
        LineGroup currentLine = null;
        foreach (LineGroup item2 in list)
        {
            if (item2.Segments.Contains(firstSegment))
            {
                currentLine = item2;
                break;
            }
        }

        if (currentLine == null)
        {
            return segments;
        }

        RowGroup currentRow = FindRowGroupContaining(currentLine, firstSegment, rects);
        if (currentRow == null)
        {
            return segments;
        }

        List<TextSegment3> list2 = new List<TextSegment3>(currentRow.Segments);
        DraneZo.Rectangle bounds = CopyRect(currentRow.Bounds);
        int num = list.IndexOf(currentLine);
        ExtendColumn(list, rects, list2, bounds, num - 1, -1);
        ExtendColumn(list, rects, list2, bounds, num + 1, 1);
        // An empty column falls back to the input unchanged.
        if (list2.Count == 0)
        {
            return segments;
        }

        return KeepOrder(segments, list2);
    }

    /// <summary>
    /// Walks lines in one direction from startIndex, adding each overlapping row and growing
    /// bounds. The first line without an overlapping row ends the walk, so a gap line splits the
    /// column.
    /// </summary>
    private void ExtendColumn(
        List<LineGroup> lines,
        Dictionary<TextSegment3, DraneZo.Rectangle> rects,
        List<TextSegment3> column,
        DraneZo.Rectangle bounds,
        int startIndex,
        int step)
    {
        for (int i = startIndex; i >= 0 && i < lines.Count; i += step)
        {
            RowGroup row = FindOverlappingRowGroup(lines[i], bounds, rects);
            if (row == null)
            {
                break;
            }

            column.AddRange(row.Segments);
            bounds.LLX = Math.Min(bounds.LLX, row.Bounds.LLX);
            bounds.LLY = Math.Min(bounds.LLY, row.Bounds.LLY);
            bounds.URX = Math.Max(bounds.URX, row.Bounds.URX);
            bounds.URY = Math.Max(bounds.URY, row.Bounds.URY);
        }
    }

    /// <summary>
    /// Returns the wanted segments in the order of the ordered list; segments absent from it are
    /// dropped.
    /// </summary>
    private static List<TextSegment3> KeepOrder(List<TextSegment3> ordered, List<TextSegment3> wanted)
    {
        List<TextSegment3> list = new List<TextSegment3>();
        foreach (TextSegment3 item in ordered)
        {
            if (wanted.Contains(item))
            {
                list.Add(item);
            }
        }

        return list;
    }

    /// <summary>
    /// Groups segments by GetLineKey and returns the groups sorted by ascending key.
    /// </summary>
    private static List<LineGroup> GroupByLine(
        List<TextSegment3> segments,
        Dictionary<TextSegment3, DraneZo.Rectangle> rects)
    {
        List<LineKey> list = new List<LineKey>();
        SortedDictionary<double, LineGroup> sortedDictionary = new SortedDictionary<double, LineGroup>();
        foreach (TextSegment3 item in segments)
        {
            double num = GetLineKey((rects != null && rects.ContainsKey(item)) ? rects[item] : item.GetCachedBounds(), list);
            if (!sortedDictionary.TryGetValue(num, out var value))
            {
                value = new LineGroup(num);
                sortedDictionary.Add(num, value);
            }

            value.Segments.Add(item);
        }

        return new List<LineGroup>(sortedDictionary.Values);
    }

    /// <summary>
    /// Splits the line into rows and returns the row holding the segment, or null.
    /// </summary>
    private RowGroup FindRowGroupContaining(LineGroup line, TextSegment3 segment, Dictionary<TextSegment3, DraneZo.Rectangle> rects)
    {
        foreach (RowGroup item in SplitIntoRowGroups(line, rects))
        {
            if (item.Segments.Contains(segment))
            {
                return item;
            }
        }

        return null;
    }

    /// <summary>
    /// Picks the row with the largest horizontal overlap, requiring at least 30% of the narrower
    /// width. For example, row 100–200 against bounds 150–400 overlaps 50 out of 100 and qualifies.
    /// </summary>
    private RowGroup FindOverlappingRowGroup(LineGroup line, DraneZo.Rectangle bounds, Dictionary<TextSegment3, DraneZo.Rectangle> rects)
    {
        RowGroup result = null;
        double num = 0;
        List<RowGroup> list = SplitIntoRowGroups(line, rects);
        foreach (RowGroup item in list)
        {
            double num2 = HorizontalOverlap(item.Bounds, bounds);
            double num3 = Math.Min(item.Bounds.Width, bounds.Width);
            if (num2 > 0 && num3 > 0 && num2 / num3 >= 0.3 && num2 > num)
            {
                num = num2;
                result = item;
            }
        }

        return result;
    }

    /// <summary>
    /// Sorts a line's segments by left edge and starts a new row when the gap to the current row's
    /// right edge exceeds GapThreshold; otherwise the row's bounds grow.
    /// </summary>
    private List<RowGroup> SplitIntoRowGroups(
        LineGroup line,
        Dictionary<TextSegment3, DraneZo.Rectangle> rects)
    {
        LeftComparer comparer = new LeftComparer();
        comparer.Engine = this;
        comparer.Rects = rects;

        List<TextSegment3> list = new List<TextSegment3>(line.Segments);
        list.Sort(comparer.CompareByLeft);

        List<RowGroup> list2 = new List<RowGroup>();
        RowGroup current = null;
        foreach (TextSegment3 item in list)
        {
            DraneZo.Rectangle rectangle = GetLayoutRect(item, comparer.Rects);
            if (current == null || rectangle.LLX - current.Bounds.URX > GapThreshold(rectangle))
            {
                current = new RowGroup();
                current.Bounds = CopyRect(rectangle);
                list2.Add(current);
            }
            else
            {
                current.Bounds.LLX = Math.Min(current.Bounds.LLX, rectangle.LLX);
                current.Bounds.LLY = Math.Min(current.Bounds.LLY, rectangle.LLY);
                current.Bounds.URX = Math.Max(current.Bounds.URX, rectangle.URX);
                current.Bounds.URY = Math.Max(current.Bounds.URY, rectangle.URY);
            }

            current.Segments.Add(item);
        }

        return list2;
    }

    /// <summary>
    /// Negative when the spans are apart, which FindOverlappingRowGroup rejects.
    /// </summary>
    private static double HorizontalOverlap(DraneZo.Rectangle first, DraneZo.Rectangle second)
    {
        return Math.Min(first.URX, second.URX) - Math.Max(first.LLX, second.LLX);
    }

    /// <summary>
    /// A gap over 1.1 times the segment height, but never below 2, separates rows. For example,
    /// height 10 allows gaps up to 11.
    /// </summary>
    private static double GapThreshold(DraneZo.Rectangle rect)
    {
        double minimum_threshold = 2;
        return Math.Max(minimum_threshold, rect.Height * 1.1);
    }

    private static DraneZo.Rectangle GetRect(TextSegment3 segment, Dictionary<TextSegment3, DraneZo.Rectangle> rects)
    {
        if (rects != null && rects.ContainsKey(segment))
        {
            return rects[segment];
        }

        return segment.GetCachedBounds();
    }

    /// <summary>
    /// The first segment is widened to the replacement width when that is larger, so row splitting
    /// sees the space the new text will take.
    /// </summary>
    private DraneZo.Rectangle GetLayoutRect(TextSegment3 segment, Dictionary<TextSegment3, DraneZo.Rectangle> rects)
    {
        DraneZo.Rectangle rectangle = GetRect(segment, rects);
        if (segment != firstSegment || replacementWidth <= rectangle.Width)
        {
            return rectangle;
        }

        DraneZo.Rectangle rectangle2 = CopyRect(rectangle);
        rectangle2.URX = Math.Max(rectangle2.URX, rectangle2.LLX + replacementWidth);
        return rectangle2;
    }

    /// <summary>
    /// Removes whitespace segments that do not overlap any visible segment's line. Empty text
    /// counts as whitespace here.
    /// </summary>
    private static List<TextSegment3> RemoveStrayWhitespace(
        List<TextSegment3> spansInGroup,
        Dictionary<TextSegment3, DraneZo.Rectangle> spanRectangles)
    {
        List<TextSegment3> list = new List<TextSegment3>(spansInGroup);
        foreach (TextSegment3 item2 in spansInGroup)
        {
            if (!IsWhitespace(item2.GetCharacters().fvdt()))
            {
                continue;
            }

            bool flag = true;
            foreach (TextSegment3 item in spansInGroup)
            {
                if (item != item2 && !IsWhitespace(item.GetCharacters().fvdt()) && OverlapsOnLine(item2, item, spanRectangles))
                {
                    flag = false;
                    break;
                }
            }

            if (flag)
            {
                list.Remove(item2);
            }
        }

        return list;
    }

    /// <summary>
    /// True only for a whitespace segment lying on the line of some visible segment in the list.
    /// </summary>
    private static bool IsWhitespaceOverlapping(
        TextSegment3 segment, List<TextSegment3> others,
        Dictionary<TextSegment3, DraneZo.Rectangle> rects)
    {
        if (!IsWhitespace(segment.GetCharacters().fvdt()))
        {
            return false;
        }

        foreach (TextSegment3 item in others)
        {
            if (item == segment)
            {
                continue;
            }

            if (!IsWhitespace(item.GetCharacters().fvdt()) && OverlapsOnLine(segment, item, rects))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Segments on the same baseline overlap. Otherwise only a zero-width first segment can match:
    /// it needs vertical overlap of at least half the shorter height in the second segment's page
    /// frame, and its origin X within the second's span.
    /// </summary>
    private static bool OverlapsOnLine(TextSegment3 first, TextSegment3 second, Dictionary<TextSegment3, DraneZo.Rectangle> rects)
    {
        if (SameBaseline(first, second))
        {
            return true;
        }

        if (Math.Abs(first.GetWidth(false)) >= 0.01)
        {
            return false;
        }

        DraneZo.Rectangle rectangle = GetRect(first, rects);
        DraneZo.Rectangle rectangle2 = GetRect(second, rects);
        Matrix2D matrix = Matrix2D.FromPage(second);
        double num = Math.Min(matrix.TransformedMaxY(rectangle), matrix.TransformedMaxY(rectangle2)) - Math.Max(matrix.TransformedMinY(rectangle), matrix.TransformedMinY(rectangle2));
        double num2 = Math.Min(matrix.TransformedMaxY(rectangle) - matrix.TransformedMinY(rectangle), matrix.TransformedMaxY(rectangle2) - matrix.TransformedMinY(rectangle2));
        if (num <= 0 || num2 <= 0 || num < num2 * 0.5)
        {
            return false;
        }

        double num3 = matrix.TransformX(first.GetOffsetX(0), first.GetOffsetY(0, DraneZo.Text.CoordinateOrigin.BaseLine));
        double num4 = matrix.TransformedMinX(rectangle2);
        double num5 = matrix.TransformedMaxX(rectangle2);
        // The horizontal tolerance is 10% of the second segment's line height, at least 0.5.
        double tolerance = Math.Max(0.5, Math.Abs(second.GetLineHeight()) * 0.1);
        return num3 >= num4 - tolerance && num3 <= num5 + tolerance;
    }

    /// <summary>
    /// Requires nearly parallel text directions (absolute dot product of matrix first rows at least
    /// 0.999, so opposite directions also pass). Baseline Y values in the first segment's frame
    /// must agree within max(0.5, 10% of the smaller line height).
    /// </summary>
    private static bool SameBaseline(TextSegment3 first, TextSegment3 second)
    {
        Matrix2D matrix = Matrix2D.FromPage(first);
        Matrix2D matrix2 = Matrix2D.FromPage(second);
        if (Math.Abs(matrix.M11 * matrix2.M11 + matrix.M12 * matrix2.M12) < 0.999)
        {
            return false;
        }

        double num = first.GetOffsetX(0);
        double num2 = first.GetOffsetY(0, DraneZo.Text.CoordinateOrigin.BaseLine);
        double num3 = second.GetOffsetX(0);
        double num4 = second.GetOffsetY(0, DraneZo.Text.CoordinateOrigin.BaseLine);
        double num5 = matrix.TransformY(num, num2);
        double num6 = matrix.TransformY(num3, num4);
        // For example, line heights 12 and 10 give a tolerance of 1.0.
        double tolerance = Math.Max(0.5, Math.Min(Math.Abs(first.GetLineHeight()), Math.Abs(second.GetLineHeight())) * 0.1);
        return Math.Abs(num5 - num6) <= tolerance;
    }

    /// <summary>
    /// Fills indented with a flag per line and returns how many lines are indented. A left-aligned
    /// line counts when its left edge exceeds the paragraph's leftmost edge by more than twice the
    /// ComputeScaledWidth value; a right-aligned line counts when its right edge falls short of the
    /// rightmost by that amount.
    /// </summary>
    private int MarkIndentedLines(
        SortedDictionary<double, double> edges, ref SortedDictionary<double, bool> indented,
        Dictionary<double, bool> alignment)
    {
        double num = double.MaxValue;
        double num2 = double.MinValue;
        foreach (KeyValuePair<double, double> item in edges)
        {
            if (alignment[item.Key])
            {
                if (item.Value > num2)
                {
                    num2 = item.Value;
                }
            }
            else if (item.Value < num)
            {
                num = item.Value;
            }
        }

        double num3 = 2 * firstSegment.ComputeScaledWidth(130.0 * firstSegment.GetGraphicsState().gdtz() / 1000.0);
        int num4 = 0;
        foreach (KeyValuePair<double, double> item2 in edges)
        {
            bool flag = (alignment[item2.Key] ? (item2.Value < num2 - num3) : (item2.Value > num + num3));
            indented.Add(item2.Key, flag);
            if (flag)
            {
                num4++;
            }
        }

        return num4;
    }

    /// <summary>
    /// Records per line the outermost edge: the smallest LLX, or the largest URX for right-aligned
    /// lines. The first segment of a line sets the value even if it is whitespace; later whitespace
    /// never moves it.
    /// </summary>
    private static SortedDictionary<double, double> GetLineEdges(
            List<TextSegment3> spansInGroup,
            Dictionary<TextSegment3, DraneZo.Rectangle> spanRectangles,
            Dictionary<double, bool> alignmentMode)
    {
        SortedDictionary<double, double> sortedDictionary = new SortedDictionary<double, double>();
        List<LineKey> list = new List<LineKey>();
        foreach (TextSegment3 item in spansInGroup)
        {
            DraneZo.Rectangle rectangle = spanRectangles[item];
            double num = GetLineKey(rectangle, list);
            bool alignRight = alignmentMode[num];
            double value = (alignRight ? rectangle.URX : rectangle.LLX);
            if (sortedDictionary.ContainsKey(num))
            {
                if ((alignRight ? value > sortedDictionary[num] : value < sortedDictionary[num]) && !IsWhitespace(item.GetCharacters().fvdt()))
                {
                    sortedDictionary[num] = value;
                }
            }
            else
            {
                sortedDictionary.Add(num, value);
            }
        }

        return sortedDictionary;
    }

    /// <summary>
    /// A line is right-aligned when any of its segments reports fvdw().
    /// </summary>
    private static Dictionary<double, bool> GetLineAlignment(List<TextSegment3> list, Dictionary<TextSegment3, DraneZo.Rectangle> rects)
    {
        Dictionary<double, bool> dictionary = new Dictionary<double, bool>();
        List<LineKey> list2 = new List<LineKey>();
        foreach (TextSegment3 item in list)
        {
            DraneZo.Rectangle rect = rects[item];
            double num = GetLineKey(rect, list2);
            bool flag = item.GetCharacters().fvdw();
            if (dictionary.ContainsKey(num))
            {
                dictionary[num] = dictionary[num] || flag;
            }
            else
            {
                dictionary.Add(num, flag);
            }
        }

        return dictionary;
    }

    /// <summary>
    /// Assigns a rectangle to the first existing key whose bounds overlap it vertically, growing
    /// those bounds; otherwise it starts a new key at the rounded LLY (99.6 gives 100). Because
    /// bounds grow, results depend on the order of calls.
    /// </summary>
    private static double GetLineKey(DraneZo.Rectangle rect, List<LineKey> keys)
    {
        for (int i = 0; i < keys.Count; i++)
        {
            if (VerticallyOverlap(rect, keys[i].Bounds))
            {
                keys[i].Bounds.LLX = Math.Min(keys[i].Bounds.LLX, rect.LLX);
                keys[i].Bounds.LLY = Math.Min(keys[i].Bounds.LLY, rect.LLY);
                keys[i].Bounds.URX = Math.Max(keys[i].Bounds.URX, rect.URX);
                keys[i].Bounds.URY = Math.Max(keys[i].Bounds.URY, rect.URY);
                return keys[i].LineY;
            }
        }

        double num = Math.Round(rect.LLY);
        keys.Add(new LineKey(num, CopyRect(rect)));
        return num;
    }

    /// <summary>
    /// Overlap must cover at least half of the shorter height. For example, 100–110 and 105–125
    /// overlap by 5 out of 10 and match.
    /// </summary>
    private static bool VerticallyOverlap(DraneZo.Rectangle first, DraneZo.Rectangle second)
    {
        double num = Math.Min(first.URY, second.URY) - Math.Max(first.LLY, second.LLY);
        if (num <= 0)
        {
            return false;
        }

        double num2 = Math.Min(first.Height, second.Height);
        return num >= num2 * 0.5;
    }

    /// <summary>
    /// Empty text counts as whitespace because the loop finds no non-space character.
    /// </summary>
    private static bool IsWhitespace(string text)
    {
        foreach (char c in text)
        {
            if (!char.IsWhiteSpace(c))
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Cuts one line that fits maxWidth from the front of text, returns it and leaves the rest in
    /// text. A last word overflowing by less than 20% of the font size is kept by squeezing
    /// state.HorizontalScaling.
    /// </summary>
    internal static string SplitLineToWidth(double maxWidth, DraneZo.Text.TextState state, ref string text)
    {
        double num = 0;
        int num2 = -1;
        double num3 = Math.Abs(state.FontSize) * 0.2;
        StringBuilder stringBuilder = new StringBuilder();
        int i;
        for (i = 0; i < text.Length; i++)
        {
            if (!FontResolver8.TrySubstituteFont(text[i].ToString(), state.Font, out var newFont))
            {
                state.Font = newFont;
            }

            double num4 = state.MeasureString(text[i].ToString());
            num += num4;
            if (num <= maxWidth)
            {
                stringBuilder.Append(text[i]);
                if (text[i] == ' ')
                {
                    num2 = i;
                }

                continue;
            }

            // An overflowing space ends the line there; the space itself is dropped from both
            // parts.
            if (text[i] == ' ')
            {
                text = text.Remove(0, i + 1);
                return stringBuilder.ToString();
            }

            // Only a word's final character gets the squeeze. For example, maxWidth 100, total 102
            // and font size 12 give overflow 2, under 2.4, so scaling becomes about 98.04.
            if (i == text.Length - 1 || text[i + 1] == ' ')
            {
                double num5 = num - maxWidth;
                if (num5 < num3)
                {
                    stringBuilder.Append(text[i]);
                    state.HorizontalScaling = (float)(100.0 * maxWidth / num);
                    text = text.Remove(0, i + 1);
                    return stringBuilder.ToString();
                }
            }

            // Breaks at the last space seen: the builder is cut from that space onward and text
            // loses everything through it. A space at index 0 is not used as a break.
            if (num2 > 0)
            {
                stringBuilder.Remove(num2, i - num2);
                text = text.Remove(0, num2 + 1);
                return stringBuilder.ToString();
            }

            // Returns an empty line, leaving text untouched, when the first word alone overflows.
            return string.Empty;
        }

        // Everything fitted, so nothing remains.
        text = string.Empty;
        return stringBuilder.ToString();
    }

    /// <summary>
    /// Rounded line key plus the growing vertical extent used to match later rectangles to it.
    /// </summary>
    private readonly struct LineKey
    {
        internal readonly double LineY;
        internal readonly DraneZo.Rectangle Bounds;

        internal LineKey(double lineY, DraneZo.Rectangle bounds)
        {
            LineY = lineY;
            Bounds = bounds;
        }
    }

    /// <summary>
    /// Comparison delegate for SplitIntoRowGroups that orders segments by the left edge of their
    /// layout rectangle.
    /// </summary>
    private sealed class LeftComparer
    {
        public ReplaceLayoutEngine Engine;

        public Dictionary<TextSegment3, DraneZo.Rectangle> Rects;

        internal int CompareByLeft(TextSegment3 first, TextSegment3 second)
        {
            return Engine.GetLayoutRect(first, Rects).LLX.CompareTo(Engine.GetLayoutRect(second, Rects).LLX);
        }
    }

    /// <summary>
    /// Horizontally contiguous run of segments on one line, with their combined bounds.
    /// </summary>
    private sealed class RowGroup
    {
        internal DraneZo.Rectangle Bounds;

        internal List<TextSegment3> Segments = new List<TextSegment3>();
    }

    /// <summary>
    /// All segments sharing one line key, in insertion order.
    /// </summary>
    private sealed class LineGroup
    {
        internal double LineY;

        internal List<TextSegment3> Segments = new List<TextSegment3>();

        internal LineGroup(double lineY)
        {
            LineY = lineY;
        }
    }
}
