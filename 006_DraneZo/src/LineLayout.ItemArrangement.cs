/*
 * Sizes and positions the children of a flexible container along a main axis and a cross axis: row
 * directions make width the main axis, and every other direction makes it height. ArrangeItems
 * either reuses the lines, width and horizontal margins held by a cached viewport, or builds fresh
 * lines with BuildLines, then passes the lines on to FinishLayout. BuildLines runs a fixed
 * sequence of passes. It resolves the available space, gives each visible item minimum sizes, a
 * flex base size and a hypothetical main size, and breaks the items, sorted by order, into lines.
 * It then resolves flexible lengths per line with a freeze loop, lays out copies to find cross
 * sizes and baselines, sizes and stretches the lines, and finally places items by justify and
 * align rules. Results are passed between passes through setters on the nodes themselves (measure,
 * frozen flag, target size, margins, positions), so each pass depends on what the earlier ones
 * wrote.
 */
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Arranges the items of a flexible container in lines along its main axis.
/// </summary>
internal sealed partial class LineLayout
{
    /// <summary>
    /// Picks the axes from the container's flex direction, then gets lines either from the cache or
    /// from BuildLines, and returns whatever FinishLayout produces from them. The three constraint
    /// lists are handed on unchanged to both BuildLines and FinishLayout.
    /// </summary>
    public static LayoutResult ArrangeItems(RenderContext context, ParentNode container, Length available, ViewportInfo viewport,
        LayoutNode parent, LayoutOptions options, bool wrap, List<Constraint> prefixItems, List<Constraint> middleItems, List<Constraint> suffixItems)
    {
        var direction = container.GetStyle().GetFlexDirection();

        Axis mainAxis, crossAxis;
        // Only Row and RowReverse make width the main axis; any other direction, including both
        // column directions, falls to the else branch. The cross axis is always the other one.
        if (direction == FlowDirection.Row || direction == FlowDirection.RowReverse)
        {
            mainAxis = Axis.Width;
            crossAxis = Axis.Height;
        }
        else
        {
            mainAxis = Axis.Height;
            crossAxis = Axis.Width;
        }

        // The as cast gives null for any viewport that is not a CachedLayout, so only a cached
        // viewport skips BuildLines.
        var cached = viewport as CachedLayout;
        // BeginLayout runs once per call, ahead of both branches, so the cached path and
        // BuildLines both see the context after it.
        context.BeginLayout();
        List<LayoutLine<Tuple<int, LayoutNode>>> lines;
        if (cached != null)
        {
            // On the cached path the stored lines are used as they are; only the container's width
            // and its left and right margins are restored, and its height is left unchanged.
            lines = cached.GetLines();
            container.SetWidth(cached.GetWidth());
            // A new EdgeSpacing is built from the current margin and only Left and Right are
            // overwritten, so the top and bottom margins carry over unchanged.
            var margin = new EdgeSpacing(container.GetMargin());
            margin.Left = cached.GetMarginLeft();
            margin.Right = cached.GetMarginRight();
            container.SetMargin(margin);
        }
        else
        {
            lines = BuildLines(context, container, available, parent, options, wrap,
                prefixItems, middleItems, suffixItems, mainAxis, crossAxis);
        }

        return FinishLayout(context, container, available, viewport, options, wrap,
            prefixItems, middleItems, suffixItems, mainAxis, lines);
    }

    /// <summary>
    /// Builds the flex lines and writes every item's size, margins and position onto the nodes as
    /// it goes. Its passes run in this order: available space, per-item base sizes, container main
    /// size, line breaking, flexible-length resolution, cross sizes from laid-out copies, line
    /// cross sizes, align-content stretch, per-item stretch, main-axis placement, cross-axis
    /// placement and align-content shifting. Each pass reads values that earlier passes stored on
    /// the nodes, so they cannot be reordered freely.
    /// </summary>
    private static List<LayoutLine<Tuple<int, LayoutNode>>> BuildLines(
        RenderContext context, ParentNode container, Length available, LayoutNode parent, LayoutOptions options, bool wrap,
        List<Constraint> prefixItems, List<Constraint> middleItems, List<Constraint> suffixItems,
        Axis mainAxis, Axis crossAxis)
    {
        var availableMain = default(Length);
        IElementTree hostNode = null;

        // A definite main size on the container is used as the available main space directly; only
        // an auto size is derived from the parent below.
        var mainSize = mainAxis == Axis.Width ? container.GetWidth() : container.GetHeight();
        if (!mainSize.IsAuto())
        {
            availableMain = mainSize;
        }
        else if (mainAxis == Axis.Width)
        {
            // For an auto-width container, the available width is the parent's width minus
            // horizontal margins (auto ones count as 0), padding and borders. Example: parent 500,
            // margins 10 and auto, padding 5 and 5, borders 1 and 1 gives 500 - 10 - 0 - 10 - 2 =
            // 478.
            availableMain = parent.GetWidth()
                - (container.GetMarginLeft().IsAuto() ? (Length)0 : container.GetMarginLeft())
                - (container.GetMarginRight().IsAuto() ? (Length)0 : container.GetMarginRight())
                - container.GetPaddingLeft()
                - container.GetPaddingRight()
                - container.GetBorderLeft()
                - container.GetBorderRight();
        }
        else
        {
            // For an auto-height container, the limit starts as the available length below the
            // container's Y, and is capped by the parent's height when that height is definite.
            // Example: available 800 and Y 100 give 700; a parent height of 600 lowers the limit
            // to 600.
            var limit = (float)(available - container.GetY());
            if (!parent.GetHeight().IsAuto())
            {
                limit = Math.Min(limit, (float)parent.GetHeight());
            }

            // From that limit, vertical margins (auto counts as 0), padding and borders are
            // subtracted, in the same way as in the width branch.
            availableMain = (Length)limit
                - (container.GetMarginTop().IsAuto() ? (Length)0 : container.GetMarginTop())
                - (container.GetMarginBottom().IsAuto() ? (Length)0 : container.GetMarginBottom())
                - container.GetPaddingTop()
                - container.GetPaddingBottom()
                - container.GetBorderTop()
                - container.GetBorderBottom();
        }

        // The available cross space follows the same pattern. The height branch measures from the
        // container's content Y, and both branches subtract margins exactly as GetMargin* returns
        // them, with no auto check.
        var availableCross = default(Length);
        var crossSize = crossAxis == Axis.Width ? container.GetWidth() : container.GetHeight();
        if (!crossSize.IsAuto())
        {
            availableCross = crossSize;
        }
        else if (crossAxis == Axis.Height)
        {
            var limit = (float)(available - container.GetContentY());
            if (!parent.GetHeight().IsAuto())
            {
                limit = Math.Min(limit, (float)parent.GetHeight());
            }

            availableCross = (Length)limit
                - container.GetMarginTop()
                - container.GetMarginBottom()
                - container.GetPaddingTop()
                - container.GetPaddingBottom()
                - container.GetBorderTop()
                - container.GetBorderBottom();
        }
        else
        {
            availableCross = parent.GetWidth()
                - container.GetMarginLeft()
                - container.GetMarginRight()
                - container.GetPaddingLeft()
                - container.GetPaddingRight()
                - container.GetBorderLeft()
                - container.GetBorderRight();
        }

        // The children list is captured once here. The same list is used later for the container's
        // height sum and for the order sort.
        var children = container.GetChildren();
        // The container's style is resolved against the parent before its margin is read, so the
        // auto checks below see the resolved margin.
        StyleResolver.Resolve(container, parent);
        var margin = container.GetMargin();
        // Auto top and bottom margins become 0 for every container; auto left and right margins
        // become 0 only when the container is a FlexNode.
        if (margin.Top.IsAuto())
        {
            margin.Top = (Length)0;
        }
        if (margin.Bottom.IsAuto())
        {
            margin.Bottom = (Length)0;
        }

        if (container is FlexNode)
        {
            if (margin.Left.IsAuto())
            {
                margin.Left = (Length)0;
            }
            if (margin.Right.IsAuto())
            {
                margin.Right = (Length)0;
            }
        }

        // The adjusted margin is written back, so later reads of the container's margins see zeros
        // in place of the cleared auto values.
        container.SetMargin(margin);

        // hostNode is a clone of the container that carries the same children. It serves as the
        // parent for item style resolution and for every probe and copy layout below, so those
        // layouts measure against the clone and not against the container itself.
        hostNode = ((IElementTree)container).CloneWith(children);
        // A SpecialNode host is prepared by LayoutEngine; any other host only has its width set
        // from MeasureContainer, which then becomes the reference width when items are resolved.
        if (hostNode is SpecialNode)
        {
            LayoutEngine.Prepare(context, hostNode, parent);
        }
        else
        {
            hostNode.SetWidth((Length)SizeCalculator.MeasureContainer(context, (LayoutNode)hostNode));
        }

        // Visits each child entry together with its viewport. Invisible items return early and
        // receive no min sizes, base size or hypothetical size. Every path through the callback
        // returns true.
        SequenceUtil.ForEach(container.GetChildEntries(null), (Tuple<ViewportInfo, LayoutNode> entry) =>
        {
            var itemViewport = entry.Item1;
            var item = entry.Item2;
            if (!item.IsVisible())
            {
                return true;
            }

            Axis resolveAxis;
            // The item is resolved along the main axis only when its style both has an axis hint
            // and uses it; otherwise it is resolved with Axis.None.
            if (item.GetStyle().HasAxisHint() && item.GetStyle().UsesAxisHint())
            {
                resolveAxis = mainAxis;
            }
            else
            {
                resolveAxis = Axis.None;
            }

            // Items are resolved against the host width with a zero second value and are placed at
            // the host's content origin. These X and Y values are temporary; the placement passes
            // at the end overwrite them.
            StyleResolver.Resolve(item, Tuple.Create(hostNode.GetWidth(), Length.Zero), resolveAxis);
            item.SetX(hostNode.GetContentX());
            item.SetY(hostNode.GetContentY());

            // An automatic minimum width is computed only when min-width is auto, the item is an
            // IElementTree, and overflow is visible on both axes. A probe clone with auto width,
            // zero min and infinite max is measured at min-content. The result is the smaller of
            // the definite width (or infinity) and that min-content. Example: width 120 with
            // min-content 150 gives 120; an auto width gives 150.
            if (item.GetStyle().GetMinWidth().IsAuto()
                && item is IElementTree
                && item.GetStyle().GetOverflowX() == OverflowMode.Visible
                && item.GetStyle().GetOverflowY() == OverflowMode.Visible)
            {
                var widthLimit = !item.GetWidth().IsAuto() ? item.GetWidth() : Length.Infinity;
                var probe = ((IElementTree)item).CloneWith(item.GetChildren());
                probe.SetFontSize(item.GetStyle().GetFontSize());
                probe.GetStyle().SetWidth(Length.Auto);
                probe.GetStyle().SetMinWidth(Length.Zero);
                probe.GetStyle().SetMaxWidth(Length.Infinity);
                var minContent = (float)SizeCalculator.MeasureMinContent(context, probe, false);
                item.SetMinWidth((Length)Math.Min((float)widthLimit, minContent));
            }
            else if (!item.GetStyle().GetMinWidth().IsAuto()
                && item.GetStyle().GetBoxSizing() == SizeMode.BorderBox)
            {
                // Under border-box sizing, an explicit min width has horizontal border and padding
                // removed, so it compares against content widths. Example: min 100, borders 2 and
                // 2, padding 8 and 8 gives 80.
                item.SetMinWidth(item.GetMinWidth()
                    - (item.GetBorderLeft()
                     + item.GetBorderRight()
                     + item.GetPaddingLeft()
                     + item.GetPaddingRight()));
            }

            // The automatic minimum height has no overflow condition. Its probe is fully laid out
            // with infinite space and empty constraint lists, and the probe's resulting height is
            // taken as the min-content height. The cap is the border-box height when the item's
            // height is definite, otherwise infinity.
            if (item.GetStyle().GetMinHeight().IsAuto() && item is IElementTree)
            {
                var heightLimit = !item.GetHeight().IsAuto() ? item.GetBorderBoxHeight() : Length.Infinity;
                var probe = ((IElementTree)item).CloneWith(item.GetChildren());
                probe.SetFontSize(item.GetStyle().GetFontSize());
                probe.GetStyle().SetHeight(Length.Auto);
                probe.GetStyle().SetMinHeight(Length.Zero);
                probe.GetStyle().SetMaxHeight(Length.Infinity);
                probe = LayoutEngine.Layout(context, probe, Length.Infinity, itemViewport, hostNode, options, wrap,
                    new List<Constraint>(), new List<Constraint>(), new List<Constraint>(), new List<Length>()).GetNode();
                var minContent = (float)probe.GetHeight();
                // A probe that comes out 0 high, with auto height and no children, makes the item
                // take the container's height when that height is definite. The min height itself
                // still becomes min(cap, 0) = 0.
                if (minContent == 0f)
                {
                    if (probe.GetStyle().GetHeight().IsAuto() && probe.GetChildren().Count == 0)
                    {
                        if (container.GetHeight().IsDefinite())
                        {
                            item.SetHeight(container.GetHeight());
                        }
                    }
                }

                item.SetMinHeight((Length)Math.Min((float)heightLimit, minContent));
            }
            else if (!item.GetStyle().GetMinHeight().IsAuto()
                && item.GetStyle().GetBoxSizing() == SizeMode.BorderBox)
            {
                // This mirrors the min-width case. Under border-box sizing, an explicit min height
                // loses vertical border and padding, so it compares against content heights.
                item.SetMinHeight(item.GetMinHeight()
                    - (item.GetBorderTop()
                     + item.GetBorderBottom()
                     + item.GetPaddingTop()
                     + item.GetPaddingBottom()));
            }

            // The style font size is copied onto the item after the probes, which set the same
            // value on their own clones.
            item.SetFontSize(item.GetStyle().GetFontSize());

            var basis = default(Length);
            // A flex-basis in unit 3 takes the item's content basis. Any other basis is resolved
            // against the available main space, using the table key passed to ResolveLength.
            if (item.GetStyle().GetFlexBasis().IsUnit(3))
            {
                basis = item.GetContentBasis();
            }
            else
            {
                basis = StyleResolver.ResolveLength(item, StringTable.Get(1671372393), item.GetStyle().GetFlexBasis(), availableMain);
            }

            // The item's main-axis size is resolved against the available main space and stored.
            // Inside each branch the repeated mainAxis tests always pick the same side as the
            // branch itself.
            if (mainAxis == Axis.Width)
            {
                item.SetWidth(
                    StyleResolver.ResolveLength(item,
                    mainAxis == Axis.Width ? StringTable.Get(1671147921) : StringTable.Get(1671149121),
                    mainAxis == Axis.Width
                    ? item.GetStyle().GetWidth() : item.GetStyle().GetHeight(),
                    availableMain));
            }
            else
            {
                item.SetHeight(
                    StyleResolver.ResolveLength(item,
                    mainAxis == Axis.Width ? StringTable.Get(1671147921) : StringTable.Get(1671149121),
                    mainAxis == Axis.Width
                    ? item.GetStyle().GetWidth() : item.GetStyle().GetHeight(),
                    availableMain));
            }

            // An auto basis with an auto main size becomes the unit-3 value, which triggers
            // content measurement below. Otherwise the basis is the used size plus non-auto
            // margins. Border-box sizing uses GetWidth and content-box sizing uses the border-box
            // width. Example: content-box width 100, padding 10 and 10, borders 1 and 1, margins 5
            // and 5 gives 122 + 10 = 132.
            if (basis.IsAuto())
            {
                var mainStyleSize = mainAxis == Axis.Width
                    ? item.GetStyle().GetWidth()
                    : item.GetStyle().GetHeight();
                if (mainStyleSize.IsAuto())
                {
                    basis = Length.FromUnit(3);
                }
                else if (mainAxis == Axis.Width)
                {
                    if (item.GetStyle().GetBoxSizing() == SizeMode.BorderBox)
                    {
                        basis = item.GetWidth();
                    }
                    else
                    {
                        basis = item.GetBorderBoxWidth();
                    }

                    if (!item.GetMarginLeft().IsAuto())
                    {
                        basis += item.GetMarginLeft();
                    }
                    if (!item.GetMarginRight().IsAuto())
                    {
                        basis += item.GetMarginRight();
                    }
                }
                else
                {
                    if (item.GetStyle().GetBoxSizing() == SizeMode.BorderBox)
                    {
                        basis = item.GetHeight();
                    }
                    else
                    {
                        basis = item.GetBorderBoxHeight();
                    }

                    if (!item.GetMarginTop().IsAuto())
                    {
                        basis += item.GetMarginTop();
                    }
                    if (!item.GetMarginBottom().IsAuto())
                    {
                        basis += item.GetMarginBottom();
                    }
                }
            }
            else
            {
                // An explicit basis also gains the item's non-auto main-axis margins, so every
                // numeric basis is an outer size. Only this branch stores the basis with
                // SetFlexBasis.
                if (mainAxis == Axis.Width)
                {
                    if (!item.GetMarginLeft().IsAuto())
                    {
                        basis += item.GetMarginLeft();
                    }
                    if (!item.GetMarginRight().IsAuto())
                    {
                        basis += item.GetMarginRight();
                    }
                }
                else
                {
                    if (!item.GetMarginTop().IsAuto())
                    {
                        basis += item.GetMarginTop();
                    }
                    if (!item.GetMarginBottom().IsAuto())
                    {
                        basis += item.GetMarginBottom();
                    }
                }

                item.SetFlexBasis(basis);
            }

            // A numeric basis becomes the flex base size directly. A unit-3 basis first sets the
            // item's main style size to auto, then measures the content to find the base size.
            if (!basis.IsUnit(3))
            {
                item.SetFlexBaseSize(basis);
            }
            else
            {
                if (mainAxis == Axis.Width)
                {
                    item.GetStyle().SetWidth(Length.Auto);
                }
                else
                {
                    item.GetStyle().SetHeight(Length.Auto);
                }

                if (mainAxis == Axis.Width)
                {
                    // On a width main axis, a ParentNode is measured as a container and any other
                    // item by its content.
                    item.SetFlexBaseSize((Length)(
                        item is ParentNode ? SizeCalculator.MeasureContainer(context, item)
                        : SizeCalculator.MeasureContent(context, item)));
                }
                else
                {
                    // On a height main axis, a clone (CloneWith for non-leaf items, Clone for
                    // leaves) is laid out at epsilon width and epsilon available space, and its
                    // outer height becomes the base size.
                    LayoutNode content;
                    if (!(item is LeafNode))
                    {
                        content = ((IElementTree)item).CloneWith(item.GetChildren());
                    }
                    else
                    {
                        content = item.Clone();
                    }

                    content.SetWidth(Length.Epsilon);
                    content = LayoutEngine.Layout(
                        context,
                        content,
                        Length.Epsilon,
                        itemViewport,
                        hostNode,
                        options,
                        wrap,
                        prefixItems,
                        suffixItems,
                        middleItems,
                        new List<Length>()).GetNode();
                    item.SetFlexBaseSize(content.GetOuterHeight());
                }
            }

            // The hypothetical width clamps only the content part of the base size. Border,
            // padding and non-auto margins are removed, the rest is clamped to min and max width,
            // and the extras are added back. Example: base 200 with extras 20, min 50, max 150:
            // 180 is clamped to 150, giving 170.
            if (mainAxis == Axis.Width)
            {
                var size = item.GetFlexBaseSize();

                var extras = item.GetBorderLeft()
                + item.GetBorderRight()
                + item.GetPaddingLeft()
                + item.GetPaddingRight();

                if (!item.GetMarginLeft().IsAuto())
                {
                    extras += item.GetMarginLeft();
                }
                if (!item.GetMarginRight().IsAuto())
                {
                    extras += item.GetMarginRight();
                }

                size -= extras;

                size = Length.Max(item.GetMinWidth(),
                        Length.Min(size, item.GetMaxWidth()));

                size += extras;

                item.SetHypotheticalMainSize((float)size);
            }

            // The hypothetical height clamps the whole base size to min and max height, with no
            // extras removed first.
            if (mainAxis == Axis.Height)
            {
                item.SetHypotheticalMainSize((float)Length.Max(item.GetMinHeight(),
                        Length.Min(item.GetFlexBaseSize(), item.GetMaxHeight())));
            }

            return true;
        }, () => { });

        // On a width main axis the container is composed or prepared before lines are broken. On a
        // height main axis the container's height is fixed here instead, because the break test
        // below compares against it.
        if (mainAxis == Axis.Width)
        {
            if (container.IsComposed())
            {
                CompositionHelper.Compose(container, context, parent);
            }
            else
            {
                LayoutEngine.Prepare(context, container, parent);
            }
        }
        else
        {
            if (!container.GetStyle().GetHeight().IsAuto())
            {
                container.SetHeight(container.GetStyle().GetHeight());
            }
            else
            {
                // An auto-height container starts at 0 and adds each visible child's outer main
                // size plus vertical border and padding. Example: children of 40 and 60, each with
                // padding 5 and 5, give 50 + 70 = 120.
                container.SetHeight((Length)0);

                for (var index = 0; index < children.Count; index++)
                {
                    var child = children[index];
                    if (child.IsVisible())
                    {
                        var childHeight = (Length)child.GetOuterMainSize()
                            + child.GetBorderTop()
                            + child.GetBorderBottom()
                            + child.GetPaddingTop()
                            + child.GetPaddingBottom();
                        container.SetHeight(container.GetHeight() + childHeight);
                    }
                }
            }
        }

        // Line breaking keeps a running outer size for the current line. mainLimit is read after
        // the step above, so on a height axis it is the height that was just computed.
        var lines = new List<LayoutLine<Tuple<int, LayoutNode>>>();
        var current = new List<Tuple<int, LayoutNode>>();
        var lineSize = 0f;
        var mainLimit = mainAxis == Axis.Width ? container.GetWidth() : container.GetHeight();
        // Children are paired with their order value and sorted by it; OrderBy is stable, so equal
        // orders keep document order. Each entry is then numbered by its sorted position.
        // Invisible children take a number but are never placed on a line.
        foreach (var pair in children.Select(
            (child) => Tuple.Create(child, child.GetStyle().GetOrder()))
            .OrderBy((ordered) => ordered.Item2)
            .ToList().Select((ordered, index) => Tuple.Create(index, ordered.Item1)))
        {
            var position = pair.Item1;
            var node = pair.Item2;
            if (node.IsVisible())
            {
                // The item's size is added before the break test, so the test checks whether the
                // line would overflow with this item included.
                lineSize += node.GetOuterMainSize();

                // A break happens only when wrapping is enabled and the running size exceeds the
                // limit. With NoWrap every visible item goes onto a single line.
                if (container.GetStyle().GetFlexWrap() != Wrapping.NoWrap
                    && (Length)lineSize > mainLimit)
                {
                    // Example with limit 100 and sizes 60, 50, 120: 110 closes [60] and starts
                    // [50] at 50; 170 closes [50] and starts [120]. An item that overflows an
                    // empty line, such as a first item of 150, gets a line to itself, and the next
                    // line starts empty at 0.
                    if (current.Count > 0)
                    {
                        lines.Add(new LayoutLine<Tuple<int, LayoutNode>>(current));
                        current = new[] { Tuple.Create(position, node) }.ToList();
                        lineSize = node.GetOuterMainSize();
                    }
                    else
                    {
                        current.Add(Tuple.Create(position, node));
                        lines.Add(new LayoutLine<Tuple<int, LayoutNode>>(current));
                        current = new List<Tuple<int, LayoutNode>>();
                        lineSize = 0f;
                    }
                }
                else
                {
                    current.Add(Tuple.Create(position, node));
                }
            }
        }

        // The final partial line is added here; the loop only closes lines when a break happens.
        if (current.Count > 0)
        {
            lines.Add(new LayoutLine<Tuple<int, LayoutNode>>(current));
        }

        // Line order and member order are reversed only after breaking, so the breaks themselves
        // are always computed in forward order.
        if (container.GetStyle().GetFlexWrap() == Wrapping.WrapReverse)
        {
            lines.Reverse();
        }

        if (container.GetStyle().GetFlexDirection() == FlowDirection.ColumnReverse
            || container.GetStyle().GetFlexDirection() == FlowDirection.RowReverse)
        {
            foreach (var line in lines)
            {
                line.Reverse();
            }
        }

        foreach (var line in lines)
        {
            string mode;

            // Each line picks a mode from its total outer size. The first table string is chosen
            // when the sum is below the available main space, and the second otherwise, so an
            // exact fit takes the second.
            if ((Length)line.Sum((member) => member.Item2.GetOuterMainSize()) < availableMain)
            {
                mode = StringTable.Get(1670042997);
            }
            else
            {
                mode = StringTable.Get(1670042946);
            }

            foreach (var member in line)
            {
                var node = member.Item2;
                var measure = node.GetMeasure();

                // The first mode reads flex-grow as the factor and the second reads flex-shrink.
                // The measure is read, changed and written back with SetMeasure.
                if (mode == StringTable.Get(1670042997))
                {
                    measure.Factor = node.GetStyle().GetFlexGrow().ToFloat();
                }
                else
                {
                    measure.Factor = node.GetStyle().GetFlexShrink().ToFloat();
                }

                // An item is frozen at its hypothetical size when its factor is 0, when it would
                // grow but its base already exceeds the hypothetical size, or when it would shrink
                // but its base is already below it.
                if (measure.Factor == 0
                    || (mode == StringTable.Get(1670042997) && measure.BaseSize > (Length)measure.HypotheticalSize)
                    || (mode == StringTable.Get(1670042946) && measure.BaseSize < (Length)measure.HypotheticalSize))
                {
                    measure.TargetSize = measure.HypotheticalSize;
                    measure.Frozen = true;
                }
                else
                {
                    measure.Frozen = false;
                }

                node.SetMeasure(measure);
            }

            // The initial free space is the available main space minus frozen targets and unfrozen
            // base sizes, all computed before the loop starts.
            var initialFree = availableMain;
            foreach (var member in line)
            {
                var node = member.Item2;
                if (node.IsFrozen())
                {
                    initialFree -= (Length)node.GetTargetMainSize();
                }
                else
                {
                    initialFree -= node.GetFlexBaseSize();
                }
            }

            // Each round distributes space to the unfrozen items, clamps them, and freezes some of
            // them. The loop repeats until every member of the line reports frozen.
            while (SequenceUtil.Count(line.Where((member) => member.Item2.IsFrozen())) != line.Count)
            {
                // factorSum accumulates as an int, so the test below factorSum < 1 means 0 or
                // less; with 0, the scaled initial free space becomes 0.
                var factorSum = 0;
                var remaining = availableMain;
                foreach (var member in line)
                {
                    var node = member.Item2;
                    if (node.IsFrozen())
                    {
                        remaining -= (Length)node.GetTargetMainSize();
                    }
                    else
                    {
                        remaining -= node.GetFlexBaseSize();
                        factorSum += node.GetFlexFactor();
                    }
                }

                if (factorSum < 1)
                {
                    initialFree *= (Length)factorSum;
                }

                // Infinite values are swapped for Epsilon, so the Log10 magnitudes below are
                // computed from finite numbers.
                if (initialFree == Length.Infinity)
                {
                    initialFree = Length.Epsilon;
                }

                if (remaining == Length.Infinity)
                {
                    remaining = Length.Epsilon;
                }

                // A magnitude is the whole-number part of log10 for a positive value, and Lowest
                // for a value of 0 or less. Example: initial free 50 gives 1 and remaining 2000
                // gives 3, so initial ranks below remaining.
                var initialMagnitude = initialFree > (Length)0 ? (Length)(int)Math.Log10((float)initialFree) : Length.Lowest;
                var remainingMagnitude = remaining > (Length)0 ? (Length)(int)Math.Log10((float)remaining) : Length.Lowest;

                // Only a factor sum below 1 lets the scaled initial space replace the remaining space.
                if (factorSum < 1 && initialMagnitude < remainingMagnitude)
                {
                    remaining = initialFree;
                }

                // With no space left to share, unfrozen items simply take their base size as their
                // target.
                if (remaining == Length.Zero)
                {
                    foreach (var member in line)
                    {
                        var node = member.Item2;
                        if (!node.IsFrozen())
                        {
                            node.SetTargetMainSize((float)node.GetFlexBaseSize());
                        }
                    }
                }
                else
                {
                    // The scaled shrink factor is the base size minus horizontal border and
                    // padding, times flex-shrink. growSum adds flex-grow over the unfrozen items
                    // only.
                    var shrinkSum = 0.0f;
                    var growSum = 0.0f;
                    foreach (var member in line)
                    {
                        var node = member.Item2;
                        if (!node.IsFrozen())
                        {
                            var inner = node.GetFlexBaseSize() - node.GetBorderLeft() - node.GetBorderRight() - node.GetPaddingRight() - node.GetPaddingLeft();
                            node.SetScaledShrinkFactor(
                                (float)(inner * node.GetStyle().GetFlexShrink()));
                            shrinkSum += node.GetScaledShrinkFactor();
                            growSum += node.GetStyle().GetFlexGrow().ToFloat();
                        }
                    }

                    foreach (var member in line)
                    {
                        var node = member.Item2;
                        if (!node.IsFrozen())
                        {
                            var measure = node.GetMeasure();
                            if (mode == StringTable.Get(1670042997))
                            {
                                // Grow shares are flex-grow over the sum of the
                                // unfrozen grow values. For example, grow 1 and 3 with remaining
                                // 80 add 20 and 60 to the base sizes.
                                var ratio = node.GetStyle().GetFlexGrow()
                                / (Length)growSum;
                                measure.TargetSize = (float)(measure.BaseSize + remaining * ratio);
                            }
                            else if (mode == StringTable.Get(1670042946))
                            {
                                // In the second mode, a zero shrink sum keeps the base size.
                                // Otherwise each item takes its scaled share of the (negative)
                                // remaining space. Example: bases 100 and 200, shrink 1, no border
                                // or padding: shares are 100 and 200 out of 300, so remaining -60
                                // yields 80 and 160.
                                if (shrinkSum == 0f)
                                {
                                    measure.TargetSize = (float)measure.BaseSize;
                                }
                                else
                                {
                                    var ratio = measure.ScaledShrinkFactor / shrinkSum;
                                    measure.TargetSize = (float)(measure.BaseSize + remaining * (Length)ratio);
                                }
                            }
                            node.SetMeasure(measure);
                        }
                    }
                }

                // Every member's violation is reset to 0 before clamping, so frozen items add
                // nothing to the total.
                foreach (var member in line)
                {
                    var node = member.Item2;
                    var measure = node.GetMeasure();
                    measure.Violation = 0f;
                    if (measure.Frozen)
                    {
                        node.SetMeasure(measure);
                    }
                    else
                    {
                        float maxSize, minSize;
                        if (mainAxis == Axis.Width)
                        {
                            maxSize = (float)node.GetMaxWidth();
                            minSize = (float)node.GetMinWidth();
                        }
                        else
                        {
                            maxSize = (float)node.GetMaxHeight();
                            minSize = (float)node.GetMinHeight();
                        }

                        // Clamping to the max records a positive violation, and clamping to the
                        // min records a negative one. Example: target 180 with max 150 and min 50
                        // becomes 150 with violation 30.
                        if (measure.TargetSize > maxSize)
                        {
                            measure.Violation += measure.TargetSize - maxSize;
                            measure.TargetSize = maxSize;
                        }
                        if (measure.TargetSize < minSize)
                        {
                            measure.Violation += measure.TargetSize - minSize;
                            measure.TargetSize = minSize;
                        }
                        // A negative target is set to 0, and the violation is replaced by the
                        // negated target main size the node currently holds.
                        if (measure.TargetSize < 0f)
                        {
                            measure.Violation = -node.GetTargetMainSize();
                            measure.TargetSize = 0f;
                        }

                        node.SetMeasure(measure);
                    }
                }

                var totalViolation = line
                    .Select((member) => member.Item2.GetViolation())
                    .Sum();

                // A total of 0 freezes every member. A positive total freezes only the items
                // clamped with positive violations, and a negative total only those with negative
                // ones. The rest stay unfrozen for another round.
                foreach (var member in line)
                {
                    var node = member.Item2;

                    if (totalViolation == 0f)
                    {
                        node.SetFrozen(true);
                    }
                    else if (totalViolation > 0f && node.GetViolation() > 0f)
                    {
                        node.SetFrozen(true);
                    }
                    else if (totalViolation < 0f && node.GetViolation() < 0f)
                    {
                        node.SetFrozen(true);
                    }
                }
            }

            // Final targets are outer sizes, so padding, border and non-auto margins are
            // subtracted to get the stored size. Example: target 170, padding 10 and 10, borders 1
            // and 1, margins 5 and 5 gives 138.
            foreach (var member in line)
            {
                var node = member.Item2;
                if (mainAxis == Axis.Width)
                {
                    node.SetWidth((Length)node.GetTargetMainSize()
                    - node.GetPaddingLeft()
                    - node.GetPaddingRight()
                    - node.GetBorderLeft()
                    - node.GetBorderRight());

                    if (!node.GetMarginLeft().IsAuto())
                    {
                        node.SetWidth(
                            node.GetWidth()
                            - node.GetMarginLeft());
                    }

                    if (!node.GetMarginRight().IsAuto())
                    {
                        node.SetWidth(
                            node.GetWidth()
                            - node.GetMarginRight());
                    }
                }
                else
                {
                    node.SetHeight((Length)node.GetTargetMainSize()
                    - node.GetPaddingTop()
                    - node.GetPaddingBottom()
                    - node.GetBorderTop()
                    - node.GetBorderBottom());

                    if (!node.GetMarginTop().IsAuto())
                    {
                        node.SetHeight(
                            node.GetHeight()
                            - node.GetMarginTop());
                    }

                    if (!node.GetMarginBottom().IsAuto())
                    {
                        node.SetHeight(
                            node.GetHeight()
                            - node.GetMarginBottom());
                    }
                }
            }
        }

        // Each item gets auto top and bottom margins set to 0. A copy of it is prepared and laid
        // out with infinite space against hostNode, and the item itself is not laid out. Lines are
        // rebuilt with the same nodes and positions.
        var laidOut = new List<LayoutLine<Tuple<int, LayoutNode>>>();
        foreach (var line in lines)
        {
            var newLine = new LayoutLine<Tuple<int, LayoutNode>>();
            foreach (var member in line)
            {
                var position = member.Item1;
                var node = member.Item2;
                var nodeMargin = node.GetMargin();
                if (nodeMargin.Top.IsAuto())
                {
                    nodeMargin.Top = (Length)0;
                }
                if (nodeMargin.Bottom.IsAuto())
                {
                    nodeMargin.Bottom = (Length)0;
                }
                node.SetMargin(nodeMargin);

                LayoutNode copy;
                if (!(node is LeafNode))
                {
                    copy = ((IElementTree)node).CloneWith(node.GetChildren());
                }
                else
                {
                    copy = node.Clone();
                }

                LayoutEngine.Prepare(context, copy, hostNode);

                var result = LayoutEngine.LayoutChild(
                    context,
                    copy,
                    Length.Infinity,
                    null,
                    hostNode,
                    options,
                    wrap,
                    prefixItems,
                    middleItems,
                    suffixItems,
                    new List<Length>());

                var laidOutNode = result.GetNode();

                var offsets = result.GetOffsets();

                // The baseline is looked up on the laid-out copy and falls back to the default
                // value when none is found.
                node.SetBaseline(
                    ValueResolver.FindValue(laidOutNode, new[] { ContextKind.Baseline }).GetValueOrDefault());

                // With height as the cross axis, the item takes the copy's laid-out height, and
                // the summed offsets are added to its bottom margin. With width as the cross axis,
                // its width is its own min-content width.
                if (crossAxis == Axis.Height)
                {
                    node.SetHeight(
                        laidOutNode.GetHeight());
                    node.SetMarginBottom(
                        node.GetMarginBottom()
                        + LayoutEngine.SumOffsets(offsets));
                }
                else
                {
                    node.SetWidth((Length)SizeCalculator.MeasureMinContent(context, node, false));
                }

                newLine.Add(Tuple.Create(position, node));
            }

            if (newLine.Count > 0)
            {
                laidOut.Add(newLine);
            }
        }

        lines = laidOut;

        var definiteCross = crossAxis == Axis.Width
            ? container.GetWidth()
            : container.GetHeight();
        // A lone line in a container with a definite cross size takes that size. In every other
        // case each line's cross size is computed from its items.
        if (lines.Count == 1 && !definiteCross.IsAuto())
        {
            lines[0].SetCrossSize(definiteCross);
        }
        else
        {
            foreach (var line in lines)
            {
                var baselineItems = new List<LayoutNode>();
                var otherItems = new List<LayoutNode>();
                foreach (var member in line)
                {
                    var node = member.Item2;
                    var alignSelf = node.GetStyle().GetAlignSelf();
                    // Only in row directions, items with align-self baseline and non-auto top and
                    // bottom margins are treated as baseline items. align-items is not consulted
                    // here, and every other item counts as other.
                    if (container.GetStyle().GetFlexDirection() == FlowDirection.Row
                        || container.GetStyle().GetFlexDirection() == FlowDirection.RowReverse)
                    {
                        if (alignSelf == Alignment.Baseline)
                        {
                            if (!node.GetMarginTop().IsAuto())
                            {
                                if (!node.GetMarginBottom().IsAuto())
                                {
                                    baselineItems.Add(node);
                                    continue;
                                }
                            }
                        }
                    }

                    otherItems.Add(node);
                }

                // Baseline items contribute their largest ascent plus their largest descent.
                // Example: ascent 30 with outer 40 gives descent 10; ascent 20 with outer 60 gives
                // descent 40; the size is 30 + 40 = 70.
                var maxAscent = Length.Zero;
                var maxDescent = Length.Zero;
                foreach (var node in baselineItems)
                {
                    var ascent = (Length)node.GetBaseline().GetValueOrDefault() - node.GetY();
                    maxAscent = Length.Max(maxAscent, ascent);
                    maxDescent = Length.Max(maxDescent, node.GetOuterHeight() - ascent);
                }

                var baselineSize = maxAscent + maxDescent;

                // Other items contribute their largest outer cross size (border box plus non-auto
                // margins). The search starts at Lowest so that negative sizes still count, and
                // the result stays 0 when there are no other items.
                var largest = Length.Zero;
                if (otherItems.Count != 0)
                {
                    largest = Length.Lowest;
                    foreach (var node in otherItems)
                    {
                        var outer = default(Length);
                        if (crossAxis == Axis.Height)
                        {
                            outer = node.GetBorderBoxHeight();
                            if (!node.GetMarginTop().IsAuto())
                            {
                                outer += node.GetMarginTop();
                            }
                            if (!node.GetMarginBottom().IsAuto())
                            {
                                outer += node.GetMarginBottom();
                            }
                        }
                        else
                        {
                            outer = node.GetBorderBoxWidth();
                            if (!node.GetMarginLeft().IsAuto())
                            {
                                outer += node.GetMarginLeft();
                            }
                            if (!node.GetMarginRight().IsAuto())
                            {
                                outer += node.GetMarginRight();
                            }
                        }

                        largest = Length.Max(outer, largest);
                    }
                }

                line.SetCrossSize(Length.Max(baselineSize, largest));
            }
        }

        // A single line is clamped between the container's cross min and max, treating auto as
        // unbounded. This also applies to a line that took the definite size above.
        if (lines.Count == 1)
        {
            var onlyLine = lines[0];
            var minCross = crossAxis == Axis.Width
                ? container.GetMinWidth()
                : container.GetMinHeight();
            if (minCross.IsAuto())
            {
                minCross = Length.Lowest;
            }

            var maxCross = crossAxis == Axis.Width
                ? container.GetMaxWidth()
                : container.GetMaxHeight();
            if (maxCross.IsAuto())
            {
                maxCross = Length.Infinity;
            }

            onlyLine.SetCrossSize(
                Length.Max(minCross,
                Length.Min(onlyLine.GetCrossSize(), maxCross)));
        }

        if (container.GetStyle().GetAlignContent() == Alignment.Stretch)
        {
            // Only a definite style height on a height cross axis, or a GridNode on a width cross
            // axis, supplies a target. Every other case leaves the target Unset and skips
            // stretching.
            var target = Length.Unset;
            if (crossAxis == Axis.Height && !container.GetStyle().GetHeight().IsAuto())
            {
                target = container.GetStyle().GetHeight();
            }
            else if (crossAxis == Axis.Width && container is GridNode)
            {
                if (container.GetStyle().GetWidth().IsAuto())
                {
                    target = availableCross;
                }
                else
                {
                    target = container.GetStyle().GetWidth();
                }
            }

            if (target != Length.Unset)
            {
                var extra = target - (Length)lines.Select(
                    (row) => row.GetCrossSize()).Sum((size) => (float)size);
                if (extra > (Length)0)
                {
                    foreach (var line in lines)
                    {
                        line.SetCrossSize(line.GetCrossSize() + extra / (Length)lines.Count);
                    }
                }
            }
        }

        foreach (var line in lines)
        {
            foreach (var member in line)
            {
                var node = member.Item2;
                var align = node.GetStyle().GetAlignSelf();
                // align-self auto falls back to the container's align-items; the same fallback is
                // used again in the cross placement pass.
                if (align == Alignment.Auto)
                {
                    align = container.GetStyle().GetAlignItems();
                }
                if (align == Alignment.Stretch)
                {
                    // Stretch resizes an item only when the container's cross size is auto and
                    // both of the item's cross margins are non-auto. The second test repeats the
                    // first.
                    if (crossAxis == Axis.Width ? container.GetWidth().IsAuto()
                        : container.GetHeight().IsAuto())
                    {
                        var crossMargins = crossAxis == Axis.Height
                            ? Tuple.Create(node.GetMarginTop(),
                            node.GetMarginBottom())
                            : Tuple.Create(node.GetMarginLeft(),
                            node.GetMarginRight());

                        if (crossAxis == Axis.Width ? container.GetWidth().IsAuto()
                        : container.GetHeight().IsAuto())
                        {
                            if (!crossMargins.Item1.IsAuto())
                            {
                                if (!crossMargins.Item2.IsAuto())
                                {
                                    var stretched = line.GetCrossSize();
                                    if (crossAxis == Axis.Height)
                                    {
                                        stretched -= node.GetMarginTop()
                                            + node.GetMarginBottom()
                                            + node.GetPaddingTop()
                                            + node.GetPaddingBottom()
                                            + node.GetBorderTop()
                                            + node.GetBorderBottom();
                                    }
                                    else
                                    {
                                        stretched -= node.GetMarginLeft()
                                            + node.GetMarginRight()
                                            + node.GetPaddingLeft()
                                            + node.GetPaddingRight()
                                            + node.GetBorderLeft()
                                            + node.GetBorderRight();
                                    }

                                    if (crossAxis == Axis.Width)
                                    {
                                        node.SetWidth(stretched);
                                    }
                                    else
                                    {
                                        node.SetHeight(stretched);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        // Main-axis placement starts at the container's content edge on that axis.
        var mainStart = mainAxis == Axis.Width
        ? container.GetContentX()
        : container.GetContentY();

        var justify = container.GetStyle().GetJustifyContent();

        // In reversed directions, justify Start and End are swapped, because member order was
        // already reversed; other justify values are unchanged.
        if (container.GetStyle().GetFlexDirection() == FlowDirection.ColumnReverse
            || container.GetStyle().GetFlexDirection() == FlowDirection.RowReverse)
        {
            if (justify == Alignment.Start)
            {
                justify = Alignment.End;
            }
            else if (justify == Alignment.End)
            {
                justify = Alignment.Start;
            }
        }
        foreach (var line in lines)
        {
            // Free space is the container's main size minus each member's border box and non-auto
            // margins, computed separately for every line.
            var free = default(Length);
            var cursor = mainStart;
            if (mainAxis == Axis.Width)
            {
                free = (Length)(float)container.GetWidth();
                foreach (var member in line)
                {
                    var node = member.Item2;
                    free -= node.GetBorderBoxWidth();
                    if (!node.GetMarginLeft().IsAuto())
                    {
                        free -= node.GetMarginLeft();
                    }
                    if (!node.GetMarginRight().IsAuto())
                    {
                        free -= node.GetMarginRight();
                    }
                }
            }
            else
            {
                free = container.GetHeight();
                foreach (var member in line)
                {
                    var node = member.Item2;
                    free -= node.GetBorderBoxHeight();
                    if (!node.GetMarginTop().IsAuto())
                    {
                        free -= node.GetMarginTop();
                    }
                    if (!node.GetMarginBottom().IsAuto())
                    {
                        free -= node.GetMarginBottom();
                    }
                }
            }

            var autoMargins = 0;
            foreach (var member in line)
            {
                var node = member.Item2;
                if (mainAxis == Axis.Width)
                {
                    if (node.GetMarginLeft().IsAuto())
                    {
                        autoMargins++;
                    }
                    if (node.GetMarginRight().IsAuto())
                    {
                        autoMargins++;
                    }
                }
                else
                {
                    if (node.GetMarginTop().IsAuto())
                    {
                        autoMargins++;
                    }
                    if (node.GetMarginBottom().IsAuto())
                    {
                        autoMargins++;
                    }
                }
            }

            // Auto main-axis margins take all of the free space, split equally, even when it is
            // negative. Free space is then zeroed so justify adds nothing. Example: free 100 with
            // one item having both margins auto gives each margin 50.
            if (autoMargins > 0)
            {
                free /= (Length)autoMargins;
                foreach (var member in line)
                {
                    var node = member.Item2;
                    var nodeMargin = node.GetMargin();
                    if (mainAxis == Axis.Width)
                    {
                        if (nodeMargin.Left.IsAuto())
                        {
                            nodeMargin.Left = free;
                        }
                        if (nodeMargin.Right.IsAuto())
                        {
                            nodeMargin.Right = free;
                        }
                    }
                    else
                    {
                        if (nodeMargin.Top.IsAuto())
                        {
                            nodeMargin.Top = free;
                        }
                        if (nodeMargin.Bottom.IsAuto())
                        {
                            nodeMargin.Bottom = free;
                        }
                    }
                    node.SetMargin(nodeMargin);
                }
                free = (Length)0;
            }

            // The starting offset is the full free space for End, half of it for Center, and half
            // of one item's share for SpaceAround. Any other value starts at the content edge.
            if (justify == Alignment.End)
            {
                cursor += free;
            }
            else if (justify == Alignment.Center)
            {
                cursor += free / (Length)2f;
            }
            else if (justify == Alignment.SpaceAround)
            {
                cursor += free / (Length)line.Count / (Length)2f;
            }

            // Each item is placed at the cursor, and the cursor advances by the item's outer size
            // plus any gap. Example: container 300, two items of outer 50, free 200: SpaceBetween
            // puts them at 0 and 250; SpaceAround puts them at 50 and 200.
            foreach (var member in line)
            {
                var node = member.Item2;
                if (mainAxis == Axis.Width)
                {
                    node.SetX(cursor);
                    // Stretch on a width main axis adds an equal share of the free space to each
                    // item's width. A height main axis ignores Stretch here.
                    if (justify == Alignment.Stretch)
                    {
                        node.SetWidth(
                            node.GetWidth()
                            + free / (Length)line.Count);
                    }
                }
                else
                {
                    node.SetY(cursor);
                }

                cursor += mainAxis == Axis.Width
                    ? node.GetOuterWidth()
                    : node.GetOuterHeight();

                if (justify == Alignment.SpaceAround)
                {
                    cursor += free / (Length)line.Count;
                }
                else if (justify == Alignment.SpaceBetween && line.Count > 1)
                {
                    cursor += free / (Length)(line.Count - 1);
                }
            }
        }

        // Cross placement stacks the lines from the content edge, and crossStart advances by each
        // line's cross size at the end of its loop.
        var crossStart = crossAxis == Axis.Height
        ? container.GetContentY()
        : container.GetContentX();

        foreach (var line in lines)
        {
            line.SetBaseline(0f);
            foreach (var member in line)
            {
                var node = member.Item2;
                var align = node.GetStyle().GetAlignSelf();
                if (align == Alignment.Auto)
                {
                    align = container.GetStyle().GetAlignItems();
                }
                // In row-axis baseline alignment, each item's baseline is made relative to the
                // line's start, and the line keeps the largest. Example: crossStart 100 with
                // baseline 130 gives 30.
                if (align == Alignment.Baseline && mainAxis == Axis.Width)
                {
                    node.SetBaseline(node.GetBaseline() - (float)crossStart);
                    line.SetBaseline(Math.Max(line.GetBaseline(),
                        node.GetBaseline().Value));
                }
            }

            foreach (var member in line)
            {
                var node = member.Item2;
                var crossMargins = crossAxis == Axis.Height
                    ? Tuple.Create(node.GetMarginTop(),
                    node.GetMarginBottom())
                    : Tuple.Create(node.GetMarginLeft(),
                    node.GetMarginRight());

                // Auto cross margins decide the item's cross placement. The spare space is the
                // line's cross size minus the border box and non-auto cross margins. This branch
                // sets no position.
                var autoCount = (crossMargins.Item1.IsAuto() ? 1 : 0)
                    + (crossMargins.Item2.IsAuto() ? 1 : 0);

                if (autoCount > 0)
                {
                    var spare = line.GetCrossSize();
                    if (crossAxis == Axis.Height)
                    {
                        spare -= node.GetBorderBoxHeight();

                        if (!node.GetMarginTop().IsAuto())
                        {
                            spare -= node.GetMarginTop();
                        }

                        if (!node.GetMarginBottom().IsAuto())
                        {
                            spare -= node.GetMarginBottom();
                        }
                    }
                    else
                    {
                        spare -= node.GetBorderBoxWidth();
                        if (!node.GetMarginLeft().IsAuto())
                        {
                            spare -= node.GetMarginLeft();
                        }
                        if (!node.GetMarginRight().IsAuto())
                        {
                            spare -= node.GetMarginRight();
                        }
                    }

                    if (spare > (Length)0)
                    {
                        spare /= (Length)autoCount;
                        var nodeMargin = node.GetMargin();
                        if (crossAxis == Axis.Height)
                        {
                            if (nodeMargin.Top.IsAuto())
                            {
                                nodeMargin.Top = spare;
                            }
                            if (nodeMargin.Bottom.IsAuto())
                            {
                                nodeMargin.Bottom = spare;
                            }
                        }
                        else
                        {
                            if (nodeMargin.Left.IsAuto())
                            {
                                nodeMargin.Left = spare;
                            }
                            if (nodeMargin.Right.IsAuto())
                            {
                                nodeMargin.Right = spare;
                            }
                        }

                        node.SetMargin(nodeMargin);
                    }
                    else
                    {
                        // With no positive spare space, an auto start margin becomes 0 and the end
                        // margin is set to the spare value, whether or not it was auto.
                        var nodeMargin = node.GetMargin();
                        if (crossAxis == Axis.Height)
                        {
                            if (nodeMargin.Top.IsAuto())
                            {
                                nodeMargin.Top = (Length)0;
                            }
                            nodeMargin.Bottom = spare;
                        }
                        else
                        {
                            if (nodeMargin.Left.IsAuto())
                            {
                                nodeMargin.Left = (Length)0;
                            }
                            nodeMargin.Right = spare;
                        }
                        node.SetMargin(nodeMargin);
                    }
                }
                else
                {
                    var align = node.GetStyle().GetAlignSelf();
                    if (align == Alignment.Auto)
                    {
                        align = container.GetStyle().GetAlignItems();
                    }

                    // Items without auto cross margins start at the line's cross start and are
                    // then shifted by their alignment. Start and any unlisted value stay there.
                    if (crossAxis == Axis.Height)
                    {
                        node.SetY(crossStart);
                    }
                    else
                    {
                        node.SetX(crossStart);
                    }

                    if (align == Alignment.End)
                    {
                        if (crossAxis == Axis.Height)
                        {
                            node.SetY(node.GetY() +
                                (line.GetCrossSize() - node.GetOuterHeight()));
                        }
                        else
                        {
                            node.SetX(node.GetX() +
                                (line.GetCrossSize() - node.GetOuterWidth()));
                        }
                    }
                    else if (align == Alignment.Center)
                    {
                        if (crossAxis == Axis.Height)
                        {
                            node.SetY(node.GetY() +
                                (line.GetCrossSize() - node.GetOuterHeight()) / (Length)2f);
                        }
                        else
                        {
                            node.SetX(node.GetX() +
                                (line.GetCrossSize() - node.GetOuterWidth()) / (Length)2f);
                        }
                    }
                    else if (align == Alignment.Baseline)
                    {
                        if (crossAxis == Axis.Height)
                        {
                            node.SetY(node.GetY() +
                                (Length)(line.GetBaseline() - node.GetBaseline().GetValueOrDefault()));
                        }
                    }
                    else if (align == Alignment.Stretch)
                    {
                        // Stretch here applies only under an auto container cross size. It
                        // subtracts cross margins, plus border and padding under content-box
                        // sizing, and writes the result to the style width only on a width cross
                        // axis.
                        var containerCross = crossAxis == Axis.Width
                        ? container.GetWidth()
                        : container.GetHeight();
                        if (containerCross.IsAuto())
                        {
                            var used = default(Length);
                            if (crossAxis == Axis.Height)
                            {
                                used = node.GetMarginTop() + node.GetMarginBottom();
                            }
                            else
                            {
                                used = node.GetMarginLeft() + node.GetMarginRight();
                            }

                            if (node.GetStyle().GetBoxSizing() == SizeMode.ContentBox)
                            {
                                if (crossAxis == Axis.Height)
                                {
                                    used += node.GetBorderTop() + node.GetBorderBottom() +
                                    node.GetPaddingTop() + node.GetPaddingBottom();
                                }
                                else
                                {
                                    used += node.GetBorderLeft() + node.GetBorderRight() +
                                    node.GetPaddingLeft() + node.GetPaddingRight();
                                }
                            }

                            if (crossAxis == Axis.Width)
                            {
                                node.GetStyle().SetWidth(line.GetCrossSize() - used);
                            }
                        }
                    }
                }
            }

            crossStart += line.GetCrossSize();
        }

        // An auto container cross size becomes the sum of the line cross sizes. Example: lines of
        // 80 and 100 give 180.
        var finalCross = crossAxis == Axis.Width
        ? container.GetWidth()
        : container.GetHeight();
        if (finalCross.IsAuto())
        {
            var total = lines.Select((row) => row.GetCrossSize()).Sum((size) => (float)size);
            if (crossAxis == Axis.Width)
            {
                container.SetWidth((Length)total);
            }
            else
            {
                container.SetHeight((Length)total);
            }
        }
        else if (lines.Count > 1)
        {
            // With a definite cross size and more than one line, positive spare space moves the
            // lines according to align-content. Nothing moves when the spare space is 0 or
            // negative.
            var spare = (crossAxis == Axis.Width ? container.GetWidth() : container.GetHeight())
                - (Length)lines.Select((row) => row.GetCrossSize()).Sum((size) => (float)size);

            // offsetAxis is one of two table strings picked by the cross axis, and the comparisons
            // with the same keys send each shift to the X argument of Offset for a width cross
            // axis and to Y for a height cross axis.
            var offsetAxis = crossAxis == Axis.Height ? StringTable.Get(1671400494) : StringTable.Get(1671400535);

            if (spare > (Length)0)
            {
                // Every visible item is offset by its line's accumulated shift plus a shift shared
                // by all lines for End, Center or SpaceAround. Example: spare 60 over 3 lines:
                // SpaceBetween gives 0, 30, 60; SpaceAround gives 10, 30, 50.
                var shift = 0f;
                foreach (var line in lines)
                {
                    foreach (var member in line)
                    {
                        var node = member.Item2;
                        if (node.IsVisible())
                        {
                            node.Offset(
                                offsetAxis == StringTable.Get(1671400535) ? shift : 0f,
                                offsetAxis == StringTable.Get(1671400494) ? shift : 0f
                            );

                            if (container.GetStyle().GetAlignContent() == Alignment.End)
                            {
                                node.Offset(
                                    offsetAxis == StringTable.Get(1671400535) ? (float)spare : 0f,
                                    offsetAxis == StringTable.Get(1671400494) ? (float)spare : 0f);
                            }
                            else if (container.GetStyle().GetAlignContent() == Alignment.Center)
                            {
                                node.Offset(
                                    offsetAxis == StringTable.Get(1671400535) ? (float)spare / 2f : 0f,
                                    offsetAxis == StringTable.Get(1671400494) ? (float)spare / 2f : 0f);
                            }
                            else if (container.GetStyle().GetAlignContent() == Alignment.SpaceAround)
                            {
                                node.Offset(
                                    offsetAxis == StringTable.Get(1671400535) ? (float)spare / lines.Count / 2f : 0f,
                                    offsetAxis == StringTable.Get(1671400494) ? (float)spare / lines.Count / 2f : 0f);
                            }
                        }
                    }

                    if (container.GetStyle().GetAlignContent() == Alignment.SpaceBetween)
                    {
                        shift += (float)spare / (lines.Count - 1);
                    }
                    else if (container.GetStyle().GetAlignContent() == Alignment.SpaceAround)
                    {
                        shift += (float)spare / lines.Count;
                    }
                }
            }
        }

        // The returned lines hold the same nodes, now carrying the sizes, margins and positions
        // written by every pass above.
        return lines;
    }
}
