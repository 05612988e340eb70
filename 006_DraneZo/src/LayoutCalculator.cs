/*
 * Computes intrinsic widths and sizes for layout nodes by dispatching on node kind, then folding
 * CSS-like min/max limits, percentages, margins, padding and borders into a single float.
 * MeasureMinWidth and MeasureMaxWidth are the entry points. They route each node type to a
 * specialised measurer, and several of those (MeasureContentWidth, MeasureAutoWidth,
 * MeasureAutoHeight) receive one of the two entry points back as a callback, so measurement
 * recurses down the tree. ResolveSize is the shared last step: it clamps a raw value with
 * GetAvailableSize and then adds spacing through ApplyBoxSpacing. Table helpers build a row/column
 * grid of cells, and CreateSizingProxy yields a restyled node whose percentage and reference edges
 * are neutralised before table measurement.
 */
using System;
using System.Collections.Generic;
using System.Linq;

internal sealed partial class LayoutCalculator
{
    /// <summary>
    /// Convenience overload that always includes the node's own box spacing in the measured width.
    /// </summary>
    public static float MeasureMinWidth(TextLayoutEngine3 engine, IPropertySet node)
    {
        return MeasureMinWidth(engine, node, true);
    }

    /// <summary>
    /// Min-content width chosen by the node's runtime type. The type tests run in a fixed order and
    /// the first match wins, so a node implementing several interfaces takes the earliest branch.
    /// Any kind not matched throws ArgumentException.
    /// </summary>
    public static float MeasureMinWidth(TextLayoutEngine3 engine, IPropertySet node, bool includeSpacing)
    {
        if (node is BlockBox || node is ILayout)
        {
            // A focused block or layout node is measured through a full layout tree, and the min
            // width is read from its start value.
            if (node.IsFocused())
                return BuildLayoutTree(engine, (IContentWriter)node, includeSpacing).GetStartTime();
            // When spacing is requested, an IExtendedWriter's width is temporarily forced to
            // inherit, unless it is already inherit or length-flagged, so an explicit width does
            // not pin the content measure. The engine's line state is swapped for a clone of the
            // node's style during the call.
            if (includeSpacing && node is IExtendedWriter)
            {
                CssValue width = node.Style().GetWidth();
                NodeOptions lineState = engine.GetLineState();
                engine.SetLineState(node.Style().Clone());
                if (!width.IsInherit() && !width.IsLength())
                    node.Style().SetWidth(CssValue.Inherit);
                float result = MeasureMinContentWidth(engine, node, includeSpacing);
                // Width and line state are put back in the order opposite to how they were
                // changed, so after a normal return the node and engine look as they did before
                // the call.
                node.Style().SetWidth(width);
                engine.SetLineState(lineState);
                return result;
            }
            return MeasureMinContentWidth(engine, node, includeSpacing);
        }
        // Stream writers get their width from their own style rather than their content, so min
        // and max width resolve to the same value.
        if (node is IStreamWriter)
            return ResolveFixedWidth(engine, node);
        // Comment wrappers and range settings are measured by MeasureIntrinsicSize with no target,
        // isFinal false and the last flag set.
        if (node is CommentWrapper || node is IRangeSettings)
            return MeasureIntrinsicSize(engine, (IContentWriter)node, includeSpacing, null, false, true);
        // Opaque nodes delegate to their matrix. The min path uses GetBoundsX, and the max path in
        // MeasureMaxWidth uses GetBoundsY.
        if (node.IsOpaque())
            return ((ILayoutState)node).GetMatrix().GetBoundsX(engine, node, includeSpacing);
        // IDocumentTree2 min width comes from MeasureStackedHeight and ITableData min width from
        // MeasureAutoHeight. These mirror MeasureStackedWidth and MeasureAutoWidth in the max
        // path.
        if (node is IDocumentTree2)
            return MeasureStackedHeight(engine, node, includeSpacing);
        if (node is ITableData)
            return MeasureAutoHeight(engine, node, includeSpacing);
        throw new ArgumentException();
    }

    public static float MeasureMaxWidth(TextLayoutEngine3 engine, IPropertySet node)
    {
        return MeasureMaxWidth(engine, node, true);
    }

    /// <summary>
    /// Max-content counterpart of MeasureMinWidth with the same type order. Focused nodes read the
    /// layout tree's end value, and there is no temporary width override for IExtendedWriter here.
    /// </summary>
    public static float MeasureMaxWidth(TextLayoutEngine3 engine, IPropertySet node, bool includeSpacing)
    {
        if (node is BlockBox || node is ILayout)
        {
            if (node.IsFocused())
                return BuildLayoutTree(engine, (IContentWriter)node, includeSpacing).GetEndTime();
            return MeasureMaxContentWidth(engine, node, includeSpacing);
        }
        if (node is IStreamWriter)
            return ResolveFixedWidth(engine, node);
        if (node is CommentWrapper || node is IRangeSettings)
            return MeasureInlineWidth(engine, (IContentWriter)node, includeSpacing, true);
        if (node.IsOpaque())
            return ((ILayoutState)node).GetMatrix().GetBoundsY(engine, node, includeSpacing);
        if (node is IDocumentTree2)
            return MeasureStackedWidth(engine, node, includeSpacing);
        if (node is ITableData)
            return MeasureAutoWidth(engine, node, includeSpacing);
        throw new ArgumentException();
    }

    /// <summary>
    /// Both short overloads pass false as the last flag, whereas MeasureMaxWidth passes true for
    /// wrappers and range settings.
    /// </summary>
    public static float MeasureInlineWidth(TextLayoutEngine3 engine, IContentWriter node)
    {
        return MeasureInlineWidth(engine, node, true, false);
    }

    public static float MeasureInlineWidth(TextLayoutEngine3 engine, IContentWriter node, bool includeSpacing)
    {
        return MeasureInlineWidth(engine, node, includeSpacing, false);
    }

    /// <summary>
    /// Width taken from style alone. Inherit and length-flagged widths count as 0 before min/max
    /// clamping, and no box spacing is added. For example, an inherit width with a plain min-width
    /// of 20 and no border-box adjustment gives ResolveSize(node, false, 0) = 20.
    /// </summary>
    public static float ResolveFixedWidth(TextLayoutEngine3 engine, IPropertySet node)
    {
        CssValue width = node.Style().GetWidth();
        if (width.IsInherit() || width.IsLength())
            width = (CssValue)0;
        return ResolveSize(node, false, width);
    }

    public static List<float> CollectChildSizes(TextLayoutEngine3 engine, IContentWriter root, bool constrained, bool includeSpacing, bool isFinal)
    {
        return CollectChildSizes(engine, root, constrained, includeSpacing, isFinal, null, false);
    }

    public static List<float> CollectChildSizes(TextLayoutEngine3 engine, IContentWriter root, bool constrained, bool includeSpacing, bool isFinal, TreeNode7 target)
    {
        return CollectChildSizes(engine, root, constrained, includeSpacing, isFinal, target, false);
    }

    /// <summary>
    /// Gathers per-child sizes through a fresh ColumnLayoutState that holds every parameter. Each
    /// tagged target of the root is handed to state.ProcessChild, which can read and update the
    /// state's fields. The empty-sequence action does nothing.
    /// </summary>
    public static List<float> CollectChildSizes(TextLayoutEngine3 engine, IContentWriter root, bool constrained, bool includeSpacing, bool isFinal, TreeNode7 target, bool skipHidden)
    {
        ColumnLayoutState state = new ColumnLayoutState();
        state.Engine = engine;
        state.Constrained = constrained;
        state.IsFinal = isFinal;
        state.Root = root;
        state.IncludeSpacing = includeSpacing;
        state.SkipHidden = skipHidden;
        // A gap that is length-flagged or a reference contributes nothing; only a plain numeric
        // gap becomes OwnSize.
        if (state.Root.Style().GetGap().IsLength() || state.Root.Style().GetGap().IsReference())
            state.OwnSize = 0f;
        else
            state.OwnSize = (float)state.Root.Style().GetGap();
        state.Offset = 0f;
        state.Sizes = new List<float>();
        SequenceHelpers.ForEachOrElse<Tuple<TreeNode7, IPropertySet>>(state.Root.GetTaggedTargets(target), state.ProcessChild, () => { });
        // A final entry is always appended: the accumulated offset plus the root's own gap. The
        // returned list therefore has at least one element, even when the root has no targets.
        state.Sizes.Add(state.Offset + state.OwnSize);
        return state.Sizes;
    }

    public static float ResolveFlexBasis(IPropertySet node)
    {
        return ResolveFlexBasis(node, true);
    }

    /// <summary>
    /// Flex-basis width. An inherit width is derived through SizeResolver from the matrix's range
    /// for the style basis and its cached value, unless max-width is length-flagged, in which case
    /// 0 is used. A length-flagged width also becomes 0 before ResolveSize.
    /// </summary>
    public static float ResolveFlexBasis(IPropertySet node, bool includeSpacing)
    {
        CssValue width = node.Style().GetWidth();
        if (width.IsInherit())
        {
            CssValue height = node.Style().GetHeight();
            // A length-flagged height is turned into inherit before being passed to SizeResolver;
            // an inherit height passes through unchanged.
            if (height.IsLength())
                height = CssValue.Inherit;
            if (node.Style().GetMaxWidth().IsLength())
            {
                width = (CssValue)0;
            }
            else
            {
                FilterPrimitive filter = ((ILayoutState)node).GetMatrix();
                Tuple<float?, float?> range = filter.ResolveRange(node.Style().GetBasis());
                // When the matrix has no cached value, zero is passed in its place.
                float? cached = filter.GetCachedValue();
                width = SizeResolver.ResolveSize(range.Item1, range.Item2,
                    cached.HasValue ? (CssValue)cached.Value : CssValue.Zero,
                    CssValue.Inherit, height, SizeResolver.LargeLength, SizeResolver.SmallLength).GetWidth();
            }
        }
        else if (width.IsLength())
        {
            width = (CssValue)0;
        }
        return ResolveSize(node, includeSpacing, width);
    }

    public static float ResolveFixedHeight(TextLayoutEngine3 engine, IPropertySet node)
    {
        CssValue height = node.Style().GetHeight();
        if (height.IsInherit() || height.IsLength())
            height = (CssValue)0;
        return ResolveSize(node, false, height);
    }

    /// <summary>
    /// Measures a cell that spans several tracks by changing the cell in place. Its offsets, two
    /// tint components and front are zeroed, then front is set to the summed track sizes plus
    /// inter-column spacing minus the cell's stretch. The cell is then laid out by ArrangeChildren
    /// with the engine's spacing and empty decorator lists, and the resulting box's host is
    /// returned.
    /// </summary>
    private static float MeasureSpannedCell(TextLayoutEngine3 engine, IExtendedWriter cell, FlowContainer2 row, IEnumerable<float> trackSizes)
    {
        FilterLengthExtensions.ApplyNodeBounds(cell, row);
        cell.GetOffset();
        cell.Horizontal((CssValue)0);
        cell.Vertical((CssValue)0);
        ValueRecord3 tint = new ValueRecord3(cell.Tint());
        tint.Value03 = (CssValue)0;
        tint.Value01 = (CssValue)0;
        cell.Tint(tint);
        cell.Front((CssValue)0);
        CssValue stretch = cell.Stretch();
        float spacing;
        // Any nonzero border-collapse value means no spacing between the spanned columns;
        // otherwise the row's horizontal spacing applies once per gap.
        if (row.Style().GetBorderCollapse() != 0)
            spacing = 0f;
        else
            spacing = (float)row.Style().GetHorizontalSpacing();
        // For example, tracks of 30, 30 and 40, spacing 4, column span 3 and stretch 10 give front
        // = 100 + 4 * 2 - 10 = 98.
        cell.Front((CssValue)(trackSizes.Sum() + spacing * (cell.GetColumnSpan() - 1)) - stretch);
        // Host is reset to inherit before arranging; the value read back afterwards is the host of
        // the arranged box.
        cell.Host(CssValue.Inherit);
        return (float)LayoutArranger2.ArrangeChildren(engine, (IContentWriter)cell, (CssValue)engine.GetSpacing().GetValue(), null, true,
            new List<SpriteDecorator>(), new List<SpriteDecorator>(), new List<SpriteDecorator>()).GetBox().Host();
    }

    /// <summary>
    /// Defaults the trailing flag to true.
    /// </summary>
    public static float MeasureChildSlot(TextLayoutEngine3 engine, IExtendedWriter cell, FlowContainer2 row)
    {
        return MeasureChildSlot(engine, cell, row, true);
    }

    /// <summary>
    /// These overloads default the target to null and both trailing flags to false; MeasureMinWidth
    /// instead passes true as the last flag.
    /// </summary>
    public static float MeasureIntrinsicSize(TextLayoutEngine3 engine, IContentWriter node)
    {
        return MeasureIntrinsicSize(engine, node, true, null, false, false);
    }

    public static float MeasureIntrinsicSize(TextLayoutEngine3 engine, IContentWriter node, bool includeSpacing)
    {
        return MeasureIntrinsicSize(engine, node, includeSpacing, null, false, false);
    }

    public static float MeasureIntrinsicSize(TextLayoutEngine3 engine, IContentWriter node, bool includeSpacing, TreeNode7 target)
    {
        return MeasureIntrinsicSize(engine, node, includeSpacing, target, false, false);
    }

    public static float MeasureIntrinsicSize(TextLayoutEngine3 engine, IContentWriter node, bool includeSpacing, TreeNode7 target, bool isFinal)
    {
        return MeasureIntrinsicSize(engine, node, includeSpacing, target, isFinal, false);
    }

    /// <summary>
    /// Recursively adds one tuple per enabled descendant: the start-side spacing of its non-enabled
    /// ancestors, its own size, their end-side spacing, and its direction. Split nodes end the walk
    /// for their whole subtree. A node that is not enabled is not measured itself; its children are
    /// visited with it pushed as an ancestor.
    /// </summary>
    private static void CollectItemWidths(TextLayoutEngine3 engine, IPropertySet node, float available, Stack<IPropertySet> ancestors, List<Tuple<float, float, float, Cap>> items)
    {
        if (node.IsSplit())
            return;
        if (node.IsEnabled())
        {
            CssValue width = node.Style().GetWidth();
            float size;
            // An inherit width uses ClampContentSize with spacing. A length-flagged width scales
            // that result by width / 100, so 50 halves it. Any other width is resolved as a fixed
            // number through ResolveSize with spacing.
            if (width.IsInherit())
                size = ClampContentSize(engine, node, available, true);
            else if (width.IsLength())
                size = ClampContentSize(engine, node, available, true) * (float)width / 100f;
            else
                size = ResolveSize(node, true, (CssValue)(float)width);
            items.Add(Tuple.Create(
                ancestors.Sum(ancestor => ApplyBoxSpacing(ancestor, 0f, true, false)),
                size,
                ancestors.Sum(ancestor => ApplyBoxSpacing(ancestor, 0f, false, true)),
                node.Style().GetDirection()));
            return;
        }
        // Push and pop bracket the recursion, so the stack holds exactly the chain of non-enabled
        // nodes above the current child.
        ancestors.Push(node);
        foreach (IPropertySet child in node.Extent())
            CollectItemWidths(engine, child, available, ancestors, items);
        ancestors.Pop();
    }

    public static float ClampContentSize(TextLayoutEngine3 engine, IPropertySet node, float available)
    {
        return ClampContentSize(engine, node, available, false);
    }

    /// <summary>
    /// Clamps content size to the available space. Preferred is min(max(minWidth, available),
    /// maxWidth). The children's collected sizes plus leading and trailing ancestor spacing are
    /// resolved, capped at available, and the larger of that and preferred is returned. Example
    /// with no own spacing: min 30, max 200, available 120 and children summing to 80 with spacing
    /// 5 and 5 give preferred 120 and content min(90, 120) = 90, so the result is 120.
    /// </summary>
    public static float ClampContentSize(TextLayoutEngine3 engine, IPropertySet node, float available, bool includeSpacing)
    {
        float preferred = Math.Min(Math.Max(MeasureMinWidth(engine, node, includeSpacing), available), MeasureMaxWidth(engine, node, includeSpacing));
        List<Tuple<float, float, float, Cap>> items = new List<Tuple<float, float, float, Cap>>();
        foreach (IPropertySet child in node.Extent())
            CollectItemWidths(engine, child, available, new Stack<IPropertySet>(), items);
        float leading = 0f;
        float trailing = 0f;
        float total = 0f;
        if (items.Count > 0)
        {
            // Only the first item's direction decides which ends supply spacing. Start takes the
            // first item's leading and the last item's trailing spacing, End swaps them, and any
            // other direction leaves both at zero.
            if (items[0].Item4 == Cap.Start)
            {
                leading = items.First().Item1;
                trailing = items.Last().Item3;
            }
            if (items[0].Item4 == Cap.End)
            {
                leading = items.Last().Item1;
                trailing = items.First().Item3;
            }
            total = items.Sum(item => item.Item2);
        }
        return Math.Max(Math.Min(ResolveSize(node, includeSpacing, (CssValue)(leading + total + trailing)), available), preferred);
    }

    /// <summary>
    /// Wrapper nodes are descended through their last child until a non-wrapper is reached. An
    /// empty wrapper, or a final node that is not IStyleSettings, yields 0.
    /// </summary>
    internal static float MeasureWrappedText(TextLayoutEngine3 engine, IPropertySet node)
    {
        while (node is CommentWrapper || node is IRangeSettings)
        {
            if (node.Extent().Count == 0)
                return 0f;
            node = node.Extent()[node.Extent().Count - 1];
        }
        IStyleSettings text = node as IStyleSettings;
        if (text == null)
            return 0f;
        AlignMode align = node.Style().GetTextAlign();
        // Only runs that have tab stops and start, justify or left alignment are measured; all
        // others yield 0.
        if (text.GetTabStops() == null || !text.GetTabStops().Any()
            || !(align == AlignMode.Start || align == AlignMode.Justify || align == AlignMode.Left))
            return 0f;
        List<TextSegment8> trimmed = TextSegment8.TrimTrailing(text.GetTabStops().ToList(), ' ');
        // Returns 0 when the basis is Initial, or when TrimTrailing removed no segment since the
        // counts are equal.
        if (node.Style().GetBasis() == CssValue.Initial || trimmed.Count == text.GetTabStops().Count)
            return 0f;
        // When some segments remain, the result is the Front difference between the full run and
        // the trimmed run, each split by SplitTextRun at zero width.
        if (trimmed.Count != 0)
        {
            IStyleSettings full = FlowLayout2.SplitTextRun(engine, text, CssValue.Zero, 0, true).Item1;
            IStyleSettings trimmedText = text.WithTabStops(trimmed);
            trimmedText = FlowLayout2.SplitTextRun(engine, trimmedText, CssValue.Zero, 0, true).Item1;
            return (float)(full.Front() - trimmedText.Front());
        }
        // When every segment was trimmed, the maximum line width from breaking the untrimmed
        // segments is returned instead.
        return LineBreaker2.BreakLines(text.GetTabStops().ToList(), text.Style(), engine, CssValue.Zero, text.GetLineWidth(), text.GetIndent()).GetMaxWidth();
    }

    public static float MeasureStackedWidth(TextLayoutEngine3 engine, IPropertySet node)
    {
        return MeasureStackedWidth(engine, node, true);
    }

    public static float MeasureStackedHeight(TextLayoutEngine3 engine, IPropertySet node)
    {
        return MeasureStackedHeight(engine, node, true);
    }

    public static float ResolveFlexSize(IPropertySet node)
    {
        return ResolveFlexSize(node, true);
    }

    /// <summary>
    /// Like ResolveFlexBasis, but an inherit width is always derived from the matrix, with no
    /// max-width shortcut, and both inherit and length-flagged heights become inherit.
    /// </summary>
    public static float ResolveFlexSize(IPropertySet node, bool includeSpacing)
    {
        CssValue width = node.Style().GetWidth();
        if (width.IsInherit())
        {
            CssValue height = node.Style().GetHeight();
            if (height.IsInherit() || height.IsLength())
                height = CssValue.Inherit;
            FilterPrimitive filter = (node as ILayoutState).GetMatrix();
            Tuple<float?, float?> range = filter.ResolveRange(node.Style().GetBasis());
            float? cached = filter.GetCachedValue();
            width = SizeResolver.ResolveSize(range.Item1, range.Item2,
                cached.HasValue ? (CssValue)cached.Value : CssValue.Zero,
                CssValue.Inherit, height, SizeResolver.LargeLength, SizeResolver.SmallLength).GetWidth();
        }
        else if (node.Style().GetWidth().IsLength())
        {
            width = (CssValue)0;
        }
        return ResolveSize(node, includeSpacing, width);
    }

    /// <summary>
    /// Short overloads include both edges on the horizontal axis and do not restrict spacing to
    /// margins.
    /// </summary>
    public static float ResolveSize(IPropertySet node, bool addSpacing, CssValue value)
    {
        return ResolveSize(node, addSpacing, value, true, true, false);
    }

    public static float ResolveSize(IPropertySet node, bool addSpacing, CssValue value, bool includeStart)
    {
        return ResolveSize(node, addSpacing, value, includeStart, true, false);
    }

    public static float ResolveSize(IPropertySet node, bool addSpacing, CssValue value, bool includeStart, bool includeEnd)
    {
        return ResolveSize(node, addSpacing, value, includeStart, includeEnd, false);
    }

    /// <summary>
    /// Clamps the value to min/max through GetAvailableSize, then optionally adds box spacing. For
    /// a border-box IExtendedWriter whose clamp raised the value, margins-only and full spacing are
    /// both computed. Margins-only is returned when the extra padding and border are less than what
    /// the clamp added. Example: value 50, min-width 80 and padding plus border of 10 give a raise
    /// of 30, and since 10 &lt; 30 the margins-only size is returned.
    /// </summary>
    public static float ResolveSize(IPropertySet node, bool addSpacing, CssValue value, bool includeStart, bool includeEnd, bool vertical)
    {
        float size = GetAvailableSize(node, value, vertical);
        if (addSpacing)
        {
            if (node is IExtendedWriter && (CssValue)size - value > (CssValue)0
                && node.Style().GetBoxSizing() == PositionKind.BorderBox)
            {
                float withMargins = ApplyBoxSpacing(node, size, includeStart, includeEnd, vertical, true);
                float withAll = ApplyBoxSpacing(node, size, includeStart, includeEnd, vertical, false);
                if ((CssValue)(withAll - withMargins) < (CssValue)size - value)
                    return withMargins;
                return withAll;
            }
            return ApplyBoxSpacing(node, size, includeStart, includeEnd, vertical);
        }
        return size;
    }

    /// <summary>
    /// Converts a size on one axis to include both paddings and border widths. Border-box nodes
    /// already include them, so their size is returned unchanged.
    /// </summary>
    public static float AddBoxSpacing(IPropertySet node, float size, bool vertical)
    {
        if (node.Style().GetBoxSizing() == PositionKind.BorderBox)
            return size;
        if (vertical)
            return (float)((CssValue)size + node.Style().GetPaddingTop() + node.Style().GetPaddingBottom()
                + node.Style().GetBorderTopWidth() + node.Style().GetBorderBottomWidth());
        return (float)((CssValue)size + node.Style().GetPaddingLeft() + node.Style().GetPaddingRight()
            + node.Style().GetBorderLeftWidth() + node.Style().GetBorderRightWidth());
    }

    /// <summary>
    /// Short overloads default to both edges, the horizontal axis, and margins plus padding plus
    /// borders.
    /// </summary>
    public static float ApplyBoxSpacing(IPropertySet node, float size)
    {
        return ApplyBoxSpacing(node, size, true, true, false, false);
    }

    public static float ApplyBoxSpacing(IPropertySet node, float size, bool includeStart)
    {
        return ApplyBoxSpacing(node, size, includeStart, true, false, false);
    }

    public static float ApplyBoxSpacing(IPropertySet node, float size, bool includeStart, bool includeEnd)
    {
        return ApplyBoxSpacing(node, size, includeStart, includeEnd, false, false);
    }

    public static float ApplyBoxSpacing(IPropertySet node, float size, bool includeStart, bool includeEnd, bool vertical)
    {
        return ApplyBoxSpacing(node, size, includeStart, includeEnd, vertical, false);
    }

    /// <summary>
    /// Adds the selected edges' margins and, unless marginsOnly is set, their paddings and border
    /// widths. Inherit edges are skipped. Length-flagged edges are summed as percentages, and the
    /// total is divided by (1 - percent / 100), so the fixed part fills the remaining share.
    /// Example: size 100, margins 10 and 10, left padding 20% and no borders give 120 / 0.8 = 150.
    /// A percentage total of 100 or more returns 0.
    /// </summary>
    public static float ApplyBoxSpacing(IPropertySet node, float size, bool includeStart, bool includeEnd, bool vertical, bool marginsOnly)
    {
        NodeOptions style = node.Style();
        float percent = 0f;
        List<CssValue> edges = new List<CssValue>();
        if (includeStart)
        {
            edges.Add(vertical ? style.GetMarginTop() : style.GetMarginLeft());
            if (!marginsOnly)
                edges.Add(vertical ? style.GetPaddingTop() : style.GetPaddingLeft());
        }
        if (includeEnd)
        {
            edges.Add(vertical ? style.GetMarginBottom() : style.GetMarginRight());
            if (!marginsOnly)
                edges.Add(vertical ? style.GetPaddingBottom() : style.GetPaddingRight());
        }
        foreach (CssValue edge in edges)
        {
            if (edge.IsInherit())
                continue;
            if (edge.IsLength())
                percent += (float)edge;
            else
                size += (float)edge;
        }
        if (includeStart && !marginsOnly)
            size += (float)(vertical ? style.GetBorderTopWidth() : style.GetBorderLeftWidth());
        if (includeEnd && !marginsOnly)
            size += (float)(vertical ? style.GetBorderBottomWidth() : style.GetBorderRightWidth());
        if (percent < 100f)
            return size / (1f - percent / 100f);
        return 0f;
    }

    /// <summary>
    /// Defaults to the horizontal axis.
    /// </summary>
    public static float GetAvailableSize(IPropertySet node, CssValue value)
    {
        return GetAvailableSize(node, value, false);
    }

    /// <summary>
    /// Clamps the value between the node's min and max on the chosen axis after
    /// SubtractOuterSpacing. A min that is inherit, length-flagged, FourInteger or a reference
    /// becomes 0. A max that is inherit, length-flagged, SixInteger or a reference becomes
    /// +infinity. Max is applied first, so min wins when the two conflict.
    /// </summary>
    public static float GetAvailableSize(IPropertySet node, CssValue value, bool vertical)
    {
        CssValue min = vertical ? node.Style().GetMinHeight() : node.Style().GetMinWidth();
        CssValue max = vertical ? node.Style().GetMaxHeight() : node.Style().GetMaxWidth();
        AnchorFlags axis = vertical ? AnchorFlags.Height : AnchorFlags.Width;
        min = SubtractOuterSpacing(min, node, axis);
        max = SubtractOuterSpacing(max, node, axis);
        if (min.IsInherit() || min.IsLength() || min.IsFourInteger() || min.IsReference())
            min = (CssValue)0;
        if (max.IsInherit() || max.IsLength() || max.IsSixInteger() || max.IsReference())
            max = CssValue.PositiveInfinity;
        return (float)CssValue.Max(min, CssValue.Min(value, max));
    }

    public static float MeasureMinContentWidth(TextLayoutEngine3 engine, IPropertySet node)
    {
        return MeasureMinContentWidth(engine, node, true);
    }

    /// <summary>
    /// Both content-width measurers share MeasureContentWidth and differ only in the callback
    /// passed, so nested nodes are measured with the matching min or max entry point.
    /// </summary>
    public static float MeasureMinContentWidth(TextLayoutEngine3 engine, IPropertySet node, bool includeSpacing)
    {
        return MeasureContentWidth(engine, node, new Func<TextLayoutEngine3, IPropertySet, bool, float>(MeasureMinWidth), includeSpacing);
    }

    public static float MeasureMaxContentWidth(TextLayoutEngine3 engine, IPropertySet node)
    {
        return MeasureMaxContentWidth(engine, node, true);
    }

    public static float MeasureMaxContentWidth(TextLayoutEngine3 engine, IPropertySet node, bool includeSpacing)
    {
        return MeasureContentWidth(engine, node, new Func<TextLayoutEngine3, IPropertySet, bool, float>(MeasureMaxWidth), includeSpacing);
    }

    public static IExtendedWriter[][] BuildRowGrid(FlowContainer2 container)
    {
        return BuildRowGrid(container, false);
    }

    /// <summary>
    /// Builds a row-major grid of cells indexed by row and starting column offset. A first pass
    /// sizes it, with columns reaching the furthest offset plus column span and rows the furthest
    /// row plus row span. A second pass stores each cell at its starting slot and leaves spanned
    /// slots null. With firstRowOnly, scanning stops after the first row of the first group that
    /// has any rows.
    /// </summary>
    public static IExtendedWriter[][] BuildRowGrid(FlowContainer2 container, bool firstRowOnly)
    {
        int columnCount = 0;
        int rowCount = 0;
        int row = 0;
        foreach (IPropertySet group in container.Extent())
        {
            foreach (IPropertySet rowNode in group.Extent())
            {
                foreach (IExtendedWriter cell in rowNode.Extent())
                {
                    // A cell with column span 0 ends the scan of that row; later cells in the row
                    // are neither counted nor placed.
                    if (cell.GetColumnSpan() == 0)
                        break;
                    columnCount = Math.Max(cell.GetOffset() + cell.GetColumnSpan(), columnCount);
                    rowCount = Math.Max(row + cell.GetRowSpan(), rowCount);
                }
                // The row index runs on across groups, so rows of later groups continue the
                // numbering of earlier ones.
                row++;
                if (firstRowOnly)
                    break;
            }
            if (firstRowOnly && row > 0)
                break;
        }
        IExtendedWriter[][] grid = new IExtendedWriter[rowCount][];
        for (int i = 0; i < rowCount; i++)
            grid[i] = new IExtendedWriter[columnCount];
        row = 0;
        foreach (IPropertySet group in container.Extent())
        {
            foreach (IPropertySet rowNode in group.Extent())
            {
                foreach (IExtendedWriter cell in rowNode.Extent())
                {
                    if (cell.GetColumnSpan() == 0)
                        break;
                    grid[row][cell.GetOffset()] = cell;
                }
                row++;
                if (firstRowOnly)
                    break;
            }
            if (firstRowOnly && row > 0)
                break;
        }
        return grid;
    }

    /// <summary>
    /// Swaps rows and columns. The column count is read from the first row, which matches every row
    /// of a grid made by BuildRowGrid, and an empty grid gives an empty result.
    /// </summary>
    public static IExtendedWriter[][] TransposeGrid(IExtendedWriter[][] grid)
    {
        int rowCount = grid.Length;
        int columnCount = rowCount == 0 ? 0 : grid[0].Length;
        IExtendedWriter[][] result = new IExtendedWriter[columnCount][];
        for (int column = 0; column < columnCount; column++)
        {
            result[column] = new IExtendedWriter[rowCount];
            for (int row = 0; row < rowCount; row++)
                result[column][row] = grid[row][column];
        }
        return result;
    }

    /// <summary>
    /// Overloads default rows and columns to null and the last flag to false.
    /// </summary>
    public static TrackData BuildLayoutTree(TextLayoutEngine3 engine, IContentWriter node)
    {
        return BuildLayoutTree(engine, node, true, null, null, false);
    }

    public static TrackData BuildLayoutTree(TextLayoutEngine3 engine, IContentWriter node, bool includeSpacing)
    {
        return BuildLayoutTree(engine, node, includeSpacing, null, null, false);
    }

    public static TrackData BuildLayoutTree(TextLayoutEngine3 engine, IContentWriter node, bool includeSpacing, IExtendedWriter[][] rows)
    {
        return BuildLayoutTree(engine, node, includeSpacing, rows, null, false);
    }

    public static TrackData BuildLayoutTree(TextLayoutEngine3 engine, IContentWriter node, bool includeSpacing, IExtendedWriter[][] rows, IExtendedWriter[][] columns)
    {
        return BuildLayoutTree(engine, node, includeSpacing, rows, columns, false);
    }

    /// <summary>
    /// Defaults to the horizontal axis.
    /// </summary>
    public static float ClampToBounds(IPropertySet node)
    {
        return ClampToBounds(node, false);
    }

    /// <summary>
    /// Clamps the style's width or height without measuring content. Only length-flagged min, max
    /// and size values are used as numbers; otherwise they fall back to 0, +infinity and 0. Min
    /// wins over max.
    /// </summary>
    public static float ClampToBounds(IPropertySet node, bool vertical)
    {
        CssValue min = vertical ? node.Style().GetMinHeight() : node.Style().GetMinWidth();
        CssValue max = vertical ? node.Style().GetMaxHeight() : node.Style().GetMaxWidth();
        CssValue size = vertical ? node.Style().GetHeight() : node.Style().GetWidth();
        float minValue = min.IsLength() ? (float)min : 0f;
        float maxValue = max.IsLength() ? (float)max : float.PositiveInfinity;
        float sizeValue = !size.IsInherit() && size.IsLength() ? (float)size : 0f;
        return (float)CssValue.Max((CssValue)minValue, CssValue.Min((CssValue)sizeValue, (CssValue)maxValue));
    }

    /// <summary>
    /// Adds the node's spacing values for the axis to a numeric or percent value; any other value
    /// passes through unchanged. Width adds Span, Cursor, Size and Gutter unconditionally, and
    /// Acceleration and Friction only when numeric. Height does the same with Ratio, Step, Skew and
    /// Origin, then Mass and Depth.
    /// </summary>
    public static CssValue AddOuterSpacing(CssValue value, IPropertySet node, AnchorFlags axis)
    {
        if (!value.IsNumericOrPercent())
            return value;
        if (axis == AnchorFlags.Width)
        {
            value += node.Span() + node.Cursor() + node.Size() + node.Gutter();
            if (node.Acceleration().IsNumericOrPercent())
                value += node.Acceleration();
            if (node.Friction().IsNumericOrPercent())
                value += node.Friction();
        }
        else
        {
            value += node.Ratio() + node.Step() + node.Skew() + node.Origin();
            if (node.Mass().IsNumericOrPercent())
                value += node.Mass();
            if (node.Depth().IsNumericOrPercent())
                value += node.Depth();
        }
        return value;
    }

    /// <summary>
    /// Used by GetAvailableSize to shrink numeric min/max limits on border-box nodes. The four axis
    /// spacing values are subtracted, each only when numeric. Content-box nodes and non-numeric
    /// values are returned as is.
    /// </summary>
    public static CssValue SubtractOuterSpacing(CssValue value, IPropertySet node, AnchorFlags axis)
    {
        if (node.Style().GetBoxSizing() == PositionKind.BorderBox && value.IsNumericOrPercent())
        {
            if (axis == AnchorFlags.Height)
            {
                value = value - (node.Ratio().IsNumericOrPercent() ? node.Ratio() : (CssValue)0);
                value = value - (node.Step().IsNumericOrPercent() ? node.Step() : (CssValue)0);
                value = value - (node.Skew().IsNumericOrPercent() ? node.Skew() : (CssValue)0);
                return value - (node.Origin().IsNumericOrPercent() ? node.Origin() : (CssValue)0);
            }
            value = value - (node.Cursor().IsNumericOrPercent() ? node.Cursor() : (CssValue)0);
            value = value - (node.Span().IsNumericOrPercent() ? node.Span() : (CssValue)0);
            value = value - (node.Size().IsNumericOrPercent() ? node.Size() : (CssValue)0);
            return value - (node.Gutter().IsNumericOrPercent() ? node.Gutter() : (CssValue)0);
        }
        return value;
    }

    /// <summary>
    /// Table max width. The lower limit comes from Limit and the upper from Spacing: an inherit or
    /// FourInteger lower limit means 0, and an inherit or SixInteger upper limit means infinity.
    /// The upper limit is raised to the lower when smaller. Inherit, SixInteger and length-flagged
    /// widths are measured on a sizing proxy with MeasureMaxWidth as the callback.
    /// </summary>
    public static float MeasureAutoWidth(TextLayoutEngine3 engine, IPropertySet node, bool includeSpacing)
    {
        CssValue result = CssValue.Initial;
        CssValue minValue = !node.Limit().IsInherit() && !node.Limit().IsFourInteger() ? node.Limit() : (CssValue)0;
        CssValue maxValue = !node.Spacing().IsInherit() && !node.Spacing().IsSixInteger() ? node.Spacing() : CssValue.PositiveInfinity;
        if (maxValue.IsNumericOrPercent() && minValue.IsNumericOrPercent() && minValue > maxValue)
            maxValue = minValue;
        CssValue width = node.Style().GetWidth();
        if (width.IsInherit() || width.IsSixInteger() || width.IsLength())
            result = LayoutEngine2.MeasureTable((ITableData)CreateSizingProxy(node), AnchorFlags.Width, engine,
                new Func<TextLayoutEngine3, IPropertySet, bool, float>(MeasureMaxWidth));
        // When the measure produced no number, or was not run, a numeric upper limit is used, else
        // a nonzero lower limit. When it did produce one, a length-flagged width with a numeric
        // Front keeps the larger of the two.
        if (!result.IsNumericOrPercent())
        {
            if (maxValue.IsNumericOrPercent())
                result = maxValue;
            else if (!minValue.IsZeroNumber())
                result = minValue;
        }
        else if (node.Style().GetWidth().IsLength() && node.Front().IsNumericOrPercent())
        {
            result = CssValue.Max(result, node.Front());
        }
        result = (CssValue)ResolveSize(node, includeSpacing, result);
        return (float)result;
    }

    /// <summary>
    /// Min counterpart of MeasureAutoWidth. It measures only for FourInteger or inherit widths,
    /// uses MeasureMinWidth as the callback, takes the style's min-width as a floor, and has no
    /// upper limit.
    /// </summary>
    public static float MeasureAutoHeight(TextLayoutEngine3 engine, IPropertySet node, bool includeSpacing)
    {
        CssValue result = CssValue.Initial;
        CssValue width = node.Style().GetWidth();
        if (width.IsFourInteger() || width.IsInherit())
            result = LayoutEngine2.MeasureTable((ITableData)CreateSizingProxy(node), AnchorFlags.Width, engine,
                new Func<TextLayoutEngine3, IPropertySet, bool, float>(MeasureMinWidth));
        CssValue floor = !node.Style().GetMinWidth().IsInherit() && !node.Style().GetMinWidth().IsFourInteger()
            ? node.Style().GetMinWidth() : (CssValue)0;
        // A non-numeric measure falls back to a nonzero floor. Otherwise, with a length-flagged
        // width and a numeric Front, the larger of result and Front is kept.
        if (!result.IsNumericOrPercent() && !floor.IsZeroNumber())
        {
            result = floor;
        }
        else if (node.Style().GetWidth().IsLength() && node.Front().IsNumericOrPercent())
        {
            result = CssValue.Max(result, node.Front());
        }
        result = (CssValue)ResolveSize(node, includeSpacing, result);
        return (float)result;
    }

    /// <summary>
    /// Returns a node carrying a cloned style for table measurement. Reference edges and minima are
    /// resolved through GetFloatValue, and length-flagged or inherit ones become 0. Reference or
    /// length-flagged maxima, width and height become inherit.
    /// </summary>
    private static IPropertySet CreateSizingProxy(IPropertySet node)
    {
        Func<CssValue, CssValue> normalizeEdge = value =>
        {
            if (value.IsReference())
                return (CssValue)value.GetFloatValue(CssValue.Initial);
            if (value.IsLength() || value.IsInherit())
                value = (CssValue)0;
            return value;
        };
        Func<CssValue, CssValue> normalizeLength = value =>
        {
            if (value.IsReference() || value.IsLength())
                value = CssValue.Inherit;
            return value;
        };
        IPropertySet proxy;
        // A node that is not a BlockNode is opened over its own children; a BlockNode supplies the
        // new node through Next.
        if (!(node is BlockNode))
            proxy = ((IContentWriter)node).Open(node.Extent());
        else
            proxy = node.Next();
        proxy.Style(node.Style().Clone());
        proxy.Style().SetPaddingTop(normalizeEdge(proxy.Style().GetPaddingTop()));
        proxy.Style().SetPaddingBottom(normalizeEdge(proxy.Style().GetPaddingBottom()));
        proxy.Style().SetPaddingLeft(normalizeEdge(proxy.Style().GetPaddingLeft()));
        proxy.Style().SetPaddingRight(normalizeEdge(proxy.Style().GetPaddingRight()));
        proxy.Style().SetMarginBottom(normalizeEdge(proxy.Style().GetMarginBottom()));
        proxy.Style().SetMarginTop(normalizeEdge(proxy.Style().GetMarginTop()));
        proxy.Style().SetMarginLeft(normalizeEdge(proxy.Style().GetMarginLeft()));
        proxy.Style().SetMarginRight(normalizeEdge(proxy.Style().GetMarginRight()));
        proxy.Style().SetMinHeight(normalizeEdge(proxy.Style().GetMinHeight()));
        proxy.Style().SetMinWidth(normalizeEdge(proxy.Style().GetMinWidth()));
        proxy.Style().SetMaxHeight(normalizeLength(proxy.Style().GetMaxHeight()));
        proxy.Style().SetMaxWidth(normalizeLength(proxy.Style().GetMaxWidth()));
        proxy.Style().SetWidth(normalizeLength(proxy.Style().GetWidth()));
        proxy.Style().SetHeight(normalizeLength(proxy.Style().GetHeight()));
        return proxy;
    }

    /// <summary>
    /// Primary means font size in horizontal writing mode and line height otherwise; secondary is
    /// the reverse. A zero result becomes Inherit.
    /// </summary>
    public static CssValue GetMainAxisOffset(IPropertySet node, bool primary)
    {
        bool horizontal = node.Style().GetWritingMode() == DirectionKind.Horizontal;
        CssValue offset;
        if (primary)
            offset = horizontal ? node.Style().ResolveFontSize() : node.Style().ResolveLineHeight();
        else
            offset = horizontal ? node.Style().ResolveLineHeight() : node.Style().ResolveFontSize();
        if (!offset.IsZero())
            return offset;
        return CssValue.Inherit;
    }

    private sealed partial class ColumnLayoutState
    {
        /// <summary>
        /// Holds the parameters of one CollectChildSizes call for use by ProcessChild; a fresh
        /// instance is created per call.
        /// </summary>
        public TextLayoutEngine3 Engine;
        public bool Constrained;
        public List<float> ColumnSizes;
        public bool IsFinal;
        public IContentWriter Root;
        public bool IncludeSpacing;
        public bool SkipHidden;
        /// <summary>
        /// Starts at zero and is added to OwnSize to form the final entry of Sizes.
        /// </summary>
        public float Offset;
        public List<float> Sizes;
        /// <summary>
        /// The root's plain numeric gap, or 0 when the gap is length-flagged or a reference.
        /// </summary>
        public float OwnSize;
    }
}
