/*
 * Lays out a block's inline content as a sequence of line boxes and resumes each line from a break
 * token. EnumerateLineBreaks asks LayoutLineBoxes for one line at a time. LayoutLineBoxes finds
 * where the line starts, applies first-letter styling and calls LayoutBlockContent to fill the
 * line. LayoutBlockContent walks the children through LayoutNode, which splits text, recurses into
 * inline boxes, or lays out replaced boxes, inline blocks and inline tables. Each finished line
 * has trailing spaces trimmed, is aligned or justified, and gets its height from the
 * vertical-align extents, with a retry when it outgrows its space. Float annotation lists are
 * threaded through every call and merged into the caller's lists after each line.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

/// <summary>
/// Holds no fields, so every piece of shared state travels through parameters: the context's
/// exclusions and font-metrics cache, the three float annotation lists, the entry lists and the
/// break tokens passed between calls.
/// </summary>
internal sealed class LineLayout
{
    /// <summary>
    /// Lazy iterator that yields each line box with the token to resume from. Because it is an
    /// iterator, nothing runs until the caller enumerates it, and y advances between yields so each
    /// line is placed below the previous one.
    /// </summary>
    public static IEnumerable<Tuple<LayoutBox, BreakToken>> EnumerateLineBreaks(LayoutContext context, BlockBox block, Length y, Length bottom, BreakToken breakToken, LayoutBox container, FlowOptions options, List<Annotation> floats, List<Annotation> floatsRight, List<Annotation> floatsOther, StyleSource firstLetter, List<char> characters, bool isFirstLine)
    {
        BoxBinder.Bind(block, container, BindMode.Default);
        // Text indent is applied only when layout starts at the very beginning of the block (token
        // index 0 with no child tokens); a block resumed from an earlier break gets no indent on
        // its first line.
        if (!breakToken.HasChildren && breakToken.Index == 0)
            block.TextIndent = (float)BoxBinder.ResolveLength(block, Strings.Get(-2022963948), block.Style.TextIndent, container.Width);
        else
            block.TextIndent = 0f;

        while (true)
        {
            // LayoutLineBoxes returns a null line when FindLineStart finds no content left, which
            // ends the enumeration below.
            Tuple<LayoutBox, BreakToken> result = LayoutLineBoxes(context, block, y, bottom, breakToken, container, options, floats, floatsRight, floatsOther, firstLetter, isFirstLine);
            LayoutBox line = result.Item1;
            // When BreakCharacters.Apply returns true, the produced line is laid out again as its
            // own block from the start, with new empty float lists, so floats met in that second
            // pass never reach the caller's lists; the next break still comes from the first pass.
            if (BreakCharacters.Apply((BlockBox)line, characters))
                line = LayoutLineBoxes(context, (BlockBox)line, y, bottom, null, container, options, new List<Annotation>(), new List<Annotation>(), new List<Annotation>(), firstLetter, isFirstLine).Item1;

            BreakToken nextBreak = result.Item2;
            if (line == null)
                yield break;

            // The next line starts at the bottom edge of the line just produced.
            y = line.Y + line.Height;
            yield return Tuple.Create(line, nextBreak);

            // A null token means the block's content is exhausted.
            if (nextBreak == null)
                yield break;

            breakToken = nextBreak;
            if (nextBreak.HasChildren)
            {
                // If the deepest-listed child finished completely, the block either ends here or
                // restarts at the following sibling. For example, when last.Index is 2 and
                // children 3 and onward are all floating, nothing in-flow is left, so iteration
                // stops.
                BreakToken last = nextBreak.Children.Last();
                if (last.IsComplete)
                {
                    if (block.Children.Skip(last.Index + 1).Where(child => !child.IsFloating).Count() == 0)
                        yield break;
                    // Builds a fresh token that resumes at the next sibling with no inner offset,
                    // so LayoutLineBoxes does not re-enter the completed child.
                    breakToken = new BreakToken(nextBreak.Index, new BreakToken(last.Index + 1, (IEnumerable<BreakToken>)null));
                }
            }

            // Only the first line of the block receives text indent and first-letter styling.
            block.TextIndent = 0f;
            firstLetter = null;
        }
    }

    /// <summary>
    /// Hands ResolveHorizontalSize to SizeHelper.ApplyHorizontal as the callback that resolves auto
    /// widths of a replaced box.
    /// </summary>
    public static void ApplyHorizontalConstraints(LayoutBox box, FlowOptions options, LayoutBox container)
    {
        SizeHelper.ApplyHorizontal<FlowOptions, LayoutBox, bool, LayoutBox>(box, ResolveHorizontalSize, options, container, false);
    }

    /// <summary>
    /// Resolves an auto width for a replaced element from its intrinsic size and aspect ratio; the
    /// cast requires the box to implement IReplacedElement. For example, with both sizes auto, no
    /// intrinsic width, an intrinsic height of 100 and a ratio of 1.5, the width becomes 150.
    /// </summary>
    public static LayoutBox ResolveHorizontalSize(LayoutBox box, FlowOptions options, LayoutBox container, bool flag)
    {
        var replaced = (IReplacedElement)box;
        Tuple<float?, float?> intrinsic = replaced.Content.GetIntrinsicSize((float)box.Style.FontSize);
        float? intrinsicWidth = intrinsic.Item1;
        float? intrinsicHeight = intrinsic.Item2;

        // With both dimensions auto, the intrinsic width wins; otherwise the width is derived from
        // the intrinsic height and ratio, or LayoutEngine.ResolveIntrinsicWidth is asked when only
        // the ratio is known.
        if (box.Height.IsAuto && box.Width.IsAuto)
        {
            if (intrinsicWidth.HasValue)
            {
                box.Width = (Length)intrinsicWidth.Value;
            }
            else if (replaced.Content.AspectRatio.HasValue)
            {
                if (intrinsicHeight.HasValue)
                    box.Width = (Length)(intrinsicHeight.Value * replaced.Content.AspectRatio.Value);
                else
                    LayoutEngine.ResolveIntrinsicWidth(box, container, false, false);
            }
        }

        // Any width still auto is taken from the box's current height times the ratio (height 40,
        // ratio 2 gives 80), then from the intrinsic width, then from the default width capped by
        // the viewport width.
        if (box.Width.IsAuto)
        {
            if (replaced.Content.AspectRatio.HasValue)
                box.Width = (Length)((float)box.Height * replaced.Content.AspectRatio.Value);
            else if (intrinsicWidth.HasValue)
                box.Width = (Length)intrinsicWidth.Value;
            else
                box.Width = (Length)Math.Min((float)ReplacedDefaults.DefaultWidth, options.ViewportWidth);
        }
        return box;
    }

    public static void ApplyVerticalConstraints(LayoutBox box, FlowOptions options)
    {
        SizeHelper.ApplyVertical<FlowOptions, bool, bool, LayoutBox>(box, ResolveVerticalSize, options, false, false);
    }

    /// <summary>
    /// Resolves an auto height for a replaced element, mirroring the width logic; the first pass
    /// may leave the height auto, and the second chain fills any remaining auto height in a fixed
    /// order of preference.
    /// </summary>
    public static LayoutBox ResolveVerticalSize(LayoutBox box, FlowOptions options, bool first, bool second)
    {
        var replaced = (IReplacedElement)box;
        float? intrinsicHeight = replaced.Content.GetIntrinsicSize((float)box.Style.FontSize).Item2;
        float? ratio = replaced.Content.AspectRatio;

        // With both sizes auto, the height is the intrinsic height or stays auto; otherwise a set
        // width divided by a non-zero ratio gives the height (width 300, ratio 1.5 gives 200).
        if (box.Height.IsAuto && box.Width.IsAuto)
            box.Height = intrinsicHeight.HasValue ? (Length)intrinsicHeight.GetValueOrDefault() : Length.Auto;
        else if (box.Height.IsAuto && ratio.HasValue && ratio.Value != 0f)
            box.Height = (Length)((float)box.Width / ratio.Value);

        // The ratio != 0 checks keep the divisions from running with a zero ratio. The final
        // fallback caps the default height at half the viewport width, so a viewport of 800 limits
        // it to 400.
        if (box.Height.IsAuto && box.Width.IsAuto && intrinsicHeight.HasValue)
            box.Height = (Length)intrinsicHeight.Value;
        else if (ratio.HasValue && ratio.Value != 0f && box.Height.IsAuto)
            box.Height = (Length)((float)box.Width / ratio.Value);
        else if (box.Height.IsAuto && intrinsicHeight.HasValue)
            box.Height = (Length)intrinsicHeight.Value;
        else if (box.Height.IsAuto)
            box.Height = (Length)Math.Min((float)ReplacedDefaults.DefaultHeight, options.ViewportWidth / 2f);

        return box;
    }

    /// <summary>
    /// Fills one line, or one fragment of an inline box, from the container's children starting at
    /// path, moving cursor rightward toward limit. It returns a clone of the container holding the
    /// committed children, a next break token, an overflow flag, the first and last characters
    /// seen, and the widths taken by left and right floats. LayoutNode calls it again for nested
    /// inline boxes, so the float and entry lists are shared down the whole inline tree.
    /// </summary>
    public static LayoutResult2 LayoutBlockContent(LayoutContext context, ContainerBox container, Length cursor, Length limit, Length margin, BreakToken path, LayoutBox parent, FlowOptions options, List<Annotation> floats, List<Annotation> floatsRight, List<Annotation> floatsOther, List<LayoutBox> boxes, List<Tuple<LayoutBox, BreakToken>> deferred, List<LayoutEntry2> entries, bool flag, Length trailingSpace)
    {
        limit = limit * (Length)1f;

        bool collapsing;
        // collapsing is true when this fragment starts its container (no path, or one child token
        // at start); it decides whether the left inset is reserved and whether children are
        // shifted below.
        if (path != null && path.HasChildren)
            collapsing = path.Children.Count() == 1 && path.Children.First().IsAtStart;
        else
            collapsing = true;

        Length start = cursor;
        // The inline-start and inline-end space of the container (border, margin and padding); it
        // is taken from the available width only on the first and last fragments.
        Length leftSpace = container.BorderLeftWidth + container.MarginLeft + container.PaddingLeft;
        Length rightSpace = container.BorderRightWidth + container.MarginRight + container.PaddingRight;
        // segment holds entries committed to the line; pending holds entries placed after the last
        // break opportunity, which may still move to the next line if a later child overflows.
        var segment = new List<LayoutEntry2>();
        var pending = new List<LayoutEntry2>();
        bool hasOverflow = false;
        // previousCharacter holds null, a char, or the bool true set by a child that acts as a
        // space; a bool is turned into a space or no-break space before use and in the return
        // value.
        object firstCharacter = null;
        object previousCharacter = null;
        // Item1 accumulates margin-box widths of left floats placed here, Item2 those of right
        // floats.
        Tuple<float, float> offsets = Tuple.Create(0f, 0f);

        List<Annotation> outerFloats = floats;
        // When the container's Balance is Start, floats found here go to a local list and are
        // attached to the produced line and appended to the caller's list at the end.
        if (container.Style.Balance == ColumnBalance.Start)
            floats = new List<Annotation>();

        // skip is the index of the last child token in path. isLast later tests childIndex - skip
        // == lastIndex - 1, which holds only for the container's final child; with 5 children and
        // skip 2, lastIndex is 3 and child 4 gives 4 - 2 == 2.
        int skip = path == null || !path.HasChildren ? 0 : path.Children.Last().Index;
        var breaks = new List<BreakToken>();
        int lastIndex = container.Children.Count - skip;

        // ProcessEntry handles one child and returns false to stop at a break; FlushPendingEntries
        // commits pending entries and empties breaks, after which the method returns a null next
        // break and marks the clone complete.
        EnumerableHelpers.ForEachWhile(container.EnumerateChildren(path), ProcessEntry, FlushPendingEntries);

        // The fragment counts as complete when there are no breaks, or every break token is itself
        // complete.
        bool complete = breaks.Count == 0 || !breaks.Any(token => !token.IsComplete);
        ContainerBox line = container.CloneWithChildren(new ChildList(segment.Select(entry => entry.Box)), collapsing, complete);

        // A block line spans from its X to the final cursor. An inline fragment starts at the
        // original cursor; its children are shifted by the left inset on the first fragment in
        // left-to-right text or on a complete fragment in right-to-left text, and the whole
        // fragment then moves right past the left floats.
        if (container is BlockBox)
        {
            line.Width = cursor - line.X;
        }
        else
        {
            line.X = start;
            if (collapsing && container.Style.Direction == WritingMode.LeftToRight || complete && container.Style.Direction == WritingMode.RightToLeft)
            {
                foreach (LayoutBox child in line.Children)
                    child.Move((float)leftSpace, 0f, false, false);
            }
            line.Width = cursor - start;
            line.Move(offsets.Item1, 0f, true, false);
        }

        // Sets the line's baseline, height and half-leading margins from its children and font
        // metrics.
        ArrangeLineHeight(line, context, entries);

        if (line.Style.Balance == ColumnBalance.Start)
        {
            foreach (Annotation floatBox in floats)
                floatBox.AttachTo(line);
            outerFloats.AddRange(floats);
        }

        // Collected child breaks are wrapped under the path's index, or index 0 when there is no
        // path.
        BreakToken nextBreak = breaks.Count == 0 ? null : new BreakToken(path == null ? 0 : path.Index, breaks);
        return new LayoutResult2(line, nextBreak, hasOverflow, (char?)firstCharacter, previousCharacter is bool ? ((bool)previousCharacter ? ' ' : '\u00A0') : (char?)previousCharacter, offsets);

        // Handles one child and returns false to end the line. Out-of-flow children become
        // placeholders, floats are placed or deferred, and in-flow children are laid out with
        // LayoutNode, checked for a break opportunity, and split or pushed to the next line when
        // they overflow.
        bool ProcessEntry(Tuple<BreakToken, LayoutBox> entry)
        {
            BreakToken childBreak = entry.Item1;
            LayoutBox child = entry.Item2;
            int childIndex = childBreak.Index;
            child.Y = container.Y;

            // An out-of-flow child becomes a placeholder at the cursor without advancing it; the
            // placeholder also goes to boxes, so LayoutLineBoxes can reposition it after the line
            // is placed.
            if (child.IsOutOfFlow)
            {
                child.X = cursor;
                child = OutOfFlowHelper.CreatePlaceholder(child);
                boxes.Add(child);
                pending.Add(new LayoutEntry2(childIndex, child, false));
                if (child.Style.Balance == ColumnBalance.End)
                    floats.Add((Annotation)(object)child);
                else
                    floatsRight.Add((Annotation)(object)child);
                return true;
            }

            // A float is measured shrink-to-fit against the parent width, less the trailing width
            // of the last in-flow box. It is deferred below the line when it does not fit in the
            // remaining space or when any float is already deferred, which keeps floats in order;
            // with limit 500, cursor 420 and width 100, it is deferred.
            if (child.IsFloating)
            {
                child.X = cursor;
                float floatWidth = IntrinsicSizing.MeasureShrinkToFitWidth(context, child, (float)parent.Width, false);
                List<LayoutBox> inFlow = segment.Concat(pending).Where(item => !item.Box.IsFloating).Select(item => item.Box).ToList();
                if (inFlow.Count != 0)
                    floatWidth -= IntrinsicSizing.MeasureTrailingWidth(context, inFlow[inFlow.Count - 1]);

                if ((Length)floatWidth > limit - cursor || deferred.Count != 0)
                {
                    deferred.Add(Tuple.Create(child, childBreak));
                }
                else
                {
                    Tuple<LayoutBox, BreakToken> placed = FloatLayout.LayoutFloat(context, child, margin, childBreak, parent, options, flag, floats, floatsRight, floatsOther);
                    // LayoutFloat returning no box drops the float from this line without ending
                    // it.
                    if (placed.Item1 == null)
                        return true;
                    child = placed.Item1;
                    if (placed.Item2 != null)
                        breaks.Add(placed.Item2);
                    pending.Add(new LayoutEntry2(childIndex, child, false));

                    // Negative margin-box widths are clamped to zero, so a float never adds space
                    // to the line.
                    Length floatSpace = Length.Max(child.MarginBoxWidth, Length.Zero);
                    bool isLeft = child.Style.Float == FloatSide.Left;
                    offsets = isLeft ? Tuple.Create(offsets.Item1 + (float)floatSpace, offsets.Item2) : Tuple.Create(offsets.Item1, offsets.Item2 + (float)floatSpace);
                    // A left float moves the cursor only in a block container; a right float
                    // narrows the limit.
                    if (isLeft)
                    {
                        if (container is BlockBox)
                            cursor += floatSpace;
                    }
                    else if (child.Style.Float == FloatSide.Right)
                    {
                        limit -= floatSpace;
                    }

                    // In-flow boxes already laid on the line move right by the float's width when
                    // the float sits on the line's start side for the container's direction.
                    foreach (LayoutEntry2 laidEntry in entries)
                    {
                        LayoutBox laidBox = laidEntry.Box;
                        if (laidBox.IsInFlow)
                        {
                            if (child.Style.Float == FloatSide.Left && container.Style.Direction == WritingMode.LeftToRight || child.Style.Float == FloatSide.Right && container.Style.Direction == WritingMode.RightToLeft)
                                laidBox.Move((float)floatSpace, 0f, false, false);
                        }
                    }
                }
                return true;
            }

            bool isLast = childIndex - skip == lastIndex - 1;
            Length available = limit;
            var childDeferred = new List<Tuple<LayoutBox, BreakToken>>();

            // First layout uses the full remaining width; it is redone below when an inset must be
            // reserved.
            LayoutResult2 result = LayoutNode(context, child, cursor, available, margin, childBreak, parent, options, floats, floatsRight, floatsOther, boxes, childDeferred, entries, flag, trailingSpace);
            LayoutBox laid = result.Box;
            BreakToken childNext = result.Break;
            bool overflow = result.HasOverflow;
            char? first = result.FirstCharacter;
            char? last = result.LastCharacter;
            Tuple<float, float> usedFloatSpace = result.FloatSpace;

            // On the container's first or last fragment, the available width loses the matching
            // inset (left or right, depending on direction) and the child is laid out again. For
            // example, a right-to-left last fragment with leftSpace 10 reduces available by 10 and
            // triggers the second pass.
            if ((isLast && childNext == null) | collapsing)
            {
                if (leftSpace != Length.Zero || rightSpace != Length.Zero)
                {
                    Length before = available;
                    if (isLast && childNext == null)
                    {
                        if (container.Style.Direction == WritingMode.RightToLeft)
                            available -= leftSpace;
                        else
                            available -= rightSpace;
                    }
                    if (collapsing)
                    {
                        if (container.Style.Direction == WritingMode.LeftToRight)
                            available -= leftSpace;
                        else
                            available -= rightSpace;
                    }
                    if (before != available)
                    {
                        result = LayoutNode(context, child, cursor, available, margin, childBreak, parent, options, floats, floatsRight, floatsOther, boxes, childDeferred, entries, flag, trailingSpace);
                        laid = result.Box;
                        childNext = result.Break;
                        overflow = result.HasOverflow;
                        first = result.FirstCharacter;
                        last = result.LastCharacter;
                        usedFloatSpace = result.FloatSpace;
                    }
                }
            }

            // The child's own floats narrow this line on the end side: the left-float width in
            // right-to-left text, the right-float width otherwise.
            if (container.Style.Direction == WritingMode.RightToLeft)
                limit -= (Length)usedFloatSpace.Item1;
            else
                limit -= (Length)usedFloatSpace.Item2;

            bool isContinuation = childBreak.HasChildren;
            if (overflow)
                hasOverflow = true;

            // A preceding space-acting child becomes a real character and skips the white-space
            // test, so a break is still checked after it under pre or nowrap; otherwise pre and
            // nowrap forbid breaking before this child.
            bool? breakAllowed = null;
            if (previousCharacter is bool && (bool)previousCharacter)
                previousCharacter = ' ';
            else if (previousCharacter is bool && !(bool)previousCharacter)
                previousCharacter = '\u00A0';
            else if (container.Style.WhiteSpace == WhiteSpace.Pre || container.Style.WhiteSpace == WhiteSpace.NoWrap)
                breakAllowed = false;

            if (!breakAllowed.HasValue)
            {
                // Without a previous character or a first character for this child there is no
                // break point; otherwise the shaper tests a string built from the two characters
                // with the child's language.
                if (previousCharacter == null || !first.HasValue)
                    breakAllowed = false;
                else
                    breakAllowed = TextShaper.HasBreakOpportunity(string.Format(Strings.Get(-2022943177), (char)previousCharacter, first.Value), child.Style.Language);
            }

            // At a break opportunity, everything pending becomes committed to the line.
            if (breakAllowed.Value)
            {
                segment.AddRange(pending);
                pending = new List<LayoutEntry2>();
            }

            // Records the first non-null starting character of the fragment.
            if (firstCharacter == null)
                firstCharacter = first;

            if (child.ActsAsSpace)
                previousCharacter = true;
            else
                previousCharacter = last;

            if (laid != null)
            {
                // entries is filled only at block level; ArrangeLineHeight and later float shifts
                // read it.
                if (container is BlockBox)
                    entries.Add(new LayoutEntry2(childIndex, laid, isContinuation));

                // Text made only of spaces never triggers the overflow handling.
                bool isBlankText = laid is TextBox && ((TextBox)laid).Text.Trim(' ').Length == 0;
                Length laidWidth = laid.MarginBoxWidth;
                Length right = laid.X + laidWidth;

                // The child overflows when its right margin edge passes limit by more than the
                // 0.0001 tolerance.
                if (right > limit && !FloatMath.NearlyEqual((float)right, (float)limit, 0.0001f) && !isBlankText)
                {
                    // Tries to break inside a pending entry, last first. An in-flow candidate that
                    // can break is laid out again with a limit one unit left of its current right
                    // edge, forcing an earlier break; a candidate at X 300 with width 120 is
                    // retried with limit 419.
                    if (pending.Count != 0)
                    {
                        var candidates = new List<LayoutEntry2>(pending);
                        bool split = false;
                        while (candidates.Count != 0)
                        {
                            LayoutEntry2 candidate = candidates[candidates.Count - 1];
                            candidates.RemoveAt(candidates.Count - 1);
                            int candidateIndex = candidate.Index;
                            child = candidate.Box;
                            bool candidateContinues = candidate.IsContinuation;

                            if (child.IsInFlow && CanBreakInside(child))
                            {
                                LayoutResult2 retry = LayoutNode(context, child, child.X, child.X + child.MarginBoxWidth - (Length)1, margin, new BreakToken(candidateIndex, (IEnumerable<BreakToken>)null), container, options, floats, floatsRight, floatsOther, boxes, deferred, entries, flag, trailingSpace);
                                LayoutBox retried = retry.Box;
                                BreakToken retryBreak = retry.Break;

                                // If the retried candidate still leaves the overflowing child past
                                // the limit, the line ends and the next line resumes at the
                                // following child when one exists.
                                if (retried != null && retried.X + laid.MarginBoxWidth > limit)
                                {
                                    if (container.Children.Count > childIndex + 1)
                                        breaks.Add(new BreakToken(childIndex + 1, (IEnumerable<BreakToken>)null));
                                    return false;
                                }

                                // split records whether the retry actually broke; an unbroken
                                // retry gets a token at index 0 to build on.
                                split = retryBreak != null;
                                if (retryBreak == null)
                                    retryBreak = new BreakToken(0, (IEnumerable<BreakToken>)null);

                                // Earlier pending candidates become committed along with the
                                // retried candidate.
                                segment = segment.Concat(candidates).ToList();
                                if (retried != null)
                                    segment.Add(new LayoutEntry2(candidateIndex, retried, candidateContinues));

                                // When the candidate was resumed from the path, the retry's
                                // offsets count from where the earlier line stopped, so both token
                                // chains are walked together and their indices summed per level.
                                // For example, a previous chain ending at text offset 12 and a
                                // retry chain ending at 5 yield 17; the chain is rebuilt from the
                                // deepest level and wrapped under candidateIndex.
                                if (path != null && candidateContinues && path.Children != null && path.Children.Count() > 0 && !path.IsComplete)
                                {
                                    BreakToken previous = path.Children.First();
                                    BreakToken current = retryBreak;
                                    var indices = new Stack<int>();
                                    while (previous != null && current != null)
                                    {
                                        int previousIndex = previous.Index;
                                        previous = !previous.Children.Any() ? null : previous.Children.First();
                                        int currentIndex = current.Index;
                                        current = !current.Children.Any() ? null : current.Children.First();
                                        indices.Push(previousIndex + currentIndex);
                                    }

                                    retryBreak = previous ?? current;
                                    while (indices.Count > 1)
                                    {
                                        retryBreak = retryBreak == null
                                            ? new BreakToken(indices.Pop(), (IEnumerable<BreakToken>)null)
                                            : new BreakToken(indices.Pop(), new[] { retryBreak });
                                    }
                                    retryBreak = new BreakToken(candidateIndex, new[] { retryBreak });
                                    childNext = retryBreak;
                                    break;
                                }

                                // Otherwise the candidate resumes with the retry's inner tokens
                                // under its own index.
                                childNext = new BreakToken(candidateIndex, retryBreak.Children);
                                break;
                            }
                        }

                        if (split)
                        {
                            breaks.Add(childNext);
                            return false;
                        }
                    }

                    // With no split possible, the line ends after the last committed entry. When
                    // nothing is committed yet, the overflowing child stays on this line, so an
                    // oversized item does not leave the line empty.
                    if (segment.Count != 0)
                    {
                        int nextIndex = segment[segment.Count - 1].Index + 1;
                        breaks.Add(new BreakToken(nextIndex, (IEnumerable<BreakToken>)null));
                        return false;
                    }
                }

                // The cursor advances to the child's right margin edge.
                cursor = right;
                pending.Add(new LayoutEntry2(childIndex, laid, isContinuation));
            }

            deferred.AddRange(childDeferred);
            // A child that broke commits the pending entries, records its break and ends the line.
            if (childNext != null)
            {
                segment.AddRange(pending);
                breaks.Add(childNext);
                return false;
            }
            return true;
        }

        void FlushPendingEntries()
        {
            segment.AddRange(pending);
            breaks.Clear();
        }
    }

    /// <summary>
    /// Sets a box's baseline, height and vertical margins for line building. Font metrics are used
    /// when the line-height kind is 0 or the box holds placeholders or replaced content;
    /// placeholders supply their own largest baseline and height. Otherwise the box is reduced to
    /// zero size and flagged IgnoreExtent, so MeasureFloatEdges skips it.
    /// </summary>
    private static void ArrangeLineHeight(LayoutBox box, LayoutContext context, List<LayoutEntry2> entries)
    {
        if (box is BlockBox)
        {
            if (box.Style.Computed.LineHeight.GetKind() == 0)
            {
                ApplyArrangedSize(null);
                return;
            }
            ClearArrangedSize();
            return;
        }

        // Placeholders decide the size: the largest baseline and largest height among them are
        // taken independently.
        LayoutBox[] placeholders = box.Children.Where(child => child.Kind == BoxKind.Placeholder).ToArray();
        if (placeholders.Any())
        {
            ApplyArrangedSize(Tuple.Create(placeholders.Select(child => child.Baseline.Value).Max(), placeholders.Select(child => (float)child.Height).Max()));
            return;
        }

        // The name test uses a string from Strings.Get; that case also needs every line entry to
        // be free of placeholders, images, SVG and objects at any depth.
        if (box.Style.Computed.LineHeight.GetKind() == 0 || box.Name == Strings.Get(-2023147008) && entries.All(entry => AllChildrenMatch(entry.Box)))
        {
            ApplyArrangedSize(null);
            return;
        }

        // Replaced grandchildren keep font-metric sizing but are marked IgnoreExtent, so this box
        // adds no extent of its own.
        if (box.Children.SelectMany(child => child.Children).Any(child =>
            child.Kind == BoxKind.Image || child.Kind == BoxKind.Svg || child.Kind == BoxKind.Canvas || child.Kind == BoxKind.Object || child.Kind == BoxKind.Placeholder))
        {
            ApplyArrangedSize(null);
            box.Flags.Set(BoxFlag.IgnoreExtent);
            return;
        }

        ClearArrangedSize();

        bool AllChildrenMatch(LayoutBox child)
        {
            if (child.Kind != BoxKind.Placeholder && child.Kind != BoxKind.Image && child.Kind != BoxKind.Svg && child.Kind != BoxKind.Object)
                return child.Children.All(AllChildrenMatch);
            return false;
        }

        // The half-leading splits the gap between line height and box height, less border and
        // padding, into the top and bottom margins. For example, line height 24 and height 18 give
        // 3, and padding-top 1 leaves margin-top 2.
        void ApplyArrangedSize(Tuple<float, float> size)
        {
            Tuple<float, float, float> metrics = MeasureFontMetrics(box.Style, context);
            float lineHeight = metrics.Item1;
            box.Baseline = size == null ? metrics.Item2 : size.Item1;
            box.Height = (Length)(size == null ? metrics.Item3 : size.Item2);
            Length halfLeading = ((Length)lineHeight - box.Height) / (Length)2f;
            box.MarginTop = halfLeading - box.BorderTopWidth - box.PaddingTop;
            box.MarginBottom = halfLeading - box.BorderBottomWidth - box.PaddingBottom;
        }

        void ClearArrangedSize()
        {
            box.Baseline = 0f;
            box.Height = (Length)0;
            box.MarginTop = (Length)0;
            box.MarginBottom = (Length)0;
            box.Flags.Set(BoxFlag.IgnoreExtent);
        }
    }

    /// <summary>
    /// Lays out one inline-level child at x within limit and reports its break, overflow, first and
    /// last characters and float space. Text is split by width, inline boxes recurse into
    /// LayoutBlockContent, atomic boxes go to LayoutReplacedBox, and inline tables go to
    /// TableLayout; any other box throws ArgumentException.
    /// </summary>
    public static LayoutResult2 LayoutNode(LayoutContext context, LayoutBox box, Length x, Length limit, Length margin, BreakToken breakToken, LayoutBox parent, FlowOptions options, List<Annotation> floats, List<Annotation> floatsRight, List<Annotation> floatsOther, List<LayoutBox> boxes, List<Tuple<LayoutBox, BreakToken>> deferred, List<LayoutEntry2> entries, bool flag, Length trailingSpace)
    {
        LayoutBox result;
        BreakToken nextBreak;
        bool hasOverflow;
        char? firstCharacter;
        char? lastCharacter;
        Tuple<float, float> floatSpace = Tuple.Create(0f, 0f);

        BoxBinder.Bind(box, parent, BindMode.Default);

        if (box is TextBox)
        {
            box.X = x;
            int index = breakToken.Index;
            // Text resumes at the offset in the token's first child, or at 0.
            int start = breakToken.HasChildren ? breakToken.Children.First().Index : 0;
            // The text counts as line start when x equals trailingSpace, which LayoutLineBoxes
            // sets to the line's start position.
            Tuple<TextBox, int?, bool> split = SplitTextAtWidth(context, (TextBox)box, limit - x, start, trailingSpace == x);
            result = split.Item1;
            int? end = split.Item2;
            hasOverflow = split.Item3;
            // The break token holds this box's index and, inside it, the end offset measured in
            // the full text.
            nextBreak = !end.HasValue ? null : new BreakToken(index, new BreakToken(end.Value, (IEnumerable<BreakToken>)null));

            var text = (TextBox)box;
            if (string.IsNullOrEmpty(text.Text))
            {
                lastCharacter = null;
                firstCharacter = lastCharacter;
            }
            else
            {
                // The last character is the one just before the break, or the text's final
                // character when the text fits completely.
                firstCharacter = text.Text[0];
                if (end.HasValue)
                    lastCharacter = text.Text[end.Value - 1];
                else
                    lastCharacter = text.Text[text.Text.Length - 1];
            }
        }
        else if (box is InlineBox)
        {
            // Auto horizontal margins on inline boxes resolve to zero.
            if (box.MarginLeft.IsAuto)
                box.MarginLeft = (Length)0;
            if (box.MarginRight.IsAuto)
                box.MarginRight = (Length)0;

            LayoutResult2 inner = LayoutBlockContent(context, (InlineBox)box, x, limit, margin, breakToken, parent, options, floats, floatsRight, floatsOther, boxes, deferred, entries, flag, trailingSpace);
            result = inner.Box;
            nextBreak = inner.Break;
            hasOverflow = inner.HasOverflow;
            firstCharacter = inner.FirstCharacter;
            lastCharacter = inner.LastCharacter;
            floatSpace = inner.FloatSpace;
        }
        else if (box.IsAtomic)
        {
            Tuple<LayoutBox, BreakToken> placed = LayoutReplacedBox(context, box, x, (float)margin, breakToken, parent, options, floats, floatsRight, floatsOther);
            result = placed.Item1;
            result.X = x;
            nextBreak = placed.Item2;
            hasOverflow = false;
            firstCharacter = '\u2E80';
            lastCharacter = '\u2E80';
        }
        else if (box is InlineTableBox)
        {
            box.X = x;
            box.Y = (Length)0;
            if (box.MarginTop.IsAuto)
                box.MarginTop = (Length)0;
            if (box.MarginRight.IsAuto)
                box.MarginRight = (Length)0;
            if (box.MarginBottom.IsAuto)
                box.MarginBottom = (Length)0;
            if (box.MarginLeft.IsAuto)
                box.MarginLeft = (Length)0;

            // The inline table gets an infinite height limit and its Y reset to zero; the line
            // places it vertically later.
            LayoutResult table = TableLayout.Layout(context, (InlineTableBox)box, Length.Infinite, breakToken, parent, options, false, floats, floatsRight, floatsOther);
            result = table.Box;
            nextBreak = table.Break;
            hasOverflow = false;
            firstCharacter = '\u2E80';
            lastCharacter = '\u2E80';
        }
        else
        {
            throw new ArgumentException();
        }

        return new LayoutResult2(result, nextBreak, hasOverflow, firstCharacter, lastCharacter, floatSpace);
    }

    /// <summary>
    /// Lays out an atomic inline box and returns it with its next break. A prepared replaced box
    /// only gets defaults and a baseline from its content; an unprepared one goes through
    /// LayoutPositionedBox; an inline block is pre-laid out if needed and laid out as a block;
    /// anything else throws ArgumentException.
    /// </summary>
    public static Tuple<LayoutBox, BreakToken> LayoutReplacedBox(LayoutContext context, LayoutBox box, Length x, float margin, BreakToken breakToken, LayoutBox parent, FlowOptions options, List<Annotation> floats, List<Annotation> floatsRight, List<Annotation> floatsOther)
    {
        if (box.IsReplaced)
        {
            var replaced = (ReplacedBox)box;
            if (replaced.IsPrepared)
            {
                ReplacedDefaults.Initialize(box);
                box.Baseline = replaced.Content.GetBaseline(box);
            }
            else
            {
                Tuple<LayoutBox, BreakToken> placed = LayoutPositionedBox(context, replaced, breakToken, margin, parent, options, floats, floatsRight, floatsOther);
                placed.Item1.Baseline = replaced.Content.GetBaseline(placed.Item1);
                return placed;
            }
        }
        else
        {
            if (box is InlineBlockBox)
            {
                if (box.NeedsPreLayout)
                    BoxUtilities.PrepareInlineBlock(context, (ContainerBox)box, Tuple.Create(parent.Width, parent.Height));
                return LayoutBlockLevelBox(context, box, x, margin, breakToken, parent, options, floats, floatsRight, floatsOther);
            }
            throw new ArgumentException();
        }
        return Tuple.Create<LayoutBox, BreakToken>(box, null);
    }

    /// <summary>
    /// Shapes the text from start so that it fits maxWidth. It returns a box for the fitted part,
    /// or null when the font size is zero, the remaining text is empty or nothing fits. It also
    /// returns the break offset in full-text coordinates and whether non-space text was left
    /// between the fitted part and the break.
    /// </summary>
    public static Tuple<TextBox, int?, bool> SplitTextAtWidth(LayoutContext context, TextBox box, Length maxWidth, int start, bool isLineStart)
    {
        Length fontSize = box.Style.FontSize;
        string text = box.Text.Substring(start);
        if (fontSize == Length.Zero || text.Length == 0)
            return new Tuple<TextBox, int?, bool>(null, null, false);

        ShapeResult shaped = TextShaper.Shape(text, box.Style, context, maxWidth, box.ShapingOptions, false, isLineStart);
        TextShaper.TextRun run = shaped.Run;
        int fitted = shaped.FittedLength;
        int? breakIndex = shaped.BreakIndex;
        float width = shaped.Width;
        float height = shaped.Height;
        float baseline = shaped.Baseline;
        string fittedText = run.Text;

        string rest = string.Empty;
        // rest holds the characters from the fitted length up to the break; with a fitted length
        // of 7 and a break at 10 it is characters 7 through 9.
        if (breakIndex.HasValue)
            rest = text.Substring(fitted, breakIndex.Value - fitted);

        fitted = text.Substring(0, fitted).Length;
        if (fitted > 0)
        {
            box = box.WithText(fittedText);
            box.Width = (Length)width;
            box.Run = run;
            box.Glyphs = shaped.Glyphs;
            box.Height = (Length)height;
            // The leading from the font line height is split evenly into top and bottom margins,
            // and the baseline is shifted down by the top margin; line height 20 with glyph height
            // 16 gives 2 each, moving baseline 12 to 14.
            float halfLeading = (MeasureFontMetrics(box.Style, context).Item1 - height) / 2f;
            box.MarginTop = (Length)halfLeading;
            box.MarginBottom = (Length)halfLeading;
            box.Baseline = baseline;
            box.Baseline += (float)box.MarginTop;
        }
        else
        {
            box = null;
        }

        bool hasOverflow;
        if (!breakIndex.HasValue)
        {
            hasOverflow = false;
        }
        else
        {
            // Overflow means the break is not where the fit ended and the skipped text is not
            // blank; adding start turns a local break 8 with start 20 into 28.
            hasOverflow = fitted != breakIndex.Value && rest.Trim(' ').Length != 0;
            breakIndex = breakIndex + start;
        }

        return new Tuple<TextBox, int?, bool>(box, breakIndex, hasOverflow);
    }

    /// <summary>
    /// Reports whether a break can happen inside a box. Atomic boxes cannot; text needs a wrapping
    /// white-space value and a shaper break opportunity; a container needs a wrapping white-space
    /// value of its own and at least one child that can break.
    /// </summary>
    private static bool CanBreakInside(LayoutBox box)
    {
        WhiteSpace whiteSpace = box.Style.WhiteSpace;
        bool wraps = whiteSpace == WhiteSpace.Normal || whiteSpace == WhiteSpace.PreWrap || whiteSpace == WhiteSpace.PreLine;

        if (box.IsAtomic)
            return false;
        if (box is TextBox)
            return wraps && TextShaper.HasBreakOpportunity(((TextBox)box).Text, box.Style.Language);
        if (box is ContainerBox)
        {
            if (wraps)
            {
                foreach (LayoutBox child in box.Children)
                {
                    if (CanBreakInside(child))
                        return true;
                }
                return false;
            }
            return false;
        }
        return false;
    }

    /// <summary>
    /// Moves the first letter, with any leading punctuation and spaces, of the first text reached
    /// through the token into a new first-letter box at the front of the children. It returns the
    /// token adjusted for the removed text, and nested containers are handled recursively.
    /// </summary>
    public static BreakToken ApplyFirstLetterStyle(LayoutBox box, BreakToken breakToken, StyleSource firstLetter)
    {
        if (firstLetter != null && box.Children.Count != 0)
        {
            string letters = string.Empty;
            LayoutBox child = box.Children[breakToken.Index];
            // From here on, breakToken is the position inside the selected child, defaulting to
            // its start.
            breakToken = breakToken.HasChildren ? breakToken.Children.First() : new BreakToken(0, (IEnumerable<BreakToken>)null);

            if (child is TextBox)
            {
                var source = new FirstLetterStyleSource(box.Style.Computed.GetSource(), firstLetter);
                var letterStyle = new ColumnStyle(box.Style.Computed, source, box.Style);
                ColumnStyle innerStyle = letterStyle.Clone();
                var text = (TextBox)child;
                string name = string.Format(Strings.Get(-2023524584), box.Name);

                // When the child's name ends with the suffix from Strings.Get, the whole first
                // child is wrapped in a first-letter inline box instead of being split.
                if (child.Name.EndsWith(Strings.Get(-2023524595)))
                {
                    var children = new ChildList();
                    children.Add(child);
                    InlineBox wrapper = BoxFactory.CreateInline(name, letterStyle, children);
                    box.Children = new ChildList(box.Children.GetRange(1, box.Children.Count - 1).Prepend(wrapper));
                    return breakToken;
                }

                if (text.Text.Length > 0)
                {
                    bool seenLetter = false;
                    // A resumed text box is cut to start at its offset; this changes the text box
                    // itself.
                    int offset = breakToken.HasChildren ? breakToken.Children.First().Index : 0;
                    if (offset != 0)
                        text.Text = text.Text.Substring(offset);

                    // Consumes punctuation, spaces and no-break spaces, takes the first other
                    // character as the letter and stops before the next one; the text “Hello
                    // yields the letters “H and leaves ello.
                    while (text.Text.Length > 0)
                    {
                        char character = text.Text[0];
                        UnicodeCategory category = char.GetUnicodeCategory(character);
                        if (category != UnicodeCategory.OpenPunctuation && category != UnicodeCategory.ClosePunctuation && category != UnicodeCategory.InitialQuotePunctuation && category != UnicodeCategory.FinalQuotePunctuation && category != UnicodeCategory.OtherPunctuation && character != '\u00A0' && character != ' ')
                        {
                            if (seenLetter)
                                break;
                            seenLetter = true;
                        }
                        letters += character.ToString();
                        text.Text = text.Text.Substring(1);
                    }

                    letters = letters.Trim('\n');
                    if (!string.IsNullOrEmpty(letters))
                    {
                        // The inner style has zero margins and padding and no float, so only the
                        // outer first-letter box carries those.
                        innerStyle.BeginUpdate();
                        innerStyle.MarginBottom = (Length)0;
                        innerStyle.MarginLeft = (Length)0;
                        innerStyle.MarginTop = (Length)0;
                        innerStyle.MarginRight = (Length)0;
                        innerStyle.PaddingTop = (Length)0;
                        innerStyle.PaddingBottom = (Length)0;
                        innerStyle.PaddingRight = (Length)0;
                        innerStyle.PaddingLeft = (Length)0;
                        innerStyle.Float = FloatSide.None;
                        innerStyle.EndUpdate();

                        // A non-floating letter becomes an inline box around the text; a floating
                        // one becomes a handle holding a block that holds the text.
                        if (letterStyle.Float == FloatSide.None)
                        {
                            InlineBox letterBox = BoxFactory.CreateInline(name, letterStyle, new ChildList());
                            TextBox letterText = BoxFactory.CreateText(name, innerStyle, letters);
                            letterBox.Children = new ChildList { letterText };
                            box.Children.Insert(0, letterBox);
                        }
                        else
                        {
                            BoxHandle handle = BoxFactory.CreateHandle(name, letterStyle, new ChildList());
                            handle.Owner = null;
                            BlockBox letterBlock = BoxFactory.CreateBlock(name, innerStyle, new ChildList());
                            handle.Children = new ChildList { letterBlock };
                            TextBox letterText = BoxFactory.CreateText(name, innerStyle, letters);
                            letterBlock.Children = new ChildList { letterText };
                            box.Children.Insert(0, handle);
                        }

                        // The text no longer begins at the old offset, so a token that carried one
                        // is replaced by a token holding only its index.
                        if (!breakToken.HasChildren)
                            return breakToken;
                        return new BreakToken(breakToken.Index, (IEnumerable<BreakToken>)null);
                    }
                }
            }
            else if (child is ContainerBox)
            {
                // For a container child, the recursive result is wrapped under the child token's
                // index.
                BreakToken inner = ApplyFirstLetterStyle(child, breakToken, firstLetter);
                if (breakToken != null)
                    return new BreakToken(breakToken.Index, inner);
            }
        }
        return breakToken;
    }

    /// <summary>
    /// Positions each in-flow child vertically around the given baseline according to its
    /// vertical-align and returns (bottom, top) of those not flagged IgnoreExtent, recursing into
    /// inline boxes. Floats, and children with keywords 6 or 7, are appended to deferred for
    /// ComputeOffsetExtents to place after the line's extent is known.
    /// </summary>
    public static Tuple<float?, float?> MeasureFloatEdges(LayoutBox box, List<LayoutBox> deferred, Length baseline)
    {
        float? bottom = null;
        float? top = null;
        if (!(box is BlockBox) && !(box is InlineBox))
            return new Tuple<float?, float?>(bottom, top);

        foreach (LayoutBox child in box.Children)
        {
            if (!child.IsInFlow)
            {
                if (child.IsFloating)
                    deferred.Add(child);
                continue;
            }

            Length verticalAlign = child.Style.VerticalAlign;
            Length childTop;
            Length childBottom;
            Length childBaseline;

            if (verticalAlign.IsKeyword(0))
            {
                // Keyword 0 puts the child's baseline on the parent's baseline.
                childBaseline = baseline;
            }
            else if (verticalAlign.IsKeyword(1))
            {
                // Keyword 1 centres the child's margin box on a point raised by half the parent's
                // x-height: font size 16, ratio 0.5 and child height 12 give a top 10 above the
                // baseline.
                Length xHeight = box.Style.FontSize * (Length)box.Style.XHeightRatio;
                childTop = baseline - (Length)((float)(xHeight + child.MarginBoxHeight) / 2f);
                childBaseline = child.Baseline.HasValue ? childTop + (Length)child.Baseline.Value : (Length)0;
            }
            else if (verticalAlign.IsKeyword(4))
            {
                // Keyword 4 aligns the child's top with the top of the parent's content box.
                childTop = baseline - (Length)box.Baseline.Value + box.MarginTop + box.BorderTopWidth + box.PaddingTop;
                childBaseline = child.Baseline.HasValue ? childTop + (Length)child.Baseline.Value : (Length)0;
            }
            else if (verticalAlign.IsKeyword(5))
            {
                // Keyword 5 aligns the child's bottom with the bottom of the parent's content box.
                childBottom = baseline - (Length)(box.Baseline ?? 0f) + box.MarginTop + box.BorderTopWidth + box.PaddingTop + box.Height;
                childBaseline = childBottom - child.MarginBoxHeight + (Length)(child.Baseline ?? 0f);
            }
            else if (verticalAlign.IsKeyword(6) || verticalAlign.IsKeyword(7))
            {
                childBaseline = (Length)0;
            }
            else
            {
                // A length raises the baseline by that amount; a percentage is taken of the box
                // height, so 50% of 20 raises it by 10.
                float shift = verticalAlign.IsPercentage ? (float)((Length)(float)verticalAlign * box.Height / (Length)100f) : (float)verticalAlign;
                childBaseline = baseline - (Length)shift;
            }

            // The top is recomputed from the chosen baseline for every case, which requires the
            // child to have a baseline.
            childTop = childBaseline - (Length)child.Baseline.Value;
            // Inline blocks and inline tables move together with their content; other boxes only
            // change Y.
            if (child is InlineBlockBox || child is InlineTableBox)
                child.Move(0f, (float)(childTop - child.Y), false, false);
            else
                child.Y = childTop;

            if (verticalAlign.IsKeyword(6) || verticalAlign.IsKeyword(7))
            {
                deferred.Add(child);
                continue;
            }

            childBottom = childTop + child.MarginBoxHeight;
            if (!child.Flags.Has(BoxFlag.IgnoreExtent))
            {
                if (!top.HasValue || childTop < (Length)top.Value)
                    top = (float)childTop;
                if (!bottom.HasValue || childBottom > (Length)bottom.Value)
                    bottom = (float)childBottom;
            }

            // Extents of a nested inline box's descendants also widen the result.
            if (child is InlineBox)
            {
                Tuple<float?, float?> inner = MeasureFloatEdges(child, deferred, childBaseline);
                float? innerBottom = inner.Item1;
                float? innerTop = inner.Item2;
                if (innerTop.HasValue && (innerTop < top || !top.HasValue))
                    top = innerTop;
                if (innerBottom.HasValue && (innerBottom > bottom || !bottom.HasValue))
                    bottom = innerBottom;
            }
        }
        return new Tuple<float?, float?>(bottom, top);
    }

    /// <summary>
    /// Adds the box's own margin box, with its baseline placed at baseline, to its children's
    /// extents. A box flagged IgnoreExtent still counts when no child contributed, so the result
    /// has values whenever a child or the box itself counts.
    /// </summary>
    public static Tuple<float?, float?> MeasureEdges(LayoutBox box, List<LayoutBox> deferred, float baseline)
    {
        Tuple<float?, float?> edges = MeasureFloatEdges(box, deferred, (Length)baseline);
        float? bottom = edges.Item1;
        float? top = edges.Item2;

        // A box with no baseline has its top at 0.
        float boxTop = (baseline - box.Baseline) ?? 0f;
        Length boxBottom = (Length)boxTop + box.MarginBoxHeight;

        if (!box.Flags.Has(BoxFlag.IgnoreExtent) || !top.HasValue && !bottom.HasValue)
        {
            if (!top.HasValue || boxTop < top.Value)
                top = boxTop;
            if (!bottom.HasValue || boxBottom > (Length)bottom.Value)
                bottom = (float)boxBottom;
        }
        return new Tuple<float?, float?>(bottom, top);
    }

    /// <summary>
    /// Computes a line's (bottom, top) with its baseline at 0, then places deferred items. The
    /// deferred list can grow during the loop, since MeasureEdges appends to it, which is why Count
    /// is re-read on each pass. The tallest non-floating deferred span can push the bottom down.
    /// Floats and keyword-6 items then move to the top, and the rest move so their bottoms meet the
    /// line bottom.
    /// </summary>
    public static Tuple<float?, float?> ComputeOffsetExtents(LayoutBox box)
    {
        var deferred = new List<LayoutBox>();
        Tuple<float?, float?> edges = MeasureEdges(box, deferred, 0f);
        float? bottom = edges.Item1;
        float? top = edges.Item2;

        var measured = new List<Tuple<LayoutBox, float?, float?>>();
        for (int i = 0; i < deferred.Count; i++)
        {
            LayoutBox item = deferred[i];
            if (item.IsFloating)
            {
                measured.Add(new Tuple<LayoutBox, float?, float?>(item, null, null));
                continue;
            }
            Tuple<float?, float?> itemEdges = MeasureEdges(item, deferred, 0f);
            measured.Add(new Tuple<LayoutBox, float?, float?>(item, itemEdges.Item1, itemEdges.Item2));
        }

        if (measured.Any())
        {
            // Each span is the item's bottom minus its top; with top -12, bottom 4 and a span of
            // 30, bottom becomes 18.
            IEnumerable<float> spans = measured.Where(entry => !entry.Item1.IsFloating).Select(entry => entry.Item2.Value - entry.Item3.Value);
            if (spans.Any())
            {
                float span = spans.Max();
                bottom = Math.Max(bottom.Value, top.Value + span);
            }
        }

        foreach (Tuple<LayoutBox, float?, float?> entry in measured)
        {
            LayoutBox item = entry.Item1;
            float? shift;
            if (item.IsFloating)
                shift = top - (float)item.Y;
            else if (item.Style.VerticalAlign.IsKeyword(6))
                shift = top - entry.Item3;
            else
                shift = bottom - entry.Item2;
            // ShiftBoxHorizontally changes Y, so the shift is vertical.
            ShiftBoxHorizontally(item, shift ?? 0f);
        }

        return new Tuple<float?, float?>(bottom, top);
    }

    /// <summary>
    /// Moves a box vertically by offset. An inline box changes only its own Y unless its
    /// vertical-align is keyword 6 or 7, in which case its children move too; other boxes move
    /// together with their content.
    /// </summary>
    public static void ShiftBoxHorizontally(LayoutBox box, float offset)
    {
        if (box is InlineBox)
        {
            box.Y = box.Y + (Length)offset;
            if (box.Style.VerticalAlign.IsKeyword(6) || box.Style.VerticalAlign.IsKeyword(7))
            {
                foreach (LayoutBox child in box.Children)
                    ShiftBoxHorizontally(child, offset);
            }
        }
        else
        {
            box.Move(0f, offset, false, false);
        }
    }

    /// <summary>
    /// Builds one line box of the block starting at breakToken and returns it with its next break.
    /// It sizes the block, finds space between floats, fills the line, trims, aligns and measures
    /// it, and retries when the line outgrows its space. It then merges floats into the caller's
    /// lists, places out-of-flow placeholders and lays out deferred floats below the line.
    /// </summary>
    public static Tuple<LayoutBox, BreakToken> LayoutLineBoxes(LayoutContext context, BlockBox block, Length y, Length bottom, BreakToken breakToken, LayoutBox container, FlowOptions options, List<Annotation> floats, List<Annotation> floatsRight, List<Annotation> floatsOther, StyleSource firstLetter, bool flag)
    {
        Tuple<BreakToken, bool> start = FindLineStart(block, breakToken);
        // No content left means no line; EnumerateLineBreaks stops on the null result.
        if (!start.Item2)
            return new Tuple<LayoutBox, BreakToken>(null, null);

        breakToken = start.Item1;
        breakToken = ApplyFirstLetterStyle(block, breakToken, firstLetter);

        // Max-content width is cached on the block per viewport width, so later lines of the same
        // layout reuse it.
        if (block.CachedWidth != null && block.CachedWidth.Item2 == options.ViewportWidth)
        {
            block.Width = (Length)block.CachedWidth.Item1;
        }
        else
        {
            block.Width = (Length)IntrinsicSizing.MeasureMaxContentWidth(context, block, true, breakToken, true, false);
            // When max-content exceeds the container while exclusions exist and text can break
            // anywhere, a probe layout with throwaway lists gives a narrower width.
            if (block.Width > container.Width && context.GetExclusions().Count > 0)
            {
                bool hasBreakableText = block.Children.SelectMany(child => child.Children).Any(child =>
                    child is TextBox && (child.Style.WordBreak == WordBreak.BreakAll || child.Style.OverflowWrap == OverflowWrap.Anywhere));
                if (hasBreakableText)
                {
                    LayoutResult2 probe = LayoutBlockContent(context, block, block.X, container.Width, bottom, breakToken, container, options, new List<Annotation>(), new List<Annotation>(), new List<Annotation>(), new List<LayoutBox>(), new List<Tuple<LayoutBox, BreakToken>>(), new List<LayoutEntry2>(), flag, block.X);
                    if (probe.Box != null)
                        block.Width = probe.Box.Width;
                }
            }
            block.CachedWidth = Tuple.Create((float)block.Width, options.ViewportWidth);
        }

        // The font line height is the starting height and the threshold for the retry logic below.
        block.Height = (Length)MeasureFontMetrics(block.Style, context).Item1;
        block.Y = y;

        Tuple<Length, Length, Length> space = FloatLayout.FindLineSpace(context, block, container, false);
        Length lineX = space.Item1;
        y = space.Item2;
        Length lineWidth = space.Item3;
        Length lineHeight = block.Height;
        // A snapshot of the exclusions lets a retry look for space as it was before this line
        // placed floats.
        var savedExclusions = new List<LayoutBox>(context.GetExclusions());
        float overflowShift = 0f;
        // canRetry lets the overflow retry run only once before the line is accepted.
        bool canRetry = true;

        LayoutBox line;
        BreakToken nextBreak;
        List<LayoutBox> outOfFlow;
        List<Annotation> lineFloats, lineFloatsRight, lineFloatsOther;
        List<Tuple<LayoutBox, BreakToken>> lineDeferred;
        List<LayoutEntry2> lineEntries;

        while (true)
        {
            block.X = lineX;
            block.Y = y;
            Length lineLimit = lineX + lineWidth;
            // The indent shifts the line's start. The same value is passed as trailingSpace, so
            // text at that x is treated as line start.
            Length lineStart = lineX + (Length)block.TextIndent;

            // Lists are new on each pass, so floats and entries from a rejected attempt are not
            // carried over.
            outOfFlow = new List<LayoutBox>();
            lineFloats = new List<Annotation>();
            lineFloatsRight = new List<Annotation>();
            lineFloatsOther = new List<Annotation>();
            lineDeferred = new List<Tuple<LayoutBox, BreakToken>>();
            lineEntries = new List<LayoutEntry2>();

            LayoutResult2 result = LayoutBlockContent(context, block, lineStart, lineLimit, bottom - (Length)overflowShift, breakToken, container, options, lineFloats, lineFloatsRight, lineFloatsOther, outOfFlow, lineDeferred, lineEntries, flag, lineStart);
            line = result.Box;
            nextBreak = result.Break;
            bool hasOverflow = result.HasOverflow;
            Tuple<float, float> floatSpace = result.FloatSpace;

            // A line holding only empty inline boxes without insets and no overflow gets zero
            // height and skips alignment.
            if (IsCollapsibleRun(line) && !hasOverflow)
            {
                line.Height = (Length)0;
            }
            else
            {
                TrimTrailingSpaces(context, line, lineEntries);
                Tuple<Length, Length, Length> lineSpace = FloatLayout.FindLineSpace(context, block, container, false);
                Length availableX = lineSpace.Item1;
                // Space is queried again because floats placed during layout may change the
                // exclusions. Right-float width is subtracted and the shift of the space's x from
                // the block's x is added; x 110, width 400, right floats 50 and block X 100 give
                // 360.
                Length availableWidth = lineSpace.Item3 - (Length)floatSpace.Item2 + availableX - block.X;
                // The last line, or a line that overflowed, is not justified.
                float alignOffset = ComputeTextAlignOffset(context, line, availableWidth, nextBreak == null | hasOverflow);

                // Extents are relative to a baseline at 0, so top is negative above it; top -14
                // and bottom 4 give baseline 14 and height 18, and the move places the top at y.
                Tuple<float?, float?> extents = ComputeOffsetExtents(line);
                float? lineBottom = extents.Item1;
                float? lineTop = extents.Item2;
                line.Baseline = -lineTop;
                line.Y = (Length)lineTop.Value;
                line.Height = (Length)(lineBottom.Value - lineTop.Value);
                Length? shiftedY = lineTop.HasValue ? y - (Length)lineTop.Value : (Length?)null;
                line.MarginTop = (Length)0;
                line.MarginBottom = (Length)0;
                line.Move(alignOffset, (float)shiftedY.Value, false, false);
                line.Y = y;

                if (!(line.Height <= lineHeight))
                {
                    // A breakable line that crosses the bottom is laid out once more with the
                    // bottom raised by the overhang, when its next token has child tokens.
                    if (canRetry && nextBreak != null && line.OffsetTop + line.Height > bottom)
                    {
                        if (nextBreak.Children.Any(token => token != null))
                        {
                            overflowShift = (float)(line.OffsetTop + line.Height - bottom);
                            canRetry = false;
                            continue;
                        }
                    }

                    // A taller line resets the retry state, adopts its height and searches for
                    // space again using the saved exclusions; a different position reruns layout
                    // there, and otherwise the current exclusions are restored and the line is
                    // kept.
                    overflowShift = 0f;
                    canRetry = true;
                    lineHeight = line.Height;
                    List<LayoutBox> exclusions = context.GetExclusions();
                    context.SetExclusions(savedExclusions);
                    Tuple<Length, Length, Length> retrySpace = FloatLayout.FindLineSpace(context, line, container, false);
                    lineX = retrySpace.Item1;
                    y = retrySpace.Item2;
                    lineWidth = retrySpace.Item3;
                    if (!(lineX == block.X) || !(y == block.Y))
                        continue;
                    context.SetExclusions(exclusions);
                }
            }
            break;
        }

        // Only the floats of the accepted attempt reach the caller's lists.
        floats.AddRange(lineFloats);
        floatsRight.AddRange(lineFloatsRight);
        floatsOther.AddRange(lineFloatsOther);

        // Placeholders move to the line's x; inline-level displays sit at the line top and other
        // displays below the line.
        foreach (LayoutBox positioned in outOfFlow)
        {
            Display display = positioned.Style.Display;
            Length offsetY = line.Height;
            switch (display)
            {
                case Display.Inline:
                case Display.InlineBlock:
                case Display.InlineTable:
                case Display.InlineFlex:
                    offsetY = (Length)0f;
                    break;
            }
            positioned.Move((float)(line.X - positioned.X), (float)(y + offsetY - positioned.Y), false, false);
        }

        // Deferred floats are laid out below the line and added to its children; their breaks are
        // collected.
        Length below = line.Y + line.Height;
        var floatBreaks = new List<BreakToken>();
        foreach (Tuple<LayoutBox, BreakToken> deferredFloat in lineDeferred)
        {
            deferredFloat.Item1.Y = below;
            Tuple<LayoutBox, BreakToken> placed = FloatLayout.LayoutFloat(context, deferredFloat.Item1, bottom, deferredFloat.Item2, container, options, flag, floats, floatsRight, floatsOther);
            if (placed.Item2 != null)
                floatBreaks.Add(placed.Item2);
            if (placed.Item1 != null)
                line.Children.Add(placed.Item1);
        }

        // Float breaks are appended to the line's next token, or form a new token at the current
        // index.
        if (floatBreaks.Count > 0)
        {
            if (nextBreak != null)
                nextBreak.Children = nextBreak.Children.Concat(floatBreaks);
            else
                nextBreak = new BreakToken(breakToken == null ? 0 : breakToken.Index, floatBreaks);
        }

        return new Tuple<LayoutBox, BreakToken>(line, nextBreak);
    }

    /// <summary>
    /// Finds where a line really starts and reports whether any content remains. Text at its end
    /// reports none; collapsing white-space skips leading spaces, so "  ab" at offset 0 resumes at
    /// 2, while offset 0 gives a null token meaning the box's start. Containers descend into the
    /// child named by the token, moving one sibling forward when that child is exhausted; a token
    /// with several children is returned unchanged.
    /// </summary>
    public static Tuple<BreakToken, bool> FindLineStart(LayoutBox box, BreakToken breakToken)
    {
        if (box is TextBox)
        {
            int offset = breakToken.HasChildren ? breakToken.Children.First().Index : 0;
            WhiteSpace whiteSpace = box.Style.WhiteSpace;
            int length = ((TextBox)box).Text.Length;
            if (offset == length)
                return new Tuple<BreakToken, bool>(null, false);

            if (whiteSpace == WhiteSpace.Normal || whiteSpace == WhiteSpace.NoWrap || whiteSpace == WhiteSpace.PreLine)
            {
                string text = ((TextBox)box).Text;
                while (offset < length && text[offset] == ' ')
                    offset++;
            }

            if (offset <= 0)
                return Tuple.Create<BreakToken, bool>(null, true);
            return Tuple.Create(new BreakToken(breakToken.Index, new BreakToken(offset, (IEnumerable<BreakToken>)null)), true);
        }

        if (box is BlockBox || box is InlineBox)
        {
            if (box.Children.Count == 0)
                return new Tuple<BreakToken, bool>(null, true);
            if (breakToken == null)
                breakToken = new BreakToken(0, (IEnumerable<BreakToken>)null);
            if (breakToken.HasChildren && breakToken.Children.Count() > 1)
                return new Tuple<BreakToken, bool>(breakToken, true);

            BreakToken childToken = breakToken.HasChildren ? breakToken.Children.First() : new BreakToken(0, (IEnumerable<BreakToken>)null);
            int index = childToken.Index;
            if (index >= box.Children.Count)
                return new Tuple<BreakToken, bool>(null, false);

            Tuple<BreakToken, bool> result = FindLineStart(box.Children[index], childToken);
            if (!result.Item2)
            {
                index++;
                if (index >= box.Children.Count)
                    return new Tuple<BreakToken, bool>(null, false);
                result = FindLineStart(box.Children[index], new BreakToken(index, (IEnumerable<BreakToken>)null));
            }

            if (result.Item1 != null)
                return new Tuple<BreakToken, bool>(new BreakToken(breakToken.Index, result.Item1), true);
        }

        return new Tuple<BreakToken, bool>(breakToken, true);
    }

    /// <summary>
    /// True when every child is an inline box that is itself collapsible and has no non-zero
    /// border, padding or margin, or is not in flow; any in-flow non-inline child makes it false.
    /// </summary>
    public static bool IsCollapsibleRun(LayoutBox box)
    {
        foreach (LayoutBox child in box.Children)
        {
            if (child is InlineBox)
            {
                if (!IsCollapsibleRun(child))
                    return false;

                ColumnStyle style = child.Style;
                if (IsNonZero(style.BorderTopWidth) || IsNonZero(style.BorderLeftWidth) || IsNonZero(style.BorderRightWidth) || IsNonZero(style.BorderBottomWidth)
                    || IsNonZero(style.PaddingBottom) || IsNonZero(style.PaddingRight) || IsNonZero(style.PaddingLeft) || IsNonZero(style.PaddingTop)
                    || IsNonZero(style.MarginTop) || IsNonZero(style.MarginLeft) || IsNonZero(style.MarginRight) || IsNonZero(style.MarginBottom))
                    return false;
            }
            else if (child.IsInFlow)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Undefined values count as zero.
    /// </summary>
    private static bool IsNonZero(Length value)
    {
        return value.IsDefined && value != Length.Zero;
    }

    /// <summary>
    /// Follows the last-child chain through block and inline boxes to the final leaf and trims
    /// trailing spaces if that leaf is text. Partly trimmed text drops the matching glyph entries,
    /// replaces the last entry with a new GlyphInfo of the same font and is re-shaped; all-space
    /// text is removed. The removed width is then taken from every ancestor on the path, and each
    /// one's line height is arranged again; "word   " measured at 50 and re-shaped to 38 removes
    /// 12.
    /// </summary>
    public static void TrimTrailingSpaces(LayoutContext context, LayoutBox box, List<LayoutEntry2> entries)
    {
        var path = new List<LayoutBox>();
        for (; box is BlockBox || box is InlineBox; box = box.Children[box.Children.Count - 1])
        {
            path.Insert(0, box);
            if (box.Children.Count == 0)
                return;
        }

        var text = box as TextBox;
        if (text == null)
            return;

        string trimmed = text.Text.TrimEnd(' ');
        Length removed;
        if (trimmed.Length != 0)
        {
            if (trimmed.Length == text.Text.Length)
                return;

            for (int i = 0; i < text.Text.Length - trimmed.Length; i++)
                text.Characters.RemoveAt(text.Characters.Count - 1);

            GlyphInfo last = text.Characters.Last();
            var replacement = new GlyphInfo(last.Font);
            text.Characters.RemoveAt(text.Characters.Count - 1);
            text.Characters.Add(replacement);
            text.Text = trimmed;

            TextBox remeasured = SplitTextAtWidth(context, text, Length.Auto, 0, true).Item1;
            removed = box.Width - remeasured.Width;
            box.Width = remeasured.Width;
        }
        else
        {
            // path[0] is the deepest container, since each box was inserted at the front.
            path[0].Children.Remove(text);
            removed = box.Width;
        }

        foreach (LayoutBox ancestor in path)
        {
            ancestor.Width = ancestor.Width - removed;
            ArrangeLineHeight(ancestor, context, entries);
        }
    }

    /// <summary>
    /// Returns how far to shift the line for its text-align. Start and end map to left or right by
    /// direction, and justify on the last line falls back to the start side; left, inherit and
    /// match-parent return 0. Otherwise the free space is available minus line width, or 0 when
    /// available is zero. Center returns half, right returns all, and justify spreads the space
    /// through word spacing (collapsible white-space only) and returns 0; available 400 and width
    /// 310 give 90, or 45 centred.
    /// </summary>
    public static float ComputeTextAlignOffset(LayoutContext context, LayoutBox line, Length available, bool isLastLine)
    {
        TextAlign align = line.Style.TextAlign;
        WhiteSpace whiteSpace = line.Style.WhiteSpace;
        bool collapsible = whiteSpace == WhiteSpace.Normal || whiteSpace == WhiteSpace.NoWrap || whiteSpace == WhiteSpace.PreLine;

        if (align == TextAlign.Start)
            align = line.Style.Direction == WritingMode.RightToLeft ? TextAlign.Right : TextAlign.Left;
        else if (align == TextAlign.End)
            align = line.Style.Direction == WritingMode.RightToLeft ? TextAlign.Left : TextAlign.Right;

        if (align == TextAlign.Justify & isLastLine)
            align = line.Style.Direction == WritingMode.RightToLeft ? TextAlign.Right : TextAlign.Left;

        if (align == TextAlign.Left || align == TextAlign.Inherit || align == TextAlign.MatchParent)
            return 0f;

        float free = available == Length.Zero ? 0f : Math.Max(0f, (float)(available - line.Width));
        if (align == TextAlign.Justify)
        {
            if (collapsible)
                DistributeJustifySpace(context, line, free);
            return 0f;
        }

        if (align == TextAlign.Center)
            free /= 2f;
        return free;
    }

    /// <summary>
    /// Splits the free space evenly per counted word, so 60 over 4 gives 15; with no words nothing
    /// changes.
    /// </summary>
    public static void DistributeJustifySpace(LayoutContext context, LayoutBox line, float space)
    {
        int words = CountWords(line);
        if (words == 0)
            return;
        ExpandWordSpacing(context, line, space / words, 0f);
    }

    /// <summary>
    /// Counts words that are followed by whitespace, so "a b c" counts 2 and a final word without
    /// trailing whitespace is not counted.
    /// </summary>
    public static int CountWords(LayoutBox box)
    {
        if (box is TextBox)
        {
            int count = 0;
            bool inWord = false;
            string text = ((TextBox)box).Text;
            for (int i = 0; i < text.Length; i++)
            {
                if (char.IsWhiteSpace(text[i]))
                {
                    if (inWord)
                    {
                        count++;
                        inWord = false;
                    }
                }
                else
                {
                    inWord = true;
                }
            }
            return count;
        }

        if (box is BlockBox || box is InlineBox)
            return box.Children.Select(child => CountWords(child)).Sum();

        return 0;
    }

    /// <summary>
    /// Applies word spacing through the tree and returns the running horizontal offset. Each box
    /// shifts right by the offset reached so far, and text re-shapes its width; the offset grows by
    /// spacing times that text's count, so spacing 15 with a count of 2 moves later siblings by 30.
    /// Containers widen by what their children added, and other boxes only move.
    /// </summary>
    public static float ExpandWordSpacing(LayoutContext context, LayoutBox box, float spacing, float offset)
    {
        if (box is TextBox)
        {
            var text = (TextBox)box;
            text.WordSpacing = spacing;
            box.X = box.X + (Length)offset;
            int gaps = CountWords(box);
            if (gaps > 0)
            {
                ShapeResult shaped = TextShaper.Shape(text.Text, box.Style, context, Length.Infinite, text.ShapingOptions, false, true);
                TextShaper.TextRun run = shaped.Run;
                float width = shaped.Width;
                offset += spacing * gaps;
                box.Width = (Length)width;
                text.Run = run;
                text.Glyphs = shaped.Glyphs;
            }
        }
        else if (box is BlockBox || box is InlineBox)
        {
            box.X = box.X + (Length)offset;
            float initial = offset;
            foreach (LayoutBox child in box.Children)
            {
                if (child.IsInFlow)
                    offset = ExpandWordSpacing(context, child, spacing, offset);
            }
            box.Width = box.Width + (Length)offset - (Length)initial;
        }
        else
        {
            box.Move(offset, 0f, false, false);
        }
        return offset;
    }

    /// <summary>
    /// Lays out a clone of the replaced box, so the original is left as it was: the content lays
    /// out the copy, auto margins become zero, the size is resolved, and
    /// LayoutEngine.LayoutReplaced produces the result.
    /// </summary>
    public static Tuple<LayoutBox, BreakToken> LayoutPositionedBox(LayoutContext context, ReplacedBox box, BreakToken breakToken, float margin, LayoutBox parent, FlowOptions options, List<Annotation> floats, List<Annotation> floatsRight, List<Annotation> floatsOther)
    {
        var copy = (ReplacedBox)box.Clone();
        copy.Content.Layout(context, copy, breakToken, margin, parent, options, floats, floatsRight, floatsOther);
        if (copy.MarginTop.IsAuto)
            copy.MarginTop = (Length)0;
        if (copy.MarginLeft.IsAuto)
            copy.MarginLeft = (Length)0;
        if (copy.MarginRight.IsAuto)
            copy.MarginRight = (Length)0;
        if (copy.MarginBottom.IsAuto)
            copy.MarginBottom = (Length)0;
        ApplyContentSizing(copy, options, parent);
        return LayoutEngine.LayoutReplaced(context, copy, margin, breakToken, options);
    }

    /// <summary>
    /// When both style width and height are auto, the size comes from intrinsic data and is then
    /// clamped by ApplyObjectFit; otherwise SizeHelper applies the constraints through the same
    /// resolvers.
    /// </summary>
    public static void ApplyContentSizing(LayoutBox box, FlowOptions options, LayoutBox container)
    {
        if (box.Style.Width.IsAuto && box.Style.Height.IsAuto)
        {
            ResolveHorizontalSize(box, options, container, false);
            ResolveVerticalSize(box, options, false, false);
            ApplyObjectFit(box);
            return;
        }
        ApplyHorizontalConstraints(box, options, container);
        ApplyVerticalConstraints(box, options);
    }

    /// <summary>
    /// Clamps width and height to their min and max while keeping the aspect ratio where it can.
    /// Each axis is classed 0 (fits), 1 (above max) or 2 (below min), and max is never below min.
    /// Zero sizes become 1e-06 so the ratios do not divide by zero; 800 by 400 with max width 400
    /// is case (1,0) and becomes 400 by 200.
    /// </summary>
    public static void ApplyObjectFit(LayoutBox box)
    {
        Length width = box.Width;
        Length height = box.Height;
        Length minWidth = box.MinWidth;
        Length minHeight = box.MinHeight;
        Length maxWidth = Length.Max(minWidth, box.MaxWidth);
        Length maxHeight = Length.Max(minHeight, box.MaxHeight);
        Tuple<int, int> violation = Tuple.Create(
            width < minWidth ? 2 : width > maxWidth ? 1 : 0,
            height < minHeight ? 2 : height > maxHeight ? 1 : 0);

        if (width == Length.Zero)
            width = (Length)1e-06f;
        if (height == Length.Zero)
            height = (Length)1e-06f;

        if (violation.Equals(Tuple.Create(1, 0)))
        {
            box.Width = maxWidth;
            box.Height = Length.Max(maxWidth * height / width, minHeight);
            return;
        }
        if (violation.Equals(Tuple.Create(2, 0)))
        {
            box.Width = minWidth;
            box.Height = Length.Min(minWidth * height / width, maxHeight);
            return;
        }
        if (violation.Equals(Tuple.Create(0, 1)))
        {
            box.Width = Length.Max(maxHeight * width / height, minWidth);
            box.Height = maxHeight;
            return;
        }
        if (violation.Equals(Tuple.Create(0, 2)))
        {
            box.Width = Length.Min(minHeight * width / height, maxWidth);
            box.Height = minHeight;
            return;
        }
        // When both axes exceed their max, the axis needing the smaller scale sets the size and
        // the other follows the ratio, limited by its own bound.
        if (violation.Equals(Tuple.Create(1, 1)))
        {
            if (maxWidth / width <= maxHeight / height)
            {
                box.Width = maxWidth;
                box.Height = Length.Max(minHeight, maxWidth * height / width);
                return;
            }
            box.Width = Length.Max(minWidth, maxHeight * width / height);
            box.Height = maxHeight;
            return;
        }
        if (violation.Equals(Tuple.Create(2, 2)))
        {
            if (minWidth / width <= minHeight / height)
            {
                box.Width = Length.Min(maxWidth, minHeight * width / height);
                box.Height = minHeight;
                return;
            }
            box.Width = minWidth;
            box.Height = Length.Min(maxHeight, minWidth * height / width);
            return;
        }
        // When one axis is below its min and the other above its max, each is clamped on its own
        // and the ratio is not kept.
        if (violation.Equals(Tuple.Create(2, 1)))
        {
            box.Width = minWidth;
            box.Height = maxHeight;
            return;
        }
        if (violation.Equals(Tuple.Create(1, 2)))
        {
            box.Width = maxWidth;
            box.Height = minHeight;
        }
    }

    /// <summary>
    /// Lays out an inline block as a block at x: auto margins become zero, the width is resolved
    /// shrink-to-fit, Y is reset to 0 with margin reduced by the old Y, and
    /// LayoutEngine.LayoutBlock runs. Its next break is marked complete, its baseline is computed,
    /// and floats added during its layout belong to it when it establishes a context.
    /// </summary>
    public static Tuple<LayoutBox, BreakToken> LayoutBlockLevelBox(LayoutContext context, LayoutBox box, Length x, float margin, BreakToken breakToken, LayoutBox parent, FlowOptions options, List<Annotation> floats, List<Annotation> floatsRight, List<Annotation> floatsOther)
    {
        BoxBinder.Bind(box, parent, BindMode.Default);
        if (box.MarginLeft.IsAuto)
            box.MarginLeft = (Length)0;
        if (box.MarginRight.IsAuto)
            box.MarginRight = (Length)0;
        if (box.MarginTop.IsAuto)
            box.MarginTop = (Length)0;
        if (box.MarginBottom.IsAuto)
            box.MarginBottom = (Length)0;

        ApplyInlineInsets(box, context, parent);
        box.X = x;
        margin -= (float)box.Y;
        box.Y = (Length)0;

        // The list sizes before layout mark where this box's own floats begin.
        int firstFloat = floats.Count;
        int firstFloatRight = floatsRight.Count;
        LayoutResult result = LayoutEngine.LayoutBlock(context, (ContainerBox)box, (Length)margin, breakToken, options, true, floats, floatsRight, floatsOther, null);
        LayoutBox laid = result.Box;
        BoxFinalizer.Complete(laid);
        BreakToken nextBreak = result.Break;
        if (nextBreak != null)
            nextBreak.IsComplete = true;

        laid.Baseline = GetBaseline(laid);
        if (laid.EstablishesContext)
        {
            for (int i = firstFloat; i < floats.Count; i++)
                floats[i].SetContainer(laid);
            for (int i = firstFloatRight; i < floatsRight.Count; i++)
                floatsRight[i].SetContainer(laid);
        }
        return Tuple.Create(laid, nextBreak);
    }

    public static void ApplyInlineInsets(LayoutBox box, LayoutContext context, LayoutBox container)
    {
        SizeHelper.Prepare(context, box);
        SizeHelper.ApplyHorizontal<LayoutContext, LayoutBox, bool, LayoutBox>(box, AddInsetsToSize, context, container, false);
    }

    /// <summary>
    /// An auto width becomes the shrink-to-fit width minus borders, padding and margins; 200 with
    /// insets 20 and margins 10 gives 170.
    /// </summary>
    public static LayoutBox AddInsetsToSize(LayoutBox box, LayoutContext context, LayoutBox container, bool flag)
    {
        if (box.Width.IsAuto)
        {
            Length marginLeft = box.MarginLeft;
            Length marginRight = box.MarginRight;
            Length insets = box.BorderLeftWidth + box.BorderRightWidth + box.PaddingLeft + box.PaddingRight;
            box.Width = (Length)IntrinsicSizing.MeasureShrinkToFitWidth(context, box, (float)container.Width, true) - (insets + marginLeft + marginRight);
        }
        return box;
    }

    /// <summary>
    /// Uses the first in-flow baseline, ignoring tables, when overflow is visible and there is
    /// in-flow content and that baseline is non-zero; otherwise the bottom of the margin box.
    /// </summary>
    public static float? GetBaseline(LayoutBox box)
    {
        if (box.Style.IsOverflowVisible && box.Style.HasInFlowContent)
        {
            float? baseline = BoxUtilities.FindFirstBaseline(box, new[] { BoxKind.Table }, true);
            if (baseline.HasValue && baseline.Value != 0f)
                return baseline;
        }
        return (float)(box.Y + box.MarginBoxHeight);
    }

    /// <summary>
    /// Returns (line height, baseline, content height) for a style, cached per font key when a
    /// context is given; a zero font size gives zeros. It shapes the first segment of a sample
    /// string from Strings.Get. Line-height keyword 2 uses the content height as line height;
    /// otherwise the baseline moves down by half the leading, so line height 24, height 18 and
    /// baseline 14 give 17.
    /// </summary>
    public static Tuple<float, float, float> MeasureFontMetrics(ColumnStyle style, LayoutContext context)
    {
        if (style.FontSize == Length.Zero)
            return Tuple.Create(0f, 0f, 0f);

        Tuple<float, float, float> metrics;
        LayoutContext.FontKey key = LayoutContext.FontKey.Create(style.FontSize, style.FontFamily, style.Language, style.FontWeight, style.FontStyle, style.FontVariant, style.FontStretch, style.LineHeight);
        if (context != null && context.FontMetricsCache.TryGetValue(key, out metrics))
            return metrics;

        var run = new TextShaper.TextRun(context, style, true, false);
        run.Text = Strings.Get(-2022954674);
        run.MaxWidth = Length.Infinite;
        IEnumerator<TextSegment> segments = run.Segments.GetEnumerator();
        segments.MoveNext();
        ShapeResult measured = TextShaper.MeasureSegment(segments.Current, run, null);
        float height = measured.Height;
        float baseline = measured.Baseline;

        if (style.LineHeight.IsKeyword(2))
        {
            metrics = Tuple.Create(height, baseline, height);
            if (context != null)
                context.FontMetricsCache[key] = metrics;
            return metrics;
        }

        Length lineHeight = style.LineHeight;
        metrics = Tuple.Create((float)lineHeight, baseline + ((float)lineHeight - height) / 2f, height);
        if (context != null)
            context.FontMetricsCache[key] = metrics;
        return metrics;
    }
}
