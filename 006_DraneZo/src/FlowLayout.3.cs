/*
 * Lays out a flex container's children in the order given by their `order` style and fills in
 * their sizes, positions and margins. The box's flex direction picks the main and cross axes.
 * `BuildLines` groups the sorted items into lines, wrapping only when wrapping is on and the
 * running outer size passes the available main size. `ResolveFlexibleLengths` grows or shrinks the
 * items of each line, freezing items until all of them are frozen. The static `Layout` method then
 * runs one of two fixed sequences on these lines: the cross-axis steps or the main-axis steps,
 * which write sizes and positions back into the elements.
 */
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Instances are made only by the static `Layout` method, so the axes and box context set in the
/// constructor hold for one layout pass.
/// </summary>
internal sealed class FlowLayout
{
    // Fields
    private ILayoutElement parent;
    /// <summary>
    /// Height offered by the caller; `ResolveAvailableSize` subtracts the box's top offset from it
    /// before capping it by the parent's height.
    /// </summary>
    private Length availableHeight;
    /// <summary>
    /// Layout host passed through to the measuring and width-resolving helpers.
    /// </summary>
    private ILayoutHost host;
    /// <summary>
    /// The flex container itself; its style supplies direction, wrap, justify, align and size
    /// limits for every step.
    /// </summary>
    private IBoxModel box;
    /// <summary>
    /// Width for `Row`/`RowReverse` directions, otherwise height; `crossAxis` is always the other
    /// one.
    /// </summary>
    private Axis mainAxis;
    private Axis crossAxis;
    private List<LayoutLine<LayoutItem>> lines;
    /// <summary>
    /// Starts as an empty list in the constructor.
    /// </summary>
    private List<ILayoutRule> rules;

    // Methods
    private FlowLayout(IBoxModel box, ILayoutHost host, ILayoutElement parent, Length availableHeight)
    {
        this.rules = new List<ILayoutRule>();
        // The direction is read once here; every later step relies on `mainAxis` and `crossAxis`
        // matching it.
        FlowDirection direction = box.GetStyle().GetFlexDirection();
        if (direction == FlowDirection.Row || direction == FlowDirection.RowReverse)
        {
            this.mainAxis = Axis.Width;
            this.crossAxis = Axis.Height;
        }
        else
        {
            this.mainAxis = Axis.Height;
            this.crossAxis = Axis.Width;
        }
        this.box = box;
        this.parent = parent;
        this.availableHeight = availableHeight;
        this.host = host;
    }

    private static void Layout(ILayoutHost host, IBoxModel box, ILayoutElement parent, Axis axis, List<LayoutLine<LayoutItem>> lines, LayoutNode node, Length availableHeight)
    {
        // Creates the clamp delegate on first use and stores it in the shared static field, so
        // later calls reuse the same instance.
        Action<ILayoutElement, LineContext> clamp = DelegateCache.CachedClampLineAction ?? (DelegateCache.CachedClampLineAction = new Action<ILayoutElement, LineContext>(DelegateCache.Instance.ClampCrossExtent));
        // The node is used as a `LineContext` when it is one; the clamp reads its start offset.
        LineContext context = node as LineContext;
        FlowLayout layout = new FlowLayout(box, host, parent, availableHeight);
        // A `Width` axis runs the cross-axis sequence, and any other value runs the main-axis
        // sequence. Each step reads what the previous one wrote. Line cross sizes must exist
        // before stretching, stretched sizes before aligning, and line sizes again for the
        // container's cross size.
        if (axis == Axis.Width)
        {
            clamp((ILayoutElement)box, context);
            layout.ComputeLineCrossSizes(lines);
            layout.StretchItems(lines);
            layout.AlignCrossAxis(lines);
            layout.ComputeContainerCrossSize(lines);
        }
        else
        {
            // The container's main size is settled and clamped before items are placed, because
            // `AlignMainAxis` measures free space from the box's available main size.
            layout.ComputeContainerMainSize(node);
            clamp((ILayoutElement)box, context);
            layout.AlignMainAxis(lines);
        }
    }

    private List<LayoutLine<LayoutItem>> BuildLines(ElementList elements)
    {
        // `current` collects the items of the line being filled, and `lineSize` is its running
        // outer main size.
        List<LayoutLine<LayoutItem>> result = new List<LayoutLine<LayoutItem>>();
        List<LayoutItem> current = new List<LayoutItem>();
        Length lineSize = (Length)0f;
        // Pairs each child with its `order` style value; the delegate is cached in a static field.
        Func<ILayoutElement, Tuple<ILayoutElement, int>> withOrder = DelegateCache.CachedTupleWithIndex ?? (DelegateCache.CachedTupleWithIndex = new Func<ILayoutElement, Tuple<ILayoutElement, int>>(child => Tuple.Create<ILayoutElement, int>(child, child.GetStyle().GetOrder())));
        // `OrderBy` is a stable sort, so children with equal order values keep their document
        // order. The pairs are then renumbered so that `Item1` becomes the position in sorted
        // order, for example orders 2, 0, 0 giving positions 1 for the first child and 0 and 1 for
        // the other two.
        IEnumerable<Tuple<int, ILayoutElement>> ordered = ((IEnumerable<ILayoutElement>)elements)
            .Select(withOrder)
            .OrderBy(pair => pair.Item2)
            .ToList()
            .Select((pair, position) => Tuple.Create<int, ILayoutElement>(position, pair.Item1));
        foreach (Tuple<int, ILayoutElement> entry in ordered)
        {
            int order = entry.Item1;
            ILayoutElement element = entry.Item2;
            // `lineIndex` is the index the current line gets if it is closed now, and `itemIndex`
            // the item's slot within that line.
            int lineIndex = result.Count;
            int itemIndex = current.Count;
            // Outer size means hypothetical main size plus padding, border and non-auto margins on
            // both main-axis sides.
            Length outerSize = LayoutItem.GetMarginSum(element.GetHypotheticalSize(), element, this.mainAxis);
            // Only in-flow elements add to the running line size; others are still placed in lines
            // but take no room.
            if (element.IsInFlow())
            {
                lineSize += outerSize;
            }
            // A break is considered only when wrapping is not `Default` and the running size has
            // passed the available main size. For example, with 200 available and items of 120 and
            // 100, the second item brings the total to 220 and triggers a break.
            if (this.box.GetStyle().GetFlexWrap() != RowOrder.Default && lineSize > this.box.GetAvailableMainSize())
            {
                if (current.Count > 0)
                {
                    result.Add(new LayoutLine<LayoutItem>(lineIndex, current));
                    // The first item of a new line takes slot 0 and keeps its sorted position.
                    current = new LayoutItem[] { new LayoutItem(0, order, element) }.ToList();
                    lineSize = outerSize;
                }
                else
                {
                    // When the line is empty, a single item wider than the available size gets a
                    // line of its own, and the next item starts a fresh, empty line.
                    current.Add(new LayoutItem(itemIndex, order, element));
                    result.Add(new LayoutLine<LayoutItem>(lineIndex, current));
                    current = new List<LayoutItem>();
                    lineSize = (Length)0;
                }
            }
            else
            {
                current.Add(new LayoutItem(itemIndex, order, element));
            }
        }
        // The last partly filled line is kept; with no elements the result is an empty list.
        if (current.Count > 0)
        {
            result.Add(new LayoutLine<LayoutItem>(result.Count, current));
        }
        return result;
    }

    private void ResolveFlexibleLengths(List<LayoutLine<LayoutItem>> lines, Length fallbackSize)
    {
        foreach (LayoutLine<LayoutItem> line in lines)
        {
            // Only in-flow items take part in flexing; others keep their sizes.
            List<LayoutItem> items = line.Where(DelegateCache.CachedAllFilter ?? (DelegateCache.CachedAllFilter = new Func<LayoutItem, bool>(DelegateCache.Instance.IsFlagged))).ToList();
            // Sum of outer hypothetical sizes, which decides whether the line has room to spare or
            // overflows.
            float hypotheticalSum = items
                .Select(DelegateCache.CachedItemSelector ?? (DelegateCache.CachedItemSelector = new Func<LayoutItem, ILayoutElement>(DelegateCache.Instance.SelectElement)))
                .Sum(child => (float)LayoutItem.GetMarginSum(child.GetHypotheticalSize(), child, this.mainAxis));
            // An auto available main size falls back to the size supplied by the caller.
            Length available = this.box.GetAvailableMainSize().IsAuto() ? fallbackSize : this.box.GetAvailableMainSize();
            string mode;
            // A sum below the available size selects the first mode string, which later picks each
            // item's grow factor. Otherwise the second mode string is selected, which picks the
            // shrink factor.
            if ((Length)hypotheticalSum < available)
            {
                mode = StringTable.GetString(-293391350);
            }
            else
            {
                mode = StringTable.GetString(-293391331);
            }

            foreach (LayoutItem item in items)
            {
                ILayoutElement element = item.GetElement();
                FlexItemState state = element.GetFlexState();
                // The flex factor is stored in each item's flex state, so the loop below reads it
                // through `GetFlexFactor`.
                if (mode == StringTable.GetString(-293391350))
                {
                    state.FlexFactor = element.GetStyle().GetFlexGrow().GetValue();
                }
                else
                {
                    state.FlexFactor = element.GetStyle().GetFlexShrink().GetValue();
                }
                // An item is frozen at its hypothetical size when its factor is zero, or when its
                // base size already lies past the hypothetical size in the direction of the chosen
                // mode. That is above it in the first mode and below it in the second.
                if (state.FlexFactor == 0f
                    || (mode == StringTable.GetString(-293391350) && state.FlexBaseSize > state.HypotheticalSize
                        || mode == StringTable.GetString(-293391331) && state.FlexBaseSize < state.HypotheticalSize))
                {
                    state.TargetSize = state.HypotheticalSize;
                    state.Frozen = true;
                }
                else
                {
                    // Unfrozen items start from their flex base size and are resized by the loop
                    // below.
                    state.TargetSize = state.FlexBaseSize;
                    state.Frozen = false;
                }
                element.SetFlexState(state);
            }

            // Free space before any flexing: available size minus the outer target size of frozen
            // items and the outer base size of the rest. For example, 300 available with frozen
            // 100 and unfrozen 80 gives 120.
            Length initialFreeSpace = available;
            foreach (LayoutItem item in items)
            {
                ILayoutElement element = item.GetElement();
                if (element.IsFrozen())
                {
                    initialFreeSpace -= LayoutItem.GetMarginSum(element.GetTargetSize(), element, this.mainAxis);
                }
                else
                {
                    initialFreeSpace -= LayoutItem.GetMarginSum(element.GetBaseSize(), element, this.mainAxis);
                }
            }

            // Repeats until every item is frozen. Each round freezes at least the items chosen by
            // the violation rules below.
            while (SequenceExtensions.CountOf<LayoutItem>(items.Where(DelegateCache.CachedNonEmptyCheck ?? (DelegateCache.CachedNonEmptyCheck = new Func<LayoutItem, bool>(DelegateCache.Instance.IsCollapsed)))) != items.Count)
            {
                float factorSum = 0f;
                // Remaining free space is recomputed each round because items frozen in earlier
                // rounds now count at their target size.
                Length remainingFreeSpace = available;
                foreach (LayoutItem item in items)
                {
                    ILayoutElement element = item.GetElement();
                    if (element.IsFrozen())
                    {
                        remainingFreeSpace -= LayoutItem.GetMarginSum(element.GetTargetSize(), element, this.mainAxis);
                    }
                    else
                    {
                        remainingFreeSpace -= LayoutItem.GetMarginSum(element.GetBaseSize(), element, this.mainAxis);
                        factorSum += element.GetFlexFactor();
                    }
                }
                // When the unfrozen factors sum to less than 1, only that fraction of the initial
                // free space is offered. For example, 100 free with a factor sum of 0.5 offers 50.
                Length scaledFreeSpace = initialFreeSpace;
                if (factorSum < 1f)
                {
                    scaledFreeSpace = initialFreeSpace * (Length)factorSum;
                }
                // Values equal to `Length.Empty` are replaced by `Length.Epsilon` before the
                // logarithms below compare magnitudes.
                if (scaledFreeSpace == Length.Empty)
                {
                    scaledFreeSpace = Length.Epsilon;
                }
                if (remainingFreeSpace == Length.Empty)
                {
                    remainingFreeSpace = Length.Epsilon;
                }
                // Magnitudes are compared through base-10 logarithms, with non-positive values
                // mapped to fixed low values. With 50 scaled and 80 remaining, log 1.70 is below
                // log 1.90, so a factor sum under 1 makes the remaining space 50.
                Length initialMagnitude = scaledFreeSpace > (Length)0 ? (Length)(float)Math.Log10((float)scaledFreeSpace) : Length.MinValue;
                Length remainingMagnitude = remainingFreeSpace > (Length)0 ? (Length)(float)Math.Log10((float)remainingFreeSpace) : Length.Empty;
                if (factorSum < 1f && initialMagnitude < remainingMagnitude)
                {
                    remainingFreeSpace = scaledFreeSpace;
                }

                // A lazy query that is re-evaluated on each enumeration, so items frozen later in
                // this round drop out of it.
                IEnumerable<ILayoutElement> flexible = items
                    .Where(candidate => !candidate.GetElement().IsFrozen())
                    .Select(DelegateCache.CachedElementGetter ?? (DelegateCache.CachedElementGetter = new Func<LayoutItem, ILayoutElement>(DelegateCache.Instance.SelectItemElement)));
                // With no remaining free space the targets set earlier are left as they are.
                if (remainingFreeSpace != Length.Zero)
                {
                    if (mode == StringTable.GetString(-293391350))
                    {
                        // Growing gives each unfrozen item a share of the remaining space in
                        // proportion to its factor. For example, 60 free with factors 1 and 2 adds
                        // 20 and 40 to their base sizes.
                        float growSum = flexible.Select(child => child.GetFlexFactor()).Sum();
                        foreach (ILayoutElement child in flexible)
                        {
                            float ratio = child.GetFlexFactor() / growSum;
                            child.SetTargetSize(child.GetBaseSize() + remainingFreeSpace * (Length)ratio);
                        }
                    }
                    else if (mode == StringTable.GetString(-293391331))
                    {
                        // Shrinking weights each item by base size times shrink factor, so larger
                        // items lose more.
                        float scaledSum = 0f;
                        foreach (ILayoutElement child in flexible)
                        {
                            // With bases 100 and 200 and factor 1 each, the scaled factors are 100
                            // and 200, summing to 300.
                            child.SetScaledShrinkFactor((float)(child.GetBaseSize() * (Length)child.GetFlexFactor()));
                            scaledSum += child.GetScaledShrinkFactor();
                        }
                        foreach (ILayoutElement child in flexible)
                        {
                            FlexItemState state = child.GetFlexState();
                            // A zero weighted sum leaves the item at its base size instead of
                            // dividing by zero.
                            if (scaledSum == 0f)
                            {
                                state.TargetSize = state.FlexBaseSize;
                            }
                            else
                            {
                                // The absolute value of the free space is taken, so the target
                                // always moves down. With -60 free, the items in the example lose
                                // 20 and 40, ending at 80 and 160.
                                float ratio = state.ScaledShrinkFactor / scaledSum;
                                state.TargetSize = state.FlexBaseSize - (Length)Math.Abs((float)remainingFreeSpace * ratio);
                            }
                            child.SetFlexState(state);
                        }
                    }
                }

                // Clamps each target to the element's min and max along the main axis and records
                // the adjustment as a violation.
                foreach (ILayoutElement child in flexible)
                {
                    FlexItemState state = child.GetFlexState();
                    // Violation is reset per round so only this round's clamping counts.
                    state.Violation = 0f;
                    float maxSize;
                    float minSize;
                    if (this.mainAxis == Axis.Width)
                    {
                        maxSize = (float)child.GetMaxWidth();
                        minSize = (float)child.GetMinWidth();
                    }
                    else
                    {
                        maxSize = (float)child.GetMaxHeight();
                        minSize = (float)child.GetMinHeight();
                    }
                    // Clamping down to the maximum records a positive violation. For example, a
                    // target of 150 with a max of 120 records 30 and sets the target to 120.
                    if (state.TargetSize > (Length)maxSize)
                    {
                        state.Violation += (float)state.TargetSize - maxSize;
                        state.TargetSize = (Length)maxSize;
                    }
                    // Clamping up to the minimum adds a negative amount. For example, a target of
                    // 40 with a min of 50 adds -10.
                    if (state.TargetSize < (Length)minSize)
                    {
                        state.Violation += (float)state.TargetSize - minSize;
                        state.TargetSize = (Length)minSize;
                    }
                    // A negative target is raised to zero, and the violation is replaced by the
                    // amount raised.
                    if (state.TargetSize < (Length)0)
                    {
                        state.Violation = -(float)state.TargetSize;
                        state.TargetSize = (Length)0;
                    }
                    child.SetFlexState(state);
                }

                // The sign of the total violation decides which items are frozen this round.
                float totalViolation = flexible.Select(child => child.GetViolation()).Sum();
                List<ILayoutElement> toFreeze = new List<ILayoutElement>();
                if (totalViolation == 0f)
                {
                    // With no violation every item in the line is frozen, which ends the loop.
                    toFreeze = items.Select(DelegateCache.CachedFirstItem ?? (DelegateCache.CachedFirstItem = new Func<LayoutItem, ILayoutElement>(DelegateCache.Instance.SelectNextElement))).ToList();
                }
                else if (totalViolation > 0f)
                {
                    // A positive total freezes the items clamped to their maximum.
                    toFreeze = items
                        .Select(DelegateCache.CachedItemGetter ?? (DelegateCache.CachedItemGetter = new Func<LayoutItem, ILayoutElement>(DelegateCache.Instance.SelectFirstElement)))
                        .Where(child => child.GetViolation() > 0f)
                        .ToList();
                }
                else
                {
                    // A negative total freezes the items that were raised to their minimum.
                    toFreeze = items
                        .Select(candidate => candidate.GetElement())
                        .Where(child => child.GetViolation() < 0f)
                        .ToList();
                }
                foreach (ILayoutElement child in toFreeze)
                {
                    child.SetFrozen(true);
                }
            }

            // Final targets become the elements' main-axis width or height.
            foreach (LayoutItem item in items)
            {
                ILayoutElement element = item.GetElement();
                if (this.mainAxis == Axis.Width)
                {
                    element.SetWidth(element.GetTargetSize());
                }
                else
                {
                    element.SetHeight(element.GetTargetSize());
                }
            }
        }
    }

    private void ComputeLineCrossSizes(List<LayoutLine<LayoutItem>> lines)
    {
        // Line sizes are measured along the cross axis; `crossIsHeight` selects the top/bottom or
        // left/right edges below.
        bool crossIsHeight = this.crossAxis == Axis.Height;
        // A single line in a non-wrapping container with a definite inner cross size simply takes
        // that size.
        if (this.box.GetStyle().GetFlexWrap() == RowOrder.Default && lines.Count == 1 && !this.box.GetInnerCrossSize().IsAuto())
        {
            lines[0].SetSize(this.box.GetInnerCrossSize());
        }
        else
        {
            foreach (LayoutLine<LayoutItem> line in lines)
            {
                // Items are split into those aligned by baseline and the rest, because the two
                // kinds are measured differently.
                List<ILayoutElement> baselineItems = new List<ILayoutElement>();
                List<ILayoutElement> otherItems = new List<ILayoutElement>();
                Func<LayoutItem, bool> inFlow = DelegateCache.CachedFlaggedFilter ?? (DelegateCache.CachedFlaggedFilter = new Func<LayoutItem, bool>(candidate => candidate.GetElement().IsInFlow()));
                foreach (LayoutItem item in line.Where(inFlow))
                {
                    ILayoutElement element = item.GetElement();
                    Axis itemAxis;
                    FlowDirection direction = element.GetStyle().GetFlexDirection();
                    if (direction == FlowDirection.Row || direction == FlowDirection.RowReverse)
                    {
                        itemAxis = Axis.Width;
                    }
                    else
                    {
                        itemAxis = Axis.Height;
                    }
                    // An item takes part in baseline alignment only if its own direction axis
                    // differs from the container's cross axis, its `align-self` is `Baseline`, and
                    // it has no auto cross margins.
                    if (itemAxis != this.crossAxis && element.GetStyle().GetAlignSelf() == Alignment.Baseline && LayoutItem.CountAutoMargins(element, this.crossAxis) == 0)
                    {
                        baselineItems.Add(element);
                    }
                    else
                    {
                        otherItems.Add(element);
                    }
                }

                Length maxAscent = Length.Zero;
                Length maxDescent = Length.Zero;
                // A line's baseline extent is the largest ascent plus the largest descent among
                // its baseline items.
                foreach (ILayoutElement element in baselineItems)
                {
                    float? baseline = element.GetBaseline();
                    // A missing baseline is measured once and cached on the element, so later
                    // passes reuse it.
                    if (!baseline.HasValue)
                    {
                        baseline = Measurer.Measure(element, new Metric[] { Metric.Baseline });
                        element.SetBaseline(new float?(baseline.GetValueOrDefault()));
                    }
                    baseline = element.GetBaseline();
                    // Ascent is the baseline measured from the element's top offset. For example,
                    // a baseline of 30 at offset 10 gives an ascent of 20.
                    Length ascent = (Length)baseline.GetValueOrDefault() - element.GetOffsetTop();
                    maxAscent = Length.Max(maxAscent, ascent);
                    Length outerSize = LayoutItem.AddOuterSpacing(element.GetCrossSize(), element, crossIsHeight);
                    // Descent is the outer size, which adds spacing on one side only, minus the
                    // ascent. With an outer size of 50 and an ascent of 20 the descent is 30.
                    maxDescent = Length.Max(maxDescent, outerSize - ascent);
                }

                Length baselineSize = maxAscent + maxDescent;
                Length largest = Length.Zero;
                // With no non-baseline items, `largest` stays zero, so only the baseline extent
                // counts.
                if (otherItems.Count != 0)
                {
                    largest = Length.MinValue;
                    foreach (ILayoutElement element in otherItems)
                    {
                        largest = Length.Max(LayoutItem.GetMarginSum(element.GetCrossSize(), element, this.crossAxis), largest);
                    }
                }
                // The line is as large as the larger of its baseline extent and its tallest other
                // item including margins.
                line.SetSize(Length.Max(baselineSize, largest));

                // Items passing `IsGrowable` raise the line size to at least their min-content
                // size, unless that minimum is auto or intrinsic.
                Length minimum = (Length)0;
                foreach (LayoutItem item in line.Where(DelegateCache.CachedFreeFilter ?? (DelegateCache.CachedFreeFilter = new Func<LayoutItem, bool>(DelegateCache.Instance.IsGrowable))).ToArray())
                {
                    ILayoutElement element = item.GetElement();
                    minimum = Length.Max(minimum, element.GetMinContentSize());
                }
                if (!minimum.IsAuto() && !minimum.IsIntrinsic() && line.GetSize() < minimum)
                {
                    line.SetSize(minimum);
                }
            }
        }

        // Only a single line is clamped by the container's own min and max cross sizes; auto
        // limits are first replaced by `Length.MinValue`.
        if (lines.Count == 1)
        {
            LayoutLine<LayoutItem> single = lines[0];
            Length minSize = crossIsHeight ? this.box.GetMinHeight() : this.box.GetMinWidth();
            if (minSize.IsAuto())
            {
                minSize = Length.MinValue;
            }
            Length maxSize = crossIsHeight ? this.box.GetMaxHeight() : this.box.GetMaxWidth();
            if (maxSize.IsAuto())
            {
                maxSize = Length.MinValue;
            }
            single.SetSize(Length.Max(minSize, Length.Min(single.GetSize(), maxSize)));
        }

        // With `align-content: stretch`, any cross space left over after the lines is shared
        // equally among them.
        if (this.box.GetStyle().GetAlignContent() == Alignment.Stretch)
        {
            // The cross size comes from a definite inner size, or is resolved from the parent when
            // the cross axis is width; a height cross axis with auto size stays undefined, and
            // nothing is stretched.
            Length crossSize = Length.Undefined;
            if (!this.box.GetInnerCrossSize().IsAuto())
            {
                crossSize = this.box.GetInnerCrossSize();
            }
            else if (!crossIsHeight)
            {
                crossSize = this.ResolveAvailableSize(this.box.GetInnerCrossSize(), this.crossAxis);
            }
            if (crossSize != Length.Undefined)
            {
                // For example, a cross size of 300 with lines of 100 and 80 leaves 120 extra, and
                // each line grows by 60.
                Length extra = crossSize - (Length)lines.Sum(DelegateCache.CachedLineSizeSum ?? (DelegateCache.CachedLineSizeSum = new Func<LayoutLine<LayoutItem>, float>(DelegateCache.Instance.GetLineLengthFloat)));
                if (extra > (Length)0)
                {
                    foreach (LayoutLine<LayoutItem> line in lines)
                    {
                        line.SetSize(line.GetSize() + extra / (Length)lines.Count);
                    }
                }
            }
        }
    }

    private Length ResolveAvailableSize(Length size, Axis axis)
    {
        // A definite size is returned unchanged; only auto sizes are resolved from context.
        if (!size.IsAuto())
        {
            return size;
        }
        if (axis == Axis.Width)
        {
            // When both max and min widths are defined, the width comes from the content width
            // calculator rather than from the parent.
            if (this.box.GetMaxWidth().IsDefined() && this.box.GetMinWidth().IsDefined())
            {
                return (Length)Calculator.GetContentWidth(this.host, (ILayoutElement)this.box, false);
            }
            // Otherwise the parent's width is reduced by non-auto horizontal margins, borders and
            // padding. For example, a parent of 500 with margins 10 and 10, borders 1 and 1, and
            // padding 5 and 5 gives 468.
            Length parentWidth = this.parent.GetWidth();
            Length marginLeft = this.box.GetMarginLeft().IsAuto() ? (Length)0 : this.box.GetMarginLeft();
            Length withoutLeft = parentWidth - marginLeft;
            Length marginRight = this.box.GetMarginRight().IsAuto() ? (Length)0 : this.box.GetMarginRight();
            size = withoutLeft - marginRight - this.box.GetBorderLeft() - this.box.GetBorderRight() - this.box.GetPaddingLeft() - this.box.GetPaddingRight();
        }
        else
        {
            // When both style min and max heights are defined, the smaller of the two is returned
            // directly.
            if (this.box.GetStyle().GetMinHeight().IsDefined() && this.box.GetStyle().GetMaxHeight().IsDefined())
            {
                return Length.Min(this.box.GetStyle().GetMinHeight(), this.box.GetStyle().GetMaxHeight());
            }
            // Height starts from the caller's available height below the box's top offset and is
            // capped by a definite parent height.
            Length available = this.availableHeight - this.box.GetOffsetTop();
            if (!this.parent.GetHeight().IsAuto())
            {
                available = Length.Min(available, this.parent.GetHeight());
            }
            // Auto margins count as zero; vertical borders and padding are subtracted as well.
            Length withoutTop = available - (this.box.GetMarginTop().IsAuto() ? (Length)0 : this.box.GetMarginTop());
            size = withoutTop - (this.box.GetMarginBottom().IsAuto() ? (Length)0 : this.box.GetMarginBottom()) - this.box.GetBorderTop() - this.box.GetBorderBottom() - this.box.GetPaddingTop() - this.box.GetPaddingBottom();
        }
        return size;
    }

    private void ComputeContainerMainSize(IEnumerable<ILayoutElement> children)
    {
        // For a width main axis the size is delegated either to the expand helper or to the width
        // resolver; with neither applying, the width is left as is.
        if (this.mainAxis == Axis.Width)
        {
            if (this.box.ShouldExpand())
            {
                ExpandHelper.Expand(this.box, this.host, this.parent);
                return;
            }
            if (!this.parent.GetWidth().IsAuto())
            {
                ArrangeHelper.ResolveWidth(this.host, this.box, this.parent);
                return;
            }
        }
        else
        {
            // A height that is already defined is kept, so repeated passes do not change it.
            if (this.box.GetHeight().IsDefined())
            {
                return;
            }
            // A fixed, non-percentage style height is copied to the box.
            if (!this.box.GetStyle().GetHeight().IsAuto() && !this.box.GetStyle().GetHeight().IsPercent())
            {
                this.box.SetHeight(this.box.GetStyle().GetHeight());
                return;
            }
            // Otherwise the height is the sum of the in-flow children's outer hypothetical
            // heights, clamped between the box's min and max heights.
            Length total = (Length)0;
            foreach (ILayoutElement child in children)
            {
                if (child.IsInFlow())
                {
                    total += LayoutItem.GetMarginSum(child.GetHypotheticalSize(), child, this.mainAxis);
                }
            }
            this.box.SetHeight(Length.Max(this.box.GetMinHeight(), Length.Min(total, this.box.GetMaxHeight())));
        }
    }

    private void AlignMainAxis(List<LayoutLine<LayoutItem>> lines)
    {
        // `mainIsWidth` selects x, left/right margins and widths; otherwise y, top/bottom and
        // heights are used throughout.
        bool mainIsWidth = this.mainAxis == Axis.Width;
        // `WrapReverse` reverses the list in place, so the caller's list order changes too.
        if (this.box.GetStyle().GetFlexWrap() == RowOrder.WrapReverse)
        {
            lines.Reverse();
        }
        // Reverse placement comes from a reversed direction, and is toggled again by right-to-left
        // text when the main axis is width.
        bool reverse = this.box.GetStyle().GetFlexDirection() == FlowDirection.ColumnReverse || this.box.GetStyle().GetFlexDirection() == FlowDirection.RowReverse;
        if (this.box.GetStyle().GetDirection() == Justify.RightToLeft & mainIsWidth)
        {
            reverse = !reverse;
        }
        Alignment justify = this.box.GetStyle().GetJustifyContent();
        // Items are placed from the content-box start edge along the main axis.
        Length start = mainIsWidth ? this.box.GetContentLeft() : this.box.GetContentTop();
        foreach (LayoutLine<LayoutItem> line in lines)
        {
            // Free space per line is the available main size minus each in-flow item's outer size;
            // it may be negative.
            Length freeSpace = this.box.GetAvailableMainSize();
            int autoMargins = 0;
            // Both main-axis auto margins of each in-flow item are counted, to share the free
            // space.
            foreach (LayoutItem item in line.Where(DelegateCache.CachedMainFilter ?? (DelegateCache.CachedMainFilter = new Func<LayoutItem, bool>(DelegateCache.Instance.IsFlaggedItem))))
            {
                ILayoutElement element = item.GetElement();
                freeSpace -= LayoutItem.GetMarginSum(mainIsWidth ? element.GetWidth() : element.GetHeight(), element, this.mainAxis);
                autoMargins += LayoutItem.CountAutoMargins(element, this.mainAxis);
            }
            // Auto margins take all the free space, so justification has nothing left to place.
            // For example, 120 free with two auto margins gives each margin 60.
            if (autoMargins > 0)
            {
                freeSpace /= (Length)autoMargins;
                foreach (LayoutItem item in line)
                {
                    ILayoutElement element = item.GetElement();
                    Margins margins = element.GetMargins();
                    // A negative share is raised to zero, so auto margins never shrink below zero.
                    if (freeSpace < (Length)0)
                    {
                        freeSpace = (Length)0;
                    }
                    if (mainIsWidth)
                    {
                        if (margins.Left.IsAuto())
                        {
                            margins.Left = freeSpace;
                        }
                        if (margins.Right.IsAuto())
                        {
                            margins.Right = freeSpace;
                        }
                    }
                    else
                    {
                        if (margins.Top.IsAuto())
                        {
                            margins.Top = freeSpace;
                        }
                        if (margins.Bottom.IsAuto())
                        {
                            margins.Bottom = freeSpace;
                        }
                    }
                    element.SetMargins(margins);
                }
                // The free space is used up by the margins, so justify-content offsets below
                // become zero.
                freeSpace = (Length)0;
            }

            // The offset starts at the line start and advances past each item.
            Length offset = Length.Zero;
            // `FlexEnd` pushes all items to the far edge, and `Center` splits the free space. With
            // 120 free, center gives a first offset of 60.
            if (justify == Alignment.FlexEnd)
            {
                offset += freeSpace;
            }
            else if (justify == Alignment.Center)
            {
                offset += freeSpace / (Length)2f;
            }
            else if (justify == Alignment.SpaceAround)
            {
                // `SpaceAround` puts half a share before the first item. With 120 free and 2 items
                // the first offset is 30.
                offset += freeSpace / (Length)line.Count / (Length)2f;
            }

            // Only in-flow items are positioned; the item count used in shares still includes all
            // items of the line.
            foreach (LayoutItem item in line.Where(DelegateCache.CachedFlaggedAny ?? (DelegateCache.CachedFlaggedAny = new Func<LayoutItem, bool>(DelegateCache.Instance.IsFlaggedElement))))
            {
                ILayoutElement element = item.GetElement();
                // `Stretch` justification gives each item an equal share of the free space added
                // to its main size.
                if (justify == Alignment.Stretch)
                {
                    if (mainIsWidth)
                    {
                        element.SetWidth(element.GetWidth() + freeSpace / (Length)line.Count);
                    }
                    else
                    {
                        element.SetHeight(element.GetHeight() + freeSpace / (Length)line.Count);
                    }
                }
                // Outer size is read after any stretch so that the offset advances by the final
                // size.
                Length size = mainIsWidth ? element.GetOuterWidth() : element.GetOuterHeight();
                if (mainIsWidth)
                {
                    // The forward position is written first and is overwritten when placement is
                    // reversed.
                    element.SetX(start + offset);
                }
                else
                {
                    element.SetY(start + offset);
                }
                if (reverse)
                {
                    // Reversed placement mirrors the position inside the available main size. For
                    // example, start 0, available 300, offset 0 and size 80 give 220.
                    Length position = start + this.box.GetAvailableMainSize() - offset - size;
                    if (mainIsWidth)
                    {
                        element.SetX(position);
                    }
                    else
                    {
                        element.SetY(position);
                    }
                }
                // The next item starts after this one's outer size plus any spacing.
                offset += size;
                // `SpaceAround` adds a full share between items, for example 60 with 120 free and
                // 2 items. `SpaceBetween` splits the free space over the gaps, for example 120
                // over one gap.
                if (justify == Alignment.SpaceAround)
                {
                    offset += freeSpace / (Length)line.Count;
                }
                else if (justify == Alignment.SpaceBetween && line.Count > 1)
                {
                    offset += freeSpace / (Length)(line.Count - 1);
                }
            }
        }
    }

    private void ComputeContainerCrossSize(List<LayoutLine<LayoutItem>> lines)
    {
        // A defined inner cross size wins; otherwise the container's cross size is the sum of the
        // line sizes.
        Length size = this.box.GetInnerCrossSize();
        if (!size.IsDefined())
        {
            IEnumerable<Length> lineSizes = lines.Select(DelegateCache.CachedLineLength ?? (DelegateCache.CachedLineLength = new Func<LayoutLine<LayoutItem>, Length>(DelegateCache.Instance.GetLineLength)));
            size = (Length)lineSizes.Sum(DelegateCache.CachedLengthToFloat2 ?? (DelegateCache.CachedLengthToFloat2 = new Func<Length, float>(DelegateCache.Instance.LengthToFloat)));
        }
        // The result is clamped between the box's min and max along the cross axis and written to
        // its height or width.
        if (this.crossAxis == Axis.Height)
        {
            this.box.SetHeight(Length.Max(this.box.GetMinHeight(), Length.Min(size, this.box.GetMaxHeight())));
            return;
        }
        this.box.SetWidth(Length.Max(this.box.GetMinWidth(), Length.Min(size, this.box.GetMaxWidth())));
    }

    private void AlignCrossAxis(List<LayoutLine<LayoutItem>> lines)
    {
        // Lines are stacked along the cross axis from the content-box start edge.
        bool crossIsHeight = this.crossAxis == Axis.Height;
        Length start = crossIsHeight ? this.box.GetContentTop() : this.box.GetContentLeft();
        // Running offset of the current line from the start. It grows by each line's size, or
        // shrinks under right-to-left direction.
        Length lineOffset = Length.Zero;
        foreach (LayoutLine<LayoutItem> line in lines)
        {
            // Extent holds the line's largest baseline and is reset for each line.
            line.SetExtent(0f);
            foreach (LayoutItem item in line)
            {
                ILayoutElement element = item.GetElement();
                // The first pass only looks at baseline-aligned items, and computes the extent
                // only when the cross axis is height.
                if (LayoutItem.GetAlignment(element, (ILayoutElement)this.box) != Alignment.Baseline)
                {
                    continue;
                }
                if (crossIsHeight)
                {
                    float? baseline = element.GetBaseline();
                    // A missing baseline is measured. The stored baseline becomes relative to the
                    // start edge, so each call with a non-zero start moves it again.
                    if (!baseline.HasValue)
                    {
                        baseline = Measurer.Measure(element, new Metric[] { Metric.Baseline });
                    }
                    float origin = (float)start;
                    element.SetBaseline(baseline.HasValue ? new float?(baseline.GetValueOrDefault() - origin) : null);
                    baseline = element.GetBaseline();
                    // The line's extent is the largest relative baseline among its items.
                    line.SetExtent(Math.Max(line.GetExtent(), (float)baseline.GetValueOrDefault()));
                }
            }

            foreach (LayoutItem item in line)
            {
                ILayoutElement element = item.GetElement();
                // Items with auto cross margins are positioned by their margins rather than by
                // alignment.
                int autoMargins = LayoutItem.CountAutoMargins(element, this.crossAxis);
                if (autoMargins > 0)
                {
                    // Free space is the line's cross size minus the item's outer cross size.
                    Length size = LayoutItem.GetMarginSum(crossIsHeight ? element.GetHeight() : element.GetWidth(), element, this.crossAxis);
                    Length freeSpace = line.GetSize() - size;
                    Margins margins = element.GetMargins();
                    // Positive free space is split evenly between the auto margins. For example,
                    // 40 free with both margins auto gives 20 each.
                    if (freeSpace > (Length)0)
                    {
                        freeSpace /= (Length)autoMargins;
                        if (crossIsHeight)
                        {
                            if (margins.Top.IsAuto())
                            {
                                margins.Top = freeSpace;
                            }
                            if (margins.Bottom.IsAuto())
                            {
                                margins.Bottom = freeSpace;
                            }
                        }
                        else
                        {
                            if (margins.Left.IsAuto())
                            {
                                margins.Left = freeSpace;
                            }
                            if (margins.Right.IsAuto())
                            {
                                margins.Right = freeSpace;
                            }
                        }
                    }
                    else if (crossIsHeight)
                    {
                        // With no room, an auto start margin becomes zero and the end margin is
                        // set to the (zero or negative) free space, whether or not it was auto.
                        if (margins.Top.IsAuto())
                        {
                            margins.Top = (Length)0;
                        }
                        margins.Bottom = freeSpace;
                    }
                    else
                    {
                        if (margins.Left.IsAuto())
                        {
                            margins.Left = (Length)0;
                        }
                        margins.Right = freeSpace;
                    }
                    element.SetMargins(margins);
                }
                else
                {
                    // Alignment is the item's `align-self`, falling back to the container's
                    // `align-items`.
                    Alignment alignment = LayoutItem.GetAlignment(element, (ILayoutElement)this.box);
                    // `origin` is the cross-axis start edge of the content box for positioning
                    // this item.
                    Length origin = start;
                    bool rightToLeft = false;
                    // Right-to-left on either the box or the item moves the origin to the far
                    // cross edge; positions are then measured backwards from there.
                    if (this.box.GetStyle().GetDirection() == Justify.RightToLeft || element.GetStyle().GetDirection() == Justify.RightToLeft)
                    {
                        rightToLeft = true;
                        // The far edge uses the line size when the box's cross size is auto,
                        // otherwise the box's inner cross size.
                        if (this.box.GetInnerCrossSize().IsAuto())
                        {
                            origin += line.GetSize();
                        }
                        else
                        {
                            origin += this.box.GetInnerCrossSize();
                        }
                    }
                    // `shift` is the distance from the line's start edge. For example, a line of
                    // 100 and an item of 40 give 60 for `FlexEnd` or `End` and 30 for `Center`,
                    // while other alignments leave it at 0.
                    Length size = crossIsHeight ? element.GetOuterHeight() : element.GetOuterWidth();
                    Length shift = Length.Zero;
                    switch (alignment)
                    {
                        case Alignment.FlexEnd:
                            shift = line.GetSize() - size;
                            break;
                        case Alignment.Center:
                            shift = (line.GetSize() - size) / (Length)2f;
                            break;
                        case Alignment.End:
                            shift = line.GetSize() - size;
                            break;
                    }
                    if (crossIsHeight)
                    {
                        // Baseline items are placed so their baseline lands on the line's extent
                        // below the line start.
                        if (alignment == Alignment.Baseline)
                        {
                            // For example, a line starting at 0 with extent 25 and an item
                            // baseline of 10 puts the item's top at 15.
                            Length baselinePosition = origin + lineOffset + (Length)line.GetExtent();
                            float? baseline = element.GetBaseline();
                            element.SetY(baselinePosition - (Length)baseline.GetValueOrDefault());
                        }
                        else if (rightToLeft)
                        {
                            element.SetY(origin + lineOffset - shift - size);
                        }
                        else
                        {
                            element.SetY(origin + lineOffset + shift);
                        }
                    }
                    else if (alignment == Alignment.Baseline)
                    {
                        // On a width cross axis, baseline items are placed at the line's extent,
                        // which stays 0 here because the first pass ran only for a height cross
                        // axis.
                        element.SetX(origin + lineOffset + (Length)line.GetExtent());
                    }
                    else if (rightToLeft)
                    {
                        // Right-to-left places the item's far side at the mirrored shift, so its
                        // near edge is `origin + lineOffset - shift - size`.
                        element.SetX(origin + lineOffset - shift - size);
                    }
                    else
                    {
                        element.SetX(origin + lineOffset + shift);
                    }
                }
            }

            // Line offsets move backwards under right-to-left direction, so later lines sit before
            // earlier ones along the cross axis.
            if (this.box.GetStyle().GetDirection() == Justify.RightToLeft)
            {
                lineOffset -= line.GetSize();
            }
            else
            {
                lineOffset += line.GetSize();
            }
        }
    }

    private void StretchItems(List<LayoutLine<LayoutItem>> lines)
    {
        // Only in-flow items are visited; each gets its cross size written back whether or not it
        // stretches.
        bool crossIsHeight = this.crossAxis == Axis.Height;
        foreach (LayoutLine<LayoutItem> line in lines)
        {
            foreach (LayoutItem item in line.Where(DelegateCache.CachedOtherFilter ?? (DelegateCache.CachedOtherFilter = new Func<LayoutItem, bool>(DelegateCache.Instance.IsFlaggedNode))))
            {
                ILayoutElement element = item.GetElement();
                Alignment alignment = LayoutItem.GetAlignment(element, (ILayoutElement)this.box);
                // Starts from the item's current cross size, which is kept unless the stretch
                // conditions below all hold.
                Length size = element.GetCrossSize();
                // Stretching applies only to `Stretch` alignment, an auto cross size and no auto
                // cross margins.
                if (alignment == Alignment.Stretch)
                {
                    if ((crossIsHeight ? element.GetHeight() : element.GetWidth()).IsAuto() && LayoutItem.CountAutoMargins(element, this.crossAxis) == 0)
                    {
                        if (crossIsHeight)
                        {
                            // The stretched content size is the line size minus the item's
                            // margins, borders and padding, clamped between its min and max. For
                            // example, a line of 100 with margins 5 and 5, borders 1 and 1, and
                            // padding 4 and 4 gives 80.
                            size = line.GetSize() - (element.GetMarginTop() + element.GetMarginBottom() + element.GetBorderTop() + element.GetBorderBottom() + element.GetPaddingTop() + element.GetPaddingBottom());
                            size = Length.Max(element.GetMinHeight(), Length.Min(size, element.GetMaxHeight()));
                        }
                        else
                        {
                            size = line.GetSize() - (element.GetMarginLeft() + element.GetMarginRight() + element.GetBorderLeft() + element.GetBorderRight() + element.GetPaddingLeft() + element.GetPaddingRight());
                            size = Length.Max(element.GetMinWidth(), Length.Min(size, element.GetMaxWidth()));
                        }
                    }
                }
                // The chosen size is stored both as the element's height or width and as its cross
                // size, which later steps read.
                if (crossIsHeight)
                {
                    element.SetHeight(size);
                }
                else
                {
                    element.SetWidth(size);
                }
                element.SetCrossSize(size);
            }
        }
    }

    /// <summary>
    /// Centers the box horizontally in its parent by filling auto margins with the leftover width.
    /// </summary>
    private static void CenterWithAutoMargins(ILayoutHost host, IBoxModel box, ILayoutElement parent)
    {
        // Nothing changes unless at least one style margin, left or right, is auto.
        if (!box.GetStyle().GetMarginLeft().IsAuto() && !box.GetStyle().GetMarginRight().IsAuto())
        {
            return;
        }
        Margins margins = box.GetMargins();
        // An auto width counts as the parent's full width, leaving no free space; otherwise the
        // outer width adds padding, border and non-auto margins.
        Length outerWidth = box.GetWidth().IsAuto() ? parent.GetWidth() : LayoutItem.GetMarginSum(box.GetWidth(), (ILayoutElement)box, Axis.Width);
        Length freeSpace = parent.GetWidth() - outerWidth;
        // Only non-negative free space is given out. For example, a parent of 600 and an outer
        // width of 400 give each of two auto margins 100, or all 200 to a single auto margin.
        if (freeSpace >= (Length)0)
        {
            if (margins.Left.IsAuto() && margins.Right.IsAuto())
            {
                Length half = freeSpace / (Length)2;
                margins.Left = half;
                margins.Right = half;
            }
            else if (margins.Left.IsAuto())
            {
                margins.Left = freeSpace;
            }
            else
            {
                margins.Right = freeSpace;
            }
        }
        // The margins are written back even when free space was negative and nothing changed.
        box.SetMargins(margins);
    }

    // Nested Types
    private sealed class LayoutState
    {
        /// <summary>
        /// The one field of this nested type.
        /// </summary>
        public Length Offset;
    }

    /// <summary>
    /// Holds lazily created delegates in static fields. Each is built on first use through `??` and
    /// reused after, with `Instance` as the shared target for the instance-method delegates.
    /// </summary>
    [Serializable]
    private sealed class DelegateCache
    {
        public static Action<ILayoutElement, LineContext> CachedClampAction;
        public static Func<Tuple<LayoutNode, ILayoutElement>, ILayoutElement> CachedTupleItem;
        public static Func<LayoutItem, bool> CachedZeroSizeFilter;
        public static Func<LayoutItem, bool> CachedContentModeFilter;
        public static Func<LayoutLine<LayoutItem>, bool> CachedLineFilter;
        public static Func<LayoutItem, bool> CachedContentModeCheck;
        public static Func<LayoutItem, ILayoutElement> CachedElementSelector;
        public static Func<LayoutItem, bool> CachedContentModeAny;
        public static Func<LayoutLine<LayoutItem>, bool> CachedLineEmptyFilter;
        public static Func<LayoutItem, bool> CachedNonZeroFilter;
        public static Func<LayoutLine<LayoutItem>, Length> CachedLineSize;
        public static Func<Length, float> CachedLengthToFloat;
        public static Action<ILayoutElement, LineContext> CachedClampLineAction;
        public static Func<ILayoutElement, IEnumerable<ILayoutElement>> CachedChildren;
        public static Func<ILayoutElement, bool> CachedLeafFilter;
        public static Func<ILayoutElement, float> CachedFloatSelector;
        public static Func<Tuple<ILayoutElement, LayoutNode>, LayoutNode> CachedLayoutSelector;
        public static Func<ILayoutElement, Tuple<ILayoutElement, int>> CachedTupleWithIndex;
        public static Func<Tuple<ILayoutElement, int>, int> CachedOrderKey;
        public static Func<Tuple<ILayoutElement, int>, int, Tuple<int, ILayoutElement>> CachedIndexedPair;
        public static Func<LayoutItem, bool> CachedAllFilter;
        public static Func<LayoutItem, ILayoutElement> CachedItemSelector;
        public static Func<LayoutItem, bool> CachedPendingFilter;
        public static Func<LayoutItem, ILayoutElement> CachedElementGetter;
        public static Func<ILayoutElement, float> CachedMarginFloat;
        public static Func<ILayoutElement, float> CachedSizeFloat;
        public static Func<LayoutItem, ILayoutElement> CachedFirstItem;
        public static Func<LayoutItem, ILayoutElement> CachedItemGetter;
        public static Func<ILayoutElement, bool> CachedNotCollapsed;
        public static Func<LayoutItem, ILayoutElement> CachedItemSelector2;
        public static Func<ILayoutElement, bool> CachedVisibleCheck;
        public static Func<LayoutItem, bool> CachedNonEmptyCheck;
        public static Func<LayoutItem, bool> CachedFlaggedFilter;
        public static Func<LayoutItem, bool> CachedFreeFilter;
        public static Func<LayoutLine<LayoutItem>, float> CachedLineSizeSum;
        public static Func<Tuple<LayoutNode, ILayoutElement>, ILayoutElement> CachedTupleElement;
        public static Func<LayoutItem, bool> CachedMainFilter;
        public static Func<LayoutItem, bool> CachedFlaggedAny;
        public static Func<LayoutLine<LayoutItem>, Length> CachedLineLength;
        public static Func<Length, float> CachedLengthToFloat2;
        public static Func<LayoutItem, bool> CachedOtherFilter;
        /// <summary>
        /// Single shared instance; its methods hold no state, so every delegate bound to it behaves
        /// alike.
        /// </summary>
        public static readonly DelegateCache Instance = new DelegateCache();

        /// <summary>
        /// Subtracts the context's start offset from a height that is defined both on the element
        /// and in its style, flooring the result at zero.
        /// </summary>
        internal void ClampExtent(ILayoutElement element, LineContext context)
        {
            if (element.GetHeight().IsDefined() && element.GetStyle().GetHeight().IsDefined())
            {
                element.SetHeight(element.GetHeight() - context.GetStartOffset());
                if (element.GetHeight() < (Length)0)
                {
                    element.SetHeight((Length)0);
                    return;
                }
            }
        }

        internal ILayoutElement GetTupleElement(Tuple<LayoutNode, ILayoutElement> pair)
        {
            return pair.Item2;
        }

        /// <summary>
        /// True when every item has a zero min-content size and at least one has content size mode.
        /// </summary>
        internal bool AllLinesHaveKindTwo(LayoutLine<LayoutItem> line)
        {
            if (line.All<LayoutItem>(CachedZeroSizeFilter ?? (CachedZeroSizeFilter = new Func<LayoutItem, bool>(Instance.IsEmptyElement))))
            {
                return line.Any<LayoutItem>(CachedContentModeFilter ?? (CachedContentModeFilter = new Func<LayoutItem, bool>(item => item.GetElement().GetStyle().GetSizeMode() == SizeMode.Content)));
            }
            return false;
        }

        /// <summary>
        /// Tests the item's min-content size for zero.
        /// </summary>
        internal bool IsEmptyElement(LayoutItem item)
        {
            return item.GetElement().GetMinContentSize().IsZero();
        }

        internal bool IsKindTwo(LayoutItem item)
        {
            return item.GetElement().GetStyle().GetSizeMode() == SizeMode.Content;
        }

        internal ILayoutElement GetElementOfItem(LayoutItem item)
        {
            return item.GetElement();
        }

        internal bool AnyKindTwo(LayoutLine<LayoutItem> line)
        {
            return line.Any<LayoutItem>(CachedContentModeAny ?? (CachedContentModeAny = new Func<LayoutItem, bool>(item => item.GetElement().GetStyle().GetSizeMode() == SizeMode.Content)));
        }

        internal bool IsKindTwoElement(LayoutItem item)
        {
            return item.GetElement().GetStyle().GetSizeMode() == SizeMode.Content;
        }

        internal Length GetLineSize(LayoutLine<LayoutItem> line)
        {
            return line.GetSize();
        }

        internal float ToFloat(Length length)
        {
            return (float)length;
        }

        /// <summary>
        /// The clamp used by `Layout`. When height and style height are both defined, the context's
        /// start offset is removed from the height, and a negative result becomes zero. For
        /// example, 100 with an offset of 30 gives 70, and an offset of 120 gives 0.
        /// </summary>
        internal void ClampCrossExtent(ILayoutElement element, LineContext context)
        {
            if (element.GetHeight().IsDefined() && element.GetStyle().GetHeight().IsDefined())
            {
                element.SetHeight(element.GetHeight() - context.GetStartOffset());
                if (element.GetHeight() < (Length)0)
                {
                    element.SetHeight((Length)0);
                    return;
                }
                return;
            }
        }

        /// <summary>
        /// Hidden or replaced elements yield a new empty array instead of their children.
        /// </summary>
        internal IEnumerable<ILayoutElement> GetChildrenOrEmpty(ILayoutElement element)
        {
            if (!element.IsHidden() && !element.IsReplaced())
            {
                return element.GetChildren();
            }
            return new ILayoutElement[0];
        }

        internal bool IsNotCollapsed(ILayoutElement element)
        {
            return !element.IsHidden();
        }

        internal float GetHeightAsFloat(ILayoutElement element)
        {
            return (float)element.GetHeight();
        }

        internal LayoutNode GetSecondLayout(Tuple<ILayoutElement, LayoutNode> pair)
        {
            return pair.Item2;
        }

        internal bool IsFlagged(LayoutItem item)
        {
            return item.GetElement().IsInFlow();
        }

        internal ILayoutElement SelectElement(LayoutItem item)
        {
            return item.GetElement();
        }

        internal ILayoutElement SelectItemElement(LayoutItem item)
        {
            return item.GetElement();
        }

        internal ILayoutElement SelectNextElement(LayoutItem item)
        {
            return item.GetElement();
        }

        internal ILayoutElement SelectFirstElement(LayoutItem item)
        {
            return item.GetElement();
        }

        /// <summary>
        /// Serves as the loop test in `ResolveFlexibleLengths`; it reports whether the item's
        /// element is frozen.
        /// </summary>
        internal bool IsCollapsed(LayoutItem item)
        {
            return item.GetElement().IsFrozen();
        }

        /// <summary>
        /// True for an in-flow item in content size mode whose min-content size is neither zero nor
        /// auto; such items set a floor on the line's cross size.
        /// </summary>
        internal bool IsGrowable(LayoutItem item)
        {
            if (item.GetElement().IsInFlow() && item.GetElement().GetStyle().GetSizeMode() == SizeMode.Content && !item.GetElement().GetMinContentSize().IsZero() && !item.GetElement().GetMinContentSize().IsAuto())
            {
                return true;
            }
            return false;
        }

        internal float GetLineLengthFloat(LayoutLine<LayoutItem> line)
        {
            return (float)line.GetSize();
        }

        internal ILayoutElement GetTupleSecond(Tuple<LayoutNode, ILayoutElement> pair)
        {
            return pair.Item2;
        }

        internal bool IsFlaggedItem(LayoutItem item)
        {
            return item.GetElement().IsInFlow();
        }

        internal bool IsFlaggedElement(LayoutItem item)
        {
            return item.GetElement().IsInFlow();
        }

        internal Length GetLineLength(LayoutLine<LayoutItem> line)
        {
            return line.GetSize();
        }

        internal float LengthToFloat(Length length)
        {
            return (float)length;
        }

        internal bool IsFlaggedNode(LayoutItem item)
        {
            return item.GetElement().IsInFlow();
        }
    }

    /// <summary>
    /// One flex item: its element, its slot within a line and its position in the sorted order.
    /// </summary>
    private sealed class LayoutItem
    {
        // Fields
        private int position;
        /// <summary>
        /// Receives the position in `order`-sorted order from `BuildLines`; the `position` field
        /// holds the slot within the line.
        /// </summary>
        private int index;
        /// <summary>
        /// The element this item lays out; all sizes and positions are written to it.
        /// </summary>
        private ILayoutElement element;

        // Methods
        public LayoutItem(int position, int index, ILayoutElement element)
        {
            this.SetPosition(position);
            this.SetIndex(index);
            this.SetElement(element);
        }

        public int GetPosition()
        {
            return this.position;
        }

        private void SetPosition(int value)
        {
            this.position = value;
        }

        public int GetIndex()
        {
            return this.index;
        }

        private void SetIndex(int value)
        {
            this.index = value;
        }

        public ILayoutElement GetElement()
        {
            return this.element;
        }

        private void SetElement(ILayoutElement value)
        {
            this.element = value;
        }

        /// <summary>
        /// Returns a content-based height, clamped to the element's min and max heights.
        /// </summary>
        internal static Length MeasureContent(ILayoutHost host, ILayoutElement element, IMeasurable measurable, Length available)
        {
            Length result = Length.Zero;
            // With an auto min-height, a copy with its own style copy is laid out with auto
            // height, zero min and empty max, so the original element and style are not changed.
            if (element.GetStyle().GetMinHeight().IsAuto())
            {
                ILayoutElement clone;
                // Leaf elements are cloned alone; others are cloned with their children.
                if (element is ILeafElement)
                {
                    clone = element.Clone();
                }
                else
                {
                    clone = ((IMeasurable)element).CloneWithChildren(element.GetChildren());
                }
                ILayoutElement copy = clone;
                copy.SetStyle(element.GetStyle().Clone());
                copy.GetStyle().SetHeight(Length.Auto);
                copy.GetStyle().SetMinHeight(Length.Zero);
                copy.GetStyle().SetMaxHeight(Length.Empty);
                // The copy is arranged against the given available size; a null arranged element
                // leaves the result at zero.
                MeasureResult measured = ArrangeHelper.Arrange(host, copy, available, null, measurable, true, new List<ILayoutRule>(), new List<ILayoutRule>(), new List<ILayoutRule>(), new List<Length>());
                ILayoutElement arranged = measured.GetElement();
                if (arranged != null)
                {
                    result = (Length)(float)arranged.GetHeight();
                }
            }
            else if (!element.GetStyle().GetMinHeight().IsAuto() && element.GetStyle().GetBoxSizing() == PositionMode.BorderBox)
            {
                // A border-box min-height is turned into a content height by removing vertical
                // padding and borders.
                result = ((element.GetMinHeight() - element.GetPaddingTop()) - element.GetPaddingBottom()) - element.GetBorderTop() - element.GetBorderBottom();
            }
            return Length.Max(element.GetMinHeight(), Length.Min(result, element.GetMaxHeight()));
        }

        /// <summary>
        /// Returns a min-content width clamped to the element's min and max widths.
        /// </summary>
        internal static Length MeasureWidth(ILayoutHost host, ILayoutElement element)
        {
            Length result = (Length)0;
            if (element.GetStyle().GetMinWidth().IsAuto())
            {
                // Only measurable elements whose horizontal mode is `Default` are measured through
                // a styled copy.
                if ((element is IMeasurable) && (element.GetStyle().GetHorizontalMode() == RowOrder.Default))
                {
                    IMeasurable copy = ((IMeasurable)element).CloneWithChildren(element.GetChildren());
                    copy.SetStyle(element.GetStyle().Clone());
                    copy.GetStyle().SetWidth(Length.Auto);
                    copy.GetStyle().SetMinWidth(Length.Zero);
                    copy.GetStyle().SetMaxWidth(Length.Empty);
                    result = (Length)Calculator.GetMinContentWidth(host, (ILayoutElement)copy, false);
                    return Length.Max(element.GetMinWidth(), Length.Min(result, element.GetMaxWidth()));
                }
            }
            // A border-box min-width is turned into a content width by removing horizontal padding
            // and borders.
            if (!element.GetStyle().GetMinWidth().IsAuto() && element.GetStyle().GetBoxSizing() == PositionMode.BorderBox)
            {
                result = (((element.GetMinWidth() - element.GetPaddingLeft()) - element.GetPaddingRight()) - element.GetBorderLeft()) - element.GetBorderRight();
            }
            return Length.Max(element.GetMinWidth(), Length.Min(result, element.GetMaxWidth()));
        }

        /// <summary>
        /// Lays out a copy of the element to find its height.
        /// </summary>
        internal static Length MeasureHeight(ILayoutHost host, ILayoutElement element, IMeasurable measurable, Length available)
        {
            ILayoutElement clone;
            if (!(element is ILeafElement))
            {
                clone = ((IMeasurable)element).CloneWithChildren(element.GetChildren());
            }
            else
            {
                clone = element.Clone();
            }
            ILayoutElement copy = clone;
            Margins margins = copy.GetMargins();
            // Auto horizontal margins on the copy are set to zero before its width is resolved.
            if (margins.Left.IsAuto())
            {
                margins.Left = (Length)0;
            }
            if (margins.Right.IsAuto())
            {
                margins.Right = (Length)0;
            }
            copy.SetMargins(margins);
            ArrangeHelper.ResolveWidth(host, copy, measurable);
            // The copy is arranged with `Length.Empty` as its available size.
            MeasureResult measured = ArrangeHelper.Arrange(host, copy, Length.Empty, null, measurable, true, new List<ILayoutRule>(), new List<ILayoutRule>(), new List<ILayoutRule>(), new List<Length>());
            Length height = (Length)(float)measured.GetElement().GetHeight();
            // When the arrangement returns rules, their extent is added to the original element's
            // bottom margin, so this call changes the element passed in.
            if (measured.GetRules().Count > 0)
            {
                element.SetMarginBottom(element.GetMarginBottom() + ArrangeHelper.GetRulesExtent(measured.GetRules()));
            }
            return height;
        }

        /// <summary>
        /// Picks a preferred length from the min-size style along the given axis, falling back to
        /// measured content.
        /// </summary>
        internal static Length GetPreferredLength(ILayoutHost host, ILayoutElement element, IMeasurable measurable, Axis axis, Length available)
        {
            Length specified = (axis == Axis.Width) ? element.GetStyle().GetMinWidth() : element.GetStyle().GetMinHeight();
            // A percentage minimum resolves against the measurable's size on that axis when
            // defined, otherwise against the measured content height.
            if (specified.IsPercent())
            {
                if (axis == Axis.Width)
                {
                    Length measurableWidth = measurable.GetWidth();
                    if (measurableWidth.IsDefined())
                    {
                        return Sizing.Resolve(specified, measurable.GetWidth());
                    }
                }
                if (axis == Axis.Height)
                {
                    Length measurableHeight = measurable.GetHeight();
                    if (measurableHeight.IsDefined())
                    {
                        return Sizing.Resolve(specified, measurable.GetHeight());
                    }
                }
                return MeasureContent(host, element, measurable, available);
            }
            // Any other non-auto minimum is returned as specified.
            if (!specified.IsAuto())
            {
                return specified;
            }
            // An auto minimum gives zero when the axis's mode is not `Default`.
            if ((axis == Axis.Width) && (element.GetStyle().GetHorizontalMode() != RowOrder.Default))
            {
                return Length.Zero;
            }
            if ((axis == Axis.Height) && (element.GetStyle().GetVerticalMode() != RowOrder.Default))
            {
                return Length.Zero;
            }
            // `size`/`min`/`max` refer to the requested axis and `other*` to the opposite axis,
            // swapped below for height.
            Length size = element.GetWidth();
            Length maxSize = element.GetMaxWidth();
            Length minSize = element.GetMinWidth();
            Length otherSize = element.GetHeight();
            Length otherMinSize = element.GetMinHeight();
            Length otherMaxSize = element.GetMaxHeight();
            if (axis == Axis.Height)
            {
                size = element.GetHeight();
                maxSize = element.GetMaxHeight();
                minSize = element.GetMinHeight();
                otherSize = element.GetWidth();
                otherMinSize = element.GetMinWidth();
                otherMaxSize = element.GetMaxWidth();
            }
            Length content = Length.Zero;
            if (axis == Axis.Width)
            {
                content = MeasureWidth(host, element);
            }
            else
            {
                content = MeasureContent(host, element, measurable, available);
            }
            // A non-zero aspect ratio with a non-auto other maximum caps the content size at that
            // maximum divided by the ratio.
            Length aspect = element.GetStyle().GetAspectRatio().ToLength();
            if (!aspect.IsZero() && !otherMaxSize.IsAuto())
            {
                content = Length.Min(content, otherMaxSize / (element.GetStyle().GetAspectRatio().ToLength()));
            }
            Length result = content;
            Length clamped = Length.Auto;
            // A specified size, clamped to its limits, also caps the result.
            if (!size.IsAuto())
            {
                clamped = Length.Max(minSize, Length.Min(size, maxSize));
                result = Length.Min(clamped, content);
            }
            Length transferred = Length.Auto;
            // For a resizable element with no specified size but a known other size, the other
            // size is clamped and divided by the measured aspect ratio. For example, other size
            // 200 with ratio 2 gives 100, which then caps the content size.
            if (!otherSize.IsAuto() && (element is IResizable) && clamped.IsAuto())
            {
                Measurement measurement = ((IResizable)element).GetMeasurement();
                float? ratio = measurement.GetAspectRatio();
                if (ratio.HasValue && ratio.GetValueOrDefault() != 0f)
                {
                    transferred = Length.Max(otherMinSize, Length.Min(otherSize, otherMaxSize));
                    aspect = transferred;
                    ratio = measurement.GetAspectRatio();
                    transferred = ratio.HasValue ? aspect / (Length)ratio.GetValueOrDefault() : (Length)1;
                }
                if (!transferred.IsAuto())
                {
                    result = Length.Min(transferred, content);
                }
            }
            return result;
        }

        /// <summary>
        /// Adds padding, border and non-auto margin on one edge only, chosen by the axis and by the
        /// element's direction.
        /// </summary>
        internal static Length AddOuterSpacing(Length size, ILayoutElement element, bool vertical)
        {
            // Vertical adds the top edge for `RowReverse` and the bottom edge otherwise;
            // horizontal adds the left edge for `ColumnReverse` and the right edge otherwise.
            if (vertical)
            {
                if (element.GetStyle().GetFlexDirection() == FlowDirection.RowReverse)
                {
                    size += element.GetPaddingTop() + element.GetBorderTop();
                    if (!element.GetMarginTop().IsAuto())
                    {
                        size += element.GetMarginTop();
                    }
                }
                else
                {
                    size += element.GetPaddingBottom() + element.GetBorderBottom();
                    if (!element.GetMarginBottom().IsAuto())
                    {
                        size += element.GetMarginBottom();
                    }
                }
            }
            else if (element.GetStyle().GetFlexDirection() == FlowDirection.ColumnReverse)
            {
                size += element.GetPaddingLeft() + element.GetBorderLeft();
                if (!element.GetMarginLeft().IsAuto())
                {
                    size += element.GetMarginLeft();
                }
            }
            else
            {
                size += element.GetPaddingRight() + element.GetBorderRight();
                if (!element.GetMarginRight().IsAuto())
                {
                    size += element.GetMarginRight();
                }
            }
            return size;
        }

        /// <summary>
        /// `Auto` `align-self` defers to the container's `align-items`; any other value is used as
        /// is.
        /// </summary>
        internal static Alignment GetAlignment(ILayoutElement element, ILayoutElement container)
        {
            Alignment alignment = element.GetStyle().GetAlignSelf();
            if (alignment == Alignment.Auto)
            {
                alignment = container.GetStyle().GetAlignItems();
            }
            return alignment;
        }

        /// <summary>
        /// Adds padding and border on both sides of the axis and any margin that is not auto. For
        /// example, size 100 with padding 5 and 5, border 1 and 1, margin-left 10 and an auto right
        /// margin gives 122.
        /// </summary>
        internal static Length GetMarginSum(Length size, ILayoutElement element, Axis axis)
        {
            if (axis == Axis.Width)
            {
                size += (((element.GetPaddingLeft() + element.GetPaddingRight()) + element.GetBorderLeft()) + element.GetBorderRight());
                if (!element.GetMarginLeft().IsAuto())
                {
                    size += element.GetMarginLeft();
                }
                if (!element.GetMarginRight().IsAuto())
                {
                    size += element.GetMarginRight();
                }
                return size;
            }
            size += ((element.GetPaddingTop() + element.GetPaddingBottom()) + element.GetBorderTop()) + element.GetBorderBottom();
            if (!element.GetMarginTop().IsAuto())
            {
                size += element.GetMarginTop();
            }
            if (!element.GetMarginBottom().IsAuto())
            {
                size += element.GetMarginBottom();
            }
            return size;
        }

        /// <summary>
        /// Counts auto margins on the two sides of the axis, read from the style, so the result is
        /// 0, 1 or 2.
        /// </summary>
        internal static int CountAutoMargins(ILayoutElement element, Axis axis)
        {
            Tuple<Length, Length> margins = (axis == Axis.Height) ? Tuple.Create<Length, Length>(element.GetStyle().GetMarginTop(), element.GetStyle().GetMarginBottom()) : Tuple.Create<Length, Length>(element.GetStyle().GetMarginLeft(), element.GetStyle().GetMarginRight());
            Length first = margins.Item1;
            return ((first.IsAuto() ? 1 : 0) + (margins.Item2.IsAuto() ? 1 : 0));
        }

        /// <summary>
        /// Derives a basis length from `flex-basis`, falling back to the width or height style when
        /// the basis is auto.
        /// </summary>
        internal static Length GetEffectiveLength(ILayoutElement element, Length available, bool isWidth)
        {
            Length basis = element.GetStyle().GetFlexBasis();
            // An auto basis copies a fixed size or a resolved percentage of the available size.
            if (basis.IsAuto())
            {
                Length size = isWidth ? element.GetStyle().GetWidth() : element.GetStyle().GetHeight();
                // An auto size, or a percentage against an indefinite available size, returns
                // `Length.Create(3)`.
                if (size.IsAuto())
                {
                    return Length.Create(3);
                }
                if (size.IsPercent())
                {
                    if (available.IsIndefinite())
                    {
                        return Length.Create(3);
                    }
                    basis = Sizing.Resolve(size, available);
                }
                else
                {
                    basis = size;
                }
                // For border-box sizing the basis is reduced by the axis's borders and padding to
                // reach the content size.
                if (element.GetStyle().GetBoxSizing() == PositionMode.BorderBox)
                {
                    if (isWidth)
                    {
                        basis -= (((element.GetBorderLeft() + element.GetBorderRight()) + element.GetPaddingLeft()) + element.GetPaddingRight());
                    }
                    else
                    {
                        basis -= ((element.GetBorderTop() + element.GetBorderBottom()) + element.GetPaddingTop()) + element.GetPaddingBottom();
                    }
                }
            }
            else if (basis.IsPercent())
            {
                // A non-intrinsic percentage basis is resolved through the keyword resolver; an
                // intrinsic one falls back to the min width or height.
                if (!basis.IsIntrinsic())
                {
                    basis = Sizing.ResolveKeyword(element, StringTable.GetString(-293525153), element.GetStyle().GetFlexBasis(), available);
                }
                else
                {
                    basis = isWidth ? element.GetMinWidth() : element.GetMinHeight();
                }
            }
            return basis;
        }
    }

    /// <summary>
    /// Layout node that carries the lines built for a container together with start and end
    /// offsets.
    /// </summary>
    private sealed class LineContext : LayoutNode
    {
        // Fields
        private List<LayoutLine<LayoutItem>> lines;
        /// <summary>
        /// Subtracted from a defined height by the clamp that `Layout` applies.
        /// </summary>
        private Length startOffset;
        private Length endOffset;

        // Methods
        public LineContext(List<LayoutLine<LayoutItem>> lines, Length endOffset, Length startOffset, int index, IEnumerable<LayoutNode> children) :
            base(index, children)
        {
            this.SetLines(lines);
            this.SetStartOffset(startOffset);
            this.SetEndOffset(endOffset);
        }

        internal List<LayoutLine<LayoutItem>> GetLines()
        {
            return this.lines;
        }

        private void SetLines(List<LayoutLine<LayoutItem>> value)
        {
            this.lines = value;
        }

        internal Length GetStartOffset()
        {
            return this.startOffset;
        }

        private void SetStartOffset(Length value)
        {
            this.startOffset = value;
        }

        internal Length GetEndOffset()
        {
            return this.endOffset;
        }

        private void SetEndOffset(Length value)
        {
            this.endOffset = value;
        }
    }

    /// <summary>
    /// A line of flex items: a list with its line index, a cross size, and a float extent that
    /// holds the largest item baseline.
    /// </summary>
    private sealed class LayoutLine<T> : List<T>
    {
        // Fields
        private int lineIndex;
        /// <summary>
        /// Largest relative baseline among the line's items, reset and recomputed by
        /// `AlignCrossAxis`.
        /// </summary>
        private float extent;
        /// <summary>
        /// Cross size of the line, set by `ComputeLineCrossSizes` and read when stretching,
        /// aligning and sizing the container.
        /// </summary>
        private Length size;

        // Methods
        public LayoutLine(int lineIndex)
        {
            this.SetLineIndex(lineIndex);
        }

        public LayoutLine(int lineIndex, IEnumerable<T> items) :
            base(items)
        {
            this.SetLineIndex(lineIndex);
        }

        public int GetLineIndex()
        {
            return this.lineIndex;
        }

        private void SetLineIndex(int value)
        {
            this.lineIndex = value;
        }

        public float GetExtent()
        {
            return this.extent;
        }

        public void SetExtent(float value)
        {
            this.extent = value;
        }

        public Length GetSize()
        {
            return this.size;
        }

        public void SetSize(Length value)
        {
            this.size = value;
        }
    }
}
