/*
 * Re-lays out a paragraph after the text of one item in a TextFragment changes width. The
 * constructor finds the item in Segments[1], gathers the nearby items that form its paragraph, and
 * records a box for each candidate. AdjustLines then takes one of two paths. It either wraps the
 * item's own characters inside a free page area, or it builds lines, shifts the items after the
 * replaced one, moves words between lines and optionally widens spaces. Static fields carry the
 * last paragraph box and the table cells of one page over to later instances, and are reset when
 * the fragment's page belongs to another document. Construct first, then call AdjustLines once;
 * TakeFittingText stands apart and uses no instance state.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using DraneZo;
using DraneZo.Text;

/// <summary>
/// Holds the working state for adjusting one fragment. The four static fields are shared by every
/// instance, so consecutive fragments of the same document and page reuse the same paragraph box
/// and table cells.
/// </summary>
internal sealed class TextFragmentAdjuster
{
    /// <summary>
    /// Width passed to the constructor; the right limit of the item and the shift of the items
    /// after it are both measured against it.
    /// </summary>
    private double _textWidth;
    private TextFragment _fragment;
    private TextItem _item;
    private DraneZo.Page _page;
    private List<TextItem> _paragraphItems;
    /// <summary>
    /// Box of every candidate item, running from its baseline up by its font height. The right
    /// limit, IsOtherItemTopAt, GetFreeArea and HasAdjacentItem all read it.
    /// </summary>
    private Dictionary<TextItem, DraneZo.Rectangle> _itemBoxes;
    /// <summary>
    /// Paragraph box from an earlier instance, reused when the next item's box corner lies inside
    /// it; GetCachedParagraphBox clears it otherwise.
    /// </summary>
    private static DraneZo.Rectangle s_cachedParagraphBox;
    private static int s_tablePageNumber;
    /// <summary>
    /// Table cell rectangles found on page s_tablePageNumber. They are recomputed only when the
    /// page number differs.
    /// </summary>
    private static DraneZo.Rectangle[] s_tableRectangles;
    /// <summary>
    /// Document whose caches the static fields hold; a fragment from another document clears them.
    /// </summary>
    private static DraneZo.Document s_document;
    /// <summary>
    /// True only when the collected paragraph is exactly the replaced item alone. Together with
    /// form filling mode, it decides whether TryWrapInArea handles the layout.
    /// </summary>
    private bool _isSingleItem;
    private bool _ignoreParagraphs;

    internal TextFragmentAdjuster(TextFragment fragment, double textWidth)
    {
        if (fragment.Page != null)
        {
            // Fragments without a Page leave the static caches untouched, so they keep whatever
            // the previous fragment stored.
            if (s_document != fragment.Page.gzhr)
            {
                s_cachedParagraphBox = null;
                s_tablePageNumber = 0;
                s_tableRectangles = null;
                s_document = fragment.Page.gzhr;
            }
        }
        _textWidth = textWidth;
        _fragment = fragment;
        // The same item is fetched again inside CollectParagraphItems, and both must refer to it
        // for the _isSingleItem test to hold.
        _item = fragment.Segments[1].hbih();
        // Must be set before CollectParagraphItems runs, because that method returns every
        // candidate unfiltered when this flag is true.
        _ignoreParagraphs = fragment.ReplaceOptions != null && fragment.ReplaceOptions.IgnoreParagraphs;
        _paragraphItems = CollectParagraphItems(_fragment, _textWidth);
        _isSingleItem = _paragraphItems.Count == 1 && _paragraphItems[0] == _item;
    }

    /// <summary>
    /// Reflows the paragraph in place by moving items with ebij and splitting them; nothing is
    /// returned. Lines before the one holding _item only take part through a rewrap into the
    /// previous line.
    /// </summary>
    internal void AdjustLines()
    {
        // A true result means the item was already wrapped inside a free area, so none of the line
        // logic runs.
        if (TryWrapInArea(_item))
        {
            return;
        }
        List<TextItem> paragraphItems = _paragraphItems;
        double textWidth = _textWidth;
        bool hyphenate = false;
        double rightAdjustment = 0d;
        double rightLimit = 0.0;
        double itemWidth = _item.ebhu(false);
        if (_fragment.ReplaceOptions != null)
        {
            hyphenate = (_fragment.ReplaceOptions.ReplaceAdjustmentAction & TextReplaceOptions.ReplaceAdjustment.WholeWordsHyphenation) == TextReplaceOptions.ReplaceAdjustment.WholeWordsHyphenation;
            rightAdjustment = _fragment.ReplaceOptions.RightAdjustment;
        }
        // The right limit is the furthest right edge of any boxed item; the replaced item counts
        // with its left edge plus _textWidth. Example: item LLX 100, textWidth 250 gives 350;
        // another box ending at 320 leaves 350; a RightAdjustment of 10 makes 360. Max then keeps
        // the limit from falling left of the item's own x.
        foreach (KeyValuePair<TextItem, DraneZo.Rectangle> itemBox in _itemBoxes)
        {
            double right = itemBox.Key != _item ? itemBox.Value.URX : (itemBox.Value.LLX + _textWidth);
            if (right > rightLimit)
            {
                rightLimit = right;
            }
        }
        rightLimit = Math.Max(rightLimit + rightAdjustment, _item.ebff(0));
        // When an item's right end at its baseline lies in a table cell, the limit becomes the
        // cell's right edge minus half of chih(). Example: cell URX 400 and chih 12 give 394.
        // Every matching item overwrites the limit, so the last one in paragraph order wins. A
        // cell lower than twice chih also turns hyphenation off.
        foreach (TextItem item in paragraphItems)
        {
            double width = item.ebhu(false);
            double itemRight = item.ebff(0) + width;
            if (s_tableRectangles != null && s_tableRectangles.Length > 0)
            {
                DraneZo.Rectangle[] cells = s_tableRectangles;
                foreach (DraneZo.Rectangle cell in cells)
                {
                    if (cell.Contains(new DraneZo.Point(itemRight, item.ebfg(0, CoordinateOrigin.BaseLine)), false))
                    {
                        rightLimit = cell.URX - item.ebfc().chih() * 0.5;
                        if (!(cell.Height < item.ebfc().chih() * 2f))
                        {
                            break;
                        }
                        hyphenate = false;
                        break;
                    }
                }
            }
        }
        // Lines come from LineLayoutBuilder fed with the paragraph items. Each line's item list is
        // edited in place below.
        LineLayoutBuilder layoutBuilder = new LineLayoutBuilder();
        layoutBuilder.bpgz(paragraphItems);
        TextLine[] lines = layoutBuilder.bpgy();
        // next is the line that words wrap into, carried over between iterations; overflow
        // collects items pushed past the last line.
        List<TextItem> next = null;
        bool itemLineFound = false;
        List<TextItem> overflow = new List<TextItem>();
        for (int lineIndex = 0; lineIndex < lines.Length; lineIndex++)
        {
            TextLine line = lines[lineIndex];
            List<TextItem> lineItems = line.gaon();
            List<TextItem> currentLine = null;
            // An item with empty agwg() text is not placed by the builder. When its y lies within
            // gaoi() of the line's gaoj(), it is inserted before the first item that is not left
            // of it. Example: items at x 10, 50 and 90 with the item at 60 give index 2.
            if (_item.ebez().agwg() == string.Empty && Math.Abs(_item.ebfg(0) - line.gaoj()) < line.gaoi())
            {
                int insertIndex = lineItems.Count;
                double itemLeft = _item.ebff(0);
                bool placed = false;
                for (int itemIndex = 0; itemIndex < lineItems.Count && !placed; itemIndex++)
                {
                    if (!(lineItems[itemIndex].ebff(0) < itemLeft))
                    {
                        insertIndex = itemIndex;
                        placed = true;
                    }
                }
                lineItems.Insert(insertIndex, _item);
            }
            // Empty lines are skipped before the contains test, so an empty line never starts the
            // reflow.
            if (lineItems.Count == 0)
            {
                continue;
            }
            bool containsItem = lineItems.Contains(_item);
            if (containsItem)
            {
                itemLineFound = true;
                // Items after _item move by the difference between its measured width and
                // textWidth. Example: 80 measured against 60 moves them right by 20.
                double shift = itemWidth - textWidth;
                currentLine = lineItems;
                next = lineItems;
                // On a later line with hyphenation, spacing of the other items is refreshed and
                // the shift uses their current spacing. Words may then be pulled back onto the
                // previous line to fill the room left before rightLimit.
                if (lineIndex > 0 && hyphenate)
                {
                    List<TextItem> otherItems = new List<TextItem>(lineItems);
                    otherItems.Remove(_item);
                    RefreshItems(otherItems);
                    ShiftItems(lineItems, shift, true);
                    List<TextItem> previousLine = lines[lineIndex - 1].gaon();
                    if (previousLine.Count > 0)
                    {
                        TextItem previousLast = previousLine[previousLine.Count - 1];
                        double previousRight = previousLast.ebff(0) + previousLast.ebhu(false);
                        RewrapLines(ref previousLine, ref next, rightLimit - previousRight);
                    }
                }
                else
                {
                    ShiftItems(lineItems, shift, false);
                }
            }
            // Once the item's line has been seen, this block runs for it and for every later line.
            if (itemLineFound)
            {
                double spaceToDistribute = 0.0;
                if (containsItem)
                {
                    spaceToDistribute = textWidth - itemWidth;
                }
                if (hyphenate)
                {
                    // On lines after the item's line, the items in next are packed again from its
                    // first item's x. Each item goes directly after the previous one by width,
                    // after RefreshItems has updated them.
                    if (!containsItem && next.Count > 0)
                    {
                        double adjustedWidth = 0.0;
                        double left = next[0].ebff(0);
                        RefreshItems(next);
                        foreach (TextItem item in next)
                        {
                            if (item.GetType() == typeof(SpaceAdjustableText))
                            {
                                adjustedWidth += ((SpaceAdjustableText)item).adcd();
                            }
                            item.ebij((float)left, (float)item.ebfg(0), CoordinateOrigin.Descender);
                            left += item.ebhu(false);
                        }
                    }
                    // The current line is rewrapped against the following one using the room left
                    // before rightLimit. Positive room pulls words up and negative room pushes
                    // them down; the space left on the line is then recomputed for
                    // AdjustSpaceWidth.
                    if (lineIndex < lines.Length)
                    {
                        int nextIndex = lineIndex + 1;
                        List<TextItem> wrappedLine = next;
                        // The last line wraps into a new empty list, which becomes next for the
                        // overflow loop below.
                        List<TextItem> followingLine = ((nextIndex != lines.Length) ? lines[nextIndex].gaon() : new List<TextItem>());
                        // An empty line to wrap ends the whole adjustment here, not just this
                        // iteration.
                        if (wrappedLine.Count == 0)
                        {
                            return;
                        }
                        TextItem lastItem = wrappedLine[wrappedLine.Count - 1];
                        double lineRight = lastItem.ebff(0) + lastItem.ebhu(false);
                        double gap = rightLimit - lineRight;
                        RewrapLines(ref wrappedLine, ref followingLine, gap);
                        currentLine = wrappedLine;
                        next = followingLine;
                        lastItem = wrappedLine[wrappedLine.Count - 1];
                        lineRight = lastItem.ebff(0) + lastItem.ebhu(false);
                        spaceToDistribute = rightLimit - lineRight;
                    }
                }
                bool adjustSpaceWidth = false;
                if (_fragment.ReplaceOptions != null)
                {
                    adjustSpaceWidth = (_fragment.ReplaceOptions.ReplaceAdjustmentAction & TextReplaceOptions.ReplaceAdjustment.AdjustSpaceWidth) == TextReplaceOptions.ReplaceAdjustment.AdjustSpaceWidth;
                }
                // Only with the AdjustSpaceWidth flag is the remaining room spread over the word
                // separators of the current line.
                if (adjustSpaceWidth)
                {
                    AdjustSpaceWidth(currentLine, spaceToDistribute);
                }
                // Only on the last line with hyphenation is the line checked against the right
                // limit, or against the GeometryUtil.dwup value for PageUnit.A4 when no page is
                // found. Trailing items are rewrapped into overflow; overflow items are appended
                // back to next and the check repeats while overflow is non-empty.
                do
                {
                    if (overflow.Count > 0)
                    {
                        next.AddRange(overflow);
                    }
                    overflow.Clear();
                    int count = next.Count;
                    if (hyphenate && count > 0 && lineIndex + 1 >= lines.Length)
                    {
                        TextItem lastNext = next[count - 1];
                        double nextRight = lastNext.ebff(0) + lastNext.ebhu(false);
                        double nextLeft = next[0].ebff(0);
                        DraneZo.Page page = null;
                        // The page is taken from the first paragraph item whose chjn() is a Page;
                        // later items are not consulted.
                        foreach (TextItem paragraphItem in _paragraphItems)
                        {
                            if (page == null)
                            {
                                page = paragraphItem.ebfc().chjn() as DraneZo.Page;
                            }
                        }
                        double gap;
                        if (page != null)
                        {
                            double limit = rightLimit;
                            // With a single item on the line, its left x is also subtracted from
                            // the limit before the gap is taken.
                            if (next.Count == 1)
                            {
                                limit -= nextLeft;
                            }
                            gap = limit - nextRight;
                        }
                        else
                        {
                            GeometryUtil.dwup(PageUnit.A4, out gap, out double _);
                            gap -= nextRight;
                        }
                        // Items are moved down only when the line overruns the limit and no item
                        // outside the paragraph has its top at this line's y.
                        if (!IsOtherItemTopAt(paragraphItems, next[0].ebfg(0)) && gap < 0.0)
                        {
                            RewrapLines(ref next, ref overflow, gap);
                        }
                    }
                }
                while (overflow.Count > 0);
            }
        }
    }

    /// <summary>
    /// Corrects x positions along one line. Each item moves left by the spacing change accumulated
    /// from SpaceAdjustableText items before it, and every item after _item also moves right by
    /// shift. Fewer than two items, or a shift under 0.05, leaves the line as is.
    /// </summary>
    internal void ShiftItems(List<TextItem> items, double shift, bool useCurrentSpacing)
    {
        if (items.Count < 2 || Math.Abs(shift) < 0.05)
        {
            return;
        }
        bool itemPassed = false;
        bool shiftFollowing = false;
        double spacingOffset = 0.0;
        foreach (TextItem item in items)
        {
            double offset = spacingOffset;
            // The exact type is compared, so subclasses of SpaceAdjustableText add no spacing
            // offset.
            if (item.GetType() == typeof(SpaceAdjustableText))
            {
                // useCurrentSpacing chooses adcd() with no argument over adcd(shift) for each
                // adjustable item's contribution.
                spacingOffset = (useCurrentSpacing ? (spacingOffset + ((SpaceAdjustableText)item).adcd()) : (spacingOffset + ((SpaceAdjustableText)item).adcd(shift)));
            }
            // offset was read before the item's own contribution was added, so an item is moved
            // only by the items before it.
            if (Math.Abs(offset) > 0.05)
            {
                item.ebij((float)(item.ebff(0) - offset), (float)item.ebfg(0), CoordinateOrigin.Descender);
            }
            // Neither _item nor anything before it gets the shift; only the items that follow it
            // do.
            if (item == _item)
            {
                itemPassed = true;
            }
            else if (itemPassed)
            {
                shiftFollowing = true;
            }
            if (shiftFollowing)
            {
                item.ebij((float)(item.ebff(0) + shift), (float)item.ebfg(0), CoordinateOrigin.Descender);
            }
        }
    }

    /// <summary>
    /// Spreads extraWidth evenly over the spaces and tabs of a line and moves each item right by
    /// the width added before it. Zero or negative extra width changes nothing.
    /// </summary>
    private static void AdjustSpaceWidth(List<TextItem> items, double extraWidth)
    {
        if (extraWidth <= 0.0)
        {
            return;
        }
        double offset = 0.0;
        int separatorCount = 0;
        // Trailing whitespace of the last item is trimmed when counting and assigning, so space at
        // the line end receives no extra width.
        TextItem lastItem = items[items.Count - 1];
        foreach (TextItem item in items)
        {
            string text = ((item == lastItem) ? item.ebez().agwf().TrimEnd() : item.ebez().agwf());
            for (int index = 0; index < text.Length; index++)
            {
                if (IsWordSeparator(item.ebez().agwf()[index]))
                {
                    separatorCount++;
                }
            }
        }
        // Example: 12 units over 4 separators gives 3 each, and an item after two of them moves
        // right by 6.
        double widthPerSeparator = extraWidth / separatorCount;
        foreach (TextItem item in items)
        {
            // The item moves by the offset gathered before it, so the first item keeps its x.
            item.ebij((float)(item.ebff(0) + offset), (float)item.ebfg(0), CoordinateOrigin.Descender);
            if (item.GetType() != typeof(SpaceAdjustableText))
            {
                continue;
            }
            int index = 0;
            while (index < ((item == lastItem) ? item.ebez().agwf().TrimEnd().Length : item.ebez().agwf().Length))
            {
                // Indexes already present in adbw() are not given width again.
                if (IsWordSeparator(item.ebez().agwf()[index]) && !((SpaceAdjustableText)item).adbw().ContainsKey(index))
                {
                    offset += widthPerSeparator;
                    ((SpaceAdjustableText)item).adcc(index, widthPerSeparator);
                }
                index++;
            }
        }
    }

    /// <summary>
    /// Moves items between a line and the next one according to gap. A negative gap pushes trailing
    /// words down; a positive gap pulls leading words up. Returns the moved width, negative when
    /// moving down. Both lists are replaced by ref only when a move is attempted, and a gap under 1
    /// in magnitude does nothing.
    /// </summary>
    private double RewrapLines(ref List<TextItem> line, ref List<TextItem> nextLine, double gap)
    {
        if (Math.Abs(gap) < 1.0)
        {
            return 0.0;
        }
        double movedWidth = 0.0;
        TextItem nextFirst = nextLine.Count != 0 ? nextLine[0] : null;
        TextItem lineLast = line[line.Count - 1];
        double lineRight = lineLast.ebff(0) + lineLast.ebhu(false);
        double lineBaseline = lineLast.ebfg(0);
        double nextLeft = nextFirst != null ? nextFirst.ebff(0) : line[0].ebff(0);
        // With no next line, the new baseline lies one line below: chih times |chit().ambg()|
        // times AdjustmentNewLineSpacing. Example: y 700, chih 12, factor 1 and spacing 1.2 give
        // 685.6. This path reads ReplaceOptions, so it requires them.
        double nextBaseline = nextFirst != null ? nextFirst.ebfg(0) : lineLast.ebfg(0) - lineLast.ebfc().chih() * Math.Abs(lineLast.ebfc().chit().ambg()) * _fragment.ReplaceOptions.AdjustmentNewLineSpacing;
        List<TextItem> newLine = new List<TextItem>(line);
        List<TextItem> newNextLine = new List<TextItem>(nextLine);
        // For a negative gap, the limit is the new right edge of the line; for a positive gap, it
        // is how far into the next line words may be taken. Example: right 500, gap -40 give 460;
        // next left 72, gap 30 give 102.
        double limit = lineRight + gap;
        if (gap > 0.0)
        {
            limit = nextLeft + gap;
        }
        // A limit outside the span from the next line's left to this line's right moves nothing.
        // Example: right 500 and gap -500 give 0, which is below a next left of 72.
        if (limit < nextLeft || limit > lineRight)
        {
            return 0.0;
        }
        bool canSplit = false;
        // Each item gets a split index. int.MaxValue means the whole item moves down: it starts at
        // or after the limit, has no break text, or its first word already passes the limit.
        // Otherwise the index is the last separator whose preceding text still fits.
        if (gap < 0.0)
        {
            Dictionary<TextItem, int> splitIndexes = new Dictionary<TextItem, int>();
            foreach (TextItem item in line)
            {
                // _page is filled lazily here, which is what later lets ReportMovedItem write
                // messages.
                if (_page == null && item.ebfc().chjn() is DraneZo.Page)
                {
                    _page = item.ebfc().chjn() as DraneZo.Page;
                }
                double left = item.ebff(0);
                double right = left + item.ebhu(false);
                if (left >= limit)
                {
                    splitIndexes.Add(item, int.MaxValue);
                }
                else if (!ContainsBreakText(item))
                {
                    splitIndexes.Add(item, int.MaxValue);
                }
                else
                {
                    string text = item.ebez().agwg();
                    if (left + item.ebhu(0, IndexOfFirstSeparator(text), false) > limit)
                    {
                        splitIndexes.Add(item, int.MaxValue);
                    }
                    else
                    {
                        int splitIndex = IndexOfLastSeparator(text);
                        if (right > limit)
                        {
                            // charCount counts a surrogate pair as one character, and that count
                            // is the length passed to ebhu when the prefix before a separator is
                            // measured.
                            int charCount = 0;
                            for (int index = 0; index < text.Length; index++)
                            {
                                char c = text[index];
                                bool isSurrogatePair = char.IsSurrogatePair(text, index);
                                if (!IsWordSeparator(c))
                                {
                                    if (isSurrogatePair)
                                    {
                                        index++;
                                    }
                                    charCount++;
                                }
                                else
                                {
                                    if (left + item.ebhu(0, charCount, false) < limit)
                                    {
                                        splitIndex = index;
                                    }
                                    if (isSurrogatePair)
                                    {
                                        index++;
                                    }
                                    charCount++;
                                }
                            }
                        }
                        splitIndexes.Add(item, splitIndex);
                        canSplit = true;
                    }
                }
            }
            // If no item can be split at a separator, the lines stay as they were.
            if (!canSplit)
            {
                return 0.0;
            }
            // Walking from the last item back: an item split at its last character stops the walk,
            // an item with a lower split index is cut and its tail starts the next line, and any
            // other item moves down whole.
            for (int itemIndex = line.Count - 1; itemIndex >= 0; itemIndex--)
            {
                TextItem item = line[itemIndex];
                double width = item.ebhu(false);
                int lastCharIndex = item.ebez().agwg().Length - 1;
                int splitIndex = splitIndexes[item];
                if (splitIndex == lastCharIndex)
                {
                    break;
                }
                if (splitIndex < lastCharIndex)
                {
                    TextItem tail = null;
                    int textLength = item.ebez().agwg().Length;
                    // The item keeps text up to splitIndex and the rest comes back as tail;
                    // ApplyReplacement then points segments holding the item at the replacement.
                    item.__nd1ef3c3074c1cbee443ed1c5(0, splitIndex, out tail);
                    SegmentReplacement replacement = new SegmentReplacement(item, tail, textLength);
                    ApplyReplacement(replacement);
                    // The break text is appended to the moved part only when it joins a breakable
                    // next item that is not ebkd() and neither side already carries break text at
                    // the meeting ends.
                    if (nextFirst is BreakableText && !nextFirst.ebkd() && !StartsWithBreakText(nextFirst) && !EndsWithBreakText(tail))
                    {
                        tail.__n336e4b3951c7c653382696b7(new TextValue(string.Concat(tail.ebez().agwg(), StringTable2.eqpa(734835778))));
                    }
                    ReportMovedItem(tail, true);
                    width = tail.ebhu(false);
                    movedWidth -= width;
                    // The moved part takes the next line's left x and baseline, and every item
                    // already on that line moves right by its width.
                    tail.ebij((float)nextLeft, (float)nextBaseline, CoordinateOrigin.Descender);
                    tail.ebke(true);
                    // A nonzero ebey().fmeo on the first item of the line has ApplyClipping update
                    // the clip for the moved item.
                    if (line[0].ebey().fmeo != 0)
                    {
                        ApplyClipping(tail, line[0]);
                    }
                    // The moved item becomes the first of the next line, so the break text test
                    // for the item before it looks at this one.
                    nextFirst = tail;
                    foreach (TextItem following in newNextLine)
                    {
                        following.ebij((float)(following.ebff(0) + width), (float)following.ebfg(0), CoordinateOrigin.Descender);
                    }
                    newNextLine.Insert(0, tail);
                    break;
                }
                if (nextFirst is BreakableText && !nextFirst.ebkd() && !StartsWithBreakText(nextFirst) && !EndsWithBreakText(item) && !HasAdjacentItem(item, _paragraphItems))
                {
                    item.__n336e4b3951c7c653382696b7(new TextValue(string.Concat(item.ebez().agwg(), StringTable2.eqpa(734835778))));
                    width = item.ebhu(false);
                }
                movedWidth -= width;
                item.ebij((float)nextLeft, (float)nextBaseline, CoordinateOrigin.Descender);
                item.ebke(true);
                if (line[0].ebey().fmeo != 0)
                {
                    ApplyClipping(item, line[0]);
                }
                nextFirst = item;
                foreach (TextItem following in newNextLine)
                {
                    following.ebij((float)(following.ebff(0) + width), (float)following.ebfg(0), CoordinateOrigin.Descender);
                }
                newLine.RemoveAt(itemIndex);
                newNextLine.Insert(0, item);
            }
            line = newLine;
            nextLine = newNextLine;
        }
        else
        {
            // Positive gap: first the separator positions in the next line left of the limit are
            // gathered; without any, nothing can be pulled up.
            Dictionary<TextItem, int> splitIndexes = new Dictionary<TextItem, int>();
            Dictionary<double, TextItem> separatorPositions = new Dictionary<double, TextItem>();
            foreach (TextItem item in nextLine)
            {
                if (_page == null && item.ebfc().chjn() is DraneZo.Page)
                {
                    _page = item.ebfc().chjn() as DraneZo.Page;
                }
                double left = item.ebff(0);
                if (!(left >= limit) && ContainsBreakText(item))
                {
                    string text = item.ebez().agwg();
                    for (int index = 0; index < text.Length; index++)
                    {
                        if (IsWordSeparator(text[index]))
                        {
                            double position = left + item.ebhu(0, index, false);
                            if (position > limit)
                            {
                                break;
                            }
                            // Positions serve as dictionary keys, so two separators at the same x
                            // are kept only once.
                            if (position < limit && !separatorPositions.ContainsKey(position))
                            {
                                separatorPositions.Add(position, item);
                            }
                        }
                    }
                }
            }
            if (separatorPositions.Count == 0)
            {
                return 0.0;
            }
            foreach (TextItem item in nextLine)
            {
                double left = item.ebff(0);
                double right = left + item.ebhu(false);
                // Items ending before the limit move up whole (int.MaxValue). Items without break
                // text, or whose first word passes the limit, stop the walk (-1). Others split at
                // their last separator left of the limit.
                if (right <= limit)
                {
                    splitIndexes.Add(item, int.MaxValue);
                }
                else if (!ContainsBreakText(item))
                {
                    splitIndexes.Add(item, -1);
                }
                else
                {
                    string text = item.ebez().agwg();
                    if (left + item.ebhu(0, IndexOfFirstSeparator(text), false) > limit)
                    {
                        splitIndexes.Add(item, -1);
                        continue;
                    }
                    int splitIndex = -1;
                    if (right > limit)
                    {
                        for (int index = 0; index < text.Length; index++)
                        {
                            if (!IsWordSeparator(text[index]))
                            {
                                continue;
                            }
                            if (!(left + item.ebhu(0, index, false) < limit))
                            {
                                break;
                            }
                            splitIndex = index;
                        }
                    }
                    splitIndexes.Add(item, splitIndex);
                }
            }
            // Walking forward through the next line: -1 or a split at the last character stops. A
            // lower index moves the head up and leaves the tail first on the next line; otherwise
            // the whole item moves up to the line's current right end.
            for (int itemIndex = 0; itemIndex < nextLine.Count; itemIndex++)
            {
                TextItem item = nextLine[itemIndex];
                double width = item.ebhu(false);
                int lastCharIndex = item.ebez().agwg().Length - 1;
                int splitIndex = splitIndexes[item];
                if (splitIndex == -1 || splitIndex == lastCharIndex)
                {
                    break;
                }
                if (splitIndex < lastCharIndex)
                {
                    TextItem tail = null;
                    int textLength = item.ebez().agwg().Length;
                    item.__nd1ef3c3074c1cbee443ed1c5(0, splitIndex, out tail);
                    // Leading spaces of the remaining tail are trimmed so the next line does not
                    // begin with a space.
                    if (tail.ebez().agwf().Length > 0 && tail.ebez().agwf()[0] == ' ')
                    {
                        string trimmed = tail.ebez().agwf().TrimStart(' ');
                        tail.ebez().agwj(trimmed);
                    }
                    SegmentReplacement replacement = new SegmentReplacement(item, tail, textLength);
                    ApplyReplacement(replacement);
                    width = item.ebhu(false);
                    movedWidth += width;
                    // The head is placed at the right end and baseline of the current line; the
                    // items left on the next line shift left by its width.
                    item.ebij((float)lineRight, (float)lineBaseline, CoordinateOrigin.Descender);
                    ReportMovedItem(item, false);
                    newNextLine.RemoveAt(0);
                    newLine.Add(item);
                    newNextLine.Insert(0, tail);
                    foreach (TextItem following in newNextLine)
                    {
                        following.ebij((float)(following.ebff(0) - width), (float)following.ebfg(0), CoordinateOrigin.Descender);
                    }
                    break;
                }
                movedWidth += width;
                item.ebij((float)lineRight, (float)lineBaseline, CoordinateOrigin.Descender);
                if (newNextLine.Count < 2)
                {
                    newNextLine.Clear();
                }
                else
                {
                    newNextLine.RemoveAt(0);
                }
                newLine.Add(item);
                foreach (TextItem following in newNextLine)
                {
                    following.ebij((float)(following.ebff(0) - width), (float)following.ebfg(0), CoordinateOrigin.Descender);
                }
                // The right end advances after each whole item, so the next pulled item sits
                // directly after it.
                lineLast = item;
                lineRight = lineLast.ebff(0) + lineLast.ebhu(false);
                lineBaseline = lineLast.ebfg(0);
            }
            line = newLine;
            nextLine = newNextLine;
        }
        return movedWidth;
    }

    /// <summary>
    /// True when an item outside the given list has its box top within 0.3 of the given y.
    /// </summary>
    private bool IsOtherItemTopAt(List<TextItem> items, double baseline)
    {
        foreach (KeyValuePair<TextItem, DraneZo.Rectangle> itemBox in _itemBoxes)
        {
            if (items.Contains(itemBox.Key))
            {
                continue;
            }
            if (Math.Abs(baseline - itemBox.Value.URY) < 0.3)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Wraps the item's own characters when the paragraph is only this item or form filling mode is
    /// on, and returns false otherwise. Words are built from characters up to each one
    /// GeometryUtil.dwus accepts. When a word no longer fits, the current item is split and the
    /// rest is placed one line lower at the same left x. Returns true even when no split happens.
    /// </summary>
    private bool TryWrapInArea(TextItem item)
    {
        double rightAdjustment = 0.0;
        double leftAdjustment = 0.0;
        if (_fragment.ReplaceOptions != null)
        {
            rightAdjustment = _fragment.ReplaceOptions.RightAdjustment;
            leftAdjustment = _fragment.ReplaceOptions.LeftAdjustment;
        }
        bool formFilling = _fragment.ReplaceOptions != null && (_fragment.ReplaceOptions.ReplaceAdjustmentAction & TextReplaceOptions.ReplaceAdjustment.IsFormFillingMode) == TextReplaceOptions.ReplaceAdjustment.IsFormFillingMode;
        if (!_isSingleItem && !formFilling)
        {
            return false;
        }
        double itemWidth = item.ebhu(false);
        double lineHeight = item.ebfe();
        // Width times line height is the area the text needs; ShrinkArea never reduces the free
        // area below it.
        double requiredArea = itemWidth * lineHeight;
        double left = item.ebff(0) + leftAdjustment;
        DraneZo.Rectangle area = GetFreeArea(left, item.ebfg(0, CoordinateOrigin.BaseLine), lineHeight);
        area = ShrinkArea(area, requiredArea, lineHeight);
        // Form filling wraps at the given text width; otherwise at the width of the shrunk free
        // area. Either way, RightAdjustment is added.
        double maxWidth = formFilling ? _textWidth : area.Width;
        maxWidth += rightAdjustment;
        double availableHeight = area.Height;
        TextItem current = item;
        StringBuilder lineText = new StringBuilder();
        StringBuilder word = new StringBuilder();
        // Text is indexed with the character positions, so both must have the same length.
        string text = _fragment.Segments[1].Text;
        CharInfo[] characters = new CharInfo[_fragment.Segments[1].Characters.Count];
        _fragment.Segments[1].Characters.CopyTo(characters, 0);
        double lineWidth = 0.0;
        double wordWidth = 0.0;
        bool stateSaved = false;
        for (int index = 0; index < characters.Length; index++)
        {
            char c = text[index];
            CharInfo character = characters[index];
            word.Append(c);
            wordWidth += character.Rectangle.Width;
            // The first character only starts the first word, so a line always holds at least one
            // character.
            if (index == 0)
            {
                continue;
            }
            // A character that fits, or any character dwus accepts, just extends the word, and the
            // word joins the line text at that character. Only a non-accepted character that
            // overflows causes a split.
            if (lineWidth + wordWidth <= maxWidth)
            {
                if (GeometryUtil.dwus(c))
                {
                    lineText.Append(word.ToString());
                    lineWidth += wordWidth;
                    word = new StringBuilder();
                    wordWidth = 0.0;
                }
            }
            else if (GeometryUtil.dwus(c))
            {
                lineText.Append(word.ToString());
                lineWidth += wordWidth;
                word = new StringBuilder();
                wordWidth = 0.0;
            }
            else
            {
                // With an empty line, the overlong word is cut before the current character.
                // Example: max 50 and each character 10 in "abcdef": at 'f' the width is 60, so
                // "abcde" becomes the line and 'f' starts the next word.
                if (lineWidth == 0.0)
                {
                    word.Remove(word.Length - 1, 1);
                    wordWidth -= character.Rectangle.Width;
                    lineText.Append(word.ToString());
                    lineWidth += wordWidth;
                    word = new StringBuilder();
                    word.Append(c);
                    wordWidth = character.Rectangle.Width;
                }
                int textLength = current.ebez().agwg().Length;
                TextItem tail;
                // The split keeps characters up to lineText.Length - 1 in current and returns the
                // rest as tail.
                current.__nd1ef3c3074c1cbee443ed1c5(0, lineText.Length - 1, out tail);
                // Each new line uses lineHeight times AdjustmentNewLineSpacing of the available
                // height. The first time less than a line remains, a SaveGraphicsState operator is
                // added at the tail; a RestoreGraphicsState is added if the split happens at the
                // last character. This reads ReplaceOptions, so a split requires them.
                availableHeight -= lineHeight * _fragment.ReplaceOptions.AdjustmentNewLineSpacing;
                if (availableHeight < lineHeight && !stateSaved)
                {
                    tail.ebcz.edwy(tail.ebcu.edzf(), DraneZo.Operator.gyva((IStreamSource3)new SaveGraphicsState()));
                    stateSaved = true;
                }
                tail.ebij((float)left, (float)(current.ebfg(0) - lineHeight * _fragment.ReplaceOptions.AdjustmentNewLineSpacing), CoordinateOrigin.Descender);
                if (stateSaved && index == characters.Length - 1)
                {
                    tail.ebcz.edwy(tail.ebcu.edzf(), DraneZo.Operator.gyva((IStreamSource3)new RestoreGraphicsState()));
                }
                SegmentReplacement replacement = new SegmentReplacement(current, tail, textLength);
                ApplyReplacement(replacement);
                // The tail becomes current, so the next split cuts the remaining text; the carried
                // word is kept for the next line.
                current = tail;
                lineText = new StringBuilder();
                lineWidth = 0.0;
            }
        }
        return true;
    }

    /// <summary>
    /// Builds the room available to the right of and below the item. It starts from the item's left
    /// to the right edge of gzjp(), and from the bottom of gzjp() up to baseline plus line height.
    /// Then it narrows that room using every other box that overlaps it.
    /// </summary>
    private DraneZo.Rectangle GetFreeArea(double left, double baseline, double lineHeight)
    {
        double tolerance = 1.0;
        if (_page == null)
        {
            _page = _fragment.Page;
        }
        // _page falls back to the fragment's page when RewrapLines has not set it yet.
        DraneZo.Rectangle area = new DraneZo.Rectangle(left, _page.gzjp().LLY, _page.gzjp().URX, baseline + lineHeight, true);
        foreach (DraneZo.Rectangle box in _itemBoxes.Values)
        {
            // A box at the item's own position (same LLX and LLY within 1) is the item itself and
            // is ignored.
            if (!GeometryUtil.dwwa(box.LLX, left, tolerance) || !GeometryUtil.dwwa(box.LLY, baseline, tolerance))
            {
                if (!(box.LLX + tolerance < area.LLX) && !(box.LLY + tolerance > area.URY) && area.IsIntersect(box))
                {
                    // A box whose top lies below the baseline raises the bottom to just above it.
                    // A box reaching above the baseline cuts the right edge to its left minus its
                    // height plus 1. Example: LLX 300 and height 12 give 289.
                    if (box.URY + tolerance > area.LLY && box.URY + tolerance < baseline)
                    {
                        area.LLY = box.URY + tolerance;
                    }
                    else if (box.URY + tolerance > baseline)
                    {
                        area.URX = box.LLX - box.Height + tolerance;
                    }
                }
            }
        }
        return area;
    }

    /// <summary>
    /// Trims a copy of the free area toward page margins of 36 units (half of 72) on the right and
    /// bottom, and centers it against its left indent. Each trim is applied only if the area left
    /// is still larger than required. An area up to 1.1 times the requirement is returned
    /// untouched.
    /// </summary>
    private DraneZo.Rectangle ShrinkArea(DraneZo.Rectangle area, double requiredArea, double lineHeight)
    {
        double margin = 72.0;
        DraneZo.Rectangle result = (DraneZo.Rectangle)area.Clone();
        double currentArea = result.Width * result.Height;
        double reducedArea;
        if (currentArea <= requiredArea * 1.1)
        {
            return result;
        }
        double leftSpace = result.LLX;
        double rightSpace = _page.gzjp().URX - result.URX;
        // Example: page right 612 and area right 600 leave 12, so 24 times the height would be cut
        // and the right edge set to 576.
        if (rightSpace < margin / 2.0)
        {
            reducedArea = currentArea - (margin / 2.0 - rightSpace) * result.Height;
            if (reducedArea > requiredArea)
            {
                result.URX = _page.gzjp().URX - margin / 2.0;
                currentArea = reducedArea;
            }
            // leftSpace is result.LLX itself. Only from 72 up to a third of the page width past
            // its LLX is another 36 cut, using the reduction computed above.
            if (leftSpace >= margin && leftSpace < _page.gzjp().LLX + _page.gzjp().Width / 3.0)
            {
                reducedArea = currentArea - (margin / 2.0 - rightSpace) * result.Height;
                if (reducedArea > requiredArea)
                {
                    result.URX -= margin / 2.0;
                    currentArea = reducedArea;
                }
            }
        }
        rightSpace = _page.gzjp().URX - result.URX;
        // When the left space exceeds the right, the right edge moves in by the difference.
        // Example: left 100 and right 36 move it in by 64.
        if (leftSpace > rightSpace && leftSpace < _page.gzjp().LLX + _page.gzjp().Width / 3.0)
        {
            reducedArea = currentArea - (leftSpace - rightSpace) * result.Height;
            if (reducedArea > requiredArea)
            {
                result.URX -= leftSpace - rightSpace;
                currentArea = reducedArea;
            }
        }
        // A bottom closer than 36 to the page's bottom is raised to exactly 36 above it, if the
        // area still suffices.
        double bottomSpace = result.LLY - _page.gzjp().LLY;
        if (bottomSpace < margin / 2.0)
        {
            reducedArea = currentArea - (margin / 2.0 - bottomSpace) * result.Width;
            if (reducedArea > requiredArea)
            {
                result.LLY = _page.gzjp().LLY + margin / 2.0;
                currentArea = reducedArea;
            }
        }
        return result;
    }

    /// <summary>
    /// True when another listed item's box shares this box's bottom within 0.5 and starts within
    /// 0.2 chih of its right edge. Example: chih 10 gives a tolerance of 2. Items without a box
    /// never match.
    /// </summary>
    private bool HasAdjacentItem(TextItem item, List<TextItem> items)
    {
        if (_itemBoxes == null || !_itemBoxes.ContainsKey(item))
        {
            return false;
        }
        if (items == null || items.Count == 0)
        {
            return false;
        }
        DraneZo.Rectangle box = _itemBoxes[item];
        foreach (TextItem other in items)
        {
            if (other == item || !_itemBoxes.ContainsKey(other))
            {
                continue;
            }
            DraneZo.Rectangle otherBox = _itemBoxes[other];
            if (!GeometryUtil.dwwa(box.LLY, otherBox.LLY, 0.5) || !GeometryUtil.dwwa(box.URX, otherBox.LLX, item.ebfc().chih() * 0.2))
            {
                continue;
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// Without a page, nothing is reported. Otherwise the format depends on the direction, and the
    /// item's text and position are formatted with the invariant culture and passed to the page's
    /// gzku.
    /// </summary>
    private void ReportMovedItem(TextItem item, bool toNextLine)
    {
        if (_page == null)
        {
            return;
        }
        string format = toNextLine ? StringTable2.eqpa(734011229) : StringTable2.eqpa(734011340);
        double x = item.ebff(0);
        double y = item.ebfg(0, CoordinateOrigin.BaseLine);
        string message = string.Format(CultureInfo.InvariantCulture, format, new object[] { item.ebez().agwf(), x, y, StringTable2.eqpa(734831401) });
        _page.gzku(message);
    }

    /// <summary>
    /// Grows a paragraph around the item from the candidate items. Each pass adds every candidate
    /// with the same rotation that meets the search box, then enlarges the box, until a pass adds
    /// nothing. A one-line result may be replaced by the items from haxs, and the rest is cut to
    /// the item's paragraph by FilterParagraphLines.
    /// </summary>
    private List<TextItem> CollectParagraphItems(TextFragment fragment, double textWidth)
    {
        TextItem item = fragment.Segments[1].hbih();
        double rotation = 0.0;
        if (item.ebfc() != null)
        {
            rotation = DraneZo.Matrix.gytb(DraneZo.Matrix.gytf(item.ebfc().chjr()));
        }
        List<TextItem> paragraphItems = new List<TextItem>();
        // With more than two entries, eoph() is copied with GetRange, so adding the item below
        // does not change the source list.
        List<TextItem> candidates = item.ebfd() != null && item.ebfd().eoph().Count > 2 ? item.ebfd().eoph().GetRange(0, item.ebfd().eoph().Count) : item.ebcz.edwt();
        if (!candidates.Contains(item))
        {
            candidates.Add(item);
        }
        // Font height is chih times the two ambg() factors, the same formula BuildItemBoxes uses
        // for box height.
        double fontHeight = item.ebfc().chih() * item.ebfc().chit().ambg() * item.ebfc().chiv().ambg();
        bool firstMatch = true;
        // Boxes are built before the ignore check, so _itemBoxes is set even when every candidate
        // is returned.
        _itemBoxes = BuildItemBoxes(candidates);
        if (_ignoreParagraphs)
        {
            return candidates;
        }
        DraneZo.Rectangle paragraphBox = (DraneZo.Rectangle)_itemBoxes[item].Clone();
        // The stored box still has the old width, so a copy of it is widened to the new text width
        // before nearby items are searched for.
        paragraphBox.URX = paragraphBox.LLX + textWidth;
        paragraphBox = GetCachedParagraphBox(paragraphBox);
        // The first search box reaches 0.65 font heights beyond the paragraph box on three sides
        // and 0.6 on the right.
        DraneZo.Rectangle searchBox = new DraneZo.Rectangle(paragraphBox.LLX - fontHeight * 0.65, paragraphBox.LLY - fontHeight * 0.65, paragraphBox.URX + fontHeight * 0.6, paragraphBox.URY + fontHeight * 0.65, true);
        bool inTable = false;
        DraneZo.Rectangle tableCell = null;
        if (fragment.Page != null)
        {
            inTable = FindEnclosingTableCell(fragment.Page, paragraphBox, ref tableCell);
        }
        paragraphItems.Add(item);
        List<TextItem> remaining = new List<TextItem>(candidates);
        remaining.Remove(item);
        bool added;
        // Passes repeat while any candidate was added; an added candidate can widen the box enough
        // to reach others.
        do
        {
            added = false;
            List<TextItem> notAdded = new List<TextItem>(remaining);
            foreach (TextItem candidate in remaining)
            {
                double candidateRotation = DraneZo.Matrix.gytb(DraneZo.Matrix.gytf(candidate.ebfc().chjr()));
                // Only candidates whose rotation is within 0.01 of the item's rotation can join.
                if (GeometryUtil.dwwa(rotation, candidateRotation, 0.01))
                {
                    DraneZo.Rectangle candidateBox = _itemBoxes[candidate];
                    if (searchBox.IsIntersect(candidateBox))
                    {
                        added = true;
                        notAdded.Remove(candidate);
                        paragraphItems.Add(candidate);
                        // The box grows only when no cached box exists and the candidate's text is
                        // not the break text. With a cached box, the search area stays fixed. Font
                        // height tracks the smallest candidate height, and the new search margins
                        // are 0.62 of it, clipped to the enclosing table cell.
                        if (!(candidate.ebez().agwg() == StringTable2.eqpa(734835778)) && s_cachedParagraphBox == null)
                        {
                            paragraphBox.LLX = Math.Min(paragraphBox.LLX, candidateBox.LLX);
                            paragraphBox.LLY = Math.Min(paragraphBox.LLY, candidateBox.LLY);
                            paragraphBox.URX = Math.Max(paragraphBox.URX, candidateBox.URX);
                            paragraphBox.URY = Math.Max(paragraphBox.URY, candidateBox.URY);
                            if (firstMatch)
                            {
                                firstMatch = false;
                                fontHeight = candidate.ebfc().chih() * candidate.ebfc().chit().ambg() * candidate.ebfc().chiv().ambg();
                            }
                            else
                            {
                                double candidateHeight = candidate.ebfc().chih() * candidate.ebfc().chit().ambg() * candidate.ebfc().chiv().ambg();
                                fontHeight = Math.Min(fontHeight, candidateHeight);
                            }
                            searchBox = new DraneZo.Rectangle(paragraphBox.LLX - fontHeight * 0.62, paragraphBox.LLY - fontHeight * 0.62, paragraphBox.URX + fontHeight * 0.62, paragraphBox.URY + fontHeight * 0.62, true);
                            if (inTable && tableCell != null)
                            {
                                searchBox.LLX = Math.Max(searchBox.LLX, tableCell.LLX);
                                searchBox.LLY = Math.Max(searchBox.LLY, tableCell.LLY);
                                searchBox.URX = Math.Min(searchBox.URX, tableCell.URX);
                                searchBox.URY = Math.Min(searchBox.URY, tableCell.URY);
                            }
                        }
                    }
                }
            }
            remaining = new List<TextItem>(notAdded);
        }
        while (added);
        // The grown box is cached, so the next fragment whose corner lies inside it reuses this
        // paragraph area.
        if (s_cachedParagraphBox == null)
        {
            s_cachedParagraphBox = paragraphBox;
        }
        // A box within 0.5 of one font height is a single line. When the item has no ebfd(), haxs
        // may supply more items on that line, and those are returned unfiltered.
        if (Math.Abs(paragraphBox.Height - fontHeight) < 0.5 && item.ebfd() == null)
        {
            List<TextItem> lineItems = _fragment.haxs(_itemBoxes[item].LLX, _itemBoxes[item].LLY, rotation);
            if (lineItems.Count > paragraphItems.Count)
            {
                return lineItems;
            }
        }
        paragraphItems = FilterParagraphLines(paragraphItems, _itemBoxes);
        return paragraphItems;
    }

    /// <summary>
    /// Boxes span from an item's baseline up by its font height and across its width.
    /// Dictionary.Add throws on a repeated item, so candidates must be distinct.
    /// </summary>
    private static Dictionary<TextItem, DraneZo.Rectangle> BuildItemBoxes(List<TextItem> items)
    {
        Dictionary<TextItem, DraneZo.Rectangle> boxes = new Dictionary<TextItem, DraneZo.Rectangle>();
        foreach (TextItem item in items)
        {
            double baseline = item.ebfg(0, CoordinateOrigin.BaseLine);
            double left = item.ebff(0);
            double width = item.ebhu(false);
            double height = item.ebfc().chih() * item.ebfc().chit().ambg() * item.ebfc().chiv().ambg();
            DraneZo.Rectangle box = new DraneZo.Rectangle(left, baseline, left + width, baseline + height, true);
            boxes.Add(item, box);
        }
        return boxes;
    }

    /// <summary>
    /// Reuses the cached box when the given box's lower-left corner lies inside it, lower and left
    /// edges inclusive. Otherwise the cache is cleared and the given box is returned.
    /// </summary>
    private static DraneZo.Rectangle GetCachedParagraphBox(DraneZo.Rectangle box)
    {
        DraneZo.Rectangle result = box;
        if (s_cachedParagraphBox != null)
        {
            if (box.LLX >= s_cachedParagraphBox.LLX && box.LLX < s_cachedParagraphBox.URX && box.LLY >= s_cachedParagraphBox.LLY && box.LLY < s_cachedParagraphBox.URY)
            {
                result = s_cachedParagraphBox;
            }
            else
            {
                s_cachedParagraphBox = null;
            }
        }
        return result;
    }

    private static bool FindEnclosingTableCell(DraneZo.Page page, DraneZo.Rectangle box, ref DraneZo.Rectangle cell)
    {
        bool found = false;
        // Rectangles are fetched with TableAbsorber only for a new page number, or when none are
        // stored yet.
        if (s_tableRectangles == null || s_tablePageNumber != page.Number)
        {
            TableAbsorber absorber = new TableAbsorber();
            s_tableRectangles = absorber.hare(page);
            s_tablePageNumber = page.Number;
        }
        if (s_tableRectangles.Length != 0)
        {
            List<DraneZo.Rectangle> containing = new List<DraneZo.Rectangle>();
            foreach (DraneZo.Rectangle rectangle in s_tableRectangles)
            {
                if (rectangle.gzvq(box, 0.0))
                {
                    containing.Add(rectangle);
                }
            }
            double smallestArea = double.MaxValue;
            foreach (DraneZo.Rectangle rectangle in containing)
            {
                double rectangleArea = rectangle.Width * rectangle.Height;
                // The smallest rectangle that gzvq accepts for the box is chosen. Ties go to the
                // later one because equal areas also replace the choice.
                if (!(rectangleArea > smallestArea))
                {
                    smallestArea = rectangleArea;
                    cell = rectangle;
                    found = true;
                }
            }
        }
        return found;
    }

    /// <summary>
    /// Keeps the lines of the paragraph that holds the item, using indented lines as paragraph
    /// starts. Fewer than two indented lines returns the items unchanged.
    /// </summary>
    private List<TextItem> FilterParagraphLines(List<TextItem> items, Dictionary<TextItem, DraneZo.Rectangle> boxes)
    {
        SortedDictionary<double, double> lineStarts = GetLineStarts(items, boxes);
        SortedDictionary<double, bool> indentedLines = new SortedDictionary<double, bool>();
        if (MarkIndentedLines(lineStarts, ref indentedLines) < 2)
        {
            return items;
        }
        double itemBaseline = _item.ebfg(0, CoordinateOrigin.BaseLine);
        bool itemLinePassed = false;
        double[] lineKeys = new double[indentedLines.Count];
        indentedLines.Keys.CopyTo(lineKeys, 0);
        double bottom = lineKeys[0];
        double top = lineKeys[lineKeys.Length - 1];
        // Lines are walked from the largest key down, and the walk stops at an indented line below
        // the item whose line above was not indented. Example: keys 700 (indented), 686 (item),
        // 672 (indented), 658: stopping at 672 leaves top 700 and bottom 686.
        for (int index = indentedLines.Count - 1; index >= 0; index--)
        {
            double lineKey = lineKeys[index];
            bool indented = indentedLines[lineKey];
            if (indented & itemLinePassed && !indentedLines[lineKeys[index + 1]])
            {
                break;
            }
            if (Math.Abs(lineKey - itemBaseline) < 0.5)
            {
                itemLinePassed = true;
            }
            if (indented)
            {
                top = lineKey;
            }
            bottom = lineKey;
        }
        // The range always reaches at least up to the item's own baseline.
        if (top < itemBaseline)
        {
            top = itemBaseline;
        }
        return RemoveBlankLines(SelectItemsInRange(items, bottom, top));
    }

    /// <summary>
    /// Keeps items whose baselines lie from bottom to top, with 0.5 tolerance at both ends.
    /// </summary>
    private static List<TextItem> SelectItemsInRange(List<TextItem> items, double bottom, double top)
    {
        List<TextItem> result = new List<TextItem>();
        foreach (TextItem item in items)
        {
            double baseline = item.ebfg(0, CoordinateOrigin.BaseLine);
            if (!(baseline >= bottom - 0.5))
            {
                continue;
            }
            if (baseline <= top + 0.5)
            {
                result.Add(item);
            }
        }
        return result;
    }

    /// <summary>
    /// Drops whitespace-only items that have no other item within 1.0 of their baseline; empty text
    /// counts as whitespace.
    /// </summary>
    private static List<TextItem> RemoveBlankLines(List<TextItem> items)
    {
        List<TextItem> result = new List<TextItem>(items);
        foreach (TextItem item in items)
        {
            if (!IsWhiteSpace(item.ebez().agwf()))
            {
                continue;
            }
            double baseline = item.ebfg(0, CoordinateOrigin.BaseLine);
            bool aloneOnLine = true;
            foreach (TextItem other in items)
            {
                if (other != item && GeometryUtil.dwwa(baseline, other.ebfg(0, CoordinateOrigin.BaseLine), 1.0))
                {
                    aloneOnLine = false;
                    break;
                }
            }
            if (aloneOnLine)
            {
                result.Remove(item);
            }
        }
        return result;
    }

    /// <summary>
    /// Fills indentedLines with whether each line starts more than the indent threshold right of
    /// the leftmost start, and returns how many do.
    /// </summary>
    private int MarkIndentedLines(SortedDictionary<double, double> lineStarts, ref SortedDictionary<double, bool> indentedLines)
    {
        double minStart = double.MaxValue;
        foreach (KeyValuePair<double, double> lineStart in lineStarts)
        {
            if (lineStart.Value < minStart)
            {
                minStart = lineStart.Value;
            }
        }
        // Threshold is twice ebia(130 times chih / 1000). Example: chih 12 passes 1.56 to ebia.
        double indent = 2.0 * _item.ebia(130.0 * _item.ebfc().chih() / 1000.0);
        int indentedCount = 0;
        foreach (KeyValuePair<double, double> lineStart in lineStarts)
        {
            // A start exactly at the leftmost start plus the threshold is not counted as indented.
            bool indented = lineStart.Value > minStart + indent;
            indentedLines.Add(lineStart.Key, indented);
            if (indented)
            {
                indentedCount++;
            }
        }
        return indentedCount;
    }

    /// <summary>
    /// Keys lines by the rounded bottom of each box and keeps the smallest left edge per line.
    /// Example: bottoms 699.6 and 700.4 share key 700.
    /// </summary>
    private static SortedDictionary<double, double> GetLineStarts(List<TextItem> items, Dictionary<TextItem, DraneZo.Rectangle> boxes)
    {
        SortedDictionary<double, double> lineStarts = new SortedDictionary<double, double>();
        foreach (TextItem item in items)
        {
            DraneZo.Rectangle box = boxes[item];
            double lineKey = Math.Round(box.LLY);
            double left = box.LLX;
            if (!lineStarts.ContainsKey(lineKey))
            {
                lineStarts.Add(lineKey, left);
                continue;
            }
            // Later whitespace items cannot lower a line's start, but the first item seen on a
            // line sets it whatever its text.
            if (!(left < lineStarts[lineKey]) || IsWhiteSpace(item.ebez().agwf()))
            {
                continue;
            }
            lineStarts[lineKey] = left;
        }
        return lineStarts;
    }

    /// <summary>
    /// Empty text returns true because no character is checked.
    /// </summary>
    private static bool IsWhiteSpace(string text)
    {
        for (int index = 0; index < text.Length; index++)
        {
            if (!char.IsWhiteSpace(text[index]))
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Every fragment from haxg() is searched, so all segments still pointing at the split item
    /// receive the replacement.
    /// </summary>
    private void ApplyReplacement(SegmentReplacement replacement)
    {
        TextItem original = replacement.goyz();
        foreach (TextFragment fragment in _fragment.haxg())
        {
            TextSegment[] segments = new TextSegment[fragment.Segments.Count];
            fragment.Segments.CopyTo(segments, 0);
            for (int index = 0; index < segments.Length; index++)
            {
                TextSegment segment = segments[index];
                if (segment.hbih() != null && segment.hbih() == original)
                {
                    segment.hbig(replacement);
                }
            }
        }
    }

    /// <summary>
    /// The two StringTable2 strings checked here are the same pair StartsWithBreakText and
    /// EndsWithBreakText test.
    /// </summary>
    private static bool ContainsBreakText(TextItem item)
    {
        string text = item.ebez().agwg();
        return text.Contains(StringTable2.eqpa(734835778)) || text.Contains(StringTable2.eqpa(734833403));
    }

    private static bool StartsWithBreakText(TextItem item)
    {
        string text = item.ebez().agwg();
        return text.StartsWith(StringTable2.eqpa(734835778)) || text.StartsWith(StringTable2.eqpa(734833403));
    }

    private static bool EndsWithBreakText(TextItem item)
    {
        string text = item.ebez().agwg();
        return text.EndsWith(StringTable2.eqpa(734835778)) || text.EndsWith(StringTable2.eqpa(734833403));
    }

    /// <summary>
    /// Only space and tab count; other Unicode whitespace does not separate words here.
    /// </summary>
    private static bool IsWordSeparator(char c)
    {
        return c == ' ' || c == '\t';
    }

    /// <summary>
    /// Returns the earlier of the first tab and first space, or -1 when neither occurs. Example:
    /// "a\tb c" gives 1.
    /// </summary>
    private static int IndexOfFirstSeparator(string text)
    {
        int tabIndex = text.IndexOf('\t');
        if (tabIndex >= 0)
        {
            int spaceIndex = text.IndexOf(' ');
            return spaceIndex >= 0 ? Math.Min(spaceIndex, tabIndex) : tabIndex;
        }
        return text.IndexOf(' ');
    }

    /// <summary>
    /// Returns the later of the last space and last tab, or -1 when neither occurs.
    /// </summary>
    private static int IndexOfLastSeparator(string text)
    {
        return Math.Max(text.LastIndexOf(' '), text.LastIndexOf('\t'));
    }

    /// <summary>
    /// Adjusts clipping for each handler with an editor for the line item. With fmeo 1, a rectangle
    /// operator (Re) built from ejke's values over the moved item's bounds takes the place of the
    /// first element. With fmeo 2, the editor is handed to ebjo.
    /// </summary>
    private void ApplyClipping(TextItem movedItem, TextItem lineItem)
    {
        foreach (OperatorHandler handler in lineItem.ebcz.edwg())
        {
            ContentStreamEditor editor = handler.bxos(lineItem);
            if (editor == null)
            {
                continue;
            }
            if (lineItem.ebey().fmeo == 1)
            {
                // Bounds cover the moved item's characters from the first to the last, as four
                // values passed in order to the Rectangle constructor.
                double[] bounds = movedItem.ebfv(0, movedItem.ebez().agwg().Length - 1, false);
                DraneZo.Rectangle rectangle = new DraneZo.Rectangle(bounds[0], bounds[1], bounds[2], bounds[3], true);
                double[] clip = editor.ejke(rectangle);
                if (clip == null)
                {
                    continue;
                }
                DraneZo.Operator clipOperator = new DraneZo.Operators.Re(clip[0], clip[1], clip[2], clip[3]);
                List<ContentElement> elements = editor.ejkb();
                ContentElement element = lineItem.ebcz.edwz(elements[0].edzf(), clipOperator);
                lineItem.ebcz.edxa(elements[0]);
                editor.ejkf(element);
                continue;
            }
            if (lineItem.ebey().fmeo == 2)
            {
                lineItem.ebjo(editor);
            }
        }
    }

    /// <summary>
    /// An empty list is returned early, so TextItem.ebjp is never called with no items.
    /// </summary>
    private static void RefreshItems(List<TextItem> items)
    {
        if (items.Count == 0)
        {
            return;
        }
        TextItem.ebjp(items);
    }

    /// <summary>
    /// Takes from the front of text the part that fits in maxWidth, shortens text by what it
    /// consumed, and returns that part. Example: characters 10 wide, max 55 and "abc de": 'e'
    /// reaches 60, so "abc" is returned and text becomes "de". Nothing fitting before any space
    /// returns empty and leaves text unchanged.
    /// </summary>
    internal static string TakeFittingText(double maxWidth, TextState textState, ref string text)
    {
        double width = 0.0;
        double tolerance = Math.Abs(textState.FontSize) * 0.2;
        StringBuilder result = new StringBuilder();
        int lastSpaceIndex = -1;
        for (int index = 0; index < text.Length; index++)
        {
            char c = text[index];
            Font font;
            // When FontResolver.gmeu returns false, the font it gives out replaces the state's
            // font before the character is measured.
            if (!FontResolver.gmeu(c.ToString(), textState.Font, out font))
            {
                textState.Font = font;
            }
            width += textState.MeasureString(text[index].ToString());
            if (width <= maxWidth)
            {
                result.Append(text[index]);
                if (text[index] == ' ')
                {
                    lastSpaceIndex = index;
                }
                continue;
            }
            // An overflowing space ends the line there; the space is consumed but not returned.
            if (text[index] == ' ')
            {
                text = text.Remove(0, index + 1);
                return result.ToString();
            }
            // A word's last character that overshoots by less than a fifth of the font size is
            // kept. Horizontal scaling then shrinks the text to fit. Example: max 59 and width 60
            // give a scaling of about 98.3.
            if (index == text.Length - 1 || text[index + 1] == ' ')
            {
                if (width - maxWidth < tolerance)
                {
                    result.Append(text[index]);
                    textState.HorizontalScaling = (float)(100.0 * maxWidth / width);
                    text = text.Remove(0, index + 1);
                    return result.ToString();
                }
            }
            // The partial word is removed from the result from the last space on. This works
            // because the result holds every character before index; text restarts after that
            // space.
            if (lastSpaceIndex > 0)
            {
                result.Remove(lastSpaceIndex, index - lastSpaceIndex);
                text = text.Remove(0, lastSpaceIndex + 1);
                return result.ToString();
            }
            return string.Empty;
        }
        // Everything fit, so the whole text is consumed and text becomes empty.
        text = string.Empty;
        return result.ToString();
    }
}
